// Class FileWriter

using System;
using System.IO;
using System.Text;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{
    /// <summary> FileWriter has methods to write to the file
    /// for example write bytes,writing strings, or flush the file, or close the file
    /// </summary>
    public class FileWriter : BaseFileWriter
    {
        protected FileStream m_filestream;//object of the file


        protected Encoding m_Encoding;
        protected BinaryWriter m_binaryWriter;
        protected StreamWriter m_stringWriter;

        /// <summary> Constructor for FileWriter class
        /// Instantiates the fileWriter class
        /// </summary>
        /// <param name="filestream">File to which the data is to be written</param>
        /// <param name="encoding">EncodingTypw Which has to be use.</param>
        public FileWriter(FileStream filestream, Encoding encoding)
        {
            m_Encoding = encoding;
            m_filestream = filestream;
            // Both writers wrap the same stream. Each write flushes its writer and the stream so
            // that bytes and text land in the order they were written.
            m_binaryWriter = new BinaryWriter(m_filestream);
            m_stringWriter = new StreamWriter(m_filestream, encoding);
        }

        /// <summary> Method which writes strings into the file.
        /// Writes every line of the passed array
        /// </summary>
        /// <param name="stringsToWrite">Lines to be written into the file</param>
        public virtual void Writelines(System.String[] stringsToWrite)
        {
            int len;

            len = stringsToWrite.Length;
            try
            {
                // Locks on the stream shared with WriteBytes, so text and byte writes never
                // interleave part way through.
                lock (m_filestream)
                {
                    for (int i = 0; i < len; i++)
                    {
                        // Each line is flushed on its own, so an error part way through leaves the
                        // earlier lines already in the file.
                        m_stringWriter.Write(stringsToWrite[i] + System.Environment.NewLine);
                        m_stringWriter.Flush();
                        m_filestream.Flush();
                    }
                }
            }
            catch (System.IO.IOException)
            {
                //the disk is full
                throw new EJException(24, "There is not enough space in the medium to continue this operation");
            }
            catch (System.Exception)
            {
                throw new EJException(7, "Error writing to file");
            }
        }


        /// <summary> Method which writes the bytes into the file.
        /// Write the bytes passed in the array
        /// </summary>
        public virtual void WriteBytes(byte[] BytesToWrite)
        {

            lock (m_filestream)
            {
                try
                {
                    m_stringWriter.Flush();
                    m_binaryWriter.Write(BytesToWrite);
                    m_binaryWriter.Flush();
                    m_filestream.Flush();
                }
                catch (System.IO.IOException)
                {
                    //the disk is full
                    throw new EJException(24, "There is not enough space in the medium to continue this operation");
                }
                catch (System.Exception)
                {
                    throw new EJException(7, "Error writing to file");
                }
            }
        }

        /// <summary> Method which flushes the written buffer that is yet to be written into file.
        /// </summary>
        public virtual void Flush()
        {
            // Flush failures are ignored, so a caller cannot tell from this call whether the data
            // reached the file.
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

        /// <summary> Responsible for closing FileWriter destroys stream objects and marks unmanaged
        /// resources to be in consistent state
        /// </summary>
        public virtual void Close()
        {
            try
            {

                // Closing either writer also closes the shared stream. The second close works on a
                // stream that is already closed, and any error it raises is swallowed.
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
    }
}
