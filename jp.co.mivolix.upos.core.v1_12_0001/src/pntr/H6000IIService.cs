/*
 * Extends a base POS printer service object with a validation print station, two-color receipt
 * support and slip-specific printing, and registers it with the PointOfService library as a
 * printer service. Initialization runs through overrides that call their base implementation
 * before or after their own work. SetInitInformation records the two-color flag in device setting
 * 1. UpdateProperties reads that setting back to configure the receipt station and, when bit 2 of
 * the slip function is set, fills the station 3 properties. UpdateUsingCommand fills the station 3
 * capability struct and pushes it to the receipt and slip command setters. Inherited objects carry
 * the shared state: m_objProperties for per-station values, m_objCapStruct for capabilities and
 * m_aobjCommandSetter for per-station command builders, which the barcode and image paths check
 * against before building output.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;
namespace  jp.co.mivolix.upos.core.v1_12_0001.pntr
{
	/// <summary>
	/// TM-H6000 II POSPrinter Service Object
	/// </summary>
	[Microsoft.PointOfService.ServiceObject(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-H6000II", "MIVOLIX TM-H6000II", 1, 12)]
	public class H6000IIService : jp.co.mivolix.upos.core.v1_12_0001.pntr.H6000Service
	{
		//  Constructor
		public H6000IIService() : base()
		{
			// ServiceObject initialization
            CommonProperties.ServiceObjectDescription = "TM-H6000II Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2001-2017";
            //  Properties about device
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000II Printer";
            CommonProperties.DeviceName = "TM-H6000II";
		}
        
		#region PosPrinterB

        /// <summary>
        ///   Sets the slip line spacing and updates SlpMaxLines when the validation unit is in use.
		/// </summary>
        public override int SlpLineSpacing
        {
            get
            {
                return base.SlpLineSpacing;
            }
            set
            {
                // The base setter runs before any check, so a value the base rejects by throwing
                // never reaches the SlpMaxLines recalculation below.
                base.SlpLineSpacing = value;
                int iRecOrSlp;

                // The selection here comes from m_objProperties, while the SlpLineWidth getter
                // reads it from m_objPrinterSetting; the two sources are not interchangeable in
                // this class.
                iRecOrSlp = m_objProperties.GetSlipSelection();
                int iSlipFunction = m_objPrinterInit.GetSlipFunction();

                // SlpMaxLines is recomputed only when selection 3 is active and bit 2 of the slip
                // function is set. In every other case the previously stored SlpMaxLines is left
                // unchanged.
                if (iRecOrSlp == 3 && (iSlipFunction & 2) != 0)
                {
                    UpdateSlpMaxLines();
                }
            }
        }

        /// <summary>
        ///   Specifies the paper width of the document being printed for PosPrinter.SlpLineWidth.
        /// </summary>  
        public override int SlpLineWidth
        {
            get
            {
                // The open/claim/enable check runs before either branch, so even the base path is
                // guarded here.
                CheckOpenClaimEnable();

                int iRotation = m_objPrinterSetting.GetSlipSelection();
                // Only a printer-setting selection of 4 takes the custom path; any other value
                // returns the base width unchanged.
                if (iRotation != 4)
                {
                    return (base.SlpLineWidth);
                }

                //  to get character setting that depend on SlipSelection.
                int index = m_objProperties.GetSlipSelection();

                //  this printer waits until paper set
                ConfirmStation(1);

                // The width is read in dots for the station index picked by the property
                // selection, after ConfirmStation has waited for paper.
                int lineWidth = m_objProperties.GetStnLineWidth(index);
                int mapMode = m_objProperties.GetMapMode();

                // Map mode 1 is returned as is, so the code treats it as the dot unit. Other modes
                // are converted with 127 passed in the resolution slot, which the barcode size
                // check fills from the capability struct's DPI.
                if (mapMode != 1)
                {
                    lineWidth = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(lineWidth, mapMode, 127);
                }

                return lineWidth;
            }
        }

        #endregion
        
		#region Members

        /// <summary>
        /// Used by UpdateSlpMaxLines as the usable page height in dots; it matches the height 93
        /// given to the station 3 page-mode area and MaxPageHeight. With character height 9 and
        /// spacing 12 it yields (93 - 9) / 12 + 1 = 8 lines, the same value
        /// InitializeValidationProperties stores.
        /// </summary>
        protected int m_iSlpMaxLines = 93;
		
		#endregion

        #region Overridden methods

        /// <summary>
        /// <para>Specifies the emphasized printing mode of the slip station in page mode.</para>
        /// </summary>
        /// <exception cref="Microsoft.PointOfService.PosControlException">
        ///               The slip function is not available or <paramref name="iData"/> is neither on nor off.
        ///          </exception>
        protected virtual void SetSlipEmphasis(int iData)
        {
            // Reached through DirectIO command 310, which has already made this check; it is
            // repeated so direct callers are guarded too.
            CheckOpenClaimEnable();

            // Emphasis is accepted only when bit 2 of the slip function is set; otherwise the else
            // branch throws with extended code 1003.
            if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
            {

                // Only 0 and 1 are accepted. Anything else throws before m_iSlipEmphasis changes,
                // so a rejected value leaves the old mode in place.
                if ((iData != 1) &&
                    (iData != 0))
                    {
                        throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                            Microsoft.PointOfService.ErrorCode.Illegal,
                            1003);
                    }

                // The value is stored first so that helpers created later can take it from
                // m_iSlipEmphasis. The helpers that already exist for station index 1 are updated
                // immediately below.
                m_iSlipEmphasis = iData;

                // Each helper is optional. A null rotation or page-mode helper is skipped rather
                // than created here.
                if (m_aobjRotatePrint[1] != null)
                {
                    m_aobjRotatePrint[1].SetSlipEmphasis(m_iSlipEmphasis);
                }

                if (m_aobjPageMode[1] != null)
                {
                    m_aobjPageMode[1].SetEmphasis(m_iSlipEmphasis);
                }

            }
            else
            {
                // not supported
				  throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1003);

            }
        }


        /** <summary>override method.</summary>
		 */
		protected override void InitializeReceiptProperties()
		{
			// Base values are set first; the two-color branch then overwrites only the receipt
			// (index 0) entries, so without two-color support the base values stand.
			base.InitializeReceiptProperties();
           
			//  set the two color printer properties
			int index = 0;
            if (m_bXmlTwoColor)
            {
                m_objProperties.SetStnSidewaysMaxChars(34, index);
                m_objProperties.SetCapStn2Color(true, index);
                m_objProperties.SetCapStnColor(3, index);

                int recwidth = m_iXmlRecPaperSize;
                // A paper size of 58 gives a 360-dot-wide page area and any other size gives 512.
                // The height 415 matches the MaxPageHeight that InitializeRecUsingCommand sets in
                // the two-color case.
                if (recwidth == 58)
                {
                    m_objProperties.SetPageModeArea(new System.Drawing.Size(360, 415), index);
                }
                else
                {
                    m_objProperties.SetPageModeArea(new System.Drawing.Size(512, 415), index);
                }
            }
        }

        
		/** <summary>Initialize properties depending on validation printer</summary>
		*/
		protected virtual void InitializeValidationProperties()
        {
            // Station 3 holds the validation print settings. A new CommonStationSetting replaces
            // whatever occupied that slot, so calling this again resets the station to these
            // defaults.
            int station = 3;
            m_aobjStationSetting[station] = new jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.CommonStationSetting();

            m_objProperties.SetCapStn2Color(false, station);
            m_objProperties.SetCapStnBarCode(true, station);
            m_objProperties.SetCapStnBitmap(true, station);
            m_objProperties.SetCapStnBold(true, station);
            m_objProperties.SetCapStnCartridgeSensor(0, station);
            m_objProperties.SetCapStnColor(1, station);
            m_objProperties.SetCapStnDhigh(true, station);
            m_objProperties.SetCapStnDwide(true, station);
            m_objProperties.SetCapStnDwideDhigh(true, station);
            m_objProperties.SetCapStnEmptySensor(true, station);
            m_objProperties.SetCapStnItalic(false, station);
            m_objProperties.SetCapStnLeft90(true, station);
            m_objProperties.SetCapStnNearEndSensor(true, station);
            m_objProperties.SetCapStnRight90(true, station);
            m_objProperties.SetCapStnRotate180(true, station);
            m_objProperties.SetCapStnUnderline(true, station);
            m_objProperties.SetCapStnPageMode(true, station);

            // The rotation lists declare which rotation codes barcodes and bitmaps accept on this
            // station; 1 is the unrotated mode used elsewhere in this class.
            m_objProperties.SetStnBarCodeRotationList(new int[] { 1, 259 }, station);
            m_objProperties.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 }, station);
            m_objProperties.SetStnCartridgeState(268435456, station);
            m_objProperties.SetStnCurrentCartridge(1, station);
            m_objProperties.SetStnLetterQuality(false, station);
            m_objProperties.SetStnLineChars(45, station);
            m_objProperties.SetStnLineCharsList(new int[] { 45, 60, }, station);
            // Line height 9 and spacing 12 are repeated in the station setting below. Together
            // with the 93-dot page height they produce the SlpMaxLines value of 8 set a few lines
            // down.
            m_objProperties.SetStnLineHeight(9, station);
            m_objProperties.SetStnLineSpacing(12, station);
            // The 270-dot line width equals the width of the station 3 page-mode area set below.
            m_objProperties.SetStnLineWidth(270, station);
            m_objProperties.SetStnSidewaysMaxChars(15, station);
            m_objProperties.SetStnSidewaysMaxLines(22, station);
            // Slip Station
            m_objProperties.SetSlpLinesNearEndToEnd(0);
            // Fixed at 8 here. The SlpLineSpacing setter later recomputes it through
            // UpdateSlpMaxLines when the validation station is selected.
            m_objProperties.SetSlpMaxLines(8);
            m_objProperties.SetSlpPrintSide(0);
            // Slip Page Mode Area
            m_objProperties.SetPageModeArea(new System.Drawing.Size(270, 93), station);
            m_objProperties.SetPageModeDescriptor(5, station);
            m_objProperties.SetPageModePrintDirection(1, station);
            m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), station);
            m_objProperties.SetPageModeHorizontalPosition(0, station);
            m_objProperties.SetPageModeVerticalPosition(0, station);
            // Slip Station Setting
            m_aobjStationSetting[station].SetFontIndex(0);
            m_aobjStationSetting[station].SetAlignment(-1);
            m_aobjStationSetting[station].SetCurrent2ByteCharHeight(16);
            m_aobjStationSetting[station].SetCurrent2ByteCharWidth(8);
            m_aobjStationSetting[station].SetCurrent2ByteCharAboveBaseLine(16);
            m_aobjStationSetting[station].SetCurrentCharHeight(9);
            m_aobjStationSetting[station].SetCurrentCharWidth(6);
            m_aobjStationSetting[station].SetCurrentCharAboveBaseLine(9);
            m_aobjStationSetting[station].SetLeftMargin(0);
            m_aobjStationSetting[station].SetLetterQuality(0);
            m_aobjStationSetting[station].SetLineHeight(9);
            m_aobjStationSetting[station].SetLineSpacing(12);
            m_aobjStationSetting[station].SetRotationMode(1);

            // Runs after the station setting object is fully populated, so the printer setting for
            // station 3 is built from these values.
            SetPrinterSetting(station);

            // Strike-through is also marked for station 3 in the capability struct.
            // UpdateUsingCommand fills the rest of that station's capabilities.
            m_objCapStruct.SetStrikeThrough(true, station);
		}

		/** <summary>Initialize using command</summary>
		*/
		protected override void InitializeRecUsingCommand()
		{
			// The base builds the receipt command setup first; this override then adjusts the
			// flash bitmap command and the capabilities for index 0.
			base.InitializeRecUsingCommand();
			int index = 0;
            // An empty string is passed as the flash bitmap command. A parameter error is rethrown
            // as a PosControlException with error code -1 and extended code 0, wrapping the
            // original exception.
            try
            {
                // update FlashBitmap
                m_aobjCommandSetter[index].SetCommandPrintFlashBitmap("");
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
            }

            //  update two color setting
            if (m_bXmlTwoColor)
            {
                // In two-color mode the receipt page height becomes 415, matching the page-mode
                // area set in InitializeReceiptProperties, and the capability struct is handed to
                // the receipt command setter.
                m_objCapStruct.SetMaxPageHeight(415, index);
                m_aobjCommandSetter[index].SetDeviceCapability(m_objCapStruct);
            }

            // Strike-through is marked after the two-color push, so it is not part of what that
            // SetDeviceCapability call was given at the time of the call.
            m_objCapStruct.SetStrikeThrough(true, index);
		}

		/** <summary>Initialize command for slip given by SlipSelection property.</summary>
		*/
		protected override void InitializeSlpUsingCommand()
        {
	        // Same sequence as the receipt version but for command setter index 1, without the
	        // two-color step.
	        base.InitializeSlpUsingCommand();
	        int index = 1;
	        
            try 
            {
                //  update FlashBitmap
                m_aobjCommandSetter[index].SetCommandPrintFlashBitmap("");
	        } 
            catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
                throw new Microsoft.PointOfService.PosControlException(e.GetMessage(), (Microsoft.PointOfService.ErrorCode)(-1), 0, e);
	        }

			// Strike-through is marked for index 1, the slip command setter slot.
			m_objCapStruct.SetStrikeThrough(true, index);
        }


		/// <summary>
		/// Builds device setting 1 as a bit set before the base runs, so the base initialization
		/// sees it. Bit 1 is always on and bit 2 marks two-color, giving 3 with two-color and 1
		/// without.
		/// </summary>
		protected override void SetInitInformation()
		{
			int iSetting = 1;

            if (m_bXmlTwoColor)
            {
                iSetting |= 2;
            }

			// UpdateProperties later reads this same setting slot to decide the receipt color
			// properties.
			m_objPrinterInit.SetDeviceSetting(1, iSetting);

			base.SetInitInformation();
		}

		protected override void UpdateProperties()
		{
			// Base properties come first; everything below overrides or adds to them.
			base.UpdateProperties();


			// Index 0 is the receipt station in the property arrays.
			int index = 0;
			
			//  get setting
			int iChar = (int)m_objPrinterInit.GetDeviceSetting(1);
			//  two color
			if ((iChar & 2) == 2)
            {
                // With the two-color bit set the receipt gets 34 sideways characters and color
                // capability 3; without it, 15 characters and color capability 1.
                m_objProperties.SetStnSidewaysMaxChars(34, index);
                m_objProperties.SetCapStn2Color(true, index);
                m_objProperties.SetCapStnColor(3, index);
            }
            else
            {
                m_objProperties.SetStnSidewaysMaxChars(15, index);
                m_objProperties.SetCapStn2Color(false, index);
                m_objProperties.SetCapStnColor(1, index);
            }
            // Runs after the sideways character limit is set, so the update uses the value chosen
            // above.
            UpdateSidewaysMaxChars(index);
            // Slip Setting
            int iSlipFuntion = m_objPrinterInit.GetSlipFunction();

            // Is Slip available?
            if ((iSlipFuntion & 2) != 0)
            {
                // The validation station is set up only when bit 2 of the slip function is set.
                // m_iSupportFunction is raised to 3 only in that case.
                InitializeValidationProperties();
                m_iSupportFunction = 3;
            }
            // initialize device property setting
            m_objDeviceSetting = (jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting)m_objPrinterSetting.Clone();
            // The clone is taken after every change above, so the device setting snapshot includes
            // the two-color and validation values.
            m_objDeviceSetting.UpdateProperties(null);
		}
		/**<summary>Update device attribute from printer </summary>
		*/
		protected override void UpdateUsingCommand()
		{

	        //  if the validation unit is installed, set Capstruct
	        if ((m_objPrinterInit.GetSlipFunction() & 2) != 0)
	        {
                // set character for property using commands
                int[] iCharacter = new int[1];
                // Device setting 2 supplies the character set, which is applied before the station
                // 3 capabilities are filled.
                iCharacter[0] = (int)m_objPrinterInit.GetDeviceSetting(2);
                SetCharacterSetProperties(iCharacter[0]);

                //  ValidationPrint
                int index = 3;
                // These capabilities describe station 3 (validation): 80 x 72 DPI, a 9-dot base
                // line, and a MaxPageHeight of 93 that matches m_iSlpMaxLines and the page-mode
                // area height.
                m_objCapStruct.SetDefaultCharHeight(9, index);
                m_objCapStruct.SetDefaultCharWidth(6, index);
                m_objCapStruct.SetCapAlignment(true, index);
                m_objCapStruct.SetCapLeftMargin(true, index);
                m_objCapStruct.SetCapReverseVideo(false, index);
                m_objCapStruct.SetCapShading(false, index);
                m_objCapStruct.SetCutterType(0, index);
                m_objCapStruct.SetDistanceHeadToCutter(0, index);
                m_objCapStruct.SetDistanceStampToCutter(0, index);
                m_objCapStruct.SetFixedKanjiFont(0, index);
                m_objCapStruct.SetHeadType(1, index);
                m_objCapStruct.SetKanjiFontNumber(1, index);
                m_objCapStruct.SetLineSpacingMax(255, index);
                m_objCapStruct.SetLineSpacingMin(0, index);
                m_objCapStruct.SetMaxTimesFontHeight(2, index);
                m_objCapStruct.SetMaxTimesFontWidth(2, index);
                m_objCapStruct.SetPrintDpiX(80, index);
                m_objCapStruct.SetPrintDpiY(72, index);
                m_objCapStruct.SetReverseFeedMax(255, index);
                m_objCapStruct.SetStationPresent(true, index);
                m_objCapStruct.SetUnderLineThicknessMax(1, index);
                m_objCapStruct.SetBaseLineDots(9, index);
                m_objCapStruct.SetMaxPageHeight(93, index);

                // Font 0 is a 6 x 9 ANK font with unit 0, plus 18 x 16 kanji with unit 1.
                CharacterInformationStruct FontMinchoInfo = new CharacterInformationStruct();
                // ANK Font Mincho
                FontMinchoInfo.SetFontType(0);
                FontMinchoInfo.SetWidth(6);
                FontMinchoInfo.SetHeight(9);
                FontMinchoInfo.SetUnit(0);

                //  KANJI
                FontMinchoInfo.SetKanjiWidth(18);
                FontMinchoInfo.SetKanjiHeight(16);
                FontMinchoInfo.SetKanjiUnit(1);

                // ANK Font Gothic
                CharacterInformationStruct Fontgothicinfo = (CharacterInformationStruct)FontMinchoInfo.Clone();
                // The gothic entry is cloned from the first, so it keeps the kanji fields and
                // changes only the type, the 9-dot width and the unit.
                Fontgothicinfo.SetFontType(1);
                Fontgothicinfo.SetWidth(9);
                Fontgothicinfo.SetHeight(9);
                Fontgothicinfo.SetUnit(1);

                m_objCapStruct.SetFontInfo(FontMinchoInfo, 0, index);
                m_objCapStruct.SetFontInfo(Fontgothicinfo, 1, index);

                // The same capability struct, now holding station 3 data, goes to both the receipt
                // (0) and slip (1) command setters.
                m_aobjCommandSetter[0].SetDeviceCapability(m_objCapStruct);
                m_aobjCommandSetter[1].SetDeviceCapability(m_objCapStruct);
            }
            // The base runs last in both branches, after the station 3 capabilities are in place.
            base.UpdateUsingCommand();
        }

		#region printing image

        /// <summary>
        /// Creates the image command table for each station.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            // create command image command table each printer
            ImageCommandInfo[] receiptInfo = new ImageCommandInfo[3];
            // Three entries per station when NV control exists: the NV entry first, then two more.
            // Without NV control the arrays shrink to two so no null slot is left.
            ImageCommandInfo[] slipInfo = new ImageCommandInfo[3];
            int index;
            
            index = 0;
	        // The checks below use m_objNVControl again, so the array size and the entries written
	        // always agree.
	        if (m_objNVControl == null)
	        {
	            receiptInfo = new ImageCommandInfo[2];
		        slipInfo = new ImageCommandInfo[2];
	        }

            ImageCommandInfo imageCommandInfo = new ImageCommandInfo();
            jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct commandStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct();
            if (m_objNVControl != null)
            {
                commandStruct.SetCommandType(0x322);
                commandStruct.SetHeightScale(1);
                commandStruct.SetWidthScale(1);
                imageCommandInfo.SetNormal(true);
                imageCommandInfo.SetSideway(true);
                imageCommandInfo.SetPrintBitmap(false);
                imageCommandInfo.SetSetBitmap(true);
                imageCommandInfo.SetImageCommandStruct(commandStruct);
                // The index counter places each entry in the next free slot. The order stays NV
                // entry, then 0x101, then the raster entry, whether or not NV is present.
                receiptInfo[index++] = imageCommandInfo;
            }
                
            imageCommandInfo = new ImageCommandInfo();
            commandStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct();
            commandStruct.SetCommandType(0x101);
            commandStruct.SetHeightScale(1);
            commandStruct.SetWidthScale(1);
            // Function type 0 marks this 0x101 entry for the receipt; the slip copy below uses
            // function type 1.
            commandStruct.SetFunctionType(0);
            imageCommandInfo.SetNormal(true);
            imageCommandInfo.SetSideway(true);
            imageCommandInfo.SetPrintBitmap(false);
            imageCommandInfo.SetSetBitmap(true);
            imageCommandInfo.SetImageCommandStruct(commandStruct);
            receiptInfo[index++] = imageCommandInfo;

            imageCommandInfo = new ImageCommandInfo();
            commandStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct();
            commandStruct.SetCommandType(0x22);
            commandStruct.SetHeightScale(1);
            commandStruct.SetWidthScale(1);
            // The receipt raster entry is the only receipt entry with PrintBitmap true, and it is
            // limited to 128 rows per command. AdjustImageStruct may change this limit per image.
            commandStruct.SetMaxCommandHeight(128);
            imageCommandInfo.SetNormal(true);
            imageCommandInfo.SetSideway(true);
            imageCommandInfo.SetPrintBitmap(true);
            imageCommandInfo.SetSetBitmap(true);
            imageCommandInfo.SetImageCommandStruct(commandStruct);
            receiptInfo[index++] = imageCommandInfo;

            // The counter restarts so the slip table also fills from slot 0.
            index = 0;
            if (m_objNVControl != null)
            {
                imageCommandInfo = new ImageCommandInfo();
                commandStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct();
                commandStruct.SetCommandType(0x322);
                commandStruct.SetHeightScale(1);
                commandStruct.SetWidthScale(1);
                imageCommandInfo.SetNormal(true);
                imageCommandInfo.SetSideway(true);
                imageCommandInfo.SetPrintBitmap(false);
                imageCommandInfo.SetSetBitmap(true);
                imageCommandInfo.SetImageCommandStruct(commandStruct);
                slipInfo[index++] = imageCommandInfo;
            }

            imageCommandInfo = new ImageCommandInfo();
            commandStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct();
            commandStruct.SetCommandType(0x101);
            commandStruct.SetHeightScale(1);
            commandStruct.SetWidthScale(1);
            commandStruct.SetFunctionType(1);
            imageCommandInfo.SetNormal(true);
            imageCommandInfo.SetSideway(true);
            imageCommandInfo.SetPrintBitmap(false);
            imageCommandInfo.SetSetBitmap(true);
            imageCommandInfo.SetImageCommandStruct(commandStruct);
            slipInfo[index++] = imageCommandInfo;

            imageCommandInfo = new ImageCommandInfo();
            commandStruct = new jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct();
            commandStruct.SetCommandType(1);
            commandStruct.SetHeightScale(1);
            commandStruct.SetWidthScale(1);
            commandStruct.SetFunctionType(0);
            // The slip raster entry uses command type 1 with 8 line-feed dots and is the slip's
            // only entry with PrintBitmap true.
            commandStruct.SetLineFeedDots(8);
            imageCommandInfo.SetNormal(true);
            imageCommandInfo.SetSideway(true);
            imageCommandInfo.SetPrintBitmap(true);
            imageCommandInfo.SetSetBitmap(true);
            imageCommandInfo.SetImageCommandStruct(commandStruct);
            slipInfo[index++] = imageCommandInfo;

            // set receipt info
            m_objImageCommandControl.SetIndependedStation(true);
            // The station index selects which station the following table and memory size apply
            // to. The order is index, then table, then size: receipt 0 gets 1536 bytes and slip 1
            // gets 512.
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(receiptInfo);
            m_objImageCommandControl.SetDownloadMemorySize(1536);

            // set slip info
            m_objImageCommandControl.SetStationIndex(1);
            m_objImageCommandControl.SetImageCommandInfo(slipInfo);
            m_objImageCommandControl.SetDownloadMemorySize(512);            
        }

        /// <summary>
        /// <para>Checks DownloadMemorySize and color property.</para>
        /// </summary>
        /// <param name="iWidth"></param>
        /// <param name="iHeight"></param>
        /// <param name="iColor"></param>
        /// <param name="iDownloadFreeSize"></param>
        /// <returns>
        /// <para>If is has enough space for printing, returns true.</para>
        /// <para>If is hasn't enough space for printing, returns false.</para>
        /// </returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Bytes needed are rows times whole bytes per row times colors, plus 8. For width 100
            // and height 50 with one color that is 50 * 13 + 8 = 658; with two colors it is 50 *
            // 13 * 2 + 8 = 1308, plus 1 below, giving 1309.
            int length = iHeight * ((iWidth + 7) / 8) * iColor + 8;
            // two color
            if (iColor == 2) length++;

            // A size exactly equal to the free space still fits; only a larger one returns false.
            if (length > iDownloadFreeSize)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// <para>Adjusting the paramater for using DMA.</para>
        /// <para>Raster commands are split into smaller blocks when DMA transfer is adjusted.</para>
        /// </summary>
        /// <param name="iStationIndex"></param>
        /// <param name="iRotateMode"></param>
        /// <param name="objCommandStruct"></param>
        /// <param name="objDataStruct"></param>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct objCommandStruct, jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageDataStruct objDataStruct)
        {
            // Rotation codes 257 and 258 are the ones CheckBarCodeSize also treats as swapping
            // width and height.
            bool bRotateRight90 = (iRotateMode == 257 || iRotateMode == 258);
            int iCommandType = objCommandStruct.GetCommandType();

            // Only command types with bit 32 set and bit 256 clear are adjusted. For example 0x22
            // (34) qualifies, 0x101 (257) lacks bit 32, and 0x322 (802) has bit 256, so both of
            // the latter are left unchanged.
            if ((iCommandType & 32) == 32
                && (iCommandType & 256) != 256)
            {
                // DMA adjustment applies only when the image is not rotated by 257 or 258 and the
                // port type is non-zero.
                if (bRotateRight90 == false && m_iXmlPortType != 0)
                {
                    // The row limit is divided by the number of colors, so two-color data gets 64
                    // rows per command.
                    objDataStruct.SetAdjustingWithDMA(true);

                    //  Adjust Height for the DMA transfer
                    objCommandStruct.SetMaxCommandHeight(128 / objDataStruct.GetColor().Length);
                }
                else
                {
                    // Otherwise the limit is 512 rows divided by the color count, for example 256
                    // for two colors.
                    objCommandStruct.SetMaxCommandHeight(512 / objDataStruct.GetColor().Length);

                }
            }
        }

		#endregion

        /// <summary>
        /// Overridden to adjust the print direction of an image downloaded for the slip station.
        /// </summary>
        /// <returns>true: Download is completed normally.</returns>
        protected override bool SetNVRAMDownloadImage(int iBitmapNumber, int iStationIndex, string strFileName, int iWidth, int iAlignment, jp.co.mivolix.upos.core.v1_12_0002.pntr.image.ImageCommandStruct objImageCommandStruct)
        {
            // The base download runs for every station; the adjustment below happens only after it
            // succeeds for the slip station (index 1).
            bool download = base.SetNVRAMDownloadImage(iBitmapNumber, iStationIndex, strFileName, iWidth, iAlignment, objImageCommandStruct);
            if (download && iStationIndex == 1)
            {
                try
                {
                    // The sideways image stored for this bitmap number under rotation code 257 is
                    // fetched from the slip's set-bitmap helper.
                    jp.co.mivolix.upos.core.v1_12_0002.pntr.image.SidewayPrintImageStruct imageInfo = m_aobjSetBitmap[iStationIndex].GetSidewayPrintImageStruct(iBitmapNumber, 257);
                    byte[] data = imageInfo.GetPrintingCommand();
                    // The array must have more than two bytes before its second-to-last byte is
                    // written, which avoids an index fault on short commands.
                    if (null != data && 2 < data.Length)
                    {
                        // The second-to-last byte of the returned printing command is set to 2.
                        // Any exception in this step is ignored, so the base download result is
                        // still returned.
                        data[data.Length - 2] = 2;
                    }
                }
                catch (Exception)
                {
                }
            }
            return download;
        }

        protected override void InitializeStatistics()
        {
            // The statistics entries are registered only when statistics are supported and bit 2
            // of the slip function is set. NotifyInitComplete repeats the same check after
            // initialization finishes.
            base.InitializeStatistics();
            if (m_bXmlSupportStats)
            {
                // statistics
                int iSlipFunction = m_objPrinterInit.GetSlipFunction();
                if ((iSlipFunction & 2) != 0)
                {
                    // Registering the statistics entries again sets them to the same values, so
                    // calling from both paths gives the same result.
                    UpdateStatsProperties();
                }
            }
        }

        /// <summary>
        /// Method of notifying an initialization complete event.
        /// </summary>
        /// <param name="objEvent">Initialization completion event</param>
        public override void NotifyInitComplete(jp.co.mivolix.upos.core.v1_12_0002.pntr.init.PrinterInitializeEvent objEvent)
        {
            // The base notification runs first, then the same statistics condition as in
            // InitializeStatistics is applied.
            base.NotifyInitComplete(objEvent);
            if (m_bXmlSupportStats)
            {
                //statistics
                int iSlipFunction = m_objPrinterInit.GetSlipFunction();
                if ((iSlipFunction & 2) != 0)
                {
                    UpdateStatsProperties();
                }
            }
        }

		/// <summary>
        /// <para>Modifies the value of SlpMaxLines in accordance with Validation LineSpacing .</para>
        /// <para>Calculates using the maximum height of a validation page, the current character height and the line spacing.</para>
		/// </summary>
        protected virtual void UpdateSlpMaxLines()
        {
            // Reads spacing and current character height from station index 1, not station 3,
            // together with the fixed page height m_iSlpMaxLines.
            int iLineSpacing = m_objProperties.GetStnLineSpacing(1);
            int iCurrentCharHeight = m_aobjStationSetting[1].GetCurrentCharHeight();
            int actualPrintLineSpacing = 0;

            // A spacing of 0 leaves the result at 0 rather than dividing by zero. For example,
            // page height 93, character height 9 and spacing 12 give 84 / 12 + 1 = 8 lines.
            if (iLineSpacing != 0)
            {
                actualPrintLineSpacing = (m_iSlpMaxLines - iCurrentCharHeight) / iLineSpacing + 1;
            }

            m_objProperties.SetSlpMaxLines(actualPrintLineSpacing);
        }

        /// <summary>
        /// <para>Registers a value in the statistical information setting screen.</para>
        /// </summary>
        protected virtual void UpdateStatsProperties()
        {
            // Every combination of the two statistic ids and the three operation names is
            // registered with "false", so six calls are made in all.
            string strData = "false";
            string[] type1 = new string[3];
            type1[0] = "Retrieve";
            type1[1] = "Reset";
            type1[2] = "Update";
            int[] type2 = new int[2];
            type2[0] = 2011;
            type2[1] = 2012;

            for (int i = 0; i < type2.Length; i++)
            {
                for (int j = 0; j < type1.Length; j++)
                {
                    m_objServiceHelper.UpdateStatisticsProperty(type2[i], type1[j], strData);
                }
            }
        }

        /// <summary>
        /// Overridden to initialize ServiceObject Object.
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // The base settings are applied first so that the buzzer flag set after them is not
            // overwritten.
            base.InitializeServiceSetting();

            // The buzzer cannot be used.
            m_bSupportBuzzer = false;
        }

        /// <summary>
        /// Overridden to eject the slip being printed before clearing output.
        /// </summary>
        protected override void DeleteOutputInstance()
        {
	        //  if current slip is being printed, clear outputting request
	        if (m_iCurrentSlipIndex == 3 && m_objConfirmState != null)
	        {
		        // Only a slip at index 3 with a confirm state is ejected here; in every other case
		        // the base clear runs directly.
		        int select = m_objConfirmState.GetPrinterPropStruct().GetSlipSelect();
		        // Calling base.SendEjectCommand bypasses any override of the eject. A
		        // PosControlException is ignored so that clearing still proceeds.
		        try
		        {
					// send eject command and can not wait irregular
					//  because after sending TOF, we can delete.
			        base.SendEjectCommand(select);
                }
                catch (Microsoft.PointOfService.PosControlException){}
		        // Afterwards the confirm state is switched to slip instance 1; parameter and state
		        // exceptions are ignored for the same reason.
		        try
		        {
			        m_objConfirmState.SelectSlipInstance(1);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException){} 
                catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException){}
	        }
            // The base clear always runs, whether or not a slip was ejected first.
            base.DeleteOutputInstance();
        }
        
		/// <summary>
		/// Checks the size and alignment of a barcode to be printed.
		/// </summary>
		/// <param name="iStationIndex">Index of selected station</param>
		/// <param name="iHeight">Height of barcode</param>
		/// <param name="iWidth">Width of barcode</param>
		/// <param name="iAlignment">Alignment of barcode</param>
		/// <param name="iRotateMode">Kind of rotation</param>
        protected override void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode)
		{
			//  height
			if (iHeight <= 0)
				throw new Microsoft.PointOfService.PosControlException("\"height\" parameter is illegal.",
					Microsoft.PointOfService.ErrorCode.Illegal,
					1004);

			//  width
			if (iWidth <= 0 )
				throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
					Microsoft.PointOfService.ErrorCode.Illegal,
					1004);

			//  alignment
			if (iAlignment < 0 && iAlignment != -1 && iAlignment != -2 && iAlignment != -3)
				throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
					Microsoft.PointOfService.ErrorCode.Illegal,
					1004);

			// Line width and page height are taken with the flag true and are the limits compared
			// against below.
			int line_width = GetLineWidth(iStationIndex, true);
			int max_height = GetMaxPageHeight(iStationIndex, true);

			// if the samples is rotated, the max value is change
			if (iRotateMode == 257 || iRotateMode == 258)
			{
				// For rotation codes 257 and 258 the limits trade places, so the barcode width is
				// checked against the page height.
				int swap = max_height;
				max_height = line_width;
				line_width = swap;
			}

			// two-dimensional codes, max-height value is 255 dots.
			if (GetBarCodeType(m_iBarCodeSymbology) == 1 || GetBarCodeType(m_iBarCodeSymbology) == 99)
			{
				// Two-dimensional codes (types 1 and 99) are capped at 255 dots, converted to the
				// current map mode with the station's Y DPI unless the map mode is 1.
				int max_height_upper_limit = 255;
				int iMapMode = m_objProperties.GetMapMode();
				if (iMapMode != 1)
				{
					int dpi = m_objCapStruct.GetPrintDpiY(iStationIndex);
					max_height_upper_limit = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertDotToMap(max_height_upper_limit, iMapMode, dpi);
				}
				// On the slip with selection 3 the cap is replaced by the station 3 page height,
				// without the map-mode conversion done above.
				if (iStationIndex == 1 && m_objProperties.GetSlipSelection() == 3)
				{
					max_height_upper_limit = GetMaxPageHeight(3, true);
				}

				if (iHeight > max_height_upper_limit)
					throw new Microsoft.PointOfService.PosControlException("\"height\" parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1004);
			}
			// Width is compared with the possibly swapped line width for every symbology.
			if( iWidth > line_width )
				throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
					Microsoft.PointOfService.ErrorCode.Illegal,
					1004);

			// A positive alignment is a dot offset from the left. For example, with line width
			// 270, width 200 and alignment 80, the sum 280 exceeds 270 and is rejected. Zero falls
			// through both branches without further checks.
			if( iAlignment > 0 )
			{
				if( iAlignment > line_width )
					throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1004);

				if( iWidth + iAlignment > line_width )
					throw new Microsoft.PointOfService.PosControlException("\"width\" parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1004);


				// An empty left-margin command means the offset cannot be expressed, so it is
				// rejected with extended code 1003 rather than 1004.
				if (m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
					throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1003);
			}
			else if( iAlignment == -2 || iAlignment == -3 )
			{
				// Center (-2) and right (-3) need an alignment command. Left (-1) is accepted
				// without one.
				if (m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
					throw new Microsoft.PointOfService.PosControlException("\"alignment\" parameter is illegal.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1003);
			}
		}


        /// <summary>
        /// Prints barcode.
        /// </summary>
        /// <param name="iStation">Specifies station id.</param>
        /// <param name="strData">String to print barcode.</param>
        /// <param name="iSymbology">Kind of barcode.</param>
        /// <param name="iHeight">Height of barcode.</param>
        /// <param name="iWidth">Width of barcode.</param>
        /// <param name="iAlignment">
        /// <para>Left coordinate of barcode.</para>
        /// <para>The meanings of the setting values are as follows.</para>
        /// BC_LEFT or -1 : to align barcode with the left
        /// BC_CENTER or -2 : to align barcode with the center
        /// BC_RIGHT or -3 : to align barcode with the right
        /// > 0 : to align barcode with number of dots from left
        /// </param>
        /// <param name="iTextPosition">Position of barcode string.</param>
        public virtual void PrintBarCode(int iStation, string strData, int iSymbology, int iHeight, int iWidth, int iAlignment, int iTextPosition)
        {
            // The whole print is done under the instance lock, so parameter checks and command
            // output cannot interleave with other locked calls.
            lock (this)
            {
                CheckOpenClaimEnable();
                
                // The station index is resolved before the station check below, and it is used for
                // all later per-station lookups.
                int iStationIndex = GetStationIndex(iStation);

                // station parameter check
                if (iStation == 1)
                {
                    // Station 1 is always refused for barcodes, whatever its capabilities.
                    throw new Microsoft.PointOfService.PosControlException("\"station\" parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                if (!GetCapBarCode(iStationIndex))
	            {
                    throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
	            }

	            // page mode setting check
	            if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
	            {
                    // In page mode the barcode must also pass the page-mode check, which fails
                    // with extended code 1003.
                    if (!CheckPageModePrintBarcode(iStationIndex))
                    {
                        throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
                    }
                }

                // Copies keep the caller's values for the parameter check, which runs in the
                // current map mode; only the copies are converted to dots.
                int iRealHeight = iHeight;
                int iRealWidth = iWidth;
                int iRealAlignment = iAlignment;

                // Standard parameter check
                CheckPrintBarCodeParameter(iStationIndex, strData, iSymbology, iRealHeight, iRealWidth, iRealAlignment, iTextPosition);

                // return if dot size
                int iMapMode = m_objProperties.GetMapMode();

                // Conversion happens only outside map mode 1 and only for positive values, so the
                // negative alignment codes -1 to -3 keep their meaning. Height uses the Y DPI;
                // width and alignment use the X DPI.
                if (iMapMode != 1)
                {
                    // Height is exception
                    if (iRealHeight > 0)
                    {
                        iRealHeight = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(iHeight, iMapMode, m_objCapStruct.GetPrintDpiY(iStationIndex));
                    }
                    if (iRealWidth > 0)
                    {
                        iRealWidth = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(iWidth, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                    if (iRealAlignment > 0)
                    {
                        iRealAlignment = jp.co.mivolix.uposcommon.util.UnitConversion.ConvertMapToDot(iAlignment, iMapMode, m_objCapStruct.GetPrintDpiX(iStationIndex));
                    }
                }

                // convert string to byte data
                byte[] data = null;
                try
                {
                    // Any conversion failure is reported as an illegal data parameter with
                    // extended code 1004.
                    data = ConvertBarCodeData(strData, iSymbology);
                }
                catch (Microsoft.PointOfService.PosControlException)
                {
                    throw new Microsoft.PointOfService.PosControlException("\"data\" parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                // Creator
                jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BaseBarCodeCommandCreator Creator;
                
                // page mode output
	            if (m_aobjPageMode[iStationIndex] != null && m_aobjPageMode[iStationIndex].IsPageMode())
	            {
                    // In page mode the creator gets alignment 0 and a rotation taken from the
                    // page-mode direction. The real alignment is applied when the page-mode
                    // command is executed.
                    Creator = CreateBarCodeInstance(iStationIndex, iRealHeight, iRealWidth, 0, iTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));
                    ExecutePageModePrintBarcode(iStationIndex, iSymbology, iRealAlignment, data, Creator);
                }
	            else
	            {
	                // normal rotation print or non print processing
	                int iRotateMode = 1;
		            // bRotate90 selects sideways printing through the rotation helper.
		            // bTranClang90 asks the creator to build an already rotated command.
		            // bTransClangTime routes output and counts through a transaction.
		            bool bRotate90 = false, bTranClang90 = false, bTransClangTime = false;

		            // 90 degree rotation print
                    iRotateMode = m_objProperties.GetRotateSpecial();
		            // A rotation helper that is rotating barcodes overrides the special rotation
		            // from the properties.
		            if (m_aobjRotatePrint[iStationIndex] != null && m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
		            {
			            iRotateMode = m_aobjRotatePrint[iStationIndex].GetMode();
			            if (m_aobjRotatePrint[iStationIndex].IsRotate90())
			            {
				            bRotate90 = true;
			            }
		            }

		            // The mode is validated and may be changed by CheckRotatePrint before it
		            // decides which flags are set.
		            iRotateMode = CheckRotatePrint(iStationIndex, iRotateMode, false,	false, true);
		            // to check 90 degree rotation required how
		            if (!bRotate90 && iRotateMode != 1)
		            {
			            // Any remaining rotation outside the sideways mode is built into the
			            // barcode command itself.
			            bTranClang90 = true;
		            }

		            // transaction whether outputting
		            if (!bRotate90 && m_aobjTransactionPrint[iStationIndex] != null)
		            {
			            bTransClangTime = true;
		            }

		            // Command
		            jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct barCommand = null;
		            try
		            {
                        Creator = CreateBarCodeInstance(iStationIndex, iRealHeight, iRealWidth, iRealAlignment, iTextPosition, iRotateMode);
		                // The creator builds the command with rotation included when bTranClang90
		                // is set.
		                barCommand = Creator.CreateBarCodeCommand(iSymbology, data, bTranClang90);

			            // the command was created for rotation, so it is sent without further rotation.
			            if (bTranClang90 == true)
			            {
				            // Since the rotation is already inside the command, the mode drops to
				            // 1 so it is not rotated twice.
				            iRotateMode = 1;
			            }

                        // With validation selection 3 the finished barcode must fit the station 3
                        // page height. The check runs after creation because only then is the
                        // actual height known.
                        if (m_objProperties.GetSlipSelection() == 3 && GetMaxPageHeight(3, true) < barCommand.GetHeight())
                        {
			                throw new Microsoft.PointOfService.PosControlException("\"height\" parameter is illegal.",
				                Microsoft.PointOfService.ErrorCode.Illegal,
				                1004);
		                }
                    }
                    catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PrintBarCodeException e)
                    {
                        // Creator errors keep their own error code and get extended code 106.
                        // Parameter errors get error code -1.
                        throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)e.GetErrorCode(), 106, e);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                        throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)(-1), e);
                    }
	
		            // The sideways path prints through the rotation helper, and no statistics are
		            // recorded in this method for it.
		            if (bRotate90)
		            {
                        PrintSidewayBarCode(iStationIndex, barCommand, iRotateMode);
		            }
		            else
		            {
                        // The normal path prints immediately or adds to the open transaction,
                        // depending on bTransClangTime.
                        PrintNormalBarCode(iStationIndex, barCommand.GetCommand(), iRotateMode, bTransClangTime);

			            // increment barcodes counter
			            jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct stat = new jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct(iStationIndex);
                        // The printed area is converted into a character count using the station's
                        // default character size and the current line spacing, and one barcode is
                        // counted.
                        stat.SetCharPrintedCount(barCommand.GetHeight(), barCommand.GetWidth(), m_objCapStruct.GetDefaultCharHeight(iStationIndex), m_objCapStruct.GetDefaultCharWidth(iStationIndex), m_objPrinterSetting.GetLineSpacing());
						stat.SetBarCodePrintedCount(1);
                        // Outside a transaction the counts are recorded at once; inside one they
                        // are added to the transaction so they are recorded with it.
                        if (bTransClangTime == false)
                        {
                            SetPrintedData(stat);
                        }
                        else 
                        {
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(stat);
                        }
                        stat = null;
		            }
	            }
            }
        }

        /// <summary>
        /// <para>Sends command to load paper to printable position.</para>
        /// </summary>
        /// <param name="iSlipSelect">Send command depending on this value.</param>
        protected override void SendLoadingCommand(int iSlipSelect)
	    {
		    // An empty array means nothing is sent, and any selection other than 1111 or 1124
		    // falls through to that case.
		    byte[] command = new byte[0];
            int iStationIndex = 1;
		    switch (iSlipSelect)
		    {
			    case 1111:
				    jp.co.mivolix.uposcommon.util.ByteArray baByteArray = new jp.co.mivolix.uposcommon.util.ByteArray();
              	    // For 1111 the setting-sheet selection, clamp-time and end-insertion commands
              	    // are concatenated in that order and sent as one output.
              	    int printsetting = (int)m_objPrinterSetting.GetSlipSelection();
                    baByteArray.Append(m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(printsetting));  // select setting sheet
                    baByteArray.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipClampTime(m_iXmlSlipClampTime));
                    baByteArray.Append(m_aobjCommandSetter[iStationIndex].GetCommandSlipEndInsertion(m_objPrinterSetting.GetSlipSelection()));
                    command = baByteArray.GetBytes();
				    break;
			    case 1124:
                    // For 1124 only the slip top-of-form command is sent.
                    command = m_aobjCommandSetter[iStationIndex].GetCommandSlipTOF();
				    break;
			    default:
				    break;
		    }

		    // The status update is tied to the send: it is done only when a command was actually
		    // sent.
		    if (command.Length != 0)
		    {
                // Output goes to slip station index 1; the confirm state is set to 1112
                // afterwards.
                SendOutputCommand(command, iStationIndex, true, true, -1, true);
			    try
			    {
				    //  update status
				    m_objConfirmState.SetSlipSelect(1112);
			    }
			    catch (System.Exception e)
			    {
                    // The exception message decides the error code: a transmission error becomes
                    // Failure and anything else becomes -1.
                    if (e.Message == "An Error occured while transmitting data")
                    {
                        throw new Microsoft.PointOfService.PosControlException (e.Message, Microsoft.PointOfService.ErrorCode.Failure, e);
                    }
                    else
                    {
                        throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)(-1), e);
                    }
			    }
		    }
	    }
		#region direct IO
        /// <summary>
        /// Handles the device specific DirectIO commands.
        /// </summary>
        /// <param name="command">Unique value. Application specifies it.</param>
        /// <param name="data">Integer data that is defined in accordance with specification.</param>
        /// <param name="obj">Object data that is defined in accordance with specification.</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // The instance lock and the open/claim/enable check cover every command, including the
            // ones forwarded to the base.
            lock (this)
            {
                CheckOpenClaimEnable();
                

                // A null object is refused for every command, even for 310, which uses only the
                // integer data.
                if (obj == null)
                {
                    throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
                }

                switch (command)
                {
                    case 310:   // Emphasized Printing Mode in Page Mode Station
                                // Command 310 sets the slip page-mode emphasis from data, which
                                // must be 0 or 1.
                                SetSlipEmphasis(data);
                        break;

                    // Special command Outputting
                    default:
                        // All other commands are handled by the base implementation, with the same
                        // data and object references.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }
		#endregion

        protected override void InitializeCommonProperties()
        {
            // The base common properties are set first, then the character set capability and the
            // mapping capability are overwritten.
            base.InitializeCommonProperties();

            m_objProperties.SetCapCharacterSet(997);

            m_objProperties.SetCapMapCharacterSet(true);

        }
		#endregion
    }
}
