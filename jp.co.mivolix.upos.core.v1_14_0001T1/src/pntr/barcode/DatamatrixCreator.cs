/*
 * Builds the printer command bytes for a Datamatrix symbol. Callers first set the maximum width
 * and height, then the width, height, minimum module size and optionally the symbol type.
 * CreateBarCodeCommand packs these with the data into a DatamatrixIOStruct and hands it to
 * NativeCodeInfo.EncodeDatamatrixCode. It then turns the returned module and symbol sizes into
 * four command segments around the data. A successful call also overwrites the stored width and
 * height with the encoder's output and sets all four margins to 2, which the getters then report.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    /// <summary> This class creates barcode data of Datamatrix Code. </summary>
    public class DatamatrixCreator:Base2DCode, BaseCode
    {
        /// <summary>
        /// Margins are zero until CreateBarCodeCommand succeeds, which sets all four to 2.
        /// </summary>
        public virtual int GetTopMargin()
        {
            return m_iTopMargin;
        }

        public virtual int GetBottomMargin()
        {
            return m_iBottomMargin;
        }

        public virtual int GetLeftMargin()
        {
            return m_iLeftMargin;
        }

        public virtual int GetRightMargin()
        {
            return m_iRightMargin;
        }

        /// <summary>
        /// No range check here; the value goes to the encoder as the requested Y size.
        /// </summary>
        public virtual void SetHeight(int iHeight)
        {
            m_iHeight = iHeight;
        }

        public virtual int GetHeight()
        {
            return m_iHeight;
        }

        /// <summary>
        /// Valid widths run from 1 to the current maximum, so SetMaxWidth must come first, because
        /// while the maximum is still 0 every width is rejected. Example: after SetMaxWidth(500),
        /// SetWidth(500) passes and SetWidth(501) throws.
        /// </summary>
        public virtual void SetWidth(int iWidth)
        {
            if (iWidth < 1 || iWidth > m_iMaxWidth)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, 
                    "width");
            }
            m_iWidth = iWidth;
        }

        public virtual int GetWidth()
        {
            return m_iWidth;
        }

        /// <summary>
        /// Zero is accepted and negative values throw; SetHeight is not checked against this value,
        /// which only reaches the encoder as the print area height.
        /// </summary>
        public virtual void SetMaxHeight(int iMaxHeight)
        {
            if (iMaxHeight >= 0)
            {
                m_iMaxHeight = iMaxHeight;
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, 
                    "height");
            }

        }

        /// <summary>
        /// Zero is accepted and negative values throw; the value becomes the upper bound SetWidth
        /// checks and the print area width sent to the encoder.
        /// </summary>
        public virtual void SetMaxWidth(int iMaxWidth)
        {
            if (iMaxWidth >= 0)
            {
                m_iMaxWidth = iMaxWidth;
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, 
                    "width");
            }

        }

        /// <summary> Creates barcode command that specifies barcode data. 
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">barcode data binary.
        /// </param>
        /// <returns> barcode command.
        /// </returns>
        /// <exception cref="PrintBarCodeException"> PrintBarCodeException
        /// </exception>
        public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
        {
            int nMargin = 2;
            DatamatrixIOStruct iostruct = new DatamatrixIOStruct();
            // abyBarCodeData must not be null: its Length is read for the size field and again for
            // the prologue count.
            iostruct.SetpBarcodeData(abyBarCodeData);
            iostruct.SetiBarcodeDataSize(abyBarCodeData.Length);
            iostruct.SetiBarcodeSizeX(m_iWidth);
            iostruct.SetiBarcodeSizeY(m_iHeight);
            iostruct.SetiPrintAreaX(m_iMaxWidth);
            iostruct.SetiPrintAreaY(m_iMaxHeight);
            iostruct.SetiSymbolType(m_iDatamatrixSymbolType);
            iostruct.SetiMinimumModuleSize(m_iMinimumModuleSize);

            // The result code decides the path: SIZE_OVER and ERROR each throw, and any other
            // value, including SUCCESS, goes on to build the command.
            DatamatrixIOStruct outiostruct = NativeCodeInfo.EncodeDatamatrixCode(iostruct);

            if (outiostruct.GetiResult() == DatamatrixIOStruct.DATAMATRIX_ENCODE_RESULT_SIZE_OVER)
            {
                throw new PrintBarCodeException(1004, 
                    "\"data\" is too big to fit in the form.");
            }
            if (outiostruct.GetiResult() == DatamatrixIOStruct.DATAMATRIX_ENCODE_RESULT_ERROR)
            {
                throw new PrintBarCodeException(1004, 
                    "\"data\" parameter is illegal.");
            }
            // The encoder's sizes replace the requested width and height, so GetWidth, GetHeight
            // and GetBelowLine report the encoded symbol, and a later call on the same object
            // sends these values back as its requested size.
            m_iWidth = outiostruct.GetOutput_iBarcodeSizeX();
            m_iHeight = outiostruct.GetOutput_iBarcodeSizeY();

            m_iLeftMargin = nMargin;
            m_iRightMargin = nMargin;
            m_iTopMargin = nMargin;
            m_iBottomMargin = nMargin;


            byte[] abyPrintCmd = new byte[0];

            int nDataLength = abyBarCodeData.Length;
            // The count bytes hold data length plus 3, low byte then high byte, covering the three
            // bytes after nPH plus the data, as the fixed segments' counts 5, 3 and 3 match the
            // bytes after them. Example: 300 data bytes give 303, so nPL is 47 and nPH is 1; the
            // pair holds at most 65535.
            int nPL = (nDataLength + 3) % 256;
            int nPH = (nDataLength + 3) / 256;


            // The symbol type and the encoder's symbol size, Y before X, go into this first
            // segment; each cast to byte sends only the low 8 bits.
            byte[] abyLogoDefine = new byte[]{0x1D, 0x28, 0x6B, 0x05, 0x00, 0x36, 0x42, (byte)m_iDatamatrixSymbolType, (byte)outiostruct.GetOutput_iSymbolSizeY(), (byte)outiostruct.GetOutput_iSymbolSizeX()};
            byte[] abyModuleSize = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x36, 0x43, (byte)outiostruct.GetOutput_iBarcodeModuleSize()};
            byte[] abyPrologue = new byte[]{0x1D, 0x28, 0x6B, (byte)nPL, (byte)nPH, 0x36, 0x50, 0x30};
            byte[] abyEpilogue = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x36, 0x51, 0x30};

            // Segment order is fixed: symbol definition, module size, prologue, raw data,
            // epilogue.
            abyPrintCmd = Append(abyPrintCmd, abyLogoDefine);
            abyPrintCmd = Append(abyPrintCmd, abyModuleSize);
            abyPrintCmd = Append(abyPrintCmd, abyPrologue);
            abyPrintCmd = Append(abyPrintCmd, abyBarCodeData);
            abyPrintCmd = Append(abyPrintCmd, abyEpilogue);

            return abyPrintCmd;
        }

        /// <summary>
        /// Returns a new array holding aby1 followed by aby2; neither input is changed, so each
        /// call copies everything built so far.
        /// </summary>
        protected virtual byte[] Append(byte[] aby1, byte[] aby2)
        {
            int nLen1 = aby1.Length;
            int nLen2 = aby2.Length;
            byte[] abyCombined = new byte[nLen1 + nLen2];
            System.Array.Copy(aby1, 0, abyCombined, 0, nLen1);
            System.Array.Copy(aby2, 0, abyCombined, nLen1, nLen2);
            return abyCombined;
        }

        /// <summary>
        /// Stored without checks and passed to the encoder as its minimum module size; the default
        /// is 3.
        /// </summary>
        public virtual void SetMinimumModuleSize(int iSize)
        {
            m_iMinimumModuleSize = iSize;
        }

        /// <summary>
        /// A null argument, or an int array whose length is not 1, leaves the symbol type
        /// unchanged. An object that is not an int array fails the cast and is reported as
        /// IllegalParameterException. A one-element array must hold 0 or 1, or it throws. Example:
        /// new int[]{1} sets type 1, new int[]{0, 1} is ignored.
        /// </summary>
        public virtual void SetOptionalInfo(object objOptionalInfo)
        {
            int[] iaOptionalInfo = null;
            try
            {
                iaOptionalInfo = (int[]) objOptionalInfo;
            }
            catch (System.Exception)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, 
                    "Datamatrix OptionInfo");
            }

            if (iaOptionalInfo != null)
            {
                if (iaOptionalInfo.Length == 1)
                {
                    if (iaOptionalInfo[0] == 0 || iaOptionalInfo[0] == 1)
                    {
                        m_iDatamatrixSymbolType = iaOptionalInfo[0];
                        return ;
                    }
                    else
                    {
                        throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, 
                            "Datamatrix ModeType");
                    }
                }
            }
        }

        /// <summary>
        /// These setters accept a value and discard it; no stored state changes.
        /// </summary>
        public virtual void SetPrintDpiX(int iPrintDPI)
        {
        }

        public virtual void SetPrintDpiY(int iPrintDPI)
        {
        }

        public virtual void SetPrintAreaX(int iPrintDPI)
        {
        }

        public virtual void SetPrintAreaY(int iPrintDPI)
        {
        }

        public virtual void SetHRIFontSizeX(int iPrintDPI)
        {
        }

        public virtual void SetHRIFontSizeY(int iPrintDPI)
        {
        }

        public virtual void SetSymbologyType(int iSymbologyType)
        {
        }

        /// <summary>
        /// Fixed answers: no HRI font size, text or above-line offset; GetBelowLine returns the
        /// current height, which after encoding is the encoder's Y size.
        /// </summary>
        public virtual int GetHRIFontSizeX()
        {
            return (0);
        }

        public virtual int GetHRIFontSizeY()
        {
            return (0);
        }

        public virtual int GetText()
        {
            return (0);
        }

        public virtual int GetAboveLine()
        {
            return (0);
        }

        public virtual int GetBelowLine()
        {
            return (GetHeight());
        }

        public virtual void SetText(int iText)
        {
        }

        /// <summary> Constructs DatamatrixCreator object.</summary>
        public DatamatrixCreator()
        {
            m_iaDatamatrixSymbolSize = new int [2];
        }

        protected int m_iMinimumModuleSize = 3;

        protected int[] m_iaDatamatrixSymbolSize;

        protected int m_iHeight;

        protected int m_iWidth;

        protected int m_iMaxHeight;

        protected int m_iMaxWidth;

        protected int m_iLeftMargin;

        protected int m_iRightMargin;

        protected int m_iTopMargin;

        protected int m_iBottomMargin;

        protected int m_iModuleWidth;

        /// <summary>
        /// Symbol type, 0 by default; SetOptionalInfo lets only 0 or 1 in, and CreateBarCodeCommand
        /// sends it to the encoder and in the first segment.
        /// </summary>
        protected int m_iDatamatrixSymbolType;
    }
}
