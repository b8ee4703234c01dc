/*
 * Keeps a synchronized list of symbology values, one per ID, ordered from the longest ID to the
 * shortest. Add rejects a null or empty ID and lets CheckSymbologyList resolve duplicates;
 * otherwise it inserts by length. The copying constructor clones each value of another instance,
 * and CloneObject wraps that copy.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.upos.scan.decode
{
	public class SymbologyInfo : BaseSymbologyInfo 
	{
		/// <summary>??Instance variables.?</summary>
		protected ArrayList m_objValueList;		// list of symbology value

		public SymbologyInfo() 
		{
			// list of symbology value
			m_objValueList = ArrayList.Synchronized (new ArrayList());
		}
			
		protected SymbologyInfo(SymbologyInfo objSource) : this()
		{
			if (objSource == null)
			{
				throw new ScanDataDecoderException (ScanDataDecoderConst.ERROR_PARAM);
			}
			
			IEnumerator ienum = objSource.Iterator ();
			while (ienum.MoveNext ())
			{
				m_objValueList.Add (((SymbologyValue)ienum.Current).CloneObject ());
			}
		}

		~SymbologyInfo()
		{
			m_objValueList.Clear();
		}
		
		public virtual void Add (string strSymbologyID, int iType)
		{
			if (strSymbologyID == null || strSymbologyID.Equals (""))
			{
				throw new ScanDataDecoderException (ScanDataDecoderConst.ERROR_PARAM);
			}			
			
			int iSymbologyIDLen = strSymbologyID.Length;
			SymbologyValue objValue = new SymbologyValue (strSymbologyID, iType);						
			if (CheckSymbologyList (objValue) == true)
			{
				return;
			}
			
			string strCheck = null;
			int iCount = m_objValueList.Count - 1;
			// Scans from the end for the last entry at least as long, then inserts after it, so
			// equal lengths keep arrival order. For example, lengths 3,2,1 plus a new 2 give
			// 3,2,2,1. If no entry qualifies, the new value goes first.
			for (int i = iCount;i >= 0;i--)
			{
				strCheck = ((SymbologyValue)m_objValueList[i]).GetSymbologyID ();
				if (strCheck.Length >= iSymbologyIDLen)
				{
					m_objValueList.Insert (i + 1, objValue);
					objValue = null;
					break;
				}
			}
			
			if (objValue != null)
			{
				m_objValueList.Insert (0, objValue);
				objValue = null;
			}			
		}

		/// <summary>
		/// On a matching ID, the entry with the smaller GetType value is kept and replaced in
		/// place. True is returned either way, so Add inserts nothing.
		/// </summary>
		protected internal virtual bool CheckSymbologyList (SymbologyValue objValue)
		{
			bool blResult = false;
			String strCheck = null;
			SymbologyValue objWorkValue = null;
			
			int iCount = m_objValueList.Count;
			for (int i = 0;i < iCount;i++)
			{
				objWorkValue = ((SymbologyValue)m_objValueList[i]);
				strCheck = objWorkValue.GetSymbologyID ();

				if (strCheck.Equals(objValue.GetSymbologyID ()))
				{
					if (objValue.GetType () < objWorkValue.GetType ())
					{
						m_objValueList[i] = objValue;
					}
					
					blResult = true;
					
					break;
				}
			}

			return blResult;
		}

		public virtual IEnumerator Iterator ()
		{
			return m_objValueList.GetEnumerator ();
		}

		/// <summary>
		/// Any exception during the copy yields null instead of propagating.
		/// </summary>
		public virtual BaseSymbologyInfo CloneObject ()
		{
			BaseSymbologyInfo objClone = null;
			try
			{
				objClone = new SymbologyInfo (this);
			}
			catch (Exception)
			{
			}
			
			return objClone;
		}
	}
}
