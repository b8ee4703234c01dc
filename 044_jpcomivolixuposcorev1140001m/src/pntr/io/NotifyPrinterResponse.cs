// Core v1_14_0001m lacks this type; taken over from the v1_14_0001T1 copy (034_jpcomivolixuposcorev1140001T1/src/pntr/io/NotifyPrinterResponse.cs),
// taking this core's PrinterResponseEvent.

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
    public delegate void NotifyPrinterResponse(PrinterResponseEvent objEvent);
}
