/*
 * Reads and writes electronic journal transactions in numbered binary log files through
 * BinaryFile. Transaction positions are counted from the end of the file header, so 0 is the first
 * transaction. Writing rolls over to the next log number when the current file would exceed the
 * maximum size. For reprinting, LoadFiles sets a start and end (log, position) range, and
 * ReadDataSimple or ReadDataAsIsSimple then step through it, crossing into following log files
 * until the end position or the end of the last log is reached. Reset, run by every load and by
 * CloseCurrentFile, drops the current file.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io.files;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
namespace  jp.co.mivolix.upos.core.v1_11_0002.ej.io
{
	
	
	/// <summary>The class BinaryIO</summary>
	public class BinaryIO:DataSourceProvider
	{
		//---------------------------------------------------------------------
		// [메소드] - basics -
		//---------------------------------------------------------------------
		
		
		//------------------------------------------------------------
		public BinaryIO(AccessToEJService EJservice)
		{
			// The transmit settings and the maximum file size are copied once from the service, so
			// later changes on the service do not affect this instance.
			m_EJService=EJservice;
			m_iXMLOutputBufferSize=EJservice.GetOutputBufferSize();
			m_iXMLTransmitTimeOut=EJservice.GetTransmitTimeout();
			m_iXMLTransmitType=EJservice.GetTransmitType();
			m_MaxFileSize=EJservice.GetMaxFileSize();
			// These four values identify the log files that BinaryFile opens or creates.
			EJservice.GetHeaderVeriSpecifics(out m_strLogicalName,out m_strDeviceName,out m_strPortName, out m_strDirectory);
		}
		
		//------------------------------------------------------------
		public virtual void  LoadFile()
		{
			// Reset first, so the previous file is closed and the loaded flag stays false if
			// opening fails.
			Reset();
			m_objBinaryFile=new BinaryFile(m_strLogicalName,m_strDeviceName,m_strPortName, m_strDirectory,m_MaxFileSize);
			// Returns whether the file already exists; the full path is available only after this
			// call.
			bool bExist=m_objBinaryFile.InitializeInstance();
			m_strBinaryFilePath=m_objBinaryFile.GetFullPath();
			if(bExist)
			{
				m_objBinaryFile.Open(m_strBinaryFilePath);
			}
			else
			{
				//create a new Binary file
				try
				{
					m_objBinaryFile.Create(m_strBinaryFilePath);
				}
				catch (Exception)
				{
					// A failed create removes the partial file before rethrowing, so a later load
					// does not find and open a broken file.
					if (System.IO.File.Exists(m_strBinaryFilePath))
						System.IO.File.Delete(m_strBinaryFilePath);
					
					throw;
					}//catch
			}
			// This overload opens the current log and records it as both the current and the
			// absolute last log, then starts at the first transaction.
			IsLoaded=true;
			m_iCurrentLog=m_objBinaryFile.GetCurrentLogNumber();
			m_lAbsoluteLastTransaction= m_objBinaryFile.GetLastTransaction();
			m_iAbsoluteLastLog=m_iCurrentLog;
			SetCurrentTransaction(0);
		}
		public virtual bool GetIsLoaded()
		{
			return IsLoaded;
		}
		//------------------------------------------------------------
		public virtual void  LoadFile(int logNumber)
		{
			// Opens or creates the given log number, but unlike the overload without a number it
			// does not update the absolute last values.
			Reset();
			m_objBinaryFile=new BinaryFile(m_strLogicalName,m_strDeviceName,m_strPortName, m_strDirectory,m_MaxFileSize);
			bool bExist=m_objBinaryFile.InitializeInstance(logNumber);
			m_strBinaryFilePath= m_objBinaryFile.GetFullPath();
			if(bExist)
			{
				m_objBinaryFile.Open(m_strBinaryFilePath);
			}
			else 
			{
				// Log 1 may always be created, but a higher number is created only if the previous
				// log exists, so no gaps occur; for example, creating log 5 needs log 4.
				if(logNumber!=1)
				{
					BinaryFile checkFile=new BinaryFile(m_strLogicalName,m_strDeviceName,m_strPortName, m_strDirectory,m_MaxFileSize);
					bool checkExist=checkFile.InitializeInstance(logNumber-1);
					if(checkExist==false)
					{
						throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"The Log Number is not valid");
					}
				}
				//create a new Binary file
				try
				{
					m_objBinaryFile.Create(m_strBinaryFilePath);
				}
				catch (Exception)
				{
					if (System.IO.File.Exists(m_strBinaryFilePath))
						System.IO.File.Delete(m_strBinaryFilePath);
					
					throw;
					}//catch
			}
			// The position is set before m_iCurrentLog, so the log number is recorded only after
			// the file is open.
			IsLoaded=true;
			SetCurrentTransaction(0);
			m_iCurrentLog=logNumber;
		}
		//Load Files for Reprint service
		public virtual void  LoadFiles(int iStartLog,int iEndLog,long lStartPos,long lEndPos)
		{
			
			// The range must run forward: for example, logs 3 to 2 throw, and in a single log a
			// start of 500 with an end of 200 throws.
			if(iEndLog < iStartLog)
			{
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Error in Log Numbers");
			}
			if(iStartLog == iEndLog && lStartPos>lEndPos)
			{
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Error in Position");
			}
			// LoadFile(int) sets the current log to iStartLog, and the stored range afterwards
			// enables the reprint reads.
			LoadFile(iStartLog);
			m_iStartLog=iStartLog;
			m_iEndLog= iEndLog;
			m_lStartPos=lStartPos;
			m_lEndPos=lEndPos;
			//Set current Transaction
			m_iCurrentLog=m_iStartLog;
			SetCurrentTransaction(m_lStartPos);
			IsLoaded=true;
			
		}
		//------------------------------------------------------------
		public virtual OutputDataStruct ReadToStruct()
		{
			CheckIsLoaded();
			return ReadToStructImp();
		}
		public virtual byte[] ReadAsIs()
		{
			CheckIsLoaded();
			return ReadAsIsImp();
		}
		/// <summary>
		/// Returns the raw bytes of one transaction, or null at the end of the current file; it
		/// never moves on to the next log.
		/// </summary>
		protected virtual byte[] ReadAsIsImp()
		{
			//do not load the next file since this is called for only one Tx info
			if(m_objBinaryFile.GetCurrentPosition()==m_objBinaryFile.GetFileSize())
				return null;
			byte[] Tx=m_objBinaryFile.ReadContentBytes();
			return Tx;
		}
		public virtual int GetDummyDataLength()
		{
			return m_iDummyDataLength;
		}
		/// <summary>
		/// Returns null at the end of the file; otherwise it wraps the stored print command with
		/// the transmit settings from the constructor and the saved statistics.
		/// </summary>
		protected virtual OutputDataStruct ReadToStructImp()
		{
			
			OutputDataStruct outputStruct = new OutputDataStruct();
			
			if(m_objBinaryFile.GetCurrentPosition()==m_objBinaryFile.GetFileSize())
				return null;
			BinaryContentStruct contentStruct=m_objBinaryFile.ReadContent();
			outputStruct.SetTransmitInformation(0,1,m_iXMLTransmitType,m_iXMLTransmitTimeOut,m_iXMLOutputBufferSize);
			outputStruct.SetDataInformation(contentStruct.GetPrintCommand(),null,null,false,true);
			// Kept so that GetDummyDataLength can report the size for the most recently read
			// transaction.
			m_iDummyDataLength=contentStruct.GetErrorImageSize();
			StatisticsPrintStruct statStruct=new StatisticsPrintStruct(0);
			System.Collections.Hashtable statisticsTable=contentStruct.GetStatistics();
			// Statistics are stored by numeric key and a missing key reads as 0; the keys must
			// match the ones WriteBinary adds.
			System.Object tempObj=statisticsTable[2001];
			statStruct.SetBarCodePrintedCount((tempObj==null)?0:(int) tempObj);
			tempObj=statisticsTable[2013];
			statStruct.SetCharPrintedCount((tempObj==null)?0:(int) tempObj);
			tempObj=statisticsTable[2015];
			statStruct.SetLineFeedCount((tempObj==null)?0:(int) tempObj);
			tempObj=statisticsTable[2014];
			statStruct.SetLinePrintedCount((tempObj==null)?0:(int) tempObj);
			tempObj=statisticsTable[2021];
			statStruct.SetStampFireCount((tempObj==null)?0:(int) tempObj);
			outputStruct.SetStatisticsPrintStruct(statStruct);
			return outputStruct;
		}
		
		//------------------------------------------------------------
		public virtual void  WriteBinary(byte[] printCommand,StatisticsPrintStruct statStruct,int DummyDataSize)
		{
			// The statistics struct is not checked, so a null statStruct fails on the first
			// AddStatistics call.
			CheckIsLoaded();
			if(printCommand==null)
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Illegal Parameters");
			BinaryContentStruct contentStruct=new BinaryContentStruct();
			contentStruct.SetPrintCommand(printCommand);
			contentStruct.SetErrorImageSize(DummyDataSize);
			contentStruct.AddStatistics(2001,statStruct.GetBarCodePrintedCount());
			contentStruct.AddStatistics(2013,statStruct.GetCharPrintedCount());
			contentStruct.AddStatistics(2015,statStruct.GetLineFeedCount());
			contentStruct.AddStatistics(2014,statStruct.GetLinePrintedCount());
			contentStruct.AddStatistics(2021,statStruct.GetStampFireCount());
			
			ContentParser parser=ContentParser.GetInstance();             
			long fileSize=m_objBinaryFile.GetFileSize();
			int TxLength=contentStruct.GetTransactionLength();
			// A transaction that could not fit even in an empty file is refused; for example, with
			// a 1000 byte limit and a 64 byte header, a 940 byte transaction gives 1004, which is
			// at least 1000 and throws.
			if(m_objBinaryFile.GetHeaderSize()+TxLength >=m_MaxFileSize)
			{
				throw new EJException((int) EJException.EJErrors.ERR_EXCEEDS_FILE_SIZE_LIMIT,"The size of this transaction exceeds the file size limit. Increase file size limit and try again.");
			}

			// A transaction that fits but would overflow the current file moves to the next log
			// number; for example, a 900 byte file plus 150 bytes exceeds 1000, so log n+1 is
			// opened or created.
			if(fileSize+TxLength>m_MaxFileSize)
			{
				m_iCurrentLog++;
				m_iAbsoluteLastLog=m_iCurrentLog;
				LoadFile(m_iCurrentLog);
			}
			m_objBinaryFile.WriteContent(contentStruct);
			// The absolute last transaction is updated after every write, which lets
			// GetAbsoluteLastTransaction report the newest written position.
			m_lAbsoluteLastTransaction= m_objBinaryFile.GetLastTransaction();
		}
		
		//------------------------------------------------------------
		public virtual int GetCurrentLogNumber()
		{
			return m_objBinaryFile.GetCurrentLogNumber();
		}
		//------------------------------------------------------------
		public virtual long GetLastTransaction()
		{
			return m_objBinaryFile.GetLastTransaction();
		}
		//------------------------------------------------------------
		public virtual long GetAbsoluteLastTransaction()
		{
			return m_lAbsoluteLastTransaction;
		}
		public virtual int GetAbsoluteLastLog()
		{
			return m_iAbsoluteLastLog;
		}
		//------------------------------------------------------------
		public virtual void  CloseCurrentFile()
		{
			Reset();
		}
		protected virtual void  CheckIsLoaded()
		{
			if(IsLoaded==false)
				throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"File not loaded yet");
		}
		//------------------------------------------------------------
		public virtual long GetCurrentTransaction()
		{
			// Subtracting the header size makes positions relative to the data start; for example,
			// an absolute position of 164 with a 64 byte header gives 100.
			return m_objBinaryFile.GetCurrentPosition()-m_objBinaryFile.GetHeaderSize();
		}
		
		/// <summary>
		/// Converts the relative position back to an absolute one; it does nothing when no file is
		/// open, which Reset can cause.
		/// </summary>
		public virtual void  SetCurrentTransaction(long currentTransaction)
		{
			
			if (m_objBinaryFile != null)
				m_objBinaryFile.SetAbsolutePosition(currentTransaction + m_objBinaryFile.GetHeaderSize());
		}
		
		//------------------------------------------------------------
		public virtual bool IsEndofFile()
		{	
			return (m_objBinaryFile.GetCurrentPosition()==m_objBinaryFile.GetFileSize());
			
		}
		/// <summary>
		/// Needs a LoadFiles range, because the -1 sentinels make it throw. It returns null once
		/// the current log is the end log and the position equals the end position; otherwise it
		/// reads one transaction.
		/// </summary>
		public virtual OutputDataStruct ReadDataSimple()
		{
			CheckIsLoaded();
			if(m_iStartLog==- 1 || m_iEndLog==-1 || m_iCurrentLog==-1||m_lEndPos==-1||m_lStartPos==-1)
			{	throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Cannot call this method");	}
			//check if this is the final call
			if(m_iCurrentLog==m_iEndLog && m_lEndPos == GetCurrentTransaction())
				return null;
			// At the end of a file before the end log, the next log is loaded and the read goes on
			// from its first transaction.
			if (IsEndofFile())     //if end of this file
			{
				// On the last log there is no next file: the read ends.
				if (m_iCurrentLog < m_iEndLog)
					m_iCurrentLog++;	//proceed to next file
				else
					return null;
				LoadFile(m_iCurrentLog);
				SetCurrentTransaction(0);
			}
			return ReadToStruct();
		}
		
		/// <summary>
		/// Same range walk as ReadDataSimple, but it returns raw bytes instead of a struct.
		/// </summary>
		public virtual byte[] ReadDataAsIsSimple()
		{
			CheckIsLoaded();
			if(m_iStartLog==- 1 || m_iEndLog==-1 || m_iCurrentLog==-1||m_lEndPos==-1||m_lStartPos==-1)
			{	throw new EJException((int) EJException.EJErrors.ERR_ILLEGAL,"Cannot call this method");	}
			//check if this is the final call
			if(m_iCurrentLog==m_iEndLog && m_lEndPos == GetCurrentTransaction())
				return null;
			if (IsEndofFile())     //if end of this file
			{
				if (m_iCurrentLog < m_iEndLog)
					m_iCurrentLog++;	//proceed to next file
				else
					return null;
				LoadFile(m_iCurrentLog);
				SetCurrentTransaction(0);
			}
			return ReadAsIs();
		}

		//------------------------------------------------------------
		protected virtual void  Reset()
		{
			// Clears the loaded flag and the path even when no file is open, so later reads fail
			// in CheckIsLoaded until the next load.
			IsLoaded=false;
			if (m_objBinaryFile != null)
			{
				m_objBinaryFile.Close();
				m_objBinaryFile.Delete();
				m_objBinaryFile=null;
			}
			m_strBinaryFilePath="";
		}
		
		//---------------------------------------------------------------------
		// [BinaryIO] member variables
		//---------------------------------------------------------------------
		
		protected BinaryFile m_objBinaryFile;
		protected AccessToEJService m_EJService;
		protected string m_strDirectory;
		
		protected string m_strLogicalName;    //Service Name
		protected string m_strDeviceName;
		protected string m_strPortName;
		
		/// <summary>
		/// The file size limit used both for the single-transaction check and for rolling over to
		/// the next log.
		/// </summary>
		protected long m_MaxFileSize;
		protected int m_iXMLTransmitType;
		protected int m_iXMLOutputBufferSize;
		protected long m_iXMLTransmitTimeOut;
		//bug id:982 specific
		protected int m_iDummyDataLength;
		//Methods of IO
		protected bool IsLoaded;
		protected string m_strBinaryFilePath="";
		//Reprint Specific
		protected int m_iStartLog= -1,m_iEndLog=-1;
		/// <summary>
		/// -1 means no reprint range has been set; the range reads refuse to run while any of these
		/// values is -1.
		/// </summary>
		protected long m_lStartPos=-1,m_lEndPos=-1;
		protected int  m_iCurrentLog=-1;
		//to log databack purpose
		protected int m_iAbsoluteLastLog=-1;
		/// <summary>
		/// Set only by the load without a number and by WriteBinary, so it tracks the newest
		/// written data rather than the position being read.
		/// </summary>
		protected long m_lAbsoluteLastTransaction=-1;
	}
}
