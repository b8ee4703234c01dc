namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image {
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	/// <summary>
	/// <p> Display image data class</p>
	/// </summary>
	public class RegistrationImageStruct : CommonStruct {

		/// <summary>
		/// <p> Stores image command type</p>
		/// </summary>
		private byte[] m_abyColumnImageData;

		/// <summary>
		/// <p> Image registration number</p>
		/// </summary>
		private int m_iImageNumber;

		/// <summary>
		/// <p> Image width (Horizontal) </p>
		/// </summary>
		private int m_iImageWidth;

		/// <summary>
		/// <p> Image width (Vertical) </p>
		/// </summary>
		private int m_iImageHeight;

		/// <summary>
		/// <p> Alignment position (Horizontal)</p>
		/// </summary>
		private int m_iAlignmentX;

		/// <summary>
		/// <p> Alignment position (Vertical)</p>
		/// </summary>
		private int m_iAlignmentY;

		public RegistrationImageStruct() {
		}

		/// <summary>
		/// <p> Image command</p>
		/// </summary>
		/// <returns> Image command type</returns>
		public virtual byte[] GetColumnImageData() {
			// The stored array is returned as is, so callers share it with this object.
			return m_abyColumnImageData;
		}

		/// <summary>
		///  <p> Image command</p>
		/// </summary>
		/// <param name="abyImageData"> Image command type</param>
		public virtual void SetColumnImageData(byte[] abyImageData) {
			// The array is stored without copying.
			m_abyColumnImageData = abyImageData;
		}

		/// <summary>
		/// <p> Image registration number</p>
		/// </summary>
		/// <returns> Image number</returns>
		public virtual int GetImageNumber() {
			return m_iImageNumber;
		}

		/// <summary>
		///  <p>Image registration number</p>
		/// </summary>
		/// <param name="iNumber"> Image number</param>
		public virtual void SetImageNumber(int iNumber) {
			m_iImageNumber = iNumber;
		}

		/// <summary>
		/// <p> Image width (Horizontal) </p>
		/// </summary>
		/// <returns> Image width</returns>
		public virtual int GetImageWidth() {
			// The width and height come from the image data measured in CreateRegistrationImage.
			return m_iImageWidth;
		}

		/// <summary>
		/// <p> Image width(Horizontal) </p>
		/// </summary>
		/// <param name="iWidth"> Image width</param>
		public virtual void SetImageWidth(int iWidth) {
			m_iImageWidth = iWidth;
		}

		/// <summary>
		/// <p> Image width (Vertical)</p>
		/// </summary>
		/// <returns> Image width</returns>
		public virtual int GetImageHeight() {
			return m_iImageHeight;
		}

		/// <summary>
		/// <p> Image width (Vertical) </p>
		/// </summary>
		/// <param name="iHeight"> Image width</param>
		public virtual void SetImageHeight(int iHeight) {
			m_iImageHeight = iHeight;
		}

		/// <summary>
		/// <p> Alignment position (Horizontal)</p>
		/// </summary>
		/// <returns> Horizontal alignment position</returns>
		public virtual int GetAlignmentX() {
			// Alignment values are either -1, -2 or -3, or a non-negative position, as checked by
			// CheckAlignmentX and CheckAlignmentY.
			return m_iAlignmentX;
		}

		/// <summary>
		///  <p>Alignment position (Horizontal)</p>
		/// </summary>
		/// <param name="iAlignment"> Horizontal alignment position</param>
		public virtual void SetAlignmentX(int iAlignment) {
			m_iAlignmentX = iAlignment;
		}

		/// <summary>
		/// <p> Alignment position (Vertical)</p>
		/// </summary>
		/// <returns> Vertical alignment position</returns>
		public virtual int GetAlignmentY() {
			return m_iAlignmentY;
		}

		/// <summary>
		/// <p> Alignment position (Vertical)</p>
		/// </summary>
		/// <param name="iAlignment"> Vertical alignment position</param>
		public virtual void SetAlignmentY(int iAlignment) {
			m_iAlignmentY = iAlignment;
		}
	}
}
