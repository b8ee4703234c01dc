// Class FileReader

using System;
using System.IO;
using System.Text;



namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{

    /// <summary> FileReader has methods to read from the file
    /// for example read bytes,reading strings, or close the file
    /// </summary>
    public class FileReader : BaseFileReader
    {
        protected FileStream m_filestream;
        protected Encoding m_Encoding;
        protected BinaryReader m_binaryReader;
        protected StreamReader m_stringReader;
        /// <summary> Constructor for FileReader class
        /// Instantiates the fileReader class
        /// </summary>
        /// <param name="filestream">File from which the data is to be read</param>
        /// <param name="encoding">Type of encoding.</param>
        public FileReader(FileStream filestream, Encoding encoding)
        {
            m_Encoding = encoding;
            m_filestream = filestream;
            // Both readers share one stream. The StreamReader buffers ahead, so mixing line reads
            // and byte reads can skip or repeat data.
            m_binaryReader = new BinaryReader(filestream);
            m_stringReader = new StreamReader(filestream, encoding);
        }

        /// <summary> Method which returns strings read from the file
        /// Returns string from the file
        /// </summary>
        /// <param name="numberofLinesToRead">Number of Lines to be read from the file</param>
        /// <returns> Returns String array</returns>
        public virtual System.String[] Readlines(int numberofLinesToRead)
        {
            // At end of file ReadLine returns null, so the trailing entries can be null rather
            // than the array being shorter.
            System.String[] allStrings = new System.String[numberofLinesToRead];
            try
            {
                lock (m_filestream)
                {
                    // A count of 0 returns an empty array, and a negative count throws and is
                    // reported as a read error.
                    for (int i = 0; i < numberofLinesToRead; i++)
                    {
                        allStrings[i] = m_stringReader.ReadLine();
                    }
                }
            }
            catch (System.Exception)
            {
                throw new EJException(8, "Error reading from a file");
            }
            return allStrings;

        }

        /// <summary> Method which returns bytes read from the file
        /// Returns bytes from the file
        /// </summary>
        /// <param name="numberofBytesToRead">Number of bytes to be read from the file</param>
        /// <returns> Returns Bytes array</returns>
        public virtual byte[] ReadBytes(int numberofBytesToRead)
        {
            byte[] Bytes;

            try
            {
                lock (m_filestream)
                {
                    // At end of file fewer bytes come back than asked for, and no exception is
                    // raised.
                    Bytes = m_binaryReader.ReadBytes(numberofBytesToRead);
                }
            }
            catch (System.Exception)
            {

                throw new EJException(8, "Error reading from a file");
            }

            return Bytes;
        }


        /// <summary> Responsible for closing FileReader destroys stream objects and marks unmanaged
        /// resources to be in consistent state
        /// </summary>
        public virtual void Close()
        {
            // Closing either reader closes the shared stream. Close is not wrapped in a try, so an
            // error from it reaches the caller.
            if (m_binaryReader != null)
            {
                m_binaryReader.Close();
            }
            if (m_stringReader != null)
            {
                m_stringReader.Close();
            }
        }
    }
}
