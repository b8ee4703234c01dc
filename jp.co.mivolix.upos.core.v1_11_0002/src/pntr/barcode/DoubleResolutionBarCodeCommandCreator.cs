namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	// *********************************************************************
	// 
	//  This is a barcode command creator for double resolution.
	// 
	// *********************************************************************
	public class DoubleResolutionBarCodeCommandCreator : BarCodeCommandCreator
	{
		public DoubleResolutionBarCodeCommandCreator(BarCodeNameStruct objClassStruct) : base(objClassStruct)
		{
			// Set after the base constructor runs, so this value replaces whatever resolution the
			// base sets.
			m_iResolution = 2;
		}
	}
}
