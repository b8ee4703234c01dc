// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/files/MarkerFile.cs).
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.files
{
	/// <summary> Supports operations on marker files
	/// </summary>

	public class MarkerFile : CommonFile
	{
		protected ContentParser m_ContentParser = null;
        protected HeaderParser m_HeaderParser = null;
		protected MarkerHeaderStruct m_HeaderStruct = null;
		protected readonly long m_MaxFileSize;


		#region jp.co.mivolix.upos.core.v14_0001.ej.io.files.MarkerFile

        /// <summary>
        /// Unlike BinaryFile, a missing directory is not created here and throws error 19.
        /// </summary>
        public MarkerFile(string strLogicalName, string strDeviceName, string strPortName, string strDirectory,
			 long maxfileSize)
		{
			m_iHeaderSize = 1024;
			if (maxfileSize == 0)
			{
				maxfileSize = long.MaxValue;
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
				throw new EJException(19, "Specified Directory does not exist");
			}
		}

		/// <summary>
		/// Only the single name "device_logical.ejm" is accepted, with or without the extension.
		/// Returns whether it exists.
		/// </summary>
		public virtual bool InitializeInstance(string strFileName)
        {
			strFileName += (strFileName.EndsWith(".ejm") ? "" : ".ejm");

			if (strFileName != m_strDeviceName + "_" + m_strLogicalName + ".ejm")
			{
				throw new EJException(19, "Specified file does not exist");
			}

            m_strFileName = strFileName;
			m_strFullPath = m_strDirectory + m_strFileName;

			IsInitialized = true;
			
			if (System.IO.File.Exists (m_strFullPath))
			{
				return true;
			}
			return false;
		}
		
		public virtual bool InitializeInstance()
        {
			m_strFileName = m_strDeviceName + "_" + m_strLogicalName + ".ejm";
			m_strFullPath = m_strDirectory + m_strFileName;

			IsInitialized = true;
			
			if (System.IO.File.Exists (m_strFullPath))
			{
				return true;
			}
			return false;
		}
		
		public override void Delete()
		{
			m_ContentParser = null;
			m_HeaderParser = null;
			m_HeaderStruct = null;

			base.Delete();
		}

		/// <summary>
		/// Same layout as the log file: header lines, then space padding up to m_iHeaderSize, then
		/// entries.
		/// </summary>
		public override void Create(string path)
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
			
			m_HeaderStruct = new MarkerHeaderStruct ();
			
			m_HeaderStruct.SetPortName(m_strPortName);
			m_HeaderStruct.SetDeviceName(m_strDeviceName);
			m_HeaderStruct.SetFileName (m_strFileName);

            string[] strHeaderToWrite = m_HeaderParser.AssembleMarkerHeader(m_HeaderStruct);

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

		public override void Open(string path)
		{
			base.Open(path);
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
			    throw new EJException (4, "File access error");
			}
			catch
			{
				throw new EJException(5, "Error opening a file");
			}

			m_objFileReader = new FileReader(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			m_objFileWriter = new FileWriter(m_FilesStream, System.Text.UTF7Encoding.UTF7);
			
			// The marker header is five text lines, which must match AssembleMarkerHeader.
			string[] header = m_objFileReader.Readlines(5);

			m_HeaderStruct = m_HeaderParser.ParseMarkerHeader (header);
			
			if (this.m_HeaderStruct.GetFileName () != m_strFileName)
			{
				throw new EJException(3, "Error verifying marker file header");
			}
			
			if (m_HeaderStruct.GetDeviceName() != m_strDeviceName)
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
		/// Appends one entry as a text line. The size check uses the UTF-7 byte count without the
		/// newline, so a file can grow by up to the newline length past the limit.
		/// </summary>
		public virtual void WriteContent(MarkerContentStruct contentStruct)
		{
			this.CheckIsOpenedAndInitialized();
			
			lock (m_FilesStream)
			{
				string[] assembledString = new string[1];
                assembledString[0] = m_ContentParser.AssembleMarkerContent(contentStruct);

				try
				{
					lock (m_FilesStream)
					{
                        //make sure the file pointer is at the end
                        if (GetFileSize() != GetCurrentPosition() )
                        {
                            m_FilesStream.Seek(0, SeekOrigin.End);
                        }
                    } 
				}
				catch
				{
				    throw new EJException (21, "The file cannot be accessed");
				}
				System.Text.UTF7Encoding ut7 = new System.Text.UTF7Encoding();
				int chars = ut7.GetByteCount(assembledString[0]);
				if (this.GetFileSize() + chars > m_MaxFileSize)
				{
					//Exception: max file size reached:
					throw new EJException(9, "The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
				}
				m_objFileWriter.Writelines(assembledString);
			}
		}
		
		/// <summary>
		/// Reads one line per entry. The array is never null, so at end of file a null line is
		/// passed to the parser.
		/// </summary>
		public virtual MarkerContentStruct ReadContent ()
		{
			this.CheckIsOpenedAndInitialized();
			
			lock (m_FilesStream)
			{
				string[] readstr = new string [1];
				readstr = m_objFileReader.Readlines (1);
				if (readstr == null) { 
					return null;
				}
                return m_ContentParser.ParseMarkerContent(readstr[0]);
			}
		}
		#endregion
	}
}
