// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/files/FileWriter.cs).
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.files
{
    /// <summary> Supports write operations on files
    /// </summary>

    public class FileWriter : BaseFileWriter
    {
        #region Data Members
        protected FileStream m_filestream;
        protected System.Text.Encoding m_Encoding;

        protected BinaryWriter m_binaryWriter;
        protected StreamWriter m_stringWriter;
        #endregion
        #region Constructors and Destructors

        public FileWriter(FileStream filestream, System.Text.Encoding encoding)
        {
            m_Encoding = encoding;
            m_filestream = filestream;

            m_binaryWriter = new System.IO.BinaryWriter(m_filestream);
            m_stringWriter = new System.IO.StreamWriter(m_filestream, encoding);
        }
        #endregion
        #region Instance Methods
        /// <summary>
        /// Each line gets the platform newline and is flushed to disk before the next line, so a
        /// failure leaves the earlier lines written.
        /// </summary>
        public virtual void Writelines(string[] stringsToWrite)
        {
            int numLines = stringsToWrite.Length;
            try
            {
                lock (m_filestream)
                {
                    for (int i = 0; i < numLines; i++)
                    {
                        m_stringWriter.Write(stringsToWrite[i] + System.Environment.NewLine);
                        m_stringWriter.Flush();
                        m_filestream.Flush();
                    }
                }
            }
            catch (System.IO.IOException)
            {
                throw new EJException(24, "There is not enough space in the medium to continue this operation");
            }
            catch (Exception)
            {
                throw new EJException(7, "Error writing to file");
            }
        }

        /// <summary> Writes the specified bytes to the file. </summary>
        /// <param name="BytesToWrite"> bytes to write into the file </param>

        public virtual void WriteBytes(byte[] BytesToWrite)
        {
            lock (m_filestream)
            {
                try
                {
                    m_binaryWriter.Write(BytesToWrite);
                    m_binaryWriter.Flush();
                    m_filestream.Flush();
                }
                catch (System.IO.IOException)
                {
                    throw new EJException(24, "There is not enough space in the medium to continue this operation");
                }
                catch (Exception)
                {
                    throw new EJException(7, "Error writing to file");
                }
            }
        }

        /// <summary>
        /// Flush errors are ignored. Callers such as GetFileSize rely on it not throwing.
        /// </summary>
        public virtual void Flush()
        {
            try
            {
                m_binaryWriter.Flush();
                m_stringWriter.Flush();
                m_filestream.Flush();
            }
            catch
            {
            }
        }
        
        public virtual void Close()
        {
            try
            {
                if (m_binaryWriter != null)
                {
                    m_binaryWriter.Close();
                }

                if (m_stringWriter != null)
                {
                    m_stringWriter.Close();
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
