using System;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Common command analyzer.
	/// </summary>
	public class CommonAnalyzeESCSequence : BaseAnalyzeESCSequence
	{
		//------------------------------------------------------------------------
		//  local definition of a constant and variable
		//------------------------------------------------------------------------
		//en_To prepare decrepitations of ESC commands.

		/// <summary>
		/// It is a command which cancels Bold command.
		/// </summary>
		protected const string ESC_BOLD_CANCEL = "!bC";

		/// <summary>
		/// It is a command which cancels Italic command.
		/// </summary>
		protected const string ESC_ITALIC_CANCEL = "!iC";

		/// <summary>
		/// It is a command which cancels reverse print command.
		/// </summary>
		protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";

		/// <summary>
		/// It is a command which cancels subscript command.
		/// </summary>
		protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";

		/// <summary>
		/// It is a command which cancels superscript command.
		/// </summary>
		protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";

        /// <summary>
        /// Deviceの性能情報 A structure for performance information of Device.
        /// </summary>
        protected DeviceCapabilityStruct m_objDeviceCapabilityStruct = null;

        /// <summary>
        /// 印刷設定情報A structure for setting information of printing. 
        /// </summary>
        protected BasePrinterSetting m_objPrinterSetting = null;

        /// <summary>
        /// ビットマップを設定するオブジェクトObject to set bitmap.
        /// </summary>
        protected BaseSetBitmap m_objSetBitmap = null;

        /// <summary>
        /// プリンタサービスAn instance of CommonPrinterService.
        /// </summary>
        protected CommonPrinterService m_objCommonPrinterService = null;

        /// <summary>
        /// 印刷設定情報に入るデータIt is data which enters in setting information of printing.
        /// </summary>
        private BasePrinterSetting objPrinterSettingTemp = null;

        /// <summary>
        ///  印刷命令の作成An instance to create printing commands.
        /// </summary>
        protected BaseCommandCreator m_objCommandCreator = null; //4.00 add

        /// <summary>
        /// プリンタの共通プロパティCommon properties of the printer.
        /// </summary>
        protected PrinterCommonProperties m_objPrinterCommonProperties = null;

        //5.2 nv logo add start
        /// <summary>
        /// 印刷実績Printing performance.
        /// </summary>
        protected StatisticsPrintStruct m_objPrintStruct = null;

        /// <summary>
        /// Cursor position.
        /// </summary>
        protected int m_iCursorPosition = 0;

        protected bool m_bBold = false;

        protected bool m_balignmentcheck = false;

        protected int m_iNeedFeed = -1;

        protected bool[] m_abKanji = new bool[3];

        protected bool[] m_abCanCR = new bool[3];

        protected int m_iColor = 1;

        protected int m_iUnderLineThickness = 0;

        protected bool m_bItalic = false;

        protected bool m_bReverseVideo = false;

        protected int[] m_aiFontSize = new int[] { 1, 1 };

        protected int m_iAlignment = -1;

        protected bool m_bESCCommandIncluded = false;

        protected int m_iLogoType = 0;

        protected bool m_bFirstData = false;

        protected int m_iWidthCursor = 0;

        protected byte[] m_abyAttributeBold = null;

        protected byte[] m_abyAttributeItalic = null;

        protected byte[] m_abyAttributeReverse = null;

        protected byte[] m_abyAttributeFontSize = null;

        protected byte[] m_abyAttributeAlignment = null;

        protected byte[] m_abyAttributeUnderline = null;

        protected byte[] m_abyAttributeCustomColor = null;

        protected byte[] m_abyAttributeRGBColor = null;

        protected byte[] m_abyAttributeShading = null;

		protected bool m_bESC_LineFeed = false;
        //5.2 nv logo add end

        //added for strikethrough characters start
        protected ESC_StrikeThrough m_objESCStrikeThrough = new ESC_StrikeThrough();

        //added for strikethrough characters end

        /// <summary>
        /// Constructor.
        /// </summary>
        public CommonAnalyzeESCSequence()
        {
            //Table clear
            Array.Clear(m_abKanji, 0, m_abKanji.Length);
            Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
        }

        /// <summary>
        /// Set a bitmap instance. .
        /// </summary>
        /// <param name="objSetBitmapImage">A bitmap instance.</param>
        public virtual void SetImageInstance(BaseSetBitmap objSetBitmapImage)
        {
            if (objSetBitmapImage == null)
            {
                throw new IllegalParameterException(1004, "objSetBitmapImage");
            }

            m_objSetBitmap = objSetBitmapImage;
        }

        /// <summary>
        ///  Set a printer service.
        /// </summary>
        /// <param name="objCommonPrinterService">A printer service.</param>
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			if (objCommonPrinterService == null)
			{
                throw new IllegalParameterException(1004, "objCommonPrinterService");
			}

			m_objCommonPrinterService = objCommonPrinterService;
		}

		/// <summary>
		/// A method to set a printer service.
		/// </summary>
		/// <param name="objPrinterSetting1">A structure to set a printer service.</param>
		public virtual void SetDevicePrintersetting(BasePrinterSetting objPrinterSetting1)
		{
			objPrinterSettingTemp = objPrinterSetting1;
		}

		/// <summary>
		/// Device capability information transmitting.
		/// </summary>
		/// <param name="objDeviceCapability">Device capability information. </param>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
		{
			if (objDeviceCapability == null)
			{
                throw new IllegalParameterException(1004, "objDeviceCapability");
			}

			m_objDeviceCapabilityStruct = objDeviceCapability;
			//en_Setting of a Kanji validity is possible.
			for (int i = 0; i <= 2; i++)
			{
				// Each capability is indexed by station 0 to 2. A station reads as kanji-capable
				// when it has a kanji font, and as CR-capable when its minimum line spacing is 0.
				m_abKanji[i] = (m_objDeviceCapabilityStruct.GetKanjiFontNumber(i) > 0);
				m_abCanCR[i] = (m_objDeviceCapabilityStruct.GetLineSpacingMin(i) == 0);
			}
		}

        /// <summary>
        /// Transmission of a command creation instance.
        /// </summary>
        /// <param name="objCommandCreator">The instance of object which creates printing commands.</param>
        public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator) //4.00 add
		{
			if (objCommandCreator == null)
			{
                throw new IllegalParameterException(1004, "objCommandCreator");
			}

			m_objCommandCreator = objCommandCreator;
		}

		/// <summary>
		/// A print setting data acquisition method.
		/// Print setting data is replaced with memory in the class.
		/// </summary>
		/// <returns>Print setting data.</returns>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objPrinterSetting;
		}

        /// <summary>
        /// Gets whether a feed is needed.
        /// </summary>
        /// <returns>true: A feed is needed.</returns>
        public virtual bool GetNeedFeed()
        {
            return (m_iNeedFeed == 1);
        }

        /// <summary>
        /// A Gets data of the printing performance.
        /// </summary>
        /// <returns>Data of printing performance.</returns>
        public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
        {
            // Returns a copy of the counts and clears the live ones, so each call reports only
            // what happened since the previous call.
            StatisticsPrintStruct objStat = (StatisticsPrintStruct)m_objPrintStruct.Clone();
            m_objPrintStruct.ResetCountData();
            return objStat;
        }

        /// <summary>
        /// Gets whether it was included Control command or not.
        /// </summary>
        /// <returns>true:It was included. false:It was not included.</returns>
        public virtual bool GetESCCommandIncluded()
        {
            return m_bESCCommandIncluded;
        }

        /// <summary>
        /// 印刷コマンドの生成.
        /// 印刷実績をメモリ上へ退避.
        /// Create printing commands.
        /// Save printing performance for memory.
        /// </summary>
        /// <param name="strData">印刷データPrinting data.</param>
        /// <param name="objPrinterProperties">プリンタプロパティの参照 A reference of printer options.</param>
        /// <param name="objPrinterSetting">印刷設定のデータA instance of the printer setting class.</param>
        /// <returns>印刷コマンドPrinting command.</returns>
        public virtual byte[] CreatePrintCommand(string strData, PrinterCommonProperties objPrinterProperties,
                                                BasePrinterSetting objPrinterSetting)
        {
            byte[] abyPrintCommand = { };
            ByteArray objPrintCommandBuff = new ByteArray();

            if (strData == null)
            {
                //4.00 add start
                throw new IllegalParameterException(1004, "strData");
                //4.00 add end
            }

            // Empty data returns no bytes but still replaces the statistics for the station.
            if (strData.Equals(""))
            {
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return abyPrintCommand;
            }

            if (objPrinterProperties == null)
            {
                //4.00 add start
                throw new IllegalParameterException(1004, "objPrinterProperties");
                //4.00 add end
            }

            if (objPrinterSetting == null)
            {
                //4.00 add start
                throw new IllegalParameterException(1004, "objPrinterSetting");
                //4.00 add end
            }

            //4.00 add start
            if (m_objCommandCreator == null)
            {
                // With no command creator, printing yields no bytes and the statistics are left
                // untouched.
                return abyPrintCommand;
            }
            //4.00 add end

            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;

            int iStringTailDataOffset, iLoopCount;
            bool bKanjiPrev = false, bKanjiTop = true, bKanji;
            int iLineStart = 0;

            // -1 means nothing has been output yet. The first output decides the flag: 1 if it is
            // a cut, bitmap, barcode or font change, 0 for text or feeds.
            m_iNeedFeed = -1;
            int iDeviceType = objPrinterSetting.GetStation();

            //4.1 Added , 5.2 Init
            m_objPrintStruct = new StatisticsPrintStruct(iDeviceType);
            m_objPrintStruct.ResetCountData();

            //5.2 nv logo add start
            ResetCharacterAttribute();
            //5.2 nv logo add end

            iStringTailDataOffset = -1;
            string strTailData = strData;
            iLoopCount = strTailData.Length;
            ByteArray objWorkByte = new ByteArray();
            objWorkByte.SetCodePage(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet()));

            m_bFirstData = false;

            for (int iCharacterCount = 0; iCharacterCount < iLoopCount; iCharacterCount++)
            {
                char cTailData = strTailData[iCharacterCount];

                // A line feed first flushes the pending text run, then emits LF, resets the column
                // and counts one line.
                if (cTailData == 0x0a)
                {
                    //Extraction later in the current address.
                    if (iStringTailDataOffset != -1)
                    {
                        // With no center or right alignment seen since the last line feed, the
                        // left alignment command is inserted at the start of this line.
                        if (!m_balignmentcheck)
                        {
                            byte[] objAlignment12 = new byte[] { 0x1B, 0x61, 0x00 };
                            objWorkByte.Insert(iLineStart, objAlignment12);
                        }
                        objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, iCharacterCount));
                        iStringTailDataOffset = -1;
                        m_balignmentcheck = false;
                    }

                    objWorkByte.Append("\n");
                    iLineStart = objWorkByte.Length();

                    m_iCursorPosition = 0;

                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // An LF followed by CR is one line end, so the CR is consumed here.
                    if (iCharacterCount < iLoopCount - 1 && strTailData[iCharacterCount + 1] == 0x0d)
                    {
                        iCharacterCount++;
                    }

                    m_objPrintStruct.SetLineFeedCount(1);

                }
                else if (cTailData == 0x0d)
                {

                    if (iStringTailDataOffset != -1)
                    {
                        objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, iCharacterCount));
                        iStringTailDataOffset = -1;
                    }

                    // A lone CR ends a non-empty line. It is sent as CR when the station allows
                    // zero line spacing, otherwise as LF, which counts as a line. A CR directly
                    // before LF, or on an empty line, emits nothing.
                    if (m_iCursorPosition != 0 && (iCharacterCount >= iLoopCount - 1 || strTailData[iCharacterCount + 1] != 0x0a))
                    {

                        if (m_abCanCR[iDeviceType] == true)
                        {
                            objWorkByte.Append("\r");

                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }

                        }
                        else
                        {
                            objWorkByte.Append("\n");
                            m_objPrintStruct.SetLineFeedCount(1); //4.1 add

                            if (m_iNeedFeed == -1)
                            {
                                m_iNeedFeed = 0;
                            }
                        }

                        m_iCursorPosition = 0;
                    }


                }
                else if (strTailData.Substring(iCharacterCount).StartsWith("\u001B|"))
                {
                    if (iStringTailDataOffset != -1)
                    {
                        objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, iCharacterCount));
                        iStringTailDataOffset = -1;
                    }

                    int[] iEscOffset = new int[1];
                    // Parse errors are ignored while printing, because ValidateData reports them.
                    try
                    {
                        objWorkByte.Append(CheckESC(strTailData, iCharacterCount + 2, iEscOffset, false));
                    }
                    catch (PrinterCommandException)
                    {
                    }
                    // A consumed length above 1 means more than the '|' was recognised, so the
                    // setting is marked as containing escape sequences.
                    if (iEscOffset[0] > 1)
                    {
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }

                    iCharacterCount += iEscOffset[0];

                    //5.2 nv logo add start
                    if (m_iLogoType != 0)
                    {
                        // The logo text is inserted right after the sequence, and the loop bound
                        // is refreshed so the inserted characters are parsed next.
                        strTailData = InsertLogo(strTailData, iCharacterCount + 1, m_iLogoType);
                        iLoopCount = strTailData.Length;
                    }
                    //5.2 nv logo add end
                }
                else if (cTailData >= 0x20)
                {
                    m_bFirstData = true;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    m_iCursorPosition++;

                    //4.01 Unicode
                    if (cTailData >= '!' && cTailData <= '~')
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    if (Check2ByteChar(cTailData))
                    {
                        //4.01 Unicode
                        if ((bKanjiPrev == false || bKanjiTop == true) && m_abKanji[iDeviceType] == true)
                        {
                            if (iStringTailDataOffset != -1)
                            {
                                objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, iCharacterCount));
                                iStringTailDataOffset = -1;
                            }

                            bKanjiPrev = true;
                        }

                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        if ((bKanjiPrev == true || bKanjiTop == true) && m_abKanji[iDeviceType] == true)
                        {
                            if (iStringTailDataOffset != -1)
                            {
                                objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, iCharacterCount));
                                iStringTailDataOffset = -1;
                            }
                            bKanjiPrev = false;
                        }
                    }

                    bKanjiTop = false;

                    // Opens a new pending text run at the first printable character after a flush.
                    if (iStringTailDataOffset == -1)
                    {
                        iStringTailDataOffset = iCharacterCount;
                    }

                }
                else
                {
                    if (iStringTailDataOffset != -1)
                    {
                        objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, iCharacterCount));
                        iStringTailDataOffset = -1;
                    }
                    // Control characters other than LF and CR are copied through unchanged.
                    objWorkByte.Append(cTailData);
                }
            }

            if (iStringTailDataOffset != -1)
            {
                objWorkByte.Append(ExtractStringData(strTailData, iStringTailDataOffset, strTailData.Length));
                iStringTailDataOffset = -1;
            }
            //5.2 nv logo move start
            objWorkByte.Append(CreateNormalCommand());
            ResetCharacterAttribute();

            // Records whether the last line was left without a line end.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);

            abyPrintCommand = objWorkByte.GetBytes();
            return abyPrintCommand;
        }

        /// <summary>
        /// Validates printing data.
        /// </summary>
        /// <param name="strData">印刷データPrinting data.</param>
        /// <param name="objPrinterProperties">プリンタプロパティの参照 A reference of printer options.</param>
        /// <param name="objPrinterSetting">印刷設定のデータA instance of the printer setting class.</param>
        public virtual void ValidateData(string strData, PrinterCommonProperties objPrinterProperties,
                                        BasePrinterSetting objPrinterSetting)
        {
            if (objPrinterProperties == null)
            {
                //4.00 add start
                throw new IllegalParameterException(1004, "objPrinterProperties");
                //4.00 add end
            }
            if (objPrinterSetting == null)
            {
                //4.00 add start
                throw new IllegalParameterException(1004, "objPrinterSetting");
                //4.00 add end
            }
            // Validation works on a copy of the setting, so typeface changes made while checking
            // do not affect the caller's setting.
            m_objPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();
            m_objPrinterCommonProperties = objPrinterProperties;

            int iDeviceType = objPrinterSetting.GetStation();

            //4.1 Added , 5.2 Init
            m_objPrintStruct = new StatisticsPrintStruct(iDeviceType);
            m_objPrintStruct.ResetCountData();

            bool bLineFeed = false;
            for (int iCount = 0; iCount < strData.Length; iCount++)
            {
                char c = strData[iCount];

                if (c == '\n')
                {
                    bLineFeed = true;
                }
                else if (c == '\r')
                {
                    // CR is rejected only when the station cannot do CR and the CR does not
                    // directly follow an LF.
                    if (!m_abCanCR[iDeviceType])
                    {
                        if (!bLineFeed)
                        {
                            throw new PrinterCommandException(111, "CR is not supported.");
                        }
                    }
                    bLineFeed = false;
                }
                else
                {
                    bLineFeed = false;

                    if (strData.Substring(iCount).StartsWith("\u001B|"))
                    {
                        int[] iNextOffset = { 0 };
                        try
                        {
                            CheckESC(strData, iCount + 2, iNextOffset, true);
                        }
                        catch (PrinterCommandException e)
                        {
                            throw e;
                        }
                        iCount += iNextOffset[0];

                        //5.2 nv logo add start
                        if (m_iLogoType != 0)
                        {
                            // The logo text is spliced into strData, and the loop then checks the
                            // inserted sequences as well.
                            strData = InsertLogo(strData, iCount + 1, m_iLogoType);
                        }
                        //5.2 nv logo add end
                    }
                }
            }

            return;
        }

        /// <summary>
        /// Initialize printing attributes.
        /// </summary>
        protected virtual void ResetCharacterAttribute()
        {
            m_bBold = false;
            m_iUnderLineThickness = 0;
            m_bItalic = false;
            m_iColor = 1;
            m_bReverseVideo = false;
            m_aiFontSize[0] = 1;
            m_aiFontSize[1] = 1;
            m_iAlignment = -1;
        }

        /// <summary>
        /// 印刷データ中のtL(upper logo)/bL(lower logo)有無チェック.
        /// Replaces tL(upper logo)/bL(lower logo) in printing data with the logo.
        /// </summary>
        /// <param name="strPrintData">印刷データPrinting data.</param>
        /// <returns>tLまたはbLコマンドをロゴに置き換えたデータを返します。Data with tL or bL commands replaced by the logo.</returns>
        protected virtual string CheckLogo(string strPrintData)
        {
            string strUpper = "\u001B|tL";
            string strLower = "\u001B|bL";
            StringBuilder objStringBuilder = new StringBuilder(strPrintData);

            int iOffset = 0;

            // Every occurrence is replaced. A logo text that itself contained the marker would
            // keep the loop from ending.
            while ((iOffset = objStringBuilder.ToString().IndexOf(strUpper)) != -1)
            {
                objStringBuilder.Replace(strUpper, m_objCommandCreator.GetLogo(1), iOffset, strUpper.Length);
            }
            iOffset = 0;

            while ((iOffset = objStringBuilder.ToString().IndexOf(strLower)) != -1)
            {
                objStringBuilder.Replace(strLower, m_objCommandCreator.GetLogo(2), iOffset, strLower.Length);
            }

            return objStringBuilder.ToString();
        }

        /// <summary>
        /// Insert logo based on logo type.
        /// </summary>
        /// <param name="strSource">Transfer originals.</param>
        /// <param name="iOffset">Position of inserting.</param>
        /// <param name="iLogoType">Logo type.</param>
        /// <returns>Data which is inserted logo commands.</returns>
        protected virtual string InsertLogo(string strSource, int iOffset, int iLogoType)
        {
            string strTmp = strSource;

            switch (iLogoType)
            {
                case 1:
                    strTmp = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
                    break;

                case 2:
                    strTmp = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
                    break;
            }

            return strTmp;
        }

        /// <summary>
        /// Concatenate a target string and inserted string.
        /// </summary>
        /// <param name="strSource">The target of string.</param>
        /// <param name="iOffset">Position of inserting.</param>
        /// <param name="strValue">Inserted strings.</param>
        /// <returns>The concatenated string of target and inserted string.</returns>
        protected virtual string InsertString(string strSource, int iOffset, string strValue)
        {
            // iOffset must lie between 0 and the source length, or Array.Copy throws.
            char[] cSource = strSource.ToCharArray();
            char[] cValue = strValue.ToCharArray();

            char[] cConcat = new char[cSource.Length + cValue.Length];
            System.Array.Copy(cSource, 0, cConcat, 0, iOffset);
            System.Array.Copy(cValue, 0, cConcat, iOffset, cValue.Length);
            System.Array.Copy(cSource, iOffset, cConcat, iOffset + cValue.Length,
                               cSource.Length - iOffset);

            return new string(cConcat);
        }

        /// <summary>
        /// Cut out specified strings.
        /// </summary>
        /// <param name="strOriginalStringData">印刷文字列Printing string.</param>
        /// <param name="iStartIndex">起点A starting point.</param>
        /// <param name="iEndIndex">終点An ending point.</param>
        /// <returns>The strings specified by the start and end points. </returns>
        protected virtual string ExtractStringData(string strOriginalStringData, int iStartIndex, int iEndIndex)
        {
            // If the copy fails, the result keeps the requested length but is filled with '\0'.
            char[] ach = new char[iEndIndex - iStartIndex];
            try
            {
                strOriginalStringData.CopyTo(iStartIndex, ach, 0, iEndIndex - iStartIndex);
            }
            catch (Exception)
            {
                //無視
            }
            return new String(ach);
        }

        /// <summary>
        /// Character 2byte Kanji authentication.
        /// </summary>
        /// <param name="cCharacter">Printing character.</param>
        /// <returns>It is a double-byte character if it is true.</returns>
        protected virtual bool Check2ByteChar(char cCharacter)
        {
            bool blast = false;
            int iCharacterSet = m_objPrinterSetting.GetCharacterSet();
            switch (ByteArray.GetCodePageIndex(iCharacterSet))
            {
                // For code page indexes 6 to 8, a character counts as double-byte when it encodes
                // to exactly two bytes.
                case 6:
                case 7:
                case 8:
                    try
                    {
                        char[] work = { cCharacter };

                        if (Encoding.GetEncoding(iCharacterSet).GetEncoder().GetByteCount(work, 0, work.Length, false) == 2)
                        {
                            blast = true;
                        }
                    }
                    catch (Exception)
                    {
                        //それ以前の判定で判定
                    }
                    break;
                case 14:
                    try
                    {
                        char[] work = { cCharacter };

                        // Index 14 is checked with code page 54936, where a character can take two
                        // or four bytes, hence the test for at least two. Encoding errors leave
                        // the result false.
                        if (Encoding.GetEncoding(54936).GetEncoder().GetByteCount(work, 0, work.Length, false) >= 2)
                        {
                            blast = true;
                        }
                    }
                    catch (Exception)
                    {
                        //それ以前の判定で判定
                    }
                    break;
            }

            return blast;
        }

        /// <summary>
        /// Check an escape sequence and convert to commands.
        /// </summary>
        /// <param name="strData">Printing data.</param>
        /// <param name="iOffset">The position which is as far as a character </param>
        /// <param name="aiNextOffset">The number of characters which are processed with this escape sequence.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Printing commands on the assumption the analysis success.</returns>
        protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset, bool bThrowException)
        {
            //5.2 nv logo add start
            int iDigitCount = 0;
            int iDecimalNumber = 0;
            ByteArray objWorkByte = new ByteArray();
            m_iLogoType = 0;
            //5.2 nv logo add end

            if (strData == null)
            {
                return objWorkByte.GetBytes();
            }

            // An ESC| at the very end returns nothing and leaves aiNextOffset unchanged. With the
            // caller's default of 0, only ESC is skipped and '|' is then handled as a text
            // character.
            if (iOffset > strData.Length - 1)
            {
                return objWorkByte.GetBytes();
            }

            if (aiNextOffset == null)
            {
                return objWorkByte.GetBytes();
            }

            bool bResult = false;
            bool bNumFlag = false;
            // iLength starts at 1 for the '|'. The caller adds the returned count to the index of
            // ESC, and its loop increment steps past the last character. Example: "ESC|4C" with
            // ESC at i gives 1 + 1 digit + 1 'C' = 3, and i + 3 + 1 lands just past 'C'.
            int iLength = 1;
            bool bNumConversion = true;
            bool bNumeric = false;
            // A '*' right after "ESC|" is consumed here. The embedded-data, barcode and ruled-line
            // branches add it back to the consumed length.
            if (strData[iOffset].Equals('*'))
            {
                bNumeric = true;
                iOffset++;
            }

            //en_Length to be taken out assurance
            int iWorkLength = 10;
            char[] carrayWork;
            if (iWorkLength < (strData.Length - iOffset))
            {
                carrayWork = strData.ToCharArray(iOffset, iWorkLength);
            }
            else
            {
                carrayWork = new char[iWorkLength];
                System.Array.Clear(carrayWork, 0, carrayWork.Length);
                //4.00 change start
                char[] ach = strData.ToCharArray(iOffset, (strData.Length - iOffset));
                System.Array.Copy(ach, 0, carrayWork, 0, ach.Length);
                //4.00 change end
            }

            //5.2 nv logo add start
            if (char.IsDigit(strData[iOffset]))
            {
                int index = iOffset;
                long cnt = 0;

                try
                {
                    while (char.IsDigit(strData[index]))
                    {
                        ++iDigitCount;

                        cnt = (cnt * 10) + ((int)char.GetNumericValue(strData[index]));
                        // Digits past int.MaxValue turn off numeric conversion but keep the last
                        // value that fit. Once the long reaches long.MaxValue / 10 the scan stops,
                        // because another digit could overflow the long.
                        if (cnt > int.MaxValue)
                        {
                            bNumConversion = false;
                            if (cnt >= long.MaxValue / 10)
                            {
                                break;
                            }
                        }
                        else
                        {
                            iDecimalNumber = (int)cnt;
                        }

                        index++;
                    }
                }
                catch (Exception)
                {
                    // The digit run reached the end of the data and indexing threw. Only the '|'
                    // is then reported as consumed, and no command is produced.
                    aiNextOffset[0] = 1;
                    return objWorkByte.GetBytes();
                }

                iLength += (index - iOffset);
                iOffset = index;

                bNumFlag = true;

                if (iWorkLength < (strData.Length - iOffset))
                {
                    carrayWork = strData.ToCharArray(iOffset, iWorkLength);
                }
                else
                {
                    carrayWork = new char[iWorkLength];
                    System.Array.Clear(carrayWork, 0, carrayWork.Length);
                    //4.00 change start
                    char[] ach = strData.ToCharArray(iOffset, (strData.Length - iOffset));
                    System.Array.Copy(ach, 0, carrayWork, 0, ach.Length);
                    //4.00 change end
                }

            }
            // Upper logo
            else if (carrayWork[0] == 't' && carrayWork[1] == 'L')
            {
                iLength += 2;
                bNumConversion = false;
                bResult = true;
                m_iLogoType = 1;
                //5.2 nv logo add end
            }
            // Lower logo
            else if (carrayWork[0] == 'b' && carrayWork[1] == 'L')
            {
                iLength += 2;
                bNumConversion = false;
                bResult = true;
                m_iLogoType = 2;
            }
            else if (carrayWork[0] == 's' && carrayWork[1] == 'L')
            {
                iLength += 2;
                //5.2 nv logo add start
                objWorkByte.Append(CreateStampCommand(bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
            }
            // Bold ON
            else if (carrayWork[0] == 'b' && carrayWork[1] == 'C')
            {
                iLength += 2;
                //5.2 nv logo add start
                objWorkByte.Append(CreateBoldCommand(true, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                // The second call builds the same command without throwing, and its result is kept
                // for GetAttributeCommand.
                m_abyAttributeBold = CreateBoldCommand(true, false);
                //5.2 nv logo add end
            }
            // Italic ON
            else if (carrayWork[0] == 'i' && carrayWork[1] == 'C')
            {
                iLength += 2;
                //5.2 nv logo add start
                objWorkByte.Append(CreateItalicCommand(true, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                m_abyAttributeItalic = CreateItalicCommand(true, false);
            }
            // Reverse ON
            else if (carrayWork[0] == 'r' && carrayWork[1] == 'v' && carrayWork[2] == 'C')
            {
                iLength += 3;
                //5.2 nv logo add start
                objWorkByte.Append(CreateReverseVideoCommand(true, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                m_abyAttributeReverse = CreateReverseVideoCommand(true, false);
            }
            // Subscript ON
            else if (carrayWork[0] == 't' && carrayWork[1] == 'b' && carrayWork[2] == 'C')
            {
                iLength += 3;
                //5.2 nv logo add start
                objWorkByte.Append(CreateSubScriptCommand(true, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
            }
            // Superscript ON
            else if (carrayWork[0] == 't' && carrayWork[1] == 'p' && carrayWork[2] == 'C')
            {
                iLength += 3;
                //5.2 nv logo add start
                objWorkByte.Append(CreateSuperScriptCommand(true, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
            }
            // Center
            else if (carrayWork[0] == 'c' && carrayWork[1] == 'A')
            {
                iLength += 2;
                //5.2 nv logo add start
                objWorkByte.Append(CreateAlignmentCommand(-2, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
                // Marks that the current line has an explicit center or right alignment.
                // CreatePrintCommand uses this flag to decide whether to add its fixed alignment
                // command at a line feed.
                m_balignmentcheck = true;

                m_abyAttributeAlignment = CreateAlignmentCommand(-2, false);
            }
            // Right
            else if (carrayWork[0] == 'r' && carrayWork[1] == 'A')
            {
                iLength += 2;
                //5.2 nv logo add start
                objWorkByte.Append(CreateAlignmentCommand(-3, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
                m_balignmentcheck = true;

                m_abyAttributeAlignment = CreateAlignmentCommand(-3, false);
            }
            // Left
            else if (carrayWork[0] == 'l' && carrayWork[1] == 'A')
            {
                iLength += 2;
                //5.2 nv logo add start
                objWorkByte.Append(CreateAlignmentCommand(-1, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                m_abyAttributeAlignment = CreateAlignmentCommand(-1, false);
            }
            else if (carrayWork[0] == 'N')
            {
                iLength += 1;
                objWorkByte.Append(CreateNormalCommand());

                ResetCharacterAttribute();

                bNumConversion = false;
                bResult = true;

                // "N" resets all attributes, strike-through state and the saved attribute
                // commands, so GetAttributeCommand later rebuilds them as defaults.
                m_objESCStrikeThrough.SetStrikeThroughMode(false);
                m_objESCStrikeThrough.SetHeightDouble(false);

                m_abyAttributeBold = null;
                m_abyAttributeItalic = null;
                m_abyAttributeReverse = null;
                m_abyAttributeFontSize = null;
                m_abyAttributeAlignment = null;
                m_abyAttributeUnderline = null;
                m_abyAttributeCustomColor = null;
                m_abyAttributeRGBColor = null;
                m_abyAttributeShading = null;
            }
            // Bold OFF
            else if (carrayWork[0] == ESC_BOLD_CANCEL[0] && carrayWork[1] == ESC_BOLD_CANCEL[1]
                     && carrayWork[2] == ESC_BOLD_CANCEL[2])
            {
                iLength += ESC_BOLD_CANCEL.Length;
                //5.2 nv logo add start
                objWorkByte.Append(CreateBoldCommand(false, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                m_abyAttributeBold = CreateBoldCommand(false, false);
            }
            // Italic OFF
            else if (carrayWork[0] == ESC_ITALIC_CANCEL[0] && carrayWork[1] == ESC_ITALIC_CANCEL[1]
                     && carrayWork[2] == ESC_ITALIC_CANCEL[2])
            {
                iLength += ESC_ITALIC_CANCEL.Length;
                //5.2 nv logo add start
                objWorkByte.Append(CreateItalicCommand(false, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                m_abyAttributeItalic = CreateItalicCommand(false, false);
            }
            // Reverse OFF
            else if (carrayWork[0] == ESC_REVERSE_VIDEO_CANCEL[0] && carrayWork[1] == ESC_REVERSE_VIDEO_CANCEL[1]
                     && carrayWork[2] == ESC_REVERSE_VIDEO_CANCEL[2] && carrayWork[3] == ESC_REVERSE_VIDEO_CANCEL[3])
            {
                iLength += ESC_REVERSE_VIDEO_CANCEL.Length;
                //5.2 nv logo add start
                objWorkByte.Append(CreateReverseVideoCommand(false, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;

                m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
            }
            // Subscript OFF
            else if (carrayWork[0] == ESC_SUBSCRIPT_CANCEL[0] && carrayWork[1] == ESC_SUBSCRIPT_CANCEL[1]
                     && carrayWork[2] == ESC_SUBSCRIPT_CANCEL[2] && carrayWork[3] == ESC_SUBSCRIPT_CANCEL[3])
            {
                iLength += ESC_SUBSCRIPT_CANCEL.Length;
                //5.2 nv logo add start
                objWorkByte.Append(CreateSubScriptCommand(false, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
            }
            // Superscript OFF
            else if (carrayWork[0] == ESC_SUPERSCRIPT_CANCEL[0] && carrayWork[1] == ESC_SUPERSCRIPT_CANCEL[1]
                     && carrayWork[2] == ESC_SUPERSCRIPT_CANCEL[2] && carrayWork[3] == ESC_SUPERSCRIPT_CANCEL[3])
            {
                iLength += ESC_SUPERSCRIPT_CANCEL.Length;
                //5.2 nv logo add start
                objWorkByte.Append(CreateSuperScriptCommand(false, bThrowException));
                //5.2 nv logo add end
                bNumConversion = false;
                bResult = true;
            }
            // Barcode sequence without the data length: the length is inserted.
            else if (bThrowException)
            {
                int iIndexR = -1;
                int iIndexS = -1;
                int iIndexH = -1;
                int iIndexW = -1;
                int iIndexA = -1;
                int iIndexT = -1;
                try
                {
                    iIndexR = strData.IndexOf('R', iOffset + 1);
                    iIndexS = strData.IndexOf('s', iIndexR);
                    iIndexH = strData.IndexOf('h', iIndexS);
                    iIndexW = strData.IndexOf('w', iIndexH);
                    iIndexA = strData.IndexOf('a', iIndexW);
                    iIndexT = strData.IndexOf('t', iIndexA);
                }
                catch
                {
                    // nothing
                }

                // Rewrites only when 'R' lies within ten characters of the sequence start and the
                // attribute letters follow in the order R, s, h, w, a, t. If an earlier IndexOf
                // fails, the next call gets -1 as its start index and throws. The catch then
                // leaves the later indexes at -1, so this test fails.
                if (iIndexR - iOffset < 10 && 0 <= iIndexR && iIndexR < iIndexS && iIndexS < iIndexH && iIndexH < iIndexW &&
                     iIndexW < iIndexA && iIndexA < iIndexT) //4.00 Change
                {
                    //Section before omitting a character.
                    string strFrontArea = strData.Substring(0, iOffset);
                    //Omission of the character and the after-mentioned part.
                    string strBackArea = strData.Substring(iIndexR, (strData.Length - iIndexR));
                    //Part for Embedded Data
                    iDecimalNumber = strBackArea.Length - 1;
                    //Creation of Embedded Data.
                    strData = strFrontArea + iDecimalNumber.ToString() + strBackArea;    //4.00 Change
                    //After-mentioned, because iLength is added in the carrier index, it processes it by the advance by the index omission number.
                    iLength += (iDecimalNumber.ToString()).Length;
                    // Points iOffset at the 'R' in the rebuilt string. The 'R' now sits after the
                    // original prefix plus the inserted digits. Example: ESC| at 0..1, 'R' first
                    // at index 2, back area "Rs101h162w3a2t0d123e" (20 chars). The length becomes
                    // 19 and iLength becomes 1 + 2 = 3, so iOffset = 2 + 3 - 1 = 4, the index of
                    // 'R' after "19".
                    iOffset = strFrontArea.Length + iLength - 1;
                    bNumConversion = true;
                }
            }

            if (bNumConversion)
            {
                // cut command
                if (carrayWork[0] == 'P')
                {
                    iLength += 1;
                    byte[] abyCutCommand = CreatePaperCutCommand(bNumFlag, iDecimalNumber, bThrowException);

                    // A cut that produces bytes before anything else has been output makes
                    // GetNeedFeed return true.
                    if (m_iNeedFeed == -1 && abyCutCommand.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }

                    objWorkByte.Append(abyCutCommand);
                    //4.1 add
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bResult = true;

                }
                else if (carrayWork[0] == 'f' && carrayWork[1] == 'P')
                {
                    iLength += 2;
                    objWorkByte.Append(CreateFeedCutCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //4.1 add
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bResult = true;
                }
                else if (carrayWork[0] == 's' && carrayWork[1] == 'P')
                {
                    iLength += 2;
                    //5.2 nv logo 
                    objWorkByte.Append(CreateStampCutCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //4.1 add
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bResult = true;
                }
                else if (carrayWork[0] == 'r' && carrayWork[1] == 'P')
                {
                    iLength += 2;
                    //5.2 nv logo 
                    objWorkByte.Append(CreateReservedCutCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //4.1 add
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bResult = true;
                }
                else if (carrayWork[0] == 'B')
                {
                    // bitmap command
                    iLength += 1;
                    //5.2 nv logo add start
                    byte[] abyLogoCommand = CreateBitmapCommand(iDecimalNumber, bThrowException);

                    if (m_iNeedFeed == -1 && abyLogoCommand.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }

                    objWorkByte.Append(abyLogoCommand);
                    //4.1 add
                    m_objPrinterSetting.IncrementTransmitImageSize(abyLogoCommand.Length);
                    bResult = true;
                }
                else if (carrayWork[0] == 'l' && carrayWork[1] == 'F')
                {
                    // line feed command
                    iLength += 2;
                    objWorkByte.Append(CreateFeedLinesCommand(bNumFlag, iDecimalNumber, bThrowException));
                    bResult = true;

                    // The line-feed statistic counts the requested number, even when the command
                    // was clamped or is empty.
                    m_objPrintStruct.SetLineFeedCount(iDecimalNumber);

                }
                else if (carrayWork[0] == 'u' && carrayWork[1] == 'F')
                {
                    // line feed command(unit)
                    iLength += 2;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateFeedUnitsCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;
                }
                else if (carrayWork[0] == 'r' && carrayWork[1] == 'F')
                {
                    // line feed reverse command
                    iLength += 2;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateFeedReverseCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;
                }
                else if (carrayWork[0] == 'E')
                {
                    // embedded data command
                    if (!bNumFlag)
                    {
                        // The embedded-data count defaults to 1 and is capped at 999.
                        iDecimalNumber = 1;
                    }
                    else if (iDecimalNumber > 999)
                    {
                        iDecimalNumber = 999;
                    }

                    // iOffset is at 'E', so the data occupies iOffset+1 .. iOffset+count. Example:
                    // "ESC|3Eabc" needs at least iOffset + 4 characters. A shortfall throws during
                    // validation; otherwise the count shrinks to the characters that remain.
                    if ((strData.Length <= iOffset + iDecimalNumber))
                    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106,
                                                              "Embedded data length is shorter than specified length.");
                        }
                        iDecimalNumber = strData.Length - 1 - iOffset;  //iOffset is not before added iLength

                    }

                    if (bNumeric)
                    {
                        iLength++;
                    }
                    // Adds one for the 'E' itself plus the embedded characters, so they are
                    // skipped rather than printed again.
                    iLength += (iDecimalNumber + 1);

                    if (iDecimalNumber > 0)
                    {
                        int iCarrierOffset = iOffset + 1;   //iOffset is before added iLength
                        byte[] abyCommand = null;
                        //4.01 Unicode
                        int iCharSet = m_objPrinterCommonProperties.GetCharacterSet();
                        char[] chrWork = strData.ToCharArray(iCarrierOffset, iDecimalNumber);
                        //5.2 nv logo chg start
                        try
                        {
                            // Embedded text is encoded with the code page derived from the common
                            // properties' character set. If that encoding cannot be obtained, it
                            // falls back to the system default encoding.
                            var objEncoder = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iCharSet))).GetEncoder();
                            abyCommand = new byte[objEncoder.GetByteCount(chrWork, 0, chrWork.Length, false)];
                            objEncoder.GetBytes(chrWork, 0, chrWork.Length, abyCommand, 0, false);
                        }
                        catch (Exception)
                        {
                            var objEncoder = Encoding.Default.GetEncoder();
                            abyCommand = new byte[objEncoder.GetByteCount(chrWork, 0, chrWork.Length, false)];
                            objEncoder.GetBytes(chrWork, 0, chrWork.Length, abyCommand, 0, false);
                        }
                        //5.2 nv logo chg end

                        objWorkByte.Append(abyCommand);
                        m_bESCCommandIncluded = true;
                    }
                    bResult = true;
                }
                else if (carrayWork[0] == 'f' && carrayWork[1] == 'T')
                {
                    // font setting command
                    if (!bNumFlag)
                    {
                        // During validation, "fT" without a number is rejected. During printing,
                        // it means typeface 0.
                        if (!bThrowException)
                        {
                            iDecimalNumber = 0;
                        }
                        else
                        {
                            throw new PrinterCommandException(111, "Font set is not supported.");
                        }
                    }


                    iLength += 2;

                    bool bFlg = false;

                    // A font change sets the feed flag only when it differs from the current
                    // typeface and yields bytes.
                    if (iDecimalNumber != m_objPrinterSetting.GetFontTypeface())
                    {
                        bFlg = true;
                    }
                    byte[] abyCommand = CreateFontTypefaceCommand(iDecimalNumber, bThrowException);

                    if (bFlg && m_iNeedFeed == -1 && abyCommand.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }

                    objWorkByte.Append(abyCommand);
                    bResult = true;

                }
                else if (carrayWork[0] == 'u' && carrayWork[1] == 'C')
                {
                    // underline command
                    iLength += 2;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateUnderlineCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    m_abyAttributeUnderline = CreateUnderlineCommand(bNumFlag, iDecimalNumber, false);
                }
                else if (carrayWork[0] == '!' && carrayWork[1] == 'u' && carrayWork[2] == 'C')
                {
                    // underline command(cancel)
                    iLength += 3;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateUnderlineCommand(true, 0, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
                }
                else if (carrayWork[0] == 'r' && carrayWork[1] == 'C')
                {
                    // color command
                    iLength += 2;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateColorCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    m_abyAttributeCustomColor = CreateColorCommand(bNumFlag, iDecimalNumber, false);
                }
                else if (carrayWork[0] == 's' && carrayWork[1] == 'C')
                {
                    // shading command
                    iLength += 2;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateShadingCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    m_abyAttributeShading = CreateShadingCommand(bNumFlag, iDecimalNumber, false);
                }
                else if (carrayWork[0] == 'C')
                {
                    // font size command
                    iLength++;
                    int iFontSizeHeight = 1;    //4.00
                    int iFontSizeWidth = 1; //4.00
                    // Only sizes 1 to 4 are accepted. Any other value, including an omitted
                    // number, throws during validation or consumes just the '|'.
                    switch (iDecimalNumber)
                    {
                        case 1:
                            break;
                        case 2:
                            iFontSizeHeight = 2;
                            break;
                        case 3:
                            iFontSizeWidth = 2;
                            break;
                        case 4:
                            iFontSizeHeight = 2;
                            iFontSizeWidth = 2;
                            break;
                        default:
                            aiNextOffset[0] = 1;
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "It is not escape sequence.");
                            }
                            return objWorkByte.GetBytes();
                    }

                    //5.2 nv logo add start
                    byte[] abyCommand = new byte[0];
                    try
                    {
                        abyCommand = CreateFontSizeCommand(iFontSizeWidth, iFontSizeHeight, bThrowException);
                    }
                    catch (PrinterCommandException e)
                    {
                        // Error 106 from the size builder is reported as 111 for the 'C' form.
                        if (e.GetErrorCode() == 106)
                        {
                            throw new PrinterCommandException(111, e.GetMessage());
                        }
                        else
                        {
                            throw e;
                        }
                    }
                    objWorkByte.Append(abyCommand);
                    //5.2 nv logo end
                    bResult = true;

                    bool bDH = false;
                    // A width of 2 (sizes 3 and 4) switches the strike-through helper to double
                    // height.
                    if (iFontSizeWidth == 2)
                    {
                        bDH = true;
                    }
                    m_objESCStrikeThrough.SetHeightDouble(bDH);
                    m_abyAttributeFontSize = abyCommand;
                }
                else if (carrayWork[0] == 'h' && carrayWork[1] == 'C')
                {
                    // text width command
                    iLength += 2;

                    if (!bNumFlag)
                    {
                        iDecimalNumber = 1;
                    }
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateFontSizeCommand(m_aiFontSize[1], iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iDecimalNumber, false);
                }
                else if (carrayWork[0] == 'v' && carrayWork[1] == 'C')
                {
                    // text height command
                    iLength += 2;

                    if (!bNumFlag)
                    {
                        iDecimalNumber = 1;
                    }
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateFontSizeCommand(iDecimalNumber, m_aiFontSize[0], bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    bool bDH = false;
                    if (iDecimalNumber > 1)
                    {
                        bDH = true;
                    }
                    m_objESCStrikeThrough.SetHeightDouble(bDH);


                    m_abyAttributeFontSize = CreateFontSizeCommand(iDecimalNumber, m_aiFontSize[0], false);
                }
                else if (carrayWork[0] == 'f' && carrayWork[1] == 'C')
                {
                    // text color command(true color)
                    iLength += 2;
                    //5.2 nv logo add start
                    objWorkByte.Append(CreateRGBColorCommand(bNumFlag, iDecimalNumber, bThrowException));
                    //5.2 nv logo add end
                    bResult = true;

                    m_abyAttributeRGBColor = CreateRGBColorCommand(bNumFlag, iDecimalNumber, false);
                }
                else if (carrayWork[0] == 'R')
                {
                    // barcode command
                    if (bNumeric)
                    {
                        iLength++;
                    }
                    iLength++;

                    // A barcode length of more than nine digits consumes only the '|', and no
                    // barcode is produced.
                    if (iDecimalNumber > 999999999 || iDigitCount > 9)
                    {
                        iLength = 1;
                    }
                    else
                    {
                        //Creation of character string of remaining string.
                        string strTempData = strData.Substring(iOffset + 1);
                        // The barcode body starts right after 'R'. A zero or too-large length
                        // throws during validation. Otherwise zero skips the sequence and a
                        // too-large length is cut to what remains.
                        if (strTempData.Equals("") || iDecimalNumber == 0 || strTempData.Length < iDecimalNumber)
                        {
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                            }
                            if (iDecimalNumber == 0)
                            {
                                aiNextOffset[0] = iLength;
                                return new byte[0];
                            }
                            iDecimalNumber = strTempData.Length;
                        }
                        // Only the declared number of characters goes into the barcode. The rest
                        // of the data is printed as normal text afterwards.
                        if (strTempData.Length > iDecimalNumber)
                        {
                            strTempData = strTempData.Substring(0, iDecimalNumber);
                        }

                        //5.2 nv logo add start
                        byte[] abyLogoCommand = CreateBarCodeCommand(iDecimalNumber, strTempData, bThrowException);

                        if (m_iNeedFeed == -1 && abyLogoCommand.Length != 0)
                        {
                            m_iNeedFeed = 1;
                        }

                        objWorkByte.Append(abyLogoCommand);
                        //5.2 nv logo add end
                        bResult = true;
                        // The consumed length grows by the barcode body only after the command is
                        // built, so a failure leaves the body to be printed as text.
                        iLength += iDecimalNumber;
                    }
                }
                else if (carrayWork[0] == 'd' && carrayWork[1] == 'L')
                {
                    // ruled line command
                    if (bNumeric)
                    {
                        iLength++;
                    }
                    iLength += 2;

                    if (bNumFlag)
                    {
                        if (iDecimalNumber > 65535)
                        {
                            iDecimalNumber = 65535;
                        }

                        //Creation of character string of remaining string.
                        string strTempData = strData.Substring(iOffset + 2);
                        if (strTempData.Equals("") || iDecimalNumber == 0 || strTempData.Length < iDecimalNumber)
                        {
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                            }
                            if (iDecimalNumber == 0)
                            {
                                aiNextOffset[0] = iLength;
                                return new byte[0];
                            }
                            iDecimalNumber = strTempData.Length;
                        }
                        //4.00 To correct end index and Added the removing processing of Ruled Code of five or more.
                        if (strTempData.Length > iDecimalNumber)
                        {
                            strTempData = strTempData.Substring(0, iDecimalNumber);
                        }

                        //5.2 nv logo add start
                        objWorkByte.Append(CreateRuledLineCommand(iDecimalNumber, strTempData, bThrowException));
                        //5.2 nv logo add end
                        iLength += iDecimalNumber;
                        bResult = true;
                    }
                    else
                    {
                        // "dL" without a count consumes only the '|'.
                        iLength = 1;
                    }
                }
                else if (carrayWork[0] == 's' && carrayWork[1] == 't' && carrayWork[2] == 'C')// strikethrough
                {
                    iLength += 3;

                    bResult = true;

                    // Strike-through without a number counts as on. It is turned on for any value
                    // above 0.
                    if (!bNumFlag)
                    {
                        iDecimalNumber = 1;
                    }

                    SetStrikeThrough(iDecimalNumber, true, false);
                }
                else if (carrayWork[0] == '!' && carrayWork[1] == 's' && carrayWork[2] == 't' && carrayWork[3] == 'C')
                {

                    iLength += 4;

                    bResult = true;

                    SetStrikeThrough(0, false, false);
                }
            }
            else
            {
                // An 'R' whose digits could not convert (overflow or other) consumes only the '|'.
                if (carrayWork[0] == 'R')
                {
                    iLength = 1;
                }
            }

            // The consumed length is stored before any exception, so callers that catch can still
            // skip the sequence.
            aiNextOffset[0] = iLength;

            if (!bResult)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "It is not escape sequence.");
                }
            }

            return objWorkByte.GetBytes();
        }

        /// <summary>
        /// Create an image printing command.
        /// </summary>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateStampCommand(bool bThrowException)
        {
            int iDeviceType = 0;

            if (objPrinterSettingTemp != null)
            {
                iDeviceType = objPrinterSettingTemp.GetStation();
            }

            if (!m_objPrinterCommonProperties.GetCapRecStamp() || iDeviceType == 1 ||
                iDeviceType == 2)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Stamp is not supported.");
                }
                return new byte[0];
            }

            //4.1
            m_objPrintStruct.SetStampFireCount(1);

            return m_objCommandCreator.GetCommandStamp(); //4.00
        }

        /// <summary>
        /// Creates a bold setting command.
        /// </summary>
        /// <param name="bBold">Bold setting(valid:true, invalid:false).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
        {
            // Station 1 is resolved to the slip selection before any capability lookup. The same
            // resolution appears in the other builders.
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            if (!m_objPrinterCommonProperties.GetCapStnBold(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bold is not supported.");
                }
                return new byte[0];
            }

            int fontType = m_objPrinterSetting.GetFontIndex();

            //Whether ANK character OCR printing was selected in skip judgment
            if ((m_objPrinterSetting.GetFontTypeface() != 0 && m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")) &&
                bBold)
            {
                return new byte[0];
            }

            m_bBold = bBold;

            return m_objCommandCreator.GetCommandBold(fontType, m_bBold, m_iUnderLineThickness, m_aiFontSize[1],
                                                                m_aiFontSize[0], station);
        }

        /// <summary>
        /// Creates a italic setting command.
        /// </summary>
        /// <param name="bItalic">Italic setting(valid:true, invalid:false).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            if (!m_objPrinterCommonProperties.GetCapStnItalic(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Italic is not supported.");
                }
                return new byte[0];
            }

            // Italic is only recorded in state. No command bytes are ever produced for it.
            m_bItalic = bItalic;

            return new byte[0];
        }

        /// <summary>
        /// Creates a reverse video setting command.
        /// </summary>
        /// <param name="bReverseVideo">Reverse video setting(valid:true, invalid:false).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            if (!m_objDeviceCapabilityStruct.GetCapReverseVideo(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Reverse video is not supported.");
                }
                return new byte[0];
            }

            //Whether be ANK character OCR printing is selected is judged
            if ((m_objPrinterSetting.GetFontTypeface() != 0 && m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
                && bReverseVideo)
            {
                return new byte[0];
            }

            m_bReverseVideo = bReverseVideo;

            return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, station);
        }

        /// <summary>
        /// Creates a subscript setting command.
        /// </summary>
        /// <param name="bSubScript">Subscript setting(valid:true, invalid:false).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
        {
            //I do not support it.

            if (bThrowException)
            {
                throw new PrinterCommandException(111, "Subscript is not supported.");
            }
            return new byte[0];
        }

        /// <summary>
        /// Creates a superscript setting command.
        /// </summary>
        /// <param name="bSuperScript">Superscript setting(valid:true, invalid:false).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
        {
            //I do not support it.

            if (bThrowException)
            {
                throw new PrinterCommandException(111, "Superscript is not supported.");
            }
            return new byte[0];
        }

        /// <summary>
        /// Creates an alignment setting command.
        /// </summary>
        /// <param name="iAlignment">Position of alignment(to be left end:-1, to be center:-2, to be right end:-3).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();

            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            if (!m_objDeviceCapabilityStruct.GetCapAlignment(station))
            {
                if (bThrowException)
                {
                    //5.2 nv logo add start
                    string strMsg = "";
                    switch (iAlignment)
                    {
                        case -2://to be center
                            strMsg = "Center is not supported.";
                            break;
                        case -3://to be right end
                            strMsg = "Right is not supported.";
                            break;
                        case -1://to be left end
                            strMsg = "Alignment Command is not supported.";
                            break;
                    }
                    throw new PrinterCommandException(111, strMsg);
                    //5.2 nv logo add end
                }
                return new byte[0];
            }

            ByteArray objPrintCommandBuff = new ByteArray();

            // A CR goes before center or right alignment, or before leaving a non-left alignment,
            // if the line has text or nothing has printed yet, and the station supports CR.
            if (iAlignment == -2 || iAlignment == -3 ||
                m_iAlignment != -1)
            {
                //5.2 nv logo add start
                if (m_iCursorPosition != 0 || !m_bFirstData)
                {
                    if (m_abCanCR[m_objPrinterSetting.GetStation()])
                    {
                        objPrintCommandBuff.Append("\r");
                    }
                }
                //5.2 nv logo add end
            }
            objPrintCommandBuff.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, station));
            m_iAlignment = iAlignment;

            return objPrintCommandBuff.GetBytes();
        }

        /// <summary>
        /// Return all parameters of cancellation(normal) setting commands.
        /// </summary>
        /// <returns>Commands.</returns>
        protected virtual byte[] CreateNormalCommand()
        {
            //Local memory securement
            ByteArray abyNormalAttribute = new ByteArray();

            int station = m_objPrinterSetting.GetStation();

            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //5.2 nv logo add start
            if (m_iAlignment != -1 && m_iCursorPosition != 0 && m_abCanCR[m_objPrinterSetting.GetStation()])
            {
                abyNormalAttribute.Append("\r");
                m_iCursorPosition = 0;
                m_bESC_LineFeed = true;
            }
            //5.2 nv logo add end
            //Acquisition of font type
            int fontIndex = m_objPrinterSetting.GetFontIndex();

            // The font command is re-sent only for the default typeface (0).
            if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                int iCharSet = m_objPrinterSetting.GetCharacterSet();
                abyNormalAttribute.Append( //5.2 nv logo add
                    m_objCommandCreator.GetCommandFont(fontIndex, false, 0, 1, 1, iCharSet, station));

            }

            //4.00 Add start
            try
            {

                {
                    //Bold cancellation command
                    if (m_bBold)
                    {
                        //5.2 NV Logo Start
                        abyNormalAttribute.Append(CreateBoldCommand(false, false));
                        //5.2 NV Logo End
                    }

                    //Underline setting command
                    if (m_iUnderLineThickness != 0)
                    {
                        //5.2 NV Logo Start
                        abyNormalAttribute.Append(CreateUnderlineCommand(true, 0, false));
                        //5.2 NV Logo End
                    }

                    //Font size resetting command
                    if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                    {
                        //5.2 NV Logo Start
                        abyNormalAttribute.Append(CreateFontSizeCommand(1, 1, false));
                        //5.2 NV Logo End
                    }

                    //Italic cancellation command
                    if (m_bItalic)
                    {
                        //5.2 NV Logo Start
                        abyNormalAttribute.Append(CreateItalicCommand(false, false));
                        //5.2 NV Logo End
                    }

                    //Character full color cancellation command
                    abyNormalAttribute.Append(CreateRGBColorCommand(true, 0, false));

                    //Character color cancellation command
                    if (m_iColor != 1)
                    {
                        //5.2 NV Logo Start
                        abyNormalAttribute.Append(CreateColorCommand(true, 1, false));
                        //5.2 NV Logo End
                    }

                    //Back character cancellation command    //4.00 adding
                    if (m_bReverseVideo)
                    {
                        //5.2 NV Logo Start
                        abyNormalAttribute.Append(CreateReverseVideoCommand(false, false));
                        //5.2 NV Logo End
                    }

                    //Alignment resetting
                    //5.2 NV Logo Start
                    abyNormalAttribute.Append(CreateAlignmentCommand(-1, false));

                    //Command for initial setting of left margin
                    abyNormalAttribute.Append(m_objCommandCreator.GetCommandLeftMargin(0, station));
                    //5.2 NV Logo End
                }
            }
            catch (PrinterCommandException)
            {
            }
            //4.00 Add end

            return abyNormalAttribute.GetBytes();
        }

        /// <summary>
        /// To cut a paper command. Changing state version. Carriage discharge position.
        /// </summary>
        /// <param name="bNumFlag">
        /// =True: iNumber had been inputted.
        /// =False: iNumber had been omitted. A default value is handled as 100% cut.
        /// </param>
        /// <param name="iNumber">Percentage of cut. 0, 70, 90, 100</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreatePaperCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray abyResultCommand = new ByteArray();
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(station);
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Cut is not supported.");
                }
                return new byte[0];
            }

            //4.1 cutting percentage Designated parameters in unit, judgement of conversion OK. 
            if (!bNumFlag)
            {
                iNumber = 100;
                bNumFlag = true;
            }

            // Cut percentages are checked only during validation. 100, 90 and 70 need cutter-type
            // bits 16, 32 and 64 respectively, 0 is always accepted, and other values are
            // rejected.
            if (bNumFlag && bThrowException)
            {
                bool bIngError = false;
                switch (iNumber)
                {
                    case 100:
                        {
                            if ((iCutterType & 16) == 0)
                            {
                                bIngError = true;
                           }
                            break;
                        }
                    case 90:
                        {
                            if ((iCutterType & 32) == 0)
                            {
                                bIngError = true;
                            }
                            break;
                        }
                    case 70:
                        {
                            if ((iCutterType & 64) == 0)
                            {
                                bIngError = true;
                            }
                            break;
                        }
                    case 0:
                        break;
                    default:
                        bIngError = true;
                        break;
                }
                if (bIngError)
                {
                    throw new PrinterCommandException(106, "Percentage of cut is not supported.");
                }
            }

            // When printing, values above 100 become 100. Other unlisted values go to the creator
            // unchanged.
            if (!bNumFlag || iNumber > 100)
            {
                iNumber = 100;
            }

            abyResultCommand = new ByteArray(m_objCommandCreator.GetCommandCutter(iNumber));
            
            // Text pending on the line is ended with CR (or LF if the station cannot do CR) before
            // the cut.
            if (m_iCursorPosition != 0 && abyResultCommand.Length() != 0)
            {
                if (m_abCanCR[m_objPrinterSetting.GetStation()])
                {
                    abyResultCommand.Insert(0, "\r");
                    m_iCursorPosition = 0;
                }
                else
                {
                    abyResultCommand.Insert(0, "\n");
                    m_iCursorPosition = 0;
                }

                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }

                m_bESC_LineFeed = true;
            }

            return abyResultCommand.GetBytes();
        }

        /// <summary>
        /// To cut a paper command. Changing state version. Carriage discharge position.
        /// </summary>
        /// <param name="bNumFlag">
        /// =True: iNumber had been inputted.
        /// =False: iNumber had been omitted. A default value is handled as 100% cut.
        /// </param>
        /// <param name="iNumber">Percentage of cut. 0, 70, 90, 100</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreatePaperCutCommandFuncB(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray abyResultCommand = new ByteArray();
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(station);
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Cut is not supported.");
                }
                return new byte[0];
            }

            //4.1 cutting percentage Designated parameters in unit, judgement of conversion OK. 
            if (!bNumFlag)
            {
                iNumber = 100;
                bNumFlag = true;
            }

            if (bNumFlag && bThrowException)
            {
                bool bIngError = false;
                switch (iNumber)
                {
                    case 100:
                        {
                            if ((iCutterType & 16) == 0)
                            {
                                bIngError = true;
                            }
                            break;
                        }
                    case 90:
                        {
                            if ((iCutterType & 32) == 0)
                            {
                                bIngError = true;
                            }
                            break;
                        }
                    case 70:
                        {
                            if ((iCutterType & 64) == 0)
                            {
                                bIngError = true;
                            }
                            break;
                        }
                    case 0:
                        break;
                    default:
                        bIngError = true;
                        break;
                }
                if (bIngError)
                {
                    throw new PrinterCommandException(106, "Percentage of cut is not supported.");
                }
            }

            if (!bNumFlag || iNumber > 100)
            {
                iNumber = 100;
            }

            abyResultCommand = new ByteArray(m_objCommandCreator.GetCommandCutter(iNumber));
            if (m_iCursorPosition != 0 && abyResultCommand.Length() != 0)
            {
                if (m_abCanCR[m_objPrinterSetting.GetStation()])
                {
                    abyResultCommand.Insert(0, "\r");
                    m_iCursorPosition = 0;
                }
                else
                {
                    abyResultCommand.Insert(0, "\n");
                    m_iCursorPosition = 0;
                }

                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }

                m_bESC_LineFeed = true;
            }

            return abyResultCommand.GetBytes();
        }

        /// <summary>
        /// Create command to feed and cut a paper.
        /// </summary>
        /// <param name="bNumFlag">
        /// True: iNumber is specified.
        /// False: iNumber is omitted.
        /// </param>
        /// <param name="iNumber">Percentage of cut.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            bool bFuncB = false;
            int station = m_objPrinterSetting.GetStation();
            //4.00 change start
            if (station == 0 && (m_objDeviceCapabilityStruct.GetARPFunction(station) & 1) == 1)
            {
                bFuncB = true;
            }
            //4.00 change finish

            ByteArray abyFeedCommand = new ByteArray();

            // The plain cut is always built, so unsupported percentages still raise during
            // validation even on the combined path.
            abyFeedCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));

            ByteArray abyUnitFeedCommand = new ByteArray();
            //4.00 change start
            int iDistance = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(station);

            if (bFuncB)
            {
                if (!bNumFlag || iNumber > 100)
                {
                    iNumber = 100;
                }

                abyUnitFeedCommand.Append(m_objCommandCreator.GetCommandUnitFeed(0));
                abyUnitFeedCommand.Append(m_objCommandCreator.GetCommandCutterFuncB(iNumber, iDistance));
            }
            else
            {
                // Otherwise the paper is fed by the head-to-cutter distance and then cut.
                abyUnitFeedCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iDistance));
                abyUnitFeedCommand.Append(abyFeedCommand.GetBytes());
            }
            //4.00 change end

            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;

            //5.2 nv logo add start
            if (abyUnitFeedCommand.Length() != 0 && m_iNeedFeed == -1)
            {
                m_iNeedFeed = 0;
            }
            //5.2 nv logo add end
            return abyUnitFeedCommand.GetBytes();
        }

        /// <summary>
        /// Create command to stamp and cut.
        /// </summary>
        /// <param name="bNumFlag">
        /// True: iNumber is specified.
        /// False: iNumber is omitted.
        /// </param>
        /// <param name="iNumber">Percentage of cut.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateStampCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray abyStampCommand = new ByteArray();
            ByteArray abyStampCutCommand = new ByteArray();
            //Variable declaration
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(station);
            bool bRecStamp = m_objPrinterCommonProperties.GetCapRecStamp();
            //Printing whether OK is judged
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Cut is not supported.");
                }
                return new byte[0];
            }
            if (!bRecStamp)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Stamp is not supported.");
                }
                return new byte[0];
            }
            abyStampCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));
            abyStampCutCommand.Append(CreateStampCommand(bThrowException));
            // A failure of either the cut (when a nonzero percentage was given) or the stamp fails
            // the whole sequence.
            if ((bNumFlag && iNumber != 0 && abyStampCommand.Length() == 0) || (abyStampCutCommand.Length() == 0))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "createStampCutCommand");
                }
                return new byte[0];
            }
            //4.00 The processing about ARP was added.
            ByteArray abyCommand = new ByteArray();
            int iDistance = m_objDeviceCapabilityStruct.GetDistanceStampToCutter(station);
            // The output order is stamp, feed by the stamp-to-cutter distance, then cut.
            abyCommand.Append(abyStampCutCommand.GetBytes());
            abyCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iDistance));
            abyCommand.Append(abyStampCommand.GetBytes());
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;
            return abyCommand.GetBytes();
        }

        /// <summary>
        /// Parse barcode attribute.
        /// </summary>
        /// <param name="strData">Printing data.</param>
        /// <param name="strParseStart">Parse start string.</param>
        /// <param name="strParseEnd">Parse end string.</param>
        /// <param name="iOffset">Start position of parse.</param>
        /// <returns>Attribute from string parse if parse is passed, minus 1 if parse fails.</returns>
        protected virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
        {
            if (iOffset < 0)
            {
                return -1;
            }
            // The start marker must sit exactly at iOffset. On success, iOffset moves to the end
            // marker, so the next call starts there. Example: "s101h162w3a2t0d123e" gives 101
            // (offset 4), 162 (offset 8), 3, 2, 0, and ends at 'd' (14).
            if (strData.IndexOf(strParseStart, iOffset) != iOffset)
            {
                iOffset = -1;
                return -1;
            }
            // This is the index of the start marker's last character, so the value begins one
            // position later.
            int iStartOffset = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
            int iOffsetEnd = strData.IndexOf(strParseEnd, iOffset);
            if (iStartOffset < 0 || iOffsetEnd < iStartOffset)
            {
                iOffset = -1;
                return -1;
            }
            string strAttr = strData.Substring(iStartOffset + 1, iOffsetEnd - iStartOffset - 1);
            try
            {
                int iReturnValue = int.Parse(strAttr);
                iOffset = iOffsetEnd;
                return iReturnValue;
            }
            catch
            {
                iOffset = -1;
                return -1;
            }
        }

        /// <summary>
        /// Create barcode printing comamnd.
        /// </summary>
        /// <param name="iNumber">Attribute designation part.</param>
        /// <param name="strAttribute">Barcode print string.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Barcode print is not supported.");
                }
                return new byte[0];
            }

            int iParseStartIndex = 0;
            if (!(strAttribute.StartsWith("s") && strAttribute.EndsWith("e")))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            int iSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iParseStartIndex);
            int iBarCodeHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iParseStartIndex);
            int iBarCodeWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iParseStartIndex);
            int iBarCodeHRIPrintPosition = ParseBarCodeAttribute(strAttribute, "a", "t", ref iParseStartIndex);
            int iTextFontType = ParseBarCodeAttribute(strAttribute, "t", "d", ref iParseStartIndex);
            int iHead = iParseStartIndex;
            int iEnd = strAttribute.Length - 1;
            if (iSymbology < 0 || iBarCodeHeight <= 0 || iBarCodeWidth <= 0 || iHead < 0 || iEnd < 0 || iHead > iEnd)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(
                        106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            // The barcode data is what lies between the 'd' marker and the final 'e'. In the
            // example above that is "123".
            string strBarcodeData = strAttribute.Substring(iHead + 1, iEnd - iHead - 1);

            //Rotation
            int iRotate = m_objPrinterSetting.GetRotationMode();
            int[] iaRotateList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(station);
            // Rotations 257, 258 and 259 are allowed only if they appear in the station's barcode
            // rotation list.
            if (iRotate == 258 || iRotate == 257)
            {
                bool bMatchingList = false;
                for (int iRotateCount = 0; iRotateCount < iaRotateList.Length; iRotateCount++)
                {
                    if (iaRotateList[iRotateCount] == iRotate)
                    {
                        bMatchingList = true;
                        break;
                    }
                }
                if (!bMatchingList)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1,
                                                          "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    return new byte[0];
                }
            }

            if (iRotate == 259)
            {
                bool bMatchingList = false;
                for (int iRotateCount = 0; iRotateCount < iaRotateList.Length; iRotateCount++)
                {
                    if (iaRotateList[iRotateCount] == iRotate)
                    {
                        bMatchingList = true;
                        break;
                    }
                }
                if (!bMatchingList)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1,
                                                          "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    return new byte[0];
                }
            }

            //Exception handler at the time of the slip selection(Supporting No)
            if (station == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Barcode print is not supported.");
                }
                return new byte[0];
            }

            ByteArray abyBarcodeData = new ByteArray();
            // Text pending on the line is ended with LF before the barcode.
            if (m_iCursorPosition != 0)
            {
                abyBarcodeData.Append("\n");
            }
            bool bRotateFlag = false;
            if (iRotate != 1)
            {
                bRotateFlag = true;
            }
            byte[] abyCommand = { };
            BarCodeCommandStruct objBarcodeCommandStruct = null;
            try
            {
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
                BaseBarCodeCommandCreator objBarCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(station,
                                                                                               iBarCodeHeight,
                                                                                               iBarCodeWidth,
                                                                                               iBarCodeHRIPrintPosition,
                                                                                               iTextFontType,
                                                                                               iRotate);
                byte[] abyBarCodeData = m_objCommonPrinterService.ConvertBarCodeData(strBarcodeData, iSymbology);
                objBarcodeCommandStruct = objBarCodeCommandCreator.CreateBarCodeCommand(iSymbology,
                                                                                       abyBarCodeData,
                                                                                       bRotateFlag);
                abyCommand = objBarcodeCommandStruct.GetCommand();
            }
            catch (IllegalParameterException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                                                      "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                                                      "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
                }
                return new byte[0];
            }
            // Statistics are recorded even when the built command turns out empty.
            m_objPrintStruct.SetCharPrintedCount(objBarcodeCommandStruct.GetHeight(),
                                                 objBarcodeCommandStruct.GetWidth(),
                                                 m_objDeviceCapabilityStruct.GetDefaultCharHeight(station),
                                                 m_objDeviceCapabilityStruct.GetDefaultCharWidth(station),
                                                 m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);

            //5.2 nv logo add start
            if (abyCommand.Length == 0)
            {
                return new byte[0];
            }
            //5.2 nv logo add end

            if (iRotate == 259)
            {
                abyBarcodeData.Append(m_objCommandCreator.GetCommandUpsideDown(false)); //4.00 Change start/finish
            }

            //5.2 nv logo chg start
            if (m_iAlignment != -1 && !m_objDeviceCapabilityStruct.GetCapAlignment(station))
            {
                // Temporary alignment to left
                abyBarcodeData.Append(m_objCommandCreator.GetCommandAlignment(-1, station));
                //5.2 nv logo chg end
            }
            abyBarcodeData.Append(abyCommand);
            if (iRotate == 259)
            {
                abyBarcodeData.Append(m_objCommandCreator.GetCommandUpsideDown(true)); //4.00 Change start/finish
            }
            station = m_objPrinterSetting.GetStation();
            //5.2 nv logo move start
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }
            //5.2 nv logo move end
            if (station == 4)
            {
                return new byte[0];
            }
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;
            return abyBarcodeData.GetBytes();
        }

        /// <summary>
        /// Create bitmap printing command.
        /// </summary>
        /// <param name="iNumber">Bitmap file number.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Printing whether OK is judged
            if (!m_objPrinterCommonProperties.GetCapStnBitmap(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap print is not supported.");
                }
                return new byte[0];
            }

            // Only bitmap numbers 1 to 20 are accepted.
            if (iNumber < 1 || iNumber > 20)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap number is not supported.");
                }
                return new byte[0];
            }

            //Rotation
            int iRotate = m_objPrinterSetting.GetRotationMode();
            int[] iaRotateList = m_objPrinterCommonProperties.GetStnBitmapRotationList(station);
            // With rotation 257 or 258 this method always returns no bytes. It throws only during
            // validation when the rotation is not listed.
            if (iRotate == 258 || iRotate == 257)
            {
                bool bMatchingList = false;
                for (int iRotateCount = 0; iRotateCount < iaRotateList.Length; iRotateCount++)
                {
                    if (iaRotateList[iRotateCount] == iRotate)
                    {
                        bMatchingList = true;
                        break;
                    }
                }
                if (!bMatchingList)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1,
                                                          "CommonAnalyzeESCSequence.createBitmapCommand.Rotate90");
                    }
                }

                return new byte[0];
            }

            //5.2 NV Logo Start
            int iRotation = 1;
            switch (iRotate)
            {
                case 259:
                    bool bMatchingList = false;
                    for (int iRotateCount = 0; iRotateCount < iaRotateList.Length; iRotateCount++)
                    {
                        if (iaRotateList[iRotateCount] == iRotate)
                        {
                            bMatchingList = true;
                            break;
                        }
                    }
                    if (!bMatchingList)
                    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(-1,
                                                              "CommonAnalyzeESCSequence.createBitmapCommand.Rotate180");
                        }
                        return new byte[0];
                    }
                    iRotation = 259;
                    break;
            }

            //Specification at the time of the slip selection(Exception handler setting)
            if (station == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap print is not supported.");
                }
                return new byte[0];
            }

            ByteArray objCommandBuff = new ByteArray();
            if (m_iCursorPosition != 0)
            {
                objCommandBuff.Append("\n");
            }

            byte[] abyLogoCommand = new byte[0];
            try
            {
                abyLogoCommand = m_objSetBitmap.GetPrintingCommand(iNumber, iRotation);
            }
            catch (Exception)
            {
                //nothing
            }

            if (abyLogoCommand.Length == 0)
            {
                return new byte[0];
            }

            bool bEncodeBitmap = true;
            if (iRotate == 259)
            {
                try
                {
                    SidewayPrintImageStruct objSidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                    if (objSidewayPrintImageStruct != null)
                    {
                        int iCommandType = objSidewayPrintImageStruct.GetCommandType();
                        // An upside-down image whose command type has bit 256 set (bits 768
                        // included) is already encoded for that orientation. The upside-down wrap
                        // is then skipped.
                        if ((iCommandType & 256) == 256 ||
                            (iCommandType & 768) == 768)
                        {
                            bEncodeBitmap = false;
                        }
                    }
                }
                catch (Exception)
                {
                    //nothing
                }
            }

            if (iRotate == 259 && bEncodeBitmap)
            {
                objCommandBuff.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            //5.2 nv logo chg start
            if (m_iAlignment != -1 && !m_objDeviceCapabilityStruct.GetCapAlignment(station))
            {
                // Temporary alignment to left
                objCommandBuff.Append(m_objCommandCreator.GetCommandAlignment(-1, station)); //5.2 nv logo chg
            }
            //5.2 nv logo chg end
            objCommandBuff.Append(abyLogoCommand);

            if (iRotate == 259 && bEncodeBitmap)
            {
                objCommandBuff.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            // Re-sends the current alignment after the image, so following text keeps it.
            objCommandBuff.Append(CreateAlignmentCommand(m_iAlignment, false));

            m_bESC_LineFeed = true;

            m_iCursorPosition = 0;

            //Printing act calculation
            SidewayPrintImageStruct sidewayPrintImageStruct = null;
            try
            {
                SetBitmapStruct objSetBitmapImageStruct = m_objSetBitmap.GetSetImageStruct(iNumber);
                sidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                if (iRotate == 258 || iRotate == 257)
                {
                    m_objPrintStruct.SetCharPrintedCount(sidewayPrintImageStruct.GetDotHeight(),
                                                         sidewayPrintImageStruct.GetDotHeight(),
                                                         sidewayPrintImageStruct.GetDotWidth(),
                                                         m_objDeviceCapabilityStruct.GetDefaultCharHeight(station),
                                                         m_objDeviceCapabilityStruct.GetDefaultCharWidth(station),
                                                         m_objPrinterSetting.GetLineSpacing());
                }
                else
                {
                    int iWidthScale = objSetBitmapImageStruct.GetImageCommandStruct().GetWidthScale();
                    int iHeightScale = objSetBitmapImageStruct.GetImageCommandStruct().GetHeightScale();

                    m_objPrintStruct.SetCharPrintedCount(objSetBitmapImageStruct.GetImageWidth() * iWidthScale,
                                                         objSetBitmapImageStruct.GetImageWidth() * iWidthScale,
                                                         objSetBitmapImageStruct.GetImageHeight() * iHeightScale,
                                                         m_objDeviceCapabilityStruct.GetDefaultCharHeight(station),
                                                         m_objDeviceCapabilityStruct.GetDefaultCharWidth(station),
                                                         m_objPrinterSetting.GetLineSpacing());
                }
            }
            catch (PrinterImageException)
            {
                //nothing
            }
            catch (IllegalParameterException)
            {
                //nothing
            }
            abyLogoCommand = objCommandBuff.GetBytes();

            station = m_objPrinterSetting.GetStation();

            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            // Slip selection 4 never prints a bitmap. Checking again here discards the bytes while
            // keeping the counts already recorded.
            if (station == 4)
            {
                abyLogoCommand = new byte[0];
            }
            return abyLogoCommand;
        }

        /// <summary>
        /// Create a command for line feed.
        /// </summary>
        /// <param name="bNumFlag">
        /// True: iNumber is specified.
        /// False: iNumber is omitted.
        /// </param>
        /// <param name="iNumber">Numbers of feed lines. 1 ~ 9999.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray objFeedCommand = new ByteArray();
            //Variable declaration
            int iNgNumber = 0;
            if (!bNumFlag)
            {
                iNumber = 1;
            }

            //When the number of feed lines exceeds setting upper limit value, it is cut per the value in setting.
            if (iNumber >= 10000)
            {
                iNumber = 9999;
                iNgNumber = 106;
            }

            objFeedCommand.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));

            if (bThrowException)
            {
                if (objFeedCommand.Length() == 0)
                {
                    throw new PrinterCommandException(111, "Feed is not supported.");
                }
                if (iNgNumber != 0)
                {
                    throw new PrinterCommandException(iNgNumber, "Feed value is not supported.");
                }
            }
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;

            //5.2 nv logo add start
            if (objFeedCommand.Length() != 0 && m_iNeedFeed == -1)
            {
                m_iNeedFeed = 0;
            }
            //5.2 nv logo add end
            return objFeedCommand.GetBytes();
        }

        /// <summary>
        /// Create a command for feeding unit per unit.
        /// </summary>
        /// <param name="bNumFlag">
        /// True: iNumber is specified.
        /// False: iNumber is omitted.
        /// </param>
        /// <param name="iNumber">
        /// Feed amount in the map mode unit, converted to dots.
        /// (0 &lt; Unit &lt; 10000)
        /// </param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray objFeedCommand = new ByteArray();
            int iNgNumber = 0;

            if (!bNumFlag)
            {
                iNumber = 1;
            }

            if (iNumber >= 10000)
            {
                iNumber = 9999;
                iNgNumber = 106;
            }

            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            int iYDpi = m_objDeviceCapabilityStruct.GetPrintDpiY(station);
            int iMapMode = m_objPrinterCommonProperties.GetMapMode();
            // Units are converted to dots with the station's vertical DPI and the current map
            // mode.
            objFeedCommand.Append(
                m_objCommandCreator.GetCommandUnitFeed(UnitConversion.ConvertMapToDot(iNumber, iMapMode, iYDpi)));

            if (bThrowException)
            {
                if (objFeedCommand.Length() == 0)
                {
                    throw new PrinterCommandException(111, "Feed is not supported.");
                }
                if (iNgNumber != 0)
                {
                    throw new PrinterCommandException(iNgNumber, "Feed value is not supported.");
                }
            }
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;

            //5.2 nv logo add start
            if (objFeedCommand.Length() != 0 && m_iNeedFeed == -1)
            {
                m_iNeedFeed = 0;
            }
            //5.2 nv logo add end
            return objFeedCommand.GetBytes();
        }

        /// <summary>
        /// Create reverse feed command.
        /// </summary>
        /// <param name="bNumFlag">
        /// True: iNumber is specified.
        /// False: iNumber is omitted.
        /// </param>
        /// <param name="iNumber">
        /// The feed line number. 1 〜 max reverse feed of the device.
        /// </param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateFeedReverseCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            //Variable declaration
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }
            int iReverseFeedMax = m_objDeviceCapabilityStruct.GetReverseFeedMax(station);

            if (!(iReverseFeedMax > 0))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Feed reverse is not supported.");
                }
                return new byte[0];
            }

            if (!bNumFlag)
            {
                iNumber = 1;
            }

            //When the number of feed lines exceeds setting upper limit value, it is cut per the value in setting.
            if (iNumber > iReverseFeedMax)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Feed value is not supported.");
                }
                iNumber = iReverseFeedMax;
            }

            ByteArray objFeedCommand = new ByteArray();
            objFeedCommand.Append(m_objCommandCreator.GetCommandReverseFeed(iNumber));
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;

            //5.2 nv logo add start
            if (objFeedCommand.Length() != 0 && m_iNeedFeed == -1)
            {
                m_iNeedFeed = 0;
            }
            //5.2 nv logo add end
            return objFeedCommand.GetBytes();
        }

        /// <summary>
        /// Create command for font type change designation.
        /// </summary>
        /// <param name="iNumber">The value corresponding to a font type.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            string[] strTypeFaceList = m_objPrinterCommonProperties.GetFontTypefaceList();
            if (strTypeFaceList == null || (strTypeFaceList.Length == 1 && strTypeFaceList[0].Equals("")))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Font set is not supported.");
                }
                return new byte[0];
            }

            // 0 selects the default typeface, and 1..N selects list entry N-1. An index equal to
            // the list length is accepted.
            if (iNumber < 0 || iNumber > strTypeFaceList.Length)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Font set is not supported.");
                }
                return new byte[0];
            }

            //Change the font type
            ByteArray abyFontCommand = new ByteArray();
            //From or to OCR-B
            if (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B") ||
                (iNumber >= 1 && strTypeFaceList[iNumber - 1].Equals("OCR-B")))
            {

                int iQualityMode = 0;
                if (m_objPrinterCommonProperties.GetStnLetterQuality(station))
                {
                    iQualityMode = 1;
                }

                m_objPrinterSetting.SetFontTypeface(iNumber);

                if (iNumber == 0)
                {
                    //A type other from OCR-B is chosen.
                    int fontIndex = m_objPrinterSetting.GetFontIndex();

                    m_objPrinterSetting.SetFontTypefaceName("");
                    int iCharSet = m_objPrinterSetting.GetCharacterSet();
                    abyFontCommand.Append(
                        m_objCommandCreator.GetCommandFont(fontIndex, m_bBold, m_iUnderLineThickness,
                                                           m_aiFontSize[1], m_aiFontSize[0], iCharSet, station));
                    abyFontCommand.Append(m_objCommandCreator.GetCommandQuality(iQualityMode, station));

                    //After change is character font type to use again
                    abyFontCommand.Append(CreateBoldCommand(m_bBold, false));
                    abyFontCommand.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, false));
                    abyFontCommand.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], false));
                    abyFontCommand.Append(CreateReverseVideoCommand(m_bReverseVideo, false));
                }
                else
                {
                    m_objPrinterSetting.SetFontTypefaceName(strTypeFaceList[iNumber - 1]); //4.00
                    abyFontCommand.Append(m_objCommandCreator.GetCommandFontType(1, station));
                    abyFontCommand.Append(m_objCommandCreator.GetCommandQuality(1, station));
                }
            }
            else
            {
                //About the setting use in a usual character font type change
                m_objPrinterSetting.SetFontTypeface(iNumber);
                if (iNumber >= 1)
                {
                    m_objPrinterSetting.SetFontTypefaceName(strTypeFaceList[iNumber - 1]);
                }
                else
                {
                    m_objPrinterSetting.SetFontTypefaceName("");
                }
                return new byte[0];
            }
            return abyFontCommand.GetBytes();
        }

        /// <summary>
        /// Create an underline setting command.
        /// </summary>
        /// <param name="bNumFlag">
        /// TRUE: Thickness information is assigned to iNumber.
        /// false: Thickness information is not assigned to iNumber.
        /// </param>
        /// <param name="iNumber">Underlined thickness(0 : No line, 1 : Line).</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            //Variable declaration
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            int iMaxThickness = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(station);

            // A station with zero maximum underline thickness has no underline support.
            if (!(iMaxThickness > 0))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Underline is not supported.");
                }
                return new byte[0];
            }

            if (!bNumFlag)
            {
                iNumber = 1;
            }

            //When a setting value exceeds the maximum value of device capability, it changes it to the maximum. 
            if (iNumber > iMaxThickness)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106,
                                                      "Underline thickness value is not supported.");
                }
                iNumber = iMaxThickness;
            }

            if ((m_objPrinterSetting.GetFontTypeface() != 0 && m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")) &&
                iNumber != 0)
            {
                return new byte[0];
            }


            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            ByteArray objByteArray = new ByteArray();
            objByteArray.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber, m_aiFontSize[1],
                                                                        m_aiFontSize[0], station)); //4.00 Change
            m_iUnderLineThickness = iNumber;

            return objByteArray.GetBytes();
        }

        /// <summary>
        /// Create a character color setting command.
        /// </summary>
        /// <param name="bNumFlag">
        /// TRUE: Color information is assigned to iNumber.
        /// false: Color information is not assigned to iNumber.
        /// </param>
        /// <param name="iNumber">
        /// Printer device color specified value (a black color, a red color, a yellow color,
        /// a green color, a purple color, a Zhu color, a cyan color, white)
        /// </param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            if (!bNumFlag)
            {
                // An omitted color number means 2.
                iNumber = 2;
            }

            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //The color capability value is acquired.
            if (bThrowException)
            {
                int iMaxColors = m_objPrinterCommonProperties.GetCapStnColor(station);

                //Whether it is not an error other than 0 and 1, when the color number is used by the color setting judges it.
                int iOnFlagCount = 0;
                int iValue = iNumber;
                // A color must have exactly one of the low eight bits set, and that bit must be in
                // the station's color mask. Example: 2 passes if the mask has bit 1; 3 sets two
                // bits and is rejected.
                for (int i = 0; i < 8; i++)
                {
                    if (((iValue >> i) & 1) == 1)
                    {
                        iOnFlagCount++;
                    }
                }

                if (iNumber == 0 || iOnFlagCount > 1 || (iMaxColors & iNumber) == 0)
                {
                    throw new PrinterCommandException(106,
                                                      "This color is not supported.");
                }
            }

            // Under OCR-B only color 1 produces a command.
            if ((m_objPrinterSetting.GetFontTypeface() != 0 && m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")) &&
                iNumber != 1)
            {
                return new byte[0];
            }

            ByteArray objColourCommandBuff = new ByteArray();
            objColourCommandBuff.Append(m_objCommandCreator.GetCommandColor(iNumber, station));
            m_iColor = iNumber;

            return objColourCommandBuff.GetBytes();
        }

        /// <summary>
        /// Create a shading setting command.
        /// </summary>
        /// <param name="bNumFlag">
        /// TRUE: Shade information is assigned to iNumber.
        /// false: Shade information is not assigned to iNumber.
        /// </param>
        /// <param name="iNumber">A number is entered (0-255). 
        /// Shade concentration 0% 25% 50% 75% 100% specification.
        /// Shade concentration 0 50 100 150 200 255 conversion.
        /// Other than the value of the above, it is handled by 0 =.
        /// </param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            //Variable declaration
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            if (!m_objDeviceCapabilityStruct.GetCapShading(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Shading is not supported.");
                }
                return new byte[0];
            }
            return new byte[0];
        }

        /// <summary>
        /// Create a character size change setting command.
        /// </summary>
        /// <param name="iHeight">
        /// vC (1 = Time of a default value, 2 = Time of a height twice.)
        /// </param>
        /// <param name="iWidth">
        /// hC (1 = Time of a default value, 2 = Time of a width twice.)
        /// </param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            // Sizes outside 1..device maximum are rejected during validation, and clamped during
            // printing.
            if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(station)
                || iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Font size is not supported.");
                }
                if (iHeight < 1)
                {
                    iHeight = 1;
                }
                else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(station))
                {
                    iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(station);
                }
                if (iWidth < 1)
                {
                    iWidth = 1;
                }
                else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(station))
                {
                    iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(station);
                }
            }

            if ((m_objPrinterSetting.GetFontTypeface() != 0 && m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")) &&
                !(iHeight == 1 && iWidth == 1))
            {
                return new byte[0];
            }

            //Create a command from character size setting from x and character size y.
            ByteArray objFontSizeCommand = new ByteArray();
            objFontSizeCommand.Append(
                m_objCommandCreator.GetCommandFontSize(m_objPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness,
                                                       iHeight, iWidth, station)); //4.00 change
            //Record character size state.
            m_aiFontSize[0] = iWidth;
            m_aiFontSize[1] = iHeight;

            return objFontSizeCommand.GetBytes();
        }

        /// <summary>
        /// CreateRGBColorCommand
        /// (character color setting -- change the way of color chart)
        /// </summary>
        /// <param name="bNumFlag">
        /// TRUE: Color information is assigned to iNumber.
        /// false: Color information is not assigned to iNumber.
        /// </param>
        /// <param name="iNumber">
        /// RGB designation. gggggggg rrrrrrrr bbbbbbbb
        /// 24 bit color designation.
        /// Each colors-1byte
        /// The maximum value 255
        /// </param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            // Full color support is flagged by the sign bit (int.MinValue) of the station color
            // capability.
            if ((m_objPrinterCommonProperties.GetCapStnColor(station) & int.MinValue) == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Full color is not supported.");
                }
                return new byte[0];
            }

            return new byte[0];
        }

        /// <summary>
        /// Create a ruled line printing command.
        /// </summary>
        /// <param name="iNumber">Attribute designation part.</param>
        /// <param name="strAttribute">String to add the ruled line.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateRuledLineCommand(int iNumber, string strAttribute, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();

            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Exception handler of an incompatible case
            if (m_objPrinterCommonProperties.GetCapStnRuledLine(station) == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Ruled line is not supported.");
                }
            }

            return new byte[0];
        }

        /// <summary>
        /// Set strikethrough
        /// </summary>
        /// <param name="iNumber">Strikethrough value (greater than 0: on).</param>
        /// <param name="bEnable">true: Enable strikethrough, false: Disable strikethrough.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        public void SetStrikeThrough(int iNumber, bool bEnable, bool bThrowException)
        {
            int station = m_objPrinterSetting.GetStation();

            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            if (!m_objDeviceCapabilityStruct.GetStrikeThrough(station))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Strike through is not supported.");
                }
                return;

            }

            if (bEnable)
            {
                if (iNumber > 0)
                {
                    m_objESCStrikeThrough.SetStrikeThroughMode(true);
                }
                else
                {
                    m_objESCStrikeThrough.SetStrikeThroughMode(false);
                }
            }
            else
            {
                m_objESCStrikeThrough.SetStrikeThroughMode(false);
            }

        }

        /// <summary>
        /// Return the commands of the current character attributes.
        /// </summary>
        /// <returns>Commands.</returns>
        protected byte[] GetAttributeCommand()
        {
            ByteArray objAttributeCommand = new ByteArray();


            try
            {



                {
                    // Attributes that were never set, or that produced no bytes, are rebuilt as
                    // defaults. All of them are then joined in a fixed order, from bold through
                    // shading.
                    if (m_abyAttributeBold == null || m_abyAttributeBold.Length == 0)
                    {
                        m_abyAttributeBold = CreateBoldCommand(false, false);
                    }

                    if (m_abyAttributeItalic == null || m_abyAttributeItalic.Length == 0)
                    {
                        m_abyAttributeItalic = CreateItalicCommand(false, false);
                    }

                    if (m_abyAttributeReverse == null || m_abyAttributeReverse.Length == 0)
                    {
                        m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
                    }

                    if (m_abyAttributeFontSize == null || m_abyAttributeFontSize.Length == 0)
                    {
                        m_abyAttributeFontSize = CreateFontSizeCommand(1, 1, false);
                    }

                    if (m_abyAttributeAlignment == null || m_abyAttributeAlignment.Length == 0)
                    {
                        m_abyAttributeAlignment = CreateAlignmentCommand(-1, false);
                    }

                    if (m_abyAttributeUnderline == null || m_abyAttributeUnderline.Length == 0)
                    {
                        m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
                    }

                    if (m_abyAttributeCustomColor == null || m_abyAttributeCustomColor.Length == 0)
                    {
                        m_abyAttributeCustomColor = CreateColorCommand(true, 0, false);
                    }

                    if (m_abyAttributeRGBColor == null || m_abyAttributeRGBColor.Length == 0)
                    {
                        m_abyAttributeRGBColor = CreateRGBColorCommand(true, 0, false);
                    }

                    if (m_abyAttributeShading == null || m_abyAttributeShading.Length == 0)
                    {
                        m_abyAttributeShading = CreateShadingCommand(true, 0, false);
                    }

                    objAttributeCommand.Append(m_abyAttributeBold);
                    objAttributeCommand.Append(m_abyAttributeItalic);
                    objAttributeCommand.Append(m_abyAttributeReverse);
                    objAttributeCommand.Append(m_abyAttributeFontSize);
                    objAttributeCommand.Append(m_abyAttributeAlignment);
                    objAttributeCommand.Append(m_abyAttributeUnderline);
                    objAttributeCommand.Append(m_abyAttributeCustomColor);
                    objAttributeCommand.Append(m_abyAttributeRGBColor);
                    objAttributeCommand.Append(m_abyAttributeShading);
                }
            }
            catch (Exception)
            {
            }


            return objAttributeCommand.GetBytes();
        }

        /// <summary>
        /// To cut a paper command.Changing state version.030H
        /// </summary>
        /// <param name="bNumFlag">
        /// =True: iNumber is inputted.
        /// =False: iNumber is omitted. At the time, a default value becomes 100% cut.
        /// </param>
        /// <param name="iNumber">Cutting percentage.</param>
        /// <param name="bThrowException">Flag to send exception or not.</param>
        /// <returns>Commands if it succeeded, a blank commands if it fails.</returns>
        protected virtual byte[] CreateReservedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iCutNo = iNumber;

            //Acquisition of printer device type.
            int station = m_objPrinterSetting.GetStation();
            if (station == 1)
            {
                station = m_objPrinterSetting.GetSlipSelection();
            }

            //Parameter check of the number of cuttings.
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(station);
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Cut is not supported.");
                }
                return new byte[0];
            }

            if (!bNumFlag)
            {
                iCutNo = 100;
                bNumFlag = true;
            }

            //Parameter check of the number of cuttings.
            if (bNumFlag && bThrowException)
            {
                bool bExceptionFlg = false;
                // Only a 100% reserved cut is checked against the cutter, using bit 16. Every
                // other percentage passes validation.
                if (iCutNo == 100)
                {
                    if ((iCutterType & 16) == 0)
                    {
                        bExceptionFlg = true;
                    }
                    else
                    {
                        bExceptionFlg = false;
                    }
                }
                else if (iCutNo < 100 && iCutNo >= 80)
                {
                    bExceptionFlg = false;
                }
                else
                {
                    bExceptionFlg = false;
                }

                if (bExceptionFlg)
                {
                    throw new PrinterCommandException(106, "Percentage of cut is not supported.");
                }
            }

            // Values above 100 are sent as 100.
            if (!bNumFlag || iCutNo > 100)
            {
                iCutNo = 100;
            }

            return new ByteArray(m_objCommandCreator.GetReservedCutCommand(iCutNo)).GetBytes();
        }
    }
}
