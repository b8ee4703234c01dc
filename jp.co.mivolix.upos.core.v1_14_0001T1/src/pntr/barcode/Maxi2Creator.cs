/*
 * Validates a MaxiCode message and wraps it in a printer byte command for mode 2, and serves as
 * the base that Maxi3Creator adjusts. CreateBarCodeCommand runs CheckParameter, CheckSize,
 * CheckQuietZone and GenerateCommand in that order, and any of the checks can throw to stop the
 * call before bytes are built. CheckSize strips an optional leading header and splits the primary
 * message into postal code, country and class at the first three 0x1d bytes. It then caps the
 * remaining secondary message and has MaxiCodeInfo check the whole input. The checks overwrite the
 * shared width, height and margin fields with fixed values, which the getters report after a
 * successful call.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    public class Maxi2Creator : Base2DCode, BaseCode
    {
        /// <summary>
        /// Symbol height and width. CheckParameter requires each to lie between 1 and its maximum,
        /// and CheckSize then sets them to 200 and 210.
        /// </summary>
        protected int m_iHeight ;
        protected int m_iWidth ;
        /// <summary>
        /// Upper limits for height and width. They start at zero, so SetMaxHeight and SetMaxWidth
        /// must be called before CreateBarCodeCommand, or CheckParameter rejects every size.
        /// </summary>
        protected int m_iMaxHeight ;
        protected int m_iMaxWidth ;
        /// <summary>
        /// Quiet-zone margins, filled in by CheckQuietZone and read back by the margin getters.
        /// </summary>
        protected int m_iLeftMargin;
        protected int m_iRightMargin;
        protected int m_iTopMargin;
        protected int m_iBottomMargin;
        /// <summary>
        /// Mode number kept beside m_byMode; subclasses set the two together.
        /// </summary>
        protected byte m_iMode = 2;
        /// <summary>
        /// Mode byte sent as the last byte of the store command in GenerateCommand; 0x32 is the
        /// character '2'.
        /// </summary>
        protected byte m_byMode = 0x32;
        /// <summary>
        /// Longest secondary message, in bytes, that CheckSecondaryMessage accepts.
        /// </summary>
        protected int m_iMaxLength = 70;

        public Maxi2Creator()            {        }

        public virtual int GetTopMargin()        {
            return m_iTopMargin;        }

        public virtual int GetBottomMargin()        {
            return m_iBottomMargin;        }

        public virtual int GetLeftMargin()        {
            return m_iLeftMargin;        }

        public virtual int GetRightMargin()        {
            return m_iRightMargin;        }

        public virtual int GetHeight()        {
            return m_iHeight;        }

        public virtual void SetHeight(int iHeight)        {
            if ((iHeight >= 0) || (iHeight <= m_iMaxHeight))
            {
                m_iHeight = iHeight;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height") ;        }

        public virtual int GetWidth()        {
            return m_iWidth;        }

        public virtual void SetWidth(int iWidth)        {
            if ((iWidth >= 0) || (iWidth <= m_iMaxWidth))
            {
                m_iWidth = iWidth;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");        }

        public virtual void SetMaxHeight(int iMaxHeight)        {
            if (iMaxHeight >= 0)
            {
                m_iMaxHeight = iMaxHeight;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height") ;        }

        public virtual void SetMaxWidth(int iMaxWidth)        {
            if (iMaxWidth >= 0)
            {
                m_iMaxWidth = iMaxWidth;
                return;
            }
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width") ;        }

        public virtual void SetMinimumModuleSize(int iSize)        {        }

        /// <summary>
        /// The same array reference goes to every step, and no check modifies it, so
        /// GenerateCommand emits the caller's bytes as given, header included.
        /// </summary>
        public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)        {
            byte[] abyChekedData = abyBarCodeData ;

            CheckParameter(abyChekedData) ;
            CheckSize(abyChekedData) ;
            CheckQuietZone(abyChekedData) ;

            return GenerateCommand(abyChekedData);        }

        protected virtual void CheckParameter(byte[] abyBarCodeData)        {
            int iDataNum = abyBarCodeData.Length ;

            // Raw input must be 1 to 138 bytes before any structure is examined, so an empty array
            // stops here.
            if ((iDataNum < 1) || (iDataNum > 138))
            {
                throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");            }
            // Height and width come from the setters or from a previous successful call, whose
            // CheckSize left 200 and 210. Repeated calls therefore pass only if the maxima are at
            // least 200 and 210.
            if ( (m_iHeight < 1) || (m_iHeight > m_iMaxHeight) )
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width") ;            }
            if ( (m_iWidth < 1) || (m_iWidth > m_iMaxWidth) )
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width") ;            }        }

        protected virtual void CheckSize(byte[] abyBarCodeData)        {
            // Header stripping, primary parsing and the secondary length check work on derived
            // slices, but MaxiCodeInfo below receives the full original data together with the
            // mode byte.
            byte[] abyCheckedMesage = CheckMessageHeader( abyBarCodeData );

            byte[] abySecondaryMessage = CheckPrimaryMessage(abyCheckedMesage);
            CheckSecondaryMessage(abySecondaryMessage);

            MaxiCodeInfo mci = new MaxiCodeInfo(abyBarCodeData, this.m_byMode) ;
            try
            {
                mci.CheckData() ;
            }
            catch( jp.co.mivolix.uposcommon.IllegalParameterException )
            {
                // An IllegalParameterException from MaxiCodeInfo.CheckData is reported as a
                // PrintBarCodeException with the same 1004 code.
                throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
            }

            // The symbol size is fixed here whatever the data, overwriting any value given to
            // SetWidth or SetHeight.
            m_iWidth = 210 ;
            m_iHeight = 200 ;        }

        protected virtual byte[] CheckMessageHeader(byte[] abyBarCodeData)        {
            // Only the first seven bytes of this pattern are compared. Its last two slots just
            // give it a nine-byte length, because input positions 7 and 8 are instead required to
            // be ASCII digits.
            byte[] abyHeader = new byte[]{0x5b, 0x29, 0x3e, 0x1e, 0x30, 0x31, 0x1d, 0x00, 0x00 } ;
            bool bRetMessageHeader = false ;
            byte[] abyReturnData = new byte[]{} ;

            if( abyBarCodeData.Length >= abyHeader.Length )
            {
                // Length - 2 limits the comparison to indexes 0 to 6, and the loop stops at the
                // first mismatch with the flag left false.
                for(int i = 0; i < abyHeader.Length - 2; i++ )
                {
                    if(abyBarCodeData[i] == abyHeader[i] )
                        bRetMessageHeader = true ;
                    else
                    {
                        bRetMessageHeader = false ;
                        break ;
                    }
                }

                // When all seven bytes match and bytes 7 and 8 are digits 48 to 57, the nine-byte
                // header is cut off. Otherwise the data is returned as given, and that includes
                // input shorter than nine bytes.
                if( bRetMessageHeader == true && 48 <= abyBarCodeData[7] && abyBarCodeData[7] <= 57 && 48 <= abyBarCodeData[8] && abyBarCodeData[8] <= 57 )
                    abyReturnData = Subset(abyBarCodeData, abyHeader.Length, abyBarCodeData.Length);
                else
                    abyReturnData = abyBarCodeData;
            }
            else
            {
                abyReturnData = abyBarCodeData;
            }

            return abyReturnData ;        }

        protected virtual byte[] CheckPrimaryMessage(byte[] abyPrimaryMessage)        {
            // Six is the shortest possible primary message: three one-byte fields, each followed
            // by a 0x1d separator.
            int iSplitCount = 6 ;
            int[] iSplitPosition = new int[]{0, 0, 0} ;
            int iCount = 0 ;

            if(abyPrimaryMessage.Length < iSplitCount )
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }

            // Records the indexes of the first three 0x1d bytes; the iCount guard skips later
            // ones, which belong to the secondary message.
            for (int i = 0; i < abyPrimaryMessage.Length; i++)
            {
                if (abyPrimaryMessage[i] == 0x1d && (iCount < 3))
                {
                    iSplitPosition[iCount] = i;
                    iCount++;
                }
            }

            // Fewer than three separators leave a zero slot, and a separator at index 0 means an
            // empty postal code, so both cases are rejected here.
            if (iSplitPosition[0] == 0 || iSplitPosition[1] == 0 || iSplitPosition[2] == 0)
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }

            // Example: for "12345" 0x1d "111" 0x1d "222" 0x1d "XYZ" the separators sit at 5, 9 and
            // 13. That gives postal "12345", country "111" and class "222", and the bytes from
            // index 14 on, "XYZ", are returned as the secondary message.
            byte[] abyPost = Subset(abyPrimaryMessage, 0, iSplitPosition[0]);
            CheckPostalCode(abyPost);

            byte[] abyCountry = Subset(abyPrimaryMessage, iSplitPosition[0] + 1, iSplitPosition[1]);
            // Country and class must each be one to three ASCII digits, and an empty field between
            // two adjacent separators fails the length test.
            if ((abyCountry.Length < 1) || (abyCountry.Length > 3))
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }
            CheckDataNum(abyCountry);

            byte[] abyClass = Subset(abyPrimaryMessage, iSplitPosition[1] + 1, iSplitPosition[2]);
            if ((abyClass.Length < 1) || (abyClass.Length > 3))
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }
            CheckDataNum(abyClass);

            return Subset(abyPrimaryMessage, iSplitPosition[2] + 1, abyPrimaryMessage.Length);        }

        protected virtual void CheckPostalCode(byte[] abyCode_Postal)        {
            // The mode 2 postal code is one to nine ASCII digits; Maxi3Creator replaces this rule.
            if ((abyCode_Postal.Length < 1) || (abyCode_Postal.Length >  9))
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }
            CheckDataNum(abyCode_Postal);        }

        /// <summary>
        /// CheckSecondaryMessage
        /// </summary>
        protected virtual void CheckSecondaryMessage(byte[] abySecondaryMessage)        {
            // Only an upper bound applies, so an empty secondary message passes.
            if (abySecondaryMessage.Length > this.m_iMaxLength)
            {
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");            }        }

        protected virtual void CheckQuietZone(byte[] abyBarCodeData)        {
            // The margins are constants; the data parameter is not read.
            m_iLeftMargin = 7;
            m_iRightMargin = 7;
            m_iTopMargin = 8;
            m_iBottomMargin = 8;        }

        protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)        {
            byte[] abyCommand = new byte[] { } ;

            int iSecDataNum = abyBarCodeData.Length ;

            // The length pair counts the data plus the three bytes 0x32, 0x50, 0x30 that follow
            // it, low byte first. 138 data bytes, the most CheckParameter allows, give 141 and 0,
            // so the high byte is zero for accepted input.
            int iLength  = (iSecDataNum + 3) % 0x100;
            int iLength2 = (iSecDataNum + 3) / 0x100;

            // The store and print commands carry a fixed length of 3 for their three trailing
            // bytes, and only the store command varies, through m_byMode.
            byte[] abyStoreCmd  = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x41, m_byMode} ;
            byte[] abyEncodeCmd = new byte[]{0x1d, 0x28, 0x6b, (byte)iLength, (byte)iLength2, 0x32, 0x50, 0x30} ;
            byte[] abyPrintCmd  = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x32, 0x51, 0x30} ;

            // The output order is store command, encode header, raw data, then print command, and
            // each Append allocates a new array.
            abyCommand  = Append(abyCommand, abyStoreCmd);
            abyCommand  = Append(abyCommand, abyEncodeCmd);
            abyCommand  = Append(abyCommand, abyBarCodeData);
            abyCommand  = Append(abyCommand, abyPrintCmd);

            return abyCommand;        }

        protected virtual byte[] Subset(byte[] abyData, int iBeginIndex, int iEndIndex)        {
            // Copies from iBeginIndex up to but excluding iEndIndex; equal indexes give an empty
            // array.
            byte[] abyReturn = new byte[iEndIndex - iBeginIndex];
            for(int i = 0; i < abyReturn.Length; i++)
            {
                abyReturn[i] = abyData[iBeginIndex + i];
            }
            return abyReturn;        }

        /// <summary>
        /// CheckDataNum
        /// uposErrorCode:1004 when abyData is invalid value.
        /// </summary>
        protected virtual void CheckDataNum(byte[] abyData)        {
            // Accepts only bytes 0x30 to 0x39, the ASCII digits; an empty array passes.
            for(int i = 0; i < abyData.Length; i++)
            {
                if ( abyData[i] < 0x30 || abyData[i] > 0x39 )
                {
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");                }
            }        }

        protected virtual byte[] Append(byte[] aby1, byte[] aby2)        {
            int iLen1 = aby1.Length;
            int iLen2 = aby2.Length;
            // Returns a new array holding aby1 followed by aby2; neither input is modified.
            byte[] abyReturnData = new byte[iLen1 + iLen2];

            Array.Copy(aby1, 0, abyReturnData, 0, iLen1);
            Array.Copy(aby2, 0, abyReturnData, iLen1, iLen2);

            return abyReturnData;        }

        /// <summary>
        /// This creator accepts and ignores the optional info, DPI, print area, HRI font size,
        /// symbology and text settings.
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
        /// <summary>
        /// The text and above-line queries report zero, and GetBelowLine reports the current
        /// height, which is 200 after a successful CheckSize.
        /// </summary>
        public virtual int GetHRIFontSizeY()        {            return 0 ;        }		public virtual int GetText()		{			return 0;		}		public virtual int GetAboveLine()		{			return 0;		}		public virtual int GetBelowLine()		{			return 	GetHeight();		}		public virtual void SetText(int iText)		{		}	}
}
