/*
 * Event arguments that carry a source object, a cursor row and column, and a list of data items.
 * All values are fixed once the constructor has run.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	
	public class TeletypeNotifyEvent:System.EventArgs
	{
		private object m_objSource;
		private int m_iCursorRow;
		private int m_iCursorColumn;
		
		private System.Collections.ArrayList m_vData;
		
		public TeletypeNotifyEvent(object source, int iCursorRow, int iCursorColumn, System.Collections.ArrayList vData):base()
		{
			m_objSource = source;
			m_iCursorRow = iCursorRow;
			m_iCursorColumn = iCursorColumn;
			if (vData != null)
			{
				// Copies the list so that later changes to the caller's list do not appear here.
				// The copy is shallow, and a null list leaves GetData returning null.
				m_vData = new System.Collections.ArrayList(vData);
			}
		}
		
		public virtual int GetCursorRow()
		{
			return m_iCursorRow;
		}
		
		public virtual int GetCursorColumn()
		{
			return m_iCursorColumn;
		}
		
		public virtual System.Collections.ArrayList GetData()
		{
			return m_vData;
		}
		
		public virtual object GetSource()
		{
			return m_objSource;
		}
	}
}
