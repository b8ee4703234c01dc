using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej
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
	}
}
