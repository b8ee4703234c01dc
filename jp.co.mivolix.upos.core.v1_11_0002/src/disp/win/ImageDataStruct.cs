namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// This is a structure for holding image data.
	/// </summary>
	public class ImageDataStruct : DisplayDataStruct
	{       
		#region member variables

		// Column where the image will begin;
		private int m_iColumnPosition;
		// Row where the image will begin;
		private int m_iRowPosition;
		// Number of image
        private int m_iImageNumber;

		#endregion

		#region Column Position

		/// <summary>
		/// Together with the row position, this marks the start point of the image on the display.
		/// </summary>
		public virtual int GetColumnPosition()
		{
			return m_iColumnPosition;
		}

		public virtual void SetColumnPosition(int iColumnPosition)
		{
			m_iColumnPosition = iColumnPosition;
		}

		#endregion

		#region Row Position

		public virtual int GetRowPosition()
		{
			return m_iRowPosition;
		}

		public virtual void SetRowPosition(int iRowPosition)
		{
			m_iRowPosition = iRowPosition;
		}

		#endregion
        
        #region image number

        public virtual int GetImageNumber()
        {
            return m_iImageNumber;
        }

        public virtual void SetImageNumber(int iImageNumber)
        {
            m_iImageNumber = iImageNumber;
        }

        #endregion
	}
}
