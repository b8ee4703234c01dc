/*
 * Turns a print string of plain text mixed with ESC '|' escape sequences into one printer command
 * byte array, and can also check such a string and report the first problem as an exception
 * instead. The setters must be called first: they supply the command creator, the bitmap source,
 * the printer service and the device capability. SetDeviceCapability also fills the per-station
 * kanji and CR tables. CreatePrintCommand scans the string one character at a time. It copies runs
 * of printable text in batches, turns LF and CR into line control, and passes each escape to
 * CheckESC. CheckESC reads an optional decimal number and a mnemonic, then calls the matching
 * Create...Command method. Those methods throw PrinterCommandException only when bThrowException
 * is set, which is the ValidateData path; otherwise they return empty arrays or clamp values. They
 * also update shared state: character attributes, cursor position, the need-feed flag and the
 * statistics counts.
 */
using System;
using System.Text;

using jp.co.mivolix.upos.pntr.barcode;
using jp.co.mivolix.upos.pntr.image;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.stat;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.pntr.cmd
{
    /// <summary>
    /// This class is needed implements to create print commands.
    /// </summary>
    public class CommonAnalyzeESCSequence : BaseAnalyzeESCSequence
    {
        /// <summary>
        /// Cancel mnemonics for the attribute toggles. CheckESC tests them after the plain forms
        /// such as "bC". Those plain forms cannot match here, because each cancel form starts with
        /// '!'. Each cancel calls the matching Create...Command method with false.
        /// </summary>
        protected const string ESC_BOLD_CANCEL = "!bC";

        protected const string ESC_ITALIC_CANCEL = "!iC";

        /// <summary>
        /// This mnemonic is four characters long, so when it matches, CheckESC's consumed count
        /// grows from 1 to 5, covering the '|' and the four mnemonic characters.
        /// </summary>
        protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";

        protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";

        protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";

        /// <summary>
        /// CreatePrintCommand stores the caller's setting object here. ValidateData stores
        /// objPrinterSetting.Clone() instead. The Create...Command methods read the station, font
        /// and rotation from it, and CreateFontTypefaceCommand writes the typeface back into it.
        /// </summary>
        protected BasePrinterSetting m_objPrinterSetting;

        /// <summary>
        /// Supplies the bitmap printing bytes and image sizes to CreateBitmapCommand. It is set
        /// through SetImageInstance, which rejects null.
        /// </summary>
        protected BaseSetBitmap m_objSetBitmap;

        /// <summary>
        /// Used only by CreateBarCodeCommand, to build a barcode creator and to convert barcode
        /// data into bytes.
        /// </summary>
        protected CommonPrinterService m_objCommonPrinterService;

        /// <summary>
        /// Read only by CreateStampCommand, to find the station. It may stay null, because
        /// SetDevicePrintersetting does not check its argument; station 0 is then assumed.
        /// </summary>
        private BasePrinterSetting objPrinterSettingTemp;

        /// <summary>
        /// Tri-state need-feed flag: -1 means not yet decided, 0 means no feed, 1 means feed. Every
        /// writer assigns only while the value is still -1, so the first event in the data decides.
        /// For example, "abc" followed by ESC|P gives 0, because the text came first, so
        /// GetNeedFeed returns false. ESC|P at the very start, with a non-empty cut command, gives
        /// 1.
        /// </summary>
        protected int m_iNeedFeed = -1;

        /// <summary>
        /// Source of every device-specific byte sequence. Without it, CreatePrintCommand returns an
        /// empty command and does nothing else.
        /// </summary>
        protected BaseCommandCreator m_objCommandCreator;

        protected PrinterCommonProperties m_objPrinterCommonProperties;

        protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;

        /// <summary>
        /// Statistics counters for the current job. CreatePrintCommand and ValidateData each create
        /// a new one, and GetStatisticsPrintStruct hands out a copy and then zeroes the counters.
        /// </summary>
        protected StatisticsPrintStruct m_objPrintStruct;

        /// <summary>
        /// Count of printable characters on the current line since the last line break. LF, CR,
        /// feeds, cuts, barcodes and bitmaps set it back to 0. CreatePrintCommand does not reset it
        /// at the start, so a partial line carries over from the previous call.
        /// </summary>
        protected int m_iCursorPosition;

        /// <summary>
        /// Current bold state, kept so that CreateNormalCommand sends a bold-off command only when
        /// bold is on.
        /// </summary>
        protected bool m_bBold;

        /// <summary>
        /// Set by the centre (cA) and right (rA) alignment escapes. When an LF flushes pending text
        /// while this is false, a fixed three-byte sequence is inserted at index 0 of the whole
        /// command buffer first. Each such LF clears the flag again.
        /// </summary>
        protected bool m_balignmentcheck = false;

        /// <summary>
        /// Underline thickness in effect; 0 means no underline. It is passed to the bold, font-size
        /// and font commands so that they keep the underline.
        /// </summary>
        protected int m_iUnderLineThickness;

        protected bool m_bItalic;

        protected bool m_bReverseVideo;

        /// <summary>
        /// Set to true by an ESC|#E sequence that passes through at least one character. Nothing in
        /// this class sets it back to false.
        /// </summary>
        protected bool m_bESCCommandIncluded = false;

        /// <summary>
        /// Indexed by station 0 to 2. A true entry means the station has a kanji font, and
        /// CreatePrintCommand then splits text runs wherever characters change between 1-byte and
        /// 2-byte.
        /// </summary>
        protected bool[] m_abKanji = new bool[2 + 1];

        /// <summary>
        /// Current colour value; 1 is the default. CreateNormalCommand sends colour 1 only when
        /// this differs from 1.
        /// </summary>
        protected int m_iColor = 1;

        /// <summary>
        /// Font multiples: index 0 is the width and index 1 is the height. Both are 1 at normal
        /// size.
        /// </summary>
        protected int[] m_aiFontSize = new int[] { 1, 1 };

        /// <summary>
        /// Indexed by station 0 to 2. A true entry means the minimum line spacing is 0. Such a
        /// station receives "\r"; elsewhere a CR becomes "\n".
        /// </summary>
        protected bool[] m_abCanCR = new bool[2 + 1];

        /// <summary>
        /// Alignment value in effect: -2 for centre, -3 for right, -1 for left and also for the
        /// reset state.
        /// </summary>
        protected int m_iAlignment = -1;

        /// <summary>
        /// Set by each CheckESC call: 1 after tL, 2 after bL, 0 otherwise. The caller then inserts
        /// the matching logo text right after the sequence.
        /// </summary>
        protected int m_iLogoType;

        /// <summary>
        /// False until the first printable character of the current CreatePrintCommand call. While
        /// false, CreateAlignmentCommand sends a CR before a centre or right alignment even when
        /// the cursor is at 0.
        /// </summary>
        protected bool m_bFirstData = false;

        public CommonAnalyzeESCSequence()
        {
            // Both tables start all false, so until SetDeviceCapability runs every station is
            // treated as having no kanji font and no CR support.
            Array.Clear(m_abKanji, 0, m_abKanji.Length);
            Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
        }

        /// <summary>
        /// Set the BaseSetImage implementation object
        /// </summary>
        /// <param name="objSetBitmapImage">I:Instance of the BaseSetImage implementation object</param>
        public virtual void SetImageInstance(BaseSetBitmap objSetBitmapImage)
        {
            // Null is rejected with IllegalParameterException 1004, which names the parameter. The
            // other setters and CreatePrintCommand use the same pattern.
            if (objSetBitmapImage == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSetBitmapImage");
            }
            m_objSetBitmap = objSetBitmapImage;
        }

        /// <summary>
        /// Set the CommonPrinterService
        /// </summary>
        /// <param name="objCommonPrinterService">I:Instance of the CommmonpPrinterSevice implementation object</param>
        public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
        {
            // The cast to object makes this a reference comparison, so an overloaded == on the
            // service type cannot affect the null test.
            if ((object)objCommonPrinterService == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommonPrinterService");
            }
            m_objCommonPrinterService = objCommonPrinterService;
        }

        /// <summary>
        /// Set the BasePrinterSetting implementation object for the device.
        /// </summary>
        /// <param name="objPrinterSetting1">I:Instance of the BasePrinterSetting implementation object for the device</param>
        public virtual void SetDevicePrintersetting(BasePrinterSetting objPrinterSetting1)
        {
            // No null check here. CreateStampCommand handles a null device setting by assuming
            // station 0.
            objPrinterSettingTemp = objPrinterSetting1;
        }

        /// <summary>
        /// Set the DeviceCapabilityStruct implementation object 
        /// </summary>
        /// <param name="objDeviceCapability">I:Instance of the DeviceCapabilityStruct implementation object</param>
        public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
        {
            if (objDeviceCapability == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objDeviceCapability");
            }
            m_objDeviceCapabilityStruct = objDeviceCapability;
            // Fills all three station entries, matching the three-element kanji and CR tables.
            // Station numbers above 2 have no entry.
            for (int stationIndex = 0; stationIndex <= 2; stationIndex++)
            {
                // A station counts as kanji-capable when it reports at least one kanji font.
                m_abKanji[stationIndex] = m_objDeviceCapabilityStruct.GetKanjiFontNumber(stationIndex) > 0;
                // CR is usable only when the station's minimum line spacing is exactly 0. Any
                // positive minimum makes CreatePrintCommand replace CR with LF.
                m_abCanCR[stationIndex] = m_objDeviceCapabilityStruct.GetLineSpacingMin(stationIndex) == 0;
            }
        }

        /// <summary>
        /// CommandCreator Set the class that implements the BaseCommandCreator.
        /// </summary>
        /// <param name="objCommandCreator">I:Instance of the BaseCommandCreator implementation class</param>
        public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
        {
            if (objCommandCreator == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommandCreator");
            }
            m_objCommandCreator = objCommandCreator;
        }

        /// <summary>
        /// Gets the BasePrinterSetting implementation object of the parameter obtained from the print data.
        /// </summary>
        /// <returns>O:Parameters to get from the print data</returns>
        public virtual BasePrinterSetting GetPrintSetting()
        {
            // Returns the setting passed to the last CreatePrintCommand call, or the clone made by
            // the last ValidateData call, or null if neither has run.
            return m_objPrinterSetting;
        }

        /// <summary>
        /// Gets necessity to paper discharge. 
        /// </summary>
        /// <returns>O:False - Discharge unnecessary true - Required discharge</returns>
        public virtual bool GetNeedFeed()
        {
            // Both -1 (never decided) and 0 map to false; only an explicit 1 requests a feed.
            if (m_iNeedFeed == 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets the statistical size.
        /// </summary>
        /// <returns>O:Size to be collected for the statistics</returns>
        public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
        {
            // The struct is cloned before its counters are zeroed, so the caller gets this job's
            // counts and the next read starts from zero. CreatePrintCommand or ValidateData must
            // have run first to create the struct.
            StatisticsPrintStruct objTempPrintStruct = (StatisticsPrintStruct)m_objPrintStruct.Clone();
            m_objPrintStruct.ResetCountData();
            return objTempPrintStruct;
        }

        /// <summary>
        /// Gets whether the included Escape sequence to print data.
        /// </summary>
        /// <returns>O:Whether or not that?  False - not included True - included Escape sequence</returns>
        public virtual bool GetESCCommandIncluded()
        {
            // Reports whether any ESC|#E sequence has passed through embedded characters since
            // this object was created.
            return m_bESCCommandIncluded;
        }

        /// <summary>
        /// Create a print command.
        /// </summary>
        /// <param name="strData">I:Print data</param>
        /// <param name="objPrinterProperties">I:Property information of the device</param>
        /// <param name="objPrinterSetting">I:Property information of the printer device</param>
        /// <returns>O:Printing command</returns>
        public virtual byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            // Empty result, returned on the early exits below.
            byte[] command = new byte[0];

            if (strData == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strData");
            }
            // Empty data returns no bytes but still creates a new statistics struct for the
            // station, so GetStatisticsPrintStruct works. The property and setting checks below
            // are not reached in this case.
            if (strData.Equals(""))
            {
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return command;
            }
            if (objPrinterProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterProperties");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            // Without a command creator no bytes can be built, so an empty command is returned
            // before any state changes.
            if (m_objCommandCreator == null)
            {
                return command;
            }

            // The caller's setting object itself is stored, so typeface changes made while parsing
            // go into the caller's object.
            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;

            // Start index of the pending run of printable text, or -1 when there is none. Text is
            // copied in runs, and each break (LF, CR, escape, control character or width change)
            // flushes the run first.
            int normalBeginIndex = -1;
            // True until the first printable character, so the first character always takes the
            // width-transition path below.
            bool bFirstChar = true;
            // Tracks whether the pending run holds 2-byte characters. It changes only on stations
            // whose kanji entry is true.
            bool b2ByteMode = false;

            m_iNeedFeed = -1;
            int iStationIndex = objPrinterSetting.GetStation();

            m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
            m_objPrintStruct.ResetCountData();
            ResetCharacterAttribute();

            // A working copy that may grow when a logo is inserted; iLength is refreshed after
            // each insertion.
            String strOriginalStringData = strData; //Original character string although build double-byte character string
            int iLength = strOriginalStringData.Length;

            ByteArray objCommand = new ByteArray();
            // The code page that ByteArray uses to encode appended strings comes from the
            // setting's character set.
            objCommand.SetCodePage(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet()));

            m_bFirstData = false;
            for (int i = 0; i < iLength; i++)
            {
                char cTemp = strOriginalStringData[i];

                if (cTemp == '\n')
                {
                    // LF
                    if (normalBeginIndex != -1)
                    {
                        // A pending run that ends at an LF is preceded by the fixed sequence
                        // inserted at the front of the buffer, unless a centre or right alignment
                        // escape came since the last such LF.
                        if (!m_balignmentcheck)
                        {
                            byte[] insertalignment = { 27, 97, 0 };
                            objCommand.Insert(0, insertalignment);
                        }
                        objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, i));
                        normalBeginIndex = -1;
                        m_balignmentcheck = false;
                    }

                    // Each LF is passed through and ends the line, so the cursor returns to column
                    // 0.
                    objCommand.Append("\n");
                    m_iCursorPosition = 0;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // An "\n\r" pair counts as one line break: the CR is skipped. For example,
                    // "ab\n\rc" gives "ab\nc" with one line feed counted.
                    if (i < iLength - 1)
                    {
                        if (strOriginalStringData[i + 1] == '\r')
                        {
                            i++;
                        }
                    }

                    m_objPrintStruct.SetLineFeedCount(1);
                }
                else if (cTemp == '\r')
                {
                    // CR
                    if (normalBeginIndex != -1)
                    {
                        // Text before a CR is flushed even when the CR itself is then dropped.
                        objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, i));
                        normalBeginIndex = -1;
                    }
                    // A CR at column 0 produces nothing.
                    if (m_iCursorPosition != 0)
                    {
                        // A CR immediately followed by LF is dropped, and the LF does the work, so
                        // "ab\r\n" gives a single "\n". A CR at the very end of the data is kept.
                        if (i >= iLength - 1 || strOriginalStringData[i + 1] != '\n')
                        {
                            // Stations without CR support get "\n" instead, which is also counted
                            // as a line feed.
                            if (m_abCanCR[iStationIndex])
                            {
                                objCommand.Append("\r");
                                if (m_iNeedFeed == -1)
                                {
                                    m_iNeedFeed = 0;
                                }
                            }
                            else
                            {
                                objCommand.Append("\n");
                                m_objPrintStruct.SetLineFeedCount(1);
                                if (m_iNeedFeed == -1)
                                {
                                    m_iNeedFeed = 0;
                                }
                            }
                            m_iCursorPosition = 0;
                        }
                    }
                }
                else if (strOriginalStringData.Substring(i).StartsWith("\u001B|"))
                {
                    if (normalBeginIndex != -1)
                    {
                        objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, i));
                        normalBeginIndex = -1;
                    }

                    // CheckESC writes here how many characters it consumed after the ESC, counting
                    // the '|'. For "ESC|bC" the value is 3, so i moves to 'C' and the loop's i++
                    // moves past it.
                    int[] iNextOffset = new int[1];
                    try
                    {
                        // bThrowException is false, so most problems give empty bytes, and any
                        // PrinterCommandException that still escapes is discarded. If the throw
                        // happens before iNextOffset is written, the value stays 0 and only the
                        // ESC is skipped.
                        objCommand.Append(CheckESC((String)(strOriginalStringData), i + 2, iNextOffset, false));
                    }
                    catch (PrinterCommandException)
                    {
                    }

                    // A value above 1 means a real sequence was consumed. An unrecognised sequence
                    // yields 1, which skips only ESC and '|', so "ESC|zz" prints "zz".
                    if (iNextOffset[0] > 1)
                    {
                        m_objPrinterSetting.SetIncludeEscSequence(1);
                    }

                    i = i + iNextOffset[0];
                    // The logo text is spliced in right after the sequence, so the loop then scans
                    // it as ordinary data, including any escapes it contains.
                    if (m_iLogoType != 0)
                    {
                        strOriginalStringData = InsertLogo(strOriginalStringData, i + 1, m_iLogoType);
                        iLength = strOriginalStringData.Length;
                    }
                }
                else if (cTemp > 31)
                {
                    m_bFirstData = true;
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }
                    m_iCursorPosition++;
                    // Only '!' to '~' are counted here. Space is not counted, and 2-byte
                    // characters are counted at the 2-byte check below.
                    if (cTemp >= '!' && cTemp <= '~')
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    // On a kanji-capable station, the pending run is flushed whenever characters
                    // switch between 1-byte and 2-byte, so each appended run has one width class.
                    // For example, "ab漢c" is appended as "ab", "漢", "c". No extra bytes are added
                    // at the switch.
                    if (Check2ByteChar(cTemp))
                    {
                        if ((!b2ByteMode) || bFirstChar)
                        {
                            // 2Byte character Transition output command
                            if (m_abKanji[iStationIndex])
                            {
                                if (normalBeginIndex != -1)
                                {
                                    objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, i));
                                    normalBeginIndex = -1;
                                }
                                b2ByteMode = true;
                            }
                        }
                        // Each 2-byte character adds one to the printed-character count.
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {
                        if (b2ByteMode || bFirstChar)
                        {
                            // 1Byte character Transition output command
                            if (m_abKanji[iStationIndex])
                            {
                                if (normalBeginIndex != -1)
                                {
                                    objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, i));
                                    normalBeginIndex = -1;
                                }
                                b2ByteMode = false;
                            }
                        }
                    }
                    bFirstChar = false;
                    // The first printable character after a break opens a new pending run.
                    if (normalBeginIndex == -1)
                    {
                        normalBeginIndex = i;
                    }

                }
                else
                {
                    if (normalBeginIndex != -1)
                    {
                        // Other control characters, including a lone ESC, end the pending run and
                        // are appended one by one as they are.
                        objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, i));
                        normalBeginIndex = -1;
                    }

                    objCommand.Append(cTemp);
                }

            }
            // Flushes the text left pending when the data ends without a break.
            if (normalBeginIndex != -1)
            {
                objCommand.Append(ExtractStringData(strOriginalStringData, normalBeginIndex, strOriginalStringData.Length));
                normalBeginIndex = -1;
            }

            // Command to return the print state
            objCommand.Append(CreateNormalCommand());
            ResetCharacterAttribute();
            // Tells the setting whether an unterminated partial line remains.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
            command = objCommand.GetBytes();

            return command;
        }

        /// <summary>
        /// Create a print command.
        /// </summary>
        /// <param name="strData">I:Print data</param>
        /// <param name="objPrinterProperties">I:Property information of the device</param>
        /// <param name="objPrinterSetting">I:Property information of the printer device</param>
        public virtual void ValidateData(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            // Runs the same scan as CreatePrintCommand but throws on the first problem and
            // discards the bytes. The CR rule is checked here without looking at the cursor
            // position.
            if (objPrinterProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterProperties");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }

            // Validation works on the result of Clone(), while m_objPrintStruct below is still
            // replaced with a new struct.
            m_objPrinterSetting = (BasePrinterSetting)(objPrinterSetting.Clone());
            m_objPrinterCommonProperties = objPrinterProperties;

            int iStationIndex = objPrinterSetting.GetStation();

            m_objPrintStruct = new StatisticsPrintStruct(iStationIndex);
            m_objPrintStruct.ResetCountData();
            // True right after an LF, so the CR in "\n\r" is accepted, as CreatePrintCommand skips
            // it.
            bool checkLF = false;

            for (int i = 0; i < strData.Length; i++)
            {
                char cTemp = strData[i];

                if (cTemp == '\n')
                {
                    // LF
                    checkLF = true;
                }
                else if (cTemp == '\r')
                {
                    // CR
                    if ((!m_abCanCR[iStationIndex]) && (!checkLF)
                        && (i >= strData.Length - 1 || strData[i + 1] != '\n'))  // No LF following CR?
                    {
                        // Error 111 is raised for a CR that is not after an LF and not followed by
                        // one, on a station without CR support. For example, "ab\rcd" throws,
                        // while "ab\r\n" passes.
                        throw new PrinterCommandException(111, "CR is not supported.");
                    }
                    checkLF = false;

                }
                else
                {
                    checkLF = false;
                    if (strData.Substring(i).StartsWith("\u001B|"))
                    {
                        int[] iNextOffset = new int[1];
                        iNextOffset[0] = 0;

                        try
                        {
                            // Passes true, so unsupported or malformed sequences throw
                            // PrinterCommandException, and the rethrow below lets it reach the
                            // caller.
                            CheckESC(strData, i + 2, iNextOffset, true);

                        }
                        catch (PrinterCommandException objException)
                        {
                            throw objException;
                        }
                        // Skips past the consumed sequence; the loop's i++ then moves past its
                        // last character.
                        i = i + iNextOffset[0];

                        if (m_iLogoType != 0)
                        {
                            // The logo text is inserted into the local copy, and because the loop
                            // bound reads strData.Length, the inserted text is validated as well.
                            strData = InsertLogo(strData, i + 1, m_iLogoType);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Character attributes will be reset. 
        /// </summary>
        protected virtual void ResetCharacterAttribute()
        {
            // Clears the flags only and sends nothing. CreateNormalCommand must build the matching
            // reset bytes before this runs, which both callers do. The cursor position and
            // need-feed flag are left alone.
            m_bBold = false;
            m_iUnderLineThickness = 0;
            m_bItalic = false;
            m_iColor = 1;
            m_bReverseVideo = false;
            m_aiFontSize[0] = 1;
            m_aiFontSize[1] = 1;
            m_iAlignment = -1;
        }

        protected virtual String CheckLogo(String strPrintData)
        {
            // Replaces every ESC|tL with logo 1 text, then every ESC|bL with logo 2 text. Each
            // loop searches again from the start after every replacement.
            String TAG_TL = "\u001B|tL";
            String TAG_BL = "\u001B|bL";
            StringBuilder StrPrintDataBuilder = new StringBuilder(strPrintData);
            int k = 0;
            while ((k = StrPrintDataBuilder.ToString().IndexOf(TAG_TL)) != -1)
            {
                // The range k to k + TAG_TL.Length - k is exactly the tag's length, so only this
                // one occurrence is replaced.
                StrPrintDataBuilder.Replace(StrPrintDataBuilder.ToString(k, k + TAG_TL.Length - k), m_objCommandCreator.GetLogo(1), k, k + TAG_TL.Length - k);
            }
            k = 0;
            while ((k = StrPrintDataBuilder.ToString().IndexOf(TAG_BL)) != -1)
            {
                StrPrintDataBuilder.Replace(StrPrintDataBuilder.ToString(k, k + TAG_BL.Length - k), m_objCommandCreator.GetLogo(2), k, k + TAG_BL.Length - k);
            }
            return StrPrintDataBuilder.ToString();
        }

        /// <summary>
        /// Insert the LOGO command. 
        /// </summary>
        /// <param name="strSource">I:Source.</param>
        /// <param name="iOffset">I:Insertion position.</param>
        /// <param name="iLogoType">I:Area of which logo is printed</param>
        /// <returns>O:All of the data that you want to insert a LOGO command.</returns>
        protected virtual String InsertLogo(String strSource, int iOffset, int iLogoType)
        {
            // Logo types other than 1 and 2 return the source unchanged.
            String strTemp = strSource;
            switch (iLogoType)
            {
                case 1:
                    strTemp = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
                    break;
                case 2:
                    strTemp = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
                    break;
            }
            return strTemp;
        }

        /// <summary>
        /// Insert the character string. 
        /// </summary>
        /// <param name="strSource">I:Source.</param>
        /// <param name="iOffset">I:Insertion position.</param>
        /// <param name="strValue">I:The character string to be inserted.</param>
        /// <returns>O:Character string will be inserted.</returns>
        protected virtual String InsertString(String strSource, int iOffset, String strValue)
        {
            // Builds the result in a new character array: the prefix, then the inserted value,
            // then the rest. For example, "abcd" at offset 2 with "XY" gives "abXYcd". iOffset
            // must lie between 0 and the source length, or Array.Copy throws.
            char[] tempArray1 = strSource.ToCharArray();
            char[] tempArray2 = strValue.ToCharArray();
            char[] tempArray3 = new char[tempArray1.Length + tempArray2.Length];
            Array.Copy(tempArray1, 0, tempArray3, 0, iOffset);
            Array.Copy(tempArray2, 0, tempArray3, iOffset, tempArray2.Length);
            Array.Copy(tempArray1, iOffset, tempArray3, iOffset + tempArray2.Length, tempArray1.Length - iOffset);
            return new String(tempArray3);
        }

        /// <summary>
        /// A normal substring. 
        /// </summary>
        /// <param name="strOriginalStringData">I:Source.</param>
        /// <param name="iStartIndex">I:The starting position when retrieving a substring.</param>
        /// <param name="iEndIndex">I:The end position when retrieving a substring.</param>
        /// <returns>O:A substring will be returned.</returns>
        protected virtual String ExtractStringData(String strOriginalStringData, int iStartIndex, int iEndIndex)
        {
            String ret = "";
            try
            {
                // Takes the characters from iStartIndex up to but not including iEndIndex. For
                // example, indices 2 and 5 give characters 2, 3 and 4. Any out-of-range pair is
                // swallowed, and "" is returned.
                ret = strOriginalStringData.Substring(iStartIndex, iEndIndex - iStartIndex);
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Determine 2-byte characters
        /// </summary>
        /// <param name="cCharacter">I:char</param>
        /// <returns>
        /// O:Whether or not 2-byte characters
        /// False -The 1-byte characters
        /// True -The 2-byte character
        /// </returns>
        protected virtual bool Check2ByteChar(char cCharacter)
        {
            // Only four code page indexes can give true. For indexes 6 to 8 the encoder for the
            // character-set number must produce exactly 2 bytes. For index 14, code page 54936
            // must produce 2 or more. Every other index, and any encoding failure, gives false.
            bool bResult = false;
            int iCharacterSet = m_objPrinterSetting.GetCharacterSet();
            switch (ByteArray.GetCodePageIndex(iCharacterSet))
            {
                case 6:
                case 7:
                case 8:
                    try
                    {
                        char[] charArray = new char[1];
                        charArray[0] = cCharacter;
                        if (Encoding.GetEncoding(iCharacterSet).GetEncoder().GetByteCount(charArray, 0, charArray.Length, false) == 2)
                        {
                            bResult = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case 14:
                    try
                    {
                        char[] charArray = new char[1];
                        charArray[0] = cCharacter;
                        if (Encoding.GetEncoding(54936).GetEncoder().GetByteCount(charArray, 0, charArray.Length, false) >= 2)
                        {
                            bResult = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
            }
            return bResult;
        }

        /// <summary>
        /// Escape sequences analysis process.
        /// </summary>
        /// <param name="strData">I:Data being analyzed.</param>
        /// <param name="iOffset">I:Start position of analysis.</param>
        /// <param name="aiNextOffset">O:Excess length due to the escape sequence embedding.</param>
        /// <param name="bThrowException">I:Whether to cause an exception</param>
        /// <returns>O:Escape sequence of conversion command.</returns>
        protected virtual byte[] CheckESC(String strData, int iOffset, int[] aiNextOffset, bool bThrowException)
        {
            // Parses one sequence starting just after ESC '|'. iLength1 counts the digits of the
            // optional number. Each call resets m_iLogoType, so a logo request never carries over
            // to the next sequence.
            int iLength1 = 0;
            ByteArray arrayDataOnly = new ByteArray();
            m_iLogoType = 0;

            // These early returns leave aiNextOffset untouched. The caller's value stays 0, so
            // only the ESC is skipped; a trailing "ESC|" then prints '|' as text.
            if (strData == null)
            {
                return arrayDataOnly.GetBytes();
            }
            if (iOffset > strData.Length - 1)
            {
                return arrayDataOnly.GetBytes();
            }
            if (aiNextOffset == null)
            {
                return arrayDataOnly.GetBytes();
            }

            // bValidFlag allows the numbered mnemonics below. It starts true, so even with no
            // digits and no fixed match, the numbered group is tried with iNum 0 and bNumFlag
            // false. bOneCharFlag records whether any sequence was recognised. iOffsetLength
            // starts at 1 for the '|'.
            bool bOneCharFlag = false;
            int iNum = 0;
            bool bNumFlag = false;
            int iOffsetLength = 1;
            bool bValidFlag = true;

            // A leading digit sends parsing to the number reader and then straight to the numbered
            // group. The fixed mnemonics are skipped, so "ESC|2bC" is not recognised.
            if (char.IsDigit(strData[iOffset]))
            {
                int iOffsetIndex = iOffset;
                long cTemp = 0;
                try
                {
                    // Digits running off the end of the string throw IndexOutOfRangeException,
                    // which the catch turns into a one-character skip. For example, "ESC|12" at
                    // the end of the data consumes only the '|'.
                    while (char.IsDigit(strData[iOffsetIndex]))
                    {
                        iLength1++;
                        cTemp = cTemp * 10 + (int)char.GetNumericValue(strData[iOffsetIndex]);
                        // Values above int.MaxValue turn off the numbered mnemonics, and iNum
                        // keeps the last value that fitted. Reading stops near long.MaxValue / 10,
                        // so the next multiply by 10 cannot overflow.
                        if (cTemp > 2147483647)
                        {
                            bValidFlag = false;
                            if (cTemp >= 922337203685477580L)
                            {
                                break;
                            }
                        }
                        else
                        {
                            iNum = (int)cTemp;
                        }
                        iOffsetIndex++;
                    }
                }
                catch (Exception)
                {
                    aiNextOffset[0] = 1;
                    return arrayDataOnly.GetBytes();
                }
                // For "ESC|3lF", the loop stops at 'l', iOffsetLength becomes 2 and iNum becomes
                // 3. The lF branch then adds 2, for 4 characters: '|', '3', 'l', 'F'.
                iOffsetLength = iOffsetLength + (iOffsetIndex - iOffset);
                iOffset = iOffsetIndex;
                bNumFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("tL"))
            {
                iOffsetLength = iOffsetLength + 2;
                bValidFlag = false;
                bOneCharFlag = true;
                // No bytes are produced here; the caller reads m_iLogoType and inserts the logo
                // text after the sequence.
                m_iLogoType = 1;
            }
            else if (strData.Substring(iOffset).StartsWith("bL"))
            {
                iOffsetLength = iOffsetLength + 2;
                bValidFlag = false;
                bOneCharFlag = true;
                m_iLogoType = 2;
            }
            else if (strData.Substring(iOffset).StartsWith("sL"))
            {
                iOffsetLength = iOffsetLength + 2;
                arrayDataOnly.Append(CreateStampCommand(bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("bC"))
            {
                iOffsetLength = iOffsetLength + 2;
                arrayDataOnly.Append(CreateBoldCommand(true, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("iC"))
            {
                iOffsetLength = iOffsetLength + 2;
                arrayDataOnly.Append(CreateItalicCommand(true, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("rvC"))
            {
                iOffsetLength = iOffsetLength + 3;
                arrayDataOnly.Append(CreateReverseVideoCommand(true, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("tbC"))
            {
                iOffsetLength = iOffsetLength + 3;
                arrayDataOnly.Append(CreateSubScriptCommand(true, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("tpC"))
            {
                iOffsetLength = iOffsetLength + 3;
                arrayDataOnly.Append(CreateSuperScriptCommand(true, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("cA"))
            {
                iOffsetLength = iOffsetLength + 2;
                // The alignment codes are -2 for cA, -3 for rA and -1 for lA. Only centre and
                // right set m_balignmentcheck.
                arrayDataOnly.Append(CreateAlignmentCommand(-2, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
                m_balignmentcheck = true;
            }
            else if (strData.Substring(iOffset).StartsWith("rA"))
            {
                iOffsetLength = iOffsetLength + 2;
                arrayDataOnly.Append(CreateAlignmentCommand(-3, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
                m_balignmentcheck = true;
            }
            else if (strData.Substring(iOffset).StartsWith("lA"))
            {
                iOffsetLength = iOffsetLength + 2;
                arrayDataOnly.Append(CreateAlignmentCommand(-1, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith("N"))
            {
                iOffsetLength = iOffsetLength + 1;
                // The normal-state bytes are built from the current flags before
                // ResetCharacterAttribute clears them.
                arrayDataOnly.Append(CreateNormalCommand());
                ResetCharacterAttribute();
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
            {
                iOffsetLength = iOffsetLength + ESC_BOLD_CANCEL.Length;
                arrayDataOnly.Append(CreateBoldCommand(false, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
            {
                iOffsetLength = iOffsetLength + ESC_ITALIC_CANCEL.Length;
                arrayDataOnly.Append(CreateItalicCommand(false, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
            {
                iOffsetLength = iOffsetLength + ESC_REVERSE_VIDEO_CANCEL.Length;
                arrayDataOnly.Append(CreateReverseVideoCommand(false, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
            {
                iOffsetLength = iOffsetLength + ESC_SUBSCRIPT_CANCEL.Length;
                arrayDataOnly.Append(CreateSubScriptCommand(false, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else if (strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
            {
                iOffsetLength = iOffsetLength + ESC_SUPERSCRIPT_CANCEL.Length;
                arrayDataOnly.Append(CreateSuperScriptCommand(false, bThrowException));
                bValidFlag = false;
                bOneCharFlag = true;
            }
            else
            {
                // No mnemonic matched and no digits were present. In validation mode only, this
                // tries to read a barcode sequence whose length number is missing. It looks for an
                // 'R' fewer than 10 characters past iOffset, followed in order by 's', 'h', 'w',
                // 'a' and 't'.
                if (bThrowException)
                {
                    int AttributeBeginPosition = -1;
                    int CommandPosition = -1;
                    int HeightAttibutePosition = -1;
                    int WidthAttibutePosition = -1;
                    int AlignmentAttibutePosition = -1;
                    int TypeAttibutePosition = -1;
                    int DataAttibutePosition = -1;
                    int AttributeEndPosition = -1;
                    try
                    {
                        // A -1 from one IndexOf makes the next IndexOf throw. The catch leaves the
                        // remaining positions at -1, which then fail the order test.
                        AttributeBeginPosition = strData.IndexOf('R', iOffset + 1);
                        CommandPosition = strData.IndexOf('s', AttributeBeginPosition);
                        HeightAttibutePosition = strData.IndexOf('h', CommandPosition);
                        WidthAttibutePosition = strData.IndexOf('w', HeightAttibutePosition);
                        AlignmentAttibutePosition = strData.IndexOf('a', WidthAttibutePosition);
                        TypeAttibutePosition = strData.IndexOf('t', AlignmentAttibutePosition);
                        DataAttibutePosition = strData.IndexOf('d', TypeAttibutePosition);
                        AttributeEndPosition = strData.IndexOf('e', DataAttibutePosition);
                    }
                    catch
                    {
                    }

                    if ((AttributeBeginPosition - iOffset < 10) && (0 <= AttributeBeginPosition) && (AttributeBeginPosition < CommandPosition) && (CommandPosition < HeightAttibutePosition)
                        && (HeightAttibutePosition < WidthAttibutePosition) && (WidthAttibutePosition < AlignmentAttibutePosition) && (AlignmentAttibutePosition < TypeAttibutePosition))
                    {
                        // Rebuilds the local string with a length number inserted before that 'R'.
                        // The number equals the count of characters after the 'R', so the R branch
                        // below takes all the remaining text as barcode data. iOffset is moved
                        // onto the 'R'.
                        String strTmpData = strData.Substring(0, iOffset);
                        String strTmpData2 = strData.Substring(AttributeBeginPosition, strData.Length - AttributeBeginPosition);
                        iNum = strTmpData2.Length - 1;
                        strData = strTmpData + iNum + strTmpData2;
                        iOffsetLength = iOffsetLength + (iNum + "").Length;
                        iOffset = strTmpData.Length + iOffsetLength - 1;
                        bValidFlag = true;
                    }
                }
            }

            // Numbered mnemonics. Without digits, iNum is 0 and bNumFlag is false, and each
            // creator applies its own default.
            if (bValidFlag)
            {
                // ESC|#P cuts. A non-empty cut sets need-feed to 1 only if nothing has decided it
                // yet; text on the same line already sets it to 0 inside CreatePaperCutCommand.
                // The cut is counted even when no bytes result.
                if (strData.Substring(iOffset).StartsWith("P"))
                {
                    iOffsetLength = iOffsetLength + 1;
                    byte[] command = CreatePaperCutCommand(bNumFlag, iNum, bThrowException);
                    if (m_iNeedFeed == -1)
                    {
                        if (command.Length != 0)
                        {
                            m_iNeedFeed = 1;
                        }
                    }
                    arrayDataOnly.Append(command);
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("fP"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    // Feed-and-cut and stamp-and-cut are counted as paper cuts as well.
                    arrayDataOnly.Append(CreateFeedCutCommand(bNumFlag, iNum, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("sP"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateStampCutCommand(bNumFlag, iNum, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("B"))
                {
                    iOffsetLength = iOffsetLength + 1;
                    // iNum is the bitmap number. The byte length of the result is added to the
                    // setting's transmit image size.
                    byte[] command = CreateBitmapCommand(iNum, bThrowException);
                    if (m_iNeedFeed == -1)
                    {
                        if (command.Length != 0)
                        {
                            m_iNeedFeed = 1;
                        }
                    }
                    arrayDataOnly.Append(command);
                    m_objPrinterSetting.IncrementTransmitImageSize(command.Length);
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("lF"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateFeedLinesCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                    // The statistic adds the raw iNum, which is 0 when no number was given.
                    m_objPrintStruct.SetLineFeedCount(iNum);
                }
                else if (strData.Substring(iOffset).StartsWith("uF"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateFeedUnitsCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("rF"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateFeedReverseCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("E"))
                {
                    // ESC|#E passes the next iNum characters straight through as bytes. The count
                    // defaults to 1 and is capped at 999.
                    if (!bNumFlag)
                    {
                        iNum = 1;
                    }
                    else
                    {
                        if (iNum > 999)
                        {
                            iNum = 999;
                        }
                    }
                    // Too few characters remain: validation raises 106, and otherwise iNum shrinks
                    // to what is left. For example, "ESC|5Eab" passes "ab" and consumes '|', '5',
                    // 'E', 'a', 'b'.
                    if (strData.Length <= iOffset + iNum)
                    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                        }
                        iNum = strData.Length - 1 - iOffset;
                    }
                    // The count covers the mnemonic 'E' and the passed-through characters. For
                    // example, "ESC|3Eabc" consumes 6 characters in all.
                    iOffsetLength = iOffsetLength + iNum + 1;
                    if (iNum > 0)
                    {
                        int iTemp = iOffset + 1;
                        byte[] bValue = null;
                        int iOrgCharaSet = m_objPrinterCommonProperties.GetCharacterSet();
                        char[] cTemp = strData.ToCharArray(iTemp, iNum);
                        try
                        {
                            // Encodes with the code page for the properties' character set. If
                            // that fails, Encoding.Default is used.
                            Encoder enc1 = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iOrgCharaSet))).GetEncoder();
                            bValue = new byte[enc1.GetByteCount(cTemp, 0, cTemp.Length, false)];
                            enc1.GetBytes(cTemp, 0, cTemp.Length, bValue, 0, false);
                        }
                        catch (Exception)
                        {
                            Encoder enc2 = Encoding.Default.GetEncoder();
                            bValue = new byte[enc2.GetByteCount(cTemp, 0, cTemp.Length, false)];
                            enc2.GetBytes(cTemp, 0, cTemp.Length, bValue, 0, false);
                        }

                        arrayDataOnly.Append(bValue);
                        m_bESCCommandIncluded = true;
                    }
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("fT"))
                {
                    // A typeface escape without a number is an error when validating, and means
                    // typeface 0 otherwise.
                    if (!bNumFlag)
                    {
                        if (!bThrowException)
                        {
                            iNum = 0;
                        }
                        else
                        {
                            throw new PrinterCommandException(111, "Font set is not supported.");
                        }
                    }
                    iOffsetLength = iOffsetLength + 2;
                    // Compared before CreateFontTypefaceCommand, because that call stores the new
                    // typeface in the setting. Need-feed can become 1 only on a real change.
                    bool bDiff = iNum != m_objPrinterSetting.GetFontTypeface();
                    byte[] command = CreateFontTypefaceCommand(iNum, bThrowException);
                    if (bDiff)
                    {
                        if (m_iNeedFeed == -1)
                        {
                            if (command.Length != 0)
                            {
                                m_iNeedFeed = 1;
                            }
                        }
                    }
                    arrayDataOnly.Append(command);
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("uC"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateUnderlineCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("rC"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateColorCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("sC"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateShadingCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("C"))
                {
                    iOffsetLength = iOffsetLength + 1;
                    int iHeight = 1;
                    int iWidth = 1;
                    // ESC|#C takes 1 to 4: 1 is normal, 2 is double width, 3 is double height and
                    // 4 is both.
                    switch (iNum)
                    {
                        case 1:
                            break;
                        case 2:
                            iWidth = 2;
                            break;
                        case 3:
                            iHeight = 2;
                            break;
                        case 4:
                            iHeight = 2;
                            iWidth = 2;
                            break;
                        // Any other value, including a missing number (iNum 0), returns or throws
                        // after consuming one character. The final aiNextOffset assignment is
                        // bypassed, so "ESC|5C" leaves "5C" to be printed as text.
                        default:
                            aiNextOffset[0] = 1;
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "It is not escape sequence.");
                            }
                            else
                            {
                                return arrayDataOnly.GetBytes();
                            }
                    }
                    byte[] command = new byte[0];
                    try
                    {
                        command = CreateFontSizeCommand(iHeight, iWidth, bThrowException);
                    }
                    catch (PrinterCommandException pe)
                    {
                        // exceed the maximum character multiple is received, 106 cannot be replied.
                        if (pe.GetErrorCode() == 106)
                        {
                            throw new PrinterCommandException(111, pe.GetMessage());
                        }
                        throw pe;
                    }
                    arrayDataOnly.Append(command);
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("hC"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    if (!bNumFlag)
                    {
                        iNum = 1;
                    }
                    // hC sets the width to iNum and keeps the current height, because
                    // CreateFontSizeCommand takes height first.
                    arrayDataOnly.Append(CreateFontSizeCommand(m_aiFontSize[1], iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("vC"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    if (!bNumFlag)
                    {
                        iNum = 1;
                    }
                    // vC sets the height to iNum and keeps the current width.
                    arrayDataOnly.Append(CreateFontSizeCommand(iNum, m_aiFontSize[0], bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("fC"))
                {
                    iOffsetLength = iOffsetLength + 2;
                    arrayDataOnly.Append(CreateRGBColorCommand(bNumFlag, iNum, bThrowException));
                    bOneCharFlag = true;
                }
                else if (strData.Substring(iOffset).StartsWith("R"))
                {
                    iOffsetLength = iOffsetLength + 1;
                    // More than nine digits, or a value above 999999999, makes the barcode
                    // sequence consume only the '|'.
                    if ((iNum > 999999999)
                        || (iLength1 > 9))
                    {
                        iOffsetLength = 1;
                    }
                    else
                    {
                        // The barcode attribute text is the next iNum characters after 'R'. For
                        // example, "ESC|3Rabcdef" gives "abc" and consumes 6 characters.
                        String BarCodeData = strData.Substring(iOffset + 1);
                        if (BarCodeData == ""
                            || iNum == 0
                            || BarCodeData.Length < iNum)
                        {
                            if (bThrowException)
                            {
                                throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                            }
                            else
                            {
                                // Outside validation, a zero length consumes the sequence through
                                // 'R' and returns no bytes. A length longer than the remaining
                                // text takes all of it.
                                if (iNum == 0)
                                {
                                    aiNextOffset[0] = iOffsetLength;
                                    return new byte[0];
                                }
                                iNum = BarCodeData.Length;
                            }
                        }
                        if (BarCodeData.Length > iNum)
                        {

                            BarCodeData = BarCodeData.Substring(0, iNum);
                        }
                        byte[] command = CreateBarCodeCommand(iNum, BarCodeData, bThrowException);
                        if (m_iNeedFeed == -1)
                        {
                            if (command.Length != 0)
                            {
                                m_iNeedFeed = 1;
                            }
                        }
                        arrayDataOnly.Append(command);
                        bOneCharFlag = true;
                        iOffsetLength = iOffsetLength + iNum;
                    }
                }
            }
            else
            {
                // Only an overflowed number reaches here with 'R', since no fixed mnemonic starts
                // with 'R'. The consumed count drops back to 1.
                if (strData.Substring(iOffset).StartsWith("R"))
                {
                    iOffsetLength = 1;
                }
            }

            aiNextOffset[0] = iOffsetLength;

            // In validation mode, an unrecognised sequence is error 106. Otherwise it yields no
            // bytes and consumes just the '|'.
            if ((!bOneCharFlag) && (bThrowException))
            {
                throw new PrinterCommandException(106, "It is not escape sequence.");
            }

            return arrayDataOnly.GetBytes();
        }

        /// <summary>
        /// Create a stamp command.
        /// </summary>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Command to stamp</returns>
        protected virtual byte[] CreateStampCommand(bool bThrowException)
        {
            // The station comes from the device setting given to SetDevicePrintersetting, not from
            // the print setting. It is 0 when none was given.
            int iStation = 0;
            if (objPrinterSettingTemp != null)
            {
                iStation = objPrinterSettingTemp.GetStation();
            }
            // Stamping requires the stamp capability and is refused on stations 1 and 2.
            if (!(m_objPrinterCommonProperties.GetCapRecStamp()) ||
                    iStation == 1 || iStation == 2)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Stamp is not supported.");
                }
                return new byte[0];
            }
            // A successful stamp adds one to the stamp fire count.
            m_objPrintStruct.SetStampFireCount(1);
            return m_objCommandCreator.GetCommandStamp();
        }

        /// <summary>
        /// Create a bold command.
        /// </summary>
        /// <param name="bBold">I:Whether bold</param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Command bold</returns>
        protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
        {
            // Station 1 is replaced by the setting's slip selection before capabilities are
            // checked. Most Create...Command methods below do the same.
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            if (!(m_objPrinterCommonProperties.GetCapStnBold(iStationIndex)))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bold is not supported.");
                }
                return new byte[0];
            }
            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            // With a non-default OCR-B typeface, bold-on is ignored and the flag is left
            // unchanged, but bold-off still goes through.
            if ((m_objPrinterSetting.GetFontTypeface() != 0) && (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")))
            {
                if (bBold)
                {
                    return new byte[0];
                }
            }
            m_bBold = bBold;
            // The command includes the current underline and size multiples, so those survive the
            // bold change.
            return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStationIndex);
        }

        /// <summary>
        /// Create italic command.
        /// </summary>
        /// <param name="bItalic">I:Italic printing</param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Italic command</returns>
        protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            if (!(m_objPrinterCommonProperties.GetCapStnItalic(iStationIndex)))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Italic is not supported.");
                }
                return new byte[0];
            }
            // The italic flag is recorded for CreateNormalCommand, but no printer bytes are
            // produced.
            m_bItalic = bItalic;
            return new byte[0];
        }

        /// <summary>
        /// Create a reverse video command
        /// </summary>
        /// <param name="bReverseVideo">I:reverse video printing</param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:reverse video command</returns>
        protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            // Reverse video is checked against the device capability struct, not the common
            // properties.
            if (!(m_objDeviceCapabilityStruct.GetCapReverseVideo(iStationIndex)))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Reverse video is not supported.");
                }
                return new byte[0];
            }
            if ((m_objPrinterSetting.GetFontTypeface() != 0) && (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")))
            {
                if (bReverseVideo)
                {
                    return new byte[0];
                }
            }
            m_bReverseVideo = bReverseVideo;
            return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStationIndex);
        }

        /// <summary>
        /// Create a subscript command
        /// </summary>
        /// <param name="bSubScript">I:Subscript printing</param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Subscript command</returns>
        protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
        {
            if (bThrowException)
            {
                // Subscript is rejected in validation and produces nothing otherwise. The
                // superscript method below does the same.
                throw new PrinterCommandException(111, "Subscript is not supported.");
            }
            return new byte[0];
        }

        /// <summary>
        /// Create a Superscript command
        /// </summary>
        /// <param name="bSuperScript">I:Superscript printing</param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Superscript Command</returns>
        protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
        {
            if (bThrowException)
            {
                throw new PrinterCommandException(111, "Superscript is not supported.");
            }
            return new byte[0];
        }

        /// <summary>
        /// Create an alignment command
        /// </summary>
        /// <param name="iAlignment">I:Alignment</param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Alignment command</returns>
        protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            if (!m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
            {
                if (bThrowException)
                {
                    String strException = "";
                    // The message names the requested alignment. All three cases raise error 111.
                    switch (iAlignment)
                    {
                        case -2:
                            strException = "Center is not supported.";
                            break;
                        case -3:
                            strException = "Right is not supported.";
                            break;
                        case -1:
                            strException = "Alignment Command is not supported.";
                            break;
                    }
                    throw new PrinterCommandException(111, strException);
                }
                return new byte[0];
            }
            ByteArray command = new ByteArray();

            // A CR is sent before a centre or right alignment, or before any change away from a
            // non-left alignment. This happens only when the line is partly filled or nothing has
            // printed yet, and only if the station supports CR.
            if (iAlignment == -2 ||
                iAlignment == -3 ||
                m_iAlignment != -1)
            {
                if ((m_iCursorPosition != 0) || (m_bFirstData == false))
                {
                    if (m_abCanCR[m_objPrinterSetting.GetStation()])
                    {
                        command.Append("\r");
                    }
                }
            }

            command.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));
            // Records the alignment so that CreateNormalCommand and the bitmap path can restore it
            // or reset it.
            m_iAlignment = iAlignment;
            return command.GetBytes();
        }

        /// <summary>
        /// Create a normal command
        /// </summary>
        /// <returns>O:Command normal</returns>
        protected virtual byte[] CreateNormalCommand()
        {
            ByteArray command = new ByteArray();

            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }

            // A non-left alignment with a partial line is closed with a CR first, on stations that
            // support CR.
            if (m_iAlignment != -1)
            {
                if ((m_iCursorPosition != 0) && (m_abCanCR[m_objPrinterSetting.GetStation()]))
                {
                    command.Append("\r");
                    m_iCursorPosition = 0;
                }
            }
            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            // The font reset is sent only for the default typeface (0).
            if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                command.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStationIndex));
            }
            try
            {
                // Each reset is sent only when its attribute is set; RGB colour and left alignment
                // are requested every time. All calls pass false, so unsupported features add no
                // bytes.
                if (m_bBold)
                {
                    command.Append(CreateBoldCommand(false, false));
                }
                if (m_iUnderLineThickness != 0)
                {
                    command.Append(CreateUnderlineCommand(true, 0, false));
                }
                if (m_aiFontSize[0] != 1
                    || m_aiFontSize[1] != 1)
                {
                    command.Append(CreateFontSizeCommand(1, 1, false));
                }
                if (m_bItalic)
                {
                    command.Append(CreateItalicCommand(false, false));
                }
                command.Append(CreateRGBColorCommand(true, 0, false));
                if (m_iColor != 1)
                {
                    command.Append(CreateColorCommand(true, 1, false));
                }
                if (m_bReverseVideo)
                {
                    command.Append(CreateReverseVideoCommand(false, false));
                }
                command.Append(CreateAlignmentCommand(-1, false));
                command.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStationIndex));
            }
            catch (PrinterCommandException)
            {
            }
            return command.GetBytes();
        }

        /// <summary>
        /// Create a paper cut command
        /// </summary>
        /// <param name="bNumFlag">I:Whether a cut percentage? True Cut percentage has been specified False-cut percentage is not specified</param>
        /// <param name="iNumber">
        /// Paper jam prevention percentage of the I:Cut 
        /// Effective if bNumFlag is "True". 
        /// </param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Cut command</returns>
        protected virtual byte[] CreatePaperCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStationIndex);
            // Cutter type 0 means no cut on this station.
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
                // A cut without a number defaults to 100.
                iNumber = 100;

                bNumFlag = true;
            }

            if ((bNumFlag) && (bThrowException))
            {
                bool bException = false;
                // Validation accepts 100, 90 or 70 only when the cutter type has bit 16, 32 or 64
                // respectively; 0 is always accepted. For example, cutter type 48 allows 100 and
                // 90 but rejects 70 with 106.
                switch (iNumber)
                {
                    case 100:
                        if ((iCutterType & 16) == 0)
                        {
                            bException = true;
                        }
                        break;
                    case 90:
                        if ((iCutterType & 32) == 0)
                        {
                            bException = true;
                        }
                        break;
                    case 70:
                        if ((iCutterType & 64) == 0)
                        {
                            bException = true;
                        }
                        break;
                    case 0:
                        break;
                    default:
                        bException = true;
                        break;
                }
                if (bException)
                {
                    throw new PrinterCommandException(106, "Percentage of cut is not supported.");
                }
            }
            // Outside validation, values over 100 become 100, so "ESC|150P" cuts at 100.
            if ((!bNumFlag) || (iNumber > 100))
            {
                iNumber = 100;
            }


            ByteArray command = new ByteArray(m_objCommandCreator.GetCommandCutter(iNumber));
            // A partial line is ended with "\r" or "\n" before the cut. That also decides
            // need-feed as 0, so CheckESC's P branch then leaves it unchanged.
            if (m_iCursorPosition != 0 && command.Length() != 0)
            {
                if (m_abCanCR[m_objPrinterSetting.GetStation()])
                {
                    command.Insert(0, "\r");
                    m_iCursorPosition = 0;
                }
                else
                {
                    command.Insert(0, "\n");
                    m_iCursorPosition = 0;
                }
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return command.GetBytes();
        }

        /// <summary>
        /// Create a feed and tear command
        /// </summary>
        /// <param name="bNumFlag">I:Whether a Tear percentage(?) True-Tear percentage has been specified False-Tear percentage is not specified</param>
        /// <param name="iNumber">
        /// Paper jam prevention percentage of the I:Tear
        /// Effective if bNumFlag is "True". 
        /// </param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Feed and Tear command</returns>
        protected virtual byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray tempCommand = new ByteArray();
            // The cut is built first, so its exceptions surface before anything else. The
            // head-to-cutter feed is then put in front of it.
            tempCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));
            ByteArray command = new ByteArray();
            int iStationIndex = m_objPrinterSetting.GetStation();
            // The distance uses the raw station, without the slip selection used by the cut
            // itself.
            int iDistance = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStationIndex);

            command.Append(m_objCommandCreator.GetCommandUnitFeed(iDistance));
            command.Append(tempCommand.GetBytes());
            m_iCursorPosition = 0;
            if (command.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return command.GetBytes();
        }

        /// <summary>
        /// Create a stamp and tear command
        /// </summary>
        /// <param name="bNumFlag">I:Whether a Tear percentage(?) True-Tear percentage has been specified False-Tear percentage is not specified</param>
        /// <param name="iNumber">
        /// Paper jam prevention percentage of the I:Tear
        /// Effective if bNumFlag is "True". 
        /// </param>
        /// <param name="bThrowException">I:Whether to cause an exception? True -causes an exception,False -not exception</param>
        /// <returns>O:Stamp and Tear command</returns>
        protected virtual byte[] CreateStampCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray tempCommand = new ByteArray();

            ByteArray tempCommand2 = new ByteArray();


            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStationIndex);
            bool capStamp = m_objPrinterCommonProperties.GetCapRecStamp();
            // Both the cutter and the stamp capability must exist before either command is built.
            if (iCutterType == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Cut is not supported.");
                }
                return new byte[0];
            }

            if (!capStamp)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Stamp is not supported.");
                }
                return new byte[0];
            }
            tempCommand.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));


            tempCommand2.Append(CreateStampCommand(bThrowException));


            // && binds tighter than ||. The call fails when a non-zero number was given but the
            // cut came out empty, or whenever the stamp came out empty.
            if (bNumFlag && iNumber != 0 && tempCommand.Length() == 0
                || tempCommand2.Length() == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "createStampCutCommand");
                }
                else
                {
                    return new byte[0];
                }
            }
            ByteArray command = new ByteArray();

            // The output is the stamp, then a feed of the stamp-to-cutter distance, then the cut.
            int iDistance = m_objDeviceCapabilityStruct.GetDistanceStampToCutter(iStationIndex);

            command.Append(tempCommand2.GetBytes());
            command.Append(m_objCommandCreator.GetCommandUnitFeed(iDistance));
            command.Append(tempCommand.GetBytes());
            m_iCursorPosition = 0;
            return command.GetBytes();
        }

        /// <summary>
        /// getting attribute values of barcode.
        /// </summary>
        /// <param name="strData">I:print data</param>
        /// <param name="strParseStart">I:The first character in the parsed string (parsed start)</param>
        /// <param name="strParseEnd">I:The first character in the analyzed string (parsed end)</param>
        /// <param name="iOffset">
        /// I/O:Parsing position in the print data. On entry the position of strParseStart,
        /// on exit the position of strParseEnd, or -1 on error.
        /// </param>
        /// <returns>O:Attribute value, -1 on error</returns>
        protected virtual int ParseBarCodeAttribute(String strData, String strParseStart, String strParseEnd, ref int iOffset)
        {
            // A -1 from an earlier call makes every later call return -1 at once, so the chain in
            // CreateBarCodeCommand needs only one check at the end.
            if (iOffset < 0)
            {
                return -1;
            }
            // strParseStart must sit exactly at iOffset; otherwise the parse fails.
            if (strData.IndexOf(strParseStart, iOffset) != iOffset)
            {
                iOffset = -1;
                return -1;
            }

            // attributeBegin is the index of the last character of strParseStart, and attributeEnd
            // is the first strParseEnd at or after iOffset. The integer between them is parsed.
            int attributeBegin = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
            int attributeEnd = strData.IndexOf(strParseEnd, iOffset);
            if (attributeBegin < 0 || attributeEnd < attributeBegin)
            {

                iOffset = -1;
                return -1;
            }

            String retstr = strData.Substring(attributeBegin + 1, attributeEnd - attributeBegin - 1);
            try
            {
                int ret = Int32.Parse(retstr);
                // On success, iOffset moves onto the end marker, which is the next call's start
                // marker. For example, in "s101h50w2a-2t-11d1234e", the s/h call returns 101 and
                // leaves iOffset at 4.
                iOffset = attributeEnd;
                return ret;
            }
            catch
            {
                iOffset = -1;
                return -1;
            }
        }

        /// <summary>
        /// Create a barcode command
        /// </summary>
        /// <param name="iNumber">I:data length</param>
        /// <param name="strAttribute">I:print data</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Barcode command</returns>
        protected virtual byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            if (!(m_objPrinterCommonProperties.GetCapStnBarCode(iStationIndex)))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Barcode print is not supported.");
                }
                return new byte[0];
            }

            int iOffset = 0;
            // The attribute text must start with 's' and end with 'e'.
            if (!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e"))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            // For "s101h50w2a-2t-11d1234e", these give symbology 101, height 50, width 2,
            // alignment -2 and text position -11, with iOffset ending on 'd' at index 16.
            int iBCSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iOffset);
            int iBCHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iOffset);
            int iBCMinWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iOffset);
            int iBCAlignment = ParseBarCodeAttribute(strAttribute, "a", "t", ref iOffset);
            int iBCTextPosition = ParseBarCodeAttribute(strAttribute, "t", "d", ref iOffset);
            int iBCDataOffset = iOffset;
            int iBCAttributeEnd = strAttribute.Length - 1;
            // Every attribute must parse, because any failure sets iOffset to -1. Only symbology,
            // height and width are range-checked here.
            if (iBCSymbology < 0 || iBCHeight <= 0 || iBCMinWidth <= 0 || iBCDataOffset < 0 || iBCAttributeEnd < 0 || iBCDataOffset > iBCAttributeEnd)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            // The data lies between 'd' and the final 'e'. In the example above, it is "1234".
            String strBCData = strAttribute.Substring(iBCDataOffset + 1, iBCAttributeEnd - iBCDataOffset - 1);

            int iRotation = m_objPrinterSetting.GetRotationMode();
            int[] aiBRList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStationIndex);
            // Rotations 257 and 258 are allowed only when listed in the station's barcode rotation
            // list. Rotation 259 is checked the same way below. Both failures use error -1.
            if (iRotation == 258 || iRotation == 257)
            {
                bool bSupportedRotation = false;
                for (int j = 0; j < aiBRList.Length; j++)
                {
                    if (aiBRList[j] == iRotation)
                    {
                        bSupportedRotation = true;
                        break;
                    }
                }
                if (!bSupportedRotation)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    return new byte[0];
                }
            }
            if (iRotation == 259)
            {
                bool bSupportedRotation = false;
                for (int j = 0; j < aiBRList.Length; j++)
                {
                    if (aiBRList[j] == iRotation)
                    {
                        bSupportedRotation = true;
                        break;
                    }
                }
                if (!bSupportedRotation)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    return new byte[0];
                }
            }


            // Station 4 cannot print barcodes.
            if (iStationIndex == 4)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Barcode print is not supported.");
                }
                else
                {
                    return new byte[0];
                }
            }
            ByteArray command = new ByteArray();
            // A partial line is ended with "\n" so that the barcode starts on a new line.
            if (m_iCursorPosition != 0)
            {
                command.Append("\n");
            }

            bool UpperSideUp = false;
            // Any rotation other than 1 is passed to the barcode creator as the UpperSideUp flag.
            if (iRotation != 1)
            {
                UpperSideUp = true;
            }

            byte[] barcodecommands = new byte[0];
            jp.co.mivolix.upos.pntr.barcode.BarCodeCommandStruct objBarCodeCommandStruct = null;
            try
            {
                BaseBarCodeCommandCreator objBarCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStationIndex, iBCHeight, iBCMinWidth, iBCAlignment, iBCTextPosition, iRotation);
                byte[] bean = m_objCommonPrinterService.ConvertBarCodeData(strBCData, iBCSymbology);
                objBarCodeCommandStruct = objBarCodeCommandCreator.CreateBarCodeCommand(iBCSymbology, bean, UpperSideUp);
                barcodecommands = objBarCodeCommandStruct.GetCommand();
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return new byte[0];
                }
            }
            catch (jp.co.mivolix.upos.pntr.barcode.PrintBarCodeException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                else
                {
                    return new byte[0];
                }
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
                }
                else
                {
                    return new byte[0];
                }
            }

            // The barcode's size is converted into printed-character and barcode counts before the
            // empty check, so it is counted even if the creator returned no bytes.
            m_objPrintStruct.SetCharPrintedCount(objBarCodeCommandStruct.GetHeight(), objBarCodeCommandStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationIndex), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex), m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);
            if (barcodecommands.Length == 0)
            {
                return new byte[0];
            }
            // Rotation 259 wraps the barcode bytes in the creator's upside-down commands: false
            // before and true after.
            if (iRotation == 259)
            {
                command.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }
            // When a non-left alignment is in effect on a station without alignment support, an
            // explicit left alignment is sent before the barcode.
            if (m_iAlignment != -1)
            {
                if (!(m_objDeviceCapabilityStruct.GetCapAlignment(iStationIndex)))
                {
                    command.Append(m_objCommandCreator.GetCommandAlignment(-1, iStationIndex));
                }
            }
            command.Append(barcodecommands);
            if (iRotation == 259)
            {
                command.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            if (iStationIndex == 4)
            {
                return new byte[0];
            }
            else
            {
                // A barcode always ends the line, so the cursor returns to column 0.
                m_iCursorPosition = 0;

                return command.GetBytes();
            }
        }

        /// <summary>
        /// Create a bitmap command
        /// </summary>
        /// <param name="iNumber">I:A number corresponding to the bitmap to print</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -raise exception,False -not throw an exception
        /// </param>
        /// <returns>O:Bitmap command</returns>
        protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
        {
            int iStation = m_objPrinterSetting.GetStation();
            if (iStation == 1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }
            if (!(m_objPrinterCommonProperties.GetCapStnBitmap(iStation)))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap print is not supported.");
                }
                return new byte[0];
            }
            // Bitmap numbers must be 1 to 20.
            if (iNumber < 1 || iNumber > 20)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap number is not supported.");
                }
                return new byte[0];
            }

            int iRotation = m_objPrinterSetting.GetRotationMode();
            int[] aiBitmapRotation = m_objPrinterCommonProperties.GetStnBitmapRotationList(iStation);

            // For rotations 257 and 258, validation rejects only when the rotation is missing from
            // the station's bitmap list. No bitmap bytes are produced in either case.
            if (iRotation == 258 || iRotation == 257)
            {
                bool bSupportedRotation = false;

                for (int j = 0; j < aiBitmapRotation.Length; j++)
                {
                    if (aiBitmapRotation[j] == iRotation)
                    {
                        bSupportedRotation = true;
                        break;
                    }
                }

                if (!bSupportedRotation)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.createBitmapCommand.Rotate90");
                    }
                }
                return new byte[0];

            }
            else
            {
                // Only 1 or 259 is passed to the bitmap source. 259 is used when that rotation is
                // supported.
                int tempRotation = 1;
                if (iRotation == 259)
                {
                    bool bSupportedRotation = false;

                    for (int j = 0; j < aiBitmapRotation.Length; j++)
                    {
                        if (aiBitmapRotation[j] == iRotation)
                        {
                            bSupportedRotation = true;
                            break;
                        }
                    }

                    if (!bSupportedRotation)
                    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.createBitmapCommand.Rotate180");
                        }
                        return new byte[0];
                    }
                    else
                    {
                        tempRotation = 259;
                    }
                }
                if (iStation == 4)
                {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(111, "Bitmap print is not supported.");
                    }
                    return new byte[0];
                }
                ByteArray command = new ByteArray();

                if (m_iCursorPosition != 0)
                {
                    command.Append("\n");
                }

                byte[] tempBitmapCommand = new byte[0];

                try
                {
                    // Any failure getting the bitmap bytes leaves the array empty, and the method
                    // then returns no bytes.
                    tempBitmapCommand = m_objSetBitmap.GetPrintingCommand(iNumber, tempRotation);
                }
                catch (Exception)
                {
                }
                if (tempBitmapCommand.Length == 0)
                {
                    return new byte[0];
                }

                bool rotateBitmap = true;

                // For rotation 259, the upside-down wrapping is skipped when the image's sideways
                // entry for 258 has command type bit 256 set. Both tests hold exactly when that
                // bit is set.
                if (iRotation == 259)
                {
                    try
                    {
                        SidewayPrintImageStruct objSidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                        if ((object)objSidewayPrintImageStruct != null)
                        {
                            int objCommandType = objSidewayPrintImageStruct.GetCommandType();
                            if (((objCommandType & 256) == 256) ||
                                ((objCommandType & 768) == 768))
                            {
                                rotateBitmap = false;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                if ((iRotation == 259) && (rotateBitmap))
                {
                    command.Append(m_objCommandCreator.GetCommandUpsideDown(false));
                }

                // When a non-left alignment is in effect on a station without alignment support,
                // an explicit left alignment is sent before the image.
                if (m_iAlignment != -1)
                {
                    if (!(m_objDeviceCapabilityStruct.GetCapAlignment(iStation)))
                    {
                        command.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
                    }
                }

                command.Append(tempBitmapCommand);

                if ((iRotation == 259) && (rotateBitmap))
                {
                    command.Append(m_objCommandCreator.GetCommandUpsideDown(true));
                }

                // The stored alignment is requested again after the image, with exceptions off.
                // Because the cursor is then reset, no extra CR is added for a partial line.
                command.Append(CreateAlignmentCommand(m_iAlignment, false));
                m_iCursorPosition = 0;
                SidewayPrintImageStruct SpiStruct = null;
                try
                {
                    SetBitmapStruct SetBitparStruct = m_objSetBitmap.GetSetImageStruct(iNumber);
                    SpiStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                    // Sideways rotations are counted from the sideways image's dot sizes. Other
                    // rotations use the image size multiplied by its scale factors.
                    if (iRotation == 258 || iRotation == 257)
                    {
                        m_objPrintStruct.SetCharPrintedCount(SpiStruct.GetDotHeight(), SpiStruct.GetDotHeight(), SpiStruct.GetDotWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objPrinterSetting.GetLineSpacing());
                    }
                    else
                    {
                        int widthScale = SetBitparStruct.GetImageCommandStruct().GetWidthScale();
                        int heightScale = SetBitparStruct.GetImageCommandStruct().GetHeightScale();

                        m_objPrintStruct.SetCharPrintedCount(SetBitparStruct.GetImageWidth() * widthScale, SetBitparStruct.GetImageWidth() * widthScale, SetBitparStruct.GetImageHeight() * heightScale, m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objPrinterSetting.GetLineSpacing());
                    }
                }
                catch (PrinterImageException)
                {
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                {
                }
                tempBitmapCommand = command.GetBytes();
                iStation = m_objPrinterSetting.GetStation();
                if (iStation == 1)
                {
                    iStation = m_objPrinterSetting.GetSlipSelection();
                }
                // Station 4 gets no bitmap bytes even after the command was built.
                if (iStation == 4)
                {
                    tempBitmapCommand = new byte[0];
                }

                return tempBitmapCommand;
            }
        }

        /// <summary>
        /// Create feeds and lines command
        /// </summary>
        /// <param name="bNumFlag">I:Whether the number of lines to specify Set to "true" when the number of lines to specify</param>
        /// <param name="iNumber">I:Lines to feed</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Command lines feed</returns>
        protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray command = new ByteArray();

            int iErrorCode = 0;
            // The feed defaults to 1 line. 10000 or more is clamped to 9999, and validation
            // reports 106 for that.
            if (!bNumFlag)
            {
                iNumber = 1;
            }
            if (iNumber >= 10000)
            {
                iNumber = 9999;
                iErrorCode = 106;
            }

            command.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));
            // An empty creator result is reported as 111 before the range error, so "not
            // supported" takes priority.
            if ((bThrowException) && ((iErrorCode != 0) || (command.Length() == 0)))
            {
                if (command.Length() == 0)
                {
                    throw new PrinterCommandException(111, "Feed is not supported.");
                }
                if (iErrorCode != 0)
                {
                    throw new PrinterCommandException(iErrorCode, "Feed value is not supported.");
                }

            }
            // Feeds end the line, so the cursor resets, and a non-empty feed decides need-feed as
            // 0 if it is still open.
            m_iCursorPosition = 0;

            if (command.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return command.GetBytes();
        }

        /// <summary>
        /// Create feed command in units
        /// </summary>
        /// <param name="bNumFlag">I:Whether the number of lines to specify Set to "true" when the number of lines to specify</param>
        /// <param name="iNumber">I:The number of lines to be fed</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Command unit of the feed</returns>
        protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            ByteArray command = new ByteArray();

            int iErrorCode = 0;
            if (!bNumFlag)
            {
                iNumber = 1;
            }
            if (iNumber >= 10000)
            {
                iNumber = 9999;
                iErrorCode = 106;
            }
            // The unit count is converted from the map mode to dots using the vertical DPI of the
            // raw station, without the slip selection.
            int iPrintDpiY = m_objDeviceCapabilityStruct.GetPrintDpiY(m_objPrinterSetting.GetStation());
            int iMapMode = m_objPrinterCommonProperties.GetMapMode();
            command.Append(m_objCommandCreator.GetCommandUnitFeed(UnitConversion.ConvertMapToDot(iNumber, iMapMode, iPrintDpiY)));

            if ((bThrowException) && ((iErrorCode != 0) || (command.Length() == 0)))
            {
                if (command.Length() == 0)
                {
                    throw new PrinterCommandException(111, "Feed is not supported.");
                }
                if (iErrorCode != 0)
                {
                    throw new PrinterCommandException(iErrorCode, "Feed value is not supported.");
                }
            }
            m_iCursorPosition = 0;

            if (command.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return command.GetBytes();
        }

        /// <summary>
        /// Create reverse feed command
        /// </summary>
        /// <param name="bNumFlag">I:Whether the number of lines to specify Set to "true" when the number of lines to specify</param>
        /// <param name="iNumber">I:How many lines to return feed</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Command reverse feed</returns>
        protected virtual byte[] CreateFeedReverseCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }

            // A station with a reverse-feed maximum of 0 or less cannot reverse feed.
            int iMaximumNumber = m_objDeviceCapabilityStruct.GetReverseFeedMax(iStationIndex);
            if (!(iMaximumNumber > 0))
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
            // Above the maximum, validation raises 106; otherwise the count is clamped. For
            // example, with a maximum of 5, ESC|9rF feeds back 5 lines.
            if (iNumber > iMaximumNumber)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Feed value is not supported.");
                }
                iNumber = iMaximumNumber;
            }

            ByteArray command = new ByteArray();
            command.Append(m_objCommandCreator.GetCommandReverseFeed(iNumber));
            m_iCursorPosition = 0;
            if (command.Length() != 0)
            {
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }
            }
            return command.GetBytes();
        }

        /// <summary>
        /// Create a font type command
        /// </summary>
        /// <param name="iNumber">I:Specifies a character typeface number</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -raise exception,False -not throw an exception
        /// </param>
        /// <returns>O:Command Font Type</returns>
        protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            String[] strTypefaceList = m_objPrinterCommonProperties.GetFontTypefaceList();
            // A null list, or a list holding only "", means no typefaces are available.
            if (strTypefaceList == null || (strTypefaceList.Length == 1 && strTypefaceList[0].Equals("")))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Font set is not supported.");
                }
                return new byte[0];
            }
            // Valid numbers run from 0 (default) to the list length, with 1-based indexing into
            // the list. For example, with ["A", "OCR-B"], 2 selects "OCR-B".
            if (iNumber < 0 || iNumber > strTypefaceList.Length)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Font set is not supported.");
                }
                return new byte[0];
            }
            ByteArray command = new ByteArray();
            // Bytes are produced only when OCR-B is the current typeface or the requested one.
            // Other changes are only recorded in the setting.
            if (((m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))) || ((iNumber >= 1) && (strTypefaceList[iNumber - 1].Equals("OCR-B"))))
            {
                int iDouble = 0;
                if (m_objPrinterCommonProperties.GetStnLetterQuality(iStationIndex))
                {
                    iDouble = 1;
                }
                // The typeface is stored before the attribute commands below are built, so the
                // OCR-B suppression in those methods no longer blocks them.
                m_objPrinterSetting.SetFontTypeface(iNumber);
                if (iNumber == 0)
                {
                    int fontIndex = m_objPrinterSetting.GetFontIndex();
                    m_objPrinterSetting.SetFontTypefaceName("");
                    // Returning to typeface 0 restores the default font and quality, then sends
                    // the current bold, underline, size and reverse-video state again.
                    command.Append(m_objCommandCreator.GetCommandFont(fontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStationIndex));
                    command.Append(m_objCommandCreator.GetCommandQuality(iDouble, iStationIndex));
                    command.Append(CreateBoldCommand(m_bBold, false));
                    command.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, false));
                    command.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], false));
                    command.Append(CreateReverseVideoCommand(m_bReverseVideo, false));
                }
                else
                {
                    m_objPrinterSetting.SetFontTypefaceName(strTypefaceList[iNumber - 1]);
                    // Selecting OCR-B, or switching from it to another listed typeface, sends font
                    // type 1 and quality 1 and leaves the other attributes unchanged.
                    command.Append(m_objCommandCreator.GetCommandFontType(1, iStationIndex));
                    command.Append(m_objCommandCreator.GetCommandQuality(1, iStationIndex));
                }
            }
            else
            {
                // For changes that do not involve OCR-B, only the setting's typeface number and
                // name are updated.
                m_objPrinterSetting.SetFontTypeface(iNumber);
                if (iNumber >= 1)
                {
                    m_objPrinterSetting.SetFontTypefaceName(strTypefaceList[iNumber - 1]);
                }
                else
                {
                    m_objPrinterSetting.SetFontTypefaceName("");
                }

                return new byte[0];
            }

            return command.GetBytes();
        }

        /// <summary>
        /// Create underline command
        /// </summary>
        /// <param name="bNumFlag">I:Whether a number is specified</param>
        /// <param name="iNumber">I:Underline thickness  0:Non underline,1:or more</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Underline command</returns>
        protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            // A station with an underline maximum of 0 or less cannot underline. The thickness
            // defaults to 1.
            int iMaximumNumber = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStationIndex);
            if (!(iMaximumNumber > 0))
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
            // Above the maximum, validation raises 106; otherwise the value is clamped. For
            // example, with a maximum of 2, ESC|3uC uses 2.
            if (iNumber > iMaximumNumber)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Underline thickness value is not supported.");
                }
                iNumber = iMaximumNumber;
            }

            if ((m_objPrinterSetting.GetFontTypeface() != 0) && (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")))
            {
                // With a non-default OCR-B typeface, only underline-off (0) is applied.
                if (iNumber != 0)
                {
                    return new byte[0];
                }
            }
            int iFontIndex = m_objPrinterSetting.GetFontIndex();

            ByteArray command = new ByteArray();
            command.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iStationIndex));
            m_iUnderLineThickness = iNumber;
            return command.GetBytes();
        }

        /// <summary>
        /// Create a Color command
        /// </summary>
        /// <param name="bNumFlag">I:Whether a number is specified</param>
        /// <param name="iNumber">I:Printing color type values</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Color command</returns>
        protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            // A colour escape without a number means colour 2.
            if (!bNumFlag) iNumber = 2;
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }

            if (bThrowException)
            {
                int iMaximumNumber = m_objPrinterCommonProperties.GetCapStnColor(iStationIndex);
                int i1Num = 0;
                int tempNum = iNumber;
                // Validation counts the set bits in the low eight bits of the value. Exactly one
                // must be set, and it must appear in the station's colour mask. For example, with
                // mask 6, the value 4 passes, while 3 fails with 106.
                for (int i = 0; i < 8; i++)
                {
                    if (((tempNum >> i) & 1) == 1) ++i1Num;
                }
                if ((tempNum == 0) || (i1Num > 1) ||
                    ((iMaximumNumber & iNumber) == 0))
                {
                    throw new PrinterCommandException(106, "This color is not supported.");
                }
            }


            if ((m_objPrinterSetting.GetFontTypeface() != 0) && (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")))
            {
                // With a non-default OCR-B typeface, only colour 1 is applied.
                if (iNumber != 1)
                {
                    return new byte[0];
                }
            }
            ByteArray command = new ByteArray();
            command.Append(m_objCommandCreator.GetCommandColor(iNumber, iStationIndex));
            m_iColor = iNumber;
            return command.GetBytes();
        }

        /// <summary>
        /// Create shading command
        /// </summary>
        /// <param name="bNumFlag">I:Whether a number is specified</param>
        /// <param name="iNumber">I:Shading values in halftone printing</param>
        /// <param name="bThrowException">
        /// I:Whether to raise an exception 
        /// True -causes an exception,False -not exception
        /// </param>
        /// <returns>O:Shading command</returns>
        protected virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            // Shading is checked against the device capability only; no shading bytes are
            // produced.
            if (!(m_objDeviceCapabilityStruct.GetCapShading(iStationIndex)))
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
        /// Create a font size command
        /// </summary>
        /// <param name="iHeight">I:Character height specified</param>
        /// <param name="iWidth">I:Character width specified</param>
        /// <param name="bThrowException">True if I:have to raise an exception</param>
        /// <returns>O:Font size command</returns>
        protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }
            // Each multiple must lie between 1 and the station's maximum. Validation raises 106;
            // otherwise each side is clamped. For example, with a height maximum of 2, a request
            // of (3, 1) becomes (2, 1).
            if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStationIndex) ||
                iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStationIndex))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Font size is not supported.");
                }
                if (iHeight < 1)
                {
                    iHeight = 1;
                }
                else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStationIndex))
                {
                    iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStationIndex);
                }
                if (iWidth < 1)
                {
                    iWidth = 1;
                }
                else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStationIndex))
                {
                    iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStationIndex);

                }
            }
            if ((m_objPrinterSetting.GetFontTypeface() != 0) && (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")))
            {
                // With a non-default OCR-B typeface, only 1x1 is applied, and m_aiFontSize stays
                // unchanged.
                if (iHeight != 1 || iWidth != 1)
                {
                    return new byte[0];
                }
            }

            ByteArray command = new ByteArray();
            command.Append(m_objCommandCreator.GetCommandFontSize(m_objPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStationIndex));

            // The stored sizes are updated after the command is built, so later bold, underline
            // and font commands carry them.
            m_aiFontSize[0] = iWidth;

            m_aiFontSize[1] = iHeight;

            return command.GetBytes();
        }

        /// <summary>
        /// It creates a Command RGB Color.
        /// </summary>
        /// <param name="bNumFlag">I:When specifies a number</param>
        /// <param name="iNumber">I:Full color printing value</param>
        /// <param name="bThrowException">I:True if you need to raise an exception</param>
        /// <returns>O:A command to the RGB Color</returns>
        protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
        {
            int iStationIndex = m_objPrinterSetting.GetStation();
            if (iStationIndex == 1)
            {
                iStationIndex = m_objPrinterSetting.GetSlipSelection();
            }

            // Full colour requires bit 31 of the station's colour capability, tested through the
            // int.MinValue mask. CreateNormalCommand passes false here, so this check cannot throw
            // there.
            if ((m_objPrinterCommonProperties.GetCapStnColor(iStationIndex) & int.MinValue) == 0)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Full color is not supported.");
                }
                return new byte[0];
            }
            return new byte[0];
        }
    }
}
