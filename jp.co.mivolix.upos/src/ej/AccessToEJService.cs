/*
 * Declares what an electronic journal component can ask of its service: transfer and size limits,
 * header identification strings, event firing, state setting and conversion of printer state
 * exceptions into UPOS exceptions.
 */
namespace jp.co.mivolix.upos.ej
{
    using Microsoft.PointOfService;
    using jp.co.mivolix.upos.pntr.state;
    using jp.co.mivolix.upos.stat;

    public interface AccessToEJService
    {
        int GetTransmitType();

        long GetTransmitTimeout();

        int GetOutputBufferSize();

        int GetMaxProcessingSize();

        long GetMaxFileSize();

        long GetMaxMarkerFileSize();

        long GetMaxQueryFileSize();

        /// <summary>
        /// Returns four identification strings through out parameters in a single call.
        /// </summary>
        void GetHeaderVeriSpecifics(out string strLogicalName, out string strDeviceName, out string strPortname, out string strDirectory);

        void FireOposEvent(object EventToService, object source);

        EJProperties GetEJProperties();

        void SetBinaryWriteRunnerToQueue();

        void SetStatisticsPrintData(StatisticsPrintStruct statPrintStruct);

        void SetSizeDummyDataToSend(int SizeToSend);

        void SetCommonState(int iState);

        bool Suspended { get; }

        void ConfirmCondition();

        PosControlException CreateUPOSException(PrinterStateException objPSE);
    }
}
