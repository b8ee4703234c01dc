/*
 * Converts a print string containing ESC| escape sequences into a single byte command stream for a
 * thermal printer station. CreatePrintCommand walks the string and buffers runs of printable text.
 * It emits line feeds itself and passes each escape sequence to CheckESC, which parses an optional
 * decimal count and a command code, then calls builders for attributes, cuts, feeds, bitmaps, bar
 * codes and embedded data. Alignment works by placing a four-byte ESC $ placeholder at the start
 * of each line and patching its position bytes in UpdateAlignment once the line's width is known.
 * The builders share the cursor, alignment, measured width and font size fields, and ResetInstance
 * clears the references after each non-empty print.
 */
using System;
using System.Collections.Generic;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd {
	/// <summary>
	/// Alignment values used here are -1 for left, -2 for center (cA) and -3 for right (rA). Widths
	/// are character width times the width multiplier m_aiFontSize[0], in the same units as
	/// GetStnLineWidth.
	/// </summary>
	public class CommonAnalyzeESCSequence_thermal : CommonAnalyzeESCSequence, BaseAnalyzeESCSequence {
		#region field
		/// <summary>
		/// Specified attribute string units for location
		/// </summary>
		protected internal int m_iAlignmentStringWidth;

		/// <summary>
		/// Offset when returning (==start of line feed command)
		/// </summary>
		protected internal int m_iAlignmentCommandOffset = -1;

        /// <summary>
        /// Alignment that was in effect before the current one
        /// </summary>
        protected internal int m_iBeforAlignment;

        /// <summary>
        /// Is operated with absolute position specification?
        /// </summary>
        protected internal bool m_bAbsoluteAlign;

		/// <summary>
		/// Temporary command data is retained in processing of embedded command in order to feed a line. 
		/// </summary>
		protected ByteArray m_objTempCommandData;
		#endregion

		#region initialization
		/// <summary>
		/// -1 matches left alignment, so the first real alignment change is seen as a change.
		/// </summary>
		private void InitBlock() {
            m_iBeforAlignment = -1;
		}

		public CommonAnalyzeESCSequence_thermal() {
			InitBlock();
			// Clears the per-station kanji and carriage-return capability flags from the base
			// class; both arrays are indexed by station number.
			System.Array.Clear(m_abKanji, 0, m_abKanji.Length);
			System.Array.Clear(m_abCanCR, 0, m_abCanCR.Length);
		}
		#endregion

		#region command conversion
		/// <summary>
		/// Command to print whole character string is created. <br />
		/// </summary>
		/// <param name="strData">Printing data</param>
		/// <param name="objPrinterProperties">Printing properties</param>
		/// <param name="objPrinterSetting">Printer settings</param>
		/// <returns>Printing command</returns>
		public override byte[] CreatePrintCommand(string strData, PrinterCommonProperties objPrinterProperties,
			 BasePrinterSetting objPrinterSetting) {
			// This empty array is what is returned for empty input or when no command creator is
			// set.
			byte[] abPrintCommand = new byte[0];
			if (strData == null) {
				throw new IllegalParameterException(1004, "strData");
			}
			// An empty string still gets a fresh statistics struct, so counts from the previous
			// print are not reported again. It returns before the properties and settings are
			// checked.
			if (strData.Equals("")) {
				this.m_objPrintStruct = new jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct(objPrinterSetting.GetStation());
				return abPrintCommand;
			}
			if (objPrinterProperties == null) {
				throw new IllegalParameterException(1004, "objPrinterProperties");
			}
			if (objPrinterSetting == null) {
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			// Without a command creator nothing can be built. ResetInstance sets the creator to
			// null after every conversion, so it has to be set again first.
			if (m_objCommandCreator == null) {
				return abPrintCommand;
			}
			m_objPrinterSetting = objPrinterSetting;
			m_objPrinterCommonProperties = objPrinterProperties;
			// lineStrStartOffset marks the start of the pending printable run (-1 when there is
			// none). A run is converted by one ExtractStringData call when a control character,
			// escape sequence, wrap or kanji switch ends it. bFirstPrint stays true until the
			// first printable character, and kanjiLine tells whether the current run is 2-byte.
			int lineStrStartOffset = -1;
			bool bFirstPrint = true;
			bool kanjiLine = false;
			// m_iNeedFeed is -1 until something is output. It becomes 0 once text or a line feed
			// comes first, and 1 when a cut, bitmap, bar code or font change is the first output;
			// NeedFeed reports 1 as true.
			m_iNeedFeed = -1;
			
			int iStation = objPrinterSetting.GetStation();
			this.m_objPrintStruct = new jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct(iStation);
			m_objPrintStruct.ResetCountData();

            this.ResetCharacterAttribute();
			string strPrintCommand = strData;
			int iDataLength = strPrintCommand.Length;
			ByteArray objCommand = new ByteArray();
			// The buffer's code page follows the printer's character set, so appended text is
			// encoded for the device.
			objCommand.SetCodePage(ByteArray.GetCodePageIndex(this.m_objPrinterSetting.GetCharacterSet()));

            // Every print starts left-aligned, with no pending placeholder and no measured width.
            this.m_iAlignment = -1;
            m_iAlignmentStringWidth = 0;
            m_iAlignmentCommandOffset = -1;
            m_iBeforAlignment = -1;

			for (int iOffset = 0; iOffset < iDataLength; iOffset++) {
                char chData = strPrintCommand[iOffset];
				// Line feed: the pending text is flushed and the feed is emitted, which patches
				// any pending placeholder under non-left alignment. A new line then starts. A '\r'
				// directly after is skipped, so LF CR counts as one feed.
				if (chData == '\n') {
					if (lineStrStartOffset != -1) {
						objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
						lineStrStartOffset = -1;
					}
					this.FeedLine("\n", objCommand);
					this.m_iCursorPosition = 0;
					m_iAlignmentStringWidth = 0;
					if (m_iNeedFeed == -1) {
						m_iNeedFeed = 0;
					}
					if ((iOffset < iDataLength - 1) && (strPrintCommand[iOffset + 1] == '\r')) {
						iOffset++;
					}
					m_objPrintStruct.SetLineFeedCount(1);
				} else if (chData == '\r') {
					if (lineStrStartOffset != -1) {
						objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
						lineStrStartOffset = -1;
					}
					if (this.m_iCursorPosition != 0 && (iOffset >= iDataLength - 1 || strPrintCommand[iOffset + 1] != '\n')) {
						if (this.m_abCanCR[iStation]) {
							this.FeedLine("\r", objCommand);
							if (this.m_iNeedFeed == -1) {
								m_iNeedFeed = 0;
							}
						}else {
							this.FeedLine("\n", objCommand);
							m_objPrintStruct.SetLineFeedCount(1);
							if (this.m_iNeedFeed == -1) {
								m_iNeedFeed = 0;
							}
						}
						this.m_iCursorPosition = 0;
						m_iAlignmentStringWidth = 0;

					}
				} else if (strPrintCommand.Substring(iOffset).StartsWith("\u001B|")) {
					if (lineStrStartOffset != -1) {
						objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
						lineStrStartOffset = -1;
					}
					int[] aiNextOffset = new int[1];
					// Shared so CreateBarCodeCommand and CreateBitmapCommand can call FeedLine on
					// this buffer. Their line feed therefore lands before the bytes CheckESC
					// returns, which are appended afterwards.
					m_objTempCommandData = objCommand;
					try {
						objCommand.Append(this.CheckESC(strPrintCommand, iOffset + 2, aiNextOffset, false));
					}catch (PrinterCommandException) {
						//nothing...
					}
					objCommand = m_objTempCommandData;
					// If the sequence changed the alignment after text was measured, the pending
					// placeholder is patched using the old alignment, which m_iBeforAlignment
					// still holds.
					if (m_iBeforAlignment != m_iAlignment 
						&& m_iAlignmentStringWidth != 0) {
						UpdateAlignment(objCommand);
						m_iAlignmentStringWidth = 0;
					}
                     // Otherwise, when the sequence left the cursor at a line start (a bar code or
                     // bitmap, for example) while width is still counted, the placeholder is
                     // patched and the current alignment becomes the baseline.
                     if (m_iCursorPosition == 0 && m_iAlignmentStringWidth != 0) {
                        this.m_iBeforAlignment = this.m_iAlignment;
                        this.UpdateAlignment(objCommand);
                        this.m_iAlignmentStringWidth = 0;
                    }
					// aiNextOffset is 1 when only 'ESC|' was consumed; a larger value means a
					// sequence body was scanned.
					if (aiNextOffset[0] > 1) {
						m_objPrinterSetting.SetIncludeEscSequence(1);
					}
					// aiNextOffset counts from the ESC. For "ESC|3lF" at index k it is 4, so
					// iOffset becomes k+4 (the 'F') and the loop's increment moves past it.
					iOffset += aiNextOffset[0];
					// tL and bL set m_iLogoType. The logo text is spliced in right after the
					// sequence and the length is recomputed, so the loop then converts the
					// inserted text like user data.
					if (this.m_iLogoType != 0) {
						strPrintCommand = InsertLogo(strPrintCommand, iOffset + 1, this.m_iLogoType);
						iDataLength = strPrintCommand.Length;
					}
				} else if (chData > 0x1f) {
					CharacterInformationStruct characterInformation = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(),
						 this.m_objPrinterSetting.GetStation());
					if (m_iNeedFeed == -1) {
						m_iNeedFeed = 0;
					}

					// Visible ASCII (0x21 to 0x7E) counts as a printed character here; 2-byte
					// characters are counted further down instead.
					m_iCursorPosition++;
					if(chData >= 0x21 && chData <= 0x7e) {
						m_objPrintStruct.SetCharPrintedCount(1);
					}

					// 2-byte characters use the kanji width. For example, kanji width 24 with
					// width multiplier 2 adds 48.
					if (Check2ByteChar(chData)) {
						int iStringWidth = characterInformation.GetKanjiWidth() * this.m_aiFontSize[0];
                        // Wrap check: with line width 576 and 560 already measured, a 24-wide
                        // character gives 584 and ends the line. Pending text is flushed. Under
                        // non-left alignment a '\n' is emitted and the cursor becomes 1, because
                        // this character opens the new line; under left alignment no feed is
                        // inserted.
                        if (m_iAlignmentStringWidth + iStringWidth
							 > this.m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())) {
							if (lineStrStartOffset != -1) {
								objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
								lineStrStartOffset = -1;
							}
							if (this.m_iAlignment != -1) {
								this.FeedLine("\n", objCommand);
								this.m_iCursorPosition = 1;
								m_iAlignmentStringWidth = 0;
							}
						}
						// Width zero means the start of a line or just after a sequence. A
						// placeholder is added for any non-left alignment, and for left alignment
						// only after the first printable character. UpdateAlignment first
						// finalises any earlier placeholder.
						if (m_iAlignmentStringWidth == 0) {
							// start of line or start of escape sequence
							if (m_iAlignment != -1 || !(bFirstPrint) && m_iAlignment == -1) {
								// RenewalEDA(SR3)(begin):Alignment
								UpdateAlignment(objCommand);
								objCommand.Append(CreateAlignmentCommand(-1, false));
                                // The placeholder from CreateAlignmentCommand is four bytes, so it
                                // starts at Length()-4.
                                m_iAlignmentCommandOffset = objCommand.Length() - 4;
								m_iAlignmentStringWidth = 0;
								// RenewalEDA(SR3)(end):Alignment
							}
						}
                        m_iAlignmentStringWidth += iStringWidth;
						// On stations with kanji mode, a switch from single-byte to 2-byte text
						// ends the pending run, so each ExtractStringData call receives only one
						// kind of character.
						if (!(kanjiLine) || bFirstPrint) {
							if (m_abKanji[iStation]) {
								if (lineStrStartOffset != -1) {
									objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
									lineStrStartOffset = -1;
								}
								kanjiLine = true;
							}
						}
						m_objPrintStruct.SetCharPrintedCount(1);
					} else {
						// Single-byte characters take the same wrap and placeholder path, using
						// the normal font width.
						int iStringWidth = characterInformation.GetWidth() * this.m_aiFontSize[0];
                        if (m_iAlignmentStringWidth + iStringWidth
							 > this.m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation())) {
							if (lineStrStartOffset != -1) {
								objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
								lineStrStartOffset = -1;
							}
							if (this.m_iAlignment != -1) {
								this.FeedLine("\n", objCommand);
								this.m_iCursorPosition = 1;
								m_iAlignmentStringWidth = 0;
							}
						}
						if (m_iAlignmentStringWidth == 0) {
							// start of line or start of escape sequence
							if (m_iAlignment != -1 || !(bFirstPrint) && m_iAlignment == -1) {
								// RenewalEDA(SR3)(begin):Alignment
								UpdateAlignment(objCommand);
								objCommand.Append(CreateAlignmentCommand(-1, false));
                                m_iAlignmentCommandOffset = objCommand.Length() - 4;
								m_iAlignmentStringWidth = 0;
								// RenewalEDA(SR3)(end):Alignment
							}
						}
                        m_iAlignmentStringWidth += iStringWidth;
						// The reverse switch: a 2-byte run that ends at a single-byte character is
						// flushed.
						if (kanjiLine || bFirstPrint) {
							if (this.m_abKanji[iStation]) {
								if (lineStrStartOffset != -1) {
									objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
									lineStrStartOffset = -1;
								}
								kanjiLine = false;
							}
						}
					}
					// A new run starts at this character unless one is already open; a flush above
					// may have just closed the previous one.
					bFirstPrint = false;
					if (lineStrStartOffset == -1) {
						lineStrStartOffset = iOffset;
					}
				} else {
					if (lineStrStartOffset != -1) {
						objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, iOffset));
						lineStrStartOffset = -1;
					}
					objCommand.Append(chData);
				}
			}
			// Text still pending at the end of the string is flushed.
			if (lineStrStartOffset != -1) {
				objCommand.Append(this.ExtractStringData(strPrintCommand, lineStrStartOffset, strPrintCommand.Length));
				lineStrStartOffset = -1;
			}
            // RenewalEDA(SR3)(begin):line end when rest other than default is.
            if (this.m_iCursorPosition != 0
                && this.m_iAlignmentStringWidth != 0 
                && this.m_iAlignment != -1) {
                // When the data ends mid-line under non-left alignment, the last placeholder is
                // patched. A zero-position placeholder is then appended, and it stays zero because
                // UpdateAlignment has cleared the offset.
                this.m_iBeforAlignment = this.m_iAlignment;
                this.UpdateAlignment(objCommand);
                this.m_iAlignmentStringWidth = 0;
                objCommand.Append(this.CreateAlignmentCommand(-1, false));
            }
            // RenewalEDA(SR3)(end):line end when rest other than default is.
			// RenewalEDA(SR3)(begin):Reset the alignment to a default setting to the end of line.
			m_bAbsoluteAlign = false;
			// The print ends with absolute alignment off and all character attributes back to
			// normal.
			objCommand.Append(this.CreateNormalAttributeCommand());
			// RenewalEDA(SR3)(end):Reset the alignment to a default setting to the end of line.
			this.ResetCharacterAttribute();
			// SetBuffer gets true when the last line was left unterminated, meaning the cursor is
			// not at column 0.
			this.m_objPrinterSetting.SetBuffer(!(this.m_iCursorPosition == 0));
			abPrintCommand = objCommand.GetBytes();
			// ResetInstance nulls the creator, settings and properties, so they have to be set
			// again before the next conversion.
			this.ResetInstance();
			return abPrintCommand;
		}

		/// <summary>
		/// He analyzes escape (ESC) sequence which it is included in printing data and creates command. <br />
		/// </summary>
		/// <param name="strData">Printing data</param>
		/// <param name="iOffset">offset of escape (ESC) sequence</param>
		/// <param name="aiNextOffset">Analysis Next offset</param>
		/// <param name="bThrowException">Judgment if sending exception as device error</param>
		/// <returns>Printing command</returns>
		/// <exception cref="PrinterCommandException"> if bThrowException == false. </exception>
		protected override byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset,
			bool bThrowException) {
			// iParseByteCount counts the digits of the optional numeric prefix; the R branch uses
			// it to reject counts longer than nine digits.
			int iParseByteCount = 0;
			ByteArray objCommandData = new ByteArray();
			// The logo type is cleared on every call, so only the sequence just parsed can trigger
			// InsertLogo.
			this.m_iLogoType = 0;
			// These early returns leave aiNextOffset unchanged, so the caller advances by whatever
			// it already holds (0 for a fresh array).
			if (strData == null) {
				return objCommandData.GetBytes();
			}
			if (iOffset > strData.Length - 1) {
				return objCommandData.GetBytes();
			}
			if (aiNextOffset == null) {
				return objCommandData.GetBytes();
			}
			// iL counts the characters consumed from the '|' onward and starts at 1 for the '|'.
			// bIgnoreParameter marks a recognised command, bCheck enables the numbered-command
			// table, and bNumFlag says a count was given.
			bool bIgnoreParameter = false;
			int iN = 0;
			bool bNumFlag = false;
			int iL = 1;
			bool bCheck = true;
			int iLength = 10;
			char[] szEsc;
			// szEsc is a ten-character window starting at iOffset. It is zero-padded near the end
			// of the string, so indexes 0 to 3 can be tested without range checks.
			if (iLength < strData.Length - iOffset) {
				szEsc = strData.ToCharArray(iOffset, iLength);
			} else {
				szEsc = new char[iLength];
				System.Array.Clear(szEsc, 0, szEsc.Length);
				char[] tmp = strData.ToCharArray(iOffset, strData.Length - iOffset);
				tmp.CopyTo(szEsc, 0);
			}
			// Optional decimal count: for "12uF", iN becomes 12, iL grows by 2 and iOffset moves
			// to the 'u'. A count above int.MaxValue clears bCheck so no numbered command runs,
			// and digits keep being consumed until the 64-bit value nears its limit.
			if (Char.IsDigit(strData[iOffset])) {
				int i;
				Int64 value = 0;
				try {
					for (i = iOffset; Char.IsDigit(strData[i]); i++) {
						iParseByteCount++;
						value = value * 10 + (int)Char.GetNumericValue(strData[i]);
						if (value > int.MaxValue) {
							bCheck = false;
							if (value >= Int64.MaxValue / 10) {
								break;
							}
							continue;
						}
						iN = (int)value;
					}
				} catch (Exception) {
                    aiNextOffset[0] = 1;
					return objCommandData.GetBytes();
				}
				iL += i - iOffset;
				iOffset = i;
				bNumFlag = true;
				if (iLength < strData.Length - iOffset) {
					szEsc = strData.ToCharArray(iOffset, iLength);
				} else {
					szEsc = new char[iLength];
					System.Array.Clear(szEsc, 0, szEsc.Length);
					char[] tmp = strData.ToCharArray(iOffset, strData.Length - iOffset);
					tmp.CopyTo(szEsc, 0);
				}
			} else if (szEsc[0] == 't' && szEsc[1] == 'L') {
				iL += 2;
				bCheck = false;
				bIgnoreParameter = true;
				// 1 for tL and 2 for bL; CreatePrintCommand then inserts the matching logo after
				// this sequence.
				this.m_iLogoType = 1;
			} else if (szEsc[0] == 'b' && szEsc[1] == 'L') {
				iL += 2;
				bCheck = false;
				bIgnoreParameter = true;
				this.m_iLogoType = 2;
			} else if (szEsc[0] == 's' && szEsc[1] == 'L') {
				iL += 2;
				objCommandData.Append(CreateStampCommand(bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == 'b' && szEsc[1] == 'C') {
				iL += 2;
				objCommandData.Append(CreateBoldCommand(true, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == 'i' && szEsc[1] == 'C') {
				iL += 2;
				objCommandData.Append(CreateItalicCommand(true, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == 'r' && szEsc[1] == 'v' && szEsc[2] == 'C') {
				iL += 3;
				objCommandData.Append(CreateReverseVideoCommand(true, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == 't' && szEsc[1] == 'b' && szEsc[2] == 'C') {
				iL += 3;
				objCommandData.Append(CreateSubScriptCommand(true, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == 't' && szEsc[1] == 'p' && szEsc[2] == 'C') {
				iL += 3;
				objCommandData.Append(CreateSuperScriptCommand(true, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			}else if (szEsc[0] == 'c' && szEsc[1] == 'A') {
				// cA, rA and lA turn on absolute alignment and set -2, -3 or -1. The previous
				// value goes to m_iBeforAlignment, so the line measured so far is patched with the
				// alignment it was laid out under.
				iL += 2;

                m_bAbsoluteAlign = true;
                // Selecting the alignment that is already active is accepted as well, in the same
                // way as for lA.
                if (this.m_iAlignment != -2) {
                    m_iBeforAlignment = m_iAlignment;
                    m_iAlignment = -2;
                    bCheck = false;
                    bIgnoreParameter = true;
                } else {
                    m_iBeforAlignment = m_iAlignment;
                    bCheck = false;
                    bIgnoreParameter = true;
                }
			} else if (szEsc[0] == 'r' && szEsc[1] == 'A') {
				iL += 2;

                m_bAbsoluteAlign = true;
                if (this.m_iAlignment != -3) {
                    m_iBeforAlignment = m_iAlignment;
                    m_iAlignment = -3;
					bCheck = false;
					bIgnoreParameter = true;
                }else {
                    m_iBeforAlignment = m_iAlignment;
                    bCheck = false;
                    bIgnoreParameter = true;
                }
			} else if (szEsc[0] == 'l' && szEsc[1] == 'A') {
				iL += 2;

                m_bAbsoluteAlign = true;
                if (this.m_iAlignment != -1) {
                    m_iBeforAlignment = m_iAlignment;
                    m_iAlignment = -1;
                    bCheck = false;
                    bIgnoreParameter = true;
                }else {
                    m_iBeforAlignment = m_iAlignment;
                    bCheck = false;
                    bIgnoreParameter = true;
                }
			} else if (szEsc[0] == 'N') {
				// N returns to left alignment and normal attributes in one step, resetting the
				// attribute fields as well as emitting the commands.
				iL++;
				if (this.m_iAlignment != -1) {
                    m_iBeforAlignment = m_iAlignment;
					this.m_iAlignment = -1;
				}
				objCommandData.Append(this.CreateNormalAttributeCommand());
				this.ResetCharacterAttribute();
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == ESC_BOLD_CANCEL[0] && szEsc[1] == ESC_BOLD_CANCEL[1]
				 && szEsc[2] == ESC_BOLD_CANCEL[2]) {
				// Cancel sequences are compared on their first three or four characters, and each
				// consumes the full length of its constant.
				iL += ESC_BOLD_CANCEL.Length;
				objCommandData.Append(CreateBoldCommand(false, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == ESC_ITALIC_CANCEL[0] && szEsc[1] == ESC_ITALIC_CANCEL[1]
				 && szEsc[2] == ESC_ITALIC_CANCEL[2]) {
				iL += ESC_ITALIC_CANCEL.Length;
				objCommandData.Append(CreateItalicCommand(false, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == ESC_REVERSE_VIDEO_CANCEL[0] && szEsc[1] == ESC_REVERSE_VIDEO_CANCEL[1]
				 && szEsc[2] == ESC_REVERSE_VIDEO_CANCEL[2] && szEsc[3] == ESC_REVERSE_VIDEO_CANCEL[3]) {
				iL += ESC_REVERSE_VIDEO_CANCEL.Length;
				objCommandData.Append(CreateReverseVideoCommand(false, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == ESC_SUBSCRIPT_CANCEL[0] && szEsc[1] == ESC_SUBSCRIPT_CANCEL[1]
				 && szEsc[2] == ESC_SUBSCRIPT_CANCEL[2] && szEsc[3] == ESC_SUBSCRIPT_CANCEL[3]) {
				iL += ESC_SUBSCRIPT_CANCEL.Length;
				objCommandData.Append(CreateSubScriptCommand(false, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (szEsc[0] == ESC_SUPERSCRIPT_CANCEL[0] && szEsc[1] == ESC_SUPERSCRIPT_CANCEL[1]
				 && szEsc[2] == ESC_SUPERSCRIPT_CANCEL[2] && szEsc[3] == ESC_SUPERSCRIPT_CANCEL[3]) {
				iL += ESC_SUPERSCRIPT_CANCEL.Length;
				objCommandData.Append(CreateSuperScriptCommand(false, bThrowException));
				bCheck = false;
				bIgnoreParameter = true;
			} else if (bThrowException) {
				// Used only when exceptions are wanted. If an 'R' lies within ten characters and
				// is followed, in order, by s, h, w, a and t, the local copy is rebuilt with a
				// count equal to the number of characters after the 'R'. The R branch below still
				// requires the window taken earlier to start with 'R'.
				int t = -1;
				int o1 = -1;
				int o2 = -1;
				int o3 = -1;
				int o4 = -1;
				int o5 = -1;
				int o6 = -1;
				int cnt = 0;

				try {
					t = strData.IndexOf('R', iOffset + 1);
					o4 = strData.IndexOf('s', t);
					o5 = strData.IndexOf('h', o4);
					o6 = strData.IndexOf('w', o5);
					o1 = strData.IndexOf('a', o6);
					o2 = strData.IndexOf('t', o1);
					o3 = strData.IndexOf('d', o2);
					cnt = strData.IndexOf('e', o3);
				}
				catch { }

				if (t - iOffset < 10
					 && 0 <= t
					 && t < o4
					 && o4 < o5
					 && o5 < o6
					 && o6 < o1
					 && o1 < o2) {
					string strEsc1 = strData.Substring(0, iOffset);
					string strEsc2 = strData.Substring(t, strData.Length - t);
					// Example: with 12 characters after the 'R', iN is 12, "12" is inserted before
					// the 'R', iL grows by 2 and iOffset is moved onto the 'R'. Characters between
					// the old iOffset and the 'R' are left out of the copy.
					iN = strEsc2.Length - 1;
					strData = strEsc1 + iN + strEsc2;
					iL += iN.ToString().Length;
					iOffset = strEsc1.Length + iL - 1;
					bCheck = true;
				}
            }

			// Commands that use the parsed count iN, which is 0 when no count was given.
			if (bCheck) {
				if (szEsc[0] == 'P') {
					// P cuts the paper using the count; a non-empty cut that is the first output
					// sets m_iNeedFeed to 1. Each of the three cut commands adds one cut to the
					// statistics even when its command is empty.
					iL++;
					byte[] cutCommand = CreatePaperCutCommand(bNumFlag, iN, bThrowException);
					if (this.m_iNeedFeed == -1 && cutCommand.Length != 0) {
						this.m_iNeedFeed = 1;
					}
					objCommandData.Append(cutCommand);
					m_objPrintStruct.SetRecPaperCutCount(1);
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'f' && szEsc[1] == 'P') {
					iL += 2;
					objCommandData.Append(CreateFeedCutCommand(bNumFlag, iN, bThrowException));
					m_objPrintStruct.SetRecPaperCutCount(1);
					bIgnoreParameter = true;
				} else if (szEsc[0] == 's' && szEsc[1] == 'P') {
					iL += 2;
					objCommandData.Append(CreateStampCutCommand(bNumFlag, iN, bThrowException));
					m_objPrintStruct.SetRecPaperCutCount(1);
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'B') {
					iL++;
					// B prints stored bitmap iN, and the length of its command is added to the
					// transmitted image size.
					byte[] bitmapCommand = CreateBitmapCommand(iN, bThrowException);
					if (this.m_iNeedFeed == -1 && bitmapCommand.Length != 0) {
						this.m_iNeedFeed = 1;
					}
					objCommandData.Append(bitmapCommand);
					this.m_objPrinterSetting.IncrementTransmitImageSize(bitmapCommand.Length);
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'l' && szEsc[1] == 'F') {
					// lF adds iN to the statistics line feed count, which is 0 when no count was
					// given.
					iL += 2;
					objCommandData.Append(CreateFeedLinesCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
					m_objPrintStruct.SetLineFeedCount(iN);
				} else if (szEsc[0] == 'u' && szEsc[1] == 'F') {
					iL += 2;
					objCommandData.Append(CreateFeedUnitsCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'r' && szEsc[1] == 'F') {
					iL += 2;
					objCommandData.Append(CreateFeedReverseCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'E') {
					// E embeds the next iN characters as raw bytes, with a default of 1 and a
					// maximum of 999. If fewer remain it throws or truncates: with 2 characters
					// after the 'E' and a count of 5, iN becomes 2. iL counts the 'E' plus the
					// data.
					if (!bNumFlag) {
						iN = 1;
					} else {
						if (iN > 999) {
							iN = 999;
						}
					}
					if (strData.Length <= iOffset + iN) {
						if (bThrowException) {
							throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
						}
						iN = strData.Length - 1 - iOffset;
					}
					iL += iN + 1;
					if (iN > 0) {
						int readOffset = iOffset + 1;
						byte[] szEmbeddedData = null;
						// The embedded characters are encoded with the code page of the character
						// set, falling back to Encoding.Default if that fails; ESCCommandIncluded
						// then reports true.
						int iCodeType = m_objPrinterCommonProperties.GetCharacterSet();
						char[] chIn = strData.ToCharArray(readOffset, iN);//get a substring(iN characters from readOffset)
						System.Text.Encoding enc = null;
						System.Text.Encoder enco = null;
						int iByteLength = 0;
						try {
							enc = System.Text.Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iCodeType)));
							enco = enc.GetEncoder();
							iByteLength = enco.GetByteCount(chIn, 0, chIn.Length, false);
							szEmbeddedData = new byte[iByteLength];
							enco.GetBytes(chIn, 0, chIn.Length, szEmbeddedData, 0, false);
						} catch (Exception) {
							enc = System.Text.Encoding.Default;
							enco = enc.GetEncoder();
							iByteLength = enco.GetByteCount(chIn, 0, chIn.Length, false);
							szEmbeddedData = new byte[iByteLength];
							enco.GetBytes(chIn, 0, chIn.Length, szEmbeddedData, 0, false);
						}
						objCommandData.Append(szEmbeddedData);
						m_bESCCommandIncluded = true;
					}
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'f' && szEsc[1] == 'T') {
					// fT without a count selects typeface 0, or fails when exceptions are wanted.
					// m_iNeedFeed becomes 1 only if the typeface actually changes and this is the
					// first output.
					if (!bNumFlag) {
						if (!bThrowException) {
							iN = 0;
						} else {
							throw new PrinterCommandException(111, "Font set is not supported.");
						}
					}
					iL += 2;
					bool bCheckFeed = m_objPrinterSetting.GetFontTypeface() != iN;
					byte[] fontTypefaceCommand = CreateFontTypefaceCommand(iN, bThrowException);
					if (bCheckFeed && this.m_iNeedFeed == -1 && fontTypefaceCommand.Length != 0) {
						this.m_iNeedFeed = 1;
					}
					objCommandData.Append(fontTypefaceCommand);
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'u' && szEsc[1] == 'C') {
					iL += 2;
					objCommandData.Append(CreateUnderlineCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'r' && szEsc[1] == 'C') {
					iL += 2;
					objCommandData.Append(CreateColorCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 's' && szEsc[1] == 'C') {
					iL += 2;
					objCommandData.Append(this.CreateShadingCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'C') {
					// C takes 1 to 4: 1 is normal, 2 double width, 3 double height and 4 both. Any
					// other value consumes only 'ESC|'. A 106 error from the font size builder is
					// reported as 111.
					iL++;
					int W = 1;
					int H = 1;
					switch (iN) {
						case 1:
							break;
						case 2:
							W = 2;
							break;
						case 3:
							H = 2;
							break;
						case 4:
							W = 2;
							H = 2;
							break;
						default:
							aiNextOffset[0] = 1;
							if (bThrowException) {
								throw new PrinterCommandException(106, "It is not escape sequence.");
							}
							return objCommandData.GetBytes();
					}
					byte[] fontSizeCommand = new byte[0];
					try {
						fontSizeCommand = CreateFontSizeCommand(H, W, bThrowException);
					}catch(PrinterCommandException e) {
						if(e.GetErrorCode() == 106) {
							throw new PrinterCommandException(111, e.Message);
						}else {
							throw e;
						}
					}
					objCommandData.Append(fontSizeCommand);
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'h' && szEsc[1] == 'C') {
					// hC and vC change one dimension (default 1) and keep the other.
					// m_aiFontSize[0] is the width multiplier and [1] the height, and
					// CreateFontSizeCommand takes the height first.
					iL += 2;
					if (!bNumFlag) {
						iN = 1;
					}
					objCommandData.Append(CreateFontSizeCommand(this.m_aiFontSize[1], iN, bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'v' && szEsc[1] == 'C') {
					iL += 2;
					if (!bNumFlag) {
						iN = 1;
					}
					objCommandData.Append(CreateFontSizeCommand(iN, this.m_aiFontSize[0], bThrowException));
					bIgnoreParameter = true;
				} else if (szEsc[0] == 'f' && szEsc[1] == 'C') {
					iL += 2;
					objCommandData.Append(CreateRGBColorCommand(bNumFlag, iN, bThrowException));
					bIgnoreParameter = true;
                } else if (szEsc[0] == 'R') {
                    //message processing for Bar code
                    iL++;
                    // R builds a bar code from the next iN characters; counts over nine digits
                    // leave iL at 1, so the rest is printed as text. A zero count or too little
                    // data throws, or without exceptions a zero count consumes up to the 'R' and a
                    // short count shrinks iN to what is left.
                    string b;
                    if (iN > 999999999 || iParseByteCount > 9)
                    {
                        iL = 1;
                    }else {
                        b = strData.Substring(iOffset + 1);
                        if (b == "" || iN == 0 || b.Length < iN) {
                            if (bThrowException) {
                                throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
                            }
                            if (iN == 0) {
                                aiNextOffset[0] = iL;
                                return new byte[0];
                            }
                            else
                                iN = b.Length;
                        }
                        if (b.Length > iN) {
                            b = b.Substring(0, iN);
                        }
                        // The data passed on still holds its s...e attribute layout, which
                        // CreateBarCodeCommand splits apart.
                        byte[] barCodeCommand = CreateBarCodeCommand(iN, b, bThrowException);
                        if (this.m_iNeedFeed == -1 && barCodeCommand.Length != 0) {
                            this.m_iNeedFeed = 1;
                        }
                        objCommandData.Append(barCodeCommand);
                        bIgnoreParameter = true;
                        iL += iN;
                    }
                }
			}else if(szEsc[0] == 'R') {
				// An 'R' after an overflowing count also consumes only 'ESC|'.
				iL = 1;
			}

			// Unrecognised sequences still report the characters scanned, but throw 106 when
			// exceptions are wanted.
			aiNextOffset[0] = iL;
			if (!bIgnoreParameter) {
				if (bThrowException) {
					throw new PrinterCommandException(106, "It is not escape sequence.");
				}
			}
			return objCommandData.GetBytes();
		}

		/// <summary>
		/// The place command is created.
		/// </summary>
		/// <param name="iAlignment">Place type (default value)</param>
		/// <param name="bThrowException">Judgment if sending exception as device error</param>
		/// <returns>Distance command</returns>
		/// <exception cref="PrinterCommandException"> When bThrowException is false</exception>
		protected override byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException) {
            // Always the same four-byte placeholder ESC $ 0 0, whatever the arguments.
            // CreatePrintCommand records where it lands, and UpdateAlignment later writes the low
            // and high position bytes.
            ByteArray objCommandData = new ByteArray("\u001B$\0\0");
            return objCommandData.GetBytes();
        }

		/// <summary>
		/// Command that settles printer in base state is created.
		/// </summary>
		/// <returns>Base state command</returns>
		protected override byte[] CreateNormalCommand() {
			// The same attribute reset as CreateNormalAttributeCommand, plus a zero-position
			// alignment placeholder and a zero left margin.
			ByteArray objCommandData = new ByteArray();
			int iStation = this.m_objPrinterSetting.GetStation();
			// Under non-left alignment with text on the line, stations that allow CR get a '\r'
			// and the cursor returns to column 0.
			if (this.m_iAlignment != -1 && this.m_iCursorPosition != 0 && this.m_abCanCR[iStation]) {
				objCommandData.Append("\r");
				m_iCursorPosition = 0;
			}
			int iFontIndex = m_objPrinterSetting.GetFontIndex();
			// The font command is only sent for typeface 0.
			if (m_objPrinterSetting.GetFontTypeface() == 0) {
				objCommandData.Append(this.m_objCommandCreator.GetCommandFont(iFontIndex,
					 false, 0, 1, 1, iStation));
			}
			
			// Each attribute is reset only if it is set, except the RGB colour, which is always
			// reset. Builder failures are swallowed, so whatever was built before the failure is
			// still returned.
			try {
				if (this.m_bBold) {
					objCommandData.Append(this.CreateBoldCommand(false, false));
				}
				if (this.m_iUnderLineThickness != 0) {
					objCommandData.Append(this.CreateUnderlineCommand(true, 0, false));
                }
				if (this.m_aiFontSize[0] != 1 || this.m_aiFontSize[1] != 1) {
					objCommandData.Append(this.CreateFontSizeCommand(1, 1, false));
                }
				if (this.m_bItalic) {
					objCommandData.Append(this.CreateItalicCommand(false, false));
                }
                objCommandData.Append(this.CreateRGBColorCommand(true, 0, false));
                if (this.m_iColor != 1) {
					objCommandData.Append(this.CreateColorCommand(true, 1, false));
                }
				if (this.m_bReverseVideo) {
					objCommandData.Append(this.CreateReverseVideoCommand(false, false));
                }
				// RenewalEDA(SR3)(begin):To return the distance of the place into a default setting.
				objCommandData.Append(this.CreateAlignmentCommand(-1, false));
				objCommandData.Append(this.m_objCommandCreator.GetCommandLeftMargin(0, iStation));
				// RenewalEDA(SR3)(end)
			}catch(PrinterCommandException) {
				//do nothing
			}
			return objCommandData.GetBytes();
		}

		/// <summary>
		/// Bar code command is created.
		/// </summary>
		/// <param name="iNumber">Operation bit in order to judge bar code output ?n</param>
		/// <param name="strAttribute">Bar code attribute ?d1d2d3</param>
		/// <param name="bThrowException">Judgment if sending exception as device error</param>
		/// <returns>Bar code command</returns>
		/// <exception cref="PrinterCommandException"> When throwException is false.</exception>
		protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException) {
			// Station 1 is replaced by the slip selection for the capability and rotation lookups.
			int iStation = this.m_objPrinterSetting.GetStation();
			if (iStation == 1) {
				iStation = m_objPrinterSetting.GetSlipSelection();
			}
			bool bStnBarCodeCap = m_objPrinterCommonProperties.GetCapStnBarCode(iStation);
			if (!bStnBarCodeCap) {
				if (bThrowException) {
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			#region attribute split
			// The attribute has the form s..h..w..a..t..d<data>e. The text between s/h, h/w, w/a,
			// a/t and t/d is parsed into symbology, width, height, module width and HRI position.
			// The offset left in abStrAttr[0] is taken as the 'd' position, so the data is
			// everything between it and the final 'e'.
			string strInitAttr = "s";
			string strInitCheck1 = "h";
			string strInitCheck2 = "w";
			string strInitCheck3 = "a";
			string strInitCheck4 = "t";
			string strDelimiter = "d";
			string strEndAttr = "e";
			int[] abStrAttr = new int[1];
			abStrAttr[0] = 0;
			if (!(strAttribute.StartsWith(strInitAttr)) || !(strAttribute.EndsWith(strEndAttr))) {
				if (bThrowException) {
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			int iSymbology = ParseBarCodeAttribute(strAttribute, strInitAttr, strInitCheck1, ref abStrAttr[0]);
			int iWidth = ParseBarCodeAttribute(strAttribute, strInitCheck1, strInitCheck2, ref abStrAttr[0]);
			int iHeight = ParseBarCodeAttribute(strAttribute, strInitCheck2, strInitCheck3, ref abStrAttr[0]);	
			int iModuleWidth = ParseBarCodeAttribute(strAttribute, strInitCheck3, strInitCheck4, ref abStrAttr[0]);	
			int iHRIPosition = ParseBarCodeAttribute(strAttribute, strInitCheck4, strDelimiter, ref abStrAttr[0]);
            int startOffset = abStrAttr[0];
            int endOffset = strAttribute.Length - 1;
			// A negative symbology, a width or height of zero or less, or a missing or reversed
			// data range rejects the attribute.
			if (iSymbology < 0
				|| iWidth <= 0 	
				|| iHeight <= 0
				|| startOffset < 0 
				|| endOffset < 0
				|| startOffset > endOffset) {
				if (bThrowException) {
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			// For an attribute ending in "d4901e" with 'd' at startOffset, strData is "4901".
			string strData = strAttribute.Substring(startOffset + 1, endOffset - (startOffset + 1));
			#endregion
			// Rotations 257 and 258 (reported as Rotate90) and 259 (Rotate180) must appear in the
			// station's bar code rotation list.
			int iRotationInstruction = this.m_objPrinterSetting.GetRotationMode();
			int[] abRotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);
			if (iRotationInstruction == 258 || iRotationInstruction == 257) {
				bool bFound = false;
				for (int iLoop = 0; iLoop < abRotationList.Length; iLoop++) {
					if (abRotationList[iLoop] == iRotationInstruction) {
						bFound = true;
						break;
					}
				}
				if (!bFound) {
					if (bThrowException) {
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
					}
					return new byte[0];
				}
			}
			if (iRotationInstruction == 259) {
				bool bFound = false;
				for (int iLoop = 0; iLoop < abRotationList.Length; iLoop++) {
					if (abRotationList[iLoop] == iRotationInstruction) {
						bFound = true;
						break;
					}
				}
				if (!bFound) {
					if (bThrowException) {
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					}
					return new byte[0];
				}
			}
			// Station 4 gets no bar code.
			if(iStation == 4) {
				if (bThrowException) {
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}

			#region construct command
			ByteArray objCommandData = new ByteArray();
			// A bar code starts on its own line, so pending text is ended in the shared buffer;
			// this method's result is appended after that.
			if (m_iCursorPosition != 0) {
				FeedLine("\n", m_objTempCommandData);
			}
			bool bSetDefaultBC = false;
			// bSetDefaultBC is true for every rotation mode except 1.
			if (iRotationInstruction != 1) {
				bSetDefaultBC = true;
			}
			byte[] barCodeCommand = new byte[0];
            BaseBarCodeCommandCreator objBaseBarCodeCommandCreator = null;
            BarCodeCommandStruct objBarCodeCommandStruct = null;
            // The print service selects the symbology and builds a creator for the station, sizes,
            // HRI and rotation. It then converts the data and returns the command struct.
            // Parameter and bar code errors become 106, and anything else becomes -1; without
            // exceptions each gives an empty result.
            try {
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
                objBaseBarCodeCommandCreator
                    = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iWidth, iHeight, iModuleWidth, iHRIPosition, iRotationInstruction);
  
                byte[] barCode = m_objCommonPrinterService.ConvertBarCodeData(strData, iSymbology);
                objBarCodeCommandStruct
                     = objBaseBarCodeCommandCreator.CreateBarCodeCommand(iSymbology, barCode, bSetDefaultBC);
                barCodeCommand = objBarCodeCommandStruct.GetCommand();
            } catch (IllegalParameterException) {
                if (bThrowException) {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                } else {
                    return new byte[0];
                }
            } catch (PrintBarCodeException) {
                if (bThrowException) {
                    throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
                } else {
                    return new byte[0];
                }
            } catch (Exception) {
                if (bThrowException) {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
                }
                return new byte[0];
            }

			// The statistics count the bar code's area against the default character size and line
			// spacing, plus one bar code, before the empty-command check.
			this.m_objPrintStruct.SetCharPrintedCount(objBarCodeCommandStruct.GetHeight(), objBarCodeCommandStruct.GetWidth(), 
				m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objPrinterSetting.GetLineSpacing());
			this.m_objPrintStruct.SetBarCodePrintedCount(1);

			if (barCodeCommand.Length == 0) {
				return new byte[0];
			}
			// For 259 the bar code is wrapped in the upside-down command pair. Non-left alignment
			// is first reset with GetCommandAlignment(-1) on stations that support alignment.
			if (iRotationInstruction == 259) {
				objCommandData.Append(this.m_objCommandCreator.GetCommandUpsideDown(false));
			}
			if (this.m_iAlignment != -1 && this.m_objDeviceCapabilityStruct.GetCapAlignment(iStation)) {
				objCommandData.Append(this.m_objCommandCreator.GetCommandAlignment(-1,
					 iStation));
			}
			objCommandData.Append(barCodeCommand);
			if (iRotationInstruction == 259) {
				objCommandData.Append(this.m_objCommandCreator.GetCommandUpsideDown(true));
			}
			iStation = this.m_objPrinterSetting.GetStation();
			if (iStation == 1) {
				iStation = this.m_objPrinterSetting.GetSlipSelection();
			}
			if (iStation == 4) {
				return new byte[0];
			}
			// A bar code leaves the cursor at column 0.
			this.m_iCursorPosition = 0;
			return objCommandData.GetBytes();
			#endregion
		}

		/// <summary>
		/// Command that prints bitmap data is created.
		/// </summary>
		/// <param name="iNumber">Set bitmap number</param>
		/// <param name="bThrowException">Judgment if sending exception as device error.</param>
		/// <returns>Bitmap command</returns>
		/// <exception cref="PrinterCommandException"> When bThrowException is false</exception>
		protected override byte[] CreateBitmapCommand(int iNumber, bool bThrowException) {
			// Station resolution and rotation checks follow CreateBarCodeCommand, using the bitmap
			// capability and rotation list; bitmap numbers 1 to 20 are accepted.
			int iStation = this.m_objPrinterSetting.GetStation();
			if (iStation == 1) {
				iStation = m_objPrinterSetting.GetSlipSelection();
			}
			// RenewalEDA(SR3) start
			bool bStnBitmap = m_objPrinterCommonProperties.GetCapStnBitmap(iStation);
			if (!bStnBitmap) {
				if (bThrowException) {
					throw new PrinterCommandException(111, "Bitmap print is not supported.");
				}
				return new byte[0];
			}		
			if (iNumber < 1 || iNumber > 20) {
				if (bThrowException) {
					throw new PrinterCommandException(111, "Bitmap number is not supported.");
				}
				return new byte[0];
			}
			int iRotationInstruction = this.m_objPrinterSetting.GetRotationMode();
			int[] abRotationList = m_objPrinterCommonProperties.GetStnBitmapRotationList(iStation);
			if (iRotationInstruction == 258 || iRotationInstruction == 257) {
				bool bFound = false;
				for (int iLoop = 0; iLoop < abRotationList.Length; iLoop++) {
					if (abRotationList[iLoop] == iRotationInstruction) {
						bFound = true;
						break;
					}
				}
				if (!bFound) {
					if (bThrowException) {
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate90");
					}
				}
				return new byte[0];
			}
			// iPrintFlag is 1 normally and 259 for the 180 rotation; it is passed to the stored
			// bitmap's command builder.
			int iPrintFlag = 1;
			if (iRotationInstruction == 259) {
				bool bFound = false;
				for (int iLoop = 0; iLoop < abRotationList.Length; iLoop++) {
					if (abRotationList[iLoop] == iRotationInstruction) {
						bFound = true;
						break;
					}
				}
				if (!bFound) {
					if (bThrowException) {
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBitmapCommand.Rotate180");
					}
					return new byte[0];
				}
				iPrintFlag = 259;
			}
			if (iStation == 4) {
				if (bThrowException) {
					throw new PrinterCommandException(111, "Bitmap print is not supported.");
				}
				return new byte[0];
			}
			ByteArray objCommandData = new ByteArray();
			// As with bar codes, a pending line is ended in the shared buffer first.
			if (m_iCursorPosition != 0) {
				FeedLine("\n", m_objTempCommandData);
			}

			byte[] bitmapCommand = new byte[0];
			// If the stored bitmap's command cannot be obtained, the result is empty.
			try {
				bitmapCommand = m_objSetBitmap.GetPrintingCommand(iNumber, iPrintFlag);
			}catch(Exception) {
			}
			if (bitmapCommand.Length == 0) {
				return new byte[0];
			}

			// bUpsideDown is cleared when the bitmap's sideways image struct has bit 0x100 set in
			// its command type.
			bool bUpsideDown = true;
			// [Upsidedown]due the printer specification of the serial interface thing,
			// and does not use the upside-down command when printing a sideways full bitmap.
			if (iRotationInstruction == 259) {
				try {
					SidewayPrintImageStruct objSidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
					if (objSidewayPrintImageStruct != null) {
						int iSidewaysPrintImageMode = objSidewayPrintImageStruct.GetCommandType();
						if ((iSidewaysPrintImageMode & 0x00000100) == 0x00000100 || (iSidewaysPrintImageMode & 0x00000300) == 0x00000300) {
							bUpsideDown = false;
						}
					}
				} catch (Exception) {
					// nothing to do
				}
			}

			if (iRotationInstruction == 259) {
				if (bUpsideDown) {
					objCommandData.Append(this.m_objCommandCreator.GetCommandUpsideDown(false));
				}
			}
			if (this.m_iAlignment != -1 && this.m_objDeviceCapabilityStruct.GetCapAlignment(iStation)) {
				objCommandData.Append(this.m_objCommandCreator.GetCommandAlignment(-1,
					 iStation));
			}
			objCommandData.Append(bitmapCommand);
			if (iRotationInstruction == 259) {
				if (bUpsideDown) {
					objCommandData.Append(this.m_objCommandCreator.GetCommandUpsideDown(true));
				}
			}
			this.m_iCursorPosition = 0;
			// The statistics count the image's dot size; lookup failures only skip the count.
			SidewayPrintImageStruct objPrintImageStruct = null;
			try {
				objPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
				if (objPrintImageStruct != null) {
					this.m_objPrintStruct.SetCharPrintedCount(objPrintImageStruct.GetDotHeight(), objPrintImageStruct.GetDotHeight(), objPrintImageStruct.GetDotWidth(), 
						m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objPrinterSetting.GetLineSpacing());
				}
			} catch (PrinterImageException) {
			} catch (IllegalParameterException) {
			}
			return objCommandData.GetBytes();
		}
		#endregion
		
		#region command different for each model
		/// <summary>
		/// Command that returns character attribute to normal is created.
		/// </summary>
		/// <returns>Normal attribute command</returns>
		protected virtual byte[] CreateNormalAttributeCommand() {
			// Builds the attribute reset used by N and at the end of every print. Unlike
			// CreateNormalCommand, it does not touch alignment or margin.
			ByteArray objCommandData = new ByteArray();
			int iStation = m_objPrinterSetting.GetStation();
			if (m_iAlignment != -1 && m_iCursorPosition != 0 && m_abCanCR[iStation]) {
				objCommandData.Append("\r");
				m_iCursorPosition = 0;
			}
			int iFontIndex = m_objPrinterSetting.GetFontIndex();
			if (m_objPrinterSetting.GetFontTypeface() == 0) {
				objCommandData.Append(this.m_objCommandCreator.GetCommandFont(iFontIndex,
					 false, 0, 1, 1, iStation));
			}
			try {
				if (this.m_bBold) {
					objCommandData.Append(this.CreateBoldCommand(false, false));
				}
				if (this.m_iUnderLineThickness != 0) {
					objCommandData.Append(this.CreateUnderlineCommand(true, 0, false));
                }
				if (this.m_aiFontSize[0] != 1 || this.m_aiFontSize[1] != 1) {
					objCommandData.Append(this.CreateFontSizeCommand(1, 1, false));
                }
				if (this.m_bItalic) {
					objCommandData.Append(this.CreateItalicCommand(false, false));
                }
                objCommandData.Append(this.CreateRGBColorCommand(true, 0, false));
                if (this.m_iColor != 1) {
					objCommandData.Append(this.CreateColorCommand(true, 1, false));
                }
				if (this.m_bReverseVideo) {
					objCommandData.Append(this.CreateReverseVideoCommand(false, false));
				}
			}catch(PrinterCommandException) {
				//do nothing
			}
			return objCommandData.GetBytes();
		}

        /// <summary>
        /// Finalises the placeholder at m_iAlignmentCommandOffset: right uses line width minus
        /// measured width, center half of that, and left 0. With line width 576 and 240 measured,
        /// right gives 336, written as 0x50, 0x01, and center gives 168, written as 0xA8, 0x00.
        /// Patching only happens in absolute mode with a placeholder pending; offset, width and
        /// baseline reset regardless.
        /// </summary>
        protected virtual void UpdateAlignment(ByteArray objCommandData) {
            if (m_bAbsoluteAlign && m_iAlignmentCommandOffset != -1) {
                int l = 0;
                int widthPosition = this.m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation());
                if (m_iBeforAlignment == -3) {
                    l = widthPosition - m_iAlignmentStringWidth;
                } else if (m_iBeforAlignment == -2){
                    l = (widthPosition - m_iAlignmentStringWidth) / 2;
                } else if (m_iBeforAlignment == -1){
                    l = 0;
                }
                objCommandData.SetAt(m_iAlignmentCommandOffset + 2, l & 0xff);
                objCommandData.SetAt(m_iAlignmentCommandOffset + 3, (l & 0xff00) >> 8);
            }
            m_iAlignmentCommandOffset = -1;
            m_iAlignmentStringWidth = 0;
            m_iBeforAlignment = m_iAlignment;
        }

		/// <summary>
		/// Cut command breaking through after feeding paper is created.
		/// </summary>
		/// <param name="bNumFlag">Whether a number was specified</param>
		/// <param name="iNumber">Specified number</param>
		/// <param name="bThrowException">Judgment if sending exception as device error</param>
		/// <returns>Cut command</returns>
		protected override byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException) {
			// The cut bytes are built first but placed after the head-to-cutter unit feed.
			// Afterward the cursor is at column 0, and m_iNeedFeed becomes 0 if nothing was output
			// before.
			ByteArray cmdAfter = new ByteArray();
			cmdAfter.Append(CreatePaperCutCommand(bNumFlag, iNumber, bThrowException));
			ByteArray cmd = new ByteArray();
            m_iBeforAlignment = m_iAlignment;
            //feed up to a cutting position.
            int iStation =  this.m_objPrinterSetting.GetStation();
			int iDistanceHeadToCutter =  this.m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStation);
			cmd.Append(this.m_objCommandCreator.GetCommandUnitFeed(iDistanceHeadToCutter));
			//cutting process
			cmd.Append(cmdAfter.GetBytes());
			m_iCursorPosition = 0;
			if (cmd.Length() != 0 && this.m_iNeedFeed == -1) {
				m_iNeedFeed = 0;
			}
			return cmd.GetBytes();
		}

		/// <summary>
		/// Line feed process command is created.
		/// </summary>
		/// <param name="feedCommand">Word not to print ex) "\r", "\n"</param>
		/// <param name="objCommandData">Command data while analyzing ESC sequence</param>
		protected virtual void FeedLine(string feedCommand, ByteArray objCommandData) {
			// Appending the feed does not move earlier bytes, so the recorded placeholder offset
			// stays valid for patching. Under left alignment only the measured width is cleared.
			objCommandData.Append(feedCommand);
			if (m_iAlignment != -1) {
                m_iBeforAlignment = m_iAlignment;
				this.UpdateAlignment(objCommandData);
			}
			this.m_iAlignmentStringWidth = 0;
		}

		/// <summary>
		/// Interior variable is initialized.
		/// </summary>
		protected virtual void ResetInstance() {
			// Clears the per-print state. The kanji and CR flag arrays are recreated with three
			// entries, all false.
			if (this.m_iAlignment != -1) {
				m_iAlignmentStringWidth = 0;
				m_iAlignmentCommandOffset = -1;
			}
            m_objDeviceCapabilityStruct = null;
			m_objPrinterSetting = null;
			m_objSetBitmap = null;
			m_objCommandCreator = null;
			m_objPrinterCommonProperties = null;

            this.m_iCursorPosition = 0;

			this.m_abKanji = new bool[3];
			this.m_abCanCR = new bool[3];
			this.m_bBold = false;
			this.m_iUnderLineThickness = 0;
			this.m_bItalic = false;
			this.m_iColor = 1;
			this.m_bReverseVideo = false;
			this.m_aiFontSize = new int[] { 1, 1 };
			this.m_iAlignment = -1;
			this.m_iLogoType = 0;
		}
		#endregion
		
		#region property definitions
        /// <summary>
        /// Read-once: returns true only when m_iNeedFeed is 1, and resets it to 0, so a second read
        /// returns false.
        /// </summary>
        public virtual bool NeedFeed {
            get {
                int retVal = m_iNeedFeed;
                m_iNeedFeed = 0;
                return (retVal == 1) ? true : false;
            }
        }
        
        /// <summary>
        /// Read-once flag set when an E sequence embedded data; reading it clears it.
        /// </summary>
        public virtual bool ESCCommandIncluded {
            get {
                bool retVal = m_bESCCommandIncluded;
                m_bESCCommandIncluded = false;
                return retVal;
            }
        }
		#endregion
	}
}
