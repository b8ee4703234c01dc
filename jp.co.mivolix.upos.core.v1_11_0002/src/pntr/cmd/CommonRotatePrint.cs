using System;
using System.Text;
using System.Collections;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.image;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{	
	/// <summary>
	/// Command generated in the 90 degrees rotation mode.
	/// </summary>
	/// <remarks>
	///	it is converted an object of the bkSwitchData object.
	/// </remarks>
	public class CommonRotatePrint : BaseRotatePrint
	{
		#region variable
		/// <summary>
		/// Cancel Font emphasized printing.
		/// </summary>
		protected const string ESC_BOLD_CANCEL				= "!bC";
		/// <summary>
		/// Cancel Font italic printing
		/// </summary>
		protected const string ESC_ITALIC_CANCEL			= "!iC";
		/// <summary>
		/// Cancel Font reverse printing
		/// </summary>
		protected const string ESC_REVERSE_VIDEO_CANCEL		= "!rvC";
		/// <summary>
		/// Cancel Subscripting to printing.
		/// </summary>
		protected const string ESC_SUBSCRIPT_CANCEL			= "!tbC";
		/// <summary>
		/// Cancel Superscript printing.
		/// </summary>
		protected const string ESC_SUPERSCRIPT_CANCEL		= "!tpC";

		/// <summary>
		/// Device performance.
		/// </summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;
		/// <summary>
		/// Common printer properties.
		/// </summary>
		protected PrinterCommonProperties m_objPrinterCommonProperties;
		/// <summary>
		/// Command creator.
		/// </summary>
		protected BaseCommandCreator m_objCommandCreator;
		/// <summary>
		/// Printer settings at the start of the rotation.
		/// </summary>
		protected BasePrinterSetting m_objStartPrinterSetting;
		/// <summary>
		/// Current printer settings.
		/// </summary>
		protected BasePrinterSetting m_objCurrentPrinterSetting;
		/// <summary>
		/// Bitmap printing object.
		/// </summary>
		protected BaseSetBitmap m_objSetBitmap;
		/// <summary>
		/// Common class object.
		/// </summary>
		protected CommonPrinterService m_objCommonPrinterService;
		/// <summary>
		/// Print statistics.
		/// </summary>
		protected StatisticsPrintStruct m_objPrintStruct;
		/// <summary>
		/// Maximum width of the page mode area.
		/// </summary>
		protected int m_iPageModeMaxWidth;
		/// <summary>
		/// Maximum height of the page mode area.
		/// </summary>
		protected int m_iPageModeMaxHeight;
		/// <summary>
		/// Width of the page mode area in use.
		/// </summary>
		protected int m_iPageModeWidth;
		/// <summary>
		/// Width cursor in dots.
		/// </summary>
		protected int m_iWidthCursor;
		/// <summary>
		/// Width cursor in characters.
		/// </summary>
		protected int m_iWidthCharCursor;
		/// <summary>
		/// Height cursor in dots.
		/// </summary>
		protected int m_iHeightCursor;
		/// <summary>
		/// Maximum character height of the current line.
		/// </summary>
		protected int m_iMaxCharHeightDots;
		/// <summary>
		/// Feed value of the current line.
		/// </summary>
		protected int m_iFeedValue;
		/// <summary>
		/// Underline dots of the current line.
		/// </summary>
		protected int m_iUnderLineDots;
		/// <summary>
		/// Bold flag.
		/// </summary>
		protected bool m_bBold;
		/// <summary>
		/// Underline thickness.
		/// </summary>
		protected int m_iUnderLineThickness;
		/// <summary>
		/// Italic flag.
		/// </summary>
		protected bool m_bItalic;
		/// <summary>
		/// Reverse video flag.
		/// </summary>
		protected bool m_bReverseVideo;
		/// <summary>
		/// Left margin of the barcode.
		/// </summary>
		protected int m_iBarCodeLeftMarginDots;
		/// <summary>
		/// Right margin of the barcode.
		/// </summary>
		protected int m_iBarCodeRightMarginDots;
		/// <summary>
		/// Saved page mode width.
		/// </summary>
		protected int m_iCopyPageModeWidth;
		/// <summary>
		/// Saved page mode height.
		/// </summary>
		protected int m_iCopyPageModeHeight;
		/// <summary>
		/// Saved feed value.
		/// </summary>
		protected int m_iCopyFeedValue;
		/// <summary>
		/// Saved width cursor.
		/// </summary>
		protected int m_iCopyWidthCursor;
		/// <summary>
		/// Saved character cursor.
		/// </summary>
		protected int m_iCopyCursorPosition;
		/// <summary>
		/// Saved height cursor.
		/// </summary>
		protected int m_iCopyHeightCursor;
		/// <summary>
		/// Saved above baseline dots.
		/// </summary>
		protected int m_iCopyAboveBaseLineDots;
		/// <summary>
		/// Saved maximum character height.
		/// </summary>
		protected int m_iCopyMaxCharHeightDots;
		/// <summary>
		/// Saved underline dots.
		/// </summary>
		protected int m_iCopyUnderLineDots;
		/// <summary>
		/// Slip emphasized printing flag.
		/// </summary>
		protected bool m_bSlipEmphasis;
		/// <summary>
		/// Flag whether an ESC command was embedded.
		/// </summary>
		protected bool m_bESCCommandIncluded;
		/// <summary>
		/// Logo type of the parsed ESC sequence.
		/// </summary>
		protected int m_iLogoType;
		/// <summary>
		/// Width and height exchange flag.
		/// </summary>
		protected bool m_bSlipRotateFont;
		/// <summary>
		/// Font type for slip rotation.
		/// </summary>
		protected int m_iSlipRotateFontType;

		/// <summary>
		/// Logo identifier of the top.
		/// </summary>
		protected string m_strTopLogo						= "";
		/// <summary>
		/// The identification logotype of back end.
		/// </summary>
		protected string m_strBottomLogo					= "";

		/// <summary>
		/// A portion temporarily storing data.
		/// </summary>
		protected ByteArray m_objBufferData 				= new ByteArray();
		/// <summary>
		/// Storing position to ByteArray
		/// </summary>
		protected ArrayList m_listRotateData				= new ArrayList();

		/// <summary>
		/// Current rotation mode
		/// </summary>
		protected int m_iRotateMode							= PrinterConst.PTR_RP_NORMAL;

		/// <summary>
		/// Upper baseline dot number of data to print under rotation printing mode.
		/// </summary>
		protected int m_iAboveBaseLineDots = 21;
		/// <summary>
		/// Length be above line of blank space.
		/// </summary>
		protected int m_iInitialAboveBaseLineDots = 21;
		/// <summary>
		/// Printing color
		/// </summary>
		protected int m_iColor								= 1;
		/// <summary>
		/// Character size in the lateral direction of after conversion.
		/// </summary>
		protected int[] m_aiFontSize						= new int[]{1,1};
		/// <summary>
		/// This variable wants to become the going back alignment.
		/// </summary>
		protected int m_iAlignment							= -1;


		/// <summary>
		/// Save data of byte sequence just before.
		/// </summary>
		protected ByteArray m_objCopyBufferData				= new ByteArray();
		/// <summary>
		/// Timing save 
		/// </summary>
		protected ArrayList m_ListCopyRotateData			= new ArrayList();
		#endregion


		#region public method

		/// <summary>
		/// Constructor.
		/// </summary>
		public CommonRotatePrint()
		{
		}

		/// <summary>
		/// It wants to convert the bitmap data to the command transmitted to printer. 
		/// </summary>
		/// <param name="objSetBitmap">Bitmap printing object</param>
		public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			if(objSetBitmap == null){
				throw new IllegalParameterException(1004, "objSetBitmap");
			}
			m_objSetBitmap		= objSetBitmap;
		}

		/// <summary>
		/// Instance acquiring the common class.
		/// </summary>
		/// <param name="objCommonPrinterService">Common class object</param>
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			if(objCommonPrinterService == null){
				throw new IllegalParameterException(1004, "objCommonPrinterService");
			}
			m_objCommonPrinterService	= objCommonPrinterService;
		}

		/// <summary>
		/// Acquires device performance by the device class.
		/// </summary>
		/// <param name="objDeviceCapability">Device performance object</param>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
		{
			if(objDeviceCapability == null){
				throw new IllegalParameterException(1004, "objDeviceCapability");
			}
			m_objDeviceCapabilityStruct = objDeviceCapability;

			if(m_objStartPrinterSetting != null){
				m_iInitialAboveBaseLineDots	= m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
			}
		}

		/// <summary>
		/// It wants to convert a command.
		/// </summary>
		/// <param name="objCommandCreator">Command generated in the 90 degrees rotation mode.</param>
		public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			if(objCommandCreator == null){
				throw new IllegalParameterException(1004, "objCommandCreator");
			}
			m_objCommandCreator = objCommandCreator;
		}

		/// <summary>
		/// Acquires the command before rotation
		/// </summary>
		/// <returns>Command before rotation</returns>
		public virtual byte[] GetRotateData()
		{
			if(m_listRotateData.Count == 0){
				return new byte[0];
			}

			ByteArray objCreateBuffer			= new ByteArray();						//Byte array of the last acquisition
			ByteArray objStoreBuffer			= new ByteArray();						//Byte Array buffer
			int iUnitFeedCount					= 0;									//The amount of feed unit commands needed to move to the next line.
			bool bFirstLine						= true;									//Flag to check the first line.
			int iStation						= m_objCurrentPrinterSetting.GetStation();

			// Snapshot the state before emitting the final line break, so a caller can still call
			// UndoRotateData and get back to the state before this flush.
			SaveRotateData();

			// Close the open line. Its bytes and RotateLineFeedInfo go into m_listRotateData, and
			// m_iPageModeWidth grows to that line's width before the page commands below read it.
			CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

			//leftmost margin. right margin
			int iStoreLeftMargin	= this.m_iBarCodeLeftMarginDots;
			int iStoreRightMargin	= this.m_iBarCodeRightMarginDots;

			// In left-90 mode the page is drawn mirrored along the feed direction, so the
			// barcode's right margin is fed first and its left margin last.
			if(this.GetModeDirection() == PrinterConst.PTR_RP_LEFT90)
			{
				//Swap the margins.
				iStoreLeftMargin	= this.m_iBarCodeRightMarginDots;
				iStoreRightMargin	= this.m_iBarCodeLeftMarginDots;
			}

			if(iStoreLeftMargin != 0)
			{
				//Execute Left margin command
				objCreateBuffer.Append(this.m_objCommandCreator.GetCommandUnitFeed(iStoreLeftMargin));
			}
			
			// The page area is m_iPageModeMaxHeight by m_iPageModeWidth. Height here is the
			// station line width, and width is the widest line recorded by CRLF, so the rotated
			// page is only as long as the longest line.
			objCreateBuffer.Append(this.m_objCommandCreator.GetCommandPagePrintableAreaSize(this.m_iPageModeMaxHeight,
				this.m_iPageModeWidth, 0, 1));
			objCreateBuffer.Append(this.m_objCommandCreator.GetCommandPageBegin(
				GetModeDirection(), this.m_iPageModeMaxHeight, m_iPageModeWidth));
			
			// m_listRotateData holds ByteArray entries (a line's bytes) and RotateLineFeedInfo
			// entries (that line's geometry). Bytes are held back in objStoreBuffer until the next
			// line-feed entry, so the unit feed that positions a line always comes before its
			// bytes.
			for(int iLoop=0; iLoop<m_listRotateData.Count; iLoop++){
				object objData = m_listRotateData[iLoop];
				if(objData is ByteArray){
					objStoreBuffer.Append(((ByteArray)objData).GetBytes());
				}
				else if(objData is RotateLineFeedInfo){
					RotateLineFeedInfo objInfo = (RotateLineFeedInfo)objData;
					// A feed recorded with width cursor 0 is an empty line. It adds only its feed
					// dots to the pending feed and emits nothing.
					if(objInfo.GetWidthCursor() == 0){
						iUnitFeedCount += objInfo.GetLineFeedDots();
					}
					else{
						// On the first printed line, feed the leading blank lines plus the amount
						// its ascent exceeds the device baseline. For example, ascent 24 with
						// baseline 21 adds 3 dots, and ascent 18 adds 0.
						if(bFirstLine){
							if(objInfo.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iStation)){
								iUnitFeedCount += objInfo.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
							}
						}else{
							// For later lines, the remainder left from the previous line is added
							// to this line's ascent, so the feed lands on this line's baseline.
							iUnitFeedCount += objInfo.GetAboveBaseLineDots();
						}
						
						objCreateBuffer.Append(m_objCommandCreator.GetCommandUnitFeed(iUnitFeedCount));
						objCreateBuffer.Append(objStoreBuffer.GetBytes());

						objStoreBuffer = new ByteArray();
						iUnitFeedCount = 0;

						// Work out the descent left after the baseline, to be fed before the next
						// line. When the line is taller than its feed, use height minus ascent.
						// For example, height 48 and ascent 42 leave 6.
						if(objInfo.GetMaxCharHeightDots() > objInfo.GetLineFeedDots()){
							if(objInfo.GetMaxCharHeightDots() != objInfo.GetAboveBaseLineDots()){
								iUnitFeedCount = objInfo.GetMaxCharHeightDots() - objInfo.GetAboveBaseLineDots();
							}else{
								iUnitFeedCount = objInfo.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
							}
						}else{
							iUnitFeedCount = objInfo.GetLineFeedDots() - objInfo.GetAboveBaseLineDots();
						}

						// A negative remainder (feed smaller than ascent) is replaced by the
						// initial above-baseline value recorded with the line.
						if(iUnitFeedCount < 0){
							iUnitFeedCount = objInfo.GetInitialBaseLineDots();
						}
				
						// for certain moving direction based printer
						iUnitFeedCount += objInfo.GetAddedBelowBaseLineDots();
				
						bFirstLine = false;
					}
				}
			}

			// Bytes after the last line feed have no feed entry. They are still emitted so that
			// they are not lost.
			if(objStoreBuffer.GetBytes().Length != 0){
				objCreateBuffer.Append(objStoreBuffer.GetBytes());
			}

			// Slip emphasis brackets the page-print command with bold on and bold off, so only
			// this page is printed bold.
			if(this.GetSlipEmphasis()){
				int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objCreateBuffer.Append(m_objCommandCreator.GetCommandBold(fontIndex, true, 
					0, 0, 0, iStation));
			}
			
			objCreateBuffer.Append(m_objCommandCreator.GetCommandPagePrint());

			if(this.GetSlipEmphasis())
			{
				int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				objCreateBuffer.Append(this.m_objCommandCreator.GetCommandBold(
					fontIndex, false, 0, 0, 0, iStation));
			}
			
			if(iStoreRightMargin != 0)
			{
				//Execute Right margin command
				objCreateBuffer.Append(this.m_objCommandCreator.GetCommandUnitFeed(iStoreRightMargin));
			}

			return objCreateBuffer.GetBytes();
		}

		/// <summary>
		/// Variable momentarily the printer configurations are possessed.
		/// </summary>
		/// <returns>printer configurations</returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		/// <summary>
		/// Preserving printer settings present when converting the  data.
		/// </summary>
		/// <param name="objPrinterSetting">printer settings</param>
		public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			m_objStartPrinterSetting = objPrinterSetting;

			// The ascent is taken from the setting only after the device capability is known.
			// Otherwise the field keeps its default of 21.
			if(this.m_objDeviceCapabilityStruct != null)
			{
				this.m_iAboveBaseLineDots
					= objPrinterSetting.GetCurrentCharAboveBaseLine();
			}

			if(m_objStartPrinterSetting != null)
			{
				int iStation = m_objStartPrinterSetting.GetStation();
				// Each new start setting replaces the statistics with a fresh record for its
				// station.
				m_objPrintStruct = new StatisticsPrintStruct(iStation);
			}
		}

		/// <summary>
		/// Get of the rotational mode.
		/// </summary>
		/// <returns>Rotational mode</returns>
		public virtual int GetMode()
		{
			return m_iRotateMode;
		}
		
		/// <summary>
		/// Setting of the rotational mode.
		/// </summary>
		/// <param name="iMode">Rotational mode</param>
		public virtual void SetMode(int iMode)
		{
			m_iRotateMode	= iMode;
		}

		/// <summary>
		/// 90 degree rotation of the print determines whether in the current rotational mode.
		/// </summary>
		/// <returns>
		///	Is It 90 degrees rotation mode "true"
		///	There "false"
		/// </returns>
		public virtual bool IsRotate90()
		{
			if(m_iRotateMode == PrinterConst.PTR_RP_NORMAL)
			{
				return false;
			}
			// Strip the barcode and bitmap flag bits. Only the remaining direction decides whether
			// this is a 90-degree mode.
			int iModeDirection	= m_iRotateMode & ~PrinterConst.PTR_RP_BARCODE &~ PrinterConst.PTR_RP_BITMAP;
			if(iModeDirection == PrinterConst.PTR_RP_RIGHT90 ||
				iModeDirection == PrinterConst.PTR_RP_LEFT90) {
				return true;															
			}
			
			return false;
		}

		/// <summary>
		/// It determines whether barcode print command is the current rotational mode.
		/// </summary>
		/// <returns>
		///	Be the rotation mode, and it returns "true".
		/// Not be the rotation mode, and it returns "false".
		/// </returns>
		public virtual bool IsRotateBarcode()
		{
			if((m_iRotateMode & PrinterConst.PTR_RP_BARCODE) == PrinterConst.PTR_RP_BARCODE){
				return true;
			}
			return false;
		}

		/// <summary>
		/// It determines whether Bitmap print command is the current rotational mode.
		/// </summary>
		/// <returns>
		///	Be the rotation mode, and it returns "true".
		/// Not be the rotation mode, and it returns "false".
		/// </returns>
		public virtual bool IsRotateBitmap()
		{
			if((m_iRotateMode & PrinterConst.PTR_RP_BITMAP) == PrinterConst.PTR_RP_BITMAP){
				return true;
			}
			return false;
		}

		/// <summary>
		/// Get of the print life story.
		/// </summary>
		/// <returns>Print life story.</returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			if(m_objPrintStruct == null)
			{
				return null;
			}
			StatisticsPrintStruct objPrintStruct
				= (StatisticsPrintStruct)m_objPrintStruct.Clone();
			
			// Returns a snapshot and zeroes the running counts, so each call reports only what
			// accumulated since the previous call.
			m_objPrintStruct.ResetCountData();

			return objPrintStruct;
		}

		/// <summary>
		/// This method acquires the rotational mode of the moving direction that is contained in the rotational mode.
		/// </summary>
		/// <returns>The clockwise or counter clockwise of 90 degree rotation mode. (Correspondent Const moving direction field)</returns>
		protected virtual int GetModeDirection()
		{
			// Any direction other than LEFT90 falls back to RIGHT90.
			int iModeDirection = PrinterConst.PTR_RP_RIGHT90;
			int iMode		= m_iRotateMode & 
				~PrinterConst.PTR_RP_BARCODE &	~PrinterConst.PTR_RP_BITMAP;

			if(iMode == PrinterConst.PTR_RP_RIGHT90)
			{
				iModeDirection = PrinterConst.PTR_RP_RIGHT90;
			}
			if(iMode == PrinterConst.PTR_RP_LEFT90)
			{
				iModeDirection = PrinterConst.PTR_RP_LEFT90;
			}

			return iModeDirection;
		}
		/// <summary>
		/// Set character data for printing and print attribute.
		/// </summary>
		/// <param name="strData">Character data for printing</param>
		/// <param name="objPrinterSetting">Print attribute of the object</param>
		/// <param name="objPrinterCommonProperties">console holder</param>
		public virtual void AppendPrintData(
			string						strData, 
			BasePrinterSetting			objPrinterSetting, 
			PrinterCommonProperties		objPrinterCommonProperties)
		{
			if(strData == null){
				throw new IllegalParameterException(1004, "strData");
			}

			if(objPrinterSetting == null){
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}

			if(objPrinterCommonProperties == null){
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			// Each Append method is valid only in a 90-degree mode. Otherwise it throws before
			// touching any state.
			if(!IsRotate90())
			{
				throw new PrinterCommandException(-1, "AppendPrintData not in Rotate 90 mode");
			}
			if(strData.Equals("")){
				return;
			}

			SetPrintSetting(objPrinterSetting);
			int iStation	= m_objCurrentPrinterSetting.GetStation();
			// Station 1 is resolved to the selected slip station before capabilities and line
			// width are looked up.
			if(iStation == 1){
				iStation	= m_objCurrentPrinterSetting.GetSlipSelection();
			}

			m_objPrinterCommonProperties = objPrinterCommonProperties;
			
		    // In rotated printing the page's feed length limits line width, and the station line
		    // width limits how many lines fit. That is why width and height swap here.
		    m_iPageModeMaxWidth  = m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iStation);
			
			// Start of the pending run of printable text not yet copied to the buffer. -1 means no
			// run is pending. Every control branch flushes the run first with
			// AppendActualStringData, so text and commands keep their order.
			int iReplaceAfterOffset		= -1;
			int iLineFeedCount			= m_objCurrentPrinterSetting.GetLineSpacing();
			int iCharPrintedCount		= 0;
			int iLinePrintedCount		= 0;

			try{
				// Every change below is undone by UndoRotateData if a PrinterCommandException is
				// thrown. The finally block always discards the snapshot.
				SaveRotateData();

				this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				ResetCharacterAttributes();
				char[] ca = strData.ToCharArray();
				for(int iOffset = 0; iOffset < ca.Length; iOffset++)
				{
					
					if(ca[iOffset] == '\n')
					{
						iReplaceAfterOffset = AppendActualStringData(strData, iReplaceAfterOffset, iOffset);

						// On an empty line the cursor does not advance in the character branch, so
						// the line spacing is charged to the height here instead.
						if(m_iWidthCursor == 0)
						{
							if(m_iHeightCursor + iLineFeedCount > m_iPageModeMaxHeight){
								throw new PrinterCommandException(
									106,
									1004,
									"The print data is sticking out of the valid print area.");
							}
							m_iHeightCursor += iLineFeedCount;
						}

						this.CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

						// A CR right after LF is treated as part of the same break and skipped.
						if(iOffset < ca.Length - 1 &&
							ca[iOffset + 1] == '\r')
						{
							iOffset++;
						}

						iLinePrintedCount++;
					}
					else if(ca[iOffset] == '\r')
					{
						iReplaceAfterOffset = AppendActualStringData(strData, iReplaceAfterOffset, iOffset);
						// A CR at the start of a line does nothing.
						if(m_iWidthCursor != 0)
						{
							// For CR followed by LF, the LF branch does the break. Returning early
							// avoids two line feeds.
							if(iOffset < ca.Length - 1 &&
								ca[iOffset + 1] == '\n')
							{
								continue;
							}
							// If the device allows zero line spacing, CR only returns the
							// carriage. Otherwise CR counts as a full line feed.
							if(m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0){
								this.CRLF(0);
							}
							else{
								if(m_iHeightCursor + iLineFeedCount > m_iPageModeMaxHeight){
									throw new PrinterCommandException(
										106,
										1004,
										"The print data is sticking out of the valid print area.");
								}
								m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
								this.CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
								iLinePrintedCount++;
							}
						}
					}
					else if(strData.Substring(iOffset).StartsWith("\u001B|"))
					{
						iReplaceAfterOffset = AppendActualStringData(strData,
							iReplaceAfterOffset, iOffset);

						int[] aiNextOffset = new int[1];

						m_objBufferData.Append(CheckESC(strData, iOffset + 2, aiNextOffset));
						// aiNextOffset holds the length consumed after the "ESC |" prefix. The
						// loop's own increment skips one of the two prefix characters, so a value
						// of 1 lands on the '|'.
						iOffset += aiNextOffset[0];

						//Insert Logo 
						if(m_iLogoType != 0)
						{
							// The logo text is spliced in right after the sequence and ca is
							// rebuilt. The loop then goes on to parse the logo's own characters.
							strData = InsertLogo(strData, iOffset + 1, 
								m_iLogoType);
							ca = strData.ToCharArray();
						}

						if( aiNextOffset[0] > 1)
						{
							m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
						}
					}
					else if(ca[iOffset] > 31)
					{
						// Only printable ASCII counts toward the character statistics. The space
						// is measured but not counted.
						if(ca[iOffset] >= 33 && ca[iOffset] <= 126)
						{
							iCharPrintedCount++;
						}
						
						int iCurrentCharCellx	= 0;
						int iFontCharWidth		= m_aiFontSize[0];
						int iFontCharHeight		= m_aiFontSize[1];
						int iAboveBaseLine		= 
							m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						
						int iAddAboveBaseLineDots	= 0;
						// When the first character on the page is shorter than the device
						// baseline, the height cursor starts at the gap so the page area has room
						// above it. For example, a baseline of 21 and an ascent of 18 start the
						// cursor at 3.
						if(m_iHeightCursor == 0 &&
							m_iWidthCursor == 0 &&
							m_objDeviceCapabilityStruct.GetBaseLineDots(iStation)
							> iAboveBaseLine)
						{
							iAddAboveBaseLineDots =	m_objDeviceCapabilityStruct.GetBaseLineDots(iStation)
								- iAboveBaseLine;

							m_iHeightCursor = iAddAboveBaseLineDots;
						}

						int iCurCharWidth			= m_objCurrentPrinterSetting.GetCurrentCharWidth();
						int iCurCharHeight			= m_objCurrentPrinterSetting.GetCurrentCharHeight();

						// A two-byte character is skipped entirely when the station has no kanji
						// font or its metrics are zero.
						if(IsTwoByteChar(ca[iOffset])){
							if(m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0){
								continue;
							}
							iAboveBaseLine	= m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
							iCurCharWidth	= m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
							iCurCharHeight	= m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();

							if(iAboveBaseLine == 0 || iCurCharWidth == 0 || iCurCharHeight == 0){
								continue;
							}
							iCharPrintedCount++;
						}

						// A character that would pass the maximum width wraps. The text before it
						// is flushed and a new line begins.
						if(m_iWidthCursor + (iCurCharWidth * iFontCharWidth)
							> m_iPageModeMaxWidth)
						{
							iReplaceAfterOffset = AppendActualStringData(strData, 
								iReplaceAfterOffset, iOffset);

							this.CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}
						m_iWidthCharCursor++;
						//Upper base line processing of character string.
						if(m_iWidthCursor == 0 &&
							m_iHeightCursor != 0)
						{
							m_iAboveBaseLineDots = iAboveBaseLine;
						}

						m_iWidthCursor			+= iCurCharWidth * iFontCharWidth;
						iCurrentCharCellx		= iCurCharHeight * iFontCharHeight;

						// Ascent and cell height are scaled by the vertical size multiplier. The
						// line keeps the largest of each.
						m_iAboveBaseLineDots = Math.Max(
							m_iAboveBaseLineDots, iAboveBaseLine * iFontCharHeight);
						m_iMaxCharHeightDots = Math.Max(
							m_iMaxCharHeightDots, iCurrentCharCellx);

						if(iReplaceAfterOffset == -1){
							iReplaceAfterOffset	= iOffset;
						}

						int iCurHeightCursorDot		= iCurrentCharCellx;
						int iAddBelowBaseLineDots	= 0;

						// The underline needs thickness plus one dot below the cell.
						if(m_iUnderLineThickness > 0){
							m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
							iCurHeightCursorDot += m_iUnderLineDots;
						}
						// A line is at least one line spacing tall. The shortfall is recorded as
						// extra dots below the baseline. For example, a 24-dot cell with 30-dot
						// spacing adds 6.
						if(iCurHeightCursorDot < iLineFeedCount)
						{
							iAddBelowBaseLineDots = iLineFeedCount - iCurHeightCursorDot;
							iCurHeightCursorDot = iLineFeedCount;
						}
						// The height cursor grows only by how much this character exceeds the
						// tallest cell already charged to the line (m_iFeedValue). Smaller
						// characters on the same line cost nothing.
						if(m_iFeedValue < iCurHeightCursorDot)
						{
							bool bSetFeedValue = false;
							int  iDefaultFeed = 0;
							// When the line would overflow, first try dropping the below-baseline
							// padding. It is an error only if even the bare cell does not fit. The
							// cursor is then pinned to the page height.
							if(m_iHeightCursor + iCurHeightCursorDot > m_iPageModeMaxHeight)
							{
								if(iAddBelowBaseLineDots != 0)
								{
									iDefaultFeed = iCurHeightCursorDot;
									bSetFeedValue = true;
									int iCheckHeightCursor = m_iHeightCursor + (iCurHeightCursorDot - iAddBelowBaseLineDots - m_iFeedValue);

									if(iCheckHeightCursor < m_iPageModeMaxHeight){
										iCurHeightCursorDot -= iAddBelowBaseLineDots;
									}
								}
								if(m_iHeightCursor + (iCurHeightCursorDot - m_iFeedValue)
									> m_iPageModeMaxHeight)
								{
									throw new PrinterCommandException(
										106,
										1004,
										"The print data is sticking out of the valid print area.");
								}
							}
							if(!bSetFeedValue){
								// The first-character case charges only the ascent, because the
								// gap above the baseline has already been set into the height
								// cursor.
								if(iAddAboveBaseLineDots != 0){
									m_iHeightCursor +=
										m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
								}else{
									m_iHeightCursor +=
										iCurHeightCursorDot - m_iFeedValue;
								}
								m_iFeedValue = iCurHeightCursorDot;
							}
							else
							{
								m_iHeightCursor = m_iPageModeMaxHeight;
								m_iFeedValue = iDefaultFeed;
							}
						}
					}
					else{
						iReplaceAfterOffset = AppendActualStringData(strData,
							iReplaceAfterOffset, iOffset);
						m_objBufferData.Append(ca[iOffset]);
					}
				}
			
				iReplaceAfterOffset = AppendActualStringData(strData, iReplaceAfterOffset,
					ca.Length);
				// Every call ends by resetting the attributes, so embedded attributes never carry
				// into the next call.
				m_objBufferData.Append(this.CreateNormalCommand());
				ResetCharacterAttributes();

				if(m_objBufferData.GetBytes().Length != 0){
					m_listRotateData.Add(m_objBufferData);
					m_objBufferData = new ByteArray();
					m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

					// Statistics are counted only when the call produced bytes. One printed line
					// is counted per call.
					m_objPrintStruct.SetCharPrintedCount(iCharPrintedCount);
					m_objPrintStruct.SetLineFeedCount(iLinePrintedCount);
					m_objPrintStruct.SetLinePrintedCount(1);
				}

			}
			catch(PrinterCommandException objPCE){
				UndoRotateData();
				// Roll back the partial conversion, so the rotated buffer stays as it was before
				// this call.
				throw objPCE;
			}
			finally
			{
				FlushSavedRotateData();		//Cleanup backup data.
			}
		}

		/// <summary>
		/// It prints barcode.
		/// </summary>
		/// <param name="objBarcodeStruct">bar code print report</param>
		/// <param name="objPrinterSetting">printer settings</param>
		/// <param name="objPrinterCommonProperties">console holder</param>
		public virtual void AppendBarcodeData(
			BarCodeCommandStruct		objBarcodeStruct,
			BasePrinterSetting			objPrinterSetting,
			PrinterCommonProperties		objPrinterCommonProperties)
		{
			if(objBarcodeStruct == null){
				throw new IllegalParameterException(1004, "objBarcodeStruct");
			}

			if(objPrinterSetting == null){
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}

			if(objPrinterCommonProperties == null){
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			
			if(!IsRotate90())
			{
				throw new PrinterCommandException(-1, "AppendBarcode not in Rotate 90 mode");
			}

			SetPrintSetting(objPrinterSetting);
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// Barcode and bitmap keep a clone of the properties, whereas AppendPrintData keeps the
			// caller's instance.
			m_objPrinterCommonProperties =
				(PrinterCommonProperties)objPrinterCommonProperties.Clone();

			this.m_iPageModeMaxWidth
				= m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			this.m_iPageModeMaxHeight
				= objPrinterCommonProperties.GetStnLineWidth(iStation);

			if( objBarcodeStruct.GetWidth() > m_iPageModeMaxWidth )
			{
				throw new PrinterCommandException(
					106,
					1004,
					"The bar code width is sticking out from the valid print area.");
			}

			int	iHeightCursorIncDots = objBarcodeStruct.GetHeight();
			if( m_iHeightCursor + iHeightCursorIncDots > m_iPageModeMaxHeight )
			{
				throw new PrinterCommandException(
					106,
					1004,
					"The bar code height is sticking out from the valid print area.");
			}

			// A barcode always starts on a fresh line.
			if( m_iWidthCursor != 0 )
			{
				this.CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
			}

			m_iBarCodeRightMarginDots = objBarcodeStruct.GetRightMargin();
			m_iBarCodeLeftMarginDots  = objBarcodeStruct.GetLeftMargin();

			m_iWidthCursor = objBarcodeStruct.GetWidth();
			// If the right margin fits on the line it becomes part of the width and is cleared.
			// Otherwise it is left for GetRotateData to feed after the page.
			if( (m_iWidthCursor + m_iBarCodeRightMarginDots) <= m_iPageModeMaxWidth)
			{
				m_iWidthCursor += m_iBarCodeRightMarginDots;
				m_iBarCodeRightMarginDots = 0;
			}

			this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			this.m_objBufferData.Append(objBarcodeStruct.GetCommand());

			//Serve as the feed amount.
			this.m_iAboveBaseLineDots = objBarcodeStruct.GetAboveLine();	

			// Initial ascent becomes line spacing minus character ascent. GetRotateData falls back
			// to it when a line's remainder is negative.
			this.m_iInitialAboveBaseLineDots
				= this.m_objCurrentPrinterSetting.GetLineSpacing()
				- this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

			// Two line-feed records: one for the barcode body above the line, one for the part
			// below it.
			this.CRLF(m_iAboveBaseLineDots);
			this.CRLF(objBarcodeStruct.GetBelowLine());
			this.m_iHeightCursor	+= iHeightCursorIncDots;

			this.m_objPrintStruct.SetCharPrintedCount(iHeightCursorIncDots,
				objBarcodeStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
				m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
				m_objCurrentPrinterSetting.GetLineSpacing());
			this.m_objPrintStruct.SetBarCodePrintedCount(1);
		}

		/// <summary>
		/// Print bitmap.
		/// </summary>
		/// <param name="objSidewayPrintImageStruct">sideway printing</param>
		/// <param name="objPrinterSetting">printer settings</param>
		/// <param name="objPrinterCommonProperties">console holder</param>
		public virtual void AppendBitmapData(
			SidewayPrintImageStruct		objSidewayPrintImageStruct,
			BasePrinterSetting			objPrinterSetting,
			PrinterCommonProperties		objPrinterCommonProperties)
		{
			if(objSidewayPrintImageStruct == null){
				throw new IllegalParameterException(1004, "objSidewayPrintImageStruct");
			}

			if(objPrinterSetting == null){
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}

			if(objPrinterCommonProperties == null){
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}
			
			if(!IsRotate90())
			{
				throw new PrinterCommandException(-1, "AppendBitmap not in Rotate 90 mode");
			}

			SetPrintSetting(objPrinterSetting);
			int iStation = m_objCurrentPrinterSetting.GetStation();

			m_objPrinterCommonProperties =
				(PrinterCommonProperties)objPrinterCommonProperties.Clone();

			this.m_iPageModeMaxWidth
				= m_objDeviceCapabilityStruct.GetMaxPageHeight(iStation);
			this.m_iPageModeMaxHeight
				= objPrinterCommonProperties.GetStnLineWidth(iStation);

			int iPrintType		 = objSidewayPrintImageStruct.GetCommandType();
			int iHeightCursorIncDots = objSidewayPrintImageStruct.GetDotHeight();
			int iWidthCursorIncDots  = objSidewayPrintImageStruct.GetDotWidth();
			
			if( iWidthCursorIncDots > m_iPageModeMaxWidth)
			{
				throw new PrinterCommandException(
					106,
					1004,
					"The bitmap width is sticking out from the valid print area.");
			}
			
			if( this.m_iHeightCursor + iHeightCursorIncDots > this.m_iPageModeMaxHeight )
			{
				throw new PrinterCommandException(
					106,
					1004,
					"The bitmap height is sticking out from the valid print area.");
			}


			if( m_iWidthCursor != 0 )
			{
				this.CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
			}

			this.m_iWidthCursor = iWidthCursorIncDots;

			this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			// Each command type places its image against the line differently, so each branch sets
			// its own ascent and the feed record that follows.
			switch(iPrintType){
				case 1 :
				{
					byte[] baWork = objSidewayPrintImageStruct.GetPrintingCommand();

					// Command payloads of 3 bytes or fewer are not appended.
					if(baWork.Length > 3)
					{
						this.m_objBufferData.Append(baWork);
					}

					this.m_iAboveBaseLineDots =
						this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

					this.m_iInitialAboveBaseLineDots
						= this.m_objCurrentPrinterSetting.GetLineSpacing()
						- this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

					this.CRLF(objSidewayPrintImageStruct.GetLineFeedDots());

					break;
				}
				case 2 :
				case 257 :
				case 289 :
				case 290 :
				case 801 :
				case 802 :
				{
					this.m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());
					
					this.m_iAboveBaseLineDots = iHeightCursorIncDots;

					this.m_iInitialAboveBaseLineDots
						= this.m_objCurrentPrinterSetting.GetLineSpacing()
						- this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

					this.CRLF(this.m_iAboveBaseLineDots);

					break;
				}
				case 17 :
				case 33 :
				case 34 :
				{
					this.m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());

					int iFeedDots
						= objSidewayPrintImageStruct.GetLineFeedDots();
					int iBelowBaseLineDots
						= this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

					
					if( iFeedDots > iBelowBaseLineDots )
					{
						this.m_iAboveBaseLineDots = iFeedDots;
					}
					else
					{
						this.m_iAboveBaseLineDots = iBelowBaseLineDots;
					}

					this.m_iInitialAboveBaseLineDots
						= this.m_objCurrentPrinterSetting.GetLineSpacing()
						- this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

					this.CRLF(iBelowBaseLineDots);
					break;
				}
			}

			// The image height goes onto the cursor after its feed records, and the width cursor
			// is cleared so that the next content starts a new line.
			this.m_iHeightCursor += iHeightCursorIncDots;
			this.m_iWidthCursor = 0;
		}

		/// <summary>
		/// Clear Variables.
		/// </summary>
		public virtual void FlushRotateData()
		{
			this.m_iWidthCursor		= 0;
			this.m_iWidthCharCursor = 0;
			this.m_iHeightCursor	= 0;
			this.m_iPageModeWidth	= 0;

			this.m_objBufferData	= null;
			this.m_objBufferData = new ByteArray();

			// The list is both cleared and replaced, so a snapshot copy taken earlier is not
			// emptied by this.
			this.m_listRotateData.Clear();
			this.m_listRotateData	= new ArrayList();

			this.m_objPrintStruct	= null;

			this.m_iBarCodeLeftMarginDots	= 0;
			this.m_iBarCodeRightMarginDots	= 0;

			this.FlushSavedRotateData();
		}

		/// <summary>
		/// Clearing of backup data.
		/// </summary>
		protected virtual void FlushSavedRotateData()
		{
			this.m_ListCopyRotateData.Clear();
			this.m_ListCopyRotateData	= null;
			this.m_ListCopyRotateData	= new ArrayList();

			this.m_objCopyBufferData	= null;
			this.m_objCopyBufferData	= new ByteArray(0);

			this.m_iCopyFeedValue		= 0;
			this.m_iCopyPageModeHeight	= 0;
			this.m_iCopyPageModeWidth	= 0;
			this.m_iCopyWidthCursor		= 0;
			this.m_iCopyCursorPosition	= 0;
			this.m_iCopyHeightCursor	= 0;
			this.m_iCopyAboveBaseLineDots	= 0;
			this.m_iCopyMaxCharHeightDots	= 0;
			this.m_iCopyUnderLineDots		= 0;
		}

		/// <summary>
		/// Acquires a printer configuration.
		/// </summary>
		/// <returns>Printer settings</returns>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objCurrentPrinterSetting;
		}

		/// <summary>
		/// Accumulate printing statistics.
		/// </summary>
		/// <param name="objPrintStruct">Print report</param>
		public virtual void IncrementPrintData(StatisticsPrintStruct objPrintStruct)
		{
			if(objPrintStruct == null)
			{
				return;
			}

			// With no record yet, a copy of the incoming statistics becomes the record.
			if(m_objPrintStruct == null)
			{
				m_objPrintStruct = (StatisticsPrintStruct)objPrintStruct.Clone();
				return;
			}

			m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
			m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
			m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
			m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
			m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
			m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
		}
		#endregion


		#region Protected method

		/// <summary>
		/// Response to the LineFeed
		/// </summary>
		/// <remarks>
		///	In the byte buffer before, cope at the bottom so that it become basic character above the line.
		///	Move line feed value and the amount above the current character. Basic character above the line to divide 
		///	the baseline data. It is memorized to a buffer. After, already it move up to the basic above the line
		///	above even No situation line.Which you become basically or does it. Clear the amount above the basic character line.
		/// 
		/// [Incidentally]
		///	This sample is just double-sized characters are respectively, if taking into account the line feed value 21.
		///	  Space of 9-dot character in initial above the baseline 
		///   21-dot feed value = above line acquisition
		///   21x2 = 42 dots
		///   Acquisition of the above feed = the feed value of 21 * 2 large character-the initial above the baseline = 12 print area from the upper 
		///                                    End feed.
		///   Occasionally is plus less than 12 dots with large characters,   1dot of about move the range. This point is to be considered.
		/// </remarks>
		/// <param name="iLineFeedDots">Line feed amount</param>
		protected virtual void CRLF(int iLineFeedDots)
		{
			int iAddedBelowBaseLineDots = 0;

			// The underline fits in the gap between line spacing and the tallest cell. Only the
			// overflow is added below the baseline. For example, spacing 30, cell 28 and underline
			// 3 add 1.
			if(m_iUnderLineDots != 0){
				int iBaseLineDiff = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				if(iBaseLineDiff <= 0){
					iAddedBelowBaseLineDots = m_iUnderLineDots;
				}else if(iBaseLineDiff < m_iUnderLineDots){
					iAddedBelowBaseLineDots = m_iUnderLineDots - iBaseLineDiff;
				}else{
					iAddedBelowBaseLineDots = 0;
				}
			}

			RotateLineFeedInfo objLineFeedInfo	= new RotateLineFeedInfo();
			objLineFeedInfo.SetLineFeedDots(iLineFeedDots);
			objLineFeedInfo.SetMaxCharHeightDots(m_iMaxCharHeightDots);
			objLineFeedInfo.SetAddedBelowBaseLineDots(iAddedBelowBaseLineDots);
			objLineFeedInfo.SetWidthCursor(m_iWidthCursor);
			objLineFeedInfo.SetAboveBaseLineDots(m_iAboveBaseLineDots);

			objLineFeedInfo.SetInitialBaseLineDots(this.m_iInitialAboveBaseLineDots);
			
			// The page width is the widest line seen since the last flush.
			if(m_iWidthCursor > m_iPageModeWidth)
			{
				m_iPageModeWidth = m_iWidthCursor;
			}

			// The current buffer goes in even when empty, so every RotateLineFeedInfo directly
			// follows the bytes of its line.
			m_listRotateData.Add(m_objBufferData);
			m_listRotateData.Add(objLineFeedInfo);

			this.m_objBufferData = new ByteArray();
			this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			
			m_iWidthCursor		 = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots	 = 0;
			// After the break, the next line's ascent starts from the current character setting,
			// not from the previous line.
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iFeedValue		 = 0;
		}

		/// <summary>
		/// Appending logo command.
		/// </summary>
		/// <param name="strData">Character data for printing</param>
		/// <returns>Logo command</returns>
		protected virtual string AppendLogo(string strData)
		{
			string strLogoTop
				= "\u001B|tL";
			string strLogoBottom
				= "\u001B|bL";

			StringBuilder strWork = new StringBuilder(strData);
			
			int offset = 0;
		
			while((offset = strWork.ToString().IndexOf(strLogoTop)) != -1)
			{
				// The expression offset + len - offset is just the tag length. Each tag is
				// replaced in turn until none remain.
				strWork.Replace(strWork.ToString(offset, offset + strLogoTop.Length - offset),
					m_objCommandCreator.GetLogo(1), 
					offset,
					offset + strLogoTop.Length - offset);
			}

			offset = 0;
		
			while((offset = strWork.ToString().IndexOf(strLogoBottom)) != -1)
			{
				strWork.Replace(strWork.ToString(offset, offset + strLogoBottom.Length - offset),
					m_objCommandCreator.GetLogo(2), 
					offset,
					offset + strLogoBottom.Length - offset);
			}
		
			return strWork.ToString();
		}

		/// <summary>
		/// Insertion of logo command to target position.
		/// </summary>
		/// <param name="strSource">Destination data</param>
		/// <param name="iOffset">Transplant point</param>
		/// <param name="iLogoType">Logotype</param>
		/// <returns>Post-conversion data</returns>
		protected virtual string InsertLogo(string strSource, int iOffset, int iLogoType)
		{
			string strRetStr	= strSource;
			int iType			= iLogoType;
			switch(iType)
			{
				case 1 :
					strRetStr		=  InsertString(strSource, iOffset, 
						m_objCommandCreator.GetLogo(1));
					break;
				case 2 :
					strRetStr		=  InsertString(strSource, iOffset, 
						m_objCommandCreator.GetLogo(2));
					break;
			}
			return strRetStr;
		}
		
		/// <summary>
		/// Insert the letter string within the string.
		/// </summary>
		/// <param name="strSource">Destination data</param>
		/// <param name="iOffset">Insertion point</param>
		/// <param name="strValue">Inserted data</param>
		/// <returns>Character strings inserted</returns>
		protected virtual string InsertString(string strSource,
			int iOffset, string strValue)
		{										
			// iOffset must lie between 0 and strSource.Length. Array.Copy throws when it does not.
			char[] chrTarget = strSource.ToCharArray();
			char[] chrSource = strValue.ToCharArray();
			char[] chrResult = new char[chrTarget.Length + chrSource.Length];

			Array.Copy(chrTarget, 0, chrResult, 0, iOffset);
			Array.Copy(chrSource, 0, chrResult, iOffset, chrSource.Length);
			Array.Copy(chrTarget, iOffset, chrResult, iOffset + chrSource.Length,
				chrTarget.Length - iOffset);

			string strResult = new string(chrResult);

			return strResult;
		}

		/// <summary>
		/// Determines whether the double-byte character c.
		/// </summary>
		/// <param name="cInput">Character determination targets</param>
		/// <returns>
		///	If a double-byte character "true"
		///	If the character and half "false"
		/// </returns>
		protected virtual bool IsTwoByteChar( char cInput ){

			bool blnRet					= false;
			int iCodePageIndex			= ByteArray.GetCodePageIndex(
				m_objCurrentPrinterSetting.GetCharacterSet());
			Encoding objCodingTypeObj	= null;
			Encoder	 objEncoder			= null;
			int iByte					= 0;
			
			// Only code page indices 6, 7, 8 and 14 are checked. In 14 any character of two or
			// more bytes counts. Every other index is single-byte. An encoding error counts as
			// single-byte.
			switch(iCodePageIndex){
				case 6:
				case 7:
				case 8:{
					try{
						char[] oneChar = {cInput};
						objCodingTypeObj = Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex));
						objEncoder = objCodingTypeObj.GetEncoder();
						iByte = objEncoder.GetByteCount(oneChar, 0, oneChar.Length, false);
									
						if( iByte == 2)
						{		
							blnRet = true;
						}
					}
					catch(Exception)
					{ }
					break;
				}
				case 14:{
					try{
						char[] oneChar = {cInput};
						objCodingTypeObj = Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex));
						objEncoder = objCodingTypeObj.GetEncoder();
						iByte = objEncoder.GetByteCount(oneChar, 0, oneChar.Length, false);
						if( iByte >= 2)
						{		
							blnRet = true;
						}
					}
					catch(Exception)
					{ }
					break;
				}
				default:{
					break;
				}
			}	
	
			return blnRet;
		}

		/// <summary>
		/// Initializing character properties.
		/// </summary>
		protected virtual void ResetCharacterAttributes()
		{
			m_bBold					= false;
			m_iUnderLineThickness	= 0;
			m_bItalic				= false;
			m_iColor				= 1;
			m_bReverseVideo			= false;
			m_aiFontSize[0]			= 1;
			m_aiFontSize[1]			= 1;
			m_iAlignment			= -1;
		}
		
		/// <summary>
		/// It creates a command of setting the printer configuration.
		/// </summary>
		/// <param name="objPrinterSetting">Printer settings</param>
		protected virtual void SetPrintSetting(BasePrinterSetting objPrinterSetting)
		{
			long iEqual = 0;
			// On the first call, compare against the start setting and also force the setting's
			// independent properties. Later calls compare against the current setting.
			if(m_objCurrentPrinterSetting == null)
			{
				//Compare to the printer settings at the start of the rotation
				iEqual = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);
				//Comparison the printer settings on the read
				iEqual |= objPrinterSetting.GetIndependentProperties();
				m_objCurrentPrinterSetting = objPrinterSetting;
			}
			else
			{
				//Compare to durability other than the current printer settings
				iEqual = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);

				// The ESC flag and transmitted image size carry over from the previous setting
				// into the new one, so they add up across calls.
				int	iIncludeEscSequence = m_objCurrentPrinterSetting.GetIncludeEscSequence();
				int	iTransmitImageSize	= m_objCurrentPrinterSetting.GetTransmitImageSize();
				
				objPrinterSetting.IncrementTransmitImageSize(iTransmitImageSize);

				m_objCurrentPrinterSetting = objPrinterSetting;

				m_objCurrentPrinterSetting.SetIncludeEscSequence(iIncludeEscSequence);
			}
			//Out of the property exist
			if(iEqual != 0)
			{
				m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(
					iEqual, objPrinterSetting));
			}
		}

		/// <summary>
		/// Set the flag indicating the bold print.
		/// </summary>
		/// <param name="iSlipEmphasis">Slip emphasized printing flag</param>
		public virtual void SetSlipEmphasis(int iSlipEmphasis)
		{
			if(iSlipEmphasis == 1)
			{
				this.m_bSlipEmphasis	= true;
			}
			else
			{
				this.m_bSlipEmphasis	= false;
			}
		}

		/// <summary>
		/// Get the flag indicating whether the bold print + 
		/// </summary>
		/// <returns>
		/// False if a font enhancement print "true" 
		/// </returns>
		protected virtual bool GetSlipEmphasis()
		{
			return m_bSlipEmphasis;
		}
		/// <summary>
		/// The actual characters to output to the buffer (offset-iEnd)
		/// </summary>
		/// <param name="strData">Printing data</param>
		/// <param name="iOffset">Output start position</param>
		/// <param name="iEnd">Output end location</param>
		/// <returns>-1</returns>
		protected virtual int AppendActualStringData(string strData,
			int iOffset, int iEnd)
		{
			if(iOffset != -1)
			{
				// A run that does not fit the string is dropped silently. The return value of -1
				// always marks the run as consumed.
				try{
					m_objBufferData.Append(strData.Substring(iOffset, iEnd - iOffset));
				}
				catch(Exception){
				}
			}
			return -1;
		}

		/// <summary>
		/// At the time of throwing of Exception, part of data that is being processed at present become invalid, 
		///	Buffering before throwing part has a role to discard Exception in the process of backup data.
		/// Save of the print data, the above baseline pixels and timing before converting the rotational behavior. 
		/// </summary>
		protected virtual void SaveRotateData()
		{
			this.m_ListCopyRotateData.Clear();
			this.m_ListCopyRotateData		= null;
			// A shallow clone. The ByteArray entries are shared with the live list, and restoring
			// swaps the list, not the buffers.
			this.m_ListCopyRotateData		= (ArrayList)this.m_listRotateData.Clone();

			this.m_objCopyBufferData		= new ByteArray(m_objBufferData.GetBytes());
			this.m_objCopyBufferData.SetCodePage(
				ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			this.m_iCopyFeedValue			= this.m_iFeedValue;
			this.m_iCopyPageModeHeight		= this.m_iPageModeMaxHeight;
			this.m_iCopyPageModeWidth		= this.m_iPageModeWidth;
			this.m_iCopyWidthCursor			= this.m_iWidthCursor;
			this.m_iCopyCursorPosition		= this.m_iWidthCharCursor;
			this.m_iCopyHeightCursor		= this.m_iHeightCursor;
			this.m_iCopyAboveBaseLineDots	= this.m_iAboveBaseLineDots;
			this.m_iCopyMaxCharHeightDots	= this.m_iMaxCharHeightDots;
			this.m_iCopyUnderLineDots		= this.m_iUnderLineDots;
		}

		/// <summary>
		/// Return to the state of the data save by SaveRotateData method.
		/// </summary>
		public virtual void UndoRotateData()
		{
			this.m_listRotateData.Clear();
			this.m_listRotateData			= null;
			this.m_listRotateData			= (ArrayList)this.m_ListCopyRotateData.Clone();
		
			this.m_objBufferData			= new ByteArray(m_objCopyBufferData.GetBytes());
			this.m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());

			// Undo zeroes the statistics counts instead of restoring them.
			this.m_objPrintStruct.ResetCountData();

			this.m_iFeedValue				= this.m_iCopyFeedValue;
			this.m_iPageModeMaxHeight		= this.m_iCopyPageModeHeight;
			this.m_iPageModeWidth			= this.m_iCopyPageModeWidth;
			this.m_iWidthCursor				= this.m_iCopyWidthCursor;
			this.m_iWidthCharCursor			= this.m_iCopyCursorPosition;
			this.m_iHeightCursor			= this.m_iCopyHeightCursor;
			this.m_iUnderLineDots			= this.m_iCopyUnderLineDots;
			this.m_iMaxCharHeightDots		= this.m_iCopyMaxCharHeightDots;
			this.m_iAboveBaseLineDots		= this.m_iCopyAboveBaseLineDots;

			this.FlushSavedRotateData();
		}

		
		/// <summary>
		/// Interpretation od ESC sequence [ ESC |]
		/// </summary>
		/// <param name="strData">ESC sequence part of the 
		///	character string "ESC |" not included</param>
		/// <param name="iOffset">ESC continuation behind sequence character parsing from start Setting of the 
		///	Offset value</param>
		/// <param name="aiNextOffset">Element 0: Be offset after ESC sequence portion additional Interpreter</param>
		/// <returns>ESC conversion result of the sequence</returns>
		protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset)
		{
			int iNumber						= 0;							//Parsing numbers of the added message
			// The logo type is reset on every call, so the caller sees a logo only for the
			// sequence just parsed.
			m_iLogoType						= 0;							//Add message logotype value
			if(	(strData == null) ||
				(aiNextOffset == null))
			{	
				return new byte[]{};
			}
			if (iOffset > strData.Length - 1)
			{
				return new byte[]{};
			}

			ByteArray objESC				= new ByteArray();
			int iParseNumber				= 0;								//Number of parse logo, the embedded value attribute
			bool bNumFlag					= false;							//Was specified in the amount of logotype
			int	CheckCharacterNumberDigit	= 1;								//Count of target characters
			bool bNextOffsetCountFlag		= true;								//Parsing length of the added message can be counted
			// Always false here. The Create*Command helpers therefore return empty bytes instead
			// of throwing, except where they throw on their own.
			bool bThrowException			= false;							//Exception thrown allow flag if not counting

			try{
				// A leading decimal number is the sequence's parameter. Values past int.MaxValue
				// stop offset counting, and accumulation stops near long.MaxValue / 10 so the long
				// cannot overflow.
				if(char.IsDigit(strData[iOffset])){
					int iIndex		= iOffset;
					long lValue		= 0;
					try{
						while(char.IsDigit(strData[iIndex])){
							iNumber++;
							lValue *= 10;
							lValue += (int)char.GetNumericValue(strData[iIndex]);

							if(lValue > int.MaxValue){
								bNextOffsetCountFlag = false;
								if(lValue >= long.MaxValue / 10){
									break;
								}
							}else{
								iParseNumber = (int)lValue;
							}
							iIndex++;
						}
					}
					catch(Exception){
						// Reaching the end of the string while reading digits consumes just the
						// prefix. The digits are then printed as text.
						aiNextOffset[0] = 1;	
						return objESC.GetBytes();
					}
					CheckCharacterNumberDigit	+= iIndex - iOffset;
					iOffset += iIndex - iOffset;
					bNumFlag					= true;
				}
				else if(strData.Substring(iOffset).StartsWith("tL"))
				{		
					CheckCharacterNumberDigit	+= 2;							//"tL"character length of the added
					bNextOffsetCountFlag		= false;
					m_iLogoType					= 1;							//To be recognized as logo-top
				}
				else if(strData.Substring(iOffset).StartsWith(
					"bL"))
				{				
					CheckCharacterNumberDigit	+= 2;							//"bL"character length of the added
					bNextOffsetCountFlag		= false;
					m_iLogoType					= 2;							//To be recognized as bottom logo
				}
				else if(strData.Substring(iOffset).StartsWith(
					"sL"))
				{
					CheckCharacterNumberDigit	+= 2;							//"sL"character length of the added
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"bC"))
				{	
					CheckCharacterNumberDigit	+= 2;							//"bC"character length of the added
					objESC.Append(this.CreateBoldCommand(true, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"iC"))
				{	
					CheckCharacterNumberDigit	+= 2;							//"iC"character length of the added
					objESC.Append(CreateItalicCommand(true, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"rvC"))
				{	
					CheckCharacterNumberDigit	+= 3;							//"rvC"character length of the added
					objESC.Append(CreateReverseVideoCommand(true, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"tbC"))
				{	
					CheckCharacterNumberDigit	+= 3;							//"tbC"character length of the added
					objESC.Append(CreateSubScriptCommand(true, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"tpC"))
				{	
					CheckCharacterNumberDigit	+= 3;							//"tpC"character length of the added
					objESC.Append(CreateSuperScriptCommand(true, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"cA"))
				{	
					CheckCharacterNumberDigit	+= 2;							//"cA"character length of the added
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"rA"))
				{	
					CheckCharacterNumberDigit	+= 2;							//"rA"character length of the added
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"N"))
				{	
					CheckCharacterNumberDigit	+= 1;							//"N"character length of the added
					objESC.Append(CreateNormalCommand());
					this.ResetCharacterAttributes();
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					"lA"))
				{	
					CheckCharacterNumberDigit	+= 2;							//"lA"character length of the added
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					ESC_BOLD_CANCEL))
				{	
					CheckCharacterNumberDigit	+= 3;							//"!bC"character length of the added
					objESC.Append(CreateBoldCommand(false, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					ESC_ITALIC_CANCEL))
				{	
					CheckCharacterNumberDigit	+= 3;							//"!iC"character length of the added
					objESC.Append(CreateItalicCommand(false, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					ESC_REVERSE_VIDEO_CANCEL))
				{	
					CheckCharacterNumberDigit	+= 4;							//"!rvC"character length of the added
					objESC.Append(CreateReverseVideoCommand(false, bThrowException));
					bNextOffsetCountFlag		= false;
				}	
				else if(strData.Substring(iOffset).StartsWith(
					ESC_SUBSCRIPT_CANCEL))
				{	
					CheckCharacterNumberDigit	+= 4;							//"!tbC"character length of the added
					objESC.Append(CreateSubScriptCommand(false, bThrowException));
					bNextOffsetCountFlag		= false;
				}
				else if(strData.Substring(iOffset).StartsWith(
					ESC_SUPERSCRIPT_CANCEL))
				{	
					CheckCharacterNumberDigit	+= 4;							//"!tpC"character length of the added
					objESC.Append(CreateSuperScriptCommand(false, bThrowException));
					bNextOffsetCountFlag		= false;
				}
			
				// Parameterised commands are parsed only when the number fit into an int, or when
				// there was no number. Otherwise only "R" is recognized, and it consumes just the
				// prefix.
				if(bNextOffsetCountFlag)
				{
					if(strData.Substring(iOffset).StartsWith(
						"P"))
					{	
						CheckCharacterNumberDigit	+= 1;						//"P"character length of the added
					}
					else if(strData.Substring(iOffset).StartsWith(
						"fP"))
					{	
						CheckCharacterNumberDigit	+= 2;						//"fP"character length of the added
					}
					else if(strData.Substring(iOffset).StartsWith(
						"sP"))
					{	
						CheckCharacterNumberDigit	+= 2;						//"sP"character length of the added
					}
					else if(strData.Substring(iOffset).StartsWith(
						"B"))
					{	
						CheckCharacterNumberDigit	+= 1;						//"B"character length of the added
						this.CreateBitmapCommand(iParseNumber, bThrowException); 	//Embedded of bitmap printing
					}
					else if(strData.Substring(iOffset).StartsWith(
						"lF"))
					{	
						CheckCharacterNumberDigit	+= 2;						//"lF"character length of the added
						objESC.Append(CreateFeedLinesCommand(bNumFlag, 
							iParseNumber, bThrowException));						//Embedded of fixed-length feed
						m_objPrintStruct.SetLineFeedCount(iParseNumber);
					}
					else if(strData.Substring(iOffset).StartsWith(
						"uF"))
					{	
						CheckCharacterNumberDigit	+= 2;					//"uF"character length of the added
						objESC.Append(CreateFeedUnitsCommand(
							bNumFlag, iParseNumber, bThrowException)); 									
					}
					else if(strData.Substring(iOffset).StartsWith(
						"rF"))
					{	
						CheckCharacterNumberDigit	+= 2;					//"rF"character length of the added
					}
					else if(strData.Substring(iOffset).StartsWith(
						"E"))
					{	
					
						// "E" embeds raw text of N characters, 1 by default and at most 999, cut
						// to what remains of the string. For example, N=5 with 3 characters left
						// takes 2, because the count is measured from the "E".
						if(!bNumFlag)
						{
							//When number is not specified, minimum byte
							iParseNumber = 1;
						}
						else if(iParseNumber > 999)
						{
							//Limit the length to 999.
							iParseNumber = 999;
						}
						//Shorten the length when the remaining
						//print data is insufficient.
						if(strData.Length <= (iOffset + iParseNumber))
						{
							iParseNumber  = strData.Length - 1 - iOffset; 
						}
						CheckCharacterNumberDigit	+= iParseNumber + 1;
						if(iParseNumber > 0)
						{
							int index = iOffset + 1;
							byte[] objData = null;
							int iCharCode = m_objPrinterCommonProperties.GetCharacterSet();
							char[] chOneChar = strData.ToCharArray(index, iParseNumber);

							Encoding objCodingTypeObj	= null;
							Encoder	 objEncoder			= null;
							int iByte					= 0;

							try{
								// The text is encoded in the properties' character set. If that
								// fails, the system default encoding is used.
								objCodingTypeObj = Encoding.GetEncoding(ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(iCharCode)));
								
								objEncoder = objCodingTypeObj.GetEncoder();
								iByte = objEncoder.GetByteCount(chOneChar, 0, chOneChar.Length, false);
								objData = new byte[iByte];

								objEncoder.GetBytes(chOneChar, 0, chOneChar.Length, objData, 0, false);
							}
							catch(Exception)
							{
								objCodingTypeObj = Encoding.Default;
								objEncoder = objCodingTypeObj.GetEncoder();
								iByte = objEncoder.GetByteCount(chOneChar, 0, chOneChar.Length, false);
								objData = new byte[iByte];

								objEncoder.GetBytes(chOneChar, 0, chOneChar.Length, objData, 0, false);
							}

							objESC.Append(objData);
							m_bESCCommandIncluded = true;
						}
					}
					else if(strData.Substring(iOffset).StartsWith(
						"fT"))
					{	
						if(!bNumFlag)
						{
							iParseNumber = 0;	//Default
						}
						CheckCharacterNumberDigit	+= 2;						//"fT"character length of the added
						byte[] baData				= CreateFontTypefaceCommand(iParseNumber, bThrowException);
						objESC.Append(baData);
					}
					else if(strData.Substring(iOffset).StartsWith(
						"uC"))
					{	
						CheckCharacterNumberDigit	+= 2;						//"uC"character length of the added
						objESC.Append(CreateUnderlineCommand(bNumFlag, 
							iParseNumber, bThrowException));						//Under line embedded
					}
					else if(strData.Substring(iOffset).StartsWith(
						"rC"))
					{	
						CheckCharacterNumberDigit	+= 2;						//"rC"character length of the added
						objESC.Append(CreateColorCommand(bNumFlag,
							iParseNumber, bThrowException));						//Embedded printing color
					}
					else if(strData.Substring(iOffset).StartsWith(
						"sC"))
					{	
						CheckCharacterNumberDigit	+= 2;						//"sC"character length of the added
						objESC.Append(CreateShadingCommand(bNumFlag,
							iParseNumber, bThrowException));						//Embedded shading
					}
					else
					{
						if(strData.Substring(iOffset).StartsWith(
							"C"))
						{	
							CheckCharacterNumberDigit	+= 1;				//"C"character length of the added
							int iHeight = 1;
							int iWidth  = 1;
							// "C" parameters 1 to 4 map to normal, double width, double height and
							// double both. Any other value consumes just the prefix.
							switch(iParseNumber)
							{
								case 1 :
									break;
								case 2 :
									iWidth = 2;
									break;
								case 3 :
									iHeight = 2;
									break;
								case 4 :
									iWidth = 2;
									iHeight = 2;
									break;
								default :
									aiNextOffset[0] = 1;
									return objESC.GetBytes();
							}
							byte[] baData = CreateFontSizeCommand(iHeight, iWidth, 
								bThrowException);
							objESC.Append(baData);
						}
						else if(strData.Substring(iOffset).StartsWith(
							"hC"))
						{
							CheckCharacterNumberDigit	+= 2;				//"hC"character length of the added
							if(!bNumFlag)
							{
								iParseNumber = 1;	//Default
							}
							
							objESC.Append(CreateFontSizeCommand(m_aiFontSize[1],
								iParseNumber, bThrowException));
						}
						else if(strData.Substring(iOffset).StartsWith(
							"vC"))
						{	
							CheckCharacterNumberDigit	+= 2;				//"vC"character length of the added
							if(!bNumFlag)
							{
								iParseNumber = 1;	//Default
							}
							//Default font
							objESC.Append(CreateFontSizeCommand(iParseNumber,
								m_aiFontSize[0], bThrowException));
						}
						else if(strData.Substring(iOffset).StartsWith(
							"fC"))
						{	
							CheckCharacterNumberDigit	+= 2;				//"fC"character length of the added
							objESC.Append(CreateRGBColorCommand(bNumFlag,
								iParseNumber, bThrowException));					//Embedded printing color
						}
						else if(strData.Substring(iOffset).StartsWith(
							"R"))
						{	
							CheckCharacterNumberDigit	+= 1;				//"R"character length of the added
							// A barcode length over nine digits consumes just the prefix.
							if( (iParseNumber > 999999999)	||		
								(iNumber > 9) )
							{
								CheckCharacterNumberDigit = 1;				//In the insufficient embedded data length
							}
							else
							{
								string strAddData
									= strData.Substring(iOffset + 1);

								// A declared length longer than the remaining data is cut to the
								// data. A length of 0 consumes only the sequence header.
								if(strAddData == "" ||
									iParseNumber == 0 ||
									strAddData.Length < iParseNumber)
								{
									if(bThrowException){
										throw new PrinterCommandException(
											106,
											"Embedded data length is shorter than specified length.");
									}
									if(iParseNumber == 0){
										aiNextOffset[0] = CheckCharacterNumberDigit;
										return new byte[0];
									}
									iParseNumber = strAddData.Length;
								}
								if(strAddData.Length > iParseNumber){
									strAddData = strAddData.Substring(0, iParseNumber);
								}					
								byte[] baData = CreateBarCodeCommand(iParseNumber, strAddData, bThrowException);			//Embedded barcode print

								objESC.Append(baData);
								
								// The barcode data characters are added to the consumed length, so
								// parsing resumes after them.
								CheckCharacterNumberDigit += iParseNumber;			
								//Text length of the added
							}
						}
					}
				}
				else{
					if(strData.Substring(iOffset).StartsWith(
						"R"))
					{	
						CheckCharacterNumberDigit	= 1;
					}
				}
			}
			catch(PrinterCommandException objPCE){
				throw objPCE;
			}

			aiNextOffset[0]	= CheckCharacterNumberDigit;
			return objESC.GetBytes();
		}
		
		/// <summary>
		/// Create command bold
		/// </summary>
		/// <param name="bBold">Command bold flag</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command bold</returns>
		protected virtual byte[] CreateBoldCommand(bool bBold, 
			bool bThrowException)
		{
			int iStation			= m_objCurrentPrinterSetting.GetStation();
			bool bCapStnBold		= m_objPrinterCommonProperties.
				GetCapStnBold(iStation);
			if(!bCapStnBold)
			{
				return new byte[0];
			}

			int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();

			// OCR-B typeface cannot be made bold. Turning bold off is still allowed.
			if(m_objCurrentPrinterSetting.GetFontTypeface() != 0 
				&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if(bBold)
				{
					return new byte[0];
				}
			}

			m_bBold = bBold;
			
			return m_objCommandCreator.GetCommandBold(fontIndex, m_bBold, 
				m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation);					
		}	

		/// <summary>
		/// Create command italic
		/// </summary>
		/// <param name="bItalic">Command italic flag</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command italic</returns>
		protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
			int iStation			= m_objCurrentPrinterSetting.GetStation();
			bool bCapStnItalic		= m_objPrinterCommonProperties.GetCapStnItalic(iStation);
			if(!bCapStnItalic)
			{
				return new byte[0];
			}

			this.m_bItalic = bItalic;

			// Italic only updates the flag and emits no bytes.
			return new byte[0];
		}

		/// <summary>
		/// Create command ReverseVideo.
		/// </summary>
		/// <param name="bReverseVideo">Field to specify the inverted printing </param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command ReverseVideo</returns>
		protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
			int iStation			= m_objCurrentPrinterSetting.GetStation();
			bool bCapReverseVideo	= m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation);
			if(!bCapReverseVideo)
			{
				return new byte[0];
			}

			if(m_objCurrentPrinterSetting.GetFontTypeface() != 0 
				&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if(bReverseVideo)
				{
					return new byte[0];
				}
			}

			this.m_bReverseVideo = bReverseVideo;
			
			return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
		}

		/// <summary>
		/// Create command SubScript.
		/// </summary>
		/// <param name="bSubScript">Subscripting print to specify the field</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command SubScript.</returns>
		protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{
			return new byte[0];
		}

		/// <summary>
		/// Create command SuperScript.
		/// </summary>
		/// <param name="bSuperScript">Superscript print to specify the field</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command SuperScript.</returns>
		protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{
			return new byte[0];
		}

		/// <summary>
		/// Create command Alignment.
		/// </summary>
		/// <param name="iAlignment">Alignment</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command Alignment</returns>
		protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{
			int iStation				= m_objCurrentPrinterSetting.GetStation();
			bool bCapAlignment			= m_objDeviceCapabilityStruct.GetCapAlignment(iStation);
			if(!bCapAlignment)
			{
				return new byte[0];
			}

			ByteArray objAlignment		= new ByteArray();
			int iPrintLineFeedDot		= m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation);

			bool bLineSpacingZero		= (iPrintLineFeedDot == 0);

			// Alignments -2 and -3 start a new line with CR when text is already on the line and
			// the device allows zero line spacing.
			if(iAlignment == -2 ||
				iAlignment == -3)
			{
				if(m_iWidthCharCursor != 0){
					if(bLineSpacingZero){
						objAlignment.Append("\r");
					}
				}
			}

			objAlignment.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));
			this.m_iAlignment = iAlignment;

			return objAlignment.GetBytes();
		}

		/// <summary>
		/// Create command Normal.
		/// </summary>
		/// <returns>Command Normal</returns>
		protected virtual byte[] CreateNormalCommand()
		{
			ByteArray objNormal		= new ByteArray();

			try{
				int iStation				= m_objCurrentPrinterSetting.GetStation();
				bool bThrowException		= false;
				bool bLineSpacingZero		= 
					(m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

				// Restores every attribute that differs from the defaults. The order follows the
				// printer command sequence. Failures are dropped, so the reset never aborts a
				// print.
				if(m_iAlignment != -1){
					if(m_iWidthCharCursor != 0){
						if(bLineSpacingZero){
							objNormal.Append("\r");
							m_iWidthCharCursor = 0;
						}
					}
				}

				int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				if(m_objCurrentPrinterSetting.GetFontTypeface() == 0)
				{
					objNormal.Append(m_objCommandCreator.GetCommandFont(fontIndex, false,
						0, 1, 1, iStation));
				}
				if(m_bBold)
				{
					objNormal.Append(CreateBoldCommand(false, bThrowException));
				}
				if(m_iUnderLineThickness != 0)
				{
					objNormal.Append(CreateUnderlineCommand(true, 0, bThrowException));
				}
				if(m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					objNormal.Append(CreateFontSizeCommand(1, 1, bThrowException));
				}
				if(m_bItalic)
				{
					objNormal.Append(CreateItalicCommand(false, bThrowException));
				}
				
				objNormal.Append(CreateRGBColorCommand(true, 0, bThrowException));
				if(m_iColor != 1)
				{
					objNormal.Append(this.CreateColorCommand(true, 1, bThrowException));
				}
				if(m_bReverseVideo)
				{
					objNormal.Append(this.CreateReverseVideoCommand(false,bThrowException));
				}
				objNormal.Append(this.CreateAlignmentCommand(-1, bThrowException));
				objNormal.Append(m_objCommandCreator.GetCommandLeftMargin(0, iStation));
			}
			catch(PrinterCommandException)
			{
				//Cancel the embedded command ESC sequences
			}
			return objNormal.GetBytes();
		}

		/// <summary>
		/// Attribute analysis processing of barcode.
		/// </summary>
		/// <remarks>
		///	Result of output to iOffset value is a value of end of the pass to ParseBarCodeAttribute method.
		///	<br>
		///	Parsing section of the attribute barcode.
		///	Such as "s ... h ... w ... a ... t ... d ...". Although fine, were this attribute of ... portion
		///	to acquire the number. An error occurs if it is not numeric. Continue parsing and return it if normal. 0-time is an
		///	error. ... d part of this leads to the positions of the barcode data that is inserted after that.
		/// </remarks>
		/// <param name="strData">Analysis targets</param>
		/// <param name="strParseStart">Parsing start distinction position</param>
		/// <param name="strParseEnd">Analysis end section Positions</param>
		/// <param name="iOffset">Output offset value</param>
		/// <returns>Parsing results</returns>
		protected virtual int ParseBarCodeAttribute(string strData,
			string strParseStart, string strParseEnd, ref int iOffset)
		{
			if(iOffset < 0){
				return -1;
			}

			// Each key must sit exactly at iOffset. A miss sets iOffset to -1, so every later call
			// returns -1 straight away.
			if(strData.IndexOf(strParseStart, iOffset) != iOffset){
				iOffset = -1;
				return -1;
			}

			int iStart	= strData.IndexOf(strParseStart, iOffset) +
				strParseStart.Length - 1;
			int iEnd	= strData.IndexOf(strParseEnd, iOffset);

			if(iStart < 0 ||
				iEnd < iStart){
				iOffset = -1;
				return -1;
			}

			// The value is the text between the key and the next key. For example, "s104h" gives
			// 104, and iOffset moves to the 'h'.
			string strWork = strData.Substring(iStart + 1, iEnd - iStart - 1);
			try
			{
				int iRet	= int.Parse(strWork);	
				iOffset		= iEnd;
				return iRet;
			}
			catch{
				iOffset = -1;
				return -1;
			}
		}

		/// <summary>
		/// Create command BarCode.
		/// </summary>
		/// <param name="iNumber">The number of digits</param>
		/// <param name="strAttribute">Attributes</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command BarCode</returns>
		protected virtual byte[] CreateBarCodeCommand(int iNumber,
			string strAttribute, bool bThrowException)
		{
			int iStation				= m_objCurrentPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			bool bCapStnBarcode			= m_objPrinterCommonProperties.
				GetCapStnBarCode(iStation);
			if(!bCapStnBarcode)
			{
				if(bThrowException){
					throw new PrinterCommandException(
						111,
						"Barcode print is not supported.");
				}
				return new byte[0];
			}

			int iOffset					= 0;
			
			// The attribute must run from "s" to a final "e". The barcode data sits between the
			// "d" key and that "e".
			if(!strAttribute.StartsWith("s") ||
				!strAttribute.EndsWith("e"))
			{
				if(bThrowException){
					throw new PrinterCommandException(
						106,
						"Embedded attribute is invalid. "
						+"It does not match the attribute specification.");
				}
				return new byte[0];
			}

			int iSymbology				= this.ParseBarCodeAttribute(
				strAttribute, "s", "h", ref iOffset);
			int iHeight					= this.ParseBarCodeAttribute(
				strAttribute, "h", "w", ref iOffset);
			int iWidth					= this.ParseBarCodeAttribute(
				strAttribute, "w", "a", ref iOffset);
			int iAlignment				= this.ParseBarCodeAttribute(
				strAttribute, "a", "t", ref iOffset);
			int iTextPosition			= this.ParseBarCodeAttribute(
				strAttribute, "t", "d", ref iOffset);

			int iDataOffset = iOffset;
			int iEnd = strAttribute.Length - 1;

			if(	iSymbology < 0				||
				iHeight <= 0				||
				iWidth <= 0					||
				iDataOffset < 0				||
				iEnd < 0					||
				iDataOffset > iEnd
			  ) 
			{
				if(bThrowException)
				{
					throw new PrinterCommandException(
						106,
						"Embedded attribute is invalid. "
						+"It does not match the attribute specification.");
				}
				return new byte[0];
			}

			string strBarCodeData =	strAttribute.Substring(
				iDataOffset + 1, iEnd - iDataOffset - 1);

			int iRotationMode	= m_objCurrentPrinterSetting.GetRotationMode();
			BaseBarCodeCommandCreator objCommandCreator = null;
			BarCodeCommandStruct objBarCodeCommandStruct = null;

			try{
				m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
				objCommandCreator
					= m_objCommonPrinterService.CreateBarCodeInstance(
						iStation, iHeight, iWidth, iAlignment, iTextPosition,
						iRotationMode);

				byte[] baData	= m_objCommonPrinterService.ConvertBarCodeData(
						strBarCodeData, iSymbology);

				objBarCodeCommandStruct = objCommandCreator.CreateBarCodeCommand(
					iSymbology, baData, false);	

				// The barcode goes through AppendBarcodeData, so the returned bytes are always
				// empty. The commands are in the rotate list instead.
				this.AppendBarcodeData(objBarCodeCommandStruct, 
					m_objCurrentPrinterSetting, m_objPrinterCommonProperties);

			}
			catch(IllegalParameterException){
				if(bThrowException){
					throw new PrinterCommandException(
						106,
						"Embedded attribute is invalid. "
						+"It does not match the attribute specification.");
				}
				return new byte[0];
			}catch(PrintBarCodeException){
				if(bThrowException){
					throw new PrinterCommandException(
						106,
						"Embedded attribute is invalid. "
						+"It does not match the attribute specification.");
				}
				return new byte[0];
			}catch(Exception){
				if(bThrowException){
					throw new PrinterCommandException(-1, "CommonRotatePrint.CreateBarCodeCommand.getCommand");
				}
				return new byte[0];
			}
		
			return new byte[0];
		}

		/// <summary>
		/// Create command Bitmap.
		/// </summary>
		/// <param name="iNumber">Bitmap registration #</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command Bitmap</returns>
		protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			int iStation			= m_objCurrentPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			bool bCapStnBitmap		= m_objPrinterCommonProperties.GetCapStnBitmap(iStation);
			if(!bCapStnBitmap)
			{
				return new byte[0];
			}

			// Bitmap numbers 1 to 20 are accepted. Any other number, or station 4, produces
			// nothing.
			if(iNumber < 1 ||
				iNumber > 20)
			{
				return new byte[0];
			}

			int iMode = GetModeDirection();
			if(	iMode != PrinterConst.PTR_RP_LEFT90 &&
				iMode != PrinterConst.PTR_RP_RIGHT90)
			{
				return new byte[0];
			}

			//In the slip
			if(iStation == 4)
			{
				return new byte[0];
			}

			ByteArray objBitmap = new ByteArray();

			// The newline is put into a local buffer that is never returned.
			if(this.m_iWidthCharCursor != 0)
			{
				objBitmap.Append("\n");
			}

			objBitmap.Append(this.CreateAlignmentCommand(-1, bThrowException));
			
			try
			{
				SidewayPrintImageStruct objSwitchBitmap = m_objSetBitmap.GetSidewayPrintImageStruct(
					iNumber, iMode);
				this.AppendBitmapData(objSwitchBitmap, m_objCurrentPrinterSetting,
					m_objPrinterCommonProperties);
				m_objPrintStruct.SetCharPrintedCount(
					objSwitchBitmap.GetDotHeight(), objSwitchBitmap.GetDotHeight(),
					objSwitchBitmap.GetDotWidth(),
					m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
					m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
					m_objCurrentPrinterSetting.GetLineSpacing());
			}
			catch(PrinterCommandException objPCE)
			{
				throw objPCE;
			}
			catch(Exception){
			}
			return new byte[0];
		}

		/// <summary>
		/// Create command FeedLines.
		/// </summary>
		/// <param name="bNumFlag">Was specified in the amount of logo type flag</param>
		/// <param name="iNumber">The number of lines to feed</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command FeedLines</returns>
		protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber,
			bool bThrowException)
		{
			ByteArray objFeedLines			= new ByteArray();

			if(!bNumFlag)
			{
				iNumber	= 1;
			}
			// Values above 10000 become 9999. Exactly 10000 passes unchanged.
			if(iNumber > 10000)
			{
				iNumber = 9999;
			}
			int iWork = iNumber * m_objCurrentPrinterSetting.GetLineSpacing();

					
			if( m_iHeightCursor + iWork > m_iPageModeMaxHeight )
			{
				throw new PrinterCommandException(
					106,
					1004,
					"The print data is sticking out of the valid print area.");
			}

			m_iHeightCursor	+= iWork;
			objFeedLines.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));
			m_iWidthCharCursor = 0;
			return objFeedLines.GetBytes();
		}

		/// <summary>
		///Create command FeedUnits.
		/// </summary>
		/// <param name="bNumFlag">Was specified in the amount of logo type flag</param>
		/// <param name="iNumber">Number of line feeds by units</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command FeedUnits</returns>
		protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber,
			bool bThrowException)
		{
			int iStation					= m_objCurrentPrinterSetting.GetStation();
			if(iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			ByteArray objFeedUnits			= new ByteArray();

			if(!bNumFlag)
			{
				iNumber	= 1;
			}
			else if(iNumber > 9999)
			{
				iNumber = 9999;
	}
            // The unit count is converted from the map mode to dots at the station's vertical
            // resolution before the page-height check.
            int iFeedValue = UnitConversion.ConvertMapToDot(iNumber,
                m_objPrinterCommonProperties.GetMapMode(),
				m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));

			if(m_iHeightCursor + iFeedValue
					> m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(
					106,
					1004,
					"The print data is sticking out of the valid print area.");
			}

			m_iHeightCursor		+= iFeedValue;

			objFeedUnits.Append(m_objCommandCreator.GetCommandUnitFeed(iFeedValue));
			m_iWidthCharCursor	 = 0;

			return objFeedUnits.GetBytes();
		}

		/// <summary>
		/// Create command FontTypeface.
		/// </summary>
		/// <param name="iNumber">Font Number</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command FontTypeface</returns>
		protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			int iStation						= m_objCurrentPrinterSetting.GetStation();
			
			String[] strFontTypeface			= m_objPrinterCommonProperties.GetFontTypefaceList();

			if((strFontTypeface == null) ||
				(strFontTypeface.Length == 0))
			{
				return new byte[0];
			}

			// Number 0 means the default font. 1..n index the typeface list starting from 1.
			if(iNumber <  0 || iNumber > strFontTypeface.Length)
			{
				return new byte[0];
			}

			ByteArray objCreateFontTypeface			= new ByteArray();

			// Switching to or from OCR-B changes the printer font. Returning to the default
			// re-emits every active attribute, which had been suppressed under OCR-B.
			if(m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") 
				|| ((iNumber >= 1)
				&& strFontTypeface[iNumber - 1].Equals("OCR-B")))
			{
				int iQuality		= 0;
				if(m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
				{
					iQuality = 1;
				}
				
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);

				if(iNumber == 0)
				{
					int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();

					m_objCurrentPrinterSetting.SetFontTypefaceName("");
					objCreateFontTypeface.Append(m_objCommandCreator.GetCommandFont(
						fontIndex, m_bBold, m_iUnderLineThickness,
						m_aiFontSize[1], m_aiFontSize[0], iStation));
					objCreateFontTypeface.Append(m_objCommandCreator.GetCommandQuality(
						iQuality, iStation));
					objCreateFontTypeface.Append(this.CreateBoldCommand(m_bBold, bThrowException));
					objCreateFontTypeface.Append(this.CreateUnderlineCommand(
						true, m_iUnderLineThickness, bThrowException));
					objCreateFontTypeface.Append(this.CreateFontSizeCommand(
						m_aiFontSize[1], m_aiFontSize[0], bThrowException));
					objCreateFontTypeface.Append(this.CreateReverseVideoCommand(
						m_bReverseVideo, bThrowException));
				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontTypeface[iNumber - 1]);

					objCreateFontTypeface.Append(m_objCommandCreator.GetCommandFontType(
						1, iStation));
					objCreateFontTypeface.Append(m_objCommandCreator.GetCommandQuality(
						1, iStation));
				}
			}
			else
			{
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);

				if(iNumber >= 1)
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontTypeface[iNumber - 1]);
				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
				}

				return new byte[0];
			}
			return objCreateFontTypeface.GetBytes();
		}

		/// <summary>
		/// Create command Underline.
		/// </summary>
		/// <param name="bNumFlag">Was specified in the amount of logo type flag</param>
		/// <param name="iNumber">Number of lines to underline</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command Underline.</returns>
		protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			int iStation					= m_objCurrentPrinterSetting.GetStation();
			int iThicknessMax				= m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);	
			bool bCapStnThickness			= iThicknessMax > 0;
			if(!bCapStnThickness)
			{
				return new byte[0];
			}

			if(!bNumFlag)
			{
				iNumber = 1;
			}
			if(iNumber > iThicknessMax)
			{
				iNumber = iThicknessMax;
			}

			// OCR-B allows only turning the underline off.
			if(m_objCurrentPrinterSetting.GetFontTypeface() != 0 
				&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B")
				&& iNumber != 0)
			{
				return new byte[0];
			}
			
			int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();

			ByteArray objCreateUnderline	= new ByteArray();

			objCreateUnderline.Append(m_objCommandCreator.GetCommandUnderline(
				fontIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iStation));

			this.m_iUnderLineThickness		= iNumber;

			return objCreateUnderline.GetBytes();
		}

		/// <summary>
		/// Create command Color.
		/// </summary>
		/// <param name="bNumFlag">Was specified in the amount of logo type flag</param>
		/// <param name="iNumber">Color registration numbers</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command Color</returns>
		protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			if(!bNumFlag)			
			{
				iNumber	= 2; 
			}
			int iStation					= m_objCurrentPrinterSetting.GetStation();

			if(m_objCurrentPrinterSetting.GetFontTypeface() != 0 
				&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B")
				&& (iNumber != 1))
			{
				return new byte[0];
			}

			ByteArray objCreateColor		= new ByteArray();

			objCreateColor.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
			this.m_iColor					= iNumber;

			return objCreateColor.GetBytes();
		}

		/// <summary>
		/// Create command Shading.
		/// </summary>
		/// <param name="bNumFlag">Was specified in the amount of logo type flag</param>
		/// <param name="iNumber">Shaded record number</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command Shading.</returns>
		protected virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			int iStation					= m_objCurrentPrinterSetting.GetStation();
			bool bCapShading				= 
				m_objDeviceCapabilityStruct.GetCapShading(iStation);
			if(!bCapShading)
			{
				return new byte[0];
			}
			return new byte[0];
		}

		/// <summary>
		/// Create command FontSize.
		/// </summary>
		/// <param name="iHeight">Character height after conversion</param>
		/// <param name="iWidth">Character width after conversion</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command FontSize</returns>
		protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
			int iStation						= m_objCurrentPrinterSetting.GetStation();

			//For normal, changed.
			if(iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation) ||
				iWidth < 1  || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
			{
				if(iHeight == 0){
					iHeight = 1;
				}else if(iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation)){
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
				}else if(iHeight < 0){
					return new byte[0];
				}
				
				if(iWidth == 0){
					iWidth = 1;
				}else if(iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation)){
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
				}else if(iWidth < 0){
					return new byte[0];
				}
			}

			if(m_objCurrentPrinterSetting.GetFontTypeface() != 0 
				&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if(iHeight != 1 || iWidth != 1)
				{
					return new byte[0];
				}
			}

			int fontIndex = m_objCurrentPrinterSetting.GetFontIndex();

			ByteArray objCreateFontSize = new ByteArray();

			objCreateFontSize.Append(m_objCommandCreator.GetCommandFontSize(fontIndex,
				m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));
			m_aiFontSize[0]	 = iWidth;
			m_aiFontSize[1]	 = iHeight;

			return objCreateFontSize.GetBytes();
		}

		/// <summary>
		/// Create command RGBColor.
		/// </summary>
		/// <param name="bNumFlag">Was specified in the amount of logo type flag</param>
		/// <param name="iNumber">RGB printing color Color</param>
		/// <param name="bThrowException">The occurrence of an error requested whether an exception</param>
		/// <returns>Command RGBColor.</returns>
		protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			return new byte[0];
		}
		
		/// <summary>
		/// GetESCCommandIncluded
		/// </summary>
		/// <returns>SetESCCommandIncluded</returns>
		public virtual bool GetESCCommandIncluded()
		{
			return m_bESCCommandIncluded;
		}

		/// <summary>
		/// CommonRotatePrintfor currently, PrintManager.
		/// </summary>
		/// <returns>CommonRotatePrintfor currently, PrintManager.</returns>
		public bool GetSlipRotateFont()
		{
			return m_bSlipRotateFont;
		}

		/// <summary>
		/// CommonRotatePrint SlipRotateFontType for PrintManager 
		///	for currently, PrintManager of CommonRotatePrint.
		/// </summary>
		/// <returns>CommonRotatePrintfor currently, PrintManager.</returns>
		public int GetSlipRotateFontType()
		{
			return m_iSlipRotateFontType;
		}

		/// <summary>
		/// CommonRotatePrintfrom PrintManager.
		/// <param name="bSet">Width and height exchange flag</param>
		/// </summary>
		public void SetSlipRotateFont(bool bSet )
		{
			m_bSlipRotateFont = bSet;
		}

		/// <summary>
		/// CommonRotatePrintfrom PrintManager.
		/// Align and store the height of the font to the current storage status
		///	for align and store the width of font. 
		///</summary>
		///<param name="iFontType">Font type</param>
		public void SetSlipRotateFontType(int iFontType)
		{
			// Only font types 0 and 1 are stored. Other values leave the setting unchanged.
			if(iFontType == 0 ||
				iFontType == 1){
				m_iSlipRotateFontType	=iFontType;
			}
		}

		#endregion
	}
}
