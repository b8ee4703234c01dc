namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{	
	/// <summary>
	/// Lets the electronic journal reach service-level settings and actions.
	/// </summary>
	public interface AccessToEJService
	{
		// method
		
		// EJ from Get transmission type
		int GetTransmitType();
		
		// EJ from Get transmission timeout
		long GetTransmitTimeout();
		
		// EJ from Get the output buffer size
		int GetOutputBufferSize();
		
		// EJ from Get the maximum processing size
		int GetMaxProcessingSize();
		
		// EJ from Gets the maximum file size
		long GetMaxFileSize();

		// EJ from To get the maximum file size for marker files
		long GetMaxMarkerFileSize();

		// EJ from Get EJ maximum file size for query
		long GetMaxQueryFileSize();

		// EJ from Acquisition connection specifications, the specification which will connect the printer to use EJ
		void GetHeaderVeriSpecifics(out string strLogicalName, out string strDeviceName, out string strPortname, out string strDirectory);
		
		// EJ Event Process
		void FireOposEvent(object EventToService, object source);
		
		// EJ from Get various properties
		EJProperties GetEJProperties();
		
		// EJ from Log output trigger set in the queue
		void SetBinaryWriteRunnerToQueue();
		
		// EJ from Set the output data for the statistical information
		void SetStatisticsPrintData(jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct statPrintStruct);

		// EJ from Set the amount of data to be sent dummy
		void SetSizeDummyDataToSend(int SizeToSend);

		// EJ from Set Common state
		void SetCommonState(int iState);
		
		// EJ from Whether a PortManager thread to sleep
		bool Suspended{get;}
		
		void ConfirmCondition();
		
		/// <summary>
		/// Turns a printer state exception into the platform's PosControlException.
		/// </summary>
		Microsoft.PointOfService.PosControlException CreateUPOSException(jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateException objPSE);
		string GetCompatibleDevice();
	}
}
