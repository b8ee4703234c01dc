using System;
using System.Text;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary> Step which prints GS1 data stacked bar code. 
    /// 
    /// </summary>
    public class GS1DataStackedCreator : Base2DCode, BaseCode
    {
        /// <summary> Error code of an illegal parameter. </summary>
        private const int ERROR_PARAM = 1004;

        /// <summary> Value of bottom margin. 
        /// 
        /// </summary>
        protected internal int m_iBottomMargin;
        /// <summary> Value of top margin. 
        /// 
        /// </summary>
        protected internal int m_iTopMargin;
        
        /// <summary> Height of class (output value). 
        /// 
        /// </summary>
        protected internal int m_iHeight;
        
        /// <summary> Width of 2DSymbol (output value)
        /// 
        /// </summary>    
        protected internal int m_iWidth;        
                
        /// <summary> Left Margin of class (output value).
        /// 
        /// </summary>
        protected internal int m_iLeftMargin;
        
        /// <summary> Right Margin of class (output value).
        /// 
        /// </summary>
        protected internal int m_iRightMargin;
        
        /// <summary> Maximum height of class (input value).
        /// 
        /// </summary>
        protected internal int m_iMaxHeight;
        
        /// <summary> Maximum width of 2DSymbol (input value)
        /// 
        /// </summary>    
        protected internal int m_iMaxWidth;
        
        /// <summary> ModuleWidth of class (input value).
        /// 
        /// </summary>
        protected internal int m_iModuleWidth;
        
        /// <summary> ModuleSize of class (input value).
        /// 
        /// </summary>
        protected internal int m_iModuleSize;
        
        /// <summary> PrintDpi(x-direction) of class (input value).
        /// 
        /// </summary>
        protected internal int m_iPrintDpiX;
        
        /// <summary> PrintDpi(y-direction) of class (input value).
        /// 
        /// </summary>
        protected internal int m_iPrintDpiY;
        
        /// <summary> PrintAreaX of class (input value).
        /// 
        /// </summary>
        protected internal int m_iPrintAreaX;
        
        /// <summary> PrintAreaY of class (input value).
        /// 
        /// </summary>
        protected internal int m_iPrintAreaY;
        
        /// <summary> HRIFontSizeX of class (input value).
        /// 
        /// </summary>
        protected internal int m_iHRIFontSizeX;
        
        /// <summary> HRIFontsizeY of class (input value).
        /// 
        /// </summary>
        protected internal int m_iHRIFontSizeY;
        
        /// <summary> Symbology of class (input value).
        /// 
        /// </summary>
        protected internal int m_iSymbologyType = 133;

        /// <summary> Return value of area where bottom margin is acquired.
        /// 
        /// </summary>
        /// <returns> Bottom margin area.</returns>
        public virtual int GetBottomMargin()
        {
            return m_iBottomMargin;
        }
        /// <summary> Return value of area where top margin is acquired.
        /// 
        /// </summary>
        /// <returns> Top margin area.</returns>
        public virtual int GetTopMargin()
        {
            return m_iTopMargin;
        }

        /// <summary> Creates a bar code command.  
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">
        /// Contents of the barcode which you want to print.
        /// </param>
        /// <returns> Barcode command generated.
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If data is null or if the contents of data
        /// were wrong, is generated.   
        /// </exception>
        public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            
            // If null, the exception is reported by the throw.
            if (abyBarCodeData == null)
            {
                throw new IllegalParameterException(ERROR_PARAM, "data");
            }
            
            // Codes 133 and 509 share one builder, as do 134 and 510. Any other value in
            // m_iSymbologyType is rejected here, which matters because subclasses can assign the
            // field directly and skip SetSymbologyType.
            switch (m_iSymbologyType)
            {
                case 508:
                    // In case of GS1 DATABAR STACKED
                    abyCommand = CreateBarCodeCommand_GS1(abyBarCodeData);
                    break;
                case 133:
                    // In case of GS1 DATABAR STACKED OMNIDIRECTIONAL
                case 509:
                    // Case 133 has no break and falls through into 509, so both codes produce GS1
                    // DataBar Stacked Omnidirectional.
                    abyCommand = CreateBarCodeCommand_GS1_S_O(abyBarCodeData);
                    break;
                case 134:
                    // In case of GS1 DATABAR EXPANDED STACKED
                case 510:
                    abyCommand = CreateBarCodeCommand_GS1_E_S(abyBarCodeData);
                    break;

                default:
                    throw new IllegalParameterException(ERROR_PARAM, "symbology");

            }
            return abyCommand;
        }
        
        /// <summary> Returns the size for height aquisition of class.
        /// 
        /// </summary>
        /// <returns>Height size of class  
        /// 
        /// </returns>
        public virtual int GetHeight()
        {
            return m_iHeight;
        }
        
        /// <summary> Returns the size for Left Margin aquisition of class.
        /// 
        /// </summary>
        /// <returns>Left Margin size of class  
        /// 
        /// </returns>
        public virtual int GetLeftMargin()
        {
            return m_iLeftMargin;
        }
        
        /// <summary> Returns the size for Right Margin aquisition of class.
        /// 
        /// </summary>
        /// <returns>Right Margin size of class  
        /// 
        /// </returns>
        public virtual int GetRightMargin()
        {
            return m_iRightMargin;
        }
        
        /// <summary> Returns the size for width aquisition of class.
        /// 
        /// </summary>
        /// <returns>width size of class  
        /// 
        /// </returns>
        public virtual int GetWidth()
        {
            return m_iWidth;
        }
        
        /// <summary> Setting of Height of class.
        /// 
        /// </summary>
        /// <param name="height">Size of Height of class.</param>      
        /// <exception cref="IllegalParameterException"> 
        /// If value of height is out of scope (0-MaxHeight),
        /// is generated.   
        /// </exception>
        public virtual void SetHeight(int height)
        {
            // The upper bound is whatever SetMaxHeight stored last. If SetMaxHeight has not been
            // called yet, m_iMaxHeight is still 0 and the only height accepted is 0, so callers
            // must set the maximum first.
            if (0 <= height && height <= m_iMaxHeight)
            {
                m_iHeight = height;
                return;
            }                
            throw new IllegalParameterException(ERROR_PARAM, "height");
        }
        
        /// <summary> Setting of MaxHeight of class.
        /// 
        /// </summary>
        /// <param name="maxHeight">Size of MaxHeight of class.</param>
        /// <exception cref="IllegalParameterException"> 
        /// If value of maxHeight is out of scope (0- ),
        /// is generated.   
        /// </exception>
        public virtual void SetMaxHeight(int maxHeight)
        {
            // Zero is a legal maximum. With a maximum of 0, SetHeight accepts nothing but 0.
            if (maxHeight >= 0)
            {
                m_iMaxHeight = maxHeight;
                return ;
            }
            throw new IllegalParameterException(ERROR_PARAM, "height");

        }
        
        /// <summary> Setting of MaxWidth of class.
        /// 
        /// </summary>
        /// <param name="maxWidth">Size of MaxWidth of class.</param>
        /// <exception cref="IllegalParameterException"> 
        /// If value of maxWidth is less than 0,
        /// is generated.   
        /// </exception>
        public virtual void SetMaxWidth(int maxWidth)
        {
            if (maxWidth >= 0)
            {
                m_iMaxWidth = maxWidth;
                return ;
            }
            throw new IllegalParameterException(ERROR_PARAM, "width");
            
        }
        
        /// <summary> Setting of MinimumModuleSize of class.
        /// 
        /// </summary>
        /// <param name="size">Size of MinimumModuleSize of class.</param>
        public virtual void SetMinimumModuleSize(int size)
        {
        }
        
        /// <summary> Setting of width of class.
        /// 
        /// </summary>
        /// <param name="width">Size of width of class</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of width is out of scope (0 - MaxWidth),
        /// is generated.   
        /// </exception>
        public virtual void SetWidth(int width)
        {
            // The range is 0..m_iMaxWidth inclusive, so SetMaxWidth must be called before this.
            // CheckSize later overwrites m_iWidth with the encoder's result, and that result is
            // not checked against this bound.
            if (0 <= width && width <= m_iMaxWidth)
            {
                m_iWidth = width;
                return;
            }            
            throw new IllegalParameterException(ERROR_PARAM, "width");
        }
        #region Change Logic about PrintDpi.Area.FontSize -- 2005/04/19


        /// <summary> Setting of PrintDpiX of class.
        /// 
        /// </summary>
        /// <param name="iPrintDpi">Size of PrintDpi of class(x-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of PrintDpi is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetPrintDpiX(int iPrintDpi)
        {
            if (iPrintDpi >= 0)
            {
                m_iPrintDpiX = iPrintDpi;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "PrintDpiX");
        }
        /// <summary> Setting of PrintDpiY of class.
        /// 
        /// </summary>
        /// <param name="iPrintDpi">Size of PrintDpi of class(y-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of PrintDpi is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetPrintDpiY(int iPrintDpi)
        {
            if (iPrintDpi >= 0)
            {
                m_iPrintDpiY = iPrintDpi;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "PrintDpiY");
        }
        /// <summary> Setting of PrintAreaX of class.
        /// 
        /// </summary>
        /// <param name="iPrintArea">Length of PrintArea of class(x-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of PrintAreaX is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetPrintAreaX(int iPrintArea)
        {
            if (iPrintArea >= 0)
            {
                m_iPrintAreaX = iPrintArea;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "PrintAreaX");
        }
        /// <summary> Setting of PrintAreaY of class.
        /// 
        /// </summary>
        /// <param name="iPrintArea">Length of PrintArea of class(y-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of PrintAreaY is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetPrintAreaY(int iPrintArea)
        {
            if (iPrintArea >= 0)
            {
                m_iPrintAreaY = iPrintArea;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "PrintAreaY");
        }
        /// <summary> Setting of HRIFontSizeX of class.
        /// 
        /// </summary>
        /// <param name="iFontSize">dot size of HRI font size(x-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of iFontSize is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetHRIFontSizeX(int iFontSize)
        {
            if (iFontSize >= 0)
            {
                m_iHRIFontSizeX = iFontSize;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "HRIFontSizeX");
        }
        /// <summary> Setting of HRIFontSizeY of class.
        /// 
        /// </summary>
        /// <param name="iFontSize">dot size of HRI font size(y-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of iFontSize is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetHRIFontSizeY(int iFontSize)
        {
            if (iFontSize >= 0)
            {
                m_iHRIFontSizeY = iFontSize;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "HRIFontSizeY");
        }
        #endregion
        
        /// <summary> Setting of SymbologyType of class.
        /// 
        /// </summary>
        /// <param name="iSymbologyType">Setup of Barcode Symbol(Symbology)</param>
        /// <exception cref="IllegalParameterException"> 
        /// If value of symbology is different from 133,134,508,509,510,
        /// is generated.   
        /// </exception>
        public virtual void SetSymbologyType(int iSymbologyType)
        {
            // This list must stay in step with the switch in CreateBarCodeCommand. A code accepted
            // here that has no case there throws only when the command is built.
            if (iSymbologyType == 133 ||
                iSymbologyType == 134 ||
                iSymbologyType == 508 ||
                iSymbologyType == 509 ||
                iSymbologyType == 510)
            {
                m_iSymbologyType = iSymbologyType;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "symbology");
        }
        
        ///<summary> Creates a barcode in GS1 DATABAR STACKED.
        ///</summary>
        ///<param name="abyBarCodeData">Contents of Barcode(bar code tracking target object data)   
        /// </param>
        ///<returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        public virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            // Symbol type of GS(k) command
            byte bySymbol = 72;
            
            // Checking input data
            CheckParameter(abyBarCodeData);

            // Checking data size
            CheckSize(abyBarCodeData);
            
            //Check Quiet Zone
            CheckQuietZone(abyBarCodeData);
            
            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySymbol);
            
            return abyCommand;
        }

        ///<summary> Creates a barcode in GS1 DATABAR STACKED OMNIDIRECTIONAL,GS1 DATABAR STACKED OMNI.
        ///</summary>
        ///<param name="abyBarCodeData">Contents of Barcode(bar code tracking target object data)   
        /// </param>
        ///<returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        public virtual byte[] CreateBarCodeCommand_GS1_S_O(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            // Symbol type of GS(k) command
            byte bySymbol = 73;
            
            // Checking input data
            CheckParameter_S(abyBarCodeData);
            
            // Checking data size
            CheckSize(abyBarCodeData);
            
            //Check Quiet Zone
            CheckQuietZone(abyBarCodeData);
            
            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySymbol);
            
            return abyCommand;
        }

        ///<summary> Creates a barcode in GS1 DATABAR EXPANDED STACKED.
        ///</summary>
        ///<param name="abyBarCodeData">Contents of Barcode(bar code tracking target object data)   
        /// </param>
        ///<returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        public virtual byte[] CreateBarCodeCommand_GS1_E_S(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            // Symbol type of GS(k) command
            byte bySymbol = 76;
            
            // Checking input data
            CheckParameter_E_S(abyBarCodeData);
            
            // Checking data size
            CheckSize(abyBarCodeData);
            
            //Check Quiet Zone
            CheckQuietZone(abyBarCodeData);
            
            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySymbol);
            
            return abyCommand;
        }

        ///<summary> Check contents in GS1 DATABAR STACKED.
        /// 
        ///</summary>
        ///<param name="abyBarCodeData">Contents of barcode   
        /// </param>
        /// <exception cref="PrintBarCodeException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter(byte[] abyBarCodeData)
        {
            // The caller has already rejected null, so Length is safe to read here.
            int iLength = abyBarCodeData.Length;

            // Stacked data is exactly 13 ASCII digits. Any other length, including an empty array,
            // fails here before the digit loop runs.
            if (iLength != 13)
            {
                // Data length error
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
            }

            for (int iIndex = 0; iIndex < iLength; iIndex++)
            {
                if (abyBarCodeData[iIndex] < Convert.ToByte('0') ||
                     Convert.ToByte('9') < abyBarCodeData[iIndex])
                {
                    // Content of printing are number only.
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
            }
        }

        ///<summary> Check contents in GS1 DATABAR STACKED OMNIDIRECTIONAL,GS1 DATABAR STACKED OMNI.
        /// 
        ///</summary>
        ///<param name="abyBarCodeData">Contents of barcode   
        /// </param>
        /// <exception cref="PrintBarCodeException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter_S(byte[] abyBarCodeData)
        {
            int iLength = abyBarCodeData.Length;

            if (iLength != 13)
            {
                // Data length error
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
            }

            // The first digit must be '0' or '1'. The loop below starts at index 1 because index 0
            // has already been checked.
            if (abyBarCodeData[0] != Convert.ToByte('0') &&
                    abyBarCodeData[0] != Convert.ToByte('1'))
            {
                // The first character must be a number from 0 to 1.
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
            }
            
            for (int iIndex = 1; iIndex < iLength; iIndex++)
            {
                if (abyBarCodeData[iIndex] < Convert.ToByte('0') ||
                     Convert.ToByte('9') < abyBarCodeData[iIndex])
                {
                    // Content of printing are number only.
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
            }
        }

        ///<summary> Check contents in GS1 DATABAR EXPANDED STACKED.
        /// 
        ///</summary>
        ///<param name="abyBarCodeData">Contents of barcode   
        /// </param>
        /// <exception cref="PrintBarCodeException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter_E_S(byte[] abyBarCodeData)
        {
            int iLength = abyBarCodeData.Length;

            // A length of 2..255 bytes is accepted. The minimum of 2 is what makes reading indexes
            // 0 and 1 below safe.
            if (iLength < 2 || 255 < iLength)
            {
                // Data length error
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
            }

            int iStartPoint = 0;

            // Data may open either with '(' followed by two digits, or with two digits straight
            // away. iStartPoint marks the first byte after that lead, so those bytes are not
            // checked a second time.
            if (abyBarCodeData[0] != 0x28)
            {
                if (abyBarCodeData[0] < 0x30 || 0x39 < abyBarCodeData[0])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyBarCodeData[1] < 0x30 || 0x39 < abyBarCodeData[1])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                iStartPoint = 2;
            }
            else
            {
                // The '(' form needs three bytes. The outer check only guarantees two.
                if (iLength < 3)
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyBarCodeData[1] < 0x30 || 0x39 < abyBarCodeData[1])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyBarCodeData[2] < 0x30 || 0x39 < abyBarCodeData[2])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                iStartPoint = 3;
            }

            for (int i = iStartPoint; i < iLength; i++)
            {
                // The allowed bytes are ASCII space through '"', '%' through '?', 'A' through 'Z',
                // '_', and 'a' through 'z'. Any other byte passes only if it is '{' followed by
                // '1', '(' or ')'. The following byte is still checked on the next pass, and all
                // three of those bytes fall inside the allowed ranges.
                if ((0x20 > abyBarCodeData[i] || abyBarCodeData[i] > 0x22)
                     && (0x25 > abyBarCodeData[i] || abyBarCodeData[i] > 0x3F)
                     && (0x41 > abyBarCodeData[i] || abyBarCodeData[i] > 0x5A)
                     && (0x5F != abyBarCodeData[i])
                     && (0x61 > abyBarCodeData[i] || abyBarCodeData[i] > 0x7A)
                   )
                {
                    // A byte outside the allowed set in the last position can never start a valid
                    // '{' pair, so it is rejected.
                    if (i + 1 < iLength)
                    {
                        if (abyBarCodeData[i] == 0x7B &&
                            (abyBarCodeData[i + 1] == 0x31 ||
                            abyBarCodeData[i + 1] == 0x28 ||
                            abyBarCodeData[i + 1] == 0x29
                            ))
                        {
                        }
                        else
                        {
                            throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                        }
                    }
                    else
                    {
                        throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                    }
                }
            }
        }
        
        /// <summary> Processing the QuietZone
        /// 
        /// </summary>
        protected internal virtual void  CheckQuietZone(byte[] abyBarCodeData)
        {
			// All four margins are forced to 0 whatever the data is. The caller receives no quiet
			// zone from this class, so the sizes below are the symbol alone.
			m_iLeftMargin = 0;
			m_iRightMargin = 0;
            m_iTopMargin = 0;
            m_iBottomMargin = 0;
        }
        
        /// <summary> Processing the checking of size
        /// 
        /// </summary>
        protected internal virtual void CheckSize(byte[] abyBarCodeData)
        {
            // This must run before GenerateCommand, because it overwrites m_iWidth, which becomes
            // the maximum-width parameter sent in the command.
            GS1InputStruct barcodeInput = new GS1InputStruct();
            BarcodeOutputStruct barcodeOutput = new BarcodeOutputStruct();

            barcodeInput.iBarcodeType = m_iSymbologyType;
            // Data is passed to the encoder as an ASCII string. The validators have already
            // limited every byte to 0x7F or below.
            barcodeInput.pBarcodeData = (new ASCIIEncoding()).GetString(abyBarCodeData);
            barcodeInput.iBarcodeDataSize = abyBarCodeData.Length;
            barcodeInput.iBarcodeSizeX = m_iWidth;
            barcodeInput.iBarcodeSizeY = m_iHeight;

            barcodeInput.iResolutionX = m_iPrintDpiX;
            barcodeInput.iResolutionY = m_iPrintDpiY;
            barcodeInput.iPrintAreaX = m_iPrintAreaX;
            barcodeInput.iPrintAreaY = m_iPrintAreaY;
            barcodeInput.iHRIFontSizeX = m_iHRIFontSizeX;
            barcodeInput.iHRIFontSizeY = m_iHRIFontSizeY;


            // CreateBarCode
            int iRet = 0;
            // Any non-zero return means the symbol does not fit the given size, resolution and
            // print area. It is reported as data that is too big, not as a separate error per
            // cause.
            iRet = GS1DataCodeInfo.EncodeGS1Barcode(barcodeInput, barcodeOutput);
            
            if (iRet != 0)
            {
                // If "data" parameter is too longer than range of size, 
                // report an exception.
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" is too big to fit in the form.");
            }
            // The encoder's results replace the caller's width and height. Getters called after
            // creating a command therefore return the computed size, and a second call sends those
            // computed values back in as the request.
            m_iModuleSize = barcodeOutput.iBarcodeModuleSize;
            m_iWidth = barcodeOutput.iBarcodeSizeX;
            // The stored height leaves out the HRI text and, when HRI is present, a further 2-dot
            // gap. For example, an encoder height of 100 with HRIFontSizeY 24 gives 100 - 24 - 2 =
            // 74; with HRIFontSizeY 0 the height stays 100.
            m_iHeight = barcodeOutput.iBarcodeSizeY - m_iHRIFontSizeY;
            if (m_iHRIFontSizeY > 0)
            {
				m_iHeight -= 2;
            }
        }

        /// <summary> Method which creates GS-K command. 
        /// 
        /// </summary>        
        /// <returns> Pointer of the area which GS-k command outputs. 
        /// </returns>
        protected internal virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bSimbol)
        {
            // GS-k command; Command to be returned.
            byte[] abyCommand = new byte[0];            

            int iNum = 0;
            int iSoK = 0;
            int iSoKHigh = 0;

            iNum = abyBarCodeData.Length;

            // Determining low byte for number of data
            iSoK = (iNum + 4) % 256;

            // Determining high byte for number of data
            iSoKHigh = (iNum + 4) / 256;

            // Evaluating m_iWidth 
            int iDot = m_iWidth;
            // The width is sent as a little-endian pair. For example, 600 dots gives nL 88 and nH
            // 2. Values of 65536 or more cannot be represented.
            int nL = iDot % 256;
            int nH = iDot / 256;
            
            // No.1 GS(k)command (Module Width) : 
            byte[] abyFun_empty_1 = { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x33, 0x43, 0x00 };
            // The cast keeps only the low 8 bits of m_iModuleSize, which CheckSize sets from the
            // encoder's computed module size.
            abyFun_empty_1[7] = (byte)m_iModuleSize;
            byte[] abyFun_1 = abyFun_empty_1;
            
            // No.2 GS(k)command (Maximum width): 
            byte[] abyFun_empty_2 = { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x33, 0x47, 0x00, 0x00 };
            abyFun_empty_2[7] = (byte)nL;
            abyFun_empty_2[8] = (byte)nH;
            byte[] abyFun_2 = abyFun_empty_2;

            // No.3 GS(k)command (Store data): 
            byte[] abyFun_empty_3 = { 0x1d, 0x28, 0x6b, 0x00, 0x00, 0x33, 0x50, 0x30, 0x00 };
            // Bytes 3 and 4 hold the length pair computed above, and byte 8 holds the symbol type
            // chosen by the caller.
            abyFun_empty_3[3] = (byte)iSoK;
            abyFun_empty_3[4] = (byte)iSoKHigh;
            abyFun_empty_3[8] = bSimbol;

            byte[] abyFun_3 = abyFun_empty_3;
            
            // No.5 GS(k)command (Print): 
            byte[] abyFun_5 = { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x33, 0x51, 0x30 };

      
            // Generated command
            abyCommand = Append(abyCommand, abyFun_1);
            // The maximum-width command is sent only for symbol 0x4C, the Expanded Stacked type.
            // The other stacked types go from module width straight to storing the data.
            if (bSimbol == 0x4c)
            {
                abyCommand = Append(abyCommand, abyFun_2);
            }

            // Order matters. The store-data header must come immediately before the raw data
            // bytes, and the print command must come after them, because its byte count covers
            // only what follows the header.
            abyCommand = Append(abyCommand, abyFun_3);

            // Setting contents
            abyCommand = Append(abyCommand, abyBarCodeData);
            
            // Print
            abyCommand = Append(abyCommand, abyFun_5);
            
            return abyCommand;
        }
        /// <summary>
        /// An array of bytes, which is appended at the end of a pair of byte array,
        /// is returned.
        /// </summary>
        /// <param name="aby1">Byte array(First).</param>
        /// <param name="aby2">Byte array(Second).</param>
        /// <returns>
        /// Byte array that "aby2", which is appended at the end of "aby1", is returned.
        /// </returns>
        protected internal virtual byte[] Append(byte[] aby1, byte[] aby2)
        {
            // Each call allocates a fresh array and copies both inputs into it, so building a
            // command costs one copy per appended part. Neither argument may be null.
            int iLength1 = aby1.Length;
            int iLength2 = aby2.Length;
            byte[] aby = new byte[iLength1 + iLength2];
            Array.Copy(aby1, 0, aby, 0, iLength1);
            Array.Copy(aby2, 0, aby, iLength1, iLength2);
            return aby;
        }
    }
}
