namespace jp.co.mivolix.upos.ej.io.files
{
    /// <summary>
    /// This class provides the read file access for journal.
    /// </summary>
    public interface BaseFileReader
    {
        /// <summary>
        /// Reads the specified (string) from the file, and return.
        /// </summary>
        /// <param name="numberofLinesToRead">Number of row to Read.</param>
        /// <returns>Read string.</returns>
        string[] Readlines(int numberofLinesToRead);

        /// <summary>
        /// Reads the specified byte from the file, and return.
        /// </summary>
        /// <param name="numberofBytesToRead">Number of bytes to read.</param>
        /// <returns>Read byte.</returns>
        byte[] ReadBytes(int numberofBytesToRead);

        /// <summary>
        /// Close a file opened.
        /// </summary>
        void Close();
    }
}
