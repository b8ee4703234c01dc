using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	/// <summary>This class performs creation of barcode command.
	/// 
	/// </summary>
	public class CompositeCreator:Normal1DCodeCreator, Base2DCode, BaseCode
	{
		/*
		* Maximum number of columns of PDF417
		*/
		protected internal const int PTR_PDF_MAX_COLUMNS = 30;
		
		
		/*
		* Maximum number of rows of PDF417
		*/
		protected internal const int PTR_PDF_MAX_ROWS = 90;
		
		
		/*
		* The minimum module size of PDF417
		*/
		protected internal const int PTR_PDF_NUM_MODULES = 17;
		
		/* Error code of an illegal parameter */
		private const int ILLEGAL_PARAMETER_CODE = 1004;
		
		/* Composite symbologies */
		private const int SYMBOLOGY_UPCA_CC = 13172837;
		private const int SYMBOLOGY_UPCE_CC = 13172838;
		private const int SYMBOLOGY_EAN8_CC = 13172839;
		private const int SYMBOLOGY_EAN13_CC = 13172840;
		private const int SYMBOLOGY_GS1_128_CC = 13172856;
		private const int SYMBOLOGY_GS1DATABAR_CC = 13172867;
		private const int SYMBOLOGY_GS1DATABAR_E_CC = 13172868;
		private const int SYMBOLOGY_GS1DATABAR_S_CC = 13172869;
		private const int SYMBOLOGY_GS1DATABAR_E_S_CC = 13172870;
		private const int SYMBOLOGY_GS1DATABAR_TRUNCATED_CC = 13173242;
		private const int SYMBOLOGY_GS1DATABAR_LIMITED_CC = 13173243;
		private const int SYMBOLOGY_GS1DATABAR_STACKED_CC = 13173244;
		private const int SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC = 13173245;
		private const int SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC = 13173246;
		
		/* HRI fonts */
		private const int HRI_FONT_A = 1;
		private const int HRI_FONT_B = 2;
		private const int HRI_FONT_DEFAULT = 3;
		private const int HRI_FONT_C = 4;
		private const int HRI_FONT_D = 8;
		private const int HRI_FONT_E = 16;
		
		/*
		* Bottom margin
		*/
		protected internal int m_iBottomMargin = 0;
		
		/*
		* Top margin
		*/
		protected internal int m_iTopMargin = 0;
		
		/* Module width */
		protected internal int m_iModuleWidth = 0;
		
		/* Printer DPI X */
		protected internal int m_iPrintDpiX = 0;
		
		
		/* Printer DPI Y */
		protected internal int m_iPrintDpiY = 0;
		
		
		/* Print Area X */
		protected internal int m_iPrintAreaX = 0;
		
		
		/*  Print Area Y */
		protected internal int m_iPrintAreaY = 0;
		
		
		/* HRI Font Size X */
		protected internal int m_iHRIFontSizeX = 0;
		
		
		/* HRI Font Size Y */
		protected internal int m_iHRIFontSizeY = 0;
		
		
		/* 1stBarcodeData */
		protected internal byte[] m_aby1stBarCodeData = null;
		
		
		/* 2ndBarcodeData */
		protected internal byte[] m_aby2ndBarCodeData = null;
		
		
		/* Separater 1 */
		protected internal int COMPOSITE_SEPARATER_1 = '\\';
		
		
		/* Separater 2 */
		protected internal int COMPOSITE_SEPARATER_2 = '|';
		
		
		/* UPCE Type Count */
		protected internal int UPCE11TYPECOUNT = 6;
		
		
		/* Type checking value */
		protected internal char[][][] upce11Types = new char[][][] {
			new char[][] 
				{
					new char[] {'0', '0'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '9'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}
				}, 
			new char[][] 
				{
					new char[] {'0', '0'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'1', '1'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '9'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}
				}, 
			new char[][] 
				{
					new char[] {'0', '0'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'2', '2'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '9'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}
				}, 
			new char[][] 
				{
					new char[] {'0', '0'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'3', '9'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '9'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}
				}, 
			new char[][] 
				{
					new char[] {'0', '0'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'0', '9'}, 
					new char[] {'1', '9'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '9'}
				}, 
			new char[][] 
				{
					new char[] {'0', '0'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'0', '9'}, 
					new char[] {'0', '9'}, new char[] {'1', '9'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'0', '0'}, new char[] {'0', '0'}, 
					new char[] {'5', '9'}
				}
		};

		#region Methods from Normal1DCodeCreator
		/// <summary> HIWORD of int type data calculates
		/// 
		/// </summary>
		/// <param name="iSymbologyType">SymbologyType
		/// </param>
		/// <returns> HIWORD
		/// </returns>
		protected internal virtual int HIWORD(int iSymbologyType)
		{
			// -65536 is the mask 0xFFFF0000, so this keeps the upper 16 bits. Example: 13172837 is
			// 201 * 65536 + 101, so the result is 201. For a negative input the arithmetic shift
			// carries the sign bit, so the result is negative.
			return ((iSymbologyType & -65536) >> 16);
		}
		
		/// <summary> LOWORD of int type data calculates
		/// 
		/// </summary>
		/// <param name="iSymbologyType">SymbologyType
		/// </param>
		/// <returns> LOWORD
		/// </returns>
		protected internal virtual int LOWORD(int iSymbologyType)
		{
			// Keeps the lower 16 bits. Example: 13172837 gives 101.
			return ((iSymbologyType & 65535));
		}

		#endregion

		#region Methods from Base2DCode
		/// <summary>Get the bottom margin.
		/// 
		/// </summary>
		/// <returns> The bottom margin
		///        Unit: mm(* 100)
		/// </returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		
		
		/// <summary>Get the top margin.
		/// 
		/// </summary>
		/// <returns> The top margin
		///        Unit: mm(* 100)
		/// </returns>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		

		#endregion

		#region Methods from BaseCode
		/// <summary>This method converts the argument of bar code data to the command of bar code.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data
		/// </param>
		/// <returns> Output command
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		public override byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte[] abyPrintCommand_PDF417;
			abyPrintCommand_PDF417 = new byte[0];
			byte[] abyPrintCommand_2DCode;
			abyPrintCommand_2DCode = new byte[0];
			if (abyBarCodeData == null)
			{
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "data");
			}
			
			// Both parts are reset before the split. A failed call therefore never leaves the
			// previous call's data for CheckSize to read.
			m_aby1stBarCodeData = new byte[0];
			m_aby2ndBarCodeData = new byte[0];

			// Every SYMBOLOGY_*_CC constant lies between 201 * 65536 and 201 * 65536 + 65535, so
			// this test admits only the composite family. Anything else throws below.
			if (HIWORD(m_iSymbologyType) == 201)
			{
				/* Divide the data for composite */
				SeparateCompositeData(abyBarCodeData);
				
				// The PDF417 part is validated before any linear command is built. Bad 2D data is
				// rejected before CheckSize or the margin setters change any state.
				CheckParameter_PDf417(m_aby1stBarCodeData);
				
				// The linear part is built first because its CheckSize call fills m_iModuleWidth,
				// m_iWidth and m_iHeight. The PDF417 command built afterwards writes that module
				// width into its own header.
				switch (m_iSymbologyType)
				{
					
					/* 2nd Data - EAN8 */
					case SYMBOLOGY_EAN8_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_EAN_8(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - EAN13 */
					case SYMBOLOGY_EAN13_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_EAN_13(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - UPCA */
					case SYMBOLOGY_UPCA_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_UPC_A(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - UPCE */
					case SYMBOLOGY_UPCE_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_UPC_E(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1 */
					case SYMBOLOGY_GS1DATABAR_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1T */
					case SYMBOLOGY_GS1DATABAR_TRUNCATED_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1_T(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1S */
					case SYMBOLOGY_GS1DATABAR_STACKED_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1_S(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1SO */
					case SYMBOLOGY_GS1DATABAR_S_CC:
					// The S and STACKED_OMNI symbologies both map to the stacked omnidirectional
					// builder.
					case SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1_S_O(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1L */
					case SYMBOLOGY_GS1DATABAR_LIMITED_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1_L(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1E */
					case SYMBOLOGY_GS1DATABAR_E_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1_E(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1ES */
					case SYMBOLOGY_GS1DATABAR_E_S_CC:
					// The E_S and EXPANDED_STACKED symbologies both map to the expanded stacked
					// builder.
					case SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS_E_S(m_aby2ndBarCodeData);
						break;
					
					
					/* 2nd Data - GS1-128 */
					case SYMBOLOGY_GS1_128_CC:
						
						abyPrintCommand_2DCode = CreateBarCodeCommand_GS1_128(m_aby2ndBarCodeData);
						break;
					
					
					/* Error */
					default: 
						
						/* illegal parameter */
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "symbology");
					
					
				}
				
				/* 1st Data - PDF417 */
				abyPrintCommand_PDF417 = CreateBarCodeCommand_PDF417(m_aby1stBarCodeData);
				
				/* Output command */
				abyOutputCommand = Append(abyPrintCommand_2DCode, abyPrintCommand_PDF417);
			}
			else
			{
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "symbology");
			}
			
			// The output holds the linear command first and the PDF417 command second.
			return abyOutputCommand;
		}
		
		/// <summary>Get height.
		/// 
		/// </summary>
		/// <returns> height (* 100 / mm)
		/// </returns>
		public override int GetHeight()
		{
			// The extra 2 matches the 2 that CheckSize subtracts when an HRI height is present.
			// Example: height 1000 and HRI height 300 give 1302.
			if (m_iText != jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE)
			{
				/* Calculate the height of HRI */
				return m_iHeight + GetHRIFontSizeY() + 2;
			}
			// With no HRI text the stored height is returned as it is, in 0.01 mm units.
			return m_iHeight;
		}
		
		/// <summary>Get left margin.
		/// 
		/// </summary>
		/// <returns> left margins (* 100 / mm)
		/// </returns>
		public override int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		/// <summary>Get right margin.
		/// 
		/// </summary>
		/// <returns> right margins (* 100 / mm)
		/// </returns>
		public override int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		/// <summary>Get width.
		/// 
		/// </summary>
		/// <returns> width(* 100 / mm)
		/// </returns>
		public override int GetWidth()
		{
			return m_iWidth;
		}

		
		/// <summary>Set the height of the barcode.
		/// 
		/// </summary>
		/// <param name="height">Height. (* 100 / mm) - Unit: 0,0 more than or 0.01mm
		/// </param>
		public override void  SetHeight(int height)
		{
			/* When the height is within the range */
			if (0 <= height && height <= m_iMaxHeight)
			{
				/* Set the height */
				m_iHeight = height;
				
				/* When the height is not within the range */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "height");
			}
		}
		
		
		/// <summary>Set height's upper limit value of barcode.
		/// 
		/// </summary>
		/// <param name="maxHeight">Upper limit value of height. (* 100/mm) - Unit: 0,0 more than or 0.01mm
		/// </param>
		public override void  SetMaxHeight(int maxHeight)
		{
			
			/* When the upper limit value of height greater than or equal to 0 */
			if (maxHeight >= 0)
			{
				/* When the upper limit value of height greater than or equal to 0 */
				m_iMaxHeight = maxHeight;
				
				/* When the upper limit value of height less than 0 */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "height");
			}
		}
		
		/// <summary>Set width's upper limit value of barcode.
		/// 
		/// </summary>
		/// <param name="maxWidth">Width upper limit value. (* 100 / mm) - Unit: 0,0 more than or 0.01mm
		/// </param>
		public override void  SetMaxWidth(int maxWidth)
		{
			
			/* When the upper limit value of width greater than or equal to 0 */
			if (maxWidth >= 0)
			{
				// Lowering the cap does not re-check a width already stored. CheckHeightWidth and
				// the CheckParameter_GS1* methods compare the two again at build time.
				m_iMaxWidth = maxWidth;
				
				/* when the upper limit value of width less than 0 */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "width");
			}
		}
		
		/// <summary> Set the minimum module size.
		/// 
		/// </summary>
		/// <param name="size">minimum module size. (* 100 / mm) - Unit: 0,0 more than or 0.01mm
		/// </param>
		public override void  SetMinimumModuleSize(int size)
		{
			/* Not implemented in this version */
		}
		
		/// <summary>Set width of barcode.
		/// 
		/// </summary>
		/// <param name="width">width. (* 100/mm) - Unit: 0,0 more than or 0.01mm
		/// </param>
		public override void  SetWidth(int width)
		{
			
			/* When the width is within the range */
			if (0 <= width && width <= m_iMaxWidth)
			{
				/* Set width */
				m_iWidth = width;
				
				/* When the width is not within the range */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "width");
			}
		}

		#endregion

		#region Methods from HriAttribute
		/// <summary>Get font's height.
		/// 
		/// </summary>
		/// <param name="iFontType">Font type
		/// </param>
		/// <returns> Font's height
		/// </returns>
		/// <exception cref="">PrintBarCodeException</exception>
		public override int GetFontHeight(int iFontType)
		{
			// Returns 0 for every font type.
			int iFontHeight = 0;
			
			/* Return the height of the font */
			return iFontHeight;
		}
		
		/// <summary>Set the font used on the barcode.
		/// 
		/// </summary>
		/// <param name="iFont">Font
		///     </param>
		public override void  SetFont(int iFont)
		{
			// HRI_FONT_DEFAULT (3) is not accepted here. GenerateCommand_GS1 can reach its default
			// case only if m_iFont was set some other way.
			if (iFont == HRI_FONT_A || iFont == HRI_FONT_B || iFont == HRI_FONT_C || iFont == HRI_FONT_D || iFont == HRI_FONT_E)
			{
				m_iFont = iFont;
			}
			else
			{
				// This exception carries the negated code, unlike every other
				// IllegalParameterException in this class.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-ILLEGAL_PARAMETER_CODE, "Can't use the font type.");
			}
		}
		
		#endregion

		#region Methods from SymbologyAttribute
		
		/// <summary>Set the symbology of barcode.
		/// 
		/// </summary>
		/// <param name="iSymbologyType">Symbology
		/// </param>
		public override void  SetSymbologyType(int iSymbologyType)
		{
			
			/* When the Symbol is within the range */
			if (iSymbologyType == SYMBOLOGY_EAN8_CC || iSymbologyType == SYMBOLOGY_EAN13_CC || iSymbologyType == SYMBOLOGY_UPCA_CC || iSymbologyType == SYMBOLOGY_UPCE_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_TRUNCATED_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_STACKED_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_S_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_LIMITED_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_E_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC || iSymbologyType == SYMBOLOGY_GS1DATABAR_E_S_CC || iSymbologyType == SYMBOLOGY_GS1_128_CC)
			{
				/* Set the Symbol */
				m_iSymbologyType = iSymbologyType;
				
				/* when the Symbol is a stacked, stacked omnidirectional or expanded stacked GS1 DataBar (RSS) */
				switch (m_iSymbologyType)
				{
					
					// For the stacked DataBar variants, HRI is turned off and both HRI sizes are
					// zeroed. CheckSize then reserves no HRI height for them.
					case SYMBOLOGY_GS1DATABAR_S_CC:
					case SYMBOLOGY_GS1DATABAR_E_S_CC:
					
					case SYMBOLOGY_GS1DATABAR_STACKED_CC:
					case SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC:
					case SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC:
						
						
						/* Set HRI position to PTR_BC_TEXT_NONE */
						m_iText = jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE;
						
						/* Set HRI horizontal size to 0 */
						m_iHRIFontSizeX = 0;
						
						/* Set HRI vertical size to 0 */
						m_iHRIFontSizeY = 0;
						
						break;
					
					
					// Every other composite symbology also starts with HRI off. A call to SetText
					// is needed to turn HRI on.
					default: 
						
						/* Set HRI position to PTR_BC_TEXT_NONE */
						m_iText = jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE;
						break;
					
				}
				
				/* When the Symbol is not within the range */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "symbology");
			}
		}
		#endregion
		
		#region Methods from TextAttribute
		
		/// <summary>Set the position that prints the HRI character
		/// 
		/// </summary>
		/// <param name="iText">The position of HRI</param>
		public override void  SetText(int iText)
		{
			
			/* when the Text is PTR_BC_TEXT_NONE */
			if (iText == jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE)
			{
				/* Set Text to default */
				m_iText = jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE;
				
				/* when the Text is PTR_BC_TEXT_ABOVE or PTR_BC_TEXT_BELOW */
			}
			else if (iText == jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_ABOVE || iText == jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_BELOW)
			{
				
				/* when the Symbol is a stacked, stacked omnidirectional or expanded stacked GS1 DataBar (RSS) */
				switch (m_iSymbologyType)
				{
					
					// Stacked DataBar variants ignore requests for HRI, so m_iText stays at none
					// for them.
					case SYMBOLOGY_GS1DATABAR_S_CC:
					case SYMBOLOGY_GS1DATABAR_E_S_CC:
					
					case SYMBOLOGY_GS1DATABAR_STACKED_CC:
					case SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC:
					case SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC:
						
						/* Set Text to PTR_BC_TEXT_NONE */
						m_iText = jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE;
						break;
					
					
					// ABOVE is stored as BELOW, so the HRI is always placed below. The outcome
					// depends on the symbology set at that moment, so SetSymbologyType should be
					// called before SetText.
					default: 
						
						/* Set Text to PTR_BC_TEXT_BELOW */
						m_iText = jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_BELOW;
						break;
					
				}
				
				/* when the Text is not within the range */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "textPosition");
			}
		}

		#endregion
		
		/// <summary>Set the dot(X direction) of printer
		/// 
		/// </summary>
		/// <param name="iPrintDpi">the dots(X direction) of printer
		/// </param>
		public virtual void  SetPrintDpiX(int iPrintDpi)
		{
			/* DpiX greater than or equal to 0 */
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiX = iPrintDpi;
				
				/* DpiX less than 0 */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "PrintDpiX");
			}
		}
		
		/// <summary>Set the dot(Y direction) of printer
		/// 
		/// </summary>
		/// <param name="iPrintDpi">the dots(Y direction) of printer
		/// </param>
		public virtual void  SetPrintDpiY(int iPrintDpi)
		{
			/* DpiY greater than or equal to 0 */
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiY = iPrintDpi;
				
				/* DpiY less than 0 */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "PrintDpiY");
			}
		}
		
		/// <summary>Set the print area(X direction)
		/// 
		/// </summary>
		/// <param name="iPrintArea">print area(X direction)
		/// </param>
		public virtual void  SetPrintAreaX(int iPrintArea)
		{
			
			/* PintAreaX greater than or equal to 0 */
			if (iPrintArea >= 0)
			{
				m_iPrintAreaX = iPrintArea;
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "PrintAreaX");
			}
		}
		
		/// <summary>Set the print area(Y direction)
		/// 
		/// </summary>
		/// <param name="iPrintArea">print area(Y direction)
		/// </param>
		public virtual void  SetPrintAreaY(int iPrintArea)
		{
			
			/* PintAreaY greater than or equal to 0 */
			if (iPrintArea >= 0)
			{
				m_iPrintAreaY = iPrintArea;
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "PrintAreaY");
			}
		}
		
		/// <summary>Set HRI Font horizontal size
		/// 
		/// </summary>
		/// <param name="iFontSize">HRI Font horizontal size</param>
		public virtual void  SetHRIFontSizeX(int iFontSize)
		{
			/* FontSize greater than or equal to 0 */
			if (iFontSize >= 0)
			{
				/* when the Symbol is a stacked, stacked omnidirectional or expanded stacked GS1 DataBar (RSS) */
				switch (m_iSymbologyType)
				{
					
					// For stacked variants the HRI size is forced to 0 whatever is passed in. This
					// is decided by the symbology current at the time of the call.
					case SYMBOLOGY_GS1DATABAR_S_CC:
					case SYMBOLOGY_GS1DATABAR_E_S_CC:
					
					case SYMBOLOGY_GS1DATABAR_STACKED_CC:
					case SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC:
					case SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC:
						
						/* Set HRI horizontal size to 0 */
						m_iHRIFontSizeX = 0;
						break;
					
					
					// For other symbologies the given size is stored as is. Zero is accepted.
					default: 
						
						/* Set HRI horizontal size to HRI Font horizontal size */
						m_iHRIFontSizeX = iFontSize;
						break;
					
				}
				
				/* when the FontSize is less than 0 */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "HRIFontSizeX");
			}
		}
		
		/// <summary>Set HRI Font vertical size
		/// 
		/// </summary>
		/// <param name="iFontSize">HRI Font vertical size</param>
		public virtual void  SetHRIFontSizeY(int iFontSize)
		{
			/* FontSize greater than or equal to 0 */
			if (iFontSize >= 0)
			{
				/* when the Symbol is a stacked, stacked omnidirectional or expanded stacked GS1 DataBar (RSS) */
				switch (m_iSymbologyType)
				{
					
					// Same rule as SetHRIFontSizeX. A stacked symbology chosen after this call
					// zeros the size again.
					case SYMBOLOGY_GS1DATABAR_S_CC:
					case SYMBOLOGY_GS1DATABAR_E_S_CC:
					
					case SYMBOLOGY_GS1DATABAR_STACKED_CC:
					case SYMBOLOGY_GS1DATABAR_STACKED_OMNI_CC:
					case SYMBOLOGY_GS1DATABAR_EXPANDED_STACKED_CC:
						
						/* Set HRI vertical size to 0 */
						m_iHRIFontSizeY = 0;
						break;
					
					
					// This value is subtracted from the computed height in CheckSize and added
					// back in GetHeight.
					default: 
						
						/* Set HRI vertical size to HRI Font vertical size */
						m_iHRIFontSizeY = iFontSize;
						break;
					
				}
				
				/* when the FontSize is less than 0 */
			}
			else
			{
				
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "HRIFontSizeY");
			}
		}
		
		/// <summary>This method divides the bar code data for composite
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">Bar code data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual void  SeparateCompositeData(byte[] abyBarCodeData)
		{
			// The input uses "\|" to split the PDF417 part from the linear part, and "\\" as an
			// escaped backslash.
			int i = 0;
			int iSeparaterCount = 0;
			int nBarCodeDataNum = abyBarCodeData.Length;
			
			
			/* Search the number of separaters in barcode data */
			for (i = 0; i < nBarCodeDataNum; i++)
			{
				// The bound check keeps i + 1 inside the array when a backslash is the last byte.
				if (i + 1 < nBarCodeDataNum)
				{
					/* case \| */
					if (abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_2)
					{
						// Each "\|" adds 1 to the count.
						iSeparaterCount += 1;
					}
					/* case \\ */
					else if (abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_1)
					{
						// Each "\\" adds 2, so only input with exactly one "\|" and no "\\" pair
						// passes the check below.
						iSeparaterCount += 2;
					}
				}
			}
			
			/* When the Separater is not exist or multiple exist */
			if (iSeparaterCount != 1)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			
			/* Get the location of separater */
			for (i = 0; i < nBarCodeDataNum; i++)
			{
				/* Detect \| */
				if (abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_2)
				{
					// After the loop, i is the index of the backslash in "\|". Bytes 0..i-1 are
					// the PDF417 part, and the linear part starts at i + 2.
					break;
				}
			}
			
			/* Create 1st barcode data */
			m_aby1stBarCodeData = new byte[i];
			/* Create 2nd barcode data */
			m_aby2ndBarCodeData = new byte[nBarCodeDataNum - i - 2];
			
			/* Leave barcode data for PDF417(delimit array data) */
			int iBuffCnt = 0;
			/* Separater checking */
			int iBuffCnt2 = i + 2;
			// iBuffCnt2 - 2 equals the separator index, so this loop copies only bytes that come
			// before "\|".
			i = 0;
			/* PDF417 data */
			while (i < iBuffCnt2 - 2)
			{
				/* Detect \\ */
				if (i + 1 < iBuffCnt2 - 2 && abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_1)
				{
					// On "\\", the first backslash is skipped and only the second is kept.
					i++;
				}
				
				/* Retain */
				m_aby1stBarCodeData[iBuffCnt] = abyBarCodeData[i];
				// i moves forward one more on top of any skip, so each "\\" pair costs two input
				// bytes and gives one output byte.
				i++;
				iBuffCnt++;
			}
			
			// The output counter restarts at 0 because the second part is written into its own
			// array.
			iBuffCnt = 0;
			// Copying resumes just after the two separator bytes.
			i = iBuffCnt2;
			/* Composite data */
			while (i < abyBarCodeData.Length)
			{
				/* Detect \\ */
				if (i + 1 < abyBarCodeData.Length && abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_1)
				{
					// The same unescape as for the PDF417 part. The bound check stops a backslash
					// in the last byte from reading past the end.
					i++;
				}
				
				/* Retain */
				m_aby2ndBarCodeData[iBuffCnt] = abyBarCodeData[i];
				i++;
				iBuffCnt++;
			}
		}
		
		/// <summary> This method converts the argument of bar code data to the command of PDF417 barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of PDF417 barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_PDF417(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			// '1' as the type marks the PDF417 command. GenerateCommand_GS1 appends the execute
			// block only for this type.
			byte bType = (byte) ('1');
			byte bSimbol = (byte) ('A');
			
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate Command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		
		/// <summary> This method converts the argument of bar code data to the command of EAN8 barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of EAN8 barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_EAN_8(byte[] abyBarCodeData)
		{
			
			byte[] abyOutputCommand = new byte[0];
			int iModWidth = 0;
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('A');
			
			/* EAN8 QuiertZone */
			int iAboveQZ = 7;
			int iBelowQZ = 7;
			
			
			/* Check of height and width */
			CheckHeightWidth();
			
			/* Check length */
			CheckLength(abyBarCodeData.Length, 7, 7);
			
			/* Check data */
			CheckDataNum(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Module width */
			iModWidth = m_iModuleWidth;
			
			/* Check QuietZone */
			CheckQuietZone(iAboveQZ, iBelowQZ, iModWidth);
			
			/* Generate Command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}

		/// <summary> This method converts the argument of bar code data to the command of EAN13 barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of EAN13 barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_EAN_13(byte[] abyBarCodeData)
		{
			
			/* EAN13 command */
			byte[] abyOutputCommand = new byte[0];
			int iModWidth = 0;
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('B');
			
			/* EAN13 QuiertZone */
			int iAboveQZ = 11;
			int iBelowQZ = 7;
			
			/* Check weight and height */
			CheckHeightWidth();
			
			/* Check length */
			CheckLength(abyBarCodeData.Length, 12, 12);
			
			/* Check barcode data */
			CheckDataNum(abyBarCodeData);
			
			/* Check barcode size */
			CheckSize();
			
			/* Set module width */
			iModWidth = m_iModuleWidth;
			
			/* Check QuietZone */
			CheckQuietZone(iAboveQZ, iBelowQZ, iModWidth);
			
			/* Generate EAN13 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}


		/// <summary> This method converts the argument of bar code data to the command of UPC_A barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of UPC_A barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_UPC_A(byte[] abyBarCodeData)
		{
			
			
			byte[] abyOutputCommand = new byte[0];
			int iModWidth = 0;
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('C');
			
			/* UPCA QuiertZone */
			int iAboveQZ = 11;
			int iBelowQZ = 7;
			
			/* Hight & check weight */
			CheckHeightWidth();
			
			/* Check length */
			CheckLength(abyBarCodeData.Length, 11, 11);
			
			/* Check barcode data */
			CheckDataNum(abyBarCodeData);
			
			/* Check barcode size */
			CheckSize();
			
			/* Module witdh */
			iModWidth = m_iModuleWidth;
			
			/* Check QuietZone */
			CheckQuietZone(iAboveQZ, iBelowQZ, iModWidth);
			
			/* Created UPCA command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		

		/// <summary> This method converts the argument of bar code data to the command of UPCE barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of UPCE barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_UPC_E(byte[] abyBarCodeData)
		{
			
			
			byte[] abyOutputCommand = new byte[0];
			int iModWidth = 0;
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('D');
			
			/* UPCE QuiertZone */
			int iAboveQZ = 11;
			int iBelowQZ = 7;
			
			/* Hight & check weight */
			CheckHeightWidth();
			
			/* Exchanging simbol when UPCE0NSC type */
			if (abyBarCodeData.Length == 11)
			{
				if (abyBarCodeData[0] != (byte) ('0'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				bSimbol = (byte) ('E');
			}
			
			/* Check DataLenth */
			if (abyBarCodeData.Length != 6 && abyBarCodeData.Length != 11)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			/* Check barcode data */
			CheckParameter_UPCE(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Set module width */
			iModWidth = m_iModuleWidth;
			
			/* Check QuietZone */
			CheckQuietZone(iAboveQZ, iBelowQZ, iModWidth);
			
			/* Generate command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		

		/// <summary> This method converts the argument of bar code data to the command of GS1 barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('F');

			/* Check barcode data */
			CheckParameter_GS1(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		

		/// <summary> This method converts the argument of bar code data to the command of GS1 truncated barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 truncated barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_T(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('G');

			/* Check barcode data */
			CheckParameter_GS1(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		
		/// <summary> This method converts the argument of bar code data to the command of GS1 stacked barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 stacked barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_S(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('H');
			
			/* Check barcode data */
			CheckParameter_GS1(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		

		/// <summary> This method converts the argument of bar code data to the command of GS1 limited barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 limited barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_L(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('J');

			/* Check barcode data */
			CheckParameter_GS1_L(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}

		/// <summary> This method converts the argument of bar code data to the command of GS1 stacked omnidirectional barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 stacked omnidirectional barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_S_O(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('I');

			/* Check barcode data */
			CheckParameter_GS1(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		
		/// <summary> This method converts the argument of bar code data to the command of GS1 expanded barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 expanded barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_E(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('K');

			/* Check barcode data */
			CheckParameter_GS1_E(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}

		/// <summary> This method converts the argument of bar code data to the command of GS1 expanded stacked barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 expanded stacked barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS_E_S(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('L');

			/* Check barcode data */
			CheckParameter_GS1_E_S(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		
		/// <summary> This method converts the argument of bar code data to the command of GS1 128 barcode.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <returns> command of GS1 128 barcode
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_128(byte[] abyBarCodeData)
		{
			byte[] abyOutputCommand = new byte[0];
			byte bType = (byte) ('0');
			byte bSimbol = (byte) ('M');

			/* Check barcode data */
			CheckParameter_GS1_128(abyBarCodeData);
			
			/* Check size */
			CheckSize();
			
			/* Check QuietZone */
			CheckQuietZone();
			
			/* Generate GS1 command */
			abyOutputCommand = GenerateCommand_GS1(abyBarCodeData, bType, bSimbol);
			
			return abyOutputCommand;
		}
		
		
		/// <summary> Check  the height and width of the barcode.
		/// 
		/// </summary>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected override void  CheckHeightWidth()
		{
			/* When the width is greater than the width cap */
			if (m_iWidth > m_iMaxWidth)
			{
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "width");
			}
		}

		/// <summary> Check whether the barcode's data for UPC-E is valid.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data</param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected override void  CheckParameter_UPCE(byte[] abyBarCodeData)
		{
			
			/* When the length of barcode data is 6 */
			if (abyBarCodeData.Length == 6)
			{
				/* Check data */
				CheckDataNum(abyBarCodeData);
				
				/* When the length of barcode data is 11. */
			}
			else if (abyBarCodeData.Length == 11)
			{
				
				// Each upce11Types row has 11 [min, max] pairs, one for each input position. The
				// data is valid if every byte falls inside the pairs of at least one row. The
				// byte-to-char comparison works on character codes.
				bool bextraCheck = false;
				
				/*May the input before / Data type decision */
				for (int i = 0; i < UPCE11TYPECOUNT; i++)
				{
					// Reset for each row. A single byte outside its range rules that row out.
					bextraCheck = true;
					for (int j = 0; j < 11; j++)
					{
						/* Match input data type  */
						if (abyBarCodeData[j] < upce11Types[i][j][0] || abyBarCodeData[j] > upce11Types[i][j][1])
						{
							// There is no early exit from the inner loop. The row is simply marked
							// as not matching.
							bextraCheck = false;
						}
					}
					/* Match input data type  */
					if (bextraCheck)
					{
						/* Data is correct */
						break;
					}
				}
				
				/* Determine parameters  */
				if (!bextraCheck)
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				
				/* Cheking barcode data length */
			}
			else
			{
				
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
		}
		
		/// <summary> Check whether the barcode's data for GS1 is valid.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected internal virtual void  CheckParameter_GS1(byte[] abyBarCodeData)
		{
			
			/* When the barcode data length is not 13 */
			if (abyBarCodeData.Length != 13)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			/* When the width is greater than the width cap */
			if (m_iWidth > m_iMaxWidth)
			{
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "width");
			}
			
			/* When the barcode data is not numeric character */
			for (int i = 0; i < abyBarCodeData.Length; i++)
			{
				// All 13 bytes must be the characters '0' to '9'.
				if (abyBarCodeData[i] < (byte) ('0') || abyBarCodeData[i] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
			}
		}
		
		/// <summary> Check whether the barcode's data for GS1 limited is valid.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected internal virtual void  CheckParameter_GS1_L(byte[] abyBarCodeData)
		{
			
			/* When the barcode data length is not 13*/
			if (abyBarCodeData.Length != 13)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			/* When the width is greater than the width cap*/
			if (m_iWidth > m_iMaxWidth)
			{
				/* illegal parameter */
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(ILLEGAL_PARAMETER_CODE, "width");
			}
			
			/* When the barcode data is neither 0 nor 1 */
			if (abyBarCodeData[0] != (byte) ('0') && abyBarCodeData[0] != (byte) ('1'))
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			/* When the barcode data is not 0 to 9 */
			for (int i = 1; i < abyBarCodeData.Length; i++)
			{
				if (abyBarCodeData[i] < (byte) ('0') || abyBarCodeData[i] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
			}
		}
		

		/// <summary> Check whether the barcode's data for GS1 expanded is valid.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected internal virtual void  CheckParameter_GS1_E(byte[] abyBarCodeData)
		{
			
			// Length must be 2..255.
			int nBarCodeDataNum_Ext = abyBarCodeData.Length;
			
			/* When the bar code data numbers are less than 2 or great than 255 */
			if (nBarCodeDataNum_Ext < 2 || nBarCodeDataNum_Ext > 255)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			// j is the index where free-form checking starts: 2 after two leading digits, or 3
			// after '(' and two digits.
			int j = 0;
			
			
			/* When the first barcode data is not '(' */
			if (abyBarCodeData[0] != (byte) ('('))
			{
				if (abyBarCodeData[0] < (byte) ('0') || abyBarCodeData[0] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[1] < (byte) ('0') || abyBarCodeData[1] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				j = 2;
			}
			else
			{
				if (abyBarCodeData[1] < (byte) ('0') || abyBarCodeData[1] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[2] < (byte) ('0') || abyBarCodeData[2] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				j = 3;
			}
			
			// Allowed bytes are space through '"', '%' through '?', 'A' to 'Z', '_' and 'a' to
			// 'z'.
			for (int i = j; i < nBarCodeDataNum_Ext; i++)
			{
				/* Check the following characters  SP - " % - ? A - Z _ a - z */
				if ((abyBarCodeData[i] < 0x20 || abyBarCodeData[i] > 0x22) && (abyBarCodeData[i] < 0x25 || abyBarCodeData[i] > 0x3F) && (abyBarCodeData[i] < 0x41 || abyBarCodeData[i] > 0x5A) && (byte) ('_') != abyBarCodeData[i] && (abyBarCodeData[i] < 0x61 || abyBarCodeData[i] > 0x7A))
				{
					if (i + 1 < nBarCodeDataNum_Ext)
					{
						// The only other byte allowed is '{' when '1' follows it. The pair is
						// consumed as a unit, which is why i is advanced one extra step.
						if (abyBarCodeData[i] == 0x7B && abyBarCodeData[i + 1] == 0x31)
						{
							i++;
						}
						else
						{
							/* illegal parameter */
							throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
						}
					}
					else
					{
						/* illegal parameter */
						throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
					}
				}
			}
		}
		

		/// <summary> Check whether the barcode's data for GS1 expanded stacked is valid.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected internal virtual void  CheckParameter_GS1_E_S(byte[] abyBarCodeData)
		{
			// This applies the same rules as CheckParameter_GS1_E, except that '{' may also be
			// followed by '(' or ')'.
			int nBarCodeDataNum_Ext = abyBarCodeData.Length;
			
			/* When the bar code data numbers are less than 2 or great than 255*/
			if (nBarCodeDataNum_Ext < 2 || nBarCodeDataNum_Ext > 255)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			int j = 0;
			
			
			/* When the first barcode data is not '(' */
			if (abyBarCodeData[0] != (byte) ('('))
			{
				if (abyBarCodeData[0] < (byte) ('0') || abyBarCodeData[0] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[1] < (byte) ('0') || abyBarCodeData[1] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				j = 2;
			}
			else
			{
				if (abyBarCodeData[1] < (byte) ('0') || abyBarCodeData[1] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[2] < (byte) ('0') || abyBarCodeData[2] > (byte) ('9'))
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				j = 3;
			}
			
			for (int i = j; i < nBarCodeDataNum_Ext; i++)
			{
				/* Check the following characters  SP - " % - ? A - Z _ a - z */
				if ((abyBarCodeData[i] < 0x20 || abyBarCodeData[i] > 0x22) && (abyBarCodeData[i] < 0x25 || abyBarCodeData[i] > 0x3F) && (abyBarCodeData[i] < 0x41 || abyBarCodeData[i] > 0x5A) && (byte) ('_') != abyBarCodeData[i] && (abyBarCodeData[i] < 0x61 || abyBarCodeData[i] > 0x7A))
				{
					if (i + 1 < nBarCodeDataNum_Ext)
					{
						// The pairs "{1", "{(" and "{)" are each consumed as two bytes.
						if ((abyBarCodeData[i] == 0x7B && abyBarCodeData[i + 1] == 0x31) || (abyBarCodeData[i] == 0x7B && abyBarCodeData[i + 1] == 0x28) || (abyBarCodeData[i] == 0x7B && abyBarCodeData[i + 1] == 0x29))
						{
							i++;
						}
						else
						{
							/* illegal parameter */
							throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
						}
					}
					else
					{
						/* illegal parameter */
						throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
					}
				}
			}
		}
		
		/// <summary> Check whether the barcode's data for GS1-128 is valid.
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">bar code data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected internal virtual void  CheckParameter_GS1_128(byte[] abyBarCodeData)
		{
			
			// Length must be 3..255. Lengths 3, 4 and 6 are then rejected as well, so the shortest
			// accepted input has 5 bytes.
			int nBarCodeDataNum_128 = abyBarCodeData.Length;
			
			/* When the bar code data numbers are less than 3 or great than 255 */
			if (nBarCodeDataNum_128 < 3 || nBarCodeDataNum_128 > 255)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			/* When the bar code data is 3, 4, 6 */
			if (nBarCodeDataNum_128 == 3 || nBarCodeDataNum_128 == 4 || nBarCodeDataNum_128 == 6)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			/* When the barcode data is less than 0 or greater than 127 */
			for (int i = 0; i < nBarCodeDataNum_128; i++)
			{
				if (abyBarCodeData[i] < 0 || abyBarCodeData[i] > 127)
				{
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
				
				/* When the barcode data is '{' */
				if (abyBarCodeData[i] == 0x7B)
				{
					// A '{' in the last byte has no partner and is rejected.
					if (i < abyBarCodeData.Length - 1)
					{
						
						/* When the next barcode data is '1','3','(',')','{','*' */
						if (abyBarCodeData[i + 1] == 0x31 || abyBarCodeData[i + 1] == 0x33 || abyBarCodeData[i + 1] == 0x28 || abyBarCodeData[i + 1] == 0x29 || abyBarCodeData[i + 1] == 0x7B || abyBarCodeData[i + 1] == 0x2A)
						{
							// A pair may not leave exactly one byte after it. Example: in a 5-byte
							// input, a pair at index 2 leaves 5 - 4 = 1 byte, which is rejected.
							if (abyBarCodeData.Length - (i + 2) == 1)
							{
								/* illegal parameter */
								throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
							}
							/* Modified for begin is "{1" */
							else if (i < 2)
							{
								/* illegal parameter */
								throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
							}
							// This skips the second byte of the pair, so "{{" counts as one
							// escaped pair and not as two openers.
							i++;
						}
						else
						{
							/* illegal parameter */
							throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
						}
					}
					else
					{
						/* illegal parameter */
						throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
					}
				}
			}
		}
		
		/// <summary> Create barcode command for GS1 barcode
		/// 
		/// </summary>
		/// <param name="abyBarCodeData">barcode data
		/// </param>
		/// <param name="bType">type for SetSymbol
		/// </param>
		/// <param name="bSimbol">symbol
		/// </param>
		/// <returns> barcode command 
		/// </returns>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual byte[] GenerateCommand_GS1(byte[] abyBarCodeData, byte bType, byte bSimbol)
		{
			byte[] abyOutputCommand;
			abyOutputCommand = new byte[0];
			int nBarCodeDataNum = abyBarCodeData.Length;
			// The 5 covers the five header bytes that follow the length field. Example: 13 data
			// bytes give 18, so L = 18 and H = 0. 300 data bytes give 305, so L = 49 and H = 1.
			int nDataLength_L = (nBarCodeDataNum + 5) % 256;
			int nDataLength_H = (nBarCodeDataNum + 5) / 256;
			// The width is sent low byte first. Example: 600 gives L = 88, H = 2.
			int iWidth_L = m_iWidth % 256;
			int iWidth_H = m_iWidth / 256;
			byte bHri = 0;
			byte[] abyPrintArea;
			byte[] abyWidth;
			byte[] abyHriSize;
			byte[] abySetSymbol;
			byte[] abyExecute;
			
			/* Convert HRIFont */
			switch (m_iFont)
			{
				
				/* FONT_A */
				case HRI_FONT_A: 
					/* Convert HRIFont */
					bHri = 1;
					break;
				
				
				/* FONT_B */
				case HRI_FONT_B: 
					
					/* Convert HRIFont */
					bHri = 2;
					break;
				
				
				/* FONT_C */
				case HRI_FONT_C: 
					
					/* Convert HRIFont */
					bHri = 3;
					break;
				
				
				/* FONT_D */
				case HRI_FONT_D: 
					
					/* Convert HRIFont */
					bHri = 4;
					break;
				
				
				/* FONT_E */
				case HRI_FONT_E: 
					
					/* Convert HRIFont */
					bHri = 5;
					break;
				
				
				/* Free font */
				case HRI_FONT_DEFAULT: 
					
					/* Nothing */
					break;
				}
			/* Convert HRIText */
			int iText = m_iText;
			
			// When HRI text is off, the HRI byte is forced to 0 whatever font is selected.
			switch (iText)
			{
				
				/* TEXT_NONE */
				case jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE: 
					
					/* Convert hri selecting position */
					bHri = 0;
					break;
				}
			
			/* Setting print area */
			byte[] abyBuffer1 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x43, 0x00};
			// Only the low 8 bits of the module width are sent.
			abyBuffer1[7] = (byte) m_iModuleWidth;
			abyPrintArea = abyBuffer1;
			
			/* Setting width */
			byte[] abyBuffer2 = new byte[]{0x1D, 0x28, 0x6B, 0x04, 0x00, 0x34, 0x47, 0x00, 0x00};
			abyBuffer2[7] = (byte) iWidth_L;
			abyBuffer2[8] = (byte) iWidth_H;
			abyWidth = abyBuffer2;
			
			/* Select HRI character */
			byte[] abyBuffer3 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x48, 0x00};
			abyBuffer3[7] = bHri;
			abyHriSize = abyBuffer3;
			
			/* Setting barcode command */
			byte[] abyBuffer4 = new byte[]{0x1D, 0x28, 0x6B, 0x00, 0x00, 0x34, 0x50, 0x30, 0x00, 0x00};
			// Offsets 3 and 4 are the length field computed above. Offsets 8 and 9 carry the type
			// and symbol passed in.
			abyBuffer4[3] = (byte) nDataLength_L;
			abyBuffer4[4] = (byte) nDataLength_H;
			abyBuffer4[8] = bType;
			abyBuffer4[9] = bSimbol;
			abySetSymbol = abyBuffer4;
			
			/* Append print programing commands */
			abyOutputCommand = Append(abyOutputCommand, abyPrintArea);
			/* Width is set only for expanded stacked */
			if (bSimbol == (byte) ('L'))
			{
				abyOutputCommand = Append(abyOutputCommand, abyWidth);
			}
			abyOutputCommand = Append(abyOutputCommand, abyHriSize);
			abyOutputCommand = Append(abyOutputCommand, abySetSymbol);
			// The data is sent as the raw bytes, after the separator has been taken out and the
			// "\\" escapes reduced.
			abyOutputCommand = Append(abyOutputCommand, abyBarCodeData);
			
			/* PDF417 */
			if (bType == (byte) ('1'))
			{
				/* Execute command */
				byte[] abyBuffer5 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x51, 0x30};
				abyExecute = abyBuffer5;
				/* Append execute command with barcode command */
				abyOutputCommand = Append(abyOutputCommand, abyExecute);
			}
			
			return abyOutputCommand;
		}
		
		/// <summary> Check  PDF417 type of barcode data</summary>
		/// <param name="abyBarCodeData">PDF417 barcode data
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException </exception>
		protected internal virtual void  CheckParameter_PDf417(byte[] abyBarCodeData)
		{
			/* PDF417 */
			int nBarCodeDataNum_PDF = abyBarCodeData.Length;
			
			/* Barcode data number is between 3 and 2361 */
			if (nBarCodeDataNum_PDF < 3 || nBarCodeDataNum_PDF > 2361)
			{
				/* illegal parameter */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
			}
			
			// The PDF417 part allows the same character set as the GS1 expanded checks, but with
			// no '{' pairs at all.
			CheckDataNum_PFD417(abyBarCodeData);
		}
		
		/// <summary> Check barcode data</summary>
		/// <param name="abyBarCodeData">bar cod
		/// </param>
		/// <exception cref="">jp.co.mivolix.uposcommon.IllegalParameterException</exception>
		protected internal virtual void  CheckDataNum_PFD417(byte[] abyBarCodeData)
		{
			for (int i = 0; i < abyBarCodeData.Length; i++)
			{
				/* Check the following characters  SP - " % - ? A - Z _ a - z */
				if ((abyBarCodeData[i] < 0x20 || abyBarCodeData[i] > 0x22) && (abyBarCodeData[i] < 0x25 || abyBarCodeData[i] > 0x3F) && (abyBarCodeData[i] < 0x41 || abyBarCodeData[i] > 0x5A) && (byte) ('_') != abyBarCodeData[i] && (abyBarCodeData[i] < 0x61 || abyBarCodeData[i] > 0x7A))
				{
					
					/* illegal parameter */
					throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" parameter is illegal.");
				}
			}
		}
		
		
		/// <summary> Check PrintModuleSize</summary>
		/// <exception cref="">jp.co.mivolix.uposcommon.ExtendedException</exception>
		protected internal virtual void  CheckSize()
		{
			CompositInputStruct inputStruct = new CompositInputStruct();
			BarcodeOutputStruct outputStruct = new BarcodeOutputStruct();
			
			inputStruct.iBarcodeType = m_iSymbologyType;
			// Both parts are passed as UTF-8 strings along with their byte counts. This relies on
			// SeparateCompositeData having already filled both arrays.
			inputStruct.pPDFData = System.Text.Encoding.UTF8.GetString(m_aby1stBarCodeData);
			inputStruct.pCompositData = System.Text.Encoding.UTF8.GetString(m_aby2ndBarCodeData);
			inputStruct.iPDFDataSize = m_aby1stBarCodeData.Length;
			inputStruct.iCompositDataSize = m_aby2ndBarCodeData.Length;
			inputStruct.iBarcodeSizeX = m_iWidth;
			inputStruct.iBarcodeSizeY = m_iHeight;
			inputStruct.iResolutionX = m_iPrintDpiX;
			inputStruct.iResolutionY = m_iPrintDpiY;
			inputStruct.iPrintAreaX = m_iPrintAreaX;
			inputStruct.iPrintAreaY = m_iPrintAreaY;
			inputStruct.iHRIFontSizeX = m_iHRIFontSizeX;
			inputStruct.iHRIFontSizeY = m_iHRIFontSizeY;
			
			/* Calculate barcodesize and modulewidth size */
			long lRet = 0;
			// Any nonzero return means the symbol does not fit within the given size, resolution
			// and print area.
			lRet = NativeCodeInfo.EncodeCompositBarcode(inputStruct, outputStruct);
			if (lRet != 0L)
			{
				/* illegal */
				throw new PrintBarCodeException(ILLEGAL_PARAMETER_CODE, "\"data\" is too big to fit in"+" the form.");
			}
			
			// Module width and size are both overwritten with the computed values. The
			// CheckQuietZone call that follows uses this module width.
			m_iModuleWidth = outputStruct.iBarcodeModuleSize;
			
			/* Setting barcode size */
			m_iWidth = outputStruct.iBarcodeSizeX;
			// The HRI height, plus a 2-unit gap when there is one, is taken out here. GetHeight
			// adds the same amount back.
			m_iHeight = outputStruct.iBarcodeSizeY - m_iHRIFontSizeY;
			if (m_iHRIFontSizeY > 0)
			{
				m_iHeight -= 2;
			}
		}
		
		/// <summary> Check MarginArea of barcode</summary>
		protected internal virtual void  CheckQuietZone()
		{
			
			/* Setting left margin */
			m_iLeftMargin = m_iModuleWidth;
			
			/* Setting right margin */
			m_iRightMargin = m_iModuleWidth;
			
			/* Setting top margin */
			m_iTopMargin = m_iModuleWidth;
			
			/* Setting bottom margin */
			m_iBottomMargin = m_iModuleWidth;
		}
		
		/// <summary>
		/// Append barcode data and barcode command
		/// </summary>
		/// <param name="aby1">barcode data</param>
		/// <param name="aby2">barcode command</param>
		/// <returns>
		///  Append barcode data and barcode command
		/// </returns>
		protected override byte[] Append(byte[] aby1, byte[] aby2)
		{
			// A new array is always returned. Neither input is changed.
			int iData1 = aby1.Length;
			int iData2 = aby2.Length;
			
			/* para1 and para2 Append */
			byte[] aby = new byte[iData1 + iData2];
			System.Array.Copy(aby1, 0, aby, 0, iData1);
			System.Array.Copy(aby2, 0, aby, iData1, iData2);
			
			return aby;
		}
		
		/// <summary>
		/// Get AboveLine
		/// </summary>
		/// <returns>
		/// Composite = 0
		/// </returns>
		public virtual int GetAboveLine()
		{
			// Composite barcodes report no space above the baseline.
			return 0;
		}
		
		/// <summary>
		/// Get BelowLine
		/// </summary>
		/// <returns>
		/// Composite barcodes use a height + HRI FontSize
		/// </returns>
		public virtual int GetBelowLine()
		{
			// GetHeight already includes the HRI height and gap. Example: height 1000 and HRI
			// height 300 give 1302.
			if (m_iText != jp.co.mivolix.uposcommon.POSPrinterConst.PTR_BC_TEXT_NONE)
			{
				/* Calculate HRI height */
				return GetHeight();
			}
			return GetHeight();
		}
	}
}
