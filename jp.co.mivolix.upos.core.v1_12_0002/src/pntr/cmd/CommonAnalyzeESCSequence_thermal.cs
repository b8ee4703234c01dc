/*
 * Turns a print string that mixes text, line breaks and "ESC |" sequences into one byte stream for
 * a printer station, and counts print statistics along the way. CreatePrintCommand walks the
 * string one character at a time. It copies runs of text, emits feeds and hands each escape
 * sequence to CheckESC, which parses an optional number and a command code and calls the matching
 * builder (cut, barcode, bitmap, font, attribute or embedded data). For alignment, a placeholder
 * command goes before each line's text, the text's pixel width is summed, and UpdateAlignment
 * patches the placeholder's offset bytes when the line ends or the alignment changes. This state
 * lives in instance fields: CreatePrintCommand resets them at its start, and ResetInstance clears
 * them and the printer references at its end.
 */
using System;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>Analyzing the ESC Sequence(common)</summary>
	public class CommonAnalyzeESCSequence_thermal : CommonAnalyzeESCSequence, BaseAnalyzeESCSequence
	{
	    /// <summary>Width of the string in the current alignment range</summary>
	    protected internal int m_iAlignmentStringWidth;

	    /// <summary>Alignment before the change</summary>
	    protected internal int m_iBeforAlignment;

	    /// <summary>Alignment specified by an escape sequence</summary>
	    protected internal bool m_bAbsoluteAlign;

	    /// <summary>Command data being built</summary>
	    protected ByteArray m_objTempCommandData;

	    /// <summary>Offset of the alignment command in the strike-through data</summary>
	    protected int m_iStrikeThroughAlignmentCommandOffset;

		/// <summary>
		/// Sets the "previous alignment" to -1, the same value used for left alignment, so the
		/// first comparison against m_iAlignment finds no change.
		/// </summary>
		private void  InitBlock()
		{
			m_iBeforAlignment = - 1;
		}

	    /// <summary> Checking existence of line-feed</summary>
	    /// <returns>Checking Flag</returns>
	    public virtual bool NeedFeed
	    {
	        get
	        {
	            // Read-and-clear: m_iNeedFeed is -1 before anything is output, 0 once text or a
	            // feed was written, and 1 when a cut, bitmap, barcode or font change produced
	            // bytes first. Only the value 1 reads as true. Reading always leaves 0, so a
	            // second read returns false.
	            int iFeedFlag = m_iNeedFeed;
                m_iNeedFeed = 0;
	            return (iFeedFlag == 1);
	        }
	    }

	    /// <summary>Acquiring ESC existence flag</summary>
	    /// <returns>ESC existence flag(true=exist,false=nonexist)</returns>
	    public virtual bool ESCCommandIncluded
	    {
	        get
	        {
	            // Read-and-clear as well: the flag is set by the embedded-data (E) sequence in
	            // CheckESC and is reset to false by this read.
	            bool blRtn = m_bESCCommandIncluded;
	            m_bESCCommandIncluded = false;
	            return blRtn;
	        }
	    }

	    /// <summary>Offset value of lower order command of change position(1byte) of alignment command</summary>
	    protected internal int m_iAlignmentCommandOffset = - 1;

	    /// <summary>Constructing the CommonAnalyzeESCSequence instance</summary>
	    public CommonAnalyzeESCSequence_thermal():base()
		{
			// The per-station Kanji and carriage-return capability arrays come from the base
			// class. They are cleared to false, so neither Kanji run splitting nor CR output
			// happens until other code sets them.
			InitBlock();
			
			System.Array.Clear(m_abKanji, 0, m_abKanji.Length);
			System.Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
		}

	    /// <summary>Creating the printing command from the character string including ESC Sequence</summary>
	    /// <param name="strData">The character string including ESC Sequence</param>
	    /// <param name="objPrinterProperties">Printer property</param>
	    /// <param name="objPrinterSetting">Setting of printer</param>
	    /// <returns>Print data</returns>
	    public override byte[] CreatePrintCommand(String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
	    {
	        // An empty array is the result for the empty-input and no-command-creator cases.
	        // Otherwise it is replaced by the bytes built in objData.
	        byte[] abyPrintData = new byte[0];

            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");
            }

	        // Empty input still replaces the statistics object, so counts from the previous call
	        // do not carry over. No other argument is checked on this path.
	        if (strData.Equals(String.Empty))
	        {
	            m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
	            return abyPrintData;
	        }

            if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");
            }

	        if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");
	        }

	        // Without a command creator no command bytes can be built, so the call returns empty
	        // and leaves the settings and properties fields untouched.
	        if (m_objCommandCreator == null)
	        {
	            return abyPrintData;
	        }

            m_objPrinterSetting = objPrinterSetting;
            m_objPrinterCommonProperties = objPrinterProperties;
            // iStart marks the first index of a pending text run not yet copied (-1 = none).
            // isFirst stays true until the first printable character. isAlpha tracks whether the
            // last run was double-byte, which decides where Kanji-mode runs are split. m_iNeedFeed
            // = -1 means nothing has been output yet.
            int iStart = -1;
            bool isFirst = true;
            bool isAlpha = false;
            m_iNeedFeed = -1;

            // Station
            int iStation = objPrinterSetting.GetStation();

            // Statistic Data Creation
            m_objPrintStruct = new jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct(iStation);
            m_objPrintStruct.ResetCountData();

            //Reset for character attributes
            ResetCharacterAttribute();
            // strDataTmp is a working copy because logo insertion (InsertLogo) can replace it
            // mid-loop, and iDataLength is then recomputed.
            String strDataTmp = strData;
            int iDataLength = strDataTmp.Length;
            ByteArray objData = new ByteArray();
            // Text runs appended through ExtractStringData go into a buffer set to the code page
            // of the printer's character set.
            objData.SetCodePage(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet()));
            // Alignment bookkeeping starts clean for each call: left alignment, no text width
            // counted, and no placeholder pending.
            m_iAlignment = -1;
            m_iAlignmentStringWidth = 0;
            m_iAlignmentCommandOffset = -1;
            m_iBeforAlignment = -1;

	        // The loop index is also advanced inside the body: by one extra for a "\n\r" pair, and
	        // by the escape sequence length. The sequence length leaves iCnt on the sequence's
	        // last character, so the loop's own increment steps past it.
	        for (int iCnt = 0; iCnt < iDataLength; iCnt++) 
	        {
                char cData = strDataTmp[iCnt];

                    if (cData == '\n') // Line-feed
                    {
                        // Any pending text run is flushed before the feed, so the feed byte lands
                        // after the text it ends.
                        if (iStart != -1)
                        {
                            objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                            iStart = -1;
                        }
                        // Line-feed command
                        FeedLine("\n", objData);

                        m_iCursorPosition = 0;
                        m_iAlignmentStringWidth = 0;

                        // A line feed counts as output, so a later cut or image no longer sets the
                        // need-feed state to 1.
                        if (m_iNeedFeed == -1 ) 
                        {
                            m_iNeedFeed = 0;
                        }

                        // A '\r' right after '\n' is swallowed so the pair produces one feed and
                        // one line-feed count.
                        if ((iCnt < (iDataLength - 1)) && (strDataTmp[iCnt + 1] == '\r'))
                        {
                            iCnt++;
                        }
                        m_objPrintStruct.SetLineFeedCount(1);
                    }
                    else if (cData == '\r') // Return
                    {
                        if (iStart != -1)
                        {
                            objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                            iStart = -1;
                        }

                        // A '\r' at the start of a line (cursor 0) emits nothing. A '\r' followed
                        // by '\n' is also skipped here, because the '\n' branch then handles the
                        // line end.
                        if (m_iCursorPosition != 0)
                        {
                            if ((iCnt >= (iDataLength - 1)) || (strDataTmp[iCnt + 1] != '\n'))
                            {
                                // Stations that accept a carriage return get "\r", which returns
                                // to the line start without a line-feed count. Other stations get
                                // "\n" and one line-feed count.
                                if (m_abCanCR[iStation])
                                {
                                    // Return command
                                    FeedLine("\r", objData);
                                    if (m_iNeedFeed == -1)
                                    {
                                        m_iNeedFeed = 0;
                                    }
                                }
                                else
                                {
                                    // Line-feed
                                    FeedLine("\n", objData);
                                    m_objPrintStruct.SetLineFeedCount(1);
                                    if (m_iNeedFeed == -1)
                                    {
                                        m_iNeedFeed = 0;
                                    }
                                }
                                m_iCursorPosition = 0;
                                m_iAlignmentStringWidth = 0;
                            }
                        }
                    }
                    else if (strDataTmp.Substring(iCnt).StartsWith("\u001B|"))
                    {// ESC Sequence process
                        // Text before the sequence is flushed first, so any bytes the sequence
                        // produces follow it in order.
                        if (iStart != -1)
                        {
                            objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                            iStart = -1;
                        }

                        int[] aiESCInterval = new int[1];
                        // m_objTempCommandData points at the same buffer as objData, so
                        // CreateBarCodeCommand and CreateBitmapCommand can append a feed to it
                        // inside CheckESC. Because the call's argument is evaluated before Append
                        // runs, that feed lands ahead of the sequence's own bytes.
                        m_objTempCommandData = objData;
                        // CheckESC is called with bThrowException false. Any
                        // PrinterCommandException still raised is swallowed, and the sequence then
                        // adds no bytes. If aiESCInterval[0] was never set, it stays 0, and only
                        // the ESC character is skipped.
                        try
                        {
                            objData.Append(CheckESC(strDataTmp, iCnt + 2, aiESCInterval, false));
                        }
                        catch (PrinterCommandException)
                        {
                        }
                        // When the sequence changed the alignment and text has already been
                        // measured on this line, UpdateAlignment patches the pending placeholder
                        // for the old alignment and the width restarts. This applies both to a
                        // change mid-line and to a line that has only leading content at cursor 0.
                        objData = m_objTempCommandData;

                        // The case that the alignment actions do not match
                        if (m_iBeforAlignment != m_iAlignment && m_iAlignmentStringWidth != 0)
                        {
                            // The actions that change the alignment action
                            UpdateAlignment(objData);
                            m_iAlignmentStringWidth = 0;
                        }
                        // When in the line head space character only comes out alignment command, Because of the setting of the next character  to registration
                        if (m_iCursorPosition == 0 && m_iAlignmentStringWidth != 0)
                        {
                            // Setting the previous alignment to the current one before patching
                            // makes UpdateAlignment use the alignment now in force for this line.
                            m_iBeforAlignment = m_iAlignment;
                            UpdateAlignment(objData);
                            m_iAlignmentStringWidth = 0;
                        }

                        // aiESCInterval[0] of 1 means only the '|' was consumed, which is the
                        // no-match case. Larger values mark the print job as containing escape
                        // sequences.
                        if (aiESCInterval[0] > 1)
                        {
                            // Setting flag that including ESC command
                            m_objPrinterSetting.SetIncludeEscSequence(1);	//('1'->True,'0'->False)
                        }
                        // Updating offset 
                        iCnt += aiESCInterval[0];
                        // tL and bL set m_iLogoType. The logo text is spliced in right after the
                        // sequence and is then processed by this same loop.
                        if (m_iLogoType != 0)
                        {
                            strDataTmp = InsertLogo(strDataTmp, iCnt + 1, m_iLogoType);
                            iDataLength = strDataTmp.Length;
                        }

                    }
                    else if (cData >= 0x20)
                    {// If this is not ESC, process as character
						// Width metrics come from the current font index and station. Each
						// character's pixel width below is the font width times the magnification
						// in m_aiFontSize[0].
						CharacterInformationStruct objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());

                        if (m_iNeedFeed == -1) 
                        {
                            m_iNeedFeed = 0;
                        }
                        // The cursor counts characters on the current line. Any nonzero value
                        // makes later feeds, cuts and images start a new line first, and makes
                        // SetBuffer report pending text.
                        m_iCursorPosition ++;
                        // Only visible ASCII (0x21 to 0x7E) counts as a printed character here; a
                        // space does not. Double-byte characters are counted separately below.
                        if ((cData >= 0x21) && (cData <= 0x7E))
                        {	// Letter
                            m_objPrintStruct.SetCharPrintedCount(1);
                        }
                        
                        if (Check2ByteChar(cData))
                        {	// Two-byte character
                            // With a Kanji width of 24 and magnification 2, each character adds 48
                            // pixels. If 540 pixels are already summed on a 576-pixel line, 540 +
                            // 48 exceeds the line width, which triggers the wrap handling.
                            int iPixel = objFontInfo.GetKanjiWidth() * m_aiFontSize[0];
                            // On overflow, text so far is flushed. For a non-left alignment an
                            // explicit "\n" is emitted through FeedLine, which patches the
                            // placeholder with the width up to this point. The cursor is set to 1
                            // because this character starts the new line.
                            if ((m_iAlignmentStringWidth + iPixel) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                            {
                                if (iStart != -1)
                                {
                                    objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                                    iStart = -1;
                                }
                                if (m_iAlignment != -1)
                                {
                                    //Line feed command
                                    FeedLine("\n", objData);
                                    m_iCursorPosition = 1;
                                    m_iAlignmentStringWidth = 0;
                                }
                            }
                            // A zero width marks the start of a line segment. When the alignment
                            // is not left, or a character was already printed, a fresh four-byte
                            // placeholder is appended and its start offset is remembered for
                            // UpdateAlignment to patch.
                            if (m_iAlignmentStringWidth == 0)
                            {
                                if ((m_iAlignment != -1) || (!isFirst && m_iAlignment == -1))
                                {
                                    UpdateAlignment(objData);

                                    // Start of alignment
                                    objData.Append(CreateAlignmentCommand( - 1, false));
                                    // The placeholder is always four bytes, so its start is the
                                    // buffer length minus 4, taken right after appending. Its
                                    // bytes 2 and 3 are later overwritten.
                                    m_iAlignmentCommandOffset = objData.Length() - 4;
                                    m_iAlignmentStringWidth = 0;
                                }
                            }
                            // The width is added after the placeholder is placed, so it measures
                            // only text that follows the placeholder.
                            m_iAlignmentStringWidth += iPixel;
                            // Change to Kanji mode
                            if ((!isAlpha || isFirst) && (m_abKanji[iStation] == true))
                            {
                                // On a switch into double-byte text (or on the first character),
                                // the pending single-byte run is flushed so each run is extracted
                                // on its own. This applies only to stations flagged for Kanji.
                                if (iStart != -1)
                                {
                                    objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                                    iStart = -1;
                                }
                                
                                isAlpha = true;
                            }

                            m_objPrintStruct.SetCharPrintedCount(1);
                        }
                        else
                        {	// Character
                            // Single-byte characters use the font's normal width with the same
                            // magnification factor. The wrap and placeholder logic below mirrors
                            // the double-byte branch.
                            int iPixel = objFontInfo.GetWidth() * m_aiFontSize[0];
                            if ((m_iAlignmentStringWidth + iPixel) > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
                            {
                                if (iStart != -1)
                                {
                                    objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                                    iStart = -1;
                                }
                                if (m_iAlignment != -1)
                                {
                                    // Line feed command
                                    FeedLine("\n", objData);
                                    m_iCursorPosition = 1;
                                    m_iAlignmentStringWidth = 0;
                                }
                            }
                            // For left alignment, a placeholder is only added once a character has
                            // been printed. The condition reduces to "alignment is not left, or
                            // this is not the first character."
                            if (m_iAlignmentStringWidth == 0)
                            {
                                if ((m_iAlignment != -1) || (!isFirst && m_iAlignment == -1))
                                {
                                    UpdateAlignment(objData);

                                    // Start of alignment
                                    objData.Append(CreateAlignmentCommand( - 1, false));	// ALXA
                                    m_iAlignmentCommandOffset = objData.Length() - 4;
                                    m_iAlignmentStringWidth = 0;
                                }
                            }
                            m_iAlignmentStringWidth += iPixel;
                            if ((isAlpha == true || isFirst == true) && m_abKanji[iStation])
                            {

                                // The mirror case: on a switch from double-byte back to
                                // single-byte text, the double-byte run is flushed before the new
                                // run starts.
                                if (iStart != -1)
                                {
                                    objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                                    iStart = -1;
                                }
                                isAlpha = false;
                            }
                        }
                        // Cleared after any printable character, so later line starts under left
                        // alignment also get a placeholder.
                        isFirst = false;

                        // A text run starts at the first printable character after a flush and
                        // grows until the next flush point.
                        if (iStart == -1)
                        {
                            iStart = iCnt;
                        }
                    }
                    else
                    {
                        // Control characters below 0x20, other than '\n' and '\r', end the current
                        // text run and are copied as single raw values.
                        if (iStart != -1)
                        {
                            objData.Append(ExtractStringData(strDataTmp, iStart, iCnt));
                            iStart = -1;
                        }
                        objData.Append(cData);
                    }
            }

            // The last text run reaches to the end of the (possibly logo-expanded) string.
            if (iStart != -1)
            {
                objData.Append(ExtractStringData(strDataTmp, iStart, strDataTmp.Length));
                iStart = -1;
            }

            // Check alignment start command
            if (m_iCursorPosition != 0 && m_iAlignmentStringWidth != 0 && m_iAlignment != -1)
            {
                // A non-left-aligned line still open at the end gets its placeholder patched. A
                // new placeholder is then appended for the text that follows in a later call.
                m_iBeforAlignment = m_iAlignment;
                UpdateAlignment(objData);
                m_iAlignmentStringWidth = 0;

                // Alignment center start
                objData.Append(CreateAlignmentCommand( - 1, false)); // ALXA
            }

            // The absolute-alignment flag is dropped, so UpdateAlignment patches nothing in a
            // later call until cA, rA or lA appears again.
            m_bAbsoluteAlign = false;

            // Normal attribute batch command 
            objData.Append(CreateNormalAttributeCommand());

            ResetCharacterAttribute();
            // The setting records whether the output ended mid-line, judged by whether the cursor
            // is nonzero.
            m_objPrinterSetting.SetBuffer(m_iCursorPosition != 0);

	        abyPrintData = objData.GetBytes();

            // The bytes are taken out before ResetInstance nulls the printer references and resets
            // attributes, so nothing from this call leaks into the next one.
            ResetInstance();

            return abyPrintData;
	    }
		
	    /// <summary>The check of ESC Sequence is decomposed the embedded data in ESC Sequence and returns it as a result</summary>
	    /// <param name="strData">Character data including ESC Sequence</param>
	    /// <param name="iOffset">Checking beginning position</param>
	    /// <param name="aiNextOffset">The correct end position of the inspection object</param>
	    /// <param name="bThrowException">Use True when you want to throw the exception when you are going to occur in the check</param>
	    /// <returns>Result command of ESC Sequence</returns>
	    protected override byte[] CheckESC(String strData, int iOffset, int[] aiNextOffset, Boolean bThrowException)
	    {
	        // Number of digits of embedded data
            int iDigitCount = 0;
	        //Object of data 
	        ByteArray objESCData = new ByteArray();

            // Logo printing command initialization
    	    m_iLogoType = 0;
		
            // These guards return before aiNextOffset is written. A caller passing a fresh array
            // then sees 0, which skips only the ESC character.
            if (strData == null)
            {
                return objESCData.GetBytes();
            }
            if (iOffset > strData.Length - 1)
            {
                return objESCData.GetBytes();
            }
            if (aiNextOffset == null)
            {
                return objESCData.GetBytes();
            }

	        // Whether a valid escape sequence was found
            Boolean bRtnValue = false;
            // number of embedded data
            int iNum = 0;
            // OK flag of embedded data
            Boolean bChkNumFlg = true;
            // Escape Sequence interval
            int iSkip = 1;
            // Flag:Embedded Data OK
            Boolean bOKNum = false;
            // A '*' right after "ESC |" marks a macro form. The offset moves past it, and only the
            // E, R and dL handlers add one to iSkip for it.
            bool isMacroDefinitionFlag = false;

                // Start of macro delimitation
            if (strData[iOffset] == '*')
            {
                isMacroDefinitionFlag = true;
                iOffset++;
            }

            // Main of embedded data Extraction
            int iExtStrNum = 10;
	        // cExtStrData is a ten-character look-ahead window. Near the end of the string it is
	        // padded with '\0', so comparisons on indices 0 to 3 never read past the input.
	        char[] cExtStrData;
            if (iExtStrNum < strData.Length - iOffset)
			{
    			cExtStrData = strData.ToCharArray(iOffset, iExtStrNum);
		    }
		    else
		    {
    			cExtStrData = new char[iExtStrNum];
    			System.Array.Clear(cExtStrData, 0, cExtStrData.Length);
                char[] acTmpSrtData = strData.ToCharArray(iOffset, strData.Length - iOffset);
    			acTmpSrtData.CopyTo(cExtStrData, 0);
		    }
		
            // A leading number is parsed first. It becomes iNum and bOKNum, and the window is
            // rebuilt to start at the command letters that follow the digits.
            if (char.IsDigit(strData[iOffset])) 
            {
                // Data of non-ASCII
                int iCheckOffset2 = iOffset;
                long lwNum = 0;
                try
                {
                    // The loop stops at the first non-digit. If the digits run to the end of the
                    // string, indexing throws and the catch below ends the parse.
                    for (; char.IsDigit(strData[iCheckOffset2]); iCheckOffset2++) 
                    {
                        iDigitCount++;
                        lwNum *= 10;
                        lwNum = lwNum + (int)System.Globalization.CharUnicodeInfo.GetNumericValue(strData[iCheckOffset2]);
                        // Above Int32.MaxValue the number is marked unusable, and iNum keeps its
                        // last in-range value. Digits are still consumed until the long value
                        // nears Int64.MaxValue / 10, so the whole digit run is skipped.
                        if (lwNum > Int32.MaxValue)
                        {
                            bChkNumFlg = false;
                            if (lwNum < (Int64.MaxValue / 10))
                            {
                                continue;
                            }
                            break;
                        }
                        else
                        {
                            iNum = (int)lwNum;
                        }
                    }
                }
                catch (System.Exception)
                {
                    // The input ended inside the number, so the sequence is treated as only "|":
                    // the caller advances one character and no bytes are produced.
                    aiNextOffset[0] = 1;
                    return objESCData.GetBytes();
                }
                // For "ESC|12lF", iSkip goes from 1 (the '|') to 3 after the two digits. The lF
                // handler adds 2, giving 5, which puts the caller's index on 'F'.
                iSkip += (iCheckOffset2 - iOffset);
                iOffset = iCheckOffset2;
                bOKNum = true;
            
                // update cExtStrData
                if (iExtStrNum < strData.Length - iOffset)
                {
                    cExtStrData = strData.ToCharArray(iOffset, iExtStrNum);
                }
                else
                {
                    cExtStrData = new char[iExtStrNum];
    			    System.Array.Clear(cExtStrData, 0, cExtStrData.Length);

                    char[] acTmpSrtData = strData.ToCharArray(iOffset, strData.Length - iOffset);
    			    acTmpSrtData.CopyTo(cExtStrData, 0);
                }
		    }
		    else if (cExtStrData[0] == 't' && cExtStrData[1] == 'L')
		    {// Top logo printing command
    			// Logo codes produce no bytes. CreatePrintCommand reads m_iLogoType after the call
    			// and inserts the logo text.
    			iSkip += 2;
    			bChkNumFlg = false;
    			bRtnValue = true;
    			m_iLogoType = 1;
		    }
		    else if ( cExtStrData[0] == 'b' && cExtStrData[1] == 'L' )
		    {// Bottom logo printing command
    			iSkip += 2;
    			bChkNumFlg = false;
    			bRtnValue = true;
    			m_iLogoType = 2;
		    }
		    else if (cExtStrData[0] == 's' && cExtStrData[1] == 'L')
		    {// Stamp printing command
    			iSkip += 2;
		        // Setting bChkNumFlg to false in each of these fixed codes skips the
		        // numbered-command block below, so a leading number is ignored for them.
		        objESCData.Append(CreateStampCommand(bThrowException));
    			bChkNumFlg = false;
    			bRtnValue = true;
		    }
		    else if (cExtStrData[0] == 'b' && cExtStrData[1] == 'C')
		    {// Bold printing command
    			iSkip += 2;
		        objESCData.Append(CreateBoldCommand(true, bThrowException));
    			bChkNumFlg = false;
    			bRtnValue = true;
            
			    // Besides the bytes appended now, a copy built without throwing is kept in the
			    // attribute field. The N sequence clears all of these fields.
			    m_abyAttributeBold = CreateBoldCommand(true, false);
		    }
		    else if (cExtStrData[0] == 'i' && cExtStrData[1] == 'C')
		    {// Italic printing command
    			iSkip += 2;
                objESCData.Append(CreateItalicCommand(true, bThrowException));
    			bChkNumFlg = false;
    			bRtnValue = true;
    			m_abyAttributeItalic = CreateItalicCommand(true, false);
		    }
		    else if (cExtStrData[0] == 'r' && cExtStrData[1] == 'v' && cExtStrData[2] == 'C')
		    {// Reverse printing command
    			iSkip += 3;
                objESCData.Append(CreateReverseVideoCommand(true, bThrowException));
    			bChkNumFlg = false;
    			bRtnValue = true;
    			m_abyAttributeReverse = CreateReverseVideoCommand(true, false);
		    }
		    else if (cExtStrData[0] == 't' && cExtStrData[1] == 'b' && cExtStrData[2] == 'C')
		    {// Subscript printing command
    			iSkip += 3;
                objESCData.Append(CreateSubScriptCommand(true, bThrowException));
    			bChkNumFlg = false;
    			bRtnValue = true;
		    }
		    else if (cExtStrData[0] == 't' && cExtStrData[1] == 'p' && cExtStrData[2] == 'C')
		    {// Superscript printing command
    			iSkip += 3;
                objESCData.Append(CreateSuperScriptCommand(true, bThrowException));
    			bChkNumFlg = false;
    			bRtnValue = true;
		    }
            else if (cExtStrData[0] == 'c' && cExtStrData[1] == 'A')
		    {
    			iSkip += 2;
    			// cA, rA and lA set absolute alignment, which lets UpdateAlignment patch
    			// placeholders. Before the switch, the current alignment is saved so the caller
    			// can patch the text already measured under it.
    			m_bAbsoluteAlign = true;
                if (m_iAlignment != -2)
                {
                    m_iBeforAlignment = m_iAlignment;
                    // Alignment center
                    m_iAlignment = -2;
                    bChkNumFlg = false;
                    bRtnValue = true;
                    m_abyAttributeAlignment = CreateAlignmentCommand(-2,false);
                }
                else
                {
                    m_iBeforAlignment = m_iAlignment;
                }
            }
            else if (cExtStrData[0] == 'r' && cExtStrData[1] == 'A')
            {
                iSkip += 2;
                m_bAbsoluteAlign = true;
                if (m_iAlignment != -3)
                {
                    // Right alignment
                    m_iBeforAlignment = m_iAlignment;
                    m_iAlignment = -3;
                    bChkNumFlg = false;
                    bRtnValue = true;
                    m_abyAttributeAlignment = CreateAlignmentCommand(-3,false);
                }
                else
                {
                    m_iBeforAlignment = m_iAlignment;
                }
            }
            else if (cExtStrData[0] == 'l' && cExtStrData[1] == 'A')
            {
                iSkip += 2;
                m_bAbsoluteAlign = true;
                if (m_iAlignment != -1)
                {
                    // Left alignment
                    m_iBeforAlignment = m_iAlignment;
                    m_iAlignment = -1;
                    bChkNumFlg = false;
                    bRtnValue = true;
                    m_abyAttributeAlignment = CreateAlignmentCommand(-1,false);
                }
                else
                {
                    m_iBeforAlignment = m_iAlignment;
                    // Repeating lA while already left still counts as a valid sequence with no
                    // bytes.
                    bChkNumFlg = false;
                    bRtnValue = true;
                }
            }
            else if (cExtStrData[0] == 'N' )
            {
                // Normal batch command
                iSkip += 1;
                // N returns alignment to left, emits the attribute-reset bytes, resets
                // strike-through mode and height, and clears every cached attribute command.
                if (m_iAlignment != -1)
                {
                    // Alignment left
                    m_iBeforAlignment = m_iAlignment;
                    m_iAlignment = -1;
                }
                objESCData.Append(CreateNormalAttributeCommand());		// Normal character batch command
                ResetCharacterAttribute();

                // Strike-through print clear
                bChkNumFlg = false;
                bRtnValue = true;

                // Cancel the string width setting of strikes
                m_objESCStrikeThrough.SetStrikeThroughMode(false);
                // Cancel the strike width setting of the strike
                m_objESCStrikeThrough.SetHeightDouble(false);

                // Character attribute initializing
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
            else if (cExtStrData[0] == ESC_BOLD_CANCEL[0] && cExtStrData[1] == ESC_BOLD_CANCEL[1] && cExtStrData[2] == ESC_BOLD_CANCEL[2])
		    {// Bold printing cancelling command
			    // The cancel codes are compared through the ESC_*_CANCEL constants, and each adds
			    // its constant's full length to iSkip.
			    iSkip += ESC_BOLD_CANCEL.Length;
                objESCData.Append(CreateBoldCommand(false, bThrowException));
			    bChkNumFlg = false;
			    bRtnValue = true; 
			    m_abyAttributeBold = CreateBoldCommand(false, false);
		    }
		    else if (cExtStrData[0] == ESC_ITALIC_CANCEL[0] && cExtStrData[1] == ESC_ITALIC_CANCEL[1] && cExtStrData[2] == ESC_ITALIC_CANCEL[2])
		    {// Italic printing cancelling command
			    iSkip += ESC_ITALIC_CANCEL.Length;
                objESCData.Append(CreateItalicCommand(false, bThrowException));
			    bChkNumFlg = false;
			    bRtnValue = true;
			    m_abyAttributeItalic = CreateItalicCommand(false, false);
		    }
		    else if (cExtStrData[0] == ESC_REVERSE_VIDEO_CANCEL[0] && cExtStrData[1] == ESC_REVERSE_VIDEO_CANCEL[1] && cExtStrData[2] == ESC_REVERSE_VIDEO_CANCEL[2] && cExtStrData[3] == ESC_REVERSE_VIDEO_CANCEL[3])
		    {// Reverse printing cancelling command
			    iSkip += ESC_REVERSE_VIDEO_CANCEL.Length;
                objESCData.Append(CreateReverseVideoCommand(false, bThrowException));
			    bChkNumFlg = false;
			    bRtnValue = true;
			    m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
		    }
		    else if (cExtStrData[0] == ESC_SUBSCRIPT_CANCEL[0] && cExtStrData[1] == ESC_SUBSCRIPT_CANCEL[1] && cExtStrData[2] == ESC_SUBSCRIPT_CANCEL[2] && cExtStrData[3] == ESC_SUBSCRIPT_CANCEL[3])
		    {// Subscript printing cancelling command
			    iSkip += ESC_SUBSCRIPT_CANCEL.Length;
                objESCData.Append(CreateSubScriptCommand(false, bThrowException));
			    bChkNumFlg = false;
			    bRtnValue = true;
		    }
		    else if (cExtStrData[0] == ESC_SUPERSCRIPT_CANCEL[0] && cExtStrData[1] == ESC_SUPERSCRIPT_CANCEL[1] && cExtStrData[2] == ESC_SUPERSCRIPT_CANCEL[2] && cExtStrData[3] == ESC_SUPERSCRIPT_CANCEL[3])
		    {// Superscript printing cancelling command
			    iSkip += ESC_SUPERSCRIPT_CANCEL.Length;
                objESCData.Append(CreateSuperScriptCommand(false, bThrowException));
			    bChkNumFlg = false;
			    bRtnValue = true;
		    }
    		// Supports the function of Data Recovery
            else if (bThrowException)
            {
                // Searching RSHWARTE
                int iPointerR = -1;
                int iPointers = -1;
                int iPointerH = -1;
                int iPointerW = -1;
                int iPointerA = -1;
                int iPointerT = -1;
                int iPointerD = -1;
                try
                {
                    // Recovery runs only when throwing is enabled. The letters R, s, h, w, a, t
                    // and d must appear in order. If one is missing, IndexOf is called with a
                    // start of -1 and throws; the empty catch then leaves the remaining positions
                    // at -1, so the test below fails.
                    iPointerR = strData.IndexOf('R', iOffset + 1);
                    iPointers = strData.IndexOf('s', iPointerR);
                    iPointerH = strData.IndexOf('h', iPointers);
                    iPointerW = strData.IndexOf('w', iPointerH);
                    iPointerA = strData.IndexOf('a', iPointerW);
                    iPointerT = strData.IndexOf('t', iPointerA);
                    iPointerD = strData.IndexOf('d', iPointerT);
                }
                catch
                {
                }

                // 'R' must appear within ten characters of the offset and the letters must be
                // ordered. The d position is searched but not part of this test.
                if (iPointerR - iOffset < 10 && 0 <= iPointerR && iPointerR < iPointers && 
                    iPointers < iPointerH && iPointerH < iPointerW && 
                    iPointerW < iPointerA && iPointerA < iPointerT)
                {
                    // Extracting embedded data from character data including ESC Sequence
                    String strData1 = strData.Substring(0, iOffset);
                    // The missing length is filled in as the count of characters after 'R'. For 20
                    // characters after 'R', "20" is inserted, iSkip becomes 3, and iOffset then
                    // points at 'R' in the rebuilt local string.
                    String strData2 = strData.Substring(iPointerR, strData.Length - iPointerR);

                    // Setting embedded data
                    iNum = strData2.Length - 1;	    // Text Length before correction
                    strData = strData1 + iNum + strData2;		// Text After correction

                    // Location of a character string directly before RSWHxxxaxxTD
                    iSkip += iNum.ToString().Length;
                    iOffset = strData1.Length + iSkip - 1;

                    bChkNumFlg = true;
                }
            }

            // The numbered commands are reached only when the number is usable (or absent) and no
            // fixed code above matched. Among these, only a few require the number.
            if (bChkNumFlg)
            {
                if (cExtStrData[0] == 'P')
                {
                    //Paper cut command
                    iSkip += 1;
                    // A cut that yields bytes before any other output sets the need-feed state to
                    // 1.
                    byte[] abyData = CreatePaperCutCommand(bOKNum, iNum, bThrowException);
                    if (m_iNeedFeed == -1 && abyData.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    objESCData.Append(abyData);
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bRtnValue = true;
                }
                else if (cExtStrData[0] == 'f' && cExtStrData[1] == 'P')
                {
                    // Line feed + paper cut command
                    iSkip += 2;
                    // The feed-and-cut builder sets the need-feed state to 0 itself when it
                    // returns bytes.
                    objESCData.Append(CreateFeedCutCommand(bOKNum, iNum, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bRtnValue = true;
                }
                else if (cExtStrData[0] == 's' && cExtStrData[1] == 'P')
                {
                    // Stamp + paper cut command
                    iSkip += 2;
                    objESCData.Append(CreateStampCutCommand(bOKNum, iNum, bThrowException));
                    m_objPrintStruct.SetRecPaperCutCount(1);
                    bRtnValue = true;
                }
			    else if (cExtStrData[0] == 'B')
			    {// Bit image printing command
                    iSkip += 1;
				    // The bitmap number comes from the embedded number. Its byte count is added to
				    // the transmitted image size recorded in the settings.
				    byte[] abyData = CreateBitmapCommand(iNum, bThrowException);
                    if (m_iNeedFeed==-1 && abyData.Length != 0)
				    {
					    m_iNeedFeed = 1;
				    }
				    objESCData.Append(abyData);

				    // Continuous data size update of batch declaration 
				    m_objPrinterSetting.IncrementTransmitImageSize(abyData.Length);
				    bRtnValue = true;
			    }
			    else if (cExtStrData[0] == 'l' && cExtStrData[1] == 'F')
			    {// Line feed command
                    iSkip += 2;
                    // The line-feed count in the statistics is increased by iNum, which is 0 when
                    // no number was given.
                    objESCData.Append(CreateFeedLinesCommand(bOKNum,iNum,bThrowException));
				    bRtnValue = true;
                    m_objPrintStruct.SetLineFeedCount(iNum);
			    }
			    else if (cExtStrData[0] == 'u' && cExtStrData[1] == 'F')
			    {// Feed by the unit of position command
                    iSkip += 2;
                    objESCData.Append(CreateFeedUnitsCommand(bOKNum, iNum, bThrowException));
				    bRtnValue = true;
			    }
			    else if (cExtStrData[0] == 'r' && cExtStrData[1] == 'F')
			    {// Reverse feed by the unit of position command
                    iSkip += 2;
	                objESCData.Append(CreateFeedReverseCommand(bOKNum, iNum, bThrowException));
				    bRtnValue = true;
			    }
			    else if (cExtStrData[0] == 'E')
			    {// Embedded data transmitting command
				    // E copies the iNum characters after 'E' (default 1, at most 999) as raw data.
				    // For "ESC|3EABC", iSkip is 1 + 1 + 3 + 1 = 6 and the data is "ABC".
				    if (bOKNum==false) iNum=1;
				    else if (iNum>999) iNum=999;
                
				    if (strData.Length <= (iOffset + iNum))
				    {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                        }
                        // When throwing is off, a length longer than the input is cut to the
                        // characters left after 'E'.
                        iNum = strData.Length -1 - iOffset;
				    }
                    // Skip the macro marker
                    if (isMacroDefinitionFlag)
                        iSkip++;
						
       				// The extra one is the 'E' itself. A negative iNum from the truncation above
       				// would make this sum shrink, and the iNum > 0 test then appends nothing.
       				iSkip += iNum + 1;
				    if (iNum>0)
				    {
					    int iSetIdx = iOffset + 1;

					    // Prepare for the conversion
					    byte[] abyTmpData = null;
					    int    iCharSet   = m_objPrinterCommonProperties.GetCharacterSet();
					    char[] acOriData  = strData.ToCharArray(iSetIdx, iNum);
					    System.Text.Encoding oEnc = null;
					    System.Text.Encoder oEncoder = null;
					    int iEncSize = 0;

					    try
					    {	// Convert embedded data 
						    // The characters are encoded with the code page matching the printer's
						    // character set. If that lookup or encoding throws, the platform
						    // default encoding is used instead.
						    oEnc = System.Text.Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iCharSet)));
						    oEncoder = oEnc.GetEncoder();
						    iEncSize = oEncoder.GetByteCount(acOriData, 0, acOriData.Length, false);
						    abyTmpData = new byte[iEncSize];

						    oEncoder.GetBytes(acOriData, 0, acOriData.Length, abyTmpData, 0, false);
					    }
					    catch (Exception)
					    {
						    oEnc = System.Text.Encoding.Default;
						    oEncoder = oEnc.GetEncoder();
						    iEncSize = oEncoder.GetByteCount(acOriData, 0, acOriData.Length, false);
						    abyTmpData = new byte[iEncSize];

						    oEncoder.GetBytes(acOriData, 0, acOriData.Length, abyTmpData, 0, false);
					    }
					objESCData.Append(abyTmpData);
					// This flag is what the ESCCommandIncluded property reports and clears.
					m_bESCCommandIncluded = true;
				}
				bRtnValue = true;
			}
			else if (cExtStrData[0] == 'f' && cExtStrData[1] == 'T')
			{// Font changing command
				// fT without a number uses typeface 0 when throwing is off.
				if (bOKNum==false)
				{
					if (!bThrowException)
					{
						iNum=0;
					}
					else
					{
						throw new PrinterCommandException(111,"Font set is not supported.");
					}
				}
                iSkip += 2;
                // The need-feed state is set to 1 only when the typeface actually changes and the
                // builder returned bytes.
                bool blChange = (iNum != m_objPrinterSetting.GetFontTypeface());
                byte[] abyData = CreateFontTypefaceCommand(iNum, bThrowException);
                if (blChange && m_iNeedFeed == -1 && abyData.Length != 0)
                {
                    m_iNeedFeed = 1;
                }
				objESCData.Append(abyData);
                bRtnValue = true;
			}
			else if (cExtStrData[0] == 'u' && cExtStrData[1] == 'C')
			{// Underline printing command
				iSkip += 2;
				// A missing number is passed through as bOKNum false, and CreateUnderlineCommand
				// chooses the default. !uC always passes thickness 0.
				objESCData.Append(CreateUnderlineCommand(bOKNum, iNum, bThrowException));
				bRtnValue = true;
				m_abyAttributeUnderline = CreateUnderlineCommand(bOKNum, iNum, false);
			}
			else if (cExtStrData[0] == '!' && cExtStrData[1] == 'u' && cExtStrData[2] == 'C')
			{	// Underline printing cancel command
				iSkip += 3;
				objESCData.Append(CreateUnderlineCommand(true, 0, bThrowException));
				bRtnValue = true;
				m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);;
			}
			else if (cExtStrData[0] == 'r' && cExtStrData[1] == 'C')
			{// Color(custom color) changing command
				iSkip += 2;
				// The color and shading codes follow the same pattern: bytes now, plus a
				// non-throwing copy kept in the attribute field.
				objESCData.Append(CreateColorCommand(bOKNum, iNum, bThrowException));
				bRtnValue = true;
				m_abyAttributeCustomColor = CreateColorCommand(bOKNum, iNum, false);;
			}
            else if (cExtStrData[0] == 's' && cExtStrData[1] == 'C')
            {// Shading printing command
                iSkip += 2;
                objESCData.Append(CreateShadingCommand(bOKNum, iNum, bThrowException));
                bRtnValue = true;
                m_abyAttributeShading = CreateShadingCommand(bOKNum, iNum, false);
            }
            else if (cExtStrData[0] == 'C')
            {// Character magnification command
                                
                iSkip += 1;
                
                int iFontHeight = 1;
                int iFontWidth = 1;
				// C maps 1 to normal, 2 to height ×2, 3 to width ×2 and 4 to both. Any other
				// number, or none, ends the sequence as "|" only, or throws when throwing is
				// enabled.
				switch(iNum)
				{
				case 1:
					break;
				case 2:
					iFontHeight = 2;
					break;
				case 3:
					iFontWidth = 2;
					break;
				case 4:
					iFontHeight = 2;
					iFontWidth = 2;
					break;
				default:
					aiNextOffset[0] = 1;
                    if (bThrowException)
                    {
                        throw new PrinterCommandException(106, "It is not escape sequence.");
                    }
					return objESCData.GetBytes();

				}

                byte[] abyCommand = new byte[0];

                try
                {
                    // Error 106 from the size builder is re-raised as 111; other codes are
                    // rethrown as they are.
                    abyCommand = CreateFontSizeCommand(iFontWidth, iFontHeight, bThrowException);
                }
                catch (PrinterCommandException e)
                {
                    if (e.GetErrorCode() == 106)
                    {
                        throw new PrinterCommandException(111, e.Message);
                    }
                    else
                    {
                        throw e;
                    }
                }

				objESCData.Append(abyCommand);
                bRtnValue = true;
				

                // Strike-through print
                bool IsHeightDouble = false;
                // Strike-through double height follows iFontWidth here, which is set for C3 and
                // C4.
                if (iFontWidth == 2)
                {
                    IsHeightDouble = true;
                }
                m_objESCStrikeThrough.SetHeightDouble(IsHeightDouble);
				
				m_abyAttributeFontSize = abyCommand;	// Character size command
            }
            else if (cExtStrData[0] == 'h' && cExtStrData[1] == 'C')
            {// Horizontal character magnification command
                iSkip += 2;
                if (!bOKNum)
                {
                    iNum = 1;
                }
                
                // hC keeps the first size argument from m_aiFontSize[1] and sets the second to the
                // number (default 1). vC below sets the first and keeps the second from
                // m_aiFontSize[0].
                objESCData.Append(CreateFontSizeCommand(m_aiFontSize[1], iNum, bThrowException));
                bRtnValue = true;

                m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iNum, false);
            }
            else if (cExtStrData[0] == 'v' && cExtStrData[1] == 'C')
            {// Vertical character magnification command
                iSkip += 2;
                if (!bOKNum)
                {
                    iNum = 1;
                }
                
                objESCData.Append(CreateFontSizeCommand(iNum, m_aiFontSize[0], bThrowException));
                bRtnValue = true;

                // Strike-through print
                bool IsHeightDouble2 = (iNum > 1);
                
                m_objESCStrikeThrough.SetHeightDouble(IsHeightDouble2);

                m_abyAttributeFontSize = CreateFontSizeCommand(iNum, m_aiFontSize[0], false);
            }
            else if (cExtStrData[0] == 'f' && cExtStrData[1] == 'C')
            {// RGB changing command
                iSkip += 2;
                objESCData.Append(CreateRGBColorCommand(bOKNum, iNum, bThrowException));
                bRtnValue = true;
                m_abyAttributeRGBColor = CreateRGBColorCommand(bOKNum, iNum, false);;
			}
			else if (cExtStrData[0] == 'R')
			{	// Bar code printing command
                // PreInc Expression of embedded data
                if (isMacroDefinitionFlag)
                {
                    // skip a number
                    iSkip++;
                }
                // iSkip counts the 'R' here (plus one more for a macro '*'). After a successful
                // barcode the data length is added, so "ESC|15R" plus 15 characters gives 1 + 2 +
                // 1 + 15 = 19.
                iSkip++;

                // Embedded data of more than 9 digits is always excessive
                if (iNum > 999999999 || iDigitCount > 9)
                {
                    // More than nine digits resets iSkip to 1 with no valid sequence, so only '|'
                    // is consumed and the rest is printed as text.
                    iSkip = 1;
                }
                else
                {
                    // Embedded data interpretation
                    String strTemp = strData.Substring(iOffset + 1);
                    // With throwing off, a zero length returns empty bytes but still reports
                    // iSkip, so "R" is consumed. A length longer than the input is cut to what
                    // remains.
                    if ((strTemp == "") || (iNum == 0) || (strTemp.Length < iNum))
			        {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                        }
                        if (iNum == 0)
                        {
                            // Unlike the normal exit, this path returns before the bRtnValue
                            // check, so no exception follows it.
                            aiNextOffset[0] = iSkip;
                            return new byte[0];
                        }
                        iNum = strTemp.Length;
                    }
				    if (strTemp.Length > iNum)
				        strTemp = strTemp.Substring(0, iNum);
		
                    // Command of barcode printing
				    byte[] abyData = CreateBarCodeCommand(iNum, strTemp, bThrowException);
                    if (m_iNeedFeed == -1 && abyData.Length != 0)
                    {
                        m_iNeedFeed = 1;
                    }
                    objESCData.Append(abyData);
                    bRtnValue = true;
				    // The caller skips the barcode attribute text as well, so it is not printed as
				    // characters.
				    iSkip = iSkip + iNum;
                }
			}
			else if (cExtStrData[0] == 'd' && cExtStrData[1] == 'L')
			{// Ruled line printing command
                // PreInc Expression of embedded data
                if(isMacroDefinitionFlag)
			    {
				    // skip a number
				    iSkip++;
			    }
                // dL requires a number, capped at 65535. Without one, iSkip falls back to 1, so
                // only '|' is consumed. Otherwise it reads its data exactly like R.
                iSkip += 2;

				if (bOKNum)
				{
					if (iNum>65535) iNum=65535;

					// Embedded data interpretation
					String strTemp = strData.Substring(iOffset + 1);
					if ((strTemp.Equals(String.Empty)) || (iNum == 0) || (strTemp.Length < iNum))
			        {
                        if (bThrowException)
                        {
                            throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                        }
                        if (iNum == 0)
                        {
                            aiNextOffset[0] = iSkip;
                            return new byte[0];
                        }
                        iNum = strTemp.Length;
                    }
                    if (strTemp.Length > iNum)
                        strTemp = strTemp.Substring(0, iNum);
					
                    // Command of ruled line printing
                    objESCData.Append(CreateRuledLineCommand(iNum, strTemp, bThrowException));
					iSkip += iNum;
					bRtnValue = true;
				}
				else
				{
					iSkip = 1;
				}
			}
			else if (cExtStrData[0] == 's' && cExtStrData[1] == 't' && cExtStrData[2] == 'C')
			{	// Strike-through command
				iSkip += 3;
				bRtnValue = true;

				// Default when no number is given
				if (!bOKNum)
				{
					// stC without a number uses 1. !stC below turns strike-through off through the
					// same setter.
					iNum = 1;
				}
                SetStrikeThrough(iNum, true, false);
			}
			else if (cExtStrData[0] == '!' && cExtStrData[1] == 's' && 
                 cExtStrData[2] == 't' && cExtStrData[3] == 'C')
			{	// Strike-through cancelling command
				iSkip += 4;
				bRtnValue=true;
                SetStrikeThrough(0, false, false);
			}
            }
            else if (cExtStrData[0] == 'R')
            {
                // When embedded data is not specified in ESC|RS
				iSkip = 1;
            }

            // The caller adds this to its index. It always includes the '|', so any handled
            // sequence moves the caller past the whole sequence.
            aiNextOffset[0] = iSkip;
            
            // No match produces no bytes. Only the throwing mode turns that into an error.
            if (bRtnValue == false)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "It is not escape sequence.");
                }
            }
		
            return objESCData.GetBytes();
	    }
		
	    /// <summary>Creating the processing command of alignment</summary>
	    /// <param name="iAlignment">Alignment(J/U/R)</param>
	    /// <param name="bThrowException">If you want to throw the exception because a problem has occurred during check, use true</param>
        /// <returns>Processing command of alignment</returns>
        protected override byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
        {
            // The command is always the same four bytes. CreatePrintCommand records its start as
            // Length() - 4, and UpdateAlignment overwrites bytes 2 and 3 with the computed offset,
            // low byte first.
            ByteArray objData = new ByteArray("\x1b$\x00\x00");
            return objData.GetBytes();
        }
		
	    /// <summary>Creating the normal command</summary>
	    /// <returns>Normal command</returns>
	    protected override byte[] CreateNormalCommand()
	    {
	        // This builds the same reset as CreateNormalAttributeCommand, then adds a
	        // left-alignment placeholder and a zero left margin.
	        ByteArray objData = new ByteArray();
	        int iStn = m_objPrinterSetting.GetStation();
            // On a non-left line with text on a CR-capable station, "\r" returns to the line start
            // before the reset, and the cursor goes to 0.
            if (m_iAlignment != -1 && m_iCursorPosition != 0 && m_abCanCR[iStn])
            {
                objData.Append("\r");
                m_iCursorPosition = 0;
				m_bESC_LineFeed = true;
            }
	        int iFontIndex = m_objPrinterSetting.GetFontIndex();

	        // The font command is sent only when the typeface is 0.
	        if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                objData.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStn));
            }
            // Each attribute is reset only if its field shows it set, but the RGB color reset is
            // always emitted. An exception stops the sequence and the bytes built so far are
            // returned.
            try
            {
                if (m_bBold)
                {
                    objData.Append(CreateBoldCommand(false, false));
                }
                if (m_iUnderLineThickness != 0)
                {
                    objData.Append(CreateUnderlineCommand(true, 0, false));
                }
                if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                {
                    objData.Append(CreateFontSizeCommand(1, 1, false));
                }
                if (m_bItalic)
                {
                    objData.Append(CreateItalicCommand(false, false));
                }
                objData.Append(CreateRGBColorCommand(true, 0, false));
                if (m_iColor != 1)
                {
                    objData.Append(CreateColorCommand(true, 1, false));
                }
                if (m_bReverseVideo )
                {
                    objData.Append(CreateReverseVideoCommand(false, false));
                }
                objData.Append(CreateAlignmentCommand(-1, false));
                objData.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStn));
            }
            catch (PrinterCommandException)
	        {
            }
	        return objData.GetBytes();
	    }
		
	    /// <summary>Creating the barcode command</summary>
	    /// <param name="iNumber">(l) Data definition</param>
	    /// <param name="strAttribute">(str) Attribute</param>
	    /// <param name="bThrowException"> If you want to throw an exception due to problem detection like embedded data error, set to true</param>
	    /// <returns>Barcode printing command</returns>
	    protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
	    {
	        // Station 1 is resolved to the slip selection before any capability lookup. The same
	        // resolution is repeated before the final station check.
	        int iStn = m_objPrinterSetting.GetStation();
	        if (iStn == 1)
	        {
	            iStn = m_objPrinterSetting.GetSlipSelection();
	        }
	        bool bCommandsupported = m_objPrinterCommonProperties.GetCapStnBarCode(iStn);
	        if (!bCommandsupported)
	        {
	            if (bThrowException)
	            {
	                throw new PrinterCommandException(111, "BC is not supported.");
	            }
	            return new byte[0];
	        }

	        // The attribute text is split by the single-letter markers s, h, w, a, t, d and e. It
	        // must start with "s" and end with "e".
	        String strPaper = "s";
	        String strSymbol = "h";
	        String strUnitWide = "w";
	        String strCharacter = "a";
	        String strTextPosition = "t";
	        String strData = "d";
	        String strCodeFormat = "e";
	        int[] aiPos = new int[1];
	        aiPos[0] = 0;

	        if (!strAttribute.StartsWith(strPaper) || !strAttribute.EndsWith(strCodeFormat))
	        {
	            // Checking forward and backward ending of attribute
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

	        // Extracting the data between index for acquisition
            int iWidth = ParseBarCodeAttribute(strAttribute, strPaper, strSymbol, ref aiPos[0]);
            int iHeight = ParseBarCodeAttribute(strAttribute, strSymbol, strUnitWide, ref aiPos[0]);
            int iHri = ParseBarCodeAttribute(strAttribute, strUnitWide, strCharacter, ref aiPos[0]);
            int iFont = ParseBarCodeAttribute(strAttribute, strCharacter, strTextPosition, ref aiPos[0]);
            int iHriPos = ParseBarCodeAttribute(strAttribute, strTextPosition, strData, ref aiPos[0]);
            // The five numbers between marker pairs come from ParseBarCodeAttribute, which
            // advances the shared position. Afterwards the position is used as the start of the
            // barcode data.
            int iDataPos = aiPos[0];
            int iDataEnd = strAttribute.Length - 1;

	        // The first value may be 0, but the second and third must be positive, and the data
	        // position must lie inside the attribute.
	        if (iWidth < 0 || iHeight <= 0 || iHri <= 0 || iDataPos < 0 || iDataEnd < 0 || iDataPos > iDataEnd)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            // Storing barcode data
            String strBarCodeData = strAttribute.Substring(iDataPos + 1, iDataEnd - (iDataPos + 1));

	        // Checking rotation
	        int iRotate = m_objPrinterSetting.GetRotationMode();
	        // Rotation modes 257, 258 and 259 are accepted only when they appear in the station's
	        // barcode rotation list. Other modes are not checked against it.
	        int[] aiBarCodeRtnList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStn);

	        // Check if rotation of 90 degrees is supported
	        if (iRotate == 258 || iRotate == 257)
	        {
	            bool bSuppoted90Rotate = false;
	            for (int i = 0; i < aiBarCodeRtnList.Length; i++)
	            {
	                if (aiBarCodeRtnList[i] == iRotate)
	                {
	                    bSuppoted90Rotate = true;
	                    break;
	                }
	            }
                // Checking rotation
	            if (!bSuppoted90Rotate)
	            {
	                if (bThrowException)
	                {
	                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
	                }
	                return new byte[0];
	            }
	        }

	        // Check if rotation of 180 degrees is supported
	        if (iRotate == 259)
	        {
	            bool bSuppoted18Rotate = false;
	            for (int i = 0; i < aiBarCodeRtnList.Length; i++)
	            {
	                if (aiBarCodeRtnList[i] == iRotate)
	                {
	                    bSuppoted18Rotate = true;
	                    break;
	                }
	            }
                // Checking rotation
	            if (!bSuppoted18Rotate)
	            {
	                if (bThrowException)
	                {
	                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
	                }
	                return new byte[0];
	            }
	        }

	        if (iStn == 4)
	        {
	            if (bThrowException)
	            {
	                throw new PrinterCommandException(111, "BC is not supported.");
	            }
	            return new byte[0];
	        }
			
	        ByteArray objData = new ByteArray();
			
	        // A barcode starts on a fresh line. The feed goes into the caller's buffer
	        // (m_objTempCommandData), which also patches any pending alignment placeholder.
	        if (m_iCursorPosition != 0)
	        {
	            // Line-feed expression
	            FeedLine("\n", m_objTempCommandData);
	        }
	        // Any rotation mode other than 1 makes the barcode builder create a rotated symbol.
	        bool isRotation = false;
	        if (iRotate != 1)
	        {
	            isRotation = true;
	        }

            // Barcode object
	        byte[] abyCommandData = new byte[0];
	        BaseBarCodeCommandCreator baseBarCodeCommandCreator = null;
            BarCodeCommandStruct objCommandStruct = null;

	        // Symbology, creator, data conversion and command building run in order. Any failure
	        // yields empty bytes, or error 106 (for bad parameters) or -1 (otherwise) when
	        // throwing is on.
	        try
	        {
	            // Set barcode symbology
	            m_objCommonPrinterService.SetBarCodeSymbology(iWidth);

	            // Generating barcode object
                baseBarCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStn, iHeight, iHriPos, iFont, iHri, iRotate);

	            // Converting barcode data into a format which can be used to create commands
	            byte[] abyCnvrData = m_objCommonPrinterService.ConvertBarCodeData(strBarCodeData, iWidth);

	            // Generateing barcode
	            objCommandStruct = baseBarCodeCommandCreator.CreateBarCodeCommand(iWidth, abyCnvrData, isRotation);

	            // Statistics are recorded from the returned structure before the empty-command
	            // check, so an empty command is still counted.
	            abyCommandData = objCommandStruct.GetCommand();
	        }
            catch(IllegalParameterException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
	        }
	        catch (PrintBarCodeException)
	        {
	            if (bThrowException)
	            {
	                throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
	            }
                return new byte[0];
	        }
	        catch (System.Exception)
	        {
	            if (bThrowException)
	            {
	                throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
	            }
                return new byte[0];
	        }

            // Barcode size
            m_objPrintStruct.SetCharPrintedCount(
            objCommandStruct.GetHeight(), 
            objCommandStruct.GetWidth(), 
            m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStn),
            m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStn), 
            m_objPrinterSetting.GetLineSpacing()
            );

            // The number of barcodes in the statistical data
            m_objPrintStruct.SetBarCodePrintedCount(1);

	        if (abyCommandData.Length == 0)
	        {
	            return new byte[0];
	        }
			
	        // For mode 259 the barcode bytes are wrapped between upside-down on and off commands.
	        if (iRotate == 259)
	        {
	            // Upside down
	            objData.Append(m_objCommandCreator.GetCommandUpsideDown(false));
	        }
			
	        // Considering M-010 where the center command is not supported
	        if (m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iStn))
	        {
	            // The case of Alignment
	            objData.Append(m_objCommandCreator.GetCommandAlignment(-1, iStn));	// ALXA
	        }
            // Barcode data
            objData.Append(abyCommandData);

	        if (iRotate == 259)
	        {
	            // Back upside down
	            objData.Append(m_objCommandCreator.GetCommandUpsideDown(true));
	        }

	        // The station is checked again after the bytes are built. Station 4 returns empty at
	        // this point too.
	        iStn = m_objPrinterSetting.GetStation();
	        if (iStn == 1)
	        {
	            iStn = m_objPrinterSetting.GetSlipSelection();
	        }
	        if (iStn == 4)
	        {
	            return new byte[0];
	        }

	        // The barcode ends its own line, so the cursor returns to 0.
	        m_bESC_LineFeed = true;
	        m_iCursorPosition = 0;
			
	        return objData.GetBytes();
	    }
		
	    /// <summary> Creating the bit image printing command</summary>
	    /// <param name="iNumber">Number of bit image</param>
	    /// <param name="bThrowException"> If you want to throw an exception due to problem detection like embedded data error, set to true</param>
	    /// <returns>Print data</returns>
	    protected override byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
	    {
	        // The bitmap checks run in order: station capability, a number from 1 to 20, rotation
	        // support, then station 4. Each returns empty bytes or throws according to
	        // bThrowException.
	        int iStn = m_objPrinterSetting.GetStation();
	        
	        if (iStn == 1)
	        {
	            iStn = m_objPrinterSetting.GetSlipSelection();
	        }
	        // Data setting command support flag
	        bool bCommandsupported = m_objPrinterCommonProperties.GetCapStnBitmap(iStn);
	        if (!bCommandsupported)
	        {
	            if (bThrowException)
	            {
	                throw new PrinterCommandException(111, "Bitmap print is not supported.");
	            }
	            return new byte[0];
	        }

            // Bitmap numbers outside 1 to 20 are not supported
            if (iNumber < 1 || iNumber > 20)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(111, "Bitmap number is not supported.");
                }
                return new byte[0];
            }
            
	        // Checking the rotation mode
	        int iRotate = m_objPrinterSetting.GetRotationMode();
	        int[] aiBitmapRtnList = m_objPrinterCommonProperties.GetStnBitmapRotationList(iStn);
	        // Check support for 90 degree rotation
	        if ((iRotate == 258) || (iRotate == 257))
	        {
	            bool bSuppoted90Rotate = false;
	            for (int i = 0; i < aiBitmapRtnList.Length; i++)
	            {
	                if (aiBitmapRtnList[i] == iRotate)
	                {
	                    bSuppoted90Rotate = true;
	                    break;
	                }
	            }
                // Checking rotation
	            if (!bSuppoted90Rotate)
	            {
	                if (bThrowException)
	                {
	                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate90");
	                }
	                
	            }
	            return new byte[0];
	        }

	        // Set upside down
	        int iRotateFlag = 1;
	        // Check support for 180 degree rotation
	        if (iRotate == 259)
	        {
	            // Mode 259 must be in the station's bitmap rotation list. The stored bitmap is
	            // then requested with flag 259 instead of 1.
	            bool bSuppoted18Rotate = false;
	            for (int i = 0; i < aiBitmapRtnList.Length; i++)
	            {
	                if (aiBitmapRtnList[i] == iRotate)
	                {
	                    bSuppoted18Rotate = true;
	                    break;
	                }
	            }
                // Checking rotation
	            if (!bSuppoted18Rotate)
	            {
	                if (bThrowException)
	                {
	                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate180");
	                }
	                return new byte[0];
	            }

	            iRotateFlag = 259;
	        }

	        if (iStn == 4)
	        {
	            if (bThrowException)
	            {
	                throw new PrinterCommandException(111, "Bitmap print is not supported.");
	            }
	            return new byte[0];
	        }
			
	        ByteArray objData = new ByteArray();
	        // As with barcodes, the image starts on a fresh line through the caller's buffer.
	        if (m_iCursorPosition != 0)
	        {
	            // Line feed command
	            FeedLine("\n", m_objTempCommandData);
	        }

	        byte[] abyData = new byte[0];

            // Create Bitmap Command
	        try
	        {
                // Lookup failures are swallowed and give an empty array, which then makes the
                // method return empty.
                abyData = m_objSetBitmap.GetPrintingCommand(iNumber, iRotateFlag);
	        }
	        catch (System.Exception)
	        {
	        }

	        if (abyData.Length == 0)
	        {
	            return new byte[0];
	        }

            // Whether the upside down command must be sent
            bool bIsMustUpsideDownCancel = true;
            // If the stored image's command type has bit 256 set, the upside-down wrapper commands
            // are left out. Lookup errors keep the wrapper.
            if (iRotate == 259)
            {
                try
                {
                    // Acquiring the upside down command information from DB
                    SidewayPrintImageStruct objCmdInfo = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                    if (objCmdInfo != null)
                    {
                        // Acquiring the upside down command type from DB
                        int iCmdType = objCmdInfo.GetCommandType();
                        if ((iCmdType & 256) == 256
                            || (iCmdType & 768) == 768)
                        {
                            bIsMustUpsideDownCancel = false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Ignore the error
                }
            }
			
            // The upside down command
            if (iRotate == 259)
            {
                if (bIsMustUpsideDownCancel)
                {
    	            // Upside down
    	            objData.Append(m_objCommandCreator.GetCommandUpsideDown(false));
                }
            }
			
	        // Considering M-010 where the center command is not supported
	        if (m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iStn))
	        {
	            // The case of Alignment
	            objData.Append(m_objCommandCreator.GetCommandAlignment(-1, iStn));	// ALXA
	        }
	        
            // Command
	        objData.Append(abyData);

            // The command for rotation
	        if (iRotate == 259)
	        {
                if (bIsMustUpsideDownCancel)
                {
    	            // Back upside down
    	            objData.Append(m_objCommandCreator.GetCommandUpsideDown(true));
                }
	        }

	        // Line-feed processing
	        m_bESC_LineFeed = true;
	        // The image ends its own line, so the cursor returns to 0 and the line-feed flag is
	        // set.
	        m_iCursorPosition = 0;

            // Setting the data size to the statistical data
            SidewayPrintImageStruct objCmdInfo1 = null;
            try
            {
                // Bit map image
                objCmdInfo1 = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
                
                // Statistics use the stored image's dot size and the station's default character
                // size. If the image lookup throws, no statistics are recorded.
                m_objPrintStruct.SetCharPrintedCount(
                    objCmdInfo1.GetDotHeight(),
                    objCmdInfo1.GetDotHeight(),
                    objCmdInfo1.GetDotWidth(),
                    m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStn),
                    m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStn),
                    m_objPrinterSetting.GetLineSpacing()
                    );
            }
            catch (PrinterImageException)
            {
            }
            catch (IllegalParameterException)
            {
            }

	        return objData.GetBytes();
	    }
		
	    /// <summary> Generating normal attribute command</summary>
	    /// <returns>Normal attribute command</returns>
	    protected virtual byte[] CreateNormalAttributeCommand()
	    {
	        // Used at N and at the end of CreatePrintCommand. It resets only the attributes whose
	        // fields show them active, and adds no alignment or margin command.
	        ByteArray objData = new ByteArray();
            int iStn = m_objPrinterSetting.GetStation();
            // The same conditional carriage return as in CreateNormalCommand sends a non-left line
            // back to its start before the reset.
            if (m_iAlignment != -1 && m_iCursorPosition != 0 && m_abCanCR[iStn])
            {
                objData.Append("\r");
                m_iCursorPosition = 0;
				m_bESC_LineFeed = true;
            }
            int iFontIndex = m_objPrinterSetting.GetFontIndex();
            if (m_objPrinterSetting.GetFontTypeface() == 0)
            {
                objData.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStn));
            }
            try
            {
                if (m_bBold)
                {
                    objData.Append(CreateBoldCommand(false, false));
                }
                if (m_iUnderLineThickness != 0)
                {
                    objData.Append(CreateUnderlineCommand(true, 0, false));
                }
                if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
                {
                    objData.Append(CreateFontSizeCommand(1, 1, false));
                }
                if (m_bItalic)
                {
                    objData.Append(CreateItalicCommand(false, false));
                }
                // The RGB color reset is emitted every time. The custom color is reset only when
                // m_iColor differs from 1.
                objData.Append(CreateRGBColorCommand(true, 0, false));
                if (m_iColor != 1)
                {
                    objData.Append(CreateColorCommand(true, 1, false));
                }
                if (m_bReverseVideo )
                {
                    objData.Append(CreateReverseVideoCommand(false, false));
                }
            }
            catch (PrinterCommandException)
            {
            }

	        return objData.GetBytes();
	    }
		
	    /// <summary>Setting the Alignment</summary>
	    /// <param name="objCommandData">ESC Sequence data</param>
	    protected virtual void UpdateAlignment(ByteArray objCommandData)
	    {
            // Patching needs both an alignment set by cA, rA or lA and a pending placeholder.
            // Either way, the bookkeeping below is always reset.
            if (m_bAbsoluteAlign && (m_iAlignmentCommandOffset != - 1))
            {
                int iAlignmentWidth = 0;
            
                int iWidth = m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation());
                // The offset is computed from the previous alignment. On a 576-pixel line with 200
                // pixels of text, right gives 376 and center gives (576 − 200) / 2 = 188.
                if (m_iBeforAlignment == -3)
                {
                    iAlignmentWidth = iWidth - m_iAlignmentStringWidth;
                }
                else if (m_iBeforAlignment == -2)
                {
                    iAlignmentWidth = (iWidth - m_iAlignmentStringWidth) / 2;
                }
                else if (m_iBeforAlignment == -1)
                {
                    iAlignmentWidth = 0;
                }

                // Byte 2 gets the low byte and byte 3 the high byte. For 376 that is 0x78 and
                // 0x01.
                objCommandData.SetAt(m_iAlignmentCommandOffset + 2, iAlignmentWidth & 0xff);
                objCommandData.SetAt(m_iAlignmentCommandOffset + 3, (iAlignmentWidth & 0xff00) >> 8);

                // The strike-through placeholder is patched in this buffer only when its offset
                // exceeds the strike-through command length. Otherwise the strike-through helper
                // is asked to update it.
                if (m_iStrikeThroughAlignmentCommandOffset > m_objESCStrikeThrough.GetCommandLength())
                {
                    objCommandData.SetAt(m_iStrikeThroughAlignmentCommandOffset + 2, iAlignmentWidth & 0xff);
                    objCommandData.SetAt(m_iStrikeThroughAlignmentCommandOffset + 3, (iAlignmentWidth & 0xff00) >> 8);
                }
                else
                {
                    m_objESCStrikeThrough.UpdateAlignment(m_iStrikeThroughAlignmentCommandOffset, iAlignmentWidth);
                }
            }
            // After each call, no placeholder is pending, the width is zero, and the previous
            // alignment equals the current one.
            m_iAlignmentCommandOffset = -1;
            m_iAlignmentStringWidth = 0;
            m_iBeforAlignment = m_iAlignment;
            m_iStrikeThroughAlignmentCommandOffset = -1;
	    }
		
	    /// <summary> Creating the Command of Feed + paper cut</summary>
	    /// <param name="bNumFlag">Number(True:Useal,False:Unuseal)</param>
	    /// <param name="iNumber">Number</param>
	    /// <param name="bThrowException">If you want to throw the exception because a problem has occurred during check, use true</param>
	    /// <returns>Processing Command</returns>
	    protected override byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)       
	    {
	        // Station 0 with bit 0x01 of its ARP function uses the cutter function B path, with
	        // the head-to-cutter distance and a zero unit feed. Other stations feed by that
	        // distance and then cut.
	        bool isEXflag = false;
	        int iStn = m_objPrinterSetting.GetStation();
	        if (iStn == 0 && (m_objDeviceCapabilityStruct.GetARPFunction(iStn) & 0x01) == 0x01)
	        {
	            isEXflag = true;
	        }

	        ByteArray objCutData = new ByteArray();
	        // The plain cut bytes are built up front but only appended on the non-cutter-function
	        // path.
	        objCutData.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));

	        ByteArray objData = new ByteArray();
	        m_iBeforAlignment = m_iAlignment;
	        int iLength = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStn);
	        if (isEXflag)
	        {
	            objData.Append(m_objCommandCreator.GetCommandUnitFeed(0));
	            objData.Append(m_objCommandCreator.GetCommandCutterFuncB(iNumber, iLength));
	        }
	        else
	        {
	            objData.Append(m_objCommandCreator.GetCommandUnitFeed(iLength));
	            objData.Append(objCutData.GetBytes());
	        }
	        m_bESC_LineFeed = true;
	        m_iCursorPosition = 0;
	        // A non-empty feed and cut counts as ordinary output, so it sets the need-feed state
	        // to 0 rather than 1.
	        if (objData.Length() != 0 && m_iNeedFeed == -1)
			{
				m_iNeedFeed = 0;
			}
	        return objData.GetBytes();
		}
		
	    /// <summary>Performing a line-feed processing</summary>
	    /// <param name="feedCommand">Command of line-feed</param>
	    /// <param name="objCommandData">ESC sequence data</param>
	    protected virtual void FeedLine(String feedCommand, ByteArray objCommandData)
	    {
	        // The feed is appended before patching, so the placeholder offset refers to a line
	        // that is already closed.
	        objCommandData.Append(feedCommand);
	        // Reset line
	        if (m_iAlignment != -1)
	        {
	            // The current alignment is copied into the previous alignment first, so the patch
	            // uses the alignment in force for the line just ended.
	            m_iBeforAlignment = m_iAlignment;
	            UpdateAlignment(objCommandData);
	        }
	        m_iAlignmentStringWidth = 0;
		}

	    /// <summary>Initializing the variables</summary>
	    protected virtual void ResetInstance()
	    {
	        // The width and placeholder offset are cleared here only for non-left alignment; the
	        // later reset of m_iAlignment makes the next call start left anyway.
	        if (m_iAlignment != -1)
	        {
	            m_iAlignmentStringWidth = 0;
	            m_iAlignmentCommandOffset = -1;
	        }
	        // The printer references are nulled. m_objCommandCreator must be supplied again before
	        // the next CreatePrintCommand, which otherwise returns an empty array at its
	        // command-creator check.
	        m_objDeviceCapabilityStruct = null;
	        m_objPrinterSetting = null;
	        m_objSetBitmap = null;
	        m_objCommandCreator = null;
	        m_objPrinterCommonProperties = null;
	        m_iCursorPosition = 0;
	        // New three-element arrays replace the per-station Kanji and CR flags, all false, and
	        // attributes go back to plain with single-size magnification.
	        m_abKanji = new bool[] { false, false, false };
	        m_abCanCR = new bool[] { false, false, false };
	        m_bBold = false;
	        m_iUnderLineThickness = 0;
	        m_bItalic = false;
	        m_iColor = 1;
	        m_bReverseVideo = false;
	        m_aiFontSize = new int[] { 1, 1 };
	        m_iAlignment = -1;
	        m_iLogoType = 0;
	    }
	}
}
