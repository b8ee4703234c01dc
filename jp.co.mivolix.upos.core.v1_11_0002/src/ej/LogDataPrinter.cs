namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{	
	/// <summary>  
	///  It controls Tips and similar log data, and prints interrupta. 
	/// V1.2.0 It was added in. 
	/// </summary>
	public interface LogDataPrinter
	{
		// Method
		void EJOutputToPrinter(jp.co.mivolix.upos.core.v1_11_0002.pntr.io.OutputDataStruct printerStruct);

		/// <summary>
		/// The service and the queue must be set before any journal output.
		/// </summary>
		void SetEJRelatedInstances(jp.co.mivolix.upos.core.v1_11_0002.ej.AccessToEJService EJService, jp.co.mivolix.upos.core.v1_11_0002.ej.io.TransactionDataQueue dataQueue);

		void SetConfirmState(jp.co.mivolix.upos.core.v1_11_0002.pntr.state.BaseConfirmState confirmState);
	}
}
