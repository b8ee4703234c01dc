/*
 * Lays out text, embedded escape sequences, barcodes and bitmaps for a printer's page mode and
 * turns them into command bytes. Each public Append call installs the printer setting through
 * SetPrintSetting and resets the cursors. It then measures content in dots against the print area,
 * whose line length and vertical extent swap with the print direction. Characters and attribute
 * commands collect in m_objBufferData; CRLF wraps that buffer with direction, position and feed
 * commands and adds it to m_listPageModeData, which GetPageModeData later joins behind a
 * print-area command. The image source, printer service, device capability and command creator
 * must be set before appending, because the layout paths call into them.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.stat;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
	/// Page-mode layout engine whose Create* methods each return the printer bytes for one
	/// attribute or position. All of them are virtual, so a derived class can replace any single
	/// command while the line-breaking and feed accounting here stay the same.
	/// </summary>
	public class CommonPageModeArea : BasePageModeArea
	{
		//ESC付き文字列
        protected const string ESC_BOLD_CANCEL = "!bC";
        /// <summary>
        /// CheckESC compares these cancel suffixes, and the bold one above, with the leading "ESC
        /// |" already skipped. Their lengths are added to the shift count, so "!rvC" consumes four
        /// characters and "!bC" consumes three.
        /// </summary>
        protected const string ESC_ITALIC_CANCEL = "!iC";
        protected const string ESC_REVERSE_VIDEO_CANCEL = "!rvC";
        protected const string ESC_SUBSCRIPT_CANCEL = "!tbC";
        protected const string ESC_SUPERSCRIPT_CANCEL = "!tpC";
        
		/// <summary>
		/// Page-mode station given to InitializePageMode. CRLF, InitializePositionSetting and
		/// CreateHorizontalPositionCommand look up baseline and dpi with it, while the append paths
		/// use the station of the current printer setting instead.
		/// </summary>
		protected int					m_iStationIndex;
        /// <summary>
        /// Density flag from InitializePageMode. A value of 1 doubles the line length, the
        /// horizontal cursor and unit-0 glyph widths in AppendPrintData, and halves centered and
        /// right-aligned positions in CreateHorizontalPositionCommand. A value of 0 makes
        /// CreateVerticalPositionCommand subtract one dot.
        /// </summary>
        protected int					m_iDensity;

        /// <summary>
        /// Page size from InitializePageMode; in this class it is only copied into and restored
        /// from the snapshot, and layout uses the print area below instead.
        /// </summary>
        protected int					m_iPageModeWidth;
        protected int					m_iPageModeHeight;

        /// <summary>
        /// Print area from SetPageModeArea. For directions 1 and 3 the width is the line length and
        /// the height is the vertical extent; for 2 and 4 the roles swap, and every method that
        /// checks bounds repeats that choice.
        /// </summary>
        protected int					m_iPageModePrintAreaX;
        protected int					m_iPageModePrintAreaY;
        protected int					m_iPageModePrintAreaWidth;
        protected int					m_iPageModePrintAreaHeight;

        /// <summary>
        /// Caller-set start offsets. The vertical one seeds m_iHeightCursor and the first-line
        /// vertical position command in CRLF. The horizontal one seeds m_iWidthCursor when no
        /// alignment is active and is used for left-aligned first lines.
        /// </summary>
        protected int					m_iHorizontalPosition;
        protected int					m_iVerticalPosition;
        /// <summary>
        /// m_iWidthCursor is the number of dots already used on the current line, and 0 means the
        /// line is empty, which many checks rely on. m_iWidthCharCursor counts characters placed
        /// and decides whether alignment and normal commands first emit a carriage return.
        /// </summary>
        protected int					m_iWidthCursor;
        protected int					m_iWidthCharCursor;
        /// <summary>
        /// Dots consumed vertically since the last position reset; each check compares it with the
        /// vertical extent of the print area before content is committed.
        /// </summary>
        protected int					m_iHeightCursor;
        /// <summary>
        /// Tallest glyph on the current line, as height times the vertical multiplier. It is
        /// compared with m_iFeedValue to grow the line, and with the line spacing in CRLF's
        /// underline feed.
        /// </summary>
        protected int	                m_iMaxCharHeightDots;
        /// <summary>
        /// Vertical feed already reserved for the current line and already counted in
        /// m_iHeightCursor; a taller glyph later on the same line adds only the difference.
        /// </summary>
        protected int					m_iFeedValue;
        /// <summary>
        /// Extra dots reserved below the line for underline, equal to thickness plus one, so
        /// thickness 2 reserves 3; CRLF turns this into extra feed.
        /// </summary>
        protected int					m_iUnderLineDots;
        /// <summary>
        /// Attribute state mirrored from the commands emitted, so resets and re-issued font
        /// commands carry the current bold, underline, size, color and reverse values.
        /// ResetCharacterAttributes restores the defaults without emitting bytes.
        /// </summary>
        protected bool					m_bBold;
        protected int					m_iUnderLineThickness;
        protected bool					m_bItalic;
        protected int					m_iColor;
        protected bool					m_bReverseVideo;
        /// <summary>
        /// Alignment state. It is -1 after the constructor or ResetCharacterAttributes, and is
        /// otherwise set by alignment sequences, CreateAlignmentCommand or AppendBarcodeData. CRLF
        /// and CreateHorizontalPositionCommand use it to place each line.
        /// </summary>
        protected int					m_iAlignment;
        protected int					m_iFontTypeFaceList;

        /// <summary>
        /// Snapshot of layout state written by SavePageModeData, read back by UndoPageModeData and
        /// zeroed by FlushSavedPageModeData.
        /// </summary>
        protected int					m_iCopyPageModeWidth;
        protected int					m_iCopyPageModeHeight;
        protected int					m_iCopyFeedValue;
        protected int					m_iCopyWidthCursor;
        protected int					m_iCopyCursorPosition;
        protected int					m_iCopyHeightCursor;
        protected int					m_iCopyAboveBaseLineDots;
        protected int					m_iCopyMaxCharHeightDots;
        protected int					m_iCopyUnderLineDots;
        protected int                   m_iCopyPrintDirection;		

        /// <summary>
        /// SetPrintDirection shifts the current value into the old one, and
        /// CreatePrintDirectionCommand emits a direction command only when the two differ; both
        /// start at -1.
        /// </summary>
        protected int					m_iDirection = -1;			// 1:Left to Right (0 degrees), 2:Bottom to Top (90 degrees), 3:Right to Left (180 degrees), 4 :Top to Bottom (270 degrees)
        protected int					m_iDirectionOld = -1;		// 1:Left to Right (0 degrees), 2:Bottom to Top (90 degrees), 3:Right to Left (180 degrees), 4 :Top to Bottom (270 degrees)


        /// <summary>
        /// Metrics of the font used by the most recent printable character; they are zeroed at the
        /// start of each text append.
        /// </summary>
        protected int					m_iCurrentFontWidth;
        protected int					m_iCurrentFontHeight;
        protected int					m_iCurrentFontUnit;


        /// <summary>
        /// Ascent and descent of the current line in dots. The initial 21 and 3 apply only until
        /// SetDeviceCapability or SetStartSetting loads the device baseline. Both values are reset
        /// at each line start and in CRLF.
        /// </summary>
        protected int					m_iAboveBaseLineDots = 21;
        protected int					m_iBelowBaseLineDots = 3;
        /// <summary>
        /// Running baseline in dots. InitializePositionSetting seeds it with the device baseline
        /// and AppendPrintData adds the vertical position. CRLF advances it by the ascent overflow
        /// plus the feed, and stops committing lines once it would pass the vertical extent.
        /// </summary>
        protected int					m_iCurrentBaseLine;

        /// <summary>
        /// True until CRLF has committed the first line of the current append; only that line
        /// carries the direction, the vertical position and the left-aligned horizontal offset.
        /// </summary>
        protected bool					m_bFirstLine;

        /// <summary>
        /// When set through SetEmphasis(1), GetPageModeData emits a bold command right after the
        /// print-area command, ahead of all stored lines.
        /// </summary>
        protected bool					m_bEmphasis = false;

        /// <summary>
        /// Magnification multipliers, with index 0 for width and index 1 for height.
        /// CreateFontSizeCommand writes them, and glyph measurement multiplies by them.
        /// </summary>
        protected int[]				m_aiFontSize = {1, 1};		// width, height

        protected DeviceCapabilityStruct			m_objDeviceCapabilityStruct;
        protected PrinterCommonProperties			m_objPrinterCommonProperties;

        /// <summary>
        /// Start and current printer settings. SetPrintSetting compares each new setting with the
        /// current one, or with the start setting the first time, to decide which setting commands
        /// to emit.
        /// </summary>
        protected BaseCommandCreator				m_objCommandCreator;
        protected BasePrinterSetting				m_objStartPrinterSetting;
        protected BasePrinterSetting				m_objCurrentPrinterSetting;
        protected BaseSetBitmap						m_objSetBitmap;

        protected CommonPrinterService				m_objCommonPrinterService;

		protected StatisticsPrintStruct				m_objPrintStruct;

        /// <summary>
        /// m_listPageModeData holds one ByteArray per committed line in output order, and
        /// GetPageModeData skips any element that is not a ByteArray. m_objBufferData holds the
        /// bytes of the line being built; each time it is committed it is replaced and the code
        /// page is set again.
        /// </summary>
        protected ArrayList							m_listPageModeData;
        protected ByteArray							m_objBufferData;
        protected ArrayList							m_listCopyPageModeData;
        protected ByteArray							m_objCopyBufferData;
		
        /// <summary>
        /// Set when a command builder emits a line feed, a unit feed or a carriage return.
        /// </summary>
        protected bool m_bESC_LineFeed;
        /// <summary>
        /// Last command bytes produced for each attribute. GetAttributeCommand replays them before
        /// barcodes and bitmaps, and the normal sequence in CheckESC sets them all to null.
        /// </summary>
        protected byte[] m_abyAttributeBold;
        protected byte[] m_abyAttributeItalic;
        protected byte[] m_abyAttributeReverse;
        protected byte[] m_abyAttributeFontSize;
        protected byte[] m_abyAttributeAlignment;
        protected byte[] m_abyAttributeUnderline;
        protected byte[] m_abyAttributeCustomColor;
        protected byte[] m_abyAttributeRGBColor;
        protected byte[] m_abyAttributeShading;
        
		/// <summary>
		/// Strike-through state; its enable and double-height flags are driven by the stC, !stC, C,
		/// vC and N sequences.
		/// </summary>
		protected ESC_StrikeThrough m_objESCStrikeThrough = new ESC_StrikeThrough();

		/// <summary>
		/// Color 1 and alignment -1 are the defaults that ResetCharacterAttributes returns to. The
		/// lists and buffers are created here so that appends can start without a flush.
		/// </summary>
		public CommonPageModeArea()
		{  
            m_iColor = 1;
            m_iAlignment = -1;

            m_listPageModeData = new ArrayList();
            m_objBufferData = new ByteArray();
            m_listCopyPageModeData = new ArrayList();
            m_objCopyBufferData = new ByteArray();

		}


		#region common

		/// <summary>
		/// Provides the source of page-mode bitmap structures used by CreateBitmapCommand; a null
		/// argument throws IllegalParameterException and keeps the previous value.
		/// </summary>
		public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
		{
			if (objSetBitmap == null)
			{
				// IllegalParameter
				// [objSetBitmap]
				throw new IllegalParameterException(1004, "objSetBitmap");
			}
			
			this.m_objSetBitmap = objSetBitmap;
		}

		/// <summary>
		/// Printer service used to build barcode commands for embedded barcode sequences; null is
		/// rejected with IllegalParameterException.
		/// </summary>
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			if (objCommonPrinterService == null)
			{
				// IllegalParameter
				// [objCommonPrinterService]
				throw new IllegalParameterException(1004, "objCommonPrinterService");
			}
			
			this.m_objCommonPrinterService = objCommonPrinterService;
		}

		/// <summary>
		/// Loads the device baseline into the ascent only when the start setting is already known.
		/// SetStartSetting does the same in the other order, so either setter may be called first.
		/// </summary>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapabilityStruct)
		{
			if (objDeviceCapabilityStruct == null)
			{
				// IllegalParameter
				// [objDeviceCapability]
				throw new IllegalParameterException(1004, "objDeviceCapability");
			}
			
			this.m_objDeviceCapabilityStruct = objDeviceCapabilityStruct;

			if (m_objStartPrinterSetting != null)
			{
				this.m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
			}
		}

		/// <summary>
		/// Command creator used for every printer byte sequence in this class; null is rejected.
		/// </summary>
		public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			if (objCommandCreator == null)
			{
				// IllegalParameter
				// [objCommandCreator]
				throw new IllegalParameterException(1004, "objCommandCreator");
			}
			
			this.m_objCommandCreator = objCommandCreator;
		}

        public virtual int GetPageModeStation()
		{
			return m_iStationIndex;
		}

		public virtual int GetPrintDirection()
		{
			return m_iDirection;
		}

		/// <summary>
		/// Keeps the previous direction so that CreatePrintDirectionCommand can skip an unchanged
		/// one. For example, after SetPrintDirection(1) is called twice, both fields hold 1 and no
		/// direction command is emitted.
		/// </summary>
		public virtual void SetPrintDirection(int iDirection)
		{
			this.m_iDirectionOld = this.m_iDirection;
			this.m_iDirection = iDirection;
		}

		public virtual int GetHorizontalPosition()
		{
			return m_iHorizontalPosition;
		}

		public virtual void SetHorizontalPosition(int iPosition)
		{
			this.m_iHorizontalPosition = iPosition;
		}

		public virtual int GetVerticalPosition()
		{
			return m_iVerticalPosition;
		}

		public virtual void SetVerticalPosition(int iPosition)
		{
			this.m_iVerticalPosition = iPosition;
		}

		/// <summary>
		/// Returns a new Rectangle built from the four stored print-area fields, so changing the
		/// result does not change this object.
		/// </summary>
		public virtual Rectangle GetPageModeArea()
		{
			// レンジチェックの基準座標を決めるためにセットされている値を返す。
            Rectangle objArea = new Rectangle();

			objArea.X = m_iPageModePrintAreaX;
			objArea.Y = m_iPageModePrintAreaY;
			objArea.Width = m_iPageModePrintAreaWidth;
			objArea.Height = m_iPageModePrintAreaHeight;

			return objArea;
		}

		/// <summary>
		/// Copies the rectangle into the four print-area fields. They are read at layout time, so
		/// the area has to be set before appending.
		/// </summary>
		public virtual void SetPageModeArea(Rectangle objArea)
		{
			if (objArea == null)
			{
				return ;
			}

			this.m_iPageModePrintAreaX = objArea.X;
			this.m_iPageModePrintAreaY = objArea.Y;
			this.m_iPageModePrintAreaWidth = objArea.Width;
			this.m_iPageModePrintAreaHeight = objArea.Height;
		}

		/// <summary>
		/// Joins the stored output without clearing it; FlushPageModeData does the clearing. The
		/// print-area command always comes first, then the optional bold command, then each stored
		/// line in order.
		/// </summary>
		public virtual byte[] GetPageModeData()
		{
			ByteArray objBuffer = new ByteArray();

			int iStation = this.m_iStationIndex;

            Rectangle objArea = new Rectangle();

			objArea.X = m_iPageModePrintAreaX;
			objArea.Y = m_iPageModePrintAreaY;
			objArea.Width = m_iPageModePrintAreaWidth;
			objArea.Height = m_iPageModePrintAreaHeight;
			
			// Set print area
			objBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));

			if (m_bEmphasis)
			{
				int iFontIndex = this.m_objCurrentPrinterSetting.GetFontIndex();

				objBuffer.Append(m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iStation));
			}

			// append other printing data
			if (m_listPageModeData.Count != 0)
			{
				for (int iListLength = 0; iListLength < m_listPageModeData.Count; iListLength++)
				{
					object objWork = m_listPageModeData[iListLength];
					
					if (objWork is ByteArray)
					{
						objBuffer.Append(((ByteArray) objWork).GetBytes());
					}
				}
			}

			// Check for empty PageMode case
			if (this.m_objPrintStruct == null || this.m_objPrintStruct.GetCharPrintedCount() == 0)
			{
				// Check for Default Font
				int iFontIndex = 0;
				// The empty-page branch runs when no character was counted or no statistics struct
				// exists. Fonts are scanned from index 0 until GetFontInfo returns null, looking
				// for one whose width and height equal the station defaults, and only a match adds
				// the extra bytes.
				int iDefWidth = this.m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
				int iDefHeight = this.m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);
				bool bFlg = false;
				CharacterInformationStruct objCharacterData;
				do 
				{		
					objCharacterData = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStation);
					if (objCharacterData != null)
					{
                        //Compare  default width and height with font parameter
						if (objCharacterData.GetWidth() == iDefWidth && objCharacterData.GetHeight() == iDefHeight)
						{
							bFlg = true;
							break;
						}
					}
					iFontIndex++;

				}while (objCharacterData != null);

				// If the default font was found
				if (bFlg)
				{
                    ByteArray objCommandBuffer = new ByteArray();
                    //Reset position to origin
                    objCommandBuffer.Append(m_objCommandCreator.GetCommandPageModePrintDirection(2));
                    // The byte 32 is a space character, sent between the two direction commands.
                    objCommandBuffer.Append(32);
                    objCommandBuffer.Append(m_objCommandCreator.GetCommandPageModePrintDirection(1));
				    
				    objBuffer.Append(objCommandBuffer.GetBytes());
				}
			}

			return objBuffer.GetBytes();
		}
		#endregion
		#region Property
		public virtual BasePrinterSetting GetStartSetting() 
		{
			return m_objStartPrinterSetting; 
		}
		
		/// <summary>
		/// When the capability is known this also sets the descent to 0. It starts a new statistics
		/// struct for the setting's station, replacing any counts gathered so far.
		/// </summary>
		public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			this.m_objStartPrinterSetting = objPrinterSetting;

			if (m_objDeviceCapabilityStruct != null)
			{
				this.m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
				this.m_iBelowBaseLineDots = 0;
			}

			if (m_objStartPrinterSetting != null)
			{
				int iStation = this.m_objStartPrinterSetting.GetStation();

				// [RT541] Save print contents for statistics.
				m_objPrintStruct = new StatisticsPrintStruct(iStation);
			}
		}
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objCurrentPrinterSetting; 
		}
		
		/// <summary>
		/// Returns a clone and then resets the live counts, so each call reports only what was
		/// printed since the previous call; it returns null until SetStartSetting has run.
		/// </summary>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			if (m_objPrintStruct == null)
			{
				return null;
			}

			StatisticsPrintStruct objValue = (StatisticsPrintStruct)this.m_objPrintStruct.Clone();

			// Clear object.
			this.m_objPrintStruct.ResetCountData();

			return objValue;
		}

		/// <summary>
		/// Only the value 1 turns emphasis on; any other value turns it off.
		/// </summary>
		public virtual void SetEmphasis(int iEmphasis)
		{
			if (iEmphasis == 1)
			{
				m_bEmphasis = true;
			}
			else
			{
				m_bEmphasis = false;
			}
		}
		#endregion

		/// <summary>
		/// Set setting value.
		/// </summary>
		/// <param name="objPrinterSetting">Setting value</param>
		protected virtual void SetPrintSetting(BasePrinterSetting objPrinterSetting)
		{
			// The first call compares with the start setting and also adds the setting's
			// independent properties; later calls compare with the previous current setting. The
			// new setting receives the previous setting's transmitted image size and
			// include-escape flag. A nonzero changed-property mask appends the creator's setting
			// commands to the current line buffer, so they come before the content of the append.
			long lChangedData = 0;

			if (m_objCurrentPrinterSetting == null)
			{
				lChangedData = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);
				lChangedData |= objPrinterSetting.GetIndependentProperties();
				m_objCurrentPrinterSetting = objPrinterSetting;
			}
			else
			{
				lChangedData = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);

				// 印刷イメージ送信済みのステーションが存在する場合は、キープしておいたそのサイズを引継ぐ。
				int shEscSeqFlag = m_objCurrentPrinterSetting.GetIncludeEscSequence();
				int iImageSize = m_objCurrentPrinterSetting.GetTransmitImageSize();
				objPrinterSetting.IncrementTransmitImageSize(iImageSize);

				m_objCurrentPrinterSetting = objPrinterSetting;

				// 最終的に印刷した動作設定にESC／POS送信済み情報を付加する。
				// （引数の動作設定にESC／POS送信済み情報を付加してしまうと、再度ESC／POS送信が行われてしまう可能性があるため）
				m_objCurrentPrinterSetting.SetIncludeEscSequence(shEscSeqFlag);
			}

			if (lChangedData != 0)
			{
				this.m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(lChangedData, objPrinterSetting));
			}
		}

		/// <summary>
		/// Stores the station, page size and density without validating them.
		/// </summary>
		public virtual void InitializePageMode(int iStationIndex, Size objArea, int iDensity)
		{
			if (objArea == null)
			{
				return ;
			}

			this.m_iStationIndex = iStationIndex;
			this.m_iPageModeWidth = objArea.Width;
			this.m_iPageModeHeight = objArea.Height;
			this.m_iDensity = iDensity;
		}

		/// <summary>
		/// Lays out one text string. It checks the arguments, installs the setting and resets the
		/// position, then walks the string character by character, handling LF, CR, tab, escape
		/// sequences, control codes and printable glyphs. CRLF wraps the line whenever a glyph
		/// would pass the line length. Afterwards the last line and the attribute resets are
		/// committed and statistics are recorded. A PrinterCommandException ends the walk early,
		/// but the text laid out before it is still committed.
		/// </summary>
		public virtual void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (strData == null)
			{
				// IllegalParameter
				// [strData]
				throw new IllegalParameterException(1004, "strData");
			}

			if (objPrinterSetting == null)
			{
				// IllegalParameter
				// [objPrinterSetting]
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}

			if (objPrinterCommonProperties == null)
			{
				// IllegalParameter
				// [objPrinterCommonProperties]
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}

			// An empty string returns before SetPrintSetting, so no setting-change bytes are
			// queued for it.
			if (strData.Equals(""))
			{
				return ;
			}

			// Setting-change bytes land in m_objBufferData before SavePageModeData runs, so the
			// snapshot already contains them.
			this.SetPrintSetting(objPrinterSetting);

			int iStation = this.m_objCurrentPrinterSetting.GetStation();

			// In slip station, use slip station value when reading
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			// The cursors and the line ascent and descent start fresh for every append, so text
			// from a previous call is not continued on the same line.
			this.InitializePositionSetting();
			
			this.InitializeLineSetting();

			this.m_objPrinterCommonProperties = objPrinterCommonProperties;

			// Running baseline for this append: the device baseline for the station, plus the
			// vertical position that is added a few steps below.
			this.m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

			// Horizontal and vertical size of the print area in the current print direction
			int iItemWidth = 0;
			int iVerticalItemWidth = 0;

			// With a direction other than 1 to 4 both extents stay 0, so the layout is checked
			// against a zero-sized area.
			if (m_iDirection == 1 || m_iDirection == 3)
			{
				iItemWidth = this.m_iPageModePrintAreaWidth;
				iVerticalItemWidth = this.m_iPageModePrintAreaHeight;
			}
			else if (m_iDirection == 2 || m_iDirection == 4)
			{
				iItemWidth = this.m_iPageModePrintAreaHeight;
				iVerticalItemWidth = this.m_iPageModePrintAreaWidth;
			}

            // A value of -1 means no printable run is pending. The first measured glyph records
            // its index, and every break, escape, tab or control code flushes the run through
            // AppendActualStringData, which returns -1 again.
            int iOffset = -1;	//save start char_address of normal data
			int iLineSpacing = this.m_objCurrentPrinterSetting.GetLineSpacing();
			int iFontIndex = this.m_objCurrentPrinterSetting.GetFontIndex();

			// Current font information
			CharacterInformationStruct objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStation);
			// Glyph metrics for the setting's font index; two-byte characters use the kanji values
			// and the setting's 2-byte sizes instead.
			int iCharWidth = objFontInfo.GetWidth();
			int iCharHeight = objFontInfo.GetHeight();
			int iCharUnit = objFontInfo.GetUnit();
			int iKanjiWidth = objFontInfo.GetKanjiWidth();
			int iKanjiHeight = objFontInfo.GetKanjiHeight();
			int iKanjiUnit = objFontInfo.GetKanjiUnit();

			// With no alignment the line starts at the horizontal position. With an alignment the
			// cursor stays 0, and CreateHorizontalPositionCommand computes the offset from the
			// finished line width.
			if (m_iAlignment == -1)
			{
				this.m_iWidthCursor = this.m_iHorizontalPosition;
			}
			this.m_iHeightCursor = this.m_iVerticalPosition;

			this.m_iCurrentBaseLine += m_iVerticalPosition;

			// If high quality image with font, adjust it.
			if (m_iDensity == 1)
			{
				iItemWidth *= 2;
				this.m_iWidthCursor *= 2;

				if (iCharUnit == 0)
				{
					iCharWidth *= 2;
				}

				if (iKanjiUnit == 0)
				{
					iKanjiWidth *= 2;
				}
			}

			// [RT653] Fix if a string to print is printed by Page Mode, only once. Start
			this.m_bFirstLine = true;
			// [RT653] End

			this.m_iCurrentFontWidth = 0;
			this.m_iCurrentFontHeight = 0;
			this.m_iCurrentFontUnit = 0;

			// Statistics data.
			int iCharPrintedCount = 0;
			int iLineFeedCount = 0;
			
			try
			{
				// Snapshot taken after the setting change and before any content, for use by
				// UndoPageModeData.
				SavePageModeData();

				// Set code page command.
				this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));

				// Attribute state starts at the defaults for each string, and this call also
				// clears the alignment. The alignment test for the start cursor has already run
				// above this call.
				this.ResetCharacterAttributes();

				// Logo tokens are replaced before the walk, so the inserted logo text is itself
				// scanned character by character.
				string s_tmn = AppendLogo(strData);  //For Carriage logo

				int iLen = s_tmn.Length;

				for (int i = 0; i < iLen; i++)
				{
					char cOutput = s_tmn[i];

					switch (cOutput)
					{
						// LF flushes pending text first so it goes into the line CRLF commits. The
						// height grows here only for an empty line, because a printed line
						// reserved its height at its first glyph; for example, height 100 with
						// spacing 30 and extent 400 gives 130 for a blank line. The line-feed
						// count rises whenever the spacing still fits.
						case '\n':
							iOffset = AppendActualStringData(s_tmn, iOffset, i);
                            if ((m_iHeightCursor + iLineSpacing) <= iVerticalItemWidth)
                            {
                                if (m_iWidthCursor == 0)
                                {
                                    m_iHeightCursor = m_iHeightCursor + iLineSpacing;
                                }
                                iLineFeedCount++;
                            }
							// CRLF runs even when the spacing no longer fits; if the baseline
							// would pass the extent, CRLF drops the line bytes instead of
							// committing them.
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							// An LF followed by a CR is treated as a single break by skipping the
							// CR.
							if ((i < iLen - 1) && (s_tmn[i + 1] == '\r'))
							{
								// if there is both LF and CR, CR is ignored.
								i++;
							}
							break;

						// CR breaks a line only if the line has content and the CR is not followed
						// by LF; at the start of a line it just flushes the pending text.
						case '\r':
							// Check horizontal cursor position. If cursor position at the beginning, check underline.
							iOffset = AppendActualStringData(s_tmn, iOffset, i);
							if (m_iWidthCursor != 0)
							{
								// In the case of SM-T300
                                if ((i >= iLen - 1) || (s_tmn[i + 1] != '\n'))
								{
									// If height position is set to 0, set the height for printed character.
									if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0)
									{
										// With a zero minimum line spacing the line is committed
										// with no extra feed and the height is unchanged.
										// Otherwise one line spacing is fed only when it strictly
										// fits inside the vertical extent; if not, nothing is
										// committed and later text stays on the same line.
										CRLF(0);
									}
									else if ((m_iHeightCursor + iLineSpacing) < iVerticalItemWidth)
									{
										CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
										m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
										iLineFeedCount++;
									}
								}
							}

							break;

						case '\t':
							int iDefaultCharWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
							int iDefaultCharHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);

							// If high quality image with font, adjust it.
							if (m_iDensity == 1)
							{
								iDefaultCharWidth *= 2;
							}

							int iHTSetValue = 8 * iDefaultCharWidth;	// HT Value

							// Tab stops fall every eight default-character widths. For example, a
							// default width of 12 gives stops every 96 dots: a cursor at 100 jumps
							// to (100 + 96) / 96 * 96 = 192, and a cursor already at 96 also jumps
							// to 192, so it never stays put.
							int iJumpPosition = (m_iWidthCursor + iHTSetValue) / iHTSetValue * iHTSetValue;

                            // A stop past the line length ends the line: pending text is flushed,
                            // the tab itself is not sent, and CRLF commits the line.
                            if (iJumpPosition > iItemWidth)
							{
								// Set the end point of x.
                                m_iWidthCursor = iItemWidth;
                                iOffset = AppendActualStringData(s_tmn, iOffset, i);

								CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							}
                            else if(m_iAlignment == -1)
                            {
                                // Without alignment the tab character is sent to the printer after
                                // the pending text, and m_iWidthCursor is not moved here.
                                iOffset = AppendActualStringData(s_tmn, iOffset, i);
                                m_objBufferData.Append(cOutput);
                            }
							else
							{
                                // With alignment the tab is emulated by spaces, because the
                                // horizontal offset is computed from m_iWidthCursor. The space
                                // count is the jump divided by the default width, so moving from
                                // 30 to a stop at 96 with width 12 gives 66 / 12 = 5 spaces.
                                ByteArray objCommandBuffer = new ByteArray();

								// Calc charactor count
								int iCharCnt = (iJumpPosition - m_iWidthCursor) / iDefaultCharWidth;

								// Reset font size
								int iEngFontIndex = 0;
								// The spaces are printed in the default font at 1x1 without bold
								// or underline, so their width matches the default width used in
								// the count. Reverse video, if on, is turned off around them and
								// restored, and the current font with its attributes is reissued
								// afterwards.
								CharacterInformationStruct objCharacterData = null;
								do 
								{		
									objCharacterData = m_objDeviceCapabilityStruct.GetFontInfo(iEngFontIndex, iStation);
									if (objCharacterData != null)
									{
										if (iDefaultCharWidth == objCharacterData.GetWidth() &&
											iDefaultCharHeight == objCharacterData.GetHeight())
										{
											break;
										}
									}
									iEngFontIndex++;

								}while (objCharacterData != null);

								// The loop stops when GetFontInfo returns null, so null here means
								// no font matched. This IllegalParameterException is not a
								// PrinterCommandException, so it leaves the method, and the
								// finally block still drops the snapshot.
								if (objCharacterData == null)
								{
									// If Default font is not found.
									throw new IllegalParameterException(-1, "Default font index was not found.");
								}

								objCommandBuffer.Append(m_objCommandCreator.GetCommandFont(iEngFontIndex, false, 0, 1, 1, iStation));

								//Reverse video off
								bool bReverseVideo = m_bReverseVideo;
								if (bReverseVideo)
								{
									objCommandBuffer.Append(this.CreateReverseVideoCommand(false, true));
								}
								//blank data
								for (int iSpacingIndex = 0; iSpacingIndex < iCharCnt; iSpacingIndex++)
								{
									objCommandBuffer.Append(32);
								}

                                objCommandBuffer.Append(m_objCommandCreator.GetCommandFont(
                                    iFontIndex,
                                    m_bBold,
                                    m_iUnderLineThickness,
                                    m_aiFontSize[1],
                                    m_aiFontSize[0],
                                    iStation));
								
								//Reverse video on
								if (bReverseVideo)
								{
									objCommandBuffer.Append(this.CreateReverseVideoCommand(true, true));
								}

								// Pending text is flushed before the space block is appended,
								// which keeps the original order, and the cursor then lands on the
								// stop.
								iOffset = AppendActualStringData(s_tmn, iOffset, i);
								m_objBufferData.Append(objCommandBuffer.GetBytes());
								this.m_iWidthCursor = iJumpPosition;
							}

							break;

						default:
							// An "ESC |" pair starts an embedded sequence. CheckESC parses from
							// the character after the bar and reports how far to advance, and the
							// loop's own increment then moves past the sequence. For "ESC|bC" at
							// index i the shift is 3, so i becomes i+3 on the C and the loop
							// continues at i+4.
							if (s_tmn.Substring(i).StartsWith("\u001B|"))
							{
								//When command is found , Append all normal data up to this point
								iOffset = AppendActualStringData(s_tmn, iOffset, i);

								// The one-element array carries the shift back. If CheckESC
								// returns before setting it, the value stays 0 and the bar is
								// processed next as an ordinary character.
								int[] iEscNextOffset = new int[1];
								this.m_objBufferData.Append(CheckESC(s_tmn, i + 2, iEscNextOffset));

								//increment to last +1 position of the ESC command
								i += iEscNextOffset[0];

								//Sequence has aready been send flag clear
								if (iEscNextOffset[0] > 1)
								{
									// A shift above 1 means a recognised sequence was consumed,
									// which marks the setting as containing embedded escape
									// sequences. A shift of 1 skips only the ESC and the bar, and
									// the characters after them are printed as text.
									this.m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
								}
							}
							else
							{
								// Other control characters are sent unchanged and take up no width
								// or height.
								if (cOutput < 32)
								{
									// Control code is passed as it is
									iOffset = AppendActualStringData(s_tmn, iOffset, i);
									m_objBufferData.Append(cOutput);
									break;
								}

								
								int iTempHeight = 0;

								int iFontWidthTimes = m_aiFontSize[0];
								int iFontHeightTimes = m_aiFontSize[1];
									
								// The ascent comes from the setting, and the descent is the part
								// of the glyph height below it. For example, height 24 with ascent
								// 21 gives descent 3, and a glyph no taller than its ascent has
								// descent 0.
								int iCurrentCharAboveBaseLine = this.m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
								int iCurrentCharBelowBaseLine = 0;
                                
								int iCurrentCharWidth = iCharWidth;
								int iCurrentCharHeight = iCharHeight;

								m_iCurrentFontWidth = iCharWidth;
								m_iCurrentFontHeight = iCharHeight;
								m_iCurrentFontUnit = iCharUnit;

								// get current one char's information(Descent Line)
								if (iCurrentCharHeight > iCurrentCharAboveBaseLine)
								{
									iCurrentCharBelowBaseLine = iCurrentCharHeight - iCurrentCharAboveBaseLine;	//下注線
								}

								// A two-byte character is skipped without measurement when the
								// station has no kanji font or the setting reports a zero 2-byte
								// size. It does not start a pending run, but a run already pending
								// still includes it.
								if (IsTwoByteChar(cOutput))
								{
                                    // This model does not have Kanji font, then check for Kanji Font number
									if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
									{
										break;
									}

									// get current one char's information
                                    iCurrentCharAboveBaseLine = this.m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
									iCurrentCharWidth = this.m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
									iCurrentCharHeight = this.m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();

									m_iCurrentFontWidth = iKanjiWidth;
									m_iCurrentFontHeight = iKanjiHeight;
									m_iCurrentFontUnit = iKanjiUnit;

									if (iCurrentCharHeight > iCurrentCharAboveBaseLine)
									{
										// get current one char's information(Descent Line)
										iCurrentCharBelowBaseLine = iCurrentCharHeight - iCurrentCharAboveBaseLine;
									}
										
									if (iCurrentCharAboveBaseLine == 0 || iCurrentCharWidth == 0 || iCurrentCharHeight == 0)
									{
										// if issued font not mounted, skip.
										break;
									}
								}
									
								// if char cannot add one char in one line, do CRLF
								if (this.m_iWidthCursor + (iCurrentCharWidth * iFontWidthTimes) > iItemWidth)
								{
									// set offset Index to write real data from
									iOffset = AppendActualStringData(s_tmn, iOffset, i);

									// If the glyph at its magnified width would pass the line
									// length, the pending run is committed first. For example,
									// with line length 576 and cursor 564, a 12-dot glyph at
									// double width needs 24; since 588 > 576, the glyph starts the
									// next line.
									CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
									this.m_iWidthCursor = 0;
								}

								// The first glyph of a line sets the line's ascent and descent,
								// and later glyphs can only raise them, scaled by the height
								// multiplier.
								if (this.m_iWidthCursor == 0)
								{
									this.m_iAboveBaseLineDots = iCurrentCharAboveBaseLine;
									this.m_iBelowBaseLineDots = iCurrentCharBelowBaseLine;
								}

								iTempHeight = iCurrentCharHeight * iFontHeightTimes;
								this.m_iAboveBaseLineDots = Math.Max(m_iAboveBaseLineDots, (iCurrentCharAboveBaseLine * iFontHeightTimes));
								this.m_iBelowBaseLineDots = Math.Max(m_iBelowBaseLineDots, (iCurrentCharBelowBaseLine * iFontHeightTimes));
                                this.m_iMaxCharHeightDots = Math.Max(m_iMaxCharHeightDots, iTempHeight);

								// CP962,CY2,T90KP,QS-6000
								if( this.m_iWidthCursor != 0  && this.m_iMaxCharHeightDots > this.m_iFeedValue)
								{
									// A taller glyph after the line start enlarges the reserved
									// feed by the difference: with 30 reserved, a 48-dot glyph
									// adds 18. If that passes the vertical extent, the append
									// stops with PrinterCommandException.
									int iAddHeight = m_iMaxCharHeightDots - m_iFeedValue;
									if (m_iHeightCursor + iAddHeight > iVerticalItemWidth)
									{
										throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
									}
                                    m_iHeightCursor = m_iHeightCursor + iAddHeight;
									m_iFeedValue = m_iFeedValue + iAddHeight;
								}

								if (this.m_iWidthCursor == 0)
								{
									// At the line start the feed reserved is the glyph height
									// times the multiplier plus the underline dots, but never less
									// than the line spacing.
									if (m_iUnderLineThickness > 0)
									{
										this.m_iUnderLineDots = Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
									}

									int iFeedValue = iTempHeight;

									iFeedValue += m_iUnderLineDots;

									if (iLineSpacing > iFeedValue)
									{
										iFeedValue = iLineSpacing;
									}

									// If even the glyph plus underline cannot fit, the append
									// stops; if only the full spacing cannot fit, just the glyph
									// plus underline is reserved. With extent 400, glyph 24 and
									// spacing 30: at height 380 it throws (404), at 372 it
									// reserves 24 (396 fits, 402 does not), and at 360 it reserves
									// 30.
									if (m_iHeightCursor + (iTempHeight + m_iUnderLineDots) > iVerticalItemWidth)
									{
										throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
									}
									else if (m_iHeightCursor + iFeedValue > iVerticalItemWidth)
									{
                                        m_iHeightCursor += (iTempHeight + m_iUnderLineDots);
										this.m_iFeedValue = (iTempHeight + m_iUnderLineDots);
									}
									else
									{
										m_iHeightCursor += iFeedValue;
										this.m_iFeedValue = iFeedValue;
									}
								}
							
								// The width advances by the glyph width times the width
								// multiplier.
								this.m_iWidthCursor += iCurrentCharWidth * iFontWidthTimes;
								this.m_iWidthCharCursor++;		//This are counting how much range area from start setup value

                                // Statistics count only the graphic single-byte codes 0x21 to 0x7E
                                // and two-byte characters, so spaces and other characters are
                                // printed without being counted.
                                if (cOutput >= 0x21 && cOutput <= 0x7E)
                                {
                                    // About Value,employ threshold Code Page:0x21 - 0x7E
                                    iCharPrintedCount ++;

                                }
                                else if (IsTwoByteChar(cOutput)) // two byte char
                                {
                                    iCharPrintedCount ++;
                                }

								// Records the start of a printable run if none is pending.
								if (iOffset == -1)
								{
									iOffset = i;
								}
							}

							break;
						} // end switch
				} // end for
							
				//Normal case with out any CR just append anyway
                // Edited for Partial cut Escape command.
                iOffset = AppendActualStringData(s_tmn, iOffset, iLen);
                
                // Remaining text is flushed first; then a non-empty buffer is committed as the
                // last line and one printed line is recorded.
                if (m_objBufferData.GetBytes().Length != 0)
                {
				    this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());

				    m_objPrintStruct.SetLinePrintedCount(1);
                }

				// Attribute-reset bytes go into the buffer left after the last commit. That buffer
				// is added to the list as it is, without position or feed commands, so the next
				// append starts from normal attributes.
				this.m_objBufferData.Append(CreateNormalCommand());
				ResetCharacterAttributes();

				if (m_objBufferData.GetBytes().Length != 0)
				{
					this.m_listPageModeData.Add(m_objBufferData);

					m_objBufferData = new ByteArray();
                    
                    this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));
                    
				    // Counts are stored only when that buffer had bytes and was added to the list.
				    m_objPrintStruct.SetCharPrintedCount(iCharPrintedCount);
				    m_objPrintStruct.SetLineFeedCount(iLineFeedCount);
				}
            }
            catch (PrinterCommandException objException)
            {
                // On a layout overflow the same finishing steps run, so everything laid out before
                // the failure is kept. UndoPageModeData is not called and the exception ends here.
                if (m_objBufferData.GetBytes().Length != 0)
				{
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
	
					m_objPrintStruct.SetLinePrintedCount(1);
				}

				m_objBufferData.Append(CreateNormalCommand());
				ResetCharacterAttributes();

				if (m_objBufferData.GetBytes().Length != 0)
				{
					m_listPageModeData.Add(m_objBufferData);
					m_objBufferData = new ByteArray();
                    m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

					m_objPrintStruct.SetCharPrintedCount(iCharPrintedCount);
					m_objPrintStruct.SetLineFeedCount(iLineFeedCount);
				}
            }
			finally
			{
				// Clear stack
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// Places one prepared barcode command as its own line. The alignment decides both the
		/// horizontal extent that is checked and the alignment CRLF uses for positioning. Width and
		/// height overflows are caught and the barcode is left out without an error, while a bad
		/// alignment or direction throws IllegalParameterException to the caller.
		/// </summary>
		public virtual void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objBarcodeStruct == null)
			{
				// IllegalParameter
				// [objBarcodeStruct]
				throw new IllegalParameterException(1004, "objBarcodeStruct");
			}

			if (objPrinterSetting == null)
			{
				// IllegalParameter
				// [objPrinterSetting]
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}

			if (objPrinterCommonProperties == null)
			{
				// IllegalParameter
				// [objPrinterCommonProperties]
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}

			this.SetPrintSetting(objPrinterSetting);

			int iStation = m_objCurrentPrinterSetting.GetStation();

			// Resets the width and height cursors and the running baseline, so when this is called
			// from an embedded barcode sequence, the text that follows is measured from these
			// reset values.
			this.InitializePositionSetting();

			this.InitializeLineSetting();

			// Keeps a clone of the properties, so later changes to the caller's object do not
			// affect this append.
			this.m_objPrinterCommonProperties = (PrinterCommonProperties)objPrinterCommonProperties.Clone();
			this.m_iWidthCursor = 0;

			int iItemWidth = 0;
			int iVerticalItemWidth = 0;

			int iHorizontalSetValue = 0;
			int iSymbolHeight = 0;

			int iWidth = objBarcodeStruct.GetWidth();
			int iAboveLine = objBarcodeStruct.GetAboveLine();
			int iBelowLine = objBarcodeStruct.GetBelowLine();
			int iHeightWithText = iAboveLine + iBelowLine;

			int iAlignment = objBarcodeStruct.GetAlignment();

			try
			{
				// The symbol's vertical need is the vertical position plus the heights above and
				// below the line; position 40 with 100 and 20 needs 160 dots.
				iSymbolHeight = this.m_iVerticalPosition + iHeightWithText;

				switch (iAlignment)
				{
					// Left alignment checks the horizontal position plus the width, for example
					// 100 + 300 = 400 against the line length, while center and right check only
					// the width. In each case the width goes into m_iWidthCursor so that
					// CreateHorizontalPositionCommand can center or right-align from it.
					case UposConst.PTR_BC_LEFT:
						iHorizontalSetValue = this.m_iHorizontalPosition + iWidth;
						this.m_iAlignment = UposConst.PTR_BC_LEFT;
						this.m_iWidthCursor = iWidth;
						break;

					case UposConst.PTR_BC_CENTER:
						iHorizontalSetValue = iWidth; //Handled in ByteArray(UnicodeByteArray etc)
						this.m_iAlignment = UposConst.PTR_BC_CENTER;

						this.m_iWidthCursor = iWidth;
						break;

					case UposConst.PTR_BC_RIGHT:
						iHorizontalSetValue = iWidth; //Handled in ByteArray(UnicodeByteArray etc)
						this.m_iAlignment = UposConst.PTR_BC_RIGHT;
                    
						this.m_iWidthCursor = iWidth;
						break;

					default:
						// A non-negative value is an explicit offset, checked as offset plus width
						// with left alignment. CRLF still positions the first line from
						// m_iHorizontalPosition.
						if (iAlignment >= 0)
						{
							// [Range Of Horizontal Position] 0 <= iAlignment
							iHorizontalSetValue = iAlignment + iWidth;

							// Horizontal Position = Left adjust
							this.m_iAlignment = UposConst.PTR_BC_LEFT;

							this.m_iWidthCursor = iWidth;

							break;
						}
						else
						{
							throw new IllegalParameterException(1004, "Alignment");
						}
				}

				if (m_iDirection == 1 || m_iDirection == 3)
				{
					iItemWidth = this.m_iPageModePrintAreaWidth;
					iVerticalItemWidth = this.m_iPageModePrintAreaHeight;
				}
				else if (m_iDirection == 2 || m_iDirection == 4)
				{
					iItemWidth = this.m_iPageModePrintAreaHeight;
					iVerticalItemWidth = this.m_iPageModePrintAreaWidth;
				}
				else
				{
					throw new IllegalParameterException(1004, "PageModePrintDirection");
				}

				// CP932 BarCodeHasPanicErrorSpecificationInPageMode()
				if( iHorizontalSetValue > iItemWidth )
				{
					// Print area is outside.
					throw new PrinterCommandException(106, 1004, "The bar code width is sticking out from the valid print area.");
				}

				if (iSymbolHeight > iVerticalItemWidth)
				{
					throw new PrinterCommandException(106, 1004, "The bar code height is sticking out from the valid print area.");
				}

				// Only the first CRLF of an append carries the direction and the vertical
				// position.
				this.m_bFirstLine = true;

				//When this Attribute is on , strike through is turned on
				if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
				{
                    // Set code page command.
                    if( this.m_objBufferData is UnicodeByteArray )
                    {
					    // With strike-through on, the strike-through command for the buffer's
					    // character table and the saved attribute commands go before the barcode.
					    this.m_objBufferData.Append(
						    this.m_objESCStrikeThrough.GetStrikeThroughCommand(
						    (this.m_objBufferData as UnicodeByteArray).GetCharacterTable()));
                    }
					
					this.m_objBufferData.Append(this.GetAttributeCommand());
				}
				
				// Initialize current arrtribute data that is stocked
				this.m_objESCStrikeThrough.Initialize();
				// This call runs even when strike-through is off. Filling an empty alignment cache
				// calls CreateAlignmentCommand with left, which also sets m_iAlignment when the
				// device supports alignment.
				this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());

                // Set code page command.
                this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));

				this.m_objBufferData.Append(objBarcodeStruct.GetCommand());

				// The ascent becomes the height above the line, so CRLF emits a unit feed for any
				// part above the device baseline, and the height below becomes the feed after the
				// line.
				this.m_iAboveBaseLineDots = iAboveLine;

				this.CRLF(iBelowLine); // bottom line

				// Statistics data
				// bar code case: the height of the character should be set in HRI character height.
				m_objPrintStruct.SetCharPrintedCount(iHeightWithText, objBarcodeStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), this.m_objCurrentPrinterSetting.GetLineSpacing());
				// Barcode statistics are recorded only after the barcode was queued; the overflow
				// paths skip them.
				m_objPrintStruct.SetBarCodePrintedCount(1);
			}
			catch (PrinterCommandException objException)
			{
			}
			finally
			{
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// Resets the position, starts at the vertical position as a first line, then delegates to
		/// AppendBitmapDataImpl; the snapshot is discarded afterwards.
		/// </summary>
		public virtual void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objPageModeImageStruct == null)
			{
				// IllegalParameter
				// [objPageModeImageStruct]
				throw new IllegalParameterException(1004, "objPageModeImageStruct");
			}
                        
			if (objPrinterSetting == null)
			{
				// IllegalParameter
				// [objPrinterSetting]
				throw new IllegalParameterException(1004, "objPrinterSetting");
			}
                        
			if (objPrinterCommonProperties == null)
			{
				// IllegalParameter
				// [objPrinterCommonProperties]
				throw new IllegalParameterException(1004, "objPrinterCommonProperties");
			}

			this.SetPrintSetting(objPrinterSetting);

			this.InitializePositionSetting();

			this.InitializeLineSetting();

			this.m_iHeightCursor = this.m_iVerticalPosition;

			this.m_bFirstLine = true;

			try
			{
				this.AppendBitmapDataImpl(objPageModeImageStruct, objPrinterSetting, objPrinterCommonProperties);
			}
			finally
			{
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// Shared by AppendBitmapData and embedded bitmap sequences. It does not reset the cursors
		/// itself, so an embedded bitmap is placed from the current height. An overflow throws
		/// inside and is caught at the end, which leaves the image out.
		/// </summary>
		protected virtual void AppendBitmapDataImpl(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objPageModeImageStruct == null)
            {
                // IllegalParameter
                // [objPageModeImageStruct]
                throw new IllegalParameterException(1004, "objPageModeImageStruct");
            }
            
			if (objPrinterSetting == null)
            {
                // IllegalParameter
                // [objPrinterSetting]
                throw new IllegalParameterException(1004, "objPrinterSetting");
            }
                        
			if (objPrinterCommonProperties == null)
            {
                // IllegalParameter
                // [objPrinterCommonProperties]
                throw new IllegalParameterException(1004, "objPrinterCommonProperties");
            }

            try
            {
                this.SetPrintSetting(objPrinterSetting);

                int iStation = this.m_objCurrentPrinterSetting.GetStation();

                this.m_objPrinterCommonProperties = (PrinterCommonProperties)objPrinterCommonProperties.Clone();

                int iItemWidth = 0;
                int iVerticalItemWidth = 0;

                if (m_iDirection == 1 || m_iDirection == 3)
                {
                    iItemWidth = m_iPageModePrintAreaWidth;
                    iVerticalItemWidth = this.m_iPageModePrintAreaHeight;
                }
                else if (m_iDirection == 2 || m_iDirection == 4)
                {
                    iItemWidth = m_iPageModePrintAreaHeight;
                    iVerticalItemWidth = this.m_iPageModePrintAreaWidth; 
                }

                int iType = objPageModeImageStruct.GetCommandType();

                int iHeight = objPageModeImageStruct.GetDotHeight();
                int iWidth = objPageModeImageStruct.GetDotWidth();

                int iBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

                // The width is checked against the whole line length rather than the remaining
                // space, because a non-empty line is committed first below.
                if (iWidth > iItemWidth)
                {
                    // [Printable Width] <= [Horizontal Position]
                    throw new PrinterCommandException(106, 1004, "The bitmap width is sticking out from the valid print area.");
                }

                // The height check uses m_iHeightCursor; for example, cursor 300 with a 120-dot
                // image overflows an extent of 400.
                if (m_iHeightCursor + iHeight > iVerticalItemWidth)
                {
                    // [Print Area Width] <= [Position At Printing Time] + [High Of Image]
                    throw new PrinterCommandException(106, 1004, "The bitmap height is sticking out from the valid print area.");
                }

                // A line already holding text is committed before the image, so the image starts
                // on its own line.
                if (m_iWidthCursor != 0)
                {
                    this.CRLF(this.m_objCurrentPrinterSetting.GetLineSpacing());
                }
                // The image width stands in for the line width, so centered or right alignment in
                // CRLF's positioning applies to the image.
                m_iWidthCursor = iWidth;

                //When this Attribute is on , strike through is turned on
                if (this.m_objESCStrikeThrough.GetStrikeThroughEnable())
                {
                    // Set code page command.
                    if (this.m_objBufferData is UnicodeByteArray)
                    {
                        this.m_objBufferData.Append(
                            this.m_objESCStrikeThrough.GetStrikeThroughCommand(
                            (this.m_objBufferData as UnicodeByteArray).GetCharacterTable()));
                    }

                    this.m_objBufferData.Append(this.GetAttributeCommand());
                }

                // Initialize current arrtribute data that is stocked
                this.m_objESCStrikeThrough.Initialize();
                this.m_objESCStrikeThrough.AddStrikeThroughData(this.GetAttributeCommand());

                // Set code page command.
                this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));

                // The image type decides the ascent and the feed passed to CRLF. Types not listed
                // add no bytes, but they still advance the height cursor below.
                switch (iType)
                {
                    case 1:
                        byte[] abyCommand = objPageModeImageStruct.GetPrintingCommand();

                        // Type 1 commands of three bytes or fewer are not sent; the line is still
                        // committed with the image's own line-feed dots.
                        if (abyCommand.Length > 3)
                        {
                            this.m_objBufferData.Append(abyCommand);
                        }

                        this.m_iAboveBaseLineDots = this.m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
                        this.m_iAboveBaseLineDots = iBaseLine;
                        // CP932 Spec error
                        this.CRLF(objPageModeImageStruct.GetLineFeedDots());
                        break;

                    case 2:
                    case 257:
                    case 289:
                    case 290:
                    case 801:
                    case 802:
                        this.m_objBufferData.Append(objPageModeImageStruct.GetPrintingCommand());

                        // The ascent equals the image height, so CRLF unit-feeds the amount by
                        // which the image rises above the device baseline before the line, then
                        // feeds one baseline after it.
                        this.m_iAboveBaseLineDots = iHeight;
                        this.CRLF(iBaseLine);
                        break;

                    case 17:
                    case 33:
                    case 34:
                        // Type 17,33: リアルタイム(ESC t)
                        // Type 34:    画像印刷+バッファクリア(FS p)
                        this.m_objBufferData.Append(objPageModeImageStruct.GetPrintingCommand());

                        int iFeedDots = objPageModeImageStruct.GetLineFeedDots();
                        int iDeviceBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
                        // The ascent is the larger of the image's line-feed dots and the device
                        // baseline, so CRLF adds a pre-feed only when the feed dots exceed the
                        // baseline.
                        if (iFeedDots > iDeviceBaseLine)
                        {
                            this.m_iAboveBaseLineDots = iFeedDots;
                        }
                        else
                        {
                            this.m_iAboveBaseLineDots = iDeviceBaseLine;
                        }
                        this.CRLF(iBaseLine);
                        break;

                    default:
                        break;
                }

                // The height cursor advances by the image height after the line is committed, and
                // the line is marked empty.
                this.m_iHeightCursor += iHeight;	//This are for aliginment below start position
                this.m_iWidthCursor = 0;
            }
            catch (PrinterCommandException objException)
            {
            }
		}

		/// <summary>
		/// Method to Clear Arrays
		/// </summary>
		public virtual void FlushPageModeData()
		{
			// Clears the stored output, the cursors and the statistics struct so the next page
			// starts empty. Until SetStartSetting runs again the statistics are null, which
			// GetPageModeData treats as nothing printed.
			this.m_iWidthCursor = 0;
			this.m_iWidthCharCursor = 0;
			this.m_iHeightCursor = 0;

			// Clear variables(for C#)
			m_objBufferData = null;

			// Ready for reuse
			this.m_objBufferData = new ByteArray();

			m_listPageModeData.Clear();
			m_listPageModeData = null;

			// Ready for reuse
			this.m_listPageModeData = new ArrayList();

			// clear statistics info printed
			this.m_objPrintStruct = null;					//CP9325 Page Mode characters are counted doubled description

			//Added after ends.
			FlushSavedPageModeData();
		}

		/// <summary>
		/// Empties the snapshot. Each public append calls this in its finally block, so
		/// UndoPageModeData has a snapshot only while an append is running.
		/// </summary>
		protected virtual void FlushSavedPageModeData()
		{
			this.m_listCopyPageModeData.Clear();
			this.m_listCopyPageModeData = null;

			this.m_listCopyPageModeData = new ArrayList();

			this.m_objCopyBufferData = null;
			this.m_objCopyBufferData = new ByteArray(0);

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
		/// Commits the current line buffer as one list element. In order it holds: the direction
		/// and vertical position on the first line, a unit feed for the ascent above the device
		/// baseline, the horizontal position, the line bytes, and the feed below. It then resets
		/// the line's width, height and attributes for the next line, and leaves m_iHeightCursor to
		/// the callers.
		/// </summary>
		protected virtual void CRLF(int iLineFeedDots)
		{
			ByteArray objBuffer = new ByteArray();

			int iLineOffsetSize = 0;
			int iFeedSize = 0;

			// Baseline of the page-mode station, not the slip-resolved station used for glyphs.
			int iBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);
			int iHorizontalPosition = 0;

			int iVerticalItemWidth = 0;
            
			// 最大縦位置(ドット)判定
			if (m_iDirection == 1 || m_iDirection == 3)
			{
				iVerticalItemWidth = this.m_iPageModePrintAreaHeight;
			}
			else if (m_iDirection == 2 || m_iDirection == 4)
			{
				iVerticalItemWidth = this.m_iPageModePrintAreaWidth;
			}

			// Above base line
			if (m_iAboveBaseLineDots > iBaseLine)
			{
				// Only the ascent above the device baseline needs an extra feed before the line;
				// ascent 48 over baseline 21 gives 27.
				iLineOffsetSize = m_iAboveBaseLineDots - iBaseLine;
			}

			// When the line would extend past the vertical extent, the baseline is clamped and the
			// line's bytes are dropped. The width cursor and the line metrics are not reset on
			// this path.
			if ((m_iCurrentBaseLine + iLineOffsetSize) > iVerticalItemWidth)
			{
				// Print area width over.(for straddling in E1)
				m_iCurrentBaseLine = iVerticalItemWidth;
				this.m_objBufferData = null;

				// Ready for reuse
				this.m_objBufferData = new ByteArray();

                this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));

				return;
			}

			// Set the Maximum point of line.
			iFeedSize = iLineFeedDots;

			// Descent line
			if (m_iBelowBaseLineDots > iFeedSize)
			{
				// The feed after the line is the requested dots or the descent, whichever is
				// larger.
				iFeedSize = m_iBelowBaseLineDots;
			}
			
			int iExtraFeed = 0;

			// If there is underline, need extra size at bottom
			// .(never look like underline if it does not reserve)

			if (m_iUnderLineDots != 0)
			{
				// Underline needs room below the glyphs, and the spare room is the line spacing
				// minus the tallest glyph. With 3 underline dots and spacing 30: glyph 24 leaves
				// 6, so no extra feed; glyph 28 leaves 2, so 1 extra; glyph 30 or taller gives 3
				// extra.
				int iDefectDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				if (iDefectDots <= 0)
				{
					iExtraFeed = m_iUnderLineDots;

				}
				else if (iDefectDots < m_iUnderLineDots)
				{
					iExtraFeed = m_iUnderLineDots - iDefectDots;
				}
				else
				{
					iExtraFeed = 0;
				}
			}

			iFeedSize += iExtraFeed;

			// For Alignment while the first line of data is printed, set horizontal amount of data
			if (m_iAlignment == UposConst.PTR_BC_LEFT && m_bFirstLine)
			{
				// A left-aligned first line starts at m_iHorizontalPosition, and other lines pass
				// 0; centered and right-aligned lines ignore the argument.
				iHorizontalPosition = m_iHorizontalPosition;
			}

			// The vertical position is the configured offset plus the device baseline; offset 40
			// with baseline 21 gives 61, and CreateVerticalPositionCommand makes it 60 at density
			// 0.
			if (m_bFirstLine)
			{
				// Printing direction
				objBuffer.Append(this.CreatePrintDirectionCommand(true));

				// set Vertical Position
				objBuffer.Append(this.CreateVerticalPositionCommand(this.m_iVerticalPosition + iBaseLine, true));
			}

			// The pre-feed for the ascent overflow is emitted before the horizontal position.
			if (iLineOffsetSize != 0)
			{
				// 1 over empty character printing means overbaseline print
				objBuffer.Append(this.m_objCommandCreator.GetCommandUnitFeed(iLineOffsetSize));
			}

			// Horizontal cursor position
			objBuffer.Append(this.CreateHorizontalPositionCommand(iHorizontalPosition, true));

			// Horizontal cursor attributes、Append Data and underline to print character data
			objBuffer.Append(m_objBufferData.GetBytes());

			// Underline
			objBuffer.Append(m_objCommandCreator.GetCommandUnitFeed(iFeedSize));

			// Store extra feed of an UnderLine
            this.m_iCurrentBaseLine = iLineOffsetSize + this.m_iCurrentBaseLine + iFeedSize;
			// The running baseline advances by the pre-feed plus the feed; a 27-dot pre-feed and a
			// 30-dot feed add 57, and CRLF's own overflow check compares against this value.
			this.m_listPageModeData.Add(objBuffer);

			// Ready for next line
			this.m_objBufferData = new ByteArray();

            // Set code page command.
            this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));

			// Line state is reset: the ascent returns to the setting's value, and the descent,
			// underline, tallest glyph and reserved feed return to 0.
			this.m_iWidthCursor = 0;

			this.m_iMaxCharHeightDots = 0;
			this.m_iUnderLineDots = 0;

			// Reset under line status
            // Class.BasePrinter parameter is default value.
			this.m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();

			this.m_iBelowBaseLineDots = 0;

			//Initialize feed status
			this.m_iFeedValue = 0;

			// Set non-first printing flag
			this.m_bFirstLine = false;
		}

		#region common logo

		/// <summary>
		/// Replaces the two logo tokens with the creator's logo strings before parsing. The sL
		/// token is not replaced here; CheckESC consumes it without output.
		/// </summary>
		protected virtual string AppendLogo(string strData)
		{
			string strDataTmL = "\u001B|tL";
			string strDataBL = "\u001B|bL";
			//There might be case where this attribute has to be taken in consideration

			string strDataResult = new string(strData.ToCharArray());

			strDataResult = strDataResult.Replace(strDataTmL, m_objCommandCreator.GetLogo(1));
			strDataResult = strDataResult.Replace(strDataBL, m_objCommandCreator.GetLogo(2));
			
			return strDataResult;
		}

		/// <summary>
		/// The character is encoded with the setting's character set and its bytes are counted.
		/// Only code page indices 6, 7 and 8 (exactly two bytes) and 14 (two or more bytes) can
		/// report a two-byte character; any other index, or an encoding failure, gives false.
		/// </summary>
		protected virtual bool IsTwoByteChar(char cInput)
		{
			bool bResult = false;

			char cInputChar = cInput;

            int iCodePageIndex = ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet());

			// for the two-byte conversion, because carried out with the Shift-JIS, check only Shift-JIS
			switch (iCodePageIndex)
			{
				case 6:
				case 7:
				case 8:
                    try
                    {
					    byte[] abyData = Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex)).GetBytes(cInputChar.ToString());
					    if (abyData.Length == 2)
					    {
						    bResult = true;
					    }
                    }
                    catch (Exception e)
                    {
                    }
			        break;
                    
				case 14:
                    try
                    {
					    byte[] abyData = Encoding.GetEncoding(ByteArray.GetCodePageString(iCodePageIndex)).GetBytes(cInputChar.ToString());
					    if (abyData.Length >= 2)
					    {
						    bResult = true;
					    }
                    }
                    catch (Exception e)
                    {
                    }
					break;

				default:
					break;
			}

			return bResult;
		}
        
        #endregion

		/// <summary>
		/// Resets only the tracked state and emits no bytes; m_iUnderLineDots is left for CRLF to
		/// clear.
		/// </summary>
		protected virtual void ResetCharacterAttributes()
		{
			this.m_bBold = false;
			this.m_iUnderLineThickness = 0;
			this.m_bItalic = false;
			this.m_iColor = 1;
			this.m_bReverseVideo = false;
			this.m_aiFontSize[0] = 1;
			this.m_aiFontSize[1] = 1;
            this.m_iAlignment = -1;
		}

		/// <summary>
		/// Appends the characters from iOffset up to but not including iEnd, so 3 and 7 append
		/// indices 3 to 6, and -1 appends nothing. It always returns -1 to clear the caller's
		/// pending start, and an out-of-range substring is ignored.
		/// </summary>
		protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd)
		{
			if (iOffset != -1)
			{
				try
                {
                    this.m_objBufferData.Append(strData.Substring(iOffset, iEnd - iOffset));
                }
                catch (Exception e)
                {
                }
            }
			return -1;
		}
		
		/// <summary>
		/// The list clone is shallow: the ByteArray elements are shared with the live list, while
		/// the current line buffer is copied by its bytes.
		/// </summary>
		protected virtual void SavePageModeData()
		{
			// Clear
			m_listCopyPageModeData.Clear();
			m_listCopyPageModeData = null;

			// Save page mode data
			m_listCopyPageModeData = (ArrayList)m_listPageModeData.Clone();
			m_objCopyBufferData = new ByteArray(m_objBufferData.GetBytes());


            // Set code page command.
            this.m_objCopyBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));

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
		/// Parses one embedded sequence that starts after "ESC |": an optional '*', an optional
		/// decimal number, then a command suffix. It returns the bytes to insert into the current
		/// line and writes to aiNextOffset[0] the distance from the ESC to the sequence's last
		/// character, which is its length minus one; 1 means only the bar was consumed. Barcodes
		/// and bitmaps commit their own lines, and feeds update m_iHeightCursor.
		/// </summary>
		protected virtual byte[] CheckESC(string strData, int iOffset, int[] aiNextOffset)
		{
			int iNumLength = 0;

            // These early returns leave aiNextOffset untouched.
            if (strData == null || aiNextOffset == null)
			{
				return (new byte[0]);
			}

			if (iOffset > strData.Length - 1)
			{
				return (new byte[0]);
			}

			ByteArray objBuffer = new ByteArray();

			int iNumValue = 0;

			bool bNumFlag = false;
			
			int iShiftValue = 1;

			// Descida becomes to clear before next data making
			bool bNextValidityFlag = true;

			// flag
			bool bThrowFlag = false;
			bool bEmbeddedAttrFlag = false;

			// A '*' marks an embedded attribute; it moves the offset, but the shift counts it only
			// for E, R and dL.
			if (strData[iOffset].Equals('*'))
			{
				bEmbeddedAttrFlag = true;
				iOffset++;
			}

			// Digits are accumulated as a double. Once the value exceeds int.MaxValue, iNumValue
			// keeps its last in-range value and no suffix is interpreted. Reading past the end of
			// the string is caught and gives a shift of 1.
			if (Char.IsDigit(strData[iOffset]))
			{
				int iPositionNum = iOffset;
				double dNumValue = 0;
				try
				{
					for (; Char.IsDigit(strData[iPositionNum]); iPositionNum++)
					{
						iNumLength++;
						dNumValue = dNumValue * 10 + Char.GetNumericValue(strData[iPositionNum]);
						
						if (dNumValue > int.MaxValue)
						{
							bNextValidityFlag = false;

							if (dNumValue >= 9.223372036854776e+17)
							{
								break;
							}
							else
							{
								continue;
							}
						}

						iNumValue = (int)dNumValue;
					}
				}
				catch (Exception e)
				{
					aiNextOffset[0] = 1;
                    return objBuffer.GetBytes();
				}

				// Adjust the iShiftValue into the correct increment
				iShiftValue += iPositionNum - iOffset;
				// For "ESC|2C" the parser reads 2, the shift becomes 1 + 1 = 2, and the offset
				// moves to the C.
				iOffset = iPositionNum;
				bNumFlag = true;
			}
			else if (strData.Substring(iOffset).StartsWith("tL"))
			{
				// Logo tokens are consumed with no output and no suffix check.
				iShiftValue += 2;
				bNextValidityFlag = false;
			}
			else if (strData.Substring(iOffset).StartsWith("bL"))
			{
				iShiftValue += 2;
				bNextValidityFlag = false;
			}
            else if (strData.Substring(iOffset).StartsWith("sL"))
            {
                iShiftValue += 2;
                bNextValidityFlag = false;
            }
			else if (strData.Substring(iOffset).StartsWith("bC"))
			{
				// Bold on emits the command and caches the bold-on bytes; bThrowFlag is false
				// here, so both calls produce the same command.
				iShiftValue += 2;
				objBuffer.Append(this.CreateBoldCommand(true, bThrowFlag));
				bNextValidityFlag = false;

				this.m_abyAttributeBold = this.CreateBoldCommand(true, false);
			}
			else if (strData.Substring(iOffset).StartsWith("iC"))
			{
				iShiftValue += 2;
				objBuffer.Append(this.CreateItalicCommand(true, bThrowFlag));
				bNextValidityFlag = false;

				this.m_abyAttributeItalic = this.CreateItalicCommand(true, false);
			}
			else if (strData.Substring(iOffset).StartsWith("rvC"))
			{
				iShiftValue += 3;
				objBuffer.Append(this.CreateReverseVideoCommand(true, bThrowFlag));
				bNextValidityFlag = false;

				this.m_abyAttributeReverse = this.CreateReverseVideoCommand(true, false);
			}
			else if (strData.Substring(iOffset).StartsWith("tbC"))
			{
				iShiftValue += 3;
				objBuffer.Append(this.CreateSubScriptCommand(true, bThrowFlag));
				bNextValidityFlag = false;
			}
			else if (strData.Substring(iOffset).StartsWith("tpC"))
			{
				iShiftValue += 3;
				objBuffer.Append(this.CreateSuperScriptCommand(true, bThrowFlag));
				bNextValidityFlag = false;
			}
			else if (strData.Substring(iOffset).StartsWith("cA"))
			{
				// Alignment sequences emit nothing. They set m_iAlignment for CRLF's positioning
				// and cache an alignment command for GetAttributeCommand.
				iShiftValue += 2;

				this.m_iAlignment = UposConst.PTR_BC_CENTER;
				bNextValidityFlag = false;
				this.m_abyAttributeAlignment = CreateAlignmentCommand(UposConst.PTR_BC_CENTER, false);
			}
			else if (strData.Substring(iOffset).StartsWith("rA"))
			{
				iShiftValue += 2;

				this.m_iAlignment = UposConst.PTR_BC_RIGHT;
				bNextValidityFlag = false;
				this.m_abyAttributeAlignment = CreateAlignmentCommand(UposConst.PTR_BC_RIGHT, false);
			}
			else if (strData.Substring(iOffset).StartsWith("N"))
			{
				// The normal sequence emits the reset bytes, then resets the tracked attributes,
				// strike-through and every cached attribute.
				iShiftValue += 1;
				objBuffer.Append(this.CreateNormalCommand(false));
				ResetCharacterAttributes();
				bNextValidityFlag = false;
				//To clear the strike through attribute
				this.m_objESCStrikeThrough.SetStrikeThroughMode(false);
				this.m_objESCStrikeThrough.SetHeightDouble(false);

				this.m_abyAttributeBold = null;
				this.m_abyAttributeItalic = null;
				this.m_abyAttributeReverse = null;
				this.m_abyAttributeFontSize = null;
				this.m_abyAttributeAlignment = null;
				this.m_abyAttributeUnderline = null;
				this.m_abyAttributeCustomColor = null;
				this.m_abyAttributeRGBColor = null;
				this.m_abyAttributeShading = null;
			}
			else if (strData.Substring(iOffset).StartsWith("lA"))
			{
				iShiftValue += 2;

				this.m_iAlignment = UposConst.PTR_BC_LEFT;
				bNextValidityFlag = false;
				this.m_abyAttributeAlignment = CreateAlignmentCommand(UposConst.PTR_BC_LEFT, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
			{
				// The cancel forms are checked after the "bC"-style forms; they start with '!', so
				// neither form shadows the other.
				iShiftValue += ESC_BOLD_CANCEL.Length;
				objBuffer.Append(this.CreateBoldCommand(false, bThrowFlag));
				bNextValidityFlag = false;
				this.m_abyAttributeBold = this.CreateBoldCommand(false, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
			{
				iShiftValue += ESC_ITALIC_CANCEL.Length;
				objBuffer.Append(this.CreateItalicCommand(false, bThrowFlag));
				bNextValidityFlag = false;
				this.m_abyAttributeItalic = this.CreateItalicCommand(false, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
			{
				iShiftValue += ESC_REVERSE_VIDEO_CANCEL.Length;
				objBuffer.Append(this.CreateReverseVideoCommand(false, bThrowFlag));
				bNextValidityFlag = false;
				this.m_abyAttributeReverse = this.CreateReverseVideoCommand(false, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
			{
				iShiftValue += ESC_SUBSCRIPT_CANCEL.Length;
				objBuffer.Append(this.CreateSubScriptCommand(false, bThrowFlag));
				bNextValidityFlag = false;
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
			{
				iShiftValue += ESC_SUPERSCRIPT_CANCEL.Length;
				objBuffer.Append(this.CreateSuperScriptCommand(false, bThrowFlag));
				bNextValidityFlag = false;
			}
			else if (bThrowFlag)
			{
				//Find Barcode Parameters for PageMode Emphasis attr version
				int indexRows = -1;
				int indexRowsEnd = -1;
				int indexWidth = -1;
				int indexWidthEnd = -1;
				int indexWidthMag = -1;
				int indexWidthMagEnd = -1;
				int indexAlignment = -1;

				try
				{
					indexRows = strData.IndexOf('R', iOffset + 1);
					indexRowsEnd = strData.IndexOf('s', indexRows);
					indexWidth = strData.IndexOf('h', indexRowsEnd);
					indexWidthEnd = strData.IndexOf('w', indexWidth);
					indexWidthMag = strData.IndexOf('a', indexWidthEnd);
					indexWidthMagEnd = strData.IndexOf('t', indexWidthMag);
					indexAlignment = strData.IndexOf('d', indexWidthMagEnd);
					strData.IndexOf('e', indexAlignment);
				}
				catch
				{
				}

				// When this attribute and other attribute are written adjacently, other attribute resists
				if (indexRows - iOffset < 10 && 
					0 <= indexRows && indexRows < indexRowsEnd && indexRowsEnd < indexWidth && 
					indexWidth < indexWidthEnd && indexWidthEnd < indexWidthMag && 
					indexWidthMag < indexWidthMagEnd)
				{
					string strPrevious = strData.Substring(0, iOffset);
					string strContinue = strData.Substring(indexRows, strData.Length - indexRows);

					// numValue is common in attribute location option
					iNumValue = strContinue.Length - 1;

					strData = strPrevious + iNumValue + strContinue;

					iShiftValue += iNumValue.ToString().Length;
					iOffset = strPrevious.Length + iShiftValue - 1;

					bNextValidityFlag = true;
				}
			}

			// With a valid or absent number the suffix is looked up. An unknown suffix leaves the
			// shift at the digit count plus one, so its letters are printed.
			if (bNextValidityFlag)
			{
				//Check will be done for known uimsi command,
				//if Unknown command is found undo all scanned command and
				//just append as real information 
				if (strData.Substring(iOffset).StartsWith("P"))
				{
					// These suffixes are consumed without output.
					iShiftValue += 1;
				}
				else if (strData.Substring(iOffset).StartsWith("fP"))
				{
					iShiftValue += 2;
				}
				else if (strData.Substring(iOffset).StartsWith("sP"))
				{
					iShiftValue += 2;
				}
				else if (strData.Substring(iOffset).StartsWith("B"))
				{
					// The numbered bitmap is committed through AppendBitmapDataImpl directly, and
					// nothing is added to the returned bytes.
					iShiftValue += 1;
					//User defined graphic
					CreateBitmapCommand(iNumValue, bThrowFlag);
				}
				else if (strData.Substring(iOffset).StartsWith("lF"))
				{
					iShiftValue += 2;
					// Feed-lines defaults to one line, and it also updates the line-feed
					// statistics with the raw number, which is 0 when none was given.
					objBuffer.Append(CreateFeedLinesCommand(bNumFlag, iNumValue, bThrowFlag));
					this.m_objPrintStruct.SetLineFeedCount(iNumValue);
				}
				else if (strData.Substring(iOffset).StartsWith("uF"))
				{
					iShiftValue += 2;
					objBuffer.Append(CreateFeedUnitsCommand(bNumFlag, iNumValue, bThrowFlag));
				}
				else if (strData.Substring(iOffset).StartsWith("rF"))
				{
					iShiftValue += 2;
				}
				else if (strData.Substring(iOffset).StartsWith("E"))
				{
					//Cut
					if (bEmbeddedAttrFlag)
					{
						// A '*' adds one more consumed character for E, R and dL.
						iShiftValue += 1;
					}

					iShiftValue += 1;
				}
				else if (strData.Substring(iOffset).StartsWith("fT"))
				{
					// A typeface sequence without a number selects 0.
					if (!bNumFlag)
					{
						iNumValue = 0;
					}

					iShiftValue += 2;
					byte[] abyDataBuffer = CreateFontTypefaceCommand(iNumValue, bThrowFlag);

					objBuffer.Append(abyDataBuffer);

				}
				else if (strData.Substring(iOffset).StartsWith("uC"))
				{
					// The underline bytes are built twice, once for output and once for the cache,
					// and both calls record the same thickness.
					iShiftValue += 2;
					objBuffer.Append(CreateUnderlineCommand(bNumFlag, iNumValue, bThrowFlag));

					this.m_abyAttributeUnderline = CreateUnderlineCommand(bNumFlag, iNumValue, false);

				}
				else if (strData.Substring(iOffset).StartsWith("!uC"))
				{
					iShiftValue += 3;
					objBuffer.Append(CreateUnderlineCommand(true, 0, bThrowFlag));
					this.m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);

				}
				else if (strData.Substring(iOffset).StartsWith("rC"))
				{
					iShiftValue += 2;
					objBuffer.Append(CreateColorCommand(bNumFlag, iNumValue, bThrowFlag));
					
					this.m_abyAttributeCustomColor = CreateColorCommand(bNumFlag, iNumValue, false);

				}
				else if (strData.Substring(iOffset).StartsWith("sC"))
				{
					iShiftValue += 2;
					objBuffer.Append(CreateShadingCommand(bNumFlag, iNumValue, bThrowFlag));

					this.m_abyAttributeShading = CreateShadingCommand(bNumFlag, iNumValue, false);

				}
				else
				{
					// The size suffix "C" takes 1 to 4: 1 is normal, 2 double width, 3 double
					// height and 4 both, each going through case 1 with the chosen multipliers.
					// Any other number, or none, gives a shift of 1.
					if (strData.Substring(iOffset).StartsWith("C"))
					{
						iShiftValue += 1;
						int iMagicWidth = 1;
						int iMagicHeight = 1;

						switch (iNumValue)
						{
							case 1:
								byte[] abyCommandBuffer = new byte[0];
								abyCommandBuffer = CreateFontSizeCommand(iMagicHeight, iMagicWidth, bThrowFlag);

								objBuffer.Append(abyCommandBuffer);

								// Strike-through is told whether the height is doubled.
								bool bESC_StrikeThroughHeightDouble = false;
								if (iMagicHeight == 2)
								{
									bESC_StrikeThroughHeightDouble = true;
								}
								this.m_objESCStrikeThrough.SetHeightDouble(bESC_StrikeThroughHeightDouble);
								this.m_abyAttributeFontSize = abyCommandBuffer;

								break;

							case 2:
								// change width magnitude only
								iMagicWidth = 2;
                       			
								goto case 1;

							case 3:
								// change height magnitude only
								iMagicHeight = 2;
								goto case 1;

							case 4:
								// change width and height magnitude
								iMagicWidth = 2;
								iMagicHeight = 2;
								goto case 1;

							default:
								//When no match found just continue with next process
								aiNextOffset[0] = 1;
                                return objBuffer.GetBytes();
						}
					}
					else if (strData.Substring(iOffset).StartsWith("hC"))
					{
						// hC sets the width multiplier to the number, defaulting to 1, and keeps
						// the current height. vC does the reverse and also tells strike-through
						// whether the height is above 1.
						iShiftValue += 2;
						if (!bNumFlag)
						{
							iNumValue = 1;
						}
						objBuffer.Append(CreateFontSizeCommand(m_aiFontSize[1], iNumValue, bThrowFlag));
						this.m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iNumValue, false);
					}
					else if (strData.Substring(iOffset).StartsWith("vC"))
					{
						iShiftValue += 2;
						if (!bNumFlag)
						{
							iNumValue = 1;
						}
						objBuffer.Append(CreateFontSizeCommand(iNumValue, m_aiFontSize[0], bThrowFlag));

						bool bESC_StrikeThroughHeightDouble = false;
						if (iNumValue > 1 )
						{
							bESC_StrikeThroughHeightDouble = true;
						}
						this.m_objESCStrikeThrough.SetHeightDouble(bESC_StrikeThroughHeightDouble);
						this.m_abyAttributeFontSize = CreateFontSizeCommand(iNumValue, m_aiFontSize[0], false);

					}
					//text foreground RGB custom attrs
					//These simulate User-Defined Colors
					//They work in page mode AND high speed mode.
					else if (strData.Substring(iOffset).StartsWith("fC"))
					{
						iShiftValue += 2;
						objBuffer.Append(CreateRGBColorCommand(bNumFlag, iNumValue, bThrowFlag));
						
						this.m_abyAttributeRGBColor = CreateRGBColorCommand(bNumFlag, iNumValue, false);

					}
					else if (strData.Substring(iOffset).StartsWith("R"))
					{
						//Cut
						if (bEmbeddedAttrFlag)
						{
							iShiftValue += 1;
						}

						iShiftValue += 1;
                    
						// A count of more than nine digits or above 999999999 makes the shift 1,
						// so the number, the R and the data print as text.
						if (iNumValue > 999999999 || iNumLength > 9)
						{

							iShiftValue = 1;
						}
						else
						{
							// The data is everything after the R. A count larger than what remains
							// is cut to the remaining length, a zero count consumes only the
							// header, and when more text remains only the first count characters
							// are kept.
							string strRetValue = strData.Substring(iOffset + 1);
							if (strRetValue.Equals("") || iNumValue == 0 || strRetValue.Length < iNumValue)
							{
								if (bThrowFlag)
								{
									throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
								}
								else
								{
									if (iNumValue == 0)
									{
										aiNextOffset[0] = iShiftValue;
										return (new byte[0]);
									}
									else
									{
										iNumValue = strRetValue.Length; // CP962,CY2 response
									}
								}
							}

							if (strRetValue.Length > iNumValue)
							{
								strRetValue = strRetValue.Substring(0, iNumValue);
							}

							// For "ESC|5Rabcde" the shift is 2 after the digit, 3 after the R and
							// 8 after the data, ending on the e. CreateBarCodeCommand returns no
							// bytes because the barcode is committed as its own line.
							byte[] retValueBuffer = CreateBarCodeCommand(iNumValue, strRetValue, bThrowFlag);
							objBuffer.Append(retValueBuffer);
							iShiftValue += iNumValue;
						}
					}
					else if (strData.Substring(iOffset).StartsWith("dL"))
					{
						//Cut
						if (bEmbeddedAttrFlag)
						{
							iShiftValue += 1;
						}
						iShiftValue += 2;
						if (bNumFlag)
						{

							// dL counts are clamped to 65535 and otherwise handled like R; without
							// a number only the bar is consumed.
							if (iNumValue > 65535)
							{

								// 5 digits up to limit (Line Deletion command is 2 digits fixation)
								iNumValue = 65535;
							}
							string strDataBarCode = strData.Substring(iOffset + 1);
							if (strDataBarCode.Equals("") || iNumValue == 0 || strDataBarCode.Length < iNumValue)
							{
								if (bThrowFlag)
								{
									throw new PrinterCommandException(106, "Embedded data length is shorter than specified length.");
								}
								else
								{
									if (iNumValue == 0)
									{
										aiNextOffset[0] = iShiftValue;
										return (new byte[0]);
									}
									else
									{
										iNumValue = strDataBarCode.Length; // CP962,CY2 response
									}
								}
							}

							if (strDataBarCode.Length > iNumValue)
							{
								strDataBarCode = strDataBarCode.Substring(0, iNumValue);
							}
							objBuffer.Append(CreateRuledLineCommand(iNumValue, strDataBarCode, bThrowFlag));
							
							// For escaping two character become 2 chars from the length position
							// of data, adjust
							if (bEmbeddedAttrFlag)
							{
								iShiftValue += 1;
							}

							iShiftValue += iNumValue;
						}
						else
						{
							iShiftValue = 1;
						}
					}	//ESC a m11 --> uses SoftID's [m] parameter to start doing the Strike-through effect for the TMU950 in PageMode
						//ESC a m22 --> uses SoftID's [m] parameter to stop doing the Strike-through effect for the TMU950 in PageMode
					else if (strData.Substring(iOffset).StartsWith("stC"))
					{
						// stC with no number enables strike-through, stC0 disables it, and !stC
						// always disables it.
						iShiftValue += 3;

						// If suggested strData[iOffset+4] is not digit
						if(!bNumFlag)
						{
							iNumValue = 1;
						}

						// Enable always skip drawing
						SetStrikeThrough(iNumValue, true, false);
					}
						//ESC a m11 --> uses SoftID's [m] parameter to start doing the Strike-through effect for the TMU950 in PageMode
						//ESC a m22 --> uses SoftID's [m] parameter to stop doing the Strike-through effect for the TMU950 in PageMode
					else if (strData.Substring(iOffset).StartsWith("!stC"))
					{
						iShiftValue += 4;
						// Disable always skip drawing
						SetStrikeThrough(0, false, false);
					}
				}
			}
			else
			{
				//Cut
				if (strData.Substring(iOffset).StartsWith("R"))
				{
					// When no suffix is interpreted, a following R is not consumed; the shift is
					// reset to 1, so the digits and the R print as text.
					iShiftValue = 1;
				}
			}

			aiNextOffset[0] = iShiftValue;

			return (objBuffer.GetBytes());
		}
		
		#region Command Creator

		/// <summary>
		/// Returns no bytes when the station lacks bold, or when turning bold on with a nonzero
		/// typeface named OCR-B; turning bold off is still allowed there. m_bBold changes only when
		/// a command is produced.
		/// </summary>
		protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//defect in test case check
			bool bBoldSupported = m_objPrinterCommonProperties.GetCapStnBold(iStation);
			if (!bBoldSupported)
			{
				return (new byte[0]);
			}

			//TMU950 not supporting bold in OCR mode
			int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 &&
				m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if (bBold)
				{
					return (new byte[0]);
				}
			}
			m_bBold = bBold;

			return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation);
		}

		/// <summary>
		/// Records the italic flag when the station supports italic, but returns no bytes in every
		/// case.
		/// </summary>
		protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			bool bItalicSupported = m_objPrinterCommonProperties.GetCapStnItalic(iStation);
			if (!bItalicSupported)
			{
				return (new byte[0]);
			}
			m_bItalic = bItalic;

			// Italic isn't supported in any model
			return (new byte[0]);
		}

		/// <summary>
		/// Support is decided by the device capability, not the common properties; OCR-B blocks
		/// only turning reverse on.
		/// </summary>
		protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//reverse attribute isn't suitable for some models
			bool bReverseSupported = m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation);
			if (!bReverseSupported)
			{
				return (new byte[0]);
			}

			//TMU950 not supporting reverse video in OCR mode
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 &&
				m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if (bReverseVideo)
				{
					return (new byte[0]);
				}
			}
			m_bReverseVideo = bReverseVideo;

			return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
		}

		protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{
            // Subscript isn't supported in OPOS.
            return new byte[0];
        }

		protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{
            // SuperScript isn't supported in OPOS.
            return new byte[0];
        }

		/// <summary>
		/// For center or right alignment, with characters already on the line and a zero minimum
		/// line spacing, a carriage return comes before the alignment command.
		/// </summary>
		protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			bool bAlignmentSupported = m_objDeviceCapabilityStruct.GetCapAlignment(iStation);
			if (!bAlignmentSupported)
			{
				return (new byte[0]);
			}

			ByteArray objBuffer = new ByteArray();
			bool bSpacing = (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

			//In an alignment attribute change , clear previous received alignment buffer
			if (iAlignment == UposConst.PTR_BC_CENTER || iAlignment == UposConst.PTR_BC_RIGHT)
			{
				if (m_iWidthCharCursor != 0)
				{
					if (bSpacing)
					{
						objBuffer.Append("\r");
					}
				}
			}

			objBuffer.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));

			m_iAlignment = iAlignment;
            return objBuffer.GetBytes();
		}

        /// <summary>
        /// With false, the alignment is cleared first, which changes the carriage-return decision
        /// in the other overload.
        /// </summary>
        protected virtual byte[] CreateNormalCommand(bool bInclCR)
		{
			if (!bInclCR)
			{
                m_iAlignment = -1;
			}
			byte[] abyRetValue = CreateNormalCommand();
			
			return abyRetValue;
		}

		/// <summary>
		/// Builds the bytes that return every tracked attribute to its default. These are an
		/// optional carriage return and the font at 1x1 when the typeface is 0. Then come bold off,
		/// underline 0, size 1x1, italic off, color 1 and reverse off, each only when that
		/// attribute is active, plus the RGB builder every time. Each builder also updates the
		/// tracked state, and any exception is swallowed, returning the bytes built so far.
		/// </summary>
		protected virtual byte[] CreateNormalCommand()
		{
			ByteArray objBuffer = new ByteArray();

			try
			{
				int iStation = m_objCurrentPrinterSetting.GetStation();

				bool bThrowFlag = false;

				bool bSpacing = (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

				//Linefeed before resetting position
				if (m_iAlignment != UposConst.PTR_BC_LEFT)
				{
					if (m_iWidthCharCursor != 0)
					{
						if (bSpacing)
						{
							objBuffer.Append("\r");
							m_iWidthCharCursor = 0;
							m_bESC_LineFeed = true;
						}
					}
				}

				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
				if (m_objCurrentPrinterSetting.GetFontTypeface() == 0)
				{
					objBuffer.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iStation));
				}

				if (m_bBold)
				{
					objBuffer.Append(CreateBoldCommand(false, bThrowFlag));
				}
			
				if (m_iUnderLineThickness != 0)
				{
					objBuffer.Append(CreateUnderlineCommand(true, 0, bThrowFlag));
				}

				if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					objBuffer.Append(CreateFontSizeCommand(1, 1, bThrowFlag));
				}

				if (m_bItalic)
				{
					objBuffer.Append(CreateItalicCommand(false, bThrowFlag));
				}
									
				objBuffer.Append(CreateRGBColorCommand(true, 0, bThrowFlag));
			
				if (m_iColor != 1)
				{
					objBuffer.Append(CreateColorCommand(true, 1, bThrowFlag));
				}

				if (m_bReverseVideo)
				{
					objBuffer.Append(CreateReverseVideoCommand(false, bThrowFlag));
				}
			}
			catch (Exception e)
			{
			}

			return objBuffer.GetBytes();
		}

        /// <summary>
        /// Reads an integer between a start token, which must sit exactly at iOffset, and the next
        /// end token, then moves iOffset onto the end token so the next call starts there. On
        /// "s3h2w100a1t0d12345e", ("s","h",0) reads 3 and moves to 2, ("h","w",2) reads 2, and
        /// ("w","a",4) reads 100 and stops at 8. Any mismatch or parse failure sets iOffset to -1
        /// and returns -1, and every later call then returns -1.
        /// </summary>
        protected virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
		{
			if (iOffset < 0)
			{
				return -1;
			}

			if (strData.IndexOf(strParseStart, iOffset) != iOffset)
			{
				iOffset = -1;
				return -1;
			}

			int iSeek = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
			int iSeekMax = strData.IndexOf(strParseEnd, iOffset);

			if (iSeek < 0 || iSeekMax < iSeek)
			{
				iOffset = -1;
				return -1;
			}

			string strParameter = strData.Substring(iSeek + 1, iSeekMax-iSeek-1);

			try
			{
				int iParam = int.Parse(strParameter);
				iOffset = iSeekMax;
				return iParam;
			}
			catch
			{
				iOffset = -1;
				return -1;
			}
		}

		/// <summary>
		/// Decodes the "s..h..w..a..t..d&lt;data&gt;e" text of an embedded barcode with
		/// ParseBarCodeAttribute. It builds the barcode through the printer service and hands it to
		/// AppendBarcodeData, which commits it as its own line; the method itself always returns an
		/// empty array. PrinterCommandException is rethrown and any other exception is swallowed.
		/// </summary>
		protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			bool bBarcodeSupported = m_objPrinterCommonProperties.GetCapStnBarCode(iStation) &
									m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStation);
			if (!bBarcodeSupported)
			{
				return (new byte[0]);
			}

			int iPrintDirection = GetPrintDirection();
			if (iPrintDirection != 1 && iPrintDirection != 3 &&
				iPrintDirection != 2 && iPrintDirection != 4)
			{
				return (new byte[0]);
			}

			if (iStation == 4)
			{
				return (new byte[0]);
			}

			ByteArray objBuffer = new ByteArray();
            if (this.m_iWidthCharCursor != 0)
            {
			    objBuffer.Append("\n");
            }

			//---------------------------------------------------
			//Extract raw barcode data from brackets
			//---------------------------------------------------
			int iBarcodeHeaderPrefix = 0;

			//--String Format--		 valid? DataType(len)  Ret
			//Prefix				 T      string (2)
			//Space01				 T      string (1)
			//Width in X Axis		 T      int	(rang) (:8)
			//Height				 T      int	(rang) (:8)
			//Width int Axis		 T      int    (rang) (:8)
			//Alignment				 T
			//AboveTextBarCode		 T
			//Data					 T
			
			if (!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e"))
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				else
				{
					return (new byte[0]);
				}
			}
			
			//get embedded param foundation in low speed command value
			int iInternalItemSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iBarcodeHeaderPrefix);
			int iInternalItemWidth = ParseBarCodeAttribute(strAttribute, "h", "w", ref iBarcodeHeaderPrefix);
			int iInternalItemHeight = ParseBarCodeAttribute(strAttribute, "w", "a", ref iBarcodeHeaderPrefix);
			int iInternalItemTextPos = ParseBarCodeAttribute(strAttribute, "a", "t", ref iBarcodeHeaderPrefix);
			int iInteralItemAbove = ParseBarCodeAttribute(strAttribute, "t", "d", ref iBarcodeHeaderPrefix);
			int iInternalItemBarCodeData = iBarcodeHeaderPrefix; //Start of barcode data as determined earlier by the ptspecial fields mechanism					

			// The last character must be the closing 'e', so the data runs from after the 'd' to
			// before it; in the example above, 'd' is at 12 and 'e' at 18, giving "12345".
			int iBarcodeLength = strAttribute.Length - 1;

			// The symbology must be at least 0, and the width and height must be above 0.
			// Otherwise nothing is built, or PrinterCommandException is thrown when throwing is
			// requested.
			if (iInternalItemSymbology < 0 || iInternalItemWidth <= 0 || 
				iInternalItemHeight <= 0 || iInternalItemBarCodeData < 0 || iBarcodeLength < 0 || 
				iInternalItemBarCodeData > iBarcodeLength)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
				else
				{
					return (new byte[0]);
				}
			}

			//end of checking 
			string strRetValue = strAttribute.Substring(iInternalItemBarCodeData + 1, iBarcodeLength-iInternalItemBarCodeData-1);

			int iRotationMode = m_objCurrentPrinterSetting.GetRotationMode();

			try
			{
				// The symbology is set on the service before the barcode command creator instance
				// is created.
				this.m_objCommonPrinterService.SetBarCodeSymbology(iInternalItemSymbology);
                BaseBarCodeCommandCreator objBarcodeCommandCreator = m_objCommonPrinterService.CreateBarCodeInstance(
                                            iStation,
                                            iInternalItemWidth,
                                            iInternalItemHeight,
                                            iInternalItemTextPos,
                                            iInteralItemAbove,
                                            iRotationMode);

                byte[] abyRetValueBuffer = m_objCommonPrinterService.ConvertBarCodeData(strRetValue, iInternalItemSymbology);

                BarCodeCommandStruct objBarCodeStruct = objBarcodeCommandCreator.CreateBarCodeCommand(iInternalItemSymbology, abyRetValueBuffer, false);

				this.AppendBarcodeData(objBarCodeStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
			}
			catch (PrinterCommandException e)
			{
				throw e;
			}
			catch (Exception e)
			{
			}

			return (new byte[0]);
		}

		/// <summary>
		/// Accepts bitmap numbers 1 to 20. The structure comes from the SetImageInstance object for
		/// the current direction, vertical position and line length, and is committed through
		/// AppendBitmapDataImpl at the current height. Statistics record the image size, and no
		/// bytes are returned.
		/// </summary>
		protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			//In slip station, use slip station value when reading
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			bool bBitmapSupported = m_objPrinterCommonProperties.GetCapStnBitmap(iStation);
			if (!bBitmapSupported)
			{
				return (new byte[0]);
			}

			if (iNumber < 1 || iNumber > 20)
			{
				return (new byte[0]);
			}

			int iPrintDirection = GetPrintDirection();
			int iItemWidth = 0;
			
			if (iPrintDirection == 1 || iPrintDirection == 3)
			{
				iItemWidth = m_iPageModePrintAreaWidth;
			}
			else if (iPrintDirection == 2 || iPrintDirection == 4)
			{
				iItemWidth = m_iPageModePrintAreaHeight;
			}
			else
			{
				return (new byte[0]);
			}

			if (iStation == 4)
			{
				return (new byte[0]);
			}
            
			ByteArray objBuffer = new ByteArray();
			if (m_iWidthCharCursor != 0)
			{
				objBuffer.Append("\n");
			}
			
			try
			{
				PageModeImageStruct objPageModeImageStruct = m_objSetBitmap.GetPageModeImageStruct(
																iNumber, iPrintDirection, m_iVerticalPosition, iItemWidth);
				AppendBitmapDataImpl(objPageModeImageStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);

				this.m_objPrintStruct.SetCharPrintedCount(objPageModeImageStruct.GetDotWidth(), objPageModeImageStruct.GetDotWidth(),
															objPageModeImageStruct.GetDotHeight(),
															m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation), 
															m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation), 
															this.m_objCurrentPrinterSetting.GetLineSpacing());
			}
			catch (PrinterCommandException e)
			{
				throw e;
			}
			catch (Exception e)
			{
			}

			return (new byte[0]);
		}

		/// <summary>
		/// The count is capped: above 10000 it becomes 9999, while exactly 10000 is kept. The feed
		/// is the count times the line spacing, so 3 lines of 30 give 90 dots; if that passes the
		/// vertical extent, PrinterCommandException ends the text append. Otherwise the height
		/// cursor advances and the character counter is reset.
		/// </summary>
		protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			ByteArray objBuffer = new ByteArray();

			if (!bNumFlag)
			{
				iNumber = 1;
			}

			if (iNumber > 10000)
			{

				iNumber = 9999;
			}

			int iBorderMinimum = 0;

			//Decide current printing direction
			if (m_iDirection == 1 || m_iDirection == 3)
			{
				iBorderMinimum = m_iPageModePrintAreaHeight;
			}
			else if (m_iDirection == 2 || m_iDirection == 4)
			{
				iBorderMinimum = m_iPageModePrintAreaWidth;
			}
			else
			{
				throw new PrinterCommandException(106, 1004, "PageModeDirection");

			}

			// Need to be calculated the distance from current Device property from status structure
			int iFeedDots = iNumber * m_objCurrentPrinterSetting.GetLineSpacing();


			if (m_iHeightCursor + iFeedDots > iBorderMinimum)
			{
				throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
			}

			m_iHeightCursor += iFeedDots;

			objBuffer.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));

			m_bESC_LineFeed = true;

			m_iWidthCharCursor = 0;

			return objBuffer.GetBytes();
		}

		/// <summary>
		/// Converts the unit count from the map mode to dots using the station's vertical dpi, then
		/// checks and advances the height the same way as CreateFeedLinesCommand; counts above 9999
		/// become 9999.
		/// </summary>
		protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			//In slip station, use slip station value when reading
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			ByteArray objBuffer = new ByteArray();

			if (!bNumFlag)
			{ 
				iNumber = 1;
			}
			else if (iNumber > 9999)
			{
				iNumber = 9999;
			}

			// Decide current printing direction
			int iBorderMinimum = 0;

			if (m_iDirection == 1 || m_iDirection == 3)
			{
				iBorderMinimum = m_iPageModePrintAreaHeight;
			}
			else if (m_iDirection == 2 || m_iDirection == 4)
			{
				iBorderMinimum = m_iPageModePrintAreaWidth;
			}
			else
			{
				throw new PrinterCommandException(106, 1004, "PageModeDirection");

			}

			// fill as ByteArray
			// fit to current mapMode
			// Need to be calculated the distance from current Device property from status structure
			int iFeedDots = UnitConversion.ConvertMapToDot(iNumber, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));

			if (m_iHeightCursor + iFeedDots > iBorderMinimum)
			{
				throw new PrinterCommandException(106, 1004, "The print data is sticking out of the valid print area.");
			}

			m_iHeightCursor += iFeedDots;
			objBuffer.Append(m_objCommandCreator.GetCommandUnitFeed(iFeedDots));

			m_bESC_LineFeed = true;

			m_iWidthCharCursor = 0;

			return objBuffer.GetBytes();
		}

		/// <summary>
		/// The typeface list from the common properties is 1-based; 0 selects the default face, and
		/// values above the list length give no bytes. Only changes that involve OCR-B produce
		/// bytes; any other selection just records the typeface index and name in the setting.
		/// </summary>
		protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			//In slip station, use slip station value when reading
			if (iStation == 1)
			{
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			string[] strLocalFonttypeface = m_objPrinterCommonProperties.GetFontTypefaceList();

			if (strLocalFonttypeface == null || strLocalFonttypeface.Length == 1 && strLocalFonttypeface[0].Equals(""))
			{
				return (new byte[0]);
			}

			if (iNumber < 0 || iNumber > strLocalFonttypeface.Length)
			{
				return (new byte[0]);
			}

			ByteArray objBuffer = new ByteArray();

			//If current printer as well as fonttypeface param provided as OCR-B, then quality command should also includeing 
			//Appending current startup property setting
			if (m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") ||
				(iNumber >= 1 && strLocalFonttypeface[iNumber - 1].Equals("OCR-B")))
			{
				//Do quality command(delata processing = not necessary)
				int iQuality = 0;
				// The quality value comes from the station's letter-quality property.
				if (this.m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
				{
					iQuality = 1;
				}
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				// Returning to the default face clears the name first, so the bold, underline,
				// size and reverse builders below no longer see OCR-B and reapply the current
				// attributes that OCR-B had blocked.
				if (iNumber == 0)
				{
					int iFontIndex = this.m_objCurrentPrinterSetting.GetFontIndex();
					m_objCurrentPrinterSetting.SetFontTypefaceName(""); //Reset to default
					objBuffer.Append(m_objCommandCreator.GetCommandFont(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation));
					objBuffer.Append(this.m_objCommandCreator.GetCommandQuality(iQuality, iStation));
					// Align all attributes that are not supported in high quality
					// mode (Bold, Reverse, MagFont)
					objBuffer.Append(this.CreateBoldCommand(m_bBold, bThrowException));
					objBuffer.Append(this.CreateUnderlineCommand(true, m_iUnderLineThickness, bThrowException));
					objBuffer.Append(this.CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], bThrowException));
					objBuffer.Append(this.CreateReverseVideoCommand(m_bReverseVideo, bThrowException));
				}
				else
				{
					//Reset Property
					m_objCurrentPrinterSetting.SetFontTypefaceName(strLocalFonttypeface[iNumber - 1]);
					// Selecting OCR-B sends font type 1 and quality 1, whatever the letter-quality
					// value.
					objBuffer.Append(m_objCommandCreator.GetCommandFontType(1, iStation)); //Only OCR-B in high quality mode
					objBuffer.Append(this.m_objCommandCreator.GetCommandQuality(1, iStation));
				}
			}
			else//non OCR.
			{
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				if (iNumber >= 1)
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strLocalFonttypeface[iNumber - 1]);
				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
				}
                return new byte[0];
			}

            return objBuffer.GetBytes();
        }

		/// <summary>
		/// Without a number the thickness defaults to 1, and it is clamped to the device maximum,
		/// so 3 with a maximum of 2 becomes 2; a maximum of 0 means no support. Under OCR-B only
		/// thickness 0 is allowed, and the thickness is recorded only when a command is produced.
		/// </summary>
		protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			int iUnderLineMax = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);

			//No Support for Underline when Max value is not > 0
			bool bUnderlineSupported = (iUnderLineMax > 0);
			if (!bUnderlineSupported)
			{
				return (new byte[0]);
			}

			if (!bNumFlag)
			{
				iNumber = 1;
			}

			//Check Range
			if (iNumber > iUnderLineMax)
			{
				iNumber = iUnderLineMax;
			}

			//Accept x0, Error otherwise
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && 
				m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && 
				iNumber != 0)
			{
				return (new byte[0]);
			}

			//reissue the esc sequence with updated params , this is fine until the GCO supports only 1 null value for each attr
			int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();

			ByteArray retBuffer = new ByteArray();
			retBuffer.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iStation));
			m_iUnderLineThickness = iNumber;

			return retBuffer.GetBytes();
		}

		/// <summary>
		/// Without a number the color defaults to 2, and under OCR-B only color 1 is accepted; no
		/// capability check is made here.
		/// </summary>
		protected virtual byte[] CreateColorCommand(bool bNumflag, int iNumber, bool bThrowException)
		{
			//Process CC4W processing as black
			//Process CC2W,CC3W processing as red
			if (!bNumflag)
			{
				iNumber = 2;
			}
            
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//This valid for 2nd color attribute,
			//so no prior check required at FLT lvl
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 &&
				m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") &&
				iNumber != 1)
			{
				return (new byte[0]);
			}

            ByteArray retBuffer = new ByteArray();

			retBuffer.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
			m_iColor = iNumber;

			return retBuffer.GetBytes();
		}

		/// <summary>
		/// Returns no bytes whether or not shading is supported.
		/// </summary>
		protected virtual byte[] CreateShadingCommand(bool bNumflag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			bool bShadingSupported = m_objDeviceCapabilityStruct.GetCapShading(iStation);
			if (!bShadingSupported)
			{
				return (new byte[0]);
			}

			// does not support shading
			return (new byte[0]);
		}
		
		#region custom OPOS large ESC sequences

		/// <summary>
		/// Zero multipliers become 1 and values above the device maximum are clamped to it, so
		/// height 0 and width 10 with a maximum of 8 become 1 and 8; negative values give no
		/// command. OCR-B accepts only 1x1, and the multipliers are stored only when a command is
		/// produced.
		/// </summary>
		protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();

			//min size defaults
			//No throw exception , default values are set
			if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation) ||
				iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
			{
				if (iHeight == 0)
				{
					iHeight = 1;
				}
				else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
				{
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
				}
				else
				{
					return (new byte[0]);
				}

				if (iWidth == 0)
				{
					iWidth = 1;
				}
				else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
				{
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
				}
				else
				{
					return (new byte[0]);
				}
			}

			//max size for all except ocr
			//TMU950 not supporting size change in OCR mode
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && 
				m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
			{
				if (iHeight != 1 || iWidth != 1)
				{
					return (new byte[0]);
				}
			}

			// reissue the esc sequence with updated params , this is fine 
			// until the GCO supports only 1 null value for each attr
			// double line
			ByteArray objBuffer = new ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandFontSize(m_objCurrentPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));
            
			m_aiFontSize[0] = iWidth;
			m_aiFontSize[1] = iHeight;

			return objBuffer.GetBytes();
		}

		/// <summary>
		/// Always returns no bytes; CreateNormalCommand and GetAttributeCommand still call it.
		/// </summary>
		protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Disabled this function in ver1.9.0015 , since it interupts while writing
			return (new byte[0]);
		}

		#endregion

		/// <summary>
		/// Turns the alignment into a horizontal position in dots for the line about to be
		/// committed, using m_iWidthCursor as the line width. At density 0, with line length 576
		/// and a 200-dot line, centered gives 188 and right gives 576 - 201 = 375. At density 1 the
		/// width and cursor are doubled and the result halved, for example (1152 - 400) / 2 / 2 =
		/// 188.
		/// </summary>
		protected virtual byte[] CreateHorizontalPositionCommand(int iPosition, bool bThrowException)
		{
			int iWidth = 0;
			int iHorizontalPosition = 0;

			// 最大横位置(ドット)判定
			if (m_iDirection == 1 || m_iDirection == 3)
			{
				iWidth = this.m_iPageModePrintAreaWidth;
			}
			else if (m_iDirection == 2 || m_iDirection == 4)
			{
				iWidth = this.m_iPageModePrintAreaHeight;
			}

			//For 162u , the command supports double print area
			if (m_iDensity == 1)
			{
				iWidth *= 2;
			}

			// Under control of PosPrinter class.
			// Below is internlized positions

			if (m_iAlignment == UposConst.PTR_BC_CENTER)
			{
				iHorizontalPosition = (iWidth - this.m_iWidthCursor) / 2;

				// If the printing position is extremely close to the right,then in some printers the printing position will
				// be positioned further to the right.This protection will solve that.

				if (m_iDensity == 1)
				{
					iHorizontalPosition = iHorizontalPosition / 2;
				}
			}
			else if (m_iAlignment == UposConst.PTR_BC_RIGHT)
			{
				iHorizontalPosition = iWidth - (this.m_iWidthCursor + 1);
				if (iHorizontalPosition < 0)
				{
					iHorizontalPosition = 0;
				}

				// CP432 in Enclosure of the fact that it is different definition of the printing position, 
				// it will bear -> solution has not been
				// Above statement says that XPrint is printed in dots, hence 2*No(which is expected) 
				// is get  printed

				if (m_iDensity == 1)
				{
					iHorizontalPosition = iHorizontalPosition / 2;
				}
			}
			else if (m_iAlignment == UposConst.PTR_BC_LEFT)
			{
				iHorizontalPosition = iPosition;
			}
			else
			{
				if ( iPosition >= 0 )
				{
					// Without alignment, the position is taken in map-mode units and converted
					// with the page-mode station's horizontal dpi; negative values leave the
					// position at 0.
					iHorizontalPosition = UnitConversion.ConvertMapToDot(iPosition, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiX(this.m_iStationIndex));
				}
			}

			//In 162U , command supports a double area of page print.
			if (m_iDensity == 1)
			{
				// The result is clamped to the line length in undoubled dots.
				if (iHorizontalPosition > iWidth / 2)
				{
					// 印字可能領域より印字領域が大きい
					iHorizontalPosition = iWidth / 2;
				}
			}
			else
			{
				if (iHorizontalPosition > iWidth)
				{
					// 印字可能領域より印字領域が大きい
					iHorizontalPosition = iWidth;
				}
			}

			ByteArray objBuffer = new ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandPosition(0, iHorizontalPosition));

			return objBuffer.GetBytes();
		}
		
		/// <summary>
		/// At density 0 one dot is subtracted, then the value is clamped to the range 0 to the
		/// vertical extent, so 61 becomes 60. Axis selector 1 is used here and 0 for the horizontal
		/// position.
		/// </summary>
		protected virtual byte[] CreateVerticalPositionCommand(int iPosition, bool bThrowException)
		{
			int iHeight = 0;
			int iVerticalPosition = 0;

			// 最大縦位置(ドット)判定
			if (m_iDirection == 1 || m_iDirection == 3)
			{
				iHeight = this.m_iPageModePrintAreaHeight;
			}
			else if (m_iDirection == 2 || m_iDirection == 4)
			{
				iHeight = this.m_iPageModePrintAreaWidth;
			}

			// This position must be in normal size only
			// to fix vertical position issue in Slip case
			iVerticalPosition = iPosition;

			if (m_iDensity == 0)
			{
				iVerticalPosition--;
			}

			// 印字可能領域より印字領域が大きい
			if (iVerticalPosition > iHeight)
			{
				// 印字可能領域より印字領域が大きい
				iVerticalPosition = iHeight;
			}
			else if (iVerticalPosition < 0)
			{
				iVerticalPosition = 0;
			}

			// Internalize the data.
            ByteArray objBuffer = new ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandPosition(1, iVerticalPosition));

			return objBuffer.GetBytes();
		}

		/// <summary>
		/// Wraps the creator's print-area command for the given rectangle.
		/// </summary>
		protected virtual byte[] CreatePrintAreaCommand(Rectangle objArea, bool bThrowException)
		{
			ByteArray objBuffer = new ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));

			// Internalize the data.
			return objBuffer.GetBytes();
		}

		/// <summary>
		/// Compares with the direction before the last SetPrintDirection call, not with the
		/// direction last emitted. After a single SetPrintDirection(1), the first line of every
		/// append sends the direction again.
		/// </summary>
		protected virtual byte[] CreatePrintDirectionCommand(bool bThrowException)
		{
			if (this.m_iDirection == this.m_iDirectionOld)
			{
				return new byte[0];
			}

			ByteArray objBuffer = new ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandPageModePrintDirection(m_iDirection));

			return objBuffer.GetBytes();
		}

		/// <summary>
		/// Restores the layout state from the snapshot taken by SavePageModeData, resets the
		/// statistics counts, then drops the snapshot. It has to run before the append's finally
		/// block clears that snapshot, and the restored list shares its ByteArray elements with the
		/// list in use when the snapshot was taken.
		/// </summary>
		protected virtual void UndoPageModeData()
		{
			m_listPageModeData.Clear();
			m_listPageModeData = null;

			m_listPageModeData = (ArrayList)m_listCopyPageModeData.Clone();
			m_objBufferData = new ByteArray(m_objCopyBufferData.GetBytes());
            
            m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());

			m_objPrintStruct.ResetCountData(); //reset

			m_iFeedValue = m_iCopyFeedValue;
			m_iPageModeHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth = m_iCopyPageModeWidth;
			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;
                        
			FlushSavedPageModeData();
		}

		/// <summary>
		/// Commits the line buffer as it is, without position or feed commands.
		/// </summary>
		protected virtual void AddDataBufferToList()
		{
			this.m_listPageModeData.Add(m_objBufferData);

			this.m_objBufferData = new ByteArray();
            
            // Set code page command.
            this.m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(this.m_objCurrentPrinterSetting.GetCharacterSet()));
		}

		/// <summary>
		/// Uses the page-mode station for the baseline, not the slip-resolved station.
		/// </summary>
		protected virtual void InitializePositionSetting()
		{
			this.m_iWidthCursor = 0;
            this.m_iHeightCursor = 0;

			// If this command is Receipt station, The value must be used when calling by the "ESC a" after calling "dL", "B". 
			this.m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);

		}

		/// <summary>
		/// Restores the line ascent from the current setting and clears the descent and the
		/// reserved feed, so the setting must be installed before this runs.
		/// </summary>
		protected virtual void InitializeLineSetting()
		{
			// Line Setting Initialize
			// Reset under line status
			// Class.BasePrinter parameter is default value.
			this.m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			this.m_iBelowBaseLineDots = 0;

			// Initialize feed status
			this.m_iFeedValue = 0;
		}
		
		///<summary>
		///Create ESC_Id Command
		///</summary>
		protected virtual byte[] CreateRuledLineCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			// Obtain a the number of stations.
			int _iStation = m_objCurrentPrinterSetting.GetStation();
			// Station 1 resolves to the slip selection for the capability lookup. Without
			// ruled-line support it throws only when asked to; in both cases no bytes are produced
			// here.
			if (_iStation == 1)
			{
				_iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			// Number of surpport
			int _iSupport = m_objPrinterCommonProperties.GetCapStnRuledLine(_iStation);
			if(_iSupport == 0)
			{
				if(bThrowException == true)
				{
					throw new PrinterCommandException(111, "Ruled line is not supported.");
				}
				else
				{
					return(new byte[0]);
				}
			}
			
			byte[] _abyBuffer = new byte[0];

			return(_abyBuffer);
		}

		/// <summary>
		/// Setting strike-through
		/// </summary>
		/// <param name="iNumber">Setting item N</param>
		/// <param name="bEnable">Setting item m</param>
		/// <param name="bThrowException">Exception flag</param>
		public void SetStrikeThrough(int iNumber, bool bEnable, bool bThrowException)
		{
			// Obtain a the number of stations.
			int _iStation = m_objCurrentPrinterSetting.GetStation();
			// Support comes from the device capability; enabling requires a number above 0, and
			// anything else disables strike-through.
			if (_iStation == 1)
			{
				_iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			// Number of surpport
			bool _btrikeThrough = m_objDeviceCapabilityStruct.GetStrikeThrough(_iStation);
			if(_btrikeThrough == false)
			{
				if(bThrowException == true)
				{
					throw new PrinterCommandException(111, "Strike through is not supported.");
				}
				else
				{
					return;
				}
			}

			if (bEnable == true) 
			{
				if(iNumber > 0)
				{
					// Enable strike through
					this.m_objESCStrikeThrough.SetStrikeThroughMode(true);
				}
				else
				{
					// Diseable strike through
					this.m_objESCStrikeThrough.SetStrikeThroughMode(false);
				}
			}
			else 
			{
				// Diseable strike through
				this.m_objESCStrikeThrough.SetStrikeThroughMode(false);
			}
        
			return;
		}

		/// <summary>
		/// Process of attribute directive.
		/// </summary>
		protected byte[] GetAttributeCommand()
		{
			// Joins the cached attribute commands in a fixed order: bold, italic, reverse, size,
			// alignment, underline, custom color, RGB, shading. A null or empty cache is filled
			// with the default-off command. Because the builders update tracked state, this can
			// reset m_bBold, m_aiFontSize, m_iAlignment, m_iUnderLineThickness or m_iColor when
			// the builder is not blocked. Caches that stay empty are rebuilt on every call.
			ByteArray objAttrCommandeBuffer = new ByteArray();

			try
			{
				// Attraute
				if (this.m_abyAttributeBold == null || this.m_abyAttributeBold.Length == 0)
				{
					this.m_abyAttributeBold = this.CreateBoldCommand(false, false);
				}
				if (this.m_abyAttributeItalic == null || this.m_abyAttributeItalic.Length == 0)
				{
					this.m_abyAttributeItalic = this.CreateItalicCommand(false, false);
				}
				if (this.m_abyAttributeReverse == null || this.m_abyAttributeReverse.Length == 0)
				{
					this.m_abyAttributeReverse = this.CreateReverseVideoCommand(false, false);
				}
				if (this.m_abyAttributeFontSize == null || this.m_abyAttributeFontSize.Length == 0)
				{
					this.m_abyAttributeFontSize = this.CreateFontSizeCommand(1, 1, false);
				}
				if (this.m_abyAttributeAlignment == null || this.m_abyAttributeAlignment.Length == 0)
				{
					this.m_abyAttributeAlignment = this.CreateAlignmentCommand(UposConst.PTR_BC_LEFT, false);
				}
				if (this.m_abyAttributeUnderline == null || this.m_abyAttributeUnderline.Length == 0)
				{
					this.m_abyAttributeUnderline = this.CreateUnderlineCommand(true, 0, false);
				}
				if (this.m_abyAttributeCustomColor == null || this.m_abyAttributeCustomColor.Length == 0)
				{
					this.m_abyAttributeCustomColor = CreateColorCommand(true, 0, false);
				}
				if (this.m_abyAttributeRGBColor == null || this.m_abyAttributeRGBColor.Length == 0)
				{
					this.m_abyAttributeRGBColor = CreateRGBColorCommand(true, 0, false);
				}
				if (this.m_abyAttributeShading == null || this.m_abyAttributeShading.Length == 0)
				{
					this.m_abyAttributeShading = CreateShadingCommand(true, 0, false);
				}

				objAttrCommandeBuffer.Append(this.m_abyAttributeBold);
				objAttrCommandeBuffer.Append(this.m_abyAttributeItalic);
				objAttrCommandeBuffer.Append(this.m_abyAttributeReverse);
				objAttrCommandeBuffer.Append(this.m_abyAttributeFontSize);
				objAttrCommandeBuffer.Append(this.m_abyAttributeAlignment);
				objAttrCommandeBuffer.Append(this.m_abyAttributeUnderline);
				objAttrCommandeBuffer.Append(this.m_abyAttributeCustomColor);
				objAttrCommandeBuffer.Append(this.m_abyAttributeRGBColor);
				objAttrCommandeBuffer.Append(this.m_abyAttributeShading);
			}
			catch (Exception e)
			{
			}
			return objAttrCommandeBuffer.GetBytes();
		}
		#endregion
	}
}
