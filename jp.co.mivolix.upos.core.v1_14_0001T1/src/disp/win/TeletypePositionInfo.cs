using System;
using System.Collections;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	/// <summary> Teletype Class that manage position information
	/// 
	/// </summary>
	public class TeletypePositionInfo
	{
		/// <summary> Column Position list that Teletype executes
		/// 
		/// </summary>
		protected ArrayList m_vColumns = null;
		
		/// <summary> Line Position list that Teletype executes
		/// 
		/// </summary>
		protected ArrayList m_vRows = null;
		
		/// <summary> flag of whether Cursor position arises throughout Teletype
		/// </summary>
		protected bool m_bPositionChange = false;
		
		/// <summary> I sort in the last part of the list to send next Teletype execution
		/// position.
		/// 
		/// </summary>
		/// <param name="iRow">    Row coordinate value should sort
		/// </param>
		/// <param name="iColumn"> Column coordinate value should sort
		/// 
		/// </param>
		public virtual void  SetPosition(int iRow, int iColumn)
		{
			// The lists are created only on first use, so until then the getters return -1 and the
			// removers do nothing.
			if (m_vRows == null)
			{
				m_vRows = new ArrayList(0);
			}
			if (m_vColumns == null)
			{
				m_vColumns = new ArrayList(0);
			}
			// Rows and columns are added together, so each index pairs one row with one column.
			m_vRows.Add(iRow);
			m_vColumns.Add(iColumn);
		}
		
		/// <summary> I acquire the most ahead Row of a list.
		/// 
		/// </summary>
		/// <returns> Row
		/// 
		/// </returns>
		public virtual int GetNextRow()
		{
			if (m_vRows == null || m_vRows.Count == 0)
			{
				// -1 means no position is waiting.
				return -1;
			}
			return (((System.Int32) m_vRows[0]));
		}
		
		/// <summary> I acquire the most ahead Column of a list.
		/// 
		/// </summary>
		/// <returns> Column column position information
		/// 
		/// </returns>
		public virtual int GetNextColumn()
		{
			if (m_vColumns == null || m_vColumns.Count == 0)
			{
				return -1;
			}
			return (((System.Int32) m_vColumns[0]));
		}
		
		/// <summary> The most ahead list is removed.
		/// 
		/// </summary>
		public virtual void  RemoveFirstPosition()
		{
			// Each list is checked on its own, so removing from an empty list does nothing and
			// does not throw.
			if (m_vRows != null && m_vRows.Count > 0)
			{
				m_vRows.RemoveAt(0);
			}
			if (m_vColumns != null && m_vColumns.Count > 0)
			{
				m_vColumns.RemoveAt(0);
			}
		}
		
		/// <summary> All position information is removed.
		/// 
		/// </summary>
		public virtual void  RemoveAllPosition()
		{
			ArrayList tmpVector;
			if (m_vRows != null && m_vRows.Count > 0)
			{
				// The lists are emptied, not set to null, so they can be reused without being
				// created again.
				tmpVector = m_vRows;
				tmpVector.RemoveRange(0, tmpVector.Count);
			}
			if (m_vColumns != null && m_vColumns.Count > 0)
			{
				tmpVector = m_vColumns;
				tmpVector.RemoveRange(0, tmpVector.Count);
			}
		}
		
		/// <summary> I acquire PositionChange value.
		/// 
		/// </summary>
		/// <returns> m_bPositionChange becomes goods.
		/// 
		/// </returns>
		public virtual bool GetPositionChange()
		{
			return m_bPositionChange;
		}
		
		/// <summary> Cursor PositionChange value is changed.
		/// 
		/// </summary>
		/// <param name="bChange">    Change value
		/// 
		/// </param>
		public virtual void  SetPositionChange(bool bChange)
		{
			m_bPositionChange = bChange;
		}
	}
}
