/*
 * Extends printer output with asynchronous sending, a replaceable response receiver, and waiting
 * on or reading errors for chosen stations.
 */
namespace jp.co.mivolix.upos.pntr.io
{
    public interface BaseOutputToPrinterForID : BaseOutputToPrinter
    {
        void AsyncOutputToPrinter(OutputDataStruct dataStruct);
        BaseOutputResponse GetOutputResponse();
        void SetOutputResponse(BaseOutputResponse outputResponse);
        /// <summary>
        /// Takes station indexes, a process ID and a long timeout, and returns a boolean.
        /// </summary>
        bool WaitPrinted(int[] aiStationIndex, int iProcessID, long lTimeout);

        Microsoft.PointOfService.PosControlException GetError(int[] aiStation);
    }
}
