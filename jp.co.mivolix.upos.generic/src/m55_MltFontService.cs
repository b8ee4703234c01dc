/*
 * Registers a printer service object for UPOS 1.14 under a separate name, reusing m55Service
 * behaviour unchanged.
 */
using Microsoft.PointOfService;
namespace jp.co.mivolix.upos.generic.pntr {
    [ServiceObject(DeviceType.PosPrinter, "TM-m55_MltFont", "MIVOLIX TM-m55_MltFont", 1, 14)]
    public class m55_MltFontService : jp.co.mivolix.upos.generic.pntr.m55Service {
        public m55_MltFontService() : base() {
        }
    }
}
