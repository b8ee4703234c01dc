namespace jp.co.mivolix.upos.trace.core.v1_12_0001.pntr
{
    using Microsoft.PointOfService;

    /// <summary>
    /// Represents interface of adapter of PrinterTrace device.
    /// </summary>
	[ServiceObject(DeviceType.PosPrinter, "TM-U220B", "MIVOLIX TM-U220B", 1, 12)]
    public class U220BTraceService : CommonPosPrinterTraceService
    {
        /// <summary>
        /// Initialize a new instance of the U220BTraceService class.
        /// </summary>
        public U220BTraceService()
            : base()
        {
            // Loads the model's own printer service by assembly and type name. The cast to
            // PosPrinter fails if the named type is not a PosPrinter, so the constructor throws.
            this.m_objInnerService = (PosPrinter)this.m_objHelper.CreateServiceInstance(
                    "Mivolix.opos.tm.service.v1_12_0001",
                    "jp.co.mivolix.upos.core.v1_12_0001.pntr.U220BService");

            // Must match the device name in the ServiceObject attribute above.
            this.m_strDeviceName = "TM-U220B";
        }
    }
}
