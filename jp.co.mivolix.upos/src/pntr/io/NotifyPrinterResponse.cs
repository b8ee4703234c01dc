/*
 * Callback signature that delivers a printer response event to listeners.
 */
namespace jp.co.mivolix.upos.pntr.io
{
    public delegate void NotifyPrinterResponse(PrinterResponseEvent objEvent);
}
