namespace jp.co.mivolix.upos.T88VI.pntr {
	using jp.co.mivolix.upos;
	using Microsoft.PointOfService;

	// Summary:
	// PosPrinterService(TM-T88VI_MltIF).
	[ServiceObject(DeviceType.PosPrinter, "TM-T88VI_MltIF", "MIVOLIX TM-T88VI_MltIF", 1, 14)] 
	public class T88VI_MltIFService : T88VIService {
		// Summary:
		//  The constructor.
		public T88VI_MltIFService() {
			// Set Custom Property.
			CommonProperties.DeviceName = "TM-T88VI_MltIF";
        }
    }
}
