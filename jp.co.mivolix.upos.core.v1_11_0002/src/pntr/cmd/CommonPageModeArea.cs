using System;
using System.Drawing;
using System.Collections;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
	/// <p>Base class that runs page mode printing.</p>
	/// <p>There is not command or attribute depending on the maker, and so operates as a standard standard Page Mode class.
	/// The normal printing command of MIVOLIX is supported.</p>
	/// </summary>
	/// <implements>None</implements>
	/// <since>1.3.0002 - </since>
	public class CommonPageModeArea : BasePageModeArea
	{
		#region Constant

		// Cancel ESC character string
		/// <summary>
		/// Constant for ESC command to disable font bold settings
		/// </summary>
		protected const string ESC_BOLD_CANCEL = "!bC";
		/// <summary>
		/// Constant for ESC command to disable font italic(inclined) settings
		/// </summary>
		protected const string ESC_ITALIC_CANCEL = "!iC";
		/// <summary>
		/// Constant for ESC command to disable the setting of reverse letter font
		/// </summary>
		protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";
		/// <summary>
		/// Constant for ESC command to disable superscript setting of font
		/// </summary>
		protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";
		/// <summary>
		/// Constant for ESC command to disable subscript setting of font
		/// </summary>
		protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";
		#endregion // Constant

		#region Class members

		// Page mode area1. The value does not change when "SetDestination" is executed.
		/// <summary>
		/// Station from which a printing command of the page mode is output
		/// </summary>
		protected int m_iStationIndex;
		/// <summary>
		/// Pixel density(Climax-24(0), or Climax-34(1))
		/// </summary>
		protected int m_iDensity;
		/// <summary>
		/// Printing field width(DeviceUnit of X axial)
		/// </summary>
		protected int m_iPageModeWidth;
		/// <summary>
		/// Printing field depth(DeviceUnit of Y axial)
		/// </summary>
		protected int m_iPageModeHeight;

		// Page mode area2. The value changes when "SetDestination" is executed.
		/// <summary>
		/// Horizontal distance between P.O.P. and referential angle in the actual direction of setting (dot)
		/// </summary>
		protected int m_iPageModePrintAreaX;
		/// <summary>
		/// Vertical distance between P.O.P. and referential angle in the actual direction of setting (dot)
		/// </summary>
		protected int m_iPageModePrintAreaY;
		/// <summary>
		/// Printing field width in the actual direction of setting (dot)
		/// </summary>
		protected int m_iPageModePrintAreaWidth;
		/// <summary>
		/// Printing field depth in the actual direction of setting (dot)
		/// </summary>
		protected int m_iPageModePrintAreaHeight;

		// Position regulator
		/// <summary>
		/// Plotting beginning position amount in the PrintArea width orientation (dot)
		/// </summary>
		protected int m_iHorizontalPosition;
		/// <summary>
		/// Plotting beginning position amount in the PrintArea length orientation (dot)
		/// </summary>
		protected int m_iVerticalPosition;
		/// <summary>
		/// Transverse cursor position (printing width)
		/// </summary>
		protected int m_iWidthCursor;
		/// <summary>
		/// Transverse cursor position (letter number)
		/// </summary>
		protected int m_iWidthCharCursor;
		/// <summary>
		/// Vertical cursor position (printing depth)
		/// </summary>
		protected int m_iHeightCursor;
		/// <summary>
		/// Maximum height of the letter depth of 1 line per
		/// </summary>
		protected int m_iMaxCharHeightDots;
		/// <summary>
		/// Dot number forwarded after the printing for 1 line
		/// </summary>
		protected int m_iFeedValue;
		/// <summary>
		/// Underline length
		/// </summary>
		protected int m_iUnderLineDots;

		// Set value in PrinterSetting
		/// <summary>
		/// True(the enhanced) if it is and false the [ bold typeface ]
		/// </summary>
		protected bool m_bBold;
		/// <summary>
		/// Thickness setting of the underline (0 to 2)
		/// </summary>
		protected int m_iUnderLineThickness;
		/// <summary>
		/// True invalid when it is and false the [ italic ]
		/// </summary>
		protected bool m_bItalic;
		/// <summary>
		/// Letter print colour(PrinterConst.UNIFEDPOS_COLOR_PRIMARY, PrinterConst.UNIFEDPOS_COLOR_SECONDARY, PrinterConst.UNIFEDPOS_COLOR_RED)
		/// </summary>
		protected int m_iColor;
		/// <summary>
		/// True(reverse) if it is and false the [ transposition printing ]
		/// </summary>
		protected bool m_bReverseVideo;
		/// <summary>
		/// Typesetting method of the page mode(PrinterConst.PTR_AL_NONE:left-justified, PTR_AL_CENTER:center, PTR_AL_RIGHT:right-justified，PTR_AL_RELATIVE:cA,rA,Estart print according to the relative position to the position)
		/// </summary>
		protected int m_iAlignment;
		/// <summary>
		/// Number that is set by Font Typeface
		/// </summary>
		protected int m_iFontTypeFaceList;

		// Page mode copy area.
		/// <summary>
		/// Copy printing field width(DeviceUnit of X axial)
		/// </summary>
		protected int m_iCopyPageModeWidth;
		/// <summary>
		/// Copy printing field depth(DeviceUnit of Y axial)
		/// </summary>
		protected int m_iCopyPageModeHeight;
		/// <summary>
		/// Copy of m_iFeedValue
		/// </summary>
		protected int m_iCopyFeedValue;
		/// <summary>
		/// Copy of m_iWidthCursor
		/// </summary>
		protected int m_iCopyWidthCursor;
		/// <summary>
		/// Copy of m_iCursorPosition
		/// </summary>
		protected int m_iCopyCursorPosition;
		/// <summary>
		/// Copy of m_iHeightCursor
		/// </summary>
		protected int m_iCopyHeightCursor;
		/// <summary>
		/// Copy of m_iAboveBaseLineDots
		/// </summary>
		protected int m_iCopyAboveBaseLineDots;
		/// <summary>
		/// Copy of m_iMaxCharHeightDots
		/// </summary>
		protected int m_iCopyMaxCharHeightDots;
		/// <summary>
		/// Copy of m_iUnderLineDots
		/// </summary>
		protected int m_iCopyUnderLineDots;
		/// <summary>
		/// Copy print direction.
		/// </summary>
		protected int m_iCopyPrintDirection;

		// Current font size information.
		/// <summary>
		/// width of current font (dots)
		/// </summary>
		protected int m_iCurrentFontWidth;
		/// <summary>
		/// height of current font (dots)
		/// </summary>
		protected int m_iCurrentFontHeight;
		/// <summary>
		/// unit of current font (0: normal, 1: bold)
		/// </summary>
		protected int m_iCurrentFontUnit;

		// Printing direction
		/// <summary>
		/// Print Direction
		/// </summary>
		protected int m_iDirection = -1;
		/// <summary>
		/// Print Direction (Last time only)
		/// </summary>
		protected int m_iDirectionOld = -1;

		// Base position of letter
		/// <summary>
		/// dots of base line above
		/// </summary>
		protected int m_iAboveBaseLineDots = 21;
		/// <summary>
		/// dots of base line below
		/// </summary>
		protected int m_iBelowBaseLineDots = 3;

		// Beginning base position of the letter
		/// <summary>
		/// current base line position
		/// </summary>
		protected int m_iCurrentBaseLine;
		/// <summary>
		/// printing beginning flag
		/// </summary>
		protected bool m_bFirstLine;
		/// <summary>
		/// Emphasized print switch
		/// </summary>
		protected bool m_bEmphasis;

		/// <summary>
		/// DeviceCapability
		/// </summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;
		/// <summary>
		/// Common property of the printer
		/// </summary>
		protected PrinterCommonProperties m_objPrinterCommonProperties;

		/// <summary>
		/// Command producing class
		/// </summary>
		protected BaseCommandCreator m_objCommandCreator;
		/// <summary>
		/// Printing context at the time of page mode start.
		/// </summary>
		protected BasePrinterSetting m_objStartPrinterSetting;
		/// <summary>
		/// Printing context when printing for page mode.
		/// </summary>
		protected BasePrinterSetting m_objCurrentPrinterSetting;
		protected BaseSetBitmap m_objSetBitmap;
		protected CommonPrinterService m_objCommonPrinterService;
		protected StatisticsPrintStruct m_objPrintStruct;

		/// <summary>
		/// Store the command string to be transmitted in the page mode printing to the printer.
		/// </summary>
		protected ArrayList m_listPageModeData;
		/// <summary>
		/// Buffer character string of the effectiveness
		/// </summary>
		protected ByteArray m_objBufferData;

		// Page mode copy storage area.
		/// <summary>
		/// Contents of the copy of m_listPageModeData
		/// </summary>
		protected ArrayList m_listCopyPageModeData;
		/// <summary>
		/// Copy of m_objBufferData
		/// </summary>
		protected ByteArray m_objCopyBufferData;

		// Regarding command size.
		/// <summary>
		/// The font size of the current class(0:1/15 inch, 1:1/20 inch)
		/// </summary>
		protected int[] m_aiFontSize = new int[]{ 1, 1 };

		#endregion // Class members

		/// <summary>
		/// The default constructor.
		/// </summary>
		public CommonPageModeArea()
			: base()
		{
			// These defaults (colour 1, left alignment) match ResetCharacterAttributes.
			m_iColor = 1;
			m_iAlignment = -1;
			m_listPageModeData = new ArrayList();
			m_objBufferData = new ByteArray();
			m_listCopyPageModeData = new ArrayList();
			m_objCopyBufferData = new ByteArray();
		}
		/// <summary>
		/// <p>Create the instance of the conversion image of command string.</p>
		/// </summary>
		/// <param name="objSetBitmap">BaseSetBitmap</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">	<li>The objSetBitmap is null.</li></exception>
		/// <remarks>
		/// <para>Create the instance of the conversion bit map image of command string.</para>
		/// </remarks>
		/// <since>1.11.0002 - </since>
		public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			if(objSetBitmap == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objSetBitmap");
			}
			m_objSetBitmap = objSetBitmap;
		}

		/// <summary>
		/// <p>Create the instance of the class sending command to printer.</p>
		/// </summary>
		/// <param name="objCommonPrinterService">CommonPrinterService</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">	<li>The objCommonPrinterService is null.</li></exception>
		/// <remarks>
		/// <para>Create the instance of the class sending command to printer.</para>
		/// </remarks>
		/// <since>1.11.0002 - </since>
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			if(objCommonPrinterService == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objCommonPrinterService");
			}
			m_objCommonPrinterService = objCommonPrinterService;
		}

		/// <summary>
		/// <p>Is the environment printer able to print?</p>
		/// </summary>
		/// <param name="objDeviceCapabilityStruct">Instance environment printer</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">	<li>objDeviceCapabilityStruct is null.</li></exception>
		/// <remarks>
		/// <para>Is the environment printer able to print?</para>
		/// </remarks>
		/// <since>1.11.0002 - </since>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapabilityStruct)
		{
			if(objDeviceCapabilityStruct == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objDeviceCapability");
			}
			m_objDeviceCapabilityStruct = objDeviceCapabilityStruct;

			// Device capability and start setting can arrive in either order. Whichever arrives
			// second recomputes the baseline size.
			if(m_objStartPrinterSetting != null)
			{
				m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
			}
		}

		/// <summary>
		/// <p>Specifies a command creation class.</p>
		/// </summary>
		/// <param name="objCommandCreator">Command creation class</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">	<li>objCommandCreator is null.</li></exception>
		/// <remarks>
		/// <para>Specifies a command creation class.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			if(objCommandCreator == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objCommandCreator");
			}
			m_objCommandCreator = objCommandCreator;
		}

		/// <summary>
		/// <p>Acquires station where page mode printing is valid.</p>
		/// </summary>
		/// <returns>Station is page mode</returns>
		/// <remarks>
		/// <para>Acquires station where page mode printing is valid.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual int GetPageModeStation()
		{
			return m_iStationIndex;
		}

		/// <summary>
		/// <p>Get direction of printing was specified.</p>
		/// </summary>
		/// <returns>Northwest(1), Northeast(2), Southwest(3), Southeast(4)</returns>
		/// <remarks>
		/// <para>Get direction of printing was specified.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual int GetPrintDirection()
		{
			return m_iDirection;
		}

		/// <summary>
		/// <p>Update direction of printing to be used next.</p>
		/// </summary>
		/// <param name="iDirection">Northwest(1), Northeast(2), Southwest(3), Southeast(4)</param>
		/// <remarks>
		/// <para>Update direction of printing to be used next.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void SetPrintDirection(int iDirection)
		{
			// The previous direction is kept so that the direction command is sent only when the
			// direction changes.
			m_iDirectionOld = m_iDirection;
			m_iDirection = iDirection;
		}

		/// <summary>
		/// <p>Acquires horizontal beginning position of the PrintableArea (PageModePrintArea width noumenon) at current page mode printing.</p>
		/// </summary>
		/// <returns>Horizontal beginning position in the print area coordinate system (Set length, dot)</returns>
		/// <remarks>
		/// <para>Acquires horizontal beginning position of the PrintableArea (PageModePrintArea width noumenon) at current page mode printing.</para>
		/// </remarks>
		/// <since>1.8.0002 - </since>
		public virtual int GetHorizontalPosition()
		{
			return m_iHorizontalPosition;
		}

		/// <summary>
		/// <p>Renewal horizontal beginning position of the PrintableArea (PageModePrintArea width noumenon).</p>
		/// </summary>
		/// <remarks>
		/// <para>Renewal horizontal beginning position of the PrintableArea (PageModePrintArea width noumenon).</para>
		/// </remarks>
		/// <since>1.11.0002 - </since>
		public virtual void SetHorizontalPosition(int iPosition)
		{
			m_iHorizontalPosition = iPosition;
		}

		/// <summary>
		/// <p>Acquires vertical beginning position of the PrintableArea (PageModePrintArea length orientation) at current page mode printing.</p>
		/// </summary>
		/// <returns>Vertical beginning position in the print area coordinate system (Set length, dot)</returns>
		/// <remarks>
		/// <para>Acquires vertical beginning position of the PrintableArea (PageModePrintArea length orientation) at current page mode printing.</para>
		/// </remarks>
		/// <since>1.11.0002 - </since>
		public virtual int GetVerticalPosition()
		{
			return m_iVerticalPosition;
		}

		/// <summary>
		/// <p>Renewal vertical beginning position of the PrintableArea (PageModePrintArea length orientation).</p>
		/// </summary>
		/// <remarks>
		/// <para>Renewal vertical beginning position of the PrintableArea (PageModePrintArea length orientation).</para>
		/// </remarks>
		/// <since>1.11.0002 - </since>
		public virtual void SetVerticalPosition(int iPosition)
		{
			m_iVerticalPosition = iPosition;
		}

		/// <summary>
		/// <p>Acquires print area of page mode.</p>
		/// </summary>
		/// <returns>Print area of page mode in set length(Dot)</returns>
		/// <remarks>
		/// <para>Acquires print area of page mode.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual Rectangle GetPageModeArea()
		{
			Rectangle objRect = new Rectangle();
			objRect.X = m_iPageModePrintAreaX;
			objRect.Y = m_iPageModePrintAreaY;
			objRect.Width = m_iPageModePrintAreaWidth;
			objRect.Height = m_iPageModePrintAreaHeight;

			return objRect;
		}

		/// <summary>
		/// <p>Set Print area of page mode.</p>
		/// </summary>
		/// <param name="objArea">Print area of page mode ( width and height are in dot size)</param>
		/// <remarks>
		/// <para>Set Print area of page mode.</para>
		/// <para>Can't save except area which Logical printer reserved for "Page mode printing"</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void SetPageModeArea(Rectangle objArea)
		{
			if(objArea == null)
			{
				return;
			}
			m_iPageModePrintAreaX = objArea.X;
			m_iPageModePrintAreaY = objArea.Y;
			m_iPageModePrintAreaWidth = objArea.Width;
			m_iPageModePrintAreaHeight = objArea.Height;
		}

		
		/// <summary>
		/// <p>Acquires PageMode data in accumulation. The unit is in byte format.</p>
		/// </summary>
		/// <returns>PageMode data in accumulation</returns>
		/// <remarks>
		/// <para>Acquires PageMode data in accumulation. The unit is in byte format.</para>
		/// </remarks>
		/// <since>1.14.1 - </since>
		public virtual byte[] GetPageModeData()
		{
			ByteArray objDeleteByteArray = new ByteArray();
			int iStation = m_iStationIndex;

			Rectangle objPageModePrintArea = new Rectangle();
			objPageModePrintArea.X = m_iPageModePrintAreaX;
			objPageModePrintArea.Y = m_iPageModePrintAreaY;
			objPageModePrintArea.Width = m_iPageModePrintAreaWidth;
			objPageModePrintArea.Height = m_iPageModePrintAreaHeight;
			// The stored lines are preceded by the print-area command, so every retrieval starts
			// from the same area.
			objDeleteByteArray.Append(m_objCommandCreator.GetCommandPageModePrintArea(objPageModePrintArea));
			// Emphasis is applied once, ahead of all stored lines, using the font index of the
			// current setting.
			if (m_bEmphasis)
			{
				int iFontIdx = m_objCurrentPrinterSetting.GetFontIndex();
				objDeleteByteArray.Append(m_objCommandCreator.GetCommandBold(iFontIdx, true, 0, 0, 0, iStation));
			}

			if(m_listPageModeData.Count != 0)
			{
				for(int i = 0; i < m_listPageModeData.Count ; i++)
				{
					// Object being stored in the list is only ByteArray class
					object objData = m_listPageModeData[i];
					// Entries that are not ByteArray are skipped.
					if(objData is ByteArray)
					{
						objDeleteByteArray.Append(((ByteArray)objData).GetBytes());
					}
				}
			}
			// When no character has been counted yet, a single blank is printed in the default
			// font, sent in direction 2 and then direction 1 is set. This makes the printer hold a
			// defined direction and font before the movement commands run.
			if(m_objPrintStruct == null || m_objPrintStruct.GetCharPrintedCount() == 0)
			{
				// If both direction and default font are ready, explicitly specify them so that horizontal and vertical movement commands operate correctly.
				// It may have deteriorate no space is substituted but the [ until character was comprised ] report

				// Default character search
				int iCount = 0;
				int iDefWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
				int iDefHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);
				CharacterInformationStruct objInfo;
				bool bSubFont = false;
				// Search the station's font table for the entry matching the default width and
				// height. GetFontInfo returning null ends the table. iCount then holds the
				// matching index.
				do
				{
					objInfo = m_objDeviceCapabilityStruct.GetFontInfo(iCount, iStation);
					if(objInfo != null && objInfo.GetWidth() == iDefWidth && objInfo.GetHeight() == iDefHeight)
					{
						bSubFont = true;
						break;
					}
					iCount++;
				}while((objInfo != null));

				if(bSubFont)
				{
					ByteArray objTmpByteArray = new ByteArray();

					// Change the printing direction.
					objTmpByteArray.Append(m_objCommandCreator.GetCommandPageModePrintDirection(2));
					// Font change
					objTmpByteArray.Append(m_objCommandCreator.GetCommandFont(iCount, false, 0, 1, 1, iStation));
					// Printing by blank
					objTmpByteArray.Append(32);
					// Changed Direction back.
					objTmpByteArray.Append(m_objCommandCreator.GetCommandPageModePrintDirection(1));

					// I recorded the command string.
					objDeleteByteArray.Append(objTmpByteArray.GetBytes());
				}
			}
			
			return objDeleteByteArray.GetBytes();
		}

		/// <summary>
		/// <p>Acquires PrinterSettings at the page mode start.</p>
		/// </summary>
		/// <returns>PrinterSettings at the page mode start.</returns>
		/// <remarks>
		/// <para>Acquires PrinterSettings at the page mode start.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		/// <summary>
		/// <p>Specify PrinterSettings at the page mode start.</p>
		/// </summary>
		/// <param name="objPrinterSetting">PrinterSetting</param>
		/// <remarks>
		/// <para>Specify PrinterSettings at the page mode start.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			m_objStartPrinterSetting = objPrinterSetting;

			// Device capability and start setting can arrive in either order. Whichever arrives
			// second recomputes the baseline size.
			if(m_objDeviceCapabilityStruct != null)
			{
				m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
				m_iBelowBaseLineDots = 0;
			}

			if(m_objStartPrinterSetting != null)
			{
				int iStation = m_objStartPrinterSetting.GetStation();
				// Each new start setting begins a fresh statistics record for its station.
				m_objPrintStruct = new StatisticsPrintStruct(iStation);
			}
		}

		/// <summary>
		/// <p>Acquires PrinterSettings when printing for page mode.</p>
		/// </summary>
		/// <returns>PrinterSettings when printing for page mode.</returns>
		/// <remarks>
		/// <para>Acquires PrinterSettings when printing for page mode.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objCurrentPrinterSetting;
		}

		/// <summary>
		/// <p>Acquires objStatisticsPrintStruct.</p>
		/// </summary>
		/// <returns>Character number, row number, bar code, print and bitmap</returns>
		/// <remarks>
		/// <para>Acquires objStatisticsPrintStruct.</para>
		/// </remarks>
		/// <since>2.6.0002 - </since>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			if (m_objPrintStruct == null)
			{
				return null;
			}

			// The caller gets a copy, and the live counters restart at zero, so each call reports
			// only what was printed since the previous call.
			StatisticsPrintStruct objResult = (StatisticsPrintStruct)m_objPrintStruct.Clone();
			m_objPrintStruct.ResetCountData();

			return objResult;
		}

		/// <summary>
		/// <p>Specify the emphasized printing setting.</p>
		/// </summary>
		/// <param name="iEmphasis">Presence of emphasized printing setting.(0,1)</param>
		/// <remarks>
		/// <para>Specify the emphasized printing setting.</para>
		/// </remarks>
		/// <since>1.22 - </since>
		public virtual void SetEmphasis(int iEmphasis)
		{
			// Only the value 1 enables emphasis. Every other value turns it off.
			if (iEmphasis == 1)
			{
				m_bEmphasis = true;
			}
			else
			{
				m_bEmphasis = false;
			}
		}

		/// <summary>
		/// <p>Specify PrinterSettings when printing for page mode.</p>
		/// </summary>
		/// <param name="objPrinterSetting">BasePrinterSetting</param>
		/// <remarks>
		/// <para>Specify PrinterSettings when printing for page mode.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The PrinterCommand hadn't been initialized.</li></exception>
		protected virtual void SetPrintSetting(BasePrinterSetting objPrinterSetting)
		{
			long lAppendedValue = 0;
			
			// The first setting in a page is compared against the starting setting and also sends
			// its independent properties. Later settings are compared only against the previous
			// one.
			if(m_objCurrentPrinterSetting == null)
			{
				lAppendedValue = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);
				lAppendedValue = lAppendedValue | objPrinterSetting.GetIndependentProperties();

				m_objCurrentPrinterSetting = objPrinterSetting;
			}
			else
			{
				lAppendedValue = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);

				// The ESC-sequence flag and the accumulated image size move over to the new
				// setting object, so these totals cover the whole page and not just the latest
				// call.
				int iESCSpecified = m_objCurrentPrinterSetting.GetIncludeEscSequence();
				int iImageSize = m_objCurrentPrinterSetting.GetTransmitImageSize();
				if(!Object.ReferenceEquals(objPrinterSetting, m_objCurrentPrinterSetting))
				{
					objPrinterSetting.IncrementTransmitImageSize(iImageSize);
				}

				m_objCurrentPrinterSetting = objPrinterSetting;
				m_objCurrentPrinterSetting.SetIncludeEscSequence(iESCSpecified);
			}

			// Commands are added only for properties that actually changed, which keeps the stream
			// free of redundant attribute commands.
			if(lAppendedValue != 0)
			{
				m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(lAppendedValue, objPrinterSetting));
			}
		}

		/// <summary>
		/// <p>Default value setting of page mode.</p>
		/// </summary>
		/// <param name="iStationIndex">Station</param>
		/// <param name="objArea">Page mode print area [ in logical unit ]</param>
		/// <param name="iDensity">Page mode print density(0: standard, 1: high)</param>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The PrinterCommand hadn't been initialized.</li></exception>
		/// <remarks>
		/// <para>Default value setting of page mode.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void InitializePageMode(int iStationIndex, Size objArea, int iDensity)
		{
			if(objArea == null)
			{
				return;
			}
			this.m_iStationIndex = iStationIndex;
			this.m_iPageModeWidth = objArea.Width;
			this.m_iPageModeHeight = objArea.Height;
			this.m_iDensity = iDensity;
		}

		/// <summary>
		/// <p>Specify Printing content to PageMode clas.</p>
		/// </summary>
		/// <param name="strData">Character string that add printing content</param>
		/// <param name="objPrinterSetting">Printing content</param>
		/// <param name="objPrinterCommonProperties">PrinterCommonProperties</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">	<li>Input a incorrect parameter.</li></exception>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>strData is emptiness.</li>
		///    <li>The Feed direction of "sF" was incorrect.</li></exception>
		/// <exception cref="NoSupportException">	<li>The PrintData hadn't been supported.</li></exception>
		/// <exception cref="PrinterCommandException">	<li>An exception occurs.</li>
		///  <li>The Printing direction is not specified.</li>
		/// <li>The font index or specification of alignment is incorrect, though "hotizontal_position" was specified.</li></exception>
		/// <remarks>
		/// <para>Specify Printing content to PageMode clas.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if(strData == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "strData");
			}
			if(objPrinterSetting == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			if(objPrinterCommonProperties == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			
			// Printed character string
			if(strData.Equals(""))
			{
				return ;
			}

			// Set print parameters.
			SetPrintSetting(objPrinterSetting);

			int iStation = m_objCurrentPrinterSetting.GetStation();
			// Station 1 is resolved to the currently selected slip. The font tables and
			// capabilities are then looked up for that slip and not for the generic station.
			if(iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			// Initialize.
			InitializePositionSetting();
			InitializeLineSetting();
			m_objPrinterCommonProperties = objPrinterCommonProperties;

			// Base line setting.
			m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

			// Reflect print direction.
			int iX = 0, iY = 0;
			if(m_iDirection == 1 || m_iDirection == 3)
			{
				iX = m_iPageModePrintAreaWidth;
				iY = m_iPageModePrintAreaHeight;
			}
			else if(m_iDirection == 2 || m_iDirection == 4)
			{
				iX = m_iPageModePrintAreaHeight;
				iY = m_iPageModePrintAreaWidth;
			}

			// For values of fonts, positions and others.
			// [Line spacing]
			int iLineNumber = -1;
			int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();

			// [Font 1byte character dot number]
			int iFontIdx = m_objCurrentPrinterSetting.GetFontIndex();
			CharacterInformationStruct objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iFontIdx, iStation);
			int iFontWidth = objFontInfo.GetWidth();
			int iFontHeight = objFontInfo.GetHeight();
			int iFontUnit = objFontInfo.GetUnit();

			// [Font 2byte character dot number]
			int iKanjiWidth = objFontInfo.GetKanjiWidth();
			int iKanjiHeight = objFontInfo.GetKanjiHeight();
			int iKanjiUnit = objFontInfo.GetKanjiUnit();

			// Under centre or right alignment the width cursor keeps the pending line width that
			// positioning needs. Only left alignment starts from the configured horizontal
			// position.
			if(m_iAlignment == -1)
			{
				// Horizontal direction of character cursor.
				m_iWidthCursor = m_iHorizontalPosition;
			}

			// Vertical direction of character cursor
			m_iHeightCursor = m_iVerticalPosition;
			// Fix baseline.
			m_iCurrentBaseLine += m_iVerticalPosition;

			// Correction of area length in case pixel density is high.
			if(m_iDensity == 1)
			{
				// Horizontal direction of character cursor
				iX *= 2;
				m_iWidthCursor *= 2;

				// Correct to standard letter unit.
				// 2 byte characters in the standard unit is umabiru in the standard letter width, too x 2 is correct.
				if(iFontUnit == 0)
				{
					iFontWidth *= 2;
				}
				if(iKanjiUnit == 0)
				{
					iKanjiWidth *= 2;
				}
			}
			m_bFirstLine = true;

			// Y size of the character adjustment
			m_iCurrentFontWidth = 0;
			m_iCurrentFontHeight = 0;
			m_iCurrentFontUnit = 0;

			// Print counters(For statistic)
			int iPrintChars = 0;
			int iLineFeeds = 0;

			// Save page mode data.
			// if a data with a command error is printed.
			try
			{
				// The page data is snapshotted first. The finally block below discards the
				// snapshot, so it lives only for the duration of this one append.
				SavePageModeData();

				// Set byte buffer code page.
				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

				// Reset of character attribute
				ResetCharacterAttributes();

				// Returns logo of byte string after replacement.
				string strAfter = AppendLogo(strData);
				int iLength = strAfter.Length;

				for (int i = 0; i < iLength; i++)
				{
					char ch = strAfter[i];

					if (ch == '\n')
					{
						// Reflect commands already set in BufferData variable in byte column.
						iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

						// The LF always closes the line through CRLF. The height cursor is
						// advanced here only for an empty line, because a line that holds
						// characters already advanced it when its first character was placed.
						if ((m_iHeightCursor + iLineSpacing) <= iY)
						{
							if (m_iWidthCursor == 0)
							{
								m_iHeightCursor += iLineSpacing;
							}
							iLineFeeds++;
						}

						CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

						// Skip one character in case of continuous code.
						if ((i < (iLength - 1)) && (strAfter[i + 1] == '\r'))
						{
							i++;
						}
					}
					else if (ch == '\r')
					{
						// Reflect commands already set in BufferData variable in byte column.
						iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

						// A CR on its own ends a line that already holds text. A CR that is
						// directly followed by LF is left to the LF branch, so the line is not fed
						// twice.
						if ((m_iWidthCursor != 0) && ((i >= (iLength - 1)) || (strAfter[i + 1] != '\n')))
						{
							// On a station whose minimum line spacing is 0, the CR carries no
							// feed. Otherwise it feeds one line spacing, but only while that still
							// fits in the area.
							if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0)
							{
								CRLF(0);
							}
							else if ((m_iHeightCursor + iLineSpacing) < iY)
							{
								CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
								m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
								iLineFeeds++;
							}
						}
					}
					else if (ch == '\t')
					{
						// Horizontal tab.

						// Get standard character width.
						int iWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
						int iHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);

						// In case pixel density is high.
						if (m_iDensity == 1)
						{
							iWidth *= 2;
						}

						// Get horizontal tab size.
						int iSize = iWidth * 8;

						// Tab stop position
						int iNext = ((m_iWidthCursor + iSize) / iSize) * iSize;

						// A tab past the right edge parks the cursor at the edge and starts a new
						// line instead of emitting the tab.
						if (iNext > iX)
						{
							// Printing right side end.
							m_iWidthCursor = iX;
							iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
						}
						else if (m_iAlignment == -1)
						{
							// Reflect commands already set in BufferData variable in byte column.
							iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

							// Setting of tab character
							m_objBufferData.Append(ch);

							// Position renewal
							m_iWidthCursor = iNext;
						}
						else
						{
							// In case of alignment.
							ByteArray objTmp = new ByteArray();

							// Obtain the number of standard fixed character used for blank and acquire character sizes of fixed width.
							int iLength2 = (iNext - m_iWidthCursor) / iWidth;
							int j = 0;
							CharacterInformationStruct objFindFontData = null;
							do
							{
								objFindFontData = m_objDeviceCapabilityStruct.GetFontInfo(j, iStation);

								if (objFindFontData != null && m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) == objFindFontData.GetWidth() && iHeight == objFindFontData.GetHeight())
								{
									// Standard fixed character was found.
									break;
								}
								j++;
							} while (objFindFontData != null);
							// The standard fixed character was not found.
							if (objFindFontData == null)
							{
								throw new IllegalParameterException(-1, "Default font index was not found.");
							}

							// Change font.
							objTmp.Append(m_objCommandCreator.GetCommandFont(j, false, 0, 1, 1, iStation));

							// Execute reverse of blank.
							bool bBack = m_bReverseVideo;
							// With reverse video on, the fill blanks are printed unreversed.
							// Reverse video is switched back on after the font is restored.
							if (bBack)
							{
								objTmp.Append(CreateReverseVideoCommand(false, true));
							}

							// Printing by blank.
							j = 0;
							for(; (j < iLength2); j++)
							{
								objTmp.Append(32);
							}

							// Return to previous setting.
							objTmp.Append(m_objCommandCreator.GetCommandFont(iFontIdx, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation));

							if (bBack)
							{
								objTmp.Append(CreateReverseVideoCommand(true, true));
							}

							// Reflect commands already set in BufferData variable in byte column.
							iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

							// Store temporary data.
							m_objBufferData.Append(objTmp.GetBytes());

							// Position renewal
							m_iWidthCursor = iNext;
						}
					}
					else if(strAfter.Substring(i).StartsWith("\u001B|"))
					{
						// Reflect commands already set in BufferData variable in byte column.
						iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

						int[] temp = new int[1];

						// Analyse the ESC instruction of the data character string section.
						m_objBufferData.Append(CheckESC(strAfter, i + 2, temp));

						// Renewal base character string location of print data.
						// At this time, one character "|" When there is, it skips by two.
						// Advance one character index in "|" of vicinity by "continue".
						i += temp[0];
						// A value above 1 means more than the bare '|' was consumed, so a real
						// sequence was recognised. Only then is the setting marked as containing
						// ESC sequences.
						if(temp[0] > 1)
						{
							m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
						}
					}
					else if(ch > '\u001f')
					{
						// Print character when character code is larger than 0x1f.
						int index = 0;

						// Obtain font standard size of letter.
						int iLetterWidth = m_aiFontSize[0];
						int iLetterHeight = m_aiFontSize[1];

						// Send, Ue obtain letter being printed now.
						int iCurrentCharAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						// Calculate lower size of characters.
						int iLetterBelowLine = 0;
						// Set printed character size.
						int iCurrentCharWidth = iFontWidth;
						int iCurrentCharHeight = iFontHeight;
						m_iCurrentFontWidth = iFontWidth;
						m_iCurrentFontHeight = iFontHeight;
						m_iCurrentFontUnit = iFontUnit;
						if (iCurrentCharHeight > iCurrentCharAboveBaseLine)
						{
							iLetterBelowLine = iCurrentCharHeight - iCurrentCharAboveBaseLine;
						}

						// Acquires font size setting now.
						if (IsTwoByteChar(ch))
						{
							// Request 2-byte character support to printer.
							if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
							{
								// Error (reject specified character)
								continue;
							}

							// Obtain 2-byte character above the base line.
							iCurrentCharAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();

							// Set printed character size.
							iCurrentCharWidth = iKanjiWidth;
							iCurrentCharHeight = iKanjiHeight;
							iCurrentCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
							iCurrentCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
							m_iCurrentFontWidth = iKanjiWidth;
							m_iCurrentFontHeight = iKanjiHeight;
							m_iCurrentFontUnit = iKanjiUnit;

							// Update height lower by 2-byte character.
							if (iCurrentCharHeight > iCurrentCharAboveBaseLine)
							{
								iLetterBelowLine = iCurrentCharHeight - iCurrentCharAboveBaseLine;
							}
							if (iCurrentCharAboveBaseLine == 0 || iCurrentCharWidth == 0 || iCurrentCharHeight == 0)
							{
								continue;
							}
						}

						// Decide whether this character is allocated in the current line.
						// There are two cases
						//		a. If there is no character preceding in the line, this character fixes size of the line.
						//		b. If character per se is large of height, position of the character is lowered and printing is executed.
						// Judge in this way.

						// Feed to next line in case printing width of the character exceeds the end of line.
						if((m_iWidthCursor + iCurrentCharWidth * iLetterWidth) > iX)
						{
							// Reflect commands already set in BufferData variable in byte column.
							iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}

						// If starting line of the new line, define upper and lower size of the character.
						if(m_iWidthCursor == 0)
						{
							m_iAboveBaseLineDots = iCurrentCharAboveBaseLine;
							m_iBelowBaseLineDots = iLetterBelowLine;
						}

						// Height height of character
						index = iCurrentCharHeight * iLetterHeight;
						// Base line in the range above the base line of character
						m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, iCurrentCharAboveBaseLine * iLetterHeight);
						// Base line in the range below the base line of character.
						m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, iLetterBelowLine * iLetterHeight);
						// Character height maximum value in the previous line
						m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, index);

						// Carry out feed with character when size is height.
						if(m_iWidthCursor != 0 && m_iMaxCharHeightDots > m_iFeedValue)
						{
							// Calculate dot number to be fed.
							int iLineFeed = m_iMaxCharHeightDots - m_iFeedValue;

							if((m_iHeightCursor + iLineFeed) > iY)
							{
								// To specify that it does not erase letter in the unit of print line, if total value of letter dot height of the line exceed
								// the effective area length, exception should be issued.
								throw (new PrinterCommandException(106,
																	   1004,
																	   "The print data is sticking out of the valid print area."));
							}

							// Set next feed value.
							m_iHeightCursor += iLineFeed;
							m_iFeedValue += iLineFeed;
						}

						// Set feed dot number when the line is the first.
						if(m_iWidthCursor == 0)
						{
							// In case underline has already been set,
							if(m_iUnderLineThickness > 0)
							{
								// An underline takes one dot more than its thickness setting.
								// Thickness 2 therefore reserves 3 dots.
								m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
							}

							// When Dot total value of letter height + underline length per line exceeds effective length,
							// Exception is thrown.
							// [ Line feed + underline length ] Operation of the print line longer than max exceeds.

							// Height of letter outside base line
							int iLetterHeight1 = index + m_iUnderLineDots;
							if(iLineSpacing > iLetterHeight1)
							{
								iLetterHeight1 = iLineSpacing;
							}

							// If even the bare character plus underline does not fit, the data
							// cannot be placed, and the append stops here.
							if((m_iHeightCursor + (index + m_iUnderLineDots)) > iY)
							{
								throw (new PrinterCommandException(106,
																	   1004,
																	   "The print data is sticking out of the valid print area."));
							}

							if((m_iHeightCursor + iLetterHeight1) > iY)
							{
								// Feed amount is moved at least one.
								m_iHeightCursor += index + m_iUnderLineDots;
								m_iFeedValue = index + m_iUnderLineDots;
							}
							else
							{
								m_iHeightCursor += iLetterHeight1;
								m_iFeedValue = iLetterHeight1;
							}
						}

						// Length and height of the character string updating position
						m_iWidthCursor += iCurrentCharWidth * iLetterWidth;
						// Letter number updating position
						m_iWidthCharCursor++;

						// Statistic
						if((ch >= '!' && ch <= '~') || IsTwoByteChar(ch))
						{
							iPrintChars++;
						}

						// Update starting position of character string.
						if(iLineNumber == -1)
						{
							iLineNumber = i;
						}
					}
					else
					{
						// Reflect commands already set in BufferData variable in byte column.
						iLineNumber = AppendActualStringData(strAfter, iLineNumber, i);

						// Store characters in the column except for the above.
						m_objBufferData.Append(ch);
					}
				}
				// Any trailing plain text that was not followed by a control character is copied
				// into the buffer here.
				iLineNumber = AppendActualStringData(strAfter, iLineNumber, iLength);

				// Add line feed of the printing set value.
				if(m_objBufferData.GetBytes().Length != 0)
				{
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
					m_objPrintStruct.SetLinePrintedCount(1);
				}

				// Attributes are returned to normal at the end of every append, so bold, size and
				// similar attributes never carry into the next call's data.
				m_objBufferData.Append(CreateNormalCommand());

				// Reset of character attribute
				ResetCharacterAttributes();

				// Store line to Page mode data.
				if(m_objBufferData.GetBytes().Length != 0)
				{
					m_listPageModeData.Add(m_objBufferData);
					m_objBufferData = new ByteArray();
					m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

					m_objPrintStruct.SetCharPrintedCount(iPrintChars);
					m_objPrintStruct.SetLineFeedCount(iLineFeeds);
				}
			}
			catch(PrinterCommandException)
			{
				if(m_objBufferData.GetBytes().Length != 0)
				{
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
					m_objPrintStruct.SetLinePrintedCount(1);
				}

				m_objBufferData.Append(CreateNormalCommand());

				// Reset of character attribute
				ResetCharacterAttributes();

				// Store line to Page mode data.
				// When error occurs, stores data once.
				if(m_objBufferData.GetBytes().Length != 0)
				{
					m_listPageModeData.Add(m_objBufferData);
					m_objBufferData = new ByteArray();
					m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

					m_objPrintStruct.SetCharPrintedCount(iPrintChars);
					m_objPrintStruct.SetLineFeedCount(iLineFeeds);
				}
			}
			finally
			{
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// <p>Specify Barcode printing content to PageMode clas.</p>
		/// </summary>
		/// <param name="objBarcodeStruct">Barcode printing content to specified</param>
		/// <param name="objPrinterSetting">Printing content at the bar code print</param>
		/// <param name="objPrinterCommonProperties">The printer device CommonProperties.</param>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The print data is sticking out of the valid print area..</li>
		/// <li>The Printing direction is not specified.</li></exception>
		/// <remarks>
		/// <para>Specify Barcode printing content to PageMode clas.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if(objBarcodeStruct == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objBarcodeStruct");
			}
			if(objPrinterSetting == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			if(objPrinterCommonProperties == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}

			SetPrintSetting(objPrinterSetting);

			int iStation = m_objCurrentPrinterSetting.GetStation();

			InitializePositionSetting();
			InitializeLineSetting();

			m_objPrinterCommonProperties = (PrinterCommonProperties)objPrinterCommonProperties.Clone();

			m_iWidthCursor = 0;

			int iX = 0;
			int iY = 0;
			int iDotWidth = 0;
			int iDotHeight = 0;
			int iLineFeedDots = 0;
			int iAlignment = 0;
			int iBarcodeType = 0;
			int iBarcodeHeight = 0;

			// Barcode width
			int iBarcodeWidth = objBarcodeStruct.GetWidth();

			// Set barcode height and line under text
			iBarcodeHeight = objBarcodeStruct.GetAboveLine();
			iLineFeedDots = objBarcodeStruct.GetBelowLine();
			iBarcodeType = iBarcodeHeight + iLineFeedDots;

			iAlignment = objBarcodeStruct.GetAlignment();
			try
			{
				// Set Vertical size must be limited to valid printing area
				iDotHeight = m_iVerticalPosition + iBarcodeType;

				// Set horizontal position to print barcode
				if (iAlignment == -1)
				{
					iDotWidth = m_iHorizontalPosition + iBarcodeWidth;
					m_iAlignment = -1;
					// Set character cursor position
					m_iWidthCursor = iBarcodeWidth;
				}
				else if (iAlignment == -2)
				{
					iDotWidth = iBarcodeWidth;
					m_iAlignment = -2;
					// Set character cursor position
					m_iWidthCursor = iBarcodeWidth;
				}
				else if (iAlignment == -3)
				{
					iDotWidth = iBarcodeWidth;
					m_iAlignment = -3;
					// Set character cursor position
					m_iWidthCursor = iBarcodeWidth;
				}
				else if (iAlignment >= 0)
				{
					iDotWidth = iAlignment + iBarcodeWidth;
					m_iAlignment = -1;
					// Set character cursor position
					m_iWidthCursor = iBarcodeWidth;
				}
				else
				{
					throw (new IllegalParameterException(1004, "Alignment"));
				}
				
				// Reflect print direction.
				if (m_iDirection == 1 || m_iDirection == 3)
				{
					iX = m_iPageModePrintAreaWidth;
					iY = m_iPageModePrintAreaHeight;
				}
				else if (m_iDirection == 2 || m_iDirection == 4)
				{
					iX = m_iPageModePrintAreaHeight;
					iY = m_iPageModePrintAreaWidth;
				}
				else
				{
					throw (new IllegalParameterException(1004, "PageModePrintDirection"));
				}

				// A barcode is never clipped. It is rejected when it is wider or deeper than the
				// rotated area.
				if (iDotWidth > iX)
				{
					throw (new PrinterCommandException(106,
														   1004,
														   "The bar code width is sticking out from the valid print area."));
				}
				if (iDotHeight > iY)
				{
					throw (new PrinterCommandException(106,
														   1004,
														   "The bar code height is sticking out from the valid print area."));
				}

				// Reset of line setting
				m_bFirstLine = true;

				// Set byte buffer code page.
				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				
				// Store the bar code command to the buffer data.
				m_objBufferData.Append(objBarcodeStruct.GetCommand());

				// Reset printing character information stored in PrintData.
				// According to specification, bar code printing is considered to be as 1 row + line feed amount of bar code.
				m_iAboveBaseLineDots = iBarcodeHeight;

				CRLF(iLineFeedDots);

				//Set Statistics
				m_objPrintStruct.SetCharPrintedCount(iBarcodeType , objBarcodeStruct.GetWidth() , m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation) , m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) ,  m_objCurrentPrinterSetting.GetLineSpacing());
				m_objPrintStruct.SetBarCodePrintedCount(1);
			}
			catch (PrinterCommandException )
			{
			}
			finally
			{
				FlushSavedPageModeData();
			}

		}

		/// <summary>
		/// <p>Specify the print content of bitmap data to PageMode.</p>
		/// </summary>
		/// <param name="objPageModeImageStruct">Bitmap data</param>
		/// <param name="objPrinterSetting">Printing content of bitmap data</param>
		/// <param name="objPrinterCommonProperties">The printer device CommonProperties.</param>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The print data is sticking out of the valid print area.</li>
		/// <li>The Printing direction is not specified.</li></exception>
		/// <remarks>
		/// <para>Specify the print content of bitmap data to PageMode.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if(objPageModeImageStruct == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPageModeImageStruct");
			}
			if(objPrinterSetting == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			if(objPrinterCommonProperties == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}

			SetPrintSetting(objPrinterSetting);

			InitializePositionSetting();
			InitializeLineSetting();

			// Change the vertical cursor to the correct position.
			m_iHeightCursor = m_iVerticalPosition;
			m_bFirstLine = true;

			try
			{
				AppendBitmapDataImpl(objPageModeImageStruct, objPrinterSetting, objPrinterCommonProperties);
			}
			finally
			{
				FlushSavedPageModeData();
			}
		}
		/// <summary>
		/// <p>This is the subprocessing class that add bitmap data to PageMode.</p>
		/// </summary>
		/// <param name="objPageModeImageStruct">Bitmap data</param>
		/// <param name="objPrinterSetting">Printing content of bitmap data</param>
		/// <param name="objPrinterCommonProperties">The printer device CommonProperties.</param>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The print data is sticking out of the valid print area.</li>
		/// <li>The Printing direction is not specified.</li></exception>
		/// <remarks>
		/// <para>This is the subprocessing class that add bitmap data to PageMode.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void AppendBitmapDataImpl(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if(objPageModeImageStruct == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPageModeImageStruct");
			}
			if(objPrinterSetting == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
			if(objPrinterCommonProperties == null)
			{
				// Parameter is incorrect.
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}

			try
			{
				SetPrintSetting(objPrinterSetting);

				int iStation = m_objCurrentPrinterSetting.GetStation();

				// Copy of common printing context in the printer
				m_objPrinterCommonProperties = (PrinterCommonProperties)objPrinterCommonProperties.Clone();

				// The print area of page mode
				int iX = 0, iY = 0;
				if(this.m_iDirection == 1 || m_iDirection == 3)
				{
					iX = m_iPageModePrintAreaWidth;
					iY = m_iPageModePrintAreaHeight;
				}
				else if(m_iDirection == 2 || m_iDirection == 4)
				{
					iX = m_iPageModePrintAreaHeight;
					iY = m_iPageModePrintAreaWidth;
				}

				// Printing command information
				int iKind = objPageModeImageStruct.GetCommandType();
				int iHeight = objPageModeImageStruct.GetDotHeight();
				int iWidth = objPageModeImageStruct.GetDotWidth();

				// Position of base line
				int iBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

				// Bitmap sketched out.
				if(iWidth > iX)
				{
					// Printing data is large in length of the print area Width.
					throw (new PrinterCommandException(106,
						1004,
						"The bitmap width is sticking out from the valid print area."));
				}

				if(m_iHeightCursor + iHeight > iY)
				{
					// Printing data is large in length of the print area Height.
					throw (new PrinterCommandException(106,
						1004,
						"The bitmap height is sticking out from the valid print area."));
				}

				// A bitmap starts on a fresh line. Any pending text is closed first.
				if(m_iWidthCursor != 0)
				{
					// Since bitmap is printed after CR is issued, feed one line.
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
				}
				
				m_iWidthCursor = iWidth;

				// Set byte buffer code page.
				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

				// Since the printing position may be changed with printing command, position is specified again at the position setting print.
				// (Letters where printing was already specified shall not be printed because they are cleared by arefa setting and others.
				// Data under base line of letter may be in below BitmapData by it will become safe in case of renewing the line feed amount)
				switch(iKind)
				{
					// Kind 1 sends the stored command only when it has more than 3 bytes. The line
					// then keeps the standard baseline and feeds by the image's own feed amount.
					case 1:
						// Print NV image.
						// Because structure of command is complicatedly considered to be information, all print commands are supported.
						byte[] tmp = objPageModeImageStruct.GetPrintingCommand();
						if(tmp.Length > 3)
						{
							m_objBufferData.Append(tmp);
						}
						m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

						m_iAboveBaseLineDots = iBaseLineDots;

						CRLF(objPageModeImageStruct.GetLineFeedDots());
						break;
					case 2:
					case 257:
					case 289:
					case 290:
					case 801:
					case 802:
						// Print image of Buffer.
						m_objBufferData.Append(objPageModeImageStruct.GetPrintingCommand());

						// For buffered images the line height is the image height, and the feed
						// after it is the baseline size.
						m_iAboveBaseLineDots = iHeight;

						CRLF(iBaseLineDots);
						break;
					case 17:
					case 33:
					case 34:
						// Print MagicImage_Comp image.
						m_objBufferData.Append(objPageModeImageStruct.GetPrintingCommand());

						// Set in the negotiation of BitmapData Height and printing commands line feed amount.
						int iLineFeed = objPageModeImageStruct.GetLineFeedDots();
						int iBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

						// For these kinds the height above the baseline is the larger of the
						// image's feed amount and the standard baseline.
						if(iLineFeed > iBaseLine)
						{
							m_iAboveBaseLineDots = iLineFeed;
						}
						else
						{
							m_iAboveBaseLineDots = iBaseLine;
						}

						CRLF(iBaseLineDots);
						break;
					default:
						break;
				}
				
				// Add to Y-direction value of position.
				m_iHeightCursor += iHeight;
				// Reset to X-direction value of position. (There is no need because 0 is specified when said on synthetic change)
				m_iWidthCursor = 0;
			}
			catch (PrinterCommandException)
			{
			}
		}

		/// <summary>
		/// <p>Process page mode printing data all by batch. Because execution resets the data, perform it after page mode printing data were developed. Please execute it by page mode printing data and arm as a set.</p>
		/// </summary>
		/// <remarks>
		/// <para>Process page mode printing data all by batch.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		public virtual void FlushPageModeData()
		{
			// Clear cursor position.
			m_iWidthCursor = 0;
			m_iWidthCharCursor = 0;
			m_iHeightCursor = 0;

			// Data initialization
			m_objBufferData = null;
			m_objBufferData = new ByteArray();
			m_listPageModeData.Clear();
			m_listPageModeData = new ArrayList();

			m_objPrintStruct = null;

			FlushSavedPageModeData();
		}

		/// <summary>
		/// <p>Process page mode printing data stored temporarily.</p>
		/// </summary>
		/// <remarks>
		/// <para>Process page mode printing data stored temporarily.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void FlushSavedPageModeData()
		{
			// Data initialization
			m_listCopyPageModeData.Clear();
			m_listCopyPageModeData = null;
			m_listCopyPageModeData = new ArrayList();
			m_objCopyBufferData = null;
			m_objCopyBufferData = new ByteArray(0);

			// Variable initialization
			m_iCopyFeedValue = 0;
			m_iCopyPageModeHeight = 0;
			m_iCopyPageModeWidth = 0;
			m_iCopyWidthCursor = 0;
			m_iCopyCursorPosition = 0;
			m_iCopyHeightCursor = 0;
			m_iCopyAboveBaseLineDots = 0;
			m_iCopyMaxCharHeightDots = 0;
			m_iCopyUnderLineDots = 0;
		}

		/// <summary>
		/// <p>Process CR, LF of data.</p>
		/// </summary>
		/// <param name="iLineFeedDots">Line feed amount</param>
		/// <remarks>
		/// <para>Process CR, LF of data.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void CRLF(int iLineFeedDots)
		{
			// Handle temporary data
			ByteArray objTmp = new ByteArray();

			// Set of newline and newline amount
			int iNewLineDots = 0;
			int iLineFeed;

			// Position of base line
			int iThisTimeDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);

			// Horizontal start position of the line
			int iHorizontalDots = 0;

			int iPrintWidth = 0;

			if(m_iDirection == 1 || m_iDirection == 3)
			{
				iPrintWidth = m_iPageModePrintAreaHeight;
			}
			else if(m_iDirection == 2 || m_iDirection == 4)
			{
				iPrintWidth = m_iPageModePrintAreaWidth;
			}

			// Change the print line,
			// Obtain Y position of next line beginning position.
			if(m_iAboveBaseLineDots > iThisTimeDots)
			{
				// Move by difference because print of character above the upper part of base line is allocated.
				// In basic, it becomes like ( Upper part of base line)＞( Lower part of character) because the position of character string is ajusted the base line position.
				iNewLineDots = m_iAboveBaseLineDots - iThisTimeDots;
			}

			// Discard the line when it sticks out of the print area.
			if(m_iCurrentBaseLine + iNewLineDots > iPrintWidth)
			{
				m_iCurrentBaseLine = iPrintWidth;
				m_objBufferData = null;
				m_objBufferData = new ByteArray();
				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				return;
			}

			// Adjust CRLF according to the letter below the base line.
			iLineFeed = iLineFeedDots;

			// When necessity of feed is large due to the character being set large by size below base line,
			// Specify feed amount by character.
			if(m_iBelowBaseLineDots > iLineFeed)
			{
				iLineFeed = m_iBelowBaseLineDots;
			}

			// It is subordinated to total value of height of character or height of underline.
			// In line feed amount,	
			int iTmpDots = 0;
			// The underline needs room only where the line spacing does not already leave a gap
			// below the characters. With spacing 30, a character of 24 and an underline of 3,
			// there is no extra feed. With spacing 26, 1 extra dot is fed. With spacing 24 or
			// less, all 3 dots are fed.
			if (m_iUnderLineDots != 0)
			{
				int iUpper = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				if (iUpper <= 0)
				{
					iTmpDots = m_iUnderLineDots;
				}
				else if (iUpper < m_iUnderLineDots)
				{
					iTmpDots = m_iUnderLineDots - iUpper;
				}
				else
				{
					iTmpDots = 0;
				}
			}
			iLineFeed += iTmpDots;

			//When starting font is left alignment, add initial value in M_iHorizontalPosition to reflect setting of sz.
			if (m_iAlignment == -1 && m_bFirstLine == true)
			{
				iHorizontalDots = m_iHorizontalPosition;
			}

			// Carry out feed change of its own one time at the time of line change if CRLF was executed at printing start.
			if(m_bFirstLine)
			{
				objTmp.Append(CreatePrintDirectionCommand(true));
				objTmp.Append(CreateVerticalPositionCommand(m_iVerticalPosition + iThisTimeDots, true));
			}

			if(iNewLineDots != 0)
			{
				objTmp.Append(m_objCommandCreator.GetCommandUnitFeed(iNewLineDots));
			}
			
			// Set position by replacement.
			objTmp.Append(CreateHorizontalPositionCommand(iHorizontalDots, true));

			// Set bay position after feed and feed by replacement.
			objTmp.Append(m_objBufferData.GetBytes());

			objTmp.Append(m_objCommandCreator.GetCommandUnitFeed(iLineFeed));

			// Update of base line position
			m_iCurrentBaseLine = (iNewLineDots + m_iCurrentBaseLine + iLineFeed);

			// Store line to Page mode data.
			m_listPageModeData.Add(objTmp);

			// When Buffer executed CR Data -> Temporary storage in PageModeData, the necessity of character terminated to printing command is planned to be released.
			m_objBufferData = new ByteArray();
			m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			// Initialize.
			m_iWidthCursor = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots = 0;
			// After a break, the per-line maxima fall back to the current character's defaults, so
			// one tall line does not enlarge the next.
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iBelowBaseLineDots = 0;
			m_iFeedValue = 0;

			// Firstline printing flag OFF
			m_bFirstLine = false;
		}

		/// <summary>
		/// <p>Replace the logo instructions of the print data with the logo data.</p>
		/// </summary>
		/// <param name="strData">Print data</param>
		/// <returns>Character string after replacement</returns>
		/// <remarks>
		/// <para>Replace the logo instructions of the print data with the logo data.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual string AppendLogo(string strData)
		{
			string searchStr1 = "\u001B|tL";
			string searchStr2 = "\u001B|bL";
			// Top and bottom logo sequences are expanded before layout, so the logo bytes are
			// measured and printed as part of the text.
			string after = new String(strData.ToCharArray());
			after = after.Replace(searchStr1, m_objCommandCreator.GetLogo(1));
			
			after = after.Replace(searchStr2, m_objCommandCreator.GetLogo(2));

			return after;

		}

		/// <summary>
		/// <p>Judge whether character is 2-byte one.</p>
		/// </summary>
		/// <param name="cInput">Judgment object character</param>
		/// <returns>true:2-byte</returns>
		/// <remarks>
		/// <para>Judge whether character is 2-byte one.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual bool IsTwoByteChar(char cInput)
		{
			bool bFlag = false;
			char ch = cInput;

			// Judgment by codepage
			switch(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()))
			{
				case 6:
				case 7:
				case 8:
					try
					{
						byte[] buffer = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()))).GetBytes(ch.ToString());
						if(buffer.Length == 2)
						{
							bFlag = true;
						}
					}
					catch(Exception )
					{}
					break;
				case 14:
					try
					{
						byte[] buffer = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()))).GetBytes(ch.ToString());
						if(buffer.Length >= 2)
						{
							bFlag = true;
						}
					}
					catch(Exception )
					{}
					break;
			}
			
			return bFlag;
		}

		/// <summary>
		/// <p>Reset of character attribute.</p>
		/// </summary>
		/// <remarks>
		/// <para>Reset of character attribute.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void ResetCharacterAttributes()
		{
			m_bBold = false;
			m_iUnderLineThickness = 0;
			m_bItalic = false;
			m_iColor = 1;
			m_bReverseVideo = false;
			m_aiFontSize[0] = 1;
			m_aiFontSize[1] = 1;
			m_iAlignment = -1;
		}

		/// <summary>
		/// <p>Reflect commands already set in BufferData variable in byte column.</p>
		/// </summary>
		/// <param name="strData">Process object character string</param>
		/// <param name="iOffset">Current process position</param>
		/// <param name="iEnd">Print end position</param>
		/// <returns>-1</returns>
		/// <remarks>
		/// <para>Reflect commands already set in BufferData variable in byte column.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd)
		{
			// Process is executed in case of printable status.
			if(iOffset != -1)
			{
				try
				{
					m_objBufferData.Append(strData.Substring(iOffset , iEnd - iOffset));
				}
				catch(Exception )
				{
				}
			}

			return -1;
		}

		/// <summary>
		/// <p>Temporary storage of Page mode data.</p>
		/// </summary>
		/// <remarks>
		/// <para>Temporary storage of Page mode data.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void SavePageModeData()
		{
			// Data initialization
			m_listCopyPageModeData.Clear();
			m_listCopyPageModeData = null;

			// Copy of contents of the PageModeData.
			m_listCopyPageModeData = (ArrayList)m_listPageModeData.Clone();
			m_objCopyBufferData = new ByteArray(m_objBufferData.GetBytes());
			m_objCopyBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			// Keep the value of cursor position and variable again.
			m_iCopyFeedValue = m_iFeedValue;
			m_iCopyPageModeHeight = m_iPageModeHeight;
			m_iCopyPageModeWidth = m_iPageModeWidth;
			m_iCopyPrintDirection = m_iDirection;
			m_iCopyWidthCursor = m_iWidthCursor;
			m_iCopyCursorPosition = m_iWidthCharCursor;
			m_iCopyHeightCursor = m_iHeightCursor;
			m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;
			m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;
			m_iCopyUnderLineDots = m_iUnderLineDots;
		}

		/// <summary>
		/// <p>In case ESE character string was discovered, determine its meaning.</p>
		/// </summary>
		/// <param name="strData">Character string being processed</param>
		/// <param name="iOffset">Offset from start of ESC instruction</param>
		/// <param name="aiNextOffset">Offset of character string processed next</param>
		/// <returns>Print command</returns>
		/// <remarks>
		/// <para>In case ESE character string was discovered, determine its meaning.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset)
		{
			// Number of digits of the numerical value following the ESC instruction.
			int iDigitCount = 0;

			// Empty string
			if(strData == null || aiNextOffset == null)
			{
				return (new byte[0]);
			}
			// In case pointer is positioned outside of character string.
			if(iOffset > strData.Length - 1)
			{
				return (new byte[0]);
			}

			// Byte character string
			ByteArray objADataHolder = new ByteArray();

			// Numerical value specified in the ESC instruction
			int iNumber = 0;

			// Judge whether the appointed character string is a numerical value.
			bool bNumber = false;

			// Number of characters to be skipped after the ESC instruction.
			int iResult = 1;
			// If it becomes true (ture) when the specified numerical value is within range.
			bool bNumberLimit = true;

			// Whether an exception is issued for an invalid instruction.
			bool bCharacter = false;

			try
			{
				// Judge characters after the control character string.
				if(Char.IsDigit(strData[iOffset]))
				{
					// Confirm whether value of character string in this state is a numeral.
					int j = iOffset;
					double dNum = 0;
					try
					{
						while(Char.IsDigit(strData[j]))
						{
							iDigitCount++;
							dNum *= 10;
							dNum += Char.GetNumericValue(strData[j]);
							// Digits are read into a double so that a run longer than an int can
							// be measured without overflow. Once the value passes the signed int
							// limit, bNumberLimit turns false, and the command letter after the
							// digits is then not acted on. Digits are still skipped so the whole
							// run is consumed. For example, "12345678901lF" consumes all 11 digits
							// and emits no feed.
							if(dNum > 2147483647)			// Limit of the signed int type.
							{
								bNumberLimit = false;
								// Past this bound, reading stops at the current digit instead of
								// consuming the rest of the run, so the remaining digits are
								// scanned again as ordinary text.
								if(dNum >= 9.223372036854776E+17)	// Limit of the signed long type divided by ten
								{
									break;
								}
								else
								{
									j++;
									continue;
								}
							}
							iNumber = (int)dNum;
							j++;
						}
					}
					catch(Exception)
					{
						// In case of character string length outside of character string, setting isolated from line.
						// Delay one numerical value.
						aiNextOffset[0] = iResult;
						return objADataHolder.GetBytes();
					}

					// Speculate delay of next numerical value.
					iResult = iResult + (j - iOffset);

					// Number of characters judged to be numerical values.
					iOffset = j;
					bNumber = true;
				}
				else if(strData.Substring(iOffset).StartsWith("tL"))
				{
					// Top logo
					iResult = iResult + 2;
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("bL"))
				{
					// Bottom logo
					iResult = iResult + 2;
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("sL"))
				{
					// Stamp logo
					iResult = iResult + 2;
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("bC"))
				{
					// Enhanced letter instruction
					iResult = iResult + 2;
					objADataHolder.Append(CreateBoldCommand(true, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("iC"))
				{
					// Command of italic (inclined) letters
					iResult = iResult + 2;
					objADataHolder.Append(CreateItalicCommand(true, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("rvC"))
				{
					// Command for reverse letter typing
					iResult = iResult + 3;
					objADataHolder.Append(CreateReverseVideoCommand(true, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("tbC"))
				{
					// Command for subscript letter print.
					iResult = iResult + 3;
					objADataHolder.Append(CreateSubScriptCommand(true, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("tpC"))
				{
					// Command for superscript letter print.
					iResult = iResult + 3;
					objADataHolder.Append(CreateSuperScriptCommand(true, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("cA"))
				{
					// Command of center alignment
					iResult = iResult + 2;
					this.m_iAlignment = -2;
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("rA"))
				{
					// Command of right-aligned letters
					iResult = iResult + 2;
					this.m_iAlignment = -3;
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("N"))
				{
					// The command that restores the character style to standard style.
					iResult = iResult + 1;
					objADataHolder.Append(CreateNormalCommand(false));

					// As for the character attribute control variable, because it is resetted it remains unresetted in inheritance class, for example
					// It is recommended to execute ResetCharacterAttributes().
					ResetCharacterAttributes();
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith("lA"))
				{
					// Command of left alignment
					iResult = iResult + 2;
					this.m_iAlignment = -1;
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
				{
					// Command of stopping emphasized printing.
					iResult = iResult + ESC_BOLD_CANCEL.Length;
					objADataHolder.Append(CreateBoldCommand(false, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
				{
					// Command of stopping typing of italic (inclined) letters
					iResult = iResult + ESC_ITALIC_CANCEL.Length;
					objADataHolder.Append(CreateItalicCommand(false, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
				{
					// Command to stop reverse letter typing
					iResult = iResult + ESC_REVERSE_VIDEO_CANCEL.Length;
					objADataHolder.Append(CreateReverseVideoCommand(false, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
				{
					// Command to stop subscript letter printing
					iResult = iResult + ESC_SUBSCRIPT_CANCEL.Length;
					objADataHolder.Append(CreateSubScriptCommand(false, bCharacter));
					bNumberLimit = false;
				}
				else if(strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
				{
					// Command to stop superscript letter printing
					iResult = iResult + ESC_SUPERSCRIPT_CANCEL.Length;
					objADataHolder.Append(CreateSuperScriptCommand(false, bCharacter));
					bNumberLimit = false;
				}
				else if(bCharacter)
				{
					// Data is after this.
					int iE1 = -1;
					int iS = -1;
					int iH = -1;
					int iW = -1;
					int iA = -1;
					int iT = -1;
					int iD = -1;

					//Determine whether character after "c|" is barcode attribute character string.
					//If any of them are missing, judged to be normal letter string.
					try
					{
						iE1 = strData.IndexOf('R', iOffset + 1);
						iS = strData.IndexOf('s', iE1);
						iH = strData.IndexOf('h', iS);
						iW = strData.IndexOf('w', iH);
						iA = strData.IndexOf('a', iW);
						iT = strData.IndexOf('t', iA);
						iD = strData.IndexOf('d', iT);
						strData.IndexOf('e', iD);
					}
					catch
					{
						// Don't do anything special.
					}
					// If barcode attribute and print content exist and attribute is listed in order.
					if((iE1 - iOffset < 10) && (0 <= iE1) && (iE1 < iS) && (iS < iH) && (iH < iW) && (iW < iA) && (iA < iT))
					{
						// Eliminate line feed after control character string.
						string strFirstHalf = strData.Substring(0, iOffset);
						string strSecondHalf = strData.Substring(iE1, strData.Length - iE1);

						// Insert the data length of the bar code after the control character string.
						iNumber = strSecondHalf.Length - 1;
						strData = strFirstHalf + iNumber + strSecondHalf;

						// Adjust delay of next character string by the number of digits inserted.
						iResult += iNumber.ToString().Length;

						// Do not delay character string by ESC placing point... It shows that this was not ESC instruction.
						iOffset = strFirstHalf.Length + iResult - 1;
						bNumberLimit = true;
					}
				}

				// Judge meaning of the instruction that follows the numerical value.
				if(bNumberLimit)
				{
					if(strData.Substring(iOffset).StartsWith("P"))
					{
						// Not processed in page mode.
						iResult = iResult + 1;
					}
					else if(strData.Substring(iOffset).StartsWith("fP"))
					{
						// Not processed in page mode.
						iResult = iResult + 2;
					}
					else if(strData.Substring(iOffset).StartsWith("sP"))
					{
						// Not processed in page mode.
						iResult = iResult + 2;
					}
					else if(strData.Substring(iOffset).StartsWith("B"))
					{
						// Bitmap printing command
						iResult = iResult + 1;
						CreateBitmapCommand(iNumber, bCharacter);
					}
					else if(strData.Substring(iOffset).StartsWith("lF"))
					{
						// Line feed command
						iResult = iResult + 2;
						objADataHolder.Append(CreateFeedLinesCommand(bNumber, iNumber, bCharacter));
						m_objPrintStruct.SetLineFeedCount(iNumber);
					}
					else if(strData.Substring(iOffset).StartsWith("uF"))
					{
						// Feed command by dot
						iResult = iResult + 2;
						objADataHolder.Append(CreateFeedUnitsCommand(bNumber, iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("rF"))
					{
						// Not processed in page mode.
						iResult = iResult + 2;
					}
					else if(strData.Substring(iOffset).StartsWith("E"))
					{
						// Not processed in page mode.
						iResult = iResult + 1;
					}
					else if(strData.Substring(iOffset).StartsWith("fT"))
					{
						// Font typeface instruction
						if(!bNumber)
						{
							iNumber = 0;
						}
						iResult = iResult + 2;
						objADataHolder.Append(CreateFontTypefaceCommand(iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("uC"))
					{
						// Command of setting underline thickness.
						iResult = iResult + 2;
						objADataHolder.Append(CreateUnderlineCommand(bNumber, iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("rC"))
					{
						// Command of setting print color
						iResult = iResult + 2;
						objADataHolder.Append(CreateColorCommand(bNumber, iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("sC"))
					{
						// Command of setting shading
						iResult = iResult + 2;
						objADataHolder.Append(CreateShadingCommand(bNumber, iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("C"))
					{
						// Command of setting character size
						iResult = iResult + 1;

						int iWidthTimes = 1;
						int iHeightTimes = 1;

						// Depending on the value of iNumber, it can be changed to 1 x 1, 2 x 1, 1 x 2 or 2 x 2.
						switch(iNumber)
						{
							case 1:
								break;
							case 2:
								// 2x1
								iWidthTimes = 2;
								break;
							case 3:
								// 1x2
								iHeightTimes = 2;
								break;
							case 4:
								// 2x2
								iWidthTimes = 2;
								iHeightTimes = 2;
								break;
							default:
								aiNextOffset[0] = 1;
								return objADataHolder.GetBytes();
						}
						objADataHolder.Append(CreateFontSizeCommand(iHeightTimes, iWidthTimes, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("hC"))
					{
						// Command for setting character width
						iResult = iResult + 2;
						if(!bNumber)
						{
							iNumber = 1;
						}
						objADataHolder.Append(CreateFontSizeCommand(m_aiFontSize[1], iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("vC"))
					{
						// Command for setting character height
						iResult = iResult + 2;
						if(!bNumber)
						{
							iNumber = 1;
						}
						objADataHolder.Append(CreateFontSizeCommand(iNumber, m_aiFontSize[0], bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("fC"))
					{
						// RGB Print command
						iResult = iResult + 2;
						objADataHolder.Append(CreateRGBColorCommand(bNumber, iNumber, bCharacter));
					}
					else if(strData.Substring(iOffset).StartsWith("R"))
					{
						// Bar code
						iResult = iResult + 1;

						// The barcode data length may have at most 9 digits. If it is longer, only
						// the '|' is consumed, so the rest of the sequence is printed as text.
						if(iNumber > 999999999 || iDigitCount > 9)
						{
							// The data length is too long.
							iResult = 1;
						}
						else
						{
							// Acquires the next attribute.
							String strAttribute = strData.Substring(iOffset + 1);

							// The case when number next to "|R" is specified, length of subsequent character string is shorter than the length of the instruction or
							// In case it is 0 or character string cannot be got, it is handled as characters in the execution of the process.
							if((strAttribute == "") || (iNumber == 0) || (strAttribute.Length < iNumber))
							{
								if(bCharacter)
								{
									throw (new PrinterCommandException(106,
										"Embedded data length is shorter than specified length."));
								}
								else
								{
									if(iNumber == 0)
									{
										// It moves to character string analysis by establishing after [ | ] if number is erased.
										aiNextOffset[0] = iResult;
										return (new byte[0]);
									}
									else
									{
										// Specified length of character string is printed now.
										iNumber = strAttribute.Length;
									}
								}
							}
							// Only the declared number of characters belongs to the barcode.
							// Everything after them is returned to the caller's loop as normal
							// print data.
							if(strAttribute.Length > iNumber)
							{
								strAttribute = strAttribute.Substring(0 , iNumber);
							}

							// Since appearance of the barcode is resolved according to information of attribute, execute resolution at SetBarcode().
							byte[] objData = CreateBarCodeCommand(iNumber, strAttribute, bCharacter);

							// Since creation of barcode has got the data changed according to the attribute
							objADataHolder.Append(objData);

							// Eliminate ata of data character string because barcode data and attribute were resolved.
							iResult = iResult + iNumber;
						}
					}
				}
				else if(strData.Substring(iOffset).StartsWith("R"))
				{
					// Bar code with a numerical value out of range
					iResult = 1;
				}
			}
			catch(PrinterCommandException ex)
			{
				throw ex;
			}

			// Byte number arrangement done.
			// Sublist over analysis object.
			aiNextOffset[0] = iResult;

			return (objADataHolder.GetBytes());
		}

		/// <summary>
		/// <p>Create enhanced letter command.</p>
		/// </summary>
		/// <param name="bBold">Printing width setting</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <remarks>
		/// <para>Create enhanced letter command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			bool b = m_objPrinterCommonProperties.GetCapStnBold(iStation);

			if(!b)
			{
				// It returns always as is when it is not supported by printer.
				return (new byte[0]);
			}
			
			int iIndex = m_objCurrentPrinterSetting.GetFontIndex();

			// When the font is OCR, do not set enhanced type.
			if(0 != m_objCurrentPrinterSetting.GetFontTypeface() )
			{
				if(m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
				{
					// There is no need for enhancement because OCR is original (feel)
					if(bBold)
					{
						return (new byte[0]);
					}
				}
			}

			m_bBold = bBold;

			// Add command when there is no problem.
			return (m_objCommandCreator.GetCommandBold(	iIndex,
																m_bBold,
																m_iUnderLineThickness,
																m_aiFontSize[1],
																m_aiFontSize[0],
																iStation));
		}
		
		/// <summary>
		/// <p>Create italic letter command.</p>
		/// </summary>
		/// <param name="bItalic">Presence of inclination</param>
		/// <param name="bThrowException">If it is true, exception issued</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>In case there was no information concerning the font, it was issued.</li></exception>
		/// <remarks>
		/// <para>Create italic letter command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
			// Command of italic (inclined) letters
			// There is no command in TM printer.
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// Determine printing information for italic letter.
			bool b = m_objPrinterCommonProperties.GetCapStnItalic(iStation);

			if(!b)
			{
				// It returns always as is when it is not supported by printer.
				return (new byte[0]);
			}
			m_bItalic = bItalic;

			// Do nothing at all time.
			return (new byte[0]);
		}
		
		/// <summary>
		/// <p>Create reverse letter printing command.</p>
		/// </summary>
		/// <param name="bReverseVideo">Whether system will be reversal.</param>
		/// <param name="bThrowException">Either issues an exception.</param>
		/// <returns>Command string</returns>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			bool bCapReverseVideo = m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation);
			
			if(!bCapReverseVideo)
			{
				// Return without doing anything when this function is not supported by printer.
				return (new byte[0]);
			}
			
			// In case of OCR
			if(0 != m_objCurrentPrinterSetting.GetFontTypeface())
			{
				if(m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
				{
					if(bReverseVideo)
					{
						return (new byte[0]);
					}
				}
			}

			m_bReverseVideo = bReverseVideo;
			
			// Create command when there is no problem.
			return (m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation));
		}
        
		/// <summary>
		/// <p>Create subscript letter command.</p>
		/// </summary>
		/// <param name="bSubScript">Whether system will be subscript.</param>
		/// <param name="bThrowException">Either issues an exception.</param>
		/// <returns>Command string</returns>
		/// <since>1.7.2002 - </since>
		protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{
			return (new byte[0]);
		}
        
		/// <summary>
		/// <p>Create superscript letter command.</p>
		/// </summary>
		/// <param name="bSuperScript">Whether system will be superscript.</param>
		/// <param name="bThrowException">Either issues an exception.</param>
		/// <returns>Command string</returns>
		/// <since>1.7.2002 - </since>
		protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{
			return (new byte[0]);
		}
        
		/// <summary>
		/// <p>Create typesetting command of each line.</p>
		/// </summary>
		/// <param name="iAlignment">Alignment of arrangement</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.IllegalParameterException">	<li>objArea is insufficient.</li></exception>
		/// <remarks>
		/// <para>Create typesetting command of each line.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			bool b = m_objDeviceCapabilityStruct.GetCapAlignment(iStation);

			if(!b)
			{
				// It returns always as is when it is not supported by printer.
				return (new byte[0]);
			}

			ByteArray objTmp = new ByteArray();

			// Check if the station of this printer supports Feed command
			bool lfSupport = (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

			if(iAlignment == -2 ||
				iAlignment == -3)
			{
				if(m_iWidthCharCursor != 0)
				{
					// Print and return at the stationary position, execute feed.
					// Adjustment to processing power being executed in printintdata by doing execution of LF prior to execution of CR.
					if(lfSupport)
					{
						objTmp.Append("\r");
					}
				}
			}
			objTmp.Append(m_objCommandCreator.GetCommandAlignment(iAlignment , iStation));
			m_iAlignment = iAlignment;
			
			return (objTmp.GetBytes());
		}
        
		/// <summary>
		/// <p>Create return character string and alignment reset command.</p>
		/// </summary>
		/// <param name="bInclCR">Whether to include return letter</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.IllegalParameterException">	<li>objArea is insufficient.</li></exception>
		/// <remarks>
		/// <para>Create return character string and alignment reset command with low alignment.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateNormalCommand(bool bInclCR)
		{
			// return character sring does not store anywhere due to method specification.
			if(!bInclCR)
			{
				m_iAlignment = -1;
			}

			// Thereafter, it is processed as PageMode set value.
			byte[] objBuffer = CreateNormalCommand();
			return (objBuffer);
		}
		/// <summary>
		/// <p>Create transfer command that reset character attribute and mitigate to standard typing.</p>
		/// </summary>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.IllegalParameterException">	<li>objArea is insufficient.</li></exception>
		/// <remarks>
		/// <para>Create transfer command that reset character attribute and mitigate to standard typing.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateNormalCommand()
		{
			ByteArray objTmp = new ByteArray();
			try
			{
				// Line adjustment
				int iStation = m_objCurrentPrinterSetting.GetStation();
				// Flag that judges whether it is valid only on the current line.
				bool bFlag = false;
                
				// Check if the station of this printer supports Feed command
				bool lfSupport = (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

				// A pending aligned line is ended with CR before the attributes are reset, but
				// only on stations whose minimum line spacing is 0.
				if(m_iAlignment != -1 && m_iWidthCharCursor != 0)
				{
					if(lfSupport)
					{
						objTmp.Append("\r");
						m_iWidthCharCursor = 0;
					}
				}
                
				// Creation of normal command
				int iFontIdx = m_objCurrentPrinterSetting.GetFontIndex();
				
				// Restore font.
				if (m_objCurrentPrinterSetting.GetFontTypeface() == 0)
				{
					objTmp.Append(m_objCommandCreator.GetCommandFont(iFontIdx, false, 0, 1, 1, iStation));
				}
				// Restore enhanced letter.
				if(m_bBold)
				{
					objTmp.Append(CreateBoldCommand(false, bFlag));
				}
				// Restore underline.
				if(m_iUnderLineThickness != 0)
				{
					objTmp.Append(CreateUnderlineCommand(true, 0, bFlag));
				}

				// Restore font size.
				if((m_aiFontSize[0] != 1) || (m_aiFontSize[1] != 1))
				{
					objTmp.Append(CreateFontSizeCommand(1,
						1,bFlag));
				}
				// Restore italic type (Inactivate italic type command fairly temporarily)
				if(m_bItalic)
				{
					objTmp.Append(CreateItalicCommand(false, bFlag));
				}

				// Restore color command.
				objTmp.Append(CreateRGBColorCommand(true, 0, bFlag));
				if(m_iColor != 1)
				{
					objTmp.Append(CreateColorCommand(true, 1, bFlag));
				}

				// Restore reverse letter.
				if(m_bReverseVideo)
				{
					objTmp.Append(CreateReverseVideoCommand(false, bFlag));
				}
			}
			catch(Exception )
			{
				// Even if error occurs, as giving up, do nothing.
			}
			return (objTmp.GetBytes());
		}
        
		/// <summary>
		/// <p>Analyze barcode communication directive inspection.</p>
		/// </summary>
		/// <param name="strData">Target character string</param>
		/// <param name="strParseStart">Attribute start letter</param>
		/// <param name="strParseEnd">Attribute end letter</param>
		/// <param name="iOffset">Start position of character string</param>
		/// <returns>Character string resolved</returns>
		/// <remarks>
		/// <para>Analyze barcode communication directive inspection.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
		{
			if(iOffset < 0)
			{
				return (-1);
			}
			// Because start position will become wrong if start character does not become a start position, analysis ends with an error.
			if(strData.IndexOf(strParseStart, iOffset) != iOffset)
			{
				iOffset = -1;
				return (-1);
			}
			int iBeginIndex = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
			int iEndIndex = strData.IndexOf(strParseEnd, iOffset);
			
			if((iBeginIndex < 0) || (iEndIndex < iBeginIndex))
			{
				iOffset = -1;
				return (-1);
			}

			// The number between the start and end letters is parsed. On success, iOffset moves
			// onto the end letter, which is the next field's start. For "s110h3w", the first call
			// returns 110 and leaves iOffset at 4, on the 'h'.
			string strAttribute = strData.Substring(iBeginIndex + 1 , iEndIndex - iBeginIndex - 1);

			int iResult = -1;
			try
			{
				iResult = int.Parse(strAttribute);
				iOffset = iEndIndex;
				return (iResult);
			}
			catch
			{
				iOffset = -1;
				return (-1);
			}
		}

		/// <summary>
		/// <p>Create barcode printing command.</p>
		/// </summary>
		/// <param name="iNumber">The number of bytes of subsequent character string</param>
		/// <param name="strAttribute">Attribute character string</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The Printing direction is not specified.</li>
		/// <li>An exception is generated from UpdateBarcodeCommandData of PrintData class.</li></exception>
		/// <remarks>
		/// <para>Create barcode printing command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// Station 1 is resolved to the selected slip before the capability checks.
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			bool b = m_objPrinterCommonProperties.GetCapStnBarCode(iStation) &
				m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStation);

			if(!b)
			{
				// It returns always as is when it is not supported by printer.
				return (new byte[0]);
			}

			// Print position specification
			switch(this.GetPrintDirection())
			{
				case 1:
				case 3:
				case 2:
				case 4:
					break;
				default:
					return (new byte[0]);
			}

			// Barcode specified by MICR font is not printed
			if (iStation == 4)
			{
				return (new byte[0]);
			}

			// Temporary role to save the barcode building command on a temporary basis
			ByteArray objTmp = new ByteArray();

			// Do not print if normal letter string is left at the beginning of barcode. 
			if(this.m_iWidthCharCursor != 0)
			{
				objTmp.Append("\n");
			}
			
			// Partial character string of data length
			int iIndex = 0;

			// Classification of barcode
			int iCode = 0;

			// Width signal of barcode
			int iWidthSignal = 0;

			// Height of barcode
			int iHeight = 0;

			// Correction
			int iCorrectionSelect = 0;

			// Height of barcode line below the character
			int iHeightOfTypeface = 0;

			// Embedded attributes must start with 's' and end with 'e'. Anything else yields no
			// barcode, or throws when exceptions are requested.
			if(!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e"))
			{
				// Return barcode display command
				if(bThrowException)
				{
					// Invalid
					throw(new PrinterCommandException(106,
						"Embedded attribute is invalid. It does not match the attribute specification."));
				}
				else
				{
				return (new byte[0]);
				}
			}
			
			// Barcode type
			iCode = ParseBarCodeAttribute(strAttribute, "s", "h", ref iIndex);

			// Width
			
			iWidthSignal = ParseBarCodeAttribute(strAttribute, "h", "w", ref iIndex);
			
			// Height
			iHeight = ParseBarCodeAttribute(strAttribute, "w" , "a" , ref iIndex);
			// Correction setting
			iCorrectionSelect = ParseBarCodeAttribute(strAttribute, "a" , "t" , ref iIndex);
			// Setting of character string height
			iHeightOfTypeface = ParseBarCodeAttribute(strAttribute, "t" , "d" , ref iIndex);

			// Setting content Bar code and Space distribution
			int iEndIndex = strAttribute.Length - 1;

			if((iCode < 0) || (iWidthSignal <= 0) || (iHeight <= 0) || (iIndex < 0) || (iEndIndex < 0) || (iIndex > iEndIndex))
			{
				// Invalid

				// Return barcode display command
				if(bThrowException)
				{
					// Invalid
					throw(new PrinterCommandException(106,
						"Embedded attribute is invalid. It does not match the attribute specification."));
				}
				else
				{
					return (new byte[0]);
				}
			}

			// The barcode data lies between the 'd' at iIndex and the closing 'e'.
			string strData = strAttribute.Substring(iIndex + 1 , iEndIndex - iIndex - 1);

			// Create barcode
			int iPrintPosition = m_objCurrentPrinterSetting.GetRotationMode();

			BaseBarCodeCommandCreator objCreator = null;
			BarCodeCommandStruct objBarStruct = null; 

			try
			{
				// Set barcode symbology
				this.m_objCommonPrinterService.SetBarCodeSymbology(iCode);

				// Create barcode instance
				objCreator = this.m_objCommonPrinterService.CreateBarCodeInstance(iStation, iWidthSignal, iHeight, iCorrectionSelect, iHeightOfTypeface, iPrintPosition);

				// Convert barcode data
				byte[] strBarStreams = m_objCommonPrinterService.ConvertBarCodeData(strData , iCode);
				
				// Create text line setting command
				objBarStruct = objCreator.CreateBarCodeCommand(iCode , strBarStreams , false);
                			
				// absorb difference (It suits PageModePrintArea.)
				AppendBarcodeData(objBarStruct, this.m_objCurrentPrinterSetting, this.m_objPrinterCommonProperties);
			}
			catch(PrinterCommandException objEx)
			{
				throw objEx;
			}
			catch(Exception )
			{
				// Even if error occurs, as giving up, do nothing.
			}
			return (new byte[0]);
		}

		/// <summary>
		/// <p>Create bitmap printing command.</p>
		/// </summary>
		/// <param name="iNumber">Bitmap No.</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The Printing direction is not specified.</li>
		/// <li>An exception is generated from UpdateBarcodeCommandData of PrintData class.</li></exception>
		/// <remarks>
		/// <para>Create bitmap printing command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			bool b = m_objPrinterCommonProperties.GetCapStnBitmap(iStation);

			if(!b)
			{
				// It returns always as is when it is not supported by printer.
				return (new byte[0]);
			}

			// Invalid bitmap No.
			if(iNumber < 1 || iNumber > 20)
			{
				return (new byte[0]);
			}

			int iDirection = GetPrintDirection();
			int iWidth = 0;
			if(iDirection == 1 || iDirection == 3)
			{
				iWidth = m_iPageModePrintAreaWidth;
			}
			else if(iDirection == 2 || iDirection == 4)
			{
				iWidth = m_iPageModePrintAreaHeight;
			}
			else
			{
				return (new byte[0]);
			}

			// Bitmap cannot be printed in MICR.
			if(iStation == 4)
			{
				return (new byte[0]);
			}

			// Temporary role to save the bitmap building command on a temporary basis
			ByteArray objTmp = new ByteArray();

			// Do not print if normal letter string is left at the beginning of bitmap. 
			if(this.m_iWidthCharCursor != 0)
			{
				objTmp.Append("\n");
			}

			try
			{
				// Acquire PageModeImageStruct.
				PageModeImageStruct objStruct = this.m_objSetBitmap.GetPageModeImageStruct(iNumber , iDirection , this.m_iVerticalPosition , iWidth);
				AppendBitmapDataImpl(objStruct , m_objCurrentPrinterSetting , m_objPrinterCommonProperties);
				m_objPrintStruct.SetCharPrintedCount(objStruct.GetDotWidth() , objStruct.GetDotWidth() ,   objStruct.GetDotHeight(),
													    m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
													    m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
													   m_objCurrentPrinterSetting.GetLineSpacing());
			}
			catch(PrinterCommandException objEx)
			{
				throw objEx;
			}
			catch(Exception )
			{
				// Even if error occurs, as giving up, do nothing.
			}

			return (new byte[0]);
		}

		/// <summary>
		/// <p>Create line feed command.</p>
		/// </summary>
		/// <param name="bNumFlag">Presence of specified feed value</param>
		/// <param name="iNumber">Feed value when iNumFlag was specified</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The Feed amount extends Height of the Print area.</li></exception>
		/// <remarks>
		/// <para>Create line feed command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Relative data of this class becomes void because line feed may be done.
			// Line warranty is sufficient as a result, missing data is not generated, but consistency of data is not guaranteed.
			// (The data variable placed between CR and CR of class is missing)

			// Temporary storage of data
			ByteArray objTmp = new ByteArray();

			// Specify default value in case feed value has not been specified.
			if(!bNumFlag)
			{
				iNumber = 1;
			}

			// Limit the feed amount in case there is more feed amount than the upper limit value.
			if(iNumber > 10000)
			{
				iNumber = 9999;
			}

			int iPrintWidth = 0;

			// Obtain length of effective character string according to printing direction.
			if(m_iDirection == 1 || m_iDirection == 3)
			{
				iPrintWidth = m_iPageModePrintAreaHeight;
			}
			else if(m_iDirection == 2 || m_iDirection == 4)
			{
				iPrintWidth = m_iPageModePrintAreaWidth;
			}
			else
			{
				throw new PrinterCommandException(106,
					1004,
					"PageModeDirection");
			}

			// Error exceeds height of the print area
			int iHeight = iNumber * m_objCurrentPrinterSetting.GetLineSpacing();

			if((m_iHeightCursor + iHeight) > iPrintWidth)
			{
				throw (new PrinterCommandException(106,
					1004,
					"The print data is sticking out of the valid print area."));
			}

			m_iHeightCursor += iHeight;

			// Add feed command (N-time feed)
			objTmp.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));

			// Set horizontal position to 0.
			m_iWidthCharCursor = 0;

			return objTmp.GetBytes();
		}

		/// <summary>
		/// <p>Create dot feed command.</p>
		/// </summary>
		/// <param name="bNumFlag">Presence of specified feed value</param>
		/// <param name="iNumber">Feed value when iNumFlag was specified</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.PrinterCommandException">	<li>The Feed amount extends Height of the Print area.</li></exception>
		/// <remarks>
		/// <para>Create dot feed command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			// Temporary storage of data
			ByteArray objTmp = new ByteArray();

			// Specify default value in case feed value has not been specified.
			if(!bNumFlag)
			{
				iNumber = 1;
			}
			else if(iNumber > 9999)	//Specify the same value as the upper limit in case there is more feed amount than the upper limit value.
			{
				iNumber = 9999;
			}

			int iPrintWidth = 0;

			// Obtain length of effective character string according to printing direction.
			if(m_iDirection == 1 || m_iDirection == 3)
			{
				iPrintWidth = m_iPageModePrintAreaHeight;
			}
			else if(m_iDirection == 2 || m_iDirection == 4)
			{
				iPrintWidth = m_iPageModePrintAreaWidth;
			}
			else
			{
				throw new PrinterCommandException(106,
					1004,
					"PageModeDirection");
			}

			// Convert map unit into dot.
			int iUnit = UnitConversion.ConvertMapToDot(iNumber , m_objPrinterCommonProperties.GetMapMode() , m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
		
			if((m_iHeightCursor + iUnit) > iPrintWidth)
			{
				throw (new PrinterCommandException(106,
					1004,
					"The print data is sticking out of the valid print area."));
			}

			// Update print position.
			m_iHeightCursor += iUnit;
			
			// Create command
			objTmp.Append(m_objCommandCreator.GetCommandUnitFeed(iUnit));

			// Set horizontal position to 0.
			m_iWidthCharCursor = 0;

			return objTmp.GetBytes();
		}
		
		/// <summary>
		/// <p>Create font typeface designation command.</p>
		/// </summary>
		/// <param name="iNumber">Font typeface No.</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>In case there was no information concerning the font, it was issued.</li></exception>
		/// <remarks>
		/// <para>Create font typeface designation command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			// Create font typeface designation command.
			int iStation = m_objCurrentPrinterSetting.GetStation();

			if(iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			// Font acquisition
			String[] strFontList = m_objPrinterCommonProperties.GetFontTypefaceList();
			if((strFontList == null) || ((strFontList.Length == 1) && strFontList[0].Equals("")))
			{
				// Without doing anything when it is with font typeface No. and the font is not registered.
				return (new byte[0]);
			}

			// Typeface numbers are 1-based into the typeface list, and 0 selects the plain font. A
			// number past the list length produces nothing.
			if((iNumber < 0) || (iNumber > strFontList.Length))
			{
				// Without doing anything when it is with font typeface No. and there is no font.
				return (new byte[0]);
			}

			ByteArray objTmp = new ByteArray();

			// Change the command based on correlation with OCR.
			if(m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") || ((iNumber >= 1) && strFontList[iNumber - 1].Equals("OCR-B")))
			{
				// In case of changing from the font of described BufferData from specified font or therwise, correct the past action.
		
				bool bQuality = false;
				if(m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
				{
					// Enables Letter Quality command.
					bQuality = true;
				}

				// Setting of OCR font type.
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);

				// Setting of drop font.
				if (iNumber == 0)
				{
					int iIndex = m_objCurrentPrinterSetting.GetFontIndex();

					// Reset of font typeface.
					m_objCurrentPrinterSetting.SetFontTypefaceName("");

					// Change fon index
					objTmp.Append(m_objCommandCreator.GetCommandFont(iIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation));
					objTmp.Append(m_objCommandCreator.GetCommandQuality(bQuality?1:0, iStation));

					// Enhanced letter command
					objTmp.Append(CreateBoldCommand(m_bBold, bThrowException));
					// Underline command
					objTmp.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, bThrowException));
					// Command for character magnification setting.
					objTmp.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], bThrowException));
					// Command of transposition printing.
					objTmp.Append(CreateReverseVideoCommand(m_bReverseVideo, bThrowException));
				}
				else
				{
					// Setting of font typeface.
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontList[iNumber - 1]);

					// Change the font bold size to default.
					// Enhanced letter, doubling...
					objTmp.Append(m_objCommandCreator.GetCommandFontType(1, iStation));
					// Correspond to then enhanced printing.
					objTmp.Append(m_objCommandCreator.GetCommandQuality(1, iStation));
				}
			}
			else
			{
				// Setting of equal letter font
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);

				// In case it is typeface options, setting of correspondent letterform name
				if(iNumber >= 1)
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontList[iNumber - 1]);
				}
				else
				{
					// Reset of font typeface.
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
				}
				return (new byte[0]);
			}
			return objTmp.GetBytes();
		}

		/// <summary>
		/// <p>Create underline command.</p>
		/// </summary>
		/// <param name="bNumFlag">Presence of specified line width</param>
		/// <param name="iNumber">Tick up width of underline in case iNumFlag was specified</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>In case there was no information concerning the font, it was issued.</li>
		/// <li>The retreating process of character printing direction is unpreformable.</li></exception>
		/// <remarks>
		/// <para>Create underline command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//Determine thickness of underline.
			int iThickness = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);
			
			bool bFlag = (iThickness > 0) ? true : false;

			if(!bFlag)
			{
				// Return without doing anything when underline cannot be printed.
				return (new byte[0]);
			}

			// Change ticked up width of specification information to default if specification     
			// value is abnormal.

			if(!bNumFlag)
			{
				iNumber = 1;
			}
			// Underline thickness is limited to the device maximum. An omitted value means
			// thickness 1.
			if(iNumber > iThickness)
			{
				iNumber = iThickness;
			}

			// OCR-B accepts only the command that turns the underline off.
			if(0 != m_objCurrentPrinterSetting.GetFontTypeface() && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				// Underline cannot be printed in OCR font.
				if(iNumber != 0)
				{
					return (new byte[0]);
				}
			}

			int iIndex = m_objCurrentPrinterSetting.GetFontIndex();

			ByteArray objTmp = new ByteArray();

			// Specified underline command.
			objTmp.Append(m_objCommandCreator.GetCommandUnderline(iIndex,
																		  m_bBold,
																		  iNumber,
																		  m_aiFontSize[1],
																		  m_aiFontSize[0],
																		  iStation));

			// Update variable of last specification atom. 
			m_iUnderLineThickness = iNumber;

			return (objTmp.GetBytes());
		}
		
		/// <summary>
		/// <p>Create print color specification command.</p>
		/// </summary>
		/// <param name="bNumflag">Presence of print color specification information</param>
		/// <param name="iNumber">Color code</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>In case Reverse clause font may still not be found.</li></exception>
		/// <remarks>
		/// <para>Create print color specification command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateColorCommand(bool bNumflag, int iNumber, bool bThrowException)
		{
			if(!bNumflag)
			{
				// Default value setting.
				iNumber = 2;
			}

			int iStation = m_objCurrentPrinterSetting.GetStation();

			// Since print cannot be done, when color other than default is specified at time of OCR.
			if(0 != m_objCurrentPrinterSetting.GetFontTypeface() && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				// OCR-B prints only colour 1. An omitted colour number means 2.
				if(iNumber != 1)
				{
					return (new byte[0]);
				}
			}
			
			ByteArray objTmp = new ByteArray();

			// Color setting.
			objTmp.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
			
			m_iColor = iNumber;

			return (objTmp.GetBytes());
		}
		
		/// <summary>
		/// <p>Create Shading command.</p>
		/// </summary>
		/// <param name="bNumflag">Presence of print color specification information</param>
		/// <param name="iNumber">Shading No.</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>Function corresponding to printer could not be obtained from printer or invalid function was specified.</li>
		/// <li>Currently print color cannot be obtained.</li>
		/// <li>In case the font to be printed is more than 50% of shading, it is issued.</li>
		/// <li>In case commnd exceeded effective value character string containing length with 128 bytes due to enormous number of commands set up, it is issued.</li></exception>
		/// <remarks>
		/// <para>Create Shading command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateShadingCommand(bool bNumflag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			bool b = m_objDeviceCapabilityStruct.GetCapShading(iStation);

			if(!b)
			{
				// It returns always as is when it is not supported by printer.
				return (new byte[0]);
			}

			return (new byte[0]);
		}

		/// <summary>
		/// <p>Create font size command (magnification of letter).</p>
		/// </summary>
		/// <param name="iHeight">Factor of height vertical direction</param>
		/// <param name="iWidth">Factor of width horizontal direction</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>Default factor could not be obtained.</li>
		/// <li>In case default Font number was not found, it was issued.</li></exception>
		/// <remarks>
		/// <para>Create font size command (magnification of letter).</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			// Size factors of 0 become 1, and factors above the device maximum become the maximum.
			// Negative factors emit nothing and leave the stored size unchanged.
			if(	iHeight < 1 ||
				iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation) ||
				iWidth < 1 ||
				iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
			{
				// Obtain corresponding maximum and minimum value by setting character stretch in the reciprocation without specification outside the limit value.

				// Height
				if(iHeight == 0)
				{
					iHeight = 1;
				}
				else if(iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
				{
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
				}
				else if(iHeight < 0)
				{
					return (new byte[0]);
				}

				// Width
				if(iWidth == 0)
				{
					iWidth = 1;
				}
				else if(iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
				{
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
				}
				else if(iWidth < 0)
				{
					return (new byte[0]);
				}
			}

			// OCR-B text is never enlarged. Only 1 x 1 is accepted.
			if(0 != m_objCurrentPrinterSetting.GetFontTypeface() && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if(iHeight != 1 ||
					iWidth != 1)
				{
					// Cannot be expanded in OCR font.
					return (new byte[0]);
				}
			}

			ByteArray objTmp = new ByteArray();

			// Create command.
			objTmp.Append(m_objCommandCreator.GetCommandFontSize(m_objCurrentPrinterSetting.GetFontIndex(),
																	 m_bBold,
																	 m_iUnderLineThickness,
																	 iHeight,
																	 iWidth,
																	 iStation));

			// Index 0 holds the width factor and index 1 holds the height factor. Character layout
			// reads them in that order.
			m_aiFontSize[0] = iWidth;
			m_aiFontSize[1] = iHeight;

			return (objTmp.GetBytes());
		}

		/// <summary>
		/// <p>Create RGB color Print command.</p>
		/// </summary>
		/// <param name="bNumFlag">Presence of print color specification information</param>
		/// <param name="iNumber">Color code</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <remarks>
		/// <para>Create RGB color Print command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			return (new byte[0]);
		}

		/// <summary>
		/// <p>Create horizontal position command.</p>
		/// </summary>
		/// <param name="iPosition">Horizontal dot position</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>Size of printing direction essential for printing has not be defined.</li></exception>
		/// <remarks>
		/// <para>Create horizontal position command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateHorizontalPositionCommand(int iPosition, bool bThrowException)
		{
			int iAreaWidth = 0;

			// Obtain the size of printing area according to horizontal direction.
			if(m_iDirection == 1 || m_iDirection == 3)
			{
				iAreaWidth = m_iPageModePrintAreaWidth;
			}
			else if(m_iDirection == 2 || m_iDirection == 4)
			{
				iAreaWidth = m_iPageModePrintAreaHeight;
			}

			// When the print density is the high-definition mode, correct the size of area width by 2.
			if(m_iDensity == 1)
			{
				iAreaWidth *= 2;
			}

			int iPos = 0;
			// Correct the horizontal position according to the alignment condition.
			if(m_iAlignment == -2)
			{
				// In case of center-aligned, the print area length - the print width is the position of leading printing.
				// m_iWidthCursor means the next printing width.
				iPos = (iAreaWidth - m_iWidthCursor) / 2;

				// When it is in high-resolution mode, halve value.
				if(m_iDensity == 1)
				{
					iPos /= 2;
				}
			}
			else if(m_iAlignment == -3)
			{
				// Calculate based on printing width and reference (ranking order)
				// ▽portion of visible area▽
				// |<-       area width              ->|
				// |<- next printing -->|
				// |width                  |
				// |<-------------------->|R            |
				// ▲whole width table▲
				iPos = iAreaWidth - (m_iWidthCursor + 1);

				// In case a print position is lower than 0 because the area width has become minimum.
				if(iPos < 0)
				{
					iPos = 0;
				}

				// When it is in high-resolution mode, halve value.
				if(m_iDensity == 1)
				{
					iPos /= 2;
				}
			}
			else if(m_iAlignment == -1)
			{
				// It is the same as left justification, or prints from position given as reference
				iPos = iPosition;
			}
			else if(iPosition >= 0)
			{
				//If the unit is not dot.
				iPos = UnitConversion.ConvertMapToDot(iPosition, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiX(m_iStationIndex));
			}

			// Do correction of print range.
			if(m_iDensity == 1)
			{
				if(iPos > iAreaWidth / 2)
				{
					// Because 0,0 of print area is regarded as 0 when horizontal print width and print area width are the same, half the line-print width.
					iPos = iAreaWidth / 2;
				}
			}
			else
			{
				if(iPos > iAreaWidth)
				{
					// Because 0,0 of print area is regarded as 0 when horizontal print width and print area width are the same, it is the whole line-print width.
					iPos = iAreaWidth;
				}
			}

			ByteArray objTmp = new ByteArray();

			objTmp.Append(m_objCommandCreator.GetCommandPosition(0, iPos));
			
			return (objTmp.GetBytes());
		}

		/// <summary>
		/// <p>Create vertical position command.</p>
		/// </summary>
		/// <param name="iPosition">Vertical dot position</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <remarks>
		/// <para>Create vertical position command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreateVerticalPositionCommand(int iPosition, bool bThrowException)
		{
			int iAreaHeight = 0;

			// Obtain the size of printing area according to vertical direction.
			if(m_iDirection == 1 || m_iDirection == 3)
			{
				iAreaHeight = m_iPageModePrintAreaHeight;
			}
			else if(m_iDirection == 2 || m_iDirection == 4)
			{
				iAreaHeight = m_iPageModePrintAreaWidth;
			}

			int iPos = iPosition;
			// In standard density, the position is given one dot earlier, then clamped to the
			// range 0 to the area depth.
			if(m_iDensity == 0)
			{
				iPos--;
			}

			if(iPos > iAreaHeight)
			{
				iPos = iAreaHeight;
			}
			else if(iPos < 0)
			{
				iPos = 0;
			}

			ByteArray objTmp = new ByteArray();
			objTmp.Append(m_objCommandCreator.GetCommandPosition(1, iPos));
			
			return (objTmp.GetBytes());
		}

		/// <summary>
		/// <p>Create print area command.</p>
		/// </summary>
		/// <param name="objArea">Print area</param>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <remarks>
		/// <para>Create print area command.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreatePrintAreaCommand(Rectangle objArea, bool bThrowException)
		{
			ByteArray objTmp = new ByteArray();
			objTmp.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));
			
			return (objTmp.GetBytes());
		}

		/// <summary>
		/// <p>Create command for page mode printing direction.</p>
		/// </summary>
		/// <param name="bThrowException">Exception issue possibly</param>
		/// <returns>Print command</returns>
		/// <exception cref="jp.co.mivolix.uposCommon.NoExistException">	<li>The Printing direction is not specified.</li></exception>
		/// <remarks>
		/// <para>Create command for page mode printing direction.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual byte[] CreatePrintDirectionCommand(bool bThrowException)
		{
			// The direction command is emitted only when the direction differs from the one set
			// before, which avoids repeating it on every first line.
			if(m_iDirection == m_iDirectionOld)
			{
				return new byte[0];
			}
			ByteArray objTmp = new ByteArray();
			objTmp.Append(m_objCommandCreator.GetCommandPageModePrintDirection(m_iDirection));

			return (objTmp.GetBytes());
		}

		/// <summary>
		/// <p>When print error occur, cancel up to the result of last printing(Undo)</p>
		/// </summary>
		/// <remarks>
		/// <para>When print error occur, cancel up to the result of last printing(Undo)</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void UndoPageModeData()
		{
			// Variable initialization
			m_listPageModeData.Clear();
			m_listPageModeData = null;

			// Passed data
			m_listPageModeData = (ArrayList)m_listCopyPageModeData.Clone();
			m_objBufferData = new ByteArray(m_objCopyBufferData.GetBytes());
			m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());

			// Copy of byte type variable
			m_objPrintStruct.ResetCountData();
			m_iFeedValue = m_iCopyFeedValue;
			m_iPageModeHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth = m_iCopyPageModeWidth;
			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

			// Copy buffer clear.
			FlushSavedPageModeData();
		}

		/// <summary>
		/// <p>Add data saved in Buffer to data column.</p>
		/// </summary>
		/// <remarks>
		/// <para>Add data saved in Buffer to data column.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void AddDataBufferToList()
		{
			// The buffer object is handed to the list as it is, and a fresh buffer takes its
			// place, so the stored line never changes afterwards.
			m_listPageModeData.Add(m_objBufferData);

			// When Buffer saves the data, it is not necessary to distinguish that the printing command was terminated by the letter,
			// so newly build it.
			m_objBufferData = new ByteArray();
			m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
		}

		/// <summary>
		/// <p> Initialize about print position.</p>
		/// </summary>
		/// <remarks>
		/// <para> Initialize about print position.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void InitializePositionSetting()
		{
			// Position of printing.
			m_iWidthCursor = 0;
			// Each append restarts its cursors at the area origin. The vertical start offset is
			// applied afterwards by the callers.
			m_iHeightCursor = 0;

			// Position of base line
			m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);
		}

		/// <summary>
		/// <p>Initialize for printing setting.</p>
		/// </summary>
		/// <remarks>
		/// <para>Initialize for printing setting.</para>
		/// </remarks>
		/// <since>1.3.0002 - </since>
		protected virtual void InitializeLineSetting()
		{
			// Character upper and lower size per each line.
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iBelowBaseLineDots = 0;
			m_iFeedValue = 0;
		}
    }
}
