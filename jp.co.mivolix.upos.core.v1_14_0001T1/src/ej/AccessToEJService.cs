// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/ej/AccessToEJService.cs).
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej
{
	/// <summary>
	/// AccessToEJService define
	/// </summary>
/// <remarks>
/// AccessToEJService
/// This is the interface in which Printer Service includes and which provides functions inside EJService class in the EJService Class.
/// This implement includes the EJService class.
/// </remarks>
public interface AccessToEJService 
    {
        /// <summary>
        /// EJService provides the transmit type.
        /// </summary>
        int GetTransmitType();
        /// <summary>
        /// EJService provides the transmit timeout.
        /// </summary>
        long GetTransmitTimeout();
        /// <summary>
        /// EJService provides the output buffer size.
        /// </summary>
        int GetOutputBufferSize();
        /// <summary>
        /// EJService provides the max writable size by one.
        /// </summary>
        int GetMaxProcessingSize();
        /// <summary>
        /// EJService provides the max size of saving file.
        /// </summary>
        long GetMaxFileSize();
        /// <summary>
        /// EJService provides the max size of marker file.
        /// </summary>
        long GetMaxMarkerFileSize();
        /// <summary>
        /// EJService provides the max size of query file.
        /// </summary>
        long GetMaxQueryFileSize();
        /// <summary>
        /// EJService provides the information for header.
        /// </summary>
        void GetHeaderVeriSpecifics(out string strLogicalName, out string strDeviceName, out string strPortname, out string strDirectory);
        /// <summary>
        /// EJService provides the function to fire the post event.
        /// </summary>
        void FireOposEvent(object EventToService, object source);
        /// <summary>
        /// EJService provides the EectronicJournal's property.
        /// </summary>
        EJProperties GetEJProperties();
        /// <summary>
        /// EJService provides the function to set the flag of raw data-out.
        /// </summary>
        void SetBinaryWriteRunnerToQueue();
        /// <summary>
        /// EJService provides the statistics information.
        /// </summary>
        void SetStatisticsPrintData(StatisticsPrintStruct statPrintStruct);

        /// <summary>
        /// Sets how many bytes of dummy data to send, which matches GetDummyDataLength on the
        /// reading side.
        /// </summary>
        void SetSizeDummyDataToSend(int SizeToSend);

        /// <summary>Set EJ printer status.</summary>
        /// <param name="iState">The status to be set.</param>
        void SetCommonState(int iState);

		/// <summary>
		/// True while the EJ service is suspended.
		/// </summary>
		bool Suspended { get;}

		/// <summary>
		/// Checks the current device condition before any journal output.
		/// </summary>
		void ConfirmCondition();
        /// <summary>
        /// EJService provides the function to create the Exception.
        /// </summary>
        PosControlException CreateUPOSException(PrinterStateException objPSE);
		/// <summary>
		/// EJService provides the compatible device.
		/// </summary>
		/// <returns></returns>
		string GetCompatibleDevice();

        /// <summary>
		/// Clear error state
		/// </summary>
		void CancelError();
		/// <summary>
		/// Returns the shared state-confirmation object, the same kind that
		/// LogDataPrinter.SetConfirmState takes.
		/// </summary>
		BaseConfirmState GetConfirmStateCommon();
	}
}
