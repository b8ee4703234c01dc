/*
 * Declares two POS printer service objects, for the TM-U210D and TM-H6000. Each constructor has
 * the shared helper create an inner PosPrinter and stores a device name in fields inherited from
 * CommonPosPrinterTraceService.
 */
using Microsoft.PointOfService;
using jp.co.mivolix.upos.trace.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.trace.core.v1_12_0001;


namespace jp.co.mivolix.upos.trace.pntr
{
    /// <summary>トレース機能追加の為の、OPOS共通PosPrinterサービスのラッパー機能を持つクラス。</summary> 
    [ServiceObject(DeviceType.PosPrinter, "TM-U210D", "MIVOLIX TM-U210D", 1, 12)]
    public class U210DTraceService : CommonPosPrinterTraceService
    {
        public U210DTraceService()
        {
            // Unlike the TM-H6000II wrapper, only a single type name is passed; a created object
            // that is not a PosPrinter makes the cast throw.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.U210DService");
            m_strDeviceName = "TM-U210D";
        }
    }

    /// <summary>トレース機能追加の為の、OPOS共通PosPrinterサービスのラッパー機能を持つクラス。</summary> 
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000", "MIVOLIX TM-H6000", 1, 12)]
    public class H6000TraceService : CommonPosPrinterTraceService
    {
        public H6000TraceService()
        {

            // Same steps as U210DTraceService, differing only in the requested type and the device
            // name.
            m_objInnerService = (PosPrinter)m_objHelper.CreateServiceInstance("jp.co.mivolix.upos.pntr.H6000Service");
            m_strDeviceName = "TM-H6000";
        }
    }
}
