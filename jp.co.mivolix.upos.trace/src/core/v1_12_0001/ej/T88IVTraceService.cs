/*
 * Electronic journal service object for the TM-T88IV that loads its inner service by assembly and
 * type name.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.trace.core.v1_12_0001.ej
{
    [ServiceObject(DeviceType.ElectronicJournal, "TM-T88IV", "MIVOLIX TM-T88IV", 1, 12)]
    public class T88IVTraceService : CommonElectronicJournalTraceService
    {
        public T88IVTraceService() : base()
        {
            // The cast throws unless the created object is an ElectronicJournal.
            m_objInnerService = (ElectronicJournal)m_objHelper.CreateServiceInstance("Mivolix.opos.tm.service.v1_12_0001", "jp.co.mivolix.upos.core.v1_12_0001.ej.T88IVService");

            m_strDeviceName = "TM-T88IV";
        }
    }
}
