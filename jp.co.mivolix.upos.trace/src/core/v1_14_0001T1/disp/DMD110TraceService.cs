/*
 * Registers a POS for .NET line display service whose constructor builds an inner LineDisplay from
 * an assembly name and type name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001T1.disp
{
	[ServiceObject(DeviceType.LineDisplay, "DM-D110(v1_14_0001T1)", "MIVOLIX DM-D110 Display", 1, 14)]
	public class DMD110TraceService : CommonLineDisplayTraceService 
	{
		public DMD110TraceService()
		{
			// The cast throws if the created object is not a LineDisplay.
			m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_14_0001T1",
				"jp.co.mivolix.upos.core.v1_14_0001T1.disp.DMD110Service");

			m_strDeviceName = "DM-D110";
		}
	}
}
