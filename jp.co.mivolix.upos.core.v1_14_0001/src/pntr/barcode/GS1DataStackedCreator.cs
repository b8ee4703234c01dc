using System;
using System.Text;
using jp.co.mivolix.uposcommon;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using GS1DataCodeInfo = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.NativeCodeInfo;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	//----------------------------------------------------------------------------
	/// <summary>
	/// GS1 DataBar stacked, GS1 DataBar stacked omnidirectional and GS1 DataBar expanded stacked barcode
	/// </summary>
	//----------------------------------------------------------------------------
	public class GS1DataStackedCreator : Base2DCode, BaseCode
	{
		// Bottom margin
		protected internal int m_iBottomMargin;

		// Top margin
		protected internal int m_iTopMargin;

		// Barcode height
		protected internal int m_iHeight;

		// Barcode width
		protected internal int m_iWidth;

		// Left margin
		protected internal int m_iLeftMargin;

		// Right margin
		protected internal int m_iRightMargin;

		// Maximum height
		protected internal int m_iMaxHeight;

		// Maximum width
		protected internal int m_iMaxWidth;

		// Module width
		protected internal int m_iModuleWidth;

		// Module size
		protected internal int m_iModuleSize;

		// Horizontal printing dpi
		protected internal int m_iPrintDpiX;

		// Vertical printing dpi
		protected internal int m_iPrintDpiY;

		// Horizontal print area
		protected internal int m_iPrintAreaX;

		// Vertical print area
		protected internal int m_iPrintAreaY;

		// Horizontal HRI font size
		protected internal int m_iHRIFontSizeX;

		// Vertical HRI font size
		protected internal int m_iHRIFontSizeY;

		/// <summary>
		/// symbology type (GS1 DataBar stacked, GS1 DataBar stacked omnidirectional,
		/// GS1 DataBar expanded stacked)
		/// </summary>
		protected internal int m_iSymbologyType = 133;

		//----------------------------------------------------------------------------
		/// <summary>
		/// I receive bottom margin.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I receive top margin.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I generate and I return bar-code command.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// Starts empty so an unexpected path still returns a zero-length command rather than
			// null.
			byte[] abyRet = new byte[0];

			// Check parameter.
			if (abyBarCodeData == null)
			{
				throw new IllegalParameterException(1004, "data");
			}

			// 133/509 and 134/510 share a generator, so each pair of values prints the same
			// symbology; 508 is the only value routed to the 13-digit check without the
			// leading-digit rule.
			switch (m_iSymbologyType)
			{
				case 508:
					abyRet = CreateBarCodeCommand_GS1(abyBarCodeData);
					break;

				// This is also the default symbology, because the field starts at 133.
				case 133:
				case 509:
					abyRet = CreateBarCodeCommand_GS1_S_O(abyBarCodeData);
					break;

				case 134:
				case 510:
					abyRet = CreateBarCodeCommand_GS1_E_S(abyBarCodeData);
					break;

				default:
					throw new IllegalParameterException(1004, "symbology");
			}
			return abyRet;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I receive bar-code height.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I receive left margin.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I receive right margin.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I receive bar-code width.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set height to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetHeight(int height)
		{
			if ((0 <= height) && (height <= m_iMaxHeight))
			{
				m_iHeight = height;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set maximum height to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetMaxHeight(int maxHeight)
		{
			if (maxHeight >= 0)
			{
				m_iMaxHeight = maxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set maximum width to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetMaxWidth(int maxWidth)
		{
			if (maxWidth >= 0)
			{
				m_iMaxWidth = maxWidth;
			}
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set miniumu module size to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetMinimumModuleSize(int size)
		{
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set width to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetWidth(int width)
		{
			if ((0 <= width) && (width <= m_iMaxWidth))
			{
				m_iWidth = width;
			}
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set Dpi horizontal printing to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetPrintDpiX(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiX = iPrintDpi;
			}
			else
			{
				throw new IllegalParameterException(1004, "PrintDpiX");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set Dpi vertical printing to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetPrintDpiY(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiY = iPrintDpi;
			}
			else
			{
				throw new IllegalParameterException(1004, "PrintDpiY");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set the size of horizontal print area to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetPrintAreaX(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				m_iPrintAreaX = iPrintArea;
			}
			else
			{
				throw new IllegalParameterException(1004, "PrintAreaX");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set the size of vertical print area to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetPrintAreaY(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				m_iPrintAreaY = iPrintArea;
			}
			else
			{
				throw new IllegalParameterException(1004, "PrintAreaY");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set the size of horizontal HRI font to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetHRIFontSizeX(int iFontSize)
		{
			if (iFontSize >= 0)
			{
				m_iHRIFontSizeX = iFontSize;
			}
			else
			{
				throw new IllegalParameterException(1004, "HRIFontSizeX");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set the size of vertical HRI font to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetHRIFontSizeY(int iFontSize)
		{
			if (iFontSize >= 0)
			{
				m_iHRIFontSizeY = iFontSize;
			}
			else
			{
				throw new IllegalParameterException(1004, "HRIFontSizeY");
			}
		}

	    //----------------------------------------------------------------------------
		/// <summary>
		/// I set symbology type to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetSymbologyType(int iSymbologyType)
		{
			if ((iSymbologyType == 133) ||
				(iSymbologyType == 134) ||
				(iSymbologyType == 508) ||
				(iSymbologyType == 509) ||
				(iSymbologyType == 510))
			{
				// It's normally	
				m_iSymbologyType = iSymbologyType;
			}
			else
			{
				// Abnormal
				throw new IllegalParameterException(1004, "symbology");
			}
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I set optional information to property.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
			//nothing
			return;
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// BaseCode members of core v1_14_0001T1 (as its GS1DataStackedCreator answers them):
		/// the HRI sizes set above; no text position; the symbol spans the whole height.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual int GetHRIFontSizeX()
		{
			return m_iHRIFontSizeX;
		}

		public virtual int GetHRIFontSizeY()
		{
			return m_iHRIFontSizeY;
		}

		public virtual int GetText()
		{
			return 0;
		}

		public virtual void SetText(int iText)
		{
			//nothing
			return;
		}

		public virtual int GetAboveLine()
		{
			return 0;
		}

		public virtual int GetBelowLine()
		{
			return GetHeight();
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I generate and I return bar-code command for GS1 DataBar stacked.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
		{
			// GS1 DataBar stacked symbology
			byte byBarcodeType = 0x48;

			// Check parameter.
			CheckParameter(abyBarCodeData);

			// Check  size.
			CheckSize(abyBarCodeData);

			// Check  quiet zone size.
			CheckQuietZone(abyBarCodeData);

			// Generate ESC/POS barcode command.
			return GenerateCommand(abyBarCodeData, byBarcodeType);
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I generate and I return bar-code command for GS1 DataBar stacked omnidirectional.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual byte[] CreateBarCodeCommand_GS1_S_O(byte[] abyBarCodeData)
		{
			// GS1 DataBar stacked omnidirectional symbology
			byte byBarcodeType = 0x49;

			// Check parameter.
			CheckParameter_S(abyBarCodeData);

			// Check  size.
			CheckSize(abyBarCodeData);

			// Check  quiet zone size.
			CheckQuietZone(abyBarCodeData);

			// Generate ESC/POS barcode command.
			return GenerateCommand(abyBarCodeData, 	byBarcodeType);		
		}

		//----------------------------------------------------------------------------
		/// <summary>
		/// I generate and I return bar-code command for GS1 DataBar expanded stacked.
		/// </summary>
		//----------------------------------------------------------------------------
		public virtual byte[] CreateBarCodeCommand_GS1_E_S(byte[] abyBarCodeData)
		{
			// GS1 DataBar expanded stacked symbology
			byte byBarcodeType = 0x4C;

			// Check parameter.
			CheckParameter_E_S(abyBarCodeData);

			// Check  size.
			CheckSize(abyBarCodeData);

			// Check  quiet zone size.
			CheckQuietZone(abyBarCodeData);

			// Generate ESC/POS barcode command.
			return GenerateCommand(abyBarCodeData, byBarcodeType);		
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// I check correctness by the kind of the specified bar-code .
		/// </summary>
		//-----------------------------------------------------------------------------
		protected internal virtual void CheckParameter(byte[] abyBarCodeData)
		{
			// The data must be exactly 13 ASCII digits; a 12- or 14-byte input is rejected before
			// any size calculation runs.
			int iLen = abyBarCodeData.Length;

			// Check character count.
			if (iLen != 13)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

			for (int iCount = 0; iCount < iLen; iCount++)
			{
				// Check value
				if ((abyBarCodeData[iCount] < 0x30) || (abyBarCodeData[iCount] > 0x39))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}

			return;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// I check correctness by the kind of the specified bar-code.
		/// </summary>
		//-----------------------------------------------------------------------------
		protected internal virtual void CheckParameter_S(byte[] abyBarCodeData)
		{
			int iLen = abyBarCodeData.Length;

			// Check character count.
			if (iLen != 13)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

			// The beginning should be "0" or "1".
			if ((abyBarCodeData[0] != 0x30) &&
				(abyBarCodeData[0] != 0x31))
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

			// Index 0 was already limited to '0' or '1' above, so the digit loop starts at 1.
			for (int iCount = 1; iCount < iLen; iCount++)
			{
				// 0x30 ~ 0x39
				if ((abyBarCodeData[iCount] < 0x30) ||
			        (abyBarCodeData[iCount] > 0x39))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}

			return;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// I check correctness by the kind of the specified bar-code.
		/// </summary>
		//-----------------------------------------------------------------------------
		protected internal virtual void CheckParameter_E_S(byte[] abyBarCodeData)
		{
			int iLen = abyBarCodeData.Length;

			// Minimum 2 characters, maximum 255 characters
			if ((iLen < 2) || (iLen > 255))
			{
				// Abnormal
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

			// iTmp is where free-text checking starts: 2 after a bare two-digit prefix, 3 after
			// "(" plus two digits. For example "(01" gives 3 and "01" gives 2.
			int iTmp = 0;
			// With a length of exactly 2 and a leading '(', reading index 2 goes past the end of
			// the array, so a two-byte input must not start with '('.
			if (abyBarCodeData[0] != 0x28)
			{
				// If it does not start with '(', 2 digits

				// Check '0' ~ '9'
				if ((abyBarCodeData[0] < 0x30) || (abyBarCodeData[0] > 0x39))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}

				if ((abyBarCodeData[1] < 0x30) || (abyBarCodeData[1] > 0x39))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}

				iTmp = 2;
			}
			else
			{
				// If it starts with '(', 2 digits follow
				if ((abyBarCodeData[1] < 0x30) || (abyBarCodeData[1] > 0x39))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				if ((abyBarCodeData[2] < 0x30) || (abyBarCodeData[2] > 0x39))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}

				iTmp = 3;
			}

			// Each allowed range ends with continue. Any byte not matched falls through to the '{'
			// rule, which accepts only '{' followed by '1', '(' or ')'.
			for (int iCount = iTmp; iCount < iLen; iCount++)
			{
				// ' ' ~ '"'
				if ((abyBarCodeData[iCount] >= 0x20) && (abyBarCodeData[iCount] <= 0x22))
				{
					continue;
				}

				// '%' ~ '?'
				if ((abyBarCodeData[iCount] >= 0x25) && (abyBarCodeData[iCount] <= 0x3F))
				{
					continue;
				}

				// 'A' ~ 'Z'
				if ((abyBarCodeData[iCount] >= 0x41) && (abyBarCodeData[iCount] <= 0x5A))
				{
					continue;
				}

				// '_'
				if (abyBarCodeData[iCount] == 0x5F)
				{
					continue;
				}

				// 'a' ~ 'z'
				if ((abyBarCodeData[iCount] >= 0x61) && (abyBarCodeData[iCount] <= 0x7A))
				{
					continue;
				}

				// '{'
				if ((iCount + 1) < iLen)
				{
					// Next is '1' or '(' or ')'
					if ((abyBarCodeData[iCount] == 0x7B) && (abyBarCodeData[iCount + 1] == 0x31))
					{
						// Normal
						continue;
					}
					else if ((abyBarCodeData[iCount] == 0x7B) && (abyBarCodeData[iCount + 1] == 0x28))
					{
						// Normal
						continue;
					}
					else if ((abyBarCodeData[iCount] == 0x7B) && (abyBarCodeData[iCount + 1] == 0x29))
					{
						// Normal
						continue;
					}
					else
					{
						// Abnormal.
						throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
				}
				else
				{
					// Abnormal.
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// Set to 0 all the quiet zone.
		/// </summary>
		//-----------------------------------------------------------------------------
		protected internal virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Left and right.
			m_iLeftMargin = 0;
			m_iRightMargin = 0;

			// Up and down.
			m_iTopMargin = 0;
			m_iBottomMargin = 0;
		}

		//-----------------------------------------------------------------------------
		/// <summary>
		/// I check size by the kind of specified bar-code .
		/// </summary>
		//-----------------------------------------------------------------------------
		protected internal virtual void CheckSize(byte[] abyBarCodeData)
		{
            // Size fitting must run before GenerateCommand, because it overwrites m_iWidth and
            // m_iModuleWidth, and both go into the command bytes.
            GS1InputStruct tmpIn = new GS1InputStruct();
            BarcodeOutputStruct tmpOut = new BarcodeOutputStruct();
            
            // Enter the necessary information.
            tmpIn.iBarcodeType = m_iSymbologyType;
            // The bytes are already limited to printable ASCII by the parameter checks, so UTF-8
            // decoding yields one char per byte and iBarcodeDataSize matches the string length.
            tmpIn.pBarcodeData = System.Text.Encoding.UTF8.GetString(abyBarCodeData);
            tmpIn.iBarcodeDataSize = abyBarCodeData.Length;
            tmpIn.iBarcodeSizeX = m_iWidth;
            tmpIn.iBarcodeSizeY = m_iHeight;
            tmpIn.iResolutionX = m_iPrintDpiX;
            tmpIn.iResolutionY = m_iPrintDpiY;
            tmpIn.iPrintAreaX = m_iPrintAreaX;
            tmpIn.iPrintAreaY = m_iPrintAreaY;
            tmpIn.iHRIFontSizeX = m_iHRIFontSizeX;
            tmpIn.iHRIFontSizeY = m_iHRIFontSizeY;

            // Error check and size calculation
            if (GS1DataCodeInfo.EncodeGS1Barcode(tmpIn, tmpOut) != 0)
            {
                // A non-zero result is always reported as too big for the form, whatever the
                // cause.
                throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
            }

            // Set the module size.
            m_iModuleWidth = tmpOut.iBarcodeModuleSize;

            // Overwrite barcode height and width with the calculated size.
            m_iWidth = tmpOut.iBarcodeSizeX;
            // The returned height includes the HRI text, so it is taken out to leave the bar
            // height. For example, 100 with an HRI height of 24 leaves 76, then 74 after the 2-dot
            // gap below.
            m_iHeight = tmpOut.iBarcodeSizeY - m_iHRIFontSizeY;

            if (m_iHRIFontSizeY > 0)
            {
                // The 2 dots are taken off only when HRI text is printed.
                m_iHeight -= 2;
            }
        }

		//-----------------------------------------------------------------------------
		/// <summary>
		/// I generate and I return bar-code command by the kind of specified bar-code .
		/// </summary>
		//-----------------------------------------------------------------------------
		protected internal virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bSimbol)
		{
			// Every part is added with Append, which copies the whole array each time; the order
			// module size, width (expanded only), store, print is the byte order sent to the
			// printer.
			byte[] abyBarCodeCommand = new byte[0];
			int iBarCodeDataLen = abyBarCodeData.Length;

            // Data length of the store command
            int iLen = (iBarCodeDataLen + 4) % 256;
            // Low byte then high byte of data length + 4; the 4 counts the bytes after the length
            // field up to the data. For example, 300 data bytes give 304, which is 48 and 1.
            int iLenDigit = (iBarCodeDataLen + 4) / 256;

            int iWidth = m_iWidth;
            int iWidthDigit = iWidth % 256;
            // The width is split the same way into low and high bytes. For example, 600 gives 88
            // and 2.
            int iWidthDigit2 = iWidth / 256;

            // ESC/POS command prefix
            byte[] abyModuleSize = { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x33, 0x43, (byte)m_iModuleWidth };
            byte[] abySize = { 0x1D, 0x28, 0x6B, 0x04, 0x00, 0x33, 0x47, (byte)iWidthDigit, (byte)iWidthDigit2 };
            byte[] abyPrefixCommand = { 0x1D, 0x28, 0x6B, (byte)iLen, (byte)iLenDigit, 0x33, 0x50, 0x30, bSimbol };

            // ESC/POS command postfix
            byte[] abyPostfixCommand = { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x33, 0x51, 0x30 };

			abyBarCodeCommand = Append(abyBarCodeCommand, abyModuleSize);

			// Add size setting if symbology is GS1 DataBar expanded stacked.
			if (bSimbol == 0x4C)
			{
				// Only symbology byte 0x4C gets the width setting; the other stacked types use the
				// module size alone.
				abyBarCodeCommand = Append(abyBarCodeCommand, abySize);
			}

			abyBarCodeCommand = Append(abyBarCodeCommand, abyPrefixCommand);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodeData);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyPostfixCommand);

			return abyBarCodeCommand;
		}

        //----------------------------------------------------------------------------
        /// <summary>
        /// I confine in aby2 in the back for aby1.
        /// </summary>
        //----------------------------------------------------------------------------
        protected internal virtual byte[] Append(byte[] aby1, byte[] aby2)
        {
            // Both arguments must be non-null; the result is a new array holding aby1 followed by
            // aby2.
            int iLen1 = aby1.Length;
            int iLen2 = aby2.Length;

            byte[] abyRet = new byte[iLen1 + iLen2];

            Array.Copy(aby1, 0, abyRet, 0, iLen1);
            Array.Copy(aby2, 0, abyRet, iLen1, iLen2);

            return abyRet;
            
        }
    }
}
