using Microsoft.PointOfService;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.trace;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp
{
	/// <summary>
	/// Provides Unified POS Display services.
	/// The Display Unit displays data in text display mode by controlling an external character LCD display.
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D70(v1_14_0001T1)", "MIVOLIX DM-D70 Display", 1, 14)]
	public class DMD70TraceService : CommonLineDisplayTraceService
	{
		#region Constructor

		/// <summary>
		/// The constructor loads the DM-D70 driver through m_objHelper and casts it to LineDisplay,
		/// so a load failure or an object of another type throws here, before any request is
		/// forwarded.
		/// </summary>
		public DMD70TraceService()
		{
			//
			//set device driver layers information
			//
			m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001T1", "jp.co.mivolix.upos.core.v1_14_0001T1.disp.DMD70Service");;
			//
			//set DeviceType Name
			//
			m_strDeviceName = "DM-D70";
		}

		#endregion

	}

}
