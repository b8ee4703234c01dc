/*
 * Registers a POS printer service object for the TM-H6000II whose constructor has the shared
 * helper create an inner PosPrinter and records a device name in fields inherited from
 * CommonPosPrinterTraceService.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.trace.core.v1_12_0001;


namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    /// <summary>トレース機能追加の為の、OPOS共通PosPrinterサービスのラッパー機能を持つクラス。</summary> 
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000II", "MIVOLIX TM-H6000II", 1, 12)]
    public class H6000IITraceService : CommonPosPrinterTraceService
    {
        public H6000IITraceService()
        {

            // Both a first identifier and a full type name are passed; the cast throws if the
            // created object is not a PosPrinter.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.pntr.H6000IIService");

            m_strDeviceName = "TM-H6000II";
        }
    }
}
