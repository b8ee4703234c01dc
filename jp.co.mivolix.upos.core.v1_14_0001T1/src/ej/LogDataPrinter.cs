// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/ej/LogDataPrinter.cs).
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej
{
	/// <summary>
	/// Interface for outputting the electronic journal data to the printer.
	/// </summary>
	public interface LogDataPrinter
	{
		/// <summary>
		/// Outputs the journal data to the printer.
		/// </summary>
		void EJOutputToPrinter(OutputDataStruct printerStruct);

		/// <summary>
		/// Sets the EJService and the data queue.
		/// </summary>
		void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue);

		/// <summary>
		/// Sets the state confirmation instance.
		/// </summary>
		void SetConfirmState(BaseConfirmState confirmState);
		void Open(jp.co.mivolix.pos.comm.v4_0001.BasePortControl port, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BaseAccessToService service, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.BasePrinterResponseAnalyzer responseAnalyzer);
		void SetCreateExceptionClass(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.BaseUPOSExceptionCreator objUPOSExceptionCreator);
		void SetSupportedBufferClear(bool bSupported);
	}
}
