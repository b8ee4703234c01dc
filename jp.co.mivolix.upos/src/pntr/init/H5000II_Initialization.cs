// The unversioned core's printer start-up base is not in yet (see README): core v1_14_0001T1's.
using AbstractPrinterInitialization = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.AbstractPrinterInitialization;
using System;
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.pntr.init
{
	// H5000II初期化クラス
	public class H5000II_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// Tri-state power-reporting request. PTR_SET_TRUE or PTR_SET_FALSE means the device still
		/// has to be switched ON or OFF. PTR_SET_NOT_SETTING (-1) means nothing is left to send.
		/// InitializeObject picks the target from the port type, AnalyzePrinterFunction clears it
		/// when the device already matches, and UpdateFactorySetting clears it after writing.
		/// </summary>
		protected int m_iSetPowerReporting = -1;							// -1:Power Reporting自動設定不要、0:OFF自動設定必要、1:ON自動設定必要

		// コンストラクタ
		public H5000II_Initialization()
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

			// 各種プロパティチェック
			m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
													0x02,		// ステータス返送(プリンタステータス要求)
													0x03,		// 装着ステータス要求
													0x45,		// 装着ステータスの自動返送
													0x71 };		// 消電通知自動設定対応コマンド要求

			m_abyDLEEOTSupportFunction = new byte[][] {
													new byte[] {0x01},				// リアルタイムステータス対応(プリンタステータス)(プロパティ用)
													new byte[] {0x03},				// リアルタイムステータス対応(排紙ステータス)(プロパティ用)
													new byte[] {0x04},				// リアルタイムステータス対応(装着ステータス)(プロパティ用)
													new byte[] {0x05},				// リアルタイムステータス対応(ロールペーパー取り付け状態)(プロパティ用)
													new byte[] {0x08, 0x01} };		// リアルタイムステータス対応(インクエンド検知)(プロパティ用)

			// 初期化コマンド
			m_abySettingCommand = new byte[][] {
													new byte[] {0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x20},		// ESC c 3 n1n2, ESC c 4 n		USライセンス
													new byte[] {0x1B, 0x63, 0x31, 0x02, 0x1D, 0x50, 0xb4, 0xb4},		// ESC c 1
													new byte[] {0x1B, 0x63, 0x31, 0x04, 0x1D, 0x50, 0x4b, 0x48} };	// ESC c 1

			m_iDeviceRecPaperSize = 0;			//	Receipt Paper Size (3inch)

			// スリップ関連
			m_iSlipFunction |= PrinterInitializeConst.PTR_FUNC_SLIP;						//	Slip
			
			// Port types 1, 3 and 5 get the offline-response bytes ending in 0x00 and lose the
			// offline-response and buffer-clear capability bits. Every other port type keeps both
			// bits and gets the variant ending in 0x01.
			switch(iPortType)
			{
				case 1:
				case 3:
				case 5:
					m_abyOfflineResponseSetting = new byte[] {	0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00 };
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_OFFLINE_RESPONSE;
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_CLEAR_BUFFER;
					break;
				default:
					m_abyOfflineResponseSetting = new byte[] {	0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01,
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01 };
					break;
			}

			// Port types 2, 3 and 5 gain the power-off bit and ask for power reporting OFF; all
			// others ask for ON. Example: port type 3 ends with offline-response and buffer-clear
			// cleared, power-off set and m_iSetPowerReporting = PTR_SET_FALSE. Port type 0 keeps
			// every bit set above and gets PTR_SET_TRUE.
			switch(iPortType)
			{
					case 2:
					case 5:
					case 3:
					m_iOtherFunction |= PrinterInitializeConst.PTR_FUNC_POWEROFF;
					m_iSetPowerReporting = PrinterInitializeConst.PTR_SET_FALSE;

					break;
				default:
					m_iSetPowerReporting = PrinterInitializeConst.PTR_SET_TRUE;
					break;
			}
		}

		/// <summary>
		/// The requested setting is ignored: m_iDefaultMemSwitch is always forced to 0.
		/// </summary>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = 0;
		}

		/// <summary>
		/// Runs the base check first, then replaces the status-function list that InitializeObject
		/// set. A true flag inserts codes 0x41 to 0x44 between 0x03 and 0x45; a false flag restores
		/// the same five codes InitializeObject used.
		/// </summary>
		public override void CheckDetailInformation(bool bFlag)
		{
			base.CheckDetailInformation(bFlag);

			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
														0x02,		// ステータス返送(プリンタステータス要求)
														0x03,		// 装着ステータス要求
														0x41,		// ユーザ設定フォントの自動返送
														0x42,		// ユーザ設定フォント有無の自動返送
														0x43,		// 漢字フォント有無の自動返送
														0x44,		// 文字装飾フォントの自動返送
														0x45,		// 装着ステータスの自動返送
														0x71 };		// 消電通知自動設定対応コマンド要求
			}
			else
			{
				m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
														0x02,		// ステータス返送(プリンタステータス要求)
														0x03,		// 装着ステータス要求
														0x45,		// 装着ステータスの自動返送
														0x71 };		// 消電通知自動設定対応コマンド要求
			}
		}

		/// <summary>
		/// Firmware IDs below 68 lose the process-ID, realtime-status-8, offline-response and
		/// buffer-clear bits and get an empty offline-response command. Their power reporting
		/// becomes -1, which makes CheckPrinterFuncResType skip code 0x71 and UpdateFactorySetting
		/// return early. Example: ID 67 on port type 0 also drops the power-on bit, while ID 68
		/// keeps everything.
		/// </summary>
		protected override void AnalyzeFirmwareVersionByID()
		{
			if (m_iFirmID < 68)
			{
				m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_PROCESSID;					// プロセスIDコマンド（ESC c 3 n1 n2：日本語コードは持たない）対応
				m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_DLE_DC4_8;					// リアルタイムステータス 8対応
				m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_OFFLINE_RESPONSE;			// オフラインレスポンス
				m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_CLEAR_BUFFER;				// プリンタバッファクリア

				m_abyOfflineResponseSetting = new byte[] {};
				m_iSetPowerReporting = -1;
				if (m_iPortType == 0)
				{
					m_iOtherFunction &= ~PrinterInitializeConst.PTR_FUNC_POWERON;					// Power On ASB通知対応
				}
			}
		}

		/// <summary>
		/// Code 0x71 expects a 5F-headed reply only while a power-reporting change is still
		/// pending; once it is PTR_SET_NOT_SETTING no reply is awaited. Every other code is decided
		/// by the base class.
		/// </summary>
		protected override int CheckPrinterFuncResType(int iFunctionType)
		{
			int iRet = PrinterResponseConst.PTR_INPUT_RES_NO_REQUIRE;

			// ASB通知に「Power Reporting」情報を取り込むことになった
			if (iFunctionType == 0x71)
			{
				if (m_iSetPowerReporting != PrinterInitializeConst.PTR_SET_NOT_SETTING)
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

		protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try
			{

				// Byte 1 of the 0x71 reply is compared with 0x31 (ON); when the device already
				// holds the requested state, the pending request is dropped. Example: target
				// PTR_SET_TRUE with abyData[1] = 0x31 becomes PTR_SET_NOT_SETTING. Target
				// PTR_SET_TRUE with 0x30 stays pending, so UpdateFactorySetting writes it.
				if (iFunctionType == 0x71)
				{
					// データチェック
					if (abyData[1] != 0x31)			//	OFF
					{
						// 自動設定要求済み確認
						if (m_iSetPowerReporting == PrinterInitializeConst.PTR_SET_FALSE)
						{
							// 自動設定要求済み→要求不要
							m_iSetPowerReporting = PrinterInitializeConst.PTR_SET_NOT_SETTING;
						}
					}
					else							//	ON
					{
						// 自動設定要求済み確認
						if (m_iSetPowerReporting == PrinterInitializeConst.PTR_SET_TRUE)
						{
							// 自動設定要求済み→要求不要
							m_iSetPowerReporting = PrinterInitializeConst.PTR_SET_NOT_SETTING;
						}
					}
				}
				else
				{
					// その他機能応答解析
					base.AnalyzePrinterFunction(iFunctionType, abyData);
				}
			}
			catch(PosControlException posE)
			{
				// PosControlException passes through unchanged. Only other failures, such as a
				// reply shorter than two bytes, are wrapped as "No response from the device."
				throw posE;
			}
			catch(Exception e)
			{
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}

		protected override void UpdateFactorySetting()
		{
			if (m_iSetPowerReporting == PrinterInitializeConst.PTR_SET_NOT_SETTING)
			{
				return;
			}

			// The three byte blocks are sent as one buffer in the order built here. The device ID
			// is cast to byte, so only its low 8 bits are used.
			byte[] abyCICommand = {	0x1C, 0x7C, 0x7F, (byte)m_iDeviceID, 0x01, 0xFE, 0x80, 0x00, 0x00 };

			byte[] abyFactorySetting = {	0x1D, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42 };
			byte[] abyCoverCommand = {	0x1C, 0x7C, 0x7F, (byte)m_iDeviceID, 0x02, 0xFD, 0x01, 0x00, 0x00 };

			// The setting block ends in 0x42 for an ON request and is changed to 0x40 for an OFF
			// request.
			if (m_iSetPowerReporting == PrinterInitializeConst.PTR_SET_FALSE)
			{
				abyFactorySetting[abyFactorySetting.Length - 1] = 0x40;
			}

			// The write and WaitDeviceReset run under m_lockResponse, the lock the other
			// request/response exchanges in these classes also hold, so no other exchange runs
			// between them.
			lock (m_lockResponse)
			{
				System.IO.MemoryStream tempStream = new System.IO.MemoryStream();

				try
				{
					tempStream.Write(abyCICommand, 0, abyCICommand.Length);
					tempStream.Write(abyFactorySetting, 0, abyFactorySetting.Length);
					tempStream.Write(abyCoverCommand, 0, abyCoverCommand.Length);
				}
				catch(System.IO.IOException){}

				m_lOfflineTime = 0;
				m_bWaitingOnline = true;
				OutputData(tempStream.ToArray(), true);
				WaitDeviceReset();
			}

			// Clearing the request afterwards means the write happens at most once until
			// InitializeObject sets a new target.
			m_iSetPowerReporting = PrinterInitializeConst.PTR_SET_NOT_SETTING;
		}

		protected override void InitializeASBInformation()
		{
			// ASB情報初期化
			base.InitializeASBInformation();
			
			// 通常デバイスレベルＡＳＢ情報
			try 
			{
				// Overwrites device-level status masks after the base defaults. If a setter throws
				// IllegalParameterException, the remaining setters are skipped and initialization
				// carries on.
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);				// Offline
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);	// Cover Open
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x00080000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x0200);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x0800);
				m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x4000);
				m_PrinterStateCapStruct.SetASB_TOF(0x2000);			// Slip Correctly Set
				m_PrinterStateCapStruct.SetASB_BOF(0x4000);			// Slip Correctly Set

			    m_PrinterStateCapStruct.SetASB_SelectSlip(0x01);		// Slip
				m_PrinterStateCapStruct.SetASB_PrintableSlip(0x02);	// Slip Station Printable
			}
			catch (IllegalParameterException) {}
		}
	}
}
