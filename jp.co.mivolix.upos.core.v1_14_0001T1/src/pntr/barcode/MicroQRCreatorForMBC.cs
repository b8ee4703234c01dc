namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Class used for management MicroQR file creation of Microbench
	/// </summary>
	/// <remarks>
	/// <para>With MicroQRCreator, MicroQR symbol is created.</para>
	/// <para>It is a class to inherit creating of file from MircoQR creating class of microbench.</para>
	/// </remarks>
	public class MicroQRCreatorForMBC : QR1CreatorForMBC
	{
	/*
	 * Constructor
	 */

		// MicroQRCreator-> MicroQRCreatorForMBC
		/// <summary>
		/// Initialize a creating class of MicroQR file for microbench
		/// </summary>
		/// <remarks>
		/// <para>Initializes MicroQR file creating class of microbench and creates a class.</para>
		/// </remarks>
		public MicroQRCreatorForMBC()
		{
			// "MicroQR"
			m_byQRModel = 51;

			// Same minimum module width as MicroQRCreator, so both creators accept the same sizes.
			m_iMinModuleWidth = 3;
		}

	/*
	 * Body of a method
	 */

		// MicroQR specification limit is "quiet zone symbol edges (2 modules)"
		/// <summary>
		/// Protected method (refrection access)
		/// Based on print barcode character string, margin size is set.
		/// </summary>
		/// <remarks>
		/// <para>It sets margin size based on print barcode character string.</para>
		/// </remarks>
		/// <param name="abyBarCodeData">print barcode character string</param>
		protected override void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Same 2-module quiet zone as MicroQRCreator, so both produce identical margins.
			int	iNumOfModules = 2;

			// Set side and bottom margin size
			m_iLeftMargin	= m_iModuleWidth * iNumOfModules;
			m_iRightMargin	= m_iModuleWidth * iNumOfModules;
			m_iTopMargin	= m_iModuleWidth * iNumOfModules;
			m_iBottomMargin	= m_iModuleWidth * iNumOfModules;
		}

		/// <summary>
		/// Overridden method(The derived class side)
		/// Information for print setting is acquired and it sets.
		/// </summary>
		/// <param name="iaOptionalInfo">information for print setting</param>
		public override void SetOptionalInfo(object iaOptionalInfo)
		{
			// The base call must run first because it sets m_iErrorCorrection, which is then
			// clamped below.
			base.SetOptionalInfo(iaOptionalInfo);

			// There is no error correction H value in MicroQR
			if (m_iErrorCorrection == 3)
			{
				// When error correction H is specified, it replaced with Q.
				m_iErrorCorrection	= 2;
			}

			// Only level 3 is remapped, to 2; every other value from the base is kept as is.
			return;
		}
	}
}
