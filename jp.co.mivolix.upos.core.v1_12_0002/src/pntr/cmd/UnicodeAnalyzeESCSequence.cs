/*
 * Turns a print string that may hold embedded ESC| sequences into one byte command stream for a
 * printer that takes Unicode text, and builds the bar code command for an embedded bar code
 * attribute. CreatePrintCommand scans the string once and collects printable characters into a
 * pending run. That run is encoded as kanji or Unicode bytes whenever its type changes or a line
 * break, control character, escape sequence or registered character interrupts it, while the scan
 * tracks line width, strike-through data and print statistics. Check2ByteCharUnicode and its GB
 * helpers decide whether a character is double-byte in the chosen kanji code page, which sets the
 * run type and the character width. CreateBarCodeCommand reads the setting and properties fields
 * that CreatePrintCommand stores before its scan, and it sets m_bESC_LineFeed and
 * m_iCursorPosition, which the scan reads afterwards.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{

using System;
using System.Text;

using IllegalParameterException                 = jp.co.mivolix.uposcommon.IllegalParameterException;
using ByteArray                                 = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
using UnicodeByteArray                          = jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray;
using UnicodeCharacterControl                   = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnicodeCharacterControl;
using BarCodeCommandStruct                      = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct;
using BaseBarCodeCommandCreator                 = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BaseBarCodeCommandCreator;
using PrintBarCodeException                     = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PrintBarCodeException;
using PrinterCommonProperties                   = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties;
using BasePrinterSetting                        = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting;
using UnicodePrinterSetting                     = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.UnicodePrinterSetting;
using StatisticsPrintStruct                     = jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct;

//----------------------------------------------------------------------
// <summary>
// Parse the print character string, add escape sequence.
// </summary>
//----------------------------------------------------------------------
public class UnicodeAnalyzeESCSequence : CommonAnalyzeESCSequence
{

    //------------------------------------------------------------------
    // <summary>
    // The value of the definition information file name.
    // </summary>
    //------------------------------------------------------------------
    private string m_strDeviceInfoFileName = "";

    //------------------------------------------------------------------
    // <summary>
    // Class that controls unicode character.
    // </summary>
    //------------------------------------------------------------------
    protected UnicodeCharacterControl m_objUnicodeCharacterControl;

    //------------------------------------------------------------------
    // <summary>
    // UnicodeAnalyzeESCSequence class constructor.
    // </summary>
    //------------------------------------------------------------------
    public UnicodeAnalyzeESCSequence() {
    }

    //------------------------------------------------------------------
    // <summary>
    // Set information than defined file name. Name information than defined file is set.
    // </summary>
    // <param name = "strDeviceInfoFileName">Definition information file name.</param>
    //------------------------------------------------------------------
    public virtual void SetDeviceInfoFileName( string strDeviceInfoFileName ) {

        // The name is only read inside CreatePrintCommand, which hands it to the work buffer
        // through SetDeviceInfoName on every call, so a new value takes effect from the next call.
        m_strDeviceInfoFileName = strDeviceInfoFileName;
    }


    //------------------------------------------------------------------
    // <summary>
    // Set class that controls unicode character. Set class that controls unicode character.
    // </summary>
    // <param name = "objUnicodeCharacterControl">Class that controls unicode character.</param>
    //------------------------------------------------------------------
    public virtual void SetUnicodeCharacterControl( UnicodeCharacterControl objUnicodeCharacterControl ) {

        // When this stays null, CreatePrintCommand skips the registered-character branch and every
        // character goes through the ordinary printable or control paths.
        m_objUnicodeCharacterControl = objUnicodeCharacterControl;
    }

    //------------------------------------------------------------------
    // <summary>
    // Convert character string to command.
    // </summary>
    // <param name = "strData">Character data</param>
    // <param name = "objPrinterProperties">General printer property class.</param>
    // <param name = "objPrinterSetting">Printer setting class.</param>
    // <returns>Command</returns>
    // <exception cref="jp.co.mivolix.uposcommon.LoggingException">
    //      LoggingException
    // </exception>
    // <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
    //      IllegalParameterException
    // </exception>
    //------------------------------------------------------------------
	public override byte[] CreatePrintCommand( string strData, 
		PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting ) {

        // Stays empty on the early exits (empty data, no command creator); otherwise it is
        // replaced by the bytes of the work buffer at the end.
        byte[] abyCmds = new byte[0];
        // Stays 0 when no entry of the character set list is a Shift-JIS, GB2312 or BIG5 code
        // page; with 0, kanji mode is forced to 0 and Check2ByteCharUnicode returns false for
        // every character.
        int iKanjiSet = 0;
        bool bKanjiSetting = false;
        int[] aiPrintCharacterSetList = objPrinterProperties.GetCharacterSetList();

        // Only the first kanji code page in the list counts, because the loop stops as soon as
        // bKanjiSetting becomes true; for a list holding BIG5 and then Shift-JIS, iKanjiSet
        // becomes the BIG5 constant.
        for( int i = 0; i < aiPrintCharacterSetList.Length; i++ ) {

            switch( aiPrintCharacterSetList[i] ) {

                //Shift-JIS
                case CommonPrinterConst.SJP_CODEPAGE_DEF:

                //GB2312
                case CommonPrinterConst.SCP_CODEPAGE_SIM:

                //BIG5
                case CommonPrinterConst.STP_CODEPAGE_TRAD:

                    bKanjiSetting = true;

                    iKanjiSet = aiPrintCharacterSetList[i];

                    break;
            }

            if( bKanjiSetting ) {

                break;
            }
        }

        if( strData == null) {

            throw new IllegalParameterException( 1004, "strData" );
        }

        // Empty data still replaces the statistics struct with a fresh one for the station, so
        // counts from an earlier call are not reported again, and no bytes are produced.
        if( strData.Equals("") ) {

            m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
            return abyCmds;
        }

        if( objPrinterProperties == null ) {

            throw new IllegalParameterException( 1004, "objPrinterProperties");
        }

        if( objPrinterSetting == null ) {

            throw new IllegalParameterException( 1004, "objPrinterSetting" );
        }

        // Without a command creator the call returns no bytes even for non-empty data, and it does
        // so before any field below is changed.
        if (m_objCommandCreator == null) {

            return abyCmds;
        }

        // Stored in fields because the escape-sequence and bar code code reads the printer setting
        // and properties from here rather than from parameters.
        m_objPrinterSetting = objPrinterSetting;
        m_objPrinterCommonProperties = objPrinterProperties;

        // iMultibyteStart is -1 while no run is pending; otherwise it is the index in strTmp of
        // the first character not yet encoded. The "Previous" flag stays true until the first
        // printable character, so that character always settles the run type.
        int iMultibyteStart = -1;
        bool bMultibyteStartIsKanjiPrevious = true;
        bool bMultibyteStartIsKanji = false;
        // -1 means nothing has been produced yet; any line break or printed character moves it to
        // 0, and it is never set back to -1 in this method.
        m_iNeedFeed = -1;
        int iStation = objPrinterSetting.GetStation();

        // A new statistics struct is made per call, so counts only cover this string.
        m_objPrintStruct = new StatisticsPrintStruct( iStation );
        m_objPrintStruct.ResetCountData();

        // Character attributes start from their reset state on each call and are reset again after
        // the closing normal command.
        ResetCharacterAttribute();



        // A working copy is scanned because InsertLogo can replace it in the middle of the loop,
        // and iCount is recomputed when that happens.
        String strTmp = strData;

        int iCount = strTmp.Length;
        UnicodeByteArray objCmdWork = new UnicodeByteArray();

        // The code page of the extension font for this station and font index wins when the device
        // capability supports it and reports a value other than -1; otherwise the printer's
        // character set is used.
        if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct) {

            int iFlexibleCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());

            if (iFlexibleCodePage != -1) {
                objCmdWork.SetCodePage( iFlexibleCodePage);
            }
            else {
                objCmdWork.SetCodePage( objPrinterProperties.GetCharacterSet() );
            }
        }
        else {
            objCmdWork.SetCodePage( objPrinterProperties.GetCharacterSet() );
        }
        
        // The cast needs the setting to be a UnicodePrinterSetting, or an InvalidCastException is
        // thrown. Table, international character set and kanji mode start from the values written
        // back at the end of the previous call.
        objCmdWork.SetCharacterTable( ((UnicodePrinterSetting)m_objPrinterSetting).GetCharacterTableForUnicode() );
        objCmdWork.SetInternationalCharset( ((UnicodePrinterSetting)m_objPrinterSetting).GetInternationalCharForUnicode() );

        // Without a kanji code page in the list, kanji mode 0 is used whatever the setting holds.
        if (iKanjiSet == 0) {

            objCmdWork.SetKanjiMode(0);
        }
        else {

            objCmdWork.SetKanjiMode(((UnicodePrinterSetting)m_objPrinterSetting).GetKanjiModeForUnicode());
        }

        objCmdWork.SetDeviceInfoName(m_strDeviceInfoFileName);

        // The two-byte character capability goes to both the buffer and the strike-through helper
        // so both encode text the same way.
        objCmdWork.SetTwoByteCharacter( m_objDeviceCapabilityStruct.GetTwoByteCharacter() );

        m_objESCStrikeThrough.SetStrikeThroughSupported( m_objDeviceCapabilityStruct.GetStrikeThrough( iStation ) );

        // The strike-through helper gets the whole string and the same encoding parameters as the
        // buffer, so the text it replays over a line matches what was printed.
        m_objESCStrikeThrough.Initialize(strData, m_objDeviceCapabilityStruct.GetHeadType( iStation ),
                                              objCmdWork.GetCodePage(), objCmdWork.GetCharacterTable(),
                                              objCmdWork.GetInternationalCharset(), objCmdWork.GetKanjiMode(),
                                              iKanjiSet, m_objDeviceCapabilityStruct.GetTwoByteCharacter() );

        // Each line's strike-through data starts with the current attribute command; the same
        // seeding is repeated after every line end below.
        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

        String strAdditionalCommands = "";

        // Maximum width of one line for the station, compared with m_iWidthCursor to decide when
        // printable text wraps.
        int iLineWidth = objPrinterProperties.GetStnLineWidth( iStation );
		
        // Becomes true once a printable or registered character is seen.
        m_bFirstData = false;
        // Where the current line starts in objCmdWork; ESC a 0 goes there.
        int iLineStart = 0;

        // The index is also moved inside the loop: past a \r that follows a \n and past the length
        // of a parsed escape sequence.
        for( int i = 0; i < iCount; i++ ) {

            char wc = strTmp[i];

            if( wc == '\n' ) {

                // The pending run is encoded before the line break so that its text stays on the
                // line it belongs to.
                if (iMultibyteStart != -1) {

                    // When no alignment has been seen, left alignment (ESC a 0) is inserted at the
                    // start of this line.
                    if (m_balignmentcheck == false) {

                        byte[] align = { 0x1B, 0x61, 0x00 };
                        // iLineStart is the buffer length just after the last line break, so the
                        // inserted bytes go before this line's text and not at the current end.
                        objCmdWork.Insert(iLineStart, align);
                    }

                    // The run covers strTmp from iMultibyteStart up to the \n itself. Kanji runs
                    // are encoded with the kanji code page; other runs are encoded as Unicode.
                    strAdditionalCommands = ExtractStringData( strTmp, iMultibyteStart, i );

                    if (bMultibyteStartIsKanji == true) {

                        objCmdWork.Append_Kanji( strAdditionalCommands, iKanjiSet );
                    }
                    else {
                    
                        objCmdWork.Append_Unicode(strAdditionalCommands);
                    }

                    m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                    iMultibyteStart = -1;
                    // Cleared so the next line flushed at a \n or a wrap gets the default
                    // alignment again, unless the flag is true by then.
                    m_balignmentcheck = false;
                }

                // When strike-through is active, its command for the finished line is emitted and
                // then the attribute command is emitted again, so the next line starts with the
                // same attributes.
                if (m_objESCStrikeThrough.GetStrikeThroughEnable()) {

                    objCmdWork.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCmdWork.GetCharacterTable()));
                    objCmdWork.Append(GetAttributeCommand());
                }

                // The helper is emptied and seeded again for the next line; the same three steps
                // follow every line end in this method.
                m_objESCStrikeThrough.Initialize();
                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                // iLineStart moves just past this break, and both cursors restart at 0 for the new
                // line.
                objCmdWork.Append("\n");
                iLineStart = objCmdWork.Length();
                m_iWidthCursor = 0;
                m_iCursorPosition = 0;

                if (m_iNeedFeed == -1) {

                    m_iNeedFeed = 0;
                }

                // For "A\n\rB", the \r at index 2 is consumed here, so it cannot also act as a
                // carriage return; a second \r after it would be handled normally.
                if (i < iCount - 1 && strTmp[i + 1] == '\r') {

                    //Skip it only once.
                    i++;
                }
                
                // One line feed is counted per \n, whether or not a \r was skipped with it.
                m_objPrintStruct.SetLineFeedCount(1);
            }
            else {

                if( wc == '\r' ) {

                    // A carriage return ends the pending run the same way, but no default
                    // alignment is inserted on this path.
                    if (iMultibyteStart != -1) {

                        strAdditionalCommands = ExtractStringData(strTmp, iMultibyteStart, i);

                        if (bMultibyteStartIsKanji == true) {

                            objCmdWork.Append_Kanji(strAdditionalCommands, iKanjiSet);
                        }
                        else {

                            objCmdWork.Append_Unicode(strAdditionalCommands);
                        }

                        m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                        iMultibyteStart = -1;
                    }

                    // A \r only breaks the line when the line already has characters and the next
                    // character is not \n. For "AB\rCD" it acts as a line break; for "AB\r\n" it
                    // does nothing here and the \n ends the line.
                    if( m_iCursorPosition != 0 && 
                        ! ( (i < iCount - 1) && (strTmp[i + 1] == '\n') ) ) {

                        if (m_objESCStrikeThrough.GetStrikeThroughEnable()) {

                            objCmdWork.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCmdWork.GetCharacterTable()));
                            objCmdWork.Append(GetAttributeCommand());
                        }

                        m_objESCStrikeThrough.Initialize();
                        m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                        m_iWidthCursor = 0;

                        // Both branches append a line break and move iLineStart; only the branch
                        // for stations without carriage-return support counts a line feed in the
                        // statistics.
                        if( m_abCanCR[iStation] ) {

                            objCmdWork.Append("\n");
                            iLineStart = objCmdWork.Length();

                            if (m_iNeedFeed == -1) {

                                m_iNeedFeed = 0;
                            }
                        }
                        else {

                            objCmdWork.Append("\n");
                            iLineStart = objCmdWork.Length();
                            m_objPrintStruct.SetLineFeedCount(1);

                            if (m_iNeedFeed == -1) {

                                m_iNeedFeed = 0;
                            }
                        }
                        m_iCursorPosition = 0;
                    }
                }
                else if (wc == 0x1B && i != iCount - 1 && strTmp[i + 1] == '|') {

                    // An ESC followed by '|' that is not the last character starts an embedded
                    // sequence; the pending run is encoded first so the sequence's bytes follow
                    // its text.
                    if (iMultibyteStart != -1) {

                        strAdditionalCommands = ExtractStringData(strTmp, iMultibyteStart, i);

                        if (bMultibyteStartIsKanji == true) {

                            objCmdWork.Append_Kanji(strAdditionalCommands, iKanjiSet);
                        }
                        else {

                            objCmdWork.Append_Unicode(strAdditionalCommands);
                        }

                        m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                        iMultibyteStart = -1;
                    }

                    // A one-element array serves as an out value: CheckESC stores a count in it,
                    // which is added to i, and the loop's own increment then moves one further.
                    int[] aiEscIndex = { 0 };

                    // Any exception from CheckESC or the appends is dropped: no bytes of the
                    // sequence are kept, and i still advances by whatever aiEscIndex holds at that
                    // point.
                    try {

                        // Cleared before the call so that a true value afterwards means this
                        // sequence ended the line, as CreateBarCodeCommand does when it returns a
                        // command.
                        m_bESC_LineFeed = false;

                        // Parsing starts at i + 2, just after the ESC and '|' characters.
                        byte[] abycmds = CheckESC( strTmp, i + 2 , aiEscIndex , false);

                        // When the sequence ended the line, the strike-through for the text before
                        // it is emitted before the sequence's own bytes, and width tracking
                        // restarts.
                        if (m_bESC_LineFeed) {

                            if (m_objESCStrikeThrough.GetStrikeThroughEnable()) {

                                objCmdWork.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCmdWork.GetCharacterTable()));
                                objCmdWork.Append(GetAttributeCommand());
                            }

                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            m_iWidthCursor = 0;
                        }

                        objCmdWork.Append(abycmds);

                        // Sequences that do not end the line are added to the strike-through data
                        // so they are replayed with the line's text.
                        if (!m_bESC_LineFeed) {

                            m_objESCStrikeThrough.AddStrikeThroughData( abycmds );

                        }
                    }
                    catch {
                    }


                    //Correspondence of Japanese compatible version and Unicode compatible version.
                    if (aiEscIndex[0] > 1) {

                        // The flag is only raised when the stored count is greater than 1.
                        m_objPrinterSetting.SetIncludeEscSequence( 1 );
                    }

                    // For example, with i at 10 and a stored count of 4, i becomes 14 and the scan
                    // goes on at 15.
                    i += aiEscIndex[0];

                    if( m_iLogoType != 0 ) {

                        // The logo text is inserted into strTmp right after the sequence, and
                        // iCount is refreshed, so the loop goes on to scan the inserted text.
                        strTmp = InsertLogo( strTmp, (i + 1), m_iLogoType );
                        iCount = strTmp.Length;
                    }
                }
                else if( m_objUnicodeCharacterControl != null && 
                          m_objUnicodeCharacterControl.IsRegistered( wc ) ) {

                    // A registered character bypasses code-page encoding: the pending run is
                    // encoded first, then the character control supplies the bytes for this one
                    // character.
                    if( iMultibyteStart != -1 ) {

                        strAdditionalCommands = ExtractStringData( strTmp, iMultibyteStart, i );

                        if( bMultibyteStartIsKanji == true ) {

                            objCmdWork.Append_Kanji( strAdditionalCommands, iKanjiSet );
                        }
                        else {

                            objCmdWork.Append_Unicode( strAdditionalCommands );
                        }

                        m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                        iMultibyteStart = -1;
                    }

                    //Correspond to Unicode of the main body.
                    int iCurrentCharset  = objCmdWork.GetISetInfo();
                    int iCurrentCharTbl  = objCmdWork.GetTableInfo();
                    int iCurrentKanjiMod = objCmdWork.GetKanjiMode();

                    byte[] abyData2 = new byte[0];

                    // A character set or table of 65535 is passed to GetCommand as 0.
                    if( iCurrentCharset == 65535 ) {
                        iCurrentCharset = 0;
                    }
                    if( iCurrentCharTbl == 65535 ) {
                        iCurrentCharTbl = 0;
                    }
                    // A kanji mode of -1 becomes 2 when a kanji code page was found in the list,
                    // and 0 otherwise.
                    if( iCurrentKanjiMod == -1 ) {

                        if( iKanjiSet != 0 ) {

                            //when setting it was Kanji.
                            iCurrentKanjiMod = 2;

                        }
                        else {

                            //when setting it was not Kanji.
                            iCurrentKanjiMod = 0;
                        }
                    }
                    abyData2 = m_objUnicodeCharacterControl.GetCommand( wc, iCurrentCharset, iCurrentCharTbl, iCurrentKanjiMod );

                    m_bFirstData = true;

                    if( m_iNeedFeed == -1 ) {

                        m_iNeedFeed = 0;
                    }

                    // A registered character always counts as one printed character and one cursor
                    // step.
                    m_iCursorPosition ++;

                    m_objPrintStruct.SetCharPrintedCount( 1 );

                    // The width added per character is the current width times the first font size
                    // entry; for example, a width of 12 and a font size of 2 add 24.
                    int iFontSizeW    = m_aiFontSize[0];
                    int iMultiByteFontSize = objPrinterSetting.GetCurrentCharWidth();

                    // IsWordChar picks the two-byte width and sets the run type used by the
                    // strike-through data, even when no run is pending.
                    if( m_objUnicodeCharacterControl.IsWordChar( wc ) == false ) {

                        bMultibyteStartIsKanji = false;
                    }
                    else {

                        bMultibyteStartIsKanji = true;
                        iMultiByteFontSize = objPrinterSetting.GetCurrent2ByteCharWidth();
                    }

                    // Wrapping is only tracked while strike-through processing is enabled;
                    // otherwise m_iWidthCursor is left unchanged here.
                    if( m_objESCStrikeThrough.GetStrikeThroughProcessingEnable() ) {

                        // check over marginal value
                        if( m_iWidthCursor + iMultiByteFontSize * iFontSizeW > iLineWidth ) {

                            if (iMultibyteStart != -1) {

                                if (m_balignmentcheck == false) {

                                    byte[] align = { 0x1B, 0x61, 0x00 };
                                    objCmdWork.Insert(iLineStart, align);
                                }

                                strAdditionalCommands = ExtractStringData(strTmp, iMultibyteStart, i);
                                if (bMultibyteStartIsKanji == true) {

                                    objCmdWork.Append_Kanji(strAdditionalCommands, iKanjiSet);
                                }
                                else {

                                    objCmdWork.Append_Unicode(strAdditionalCommands);
                                }

                                m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);

                                iMultibyteStart = -1;

                                m_balignmentcheck = false;
                            }

                            // A wrap closes the line the same way as an explicit \n, including the
                            // strike-through replay, but it does not count a line feed in the
                            // statistics.
                            if (m_objESCStrikeThrough.GetStrikeThroughEnable()) {

                                objCmdWork.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCmdWork.GetCharacterTable()));
                                objCmdWork.Append(GetAttributeCommand());
                            }

                            m_objESCStrikeThrough.Initialize();
                            m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                            objCmdWork.Append("\n");
                            iLineStart = objCmdWork.Length();
                            m_iCursorPosition = 0;

                            if (m_iNeedFeed == -1) {

                                m_iNeedFeed = 0;
                            }

                            m_iWidthCursor = 0;
                        }
                        m_iWidthCursor += iMultiByteFontSize * iFontSizeW;
                    }

                    objCmdWork.Append( abyData2 );
                    // A space with the character's run type stands in for the registered character
                    // in the strike-through data, since its own bytes are not text.
                    m_objESCStrikeThrough.AddStrikeThroughData( ' ' , bMultibyteStartIsKanji);
                }
                else {

                    // Characters above 0x1F are printable and join a run; ESC without a following
                    // '|' and other control characters go to the else branch further down.
                    if( wc > 0x1F ) {

                        m_bFirstData = true;

                        if( m_iNeedFeed == -1 ) {

                            m_iNeedFeed = 0;
                        }

                        m_iCursorPosition ++;

                        // Space and most characters outside '!'..'~' are not counted here;
                        // double-byte characters and characters above 0x7F are counted in the
                        // branches below. In "A é", 'A' and 'é' are counted but the space is not.
                        if( wc >= '!' && wc <= '~' ) {

                            m_objPrintStruct.SetCharPrintedCount( 1 );
                        }

                        int iFontSizeW    = m_aiFontSize[0];
                        int iMultiByteFontSize = objPrinterSetting.GetCurrentCharWidth();

                        // The answer is always false while iKanjiSet is 0, so without a kanji code
                        // page every printable character takes the single-byte path.
                        if (Check2ByteCharUnicode(wc, iKanjiSet, objPrinterProperties.GetCharacterSet())) {

                            // The run is only split and switched to kanji when the station's kanji
                            // flag is set; when it is not set, the run type stays as it was and
                            // the character joins the current run.
                            if(bMultibyteStartIsKanji == false || bMultibyteStartIsKanjiPrevious == true) {

                                if( m_abKanji[iStation] ) {

                                    if( iMultibyteStart != -1 ) {

                                        strAdditionalCommands = ExtractStringData( strTmp, iMultibyteStart, i );

                                        if( bMultibyteStartIsKanji == true ) {

                                            objCmdWork.Append_Kanji( strAdditionalCommands, iKanjiSet );
                                        }
                                        else {

                                            objCmdWork.Append_Unicode( strAdditionalCommands );
                                        }

                                        m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                                        
                                        iMultibyteStart = -1;
                                    }

                                    bMultibyteStartIsKanji = true;
                                }
                            }

                            // The two-byte width is used for a double-byte character even when the
                            // run type was not switched.
                            iMultiByteFontSize = objPrinterSetting.GetCurrent2ByteCharWidth();

                            m_objPrintStruct.SetCharPrintedCount( 1 );

                        }
                        else {

                            // The same switch in the other direction: a single-byte character ends
                            // a pending kanji run, again only when the station's kanji flag is
                            // set.
                            if (bMultibyteStartIsKanji == true || bMultibyteStartIsKanjiPrevious == true) {

                                if( m_abKanji[iStation] ) {

                                    if( iMultibyteStart != -1 ) {

                                        strAdditionalCommands = ExtractStringData( strTmp, iMultibyteStart, i );

                                        if( bMultibyteStartIsKanji == true ) {

                                            objCmdWork.Append_Kanji( strAdditionalCommands, iKanjiSet );
                                        }
                                        else {

                                            objCmdWork.Append_Unicode( strAdditionalCommands );
                                        }

                                        m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                                        iMultibyteStart = -1;
                                    }

                                    bMultibyteStartIsKanji = false;
                                }
                            }
                            if( wc > 0x7F ) {

                                m_objPrintStruct.SetCharPrintedCount( 1 );
                            }
                        }

                        // From here on, a run is only split when its type really changes.
                        bMultibyteStartIsKanjiPrevious = false;

                        if( m_objESCStrikeThrough.GetStrikeThroughProcessingEnable() ) {

                            // check over marginal value
                            if( m_iWidthCursor + iMultiByteFontSize * iFontSizeW > iLineWidth ) 
                            {

                                // A run pending at a wrap is encoded and, when needed, preceded by
                                // the default alignment before the break, so the character that
                                // caused the wrap starts the next line.
                                if (iMultibyteStart != -1) {

                                    if (m_balignmentcheck == false) {

                                        byte[] align = { 0x1B, 0x61, 0x00 };
                                        objCmdWork.Insert(iLineStart, align);
                                    }

                                    strAdditionalCommands = ExtractStringData(strTmp, iMultibyteStart, i);
                                    if (bMultibyteStartIsKanji == true) {

                                        objCmdWork.Append_Kanji(strAdditionalCommands, iKanjiSet);
                                    }
                                    else {

                                        objCmdWork.Append_Unicode(strAdditionalCommands);
                                    }

                                    m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);

                                    iMultibyteStart = -1;

                                    m_balignmentcheck = false;
                                }

                                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                                {

                                    objCmdWork.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCmdWork.GetCharacterTable()));
                                    objCmdWork.Append(GetAttributeCommand());
                                }

                                m_objESCStrikeThrough.Initialize();
                                m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

                                objCmdWork.Append("\n");
                                iLineStart = objCmdWork.Length();
                                m_iCursorPosition = 0;

                                if (m_iNeedFeed == -1) {

                                    m_iNeedFeed = 0;
                                }

                                m_iWidthCursor = 0;
                            }
                            m_iWidthCursor += iMultiByteFontSize * iFontSizeW;
                        }

                        // The character itself is not encoded yet; it stays in the pending run
                        // until a later flush encodes the text from iMultibyteStart on.
                        if (iMultibyteStart == -1) {
                            iMultibyteStart = i;
                        }
                    }
                    else {

                        // A control character ends the pending run and is appended as a raw
                        // character rather than being encoded with the run.
                        if( iMultibyteStart != -1 ) {

                            strAdditionalCommands = ExtractStringData(strTmp, iMultibyteStart, i);

                            if (bMultibyteStartIsKanji == true) {

                                objCmdWork.Append_Kanji(strAdditionalCommands, iKanjiSet);
                            }
                            else {

                                objCmdWork.Append_Unicode(strAdditionalCommands);
                            }

                            m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
                            iMultibyteStart = -1;
                        }

                        objCmdWork.Append( wc );
                    }
                }
            }
        }

        // Text still pending at the end is encoded, and the line's strike-through is emitted,
        // without an attribute command or a default alignment after it.
        if( iMultibyteStart != -1 ) {

            strAdditionalCommands = ExtractStringData(strTmp, iMultibyteStart, strTmp.Length);

            if (bMultibyteStartIsKanji == true) {

                objCmdWork.Append_Kanji( strAdditionalCommands, iKanjiSet );
            }
            else {

                objCmdWork.Append_Unicode(strAdditionalCommands);
            }

            m_objESCStrikeThrough.AddStrikeThroughData(strAdditionalCommands, bMultibyteStartIsKanji);
         
            if (m_objESCStrikeThrough.GetStrikeThroughEnable()) {

                objCmdWork.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCmdWork.GetCharacterTable()));
            }

            iMultibyteStart = -1;
        }

        // The closing normal command and the attribute reset keep the next call from inheriting
        // attributes set in this string.
        objCmdWork.Append( CreateNormalCommand() );
        ResetCharacterAttribute();

        // SetBuffer records whether the last line was left unterminated: false after a line break
        // or a wrap, true when characters follow the last break.
        if(m_iCursorPosition == 0) {

            m_objPrinterSetting.SetBuffer(false);
        }
        else {

            m_objPrinterSetting.SetBuffer(true);
        }

        abyCmds  = objCmdWork.GetBytes();

        //Restore character set information.
        objPrinterSetting.SetCharacterTableForUnicode( objCmdWork.GetCharacterTable() );
        objPrinterSetting.SetInternationalCharForUnicode( objCmdWork.GetInternationalCharset() );
        objPrinterSetting.SetKanjiModeForUnicode( objCmdWork.GetKanjiMode() );

	    return abyCmds;
    }

    //------------------------------------------------------------------
    // <summary>
    // Barcode command. Create a command to print a bar code.
    // </summary>
    // <param name = "iNumber">Specifies the item position.</param>
    // <param name = "strAttribute">Embedded property.</param>
    // <param name = "bThrowException">Specify whether or not to throw an exception.</param>
    // <returns>Command</returns>
    // <exception cref="PrinterCommandException">
    //      PrinterCommandException
    //      ErrorCode=111:BC is not supported.
    //      ErrorCode=106:Embedded attribute is invalid. It does not match the attribute specification.
    //      ErrorCode=-1:CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180
    //      ErrorCode=-1:CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90
    //      ErrorCode=-1:CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand
    // </exception>
    //------------------------------------------------------------------
	protected override byte[] CreateBarCodeCommand( int iNumber, string strAttribute, bool bThrowException ) {

        // Station 1 is replaced by the slip selection, and that value is used for every capability
        // and property lookup below.
        int iStation = m_objPrinterSetting.GetStation();
        if (iStation == 1)
        {
            iStation = m_objPrinterSetting.GetSlipSelection();
        }

        //It checks whether the bar code can be printed.
        bool boCapstnbarcode = m_objPrinterCommonProperties.GetCapStnBarCode(iStation);
        // Every rejection in this method either throws a PrinterCommandException or returns an
        // empty array, depending on bThrowException.
        if (false == boCapstnbarcode)
        {
            if (bThrowException ) {

                throw new PrinterCommandException(111, "BC is not supported.");
            }

            return new byte[0];
        }

        //Attribute name is set. 
	    String CHAR_START            = "s";
	    String CHAR_HEIGHT           = "h";
	    String CHAR_WIDTH            = "w";
	    String CHAR_ALIGN            = "a";
	    String CHAR_TEXT             = "t";
	    String CHAR_DATA             = "d";
	    String CHAR_END              = "e";

        int[] aiIndex = { 0 };
        aiIndex[0] = 0;

        // The attribute must start with 's' and end with 'e'; anything else is rejected with 106
        // before any field is parsed.
        if( ! ( strAttribute.StartsWith( CHAR_START ) && strAttribute.EndsWith( CHAR_END ) ) ) {

            if (bThrowException ) {

                throw new PrinterCommandException(106,
                    "Embedded attribute is invalid. It does not match the attribute specification.");
            }

            return new byte[0];
        }

        // Each call reads the value between two marker letters and moves aiIndex[0] forward by
        // ref, so the calls must stay in this order and iIndexOfD takes the final position.
        int iBarCodeKind    = ParseBarCodeAttribute( strAttribute, CHAR_START,  CHAR_HEIGHT, ref aiIndex[0] );
        int iHeight         = ParseBarCodeAttribute( strAttribute, CHAR_HEIGHT, CHAR_WIDTH,  ref aiIndex[0] );
        int iWidth          = ParseBarCodeAttribute( strAttribute, CHAR_WIDTH,  CHAR_ALIGN,  ref aiIndex[0] );
        int iHriAlign       = ParseBarCodeAttribute( strAttribute, CHAR_ALIGN,  CHAR_TEXT,   ref aiIndex[0] );
        int iHriPosition    = ParseBarCodeAttribute( strAttribute, CHAR_TEXT,   CHAR_DATA,   ref aiIndex[0] );
        int iIndexOfD       = aiIndex[0];

        int iIndexOfS       = 0;
        int iIndexOfE       = strAttribute.Length - 1;

        //The next character data is acquired.
        if( iBarCodeKind < 0 || iHeight <= 0 || iWidth <= 0
            || iIndexOfD < 0 || iIndexOfS < 0 || iIndexOfE < 0 || iIndexOfD > iIndexOfE ) {

            if (bThrowException) {
                throw new PrinterCommandException(106,
                    "Embedded attribute is invalid. It does not match the attribute specification.");
            }
            return new byte[0];
        }

        // If the parse leaves the position at the 'd', then for "s1h50w2a0t0dABCe" that is 11 and
        // iIndexOfE is 15, so Substring(12, 3) gives "ABC".
        String strPrintData = strAttribute.Substring( iIndexOfD + 1, iIndexOfE - ( iIndexOfD + 1 ) );

        //Rotating print setting.
        int iRotation = m_objPrinterSetting.GetRotationMode();
        int[] piBarCodeRotationSet = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);

        // Rotations 257 and 258 are only allowed when the station's bar code rotation list holds
        // the exact value; otherwise the error reports Rotate90.
        if( iRotation == 258 || iRotation == 257 ) {

            //When an invalid value is specified, it moves.

            bool isFindValue = false;

            for (int i = 0; i < piBarCodeRotationSet.Length; i++) {
                if (piBarCodeRotationSet[i] == iRotation) {
                    isFindValue = true;
                    break;
                }
            }
            
            if (isFindValue == false) {
                if (bThrowException) {
                    throw new PrinterCommandException(-1,
                        "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
                }
                return new byte[0];
            }
        }

        // Rotation 259 gets the same check against the list, and the error reports Rotate180.
        if( iRotation == 259 ) {

            //When an invalid value is specified, it moves.
            bool isFindValue = false;

            for (int i = 0; i < piBarCodeRotationSet.Length; i++) {
                if (piBarCodeRotationSet[i] == iRotation) {
                    isFindValue = true;
                    break;
                }
            }

            if (isFindValue == false) {
                if (bThrowException) {

                    throw new PrinterCommandException(-1,
                        "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
                }

                return new byte[0];
            }
        }

        // Station 4 is rejected as not supported even when the capability check above passed.
        if( iStation == 4 ) {

            if( bThrowException ) {

                throw new PrinterCommandException(111, 
                    "BC is not supported.");
            }

            return new byte[0];
        }

        ByteArray objCmdWork = new ByteArray();

        // When it prints in the way except the character after this.
        if( m_iCursorPosition != 0 ) {

            objCmdWork.Append( "\n" );
        }

        // Change the escape sequence according to rotation.
        //It is horizontal printing if the rotation is left 90 degree or right 180 degree to print in.
        bool bHorizon = false;

        if( iRotation != 1 ) {

            bHorizon = true;
        }

        byte[] abyWork = new byte[0];

        BaseBarCodeCommandCreator         objBarCreate = null;
        BarCodeCommandStruct              objBarStruct = null;

        try {

            // The symbology is set on the service before the creator instance is made, and
            // ConvertBarCodeData below is given the same kind.
            m_objCommonPrinterService.SetBarCodeSymbology( iBarCodeKind );

            objBarCreate = m_objCommonPrinterService.CreateBarCodeInstance( iStation, iHriAlign, iHeight, iHriPosition, iWidth, iRotation );

            PrinterCommonProperties commonProp = m_objPrinterCommonProperties;
            objBarCreate.SetPrintDpiX( m_objDeviceCapabilityStruct.GetPrintDpiX( iStation ) );
            objBarCreate.SetPrintDpiY( m_objDeviceCapabilityStruct.GetPrintDpiY( iStation ) );
            objBarCreate.SetPrintAreaX( commonProp.GetStnLineWidth( iStation ) );
            objBarCreate.SetPrintAreaY( m_objDeviceCapabilityStruct.GetMaxPageHeight( iStation ) );
            // The HRI area is sized as the default character width times the data length, for
            // example 12 × 3 = 36 for "ABC", and as the line height; a text position of -11 sets
            // both to 0.
            if( iHriPosition != -11 ) {

                objBarCreate.SetHRIFontSizeX( m_objDeviceCapabilityStruct.GetDefaultCharWidth( iStation ) * strPrintData.Length );
                objBarCreate.SetHRIFontSizeY( commonProp.GetStnLineHeight( iStation ) );
            }
            else {

                //As for the character string not printed, it is 0 in ready and the other parties.
                objBarCreate.SetHRIFontSizeX( 0 );
                objBarCreate.SetHRIFontSizeY( 0 );
            }

            //Code data is assumed depending on the specification.
            byte[] abyData = m_objCommonPrinterService.ConvertBarCodeData( strPrintData, iBarCodeKind );

            //The datum is changed to the barcode command.
            objBarStruct = objBarCreate.CreateBarCodeCommand( iBarCodeKind, abyData, bHorizon );

            abyWork = objBarStruct.GetCommand();
        }
        catch (IllegalParameterException) {

            if( bThrowException ) {

                throw new PrinterCommandException(106,
                    "Embedded attribute is invalid. It does not match the attribute specification.");
            }
            return new byte[0];

        }
        catch (PrintBarCodeException) {

            if( bThrowException ) {

                throw new PrinterCommandException(106,
                    "Embedded attribute is invalid. It does not match the attribute specification.");
            }
            return new byte[0];
        }
        catch( System.Exception ) {

            if( bThrowException ) {

                throw new PrinterCommandException(-1,
                    "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand" );
            }
            return new byte[0];
        }

        // Statistics are updated before the empty-command check, so a bar code whose command comes
        // back empty is still counted.
        m_objPrintStruct.SetCharPrintedCount(
            objBarStruct.GetHeight(), objBarStruct.GetWidth(),
            m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
            m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
            m_objPrinterSetting.GetLineSpacing());

        m_objPrintStruct.SetBarCodePrintedCount( 1 );

        // An empty bar code command returns nothing, which also drops the line break prepared
        // above and leaves m_bESC_LineFeed and the cursor unchanged.
        if( abyWork.Length == 0 ) {

            return new byte[0];
        }

        //Normal is inverted if the rotation is right 180 degree.
        if( iRotation == 259 ) {

            // For rotation 259 the bar code is put between upside-down on and off commands, so
            // text after it prints the normal way.
            objCmdWork.Append( m_objCommandCreator.GetCommandUpsideDown( false ) );
        }

        //Alignment is reset when an alignment has been set.
        if( m_iAlignment != -1 ) {

            // An alignment set earlier is reset before the bar code, but only when the station
            // supports alignment.
            if( m_objDeviceCapabilityStruct.GetCapAlignment( iStation ) ) {

                objCmdWork.Append( m_objCommandCreator.GetCommandAlignment( -1, iStation ) );
            }
        }

        objCmdWork.Append( abyWork );

        if( iRotation == 259 ) {

            objCmdWork.Append( m_objCommandCreator.GetCommandUpsideDown( true ) );
        }

        // The station is read again with the same slip mapping, and station 4 returns no bytes.
        iStation = m_objPrinterSetting.GetStation();
        if (iStation == 1)
        {
            iStation = m_objPrinterSetting.GetSlipSelection();
        }
        if( iStation == 4 ) {

            return new byte[0];
        }

        // Marks the line as ended so the scan emits the pending strike-through and restarts width
        // tracking; the cursor at 0 means the next text starts a fresh line.
        m_bESC_LineFeed = true;
        m_iCursorPosition = 0;
        return objCmdWork.GetBytes();

    }

    //------------------------------------------------------------------
    // <summary>
    // The internal method to judge character of 2 byte character corresponding to Unicode.
    // </summary>
    // <param name = "cCharacter">It is character of judgment object.</param>
    // <param name = "iKanjiSet">The kanji set that was set with SetKanjiMode().</param>
    // <param name = "iCurrentCharset">Current character set.(It is specified with language object.)</param>
    // <returns> true : It is correspondence of 2 byte character set
    //             false: It does not correspond to 2 byte character set</returns>
    //------------------------------------------------------------------
    protected virtual bool Check2ByteCharUnicode( char cCharacter, int iKanjiSet, int iCurrentCharset ) {

        // Unless the current character set is 997, it must equal the kanji code page, so a
        // character set 1252 with a Shift-JIS kanji set always gives false.
        if (iCurrentCharset != 997) {

            if (iKanjiSet != iCurrentCharset) {

                return false;
            }
        }

        bool bStatus = false;

        Encoding areaConvertShift = null;

        Encoder encoder = null;
        int iConvertCount = 0;

        // The character is encoded alone and its byte count decides; any exception from the
        // encoding lookup or the count leaves bStatus false.
        switch (iKanjiSet) {

            //Shift-JIS
            case CommonPrinterConst.SJP_CODEPAGE_DEF:

                try {

                    char[] chrs = { cCharacter };

                    areaConvertShift = Encoding.GetEncoding(iKanjiSet);
                    encoder = areaConvertShift.GetEncoder();
                    iConvertCount = encoder.GetByteCount(chrs, 0, chrs.Length, false);

                    // Only an exact count of 2 counts as double-byte, so a one-byte ASCII letter
                    // gives false.
                    if (iConvertCount == 2) {
                        bStatus = true;
                    }
                }
                catch (Exception) {
                }
                break;

            //BIG5
            case CommonPrinterConst.STP_CODEPAGE_TRAD:

                try {

                    char[] chrs = { cCharacter };

                    areaConvertShift = Encoding.GetEncoding(iKanjiSet);
                    encoder = areaConvertShift.GetEncoder();
                    iConvertCount = encoder.GetByteCount(chrs, 0, chrs.Length, false);

                    if (iConvertCount == 2) {
                        bStatus = true;
                    }
                }
                catch (Exception) {
                }
                break;

            //GB2312(GB18030)  ->  Judgment processing for each 2 bytes character and a 4 bytes character
            case CommonPrinterConst.SCP_CODEPAGE_SIM:

                try {

                    char[] chrs = { cCharacter };

                    // The GB path uses GB18030 unless the device's two-byte character value is 8,
                    // and then it uses GB2312; Check2ByteChar and Check4ByteChar use the same
                    // test.
                    int iTwoByteCharacter = 54936; //GB18030
                    if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8) {

                        iTwoByteCharacter = 20936; //GB2312
                    }
                    areaConvertShift = Encoding.GetEncoding(iTwoByteCharacter);

                    encoder = areaConvertShift.GetEncoder();
                    iConvertCount = encoder.GetByteCount(chrs, 0, chrs.Length, false);
                    // The bytes are needed because the GB checks look at the encoded bytes and not
                    // only at the count.
                    byte[] bytes = new byte[iConvertCount];
                    encoder.GetBytes(chrs, 0, chrs.Length, bytes, 0, false);

                    // Two bytes go to the two-byte range check and four bytes to the four-byte
                    // range check; any other count, such as 1 for ASCII, gives false.
                    if (iConvertCount == 2) {

                        bStatus = Check2ByteChar(chrs[0], bytes);
                    }
                    else if (iConvertCount == 4) {

                        bStatus = Check4ByteChar(chrs[0], bytes);
                    }
                    else {
                        bStatus = false;
                    }

                }
                catch (Exception) {
                }
                break;

            default:

                break;
        }    //end of switch

        return bStatus;
    }

    //------------------------------------------------------------------
    // <summary>
    // Check process whether being a single byte code which corresponds to GB18030 for 2 bytes character.
    // </summary>
    // <param name="cText"> It is character of judgment object.</param>
    // <param name="abyText"> Byte sequence coded to GB2312(GB18030)</param>
    //------------------------------------------------------------------
    protected virtual bool Check2ByteChar(char cText, byte[] abyText) {

        // Picks the GB2312 or GB18030 range check with the same device value the encoder choice
        // used.
        if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8) {

            return Check2ByteCharGB2312(cText, abyText);
        }
        return Check2ByteCharForGB18030(cText, abyText);
    }

    //------------------------------------------------------------------
    // <summary>
    // It is the internal method to judge the character of 4 byte character corresponding to Unicode.
    // </summary>
    // <param name="cText"> It is character of judgment object.</param>
    // <param name="abyText"> The byte sequence encoded with GB2312(GB18030)</param>
    //------------------------------------------------------------------
    protected virtual bool Check4ByteChar(char cText, byte[] abyText) {

        // Four-byte sequences are never accepted when the device value is 8; otherwise the GB18030
        // four-byte ranges decide.
        if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8) {

            return false;
        }
        return Check4ByteCharForGB18030(cText, abyText);
    }

    //------------------------------------------------------------------
    // <summary>
    // It is the internal method which judges whether it is 2 bytes code character coding.
    // </summary>
    // <param name = "cText">Character.</param>
    // <param name = "abyText">Character string byte array.</param>
    // <returns>
    // true : Character.
    // false: Not Character.
    // </returns>
    //------------------------------------------------------------------
    protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText) {

        // The first byte must lie from 0xA1 up to 0xF7, and the second from 0xA1 up to 0xFE; then
        // fixed ranges are excluded for some first bytes. For example, 0xB0 0xA1 passes every test
        // and gives true.
        if ((abyText[0] & 0xFF) < 0xa1) {

            return false;
        }
        if ((abyText[0] & 0xFF) >= 0xf8) {

            return false;
        }
        // The two tests together reject 0xA0 and below and 0xFF as the second byte.
        if ((abyText[1] & 0xFF) < 0xa0) {

            return false;
        }
        if ((abyText[1] & 0xFF) == 0xa0 || (abyText[1] & 0xFF) == 0xff) {

            return false;
        }

        // With first byte 0xA2, second bytes from 0xA0 to 0xB0, 0xE3, 0xE4, 0xEF, 0xF0 and 0xFD
        // upward are rejected, so 0xA2 0xA5 gives false.
        if ((abyText[0] & 0xFF) == 0xa2) {

            if ((abyText[1] & 0xFF) >= 0xa0 && (abyText[1] & 0xFF) <= 0xb0) {

                return false;
            }
            if ((abyText[1] & 0xFF) == 0xe3 || (abyText[1] & 0xFF) == 0xe4) {

                return false;
            }
            if ((abyText[1] & 0xFF) == 0xef || (abyText[1] & 0xFF) == 0xf0) {

                return false;
            }
            if ((abyText[1] & 0xFF) >= 0xfd) {

                return false;
            }
        }
        if ((abyText[0] & 0xFF) == 0xa4 && (abyText[1] & 0xFF) >= 0xf4) {

            return false;
        }
        if ((abyText[0] & 0xFF) == 0xa5 && (abyText[1] & 0xFF) >= 0xf7) {

            return false;
        }
        if ((abyText[0] & 0xFF) == 0xa6) {

            if ((abyText[1] & 0xFF) >= 0xb9 && (abyText[1] & 0xFF) <= 0xc0) {

                return false;
            }
            if ((abyText[1] & 0xFF) >= 0xd9) {

                return false;
            }
        }
        if ((abyText[0] & 0xFF) == 0xa7) {

            if ((abyText[1] & 0xFF) >= 0xc2 && (abyText[1] & 0xFF) <= 0xd0) {

                return false;
            }
            if ((abyText[1] & 0xFF) >= 0xf2) {

                return false;
            }
        }
        if ((abyText[0] & 0xFF) == 0xa8) {

            if ((abyText[1] & 0xFF) >= 0xbb && (abyText[1] & 0xFF) <= 0xc0) {

                return false;
            }
            if ((abyText[1] & 0xFF) >= 0xc1 && (abyText[1] & 0xFF) <= 0xc4) {

                return false;
            }
            if ((abyText[1] & 0xFF) >= 0xea) {

                return false;
            }
        }
        if ((abyText[0] & 0xFF) == 0xa9) {

            if ((abyText[1] & 0xFF) <= 0xa3) {

                return false;
            }
            if ((abyText[1] & 0xFF) >= 0xf0) {

                return false;
            }
        }
        // Every pair whose first byte is from 0xAA up to 0xAF is rejected whatever the second byte
        // is, so 0xAB 0xC0 gives false.
        if ((abyText[0] & 0xFF) >= 0xaa && (abyText[0] & 0xFF) <= 0xaf) {

            return false;
        }

        return true;
    }

    //------------------------------------------------------------------
    // <summary>
    // A character judges it for GB18030 from 2 bytes whether it is a single byte code.
    // </summary>
    // <param name="cText">It is character of judgment object.</param>
    // <param name="abyText">It is character of judgment object.(Represented by byte array)</param>
    //------------------------------------------------------------------
    protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText) {

        //For GB18030 it confirms whether it is a character
        // which belongs in an unused code according to 2 bytes for also user definition region data.

        //Range of unused code
        // U+E766 - U+E76B
        if (cText >= 0xE766 && cText <= 0xE76B) return false;

        // U+E76D - U+E78C
        if (cText >= 0xE76D && cText <= 0xE78C) return false;

        // U+E797 - U+E7C6
        if (cText >= 0xE797 && cText <= 0xE7C6) return false;

        // U+E7C9 - U+E7E6
        if (cText >= 0xE7C9 && cText <= 0xE7E6) return false;

        // U+E7F4 - U+E814
        if (cText >= 0xE7F4 && cText <= 0xE814) return false;

        // The bytes are copied into ints as unsigned values from 0 to 255 so the range tests can
        // compare them with hex constants.
        int[] aaiWork1 = new int[2];

        aaiWork1[0] = (Byte)(abyText[0] & 0xff);
        aaiWork1[1] = (Byte)(abyText[1] & 0xff);

        // After the code point ranges above (for example, U+E770 already gave false), the pair is
        // rejected when it falls in one of three byte blocks. For example, 0xA1 0x50 gives false
        // under the third test, and 0xB0 0xA1 gives true.
        if (aaiWork1[0] >= 0xAA && aaiWork1[0] <= 0xAF && aaiWork1[1] >= 0xA1 && aaiWork1[1] <= 0xFE) 
        {
            return false;
        }
        if (aaiWork1[0] >= 0xF8 && aaiWork1[0] <= 0xFD && aaiWork1[1] >= 0xA1 && aaiWork1[1] <= 0xFE) 
        {
            return false;
        }
        if (aaiWork1[0] >= 0xA1 && aaiWork1[0] <= 0xA7 && aaiWork1[1] >= 0x40 && aaiWork1[1] <= 0x7E) 
        {
            return false;
        }
        return true;

    }

    //------------------------------------------------------------------
    // <summary>
    // Checking process whether it is GB18030 1H byte code of a four-byte character.
    // </summary>
    // <param name="cText">It is character of judgment object.</param>
    // <param name="abyText">It is character of judgment object.(Represented by byte array)</param>
    //------------------------------------------------------------------
    protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText) {

        //It confirms whether it is the character which belongs in an unused code according to for GB18030 four bytes.
        // Unicode is 81 39 EE 39
        // Unicode is 81 39 EF 30 - 81 39 FE 39
        // Unicode is fe 30 81 30 - fe 30 fe 39
        // Unicode is fe 39 81 30 - fe 39 fe 39
        int[] aaiWork1 = new int[4];

        // All four bytes are copied as unsigned values; the caller only sends arrays of length 4
        // here.
        aaiWork1[0] = (Byte)( abyText[0] & 0xff );
        aaiWork1[1] = (Byte)( abyText[1] & 0xff );
        aaiWork1[2] = (Byte)( abyText[2] & 0xff );
        aaiWork1[3] = (Byte)( abyText[3] & 0xff );

        // Only the four listed patterns give true. For example, 0x81 0x39 0xF0 0x35 matches the
        // second pattern, while 0x81 0x30 0x81 0x30 matches none and gives false.
        if (aaiWork1[0] == 0x81 && aaiWork1[1] == 0x39 && aaiWork1[2] == 0xEE && aaiWork1[3] == 0x39 ) {

            return true;
        }
        if (aaiWork1[0] == 0x81 && aaiWork1[1] == 0x39 &&
            aaiWork1[2] >= 0xEF && aaiWork1[2] <= 0xFE && 
            aaiWork1[3] >= 0x30 && aaiWork1[3] <= 0x39) {

            return true;
        }
        if (aaiWork1[0] == 0xFE && aaiWork1[1] == 0x30 &&
            aaiWork1[2] >= 0x81 && aaiWork1[2] <= 0xFE &&
            aaiWork1[3] >= 0x30 && aaiWork1[3] <= 0x39) {

            return true;
        }
        if (aaiWork1[0] == 0xFE && aaiWork1[1] == 0x39 &&
            aaiWork1[2] >= 0x81 && aaiWork1[2] <= 0xFE &&
            aaiWork1[3] >= 0x30 && aaiWork1[3] <= 0x39) {

            return true;
        }
        return false;
    }
}
}
