namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <summary> QR2Creator class.
	/// </summary>
	public class QR2CreatorForMBC : QR1CreatorForMBC
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public QR2CreatorForMBC() : base()
		{
			
			// Only the model byte differs; sizing and command layout are inherited unchanged.
			m_byQRModel = ((byte) '2');
		}
	}
}
