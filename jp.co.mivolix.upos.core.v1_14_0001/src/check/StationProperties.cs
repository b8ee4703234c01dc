namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// StationProperties.
	/// </summary>
	public class StationProperties
	{
	/// <summary>
	/// This is a default constructor to create a new instance.
	/// </summary>
	public StationProperties()
	{
	}

	/// <summary>
	/// Initialize for property of image.
	/// </summary>
	public virtual void Reset()
	{
		// Reset does not touch the contrast fields, so contrast values survive a reset.
		m_bCapAutoSize = false;
		m_iCapColor = 1;
		m_bCapConcurrentMICR = false;
		m_iCapImageFormat = 6;
		m_bCapValidationDevice = false;

		m_iColor = 1;
		m_bConcurrentMICR = false;
		m_iImageFormat = 2;
		// Quality is fixed at 200 dpi and the quality list holds only that value.
		m_iQuality = 200;	// 200dpi fixed
		m_aiQualityList = new int[]{200};
	}

		#region member variable

		/// <returns>AutoSize.</returns>
		public virtual bool GetCapAutoSize()
		{
			return m_bCapAutoSize;
		}

		/// <param name="bAutoSize">AutoSize.</param>
		public virtual void SetCapAutoSize(bool bAutoSize)
		{
			m_bCapAutoSize = bAutoSize;
		}

		/// <returns>Color.</returns>
		public virtual int GetCapColor()
		{
			return m_iCapColor;
		}

		/// <param name="iCapColor">A value specifying the enabled colors.</param>
		public virtual void SetCapColor(int iCapColor)
		{
			m_iCapColor = iCapColor;
		}

		/// <returns>Simultaneous reading of MICR.</returns>
		public virtual bool GetCapConcurrentMICR() 
		{
			return m_bCapConcurrentMICR;
		}

		/// <param name="bCapConcurrentMICR">Simultaneous reading of MICR.</param>
		public virtual void SetCapConcurrentMICR(bool bCapConcurrentMICR) 
		{
			m_bCapConcurrentMICR = bCapConcurrentMICR;
		}

		/// <returns>CapImageFormat(A value specifying the enabled format.)</returns>
		public virtual int GetCapImageFormat() 
		{
			return m_iCapImageFormat;
		}

		/// <param name="iCapImageFormat">CapImageFormat(A value specifying the enabled format.).</param>
		public virtual void SetCapImageFormat(int iCapImageFormat)
		{
			m_iCapImageFormat = iCapImageFormat;
		}

		/// <returns>Validation.</returns>
		public virtual bool GetCapValidationDevice() 
		{
			return m_bCapValidationDevice;
		}

		/// <param name="bCapValidationDevice">Validation.</param>
		public virtual void SetCapValidationDevice(bool bCapValidationDevice) 
		{
			m_bCapValidationDevice = bCapValidationDevice;
		}

		/// <returns>Color.</returns>
		public virtual int GetColor() 
		{
			return m_iColor;
		}

		/// <param name="iColor">Color.</param>
		public virtual void SetColor(int iColor) 
		{
			m_iColor = iColor;
		}

		/// <returns>Simultaneous reading of MICR.</returns>
		public virtual bool GetConcurrentMICR() 
		{
			return m_bConcurrentMICR;
		}

		/// <param name="bConcurrentMICR">Simultaneous reading of MICR.</param>
		public virtual void SetConcurrentMICR(bool bConcurrentMICR) 
		{
			m_bConcurrentMICR = bConcurrentMICR;
		}

		/// <returns>ImageFormat(A value specifying the format.)</returns>
		public virtual int GetImageFormat() 
		{
			return m_iImageFormat;
		}

		/// <param name="iImageFormat">ImageFormat(A value specifying the format.).</param>
		public virtual void SetImageFormat(int iImageFormat)
		{
			m_iImageFormat = iImageFormat;
		}

		/// <returns>Quality.</returns>
		public virtual int GetQuality()
		{
			return m_iQuality;
		}

		/// <param name="iQuality">Quality.</param>
		public virtual void SetQuality(int iQuality)
		{
			m_iQuality = iQuality;
		}

		/// <returns>QualityList(Quality list).</returns>
		public virtual int[] GetQualityList()
		{
			return m_aiQualityList;
		}

		/// <param name="aiQualityList">QualityList(Quality list).</param>
		public virtual void SetQualityList(int[] aiQualityList)
		{
			m_aiQualityList = aiQualityList;
		}

		
		public virtual void SetCapAutoContrast(bool bCapAutoContrast) {
			m_bCapAutoContrast = bCapAutoContrast;
		}
		
		
		public virtual void SetCapContrast(bool bCapContrast) {
			m_bCapContrast = bCapContrast;
		}
		
		
		public virtual void SetContrast(int iContrast) {
			m_iContrast = iContrast;
		}
		
		
		public virtual bool GetCapAutoContrast() {
			return m_bCapAutoContrast;
		}
		
		
		public virtual bool GetCapContrast() {
			return m_bCapContrast;
		}
		
		
		public virtual int GetContrast() {
			return m_iContrast;
		}
		#endregion

		#region member 
		/// <summary>
		/// Whether it supports function of automatic adjustment of height. 
		/// </summary>
		protected bool m_bCapAutoSize;

		/// <summary>
		/// iColor of scanned image.
		/// </summary>
		protected int m_iCapColor;

		/// <summary>
		/// Whether simultaneous reading of MICR is supported. 
		/// </summary>
		protected bool m_bCapConcurrentMICR;

		/// <summary>
		/// The format of scanned image.
		/// </summary>
		protected int m_iCapImageFormat;

		/// <summary>
		/// True : Validation is valid.
		/// false : Validation is invalid.
		/// </summary>
		protected bool m_bCapValidationDevice;

		/// <summary>
		/// Current setting value of image.
		/// </summary>
		protected int m_iColor;

		/// <summary>
		/// True : Simultaneous reading of MICR.
		/// False : Only scan.
		/// </summary>
		protected bool m_bConcurrentMICR;

		/// <summary>
		/// Scan image format.
		/// </summary>
		protected int m_iImageFormat;

		/// <summary>
		/// Scan horizontal resolution.
		/// Now, adjustment is not carried out.
		/// </summary>
		protected int m_iQuality;

		/// <summary>
		/// The scan horizontal resolution list.
		/// </summary>
		protected int[] m_aiQualityList;

		
		protected bool m_bCapAutoContrast;
		
		
		protected bool m_bCapContrast;
		
		
		/// <summary>
		/// The default contrast is 50. The fields are only stored here. No range check is made.
		/// </summary>
		protected int m_iContrast = 50;

		#endregion
	}
}
