/*
 * Reads a shared FileStream through two views: a StreamReader in the given encoding for header and
 * marker lines, and a BinaryReader for length-prefixed records. Each read locks the stream and
 * turns any failure into EJException code 8, so callers see a single error type.
 */
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files
{
    /// <summary> Supports read operations on files
    /// </summary>

    public class FileReader : BaseFileReader
    {
        #region Data Members
        protected FileStream m_filestream;
        protected System.Text.Encoding m_Encoding;

        protected BinaryReader m_binaryReader;
        protected StreamReader m_stringReader;

        #endregion
        #region Constructors and Destructors

        public FileReader(FileStream filestream, System.Text.Encoding encoding)
        {
            m_Encoding = encoding;
            m_filestream = filestream;

            // Both readers sit on the same stream, so a read through one moves the position seen
            // by the other.
            m_binaryReader = new System.IO.BinaryReader(filestream);
            m_stringReader = new System.IO.StreamReader(filestream, encoding);
        }
        #endregion
        #region Instance Methods

        /// <summary>
        /// Returns exactly numberofLinesToRead entries; ReadLine returns null at end of stream, so
        /// entries past the end are null.
        /// </summary>
        public virtual string[] Readlines(int numberofLinesToRead)
        {
            string[] stringRead = new string[numberofLinesToRead];
            try
            {
                lock(m_filestream)
                {
                    for (int i = 0; i < numberofLinesToRead; i++)
                    {
                        stringRead[i] = m_stringReader.ReadLine();
                    }
                }
            }
            catch (Exception)
            {
                throw new EJException(8, "Error reading from a file");
            }
            return stringRead;
        }

        /// <summary>
        /// BinaryReader.ReadBytes can return fewer bytes than asked for at end of stream, so
        /// callers compare the length.
        /// </summary>
        public virtual byte[] ReadBytes(int numberofBytesToRead)
        {
            try
            {
                lock (m_filestream)
                {
                    return m_binaryReader.ReadBytes(numberofBytesToRead);
                }
            }
            catch (Exception)
            {
                throw new EJException(8, "Error reading from a file");
            }
        }
        
        /// <summary>
        /// Closing either reader also closes the underlying stream.
        /// </summary>
        public virtual void Close()
        {
            if (m_binaryReader != null)
                m_binaryReader.Close ();

            if (m_stringReader != null)
                m_stringReader.Close ();
        }
        #endregion
    }
}
