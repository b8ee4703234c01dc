/*
 * Reuses the impact settings but resets the adjustor from 17 to 0.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class ImpactNoAdjustmentCodeCreator : ImpactCodeCreator
	{
		public ImpactNoAdjustmentCodeCreator()
		{
			m_iAdjustor = 0;
		}
	}
}
