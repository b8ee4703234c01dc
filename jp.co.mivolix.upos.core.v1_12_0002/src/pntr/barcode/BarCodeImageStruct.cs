/*
 * Holds the layout and bitmap of one barcode image as plain get/set pairs: position, alignment,
 * size, transparency, row-by-row image data, quiet zone width and a print speed command. The only
 * rules live in the quiet zone accessors, which reject a negative size and report no quiet zone
 * for a transparent image, and in Clone, which copies the field values into a new object.
 */
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	public class BarCodeImageStruct
	{
		public BarCodeImageStruct()
		{
		}

		public int GetVerticalPosition()
		{
			return m_iVerticalPosition;
		}
		public void SetVerticalPosition(int iVerticalPosition)
		{
			m_iVerticalPosition = iVerticalPosition;
		}
		public int GetAlignment()
		{
			return m_iAlignment;
		}
		public void SetAlignment(int iAlignment)
		{
			m_iAlignment = iAlignment;
		}
		public int GetWidth()
		{
			return m_iWidth;
		}
		public void SetWidth(int iWidth)
		{
			m_iWidth = iWidth;
		}
		public int GetHeight()
		{
			return m_iHeight;
		}
		public void SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}
		public bool GetTransparent()
		{
			return m_bTransparent;
		}
		public void SetTransparent(bool bTransparent)
		{
			m_bTransparent = bTransparent;
		}
		public byte[][] GetImageData()
		{
			return m_abyImageData;
		}
		public void SetImageData(byte[][] abyImageData)
		{
			m_abyImageData = abyImageData;
		}
		/// <summary>
		/// Transparency takes precedence over the stored size. With the flag on this returns 0 even
		/// if 4 was set, and the stored 4 comes back once transparency is turned off.
		/// </summary>
		public int GetQuietZone()
		{
			if (m_bTransparent)
			{
				return 0;
			}
			return m_iQuietZoneSize;
		}
		/// <summary>
		/// Zero is accepted. A negative value throws before the field changes, so the previous size
		/// is kept.
		/// </summary>
		public void SetQuietZone(int iQuietZoneSize)
		{
			//	QuietZoneSizeの初期化前チェック.
			if (0 > iQuietZoneSize)
			{
				throw new IllegalParameterException(1004, "QuietZoneSize");
			}
			m_iQuietZoneSize = iQuietZoneSize;
		}
		public byte[] GetPrintSpeedCommand()
		{
			return m_abyPrintSpeedCommand;
		}
		public void SetPrintSpeedCommand(byte[] abyPrintSpeedCommand)
		{
			m_abyPrintSpeedCommand = abyPrintSpeedCommand;
		}

		/// <summary>
		/// Make replica of this instance.
		/// </summary>
		/// <returns></returns>
		public BarCodeImageStruct Clone()
		{
			// MemberwiseClone copies fields shallowly, so the clone shares the same image data and
			// print speed command arrays with this instance.
			return (BarCodeImageStruct)this.MemberwiseClone();
		}

		// vertical position
		protected int m_iVerticalPosition = 0;

		// Alignment
		protected int m_iAlignment = 0;

		// Horizontal size (including QuietZone)
		protected int m_iWidth = 0;

		// Vertical size (including QuietZone)
		protected int m_iHeight = 0;

		// Transparency ON/OFF
		protected bool m_bTransparent = false;

		// Image data
		protected byte[][] m_abyImageData = null;

		// Quiet zone size (Cell number)
		protected int m_iQuietZoneSize = 0;

		// Print speed command
		protected byte[] m_abyPrintSpeedCommand = null;
	}
}
