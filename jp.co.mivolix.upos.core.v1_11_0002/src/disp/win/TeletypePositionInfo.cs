/*
 * Keeps a first-in, first-out queue of cursor positions as two parallel lists, rows and columns,
 * plus a flag saying whether the position has changed. SetPosition appends a pair, GetNextRow and
 * GetNextColumn peek at the oldest pair, and RemoveFirstPosition drops it, so a caller reads both
 * values before removing. The lists are created on the first SetPosition, and every reader treats
 * a missing list like an empty one.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
    /// <summary>
    /// Add history storage class and method of display service cursor position
    /// </summary>
    public class TeletypePositionInfo
    {
        /// <summary>
        /// Entry i of this list and entry i of m_vRows form one position; this class adds to and
        /// removes from both together, so they stay the same length.
        /// </summary>
        protected ArrayList m_vColumns;                         //Column Array
        protected ArrayList m_vRows;                            //Row Array

        protected bool m_bPositionChange;                       //Flag to track if the position has changed. 
                                                                //Since the change can be during an interrupt send, 
                                                                //also want to get back to the original location when updating the next location.

        //------------------------------------------------------
        public TeletypePositionInfo()
        {

        }

        //------------------------------------------------------
        public virtual void SetPosition(int iRow, int iColumn)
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

        //------------------------------------------------------
        public virtual int GetNextRow()
        {
            if ((m_vRows == null) || (m_vRows.Count == 0))
            {
                // -1 means nothing is queued, as before any SetPosition or after every pair has
                // been removed.
                return -1;
            }

            // Index 0 is the oldest pair; the cast unboxes the int stored in the ArrayList.
            return ((int)m_vRows[0]);
        }

        //------------------------------------------------------
        public virtual int GetNextColumn()
        {
            if ((m_vColumns == null) || (m_vColumns.Count == 0))
            {
                return -1;
            }

            return ((int)m_vColumns[0]);	
        }

        //------------------------------------------------------
        public virtual void RemoveFirstPosition()
        {
            if ((m_vRows != null) && (m_vRows.Count > 0))
            {
                m_vRows.RemoveAt(0);
            }


            if ((m_vColumns != null) && (m_vColumns.Count > 0))
            {
                m_vColumns.RemoveAt(0);
            }
        }

        //------------------------------------------------------
        public virtual void RemoveAllPosition()
        {
            if ((m_vRows != null) && (m_vRows.Count > 0))
            {
                // RemoveRange empties the lists but keeps them allocated, so a later SetPosition
                // skips creating them.
                m_vRows.RemoveRange(0, m_vRows.Count);
            }

            if ((m_vColumns != null) && (m_vColumns.Count > 0))
            {
                m_vColumns.RemoveRange(0, m_vColumns.Count);
            }
        }

        //------------------------------------------------------
        public virtual bool GetPositionChange()
        {
            return m_bPositionChange;
        }

        //------------------------------------------------------
        public virtual void SetPositionChange(bool bChange)
        {
            m_bPositionChange = bChange;

        }			

    }
}
