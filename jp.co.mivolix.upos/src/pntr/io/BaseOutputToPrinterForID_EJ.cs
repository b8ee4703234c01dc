/*
 * Joins the ID-aware output contract with the base one and redeclares GetOutputResponse with the
 * same signature.
 */
namespace jp.co.mivolix.upos.pntr.io
{
    public interface BaseOutputToPrinterForID_EJ : BaseOutputToPrinterForID, BaseOutputToPrinter
    {
        BaseOutputResponse GetOutputResponse();
    }
}
