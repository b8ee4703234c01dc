namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
    ///<summary>
    /// Window Properties
    ///</summary>
	public class DisplayWindowProperties
	{
        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayWindowProperties()
        {
        }

        #region Members
		/// <summary>Horizontal count</summary>
		private int		m_iColumns				;
		/// <summary>Vertical count</summary>
		private int		m_iRows					;
		/// <summary>When displaying the cursor, horizontal position of the displayed cursor</summary>
		private int		m_iCursorColumn			;
		/// <summary>When displaying the cursor, vertical position of the displayed cursor</summary>
		private int		m_iCursorRow				;
		/// <summary>Cursor Type</summary>
		private int		m_iCursorType			;
		/// <summary>Wait/off time at marquee display in 1 character unit</summary>
		private int		m_iInterCharacterWait	;
		/// <summary>Marquee display format</summary>
		private int		m_iMarqueeFormat			;
		/// <summary>Wait/off time for repeats at marquee displayParu</summary>
		private int		m_iMarqueeRepeatWait		;
		/// <summary>Marquee displaying method</summary>
		private int		m_iMarqueeType			;
		/// <summary>Wait/off time at marquee display in 1 step or 1 line unit</summary>
		private int		m_iMarqueeUnitWait		;
		/// <summary>Update of cursor is possible</summary>
		private	bool	m_bCursorUpdate = true	;

		#endregion
		
		#region Interface method

		#region Getting and Setting Method
		
        /// <summary>Acquire of Horizontal count</summary>
		/// <returns>Horizontal count</returns>
		public virtual int GetColumns()
		{
			return m_iColumns;
		}
		/// <summary>Setting of Horizontal count</summary>
		/// <param name="iColumns">Horizontal count</param>
		public virtual void SetColumns( int iColumns )
		{
			m_iColumns = iColumns;
		}
		/// <summary>Acquire of Vertical count</summary>
		/// <returns>Vertical count</returns>
		public virtual int GetRows()
		{
			return m_iRows;
		}
		/// <summary>Setting of Vertical count</summary>
		/// <param name="iRows">Vertical count</param>
		public virtual void SetRows( int iRows )
		{
			m_iRows = iRows;
		}
		/// <summary>Cursor horizontal position acquired</summary>
		/// <returns>Cursor horizontal position</returns>
		public virtual int GetCursorColumn()
		{
			return m_iCursorColumn;
		}
		/// <summary>Setting of cursor horizontal position</summary>
		/// <param name="iCursorColumn">Cursor horizontal position</param>
		public virtual void SetCursorColumn( int iCursorColumn )
		{
			m_iCursorColumn = iCursorColumn;
		}
		/// <summary>Acquire of cursor vertical position</summary>
		/// <returns>Cursor vertical position</returns>
		public virtual int GetCursorRow()
		{
			return m_iCursorRow;
		}
		/// <summary>Setting of cursor vertical position</summary>
		/// <param name="iCursorRow">Cursor vertical position</param>
		public virtual void SetCursorRow( int iCursorRow )
		{
			m_iCursorRow = iCursorRow;
		}
		/// <summary>Cursor type acquired</summary>
		/// <returns>Cursor type</returns>
		public virtual int GetCursorType()
		{
			return m_iCursorType;
		}
		/// <summary>Setting of cursor type</summary>
		/// <param name="iCursorType">Cursor type</param>
		public virtual void SetCursorType( int iCursorType )
		{
			m_iCursorType = iCursorType;
		}
		/// <summary>Acquisition possibility of cursor update method</summary>
		/// <returns>True:Possible False:impossible</returns>
		public virtual bool GetCursorUpdate()
		{
			return m_bCursorUpdate;
		}
		/// <summary>Setting of possibility of cursor update method</summary>
		/// <param name="bCursorUpdate">True:Possible False:impossible</param>
		public virtual void SetCursorUpdate( bool bCursorUpdate )
		{
			m_bCursorUpdate = bCursorUpdate;
		}
		/// <summary>Acquisition of wait/off time at marquee display in 1 character unit</summary>
		/// <returns>11 total wait/off time at marquee display</returns>
		public virtual int GetInterCharacterWait()
		{
			return m_iInterCharacterWait;
		}
		/// <summary>Setting of wait/off time at marquee display in 1 character unit</summary>
		/// <param name="iInterCharacterWait">Wait/off time at marquee display in 1 character unit</param>
		public virtual void SetInterCharacterWait( int iInterCharacterWait )
		{
			m_iInterCharacterWait = iInterCharacterWait;
		}
		/// <summary>Marquee display format acquired</summary>
		/// <returns>Marquee display format</returns>
		public virtual int GetMarqueeFormat()
		{
			return m_iMarqueeFormat;
		}
		/// <summary>Setting of Marquee display format</summary>
		/// <param name="iMarqueeFormat">Marquee display format</param>
		public virtual void SetMarqueeFormat( int iMarqueeFormat )
		{
			m_iMarqueeFormat = iMarqueeFormat;
		}
		/// <summary>Acquisition of wait/off time for later iteration of the marquee display</summary>
		/// <returns>Wait/off time for marquee display repeat</returns>
		public virtual int GetMarqueeRepeatWait()
		{
			return m_iMarqueeRepeatWait;
		}
		/// <summary>Setting of wait/off time for later iteration of the marquee display</summary>
		/// <param name="iMarqueeRepeatWait">Wait/off time for marquee display repeat</param>
		public virtual void SetMarqueeRepeatWait( int iMarqueeRepeatWait )
		{
			m_iMarqueeRepeatWait = iMarqueeRepeatWait;
		}
		/// <summary>Marquee displaying method acquired</summary>
		/// <returns>Marquee displaying method</returns>
		public virtual int GetMarqueeType()
		{
			return m_iMarqueeType;
		}
		/// <summary>Setting of Marquee displaying method</summary>
		/// <param name="iMarqueeType">Marquee displaying method</param>
		public virtual void SetMarqueeType( int iMarqueeType )
		{
			m_iMarqueeType = iMarqueeType;
		}
		/// <summary>Acquisition of wait/off time at marquee display in 1 step or 1 line unit</summary>
		/// <returns>Wait/off time at marquee display in 1 step</returns>
		public virtual int GetMarqueeUnitWait()
		{
			return m_iMarqueeUnitWait;
		}
		/// <summary>Setting of wait/off time at marquee display in 1 step or 1 line unit</summary>
		/// <param name="iMarqueeUnitWait">y Wait/off time at marquee display in 1 unit</param>
		public virtual void SetMarqueeUnitWait( int iMarqueeUnitWait )
		{
			m_iMarqueeUnitWait = iMarqueeUnitWait;
		}
		#endregion
		#endregion
	}
}
