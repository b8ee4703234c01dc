/*
 * Inherits the parent's type-information bits (0x02 reverse print, 0x08 OCRB). It also replaces
 * realtime-status entry 8 with {0x07, 0x02} and raises the cartridge count from 1 to 2.
 */
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.pntr.init
{
	// J7600初期化クラス
	public class J7600_Initialization : J7500_Initialization
	{
		// コンストラクタ
		public J7600_Initialization() : base()
		{
		}

		// プリンタ初期化情報内容初期化
		protected override void InitializeObject(int iPortType)
		{
			// 基本機能セット
			base.InitializeObject(iPortType);

			// 各種プロパティチェック
			// リアルタイムステータス
			m_abyDLEEOTSupportFunction[8] = new byte[] { 0x07, 0x02 };		// インク供給時間参照
		}

		protected override void InitializeASBInformation()
		{
			// J7600デバイスレベルＡＳＢ情報
			base.InitializeASBInformation();
			m_PrinterStateCapStruct.SetCartridgeNumber(2);
		}

	}
}
