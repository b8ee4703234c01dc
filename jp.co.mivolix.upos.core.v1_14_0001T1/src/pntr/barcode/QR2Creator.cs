/*
 * Sets up the QR1Creator base for QR model 2. The constructor changes the model byte to '2' and
 * replaces the inherited m_aiBit lookup table with the 40-entry table held in this class.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	public class QR2Creator : QR1Creator
	{
		//============================================================
        // private parameter
		//============================================================
		private int[] m_aiBit2 = new int[]{
							152, 272, 440, 640, 864,
							1088, 1248, 1552, 1856, 2192,
							2592, 2960, 3424, 3688, 4184,
							4712, 5176, 5768, 6360, 6888,
							7456, 8048, 8752, 9392, 10208,
							10960, 11744, 12248, 13048, 13880,
							14744, 15640, 16568, 17528, 18448,
							19472, 20528, 21616, 22496, 23648
		};	// QR-2

		//============================================================
		/// <summary>
		/// Constructor of QR2Creator
		/// </summary>
		public QR2Creator()
		{
			m_byQRModel = (byte)('2');
			// m_aiBit now refers to this instance's own array rather than a copy, so a change made
			// through either field is seen through both.
			m_aiBit = m_aiBit2;
		}
	}
}
