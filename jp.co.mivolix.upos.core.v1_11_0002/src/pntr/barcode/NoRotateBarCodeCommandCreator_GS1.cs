/*
 * Narrows the GS1 creator's rotation capability to 180 degrees, so quarter turns requested with
 * rotate commands throw.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	public class NoRotateBarCodeCommandCreator_GS1 : BarCodeCommandCreator_GS1
	{
		public NoRotateBarCodeCommandCreator_GS1(BarCodeNameStruct objClassStruct) : base(objClassStruct)
		{
			m_iCapRotateMode = CAP_ROTATE_180;
		}
	}
}
