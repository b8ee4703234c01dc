/*
 * Reads and writes one query file through a QueryFile that LoadFile sets up with settings cached
 * from the EJ service in the constructor. LoadFile either opens an existing file for reading or
 * creates a new one for writing, and that choice fixes which of ReadQuery and WriteQuery is
 * allowed until the next load. Each read turns one stored record into an OutputDataStruct carrying
 * the cached transmit settings, the print command and the statistics counters. Reset, called by
 * LoadFile and CloseCurrentFile, closes the file and clears the loaded flag and access mode.
 */
using System;
using System.IO;
using System.Collections;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io.files;
using OutputDataStruct = jp.co.mivolix.upos.core.v1_11_0002.pntr.io.OutputDataStruct;
using BinaryContentStruct = jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.BinaryContentStruct;
using BasePrinterSetting = jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting;
using StatisticsPrintStruct = jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io
{
    
    /// <summary>
    /// The class that manage EJ file access</summary> 
	public class QueryIO : DataSourceProvider
	{
		protected bool IsLoaded;
		
		/// <summary>
		/// Access-mode values held in m_iFileAccess; Reset stores -1, which matches neither, so
		/// reads and writes both fail until a file is loaded again.
		/// </summary>
		protected int READ_WRITE = 1;
		protected int READ_ONLY = 0;
		
		protected QueryFile m_objQueryFile;
		protected AccessToEJService m_EJService;
		
		protected string m_strQueryFilePath;
		
		protected int m_iXMLTransmitType;
		protected int m_iXMLOutputBufferSize;
		protected long m_iXMLTransmitTimeOut;
		
		protected long m_lMaxFileSize;
		
		protected int m_iFileAccess;
		
		protected string m_strDirectory;
		protected string m_strLogicalName;
		protected string m_strDeviceName;
		protected string m_strPortName;
		
		protected int m_iDummyDataLength;
		
		protected string m_strCompatibleDeviceName;

		
		public QueryIO(AccessToEJService EJservice)
		{
			m_iXMLOutputBufferSize = EJservice.GetOutputBufferSize();
			m_iXMLTransmitTimeOut = EJservice.GetTransmitTimeout();
			m_iXMLTransmitType = EJservice.GetTransmitType();
			m_lMaxFileSize = EJservice.GetMaxQueryFileSize();
			EJservice.GetHeaderVeriSpecifics(out m_strLogicalName, out m_strDeviceName, out m_strPortName, out m_strDirectory);
			m_strCompatibleDeviceName = EJservice.GetCompatibleDevice();
		}
		
		public virtual void  LoadFile(string QueryFileName, bool bExists)
		{
			// Closing the previous file first means a failed load leaves IsLoaded false, and
			// ReadQuery and WriteQuery then throw.
			Reset();
			m_objQueryFile = new QueryFile(m_strLogicalName, m_strDeviceName, m_strPortName, m_strDirectory, m_lMaxFileSize, m_strCompatibleDeviceName);
			bool fileExists = m_objQueryFile.InitializeInstance(QueryFileName);
			m_strQueryFilePath = m_objQueryFile.GetFullPath();
			// bExists states what the caller expects; a mismatch with the file's actual presence
			// throws code 19 in either direction.
			if (bExists)
			{
				if ((!fileExists))
				{
					throw new EJException(19, "File does not exist");
				}
				m_objQueryFile.Open(m_strQueryFilePath);
				m_iFileAccess = READ_ONLY;
			}
			else
			{
				if (fileExists)
				{
					throw new EJException(19, "File already exists");
				}
				try
				{
					m_objQueryFile.Create(m_strQueryFilePath);
					m_iFileAccess = READ_WRITE;
				}
				catch (System.Exception)
				{
					// If Create fails, any partly created file is removed and the original
					// exception is rethrown, so a retry with bExists false does not hit "File
					// already exists".
					if (System.IO.File.Exists(m_strQueryFilePath))
					{
						System.IO.File.Delete(m_strQueryFilePath);
					}
					throw;
				}
			}
			IsLoaded = true;
		}
		
		public virtual OutputDataStruct ReadQuery()
		{
			CheckIsLoaded();
			if (m_iFileAccess != READ_ONLY)
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "Cannot call this method");
			}
			return ReadQueryImp();
		}
		
		public virtual int GetDummyDataLength()
		{
			return m_iDummyDataLength;
		}
		
		protected virtual OutputDataStruct ReadQueryImp()
		{
			OutputDataStruct toOutputStruct = new OutputDataStruct();
			
			// Returns null once the position reaches the file size, which the read loop treats as
			// the end of data.
			if (m_objQueryFile.GetCurrentPosition() == m_objQueryFile.GetFileSize())
			{
				return null;
			}
			
			BinaryContentStruct BinaryContent = m_objQueryFile.ReadContent();
			toOutputStruct.SetTransmitInformation(0, 1, m_iXMLTransmitType, m_iXMLTransmitTimeOut, m_iXMLOutputBufferSize);
			toOutputStruct.SetDataInformation(BinaryContent.GetPrintCommand(), null, null, false, false);
			// Overwritten on every successful read, so GetDummyDataLength reports the value from
			// the most recent record only.
			m_iDummyDataLength = BinaryContent.GetErrorImageSize();
			//Set statistics ID:
			StatisticsPrintStruct statistics = new StatisticsPrintStruct(0);
			Hashtable htResult = BinaryContent.GetStatistics();
			
			// A key missing from the statistics table yields 0; a present value is unboxed
			// directly, so it must be stored as a boxed int or the cast throws.
			object temp;
			temp = htResult[2001];
			statistics.SetBarCodePrintedCount((temp == null)?0:(int) temp);
			
			temp = htResult[2013];
			statistics.SetCharPrintedCount((temp == null)?0:(int) temp);
			
			temp = htResult[2015];
			statistics.SetLineFeedCount((temp == null)?0:(int) temp);
			
			temp = htResult[2014];
			statistics.SetLinePrintedCount((temp == null)?0:(int) temp);
			
			temp = htResult[2021];
			statistics.SetStampFireCount((temp == null)?0:(int) temp);
			
			toOutputStruct.SetStatisticsPrintStruct(statistics);
			
			return toOutputStruct;
		}
		
		public virtual void  WriteQuery(byte[] abyTransaction)
		{
			CheckIsLoaded();
			if (m_iFileAccess != READ_WRITE)
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "Cannot call this method");
			}
			m_objQueryFile.WriteContent(abyTransaction);
		}
		
		protected virtual void  CheckIsLoaded()
		{
			if (!IsLoaded)
			{
				throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "File not Loaded");
			}
		}
		
		public virtual void  CloseCurrentFile()
		{
			Reset();
		}
		
		public virtual bool IsEndofFile()
		{
			return (m_objQueryFile.GetCurrentPosition() == m_objQueryFile.GetFileSize());
		}
		
		public virtual OutputDataStruct ReadDataSimple()
		{
			return ReadQuery();
		}
		
		public virtual byte[] ReadDataAsIsSimple()
		{
			throw new EJException(pntr.EPTR_COD_RESULT_CODE.EJ_E_NOT_READ_EJ, "This method is not implemented");
		}
		
		protected virtual void  Reset()
		{
			IsLoaded = false;
			m_iFileAccess = - 1;
			if (m_objQueryFile != null)
			{
				m_objQueryFile.Close();
				m_objQueryFile = null;
			}
			m_strQueryFilePath = "";
		}
		
		/// <summary>
		/// Position is reported relative to the end of the header: with a 64-byte header and a
		/// stream position of 100, this returns 36.
		/// </summary>
		public virtual long GetCurrentTransaction()
		{
			return (m_objQueryFile.GetCurrentPosition() - m_objQueryFile.GetHeaderSize());
		}
		
		/// <summary>
		/// Inverse of GetCurrentTransaction: the header size is added back, so passing 36 with a
		/// 64-byte header seeks to byte 100.
		/// </summary>
		public virtual void SetCurrentTransaction(long value)
		{
			m_objQueryFile.SetAbsolutePosition(value + m_objQueryFile.GetHeaderSize());
		}
	}
}
