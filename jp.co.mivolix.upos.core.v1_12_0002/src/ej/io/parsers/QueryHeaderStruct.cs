// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/io/parsers/QueryHeaderStruct.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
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
