using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.H6000VI.pntr
{
	/// <summary>
	/// The bar code command creator of the TM-H6000VI (named by its device XML): one-dimensional, GS1 DataBar,
	/// Aztec and DataMatrix symbols. Core v1_14_0001T1's creator makes all of these; the service gives this creator
	/// the print area, resolution and HRI size of page mode.
	/// </summary>
	public class BarCodeCommandCreator_GS1_AZ_DM : BarCodeCommandCreator
	{
		public BarCodeCommandCreator_GS1_AZ_DM(BarCodeNameStruct objClassStruct)
			: base(objClassStruct)
		{
		}
	}
}
