using System;
using System.Text;

using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// Class for outputting a composite symbol to the printer
	/// </summary>
	public class CompositeCreator : Normal1DCodeCreator, Base2DCode, BaseCode
	{
		/// <summary> Maximum number of columns </summary>
		protected internal const int PTR_PDF_MAX_COLUMNS = 30;
		
		/// <summary> Row maximum number </summary>
		protected internal const int PTR_PDF_MAX_ROWS = 90;
		
		/// <summary> Module number </summary>
		protected internal const int PTR_PDF_NUM_MODULES = 17;
		
		/// <summary> Bottom margin </summary>
		protected internal int m_iBottomMargin;
		
		/// <summary> Head margine </summary>
		protected internal int m_iTopMargin;
		
		/// <summary> Width of bar code module </summary>
		protected internal int m_iModuleWidth;
		
		protected internal int m_iPrintDpiX;
		
		protected internal int m_iPrintDpiY;
		
		protected internal int m_iPrintAreaX;
		
		protected internal int m_iPrintAreaY;
		
		protected internal int m_iHRIFontSizeX;
		
		protected internal int m_iHRIFontSizeY;
		
		/// <summary> Data of symbol PDF417 </summary>
		protected internal byte[] m_aby1stBarCodeData;
		
		/// <summary> Data of composite symbol </summary>
		protected internal byte[] m_aby2ndBarCodeData;
		
		/// <summary>Delimiter between EANUPC code and PDF417 code</summary>
		protected internal int COMPOSITE_SEPARATER_1 = 0x5C;
		
		/// <summary> Delimiter between EANUPC code and PDF417 code</summary>
		protected internal int COMPOSITE_SEPARATER_2 = 0x7C;
		
		/// <summary>Number of arrays of type check UPCE11 bytes</summary>
		protected internal int UPCE11TYPECOUNT = 6;
		
		/// <summary>Array of type check UPCE11 byte</summary>
		protected internal char[][][] upce11Types = new char[][][]{new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}}, new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'1', '1'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}}, new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'2', '2'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}}, new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'3', '9'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}}, new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'1', '9'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '9'}}, new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'1', '9'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'5', '9'}}};
		
		/// <summary> Constructor </summary>
		public CompositeCreator()
		{
		}
		
		/// <summary> Get High word data </summary>
		/// <param name="iSymbologyType">Barcode type</param>
		/// <returns>High word</returns>
		protected internal virtual int HIWORD(int iSymbologyType)
		{
			// Takes the upper 16 bits, which select the symbol family. For example, 13172839 is
			// 201 * 65536 + 103, so HIWORD gives 201 and LOWORD gives 103.
			return (iSymbologyType & unchecked((int) 0xffff0000)) >> 16;
		}
		
		/// <summary> Get Low word data </summary>
		/// <param name="iSymbologyType">Barcode type</param>
		/// <returns>Low word</returns>
		protected internal virtual int LOWORD(int iSymbologyType)
		{
			// Takes the lower 16 bits of the symbology value, which pick the linear variant within
			// the family.
			return iSymbologyType & 0x0000ffff;
		}
		
		/// <summary> Acquisition of the bottom margin</summary>
		/// <returns>bottom margin</returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		
		/// <summary> Acquisition of the head margine</summary>
		/// <returns>head margine</returns>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		/// <summary> Create command to print composit barcode. </summary>
		/// <param name="abyBarCodeData">bar code data</param>
		/// <returns>Command to print barcode</returns>
		public override byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] byCommand;
			byte[] byTemp1 = new byte[0];
			byte[] byTemp2 = new byte[0];
			byte[] byTemp3 = new byte[0];
			
			if (abyBarCodeData == null)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "data");
			}
			// Both parts are reset before the checks, so no data from an earlier call can leak
			// into this one if splitting throws.
			m_aby1stBarCodeData = new byte[0];
			m_aby2ndBarCodeData = new byte[0];
			// Composite
			if (HIWORD(m_iSymbologyType) != 201)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "symbology");
			}
			
			// This must run before every step below. They all read the two split arrays, and
			// CheckSize sends both parts to the size calculation.
			SeparateCompositeData(abyBarCodeData);
			
			// The stacked part is checked before any linear command is built, so errors in the
			// stacked data are reported first.
			CheckParameter_PDf417(m_aby1stBarCodeData);
			switch (m_iSymbologyType)
			{
				
				case 13172839: 
					//EAN8
					byTemp2 = CreateBarCodeCommand_EAN_8(m_aby2ndBarCodeData);
					break;
				
				
				case 13172840: 
					//EAN13
					byTemp2 = CreateBarCodeCommand_EAN_13(m_aby2ndBarCodeData);
					break;
				
				
				case 13172837: 
					//UPCA
					byTemp2 = CreateBarCodeCommand_UPC_A(m_aby2ndBarCodeData);
					break;
				
				
				case 13172838: 
					//UPCE
					byTemp2 = CreateBarCodeCommand_UPC_E(m_aby2ndBarCodeData);
					break;
				
				
				case 13172867: 
					byTemp2 = CreateBarCodeCommand_GS1(m_aby2ndBarCodeData);
					break;
				
				
				case 13173242: 
					byTemp2 = CreateBarCodeCommand_GS1_T(m_aby2ndBarCodeData);
					break;
				
				
				case 13173244: 
					byTemp2 = CreateBarCodeCommand_GS1_S(m_aby2ndBarCodeData);
					break;
				
				
				case 13172869: 
				case 13173245: 
					byTemp2 = CreateBarCodeCommand_GS1_S_O(m_aby2ndBarCodeData);
					break;
				
				
				case 13173243: 
					byTemp2 = CreateBarCodeCommand_GS1_L(m_aby2ndBarCodeData);
					break;
				
				
				case 13172868: 
					byTemp2 = CreateBarCodeCommand_GS1_E(m_aby2ndBarCodeData);
					break;
				
				
				case 13172870: 
				case 13173246: 
					byTemp2 = CreateBarCodeCommand_GS_E_S(m_aby2ndBarCodeData);
					break;
				
				
				case 13172856: 
					//GS1-128
					byTemp2 = CreateBarCodeCommand_GS1_128(m_aby2ndBarCodeData);
					break;
				
				
				// SetSymbologyType accepts exactly the values listed in these cases, so this
				// branch is only reached if the field was set some other way.
				default: 
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "symbology");
				
			}
			
			
			// This must come after the linear part. CreateBarCodeCommand_PDF417 does not call
			// CheckSize. Its margins reuse the m_iModuleWidth that the linear part's CheckSize
			// just set.
			byTemp3 = CreateBarCodeCommand_PDF417(m_aby1stBarCodeData);
			
			// The linear commands come first and the stacked part comes last. Only the stacked
			// part appends the print command, so the printer receives all data before it is told
			// to print.
			byTemp1 = Append(byTemp2, byTemp3);
			byCommand = byTemp1;
			return byCommand;
		}
		
		/// <summary> Acquisition height</summary>
		/// <returns>height</returns>
		public override int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary> Acquisition of the left margin</summary>
		/// <returns>left margin</returns>
		public override int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		/// <summary> Acquisition of the right margin</summary>
		/// <returns>right margin</returns>
		public override int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		/// <summary> Acquisition the width</summary>
		/// <returns>width</returns>
		public override int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary> Set height</summary>
		/// <param name="height">height</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetHeight(int height)
		{
			// Zero is accepted. The upper bound is whatever SetMaxHeight last stored, so
			// SetMaxHeight should be called first.
			if (0 <= height && height <= m_iMaxHeight)
			{
				m_iHeight = height;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		
		/// <summary> Set Maximum Height</summary>
		/// <param name="maxHeight">maxHeight</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetMaxHeight(int maxHeight)
		{
			if (maxHeight >= 0)
			{
				m_iMaxHeight = maxHeight;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		
		/// <summary> Set maximum width</summary>
		/// <param name="maxWidth">maxWidth</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetMaxWidth(int maxWidth)
		{
			if (maxWidth >= 0)
			{
				m_iMaxWidth = maxWidth;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary> Setting the minimum module size</summary>
		/// <param name="size">size</param>
		public override void  SetMinimumModuleSize(int size)
		{
		}
		
		/// <summary> Set the width</summary>
		/// <param name="width">width</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetWidth(int width)
		{
			// The upper bound is the current m_iMaxWidth, so SetMaxWidth should be called before
			// this.
			if (0 <= width && width <= m_iMaxWidth)
			{
				m_iWidth = width;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary> Acquisition of font height</summary>
		/// <param name="iFontType">font type</param>
		/// <returns>font height</returns>
		public override int GetFontHeight(int iFontType)
		{
			int iRet = 0;
			
			// Any font other than 1 or 2 returns 0, including font 4, which SetFont accepts.
			switch (iFontType)
			{
				
				case 1: 
					iRet = m_iFontHeight_FONTA;
					break;
				
				
				case 2: 
					iRet = m_iFontHeight_FONTB;
					break;
				}
			
			return iRet;
		}
		
		/// <summary> Set font</summary>
		/// <param name="iFont">iFont</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetFont(int iFont)
		{
			// Font 4 is accepted here, but GenerateCommand_GS1 has no case for it, so it is sent
			// as font byte 0.
			if (iFont == 1 || iFont == 2 || iFont == 4)
			{
				this.m_iFont = iFont;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1004, "Can't use the font type.");
			}
		}
		
		/// <summary> Set Type</summary>
		/// <param name="iSymbologyType">Type</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetSymbologyType(int iSymbologyType)
		{
			if (iSymbologyType == 13172839 || iSymbologyType == 13172840 || iSymbologyType == 13172837 || iSymbologyType == 13172838 || iSymbologyType == 13172867 || iSymbologyType == 13173242 || iSymbologyType == 13173244 || iSymbologyType == 13173245 || iSymbologyType == 13172869 || iSymbologyType == 13173243 || iSymbologyType == 13172868 || iSymbologyType == 13173246 || iSymbologyType == 13172870 || iSymbologyType == 13172856)
			{
				this.m_iSymbologyType = iSymbologyType;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "symbology");
			}
		}
		
		/// <summary> Set Printing position</summary>
		/// <param name="iText">iText</param>
		/// <exception cref="IllegalParameterException">
		/// IllegalParameterException
		/// </exception>
		public override void  SetText(int iText)
		{
			// -11 means no human-readable text. GenerateCommand_GS1 then forces the font byte to
			// 0.
			if (iText == -11 || iText == -12 || iText == -13)
			{
				this.m_iText = iText;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "textPosition");
			}
		}
		
		/// <summary> Set the X-direction DPI</summary>
		/// <param name="iPrintDpi">X-direction DPI</param>
		public virtual void  SetPrintDpiX(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				this.m_iPrintDpiX = iPrintDpi;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "PrintDpiX");
			}
		}
		
		/// <summary> Set the Y-direction DPI</summary>
		/// <param name="iPrintDpi">Y-direction DPI</param>
		public virtual void  SetPrintDpiY(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				this.m_iPrintDpiY = iPrintDpi;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "PrintDpiY");
			}
		}
		
		/// <summary> Set the X-direction Print Area</summary>
		/// <param name="iPrintArea">X-direction Print Area</param>
		public virtual void  SetPrintAreaX(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				this.m_iPrintAreaX = iPrintArea;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "PrintAreaX");
			}
		}
		
		/// <summary> Set the Y-direction Print Area</summary>
		/// <param name="iPrintArea">Y-direction Print Area</param>
		public virtual void  SetPrintAreaY(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				this.m_iPrintAreaY = iPrintArea;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "PrintAreaY");
			}
		}
		
		/// <summary> Set the X-direction Font Size</summary>
		/// <param name="iFontSize">X-direction Font Size</param>
		public virtual void  SetHRIFontSizeX(int iFontSize)
		{
			if (iFontSize >= 0)
			{
				this.m_iHRIFontSizeX = iFontSize;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "HRIFontSizeX");
			}
		}
		
		/// <summary> Set the Y-direction Font Size</summary>
		/// <param name="iFontSize">Y-direction Font Size</param>
		public virtual void  SetHRIFontSizeY(int iFontSize)
		{
			if (iFontSize >= 0)
			{
				this.m_iHRIFontSizeY = iFontSize;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "HRIFontSizeY");
			}
		}
		
		/// <summary> Separate barcode data to the first and second character string</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> 
		/// The data before the delimiter "\|" is the PDF417 part, the data after it is the linear symbol part.
		/// The data must contain exactly one delimiter.
		/// </remarks>
		protected internal virtual void  SeparateCompositeData(byte[] abyBarCodeData)
		{
			// Splits the input at the two-byte separator "\|" (0x5C 0x7C). The part before it
			// becomes the stacked part and the part after it becomes the linear part. For example,
			// "ABC\|1234567" gives "ABC" (3 bytes) and "1234567" (7 bytes).
			int iParam1 = 0;
			int iParam2 = 0;
			int iParamCount = abyBarCodeData.Length;
			
			// Counts separators. Each "\|" adds 1 and each "\\" adds 2. The total is exactly 1
			// only when the data holds one "\|" and no "\\" pair.
			for (iParam1 = 0; iParam1 < iParamCount; iParam1++)
			{
				if (iParam1 + 1 < iParamCount)
				{
					if (abyBarCodeData[iParam1] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iParam1 + 1] == COMPOSITE_SEPARATER_2)
					{
						iParam2++;
					}
					else if (abyBarCodeData[iParam1] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iParam1 + 1] == COMPOSITE_SEPARATER_1)
					{
						iParam2 += 2;
					}
				}
			}
			
			// A missing separator and a repeated separator both end here, with the same exception.
			if (iParam2 != 1)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			
			// This loop reads index + 1 without a bounds test. The count above has already proved
			// that a "\|" pair starts before the last byte, so the loop breaks before that index
			// goes past the end.
			for (iParam1 = 0; iParam1 < iParamCount; iParam1++)
			{
				if (abyBarCodeData[iParam1] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iParam1 + 1] == COMPOSITE_SEPARATER_2)
				{
					break;
				}
			}
			
			// The split point is the index of the first "\|". The separator's two bytes go to
			// neither part, which is why 2 is subtracted from the second part's length.
			m_aby1stBarCodeData = new byte[iParam1];
			m_aby2ndBarCodeData = new byte[iParamCount - iParam1 - 2];
			
			iParam2 = 0;
			// The linear part starts right after the two separator bytes.
			int iIndex = iParam1 + 2;
			for (int iIndex2 = 0; iIndex2 < iParam1; iIndex2++)
			{
				// A "\\" pair is read as a single "\": the first byte is skipped and the second is
				// copied.
				if (iIndex2 + 1 < iParam1 && (abyBarCodeData[iIndex2] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iIndex2 + 1] == COMPOSITE_SEPARATER_1))
				{
					iIndex2++;
				}
				m_aby1stBarCodeData[iParam2] = abyBarCodeData[iIndex2];
				iParam2++;
			}
			
			iParam2 = 0;
			for (; iIndex < abyBarCodeData.Length; iIndex++)
			{
				if (iIndex + 1 < abyBarCodeData.Length && (abyBarCodeData[iIndex] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iIndex + 1] == COMPOSITE_SEPARATER_1))
				{
					iIndex++;
				}
				m_aby2ndBarCodeData[iParam2] = abyBarCodeData[iIndex];
				iParam2++;
			}
		}
		
		/// <summary> Create the print command of PDF417 symbol</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>print command of barcode</returns>
		protected internal virtual byte[] CreateBarCodeCommand_PDF417(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			// 0x31 marks this as the stacked part. GenerateCommand_GS1 appends the print command
			// only for this type.
			byte bType = 0x31;
			byte bSimbol = 0x41;
			
			// Margins are derived from the module width left by the linear part's CheckSize.
			// Nothing here recalculates it.
			CheckQuietZone();
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create an object to print EAN-8 symbols and management instance</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_EAN_8(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			int iXmag = 0;
			byte bType = 0x30;
			byte bSimbol = 0x41;
			int iLeft_select_code = 7;
			int iRight_select_code = 7;
			
			CheckHeightWidth();
			
			// EAN-8 data is exactly 7 digits.
			CheckLength(abyBarCodeData.Length, 7, 7);
			CheckDataNum(abyBarCodeData);
			// CheckSize must come before m_iModuleWidth is read, because it overwrites the module
			// width, width and height.
			CheckSize();
			iXmag = m_iModuleWidth;
			CheckQuietZone(iLeft_select_code, iRight_select_code, iXmag);
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create an object to print EAN-13 symbols and management instance</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_EAN_13(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			int iXmag = 0;
			byte bType = 0x30;
			byte bSimbol = 0x42;
			int iLeft_select_code = 11;
			int iRight_select_code = 7;
			
			CheckHeightWidth();
			
			// EAN-13 data is exactly 12 digits.
			CheckLength(abyBarCodeData.Length, 12, 12);
			CheckDataNum(abyBarCodeData);
			CheckSize();
			iXmag = m_iModuleWidth;
			CheckQuietZone(iLeft_select_code, iRight_select_code, iXmag);
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create an object to print UPC-A symbols and management instance</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_UPC_A(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			int iXmag = 0;
			byte bType = 0x30;
			byte bSimbol = 0x43;
			int iLeft_select_code = 11;
			int iRight_select_code = 7;
			
			CheckHeightWidth();
			
			// UPC-A data is exactly 11 digits.
			CheckLength(abyBarCodeData.Length, 11, 11);
			CheckDataNum(abyBarCodeData);
			CheckSize();
			iXmag = m_iModuleWidth;
			CheckQuietZone(iLeft_select_code, iRight_select_code, iXmag);
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create UPC-E symbol printing command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_UPC_E(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			int iXmag = 0;
			byte bType = 0x30;
			byte bSimbol = 0x44;
			int iLeft_select_code = 11;
			int iRight_select_code = 7;
			
			CheckHeightWidth();
			
			// The 11-digit form must start with '0' and switches to symbol 0x45. The 6-digit form
			// keeps 0x44.
			if (abyBarCodeData.Length == 11)
			{
				if (abyBarCodeData[0] != 0x30)
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				else
				{
					bSimbol = 0x45;
				}
			}
			
			// Any length other than 6 or 11 is rejected here. The first-digit test above applies
			// only to the 11-digit form.
			if (abyBarCodeData.Length != 6 && abyBarCodeData.Length != 11)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			CheckParameter_UPCE(abyBarCodeData);
			
			CheckSize();
			iXmag = m_iModuleWidth;
			CheckQuietZone(iLeft_select_code, iRight_select_code, iXmag);
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1 print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x46;
			
			CheckParameter_GS1(abyBarCodeData);
			CheckSize();
			// This must run after CheckSize, because the margins copy the module width that
			// CheckSize sets.
			CheckQuietZone();
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1-T print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_T(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x47;
			
			CheckParameter_GS1(abyBarCodeData);
			CheckSize();
			CheckQuietZone();
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1-S print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_S(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x48;
			
			CheckParameter_GS1(abyBarCodeData);
			CheckSize();
			CheckQuietZone();
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1-L print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_L(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x4A;
			
			// GS1-L data must be 13 digits with a first digit of 0 or 1.
			CheckParameter_GS1_L(abyBarCodeData);
			CheckSize();
			CheckQuietZone();
			
			abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1-S-O print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_S_O(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x49;
			
			CheckParameter_GS1(abyBarCodeData);
			CheckSize();
			CheckQuietZone();

            abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1-E print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_E(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x4B;
			
			CheckParameter_GS1_E(abyBarCodeData);
			CheckSize();
			CheckQuietZone();

            abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS-E-S print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS_E_S(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x4C;
			
			CheckParameter_GS1_E_S(abyBarCodeData);
			CheckSize();
			CheckQuietZone();

            abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Create GS1-128 print command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <returns>Command to print barcode</returns>
		/// <remarks> When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. </remarks>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_128(byte[] abyBarCodeData)
		{
			byte[] abyResult = new byte[0];
			byte bType = 0x30;
			byte bSimbol = 0x4D;
			
			CheckParameter_GS1_128(abyBarCodeData);
			CheckSize();
			CheckQuietZone();

            abyResult = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyResult;
		}
		
		/// <summary> Check height and width settings</summary>
		protected override void  CheckHeightWidth()
		{
			if (this.m_iWidth > this.m_iMaxWidth)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary> Parameter check to create a UPCE theme</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> 
		/// 6 digits are checked as numerals; 11 digits must match one of the zero-suppression patterns.
		/// When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. 
		/// </remarks>
		protected override void  CheckParameter_UPCE(System.Byte[] abyBarCodeData)
		{
			// A 6-digit value only has to be numeric. An 11-digit value must fit one of the
			// UPCE11TYPECOUNT patterns in upce11Types.
			if (abyBarCodeData.Length == 6)
			{
				CheckDataNum(abyBarCodeData);
			}
			else if (abyBarCodeData.Length == 11)
			{
				bool bFlag = false;
				
				// Each pattern gives an inclusive digit range ('low', 'high') for each of the 11
				// positions. The first pattern whose ranges all hold is accepted. For example,
				// pattern 0 requires position 3 to be '0' and positions 8–10 to be any digit.
				for (int iParam1 = 0; iParam1 < UPCE11TYPECOUNT; iParam1++)
				{
					bFlag = true;
					for (int iParam2 = 0; iParam2 < 11; iParam2++)
					{
						if (abyBarCodeData[iParam2] < upce11Types[iParam1][iParam2][0] || abyBarCodeData[iParam2] > upce11Types[iParam1][iParam2][1])
						{
							bFlag = false;
						}
					}
					if (bFlag)
					{
						break;
					}
				}
				
				if (!bFlag)
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
			else
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}
		
		/// <summary> Parameter check to create the theta GS1</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> 
		/// GS1 restrictions are 13 digit number (including the parity). 
		/// When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. 
		/// </remarks>
        protected internal virtual void CheckParameter_GS1(byte[] abyBarCodeData)
		{
			// Length is checked before content, so a wrong length is reported even when the bytes
			// are digits.
			if (abyBarCodeData.Length != 13)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			if (this.m_iWidth > this.m_iMaxWidth)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			for (int iParam1 = 0; iParam1 < abyBarCodeData.Length; iParam1++)
			{
				if ((byte) '0' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}
		
		/// <summary> GS1-L to create the theta parameter check</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks>
		/// GS1-L restrictions are 13 digits (including the parity). The first numeral must be "0" or "1".
		/// When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. 
		/// </remarks>
		protected internal virtual void  CheckParameter_GS1_L(byte[] abyBarCodeData)
		{
			if (abyBarCodeData.Length != 13)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			if (this.m_iWidth > this.m_iMaxWidth)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			if (abyBarCodeData[0] != (byte) '0' && abyBarCodeData[0] != (byte) '1')
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			for (int iParam1 = 1; iParam1 < abyBarCodeData.Length; iParam1++)
			{
				if ((byte) '0' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}
		
		/// <summary> Parameter check to create GS1-E's theta</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> 
		/// GS1-E data is a string of 2 to 255 characters beginning with a two-digit application identifier,
		/// optionally preceded by "(". The remaining characters must be printable; "{1" is accepted as FNC1.
		/// When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. 
		/// </remarks>
		protected internal virtual void  CheckParameter_GS1_E(byte[] abyBarCodeData)
		{
			int iParamLen = abyBarCodeData.Length;
			int iIndex = 0;
			// The data may start with two digits, or with '(' followed by two digits. The
			// character scan starts after that prefix (index 2 or 3).
			if (iParamLen < 2 || iParamLen > 255)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			if (abyBarCodeData[0] != (byte) '(')
			{
				if ((byte) '0' > abyBarCodeData[0] || abyBarCodeData[0] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				if ((byte) '0' > abyBarCodeData[1] || abyBarCodeData[1] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				iIndex = 2;
			}
			else
			{
				if ((byte) '0' > abyBarCodeData[1] || abyBarCodeData[1] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				if ((byte) '0' > abyBarCodeData[2] || abyBarCodeData[2] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				iIndex = 3;
			}
			// Allowed characters are space to '"', '%' to '?', 'A' to 'Z', '_' and 'a' to 'z'. Any
			// other byte is accepted only as "{1", and both bytes of that pair are consumed.
			for (int iParam1 = iIndex; iParam1 < iParamLen; iParam1++)
			{
				if ((byte) ' ' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '"')
				{
					if ((byte) '%' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '?')
					{
						if ((byte) 'A' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) 'Z')
						{
							if ((byte) '_' != abyBarCodeData[iParam1])
							{
								if ((byte) 'a' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) 'z')
								{
									if (iParam1 + 1 < iParamLen)
									{
										if (abyBarCodeData[iParam1] == (byte) '{' && abyBarCodeData[iParam1 + 1] == (byte) '1')
										{
											iParam1++;
										}
										else
										{
                                            throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
										}
									}
									else
									{
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary> Parameter check to create the theta GS-E-S</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> 
		/// GS-E-S data is a string of 2 to 255 characters beginning with a two-digit application identifier,
		/// optionally preceded by "(". The remaining characters must be printable; "{1", "{(" and "{)" are accepted.
		/// When checking parameter turns FALSE, it is DLL tells an abnormal end by throwing an exception. 
		/// </remarks>
		protected internal virtual void  CheckParameter_GS1_E_S(byte[] abyBarCodeData)
		{
			int iParamLen = abyBarCodeData.Length;
			int iIndex = 0;
			if (iParamLen < 2 || iParamLen > 255)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			
			if (abyBarCodeData[0] != (byte) '(')
			{
				if ((byte) '0' > abyBarCodeData[0] || abyBarCodeData[0] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				if ((byte) '0' > abyBarCodeData[1] || abyBarCodeData[1] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				iIndex = 2;
			}
			else
			{
				if ((byte) '0' > abyBarCodeData[1] || abyBarCodeData[1] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				if ((byte) '0' > abyBarCodeData[2] || abyBarCodeData[2] > (byte) '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				iIndex = 3;
			}
			// This uses the same character classes as the GS1-E check. In addition, '{' may be
			// followed by '1', '(' or ')', and both bytes of the pair are consumed.
			for (int iParam1 = iIndex; iParam1 < iParamLen; iParam1++)
			{
				if ((byte) ' ' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '"')
				{
					if ((byte) '%' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '?')
					{
						if ((byte) 'A' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) 'Z')
						{
							if ((byte) '_' != abyBarCodeData[iParam1])
							{
								if ((byte) 'a' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) 'z')
								{
									if (iParam1 + 1 < iParamLen)
									{
										if ((abyBarCodeData[iParam1] == (byte) '{' && abyBarCodeData[iParam1 + 1] == (byte) '1') || (abyBarCodeData[iParam1] == (byte) '{' && abyBarCodeData[iParam1 + 1] == (byte) '(') || (abyBarCodeData[iParam1] == (byte) '{' && abyBarCodeData[iParam1 + 1] == (byte) ')'))
										{
											iParam1++;
										}
										else
										{
                                            throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
										}
									}
									else
									{
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary> Parameter check to create the theta GS1-128</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks>
		/// GS1-128 data is a string of 3 to 255 ASCII characters; lengths 3, 4 and 6 are rejected.
		/// "{" must be followed by "1", "3", "{", "(", ")" or "*", may not appear in the first two positions
		/// and may not leave exactly one character after the pair.
		/// </remarks>
		protected internal virtual void  CheckParameter_GS1_128(byte[] abyBarCodeData)
		{
			int iParamLen = abyBarCodeData.Length;
			// Lengths below 3 and above 255 are rejected here, and lengths 3, 4 and 6 are rejected
			// just below. For example, 5 passes but 6 does not.
			if (iParamLen < 3 || iParamLen > 255)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			if (iParamLen == 3 || iParamLen == 4 || iParamLen == 6)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			for (int iParam1 = 0; iParam1 < iParamLen; iParam1++)
			{
				if (0x00 > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > 0x7f)
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				// A '{' cannot be the last byte. It must be followed by one of '1', '3', '{', '(',
				// ')' or '*'. The pair cannot start at index 0 or 1 and cannot leave exactly one
				// byte after it. The second byte of the pair is skipped, so "{{" counts as one
				// pair.
				if (abyBarCodeData[iParam1] == (byte) '{')
				{
					if (iParam1 < abyBarCodeData.Length - 1)
					{
						// FNC1 or Alphabet or "{" or "(" or ")" or "*" 
						if (abyBarCodeData[iParam1 + 1] == (byte) '1' || abyBarCodeData[iParam1 + 1] == (byte) '3' || abyBarCodeData[iParam1 + 1] == (byte) '{' || abyBarCodeData[iParam1 + 1] == (byte) '(' || abyBarCodeData[iParam1 + 1] == (byte) ')' || abyBarCodeData[iParam1 + 1] == (byte) '*')
						{
							// 1 more character or more 
							if ((abyBarCodeData.Length - (iParam1 + 2)) == 1)
							{
                                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
							}
							// {" is front-most 
							if (iParam1 < 2)
							{
                                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
							}
							iParam1++;
						}
						// Error correction 
						else
						{
                            throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
					}
					else
					{
                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
				}
			}
		}
		
		/// <summary> Generate GS1 command</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <param name="bType">bType</param>
		/// <param name="bSimbol">bSimbol</param>
		/// <returns>Command to print barcode</returns>
		protected internal virtual byte[] GenerateCommand_GS1(byte[] abyBarCodeData, byte bType, byte bSimbol)
		{
			byte[] abyResult = new byte[0];
			int iDataLen = abyBarCodeData.Length;
			// The length field counts the five bytes after it (0x34 0x50 0x30, type, symbol) plus
			// the data, split low byte then high byte. For example, 300 data bytes gives 305,
			// which is sent as 49 and 1.
			int iDataLen_0 = (iDataLen + 5) % 256;
			int iDataLen_1 = (iDataLen + 5) / 256;
			// The width is also sent low byte first. For example, a width of 260 is sent as 4 and
			// 1.
			int iWidth_0 = m_iWidth % 256;
			int iWidth_1 = m_iWidth / 256;
			
			byte byFont = 0;
			
			switch (m_iFont)
			{
				
				case 1: 
					byFont = 0x01;
					break;
				
				case 2: 
					byFont = 0x02;
					break;
				}
			
			// No HRI characters
			if (m_iText == -11)
			{
				byFont = 0x00;
			}
			
			byte[] byParam1 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x43, 0x00};
			 // Load X magnification
			byParam1[7] = (byte) m_iModuleWidth;
			
			byte[] byWidth = new byte[]{0x1D, 0x28, 0x6B, 0x04, 0x00, 0x34, 0x47, 0x00, 0x00}; // Set width of the cells of the barcode.
			byWidth[7] = (byte) iWidth_0;
			byWidth[8] = (byte) iWidth_1;
			
			byte[] byParam3 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x48, 0x00}; // font size
			byParam3[7] = byFont;
			
			//  Load Barcode
			byte[] byParam5 = new byte[]{0x1D, 0x28, 0x6B, 0x00, 0x00, 0x34, 0x50, 0x30, 0x00, 0x00};
			byParam5[3] = (byte) iDataLen_0;
			byParam5[4] = (byte) iDataLen_1;
			byParam5[8] = bType;
			byParam5[9] = bSimbol;


            //Press command 
			
			byte[] byParam7 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x51, 0x30};
			
			abyResult = Append(abyResult, byParam1);
			// The width command is sent only for symbol 0x4C (CreateBarCodeCommand_GS_E_S).
			if (bSimbol == 0x4C)
			{
				abyResult = Append(abyResult, byWidth);
			}
			abyResult = Append(abyResult, byParam3);
			abyResult = Append(abyResult, byParam5);
			abyResult = Append(abyResult, abyBarCodeData);
			// Only the stacked part (type 0x31) adds the print command. The linear part is just
			// stored, so it must be appended before the stacked part.
			if (bType == 0x31)
			{
				abyResult = Append(abyResult, byParam7);
			}
			
			return abyResult;
		}
		
		/// <summary> Parameter check to create the theme PDF417</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> PDF417 data is 3 to 2361 characters long. </remarks>
		protected internal virtual void  CheckParameter_PDf417(byte[] abyBarCodeData)
		{
			int iParamLen = abyBarCodeData.Length;
			// The stacked part must be 3 to 2361 bytes long. Its allowed characters are checked
			// below.
			if (iParamLen < 3 || iParamLen > 2361)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			CheckDataNum_PFD417(abyBarCodeData);
		}
		
		/// <summary> Character check of the PDF417 data</summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <remarks> 
		/// Only printable characters are accepted.
		/// </remarks>
		protected internal virtual void  CheckDataNum_PFD417(byte[] abyBarCodeData)
		{
			for (int iParam1 = 0; iParam1 < abyBarCodeData.Length; iParam1++)
			{
				// Allowed bytes are space to '"', '%' to '?', 'A' to 'Z', '_' and 'a' to 'z'.
				// Unlike the GS1-E checks, no '{' escape is allowed.
				if ((byte) ' ' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '"')
				{
					if ((byte) '%' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) '?')
					{
						if ((byte) 'A' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) 'Z')
						{
							if ((byte) '_' != abyBarCodeData[iParam1])
							{
								if ((byte) 'a' > abyBarCodeData[iParam1] || abyBarCodeData[iParam1] > (byte) 'z')
								{
                                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary> Check the size of the barcode</summary>
		/// <remarks>
		/// Calculates the composite symbol size for the print area and sets module width, width and height.
		/// </remarks>
		protected internal virtual void  CheckSize()
		{
			CompositInputStruct pCompositInputStruct = new CompositInputStruct();
			BarcodeOutputStruct pBarcodeOutputStruct = new BarcodeOutputStruct();
			
			pCompositInputStruct.iBarcodeType = m_iSymbologyType;
			// Both parts are read from the fields filled by SeparateCompositeData, so this gives
			// sizes for the whole symbol, not just the linear part.
			pCompositInputStruct.pPDFData = Encoding.UTF8.GetString(m_aby1stBarCodeData);
			pCompositInputStruct.pCompositData = Encoding.UTF8.GetString(m_aby2ndBarCodeData);
			pCompositInputStruct.iPDFDataSize = m_aby1stBarCodeData.Length;
			pCompositInputStruct.iCompositDataSize = m_aby2ndBarCodeData.Length;
			pCompositInputStruct.iBarcodeSizeX = m_iWidth;
			pCompositInputStruct.iBarcodeSizeY = m_iHeight;
			
			pCompositInputStruct.iResolutionX = m_iPrintDpiX;
			pCompositInputStruct.iResolutionY = m_iPrintDpiY;
			pCompositInputStruct.iPrintAreaX = m_iPrintAreaX;
			pCompositInputStruct.iPrintAreaY = m_iPrintAreaY;
			pCompositInputStruct.iHRIFontSizeX = m_iHRIFontSizeX;
			pCompositInputStruct.iHRIFontSizeY = m_iHRIFontSizeY;
			
			long iRet = 0;
			iRet = GS1DataCodeInfo.EncodeCompositBarcode(pCompositInputStruct, pBarcodeOutputStruct);
			
			// Any nonzero result is reported as the data not fitting the print area, whatever the
			// actual cause.
			if (iRet != 0L)
			{
                throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			
			// These three fields are overwritten with the calculated values. Width and height set
			// earlier only serve as input to this calculation.
			this.m_iModuleWidth = pBarcodeOutputStruct.iBarcodeModuleSize;
			this.m_iWidth = pBarcodeOutputStruct.iBarcodeSizeX;
			// The returned height includes the human-readable text. Its height is removed, plus 2
			// more when text is present. For example, 100 with a text height of 24 gives 74.
			this.m_iHeight = pBarcodeOutputStruct.iBarcodeSizeY - m_iHRIFontSizeY;
			
			if (m_iHRIFontSizeY > 0)
			{
				m_iHeight -= 2;
			}
		}
		
		/// <summary>Calculate quiet zone : Composite</summary>
		/// <remarks> Calculate quiet zone : Composite </remarks>
		protected internal virtual void  CheckQuietZone()
		{
			// All four quiet zones equal one module width, so they are only valid after CheckSize
			// has set m_iModuleWidth.
			m_iLeftMargin = m_iModuleWidth; // Add quiet zone of the left by left auto
			m_iRightMargin = m_iModuleWidth; // Add quiet zone of the right by right auto
			
			m_iTopMargin = m_iModuleWidth; // Add quiet zone at top by head auto
			m_iBottomMargin = m_iModuleWidth; // Add quiet zone at bottom received auto
		}
		
		/// <summary> Combination of byte data</summary>
		/// <param name="aby1">Data of Composout</param>
		/// <param name="aby2">Data of Composout</param>
		/// <returns>Combination Data of Composout</returns>
		protected override byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iLen1 = aby1.Length;
			int iLen2 = aby2.Length;
			// This always returns a new array holding aby1 followed by aby2. Neither input is
			// changed, and an empty input simply adds nothing.
			byte[] abyResult = new byte[iLen1 + iLen2];
			
			System.Array.Copy(aby1, 0, abyResult, 0, iLen1);
			System.Array.Copy(aby2, 0, abyResult, iLen1, iLen2);
			
			return abyResult;
		}
	}
}
