/*
 * Contract for sending output data structs to a printer through a port, with open and close calls
 * and switches for the exception creator, print waiting and buffer clearing.
 */
namespace jp.co.mivolix.upos.pntr.io
{
    using jp.co.mivolix.pos.comm.v3_0001;

    public interface BaseOutputToPrinter
    {
        void Close();
        void DeleteService();
        void Open(BasePortControl port, BaseAccessToService service);
        /// <summary>
        /// This overload also takes a response analyzer, which links the output path to the
        /// analyzer contract.
        /// </summary>
        void Open(BasePortControl port, BaseAccessToService service, BasePrinterResponseAnalyzer responseAnalyzer);
        void OutputToPrinter(OutputDataStruct dataStruct);
        void SetCreateExceptionClass(BaseUPOSExceptionCreator objUPOSExceptionCreator);
        void SetIgnoreWaitForPrint(bool bIgnore);
        void SetSupportedBufferClear(bool bSupported);
    }
}
