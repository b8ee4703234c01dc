/*
 * Registers a MICR service object that inherits all of J7000Service's slip-function-dependent
 * behavior and only changes the description and name strings its constructor sets.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.micr
{
	[ServiceObject(DeviceType.Micr, "TM-J7100", "MIVOLIX TM-J7100 MICR", 1, 14)]
	public class J7100Service : J7000Service
	{
		public J7100Service() : base()
		{
			CommonProperties.ServiceObjectDescription =
				"TM-J7100 MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 1999-2023";
			CommonProperties.DeviceDescription = "MIVOLIX TM-J7100 MICR";
			CommonProperties.DeviceName = "TM-J7100";
		}
	}
}
