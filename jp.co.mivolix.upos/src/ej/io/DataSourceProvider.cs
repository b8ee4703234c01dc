namespace jp.co.mivolix.upos.ej.io
{
    using jp.co.mivolix.upos.pntr.io;

    /// <summary>
    /// Interface that provides read of journal data.
    /// </summary>
    public interface DataSourceProvider
    {
        /// <summary>
        /// Reading log data (command delimited).
        /// </summary>
        OutputDataStruct ReadDataSimple();

        /// <summary>
        /// Reading log data as the byte.
        /// </summary>
        byte[] ReadDataAsIsSimple();

        /// <summary>
        /// To close the file currently open.
        /// </summary>
        void CloseCurrentFile();

        /// <summary>
        /// The end of the file specified by the end of the file is reached.  When the end of the file, it returns the TRUE, 
        /// and if it is not the end of the file and returns FALSE.
        /// </summary>
        bool IsEndofFile();

        /// <summary>
        /// Number of the transaction being read. The caller can change it with
        /// SetCurrentTransaction to move the read point.
        /// </summary>
        long GetCurrentTransaction();

        void SetCurrentTransaction(long value);

        /// <summary>
        /// Length of the dummy data in the journal stream, so it can be told apart from real
        /// journal data.
        /// </summary>
        int GetDummyDataLength();
    }
}
