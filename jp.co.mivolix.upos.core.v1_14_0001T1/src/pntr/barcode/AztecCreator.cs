using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	
	using jp.co.mivolix.uposcommon;
	
	/// <summary>
	/// Builds the printer command bytes for an Aztec symbol. The native encoder sizes the symbol
	/// first, and the resulting module size, mode and error-correction level then go into the
	/// command sequence.
	/// </summary>
	public class AztecCreator:Base2DCode, BaseCode
	{		
		/// <summary> Height of barcode </summary>
		protected int m_iHeight;
		
		/// <summary> Width of barcode </summary>
		protected int m_iWidth;
		
		/// <summary> Height of print area </summary>
		protected int m_iMaxHeight;
		
		/// <summary> Width of print area </summary>
		protected int m_iMaxWidth;
		
		/// <summary> Left margin of barcode </summary>
		protected int m_iLeftMargin;
		
		/// <summary> Right margin of barcode </summary>
		protected int m_iRightMargin;
		
		/// <summary> Top margin of barcode </summary>
		protected int m_iTopMargin;
		
		/// <summary> Bottom margin of barcode </summary>
		protected int m_iBottomMargin;
		
		
		/// <summary> Width of barcode minimum body wal i.e. Width of dot </summary>
		protected int m_iMinimumModuleSize = 3;
		
		/// <summary>Print the width of a module </summary>
		protected int m_iModuleWidth;
		
		/// <summary> MODE TYPE</summary>
		protected int m_iAztecModeType;
		
		/// <summary> Error Correction</summary>
		protected int m_iAztecErrorCorrection = 23;
		
		/// <summary> Top margin of barcode </summary>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		/// <summary> Bottom margin of barcode </summary>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		
		/// <summary> Left margin of barcode </summary>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		/// <summary> Right margin of barcode </summary>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		/// <summary> Height of barcode </summary>
		public virtual void  SetHeight(int iHeight)
		{
			// Unlike SetWidth, no range check is applied here. Any value is accepted and passed to
			// the encoder as-is.
			m_iHeight = iHeight;
		}
		
		/// <summary> Height of barcode </summary>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary> Weight of barcode </summary>
		public virtual void  SetWidth(int iWidth)
		{
			// The range check reads m_iMaxWidth, so SetMaxWidth must be called first. While the
			// maximum is still 0, every width is rejected.
			if (iWidth < 1 || iWidth > this.m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}
		
		/// <summary> Weight of barcode </summary>
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary> Height of print area </summary>
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			// Zero is accepted as a print-area height; only negative values are rejected.
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}
		
		/// <summary> Width of print </summary>
		public virtual void  SetMaxWidth(int iMaxWidth)
		{
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary> Create two-dimensional code</summary>
		/// <param name="abyBarCodeData">Data of barcode
		/// </param>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// Store arguments in the structure
			AztecIOStruct AztecStructA = new AztecIOStruct();
			// A null abyBarCodeData throws NullReferenceException here, before the encoder is
			// called.
			AztecStructA.SetpBarcodeData(abyBarCodeData);
			AztecStructA.SetiBarcodeDataSize(abyBarCodeData.Length);
			AztecStructA.SetiBarcodeSizeX(m_iWidth);
			AztecStructA.SetiBarcodeSizeY(m_iHeight);
			AztecStructA.SetiPrintAreaX(m_iMaxWidth);
			AztecStructA.SetiPrintAreaY(m_iMaxHeight);
			AztecStructA.SetiModeType(m_iAztecModeType);
			AztecStructA.SetiErrorCorrection(m_iAztecErrorCorrection);
			// The encoder receives one less than the stored minimum module size. With the default
			// of 3, it receives 2.
			AztecStructA.SetiMinimumModuleSize(m_iMinimumModuleSize - 1);

			// Barcode data calculation processing
			AztecIOStruct AztecStructB = NativeCodeInfo.EncodeAztecCode(AztecStructA);
			
			// Output calculation results to the out parameter
			if (AztecStructB.GetiResult() == AztecIOStruct.AZTEC_ENCODE_RESULT_SIZE_OVER)
			{
				// The two known failure results are turned into exceptions. Any other result value
				// falls through and is treated as success.
				throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			else if (AztecStructB.GetiResult() == AztecIOStruct.AZTEC_ENCODE_RESULT_ERROR)
			{
				throw new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// The requested width and height are overwritten with the encoder's output. After this
			// call, GetWidth, GetHeight and GetBelowLine report the encoded symbol size, not the
			// caller's request.
			m_iWidth = AztecStructB.GetOutput_iBarcodeSizeX();
			m_iHeight = AztecStructB.GetOutput_iBarcodeSizeY();
			
			// Generate a command from the calculation results
			var arrCommand = new Byte[0];
			
			// Size(data length)
			int iSize = abyBarCodeData.Length;
			// The length field counts the data plus the three bytes that follow it in abyCommand4
			// (0x35, 0x50, 0x30). Example: 300 data bytes give 303, so iPl = 47 and iPh = 1. Data
			// longer than 65532 bytes makes iPh exceed 255 and truncate in the byte cast.
			int iPl = (iSize + 3) % 256;
			int iPh = (iSize + 3) / 256;
			
			// Mode type
			Byte[] abyCommand1 =
					{
							0x1D, 0x28, 
							0x6B, 0x04, 
							0x00, 0x35, 
							0x42, 
							(byte)m_iAztecModeType, 
							0x00			
					};

			// Module size
			int iModuleSize = AztecStructB.GetOutput_iBarcodeModuleSize();
			// The encoder's module size is raised to at least 3, so the printer never receives a
			// module size below 3.
			if (iModuleSize < 3)
				iModuleSize = 3;
			
			Byte[] abyCommand2 =
					{
							0x1D, 
							0x28, 
							0x6B, 
							0x03, 0x00, 
							0x35, 
							0x43, 
							(byte)iModuleSize
					};
			
			// Error correction level
			Byte[] abyCommand3 =
					{
							0x1D, 
							0x28, 
							0x6B, 
							0x03, 0x00, 
							0x35, 
							0x45,
							(byte)m_iAztecErrorCorrection
					};

			// Store data
			Byte[] abyCommand4 =
					{
							0x1D, 0x28, 
							0x6B, (byte)iPl, 
							(byte)iPh, 0x35, 
							0x50, 0x30
					};
			
			// Print
			Byte[] abyCommand5 =
					{
							0x1D, 
							0x28, 
							0x6B, 
							0x03, 0x00, 
							0x35, 
							0x51, 0x30
					};
			
			// Add a command
			arrCommand = Append(arrCommand, abyCommand1);
			// The order is fixed: mode, module size, error correction, store header, raw data,
			// then print. The data bytes must come directly after the store header, whose length
			// field counts them.
			arrCommand = Append(arrCommand, abyCommand2);
			arrCommand = Append(arrCommand, abyCommand3);
			arrCommand = Append(arrCommand, abyCommand4);
			arrCommand = Append(arrCommand, abyBarCodeData);
			arrCommand = Append(arrCommand, abyCommand5);
			
			return arrCommand;
		}
		
		/// <summary>Merge arrays </summary>
		/// <param name="aby1">Array 1
		/// </param>
		/// <param name="aby2">Array 2
		/// </param>
		/// <returns> merge array
		/// </returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			// A new array is allocated on every call and neither input is modified. A null
			// argument throws.
			int len1 = aby1.Length;
			int len2 = aby2.Length;
			var ret = new Byte[len1 + len2];
			Array.Copy(aby1, 0, ret, 0, len1);
			Array.Copy(aby2, 0, ret, len1, len2);
			return ret;
		}
		
		/// <summary> Set of the minimum body wall width</summary>
		/// <param name="iSize">Minimum body wall width
		/// </param>
		public virtual void  SetMinimumModuleSize(int iSize)
		{
			// This value is not range-checked, and one is subtracted from it before it is passed
			// to the encoder.
			m_iMinimumModuleSize = iSize;
		}
		
		
		/// <summary> Barcode option information settings</summary>
		/// <param name="objOptionalInfo">Barcode symbol
		/// </param>
		public virtual void  SetOptionalInfo(System.Object objOptionalInfo)
		{
			// Expects an int[] of exactly two elements: mode type, then error-correction
			// percentage. A null value, or an array of any other length, is ignored silently and
			// the current settings are kept.
			try
			{
				int[] aiOption = (int[]) objOptionalInfo;
				
				if (aiOption != null && 2 == aiOption.Length)
				{
					
					// Only modes 0 and 1 are accepted. The mode is validated and stored before the
					// correction level is checked, so a valid mode paired with a bad correction
					// level still changes the mode before the exception is thrown.
					switch (aiOption[0])
					{
						case 0: 
						case 1:
							
							m_iAztecModeType = aiOption[0];
							break;
						
						default: 
							throw new IllegalParameterException(1004, "AztecCode ModeType");
						
					}
					
					// The error-correction level must be between 5 and 95 inclusive. It defaults
					// to 23.
					if (5 <= aiOption[1] && aiOption[1] <= 95)
					{
						m_iAztecErrorCorrection = aiOption[1];
					}
					else
					{
						throw new IllegalParameterException(1004, "AztecCode ErrorCorrection");
					}
				}
			}
			catch (InvalidCastException)
			{
				// Any object other than an int[] fails the cast and is reported as an illegal
				// option parameter.
				throw new IllegalParameterException(1004, "Aztec OptionInfo");
			}
		}
		
		/// <summary>Printer horizontal resolution setting </summary>
		/// <param name="iPrintDPI">Resolution
		/// </param>
		public virtual void  SetPrintDpiX(int iPrintDPI)
		{
		}
		
		/// <summary>Printer vertical resolution setting </summary>
		/// <param name="iPrintDPI">Resolution
		/// </param>
		public virtual void  SetPrintDpiY(int iPrintDPI)
		{
		}
		
		/// <summary>Print area width </summary>
		/// <param name="iPrintDPI">Print area width
		/// </param>
		public virtual void  SetPrintAreaX(int iPrintDPI)
		{
		}
		
		/// <summary>Print area height </summary>
		/// <param name="iPrintDPI">Print area height
		/// </param>
		public virtual void  SetPrintAreaY(int iPrintDPI)
		{
		}
		
		/// <summary>HRI character size horizontal setting </summary>
		/// <param name="iPrintDPI">HRI character size horizontal
		/// </param>
		public virtual void  SetHRIFontSizeX(int iPrintDPI)
		{
		}
		
		/// <summary>HRI character size vertical setting </summary>
		/// <param name="iPrintDPI">HRI font size vertically
		/// </param>
		public virtual void  SetHRIFontSizeY(int iPrintDPI)
		{
		}
		
		/// <summary>Symbol type</summary>
		/// <param name="iSymbologyType">Symbol type
		/// </param>
		public virtual void  SetSymbologyType(int iSymbologyType)
		{
		}
		/// <summary>HRI character size horizontal setting </summary>
		/// <returns> HRI character size horizontal
		/// </returns>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}
		
		/// <summary>HRI character size vertical setting </summary>
		/// <returns> HRI character size vertical
		/// </returns>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}
		
		/// <summary>HRI character effective confirmation </summary>
		/// <returns> Whether it is valid HRI characters
		/// </returns>
		public virtual int GetText()
		{
			// Not replace an HRI character
			return 0;
		}
		
		/// <summary>Whether HRI characters are located above the barcode </summary>
		/// <returns> HRI characters are located above the barcode Is true
		/// </returns>
		public virtual int GetAboveLine()
		{
			// Not replace an HRI character
			return 0;
		}
		
		/// <summary>Data HRI character effective confirmation</summary>
		/// <returns> Whether the lower portion is valid HRI characters
		/// </returns>
		public virtual int GetBelowLine()
		{
			// Returns the symbol height, which reflects the encoder's output once
			// CreateBarCodeCommand has run.
			return GetHeight();
		}
		
		/// <summary>HRI character valid setting</summary>
		/// <param name="iText">For use with bar codes HRI characters
		/// </param>
		public virtual void  SetText(int iText)
		{
		}
		
	}
	
	/// <summary> Class that defines the input and output of the native encoding method</summary>
	public class AztecIOStruct
	{
		/// <summary>
		/// Result codes returned by NativeCodeInfo.EncodeAztecCode. Only ERROR and SIZE_OVER are
		/// checked by the caller.
		/// </summary>
		public const int AZTEC_ENCODE_RESULT_SUCCESS = 0;
		public const int AZTEC_ENCODE_RESULT_ERROR = 1;
		public const int AZTEC_ENCODE_RESULT_SIZE_OVER = 2;
		
		// Input
		private int iModeType;
		private byte[] pBarcodeData;
		private int iBarcodeDataSize;
		private int iBarcodeSizeX;
		private int iBarcodeSizeY;
		private int iPrintAreaX;
		private int iPrintAreaY;
		private int iErrorCorrection;
		private int iMinimumModuleSize;
		
		// Output
		private int Output_iBarcodeModuleSize;
		/// <summary>
		/// These output fields are filled by the encoder. AztecCreator reads the module size and
		/// the X and Y sizes.
		/// </summary>
		private int Output_iBarcodeSizeX;
		private int Output_iBarcodeSizeY;
		private int Output_iLayer;
		
		// Processing results
		private int iResult;

		public virtual int GetiModeType()
		{
			return iModeType;
		}
		
		public virtual void  SetiModeType(int iModeType)
		{
			this.iModeType = iModeType;
		}
		
		public virtual byte[] GetpBarcodeData()
		{
			return pBarcodeData;
		}
		
		public virtual void  SetpBarcodeData(byte[] pBarcodeData)
		{
			this.pBarcodeData = pBarcodeData;
		}
		
		public virtual int GetiBarcodeDataSize()
		{
			return iBarcodeDataSize;
		}
		
		public virtual void  SetiBarcodeDataSize(int iBarcodeDataSize)
		{
			this.iBarcodeDataSize = iBarcodeDataSize;
		}
		
		public virtual int GetiBarcodeSizeX()
		{
			return iBarcodeSizeX;
		}
		
		public virtual void  SetiBarcodeSizeX(int iBarcodeSizeX)
		{
			this.iBarcodeSizeX = iBarcodeSizeX;
		}
		
		public virtual int GetiBarcodeSizeY()
		{
			return iBarcodeSizeY;
		}
		
		public virtual void  SetiBarcodeSizeY(int iBarcodeSizeY)
		{
			this.iBarcodeSizeY = iBarcodeSizeY;
		}
		
		public virtual int GetiPrintAreaX()
		{
			return iPrintAreaX;
		}
		
		public virtual void  SetiPrintAreaX(int iPrintAreaX)
		{
			this.iPrintAreaX = iPrintAreaX;
		}
		
		public virtual int GetiPrintAreaY()
		{
			return iPrintAreaY;
		}
		
		public virtual void  SetiPrintAreaY(int iPrintAreaY)
		{
			this.iPrintAreaY = iPrintAreaY;
		}
		
		public virtual int GetiErrorCorrection()
		{
			return iErrorCorrection;
		}
		
		public virtual void  SetiErrorCorrection(int iErrorCorrection)
		{
			this.iErrorCorrection = iErrorCorrection;
		}
		
		public virtual int GetiMinimumModuleSize()
		{
			return iMinimumModuleSize;
		}
		
		public virtual void  SetiMinimumModuleSize(int iMinimumModuleSize)
		{
			this.iMinimumModuleSize = iMinimumModuleSize;
		}
		
		public virtual int GetOutput_iBarcodeModuleSize()
		{
			return Output_iBarcodeModuleSize;
		}
		
		public virtual void  SetOutput_iBarcodeModuleSize(int output_iBarcodeModuleSize)
		{
			Output_iBarcodeModuleSize = output_iBarcodeModuleSize;
		}
		
		public virtual int GetOutput_iBarcodeSizeX()
		{
			return Output_iBarcodeSizeX;
		}
		
		public virtual void  SetOutput_iBarcodeSizeX(int output_iBarcodeSizeX)
		{
			Output_iBarcodeSizeX = output_iBarcodeSizeX;
		}
		
		public virtual int GetOutput_iBarcodeSizeY()
		{
			return Output_iBarcodeSizeY;
		}
		
		public virtual void  SetOutput_iBarcodeSizeY(int output_iBarcodeSizeY)
		{
			Output_iBarcodeSizeY = output_iBarcodeSizeY;
		}
		
		public virtual int GetOutput_iLayer()
		{
			return Output_iLayer;
		}
		
		public virtual void  SetOutput_iLayer(int output_iLayer)
		{
			Output_iLayer = output_iLayer;
		}
		
		public virtual int GetiResult()
		{
			return iResult;
		}
		
		public virtual void  SetiResult(int iResult)
		{
			this.iResult = iResult;
		}
	}
}
