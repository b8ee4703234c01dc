/*
 * Base data element holding one string from the "value" attribute. Add ignores all children, and
 * subclasses extend SetAttributes and Add while reading the string through Value.
 */
namespace com.mivolix.pos.SetupPOS.dynamic.data
{
	using System;

	using com.mivolix.pos.SetupPOS.util;

	public class Data : Element
	{
		protected String m_strValue = "";

		public Data()
		{
		}

		public virtual void Add(Element objNew)
		{
			return;
		}

		public virtual void SetAttributes(String strName, String strValue)
		{
			if (strName == "value")
			{
				m_strValue = strValue;
			}
		}

		public override string ToString()
		{
			return("Data(" + this.GetType().Name + ", DataValue=" + m_strValue + ")");
		}

		protected internal virtual String Value
		{
			get
			{
				return ( m_strValue );
			}
		}
	}
}
