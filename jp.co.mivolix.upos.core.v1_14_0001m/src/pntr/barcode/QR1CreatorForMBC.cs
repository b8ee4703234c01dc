using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;


namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <summary> QR1Creator class.
	/// </summary>
	public class QR1CreatorForMBC : Base2DCode, BaseCode
	{
		/// <summary> Form height</summary>
		protected int m_iHeight;

		/// <summary> Form width</summary>
		protected int m_iWidth;

		/// <summary> Max. form height</summary>
		protected int m_iMaxHeight;

		/// <summary> Max. form width</summary>
		protected int m_iMaxWidth;

		/// <summary> Quiet zone width for the left side</summary>
		protected int m_iLeftMargin;

		/// <summary> Quiet zone width for the right side</summary>
		protected int m_iRightMargin;

		/// <summary> Quiet zone width for the top </summary>
		protected int m_iTopMargin;

		/// <summary> Quiet zone width for the bottom</summary>
		protected int m_iBottomMargin;

		/// <summary> Module width</summary>
		protected int m_iModuleWidth;

		/// <summary> Model</summary>
		protected byte m_byQRModel = (byte) '1'; //$NON-NLS-1$

        /// <summary> Minimum module width </summary>
        protected int m_iMinModuleWidth = 1;

        /// <summary> Maximum module width </summary>
        protected int m_iMaxModuleWidth = 16;

        /// <summary>error correction level</summary>
        protected int m_iErrorCorrection;

		/// <summary> Constructor</summary>
		public QR1CreatorForMBC()
			: base()
		{
		}

		/// <summary>
		/// Returns top margin
		/// </summary>
		/// <returns>Top margin</returns>
		public  virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}

		/// <summary>
		/// Returns bottom margin
		/// </summary>
		/// <returns>Bottom margin</returns>
		public  virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		/// <summary>
		/// Returns left margin
		/// </summary>
		/// <returns>Left margin</returns>
		public  virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		/// <summary>
		/// Returns right margin
		/// </summary>
		/// <returns>Right margin</returns>
		public  virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// Gets the height
		/// </summary>
		/// <returns>Height</returns>
		public   virtual int GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>
		/// Sets the height
		/// </summary>
		/// <param name="iHeight">The height</param>
		public   virtual void  SetHeight(int iHeight)
		{
		}
		
		/// <summary>
		///Gets the width 
		/// </summary>
		/// <returns>Width</returns>
		public   virtual int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// Sets the width
		/// </summary>
		/// <param name="iWidth">Width</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">ILLEGAL_PARAM if the parameter is wrong.</exception>
		public   virtual void  SetWidth(int iWidth)
		{
			// Width must lie in 1..m_iMaxWidth, so SetMaxWidth has to run before SetWidth; with
			// the default max of 0 every width is rejected.
			if (iWidth < 1 || iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width"); //$NON-NLS-1$
			}
			m_iWidth = iWidth;
		}

        /// <summary>
		/// Sets max height
		/// </summary>
		/// <param name="iMaxHeight">Max height</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">ILLEGAL_PARAM if the parameter is wrong.</exception>
		public   virtual void  SetMaxHeight(int iMaxHeight)
		{
			// Zero is accepted as a maximum; only negative values are rejected.
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height"); //$NON-NLS-1$
			}
		}

        /// <summary>
        /// Max width setting
        /// </summary>
        /// <param name="iMaxWidth"> Maximum width</param>
        /// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">ILLEGAL_PARAM if the parameter is wrong.</exception>
        public   virtual void  SetMaxWidth(int iMaxWidth)
		{
			// Zero is accepted here too, but a max width of 0 leaves no value that SetWidth will
			// take.
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new IllegalParameterException(1004, "width"); //$NON-NLS-1$
			}
		}

        /// <summary>
        /// Sets minimum module size
        /// </summary>
        /// <param name="iSize">Minimum module size</param>
        public virtual void SetMinimumModuleSize(int iSize)
        {
            ;
        }

		/// <summary>
		/// Generates QR code command from bar code data
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <returns>ESC/POS command to make the QR code</returns>
		public  virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// Order matters: CheckSize sets m_iModuleWidth, CheckQuietZone derives the margins
			// from it, and GenerateCommand writes it into the command.
			byte[] abyCommand = new byte[0];
			
			// Check parameters
			CheckParameter(abyBarCodeData);
			
			// Calculate barcode width, height and Module size.
			CheckSize(abyBarCodeData);
			
			// Calculate margins
			CheckQuietZone(abyBarCodeData);
			
			// Create a command
			abyCommand = GenerateCommand(abyBarCodeData);
			
			return abyCommand;
		}

		/// <summary>
		/// Checks the parameter
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <exception cref="PrintBarCodeException">POSPRN_E_EXTENDED if too large or too small</exception>
		protected  virtual void  CheckParameter(byte[] abyBarCodeData)
		{
			int dataLength = abyBarCodeData.Length;
			
			// 7089 is the upper bound on data length; empty data is rejected as well, with the
			// same "too big" message.
			if (dataLength < 1 || dataLength > 7089)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form."); //$NON-NLS-1$
			}
		}

		/// <summary>
		/// Check the size 
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		protected  virtual void  CheckSize(byte[] abyBarCodeData)
		{
			BcodeInfStruct barcodeInfo = new BcodeInfStruct();
			EncodeBarcode encodeBarcode = new EncodeBarcode();
			
			//Information on the barcode to be created
			barcodeInfo.SetType(258);
			// The encoder is asked with a fixed 2-dot module only to learn the symbol's module
			// count; the module width actually used is chosen in the loop below.
			barcodeInfo.SetModuleWidth(2);
			barcodeInfo.SetModuleHeight(2);
			barcodeInfo.SetErrorLevel(m_iErrorCorrection);
			// m_byQRModel holds an ASCII digit, so subtracting '0' gives the numeric model, e.g.
			// '2' gives 2.
			barcodeInfo.SetModel(m_byQRModel - '0');
			barcodeInfo.SetInputVersion(0);
			barcodeInfo.SetMaxWidth(m_iMaxWidth);
			
			// If the size of barcode is too big, raise an exception
			if (encodeBarcode.CheckSize(barcodeInfo, abyBarCodeData) != 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form."); //$NON-NLS-1$
			}
			
			// Store values
			int iCodeWidth = barcodeInfo.GetWidth();
			m_iModuleWidth = barcodeInfo.GetModuleWidth();
			// Modules per side. Example: a 42-dot symbol at 2 dots per module gives 21 modules.
			int iModRow = iCodeWidth / m_iModuleWidth;
			barcodeInfo.GetHeight();
			// QR symbols are square, so the column count equals the row count.
			int iModCol = iModRow;
			
			m_iModuleWidth = m_iMinModuleWidth;
			
			// Adjust the size of the module
			while (m_iModuleWidth <= m_iMaxModuleWidth)
			{
			    if (m_iWidth < (iModCol * m_iModuleWidth))
				{
					if (m_iModuleWidth == 1)
					{
						break;
					}
					m_iModuleWidth--;
                    break;
				}
				m_iModuleWidth++;
			}
			
			// If every width up to the maximum fits, the loop exits at max+1, so the value is
			// pulled back to the maximum.
			if (m_iModuleWidth > m_iMaxModuleWidth)
			{
				m_iModuleWidth = m_iMaxModuleWidth;
			}
			
			// Width and height are overwritten with the real printed size of the square symbol,
			// which can be smaller than the width that was requested.
			m_iWidth = iModCol * m_iModuleWidth;
			m_iHeight = iModCol * m_iModuleWidth;
		}

		/// <summary>
		/// Returns the number of modules
		/// </summary>
		/// <param name="iVersion">Version</param>
		/// <returns>The number of modules</returns>
		/// <exception cref="PrintBarCodeException">POSPRN_E_EXTENDED</exception>
		protected  virtual int GetNumModules(int iVersion)
		{
			if (iVersion < 1 || iVersion > 40)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form."); //$NON-NLS-1$
			}
			// A version v symbol has 17 + 4v modules per side, e.g. 21 for version 1 and 177 for
			// version 40.
			return 21 - 4 + iVersion * 4;
		}
		
		/// <summary>
		/// Calculate required quiet zone
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		protected  virtual void  CheckQuietZone(byte[] abyBarCodeData)
		{
			// The quiet zone is four modules wide on every side, e.g. 16 dots at a 4-dot module.
			m_iLeftMargin = m_iModuleWidth * 4;
			m_iRightMargin = m_iModuleWidth * 4;
			m_iTopMargin = m_iModuleWidth * 4;
			m_iBottomMargin = m_iModuleWidth * 4;
		}
		
		/// <summary>
		/// Create a QR code command 
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data</param>
		/// <returns>The QR code creation command</returns>
		protected  virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			// Create the QR code command
			byte[] abyCommand = new byte[0];
			int iDataLength = abyBarCodeData.Length;
			// The store-data length is little-endian and counts the data plus the three bytes '1',
			// 'P', 0x30. Example: 300 data bytes gives 303, sent as 47 and 1.
			int iSetDataLength1 = (iDataLength + 3) % 256;
			int iSetDataLength2 = (iDataLength + 3) / 256;
			// Order of the sub-commands: select model, module size, error level, store data, then
			// print; the data bytes follow the store header directly.
			byte[] abyCreateModel = new byte[]{0x1d, 0x28, 0x6b, 0x04, 0x00, 0x31, 0x41, m_byQRModel, 0x00};
			byte[] abyCreateModule = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x43, (byte) m_iModuleWidth};
			// The level is sent as an ASCII digit, so m_iErrorCorrection is added to 0x30.
			byte[] abyCreateLevel = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x45, (byte) (m_iErrorCorrection + 0x30) };
			byte[] abySetData = new byte[]{0x1d, 0x28, 0x6b, (byte) iSetDataLength1, (byte) iSetDataLength2, (byte) '1', (byte) 'P', 0x30 };
			byte[] abyCreateCode = new byte[]{0x1d, 0x28, 0x6b, 0x03, 0x00, 0x31, 0x51, 0x30};
			
			abyCommand = Append(abyCommand, abyCreateModel);
			abyCommand = Append(abyCommand, abyCreateModule);
			abyCommand = Append(abyCommand, abyCreateLevel);
			abyCommand = Append(abyCommand, abySetData);
			abyCommand = Append(abyCommand, abyBarCodeData);
			abyCommand = Append(abyCommand, abyCreateCode);
			
			return abyCommand;
		}

		/// <summary>
		/// Combines two byte arrays
		/// </summary>
		/// <param name="aby1">byte array 1</param>
		/// <param name="aby2">byte array 2</param>
		/// <returns>An array combining both</returns>
		protected  virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iNum1 = aby1.Length;
			int iNum2 = aby2.Length;
			byte[] abyRet = new byte[iNum1 + iNum2];
			
			System.Array.Copy(aby1, 0, abyRet, 0, iNum1);
			System.Array.Copy(aby2, 0, abyRet, iNum1, iNum2);
			return abyRet;
		}

		/// <summary>This method is implemented to satisfy the instructions given by the Base2DCode class.
		/// 
		/// </summary>
		/// <param name="iaOptionalInfo">ESC/POS printer command</param>
		/// <remarks> Some optional information may be necessary for making a two-dimensional barcode command.
		/// Taking PDF-417 for example, the columns or rows may be necessary. You can set required optional information to the "iaOptionalInfo" parameter 
		/// from an inheritance class of BarCodeOptionalInfo. You can call this method to pass the optional information 
		/// on to the Barcode creation class when it creates barcode command.
		/// </remarks>
		public  virtual void  SetOptionalInfo(System.Object iaOptionalInfo)
		{
			// Any other object type is ignored and leaves the error correction level as it was.
			if (!(iaOptionalInfo is QRCodeOptionalInfo))
			{
				return ;
			}
			m_iErrorCorrection = ((QRCodeOptionalInfo) iaOptionalInfo).GetErrorCorrection();
		}

		///<summary>
		///Sets print DPI(X direction)
		///</summary>
		///<param name="iPrintDPI"> 
		/// Print DPI
		///</param>
		public  virtual void  SetPrintDpiX(int iPrintDPI)
		{
			;
		}

		///<summary>
		///Sets print DPI(Y direction)
		///</summary>
		///<param name="iPrintDPI"> 
		/// Print DPI
		///</param>
		public  virtual void  SetPrintDpiY(int iPrintDPI)
		{
				;
		}

		///<summary>
		///Sets print area width
		///</summary>
		///<param name="iPrintDPI"> 
		/// Print DPI
		///</param>
		public  virtual void  SetPrintAreaX(int iPrintDPI)
		{
				;
		}

		///<summary>
		///Sets print area height
		///</summary>
		///<param name="iPrintDPI"> 
		/// Print DPI
		///</param>
		public  virtual void  SetPrintAreaY(int iPrintDPI)
		{
				;
		}

		///<summary>
		/// Sets the HRI character size (X direction)
		///</summary>
		///<param name="iPrintDPI"> 
		/// This little point (the readable character of bar code) height of the print DPI
		///</param>
		public  virtual void  SetHRIFontSizeX(int iPrintDPI)
		{
				;
		}

		///<summary>
		///Sets the HRI character size (Y direction)
		///</summary>
		///<param name="iPrintDPI"> 
		/// This little point (the readable character of bar code) height of the print DPI
		///</param>
		public  virtual void  SetHRIFontSizeY(int iPrintDPI)
		{
				;
		}
		
		///<summary>
		/// Type of bar code to make
		///</summary>
		///<param name="iSymbologyType"> The bar code type to be made. 
		///</param>
		/// <remarks> There may be Bar code in multiple types in the same, basic bar code.  This type of such Bar code in case of setting 
		/// to specify the bar code to generate. 
		///</remarks>
		public  virtual void  SetSymbologyType(int iSymbologyType)
		{
			;
		}

		/// <summary>
		/// Gets HRITextString printing character size on X axis.
		/// </summary>
		/// <returns>HRITextString printing character size on X axis.</returns>
		/// <remarks> Unless the CreateBarcodeCommand method is not called, the value cannot be obtained.
		/// </remarks>
		public  virtual int GetHRIFontSizeX()
		{
			return 0;
		}
		
		/// <summary>
		/// Gets HRITextString printing character size on Y axis.
		/// </summary>
		/// <returns>HRITextString printing character size on Y axis.</returns>
		/// <remarks> Unless the CreateBarcodeCommand method is not called, the value cannot be obtained.
		/// </remarks>
		public  virtual int GetHRIFontSizeY()
		{
            return 0;
		}

		/// <summary>
		/// Returns the print position of the human readable interpretation after the bar code print position is moved. 
		/// </summary>
		/// <returns>Set Print position of the human readable interpretation (EBARCODE_HRI_*) </returns>
		/// <remarks> This method returns the error value in case the CreateBarcodeCommand method is not called or such 
		/// </remarks>
		public  virtual int GetText()
		{
                return 0;
		}

		/// <summary>
		/// Returns the upper ruled line bar code to print. 
		/// </summary>
		/// <returns>When there's any ruled line Width, returns the ruled line Width. Otherwise 0 </returns>
		/// <remarks> This method returns the error value in case the CreateBarcodeCommand method is not called.
		/// </remarks>
		public  virtual int GetAboveLine()
		{
            return 0;
		}

		/// <summary>
		/// Returns the bar code to print after the lower rule line is placed on top. 
		/// </summary>
		/// <returns>When there's any ruled line Width, returns the ruled line Width. Otherwise, (height + 0) </returns>
		/// <remarks> This method returns the error value in case the CreateBarcodeCommand method is not called or the Ruled Line is not set.
		/// </remarks>
		public  virtual int GetBelowLine()
		{
            // With no ruled lines, the lower line position is the symbol height.
            return GetHeight();
		}

		///<summary> 
		///Sets the print position of the human readable interpretation after the bar code print position is moved. 
		///</summary>
		///<param name="iText"> 
		/// This is the print position of the readable interpretation when you will lead the bar code print position to go. <BR>
		/// HriConst.HRI_BELOW:<BR>
		/// Prints HRITextString (EncodeBarcodeConst.EBARCODE_HRI_BELOW) lower than the bar code. <BR>
		/// HriConst.HRI_NOTHING:<BR>
		/// Does not Prints HRITextString (EncodeBarcodeConst.EBARCODE_HRI_NOTHING). 
		///</param>
		public  virtual void  SetText(int iText)
        {
            ;
		}


    }
}
