using System;
using System.Collections;
using System.Drawing;
using System.Text;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// A class which defines printing operation in page mode.
    /// </summary>
    /// <remarks>
    /// <para> It inherits from PageModeArea class.It defines infomation in page mode and 
    /// operations in page mode.</para>
    /// </remarks>
    public class UnicodePageModeArea : CommonPageModeArea
    {
        /// <summary>
        /// Specify the code name of Kanji character set.
        /// </summary>
        /// <remarks>
        /// <para> The characters which was evaluated in AppendPrintData method , is set to the structure
        /// that this info is stored. It is used as the check information which is set in SetData 
        /// method and the check information which is set in AppendPrintData method.</para>
        /// </remarks>
        private int m_iKanjiSet;

        /// <summary>
        /// Specifies whether it is in two-byte character mode.
        /// </summary>
        /// <remarks>
        /// <para> It is used as management flag whether it is in two-byte character mode.</para>
        /// </remarks>
        private bool m_bKanjiMode;

        /// <summary>
        /// Specify definition information when you use definition characters.
        /// </summary>
        /// <remarks>
        /// <para> It is used for management information when definition characters are controled. </para>
        /// </remarks>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl;

        /// <summary>
        /// Specifies the definition file of the printer in use.
        /// </summary>
        /// <remarks>
        /// <para>It is set the name of the definition file of the printer in use.
        /// It is used to identify the character set with the syllabus needed to check single-byte and double-byte character.</para>
        /// </remarks>
        private string m_strDeviceInfoFileName = "";

        /// <summary>Initialize object</summary>
        /// <remarks>
        /// <para>The object is initialized. Attribute initialization of class and memory allocation of the object are done.</para>
        /// </remarks>
        public UnicodePageModeArea()
            : base()
        {
            // Both buffers are Unicode byte arrays from the start, because later code casts them
            // without checking.
            m_objBufferData = new UnicodeByteArray();
            m_objCopyBufferData = new UnicodeByteArray();
        }

        /// <summary>
        /// To set the name of the definition file to be used.
        /// </summary>
        /// <param name="strDeviceInfoFileName">Definition file name</param>
        /// <remarks>
        /// <para>The name of the definition file is saved.</para>
        /// </remarks>
        public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName)
        {
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }

        /// <summary>
        /// Sets the Unicode character control information.
        /// </summary>
        /// <param name="objUnicodeCharacterControl">Unicode text control ( print data analysis for print content management and command generation ).</param>
        /// <remarks>
        /// <para>Set the Unicode character control information including one generated within, but not set the control information when this method was executed .</para>
        /// </remarks>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
        {
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }

        /// <summary>
        /// Store the contents of strData in the specified data buffer.
        /// </summary>
        /// <remarks>
        /// <para>By specifying the print data and print setting information to this method, the analysis 
        /// of control characters that are enabled in the page mode is performed to generate data that can 
        /// be printed in page mode.Generated print data is stored in the data buffer.</para>
        /// </remarks>
        /// <param name="strData">Output data.</param>
        /// <param name="objPrinterSetting">Printer configuration information.</param>
        /// <param name="objPrinterCommonProperties">The printer specific information.</param>
        /// <exception cref="IllegalParameterException">Normal response.The detailed cause is identified by ResultCodeExtended.
        /// </exception>
        public override void AppendPrintData(string strData, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterCommonProperties)
        {
            bool bFlag = false;

            // Only the first Shift-JIS, GB or Big5 entry in the list sets m_iKanjiSet. If none is
            // found, the value from an earlier call remains.
            int[] aiCharacterSetList = objPrinterCommonProperties.GetCharacterSetList();
            for (int i = 0; i < aiCharacterSetList.Length; i++)
            {
                switch (aiCharacterSetList[i])
                {
                    case PrinterConst.CMDCTRLIST_SHIFT_JIS:
                    case PrinterConst.CMDCTRLIST_GB:
                    case PrinterConst.CMDCTRLIST_BIG_FIVE:
                        {
                            bFlag = true;
                            m_iKanjiSet = aiCharacterSetList[i];
                        }
                        break;
                }

                if (bFlag == true)
                {
                    break;
                }
            }
            // The argument checks come after the kanji-set scan, which reads
            // objPrinterCommonProperties first.
            if (strData == null)
                throw new IllegalParameterException(JposConst.JPOS_E_ILLEGAL, "strData");

            if (objPrinterSetting == null)
                throw new IllegalParameterException(JposConst.JPOS_E_ILLEGAL, "objPrinterSetting");

            if (objPrinterCommonProperties == null)
                throw new IllegalParameterException(JposConst.JPOS_E_ILLEGAL, "objPrinterCommonProperties");

            // An empty string returns before any state is touched.
            if (strData.Equals(""))
                return;

            // Initialize the print setting information which is used at present.
            SetPrintSetting(objPrinterSetting);

            int iStation = m_objCurrentPrinterSetting.GetStation();
            // For the slip station, the selected slip sub-station is used for all device lookups.
            if (iStation == PrinterConst.SCF_STATION_SLIP)
            {
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            // Initializ the variable structure which shows dot position information.
            InitializePositionSetting();

            // Initializ the variable structure which is used in line printing.
            InitializeLineSetting();

            // Initializ the variable structure which is used in printing operation.
            m_objPrinterCommonProperties = objPrinterCommonProperties;

            // Initialize the positioning information structure for one line.
            m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
            // Maximum width of the print area (dot).
            int iPageSizeWidth = 0;
            // Maximum height of the print area (dot).
            int iPageSizeHeight = 0;
            // Dot count of the print direction.
            if ((m_iDirection == PrinterConst.SCF_PM_DIRECTION_LEFT_TO_RIGHT) || (m_iDirection == PrinterConst.SCF_PM_DIRECTION_RIGHT_TO_LEFT))
            {
                // Maximum width of the print area (dot).
                iPageSizeWidth = m_iPageModePrintAreaWidth;
                // Maximum height of the print area (dot).
                iPageSizeHeight = m_iPageModePrintAreaHeight;
            }
            else if ((m_iDirection == PrinterConst.SCF_PM_DIRECTION_BOTTOM_TO_TOP) || (m_iDirection == PrinterConst.SCF_PM_DIRECTION_TOP_TO_BOTTOM))
            {
                // Maximum width of the print area (dot).
                iPageSizeWidth = m_iPageModePrintAreaHeight;
                // Maximum height of the print area (dot).
                iPageSizeHeight = m_iPageModePrintAreaWidth;
            }
            // Byte length of the control character.
            int iEscByte = -1;
            // Specify the line feed amount (dots).
            int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();
            // Specify the font index which is set in the minimal configurationin the printer.
            int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
            // Acquire structure which manages font information.
            CharacterInformationStruct objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStation);
            // Acquire font width (dots) from printer resource information.
            int iFontAWidth = objFontInfo.GetWidth();
            // Acquire font height (dots) from printer resource information.
            int iFontAHeight = objFontInfo.GetHeight();
            // Acquire font unit value from printer resource info.
            int iFontAUnit = objFontInfo.GetUnit();
            // Acquire Kanji font width (dots) from printer resource information.
            int iKanjiFontXWidth = objFontInfo.GetKanjiWidth();
            // Acquire Kanji font height (dots) from printer resource information.
            int iKanjiFontYHeight = objFontInfo.GetKanjiHeight();
            // Acquire Kanji font unit value from printer resource information.
            int iKanjiFontUnit = objFontInfo.GetKanjiUnit();

            // Only absolute feed starts at the preset horizontal position. Otherwise the starting
            // column is kept from before.
            if (m_iAlignment == PrinterConst.SCF_PM_FEED_ABSOLUTE)
            {
                m_iWidthCursor = m_iHorizontalPosition;
            }
            // The line feed amount is specified (dots).
            m_iHeightCursor = m_iVerticalPosition;
            m_iCurrentBaseLine += m_iVerticalPosition;
            // Double-double density doubles horizontal dots. Font widths in unit 0 are doubled
            // too, while other units are left as they are.
            if (m_iDensity == CommonConst.SCF_PM_DENSITY_DOUBLE_DOUBLE)
            {
                iPageSizeWidth *= 2;
                m_iWidthCursor *= 2;
                if (iFontAUnit == 0)
                {
                    iFontAWidth *= 2;
                }
                if (iKanjiFontUnit == 0)
                {
                    iKanjiFontXWidth *= 2;
                }
            }
            m_bFirstLine = true;
            m_iCurrentFontWidth = 0;
            m_iCurrentFontHeight = 0;
            m_iCurrentFontUnit = 0;
            int iTextCount = 0;
            int iLineCount = 0;

            //Exception handling
            try
            {
                //Save the current page mode information.
                SavePageModeData();

                // Set a valid code page.
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    //Acquire the font code page.
                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                    if (iCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
                //The name of the definition file of the printer in use is specified.
                ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                ((UnicodeByteArray)m_objBufferData).SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());

                if (m_iKanjiSet == PrinterConst.SCF_PRN_KANJI_MODE_UNICODE)
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(PrinterConst.SCF_PRN_KANJI_MODE_UNICODE);
                }
                else
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
                }

                //Restore the attribute value of the character to the initial value.
                ResetCharacterAttributes();

                // Analysis of print data and generation of print data that can be printed in page mode are performed
                string strTextData = AppendLogo(strData);
                int iDataLength = strTextData.Length;

                //Initialize ESCStrikeThrough.
                m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
                m_objESCStrikeThrough.Initialize(strData, m_objDeviceCapabilityStruct.GetHeadType(iStation), m_objBufferData.GetCodePage(), ((UnicodeByteArray)m_objBufferData).GetCharacterTable(), ((UnicodeByteArray)m_objBufferData).GetInternationalCharset(), ((UnicodeByteArray)m_objBufferData).GetKanjiMode(), m_iKanjiSet, m_objDeviceCapabilityStruct.GetTwoByteCharacter());
                //Save an initializing command of attribute.
                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                //Process due to analyzing the print character string.
                byte[] abyDefinitionCharacter = new byte[0];
                // This holds the command of a definition character until the run that begins with
                // it is flushed.
                byte[] abyReplaceCommand = new byte[0];
                for (int i = 0; i < iDataLength; i++)
                {
                    char cChar = strTextData[i];

                    //Process at use of a substitute character.
                    if (abyReplaceCommand.Length != 0)
                    {
                        abyDefinitionCharacter = new byte[abyReplaceCommand.Length];
                        Array.Copy(abyReplaceCommand, 0, abyDefinitionCharacter, 0, abyReplaceCommand.Length);
                        abyReplaceCommand = new byte[0];
                    }
                    if (cChar == Constant.LF)
                    {
                        // Every control branch first flushes the pending text run from iEscByte up
                        // to i. The buffered bytes then stay in source order ahead of the command
                        // that the control character produces.
                        int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                        iEscByte = iOffset;
                        abyDefinitionCharacter = new byte[0];

                        // A line is counted, and the height cursor advances, only when the next
                        // line still fits. An empty line (width cursor 0) moves the cursor by the
                        // full line spacing here, because no character has fed it yet.
                        if (m_iHeightCursor + iLineSpacing <= iPageSizeHeight)
                        {
                            if (m_iWidthCursor == 0)
                            {
                                m_iHeightCursor += iLineSpacing;
                            }
                            iLineCount++;
                        }
                        // Line feed.(Feed the minimum line space quantity.)
                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                        // A CR directly after an LF is consumed with it, so LF+CR produces one
                        // line feed and not two.
                        if ((i < iDataLength - 1) && (strTextData[i + 1] == Constant.CR))
                        {
                            i++;
                        }
                    }
                    else if (cChar == Constant.CR)
                    {
                        int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                        iEscByte = iOffset;
                        abyDefinitionCharacter = new byte[0];

                        // A CR feeds a line only when text is on the current line and the CR is
                        // not followed by LF. In a CR+LF pair the LF does the feed, and a CR on an
                        // empty line is ignored.
                        if ((m_iWidthCursor != 0) && ((i >= iDataLength - 1) || (strTextData[i + 1] != Constant.LF)))
                        {
                            // Amount of line feed dots when the LF sequential operation has been done
                            int iLineSpacingDots = m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation);
                            // A zero minimum line spacing still closes the line with a zero-dot
                            // feed, so the buffered text is emitted.
                            if (iLineSpacingDots == 0)
                            {
                                //Null line-feed when line spacing is 0
                                CRLF(0);
                            }
                            else if (m_iHeightCursor + iLineSpacing < iPageSizeHeight)
                            {
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
                                iLineCount++;
                            }
                        }
                    }
                    else if (cChar == Constant.HT)
                    {
                        // Acquire font width (dots) from printer resource information.
                        int iDefCharWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
                        // Acquire font height (dots) from printer resource information.
                        int iDefCharHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);
                        if (m_iDensity == CommonConst.SCF_PM_DENSITY_DOUBLE_DOUBLE)
                        {
                            // Change it to the size (dots) where it applies to the setting Expand
                            // Character.
                            iDefCharWidth *= 2;
                        }
                        // Calculate horizontal tab position.
                        // Calculate the standard position from where character width is multiplied by 8.
                        int iTabPosWidth = iDefCharWidth * 8;
                        // Attempt to calculate the x coordinate position of the next tab position when
                        // printing is started in point currently designated.
                        int iPosX = ((m_iWidthCursor + iTabPosWidth) / iTabPosWidth) * iTabPosWidth;

                        //When it exceeds Valid Printing Width , Return CR-Lif
                        if (iPosX > iPageSizeWidth)
                        {
                            m_iWidthCursor = iPageSizeWidth;
                            iEscByte = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                            abyDefinitionCharacter = new byte[0];
                            // Line feed.
                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                        }
                        else
                        {
                            // With absolute feed the tab character itself is sent to the printer,
                            // which moves to its own tab stop. Otherwise the tab is expanded into
                            // spaces, computed below.
                            if (m_iAlignment == PrinterConst.SCF_PM_FEED_ABSOLUTE)
                            {
                                int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                iEscByte = iOffset;
                                abyDefinitionCharacter = new byte[0];

                                //Save the attribute command.
                                if (m_bKanjiMode)
                                {
                                    ((UnicodeByteArray)m_objBufferData).Append_Kanji(cChar.ToString(), m_iKanjiSet);
                                }
                                else
                                {
                                    ((UnicodeByteArray)m_objBufferData).Append_Unicode(cChar);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(cChar, m_bKanjiMode);
                            }
                            else
                            {
                                UnicodeByteArray objBufferTemp = new UnicodeByteArray();

                                // Set a valid code page.
                                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                                {
                                    //Acquire the font code page.
                                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                                    if (iCodePage != -1)
                                    {
                                        objBufferTemp.SetCodePage(iCodePage);
                                    }
                                    else
                                    {
                                        objBufferTemp.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                    }
                                }
                                else
                                {
                                    objBufferTemp.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                                }

                                //How print many blank for HT 
                                int iLength  = (iPosX - m_iWidthCursor) / iDefCharWidth;

                                int iAligIndex = 0;
                                CharacterInformationStruct objAlignmentFontInfo = null;
                                // This searches font indices from 0 upward for the one whose cell
                                // matches the default character size. GetFontInfo returning null
                                // ends the search, and that case is treated as an error below.
                                do
                                {
                                    objAlignmentFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iAligIndex, iStation);
                                    if (objAlignmentFontInfo != null &&
                                        m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) == objAlignmentFontInfo.GetWidth() &&
                                        iDefCharHeight == objAlignmentFontInfo.GetHeight())
                                    {
                                        break;
                                    }
                                    iAligIndex++;
                                } while (objAlignmentFontInfo != null);
                                if (objAlignmentFontInfo == null)
                                {
                                    // Throw an exception.
                                    throw new IllegalParameterException(-1, "Default font index was not found.");
                                }
                                           
                                //Command generation setting default font .
                                int iOriginalCharset = m_objCurrentPrinterSetting.GetCharacterSet();
                                // The filler spaces are printed in the default font at single
                                // size, so each space is exactly iDefCharWidth wide and the
                                // computed count fills the gap.
                                objBufferTemp.Append(m_objCommandCreator.GetCommandFont(iAligIndex, false, 0, PrinterConst.SCF_PM_CHARACTERSIZE_SINGLE, PrinterConst.SCF_PM_CHARACTERSIZE_SINGLE, iOriginalCharset, iStation));

                                //原位置が反転印字であれば、Noneにする。その後、元に戻す。
                                bool bOriginalReverse = m_bReverseVideo;
                                // Reverse video is switched off around the filler spaces, so the
                                // tab gap prints blank, and then switched back on for the text
                                // that follows.
                                if (bOriginalReverse)
                                {
                                    objBufferTemp.Append(CreateReverseVideoCommand(false, true));
                                }

                                //HT the number of blank, it is inserted. 
                                for (int iAlignCount = 0; iAlignCount < iLength; iAlignCount++)
                                {
                                    objBufferTemp.Append(Constant.SPACE);
                                }

                                //fixed font set
                                objBufferTemp.Append(m_objCommandCreator.GetCommandFont(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[PrinterConst.SGCHAR2], m_aiFontSize[PrinterConst.SGCHAR1], iOriginalCharset, iStation));

                                //Return the original reverse mode
                                if (bOriginalReverse)
                                {
                                    objBufferTemp.Append(CreateReverseVideoCommand(true, true));
                                }

                                //It analyzes the print string to the point before HT
                                int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                iEscByte = iOffset;
                                abyDefinitionCharacter = new byte[0];

                                //Store Unicode byte in the Byte array.
                                m_objBufferData.Append(objBufferTemp.GetBytes());

                                //Indicates the position to i position now
                                m_iWidthCursor = iPosX;

                                m_objESCStrikeThrough.AddStrikeThroughData(objBufferTemp.GetBytes());
                            }
                        }
                    }
                    else if (strTextData.Substring(i).StartsWith(Constant.ESCSequence))
                    {
                        int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                        iEscByte = iOffset;
                        abyDefinitionCharacter = new byte[0];

                        // Analyze the escape sequence.
                        int[] aiEscLength = new int[1];
                        m_bESC_LineFeed = false;
                        byte[] abyEscCommand = CheckESC(strTextData, i + 2, aiEscLength);
                        // An escape sequence that feeds a line closes the strike-through span
                        // first: any pending strike-through command and the attribute reset are
                        // written before the escape bytes. The tracker then restarts with the
                        // current attributes.
                        if (m_bESC_LineFeed)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                                m_objBufferData.Append(GetAttributeCommand());
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        }
                        m_objBufferData.Append(abyEscCommand);
                        // A line-feeding escape is not recorded in the strike-through data,
                        // because the tracker was just restarted for the new line.
                        if (!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(abyEscCommand);
                        }
                        i += aiEscLength[0];
                        // The setting is marked as containing an escape sequence only when more
                        // than one character was consumed.
                        if (aiEscLength[0] > 1)
                        {
                            m_objCurrentPrinterSetting.SetIncludeEscSequence(PrinterConst.SCF_TP_TRUE);
                        }
                    }
                    else if (m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(cChar))
                    {
                        //Check the Definition Character
                        int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                        iEscByte = iOffset;
                        abyDefinitionCharacter = new byte[0];

                        // Acquire character set code.
                        int iICharSet = ((UnicodeByteArray)m_objBufferData).GetISetInfo();
                        // Acquire code page code.
                        int iCtable = ((UnicodeByteArray)m_objBufferData).GetTableInfo();
                        int iKanjiMode = ((UnicodeByteArray)m_objBufferData).GetKanjiMode();

                        // When an invalid value is set as a character set code.
                        if (iICharSet == CommonConst.SCF_PFONTCHANGE_INVALID)
                        {
                            // A value of a normal character code is set for the prevention measures.
                            iICharSet = 0;
                        }

                        // When an invalid value is set as a code page code.
                        if (iCtable == CommonConst.SCF_PFONTCHANGE_INVALID)
                        {
                            // A value of a normal code page code is set for the prevention measures.
                            iCtable = 0;
                        }

                        // In the case of double-byte character mode
                        if (iKanjiMode == -1)
                        {
                            if (m_iKanjiSet != PrinterConst.SCF_PRN_KANJI_MODE_UNICODE)
                            {
                                iKanjiMode = PrinterConst.SCF_PRN_KANJI_MODE_SELECT;
                            }
                            else
                            {
                                iKanjiMode = PrinterConst.SCF_PRN_KANJI_MODE_UNICODE;
                            }
                        }

                        // The command for the designated definition character is acquired.
                        abyReplaceCommand = m_objUnicodeCharacterControl.GetCommand(cChar, iICharSet, iCtable, iKanjiMode);

                        //Decided 1 byte or 2 bytes
                        bool bIsDoubleByteCharacter = false;
                        if (!(m_objUnicodeCharacterControl.IsWordChar(cChar)))
                        {
                            bIsDoubleByteCharacter = false;
                        }
                        else
                        {
                            bIsDoubleByteCharacter = true;
                        } 
                        // Control characters that are registered as definition characters get a
                        // command but no layout. They do not move the cursor or start a run.
                        if (cChar >= Constant.SPACE)
                        {
                            // Specify the Point size of the character (dots).
                            int iPointWidth = m_aiFontSize[PrinterConst.SGCHAR1];
                            // Specify the Space size between the characters (dots).
                            int iPointHeight = m_aiFontSize[PrinterConst.SGCHAR2];
                            // When the spacing of the character string is updated, keep it.
                            int iTempAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                            // Calculate the character line quantity following the base line.
                            int iBelowBaseLineDots = 0;
                            // Character width.
                            int iFontWidth = iFontAWidth;
                            // Character height.
                            int iFontHeight = iFontAHeight;

                            m_iCurrentFontWidth = iFontAWidth;
                            m_iCurrentFontHeight = iFontAHeight;
                            m_iCurrentFontUnit = iFontAUnit;

                            //Calculate the character line quantity preceding the base line.
                            if (iFontHeight > iTempAboveBaseLineDots)
                            {
                                iBelowBaseLineDots = iFontHeight - iTempAboveBaseLineDots;
                            }

                            if (bIsDoubleByteCharacter)    // Double byte code
                            {
                                //When Kanji font is not valid.
                                if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
                                {   //Go to the next loop.
                                    // Without a kanji font a double-byte definition character is
                                    // skipped entirely. It is neither measured nor printed.
                                    continue;
                                }
                                // Calculate the character line quantity preceding the base line.
                                iTempAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                                // Acquire font width (dots) from printer resource information.
                                iFontWidth = iKanjiFontXWidth;
                                // Acquire font height (dots) from printer resource information.
                                iFontHeight = iKanjiFontYHeight;
                                // Character width.
                                iFontWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                                // Character height.
                                iFontHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
                               
                                m_iCurrentFontWidth = iKanjiFontXWidth;
                                m_iCurrentFontHeight = iKanjiFontYHeight;
                                m_iCurrentFontUnit = iKanjiFontUnit;

                                // Calculate the character line quantity following the base line.
                                if (iFontHeight > iTempAboveBaseLineDots)
                                {
                                    iBelowBaseLineDots = iFontHeight - iTempAboveBaseLineDots;
                                }
                                // Cannot Print double-byte character
                                if ((iTempAboveBaseLineDots == 0) || (iFontWidth == 0) || (iFontHeight == 0))
                                {   // Go to the next loop.
                                    continue;
                                }
                                // They support kanji mode but need double-byte command output to be validated.
                                if (m_bKanjiMode == false)
                                {
                                    int iOffset2 = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                    iEscByte = iOffset2;
                                    abyDefinitionCharacter = new byte[0];
                                }
                                //The current 16 bits indicate the character is the mode.
                                m_bKanjiMode = true;
                            }
                            else // Single-byte character code
                            {
                                // Whether Kanji mode has ever been enabled but needs single-byte operation.
                                // When CRLF is performed excluding 2 byte character mode.
                                if (m_bKanjiMode == true)
                                {
                                    int iOffset2 = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                    iEscByte = iOffset2;
                                    abyDefinitionCharacter = new byte[0];
                                }
                                m_bKanjiMode = false;
                            }

                            // When data exceeds the length of the standard printing finely, do new-line printing.
                            if (m_iWidthCursor + (iFontWidth * iPointWidth) > iPageSizeWidth)
                            {
                                int iOffset2 = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                iEscByte = iOffset2;
                                abyDefinitionCharacter = new byte[0];

                                // Line feed.
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                                //Initialization HorizontalPosition
                                m_iWidthCursor = 0;
                            }
                            // Setting when height of a character is the largest character.
                            if (m_iWidthCursor == 0)
                            {
                                m_iAboveBaseLineDots = iTempAboveBaseLineDots;
                                m_iBelowBaseLineDots = iBelowBaseLineDots;
                            }
                            // Pixel height
                            int iHeightPix = iFontHeight * iPointHeight;

                            // Acquire the maximum height in the current print data.
                            m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iTempAboveBaseLineDots * iPointHeight);
                            m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, iBelowBaseLineDots * iPointHeight);
                            m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iHeightPix);

                            // Acquire FeedVal 
                            if ((m_iWidthCursor != 0) &&
                                (m_iMaxCharHeightDots > m_iFeedValue))
                            {
                                //Only increase over a FeedValue
                                int iFeedVal = m_iMaxCharHeightDots - m_iFeedValue;
                                // Extra height that would pass the page bottom raises
                                // JPOS_EPTR_NOT_FIT. The catch block below keeps the output built
                                // so far.
                                if (m_iHeightCursor + iFeedVal > iPageSizeHeight)
                                {
                                    // Throw an exception.
                                    throw new PrinterCommandException(ControlCodeConst.JPOS_EPTR_NOT_FIT, JposConst.JPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                                }
                                m_iHeightCursor += iFeedVal;
                                m_iFeedValue += iFeedVal;
                            }

                            // Row of the data is printed it for a range.
                            if (m_iWidthCursor == 0)
                            {
                                // The underline needs one dot more than its thickness below the
                                // glyph, and the largest value on the line is kept.
                                if (m_iUnderLineThickness > 0)
                                {
                                    m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
                                }
                                int iFeedAmount = iHeightPix + m_iUnderLineDots;

                                // A line reserves at least the line spacing. For example, a 24-dot
                                // glyph with 30-dot spacing reserves 30.
                                if (iLineSpacing > iFeedAmount)
                                {
                                    iFeedAmount = iLineSpacing;
                                }
                                // When exceeding the range of standard Printing , do print end 
                                if (m_iHeightCursor + (iHeightPix + m_iUnderLineDots) > iPageSizeHeight)
                                {
                                    // An exception is thrown.
                                    throw new PrinterCommandException(ControlCodeConst.JPOS_EPTR_NOT_FIT, JposConst.JPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                                }
                                if (m_iHeightCursor + iFeedAmount > iPageSizeHeight)
                                {
                                    m_iHeightCursor += (iHeightPix + m_iUnderLineDots);
                                    m_iFeedValue = iHeightPix + m_iUnderLineDots;
                                }
                                else
                                {
                                    m_iHeightCursor += iFeedAmount;
                                    m_iFeedValue = iFeedAmount;
                                }
                            }

                            // Calculate printing position.
                            m_iWidthCursor += (iFontWidth * iPointWidth);
                            m_iWidthCharCursor++;

                            // Only visible characters are counted, and so are double-byte ones.
                            // Spaces and narrower codes that are not double-byte do not count
                            // toward the printed-character total.
                            if (cChar > Constant.SPACE)
                            {
                                iTextCount++;
                            }
                            else if (bIsDoubleByteCharacter == true)
                            {
                                iTextCount++;
                            }

                            // This marks the start of a new pending run at this character. The run
                            // is later appended as text by AppendActualStringData.
                            if (iEscByte == -1)
                            {
                                iEscByte = i;
                            }
                        }
                    }
                    else if (cChar >= Constant.SPACE)
                    {
                        // Specify the Point size of the character (dots).
                        int iPointWidth = m_aiFontSize[PrinterConst.SGCHAR1];
                        // Specify the Space size between the characters (dots).
                        int iPointHeight = m_aiFontSize[PrinterConst.SGCHAR2];
                        // When the spacing of the character string is updated, keep it.
                        int iTempAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
                        // Calculate the character line quantity following the base line.
                        int iBelowBaseLineDots = 0;
                        // Character width.
                        int iFontWidth = iFontAWidth;
                        // Character height.
                        int iFontHeight = iFontAHeight;

                        m_iCurrentFontWidth = iFontAWidth;
                        m_iCurrentFontHeight = iFontAHeight;
                        m_iCurrentFontUnit = iFontAUnit;

                        //Calculate the character line quantity preceding the base line.
                        if (iFontHeight > iTempAboveBaseLineDots)
                        {
                            iBelowBaseLineDots = iFontHeight - iTempAboveBaseLineDots;
                        }

                        // The double-byte check uses the current character set from the common
                        // properties, not the buffer's code page.
                        if (Check2ByteCharUnicode(cChar, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet()))  // Double byte code
                        {
                            //When Kanji font is not valid.
                            if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
                            {   //Go to the next loop.
                                continue;
                            }
                            // Calculate the character line quantity preceding the base line.
                            iTempAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                            // Acquire font width (dots) from printer resource information.
                            iFontWidth = iKanjiFontXWidth;
                            // Acquire font height (dots) from printer resource information.
                            iFontHeight = iKanjiFontYHeight;
                            // Character width.
                            iFontWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
                            // Character height.
                            iFontHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
                            m_iCurrentFontWidth = iKanjiFontXWidth;
                            m_iCurrentFontHeight = iKanjiFontYHeight;
                            m_iCurrentFontUnit = iKanjiFontUnit;
                            // Calculate the character line quantity following the base line.
                            if (iFontHeight > iTempAboveBaseLineDots)
                            {
                                iBelowBaseLineDots = iFontHeight - iTempAboveBaseLineDots;
                            }
                            // Cannot Print double-byte character
                            if ((iTempAboveBaseLineDots == 0) || (iFontWidth == 0) || (iFontHeight == 0))
                            {   // Go to the next loop.
                                continue;
                            }
                            // They support kanji mode but need double-byte command output to be validated.
                            if (m_bKanjiMode == false)
                            {
                                int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                iEscByte = iOffset;
                                abyDefinitionCharacter = new byte[0];
                            }
                            //The current 16 bits indicate the character is the mode.
                            m_bKanjiMode = true;
                        }
                        else // Single-byte character code
                        {
                            // Whether Kanji mode has ever been enabled but needs single-byte operation.
                            // When CRLF is performed excluding 2 byte character mode.
                            if (m_bKanjiMode == true)
                            {
                                int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                                iEscByte = iOffset;
                                abyDefinitionCharacter = new byte[0];
                            }
                            m_bKanjiMode = false;
                        }

                        // When data exceeds the length of the standard printing finely, do new-line printing.
                        if (m_iWidthCursor + (iFontWidth * iPointWidth) > iPageSizeWidth)
                        {
                            int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                            iEscByte = iOffset;
                            abyDefinitionCharacter = new byte[0];

                            // Line feed.
                            CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                            //Initialization HorizontalPosition
                            m_iWidthCursor = 0;
                        }
                        // Setting when height of a character is the largest character.
                        if (m_iWidthCursor == 0)
                        {
                            m_iAboveBaseLineDots = iTempAboveBaseLineDots;
                            m_iBelowBaseLineDots = iBelowBaseLineDots;
                        }
                        // Pixel height
                        int iHeightPix = iFontHeight * iPointHeight;

                        // Acquire the maximum height in the current print data.
                        m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iTempAboveBaseLineDots * iPointHeight);
                        m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, iBelowBaseLineDots * iPointHeight);
                        m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iHeightPix);

                        // Acquire FeedVal 
                        if ((m_iWidthCursor != 0) &&
                            (m_iMaxCharHeightDots > m_iFeedValue))
                        {
                            //Only increase over a FeedValue
                            int iFeedVal = m_iMaxCharHeightDots - m_iFeedValue;
                            if (m_iHeightCursor + iFeedVal > iPageSizeHeight)
                            {
                                // Throw an exception.
                                throw new PrinterCommandException(ControlCodeConst.JPOS_EPTR_NOT_FIT, JposConst.JPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                            }
                            m_iHeightCursor += iFeedVal;
                            m_iFeedValue += iFeedVal;
                        }

                        // Row of the data is printed it for a range.
                        if (m_iWidthCursor == 0)
                        {
                            if (m_iUnderLineThickness > 0)
                            {
                                m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
                            }
                            int iFeedAmount = iHeightPix + m_iUnderLineDots;

                            if (iLineSpacing > iFeedAmount)
                            {
                                iFeedAmount = iLineSpacing;
                            }
                            // When exceeding the range of standard Printing , do print end 
                            if (m_iHeightCursor + (iHeightPix + m_iUnderLineDots) > iPageSizeHeight)
                            {
                                // An exception is thrown.
                                throw new PrinterCommandException(ControlCodeConst.JPOS_EPTR_NOT_FIT, JposConst.JPOS_E_ILLEGAL, "The print data is sticking out of the valid print area.");
                            }
                            if (m_iHeightCursor + iFeedAmount > iPageSizeHeight)
                            {
                                m_iHeightCursor += (iHeightPix + m_iUnderLineDots);
                                m_iFeedValue = iHeightPix + m_iUnderLineDots;
                            }
                            else
                            {
                                m_iHeightCursor += iFeedAmount;
                                m_iFeedValue = iFeedAmount;
                            }
                        }

                        // Calculate printing position.
                        m_iWidthCursor += (iFontWidth * iPointWidth);
                        m_iWidthCharCursor++;

                        if (cChar > Constant.SPACE)
                        {
                            iTextCount++;
                        }
                        else if (Check2ByteCharUnicode(cChar, m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet()))
                        {
                            iTextCount++;
                        }

                        if (iEscByte == -1)
                        {
                            iEscByte = i;
                        }
                    }
                    else
                    {
                        // Control characters below space are flushed out of the run and written
                        // directly to the buffer.
                        int iOffset = AppendActualStringData(strTextData, iEscByte, i, abyDefinitionCharacter);
                        iEscByte = iOffset;
                        abyDefinitionCharacter = new byte[0];

                        //Store the Unicode byte in Unicode byte array.
                        if (m_bKanjiMode)
                        {
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(cChar.ToString(), m_iKanjiSet);
                        }
                        else
                        {
                            ((UnicodeByteArray)m_objBufferData).Append_Unicode(cChar);
                        }

                        m_objESCStrikeThrough.AddStrikeThroughData(cChar, m_bKanjiMode);
                    }
                }
                //When data is not output, it has been executed the LF.
                if (abyReplaceCommand.Length != 0)
                {
                    abyDefinitionCharacter = new byte[abyReplaceCommand.Length];
                    Array.Copy(abyReplaceCommand, 0, abyDefinitionCharacter, 0, abyReplaceCommand.Length);
                    abyReplaceCommand = new byte[0];
                }
                // This flushes whatever run is still open at the end of the data. iDataLength is
                // passed as the exclusive end.
                iEscByte = AppendActualStringData(strTextData, iEscByte, iDataLength, abyDefinitionCharacter);
                abyDefinitionCharacter = new byte[0];

                // Line feed.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                    //Set the print lines
                    m_objPrintStruct.SetLinePrintedCount(1);
                }
                // Store the information that returned value normally attribute.
                byte[] abyCommand = CreateNormalCommand();
                m_objBufferData.Append(abyCommand);

                m_objESCStrikeThrough.AddStrikeThroughData(abyCommand);
                // Set the attribute to the initial value.
                ResetCharacterAttributes();
                // When a 1 byte character is analyzed.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    //Inherit the attribute of the character string that has been analyzed (It is used when continuation printing is done. )
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                    }
                    m_objESCStrikeThrough.Initialize();
                    // Store the data buffer in the page mode data list.
                    m_listPageModeData.Add(m_objBufferData);

                    // Re-assign the new data buffer.
                    m_objBufferData = new UnicodeByteArray();
                    // Set a valid code page.
                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        //Acquire the font code page.
                        int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                        if (iCodePage != -1)
                        {
                            m_objBufferData.SetCodePage(iCodePage);
                        }
                        else
                        {
                            m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                    //The name of the definition file of the printer in use is specified.
                    ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                    if (m_iKanjiSet == PrinterConst.SCF_PRN_KANJI_MODE_UNICODE)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(PrinterConst.SCF_PRN_KANJI_MODE_UNICODE);
                    }
                    // Specify the word count in the print support data.
                    m_objPrintStruct.SetCharPrintedCount(iTextCount);
                    // Specify the line count in the print support data.
                    m_objPrintStruct.SetLineFeedCount(iLineCount);
                }
                //Set concerning Space and International character in the print setting information registration value set
                objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
                objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
                return;
            }
            // Abnormal terminal processing.
            catch
            {
                // Line feed.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                    //Set the print lines
                    m_objPrintStruct.SetLinePrintedCount(1);
                }
                // Store the information that returned value normally attribute.
                m_objBufferData.Append(CreateNormalCommand());
                // Set the attribute to the initial value.
                ResetCharacterAttributes();
                // When a 1 byte character is analyzed.
                if (m_objBufferData.GetBytes().Length != 0)
                {
                    // Store the data buffer in the page mode data list.
                    m_listPageModeData.Add(m_objBufferData);

                    // Re-assign the new data buffer.
                    m_objBufferData = new UnicodeByteArray();
                    // Set a valid code page.
                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        //Acquire the font code page.
                        int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                        if (iCodePage != -1)
                        {
                            m_objBufferData.SetCodePage(iCodePage);
                        }
                        else
                        {
                            m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                        }
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                    //The name of the definition file of the printer in use is specified.
                    ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                    if (m_iKanjiSet == PrinterConst.SCF_PRN_KANJI_MODE_UNICODE)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(PrinterConst.SCF_PRN_KANJI_MODE_UNICODE);
                    }
                    // Specify the word count in the print support data.
                    m_objPrintStruct.SetCharPrintedCount(iTextCount);
                    // Specify the line count in the print support data.
                    m_objPrintStruct.SetLineFeedCount(iLineCount);
                }
                return;
            }
            finally
            {
                //Flush the saved page mode information.
                FlushSavedPageModeData();
            }
        }

        /// <summary>
        /// Clear the data buffer in print data output in page mode.
        /// </summary>
        /// <remarks>
        /// <para> It clear the structures for print data output in page mode and reset them
        /// to the initial values.It also defines the data buffer initialization processing of a derivative class 
        /// called from the Initialize method.</para>
        /// </remarks>
        public override void FlushPageModeData()
        {
            //Attribute initialization of class
            m_iWidthCursor = 0;
            // The character cursor is cleared together with the dot cursors so that the barcode
            // new-line check starts fresh.
            m_iWidthCharCursor = 0;
            m_iHeightCursor = 0;

            // Release the data in the data buffer.
            m_objBufferData = null;
            // Allocate the new data buffer.
            m_objBufferData = new UnicodeByteArray();
            if (m_objPrinterCommonProperties != null)
            {
                // Set a valid code page.
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iStation = m_objCurrentPrinterSetting.GetStation();
                    if (iStation == PrinterConst.SCF_STATION_SLIP)
                    {
                        iStation = m_objCurrentPrinterSetting.GetSlipSelection();
                    }

                    //Acquire the font code page
                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                    if (iCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            //Flush ESCStrikeThrough
            m_objESCStrikeThrough.FlushStrikeThroughData();
            // Release the logo data in the logo data buffer.
            m_listPageModeData.Clear();
            // The list is replaced and not only cleared, so references held elsewhere keep their
            // old contents.
            m_listPageModeData = null;
            // Allocate the new data buffer.
            m_listPageModeData = new ArrayList();
            // Release the print support data.
            m_objPrintStruct = null;

            //Flush the page mode information which is saved.
            FlushSavedPageModeData();
        }

        /// <summary>
        /// It executes the processing equivalent to a line feed and stores it into the data buffer.
        /// </summary>
        /// <param name="iLineFeedDots">
        /// Amount of the line feed (dot)
        /// </param>
        /// <remarks>
        /// <para>When a line feed is generated due to the full line feed or assignment of line feed 
        /// code, it stores the print command for the line feed into the data buffer for later printing.</para>
        /// </remarks>
        protected override void CRLF(int iLineFeedDots)
        {
            // Specify a work buffer in order to list the double structure with the command for
            // changing the current print position to the absolute position and the print command.
            UnicodeByteArray objBufferTemp = new UnicodeByteArray();

            // Specify the amount of the line feed (dots) that is necessary moving up to the base line.
            int iAscentBackSpace = 0;
            // Amount of the line feed (dots) performed actually.
            int iLineFlash = 0;
            // Acquire the font base line (dots) from printer's resource information
            int iBaseline = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);
            // Character height.
            int iFontHeight = m_iCurrentFontHeight;
            // Specify the horizontal start position (dots) of the line.
            int iStartPosX = 0;
            // Specify the maximum area of the header position.
            int iHeaderMax = 0;

            if ((m_iDirection == PrinterConst.SCF_PM_DIRECTION_LEFT_TO_RIGHT) ||
                (m_iDirection == PrinterConst.SCF_PM_DIRECTION_RIGHT_TO_LEFT))
            {
                iHeaderMax = m_iPageModePrintAreaHeight;
            }
            else if ((m_iDirection == PrinterConst.SCF_PM_DIRECTION_TOP_TO_BOTTOM) ||
                (m_iDirection == PrinterConst.SCF_PM_DIRECTION_BOTTOM_TO_TOP))
            {
                iHeaderMax = m_iPageModePrintAreaWidth;
            }

            // Effective print character height from the base line.
            if (m_iAboveBaseLineDots > iBaseline)
            {
                // Specify the amount of the line feed so as to return to the base line.
                iAscentBackSpace =
                    m_iAboveBaseLineDots - iBaseline;
            }
            // Specify the amount of the line feed (dots) do not exceed a print position 
            // in the standard print canvas area when a line feed is performed.
            if (m_iCurrentBaseLine + iAscentBackSpace > iHeaderMax)
            {
                // Assign the current base line position as the direction upper limit.
                m_iCurrentBaseLine = iHeaderMax;

                // Set the attribute of the character to the data buffer.
                m_objBufferData = null;
                // Allocate the new data buffer.
                m_objBufferData = new UnicodeByteArray();
                // Set a valid code page.
                if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                {
                    int iStation = m_objCurrentPrinterSetting.GetStation();
                    if (iStation == PrinterConst.SCF_STATION_SLIP)
                    {
                        iStation = m_objCurrentPrinterSetting.GetSlipSelection();
                    }

                    //Acquire the font code page
                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                    if (iCodePage != -1)
                    {
                        m_objBufferData.SetCodePage(iCodePage);
                    }
                    else
                    {
                        m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                    }
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
                //The name of the definition file of the printer in use is specified.
                ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

                if (m_iKanjiSet == PrinterConst.SCF_PRN_KANJI_MODE_UNICODE)
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(PrinterConst.SCF_PRN_KANJI_MODE_UNICODE);
                }

                // The command is not output when the data is not printed.
                m_objESCStrikeThrough.Initialize();
                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                return;
            }
            else
            {
                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
                    m_objBufferData.Append(GetAttributeCommand());
                }
                m_objESCStrikeThrough.Initialize();
                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
            }

            //Determine the amount of line feed.
            iLineFlash = iLineFeedDots;
            // Depending on the effective feed width. (When it feeds it more.)
            if (m_iBelowBaseLineDots > iLineFeedDots)
            {
                iLineFlash = m_iBelowBaseLineDots;
            }
            // Determining the amount of under line length that gives the effect to the line length 
            int iUnderline = 0;
            // Only the part of the underline that does not fit in the gap between line spacing and
            // character height adds to the feed. For example, with spacing 30, height 28 and
            // underline 3, the gap is 2 and 1 dot is added.
            if (m_iUnderLineDots != 0)
            {
                int iNoLine = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
                if (iNoLine <= 0)
                {
                    iUnderline = m_iUnderLineDots;
                }
                else if (iNoLine < m_iUnderLineDots)
                {
                    iUnderline = m_iUnderLineDots - iNoLine;
                }
                else
                {
                    iUnderline = 0;
                }
            }
            iLineFlash += iUnderline;

            // Set it to first top position of 1 line
            if ((m_iAlignment == PrinterConst.SCF_PM_FEED_ABSOLUTE) && (m_bFirstLine == true))
            {
                iStartPosX = m_iHorizontalPosition;
            }

            // The commands that specify the positions expected to Print are added as the first output when 
            // the first line data is printed.
            if (m_bFirstLine == true)
            {
                // Specify the precedence direction (direction of the ESC 2 command)
                objBufferTemp.Append(CreatePrintDirectionCommand(true));
                // Specify position and line height.
                objBufferTemp.Append(CreateVerticalPositionCommand(m_iVerticalPosition + iBaseline, true));
            }
            // Perform a line feed and provide positions when the first line print data.
            if (iAscentBackSpace != 0)
            {
                // Dots feeding.
                objBufferTemp.Append(m_objCommandCreator.GetCommandUnitFeed(iAscentBackSpace));
            }
            // Upper level designated configuration.
            objBufferTemp.Append(CreateHorizontalPositionCommand(iStartPosX, true));
            // Add the regular data, too.
            objBufferTemp.Append(m_objBufferData.GetBytes());

            // Dots feeding.
            objBufferTemp.Append(m_objCommandCreator.GetCommandUnitFeed(iLineFlash));

            // Add it to the feed size of the current character height.
            m_iCurrentBaseLine += iAscentBackSpace + iLineFlash;

            // Store the print data in the data.
            m_listPageModeData.Add(objBufferTemp);

            // Define a new data buffer.
            m_objBufferData = new UnicodeByteArray();
            // Set the attribute of the character to the data buffer.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStation = m_objCurrentPrinterSetting.GetStation();
                if (iStation == PrinterConst.SCF_STATION_SLIP)
                {
                    iStation = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                //Acquire the font code page
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            // Restore the variable which stores the printing position width.
            m_iWidthCursor = 0;
            // Restore the maximum character height used to manage the character line size printed at one time.
            m_iMaxCharHeightDots = 0;
            // Restore the length of the underline.
            m_iUnderLineDots = 0;
            // Recover the character line quantity preceding the base line to the setting at that time .
            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
            // Restore the character line quantity following the base line.
            m_iBelowBaseLineDots = 0;
            // Dots feeding.
            m_iFeedValue = 0;
            // Set the rear edge of the baseline because this is the start of 1 line print.
            m_bFirstLine = false;
        }

        /// <summary>
        /// Perform resetting operation for the save data of the page mode. 
        /// </summary>
        /// <remarks>
        /// <para>The page mode information that is saved in AppendPrintData is returned to the original information.
        /// </para>
        /// </remarks>
        protected override void UndoPageModeData()
        {
            //Clear the page mode copy list and create a new one.
            m_listPageModeData.Clear();
            m_listPageModeData = null;
            // Restore the page mode data list.
            m_listPageModeData = (ArrayList)(m_listCopyPageModeData.Clone());

            //Store the copy buffer in the data buffer.
            m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());
            // Set the attribute of the character to the data buffer.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStation = m_objCurrentPrinterSetting.GetStation();
                if (iStation == PrinterConst.SCF_STATION_SLIP)
                {
                    iStation = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                //Acquire the font code page
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            //The name of the definition file of the printer in use is specified.
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            //Restore ESCStrikeThroghData
            m_objESCStrikeThrough.UndoStrikeThroughData();
            // Clear the printing support data.
            m_objPrintStruct.ResetCountData();

            // Initialize the positioning information structure for one line.
            // Restore the proceeding feed before feed processing is performed (dots).
            m_iFeedValue = m_iCopyFeedValue;
            // Height of the print area(dot).(as a height)
            m_iPageModeHeight = m_iCopyPageModeHeight;
            // Maximum width of the print area (dot).
            m_iPageModeWidth = m_iCopyPageModeWidth;
            // Width of the printing position (dots).
            m_iWidthCursor = m_iCopyWidthCursor;
            // K The number of characters.
            m_iWidthCharCursor = m_iCopyCursorPosition;
            // Height of the printing position (dots).
            m_iHeightCursor = m_iCopyHeightCursor;
            // Length of the underline (dots).
            m_iUnderLineDots = m_iCopyUnderLineDots;
            // Maximum character height used to manage the character line size printed at one time.
            m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
            // Character line quantity that precedes the base line.
            m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

            //Flush the saved page mode information.
            FlushSavedPageModeData();
        }

        /// <summary>
        /// Store the current content of the data buffer at the end of the page buffer data list.
        /// </summary>
        /// <remarks>
        /// <para> It stores the content of the data buffer into the page mode data buffer.</para>
        /// </remarks>
        protected override void AddDataBufferToList()
        {
            // Store the contents of the data buffer into the page mode data buffer.
            m_listPageModeData.Add(m_objBufferData);

            // Allocate the new data buffer.
            m_objBufferData = new UnicodeByteArray();
            // Set a valid code page.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                //Acquire the font code page
                int iStation = m_objCurrentPrinterSetting.GetStation();
                if (iStation == PrinterConst.SCF_STATION_SLIP)
                {
                    iStation = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                //Acquire the font code page
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            //The name of the definition file of the printer in use is specified.
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
        }

        /// <summary>
        /// Evaluate the specified character string in order to produce actual print data, store it in 
        /// the data buffer.
        /// </summary>
        /// <param name="strData">Print data.</param>
        /// <param name="iOffset">End offset position at characters string analysis of the previous.</param>
        /// <param name="iEnd">End position at characters string analysis of this time
        /// (exclusives).</param>
        /// <returns>
        ///<para>Return -1. So as the next loop can always process from the head.</para>
        /// </returns>
        protected override int AppendActualStringData(string strData, int iOffset, int iEnd)
        {
            // When iOffset is -1 there is nothing pending since the last flush, so nothing is
            // appended.
            if (iOffset != -1)
            {
                // A failed Substring or append is swallowed, so that run is dropped rather than
                // aborting the whole page. The return value is -1 either way.
                try
                {
                    // In 16 bit mode.
                    if (m_bKanjiMode)
                    {
                        // On the slip station at normal density, double-byte text is replaced by
                        // the same number of '?' characters. For example, a 3-character run
                        // becomes "???". The layout width and the strike-through count therefore
                        // do not change.
                        if ((m_objCurrentPrinterSetting.GetStation() == PrinterConst.SCF_STATION_SLIP) &&
                            (m_iDensity == PrinterConst.SCF_PM_DENSITY_NORMAL))
                        {
                            String spl = strData.Substring(iOffset, iEnd - iOffset);
                            int l = spl.Length;
                            spl = "";
                            for (int i = 0; i < l; i++)
                            {
                                spl = spl + "?";
                            }
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(spl, m_iKanjiSet);

                            //Save an attribute command.
                            m_objESCStrikeThrough.AddStrikeThroughData(spl, m_bKanjiMode);
                        }
                        else
                        {
                            // The specified character string is stored in the buffer in Unicode format.
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset, iEnd - iOffset), m_iKanjiSet);
                            //Save an attribute command.
                            m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd - iOffset), m_bKanjiMode);
                        }
                    }
                    else
                    {
                        // The specified character string is stored in the buffer in Unicode format.
                        ((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset, iEnd - iOffset));
                        //Save an attribute command.
                        m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd - iOffset), m_bKanjiMode);
                    }
                }
                catch
                {
                    ;
                }
            }
            // It always returns -1 so as the next loop can always process from the head.
            return -1;
        }

        /// <summary>
        /// Evaluate the specified character string in order to produce actual print data,
        /// store it in data buffer.
        /// </summary>
        /// <param name="strData">Print data.</param>
        /// <param name="iOffset">End offset position at characters string analysis of the previous.</param>
        /// <param name="iEnd">Ending position at string analysis of this time (exclusives).</param>
        /// <param name="abyReplaceCommand">Command used for character replacement.</param>
        /// <returns>
        /// <para>Return -1. So as the next loop can always process from the head.</para>
        /// </returns>
        protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd, byte[] abyReplaceCommand)
        {
            // With no replacement command this is exactly the three-argument overload. Callers can
            // therefore always pass the pending definition bytes, even when they are empty.
            if (abyReplaceCommand == null || abyReplaceCommand.Length == 0)
            {
                return AppendActualStringData(strData, iOffset, iEnd);
            }
            if (iOffset != -1)
            {
                try
                {
                    // 2-byte character mode.
                    if (m_bKanjiMode)
                    {
                        if ((m_objCurrentPrinterSetting.GetStation() == PrinterConst.SCF_STATION_SLIP) &&
                            (m_iDensity == PrinterConst.SCF_PM_DENSITY_NORMAL))
                        {
                            string spl = strData.Substring(iOffset, iEnd - iOffset);
                            int l = spl.Length;
                            spl = "";
                            for (int i = 0; i < l; i++)
                            {
                                spl = spl + "?";
                            }
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(spl, m_iKanjiSet);
                            //Save an attribute command.
                            m_objESCStrikeThrough.AddStrikeThroughData(spl, m_bKanjiMode);
                        }
                        else
                        {
                            // Store the command in the buffer.
                            m_objBufferData.Append(abyReplaceCommand);
                            // The replacement command stands in for the character at iOffset. The
                            // strike-through tracker is given one space in its place so that its
                            // character count stays in step with the printed width.
                            m_objESCStrikeThrough.AddStrikeThroughData(Constant.SPACE, m_bKanjiMode);
                            // Store the string data in the buffer except the first character of the data.
                            ((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_iKanjiSet);
                            //Save an attribute command.
                            m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_bKanjiMode);
                        }
                    }
                    else
                    {
                        // Store the command in the buffer.
                        m_objBufferData.Append(abyReplaceCommand);
                        m_objESCStrikeThrough.AddStrikeThroughData(Constant.SPACE, m_bKanjiMode);
                        // Store the string data in the buffer except the first character of the data.
                        ((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)));
                        //Save an attribute command.
                        m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset + 1, iEnd - (iOffset + 1)), m_bKanjiMode);
                    }
                }
                catch
                {
                    ;
                }
            }
            // It always returns -1 so as the next loop can always process from the head.
            return -1;
        }

        /// <summary>
        /// Add the barcode print command to the command text.
        /// </summary>
        /// <param name="iNumber">Symbology(PTR_BCS_*)</param>
        /// <param name="strAttribute">Attribute character string.</param>
        /// <param name="bThrowException">It is whether throw an exception.</param>
        /// <returns>Obtained command</returns>
        /// <exception cref="PrinterCommandException">An error occurred in the command generation.Normal response.The detailed cause is identified by ResultCodeExtended.
        /// </exception>
        /// <exception cref="PrinterCommandException">The print data doesn't fit in the print area.</exception>
        protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
        {
            int iStation = m_objCurrentPrinterSetting.GetStation();
            if (iStation == PrinterConst.SCF_STATION_SLIP)
            {
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            #region Exception judgment
            // The barcode is built only when the station supports barcodes in both standard and
            // page mode. Otherwise no bytes are returned.
            if (!(m_objPrinterCommonProperties.GetCapStnBarCode(iStation) &
                m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStation)))
            {
                // An empty result means no barcode command is added.
                return new byte[0];
            }
            int iDirection = GetPrintDirection();
            int iMaxWidth;
            if ((iDirection == PrinterConst.SCF_PM_DIRECTION_LEFT_TO_RIGHT) ||
                (iDirection == PrinterConst.SCF_PM_DIRECTION_RIGHT_TO_LEFT))
            {
                iMaxWidth = m_iPageModePrintAreaWidth;
            }
            else if ((iDirection == PrinterConst.SCF_PM_DIRECTION_BOTTOM_TO_TOP) ||
                (iDirection == PrinterConst.SCF_PM_DIRECTION_TOP_TO_BOTTOM))
            {
                iMaxWidth = m_iPageModePrintAreaHeight;
            }
            else
            {
                return new byte[0];
            }

            // The MICR station never prints barcodes.
            if (iStation == PrinterConst.SCF_STATION_MICR)
            {
                return new byte[0];
            }

            #endregion

            UnicodeByteArray objCommand = new UnicodeByteArray();
            // Set a valid code page.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                //Acquire the font code page
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    objCommand.SetCodePage(iCodePage);
                }
                else
                {
                    objCommand.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                objCommand.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            // Begin a new line when characters are already on the current line.
            if (m_iWidthCharCursor != 0)
            {
                objCommand.Append("\n");
            }

            #region Acquire parameter

            // Embedded attribute header (symbology)
            String strAttributeSymbology = "s";
            // Bar code attribute: Bar code height
            String strAttributeHeight = "h";
            // Bar code attribute: Bar code width
            String strAttributeWidth = "w";
            // Bar code attribute: Alignment
            String strAttributeAlignment = "a";
            // Bar code attribute: HRI position
            String strAttributeTextPosition = "t";
            // Bar code attribute: Bar code data
            String strAttributeData = "d";
            // Embedded attribute terminator
            String strAttributeEnd = "e";
            // The attribute must start with "s" and end with "e". The fields s, h, w, a, t and d
            // are read in that order.
            if ((!(strAttribute.StartsWith(strAttributeSymbology))) ||
                (!(strAttribute.EndsWith(strAttributeEnd))))
            {
                if (bThrowException)
                {
                    // Throw an exception.
                    throw new PrinterCommandException(106,
                        "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            int[] aiStart = new int[] { 0 };
            // The symbology of the barcode data is acquired.
            int iSymbology = ParseBarCodeAttribute(strAttribute, strAttributeSymbology, strAttributeHeight, ref aiStart[0]);
            // A Height of the barcode data is acquired.
            int iBarCodeHeight = ParseBarCodeAttribute(strAttribute, strAttributeHeight, strAttributeWidth, ref aiStart[0]);
            // The Width of the barcode data is acquired.
            int iBarCodeWidth = ParseBarCodeAttribute(strAttribute, strAttributeWidth, strAttributeAlignment, ref aiStart[0]);
            // The alignment of the barcode data is acquired.
            int iAlignment = ParseBarCodeAttribute(strAttribute, strAttributeAlignment, strAttributeTextPosition, ref aiStart[0]);
            // The HRI position of the barcode data is acquired.
            int iTextPosition = ParseBarCodeAttribute(strAttribute, strAttributeTextPosition, strAttributeData, ref aiStart[0]);
            // Get barcode Data
            int iBarCodeDataStart = aiStart[0];
            // The data lies between the d marker and the final "e". For example, "…d1234e" gives
            // "1234".
            int iBarCodeDateEnd = strAttribute.Length - 1;
            if ((iSymbology < 0) || (iBarCodeHeight <= 0) ||
                (iBarCodeWidth <= 0) || (iBarCodeDataStart < 0) ||
                (iBarCodeDateEnd < 0) || (iBarCodeDataStart > iBarCodeDateEnd))
            {
                if (bThrowException)
                {
                    // Throw an exception.
                    throw new PrinterCommandException(106,
                        "Barcode print is not supported.");
                }
                return new byte[0];
            }

            String strBarData = strAttribute.Substring(
                                            iBarCodeDataStart + 1,
                                            (iBarCodeDateEnd - (iBarCodeDataStart + 1)));
            // Acquire print direction.
            int iCurrentCharDir = m_objCurrentPrinterSetting.GetRotationMode();
            #endregion

            // It creates print data.
            byte[] abyPrintData = new byte[0];
            jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BaseBarCodeCommandCreator objSetting = null;
            jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeCommandStruct objSt = null;
            try
            {
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
                objSetting = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iBarCodeHeight,
                    iBarCodeWidth, iAlignment, iTextPosition, iCurrentCharDir);
                // The size of the printing range in the current barcode is verified.
                jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterCapability = m_objPrinterCommonProperties;

                objSetting.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
                objSetting.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
                objSetting.SetPrintAreaX(objPrinterCapability.GetStnLineWidth(iStation));
                objSetting.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));
                // The HRI area is estimated as the default character width times the data length.
                if (iTextPosition != -11)
                {
                    objSetting.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * strBarData.Length);
                    objSetting.SetHRIFontSizeY(objPrinterCapability.GetStnLineHeight(iStation));
                }
                else
                {
                    objSetting.SetHRIFontSizeX(0);
                    objSetting.SetHRIFontSizeY(0);
                }

                byte[] abyBarcode = m_objCommonPrinterService.ConvertBarCodeData(strBarData, iSymbology);
                objSt = objSetting.CreateBarCodeCommand(iSymbology, abyBarcode, false);

                // The barcode is added to the page data directly, so this method returns an empty
                // array even on success.
                AppendBarcodeData(objSt, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
            }
            catch (IllegalParameterException)
            {
                // Throw an exception.
                if(bThrowException){
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException)
            {
                // Throw an exception.
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (PrinterCommandException)
            {
                throw;
            }
            catch (Exception)
            {
                ;
            }
            return new byte[0];
        }

        /// <summary>
        /// Create the print information backup in case of buffer flash.
        /// </summary>
        protected override void SavePageModeData()
        {
            //Clear the page mode copy list and create a new one.
            m_listCopyPageModeData.Clear();
            m_listCopyPageModeData = null;
            // Copy the page mode data list.
            m_listCopyPageModeData = (ArrayList)(m_listPageModeData.Clone());

            // Copy the content of the data buffer.
            m_objCopyBufferData = new UnicodeByteArray(m_objBufferData.GetBytes());
            // Set a valid code page.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                //Acquire the font code page
                int iStation = m_objCurrentPrinterSetting.GetStation();
                if (iStation == PrinterConst.SCF_STATION_SLIP)
                {
                    iStation = m_objCurrentPrinterSetting.GetSlipSelection();
                }

                //Acquire the font code page
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());
            }
            //The name of the definition file of the printer in use is specified.
            ((UnicodeByteArray)m_objCopyBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

            //Save ESCStrikeThrough data.
            m_objESCStrikeThrough.SaveStrikeThroughData();

            // Save the information for the print position.
            m_iCopyFeedValue = m_iFeedValue;                        // Recover the Feed size.
            m_iCopyPageModeHeight = m_iPageModeHeight;              // Height of the print area(dot).(as a height)
            m_iCopyPageModeWidth = m_iPageModeWidth;                // Maximum width of the print area (dot).
            // The direction is saved but is not restored by UndoPageModeData.
            m_iCopyPrintDirection = m_iDirection;                   // Printing direction in page mode.
            m_iCopyWidthCursor = m_iWidthCursor;                    // Width of the printing position (dots).
            m_iCopyCursorPosition = m_iWidthCharCursor;             // The number of characters.
            m_iCopyHeightCursor = m_iHeightCursor;                  // Height of the printing position (dots).
            m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;        // Character line quantity that precedes the base line.
            m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;        // Maximum character height used to manage the character line size printed at one time.
            m_iCopyUnderLineDots = m_iUnderLineDots;                // Length of the underline (dots).
        }

        /// <summary>
        /// Release the saved data of buffer flash.
        /// </summary>
        protected override void FlushSavedPageModeData()
        {
            //Clear the page mode copy list and create a new one.
            m_listCopyPageModeData.Clear();
            m_listCopyPageModeData = null;
            m_listCopyPageModeData = new ArrayList();

            // Release the content of the data buffer.
            m_objCopyBufferData = null;
            // Allocate the new data buffer.
            m_objCopyBufferData = new UnicodeByteArray(0);
            // A code page of -1 and an empty device name mark the copy buffer as unused.
            m_objCopyBufferData.SetCodePage(-1);
            ((UnicodeByteArray)m_objCopyBufferData).SetDeviceInfoName("");

            //Flush ESC strikethrough data.
            m_objESCStrikeThrough.FlushSavedStrikeThroughData();

            // Release the information for the print position.
            m_iCopyFeedValue = 0;
            m_iCopyPageModeHeight = 0;
            m_iCopyPageModeWidth = 0;
            m_iCopyWidthCursor = 0;
            m_iCopyCursorPosition = 0;
            m_iCopyHeightCursor = 0;
            m_iCopyAboveBaseLineDots = 0;
            m_iCopyMaxCharHeightDots = 0;
            m_iCopyUnderLineDots = 0;
        }
        /// <summary>
        /// Determine a Unicode double-byte character
        /// </summary>
        /// <param name="cCharacter">
        /// Char:A string of printed data.
        /// </param>
        /// <param name="iKanjiSet">
        /// A kanji character set of printing support.
        /// </param>
        /// <param name="iCurrentCharset">
        /// It is a current character set.
        /// </param>
        /// <returns>
        /// True(Double-byte)/False(Single-byte)
        /// </returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            // A double-byte result is possible only when the current character set is Unicode or
            // equals the kanji set itself. For any other single code page this returns false, so
            // the character is laid out as single-byte.
            if((iCurrentCharset != CodePage.Unicode) && (iKanjiSet != iCurrentCharset)){
                return false;
            }
            bool bResult = false;

            switch (iKanjiSet)
            {
                case PrinterConst.SCF_PRN_KANJI_MODE_SHIFT_JIS:         // Japanese
                    try
                    {
                        // The encoder is asked for the byte count of this one character alone,
                        // with flush set to false. A count of exactly 2 marks it as double-byte.
                        // Any other count, or an encoding the platform cannot supply, leaves the
                        // result false.
                        if (Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(new char[] { cCharacter }, 0, 1, false) == 2)
                        {
                            bResult = true;
                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                    break;

                case PrinterConst.SCF_PRN_KANJI_MODE_GB:               // PR China
                    bResult = CheckSimplifiedChineseMultiByte(cCharacter);
                    break;

                case PrinterConst.SCF_PRN_KANJI_MODE_BIG5:             // Taiwan/Hong Kong
                    try
                    {
                        if (Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(new char[] { cCharacter }, 0, 1, false) == 2)
                        {
                            bResult = true;
                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                    break;
            }
            return bResult;
        }


        /// <summary>
        /// Restore the attribute value of the character to the initial value.
        /// </summary>
        /// <remarks>
        /// <para>Restore the attribute value of character to the initial value corresponding
        /// to item 11.23.1 in OPOS Specifications.Ver.1.3.</para>
        /// </remarks>
        protected override void ResetCharacterAttributes()
        {
            // Bold print Setting 
            m_bBold = false;
            // Underline Setting
            m_iUnderLineThickness = CommonConst.SCF_PM_UNDERLINE_OFF;
            // Italic Setting
            m_bItalic = false;
            // Setting print Color 
            m_iColor = PrinterConst.SCF_PM_COLOR_BLACK;
            // Setting Reverse Print
            m_bReverseVideo = false;
            // Magnification of Character size (Single-byte)
            m_aiFontSize[PrinterConst.SGCHAR1] = PrinterConst.SCF_PM_CHARACTERSIZE_SINGLE;
            // Magnification of Character size (Double-byte)
            m_aiFontSize[PrinterConst.SGCHAR2] = PrinterConst.SCF_PM_CHARACTERSIZE_SINGLE;
            // Specifies the print alignment at the current printing position.
            m_iAlignment = PrinterConst.SCF_PM_FEED_ABSOLUTE;
            // Kanji mode
            m_bKanjiMode = false;
        }
        /// <summary>
        /// Acquires the page mode information that consists of print data and status buffers.
        /// </summary>
        /// <returns>The page mode information.</returns>
        public override byte[] GetPageModeData()
        {
            ByteArray objReturn = new ByteArray();
            int iStation = m_iStationIndex;

            // Page mode region setting.
            Rectangle objPageModeRectangle;
            objPageModeRectangle = new Rectangle();
            objPageModeRectangle.X = m_iPageModePrintAreaX;
            objPageModeRectangle.Y = m_iPageModePrintAreaY;
            objPageModeRectangle.Width = m_iPageModePrintAreaWidth;
            objPageModeRectangle.Height = m_iPageModePrintAreaHeight;
            objReturn.Append(m_objCommandCreator.GetCommandPageModePrintArea(objPageModeRectangle));
            // Additional process on starting page mode.
            if (m_bEmphasis)
            {
                int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
                objReturn.Append(
                    m_objCommandCreator.GetCommandBold(iFontIndex,
                    true,
                    CommonConst.SCF_PM_UNDERLINE_OFF,
                    0,
                    0,
                    iStation));
            }

            // Print data.
            if (m_listPageModeData.Count != 0)
            {
                for (int i = 0; i < m_listPageModeData.Count; i++)
                {
                    Object objData = m_listPageModeData[i];
                    if (objData is ByteArray)
                    {
                        objReturn.Append(((ByteArray)objData).GetBytes());

                        // Each buffer's table, international charset and kanji mode are copied
                        // into the setting as it is emitted, so after the loop they reflect the
                        // last buffer.
                        if (objData is UnicodeByteArray)
                        {
                            m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)objData).GetCharacterTable());
                            m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)objData).GetInternationalCharset());
                            m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)objData).GetKanjiMode());
                        }

                    }
                }
            }

            // When do not print data on Space and NL kind
            if ((m_objPrintStruct == null) ||
                (m_objPrintStruct.GetCharPrintedCount() == 0))
            {
                // Acquire font width (dots) from printer resource information.
                int iIndex = 0;
                int iDefCharWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
                // Acquire font height (dots) from printer resource information.
                int iDefCharHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);
                CharacterInformationStruct objFontInfo;
                // Acquire font information of fonts specified by SCF_PM_FONT_DEFAULT.
                bool bIsOn = false;
                // The same default-font search as for tab expansion is used. If no font matches,
                // the space is not added.
                do
                {
                    // Acquire font information.
                    objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iIndex, iStation);
                    if (objFontInfo != null && objFontInfo.GetWidth() == iDefCharWidth && objFontInfo.GetHeight() == iDefCharHeight)
                    {
                        bIsOn = true;
                        break;
                    }
                    ++iIndex;
                } while (objFontInfo != null);
                // When font resource exists.
                if (bIsOn == true)
                {
                    // Print blank line to make sure Printer gets out of Page Mode.
                    ByteArray objSpaceArray = new ByteArray();
                    objSpaceArray.Append(m_objCommandCreator.GetCommandPageModePrintDirection(PrinterConst.SCF_PM_DIRECTION_BOTTOM_TO_TOP));
                    objSpaceArray.Append(Constant.SPACE);
                    objSpaceArray.Append(m_objCommandCreator.GetCommandPageModePrintDirection(PrinterConst.SCF_PM_DIRECTION_LEFT_TO_RIGHT));

                    objReturn.Append(objSpaceArray.GetBytes());
                }
            }
            return objReturn.GetBytes();
        }

        /// <summary>
        /// Check the possibility that the simplified Chinese exists in the 2-byte range.
        /// </summary>
        /// <param name="cText">Character string to check</param>
        /// <returns>true 2-byte possibility is high. / false 2-byte possibility is low.</returns>
        protected virtual bool CheckSimplifiedChineseMultiByte(char cText)
        {
            bool bResult = false;
            int iLength = 0;

            //A few characters of Fullwidth Forms in CJK 2 byte character cannot be printed assumed as
            //properties are F, H, N and A. (The cashregister might not be able to print it.)
            if ((cText == '\u01F9') || (cText == '\u1E3F'))
            {
                bResult = true;
            }
            else
            {
                // The character's code value indexes the first dimension of the width table, and
                // column 1 holds its width class. Classes 3 to 5 are treated as possibly
                // double-byte.
                long llZoneWidth = EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[cText, 1];

                if ((llZoneWidth >= 3) && (llZoneWidth <= 5))
                {
                    bResult = true;
                }
                else
                {
                    bResult = false;
                }
            }

            if (bResult == true)
            {
                int iNumericCode= 54936; // GB18030
                // On a device reported as UTF-8 capable, the narrower table is used for the check.
                // Otherwise the wider one is used, so more characters can count as two bytes.
                if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == PrinterConst.SCF_SUPPORT_UTF8_DEVICE)    // Utf-8
                {
                    iNumericCode= 20936; // GB2312
                }

                try
                {
                    iLength = Encoding.GetEncoding(iNumericCode).GetEncoder().GetByteCount(new char[] { cText }, 0, 1, false);
                }
                catch (Exception)
                {
                    iLength = 0;
                }

                // A byte count of 0 (encoding unavailable) or 1 overrides the width-table guess.
                // Only a character that really encodes to two or more bytes counts as double-byte.
                if (iLength <= 1)
                {
                    bResult = false;
                }
            }

            return bResult;
        }


    }

}
