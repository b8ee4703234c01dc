namespace jp.co.mivolix.upos.ej
{
    using jp.co.mivolix.upos.ej.io;
    using jp.co.mivolix.upos.pntr.io;
    using jp.co.mivolix.upos.pntr.state;

    /// <summary>
    /// Interface for object that writes log data to printer.  
    /// </summary>
    public interface LogDataPrinter
    {
        /// <summary>
        /// Installing EJJornalReader method.
        /// Error messages in this method are out by the argument JournalErrorEventArgs type outputErrorType.
        /// Is sent to the PrinterEvent by setting the error message with the PrinterJEError and object for arguments e.
        /// Is passed to the JournalEvent by setting the error message with the OutputError 
        /// and object for the argument e output errors. 
        /// </summary>
        /// <param name="printerStruct">Output to the printer data and the I / O type</param>
        void EJOutputToPrinter(OutputDataStruct printerStruct);

        /// <summary>
        /// Supplies the service and transaction data queue the printer writer works with. Call this
        /// before EJOutputToPrinter.
        /// </summary>
        void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue);

        /// <summary>
        /// Sets the state confirmation object the writer uses to check the printer before it
        /// prints.
        /// </summary>
        void SetConfirmState(BaseConfirmState confirmState);
    }
}
