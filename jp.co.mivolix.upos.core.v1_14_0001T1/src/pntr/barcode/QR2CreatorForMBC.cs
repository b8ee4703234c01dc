/*
 * Reuses QR1CreatorForMBC as is, except for model byte '2', which CheckSize passes on as model 2
 * and GenerateCommand sends in the model command.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.barcode;



namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	public class QR2CreatorForMBC:QR1CreatorForMBC
	{
		//============================================================
		/// <summary>
		/// Constructor of QR2CreatorForMBC
		/// </summary>
		public QR2CreatorForMBC()
		{
			m_byQRModel = (byte)'2';
		}
	}
}
