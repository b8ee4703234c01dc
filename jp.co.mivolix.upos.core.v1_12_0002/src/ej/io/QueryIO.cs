// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/QueryIO.cs).
using System;
using System.Collections;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io.files;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.stat;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io
{
	/// <summary>
	/// Reads and writes the extracted query files.
	/// </summary>
	public class QueryIO : DataSourceProvider 
	{
		/// <summary>
		/// Indicates if the File is already loaded
		/// </summary>
		protected bool IsLoaded;

		/// <summary>
         /// Reference to the instance of query file class
		/// </summary>
		protected QueryFile m_objQueryFile;
		/// <summary>
		/// Not assigned in the constructor; only the settings read from it are kept.
		/// </summary>
		protected AccessToEJService m_EJService;
		protected String m_strQueryFilePath;
		protected int m_iXMLTransmitType ;
		protected int m_iXMLOutputBufferSize ;
		protected long m_iXMLTransmitTimeOut;
		protected long m_lMaxFileSize;
		/// <summary>
		/// Values for m_iFileAccess; Reset sets it to -1, so neither read nor write is allowed
		/// until LoadFile.
		/// </summary>
		protected int READ_ONLY =0;
		protected int READ_WRITE=1;
		protected int m_iFileAccess;
		protected String m_strDirectory;
		protected String m_strLogicalName;
		protected String m_strDeviceName;
		protected String m_strPortName;
        /// <summary>
        /// used to store the size of the dummy data
        /// </summary>
        protected int m_iDummyDataLength;
        protected String m_strCompatibleDeviceName;
        /// <summary>
		/// constructor which initializes the file in the given directory
		/// </summary>
		/// <param name="EJservice"></param>
		public QueryIO(AccessToEJService EJservice):base()
		{
			m_iXMLOutputBufferSize=EJservice.GetOutputBufferSize();
			m_iXMLTransmitTimeOut=EJservice.GetTransmitTimeout();
			m_iXMLTransmitType=EJservice.GetTransmitType();
			m_lMaxFileSize=EJservice.GetMaxQueryFileSize();
			EJservice.GetHeaderVeriSpecifics(out m_strLogicalName,out m_strDeviceName,out m_strPortName,out m_strDirectory);
            m_strCompatibleDeviceName=EJservice.GetCompatibleDevice();
        }

        /// <summary>
        /// Loads the file either for reading or creating
        /// </summary>
        /// <param name="QueryFileName"></param>
		public virtual void LoadFile(String QueryFileName,bool bExists)
		{
			// Closes and drops any earlier query file and clears IsLoaded before the new one is
			// opened.
			Reset();
			this.m_objQueryFile=new QueryFile(m_strLogicalName,m_strDeviceName,m_strPortName,
                                              m_strDirectory,m_lMaxFileSize,m_strCompatibleDeviceName);
			bool bFileAlreadyExists=this.m_objQueryFile.InitializeInstance(QueryFileName);
			this.m_strQueryFilePath=this.m_objQueryFile.GetFullPath();	
			// bExists true opens an existing file read-only; false creates a new one for writing,
			// and each case refuses the opposite state of the file.
			if (bExists)
			{
				if (!bFileAlreadyExists) 
					throw new EJException(19,"File does not exist");
				this.m_objQueryFile.Open(this.m_strQueryFilePath);
				this.m_iFileAccess=READ_ONLY;
			}
			else
			{
				if (bFileAlreadyExists)
					throw new EJException(19,"File already exists");
				try 
				{					
					// A file left by a failed Create is deleted so a retry does not fail with
					// "File already exists".
					this.m_objQueryFile.Create(this.m_strQueryFilePath);		
					this.m_iFileAccess=READ_WRITE;
				}
				catch (Exception)
				{     
					if (System.IO.File.Exists(m_strQueryFilePath)) 
						System.IO.File.Delete(m_strQueryFilePath);                    
					throw;
				}
			}
			// Set only on success; a throw above leaves IsLoaded false because Reset already
			// cleared it.
			this.IsLoaded=true;
		}
        /// <summary>
        /// Reads a transaction from a file completely ie Print commands and statistics
        /// if found in the file
        /// </summary>
        /// <returns></returns>
        public virtual OutputDataStruct ReadQuery()
        {
            this.CheckIsLoaded();
            // Reading is only allowed on a file opened as existing; a newly created file is
            // write-only.
            if (this.m_iFileAccess !=this.READ_ONLY) 
                throw new EJException(19,"Cannot call this method");
            return this.ReadQueryImp();
        }
        /// <summary>
        /// Gets the size of the dummy transaction data to be replaced - might be zero if
        /// no conversion is needed.
        /// </summary>
        /// <returns></returns>
        public virtual int GetDummyDataLength()
        {
            return m_iDummyDataLength;
        }
        /// <summary>
        /// This method basically calls the read binarycontent implementation and fills up "outputdatastruct" to be consumed later 
        /// by the print statistics querymethods. This method also reads the statistics from the contentstruct and fills them 
        /// up in the data structure being returned for processing by the higher levels. This method assumes that all checks have
        /// been done.
        /// </summary>
        /// <returns></returns>
        protected virtual OutputDataStruct ReadQueryImp()
        {
            OutputDataStruct outstruct=new OutputDataStruct();
            //scan transaction
            if (m_objQueryFile.GetCurrentPosition()==m_objQueryFile.GetFileSize()) 
                return null;//nothing more to read
            BinaryContentStruct contentstruct=m_objQueryFile.ReadContent();
            //set transmit information
            outstruct.SetTransmitInformation(0,1,m_iXMLTransmitType,
                m_iXMLTransmitTimeOut,m_iXMLOutputBufferSize);
            //set data information
            outstruct.SetDataInformation(contentstruct.GetPrintCommand(),null,null,false,false);
            // Kept for GetDummyDataLength; it always holds the value from the latest transaction
            // read.
            this.m_iDummyDataLength=contentstruct.GetErrorImageSize();
            //Add statistics read from log image file
            StatisticsPrintStruct statisticsStruct=new StatisticsPrintStruct(0);
            Hashtable statisticshash=contentstruct.GetStatistics();
            // A statistic missing from the record is reported as 0, not as an error.
            Object obj=statisticshash[2001];
            statisticsStruct.SetBarCodePrintedCount(obj==null?0:(int)obj);//print barcode
            obj=statisticshash[2013];
            statisticsStruct.SetCharPrintedCount(obj==null?0:(int)obj);//print statistics
            obj=statisticshash[2015];
            statisticsStruct.SetLineFeedCount(obj==null?0:(int)obj);//print statistics
            obj=statisticshash[2014];
            statisticsStruct.SetLinePrintedCount(obj==null?0:(int)obj);//print statistics
            obj=statisticshash[2021];
            statisticsStruct.SetStampFireCount(obj==null?0:(int)obj);//stamp fire
            outstruct.SetStatisticsPrintStruct(statisticsStruct);
             
            return outstruct;
        }

		/// <summary>
		/// Assembles the given transactiondata in a given format and writes to the file
		/// </summary>
		/// <param name="abyTransaction"></param>
		public virtual void WriteQuery(byte[] abyTransaction)
		{
			this.CheckIsLoaded();
			if (this.m_iFileAccess !=this.READ_WRITE) 
				throw new EJException(19,"Cannot call this method");
            // Writes the given bytes as they are, with no parsing or length check here.
            m_objQueryFile.WriteContent(abyTransaction);
		}
		/// <summary>
		/// checks to see if the file is already loaded else throws an exception
		/// </summary>
		protected virtual void CheckIsLoaded()
		{
			if (!this.IsLoaded)  throw new EJException(19,"File not Loaded");
		}

        /// <summary>
        /// Closes the query file.
        /// </summary>
        public virtual void CloseCurrentFile()
		{
            Reset();
		}
        /// <summary>
        /// Checks if the current pointer is at the end of the file or not
        /// </summary>
        /// <returns></returns>
        public virtual bool IsEndofFile()
        {
            // Throws if called before LoadFile, because m_objQueryFile is null.
            return m_objQueryFile.GetCurrentPosition()==m_objQueryFile.GetFileSize();
        }
       
        /// <summary>
        /// Reads the transaction from the file.The file pointer automatically advances 
        /// to the next position
        /// </summary>
        /// <returns></returns>
        public virtual OutputDataStruct ReadDataSimple() 
		{		
			return this.ReadQuery();
		}
        
        /// <summary>
        /// Not supported for query files.
        /// </summary>
        /// <returns></returns>
        public virtual byte[] ReadDataAsIsSimple()
        {
            // Always throws; query files are only read through parsed transactions.
            throw new EJException(19, "This method is not implemented");
        }
        protected virtual void Reset()
        {
            IsLoaded=false;
            this.m_iFileAccess=-1;
            if (m_objQueryFile!=null)
            {
                m_objQueryFile.Close();
                m_objQueryFile=null;
            }
            m_strQueryFilePath="";
        }
        /// <summary>
        /// Gets the FilePointer of the next Transaction to be read.
        /// </summary>
        /// <returns></returns>
        public virtual long GetCurrentTransaction()
        {
            // Returns an offset relative to the end of the header, so 0 is the first transaction;
            // SetCurrentTransaction takes the same offset back.
            return this.m_objQueryFile.GetCurrentPosition()-m_objQueryFile.GetHeaderSize();
        }
        
        /// <summary>
        /// Sets the next transaction to be read.
        /// </summary>
        public virtual void SetCurrentTransaction(long value)
        {
            // Adds the header size back to turn a relative offset into a file position.
            m_objQueryFile.SetAbsolutePosition(value+m_objQueryFile.GetHeaderSize());
        }
	}
}
