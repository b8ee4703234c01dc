// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/ej/io/parsers/QueryHeaderStruct.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers
{
	/// <summary>
	/// Adds nothing to CommonHeaderStruct; it exists so query headers have their own type.
	/// </summary>
	public class QueryHeaderStruct : jp.co.mivolix.upos.core.v1_12_0002.ej.io.parsers.CommonHeaderStruct
	{
	}
}
