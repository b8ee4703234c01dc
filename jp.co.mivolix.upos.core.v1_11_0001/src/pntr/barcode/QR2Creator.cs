namespace jp.co.mivolix.upos.core.v1_11_0001.pntr.barcode {
	using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
	/// <summary>
	/// Model 2 variant of the QR1Creator: the constructor swaps in the model byte and the
	/// per-version data-bit capacity table, inheriting everything else.
	/// </summary>
	public class QR2Creator : QR1Creator {

		// Number of data bits
		private int[] m_aiBit2 = {                // QR2
			152, 272, 440, 640, 864, 1088, 1248, 1552, 1856, 2192, 2592, 2960, 3424, 3688, 4184,
			4712, 5176, 5768, 6360, 6888, 7456, 8048, 8752, 9392, 10208, 10960, 11744, 12248,
			13048, 13880, 14744, 15640, 16568, 17528, 18448, 19472, 20528, 21616, 22496, 23648
		};

		/// <summary>
		/// Constructor
		/// </summary>
		public
		QR2Creator() : base() {
			// QR code type
			m_byQRModel = 50;
			// Number of data bits
			m_aiBit = m_aiBit2;
		}
	}

}
