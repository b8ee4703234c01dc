namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers
{	
	/// <summary>
	/// Header of the extracted query file.
	/// </summary>
	public class QueryHeaderStruct: CommonHeaderStruct
	{    
		/// <summary>
		/// The query header holds only the common fields; HeaderParser sets its type line.
		/// </summary>
		public QueryHeaderStruct():base()
		{}
	}
}
