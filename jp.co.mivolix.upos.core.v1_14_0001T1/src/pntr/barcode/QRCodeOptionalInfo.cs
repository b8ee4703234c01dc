using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Holds the error correction level passed in through SetOptionalInfo.
	/// </summary>
	public class QRCodeOptionalInfo
	{
		//==========================================================
		// Local Parameter 
		//==========================================================
		protected int m_iErrorCorrection;                // The value set by QRCodeErrorCorrection

		/// <summary>
		/// Constructor of QRCodeOptionalInfo
		/// </summary>
		public QRCodeOptionalInfo()
		{
		}

		///<summary>
		/// Get the Error Correction value.
		/// </summary>
		/// <returns>Error Correction value</returns>
		public virtual int GetErrorCorrection()
		{
			return m_iErrorCorrection;
		}

		///<summary>
		/// Set the Error Correction value;
		/// </summary>
		/// <param name="iErrorCorrection"> the error correction value</param>
		public virtual void SetErrorCorrection(int iErrorCorrection)
		{
			m_iErrorCorrection = iErrorCorrection;
		}
	}
}
