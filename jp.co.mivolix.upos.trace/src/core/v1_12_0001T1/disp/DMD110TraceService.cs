/*
 * Registers a second line display service object in the same way, with its own assembly, type and
 * device name.
 */
using System;
using Microsoft.PointOfService;
using Microsoft.PointOfService.CoreUtility;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.disp
{
	/// <summary>
	/// The last two arguments, 1 and 12, give UnifiedPOS version 1.12 for this service object.
	/// </summary>
	[ServiceObject(DeviceType.LineDisplay , "DM-D110(v1_12_0001T1)" , "MIVOLIX DM-D110 Display",  1 , 12 )]
	public class DMD110TraceService : CommonLineDisplayTraceService
	{

		public DMD110TraceService()
		{
			String assemblyName = "Mivolix.opos.tm.service.v1_12_0001T1";

			m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance( assemblyName , "jp.co.mivolix.upos.core.v1_12_0001T1.disp.DMD110Service");
			m_strDeviceName = "DM-D110";
		}
	}
}
