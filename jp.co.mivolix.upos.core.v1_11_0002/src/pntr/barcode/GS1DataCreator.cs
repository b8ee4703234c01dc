using System;
using System.Text;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary> Step which prints GS1 data bar code. 
    /// 
    /// </summary>
    public class GS1DataCreator : Base1DCode, BaseCode
    {
        /// <summary> Error code of an illegal parameter. </summary>
        private const int ERROR_PARAM = 1004;
        /// <summary> Error code of an unusable font. </summary>
        private const int ERROR_FONT = -1004;

        /// <summary> HRI font A. </summary>
        private const int HRI_FONT_A = 1;
        /// <summary> HRI font B. </summary>
        private const int HRI_FONT_B = 2;

        /// <summary> No HRI characters. </summary>
        private const int HRI_TEXT_NONE = -11;
        /// <summary> HRI characters above the barcode. </summary>
        private const int HRI_TEXT_ABOVE = -12;
        /// <summary> HRI characters below the barcode. </summary>
        private const int HRI_TEXT_BELOW = -13;

        /// <summary> Font A height </summary>
        protected internal int m_iFontHeight_FONTA = 24;
        /// <summary> Font B height </summary>
        protected internal int m_iFontHeight_FONTB = 17;

        /// <summary> Symbology of class (input value).
        /// 
        /// </summary>
        protected internal int m_iSymbologyType = 131;

        /// <summary> Height of class (output value). 
        /// 
        /// </summary>
        protected internal int m_iHeight;

        /// <summary> Font of characters to be printed below the barcode.(output value)
        /// 
        /// </summary>    
        protected internal int m_iFont;
        
        /// <summary> Height of characters to be printed below the barcode.(output value) 
        /// 
        /// </summary>
        protected internal int m_iText;
        
        /// <summary> Width of class (output value).
        /// 
        /// </summary>
        protected internal int m_iWidth;
        
        ///<summary> Maximum height of class (input value).
        /// 
        ///</summary>    
        protected internal int m_iMaxHeight;
        
        /// <summary> Maximum width of class (input value).
        /// 
        /// </summary>    
        protected internal int m_iMaxWidth;
        
        
        /// <summary> MinimumModuleSize of class (input value).
        /// 
        /// </summary>
        protected internal int m_iMinimumModuleSize;
        
        
        /// <summary> Leftmargin of class (output value).
        /// 
        /// </summary>
        protected internal int m_iLeftMargin;
        
        /// <summary> Rightmargin of class (output value).
        /// 
        /// </summary>
        protected internal int m_iRightMargin;
        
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

        /// <summary> getFontHeight is acquired for the height of the font using the font type specified as parameter.
        /// 
        /// </summary>
        /// <param name="iFontType">PrintBarCode.Font</param>  
        /// 
        /// <returns>Height (dot) of character. </returns>
        public virtual int GetFontHeight(int iFontType)
        {
            int iReturn = 0;
            // Only fonts A and B are known. Any other type returns 0 rather than throwing.
            switch (iFontType)
            {
                case HRI_FONT_A: 
                    iReturn = m_iFontHeight_FONTA; break;
                case HRI_FONT_B:
                    iReturn = m_iFontHeight_FONTB; break;
            }

            return iReturn;
        }
        
        /// <summary> Setting of Font of class.
        /// 
        /// </summary>
        /// <param name="iFont">
        /// font of characters to be printed below barcode.
        /// (GET Value: output value
        ///  SET value: set you want)
        /// </param>      
        /// <exception cref="IllegalParameterException">
        /// If value of iFont is out of scope (font A/font B), is generated.   
        /// </exception>
        public virtual void SetFont(int iFont)
        {
            // An unsupported font is reported with ERROR_FONT, not ERROR_PARAM, so callers can
            // tell the two apart.
            if (iFont == HRI_FONT_A ||
                 iFont == HRI_FONT_B)
            {
                m_iFont = iFont;
                return;
            }            
            throw new IllegalParameterException(ERROR_FONT, "Can't use the font type.");
        }
        
        /// <summary> Setting of SymbologyType of class.
        /// 
        /// </summary>
        /// <param name="iSymbologyType">
        /// Symbols(barcode type).
        /// </param>    
        /// <exception cref="IllegalParameterException"> 
        /// If value of symbology is different from 
        /// 120,131,132,506,507, is generated. 
        ///    
        /// </exception>
        public virtual void SetSymbologyType(int iSymbologyType)
        {
            // The accepted codes must match the cases in CreateBarCodeCommand. A code accepted
            // here that has no case there fails only when the command is built.
            switch (iSymbologyType)
            {
                case 120:
                case 131:
                case 132:
                case 506:
                case 507:
                    m_iSymbologyType = iSymbologyType;
                    break;
                default:
                    throw new IllegalParameterException(ERROR_PARAM, "symbology");
            }

        }
        
        /// <summary> Setting of Text of class.
        /// 
        /// </summary>
        /// <param name="iText">
        /// Position of characters to be printed below barcode.
        /// (GET Value: output value
        ///  SET value: set you want) 
        ///                 
        /// </param>
        /// <exception cref="IllegalParameterException"> 
        /// If value of text is different from 
        ///  PTR_BC_TEXT_NONE,PTR_BC_TEXT_ABOVE,PTR_BC_TEXT_BELOW, 
        /// is generated.   
        /// 
        /// </exception>
        public virtual void SetText(int iText)
        {
            // Only the three HRI position constants are stored. GenerateCommand maps them to 0, 1
            // and 2.
            if (iText == HRI_TEXT_NONE ||
                iText == HRI_TEXT_ABOVE ||
                iText == HRI_TEXT_BELOW   )
            {
                m_iText = iText;
                return;
            }            
            throw new IllegalParameterException(ERROR_PARAM, "textPosition");

        }
        
        /// <summary> Creates a bar code command.  
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of the barcode you want to print.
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

            // Each symbology has its own builder. They differ in the validator, the size check
            // (GS1-128 uses the composite encoder) and the symbol byte placed in GS k.
            switch (m_iSymbologyType)
            {
                case 120:
                    // In case of GS1-128
                    abyCommand = CreateBarCodeCommand_GS1_128(abyBarCodeData);
                    break;
                case 131:
                    // In case of GS1 DataBar Omnidirectional
                    abyCommand = CreateBarCodeCommand_GS1(abyBarCodeData);
                    break;
                case 506:
                    // In case of GS1 DataBar Truncated
                    abyCommand = CreateBarCodeCommand_GS1_T(abyBarCodeData);
                    break;
                case 507:
                    // In case of GS1 DataBar Limited
                    abyCommand = CreateBarCodeCommand_GS1_L(abyBarCodeData);
                    break;
                case 132:
                    // In case of GS1 DataBar Expanded
                    abyCommand = CreateBarCodeCommand_GS1_E(abyBarCodeData);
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
        /// If value of height is out of scope (0-255),
        /// is generated.   
        /// </exception>
        public virtual void SetHeight(int height)
        {
            // The height is sent as a single byte in GS h, which is why it is limited to 0..255
            // here instead of to m_iMaxHeight.
            if (0 <= height && height <= 255)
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
        /// If value of maxHeight is less than 0,
        /// is generated.   
        /// </exception>
        public virtual void SetMaxHeight(int maxHeight)
        {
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
                return;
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
            // m_iMaxWidth must be set before this. With the default of 0, only a width of 0 is
            // accepted.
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
            if(iPrintDpi >= 0 )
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
        /// <param name="iPrintArea">Length of PrintArea of class (x-direction)</param>  
        /// <exception cref="IllegalParameterException"> 
        /// If value of PrintAreaX is out of scope (0 and more),
        /// is generated.   
        /// </exception>        
        public virtual void SetPrintAreaX(int iPrintArea)
        {
            if(iPrintArea >= 0 )
            {
                m_iPrintAreaX = iPrintArea;
                return;
            }
            throw new IllegalParameterException(ERROR_PARAM, "PrintAreaX");
        }
        /// <summary> Setting of PrintAreaY of class.
        /// 
        /// </summary>
        /// <param name="iPrintArea">Length of PrintArea of class (y-direction)</param>  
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

        /// <summary> Creates a barcode in GS1-128.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of Barcode(tobject data tracking a bar code)   
        /// </param>
        /// <returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual byte[] CreateBarCodeCommand_GS1_128(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            // CheckSize_128 returns the module size, and that value becomes the GS w parameter
            // sent to the printer.
            int iModuleSize = 0;
            //Symbol type of GS1-128
            byte bySimbol = 74;
            //Quiet zone of GS1-128
            int iQuietZoneLeft = 11;
            // The quiet-zone values are passed along, but CheckQuietZone sets both margins to 0
            // whatever they are.
            int iQuietZoneRight = 7;

            // Checking input data
            CheckParameter_GS1_128(abyBarCodeData);

            // Checking data size
            iModuleSize = CheckSize_128(abyBarCodeData);

            // Check Quiet Zone
            CheckQuietZone(iQuietZoneLeft, iQuietZoneRight, iModuleSize);

            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySimbol, iModuleSize);

            return abyCommand;
        }

        /// <summary> Creates a barcode in GS1 DataBar Omnidirectional.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of Barcode(tobject data tracking a bar code)   
        /// </param>
        /// <returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            int iModuleSize = 0;
            //Symbol type of GS1 DataBar Omnidirectional
            byte bySimbol = 75;
            //Quiet zone of GS1 DataBar Omnidirectional
            int iQuietZoneLeft = 11;
            // The same quiet zone is used for all the DataBar variants in this class.
            int iQuietZoneRight = 7;

            // Checking input data
            CheckParameter_GS1(abyBarCodeData);

            // Checking data size
            iModuleSize = CheckSize(abyBarCodeData);

            // Check Quite Zone
            CheckQuietZone(iQuietZoneLeft, iQuietZoneRight, iModuleSize);

            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySimbol, iModuleSize);

            return abyCommand;
        }

        /// <summary> Creates a barcode in GS1 DataBar Truncated.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of Barcode(tobject data tracking a bar code)   
        /// </param>
        /// <returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual byte[] CreateBarCodeCommand_GS1_T(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            int iModuleSize = 0;
            //Symbol type of GS1 DataBar Truncated
            byte bySimbol = 76;
            //Quiet zone of GS1 DataBar Truncated
            int iQuietZoneLeft = 11;
            int iQuietZoneRight = 7;

            // Checking input data
            CheckParameter_GS1(abyBarCodeData);

            // Checking data size
            iModuleSize = CheckSize(abyBarCodeData);

            // Check Quite Zone
            CheckQuietZone(iQuietZoneLeft, iQuietZoneRight, iModuleSize);

            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySimbol, iModuleSize);

            return abyCommand;
        }

        /// <summary> Creates a barcode in GS1 DataBar Limited.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of Barcode(tobject data tracking a bar code)   
        /// </param>
        /// <returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual byte[] CreateBarCodeCommand_GS1_L(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            int iModuleSize = 0;
            //Symbol type of GS1 DataBar Limited
            byte bySimbol = 77;
            //Quiet zone of GS1 DataBar Limited
            int iQuietZoneLeft = 11;
            int iQuietZoneRight = 7;

            // Checking input data
            CheckParameter_GS1_L(abyBarCodeData);

            // Checking data size
            iModuleSize = CheckSize(abyBarCodeData);

            // Check Quite Zone
            CheckQuietZone(iQuietZoneLeft, iQuietZoneRight, iModuleSize);

            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySimbol, iModuleSize);

            return abyCommand;
        }

        /// <summary> Creates a barcode in GS1 DataBar Expanded.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of Barcode(tobject data tracking a bar code)   
        /// </param>
        /// <returns>Pointer for area where barcode command is held   
        /// </returns>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual byte[] CreateBarCodeCommand_GS1_E(byte[] abyBarCodeData)
        {
            // Command to be returned
            byte[] abyCommand = new byte[0];
            int iModuleSize = 0;
            //Symbol type of GS1 DataBar Expanded
            byte bySimbol = 78;
            //Quiet zone of GS1 DataBar Expanded
            int iQuietZoneLeft = 11;
            int iQuietZoneRight = 7;

            // Checking input data
            CheckParameter_GS1_E(abyBarCodeData);

            // Checking data size
            iModuleSize = CheckSize(abyBarCodeData);

            // Check Quite Zone
            CheckQuietZone(iQuietZoneLeft, iQuietZoneRight, iModuleSize);

            // Generating GS-k command sequence
            abyCommand = GenerateCommand(abyBarCodeData, bySimbol, iModuleSize);

            return abyCommand;
        }

        /// <summary> Checking the parameter for GS1-128.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter_GS1_128(byte[] abyBarCodeData)
        {
            CheckHeightWidth();

            // The length bounds are inclusive. The upper bound of 255 is also what lets
            // GenerateCommand send the data length as one byte.
            CheckLength(abyBarCodeData.Length, 2, 255);

            CheckDataNum_GS1_128(abyBarCodeData);
        }

        /// <summary> Checking the parameter for GS1 DataBar Omnidirectional and GS1 DataBar Truncated.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter_GS1(byte[] abyBarCodeData)
        {
            CheckHeightWidth();

            // Exactly 13 bytes are required, and CheckDataNum then requires every one of them to
            // be a digit.
            CheckLength(abyBarCodeData.Length, 13, 13);

            CheckDataNum(abyBarCodeData);
        }

        /// <summary> Checking the parameter for GS1 DataBar Limited.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter_GS1_L(byte[] abyBarCodeData)
        {
            CheckHeightWidth();

            CheckLength(abyBarCodeData.Length, 13, 13);

            CheckDataNum_GS1_L(abyBarCodeData);
        }

        /// <summary> Checking the parameter for GS1 DataBar Expanded.
        /// 
        /// </summary>
        /// <param name="abyBarCodeData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckParameter_GS1_E(byte[] abyBarCodeData)
        {
            CheckHeightWidth();

            CheckLength(abyBarCodeData.Length, 2, 255);

            CheckDataNum_GS1_E(abyBarCodeData);
        }

        /// <summary> Checking the parameter for Height and Width.
        /// 
        /// </summary>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckHeightWidth()
        {
            if(0 < m_iHeight && m_iHeight > 255)
            {
                throw new IllegalParameterException(ERROR_PARAM, "height");                
            }

            // The width must not exceed the maximum set through SetMaxWidth.
            if (m_iWidth > m_iMaxWidth)
            {
                throw new IllegalParameterException(ERROR_PARAM, "width");
            }
        }

        /// <summary> Checking the parameter of data for GS1-128
        /// which is to be encoded.
        /// 
        /// </summary>
        /// <param name="abyData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckDataNum_GS1_128(byte[] abyData)
        {
            // Each byte is checked in turn. A '{' must be followed by '1', '3', '{', '(', ')' or
            // '*', and the pair is consumed as a unit.
            for (int i = 0; i < abyData.Length; i++)
            {
                if ((abyData[i] < 0x00) || (0x7F < abyData[i]))
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyData[i] == 0x7B)
                {
                    // A '{' as the very last byte has no partner and is rejected.
                    if (i < abyData.Length - 1)
                    {
                        if (abyData[i + 1] == 0x31 || abyData[i + 1] == 0x33
                            || abyData[i + 1] == 0x7B || abyData[i + 1] == 0x28 || abyData[i + 1] == 0x29 || abyData[i + 1] == 0x2A)
                        {
                            // A pair that leaves exactly one byte after it is rejected, as is a
                            // pair that starts at index 0 or 1. For example, in "ab{1c" the pair
                            // starts at index 2 and leaves one byte, so it fails.
                            if ((abyData.Length - (i + 2)) == 1)
                            {
                                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                            }
                            if (i < 2)
                            {
                                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                            }
                            // This skips the partner byte, so an escaped "{{" counts as one pair
                            // and the second '{' is not read as the start of a new pair.
                            i++;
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

        /// <summary> Checking the parameter of data for GS1 DataBar Omnidirectional, Truncated and Limited
        /// which is to be encoded.
        /// 
        /// </summary>
        /// <param name="abyData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckDataNum(byte[] abyData)
        {
            // Every byte must be an ASCII digit '0'..'9'. An empty array passes this loop, but
            // CheckLength has already required 13 bytes.
            for (int i = 0; i < abyData.Length; i++)
            {
                if ((abyData[i] < 0x30) || (0x39 < abyData[i]))
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
            }
        }

        /// <summary> Checking the parameter of data for GS1 DataBar Limited
        /// which is to be encoded.
        /// 
        /// </summary>
        /// <param name="abyData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckDataNum_GS1_L(byte[] abyData)
        {
            if (abyData[0] != 0x30 && abyData[0] > 0x31)
            {
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
            }
            // The full digit check runs after the first-byte test, so a non-digit first byte still
            // fails here.
            CheckDataNum(abyData);
        }

        /// <summary> Checking the parameter of data for GS1 DataBar Expanded
        /// which is to be encoded.
        /// 
        /// </summary>
        /// <param name="abyData">Contents of barcode</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckDataNum_GS1_E(byte[] abyData)
        {
            int iStartPoint = 0;

            // The lead is either '(' followed by two digits, or two digits with no bracket.
            // CheckLength has guaranteed at least two bytes before index 1 is read.
            if (abyData[0] != 0x28)
            {
                if (abyData[0] < 0x30 || 0x39 < abyData[0])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyData[1] < 0x30 || 0x39 < abyData[1])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                iStartPoint = 2;
            }
            else
            {
                // The '(' form needs three bytes, one more than the minimum length CheckLength
                // allows.
                if (abyData.Length < 3)
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyData[1] < 0x30 || 0x39 < abyData[1])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                if (abyData[2] < 0x30 || 0x39 < abyData[2])
                {
                    throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
                }
                iStartPoint = 3;
            }

            for (int i = iStartPoint; i < abyData.Length; i++)
            {
                // The allowed bytes are the same ranges as the stacked Expanded check. The only
                // escape allowed here, though, is '{' followed by '1'.
                if ((0x20 > abyData[i] || abyData[i] > 0x22)
                     && (0x25 > abyData[i] || abyData[i] > 0x3F)
                     && (0x41 > abyData[i] || abyData[i] > 0x5A)
                     && (0x5F != abyData[i])
                     && (0x61 > abyData[i] || abyData[i] > 0x7A)
                   )
                {
                    if (i + 1 < abyData.Length)
                    {
                        if (abyData[i] != 0x7B
                            || abyData[i + 1] != 0x31)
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

        /// <summary> Checking the parameter for Length.
        /// 
        /// </summary>
        /// <param name="iLength">Lengrh of barcode</param>
        /// <param name="iMin">Mimimum length of barcode.</param>
        /// <param name="iMax">Maximum length of barcode.</param>
        /// <exception cref="IllegalParameterException"> 
        /// If contents of parameter were different from 
        /// intended ones, is generated.   
        /// </exception>
        protected internal virtual void CheckLength(int iLength, int iMin, int iMax)
        {
            // Both iMin and iMax are inclusive. The same data error is raised whether the data is
            // too short or too long.
            if (iLength < iMin || iLength > iMax)
            {
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" parameter is illegal.");
            }
        }

        /// <summary> Processing the QuietZone
        /// 
        /// </summary>
        /// <param name="LeftMarginBase">Moment of left margin</param>
        /// <param name="RightMarginBase">Moment of right margin</param>
        /// <param name="iWidth">Width of barcode</param>
        protected internal virtual void CheckQuietZone(int LeftMarginBase, int RightMarginBase, int iWidth)
        {
            // Set up QuietZone. Data List Command doesn't need
            m_iLeftMargin = 0;
            // Both margins are always 0. The three parameters are not read.
            m_iRightMargin = 0;
	    }

        /// <summary> Method which creates GS-K command. 
        /// 
        /// </summary>
        /// <param name="iWidth">Width of barcode</param>
        /// <returns> Pointer of the area which GS-k command outputs. 
        /// </returns>
        protected internal virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bySymbologyType, int iWidth)
        {

            // GS-k command; Command to be returned.
            byte[] abyCommand = new byte[0];

            // No.37 GS(k)command (Barcode height) : GS h
            byte[] abyFun_empty_37 = { 0x1d, 0x68 , 0x00};
            // GS h takes one byte, so only the low 8 bits of m_iHeight are sent. For the DataBar
            // types, CheckSize has replaced that value with the encoder's height before this
            // point.
            abyFun_empty_37[2] = (byte)m_iHeight;
            byte[] abyFun_37 = abyFun_empty_37;

            // No.38 GS(k)command (Barcode width): GS w
            byte[] abyFun_empty_38 = { 0x1d, 0x77, 0x00 };
            abyFun_empty_38[2] = GetByWidth(iWidth);
            byte[] abyFun_38 = abyFun_empty_38;

            // No.39 GS(k)command(HRI character font)
            byte byFontSystem = 0;
            // A font value other than A or B, including the default 0, is sent as 0, the same as
            // font A.
            switch (m_iFont)
            {
                case HRI_FONT_A:
                    byFontSystem = 0; break;
                case HRI_FONT_B:
                    byFontSystem = 1; break;
            }

            byte[] abyFun_empty_39 = { 0x1d, 0x66 , 0x00};
            abyFun_empty_39[2] = byFontSystem;
            byte[] abyFun_39 = abyFun_empty_39;

            // No.40 GS(k)command (Position of HRI character): GS H
            byte byHRIPosition = 0;
            // A position value other than the three constants, including the default 0, is sent as
            // 0, the same as no HRI.
            switch (m_iText)
            {
                case HRI_TEXT_NONE:
                    byHRIPosition = 0; break;
                case HRI_TEXT_ABOVE:
                    byHRIPosition = 1; break;
                case HRI_TEXT_BELOW:
                    byHRIPosition = 2; break;
            }

            byte[] abyFun_empty_40 = { 0x1d, 0x48 , 0x00};
            abyFun_empty_40[2] = byHRIPosition;
            byte[] abyFun_40 = abyFun_empty_40;

            // No.41 GS(k)command (Barcode drawing): GS k.
            byte[] abyFun_empty_41 = { 0x1d, 0x6b , 0x00, 0x00};
            abyFun_empty_41[2] = bySymbologyType;
            // The data length is sent as a single byte. CheckLength caps the data at 255 bytes, so
            // the cast does not wrap for data that passed validation.
            abyFun_empty_41[3] = (byte)abyBarCodeData.Length;
            byte[] abyFun_41 = abyFun_empty_41;

            // Generated command
            abyCommand = Append(abyCommand, abyFun_37);
            abyCommand = Append(abyCommand, abyFun_38);
            abyCommand = Append(abyCommand, abyFun_39);
            abyCommand = Append(abyCommand, abyFun_40);
            abyCommand = Append(abyCommand, abyFun_41);
            abyCommand = Append(abyCommand, abyBarCodeData);

            return abyCommand;

        }

        /// <summary> Processing the checking of size
        /// 
        /// </summary>
        protected internal virtual int CheckSize_128(byte[] abyBarCodeData)
        {

            CompositInputStruct barcodeInput = new CompositInputStruct();
            BarcodeOutputStruct barcodeOutput = new BarcodeOutputStruct();

            barcodeInput.iBarcodeType = m_iSymbologyType;
            // Only the composite part carries data. The PDF part is given as empty with a size of
            // 0.
            barcodeInput.pPDFData = "";
            barcodeInput.pCompositData = (new ASCIIEncoding()).GetString(abyBarCodeData);

            barcodeInput.iPDFDataSize = 0;
            barcodeInput.iCompositDataSize = abyBarCodeData.Length;
            barcodeInput.iBarcodeSizeX = m_iWidth;
            barcodeInput.iBarcodeSizeY = m_iHeight;

            barcodeInput.iResolutionX = m_iPrintDpiX;
            barcodeInput.iResolutionY = m_iPrintDpiY;
            barcodeInput.iPrintAreaX = m_iPrintAreaX;
            barcodeInput.iPrintAreaY = m_iPrintAreaY;
            barcodeInput.iHRIFontSizeX = m_iHRIFontSizeX;
            barcodeInput.iHRIFontSizeY = m_iHRIFontSizeY;


            int iRet = 0;
            // A non-zero return means the symbol does not fit the requested size or print area.
            iRet = GS1DataCodeInfo.EncodeCompositBarcode(barcodeInput, barcodeOutput);

            if (iRet != 0)
            {
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" is too big to fit in the form.");
            }
            // Only the module size and width are taken from the encoder here. The height keeps the
            // caller's value.
            m_iModuleSize = barcodeOutput.iBarcodeModuleSize;
            m_iWidth = barcodeOutput.iBarcodeSizeX;

            return m_iModuleSize;
        }

        /// <summary> Processing the checking of size
        /// 
        /// </summary>
        protected internal virtual int CheckSize(byte[] abyBarCodeData)
        {

            GS1InputStruct barcodeInput = new GS1InputStruct();
            BarcodeOutputStruct barcodeOutput = new BarcodeOutputStruct();

            barcodeInput.iBarcodeType = m_iSymbologyType;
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

            int iRet = 0;
            iRet = GS1DataCodeInfo.EncodeGS1Barcode(barcodeInput, barcodeOutput);

            if (iRet != 0)
            {
                throw new PrintBarCodeException(ERROR_PARAM, "\"data\" is too big to fit in the form.");
            }
            m_iModuleSize = barcodeOutput.iBarcodeModuleSize;
            m_iWidth = barcodeOutput.iBarcodeSizeX;
            // The stored height leaves out the HRI text height and, when HRI is present, a further
            // 2-dot gap. For example, an encoder height of 120 with HRIFontSizeY 17 gives 120 - 17
            // - 2 = 101.
            m_iHeight = barcodeOutput.iBarcodeSizeY - m_iHRIFontSizeY;
            if (m_iHRIFontSizeY > 0)
            {
				m_iHeight -= 2;
            }
            return m_iModuleSize;
        }

        /// <summary> Evaluating byte type of parameter (GS k _0)
        /// 
        /// </summary>
        /// <param name="iWidth">width of GS-k barcode</param>
        /// <returns> Value which was evaluated (value of byte )
        /// 
        /// </returns>
        protected internal virtual byte GetByWidth(int iWidth)
        {
            // The cast keeps only the low 8 bits. For example, 260 would be sent as 4.
            return (byte)iWidth;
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
            int iLength1 = aby1.Length;
            int iLength2 = aby2.Length;
            byte[] aby = new byte[iLength1 + iLength2];
            Array.Copy(aby1, 0, aby, 0, iLength1);
            Array.Copy(aby2, 0, aby, iLength1, iLength2);
            return aby;
        }
    }
}
