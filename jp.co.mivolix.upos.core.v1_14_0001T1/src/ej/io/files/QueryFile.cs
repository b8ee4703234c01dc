/*
 * Manages a query file that may live outside the journal directory, with the same 1024-byte text
 * header region as the other files followed by length-prefixed binary records. InitializeInstance
 * takes a relative name or a rooted path. Create writes the header and padding and deletes the
 * file if either write fails. Open also accepts a header naming the compatible device given to the
 * constructor. WriteContent appends raw bytes within m_MaxFileSize, and ReadContent reads one
 * record and parses it; no content count is tracked, and Close is inherited from CommonFile.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files
{
	/// <summary> Supports operations on query files
	/// </summary>

	public class QueryFile : CommonFile
	{
        protected ContentParser m_ContentParser = null;
        protected HeaderParser m_HeaderParser = null;
		protected QueryHeaderStruct m_HeaderStruct = null;
		protected readonly long m_MaxFileSize;
		
		/// <summary>
		/// Second device name that Open accepts in the header.
		/// </summary>
		protected string m_strCompatibleDeviceName;

		#region jp.co.mivolix.upos.core.v14_0001.ej.io.files.QueryFile

        /// <summary>
        /// A zero size limit becomes 29, and a missing directory gives code 19.
        /// </summary>
        public QueryFile(string strLogicalName, string strDeviceName, string strPortName, string strDirectory,
            long maxfileSize, string strCompatibleDevice)
		{
			m_iHeaderSize = 1024;
			
			if (maxfileSize == 0)
			{
				maxfileSize = 29;
			}

            m_ContentParser = ContentParser.GetInstance();
            m_HeaderParser = HeaderParser.GetInstance();

			m_strLogicalName = strLogicalName;
			m_strDeviceName = strDeviceName;
			m_strPortName = strPortName;
			m_MaxFileSize = maxfileSize;
			m_strCompatibleDeviceName = strCompatibleDevice;

			if (System.IO.Directory.Exists(strDirectory))
			{
				m_strDirectory = strDirectory + (strDeviceName.EndsWith("\\") ? "" : "\\");
			}
			else
			{
				throw new EJException(19, "Specified directory does not exist");
			}
		}

		/// <summary>
		/// A relative name is joined to m_strDirectory with a backslash. A rooted path replaces
		/// both directory and name, so "C:\data\query1" gives directory "C:\data" and name
		/// "query1". Returns whether the file exists.
		/// </summary>
		public virtual bool InitializeInstance(string strFileName)
		{
			if (!Path.IsPathRooted(strFileName))
			{
				m_strFileName = strFileName;
				m_strFullPath = m_strDirectory + "\\" + m_strFileName;
			}
			else
			{
				System.IO.FileInfo info = new FileInfo(strFileName);
				m_strDirectory = info.DirectoryName;
				m_strFileName = info.Name;
				m_strFullPath = strFileName;
			}

			IsInitialized = true;
			
			if (System.IO.File.Exists (m_strFullPath))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Unlike the other Create methods, guards both the header write and the padding write: on
		/// failure the file is closed and deleted, and code 24 becomes code 18.
		/// </summary>
		public override void  Create(string path)
		{
			this.Close();
			this.CheckIsInitialized();
			
			try
			{
			    m_FilesStream = new System.IO.FileStream (path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			}
			catch (UnauthorizedAccessException)
			{
			    // If the file exists and it is a hidden/read only file.
			    throw new EJException (4, "File access error");
			}
			catch
			{
				throw new EJException(6, "Error creating a file");
			}
			
			m_objFileReader = new FileReader(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			m_objFileWriter = new FileWriter(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			
			m_HeaderStruct = new QueryHeaderStruct ();
			
			m_HeaderStruct.SetPortName(m_strPortName);
			m_HeaderStruct.SetDeviceName(m_strDeviceName);
			m_HeaderStruct.SetFileName (m_strFileName);
			string[] strHeaderToWrite = m_HeaderParser.AssembleQueryHeader (m_HeaderStruct);

            try
            {
                m_objFileWriter.Writelines(strHeaderToWrite);
            }
            catch (EJException ex)
            {
                this.Close();
                System.IO.File.Delete(path);
                if (ex.GetErrorCode() == 24)
                {
                    throw new EJException(18, "The medium is full");
                }
                throw;
            }
            catch (Exception)
            {
                this.Close();
                System.IO.File.Delete(path);
                throw;
            }

            // Padding fills the header region, counting the trailing newline, so records start at
            // m_iHeaderSize.
            int iPaddingLength = (int)(m_iHeaderSize - this.GetCurrentPosition() - System.Environment.NewLine.Length);
			if (iPaddingLength < 0) {
				throw new EJException(19, "Header Size Exceeds limit");
			}
			string[] stringToWrite = new string[1];
			stringToWrite[0] = new string(' ', iPaddingLength);
            try
            {
                m_objFileWriter.Writelines(stringToWrite);
            }
            catch (EJException ex)
            {
                this.Close();
                System.IO.File.Delete(path);
                if (ex.GetErrorCode() == 24)
                {
                    throw new EJException(18, "The medium is full");
                }
                else
                {
                    throw;
                }
            }
            catch (Exception)
            {
                this.Close();
                System.IO.File.Delete(path);
                throw;
            }

			IsOpened = true;
		}

		/// <summary>
		/// A missing file gives code 1 here; access denial gives code 4 and other open failures
		/// code 5. Reads five header lines and then the padding line.
		/// </summary>
		public override void  Open(string path)
		{
			this.Close();
			this.CheckIsInitialized();

			try
			{
			    m_FilesStream = new System.IO.FileStream (path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
			}
			catch (UnauthorizedAccessException)
			{
			    // If the file exists and it is a hidden/read only file.
			    throw new EJException (4, "File access error");
			}
			catch (System.IO.FileNotFoundException)
			{
			    throw new EJException (1, "File name not found");
			}
			catch
			{
				throw new EJException(5, "Error opening a file");
			}

			m_objFileReader = new FileReader(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			m_objFileWriter = new FileWriter(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			
			string[] header = m_objFileReader.Readlines(5);

			m_HeaderStruct = m_HeaderParser.ParseQueryHeader (header);
			
			if (this.m_HeaderStruct.GetFileName () != m_strFileName)
			{
				throw new EJException(3, "Error verifying marker file header");
			}
			
			// A header naming either m_strDeviceName or m_strCompatibleDeviceName passes.
			if (this.m_HeaderStruct.GetDeviceName () != m_strDeviceName && this.m_HeaderStruct.GetDeviceName () != m_strCompatibleDeviceName)
			{
				throw new EJException(3, "Error verifying marker file header");
			}
			
			if (m_HeaderStruct.GetPortName() != m_strPortName)
			{
				throw new EJException(3, "Error verifying marker file header");
			}

			// read the padding
			m_objFileReader.Readlines (1);
			
			IsOpened = true;
		}

		/// <summary>
		/// Same size check and end-of-file append as BinaryFile.WriteContent, but without a running
		/// content count. A full medium (code 24) closes the file before rethrowing.
		/// </summary>
		public virtual void WriteContent (byte[] bytesToWrite)
		{
			this.CheckIsOpenedAndInitialized();
			//Make sure the file does NOT exceed the max file size
			if (this.GetFileSize() + bytesToWrite.Length > m_MaxFileSize)
			{
				//Exception: max file size reached:
				throw new EJException(9, "The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
			}

			try
			{
				lock (m_FilesStream)
				{
					//make sure the file pointer is at the end
		            if (GetFileSize () != GetCurrentPosition ())
                    {
                        m_FilesStream.Seek (0, SeekOrigin.End);
                    }

					m_objFileWriter.WriteBytes(bytesToWrite);
				}
			}
			catch (EJException ue)
			{
				if (ue.GetErrorCode () == 24)
				{
					this.Close ();
				}
				throw;
			}
		}
		
		/// <summary>
		/// Reads one record: a 4-byte prefix that counts itself, then the rest; a prefix of 12
		/// reads 8 more bytes. A bad prefix or a short read gives code 8, and the full record is
		/// parsed into a BinaryContentStruct.
		/// </summary>
		public virtual BinaryContentStruct ReadContent ()
		{
			// read first 4 bytes
			this.CheckIsOpenedAndInitialized();
			byte[] headerbytes = m_objFileReader.ReadBytes (4);
			//Get the size of the content
			int contentSize = m_ContentParser.ToInt (headerbytes);
			if (contentSize < 4 || contentSize - 4 > this.GetFileSize() - this.GetCurrentPosition())
			{
				throw new EJException(8, "Error reading from a file");
			}
			byte[] readbytes = new byte [contentSize];
			Buffer.BlockCopy(headerbytes, 0, readbytes, 0, 4);
			
			// read remaining bytes
			lock (m_FilesStream)
			{
				// Reading the remainder under the lock keeps other locked users from moving the
				// position mid-record.
				byte[] contentBytes = m_objFileReader.ReadBytes(contentSize-4);
				if (contentBytes == null || contentBytes.Length != contentSize - 4)
				{
					throw new EJException(8, "Error reading from a file");
				}
				Buffer.BlockCopy(contentBytes, 0, readbytes, 4, contentSize-4);
			}

			return m_ContentParser.ParseBinaryContent (readbytes);
		}
		#endregion
	}
}
