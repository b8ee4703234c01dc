/*
 * Builds page-mode print data for text rotated 90 degrees, for a printer that takes Unicode text,
 * splitting the text into measured lines. AppendPrintData walks the text one character at a time
 * and tracks width and height cursors in dots against page-mode limits. Runs of plain text go into
 * a UnicodeByteArray buffer through AppendActualStringData, and CRLF closes each line by adding
 * that buffer and a RotateLineFeedInfo record to m_listRotateData. GetRotateData later wraps the
 * list in page-mode commands and turns each record into unit feeds. AppendPrintData brackets its
 * work with SaveRotateData, UndoRotateData and FlushSavedRotateData so that a
 * PrinterCommandException restores the cursors and the list.
 */
using System;
using System.Drawing;
using System.Collections;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>UnicodeRotatePrint クラス の概要の説明です。</summary>
	/// <since>1.13</since>
	public class UnicodeRotatePrint : CommonRotatePrint
	{
		/// <summary>
		/// Kanji character set chosen by AppendPrintData: the first entry of the character set list
		/// that is SHIFT_JIS, SIMPLIFIED_CHINESE or TRADITIONAL_CHINESE. A call whose list holds
		/// none of these leaves the earlier value in place. The value 0 selects kanji mode 0 on new
		/// buffers, and it picks the one-byte path in the control-character branch.
		/// </summary>
		private int m_iKanjiSet = 0;
		/// <summary>
		/// True while the pending run of text holds two-byte characters. When a character of the
		/// other kind arrives, the pending run is flushed first, so Append_Kanji and Append_Unicode
		/// each receive a run of a single kind. The field keeps its value between calls.
		/// </summary>
		private bool m_bKanjiMode = false;
		/// <summary>
		/// Passed to each UnicodeByteArray set up in AppendPrintData, CRLF and UndoRotateData
		/// through SetDeviceInfoName. Changing it affects only buffers created afterwards.
		/// </summary>
		private string m_strDeviceInfoFileName = "";
		/// <summary>
		/// UnicodeRotatePrint クラスのインスタンスを初期化
		/// します。
		/// </summary>
		/// <since>1.13</since>
		public UnicodeRotatePrint()
		{
			// The casts to UnicodeByteArray throughout this class depend on the inherited buffer
			// being of that type, so every replacement buffer in this class is also created as a
			// UnicodeByteArray.
			m_objBufferData = new UnicodeByteArray();
		}
		/// <summary>
		/// ExtentionFontDeviceの場合は、DeviceInfoファイルの
		/// 名称を設定します。
		/// </summary>
		/// <param name="strDeviceInfoFileName">DeviceInfoファイルの名称</param>
		/// <since>1.13</since>
		public virtual void SetDeviceInfoFileName(String strDeviceInfoFileName){
			// Only stored here. The name reaches the current buffer on the next AppendPrintData
			// call, and later buffers at their creation.
			m_strDeviceInfoFileName = strDeviceInfoFileName;
		}

		#region UnicodeCharacterControl - CS_Support_JapanDomestic_v1.13.001 - 2008/04/05
		/// <summary>
		/// UnicodeCharacterControl インスタンスを設定します。
		/// </summary>
		/// <param name="objUnicodeCharacterControl">UnicodeCharacterControl インスタンス</param>
		/// <since>1.13</since>
		public virtual void SetUnicodeCharacterControl(UnicodeCharacterControl objUnicodeCharacterControl)
		{
			// Passing null switches off the registered-character branch of AppendPrintData, so
			// every character then takes the ordinary or control path.
			m_objUnicodeCharacterControl = objUnicodeCharacterControl;
		}
		/// <summary>
		/// UnicodeCharacterControlの制御情報を保持しておくためのプロパティです。
		/// </summary>
		protected jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeCharacterControl m_objUnicodeCharacterControl = null;
		#endregion UnicodeCharacterControl - CS_Support_JapanDomestic_v1.13.001 - 2008/04/05

		/// <summary>
		/// 180度回転印字データを作成するI/Fです。
		/// </summary>
		/// <param name="strData">[IN] 印字データ</param>
		/// <param name="objPrinterSetting">[IN] プリンタ設定情報</param>
		/// <param name="objPrinterCommonProperties">[IN] プリンタ共通情報</param>
		/// <since>1.13</since>
		public override void AppendPrintData(String strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			// Scans the station's character set list and stops at the first kanji-capable code
			// page. For example, a list of {UNICODE, SHIFT_JIS, TRADITIONAL_CHINESE} sets
			// m_iKanjiSet to SHIFT_JIS.
			bool handled = false;
			// check target code
			int[] codes	= objPrinterCommonProperties.GetCharacterSetList();
			for (int i = 0 ; i < codes.Length ; ++i )
			{
				switch (codes[i])
				{
					case CodePage.SHIFT_JIS:
					case CodePage.SIMPLIFIED_CHINESE:
					case CodePage.TRADITIONAL_CHINESE:
						handled = true;
						m_iKanjiSet = codes[i];
						break;
				}
				if (handled) break;
			}

			// Null arguments raise IllegalParameterException. Rotation other than 90 degrees is
			// rejected with a PrinterCommandException carrying code -1.
			if (strData == null)
			{
				throw new IllegalParameterException(ErrorInfo.E_ILLEGAL, "strData");
			}
			if (objPrinterSetting == null)
			{
				throw new IllegalParameterException(ErrorInfo.E_ILLEGAL, "objPrinterSetting");
			}
			if (objPrinterCommonProperties == null)
			{
				throw new IllegalParameterException(ErrorInfo.E_ILLEGAL, "objPrinterCommonProperties");
			}
			if (!IsRotate90())
			{
				throw new PrinterCommandException(-1, "AppendPrintData not in Rotate 90 mode");
			}

			// Empty text returns before SaveRotateData, so no cursor, buffer or list changes.
			// m_iKanjiSet may already have been updated by the scan above.
			if (strData.Equals(""))
			{
				return;
			}

			// Comes before every read of m_objCurrentPrinterSetting below and before the snapshot
			// taken in the try block.
			SetPrintSetting(objPrinterSetting);

			// A slip station is narrowed to its slip selection, so capabilities are looked up for
			// the exact paper path. CRLF, UndoRotateData and CreateBarCodeCommand resolve the
			// station the same way.
			int iStnType = m_objCurrentPrinterSetting.GetStation();
			if(iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP )
			{
				iStnType = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			m_objPrinterCommonProperties = objPrinterCommonProperties;

            // The axes are swapped for the rotated page. The width cursor, which runs along the
            // text, is limited by the station's maximum page height, and the height cursor by the
            // station's line width.
            m_iPageModeMaxWidth  = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStnType);

            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStnType);

			// iOffset is the index where the pending run of printable text starts, or -1 when
			// nothing is pending. Each AppendActualStringData call returns -1, so assigning its
			// result clears the run.
			int iOffset = -1;
			// Captured once for the height checks. The CRLF calls read the line spacing again from
			// the current setting.
			int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();
			int iPrintableCharCount = 0;
			int iLineFeedCount = 0;

            try
			{
				// Snapshot of the cursors and the rotate list. The catch block below restores it
				// through UndoRotateData, and the finally block discards it on every path.
				SaveRotateData();
				
				// CharacterCodeTable Set
                if(m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct){
                    // An extension-font device may supply a code page for this station and font
                    // index. A result of -1 falls back to the common character set. The same
                    // choice is repeated wherever a new buffer is created.
                    int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStnType, objPrinterSetting.GetFontIndex());
                    if(iCodePage != -1){
                        m_objBufferData.SetCodePage(iCodePage);
                    }else{
                        m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                    }
                }else{
                    m_objBufferData.SetCodePage(objPrinterCommonProperties.GetCharacterSet());
                }
                ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);
				((UnicodeByteArray)m_objBufferData).SetTwoByteCharacter(m_objDeviceCapabilityStruct.GetTwoByteCharacter());

                // With no kanji set the buffer is forced to kanji mode 0. Otherwise it takes the
                // Unicode kanji mode stored in the printer setting.
                if (m_iKanjiSet == 0)
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                }
                else
                {
                    ((UnicodeByteArray)m_objBufferData).SetKanjiMode(objPrinterSetting.GetKanjiModeForUnicode());
                }

                // Strike-through tracking is seeded with the whole text and the buffer's encoding
                // state, then given the current attribute command, so the strike-through command
                // built at each line end knows the starting attributes.
                m_objESCStrikeThrough.SetStrikeThroughSupported(m_objDeviceCapabilityStruct.GetStrikeThrough(iStnType));
                m_objESCStrikeThrough.Initialize(
					strData,
					m_objDeviceCapabilityStruct.GetHeadType(iStnType),
					m_objBufferData.GetCodePage(),
					((UnicodeByteArray)m_objBufferData).GetCharacterTable(),
					((UnicodeByteArray)m_objBufferData).GetInternationalCharset(),
					((UnicodeByteArray)m_objBufferData).GetKanjiMode(),
					m_iKanjiSet, m_objDeviceCapabilityStruct.GetTwoByteCharacter());
				m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

				ResetCharacterAttributes();

				// A working copy, because InsertLogo can return a longer string. iLength is
				// refreshed whenever that happens, so the loop also covers inserted text.
				String strExecData = strData;
				int iLength = strExecData.Length;

				// abyLogoString receives the command for a registered character, and on the next
				// iteration it moves into abyChgData. When the run starting at that character is
				// flushed, the four-argument AppendActualStringData writes these bytes in place of
				// the character. For example, a registered character at index 3 followed by "AB"
				// emits the command and then "AB".
				byte[] abyChgData = new byte[0];
				byte[] abyLogoString = new byte[0];

				for (int i = 0; i < iLength; i++)
				{
					char cChar = strExecData.ToCharArray()[i];

					if(abyLogoString.Length != 0)
					{
						abyChgData = new byte[abyLogoString.Length];
						Array.Copy(abyLogoString, 0, abyChgData, 0, abyLogoString.Length);
						abyLogoString = new byte[0];
                    }

                    // A line feed flushes the pending run and ends the line. If nothing is on the
                    // line yet, the height cursor first advances by the line spacing, and the call
                    // throws if that passes the page-mode height. A '\r' right after the '\n' is
                    // consumed, so "\n\r" counts as one feed.
                    if (cChar == '\n')
                    {
                        iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
                        abyChgData = new byte[0];

                        if (m_iWidthCursor == 0){
                            if (m_iHeightCursor+iLineSpacing > m_iPageModeMaxHeight)
                            {
                                throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, ErrorInfo.E_ILLEGAL, "The print data is sticking out of the valid print area.");
                            }
                            m_iHeightCursor += iLineSpacing;
                        }

                        CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

                        if (i< (iLength-1) && strExecData.ToCharArray()[i+1] == '\r')
                        {
                            i++;
                        }
                        iLineFeedCount++;
                    }
                    else if (cChar == '\r')
                    {
                        // A carriage return flushes the run, but it adds a line break only when
                        // text is already on the line and no '\n' follows. With a zero minimum
                        // line spacing the break feeds 0 dots and is not counted; otherwise it
                        // feeds the full spacing and counts as a line feed. A lone '\r' at the
                        // start of a line does nothing more.
                        iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
                        abyChgData = new byte[0];

                        if (m_iWidthCursor != 0 && (i >= (iLength - 1) || strExecData.ToCharArray()[i + 1] != '\n'))
                        {
                            if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStnType) == 0)
                            {
                                CRLF(0);
                            }
                            else
                            {
                                CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
                                iLineFeedCount++;
                            }
                        }
                    }
                    else if (strExecData.Substring(i).StartsWith(StringConst.ESCAPE_LINEFEED))	//拡張書式ESC有効時
                    {
						//さらにその後ろに、'|'が絶対に存在していなければならない
                        iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
                        abyChgData = new byte[0];

                        // CheckESC parses the sequence starting two characters past i. It returns
                        // the command bytes, writes the number of characters it consumed into
                        // aiIndex[0], and sets m_bESC_LineFeed when the sequence is a line feed.
                        int[] aiIndex = new int[1];
						m_bESC_LineFeed = false;
						byte[] abyEscape = CheckESC(strExecData, i + 2, aiIndex);
						// A line-feed escape closes strike-through for the line and restarts it
						// with the current attributes. It only zeroes the width cursor; it does
						// not go through CRLF, so no RotateLineFeedInfo is recorded for it.
						if (m_bESC_LineFeed)
						{
							if (m_objESCStrikeThrough.GetStrikeThroughEnable()){
								m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
								m_objBufferData.Append(GetAttributeCommand());
							}
							m_objESCStrikeThrough.Initialize();
							m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
							m_iWidthCursor = 0;
						}
                        m_objBufferData.Append(abyEscape);
						// Line-feed escape bytes stay out of the strike-through data. Other escape
						// bytes are added, so the strike-through command can reproduce them.
						if (!m_bESC_LineFeed){	//\nは取り消し線の対象外なので追加しない
							m_objESCStrikeThrough.AddStrikeThroughData(abyEscape);
						}
                        // Skips the characters the escape consumed. The loop's increment then
                        // moves past the last of them.
                        i = i + aiIndex[0];

						// When a logo type other than OPOS_RP_NOT_PRINTED is in effect after
						// CheckESC, InsertLogo rewrites the text just after the escape. The length
						// is refreshed so the inserted text is processed in this same loop.
						if(m_iLogoType != PrinterConst.OPOS_RP_NOT_PRINTED)
						{
							strExecData = InsertLogo(strExecData, i + 1, m_iLogoType);
							iLength = strExecData.Length;
						}

						// An escape that consumed more than one character marks the printer
						// setting as containing an escape sequence.
						if(aiIndex[0] > 1)
						{
							m_objCurrentPrinterSetting.SetIncludeEscSequence(IncludeEscSequenceType.INCLUDE_ESC_SEQUENCE);
						}
                    }
					#region UnicodeCharacterControl - CS_Support_JapanDomestic_v1.13.001 - 2008/04/05
					else if(m_objUnicodeCharacterControl != null
						&& m_objUnicodeCharacterControl.IsRegistered(cChar))
					{
						//制御対象文字
						iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
						abyChgData = new byte[0];

						// A registered character ends the pending run and is replaced by a device
						// command. The buffer's international set and table values are read first,
						// with 65535 treated as 0. An unset kanji mode of -1 becomes 2 when a
						// kanji set is chosen and 0 when none is. For example, with m_iKanjiSet 0
						// and mode -1, GetCommand receives mode 0.
						int iISet = ((UnicodeByteArray)m_objBufferData).GetISetInfo();
						int iTable = ((UnicodeByteArray)m_objBufferData).GetTableInfo();
						int iKanjiMode = ((UnicodeByteArray)m_objBufferData).GetKanjiMode();
						if(iISet == 65535) iISet = 0;
						if(iTable == 65535) iTable = 0;
						if(iKanjiMode == -1)
						{
							if(m_iKanjiSet !=0)
							{
								//2Byte文字制御命令
								iKanjiMode = 2;    //漢字モードでの取得
							}else{
								//1Byte文字制御命令
								iKanjiMode = 0x0;  //半角モードでの取得
							}
						}
						// The command waits in abyLogoString until the next iteration, or until
						// the code after the loop, moves it into abyChgData.
						abyLogoString = m_objUnicodeCharacterControl.GetCommand(cChar ,iISet ,iTable, iKanjiMode);

						//---------------------------------------
						//文字空白関連処理	Start.
						//---------------------------------------
						bool bBunkatsuKanji = false;		//漢字組み文字＆漢字以外でのCheck

						// 漢字以外の場合の禁則処理（漢字にはかからないようにする）
						if(!m_objUnicodeCharacterControl.IsWordChar(cChar) )
						{
							//　漢字以外
							bBunkatsuKanji = false;
                            // Characters that are not word characters count as printable right
                            // away. Word characters count only further down, once the two-byte
                            // font checks pass.
                            ++iPrintableCharCount;
						}
						else
						{
							//　漢字
							bBunkatsuKanji = true;
						}

						//---------------------------------------
						//文字空白関連処理	End.
						//---------------------------------------

						int iBaseDot = m_aiFontSize[0];
						// m_aiFontSize[0] multiplies the character width and m_aiFontSize[1]
						// multiplies its height, giving dot sizes for the width and line-feed
						// checks below.
						int iBaseVDot = m_aiFontSize[1];
						int iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

						int iAddAboveBaseLineDots = 0;
						// For the first character on the page, the height cursor starts at the
						// amount by which the device baseline lies below this character's top. For
						// example, baseline 24 dots and above-baseline 18 set the cursor to 6.
						// iAddAboveBaseLineDots records this for the height step further down.
						if(m_iHeightCursor == 0 && m_iWidthCursor == 0)
						{
							if(m_objDeviceCapabilityStruct.GetBaseLineDots(iStnType) > iAboveBaseLine)
							{
								iAddAboveBaseLineDots = (m_objDeviceCapabilityStruct.GetBaseLineDots(iStnType) - iAboveBaseLine);
								m_iHeightCursor = iAddAboveBaseLineDots;
							}
						}
						int iBaseHDot = m_objCurrentPrinterSetting.GetCurrentCharWidth();
						int iBaseDy = m_objCurrentPrinterSetting.GetCurrentCharHeight();

						// A two-byte character is dropped from measurement when the station has no
						// kanji font, or when any two-byte metric is zero. The continue skips
						// width, wrapping and the pending-run start for it.
						if (bBunkatsuKanji)
						{
							// 倍幅文印刷サポートチェック
							if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStnType) <= 0)
							{
								// 倍幅文サポートなし
								continue;
							}
							iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
							iBaseHDot = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
							iBaseDy = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
							if (iAboveBaseLine == 0 || iBaseHDot == 0 || iBaseDy == 0)
							{
								continue;
							}
                            ++iPrintableCharCount;

							// Switching between one-byte and two-byte text flushes the run up to
							// this character, so each run is encoded by a single append method.
							if(!m_bKanjiMode)
							{
								iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
								abyChgData = new byte[0];
							}
							
							m_bKanjiMode = true;
						}
						else
						{
							if(m_bKanjiMode)
							{
								iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
								abyChgData = new byte[0];
							}
							
							m_bKanjiMode = false;
						}

						//---------------------------------------
						//回転印字設定値		Start.
						//---------------------------------------
						int iRotateMode = 1;
						// The width limit is doubled only for journal or slip stations using the
						// forward slip rotate font turned 90 degrees either way. For example, a
						// 1000-dot limit becomes 2000.
						if (iStnType == JrnRecPrintStationType.PRINTDATA_STATION_JOURNAL || iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP)
						{
							// ジャーナル／スリップの場合のみ回転引数を調整しないとならない
							// 90度回転印字コマンド送出の際、RotateModeとして度数　
							// 270度回転印字コマンド送出の際、RotateModeとして度数　
							// で送出するとモード50/70で異常な回転が発生するため修正した。
							if (m_bSlipRotateFont && m_iSlipRotateFontType == PrinterConst.OPOS_RP_SLIP_ORIG_FORWARD)
							{
								// モード50,70で90/270の時は倍角
								if (GetModeDirection() == PrinterConst.OPOS_PC_TURN_RIGHT_90 || GetModeDirection() == PrinterConst.OPOS_PC_TURN_LEFT_90)
								{
									iRotateMode = 2;
								}
							}
						}
						//---------------------------------------
						//回転印字設定値		End.
						//---------------------------------------

						if(m_iWidthCursor + iBaseHDot * iBaseDot > m_iPageModeMaxWidth * iRotateMode)
						{
							// Wraps before this character when its width would pass the limit. The
							// run up to, but not including, it is flushed and the line closed with
							// CRLF. For example, cursor 980 plus a 24-dot character gives 1004,
							// which is over 1000, so the character starts the next line.
							iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
							abyChgData = new byte[0];
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

							m_iWidthCursor = 0;
						}

						//---------------------------------------
						//回転印字設定値		Start.
						//---------------------------------------
						m_iWidthCharCursor += 1;
						//---------------------------------------
						//回転印字設定値		End.
						//---------------------------------------

						if(m_iWidthCursor == 0 && m_iHeightCursor != 0)
						{
							// The first character on a new line, below the top of the page, resets
							// the line's above-baseline value to its own before the running
							// maximum below raises it.
							m_iAboveBaseLineDots = iAboveBaseLine;
						}
						// The width cursor grows by the scaled character width, and the line's
						// above-baseline and maximum height keep the largest scaled values seen.
						// CRLF passes these to RotateLineFeedInfo.
						m_iWidthCursor += iBaseHDot * iBaseDot;
						iBaseDy = iBaseDy * iBaseVDot;
						m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iAboveBaseLine * iBaseVDot);
						m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iBaseDy);

						// Opens a pending run at this character if none is open. Later flushes
						// write from here.
						if(iOffset == -1)
						{
							iOffset = i;
						}

						// The feed this character needs is its scaled height plus underline dots
						// (thickness + 1), raised to at least the line spacing, with the raise
						// kept as iLineSpaceGap. For example, height 24 and thickness 2 give 27;
						// with spacing 30 the need becomes 30 and the gap is 3.
						int iCheckLineFeedValue = iBaseDy;

						int iLineSpaceGap = 0;
						//m_iFeedValueにm_iUnderLineThicknessを含める
						if(m_iUnderLineThickness > 0)
						{
							m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness+1);	//実機は＋１ドットかけられている（CS_Bug_JapanDomestic_v1.12.004対応）
							iCheckLineFeedValue += m_iUnderLineDots;
						}

						//LineFeedValueを比較したときに差分が発生する場合
						if(iCheckLineFeedValue < iLineSpacing)
						{
							//CheckLineFeedValue(現読み込みデータの高さ)よりも
							//実際のLineFeedValue(1行中の最大データを保持する高さ)の方が高さがない場合は、差分を保持しておく。
							//これを行わないと倍はでてきた文字の高さによって、CursorRowが変わってしまうため
							//印字の重なりが発生する（1行の中の文字の「高さ」はそれぞれ全く別ものの存在）	※CS_Bug_JapanDomestic_v1.14.006
							iLineSpaceGap = iLineSpacing - iCheckLineFeedValue;
							iCheckLineFeedValue = iLineSpacing;
						}

						///////////////////
						//ここからノーマルモードでの動作（襷回転の時ページモードでの動作）
						if(m_iFeedValue < iCheckLineFeedValue)
						{
							// The line's feed only grows. If this character needs more than
							// m_iFeedValue, the height cursor advances by the difference. For
							// example, feed 30 and a need of 40 move the cursor 10 dots, so mixed
							// heights on one line raise the cursor once per increase.
							bool bLastFlag = false;
							int iTempLinefeedValue = 0;
							// On overflow with a gap, the need is reduced by the gap if that fits,
							// and the line is marked as the last one. Otherwise it throws. For
							// example, with limit 400, cursor 372, need 30, gap 6 and feed 0: 402
							// is over, 396 fits, so the need drops to 24. With cursor 380, even
							// 404 is over and the call throws.
							if(m_iHeightCursor+iCheckLineFeedValue > m_iPageModeMaxHeight)
							{
								//差分があればロジック変更
								if(iLineSpaceGap != 0)
								{
									//iCheckLineFeedValueは下線特殊処理を含んでしまっているので
									//退避して後でFeedValueにセットする（ペアのCS_Bug_JapanDomestic_v1.12.004対応）
									iTempLinefeedValue = iCheckLineFeedValue;
									//データを設定できたら印字エリアを超えて部分が最終行なのかをチェック
									bLastFlag = true;

									//次に印字をして印字エリアを超えてしまう場合は
									//CheckLineFeedValueを強制的に短縮して回避（CS_Bug_JapanDomestic_v1.14.004）
									if(m_iHeightCursor + (iCheckLineFeedValue - iLineSpaceGap - m_iFeedValue) <= m_iPageModeMaxHeight)
									{
										iCheckLineFeedValue -= iLineSpaceGap;
									}
								}
								//ここまで	CS_Bug_JapanDomestic_v1.14.006
								if(m_iHeightCursor+(iCheckLineFeedValue-m_iFeedValue) > m_iPageModeMaxHeight)
								{
									//出力エリアを超えないように調整したら計算した改行幅の最小でも超える場合は送出エラー
									throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, ErrorInfo.E_ILLEGAL, "The print data is sticking out of the valid print area.");
								}
							}

							//印字エリアを超えない場合
							if(!bLastFlag)
							{
								// On the first character of the page the cursor was already placed
								// at the baseline offset, so it then grows by the current
								// character's above-baseline value rather than by the feed
								// difference.
								if(iAddAboveBaseLineDots != 0)
								{
									m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();	// 文字 （襷回転時の正常動作）
								}
								else
								{
									m_iHeightCursor += (iCheckLineFeedValue-m_iFeedValue);							// 記号 （襷回転時の正常動作）※ペアのCS_Bug_JapanDomestic_v1.14.004対応
								}
								m_iFeedValue = iCheckLineFeedValue;
							}
							else
							{
								//印字エリアを超えてしまう場合は
								//次ラインがなにも印字されないことにし、
								//次印字データの送出で
								//1行以上のごみデータがでないようにする（CS_Bug_JapanDomestic_v1.14.004）
								m_iHeightCursor = m_iPageModeMaxHeight;
								// The last line pins the height cursor to the page-mode height and
								// keeps the unreduced need as the feed, so any further taller
								// character passes the limit and throws.
								m_iFeedValue = iTempLinefeedValue;

							}
						}

					}
						#endregion UnicodeCharacterControl - CS_Support_JapanDomestic_v1.13.001 - 2008/04/05

					else if (cChar > (char)0x1F)
					{
						// check is halfwidth
						if((cChar >= 0x21) && (cChar <= 0x7E))
						{
							// Printable characters that are not registered. Only 0x21 to 0x7E
							// count here; a space and other one-byte characters are printed but
							// not counted, and two-byte characters are counted once their font
							// checks pass.
							++iPrintableCharCount;
						}

						// The measurement below matches the registered-character branch, except
						// that two-byte status comes from Check2ByteCharUnicode instead of
						// IsWordChar.
						int iBaseDot = m_aiFontSize[0];
						int iBaseVDot = m_aiFontSize[1];
						int iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

						int iAddAboveBaseLineDots = 0;
						if(m_iHeightCursor == 0 && m_iWidthCursor == 0)
						{
							if(m_objDeviceCapabilityStruct.GetBaseLineDots(iStnType) > iAboveBaseLine)
							{
								iAddAboveBaseLineDots = (m_objDeviceCapabilityStruct.GetBaseLineDots(iStnType) - iAboveBaseLine);
								m_iHeightCursor = iAddAboveBaseLineDots;
							}
						}
						int iBaseHDot = m_objCurrentPrinterSetting.GetCurrentCharWidth();
						int iBaseDy = m_objCurrentPrinterSetting.GetCurrentCharHeight();
						// Two-byte status depends on the chosen kanji set and the station's
						// current character set. With m_iKanjiSet 0 the check returns false, so
						// everything is measured as one byte wide.
						if (Check2ByteCharUnicode(cChar,
							m_iKanjiSet, objPrinterCommonProperties.GetCharacterSet()))
						{
							// 倍幅文印刷サポートチェック
							if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStnType) <= 0)
							{
								// 倍幅文サポートなし
								continue;
							}
							iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
							iBaseHDot = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
							iBaseDy = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
							if (iAboveBaseLine == 0 || iBaseHDot == 0 || iBaseDy == 0)
							{
								continue;
							}
							++iPrintableCharCount;

							if(!m_bKanjiMode)
							{
								iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
								abyChgData = new byte[0];
							}
							
							m_bKanjiMode = true;
						}else{
							if(m_bKanjiMode)
							{
								iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
								abyChgData = new byte[0];
							}
							
							m_bKanjiMode = false;
						}

						//---------------------------------------
						//回転印字設定値		Start.
						//---------------------------------------
						int iRotateMode = 1;
						if (iStnType == JrnRecPrintStationType.PRINTDATA_STATION_JOURNAL || iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP)
						{
							// ジャーナル／スリップの場合のみ回転引数を調整しないとならない
							// 90度回転印字コマンド送出の際、RotateModeとして度数　
							// 270度回転印字コマンド送出の際、RotateModeとして度数　
							// で送出するとモード50/70で異常な回転が発生するため修正した。
							if (m_bSlipRotateFont && m_iSlipRotateFontType == PrinterConst.OPOS_RP_SLIP_ORIG_FORWARD)
							{
								// モード50,70で90/270の時は倍角
								if (GetModeDirection() == PrinterConst.OPOS_PC_TURN_RIGHT_90 || GetModeDirection() == PrinterConst.OPOS_PC_TURN_LEFT_90)
								{
									iRotateMode = 2;
								}
							}
						}
						//---------------------------------------
						//回転印字設定値		End.
						//---------------------------------------

						if(m_iWidthCursor + iBaseHDot * iBaseDot > m_iPageModeMaxWidth * iRotateMode)
						{
							// Same wrap rule as the registered branch: the run before this
							// character is flushed and the line closed before the character is
							// added.
							iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
							abyChgData = new byte[0];
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

							m_iWidthCursor = 0;
						}

						//---------------------------------------
						//回転印字設定値		Start.
						//---------------------------------------
						m_iWidthCharCursor += 1;
						//---------------------------------------
						//回転印字設定値		End.
						//---------------------------------------
						if(m_iWidthCursor == 0 && m_iHeightCursor != 0)
						{
							m_iAboveBaseLineDots = iAboveBaseLine;
						}
						m_iWidthCursor += iBaseHDot * iBaseDot;
						iBaseDy = iBaseDy * iBaseVDot;
						m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iAboveBaseLine * iBaseVDot);
						m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iBaseDy);

						if(iOffset == -1)
						{
							iOffset = i;
						}

						// Same feed computation as the registered branch: scaled height plus
						// underline dots, raised to the line spacing.
						int iCheckLineFeedValue = iBaseDy;

						int iLineSpaceGap = 0;
						//m_iFeedValueにm_iUnderLineThicknessを含める
						if(m_iUnderLineThickness > 0)
						{
							m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness+1);	//実機は＋１ドットかけられている（CS_Bug_JapanDomestic_v1.12.004対応）
							iCheckLineFeedValue += m_iUnderLineDots;
						}

						//LineFeedValueを比較したときに差分が発生する場合
						if(iCheckLineFeedValue < iLineSpacing)
						{
							//CheckLineFeedValue(現読み込みデータの高さ)よりも
							//実際のLineFeedValue(1行中の最大データを保持する高さ)の方が高さがない場合は、差分を保持しておく。
							//これを行わないと倍はでてきた文字の高さによって、CursorRowが変わってしまうため
							//印字の重なりが発生する（1行の中の文字の「高さ」はそれぞれ全く別ものの存在）	※CS_Bug_JapanDomestic_v1.14.006
							iLineSpaceGap = iLineSpacing - iCheckLineFeedValue;
							iCheckLineFeedValue = iLineSpacing;
						}

						///////////////////
						//ここからノーマルモードでの動作（襷回転の時ページモードでの動作）
						if(m_iFeedValue < iCheckLineFeedValue)
						{
							bool bLastFlag = false;
							int iTempLinefeedValue = 0;
							// Same overflow rule: shrink by the gap when that fits and mark the
							// last line, otherwise throw.
							if(m_iHeightCursor+iCheckLineFeedValue > m_iPageModeMaxHeight)
							{
								//差分があればロジック変更
								if(iLineSpaceGap != 0)
								{
									//iCheckLineFeedValueは下線特殊処理を含んでしまっているので
									//退避して後でFeedValueにセットする（ペアのCS_Bug_JapanDomestic_v1.12.004対応）
									iTempLinefeedValue = iCheckLineFeedValue;
									//データを設定できたら印字エリアを超えて部分が最終行なのかをチェック
									bLastFlag = true;

									//次に印字をして印字エリアを超えてしまう場合は
									//CheckLineFeedValueを強制的に短縮して回避（CS_Bug_JapanDomestic_v1.14.004）
									if(m_iHeightCursor + (iCheckLineFeedValue - iLineSpaceGap - m_iFeedValue) <= m_iPageModeMaxHeight)
									{
										iCheckLineFeedValue -= iLineSpaceGap;
									}
								}
								//ここまで	CS_Bug_JapanDomestic_v1.14.006
								if(m_iHeightCursor+(iCheckLineFeedValue-m_iFeedValue) > m_iPageModeMaxHeight)
								{
									//出力エリアを超えないように調整したら計算した改行幅の最小でも超える場合は送出エラー
									throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, ErrorInfo.E_ILLEGAL, "The print data is sticking out of the valid print area.");
								}
							}

							//印字エリアを超えない場合
							if(!bLastFlag)
							{
								if(iAddAboveBaseLineDots != 0)
								{
									m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();	// 文字 （襷回転時の正常動作）
								}
								else
								{
									m_iHeightCursor += (iCheckLineFeedValue-m_iFeedValue);							// 記号 （襷回転時の正常動作）※ペアのCS_Bug_JapanDomestic_v1.14.004対応
								}
								m_iFeedValue = iCheckLineFeedValue;
							}
							else
							{
								//印字エリアを超えてしまう場合は
								//次ラインがなにも印字されないことにし、
								//次印字データの送出で
								//1行以上のごみデータがでないようにする（CS_Bug_JapanDomestic_v1.14.004）
								m_iHeightCursor = m_iPageModeMaxHeight;
								m_iFeedValue = iTempLinefeedValue;

							}
						}

					}
					else
					{
						// Remaining control characters (0x1F and below, other than '\n', '\r' or a
						// recognized escape) flush the run and are appended raw. They are not
						// measured or added to strike-through data.
						iOffset = AppendActualStringData(strExecData, iOffset, i, abyChgData);
						abyChgData = new byte[0];
						m_objBufferData.Append(cChar);
					}
				}

				// A command from a registered character at the very end is still pending here. It
				// moves to abyChgData so the closing flush writes it.
				if(abyLogoString.Length != 0)
				{
					abyChgData = new byte[abyLogoString.Length];
					Array.Copy(abyLogoString, 0, abyChgData, 0, abyLogoString.Length);
					abyLogoString = new byte[0];
				}

				// Flushes the last open run up to the end of the text.
				iOffset = AppendActualStringData(strExecData, iOffset, iLength, abyChgData);
				abyChgData = new byte[0];

				// The normal command ends the text and is also added to the strike-through data,
				// so the strike-through command sees the final attributes.
				byte[] nData = CreateNormalCommand();
                m_objBufferData.Append(nData);

				m_objESCStrikeThrough.AddStrikeThroughData(nData);
				ResetCharacterAttributes();
				// A non-empty buffer is moved to m_listRotateData without a line record;
				// GetRotateData's own CRLF adds the closing record later. A new buffer is
				// prepared, and the character, line-feed and printed-line counts are stored, with
				// one printed line.
				if (m_objBufferData.GetBytes().Length != 0)
				{
					if (m_objESCStrikeThrough.GetStrikeThroughEnable()){
						m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
					}
					m_objESCStrikeThrough.Initialize();
                    m_listRotateData.Add(m_objBufferData);
                    m_objBufferData = new UnicodeByteArray();
                    if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
                    {
                        int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStnType, objPrinterSetting.GetFontIndex());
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
                    if (m_iKanjiSet == 0)
                    {
                        ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
                    }
                    m_objPrintStruct.SetCharPrintedCount(iPrintableCharCount);
                    m_objPrintStruct.SetLineFeedCount(iLineFeedCount);
                    m_objPrintStruct.SetLinePrintedCount(1);
				}
				
				// Writes the table and international set of the current buffer back to the
				// caller's setting, so the next call starts from the state this text ended in.
				objPrinterSetting.SetCharacterSet(((UnicodeByteArray)m_objBufferData).GetTableInfo());
				objPrinterSetting.SetInternationalCharacter(((UnicodeByteArray)m_objBufferData).GetISetInfo());
			}
			catch (PrinterCommandException e)
			{
				// Restores the snapshot and rethrows. Exceptions of other types are not caught
				// here, but the finally block still discards the snapshot.
				UndoRotateData();
				throw e;
			}
			finally
			{
                // remove rotate data that save
                FlushSavedRotateData();
            }
		}
		/// <summary>
		/// 回転印字を行います。
		/// </summary>
		/// <since>1.0</since>
		public override void FlushRotateData()
		{
			// Resets cursors, the buffer, strike-through data, the rotate list, the print struct
			// and barcode margins, and discards any saved snapshot. m_iPageModeWidth, m_iFeedValue
			// and the line metrics are not touched here.
			m_iWidthCursor = 0;
			m_iWidthCharCursor = 0;
			m_iHeightCursor = 0;
			m_objBufferData = null;

			m_objBufferData = new UnicodeByteArray();
			m_objESCStrikeThrough.FlushStrikeThroughData();
			m_listRotateData.Clear();
			m_listRotateData = new ArrayList();
			m_objPrintStruct = null;
            m_iBarCodeLeftMarginDots = 0;
            m_iBarCodeRightMarginDots = 0;

			// remove rotate data that save
			FlushSavedRotateData();
		}
		/// <summary>
		/// 回転印字関連の改行処理を行います。
		/// </summary>
		/// <param name="iLineFeedDots">[IN] 改行ドット数</param>
		/// <since>1.0</since>
		protected internal override void CRLF(int iLineFeedDots)
		{
			//CRLF関数が呼び出されるまでに
			//追加すべきアンダーラインの削除
			int iAddLineDots = 0;
			// Underline dots that do not fit in the gap between line spacing and the tallest
			// character are added below the baseline. For example, spacing 30, tallest character
			// 28 and underline 3 leave a 2-dot gap, so 1 dot is added. With tallest 30 or more,
			// all 3 are added.
			if(m_iUnderLineDots != 0)
			{
				int iDiffRes = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				if(iDiffRes <= 0)
				{
					iAddLineDots = m_iUnderLineDots;
				}
				else if(iDiffRes < m_iUnderLineDots)
				{
					iAddLineDots = m_iUnderLineDots - iDiffRes;
				}
				else //(iDiffRes >= m_iUnderLineDots)
				{
					iAddLineDots = 0;
				}
			}

			// The record holds everything GetRotateData needs to turn this line into feeds: the
			// feed dots, tallest character, extra underline dots, line width, above-baseline and
			// the device's initial baseline.
			RotateLineFeedInfo objRoturateLineFeedInfo = new RotateLineFeedInfo();
			objRoturateLineFeedInfo.SetLineFeedDots(iLineFeedDots);
			objRoturateLineFeedInfo.SetMaxCharHeightDots(m_iMaxCharHeightDots);
			objRoturateLineFeedInfo.SetAddedBelowBaseLineDots(iAddLineDots);
                objRoturateLineFeedInfo.SetWidthCursor(m_iWidthCursor);	//CS_Support_JapanDomestic_v1.13.005 - 2008/04/15
            objRoturateLineFeedInfo.SetAboveBaseLineDots(m_iAboveBaseLineDots);
			objRoturateLineFeedInfo.SetInitialBaseLineDots(m_objDeviceCapabilityStruct.GetBaseLineDots(m_objCurrentPrinterSetting.GetStation()));

			// Keeps the widest line seen. GetRotateData uses it as the page area's height
			// dimension.
			if(m_iWidthCursor > m_iPageModeWidth)
			{
				m_iPageModeWidth = m_iWidthCursor;
			}

			// CreateCharacterCommand内で必要なStrikeThrough関連の情報を取得するためここで呼ぶ 
			if (m_objESCStrikeThrough.GetStrikeThroughEnable())
			{
				m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((UnicodeByteArray)m_objBufferData).GetCharacterTable()));
				m_objBufferData.Append(GetAttributeCommand());
			}
			// Strike-through restarts with the current attribute command, so the next line
			// continues with the same attributes.
			m_objESCStrikeThrough.Initialize();
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
			// 回転印字データを保存領域に移動
			m_listRotateData.Add(m_objBufferData);
			// The buffer is added before its record. GetRotateData writes a line's bytes only once
			// it reaches that record.
			m_listRotateData.Add(objRoturateLineFeedInfo);
			
			// make new object
			m_objBufferData = new UnicodeByteArray();

            // The replacement buffer gets the same code page choice as in AppendPrintData, and
            // kanji mode 0 when no kanji set is chosen.
            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStnType = m_objCurrentPrinterSetting.GetStation();
                if (iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP)
                {
                    iStnType = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStnType, m_objCurrentPrinterSetting.GetFontIndex());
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
            if (m_iKanjiSet == 0)
            {
                ((UnicodeByteArray)m_objBufferData).SetKanjiMode(0);
            }
			// Line metrics restart for the next line. The height cursor is left as it is, because
			// it measures the whole page, and the above-baseline value restarts at the current
			// character's value rather than 0.
			m_iWidthCursor = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots = 0;
			//m_iAboveBaseLineDots初期化修正
			//(印字エリアから行の頭が出てしまった場合を補正for文字を記号、記号を文字）2008/4/13
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iFeedValue = 0;
		}
		/// <summary>
		/// 回転印字を中断する前のデータに戻す関連の処理を行います。
		/// </summary>
		/// <since>1.0</since>
		public override void UndoRotateData()
		{
			// The rotate list becomes a clone of the saved list; ArrayList.Clone copies only the
			// references. The buffer is rebuilt from the saved bytes, with the code page
			// reselected the same way as elsewhere.
			m_listRotateData.Clear();
			m_listRotateData = null;

			m_listRotateData = (ArrayList)m_ListCopyRotateData.Clone();
			m_objBufferData = new UnicodeByteArray(m_objCopyBufferData.GetBytes());

            if (m_objDeviceCapabilityStruct is ExtentionFontDeviceCapabilityStruct)
            {
                int iStnType = m_objCurrentPrinterSetting.GetStation();
                if (iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP)
                {
                    iStnType = m_objCurrentPrinterSetting.GetSlipSelection();
                }
                int iCodePage = ((ExtentionFontDeviceCapabilityStruct)m_objDeviceCapabilityStruct).GetFlexibleFontCodePage(iStnType, m_objCurrentPrinterSetting.GetFontIndex());
                if (iCodePage != -1)
                {
                    m_objBufferData.SetCodePage(iCodePage);
                }
                else
                {
                    m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
                }
            }
            else
            {
                m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
            }
            ((UnicodeByteArray)m_objBufferData).SetDeviceInfoName(m_strDeviceInfoFileName);

			// Strike-through data and the print struct counts are rolled back as well. The
			// snapshot is then discarded, so only one undo per save is possible.
			m_objESCStrikeThrough.UndoStrikeThroughData();
			m_objPrintStruct.ResetCountData();

			// Restores every cursor and line metric saved by SaveRotateData, including the
			// page-mode height, which AppendPrintData overwrites on each call.
			m_iFeedValue = m_iCopyFeedValue;
		    m_iPageModeMaxHeight = m_iCopyPageModeHeight;
		    m_iPageModeWidth = m_iCopyPageModeWidth;

			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

			// remove rotate data that save
			FlushSavedRotateData();
		}
		/// <summary>
		/// 回転印字の文字列などを印字データ作成用配列に格納します。
		/// </summary>
		/// <param name="strData">[IN] 印字データ</param>
		/// <param name="iOffset">[IN] Bufferを設定する場所の指し位置（文字の時は-1が入ることがある）</param>
		/// <param name="iEnd">[IN] Bufferが終わる最大値</param>
		/// <returns>オフセット位置をOffsetとして返します（最終的に数字がセットされるので戻り値は-1にしてあります）</returns>
		/// <since>1.0</since>
		protected internal override int AppendActualStringData(String strData, int iOffset, int iEnd)
		{
			// Writes text from iOffset up to, but not including, iEnd: through Append_Unicode for
			// one-byte runs, or Append_Kanji with m_iKanjiSet for two-byte runs. It is then
			// recorded for strike-through. For example, "AB\n" with iOffset 0 and iEnd 2 writes
			// "AB". Any exception is swallowed, and -1 is returned on every path so the caller's
			// run is cleared.
			if (iOffset != -1)
			{
				try
				{
					//---------------------
					//	通常文	Start
					//---------------------
					if (!m_bKanjiMode)	//カタカナと決められている場合以外はUnicodeとしてExportする
					{
						((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset, iEnd - iOffset));
					}
					//---------------------
					//	通常文	End
					//---------------------
					//---------------------
					//	漢字文	Start
					//---------------------
					else
					{
						//	文字超えチェックは送出ルーチンで行うので問題ない
						//------------------
						//	文字コード指定		Start
						//------------------
						//	漢字送出コード指定	Start
						((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset, iEnd - iOffset), m_iKanjiSet);
						//	漢字送出コード指定	End
						//------------------
						//	文字コード指定		End
						//------------------
					}
					//---------------------
					//	漢字文	End
					//---------------------

					// 取り消し線印字変換
					m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset, iEnd-iOffset), m_bKanjiMode);
				}
				catch
				{
				}
			}

			return -1;
		}
		/// <summary>
		/// 回転印字の文字列などを印字データ作成用配列に格納します。
		/// </summary>
		/// <param name="strData">[IN] 印字データ</param>
		/// <param name="iOffset">[IN] Bufferを設定する場所の指し位置（文字の時は-1が入ることがある）</param>
		/// <param name="iEnd">[IN] Bufferが終わる最大値</param>
		/// <param name="abyReplaceCommand">[IN] LF文字の時の印字データ</param>
		/// <returns>オフセット位置をOffsetとして返します（最終的に数字がセットされるので戻り値は-1にしてあります）</returns>
		/// <since>1.0</since>
		protected virtual int AppendActualStringData(String strData, int iOffset, int iEnd, byte[] abyReplaceCommand)
		{
			// Without replacement bytes this is the three-argument version. With them, the bytes
			// are written, a space stands in for the character in strike-through data, and the
			// text resumes at iOffset+1, skipping the registered character. For example, offset 3
			// and end 6 write the command, then characters 4 and 5.
			if((abyReplaceCommand == null) || (abyReplaceCommand.Length == 0))
			{
				return AppendActualStringData(strData, iOffset, iEnd);
			}
			else
			{
				if (iOffset != -1)
				{
					//---------------------
					//	通常文	Start
					//---------------------
					try
					{
						((UnicodeByteArray)m_objBufferData).Append(abyReplaceCommand);
						m_objESCStrikeThrough.AddStrikeThroughData(' ', m_bKanjiMode);

						if (!m_bKanjiMode)	//カタカナと決められている場合以外はUnicodeとしてExportする
						{
							((UnicodeByteArray)m_objBufferData).Append_Unicode(strData.Substring(iOffset+1, iEnd-(iOffset+1)));
						}
						//---------------------
						//	通常文	End
						//---------------------
						//---------------------
						//	漢字文	Start
						//---------------------
						else
						{
							//	文字超えチェックは送出ルーチンで行うので問題ない
							//------------------
							//	文字コード指定		Start
							//------------------
							//	漢字送出コード指定	Start
							((UnicodeByteArray)m_objBufferData).Append_Kanji(strData.Substring(iOffset+1, iEnd-(iOffset+1)), m_iKanjiSet);
							//	漢字送出コード指定	End
							//------------------
							//	文字コード指定		End
							//------------------
						}
						//---------------------
						//	漢字文	End
						//---------------------

						// 取り消し線印字変換
						m_objESCStrikeThrough.AddStrikeThroughData(strData.Substring(iOffset+1, iEnd-(iOffset+1)), m_bKanjiMode);


					}
					catch
					{
					}
				}
				return -1;
			}
		}

		/// <summary>
		/// バーコード印字データ作成関数です。
		/// </summary>
		/// <param name="iNumber">[IN] 印字する改行数</param>
		/// <param name="strAttribute">[IN] 印字データ</param>
		/// <param name="bThrowException">[IN] Exceptionを投げるかどうか(TRUE：Exceptionを投げる)</param>
		/// <returns>印字データ</returns>
		/// <since>1.0</since>
		protected internal override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
		{
			// Stations whose CapStnBarCode is false either throw OPOS_E_FAILURE or yield an empty
			// array, depending on bThrowException.
			int iStnType = m_objCurrentPrinterSetting.GetStation();
			if(iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP )
			{
				iStnType = m_objCurrentPrinterSetting.GetSlipSelection();
			}
            if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStnType))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(PrinterConst.OPOS_E_FAILURE, "BC not supported.");
                }
                return new byte[0];
            }

			// The attribute must start with "s" and end with "e". The type, height, width,
			// alignment and text position are read between consecutive markers, with
			// iAttrCountInt[0] passed by reference as a shared position. The position left after
			// the last read bounds the barcode data.
			String strSArr		  = "s";
			String strHArr		  = "h";
			String strWArr		  = "w";
			String strAArr		  = "a";
			String strTArr		  = "t";
			String strDArr		  = "d";
			String strEArr		  = "e";

			int[] iAttrCountInt = { 0 }; // 長さ
			if(!strAttribute.StartsWith(strSArr) || !strAttribute.EndsWith(strEArr))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
				}

				return new byte[0];
			}

			int iBCType 	= ParseBarCodeAttribute(strAttribute, strSArr, strHArr, ref iAttrCountInt[0]);
			int iBCHeight 	= ParseBarCodeAttribute(strAttribute, strHArr, strWArr, ref iAttrCountInt[0]);
			int iBCWidth	= ParseBarCodeAttribute(strAttribute, strWArr, strAArr, ref iAttrCountInt[0]);
			int iBCAlign	= ParseBarCodeAttribute(strAttribute, strAArr, strTArr, ref iAttrCountInt[0]);
			int iBCTexPos	= ParseBarCodeAttribute(strAttribute, strTArr, strDArr, ref iAttrCountInt[0]);
			int iStartIndex	= iAttrCountInt[0];
			int iEndIndex	= strAttribute.Length - 1;

			// A negative type, a height or width of 0 or less, or a start position past the end
			// rejects the attribute. The data taken is everything after iStartIndex up to, but not
			// including, the final "e".
			if (iBCType < 0 || iBCHeight <= 0 || iBCWidth <= 0 || iStartIndex < 0 || iEndIndex < 0 || iStartIndex > iEndIndex)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}

			String strBCData = strAttribute.Substring(iStartIndex + 1, iEndIndex - (iStartIndex + 1));

			// m_objCurrentPrinterSetting に setStation が発行されるタイミングだと回転印字の時には間違った値が入ってしまっているので
			// 設定前のCurrentPrinterSettingから取得している。 
			int iDirection = m_objCurrentPrinterSetting.GetRotationMode();
			BaseBarCodeCommandCreator barCodeCommandCreator	= null;
			BarCodeCommandStruct	objCommand			= null;
			try
			{
				// The creator is built for the station with the parsed sizes and the rotation
				// mode. Its print area uses the station line width for X and the maximum page
				// height for Y.
				m_objCommonPrinterService.SetBarCodeSymbology(iBCType);
				barCodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStnType, iBCHeight, iBCWidth, iBCAlign, iBCTexPos, iDirection);

				PrinterCommonProperties objPrinterCommonProperties = m_objPrinterCommonProperties;
				barCodeCommandCreator.SetPrintDpiX(m_objDeviceCapabilityStruct.GetPrintDpiX(iStnType));
				barCodeCommandCreator.SetPrintDpiY(m_objDeviceCapabilityStruct.GetPrintDpiY(iStnType));
				barCodeCommandCreator.SetPrintAreaX(objPrinterCommonProperties.GetStnLineWidth(iStnType));
				barCodeCommandCreator.SetPrintAreaY(m_objDeviceCapabilityStruct.GetMaxPageHeight(iStnType));
				// Human-readable text sizing is the default character width times the data length
				// by the station line height. With no text position both sizes are 0.
				if (iBCTexPos != PrinterConst.OPOS_BC_NONE)
				{
					barCodeCommandCreator.SetHRIFontSizeX(m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStnType) * strBCData.Length);
					barCodeCommandCreator.SetHRIFontSizeY(objPrinterCommonProperties.GetStnLineHeight(iStnType));
				}
				else
				{
					barCodeCommandCreator.SetHRIFontSizeX(0);
					barCodeCommandCreator.SetHRIFontSizeY(0);
				}

				// The converted data becomes a barcode command, which goes to AppendBarcodeData
				// with the current setting. The method's own result is an empty array on every
				// path.
				byte[] abyData = m_objCommonPrinterService.ConvertBarCodeData(strBCData, iBCType);
				objCommand = barCodeCommandCreator.CreateBarCodeCommand(iBCType, abyData, false);
				AppendBarcodeData(objCommand, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
			}
			catch (IllegalParameterException)
			{
				// Parameter and barcode errors map to OPOS_E_ILLEGAL, and any other exception to
				// code -1. Each yields an empty array when bThrowException is false.
				if (bThrowException)
				{
					throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (PrintBarCodeException)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(PrinterConst.OPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (Exception)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(-1, "CommonRotatePrint.CreateBarCodeCommand.GetCommand");
				}
				return new byte[0];
			}

			return new byte[0];
		}
		/// <summary>
		/// Unicodeでの倍角文字のチェックを行います。
		/// </summary>
		/// <param name="cCharacter">[IN] チェックする文字</param>
		/// <param name="iKanjiSet">[IN] インスタンス生成時に設定された漢字セット</param>
		/// <param name="iCurrentCharset">[IN] 現在の文字コードページ</param>
		/// <returns>倍角文字かどうか</returns>
		/// <since>1.0</since>
		protected virtual bool Check2ByteCharUnicode(char cCharacter, int iKanjiSet, int iCurrentCharset)
		{
			//すでに特定の漢字コードでセットされていた場合、かつ設定された特定の漢字Setであれば実行
			if(iCurrentCharset != CodePage.UNICODE && iKanjiSet != iCurrentCharset)
			{
				// The check applies only when the current set is UNICODE or is the kanji set
				// itself. For example, kanji set SHIFT_JIS with a current set of
				// TRADITIONAL_CHINESE returns false at once.
				return false;
			}

			bool bRet = false;

			// For SHIFT_JIS and TRADITIONAL_CHINESE the kanji set value is used as the .NET code
			// page, and a character counts as two-byte when it encodes to exactly 2 bytes. An
			// encoding failure leaves false. Any other kanji set, including 0, returns false.
			switch (iKanjiSet)
			{
				case CodePage.SHIFT_JIS:
					try
					{
						char[] cSource = new char[] { cCharacter };
						if (System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(cSource, 0, cSource.Length, false) == 2)
						{
							bRet = true;
						}
					}
					catch (Exception) { }
					break;
				case CodePage.TRADITIONAL_CHINESE:
					try
					{
						char[] cSource = new char[] { cCharacter };
						if (System.Text.Encoding.GetEncoding(iKanjiSet).GetEncoder().GetByteCount(cSource, 0, cSource.Length, false) == 2)
						{
							bRet = true;
						}
					}
					catch (Exception) { }
					break;
				case CodePage.SIMPLIFIED_CHINESE:
					bRet = CheckSimplifiedChineseMultiByte(cCharacter);
					break;
			}

			return bRet;
		}
		/// <summary>
		/// 回転印字用印字データを返却します。
		/// </summary>
		/// <returns>回転印字用印字データ</returns>
		/// <since>1.0</since>
		public override byte[] GetRotateData()
		{
			// With nothing buffered this returns an empty array, without taking a snapshot or
			// changing any state.
			if (m_listRotateData.Count == 0)
			{
				return new byte[0];
			}

			ByteArray objBackData  = new ByteArray();
			ByteArray objRotateData = new ByteArray();
            int linefeedValue = 0;
            bool bFirstFlag = true;

			int iStnType = m_objCurrentPrinterSetting.GetStation();

			//データを送出してしまったことにして処理を行わせる
			SaveRotateData();
			// Closes the final line so its buffer gets a RotateLineFeedInfo record, which the loop
			// below needs to write it.
			CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
		
			// Barcode margins are swapped when turning right, so the leading margin is fed before
			// page mode and the trailing one after printing.
			int iBCLeftMarginDots = m_iBarCodeLeftMarginDots;
			int iBCRightMarginDots = m_iBarCodeRightMarginDots;
			if (GetModeDirection() == PrinterConst.OPOS_PC_TURN_RIGHT_90)
			{
				iBCLeftMarginDots = m_iBarCodeRightMarginDots;
				iBCRightMarginDots = m_iBarCodeLeftMarginDots;
			}

			if (iBCLeftMarginDots != 0)
			{
				objBackData.Append(m_objCommandCreator.GetCommandUnitFeed(iBCLeftMarginDots));
			}

			if (iStnType == JrnRecPrintStationType.PRINTDATA_STATION_SLIP)
			{
				if (m_bSlipRotateFont && m_iSlipRotateFontType == PrinterConst.OPOS_RP_SLIP_ORIG_FORWARD)
				{
					// With the forward slip rotate font, the page area's second dimension is half
					// the widest line, rounded up. For example, 301 dots give 151. A three-byte
					// command chosen by the turn direction follows page mode start.
					int iModeHeight = m_iPageModeWidth;
					iModeHeight /= 2;
					if (m_iPageModeWidth % 2 != 0)
					{
						// 奇数だった場合１水平分でている
						iModeHeight++;
					}
					objBackData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, iModeHeight, PrinterConst.OPOS_PC_TURN_NORMAL, 1));
					objBackData.Append(m_objCommandCreator.GetCommandPageModeBegin(1));
					if (GetModeDirection() == PrinterConst.OPOS_PC_TURN_RIGHT_90)
					{
						objBackData.Append(new byte[] { (byte)'\x1B', (byte)'T', 0x31 });
					}
					else if (GetModeDirection() == PrinterConst.OPOS_PC_TURN_LEFT_90)
					{
						objBackData.Append(new byte[] { (byte)'\x1B', (byte)'T', 0x33 });
					}
					objBackData.Append(m_objCommandCreator.GetCommandPageModePrintArea(new Rectangle(0, 0, m_iPageModeMaxHeight, iModeHeight)));
				}
				else
				{
					objBackData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, PrinterConst.OPOS_PC_TURN_NORMAL, 1));
					objBackData.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));
				}
			}
			else
			{
				objBackData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, PrinterConst.OPOS_PC_TURN_NORMAL, 1));
				objBackData.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));
			}

			// Buffers accumulate until their line record arrives. Each Unicode buffer also updates
			// the setting's table, international set and kanji mode, so the setting ends with the
			// last buffer's state.
			for (int i = 0; i < m_listRotateData.Count; i++)
			{
				Object nObjDataList = m_listRotateData[i];

                if (nObjDataList is ByteArray)
				{
					objRotateData.Append(((ByteArray)nObjDataList).GetBytes());

					if(nObjDataList is UnicodeByteArray)
					{
						m_objCurrentPrinterSetting.SetCharacterTableForUnicode(((UnicodeByteArray)nObjDataList).GetCharacterTable());
						m_objCurrentPrinterSetting.SetInternationalCharForUnicode(((UnicodeByteArray)nObjDataList).GetInternationalCharset());
						m_objCurrentPrinterSetting.SetKanjiModeForUnicode(((UnicodeByteArray)nObjDataList).GetKanjiMode());
					}
				}
                else if (nObjDataList is RotateLineFeedInfo)
				{

					RotateLineFeedInfo objRotateLineFeedInfo = (RotateLineFeedInfo)nObjDataList;

					// A record with width 0 is an empty line. Its feed only adds to the pending
					// feed, which is written before the next text line.
					if(objRotateLineFeedInfo.GetWidthCursor() == 0)
					{
						// リセット行は"0"
						linefeedValue += objRotateLineFeedInfo.GetLineFeedDots();
					}
                    else{
						//行の頭が行ベースより下にいる場合は、オフセットを加算したチェック必要
						if(bFirstFlag)
                        {
                        	// For the first text line only the part of its above-baseline beyond
                        	// the device baseline is fed; later lines feed their whole
                        	// above-baseline. For example, baseline 24 and above-baseline 30 feed
                        	// 6 on the first line.
                        	if(objRotateLineFeedInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iStnType))
							{
								linefeedValue += objRotateLineFeedInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStnType);
							}
						}
						else
						{
							linefeedValue += objRotateLineFeedInfo.GetAboveBaseLineDots();
						}

						//文字行の頭のズレチェック
                        objBackData.Append(m_objCommandCreator.GetCommandUnitFeed(linefeedValue));
                        objBackData.Append(objRotateData.GetBytes());
                        objRotateData = new ByteArray();

						//Feedが印字データの高さを超えているか
						if(objRotateLineFeedInfo.GetMaxCharHeightDots() > objRotateLineFeedInfo.GetLineFeedDots())
						{
							//印字行中の最大文字高が伴っていない場合は
							//印字の重なりが発生する（1行の中の文字の「高さ」はそれぞれ全く別ものの存在）	※CS_Bug_JapanDomestic_v1.14.006
							if(objRotateLineFeedInfo.GetMaxCharHeightDots() != objRotateLineFeedInfo.GetAboveBaseLineDots())
							{
								linefeedValue = objRotateLineFeedInfo.GetMaxCharHeightDots() - objRotateLineFeedInfo.GetAboveBaseLineDots();
							}
							else
							{
								linefeedValue = objRotateLineFeedInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
							}
						}
						else
						{
							linefeedValue = objRotateLineFeedInfo.GetLineFeedDots() - objRotateLineFeedInfo.GetAboveBaseLineDots();
						}

						//差分を足して（上記でやっている対応で衝突が起きる（配列にゴミがでてLFされてしまう）場合削る処理が必要）
						//負数であれば戻す処理が必要（ペアのCS_Bug_JapanDomestic_v1.14.006対応）
						if(linefeedValue < 0)
						{
							linefeedValue = objRotateLineFeedInfo.GetInitialBaseLineDots();
						}
						linefeedValue += objRotateLineFeedInfo.GetAddedBelowBaseLineDots();

						bFirstFlag = false;

					}
				}
			}


			// Buffered bytes after the last record are written without a feed.
			if (objRotateData.GetBytes().Length != 0)
			{
				objBackData.Append(objRotateData.GetBytes());
			}

			//スリップ関連処理の最後のデータ送信
			if (GetSlipEmphasis())	//襷ボールド対応
			{
				// With slip emphasis, the page print command is wrapped by bold on and bold off
				// commands for the current font.
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objBackData.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iStnType));
			}

			objBackData.Append(m_objCommandCreator.GetCommandPagePrint());

			if (GetSlipEmphasis())	//襷ボールド対応
			{
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objBackData.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, iStnType));
			}


			if (iBCRightMarginDots != 0)
			{
				objBackData.Append(m_objCommandCreator.GetCommandUnitFeed(iBCRightMarginDots));
			}

			return objBackData.GetBytes();
		}
		/// <summary>
		/// 簡体中国語で印刷できるかを判定します。
		/// </summary>
		/// <param name="cText">[IN] チェックする文字</param>
		/// <returns>簡体中国語印刷できるかどうか</returns>
		/// <since>1.0</since>
		protected virtual bool CheckSimplifiedChineseMultiByte(char cText)
		{
			// Two specific code points qualify directly. Other characters qualify when column 1 of
			// the width table holds a class from 3 to 5. A qualifying character must still encode
			// to more than one byte, using code page 54936, or 20936 when GetTwoByteCharacter
			// returns 8; an encoding failure counts as one byte, so the result is false.
			bool bRet = false;
			int iTextLen = 0;
			// 簡体中国語文字精査
			if (cText == (char)(505) || cText == (char)(7743))
			{
				bRet = true;
			}
			else
			{
				// East Asian "Width" Table
				long lWidthClass = EastAsianWidthTableConst.EAST_ASIAN_WIDTH_TABLE[cText, 1];
				if ((lWidthClass >= 3) && (lWidthClass <= 5))
				{
					bRet = true;
				}
				else
				{
					bRet = false;
				}
			}

			//2Bytesかどうかをチェックする。
			if (bRet)
			{
				int iCodePage = 54936;
				if (m_objDeviceCapabilityStruct.GetTwoByteCharacter() == 8)
				{
					iCodePage = 20936;
				}
				try
				{
					char[] cSource = new char[] { cText };
					iTextLen = System.Text.Encoding.GetEncoding(iCodePage).GetEncoder().GetByteCount(cSource, 0, cSource.Length, false);
				}
				catch (Exception)
				{
					iTextLen = 0;
				}

				if (iTextLen <= 1)
				{
					bRet = false;
				}
			}

			return bRet;
		}

	}
}
