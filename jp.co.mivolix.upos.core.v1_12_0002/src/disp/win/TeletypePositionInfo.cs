/*
 * Queues pending positions as two parallel lists, one for rows and one for columns, read first in,
 * first out. SetPosition appends to both, GetNextRow and GetNextColumn peek at the head, and
 * RemoveFirstPosition drops it. The lists are created on the first append, and the reads treat
 * missing lists as empty. A separate flag, set and read by callers, records whether the position
 * changed.
 */
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	public class TeletypePositionInfo
	{
		protected System.Collections.ArrayList m_vColumns;
		protected System.Collections.ArrayList m_vRows;
		protected bool m_bPositionChange;
		public TeletypePositionInfo()
		{
		}
		public virtual void  SetPosition(int iRow, int iColumn)
		{
			if (m_vRows == null)
			{
				m_vRows = new System.Collections.ArrayList(0);
			}
			if (m_vColumns == null)
			{
				m_vColumns = new System.Collections.ArrayList(0);
			}
			m_vRows.Add(iRow);
			m_vColumns.Add(iColumn);
		}
		
		public virtual int GetNextRow()
		{
			if (m_vRows == null || m_vRows.Count == 0)
			{
				// -1 means the queue is empty, including before any SetPosition call.
				return - 1;
			}
			return (int)m_vRows[0];
		}
		public virtual int GetNextColumn()
		{
			if (m_vColumns == null || m_vColumns.Count == 0)
			{
				return - 1;
			}
			return (int)m_vColumns[0];
		}
		public virtual void  RemoveFirstPosition()
		{
			if (m_vRows != null && m_vRows.Count > 0)
			{
				m_vRows.RemoveAt(0);
			}
			if (m_vColumns != null && m_vColumns.Count > 0)
			{
				m_vColumns.RemoveAt(0);
			}
		}
		public virtual void  RemoveAllPosition()
		{
			if (m_vRows != null && m_vRows.Count > 0)
			{
				m_vRows.RemoveRange(0, m_vRows.Count);
			}
			if (m_vColumns != null && m_vColumns.Count > 0)
			{
				m_vColumns.RemoveRange(0, m_vColumns.Count);
			}
		}
		
		public virtual bool GetPositionChange()
		{
			return m_bPositionChange;
		}

		public virtual void  SetPositionChange(bool bChange)
		{
			m_bPositionChange = bChange;
		}
	}
}
