/*
 * Keeps all parent behavior but leaves firmware analysis empty, so no feature is removed for low
 * firmware IDs.
 */
using jp.co.mivolix.pos.comm.v3_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos;

namespace jp.co.mivolix.upos.pntr.init
{
	// H5200初期化クラス
	public class H5200_Initialization : H5000II_Initialization
	{
		// コンストラクタ
		public H5200_Initialization() : base()
		{
		}

		protected override void AnalyzeFirmwareVersionByID()
		{
		}

	}
}
