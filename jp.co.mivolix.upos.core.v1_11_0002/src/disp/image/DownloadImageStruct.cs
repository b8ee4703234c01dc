namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image {
	/// <summary>
	/// <p> Display image data class with the device registration number</p>
	/// </summary>
	public class DownloadImageStruct : RegistrationImageStruct {

		/// <summary>
		/// <p> Device registration number</p>
		/// </summary>
		private int m_iDeviceNumber;

		public DownloadImageStruct() {
		}

		/// <summary>
		/// <p> Device registration number</p>
		/// </summary>
		/// <returns> Device number</returns>
		public virtual int GetDeviceNumber() {
			// The device number is stored separately from the image number inherited from the base
			// class.
			return m_iDeviceNumber;
		}

		/// <summary>
		/// <p> Device registration number</p>
		/// </summary>
		/// <param name="iNumber"> Device number</param>
		public virtual void SetDeviceNumber(int iNumber) {
			m_iDeviceNumber = iNumber;
		}
	}
}
