/*
 * Adds no members and carries CommonHeaderStruct's fields under a query-specific type.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers
{
	public class QueryHeaderStruct : jp.co.mivolix.upos.core.v1_11_0002.ej.io.parsers.CommonHeaderStruct
	{
	}
}
