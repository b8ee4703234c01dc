using System;
using System.IO;
using System.Collections;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers
{
	/// <summary>
	/// The ContentParser class provides method to assemble and parse the 
	/// content in the marker files and image files in the formats designated
	/// for the OPOS.NET electronic journal standard. A contentstruct mentioned in the method
	/// signature corresponds to the actual data structure of the data being read or written.
	/// </summary>
	public class ContentParser
	{
		/// <summary>
		/// Lazy singleton with no locking; two threads on the first call may each build an
		/// instance.
		/// </summary>
		private static ContentParser m_Object;
		protected readonly ArrayList m_listStatisticID=new ArrayList();

		private ContentParser()
		{
            System.Type _type = typeof(StatisticsConst);
			System.Reflection.FieldInfo[] _fieldInfoArray = _type.GetFields();
			for (int i=0;i<_fieldInfoArray.Length;i++)
			{
				Object _tempObject = _fieldInfoArray[i].GetValue(null);
				// Only int constants from 2001 to 2998 are kept; ParseStatistics rejects ids
				// outside this list.
				if  (_tempObject is int && (int)_tempObject>2000 && (int)_tempObject<2999)
					this.m_listStatisticID.Add(_tempObject);
			}//find out all statisticids in "StatisticsConst" and keep them in a static list
		}
		public static ContentParser GetInstance()
		{
			if (m_Object==null)
				m_Object=new ContentParser();
			return m_Object;
		}
        /// <summary>
        /// Splits the given rawcontent using the delimiters ":" and creates a new instance of "MarkerContentStruct"
        /// with appropriate values. Generally parses the single line of the marker file.
        /// </summary>
        /// <param name="rawContent"></param>
        /// <returns></returns>
		public virtual MarkerContentStruct ParseMarkerContent(String rawContent)
		{
			if (rawContent==null) 
				return null;
			MarkerContentStruct contentStruct=new MarkerContentStruct();
			// Marker names cannot hold ':' because CheckMarker rejects it, so a line splits into
			// three fields.
			String[] contents=rawContent.Split(new Char[] {':'});
			// More than 3 fields is rejected here; fewer makes the indexing below throw, which is
			// turned into the same error 2.
			if (contents.Length >3 ) 
				throw new EJException(2,"Error parsing marker file content");
			else
			{
				try
				{
					contentStruct.SetMarkerName(contents[0]);
					contentStruct.SetLogNumber(Int32.Parse(contents[1]));
					contentStruct.SetMarkerPosition(Int64.Parse(contents[2]));
				}
				catch (Exception)
				{
					throw new EJException(2,"Error parsing marker file content");
				}
			}//eof else
			return contentStruct;
		}
        /// <summary>
        /// Assembles the required format of the marker file using the given structure of inputs.
        /// </summary>
        /// <param name="contentStruct"></param>
        /// <returns></returns>
		public virtual String AssembleMarkerContent(MarkerContentStruct contentStruct)
		{
			// For example name "A", log 3, position 500 gives "A:3:500".
			return (""+contentStruct.GetMarkerName() +":" + contentStruct.GetLogNumber() + ":" 
				+ contentStruct.GetMarkerPosition());
		}
        /// <summary>
        /// Assembles the actual content of one log image file using the given structure of inputs.
        /// This includes dummy data length, statistics length,print information and statistics information.
        /// </summary>
        /// <param name="contentStruct"></param>
        /// <returns></returns>
		public virtual byte[] AssembleBinaryContent(BinaryContentStruct contentStruct)
		{
			ByteArray outputBytes= new ByteArray();
			// total transaction length
			outputBytes.Append(ToBytes(contentStruct.GetTransactionLength(),4));
			// command data length
			outputBytes.Append(ToBytes(contentStruct.GetCommandDataLength(),4));
			// Size of dummy data
			outputBytes.Append(ToBytes(contentStruct.GetErrorImageSize(),4));
			byte[] abyStat =AssembleStatistics(contentStruct);
			outputBytes.Append(abyStat);
			outputBytes.Append(contentStruct.GetPrintCommand());
			return outputBytes.GetBytes();
		}
        /// <summary>
        /// Parses the actual content of one log image file using the given structure of inputs.
        /// This includes dummy data length, statistics length,print information and statistics information.
        /// </summary>
        /// <param name="rawContent"></param>
        /// <returns></returns>
		public virtual BinaryContentStruct ParseBinaryContent(byte[] rawContent)
		{
			BinaryContentStruct contentStruct=new BinaryContentStruct();
			MemoryStream bufferStream=new MemoryStream(rawContent);
			byte[] tmpbuff=new byte[4];
			bufferStream.Read(tmpbuff,0,4);
			int transactionLength=this.ToInt(tmpbuff);
			// The first field must equal the whole record length, so truncated or padded records
			// are refused.
			if (transactionLength!=rawContent.Length)
				throw new EJException(2,"Error parsing log image file content");

			byte[] lengthbuffer=new byte[4];
			bufferStream.Read(lengthbuffer,0,4);
			int length=this.ToInt(lengthbuffer);
    
			byte[] dummyBuffer=new byte[4];
			bufferStream.Read(dummyBuffer,0,4);
			contentStruct.SetErrorImageSize(this.ToInt(dummyBuffer));

			// For example total 127 and command length 100 give 127 - 100 - 12 = 15 bytes, which
			// is 3 statistics.
			int statisticslength=transactionLength-length-12;
			byte[] statisticsBytes=new byte[statisticslength];
			bufferStream.Read(statisticsBytes,0,statisticslength);
			this.ParseStatistics(statisticsBytes,contentStruct);
			// Checks the command length again against the number of statistics actually parsed.
			if (length!=(transactionLength-12-(contentStruct.GetStatistics().Count*5))) // added 12 bytes for length header <in bytes>
				throw new EJException(2,"Error parsing log image file content");
			byte[] printCommandBytes=new byte[length];
			bufferStream.Read(printCommandBytes,0,length); 
            contentStruct.SetPrintCommand(printCommandBytes);
			return  contentStruct;
        }
        /// <summary>
        /// Utility method to change the given byte array into an integer format
        /// </summary>
        /// <param name="inputInBytes"></param>
        /// <returns></returns>
		internal virtual int ToInt(byte[] inputInBytes)
		{
			int length=inputInBytes.Length;
			if (length<1) 
				throw new EJException(19,"Length is less than zero");	
			int outputAsInt=0;
			for (int x=0;x<length;x++)
			{
				// Little-endian base-128: for example bytes {5, 2, 0, 0} give 5 + 2*128 = 261.
				// Each byte is expected to stay below 128.
				outputAsInt +=inputInBytes[x] * (int)Math.Pow(128,x);
			}
			return outputAsInt;
		}
        /// <summary>
        /// Utility method to change the given integer into a byte array 
        /// </summary>
        /// <param name="value"></param>
        /// <param name="length"></param>
        /// <returns></returns>
		internal virtual byte[] ToBytes(int value,int length)
		{
			// With 4 bytes the largest value allowed is 128^3 = 2097152; anything above throws
			// error 19.
			if (value>(int)Math.Pow(128,length-1)) 
				throw new EJException(19);
			byte[] outputAsBytes=new byte[length];
			int tempint=value;
			for (int x=length-1;x>=0;x--)
			{
				int count=(int)Math.Pow(128,x);
				int divider=tempint /count;
				// The top digit takes what is left after the lower digits; for example 261 becomes
				// {5, 2, 0, 0}.
				outputAsBytes[x]=(byte)divider;
				tempint %=count;
			}
			return outputAsBytes;
		}
        /// <summary>
        /// This is a private method called internally to parse and create statistics info from the input bytes
        /// This method also fills up the contentstruct with the statistics found and the id/count
        /// </summary>
        /// <param name="statisticsinBytes"></param>
        /// <param name="contentStruct"></param>
		protected virtual void ParseStatistics(byte[] statisticsinBytes,BinaryContentStruct contentStruct)
		{
			// The statistics block must be a whole number of 5-byte entries.
			if ( (statisticsinBytes.Length % 5) !=0)
				throw new EJException(2,"Error parsing log image file content");
			int counter=statisticsinBytes.Length/5;
			MemoryStream memSt=new MemoryStream(statisticsinBytes);
			byte[] abyID= new byte[1];
			byte[] abyData= new byte[4];
			int id=0;
			for (int x=0;x<counter;x++)
			{
				memSt.Read(abyID,0,1);
				memSt.Read(abyData,0,4);
				// Ids are stored as an offset from 2000 in a single byte.
				id=2000 + abyID[0];
				if (m_listStatisticID.Contains(id)) 
					contentStruct.AddStatistics(id,ToInt(abyData));
				else
					throw new EJException(2,"Error parsing log image file content");
			}
		}
		/// <summary>
		/// This is a private method called internally to assemble statistics info from the contentstruct's statistic hashtable
		/// and converts it into a format suitable for writing information
		/// </summary>
		/// <param name="contentStruct"></param>
		/// <returns></returns>
		protected virtual byte[] AssembleStatistics(BinaryContentStruct contentStruct)
		{
			ByteArray outputBytes= new ByteArray();
			System.Collections.Hashtable objStat=contentStruct.GetStatistics();
			foreach (int statID in objStat.Keys)
			{
				// Assumes each id is between 2000 and 2255 so the offset fits in one byte. The
				// entries follow the Hashtable key order.
				outputBytes.Append((byte)(statID - 2000));
				outputBytes.Append(ToBytes((System.Int32)objStat[statID],4));					
			}
			return outputBytes.GetBytes();
		}
	} //eof class contentparser	
} //eof namespace
