namespace jp.co.mivolix.upos.ej.io.files
{
    using System;

    /// <summary>
    /// This class provides the write-only file access for journal.
    /// </summary>
    public interface BaseFileWriter
    {
        /// <summary>
        /// To write the string to a file (and cache).
        /// </summary>
        /// <param name="stringsToWrite">Descriptive string.</param>
        void Writelines(string[] stringsToWrite);

        /// <summary>
        /// To write the byte to a file (and cache).
        /// </summary>
        /// <param name="bytesToWrite">Byte string to write.</param>
        void WriteBytes(byte[] bytesToWrite);

        /// <summary>
        /// Flush cached data.
        /// </summary>
        void Flush();

        /// <summary>
        /// Close a file opened.
        /// </summary>
        void Close();
    }
}
