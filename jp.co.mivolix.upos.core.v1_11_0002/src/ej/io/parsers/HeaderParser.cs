// Copied from jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/parsers/HeaderParser.cs: core v1_11_0002 names this type and holds no copy of it.
using System;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{
	/// <summary>
	/// Splits the headers into appropriate struct to be used by the callers or disassembles
	/// the structs into the appropriate format that would be written to the underlying files.
	/// The clients must consume the structs as given in the file formats specified in the OPOS.NET ADK
	/// manual for electronic journals.
	/// </summary>
	public class HeaderParser
	{
		
		private static HeaderParser m_Object;
		protected const String FILE_NAME="FileName";
		protected const String RELATION_FILE="RelationFile";
		protected const String DEVICE_NAME="DeviceName";
		protected const String PORT_NAME="PortName";
		protected const String LOG_NUMBER="LogNumber";
		protected const String LAST_TRANSACTION="LastTransaction";
		/// <summary>
		/// This line must be the first header line; the Parse methods compare it exactly.
		/// </summary>
		protected const String MIVOLIX_ADK="MIVOLIX OPOS.NET ADK ElectronicJournal";
		protected const String TYPE="Type=";
		protected const String MARKER_FILE_TYPE="MarkerControlFile";
		protected const String BINARY_FILE_TYPE="StoredDataFile";
        protected const String QUERY_FILE_TYPE = "ExtractedFile";
		private HeaderParser()
		{
		}
		public static HeaderParser GetInstance()
		{
			if (m_Object==null)
				m_Object=new HeaderParser();
			return m_Object;
		}
        /// <summary>
        /// Assembles the headers to be used for the query file so that it could be written into the
        /// file.
        /// </summary>
        /// <param name="headerStruct"></param>
        /// <returns></returns>
        public virtual String[] AssembleQueryHeader(QueryHeaderStruct headerStruct)
        {
            return new String[] {MIVOLIX_ADK+"",
                                     TYPE+QUERY_FILE_TYPE,
                                     FILE_NAME + headerStruct.GetFileName(),
                                     DEVICE_NAME + headerStruct.GetDeviceName(),
                                     PORT_NAME + headerStruct.GetPortName()
                                    };
        }
        /// <summary>
        /// Splits the given array of headers from the query file into a header struct which is easy for 
        /// further callers to consume.
        /// </summary>
        /// <param name="rawHeader"></param>
        /// <returns></returns>
        public virtual QueryHeaderStruct ParseQueryHeader(String[] rawHeader)
        {
            QueryHeaderStruct headerStruct=new QueryHeaderStruct();
            // The type is checked with Contains, so line 1 only has to include
            // "Type=ExtractedFile". Fewer than 2 lines throws IndexOutOfRangeException and not
            // EJException.
            if (rawHeader[0]!=MIVOLIX_ADK || !rawHeader[1].Contains(TYPE+QUERY_FILE_TYPE))
                throw new EJException(3,"Error verifying query file header");
            for (int x=2;x<rawHeader.Length;x++)
            {
                String value=rawHeader[x];
                // Any line after the first two that matches no known key makes the whole header
                // invalid.
                if (value.StartsWith(FILE_NAME))
                    headerStruct.SetFileName(value.Substring(FILE_NAME.Length));
                else if (value.StartsWith(DEVICE_NAME))
                    headerStruct.SetDeviceName(value.Substring(DEVICE_NAME.Length));
                else if (value.StartsWith(PORT_NAME))
                    headerStruct.SetPortName(value.Substring(PORT_NAME.Length));
                else
                    throw new EJException(3,"Error verifying query file header");
            }
            return headerStruct;
        }
        /// <summary>
        /// Assembles the headers to be used for the marker file so that it could be written into the
        /// file.
        /// </summary>
        /// <param name="headerStruct"></param>
        /// <returns></returns>
		public virtual String[] AssembleMarkerHeader(MarkerHeaderStruct headerStruct)
		{
			return new String[] {MIVOLIX_ADK+"",
									 TYPE+MARKER_FILE_TYPE,
									 FILE_NAME + headerStruct.GetFileName(),
									 DEVICE_NAME + headerStruct.GetDeviceName(),
									 PORT_NAME + headerStruct.GetPortName()
			                        };
		}
        /// <summary>
        /// Splits the given header strings into marker header structure
        /// </summary>
        /// <param name="rawHeader"></param>
        /// <returns></returns>
		public virtual MarkerHeaderStruct ParseMarkerHeader(String[] rawHeader)
		{
			MarkerHeaderStruct headerStruct=new MarkerHeaderStruct();
            if (rawHeader[0] != MIVOLIX_ADK || !rawHeader[1].Contains(TYPE+MARKER_FILE_TYPE))
                throw new EJException(3,"Error verifying marker file header");
			for(int x=2; x < rawHeader.Length; x++)
			{
				String value=rawHeader[x];
				if (value.StartsWith(FILE_NAME))
					headerStruct.SetFileName(value.Substring(FILE_NAME.Length));
				else if (value.StartsWith(DEVICE_NAME))
					headerStruct.SetDeviceName(value.Substring(DEVICE_NAME.Length));
				else if (value.StartsWith(PORT_NAME))
					headerStruct.SetPortName(value.Substring(PORT_NAME.Length));
				else
					throw new EJException(3,"Error verifying marker file header");
			}
            return headerStruct;
		}
        /// <summary>
        /// Assembles the headers to be used for the log image file so that it could be written into the
        /// file.
        /// </summary>
        /// <param name="headerStruct"></param>
        /// <returns></returns>
		public virtual String[] AssembleBinaryHeader(BinaryHeaderStruct headerStruct)
		{
			return new String[] {MIVOLIX_ADK+"",
									TYPE+BINARY_FILE_TYPE,
									FILE_NAME + headerStruct.GetFileName(),
									RELATION_FILE+headerStruct.GetRelationFile(),
									DEVICE_NAME + headerStruct.GetDeviceName(),
									PORT_NAME + headerStruct.GetPortName(),
									LOG_NUMBER+headerStruct.GetLogNumber(),
									LAST_TRANSACTION+headerStruct.GetLastTransaction()
			};
		}
        /// <summary>
        /// Splits the headers into the file header structure
        /// </summary>
        /// <param name="rawHeader"></param>
        /// <returns></returns>
		public virtual BinaryHeaderStruct ParseBinaryHeader(String[] rawHeader)
		{
			BinaryHeaderStruct headerStruct=new BinaryHeaderStruct();
            // The type check comes before the try, so fewer than 2 lines escapes as
            // IndexOutOfRangeException.
            if (rawHeader[0] != MIVOLIX_ADK || !rawHeader[1].Contains(TYPE+BINARY_FILE_TYPE))
                throw new EJException(3,"Error verifying log image file header");
			try
			{
				for(int x=2; x < rawHeader.Length; x++)
				{
					String value=rawHeader[x];
					if (value.StartsWith(FILE_NAME))
						headerStruct.SetFileName(value.Substring(FILE_NAME.Length));
					else if (value.StartsWith(RELATION_FILE))
						headerStruct.SetRelationFile(value.Substring(RELATION_FILE.Length));
					else if (value.StartsWith(DEVICE_NAME))
						headerStruct.SetDeviceName(value.Substring(DEVICE_NAME.Length));
					else if (value.StartsWith(PORT_NAME))
						headerStruct.SetPortName(value.Substring(PORT_NAME.Length));
					else if (value.StartsWith(LOG_NUMBER))
						headerStruct.SetLogNumber(Int32.Parse(value.Substring(LOG_NUMBER.Length)));
					else if (value.StartsWith(LAST_TRANSACTION))
						headerStruct.SetLastTransaction(Int64.Parse(value.Substring(LAST_TRANSACTION.Length)));
					else
						throw new EJException(3,"Error verifying log image file header");
				}
			}
			catch (Exception)
			{
				// Number parse failures and unknown keys are all reported as the same error 3.
				throw new EJException(3,"Error verifying log image file header");				
			}
			return headerStruct;
		}
	}
}
