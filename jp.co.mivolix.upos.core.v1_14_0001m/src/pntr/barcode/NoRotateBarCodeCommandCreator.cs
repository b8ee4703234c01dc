/*
 * Reuses the base barcode command creator; the constructor passes the name struct to the base and
 * sets m_iCapRotateMode to 4.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class NoRotateBarCodeCommandCreator:BarCodeCommandCreator
	{
		public NoRotateBarCodeCommandCreator(BarCodeNameStruct objClassStruct)
			: base(objClassStruct)
		{
			m_iCapRotateMode = 4;
		}
	}
}
