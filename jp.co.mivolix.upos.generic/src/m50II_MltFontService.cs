/*
 * Registers another printer service object, deriving directly from genericService rather than from
 * m50IIService, adding nothing.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.generic.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-m50II_MltFont", "MIVOLIX TM-m50II_MltFont", 1, 14)]
    public class  m50II_MltFontService : genericService {

        public m50II_MltFontService() {
		}
	}
}
