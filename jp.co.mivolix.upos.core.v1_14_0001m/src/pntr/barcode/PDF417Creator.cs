using System;

using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon.barcode;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	/// <written>2009-05-08</written>
	/// <summary>PDF417-Code information management class.
	///
	///          This class is instructed to hold and change the information of the PDF417-Code. 
	///		</summary>
	/// <seealso cref="Base2DCode">
	///</seealso>
	public class PDF417Creator:Base2DCode, BaseCode
	{
		/// <summary>Maximum number of columns.</summary>
		protected const int PTR_PDF_MAX_COLUMNS = 30;
		
		/// <summary>Maximum number of rows.</summary>
		protected const int PTR_PDF_MAX_ROWS = 90;
		
		/// <summary>The number of modules occupied by Start and Stop characters.</summary>
		protected const int PTR_PDF_NUM_MODULES = 17;

		/// <summary>Height of symbol</summary>
		protected int m_iHeight;
		
		/// <summary>Width of symbol</summary>
		protected int m_iWidth;
		
		/// <summary>Maximum height of symbol</summary>
		protected int m_iMaxHeight;
		
		/// <summary>Maximum width of symbol</summary>
		protected int m_iMaxWidth;

		/// <summary>Leftside margin to align symbol in band (Default value:0)</summary>
		protected int m_iLeftMargin;
		
		/// <summary>Rightside margin to align symbol in band (Default value:0)</summary>
		protected int m_iRightMargin;
		
		/// <summary>Upperside margin to align symbol in band (Default value:0)</summary>
		protected int m_iTopMargin;
		
		/// <summary>Underneath margin to align symbol in band (Default value:0)</summary>
		protected int m_iBottomMargin;
		
		/// <summary>Number of columns</summary>
		protected int m_iColumns = 0;
		
		/// <summary>Number of rows</summary>
		protected int m_iRows = 0;
		
		/// <summary>Width of module</summary>
		protected int m_iModuleWidth;
		
		/// <summary>Height of module</summary>
		protected int m_iModuleHeight;

		/// <summary>Constructor of this class</summary>
		public PDF417Creator()
		{
			return ;
		}

		/// <summary>retrieves the upperside margin to the symbol</summary>
		/// <returns>margin in dots</returns>
		public virtual int GetTopMargin()
		{
			
			return m_iTopMargin;
			
		}

		/// <summary>retrieves the underneath margin to the symbol</summary>
		/// <returns>margin in dots</returns>
		public virtual int GetBottomMargin()
		{
			
			return m_iBottomMargin;
			
		}

		/// <summary>retrieves the height of the symbol</summary>
		/// <returns>set value representing height in dots</returns>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>Set the value corresponding to the height of the symbol.</summary>
		/// <param name="iHeight">Height of symbol</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetHeight(int iHeight)
		{
			
			return ;
		}
		
		/// <summary>retrieves the width of the symbol</summary>
		/// <returns>set value representing width in dots</returns>
		public virtual int GetWidth()
		{
			
			return m_iWidth;
		}
		
		/// <summary>Set the value corresponding to the width of the symbol.</summary>
		/// <param name="iWidth">Width of symbol</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetWidth(int iWidth)
		{
			
			if (iWidth < 0 || iWidth > m_iMaxWidth)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
			
		}

		/// <summary>Set the value corresponding to the maximum height of the symbol.</summary>
		/// <param name="iMaxHeight">Maximum height of symbol</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
				return ;
			}
			throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			
		}
		
		/// <summary>Set the value corresponding to the maximum width of the symbol.</summary>
		/// <param name="iMaxWidth">Maximum width of symbol</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetMaxWidth(int iMaxWidth)
		{
			
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
				return ;
			}
			throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			
		}
		
		/// <summary>retrieves the leftside margin to the symbol</summary>
		/// <returns>margin in dots</returns>
		public virtual int GetLeftMargin()
		{
			
			return m_iLeftMargin;
			
		}
		
		/// <summary>retrieves the rightside margin to the symbol</summary>
		/// <returns>margin in dots</returns>
		public virtual int GetRightMargin()
		{
			
			return m_iRightMargin;
			
		}

		/// <summary>Set the recommended minimum value for Module size.</summary>
		/// <param name="iSize">Recommended minimum module size</param>
		/// <exception cref="IllegalParameterException">
		///	 Set the invalid value.</exception>
		public virtual void  SetMinimumModuleSize(int iSize)
		{
			
			return ;
		}
		
		/// <summary>Generate ESC/POS command to print PDF417-Code.</summary>
		/// <param name="abyBarCodeData">Character string that will be printed as the PDF417-Code.</param>
		/// <returns>ESC/POS command generated from character string.</returns>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// The command is built in four fixed steps: data length check, then symbol fitting,
			// then quiet zone, then byte generation. CheckSize sets the module width and column
			// count that the later steps read, so the order must not change.
			byte[] abyCommand = new byte[0];

			CheckParameter(abyBarCodeData);
			
			CheckSize(abyBarCodeData);
			
			CheckQuietZone(abyBarCodeData);
			
			abyCommand = GenerateCommand(abyBarCodeData);
			
			return abyCommand;
		}
		
		/// <summary>Inspect the validity of barcode data.</summary>
		/// <param name="abyBarCodeData">Character string that will be printed as the PDF417-Code.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Invalid parameter is set. </exception>
		protected virtual void  CheckParameter(byte[] abyBarCodeData)
		{
			// A null array throws NullReferenceException here rather than PrintBarCodeException.
			// The upper bound 65532 keeps the stored length plus 3 within the two-byte length
			// field (65532 + 3 = 65535).
			int iCount = abyBarCodeData.Length;
			if (iCount < 1 || iCount > 65532)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
		}
		
		/// <summary>Verifies the size of the barcode.</summary>
		/// <param name="abyBarCodeData">Character string that will be printed as the PDF417-Code.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Code, length of the message, or the size of the PDF417-Code is invalid.
		///          </exception>
		protected virtual void  CheckSize(byte[] abyBarCodeData)
		{
			bool bFind = false;
			int iColumns = 0;
			int iWidthOnePixel = 0;
			int iCodeWordCount;

			// Module width and height are fixed at 3 dots on every call, so any earlier module
			// size is overwritten and never used.
			m_iModuleWidth = 3;
			m_iModuleHeight = 3;

			// Calculate the width that fits.
			for (iColumns = 1; iColumns <= PTR_PDF_MAX_COLUMNS; iColumns++)
			{
				// Symbol width is the fixed overhead of 34 + 35 = 69 modules plus 17 modules per
				// data column, times the module width. For example, 2 columns give (69 + 34) * 3 =
				// 309 dots.
				iWidthOnePixel = (34 + iColumns * PTR_PDF_NUM_MODULES + 35) * m_iModuleWidth;
				// Check if the set maximum width is complied with.
				if (iWidthOnePixel > m_iMaxWidth)
				{
					// The first column count that exceeds the maximum width is undone, leaving the
					// widest symbol that fits. If even one column exceeds it, iColumns drops to 0
					// and the check below rejects it.
					bFind = true;
					iWidthOnePixel -= PTR_PDF_NUM_MODULES * m_iModuleWidth;
					iColumns--;
					break;
				}
				if (iWidthOnePixel > m_iWidth)
				{
					// When one column is already wider than the requested width, it is kept rather
					// than reduced to zero, so the symbol may come out wider than m_iWidth but
					// still within m_iMaxWidth.
					bFind = true;
					if (iColumns == 1)
					{
						break;
					}
					iWidthOnePixel -= PTR_PDF_NUM_MODULES * m_iModuleWidth;
					iColumns--;
					break;
				}
			}
			// Bar Code size is big.
			if (!bFind)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// Bar Code could not draw.
			if (iColumns <= 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			iCodeWordCount = (new PDF417CodeInfo()).GetCodeWordCount(abyBarCodeData, iColumns);
			// This is a ceiling division of code words by columns. For example, 31 code words in 3
			// columns give 10 remainder 1, so 11 rows.
			m_iRows = iCodeWordCount / iColumns;
			if ((iCodeWordCount % iColumns) != 0)
			{
				m_iRows++;
			}
			// Check the number of rows.
			if (m_iRows > PTR_PDF_MAX_ROWS)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// Check the maximum height.
			if ((m_iRows * m_iModuleWidth * m_iModuleHeight) > m_iMaxHeight)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			// The fitted width and height replace the values the caller requested, so GetWidth and
			// GetHeight report the symbol as it will be printed.
			m_iWidth = iWidthOnePixel;
			m_iHeight = m_iModuleWidth * m_iModuleHeight * m_iRows;
			
			m_iColumns = iColumns;
		}
		
		/// <summary>Inspect if the quiet area can be created around barcode within the indicated cell size</summary>
		/// <param name="abyBarCodeData">Character string that will be printed as the PDF417-Code.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Barcode cannot be printed in the size specified by the driver.</exception>
		protected virtual void  CheckQuietZone(byte[] abyBarCodeData)
		{
			// Every side gets a margin of two module widths, which is 6 dots with the fixed module
			// width of 3. CheckSize must have run first, or the margin would be based on a stale
			// module width.
			m_iLeftMargin = m_iModuleWidth * 2;
			m_iRightMargin = m_iModuleWidth * 2;
			m_iTopMargin = m_iModuleWidth * 2;
			m_iBottomMargin = m_iModuleWidth * 2;
		}
		
		
		/// <summary>generate ESC/POS command that prints the PDF417 from the character string.</summary>
		/// <param name="abyBarCodeData">Character string that will be printed as the PDF417-Code.</param>
		/// <returns>ESC/POS command generated from character string.</returns>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] byCommand = new byte[0];
			byte[] bySize;
			byte[] byInitialSetting;
			byte[] byStoreData;
			byte[] byPrint;
			byte[] byCommandSize;
			sbyte[] pl;
			int iSize = abyBarCodeData.Length;

			// CommandSize.
			pl = new sbyte[2];
			//----------------------------------------------------------------------------
			// convert from int to byte[] 
			pl[0] = (sbyte)((iSize + 3) % 256);
			pl[1] = (sbyte)((iSize + 3) / 256);
			byCommandSize = new byte[2];
			byCommandSize[0] = (byte)pl[0]; 
			byCommandSize[1] = (byte)pl[1]; 
			//----------------------------------------------------------------------------
			
			// Set width.
			bySize = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x43, (byte) m_iModuleWidth };
			
			// Set PDF417 column value.
			byInitialSetting = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x41, (byte) m_iColumns };

			// Error correction level.
			byInitialSetting = Append(byInitialSetting, new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x30, 0x45, 0x31, 0x01 });

			// Store data.
			byStoreData = new byte[] { 0x1d, 0x28, 0x6b, byCommandSize[0], byCommandSize[1], 0x30, 0x50, 0x30 };
			
			// Print symbol.
			byPrint = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x51, 0x30 };

			// Module width, columns and error correction are sent before the data is stored, and
			// the print request comes last. The data bytes go directly after the store header,
			// with no separator.
			byCommand = Append(byCommand, bySize);
			byCommand = Append(byCommand, byInitialSetting);
			byCommand = Append(byCommand, byStoreData);
			byCommand = Append(byCommand, abyBarCodeData);
			byCommand = Append(byCommand, byPrint);
			
			return byCommand;
		}
		
		/// <summary>Connect two byte arrays.</summary>
		/// <param name="aby1">byte array to connect head.</param>
		/// <param name="aby2">byte array to connect tail.</param>
		/// <returns>connected byte array</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int c0 = aby1.Length;
			int c1 = aby2.Length;
			byte[] aby3 = new byte[c0 + c1];
			System.Array.Copy(aby1, 0, aby3, 0, c0);
			System.Array.Copy(aby2, 0, aby3, c0, c1);
			return aby3;
		}
		/// <summary>Set bar code option information.</summary>
		/// <param name="iaOptionalInfo">bar code option information.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetOptionalInfo(System.Object iaOptionalInfo)
		{
			return ;
		}

		/// <summary>Set the horizontal printer resolution value.</summary>
		/// <param name="iPrintDPI">horizontal printer resolution.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintDpiX(int iPrintDPI)
		{
			return ;
		}

		/// <summary>Set the vertical printer resolution value.</summary>
		/// <param name="iPrintDPI">vertical printer resolution.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command..</exception>
		public virtual void  SetPrintDpiY(int iPrintDPI)
		{
			return ;
		}

		/// <summary>Set the horizontal print area.</summary>
		/// <param name="iPrintDPI">horizontal print area.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintAreaX(int iPrintDPI)
		{
			return ;
		}

		/// <summary>Set the vertical print area.</summary>
		/// <param name="iPrintDPI">vertical print area.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetPrintAreaY(int iPrintDPI)
		{
			return ;
		}
		
		/// <summary>Set the horizontal font size.</summary>
		/// <param name="iPrintDPI">horizontal font size.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetHRIFontSizeX(int iPrintDPI)
		{
			return ;
		}
		
		/// <summary>Set the vertical font size.</summary>
		/// <param name="iPrintDPI">vertical font size.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetHRIFontSizeY(int iPrintDPI)
		{
			return ;
		}
		
		/// <summary>Set the BarCode type.</summary>
		/// <param name="iSymbologyType">BarCode type.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetSymbologyType(int iSymbologyType)
		{
			return ;
		}
		
		/// <summary>retrieves the horizontal font size for HRI</summary>
		/// <returns>horizontal font size for HRI.</returns>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}

		/// <summary>retrieves the vertical font size for HRI</summary>
		/// <returns>vertical font size for HRI.</returns>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		/// <summary>retrieves the HRI position</summary>
		/// <returns>HRI position.</returns>
		public virtual int GetText()
		{
			return 0;
		}

		/// <summary>retrieves the distance from upper corner to upper baseline</summary>
		/// <returns>distance from upper corner to upper baseline in dots.</returns>
		public virtual int GetAboveLine()
		{
			return 0;
		}
		
		/// <summary>retrieves the distance from lower corner to readable bottom.</summary>
		/// <returns>distance from upper corner to lower baseline in dots.</returns>
		public virtual int GetBelowLine()
		{
			return GetHeight();
		}
		
		/// <summary>Set the HRI position.</summary>
		/// <param name="iText">HRI position.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Could not generate valid command.</exception>
		public virtual void  SetText(int iText)
		{
			return ;
		}
	}
}
