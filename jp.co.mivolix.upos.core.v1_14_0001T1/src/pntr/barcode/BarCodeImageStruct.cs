namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	/// <summary> Bar Code Print Information CLASS
	/// 
	/// </summary>
	public class BarCodeImageStruct
	{
		protected int m_iVerticalPosition;
		protected int m_iAlignment;
		protected int m_iWidth;
		protected int m_iHeight;
		protected bool m_bTransparent;
		/// <summary>
		/// Indexed as rows of packed bits, 8 dots per byte with the most significant bit first;
		/// rows repeated by scaling may be the same array object.
		/// </summary>
		protected byte[][] m_abyImageData;
		protected int m_iQuietZoneSize;
		protected byte[] m_abyPrintSpeedCommand;
		
		/// <summary> Constructor.
		/// 
		/// </summary>
		public BarCodeImageStruct()
		{
			// Every field starts at its default, so width, height and quiet zone are 0 and the
			// image and speed command are null until set.
			return ;
		}
		
		
		/// <summary> Get vertical position at which to print
		/// </summary>
		public int GetVerticalPosition()
		{
			return this.m_iVerticalPosition;
		}
		
		/// <summary> Set vertical position at which to print
		/// 
		/// </summary>
		public void  SetVerticalPosition(int iVerticalPosition)
		{
			m_iVerticalPosition = iVerticalPosition;
			return ;
		}
		
		/// <summary> Get printing alignment
		/// </summary>
		public int GetAlignment()
		{
			return this.m_iAlignment;
		}
		
		/// <summary> Set printing alignment
		/// </summary>
		public void  SetAlignment(int iAlignment)
		{
			m_iAlignment = iAlignment;
			return ;
		}
		
		/// <summary> Get Bar Code width at printing time
		/// </summary>
		public int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary> Set Bar Code width at printing time
		/// </summary>
		public void  SetWidth(int iWidth)
		{
			m_iWidth = iWidth;
			return ;
		}
		
		/// <summary> Get Bar Code height at printing time
		/// </summary>
		public int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary> Set Bar Code height at printing time
		/// </summary>
		public void  SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
			return ;
		}
		/// <summary> Get transparent. 
		/// </summary>
		public bool GetTransparent()
		{
			return m_bTransparent;
		}

		/// <summary> Set transparent. 
		/// </summary>
		public void  SetTransparent(bool bTransparent)
		{
			m_bTransparent = bTransparent;
			return ;
		}
		
		/// <summary> Acquisition of the Bar Code image data (The matrix where the first element is the column and second the row)) 
		/// </summary>
		public byte[][] GetImageData()
		{
			return m_abyImageData;
		}
		
		/// <summary> Setting of the Bar Code image data (The matrix where the first element is the column and second the row)) 
		/// </summary>
		public void  SetImageData(byte[][] abyImageData)
		{
			m_abyImageData = abyImageData;
			return ;
		}
		
		/// <summary> Get of Quiet Zone size. 
		/// </summary>
		public int GetQuietZone()
		{
			// When transparent, the quiet zone always reads as 0, whatever size was stored; the
			// stored value is kept and comes back once transparency is cleared.
			if (m_bTransparent)
			{
				// Should Quiet Zone be excluded ? 
				return 0;
			}
			else
			{
				// Width of quiet zone
				return m_iQuietZoneSize;
			}
		}
		/// <summary> Set Quiet Zone.
		/// 
		/// [Arguments]
		/// iQuietZoneSize      Number of modules of width
		/// </summary>
		public void  SetQuietZone(int iQuietZoneSize)
		{
			// Zero is accepted and means no quiet zone; only negative sizes are rejected, and the
			// stored size is left unchanged on rejection.
			if (iQuietZoneSize < 0)
			{
				throw new IllegalParameterException(1004, "QuietZoneSize");
			}
			else
			{
				m_iQuietZoneSize = iQuietZoneSize;
			}
			return ;
		}
		
		/// <summary> Command for print speed.
		/// </summary>
		public byte[] GetPrintSpeedCommand()
		{
			return m_abyPrintSpeedCommand;
		}
		/// <summary> Command for print speed.
		/// </summary>
		public void  SetPrintSpeedCommand(byte[] abyPrintSpeedCommand)
		{
			m_abyPrintSpeedCommand = abyPrintSpeedCommand;
			return ;
		}
		/// <summary> Copy object
		/// </summary>
		public BarCodeImageStruct Clone()
		{
			// MemberwiseClone copies references, so the clone shares the same image rows and print
			// speed command arrays with the original; changing a row in one changes both.
			return (BarCodeImageStruct) base.MemberwiseClone();
		}
	}
}
