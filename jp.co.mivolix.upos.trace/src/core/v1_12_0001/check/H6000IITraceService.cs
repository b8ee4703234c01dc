/*
 * Declares a POS for .NET check scanner service object for the TM-H6000II, whose constructor
 * creates an inner check scanner service from a named library through the inherited helper and
 * records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.check
{
	[ServiceObject(
		DeviceType.CheckScanner,
		"TM-H6000II",
		"MIVOLIX TM-H6000II Scanner",
		1, 12)]
	public class H6000IITraceService : CommonCheckScannerTraceService
	{
		/// <summary>
		/// H6000 II Constructor
		/// </summary>
		public H6000IITraceService() : base()
		{
			string strLibPath = "Mivolix.opos.tm.service.v1_12_0001";
			string strServicePath = "jp.co.mivolix.upos.core.v1_12_0001.check.H6000IIService";

			// The cast throws InvalidCastException if the created object is not a CheckScanner,
			// while a null result passes through unchanged.
			m_objInnerService = (CheckScanner)m_objHelper.CreateServiceInstance(strLibPath, strServicePath);
			m_strDeviceName = "TM-H6000II";
		}
	}
}
