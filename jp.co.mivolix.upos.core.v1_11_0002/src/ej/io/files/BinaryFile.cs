using System;
using System.IO;
using System.Text;

using jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.files
{
	/// <summary>
	/// Binary electronic-journal log file named
	/// "&lt;device&gt;_&lt;logical&gt;_&lt;number&gt;.ejl", with a fixed 1024-byte text header
	/// followed by length-prefixed binary transaction records.
	/// </summary>
	public class BinaryFile:CommonFile
	{
		protected ContentParser m_ContentParser;
		protected HeaderParser	m_HeaderParser	;	
		protected BinaryHeaderStruct m_HeaderStruct;
		/// <summary>
		/// Upper bound on the whole file size in bytes, header included, checked before every
		/// append.
		/// </summary>
		protected readonly long m_MaxFileSize	;
		/// <summary>
		/// Bytes of transaction data written after the header; it is stored back into the header on
		/// Close.
		/// </summary>
		protected long m_LastTransaction;
		/// <summary>
		/// Stays -1 until one of the InitializeInstance overloads sets it.
		/// </summary>
		protected int m_CurrentLogNumber=-1;
		/// <param name="strLogicalName"></param>
		/// <param name="strDeviceName"></param>
		/// <param name="strPortName"></param>
		/// <param name="strDirectory"></param>
		/// <param name="maxfileSize"></param>
		public BinaryFile(
			string strLogicalName,
			string strDeviceName,
			string strPortName,
			string strDirectory,
			long maxfileSize
		)
		{
			// The header area is padded to exactly this many bytes in Create, so record data
			// always starts at offset 1024.
			m_iHeaderSize=1024;
			// A zero size is replaced by a default, so callers can pass 0 to mean "not
			// configured".
			if(maxfileSize==0)
			{
				maxfileSize=0x1D;
			}
			m_MaxFileSize	= maxfileSize;
			m_ContentParser=ContentParser.GetInstance();
			m_HeaderParser=HeaderParser.GetInstance();

			m_strLogicalName	= strLogicalName;
			m_strDeviceName		= strDeviceName;
			m_strPortName		= strPortName;

			if(Directory.Exists(strDirectory))
			{
				// A trailing backslash is ensured so that file names can be appended directly to
				// form full paths.
				m_strDirectory	= strDirectory + ( strDirectory.EndsWith("\\") ? "": "\\" );
			}
			else
			{
				try
				{
					Directory.CreateDirectory(strDirectory);
				}
				catch(IOException e)
				{
					// Disk-full is detected only by comparing the exception message text, so the
					// match depends on the system language and message wording.
					if(e.Message.Equals("There is not enough space on the disk.\r\n"))
					{
						//Indication of insufficiency of free space
						throw new EJException(EJException.EJ_E_INSUFF_SPACE,
							"There is not enough space in the medium to continue this operation");
					}
					else
					{
						// The specified directory is unknown or read-only.
						throw new EJException(EJException.EJ_E_INVALID_DIR,
							"Specified Directory does not exist");
					}	
				}
				catch(UnauthorizedAccessException)
				{
					// The specified directory is unknown or read-only.
					throw new EJException(EJException.EJ_E_INVALID_DIR,
						"Specified Directory does not exist");
				}
				catch(Exception)
				{
					// The specified directory is unknown.
					throw new EJException(EJException.EJ_E_INVALID_DIR,
						"Specified Directory does not exist");
				}
		
	
				m_strDirectory	= strDirectory + ( strDirectory.EndsWith("\\") ? "": "\\" );
			}
		}
		
		/// <summary>If user gives information of only of the three files(Marker,Binary & Query)
		/// This can be called to set information about rest of the two files and the directory
		/// Exception is thrown if the Filename is in wrong format</summary>
		/// <param name="strFileName">FileName of Log</param>
		/// <returns>Returns True if File Already Exists'
		/// Returns False if File Doesn't Exsist</returns>
		public virtual bool InitializeInstance(string strFileName)
		{
			m_strFileName = strFileName;

			string strFile=m_strFileName;
            
			strFile=strFile + (strFile.EndsWith(".ejl")?"":".ejl");
            
			string[] strParsedName;
            char[] delimiters = new char[1];
            delimiters[0] = '_';
			strParsedName = strFile.Split(delimiters);
			// Only one of the two name parts has to match, and the parts are compared in
			// logical-then-device order, which is the reverse of the order used when names are
			// built.
			if( (strParsedName[0]==m_strLogicalName)
				|| (strParsedName[1]==m_strDeviceName))
			{
				try
				{
					// The number is the text between the second underscore and ".ejl"; for example
					// "DEV_LOG_12.ejl" gives 12.
					m_CurrentLogNumber = int.Parse(strParsedName[2].Substring(0, strParsedName[2].IndexOf(".ejl")));
				}
				catch(System.Exception)
				{
					throw new EJException(EJException.EJ_E_ILLEGAL, 
						"Log Number in file name is invalid");
				}
			}
			else
			{
				throw new EJException(EJException.EJ_E_ILLEGAL,
					"Filename not in valid format");
			}
			m_strFileName = strFile;
			m_strFullPath = m_strDirectory + m_strFileName;
			IsInitialized =true;
			if(File.Exists(m_strFullPath))
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		/// <summary>If user gives information of the Log number
		/// This can be called to set information about rest of the two files and the directory
		/// </summary>
		/// <param name="LogNumber">Number of log file</param>
		/// <returns>Returns True if File Already Exists'
		/// Returns False if File Doesn't Exsist</returns>
		public virtual bool InitializeInstance(int LogNumber)
		{
			if(LogNumber < 0)
			{
				throw new EJException(EJException.EJ_E_ILLEGAL, 
					"Log Number is less than zero");
			}
			// The name is built as device_logical_number, so for device "DEV", logical "LOG" and
			// number 3 this gives "DEV_LOG_3.ejl".
			m_strFileName = m_strDeviceName + "_" + m_strLogicalName + "_" + LogNumber + ".ejl";
			m_strFullPath =	m_strDirectory + m_strFileName;
			m_CurrentLogNumber = LogNumber;
			IsInitialized	= true;

			if(File.Exists(m_strFullPath))
			{
				return true;
			}
			else
			{
				return false;
			}

		}

		/// <summary>Initialize this instance...
		/// Must be called Before calling any methods
		/// Can be called only once.
		/// Checks and sets information about other files relating to this instance</summary> 
		/// <returns>Returns True if File Already Exists'
		/// Returns False if File Doesn't Exsist</returns>
		public virtual bool InitializeInstance()
		{
			// Scans the directory for this device and logical name and selects the highest log
			// number found.
			string[] strFiles=Directory.GetFiles(m_strDirectory,m_strDeviceName + "_" + m_strLogicalName + "_*.ejl");

			int LogNumber=-1;
			string[] strParsedString;
			int TempLogNumber=-1;

			foreach(string strFile in strFiles)
			{
				char[] delimiters = new char[1];
				delimiters[0] = '_';
				strParsedString = Path.GetFileName(strFile).Split(delimiters);
				TempLogNumber=-1;
				try
				{
					// A file whose number part does not parse is skipped and keeps TempLogNumber
					// at -1, so it never wins the maximum.
					TempLogNumber = int.Parse(strParsedString[2].Substring(0, strParsedString[2].IndexOf(".ejl")));
				}
				catch(System.Exception)
				{
				}
				if(LogNumber<TempLogNumber)
				{
					LogNumber=TempLogNumber;
				}
			}
			IsInitialized=true;
			if(LogNumber>-1)
			{
				m_CurrentLogNumber=LogNumber;
				m_strFileName = m_strDeviceName + "_" + m_strLogicalName + "_" + m_CurrentLogNumber + ".ejl";
				m_strFullPath =	m_strDirectory + m_strFileName;
				return true;
			}
			else
			{
				// When no log file exists yet, numbering starts at 1 and the method reports that
				// no file exists.
				m_CurrentLogNumber=1;
				m_strFileName = m_strDeviceName + "_" + m_strLogicalName + "_" + m_CurrentLogNumber + ".ejl";
				m_strFullPath =	m_strDirectory + m_strFileName;
				return false;
			}
		}
 
		///<summary>Deletes the entire File
		///You should send out events before this...since This message will be lost
		///once the object is deleted</summary>
		public override void Delete()
		{
			m_ContentParser=null;
			m_HeaderParser=null;
			m_HeaderStruct=null;
			base.Delete();
		}
		///<summary>Creates a new binary file
		///If already exists....then it will be completely erased
		///...a new header will be written
		///After new file is created the current pointer will be
		///positioned just after the header</summary>
		///<param name="path">name of the file to be created</param>
		public override void Create(string path)
		{
			// Any stream this instance already holds is closed first, which also flushes its
			// header, before the member is replaced.
			Close();	//Because immediately after this...this file will be assigned to the member
			CheckIsInitialized();
			try{
				m_FilesStream	=  new FileStream(path,FileMode.Create,FileAccess.ReadWrite);
			}
			catch(UnauthorizedAccessException)
			{
				throw new EJException(EJException.EJ_E_INVALID_DIR,
					"File access error");
			}
			catch (System.Exception)
			{
				throw new EJException(EJException.EJ_E_CREATE, "Error creating a file");
			}
			m_objFileReader	=	new FileReader(m_FilesStream,Encoding.UTF7);
			m_objFileWriter	=	new FileWriter(m_FilesStream,Encoding.UTF7);
			m_HeaderStruct	=	new BinaryHeaderStruct();
			m_HeaderStruct.SetPortName(m_strPortName);
			m_HeaderStruct.SetDeviceName(m_strDeviceName);
			m_HeaderStruct.SetFileName(m_strFileName);
			m_HeaderStruct.SetLastTransaction(0);
			m_HeaderStruct.SetLogNumber(m_CurrentLogNumber);
			m_HeaderStruct.SetRelationFile(m_strDeviceName + "_" + m_strLogicalName + ".ejm");
		
			string[] strArrHeader = m_HeaderParser.AssembleBinaryHeader(m_HeaderStruct);
			try
			{
				m_objFileWriter.Writelines(strArrHeader);
			}
			catch(Exception e)
			{
				Close();
				// A header that could not be fully written is removed so that no half-created log
				// file is left behind.
				File.Delete(path);
				if(e is EJException && ((EJException)e).GetErrorCode() == EJException.EJ_E_INSUFF_SPACE)
				{
					throw new EJException(18,"The medium is full");
				}
				throw;
			}
			// The file now holds only the header, so there is no transaction data yet.
			m_LastTransaction=0;		//because Header has been written
			// Space padding fills the header up to m_iHeaderSize, and the newline written by
			// Writelines is allowed for. For example, a 300-byte header gives 1024 - 300 - 2 = 722
			// spaces.
			int deficit =(int)(m_iHeaderSize-GetCurrentPosition() - Environment.NewLine.Length);
			if(deficit<0)
			{
				throw new EJException(EJException.EJ_E_ILLEGAL,"Header Size Exceeds limit");
			}
			string strSpace=new string(' ',deficit);
			string[] strArrSpaces={strSpace};
			m_objFileWriter.Writelines(strArrSpaces);

			this.IsOpened=true;

		
		}
		/// <summary>Opens the specified filename....Filename should have been set before calling this method
		/// Read The header and sets the header contents structure
		/// Sets the file pointer as the first character after the header
		/// </summary>
		/// <param name="path">Path of the file to be opened</param>
		public override void Open(String path)
		{
			Close();//Because immediately after this...this file will be assigned to the member
			CheckIsInitialized();
			try{
				m_FilesStream			= new FileStream(path,FileMode.Open,FileAccess.ReadWrite);
			}
			catch(UnauthorizedAccessException)
			{
				throw new EJException(EJException.EJ_E_INVALID_DIR,
					"File access error");
			}
			catch(FileNotFoundException)
			{
				throw new EJException(EJException.EJ_E_INVALID_DIR,
					"The file cannot be accessed");
			}
			catch(Exception)
			{
				throw new EJException(EJException.EJ_E_NOT_EXIST,
					"Error opening a file");
			}
			m_objFileReader			= new FileReader(m_FilesStream,Encoding.UTF7);
			m_objFileWriter			= new FileWriter(m_FilesStream,Encoding.UTF7);
			SetAbsolutePosition(0);
			//Read The Header
			string[] strArrHeader	= m_objFileReader.Readlines(8);
			m_HeaderStruct			= m_HeaderParser.ParseBinaryHeader(strArrHeader);

			//First Validate that file is the same as its name..
			if(m_HeaderStruct.GetFileName() != m_strFileName)
			{
				base.Close();
				throw new EJException(EJException.EJ_E_FORMAT,"Error verifying marker file header");
			}
			//Second.. Verify the Device
			if(m_HeaderStruct.GetDeviceName() != m_strDeviceName)
			{
				base.Close();
				throw new EJException(EJException.EJ_E_FORMAT,"Error verifying marker file header");
			}
			//Third.. Verify the Port
			if(m_HeaderStruct.GetPortName() != m_strPortName)
			{
				base.Close();
				throw new EJException(EJException.EJ_E_FORMAT,"Error verifying marker file header");
			}
			//Fourth...Verify the Last Transaction against the file size
			long size=GetFileSize();
			// If the recorded data length disagrees with the real file size, the file size wins.
			// For example, a 5000-byte file gives a last transaction of 3976.
			if (m_HeaderStruct.GetLastTransaction() + m_iHeaderSize != size) {
				m_HeaderStruct.SetLastTransaction(size - m_iHeaderSize);
			}
			//Fifth... Verify the Log Number also
			if(m_HeaderStruct.GetLogNumber() != m_CurrentLogNumber)
			{
				base.Close();
				throw new EJException(EJException.EJ_E_FORMAT,"Error verifying marker file header");
			}
			m_LastTransaction =  m_HeaderStruct.GetLastTransaction();
			IsOpened=true;
			// Reads the padding line, so the position is left just after the header.
			m_objFileReader.Readlines(1);
		}
		/// <summary>Writes the content....at the end of the file
		/// by converting into a byte array
		/// </summary>
		/// <param name="contentStruct">Transaction with all fields set..</param>
		public virtual void WriteContent(BinaryContentStruct contentStruct)
		{
			CheckIsOpenedAndInitialized();
			byte[] writebytes= m_ContentParser.AssembleBinaryContent(contentStruct);
			WriteContent(writebytes);
		}
		/// <summary>Writes the byte array at the end of the file
		/// Increments the Current Pointer at the end of the written byte array
		/// </summary>
		/// <param name="bytesToWrite"></param>
		public virtual void WriteContent(Byte[] bytesToWrite)
		{
			CheckIsOpenedAndInitialized();

			// The limit check uses the whole file size, header included. A write that would go
			// past m_MaxFileSize is refused before any byte is written.
			if(GetFileSize() + bytesToWrite.Length > m_MaxFileSize)
			{
				//The size of the transaction to be written exceeds the maximum file size
				throw new EJException(EJException.EJ_E_EXCEED_FILESIZE,
					"The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
			}

			try 
			{
				lock(m_FilesStream)
				{
					// Appends always go to the end of the file, even when a reader has moved the
					// shared position.
					if(GetFileSize() != GetCurrentPosition())
					{
						m_FilesStream.Seek(0,SeekOrigin.End);
					}
					m_objFileWriter.WriteBytes(bytesToWrite);
				}
			}
			catch(EJException e)
			{
				if(e.GetErrorCode()==EJException.EJ_E_INSUFF_SPACE)
				{
					// On disk-full the file is closed, which rewrites the header with the last
					// good data length, and the error is then rethrown.
					Close();
					throw;
				}
				else
				{
					throw;
				}
			}
			
			m_LastTransaction +=  bytesToWrite.Length;
		}

		/// <summary>Reads the Content Tansaction....at the current position as bytes
		/// Increments the Pointer to TransactionBlockLen
		/// </summary>
		/// <returns>An Array containing bytes of the transaction</returns>
		public virtual byte[] ReadContentBytes()
		{
			CheckIsOpenedAndInitialized();

			// Each record begins with a 4-byte total length that counts the prefix itself, so the
			// body read is the length minus 4.
			byte[] transactionlenbytes	= m_objFileReader.ReadBytes(4);
			int transactionlen			= m_ContentParser.ToInt(transactionlenbytes);
   			byte[] readbytes			= new byte[transactionlen];

			// The returned array includes the length prefix, laid out the same as on disk.
			Buffer.BlockCopy(transactionlenbytes, 0, readbytes, 0, 4);
			lock(m_FilesStream)
			{
				byte[] m_ReadBytes= m_objFileReader.ReadBytes(transactionlen-4);
				Buffer.BlockCopy(m_ReadBytes, 0, readbytes, 4, transactionlen - 4);
			}
			return readbytes;

		}

		/// <summary>
		/// Reads the Content of the Binary file at the current position
		/// </summary>
		/// <returns>BinaryContentStruct with the values set</returns>
		public virtual BinaryContentStruct ReadContent()
		{
			CheckIsOpenedAndInitialized();
			byte[] readbytes	= ReadContentBytes();
			return m_ContentParser.ParseBinaryContent(readbytes);
		}
		/// <summary>
		/// Closes the File and releases all resources
		/// </summary>

		public override void Close()
		{
			if(m_FilesStream==null)
			{
				return;
			}
			lock(m_FilesStream)
			{
				try
				{
					// On close the header is rewritten at offset 0 with the current
					// last-transaction value. Errors during this write are swallowed so that the
					// stream is still released.
					SetAbsolutePosition(0);
					if(m_HeaderStruct!=null)
					{
						m_HeaderStruct.SetLastTransaction(m_LastTransaction);
						String[] strArrHeader=m_HeaderParser.AssembleBinaryHeader(m_HeaderStruct);
						if(m_objFileWriter!=null)
						{
							m_objFileWriter.Writelines(strArrHeader);
						}
					}
				}
				catch
				{
				}
				finally
				{
					base.Close();
				}
			}
		}

		/// <summary>
		/// Returns the Log Number of the File
		/// When Log number is Incremented, a new instance of Binay fil should be created
		/// </summary>
		/// <returns>0 or +ve Int</returns>
		public virtual int GetCurrentLogNumber()
		{
			CheckIsOpenedAndInitialized();
			return m_CurrentLogNumber;
		}
		
		/// <summary>
		/// Gets the address value of last Transaction actually written
		/// </summary>
		/// <returns>Current Transaction##0 or Greater number</returns>
		public virtual long GetLastTransaction()
		{
			CheckIsOpenedAndInitialized();
			return m_LastTransaction;
		}
	}
}
