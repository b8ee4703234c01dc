/*
 * Registers a TM-H6000III MICR service object for version 1.14, whose constructor builds an inner
 * Micr service through an inherited helper and records the device name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_14_0001.micr
{
    [ServiceObject(DeviceType.Micr
        , "TM-H6000III"
        , "MIVOLIX TM-H6000III MICR"
        , 1, 14)]
    public class H6000IIITraceService : CommonMicrTraceService
    {
        public H6000IIITraceService()
        {
            // The explicit cast throws InvalidCastException if the helper returns a non-null
            // object that is not a Micr.
            m_objInnerService = (Micr)m_objHelper.CreateServiceInstance(
                "Mivolix.opos.tm.service.v1_14_0001"
                , "jp.co.mivolix.upos.core.v1_14_0001.micr.H6000IIIService");
            m_strDeviceName = "TM-H6000III";
        }
    }
}
