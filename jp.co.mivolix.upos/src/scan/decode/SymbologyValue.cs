/*
 * Pair of a symbology ID and an integer type, neither of which can change after construction. A
 * null or empty ID is rejected with ScanDataDecoderException(2).
 */
using System;

namespace jp.co.mivolix.upos.scan.decode
{
	public class SymbologyValue
	{
		private string m_strSymbologyID = "";
		private int m_iType = 0;

		public SymbologyValue(string strSymbologyID, int iType)
		{
			if (strSymbologyID == null || strSymbologyID.Equals(""))
			{
				throw new ScanDataDecoderException(2);
			}
			m_strSymbologyID = strSymbologyID.ToString();
			m_iType = iType;
		}

		/// <summary>
		/// Copies by running the public constructor again, so the source's ID goes through the same
		/// null and empty check.
		/// </summary>
		protected SymbologyValue(SymbologyValue objSource) : this(objSource.GetSymbologyID(), objSource.GetType())
		{
		}

		public virtual string GetSymbologyID()
		{
			return m_strSymbologyID.ToString();
		}

		public virtual int GetType()
		{
			return m_iType;
		}

		public virtual SymbologyValue CloneObject()
		{
			SymbologyValue objClone = null;
			// Any exception while copying is swallowed, so the caller gets null instead of an
			// exception.
			try
			{
				objClone = new SymbologyValue(this);
			}
			catch (Exception)
			{
			}
			return objClone;
		}
	}
}
