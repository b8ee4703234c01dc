// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/IOInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
    public interface BaseOutputToPrinterForID_EJ : BaseOutputToPrinterForID, BaseOutputToPrinter
    {
        /// <summary>
        /// Hides the inherited GetOutputResponse with one of the same signature.
        /// </summary>
        new BaseOutputResponse GetOutputResponse();
    }
}
