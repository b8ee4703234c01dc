/*
 * Builds the byte stream for text printed rotated 90 degrees in page mode, converting Unicode text
 * to printer bytes and laying it out with the width and height cursors inherited from
 * CommonRotatePrint. AppendPrintData walks the string one character at a time, flushing runs of
 * plain text into the current UnicodeByteArray and inserting registered user-character commands,
 * escape-sequence bytes and line breaks. CRLF closes a line by queuing the buffer and a
 * RotateLineFeedInfo into m_listRotateData. GetRotateData later replays that list, turning each
 * line record into unit-feed commands between the queued bytes, and wraps the result in page-mode
 * begin and print commands. SaveRotateData, UndoRotateData and FlushSavedRotateData bracket each
 * append, so a PrinterCommandException restores the state from before that append, and the Check
 * helpers decide whether a character counts as a two-byte glyph for the active kanji code page.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using UnicodeCharacterControl = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnicodeCharacterControl;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
	/// <p>ユニコードの回転印字用クラスです。</p>
	/// <p>Unicode'rotation printing class.</p>
	/// </summary>
	public class UnicodeRotatePrint : CommonRotatePrint
	{
		/// <summary>
		/// Kanji code page (932, 936 or 950) found in the device's character set list. It is 0
		/// until one is found, and it keeps its last value when a later list holds none of them; a
		/// nonzero value enables two-byte detection and kanji mode on buffers.
		/// </summary>
		private int m_iKanjiSet;																							// 漢字フォント退避変数
		/// <summary>
		/// True while the pending text run holds two-byte characters; a change of this flag forces
		/// the run to be flushed, so Append_Kanji and Append_Unicode never receive a mixed run.
		/// </summary>
		private bool m_bKanjiMode;																						// 漢字モード
		/// <summary>
		/// Registered user characters; while this is null the user-character branch of
		/// AppendPrintData is never taken.
		/// </summary>
		protected UnicodeCharacterControl m_objUnicodeCharacterControl;													// ユーザー文字制御クラス
		/// <summary>
		/// Passed to the UnicodeByteArray buffers this class creates, so a replacement buffer
		/// carries the same device information name.
		/// </summary>
		private string m_strDeviceInfoFileName = "";																		// デバイス情報ファイル名

		/// <summary>
		/// UnicodeRotatePrintクラスのデフォルトコンストラクタです。
		/// </summary>
		public UnicodeRotatePrint()
		{
			// Methods here cast m_objBufferData to UnicodeByteArray, so it must hold that type;
			// every assignment of it in this class creates one.
			m_objBufferData = new UnicodeByteArray();
		}

		/// <summary>
		/// デバイス情報ファイル名を保持します
		/// </summary>
		public virtual void SetDeviceInfoFileName(string strDeviceInfoFileName){
			m_strDeviceInfoFileName = strDeviceInfoFileName;
		}

		/// <summary>
		/// ユーザー文字クラスオブジェクトを設定します。
		/// </summary>
		/// <param name="objUnicodeCharacterControl"></param>
		public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl){
			m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}

		/// <summary>
		/// <p>印刷するデータの作成を行います。</p>
		/// <p>データの受け渡しにはListオブジェクトを使用します。</p>
		/// <p>印刷するデータの整列は,sendPatternに格納されているコマンドにより実行して行きます。</p>
		/// <p>Make a printing data.</p>
		/// <p>To deliver a data, I/F use List.</p>
		/// <p>Arrangement of printing data,to carry out by the instructions stored in sendPattern.</p>
		/// </summary>
		/// <param name="strData">印刷データ。Printing data</param>
		/// <param name="objPrinterSetting">プリンタ設定情報。Printer setting information</param>
		/// <param name="objPrinterCommonProperties">プリンタ共通プロパティ情報。Printer common property information</param>
		/// <exception cref="IllegalParameterException">strData、printSetting、printerCommonPropertiesにnullが指定された場合に発生します。
		/// </exception>
	 	/// <exception cref="PrinterCommandException">Rotate90°モードでない場合、および、印字データがプリンタ制限値を超えた場合に発生します。
		/// </exception>
		public override void AppendPrintData(string strData , BasePrinterSetting objPrinterSetting , PrinterCommonProperties objPrinterCommonProperties)
		{
			bool bKanji = false;
			// The scan stops at the first of 932, 936 or 950 in the list; for example {1252, 936,
			// 932} gives 936.
			int[] characterSetList = objPrinterCommonProperties.GetCharacterSetList();				// 文字コードリスト取得

			for(int iIndex = 0 ; iIndex < characterSetList.Length ; iIndex++){
				switch(characterSetList[iIndex]){
					case 932:
					case 936:
					case 950:
						bKanji = true;
						m_iKanjiSet = characterSetList[iIndex];
						break;
					default:
						break;
				}
				if(bKanji){
					break;
				}
			}
			if(strData == null){
				throw new IllegalParameterException(1004, "strData");
			}
			if(objPrinterSetting == null){
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			if(objPrinterCommonProperties == null){
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			if(!IsRotate90()){
				throw new PrinterCommandException(-1, "AppendPrintData not in Rotate 90 mode");		// ローテーションモードでない場合
			}

			// An empty string returns before the print setting, the buffer or any cursor is
			// touched.
			if(strData.Equals("")){
				return;
			}
			SetPrintSetting(objPrinterSetting);
			// Station 1 is replaced by the slip selection, so every capability lookup below uses
			// that value.
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if(iStation == 1){
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			m_objPrinterCommonProperties = objPrinterCommonProperties;
			// The rotated layout swaps the axes: characters advance along the station's maximum
			// page height, while line feeds use up the station line width.
			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);
			// iOffset is the start index of the pending text run, or -1 when there is none; every
			// AppendActualStringData call returns -1, which closes the run.
			int iOffset = -1;
			// The line spacing at the start of the call is the minimum feed per printed line;
			// characters shorter than it are padded up to it below.
			int iInitialFeed = m_objCurrentPrinterSetting.GetLineSpacing();
			int iPrintCount = 0;
			int iFeedCount = 0;

			try{
				// The snapshot is taken before any state changes. The catch below restores it on a
				// PrinterCommandException, and the finally discards it in every case.
				SaveRotateData();																				// 全データを保存しておく。エラー発生時にロールバックする為
				if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct){
					// A flexible font code page, when the device defines one for this station and
					// font (not -1), overrides the common character set.
					int iFCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation , objPrinterSetting.GetFontIndex());
					if(iFCodePage != -1) {
						m_objBufferData.SetCodePage(iFCodePage);
					}else{
						m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());				// 文字コードテーブル情報を設定		
					}
				}else{
					m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());					// 文字コードテーブル情報を設定		
				}

				((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

				((UnicodeByteArray)m_objBufferData).SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());			// 2バイトキャラクタの設定
			
				// When no kanji code page was found, kanji mode 0 is forced whatever the setting
				// says.
				if(m_iKanjiSet == 0){		// デバイスが漢字をサポートしていないとき
					((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);								// ダミーで漢字サポートなしを指定	
				}else{ 
					((UnicodeByteArray)m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());					// 漢字指定("uniJISOn","uniJISOff"のいずれか)を設定
				}

				// The strike-through helper is primed with the buffer's code page, table, charset
				// and kanji state, so its own record of the text is converted the same way; it
				// then receives text and attribute bytes alongside the buffer.
				m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStation));
				m_objESCStrikeThrough.Initialize(strData, m_objDeviceCapabilityStruct.GetHeadType(iStation),
													m_objBufferData.GetCodePage(), ((UnicodeByteArray)m_objBufferData).GetCharacterTable(),
													((UnicodeByteArray)m_objBufferData).GetInternationalCharset(),
													((UnicodeByteArray)m_objBufferData).GetKanjiMode(), m_iKanjiSet, m_objDeviceCapabilityStruct.GetTwoByteCharacter());
				m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
				ResetCharacterAttributes();
				string strText = strData;
				int iLength = strText.Length;
				// byTemporary holds a user-character command waiting to be written in place of the
				// first character of the pending run. byAfter holds the command produced on this
				// iteration and moves into byTemporary at the start of the next one.
				byte[] byTemporary = new byte[0];																// 一時保管データ
				byte[] byAfter = new byte[0];
				for(int iIndex = 0 ; iIndex < iLength ; iIndex++){
					char cCharacter = strText[iIndex];
					// Example: a user character at index 5 sets iOffset to 5 and fills byAfter; at
					// index 6 the bytes move to byTemporary, and the next flush writes them
					// followed by the text from index 6 on, skipping index 5.
					if(byAfter.Length != 0){														// すでに過去に文字追加されていたら
						byTemporary = new byte[byAfter.Length];										// 過去の文字を
						System.Array.Copy(byAfter , 0 , byTemporary , 0 , byAfter.Length);			// 一時保管変数にコピー
						byAfter = new byte[0];														// すでに文字追加されているのをクリアする。
					}
					// On a newline the pending run is flushed first, so its bytes come before the
					// line record that CRLF queues.
					if(cCharacter == '\n'){																// 改行(0x0a)は、LineFeed扱いとする
						iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);
						byTemporary = new byte[0];
						// On an empty line no character has advanced the height cursor, so a full
						// line spacing is added here after a check against m_iPageModeMaxHeight.
						if(m_iWidthCursor == 0){
							if(m_iHeightCursor + iInitialFeed > m_iPageModeMaxHeight){
								throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
							}
							m_iHeightCursor += iInitialFeed;
						}
						CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
						// A CR directly after an LF is consumed, so LF CR gives a single line
						// break.
						if(iIndex < iLength-1 && strText[iIndex+1] == '\r'){					// 0x0a (改行), 0x0d(CR)の場合は、改行のみ有効で、コマンド処理しない。
							iIndex ++;
						}
						iFeedCount ++;
					} else if(cCharacter == '\r'){														// 0x0d(CR)
						// A CR breaks the line only when something is already on it and the next
						// character is not LF; CR LF is left to the LF branch.
						iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);
						byTemporary = new byte[0];
						if(m_iWidthCursor != 0 && (iIndex >= iLength-1 || strText[iIndex+1] != '\n')) {			// 0x0d 0x0a の場合、改行のみ有効で、コマンド処理しない。
							// Devices whose minimum line spacing is 0 get a line break with zero
							// feed dots; other devices advance by the current line spacing and
							// count a feed.
							if(m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0)		// CRで復帰するプリンタの場合
							{
								CRLF(0);
							}else{
								if(m_iHeightCursor + iInitialFeed > m_iPageModeMaxHeight){
									throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
								}
								m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
								CRLF(m_objCurrentPrinterSetting.GetLineSpacing());		// 次の文字表示位置を改行する。(set character start position of newline)
								iFeedCount ++;
							}
						}
					} else if(strText.Substring(iIndex).StartsWith("\u001B|")){	// ESC |
						// For an ESC | sequence, CheckESC parses from after the two lead
						// characters, returns the command bytes and reports the consumed length
						// through the one-element iOffsetBytes array.
						iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);			// デリミタ文字追加は改行コードがないので、補足する。
						byTemporary = new byte[0];
						int[] iOffsetBytes = new int[1];
						// Cleared before CheckESC, which sets it when the sequence performs a line
						// feed.
						m_bESC_LineFeed = false;
						byte[] byAfterBytes = CheckESC(strText , iIndex + 2 , iOffsetBytes);
						// When the sequence acts as a line feed, any open strike-through is closed
						// and restarted with the current attributes, and the width cursor goes
						// back to 0.
						if(m_bESC_LineFeed){
							if(m_objESCStrikeThrough.GetStrikeThroughEnable()){
								m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
								m_objBufferData.Append(GetAttributeCommand());
							}
							m_objESCStrikeThrough.Initialize();
							m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
							m_iWidthCursor = 0;
						}
						m_objBufferData.Append(byAfterBytes);
						// Bytes from a sequence that is not a feed also go into the strike-through
						// record, so the record keeps the same attribute changes as the buffer.
						if(! m_bESC_LineFeed){
							m_objESCStrikeThrough.AddStrikeThroughData(byAfterBytes);
						}

						// Skips the consumed sequence; the loop's own increment then moves past
						// its last character.
						iIndex += iOffsetBytes[0];													// 読み込み済み領域は解析しない
						// A logo chosen by the sequence is spliced into the text right after it,
						// so the length is read again.
						if(m_iLogoType != 0){														// ローテーション印字ではconvlogo=0
							strText = InsertLogo(strText , iIndex+1 , m_iLogoType);					// ロゴ番号を付属
							iLength = strText.Length;
						}
						if(iOffsetBytes[0] > 1){
							m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
						}
					} else if(m_objUnicodeCharacterControl != null && m_objUnicodeCharacterControl.IsRegistered(cCharacter)){	// ユーザー文字登録の場合
						iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);			// デリミタ文字追加は改行コードがないので、補足する。
						byTemporary = new byte[0];

						int iCurrentInterCharset = ((UnicodeByteArray)m_objBufferData).GetISetInfo();
						int iCurrentCodeTable = ((UnicodeByteArray)m_objBufferData).GetTableInfo();
						int iCurrentCJKFlag = ((UnicodeByteArray)m_objBufferData).GetKanjiMode();

						// Before the command is requested, 65535 for the charset or table becomes
						// 0, and a CJK flag of -1 becomes 2 when a kanji code page exists and 0
						// otherwise.
						if(iCurrentInterCharset == 65535){
							iCurrentInterCharset = 0;	// 海外文字変換なし
						}
						if(iCurrentCodeTable == 65535){
							iCurrentCodeTable = 0;	// 標準文字コードページのまま
						}
						if(iCurrentCJKFlag == -1){
							if(m_iKanjiSet != 0){
								iCurrentCJKFlag = 2;
							}
							else{
								iCurrentCJKFlag = 0;
							}
						}
						byAfter = m_objUnicodeCharacterControl.GetCommand(cCharacter, iCurrentInterCharset, iCurrentCodeTable, iCurrentCJKFlag);

						// Word characters use the two-byte metrics below; other user characters
						// count as printed straight away.
						bool bPrint2Byte = false;
						// 2バイト文字(ひらがななど)
						if(!m_objUnicodeCharacterControl.IsWordChar(cCharacter)){
							bPrint2Byte = false;
							iPrintCount ++;
						}else{
							bPrint2Byte = true;
						}

						int iCharHeight = 0;
						int iHCharWidth = m_aiFontSize[0];
						int iVCharWidth = m_aiFontSize[1];
						int iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						int iBelowBaseLine = 0;
						// On the first character of the page, if the device baseline lies below
						// the character's above-baseline height, the height cursor starts at the
						// difference; for example, baseline 24 and above-baseline 18 give 6.
						// iBelowBaseLine then changes how the feed is added below.
						if(m_iHeightCursor == 0 && m_iWidthCursor == 0 && m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) > iAboveBaseLine){
							iBelowBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) - iAboveBaseLine;
							m_iHeightCursor = iBelowBaseLine;
						}

						int iCharWidth  = m_objCurrentPrinterSetting.GetCurrentCharWidth();
						int iCharHWidth = m_objCurrentPrinterSetting.GetCurrentCharHeight();
						// A two-byte glyph needs a kanji font and nonzero two-byte metrics;
						// without them the character is skipped and no cursor moves.
						if(bPrint2Byte){
							int i2ByteFontNo = m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation);
							if(i2ByteFontNo <= 0){
								continue;
							}else{
								iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
								iCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
								iCharHWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
								if(iAboveBaseLine == 0 || iCharWidth == 0 || iCharHWidth == 0){
									continue;
								}
								iPrintCount ++;
								// Entering kanji mode flushes the single-byte run, so each run
								// goes through one conversion.
								if(! m_bKanjiMode){
									iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);
									byTemporary = new byte[0];
								}
								m_bKanjiMode = true;
							}
						}else{
							if(m_bKanjiMode){
								iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);
								byTemporary = new byte[0];
							}
							m_bKanjiMode = false;
						}
						// 横1列の印字可能幅の分数
						int iMDirection = 1;
						// On stations 1 or 3 with slip rotate font type 1 and mode direction 257
						// or 258, a line may be up to twice m_iPageModeMaxWidth.
						if(iStation == 1 || iStation == 3){	// スリップの場合は1行に漢字/ASCIIがそれぞれ半角2倍で2行分印字できる。
							if(m_bSlipRotateFont && m_iSlipRotateFontType == 1){
								if(GetModeDirection() == 258 || GetModeDirection() == 257){
									iMDirection = 2;
								}
							}
						}
						// On overflow the line wraps: the pending run is flushed and CRLF starts a
						// new line before this character is placed.
						if(m_iWidthCursor + iCharWidth*iHCharWidth > m_iPageModeMaxWidth*iMDirection){		// 幅の印字領域を超えたら
							iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);			// デリミタ文字追加は改行コードがないので、補足する。
							byTemporary = new byte[0];
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}
						m_iWidthCharCursor ++ ;
						// The first character after a line break resets the above-baseline value,
						// so the new line's maximum starts from this character.
						if(m_iWidthCursor ==0 && m_iHeightCursor != 0){			// 改行後の1文字目
							m_iAboveBaseLineDots = iAboveBaseLine;
						}
						// Width advances by the character width times the horizontal size factor,
						// while height uses the vertical factor; for example, width 12 at double
						// width advances 24 dots.
						m_iWidthCursor += iCharWidth * iHCharWidth;
						iCharHeight = iCharHWidth * iVCharWidth;
						m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots , iAboveBaseLine * iVCharWidth);
						m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots , iCharHeight);

						if(iOffset == -1){														// 文字列の先頭indexを記録する。
							iOffset = iIndex;
						}
						// The line needs the character height plus underline dots, and at least
						// the line spacing. With spacing 30, a 24-dot character needs 30 (negative
						// feed 6); a later 48-dot character needs 48, so the height cursor grows
						// only by 48-30=18, because m_iFeedValue already holds 30.
						int iNextFeed = iCharHeight;
						int iNegativeFeed = 0;
						if(m_iUnderLineThickness > 0){
							m_iUnderLineDots = Math.Max(m_iUnderLineDots , m_iUnderLineThickness + 1);
							iNextFeed += m_iUnderLineDots;	// 下線が設定されている場合には、下線分も余計に改行する
						}
						if(iNextFeed < iInitialFeed ){									// 次の文字印字行の改行設定値が現在の設定値より小さい場合
							iNegativeFeed = iInitialFeed - iNextFeed;
							iNextFeed = iInitialFeed;
						}
						// Only a need taller than what the line has already reserved moves the
						// height cursor.
						if(m_iFeedValue < iNextFeed){
							bool bOnlyOneLine = false;
							int iFeedValue = 0;
							// If the need does not fit but the line was padded up to the spacing,
							// the line becomes the one-line special case, and the padding is
							// removed when that brings it back within the limit. If it still
							// overflows, the exception rolls back the whole append.
							if(m_iHeightCursor + iNextFeed > m_iPageModeMaxHeight){											
								if(iNegativeFeed != 0){
									iFeedValue = iNextFeed;
									bOnlyOneLine = true;
									int iHeightCursor_minusn = m_iHeightCursor + (iNextFeed - iNegativeFeed - m_iFeedValue);
									if (iHeightCursor_minusn <= m_iPageModeMaxHeight) {
										iNextFeed -= iNegativeFeed;							// 1行だけのコマンドにすると、負の送りが有効になる。
									}
								}
								if(m_iHeightCursor + (iNextFeed - m_iFeedValue) > m_iPageModeMaxHeight){
									throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
								}
							}
							if(!bOnlyOneLine){				// 通常の行(Normal printing line)
								// On the page's first character the cursor already holds the
								// baseline offset, so only the above-baseline height is added.
								if(iBelowBaseLine != 0){
									m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
								}else{
									m_iHeightCursor += iNextFeed - m_iFeedValue;
								}
								m_iFeedValue = iNextFeed;
							}else{							// 行だけの特殊ケース(this line is special case)
								// The special case pins the height cursor at the limit and records
								// the feed from before the padding was removed.
								m_iHeightCursor = m_iPageModeMaxHeight;
								m_iFeedValue = iFeedValue;
							}
						}
					} else if(cCharacter > 0x1f){												// TM仕様で0x1f以下はデータ表示しない。
						if(cCharacter >= 0x21 && cCharacter <= 0x7e){
							iPrintCount ++;
						}
						int iCharHeight = 0;
						int iHCharWidth = m_aiFontSize[0];
						int iVCharWidth = m_aiFontSize[1];
						int iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						int iBelowBaseLine = 0;
						if(m_iHeightCursor == 0 && m_iWidthCursor == 0 && m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) > iAboveBaseLine){
							iBelowBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) - iAboveBaseLine;
							m_iHeightCursor = iBelowBaseLine;
						}

						int iCharWidth  = m_objCurrentPrinterSetting.GetCurrentCharWidth();
						int iCharHWidth = m_objCurrentPrinterSetting.GetCurrentCharHeight();
						// Two-byte detection depends on both the kanji code page and the current
						// character set; see Check2ByteCharUnicode.
						if(Check2ByteCharUnicode(cCharacter , m_iKanjiSet , objPrinterCommonProperties.GetCharacterSet())){	// 漢字がプリンタに対して指定されていて、漢字、かな、記号が指定されている
							int i2ByteFontNo = m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation);
							if(i2ByteFontNo <= 0){
								continue;
							}else{
								iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
								iCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
								iCharHWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
								if(iAboveBaseLine == 0 || iCharWidth == 0 || iCharHWidth == 0){
									continue;
								}
								iPrintCount ++;
								if(! m_bKanjiMode){
									iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);
									byTemporary = new byte[0];
								}
								m_bKanjiMode = true;
							}
						}else{
							if(m_bKanjiMode){
								iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);
								byTemporary = new byte[0];
							}
							m_bKanjiMode = false;
						}
						int iMDirection = 1;
						if(iStation == 1 || iStation == 3){	// スリップの場合は1行に漢字/ASCIIがそれぞれ半角2倍で2行分印字できる。
							if(m_bSlipRotateFont && m_iSlipRotateFontType == 1){
								if(GetModeDirection() == 258 || GetModeDirection() == 257){
									iMDirection = 2;
								}
							}
						}
						if(m_iWidthCursor + iCharWidth*iHCharWidth > m_iPageModeMaxWidth*iMDirection){		// S2枚責票の場合には、スリップ縦長文字印刷で漢字がある場合には、印字幅が単純に2倍にならないので、補正する必要がある。  RefMacro = TM_WIDTH, LP_PRINTWIDTH
							iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);			// デリミタ文字追加は改行コードがないので、補足する。
							byTemporary = new byte[0];
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}
						m_iWidthCharCursor ++ ;
						if(m_iWidthCursor ==0 && m_iHeightCursor != 0){			// 改行後の1文字目
							m_iAboveBaseLineDots = iAboveBaseLine;
						}
						m_iWidthCursor += iCharWidth * iHCharWidth;
						iCharHeight = iCharHWidth * iVCharWidth;

						m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots , iAboveBaseLine * iVCharWidth);
						m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots , iCharHeight);

						if(iOffset == -1){														// 文字列の先頭indexを記録する。
							iOffset = iIndex;
						}
						int iNextFeed = iCharHeight;
						int iNegativeFeed = 0;
						if(m_iUnderLineThickness > 0){
							m_iUnderLineDots = Math.Max(m_iUnderLineDots , m_iUnderLineThickness + 1);
							iNextFeed += m_iUnderLineDots;	// 下線が設定されている場合には、下線分も余計に改行する
						}
						if(iNextFeed < iInitialFeed ){									// 次の文字印字行の改行設定値が現在の設定値より小さい場合
							iNegativeFeed = iInitialFeed - iNextFeed;
							iNextFeed = iInitialFeed;
						}
						if(m_iFeedValue < iNextFeed){
							bool bOnlyOneLine = false;
							int iFeedValue = 0;
							if(m_iHeightCursor + iNextFeed > m_iPageModeMaxHeight){											
								if(iNegativeFeed != 0){
									iFeedValue = iNextFeed;
									bOnlyOneLine = true;
									int iHeightCursor_minusn = m_iHeightCursor + (iNextFeed - iNegativeFeed - m_iFeedValue);
									if (iHeightCursor_minusn <= m_iPageModeMaxHeight) {
										iNextFeed -= iNegativeFeed;							// 1行だけのコマンドにすると、負の送りが有効になる。
									}
								}
								if(m_iHeightCursor + (iNextFeed - m_iFeedValue) > m_iPageModeMaxHeight){
									throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
								}
							}
							if(!bOnlyOneLine){				// 通常の行(Normal printing line)
								if(iBelowBaseLine != 0){
									m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
								}else{
									m_iHeightCursor += iNextFeed - m_iFeedValue;
								}
								m_iFeedValue = iNextFeed;
							}else{							// 行だけの特殊ケース(this line is special case)
								m_iHeightCursor = m_iPageModeMaxHeight;
								m_iFeedValue = iFeedValue;
							}
						}
					} else {																	// 印刷データ以外のコード取得.例0x00,　0x07その他印刷しない文字
						// Other control characters end the pending run and are appended without
						// conversion.
						iOffset = AppendActualStringData(strText , iOffset , iIndex , byTemporary);			// デリミタ文字追加は改行コードがないので、補足する。
						byTemporary = new byte[0];
						m_objBufferData.Append(cCharacter);
					}
				}
				// A user character at the very end leaves its command in byAfter; it is moved here
				// so the final flush writes it.
				if(byAfter.Length != 0){														// すでに過去に文字追加されていたら
					byTemporary = new byte[byAfter.Length];										// 過去の文字を
					System.Array.Copy(byAfter , 0 , byTemporary , 0 , byAfter.Length);			// 一時保管変数にコピー
					byAfter = new byte[0];														// すでに文字追加されているのをクリアする。
				}
				// The final flush up to the string length closes the last run.
				iOffset = AppendActualStringData(strText , iOffset , iLength , byTemporary);	// 行末保管分をバンド保管に逃がし去る
				byTemporary = new byte[0];
				// The normal-command bytes go into both the buffer and the strike-through record.
				byte[] abyCommand = CreateNormalCommand();	// 追加文字の印刷命令を生成し
				m_objBufferData.Append(abyCommand);			// データを格納
				m_objESCStrikeThrough.AddStrikeThroughData(abyCommand);
				ResetCharacterAttributes();					// ローテーション印字用に重ねる属性をクリアする。

				// A non-empty buffer is queued without a line record, which leaves the line open;
				// a later CRLF, including the one GetRotateData issues, closes it. The fresh
				// buffer gets its code page chosen the same way as at the start.
				if(m_objBufferData.GetBytes().Length != 0){	// 送りデータが無駄にならないように送りデータも含んでいる場合
					if(m_objESCStrikeThrough.GetStrikeThroughEnable()){
						m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
					}
					m_objESCStrikeThrough.Initialize();

					m_listRotateData.Add(m_objBufferData);
					m_objBufferData = new UnicodeByteArray();				// データを確保したら、新しいインスタンスを使用して、汚染を防ぐ
					if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct){
						int iFCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation , objPrinterSetting.GetFontIndex());
						if(iFCodePage != -1) {
							m_objBufferData.SetCodePage(iFCodePage);
						}else{
							m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());				// 文字コードテーブル情報を設定		
						}
					}else{
						m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());				// 文字コードテーブル情報を設定		
					}
					if(m_iKanjiSet == 0){		// デバイスが漢字をサポートしていないとき
						((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);								// ダミーで漢字サポートなしを指定	
					}
					// These counts describe only this call: characters printed, line feeds, and
					// one printed line.
					m_objPrintStruct.SetCharPrintedCount(iPrintCount);
					m_objPrintStruct.SetLineFeedCount(iFeedCount);
					m_objPrintStruct.SetLinePrintedCount(1);
				}
				// These values are read from m_objBufferData, which is the fresh buffer whenever
				// the previous one was just queued.
				objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
				objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
			}catch(PrinterCommandException e){
				// Only a PrinterCommandException triggers the rollback to the snapshot; any other
				// exception passes through with whatever state had been reached.
				UndoRotateData();
				throw e;
			}
			finally{
				FlushSavedRotateData();
			}
		}

		/// <summary>
		/// <p>1ページの印字データをフラッシュ(削除)して、初期状態に戻します。</p> 
		/// <p>Flush a printing data of 1page, and restore to initialized state.</p> 
		/// </summary>
		public override void FlushRotateData()
		{
			// 一部のデータを削除する。
			m_iWidthCursor = 0;
			m_iWidthCharCursor = 0;
			m_iHeightCursor = 0;
			m_objBufferData = null;
			m_objBufferData = new UnicodeByteArray();
			m_objESCStrikeThrough.FlushStrikeThroughData();
			// Clearing the list before replacing it also empties it for anything still holding the
			// old reference. Bar code margins and the snapshot are reset too, and m_objPrintStruct
			// is left null.
			m_listRotateData.Clear();
			m_listRotateData = new ArrayList();
			m_objPrintStruct = null;
			m_iBarCodeLeftMarginDots = 0;
			m_iBarCodeRightMarginDots = 0;
			FlushSavedRotateData();
		}

		/// <summary>
		/// 改行命令の解析：
		///		ユーザー文字で0x0a(改行)が組み込まれている場合
		///    （ESCコマンドを事前解析し、ユーザー文字等で0x0a(改行)含んでいる場合）
		/// </summary>
		/// <param name="iLineFeedDots"></param>
		protected override void CRLF(int iLineFeedDots)
		{
				// アンダーラインの値がフォントサイズより多くて実際の改行に足りない場合を補足する
				int iAddedBelowBaseLineDots = 0;
				// Added below-baseline dots cover an underline that does not fit in the space left
				// under the tallest character. With spacing 30 and underline 3, a tallest
				// character of 24 leaves 6, so 0 is added; 28 leaves 2, so 1 is added; 30 or more
				// adds all 3.
				if(m_iUnderLineDots != 0){
					int iRest = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
					if(iRest <= 0){
						iAddedBelowBaseLineDots = m_iUnderLineDots;
					}else if(iRest < m_iUnderLineDots){
						iAddedBelowBaseLineDots = m_iUnderLineDots - iRest;
					}else{
						iAddedBelowBaseLineDots = 0;
					}
				}
				// The line record captures this line's metrics before they are reset at the end;
				// GetRotateData uses it to work out the feeds around the line.
				RotateLineFeedInfo objRotateLineFeedInfo = new RotateLineFeedInfo();
				objRotateLineFeedInfo.SetLineFeedDots(iLineFeedDots);
				objRotateLineFeedInfo.SetMaxCharHeightDots(m_iMaxCharHeightDots);
				objRotateLineFeedInfo.SetAddedBelowBaseLineDots(iAddedBelowBaseLineDots);
				objRotateLineFeedInfo.SetWidthCursor(m_iWidthCursor);
				objRotateLineFeedInfo.SetAboveBaseLineDots(m_iAboveBaseLineDots);
				objRotateLineFeedInfo.SetInitialBaseLineDots(m_objDeviceCapabilityStruct.GetBaseLineDots(m_objCurrentPrinterSetting.GetStation()));

				// The widest line seen sets the page-mode extent that GetRotateData opens.
				if(m_iWidthCursor > m_iPageModeWidth){
					m_iPageModeWidth = m_iWidthCursor;		// 最大幅取得によりページモードを開ける縦の長さを取得する。
				}
				// An open strike-through is closed in this line's buffer and restarted with the
				// current attributes for the next line.
				if(m_objESCStrikeThrough.GetStrikeThroughEnable()){
					m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
					m_objBufferData.Append(GetAttributeCommand());
				}
				m_objESCStrikeThrough.Initialize();
				m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

				// The buffer and its line record are queued as a pair, in this order;
				// GetRotateData writes out the bytes it has collected when it meets the record.
				m_listRotateData.Add(m_objBufferData);
				m_listRotateData.Add(objRotateLineFeedInfo);
				m_objBufferData = new UnicodeByteArray();				// データを確保したら、新しいインスタンスを使用して、汚染を防ぐ
				if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct){
					int iStation = m_objCurrentPrinterSetting.GetStation();
					if(iStation == 1){
						iStation = m_objCurrentPrinterSetting.GetSlipSelection();
					}
					int iFCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation , m_objCurrentPrinterSetting.GetFontIndex());
					if(iFCodePage != -1) {
						m_objBufferData.SetCodePage(iFCodePage);
					}else{
						m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());				// 文字コードテーブル情報を設定		
					}
				}else{
					m_objBufferData.SetCodePage(m_objPrinterCommonProperties.GetCharacterSet());				// 文字コードテーブル情報を設定		
				}
				((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
				if(m_iKanjiSet == 0){		// デバイスが漢字をサポートしていないとき
					((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);								// ダミーで漢字サポートなしを指定	
				}
				// The per-line metrics start over; the height cursor is not changed here, because
				// callers adjust it themselves.
				m_iWidthCursor = 0;
				m_iMaxCharHeightDots = 0;
				m_iUnderLineDots = 0;
				m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
				m_iFeedValue = 0;
		}

		/// <summary>
		/// <p>保存した印刷データをもとに戻します。</p>
		/// <p>Return the saved printing data.</p>
		/// </summary>
		public override void UndoRotateData()
		{
			// The list is replaced by a shallow clone of the snapshot list, and the buffer is
			// rebuilt from the snapshot's bytes, with the code page chosen as when a buffer is
			// created.
			m_listRotateData.Clear();
			m_listRotateData = null;
			m_listRotateData = (ArrayList)m_ListCopyRotateData.Clone();
			m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());
			if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct){
				int iStation = m_objCurrentPrinterSetting.GetStation();
				if(iStation == 1){
					iStation = m_objCurrentPrinterSetting.GetSlipSelection();
				}
				int iFCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStation , m_objCurrentPrinterSetting.GetFontIndex());
				if(iFCodePage != -1) {
					m_objBufferData.SetCodePage(iFCodePage);
				}else{
					m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());				// 文字コードテーブル情報を設定		
				}
			}else{
				m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());				// 文字コードテーブル情報を設定		
			}
			((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
			// Strike-through data, counts, and every cursor and metric field return to their
			// snapshot values, and the snapshot is then discarded.
			m_objESCStrikeThrough.UndoStrikeThroughData();
			m_objPrintStruct.ResetCountData();
			m_iFeedValue = m_iCopyFeedValue;
			m_iPageModeMaxHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth = m_iCopyPageModeWidth;
			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;
			FlushSavedRotateData();
		}

		/// <summary>
		/// Writes strData from iOffset up to iEnd into the buffer, as kanji or as Unicode depending
		/// on m_bKanjiMode, and the same text into the strike-through record. Nothing happens when
		/// iOffset is -1, and an exception during conversion drops that run. It returns -1, so
		/// callers reset their run start.
		/// </summary>
		protected override int AppendActualStringData(String strData , int iOffset , int iEnd){
			if(iOffset != -1){
				try{
					if(m_bKanjiMode){
						((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset , iEnd-iOffset) , m_iKanjiSet);
					}else{
						((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset , iEnd-iOffset));
					}
					m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset , iEnd-iOffset) , m_bKanjiMode);
				}catch{
				}
			}
			return -1;
		}
	
		/// <summary>
		/// When a user-character command is pending, it is written first and the strike-through
		/// record gets a space in its place. The text then starts at iOffset+1, skipping the user
		/// character itself; for example, iOffset 5 and iEnd 9 write the command and then
		/// characters 6 to 8.
		/// </summary>
		protected virtual int AppendActualStringData(String strData , int iOffset , int iEnd , Byte[] abyReplaceCommand) {
			if(abyReplaceCommand == null || abyReplaceCommand.Length == 0){
				return AppendActualStringData(strData , iOffset , iEnd);
			}

			if(iOffset != -1){
				try{
					m_objBufferData.Append(abyReplaceCommand);					// ユーザー文字を一度フラッシュしてから、、、
					m_objESCStrikeThrough.AddStrikeThroughData(' ' , m_bKanjiMode);
					if(m_bKanjiMode){
						((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset+1 , iEnd-  (iOffset+1)) , m_iKanjiSet);
					}else{
						((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset+1 , iEnd-  (iOffset+1)));
					}
					m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset+1 , iEnd-  (iOffset+1)), m_bKanjiMode);
				}catch{

				}
			}
			return -1;
		}

		/// <summary>
		/// <p>ローテーション印字用のバーコードコマンドを作成します。</p>
		/// <p>書式: s(種類) h(高さ) w(幅) a(位置) t(HRI位置) d(データ) e</p>
		/// </summary>
		protected override byte[] CreateBarCodeCommand(int iNumber , String strAttribute , bool bThrowException){
			// Each path here either returns an empty array or throws; the bar code bytes reach the
			// output through AppendBarcodeData.
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if(iStation == 1){
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			bool bSupportedBarCode = m_objPrinterCommonProperties.GetCapStnBarCode(iStation);
			if(! bSupportedBarCode){
				if(bThrowException){
					throw new PrinterCommandException(111, "BC not supported.");	// バーコードをサポートしていない
				}else{
					return new byte[0];
				}
			}
			String strStartToken = "s";
			String strHeightToken = "h";
			String strWidthToken = "w";
			String strAlignToken = "a";
			String strTextPositionToken = "t";
			String strDataToken	= "d";		// d = data section
			String strEndToken = "e";
			int[] iPositions = new int[1];
			iPositions[0] = 0;
			// The attribute must start with s and end with e. Each error either throws or yields
			// an empty array, depending on bThrowException.
			if(! (strAttribute.StartsWith(strStartToken) && strAttribute.EndsWith(strEndToken))){
				if(bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");	// 埋め込み属性書式指定が正しくありません
				}else{
					return new byte[0];
				}
			}
			// The fields are read in the fixed order s, h, w, a, t, d, sharing one position index
			// that each parse advances.
			int iKind = ParseBarCodeAttribute(strAttribute, strStartToken , strHeightToken, ref iPositions[0]);	// この2文字の間のデータを取得し、開始位置は、・・・
			int iHeight = ParseBarCodeAttribute(strAttribute, strHeightToken , strWidthToken , ref iPositions[0]);	// この2文字の間のデータを取得し、開始位置は、次からになる。
			int iWidth = ParseBarCodeAttribute(strAttribute, strWidthToken , strAlignToken , ref iPositions[0]);
			int iAlign = ParseBarCodeAttribute(strAttribute, strAlignToken , strTextPositionToken , ref iPositions[0]);	// 同上
			int iTextPosition = ParseBarCodeAttribute(strAttribute, strTextPositionToken , strDataToken , ref iPositions[0]);	// 同上
			int iStartData = iPositions[0];
			int iEnd = strAttribute.Length-1;
			// Kind must be 0 or more, height and width must be positive, and the data start must
			// lie inside the string.
			if(iKind < 0 || iHeight <= 0 || iWidth <= 0 || iStartData < 0 || iEnd < 0  || iStartData > iEnd){
				if(bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}else{
					return new byte[0];
				}
			}
			// The data runs from just after iStartData up to, but not including, the final e.
			String strBarCodeData = strAttribute.Substring(iStartData+1 , iEnd-(iStartData+1));
			int iRotationMode = m_objCurrentPrinterSetting.GetRotationMode();		// 印字方向(回転コードの値)
			BaseBarCodeCommandCreator objCommandCreator = null;
			BarCodeCommandStruct objCommandStruct = null;
			try{
				m_objCommonPrinterService.SetBarCodeSymbology(iKind);
				objCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iHeight, iWidth, iAlign, iTextPosition, iRotationMode);
				PrinterCommonProperties objPrinterCommon = m_objPrinterCommonProperties;
				objCommandCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStation));
				objCommandCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
				objCommandCreator.SetPrintAreaX(objPrinterCommon.GetStnLineWidth(iStation));
				objCommandCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation));
				// Unless the text position is -11, the HRI area is the default character width
				// times the data length (for example 12 dots × 8 characters = 96) by the station
				// line height.
				if(iTextPosition != -11){
					objCommandCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) * strBarCodeData.Length);
					objCommandCreator.SetHRIFontSizeY(objPrinterCommon.GetStnLineHeight(iStation));
				}else{
					objCommandCreator.SetHRIFontSizeX(0);
					objCommandCreator.SetHRIFontSizeY(0);
				}
				byte[] byCommandData = m_objCommonPrinterService.ConvertBarCodeData(strBarCodeData, iKind);
				objCommandStruct = objCommandCreator.CreateBarCodeCommand(iKind , byCommandData , false);
				AppendBarcodeData(objCommandStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
			}catch(IllegalParameterException){
				if(bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");	// 埋め込み属性書式指定が正しくありません
				}else{
					return new byte[0];
				}
			}catch(PrintBarCodeException){
				if(bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");	// 埋め込み属性書式指定が正しくありません
				}else{
					return new byte[0];
				}
			}catch(Exception){
				if(bThrowException){
					throw new PrinterCommandException(-1 , "CommonRotatePrint.CreateBarCodeCommand.GetCommand");							// 右記以外のエラー
				}else{
					return new byte[0];
				}
			}
			return new byte[0];
		}

		/// <summary>
		/// Returns false unless the current character set is Unicode or equals the kanji code page.
		/// The character is then encoded on its own: for 932 and 950 a 2-byte result counts as
		/// two-byte, and for 936 a 2- or 4-byte result is filtered further. An exception, or any
		/// other code page, gives false.
		/// </summary>
		protected virtual bool Check2ByteCharUnicode(char cCharacter , int iKanjiSet , int iCurrentCharset){
			if((iCurrentCharset != BasePOSPrinter.PTR_CS_UNICODE)){
				if(iKanjiSet != iCurrentCharset){
					return false;
				}
			}
			bool bTwoByteFlag = false;
			System.Text.Encoding enc = null;
			System.Text.Encoder encoder = null;
			int iLength = 0;
			switch(iKanjiSet){
				case 932:
					try{
						Char[] chs = new Char[1];
						chs[0] = cCharacter;
						enc = System.Text.Encoding.GetEncoding(iKanjiSet);
						encoder = enc.GetEncoder();
						iLength = encoder.GetByteCount(chs , 0 , chs.Length , false);
						if(iLength == 2){
							bTwoByteFlag = true;
						}
					}catch(Exception){
					}
					break;
				case 950:
					try{
						Char[] chs = new Char[1];
						chs[0] = cCharacter;
						enc = System.Text.Encoding.GetEncoding(iKanjiSet);
						encoder = enc.GetEncoder();
						iLength = encoder.GetByteCount(chs , 0 , chs.Length , false);
						if(iLength == 2){
							// 2Byte チェック
							bTwoByteFlag = true;
						}
					}catch(Exception){
					}
					break;
				case 936:
					try{
						Char[] chs = new Char[1];
						chs[0] = cCharacter;
						// GB18030 (54936) is the default; a two-byte character setting of 8
						// selects GB2312 (20936), and the same setting chooses the filters in
						// Check2ByteChar and Check4ByteChar.
						int iCodePage = 54936;		// デフォルト
						if(m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8){
							iCodePage = 20936;
						}
						enc = System.Text.Encoding.GetEncoding(iCodePage);
						encoder = enc.GetEncoder();
						iLength = encoder.GetByteCount(chs , 0 , chs.Length , false);
						byte[] abyData = new byte[iLength];
						encoder.GetBytes(chs , 0 , chs.Length , abyData , 0 , false);
						if(iLength == 2){
							// 2Byte チェック
							bTwoByteFlag = Check2ByteChar(chs[0] , abyData);
						}else if(iLength == 4){
							// 4Byte チェック
							bTwoByteFlag = Check4ByteChar(chs[0] , abyData);
						}else{
							// その他
							bTwoByteFlag = false;
						}
					}catch(Exception){
					}
					break;
				default:
					break;
			}
			return bTwoByteFlag;
		}

		/// <summary>
		/// <p>ローテーション印字用に保存された回転コードが付加されたバイト配列を返す。</p>
		/// <p>Return the byte string to which the turn code saved for rotation printing was added.</p>
		/// </summary>
		/// <returns> ローテーション印字用に保存された回転コードが付加されたバイト配列。</returns>
		/// <returns>The byte string to which the turn code saved for rotation printing was added.</returns>
		public override byte[] GetRotateData()
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// With nothing queued, the result is an empty array and no commands are produced.
			if(m_listRotateData.Count == 0){
				return new byte[0];
			}
			// The snapshot is taken before the closing CRLF changes the list and the cursors.
			SaveRotateData();
			// Closes the open line, so its bytes and a line record are both in the list.
			CRLF(m_objCurrentPrinterSetting.GetLineSpacing());					// 最後の文字をフィードできるようにこのAPIの最後に配置。
			ByteArray objRotateData = new ByteArray();														// 印字命令データを格納する変数
			ByteArray objTmpData = new ByteArray();															// 印刷バッファデータ
			int iOneLineFeed = 0;																			// 改行データ
			bool bStartFlag = true;					    													// 印字バッファ先頭フラグ		
			// The bar code margins become unit feeds before and after the page; direction 258
			// swaps them.
			int iLeftMargin = m_iBarCodeLeftMarginDots;
			int iRightMargin = m_iBarCodeRightMarginDots;
			if(GetModeDirection() == 258){
				iLeftMargin = m_iBarCodeRightMarginDots;
				iRightMargin = m_iBarCodeLeftMarginDots;
			}
			if(iLeftMargin != 0){
				objRotateData.Append(m_objCommandCreator.GetCommandUnitFeed(iLeftMargin));
			}
			// Slip station 1 with rotate font type 1 uses half the page width, rounded up (301
			// becomes 151), and sets the print direction explicitly with ESC T.
			if(iStation == 1 && m_bSlipRotateFont && m_iSlipRotateFontType == 1){	// スリップが横印字横文字フォントの場合には、印字領域が限られる
				int iNewWidth = m_iPageModeWidth;
				iNewWidth /= 2;
				if((m_iPageModeWidth % 2) != 0){
					iNewWidth ++;
				}
				objRotateData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight , iNewWidth , 0 , 1));
				objRotateData.Append(m_objCommandCreator.GetCommandPageModeBegin(1));

				if(GetModeDirection() == 258){
					objRotateData.Append(new byte[]{0x1b, 0x54, 0x31});		// ESC T 1
				}else if(GetModeDirection() == 257){
					objRotateData.Append(new byte[]{0x1b, 0x54, 0x33});		// ESC T 3
				}
				objRotateData.Append(m_objCommandCreator.GetCommandPageModePrintArea(new Rectangle(0,0,m_iPageModeMaxHeight,iNewWidth)));
			}else{
				objRotateData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight , m_iPageModeWidth , 0 , 1));
				objRotateData.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection() , m_iPageModeMaxHeight , m_iPageModeWidth));
			}
			// During the replay, byte arrays collect in objTmpData and update the setting's
			// Unicode table, charset and kanji state. Each line record emits a unit feed followed
			// by the collected bytes.
			for(int iIndex = 0 ; iIndex < m_listRotateData.Count ; iIndex ++){
				object objStub = m_listRotateData[iIndex];
				if(objStub is ByteArray){
					objTmpData.Append(((ByteArray)objStub).GetBytes());
					if(objStub is UnicodeByteArray){
						m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)objStub).GetCharacterTable());
						m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)objStub).GetInternationalCharset());
						m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)objStub).GetKanjiMode());
					}
				}else if(objStub is RotateLineFeedInfo	){
					RotateLineFeedInfo objRotateLineFeedInfo = (RotateLineFeedInfo)objStub;
					// Lines with nothing printed only add their feed to the pending amount.
					if(objRotateLineFeedInfo.GetWidthCursor () == 0){												// 改行のみの行
						iOneLineFeed += objRotateLineFeedInfo.GetLineFeedDots();
					}else{
						// Before the first printed line, the feed is the above-baseline height
						// beyond the device baseline, or 0; this assignment replaces any feed
						// pending from earlier blank lines. Later lines add their above-baseline
						// height to the pending feed.
						if(bStartFlag){																				// 行の先頭の場合
							if(objRotateLineFeedInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iStation)){
								iOneLineFeed = objRotateLineFeedInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
							}else{
								iOneLineFeed = 0;
							}
						}else{
							iOneLineFeed += objRotateLineFeedInfo.GetAboveBaseLineDots();
						}
						objRotateData.Append(m_objCommandCreator.GetCommandUnitFeed(iOneLineFeed));					// 改行コマンド
						objRotateData.Append(objTmpData.GetBytes());												// 印字バッファデータ
						objTmpData = new ByteArray();
						iOneLineFeed = 0;
						// After a line is written, the pending feed is what remains below its
						// baseline. With spacing 30, tallest 24 and above-baseline 20, that is
						// 30-20=10, so a next line with above-baseline 20 lands 30 dots lower. A
						// negative result falls back to the initial baseline dots, and underline
						// dots are added last.
						if(objRotateLineFeedInfo.GetMaxCharHeightDots() > objRotateLineFeedInfo.GetLineFeedDots()){	// 1ドットの最大が、改行設定値より大きい場合(The maximum of 1 dot is larger than line spacing value.)
							if(objRotateLineFeedInfo.GetMaxCharHeightDots() != objRotateLineFeedInfo.GetAboveBaseLineDots()){
								iOneLineFeed = objRotateLineFeedInfo.GetMaxCharHeightDots() - objRotateLineFeedInfo.GetAboveBaseLineDots();
							}else{
								iOneLineFeed = objRotateLineFeedInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
							}
						}else{
							iOneLineFeed = objRotateLineFeedInfo.GetLineFeedDots() - objRotateLineFeedInfo.GetAboveBaseLineDots();
						}
						if(iOneLineFeed < 0){
							iOneLineFeed = objRotateLineFeedInfo.GetInitialBaseLineDots();
						}

						iOneLineFeed += objRotateLineFeedInfo.GetAddedBelowBaseLineDots();
						bStartFlag = false;
					}
				}
			}
			// Bytes after the last line record are appended without a feed.
			if(objTmpData.GetBytes().Length != 0){
				objRotateData.Append(objTmpData.GetBytes());
			}
			// When slip emphasis is set, bold is switched on before the page print and off after
			// it.
			if(GetSlipEmphasis()){	// 強調印字指示がある場合
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objRotateData.Append(m_objCommandCreator.GetCommandBold(iFontIndex , true , 0 , 0 , 0 ,iStation));
			}
			objRotateData.Append(m_objCommandCreator.GetCommandPagePrint());						// ページモード
			if(GetSlipEmphasis()){
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objRotateData.Append(m_objCommandCreator.GetCommandBold(iFontIndex , false , 0 , 0 , 0 , iStation));
			}
			if(iRightMargin != 0){
				objRotateData.Append(m_objCommandCreator.GetCommandUnitFeed(iRightMargin));
			}
			return objRotateData.GetBytes();
		}

		/// <summary>
		/// 2byte文字チェック
		/// </summary>
		/// <param name="cText"></param>
		/// <param name="abyText"></param>
		/// <returns></returns>
		protected virtual bool Check2ByteChar(char cText , byte[] abyText) {
			// Chooses the GB2312 or GB18030 filter by the same two-byte character setting of 8
			// that chose the code page.
			bool bJudge = false;
			if(m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8){
				bJudge = Check2ByteCharGB2312(cText , abyText);
			}else{
				bJudge = Check2ByteCharForGB18030(cText , abyText);
			}
			return bJudge;
		}

		/// <summary>
		/// 4byte文字チェック
		/// GB18030の4byteチェック
		/// </summary>
		/// <param name="cText"></param>
		/// <param name="abyText"></param>
		/// <returns></returns>
		protected virtual bool Check4ByteChar(char cText , byte[] abyText) {
			// GB2312 has no 4-byte codes, so a setting of 8 always gives false.
			bool bJudge = false;
			if(m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8){
				bJudge = false;		// GB2312には4byte文字コードページが存在しない
			}else{
				bJudge = Check4ByteCharForGB18030(cText , abyText);
			}
			return bJudge;
		}

		/// <summary>
		/// 2byte文字チェック(GB2312の場合)
		/// </summary>
		/// <param name="cText"></param>
		/// <param name="abyText"></param>
		/// <returns></returns>
		protected virtual bool Check2ByteCharGB2312(char cText , byte[] abyText) {
			// Expects at least two bytes. It rejects lead bytes below 0xA1 or from 0xF8 up, and
			// trail bytes below 0xA0 or equal to 0xFF; it then excludes the listed trail ranges
			// for lead bytes 0xA2 and 0xA4 to 0xA9, and all of 0xAA to 0xAF. For example, B0 A1
			// passes every test and returns true.
			if (abyText[0] < 0xa1) {
				return false;
			} else if (abyText[0] >= 0xf8) {
				return false;
			} else if (abyText[1] < 0xa0) {
				return false;
			} else if (abyText[1] == 0xa0 || abyText[1] == 0xff) {
				return false;
			} else {
				if (abyText[0] == 0xa2) {
					if ( 0xa0 <= abyText[1] && abyText[1] <= 0xb0) {
						return false;
					} else if ( abyText[1] == 0xe3 && abyText[1] == 0xe4 ) {
						return false;
					} else if ( abyText[1] == 0xef && abyText[1] == 0xf0 ) {
						return false;
					} else if ( abyText[1] >= 0xfd ) {
						return false;
					}
				}
				if (abyText[0] == 0xa4 && abyText[1] >= 0xf4 ) {
					return false;
				}
				if (abyText[0] == 0xa5 && abyText[1] >= 0xf7 ) {
					return false;
				}
				if (abyText[0] == 0xa6) {
					if ( 0xb9 <= abyText[1] && abyText[1] <= 0xc0) {
						return false;
					} else if(abyText[1] >= 0xd9) {
						return false;
					}
				}
				if (abyText[0] == 0xa7) {
					if ( 0xc2 <= abyText[1] && abyText[1] <= 0xd0) {
						return false;
					} else if(abyText[1] >= 0xf2) {
						return false;
					}
				}
				if (abyText[0] == 0xa8) {
					if ( 0xbb <= abyText[1] && abyText[1] <= 0xc0) {
						return false;
					} else if ( 0xc1 <= abyText[1] && abyText[1] <= 0xc4) {
						return false;
					} else if(abyText[1] >= 0xea) {
						return false;
					}
				}
				if (abyText[0] == 0xa9) {
					if ( abyText[1] <= 0xa3 ) {
						return false;
					} else if(abyText[1] >= 0xf0) {
						return false;
					}
				}

				if (0xaa <= abyText[0] && abyText[0] <= 0xaf ) {
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 2byte文字チェック(GB18030の場合)
		/// </summary>
		/// <param name="cText"></param>
		/// <param name="abyText"></param>
		/// <returns></returns>
		protected virtual bool Check2ByteCharForGB18030(char cText , byte[] abyText) {
			// Five UTF-16 code-unit ranges are rejected before the bytes are examined.
			if(cText >= 0xE766 && cText <= 0xE76B){
				return false;
			}
			if(cText >= 0xE76D && cText <= 0xE78C){
				return false;
			}
			if(cText >= 0xE797 && cText <= 0xE7C6){
				return false;
			}
			if(cText >= 0xE7C9 && cText <= 0xE7E6){
				return false;
			}
			if(cText >= 0xE7F4 && cText <= 0xE814){
				return false;
			}
			// Byte values are held as ints from 0 to 255. Lead 170–175 or 248–253 with trail
			// 161–254, and lead 161–167 with trail 64–126, return false; for example, B0 A1
			// returns true.
			int[] iByteData = new int[2];
			iByteData[0] = (byte)(abyText[0] & 0xff);
			iByteData[1] = (byte)(abyText[1] & 0xff);

			if(170 <= iByteData[0] && iByteData[0] <= 175 && 161 <= iByteData[1] && iByteData[1] <= 254) {
				return false;
			}
			if(248 <= iByteData[0] && iByteData[0] <= 253 && 161 <= iByteData[1] && iByteData[1] <= 254) {
				return false;
			}
			if(161 <= iByteData[0] && iByteData[0] <= 167 && 64 <= iByteData[1] && iByteData[1] <= 126) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// 4byte文字チェック(GB18030の場合)
		/// </summary>
		/// <param name="cText"></param>
		/// <param name="abyText"></param>
		/// <returns></returns>
		protected virtual bool Check4ByteCharForGB18030(char cText , byte[] abyText) {
			int[] iByteData = new int[4];
			iByteData[0] = (byte)(abyText[0] & 0xff);
			iByteData[1] = (byte)(abyText[1] & 0xff);
			iByteData[2] = (byte)(abyText[2] & 0xff);
			iByteData[3] = (byte)(abyText[3] & 0xff);
			// Returns true only for the byte patterns tested below; for example 81 39 EE 39 is
			// accepted, while 81 30 81 30 is not.
			if(0x81 == iByteData[0] && 0x39 == iByteData[1] && 0xee == iByteData[2] && 0x39 == iByteData[3]) {
				return true;
			}
			if(0x81 == iByteData[0] && 0x39 == iByteData[1] && 0xef <= iByteData[2] && iByteData[2] <= 0xfe && 0x30 <= iByteData[3] && iByteData[3] <= 0x39) {
				return true;
			}
			if(0xfe == iByteData[0] && 0x30 == iByteData[1] && 0x81 <= iByteData[2] && iByteData[2] <= 0xfe && 0x30 <= iByteData[3] && iByteData[3] <= 0x39) {
				return true;
			}
			if(0xfe == iByteData[0] && 0x39 == iByteData[1] && 0x81 <= iByteData[2] && iByteData[2] <= 0xfe && 0x30 <= iByteData[3] && iByteData[3] <= 0x39) {
				return true;
			}
			return false;
		}
	}
}
