/*
 * Registers a POS for .NET printer service object that inherits P80IIService behavior without
 * changes.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.generic.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-P80II_MltFont", "MIVOLIX TM-P80II_MltFont", 1, 14)]
    public class P80II_MltFontService : P80IIService {

        public P80II_MltFontService() {
		}
	}
}
