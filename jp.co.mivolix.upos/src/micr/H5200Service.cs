/*
 * Registers a MICR service object that inherits all behavior from H5000IIService and only changes
 * the description and name strings its constructor sets.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.micr
{
	[ServiceObject(DeviceType.Micr, "TM-H5200", "MIVOLIX TM-H5200 MICR", 1, 14)]
	public class H5200Service : H5000IIService
	{
		public H5200Service() : base()
		{
			CommonProperties.ServiceObjectDescription =
				"TM-H5200 MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-H5200 MICR";
			CommonProperties.DeviceName = "TM-H5200";
		}
	}
}
