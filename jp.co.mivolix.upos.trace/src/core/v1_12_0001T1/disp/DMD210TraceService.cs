/*
 * Declares a POS for .NET line display service object for the DM-D210, whose constructor creates
 * an inner line display service from a named library through the inherited helper and records the
 * device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001T1.disp
{
	[ServiceObject(
		DeviceType.LineDisplay,
		"DM-D210(v1_12_0001T1)",
		"MIVOLIX DM-D210 Display",
		1, 12)]
	public class DMD210TraceService : CommonLineDisplayTraceService
	{
		/// <summary>
		/// DM-D210 Constructor
		/// </summary>
		public DMD210TraceService() : base()
		{
			string strLibPath = "Mivolix.opos.tm.service.v1_12_0001T1";
			string strServicePath = "jp.co.mivolix.upos.core.v1_12_0001T1.disp.DMD210Service";

			// The cast throws InvalidCastException if the created object is not a LineDisplay,
			// while a null result passes through unchanged.
			m_objInnerService = (LineDisplay)m_objHelper.CreateServiceInstance(strLibPath, strServicePath);
			m_strDeviceName = "DM-D210";
		}
	}
}
