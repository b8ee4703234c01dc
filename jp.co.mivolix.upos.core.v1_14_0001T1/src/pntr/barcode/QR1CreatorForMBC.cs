using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.barcode;



namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Builds the printer command for a QR symbol. CreateBarCodeCommand runs the checks first
	/// because they set the module size and margins that GenerateCommand uses.
	/// </summary>
	public class QR1CreatorForMBC:Base2DCode, BaseCode
	{
		//============================================================
		// protected parameter
		//============================================================
		protected int m_iHeight;         // The height of the bar code
		protected int m_iWidth;          // The width of the bar code
		protected int m_iMaxHeight;      // The max height of the bar code
		protected int m_iMaxWidth;       // The max width of the bar code
		protected int m_iLeftMargin;     // Left quiet zone
		protected int m_iRightMargin;    // Right quiet zone
		protected int m_iTopMargin;      // Top quiet zone
		protected int m_iBottomMargin;   // Bottom quiet zone

		/// <summary>
		/// Stored as the ASCII digit, not a number: it goes straight into the model command byte,
		/// and CheckSize subtracts '0' to get the number.
		/// </summary>
		protected byte m_byQRModel = (byte)'1';      // QR bar code model
		protected int m_iModuleWidth;                // The module size of the bar code

		protected int m_iErrorCorrection;            // Error correction level

		protected int m_iMinModuleWidth = 1;         // The minimum value of the module size
		protected int m_iMaxModuleWidth = 16;        // The maximum value of the module size

		//============================================================
		/// <summary>
		/// Constructor of QR1CreatorForMBC
		/// </summary>
		public QR1CreatorForMBC()
		{
		}

		//============================================================
		// BaseCode function
		//============================================================
		/// <summary>
		/// Get the top margin from bar code
		/// </summary>
		/// <returns></returns>
		virtual public int GetTopMargin()
		{
			return m_iTopMargin;
		}

		/// <summary>
		/// Get the bottom margin from bar code
		/// </summary>
		/// <returns></returns>
		virtual public int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		/// <summary>
		/// Get the left margin from bar code
		/// </summary>
		/// <returns></returns>
		virtual public int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		/// <summary>
		/// Get the right margin from bar code
		/// </summary>
		/// <returns></returns>
		virtual public int GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// Get the height from bar code
		/// </summary>
		/// <returns></returns>
		virtual public int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary>
		/// Set the height to bar code
		/// </summary>
		/// <param name=iHeight>Height</param>
		/// <returns></returns>
		virtual public void SetHeight(int iHeight)
		{
		}

		/// <summary>
		/// Get the width from bar code
		/// </summary>
		/// <returns></returns>
		virtual public int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary>
		/// Set the width to bar code
		/// </summary>
		/// <param name=iWidth>Width</param>
		/// <returns></returns>
		virtual public void SetWidth(int iWidth)
		{
			if((iWidth < 1) || (iWidth > m_iMaxWidth)){
				throw new IllegalParameterException(1004,
													"width");
			}
			m_iWidth = iWidth;
		}
		
		/// <summary>
		/// Set the max height to bar code
		/// </summary>
		/// <param name=iMaxHeight>Max height</param>
		/// <returns></returns>
		virtual public void SetMaxHeight(int iMaxHeight)
		{
			if(iMaxHeight >= 0){
				m_iMaxHeight = iMaxHeight;
			}else{
                throw new IllegalParameterException(1004,
													"height");
            }
		}

		/// <summary>
		/// Set the max width to bar code
		/// </summary>
		/// <param name=iMaxWidth>Max width</param>
		/// <returns></returns>
		virtual public void SetMaxWidth(int iMaxWidth)
		{
			if(iMaxWidth >= 0){
				m_iMaxWidth = iMaxWidth;
			}else{
                throw new IllegalParameterException(1004,
													"width");
            }
		}

		/// <summary>
		/// Set the module size to bar code.
		/// </summary>
		/// <param name=iSize>Module Size</param>
		/// <returns></returns>
		virtual public void SetMinimumModuleSize(int iSize)
		{
		}

		/// <summary>
		/// Get the command of the bar code.
		/// </summary>
		/// <returns></returns>
		virtual public byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// Call order matters: CheckSize picks m_iModuleWidth, and CheckQuietZone and
			// GenerateCommand both read it.
			byte[] abyBuffer = new byte[0];

			CheckParameter(abyBarCodeData);
			CheckSize(abyBarCodeData);
			CheckQuietZone(abyBarCodeData);

			abyBuffer = GenerateCommand(abyBarCodeData);
			
			return abyBuffer;
		}

		//============================================================
		// protected function
		//============================================================
		
		/// <summary>
		/// Check the input parameter from the application.
		/// </summary>
		/// <param name=abyBarCodeData>Print data of the bar code</param>
		/// <returns></returns>
		virtual protected void CheckParameter(byte[] abyBarCodeData)
		{
			int lBarcodeDataLen = abyBarCodeData.Length;
			// Accepts 1 to 7089 bytes. An empty array throws here, and a null array throws when
			// Length is read.
			if(lBarcodeDataLen < 1 || lBarcodeDataLen > 7089){
				throw new PrintBarCodeException(1004,
												"\"data\" is too big to fit in the form.");
			}
		}
		
		/// <summary>
		/// Check the bar code size.
		/// </summary>
		/// <param name=abyBarCodeData>Print data of the bar code</param>
		/// <returns></returns>
		virtual protected void CheckSize(byte[] abyBarCodeData)
		{
			BcodeInfStruct bcodeinf;
			EncodeBarcode  encode;
			int      iModules;
			int      iNumModules;

			bcodeinf = new BcodeInfStruct();
			encode   = new EncodeBarcode();

			// Sizing uses a fixed module size of 2 and automatic version selection (input version
			// 0), limited by m_iMaxWidth.
			bcodeinf.SetType(258);
			bcodeinf.SetModuleWidth(2);
			bcodeinf.SetModuleHeight(2);
			bcodeinf.SetErrorLevel(m_iErrorCorrection);
			bcodeinf.SetModel(m_byQRModel - '0');
			bcodeinf.SetInputVersion(0);
			bcodeinf.SetMaxWidth(m_iMaxWidth);

			if(encode.CheckSize(bcodeinf, abyBarCodeData) != 0){
				throw new PrintBarCodeException(1004,
												"\"data\" is too big to fit in the form.");
			}

			iModules = bcodeinf.GetWidth();
			// The width returned is in dots at the trial module size. Dividing by that size gives
			// the symbol's module count, which is used as both its width and its height.
			m_iModuleWidth = bcodeinf.GetModuleWidth();

			iNumModules = iModules/m_iModuleWidth;

			int iHeight = bcodeinf.GetHeight() / m_iModuleWidth;
			int iSize   = iNumModules;

			// Picks the largest module size from 1 to 16 whose total width still fits in m_iWidth.
			// For example, 25 modules with m_iWidth 100 stops at size 5 (125 > 100) and steps back
			// to 4. If even size 1 is too wide, size 1 is kept.
			for(m_iModuleWidth=m_iMinModuleWidth;
				m_iModuleWidth<=m_iMaxModuleWidth;
				m_iModuleWidth++)
			{
				if(m_iWidth < (iSize * m_iModuleWidth)){
					if (m_iModuleWidth == 1){
						break;
					}
					m_iModuleWidth--;
					break;
				}
			}
			// If the loop ends without breaking, the counter is one past the maximum, so it is
			// pulled back to 16.
			if(m_iModuleWidth > m_iMaxModuleWidth){
				m_iModuleWidth = m_iMaxModuleWidth;
			}
			// The symbol is square, so width and height are both the module count times the module
			// size.
			m_iWidth  = iSize * m_iModuleWidth;
			m_iHeight = iSize * m_iModuleWidth;
		}

		/// <summary>
		/// Get QR Version.
		/// </summary>
		/// <param name=iVersion>QR Version</param>
		/// <returns></returns>
		virtual protected int GetNumModules(int iVersion)
		{
			if(iVersion < 1 || iVersion > 40){
				throw new PrintBarCodeException(1004, 
												"\"data\" is too big to fit in the form.");
			}

			// Side length in modules: 21 for version 1, 177 for version 40.
			return (17 + iVersion * 4);
		}

		/// <summary>
		/// Check the quiet zone size.
		/// </summary>
		/// <param name=abyBarCodeData>Print data of the bar code</param>
		/// <returns></returns>
		virtual protected void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Quiet zone is 4 modules on each side, in dots. For example, module size 3 gives 12.
			m_iLeftMargin   = m_iModuleWidth * 4;
			m_iRightMargin  = m_iModuleWidth * 4;
			m_iTopMargin    = m_iModuleWidth * 4;
			m_iBottomMargin = m_iModuleWidth * 4;
		}

		/// <summary>
		/// Get the command of the bar code.
		/// </summary>
		/// <param name=abyBarCodeData>Print data of the bar code</param>
		/// <returns></returns>
		virtual protected byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] abyBuffer = new byte[0];
			int iLength;

			iLength = abyBarCodeData.Length;
			// The length field counts the data plus the 3 fixed bytes that follow it, split into
			// low and high bytes. For example, 300 bytes gives 303, so byL is 47 and byH is 1.
			int byL = (iLength + 3) % 256;
			int byH = (iLength + 3) / 256;

			byte[] SET_QR_MODEL = {0x1D, 0x28,0x6B, 0x04, 0x00,
								   0x31, 0x41, m_byQRModel, 0x00};
			byte[] SET_QR_MODULE_WIDTH = {0x1D, 0x28, 0x6B, 0x03, 0x00,
										  0x31, 0x43, (byte)m_iModuleWidth};
			byte[] SET_QR_LEVEL = {0x1D, 0x28, 0x6B, 0x03, 0x00,
										  0x31, 0x45, (byte)(m_iErrorCorrection + '0')};
			byte[] WRITE_QR_DATA = {0x1D, 0x28, 0x6B, (byte)byL, (byte)byH,
										  0x31, 0x50, 0x30};
			byte[] PRINT_QR_SYMBOL = {0x1D, 0x28, 0x6B, 0x03,0x00,
											0x31, 0x51, 0x30};
	
			// Model, module size and level are sent before the data is written, and printing comes
			// last. The data bytes must follow WRITE_QR_DATA directly, because its length field
			// counts them.
			abyBuffer = Append(abyBuffer, SET_QR_MODEL);
			abyBuffer = Append(abyBuffer, SET_QR_MODULE_WIDTH);
			abyBuffer = Append(abyBuffer, SET_QR_LEVEL);
			abyBuffer = Append(abyBuffer, WRITE_QR_DATA);
			abyBuffer = Append(abyBuffer, abyBarCodeData);
			abyBuffer = Append(abyBuffer, PRINT_QR_SYMBOL);

			return abyBuffer;
		}

		/// <summary>
		/// Returns a new array holding aby1 followed by aby2. Neither input is changed.
		/// </summary>
		virtual protected byte[] Append(byte[] aby1, byte[] aby2)
		{
			byte[] abyResult;
			int len1 = aby1.Length;
			int len2 = aby2.Length;
			
			abyResult = new byte[len1 + len2];
			
			Array.Copy(aby1, 0, abyResult, 0, len1);
			Array.Copy(aby2, 0, abyResult, len1, len2);
			
			return abyResult;
		}

		///<summary>
		/// Suppliment the bar code information.
		/// </summary>
		/// <param name="iaOptionalInfo"> the additional information</param>
		virtual public void SetOptionalInfo(object iaOptionalInfo)
		{
			// Any other kind of object is ignored, so the error correction level already set stays
			// in effect.
			if(!(iaOptionalInfo is QRCodeOptionalInfo)){
				return;
			}

			m_iErrorCorrection = ((QRCodeOptionalInfo)iaOptionalInfo).GetErrorCorrection();
		}

		/// <summary>
		/// Set the print dpi X of QR-2Code.
		/// </summary>
		/// <param name="iPrintDPI">Printer Dpi</param>
		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}

		/// <summary>
		/// Set the print dpi Y of QR-2Code.
		/// </summary>
		/// <param name="iPrintDPI">Printer Dpi</param>
		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}

		/// <summary>
		/// Set PrintAreaX of QR-2Code.
		/// </summary>
		/// <param name="iPrintDPI">PrintAreaX</param>
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		/// <summary>
		/// Set PrintAreaY of QR-2Code.
		/// </summary>
		/// <param name="iPrintDPI">PrintAreaY</param>
		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}

		
		/// <summary>
		/// Set HRI font size X of 2Code.
		/// </summary>
		/// <param name="iPrintDPI">HRI font size X</param>
		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}

		/// <summary>
		/// Set HRI font size Y of 2Code.
		/// </summary>
		/// <param name="iPrintDPI">HRI font size Y</param>
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}
		
		/// <summary>
		/// Set Symbology Type of 2Code.
		/// </summary>
		/// <param name="iSymbologyType">SymbologyType</param>
		public virtual void SetSymbologyType(int iSymbologyType)
		{
		}
		
		/// <summary>
		/// Get HRIFontSizeX(not supported)
		/// </summary>
		virtual public int GetHRIFontSizeX()
		{
			return 0;
		}
		
		/// <summary>
		/// Get HRIFontSizeY(not supported)
		/// </summary>
		virtual public int GetHRIFontSizeY()
		{
			return 0;
		}
		
		/// <summary>
		/// Get Text(not supported)
		/// </summary>
		virtual public int GetText()
		{
			return 0;
		}
		
		/// <summary>
		/// Get AboveLine
		/// </summary>
		virtual public int GetAboveLine()
		{
			return 0;
		}

		/// <summary>
		/// Get BelowLine
		/// </summary>
		virtual public int GetBelowLine()
		{
			return GetHeight();
		}
		
		/// <summary>
		/// Set Text(not supported)
		/// </summary>
		virtual public void SetText(int iText)
		{
		}

		
	}
}
