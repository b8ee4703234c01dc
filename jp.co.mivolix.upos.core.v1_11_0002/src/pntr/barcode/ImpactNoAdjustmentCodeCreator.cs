/*
 * Sets up an ImpactCodeCreator whose constructor sets m_iAdjustor to zero after the base
 * constructor runs.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	public class ImpactNoAdjustmentCodeCreator : ImpactCodeCreator
	{
		/// <summary>
		/// インスタンスの初期化
		/// </summary>
		public ImpactNoAdjustmentCodeCreator() : base()
		{
			m_iAdjustor = 0;
		}

	}

}
