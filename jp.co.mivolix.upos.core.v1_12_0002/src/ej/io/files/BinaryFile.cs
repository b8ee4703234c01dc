// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/files/BinaryFile.cs).
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.files
{
	/// <summary> Supports operations on binary files
	/// </summary>

	public class BinaryFile:CommonFile
	{
		protected ContentParser m_ContentParser = null;
        protected HeaderParser m_HeaderParser = null;
        protected BinaryHeaderStruct m_HeaderStruct = null;

		protected readonly long m_MaxFileSize;
        protected long m_LastTransaction = 0L;
        protected int m_CurrentLogNumber = -1;
       	
        #region jp.co.mivolix.upos.core.v14_0001.ej.io.files.BinaryFile
        /// <summary>
        /// Creates the target directory when it is missing and always stores the path with a
        /// trailing backslash, so later names can be appended directly.
        /// </summary>
        public BinaryFile(string strLogicalName, string strDeviceName, string strPortName, string strDirectory
            , long maxfileSize)
		{
			m_iHeaderSize = 1024;
			
			// A zero limit is replaced by 29, which is smaller than the 1024-byte header, so any
			// write to a file built this way fails the size check.
			if (maxfileSize == 0)
			{
				maxfileSize = 29;
			}

			m_MaxFileSize = maxfileSize;

			m_ContentParser = ContentParser.GetInstance();
			m_HeaderParser = HeaderParser.GetInstance();

			m_strLogicalName = strLogicalName;
			m_strDeviceName = strDeviceName;
			m_strPortName = strPortName;
			
			if (System.IO.Directory.Exists(strDirectory))
			{
				m_strDirectory = strDirectory + (strDirectory.EndsWith("\\") ? "" : "\\");
			}
			else
			{
				try
				{
					System.IO.Directory.CreateDirectory (strDirectory);
				}
				catch (System.IO.IOException ioEx)
				{
					// Disk-full is detected by comparing the exception message text, so it only
					// matches the exact wording of that message.
					if (ioEx.Message.Equals ("There is not enough space on the disk.\r\n"))
					{
						throw new EJException(24, "There is not enough space in the medium to continue this operation");
					}
					throw new EJException(4, "Specified Directory does not exist");
				}
				catch (UnauthorizedAccessException)
				{
					throw new EJException(4, "Specified Directory does not exist");
				}
				catch (System.Exception)
				{
					throw new EJException(4, "Specified Directory does not exist");
				}
				m_strDirectory = strDirectory + (strDirectory.EndsWith ("\\") ? "" : "\\");
			}
		}
		
		/// <summary>
		/// Accepts a name with or without the .ejl extension and takes the log number from the
		/// third underscore-separated part, for example "dev_log_12.ejl" gives 12. Returns whether
		/// the file already exists.
		/// </summary>
		public virtual bool InitializeInstance(string strFileName)
        {
            this.m_strFileName = strFileName;
            string newStrFileName = this.m_strFileName;
            newStrFileName += newStrFileName.EndsWith(".ejl") ? "" : ".ejl";
            string[] tok = newStrFileName.Split('_');

            // Passes when either the device part or the logical part matches. A name with fewer
            // than two underscores throws IndexOutOfRangeException here, outside the try block.
            if (tok[0] == m_strDeviceName || tok[1] == m_strLogicalName)
            {
                try
                {
                    m_CurrentLogNumber = int.Parse (tok[2].Substring (0, tok[2].IndexOf (".ejl")));
                }
                catch (Exception)
                {
                    throw new EJException(19, "Log Number in file name is invalid");
                }
            }
            else
            {
                throw new EJException(19, "Filename not in valid format");
            }

            m_strFileName = newStrFileName;
			m_strFullPath = m_strDirectory + m_strFileName;

			IsInitialized = true;
			
			if (System.IO.File.Exists (m_strFullPath))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Builds the name "device_logical_N.ejl" from the number. Returns whether that file
		/// already exists, and rejects negative numbers.
		/// </summary>
		public virtual bool InitializeInstance(int LogNumber)
        {
            if (LogNumber < 0)
            {
                throw new EJException(19, "Log Number is less than zero");
            }
			
            m_strFileName = m_strDeviceName + "_" + m_strLogicalName + "_" + LogNumber.ToString() + ".ejl";
			m_strFullPath = m_strDirectory + m_strFileName;
			m_CurrentLogNumber = LogNumber;
			IsInitialized = true;
			
			if (System.IO.File.Exists (m_strFullPath))
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Picks the highest log number among matching files on disk. Names whose number does not
		/// parse count as -1 and are ignored. With no usable file it selects log 1 and returns
		/// false.
		/// </summary>
		public virtual bool InitializeInstance()
        {
			string[] listName = System.IO.Directory.GetFiles(m_strDirectory, m_strDeviceName + "_" + m_strLogicalName + "_*.ejl");
            int HighestNumber = -1;
            foreach (string name in listName)
            {
                string[] tok = System.IO.Path.GetFileName(name).Split('_');
                int nameNumber = -1;
                try
                {
                    nameNumber = int.Parse(tok[2].Substring(0, tok[2].IndexOf(".ejl")));
                }
                catch (System.Exception)
                {
                }
                
                if (HighestNumber < nameNumber)
                {
                    HighestNumber = nameNumber;
                }
                
            }
            
            IsInitialized = true;
            if (HighestNumber > -1)
            {
                m_CurrentLogNumber = HighestNumber;
                m_strFileName = m_strDeviceName + "_" + m_strLogicalName + "_" + m_CurrentLogNumber.ToString() + ".ejl";
                m_strFullPath = m_strDirectory + m_strFileName;
                return true;
            }
            else
            {
                m_CurrentLogNumber = 1;
                m_strFileName = m_strDeviceName + "_" + m_strLogicalName + "_" + m_CurrentLogNumber.ToString() + ".ejl";
                m_strFullPath = m_strDirectory + m_strFileName;
                return false;
            }
		}
		
		public override void Delete()
		{
			m_ContentParser = null;
			m_HeaderParser = null;
            m_HeaderStruct = null;
			
			base.Delete();
		}

		/// <summary>
		/// Truncates or creates the file, writes the header and pads it with spaces so content
		/// starts at byte m_iHeaderSize. On a header write failure the partial file is removed.
		/// </summary>
		public override void Create(string path)
		{
			this.Close();
			this.CheckIsInitialized();
			
			try
			{
			    m_FilesStream = new System.IO.FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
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

			m_HeaderStruct = new BinaryHeaderStruct ();
			
			m_HeaderStruct.SetPortName(m_strPortName);
			m_HeaderStruct.SetDeviceName(m_strDeviceName);
			m_HeaderStruct.SetFileName (m_strFileName);
			m_HeaderStruct.SetLastTransaction (0L);
			m_HeaderStruct.SetLogNumber (m_CurrentLogNumber);
			m_HeaderStruct.SetRelationFile (m_strDeviceName + "_" + m_strLogicalName + ".ejm");

			string[] strHeaderToWrite = m_HeaderParser.AssembleBinaryHeader (m_HeaderStruct);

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

			m_LastTransaction = 0L;
			// The padding line's own newline is subtracted so that padding plus newline ends
			// exactly at the header size. For example, a 300-byte header with a two-character
			// newline gives 1024 - 300 - 2 = 722 spaces.
			int iPaddingLength = (int)(m_iHeaderSize - this.GetCurrentPosition() - System.Environment.NewLine.Length);
			if (iPaddingLength < 0)
			{
				throw new EJException(19, "Header Size Exceeds limit");
			}
			string[] stringToWrite = new string[1];
			stringToWrite[0] = new string(' ', iPaddingLength);
			m_objFileWriter.Writelines(stringToWrite);
			
			IsOpened = true;
		}

		/// <summary>
		/// Opens an existing log and checks that the header's file name, device, port and log
		/// number match this instance. Any mismatch throws error 3.
		/// </summary>
		public override void Open(string path)
		{
			this.Close();
			this.CheckIsInitialized();

			try
			{
				m_FilesStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.ReadWrite);
			}
			catch (UnauthorizedAccessException)
			{
			    // If the file exists and it is a hidden/read only file.
			    throw new EJException (4, "File access error");
			}
			catch (System.IO.FileNotFoundException)
			{
			    throw new EJException (4, "The file cannot be accessed");
			}
			catch
			{
				throw new EJException(5, "Error opening a file");
			}

			m_objFileReader = new FileReader(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			m_objFileWriter = new FileWriter(m_FilesStream, System.Text.UTF7Encoding.UTF7);
            
			// The header is read as eight text lines, so the parser and AssembleBinaryHeader must
			// agree on that line count.
			this.SetAbsolutePosition(0);

			string[] header = m_objFileReader.Readlines(8);

			m_HeaderStruct = m_HeaderParser.ParseBinaryHeader (header);
			
			if (this.m_HeaderStruct.GetFileName () != m_strFileName)
			{
				base.Close();
				throw new EJException(3, "Error verifying marker file header");
			}
			
			if (this.m_HeaderStruct.GetDeviceName () != m_strDeviceName)
			{
				base.Close();
				throw new EJException(3, "Error verifying marker file header");
			}
			
			if (m_HeaderStruct.GetPortName() != m_strPortName)
			{
				base.Close();
				throw new EJException(3, "Error verifying marker file header");
			}

			long file_size = this.GetFileSize();
			// When the stored last-transaction offset disagrees with the file length, the actual
			// length wins, for example a 5000-byte file gives 5000 - 1024 = 3976.
			if (m_HeaderStruct.GetLastTransaction() + m_iHeaderSize != file_size)
			{
				this.m_HeaderStruct.SetLastTransaction(file_size - m_iHeaderSize);
			}
			
			if (this.m_HeaderStruct.GetLogNumber () != m_CurrentLogNumber)
			{
				base.Close();
				throw new EJException(3, "Error verifying marker file header");
			}
			
			m_LastTransaction = m_HeaderStruct.GetLastTransaction ();

			IsOpened = true;
			// read the padding 
			m_objFileReader.Readlines (1);
		}
        /// <summary> Writes the JournalPrinter Content
        /// <param name="contentStruct">the content to write</param>
        /// </summary>

		public virtual void WriteContent(BinaryContentStruct contentStruct)
		{
			this.CheckIsOpenedAndInitialized();

			byte [] assembledString = m_ContentParser.AssembleBinaryContent (contentStruct);
			this.WriteContent (assembledString);
		}
		
		/// <summary>
		/// Appends raw bytes at end of file. The limit counts the whole file, header included, and
		/// a write is refused rather than split.
		/// </summary>
		public virtual void WriteContent(byte[] bytesToWrite)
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
			catch (EJException ejEx)
			{
				// A full medium closes the file, which rewrites the header with the last
				// transaction count from before this failed write.
				if (ejEx.GetErrorCode () == 24)
				{
					this.Close ();
				}
				throw;
			}

			m_LastTransaction += bytesToWrite.Length;
		}
		
		/// <summary>
		/// Each record starts with a 4-byte length that includes those 4 bytes. The returned array
		/// keeps that prefix, and a length below 4 or past end of file throws error 8.
		/// </summary>
		public virtual byte[] ReadContentBytes ()
		{
			this.CheckIsOpenedAndInitialized();
			byte[] headerbytes = m_objFileReader.ReadBytes (4);
			int contentSize = m_ContentParser.ToInt (headerbytes);
			if (contentSize < 4 || contentSize - 4 > this.GetFileSize() - this.GetCurrentPosition())
			{
				throw new EJException(8, "Error reading from a file");
			}
			byte[] readbytes = new byte [contentSize];
			Buffer.BlockCopy(headerbytes, 0, readbytes, 0, 4);
			byte[] contentBytes = new byte[contentSize - 4];
			
			lock (m_FilesStream)
				contentBytes = m_objFileReader.ReadBytes (contentSize - 4);

			if (contentBytes == null || contentBytes.Length != contentSize - 4)
			{
				throw new EJException(8, "Error reading from a file");
			}

			Buffer.BlockCopy(contentBytes, 0, readbytes, 4, contentSize-4);

			return readbytes;
		}

		public virtual BinaryContentStruct ReadContent ()
		{
			this.CheckIsOpenedAndInitialized();
			byte[] bytes = this.ReadContentBytes();
			return m_ContentParser.ParseBinaryContent (bytes);
		}
		
		/// <summary>
		/// Rewrites the header at offset 0 so the stored last-transaction value matches what was
		/// written. Header write errors are swallowed so the streams are always closed.
		/// </summary>
		public override void Close()
		{
			if (m_FilesStream == null)
				return;

			lock (m_FilesStream)
			{
				try
				{
					this.SetAbsolutePosition (0);
					if (m_HeaderStruct != null)
					{
						this.m_HeaderStruct.SetLastTransaction (m_LastTransaction);

						string[] newHeader = m_HeaderParser.AssembleBinaryHeader (m_HeaderStruct);
						if (m_objFileWriter != null)
						{
							m_objFileWriter.Writelines (newHeader);
						}
					}
				}
				catch
				{
					;
				}
				finally
				{
					base.Close();
				}
			}
		}

		public virtual int GetCurrentLogNumber()
		{
		    this.CheckIsOpenedAndInitialized();
            return m_CurrentLogNumber;
		}

        public virtual long GetLastTransaction ()
        {
            this.CheckIsOpenedAndInitialized();
            return m_LastTransaction;
        }
        #endregion
    }
}
