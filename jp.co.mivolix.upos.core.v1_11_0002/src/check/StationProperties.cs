/*
 * Holds one station's capability and setting values as plain fields behind virtual getters and
 * setters that store whatever they are given, with no range checks. The constructor leaves fields
 * at their initializers, so Reset must be called to load the defaults. Reset does not touch the
 * three contrast fields, so those keep their initial values (false, false, 50) or the last values
 * set.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	//-------------------------------------------
	// class StationProperties
	//-------------------------------------------
	public class StationProperties
	{
		// capability
		protected bool m_bCapAutoSize = false;
		/// <summary>
		/// Has no initializer, so it stays 0 until Reset or SetCapColor runs; the other
		/// uninitialized int fields behave the same way.
		/// </summary>
		protected int m_iCapColor;
		protected bool m_bCapConcurrentMICR = false;
		protected int m_iCapImageFormat;
		protected bool m_bCapValidationDevice = false;

		// station type
		protected int m_iColor;
		protected bool m_bConcurrentMICR = false;
		protected int m_iImageFormat;
		protected int m_iQuality;
		/// <summary>
		/// Null until Reset or SetQualityList assigns an array.
		/// </summary>
		protected int[] m_aiQualityList;
		/// <summary>
		/// The contrast fields from here down are never touched by Reset, so they keep their
		/// initializer or last-set values across resets.
		/// </summary>
		protected bool m_bCapAutoContrast = false;
		protected bool m_bCapContrast = false;
		protected int m_iContrast = 50;

		/// <summary>
		/// Sets nothing beyond the field initializers; call Reset to get the default values.
		/// </summary>
		public StationProperties()
		{
		}

		//------------------------------------------------------------------------
		// internal method
		//------------------------------------------------------------------------
		public virtual void Reset()
		{
			// capability
			m_bCapAutoSize				= false;
			m_iCapColor					= 1;
			m_bCapConcurrentMICR		= false;
			m_iCapImageFormat			= 6;
			m_bCapValidationDevice		= false;

			// station type
			m_iColor					= 1;
			m_bConcurrentMICR			= false;
			m_iImageFormat				= 2;
			m_iQuality					= 200;
			// After Reset the list holds exactly one entry equal to m_iQuality, so the current
			// quality (200) appears in the list.
			m_aiQualityList				= new int[]{ 200 };
		}
		
		//------------------------------------------------------------------------
		// Capability Method
		//------------------------------------------------------------------------
		public virtual bool GetCapAutoSize()
		{
			return m_bCapAutoSize;
		}

		public virtual void SetCapAutoSize(bool bAutoSize)
		{
			m_bCapAutoSize		= bAutoSize;
		}

		public virtual int GetCapColor()
		{
			return m_iCapColor;
		}

		public virtual void SetCapColor(int iCapColor)
		{
			m_iCapColor			= iCapColor;
		}

		public virtual bool GetCapConcurrentMICR()
		{
			return m_bCapConcurrentMICR;
		}

		public virtual void SetCapConcurrentMICR(bool bCapConcurrentMICR)
		{
			m_bCapConcurrentMICR	= bCapConcurrentMICR;
		}

		public virtual int GetCapImageFormat()
		{
			return m_iCapImageFormat;
		}

		public virtual void SetCapImageFormat(int iCapImageFormat)
		{
			m_iCapImageFormat		= iCapImageFormat;
		}

		public virtual bool GetCapValidationDevice()
		{
			return m_bCapValidationDevice;
		}

		public virtual void SetCapValidationDevice(bool bCapValidationDevice)
		{
			m_bCapValidationDevice	= bCapValidationDevice;
		}

		//------------------------------------------------------------------------
		// station type method
		//------------------------------------------------------------------------
		public virtual int GetColor()
		{
			return m_iColor;
		}

		public virtual void SetColor(int iColor)
		{
			m_iColor			= iColor;
		}

		public virtual bool GetConcurrentMICR()
		{
			return m_bConcurrentMICR;
		}

		public virtual void SetConcurrentMICR(bool bConcurrentMICR)
		{
			m_bConcurrentMICR	= bConcurrentMICR;
		}

		public virtual int GetImageFormat()
		{
			return m_iImageFormat;
		}

		public virtual void SetImageFormat(int iImageFormat)
		{
			m_iImageFormat		= iImageFormat;
		}

		public virtual int GetQuality()
		{
			return m_iQuality;
		}

		public virtual void SetQuality(int iQuality)
		{
			m_iQuality			= iQuality;
		}

		public virtual int[] GetQualityList()
		{
			// Returns the stored array reference, not a copy, so writing into the result changes
			// this object's list.
			return m_aiQualityList;
		}

		public virtual void SetQualityList(int[] aiQualityList)
		{
			// Stores the caller's reference as is; neither null nor whether m_iQuality is in the
			// new list is checked.
			m_aiQualityList		= aiQualityList;
		}
		
		public virtual void SetCapAutoContrast(bool bCapAutoContrast)
		{
			m_bCapAutoContrast		= bCapAutoContrast;
		}
		public virtual void SetCapContrast(bool bCapContrast)
		{
			m_bCapContrast			= bCapContrast;
		}
		public virtual void SetContrast(int iContrast)
		{
			m_iContrast				= iContrast;
		}
		public virtual bool GetCapAutoContrast()
		{
			return m_bCapAutoContrast;
		}
		public virtual bool GetCapContrast()
		{
			return m_bCapContrast;
		}
		public virtual int GetContrast()
		{
			return m_iContrast;
		}
	}
}
