using OposNameContainer = Microsoft.PointOfService.BasicServiceObjects.CommonProperties;

namespace jp.co.mivolix.upos.drw
{
	/// <summary>
	/// Corresponds to the properties of this class and devices
	/// </summary>
	public class CashDrawerProperties : CommonProperties
	{
		
		/// <summary>
		/// CapPowerReporting is stored directly in the Point of Service properties object passed in
		/// here. The other capabilities are kept in this class.
		/// </summary>
		public CashDrawerProperties(OposNameContainer objProperties)
		{
			m_objProperties = objProperties;
		}
		
		/// <summary>
		/// Get CapPowerReporting
		/// </summary>
		public override int GetCapPowerReporting()
		{
			return (int) m_objProperties.CapPowerReporting;
		}
		
		
		/// <summary>
		/// Set CapPowerReporting
		/// </summary>
		/// <param name="iCapPowerReporting">
		/// The value to be set </param>
		public override void  SetCapPowerReporting(int iCapPowerReporting)
		{
			// The int must be a PowerReporting value, because it is cast without any check.
			m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting) iCapPowerReporting;
		}
		
		
		/// <summary>
		/// Obtains the CapStatus
		/// </summary>
		public virtual bool GetCapStatus()
		{
			return m_bCapStatus;
		}
		
		/// <summary>
		/// Set CapStatus
		/// </summary>
		/// <param name="bSupport">
		/// The value to be set </param>
		public virtual void  SetCapStatus(bool bSupport)
		{
			m_bCapStatus = bSupport;
		}
		
		/// <summary>
		/// Get CapStatusMultiDrawerDetect
		/// </summary>
		public virtual bool GetCapStatusMultiDrawerDetect()
		{
			return m_bCapStatusMultiDrawerDetect;
		}
		
		/// <summary>
		/// Set CapStatusMultiDrawerDetect
		/// </summary>
		/// <param name="bSupport">
		/// Set to value </param>
		public virtual void  SetCapStatusMultiDrawerDetect(bool bSupport)
		{
			m_bCapStatusMultiDrawerDetect = bSupport;
		}
		
		/// <summary>
		/// DrawerOpen the front of the value is acquired
		/// </summary>
		public virtual bool GetDrawerOpened()
		{
			return m_bDrawerOpened;
		}
		
		/// <summary>
		/// DrawerOpen set the value of
		/// </summary>
		public virtual void  SetDrawerOpened(bool bOpened)
		{
			m_bDrawerOpened = bOpened;
		}
		
		/// <summary>
		/// Value is reset
		/// </summary>
		public override void  Reset()
		{
			base.Reset();
			
			// After a reset, status is supported, multi-drawer detection is off and the drawer is
			// taken as closed.
			m_bCapStatus = true;
			m_bCapStatusMultiDrawerDetect = false;
			m_bDrawerOpened = false;
		}
		
		// Properties of the service object
		private OposNameContainer m_objProperties;
		
		// Status monitor function
		private bool m_bCapStatus;
		// Multi-Drawer detection
		private bool m_bCapStatusMultiDrawerDetect;
		
		// DrawerOpen the preceding value
		private bool m_bDrawerOpened;
	}
}
