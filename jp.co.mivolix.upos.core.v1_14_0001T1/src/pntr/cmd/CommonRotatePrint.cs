using System;
using System.Collections;
using System.Text;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/* <summary>  * Command control class of Rotate print. </summary>  */
	public class CommonRotatePrint : BaseRotatePrint
	{
		
		protected internal const string ESC_BOLD_CANCEL = "!bC";
		protected internal const string ESC_ITALIC_CANCEL = "!iC";
		protected internal const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";
		protected internal const string ESC_SUBSCRIPT_CANCEL = "!tbC";
		protected internal const string ESC_SUPERSCRIPT_CANCEL = "!tpC";
		
		protected internal int m_iRotateMode = BaseRotatePrint_Fields.PTR_GRF90_NORMAL;
		
		protected internal DeviceCapabilityStruct m_objDeviceCapabilityStruct;
		
		protected internal PrinterCommonProperties m_objPrinterCommonProperties;
		
		protected internal BaseCommandCreator m_objCommandCreator;
		
		protected internal jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting m_objStartPrinterSetting;
		
		protected internal jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting m_objCurrentPrinterSetting;
		
		protected internal BaseSetBitmap m_objSetBitmap;
		
		protected internal CommonPrinterService m_objCommonPrinterService;
		
		protected internal StatisticsPrintStruct m_objPrintStruct;
		
		protected internal ByteArray m_objBufferData = new ByteArray();
		
		protected internal System.Collections.ArrayList m_listRotateData = new System.Collections.ArrayList();
		
		protected internal int m_iPageModeMaxWidth;
		
		protected internal int m_iPageModeMaxHeight;
		
		protected internal int m_iPageModeWidth;
		
		protected internal int m_iWidthCursor;
		
		protected internal int m_iWidthCharCursor;
		
		protected internal int m_iHeightCursor;
		
		protected internal int m_iAboveBaseLineDots = 21;
		
		protected internal int m_iMaxCharHeightDots;
		
		protected internal int m_iFeedValue;
		
		protected internal int m_iInitialAboveBaseLineDots = 21;
		
		protected internal int m_iUnderLineDots = 0;
		
		protected internal int m_iColor = 1;
		
		protected internal int[] m_aiFontSize = new int[]{1, 1};
		
		protected internal int m_iAlignment = - 1;
		
		protected internal bool m_bBold;
		
		protected internal int m_iUnderLineThickness;
		
		protected internal bool m_bItalic;
		
		protected internal bool m_bReverseVideo;
		
		protected internal int m_iBarCodeLeftMarginDots;
		
		protected internal int m_iBarCodeRightMarginDots;
		
		protected internal ByteArray m_objCopyBufferData = new ByteArray();
		
		protected internal System.Collections.ArrayList m_ListCopyRotateData = new System.Collections.ArrayList();
		protected internal int m_iCopyPageModeWidth;
		protected internal int m_iCopyPageModeHeight;
		protected internal int m_iCopyFeedValue;
		protected internal int m_iCopyWidthCursor;
		protected internal int m_iCopyCursorPosition;
		protected internal int m_iCopyHeightCursor;
		protected internal int m_iCopyAboveBaseLineDots;
		protected internal int m_iCopyMaxCharHeightDots;
		protected internal int m_iCopyUnderLineDots;
		
		protected internal bool m_bSlipEmphasis = false;
		
		protected internal ESC_StrikeThrough m_objESCStrikeThrough = new ESC_StrikeThrough();
		
		protected internal bool m_bESCCommandIncluded = false;
		
		protected internal string m_strTopLogo = "";
		protected internal string m_strBottomLogo = "";
		
		protected internal int m_iLogoType = 0;
		
		protected internal bool m_bSlipRotateFont = false;
		
		protected internal int m_iSlipRotateFontType;
		
		protected internal byte[] m_abyAttributeBold = null;
		protected internal byte[] m_abyAttributeItalic = null;
		protected internal byte[] m_abyAttributeReverse = null;
		protected internal byte[] m_abyAttributeFontSize = null;
		protected internal byte[] m_abyAttributeAlignment = null;
		protected internal byte[] m_abyAttributeUnderline = null;
		protected internal byte[] m_abyAttributeCustomColor = null;
		protected internal byte[] m_abyAttributeRGBColor = null;
		protected internal byte[] m_abyAttributeShading = null;
		
		protected internal bool m_bESC_LineFeed = false;
		
		/* <summary>  * This constructor initializes the instance variables.  * </summary>  */
		public CommonRotatePrint()
		{
		}
		
		/* <summary>  * Image control class generated with before is set.  * </summary>  * <param name="objSetBitmap">  * Image control class object.  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		public virtual void  SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			
			if (objSetBitmap == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSetBitmap");
			}
			
			m_objSetBitmap = objSetBitmap;
		}
		
		/* <summary>  * Print control class generated with before is set.  * </summary>  * <param name="objCommonPrinterService">  * Print control class object.  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		public virtual void  SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			
			if (objCommonPrinterService == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommonPrinterService");
			}
			
			m_objCommonPrinterService = objCommonPrinterService;
		}
		
		/* <summary>  * Sets the device attribute.  * </summary>  * <param name="objDeviceCapability">  * Device attribute setting device  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * Device attribute setting fail notice  * </exception>  */
		public virtual void  SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
		{
			if (objDeviceCapability == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objDeviceCapability");
			}
			
			m_objDeviceCapabilityStruct = objDeviceCapability;
			
			if (m_objStartPrinterSetting != null)
			{
				m_iInitialAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
			}
		}
		
		/* <summary>  * Command Creation Class sets  * </summary>  * <param name="objCommandCreator">  * Command Creation Class  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * The notice when failing in Command Creation Class sets.  * </exception>  */
		public virtual void  SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			
			if (objCommandCreator == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommandCreator");
			}
			
			m_objCommandCreator = objCommandCreator;
		}
		
		/* <summary>  * Get rotate print data  * </summary>  * <returns> rotate print data  * </returns>  */
		public virtual byte[] GetRotateData()
		{
			if (m_listRotateData.Count == 0)
			{
				
				return new byte[0];
			}
			
			ByteArray objRotateData = new ByteArray();
			ByteArray objData = new ByteArray();
			int iLineFeedData = 0;
			
			bool bFirstFlag = true;
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			// A snapshot is taken before CRLF adds the pending line. This lets UndoRotateData
			// restore the state as it was before this call.
			SaveRotateData();
			
			
			
			// This flushes the half-built last line into m_listRotateData and widens
			// m_iPageModeWidth if needed, before both are read below.
			CRLF(m_objCurrentPrinterSetting.GetLineSpacing());



			int iTopMargin = m_iBarCodeLeftMarginDots;
			int iBottomMargin = m_iBarCodeRightMarginDots;
			
			// With direction 258 the page is turned the other way, so the barcode's right margin
			// is fed first and its left margin last.
			if (GetModeDirection() == 258)
			{
				iTopMargin = m_iBarCodeRightMarginDots;
				iBottomMargin = m_iBarCodeLeftMarginDots;
			}

			if (iTopMargin != 0)
			{
				objRotateData.Append(m_objCommandCreator.GetCommandUnitFeed(iTopMargin));
			}
			
			
			
			// The page area is given as height by width, with the station's line width as the
			// height. In rotated mode the paper width becomes the vertical axis of the page.
			objRotateData.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, 0, 1));

			
			
			objRotateData.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));
			
			// The list alternates between ByteArray segments and RotateLineFeedInfo markers. Each
			// segment is held in objData until the next marker decides how far to feed before it.
			for (int iCount = 0; iCount < m_listRotateData.Count; iCount++)
			{
				object objData2 = m_listRotateData[iCount];
				
				if (objData2 is ByteArray)
				{
					objData.Append(((ByteArray) objData2).GetBytes());
				}
				else if (objData2 is RotateLineFeedInfo)
				{
					RotateLineFeedInfo objLineFeedInfo = (RotateLineFeedInfo) objData2;
					
					// A marker with no width contains no printed character. Its feed only adds to
					// the feed for the next non-empty line, so blank lines become extra spacing.
					if (objLineFeedInfo.GetWidthCursor() == 0)
					{
						
						iLineFeedData += objLineFeedInfo.GetLineFeedDots();
					}
					else
					{
						// Before the first printed line, only the part of the line's ascent that
						// exceeds the device base line is fed. For example, an ascent of 30 with a
						// base line of 21 feeds 9 dots, and an ascent at or below 21 feeds
						// nothing.
						if (bFirstFlag)
						{
							if (objLineFeedInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iStation))
							{
								iLineFeedData += objLineFeedInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
							}
						}
						else
						{
							
							
							// For later lines, the descent left over from the previous line is
							// added to this line's ascent, so the next base line sits below the
							// tallest character of this line.
							iLineFeedData += objLineFeedInfo.GetAboveBaseLineDots();
						}
						
						
						objRotateData.Append(m_objCommandCreator.GetCommandUnitFeed(iLineFeedData));
						
						objRotateData.Append(objData.GetBytes());
						objData = new ByteArray();
						
						iLineFeedData = 0;
						
						
						// This sets the descent left over after the line. When the characters are
						// taller than the line feed, their full height decides it; otherwise the
						// line feed minus the ascent decides it. For example, a feed of 30 with an
						// ascent of 21 leaves 9.
						if (objLineFeedInfo.GetMaxCharHeightDots() > objLineFeedInfo.GetLineFeedDots())
						{
							if (objLineFeedInfo.GetMaxCharHeightDots() != objLineFeedInfo.GetAboveBaseLineDots())
							{
								iLineFeedData = objLineFeedInfo.GetMaxCharHeightDots() - objLineFeedInfo.GetAboveBaseLineDots();
							}
							else
							{
								iLineFeedData = objLineFeedInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
							}
						}
						else
						{
							iLineFeedData = objLineFeedInfo.GetLineFeedDots() - objLineFeedInfo.GetAboveBaseLineDots();
						}
						
						// A negative descent would move the page backwards, so the initial base
						// line value is used in its place.
						if (iLineFeedData < 0)
							iLineFeedData = objLineFeedInfo.GetInitialBaseLineDots();
						
						// Extra dots reserved below the base line for underline, as computed in
						// CRLF, are added last.
						iLineFeedData += objLineFeedInfo.GetAddedBelowBaseLineDots();
						
						bFirstFlag = false;
					}
				}
			}
			
			// Bytes after the last marker have no line feed of their own, but they are still sent
			// to the page.
			if (objData.GetBytes().Length != 0)
			{
				
				
				objRotateData.Append(objData.GetBytes());
			}
			
			// Slip emphasis wraps only the page print command in bold on and bold off, so the bold
			// setting does not affect later output.
			if (GetSlipEmphasis())
			{
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objRotateData.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iStation));
			}
			
			objRotateData.Append(m_objCommandCreator.GetCommandPagePrint());
			
			if (GetSlipEmphasis())
			{
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objRotateData.Append(m_objCommandCreator.GetCommandBold(iFontIndex, false, 0, 0, 0, iStation));
			}
			
			if (iBottomMargin != 0)

			{
				objRotateData.Append(m_objCommandCreator.GetCommandUnitFeed(iBottomMargin));
			}
			return objRotateData.GetBytes();
		}
		
		/* <summary>  * Return the print setting before the transaction print is opened. <br>  * Null under print.  * </summary>  * <returns> Print setting before the transaction print is opened  * </returns>  */
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}
		
		/* <summary>  * The print setting before the transaction print is opened is set.  * </summary>  * <param name="objPrinterSetting">  * Print setting before the transaction print is opened  * </param>  */
		public virtual void  SetStartSetting(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting)
		{
			
			m_objStartPrinterSetting = objPrinterSetting;
			
			
			// The above-base-line height is copied only once device capability is known. Set
			// order: SetDeviceCapability and SetStartSetting each update the base line only if the
			// other has already been called.
			if (m_objDeviceCapabilityStruct != null && objPrinterSetting != null)
			{
				m_iAboveBaseLineDots = objPrinterSetting.GetCurrentCharAboveBaseLine();
			}
			
			if (m_objStartPrinterSetting != null)
			{
				int iStation = m_objStartPrinterSetting.GetStation();



				// Each new start setting discards the print counts collected so far and begins new
				// ones for its station.
				m_objPrintStruct = new StatisticsPrintStruct(iStation);

			}
		}
		
		/* <summary>  * Returns the printing direction.  * </summary>  * <returns> printing direction  * </returns>  */
		public virtual int GetMode()
		{
			return m_iRotateMode;
		}
		
		/* <summary>  * Sets the printing direction.  * </summary>  * <param name="iMode">  * printing direction  * </param>  */
		public virtual void SetMode(int iMode)
		{
			m_iRotateMode = iMode;
		}
		
		/* <summary>  * Decide whether printing direction is 90 degrees.  * </summary>  * <returns> 90degree (true)  * </returns>  */
		public virtual bool IsRotate90()
		{
			if (m_iRotateMode == BaseRotatePrint_Fields.PTR_GRF90_NORMAL)
			{
				return false;
			}
			
			// The barcode and bitmap flag bits are masked off so that only the direction is
			// tested. A mode of 257 with either flag still counts as rotated.
			int iDirection = m_iRotateMode & ~ (BaseRotatePrint_Fields.PTR_GRF90_BARCODE | BaseRotatePrint_Fields.PTR_GRF90_BITMAP);
			
			if (iDirection == 257 || iDirection == 258)
			{
				return true;
			}
			
			return false;
		}
		
		/* <summary>  * Returns whether or not performing barcode print in rotating mode.  * </summary>  * <returns> Barcode print under rotating (true)  * </returns>  */
		public virtual bool IsRotateBarcode()
		{
			if ((m_iRotateMode & BaseRotatePrint_Fields.PTR_GRF90_BARCODE) == BaseRotatePrint_Fields.PTR_GRF90_BARCODE)
			{
				return true;
			}
			
			return false;
		}
		
		/* <summary>  * Returns whether or not performing bitmap print in rotating mode.  * </summary>  * <returns> Bitmap print in rotating (true)  * </returns>  */
		public virtual bool IsRotateBitmap()
		{
			if ((m_iRotateMode & BaseRotatePrint_Fields.PTR_GRF90_BITMAP) == BaseRotatePrint_Fields.PTR_GRF90_BITMAP)
			{
				return true;
			}
			
			return false;
		}
		
		/* <summary>  * Returns the number of lines printed. <br>  * And change the member variable pointing the number of lines printed in the original value.  * Therefore, the same value cannot return even if GetStatisticsPrintStruct is called in a row.  * </summary>  * <returns> Number of lines printed when rotating 90 degrees  * </returns>  */
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			if (m_objPrintStruct == null)
			{
				return null;
			}
			
			// A copy is returned and the live counts are reset. Two calls in a row give the counts
			// once, and zero the second time.
			StatisticsPrintStruct objCopyPrintStruct = (StatisticsPrintStruct) m_objPrintStruct.Clone();
			
			m_objPrintStruct.ResetCountData();
			
			return objCopyPrintStruct;
		}
		
		
		
		
		
		/* <summary>  * Convert print direction into printing, and return.  * </summary>  * <returns> Printing direction  * </returns>  */
		protected internal virtual int GetModeDirection()
		{
			
			// Any direction other than 258 falls back to 257, so the command for starting the page
			// always gets one of the two rotated directions.
			int iDirection = 257;
			int iGivenMode = m_iRotateMode & ~ (BaseRotatePrint_Fields.PTR_GRF90_BARCODE | BaseRotatePrint_Fields.PTR_GRF90_BITMAP);
			
			if (iGivenMode == 257)
			{
				iDirection = 257;
			}
			if (iGivenMode == 258)
			{
				iDirection = 258;
			}
			
			return iDirection;
		}
		
		/* <summary>  * Based on the information outputted from upper application, create the print data by 90 degrees rotation and store it.  * If print command is not corresponded, it throws exception and keep not to store the print character.  * </summary>  * <param name="objPrinterSetting">  * Print setting  * </param>  * <param name="objPrinterCommonProperties">  * Printer unique information  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * PrinterCommandException  * </exception>  */
		public virtual void  AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (strData == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strData");
			}
			if (objPrinterSetting == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
			}
			if (objPrinterCommonProperties == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			
			// Text is accepted only in 90-degree mode; in every other mode the call fails before
			// any state changes.
			if (!IsRotate90())
			{
				throw new PrinterCommandException(- 1, "AppendPrintData not in Rotate 90 mode");
			}
			
			// An empty string returns before SetPrintSetting, so no setting-change commands are
			// queued for it.
			if (strData.Equals(""))
			{
				return ;
			}
			
			SetPrintSetting(objPrinterSetting);
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			// Station 1 is mapped to the selected slip, so the page limits are read for the real
			// slip station.
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			m_objPrinterCommonProperties = objPrinterCommonProperties;
			
			// The page axes are swapped for rotated printing. The device's maximum page height
			// becomes the line width, and the station's line width becomes the page height.
			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);
			
			int iPrintTop = - 1;
			int iColumnPrintCount = m_objCurrentPrinterSetting.GetLineSpacing();
			
			int iCharprintCount = 0;
			int iLinePrintCount = 0;
			
			try
			{
				// Every change below is made on a snapshot. A PrinterCommandException rolls the
				// state back to here, and the finally block drops the snapshot.
				SaveRotateData();
				
				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				
				ResetCharacterAttributes();
				
				string strTemp = strData;
				
				int iDataLength = strTemp.Length;
				char cTemp;
				
				for (int iCount = 0; iCount < iDataLength; iCount++)
				{
					cTemp = strTemp[iCount];
					
					if (cTemp == '\n')
					{
						// The text collected up to the LF is flushed first, so that it lands in
						// the buffer before the line break marker.
						iPrintTop = AppendActualStringData(strTemp, iPrintTop, iCount);
						
						// An LF on an empty line moves only the height cursor here. When the line
						// holds text, the height was already advanced as its characters were
						// placed.
						if (m_iWidthCursor == 0)
						{
							if (m_iHeightCursor + iColumnPrintCount > m_iPageModeMaxHeight)
							{
								throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
							}
							m_iHeightCursor += iColumnPrintCount;
						}
						
						CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
						
						// An LF followed by CR counts as one line break, so the CR is skipped.
						if ((iCount < iDataLength - 1) && (strTemp[iCount + 1] == '\r'))
						{
							iCount++;
						}
						
						iLinePrintCount++;
					}
					else if (cTemp == '\r')
					{
						iPrintTop = AppendActualStringData(strTemp, iPrintTop, iCount);
						
						if (m_iWidthCursor != 0)
						{
							// A CR on its own ends a non-empty line. A CR followed by LF is
							// ignored, because the LF will break the line.
							if ((iCount >= iDataLength - 1) || (strTemp[iCount + 1] != '\n'))
							{
								// When the minimum line spacing is zero, a bare CR breaks the line
								// with no feed and adds nothing to the height or the line count.
								if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0)
								{
									CRLF(0);
								}
								else
								{
									if (m_iHeightCursor + iColumnPrintCount > m_iPageModeMaxHeight)
									{
										throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
									}
									m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
									
									
									
									CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
									
									iLinePrintCount++;
								}
							}
						}
					}
					else if (strTemp.Substring(iCount).StartsWith("\u001B|"))
					{
						iPrintTop = AppendActualStringData(strTemp, iPrintTop, iCount);
						
						int[] intNextOffset = new int[1];
						m_objBufferData.Append(CheckESC(strTemp, iCount + 2, intNextOffset));
						// The offset counts from the ESC, and the loop's own increment moves past
						// the last character of the sequence.
						iCount = iCount + intNextOffset[0];
						
						// For a logo tag, the logo text is spliced into the string just after the
						// tag and then processed like ordinary input. The length is read again
						// because the string grew.
						if (m_iLogoType != 0)
						{
							strTemp = InsertLogo(strTemp, iCount + 1, m_iLogoType);
							iDataLength = strTemp.Length;
						}
						
						// An offset of 1 means nothing was recognised, so only a real sequence
						// marks the setting as holding ESC sequences.
						if (intNextOffset[0] > 1)
						{
							m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
						}
					}
					else if (cTemp <= 31)
					{
						iPrintTop = AppendActualStringData(strTemp, iPrintTop, iCount);
						m_objBufferData.Append(cTemp);
					}
					else
					{
						
						// Only printable ASCII is counted here. Spaces and other single-byte
						// characters take width but are not counted.
						if (cTemp >= '!' && cTemp <= '~')
						{
							iCharprintCount++;
						}
						
						int iCharHeight = 0;
						int iCharWidth = m_aiFontSize[0];
						int iFontHeight = m_aiFontSize[1];
						
						int iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						
						int iAddedAboveBaseLineDots = 0;
						
						// For the very first character of the page, the height cursor starts where
						// the device base line is short of the character's ascent, so the first
						// line is not clipped at the top.
						if (m_iHeightCursor == 0 && m_iWidthCursor == 0)
						{
							if (m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) > iAboveBaseLineDots)
							{
								iAddedAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation) - iAboveBaseLineDots;
								m_iHeightCursor = iAddedAboveBaseLineDots;
							}
						}
						
						int iCharWidthDots = m_objCurrentPrinterSetting.GetCurrentCharWidth();
						int iCharHeightDots = m_objCurrentPrinterSetting.GetCurrentCharHeight();
						
						// Double-byte characters use the double-byte metrics. They are dropped
						// without width when the station has no double-byte font or one of those
						// metrics is zero.
						if (IsTwoByteChar(cTemp))
						{
							
							
							if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
							{
								
								continue;
							}
							
							iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
							iCharWidthDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
							iCharHeightDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
							
							if (iAboveBaseLineDots == 0 || iCharWidthDots == 0 || iCharHeightDots == 0)
							{
								
								continue;
							}
							
							iCharprintCount++;
						}
						
						// A character that would pass the right edge of the page breaks the line
						// automatically before it is placed. The pending text is flushed first, so
						// the break falls between characters.
						if (m_iWidthCursor + iCharWidthDots * iCharWidth > m_iPageModeMaxWidth)
						{
							iPrintTop = AppendActualStringData(strTemp, iPrintTop, iCount);
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}
						
						m_iWidthCharCursor++;

						// On a new line after the first, the ascent starts from this character
						// instead of the value that CRLF carried over.
						if (m_iWidthCursor == 0 && m_iHeightCursor != 0)
						{
							m_iAboveBaseLineDots = iAboveBaseLineDots;
						}
						
						m_iWidthCursor += iCharWidthDots * iCharWidth;
						
						iCharHeight = iCharHeightDots * iFontHeight;

						// The line's ascent and height keep the largest values among its
						// characters. Font magnification multiplies both: height ×2 with an ascent
						// of 21 gives 42.
						m_iAboveBaseLineDots = System.Math.Max(m_iAboveBaseLineDots, iAboveBaseLineDots * iFontHeight);

						m_iMaxCharHeightDots = System.Math.Max(m_iMaxCharHeightDots, iCharHeight);

						
						// This marks where the current run of plain characters starts.
						// AppendActualStringData copies the run out as one substring.
						if (iPrintTop == - 1)
						{
							iPrintTop = iCount;
						}
						
						int iPrintDots = iCharHeight;
						
						int iAddtionalAboveBaseLineDots = 0;
						
						// Underline needs room below the glyph. The line keeps at least thickness
						// + 1 dots, for example 3 for a thickness of 2.
						if (m_iUnderLineThickness > 0)
						{
							
							
							m_iUnderLineDots = System.Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
							iPrintDots += m_iUnderLineDots;
						}
						
						// A line is never shorter than the line spacing. The padding is remembered
						// so it can be dropped if only it would overflow the page.
						if (iPrintDots < iColumnPrintCount)
						{
							iAddtionalAboveBaseLineDots = iColumnPrintCount - iPrintDots;
							iPrintDots = iColumnPrintCount;
						}
						
						// The height cursor moves only when this character makes the line taller
						// than any earlier character. m_iFeedValue holds the height already given
						// to the current line.
						if (m_iFeedValue < iPrintDots)
						{
							bool bClose = false;
							int iClosePrintDots = 0;
							
							if (m_iHeightCursor + iPrintDots > m_iPageModeMaxHeight)
							{
								if (iAddtionalAboveBaseLineDots != 0)
								{
									iClosePrintDots = iPrintDots;
									bClose = true;
									
									// When only the spacing padding would overflow, the padding is
									// dropped and the line is closed at the bottom of the page
									// instead of failing.
									if (m_iHeightCursor + (iPrintDots - iAddtionalAboveBaseLineDots - m_iFeedValue) < m_iPageModeMaxHeight)
									{
										iPrintDots -= iAddtionalAboveBaseLineDots;
									}
								}
								
								
								// Any overflow left over, after the padding is removed, is an
								// error. The whole call is then undone by the catch block.
								if (m_iHeightCursor + (iPrintDots - m_iFeedValue) > m_iPageModeMaxHeight)
								{
									throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
								}
							}
							
							if (!bClose)
							{
								// For the first character of the page, the cursor was already set
								// to the base line gap, so only the ascent is added instead of the
								// full line height.
								if (iAddedAboveBaseLineDots != 0)
								{
									m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
								}
								else
								{
									m_iHeightCursor += iPrintDots - m_iFeedValue;
								}
								m_iFeedValue = iPrintDots;
							}
							else
							{
								// A line closed at the bottom of the page pins the cursor to the
								// page height, so any later character on the page overflows.
								m_iHeightCursor = m_iPageModeMaxHeight;
								m_iFeedValue = iClosePrintDots;
							}
						}
					}
				}
				
				// Trailing text with no line break is flushed, then attributes are reset, so the
				// next call starts with normal characters.
				iPrintTop = AppendActualStringData(strTemp, iPrintTop, iDataLength);
				
				m_objBufferData.Append(CreateNormalCommand());
				
				ResetCharacterAttributes();
				
				// The buffer and counts are committed only when output was made. The line count
				// here is 1 for each call that prints, plus one feed for each line break.
				if (m_objBufferData.GetBytes().Length != 0)
				{
					m_listRotateData.Add(m_objBufferData);
					
					m_objBufferData = new ByteArray();
					m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
					
					m_objPrintStruct.SetCharPrintedCount(iCharprintCount);
					m_objPrintStruct.SetLineFeedCount(iLinePrintCount);
					m_objPrintStruct.SetLinePrintedCount(1);
					
				}
			}
			catch (PrinterCommandException cmdException)
			{
				
				// The partial state is rolled back before the error is thrown again, so a failed
				// call adds nothing to the page.
				UndoRotateData();
				throw cmdException;
			}
			finally
			{
				
				FlushSavedRotateData();
			}
		}
		

		/* <summary>  * Create Barcode data by 90 degrees rotation based on the information outputted from upper application  * and output the data to the RotateData.  * Throw the exception when associated with the command.  * </summary>  * <param name="objBarcodeStruct">  * Now selected barcode type information  * </param>  * <param name="objPrinterSetting">  * Print setting  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * PrinterCommandException  * </exception>  */
		public virtual void  AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			
			if (objBarcodeStruct == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBarcodeStruct");
			}
			if (objPrinterSetting == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
			}
			if (objPrinterCommonProperties == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			
			if (!IsRotate90())
			{
				throw new PrinterCommandException(- 1, "AppendBarcode not in Rotate 90 mode");
			}
			
			SetPrintSetting(objPrinterSetting);
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			// A copy of the properties is kept, so later changes by the caller do not reach the
			// stored state.
			m_objPrinterCommonProperties = (PrinterCommonProperties) objPrinterCommonProperties.Clone();
			
			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);
			
			int iWidth = objBarcodeStruct.GetWidth();
			
			// The barcode is checked against the page size before anything is changed. Note that
			// the width limit is the device's maximum page height, because the axes are swapped.
			if (iWidth > m_iPageModeMaxWidth)
			{
				throw new PrinterCommandException(106, 1004, "The bar code width is sticking out from the valid print area.");
			}
			
			int iHeight = objBarcodeStruct.GetHeight();
			
			if (m_iHeightCursor + iHeight > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(106, 1004, "The bar code height is sticking out from the valid print area.");
			}
			
			// A barcode always starts on a new line. Text that is still pending is closed first.
			if (m_iWidthCursor != 0)
			{
				CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
			}
			
			m_iBarCodeRightMarginDots = objBarcodeStruct.GetRightMargin();
			m_iBarCodeLeftMarginDots = objBarcodeStruct.GetLeftMargin();
			
			m_iWidthCursor = objBarcodeStruct.GetWidth();
			// If the right margin still fits in the page width, it becomes part of the line and is
			// not fed again in GetRotateData.
			if (m_iWidthCursor + m_iBarCodeRightMarginDots <= m_iPageModeMaxWidth)
			{
				m_iWidthCursor += m_iBarCodeRightMarginDots;
				m_iBarCodeRightMarginDots = 0;
			}
			
			// When strikethrough is on, the strike command for the text so far and the current
			// attributes are sent before the barcode. The strikethrough data then starts over from
			// the current attributes.
			if (m_objESCStrikeThrough.GetStrikeThroughEnable())
			{
				if (m_objBufferData is jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray)
				{
					m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray) m_objBufferData).GetCharacterTable()));
				}
				m_objBufferData.Append(GetAttributeCommand());
			}
			m_objESCStrikeThrough.Initialize();
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
			
			m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			
			m_objBufferData.Append(objBarcodeStruct.GetCommand());
			
			m_iAboveBaseLineDots = objBarcodeStruct.GetAboveLine();
			
			// After the barcode, the fallback for the space below the base line becomes line
			// spacing minus ascent. GetRotateData uses it when its calculation of the line's
			// descent comes out negative.
			m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			
			// Two markers are added: one for the part above the HRI line and one for the part
			// below it. Both fall into the line feed calculation in GetRotateData.
			CRLF(m_iAboveBaseLineDots);
			
			CRLF(objBarcodeStruct.GetBelowLine());
			
			m_iHeightCursor += iHeight;
			
			// The barcode's area is converted into a count of characters using the device's
			// default character cell and the line spacing.
			m_objPrintStruct.SetCharPrintedCount(iHeight, objBarcodeStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objCurrentPrinterSetting.GetLineSpacing());
			m_objPrintStruct.SetBarCodePrintedCount(1);
		}
		
		/* <summary>  * Create Graphic data by 90 degrees rotation based on the information outputted from upper application  * and add it into RotateData.  * Throw the exception when associated with the command.  * </summary>  * <param name="objSidewayPrintImageStruct">  * Graphic command structure  * </param>  * <param name="objPrinterSetting">  * Print setting  * </param>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * PrinterCommandException  * </exception>  */
		public virtual void  AppendBitmapData(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.SidewayPrintImageStruct objSidewayPrintImageStruct, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop.PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objSidewayPrintImageStruct == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSidewayPrintImageStruct");
			}
			if (objPrinterSetting == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
			}
			if (objPrinterCommonProperties == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
				
			}
			
			if (!IsRotate90())
			{
				throw new PrinterCommandException(- 1, "AppendBitmap not in Rotate 90 mode");
			}
			
			SetPrintSetting(objPrinterSetting);
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			m_objPrinterCommonProperties = (PrinterCommonProperties) objPrinterCommonProperties.Clone();
			
			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);
			
			int iCommandType = objSidewayPrintImageStruct.GetCommandType();
			
			int iHeightDots = objSidewayPrintImageStruct.GetDotHeight();
			
			int iWidthDots = objSidewayPrintImageStruct.GetDotWidth();
			
			if (iWidthDots > m_iPageModeMaxWidth)
			{
				throw new PrinterCommandException(106, 1004, "The bitmap width is sticking out from the valid print area.");
			}
			
			// Width and height are checked before any state changes, so a bitmap that does not fit
			// leaves the page as it was.
			if (m_iHeightCursor + iHeightDots > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(106, 1004, "The bitmap height is sticking out from the valid print area.");
			}
			
			if (m_iWidthCursor != 0)
			{
				CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
			}
			
			m_iWidthCursor = iWidthDots;
			
			if (m_objESCStrikeThrough.GetStrikeThroughEnable())
			{
				if (m_objBufferData is jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray)
				{
					m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray) m_objBufferData).GetCharacterTable()));
				}
				m_objBufferData.Append(GetAttributeCommand());
			}
			m_objESCStrikeThrough.Initialize();
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());
			
			m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			switch (iCommandType)
			{
				
				case 1: 
				{
					byte[] abyReturn = objSidewayPrintImageStruct.GetPrintingCommand();
					// Printing commands of three bytes or less are left out for this command type,
					// but the line feed is still added.
					if (abyReturn.Length > 3)
					{
						m_objBufferData.Append(abyReturn);
					}
					m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
					m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
					CRLF(objSidewayPrintImageStruct.GetLineFeedDots());
					break;
				}
				
				case 2: 
				case 257: 
				case 289: 
				case 290: 
				case 801: 
				case 802: 
				{
					m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());
					
					// For these command types, the whole bitmap height is treated as the line's
					// ascent.
					m_iAboveBaseLineDots = iHeightDots;
					
					m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
					CRLF(m_iAboveBaseLineDots);
					break;
				}
				
				
				case 17: 
				case 33: 
				case 34: 
				{
					m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());
					
					int iLineDots = objSidewayPrintImageStruct.GetLineFeedDots();
					
					int iCurrentCharHeight = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
					// The ascent is the larger of the bitmap's feed and the current character
					// ascent, so a short image does not make the line too small.
					if (iLineDots > iCurrentCharHeight)
						m_iAboveBaseLineDots = iLineDots;
					else
						m_iAboveBaseLineDots = iCurrentCharHeight;
					
					m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					
					CRLF(iCurrentCharHeight);
					break;
				}
			}
			
			m_iHeightCursor += iHeightDots;
			// The bitmap fills its own lines, so the width cursor is cleared and the next output
			// starts at the left edge.
			m_iWidthCursor = 0;
		}
		
		/* <summary>  * Initialize the transaction print status.  * </summary>  */
		public virtual void  FlushRotateData()
		{
			m_iWidthCursor = 0;
			m_iWidthCharCursor = 0;
			m_iHeightCursor = 0;
			m_iPageModeWidth = 0;
			// This resets everything for a new transaction, including the statistics and the
			// barcode margins. Only the rotate mode and the settings stay as they were.
			m_objBufferData = null;
			m_objBufferData = new ByteArray();
			m_listRotateData.Clear();
			m_listRotateData = new System.Collections.ArrayList();
			m_objPrintStruct = null;
			m_iBarCodeLeftMarginDots = 0;
			m_iBarCodeRightMarginDots = 0;
			FlushSavedRotateData();
		}
		
		/* <summary>  * Initialize saved transaction print status.  * </summary>  */
		protected internal virtual void  FlushSavedRotateData()
		{
			// The snapshot is replaced by empty values, so an undo after this point restores an
			// empty page.
			m_ListCopyRotateData.Clear();
			m_ListCopyRotateData = null;
			m_ListCopyRotateData = new System.Collections.ArrayList();
			
			m_objCopyBufferData = null;
			m_objCopyBufferData = new ByteArray(0);
			
			m_objESCStrikeThrough.FlushSavedStrikeThroughData();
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
		
		/* <summary>  * Get the print setting.  * </summary>  * <returns> The latest print setting  * </returns>  */
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objCurrentPrinterSetting;
		}
		
		/* <summary>  * Increment the print command and print count.  * </summary>  * <param name="objPrintStruct">  * Print count  * </param>  */
		public virtual void  IncrementPrintData(StatisticsPrintStruct objPrintStruct)
		{
			if (objPrintStruct == null)
			{
				return ;
			}
			
			// The first merge takes a copy of the given counts. Later merges add them through the
			// Set methods.
			if (m_objPrintStruct == null)
			{
				m_objPrintStruct = (StatisticsPrintStruct) objPrintStruct.Clone();
				
				return ;
			}
			
			m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
			m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
			m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
			m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
			m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
			m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
		}
		
		
		
		
		
		
		/* <summary>  * Create character string data at the time of CR & LF.  * </summary>  * <param name="iLineFeedDots">  * Amount of the line feeds (number of dots)  * </param>  */
		protected internal virtual void  CRLF(int iLineFeedDots)
		{
			
			int iAddedBelowBaseLineDots = 0;
			
			// This reserves room for the underline below the base line when the line spacing
			// leaves too little of it. With spacing 24, height 22 and underline 3, the spacing
			// leaves 2, so 1 dot is added.
			if (m_iUnderLineDots != 0)
			{
				
				
				int iTempDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				
				if (iTempDots <= 0)
				{
					iAddedBelowBaseLineDots = m_iUnderLineDots;
				}
				else if (iTempDots < m_iUnderLineDots)
				{
					iAddedBelowBaseLineDots = m_iUnderLineDots - iTempDots;
				}
				else
				{
					iAddedBelowBaseLineDots = 0;
				}
			}
			
			RotateLineFeedInfo objRotateLine = new RotateLineFeedInfo();
			objRotateLine.SetLineFeedDots(iLineFeedDots);
			objRotateLine.SetMaxCharHeightDots(m_iMaxCharHeightDots);
			objRotateLine.SetAddedBelowBaseLineDots(iAddedBelowBaseLineDots);
			objRotateLine.SetWidthCursor(m_iWidthCursor);
			objRotateLine.SetAboveBaseLineDots(m_iAboveBaseLineDots);
			objRotateLine.SetInitialBaseLineDots(m_iInitialAboveBaseLineDots);
			
			// The page width is the widest line in the transaction, because the page area in
			// GetRotateData covers all lines.
			if (m_iWidthCursor > m_iPageModeWidth)
			{
				m_iPageModeWidth = m_iWidthCursor;
			}


			// The buffer and its marker are always added in pairs. GetRotateData relies on this
			// order to place each line.
			m_listRotateData.Add(m_objBufferData);
			m_listRotateData.Add(objRotateLine);
			
			m_objBufferData = new ByteArray();
			m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			
			m_iWidthCursor = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots = 0;
			// The next line starts with the current font's ascent and no feed, height or underline
			// yet.
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iFeedValue = 0;
		}
		
		/* <summary>  * Concrete processing of logo print.  * </summary>  * <param name="strData">  * Character string data  * </param>  * <returns> Character string data  * </returns>  */
		protected internal virtual string AppendLogo(string strData)
		{
			string strTopLogo = "\u001b|tL";
			string strBottomLogo = "\u001b|bL";
			
			StringBuilder strBuilder = new StringBuilder(strData);
			int iStartPosition = 0;
			
			while ((iStartPosition = strBuilder.ToString().IndexOf(strTopLogo)) != - 1)
			{
				strBuilder.Replace(strBuilder.ToString(iStartPosition, iStartPosition + strTopLogo.Length - iStartPosition), m_objCommandCreator.GetLogo(1), iStartPosition,
				iStartPosition + strTopLogo.Length - iStartPosition);
			}
			iStartPosition = 0;
			// Bottom logos are expanded after all top logos, so a top logo that holds a bottom tag
			// is expanded too.
			while ((iStartPosition = strBuilder.ToString().IndexOf(strBottomLogo)) != - 1)
			{
				strBuilder.Replace(strBuilder.ToString(iStartPosition, iStartPosition + strBottomLogo.Length - iStartPosition), m_objCommandCreator.GetLogo(2), iStartPosition,
				iStartPosition + strBottomLogo.Length - iStartPosition);
			}
			
			return strBuilder.ToString();
		}
		
		/* <summary>  * Insert Logo print into print string data.  * </summary>  * <param name="strSource">  * Copy source data  * </param>  * <param name="iOffset">  * Index position  * </param>  * <param name="iLogoType">  * Selected Logo type  * </param>  * <returns> result data  * </returns>  */
		protected internal virtual string InsertLogo(string strSource, int iOffset, int iLogoType)
		{
			string strResult = strSource;
			
			switch (iLogoType)
			{
				case 1: 
					
					
					strResult = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
					break;
				
				case 2: 
					
					
					strResult = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
					break;
			}
			
			return strResult;
		}
		
		/* <summary>  * Insert String value into start position of the original character string data.  * </summary>  * <param name="strSource">  * Copy source data  * </param>  * <param name="iOffset">  * Index position  * </param>  * <param name="strValue">  * The character string data to be inserted  * </param>  * <returns> Result character string data  * </returns>  */
		protected internal virtual string InsertString(string strSource, int iOffset, string strValue)
		{
			char[] chr = strSource.ToCharArray();
			char[] chr2 = strValue.ToCharArray();
			
			char[] chr3 = new char[chr.Length + chr2.Length];
			
			// The caller must keep iOffset within 0..strSource.Length, or Array.Copy throws. For
			// example, source "AB", value "xy" and offset 1 give "AxyB".
			Array.Copy(chr, 0, chr3, 0, iOffset);
			Array.Copy(chr2, 0, chr3, iOffset, chr2.Length);
			Array.Copy(chr, iOffset, chr3, iOffset + chr2.Length, chr.Length - iOffset);
			
			return new string(chr3);
		}
		
		/* <summary>  * Decide whether character of 2byte character or not.  * </summary>  * <param name="cInput">  * Character string  * </param>  * <returns> Decision result  * </returns>  */
		protected internal virtual bool IsTwoByteChar(System.Char cInput)
		{
			bool bReturn = false;
			int iCodePageIndex = ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet());
			
			switch (iCodePageIndex)
			{
				
				case 6: 
				case 7: 
				case 8: 
					try
					{
						
						char[] achUnicode = new char[1];
						achUnicode[0] = cInput;
						// For code page indexes 6 to 8, a character counts as wide only if it
						// encodes to exactly 2 bytes. Index 14 also accepts longer encodings. An
						// error in the encoder counts as single-byte.
						if (System.Text.Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex)).GetEncoder().GetByteCount(achUnicode, 0, achUnicode.Length, false) == 2)
						{
							bReturn = true;
						}
					}
					catch (System.Exception)
					{
					}
					
					break;
				
				
				case 14: 
					try
					{
						
						char[] achUnicode = new char[1];
						achUnicode[0] = cInput;
						if (System.Text.Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex)).GetEncoder().GetByteCount(achUnicode, 0, achUnicode.Length, false) >= 2)
						{
							bReturn = true;
						}
					}
					catch (System.Exception)
					{
					}
					
					break;
			}
			
			return bReturn;
		}
		
		/* <summary>  * Initialize status for character attribute.  * </summary>  */
		protected internal virtual void  ResetCharacterAttributes()
		{
			m_bBold = false;
			m_iUnderLineThickness = 0;
			m_bItalic = false;
			m_iColor = 1;
			m_bReverseVideo = false;
			m_aiFontSize[0] = 1;
			m_aiFontSize[1] = 1;
			m_iAlignment = - 1;
		}
			
		/* <summary>  * Execute the comparison processing of current print setting and setting, and set the setting.  * </summary>  * <param name="objPrinterSetting">  * Print setting  * </param>  */
		protected internal virtual void  SetPrintSetting(BasePrinterSetting objPrinterSetting)
		{
			
			long lDifference = 0;
			
			if (m_objCurrentPrinterSetting == null)
			{
				// The first setting is compared with the start setting. Properties marked as
				// independent are always sent again.
				lDifference = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);
				
				lDifference |= objPrinterSetting.GetIndependentProperties();
				

				m_objCurrentPrinterSetting = objPrinterSetting;
			}
			
			else
			{
				lDifference = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);
				
				// The ESC-sequence flag and the count of sent image bytes carry over to the new
				// setting object, so they cover the whole transaction.
				int iIncludeEscSequence = m_objCurrentPrinterSetting.GetIncludeEscSequence();
				
				int iTransmitImageSize = m_objCurrentPrinterSetting.GetTransmitImageSize();
				objPrinterSetting.IncrementTransmitImageSize(iTransmitImageSize);
				
				m_objCurrentPrinterSetting = objPrinterSetting;
				
				m_objCurrentPrinterSetting.SetIncludeEscSequence(iIncludeEscSequence);
				

			}
			
			// Only a real difference produces the setting command, added to the front of the
			// current buffer.
			if (lDifference != 0)
			{
				m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(lDifference, objPrinterSetting));
			}
		}
		
		/* <summary>  * Set emphasized print to receipt print on the slip station.  * </summary>  * <param name="iSlipEmphasis">  * emphasized print to receipt print mode  *   1 - Use  *   other - Not use emphasized print to receipt print mode (default)  * </param>  */
		public virtual void  SetSlipEmphasis(int iSlipEmphasis)
		{
			if (iSlipEmphasis == 1)
			{
				m_bSlipEmphasis = true;
			}
			else
			{
				m_bSlipEmphasis = false;
			}
		}
		
		/* <summary>  * Get emphasized print of receipt print on the slip station.  * </summary>  * <returns> Using emphasized print to receipt print mode or not  * </returns>  */
		protected internal virtual bool GetSlipEmphasis()
		{
			return m_bSlipEmphasis;
		}
		
		/* <summary>  * Based on the print start position, the parameter which shows the end position,  * and print character string, take out the substring,  * and set a command and return the new offset.  * </summary>  * <param name="strData">  * Printing character string  * </param>  * <param name="iOffset">  * Printing start position  * </param>  * <param name="iEnd">  * Printing end position  * </param>  * <returns> New offset  * </returns>  */
		protected internal virtual int AppendActualStringData(string strData, int iOffset, int iEnd)
		{
			if (iOffset != - 1)
			{
				try
				{
					// A failed substring is ignored on purpose by the catch below. The result is
					// always -1, which marks that no run of text is open.
					m_objBufferData.Append(strData.Substring(iOffset, (iEnd) - (iOffset)));
				}
				catch (System.Exception)
				{
				}
			}
			
			return - 1;
		}
		
		/* <summary>  * Save transaction print status.  * </summary>  */
		protected internal virtual void  SaveRotateData()
		{
			m_ListCopyRotateData.Clear();
			m_ListCopyRotateData = null;
			// This is a shallow clone. The list entries are shared, which is correct only because
			// committed buffers and markers are never changed after they are added.
			m_ListCopyRotateData = (System.Collections.ArrayList) m_listRotateData.Clone();
			
			m_objCopyBufferData = new ByteArray(m_objBufferData.GetBytes());
			m_objCopyBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			m_objESCStrikeThrough.SaveStrikeThroughData();
			m_iCopyFeedValue = m_iFeedValue;
			m_iCopyPageModeHeight = m_iPageModeMaxHeight;
			m_iCopyPageModeWidth = m_iPageModeWidth;
			m_iCopyWidthCursor = m_iWidthCursor;
			m_iCopyCursorPosition = m_iWidthCharCursor;
			m_iCopyHeightCursor = m_iHeightCursor;
			m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;
			m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;
			m_iCopyUnderLineDots = m_iUnderLineDots;
		}
		
		/* <summary>  * Undo data output into the memory at the last time.  * </summary>  */
		public virtual void  UndoRotateData()
		{
			m_listRotateData.Clear();
			m_listRotateData = null;
			m_listRotateData = (System.Collections.ArrayList) m_ListCopyRotateData.Clone();
			
			m_objBufferData = new ByteArray(m_objCopyBufferData.GetBytes());
			m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
			
			// An undo also drops every count collected since the last read of the statistics, not
			// just those from the failed call.
			m_objPrintStruct.ResetCountData();
			
			m_iFeedValue = m_iCopyFeedValue;
			m_iPageModeMaxHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth = m_iCopyPageModeWidth;
			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;
			
			FlushSavedRotateData();
		}
		
		
		
		/* <summary>  * Confirm the character string data inserted to the print data is ESC command or attribute or not.  * Convert it into printer command.  * </summary>  * <param name="strData">  * Character string data including embedded data  * </param>  * <param name="iOffset">  * Confirm embedded command from this position  * </param>  * <param name="aiNextOffset">  * Length of command   *   1 - There is no specified character which checks it from current position.  *   2 - One character of a specified command is found.  *   3 - Two character of a specified command is found.  * </param>  * <returns> Command byte array  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset)
		{
			
			int iNum0 = 0;
			// The logo type is cleared on every call, so only a tL or bL tag in this sequence
			// triggers a logo insertion in the caller.
			m_iLogoType = 0;
			
			if (strData == null)
			{
				return new byte[0];
			}
			
			if (aiNextOffset == null)
			{
				return new byte[0];
			}
			
			// An ESC and '|' at the end of the string leaves the offset at 0, so the caller
			// consumes only the ESC.
			if (iOffset > strData.Length - 1)
			{
				
				return new byte[0];
			}
			
			ByteArray objReturnData = new ByteArray();
			
			int iSuccessNumber = 0;
			bool bNumberFlag = false;
			
			int iRead = 1;
			bool bFatalFlag = true;
			bool bESC_Flag = false;
			bool bUseStationExclusively = false;
			
			
			// A leading '*' moves parsing past it. E, R and dL add it back to the count of
			// characters read, while the other commands do not.
			if (strData[iOffset].Equals('*'))
			{
				bUseStationExclusively = true;
				iOffset++;
				
				if (iOffset > strData.Length - 1)
				{
					return new byte[0];
				}
			}
			
			try
			{
				
				if (System.Char.IsDigit(strData[iOffset]))
				{
					
					int intNamOffset = iOffset;
					
					
					long lNumber = 0;
					try
					{
						while (System.Char.IsDigit(strData[intNamOffset]))
						{
							iNum0++;
							
							
							// Digits are read into a long. Past int.MaxValue the number stays at
							// the last value that fit and marks the sequence as not fatal, so only
							// the first group of commands applies. The loop stops near
							// long.MaxValue / 10 to avoid overflow.
							lNumber = lNumber * 10 + (int) System.Char.GetNumericValue(strData[intNamOffset]);
							
							if (lNumber > 2147483647)
							{
								
								bFatalFlag = false;
								
								if (lNumber >= 922337203685477580)
								{
									
									break;
								}
								
								intNamOffset++;
								continue;
							}
							
							iSuccessNumber = (int) lNumber;
							
							intNamOffset++;
						}
					}
					catch (System.Exception)
					{
						
						// A string that ends inside the number leaves IsDigit out of range. The
						// sequence then becomes a single-character skip.
						aiNextOffset[0] = 1;
						
						return objReturnData.GetBytes();
					}
					
					
					
					iRead += intNamOffset - iOffset;
					
					iOffset = intNamOffset;
					
					bNumberFlag = true;
				}
				else if (strData.Substring(iOffset).StartsWith("tL"))
				{
					iRead += 2;
					bFatalFlag = false;
					m_iLogoType = 1;
				}
				else if (strData.Substring(iOffset).StartsWith("bL"))
				{
					iRead += 2;
					bFatalFlag = false;
					m_iLogoType = 2;
				}
				else if (strData.Substring(iOffset).StartsWith("sL"))
				{
					iRead += 2;
					bFatalFlag = false;
				}
				else if (strData.Substring(iOffset).StartsWith("bC"))
				{
					iRead += 2;
					
					objReturnData.Append(CreateBoldCommand(true, bESC_Flag));
					bFatalFlag = false;
					
					// The attribute without the throw flag is saved, so GetAttributeCommand can
					// send the same state again around strikethrough.
					m_abyAttributeBold = CreateBoldCommand(true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("iC"))
				{
					iRead += 2;
					
					objReturnData.Append(CreateItalicCommand(true, bESC_Flag));
					bFatalFlag = false;
					
					m_abyAttributeItalic = CreateItalicCommand(true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("rvC"))
				{
					iRead += 3;
					
					objReturnData.Append(CreateReverseVideoCommand(true, bESC_Flag));
					bFatalFlag = false;
					
					m_abyAttributeReverse = CreateReverseVideoCommand(true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("tbC"))
				{
					iRead += 3;
					
					objReturnData.Append(CreateSubScriptCommand(true, bESC_Flag));
					bFatalFlag = false;
				}
				else if (strData.Substring(iOffset).StartsWith("tpC"))
				{
					iRead += 3;
					
					objReturnData.Append(CreateSuperScriptCommand(true, bESC_Flag));
					bFatalFlag = false;
				}
				else if (strData.Substring(iOffset).StartsWith("cA"))
				{
					iRead += 2;
					bFatalFlag = false;
					
					m_abyAttributeAlignment = CreateAlignmentCommand(- 2, false);
				}
				else if (strData.Substring(iOffset).StartsWith("rA"))
				{
					iRead += 2;
					bFatalFlag = false;
					
					m_abyAttributeAlignment = CreateAlignmentCommand(- 3, false);
				}
				else if (strData.Substring(iOffset).StartsWith("N"))
				{
					iRead += 1;
					
					// Normal ("N") resets every attribute, the strikethrough mode and all saved
					// attribute bytes, so later strikethrough uses default attributes.
					objReturnData.Append(CreateNormalCommand());
					
					ResetCharacterAttributes();
					bFatalFlag = false;
					
					m_objESCStrikeThrough.SetStrikeThroughMode(false);
					m_objESCStrikeThrough.SetHeightDouble(false);
					
					m_abyAttributeBold = null;
					m_abyAttributeItalic = null;
					m_abyAttributeReverse = null;
					m_abyAttributeFontSize = null;
					m_abyAttributeAlignment = null;
					m_abyAttributeUnderline = null;
					m_abyAttributeCustomColor = null;
					m_abyAttributeRGBColor = null;
					m_abyAttributeShading = null;
				}
				else if (strData.Substring(iOffset).StartsWith("lA"))
				{
					iRead += 2;
					bFatalFlag = false;
					
					m_abyAttributeAlignment = CreateAlignmentCommand(- 1, false);
				}
				
				else if (strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
				{
					iRead += ESC_BOLD_CANCEL.Length;
					
					objReturnData.Append(CreateBoldCommand(false, bESC_Flag));
					bFatalFlag = false;
					
					m_abyAttributeBold = CreateBoldCommand(false, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
				{
					iRead += ESC_ITALIC_CANCEL.Length;
					
					objReturnData.Append(CreateItalicCommand(false, bESC_Flag));
					bFatalFlag = false;
					
					m_abyAttributeItalic = CreateItalicCommand(false, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
				{
					iRead += ESC_REVERSE_VIDEO_CANCEL.Length;
					
					objReturnData.Append(CreateReverseVideoCommand(false, bESC_Flag));
					bFatalFlag = false;
					
					m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
				{
					iRead += ESC_SUBSCRIPT_CANCEL.Length;
					
					objReturnData.Append(CreateSubScriptCommand(false, bESC_Flag));
					bFatalFlag = false;
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
				{
					iRead += ESC_SUPERSCRIPT_CANCEL.Length;
					
					objReturnData.Append(CreateSuperScriptCommand(false, bESC_Flag));
					bFatalFlag = false;
				}
				
				// The commands below are tried only when no earlier command matched and the number
				// did not overflow.
				if (bFatalFlag)
				{
					// P, fP, rP, sP and rF are consumed and produce no output in rotated mode.
					if (strData.Substring(iOffset).StartsWith("P"))
					{
						
						iRead += 1;
					}
					else if (strData.Substring(iOffset).StartsWith("fP"))
					{
						
						iRead += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("rP"))
					{
						
						iRead += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("sP"))
					{
						
						iRead += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("B"))
					{
						
						iRead += 1;
						
						// A bitmap is added to the page through AppendBitmapData, not through the
						// returned bytes, so its result is not used here.
						CreateBitmapCommand(iSuccessNumber, bESC_Flag);
					}
					else if (strData.Substring(iOffset).StartsWith("lF"))
					{
						
						iRead += 2;
						
						objReturnData.Append(CreateFeedLinesCommand(bNumberFlag, iSuccessNumber, bESC_Flag));
						m_objPrintStruct.SetLineFeedCount(iSuccessNumber);
					}
					else if (strData.Substring(iOffset).StartsWith("uF"))
					{
						
						iRead += 2;
						
						objReturnData.Append(CreateFeedUnitsCommand(bNumberFlag, iSuccessNumber, bESC_Flag));
					}
					else if (strData.Substring(iOffset).StartsWith("rF"))
					{
						
						iRead += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("E"))
					{
						
						if (bUseStationExclusively == true)
						{
							iRead += 1;
						}
						
						// The pass-through command sends the next N characters without change,
						// with 1 by default and at most 999. N is trimmed to what is left in the
						// string. For example, with 5 characters left after the E, N = 8 becomes 5
						// - 1.
						if ( ! bNumberFlag)
						{
							iSuccessNumber = 1;
						}
						else
						{
							if (iSuccessNumber > 999)
							{
								
								
								iSuccessNumber = 999;
							}
						}
						
						if (strData.Length <= iOffset + iSuccessNumber)
						{
							iSuccessNumber = strData.Length - 1 - iOffset;
						}
						
						iRead += iSuccessNumber + 1;
						
						
						if (iSuccessNumber > 0)
						{
							int iEscStart = iOffset + 1;
							
							
							byte[] arrTempData = null;
							
							int iCodePageSet = m_objPrinterCommonProperties.GetCharacterSet();
							
							char[] achUnicode = strData.ToCharArray(iEscStart, iSuccessNumber);
							
							try
							{
								
								// The characters are encoded with the printer's code page. If that
								// fails, the system default encoding is used in its place.
								System.Text.Encoder encoder = System.Text.Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iCodePageSet))).GetEncoder();
								arrTempData = new byte[encoder.GetByteCount(achUnicode, 0, achUnicode.Length, false)];
								encoder.GetBytes(achUnicode, 0, achUnicode.Length, arrTempData, 0, false);
								
							}
							catch (System.Exception)
							{
								
								
								System.Text.Encoder encoder = System.Text.Encoding.Default.GetEncoder();
								arrTempData = new byte[encoder.GetByteCount(achUnicode, 0, achUnicode.Length, false)];
								encoder.GetBytes(achUnicode, 0, achUnicode.Length, arrTempData, 0, false);
								
							}
							
							objReturnData.Append(arrTempData);
							
							
							
							m_bESCCommandIncluded = true;
						}
					}
					else if (strData.Substring(iOffset).StartsWith("fT"))
					{
						
						if ( ! bNumberFlag)
						{
							iSuccessNumber = 0;
						}
						
						iRead += 2;
						
						byte[] abyCommand = CreateFontTypefaceCommand(iSuccessNumber, bESC_Flag);
						
						
						objReturnData.Append(abyCommand);
						
					}
					else if (strData.Substring(iOffset).StartsWith("uC"))
					{
						
						iRead += 2;
						
						objReturnData.Append(CreateUnderlineCommand(bNumberFlag, iSuccessNumber, bESC_Flag));
						
						m_abyAttributeUnderline = CreateUnderlineCommand(bNumberFlag, iSuccessNumber, false);
					}
					else if (strData.Substring(iOffset).StartsWith("!uC"))
					{
						
						iRead += 3;
						
						objReturnData.Append(CreateUnderlineCommand(true, 0, bESC_Flag));
						
						m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
					}
					else if (strData.Substring(iOffset).StartsWith("rC"))
					{
						
						iRead += 2;
						
						objReturnData.Append(CreateColorCommand(bNumberFlag, iSuccessNumber, bESC_Flag));
						
						m_abyAttributeCustomColor = CreateColorCommand(bNumberFlag, iSuccessNumber, false);
					}
					else if (strData.Substring(iOffset).StartsWith("sC"))
					{
						
						iRead += 2;
						
						objReturnData.Append(CreateShadingCommand(bNumberFlag, iSuccessNumber, bESC_Flag));
						
						m_abyAttributeShading = CreateShadingCommand(bNumberFlag, iSuccessNumber, false);
					}
					else
					{
						// C selects the character size: 1 normal, 2 double width, 3 double height,
						// 4 both. Any other number makes the whole sequence a single-character
						// skip.
						if (strData.Substring(iOffset).StartsWith("C"))
						{
							
							iRead += 1;
							
							
							int iWidthTmp = 1;
							int iHightTmp = 1;
							
							switch (iSuccessNumber)
							{
								
								
								case 2: 
									iWidthTmp = 2;
									goto case 1;
								
								
								case 3: 
									iHightTmp = 2;
									goto case 1;
								
								case 4: 
									iWidthTmp = 2;
									iHightTmp = 2;
									goto case 1;
								
								default: 
									aiNextOffset[0] = 1;
									
									return objReturnData.GetBytes();
								
								
								case 1: 
									
									byte[] arrTemp = new byte[0];
									
									
									arrTemp = CreateFontSizeCommand(iHightTmp, iWidthTmp, bESC_Flag);
									
									objReturnData.Append(arrTemp);
									
									bool bDouble = false;
									if (iHightTmp == 2)
									{
										bDouble = true;
									}
									m_objESCStrikeThrough.SetHeightDouble(bDouble);
									
									m_abyAttributeFontSize = arrTemp;
									break;
								
							}
						}
						else if (strData.Substring(iOffset).StartsWith("hC"))
						{
							
							iRead += 2;
							
							if ( ! bNumberFlag)
							{
								
								
								iSuccessNumber = 1;
							}
							
							// Horizontal size changes only the width and keeps the current height,
							// with 1 by default.
							objReturnData.Append(CreateFontSizeCommand(m_aiFontSize[1], iSuccessNumber, bESC_Flag));
							
							m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iSuccessNumber, false);
						}
						else if (strData.Substring(iOffset).StartsWith("vC"))
						{
							
							iRead += 2;
							
							if ( ! bNumberFlag)
							{
								
								
								iSuccessNumber = 1;
							}
							
							objReturnData.Append(CreateFontSizeCommand(iSuccessNumber, m_aiFontSize[0], bESC_Flag));
							
							bool bDouble = false;
							
							if (iSuccessNumber > 1)
							{
								bDouble = true;
							}
							
							m_objESCStrikeThrough.SetHeightDouble(bDouble);
							
							m_abyAttributeFontSize = CreateFontSizeCommand(iSuccessNumber, m_aiFontSize[0], false);
						}
						else if (strData.Substring(iOffset).StartsWith("fC"))
						{
							
							iRead += 2;
							
							objReturnData.Append(CreateRGBColorCommand(bNumberFlag, iSuccessNumber, bESC_Flag));
							
							m_abyAttributeRGBColor = CreateRGBColorCommand(bNumberFlag, iSuccessNumber, false);
						}
						else if (strData.Substring(iOffset).StartsWith("R"))
						{
							if (bUseStationExclusively == true)
							{
								iRead += 1;
							}
							iRead += 1;
							
							
							// A barcode length over nine digits drops the whole sequence to a
							// single-character skip.
							if (iSuccessNumber > 999999999 || iNum0 > 9)
							{
								
								iRead = 1;
								
								
							}
							
							else
							{
								
								
								string strTemp = strData.Substring(iOffset + 1);
								// A length of zero consumes only the tag. A length that is too
								// long is cut to the rest of the string, unless the throw flag is
								// set.
								if (strTemp.Equals("") || iSuccessNumber == 0 || strTemp.Length < iSuccessNumber)
								{
									
									
									if (bESC_Flag)
									{
										
										throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
									}
									
									if (iSuccessNumber == 0)
									{
										aiNextOffset[0] = iRead;
										return new byte[0];
									}
									iSuccessNumber = strTemp.Length;
								}
								if (strTemp.Length > iSuccessNumber)
								{
									strTemp = strTemp.Substring(0, iSuccessNumber);
								}
								
								// The barcode is added to the page through AppendBarcodeData
								// inside CreateBarCodeCommand. The returned bytes are empty when
								// that succeeds.
								byte[] abyTemp = CreateBarCodeCommand(iSuccessNumber, strTemp, bESC_Flag);
								
								objReturnData.Append(abyTemp);
								
								
								iRead += iSuccessNumber;
							}
						}
						else if (strData.Substring(iOffset).StartsWith("dL"))
						{
							
							if (bUseStationExclusively == true)
							{
								iRead += 1;
							}
							iRead += 2;
							
							
							// A ruled line needs an explicit length, capped at 65535. Without a
							// number, the sequence is a single-character skip.
							if (bNumberFlag)
							{
								if (iSuccessNumber > 65535)
								{
									
									
									iSuccessNumber = 65535;
								}
								
								string strTemp = strData.Substring(iOffset + 1);
								if (strTemp.Equals("") || iSuccessNumber == 0 || strTemp.Length < iSuccessNumber)
								{
									
									
									if (bESC_Flag)
									{
										
										throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
									}
									if (iSuccessNumber == 0)
									{
										aiNextOffset[0] = iRead;
										return new byte[0];
									}
									
									iSuccessNumber = strTemp.Length;
								}
								if (strTemp.Length > iSuccessNumber)
								{
									strTemp = strTemp.Substring(0, iSuccessNumber);
								}
								
								objReturnData.Append(CreateRuledLineCommand(iSuccessNumber, strTemp, bESC_Flag));
								
								if (bUseStationExclusively == true)
								{
									iRead += 1;
								}
								
								
								iRead += iSuccessNumber;
							}
							else
							{
								
								
								iRead = 1;
							}
						}
						else if (strData.Substring(iOffset).StartsWith("stC"))
						{
							
							
							iRead += 3;
							
							if ( ! bNumberFlag)
							{
								
								
								iSuccessNumber = 1;
							}
							
							SetStrikeThrough(iSuccessNumber, true, false);
						}
						else if (strData.Substring(iOffset).StartsWith("!stC"))
						{
							
							
							
							iRead += 4;
							
							SetStrikeThrough(0, false, false);
						}
					}
				}
				else if (strData.Substring(iOffset).StartsWith("R"))
				{
					// An R after an overflowing number consumes only the ESC, so the remaining
					// characters print as text.
					iRead = 1;
				}
			}
			catch (PrinterCommandException pe)
			{
				throw pe;
			}
			
			
			
			
			
			aiNextOffset[0] = iRead;
			return objReturnData.GetBytes();
		}
		
		/* <summary>  * Create bold print command.  * </summary>  * <param name="bBold">  * Bold print or not  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Bold print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (!m_objPrinterCommonProperties.GetCapStnBold(iStation))
			{
				
				return new byte[0];
			}
			
			int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
			
			// OCR-B typeface refuses bold on, but bold off is still sent.
			if ((m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B")) && bBold == true)
			{
				return new byte[0];
			}
			
			m_bBold = bBold;
			
			

			return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation);
		}
		
		/* <summary>  * Create italic print command.  * </summary>  * <param name="bItalic">  * Italic print or not  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Italic print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (!m_objPrinterCommonProperties.GetCapStnItalic(iStation))
			{
				
				return new byte[0];
			}
			
			// The italic flag is recorded, but rotated mode never sends an italic command.
			m_bItalic = bItalic;
			
			

			return new byte[0];
		}
		
		/* <summary>  * Create reverse video print command.  * </summary>  * <param name="bReverseVideo">  * Reverse video print or not  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Reverse video print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (!m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation))
			{
				
				return new byte[0];
			}
			
			if ((m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B")) && bReverseVideo == true)
			{
				return new byte[0];
			}
			
			m_bReverseVideo = bReverseVideo;
			
			return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
		}
		
		/* <summary>  * Create Sub script print command  * </summary>  * <param name="bSubScript">  * Sub script print or not  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Sub script print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{

			return new byte[0];
		}
		
		/* <summary>  * Create Super script print command.  * </summary>  * <param name="bSuperScript">  * Super script print or not  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Super script print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{

			return new byte[0];
		}
		
		/* <summary>  * Create align command.  * </summary>  * <param name="iAlignment">  * Align command type  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Align command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{

			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (!m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
			{
				
				return new byte[0];
			}
			
			ByteArray objCommand = new ByteArray();
			
			bool bLineSpacingMin = m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0;
			
			// Centre or right alignment in the middle of a line first sends a CR, but only on
			// devices whose minimum line spacing is zero.
			if (((iAlignment == - 2 || iAlignment == - 3) && m_iWidthCharCursor != 0) & bLineSpacingMin)
			{
				
				objCommand.Append("\r");
			}
			
			objCommand.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));
			m_iAlignment = iAlignment;
			return objCommand.GetBytes();
		}
		
		/* <summary>  * Initialize status for character attribute.  * </summary>  */
		protected internal virtual byte[] CreateNormalCommand()
		{
			ByteArray objCommand = new ByteArray();
			
			try
			{
				
				int iStation = m_objCurrentPrinterSetting.GetStation();
				
				bool bThrowException = false;
				
				bool bLineSpacingMin = m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0;
				
				// Before alignment goes back to the left, a pending line is ended with CR when the
				// device allows zero spacing.
				if (m_iAlignment != - 1 && m_iWidthCharCursor != 0 && bLineSpacingMin)
				{
					objCommand.Append("\r");
					m_iWidthCharCursor = 0;
					m_bESC_LineFeed = true;
				}
				
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				
				// The default font is sent again only when no typeface is selected. Each attribute
				// that differs from normal is then turned off, and errors are ignored.
				if (m_objCurrentPrinterSetting.GetFontTypeface() == 0)
				{
					int iCodeSet = m_objCurrentPrinterSetting.GetCharacterSet();
					objCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iCodeSet, iStation));
				}
				
				if (m_bBold)
				{
					objCommand.Append(CreateBoldCommand(false, bThrowException));
				}
				if (m_iUnderLineThickness != 0)
				{
					objCommand.Append(CreateUnderlineCommand(true, 0, bThrowException));
				}
				if ((m_aiFontSize[0] != 1) || (m_aiFontSize[1] != 1))
				{
					objCommand.Append(CreateFontSizeCommand(1, 1, bThrowException));
				}
				if (m_bItalic)
				{
					objCommand.Append(CreateItalicCommand(false, bThrowException));
				}
				
				objCommand.Append(CreateRGBColorCommand(true, 0, bThrowException));
				if (m_iColor != 1)
				{
					objCommand.Append(CreateColorCommand(true, 1, bThrowException));
				}
				if (m_bReverseVideo)
				{
					objCommand.Append(CreateReverseVideoCommand(false, bThrowException));
				}
				
				objCommand.Append(CreateAlignmentCommand(- 1, bThrowException));
				objCommand.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
			}
			catch (PrinterCommandException)
			{
			}
			
			return objCommand.GetBytes();
		}
		
		/* <summary>  * Parse the barcode attribute.  * </summary>  * <param name="strData">  * Character string data  * </param>  * <param name="strParseStart">  * Start position of parse  * </param>  * <param name="strParseEnd">  * End position of parse  * </param>  * <param name="iOffset">  * Parse offset  * </param>  * <returns> Parse result  * </returns>  */
		protected internal virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
		{
			
			if (iOffset < 0)
			{
				return - 1;
			}
			
			// The marker must be found exactly at iOffset. On success, iOffset moves to the end
			// marker, so the next call starts there.
			if (strData.IndexOf(strParseStart, iOffset) != iOffset)
			{
				iOffset = - 1;
				return - 1;
			}
			
			int iParseStart = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
			
			int iParseEnd = strData.IndexOf(strParseEnd, iOffset);
			
			if (iParseStart < 0 || iParseEnd < iParseStart)
			{
				iOffset = - 1;
				return - 1;
			}
			
			string strTemp = strData.Substring(iParseStart + 1, (iParseEnd) - (iParseStart + 1));
			
			try
			{
				int iNumberValue = System.Int32.Parse(strTemp);
				iOffset = iParseEnd;
				return iNumberValue;
			}
			catch
			{
				iOffset = - 1;
				return - 1;
			}
		}
		
		/* <summary>  * Create barcode print command.  * </summary>  * <param name="iNumber">  * Barcode type number  * </param>  * <param name="strAttribute">  * Barcode attribute  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Barcode print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation))
			{
				
				if (bThrowException)
				{
					
					throw new PrinterCommandException(111, "Barcode print is not supported.");
				}
				
				
				return new byte[0];
			}
			
			int iOffset = 0;
			
			
			// Barcode attributes must have the form s<n>h<n>w<n>a<n>t<n>d<data>e, in this order.
			// The data lies between d and the final e.
			if (!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e"))
			{
				
				if (bThrowException)
				{
					
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}

			
			
			int iSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iOffset);
			
			
			int iHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iOffset);
			
			
			int iWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iOffset);
			
			
			int iAlignment = ParseBarCodeAttribute(strAttribute, "a", "t", ref iOffset);
			
			
			int iHriPosition = ParseBarCodeAttribute(strAttribute, "t", "d", ref iOffset);
			
			
			int iCurrentOffset = iOffset;
			int iDataLast = strAttribute.Length - 1;
			
			// Alignment and HRI position are not checked here. A value of -1 is passed on for the
			// barcode creator to handle.
			if (iSymbology < 0 || iHeight <= 0 || iWidth <= 0 || iCurrentOffset < 0 || iDataLast < 0 || iCurrentOffset > iDataLast)
			{
				if (bThrowException)
				{
					
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				
				
				return new byte[0];
			}
			
			
			string strData = strAttribute.Substring(iCurrentOffset + 1, (iDataLast) - (iCurrentOffset + 1));
			
			int iRotationMode = m_objCurrentPrinterSetting.GetRotationMode();
			
			BarCodeCommandStruct objResultData = null;
			
			try
			{
				
				m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
				
				BaseBarCodeCommandCreator objBarcodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iHeight, iWidth, iAlignment, iHriPosition, iRotationMode);
				
				byte[] abyData = m_objCommonPrinterService.ConvertBarCodeData(strData, iSymbology);
				
				objResultData = objBarcodeCreator.CreateBarCodeCommand(iSymbology, abyData, false);
				
				AppendBarcodeData(objResultData, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
				
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				
				if (bThrowException)
				{
					
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				
				return new byte[0];
			}
			catch (PrintBarCodeException)
			{
				
				if (bThrowException)
				{
					
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				return new byte[0];
			}
			catch (System.Exception)
			{
				
				if (bThrowException)
				{
					throw new PrinterCommandException(- 1, "CommonRotatePrint.CreateBarCodeCommand.getCommand");
				}
				return new byte[0];
			}
			return new byte[0];
		}
		
		/* <summary>  * Create Bitmap print command.  * </summary>  * <param name="iNumber">  * Number of Bitmap  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Bitmap print command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			if (!m_objPrinterCommonProperties.GetCapStnBitmap(iStation))
			{
				
				return new byte[0];
			}
			
			// Only bitmap numbers 1 to 20 are accepted, and station 4 is never used for bitmaps.
			if (iNumber < 1 || iNumber > 20)
			{
				
				return new byte[0];
			}
			
			int iDirection = GetModeDirection();
			
			if (iDirection != 258 && iDirection != 257)
			{
				
				return new byte[0];
			}
			
			if (iStation == 4)
			{
				
				return new byte[0];
			}
			
			ByteArray objReturnData = new ByteArray();
			
			if (m_iWidthCharCursor != 0)
			{
				objReturnData.Append("\n");
			}
			
			objReturnData.Append(CreateAlignmentCommand(- 1, bThrowException));
			
			try
			{
				
				SidewayPrintImageStruct objSideway = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, iDirection);
				
				AppendBitmapData(objSideway, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
				
				m_objPrintStruct.SetCharPrintedCount(objSideway.GetDotHeight(), objSideway.GetDotHeight(), objSideway.GetDotWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), m_objCurrentPrinterSetting.GetLineSpacing());
				
			}
			catch (PrinterCommandException pce)
			{
				
				throw pce;
			}
			catch (System.Exception)
			{
				
				
				
			}
			
			
			
			return new byte[0];
		}
		
		/* <summary>  * Create line feed by amount of lines command.  * </summary>  * <param name="bNumFlag">  * Number change flag  * </param>  * <param name="iNumber">  * Amount of the line feeds  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Line feed by amount of lines command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			
			ByteArray objReturnData = new ByteArray();
			if ( ! bNumFlag)
			{
				iNumber = 1;
			}
			
			// Counts above 10000 are cut to 9999, while 10000 itself is kept. The feed is checked
			// against the page before the cursor moves.
			if (iNumber > 10000)
			{
				iNumber = 9999;
			}
			
			int iAddFeedDots = iNumber * m_objCurrentPrinterSetting.GetLineSpacing();
			
			if (m_iHeightCursor + iAddFeedDots > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
			}
			
			m_iHeightCursor += iAddFeedDots;

			objReturnData.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));
			m_bESC_LineFeed = true;
			
			m_iWidthCharCursor = 0;
			
			return objReturnData.GetBytes();
		}
		
		/* <summary>  * Create line feed by amount of units command.  * </summary>  * <param name="bNumFlag">  * Number change flag  * </param>  * <param name="iNumber">  * Amount of the line feeds  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Line feed by amount of lines command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			ByteArray objReturnData = new ByteArray();
			
			if ( ! bNumFlag)
			{
				iNumber = 1;
			}
			else
			{
				if (iNumber > 9999)
				{
					
					
					iNumber = 9999;
				}
			}
			
			// The feed is converted from map-mode units to dots using the station's vertical
			// resolution, so the page check uses dots.
			int iAddFeedDots = UnitConversion.ConvertMapToDot(iNumber, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));
			
			if (m_iHeightCursor + iAddFeedDots > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
			}
			
			m_iHeightCursor += iAddFeedDots;

			objReturnData.Append(m_objCommandCreator.GetCommandUnitFeed(iAddFeedDots));
			m_bESC_LineFeed = true;
			
			m_iWidthCharCursor = 0;
			return objReturnData.GetBytes();
		}
		
		/* <summary>  * Create font typeface change command.  * </summary>  * <param name="iNumber">  * Typeface type  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Font typeface change command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			string[] strFontTypeface = m_objPrinterCommonProperties.GetFontTypefaceList();
			
			if (strFontTypeface == null || strFontTypeface.Length == 0)
			{
				
				return new byte[0];
			}
			
			// Typeface numbers start at 1 and 0 means the default. The upper bound includes the
			// list length, so the largest valid number is Length.
			if (iNumber < 0 || iNumber > strFontTypeface.Length)
			{
				
				return new byte[0];
			}
			
			ByteArray objReturnData = new ByteArray();
			
			// Commands are made only when switching to or from OCR-B. Other typeface changes just
			// record the name and return nothing.
			if (m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") || (iNumber >= 1 && strFontTypeface[iNumber - 1].Equals("OCR-B")))
			{
				
				int iQuality = 0;
				
				if (m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
				{
					iQuality = 1;
				}
				
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				
				// When leaving OCR-B for the default, the font, quality and each attribute are
				// sent again, because OCR-B had blocked them.
				if (iNumber == 0)
				{
					int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
					int iCodeSet = m_objCurrentPrinterSetting.GetCharacterSet();
						objReturnData.Append(m_objCommandCreator.GetCommandFont(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iCodeSet, iStation));
						
						objReturnData.Append(m_objCommandCreator.GetCommandQuality(iQuality, iStation));
						objReturnData.Append(CreateBoldCommand(m_bBold, bThrowException));
						objReturnData.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, bThrowException));
						objReturnData.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], bThrowException));
					objReturnData.Append(CreateReverseVideoCommand(m_bReverseVideo, bThrowException));

				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontTypeface[iNumber - 1]);
						objReturnData.Append(m_objCommandCreator.GetCommandFontType(1, iStation));
						
						objReturnData.Append(m_objCommandCreator.GetCommandQuality(1, iStation));
				}
				
				
			}
			else
			{
				
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				
				if (iNumber >= 1)
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontTypeface[iNumber - 1]);
				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
				}
				
				return new byte[0];
			}
			
			return objReturnData.GetBytes();
		}
		
		/* <summary>  * Create under line command  * </summary>  * <param name="bNumFlag">  * Number change flag  *   true  - Use the given under line thickness.  *   false - Use thickness 1.  * </param>  * <param name="iNumber">  * Under line thickness  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Under line command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			int iStnUnderlineMax = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);
			
			if ( ! (iStnUnderlineMax > 0))
			{
				
				return new byte[0];
			}
			
			if ( ! bNumFlag)
			{
				iNumber = 1;
			}
			
			// Thickness is limited to the station's maximum. Zero turns underline off, and OCR-B
			// allows only zero.
			if (iNumber > iStnUnderlineMax)
			{
				iNumber = iStnUnderlineMax;
			}
			
			if ((m_objCurrentPrinterSetting.GetFontTypeface() != 0) && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && iNumber != 0)
			{
				return new byte[0];
			}
			
			int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
			
			ByteArray objCommand = new ByteArray();
			
			objCommand.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iStation));
			
			m_iUnderLineThickness = iNumber;
			
			return objCommand.GetBytes();
		}
		
		/* <summary>  * Create font color command.  * </summary>  * <param name="bNumFlag">  * Number change flag  * </param>  * <param name="iNumber">  * Font color  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Font color command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			
			// Without a number, color 2 is chosen. OCR-B allows only color 1.
			if ( ! bNumFlag)
			{
				iNumber = 2;
			}
			
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if ((m_objCurrentPrinterSetting.GetFontTypeface() != 0) && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && iNumber != 1)
			{
				
				return new byte[0];
			}
			
			ByteArray objCommand = new ByteArray();
			
			objCommand.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
			
			m_iColor = iNumber;
			
			return objCommand.GetBytes();
		}
		
		/* <summary>  * Create shading command.  * </summary>  * <param name="bNumFlag">  * Number change flag  * </param>  * <param name="iNumber">  * Shading type  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Shading command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			m_objDeviceCapabilityStruct.GetCapShading(iStation);
			
			return new byte[0];
		}
		
		/* <summary>  * Create Font size command.  * </summary>  * <param name="iWidth">  * Font Horizontal size  * </param>  * <param name="iHeight">  * Font Vertical size  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> Font size command  * </returns>  * <exception cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException">  * jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.PrinterCommandException  * </exception>  */
		protected internal virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			// A height or width of zero is raised to 1, and one too large is cut to the maximum.
			// Any other value out of range, such as a negative one, returns nothing and leaves the
			// size unchanged.
			if ((iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation)) || (iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation)))
			{
				if (iHeight == 0)
				{
					
					
					iHeight = 1;
				}
				
				
				else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
				{
					
					
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
				}
				else if (iHeight < 0)
				{
					return new byte[0];
				}
				
				if (iWidth == 0)
				{
					
					
					iWidth = 1;
				}
				
				
				else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
				{
					
					
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
				}
				else if (iWidth < 0)
				{
					return new byte[0];
				}
			}
			
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if (iHeight != 1 || iWidth != 1)
				{
					
					
					return new byte[0];
				}
			}
			
			ByteArray objReturnData = new ByteArray();
			
			// The stored size is updated only after a command is made, so the text layout follows
			// only sizes that were sent.
			objReturnData.Append(m_objCommandCreator.GetCommandFontSize(m_objCurrentPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));
			m_aiFontSize[0] = iWidth;
			m_aiFontSize[1] = iHeight;
			
			return objReturnData.GetBytes();
		}
		
		
		
		/* <summary>  * Create RGB color command.  * </summary>  * <param name="bNumFlag">  * Number change flag  * </param>  * <param name="iNumber">  * Font color  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> RGB color command (always empty)  * </returns>  */
		protected internal virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			
			return new byte[0];
		}
		
		/* <summary>  * If OPOS special sequence is used into character string to be printed, detect it.  * </summary>  * <returns> ESC Sequence emposition or not  * </returns>  */
		public virtual bool GetESCCommandIncluded()
		{
			return m_bESCCommandIncluded;
		}
		
		
		/* <summary>  * Returns whether the font for rotate print at the slip station is set.  *   false - Not set slip rotate print font (Default)  *   true  - Set font for slip rotate print  * </summary>  * <returns> Rotate print possible at slip station  * </returns>  */
		public bool GetSlipRotateFont()
		{
			return m_bSlipRotateFont;
		}
		
		/* <summary>  * Get the type of font when performing rotation print  *   at the slip station.  * </summary>  * <returns> Font type of rotate printing at the slip station  * </returns>  */
		public int GetSlipRotateFontType()
		{
			return m_iSlipRotateFontType;
		}
		
		/* <summary>  * Sets whether rotate print at the slip station uses the rotated font.  *   false - Not print with rotated font  *   true  - Use rotate print with rotated font  * </summary>  * <param name="bSet">  * Set rotate print possible at slip station  * (rotate print with rotated font or not)  * </param>  */
		public void  SetSlipRotateFont(bool bSet)
		{
			m_bSlipRotateFont = bSet;
		}
		
		/* <summary>  * Sets the font type for rotate print at the slip station. Other values are ignored.  *   0 - Font A (default)  *   1 - Font B  * </summary>  * <param name="iFontType">  * Set font type for rotate print at the slip station  * </param>  */
		public void  SetSlipRotateFontType(int iFontType)
		{
			if (iFontType == 0 || iFontType == 1)
			{
				m_iSlipRotateFontType = iFontType;
			}
		}
		
		/* <summary>  * Create ruled line command.  * Ruled lines are not printed in rotate print; an empty command is returned.  * When the station does not support ruled lines and bThrowException is true, an exception is thrown.  * </summary>  * <param name="iNumber">  * Length of the ruled line attribute  * </param>  * <param name="strAttribute">  * Ruled line attribute  * </param>  * <param name="bThrowException">  * The decision flag whether Exception is generated or not.  * </param>  * <returns> command byte array  * </returns>  */
		protected internal virtual byte[] CreateRuledLineCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			
			int iStation = m_objCurrentPrinterSetting.GetStation();
			
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			if (m_objPrinterCommonProperties.GetCapStnRuledLine(iStation) == 0)
			{
				
				if (bThrowException)
				{
					
					throw new PrinterCommandException(111, "Ruled line is not supported.");
				}
			}
			
			return new byte[0];
		}
		
		/* <summary>  * Sets the strike through mode.  * </summary>  * <param name="iNumber">  *   0 - Turn off strikethrough  *   1 or more - Turn on strikethrough  * </param>  * <param name="bEnable">  *   true  - Use iNumber  *   false - Turn off strikethrough  * </param>  * <param name="bThrowException">  *   true  - Throw an exception when strike through is not supported  *   false - Return silently  * </param>  */
		public void  SetStrikeThrough(int iNumber, bool bEnable, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if (iStation == 1)
			{
				
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			if (!m_objDeviceCapabilityStruct.GetStrikeThrough(iStation))
			{
				
				if (bThrowException)
				{
					
					throw new PrinterCommandException(111, "Strike through is not supported.");
				}
				return ;
			}
			
			if (bEnable)
			{
				
				// Strikethrough turns on only for a positive number. Zero or bEnable = false turns
				// it off.
				if (iNumber > 0)
				{
					
					m_objESCStrikeThrough.SetStrikeThroughMode(true);
				}
				else
				{
					
					m_objESCStrikeThrough.SetStrikeThroughMode(false);
				}
				
			}
			else
			{
				
				m_objESCStrikeThrough.SetStrikeThroughMode(false);
			}
		}
		
		/* <summary>  * Get byte array of attribute setting.  * </summary>  * <returns> Attribute setting command  * </returns>  */
		protected byte[] GetAttributeCommand()
		{
			
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objReturnData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			
			try
			{
				
				
				// A saved attribute that is missing or empty is filled with its default, so the
				// full attribute set is always sent again in this order.
				if (m_abyAttributeBold == null || m_abyAttributeBold.Length == 0)
				{
					m_abyAttributeBold = CreateBoldCommand(false, false);
				}
				
				if (m_abyAttributeItalic == null || m_abyAttributeItalic.Length == 0)
				{
					m_abyAttributeItalic = CreateItalicCommand(false, false);
				}
				
				if (m_abyAttributeReverse == null || m_abyAttributeReverse.Length == 0)
				{
					m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
				}
				
				if (m_abyAttributeFontSize == null || m_abyAttributeFontSize.Length == 0)
				{
					m_abyAttributeFontSize = CreateFontSizeCommand(1, 1, false);
				}
				
				if (m_abyAttributeAlignment == null || m_abyAttributeAlignment.Length == 0)
				{
					m_abyAttributeAlignment = CreateAlignmentCommand(- 1, false);
				}
				
				if (m_abyAttributeUnderline == null || m_abyAttributeUnderline.Length == 0)
				{
					m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
				}
				
				if (m_abyAttributeCustomColor == null || m_abyAttributeCustomColor.Length == 0)
				{
					m_abyAttributeCustomColor = CreateColorCommand(true, 0, false);
				}
				
				if (m_abyAttributeRGBColor == null || m_abyAttributeRGBColor.Length == 0)
				{
					m_abyAttributeRGBColor = CreateRGBColorCommand(true, 0, false);
				}
				
				if (m_abyAttributeShading == null || m_abyAttributeShading.Length == 0)
				{
					m_abyAttributeShading = CreateShadingCommand(true, 0, false);
				}
				
				objReturnData.Append(m_abyAttributeBold);
				objReturnData.Append(m_abyAttributeItalic);
				objReturnData.Append(m_abyAttributeReverse);
				objReturnData.Append(m_abyAttributeFontSize);
				objReturnData.Append(m_abyAttributeAlignment);
				objReturnData.Append(m_abyAttributeUnderline);
				objReturnData.Append(m_abyAttributeCustomColor);
				objReturnData.Append(m_abyAttributeRGBColor);
				objReturnData.Append(m_abyAttributeShading);
			}
			catch (System.Exception)
			{
			}
			
			return objReturnData.GetBytes();
		}
	}
}
