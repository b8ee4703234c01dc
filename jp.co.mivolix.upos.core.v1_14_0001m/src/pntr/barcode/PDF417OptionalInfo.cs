namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <written>2009-05-08</written>
	/// <summary>Structure class that initializes / stores BarCode option information for PDF417 printing.</summary>
	/// <seealso cref="Base2DCode">
	///</seealso>
	public class PDF417OptionalInfo
	{
		
		/// <summary>Error correction(-1:unused, 0:default)</summary>
		protected int m_iErrorCorrection = - 1;
		
		/// <summary>CompactMode(-1:unused, 0:default(OFF), 1:ON)</summary>
		protected int m_iCompactMode = - 1;
		
		/// <summary>The number of columns(-1:unused, 0:default( Auto decision), 1-30:Number of columns)</summary>
		protected int m_iColumnCount = - 1;
		
		/// <summary>The number of rows (-1:unused, 0:default( Auto decision), 3-90:Number of rows)</summary>
		protected int m_iRowCount = - 1;
		
		/// <summary>The height of one row(-1:unused, 0:default(24dot), 2-255:The height of one row)</summary>
		protected int m_iHeight = - 1;
		
		/// <summary>Constructor of this class.</summary>
		public PDF417OptionalInfo()
		{
			return ;
		}
		
		/// <summary>Retrieves "Error correction".</summary>
		/// <returns>Error correction </returns>
		public virtual int GetErrorCorrection()
		{
			return m_iErrorCorrection;
		}
		
		/// <summary>Set the value corresponding to "Error correction".</summary>
		/// <param name="iErrorCorrection">Error correction</param>
		public virtual void  SetErrorCorrection(int iErrorCorrection)
		{
			// No range is enforced here; the value is interpreted later by PDF417CreatorForMBC.
			m_iErrorCorrection = iErrorCorrection;
		}
		
		/// <summary>Retrieves "Compact mode".</summary>
		/// <returns>Compact mode </returns>
		public virtual int GetCompactMode()
		{
			return m_iCompactMode;
		}
		
		/// <summary>Set the value corresponding to "Compact mode".</summary>
		/// <param name="iCompactMode">Compact mode</param>
		public virtual void  SetCompactMode(int iCompactMode)
		{
			m_iCompactMode = iCompactMode;
		}
		
		/// <summary>Retrieves "The number of columns".</summary>
		/// <returns> The number of columns </returns>
		public virtual int GetColumnCount()
		{
			return m_iColumnCount;
		}
		
		/// <summary>Set the value corresponding to "The number of columns".</summary>
		/// <param name="iColumnCount">The number of columns</param>
		public virtual void  SetColumnCount(int iColumnCount)
		{
			// Stored as given. Any value other than -1 is sent to the printer as a single byte.
			m_iColumnCount = iColumnCount;
		}
		
		/// <summary>Retrieves "The number of rows".</summary>
		/// <returns>The number of rows </returns>
		public virtual int GetRowCount()
		{
			return m_iRowCount;
		}
		
		/// <summary>Set the value corresponding to "The number of rows".</summary>
		/// <param name="iRowCount">The number of rows</param>
		public virtual void  SetRowCount(int iRowCount)
		{
			m_iRowCount = iRowCount;
		}
		
		/// <summary>Retrieves "The height of one row".</summary>
		/// <returns>The height of one row </returns>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary>Set the value corresponding to "The height of one row".</summary>
		/// <param name="iHeight">The height of one row</param>
		public virtual void  SetHeight(int iHeight)
		{
			// A height of 1 is handled specially by the creator, which measures it as 2 and halves
			// the result.
			m_iHeight = iHeight;
		}
	}
}
