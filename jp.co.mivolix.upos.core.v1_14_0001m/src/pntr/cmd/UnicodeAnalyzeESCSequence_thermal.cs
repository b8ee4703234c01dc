using System;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using PrinterConst = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.PrinterConst;
using BarCodeCommandStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeCommandStruct;
using BaseBarCodeCommandCreator = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BaseBarCodeCommandCreator;
using CommandData = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.cmd
{
    /// <summary>
    /// Class at the time of picking up the command of UnicodeCapability (for thermal).
    /// </summary>
    public class UnicodeAnalyzeESCSequence_thermal : CommonAnalyzeESCSequence_thermal
    {
        #region Instance variables

        /// <summary>
        /// Information file name of printer for Unicode mode
        /// </summary>
        private string m_strDeviceInfoFileName = "";

        /// <summary>
        /// Control instance of Unicode characters
        /// </summary>
        protected UnicodeCharacterControl m_objUnicodeCharacterControl;
        #endregion //Instance variables

        #region SetDeviceInfoFileName()
        /// <summary>
        /// Set the device information file name for the Unicode mode
        /// </summary>
        /// <param name="strDeviceInfoFileName">Device information file name for the Unicode mode</param>
        /// <since>1.4.0</since>
        public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName){
            m_strDeviceInfoFileName = strDeviceInfoFileName;
        }
        #endregion SetDeviceInfoFileName()

        #region SetUnicodeCharacterControl()
        /// <summary>
        /// Set the control instance of Unicode characters
        /// </summary>
        /// <param name="objUnicodeCharacterControl">Control instance of Unicode characters</param>
        /// <since>1.4.0</since>
        public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl){
            m_objUnicodeCharacterControl = objUnicodeCharacterControl;
        }
        #endregion SetUnicodeCharacterControl()

        #region CreatePrintCommand()
        /// <summary>
        /// <para>Convert the print command from the string to be output.</para>
        /// <para>Instance is initiated at the end.</para>
        /// </summary>
        /// <param name="strData">Character string</param>
        /// <param name="objPrinterProperties">PrinterProperty class</param>
        /// <param name="objPrinterSetting">PrinterSetting class</param>
        /// <returns>The command byte string</returns>
        public override Byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
        {
            Byte[] bytePrivateData = new Byte[0];
            int nKanjiKanjiSet = 0;
            bool boolIsKanjiSupported = false;

            // The first entry equal to 932, 936 or 950 decides the Kanji set, and the loop stops
            // there. If no entry matches, nKanjiKanjiSet stays 0, which means "no Kanji set" in
            // the rest of this method.
            int[] aiKanjiSetList = objPrinterProperties.GetCharacterSetList();
            for (int i = 0 ; i < aiKanjiSetList.Length ; i++)
            {
                switch(aiKanjiSetList[i])
                {
                    case(932):
                    case(936):
                    case(950):
                        boolIsKanjiSupported = true;
                        nKanjiKanjiSet = aiKanjiSetList[i];
                        break;
                    default:
                        break;
                }
                if (boolIsKanjiSupported)
                {
                    break;
                }
            }

            //----- >>
            // jp.co.mivolix.uposcommon.IllegalParameterException (when the string is null)
            if(null == strData){
                // strData is checked before the other two arguments, so a null string is reported
                // even when the other arguments are also null.
                throw new IllegalParameterException(1004, "strData");
            }
            // (when we have a null string)
            if (strData.Equals(""))
            {
                //Erase the buffer of the statistical information
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                // An empty string returns here, before objPrinterProperties and objPrinterSetting
                // are null-checked. It still needs objPrinterSetting to rebuild the statistics
                // buffer.
                return bytePrivateData;
            }
            // jp.co.mivolix.uposcommon.IllegalParameterException (When the second argument is null)
            if (null == objPrinterProperties) {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }
            // jp.co.mivolix.uposcommon.IllegalParameterException (When we have null for the third argument)
            if (null == objPrinterSetting) {
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
            //<< -----
            // The command is not generated when the command creation desk is null.
            if(m_objCommandCreator == null){
                // With no command creator, no bytes are produced at all. The member state set up
                // below stays untouched on this path.
                return bytePrivateData;
            }
            //----- >>
            // Set printener properties and printener settings
            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;
            //<< -----

            //----- >>
            // Variable which defines us to replace the character and show us the result while acquiring the string to print
            int nKanjiStartIndex = -1;	//Position at which able to start two-byte character representation (Where the SI is returned) (Previous Kanji character position)
            //Default. Set Kanji character to the word (Prevent the Kanji character from being divided in a row)
            bool boolFirstWordChar = true;

            //Do not print kanji as a word when carrying out the illustration of the two-bytes character (We can do it at default while the command is not sent)
            bool boolPrintWordChar = false;

            //Set the position of the command feed
            m_iNeedFeed = -1;

            //Acquire station information
            int iStation = objPrinterSetting.GetStation();
            //Erase the buffer data for the statistical information
            m_objPrintStruct = new StatisticsPrintStruct(iStation);
            // The statistics are rebuilt for every call, so the counts describe this string only.
            m_objPrintStruct.ResetCountData();
            //Initialize the font size information and two-byte character output setting
            ResetCharacterAttribute();

            //Acquire the length of the string to print
            string strTemp = strData;
            int nRecieveLength = strTemp.Length;

            //Replace the strData by the string that complex of the OPOS command
            UnicodeByteArray objCommandData = new UnicodeByteArray();
            //In the case of ExtensionFont, set the code page set by a font like Unicode.
            if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct) {
                // A result of -1 means the selected font has no code page of its own, so the
                // printer's current character set is used instead.
                int iCurrentFontCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());
                if(-1 != iCurrentFontCodePage) {
                    objCommandData.SetCodePage(iCurrentFontCodePage);
                }
                else {
                    objCommandData.SetCodePage(objPrinterProperties.GetCharacterSet());
                }
            }
            else {
                objCommandData.SetCodePage(objPrinterProperties.GetCharacterSet());
            }
            //Configure the character map and the international character set information of the auxiliary argument
            objCommandData.SetCharacterTable(((UnicodePrinterSetting)m_objPrinterSetting).GetCharacterTableForUnicode());
            objCommandData.SetInternationalCharset(((UnicodePrinterSetting)m_objPrinterSetting).GetInternationalCharForUnicode());

            objCommandData.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            // If no Kanji set was found, Kanji mode is forced to 0, whatever the setting holds.
            if(0 == nKanjiKanjiSet)
            {
                objCommandData.SetKanjiMode(0);
            }
            else
            {
                objCommandData.SetKanjiMode(((UnicodePrinterSetting)m_objPrinterSetting).GetKanjiModeForUnicode());
            }
            //In the case of Unicode, set the information file name of the printer for the auxiliary argument
            objCommandData.SetDeviceInfoName(m_strDeviceInfoFileName);

            //Create the command for stroke printing in the event of its use
            m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
            // Strike-through keeps its own copy of the line with the same encoding state. This
            // lets it rebuild the line for strike-through when the line ends.
            m_objESCStrikeThrough.Initialize(strData, m_objDeviceCapabilityStruct.GetHeadType(iStation), objCommandData.GetCodePage(), objCommandData.GetCharacterTable(), objCommandData.GetInternationalCharset(), objCommandData.GetKanjiMode(), nKanjiKanjiSet, m_objDeviceCapabilityStruct.GetTwoByteCharacter());
            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

            string tempstr = "";
            // The alignment tracking starts at -1 ("not set") and width 0 on every call.
            m_iAlignment = -1;
            m_iAlignmentStringWidth = 0;
            m_iAlignmentCommandOffset = -1;
            m_iBeforAlignment = -1;
            // boolWordCharacter means a registered character was seen on the previous pass and its
            // bytes, held in bytesWordChar, have not been written yet. The block below handles it
            // at the start of the next pass, before the current character is looked at.
            bool boolWordCharacter = false;
            byte[] bytesWordChar = new Byte[0];
            for(int iCtrSearch = 0; iCtrSearch < nRecieveLength ; ++iCtrSearch ){
                // This block is the same width, wrap and mode-switch logic as the
                // ordinary-character branch, applied to the held registered character. Its width
                // comes from the Kanji or normal font width, chosen by boolPrintWordChar, which
                // was set when the character was registered. The text runs flushed here start one
                // position later (nKanjiStartIndex + 1) than in the ordinary branches.
                if(boolWordCharacter){
                    //Yard at the time of the maximum digit number
                    //Acquire the character size information of the current printing
                    CharacterInformationStruct objCharInfo = m_objDeviceCapabilityStruct.GetFontInfo(
                        m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());
                    //There comes from all the print command
                    if (m_iNeedFeed == -1) m_iNeedFeed = 0;

                    //It is character output just for bandwidth check even in the event of command transmission. It needs to be cleared by the flag (flag is not reset in the event of two-byte character)
                    m_iCursorPosition++;

                    //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                    if (!boolPrintWordChar)
                    { m_objPrintStruct.SetCharPrintedCount(1); }

                    //------ Editing process of the character string
                    if(boolPrintWordChar)
                    {//In the case where we have two byte character
                        // Width in dots is the font's Kanji width times the horizontal
                        // magnification. For example, a 24-dot Kanji at double width adds 48.
                        int nCharSizeX = objCharInfo.GetKanjiWidth() * m_aiFontSize[0];
                        //Carry out the linefeed processing when the width of the character string is exceeded. If the field yard is 0, it ignores it because it is at the beginning of the line
                        if ((m_iAlignmentStringWidth + nCharSizeX) > (m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())))
                        {
                            //Merge the command to the processing until that moment and output that
                            if (nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, iCtrSearch);
                                // The held registered bytes go out before the pending text run,
                                // and the flag is cleared so they are not written a second time
                                // further down.
                                objCommandData.Append(bytesWordChar);
                                //Add the word as a two-byte character data to print
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                                boolWordCharacter = false;
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;
                            }
                            //Merge the LF command
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                // The strike-through offset is moved by the current output length,
                                // because the strike-through command is about to be appended after
                                // everything already written.
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            // After a line ends, strike-through starts a fresh line that begins
                            // with the current attribute command, so the attributes carry over to
                            // the next line.
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                            FeedLine("\n", objCommandData);
                            // The cursor becomes 1, not 0, because the character that caused the
                            // wrap is printed as the first one on the new line.
                            m_iCursorPosition = 1; // Print the most significant digit (Set it as 1 because it moved the column)
                            m_iAlignmentStringWidth = 0;
                        }
                        //Output the alignment command at the beginning of the line. ** Although I initialize it at the time of occrrence of the linefeed, it is processed by separating it because it is present it can not initializer for the heading character key
                        if(m_iAlignmentStringWidth == 0)
                        {
                            // && binds tighter than ||. So this is true when an alignment is set,
                            // or when no alignment is set but this is not the first character of
                            // the string.
                            if(m_iAlignment != -1 || !boolFirstWordChar && m_iAlignment == -1){
                                //It is necessary that we do not do that when no alignment specified .. We will make it as default if not specified and it will not be reset even though it is specified once. So, we have to check whether or not we have at least one output.
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                // The offset points at the start of the alignment command just
                                // appended, which this arithmetic takes to be 4 bytes long. For
                                // example, an output length of 120 gives an offset of 116.
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                // The same 4-byte offset is recorded in the strike-through buffer,
                                // so that both copies of the line can be patched in step.
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }
                        // The width is added after the wrap check, so the wrap test always asks
                        // whether this character still fits on the current line.
                        m_iAlignmentStringWidth += nCharSizeX;
                        //Switch the printing mode
                        if((!boolPrintWordChar | boolFirstWordChar) && m_abKanji[iStation])
                        { // In the case where we did not start the two-byte character (SI command is added before printing) or did not print even a single 2byte character
                            //Store the data of the string which remaining to print to the Output string up to the last moment
                            if(nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, iCtrSearch);
                                // Pending text is written in the mode that was active before the
                                // switch, so text already gathered is never re-encoded in the new
                                // mode.
                                objCommandData.Append(bytesWordChar);
                                boolWordCharacter = false;
                                //Add the word as a two-byte character data to print
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;

                            }
                            //Based on the setting information, start the two-byte character printing
                            boolPrintWordChar = true;
                        }
                        //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {//In the case where we have a single-byte character
                        // A single-byte character uses the normal font width times the horizontal
                        // magnification. For example, 12 dots at single width adds 12.
                        int nCharSizeX = objCharInfo.GetWidth() * m_aiFontSize[0];
                        //Carry out the linefeed processing when the width of the character string is exceeded. If the field yard is 0, it ignores it because it is at the beginning of the line
                        if ((m_iAlignmentStringWidth + nCharSizeX) > (m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())))
                        {
                            //Merge the command to the processing until that moment and output that
                            if (nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, iCtrSearch);
                                objCommandData.Append(bytesWordChar);
                                //Add the word as a two-byte character data to print
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                                boolWordCharacter = false;

                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;
                            }
                            //Merge the LF command
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                            FeedLine("\n", objCommandData);
                            m_iCursorPosition = 1; // Print the most significant digit (Set it as 1 because it moved the column)
                            m_iAlignmentStringWidth = 0;
                        }
                        //Output the alignment command at the beginning of the line. ** Although I initialize it at the time of occrrence of the linefeed, it is processed by separating it because it is present it can not initializer for the heading character key
                        if(m_iAlignmentStringWidth == 0){
                            if(m_iAlignment != -1 || !boolFirstWordChar && m_iAlignment == -1){
                                //It is necessary that we do not do that when no alignment specified .. We will make it as default if not specified and it will not be reset even though it is specified once. So, we have to check whether or not we have at least one output.
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }
                        m_iAlignmentStringWidth += nCharSizeX;
                        //Switch the printing mode (We switched it since it is a problematic that we ignore the half-width as we feed the width of the character set not for the logo character key)
                        //Note: When using 'boolFirstWordChar ||' and we have a Kanji book in the first printing character, two-byte character (LF feed command is printed by being attached before the two-byte character) may not be printed in some cases.
                        if((boolPrintWordChar | boolFirstWordChar) && m_abKanji[iStation])
                        { // When we do not have two-byte character mode in the case of the single-byte character
                            //Store the string data to output up to the last moment to output Unicode string as Kanji
                            if(nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, iCtrSearch);
                                objCommandData.Append(bytesWordChar);
                                boolWordCharacter = false;

                                //Add the word as a two-byte character data to print
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;
                            }
                            //Based on the setting information, close the two-byte character printing
                            boolPrintWordChar = false;
                        }
                    }
                    //Prevent repetition
                    boolFirstWordChar = false;

                    //Note the starting location at which we are able to process the two-byte character
                    if (nKanjiStartIndex == -1)
                    {
                        nKanjiStartIndex = iCtrSearch;
                    }// .. As we carry out the even string printing for x120 of AQE and we print the string as a two-byte character string just by using the current and the previous letters
                    m_objPrintStruct.SetCharPrintedCount(1);
                    //In the case where we had printed the word, the space should follow
                    if(boolWordCharacter)
                    {
                        // If the held registered bytes were not written by one of the flushes
                        // above, they are written now, after the width and mode handling.
                        objCommandData.Append(bytesWordChar);
                        m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                    }
                    boolWordCharacter = false;
                    // The held bytes are dropped so the next registered character starts from an
                    // empty buffer.
                    bytesWordChar = new byte[0];
                }
                //---- Match every character to handle the control command
                char cCharInput = strTemp[iCtrSearch];
                //Predefined
                if(cCharInput == '\n'){ //Handle the LF code
                    //Output the string which able to process until that moment to the output String.
                    if(nKanjiStartIndex != -1)
                    {
                        // The run ends before the LF itself, so the LF is never encoded as text
                        // and is emitted only by FeedLine.
                        tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                        if(boolPrintWordChar)
                        {
                            objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(tempstr);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                        //Initialize the start position at which we can process the two-byte character
                        nKanjiStartIndex = -1;
                    }
                    //In the case of the line feed, turn off the two-byte character printout of the object to print
                    //Merge the LF command
                    if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                    {
                        // This is the same strike-through closing step as in the wrap path. It
                        // runs once per physical line, before the feed.
                        m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                        objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                        objCommandData.Append(GetAttributeCommand());
                    }
                    else
                    {
                        m_iStrikeThroughAlignmentCommandOffset = -1;
                    }
                    m_objESCStrikeThrough.Initialize();
                    m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                    FeedLine("\n", objCommandData);
                    // After an explicit LF, the cursor and width go back to 0, not 1, because no
                    // character has moved to the new line.
                    m_iWidthCursor = 0;
                    m_iCursorPosition = 0;
                    m_iAlignmentStringWidth = 0;
                    //There came a character string feed command
                    if (m_iNeedFeed == -1) m_iNeedFeed = 0;
                    //In the case where the upcoming character is CR
                    if(iCtrSearch < nRecieveLength - 1 && strTemp[iCtrSearch + 1] == '\r'){
                        iCtrSearch++;// Get the index number beyond the CR characters .. CR character becomes a line return (Even in these cases, the string having a function)
                    }
                    // Only a real LF counts toward line-feed statistics. Wrap-induced feeds are
                    // not counted.
                    m_objPrintStruct.SetLineFeedCount(1);
                }
                //If it is CR, we add it only when the model does not become CR
                else if(cCharInput == '\r')
                {
                    //Output the string which able to process until that moment to the output String.
                    if(nKanjiStartIndex != -1)
                    {
                        tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                        if(boolPrintWordChar)
                        {
                            objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(tempstr);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                        //Initialize the start position at which we can process the two-byte character
                        nKanjiStartIndex = -1;
                    }
                    //In the case where the previous line feed is not a CR but a LF
                    if(m_iCursorPosition != 0 && ( (iCtrSearch >= nRecieveLength - 1) || strTemp[iCtrSearch + 1] != '\n')){
                        //Merge the command to the RF command
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                            objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                            objCommandData.Append(GetAttributeCommand());
                        }
                        else
                        {
                            m_iStrikeThroughAlignmentCommandOffset = -1;
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        m_iWidthCursor = 0;
                        //Due to stop Unicode printing on printer if general to Unicode, change from CR command to LF command.
                        if (m_abCanCR[iStation])
                        {
                            //Tabbing is carried out by the CR command attached at the end of the movement command
                            FeedLine("\r", objCommandData);
                            //There was a feed command for the character sting
                            if (m_iNeedFeed == -1) m_iNeedFeed = 0;
                        }
                        else
                        {
                            FeedLine( "\n", objCommandData);
                            m_objPrintStruct.SetLineFeedCount(1);

                            //We have to feed the line when feeding is required
                            if (m_iNeedFeed == -1) m_iNeedFeed = 0;
                        }

                        //Initialize the column position
                        m_iCursorPosition = 0;
                        m_iAlignmentStringWidth = 0;
                    }
                }
                //Note: Three pieces of ESC58 are supposed to be sent, but currently, AQEs are out of our focus, or does not necessitate to handle for 4 or more commands.
                // ESC | (Carry out the command analysis from the "|" ). ** While we have a failure for the offset here when 'ESC |' is in the last cases, however
                else if(cCharInput == 0x1B && iCtrSearch != nRecieveLength - 1 && strTemp[iCtrSearch + 1] == '|')
                {
                    //Output the string which able to process until that moment to the output String.
                    if(nKanjiStartIndex != -1)
                    {
                        tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                        if(boolPrintWordChar)
                        {
                            objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(tempstr);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                        //Initialize the start position at which we can process the two-byte character
                        nKanjiStartIndex = -1;
                    }
                    //Carry out the escape series process
                    //----- >>
                    //Analize the command receipt information
                    int[] CCsize = new int[1];
                    //Temporarily save the command on the OutPutStream
                    m_objTempCommandData = objCommandData;
                    try{
                        //Initialize the LF move command
                        m_bESC_LineFeed = false;
                        // Parsing starts after "ESC |". CCsize[0] receives the number of
                        // characters the sequence used.
                        bytePrivateData = CheckESC(strTemp, iCtrSearch + 2, CCsize, false);
                        // m_bESC_LineFeed is set by a handler whose output ends the line, such as
                        // a barcode. The strike-through line is closed before those bytes go in.
                        if(m_bESC_LineFeed)
                        {
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        }
                        // Merge the analyzed string as it changed after the analysis
                        objCommandData.Append(bytePrivateData);
                        // Bytes from a line-ending sequence are kept out of the strike-through
                        // buffer, because that buffer was just restarted for the next line.
                        if(!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(bytePrivateData);
                        }
                    } // (The error of the command does not come because the command has been created)
                    catch(Exception){}
                    // Turn in the OutPutStream
                    objCommandData = (UnicodeByteArray)m_objTempCommandData;
                    //--- >>
                    // correction to the beginning of the line alignment
                    //Output the alignment command at the beginning of the line if we have either one of the characters in the column in the beginning of the line and we are switching the alignment information
                    if(m_iBeforAlignment != m_iAlignment && m_iAlignmentStringWidth != 0){
                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;
                    }
                    //Output the alignment command at the beginning of the line if we have either one of the characters in the column in the beginning of the line and we are switching the alignment information
                    if(m_iCursorPosition == 0 && m_iAlignmentStringWidth != 0){
                        m_iBeforAlignment = m_iAlignment;
                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;
                    }
                    //----- << correction to the beginning of the line alignment
                    //<< -----
                    //Incorporate the read length required to process the escape sequence although we'll not add the end of the loop (put away the CR code)
                    if(CCsize[0] > 1){
                        //Mark that the print data includes an escape sequence
                        m_objPrinterSetting.SetIncludeEscSequence(1);

                    }
                    // This skips the characters the sequence used. The loop's ++ then also steps
                    // past the character at the final offset.
                    iCtrSearch += CCsize[0];

                    //Insert the logo data into the string when a logo was specified by the escape sequence
                    if (0 != m_iLogoType)
                    {
                        // Logo text is spliced into the string right after the sequence. The
                        // length is re-read so that the loop also walks through the inserted text.
                        strTemp = InsertLogo(strTemp, iCtrSearch+1, m_iLogoType);
                        nRecieveLength = strTemp.Length;
                    }
                }
                /**** Code to handle the Unicode character file mode (The processing is adding because it differs depending on the Unicode character) ****/
                else if(m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(cCharInput)){
                    /* Although we check even printing based on the attribute of the Unicode character file while it looks so simple character when evaluating it as simple character in the case of lowering the processing speed or the server performance!! It might really carry out with the steps like this. As this character is the complex character for the printer, it requires to configure the space individually in accordance with the contents of the file after switching the printing mode in most cases retroactively */
                    //Output the string which able to process until that moment to the output String.
                    if(nKanjiStartIndex != -1)
                    {
                        // The run stops before the registered character. That character's own
                        // bytes come from the character control, not from the encoder.
                        tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                        if(boolPrintWordChar)
                        {
                            objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(tempstr);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                        //Initialize the start position at which we can process the two-byte character
                        nKanjiStartIndex = -1;
                    }
                    //It was at the OCTET size (2byte) at the past, but it is a warning at NJE mode (4byte), so, we have changed the int type into that
                    int nCharacterSetOrg = objCommandData.GetISetInfo();
                    int nCharacterTableOrg = objCommandData.GetTableInfo();
                    int nKanjiModeOrg = objCommandData.GetKanjiMode();
                    // 65535 is treated as "not set" and is passed to the character control as 0.
                    if(nCharacterSetOrg == 65535)
                    {
                        nCharacterSetOrg = 0;
                    }
                    if(nCharacterTableOrg == 65535)
                    {
                        nCharacterTableOrg = 0;
                    }
                    // A Kanji mode of -1 means none is chosen yet. 2 is used when a Kanji set is
                    // present, otherwise 0.
                    if(nKanjiModeOrg == -1)
                    {
                        /* Receive the Test value; define the variable to set Kanji mode Japanese as the page code when we receive 1 and select Kanji simply not only in the event of JAPAN-JIS and JIS. */
                        if(0 != nKanjiKanjiSet)
                        {
                            nKanjiModeOrg = 2;
                        }
                        else
                        {
                            nKanjiModeOrg = 0;
                        }
                    }
                    //Acquire the print command for special characters among registered characters
                    bytesWordChar = m_objUnicodeCharacterControl.GetCommand(cCharInput, nCharacterSetOrg, nCharacterTableOrg, nKanjiModeOrg);
                    //Issue a single-byte character print command not to switch the printing mode if the specific characters are not on the list (the processing is same as the processing of the logo)
                    m_bFirstData = true;
                    //Switch the character printing before and/or after the char operation by checking the attribute of the specific characters
                    if(!m_objUnicodeCharacterControl.IsWordChar(cCharInput))
                    {
                        //In the case where we turn off the Two-byte character printing mode
                        boolPrintWordChar = false;
                    }
                    else
                    {
                        boolPrintWordChar = true;
                    }
                    boolWordCharacter = true;
                    //Wait until the character printing command of the OPOS to be output as the process of another switching of the printing mode takes place following this operation
                    //Unicode text
                }
                else if(cCharInput > 0x1f )
                {//In the case where the operation given until that moment is or greater than HT (actual character). It is unreliable that we do not have even the task and SPACE transmission due to the definition of HT and BS Originally, we need NUL also.
                    //Yard at the time of the maximum digit number
                    //Acquire the character size information of the current printing
                    CharacterInformationStruct objCharInfo = m_objDeviceCapabilityStruct.GetFontInfo(
                        m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());
                    //There comes from all the print command
                    if (m_iNeedFeed == -1) m_iNeedFeed = 0;

                    //It is character output just for bandwidth check even in the event of command transmission. It needs to be cleared by the flag (flag is not reset in the event of two-byte character)
                    m_iCursorPosition++;

                    //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                    if(cCharInput >= 0x21 && cCharInput <= 0x7e )
                    { m_objPrintStruct.SetCharPrintedCount(1); }

                    //Check if the input character is a two-byte character or not depending on information received
                    //If not a two-byte character, begin printing with a single-byte character. (See explanation 2)
                    //Carry out the editing process of the character string
                    if(Check2ByteCharUnicode(cCharInput, nKanjiKanjiSet, objPrinterProperties.GetCharacterSet())){
                        int nCharSizeX = objCharInfo.GetKanjiWidth() * m_aiFontSize[0];
                        //Carry out the linefeed processing when the width of the character string is exceeded. If the field yard is 0, it ignores it because it is at the beginning of the line
                        if ((m_iAlignmentStringWidth + nCharSizeX) > (m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())))
                        {
                            //Merge the command to the processing until that moment and output that
                            if (nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;
                            }
                            //Merge the LF command
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                            FeedLine("\n", objCommandData);
                            m_iCursorPosition = 1; // Print the most significant digit (Set it as 1 because it moved the column)
                            m_iAlignmentStringWidth = 0;
                        }
                        //Output the alignment command at the beginning of the line. ** Although I initialize it at the time of occrrence of the linefeed, it is processed by separating it because it is present it can not initializer for the heading character key
                        if(m_iAlignmentStringWidth == 0)
                        {
                            if(m_iAlignment != -1 || !boolFirstWordChar && m_iAlignment == -1){
                                //It is necessary that we do not do that when no alignment specified .. We will make it as default if not specified and it will not be reset even though it is specified once. So, we have to check whether or not we have at least one output.
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }
                        m_iAlignmentStringWidth += nCharSizeX;
                        //Switch the printing mode
                        if((!boolPrintWordChar | boolFirstWordChar) && m_abKanji[iStation])
                        { // In the case where we did not start the two-byte character (SI command is added before printing) or did not print even a single 2byte character
                            //Store the data of the string which remaining to print to the Output string up to the last moment
                            if(nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;

                            }
                            //Based on the setting information, start the two-byte character printing
                            boolPrintWordChar = true;
                        }
                        //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }
                    else
                    {//In the case where we have a single-byte character
                        int nCharSizeX = objCharInfo.GetWidth() * m_aiFontSize[0];
                        //Carry out the linefeed processing when the width of the character string is exceeded. If the field yard is 0, it ignores it because it is at the beginning of the line
                        if ((m_iAlignmentStringWidth + nCharSizeX) > (m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())))
                        {
                            //Merge the command to the processing until that moment and output that
                            if (nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;
                            }
                            //Merge the LF command
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                            {
                                m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                                objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                                objCommandData.Append(GetAttributeCommand());
                            }
                            else
                            {
                                m_iStrikeThroughAlignmentCommandOffset = -1;
                            }
                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                            FeedLine("\n", objCommandData);
                            m_iCursorPosition = 1; // Print the most significant digit (Set it as 1 because it moved the column)
                            m_iAlignmentStringWidth = 0;
                        }
                        //Output the alignment command at the beginning of the line. ** Although I initialize it at the time of occrrence of the linefeed, it is processed by separating it because it is present it can not initializer for the heading character key
                        if(m_iAlignmentStringWidth == 0){
                            if(m_iAlignment != -1 || !boolFirstWordChar && m_iAlignment == -1){
                                //It is necessary that we do not do that when no alignment specified .. We will make it as default if not specified and it will not be reset even though it is specified once. So, we have to check whether or not we have at least one output.
                                UpdateAlignment(objCommandData);
                                objCommandData.Append(CreateAlignmentCommand(-1, false));
                                m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                                m_iAlignmentStringWidth = 0;
                                m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                            }
                        }
                        m_iAlignmentStringWidth += nCharSizeX;
                        //Switch the printing mode (We switched it since it is a problematic that we ignore the half-width as we feed the width of the character set not for the logo character key)
                        //Note: When using 'boolFirstWordChar ||' and we have a Kanji book in the first printing character, two-byte character (LF feed command is printed by being attached before the two-byte character) may not be printed in some cases.
                        if((boolPrintWordChar | boolFirstWordChar) && m_abKanji[iStation])
                        { // When we do not have two-byte character mode in the case of the single-byte character
                            //Store the string data to output up to the last moment to output Unicode string as Kanji
                            if(nKanjiStartIndex != -1)
                            {
                                //Output the string which able to process until that moment to the output String.
                                tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                                if(boolPrintWordChar)
                                {
                                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                                }
                                else
                                {
                                    objCommandData.Append_Unicode(tempstr);
                                }
                                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                                //Initialize the start position at which we can process the two-byte character
                                nKanjiStartIndex = -1;
                            }
                            //Based on the setting information, close the two-byte character printing
                            boolPrintWordChar = false;
                        }
                    }
                    //Prevent repetition
                    boolFirstWordChar = false;

                    //Note the starting location at which we are able to process the two-byte character
                    if (nKanjiStartIndex == -1)
                    {
                        // The current character opens a new run only if the flush above closed the
                        // previous one.
                        nKanjiStartIndex = iCtrSearch;
                    }// .. As we carry out the even string printing for x120 of AQE and we print the string as a two-byte character string just by using the current and the previous letters
                }
                else {//When it is other than printable code or having no matching command
                    //Output the string which able to process until that moment to the output String.
                    if(nKanjiStartIndex != -1)
                    {
                        // The control character ends the current text run before it is written.
                        tempstr = ExtractStringData(strTemp, nKanjiStartIndex, iCtrSearch);
                        if(boolPrintWordChar)
                        {
                            objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                        }
                        else
                        {
                            objCommandData.Append_Unicode(tempstr);
                        }
                        m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                        //Initialize the start position at which we can process the two-byte character
                        nKanjiStartIndex = -1;
                    }
                    // The control character is written as a single raw value, without encoding.
                    objCommandData.Append(cCharInput);
                } // ---- <<
            }  // <<--- End of the after-search loop of the 1-byte character/2-byte character

            //Processing to add the word ahead of the string at the end of printing
            if(boolWordCharacter)
            {
                //Yard at the time of the maximum digit number
                //Acquire the character size information of the current printing
                CharacterInformationStruct objCharInfo = m_objDeviceCapabilityStruct.GetFontInfo(
                    m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());
                //There comes from all the print command
                if (m_iNeedFeed == -1)
                    m_iNeedFeed = 0;

                //It is character output just for bandwidth check even in the event of command transmission. It needs to be cleared by the flag (flag is not reset in the event of two-byte character)
                m_iCursorPosition++;

                //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                if (!boolPrintWordChar)
                    m_objPrintStruct.SetCharPrintedCount(1);

                //------ Editing process of the character string
                if (boolPrintWordChar)
                {//In the case where we have two byte character
                    int nCharSizeX = objCharInfo.GetKanjiWidth() * m_aiFontSize[0];
                    //Carry out the linefeed processing when the width of the character string is exceeded. If the field yard is 0, it ignores it because it is at the beginning of the line
                    if ((m_iAlignmentStringWidth + nCharSizeX) > (m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())))
                    {
                        //Merge the command to the processing until that moment and output that
                        if (nKanjiStartIndex != -1)
                        {
                            //Output the string which able to process until that moment to the output String.
                            tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, strTemp.Length);
                            objCommandData.Append(bytesWordChar);
                            boolWordCharacter = false;
                            //Add the word as a two-byte character data to print
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                            if (boolPrintWordChar)
                            {
                                objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(tempstr);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                            //Initialize the start position at which we can process the two-byte character
                            nKanjiStartIndex = -1;
                        }
                        //Merge the LF command
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                            objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                            objCommandData.Append(GetAttributeCommand());
                        }
                        else
                        {
                            m_iStrikeThroughAlignmentCommandOffset = -1;
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        FeedLine("\n", objCommandData);
                        m_iCursorPosition = 1; // Print the most significant digit (Set it as 1 because it moved the column)
                        m_iAlignmentStringWidth = 0;
                    }
                    //Output the alignment command at the beginning of the line. ** Although I initialize it at the time of occrrence of the linefeed, it is processed by separating it because it is present it can not initializer for the heading character key
                    if(m_iAlignmentStringWidth == 0)
                    {
                        if (m_iAlignment != -1 || !boolFirstWordChar && m_iAlignment == -1)
                        {
                            //It is necessary that we do not do that when no alignment specified .. We will make it as default if not specified and it will not be reset even though it is specified once. So, we have to check whether or not we have at least one output.
                            UpdateAlignment(objCommandData);
                            objCommandData.Append(CreateAlignmentCommand(-1, false));
                            m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                            m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                            m_iAlignmentStringWidth = 0;
                            m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                        }
                    }
                    m_iAlignmentStringWidth += nCharSizeX;
                    //Switch the printing mode
                    if ((!boolPrintWordChar | boolFirstWordChar) && m_abKanji[iStation])
                    { // In the case where we did not start the two-byte character (SI command is added before printing) or did not print even a single 2byte character
                        //Store the data of the string which remaining to print to the Output string up to the last moment
                        if (nKanjiStartIndex != -1)
                        {
                            //Output the string which able to process until that moment to the output String.
                            tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, strTemp.Length);
                            objCommandData.Append(bytesWordChar);
                            boolWordCharacter = false;
                            //Add the word as a two-byte character data to print
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                            if (boolPrintWordChar)
                            {
                                objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(tempstr);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                            //Initialize the start position at which we can process the two-byte character
                            nKanjiStartIndex = -1;

                        }
                        //Based on the setting information, start the two-byte character printing
                        boolPrintWordChar = true;
                    }
                    //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                    m_objPrintStruct.SetCharPrintedCount(1);
                }
                else
                {//In the case where we have a single-byte character
                    int nCharSizeX = objCharInfo.GetWidth() * m_aiFontSize[0];
                    //Carry out the linefeed processing when the width of the character string is exceeded. If the field yard is 0, it ignores it because it is at the beginning of the line
                    if ((m_iAlignmentStringWidth + nCharSizeX) > (m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())))
                    {
                        //Merge the command to the processing until that moment and output that
                        if (nKanjiStartIndex != -1)
                        {
                            //Output the string which able to process until that moment to the output String.
                            tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, strTemp.Length);
                            objCommandData.Append(bytesWordChar);
                            //Add the word as a two-byte character data to print
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                            boolWordCharacter = false;

                            if (boolPrintWordChar)
                            {
                                objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(tempstr);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                            //Initialize the start position at which we can process the two-byte character
                            nKanjiStartIndex = -1;
                        }
                        //Merge the LF command
                        if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                        {
                            m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                            objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                            objCommandData.Append(GetAttributeCommand());
                        }
                        else
                        {
                            m_iStrikeThroughAlignmentCommandOffset = -1;
                        }
                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
                        FeedLine("\n", objCommandData);
                        m_iCursorPosition = 1; // Print the most significant digit (Set it as 1 because it moved the column)
                        m_iAlignmentStringWidth = 0;
                    }
                    //Output the alignment command at the beginning of the line. ** Although I initialize it at the time of occrrence of the linefeed, it is processed by separating it because it is present it can not initializer for the heading character key
                    if(m_iAlignmentStringWidth == 0)
                    {
                        if(m_iAlignment != -1 || !boolFirstWordChar && m_iAlignment == -1){
                            //It is necessary that we do not do that when no alignment specified .. We will make it as default if not specified and it will not be reset even though it is specified once. So, we have to check whether or not we have at least one output.
                            UpdateAlignment(objCommandData);
                            objCommandData.Append(CreateAlignmentCommand(-1, false));
                            m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
                            m_iAlignmentCommandOffset = objCommandData.Length() - 4;
                            m_iAlignmentStringWidth = 0;
                            m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
                        }
                    }
                    m_iAlignmentStringWidth += nCharSizeX;
                    //Switch the printing mode (We switched it since it is a problematic that we ignore the half-width as we feed the width of the character set not for the logo character key)
                    //Note: When using 'boolFirstWordChar ||' and we have a Kanji book in the first printing character, two-byte character (LF feed command is printed by being attached before the two-byte character) may not be printed in some cases.
                    if ((boolPrintWordChar | boolFirstWordChar) && m_abKanji[iStation])
                    { // When we do not have two-byte character mode in the case of the single-byte character
                        //Store the string data to output up to the last moment to output Unicode string as Kanji
                        if (nKanjiStartIndex != -1)
                        {
                            //Output the string which able to process until that moment to the output String.
                            tempstr = ExtractStringData(strTemp, nKanjiStartIndex + 1, strTemp.Length);
                            objCommandData.Append(bytesWordChar);
                            boolWordCharacter = false;
                            //Add the word as a two-byte character data to print
                            m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                            if (boolPrintWordChar)
                            {
                                objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                            }
                            else
                            {
                                objCommandData.Append_Unicode(tempstr);
                            }
                            m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                            //Initialize the start position at which we can process the two-byte character
                            nKanjiStartIndex = -1;
                        }
                        //Based on the setting information, close the two-byte character printing
                        boolPrintWordChar = false;
                    }
                }

                //Prevent repetition
                boolFirstWordChar = false;
                //Count printable characters as acceptable for printing based on condition for a single character (1), a double-width character (2) and when it's not a bitmap print string
                m_objPrintStruct.SetCharPrintedCount(1);
                //In the case where we had printed the word, the space should follow any character
                if (boolWordCharacter)
                {
                    objCommandData.Append(bytesWordChar);
                    m_objESCStrikeThrough.AddStrikeThroughData(' ', boolPrintWordChar);
                }
                boolWordCharacter = false;
                bytesWordChar = new byte[0];
                // The run is closed so that the final flush below does not write the same text
                // again.
                nKanjiStartIndex = -1;
            }
            //At the end of the command, the processing for OPOS command printing is not carried out by printing the remaining characters and the OPOS command; however, as we might have no printable command at the point of the printing command alone. This can be for only this case and this does not have to be directly important for the performance, so it might be in this form
            //Processing for the case under the limitation of repeat processing
            if(nKanjiStartIndex != -1)
            {
                //Output the string which able to process until that moment to the output String.
                tempstr = ExtractStringData(strTemp, nKanjiStartIndex, strTemp.Length);
                if(boolPrintWordChar)
                {
                    objCommandData.Append_Kanji(tempstr, nKanjiKanjiSet);
                }
                else
                {
                    objCommandData.Append_Unicode(tempstr);
                }
                m_objESCStrikeThrough.AddStrikeThroughData(tempstr, boolPrintWordChar);
                //Add the LF command
                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    // A line with strike-through that has no final LF is still closed, so
                    // strike-through also covers the last partial line.
                    m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                    objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                    objCommandData.Append(GetAttributeCommand());
                }
                //Initialize the start position at which we can process the two-byte character
                nKanjiStartIndex = -1;
            }
            //When the print is complete with the delay in the bit cell alignment command, the current alignment setting printing does not lose it, so we'll ended up encountering with the alignment trouble.
            if(m_iCursorPosition != 0){
                if(m_iAlignmentStringWidth != 0){
                    if(m_iAlignment != -1){
                        m_iBeforAlignment = m_iAlignment;
                        UpdateAlignment(objCommandData);
                        m_iAlignmentStringWidth = 0;
                        objCommandData.Append(CreateAlignmentCommand(-1, false));
                    }
                }
            }
            //Initialize the flag of the variable sized character string
            m_bAbsoluteAlign = false;

            //Release the characteristics from the printing character in the event of no cut paper and mascot characters as the operation is still going on (Command of print job end does not exist just for the UPOS++ like these commands)
            objCommandData.Append(CreateNormalAttributeCommand());
            ResetCharacterAttribute();
            //When the command to print every single characteristic exist, it is sent with the print command.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);
            //--- Print command Store byte string as a return value
            bytePrivateData = objCommandData.GetBytes();
            // The encoding state reached at the end is stored, so the next call starts with the
            // same table, charset and Kanji mode.
            objPrinterSetting.SetCharacterTableForUnicode(objCommandData.GetCharacterTable());
            objPrinterSetting.SetInternationalCharForUnicode(objCommandData.GetInternationalCharset());
            objPrinterSetting.SetKanjiModeForUnicode(objCommandData.GetKanjiMode());
            // ---

            //Initialize the values
            ResetInstance();

            return bytePrivateData;        // Return values
        }
        #endregion CreatePrintCommand()

        #region FeedLine()
        /// <summary>
        /// <para>Protected method</para>
        /// <para> when occurrence of the line feed, and create the command to align at the beginning of the following row if it requires</para>
        /// </summary>
        /// <param name="objCommandData">Output space of the printing command</param>
        /// <param name="feedCommand">Command string to feed a line</param>
        /// <since>1.5.0</since>
        protected internal virtual void FeedLine(string feedCommand, UnicodeByteArray objCommandData){
            // The feed is encoded as text, so CR or LF goes through the current code page.
            objCommandData.Append_Unicode(feedCommand);
            // After every feed, the active alignment is applied to the next line. With no
            // alignment set, only the width is reset.
            if(m_iAlignment != -1){
                m_iBeforAlignment = m_iAlignment;
                UpdateAlignment(objCommandData);
            }
            m_iAlignmentStringWidth = 0;
        }
        #endregion FeedLine()

        #region CreateBarCodeCommand
        /// <summary>
        /// <para>Taking data between two attributes. Reflect to variable of specified argument in that data (integer)</para>
        /// </summary>
        /// <param name="iNumber">Integer data by result of parse</param>
        /// <param name="strAttribute">Attribute data of character string</param>
        /// <param name="bThrowException">Presence or absence of exception</param>
        /// <returns>Command data of BarCode</returns>
        protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException) {
            // The barcode builder reads the attribute text between the embedded markers. It
            // returns the barcode bytes, or an empty array on a soft failure when bThrowException
            // is false.
            int iStation = m_objPrinterSetting.GetStation();

            // For slip station, restart the process with a setting of slip station
            if (iStation == PrinterConst.PTR_S_SLIP) {
                // For the slip station, the chosen slip sub-station is used for the capability
                // checks.
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // Exit if you have no capability of barcode printing
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation)) {
                if (bThrowException) {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED,
                                                      "BC is not supported.");
                }
                return new byte[0];
            }

            string strCenterCode = "s";	// Barcode type
            string strHeight = "h";		// Height of binary zone
            string strWidth = "w";		// Width of binary zone
            string cHri = "a";			// Type of HRI character
            string strTextPosition = "t";	// HRI print position
            string cSeparator = "d";		// Delimiter Character (d)
            string cEndOfCode = "e";		// Terminator Character (e)
            int[] nStartPos = new Int32[1];	// Call by reference (HRI character position)
            nStartPos[0] = 0;	// Initializing the position of the HRI characters

            // Check for invalid syntax
            if (!strAttribute.StartsWith(strCenterCode) ||
                !strAttribute.EndsWith(cEndOfCode)) {
                if (bThrowException) {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED,
                                                      "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            // The fields are parsed in a fixed order: s, h, w, a, t, then d. Each call moves
            // nStartPos, so reordering these calls breaks the parsing.
            int iCenterCode = ParseBarCodeAttribute(strAttribute, strCenterCode, strHeight,    ref nStartPos[0]);
            int iHeight     = ParseBarCodeAttribute(strAttribute, strHeight,     strWidth,     ref nStartPos[0]);
            int iWidth      = ParseBarCodeAttribute(strAttribute, strWidth,      cHri,         ref nStartPos[0]);
            int cHriPos     = ParseBarCodeAttribute(strAttribute, cHri,          strTextPosition, ref nStartPos[0]);
            int cHriFont    = ParseBarCodeAttribute(strAttribute, strTextPosition, cSeparator,    ref nStartPos[0]);
            int cSeparatorPos = nStartPos[0];	// Position of separator Character (d)
            // The "e" terminator is always the last character, because of the EndsWith check.
            int cEndOfCodePos = strAttribute.Length - 1;	// Position of terminator character (e)

            // Negative means '-1' was returned from parse, which means '-1' reached the end of the character string.
            if (iCenterCode < 0 || iHeight <= 0 || iWidth <= 0
                || cSeparatorPos < 0 || cEndOfCodePos < 0
                || cSeparatorPos > cEndOfCodePos) {
                if (bThrowException) {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED,
                                                      "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }


            // Acquire the first attribute value
            string strPrintData = strAttribute.Substring(cSeparatorPos + 1, cEndOfCodePos - (cSeparatorPos + 1));

            // Get text print rotation information.
            int iRotation = m_objPrinterSetting.GetRotationMode();
            int[] iaRotation = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);

            // Quit if not supporting barcode upright rotation
            if ((iRotation == PrinterConst.PTR_RP_RIGHT90) || (iRotation == PrinterConst.PTR_RP_LEFT90)) {
                bool supported = false;
                for (int i = 0; i < iaRotation.Length; ++i) {
                    if (iaRotation[i] == iRotation) {
                        supported = true;
                        break;
                    }
                }
                if (supported == false) {
                    if (bThrowException) {
                        throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                    }
                    return new byte[0];
                }
            }

            // Not supporting barcode upside down rotation
            if (iRotation == PrinterConst.PTR_RP_ROTATE180) {
                bool supported = false;
                for (int i = 0; i < iaRotation.Length; ++i)
                {
                    if (iaRotation[i] == iRotation)
                    {
                        supported = true;
                        break;
                    }
                }
                if (supported == false) {
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                    }
                    return new byte[0];
                }
            }

            // Quit if rotation for a slip station
            if (iStation == PrinterConst.PTR_S_SLIP) {
                if (bThrowException) {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED,
                                                  "BC is not supported.");
                }
                return new byte[0];
            }

            CommandData objCommandData = new ByteArray();	// Command output area

            // Line feed before outputting barcode
            if (m_iCursorPosition != 0) {
                FeedLine("\n", m_objTempCommandData);
            }

            // Determine the existance of rotation
            bool boolExistRotation = false;

            // Set the rotation if the rotation value is neither horizontal nor delineating
            if (iRotation != PrinterConst.PTR_RP_NORMAL) {
                boolExistRotation = true;
            }

            byte[] abPrintData = new byte[0];		// Command data with barcode

            BaseBarCodeCommandCreator objBarCodeCreator = null;	// Managing structure of barcode printing
            BarCodeCommandStruct objBarCodeAttribute = null;		// Save out info of barcode

            try {
                // Setting barcode symbol (decide whether it supports or not)
                m_objCommonPrinterService.SetBarCodeSymbology(iCenterCode);

                // An unsupported symbology or size is expected to fail in SetBarCodeSymbology or
                // CreateBarCodeInstance. Every failure is mapped to an extended error or an empty
                // result.
                objBarCodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(
                    iStation, //-  AQ4 has only paper (8 or 12)  as the BC target
                    iHeight,
                    iWidth,
                    cHriPos,	// HRI character position
                    cHriFont,	// HRI character printing font
                    iRotation);

                PrinterCommonProperties objPrinterCommonProperties = m_objPrinterCommonProperties;
                // Information on printing resolution for barcode (Calculated as real distance from specified value)
                objBarCodeCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
                objBarCodeCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));

                // Print area (device specific resources for printable width)
                objBarCodeCreator.SetPrintAreaX(objPrinterCommonProperties.GetStnLineWidth(iStation));
                objBarCodeCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));

                // As it is necessary for HRI character setting information for barcode after line feed, it is saved in variable
                if (cHriPos != PrinterConst.PTR_BC_TEXT_NONE) {
                    // Set string width as size of size from number of character of barcode
                    objBarCodeCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * strPrintData.Length);
                    objBarCodeCreator.SetHRIFontSizeY(objPrinterCommonProperties.GetStnLineHeight(iStation));
                }
                else{
                    // Set as default in order to be invalid from font size (Only to carry out well)
                    objBarCodeCreator.SetHRIFontSizeX(0);
                    objBarCodeCreator.SetHRIFontSizeY(0);
                }
                //Convert barcode input data based on given barcode symbol
                byte[] bytesConvertedBarCodeData = m_objCommonPrinterService.ConvertBarCodeData(strPrintData, iCenterCode);
                // Acquire barcode command
                objBarCodeAttribute = objBarCodeCreator.CreateBarCodeCommand(iCenterCode, bytesConvertedBarCodeData, boolExistRotation);
                // Acquire command for barcode printing
                abPrintData = objBarCodeAttribute.GetCommand();
            }
            catch (IllegalParameterException) {
                // An error was returned from instance class
                if (bThrowException) {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED,
                                                      "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (PrintBarCodeException) {
                // An error was returned from instance class
                if (bThrowException) {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED,
                                                      "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_EXTENDED, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
                }
                return new byte[0];
            }

            // ***** The minimum size of the barcode is information of size about command output occurrence required. *****
            m_objPrintStruct.SetCharPrintedCount(objBarCodeAttribute.GetHeight(),
                                            objBarCodeAttribute.GetWidth(),
                                            m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                                            m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
                                            m_objPrinterSetting.GetLineSpacing());
            // Middle size of barcode (print target's vertical extent)
            m_objPrintStruct.SetBarCodePrintedCount(1);

            // If the barcode has no capability, add an empty space
            if (abPrintData.Length == 0) {			// After printing ESC | 4C
                // Initialized as the next row
                return new byte[0];
            }

            // <Caution>
            // It is necessary to be careful that rotation command changes setting of alignment.
            // You should keep the setting of position before or after.

            // Turn print direction when upside down print
            if (iRotation == PrinterConst.PTR_RP_ROTATE180) {
                // Rotate upside down
                objCommandData.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            // Give priority to a setting of horizontal alignment to print barcode
            if (m_iAlignment != -1) {
                if (m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
                {
                    objCommandData.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
                }
            }

            // Print barcode
            objCommandData.Append(abPrintData);

            // Restore print direction when upside down print
            if (iRotation == PrinterConst.PTR_RP_ROTATE180) {
                // Rotate upside down
                objCommandData.Append(m_objCommandCreator.GetCommandUpsideDown(false));
            }

            // Initialize alignment setting if position was specidied by center of different alignment within the command
            // It is not necessary to initialize it in the case of the slip station as a vertical format has already been specified by alignment
            iStation = m_objPrinterSetting.GetStation();
            if (iStation == PrinterConst.PTR_S_SLIP) {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // This repeats the station resolution, so the slip check here matches the one at the
            // start.
            if (iStation == PrinterConst.PTR_S_SLIP) {
                return new byte[0];
            }

            // Set LF of barcode print to enable
            m_bESC_LineFeed = true;
            m_iCursorPosition = 0;

            // Return value that was set the retrived data
            return objCommandData.GetBytes();	// Command output area
        }
        #endregion CreateBarCodeCommand()


        #region Check2ByteCharUnicode()
        /// <summary>
        /// <para> Confirm that a character is a 2byte character</para>
        /// <para> It will be handled carefully if it classifies more than 1 byte.</para>
        /// </summary>
        /// <param name="cCharacter">Characters to confirm</param>
        /// <param name="iKanjiSet">Kanji code table (Shift_JIS = 932, etc.)</param>
        /// <param name="iCurrentCharset">Currently specified code table (0-255)</param>
        /// <returns>If it is printed as 2byte character, it returns true</returns>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
            bool bCheckMultiByteText = false;

            // Kanji can not exist in other than set character
            if(iCurrentCharset != 997
             && iKanjiSet != iCurrentCharset)
            {
                return false;
            }

            switch(iKanjiSet)
            {
                case(932): // 2-byte character of Shift-JIS
                    try
                    {

                        // For Shift-JIS and Big-5, the character is double-width exactly when the
                        // code page encodes it in 2 bytes.
                        if(System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(new char[]{cCharacter}, 0 , 1, false) == 2)
                        {
                            bCheckMultiByteText = true;
                        }
                    }
                    catch(Exception){}
                    break;
                case(950): // 2-byte character of Big-5
                    try
                    {

                        if(System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(new char[]{cCharacter}, 0 , 1, false) == 2)
                        {
                            bCheckMultiByteText = true;
                        }
                    }
                    catch(Exception){}
                    break;
                // For GB the decision uses the width table and then the encoded length.
                case(936): // It is not possible to determine by getByte. As GBK may exist 1 byte
                    bCheckMultiByteText = CheckSimplifiedChineseMultiByte(cCharacter);
                    break;
            }
            return bCheckMultiByteText;
        }
        #endregion Check2ByteCharUnicode()

        #region CheckSimplifiedChineseMultiByte()
        /// <summary>
        /// <para> Confirm that a character is a 2byte character (Simplified Chinese only)</para>
        /// <para> Corresponds to a half-width character</para>
        /// </summary>
        /// <param name="cText">Characters to confirm</param>
        /// <returns>If it is printed as 2byte character, it returns true</returns>
        protected virtual bool CheckSimplifiedChineseMultiByte(char cText)
        {
            bool booleanMultiByteText = false;
            int nCharCount = 0;
            //Special yards
            if (cText == '\u01F9' || cText == '\u1E3F')
            {
                //Force it as 2 byte for special code in the case where it is a character at the character block of the European alphabet.
                booleanMultiByteText = true;
            }else{
               /* Get the characteristics of an input character from EAST_ASIAN_WIDTH_TABLE to evaluate a character */
                long nCodeCategory = EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[ cText, 1 ];
                //Filter the letter to 2-bytes of specific attribute
                if(2 < nCodeCategory && nCodeCategory < 6){
                    booleanMultiByteText = true;
                }else{
                    booleanMultiByteText = false;
                }

            }
            //After specify 2 byte, check the length of writing characters to double-check
            if(booleanMultiByteText){
                // Code page 54936 is used to confirm, or 20936 when the device's two-byte setting
                // is 8.
                int nCharacterSetOrg = 54936;
                //In NJE mode, check the size of the character in code page 20936
                if(m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8){
                    nCharacterSetOrg = 20936;
                }
                char[] organCharTemp = new char[1];
                organCharTemp[0] = cText;
                try
                {
                    nCharCount = System.Text.Encoding.GetEncoding(nCharacterSetOrg).GetEncoder().GetByteCount(organCharTemp, 0 , organCharTemp.Length, false);
                }
                catch(Exception){
                    nCharCount = 0;
                }

                // A character that encodes in one byte or less is single-byte, even if the table
                // marked it as wide.
                if(nCharCount <= 1){
                    booleanMultiByteText = false;
                }
            }
            return booleanMultiByteText;
        }
        #endregion CheckSimplifiedChineseMultiByte()
    }
}
