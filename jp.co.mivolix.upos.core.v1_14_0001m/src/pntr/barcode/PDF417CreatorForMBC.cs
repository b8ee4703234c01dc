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
	public class PDF417CreatorForMBC:Base2DCode, BaseCode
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
		
		/// <summary>Error correction</summary>
		protected int m_iOptionErrorCorrection = - 1;
		
		/// <summary>Compact mode</summary>
		protected int m_iOptionCompactMode = - 1;

		/// <summary>Number of columns</summary>
		protected int m_iOptionColumnCount = - 1;
		
		/// <summary>Number of rows</summary>
		protected int m_iOptionRowCount = - 1;
		
		/// <summary>Height of symbol</summary>
		protected int m_iOptionHeight = - 1;
		
		/// <summary>Constructor of this class</summary>
		public PDF417CreatorForMBC()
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
			// Unnecessary process for PDF417.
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
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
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
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			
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
			// The same four-step order applies here: CheckSize fills the module width, rows and
			// columns that CheckQuietZone and GenerateCommand read.
			byte[] abyCommand = new byte[0] {};
			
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
			int iCheckData = 0;
			
			m_iModuleWidth = 3;
			m_iModuleHeight = 3;
			
			BcodeInfStruct uBCodeInf = new jp.co.mivolix.uposcommon.barcode.BcodeInfStruct();
			EncodeBarcode uECBarCode = new jp.co.mivolix.uposcommon.barcode.EncodeBarcode();
			
			int piErrCrctLvlType;
			int piErrCrctLvl;
			// An unset option (-1) means level type 1 with value 1. Values 0 to 8 are passed as a
			// level of type 0. Any other value is divided by 10 and sent as type 1; for example,
			// 50 becomes 5.
			if (m_iOptionErrorCorrection == - 1)
			{
				piErrCrctLvlType = 1;
				piErrCrctLvl = 1;
			}
			else if (0 <= m_iOptionErrorCorrection && m_iOptionErrorCorrection <= 8)
			{
				piErrCrctLvlType = 0;
				piErrCrctLvl = m_iOptionErrorCorrection;
			}
			else
			{
				piErrCrctLvlType = 1;
				piErrCrctLvl = m_iOptionErrorCorrection / 10;
			}
			int piOption;
			if (m_iOptionCompactMode == - 1)
			{
				piOption = 0;
			}
			else
			{
				piOption = m_iOptionCompactMode;
			}
			int piColumn;
			if (m_iOptionColumnCount == - 1)
			{
				piColumn = 0;
			}
			else
			{
				piColumn = m_iOptionColumnCount;
			}
			int piRow;
			if (m_iOptionRowCount == - 1)
			{
				piRow = 0;
			}
			else
			{
				piRow = m_iOptionRowCount;
			}
			int piHeight;
			if (m_iOptionHeight == - 1)
			{
				piHeight = m_iModuleHeight;
			}
			else
			{
				piHeight = m_iOptionHeight;
			}
			// A row height of 1 is raised to 2 for the size check. The result is halved again
			// below when the option asked for 1.
			if (piHeight == 1)
			{
				piHeight = 2;
			}

			// The symbol type code and the meaning of the level type are defined by the shared
			// encoder; this class only forwards them.
			uBCodeInf.SetType(257);
			uBCodeInf.SetErrCrctLvlType(piErrCrctLvlType);
			uBCodeInf.SetErrCrctLvl(piErrCrctLvl);
			uBCodeInf.SetModuleWidth(m_iModuleWidth);
			uBCodeInf.SetModuleHeight(piHeight);
			uBCodeInf.SetColumn(piColumn);
			uBCodeInf.SetRow(piRow);
			uBCodeInf.SetOption(piOption);
			uBCodeInf.SetWidth(m_iWidth);
			// Any nonzero result from the encoder check is treated as "too big", whatever caused
			// it.
			iCheckData = uECBarCode.CheckSize(uBCodeInf, abyBarCodeData);
			if (iCheckData != 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
            m_iWidth = uBCodeInf.GetWidth();
            m_iHeight = uBCodeInf.GetHeight();
            m_iModuleWidth = uBCodeInf.GetModuleWidth();
            m_iModuleHeight = uBCodeInf.GetModuleHeight();
			// The height was measured with a row height of 2 in place of the requested 1, so
			// halving it restores the real height of 1-dot rows.
			if (m_iOptionHeight == 1)
			{
				m_iHeight /= 2;
				m_iModuleHeight = 1;
			}
			// Rows and columns are worked back from the encoder's dimensions. Columns remove the
			// 69-module fixed overhead and divide by 17. For example, 309 / 3 = 103, and (103 -
			// 69) / 17 = 2 columns.
			m_iRows = m_iHeight / (m_iModuleHeight * m_iModuleWidth);
			m_iColumns = (m_iWidth / m_iModuleWidth - 69) / PTR_PDF_NUM_MODULES;
		}
		
		/// <summary>Inspect if the quiet area can be created around barcode within the indicated cell size</summary>
		/// <param name="abyBarCodeData">Character string that will be printed as the PDF417-Code.</param>
		/// <exception cref="PrintBarCodeException">
		///	 Barcode cannot be printed in the size specified by the driver.</exception>
		protected virtual void  CheckQuietZone(byte[] abyBarCodeData)
		{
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
			byte[] byCommand = new byte[] { };
			byte[] bySize;
			byte[] byPDF417Column;
			byte[] byErrorCorrection;
			byte[] byRow = new byte[] { };
			byte[] byHeight = new byte[] { };
			byte[] byCompact = new byte[] { };
			byte[] byStoreData;
			byte[] byPrint;
			byte[] byCommandSize;
			sbyte[] pl;
			int iSize = abyBarCodeData.Length;
			
			// CommandSize.
			pl = new sbyte[2];
			//----------------------------------------------------------------------------
			// convert from int to byte[] 
			pl[0] = (sbyte) ((iSize + 3) % 256);
			pl[1] = (sbyte) ((iSize + 3) / 256);
			byCommandSize = new byte[2];
			byCommandSize[0] = (byte) pl[0];
			byCommandSize[1] = (byte) pl[1];
			//----------------------------------------------------------------------------

			// Set width.
			bySize = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x43, (byte) m_iModuleWidth };
			
			// Set PDF417 column value.
			if (m_iOptionColumnCount == - 1)
			{
				// Without an explicit column count, compact mode sends 0 columns and leaves the
				// choice to the printer; otherwise the computed column count is sent.
				if (m_iOptionCompactMode == 1)
				{
					
					byPDF417Column = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x41, 0x00 };
				}
				else
				{
					
					byPDF417Column = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x41, (byte) m_iColumns };
				}
			}
			else
			{
				byPDF417Column = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x41, (byte) m_iOptionColumnCount };
			}
			
			// PDF417 row
			if (m_iOptionRowCount != - 1)
			{
				byRow = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x42, (byte) m_iOptionRowCount };
			}
			
			// PDF417 height
			if (m_iOptionHeight != - 1)
			{
				byHeight = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x44, (byte) m_iOptionHeight };
			}
			
			// Compact mode.
			if (m_iOptionCompactMode != - 1)
			{
				byCompact = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x46, (byte) m_iOptionCompactMode };
			}
			
			// Error Correction
			byErrorCorrection = new byte[0] {};
			if (m_iOptionErrorCorrection == - 1)
			{
				byErrorCorrection = new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x30, 0x45, 0x31, 0x01 };
			}
			else if (0 <= m_iOptionErrorCorrection && m_iOptionErrorCorrection <= 8)
			{
				// Levels 0 to 8 are sent as an ASCII digit under selector 0x30. For example, level
				// 3 becomes 0x33.
				byErrorCorrection = new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x30, 0x45, 0x30, (byte) ('0' + m_iOptionErrorCorrection) };
			}
			else
			{
				// The other values use selector 0x31 with the value divided by 10 as a raw byte,
				// which matches the level type chosen in CheckSize.
				byErrorCorrection = new byte[] { 0x1d, 0x28, 0x6b, 0x04, 0x00, 0x30, 0x45, 0x31, (byte) (m_iOptionErrorCorrection / 10) };
			}

			byStoreData = new byte[] { 0x1d, 0x28, 0x6b, byCommandSize[0], byCommandSize[1], 0x30, 0x50, 0x30 };
			byPrint = new byte[] { 0x1d, 0x28, 0x6b, 0x03, 0x00, 0x30, 0x51, 0x30 };


			// The setting commands must come before the store-data command, and the print command
			// must come last, for the printer to use them on this symbol.
			byCommand = Append(byCommand, bySize);
			byCommand = Append(byCommand, byPDF417Column);
			byCommand = Append(byCommand, byErrorCorrection);
			byCommand = Append(byCommand, byRow);
			byCommand = Append(byCommand, byHeight);
			byCommand = Append(byCommand, byCompact);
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
			// Anything other than PDF417OptionalInfo, including null, is ignored, and the options
			// set earlier stay in force.
			if (!(iaOptionalInfo is jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode.PDF417OptionalInfo))
			{
				return ;
			}

			m_iOptionErrorCorrection = ((PDF417OptionalInfo) iaOptionalInfo).GetErrorCorrection();
			m_iOptionCompactMode = ((PDF417OptionalInfo) iaOptionalInfo).GetCompactMode();
			m_iOptionColumnCount = ((PDF417OptionalInfo) iaOptionalInfo).GetColumnCount();
			m_iOptionRowCount = ((PDF417OptionalInfo) iaOptionalInfo).GetRowCount();
			m_iOptionHeight = ((PDF417OptionalInfo) iaOptionalInfo).GetHeight();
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
