// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/cmd/CommonCommandCreator.cs).
using System;
using System.Drawing;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
	/// ESC/POS印字コマンド作成について共通的な処理を実装するクラス。
	/// </summary>
	/// <since>1.5</since>
	public class CommonCommandCreator : BaseCommandSetter, BaseCommandCreator
	{
		/* メンバー変数 */
		/// <summary>デバイスケーパビリティ</summary>
		/// <remarks>Capabilities the device</remarks>
		protected DeviceCapabilityStruct			m_objDeviceCapabilityStruct;

		/// <summary>文字コード作成オブジェクト</summary>
		/// <remarks>Character code make an object</remarks>
		protected CommonCharacterCode				m_objCharacterCodeCreator;

		/// <summary>ラベルカウンタ作成オブジェクト</summary>
		/// <remarks>Label counter make an object</remarks>
		protected CommonLabelCounter				m_objLabelCounterCreator;

		/// <summary>メンテナンスカウンタ作成オブジェクト</summary>
		/// <remarks>Maintenance counter make an object</remarks>
		protected CommonMaintenanceCounter			m_objMaintenanceCounterCreator;

		/// <summary>横組みモードコマンド作成オブジェクト</summary>
		/// <remarks>Sideways mode command make an object</remarks>
		protected CommonSidewayCommand				m_objSidewayCommandCreator;

		/// <summary>ロゴコード(上段)</summary>
		/// <remarks>Logo code (the upper stage)</remarks>
		protected string							m_strTopLogo				= "";

		/// <summary>ロゴコード(下段)</summary>
		/// <remarks>Logo code (the lower)</remarks>
		protected string							m_strBottomLogo				= "";

		/// <summary>改行命令(First Line Head用)</summary>
		/// <remarks>Line feed command (for First Line Head)</remarks>
		protected string							m_strPrintLFCommand			= "";

		/// <summary>フィードコマンド(First Line Head用)</summary>
		/// <remarks>Feed command (for First Line Head)</remarks>
		protected string							m_strUnitFeedCommand		= "";

		/// <summary>プリンタ選択要求命令</summary>
		/// <remarks>Select printer request command</remarks>
		protected string							m_strSelectPrinterCommand	= "";

		/// <summary>エラー状態クリア要求命令</summary>
		/// <remarks>Error clear request command</remarks>
		protected string							m_strClearErrorCommand		= "";

		/// <summary>プリンタステータス要求命令</summary>
		/// <remarks>Printer status request command</remarks>
		protected string							m_strGetStatusRealtimeCommand = "";
		
		/// <summary>パネルスイッチ許可命令</summary>
		/// <remarks>Panel switch request command</remarks>
		protected string							m_strPanelSwitchCommand		= "";

		/// <summary>バッファデータクリア命令</summary>
		/// <remarks>Clear buffer data command</remarks>
		protected string							m_strClearDataCommand		= "";

		/// <summary>設定シート選択要求命令</summary>
		/// <remarks>Differently, a sheet selects a request command</remarks>
		protected string							m_strSelectSettingSheetCommand	= "";

		/// <summary>印字シート選択要求命令</summary>
		/// <remarks>Sheet selects a request command to the print</remarks>
		protected string							m_strSelectActiveSheetCommand	= "";

		/// <summary>カッターコマンド</summary>
		/// <remarks>Cutter command</remarks>
		protected string							m_strCutterCommand			= "";

		/// <summary>マークフィードコマンド</summary>
		/// <remarks>Mark feed command</remarks>
		protected string							m_strMarkFeedCommand		= "";

		/// <summary>印鑑・スリップ伝票排紙命令</summary>
		/// <remarks>Stamp, slip issuance of order of a bill</remarks>
		protected string							m_strSlipRemoveCommand		= "";

		/// <summary>ペーパーラッチ解除命令</summary>
		/// <remarks>paper latch release order</remarks>
		protected string							m_strSlipReverseEject = "";

		/// <summary>印鑑・スリップ伝票挿入 スタンプ部挿入命令</summary>
		/// <remarks>Stamp, slip insertion of a bill a stamp part insertion command</remarks>
		protected string							m_strSlipReleaseCommand		= "";

		/// <summary>プラテン切替命令</summary>
		/// <remarks>Platen switching command</remarks>
		protected string							m_strSlipSideCommand		= "";

		/// <summary>挿入可/上面 TOF位置決め命令</summary>
		/// <remarks>Can be inserted/position and fix a top TOF order</remarks>
		protected string							m_strSlipCheckCanTOF		= "";

		/// <summary>印鑑・スリップ伝票挿入 上面 TOF命令</summary>
		/// <remarks>Stamp, slip insertion of a bill whose upper surface is a TOF order</remarks>
		protected string							m_strSlipTofCommand			= "";

		/// <summary>スリップ発光部制御命令</summary>
		/// <remarks>Slip LED controlling order</remarks>
		protected string							m_strSlipLedCommand			= "";

		/// <summary>印鑑・スリップ伝票キャンセル命令</summary>
		/// <remarks> Stamp and slip cancellation order</remarks>
		protected string							m_strSlipCancelInsertionCommand	= "";

		/// <summary>スリップ残量チェック命令</summary>
		/// <remarks>Slip a remaining amount of check order</remarks>
		protected string							m_strSlipRemainCommand	= "";

		/// <summary>スリップ伝票挿入開始要求命令</summary>
		/// <remarks>Slip insertion of a bill an insertion start request command</remarks>
		protected string							m_strSlipBeginInsertion		= "";

		/// <summary>スリップ伝票挿入終了要求命令</summary>
		/// <remarks>Slip insertion of a bill an insertion ending request command</remarks>
		protected string							m_strSlipEndInsertion		= "";

		/// <summary>文字配置命令</summary>
		/// <remarks>alignment text command</remarks>
		protected string							m_strAlignmentCommand		= "";

		/// <summary>左余白設定命令</summary>
		/// <remarks> Left margin setting order</remarks>
		protected string							m_strLeftMarginCommand		= "";

		/// <summary>2倍印字設定命令</summary>
		/// <remarks>Twice as high printing setting command</remarks>
		protected string							m_strPrintTwoCommand		= "";

		/// <summary>文字圧縮コマンド</summary>
		/// <remarks>Text compression command</remarks>
		protected string							m_strCondenseCommand		= "";

		/// <summary>行間隔設定命令</summary>
		/// <remarks>Line-spacing setting order</remarks>
		protected string							m_strSetLfCommand			= "";

		/// <summary>逆方向改行命令</summary>
		/// <remarks>Back feed command</remarks>
		protected string							m_strReverseFeedCommand		= "";

		/// <summary>逆方向フィードコマンド</summary>
		/// <remarks>Back feed command</remarks>
		protected string							m_strUnitReverseFeedCommand	= "";

		/// <summary>強調モード設定命令</summary>
		/// <remarks>enhancement mode setting command</remarks>
		protected string							m_strBoldCommand			= "";

		/// <summary>フォント設定命令</summary>
		/// <remarks>fonts setting command</remarks>
		protected string							m_strFontCommand			= "";

		/// <summary>漢字フォント設定命令</summary>
		/// <remarks>Kanji character font setting order</remarks>
		protected string							m_strKanjiFontCommand		= "";

		/// <summary>フォント種類設定命令</summary>
		/// <remarks>Kind of fonts setting order</remarks>
		protected string							m_strFontTypeCommand		= "";

		/// <summary>下線設定命令</summary>
		/// <remarks>Underline setting order</remarks>
		protected string							m_strUnderlineCommand		= "";

		/// <summary>漢字アンダーライン設定命令</summary>
		/// <remarks>Kanji and underline setting command</remarks>
		protected string							m_strKanjiUnderlineCommand	= "";

		/// <summary>文字サイズ設定命令</summary>
		/// <remarks>letter size setting command</remarks>
		protected string							m_strFontSizeCommand		= "";

		/// <summary>反転印刷設定命令</summary>
		/// <remarks>Reverse printing setting order</remarks>
		protected string							m_strReverseVideoCommand	= "";

		/// <summary>色指定命令</summary>
		/// <remarks>Color doing an appointment order</remarks>
		protected string							m_strColorCommand			= "";

		/// <summary>全色色指定命令</summary>
		/// <remarks>Fully color doing appointment order</remarks>
		protected string							m_strFullColorCommand		= "";

		/// <summary>印刷指定命令</summary>
		/// <remarks>order specifying print</remarks>
		protected string							m_strSelectPrintSheetCommand	= "";

		/// <summary>印鑑要求命令</summary>
		/// <remarks>Stamp request command</remarks>
		protected string							m_strStampCommand			= "";

		/// <summary>印字品位コマンド</summary>
		/// <remarks>Letter quality command</remarks>
		protected string							m_strQualityCommand			= "";

		/// <summary>ラインヘッド指定命令</summary>
		/// <remarks>Line head appointment order</remarks>
		protected string							m_strLineHeadCommand		= "";

		/// <summary>フラッシュメモリー内ビットマップ印刷要求命令</summary>
		/// <remarks>In the flash memory bitmap printing request command</remarks>
		protected string							m_strPrintFlashBitmapCommand = "";

		/// <summary>フラッシュメモリー内ビットマップ印刷要求命令(カラー対応)</summary>
		/// <remarks>In the flash memory bitmap printing request order (color support)</remarks>
		protected string							m_strPrintFlashBitmapColorCommand = "";

		/// <summary>スリップクランプ時間要求命令</summary>
		/// <remarks>Slip clamp hour requiring command</remarks>
		protected string							m_strSlipClampTimeCommand = "";

		/// <summary>音色鳴動命令</summary>
		/// <remarks>Timbre moves order</remarks>
		protected string							m_strSoundMelodyCommand	= "";

		/// <summary>スリップ用紙要求命令</summary>
		/// <remarks>Slip paper request command</remarks>
		protected string							m_strSlipPaperTypeCommand	= "";

		/// <summary>コンストラクタ</summary>
		/// <remarks>Constructor</remarks>
		/// <since>1.5</since>
		public CommonCommandCreator()
		{
			m_objCharacterCodeCreator			= new CommonCharacterCode();
			m_objLabelCounterCreator			= new CommonLabelCounter();
			m_objMaintenanceCounterCreator		= new CommonMaintenanceCounter();
			m_objSidewayCommandCreator			= new CommonSidewayCommand();
		}

		/// <summary>デバイスケーパビリティを設定する。</summary>
		/// <remarks>Setting the device capabilities.</remarks>
		/// <param name="objDeviceCapability">PrinterControlから渡されるデバイスケーパビリティ。</param>
		/// <since>1.5</since>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
		{
			m_objDeviceCapabilityStruct = objDeviceCapability;
		}

		/// <summary>付加設定変更に伴い、印字バッファに転送すべきパラメータコマンドを返却する。</summary>
		/// <remarks>On other hand that additional setting changes, and to return the parameter command to be transferred to the printable buffer.</remarks>
		/// <param name="lDifferenceSetting">PrinterControlから渡される変更された付加設定。</param>
		/// <param name="objPrinterSetting">印字バッファに転送すべきパラメータコマンドを作成するに必要となる。</param>
		/// <returns>印字バッファに転送すべきパラメータコマンドを返却する。</returns>
		/// <since>1.5</since>
		public virtual byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting)
		{
			byte[] editedBuffer = new byte[0];
			ByteArray commandArray = new ByteArray();
			bool lfSet = false;								// 改行が出力されているかどうか
			bool alignSet = false;							// 行揃えが出力されているかどうか
			bool leftMargin = false;						// 左余白が出力されているかどうか 

			// 印字面
			if((lDifferenceSetting & 1L) == 1L)
			{
				int station = objPrinterSetting.GetStation();
				if(station == 1)
				{
					station = objPrinterSetting.GetSlipSelection();
				}
				if(station != -1)
				{
					commandArray.Append(GetCommandSelectPrintSheet(station, -1));
				}
			}
			// 文字コード
			if((lDifferenceSetting & 2L) == 2L)
			{
				int charSet	= objPrinterSetting.GetCharacterSet();
				if (charSet != -1)
				{
					commandArray.Append(GetCommandCodepage(
						charSet,
						(m_objDeviceCapabilityStruct.GetKanjiFontNumber(objPrinterSetting.GetStation()) > 0),
						(objPrinterSetting.GetInternationalCharacter() != -1)));
				}
			}
			// 国際文字
			if((lDifferenceSetting & 4L) == 4L)
			{
				int internationalChar = objPrinterSetting.GetInternationalCharacter();
				if(internationalChar != -1)
				{
					commandArray.Append(GetCommandInternationalChar(internationalChar));
				}
			}
			// 文字種
			if((lDifferenceSetting & 8L) == 8L)
			{
				int fontTypeface	= objPrinterSetting.GetFontTypeface();
				string fontName		= objPrinterSetting.GetFontTypefaceName();
				if(fontTypeface != -1)
				{
					int quality	= 1;
					if(fontName.Equals("OCR-B")) {
						commandArray.Append(GetCommandQuality(quality, objPrinterSetting.GetStation()));
					}
					else if(fontName.Equals("")) {
						quality = objPrinterSetting.GetLetterQuality();
						if(quality != -1) {
							commandArray.Append(GetCommandQuality(quality, objPrinterSetting.GetStation()));
						}
					}
					commandArray.Append(GetCommandFontType(fontTypeface, objPrinterSetting.GetStation()));
				}
			}
			// 回転印字
			if((lDifferenceSetting & 16L) == 16L)
			{
				bool upDown		= false;
				bool use		= false;
				if(objPrinterSetting.GetRotationMode() == 1) {
					upDown	= false;
					use		= true;
				}
				else if(objPrinterSetting.GetRotationMode() == 259) {
					upDown	= true;
					use		= true;
				}
				if(use) {
					commandArray.Append(GetCommandUpsideDown(upDown));
				}
			}
			// フォント番号
			if((lDifferenceSetting & 32L) == 32L)
			{
				int fontIdx	= objPrinterSetting.GetFontIndex();
				int station	= objPrinterSetting.GetStation();
				if(fontIdx != -1)
				{
					commandArray.Append(GetCommandFont(
						fontIdx, false, 0, 0, 0, station));
				}
			}
			// 行高さ
			if((lDifferenceSetting & 64L) == 64L)
			{
				int lineHeight	= objPrinterSetting.GetLineHeight();
				if(lineHeight != -1)
				{
					commandArray.Append(GetCommandCondense(
						lineHeight, objPrinterSetting.GetStation()));
				}
			}
			// 文字品位
			if((lDifferenceSetting & 128L) == 128L)
			{
				int quality	= objPrinterSetting.GetLetterQuality();
				if(quality != -1)
				{
					commandArray.Append(GetCommandQuality(quality, objPrinterSetting.GetStation()));
				}
			}
			// 改行
			if((lDifferenceSetting & 256L) == 256L)
			{
				int spacing	= objPrinterSetting.GetLineSpacing();
				if(spacing != -1)
				{
					// 設定シートの選択
					if(!lfSet)
					{
						int station = objPrinterSetting.GetStation();
						if(station == 1)
						{
							station = objPrinterSetting.GetSlipSelection();
						}
						if(station != -1)
						{
							commandArray.Append(GetCommandSelectSettingSheet(station));
							lfSet	= true;
						}
					}
					commandArray.Append(GetCommandSetLF(spacing));
				}
			}
			// 行揃え
			if((lDifferenceSetting & 512L) == 512L)
			{
				int align	= objPrinterSetting.GetAlignment();
				if(align != -1)
				{
					commandArray.Append(GetCommandAlignment(align, objPrinterSetting.GetStation()));
				}
				alignSet	= true;
			}
			// 左余白
			if((lDifferenceSetting & 1024L) == 1024L)
			{
				int margin	= objPrinterSetting.GetLeftMargin();
				if(margin != -1)
				{
					// 設定シートの選択
					if(!lfSet)
					{
						int station = objPrinterSetting.GetStation();
						if(station == 1)
						{
							station = objPrinterSetting.GetSlipSelection();
						}
						if(station != -1) {
							commandArray.Append(GetCommandSelectSettingSheet(station));
							lfSet	= true;
						}
					}
					commandArray.Append(GetCommandLeftMargin(
						margin, objPrinterSetting.GetStation()));
				}
				leftMargin	= true;
			}
			// エスケープシーケンスのリセット
			if((lDifferenceSetting & 2048L) == 2048L)
			{
				commandArray.Append(ResetESCSequence(
					objPrinterSetting, alignSet, leftMargin));
			}

			editedBuffer	= commandArray.GetBytes();
			return editedBuffer;
		}

		/// <summary>ロゴコードを設定します。</summary>
		/// <remarks>Set the logo code.</remarks>
		/// <param name="iLocation">設定する場所を指定します。</param>
		/// <param name="strData">設定するロゴコードを指定します。</param>
		/// <exception cref="IllegalParameterException"><p>次の条件に当てはまるとき発生。
		///    <ul>
		///      <li>iLocationのパラメータが値以外の場合。</li>
		///      <li>dataがnullの場合。</li>
		///    </ul></p></exception>
		/// <since>1.5</since>
		public virtual void SetLogo(int iLocation, string strData)
		{
			if(iLocation != 1 &&
				iLocation != 2)
			{
				throw new IllegalParameterException(
					106, "The first parameter is an invalid parameter.");
			}
			if(strData == null)
			{
				throw new IllegalParameterException(
					106, "The second parameter is an invalid parameter.");
			}
			switch(iLocation)
			{
				case 1:
					m_strTopLogo	= strData;
					break;
				case 2:
					m_strBottomLogo	= strData;
					break;
			}
		}

		/// <summary>設定されているロゴコードを取得します。</summary>
		/// <remarks>Take the logo code that has been set.</remarks>
		/// <param name="iLocation">印字位置の指定(上段、下段)</param>
		/// <returns>取得したロゴを返します。</returns>
		/// <since>1.5</since>
		public virtual string GetLogo(int iLocation)
		{
			switch(iLocation)
			{
				case 1:
					return m_strTopLogo;
				case 2:
					return m_strBottomLogo;
			}
			return "";
		}

		/// <summary>改行命令を設定する。</summary>
		/// <remarks>Set the line feed command.</remarks>
		/// <param name="strNewCommand">改行命令</param>
		/// <exception cref="IllegalParameterException">改行命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPrintLF(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 改行命令を初期化しておく
			m_strPrintLFCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bd"))
			{
				m_strPrintLFCommand	= strNewCommand;
				return;
			}

			throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintLF.");
		}

		/// <summary>改行命令を返却する。</summary>
		/// <remarks>Back the line feed command.</remarks>
		/// <param name="iLfNumber">返却する命令の数値(Lfの回数)</param>
		/// <returns>印刷バッファに転送すべき改行命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPrintLF(int iLfNumber)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strPrintLFCommand.Equals("\u001Bd") && iLfNumber >= 0)
			{
				do
				{
					byte wkFeedNumber;
					if (iLfNumber > 0xFF)
					{
						wkFeedNumber	= 0xFF;
						iLfNumber		= iLfNumber - 0xFF;
					}
					else
					{
						wkFeedNumber	= (byte)iLfNumber;
						iLfNumber		= 0;
					}

					commandArray.Append(m_strPrintLFCommand);
					commandArray.Append(wkFeedNumber);
				}
				while (iLfNumber != 0);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>フィードコマンドを設定する。</summary>
		/// <remarks>Set FEED command.</remarks>
		/// <param name="strNewCommand">フィードコマンド</param>
		/// <exception cref="IllegalParameterException">フィードコマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandUnitFeed(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// フィードコマンドを初期化しておく
			m_strUnitFeedCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001BJ"))
			{
				m_strUnitFeedCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandUnitFeed.");
		}

		/// <summary>フィードコマンドを返却する。</summary>
		/// <remarks>For FEED command return.</remarks>
		/// <param name="iFeed">返却する命令の数値(フィード量)</param>
		/// <returns>印刷バッファに転送すべきフィードコマンド</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandUnitFeed(int iFeed)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strUnitFeedCommand.Equals("\u001BJ"))
			{
				if(iFeed < 0)
				{
					return commandValue;
				}
				do
				{
					byte wkFeedNumber;
					if (iFeed >= 0xFF)
					{
						wkFeedNumber	= 0xFF;
						iFeed		= iFeed - 0xFF;
					}
					else
					{
						wkFeedNumber	= (byte)iFeed;
						iFeed		= 0;
					}

					commandArray.Append(m_strUnitFeedCommand);
					commandArray.Append(wkFeedNumber);
				}
				while (iFeed != 0);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>プリンタ選択要求命令を設定する。</summary>
		/// <remarks>Set the printer selection request command.</remarks>
		/// <param name="strNewCommand">プリンタ選択要求命令</param>
		/// <exception cref="IllegalParameterException">プリンタ選択要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSelectPrinter(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// プリンタ選択要求命令を初期化しておく
			m_strSelectPrinterCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001B=\u0001"))
			{
				m_strSelectPrinterCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectPrinter.");
		}

		/// <summary>プリンタ選択要求命令を返却する。</summary>
		/// <remarks>Back the printer selection request command.</remarks>
		/// <returns>印刷バッファに転送すべきプリンタ選択要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSelectPrinter()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSelectPrinterCommand.Equals("\u001B=\u0001"))
			{
				commandArray.Append(m_strSelectPrinterCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>エラー状態クリア要求命令を設定する。</summary>
		/// <remarks>The error condition clear request command is set.</remarks>
		/// <param name="strNewCommand">エラー状態クリア要求命令</param>
		/// <exception cref="IllegalParameterException">エラー状態クリア要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandClearError(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// エラー状態クリア要求命令を初期化しておく
			m_strClearErrorCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals(""))
			{
				m_strClearErrorCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandClearError.");
		}

		/// <summary>エラー状態クリア要求命令を返却する。</summary>
		/// <remarks>Back the error status clear request command.</remarks>
		/// <returns>印刷バッファに転送すべきエラー状態クリア要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandClearError()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strClearErrorCommand.Equals(""))
			{
				commandArray.Append(m_strClearErrorCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>プリンタステータス要求命令を設定する。</summary>
		/// <remarks>The printer status request command is set.</remarks>
		/// <param name="strNewCommand">プリンタステータス要求命令</param>
		/// <exception cref="IllegalParameterException">プリンタステータス要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandGetStatusRealTime(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// プリンタステータス要求命令を初期化しておく
			m_strGetStatusRealtimeCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u0010\u0004"))
			{
				m_strGetStatusRealtimeCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandGetStatusRealTime.");
		}

		/// <summary>プリンタステータス要求命令を返却する。</summary>
		/// <remarks>Back the printer status request command.</remarks>
		/// <param name="iStatusType">返却する命令の値</param>
		/// <returns>印刷バッファに転送すべきプリンタステータス要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandGetStatusRealTime(int iStatusType)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strGetStatusRealtimeCommand.Equals("\u0010\u0004")) {
				byte statusType	= 0;
				switch(iStatusType)
				{
					case 1:
						statusType	= 1;
						break;
					case 2:
						statusType	= 2;
						break;
					case 3:
						statusType	= 3;
						break;
					case 4:
						if(!m_objDeviceCapabilityStruct.GetStationPresent(0) && !m_objDeviceCapabilityStruct.GetStationPresent(2)) {
							return commandValue;
						}
						statusType	= 4;
						break;
					case 5:
						if(!m_objDeviceCapabilityStruct.GetStationPresent(1)) {
							return commandValue;
						}
						statusType	= 5;
						break;
					case 6:
						if(!m_objDeviceCapabilityStruct.GetStationPresent(3)) {
							return commandValue;
						}
						statusType	= 6;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strGetStatusRealtimeCommand);
				commandArray.Append(statusType);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>パネルスイッチ許可命令を設定する。</summary>
		/// <remarks>The panel switch request command is set.</remarks>
		/// <param name="strNewCommand">パネルスイッチ許可命令</param>
		/// <exception cref="IllegalParameterException">パネルスイッチ許可命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPanelSwitch(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// パネルスイッチ許可命令を初期化しておく
			m_strPanelSwitchCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bc5"))
			{
				m_strPanelSwitchCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandPanelSwitch.");
		}

		/// <summary>パネルスイッチ許可命令を返却する。</summary>
		/// <remarks>The panel switch request command is back.</remarks>
		/// <param name="bSwitch">返却する命令の値。有効/無効。</param>
		/// <returns>印刷バッファに転送すべきパネルスイッチ許可命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPanelSwitch(bool bSwitch)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strPanelSwitchCommand.Equals("\u001Bc5")) {
				byte controllMode = 0;
				if(bSwitch) {
					controllMode = 0;  //有効
				}
				else {
					controllMode = 1;   //無効
				}
				commandArray.Append(m_strPanelSwitchCommand);
				commandArray.Append(controllMode);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>バッファデータクリア命令を設定する。</summary>
		/// <remarks>The clear buffer data command is set.</remarks>
		/// <param name="strNewCommand">バッファデータクリア命令</param>
		/// <exception cref="IllegalParameterException">バッファデータクリア命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandClearData(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// バッファデータクリア命令を初期化しておく
			m_strClearDataCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001B@"))
			{
				m_strClearDataCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandClearData.");
		}

		/// <summary>バッファデータクリア命令を返却する。</summary>
		/// <remarks>The clear buffer data command is back.</remarks>
		/// <returns>印刷バッファに転送すべきバッファデータクリア命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandClearData()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strClearDataCommand.Equals("\u001B@"))
			{
				commandArray.Append(m_strClearDataCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>設定シート選択要求命令を設定する。</summary>
		/// <remarks>The different sheet selection request command is set.</remarks>
		/// <param name="strNewCommand">設定シート選択要求命令</param>
		/// <exception cref="IllegalParameterException">設定シート選択要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSelectSettingSheet(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 設定シート選択要求命令を初期化しておく
			m_strSelectSettingSheetCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bc1"))
			{
				m_strSelectSettingSheetCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectSettingSheet.");
		}

		/// <summary>設定シート選択要求命令を返却する。</summary>
		/// <remarks>Differently, the sheet selection request command is back.</remarks>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき設定シート選択要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSelectSettingSheet(int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();
			
			if(m_strSelectSettingSheetCommand.Equals("\u001Bc1")) {
				int availableStations	= 0;  // 使用可能な部位数
				
				if(m_objDeviceCapabilityStruct.GetStationPresent(2)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(0)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(1)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(3)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(4)) {
					availableStations++;
				}
				if(availableStations <= 1) {
					return commandValue;
				}
				
				byte station	= 0;
				switch(iStationIndex)
				{
					case 2:
						station	= 1;
						break;
					case 0:
						station	= 2;
						break;
					case 1:
						station	= 4;
						break;
					case 3:
						station	= 8;
						break;
					case 4:
						station	= 64;
						break;
				}
				commandArray.Append(m_strSelectSettingSheetCommand);
				commandArray.Append(station);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印字シート選択要求命令を設定する。</summary>
		/// <remarks>The sheet selection request command is set to the print.</remarks>
		/// <param name="strNewCommand">印刷シート選択要求命令</param>
		/// <exception cref="IllegalParameterException">印刷シート選択要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSelectActiveSheet(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印字シート選択要求命令を初期化しておく
			m_strSelectActiveSheetCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D(G\u0002\0P"))
			{
				m_strSelectActiveSheetCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectActiveSheet.");
		}

		/// <summary>印字シート選択要求命令を返却する。</summary>
		/// <remarks>Print the sheet selection request command is back.</remarks>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき印刷シート選択要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSelectActiveSheet(int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();
			

			if(m_strSelectActiveSheetCommand.Equals("\u001D(G\u0002\0P")) {
				int availableStations = 0;  // 使用可能な部位数

				if(m_objDeviceCapabilityStruct.GetStationPresent(2)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(0)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(1)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(3)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(4)) {
					availableStations++;
				}
				if(availableStations <= 1) {
					return commandValue;
				}

				byte byStation	= 0;
				switch(iStationIndex)
				{
					case 2:
						byStation	= 1;
						break;
					case 0:
						byStation	= 2;
						break;
					case 1:
						byStation	= 4;
						break;
					case 3:
						byStation	= 8;
						break;
				}
				commandArray.Append(m_strSelectActiveSheetCommand);
				commandArray.Append(byStation);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>カッターコマンドを設定する。</summary>
		/// <remarks>Cutter command is set.</remarks>
		/// <param name="strNewCommand">カッターコマンド</param>
		/// <exception cref="IllegalParameterException">カッターコマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCutter(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// カッターコマンドを初期化しておく
			m_strCutterCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DV")
				|| strNewCommand.Equals("\u001B")	// FirstLineHeadコマンド用
				)
			{
				m_strCutterCommand	= strNewCommand;
				return;
			}

			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter");
		}

		/// <summary>Sets the cutter command of the cut with feed (function B); this version's
		/// BaseCommandSetter names it, the v1_11_0002 copy does not have it.</summary>
		public virtual void SetCommandCutterFuncB(string strNewCommand)
		{
			SetCommandCutter(strNewCommand);
		}

		/// <summary>Returns the cutter command of the cut with feed (function B: GS V 65/66 n, the cut
		/// after feeding n); empty when no cut is wanted or the command is not GS V.</summary>
		public virtual byte[] GetCommandCutterFuncB(int iPercentage, int iFeed)
		{
			byte[] abyCommand = GetCommandCutter(iPercentage);
			if (abyCommand.Length != 3 || !m_strCutterCommand.Equals("\u001DV") || iFeed < 0 || iFeed > 255)
			{
				return abyCommand;
			}
			return new byte[] { 0x1D, (byte)'V', (byte)(abyCommand[2] + 65), (byte)iFeed };
		}

		/// <summary>カッターコマンドを返却する。</summary>
		/// <remarks>Cutter command, it returns.</remarks>
		/// <param name="iPercentage">カッターコマンドの切断率</param>
		/// <returns>印刷バッファに転送すべきカッターコマンド</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandCutter(int iPercentage)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(iPercentage > 100 || iPercentage < 0)
			{
				return commandValue;
			}

			// カット率が0%だった場合はカッターコマンドを返却しない。
			if(iPercentage == 0)
			{
				return commandValue;
			}

			if(m_strCutterCommand.Equals("\u001DV"))
			{
				byte wkValue		= 0;
				if(iPercentage == 100)
				{
					int wkCutter = m_objDeviceCapabilityStruct.GetCutterType(0);
					if ((wkCutter & 16) == 16)
					{
						wkValue = 0;
					}
					else
					{
						wkValue	= 1;
					}
				}
				else if(iPercentage < 100 && iPercentage >= 80)
				{
					wkValue	= 1;
				}
				else
				{
					wkValue	= 1;
				}
				commandArray.Append(m_strCutterCommand);
				commandArray.Append(wkValue);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strCutterCommand.Equals("\u001B")){
				byte wkValue		= 0;

				//					0x69 --- 100%
				//					0x69 --- 80%以上、100%未満
				//					それ以外 --- 0x6d
				if(iPercentage == 100)
				{
					wkValue	= (byte)'i';
				}
				else if(iPercentage < 100 && iPercentage >= 80)
				{
					wkValue	= (byte)'i';
				}
				else
				{
					wkValue	= (byte)'m';
				}
				commandArray.Append(m_strCutterCommand);
				commandArray.Append(wkValue);
				commandValue	= commandArray.GetBytes();
			}

			return commandValue;
		}

		/// <summary>マークフィードコマンドを設定する。</summary>
		/// <remarks>Mark feed command is set.</remarks>
		/// <param name="strNewCommand">マークフィードコマンド</param>
		/// <exception cref="IllegalParameterException">マークフィードコマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandMarkFeed(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// マークフィードコマンドを初期化しておく
			m_strMarkFeedCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D\u000C") || strNewCommand.Equals("\u001C(L\u0002\0"))
			{
				m_strMarkFeedCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandMarkFeed");
		}

		/// <summary>マークフィードコマンドを返却する。</summary>
		/// <remarks>Mark feed command return.</remarks>
		/// <param name="iFeedType">返却する命令の値。(作業者の場所)</param>
		/// <returns>印刷バッファに転送すべきマークフィードコマンド</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandMarkFeed(int iFeedType)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strMarkFeedCommand.Equals("\u001D\u000C"))
			{
				switch(iFeedType)
				{
					case 1:			// A1位置は3.81pt。
						commandArray.Append(m_strMarkFeedCommand);
						break;
					case 8:			// C1位置は20.64pt
						commandArray.Append(12);
						break;
				}
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strMarkFeedCommand.Equals("\u001C(L\u0002\0"))
			{
				string markFeedString	= "";
				switch(iFeedType)
				{
					case 1:		// A1位置は3.81pt
						markFeedString	= "A1";
						break;
					case 2:		// B1位置は7.87pt
						markFeedString	= "B1";
						break;
					case 4:		// C2位置は17.78pt
						markFeedString	= "C2";
						break;
					case 8:		// C1位置は20.64pt
						markFeedString	= "C1";
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strMarkFeedCommand);
				commandArray.Append(markFeedString);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印鑑・スリップ伝票排紙命令を設定する。</summary>
		/// <remarks>Set the stamp slip issuance command.</remarks>
		/// <param name="strNewCommand">印鑑・スリップ伝票排紙命令</param>
		/// <exception cref="IllegalParameterException">印鑑・スリップ伝票排紙命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipRemove(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印鑑・スリップ伝票排紙命令を初期化しておく
			m_strSlipRemoveCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u000C") 
				|| strNewCommand.Equals("\u001D(G\u0002\0U0"))
			{
				m_strSlipRemoveCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipRemove.");
		}

		/// <summary>印鑑・スリップ伝票排紙命令を返却する。</summary>
		/// <remarks>The stamp slip slip viewing command is back.</remarks>
		/// <returns>印刷バッファに転送すべき印鑑・スリップ伝票排紙命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipRemove()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipRemoveCommand.Equals("\u000C")) 
			{
				commandArray.Append(m_strSlipRemoveCommand);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strSlipRemoveCommand.Equals("\u001D(G\u0002\0U0")) 
			{
				commandArray.Append(m_strSlipRemoveCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>ペーパーラッチ解除命令を設定する。</summary>
		/// <remarks>Set the paper latch release command.</remarks>
		/// <param name="strNewCommand">ペーパーラッチ解除命令</param>
		/// <exception cref="IllegalParameterException">ペーパーラッチ解除命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipReverseEject(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// ペーパーラッチ解除命令を初期化しておく
			m_strSlipReverseEject = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001BF"))
			{
				m_strSlipReverseEject	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipReverseEject.");
		}

		/// <summary>ペーパーラッチ解除命令を返却する。</summary>
		/// <remarks>The paper latch release command is back.</remarks>
		/// <param name="bReverseEject">スリップ伝票抜き取り設定</param>
		/// <returns>印刷バッファに転送すべきペーパーラッチ解除命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipReverseEject(bool bReverseEject)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipReverseEject.Equals("\u001BF")) {
				byte station = 0;
				if(bReverseEject) {
					station = 1;
				}
				else {
					station = 0;
				}
				commandArray.Append(m_strSlipReverseEject);
				commandArray.Append(station);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印鑑・スリップ伝票挿入 スタンプ部挿入命令を設定する。</summary>
		/// <remarks>Stamp, and the stamp section slip insertion of a bill insertion command is set.</remarks>
		/// <param name="strNewCommand">印鑑・スリップ伝票挿入 スタンプ部挿入命令</param>
		/// <exception cref="IllegalParameterException">印鑑・スリップ伝票挿入 スタンプ部挿入命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipRelease(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印鑑・スリップ伝票挿入 スタンプ部挿入命令を初期化しておく
			m_strSlipReleaseCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bq") || strNewCommand.Equals("\u001D(G\u0002\0U1"))
			{
				m_strSlipReleaseCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipRelease.");
		}

		/// <summary>印鑑・スリップ伝票挿入 スタンプ部挿入命令を返却する。</summary>
		/// <remarks>Stamp and stamp portion inserting a slip bill entry order is back.</remarks>
		/// <returns>印刷バッファに転送すべき印鑑・スリップ伝票挿入 スタンプ部挿入命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipRelease()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipReleaseCommand.Equals("\u001Bq")) 
			{
				commandArray.Append(m_strSlipReleaseCommand);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strSlipReleaseCommand.Equals("\u001D(G\u0002\0U1")) 
			{
				commandArray.Append(m_strSlipReleaseCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>プラテン切替命令を設定する。</summary>
		/// <remarks>Switch platen command is set.</remarks>
		/// <param name="strNewCommand">プラテン切替命令</param>
		/// <exception cref="IllegalParameterException">プラテン切替命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipSide(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// プラテン切替命令を初期化しておく
			m_strSlipSideCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D(G\u0002\00"))
			{
				m_strSlipSideCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipSide.");
		}

		/// <summary>プラテン切替命令を返却する。</summary>
		/// <remarks>Switch platen command is back.</remarks>
		/// <param name="iSide">返却する命令の値。(作業者の場所)</param>
		/// <returns>印刷バッファに転送すべきプラテン切替命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipSide(int iSide)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();
			if(m_strSlipSideCommand.Equals("\u001D(G\u0002\00")) {
				byte wkValue		= 0;
				switch(iSide)
				{
					case 1:
						wkValue	= 0x04;  // プラテンサイド：上
						break;
					case 2:
						if(!m_objDeviceCapabilityStruct.GetStationPresent(4)) {
							return commandValue;
						}
						wkValue	= 0x44;  // プラテンサイド：下
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strSlipSideCommand);
				commandArray.Append(wkValue);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>挿入可/上面 TOF位置決め命令を設定する。</summary>
		/// <remarks>Can be inserted/to set the position on top TOF command.</remarks>
		/// <param name="strNewCommand">挿入可/上面 TOF位置決め命令</param>
		/// <exception cref="IllegalParameterException">挿入可/上面 TOF位置決め命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipCheckCanTOF(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 挿入可/上面 TOF位置決め命令を初期化しておく
			m_strSlipCheckCanTOF = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D(G\u0002\0 0"))
			{
				m_strSlipCheckCanTOF	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter");
		}

		/// <summary>挿入可/上面 TOF位置決め命令を返却する。</summary>
		/// <remarks>The insertion can/position and fix a top TOF command is back.</remarks>
		/// <returns>印刷バッファに転送すべき挿入可/上面 TOF位置決め命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipCheckCanTOF()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipCheckCanTOF.Equals("\u001D(G\u0002\0 0")) 
			{
				commandArray.Append(m_strSlipCheckCanTOF);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印鑑・スリップ伝票挿入 上面 TOF命令を設定する。</summary>
		/// <remarks>Stamp, slip insertion of a bill top TOF command is set.</remarks>
		/// <param name="strNewCommand">印鑑・スリップ伝票挿入 上面 TOF命令</param>
		/// <exception cref="IllegalParameterException">印鑑・スリップ伝票挿入 上面 TOF命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipTOF(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印鑑・スリップ伝票挿入 上面 TOF命令を初期化しておく
			m_strSlipTofCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals(""))
			{
				m_strSlipTofCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipTOF");
		}

		/// <summary>印鑑・スリップ伝票挿入 上面 TOF命令を返却する。</summary>
		/// <remarks>The stamp slip insertion top surface TOF command is back.</remarks>
		/// <returns>印刷バッファに転送すべき印鑑・スリップ伝票挿入 上面 TOF命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipTOF()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipTofCommand.Equals("")) 
			{
				commandArray.Append(m_strSlipTofCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>スリップ発光部制御命令を設定する。</summary>
		/// <remarks>The slip LED emitting part control command is set.</remarks>
		/// <param name="strNewCommand">スリップ発光部制御命令</param>
		/// <exception cref="IllegalParameterException">スリップ発光部制御命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipLED(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// スリップ発光部制御命令を初期化しておく
			m_strSlipLedCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Ds\0\0"))
			{
				m_strSlipLedCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipLED.");
		}

		/// <summary>スリップ発光部制御命令を返却する。</summary>
		/// <remarks>The slip LED emitting section control command is back.</remarks>
		/// <param name="iLEDMode">返却する命令の値。(LED制御モード)</param>
		/// <returns>印刷バッファに転送すべきスリップ発光部制御命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipLED(int iLEDMode)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipLedCommand.Equals("\u001Ds\0\0")) {
				byte wkValue		= 0;
				switch(iLEDMode)
				{
					case 0:		// LED消灯
						wkValue	= 0x00;
						break;
					case 1:		// LED点灯
						wkValue	= 0x02;
						break;
					case 2:		// LED点滅
						wkValue	= 0x01;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strSlipLedCommand);
				commandArray.Append(wkValue);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印鑑・スリップ伝票キャンセル命令を設定する。</summary>
		/// <remarks>Stamp, and the slip cancellation order is set.</remarks>
		/// <param name="strNewCommand">印鑑・スリップ伝票キャンセル命令</param>
		/// <exception cref="IllegalParameterException">印鑑・スリップ伝票キャンセル命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipCancelInsertion(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印鑑・スリップ伝票キャンセル命令を初期化しておく
			m_strSlipCancelInsertionCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("") 
				|| strNewCommand.Equals("\u001D(G\u0002\0U0"))
			{
				m_strSlipCancelInsertionCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipCancelInsertion");
		}

		/// <summary>印鑑・スリップ伝票キャンセル命令を返却する。</summary>
		/// <remarks>Stamp and slip cancellation order is back.</remarks>
		/// <returns>印刷バッファに転送すべき印鑑・スリップ伝票挿入キャンセル命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipCancelInsertion()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipCancelInsertionCommand.Equals("")) 
			{
				commandArray.Append(m_strSlipCancelInsertionCommand);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strSlipCancelInsertionCommand.Equals("\u001D(G\u0002\0U0")) 
			{
				commandArray.Append(m_strSlipCancelInsertionCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>スリップ残量チェック命令を設定する。</summary>
		/// <remarks>The slip a remaining amount of the check command is set.</remarks>
		/// <param name="strNewCommand">スリップ残量チェック命令</param>
		/// <exception cref="IllegalParameterException">スリップ残量チェック命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipRemain(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// スリップ残量チェック命令を初期化しておく
			m_strSlipRemainCommand = "";

			if(strNewCommand.Equals("") 
				|| strNewCommand.Equals("\u001DrP")
				|| strNewCommand.Equals("\u001Dr\u0003"))
			{
				m_strSlipRemainCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipRemain.");
		}

		/// <summary>スリップ残量チェック命令を返却する。</summary>
		/// <remarks>The slip remaining amount check command is back.</remarks>
		/// <returns>印刷バッファに転送すべきスリップ残量チェック命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipRemain()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipRemainCommand.Equals("\u001DrP")) 
			{
				commandArray.Append(m_strSlipRemainCommand);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strSlipRemainCommand.Equals("\u001Dr\u0003")) 
			{
				commandArray.Append(m_strSlipRemainCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>スリップ伝票挿入開始要求命令を設定する。</summary>
		/// <remarks>The slip insertion of a bill an insertion start request command is set.</remarks>
		/// <param name="strNewCommand">スリップ伝票挿入開始要求命令</param>
		/// <exception cref="IllegalParameterException">スリップ伝票挿入開始要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipBeginInsertion(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// スリップ伝票挿入開始要求命令を初期化しておく
			m_strSlipBeginInsertion = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D(G\u0002\0Q0"))
			{
				m_strSlipBeginInsertion	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipBeginInsertion.");
		}

		/// <summary>スリップ伝票挿入開始要求コマンドを返却する。</summary>
		/// <remarks>A slip bill insert start request command.</remarks>
		/// <returns>印刷バッファに転送すべきスリップ伝票挿入開始要求コマンド</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipBeginInsertion()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSlipBeginInsertion.Equals("\u001D(G\u0002\0Q0")) 
			{
				commandArray.Append(m_strSlipBeginInsertion);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>スリップ伝票挿入終了要求命令を設定する。</summary>
		/// <remarks>Slip insertion of a bill an insertion ending request command is set.</remarks>
		/// <param name="strNewCommand">スリップ伝票挿入終了要求命令</param>
		/// <exception cref="IllegalParameterException">スリップ伝票挿入終了要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipEndInsertion(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// スリップ伝票挿入終了要求命令を初期化しておく
			m_strSlipEndInsertion = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bc0") ||
					strNewCommand.Equals("\u001D(G\u0002\0R0")
				)
			{
				m_strSlipEndInsertion	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipEndInsertion.");
		}

		/// <summary>スリップ伝票挿入終了要求命令を返却する。</summary>
		/// <remarks>The slip insertion of a bill an insertion ending request command is back.</remarks>
		/// <param name="iStationIndex">返却する命令の数値(プリンタの使用部位)</param>
		/// <returns>印刷バッファに転送すべきスリップ伝票挿入終了要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipEndInsertion(int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue		= new byte[0];
			ByteArray commandArray	= new ByteArray();

			if(m_strSlipEndInsertion.Equals("\u001Bc0"))
			{
				if( !m_objDeviceCapabilityStruct.GetStationPresent(2) && !m_objDeviceCapabilityStruct.GetStationPresent(0))
				{
					if(m_objDeviceCapabilityStruct.GetLineSpacingMin(iStationIndex) == 0)
					{
						commandArray.Append((new byte[]{ 27,100,00}));
						commandValue	= commandArray.GetBytes();
					}
				}
				else {
					byte station	= 0;
					switch(iStationIndex)
					{
						case 1:
							station	= 4;
							break;
						case 3:
							station	= 8;
							break;
						default:
							return commandValue;
					}
					commandArray.Append(m_strSlipEndInsertion);
					commandArray.Append(station);
					commandValue	= commandArray.GetBytes();
				}
			}
			else if(m_strSlipEndInsertion.Equals("\u001D(G\u0002\0R0")) 
			{
				commandArray.Append(m_strSlipEndInsertion);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印字位置設定のコマンドを設定する。</summary>
		/// <remarks>The command for setting the printing position is set.</remarks>
		/// <param name="iDirection">位置を設定する方向。(X/Y)</param>
		/// <param name="strNewCommand">印字位置設定のコマンド</param>
		/// <exception cref="IllegalParameterException">印字位置設定のコマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPosition(int iDirection, string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPosition(iDirection, strNewCommand);
		}

		/// <summary>印字位置設定のコマンドを返却する。</summary>
		/// <remarks>The command for setting the printing position is back.</remarks>
		/// <param name="iDirection">位置を返却する方向。(X/Y)</param>
		/// <param name="iPosition">返却する印字位置</param>
		/// <returns>印刷バッファに転送すべき印字位置設定のコマンド</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPosition(int iDirection, int iPosition)
		{
			return m_objSidewayCommandCreator.GetCommandPosition(iDirection, iPosition);
		}

		/// <summary>エリアの記録開始を指定するコマンドを設定する。</summary>
		/// <remarks>The command for specifying the start of the record of the area is set.</remarks>
		/// <param name="strNewCommand">エリアの記録開始を指定するコマンド</param>
		/// <exception cref="IllegalParameterException">エリアの記録開始を指定するコマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPageBegin(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPageBegin(strNewCommand);
		}

		/// <summary>エリアの記録開始を指定するコマンドを返却する。</summary>
		/// <remarks>Back the command to specify the start of the production area.</remarks>
		/// <param name="iRotate">回転情報</param>
		/// <param name="iWidth">横幅</param>
		/// <param name="iHeight">縦幅</param>
		/// <returns>印刷バッファに転送すべきエリアの記録開始を指定するコマンド</returns>
		/// <exception cref="IllegalParameterException">iRotate、iWidth、iHeightに不当な値が指定された場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPageBegin(int iRotate, int iWidth, int iHeight)
		{
			return m_objSidewayCommandCreator.GetCommandPageBegin(iRotate, iWidth, iHeight);
		}

		/// <summary>ページモードへの移行指示命令を設定する。</summary>
		/// <remarks>The transition instructions in the page mode command are set.</remarks>
		/// <param name="iDensity">濃度選択。</param>
		/// <param name="strNewCommand">ページモードへの移行指示命令</param>
		/// <exception cref="IllegalParameterException">ページモードへの移行指示命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPageModeBegin(int iDensity, string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPageModeBegin(iDensity, strNewCommand);
		}

		/// <summary>ページモードへの移行指示命令を返却する。</summary>
		/// <remarks>Back transition instructions in the page mode command.</remarks>
		/// <param name="iDensity">返却する命令の数値。(濃度)</param>
		/// <returns>印刷バッファに転送すべきページモードへの移行指示命令</returns>
		/// <exception cref="IllegalParameterException">iDensityが不当な数値だった場合。</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPageModeBegin(int iDensity)
		{
			return m_objSidewayCommandCreator.GetCommandPageModeBegin(iDensity);
		}

		/// <summary>ページモードエリアのクリア命令を設定する。</summary>
		/// <remarks>The clear instruction in the page mode area is set.</remarks>
		/// <param name="strNewCommand">ページモードエリアのクリア命令</param>
		/// <exception cref="IllegalParameterException">ページモードエリアのクリア命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPageModeClear(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPageModeClear(strNewCommand);
		}

		/// <summary>ページモードエリアのクリア命令を返却する。</summary>
		/// <remarks>Back the clear instruction in the page mode area.</remarks>
		/// <returns>印刷バッファに転送すべきページモードエリアのクリア命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPageModeClear()
		{
			return m_objSidewayCommandCreator.GetCommandPageModeClear();
		}

		/// <summary>ページモードの印刷方向設定命令を返却する。</summary>
		/// <remarks>Back the print direction setting command in the page mode.</remarks>
		/// <param name="iDirection">返却する命令の数値(印字方向)。</param>
		/// <returns>印刷バッファに転送すべきページモードの印刷方向設定命令</returns>
		/// <exception cref="IllegalParameterException">iDirectionが不当な数値だった場合。</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPageModePrintDirection(int iDirection)
		{
			return m_objSidewayCommandCreator.GetCommandPageModePrintDirection(iDirection);
		}

		/// <summary>ページモードの印刷方向設定命令を設定する。</summary>
		/// <remarks>The print direction setting command in the page mode is set.</remarks>
		/// <param name="strNewCommand">ページモードの印刷方向設定命令</param>
		/// <exception cref="IllegalParameterException">ページモードの印刷方向設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPageModePrintDirection(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPageModePrintDirection(strNewCommand);
		}

		/// <summary>ページモードの印刷領域設定命令を返却する。</summary>
		/// <remarks>Back the print area setting command in the page mode.</remarks>
		/// <param name="objArea">設定する範囲情報。</param>
		/// <returns>印刷バッファに転送すべきページモードの印刷領域設定命令</returns>
		/// <exception cref="IllegalParameterException">objAreaにnullが設定される、もしくは値がおかしい時。</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPageModePrintArea(Rectangle objArea)
		{
			return m_objSidewayCommandCreator.GetCommandPageModePrintArea(objArea);
		}

		/// <summary>ページモードの印刷領域設定命令を設定する</summary>
		/// <remarks>Set the page mode print area setting command.</remarks>
		/// <param name="strNewCommand">ページモードの印刷領域設定命令</param>
		/// <exception cref="IllegalParameterException">ページモードの印刷領域設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPageModePrintArea(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPageModePrintArea(strNewCommand);
		}

		/// <summary>印刷バッファ、アテンションバッファへの印字データの送出命令を設定する。</summary>
		/// <remarks>The print buffer, and sends out the instruction for the print data to the attention buffer.</remarks>
		/// <param name="strNewCommand">印刷バッファ、アテンションバッファへの印字データの送出命令</param>
		/// <exception cref="IllegalParameterException">印刷バッファ、アテンションバッファへの印字データの送出命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPagePrint(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPagePrint(strNewCommand);
		}

		/// <summary>印刷バッファ、アテンションバッファへの印字データの送出命令を返却する。</summary>
		/// <remarks>The print buffer, print data to the attention buffer send out the command back.</remarks>
		/// <returns>印刷バッファへの印字データの送出命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPagePrint()
		{
			return m_objSidewayCommandCreator.GetCommandPagePrint();
		}

		/// <summary>印刷バッファ、アテンションバッファへの印字データのキャンセル命令を設定する。</summary>
		/// <remarks>The print buffer, and sets the command cancel the print data to the attention buffer.</remarks>
		/// <param name="strNewCommand">印刷バッファ、アテンションバッファへの印字データのキャンセル命令</param>
		/// <exception cref="IllegalParameterException">印刷バッファ、アテンションバッファへの印字データのキャンセル命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPageCancel(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPageCancel(strNewCommand);
		}

		/// <summary>印刷バッファ、アテンションバッファへの印字データのキャンセル命令を返却する。</summary>
		/// <remarks>The print buffer, and it returns cancel print data to the attention buffer</remarks>
		/// <returns>印刷バッファへの印字データのキャンセル命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPageCancel()
		{
			return m_objSidewayCommandCreator.GetCommandPageCancel();
		}

		/// <summary>印字可能領域サイズ情報設定命令を設定する。</summary>
		/// <remarks>The printable area size information setting command is set.</remarks>
		/// <param name="strNewCommand">印字可能領域サイズ情報設定命令</param>
		/// <exception cref="IllegalParameterException">印字可能領域サイズ情報設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPagePrintableAreaSize(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandPagePrintableAreaSize(strNewCommand);
		}

		/// <summary>印字可能領域サイズ情報設定命令を返却する。</summary>
		/// <remarks>The printable area size information setting command is back.</remarks>
		/// <returns>印刷バッファに転送すべき印字可能領域サイズ情報設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPagePrintableAreaSize(int iWidth, int iHeight, int iOffset, int iColor)
		{
			return m_objSidewayCommandCreator.GetCommandPagePrintableAreaSize(iWidth, iHeight, iOffset, iColor);
		}

		/// <summary>ラベルカウンタ書式設定命令を設定する。</summary>
		/// <remarks>The label counter format command is set.</remarks>
		/// <param name="strNewCommand">ラベルカウンタ書式設定命令</param>
		/// <exception cref="IllegalParameterException">ラベルカウンタ書式設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCounterFormat(string strNewCommand)
		{
			m_objLabelCounterCreator.SetCommandCounterFormat(strNewCommand);
		}

		/// <summary>ラベルカウンタ書式設定命令を返却する。</summary>
		/// <remarks>The label counter format command is back.</remarks>
		/// <param name="iColumn">列の指定</param>
		/// <param name="iFormat">フォーマットの指定</param>
		/// <returns>印刷バッファに転送すべきラベルカウンタ書式設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandCounterFormat(int iColumn, int iFormat)
		{
			return m_objLabelCounterCreator.GetCommandCounterFormat(iColumn, iFormat);
		}

		/// <summary>ラベルカウンタモード設定命令を設定する。</summary>
		/// <remarks>The label counter mode setting command is set.</remarks>
		/// <param name="strNewCommand">ラベルカウンタモード設定命令</param>
		/// <exception cref="IllegalParameterException">ラベルカウンタモード設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCounterMode(string strNewCommand)
		{
			m_objLabelCounterCreator.SetCommandCounterMode(strNewCommand);
		}

		/// <summary>ラベルカウンタモード設定命令を返却する。</summary>
		/// <remarks>The label counter mode setting command is back.</remarks>
		/// <param name="iRangeStart">カウンタの開始値</param>
		/// <param name="iRangeEnd">カウンタの終了値</param>
		/// <param name="iStep">カウンタのステップ数</param>
		/// <param name="iRepeat">ラベル印刷回数</param>
		/// <param name="iValue">ハンドシェイク時のカウンタの現在値</param>
		/// <returns>印刷バッファに転送すべきラベルカウンタモード設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandCounterMode(int iRangeStart, int iRangeEnd, int iStep, int iRepeat, int iValue)
		{
			return m_objLabelCounterCreator.GetCommandCounterMode(iRangeStart, iRangeEnd, iStep, iRepeat, iValue);
		}

		/// <summary>ラベルカウンタ印字設定命令を設定する。</summary>
		/// <remarks>The label counter print setting command is set.</remarks>
		/// <param name="strNewCommand">ラベルカウンタ印字設定命令</param>
		/// <exception cref="IllegalParameterException">ラベルカウンタ印字設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCounterPrint(string strNewCommand)
		{
			m_objLabelCounterCreator.SetCommandCounterPrint(strNewCommand);
		}

		/// <summary>ラベルカウンタ印字設定命令を返却する。</summary>
		/// <remarks>The label counter print setting command is back.</remarks>
		/// <returns>印刷バッファに転送すべきラベルカウンタ印字設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandCounterPrint()
		{
			return m_objLabelCounterCreator.GetCommandCounterPrint();
		}

		/// <summary>ラベルカウンタ初期値設定命令を設定する。</summary>
		/// <remarks>The label counter default setting command is set.</remarks>
		/// <param name="strNewCommand">ラベルカウンタ初期値設定命令</param>
		/// <exception cref="IllegalParameterException">ラベルカウンタ初期値設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCounterValue(string strNewCommand)
		{
			m_objLabelCounterCreator.SetCommandCounterValue(strNewCommand);
		}

		/// <summary>ラベルカウンタ初期値設定命令を返却する。</summary>
		/// <remarks>The label counter initial value setting command is back.</remarks>
		/// <param name="iCount">カウンタの値</param>
		/// <returns>印刷バッファに転送すべきラベルカウンタ初期値設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandCounterValue(int iCount)
		{
			return m_objLabelCounterCreator.GetCommandCounterValue(iCount);
		}

		/// <summary>メンテナンスカウンタ取得命令を設定する。</summary>
		/// <remarks>The maintenance counter acquisition command is set.</remarks>
		/// <param name="strNewCommand">メンテナンスカウンタ取得命令</param>
		/// <exception cref="IllegalParameterException">メンテナンスカウンタ取得命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandGetMaintenance(string strNewCommand)
		{
			m_objMaintenanceCounterCreator.SetCommandGetMaintenance(strNewCommand);
		}
		
		/// <summary>メンテナンスカウンタ取得命令を返却する。</summary>
		/// <remarks>The maintenance counter get command is back.</remarks>
		/// <param name="iId">メンテナンスカウンタ識別番号</param>
		/// <returns>印刷バッファに転送すべきメンテナンスカウンタ取得命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandGetMaintenance(int iId)
		{
			return m_objMaintenanceCounterCreator.GetCommandGetMaintenance(iId);
		}

		/// <summary>メンテナンスカウンタ初期値設定命令を設定する。</summary>
		/// <remarks>The maintenance counter default setting command is set.</remarks>
		/// <param name="strNewCommand">メンテナンスカウンタ初期値設定命令</param>
		/// <exception cref="IllegalParameterException">メンテナンスカウンタ初期値設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandResetMaintenance(string strNewCommand)
		{
			m_objMaintenanceCounterCreator.SetCommandResetMaintenance(strNewCommand);
		}

		/// <summary>メンテナンスカウンタ初期値設定命令を返却する。</summary>
		/// <remarks>The maintenance counter initial value setting command is back.</remarks>
		/// <param name="iId">メンテナンスカウンタ識別番号</param>
		/// <returns>印刷バッファに転送すべきメンテナンスカウンタ初期値設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandResetMaintenance(int iId)
		{
			return m_objMaintenanceCounterCreator.GetCommandResetMaintenance(iId);
		}

		/// <summary>文字配置命令を設定する。</summary>
		/// <remarks>The character disposal order is set.</remarks>
		/// <param name="strNewCommand">文字配置命令</param>
		/// <exception cref="IllegalParameterException">文字配置命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandAlignment(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 文字配置命令を初期化しておく
			m_strAlignmentCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Ba"))
			{
				m_strAlignmentCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandAlignment.");
		}

		/// <summary>文字配置命令を返却する。</summary>
		/// <remarks>The character disposal order is returned.</remarks>
		/// <param name="iAlignment">返却する命令の値</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき文字配置命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandAlignment(int iAlignment, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			// 文字配置コマンドのサポートの有無を調べる。
			if(!m_objDeviceCapabilityStruct.GetCapAlignment(iStationIndex)) {
				return commandValue;
			}

			if(m_strAlignmentCommand.Equals("\u001Ba")) {
				byte wkAlignment	= 0;
				switch(iAlignment)
				{
					case -1:	// Left
						wkAlignment	= 0;
						break;
					case -2:	// Center
						wkAlignment	= 1;
						break;
					case -3:	// Right
						wkAlignment	= 2;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strAlignmentCommand);
				commandArray.Append(wkAlignment);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>左余白設定命令を設定する。</summary>
		/// <remarks>The left margin setting command is set.</remarks>
		/// <param name="strNewCommand">左余白設定命令</param>
		/// <exception cref="IllegalParameterException">左余白設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandLeftMargin(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 左余白設定命令を初期化しておく
			m_strLeftMarginCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DL"))
			{
				m_strLeftMarginCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandLeftMargin.");
		}

		/// <summary>左余白設定命令を返却する。</summary>
		/// <remarks>The left margin setting command is back.</remarks>
		/// <param name="iLeftMargin">返却する命令の数値。</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき左余白設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandLeftMargin(int iLeftMargin, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			// 左余白用のコマンドがサポートされていない場合は空の命令を返す。
			if(!m_objDeviceCapabilityStruct.GetCapLeftMargin(iStationIndex)) {
				return commandValue;
			}

			if(iLeftMargin < 0 || iLeftMargin > 65535) {
				return commandValue;
			}
			if(m_strLeftMarginCommand.Equals("\u001DL")) {
				int wkLeftMarginlow		= 0;
				int wkLeftMarginHigh	= 0;
				wkLeftMarginlow			= iLeftMargin % 256;
				wkLeftMarginHigh		= iLeftMargin / 256;
				commandArray.Append(m_strLeftMarginCommand);
				commandArray.Append(wkLeftMarginlow);
				commandArray.Append(wkLeftMarginHigh);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>上下反転印刷の設定命令を設定する。</summary>
		/// <remarks>Set the inverted printing instructions for yourself.</remarks>
		/// <param name="strNewCommand">上下反転印刷の設定命令</param>
		/// <exception cref="IllegalParameterException">上下反転印刷の設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandUpsideDown(string strNewCommand)
		{
			m_objSidewayCommandCreator.SetCommandUpsideDown(strNewCommand);
		}

		/// <summary>上下反転印刷の設定命令を返却する。</summary>
		/// <remarks>Back the instructions set up to invert printing instructions yourself.</remarks>
		/// <param name="bDirection">反転印刷設定。</param>
		/// <returns>印刷バッファに転送すべき上下反転印刷の設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		public virtual byte[] GetCommandUpsideDown(bool bDirection)
		{
			return m_objSidewayCommandCreator.GetCommandUpsideDown(bDirection);
		}

		/// <summary>2倍印字設定命令を設定する。</summary>
		/// <remarks>Set the twice as high printing setting command.</remarks>
		/// <param name="strNewCommand">2倍印字設定命令</param>
		/// <exception cref="IllegalParameterException">2倍印字設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPrintTwo(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 2倍印字設定命令を初期化しておく
			m_strPrintTwoCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bz"))
			{
				m_strPrintTwoCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintTwo.");
		}

		/// <summary>2倍印字設定命令を返却する。</summary>
		/// <remarks>Back twice as high printing setting command.</remarks>
		/// <param name="bPrintTwo">返却する命令の数値。(2倍印字状態)</param>
		/// <returns>印刷バッファに転送すべき2倍印字設定命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandPrintTwo(bool bPrintTwo)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strPrintTwoCommand.Equals("\u001Bz")) {
				byte wkValue		= 0;
				if(bPrintTwo) {
					wkValue			= 1;  // 2倍印字ON
				}
				else {
					wkValue			= 0;  // 2倍印字OFF
				}
				commandArray.Append(m_strPrintTwoCommand);
				commandArray.Append(wkValue);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>文字圧縮コマンドを設定する。</summary>
		/// <remarks>The character compression command is set.</remarks>
		/// <param name="strNewCommand">文字圧縮コマンド</param>
		/// <exception cref="IllegalParameterException">文字圧縮コマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCondense(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 文字圧縮コマンドを初期化しておく
			m_strCondenseCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DM"))
			{
				m_strCondenseCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCondense.");
		}

		/// <summary>文字圧縮コマンドを返却する。</summary>
		/// <remarks>Character compression command is returned.</remarks>
		/// <param name="iCondense">返却する命令の値</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき文字圧縮命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandCondense(int iCondense, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue		= new byte[0];
			ByteArray commandArray	= new ByteArray();

			if(m_strCondenseCommand.Equals("\u001DM"))
			{
				if(iCondense > 255) {
					return commandValue;
				}
				commandArray.Append(m_strCondenseCommand);
				commandArray.Append(iCondense);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>行間隔設定命令を設定する。</summary>
		/// <remarks>Line-spacing setting order is set.</remarks>
		/// <param name="strNewCommand">行間隔設定命令</param>
		/// <exception cref="IllegalParameterException">行間隔設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSetLF(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 行間隔設定命令を初期化しておく
			m_strSetLfCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001B3"))
			{
				m_strSetLfCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSetLF.");
		}

		/// <summary>行間隔設定命令を返却する。</summary>
		/// <remarks>Line-spacing setting order is back.</remarks>
		/// <param name="iLineSpacing">返却する命令の数値。(行間隔)</param>
		/// <returns>印刷バッファに転送すべき行間隔設定命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandSetLF(int iLineSpacing)
		{
			// 返却値を初期化
			byte[] commandValue		= new byte[0];
			ByteArray commandArray	= new ByteArray();

			if(iLineSpacing < 0)
			{
				return commandValue;
			}
			if(m_strSetLfCommand.Equals("\u001B3")) {
				if(iLineSpacing > 255) {  
					return commandValue;
				}
				commandArray.Append(m_strSetLfCommand);
				commandArray.Append(iLineSpacing);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>逆方向改行命令を設定する。</summary>
		/// <remarks>Back feed command is set.</remarks>
		/// <param name="strNewCommand">逆方向改行命令</param>
		/// <exception cref="IllegalParameterException">逆方向改行命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandReverseFeed(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 逆方向改行命令を初期化しておく
			m_strReverseFeedCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Be"))
			{
				m_strReverseFeedCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandReverseFeed.");
		}

		/// <summary>逆方向改行命令を返却する。</summary>
		/// <remarks>Back feed command is returned.</remarks>
		/// <param name="iReverseLf">返却する命令の数値。</param>
		/// <returns>印刷バッファに転送すべき逆方向改行命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandReverseFeed(int iReverseLf)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(iReverseLf < 0) {
				return commandValue;
			}

			if(m_strReverseFeedCommand.Equals("\u001Be")) {
				if(iReverseLf > 255) {
					iReverseLf	= 255;
				}
				commandArray.Append(m_strReverseFeedCommand);
				commandArray.Append(iReverseLf);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>逆方向フィードコマンドを設定する。</summary>
		/// <remarks>Back feed command is set.</remarks>
		/// <param name="strNewCommand">逆方向フィードコマンド</param>
		/// <exception cref="IllegalParameterException">逆方向フィードコマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandUnitReverseFeed(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 逆方向フィードコマンドを初期化しておく
			m_strUnitReverseFeedCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001BK"))
			{
				m_strUnitReverseFeedCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandUnitReverseFeed.");
		}

		/// <summary>逆方向フィードコマンドを返却する。</summary>
		/// <remarks>Back feed command is returned.</remarks>
		/// <param name="iReverseDot">逆方向フィードコマンドの逆方向フィードドット数</param>
		/// <returns>印刷バッファに転送すべき逆方向フィードコマンド</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandUnitReverseFeed(int iReverseDot)
		{
			// 返却値を初期化
			byte[] commandValue		= new byte[0];
			ByteArray commandArray	= new ByteArray();

			if(iReverseDot < 0) {
				return commandValue;
			}

			if(m_strUnitReverseFeedCommand.Equals("\u001BK")) {
				do
				{
					byte wkReverseFeedNumber;
					if (iReverseDot > 0xFF)
					{
						wkReverseFeedNumber	= 0xFF;
						iReverseDot			= iReverseDot - 0xFF;
					}
					else
					{
						wkReverseFeedNumber	= (byte)iReverseDot;
						iReverseDot			= 0;
					}

					commandArray.Append(m_strUnitReverseFeedCommand);
					commandArray.Append(wkReverseFeedNumber);
				}
				while (iReverseDot != 0);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>強調モード設定命令を設定する。</summary>
		/// <remarks>Enhancement mode setting command is set.</remarks>
		/// <param name="strNewCommand">強調モード設定命令</param>
		/// <exception cref="IllegalParameterException">強調モード設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandBold(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 強調モード設定命令を初期化しておく
			m_strBoldCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001BE") || strNewCommand.Equals("\u001B!"))
			{
				m_strBoldCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandBold.");
		}

		/// <summary>強調モード設定命令を返却する。</summary>
		/// <remarks>Enhancement mode setting command is back.</remarks>
		/// <returns>印刷バッファに転送すべき強調モード設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandBold(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue		= new byte[0];
			ByteArray commandArray	= new ByteArray();

			// 強調モード設定命令を取得する。
			if(m_strBoldCommand.Equals("\u001BE")) {
				byte wkBold		= 0;
				if(bBold) {
					wkBold		= 1;  // 強調モードON
				}
				else {
					wkBold		= 0;  // 強調モードOFF
				}
				commandArray.Append(m_strBoldCommand);
				commandArray.Append(wkBold);
				commandValue	= commandArray.GetBytes();
			}
			// 文字設定命令を取得する。
			else if(m_strBoldCommand.Equals("\u001B!")) {
				byte wkCommand	= 0;
				
				if(iFontIndex == 1) {
					wkCommand	|= 1;
				}
				
				if(bBold) {
					wkCommand	|= 8;
				}
				
				if(iUnderline == 1) {
					wkCommand	|= 128;
				}
				
				if(iHeight == 2) {
					wkCommand	|= 16;
				}
				
				if(iWidth == 2) {
					wkCommand	|= 32;
				}
				
				commandArray.Append(m_strBoldCommand);
				commandArray.Append(wkCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>フォント設定命令を設定する。</summary>
		/// <remarks>Fonts setting order is set.</remarks>
		/// <param name="strNewCommand">フォント設定命令</param>
		/// <exception cref="IllegalParameterException">フォント設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandFont(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// フォント設定命令を初期化しておく
			m_strFontCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001B!") || strNewCommand.Equals("\u001BM"))
			{
				m_strFontCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandCutter.");
		}

		/// <summary>フォント設定命令を返却する。</summary>
		/// <remarks>Fonts setting command return.</remarks>
		/// <param name="iFontIndex">返却する命令の値。(フォント種類(Font A,Font B))</param>
		/// <param name="bBold">返却する命令の値。(強調モード変更)</param>
		/// <param name="iUnderline">返却する命令の値。(アンダーライン)</param>
		/// <param name="iHeight">返却する命令の値。(縦サイズ拡張)</param>
		/// <param name="iWidth">返却する命令の値。(横サイズ拡張)</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべきフォント設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandFont(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if (m_strFontCommand.Equals("\u001B!")) 
			{
				byte wkCommand	= 0;
				
				if(iFontIndex == 1) {
					wkCommand	|= 1;
				}
			
				if(bBold) {
					wkCommand	|= 8;
				}
				
				if(iUnderline == 1) {
					wkCommand	|= 128;
				}
				
				if(iHeight == 2) {
					wkCommand	|= 16;
				}
				
				if(iWidth == 2) {
					wkCommand	|= 32;
				}
				
				commandArray.Append(m_strFontCommand);
				commandArray.Append(wkCommand);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strFontCommand.Equals("\u001BM")) 
			{
				byte wkCommand	= 0;
				switch(iFontIndex)
				{
					case 0:  // フォントA
						wkCommand	= 0;
						break;
					case 1:  // フォントB
						wkCommand	= 1;
						break;
					case 2:  // フォントC
						wkCommand	= 2;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strFontCommand);
				commandArray.Append(wkCommand);
				commandValue	= commandArray.GetBytes();
			}

			// 漢字フォント設定命令を付加する。
			if(commandValue.Length > 0)
			{
				int kanjiFontNumber	= m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex);
				int fixedKanjiFont	= m_objDeviceCapabilityStruct.GetFixedKanjiFont(iStationIndex);
				if(kanjiFontNumber == 1)
				{
					commandArray.Append(GetCommandKanjiFont(0));
				}
				else if(kanjiFontNumber >= 2)
				{
					if(fixedKanjiFont == 0)
					{
						commandArray.Append(GetCommandKanjiFont(iFontIndex));
					}
					else
					{
						commandArray.Append(GetCommandKanjiFont(fixedKanjiFont - 1));
					}
				}
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>漢字フォント設定命令を設定する。</summary>
		/// <remarks>Kanji font setting order is set.</remarks>
		/// <param name="strNewCommand">漢字フォント設定命令</param>
		/// <exception cref="IllegalParameterException">漢字フォント設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandKanjiFont(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 漢字フォント設定命令を初期化しておく
			m_strKanjiFontCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001C(A\u0002\00"))
			{
				m_strKanjiFontCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandKanjiFont.");
		}

		/// <summary>漢字フォント設定命令を返却する。</summary>
		/// <remarks>Kanji font setting order is back.</remarks>
		/// <param name="iKanjiFontIndex">返却する命令の値。(漢字フォント設定インデックス)</param>
		/// <returns>印刷バッファに転送すべき漢字フォント設定命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandKanjiFont(int iKanjiFontIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strKanjiFontCommand.Equals("\u001C(A\u0002\00")) {
				byte wkSelectFont	= 0;
				switch(iKanjiFontIndex)
				{
					case 0:		// A
						wkSelectFont	= 0;
						break;
					case 1:		// B
						wkSelectFont	= 1;
						break;
					case 2:		// K2
						wkSelectFont	= 2;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strKanjiFontCommand);
				commandArray.Append(wkSelectFont);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>フォント種類設定命令を設定する。</summary>
		/// <remarks>fonts setting order is set.</remarks>
		/// <param name="strNewCommand">フォント種類設定命令文字列</param>
		/// <exception cref="IllegalParameterException">フォント種類設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandFontType(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// フォント種類設定命令を初期化しておく
			m_strFontTypeCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001BM"))
			{
				m_strFontTypeCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandFontType.");
		}

		/// <summary>フォント種類設定命令を返却する。</summary>
		/// <remarks>Fonts setting order is back.</remarks>
		/// <param name="iFontTypeIndex">返却する命令の値。(フォント種類)</param>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべきフォント種類設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandFontType(int iFontTypeIndex, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strFontTypeCommand.Equals("\u001BM"))
			{
				byte wkFontType	= 0;
				int fontType	= iFontTypeIndex;
				if(fontType == 1)
				{
					wkFontType	= 97;
				}
				else
				{
					return commandValue;
				}
				commandArray.Append(m_strFontTypeCommand);
				commandArray.Append(wkFontType);
				commandValue	= commandArray.GetBytes();
			}

			return commandValue;
		}

		/// <summary>下線設定命令を設定する。</summary>
		/// <remarks>Underline setting order is set.</remarks>
		/// <param name="strNewCommand">下線設定命令</param>
		/// <exception cref="IllegalParameterException">下線設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandUnderline(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 下線設定命令を初期化しておく
			m_strUnderlineCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001B-") || strNewCommand.Equals("\u001B!"))
			{
				m_strUnderlineCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandUnderline.");
		}

		/// <summary>下線設定命令を返却する。</summary>
		/// <remarks>Underline setting order is back.</remarks>
		/// <param name="iUnderline">返却する命令の値。(アンダーライン厚さ)</param>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき下線設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandUnderline(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			// 不当な値であるか調べる
			if(iUnderline < 0 || iUnderline > m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStationIndex)) {
				return commandValue;
			}

			//下線設定命令を取得する。
			if(m_strUnderlineCommand.Equals("\u001B-")) {
				commandArray.Append(m_strUnderlineCommand);
				commandArray.Append(iUnderline);
				commandValue	= commandArray.GetBytes();
			}
			//文字設定命令を取得する。
			else if(m_strUnderlineCommand.Equals("\u001B!")) {
				byte wkCommand	= 0;
				
				if(iFontIndex == 1) {
					wkCommand	|= 1;
				}
				
				if(bBold) {
					wkCommand	|= 8;
				}
				
				if(iUnderline == 1) {
					wkCommand	|= 128;
				}
				
				if(iHeight == 2) {
					wkCommand	|= 16;
				}
				
				if(iWidth == 2) {
					wkCommand	|= 32;
				}
				
				commandArray.Append(m_strUnderlineCommand);
				commandArray.Append(wkCommand);
				commandValue	= commandArray.GetBytes();
			}

			// 下線設定命令が作成された場合のみ漢字下線設定命令を付加する。
			if(commandValue.Length > 0)
			{
				commandArray.Append(GetCommandKanjiUnderline(iUnderline, iStationIndex));
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>漢字アンダーライン設定命令を設定する。</summary>
		/// <remarks>Kanji underline and setting command is set.</remarks>
		/// <param name="strNewCommand">漢字アンダーライン設定命令</param>
		/// <exception cref="IllegalParameterException">漢字アンダーライン設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandKanjiUnderline(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 漢字アンダーライン設定命令を初期化しておく
			m_strKanjiUnderlineCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001C-"))
			{
				m_strKanjiUnderlineCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandKanjiUnderline.");
		}

		/// <summary>漢字アンダーライン設定命令を返却する。</summary>
		/// <remarks>Kanji underline and setting command is back.</remarks>
		/// <param name="iUnderline">返却する命令の値。(アンダーライン)</param>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき漢字アンダーライン設定命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandKanjiUnderline(int iUnderline, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			// 不当な値であるか調べる
			if(iUnderline < 0 || iUnderline > m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStationIndex)) {
				return commandValue;
			}

			if(m_strKanjiUnderlineCommand.Equals("\u001C-")) {
				commandArray.Append(m_strKanjiUnderlineCommand);
				commandArray.Append(iUnderline);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>文字サイズ設定命令を設定する。</summary>
		/// <remarks>letter size setting command is set.</remarks>
		/// <param name="strNewCommand">文字サイズ設定命令</param>
		/// <exception cref="IllegalParameterException">文字サイズ設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandFontSize(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 文字サイズ設定命令を初期化しておく
			m_strFontSizeCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D!") || strNewCommand.Equals("\u001B!"))
			{
				m_strFontSizeCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandFontSize.");
		}

		/// <summary>文字サイズ設定命令を返却する。</summary>
		/// <remarks>letter size setting command is back.</remarks>
		/// <param name="iWidth">返却する命令の値。(横拡大率)</param>
		/// <param name="iHeight">返却する命令の値。(縦拡大率)</param>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき文字サイズ設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandFontSize(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			// 1未満の場合は1とし、最大倍率を超える場合は最大倍率とする
			if(iHeight < 1)
			{
				iHeight = 1;
			}
			if(iWidth < 1)
			{
				iWidth = 1;
			}
			if(iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStationIndex)) {
				iHeight	= m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStationIndex);
			}
			if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStationIndex)) {
				iWidth	= m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStationIndex);
			}
			//The character size setting command acquisition。
			if(m_strFontSizeCommand.Equals("\u001D!")) {
				byte wkCommand	= 0;
				wkCommand		= (byte) (iHeight-1);
				wkCommand		|= (byte)((iWidth - 1) << 4);
				commandArray.Append(m_strFontSizeCommand);
				commandArray.Append(wkCommand);
				commandValue	= commandArray.GetBytes();
			}
			//The character setting command acquisition。
			else if(m_strFontSizeCommand.Equals("\u001B!")) {
				byte wkCommand	= 0;

				if(iFontIndex == 1) {
					wkCommand	|= 1;
				}

				if(bBold) {
					wkCommand	|= 8;
				}

				if(iUnderline == 1) {
					wkCommand	|= 128;
				}

				if(iHeight == 2) {
					wkCommand	|= 16;
				}

				if(iWidth == 2) {
					wkCommand	|= 32;
				}

				commandArray.Append(m_strFontSizeCommand);
				commandArray.Append(wkCommand);

				// 漢字文字サイズを設定する
				if(m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex) >= 1) {
					byte wkKanjiCommand	= 0;

					if(iUnderline == 1) {
						wkKanjiCommand	|= 128;
					}

					if(iHeight == 2) {
						wkKanjiCommand	|= 8;
					}

					if(iWidth == 2) {
						wkKanjiCommand	|= 4;
					}

					commandArray.Append((new byte[]{ 28,33 }));
					commandArray.Append(wkKanjiCommand);
				}
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>反転印刷設定命令を設定する。</summary>
		/// <remarks>Reverse printing setting order is set.</remarks>
		/// <param name="strNewCommand">反転印刷設定命令</param>
		/// <exception cref="IllegalParameterException">反転印刷設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandReverseVideo(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 反転印刷設定命令を初期化しておく
			m_strReverseVideoCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DB"))
			{
				m_strReverseVideoCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandReverseVideo.");
		}

		/// <summary>反転印刷設定命令を返却する。</summary>
		/// <remarks>Reverse printing setting order is back.</remarks>
		/// <param name="bReverseVideo">反転印刷設定</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき反転印刷設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandReverseVideo(bool bReverseVideo, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(!m_objDeviceCapabilityStruct.GetCapReverseVideo(iStationIndex)) {
				return commandValue;
			}

			if(m_strReverseVideoCommand.Equals("\u001DB")) {
				byte wkReverse	= 0;
				if(bReverseVideo) {
					wkReverse	= 1;
				}
				else {
					wkReverse	= 0;
				}
				commandArray.Append(m_strReverseVideoCommand);
				commandArray.Append(wkReverse);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>色指定命令を設定する。</summary>
		/// <remarks>Order color appointment is set.</remarks>
		/// <param name="strNewCommand">色指定命令</param>
		/// <exception cref="IllegalParameterException">色指定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandColor(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 色指定命令を初期化しておく
			m_strColorCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Br") || strNewCommand.Equals("\u001D(N\u0002\00"))
			{
				m_strColorCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandColor.");
		}

		/// <summary>色指定命令を返却する。</summary>
		/// <remarks>Order color appointment is back.</remarks>
		/// <param name="iColor">返却する命令の値。(カラー属性)</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき色設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandColor(int iColor, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strColorCommand.Equals("\u001Br")) {
				byte wkColor		= 0;
				switch(iColor)
				{
					case 1:		// カラー属性：黒
						wkColor		= 0;
						break;
					case 2:		// カラー属性：赤
						wkColor		= 1;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strColorCommand);
				commandArray.Append(wkColor);
				commandValue	= commandArray.GetBytes();
			}
			// Special printer appointment order "GS ( N pL pH a"
			else if(m_strColorCommand.Equals("\u001D(N\u0002\00")) {
				byte wkColor		= 0;
				switch(iColor)
				{
					case 1:		//カラー属性：黒
						wkColor		= 49;
						break;
					case 2:		// カラー属性：赤
						wkColor		= 50;
						break;
					default:
						return commandValue;
				}
				commandArray.Append(m_strColorCommand);
				commandArray.Append(wkColor);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>全色指定命令を設定する。</summary>
		/// <remarks>Print Color Attribute command is set.</remarks>
		/// <param name="strNewCommand">全色指定命令</param>
		/// <exception cref="IllegalParameterException">全色指定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandFullColor(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 全色指定命令を初期化しておく
			m_strFullColorCommand = "";

			if(strNewCommand.Equals(""))
			{
				m_strFullColorCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandFullColor.");
		}

		/// <summary>全色指定命令を返却する。</summary>
		/// <remarks>Print Color Attribute command is back.</remarks>
		/// <param name="iFullColor">返却する命令の値。(カラー属性)</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき色設定命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandFullColor(int iFullColor, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];

			return commandValue;
		}

		/// <summary>印字シート選択要求命令を設定する。</summary>
		/// <remarks>The printing sheet selection request command is set.</remarks>
		/// <param name="strNewCommand">印字シート選択要求命令</param>
		/// <exception cref="IllegalParameterException">印字シート選択要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSelectPrintSheet(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印字シート選択要求命令を初期化しておく
			m_strSelectPrintSheetCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bc0"))
			{
				m_strSelectPrintSheetCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSelectPrintSheet.");
		}

		/// <summary>印字シート選択要求命令を返却する。</summary>
		/// <remarks>The printing sheet selection request command is back.</remarks>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <param name="iStationIndex2">結果として指定される印字シート指定</param>
		/// <returns>印刷バッファに転送すべき印字シート選択要求命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandSelectPrintSheet(int iStationIndex, int iStationIndex2)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strSelectPrintSheetCommand.Equals("\u001Bc0")) 
			{
				int availableStations	= 0;  // 使用可能な部位数

				if(m_objDeviceCapabilityStruct.GetStationPresent(2)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(0)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(1)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(3)) {
					availableStations++;
				}
				if(m_objDeviceCapabilityStruct.GetStationPresent(4)) {
					availableStations++;
				}
				if(availableStations <= 1) {
					return commandValue;
				}

				byte byStation	= 0;
				switch(iStationIndex)
				{
					case 2:
						byStation	= 1;
						break;
					case 0:
						byStation	= 2;
						break;
					case 1:
						byStation	= 4;
						break;
					case 3:
						byStation	= 8;
						break;
					case 4:
						return commandValue;
					default:
						return commandValue;
				}
				switch(iStationIndex2)
				{
					case 2:
						byStation	|= 1;
						break;
					case 0:
						byStation	|= 1;
						break;
					case 1:
						byStation	|= 4;
						break;
					case 3:
						byStation	|= 8;
						break;
					case 4:
						return commandValue;
				}
				commandArray.Append(m_strSelectPrintSheetCommand);
				commandArray.Append(byStation);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印鑑要求命令を設定する。</summary>
		/// <remarks>The stamp request purpose command is set.</remarks>
		/// <param name="strNewCommand">印鑑要求命令</param>
		/// <exception cref="IllegalParameterException">印鑑要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandStamp(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印鑑要求命令を初期化しておく
			m_strStampCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bo"))
			{
				m_strStampCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandStamp.");
		}

		/// <summary>印鑑要求命令を返却する。</summary>
		/// <remarks>Back the stamp request purpose command.</remarks>
		/// <returns>印刷バッファに転送すべき印鑑要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandStamp()
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strStampCommand.Equals("\u001Bo")) {
				commandArray.Append(m_strStampCommand);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>印字品質資料コマンドを設定する。</summary>
		/// <remarks>The quality of data command is set to the print.</remarks>
		/// <param name="strNewCommand">印字品質資料コマンド</param>
		/// <exception cref="IllegalParameterException">印字品質資料コマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandQuality(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 印字品質資料コマンドを初期化しておく
			m_strQualityCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001BU") || strNewCommand.Equals("\u001DE") || strNewCommand.Equals("\u001Db"))
			{
				m_strQualityCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandQuality.");
		}

		/// <summary>印字品質資料コマンドを返却する。</summary>
		/// <remarks>The quality of data command is back to the print.</remarks>
		/// <param name="iQuality">印字品質設定、文字印字品位設定</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべき印字品質設定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandQuality(int iQuality, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();
			int headType	= m_objDeviceCapabilityStruct.GetHeadType(iStationIndex);
			if(m_strQualityCommand.Equals("\u001BU"))
			{
				commandValue	= CreateCommonQualityCommand(iQuality, headType);
			}
			else if(m_strQualityCommand.Equals("\u001DE")) {
				commandArray.Append(CreateCommonQualityCommand(iQuality, headType));
				//印字品質資料コマンド
				if(headType == 4) {
					if(iQuality == 1) {  // 高品位印字
						commandArray.Append((new byte[]{ 29,69,20 }));  // 20%：高品位印字
					}
					else {  // 高速印字
						commandArray.Append((new byte[]{ 29,69,0 }));  // 0%：高速印字
					}
				}
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strQualityCommand.Equals("\u001Db")) {
				commandArray.Append(CreateCommonQualityCommand(iQuality, headType));
				// 印字品質設定
				if(headType == 4) {
					if(iQuality == 1) {  // 高品位印字
						commandArray.Append((new byte[]{ 29,69,20 }));  // 20%：高品位印字
						commandArray.Append((new byte[]{29,98,1}));  // 印字品位：高品位
					}
					else {
						commandArray.Append((new byte[]{ 29,69,0 }));  // 0%：高速印字
						commandArray.Append((new byte[]{29,98,0}));  // 印字品位：高速
					}
				}
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>共通な印字品質資料コマンドを返却する。</summary>
		/// <remarks>Common quality data commands to the print are returned.</remarks>
		/// <param name="iQuality">印字品質設定、文字印字品位設定</param>
		/// <param name="iHeadType">ヘッドタイプ</param>
		/// <returns>印刷バッファに転送すべき印字品質設定命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] CreateCommonQualityCommand(int iQuality, int iHeadType)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(iQuality == 1) {  // 高品位印字
				switch(iHeadType)
				{
					case 1:
						//印字品位命令
						commandArray.Append((new byte[]{ 27,85,1 }));  // 1：高品位印字
						break;
					case 3:
						//印字品質設定
						commandArray.Append((new byte[]{ 29,98,1 }));  // 1：高品位印字
						break;
					case 4:
						//印字品位命令
						commandArray.Append((new byte[]{ 27,85,1 }));  // 1：高品位印字
						break;
					default:
						break;
				}
			}
			else {  // 高速印字
				switch(iHeadType)
				{
					case 1:
						//印字品位命令
						commandArray.Append((new byte[]{ 27,85,0 }));  // 0：高速印字
						break;
					case 3:
						//印字品質設定
						commandArray.Append((new byte[]{ 29,98,0 }));  // 0：高速印字
						break;
					case 4:
						//印字品位命令
						commandArray.Append((new byte[]{ 27,85,0 }));  // 0：高速印字
						break;
					default:
						break;
				}
			}
			commandValue	= commandArray.GetBytes();
			return commandValue;
		}

		/// <summary>文字コード設定命令を設定する。</summary>
		/// <remarks>The character encoding setting command is set.</remarks>
		/// <param name="strNewCommand">文字コード設定命令</param>
		/// <exception cref="IllegalParameterException">文字コード設定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandCodepage(string strNewCommand)
		{
			m_objCharacterCodeCreator.SetCommandCodepage(strNewCommand);
		}

		/// <summary>文字コード設定命令を返却する。</summary>
		/// <remarks>The character code setting order is back.</remarks>
		/// <param name="iCodepage">返却する命令の値。(コードページ)</param>
		/// <param name="bKanjiFont">コードページに漢字が含まれているかどうか。</param>
		/// <param name="bInternationalCharSet">国際文字資料コードを使用かどうか</param>
		/// <returns>印刷バッファに転送すべき文字コード設定命令</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandCodepage(int iCodepage, bool bKanjiFont, bool bInternationalCharSet)
		{
			byte[] commandValue = m_objCharacterCodeCreator.GetCommandCodepage(iCodepage, bKanjiFont, bInternationalCharSet);
			return commandValue;
		}

		/// <summary>国際文字資料コマンドを設定する。</summary>
		/// <remarks>The international character data command is set.</remarks>
		/// <param name="strNewCommand">国際文字資料コマンド</param>
		/// <exception cref="IllegalParameterException">国際文字資料コマンドとして不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandInternationalChar(string strNewCommand)
		{
			m_objCharacterCodeCreator.SetCommandInternationalChar(strNewCommand);
		}

		/// <summary>国際文字資料コマンドを返却する。</summary>
		/// <remarks>International character data command is returned.</remarks>
		/// <param name="iCountryCode">返却する命令の値。(国別コード)</param>
		/// <returns>印刷バッファに転送すべき国際文字資料コマンド</returns>
		/// <exception cref="IllegalParameterException">何らかの原因で返却するコマンドが生成できなかった場合</exception>
		/// <since>1.9</since>
		protected virtual byte[] GetCommandInternationalChar(int iCountryCode)
		{
			byte[] commandValue = m_objCharacterCodeCreator.GetCommandInternationalChar(iCountryCode);
			return commandValue;
		}

		/// <summary>ラインヘッド指定命令を設定する。</summary>
		/// <remarks>Line head appointment order is set.</remarks>
		/// <param name="strNewCommand">ラインヘッド指定命令</param>
		/// <exception cref="IllegalParameterException">ラインヘッド指定命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandLineHead(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// ラインヘッド指定命令を初期化しておく
			m_strLineHeadCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DT") || strNewCommand.Equals("\u001Bd\u0001"))
			{
				m_strLineHeadCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandLineHead.");
		}

		/// <summary>フラッシュメモリー内ビットマップ印刷要求命令を設定する。</summary>
		/// <remarks>The bitmap printing request purpose command is set in the flash memory.</remarks>
		/// <param name="strNewCommand">フラッシュメモリー内ビットマップ印刷要求命令</param>
		/// <exception cref="IllegalParameterException">フラッシュメモリー内ビットマップ印刷要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPrintFlashBitmap(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Cp"))
			{
				m_strPrintFlashBitmapCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintFlashBitmap.");
		}

		/// <summary>フラッシュメモリー内ビットマップ印刷要求命令を返却する。</summary>
		/// <remarks>The bitmap print request command is back in the flash memory.</remarks>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <param name="iBitmapNumber">返却する命令の値。(フラッシュメモリー上のビットマップ番号)</param>
		/// <param name="bLetterQuality">返却する命令の値。(印字品位指定)</param>
		/// <returns>印刷バッファに転送すべきフラッシュメモリー内ビットマップ印刷要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPrintFlashBitmap(int iStationIndex, int iBitmapNumber, bool bLetterQuality)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];

			if(m_strPrintFlashBitmapCommand.Equals("\u001Cp"))
			{
				ByteArray commandArray = new ByteArray();
				commandArray.Append(m_strPrintFlashBitmapCommand);
				commandArray.Append(iBitmapNumber);
				// 印字品位指示
				int iHeadType = m_objDeviceCapabilityStruct.GetHeadType(iStationIndex);
				byte wkQuality	= 0;
				if(iHeadType == 1) {
					wkQuality	= 1;
				}
				else {
					if(bLetterQuality) {
						wkQuality	= 0;
					}
					else {
						wkQuality	= 3;
					}
				}

				commandArray.Append(wkQuality);
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>フラッシュメモリー内ビットマップ印刷要求命令(カラー対応)を設定する。</summary>
		/// <remarks>The bitmap print request command is set up in the flash memory (the color support).</remarks>
		/// <param name="strNewCommand">フラッシュメモリー内ビットマップ印刷要求命令(カラー対応)</param>
		/// <exception cref="IllegalParameterException">フラッシュメモリー内ビットマップ印刷要求命令(カラー対応)として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandPrintFlashBitmapColor(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001D(L\u0006"))
			{
				m_strPrintFlashBitmapColorCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandPrintFlashBitmap.");
		}

		/// <summary>フラッシュメモリー内ビットマップ印刷要求命令(カラー対応)を返却する。</summary>
		/// <remarks>The bitmap print request command is back in the flash memory (the color support).</remarks>
		/// <param name="iStationIndex">返却する命令の値。プリンタの使用部位</param>
		/// <param name="byUpperKey">返却する命令の値。(フラッシュメモリー上のビットマップレコードの上位キーコード)</param>
		/// <param name="byLowerKey">返却する命令の値。(フラッシュメモリー上のビットマップレコードの下位キーコード)</param>
		/// <param name="bLetterQuality">返却する命令の値。(印字品位指定)</param>
		/// <returns>印刷バッファに転送すべきフラッシュメモリー内ビットマップ印刷要求命令(カラー対応)</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandPrintFlashBitmapColor( int iStationIndex, byte byUpperKey,byte byLowerKey, bool bLetterQuality)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			if((byUpperKey < 32) || (byUpperKey > 126) || (byLowerKey < 32) || (byLowerKey > 126))
			{
				return commandValue;
			}

			if(m_strPrintFlashBitmapColorCommand.Equals("\u001D(L\u0006"))
			{
				ByteArray commandArray = new ByteArray();
				// フラッシュメモリー内ビットマップ印刷要求命令(カラー対応)
				commandArray.Append(m_strPrintFlashBitmapColorCommand);
				commandArray.Append((byte)0);
				commandArray.Append("0E");
				commandArray.Append(byUpperKey);
				commandArray.Append(byLowerKey);
				// 印字品位指示
				int iHeadType = m_objDeviceCapabilityStruct.GetHeadType(iStationIndex);
				if(iHeadType == 1) {
					commandArray.Append((byte)2);
					commandArray.Append((byte)1);
				}
				else {
					if(bLetterQuality) {
						commandArray.Append((byte)1);
						commandArray.Append((byte)1);
					}
					else {
						commandArray.Append((byte)2);
						commandArray.Append((byte)2);
					}
				}
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>スリップクランプ時間要求命令を設定する。</summary>
		/// <remarks>The slip clamp hour requiring command is set.</remarks>
		/// <param name="strNewCommand">スリップクランプ時間要求命令</param>
		/// <exception cref="IllegalParameterException">スリップクランプ時間要求命令として不当な値が指定された場合。</exception>
		/// <since>1.9</since>
		public virtual void SetCommandSlipClampTime(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001Bf"))
			{
				m_strSlipClampTimeCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in setCommandSlipClampTime.");
		}

		/// <summary>スリップクランプ時間要求命令を返却する。</summary>
		/// <remarks>The slip clamp hour requiring command is back.</remarks>
		/// <param name="iClampTime">経過時間</param>
		/// <returns>印刷バッファに転送すべきスリップクランプ時間要求命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandSlipClampTime(int iClampTime)
		{
			// 返却値を初期化
			ByteArray commandValue = new ByteArray();
			
			if(m_strSlipClampTimeCommand.Equals("\u001Bf"))
			{
				commandValue.Append(m_strSlipClampTimeCommand);
				commandValue.Append(0);
				// 経過時間は100単位で指定し、最大値は64とする
				int nTime	= 0;
				if(iClampTime > 0 && iClampTime <= 6400)
				{
					nTime	= iClampTime / 100;
				}
				else if(iClampTime > 6400)
				{
					nTime	= 64;
				}
				commandValue.Append((byte)nTime);
			}
			return commandValue.GetBytes();
		}

		/// <summary>ラインヘッド指定命令を返却する。</summary>
		/// <remarks>Get line head appointment order.</remarks>
		/// <param name="iType">返却する命令の値。(数値)</param>
		/// <param name="iStationIndex">プリンタの使用部位</param>
		/// <returns>印刷バッファに転送すべきラインヘッド指定命令</returns>
		/// <since>1.9</since>
		public virtual byte[] GetCommandLineHead(int iType, int iStationIndex)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();

			if(m_strLineHeadCommand.Equals("\u001DT"))
			{
				byte wkLineHead	= 0;
				if(iType == 0) {
					wkLineHead	= 0;
				}
				else {
					wkLineHead	= 1;
				}
				commandArray.Append(m_strLineHeadCommand);
				commandArray.Append(wkLineHead);
				commandValue	= commandArray.GetBytes();
			}
			else if(m_strLineHeadCommand.Equals("\u001Bd\u0001")) {
				if(m_objDeviceCapabilityStruct.GetHeadType(iStationIndex) == 3) {
					commandArray.Append((new byte[]{ 27,74,0 }));
				}
				else
				{
					if(iType == 0)
					{
						return commandValue;
					}
					commandArray.Append(m_strLineHeadCommand);
				}
				commandValue	= commandArray.GetBytes();
			}
			return commandValue;
		}

		/// <summary>エスケープシーケンスを設定値の状態にリセットする命令を返却する。</summary>
		/// <remarks>The command to return parameters is returned to the escape sequence setting value.</remarks>
		/// <param name="objPrinterSetting">リセットするエスケープシーケンスの値の元になるプリンタ設定</param>
		/// <param name="bAppendAlignment">行揃え設定用の命令を出しているかどうか。</param>
		/// <param name="bAppendLeftMargin">左余白設定用の命令を出しているかどうか。</param>
		/// <returns>印刷バッファに転送すべきエスケープシーケンスを設定値の状態にリセットする命令</returns>
		/// <since>1.9</since>
		protected virtual byte[] ResetESCSequence(BasePrinterSetting objPrinterSetting, bool bAppendAlignment, bool bAppendLeftMargin)
		{
			ByteArray commandArray	= new ByteArray();

			int iStation				= objPrinterSetting.GetStation();
			int iFontIndex				= objPrinterSetting.GetFontIndex();
			commandArray.Append(GetCommandBold(iFontIndex, false, 0, 1, 1, iStation));
			commandArray.Append(GetCommandUnderline(iFontIndex, false, 0, 1, 1, iStation));
			commandArray.Append(GetCommandFontSize(iFontIndex, false, 0, 1, 1, iStation));
			commandArray.Append(GetCommandColor(1, iStation));
			commandArray.Append(GetCommandReverseVideo(false, iStation));

			// 行揃え命令の二重出しはしない
			if(!bAppendAlignment) {
				commandArray.Append(GetCommandAlignment(-1, iStation));
			}
			// 左余白命令の二重出しはしない
			if(!bAppendLeftMargin) {
				commandArray.Append(GetCommandLeftMargin(0, iStation));
			}

			byte[] returnByte = commandArray.GetBytes();

			return returnByte;
		}
		
		/// <summary>
		/// Sets the command to buzzer control.
		/// </summary>
		/// <param name='strNewCommand'>
		/// String new command.
		/// </param>
		public virtual void SetSoundMelodyCommand(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// 音色鳴動命令を初期化しておく
			m_strSoundMelodyCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001B(A\u0003\0a"))
			{
				m_strSoundMelodyCommand	= strNewCommand;
			}
		}
		
		/// <summary>
		/// Gets the command to buzzer control.
		/// </summary>
		/// <returns>
		/// Command
		/// </returns>
		/// <param name='iMelodyPattern'>
		/// Melody pattern.
		/// </param>
		/// <param name='iCounter'>
		/// Counter.
		/// </param>
		/// <param name='iInterval'>
		/// Interval.
		/// </param>
		public virtual byte[] GetSoundMelodyCommand(int iMelodyPattern,int iCounter,int iInterval)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();
			
			if(m_strSoundMelodyCommand.Equals("\u001B(A\u0003\0a"))
			{
				commandArray.Append(m_strSoundMelodyCommand);
				commandArray.Append((byte)iMelodyPattern);
				commandArray.Append((byte)iCounter);
			}
			commandValue	= commandArray.GetBytes();
			return commandValue;
		}

		/// <summary>
		/// Sets the command slip paper type.
		/// </summary>
		/// <param name='strNewCommand'>
		/// String new command.
		/// </param>
		public virtual void SetCommandSlipPaperType(string strNewCommand)
		{
			// strNewCommandにnullが設定された場合、""を設定する。
			if(strNewCommand == null)
			{
				strNewCommand = "";
			}

			// スリップ用紙要求命令を初期化しておく
			m_strSlipPaperTypeCommand = "";

			if(strNewCommand.Equals("") || strNewCommand.Equals("\u001DE"))
			{
				m_strSlipPaperTypeCommand	= strNewCommand;
				return;
			}
			throw new IllegalParameterException(-1, "Illegal value was set in SetCommandSlipPaperType.");
		}
		
		/// <summary>
		/// Gets the command to paper type control.
		/// </summary>
		/// <returns>
		/// Command
		/// </returns>
		/// <param name='iPaperType'>
		/// Paper type.
		/// </param>
		public virtual byte[] GetCommandSlipPaperType(int iPaperType)
		{
			// 返却値を初期化
			byte[] commandValue = new byte[0];
			ByteArray commandArray = new ByteArray();
			if(m_strSlipPaperTypeCommand.Equals("\u001DE"))
			{
				byte wkPaperType;
				int iType = iPaperType;
				if(iType == 1)
				{
					wkPaperType = 0x01;
				}
				else if(iType == 2)
				{
					wkPaperType = 0x00;
				}
				else
				{
					return commandValue;
				}
				commandArray.Append(m_strSlipPaperTypeCommand);
				commandArray.Append(wkPaperType);
			}
			commandValue = commandArray.GetBytes();
			return commandValue;
		}
	}
}
