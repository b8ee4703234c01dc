// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/pntr/io/IOInterfaces.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    public delegate void NotifyPrinterResponse(PrinterResponseEvent objEvent);
}
