// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/IOInterfaces.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    public interface BaseOutputToPrinter
    {
        void SetCreateExceptionClass(jp.co.mivolix.upos.core.v1_12_0002.pntr.BaseUPOSExceptionCreator objUPOSExceptionCreator);
        void Open(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port, BaseAccessToService service);
        /// <summary>
        /// Supplies a response analyzer; the other Open overload does not take one.
        /// </summary>
        void Open(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer);
        void OutputToPrinter(OutputDataStruct dataStruct);
        void Close();
        void DeleteService();
        void SetSupportedBufferClear(bool bSupported);
        void SetIgnoreWaitForPrint(bool bIgnore);
    }
}
