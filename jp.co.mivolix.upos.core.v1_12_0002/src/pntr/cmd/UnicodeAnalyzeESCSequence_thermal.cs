/*
 * Converts a Unicode string of printer text with embedded ESC | sequences into one byte command
 * stream for a thermal printer station, using the command builders, alignment fields and
 * strike-through helper of CommonAnalyzeESCSequence_thermal. CreatePrintCommand walks the string
 * once and buffers runs of printable characters. It flushes each run through Append_Unicode or
 * Append_Kanji when the line wraps, a line break or escape arrives, the single- or double-byte
 * mode changes, or the string ends. Escape sequences go to CheckESC, which shares the output
 * buffer through m_objTempCommandData. CreateBarCodeCommand writes its pre-barcode line break into
 * that shared buffer and sets m_bESC_LineFeed, which the escape branch reads afterwards.
 * Check2ByteCharUnicode and its helpers decide whether a character is measured at kanji width, by
 * encoding it with the double-byte code page and testing the resulting bytes.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using UnicodeCharacterControl = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnicodeCharacterControl;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	
	/// <summary>
	/// Unicode仕様の印刷コマンド生成クラス。
	/// 文字コードにUnicodeを使用する印刷を行う場合に対応させる。
	/// </summary>
	/// <since>2.1.0</since>
	public class UnicodeAnalyzeESCSequence_thermal:CommonAnalyzeESCSequence_thermal
	{
		/// <summary>ライブラリファイル名</summary>
		private System.String m_strDeviceInfoFileName = "";
		/// <summary>ライブラリファイル名を設定する。</summary>
		/// <param name="strDeviceInfoFileName">ライブラリファイル名</param>
		/// <since>2.1.0</since>
		public virtual void  SetDeviceInfoFileName(System.String strDeviceInfoFileName)
		{
			// Passed unchanged to objCommandData.SetDeviceInfoName on every CreatePrintCommand
			// call; until this setter runs, the field keeps its initial value.
			m_strDeviceInfoFileName = strDeviceInfoFileName;
		}
		
		/// <summary>印刷やフラッシュを行わない制御文字を管理するクラスのインスタンス</summary>
		protected UnicodeCharacterControl m_objUnicodeCharacterControl = null;
		/// <summary>印刷やフラッシュを行わない制御文字を指定する。</summary>
		/// <param name="objUnicodeCharacterControl">印刷やフラッシュを行わない制御文字を管理するクラスのインスタンス</param>
		/// <since>2.1.0</since>
		public virtual void  SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
		{
			// CreatePrintCommand checks this for null before each lookup, so leaving it unset
			// sends every character through the escape, printable or raw control-character
			// branches instead of the registered-character branch.
			m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}
		
		/// <summary> 
		/// 印刷コマンド生成関数。
		/// </summary>
		/// <param name="strData">変換するデータ。</param>
		/// <param name="objPrinterProperties">印刷に必要な情報。</param>
		/// <param name="objPrinterSetting">プリンターの設定情報を格納するクラス。</param>
		/// <returns>印刷するデータ。</returns>
		/// <exception cref="IllegalParameterException">引数が不正な場合</exception>
		/// <since>2.1.0</since>
		public override byte[] CreatePrintCommand(System.String strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting)
		{
			
			// 戻り値
			System.Byte[] abyRetPrintData = new System.Byte[0];
			
			// Kanji Mode用のローカル変数
			int iKanjiMode = 0;
			// bTwoByte and iKanjiMode come from the first double-byte code page (932, 936 or 950)
			// in the character set list. With none of them, iKanjiMode stays 0, which later forces
			// kanji mode 0 on the buffer.
			bool bTwoByte = false;
			
			//character set list
			int[] iCharList = objPrinterProperties.GetCharacterSetList();
			
			// The loop stops at the first hit, so a list holding 936 before 932 yields iKanjiMode
			// 936 and ignores the later entry.
			for (int i = 0; i < iCharList.Length; i++)
			{
				switch (iCharList[i])
				{
					case 932:  // JIS
					case 936:  // GB
					case 950:
						bTwoByte = true;
						iKanjiMode = iCharList[i];
						break;
					
					default: 
						break;
				}
				if (bTwoByte)
					break;
			}

            // strData is checked before the other arguments. An empty string only resets the print
            // statistics for the station and returns the empty array, leaving the encoding state
            // and stored fields untouched.
            if (strData == null)
            {
                throw new IllegalParameterException(1004, "strData");    //Illegal argument
            }
            else if (strData.Equals(""))
            {
                m_objPrintStruct = new StatisticsPrintStruct(objPrinterSetting.GetStation());
                return abyRetPrintData;
            }
            

            // The properties and setting are dereferenced throughout the rest of the method, so
            // they are checked before any field is overwritten.
            if (objPrinterProperties == null)
            {
                throw new IllegalParameterException(1004, "objPrinterProperties");    //Illegal argument
            }

            if (objPrinterSetting == null)
            {
                throw new IllegalParameterException(1004, "objPrinterSetting");    //Illegal argument
            }

			// Without a command creator the method returns the empty array and leaves
			// m_objPrinterSetting and m_objPrinterCommonProperties as they were.
			if (m_objCommandCreator == null)
			{
				return abyRetPrintData;
			}
			
			// Stored in fields because CreateBarCodeCommand and the inherited helpers read
			// m_objPrinterSetting and m_objPrinterCommonProperties rather than these parameters.
			m_objPrinterSetting = objPrinterSetting;
			
			m_objPrinterCommonProperties = objPrinterProperties;

			// Index in strByteData where the pending run of ordinary characters begins; -1 means
			// nothing is buffered. Every flush extracts the text from this index up to the current
			// position, encodes it, copies it to the strike-through helper and resets this to -1.
			int iDataStart = - 1;

            // True until the first printable or registered character is measured. While true, it
            // suppresses the line-start alignment command when no alignment is set, and it forces
            // the kanji-mode switch check for the first character.
            bool bAlignFlag = true;

			// Whether the buffered run is double-byte. It selects Append_Kanji or Append_Unicode
			// at every flush, and it changes only after the old run is flushed, so one run never
			// mixes the two encodings.
			bool bKanjiFlag = false;

			// -1 means nothing has been printed or fed yet in this call; the first printed
			// character or line break sets it to 0.
			m_iNeedFeed = - 1;
			// 文字列を改行、改ページ、ESC命令ごとにごとにコマンドを生成するFont情報(改行等無視の場合はフォント切り替えごとに)
			
			int iStation = objPrinterSetting.GetStation();
			
			// A fresh statistics object per call. Character, line feed and barcode counts are
			// added to it as the string is processed.
			m_objPrintStruct = new StatisticsPrintStruct(iStation);
			m_objPrintStruct.ResetCountData();
			// Attributes are reset before the first GetAttributeCommand below seeds the
			// strike-through helper, and again at the end of the method.
			ResetCharacterAttribute();
			
			// Working copy of the input. InsertLogo can replace it with a longer string, which is
			// why iLength is refreshed there and extraction after the loop uses
			// strByteData.Length.
			String strByteData = strData;			//変換するデータ
			int iLength = strData.Length;		//変換するデータ長
			// The output buffer also carries the code page, character table, international
			// character set and kanji mode used to encode each flushed run.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray objCommandData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray();
			
			//Kanji Mode用設定

            if (this.m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                // A flexible font can carry its own code page for this station and font index. -1
                // means it has none, so the properties' character set is used, exactly as for
                // devices without the extended capability struct.
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation, objPrinterSetting.GetFontIndex());

                if (iCodePage != -1)
                {
                    objCommandData.SetCodePage(iCodePage);
                }
                else
                {
                    objCommandData.SetCodePage(objPrinterProperties.GetCharacterSet());
                }
            }
            else
            {
                objCommandData.SetCodePage(objPrinterProperties.GetCharacterSet());
            }
            
			// These casts need m_objPrinterSetting to be a UnicodePrinterSetting, otherwise they
			// throw InvalidCastException. The table, charset and kanji mode are the values the
			// previous call saved back at the end of this method, so encoding state carries over
			// between calls.
			objCommandData.SetCharacterTable(((UnicodePrinterSetting)(m_objPrinterSetting)).GetCharacterTableForUnicode());
			objCommandData.SetInternationalCharset(((UnicodePrinterSetting)(m_objPrinterSetting)).GetInternationalCharForUnicode());
			objCommandData.SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());

			// With no double-byte code page in the character set list, kanji mode is forced to 0
			// whatever the setting holds.
			if (iKanjiMode == 0)
			{
				objCommandData.SetKanjiMode(0);
			}
			else
			{
				objCommandData.SetKanjiMode(((UnicodePrinterSetting)(m_objPrinterSetting)).GetKanjiModeForUnicode());
			}
			// ライブラリファイル名を設定する。
			objCommandData.SetDeviceInfoName(m_strDeviceInfoFileName);

			// The strike-through helper keeps its own parallel copy of the current line's text and
			// commands. Initialize receives the same head type, code page, table, charset and
			// kanji values that objCommandData uses.
			m_objESCStrikeThrough.SetStrikeThroughSupported(this.m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
			
			m_objESCStrikeThrough.Initialize(strData, this.m_objDeviceCapabilityStruct.GetHeadType(iStation), objCommandData.GetCodePage(), objCommandData.GetCharacterTable(), objCommandData.GetInternationalCharset(), objCommandData.GetKanjiMode(), iKanjiMode, this.m_objDeviceCapabilityStruct.GetTwoByteCharacter());

			// Each strike-through segment starts with the current attribute command. The same pair
			// of Initialize and AddStrikeThroughData(GetAttributeCommand()) follows every line
			// break below.
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
			//文字列保存初期値
			String strTempString = "";
			
			//アライメント 初期値
			m_iAlignment = - 1;
			// Running dot width of the current line, compared against the station line width to
			// decide when to wrap.
			m_iAlignmentStringWidth = 0;
			// -1 until an alignment command has been appended. Afterwards it holds the buffer
			// length minus 4, taken right after that append.
			m_iAlignmentCommandOffset = -1;
			// Alignment in force before the last change; the escape branch compares it with
			// m_iAlignment to detect a change in the middle of a line.
			m_iBeforAlignment = -1;

			
			// 文字情報更新フラグ:印字なし文字情報の格納
			bool bCharacterCommand = false;

			// 文字情報
			byte[] abyCharacterCommand = new byte[0];
			
			//文字列長まで繰り返し
			for (int i = 0; i < iLength; i++)
			{
				// Handles the registered control character stored on the previous iteration. It is
				// measured, wrapped and aligned like a printed character before the current
				// character at i is examined.
				if (bCharacterCommand)
				{
					// 印字フォント情報の複写
					CharacterInformationStruct objCharInfoStruct = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());

                    //フラグ初期化

                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // The control character occupies one cursor position, just like a printed
                    // character.
                    m_iCursorPosition++;

                    if (!bKanjiFlag)
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

					if (bKanjiFlag)
					{
						// Width in dots is the font's kanji width times m_aiFontSize[0]; for
						// example a 24-dot width with multiplier 2 gives 48.
						int iTempWidth = objCharInfoStruct.GetKanjiWidth() * m_aiFontSize[0];

						// Wrap when the character would overflow the line. With a 576-dot line
						// already holding 540 dots, a 48-dot character gives 588 > 576, so the
						// line is broken before it.
						if (m_iAlignmentStringWidth + iTempWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
						{
							//エンコードしていない文字を入れる
							if (iDataStart != - 1)
							{
								// The stored command bytes are written before the line break so
								// they stay on the old line. The strike-through copy receives a
								// space in their place so its text keeps the same positions.
								strTempString = ExtractStringData(strByteData, iDataStart + 1, i);

								objCommandData.Append(abyCharacterCommand);
								m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);
								
								// 次へ行くことになり、文字情報は残ってる
								bCharacterCommand = false;
								
								// 2byteの場合                                
                                if (bKanjiFlag)
								{
									objCommandData.Append_Kanji(strTempString, iKanjiMode);
								}
								else
								{
									// Unicode仕様追加あり
									objCommandData.Append_Unicode(strTempString);
								}
                                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

								iDataStart = - 1;
							}

							// Closing a line: with strike-through active, its command and then the
							// attribute command are appended after the line's text, and the
							// strike-through offset is advanced by the buffer length. Otherwise
							// the offset is cleared to -1.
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

							// The strike-through copy restarts for the new line.
							m_objESCStrikeThrough.Initialize();
							m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

							// 頭出し&CR・LF
							FeedLine("\n", objCommandData);
							// Cursor is 1 rather than 0 because the character being placed becomes
							// the first one on the new line.
							m_iCursorPosition = 1;

							m_iAlignmentStringWidth = 0;
						}

						// Alignmentを出力していなかった場合出力を行う
						if (m_iAlignmentStringWidth == 0)
						{
							// PutCharacterで、パラメータがtrueでコールされた場合
							// && AlignmentがLeft(アライメント = 0や未設定 =-1の際はパラメータの判定を無視)
							if (m_iAlignment != -1 || ( ! bAlignFlag && m_iAlignment == - 1))
							{
								// At a line start an alignment command is emitted when an
								// alignment is set, or when none is set but an earlier character
								// was already measured. UpdateAlignment runs on the buffer before
								// the new command is appended.
								UpdateAlignment(objCommandData);
								objCommandData.Append(CreateAlignmentCommand(- 1, false));
								m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1 , false));

								// Points four bytes before the end of the buffer, inside the
								// command just appended; the strike-through copy records its own
								// offset the same way.
								m_iAlignmentCommandOffset = objCommandData.Length() - 4;
								//文字列幅の初期化
								m_iAlignmentStringWidth = 0;
								m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
							}
						}
						
						// Width is added after the wrap and alignment checks, so the first
						// character of a wrapped line starts the new total.
						m_iAlignmentStringWidth += iTempWidth;

						// Entering double-byte mode, or the first measured character, flushes the
						// run in the previous encoding and then sets bKanjiFlag. This happens only
						// when kanji mode is enabled for the station in m_abKanji.
						if (( ! bKanjiFlag) || bAlignFlag)
						{
							//漢字モードなら
							if (m_abKanji[iStation])
							{
								//エンコードしていない文字を入れる
								if (iDataStart != - 1)
								{
									strTempString = ExtractStringData(strByteData, iDataStart + 1, i);

									objCommandData.Append(abyCharacterCommand);
									// 次へ行くことになり、文字情報は残ってる
									bCharacterCommand = false;
                                    m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);
                                    
									//漢字モード
									// 2byteの場合
									if (bKanjiFlag)
									{
										objCommandData.Append_Kanji(strTempString, iKanjiMode);
									}
									else
									{
										// Unicode仕様追加あり
										objCommandData.Append_Unicode(strTempString);
									}
                                    m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                                    iDataStart = -1;
                                }

                                bKanjiFlag = true;
                            }
						}

                        m_objPrintStruct.SetCharPrintedCount(1);
					}
                    else
					{
						// Half-width path, the same as the kanji path above but using the font's
						// single-byte width.
						int iTempWidth = objCharInfoStruct.GetWidth() * m_aiFontSize[0];
						if (m_iAlignmentStringWidth + iTempWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
						{
							//エンコードしていない文字を入れる
							if (iDataStart != - 1)
							{
								strTempString = ExtractStringData(strByteData, iDataStart + 1, i);

								objCommandData.Append(abyCharacterCommand);
								m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);

								// 次へ行くことになり、文字情報は残ってる
								bCharacterCommand = false;
								
								//2byteの場合                                
                                if (bKanjiFlag)
								{
									objCommandData.Append_Kanji(strTempString, iKanjiMode);
								}
								else
								{
									// Unicode仕様追加あり
									objCommandData.Append_Unicode(strTempString);
								}
                                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

								iDataStart = - 1;
							}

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

							// 頭出し&CR,LF
							FeedLine("\n", objCommandData);
							m_iCursorPosition = 1;

							m_iAlignmentStringWidth = 0;
						}

						// Alignmentを出力していなかった場合出力を行う
						if (m_iAlignmentStringWidth == 0)
						{
							// PutCharacterで、パラメータがtrueでコールされた場合
							// && AlignmentがLeft(アライメント = 0や未設定 =-1の際はパラメータの判定を無視))
							if (m_iAlignment != -1 || ( ! bAlignFlag && m_iAlignment == - 1))
							{
								UpdateAlignment(objCommandData);
								objCommandData.Append(CreateAlignmentCommand(- 1, false));
								m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1 , false));
								
								m_iAlignmentCommandOffset = objCommandData.Length() - 4;
								//文字列幅の初期化
								m_iAlignmentStringWidth = 0;
								m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
							}
						}
						
						m_iAlignmentStringWidth += iTempWidth;

						// Leaving double-byte mode flushes the double-byte run, so the following
						// characters are encoded with Append_Unicode.
						if (bKanjiFlag || bAlignFlag)
						{
							//漢字モードなら
							if (m_abKanji[iStation])
							{
								//エンコードしていない文字を入れる
								if (iDataStart != - 1)
								{
									strTempString = ExtractStringData(strByteData, iDataStart + 1, i);

									objCommandData.Append(abyCharacterCommand);

									// 次へ行くことになり、文字情報は残ってる
									bCharacterCommand = false;
                                    m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);

                                    //2byteの場合
                                    if (bKanjiFlag)
									{
										objCommandData.Append_Kanji(strTempString, iKanjiMode);
									}
									else
									{
										// Unicode仕様追加あり
										objCommandData.Append_Unicode(strTempString);
									}
                                    m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

									iDataStart = - 1;
								}

								bKanjiFlag = false;
							}
						}
					}
                    // Once any character has been measured, later line starts get an alignment
                    // command even when no alignment is set.
                    bAlignFlag = false;

					// A run opens at the current index if none is open, so the character at i
					// joins it.
					if (iDataStart == - 1)
					{
						iDataStart = i;
					}
                    m_objPrintStruct.SetCharPrintedCount(1);
					
					// If no flush above already wrote the stored command bytes, they are written
					// now, ahead of the current character. The strike-through copy again gets a
					// space so its text stays in step.
					if (bCharacterCommand)
					{
						objCommandData.Append(abyCharacterCommand);
                        m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);
					}
					
					// The stored command is consumed exactly once, whichever path wrote it.
					abyCharacterCommand = new byte[0];
					
					// 文字情報クリア
					bCharacterCommand = false;
				}
				
				// Line feed: flush the run, close the strike-through segment, emit the feed, and
				// reset cursor, width and the page cursor so the next character starts a new line.
				if (strByteData[i] == '\n')
				{
					//エンコードしていない文字を入れる
					if (iDataStart != - 1)
					{
						// Extraction here starts at iDataStart itself and ends at i, so the '\n'
						// is not part of the run.
						strTempString = ExtractStringData(strByteData, iDataStart, i);
						//2byteの場合
						if (bKanjiFlag)
						{
							objCommandData.Append_Kanji(strTempString, iKanjiMode);
						}
						else
						{
							// Unicode仕様追加
							objCommandData.Append_Unicode(strTempString);
						}
                        m_objESCStrikeThrough.AddStrikeThroughData(strTempString , bKanjiFlag);
                        iDataStart = - 1;
					}
					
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
					
					//改行コード挿入
					FeedLine("\n", objCommandData);
					
					//改ページフラグ解除
					m_iWidthCursor = 0;
					// Cursor 0 marks a line start; the '\r' branch, the escape branch and the
					// final SetBuffer call all test it.
					m_iCursorPosition = 0;
					
					//文字列幅
					m_iAlignmentStringWidth = 0;
					
					//印字完了
					if (m_iNeedFeed == - 1)
					{
						m_iNeedFeed = 0;
					}
					
					//改行、改ページを印字扱い
					if (i < (iLength - 1) && strByteData[i + 1] == '\r')
					{
						// A '\r' directly after '\n' is consumed here, so "\n\r" produces a single
						// feed.
						i++;
                    }

                    // Each '\n' counts as one line feed in the statistics.
                    m_objPrintStruct.SetLineFeedCount(1);
				}
				else if (strByteData[i] == '\r')
				{
					//エンコードしていない文字を入れる
					if (iDataStart != - 1)
					{
						strTempString = ExtractStringData(strByteData, iDataStart, i);

						//2byteの場合
						if (bKanjiFlag)
						{
							objCommandData.Append_Kanji(strTempString, iKanjiMode);
						}
						else
						{
							// Unicode仕様追加
							objCommandData.Append_Unicode(strTempString);
						}
                        m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);
                        iDataStart = - 1;
					}
					
					//改行か改ページでない場合
					if (m_iCursorPosition != 0 && ( ! (i < (iLength - 1) && strByteData[i + 1] == '\n')))
					{
						// Reached only when the line has content and this '\r' is not the first
						// half of "\r\n". In "AB\r\nC" the '\r' only flushes "AB" and the '\n'
						// does the feed, and a '\r' at a line start emits nothing.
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
						
						//改行
						m_iWidthCursor = 0;
						
						// Stations that accept CR get a real carriage return, which is not counted
						// as a line feed. The others get '\n', which is counted.
						if (m_abCanCR[iStation])
						{
							//CRが使用可能な場合
							
							//改行コード挿入
							FeedLine("\r", objCommandData);
							
							//印字完了
							if (m_iNeedFeed == - 1)
							{
								m_iNeedFeed = 0;
							}
						}
						else
						{
							//改行コード挿入
							FeedLine("\n", objCommandData);
							m_objPrintStruct.SetLineFeedCount(1);
							
							//印字完了
							if (m_iNeedFeed == - 1)
							{
								m_iNeedFeed = 0;
							}
						}
						m_iCursorPosition = 0;
						
						//文字列幅
						m_iAlignmentStringWidth = 0;
					}
				}
				else if (strByteData[i] == '\u001b' && i != (iLength - 1) && strByteData[i + 1] == '|')
				{
					//エンコードしていない文字を入れる
					if (iDataStart != - 1)
					{
						// An ESC followed by '|' starts an embedded sequence, and the pending run
						// is flushed first so text and command bytes stay in order. An ESC as the
						// last character fails the test and goes to the later branches.
						strTempString = ExtractStringData(strByteData, iDataStart, i);
						//2byteの場合                        
                        if (bKanjiFlag)
						{
							objCommandData.Append_Kanji(strTempString, iKanjiMode);
						}
						else
						{
							// Unicode仕様追加
							objCommandData.Append_Unicode(strTempString);
						}
                        m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag );
                        iDataStart = - 1;
					}
					
					//ESCシーケンス解析結果格納用
					int[] iaESCLength = new int[1];
					
					// CheckESC receives the buffer through this shared field, and
					// CreateBarCodeCommand writes its line break into it, so objCommandData is
					// read back from it after the call.
					m_objTempCommandData = objCommandData;
					
					// Any exception from CheckESC is swallowed and the loop continues. abyTemp is
					// then not appended, and iaESCLength[0] stays at whatever CheckESC left, 0 if
					// it never set it.
					try
					{
						// 基本的な前処理
						m_bESC_LineFeed = false;

						//ESC解析して命令コードを生成
						byte[] abyTemp = CheckESC(strByteData, i + 2, iaESCLength, false);
						// When m_bESC_LineFeed is set during CheckESC (CreateBarCodeCommand sets
						// it), the sequence ended the line, so the strike-through segment is
						// closed before the sequence's bytes are appended.
						if (m_bESC_LineFeed)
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
						objCommandData.Append(abyTemp);
                        // Only sequences that do not end the line are copied into the
                        // strike-through buffer.
                        if (!m_bESC_LineFeed)
                        {
                            m_objESCStrikeThrough.AddStrikeThroughData(abyTemp);
                        }

                    }
                    catch
					{
						// 継続
					}
					
					// The cast requires m_objTempCommandData to still hold a UnicodeByteArray.
					objCommandData = (UnicodeByteArray) m_objTempCommandData;
					
					// If the alignment changed while text is on the line, UpdateAlignment runs for
					// that text and the width restarts.
					if (m_iBeforAlignment != m_iAlignment && m_iAlignmentStringWidth != 0)
					{
						UpdateAlignment(objCommandData);
						//文字列幅の初期化
						m_iAlignmentStringWidth = 0;
					}
					
					// AlignmentがLeft以外 アライメントコマンドを挿入していた, 同梱漢字モードの場合
					// アライメントを変更する前に出力できるデータがある場合
					if (m_iCursorPosition == 0 && m_iAlignmentStringWidth != 0)
					{
						// 先に出力する。出力コマンドを挿入する。
						m_iBeforAlignment = m_iAlignment;
						
						// Cursor 0 with a nonzero width is reached when the sequence ended the
						// line, for example after a barcode. The old alignment is recorded and
						// UpdateAlignment runs before the width is cleared.
						UpdateAlignment(objCommandData);
						//文字列幅の初期化
						m_iAlignmentStringWidth = 0;
					}
					
					//ESCシーケンスがexTmpLendもある場合を考慮
					if (iaESCLength[0] > 1)
					{
						// A reported length above 1 marks the setting as containing an escape
						// sequence.
						m_objPrinterSetting.SetIncludeEscSequence(1);
					}
					
					// i advances by the length CheckESC reported, and the loop increment then
					// moves one step further.
					i = i + iaESCLength[0];
					
					//メモリロゴを使用する設定の場合、挿入先に挿入する
					if (m_iLogoType != 0)
					{
						// With a nonzero m_iLogoType, InsertLogo inserts into the working string
						// right after the current position, and iLength is refreshed so the loop
						// also walks the inserted text.
						strByteData = InsertLogo(strByteData, i + 1, m_iLogoType);
						iLength = strByteData.Length;
					}
				}
				else if (m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(strByteData[i]))
				{
					//エンコードしていない文字を入れる
					if (iDataStart != - 1)
					{
						// A registered control character is not printed as text. The run is
						// flushed now, and the character's command bytes are computed here but
						// written only on the next iteration, or after the loop, once its width
						// has been checked against the line.
						strTempString = ExtractStringData(strByteData, iDataStart, i);
						//2byteの場合
						if (bKanjiFlag)
						{
							objCommandData.Append_Kanji(strTempString, iKanjiMode);
						}
						else
						{
							// Unicode仕様追加
							objCommandData.Append_Unicode(strTempString);
						}
                        m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);
                        iDataStart = - 1;
					}
					
                    // The buffer's current encoding, table and kanji mode select the command bytes
                    // for the registered character.
                    int iEncoding = objCommandData.GetISetInfo();
    				int iTable = objCommandData.GetTableInfo();
					int iKanjiData = objCommandData.GetKanjiMode();
					// 65535 for the encoding or the table is replaced by 0.
					if (iEncoding == 65535)
					{
						iEncoding = 0;
					}				
					if (iTable == 65535)
					{
						iTable = 0;
					}
					// A kanji mode of -1 becomes 2 when the character set list had a double-byte
					// code page, otherwise 0.
					if (iKanjiData == -1)
					{
						if (bTwoByte)
						{
							iKanjiData = 2;
						}
						else
						{
							iKanjiData = 0;
						}
					}
					abyCharacterCommand = m_objUnicodeCharacterControl.GetCommand(strByteData[i], iEncoding, iTable, iKanjiData);
                    // IsWordChar decides the width class of the stored character: true measures it
                    // at kanji width, false at single-byte width.
                    this.m_bFirstData = true;
					
					//文字印字フラグ立てる
					if ( ! m_objUnicodeCharacterControl.IsWordChar(strByteData[i]))
					{
						//半角文字
						bKanjiFlag = false;
					}
					else
					{
						//全角文字
						bKanjiFlag = true;
					}
					//文字印字
					bCharacterCommand = true;
				}
				else if (strByteData[i] > 0x1F)
				{
					// First data
					
					// 印字フォント情報の複写
					CharacterInformationStruct objCharInfoStruct = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());

					//フラグ初期化
                    if (m_iNeedFeed == -1)
                    {
                        m_iNeedFeed = 0;
                    }

                    // Each printable character advances the cursor by one, whatever its width.
                    m_iCursorPosition++;

                    // Only 0x21–0x7E are counted here, so a space or a non-ASCII character is not
                    // counted at this point; double-byte characters are counted at the end of
                    // their branch.
                    if (strByteData[i] >= 0x21 && strByteData[i] <= 0x7E)
                    {
                        m_objPrintStruct.SetCharPrintedCount(1);
                    }

                    // The width class comes from encoding the character with the kanji code page,
                    // not from its Unicode range; a false result measures it at the single-byte
                    // width.
                    if (Check2ByteCharUnicode(strByteData[i], iKanjiMode, objPrinterProperties.GetCharacterSet()))
					{
						// Kanji width times m_aiFontSize[0], compared below with the station line
						// width as in the registered-character path.
						int iTempWidth = objCharInfoStruct.GetKanjiWidth() * m_aiFontSize[0];
						//2バイトの場合
						if (m_iAlignmentStringWidth + iTempWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
						{
							//エンコードしていない文字を入れる
							if (iDataStart != - 1)
							{
								// The run is extracted up to i, so the current character is left
								// out and starts the new line.
								strTempString = ExtractStringData(strByteData, iDataStart, i);

                                //2byteの場合
                                if (bKanjiFlag)
								{
									objCommandData.Append_Kanji(strTempString, iKanjiMode);
								}
								else
								{
									// Unicode仕様追加あり
									objCommandData.Append_Unicode(strTempString);
								}
                                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                                iDataStart = - 1;
							}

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
							
							// 頭出し&CR・LF
							FeedLine("\n", objCommandData);
							m_iCursorPosition = 1;
							
							// 文字列幅
							m_iAlignmentStringWidth = 0;
						}
						
						// Alignmentを出力していなかった場合出力を行う
						if (m_iAlignmentStringWidth == 0)
						{
							// PutCharacterで、パラメータがtrueでコールされた場合
							// && AlignmentがLeft(アライメント = 0や未設定 =-1の際はパラメータの判定を無視))
							if (m_iAlignment != -1 || ( ! bAlignFlag && m_iAlignment == - 1))
							{
								// Line-start alignment, applied under the same rule as in the
								// registered-character path.
								UpdateAlignment(objCommandData);
								objCommandData.Append(CreateAlignmentCommand(- 1, false));
								m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
								
								m_iAlignmentCommandOffset = objCommandData.Length() - 4;
								
								//文字列幅の初期化
								m_iAlignmentStringWidth = 0;
								m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
							}
						}
						
						// The character's width counts toward the new line even when it triggered
						// the wrap.
						m_iAlignmentStringWidth += iTempWidth;
						if (( ! bKanjiFlag) || bAlignFlag)
						{
							//漢字モードなら
							if (m_abKanji[iStation])
							{
								//エンコードしていない文字を入れる
								if (iDataStart != - 1)
								{
									strTempString = ExtractStringData(strByteData, iDataStart, i);

                                    //2byteの場合
                                    if (bKanjiFlag)
									{
										objCommandData.Append_Kanji(strTempString, iKanjiMode);
									}
									else
									{
										// Unicode仕様追加あり
										objCommandData.Append_Unicode(strTempString);
									}
                                    m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                                    iDataStart = - 1;
                                }
								
								bKanjiFlag = true;
							}
						}
						
                        m_objPrintStruct.SetCharPrintedCount(1);
					}
					else
					{
						// 1byteの場合

						int iTempWidth = objCharInfoStruct.GetWidth() * m_aiFontSize[0];
						// Single-byte wrap check; the same steps as the kanji path, with the
						// font's single-byte width.
						if (m_iAlignmentStringWidth + iTempWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
						{
							//エンコードしていない文字を入れる
							if (iDataStart != - 1)
							{
								strTempString = ExtractStringData(strByteData, iDataStart, i);

                                //2byteの場合
                                if (bKanjiFlag)
								{
									objCommandData.Append_Kanji(strTempString, iKanjiMode);
								}
								else
								{
									// Unicode仕様追加あり
									objCommandData.Append_Unicode(strTempString);
								}
                                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                                iDataStart = - 1;
							}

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
							
							// 頭出し&CR・LF
							FeedLine("\n", objCommandData);
							m_iCursorPosition = 1;
							
							//文字列幅
							m_iAlignmentStringWidth = 0;
						}
						
						// Alignmentを出力していなかった場合出力を行う
						if (m_iAlignmentStringWidth == 0)
						{
							// PutCharacterで、パラメータがtrueでコールされた場合
							// && AlignmentがLeft(アライメント = 0や未設定 =-1の際はパラメータの判定を無視))
							if (m_iAlignment != -1 || ( ! bAlignFlag && m_iAlignment == - 1))
							{
								UpdateAlignment(objCommandData);
								objCommandData.Append(CreateAlignmentCommand(- 1, false));
								m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
								
								m_iAlignmentCommandOffset = objCommandData.Length() - 4;
								//文字列幅の初期化
								m_iAlignmentStringWidth = 0;
								m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
							}
						}
						m_iAlignmentStringWidth += iTempWidth;
						// Leaving double-byte mode flushes the double-byte run before the current
						// character opens a single-byte run.
						if (bKanjiFlag || bAlignFlag)
						{
							//漢字モードなら
							if (m_abKanji[iStation])
							{
								//エンコードしていない文字を入れる
								if (iDataStart != - 1)
								{
									strTempString = ExtractStringData(strByteData, iDataStart, i);

                                    //2byteの場合
                                    if (bKanjiFlag)
									{
										objCommandData.Append_Kanji(strTempString, iKanjiMode);
									}
									else
									{
										// Unicode仕様追加あり
										objCommandData.Append_Unicode(strTempString);
									}
                                    m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                                    iDataStart = - 1;
                                }
								
								bKanjiFlag = false;
							}
						}
					}
					
					// After the first printable character, line starts emit an alignment command
					// even without an explicit alignment.
					bAlignFlag = false;
					
					// 文字情報
					if (iDataStart == - 1)
					{
						// The run opens at the current character if none is open; later characters
						// of the same mode extend it without any work until the next flush.
						iDataStart = i;
					}
				}
				else
				{
					//エンコードしていない文字を入れる
					if (iDataStart != - 1)
					{
						// The end index is i, so the run stops before this control character.
						strTempString = ExtractStringData(strByteData, iDataStart, i);

						//2byteの場合
						if (bKanjiFlag)
						{
							objCommandData.Append_Kanji(strTempString, iKanjiMode);
						}
						else
						{
							// Unicode仕様追加あり
							objCommandData.Append_Unicode(strTempString);
						}
                        m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                        // After the run is closed, the control character is appended to the buffer
                        // directly as a command, without changing the width or the cursor.
                        iDataStart = - 1;
					}
					
					// コマンドの追加
					objCommandData.Append(strByteData[i]);
				}
			}

			// A registered control character at the very end of the string never reached the top
			// of the loop, so it is measured, wrapped and written here, with extraction running to
			// the end of the string.
			if (bCharacterCommand)
			{
				// 印字フォント情報の複写
				CharacterInformationStruct objCharInfoStruct = m_objDeviceCapabilityStruct.GetFontInfo(m_objPrinterSetting.GetFontIndex(), m_objPrinterSetting.GetStation());
				
				//フラグ初期化
                if (m_iNeedFeed == -1)
                {
                    m_iNeedFeed = 0;
                }

                m_iCursorPosition++;

                if (!bKanjiFlag)
                {
                    m_objPrintStruct.SetCharPrintedCount(1);
                }

                if (bKanjiFlag)
				{
					// Same kanji-width computation and wrap check as inside the loop.
					int iTempWidth = objCharInfoStruct.GetKanjiWidth() * m_aiFontSize[0];
					//2バイトの場合
					if (m_iAlignmentStringWidth + iTempWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
					{
						//エンコードしていない文字を入れる
						if (iDataStart != - 1)
						{
							strTempString = ExtractStringData(strByteData, iDataStart + 1, strByteData.Length);
							objCommandData.Append(abyCharacterCommand);
							m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);
							
							// 次へ行くことになり、文字情報は残ってる
							bCharacterCommand = false;

                            //2byteの場合
                            if (bKanjiFlag)
							{
								objCommandData.Append_Kanji(strTempString, iKanjiMode);
							}
							else
							{
								// Unicode仕様追加あり
								objCommandData.Append_Unicode(strTempString);
							}
                            m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                            iDataStart = - 1;
						}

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

						// 頭出し&CR・LF
						FeedLine("\n", objCommandData);
						m_iCursorPosition = 1;
						
						// 文字列幅
						m_iAlignmentStringWidth = 0;
					}
					
					// Alignmentを出力していなかった場合出力を行う
					if (m_iAlignmentStringWidth == 0)
					{
						// PutCharacterで、パラメータがtrueでコールされた場合
						// && AlignmentがLeft(アライメント = 0や未設定 =-1の際はパラメータの判定を無視))
						if (m_iAlignment != -1 || ( ! bAlignFlag && m_iAlignment == - 1))
						{
							UpdateAlignment(objCommandData);
							objCommandData.Append(CreateAlignmentCommand(- 1, false));
							m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
							
							// Offset recorded as buffer length minus 4, matching the in-loop
							// paths.
							m_iAlignmentCommandOffset = objCommandData.Length() - 4;
							//文字列幅の初期化
							m_iAlignmentStringWidth = 0;
							m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
						}
					}
					
					m_iAlignmentStringWidth += iTempWidth;
					// Mode switching is the same as in the loop, but any run extracted here ends
					// at the end of the string.
					if (( ! bKanjiFlag) || bAlignFlag)
					{
						//漢字モードなら
						if (m_abKanji[iStation])
						{
							//エンコードしていない文字を入れる
							if (iDataStart != - 1)
							{
								strTempString = ExtractStringData(strByteData, iDataStart + 1, strByteData.Length);
								objCommandData.Append(abyCharacterCommand);

								// 次へ行くことになり、文字情報は残ってる
								bCharacterCommand = false;
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);

                                //2byteの場合
                                if (bKanjiFlag)
								{
									objCommandData.Append_Kanji(strTempString, iKanjiMode);
								}
								else
								{
									// Unicode仕様追加あり
									objCommandData.Append_Unicode(strTempString);
								}
                                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                                iDataStart = - 1;
							}
							
							bKanjiFlag = true;
						}
					}

					m_objPrintStruct.SetCharPrintedCount(1);
				}
				else
				{
					// Single-byte width path for a trailing registered character.
					int iTempWidth = objCharInfoStruct.GetWidth() * m_aiFontSize[0];
					if (m_iAlignmentStringWidth + iTempWidth > m_objPrinterCommonProperties.GetStnLineWidth(m_objPrinterSetting.GetStation()))
					{
						//エンコードしていない文字を入れる
						if (iDataStart != - 1)
						{
							strTempString = ExtractStringData(strByteData, iDataStart + 1, strByteData.Length);
							objCommandData.Append(abyCharacterCommand);

							// 次へ行くことになり、文字情報は残ってる
							bCharacterCommand = false;
                            
							//2byteの場合
							if (bKanjiFlag)
							{
								objCommandData.Append_Kanji(strTempString, iKanjiMode);
							}
							else
							{
								// Unicode仕様追加あり
								objCommandData.Append_Unicode(strTempString);
							}
							// In this path the space placeholder is added after the run has been
							// encoded, but it still goes to the strike-through copy before the
							// run's text.
							m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);
							m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

							iDataStart = - 1;
						}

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

						// 頭出し&CR・LF
						FeedLine("\n", objCommandData);
						m_iCursorPosition = 1;
						
						// 文字列幅
						m_iAlignmentStringWidth = 0;
					}
					
					// Alignmentを出力していなかった場合出力を行う
					if (m_iAlignmentStringWidth == 0)
					{
						// PutCharacterで、パラメータがtrueでコールされた場合
						// && AlignmentがLeft(アライメント = 0や未設定 =-1の際はパラメータの判定を無視))
						if (m_iAlignment != -1 || ( ! bAlignFlag && m_iAlignment == - 1))
						{
							UpdateAlignment(objCommandData);
							objCommandData.Append(CreateAlignmentCommand(- 1, false));
							m_objESCStrikeThrough.AddStrikeThroughData(CreateAlignmentCommand(-1, false));
							
							m_iAlignmentCommandOffset = objCommandData.Length() - 4;
							//文字列幅の初期化
							m_iAlignmentStringWidth = 0;
							m_iStrikeThroughAlignmentCommandOffset = m_objESCStrikeThrough.GetCommandLength() - 4;
						}
					}
					
					m_iAlignmentStringWidth += iTempWidth;
					if (bKanjiFlag || bAlignFlag)
					{
						//漢字モードなら
						if (m_abKanji[iStation])
						{
							//エンコードしていない文字を入れる
							if (iDataStart != - 1)
							{
								strTempString = ExtractStringData(strByteData, iDataStart + 1, strByteData.Length);
								objCommandData.Append(abyCharacterCommand);

								// 次へ行くことになり、文字情報は残ってる
								bCharacterCommand = false;
                                m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);

                                //2byteの場合
                                if (bKanjiFlag)
								{
									objCommandData.Append_Kanji(strTempString, iKanjiMode);
								}
								else
								{
									// Unicode仕様追加あり
									objCommandData.Append_Unicode(strTempString);
								}
                                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

								iDataStart = - 1;
							}

							bKanjiFlag = false;
						}
					}
				}

				bAlignFlag = false;

                m_objPrintStruct.SetCharPrintedCount(1);
						
				// Stored command bytes not yet written by a flush are written here as the last
				// character data.
				if (bCharacterCommand)
				{
					objCommandData.Append(abyCharacterCommand);
                    m_objESCStrikeThrough.AddStrikeThroughData(' ', bKanjiFlag);
                }

				abyCharacterCommand = new byte[0];
				
				// 文字情報クリア
				iDataStart = - 1;
			}
			
			//エンコードしていない文字を入れる
			if (iDataStart != - 1)
			{
				// The remaining run is flushed to the end of the string. The strike-through
				// command follows it when enabled, but unlike at a line break the helper is not
				// reinitialized.
				strTempString = ExtractStringData(strByteData, iDataStart, strByteData.Length);
				
				//2byteの場合
				if (bKanjiFlag)
				{
					objCommandData.Append_Kanji(strTempString, iKanjiMode);
				}
				else
				{
					// Unicode仕様追加あり
					objCommandData.Append_Unicode(strTempString);
				}
                m_objESCStrikeThrough.AddStrikeThroughData(strTempString, bKanjiFlag);

                if (m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    m_iStrikeThroughAlignmentCommandOffset += objCommandData.Length();
                    objCommandData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(objCommandData.GetCharacterTable()));
                    objCommandData.Append(GetAttributeCommand());
                }
                iDataStart = -1;
			}
			
			// Text on an unfinished line with an alignment set: the alignment is recorded,
			// UpdateAlignment runs, and a new alignment command is appended.
			if (m_iCursorPosition != 0 && m_iAlignmentStringWidth != 0 && m_iAlignment != -1)
			{
				m_iBeforAlignment = m_iAlignment;
				
				UpdateAlignment(objCommandData);
				m_iAlignmentStringWidth = 0;
				
				objCommandData.Append(CreateAlignmentCommand(- 1, false));
			}
			
			m_bAbsoluteAlign = false;
			
			// Every stream that gets this far ends by returning attributes to normal.
			objCommandData.Append(CreateNormalAttributeCommand());
			
			ResetCharacterAttribute();
			
			// SetBuffer receives true when the cursor is not at a line start, that is, when
			// characters remain on an unfinished line.
			m_objPrinterSetting.SetBuffer(m_iCursorPosition == 0?false:true);
			
			abyRetPrintData = objCommandData.GetBytes();
			
			// The encoding state reached at the end is saved into the setting, and the next call
			// reads it back through the Get…ForUnicode calls at its start.
			objPrinterSetting.SetCharacterTableForUnicode(objCommandData.GetCharacterTable());
			objPrinterSetting.SetInternationalCharForUnicode(objCommandData.GetInternationalCharset());
			objPrinterSetting.SetKanjiModeForUnicode(objCommandData.GetKanjiMode());
			// ResetInstance runs last, after the result bytes have been taken from the buffer.
			ResetInstance();
			
			return abyRetPrintData;
		}
        /// <summary>
        /// 改行文字を印刷して、改行対応の命令をクリアする。
        /// </summary>
        /// <param name="feedCommand">改行文字</param>
        /// <param name="objCommandData">印刷コマンドの保存先</param>
        /// <since>2.1.0</since>
		protected internal virtual void  FeedLine(System.String feedCommand, UnicodeByteArray objCommandData)
		{
			// The feed character goes through Append_Unicode like text. Callers reset the cursor
			// themselves; only alignment and width are handled here.
			objCommandData.Append_Unicode(feedCommand);
			
			// With an alignment set, it is recorded in m_iBeforAlignment and UpdateAlignment runs
			// for the line just ended. Without one, no alignment work is done.
			if (m_iAlignment != - 1)
			{
				m_iBeforAlignment = m_iAlignment;
				UpdateAlignment(objCommandData);
			}
			
			// The width always restarts at 0 so the next line is measured from the left edge.
			m_iAlignmentStringWidth = 0;
		}
		
		/// <summary> バーコードの印刷コマンドを生成する。 </summary>
		/// <param name="iNumber">バーコードのシンボル</param>
		/// <param name="strAttribute">BarCode仕様のパラメータ</param>
		/// <param name="bThrowException">例外をスローするか否か</param>
		/// <returns>バーコードの印刷コマンド</returns>
		protected override byte[] CreateBarCodeCommand(int iNumber, System.String strAttribute, bool bThrowException)
		{
			// 選択されている用紙を決める。
			int iPaperType = m_objPrinterSetting.GetStation();
			// Station value 1 is replaced by the slip selection to choose which paper's
			// capabilities apply; the same mapping is repeated before returning.
			if (iPaperType == 1)
			{
				iPaperType = m_objPrinterSetting.GetSlipSelection();
			}
			
			// 用紙の能力を取得
			bool bSupportStnBarCode = m_objPrinterCommonProperties.GetCapStnBarCode(iPaperType);
			
			// Every failure follows one pattern: throw PrinterCommandException when
			// bThrowException is true, otherwise return an empty array.
			if ( ! bSupportStnBarCode)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			
			// パラメータ解析用の変数
			System.String strConstZeroSymbol = "s";
			System.String strConstZeroHeight = "h";
			System.String strConstZeroWidth = "w";
			System.String strConstZeroAlignment = "a";
			System.String strConstZeroTextPosition = "t";
			System.String strConstZeroBarCodeData = "d";
			System.String strConstZeroDataEnd = "e";
			// 最後の'e'までを見るために使う変数
			int[] iDataEketEnd = new int[]{0};
			
			// パラメータ必須位置チェック
			if ( ! strAttribute.StartsWith(strConstZeroSymbol) || ! strAttribute.EndsWith(strConstZeroDataEnd))
			{
				// The attribute must start with 's' and end with 'e'. Values are read in the order
				// s, h, w, a, t, d, each taken between its key and the next, and iDataEketEnd[0]
				// carries the parse position forward by ref.
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			
			// シンボル
			int iSymbolValue = ParseBarCodeAttribute(strAttribute, strConstZeroSymbol, strConstZeroHeight, ref iDataEketEnd[0]);
			// A negative symbology is rejected; height and width must be positive, while alignment
			// and text position are passed on unchecked.
			if (iSymbolValue < 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			
			// 高さ
			int iHeightValue = ParseBarCodeAttribute(strAttribute, strConstZeroHeight, strConstZeroWidth, ref iDataEketEnd[0]);
			if (iHeightValue <= 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			
			// 幅
			int iWidthValue = ParseBarCodeAttribute(strAttribute, strConstZeroWidth, strConstZeroAlignment, ref iDataEketEnd[0]);
			if (iWidthValue <= 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			
			// アライメント
			int iAlignmentValue = ParseBarCodeAttribute(strAttribute, strConstZeroAlignment, strConstZeroTextPosition, ref iDataEketEnd[0]);
			
			// HRI位置
			int iTextValue = ParseBarCodeAttribute(strAttribute, strConstZeroTextPosition, strConstZeroBarCodeData, ref iDataEketEnd[0]);
			
			// バーコードデータ
			int iDataStartPosition = iDataEketEnd[0];
			// The data lies after iDataEketEnd[0] and before the final 'e'. For a start of 10 and
			// a length of 16 it is Substring(11, 4), characters 11 to 14.
			int iDataEndPosition = strAttribute.Length - 1;
			
			// Negative positions, or a start past the last index, are rejected before Substring is
			// called.
			if (iDataStartPosition < 0 || iDataEndPosition < 0 || iDataStartPosition > iDataEndPosition)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			
			// 変換したいバーコードデータ長さ分のみの文字列を切り出す
			System.String strBarcodeData = strAttribute.Substring(iDataStartPosition + 1, (iDataEndPosition - (iDataStartPosition + 1)));
			
			// バーコード回転コード
			int iRotation = m_objPrinterSetting.GetRotationMode();
			
			// RP対応
			int[] sorceInt = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iPaperType);
			bool sorceFlag;
			// Rotate90°／Rotate270°ならば
			if (iRotation == 258 || iRotation == 257)
			{
				// 対応しているかどうか
				sorceFlag = false;
				// Rotate90 and Rotate270 (258, 257) are allowed only if listed in the paper's
				// barcode rotation list. Rotate180 (259) is checked the same way below, and other
				// rotation values skip both checks.
				for (int _barCodeLp = 0; _barCodeLp < sorceInt.Length; _barCodeLp++)
				{
					if (sorceInt[_barCodeLp] == iRotation)
					{
						sorceFlag = true;
						break;
					}
				}
				// 対応していないならば
				if (sorceFlag == false)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
					}
					return new byte[0];
				}
			}
			// Rotate180°ならば
			if (iRotation == 259)
			{
				// 対応しているかどうか
				sorceFlag = false;
				for (int _barCodeLp = 0; _barCodeLp < sorceInt.Length; _barCodeLp++)
				{
					if (sorceInt[_barCodeLp] == iRotation)
					{
						sorceFlag = true;
						break;
					}
				}
				// 対応していないならば
				if (sorceFlag == false)
				{
					if (bThrowException)
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					}
					return new byte[0];
				}
			}
			
			// Paper type 4 is rejected even when the capability check above passed.
			if (iPaperType == 4)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "BC is not supported.");
				}
				return new byte[0];
			}
			
			// 戻り値の文字列
            ByteArray objPrintData = new ByteArray();
			//CR
			if (m_iCursorPosition != 0)
			{
				// A partly filled line is broken first. The feed is written into the shared buffer
				// m_objTempCommandData, not into the bytes this method returns.
				FeedLine("\n", m_objTempCommandData);
			}

            bool bnaroFlg = false;
            if (iRotation != 1)
            {
                // Any rotation value other than 1 sets this flag, which is passed to the barcode
                // command creator.
                bnaroFlg = true;
            }

            byte[] abyBarCodeData = new byte[0];
            BaseBarCodeCommandCreator objBarCodeData = null;
            BarCodeCommandStruct objBarCodeCommandStruct = null;

            // バーコード印刷用シンボルをセット(組み込みまたは外部エミュレート用)
            try
            {
                // The symbology is set on the service before the instance is created and before
                // ConvertBarCodeData converts the data for that symbology.
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbolValue);
    
                // バーコード生成
                objBarCodeData = m_objCommonPrinterService.CreateBarCodeInstance(iPaperType, iHeightValue, iWidthValue, iAlignmentValue, iTextValue, iRotation);
                
                // バーコード生成に必要なパラメータ群を取得
                PrinterCommonProperties objPrinterCommonProperties = m_objPrinterCommonProperties;

                // The creator receives the paper's dot resolution and its printable width and
                // maximum page height.
                objBarCodeData.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iPaperType));
                objBarCodeData.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iPaperType));
                objBarCodeData.SetPrintAreaX(objPrinterCommonProperties.GetStnLineWidth(iPaperType));
                objBarCodeData.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iPaperType));
                
                // HRI文字を印字する場合
                if (iTextValue != -11)
                {
                    // HRI width is the default character width times the data length, for example
                    // 12 × 13 = 156 dots; with iTextValue -11 no HRI text is printed, so both
                    // sizes are 0.
                    objBarCodeData.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iPaperType) * strBarcodeData.Length);
                    objBarCodeData.SetHRIFontSizeY(objPrinterCommonProperties.GetStnLineHeight(iPaperType));
                }
                else
                {
                    objBarCodeData.SetHRIFontSizeX(0);
                    objBarCodeData.SetHRIFontSizeY(0);
                }
                // データ変換
                byte[] bytBarData = m_objCommonPrinterService.ConvertBarCodeData(strBarcodeData, iSymbolValue);
                
                // 指定されたシンボルのコマンドを生成
                objBarCodeCommandStruct = objBarCodeData.CreateBarCodeCommand(iSymbolValue, bytBarData, bnaroFlg);
                abyBarCodeData = objBarCodeCommandStruct.GetCommand();
            }
            catch (IllegalParameterException )
            {
                // Parameter and barcode errors map to code 106; any other exception maps to -1
                // below.
                if (bThrowException)
                {
                    // エラー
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
            catch (Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.GetCommand");
                }
                return new byte[0];
            }
            
            // Statistics are updated before the empty-command check, so a barcode that produced no
            // bytes is still counted.
            m_objPrintStruct.SetCharPrintedCount(objBarCodeCommandStruct.GetHeight(), objBarCodeCommandStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iPaperType), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iPaperType), m_objPrinterSetting.GetLineSpacing());
            m_objPrintStruct.SetBarCodePrintedCount(1);
            
            if (abyBarCodeData.Length == 0)
            {
                return new byte[0];
            }

			// 印字開始位置	（上下逆さまの場合は、印字のスタートの関係で最初に改行する)
			if (iRotation == 259)
			{
				// For Rotate180 the barcode is placed between GetCommandUpsideDown(false) and
				// GetCommandUpsideDown(true).
				objPrintData.Append(m_objCommandCreator.GetCommandUpsideDown(false));
			}

			// アライメントの設定
			if (m_iAlignment != -1 && 
				m_objDeviceCapabilityStruct.GetCapAlignment(iPaperType))
			{
				// An alignment command is added only when an alignment is set and the paper type
				// supports alignment.
				objPrintData.Append(m_objCommandCreator.GetCommandAlignment(-1, iPaperType));
			}

            // バーコード本体
            objPrintData.Append(abyBarCodeData);

            // 印字開始位置戻し
            if (iRotation == 259)
            {
				objPrintData.Append(m_objCommandCreator.GetCommandUpsideDown(true));
            }

            // The paper type is computed again from the setting, with the same station-1 mapping
            // as at the start.
            iPaperType = m_objPrinterSetting.GetStation();
            if (iPaperType == 1)
            {
                iPaperType = m_objPrinterSetting.GetSlipSelection();
            }
			if (iPaperType == 4)
			{
				return new byte[0];
			}
			else
			{
				// m_bESC_LineFeed tells the escape branch of CreatePrintCommand that the line
				// ended, so it closes the strike-through segment and keeps these bytes out of the
				// strike-through copy; cursor 0 makes the next character start a new line.
				m_bESC_LineFeed = true;
			}

            // 改行回数印刷済み
            m_iCursorPosition = 0;

            return objPrintData.GetBytes();
        }
		
        // 文字フォント情報の変更時で2バイトに変更する場合も考慮
        // 2バイト文字かどうかを判断する
        /// <summary>
        /// Unicodeの1文字が2バイト文字かどうかを判断する
        /// </summary>
        /// <param name="cCharacter">入力の1文字</param>
        /// <returns>2バイト文字ならtrueを返す</returns>
        /// <param name="iKanjiSet">漢字
        ///		　						モードが設定されているか</param>
        /// <param name="iCurrentCharset">現在の文字コード</param>
        /// <since>2.1.0</since>
        protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
        {
			// 漢字文字コードが設定されなければ(997:Unicode)
			if (iCurrentCharset != 997 && iKanjiSet != iCurrentCharset)
			{
				// When the current character set is neither 997 nor the kanji code page, nothing
				// is double-byte; for example a current set of 1252 with iKanjiSet 932 returns
				// false without encoding anything.
				return false;
			}
			
            // 初期化
            bool bTempReturn = false;

            System.Text.Encoding encoding = null;
            System.Text.Encoder encoder = null;
            int iResultByteCount = 0;

            // 受け取った文字は2バイトか判別
            switch (iKanjiSet)
            {
                // For 932 and 950 a character is double-byte exactly when the encoder yields 2
                // bytes: 'A' yields 1 and returns false, while a kanji yields 2 and returns true.
                case 932:
                {
                    // If GetEncoding or the encoder throws, the empty catch leaves the result
                    // false, so the character is measured at single-byte width.
                    try
                    {
                        char[] cTemp = new char[1];
                        cTemp[0] = cCharacter;
                        encoding = System.Text.Encoding.GetEncoding(iKanjiSet);
                        encoder = encoding.GetEncoder();
                        iResultByteCount = encoder.GetByteCount(cTemp, 0, cTemp.Length, false);

                        if (iResultByteCount == 2)
                        {
                            // 2バイトの場合
                            bTempReturn = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                }

                case 950:
                {
                    try
                    {
                        char[] cTemp = new char[1];
                        cTemp[0] = cCharacter;
                        encoding = System.Text.Encoding.GetEncoding(iKanjiSet);
                        encoder = encoding.GetEncoder();
                        iResultByteCount = encoder.GetByteCount(cTemp, 0, cTemp.Length, false);

                        if (iResultByteCount == 2)
                        {
                            // 2バイトの場合
                            bTempReturn = true;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                }

                // For 936 the encoder depends on the device: 54936 normally, 20936 when
                // GetTwoByteCharacter() is 8. The resulting bytes are then tested by the table
                // helpers instead of trusting the byte count alone.
                case 936:
                {
                    try
                    {
                        char[] cTemp = new char[1];
                        cTemp[0] = cCharacter;
                        // GB18030
                        int iTableNumber = 54936;

						if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
						{
							// GB2312
							iTableNumber = 20936;
						}

                        encoding = System.Text.Encoding.GetEncoding(iTableNumber);
                        encoder = encoding.GetEncoder();
                        iResultByteCount = encoder.GetByteCount(cTemp, 0, cTemp.Length, false); // ByteCountを取得

                        byte[] abyTemp = new byte[iResultByteCount];
                        encoder.GetBytes(cTemp, 0, cTemp.Length, abyTemp, 0, false);            // バイトコードに変換

                        // A 2-byte result goes to Check2ByteChar and a 4-byte one to
                        // Check4ByteChar; anything else, such as a 1-byte ASCII letter, is
                        // single-byte.
                        if (iResultByteCount == 2)
                        {
                            // 2byteの場合
                            bTempReturn = Check2ByteChar(cTemp[0], abyTemp);
                        }
                        else if (iResultByteCount == 4)
                        {
							bTempReturn = Check4ByteChar(cTemp[0], abyTemp);
                        }
                        else
                        {
                            bTempReturn = false;
                        }
                    }
                    catch (System.Exception)
                    {
                    }
                    break;
                }
            }
            // Any other iKanjiSet, including 0 when no double-byte code page was found, matches no
            // case and returns false.
            return bTempReturn;
        }
		
		/// <summary>
		/// Unicodeの2バイト文字からJIS, GB対応文字テーブルに無い文字を判別する
		/// </summary>
		/// <param name="cText">文字列</param>
		/// <param name="abyText">バイトコードに変換した文字列</param>
		/// <returns>対応文字テーブルにあればtrue, なければfalse</returns>
		/// <since>2.1.0</since>
		protected virtual bool Check2ByteChar(char cText, byte[] abyText)
		{
			// GetTwoByteCharacter() value 8 selects the GB2312 rules; any other value uses the
			// GB18030 rules.
			if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
			{
				return Check2ByteCharGB2312(cText, abyText);
			}
			return Check2ByteCharForGB18030(cText, abyText);
        }
		
        /// <summary>
        /// Unicodeの4バイト文字からJIS, GB対応文字テーブルに無い文字を判別する
        /// </summary>
        /// <param name="cText">文字列</param>
        /// <param name="abyText">バイトコードに変換した文字列</param>
        /// <returns>対応文字テーブルにあればtrue, なければfalse</returns>
        /// <since>2.1.0</since>
        protected virtual bool Check4ByteChar(char cText, byte[] abyText)
        {
            // With value 8 no 4-byte sequence is accepted; otherwise the GB18030 four-byte rules
            // decide.
            if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
            {
                return false;
            }
            return Check4ByteCharForGB18030(cText, abyText);
        }
		
		/// <summary>
		/// UnicodeからGB2312(GB)対応文字かどうかを判別する
		/// </summary>
		/// <param name="cText">文字列</param>
		/// <param name="abyText">バイトコードに変換した文字列</param>
		/// <returns>GB対応文字であればtrue, なければfalse</returns>
		/// <since>2.1.0</since>
		protected virtual bool Check2ByteCharGB2312(char cText, byte[] abyText)
		{
			// Lead byte must be 0xA1–0xF7 and trail byte 0xA1–0xFE. Later checks exclude
			// sub-ranges for lead bytes 0xA2 and 0xA4–0xA9 and all of 0xAA–0xAF; for example
			// {0xB0, 0xA1} passes every check and returns true, while {0xA6, 0xBA} fails in the
			// 0xA6 row.
			if (abyText[0] < 0xA1)
			{
				return false;
			}
            
			if (abyText[0] >= 0xF8)
			{
				return false;
			}
            
			if (abyText[1] < 0xA0)
			{
				return false;
			}
            
			if (abyText[1] == 0xA0 || abyText[1] == 0xFF)
			{
				return false;
			}

			if (abyText[0] == 0xA2)
			{
				if (abyText[1] >= 0xA0 && abyText[1] <= 0xB0)
				{
					return false;
				}
				
				if (abyText[1] == 0xE3 && abyText[1] == 0xE4)
				{
					return false;
				}

				if (abyText[1] == 0xEF && abyText[1] == 0xF0)
				{
					return false;
				}
				
				if (abyText[1] >= 0xFD)
				{
					return false;
				}
			}
            
			if (abyText[0] == 0xA4 && abyText[1] >= 0xF4)
			{
				return false;
			}
            
			if (abyText[0] == 0xA5 && abyText[1] >= 0xF7)
			{
				return false;
			}
            
			if (abyText[0] == 0xA6)
			{
				
				if (abyText[1] >= 0xB9 && abyText[1] <= 0xC0)
				{
					return false;
				}

				if (abyText[1] >= 0xD9)
				{
					return false;
				}
			}
            
			if (abyText[0] == 0xA7)
			{
				
				if (abyText[1] >= 0xC2 && abyText[1] <= 0xD0)
				{
					return false;
				}

				if (abyText[1] >= 0xF2)
				{
					return false;
				}
			}
            
			if (abyText[0] == 0xA8)
			{
				if (abyText[1] >= 0xBB && abyText[1] <= 0xC0)
				{
					return false;
				}
				if (abyText[1] >= 0xC1 && abyText[1] <= 0xC4)
				{
					return false;
				}

				if (abyText[1] >= 0xEA)
				{
					return false;
				}
			}
            
			if (abyText[0] == 0xA9)
			{
				if (abyText[1] <= 0xA3)
				{
					return false;
				}
				if (abyText[1] >= 0xF0)
				{
					return false;
				}
			}
            
			// Lead bytes 0xAA–0xAF are rejected whatever the trail byte; a pair that survives
			// every check returns true.
			if (abyText[0] >= 0xAA && abyText[0] <= 0xAF)
			{
				return false;
			}
			return true;	
		}
		
		/// <summary>
		/// UnicodeからGB18030対応文字かどうかを判別する
		/// </summary>
		/// <param name="cText">文字列</param>
		/// <param name="abyText">バイトコードに変換した文字列</param>
        /// <returns> 対応文字であればtrue, なければfalse</returns>
		/// <since>2.1.0</since>
		protected virtual bool Check2ByteCharForGB18030(char cText, byte[] abyText)
		{
			// Character values in these five ranges are rejected before the encoded bytes are
			// looked at.
			if (cText >= (0xe766) && cText <= (0xe76b))
			{
				return false;
			}
			if (cText >= (0xe76d) && cText <= (0xe78c))
			{
				return false;
			}
			if (cText >= (0xe797) && cText <= (0xe7c6))
			{
				return false;
			}
			if (cText >= (0xe7c9) && cText <= (0xe7e6))
			{
				return false;
			}
			if (cText >= (0xe7f4) && cText <= (0xe814))
			{
				return false;
			}
			int[] iaAbyText = new int[2];
			iaAbyText[0] = abyText[0] & 0xff;
			iaAbyText[1] = abyText[1] & 0xff;
			
			// Byte rules: lead 0xAA–0xAF or 0xF8–0xFD with trail 0xA1–0xFE is rejected, and so is
			// lead 0xA1–0xA7 with trail 0x40–0x7E. For example {0xA1, 0x50} returns false and
			// {0xB0, 0xA1} returns true.
			if (iaAbyText[0] >= (0xaa) && iaAbyText[0] <= (0xaf) && iaAbyText[1] >= (0xa1) && iaAbyText[1] <= (0xfe))
			{
				return false;
			}
			if (iaAbyText[0] >= (0xf8) && iaAbyText[0] <= (0xfd) && iaAbyText[1] >= (0xa1) && iaAbyText[1] <= (0xfe))
			{
				return false;
			}
			
			if (iaAbyText[0] >= (0xa1) && iaAbyText[0] <= (0xa7) && iaAbyText[1] >= (0x40) && iaAbyText[1] <= (0x7e))
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// UnicodeからGB18030対応文字かどうかを判別する
		/// </summary>
		/// <param name="cText">文字列</param>
		/// <param name="abyText">バイトコードに変換した文字列</param>
		/// <returns>GB対応文字であればtrue, なければfalse</returns>
		/// <since>2.1.0</since>
		protected virtual bool Check4ByteCharForGB18030(char cText, byte[] abyText)
		{
			// Callers pass exactly four bytes here. Only four byte patterns are accepted; a
			// sequence such as {0x81, 0x30, 0x81, 0x30} matches none of them and returns false.
			int[] iaAbyText = new int[4];
			iaAbyText[0] = abyText[0] & 0xff;
			iaAbyText[1] = abyText[1] & 0xff;
			iaAbyText[2] = abyText[2] & 0xff;
			iaAbyText[3] = abyText[3] & 0xff;
			
			if (iaAbyText[0] == 0x81 && iaAbyText[1] == 0x39 && iaAbyText[2] == 0xEE && iaAbyText[3] == 0x39)
			{
				return true;
			}
			
			// For example {0x81, 0x39, 0xEF, 0x30} is accepted by this check.
			if (iaAbyText[0] == 0x81 && iaAbyText[1] == 0x39 && iaAbyText[2] >= 0xEF && iaAbyText[2] <= 0xFE && iaAbyText[3] >= 0x30 && iaAbyText[3] <= 0x39)
			{
				return true;
			}
			
			if (iaAbyText[0] == 0xFE && iaAbyText[1] == 0x30 && iaAbyText[2] >= 0x81 && iaAbyText[2] <= 0xFE && iaAbyText[3] >= 0x30 && iaAbyText[3] <= 0x39)
			{
				return true;
			}
			
			if (iaAbyText[0] == 0xFE && iaAbyText[1] == 0x39 && iaAbyText[2] >= 0x81 && iaAbyText[2] <= 0xFE && iaAbyText[3] >= 0x30 && iaAbyText[3] <= 0x39)
			{
				return true;
			}
			
			return false;
		}
    }
}
