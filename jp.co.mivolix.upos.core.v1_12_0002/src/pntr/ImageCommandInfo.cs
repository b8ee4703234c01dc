/*
 * Holds four image-printing flags together with an optional ImageCommandStruct. Every getter
 * reports false while no struct is attached, even if its flag was set. The normal and sideways
 * setters also push their value into an attached struct, while the two bitmap flags are only
 * stored here.
 */
using ColumnImage = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ColumnImage;
using RasterImage = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.RasterImage;
using ImageCommandStruct = jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public class ImageCommandInfo
	{
		protected bool m_bNormal = false;
		protected bool m_bSideway = false;
		
		protected bool m_bPrintBitmap = false;
		protected bool m_bSetBitmap = false;
		
		protected ImageCommandStruct m_objImageCommandStruct = null;
		
		public virtual bool GetNormal()
		{
			if (m_objImageCommandStruct == null)
				return false;
			
			return m_bNormal;
		}
		public virtual void  SetNormal(bool bCan)
		{
			m_bNormal = bCan;
			if (m_objImageCommandStruct != null)
				m_objImageCommandStruct.SetNormal(m_bNormal);
		}
		public virtual bool GetSideway()
		{
			if (m_objImageCommandStruct == null)
				return false;
			
			return m_bSideway;
		}
		public virtual void  SetSideway(bool bCan)
		{
			m_bSideway = bCan;
			// The sideways flag is written to the struct as its page-mode setting.
			if (m_objImageCommandStruct != null)
				m_objImageCommandStruct.SetPageMode(m_bSideway);
		}
		
		
		public virtual bool GetPrintBitmap()
		{
			if (m_objImageCommandStruct == null)
				return false;
			
			return m_bPrintBitmap;
		}
		/// <summary>
		/// Unlike the normal and sideways setters, this never touches the struct.
		/// </summary>
		public virtual void  SetPrintBitmap(bool bCan)
		{
			m_bPrintBitmap = bCan;
		}
		public virtual bool GetSetBitmap()
		{
			if (m_objImageCommandStruct == null)
				return false;
			
			return m_bSetBitmap;
		}
		public virtual void  SetSetBitmap(bool bCan)
		{
			m_bSetBitmap = bCan;
		}
		
		public virtual ImageCommandStruct GetImageCommandStruct()
		{
			return m_objImageCommandStruct;
		}
		/// <summary>
		/// Stored flags are not copied into the new struct, so normal and sideways values reach a
		/// struct only when set after it is attached.
		/// </summary>
		public virtual void  SetImageCommandStruct(ImageCommandStruct objImageCommandStruct)
		{
			m_objImageCommandStruct = objImageCommandStruct;
		}
	}
}
