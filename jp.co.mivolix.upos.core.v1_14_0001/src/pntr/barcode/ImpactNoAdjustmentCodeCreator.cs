using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// Barcode creation class (to Impact Printer) without adjustment
	/// </summary>
	//----------------------------------------------------------------------------
	public class ImpactNoAdjustmentCodeCreator : ImpactCodeCreator
	{
		//----------------------------------------------------------------------------
		/// <summary>
		/// constructor
		/// </summary>
		//----------------------------------------------------------------------------
		public ImpactNoAdjustmentCodeCreator()
		{
			//   set initial values
			m_iAdjustor = 0;			// Adjusment amount
		}
	}
}
