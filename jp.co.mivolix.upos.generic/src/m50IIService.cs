/*
 * Registers genericService behavior as a separate POS for .NET printer device.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.generic.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-m50II", "MIVOLIX TM-m50II", 1, 14)]
    public class m50IIService : genericService {

        public m50IIService() {
		}
	}
}
