using System;
using System.Collections;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init
{
	/// <summary>
	/// A ".properties" file (key=value lines; '#' and '!' start comments), as the device
	/// information files under the service temporary folder are written.
	/// </summary>
	public class Properties
	{
		/// <summary>The keys and values read by Load.</summary>
		public PropertyTable m_objProperties = new PropertyTable();

		/// <summary>Reads every key=value line of the file.</summary>
		public virtual void Load(string strFileName)
		{
			foreach (string strLine in File.ReadAllLines(strFileName))
			{
				string strText = strLine.Trim();
				if (strText.Length == 0 || strText.StartsWith("#") || strText.StartsWith("!"))
				{
					continue;
				}
				int iIndex = strText.IndexOfAny(new char[] { '=', ':' });
				if (iIndex < 0)
				{
					m_objProperties[strText] = "";
				}
				else
				{
					m_objProperties[strText.Substring(0, iIndex).Trim()] = strText.Substring(iIndex + 1).Trim();
				}
			}
		}

		/// <summary>Key/value table with the lookup the callers use.</summary>
		public class PropertyTable : Hashtable
		{
			/// <summary>The value of the key, or null.</summary>
			public virtual object Get(object objKey)
			{
				return this[objKey];
			}
		}
	}
}
