using jp.co.mivolix.upos.pntr;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.pntr
{
	/// <summary>
	/// Service for TM-U210B
	/// </summary>
	/// <remarks>
	/// <para>KPMigrate.jar version:13.00.</para>
	/// </remarks>
	[ServiceObject(DeviceType.PosPrinter, "TM-U210B" , "MIVOLIX TM-U210B" , 1, 12)]
	public class U210BService : U210Service
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public U210BService() : base()
		{
			CommonProperties.ServiceObjectDescription = "TM-U210B Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 1999-2017";
			CommonProperties.DeviceDescription = "MIVOLIX TM-U210B Printer";
			CommonProperties.DeviceName = "TM-U210B";
		}
	}//end class
}
