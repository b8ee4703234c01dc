/*
 * Registers a line display service object whose constructor builds a service instance from an
 * assembly name and a type name, and stores it with the device name in inherited fields.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.CoreUtility;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.disp
{
	[ServiceObject(DeviceType.LineDisplay , "DM-D500(v1_12_0001)" , "MIVOLIX DM-D500 Display",  1 , 12 )]
	public class DMD500TraceService : CommonLineDisplayTraceService
	{

		public DMD500TraceService()
		{
			String assemblyName = "Mivolix.opos.tm.service.v1_12_0001";

			// If the created object is not a LineDisplay, this cast throws InvalidCastException
			// and construction fails.
			m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance( assemblyName , "jp.co.mivolix.upos.core.v1_12_0001.disp.DMD500Service");
			m_strDeviceName = "DM-D500";
		}
	}
}
