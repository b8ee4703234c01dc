using jp.co.mivolix.uposcommon.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <summary> QRCodeOptionalInfo class.
	/// </summary>
	public class QRCodeOptionalInfo
	{
		/// <summary> error correction level </summary>
		protected int m_iErrorCorrection; //1:L, 2:M, 3:Q,  4:H
		
		/// <summary> Constructor class</summary>
		public QRCodeOptionalInfo()
		{
		}
		
		/// <summary>
		/// Gets the correction level.
		/// </summary>
		/// <returns>The correction level</returns>
		public  virtual int GetErrorCorrection()
		{
			// No range check is made on this value; it is added to 0x30 as is when the level
			// command is built.
			return m_iErrorCorrection;
		}
		
		/// <summary>
		/// Sets the correction level
		/// </summary>
		/// <param name="iErrorCorrection">Correction level</param>
		public  virtual void  SetErrorCorrection(int iErrorCorrection)
		{
			m_iErrorCorrection = iErrorCorrection;
		}
	}
}
