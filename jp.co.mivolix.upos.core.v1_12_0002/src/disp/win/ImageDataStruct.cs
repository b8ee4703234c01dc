/*
 * Adds a column position, row position and image number to the display data type code, each an
 * integer field with its own virtual getter and setter and no range checks.
 */
using System.Windows.Forms;

using jp.co.mivolix.upos.core.v1_12_0002;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	public class ImageDataStruct : DisplayDataStruct
	{
		/// <summary>
		/// All three fields stay 0 until their setters run.
		/// </summary>
		private int m_iColumnPosition;
		private int m_iRowPosition;
		private int m_iImageNumber;
		
		public virtual int GetColumnPosition()
		{
			return (m_iColumnPosition);
		}
		
		public virtual void SetColumnPosition(int iColumnPosition)
		{
			m_iColumnPosition = iColumnPosition;
		}

		public virtual int GetRowPosition()
		{
			return (m_iRowPosition);
		}
		
		public virtual void SetRowPosition(int iRowPosition)
		{
			m_iRowPosition = iRowPosition;
		}
		
		public virtual int GetImageNumber()
		{
			return (m_iImageNumber);
		}
		
		public virtual void SetImageNumber(int iImageNumber)
		{
			m_iImageNumber = iImageNumber;
		}
	}
}
