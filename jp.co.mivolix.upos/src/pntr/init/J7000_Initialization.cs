/*
 * Sets up a printer model's initialization data: capability bits, status and realtime-status
 * request tables, memory switches, offline-response and setting commands, and status masks. It
 * also overrides the base steps that read or write receipt paper width and decode function-type
 * reply 0x70. The reply's B information is packed into m_lTypeInfoB and turned into extra
 * capability bits by CheckTypeInfoB, which subclasses extend. Paper width flows from
 * CheckUserSetting (device value) and DecidePrinterSetting (requested value) into
 * CreateOtherUserSettingCommand, which emits a command only when the two differ.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.pos.comm.v3_0001;
// The unversioned core's printer start-up base is not in yet (see README): core v1_14_0001T1's.
using AbstractPrinterInitialization = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.AbstractPrinterInitialization;

namespace jp.co.mivolix.upos.pntr.init
{
	// J7000初期化クラス
	public class J7000_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// Int32.MinValue marks that the 0x70 reply has not been parsed yet.
		/// CheckPrinterFuncResType keeps asking for it until AnalyzePrinterFunction replaces it.
		/// </summary>
		protected long m_lTypeInfoB = Int32.MinValue;							// ESC c 9のB情報

		// コンストラクタ
		public J7000_Initialization()
		{
		}

		// プリンタ初期化情報内容初期化
		protected override void InitializeObject(int iPortType)
		{
			// 基本機能セット
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_PROCESSID;					// プロセスIDコマンド（ESC c 3 n1 n2：日本語コードは持たない）対応
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_DLE_DC4_1;					// リアルタイムステータス 1対応
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_DLE_DC4_8;					// リアルタイムステータス 8対応
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_OFFLINE_RESPONSE;			// オフラインレスポンス
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_CLEAR_BUFFER;				// プリンタバッファクリア
			m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_POWERON;					// Power On ASB通知対応

			// 各種プロパティ情報
			m_iSlipFunction |= PrinterInitializeConst.PTR_FUNC_SLIP;						//	Slip
			// 0 means the width is not yet known, which is the condition that lets
			// CheckUserSetting query the device.
			m_iDeviceRecPaperSize = 0;			//	Receipt Paper Size (3inch)

			// 各種プロパティチェック
			// ASBコマンド
			m_abyASBCommand = new byte[] {
												0x1D, 0x28,				// FunctionCode
												0x42,					// StatusCode
												0x05, 0x00,				// Length
												0x61,					// typeA
												0x31,					// Drawer 1
												0x2C,					// ,
												0x33,					// Drawer 3
												0x2D,					// ,
												0x1D, 0x61,				// GS a
												0xFF };					// ASB Request

			// ASBコマンド(インク)
			m_abyInkASBCommand = new byte[] {
												0x1D, 0x6A,				// インク状態転送(GS  j)
												0xFF};					// ASB Request

			// 装着ステータス要求
			m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
													0x03,		// ステータス返送(プリンタステータス要求)
													0x21,		// 装着ステータス要求
												 	0x70 };		// Settingステータス要求

			// リアルタイムステータス
			m_abyDLEEOTSupportFunction = new byte[][] {
													new byte[] { 0x00, 0x01 },		// リアルタイムステータス対応(プリンタステータス)(プロパティ用)
													new byte[] { 0x01 },			// リアルタイムステータス対応(オフラインステータス)(プロパティ用)
													new byte[] { 0x02 },			// リアルタイムステータス対応(エラーステータス)(プロパティ用)
													new byte[] { 0x03 },			// リアルタイムステータス対応(排紙ステータス)(プロパティ用)
													new byte[] { 0x04 },			// リアルタイムステータス対応(装着ステータス)(プロパティ用)
													new byte[] { 0x05 },			// リアルタイムステータス対応(ロールペーパー取り付け状態)(プロパティ用)
													new byte[] { 0x07, 0x01 },		// リアルタイムステータス対応(給紙ボタン)(プロパティ用)
													new byte[] { },					// リアルタイムステータス対応(印字要求/印字実行障害)(プロパティ用)
													new byte[] { 0x08, 0x01 }};		// リアルタイムステータス対応(インクエンド検知)(プロパティ用)

			// MemorySwitch取得
			m_abyGetMemSWCommand = new byte []{
													0x1D, 0x28,				// Function Code
													0x45,					// Motion Code
													0x02, 0x00,				// pL pH
													0x04, 0x00};			// a, n

			m_abyMemSWSupportNo = new byte[] {					// MemorySwitch対応
													0x1,				// [1-1] Paper Saving Mode
													0x2,				// [1-2] Award Blinking
													0x8					// [1-8] Manual Feed
				};
			// Memory switch entries hold ASCII '0' or '1'. Row 0 position 7 starts as '1' and is
			// set back to '0' below for port types 2, 3 and 5; row 0 position 5 is '1' only on
			// port type 1.
			m_abyMemorySwitch[0][7] = 0x31;											// マニュアル給紙
			m_abyMemorySwitch[7][0] = 0x30;											// アウォードブリンキング[1-7]=character"0"  
			if (iPortType == 1)
			{
				m_abyMemorySwitch[0][5] = 0x31;											// ペーパーセービング[1-5]=character"1"
			}
			else
			{
				m_abyMemorySwitch[0][5] = 0x30;											// ペーパーセービング[1-5]=character"0"
			}
			m_abyMemorySwitch[0][4] = 0x30;											// アウォードブリンキング[1-4]=character"0"  
			m_abyMemorySwitch[0][3] = 0x30;											// アウォードブリンキング[1-3]=character"0"  

			// Key Code Command 取得
			m_abyGetKeyCodeCommand = new byte[]{
													0x1D, 0x28,				// Function Code
													0x4C,					// Motion Code
													0x04, 0x00,				// pL pH
													0x30,					// m
													0x40, 0x4B, 0x43 };		// fn, a, n

			// 初期化コマンド
			m_abySettingCommand = new byte [][]	{
												new byte[] {0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x00},
												new byte[] {0x1B, 0x63, 0x31, 0x02, 0x1D, 0x50, 0xb4, 0xb4 },
												new byte[] {0x1B, 0x63, 0x31, 0x04, 0x1D, 0x50, 0xb4, 0xb4 } };

			// オフラインステータス返送コマンド + オフラインステータス返送コマンド
			switch(iPortType)
			{
					// Port types 1, 3 and 5 use the variant whose first three blocks end in 0x00
					// and lose the offline-response and buffer-clear bits. Other types use the
					// 0x01 variant, and both end with the same fourth block.
					case 1:
					case 3:
					case 5:
					m_abyOfflineResponseSetting = new byte[] {		0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
																			0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
																			0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00,
																			0x1D, 0x28, 0x4A, 0x02, 0x00, 0x50, 0x01};
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_OFFLINE_RESPONSE;
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_CLEAR_BUFFER;
					break;
				default:
					m_abyOfflineResponseSetting = new byte[] {	0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01 ,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x50, 0x01};
					break;
 			}

			switch(iPortType)
			{
					// These port types also lose the power-on bit and have manual feed switched to
					// '0'.
					case 2:
					case 5:
					case 3:
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_POWERON;
					m_abyMemorySwitch[0][7] = 0x30;
					break;
				default:
					break;
			}

		}

		// guidがnullのとき、呼ばれる。
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			// Stores the setting as given; CreateMemorySwitchCommand treats value 1 as a request
			// for the fixed default switch pattern.
			m_iDefaultMemSwitch = iSetting;
		}

		public override void CheckDetailInformation(bool bFlag)
		{
			// The base runs first so the list chosen here wins. A true flag adds 0x41 to 0x44
			// before 0x70.
			base.CheckDetailInformation(bFlag);

			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
														0x03,		// ステータス返送(プリンタステータス要求)
														0x21,		// 装着ステータス要求
														0x41,		// ユーザ設定フォントの自動返送
														0x42,		// ユーザ設定フォント有無の自動返送
														0x43,		// 漢字フォント有無の自動返送
														0x44,		// 文字装飾フォントの自動返送
												 		0x70 };		// Settingステータス要求
			}
			else
			{
				m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
														0x03,		// ステータス返送(プリンタステータス要求)
														0x21,		// 装着ステータス要求
												 		0x70 };		// Settingステータス要求
			}
		}

		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();

			// Only when the slip functions include MICR or reverse print does this create the
			// extended status command and set the matching mask. Otherwise m_abyExtASBCommand is
			// left as the base made it.
			if (((m_iSlipFunction & PrinterInitializeConst.PTR_FUNC_MICR) == PrinterInitializeConst.PTR_FUNC_MICR) ||
				((m_iSlipFunction & PrinterInitializeConst.PTR_FUNC_REVERSEPRINT) == PrinterInitializeConst.PTR_FUNC_REVERSEPRINT))
			{
				// EXT ASBコマンド
				m_abyExtASBCommand = new byte[] {
													0x1C, 0x28,				// FunctionCode
													0x65,					// StatusCode
													0x02, 0x00,				// Length
													0x33,					// typeA
													0xFF };					// ASB Request

				try
				{
					if ((m_iSlipFunction & PrinterInitializeConst.PTR_FUNC_MICR) == 
							PrinterInitializeConst.PTR_FUNC_MICR)
					{
						m_PrinterStateCapStruct.SetExtASB_SelectMICR(0x01000000);
					}

					if ((m_iSlipFunction & PrinterInitializeConst.PTR_FUNC_REVERSEPRINT) == 
							PrinterInitializeConst.PTR_FUNC_REVERSEPRINT)
					{
						m_PrinterStateCapStruct.SetExtASB_SelectReverse(0x20000000);
					}
				}
				catch (IllegalParameterException) {}
			}
		}

		protected override void CheckUserSetting()
		{
			byte[] abyGetUserParam = new byte[]
					{
						0x1D, 0x28, 0x45, 0x02, 0x00,
						0x06, 0x03 };			// Get User Parameter

			// 用紙幅
			if (m_iDeviceRecPaperSize == 0)
			{
				// The wait mode is set before sending so the 37-headed reply is captured, all
				// under m_lockResponse.
				lock(m_lockResponse)
				{
					SetWaitResponceMode(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD);
					OutputData(abyGetUserParam, true);
					WaitResponse(PrinterResponseConst.PTR_INPUT_RES_37H_HEAD, m_lTimeout);
					// Byte 4 holds the width code, so a reply shorter than 5 bytes fails
					// initialization.
					if (m_abyResponseData == null || m_abyResponseData.Length < 5)
					{
						ResetWaitResponceMode();
						throw new PosControlException("PrinterUserMemory Receive", ErrorCode.Failure, 0);
					}

					// Sizes are stored as millimetres times 100, as the case comments show: 0x32
					// gives 5800 (58 mm). Both 0x33 and 0x35 give 7600, and so does any unlisted
					// code.
					switch (m_abyResponseData[4])
					{
						case 0x32:
							m_iDeviceRecPaperSize = 5800;
							// 58mm
							break;
						case 0x33:
							m_iDeviceRecPaperSize = 7600;
							// 80mm(78mm)
							break;
						case 0x34:
							m_iDeviceRecPaperSize = 7000;
							// 70mm
							break;
						case 0x35:
							m_iDeviceRecPaperSize = 7600;
							// 78mm(76mm)
							break;
						case 0x36:
							m_iDeviceRecPaperSize = 8200;
							// 82mm
							break;
						default:
							// 設定なしはデフォルト値78mmとする
							m_iDeviceRecPaperSize = 7600;
							break;
					}
				}
			}
		}

		// ファクトリーデフォルティング
		protected override void UpdateFactorySetting()
		{
			// プリンタは設定をＯＦＦにしない。
		}

		protected override byte[] CreateMemorySwitchCommand()
		{
			// With value 1, rows 0, 1 and 7 are replaced by fixed ASCII patterns before the base
			// builds the command. Any other value uses the rows as InitializeObject left them.
			if (m_iDefaultMemSwitch == 1)
			{
				// 印字幅以外はCreatorからの変更不可。
				m_abyMemorySwitch[0] = new byte[] {(byte)'2', (byte)'2', (byte)'2', (byte)'0', (byte)'0', (byte)'0', (byte)'2', (byte)'0'};
				m_abyMemorySwitch[1] = new byte[] {(byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'1', (byte)'2'};
				m_abyMemorySwitch[7] = new byte[] {(byte)'0', (byte)'0', (byte)'0', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2'};
			}

			byte[] abyCommands = base.CreateMemorySwitchCommand();
			// A default request that still yields no bytes cannot be applied and is reported as
			// unsupported.
			if(m_iDefaultMemSwitch  == 1 && abyCommands.Length == 0)
			{
				throw new PosControlException("The setting is not supported.", Microsoft.PointOfService.ErrorCode.Failure, 0);
			}

			return abyCommands;
		}

		protected override byte[] CreateOtherUserSettingCommand()
		{
			System.IO.MemoryStream tempStream = new System.IO.MemoryStream();

			// Nothing is sent when the device already has the requested width or no width was
			// requested.
			if ((m_iDeviceRecPaperSize == m_iReceiptPaperSize) 	||
				(m_iReceiptPaperSize == PrinterInitializeConst.PTR_SET_NOT_SETTING))
			{
				return tempStream.ToArray();
			}

			byte[] abyPageMode =
				{ 	0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x03, 0x00, 0x00 };

			// Example: device 7600 and requested 5800 set byte 7 to 0x02 and produce a nine-byte
			// command. A size outside the four cases, such as 6000, produces an empty array.
			switch(m_iReceiptPaperSize)
			{
				case 5800:
					abyPageMode[7] = 0x02;
					break;
				case 7000:
					abyPageMode[7] = 0x04;
					break;
				case 7600:
					abyPageMode[7] = 0x05;
					break;
				case 8200:
					abyPageMode[7] = 0x06;
					break;
				default:
					return tempStream.ToArray();
			}
			try
			{
				tempStream.Write(abyPageMode, 0, abyPageMode.Length);
			}
			catch (System.IO.IOException) {}

			return tempStream.ToArray();
		}

		// 未設定項目をデフォルトに
		protected override void DecidePrinterSetting()
		{
			// A requested size replaces the device value; PTR_SET_NOT_SETTING keeps what
			// CheckUserSetting read.
			if (m_iReceiptPaperSize != PrinterInitializeConst.PTR_SET_NOT_SETTING)
			{
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
		}

		protected override void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			// Type 0 is handled only for option 1, where bit 3 sets or clears ASB bit 0x40; other
			// type 0 options leave the ASB untouched and do not reach the base. Type 4 maps status
			// bit 0x08 to ASB 0x0100 and bit 0x40 to 0x0400, the receipt near-end and end masks
			// set in InitializeASBInformation. Example: bData 0x48 sets both, and 0x08 sets 0x0100
			// and clears 0x0400.
			switch(iFunctionType)
			{
				case 0:
					// NVRDL有無：オプション検知(Bit3)
					if (iOptionCommand == 1)
					{
						if ((bData & 0x08) != 0)
						{
							// NVRDL有
							m_iASB |= 0x40;
						}
						else
						{
							// NVRDL無
							m_iASB &= ~0x40;
						}
						return;
					}
					break;

				case 4:
					// リアルタイムステータス(レシートのみ)
					// プリンタNearEnd
					if ((bData & 0x08) != 0)
					{
						m_iASB |= 0x0100;
					}
					else
					{
						m_iASB &= ~0x0100;
					}

					// プリンタでの用紙印刷
					if ((bData & 0x40) != 0)
					{
						m_iASB |= 0x0400;
					}
					else
					{
						m_iASB &= ~0x0400;
					}
					return;

				default:
					base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					break;
			}
		}

		protected override void InitializeASBInformation()
		{
			// The base call is inside the try, so an IllegalParameterException from the base also
			// stops the remaining setters. The cartridge count of 1 is raised by some subclasses
			// after this runs.
			try 
			{
				// J7000デバイスレベルＡＳＢ情報
				base.InitializeASBInformation();

				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);					// OFFLine
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);	// Cover Open
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_FeedButton(0x00020000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x0100);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x0400);
				m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x4000);
				m_PrinterStateCapStruct.SetASB_TOF(0x2000);			// Slip Correctly Set
				m_PrinterStateCapStruct.SetASB_BOF(0x4000);			// Slip Correctly Set

				m_PrinterStateCapStruct.SetASB_SelectSlip(0x01);		// Slip
				m_PrinterStateCapStruct.SetASB_PrintableSlip(0x02);	// Slip Station Printable
				m_PrinterStateCapStruct.SetASB_Ejection(0x40);
				m_PrinterStateCapStruct.SetASB_WaitInsertion(0x0200);
				m_PrinterStateCapStruct.SetASB_WaitRemoval(0x0800);
				m_PrinterStateCapStruct.SetCartridgeNumber(1);

			}
			catch (IllegalParameterException) {}
		}

		protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try
			{
				if (iFunctionType == 0x70)
				{
					// 機能情報Bで判定します
					m_lTypeInfoB = 0;
					// Bytes 1 to Length-2 are packed little-endian, skipping the first and last
					// byte. Example: {h, 0x02, 0x00, t} runs j = 1 and 2, giving m_lTypeInfoB = 2,
					// which enables reverse print.
					for (int j = 1; j < abyData.Length-1; j++)
					{
						long lByte = (abyData[j] & 0xff) << (8 * (j-1));
						m_lTypeInfoB |= lByte;
					}

					CheckTypeInfoB(m_lTypeInfoB);
				}
				else
				{
					// その他機能応答解析
					base.AnalyzePrinterFunction(iFunctionType, abyData);
				}
			}
			catch(Exception e)
			{
				// Every exception, including a PosControlException from the base, is rewrapped
				// with this message.
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}

		/// <summary>
		/// Bit 0x02 adds reverse print to the slip functions; overrides call this first and then
		/// test further bits.
		/// </summary>
		protected virtual void CheckTypeInfoB(long lTypeInfo)
		{
			if ((lTypeInfo & 0x02) != 0)
			{
				m_iSlipFunction |=		// Ｉ版スリップ印字
						PrinterInitializeConst.PTR_FUNC_REVERSEPRINT;
			}
		}

		protected override int CheckPrinterFuncResType(int iFunctionType)
		{
			int iRet = PrinterResponseConst.PTR_INPUT_RES_NO_REQUIRE;

			// Code 0x70 expects a 5F-headed reply only while m_lTypeInfoB still holds its
			// sentinel.
			if (iFunctionType == 0x70)
			{
				if (m_lTypeInfoB == Int32.MinValue)
				{
					iRet = PrinterResponseConst.PTR_INPUT_RES_5FH_HEAD;
				}
			}
			else
			{
				iRet = base.CheckPrinterFuncResType(iFunctionType);
			}

			return iRet;
		}
	}
}
