// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/IOInterfaces.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io
{
    public interface BaseOutputToPrinterForID : BaseOutputToPrinter, BaseOutputResponse
    {
        void SetOutputResponse(BaseOutputResponse outputResponse);
        BaseOutputResponse GetOutputResponse();
        /// <summary>
        /// Blocks until the stations have printed the job iProcessID or lTimeout passes, and
        /// returns whether printing finished.
        /// </summary>
        bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout);
        /// <summary>
        /// Returns the error recorded for the given stations, so it can be read after WaitPrinted.
        /// </summary>
        Microsoft.PointOfService.PosControlException GetError(int[] aiStation);
        /// <summary>
        /// Asynchronous counterpart of OutputToPrinter.
        /// </summary>
        void AsyncOutputToPrinter(OutputDataStruct dataStruct);
    }
}
