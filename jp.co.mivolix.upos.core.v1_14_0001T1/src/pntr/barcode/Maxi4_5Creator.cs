/*
 * Builds a MaxiCode printer command for modes 4 and 5 without parsing any primary message
 * structure, and is the base for Maxi6Creator. CreateBarCodeCommand runs CheckParameter,
 * CheckSize, CheckQuietZone and GenerateCommand in that order on the caller's bytes as given.
 * CheckSize caps the data at m_iMaxLength and picks the mode from its length, writing the choice
 * into shared fields. The mode byte sent therefore depends on the data of the current call, not on
 * construction. The checks overwrite width, height and margins with fixed values, which the
 * getters read back.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class Maxi4_5Creator : Base2DCode, BaseCode
    {
        /// <summary>
        /// Height and width must be between 1 and the maxima before each call; CheckSize then sets
        /// them to 200 and 210.
        /// </summary>
        protected int m_iHeight;
        protected int m_iWidth;
        /// <summary>
        /// The maxima start at zero, so SetMaxHeight and SetMaxWidth have to be called first, or
        /// CheckParameter rejects every call.
        /// </summary>
        protected int m_iMaxHeight;
        protected int m_iMaxWidth;
        protected int m_iLeftMargin;
        protected int m_iRightMargin;
        protected int m_iTopMargin;
        protected int m_iBottomMargin;
        /// <summary>
        /// The mode fields default to 4, but CheckSize replaces them on each successful size check,
        /// and only m_byMode reaches the output.
        /// </summary>
        protected byte m_iMode = 4;
        protected byte m_byMode = 0x34;
        /// <summary>
        /// Cap on the total input length in bytes, checked by CheckSize.
        /// </summary>
        protected int m_iMaxLength = 80;

        public Maxi4_5Creator()
        {        }

        public virtual int GetTopMargin()        {
            return m_iTopMargin;        }

        public virtual int GetBottomMargin()        {
            return m_iBottomMargin;        }

        public virtual int GetHeight()        {
            return m_iHeight;        }

        public virtual void SetHeight(int iHeight)        {
            // Any positive height is stored here, and CheckParameter enforces the maximum later.
            if (iHeight > 0)
            {
                m_iHeight = iHeight;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");        }

        public virtual int GetWidth()        {
            return m_iWidth;        }

        public virtual void SetWidth(int iWidth)        {
            if ((iWidth >= 0) || (iWidth <= m_iMaxWidth))
            {
                m_iWidth = iWidth;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
        }

        public virtual void SetMaxHeight(int iMaxHeight)        {
            if (iMaxHeight >= 0)
            {
                m_iMaxHeight = iMaxHeight;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");        }

        public virtual void SetMaxWidth(int iMaxWidth)        {
            if (iMaxWidth >= 0)
            {
                m_iMaxWidth = iMaxWidth;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");        }

        public virtual int GetLeftMargin()        {
            return m_iLeftMargin;        }

        public virtual int GetRightMargin()        {
            return m_iRightMargin;        }

        public virtual void SetMinimumModuleSize(int iSize)        {        }

        public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)        {
            CheckParameter(abyBarCodeData);
            CheckSize(abyBarCodeData);
            CheckQuietZone(abyBarCodeData);

            return GenerateCommand(abyBarCodeData);        }

        protected virtual void CheckParameter(byte[] abyBarCodeData)        {
            int iDataNum = abyBarCodeData.Length;

            // This 138-byte limit is looser than the 80-byte cap in CheckSize, which therefore
            // decides for lengths 81 to 138.
            if ((iDataNum < 1) || (iDataNum > 138))
            {
                throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");            }
            if ((m_iHeight < 1) || (m_iHeight > m_iMaxHeight))
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");            }
            if ((m_iWidth < 1) || (m_iWidth > m_iMaxWidth))
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");            }        }

        protected virtual void CheckSize(byte[] abyBarCodeData)        {
            if (abyBarCodeData.Length > m_iMaxLength)
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }

            // Example: 51 to 80 bytes select mode 4 (0x34), and 1 to 50 bytes select mode 5
            // (0x35).
            if (abyBarCodeData.Length > 50)
            {
                m_iMode = 4;
                m_byMode = 0x34;
            }
            else
            {
                m_iMode = 5;
                m_byMode = 0x35;
            }

            // The symbol size is fixed whatever the data, replacing values given to the setters.
            m_iWidth = 210;
            m_iHeight = 200;        }

        protected virtual void CheckQuietZone(byte[] abyBarCodeData)        {
            // A constant quiet zone; the data is not read.
            m_iLeftMargin = 7;
            m_iRightMargin = 7;
            m_iTopMargin = 8;
            m_iBottomMargin = 8;        }

        protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)        {
            byte[] abyCommand = new byte[]{ } ;

            int iSecDataNum = abyBarCodeData.Length ;

            // The length pair counts the data plus the three bytes after it, low byte first. 80
            // bytes give 83 and 0, so the high byte stays zero for accepted input.
            int iLength  = (iSecDataNum + 3) % 0x100;
            int iLength2 = (iSecDataNum + 3) / 0x100;

            byte[] abyStoreCmd  = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x41, m_byMode} ;
            byte[] abyEncodeCmd = new byte[]{0x1d, 0x28, 0x6b, (byte)iLength, (byte)iLength2, 0x32, 0x50, 0x30} ;
            byte[] abyPrintCmd  = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x51, 0x30} ;

            // The sequence is the store command with the chosen mode, the encode header, the raw
            // data, then the print command.
            abyCommand  = Append(abyCommand, abyStoreCmd);
            abyCommand  = Append(abyCommand, abyEncodeCmd);
            abyCommand  = Append(abyCommand, abyBarCodeData);
            abyCommand  = Append(abyCommand, abyPrintCmd);

            return abyCommand;        }

        protected virtual byte[] Append(byte[] aby1, byte[] aby2)        {
            int iLen1 = aby1.Length;
            int iLen2 = aby2.Length;
            // A new array holding aby1 then aby2; both inputs are left as they are.
            byte[] abyReturnData = new byte[iLen1 + iLen2];

            Array.Copy(aby1, 0, abyReturnData, 0, iLen1);
            Array.Copy(aby2, 0, abyReturnData, iLen1, iLen2);

            return abyReturnData;        }

        /// <summary>
        /// These settings are accepted and ignored by this creator.
        /// </summary>
        public virtual void SetOptionalInfo(object iaOptionalInfo)        {        }
        public virtual void SetPrintDpiX(int iPrintDPI)        {        }
        public virtual void SetPrintDpiY(int iPrintDPI)        {        }
        public virtual void SetPrintAreaX(int iPrintDPI)        {        }
        public virtual void SetPrintAreaY(int iPrintDPI)        {        }
        public virtual void SetHRIFontSizeX(int iPrintDPI)        {        }
        public virtual void SetHRIFontSizeY(int iPrintDPI)        {        }
        public virtual void SetSymbologyType(int iSymbologyType)        {        }
        public virtual int GetHRIFontSizeX()        {            return 0 ;        }
        public virtual int GetHRIFontSizeY()        {            return 0 ;        }
		public virtual int GetText()		{			return 0;		}
		public virtual int GetAboveLine()		{			return 0;		}
		/// <summary>
		/// The below-line extent equals the current height, which is 200 after a successful
		/// CheckSize.
		/// </summary>
		public virtual int GetBelowLine()
		{
			return 	GetHeight();
		}		public virtual void SetText(int iText)		{		}	}
}
