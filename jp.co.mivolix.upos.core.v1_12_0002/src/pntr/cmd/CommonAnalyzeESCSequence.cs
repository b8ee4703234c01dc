/*
 * Converts a print string holding ESC| escape sequences, CR and LF characters into printer command
 * bytes, and checks such strings in a strict mode that builds no output. The Set methods supply
 * the device capabilities, command creator, bitmap store, printer service and a separate station
 * setting, and they must be called first. CreatePrintCommand walks the text one character at a
 * time and copies runs of printable text. It hands each escape to CheckESC, which reads an
 * optional asterisk and number and dispatches to the Create*Command builders. The builders share
 * the cursor position, the attribute fields, m_iNeedFeed and the statistics in m_objPrintStruct.
 * They check station capability and throw PrinterCommandException only when the strict flag is
 * set. Each print ends with CreateNormalCommand, which returns the attributes to their defaults.
 */
using System;
using System.Collections.Generic;
using System.Text;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
	/// ESCシーケンス解析を行う基底クラスです。<br />
	/// このクラスを継承したクラスでサポートする機能の解析を行います。
	/// </summary>
	/// <since>1.2.7</since>
	public class CommonAnalyzeESCSequence : BaseAnalyzeESCSequence
	{
		#region 定数定義

		/// <summary>
		/// 文字属性OFF(太字)を表す記号列
		/// </summary>
		protected const string ESC_BOLD_CANCEL = "!bC";

		/// <summary>
		/// 文字属性OFF(斜体)を表す記号列
		/// </summary>
		protected const string ESC_ITALIC_CANCEL = "!iC";

		/// <summary>
		/// 文字属性OFF(反転印刷)を表す記号列
		/// </summary>
		protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";

		/// <summary>
		/// 文字属性OFF(下付き文字)を表す記号列
		/// </summary>
		protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";

		/// <summary>
		/// 文字属性OFF(上付き文字)を表す記号列
		/// </summary>
		protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";
		#endregion
		#region メンバ定義
		/// <summary>
		/// プリンタの機種情報
		/// </summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct = null;
		/// <summary>
		/// プリンタ設定情報
		/// </summary>
		protected BasePrinterSetting m_objPrinterSetting = null;
		/// <summary>
		/// ビットマップ印刷情報管理
		/// </summary>
		protected BaseSetBitmap m_objSetBitmap = null;
		/// <summary>
		/// プリンタサービス
		/// </summary>
		protected CommonPrinterService m_objCommonPrinterService = null;
		/// <summary>
		/// ESCシーケンス処理中におけるプリンタ設定情報
		/// </summary>
		private BasePrinterSetting objPrinterSettingTemp = null;
		/// <summary>
		/// プリンタコマンド生成情報
		/// </summary>
		protected BaseCommandCreator m_objCommandCreator = null;
		/// <summary>
		/// プリンタ機種情報定数
		/// </summary>
		protected PrinterCommonProperties m_objPrinterCommonProperties = null;
		/// <summary>
		/// プリンタ印刷情報
		/// </summary>
		protected StatisticsPrintStruct m_objPrintStruct = null;
		/// <summary>
		/// プリンタの現在カーソル位置
		/// </summary>
		protected int m_iCursorPosition = 0;
		/// <summary>
		/// プリンタ太字属性<br />
		/// trueの場合は太字ON、falseの場合は太字OFF
		/// </summary>
		protected bool m_bBold = false;
		/// <summary>
		/// アライメントが指定されているかを判断する。
		/// true:アライメントあり
		/// false:アライメントなし
		/// </summary>
		protected bool m_balignmentcheck = false;
		/// <summary>
		/// 下線属性<br />
		/// 0の場合は下線OFF、値がある場合は下線ONで値が太さ
		/// </summary>
		protected int m_iUnderLineThickness = 0;
		/// <summary>
		/// 斜体属性<br />
		/// trueの場合は斜体ON、falseの場合は斜体OFF
		/// </summary>
		protected bool m_bItalic = false;
		/// <summary>
		/// 反転印刷属性<br />
		/// trueの場合は反転印刷ON、falseの場合は反転印刷OFF
		/// </summary>
		protected bool m_bReverseVideo = false;

		/// <summary>
		/// ESC記号が使用されているかを提示する。使用されていた場合はtrue<br />
		/// EPSON拡張コマンド以外のESC|で始まる文は有効とみなされるのでESC記号が使用されているとみなされる。
		/// </summary>
		protected bool m_bESCCommandIncluded = false;

		/// <summary>
		/// ロゴ印刷の有無の定数
		/// </summary>
		protected int m_iLogoType = 0;

		/// <summary>
		/// 文字列や改行コードがバッファに格納されたか
		/// </summary>
		protected bool m_bFirstData = false;
		#endregion
		#region 設定情報保持メンバ
		/// <summary>
		/// 改行コードが二つ以上連続して来たときの処理を指定する。
		/// (-1):改行しない。
		///   0:改行する。
		///   1:文字改行を行う。
		/// </summary>
		/// <since>1.5.0</since>
		protected int m_iNeedFeed = -1;

		/// <summary>
		/// 横方向カーソル位置メンバ
		/// </summary>
		protected int m_iWidthCursor = -1;

		/// <summary>
		/// [ESC]"B"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeBold = null;

		/// <summary>
		/// [ESC]"i"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeItalic = null;

		/// <summary>
		/// [ESC]"r"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeReverse = null;

		/// <summary>
		/// [ESC]"V"、[ESC]"H"、[ESC]"C"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeFontSize = null;

		/// <summary>
		/// [ESC]"c"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeAlignment = null;

		/// <summary>
		/// [ESC]"-"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeUnderline = null;

		/// <summary>
		/// [ESC]"r"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeCustomColor = null;

		/// <summary>
		/// [ESC]"fC"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeRGBColor = null;

		/// <summary>
		/// [ESC]"sC"コマンド属性値メンバ
		/// </summary>
		protected byte[] m_abyAttributeShading = null;

		/// <summary>
		/// [ESC]| コマンドから 印刷位置を初期化する。
		/// </summary>
		protected bool m_bESC_LineFeed = false;

		/// <summary>
		/// 漢字コマンドの有無保持
		/// </summary>
		protected bool[] m_abKanji = new bool[3];

		/// <summary>
		/// 印字指示位置戻し量最小値が0であるか
		/// </summary>
		protected bool[] m_abCanCR = new bool[3];
		#endregion

		/// <summary>
		/// プリンタ文字色情報<br />
		/// 1の場合は黒、2の場合は赤
		/// </summary>
		protected int m_iColor = 1;

		#region 縦横サイズ情報保持メンバ
		/// <summary>
		/// デフォルトの縦横ドットサイズメンバ
		/// </summary>
		protected int[] m_aiFontSize = new int[]{1,1};

		/// <summary>
		/// プリンタ文字寄せ属性<br />
		/// -1の場合は文字寄せ属性なし、-2の場合は中央寄せ、-3の場合は右寄せ、それ以外はエラー
		/// </summary>
		protected int m_iAlignment = -1;
		#endregion

		/// <summary>
		/// Holds the strike-through mode and the double-height state. CheckESC changes it through
		/// SetStrikeThrough for stC and !stC, and through the C and vC size branches, where a
		/// height above 1 marks double height. The N branch clears both flags.
		/// </summary>
		protected ESC_StrikeThrough m_objESCStrikeThrough = null;

		#region コンストラクタ ＆ デストラクタ

		/// <summary>
		/// コンストラクタです。
		/// </summary>
		public CommonAnalyzeESCSequence()
		{
			// Created once here, because SetStrikeThrough and the CheckESC branches call it
			// without null checks. ResetCharacterAttribute never touches it, so its flags carry
			// over from one CreatePrintCommand call to the next unless an N sequence clears them.
			m_objESCStrikeThrough = new ESC_StrikeThrough();

			// The three slots of m_abKanji and m_abCanCR are indexed by station number 0 to 2.
			// Both start false, so until SetDeviceCapability fills them no station gets kanji run
			// splitting and every lone CR is turned into a line feed.
			for( int iCurrent = 0; iCurrent <= 2; iCurrent++ )
			{
				m_abKanji[iCurrent] = false;
				m_abCanCR[iCurrent] = false;
			}
		}

		#endregion

		#region BaseAnalyzeEscSequenceメソッドオーバーライド

		/// <summary>
		/// BaseAnalyzeEscSequence.SetImageInstance
		/// </summary>
		/// <since>1.2.7</since>
		public virtual void SetImageInstance( jp.co.mivolix.upos.core.v1_12_0002.pntr.image.BaseSetBitmap objSetBitmapImage )
		{
			// Nullチェック
			if( null == objSetBitmapImage )
			{
				// Null is rejected with error 1004 and the parameter name. The same guard appears
				// in every Set method here except SetDevicePrintersetting.
				throw new IllegalParameterException( 1004, "objSetBitmapImage" );
			}
			// CreateBitmapCommand reads the printing command, the sideways image data and the
			// image sizes for statistics from this object.
			m_objSetBitmap = objSetBitmapImage;

		}

		/// <summary>
		/// BaseAnalyzeEscSequence.SetPrinterService
		/// </summary>
		/// <since>1.4.0</since>
		public virtual void SetPrinterService( CommonPrinterService objCommonPrinterService )
		{
			if( null == objCommonPrinterService )
			{
				throw new IllegalParameterException( 1004, "objCommonPrinterService" );
			}
			// CreateBarCodeCommand uses this service to check the symbology, build the barcode
			// creator and convert the barcode data.
			m_objCommonPrinterService = objCommonPrinterService;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.SetDevicePrintersetting
		/// </summary>
		/// <since>1.12</since>
		public virtual void SetDevicePrintersetting(
			BasePrinterSetting objPrinterSetting1 )
		{
			// Stored without a null check. CreateStampCommand reads its station from this setting
			// rather than from the one passed to CreatePrintCommand, and assumes station 0 when it
			// is null.
			objPrinterSettingTemp = objPrinterSetting1;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.SetDeviceCapability
		/// </summary>
		/// <since>1.2.7</since>
		public virtual void SetDeviceCapability( DeviceCapabilityStruct objDeviceCapability )
		{
			// Nullチェック
			if( null == objDeviceCapability )
			{
				throw new IllegalParameterException( 1004, "objDeviceCapability" );
			}
				
			// Kept for the capability queries made by the builders, such as cutter type,
			// alignment, reverse video, underline and size limits, feed distances and
			// strike-through.
			m_objDeviceCapabilityStruct = objDeviceCapability;

			// 漢字コマンドの有無保持
			for( int i = 0; i <= 2; i++ )
			{
				// A station counts as kanji-capable when it reports at least one kanji font.
				// CreatePrintCommand then cuts the text into separate runs wherever characters
				// switch between double-byte and single-byte.
				m_abKanji[i] = (0 < m_objDeviceCapabilityStruct.GetKanjiFontNumber(i))? true : false;
			}

			// 印字指示位置戻し量最小値が0であるかの情報を保持
			for( int i = 0; i <= 2; i++ )
			{
				// True when the station's minimum line spacing is 0. On such a station
				// CreatePrintCommand passes a lone CR through as CR instead of turning it into LF,
				// and ValidateData accepts a lone CR only there.
				m_abCanCR[i] = (0 == m_objDeviceCapabilityStruct.GetLineSpacingMin(i))? true : false;
			}
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.SetCommandCreator
		/// </summary>
		/// <since>1.2.7</since>
		public virtual void SetCommandCreator( BaseCommandCreator objCommandCreator )
		{
			// Nullチェック
			if( null == objCommandCreator )
			{
				throw new IllegalParameterException( 1004, "objCommandCreator" );
			}
			// Every command byte sequence the builders return comes from this creator.
			// CreatePrintCommand returns an empty array while it is still null.
			m_objCommandCreator = objCommandCreator;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.GetPrintSetting
		/// </summary>
		/// <since>1.2.7</since>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			// Returns the setting from the last CreatePrintCommand, or the clone made by
			// ValidateData, including any typeface, buffer and escape-count changes made while
			// parsing. It is null before either has run.
			return m_objPrinterSetting;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.GetNeedFeed
		/// </summary>
		/// <since>1.5.0</since>
		public virtual bool GetNeedFeed()
		{
			// m_iNeedFeed is -1 at the start of CreatePrintCommand and becomes 0 at the first
			// text, line break or feed. It becomes 1 only when a cut, bitmap, barcode or real
			// typeface change that produced bytes comes before all of those. Example: data
			// starting with ESC|P gives true, while the letter A followed by ESC|P gives false.
			bool bFlag = (m_iNeedFeed == 1) ? true : false;
			return bFlag;

		}

		/// <summary>
		/// BaseAnalyzeEscSequence.GetStatisticsPrintStruct
		/// </summary>
		/// <since>1.8</since>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			// Returns a copy and then zeroes the live counters, so two calls in a row report the
			// counts once and then zeros. m_objPrintStruct is created by CreatePrintCommand or
			// ValidateData, so one of them must have run first.
			StatisticsPrintStruct objStatisticsPrintStruct = (StatisticsPrintStruct)m_objPrintStruct.Clone();
			m_objPrintStruct.ResetCountData();
			return objStatisticsPrintStruct;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.GetESCCommandIncluded
		/// </summary>
		public virtual bool GetESCCommandIncluded()
		{
			// Set only by the E (embedded data) branch of CheckESC when it copies at least one
			// character. Nothing in this class sets it back to false.
			return m_bESCCommandIncluded;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.CreatePrintCommand
		/// </summary>
		/// <since>1.2.7</since>
		public virtual byte[] CreatePrintCommand( string strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting )
		{
            // Returned unchanged for empty input and when no command creator has been set.
            byte[] abyRet = new byte[0];

			// Null or Emptyの場合
			if (null == strData)
			{
				// Null data is an error. Empty data only replaces the statistics object and
				// produces no bytes.
				throw new IllegalParameterException( 1004, "strData");
			}
			else if (strData.Equals(""))
			{
				int iStartionTemp =objPrinterSetting.GetStation();
				// A fresh statistics object for the station makes GetStatisticsPrintStruct report
				// zero counts after an empty print.
				m_objPrintStruct = new StatisticsPrintStruct(iStartionTemp);
				return abyRet;
			}
			if( null == objPrinterProperties )
			{
				throw new IllegalParameterException( 1004, "objPrinterProperties");
			}
			if( null == objPrinterSetting )
			{
				throw new IllegalParameterException( 1004, "objPrinterSetting");
			}
				
			if(m_objCommandCreator == null)
			{
				// Without a creator no command can be built, so the call yields nothing and leaves
				// the stored setting and properties as they were.
				return abyRet;
			}

			// Parsing updates the caller's setting object directly (typeface, buffer flag, escape
			// count, image size). ValidateData works on a clone instead.
			m_objPrinterSetting = objPrinterSetting;
			m_objPrinterCommonProperties = objPrinterProperties;

			// 印刷文字列の切り出し開始位置
			int iExtractStart = -1;

			// 文字列印刷中フラグ
			bool bPrintString = true;

			// 漢字モード印刷フラグ
			bool bPrintKanji = false;

			// スタンプコマンドの送信可否
			m_iNeedFeed = -1;

			// プリンタの使用帳票
			int iPrinterStation = objPrinterSetting.GetStation();

			// 印字統計情報
			m_objPrintStruct = new StatisticsPrintStruct(iPrinterStation);

			// 印字統計情報を初期化する
			m_objPrintStruct.ResetCountData();

			// 文字属性保持メンバ変数の初期化
			ResetCharacterAttribute();

			// 印刷データの文字列
			string strAllPrintData = strData;

			// 入力文字列の長さ
			int iStrLength = strAllPrintData.Length;

			// 印刷コマンド文字列格納用のByteArrayインスタンスの生成
			ByteArray objCommand = new ByteArray();

			// コードページの設定
			objCommand.SetCodePage(
				ByteArray.GetCodePageIndex(
					m_objPrinterSetting.GetCharacterSet()));

            // Stays false until the first printable character. While it is false,
            // CreateAlignmentCommand emits a CR before a centre or right alignment even when the
            // cursor is at 0.
            m_bFirstData = false;
			// Where the current line starts in objCommand; ESC a 0 goes there.
			int iLineStart = 0;
			// 入力文字列を一文字ずつ解析していく
			for( int iLoopCount = 0; iLoopCount < iStrLength; iLoopCount++ )
			{
				// 文字列から1文字
				char cOneChar = strAllPrintData[iLoopCount];

				// 改行であった場合
				if ('\n' == cOneChar)
				{
					// 切り出し開始位置が初期位置でない場合
					if (iExtractStart != -1)
					{
                        // Only cA and rA set m_balignmentcheck. A text line with lA, or with no
                        // alignment at all, therefore still gets the left-align bytes, inserted at
                        // iLineStart ahead of any attribute bytes already appended for that line.
                        // A line that held no pending text when its LF came gets no insertion.
                        if (m_balignmentcheck == false)
                        {
                            // 左寄せを入れる
                            byte[] synbol2 = new byte[] { 27, 97, 0 };
                            // When no alignment sequence came before this line, an ESC a 0 (left
                            // align) is placed at the start of this line.
                            objCommand.Insert(iLineStart, synbol2);
                        }
						// The pending text run ends at the newline. ExtractStringData copies the
						// characters from iExtractStart up to, but not including, the LF.
						objCommand.Append( ExtractStringData( strAllPrintData, iExtractStart, iLoopCount ) );
						iExtractStart = -1;
                        // Cleared for each line, so an alignment given on one line does not
                        // suppress the left-align insertion on the next.
                        m_balignmentcheck = false;
					}
					objCommand.Append("\n");
					// iLineStart moves past the LF, so the next insertion point is the start of
					// the following line's output.
					iLineStart = objCommand.Length();
					// カーソルは初期位置にもどる
					m_iCursorPosition = 0;
					// 改行が二つ以上連続してきたら
					if (-1 == m_iNeedFeed)
					{
						// A line break counts as ordinary output, so a later cut, bitmap or
						// barcode no longer makes GetNeedFeed return true.
						m_iNeedFeed = 0;
					}
					// ２バイト目以降が\rの場合、行に変化がなくキャリッジリターンが最小値０の機種において
					// \r\nが文字列の最後に来ると\n分の改行がタイミングのずれで反映されなかったため
					if (iLoopCount < iStrLength - 1 &&
						'\r' == strAllPrintData[iLoopCount + 1])
					{
						// Skipping the CR makes an LF followed by a CR a single line break.
						// Example: A, LF, CR, B produces A, LF, B, and one line feed is counted.
						iLoopCount++;
					}

					// 統計情報
					m_objPrintStruct.SetLineFeedCount(1);
				}

					// キャリッジリターンであった場合
				else if ('\r' == cOneChar)
				{
					// 切り出し開始位置が初期位置でない場合
					if (iExtractStart != -1)
					{
						// A CR ends the current text run just as LF does. What is emitted next
						// depends on whether anything has been printed on the line.
						objCommand.Append(
							ExtractStringData( strAllPrintData, iExtractStart, iLoopCount ) );
						iExtractStart = -1;
					}

					// 文字が印字されており and ２エリア目以降が\nでない場合
					if ((m_iCursorPosition != 0) &&
						((iLoopCount >= iStrLength - 1) ||
						('\n' != strAllPrintData[iLoopCount + 1])))
					{
						// 印字指示位置戻し量最小値が0コマンドを送信する
						if (m_abCanCR[iPrinterStation] == true)
						{
							// Reached only when characters have been printed on this line and the
							// next input character is not LF. A CR directly before LF is left to
							// the LF branch, and a CR at the line start emits nothing. On stations
							// whose minimum line spacing is 0 the CR is passed through and the
							// cursor restarts.
							objCommand.Append("\r");
							iLineStart = objCommand.Length();
							if (-1 == m_iNeedFeed){m_iNeedFeed = 0;}
						}
						// Spec_Table_i・j行において、印字指示位置戻し量最小値が0以上の場合
						else
						{
							// Other stations get an LF in place of the CR, counted as a line feed.
							// Example: AB, CR, CD sends AB, LF, CD here, but AB, CR, CD on a
							// CR-capable station.
							objCommand.Append("\n");
							iLineStart = objCommand.Length();
							// 統計情報
							m_objPrintStruct.SetLineFeedCount(1);
							if (-1 == m_iNeedFeed){m_iNeedFeed = 0;}
						}
						// カーソルは初期位置にもどる
						m_iCursorPosition = 0;
					}
				}
					// ESCシーケンスが含まれているとき
				else if(strAllPrintData.Substring(iLoopCount).StartsWith("\u001B|"))
				{
					// 切り出し開始位置が初期位置でない場合
					if (iExtractStart != -1)
					{
						// Text before the escape is flushed first, so the attribute bytes land
						// between the runs they separate.
						objCommand.Append( ExtractStringData( strAllPrintData, iExtractStart, iLoopCount ) );
						iExtractStart = -1;
					}

					// オフセット値、次回オフセット値を求める
					int[] aiNextOffset = new int[1];
					// Skips the ESC and the bar. CheckESC reports in aiNextOffset how many
					// characters after the ESC it consumed.
					int iOffset = iLoopCount + 2;

					// 解析
					try
					{
						// Non-strict mode: unsupported features mostly yield empty bytes, and any
						// PrinterCommandException still thrown is swallowed. If the exception
						// comes before aiNextOffset is written, the value stays 0, so only the ESC
						// is skipped and the bar and the characters after it print as text.
						objCommand.Append(CheckESC(strAllPrintData, iOffset, aiNextOffset, false));
					}
					catch( PrinterCommandException )
					{
					}

					// iNextOffsetの値が1以上ならESC記号が使用されたとみなされる。
					if (aiNextOffset[0] > 1)
					{
						// ESC記号が使用されたことを伺える個数を更新する
						m_objPrinterSetting.SetIncludeEscSequence(1);
					}
					// 処理済み文字数分飛ばす(最後に1バイト進めるので減算しておく。)
					iLoopCount += aiNextOffset[0];

					// After the skip, iLoopCount points at the last character of the sequence.
					// Example: for ESC|bC aiNextOffset is 3 and iLoopCount lands on the C. For tL
					// or bL only a logo type is recorded. The creator's logo string is then
					// spliced in right after the sequence, so the loop parses the logo's own text
					// and escapes next.
					if(m_iLogoType != 0)
					{
						strAllPrintData = InsertLogo(strAllPrintData,iLoopCount+1,m_iLogoType);
						// The length is refreshed because the loop condition compares against
						// iStrLength, not against the string itself.
						iStrLength = strAllPrintData.Length;
					}

				}

					// 文字列であった場合
				else if (0x20 <= cOneChar)
				{
					// Any character from space upwards that is not part of an escape counts as
					// text. It marks that data has been stored and advances the cursor that the
					// CR, cut, bitmap, barcode and alignment logic consult.
					m_bFirstData = true;
					// 切り出し開始位置が初期位置だった場合
					if (-1 == m_iNeedFeed)
					{
						// -1 becomes 0 here, so text placed before a cut or image keeps
						// GetNeedFeed false.
						m_iNeedFeed = 0;
					}

					// 文字が印字されている
					m_iCursorPosition++;

					// 印刷文字数カウント
					if(0x21 <= cOneChar && cOneChar <= 0x7E)
					{
						// Only visible ASCII from 0x21 to 0x7E is counted here. Spaces are not
						// counted, and double-byte characters are counted in the branch below.
						m_objPrintStruct.SetCharPrintedCount(1);
					}
	
					// ２バイト文字の場合
					if(Check2ByteChar(cOneChar))
					{
						// 漢字モード印刷中でない or 文字列印刷開始直後の場合
						if(!bPrintKanji || bPrintString)
						{
							// 漢字モード印刷が可能な機種である場合
							if (m_abKanji[m_objPrinterSetting.GetStation()])
							{
								// 切り出し開始位置が初期位置でない場合
								if (iExtractStart != -1)
								{
									// 文字列を切り出す
									objCommand.Append(
										ExtractStringData( strAllPrintData, iExtractStart, iLoopCount ) );
									// On a kanji-capable station the run is cut when a double-byte
									// character starts a kanji stretch, so single-byte and
									// double-byte text reach the output as separate strings.
									// bPrintString sends the very first printable character down
									// this path.
									iExtractStart = -1;
								}
								// 漢字モード印刷フラグをONとする
								bPrintKanji = true;
							}
						}
						// 統計情報:印刷文字数
						m_objPrintStruct.SetCharPrintedCount(1);
					}
						// 1バイト文字かつ文字列印刷中または漢字モード印刷中の場合
					else if(bPrintString || bPrintKanji)
					{
						// 漢字モード印刷が可能な機種であり
						if (m_abKanji[m_objPrinterSetting.GetStation()])
						{
							// 切り出し開始位置が初期位置でない場合
							if (iExtractStart != -1)
							{
								// 文字列を切り出す
								objCommand.Append(
									ExtractStringData( strAllPrintData, iExtractStart, iLoopCount ) );
								// The reverse cut: a single-byte character after a kanji stretch
								// ends that run and clears bPrintKanji. Example: A, B, two kanji,
								// C on a kanji station give three runs: AB, the kanji, and C.
								iExtractStart = -1;
							}
							// 漢字モード印刷フラグをOFFとする
							bPrintKanji = false;
						}
					}

					// 文字列のフラグをOFFにする
					bPrintString = false;

					// 初期位置だった場合
					if (-1 == iExtractStart)
					{
						// 切り出し開始位置を現在位置にする
						iExtractStart = iLoopCount;
					}
				}

				else // 上記以外の場合
				{
					// 切り出し開始位置がが初期位置でない場合
					if (iExtractStart != -1)
					{
						// Other control characters below 0x20, such as a tab or an ESC not
						// followed by a bar, end the run and are appended one by one without
						// interpretation.
						objCommand.Append( ExtractStringData( strAllPrintData, iExtractStart, iLoopCount ) );
						iExtractStart = -1;
					}

					// 印刷文字列格納情報に文字列を格納する
					objCommand.Append(cOneChar);
				}


			}

			// 切り出し開始位置が初期位置でない場合
			if (iExtractStart != -1)
			{
				// The run still open at the end of the input is flushed before the closing reset
				// commands.
				objCommand.Append(
					ExtractStringData( strAllPrintData, iExtractStart, strAllPrintData.Length ) );
				iExtractStart = -1;
			}
				
			// 印刷コマンドの後に末尾に付け加える
			objCommand.Append(CreateNormalCommand());

			// 文字属性保持メンバ変数の初期化
			ResetCharacterAttribute();

			// 印刷バッファの state 情報を設定
			m_objPrinterSetting.SetBuffer(0 != m_iCursorPosition);

			// The bytes end with CreateNormalCommand's reset, so attributes do not carry into the
			// next print. The buffer flag set just before reports whether text was left on an
			// unfinished line after that reset.
			abyRet = objCommand.GetBytes();
			return abyRet;
		}

		/// <summary>
		/// BaseAnalyzeEscSequence.ValidateData
		/// </summary>
		/// <since>1.5.7</since>
		public virtual void ValidateData(
			string strData,
			PrinterCommonProperties objPrinterProperties,
			BasePrinterSetting objPrinterSetting )
		{
			// Nullチェック
			if( null == objPrinterProperties )
			{
				// Strict counterpart of CreatePrintCommand: the same escape parsing runs with
				// exceptions enabled, but no bytes are kept.
				throw new IllegalParameterException( 1004, "objPrinterProperties");
			}
			// Nullチェック
			if( null == objPrinterSetting )
			{
				throw new IllegalParameterException( 1004, "objPrinterSetting");
			}

			// 印字情報Clone化
			m_objPrinterSetting = (BasePrinterSetting)objPrinterSetting.Clone();

			// The builders read station, font and typeface from the clone made just above, so
			// typeface changes made while validating stay off the caller's object.
			m_objPrinterCommonProperties = objPrinterProperties;

			// プリンタ使用帳票
			int iPrinterStation = objPrinterSetting.GetStation();

			// 印字統計情報
			m_objPrintStruct = new StatisticsPrintStruct(iPrinterStation);

			// 印字統計情報を初期化する
			m_objPrintStruct.ResetCountData();

			// 改行入力が可能であるか
			bool bCanLF = false;

			// 印刷テキストが1文字づつ解析していく
			for( int iCurrent = 0 ; iCurrent < strData.Length ; iCurrent++ )
			{
				// 指定の文字列
				char cOneChar = strData[iCurrent];

				// 改行だった場合
				if ('\n' == cOneChar)
				{
					// bCanLF remembers that the previous character was LF, which makes a CR right
					// after it acceptable.
					bCanLF = true;
				}

				// キャリッジリターンだった場合
				else if ('\r' == cOneChar)
				{
					// 機種が印字指示位置を戻し量最小値が０でない場合かつ改行記号でない場合
					if (!(m_abCanCR[iPrinterStation]) && !bCanLF)
					{
						// A CR that does not directly follow LF is refused with code 111 on
						// stations whose minimum line spacing is not 0. Example: A, CR, B fails
						// there, while A, LF, CR, B passes.
						throw new PrinterCommandException(111, "CR is not supported.");
					}
					bCanLF = false;
				}

				else
				{
					// Any other character, escapes included, clears the LF allowance.
					bCanLF = false;

					// ESCコマンドのスタートレターだっだ場合
					if(strData.Substring(iCurrent).StartsWith("\u001B|"))
					{
						int[] aiNextOffset = new int[1];
						aiNextOffset[0] = 0;

						// パーシングの実行
						try
						{
							// Strict mode: unsupported features, bad values and unknown codes all
							// throw PrinterCommandException, which reaches the caller unchanged.
							CheckESC( strData, iCurrent + 2, aiNextOffset, true );
						}
						catch( PrinterCommandException objEx )
						{
							throw objEx;
						}

						// Same skip arithmetic as CreatePrintCommand: iCurrent ends on the last
						// character of the sequence before the loop's own increment.
						iCurrent = iCurrent  + aiNextOffset[0];

						if(m_iLogoType != 0)
						{
							// The logo string is spliced in so that its content is validated too.
							// The loop condition rereads strData.Length, so the longer string is
							// covered.
							strData = InsertLogo(strData,iCurrent+1,m_iLogoType);
						}
					}
				}
			}
		}
		#endregion
#region 共通メソッド定義
		/// <summary>
		/// <para>プリンターの状態を初期化するメソッドです。</para>
		/// </summary>
		/// <since>1.2.7</since>
		protected virtual void ResetCharacterAttribute()
		{
			// 太字属性をFalseとする
			m_bBold = false;

			// 下線属性を0とする
			m_iUnderLineThickness = 0;

			// 斜体属性をFalseとする
			m_bItalic = false;

			//文字色をPRIMARY(黒）にする
			m_iColor = 1;

			// 反転印刷をFalseとする
			m_bReverseVideo = false;

			// デフォルトのフォントサイズを幅1高さ1にする
			m_aiFontSize[0] = 1;
			// Index 0 holds the width factor and index 1 the height factor, the order in which
			// CreateFontSizeCommand stores them. Strike-through and the cached attribute byte
			// arrays are not touched here. The N branch of CheckESC clears those itself.
			m_aiFontSize[1] = 1;
			// 文字寄せ属性を-1とする（属性なし）
			m_iAlignment = -1;
		}

		/// <summary>
		/// Replaces every ESC|tL with logo 1 and every ESC|bL with logo 2 from the command creator.
		/// It works on a StringBuilder copy and returns the result.
		/// </summary>
		protected virtual string CheckLogo(string strPrintData)
		{
			string strtL = "\u001B|tL";
			string strbL = "\u001B|bL";
			StringBuilder sbPrintText = new StringBuilder(strPrintData);
			int point=-1;

			while((point=sbPrintText.ToString().IndexOf(strtL)) != -1)
			{
				// The count argument works out to the marker length, so each pass replaces the one
				// occurrence found at point. The search then restarts on the updated text.
				sbPrintText.Replace(sbPrintText.ToString(point,point+strtL.Length-point), m_objCommandCreator.GetLogo(1), point, point+strtL.Length-point);
			}

			point=0;

			while((point=sbPrintText.ToString().IndexOf(strbL)) != -1)
			{
				sbPrintText.Replace(sbPrintText.ToString(point,point+strbL.Length-point), m_objCommandCreator.GetLogo(2), point, point+strbL.Length-point);
			}

			return sbPrintText.ToString();
		}

		/// <summary>
		/// Logo type 1 inserts the creator's logo 1 string and type 2 its logo 2 string at iOffset.
		/// Any other type returns strSource unchanged.
		/// </summary>
		protected virtual string InsertLogo(string strSource, int iOffset, int iLogoType)
		{
			string strLogo = strSource;
			switch(iLogoType)
			{
				case 1:
					// トップロゴ印刷コマンドの取得
					strLogo = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
					break;
				case 2:
					// ボトムロゴ印刷コマンドの取得
					strLogo = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
					break;
			}
			return strLogo;
		}

		/// <summary>
		/// <para>文字列の挿入を行います</para>
		/// </summary>
		/// <param name="strSource">元の文字列</param>
		/// <param name="iOffset">挿入位置</param>
		/// <param name="strValue">挿入する文字列</param>
		/// <returns>文字列インスタンス</returns>
		/// <since>1.2.7</since>
		protected virtual string InsertString(string strSource, int iOffset, string strValue)
		{
			char[] cchSource		= strSource.ToCharArray();
			char[] cchValue			= strValue.ToCharArray();
			char[] cchReturn		= new char[ cchSource.Length + cchValue.Length ];
			// Copies the head, then the value, then the tail. Example: ABCD with offset 2 and
			// value xy gives ABxyCD. An offset outside 0 to the source length makes Array.Copy
			// throw.
			Array.Copy(cchSource, 0, cchReturn, 0, iOffset);
			Array.Copy(cchValue, 0, cchReturn, iOffset, cchValue.Length);
			Array.Copy(cchSource, iOffset, cchReturn, iOffset+cchValue.Length, cchSource.Length - iOffset);
			return new String(cchReturn);
		}

		/// <summary>
		/// <para>文字列を切り出すメソッドです</para>
		/// </summary>
		/// <param name="strOriginalStringData">元の文字列</param>
		/// <param name="iStartIndex">切り出し開始インデックス</param>
		/// <param name="iEndIndex">切り出し終了インデックス</param>
		/// <returns>切り出された文字列インスタンス</returns>
		/// <since>1.2.7</since>
		protected virtual string ExtractStringData( string strOriginalStringData, int iStartIndex, int iEndIndex )
		{
			// Returns the characters from iStartIndex up to, but not including, iEndIndex.
			// Example: HELLO with 1 and 3 gives EL.
			char[] cchBuf = new char[iEndIndex - iStartIndex];
			try
			{
				// If CopyTo fails, for instance for a range past the string end, the error is
				// swallowed and the buffer comes back holding NUL characters.
				strOriginalStringData.CopyTo( iStartIndex, cchBuf, 0, iEndIndex - iStartIndex );
			}
			catch( Exception )
			{
			}
			return new String(cchBuf);
		}

		/// <summary>
		/// <para>２バイト文字のチェックを行います。</para>
		/// </summary>
		/// <param name="cCharacter">文字列の中の文字</param>
		/// <returns>true:2バイト処理 false:1バイト処理</returns>
		/// <since>1.2.7</since>
		protected virtual bool Check2ByteChar( char cCharacter )
		{
			bool bRet = false;

			int iChar = m_objPrinterSetting.GetCharacterSet();

			Encoding objEncoding = null;
			Encoder objEncoder = null;
			int iSize = 0;

			// Only code page indexes 6, 7, 8 and 14 are examined. For every other index the
			// character counts as single-byte.
			int iCodePageIndex = ByteArray.GetCodePageIndex(iChar);

			switch(iCodePageIndex)
			{
				case 6:
				case 7:
				case 8:
					try
					{
						char[] cchbuffSource = new char[1]; 
						cchbuffSource[0] = cCharacter;
						// The character set value itself is used as the code page number, and
						// exactly two encoded bytes mean double-byte.
						objEncoding = Encoding.GetEncoding(iChar);
						objEncoder = objEncoding.GetEncoder();
						iSize = objEncoder.GetByteCount(cchbuffSource, 0, cchbuffSource.Length , false );
						if (iSize == 2)
						{
							bRet = true;
						}
					}
					catch( Exception )
					{
					}
					break;
				case 14:
					try
					{
						char[] cchbuffSource = new char[1]; 
						cchbuffSource[0] = cCharacter;
						// Index 14 is always checked against code page 54936, where one character
						// may encode to more than two bytes, so any count of two or more counts as
						// double-byte.
						objEncoding = Encoding.GetEncoding(54936);
						objEncoder = objEncoding.GetEncoder();
						iSize = objEncoder.GetByteCount(cchbuffSource, 0, cchbuffSource.Length , false);
						if (iSize >= 2)
						{
							bRet = true;
						}
					}
					catch( Exception )
					{
					}
					// An unavailable encoding is swallowed, and the character is then treated as
					// single-byte.
					break;
			}

			return bRet;
		}

		/// <summary>
		/// エスケープシーケンスが正しいかどうかチェックする。
		/// </summary>
		/// <param name="strData">印刷するデータ文字列</param>
		/// <param name="iOffset">エスケープシーケンスが始まるインデックス</param>
		/// <param name="aiNextOffset">処理済みのインデックス</param>
		/// <param name="bThrowException">exceptionをスローするか</param>
		/// <returns>エスケープシーケンス解析結果</returns>
		protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset, bool bThrowException )
		{
			// 処理済みの文字数
			int iNumberCnt = 0;

			// iOffset points just past the ESC and the bar. iNextOffset starts at 1 to count the
			// bar and grows with each consumed character. It is written to aiNextOffset so the
			// caller can skip the whole sequence.
			ByteArray objCommand = new ByteArray();

			// ロゴ印刷の有無初期設定
			m_iLogoType = 0;

			// 変数の初期化
			if(strData == null)
			{
				// An escape at the very end of the data, such as ESC| with nothing after it,
				// returns empty without writing aiNextOffset. The caller then skips only the ESC
				// and prints the bar as text.
				return objCommand.GetBytes();
			}
			if(iOffset > strData.Length - 1)
			{
				return objCommand.GetBytes();
			}
			// 次回処理情報の初期化
			if(aiNextOffset == null)
			{
				return objCommand.GetBytes();
			}

			// 該当コマンドが見つかったか
			bool bFound = false;

			// 数値の値
			int iNumberMessage = 0;

			// 数値が見つかったか
			bool bFoundNumber = false;
			// 次回処理インデックス
			int iNextOffset = 1;

			// 後続コマンドの解析を行うかどうか
			bool bSucceed = true;

			// 帳票の表裏が指定されているかどうか
			bool bSlipSideSpecified = false;

			// 帳票の表裏が指定されている場合、'*'を飛ばす
			if (strData[iOffset] == '*')
			{
				// A leading asterisk is dropped from iOffset without adding to iNextOffset. The E,
				// R and dL branches add that one character back themselves.
				bSlipSideSpecified = true;
				iOffset++;
			}

			// 文字列チェック用文字列作成(最大10桁)
			int iChecklength = 10;
			char[] cchChecktmp;
			char[] cchtmp;
			if(iChecklength < (strData.Length - iOffset))
			{
				// cchChecktmp is a ten-character look-ahead window used for all code-letter
				// comparisons.
				cchChecktmp = strData.ToCharArray(iOffset, iChecklength);
			}
			else
			{
				// Near the string end the window is padded with NUL characters, so tests such as
				// cchChecktmp[3] never read past the data. Example: remaining text bC gives b, C
				// and then eight NULs.
				cchChecktmp = new char[iChecklength];
				Array.Clear(cchChecktmp, 0, cchChecktmp.Length);
				cchtmp = strData.ToCharArray(iOffset, strData.Length - iOffset);
				cchtmp.CopyTo(cchChecktmp, 0);
			}


			// 値が数値だった場合
			if(Char.IsDigit(strData[iOffset]))
			{
				// 数値の先頭文字列
				int iNumberIndex = iOffset;
				// 値
				long lNumber = 0;
				// Digits accumulate into a long. char.IsDigit also accepts non-ASCII decimal
				// digits, whose numeric value is used. Example: 12C gives iNumberMessage 12 and
				// iNumberCnt 2.
				try
				{
					// 文字数が数値でなくなるまで回す
					while(char.IsDigit(strData[iNumberIndex]))
					{
						// 処理数を増やす
						iNumberCnt++;

						// 値を求める
						lNumber = (lNumber * 10) + Convert.ToInt32(Char.GetNumericValue(strData, iNumberIndex));
						if (lNumber > int.MaxValue)
						{
							// Once the value passes int.MaxValue, bSucceed turns false, so none of
							// the number-taking codes run, and a following R consumes only the
							// bar. iNumberMessage keeps its last in-range value while digits are
							// still consumed. The loop breaks early only at the fixed bound.
							bSucceed = false;
							// int.MaxValueの桁数を取得するため値を計算
							if (lNumber >= 922337203685477580)
							{
								break;
							}
							iNumberIndex++;
							continue;
						}

						iNumberMessage = (int)lNumber;
						iNumberIndex++;
					}
				}
				catch (Exception )
				{
					// 処理済みインデックスを表示
					aiNextOffset[0] = 1;
					// Digits that run to the end of the string make the index go past it. The
					// exception makes the sequence count as the bar alone, so the caller prints
					// the digits as text. Example: ESC|12 at the end prints 12.
					return objCommand.GetBytes();
				}

						//数値部分に処理済みインデックスをプラスする
				iNextOffset += iNumberIndex - iOffset;
				// インデックスも移動しておく
				iOffset = iNumberIndex;
				// 数値が見つかった場合
				bFoundNumber = true;
				// The window is rebuilt after the digits, so the code letters are compared from
				// the first non-digit. Example: ESC|2C arrives here with iNextOffset 2 and the
				// window starting at C.
				if(iChecklength < (strData.Length - iOffset))
				{
					cchChecktmp = strData.ToCharArray(iOffset, iChecklength);
				}
				else
				{
					cchChecktmp = new char[iChecklength];
					Array.Clear(cchChecktmp, 0, cchChecktmp.Length);
					cchtmp = strData.ToCharArray(iOffset, strData.Length - iOffset);
					cchtmp.CopyTo(cchChecktmp, 0);
				}
			}

			else if ((cchChecktmp[0] == 't') && (cchChecktmp[1] == 'L'))
			{
				// This first group, from tL to !tpC, is tried only when no number was found,
				// because it hangs off the digit test. Each match clears bSucceed, so the
				// number-taking group below is skipped. For tL only the logo type is recorded, and
				// the caller inserts the logo.
				iNextOffset += 2;
				bFound = true;
				bSucceed = false;
				m_iLogoType = 1;
			}
			else if ((cchChecktmp[0] == 'b') && (cchChecktmp[1] == 'L'))
			{
				iNextOffset += 2;
				bFound = true;
				bSucceed = false;
				// bL works like tL, with logo type 2.
				m_iLogoType = 2;
			}
			else if ((cchChecktmp[0] == 's') && (cchChecktmp[1] == 'L'))
			{
				// sL emits a stamp directly. CreateStampCommand judges support from the setting
				// given to SetDevicePrintersetting.
				iNextOffset += 2;

				// スタンプ印刷を行う
				objCommand.Append(CreateStampCommand(bThrowException));

				bFound = true;
				bSucceed = false;
			}

			// 太字ON指定だった場合
			else if ((cchChecktmp[0] == 'b') && 
				(cchChecktmp[1] == 'C'))
					
			{
				iNextOffset += 2;

				// 太字コマンドの生成
				objCommand.Append(CreateBoldCommand(true, bThrowException ));

				// The bytes built with the caller's strictness are appended. A second,
				// non-throwing build is cached in m_abyAttributeBold for GetAttributeCommand.
				bFound = true;
				bSucceed = false;
				// 文字属性情報保持
				m_abyAttributeBold = CreateBoldCommand( true, false );
			}

			// 斜体ON指定だった場合
			else if ((cchChecktmp[0] == 'i') && 
				(cchChecktmp[1] == 'C'))
			{
				// CreateItalicCommand returns no bytes in this class. Only m_bItalic changes, and
				// only when the station supports italics.
				iNextOffset += 2;

				// 斜体コマンドの生成
				objCommand.Append( CreateItalicCommand( true, bThrowException ) );

				bFound = true;
				bSucceed = false;
				// 文字属性情報保持
				m_abyAttributeItalic = CreateItalicCommand( true, false );
			}

			// 反転印刷ON指定だった場合
			else if ((cchChecktmp[0] == 'r') && 
				(cchChecktmp[1] == 'v') &&
				(cchChecktmp[2] == 'C') )
					
			{
				// rvC needs its third character to match, so it cannot be mistaken for the rA or
				// rF codes tested later.
				iNextOffset += 3;

				// 反転印刷コマンドの生成
				objCommand.Append( CreateReverseVideoCommand( true, bThrowException ) );

				bFound = true;
				bSucceed = false;
				// 文字属性情報保持
				m_abyAttributeReverse = CreateReverseVideoCommand( true, false );
			}

			// 下付き文字印刷ON指定だった場合
			else if ((cchChecktmp[0] == 't') && 
				(cchChecktmp[1] == 'b') &&
				(cchChecktmp[2] == 'C'))
			{
				// Subscript and superscript yield no bytes here. They throw only in strict mode.
				iNextOffset += 3;

				// 下付き文字印刷コマンドの生成
				objCommand.Append( CreateSubScriptCommand( true, bThrowException ) );

				bFound = true;
				bSucceed = false;
			}
			// 上付き文字印刷ON指定だった場合
			else if ((cchChecktmp[0] == 't') && 
				(cchChecktmp[1] == 'p') &&
				(cchChecktmp[2] == 'C'))
			{
				iNextOffset += 3;

				// 上付き文字印刷コマンドの生成
				objCommand.Append( CreateSuperScriptCommand( true, bThrowException ) );

				bFound = true;
				bSucceed = false;

			}

			// 文字寄せ属性中央ON指定だった場合
			else if ((cchChecktmp[0] == 'c') && 
				(cchChecktmp[1] == 'A'))
			{
				// -2 selects centre and -3 right in CreateAlignmentCommand. These are the same
				// values later stored in m_iAlignment.
				iNextOffset += 2;

				// 文字寄せ属性中央ON指定コマンドを送る
				objCommand.Append( CreateAlignmentCommand( -2, bThrowException ) );

				bFound = true;
				bSucceed = false;

                // Marks this line as explicitly aligned, so CreatePrintCommand inserts no
                // left-align at its start.
                m_balignmentcheck = true;
				// 文字属性情報保持
				m_abyAttributeAlignment = CreateAlignmentCommand( -2, false );
			}

			// 文字寄せ属性右ＯＮ指定だった場合

			else if ((cchChecktmp[0] == 'r') && 
				(cchChecktmp[1] == 'A'))
			{
				iNextOffset += 2;

				// 文字寄せ属性右ON指定コマンドを送る
				objCommand.Append( CreateAlignmentCommand( -3, bThrowException ) );

				bFound = true;
				bSucceed = false;

                m_balignmentcheck = true;
				// 文字属性情報保持
				m_abyAttributeAlignment = CreateAlignmentCommand( -3, false );
			}

			// 文字寄せ属性左ＯＮ指定だった場合
			else if ((cchChecktmp[0] == 'l') && 
				(cchChecktmp[1] == 'A'))
			{
				// lA sends -1 (left) but leaves m_balignmentcheck unset, so the line still gets
				// the inserted left-align.
				iNextOffset += 2;

				// 文字寄せ属性左ON指定コマンドを送る
				objCommand.Append( CreateAlignmentCommand( -1, bThrowException ) );

				bFound = true;
				bSucceed = false;
				// 文字属性情報保持
				m_abyAttributeAlignment = CreateAlignmentCommand( -1, false );
			}
			// 初期化指定だった場合
			else if (cchChecktmp[0] == 'N')
			{
				//　後続データ処理のためインデックスを１飛ばす
				iNextOffset++;

				// 初期化コマンドの送信
				objCommand.Append( CreateNormalCommand() );

				// 文字属性に関わるすべてのオンオフの状態をオフ初期化する
				ResetCharacterAttribute();

				bFound = true;
				bSucceed = false;

				// N also ends strike-through and double height, which ResetCharacterAttribute
				// leaves alone.
				m_objESCStrikeThrough.SetStrikeThroughMode(false);
				m_objESCStrikeThrough.SetHeightDouble(false);
                // Nulling every cache makes GetAttributeCommand rebuild each attribute from its
                // off or default state afterwards.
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

			// 太字OFF指定だった場合
			else if ((cchChecktmp[0] == ESC_BOLD_CANCEL[0]) && 
				(cchChecktmp[1] == ESC_BOLD_CANCEL[1]) &&
				(cchChecktmp[2] == ESC_BOLD_CANCEL[2]) )
			{
				// The cancel constants are compared character by character against the window. !bC
				// builds the bold-off bytes and caches them in the same way as bC.
				iNextOffset += 3;

				// 太字コマンドの生成
				objCommand.Append( CreateBoldCommand( false, bThrowException ) );

				bFound = true;
				bSucceed = false;
				// 文字属性情報保持
				m_abyAttributeBold = CreateBoldCommand( false, false );
			}

			// 斜体OFF指定だった場合
			else if ((cchChecktmp[0] == ESC_ITALIC_CANCEL[0]) && 
				(cchChecktmp[1] == ESC_ITALIC_CANCEL[1]) &&
				(cchChecktmp[2] == ESC_ITALIC_CANCEL[2]) )
			{
				iNextOffset += 3;

				// 斜体コマンドの生成
				objCommand.Append( CreateItalicCommand( false, bThrowException ) );

				bFound = true;
				bSucceed = false;

				// 文字属性情報保持
				m_abyAttributeItalic = CreateItalicCommand( false, false );
			}

			// 反転印刷OFF指定だった場合
			else if ((cchChecktmp[0] == ESC_REVERSE_VIDEO_CANCEL[0]) && 
				(cchChecktmp[1] == ESC_REVERSE_VIDEO_CANCEL[1]) &&
				(cchChecktmp[2] == ESC_REVERSE_VIDEO_CANCEL[2]) &&
				(cchChecktmp[3] == ESC_REVERSE_VIDEO_CANCEL[3]) )
			{
				// !rvC and the other four-character cancels consume four characters.
				iNextOffset += 4;

				// 反転印刷コマンドの生成
				objCommand.Append( CreateReverseVideoCommand( false, bThrowException ) );

				bFound = true;
				bSucceed = false;
				// 文字属性情報保持
				m_abyAttributeReverse = CreateReverseVideoCommand( false, false );
			}

			// 下付き文字印刷OFF指定だった場合
			else if ((cchChecktmp[0] == ESC_SUBSCRIPT_CANCEL[0]) && 
				(cchChecktmp[1] == ESC_SUBSCRIPT_CANCEL[1]) &&
				(cchChecktmp[2] == ESC_SUBSCRIPT_CANCEL[2]) &&
				(cchChecktmp[3] == ESC_SUBSCRIPT_CANCEL[3]) )
			{
				iNextOffset += 4;

				// 下付き文字印刷OFFコマンドの生成
				objCommand.Append( CreateSubScriptCommand( false, bThrowException ) );

				bFound = true;
				bSucceed = false;
			}

			// 上付き文字印刷OFF指定だった場合
			else if ((cchChecktmp[0] == ESC_SUPERSCRIPT_CANCEL[0]) && 
				(cchChecktmp[1] == ESC_SUPERSCRIPT_CANCEL[1]) &&
				(cchChecktmp[2] == ESC_SUPERSCRIPT_CANCEL[2]) &&
				(cchChecktmp[3] == ESC_SUPERSCRIPT_CANCEL[3]) )
			{
				iNextOffset += 4;

				// 上付き文字印刷OFFコマンドの生成
				objCommand.Append( CreateSuperScriptCommand( false, bThrowException ) );

				bFound = true;
				bSucceed = false;
			}
			else if (bThrowException == true)
			{// Common代用リゾルバ処理
				// In strict mode only, when no first-group code matched, the code looks for the
				// letters R, s, h, w, a, t, d and e in that order after the current character.
				int iRLchk1 = -1;
				int iFLchk = -1;
				int iFWchk = -1;
				int iBWchk = -1;
				int iRRchk = -1;
				int iChk = -1;
				int iBCchk = -1;

				try
				{
					// Each IndexOf starts from the previous hit, so the letters must appear in
					// this order. A missing letter gives -1, and the next IndexOf call then
					// throws. The empty catch absorbs this and leaves the later positions at -1.
					iRLchk1 = strData.IndexOf('R', (iOffset + 1));
					iFLchk = strData.IndexOf('s', iRLchk1);
					iFWchk = strData.IndexOf('h', iFLchk);
					iBWchk = strData.IndexOf('w', iFWchk);
					iRRchk = strData.IndexOf('a', iBWchk);
					iChk = strData.IndexOf('t', iRRchk);
					iBCchk = strData.IndexOf('d', iChk);
					strData.IndexOf('e', iBCchk);
				}
				catch
				{	// 上記以外の場合は、代用リゾルバ処置を行わない。
				}
				// Applies when R lies less than ten characters after iOffset and R, s, h, w, a, t
				// come in increasing order. A local copy of strData is then rebuilt as the text
				// before iOffset, the count of characters after R, and R with the rest.
				// iNextOffset grows by that count's digit length, and bSucceed is set so the
				// second group is tried. The caller's string is not changed.
				if(((iRLchk1 - iOffset) < iChecklength) &&
					(0 <= iRLchk1 && iRLchk1 < iFLchk && iFLchk < iFWchk 
					&& iFWchk < iBWchk && iBWchk < iRRchk 
					&& iRRchk < iChk)
					)
				{
					string strDataFront = strData.Substring(0, iOffset);
					string strData1 = strData.Substring(iRLchk1, (strData.Length - iRLchk1));
					iNumberMessage = strData1.Length - 1;
					strData = strDataFront + iNumberMessage + strData1;
					iNextOffset += iNumberMessage.ToString().Length;
					iOffset = strDataFront.Length + iNextOffset - 1;
					bSucceed = true;
				}
			}

			// 文字属性コマンドが指定されていない場合
			if (bSucceed)
			{
				// カット指定だった場合
				if (cchChecktmp[0] == 'P')
				{
					//　後続データ処理のためインデックスを１飛ばす
					iNextOffset += 1;

					// カットコマンドの生成を行う
					byte[] bypaperCut = CreatePaperCutCommand( bFoundNumber, iNumberMessage, bThrowException );

					// 改行コードの送信可否
					if(-1 == m_iNeedFeed)
					{
						// A cut that produced bytes before any text or line break makes
						// GetNeedFeed true. An empty result leaves m_iNeedFeed as it was.
						if(bypaperCut.Length != 0)
						{
							m_iNeedFeed = 1;
						}
					}

					// カットコマンドの送信
					objCommand.Append( bypaperCut );
						
					// 印字統計情報
					m_objPrintStruct.SetRecPaperCutCount(1);

					// The receipt cut counter above is raised whether or not the cut produced
					// bytes.
					bFound = true;
				}

				// フィードカットであった場合
				else if ((cchChecktmp[0] == 'f') && 
					(cchChecktmp[1] == 'P'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// フィードカットコマンドの生成を行う
					objCommand.Append( CreateFeedCutCommand( bFoundNumber, iNumberMessage, bThrowException ) );
						
					// 印字統計情報
					m_objPrintStruct.SetRecPaperCutCount(1);

					// fP and sP also count as cuts in the statistics. Their builders add a feed
					// (fP) or a stamp (sP) around the cut.
					bFound = true;
				}

				// スタンプカットコマンドであった場合
				else if ((cchChecktmp[0] == 's') && 
					(cchChecktmp[1] == 'P'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// スタンプカットコマンドの生成を行う
					objCommand.Append( CreateStampCutCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					// 印字統計情報
					m_objPrintStruct.SetRecPaperCutCount(1);

					bFound = true;
				}

				// ビットマップの印刷だった場合
				else if (cchChecktmp[0] == 'B')
				{
					//　後続データ処理のためインデックスを１飛ばす
					iNextOffset += 1;

					// ビットマップを印刷するコマンドの生成を行う
					byte[] bybits = CreateBitmapCommand( iNumberMessage, bThrowException );

					// 改行コードの送信可否
					if(-1 == m_iNeedFeed)
					{
						// The number is the bitmap number, 0 when none was given, which
						// CreateBitmapCommand rejects as outside 1 to 20. The full returned
						// length, including any LF and alignment bytes, is added to the
						// transmitted image size.
						if(bybits.Length != 0)
						{
							m_iNeedFeed = 1;
						}
					}

					// コマンドを送信する
					objCommand.Append(bybits);
					// 転送画像サイズを加算する
					m_objPrinterSetting.IncrementTransmitImageSize(bybits.Length);

					bFound = true;
				}

				// ラインフィード印刷だった場合
				else if ((cchChecktmp[0] == 'l') && 
					(cchChecktmp[1] == 'F'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// ラインフィード印刷コマンドの生成を行う
					objCommand.Append( CreateFeedLinesCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					// The number is the count of lines to feed. Without one,
					// CreateFeedLinesCommand feeds a single line.
					bFound = true;

					// 印字統計情報
					m_objPrintStruct.SetLineFeedCount(iNumberMessage);
				}

				// マップユニット改行印刷だった場合
				else if ((cchChecktmp[0] == 'u') && 
					(cchChecktmp[1] == 'F'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// マップユニット改行印刷コマンドの生成を行う
					objCommand.Append( CreateFeedUnitsCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					// uF feeds by map-mode units. rF, below, feeds backwards, limited by the
					// station's reverse-feed maximum.
					bFound = true;
				}

				// 逆改行印刷だった場合
				else if ((cchChecktmp[0] == 'r') && 
					(cchChecktmp[1] == 'F'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 逆改行印刷コマンドの生成を行う
					objCommand.Append( CreateFeedReverseCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					bFound = true;
				}

				// 外部印字指定データコードが指定された場合
				else if (cchChecktmp[0] == 'E')
				{
					// 数値部分の指定がない場合
					if (!bFoundNumber)
					{
						// E copies the next n characters to the printer as data. Without a number
						// one character is taken, and values above 999 are cut to 999.
						iNumberMessage = 1;
					}
					// 数値部分の指定値が3桁を超える場合
					else if (iNumberMessage > 999)
					{
						iNumberMessage = 999;
					}
					// 指定数分の文字列が残っていない場合
					if(strData.Length <= (iOffset + iNumberMessage))
					{
						if( bThrowException )
						{
							// The data must fit in the remaining text. Strict mode fails with 106,
							// and non-strict takes only what is left after the E. Example:
							// ESC|3Eab at the very end keeps 2 characters.
							throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
						}
						else
						{
							iNumberMessage = strData.Length - 1 - iOffset;
						}
					}

					// 帳票の表裏が指定されている場合、'*'を飛ばす
					if (bSlipSideSpecified)
					{
						// Adds back the asterisk that was skipped without being counted.
						iNextOffset += 1;
					}

					// 外部印字指定データコードを印刷するコマンドの生成を行う
					iNextOffset += iNumberMessage + 1;

					// 外部印字指定データコードの印刷する文字列がある場合
					if (iNumberMessage > 0)
					{
						// The data starts right after the E. Example: ESC|3Eabc gives iNextOffset
						// 1 + 1 digit + 3 + 1 = 6, so the caller skips the bar, 3, E, a, b and c.
						int iStart = iOffset + 1;
						byte[] lpDataAry = null;

						int iPortEnCode = m_objPrinterCommonProperties.GetCharacterSet();

						char[] cwchDataAry = strData.ToCharArray(iStart, iNumberMessage);

						Encoding objHandle = null;
						Encoder objConverter = null;
						try
						{
							// The characters are encoded with the code page of the properties'
							// character set, falling back to Encoding.Default if that fails. The
							// bytes go out without any escape parsing.
							objHandle = Encoding.GetEncoding(
								ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iPortEnCode)));
							objConverter = objHandle.GetEncoder();
							int iOutputSize = objConverter.GetByteCount(
								cwchDataAry, 0, cwchDataAry.Length, false);
							lpDataAry = new byte[iOutputSize];
							objConverter.GetBytes(
								cwchDataAry, 0, cwchDataAry.Length, lpDataAry, 0, false);
						}
						catch( Exception )
						{
							// Encode次第不明
							objHandle = Encoding.Default;
							objConverter = objHandle.GetEncoder();
							int iOutputSize = objConverter.GetByteCount(
								cwchDataAry, 0, cwchDataAry.Length, false);
							lpDataAry = new byte[iOutputSize];
							objConverter.GetBytes(
								cwchDataAry, 0, cwchDataAry.Length, lpDataAry, 0, false);

						}

						// 印刷中
						objCommand.Append(lpDataAry);

						m_bESCCommandIncluded = true;
					}

					bFound = true;
				}

				// フォント書体が指定された場合
				else if ((cchChecktmp[0] == 'f') && 
					(cchChecktmp[1] == 'T'))
				{
					// 数値部分の指定がない場合
					if (!bFoundNumber)
					{
						// fT without a number means typeface 0, the default, in non-strict mode.
						// In strict mode it is refused with 111.
						if(bThrowException == false)
						{
							//0を設定（不正フォントの解除）
							iNumberMessage = 0;
						}
						else
						{
							throw new PrinterCommandException(111, "Font set is not supported.");
						}
					}
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// Compared before the builder updates the setting, so the flag is true only
					// for a real typeface change. Only then can a non-empty result make
					// GetNeedFeed true.
					bool beforeAndAfterFontMode =
					(iNumberMessage != m_objPrinterSetting.GetFontTypeface());

					// フォントタイプフェイスコマンドの生成を行う
					byte[] lp = CreateFontTypefaceCommand( iNumberMessage, bThrowException );

					// 改行コードの送信可否
					if((beforeAndAfterFontMode == true) && (-1 == m_iNeedFeed))
					{
						if(lp.Length != 0)
						{
							m_iNeedFeed = 1;
						}
					}

					objCommand.Append( lp );
					bFound = true;
				}

				// 下線印刷だった場合
				else if ((cchChecktmp[0] == 'u') && 
					(cchChecktmp[1] == 'C'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 下線印刷コマンドの生成を行う
					objCommand.Append( CreateUnderlineCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					// uC without a number asks for thickness 1. The cached copy is rebuilt without
					// throwing.
					bFound = true;
					// 文字属性情報保持
					m_abyAttributeUnderline = CreateUnderlineCommand( bFoundNumber, iNumberMessage, false );
				}

				// 下線印刷OFFだった場合
				else if ((cchChecktmp[0] == '!') && 
					(cchChecktmp[1] == 'u') &&
					(cchChecktmp[2] == 'C')
					)
				{
					//　後続データ処理のためインデックスを3飛ばす
					iNextOffset += 3;

					// 下線印刷コマンドの生成を行う
					objCommand.Append(CreateUnderlineCommand(true, 0, bThrowException));

					// !uC is thickness 0 given as an explicit number, which turns the underline
					// off.
					bFound = true;
					// 文字属性情報保持
					m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
				}
				// 文字色が指定された場合
				else if ((cchChecktmp[0] == 'r') && 
					(cchChecktmp[1] == 'C'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 文字色コマンドの生成を行う
					objCommand.Append( CreateColorCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					bFound = true;
					// 文字属性情報保持
					m_abyAttributeCustomColor = CreateColorCommand( bFoundNumber, iNumberMessage, false );
				}
				// 網掛けが指定された場合
				else if ((cchChecktmp[0] == 's') && 
					(cchChecktmp[1] == 'C'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 網掛けコマンドの生成を行う
					objCommand.Append( CreateShadingCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					// Colour and shading results are cached like the other attributes. Shading
					// never produces bytes in this class.
					bFound = true;
					// 文字属性情報保持
					m_abyAttributeShading = CreateShadingCommand( bFoundNumber, iNumberMessage, false );

				}

				// 文字サイズ指定だった場合
				else if (cchChecktmp[0] == 'C')
				{
					//　後続データ処理のためインデックスを1飛ばす
					iNextOffset += 1;

					int iHeight = 1;
					int iWidth = 1;

					// The number picks the size: 1 is one by one, 2 doubles the width, 3 doubles
					// the height, and 4 doubles both. Anything else, including no number (0),
					// consumes only the bar and returns no bytes, and strict mode throws 106.
					switch( iNumberMessage )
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
						default:
							// 通常取り出し文字数として１を返す
							aiNextOffset[0] = 1;
							// 文字サイズの値が不正です
							if(bThrowException)
							{
								throw new PrinterCommandException(106, "It is not escape sequence.");
							}
							return objCommand.GetBytes();
					}

					// 文字サイズコマンドの生成を行う
					byte[] byFontSizeCommand = new byte[0];
					try
					{
						byFontSizeCommand = CreateFontSizeCommand( iHeight, iWidth, bThrowException );
					}
					catch( PrinterCommandException objEx )
					{
						// A 106 from CreateFontSizeCommand, meaning the size exceeds the station
						// maximum, is raised again as 111. Other codes pass through unchanged.
						// CreateFontSizeCommand throws only in strict mode.
						if (objEx.GetErrorCode() == 106)
						{
							throw new PrinterCommandException(111, objEx.GetMessage());
						}
						else
						{
							throw objEx;
						}
					}
					objCommand.Append(byFontSizeCommand);

					bFound = true;

					bool strikethrough = false;
					// Double height is recorded for the strike-through state. The cached bytes are
					// exactly the bytes emitted.
					if(iHeight==2)
					{
						strikethrough = true;
					}
					m_objESCStrikeThrough.SetHeightDouble(strikethrough);

					// 文字属性情報保持
					m_abyAttributeFontSize = byFontSizeCommand;
				}

				// 横方向倍角印刷だった場合
				else if ((cchChecktmp[0] == 'h') &&
					(cchChecktmp[1] == 'C'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 数値部分の指定がない場合
					if (!bFoundNumber)
					{
						// hC sets the width to the number, 1 when absent, and keeps the current
						// height from m_aiFontSize[1].
						iNumberMessage = 1;
					}

					// 文字サイズコマンドの生成を行う
					objCommand.Append(CreateFontSizeCommand(m_aiFontSize[1], iNumberMessage, bThrowException));

					bFound = true;

					// 文字属性情報保持
					m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iNumberMessage, false);
				}
				// 縦方向倍角印刷だった場合
				else if ((cchChecktmp[0] == 'v') &&
					(cchChecktmp[1] == 'C'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 数値部分の指定がない場合
					if (!bFoundNumber)
					{
						// vC sets the height to the number and keeps the current width. Any height
						// above 1 marks double height for strike-through.
						iNumberMessage = 1;
					}

					// 文字サイズコマンドの生成を行う
					objCommand.Append(CreateFontSizeCommand(iNumberMessage, m_aiFontSize[0], bThrowException));

					bFound = true;

					bool strikethrough = false;
					if(iNumberMessage>1)
					{
						strikethrough = true;
					}
					m_objESCStrikeThrough.SetHeightDouble(strikethrough);

					// 文字属性情報保持
					m_abyAttributeFontSize = CreateFontSizeCommand(iNumberMessage, m_aiFontSize[0], false);
				}

				// フルカラー印刷が指定された場合
				else if ((cchChecktmp[0] == 'f') && 
					(cchChecktmp[1] == 'C'))
				{
					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// フルカラー印刷コマンドの生成を行う
					objCommand.Append( CreateRGBColorCommand( bFoundNumber, iNumberMessage, bThrowException ) );

					bFound = true;
					// 文字属性情報保持
					m_abyAttributeRGBColor = CreateRGBColorCommand( bFoundNumber, iNumberMessage, false );
				}
				// バーコードの印刷が指定された場合
				else if (cchChecktmp[0] == 'R')
				{
					// 帳票の表裏が指定されている場合、'*'を飛ばす
					if (bSlipSideSpecified)
					{
						// An asterisk before the number is counted back here.
						iNextOffset += 1;
					}

					// バーコードを印刷するコマンドの生成を行う
					iNextOffset += 1;

					// 数値が大きすぎる場合は通常の文字として扱う
					if( ( iNumberMessage > 999999999 ) || ( iNumberCnt > 9 ) )
					{
						// More than nine digits, or a value above 999999999, makes the sequence
						// consume only the bar. bFound stays false, so strict mode fails with 106
						// at the end.
						iNextOffset = 1;
					}
					else
					{
						// 印刷バーコード属性文字列の切り出し
						string strParseText = strData.Substring( iOffset + 1 );

						// 印刷バーコード属性文字列が空か数値分文字があるかチェック
						if(("" == strParseText) || (iNumberMessage == 0) ||
							strParseText.Length < iNumberMessage)
						{
							// 印刷データ指定数値分の文字列が残っていない場合
							if( bThrowException )
							{
								// The text after the R holds the attribute string of length n.
								// Strict mode fails when it is empty, when n is 0 or when fewer
								// than n characters remain. Non-strict with n equal to 0 consumes
								// the sequence without output. Otherwise n is shortened to what
								// remains.
								throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
							}
							else
							{
								// 印刷指定数にあわせる
								if(iNumberMessage == 0)
								{
									aiNextOffset[0] = iNextOffset;
									return new byte[0];
								}
								else
								{
									iNumberMessage = strParseText.Length;
								}
							}
						}

						// Longer text is cut to n characters, so whatever follows prints as normal
						// data after the sequence.
						if(strParseText.Length > iNumberMessage)
						{
							// 印刷指定数にあわせる
							strParseText = strParseText.Substring(0 ,iNumberMessage);
						}

						// バーコード関連で使われる印刷コマンド
						byte[] bycommand = CreateBarCodeCommand( iNumberMessage, strParseText, bThrowException );

						// 改行コードの送信可否
						if(-1 == m_iNeedFeed)
						{
							if(bycommand.Length != 0)
							{
								m_iNeedFeed = 1;
							}
						}

						objCommand.Append(bycommand);

						// Worked offsets: ESC|*12R followed by twelve characters gives 1 + 2
						// digits + 1 asterisk + 1 for R + 12 = 17.
						bFound = true;

						// 次回印刷位置の調整のため
						iNextOffset += iNumberMessage;
					}
				}
				// ルールライン印刷だった場合
				else if ((cchChecktmp[0] == 'd') && 
					(cchChecktmp[1] == 'L'))
				{
					// 帳票の表裏が指定されている場合、'*'を飛ばす
					if (bSlipSideSpecified)
					{
						iNextOffset += 1;
					}

					//　後続データ処理のためインデックスを2飛ばす
					iNextOffset += 2;

					// 数値部分の指定がある場合
					if (bFoundNumber)
					{
						// 数値部分の指定値が5桁を超える場合
						if (iNumberMessage > 65535)
						{
							// dL needs a number, capped at 65535, and its data starts after the
							// two code letters. Without a number only the bar is consumed.
							iNumberMessage = 65535;
						}

						// 印刷指定データ文字列の切り出し
						string strParseText = strData.Substring( iOffset + 2 );

						// 印刷指定データ文字列数値分文字があるかチェック
						if(strParseText.Equals("") || (iNumberMessage == 0) ||
							strParseText.Length < iNumberMessage)
						{
							// 印刷データ指定数値分の文字列が残っていない場合
							if( bThrowException )
							{
								throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
							}
							else
							{
								// 印刷指定数にあわせる
								if(iNumberMessage == 0)
								{
									aiNextOffset[0] = iNextOffset;
									return new byte[0];
								}
								else
								{
									iNumberMessage = strParseText.Length;
								}
							}
						}

						if(strParseText.Length > iNumberMessage)
						{
							// 印刷指定数にあわせる
							strParseText = strParseText.Substring(0, iNumberMessage);
						}

						// ルールライン印刷コマンド
						objCommand.Append(CreateRuledLineCommand(iNumberMessage, strParseText, bThrowException));

						// CreateRuledLineCommand returns no bytes in this class, but the data
						// characters are still consumed.
						iNextOffset += iNumberMessage;
						bFound = true;
					}

					else
					{
						iNextOffset = 1;
					}
				}
				// 取消線開始指定
                else if ((cchChecktmp[0] == 's') &&
                    (cchChecktmp[1] == 't') &&
                    (cchChecktmp[2] == 'C'))
				{
					//　後続データ処理のためインデックスを3飛ばす
					iNextOffset += 3;
					bFound = true;

					// 数値部分の指定がない場合
					if (!bFoundNumber)
					{
						// stC without a number starts strike-through, and a number of 0 turns it
						// off. The call never throws, whatever the mode.
						iNumberMessage = 1;
					}

					// 取消線開始
					SetStrikeThrough(iNumberMessage, true, false);
				}
                else if ((cchChecktmp[0] == '!') &&
                    (cchChecktmp[1] == 's') &&
                    (cchChecktmp[2] == 't') &&
                    (cchChecktmp[3] == 'C'))
				{
					//　後続データ処理のためインデックスを4飛ばす
					iNextOffset += 4;
					// !stC always ends strike-through through the same non-throwing call.
					bFound = true;

					// 取消線終了
					SetStrikeThrough(0, false, false);
				}
			}

				// 数値が不正なバーコード指定の場合
			else if(cchChecktmp[0] == 'R')
			{
				// 通常取り出し文字数として１を返す
				iNextOffset = 1;
			}

			//以下処理済みエスケープシーケンス文字列数を返す
			aiNextOffset[0] = iNextOffset;

			// Unmatched codes throw 106 in strict mode. In non-strict mode aiNextOffset covers
			// only the bar and any digits, so the caller prints the remaining letters as text.
			// Example: ESC|xyz prints xyz.
			if (!bFound)
			{
				if( bThrowException )	// 内部からの参照の場合
				{
					throw new PrinterCommandException(106, "It is not escape sequence.");
				}
			}

			//ここで返すのはESCコマンド文字列
			return objCommand.GetBytes();
		}

		/// <summary>
		/// スタンプ印刷コマンドを生成します。
		/// </summary>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>スタンプ印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateStampCommand(bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = 0;
			// The station comes from the setting given to SetDevicePrintersetting, not from the
			// one passed to CreatePrintCommand. Station 0 is assumed when none was set.
			if(objPrinterSettingTemp != null)
			{
				iStation = objPrinterSettingTemp.GetStation();
			}

			// 機種がスタンプ印刷が可能でない場合
			bool bCapRecStamp = m_objPrinterCommonProperties.GetCapRecStamp();
			// Stamping is refused when the properties report no stamp capability or when the
			// station is 1 or 2. The stamp counter is raised only after these checks pass.
			if(!bCapRecStamp || (iStation == 1 || iStation == 2))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Stamp is not supported.");
				}
				return new byte[0];
			}

			// スタンプ印刷回数カウント
			m_objPrintStruct.SetStampFireCount(1);

			// スタンプ印刷コマンドの生成
			return m_objCommandCreator.GetCommandStamp();
		}

		/// <summary>
		/// 太字印刷コマンドを生成します。
		/// </summary>
		/// <param name="bBold">取得モード</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>太字印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
		{
			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			// Station 1 is replaced by GetSlipSelection's value before the capability lookup, as
			// in most builders below. The font command carries the current underline thickness and
			// size (height from index 1, width from index 0), so every change re-sends the whole
			// font state.
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が太字印刷が可能でない場合
			bool bCapRecBold = m_objPrinterCommonProperties.GetCapStnBold(iStation);
			// Unsupported bold throws 111 in strict mode. Otherwise it yields nothing and leaves
			// m_bBold unchanged.
			if (!bCapRecBold)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Bold is not supported.");
				}
				return new byte[0];
			}

			// Font番号
			int iFontIndex = m_objPrinterSetting.GetFontIndex();

			// 書体がデフォルトではなく、書体名がOCR-Bの場合
			if (m_objPrinterSetting.GetFontTypeface() != 0 &&
				m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				// With a non-default OCR-B typeface, turning bold on yields nothing and keeps
				// m_bBold false. Turning it off still goes through.
				if (bBold)
				{
					return new byte[0];
				}
			}

			// プリンタの太字情報の更新
			m_bBold = bBold;

			// フォント変更コマンドの取得
			return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness,
				m_aiFontSize[1], m_aiFontSize[0], iStation);
		}


		/// <summary>
		/// 斜体印刷コマンドを生成します。
		/// </summary>
		/// <param name="bItalic">取得モード</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>斜体印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			// Italic support is checked, but no bytes are ever produced. Only m_bItalic is
			// updated, which CreateNormalCommand reads later.
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が斜体印刷が可能でない場合
			bool bCapRecBold = m_objPrinterCommonProperties.GetCapStnItalic(iStation);
			if (!bCapRecBold)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Italic is not supported.");
				}
				return new byte[0];
			}

			// プリンタの斜体情報の更新
			m_bItalic = bItalic;

			// 何も行わない
			return new byte[0];
		}

		/// <summary>
		/// 反転印刷属性維持印刷コマンドを生成します。
		/// </summary>
		/// <param name="bReverseVideo">取得モード</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>反転印刷属性維持印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が反転印刷が可能でない場合
			bool bCapRecReverseVideo = m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation);
			// Support comes from the device capability structure rather than the common
			// properties. OCR-B again blocks only the on state.
			if (!bCapRecReverseVideo)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Reverse video is not supported.");
				}
				return new byte[0];
			}

			// 書体がデフォルトではなく、書体名がOCR-Bの場合
			if ((m_objPrinterSetting.GetFontTypeface() != 0) && 
				(m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")))
			{
				if (bReverseVideo)
				{
					return new byte[0];
				}
			}

			// プリンタの反転印刷情報の更新
			m_bReverseVideo = bReverseVideo;

			// 反転印刷コマンドを取得
			return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
		}


		/// <summary>
		/// 下付き文字コマンドを生成します。<para />
		/// このメソッドを呼んで例外を出さないときは、サポートしていないことを表します。
		/// </summary>
		/// <param name="bSubScript">取得モード</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>下付き文字の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{
			// サポートしていないので、常に例外
			if( bThrowException )
			{
				// Strict mode always fails with 111. Non-strict always gets empty bytes, whatever
				// bSubScript says.
				throw new PrinterCommandException(111, "Subscript is not supported.");
			}
			// 印刷コマンドを生成しない
			return new byte[0];
		}

		/// <summary>
		/// 上付き文字コマンドを生成します。<para />
		/// このメソッドを呼んで例外を出さないときは、サポートしていないことを表します。
		/// </summary>
		/// <param name="bSuperScript">取得モード</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>上付き文字の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{
			// サポートしていないので、常に例外
			if( bThrowException )
			{
				// Same behaviour as the subscript builder.
				throw new PrinterCommandException(111, "Superscript is not supported.");
			}
			// 印刷コマンドを生成しない
			return new byte[0];
		}

		/// <summary>
		/// 文字寄せ属性コマンドを生成します。
		/// </summary>
		/// <param name="iAlignment">-2:中央寄せ -3:右寄せ -1:属性なし(左寄せ)</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>文字寄せ属性コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{
			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が文字寄せ属性が可能でない場合
			bool bCapFlag = m_objDeviceCapabilityStruct.GetCapAlignment(iStation);
			if (!bCapFlag)
			{
				if (bThrowException)
				{
					// メッセージつくる
					string strMessage = "";
					// The message depends on the requested value. A value other than -1, -2 or -3
					// throws with an empty message.
					switch (iAlignment)
					{
						case -2:
							strMessage = "Center is not supported.";
							break;
						case -3:
							strMessage = "Right is not supported.";
							break;
						case -1:
							strMessage = "Alignment Command is not supported.";
							break;
					}
					throw new PrinterCommandException(111, strMessage);
				}
				return new byte[0];
			}

			// 文字寄せ属性コマンドの生成
			ByteArray objCommand = new ByteArray();

			// A CR goes out first when three things hold. The new alignment is centre or right, or
			// an earlier one is still active. Text is on the current line, or no text has been
			// stored yet. The station accepts a bare CR. Example: AB then ESC|cA on such a station
			// sends CR and then the centre command.
			if(iAlignment == -2 || iAlignment == -3 || m_iAlignment != -1)
			{
				if (m_iCursorPosition != 0 || m_bFirstData == false)
				{
					// 印字指示位置戻し量最小値が0であるかどうか
					if (m_abCanCR[m_objPrinterSetting.GetStation()] == true)
					{
						objCommand.Append("\r");
					}
				}
			}

			// The alignment is recorded after it is emitted, so CreateNormalCommand and
			// CreateBitmapCommand later see the one in force.
			objCommand.Append(
				m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));
				
			// プリンタの文字寄せ属性をON/OFFにする（OFFの場合は-1）
			m_iAlignment = iAlignment;

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 文字属性に関するすべての属性がオフとなる印刷コマンドを生成します。
		/// </summary>
		/// <returns>文字属性に関するすべての属性がオフとなる印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateNormalCommand()
		{
			// Builds the sequence that returns every attribute to its default. It runs at the end
			// of CreatePrintCommand and for N.
			ByteArray objCommand = new ByteArray();
                        
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 文字寄せをしていた場合
			if ((m_iAlignment != -1) && (m_iCursorPosition != 0))
			{
				// 印字指示位置戻し量最小値が0であるかどうか
				if (m_abCanCR[m_objPrinterSetting.GetStation()] == true)
				{
					// An active alignment with text on the line is finished with a CR on stations
					// that accept one, and the cursor goes back to 0.
					objCommand.Append("\r");

					// 改行出力フラグをONに
					m_iCursorPosition = 0;
					m_bESC_LineFeed = true;
				}
			}
			// デフォルトのフォント番号を取得
			int iFontIndex = m_objPrinterSetting.GetFontIndex();

			// フォント（印刷書体）
			if (m_objPrinterSetting.GetFontTypeface() == 0)
			{
				// The default font command is sent only when no typeface is selected.
				objCommand.Append(m_objCommandCreator.GetCommandFont(
					iFontIndex, false, 0, 1, 1, iStation));
			}

			// Bold, underline, size, italic, colour and reverse are cancelled only when set, and
			// each of those calls also updates its field. Full colour, left alignment and a zero
			// left margin are always sent. All builders run non-strict, and any exception that
			// still occurs is dropped, keeping the bytes gathered so far.
			try
			{
				// 太字印刷
				if (m_bBold)
				{
					objCommand.Append(CreateBoldCommand(false, false ) );
				}

				// 下線印刷
				if (m_iUnderLineThickness != 0)
				{
					objCommand.Append(CreateUnderlineCommand(true, 0, false ) );
				}

				// 文字の幅・高さ
				if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					objCommand.Append(CreateFontSizeCommand( 1,1, false ) );
				}

				// 斜体印刷
				if (m_bItalic)
				{
					objCommand.Append( CreateItalicCommand( false, false ) );
				}

				// 文字色
				objCommand.Append( CreateRGBColorCommand(true, 0, false) );
				if (m_iColor != 1)
				{
					objCommand.Append( CreateColorCommand( true, 1, false ) );
				}

				// 反転印刷
				if (m_bReverseVideo)
				{
					objCommand.Append( CreateReverseVideoCommand( false, false ) );
				}

				// 文字寄せ
				objCommand.Append(CreateAlignmentCommand(-1,false));

				// 左余白
				objCommand.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
			}
			catch (PrinterCommandException)
			{
				// 初期化指定属性で例外が出ないはず
				// 例外は無視する
			}
                        
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 規定量復帰紙カットコマンドを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">カット率</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>規定量復帰紙カットコマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreatePaperCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// カッターの種類を取得する
			int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStation);

			// 機種がカットが可能でない場合
			if (iCutterType == 0)
			{
				// A cutter type of 0 means there is no cutter.
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Cut is not supported.");
				}
				return new byte[0];
			}

			// カット率が指定されていない場合
			if (!bNumFlag)
			{
				// No number means 100 percent.
				iNumber = 100;
				bNumFlag = true;
			}

			// カット率が指定されている場合 and カット率が100以下のとき
			if (bNumFlag)
			{
				// 機種が指定のカット率をサポートしていない
				if (bThrowException)
				{
					bool bChk = false;
					// Strict mode accepts 100, 90 and 70 only when the cutter type has bit 16, 32
					// or 64 set respectively. It always accepts 0 and rejects any other value with
					// 106. Non-strict mode skips this check.
					switch (iNumber)
					{
						case 100:
							if ((iCutterType & 16) == 0) 
							{
								bChk = true;
							}
							break;
						case 90:
							if ((iCutterType & 32) == 0) 
							{
								bChk = true;
							}
							break;
						case 70:
							if ((iCutterType & 64) == 0) 
							{
								bChk = true;
							}
							break;
						case 0:
							break;
						default:
							bChk = true; ;
							break;
					}
					if(bChk == true)
					{
						throw new PrinterCommandException(106, "Percentage of cut is not supported.");
					}
				}
			}

			// デフォルトのカットタイプ取得
			if (!bNumFlag || (iNumber > 100))
			{
				// Values above 100 are cut to 100. Other values go to the creator as given.
				iNumber = 100;
			}
				
			// 規定量復帰紙カットコマンドの生成
			ByteArray objCommand = new ByteArray(m_objCommandCreator.GetCommandCutter(iNumber));

			// 畳込み動作中の場合
			if (m_iCursorPosition != 0 && objCommand.Length() != 0)
			{
				// 印字指示位置戻し量最小値が0であるかどうか
				if (m_abCanCR[m_objPrinterSetting.GetStation()] == true)
				{
					// If text is pending on the line and the cut produced bytes, a CR is put in
					// front, or an LF on stations that cannot return without feeding. This ends
					// the pending line before the cut, and the cursor restarts. Example: ABC then
					// ESC|P gives CR or LF followed by the cut bytes.
					objCommand.Insert(0, "\r");
				}
				// 印字指示位置戻し量最小値が0であるかどうか
				else
				{
					objCommand.Insert(0, "\n");
				}
				m_iCursorPosition = 0;

				if(-1 == m_iNeedFeed) 
				{ 
					m_iNeedFeed = 0;
				}

				m_bESC_LineFeed = true;
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 規定量復帰紙カットコマンドを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">カット率</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>規定量復帰紙カットコマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreatePaperCutCommandFuncB(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			// Same checks, defaults and line ending as CreatePaperCutCommand, step for step.
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// カッターの種類を取得する
			int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStation);

			// 機種がカットが可能でない場合
			if (iCutterType == 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Cut is not supported.");
				}
				return new byte[0];
			}

			// カット率が指定されていない場合
			if (!bNumFlag)
			{
				iNumber = 100;
				bNumFlag = true;
			}

			// カット率が指定されている場合 and カット率が100以下のとき
			if (bNumFlag)
			{
				// 機種が指定のカット率をサポートしていない
				if (bThrowException)
				{
					bool bChk = false;
					switch (iNumber)
					{
						case 100:
							if ((iCutterType & 16) == 0) 
							{
								bChk = true;
							}
							break;
						case 90:
							if ((iCutterType & 32) == 0) 
							{
								bChk = true;
							}
							break;
						case 70:
							if ((iCutterType & 64) == 0) 
							{
								bChk = true;
							}
							break;
						case 0:
							break;
						default:
							bChk = true; ;
							break;
					}
					if(bChk == true)
					{
						throw new PrinterCommandException(106, "Percentage of cut is not supported.");
					}
				}
			}

			// デフォルトのカットタイプ取得
			if (!bNumFlag || (iNumber > 100))
			{
				iNumber = 100;
			}
				
			// 規定量復帰紙カットコマンドの生成
			ByteArray objCommand = new ByteArray(m_objCommandCreator.GetCommandCutter(iNumber));

			// 畳込み動作中の場合
			if (m_iCursorPosition != 0 && objCommand.Length() != 0)
			{
				// 印字指示位置戻し量最小値が0であるかどうか
				if (m_abCanCR[m_objPrinterSetting.GetStation()] == true)
				{
					objCommand.Insert(0, "\r");
				}
				// 印字指示位置戻し量最小値が0であるかどうか
				else
				{
					objCommand.Insert(0, "\n");
				}
				m_iCursorPosition = 0;

				if(-1 == m_iNeedFeed) 
				{ 
					m_iNeedFeed = 0;
				}

				m_bESC_LineFeed = true;
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 紙送りカットコマンドを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">カット率</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>紙送りカットコマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateFeedCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			bool bExecFuncB = false;
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			// 使用帳票が0 かつ 機能の種類が0x0001を含む場合
			if(iStation == 0
				&& (
						(m_objDeviceCapabilityStruct.GetARPFunction(iStation) & 0x0001) == 0x0001
			   )
			)
			{
				// The combined path is chosen only for station 0 when the device's ARP function
				// value has bit 0x0001 set.
				bExecFuncB = true;
			}

			// CreatePaperCutCommand always runs first. Its capability and percentage checks and
			// exceptions, the cursor reset and any line ending therefore apply on both paths,
			// although its bytes are used only on the second path.
			ByteArray objCutCommand = new ByteArray();

			// 規定量復帰紙カットコマンドの生成を行う
			objCutCommand.Append(
				this.CreatePaperCutCommand( bNumFlag, iNumber, bThrowException ) );

			ByteArray objRetCommand = new ByteArray();
			int iUnitFeed = m_objDeviceCapabilityStruct.GetDistanceHeadToCutter(iStation);
			// Bit set: a zero unit feed, then the creator's combined cut, which takes the
			// head-to-cutter distance. Otherwise: a feed by the head-to-cutter distance, then the
			// plain cut bytes.
			if(bExecFuncB)
			{
				// 機能B対応機の処理
				if (!bNumFlag || iNumber > 100)
				{
					iNumber = 100;
				}

				// 副作用を避けるために、ここだけ直接コマンド生成を呼ぶ。
				objRetCommand.Append(m_objCommandCreator.GetCommandUnitFeed(0));
				objRetCommand.Append(
					m_objCommandCreator.GetCommandCutterFuncB(iNumber, iUnitFeed));
			}
			else
			{
				// 機能A対応機の処理
				objRetCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iUnitFeed));
				objRetCommand.Append(objCutCommand.GetBytes());

			}
			// 改行出力フラグをセットする
			m_bESC_LineFeed = true;
			// printCommandメソッドの中で、エスケープシーケンスを改行コードとした場合に
			// 改行を出力するフラグをセットする。
			m_iCursorPosition = 0;
			// 規定量復帰紙カットコマンドの送信
			if(objRetCommand.Length() != 0 && -1 == m_iNeedFeed)
			{ 
				// Cursor and line-feed flag are reset even when nothing was produced. m_iNeedFeed
				// moves from -1 to 0 only when bytes exist.
				m_iNeedFeed = 0;
			}

			return objRetCommand.GetBytes();
		}

		/// <summary>
		/// スタンプ紙カットを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">カット率</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>スタンプ紙カットの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateStampCutCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// 規定量戻り紙カットコマンド格納情報
			ByteArray objCutCommandInfo = new ByteArray();
			// スタンプ印刷コマンド格納情報
			ByteArray objStampCommandInfo = new ByteArray();

			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// カッターの種類を取得
			int iCutterType = m_objDeviceCapabilityStruct.GetCutterType(iStation);

			// スタンプ印刷の取得
			bool bCapRecStamp = m_objPrinterCommonProperties.GetCapRecStamp();

			// 機種がカットが可能でない場合
			if (iCutterType == 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Cut is not supported.");
				}
				return new byte[0];
			}

			// 機種がスタンプ印刷が可能でない場合
			if (!bCapRecStamp)
			{
				// Both a cutter and stamp capability are required before anything is built.
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Stamp is not supported.");
				}
				return new byte[0];
			}

			// 規定量戻り紙カットコマンドの生成
			objCutCommandInfo.Append( this.CreatePaperCutCommand( bNumFlag, iNumber, bThrowException) );

			// スタンプ印刷コマンドの生成
			objStampCommandInfo.Append(
				this.CreateStampCommand(bThrowException));

			// 規定量戻り紙カットコマンドの生成を行い、コマンドが生成されなかった場合
			if ((bNumFlag && iNumber != 0 && objCutCommandInfo.Length() == 0) ||
				objStampCommandInfo.Length() == 0)
			{
				// Fails when a non-zero percentage was given but the cut produced nothing, or when
				// the stamp produced nothing. Strict mode throws with code -1.
				if (bThrowException)
				{
					throw new PrinterCommandException(-1, "createStampCutCommand");
				}
				return new byte[0];
			}

			// 印刷コマンドを格納する
			ByteArray objCommand = new ByteArray();

			// カッター位置をスタンプ部に持ってくる
			int iUnitFeed = m_objDeviceCapabilityStruct.GetDistanceStampToCutter(iStation);

			// スタンプ印刷コマンドの送信
			objCommand.Append(objStampCommandInfo.GetBytes());
			// Output order is the stamp, a feed by the stamp-to-cutter distance, then the cut. Any
			// line ending that CreatePaperCutCommand put before the cut therefore comes after the
			// stamp.
			objCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iUnitFeed));
            // 規定量戻り紙カットコマンドの送信
            objCommand.Append(objCutCommandInfo.GetBytes());

			// 印刷した位置を調整
			m_bESC_LineFeed = true;

			// カーソル位置を調整
			m_iCursorPosition = 0;

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 指定バーコード印刷の属性文字列から数値を取る。
		/// </summary>
		/// <param name="strData">データ対象</param>
		/// <param name="strParseStart">解析開始文字列</param>
		/// <param name="strParseEnd">解析終了文字列</param>
		/// <param name="iOffset">オフセット値</param>
		/// <returns>パーズした数値を返す。パーズできない場合は-1を返す</returns>
		/// <since>1.2.7</since>
		protected virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
		{
			// A previous failure leaves iOffset at -1, so one bad field makes every later call in
			// the chain return -1 as well.
			if (iOffset < 0)
			{
				return -1;
			}

			// 解析開始文字チェック
			// lengthを使用せずにindexOfの位置チェックを行う
			// 例、"aX"を"a"という文字でサーチする場合に
			// "XXXXXXXaYY"のような文字列に対してindexOfを行うと
			// 見つかるので、正しい位置かをチェックする
			string strParseText = strParseStart;
			// The start marker must sit exactly at iOffset. Finding it further along does not
			// count.
			if(strData.IndexOf( strParseText, iOffset ) != iOffset)
			{
				iOffset = -1;
				return -1;
			}
			//解析開始文字終了位置
			int iEnd = strData.IndexOf( strParseText, iOffset ) + strParseText.Length - 1;
			//解析終了文字開始位置
			int iStart = strData.IndexOf(strParseEnd, iOffset);

			// iEnd is the last character of the start marker and iStart the first end marker found
			// from iOffset. The call fails when the end marker is missing or comes before iEnd.
			// Otherwise the text in between is taken as the number.
			if( iEnd < 0 || iStart < iEnd )
			{
				iOffset = -1;
				return -1;
			}
			else
			{
				//解析開始文字終了位置から解析終了文字開始位置の文字（数値部分）を取得
				strParseText = strData.Substring( iEnd + 1, ( iStart ) - ( iEnd + 1 ) );
			}

			// パーズする
			try
			{
				// Int32.Parse accepts a leading minus, so negative values pass, while empty text
				// fails. On success iOffset moves to the end marker, where the next field begins.
				// Example: in s101h162w2a-2t-13d, the s to h call returns 101 and leaves iOffset
				// 4, and the a to t call returns -2.
				int iRet =  Int32.Parse(strParseText);
				iOffset= iStart;//解析終了文字開始位置を返す
				return iRet;
			}
			catch
			{
				iOffset = -1;
				return -1;
			}
		}

		/// <summary>
		/// バーコード印刷コマンドを生成します。
		/// </summary>
		/// <param name="iNumber">データ長</param>
		/// <param name="strAttribute">コマンド属性</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>バーコード印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種がバーコード印刷が可能でない場合
			bool bCapRecBarCode = m_objPrinterCommonProperties.GetCapStnBarCode(iStation);
			// Support comes from the common properties for the resolved station.
			if (!bCapRecBarCode)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Barcode print is not supported.");
				}
				return new byte[0];
			}

			// 属性解析位置
			int iOffset = 0;

			// '属性'の書式チェック
			// 's'から始まっていなかったら、
			// または'e'で終わっていなかったら
			if(strAttribute.StartsWith( "s" ) == false ||
				strAttribute.EndsWith( "e" ) == false)
			{
				// The attribute text must start with s and end with e.
				if( bThrowException )
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}

			/**
			 * バーコード印刷属性パーサを使用する
			 */
			int iSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iOffset);
			int iBarHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iOffset);
			int iWidth  = ParseBarCodeAttribute(strAttribute, "w", "a", ref iOffset);
			int iAlign    = ParseBarCodeAttribute(strAttribute, "a", "t", ref iOffset);
			int iTextPos  = ParseBarCodeAttribute(strAttribute, "t", "d", ref iOffset);
			
			// iCommandLength is the index of the final e. Symbology must be 0 or more and height
			// and width positive, while align and text position may be negative. A parse failure
			// shows up as iOffset -1. Example: s101h162w2a-2t-13d123456e leaves iOffset 17, so the
			// print data is 123456.
			int iCommandLength = strAttribute.Length - 1;
			if(iSymbology < 0 || iBarHeight <= 0 || iWidth <= 0 ||
				iOffset < 0 || iCommandLength < 0 || iOffset > iCommandLength)
			{
				if( bThrowException )
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}

			/**
			 * 印刷データ
			 */ 
			string strPrintData = strAttribute.Substring(
				iOffset + 1,
				iCommandLength - (iOffset + 1));

			// 回転の取得
			int iRotation = m_objPrinterSetting.GetRotationMode();

			// プリンタがサポートしている回転の種類を取得
			int[] iStationRotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);

			// 90度回転が指定されて場合（左回転、右回転）
			if( iRotation == 258 || iRotation == 257)
			{
				// 90度回転がサポートされているか調べる
				bool bRotateFlag = false;
				// Rotations 257 and 258, and 259 below, must appear in the station's barcode
				// rotation list. Otherwise strict mode throws with code -1 and non-strict returns
				// nothing.
				for (int iPrinterRotationCnt = 0; iPrinterRotationCnt < iStationRotationList.Length; iPrinterRotationCnt++)
				{
					if (iStationRotationList[iPrinterRotationCnt] == iRotation)
					{
						bRotateFlag = true;
						break;
					}
				}

				// 90度回転がサポートされていない場合
				if (!bRotateFlag)
				{
					if( bThrowException )
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
					}
					return new byte[0];
				}
			}
			// 逆さまに回転が指定されて場合
			if( iRotation == 259 )
			{
				// 逆さまがサポートされているか調べる
				bool bRotateFlag = false;
				for (int iPrinterRotationCnt = 0; iPrinterRotationCnt < iStationRotationList.Length; iPrinterRotationCnt++)
				{
					if (iStationRotationList[iPrinterRotationCnt] == iRotation)
					{
						bRotateFlag = true;
						break;
					}
				}

				// 逆さまがサポートされていない場合
				if (!bRotateFlag)
				{
					if( bThrowException )
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					}
					return new byte[0];
				}
			}

			// バーコード印刷ができない帳票の場合
			if (iStation == 4)
			{
				// Station 4 never gets a barcode.
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Barcode print is not supported.");
				}
				return new byte[0];
			}

			// バーコード印刷コマンドを格納する
			ByteArray objCommand = new ByteArray();
			
			// カーソルが初期位置でない場合
			if(m_iCursorPosition != 0 )
			{
				// 改行する
				objCommand.Append("\n");
			}

			// 回転印刷かどうか
			bool bNegative = false;
			// Every rotation other than 1 sets bNegative for the barcode creator.
			if (iRotation != 1)
				bNegative = true;

			// バーコード印刷コマンド
			byte[] bycommand = new byte[0];

			// バーコード印刷 
			BaseBarCodeCommandCreator objBarCodeCommand = null;
			BarCodeCommandStruct objBarCodeCommandStruct = null;
			// The service checks the symbology, builds a creator for the station and geometry, and
			// converts the data. Parameter and barcode errors become 106 and any other error -1,
			// in strict mode only.
			try
			{
				// バーコード印刷可能なバーコードシンボルをチェック
				m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);

				//　バーコードコマンド作成
				objBarCodeCommand = m_objCommonPrinterService.CreateBarCodeInstance(
					iStation,iBarHeight,iWidth,iAlign,iTextPos,iRotation);

				// 指定文字列によって変換方法が変わる
                byte[] chData = m_objCommonPrinterService.ConvertBarCodeData(strPrintData, iSymbology);

				objBarCodeCommandStruct = objBarCodeCommand.CreateBarCodeCommand(iSymbology, chData, bNegative);
				bycommand = objBarCodeCommandStruct.GetCommand();
			}
			catch( IllegalParameterException )
			{
				if( bThrowException )
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch( PrintBarCodeException )
			{
				if( bThrowException )
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch( Exception )
			{
				if( bThrowException )	// 内部からの参照の場合
				{
					throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
				}
				return new byte[0];
			}

			// バーコード印刷統計情報
			m_objPrintStruct.SetCharPrintedCount(
				objBarCodeCommandStruct.GetHeight(),
				objBarCodeCommandStruct.GetWidth(),
				m_objDeviceCapabilityStruct.GetDefaultCharHeight( iStation ),
				m_objDeviceCapabilityStruct.GetDefaultCharWidth( iStation ),
				m_objPrinterSetting.GetLineSpacing() );
			// One barcode is counted only after the builder succeeded. The size statistics just
			// above are taken from the built barcode struct.
			m_objPrintStruct.SetBarCodePrintedCount(1);

			// バーコード印刷コマンドを生成できなかった場合
			if (bycommand.Length == 0)
			{
				return new byte[0];
			}

			// 回転ありの場合
			if(iRotation == 259)
			{
				// Upside-down printing wraps the barcode between the creator's upside-down
				// commands, false before and true after.
				objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(false));
			}

			// 文字寄せが指定されていた場合
			if ((m_iAlignment != -1) && (!m_objDeviceCapabilityStruct.GetCapAlignment( iStation )))
			{
				// An active alignment on a station without alignment support is cancelled with a
				// left alignment before the barcode.
				objCommand.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation) );
			}
			// バーコードをコマンドに入れる
			objCommand.Append( bycommand );

			// 回転ありの場合
			if(iRotation == 259)
			{
				// 回転ありの場合は回転なしに戻す。
				objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(true));
			}

			// プリンタ使用帳票
			iStation = m_objPrinterSetting.GetStation();
			if (iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// バーコード印刷ができない帳票の場合
			if(iStation == 4)
			{
				// 何も出力しない
				return new byte[0];
			}

			// 印刷した位置を調整
			m_bESC_LineFeed = true;
			// The barcode ends the line, so the cursor restarts and m_bESC_LineFeed is set.
			m_iCursorPosition = 0;

			return objCommand.GetBytes();
		}

		/// <summary>
		/// ビットマップの印刷コマンドを生成します。
		/// </summary>
		/// <param name="iNumber">ビットマップ印刷番号</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>ビットマップの印刷コマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種がビットマップ印刷が可能でない場合
			bool bCapRecBitmap = m_objPrinterCommonProperties.GetCapStnBitmap(iStation);
			if (!bCapRecBitmap)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Bitmap print is not supported.");
				}
				return new byte[0];
			}

			// ビットマップ番号は1から20まで
			if (iNumber < 1 || iNumber > 20)
			{
				// Only bitmap numbers 1 to 20 are accepted.
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Bitmap number is not supported.");
				}
				return new byte[0];
			}

			// 回転の取得
			int iRotation = m_objPrinterSetting.GetRotationMode();

			// プリンタがサポートしている回転の種類を取得
			int[] iStationRotationList = m_objPrinterCommonProperties.GetStnBitmapRotationList(iStation);

			// 90度回転が指定されて場合（左回転、右回転）
            if (iRotation == 258 || iRotation == 257)
			{
				// 回転指定をチェック
				bool bRotateFlag = false;
				for (int iPrinterRotationCnt = 0; iPrinterRotationCnt < iStationRotationList.Length; iPrinterRotationCnt++)
				{
					if (iStationRotationList[iPrinterRotationCnt] == iRotation)
					{
						bRotateFlag = true;
						break;
					}
				}

				// 90度回転がサポートされていない場合
				if (!bRotateFlag)
				{
					// For 257 or 258 nothing is produced, whether or not the rotation is
					// supported. Strict mode throws with code -1 only when it is missing from the
					// list.
					if( bThrowException )
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.createBitmapCommand.Rotate90");
					}
				}
				// コマンドを生成しない
				return new byte[0];
			}

			// 逆さまに回転が指定されて場合
			int lBitmapPrintType = 1;
			if (iRotation == 259)
			{
				// 逆さまがサポートされているか調べる
				bool bRotateFlag = false;
				for (int iPrinterRotationCnt = 0; iPrinterRotationCnt < iStationRotationList.Length; iPrinterRotationCnt++)
				{
					if (iStationRotationList[iPrinterRotationCnt] == iRotation)
					{
						bRotateFlag = true;
						break;
					}
				}

				// 逆さまがサポートされていない場合
				if (!bRotateFlag)
				{
					if( bThrowException )
					{
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.createBitmapCommand.Rotate180");
					}
					return new byte[0];
				}
				// A supported 259 makes the bitmap request type 259. Every other rotation uses
				// type 1.
				lBitmapPrintType = 259;
			}

			// ビットマップ印刷ができない帳票の場合
			if (iStation == 4)
			{
				if( bThrowException )	// 内部からの参照の場合
				{
					throw new PrinterCommandException(111, "Bitmap print is not supported.");
				}
				return new byte[0];
			}

			// ビットマップ印刷を格納する
			ByteArray objCommand = new ByteArray();

			// カーソルが初期位置でない場合
			if (m_iCursorPosition != 0)
			{
				// Pending text on the line is ended with LF before the image.
				objCommand.Append("\n");
			}

			// ビットマップを印刷するコマンドの生成を行う
			byte[] bycommand = new byte[0];
			try
			{
				// Errors from the bitmap store are swallowed. An empty command then returns
				// nothing.
				bycommand = m_objSetBitmap.GetPrintingCommand(iNumber, lBitmapPrintType);
			}
			catch (Exception )
			{
			}
			// ビットマップコマンドを生成できなかった場合
			if(bycommand.Length == 0)
			{
				// ビットマップコマンドを生成しない
				return new byte[0];
			}

			// 逆さま印刷の場合、コマンドの種類によって上下反転コマンドを使うか決める
			bool bNegative = true;
			if (iRotation == 259)
			{
				SidewayPrintImageStruct objSidewayPrintImageStruct;
				int iCommandType;
				try
				{
					// For upside-down printing the sideways image entry of type 258 is checked. If
					// its command type matches the 256 or 768 bit pattern, the upside-down wrapper
					// is left out.
					objSidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
					if (objSidewayPrintImageStruct != null )
					{
						iCommandType = objSidewayPrintImageStruct.GetCommandType();
						if (((iCommandType & 256) == 256) ||
							((iCommandType & 768) == 768))
						{
							bNegative = false;
						}
					}
				}
				catch (Exception )
				{
				}
			}

			if (lBitmapPrintType == 259)
			{
				if (bNegative == true)
				{
					objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(false) );
				}
			}

			// 文字寄せが指定されていた場合
			if ((m_iAlignment != -1) && (!m_objDeviceCapabilityStruct.GetCapAlignment( iStation )))
			{
				// As for barcodes, an unsupported alignment is cancelled before the image.
				objCommand.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation) );
			}

			// ビットマップをコマンドに入れる
			objCommand.Append( bycommand );

			if (lBitmapPrintType == 259)
			{
				if (bNegative == true)
				{
					objCommand.Append(m_objCommandCreator.GetCommandUpsideDown(true) );
				}
			}

			// After the image the alignment in m_iAlignment is sent again, which may add a CR of
			// its own.
			objCommand.Append(CreateAlignmentCommand(m_iAlignment, false) );

			// 印刷した位置を調整
			m_bESC_LineFeed = true;
			m_iCursorPosition = 0;

			// プリンタの統計情報フィールドへ各種情報を格納する
			SidewayPrintImageStruct objSidewayPrintImageStruct_sub = null;
			try
			{
				// Statistics use the stored image width and height multiplied by the command's
				// scale factors. Image and parameter errors from the store are ignored.
				SetBitmapStruct objSetImageStruct = m_objSetBitmap.GetSetImageStruct(iNumber);

				objSidewayPrintImageStruct_sub = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, 258);
				
				// ビットマップの縦横位置を元に場合分け
				if( iRotation == 258 || iRotation == 257)
				{
					// ビットマップの縦横を逆に格納
					m_objPrintStruct.SetCharPrintedCount(
						objSidewayPrintImageStruct_sub.GetDotHeight(),
						objSidewayPrintImageStruct_sub.GetDotHeight(),
						objSidewayPrintImageStruct_sub.GetDotWidth(),
						m_objDeviceCapabilityStruct.GetDefaultCharHeight( iStation ),
						m_objDeviceCapabilityStruct.GetDefaultCharWidth( iStation ),
						m_objPrinterSetting.GetLineSpacing() );
				}
				else
				{
					// ビットマップコマンドの種類を取り出す
					int iWidthScale    = objSetImageStruct.GetImageCommandStruct().GetWidthScale();
					int iHeightScale   = objSetImageStruct.GetImageCommandStruct().GetHeightScale();

					m_objPrintStruct.SetCharPrintedCount(
						objSetImageStruct.GetImageWidth()  * iWidthScale,
						objSetImageStruct.GetImageWidth()  * iWidthScale,
						objSetImageStruct.GetImageHeight() * iHeightScale,
						m_objDeviceCapabilityStruct.GetDefaultCharHeight( iStation ),
						m_objDeviceCapabilityStruct.GetDefaultCharWidth( iStation ),
						m_objPrinterSetting.GetLineSpacing() );
				}

			}
			catch (PrinterImageException)
			{
				// 例外を捨て置く
			}
			catch( IllegalParameterException )
			{
			}

			bycommand = objCommand.GetBytes();

			// プリンタ使用帳票
			iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// ビットマップ印刷ができない帳票の場合
			if (iStation == 4)
			{
				// ビットマップコマンドは生成しない
				bycommand = new byte[0];
			}

			// Station 4 is checked again from the current setting, and there the built bytes are
			// dropped.
			return bycommand;
		}

		/// <summary>
		/// ライン印刷をおこなうコマンドを返す
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">行数</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>ライン印刷をおこなうコマンド</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			ByteArray objCommand = new ByteArray();
			// ラインフィードコマンド数値を超えた場合にエラーが出る機種用
			int iLinesError = 0;


			// ラインフィード印刷コマンド用変数
			if (!bNumFlag)
			{
				// 行数の指定がない場合、1を付加する。
				iNumber = 1;
			}
			// Counts of 10000 or more become 9999. The 106 error for that is raised only in strict
			// mode, and only after the command was built. Example: ESC|12345lF in non-strict mode
			// feeds 9999 lines.
			if (iNumber >= 10000) 
			{
				// 行数が入力可能の最大値を超えたので、最大値とする
				iNumber = 9999;
				iLinesError = 106;
			}

			// ライン改行印刷
			objCommand.Append(
				m_objCommandCreator.GetCommandPrintLF( iNumber ) );

			if (bThrowException)
			{
				if (objCommand.Length() == 0)
				{
					// An empty result from the creator means line feeding is unsupported, reported
					// as 111 in strict mode only.
					throw new	 PrinterCommandException(111, "Feed is not supported.");
				}
				else if (iLinesError != 0)
				{
					throw new PrinterCommandException( iLinesError, "Feed value is not supported.");
				}
			}

			// 改行出力フラグをセットする
			m_bESC_LineFeed = true;
			// printCommandメソッドの中で、エスケープシーケンスを改行コードとした場合に
			// 改行を出力するフラグをセットする。
			m_iCursorPosition = 0;

			// The feed ends the line: the cursor goes back to 0, and when bytes exist m_iNeedFeed
			// moves from -1 to 0.
			if(objCommand.Length() != 0 && -1 == m_iNeedFeed)
			{ 
				m_iNeedFeed = 0;
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// ユニット単位の改行印刷コマンドを返す
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">送り量</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>ライン印刷をおこなうコマンド</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			ByteArray objCommand = new ByteArray();
			// ラインフィードコマンド数値を超えた場合にエラーが出る機種用
			int iLinesError = 0;

			// ラインフィード印刷コマンド用変数
			if (!bNumFlag)
			{
				// 送り量の指定がない場合、1を付加する。
				iNumber = 1;
			}
			// Same 9999 cap and deferred 106 as CreateFeedLinesCommand. The count is then
			// converted from map-mode units to dots with the station's vertical DPI.
			if (iNumber >= 10000) 
			{
				// 送り量が入力可能の最大値を超えたので、最大値とする
				iNumber = 9999;
				iLinesError = 106;
			}

			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 印字密度を取得
			int iPrintDensity = m_objDeviceCapabilityStruct.GetPrintDpiY( iStation );

			// 現在のMapModeを取得
			int iMapMode = m_objPrinterCommonProperties.GetMapMode();

			// ユニット単位の改行印刷
			objCommand.Append(
				m_objCommandCreator.GetCommandUnitFeed(
					UnitConversion.ConvertMapToDot( iNumber, iMapMode, iPrintDensity)
					)
				);
			if (bThrowException)
			{
				if (objCommand.Length() == 0)
				{
					throw new PrinterCommandException(111, "Feed is not supported.");
				}
				else if (iLinesError != 0)
				{
					throw new PrinterCommandException( iLinesError, "Feed value is not supported.");
				}
			}

			// 改行出力フラグをセットする
			m_bESC_LineFeed = true;
			// printCommandメソッドの中で、エスケープシーケンスを改行コードとした場合に
			// 改行を出力するフラグをセットする。
			m_iCursorPosition = 0;

			if(objCommand.Length() != 0 && -1 == m_iNeedFeed)
			{ 
				m_iNeedFeed = 0;
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 逆行間印刷コマンドを返す<para />
		/// ※本出力後改行はあることに注意<para />
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">行数</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>ライン印刷（逆行間）をおこなうコマンド</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateFeedReverseCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が逆送りが可能でない場合（最大行数０の場合で、判定する）
			int iRePeat = m_objDeviceCapabilityStruct.GetReverseFeedMax(iStation);
			// A reverse-feed maximum of 0 means reverse feed is unsupported.
			bool bCapFlag = (iRePeat > 0)? true : false;
			if (!bCapFlag)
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
			// Above the maximum, strict mode fails with 106 and non-strict clamps. Example: with a
			// maximum of 3, ESC|5rF in non-strict mode feeds back 3 lines.
			if (iNumber > iRePeat) 
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Feed value is not supported.");
				}
				iNumber = iRePeat;
			}

			// 逆送りのコマンドを作る
			ByteArray objCommand = new ByteArray();
			objCommand.Append(m_objCommandCreator.GetCommandReverseFeed(iNumber));

			// 改行出力フラグをセットする
			m_bESC_LineFeed = true;
			// printCommandメソッドの中で、エスケープシーケンスを改行コードとした場合に
			// 改行を出力するフラグをセットする。
			m_iCursorPosition = 0;

			if(objCommand.Length() != 0 && -1 == m_iNeedFeed)
			{ 
				m_iNeedFeed = 0;
			}

			return objCommand.GetBytes();
		}

		/// <summary>
		/// フォントタイプフェイスを行うための文字列
		/// </summary>
		/// <param name="iNumber">フォント書体番号</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>フォントタイプフェイスコマンド</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// フォント書体情報リスト取得
			string[] strTypeFaceList = m_objPrinterCommonProperties.GetFontTypefaceList();

			// 機種がフォント書体名リストを取得できなかった場合
			if (strTypeFaceList == null ||
				(strTypeFaceList.Length == 1 && "".Equals(strTypeFaceList[0])))
			{
				// A missing list, or a list holding one empty name, means typefaces are
				// unsupported.
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Font set is not supported.");
				}
				return new byte[0];
			}

			// 指定フォント書体が0未満の場合 or リストサイズを超えていた場合
			if (iNumber < 0 ||  strTypeFaceList.Length < iNumber)
			{
				// Valid numbers run from 0, the default, to the list length. The list is 1-based,
				// so number n names strTypeFaceList[n - 1].
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Font set is not supported.");
				}
				return new byte[0];
			}

			// フォント書体変更コマンドの格納
			ByteArray objCommand = new ByteArray();

			// 現行フォントがOCR-B または 指定フォントがOCR-Bの場合
			if (m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B") || 
			    ((iNumber >= 1) && strTypeFaceList[iNumber - 1].Equals("OCR-B")))
			{
				// 印字品質No
				int iQualityNo = 0;

				// Letter Quality対応の可否
				if ( m_objPrinterCommonProperties.GetStnLetterQuality( iStation ) )
				{
					// Letter quality capability selects quality 1 for the return to the default
					// font, otherwise quality 0.
					iQualityNo = 1;
				}

				// The setting is updated before the attribute commands are rebuilt. Those builders
				// no longer see OCR-B, so they re-send the bold, underline, size and reverse
				// states that OCR-B had suppressed.
				m_objPrinterSetting.SetFontTypeface( iNumber );

				// 書体情報をない書体にしている場合
				if (iNumber == 0)
				{
					// デフォルトフォント
					int iFontIndex = m_objPrinterSetting.GetFontIndex();
					m_objPrinterSetting.SetFontTypefaceName("");

					// フォント変更コマンドの取得
					objCommand.Append( 
						m_objCommandCreator.GetCommandFont(iFontIndex, 
                        m_bBold, m_iUnderLineThickness, 
                        m_aiFontSize[1], m_aiFontSize[0], iStation));

					// 品質コマンド
					objCommand.Append(
						m_objCommandCreator.GetCommandQuality( iQualityNo, iStation )
						);

					// 太字印刷
					objCommand.Append(
						CreateBoldCommand( m_bBold, false ) );

					// 下線印刷
					objCommand.Append(
						CreateUnderlineCommand( true, m_iUnderLineThickness, false ) );
				
					// 文字の幅・高さ
					objCommand.Append(
						CreateFontSizeCommand(
						m_aiFontSize[1], m_aiFontSize[0], false ) );
				
					// 反転印刷
					objCommand.Append(
						CreateReverseVideoCommand( m_bReverseVideo, false ) );
				}
					// 書体情報をOCR-Bにしている場合
				else
				{
					// フォントタイプ名変更コマンドの取得
					// フォントタイプはOCR-B
					// 印字品質はNLQ
					m_objPrinterSetting.SetFontTypefaceName(strTypeFaceList[iNumber - 1]);
					// Switching to OCR-B sends font type 1 and quality 1.
					objCommand.Append(
						m_objCommandCreator.GetCommandFontType(1 ,iStation)
						);

					// 品質コマンド
					objCommand.Append(
						m_objCommandCreator.GetCommandQuality( 1, iStation )
						);
				}
			}

				// 現行フォント・指定フォントいずれもがOCR-Bでない場合
			else
			{
				// プリンタのフォント書体情報の更新
				m_objPrinterSetting.SetFontTypeface(iNumber);

				// 指定フォント書体がある場合
				if (iNumber >= 1)
				{
					// When OCR-B is neither current nor requested, only the setting changes and no
					// bytes are produced.
					m_objPrinterSetting.SetFontTypefaceName(strTypeFaceList[iNumber - 1]);
				}
				else
				{
					m_objPrinterSetting.SetFontTypefaceName("");
				}

				// 変更なしで返す
				return new byte[0];
			}
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 下線印刷コマンドを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">下線の太さ</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>下線印刷の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が下線印刷が可能かどうか
			int iCapUnderlineNum = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);
			// The station's maximum underline thickness doubles as the capability test: 0 means no
			// underline.
			bool bCapRecUnderline = (iCapUnderlineNum > 0)? true : false;
			if (!bCapRecUnderline)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Underline is not supported.");
				}
				return new byte[0];
			}

			// 数値が指定されていなかった場合
			if (!bNumFlag)
			{
				// No number means thickness 1. Above the maximum, strict mode fails with 106 and
				// non-strict clamps.
				iNumber = 1;
			}
			// 指定桁数が入力可能でない場合
			else if (iNumber > iCapUnderlineNum)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Underline thickness value is not supported.");
				}
				iNumber = iCapUnderlineNum;
			}

			// 書体がデフォルトではなく、書体名がOCR-Bの場合
			if (m_objPrinterSetting.GetFontTypeface() != 0 && 
				m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B") &&
				iNumber != 0)
			{
				// OCR-B blocks any non-zero thickness and leaves m_iUnderLineThickness unchanged.
				// Thickness 0 still goes through, and the command carries the current bold and
				// size.
				return new byte[0];
			}

			// デフォルトのフォント番号を取得
			int iFontIndex = m_objPrinterSetting.GetFontIndex();

			// コマンド格納クラス
			ByteArray objCommand = new ByteArray();

			// フォント変更コマンドの取得
			objCommand.Append(
				m_objCommandCreator.GetCommandUnderline(
				iFontIndex, m_bBold, iNumber, 
                m_aiFontSize[1], m_aiFontSize[0], iStation));

			// プリンタの下線情報の更新
			m_iUnderLineThickness = iNumber;

			return objCommand.GetBytes();
		}

		/// <summary>
		/// 文字色の色コマンドを生成します。<para />
		/// このメソッドを呼んで例外を出さないときは、サポートしていないことを表します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">取得値</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>文字色の色の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// 指定が無い場合
			if (bNumFlag == false)
			{
				// No number means colour 2.
				iNumber = 2;
			}

			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 色の判定
			if(bThrowException)
			{
				// プリンタのサポートしているカラー全般
				int iSupportedColor = m_objPrinterCommonProperties.GetCapStnColor(iStation);

				int iColorCount = 0;
				int iColorTemp = iNumber;
				// 指定されている色のビット数を数える
				for (int iColorRepeatCnt = 0; iColorRepeatCnt < 8; iColorRepeatCnt++)
				{
					// Strict mode counts the set bits in the low eight bits. Exactly one bit must
					// be set, and the station must support it. Example: 2 passes if supported, 3
					// has two bits, and 0 has none, so both fail with 106.
					if((iColorTemp >> iColorRepeatCnt & 0x1) == 1 )
					{
						iColorCount ++;
					}
				}

				// 指定色がない場合（ビット演算結果が０）
				// 指定色があいまいの場合
				// サポートしていない場合
				if(iNumber == 0 || 1 < iColorCount || ((iSupportedColor & iNumber) == 0))
				{
					throw new PrinterCommandException(
						106, "This color is not supported.");
				}
			}

			// 書体がデフォルトではなく、書体名がOCR-Bの場合
			if ( m_objPrinterSetting.GetFontTypeface() != 0 &&
				 m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B")
				 && iNumber != 1)
			{
				// With OCR-B only colour 1 is produced. Other colours give no bytes and leave
				// m_iColor unchanged.
				return new byte[0];
			}

			// 文字色
			ByteArray objCommand = new ByteArray();

			objCommand.Append(
				m_objCommandCreator.GetCommandColor(iNumber,iStation)
				);

			// m_iColor lets CreateNormalCommand tell whether colour 1 must be restored.
			m_iColor = iNumber;
			return objCommand.GetBytes();
		}

		/// <summary>
		/// 網掛け文字コマンドを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">取得値</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>網掛け文字の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateShadingCommand(Boolean bNumFlag, int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が網掛けが可能でない場合
			bool bCapRecShading = m_objDeviceCapabilityStruct.GetCapShading(iStation);
			// Only the capability is checked. No bytes are produced in either case.
			if (!bCapRecShading)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(
						111, "Shading is not supported.");
				}
				return new byte[0];
			}

			// 何も行わない
			return new byte[0];
		}


		/// <summary>
		/// 文字サイズコマンドを生成します。
		/// </summary>
		/// <param name="iHeight">縦の倍率指定</param>
		/// <param name="iWidth">横の倍率指定</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>文字サイズコマンドの文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種が指定の文字サイズをサポートしていない場合
			if ((iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation)) ||
				(iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation)))
			{
				// Outside 1 to the station maximum, strict mode fails with 106 and non-strict
				// clamps each factor separately. Example: with a maximum height of 2, a request
				// for height 3 and width 1 gives 2 by 1.
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Font size is not supported.");
				}
				// 高さ最小値以下ならば最小値をセット
				if(iHeight < 1)
				{
					// 高さを1にする
					iHeight = 1;
				}
				// 高さ最大値以上ならば最大値をセット
				else if(iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
				{
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
				}
				// 幅最小値以下ならば最小値をセット
				if(iWidth < 1)
				{
					// 幅を1にする
					iWidth = 1;
				}
				// 幅最大値以上ならば最大値をセット
				else if(iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
				{
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
				}
			}

			// 書体がデフォルトではなく、書体名がOCR-Bの場合
			if (m_objPrinterSetting.GetFontTypeface() != 0 &&
				m_objPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				// 高さと幅のいずれかが1倍以外の倍率を指定していた場合
				if (iHeight != 1 || iWidth != 1)
				{
					// With OCR-B only 1 by 1 is allowed. Other sizes give no bytes and keep the
					// old factors.
					return new byte[0];
				}
			}

			// デフォルトのフォント番号を取得
			int iFontIndex = m_objPrinterSetting.GetFontIndex();

			// コマンド格納クラス
			ByteArray objCommand = new ByteArray();

			// フォント変更コマンドの取得
			objCommand.Append(
				m_objCommandCreator.GetCommandFontSize(
				iFontIndex, m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));

			// プリンタのフォントサイズ情報の更新
			m_aiFontSize[0] = iWidth;
			// Width is stored at index 0 and height at index 1. Bold and underline in the command
			// come from the current fields.
			m_aiFontSize[1] = iHeight;

			return objCommand.GetBytes();
		}


		/// <summary>
		/// フルカラー印刷コマンドを生成します。
		/// </summary>
		/// <param name="bNumFlag">取得モード</param>
		/// <param name="iNumber">カラーコード</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>フルカラー印刷の色の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種がフルカラー印刷が可能でない場合
			int iCapRecColor = m_objPrinterCommonProperties.GetCapStnColor(iStation);
			
			// Full colour is signalled by the sign bit of the station's colour capability. With or
			// without it, no bytes are produced.
			if ((iCapRecColor & int.MinValue) == 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Full color is not supported.");
				}
				return new byte[0];
			}

			// 何も行わない
			return new byte[0];
		}

		/// <summary>
		/// ルールライン印刷コマンドを実行します。
		/// </summary>
		/// <param name="iNumber">データ長</param>
		/// <param name="strAttribute">コマンド属性</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <returns>ルールライン印刷の文字列</returns>
		/// <since>1.2.7</since>
		protected virtual byte[] CreateRuledLineCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			// 使用帳票
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// 機種がルールライン印刷が可能でない場合
			int iCapRecRuledLine = m_objPrinterCommonProperties.GetCapStnRuledLine(iStation);
			
			// Only the capability is checked, and no bytes are produced.
			if (iCapRecRuledLine == 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(111, "Ruled line is not supported.");
				}
			}

			return new byte[0];
		}


		/// <summary>
		/// 取消線の状態を変更します
		/// </summary>
		/// <param name="iNumber">取消線の行数</param>
		/// <param name="bEnable">取消線開始ならTRUE、終了ならFALSE</param>
		/// <param name="bThrowException">例外を出すか</param>
		/// <since>1.2.7</since>
		public void SetStrikeThrough(int iNumber, bool bEnable, bool bThrowException)
		{
			// プリンタ使用帳票
			int iStation = m_objPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objPrinterSetting.GetSlipSelection();
			}

			// STRIKETHROUGH対応可否 デバイス情報取得
			bool bStrikeThrough = m_objDeviceCapabilityStruct.GetStrikeThrough(iStation);

			// 対応していなければ
			if(bStrikeThrough == false)
			{
				// エラー終了
				if (bThrowException)
				{
					// Unsupported stations throw 111 only when bThrowException is set. The callers
					// in this class pass false.
					throw new PrinterCommandException(
						111, "Strike through is not supported.");
				}
				return;
			}

			// 開始指定の場合
			if (bEnable)
			{
				// 0 より大きい場合は、取消線開始
				if (iNumber > 0)
				{
					// A positive number starts strike-through. A number of 0 or less ends it, as
					// does bEnable set to false.
					m_objESCStrikeThrough.SetStrikeThroughMode(true);
					return;
				}
				m_objESCStrikeThrough.SetStrikeThroughMode(false);
				return;
			}

			// 取消線終了
			m_objESCStrikeThrough.SetStrikeThroughMode(false);
		}


		/// <summary>
		/// 文字属性属性値を取得する
		/// </summary>
		/// <returns>属性値のバイト列</returns>
		/// <since>1.2.7</since>
		protected byte[] GetAttributeCommand()
		{
			ByteArray objCommand = new ByteArray();
			// Any cache still null or empty is filled with its off or default command, built
			// non-strictly. These calls also update the matching state fields, such as m_bBold and
			// m_aiFontSize.
			try
			{
				// ESC | Bコマンド属性情報を設定
				if( (m_abyAttributeBold == null) || (m_abyAttributeBold.Length == 0) ){m_abyAttributeBold = CreateBoldCommand(false,false);}

				// ESC | iコマンド属性情報を設定
				if( (m_abyAttributeItalic == null) || (m_abyAttributeItalic.Length == 0) ){m_abyAttributeItalic = CreateItalicCommand(false,false);}

				// ESC | rvコマンド属性情報を設定
				if( (m_abyAttributeReverse == null) || (m_abyAttributeReverse.Length == 0) ){m_abyAttributeReverse = CreateReverseVideoCommand(false,false);}

				// ESC | 4C, ESC | vC, ESC | hCコマンド属性情報を設定
				if( (m_abyAttributeFontSize == null) || (m_abyAttributeFontSize.Length == 0) ){m_abyAttributeFontSize = CreateFontSizeCommand(1,1,false);}

				// ESC | cAコマンド属性情報を設定
				if( (m_abyAttributeAlignment == null) || (m_abyAttributeAlignment.Length == 0) ){m_abyAttributeAlignment = CreateAlignmentCommand(-1,false);}

				// ESC | uCコマンド属性情報を設定
				if( (m_abyAttributeUnderline == null) || (m_abyAttributeUnderline.Length == 0) ){m_abyAttributeUnderline= CreateUnderlineCommand(true,0,false);}

				// ESC | rCコマンド属性情報を設定
				if( (m_abyAttributeCustomColor == null) || (m_abyAttributeCustomColor.Length == 0) ){m_abyAttributeCustomColor = CreateColorCommand(true,0,false);}

				// ESC | fCコマンド属性情報を設定
				if( (m_abyAttributeRGBColor == null) || (m_abyAttributeRGBColor.Length == 0) ){m_abyAttributeRGBColor = CreateRGBColorCommand(true,0,false);}

				// ESC | sCコマンド属性情報を設定
				if( (m_abyAttributeShading == null) || (m_abyAttributeShading.Length == 0) ){m_abyAttributeShading = CreateShadingCommand(true,0,false);}

				// The caches are joined in a fixed order: bold, italic, reverse, size, alignment,
				// underline, colour, full colour, shading. An exception stops the work and returns
				// whatever was appended so far.
				objCommand.Append(m_abyAttributeBold);
				objCommand.Append(m_abyAttributeItalic);
				objCommand.Append(m_abyAttributeReverse);
				objCommand.Append(m_abyAttributeFontSize);
				objCommand.Append(m_abyAttributeAlignment);
				objCommand.Append(m_abyAttributeUnderline);
				objCommand.Append(m_abyAttributeCustomColor);
				objCommand.Append(m_abyAttributeRGBColor);
				objCommand.Append(m_abyAttributeShading);
			}
			catch( Exception )
			{
			}

			return objCommand.GetBytes();
		}
		#endregion

	}
}
