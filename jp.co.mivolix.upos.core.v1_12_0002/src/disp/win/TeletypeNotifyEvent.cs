// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/TeletypeNotifyEvent.cs).
using System;
using System.Collections;
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary> Class of the Teletype execution finish notice event.
	/// 
	/// </summary>
	public class TeletypeNotifyEvent : System.EventArgs
	{
		/// <summary> Some data of the Device object that occurred the event.
		/// 
		/// 
		/// </summary>
		private object m_objSource;
		
		/// <summary> The cursor row position in Teletype.
		/// 
		/// 
		/// </summary>
		private int m_iCursorRow;
		
		/// <summary> The cursor column position in Teletype.
		/// 
		/// 
		/// </summary>
		private int m_iCursorColumn;
		
		/// <summary> I imitate the result data of Teletype execution and gather it.
		/// 
		/// 
		/// </summary>
		private ArrayList m_vData;
		/// <summary>
		/// This field stays null when the four-argument constructor is used.
		/// </summary>
		private string m_strOriginalData;
		
		/// <summary> Class of the Teletype execution finish notice event.
		/// 
		/// </summary>
		/// <param name="source">         The event and Source of the item.
		/// </param>
		/// <param name="iCursorRow">     When not executing Teletype, After
		/// Teletype execution is finished -1.
		/// </param>
		/// <param name="iCursorColumn">  When not executing Teletype, After
		/// Teletype execution is finished -1.
		/// </param>
		/// <param name="vData">          Teletype data of which execution was
		/// finished.
		/// 
		/// </param>
		public TeletypeNotifyEvent(object source, int iCursorRow, int iCursorColumn, ArrayList vData)
		{
			m_objSource = source;
			m_iCursorRow = iCursorRow;
			m_iCursorColumn = iCursorColumn;
			if (vData != null)
			{
				// The list is copied so that later changes to the caller's list do not show in
				// this event; when vData is null, GetData returns null.
				m_vData = new ArrayList(vData);
			}
		}
		
		/// <summary> Class of the Teletype execution finish notice event.
		/// 
		/// </summary>
		/// <param name="source">            The event and Source of the item.
		/// </param>
		/// <param name="iCursorRow">        When not executing Teletype, After
		/// Teletype execution is finished -1.
		/// </param>
		/// <param name="iCursorColumn">     When not executing Teletype, After
		/// Teletype execution is finished -1.
		/// </param>
		/// <param name="vData">             Teletype data of which execution
		/// was finished.
		/// </param>
		/// <param name="strOriginalData">   character string data before
		/// replacement Conversion
		/// </param>
		/// 
		public TeletypeNotifyEvent(object source, int iCursorRow, int iCursorColumn, ArrayList vData, string strOriginalData)
		{
			m_objSource = source;
			m_iCursorRow = iCursorRow;
			m_iCursorColumn = iCursorColumn;
			m_strOriginalData = strOriginalData;
			if (vData != null)
			{
				m_vData = new ArrayList(vData);
			}
		}
		
		public string GetStrOriginalData()
		{
			return m_strOriginalData;
		}
		
		/// <summary> I refer to the cursor row position value.
		/// 
		/// </summary>
		/// <returns> CursorRow becomes goods.
		/// 
		/// </returns>
		public virtual int GetCursorRow()
		{
			return m_iCursorRow;
		}
		
		/// <summary> I refer to the cursor column position value.
		/// 
		/// </summary>
		/// <returns> CursorColumn becomes goods.
		/// 
		/// </returns>
		public virtual int GetCursorColumn()
		{
			return m_iCursorColumn;
		}
		
		/// <summary> I refer to the collected data of Teletype execution.
		/// 
		/// </summary>
		/// <returns> m_vData becomes goods.
		/// 
		/// </returns>
		public virtual ArrayList GetData()
		{
			// This returns the event's own list, so changes made by a handler are seen by every
			// other handler.
			return m_vData;
		}
		
		/// <summary> I refer to the Device object that occurred the event.
		/// 
		/// </summary>
		/// <returns> m_objSource becomes goods.
		/// 
		/// </returns>
		public virtual object GetSource()
		{
			return m_objSource;
		}
	}
}
