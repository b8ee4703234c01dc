/*
 * Declares a collection of symbology ID and type pairs that can be enumerated and cloned.
 */
using System.Collections;

namespace jp.co.mivolix.upos.scan.decode
{
	public interface BaseSymbologyInfo
	{
		void Add(string strSymbologyID, int iType);
		IEnumerator Iterator();
		BaseSymbologyInfo CloneObject();
	}
}
