namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    using Microsoft.PointOfService;

    /// <summary>
    /// Represents interface of adapter of PrinterTrace device.
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-T70", "MIVOLIX TM-T70", 1, 12)]
    public class T70TraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// Initialize a new instance of the T70TraceService class.
        /// </summary>
        public T70TraceService() 
            : base()
        {
            // Same assembly as the TM-U220B wrapper, with only the service type name changed for
            // this model.
            this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance(
                    "Mivolix.opos.tm.service.v1_12_0001",
                    "jp.co.mivolix.upos.core.v1_12_0001.pntr.T70Service");

            // Kept equal to the ServiceObject device name "TM-T70".
            this.m_strDeviceName = "TM-T70";
        }
    }
}
