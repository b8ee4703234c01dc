using System;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <summary> QR2Creator class.
	/// </summary>
	public class QR2Creator:QR1Creator
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public QR2Creator()
			: base()
		{
			
			// Model '2' overrides the base default of '1' and is written into the model command.
			m_byQRModel = ((byte) '2');
			
			// Assigned in the constructor body because field initializers run before the base
			// constructor, so m_aiBit2 is already populated here.
			m_aiBit = m_aiBit2;
		}
		
		/// <summary>
		/// This table retains the maximum number of bits each QR code can manage.
		/// 
		/// This table is for Type 2. 
		/// </summary>
		private int[] m_aiBit2 = new int[]{152, 272, 440, 640, 864, 1088, 1248, 1552, 1856, 2192, 2592, 2960, 3424, 3688, 4184, 4712, 5176, 5768, 6360, 6888, 7456, 8048, 8752, 9392, 10208, 10960, 11744, 12248, 13048, 13880, 14744, 15640, 16568, 17528, 18448, 19472, 20528, 21616, 22496, 23648}
		/// <summary>
		/// One entry per version, 1 through 40, indexed from version 1.
		/// </summary>
		; // 40 version number		
	}
}
