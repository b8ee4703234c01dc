/*
 * Extends the parent's type-information check: bit 0x08 also enables the OCRB bit. Example: 0x0A
 * enables both reverse print and OCRB.
 */
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.pntr.init
{
	// J7500初期化クラス
	public class J7500_Initialization : J7000_Initialization
	{
		// コンストラクタ
		public J7500_Initialization() : base()
		{
		}

		protected override void CheckTypeInfoB(long lTypeInfo)
		{
			base.CheckTypeInfoB(lTypeInfo);

			if ((lTypeInfo & 0x08) != 0)
			{
				m_iOtherFunction |=		// Ｏ版ＯＣＲ/ＭＩＣＲ印字
					PrinterInitializeConst.PTR_FUNC_OCRB;
			}
		}
	}
}
