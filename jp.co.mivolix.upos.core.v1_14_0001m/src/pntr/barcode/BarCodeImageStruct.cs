/*
 * Holds the settings and rendered rows of one barcode image: vertical position, alignment, size,
 * transparency, quiet zone and a print-speed command. The QR image creator in this document reads
 * the requested width, then writes back the scaled width and height and the row data.
 */
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
    public class BarCodeImageStruct
    {
        protected int m_iVerticalPosition;
        protected int m_iAlignment;
        protected int m_iWidth;
        protected int m_iHeight;
        protected bool m_bTransparent;
        /// <summary>
        /// Image rows as a jagged array, one byte array per printed row; the QR creator packs 8
        /// pixels per byte, most significant bit first, and the rows it repeats for scaling share
        /// one array object.
        /// </summary>
        protected byte[][] m_abyImageData;
        protected int m_iQuietZoneSize;
        protected byte[] m_abyPrintSpeedCommand;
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
        /// A transparent image reports no quiet zone whatever size was stored; the stored value is
        /// kept, so clearing the flag brings it back.
        /// </summary>
        public int GetQuietZone()
        {
            if (m_bTransparent)
            {
                return 0;
            }
            else
            {
                return m_iQuietZoneSize;
            }
        }
        public void SetQuietZone(int iQuietZoneSize)
        {
            // Negative sizes are rejected with code 1004 and the previous value stays; zero is
            // accepted.
            if (iQuietZoneSize < 0)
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
        /// MemberwiseClone copies fields shallowly, so the clone shares the image-data and
        /// print-speed arrays with the original, and changing their contents affects both.
        /// </summary>
        public BarCodeImageStruct Clone()
        {
            return (BarCodeImageStruct)MemberwiseClone();
        }
    }
}
