/*
 * Sets up and drives a UPOS receipt-only POS printer service. It derives a receipt column mode
 * first from XML settings and then from the settings the device reports, and fills the common
 * properties, station settings, capability struct, command strings, font metrics, image commands
 * and bar code list to match. ClaimDevice runs the setup chain. UpdateProperties fixes the final
 * column mode and sets m_bResizeAutoScaling, which the command creator, image factories, bitmap
 * printing and bar code creator read afterwards. PrintBitmap and PrintMemoryBitmap check state and
 * arguments, convert units to dots and send the image to page mode, sideways or normal printing.
 */
using System;
using System.IO;
using System.Drawing;
using Microsoft.PointOfService;
using Opos.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.L90LinerFree.pntr.barcode;
using jp.co.mivolix.upos.L90LinerFree.pntr.cmd;
using jp.co.mivolix.upos.L90LinerFree.pntr.image;
using jp.co.mivolix.upos.L90LinerFree.pntr.init.preInit;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon.util;
using L90LinerFree_BarCodeControlFactory = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.BarCodeControlFactory;
using ByteArray = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray;
using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;

namespace jp.co.mivolix.upos.L90LinerFree.pntr
{
    /// <summary>
    /// A printer service class of TM-L90LinerFree
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-L90LinerFree", "MIVOLIX TM-L90LinerFree", 1, 14)]
    public class L90LinerFreeService : CommonPrinterService
    {

        /// <summary>
        /// True only when UpdateProperties settles on COLUMN_MODE_3. It is passed to the receipt
        /// command creator, to the image control factories made in InitializeImageSetting and in
        /// both bitmap print methods, and it decides whether CreateBarCodeCommandCreator uses the
        /// base creator or its own factory.
        /// </summary>
        protected bool m_bResizeAutoScaling;
        /// <summary>
        /// Raw T88Compatible value read from the XML entry in InitializeServiceSetting. Together
        /// with the XML paper width, it picks the starting column mode there.
        /// </summary>
        protected int m_iXmlT88Compatible;
        /// <summary>
        /// Raw AutoScaling value from the XML entry. It only matters for the 40 paper width, where
        /// a value of PrinterSetting.TRUE selects COLUMN_MODE_3 even when the 3-column compatible
        /// mode is not configured.
        /// </summary>
        protected int m_iXmlAutoScaling;
        /// <summary>
        /// Current receipt column mode, starting at COLUMN_MODE_2. InitializeServiceSetting sets it
        /// from XML, then UpdateProperties replaces it with the device's reported mode after
        /// fitting it to the paper width. The property, font and capability branches across the
        /// class read it, so it has to hold its final value before SetRecColumunMode_FontProperty
        /// and SetRecCharcterFontInfo run.
        /// </summary>
        protected int m_iColumunMode = PrinterSetting.COLUMN_MODE_2;

        /// <summary>
        /// Fills the description and name strings reported through the common properties and the
        /// development-start value kept on the service helper. Nothing talks to the device here;
        /// the port and settings are first used in ClaimDevice and the initialize methods.
        /// </summary>
        public L90LinerFreeService()
        {
            CommonProperties.ServiceObjectDescription = "TM-L90LinerFree Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2001-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-L90LinerFree Printer";
            CommonProperties.DeviceName = "TM-L90LinerFree";
            m_objServiceHelper.m_iDevelopmentStart = 2012;
        }

        /// <summary>
        /// Common BasePrinterInitialization receives, and use it it by BaseServiceHelper - <seealso cref="CommonServiceHelper.Initialize"/>
        /// </summary>
        protected override void ClaimDevice()
        {
            // Holds the normal initialization object while m_objPrinterInit is swapped for the
            // pre-initialization object. The swap branch and the catch block both put it back from
            // here. It stays null when the other branch runs.
            BasePrinterInitialization objOldBasePrinterInit = null;
            try
            {
                // The version query returns a string that is compared as text. Only the exact
                // values "false" and "true" start any setup. Any other string leaves the try block
                // without initializing the device.
                string strUposVersion = core.v1_14_0001T1.CommonProperties.GetUposVersion();
                if (strUposVersion == "false")
                {
                    // In this branch, UpdateProperties and UpdateUsingCommand must read device
                    // settings through the pre-initialization object, so m_objPrinterInit points
                    // at it only around those two calls. Image, bar code and statistics setup are
                    // not run in this branch.
                    InitializeDevice(); // Initialize device
                    // Defined preProcessing object progress storage.
                    objOldBasePrinterInit = m_objPrinterInit;
                    // Generate preProcessing object for standard UPOS processing
                    m_objPrinterPreInit = new L90LinerFree_PrinterPreInitialization(this);
                    // Preprocessing is carried out This
                    m_objPrinterInit = m_objPrinterPreInit;
                    // Both update methods call m_objPrinterInit.GetDeviceSetting or
                    // GetOtherFunction, so here they see the values of the pre-initialization
                    // object created just above. UpdateProperties also computes the column mode
                    // and the auto-scaling flag from those values.
                    UpdateProperties();
                    UpdateUsingCommand();
                    // preProcessing object progress is set. 
                    m_objPrinterInit = objOldBasePrinterInit;
                }
                else if(strUposVersion == "true")
                {
                    // Unlike the other branch, m_objPrinterInit stays the normal object the whole
                    // time. After the property and command updates, the image, bar code and
                    // statistics setup also run.
                    InitializeDevice(); // Initialize device

                    UpdateProperties();
                    UpdateUsingCommand();
                    // InitializeImageSetting must come after UpdateProperties. It hands
                    // m_bResizeAutoScaling to the image factory, and its CreateImageDataStruct
                    // reads the maximum page height that UpdateProperties writes into
                    // m_objCapStruct.
                    InitializeImageSetting();
                    InitializeBarCodeSetting();

                    // Statistics setup runs last, once the device, properties, commands, image and
                    // bar code settings are in place.
                    InitializeStatistics();
                }
            }
            catch (Exception e)
            {
                // Get the current upos version
                if (core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
                {
                    // Resume object at the time of preprocessing.
                    m_objPrinterInit = objOldBasePrinterInit;
                }
                // A failure in either branch releases the device and closes the port before the
                // exception is rethrown to the caller. The version is queried again in the catch
                // because the string read above is scoped to the try block.
                ReleaseDevice();
                ClosePort();
                throw e;
            }
        }

        /// <summary>
        /// Characters set the selectable from the setting value of specified XML and print settings to selectable list.
        /// </summary>
        /// <param name="iKanjiType"></param>
        protected virtual void SetCharacterSetProperties(int iKanjiType)
        {
            // pProperties and m_objProperties are the same object. The switch writes the list
            // through one name and the lookup below reads it back through the other.
            PrinterCommonProperties pProperties = m_objProperties;
            // Setting the list of characters is caused by the type
            switch (iKanjiType)
            {
                // All lists share the same single-byte code pages and differ only in the one
                // two-byte code page added for their language; ANK adds none. An iKanjiType that
                // matches no case, including 3, leaves whatever list was set before untouched, and
                // the XML lookup below then searches that older list.
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_ANK: // ank
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 997, 999, 1252 });
                    break;
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_JP: // jpn
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 932, 997, 999, 1252  });
                    break;
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_TC: // tc
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 950, 997, 999, 1252 });
                    break;
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_SC: // sc
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 936, 997, 999, 1252 });
                    break;
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_KR: // kr
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 936, 997, 999, 1252 });
                    break;
                case 3:
                    break;
            }
            // A value of -1 means XML gave no default code page, and the current CharacterSet is
            // left alone; when called from InitializeCommonProperties that is the 437 set just
            // before. Otherwise the XML value is used only if the list just set contains it, else
            // Unicode is chosen. For example, 932 is kept with the JP list but becomes
            // PTR_CCS_UNICODE with the ANK list.
            if (-1 != m_iXmlDefaultCodePage)
            {
                // Reflected value of XML
                bool bOk = false;
                // Linear scan that calls GetCharacterSetList on every pass and stops at the first
                // match. An empty list never sets bOk, which leads to the Unicode branch.
                for (int i = 0; i < pProperties.GetCharacterSetList().Length; i++)
                {
                    if (m_iXmlDefaultCodePage == pProperties.GetCharacterSetList()[i])
                    {
                        bOk = true;
                        break;
                    }
                }
                if (bOk)
                {
                    // If you do that set Easy
                    pProperties.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else
                {
                    pProperties.SetCharacterSet(PrinterConst.PTR_CCS_UNICODE);
                }
            }
        }

        /// <summary>
        /// Common BasePrinterInitialization created in ClaimDevice set - <seealso cref="CommonServiceHelper.Initialize"/>
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // Set before the base call so the base setup sees it as true. It is tested again after
            // the base call, so the bytes appended at the end depend on its value at that later
            // point.
            m_bXMLDefalutICSMatchingUnicodeModule = true;
            base.InitializeServiceSetting();

            try
            {
                // Both keys are read inside the try. Any exception from these reads or from the
                // mapping below becomes a NoService PosControlException, so a failed read stops
                // the whole service setting.
                m_iXmlAutoScaling = m_objEntry.GetIntValue("AutoScaling");
                m_iXmlT88Compatible = m_objEntry.GetIntValue("T88Compatible");

                // Maps XML paper width and compatible mode to a starting column mode. On 80,
                // 6-column or free gives COLUMN_MODE_6 and 5-column gives COLUMN_MODE_5. On 58,
                // 4-column gives COLUMN_MODE_4. On 40, 3-column, or AutoScaling equal to
                // PrinterSetting.TRUE, gives COLUMN_MODE_3. Every other combination and any other
                // paper width falls back to COLUMN_MODE_2. UpdateProperties later overwrites this
                // value from the device.
                if (PrinterSetting.PAPER_WIDTH_80 == m_iXmlRecPaperSize)
                {
                    if (PrinterSetting.T88_COMPATIBLE_MODE_6COLUMN == m_iXmlT88Compatible)
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_6;
                    }
                    else if(PrinterSetting.T88_COMPATIBLE_MODE_FREE == m_iXmlT88Compatible)
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_6;
                    }
                    else if (PrinterSetting.T88_COMPATIBLE_MODE_5COLUMN == m_iXmlT88Compatible)
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_5;
                    }
                    else
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_2;
                    }
                }
                else if (PrinterSetting.PAPER_WIDTH_58 == m_iXmlRecPaperSize)
                {
                    if (PrinterSetting.T88_COMPATIBLE_MODE_4COLUMN == m_iXmlT88Compatible)
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_4;
                    }
                    else
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_2;
                    }
                }
                else if (PrinterSetting.PAPER_WIDTH_40 == m_iXmlRecPaperSize)
                {
                    if (PrinterSetting.T88_COMPATIBLE_MODE_3COLUMN == m_iXmlT88Compatible)
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_3;
                    }
                    else if (PrinterSetting.TRUE == m_iXmlAutoScaling)
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_3;
                    }
                    else
                    {
                        m_iColumunMode = PrinterSetting.COLUMN_MODE_2;
                    }
                }
                else
                {
                    m_iColumunMode = PrinterSetting.COLUMN_MODE_2;
                }
            }
            catch (Exception)
            {
                // The caught exception is dropped. Only the fixed message and the NoService code
                // reach the caller, so the cause is not kept as an inner exception.
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            if (m_bXMLDefalutICSMatchingUnicodeModule)
            {
                // The three bytes are placed after any initialize bytes already configured, so
                // they are sent last. A null command is treated as empty, which gives a three-byte
                // result.
                ByteArray objTemporaryInitializeCommand = null;
                if (m_abyInitializeCommand == null)
                {
                    objTemporaryInitializeCommand = new ByteArray();
                }
                else
                {
                    objTemporaryInitializeCommand = new ByteArray(m_abyInitializeCommand);
                }
                objTemporaryInitializeCommand.Append(0x1B); // ESC
                objTemporaryInitializeCommand.Append(0x52); // 'R'
                objTemporaryInitializeCommand.Append(0x00); // International chracter set : US ASCII
                // The combined array replaces the field, so the appended bytes are part of the
                // initialize command from here on.
                m_abyInitializeCommand = objTemporaryInitializeCommand.GetBytes();
            }
        }

        /// <summary>
        /// Initialize common properties
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // Initialize BasePrinterProperties
            m_objProperties = new PrinterCommonProperties();
            // Initialize BasePrinterSetting
            m_objPrinterSetting = new UnicodePrinterSetting(0);
            // Initialize BaseStationSetting
            m_aobjStationSetting[PrinterStatus.LOCATION_RECEIPT] = new CommonStationSetting();

            // The port reports a power capability code: 1 maps to Standard, 2 to Advanced, and any
            // other value to None. m_objProperties, m_objPrinterSetting and the receipt station
            // setting are created just before this, so the setters below and the later initialize
            // methods have objects to write to.
            int iCapPowerStatus = m_objPort.GetCapPowerStatus();
            switch (iCapPowerStatus)
            {
                case 1:
                    CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;
                case 2:
                    CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    break;
                default:
                    CommonProperties.CapPowerReporting = PowerReporting.None;
                    break;
            }
            // Both statistics capabilities follow the same XML support flag, so reporting and
            // updating are always enabled or disabled together.
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);
            m_objProperties.SetCapCharacterSet(PrinterCommonProperties.PTR_CHAR_SET_UNICODE);
            m_objProperties.SetCapConcurrentJrnRec(false);
            m_objProperties.SetCapConcurrentJrnSlp(false);
            m_objProperties.SetCapConcurrentRecSlp(false);
            m_objProperties.SetCapCoverSensor(true);
            m_objProperties.SetCapMapCharacterSet(true);
            m_objProperties.SetCapTransaction(true);
            m_objProperties.SetCheckHealthText("");
            // Start-up state: not claimed, not enabled, events not frozen, power notification
            // disabled and state Idle.
            m_objProperties.SetClaimed(false);
            m_objProperties.SetDeviceEnabled(false);
            m_objProperties.SetFreezeEvents(false);
            m_objProperties.SetOutputID(0);
            m_objProperties.SetPowerNotify((int)PowerNotification.Disabled);
            m_objProperties.SetState((int)ControlState.Idle);

            m_objProperties.SetAsyncMode(false);
            m_objProperties.SetCartridgeNotify(PrinterCommonProperties.PTR_CART_NOTIFY_DISABLE);
			// 437 and this list are only starting values. SetCharacterSetProperties at the end of
			// this method always replaces the list for a known language type, but it replaces the
			// character set only when XML gives a default code page.
			m_objProperties.SetCharacterSet(437);
            m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 999, 1252 });
            m_objProperties.SetCoverOpen(false);
            m_objProperties.SetErrorLevel(PrinterConst.PTR_EL_NONE);
            m_objProperties.SetErrorStation(PrinterCommonProperties.PTR_S_RECEIPT);
            m_objProperties.SetErrorString("");
            m_objProperties.SetFlagWhenIdle(false);
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            m_objProperties.SetMapCharacterSet(false);
            m_objProperties.SetMapMode(PrinterCommonProperties.PTR_MM_DOTS);
            m_objProperties.SetRotateSpecial(PrinterCommonProperties.PTR_RP_NORMAL);
            m_objProperties.SetPageModeStation(PrinterCommonProperties.PTR_S_RECEIPT);

            // Translates the XML two-byte mode (TWO_BYTE_*_MODE) into the
            // TYPE_TWO_BYTE_CHARACTER_* value that SetCharacterSetProperties switches on. An
            // unknown mode becomes ANK, so the list without any two-byte code page is used.
            int iCharcterSetType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_ANK;
            switch (m_iXmlTwoByteCharacter)
            {
                case PrinterSetting.TWO_BYTE_JP_MODE:
                    iCharcterSetType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_JP;
                    break;
                case PrinterSetting.TWO_BYTE_TC_MODE:
                    iCharcterSetType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_TC;
                    break;
                case PrinterSetting.TWO_BYTE_KR_MODE:
                    iCharcterSetType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_KR;
                    break;
                case PrinterSetting.TWO_BYTE_SC_MODE:
                    iCharcterSetType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_SC;
                    break;
                default:
                    iCharcterSetType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_ANK;
                    break;
            }
            SetCharacterSetProperties(iCharcterSetType);
        }

        /// <summary>
        /// Since they do not have a journal, the journal station property is not initialized.
        /// </summary>
        protected override void InitializeJournalProperties()
        {
        }

        /// <summary>
        /// Sets receipt capabilities and default 48-character metrics first. A column-mode branch
        /// then overrides width, line characters, heights and the page mode area. The XML
        /// characters-per-line and line-spacing values are applied last, so they take precedence
        /// over both the defaults and the branch values.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            int iStationIndex = PrinterStatus.LOCATION_RECEIPT;
            m_objProperties.SetCapStn2Color(false, iStationIndex);
            m_objProperties.SetCapStnBarCode(true, iStationIndex);
            m_objProperties.SetCapStnBitmap(true, iStationIndex);
            m_objProperties.SetCapStnBold(true, iStationIndex);
            m_objProperties.SetCapStnCartridgeSensor(PrinterCommonProperties.PTR_CART_NOT_SUPPORTED, iStationIndex);
            m_objProperties.SetCapStnColor(PrinterCommonProperties.PTR_CL_PRIMARY, iStationIndex);
            m_objProperties.SetCapStnDhigh(true, iStationIndex);
            m_objProperties.SetCapStnDwide(true, iStationIndex);
            m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);
            m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
            m_objProperties.SetCapStnItalic(false, iStationIndex);
            m_objProperties.SetCapStnLeft90(true, iStationIndex);
            m_objProperties.SetCapStnNearEndSensor(false, iStationIndex);
            m_objProperties.SetCapStnPresent(true, iStationIndex);
            m_objProperties.SetCapStnRight90(true, iStationIndex);
            m_objProperties.SetCapStnRotate180(true, iStationIndex);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iStationIndex);
            m_objProperties.SetCapStnPageMode(true, iStationIndex);
            // The bar code and bitmap rotation lists both offer normal, right, left and 180
            // degrees, in line with the Left90, Right90 and Rotate180 capabilities set true just
            // above.
            m_objProperties.SetStnBarCodeRotationList(new int[] {
                PrinterCommonProperties.PTR_BC_ROTATION_NORMAL, PrinterCommonProperties.PTR_BC_ROTATION_RIGHT, PrinterCommonProperties.PTR_BC_ROTATION_LEFT, PrinterCommonProperties.PTR_BC_ROTATION_ROTATE180
            }, iStationIndex);
            m_objProperties.SetStnBitmapRotationList(new int[] {
                PrinterCommonProperties.PTR_BM_ROTATION_NORMAL, PrinterCommonProperties.PTR_BM_ROTATION_RIGHT, PrinterCommonProperties.PTR_BM_ROTATION_LEFT, PrinterCommonProperties.PTR_BM_ROTATION_ROTATE180
            }, iStationIndex);
            m_objProperties.SetStnCartridgeState(PrinterCommonProperties.PTR_TP_TP_NORMAL, iStationIndex);
            m_objProperties.SetStnCurrentCartridge(PrinterCommonProperties.PTR_CC_MONO, iStationIndex);
            m_objProperties.SetStnEmpty(false, iStationIndex);
            m_objProperties.SetStnLetterQuality(false, iStationIndex);
            // These 48-character metrics stay in force when none of the column-mode branches below
            // matches. The page mode area is not set in this block, so in that case it keeps
            // whatever value it already had.
            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_48, iStationIndex);
            m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
            m_objProperties.SetStnLineHeight(24, iStationIndex);
            m_objProperties.SetStnLineSpacing(30, iStationIndex);
            m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationIndex);
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            m_objProperties.SetStnSidewaysMaxChars(69, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
            m_objProperties.SetPageModeDescriptor(PageModeDescriptorMode.PTR_PM_LEFT_MODE |
                PageModeDescriptorMode.PTR_PM_RIGHT_MODE |
                PageModeDescriptorMode.PTR_PM_UP_MODE |
                PageModeDescriptorMode.PTR_PM_DOWN_MODE, iStationIndex);
            m_objProperties.SetPageModePrintDirection((int)PageModePrintDirection.PTR_PD_LEFT_TO_RIGHT, iStationIndex);
            // An all-zero print area is the starting value. UpdatePageModePrintArea, called from
            // UpdateProperties, later clips the print area against whatever page mode area is set
            // then.
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);
            m_objProperties.SetCapRecPapercut(true);

            // Each branch is chosen by comparing m_iColumunMode with the compatible-mode
            // constants, and the two-column branches also check the XML paper width. Each branch
            // calls SetRecColumunMode_FontProperty with the XML paper size and two-byte mode, then
            // sets width, line characters, heights and the page mode area. In each two-value
            // line-character list, UpdateProperties picks the second value only when it matches
            // the XML characters-per-line.
            if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_6COLUMN)
            {
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);

                // FOR_TMT20
                if (m_iXmlTwoByteCharacter != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_48, PrinterSetting.PAGE_MODE_HEIGHT), iStationIndex);
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_48, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_6COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(123, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
                }
                else
                {
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_48, PrinterSetting.PAGE_MODE_HEIGHT), iStationIndex);
                    // Japanese two-byte mode uses a wider Font A, so fewer characters fit on the
                    // same line. In UpdateProperties, 44 × 13 = 572 and 57 × 10 = 570 dots,
                    // against 48 × 12 = 576 and 64 × 9 = 576 for the other languages.
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_44, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 44, 57 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_6COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(113, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
                }
            }
            else if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_5COLUMN)
            {
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);

                // FOR_TMT20
                if (m_iXmlTwoByteCharacter != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // Five-column widths: 46 × 12 = 552 and 61 × 9 = 549 dots, using the Font A
                    // and Font B widths that SetRecColumunMode_FontProperty stores for this mode.
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_46, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_46, PrinterSetting.PAGE_MODE_HEIGHT), iStationIndex);
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_46, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 46, 61 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_5COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(123, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
                }
                else
                {
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_46, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_46, PrinterSetting.PAGE_MODE_HEIGHT), iStationIndex);
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_42, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 55 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_5COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(113, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(18, iStationIndex);
                }
            }
            else if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_2COLUMN && m_iXmlRecPaperSize == PrinterSetting.PAPER_WIDTH_80)
            {
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);
                m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_48, PrinterSetting.PAGE_MODE_HEIGHT), iStationIndex);
                m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_48, iStationIndex);
                m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationIndex);
                m_objProperties.SetStnLineHeight(24, iStationIndex);
                m_objProperties.SetStnLineSpacing(30, iStationIndex);
                // FOR_TMM_5COLUMN
                m_objProperties.SetStnSidewaysMaxChars(123, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
            }
            else if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_4COLUMN)
            {
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);
                // Four-column mode uses fixed dot values and no language split: 30 characters × 13
                // dots = 390 and 40 × 10 = 400. Both fit within the 400-dot line width set here.
                m_objProperties.SetStnLineWidth(400, iStationIndex);
                m_objProperties.SetStnLineChars(30, iStationIndex);
                m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
                m_objProperties.SetStnLineHeight(17, iStationIndex);
                m_objProperties.SetStnLineSpacing(30, iStationIndex);
                // FOR_TMM_4COLUMN
                m_objProperties.SetStnSidewaysMaxChars(113, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(13, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(400, 1476), iStationIndex);
            }
            else if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_2COLUMN && m_iXmlRecPaperSize == PrinterSetting.PAPER_WIDTH_58)
            {
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);
                if (m_iXmlTwoByteCharacter != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // 58 paper in two-column mode, other languages: 32 × 13 = 416 and 42 × 10 =
                    // 420 dots fit the 420-dot line width.
                    m_objProperties.SetStnLineWidth(420, iStationIndex);
                    m_objProperties.SetStnLineChars(32, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 32, 42 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(17, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_4COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(113, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(13, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(420, 1476), iStationIndex);
                }
                else
                {
                    // Japanese two-column mode on 58 paper uses a 10-dot Font A and a 7-dot Font
                    // B, so 42 × 10 and 60 × 7 both come to exactly 420 dots.
                    m_objProperties.SetStnLineWidth(420, iStationIndex);
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_42, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 60 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_3COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(147, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(14, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(420, 1476), iStationIndex);
                }
            }
            else if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_3COLUMN)
            {
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);
                if (m_iXmlTwoByteCharacter != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // Three-column widths: 23 × 12 = 276 and 31 × 9 = 279 dots, within 280, with a
                    // 717-dot page mode height instead of 1476.
                    m_objProperties.SetStnLineWidth(280, iStationIndex);
                    m_objProperties.SetStnLineChars(23, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 23, 31 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(24, iStationIndex);
                    m_objProperties.SetStnLineSpacing(30, iStationIndex);
                    // FOR_TMM_3COLUMN
                    m_objProperties.SetStnSidewaysMaxChars(59, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(9, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(280, 717), iStationIndex);
                }
                else
                {
                    // Japanese three-column mode offers only 40 characters of the 7-dot font,
                    // exactly 280 dots. It is also the only branch here that sets line spacing
                    // equal to the 17-dot line height.
                    m_objProperties.SetStnLineWidth(280, iStationIndex);
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_40, iStationIndex);
                    m_objProperties.SetStnLineCharsList(new int[] { 40 }, iStationIndex);
                    m_objProperties.SetStnLineHeight(17, iStationIndex);
                    m_objProperties.SetStnLineSpacing(17, iStationIndex);
                    // FOR_TMM_20
                    m_objProperties.SetStnSidewaysMaxChars(102, iStationIndex);
                    m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);
                    m_objProperties.SetPageModeArea(new Size(280, 717), iStationIndex);
                }
            }
            else if (m_iColumunMode == PrinterSetting.T88_COMPATIBLE_MODE_2COLUMN && m_iXmlRecPaperSize == PrinterSetting.PAPER_WIDTH_40)
            {
                // Two-column mode on 40 paper uses the same 280-dot width and 23/31 characters as
                // three-column mode, but the taller 1476-dot page mode area.
                SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);
                m_objProperties.SetStnLineWidth(280, iStationIndex);
                m_objProperties.SetStnLineChars(23, iStationIndex);
                m_objProperties.SetStnLineCharsList(new int[] { 23, 31 }, iStationIndex);
                m_objProperties.SetStnLineHeight(24, iStationIndex);
                m_objProperties.SetStnLineSpacing(30, iStationIndex);
                // FOR_TMM_2COLUMN
                m_objProperties.SetStnSidewaysMaxChars(123, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(9, iStationIndex);
                m_objProperties.SetPageModeArea(new Size(280, 1476), iStationIndex);
            }
            
            // Whatever branch ran above, the station setting starts with Font A: 12 × 24 dots for
            // one-byte characters, 24 × 24 for two-byte characters, and baseline 21.
            // UpdateProperties and SetRecCharcterFontInfo later adjust the widths per column mode.
            // SetPrinterSetting is called only after all of these are set.
            m_aobjStationSetting[iStationIndex].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);
            m_aobjStationSetting[iStationIndex].SetAlignment(TrueTypeFontControl.HORIZONTAL_FORMAT_NOT_SUPPORTED);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);

            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);

            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            m_aobjStationSetting[iStationIndex].SetRotationMode(PrinterCommonProperties.PTR_RP_NORMAL);
            SetPrinterSetting(iStationIndex);

            // An empty string means XML gave no characters-per-line. The value is written to the
            // property first and then applied with SetLineChars. A non-numeric string makes
            // int.Parse throw outside the try. A PosControlException from SetLineChars is ignored,
            // and the property value set just before stays.
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                    int iCharacterPerLine = int.Parse(m_strXmlRecCharactersPerLine);
                    // The second argument of 0.
                    m_objProperties.SetStnLineChars(iCharacterPerLine, PrinterStatus.LOCATION_RECEIPT);
                    try
                    {
                        SetLineChars(PrinterStatus.LOCATION_RECEIPT, iCharacterPerLine);
                    }
                    catch (PosControlException)
                    {
                    }
            }

            // A value of -1 means no usable XML line spacing; InitializeRecUsingCommand also sets
            // -1 for values outside the capability range. As above, the property is set first, and
            // a rejection from SetLineSpacing is ignored.
            if (-1 != m_iXmlRecLineSpacing)
            {
                // The second argument of 0.
                int iLineSpacing = m_iXmlRecLineSpacing;
                m_objProperties.SetStnLineSpacing(iLineSpacing, PrinterStatus.LOCATION_RECEIPT);
                try
                {
                    SetLineSpacing(PrinterStatus.LOCATION_RECEIPT, iLineSpacing, false);
                }
                catch (PosControlException)
                {
                }
            }
        }

        /// <summary>
        /// Since they do not have a slip, slip station property is not initialized.
        /// </summary>
        protected override void InitializeSlipProperties()
        {
        }

        /// <summary>
        /// Update the common properties from printer status and XML data.
        /// </summary>
        protected override void UpdateProperties()
        {
            // Recomputes receipt metrics from the device instead of XML, all read through
            // m_objPrinterInit: paper width from the DIP-switch setting, language from the
            // two-byte setting and column mode from the column-mode setting. On the
            // pre-initialization path in ClaimDevice, m_objPrinterInit is the pre-initialization
            // object.
            int iStationRecStn = PrinterStatus.LOCATION_RECEIPT;
            int iDipSw = (int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_DIPSW);
            int iLanguage = (int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_2BYTE_SETTING);
            // Only the low 16 bits of the DIP-switch value are used. Dividing them by
            // PrinterSetting.COMMA_100 gives the value compared with the PAPER_WIDTH constants
            // here and in SetRecCharcterFontInfo.
            int iPaperRecSize = (iDipSw & 0xFFFF) / PrinterSetting.COMMA_100;

            // The device's column mode is kept only where it suits the paper: 80 keeps 5 or 6, 58
            // keeps 4, 40 keeps 3, and any other mode on those widths becomes COLUMN_MODE_2. For
            // example, 58 paper with a reported COLUMN_MODE_6 ends up as COLUMN_MODE_2. Other
            // paper widths keep the reported mode unchanged.
            int nCharsPerLine = (int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_8COLUMN_MODE);
            // Checked mode 6 column mode, 5 column mode, 4-column mode, 3-column mode
            if (PrinterSetting.COLUMN_MODE_5 != nCharsPerLine
                && PrinterSetting.COLUMN_MODE_6 != nCharsPerLine
                && iPaperRecSize == PrinterSetting.PAPER_WIDTH_80) // 80mm
            {
                // In mode Easy 80mm mode in 80mm 2 column
                nCharsPerLine = PrinterSetting.COLUMN_MODE_2;
            }
            else if (nCharsPerLine != PrinterSetting.COLUMN_MODE_4
                && iPaperRecSize == PrinterSetting.PAPER_WIDTH_58)
            {
                // 58mm ClearException mode 4-column mode when 2 column
                nCharsPerLine = PrinterSetting.COLUMN_MODE_2;
            }
            else if (PrinterSetting.COLUMN_MODE_3 != nCharsPerLine
                && iPaperRecSize == PrinterSetting.PAPER_WIDTH_40)
            {
                // 40mm son for 2 column mode for 3 column mode setting
                nCharsPerLine = PrinterSetting.COLUMN_MODE_2;
            }

            // From here on, m_iColumunMode holds the device-derived mode, replacing the value
            // InitializeServiceSetting took from XML.
            m_iColumunMode = nCharsPerLine;
            // 3 column mode
            if (PrinterSetting.COLUMN_MODE_3 == m_iColumunMode)
            {
                // Only three-column mode turns auto-scaling on and uses the separate three-column
                // page height limit. Every other mode clears the flag and uses PAGE_MODE_HEIGHT.
                // The flag is pushed to the receipt command setter at once, which must be of the
                // command-creator type it is cast to, or the cast throws.
                m_bResizeAutoScaling = true;
                m_objCapStruct.SetMaxPageHeight(PrinterSetting.PAGE_MODE_HEIGHT_3COLUMN, iStationRecStn);
            }
            else
            {
                // Set an upper limit of height for page mode
                m_objCapStruct.SetMaxPageHeight(PrinterSetting.PAGE_MODE_HEIGHT, iStationRecStn);
                m_bResizeAutoScaling = false;
            }
            ((BaseL90LinerFreeCommandCreator)m_aobjCommandSetter[iStationRecStn]).SetAutoScaling(m_bResizeAutoScaling);

            #region FOR_TMM_6COLUMN
            // Each column-mode branch follows the same pattern. It sets Font A metrics and the
            // two-value line-character list, and switches to Font B with a 17-dot height only when
            // the XML characters-per-line equals the second value; any other value keeps Font A.
            // It then stores font info through SetRecColumunMode_FontProperty and applies the XML
            // line spacing, or a default constant when that is -1, ignoring PosControlException.
            if (m_iColumunMode == PrinterSetting.COLUMN_MODE_6)
            {
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_48, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationRecStn);//16 -> 19
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_48,
                        PrinterSetting.PAGE_MODE_HEIGHT), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    // prepare the setting of there change for m_objPrinterSetting
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(12);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        // Example: XML "64" selects 64 characters with Font B at 9 × 17, while XML
                        // "48" or any other number keeps 48 characters with Font A at 12 × 24. 64
                        // × 9 and 48 × 12 both equal 576 dots.
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_64)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_64, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                else
                {
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_44, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 44, 57 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationRecStn); //16 -> 19
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_48,
                       PrinterSetting.PAGE_MODE_HEIGHT), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    // prepare the setting of there change for m_objPrinterSetting
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(13);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        // Japanese mode uses Font A at 13 dots or Font B at 10 dots: XML "57"
                        // selects 57 × 10 = 570 dots, otherwise 44 × 13 = 572 dots.
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_57)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_57, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                // The XML spacing replaces the default only when it is not -1. Values outside the
                // capability range are reset to -1 in InitializeRecUsingCommand, so they fall back
                // to this default too.
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            #endregion FOR_TMM_6COLUMN
            #region FOR_TMM_5COLUMN
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_5)
            {
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_46, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 46, 61 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_46, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationRecStn);//16 -> 19
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_46,
                        PrinterSetting.PAGE_MODE_HEIGHT), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    // prepare the setting of there change for m_objPrinterSetting
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(12);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        // XML "61" switches to Font B, 61 × 9 = 549 dots. Otherwise 46 characters
                        // of the 12-dot Font A give 552 dots.
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_61)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_61, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                else
                {
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_42, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 55 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_46, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(19, iStationRecStn);//16 -> 19
                    m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_46,
                        PrinterSetting.PAGE_MODE_HEIGHT), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    // prepare the setting of there change for m_objPrinterSetting
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(13);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        // XML "55" switches to Font B at 10 dots wide, 550 dots in all. Otherwise
                        // 42 characters of the 13-dot Font A give 546 dots.
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_55)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_55, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            #endregion FOR_TMM_5COLUMN
            #region FOR_TMT20
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperRecSize == PrinterSetting.PAPER_WIDTH_80)
            {
                // FOR_TMT20
                m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_48, iStationRecStn);
                // Two-column mode on 80 paper uses the same 48/64 metrics as six-column mode for
                // the other languages, but has no Japanese variant: the Font A width is 12 for
                // every language here.
                m_objProperties.SetStnLineCharsList(new int[] { 48, 64 }, iStationRecStn);
                m_objProperties.SetStnLineWidth(PrinterSetting.WIDTH_DOTS_48, iStationRecStn);
                m_objProperties.SetStnSidewaysMaxLines(19, iStationRecStn);
                m_objProperties.SetPageModeArea(new Size(PrinterSetting.WIDTH_DOTS_48, PrinterSetting.PAGE_MODE_HEIGHT), iStationRecStn);
                m_objProperties.SetStnLineHeight(24, iStationRecStn);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(12);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                if (!m_strXmlRecCharactersPerLine.Equals(""))
                {
                    int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                    if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_64)
                    {
                        m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_64, iStationRecStn);
                        m_objProperties.SetStnLineHeight(17, iStationRecStn);
                        m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                    }
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_4)
            {
                // FOR_TMT20
                m_objProperties.SetStnLineChars(30, iStationRecStn);
                // Four-column mode, with no language split: 30 characters × 13 dots = 390, or with
                // XML "40", 40 × 10 = 400 dots, the full 400-dot line width.
                m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationRecStn);
                m_objProperties.SetStnLineWidth(400, iStationRecStn);
                m_objProperties.SetStnSidewaysMaxLines(13, iStationRecStn);
                m_objProperties.SetPageModeArea(new Size(400, 1476), iStationRecStn);
                m_objProperties.SetStnLineHeight(24, iStationRecStn);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(13);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                if (!m_strXmlRecCharactersPerLine.Equals(""))
                {
                    int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                    if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_40)
                    {
                        m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_40, iStationRecStn);
                        m_objProperties.SetStnLineHeight(17, iStationRecStn);
                        m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(10);
                        m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                    }
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperRecSize == PrinterSetting.PAPER_WIDTH_58)
            {
                // FOR_TMT20
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // 58 paper, other languages: 32 × 13 = 416 dots, or with XML "42", 42 × 10 =
                    // 420 dots.
                    m_objProperties.SetStnLineChars(32, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 32, 42 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(420, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(13, iStationRecStn);
                    m_objProperties.SetPageModeArea(new Size(400, 1476), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(13);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_42)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_42, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(10);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                else
                {
                    // Japanese mode on 58 paper: 42 × 10 = 420 dots, or with XML "60", 60 × 7 =
                    // 420 dots.
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_42, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 42, 60 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(420, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(14, iStationRecStn);
                    m_objProperties.SetPageModeArea(new Size(420, 1476), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(10);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_60)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_60, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(7);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_3)
            {
                // FOR_TMT20 3-column mode
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // Three-column mode, other languages: 23 × 12 = 276 dots, or with XML "31", 31
                    // × 9 = 279 dots, on a 280-dot line with the shorter 717-dot page mode area.
                    m_objProperties.SetStnLineChars(23, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 23, 31 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(280, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(9, iStationRecStn);
                    m_objProperties.SetPageModeArea(new Size(280, 717), iStationRecStn);
                    m_objProperties.SetStnLineHeight(24, iStationRecStn);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(12);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                    if (!m_strXmlRecCharactersPerLine.Equals(""))
                    {
                        int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                        if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_31)
                        {
                            m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_31, iStationRecStn);
                            m_objProperties.SetStnLineHeight(17, iStationRecStn);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(9);
                            m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                        }
                    }
                }
                else
                {
                    // Japanese three-column mode has only Font A at 7 × 17, with 40 characters
                    // (280 dots) and no Font B switch. Line spacing 17 is set on both the property
                    // and the station setting, and the baseline is 16 instead of 21.
                    m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_40, iStationRecStn);
                    m_objProperties.SetStnLineCharsList(new int[] { 40 }, iStationRecStn);
                    m_objProperties.SetStnLineWidth(280, iStationRecStn);
                    m_objProperties.SetStnSidewaysMaxLines(17, iStationRecStn);
                    m_objProperties.SetPageModeArea(new Size(280, 717), iStationRecStn);
                    m_objProperties.SetStnLineSpacing(17, iStationRecStn);
                    m_objProperties.SetStnLineHeight(17, iStationRecStn);
                    m_aobjStationSetting[PrinterStatus.LOCATION_RECEIPT].SetLineSpacing(17);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(7);
                    m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(16);
                    m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                // Three-column mode starts from its own default spacing constant, while every
                // other branch uses the general one.
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20_3COLUMN;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperRecSize == PrinterSetting.PAPER_WIDTH_40)
            {
                // FOR_TMT20
                m_objProperties.SetStnLineChars(23, iStationRecStn);
                // Two-column mode on 40 paper uses the three-column metrics for the other
                // languages, but keeps the full 1476-dot page mode height.
                m_objProperties.SetStnLineCharsList(new int[] { 23, 31 }, iStationRecStn);
                m_objProperties.SetStnLineWidth(280, iStationRecStn);
                m_objProperties.SetStnSidewaysMaxLines(9, iStationRecStn);
                m_objProperties.SetPageModeArea(new Size(280, 1476), iStationRecStn);
                m_objProperties.SetStnLineHeight(24, iStationRecStn);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(24);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(12);
                m_aobjStationSetting[iStationRecStn].SetCurrentCharAboveBaseLine(21);
                m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_A);

                if (!m_strXmlRecCharactersPerLine.Equals(""))
                {
                    int iCharacter = int.Parse(m_strXmlRecCharactersPerLine);
                    if (iCharacter == PrinterSetting.CHARACTERS_PER_LINE_31)
                    {
                        m_objProperties.SetStnLineChars(PrinterSetting.CHARACTERS_PER_LINE_31, iStationRecStn);
                        m_objProperties.SetStnLineHeight(17, iStationRecStn);
                        m_aobjStationSetting[iStationRecStn].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iStationRecStn].SetCurrentCharWidth(9);
                        m_aobjStationSetting[iStationRecStn].SetFontIndex(PrinterSetting.CHARACTOR_FONT_B);
                    }
                }
                // FunctionType setting
                SetRecColumunMode_FontProperty(iPaperRecSize, iLanguage);
                int iLineSpacingTmp = PrinterSetting.LINESPACIG_RECEIPT_TMT20;
                // prepare the setting of there change for m_objPrinterSetting
                if (-1 != m_iXmlRecLineSpacing)
                {
                    iLineSpacingTmp = m_iXmlRecLineSpacing;
                }
                try
                {
                    SetLineSpacing(iStationRecStn, iLineSpacingTmp, false);
                }
                catch (PosControlException)
                {
                }
            }
            #endregion FOR_TMT20

            // Mode dynamic sheet - Page Mode print area (and the height up range) to fit each printer to change, 
            // Mode dynamic sheet - Page Mode print area you can change the maximum range to the on-stream processing
            // In view of Mode dynamic sheet - Page Mode print area that you can change the range of from CharactorLine and LineSpacing You to calculate,
            // From the calculation results to set the clipping rectangle in the printable range is disabled
            UpdatePageModePrintArea(iStationRecStn);
            // These run after the branch above has set the line characters, spacing and page mode
            // area. UpdatePageModePrintArea, called just before, clips the print area to the new
            // page mode area.
            UpdateSidewaysMaxChars(iStationRecStn);
            UpdateSidewaysMaxLines(iStationRecStn);

            // Also called at the end of UpdateUsingCommand, after the cutter distance and type are
            // set there.
            UpdateRecLinesToPaperCut();

            // Update character set list
            SetCharacterSetProperties(iLanguage);

            // Printer-setting defaults: no buffering, typeface 0 with an empty name, no escape
            // sequences, and the receipt as the station.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(PrinterStatus.LOCATION_RECEIPT);

            // The independent-properties value is a fixed constant passed as a long.
            long lTmp = 1280L;
            m_objPrinterSetting.SetIndependentProperties(lTmp);
            // The clone is taken only after every receipt setting above is final.
            // UpdateProperties(null) is then called on the clone, not on m_objPrinterSetting.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// Creates the receipt command setter from the XML class and assembly names and a fresh
        /// capability struct. InitializeRecUsingCommand, UpdateProperties and UpdateUsingCommand
        /// all write into these two objects, so this method has to run before them.
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // A null or empty class name stops with NoService before any instance is attempted.
            if (null == m_astrXmlCmdSetClass[PrinterStatus.LOCATION_RECEIPT])
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            if ((m_astrXmlCmdSetClass[PrinterStatus.LOCATION_RECEIPT].Length) == 0)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            try
            {
                // Any failure is reported as NoService with a fixed message and no inner
                // exception. That includes a created object that is not a BaseCommandSetter,
                // because the cast's exception is caught too.
                m_aobjCommandSetter[PrinterStatus.LOCATION_RECEIPT] =
                    (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[PrinterStatus.LOCATION_RECEIPT],
                    m_astrXmlCmdSetClassAssem[PrinterStatus.LOCATION_RECEIPT]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            // A new capability struct is made on every call, and the two-byte character value is
            // the only setting on it here. InitializeRecUsingCommand and UpdateUsingCommand fill
            // in the rest.
            m_objCapStruct = new DeviceCapabilityStruct();

            m_objCapStruct.SetTwoByteCharacter(8);
        }

        protected override void InitializeUsingCommand()
        {
            InitializeRecUsingCommand();
        }
        /// <summary>
        /// Fills the receipt capabilities and registers every receipt command string with the
        /// command setter. The capabilities include 203 dpi in both directions, line spacing 1 to
        /// 255 and font scaling up to 8 in each direction.
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            int iStationRec = PrinterStatus.LOCATION_RECEIPT;

            // The default receipt cell is 12 × 24 dots with baseline 21, the same Font A metrics
            // that SetRecColumunMode_FontProperty stores for most modes.
            m_objCapStruct.SetDefaultCharHeight(24, iStationRec);
            m_objCapStruct.SetDefaultCharWidth(12, iStationRec);
            m_objCapStruct.SetCapAlignment(true, iStationRec);
            m_objCapStruct.SetBaseLineDots(21, iStationRec);
            m_objCapStruct.SetCapLeftMargin(true, iStationRec);
            m_objCapStruct.SetCapReverseVideo(true, iStationRec);
            m_objCapStruct.SetCapShading(false, iStationRec);
            // up to m_objPrinterInit
            m_objCapStruct.SetDistanceStampToCutter(0, iStationRec);
            m_objCapStruct.SetFixedKanjiFont(0, iStationRec);
            m_objCapStruct.SetHeadType(3, iStationRec);
            m_objCapStruct.SetKanjiFontNumber(1, iStationRec);
            // The 1 to 255 range set here is what the XML line-spacing check further down compares
            // against.
            m_objCapStruct.SetLineSpacingMax(255, iStationRec);
            m_objCapStruct.SetLineSpacingMin(1, iStationRec);
            m_objCapStruct.SetMaxTimesFontHeight(8, iStationRec);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStationRec);
            m_objCapStruct.SetPrintDpiX(203, iStationRec);
            m_objCapStruct.SetPrintDpiY(203, iStationRec);
            m_objCapStruct.SetReverseFeedMax(0, iStationRec);
            m_objCapStruct.SetStationPresent(true, iStationRec);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStationRec);
            // up to m_objPrinterInit
            m_objCapStruct.SetMaxPageHeight(PrinterSetting.PAGE_MODE_HEIGHT, iStationRec);
            m_objCapStruct.SetARPInstall(1, iStationRec);
            m_objCapStruct.SetStrikeThrough(true, iStationRec);
            // Font info uses the XML paper size and two-byte mode because no device setting is
            // read in this method. UpdateProperties stores font info again from device values.
            SetRecColumunMode_FontProperty(m_iXmlRecPaperSize, m_iXmlTwoByteCharacter);

            // Line spacing outside the supported range is ignored.
            if (m_iXmlRecLineSpacing < m_objCapStruct.GetLineSpacingMin(iStationRec) || m_iXmlRecLineSpacing > m_objCapStruct.GetLineSpacingMax(iStationRec))
            {
                // With minimum 1 and maximum 255 set above, an XML spacing of 0 or 300 becomes -1
                // and is skipped by the later line-spacing steps. The -1 meaning unset is itself
                // below the minimum and stays -1.
                m_iXmlRecLineSpacing = -1;
            }
            // changed for 1 column 
            if (m_iColumunMode == 1)
            {
                // This replaces the height limit set earlier in this method: the three-column
                // limit when m_iColumunMode equals 1, PAGE_MODE_HEIGHT otherwise.
                m_objCapStruct.SetMaxPageHeight(PrinterSetting.PAGE_MODE_HEIGHT_3COLUMN, iStationRec);
            }
            else
            {
                m_objCapStruct.SetMaxPageHeight(PrinterSetting.PAGE_MODE_HEIGHT, iStationRec);
            }
            // The filled struct is handed to the command setter before any command string is set.
            // UpdateUsingCommand hands it over again after changing the cutter and kanji font
            // values.
            m_aobjCommandSetter[iStationRec].SetDeviceCapability(m_objCapStruct);

            try
            {
                // Each call stores one fixed command prefix for a printer function. Clear data and
                // clear error get empty strings, and the position command has two variants, at
                // indexes 0 and 1.
                m_aobjCommandSetter[iStationRec].SetCommandAlignment("\u001Ba");
                m_aobjCommandSetter[iStationRec].SetCommandBold("\u001BE");
                m_aobjCommandSetter[iStationRec].SetCommandClearData("");
                m_aobjCommandSetter[iStationRec].SetCommandClearError("");
                m_aobjCommandSetter[iStationRec].SetCommandCodepage("\u001Bt");
                m_aobjCommandSetter[iStationRec].SetCommandColor("\u001D(N\u0002\u00000");
                m_aobjCommandSetter[iStationRec].SetCommandCutter("\u001DV");
                m_aobjCommandSetter[iStationRec].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStationRec].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStationRec].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStationRec].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStationRec].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStationRec].SetCommandKanjiFont("\u001C(A\u0002\u00000");
                m_aobjCommandSetter[iStationRec].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStationRec].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStationRec].SetCommandLineHead("\u001DT");
                m_aobjCommandSetter[iStationRec].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStationRec].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStationRec].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStationRec].SetCommandPanelSwitch("\u001Bc5");
                m_aobjCommandSetter[iStationRec].SetCommandPosition(0, "\u001B$");
                m_aobjCommandSetter[iStationRec].SetCommandPosition(1, "\u001D$");
                m_aobjCommandSetter[iStationRec].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStationRec].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStationRec].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStationRec].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStationRec].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStationRec].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStationRec].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStationRec].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStationRec].SetCommandUpsideDown("\u001B{");
                m_aobjCommandSetter[iStationRec].SetCommandPageModeBegin(0, "\u001BL");
                m_aobjCommandSetter[iStationRec].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStationRec].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStationRec].SetCommandPageModePrintArea("\u001BW");
            }
            catch(IllegalParameterException e)
            {
                // A rejected command string surfaces as a PosControlException with code -1 and
                // extended code 0, keeping the original exception as the inner exception.
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }

        /// <summary>
        /// Adjusts cutter support and the kanji font count to what m_objPrinterInit reports, then
        /// hands the capability struct to the command setter again.
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            int iStationRec = PrinterStatus.LOCATION_RECEIPT;

            // When bit 4096 of the other-function value is clear, the cutter command is emptied,
            // and the head-to-cutter distance and cutter type become 200 and 0. When the bit is
            // set, the cutter command is restored with 153 and 32. If the empty command is
            // rejected, the rejection is ignored and the capability values are still set.
            if (0 == (m_objPrinterInit.GetOtherFunction() & 4096))
            {
                try
                {
                    m_aobjCommandSetter[iStationRec].SetCommandCutter("");
                }
                catch (IllegalParameterException)
                {
                }
                m_objCapStruct.SetDistanceHeadToCutter(200, iStationRec);
                m_objCapStruct.SetCutterType(0, iStationRec);
            }
            else
            {
                m_aobjCommandSetter[iStationRec].SetCommandCutter("\u001DV");

                m_objCapStruct.SetDistanceHeadToCutter(153, iStationRec);
                m_objCapStruct.SetCutterType(32, iStationRec);
            }
            int iKanjiFontNumber = 1;

            // The two-byte setting is compared with TYPE_TWO_BYTE_CHARACTER_JP. Only a match
            // raises the kanji font number from 1 to 3.
            if (PrinterSetting.TYPE_TWO_BYTE_CHARACTER_JP == (int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_2BYTE_SETTING))
            {
                iKanjiFontNumber = 3;
            }

            // The struct is passed again so the command setter gets the cutter and kanji values
            // just set. UpdateRecLinesToPaperCut follows, after the cutter distance has been
            // updated.
            m_objCapStruct.SetKanjiFontNumber(iKanjiFontNumber, iStationRec);
            m_aobjCommandSetter[iStationRec].SetDeviceCapability(m_objCapStruct);
            UpdateRecLinesToPaperCut();
        }
        /// <summary>
        /// Builds the image command list in this order: with NV control, types 802, 257 and 34;
        /// without it, only 257 and 34. The array size must match the number of entries added.
        /// m_objNVControl therefore has to be decided before this runs, as InitializeImageSetting
        /// does.
        /// </summary>
        protected override void CreateImageCommandStruct()
        {
            ImageCommandInfo[] aobjImageCommand = new ImageCommandInfo[3];
            int iCount = 0;

            //[Feature name]  Support printer NV Bitmap performance Monitoring Upgrade
            //If you do not have NVRAM, so as not to call RecSetBitmap command.
            if (null == m_objNVControl)
            {
                aobjImageCommand = new ImageCommandInfo[2];
            }

            ImageCommandInfo objImageCommandInfo;
            
            // NV bitmap print
            objImageCommandInfo = new ImageCommandInfo();
            // This struct is always created but stored only inside the NV branch. iCount advances
            // only when an entry is stored, so the array has no gaps in either size.
            ImageCommandStruct objIStruct = new ImageCommandStruct();
            if (null != m_objNVControl)
            {
                // NV entry: scale 1 × 1, usable for normal and sideways printing, and set-bitmap
                // only, with PrintBitmap false. In binary, type 802 has the 256 bit set.
                objIStruct.SetCommandType(802);
                objIStruct.SetHeightScale(1);
                objIStruct.SetWidthScale(1);
                objImageCommandInfo.SetNormal(true);
                objImageCommandInfo.SetSideway(true);
                objImageCommandInfo.SetPrintBitmap(false);
                objImageCommandInfo.SetSetBitmap(true);
                objImageCommandInfo.SetImageCommandStruct(objIStruct);

                aobjImageCommand[iCount++] = objImageCommandInfo;
            }

            // Normal Bitmap print(psoition: absolute)
            objImageCommandInfo = new ImageCommandInfo();
            objIStruct = new ImageCommandStruct();
            // Type 257 has the 256 bit set, so AdjustImageStruct never changes its command height.
            objIStruct.SetCommandType(257);
            objIStruct.SetHeightScale(1);
            objIStruct.SetWidthScale(1);
            objIStruct.SetFunctionType(0);
            objImageCommandInfo.SetNormal(true);
            objImageCommandInfo.SetSideway(true);
            objImageCommandInfo.SetPrintBitmap(false);
            objImageCommandInfo.SetSetBitmap(true);
            objImageCommandInfo.SetImageCommandStruct(objIStruct);
            aobjImageCommand[iCount++] = objImageCommandInfo;

            // Normal Bitmap print(Position:Relative)
            objImageCommandInfo = new ImageCommandInfo();
            objIStruct = new ImageCommandStruct();
            // Type 34 is the only entry with both PrintBitmap and SetBitmap true. It has the 32
            // bit set and the 256 bit clear, so AdjustImageStruct replaces this 128 limit with 512
            // or 492 divided by the color count.
            objIStruct.SetCommandType(34);
            objIStruct.SetHeightScale(1);
            objIStruct.SetWidthScale(1);
            objIStruct.SetMaxCommandHeight(128);
            objImageCommandInfo.SetNormal(true);
            objImageCommandInfo.SetSideway(true);
            objImageCommandInfo.SetPrintBitmap(true);
            objImageCommandInfo.SetSetBitmap(true);
            objImageCommandInfo.SetImageCommandStruct(objIStruct);
            aobjImageCommand[iCount++] = objImageCommandInfo;

            // The image control is tied to the receipt station only, and 1536 is passed as its
            // download memory size.
            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(PrinterStatus.LOCATION_RECEIPT);
            m_objImageCommandControl.SetImageCommandInfo(aobjImageCommand);
            m_objImageCommandControl.SetDownloadMemorySize(1536);
        }

        /// <summary>
        /// Runs the base setup first. Then, if bit 256 of the other-function value is set, it caps
        /// the receipt image paper height at the capability's maximum page height, which
        /// UpdateProperties and InitializeRecUsingCommand set.
        /// </summary>
        protected override void CreateImageDataStruct()
        {
            base.CreateImageDataStruct();

            int iOtherFunction = m_objPrinterInit.GetOtherFunction();
            if (256 == (iOtherFunction & 256))
            {
                int iStationRec = PrinterStatus.LOCATION_RECEIPT;
                int iMaxHeight = m_objCapStruct.GetMaxPageHeight(iStationRec);
                // For Auto End-to-end cutting in performance, are the maximum height 
                m_aobjImageDataStruct[iStationRec].SetMaxPaperHeight(iMaxHeight);
            }
        }
        /// <summary>
        /// Refreshes the receipt line height and current character metrics from the font index
        /// already stored in the station setting, using the same per-mode widths as
        /// UpdateProperties. A font index that matches no case leaves the values unchanged.
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            int iRecStn = PrinterStatus.LOCATION_RECEIPT;
            int iLanguage = (int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_2BYTE_SETTING);
            // 80 is the fallback paper width. When an initialization object exists, the width is
            // derived from the DIP-switch value exactly as in UpdateProperties.
            int iPaperRecSize = 80;
            if (null != m_objPrinterInit)
            {
                iPaperRecSize = ((int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_DIPSW) & 0xFFFF) / PrinterSetting.COMMA_100;
            }

            #region FOR_TMM_6COLUMN
            if (m_iColumunMode == PrinterSetting.COLUMN_MODE_6)
            {
                // FunctionType setting

                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(12); // (x72) -> FontA setting of replacement (15-> 12)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(9);  // (x72) -> FontB setting of replacement (11-> 9)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
                else
                {
                    // Japanese mode uses wider one-byte characters: 13 dots in Font A and 10 in
                    // Font B, instead of 12 and 9.
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(13);  // (x66)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(10);  // (x66)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
            }
            #endregion FOR_TMM_6COLUMN
            #region FOR_TMM_5COLUMN
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_5)
            {
                // FunctionType setting

                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(12); // (x69) -> FontA setting of replacement (15-> 12)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(9);  // (x69) -> FontB setting of replacement (11-> 9)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
                else
                {
                    // Japanese five-column mode also uses 13 and 10 dots, matching the station
                    // widths the UpdateProperties branch sets.
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(13);  // (x63)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(10);  // (x63)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
            }
            #endregion FOR_TMM_5COLUMN
            #region FOR_TMT20
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperRecSize == PrinterSetting.PAPER_WIDTH_80)
            {
                switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                {
                    case PrinterSetting.CHARACTOR_FONT_A:
                        m_objProperties.SetStnLineHeight(24, iRecStn);
                        m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iRecStn].SetCurrentCharWidth(12); // (x72) -> FontA setting of replacement (15-> 12)
                        m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                        break;
                    case PrinterSetting.CHARACTOR_FONT_B:
                        m_objProperties.SetStnLineHeight(17, iRecStn);
                        m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iRecStn].SetCurrentCharWidth(9);  // (x72) -> FontB setting of replacement (11-> 9)
                        m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                        break;
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_4)
            {
                // Four-column mode has no language split: Font A is 13 dots wide and Font B 10
                // dots.
                switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                {
                    case PrinterSetting.CHARACTOR_FONT_A:
                        m_objProperties.SetStnLineHeight(24, iRecStn);
                        m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iRecStn].SetCurrentCharWidth(13);  // (x66)
                        m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                        break;
                    case PrinterSetting.CHARACTOR_FONT_B:
                        m_objProperties.SetStnLineHeight(17, iRecStn);
                        m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iRecStn].SetCurrentCharWidth(10);  // (x66)
                        m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                        break;
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperRecSize == PrinterSetting.PAPER_WIDTH_58)
            {
                // FunctionType setting
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(13); // (x46)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(10);  // (x46)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
                else
                {
                    // Japanese mode on 58 paper narrows Font A to 10 dots and Font B to 7 dots.
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(10); // (56)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(7);  // (x56)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_3)
            {
                // FunctionType setting

                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // FOR_TMT20 3-column mode
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(24, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(12); // (31)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                            break;
                        case PrinterSetting.CHARACTOR_FONT_B:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(9);  // (31)
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
                else
                {
                    // FOR_TMT20 3-column mode
                    switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                    {
                        // Japanese three-column mode handles Font A only, at 7 × 17 with baseline
                        // 16. A Font B index leaves the metrics as they were.
                        case PrinterSetting.CHARACTOR_FONT_A:
                            m_objProperties.SetStnLineHeight(17, iRecStn);
                            m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                            m_aobjStationSetting[iRecStn].SetCurrentCharWidth(7);  // 40
                            m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                            break;
                    }
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperRecSize == PrinterSetting.PAPER_WIDTH_40)
            {
                switch (m_aobjStationSetting[iRecStn].GetFontIndex())
                {
                    case PrinterSetting.CHARACTOR_FONT_A:
                        m_objProperties.SetStnLineHeight(24, iRecStn);
                        m_aobjStationSetting[iRecStn].SetCurrentCharHeight(24);
                        m_aobjStationSetting[iRecStn].SetCurrentCharWidth(12); // (x31)
                        m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(21);
                        break;
                    case PrinterSetting.CHARACTOR_FONT_B:
                        m_objProperties.SetStnLineHeight(17, iRecStn);
                        m_aobjStationSetting[iRecStn].SetCurrentCharHeight(17);
                        m_aobjStationSetting[iRecStn].SetCurrentCharWidth(9);  // (x31)
                        m_aobjStationSetting[iRecStn].SetCurrentCharAboveBaseLine(16);
                        break;
                }
            }
            #endregion FOR_TMT20

            // Called after the branches in every case, including when no column-mode branch
            // matched.
            SetPrinterSetting(iRecStn);
        }

        protected override void SetBarCodeList()
        {
            // Registers each supported receipt bar code symbology, one code per call, with
            // AddBarCodeList.
            int iStationRec = PrinterStatus.LOCATION_RECEIPT;
            AddBarCodeList(iStationRec, 101); // UPC-A
            AddBarCodeList(iStationRec, 102); // UPC-E
            AddBarCodeList(iStationRec, 103); // EAN8
            AddBarCodeList(iStationRec, 103); // JAN8
            AddBarCodeList(iStationRec, 104); // EAN13
            AddBarCodeList(iStationRec, 104); // JAN13
            AddBarCodeList(iStationRec, 108); // Code39
            AddBarCodeList(iStationRec, 106); // ITF
            AddBarCodeList(iStationRec, 107); // Codabar
            AddBarCodeList(iStationRec, 109); // Code93
            AddBarCodeList(iStationRec, 110); // Code128
            AddBarCodeList(iStationRec, 123); // Code128 parsed
            AddBarCodeList(iStationRec, 204); // QR Code
            AddBarCodeList(iStationRec, 201); // PDF417
            AddBarCodeList(iStationRec, 202); // MaxiCode
            AddBarCodeList(iStationRec, 501);
            AddBarCodeList(iStationRec, 502);
            AddBarCodeList(iStationRec, 503);
            AddBarCodeList(iStationRec, 504);
            AddBarCodeList(iStationRec, 505);
        }

        /// <summary>
        /// Adjust based on the Mode and current Print fonts and print settings
        /// </summary>
        /// <param name="iStationIndex">Printing where index</param>
        /// <param name="iRotateMode">Mode of three dimensional rotation</param>
        /// <param name="objCommandStruct">Image commands struct</param>
        /// <param name="objDataStruct"> Struct for Image data</param>
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // Only Right90 and Left90 count as sideways. Rotate180 is treated like normal printing
            // here.
            bool bIsSideways = ((iRotateMode == (int)PrintRotation.Right90) || (iRotateMode == (int)PrintRotation.Left90));
            // Movement during Mode Calculation based on a combination of the image command
            int iCommandType = objCommandStruct.GetCommandType();
            // Only command types with the 32 bit set and the 256 bit clear are adjusted. Of the
            // types built in CreateImageCommandStruct, 34 qualifies, while 257 and 802 both carry
            // the 256 bit and keep their height.
            if ((32 == (iCommandType & 32)) 
                && (256 != (iCommandType & 256)))
            {
                // Command mise-en-page in Print setting Description Size
                int iMaxCommandHeight = 512;

                // Non-sideways printing on a port type other than 0 turns on DMA adjustment and
                // lowers the limit to 492.
                if (!bIsSideways && m_iXmlPortType != 0)
                {
                    objDataStruct.SetAdjustingWithDMA(true);
                    // The limit is then divided by the color count using integer division. For
                    // example, with two colors 512 gives 256 and 492 gives 246.
                    iMaxCommandHeight = 492;
                }

                // The maximum height of one command is divided by the number of colors of the image.
                objCommandStruct.SetMaxCommandHeight(iMaxCommandHeight / objDataStruct.GetColor().Length);
            }
        }

        /// <summary>
        /// Download image can be registered Check the size of the
        /// </summary>
        /// <param name="iWidth">Width(Dot)</param>
        /// <param name="iHeight">Height(Dot)</param>
        /// <param name="iColor">Colors</param>
        /// <param name="iDownloadFreeSize">Number of bytes registered area for download</param>
        /// <returns>If you have room to register true</returns>
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // 2 Byte area
            // 1 Byte area : width(Color mapper is not included.)
            // 1 Byte area : length(Color mapper is not included.)
            // 1 Byte area : color

            int mapperSize = 18;

            // Example: a 100 × 50 monochrome image needs (100 + 7) / 8 = 13 bytes per row, so 50 ×
            // 13 = 650 bytes plus the fixed 18, 668 in all. With 2 colors the mapper becomes 19
            // and the data 1300, 1319 in all. A total exactly equal to the free size still returns
            // true.
            if (iColor != 1)
            {
                // Non-monochrome case the amount of color mapper
                mapperSize += (iColor - 1);
            }

            // printer height * ((printer width + 7 / 8 Round (Color mapper (bytes))-> means in byte number
            if (iHeight * (((iWidth + 7) / 8) * iColor) + mapperSize > iDownloadFreeSize)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The name of the file for the device information return value
        /// </summary>
        /// <returns>File name</returns>
        protected override string GetDeviceInfoFileName()
        {
            // The language comes from the device two-byte setting when an initialization object
            // exists. Otherwise it comes from the XML two-byte mode, mapped the same way as in
            // InitializeCommonProperties.
            int iFontType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_ANK;
            if (null != m_objPrinterInit)
            {
                iFontType = (int)m_objPrinterInit.GetDeviceSetting(PrinterStatus.DSTYPE_2BYTE_SETTING);
            }
            else
            {
                switch (m_iXmlTwoByteCharacter)
                {
                    case PrinterSetting.TWO_BYTE_JP_MODE:
                        iFontType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_JP;
                        break;
                    case PrinterSetting.TWO_BYTE_TC_MODE:
                        iFontType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_TC;
                        break;
                    case PrinterSetting.TWO_BYTE_KR_MODE:
                        iFontType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_KR;
                        break;
                    case PrinterSetting.TWO_BYTE_SC_MODE:
                        iFontType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_SC;
                        break;
                    default:
                        iFontType = PrinterSetting.TYPE_TWO_BYTE_CHARACTER_ANK;
                        break;
                }
            }

            // The name is the fixed prefix plus a language suffix plus ".txt". JP gives "_jpn", TC
            // gives "_tc", SC and KR share "_sc", and everything else, ANK included, gives "_ank".
            string strFileName = "TM-L90";
            switch (iFontType)
            {
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_JP:
                    strFileName += "_jpn";
                    break;
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_TC:
                    strFileName += "_tc";
                    break;
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_SC:
                case PrinterSetting.TYPE_TWO_BYTE_CHARACTER_KR:
                    strFileName += "_sc";
                    break;
                default:
                    strFileName += "_ank";
                    break;
            }
            strFileName += ".txt";
            return strFileName;
        }

        /// <summary>
        /// Stores Font A and Font B metrics for the receipt in the capability struct, chosen by
        /// m_iColumunMode, with paper width and language taken from the arguments. Initialization
        /// callers pass XML values, while UpdateProperties passes device values. When no branch
        /// matches, such as two-column mode on another paper width, nothing is stored.
        /// </summary>
        protected virtual void SetRecColumunMode_FontProperty(int iPaperSize, int iLanguage)
        {
            int iRecied = PrinterStatus.LOCATION_RECEIPT;
            CharacterInformationStruct objCIStructRec = new CharacterInformationStruct();
            // The Font B struct is cloned from the fresh struct before any field is set, so it
            // starts from defaults, not from the Font A values. Only type, width, height and unit
            // are set on it, never the kanji fields.
            CharacterInformationStruct objCIStructRecBFont = (CharacterInformationStruct)objCIStructRec.Clone();
                        
            if (m_iColumunMode == PrinterSetting.COLUMN_MODE_6)
            {
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(12);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(9);
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
                else
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(13);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(10);
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_5)
            {
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(12);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(9);  // (x69) -> FontB setting of replacement (11-> 9)
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
                else
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(13);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(9);
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperSize == PrinterSetting.PAPER_WIDTH_80)
            {
                // FOR_TMT20
                objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                objCIStructRec.SetWidth(12);
                objCIStructRec.SetHeight(24);
                objCIStructRec.SetUnit(0);
                objCIStructRec.SetKanjiWidth(24);
                objCIStructRec.SetKanjiHeight(24);
                objCIStructRec.SetKanjiUnit(0);
                m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                objCIStructRecBFont.SetWidth(9);
                objCIStructRecBFont.SetHeight(17);
                objCIStructRecBFont.SetUnit(0);
                m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_4)
            {
                objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                objCIStructRec.SetWidth(13);
                objCIStructRec.SetHeight(24);
                objCIStructRec.SetUnit(0);
                objCIStructRec.SetKanjiWidth(24);
                objCIStructRec.SetKanjiHeight(24);
                objCIStructRec.SetKanjiUnit(0);
                m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                objCIStructRecBFont.SetWidth(10);
                objCIStructRecBFont.SetHeight(17);
                objCIStructRecBFont.SetUnit(0);
                m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperSize == PrinterSetting.PAPER_WIDTH_58)
            {
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(13);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(10);  // (x46)
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
                else
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(10);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(7);
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_3)
            {
                if (iLanguage != PrinterSetting.TWO_BYTE_JP_MODE)
                {
                    // FOR_TMT20 3-column mode
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(12);
                    objCIStructRec.SetHeight(24);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                    objCIStructRecBFont.SetWidth(9);  // (x31)
                    objCIStructRecBFont.SetHeight(17);
                    objCIStructRecBFont.SetUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
                }
                else
                {
                    objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                    objCIStructRec.SetWidth(7);  // FOR_TMT20 3-column mode
                    objCIStructRec.SetHeight(17);
                    objCIStructRec.SetUnit(0);
                    objCIStructRec.SetKanjiWidth(24);
                    objCIStructRec.SetKanjiHeight(24);
                    objCIStructRec.SetKanjiUnit(0);
                    m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                    // No Font B info is written in Japanese three-column mode. This matches the
                    // single 40-character entry that InitializeReceiptProperties and
                    // UpdateProperties offer for this mode.
                    objCIStructRecBFont = null;  // FontA setting above
                }
            }
            else if (m_iColumunMode == PrinterSetting.COLUMN_MODE_2 && iPaperSize == PrinterSetting.PAPER_WIDTH_40)
            {
                objCIStructRec.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontA);
                objCIStructRec.SetWidth(12);
                objCIStructRec.SetHeight(24);
                objCIStructRec.SetUnit(0);
                objCIStructRec.SetKanjiWidth(24);
                objCIStructRec.SetKanjiHeight(24);
                objCIStructRec.SetKanjiUnit(0);
                m_objCapStruct.SetFontInfo(objCIStructRec, CommandInformationStore.ANKSTRUCT_FONT_A, iRecied);

                objCIStructRecBFont.SetFontType((int)jp.co.mivolix.upos.core.v1_14_0001.AnkFontCommand.AnkFontType.FontB);
                objCIStructRecBFont.SetWidth(9);  // (x31)
                objCIStructRecBFont.SetHeight(17);
                objCIStructRecBFont.SetUnit(0);
                m_objCapStruct.SetFontInfo(objCIStructRecBFont, CommandInformationStore.ANKSTRUCT_FONT_B, iRecied);
            }
        }

        /// <summary>
        /// Initialization of definitions of image processing
        /// </summary>
        protected override void InitializeImageSetting()
        {
            // The factory receives m_bResizeAutoScaling, so UpdateProperties has to run first, as
            // ClaimDevice arranges.
            m_objImageControlFactory = new L90LinerFreeImageControlFactory();
            ((L90LinerFreeImageControlFactory)m_objImageControlFactory).SetAutoScaling(m_bResizeAutoScaling);
            
            CreateSetBitmapInstance();
            CreateImageDataStruct();

            //[Feature name]  Support printer NV Bitmap performance Monitoring Upgrade
            //UsedNVRAM setting Decide you want to use the NVRAM or not
            if (m_bXmlUsedNVRAM)
            {
                // NV control is created only when XML enables NVRAM; otherwise m_objNVControl
                // keeps its current value. CreateImageCommandStruct, called next, builds two
                // entries instead of three when it is null.
                m_objNVControl = NVImage.GetInstance(m_strLogicalName, m_iXmlNVRAMLevel);
            }
            // Command filled
            CreateImageCommandStruct();
        }

        /// <summary>
        /// Prints a bitmap file: checks state and arguments, converts width and alignment to dots,
        /// then sends the image to page mode, sideways or normal printing. The whole body runs
        /// under lock(this), so it never overlaps PrintMemoryBitmap on the same instance.
        /// </summary>
        protected override void PrintBitmap(PrinterStation station, string fileName, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            lock (this)
            {

                int iStation = (int)station;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                // OpenClaim、DeviceEnabledstateconfirmation
                CheckOpenClaimEnable();
                
                int stationIdx = GetStationIndex(iStation);

                // station check
                if (iStation == (int)PrinterStation.Journal)
                {
                    // inapplicable to Journal
                    throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                // Capability check.
                if (!GetCapBitmap(stationIdx))
                {
                    // This device is not supported.
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }
                // In page mode, bitmap support is checked a second time with
                // CheckPageModePrintBitmap. Outside page mode, only GetCapBitmap applies.
                if (m_aobjPageMode[stationIdx] != null && m_aobjPageMode[stationIdx].IsPageMode())
                {
                    if (!CheckPageModePrintBitmap(stationIdx))
                    {
                        // This device is not supported.
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                }

                // Filename checked
                if ((fileName == null) || (fileName.Length == 0))
                {
                    throw new PosControlException("The file type is different.", ErrorCode.Illegal, 1004);
                }
                // With gradation type 1, bitmaps are refused while 90-degree bitmap rotation is
                // active or while page mode is on. Both cases throw with extended code 1005.
                if (m_iGradationType == 1)
                {
                    // During the rotation of the I/F
                    if (m_aobjRotatePrint[stationIdx] != null)
                    {
                        if (m_aobjRotatePrint[stationIdx].IsRotate90() && (m_aobjRotatePrint[stationIdx].IsRotateBitmap()))
                        {
                            // I/F to run in the rotational operation.
                            throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal,
                                1005);
                        }
                    }
                    if ((m_aobjPageMode[stationIdx] != null) && m_aobjPageMode[stationIdx].IsPageMode())
                    {
                        // Gradation is not supported in Mode dynamic sheet.
                        throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
                    }
                }

                // ParameterOverall confirmation
                int iX = iWidth;
                // Width and alignment go through CheckBitmapParameter in their original map-mode
                // units, before any conversion to dots.
                int iY = iAlignment;
                CheckBitmapParameter(stationIdx, iX, iY, false);

                int iMapMode = m_objProperties.GetMapMode();
                // Conversion uses the X DPI, unless bitmaps are rotated 90 degrees or page mode
                // prints top-to-bottom or bottom-to-top; then it uses the Y DPI.
                // InitializeRecUsingCommand sets both to 203.
                int stationDPI = m_objCapStruct.GetPrintDpiX(stationIdx);

                // If the Dynamic-format mode in case of change Height
                if (m_aobjRotatePrint[stationIdx] != null)
                {
                    if (m_aobjRotatePrint[stationIdx].IsRotate90() && (m_aobjRotatePrint[stationIdx].IsRotateBitmap()))
                    {
                        stationDPI = m_objCapStruct.GetPrintDpiY(stationIdx);
                    }
                }

                bool bPageRet = false;
                if (m_aobjPageMode[stationIdx] != null)
                {
                    if (m_aobjPageMode[stationIdx].IsPageMode())
                    {
                        // I/F the height of the output method is changed to
                        bPageRet = true;
                        int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(stationIdx);
                        if (((int)PageModePrintDirection.PTR_PD_TOP_TO_BOTTOM == iPageModePrintDirection) ||
                               ((int)PageModePrintDirection.PTR_PD_BOTTOM_TO_TOP == iPageModePrintDirection)
                            )
                        {
                            stationDPI = m_objCapStruct.GetPrintDpiY(stationIdx);
                        }
                    }
                }

                if (PrinterCommonProperties.PTR_MM_DOTS != iMapMode)
                {
                    // Only positive values are converted. Zero and negative values pass through
                    // unchanged.
                    if (iX > 0)
                    {
                        // Without Config Horizontal of the height of the method to use
                        iX = UnitConversion.ConvertMapToDot(iWidth, iMapMode, stationDPI);
                    }
                    if (iY > 0)
                    {
                        // Printed when the horizontal of the method to use
                        iY = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, stationDPI);
                    }
                }

                if (PrinterCommonProperties.PTR_MM_DOTS != iMapMode)
                {
                    // The width is converted again from the original value with the X DPI,
                    // replacing the result above. Only the alignment keeps the direction-dependent
                    // DPI.
                    if (iX > 0)
                    {
                        // When this value is based on of Height of the 203 - the or "Handling of alignment system"
                        iX = UnitConversion.ConvertMapToDot(iWidth, iMapMode, m_objCapStruct.GetPrintDpiX(stationIdx));
                    }
                }

                // Page mode printing ends the method here, using the converted values. It skips
                // the rotation, transaction and command steps below.
                if (bPageRet)
                {
                    ExecutePageModePrintFileBitmap(stationIdx, fileName, iX, iY);
                    return;
                }

                // Rotation applies only when the rotate-print object has bitmap rotation on, and
                // 90-degree modes make the print sideways. The mode that reaches the command is
                // whatever CheckRotatePrint returns.
                int iRotateMode = (int)PrintRotation.Normal;
                bool bIsSideways = false;
                bool bSide = false;
                // During the rotation of the I/F
                if (m_aobjRotatePrint[stationIdx] != null)
                {
                    if (m_aobjRotatePrint[stationIdx].IsRotateBitmap())
                    {
                        iRotateMode = m_aobjRotatePrint[stationIdx].GetMode();
                        if (m_aobjRotatePrint[stationIdx].IsRotate90())
                        {
                            bIsSideways = true;
                        }
                    }
                }
                iRotateMode = CheckRotatePrint(stationIdx, iRotateMode, false, true, false);
                // bSide marks normal printing while a transaction object exists. It stays false
                // for sideways prints.
                if (!bIsSideways)
                {
                    if (null != m_aobjTransactionPrint[stationIdx])
                    {
                        bSide = true;
                    }
                }

                //Space the width and height of the 
                L90LinerFreeImageControlFactory objImageControlFactory = new L90LinerFreeImageControlFactory();
                // A new factory is made on each call with the current auto-scaling flag. The print
                // bitmap it creates goes to GetPrintBitmapCommand and, for sideways printing, to
                // PrintSidewayBitmap.
                objImageControlFactory.SetAutoScaling(m_bResizeAutoScaling);
                BasePrintBitmap objPrintBitmap =
                    objImageControlFactory.CreatePrintBitmap(m_objXMLDeviceInfo);
                byte[] abyCommand = GetPrintBitmapCommand(stationIdx,
                    ImageDataType.FileName,
                    fileName,
                    null,
                    0,
                    iX,
                    iY,
                    objPrintBitmap,
                    iRotateMode);

                // Sideways printing is driven by objPrintBitmap and the rotation mode, normal
                // printing by the command bytes.
                if (bIsSideways)
                {
                    // In case of rotation Printing.
                    PrintSidewayBitmap(stationIdx, objPrintBitmap, iRotateMode);
                }
                else
                {
                    // Normal printing, not rotating.
                    try
                    {
                        // m_objPrintStruct, read right after PrintNormalBitmap, goes to the
                        // service helper, or is added to the open transaction when bSide is true.
                        // The finally block clears the field on success and failure alike.
                        PrintNormalBitmap(stationIdx, abyCommand, iRotateMode, bSide);
                        if (!bSide)
                        {
                            m_objServiceHelper.SetPrintData(m_objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[stationIdx].IncrementPrintData(m_objPrintStruct);
                        }
                    }
                    catch (PosControlException esldsm)
                    {
                        throw esldsm;
                    }
                    finally
                    {
                        m_objPrintStruct = null;
                    }
                }

            } // lock (this)
        }

        /// <summary>
        /// Same flow as PrintBitmap for an in-memory image, minus the file-name and gradation
        /// checks. The bytes are decoded only after the state and parameter checks have passed.
        /// </summary>
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data, PrintBitmapType type, PrinterBitmapWidth width, PrinterBitmapAlignment alignment)
        {
            lock (this)
            {
                int iStation = (int)station;
                int iWidth = (int)width;
                int iAlignment = (int)alignment;

                // OpenClaim、DeviceEnabledstateconfirmation
                CheckOpenClaimEnable();

                int stationIdx = GetStationIndex(iStation);

                // station check
                if (iStation == (int)PrinterStation.Journal)
                {
                    // inapplicable to Journal
                    throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
                }

                // Capability check.
                if (!GetCapBitmap(stationIdx))
                {
                    // This device is not supported.
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }
                if (m_aobjPageMode[stationIdx] != null && m_aobjPageMode[stationIdx].IsPageMode())
                {
                    if (!CheckPageModePrintBitmap(stationIdx))
                    {
                        // This device is not supported.
                        throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                    }
                }

                // ParameterOverall confirmation
                int iX = iWidth;
                int iY = iAlignment;
                CheckBitmapParameter(stationIdx, iX, iY, false);


                int iMapMode = m_objProperties.GetMapMode();
                int stationDPI = m_objCapStruct.GetPrintDpiX(stationIdx);

                // If the Dynamic-format mode in case of change Height of
                if (m_aobjRotatePrint[stationIdx] != null)
                {
                    if (m_aobjRotatePrint[stationIdx].IsRotate90() && (m_aobjRotatePrint[stationIdx].IsRotateBitmap()))
                    {
                        stationDPI = m_objCapStruct.GetPrintDpiY(stationIdx);
                    }
                }

                bool bPageRet = false;
                if (m_aobjPageMode[stationIdx] != null)
                {
                    if (m_aobjPageMode[stationIdx].IsPageMode())
                    {
                        // I/F the height of the output method is changed to
                        bPageRet = true;
                        int iPageModePrintDirection = m_objProperties.GetPageModePrintDirection(stationIdx);
                        if (((int)PageModePrintDirection.PTR_PD_TOP_TO_BOTTOM == iPageModePrintDirection) ||
                            ((int)PageModePrintDirection.PTR_PD_BOTTOM_TO_TOP == iPageModePrintDirection)
                           )
                        {
                            stationDPI = m_objCapStruct.GetPrintDpiY(stationIdx);
                        }
                    }
                }

                if (PrinterCommonProperties.PTR_MM_DOTS != iMapMode)
                {
                    if (iX > 0)
                    {
                        // Without Config Horizontal of the height of the method to use
                        iX = UnitConversion.ConvertMapToDot(iWidth, iMapMode, stationDPI);
                    }
                    if (iY > 0)
                    {
                        // Printed when the horizontal of the method to use
                        iY = UnitConversion.ConvertMapToDot(iAlignment, iMapMode, stationDPI);
                    }
                }

                // Decoding happens here. Null data makes the MemoryStream constructor throw
                // ArgumentNullException, data that is not an image makes Image.FromStream throw
                // ArgumentException, and an image that is not a Bitmap fails the cast. None of
                // these are PosControlException.
                MemoryStream objMemoryStream = new MemoryStream(data);
                Bitmap objDrawBitmap = (Bitmap)Image.FromStream(objMemoryStream);
                // As in PrintBitmap, the width is converted again with the X DPI, overriding the
                // direction-dependent result above.
                if (PrinterCommonProperties.PTR_MM_DOTS != iMapMode)
                {
                    if (iX > 0)
                    {
                        // Horizontal of the space filled、Config Horizontal of the height of the effect
                        iX = UnitConversion.ConvertMapToDot(iWidth, iMapMode, m_objCapStruct.GetPrintDpiX(stationIdx));
                    }
                }

                if (bPageRet)
                {
                    // The decoded Bitmap and its type go to page-mode printing. In normal
                    // printing, the Bitmap and type are passed to GetPrintBitmapCommand in place
                    // of a file name.
                    ExecutePageModePrintMemoryBitmap(stationIdx, objDrawBitmap, type, iX, iY);
                    return;
                }

                int iRotateMode = (int)PrintRotation.Normal;
                bool bIsSideways = false;
                bool bSide = false;
                // During the rotation of the I/F
                if (m_aobjRotatePrint[stationIdx] != null)
                {
                    if (m_aobjRotatePrint[stationIdx].IsRotateBitmap())
                    {
                        iRotateMode = m_aobjRotatePrint[stationIdx].GetMode();
                        if (m_aobjRotatePrint[stationIdx].IsRotate90())
                        {
                            bIsSideways = true;
                        }
                    }
                }
                iRotateMode = CheckRotatePrint(stationIdx, iRotateMode, false, true, false);
                // Same rule as in PrintBitmap, written as one condition.
                if (!bIsSideways  && null != m_aobjTransactionPrint[stationIdx])
                {
                    bSide = true;
                }

                //Space the width and height of the 
                L90LinerFreeImageControlFactory objImageControlFactory = new L90LinerFreeImageControlFactory();
                objImageControlFactory.SetAutoScaling(m_bResizeAutoScaling);
                BasePrintBitmap objPrintBitmap =
                    objImageControlFactory.CreatePrintBitmap(m_objXMLDeviceInfo);
                byte[] abyCommand = GetPrintBitmapCommand(stationIdx,
                    ImageDataType.BitmapObject,
                    null,
                    objDrawBitmap,
                    type,
                    iX,
                    iY,
                    objPrintBitmap,
                    iRotateMode);

                if (bIsSideways)
                {
                    // In case of sideways printing.
                    PrintSidewayBitmap(stationIdx, objPrintBitmap, iRotateMode);
                }
                else
                {
                    // Normal printing, not rotating.
                    try
                    {
                        PrintNormalBitmap(stationIdx, abyCommand, iRotateMode, bSide);
                        if (!bSide)
                        {
                            m_objServiceHelper.SetPrintData(m_objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[stationIdx].IncrementPrintData(m_objPrintStruct);
                        }
                    }
                    catch (PosControlException esldsm)
                    {
                        throw esldsm;
                    }
                    finally
                    {
                        m_objPrintStruct = null;
                    }
                }
            } // lock (this)
        }

        /// <summary>
        /// Without auto-scaling, the base creator is returned. With it, the creator comes from the
        /// aliased bar code factory; an exception from the factory is swallowed and, like a null
        /// result, ends as a PosControlException with code -1.
        /// </summary>
        protected override BaseBarCodeCommandCreator CreateBarCodeCommandCreator(int iStationIndex)
        {
            if (!m_bResizeAutoScaling)
            {
                return base.CreateBarCodeCommandCreator(iStationIndex);
            }

            BaseBarCodeCommandCreator objBarCodeCommandCreator = null;

            try
            {
                objBarCodeCommandCreator = L90LinerFree_BarCodeControlFactory.Create(
                                 iStationIndex, m_objXMLDeviceInfo);
            }
            catch (Exception)
            {
                // None
            }

            if (objBarCodeCommandCreator == null)
            {
                throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
            }

            return objBarCodeCommandCreator;

        }
        /// <summary>
        /// Clips the page mode print area to the page mode area and writes the rectangle back only
        /// when something changed.
        /// </summary>
        protected virtual void UpdatePageModePrintArea(int iStationIndex)
        {
            int iModeAreaWidth = m_objProperties.GetPageModeArea(iStationIndex).Width;
            int iModeAreaHeight = m_objProperties.GetPageModeArea(iStationIndex).Height;
            Size objSizeModeArea = new Size(iModeAreaWidth, iModeAreaHeight);

            int iModePrintAreaX = m_objProperties.GetPageModePrintArea(iStationIndex).X;
            int iModePrintAreaY = m_objProperties.GetPageModePrintArea(iStationIndex).Y;
            int iModePrintAreaWidth = m_objProperties.GetPageModePrintArea(iStationIndex).Width;
            int iModePrintAreaHeight = m_objProperties.GetPageModePrintArea(iStationIndex).Height;
            Rectangle objRectangle = new Rectangle(iModePrintAreaX, iModePrintAreaY, iModePrintAreaWidth, iModePrintAreaHeight);

            // The fixed values start as copies of the current rectangle, so a side that needs no
            // clipping keeps its value.
            int iModePrintAreaXFixed = m_objProperties.GetPageModePrintArea(iStationIndex).X;
            int iModePrintAreaYFixed = m_objProperties.GetPageModePrintArea(iStationIndex).Y;
            int iModePrintAreaWidthFixed = m_objProperties.GetPageModePrintArea(iStationIndex).Width;
            int iModePrintAreaHeightFixed = m_objProperties.GetPageModePrintArea(iStationIndex).Height;

            bool bFixed = false;

            // Width,Height to None op(change of size x->X, y->Y) -> Overflow
            if (iModePrintAreaX + iModePrintAreaWidth > iModeAreaWidth)
            {
                // Example: an area width of 280 with print X 100 and width 300 gives 400 > 280, so
                // the width becomes 280 - 100 = 180. When X plus width exactly equals the area
                // width, nothing is clipped.
                iModePrintAreaXFixed = iModePrintAreaX;
                iModePrintAreaWidthFixed = iModeAreaWidth - iModePrintAreaX;
                bFixed = true;
            }
            if (iModePrintAreaY + iModePrintAreaHeight > iModeAreaHeight)
            {
                // Height is clipped the same way, independently of the width.
                iModePrintAreaYFixed = iModePrintAreaY;
                iModePrintAreaHeightFixed = iModeAreaHeight - iModePrintAreaY;
                bFixed = true;
            }
            // StartPoints of the X or Y has exceeded the
            if (iModePrintAreaX >= iModeAreaWidth || iModePrintAreaY >= iModeAreaHeight)
            {
                // A start point on or past the edge, such as X 280 in a 280-wide area, resets the
                // whole rectangle to zero and overrides any clipping above.
                iModePrintAreaXFixed = 0;
                iModePrintAreaYFixed = 0;
                iModePrintAreaWidthFixed = 0;
                iModePrintAreaHeightFixed = 0;
                bFixed = true;
            }
            // Area, starting points, Width, Height, but if you need to change
            if (bFixed)
            {
                // Nothing is written when no clipping occurred, so a print area already inside the
                // page mode area stays as it is.
                m_objProperties.SetPageModePrintArea(new Rectangle(iModePrintAreaXFixed, iModePrintAreaYFixed, iModePrintAreaWidthFixed, iModePrintAreaHeightFixed),
                    iStationIndex);
            }
        }
    }
}
