using System;
using jp.co.mivolix.uposcommon;
// TM-U950 runs on core v1_12_0002's CommonPrinterService (see U950Service), whose start-up base this is.
using AbstractPrinterInitialization = jp.co.mivolix.upos.core.v1_12_0002.pntr.init.AbstractPrinterInitialization;

namespace jp.co.mivolix.upos.pntr.init
{
	// U950初期化クラス: the impact printer's receipt and journal as the TM-U210's, with the slip station and its
	// status bits as the TM-H5000II's and TM-H6000IV's.
	public class U950_Initialization : AbstractPrinterInitialization
	{
		// コンストラクタ
		public U950_Initialization()
		{
		}

		// プリンタ初期化情報内容初期化
		protected override void InitializeObject(int iPortType)
		{
			// 各種プロパティチェック
			m_abyGSISupportFunction = new byte[] {  0x01,		// ステータス自動返送
													0x02,		// ステータス返送(プリンタステータス要求)
													0x03 };		// 装着ステータス要求

			// ASBコマンド
			m_abyASBCommand = new byte[] { 0x1D, 0x61, 0xFF };

			m_abyDLEEOTSupportFunction = new byte[][] {
													new byte[] { },
													new byte[] {0x01},
													new byte[] {0x02},
													new byte[] {0x03},
													new byte[] {0x04} };

			m_iDeviceRecPaperSize = 0;			//	Receipt Paper Size (3inch)

			// スリップ関連
			m_iSlipFunction |= PrinterInitializeConst.PTR_FUNC_SLIP;						//	Slip
		}

		protected override void SetMemorySwitchSetting(int iSetting)
		{
			m_iDefaultMemSwitch = 0;
		}

		protected override void InitializeASBInformation()
		{
			// ASB情報初期化
			base.InitializeASBInformation();

			// 通常デバイスレベルＡＳＢ情報
			try
			{
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);				// Offline
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);				// Cover Open
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x00010000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x00040000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x00200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x00400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x0100);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x0400);
				m_PrinterStateCapStruct.SetASB_TOF(0x2000);			// Slip Correctly Set
				m_PrinterStateCapStruct.SetASB_BOF(0x4000);			// Slip Correctly Set
				m_PrinterStateCapStruct.SetASB_SelectSlip(0x01);		// Slip
				m_PrinterStateCapStruct.SetASB_PrintableSlip(0x02);	// Slip Station Printable
				m_PrinterStateCapStruct.SetASB_Ejection(0x40);
				m_PrinterStateCapStruct.SetASB_WaitInsertion(0x0200);
				m_PrinterStateCapStruct.SetASB_WaitRemoval(0x0800);
			}
			catch (IllegalParameterException) {}
		}
	}
}
