using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
{
	
	/// <summary> It is a processing class that assembles  the data of the character string that is sent from caller side to the data formats of each ADK showing the electronic journal log saved in a file and assembles and disassembles  the data formats of various header formats.</summary>
	public class HeaderParser
	{
		
		/// <summary>It is a constant that shows a file name on a header.</summary>
		protected const System.String FILE_NAME = "FileName";
		/// <summary>It is a constant that shows  an associated file name on a header.</summary>
		protected const System.String RELATION_FILE = "RelationFile";
		/// <summary>It is a constant that shows a device name on a header.</summary>
		protected const System.String DEVICE_NAME = "DeviceName";
		/// <summary>It is a constant that shows a port name on a header.</summary>
		protected const System.String PORT_NAME = "PortName";
		/// <summary>It is a constant that shows a log number on a header.</summary>
		protected const System.String LOG_NUMBER = "LogNumber";
		/// <summary>It is a constant that shows a final  trade  number on a header.</summary>
		protected const System.String LAST_TRANSACTION = "LastTransaction";
		
		/// <summary> It shows that the file is a management file created  by Mivolix canonical product  ADK of a header.</summary>
		protected const System.String MIVOLIX_ADK = "MIVOLIX OPOS.NET ADK ElectronicJournal";
		/// <summary>It is a constant that shows a file type on a header.</summary>
		protected const System.String TYPE = "Type=";
		
		/// <summary>It is a constant that shows a marker management file on a header.</summary>
		protected const System.String MARKER_FILE_TYPE = "MarkerControlFile";
		/// <summary>It is a constant that shows the file of binary saved form of a log after printing out on a header.</summary>
		protected const System.String BINARY_FILE_TYPE = "StoredDataFile";
		/// <summary>It is a constant that shows the management file of the output log on a header.</summary>
		protected const System.String QUERY_FILE_TYPE = "ExtractedFile";
		
		/// <summary>It is HeaderParser in Object. </summary>
		private static HeaderParser m_Object;
		
		/// <summary>This function prevents the generation of the instance from outside.</summary>
		private HeaderParser()
		{
			// Void.
		}
		
		/// <summary> It is the function that acquires the class instance.</summary>
		/// <returns> HeaderParser class instance
		/// </returns>
		public static HeaderParser GetInstance()
		{
			// Not locked; two threads calling at the same time may each create an instance.
			if (m_Object == null)
			{
				m_Object = new HeaderParser();
			}
			
			return m_Object;
		}
		
		/// <summary> It assembles the query header and Input. </summary>
		/// <param name="headerStruct">Structure that pools header information
		/// </param>
		/// <returns> Assembly  results
		/// </returns>
		public virtual System.String[] AssembleQueryHeader(QueryHeaderStruct headerStruct)
		{
			// Lines are always written in this order: signature, type, then key-value lines with
			// no separator between key and value.
			System.String[] ret = new System.String[]{MIVOLIX_ADK, TYPE + QUERY_FILE_TYPE, FILE_NAME + headerStruct.GetFileName(), DEVICE_NAME + headerStruct.GetDeviceName(), PORT_NAME + headerStruct.GetPortName()};
			return ret;
		}
		
		/// <summary> It disassembles  and Inputs a query header. </summary>
		/// <param name="rawHeader">Header information  arrangement
		/// </param>
		/// <returns> Disassembly  results
		/// </returns>
		/// <throws>  EJException </throws>
		public virtual QueryHeaderStruct ParseQueryHeader(System.String[] rawHeader)
		{
			
			QueryHeaderStruct structObj = new QueryHeaderStruct();
			
			// Line 0 must match the signature exactly; line 1 only needs to contain the type
			// marker.
			if (!MIVOLIX_ADK.Equals(rawHeader[0]) || !rawHeader[1].Contains(TYPE + QUERY_FILE_TYPE))
			{
				throw new EJException(3, "Error verifying query file header");
			}
			
			// Values are taken after the key prefix; an unknown line is rejected, and a repeated
			// key keeps its last value.
			for (int i = 2; i < rawHeader.Length; i++)
			{
				System.String line = rawHeader[i];
				if (line.StartsWith(FILE_NAME))
				{
					structObj.SetFileName(line.Substring(FILE_NAME.Length));
				}
				else if (line.StartsWith(DEVICE_NAME))
				{
					structObj.SetDeviceName(line.Substring(DEVICE_NAME.Length));
				}
				else if (line.StartsWith(PORT_NAME))
				{
					structObj.SetPortName(line.Substring(PORT_NAME.Length));
				}
				else
				{
					throw new EJException(3, "Error verifying query file header");
				}
			}
			
			return structObj;
		}
		
		/// <summary> Header information is assembled and is output.</summary>
		/// <param name="headerStruct">Structure that pools header information
		/// </param>
		/// <returns> Assembly  results
		/// </returns>
		public virtual System.String[] AssembleMarkerHeader(MarkerHeaderStruct headerStruct)
		{
			// Marker headers use the same layout as query headers, differing only in the type
			// marker.
			System.String[] ret = new System.String[]{MIVOLIX_ADK, TYPE + MARKER_FILE_TYPE, FILE_NAME + headerStruct.GetFileName(), DEVICE_NAME + headerStruct.GetDeviceName(), PORT_NAME + headerStruct.GetPortName()};
			return ret;
		}
		
		/// <summary> Header information is disassembled  and set up.</summary>
		/// <param name="rawHeader">Header information  arrangement
		/// </param>
		/// <returns> Disassembly  results
		/// </returns>
		/// <throws>  EJException </throws>
		public virtual MarkerHeaderStruct ParseMarkerHeader(System.String[] rawHeader)
		{
			
			MarkerHeaderStruct structObj = new MarkerHeaderStruct();
			
			// A header with fewer than two lines throws an index exception here instead of
			// EJException.
			if (!MIVOLIX_ADK.Equals(rawHeader[0]) || !rawHeader[1].Contains(TYPE + MARKER_FILE_TYPE))
			{
				throw new EJException(3, "Error verifying marker file header");
			}
			
			for (int i = 2; i < rawHeader.Length; i++)
			{
				System.String line = rawHeader[i];
				if (line.StartsWith(FILE_NAME))
				{
					structObj.SetFileName(line.Substring(FILE_NAME.Length));
				}
				else if (line.StartsWith(DEVICE_NAME))
				{
					structObj.SetDeviceName(line.Substring(DEVICE_NAME.Length));
				}
				else if (line.StartsWith(PORT_NAME))
				{
					structObj.SetPortName(line.Substring(PORT_NAME.Length));
				}
				else
				{
					throw new EJException(3, "Error verifying marker file header");
				}
			}
			
			return structObj;
		}
		
		/// <summary> It assembles a binary type header and Input. </summary>
		/// <param name="headerStruct">Structure that pools header information
		/// </param>
		/// <returns> Assembly  results
		/// </returns>
		public virtual System.String[] AssembleBinaryHeader(BinaryHeaderStruct headerStruct)
		{
			// Eight lines; the parser below expects LogNumber to be an Int32 and LastTransaction
			// an Int64.
			System.String[] ret = new System.String[]{MIVOLIX_ADK, TYPE + BINARY_FILE_TYPE, FILE_NAME + headerStruct.GetFileName(), RELATION_FILE + headerStruct.GetRelationFile(), DEVICE_NAME + headerStruct.GetDeviceName(), PORT_NAME + headerStruct.GetPortName(), LOG_NUMBER + headerStruct.GetLogNumber(), LAST_TRANSACTION + headerStruct.GetLastTransaction()};
			
			return ret;
		}
		
		/// <summary> It disassembles a binary type header and Input. </summary>
		/// <param name="rawHeader">Header information  arrangement
		/// </param>
		/// <returns> Disassembly  results
		/// </returns>
		/// <throws>  EJException </throws>
		public virtual BinaryHeaderStruct ParseBinaryHeader(System.String[] rawHeader)
		{
			
			BinaryHeaderStruct structObj = new BinaryHeaderStruct();
			
			// Version check
			if (!MIVOLIX_ADK.Equals(rawHeader[0]) || !rawHeader[1].Contains(TYPE + BINARY_FILE_TYPE))
			{
				throw new EJException(3, "Error verifying log image file header");
			}
			
			try
			{
				
				// Errors in number parsing and unknown keys are all reported as the same
				// EJException.
				for (int i = 2; i < rawHeader.Length; i++)
				{
					System.String line = rawHeader[i];
					
					if (line.StartsWith(FILE_NAME))
					{
						structObj.SetFileName(line.Substring(FILE_NAME.Length));
					}
					else if (line.StartsWith(RELATION_FILE))
					{
						structObj.SetRelationFile(line.Substring(RELATION_FILE.Length));
					}
					else if (line.StartsWith(DEVICE_NAME))
					{
						structObj.SetDeviceName(line.Substring(DEVICE_NAME.Length));
					}
					else if (line.StartsWith(PORT_NAME))
					{
						structObj.SetPortName(line.Substring(PORT_NAME.Length));
					}
					else if (line.StartsWith(LOG_NUMBER))
					{
						structObj.SetLogNumber(System.Int32.Parse(line.Substring(LOG_NUMBER.Length)));
					}
					else if (line.StartsWith(LAST_TRANSACTION))
					{
						structObj.SetLastTransaction(System.Int64.Parse(line.Substring(LAST_TRANSACTION.Length)));
					}
					else
					{
						throw new EJException(3, "Error verifying log image file header");
					}
				}
			}
			catch (System.Exception)
			{
				throw new EJException(3, "Error verifying log image file header");
			}
			
			return structObj;
		}
	}
}
