/*
 * Registers a DM-D500 line display service object that delegates creation of its inner LineDisplay
 * to the inherited helper.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp
{
	/// <summary>
	/// The last two arguments give UPOS version 1.14.
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay, "DM-D500(v1_14_0001T1)", "MIVOLIX DM-D500 Display", 1, 14)]
	public class DMD500TraceService : CommonLineDisplayTraceService 
	{
		public DMD500TraceService()
		{
			m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001T1",
				"jp.co.mivolix.upos.core.v1_14_0001T1.disp.DMD500Service");

			m_strDeviceName = "DM-D500";
		}
	}
}
