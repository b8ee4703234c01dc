namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary> Print barcode command creation process (impact printer offset).
	/// </summary>
	public class ImpactNoAdjustmentCodeCreator:ImpactCodeCreator
	{
		
		/// <summary> Standard constructor of ImpactNoAdjustmentCodeCreator </summary>
		public ImpactNoAdjustmentCodeCreator():base()
		{
			// Eliminates adjustment value
			m_iAdjustor = 0;
		}
	}
}
