/*
 * Implements the base printer service's setup and output hooks for a service that fills in only
 * the receipt station (index 0); the journal and slip setup methods are empty. Receipt setup reads
 * configured fields, some loaded from XML, and writes them into the shared common properties and
 * the receipt's station setting. NotifyInitComplete reacts to a finished printer initialization by
 * refreshing statistics and Unicode settings. The output path is built in this order: an output
 * object from a factory, then an async data queue, then a worker thread that is started and then
 * suspended. Teardown reverses it. Transaction print gathers bytes between a TP_TRANSACTION call
 * and a TP_NORMAL call, then sends them in one piece.
 */
using System;
using System.Text;

using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using PrinterStation = jp.co.mivolix.upos.generic.pntr.PrinterStationIndex;

namespace jp.co.mivolix.upos.generic.pntr {

	//-------------------------------------------------------------------
	// serviceObject
	// <remarks> Version 1.0.0 </remarks>
	//-------------------------------------------------------------------
	public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService {
		/// <summary>
		/// Casts -1 to ErrorCode and is used as the error code wherever a failure has no specific
		/// UPOS code to report.
		/// </summary>
		private const Microsoft.PointOfService.ErrorCode UNDEFINED_ERROR_CODE = (Microsoft.PointOfService.ErrorCode)(-1);

		#region Implementation of abstract method in base class

		/// <summary>
		/// Fills the receipt station's capabilities, geometry, page-mode defaults, font metrics and
		/// line settings. The 80 mm values are written first, and then the configured paper size
		/// and column emulation override them. After SetPrinterSetting, a configured
		/// characters-per-line value and a configured line spacing are applied on top.
		/// </summary>
		protected override void InitializeReceiptProperties() {
			// Index 0 is the receipt station, and every Set call here writes to that slot only.
			int i = 0;
			PrinterCommonProperties common = m_objProperties;
			common.SetCapStn2Color(m_bPropCapStn2Color, i);
			common.SetCapStnBarCode(m_bPropCapStnBarCode, i);
			common.SetCapStnBitmap(m_bPropCapStnBitmap, i);
			common.SetCapStnBold(m_bPropCapStnBold, i);
			common.SetCapStnCartridgeSensor(m_iPropCapStnCartridgeSensor, i);
			common.SetCapStnColor(m_iPropCapStnColor, i);
			common.SetCapStnDhigh(m_bPropCapStnDhigh, i);
			common.SetCapStnDwide(m_bPropCapStnDwide, i);
			common.SetCapStnDwideDhigh(m_bPropCapStnDwideDhigh, i);
			common.SetCapStnEmptySensor(m_bPropCapStnEmptySensor, i);
			common.SetCapStnItalic(m_bPropCapStnItalic, i);
			common.SetCapStnLeft90(m_bPropCapStnLeft90, i);
			common.SetCapRecMarkFeed(m_iPropCapRecMarkFeed);
			common.SetCapStnNearEndSensor(m_bPropCapStnNearEndSensor, i);
			common.SetCapRecPapercut(m_bPropCapRecPapercut);
			common.SetCapStnPresent(m_bPropCapStnPresent, i);
			common.SetCapStnRight90(m_bPropCapStnRight90, i);
			common.SetCapStnRotate180(m_bPropCapStnRotate180, i);
			common.SetCapRecStamp(m_bPropCapRecStamp);
			common.SetCapStnUnderline(m_bPropCapStnUnderline, i);
			common.SetCapStnPageMode(m_bPropCapStnPageMode, i);
			// All four rotations are listed for bar codes here, and the bitmap list below repeats
			// them.
			common.SetStnBarCodeRotationList(new int[] { RotationKind.PR_ROTATE_NORMAL,RotationKind.PR_ROTATE_RIGHT90,
				RotationKind.PR_ROTATE_LEFT90,RotationKind.PR_ROTATE_ROTATE180 }, i);
			common.SetStnBitmapRotationList(new int[] { RotationKind.PR_ROTATE_NORMAL,RotationKind.PR_ROTATE_RIGHT90,
				RotationKind.PR_ROTATE_LEFT90,RotationKind.PR_ROTATE_ROTATE180 }, i);
			common.SetStnCartridgeState(CartridgeState.PTR_CS_UNKNOWN, i);
			common.SetStnCurrentCartridge(Cartridge.PTR_SCART_PRINT, i);
			common.SetStnEmpty(false, i);
			common.SetStnLetterQuality(false, i);
			if (!m_bColumnEmulation) {
				common.SetStnLineChars(m_iPropRecLineCharsB80mm, i);
				// Turns the comma-separated setting into ints, for example "42,56" becomes [42,
				// 56]. An empty or non-numeric entry makes int.Parse throw FormatException, and
				// that exception is not caught here.
				common.SetStnLineCharsList(
					Array.ConvertAll(m_strPropRecLineCharsList80mm.Split(','), new Converter<string, int>(int.Parse)), i);
				common.SetStnLineWidth(m_iPropPaparWidth80mm, i);
			} else {
				common.SetStnLineChars(m_iPropRecLineCharsB80mm_ColumnEmulate, i);
				common.SetStnLineCharsList(
					Array.ConvertAll(m_strPropRecLineCharsList80mm_ColumnEmulate.Split(','), new Converter<string, int>(int.Parse)), i);
				common.SetStnLineWidth(m_iPropPaparWidth80mm_ColumnEmulate, i);
			}
			common.SetStnLineHeight(m_iPropCharacterHeightANKFontB, i);
			common.SetStnLineSpacing(30, i);
			common.SetStnSidewaysMaxChars(m_iPropRecSidewaysMaxChars80mm, i);
			common.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, i);
			// Page-mode defaults start with an empty print area at position (0, 0). Only the
			// page-mode area size gets a real value, later, once the paper width is known.
			common.SetPageModeDescriptor(15, i);
			common.SetPageModePrintDirection((int)Microsoft.PointOfService.PageModePrintDirection.LeftToRight, i);
			common.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), i);
			common.SetPageModeHorizontalPosition(0, i);
			common.SetPageModeVerticalPosition(0, i);
			common.SetRecLinesToPaperCut(m_iPropRecLineToPaperCut80mm);
			int iPaperWidth = m_iPropPaparWidth80mm;
			int iVertical = m_iPropPageModeMaxHeight;
			int iLineChars = m_iPropRecLineCharsB80mm;
			// Only 58 selects the 58 mm values; 80 and any other size fall to the 80 mm values.
			// Inside each branch, column emulation picks between the plain and emulated sets.
			// iLineChars and iPaperWidth are kept for the page-mode area and for the later
			// SetLineChars call.
			switch (m_iXmlRecPaperSize) {
			case 58:
				if (!m_bColumnEmulation) {
					iLineChars = m_iPropRecLineCharsB58mm;
					common.SetStnLineChars(m_iPropRecLineCharsB58mm, i);
					common.SetStnLineCharsList(
						Array.ConvertAll(m_strPropRecLineCharsList58mm.Split(','), new Converter<string, int>(int.Parse)), i);
					common.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm, i);
					iPaperWidth = m_iPropPaparWidth58mm;
				} else {
					iLineChars = m_iPropRecLineCharsB58mm_ColumnEmulate;
					common.SetStnLineChars(m_iPropRecLineCharsB58mm_ColumnEmulate, i);
					common.SetStnLineCharsList(
						Array.ConvertAll(m_strPropRecLineCharsList58mm_ColumnEmulate.Split(','), new Converter<string, int>(int.Parse)), i);
					common.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mm_ColumnEmulate, i);
					iPaperWidth = m_iPropPaparWidth58mm_ColumnEmulate;
				}
				break;
			case 80:
			default:
				if (!m_bColumnEmulation) {
					iLineChars = m_iPropRecLineCharsB80mm;
					common.SetStnLineChars(m_iPropRecLineCharsB80mm, i);
					common.SetStnLineCharsList(
						Array.ConvertAll(m_strPropRecLineCharsList80mm.Split(','), new Converter<string, int>(int.Parse)), i);
					common.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, i);
					iPaperWidth = m_iPropPaparWidth80mm;
				} else {
					iLineChars = m_iPropRecLineCharsB80mm_ColumnEmulate;
					common.SetStnLineChars(m_iPropRecLineCharsB80mm_ColumnEmulate, i);
					common.SetStnLineCharsList(
						Array.ConvertAll(m_strPropRecLineCharsList80mm_ColumnEmulate.Split(','), new Converter<string, int>(int.Parse)), i);
					common.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm_ColumnEmulate, i);
					iPaperWidth = m_iPropPaparWidth80mm_ColumnEmulate;
				}
				break;
			}
			// This sets the sideways maximum characters to the 80 mm character count, whatever
			// the paper size or emulation mode.
			common.SetStnSidewaysMaxChars(m_iPropRecSidewaysMaxChars80mm, i);
			iVertical = m_iPropPageModeMaxHeight;
			// The page-mode area is the chosen paper width by the configured maximum page-mode
			// height. For example, with 58 mm paper and no emulation, the width is
			// m_iPropPaparWidth58mm.
			common.SetPageModeArea(new System.Drawing.Size(iPaperWidth, iVertical), i);
			common.SetRecLinesToPaperCut(m_iPropRecLineToPaperCut80mm);
			// Font A and left alignment are the starting station defaults. The font may be
			// replaced below once a configured characters-per-line value is compared with the
			// per-font counts.
			m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_A);
			m_aobjStationSetting[i].SetAlignment(Alignment.LEFT);
			if (!m_bColumnEmulation) {
				m_aobjStationSetting[i].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
				m_aobjStationSetting[i].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
				m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
				m_aobjStationSetting[i].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
				m_aobjStationSetting[i].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
				m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
			} else {
				m_aobjStationSetting[i].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB_ColumnEmulate);
				m_aobjStationSetting[i].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB_ColumnEmulate);
				m_aobjStationSetting[i].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB_ColumnEmulate);
				// With column emulation, the single-byte metrics depend on the paper size. Only
				// exactly 80 uses the 80 mm emulated metrics; every other size uses the 58 mm
				// emulated ones.
				if (m_iXmlRecPaperSize == 80) {
					m_aobjStationSetting[i].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
					m_aobjStationSetting[i].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
					m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate);
				} else {
					m_aobjStationSetting[i].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
					m_aobjStationSetting[i].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
					m_aobjStationSetting[i].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm);
				}
			}
			m_aobjStationSetting[i].SetLeftMargin(0);
			m_aobjStationSetting[i].SetLetterQuality(LetterQualityMode.LQ_OFF);
			m_aobjStationSetting[i].SetLineHeight(24);
			m_aobjStationSetting[i].SetLineSpacing(30);
			m_aobjStationSetting[i].SetRotationMode(RotationKind.PR_ROTATE_NORMAL);

			// Runs after all station-setting defaults above, so the printer setting for station 0
			// is built from these values.
			SetPrinterSetting(i);
			// A non-empty configured characters-per-line value replaces iLineChars and must parse
			// as an int. The font is then chosen by which per-font count it equals: the A count
			// gives font A, the C count gives font C, and anything else gives font B.
			if (!m_strXmlRecCharactersPerLine.Equals("")) {
				iLineChars = int.Parse(m_strXmlRecCharactersPerLine);
				common.SetStnLineChars(iLineChars, i);
				if (!m_bColumnEmulation) {
					// In this switch, 58 and any unknown size share one branch and compare against
					// the 58 mm counts. Only exactly 80 uses the 80 mm counts. With column
					// emulation on, no font is re-chosen here.
					switch (m_iXmlRecPaperSize) {
					case 58:
					default:
						if (iLineChars == m_iPropRecLineCharsA58mm) {
							m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_A);
						} else if (iLineChars == m_iPropRecLineCharsC58mm) {
							m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_C);
						} else {
							m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_B);
						}
						break;

					case 80:
						if (iLineChars == m_iPropRecLineCharsA80mm) {
							m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_A);
						} else if (iLineChars == m_iPropRecLineCharsC80mm) {
							m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_C);
						} else {
							m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_B);
						}
						break;
					}
				}
			} else {
				// Reached when characters-per-line is not configured. iLineChars still holds the
				// paper-size value from the first switch, and it is compared with the
				// column-emulation counts whether or not emulation is on.
				switch (m_iXmlRecPaperSize) {
				case 58:
				default:
					if (iLineChars == m_iPropRecLineCharsA58mm_ColumnEmulate) {
						m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_A);
					} else if (iLineChars == m_iPropRecLineCharsC58mm_ColumnEmulate) {
						m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_C);
					} else {
						m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_B);
					}
					break;

				case 80:
					if (iLineChars == m_iPropRecLineCharsA80mm_ColumnEmulate) {
						m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_A);
					} else if (iLineChars == m_iPropRecLineCharsC80mm_ColumnEmulate) {
						m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_C);
					} else {
						m_aobjStationSetting[i].SetFontIndex(FontIndex.FONT_B);
					}
					break;
				}
			}

			// A value of -1 means no line spacing is configured. Otherwise the value is stored in
			// the common properties before the printer is told, so the property keeps it even if
			// SetLineSpacing fails.
			if (m_iXmlRecLineSpacing != -1) {
				int iPrinterLSp = m_iXmlRecLineSpacing;
				common.SetStnLineSpacing(iPrinterLSp, i);
				try {
					SetLineSpacing(i, iPrinterLSp, false);
				} catch (Exception) {
					// do no thing
					// it has a bad influence on initializing, too
				}
			}

			try {
				// Runs last, so the printer receives the final line count, whether that came from
				// the configuration or from the paper-size default.
				SetLineChars(i, iLineChars);
			} catch (Exception) {
				// do nothing
				// Because an exception has an influence on initializing
			}
		}

		/// <summary>
		/// Called when the printer finishes initializing. It finishes any enable that was pending,
		/// marks the service initialized, updates statistics if the reset count changed since
		/// claim, and sets the Unicode character options for the reported model. It ends by reading
		/// the offline-command capability and then calling EndInitialize with the event's reset
		/// count.
		/// </summary>
		public override void NotifyInitComplete(PrinterInitializeEvent event_) {
			// In compatible mode, neither the pending enable nor the initialized flag is handled
			// here.
			if (!m_bCompatibleMode) {
				if (m_bDuringDeviceEnabled) {
					EnableDevice();
					m_bDuringDeviceEnabled = false;
				}
				m_bInitialized = true;
			}

			// Statistics uses a serial number in the printer status to check a change of the printer.
			// In cases of power off and power on repeatedly.
			// and the printer returns the same serial number as a previous one.
			if (m_bXmlSupportStats && event_.GetResetCount() != m_iClaimResetCounter) {
				m_objServiceHelper.NotifyInitialization(false, event_.GetResetCount());
				m_objServiceHelper.SaveStatisticsData(false);
				// The statistics instance is rebuilt only when both serial numbers are present,
				// non-empty and different. If either is missing, the existing statistics instance
				// is kept.
				if ((m_objPrinterInit.GetSerialNo() != null) && (m_objPrinterInit.GetSerialNo().Length != 0) &&
					(m_objServiceHelper.GetDeviceSerialNumber() != null) && (m_objServiceHelper.GetDeviceSerialNumber().Length != 0) &&
					!m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo())) {
					// if the printer has been changed.
					m_objServiceHelper.DeleteStatisticsInstance();
					m_objServiceHelper.CreateDataStruct(
						m_strXmlStatisticsClass, m_strXmlStatisticsClassAssem,
						m_objPrinterInit.GetSerialNo(),
						m_objPrinterInit.GetFirmVersion(),
						m_objPortInitStruct.GetPortType(),
						m_strPhysicalDeviceName);
					m_objServiceHelper.CreateStatisticsInstance(m_objPort);
				}
			}
			// Only a reset count above m_iResetCounter reloads the device properties. Both
			// branches then apply the same model-based Unicode settings, so the two branches
			// differ only in the UpdateProperties call.
			if (event_.GetResetCount() > m_iResetCounter) {
				if (m_objDeviceSetting != null) {
					m_objDeviceSetting.UpdateProperties(null);
					if (m_objPrinterSetting != null) {
						// The Unicode international character set and kanji mode depend on the
						// model reported by the printer. Models not listed, or not reported (no
						// value: 0), get the TM_H6000 values.
						switch (Convert.ToInt32(m_objPrinterInit.GetDeviceSetting(PrinterIoControl.IO_TYPE_INIT_NETWORK_INTERFACE_LIBRARY_MODEL))) {
						case apijpiPSD.TM_T88G_T:
							m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_T88G_INTERNATIONAL_CHARACTER.TM_T88G_CHARCODE_EUROPEAN_UNICODE);
							m_objPrinterSetting.SetKanjiModeForUnicode(SimpleDeviceSetting.TM_T88G_KANJIMODE_FOR_UNICODE.TM_TG88G_KANJIMODE_FOR_UNICODE_UNSUPPORTED);
							break;

						case apijpiPSD.TM_M30:
						case apijpiPSD.TM_M30II:
							if (m_bXMLDefalutICSMatchingUnicodeModule) {
								m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_M30_INTERNATIONAL_CHARACTER.TM_M30_CHARCODE_EUROPEAN);
							} else {
								m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_M30_INTERNATIONAL_CHARACTER.TM_M30_CHARCODE_UNICODE);
							}
							m_objPrinterSetting.SetKanjiModeForUnicode(SimpleDeviceSetting.TM_M30_KANJIMODE_FOR_UNICODE.TM_M30_KANJIMODE_FOR_UNICODE_UNSUPPORTED);
							break;

						default:
							m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_H6000_INTERNATIONAL_CHARACTER.TM_H6000_CHARCODE_EUROPEAN_UNICODE);
							m_objPrinterSetting.SetKanjiModeForUnicode(SimpleDeviceSetting.TM_H6000_KANJIMODE_FOR_UNICODE.TM_H6000_KANJIMODE_FOR_UNICODE_UNSUPPORTED);
							break;
						}
					}
				}
			} else {
				if ((m_objDeviceSetting != null) && (m_objPrinterSetting != null)) {
					// Convert.ToInt32 turns a null setting into 0, which matches no listed case
					// and so takes the default branch.
					switch (Convert.ToInt32(m_objPrinterInit.GetDeviceSetting(PrinterIoControl.IO_TYPE_INIT_NETWORK_INTERFACE_LIBRARY_MODEL))) {
					case apijpiPSD.TM_T88G_T:
						m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_T88G_INTERNATIONAL_CHARACTER.TM_T88G_CHARCODE_EUROPEAN_UNICODE);
						m_objPrinterSetting.SetKanjiModeForUnicode(SimpleDeviceSetting.TM_T88G_KANJIMODE_FOR_UNICODE.TM_TG88G_KANJIMODE_FOR_UNICODE_UNSUPPORTED);
						break;

					case apijpiPSD.TM_M30:
					case apijpiPSD.TM_M30II:
						// For the two model constants in this case, a configuration flag chooses
						// between the European and Unicode international character sets. The kanji
						// mode is set the same way in both cases.
						if (m_bXMLDefalutICSMatchingUnicodeModule) {
							m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_M30_INTERNATIONAL_CHARACTER.TM_M30_CHARCODE_EUROPEAN);
						} else {
							m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_M30_INTERNATIONAL_CHARACTER.TM_M30_CHARCODE_UNICODE);
						}
						m_objPrinterSetting.SetKanjiModeForUnicode(SimpleDeviceSetting.TM_M30_KANJIMODE_FOR_UNICODE.TM_M30_KANJIMODE_FOR_UNICODE_UNSUPPORTED);
						break;

					default:
						m_objPrinterSetting.SetInternationalCharForUnicode(SimpleDeviceSetting.TM_H6000_INTERNATIONAL_CHARACTER.TM_H6000_CHARCODE_EUROPEAN_UNICODE);
						m_objPrinterSetting.SetKanjiModeForUnicode(SimpleDeviceSetting.TM_H6000_KANJIMODE_FOR_UNICODE.TM_H6000_KANJIMODE_FOR_UNICODE_UNSUPPORTED);
						break;
					}
				}
			}
			PrinterStateCapStruct capStru = m_objPrinterInit.GetPrinterStateCapStruct();

			// The printer's offline-command capability is cached and also passed to the service
			// helper, so both of them decide the same way about sending commands while offline.
			m_bOfflineCommandExecute = capStru.GetOfflineCommandExecuteFunction();
			m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

			// EndInitialize comes after every setting above, so state confirmation resumes only
			// when properties and statistics already reflect this reset.
			m_objConfirmState.
				EndInitialize(event_.GetResetCount());

		}

		/// <summary>
		/// Runs the base creation first, then gives the UPOS entry to the state confirmer so that
		/// it can monitor printer status.
		/// </summary>
		protected override void CreateResponseInstance() {
			base.CreateResponseInstance();
			// Setting of object information for printer status monitoring
			m_objConfirmState.SetPrinterStateObjectByUposEntry(m_objEntry);
		}

		protected override void InitializeJournalProperties() {
		}

		protected override void InitializeSlipProperties() {
		}

		/// <summary>
		/// Builds the receipt command setter from the class and assembly names in the XML. A null
		/// or empty class name, a failed instantiation, or a setter that is not a
		/// Base_genericCommandCreator (the cast throws) each end in a PosControlException with
		/// NoService.
		/// </summary>
		protected override void CreateCommandInstance() {
			if (m_astrXmlCmdSetClass[PrinterStation.PTR_TP_RECEIPT] == null) {
				throw new Microsoft.PointOfService.PosControlException(
					"The information is not described in XML.", Microsoft.PointOfService.ErrorCode.NoService);
			} else if (m_astrXmlCmdSetClass[PrinterStation.PTR_TP_RECEIPT].Length == 0) {
				throw new Microsoft.PointOfService.PosControlException(
					"The information is not described in XML.", Microsoft.PointOfService.ErrorCode.NoService);
			} else {
				try {
					m_aobjCommandSetter[PrinterStation.PTR_TP_RECEIPT] = (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.BaseCommandSetter)base.CreateInstance(
						m_astrXmlCmdSetClass[PrinterStation.PTR_TP_RECEIPT],
						m_astrXmlCmdSetClassAssem[PrinterStation.PTR_TP_RECEIPT]);
				} catch (Exception) {
					throw new Microsoft.PointOfService.PosControlException(
						"Could not create an instance.", Microsoft.PointOfService.ErrorCode.NoService);
				}

				// A new capability struct is created before the entry is passed to the command
				// creator, so it exists even if that step throws.
				m_objCapStruct = new DeviceCapabilityStruct();
				try {
					((jp.co.mivolix.upos.generic.pntr.cmd.Base_genericCommandCreator)m_aobjCommandSetter[PrinterStation.PTR_TP_RECEIPT]).SetCommandCreatorObjectByUposEntry(m_objEntry);
				} catch (Exception) {

					throw new Microsoft.PointOfService.PosControlException(
						"Could not create an instance.", Microsoft.PointOfService.ErrorCode.NoService);
				}
			}
		}

		protected override void UpdateUsingCommand() {
		}

		/// <summary>
		/// Adjusts the base image command for command type 1 only. When letter quality is off for
		/// the station and high-quality image printing is not configured, the scales become height
		/// 3 and width 2. All other commands are returned as the base produced them.
		/// </summary>
		protected override ImageCommandStruct GetImageCommandStruct(
			int iStationIndex, int iRotateMode, int iKeyCode) {

			ImageCommandStruct imageCommand = base.GetImageCommandStruct(iStationIndex, iRotateMode, iKeyCode);
			if (imageCommand != null) {
				if (imageCommand.GetCommandType() == 1
					&& !GetLetterQuality(iStationIndex)
					&& m_bXMLHighQualityImagePrint == false) {
					imageCommand.SetHeightScale(3);
					imageCommand.SetWidthScale(2);
				}
			}
			return imageCommand;
		}

		/// <summary>
		/// Uses special encoding only when UTF-8 support is on and CharacterSet is 936. Even then,
		/// Nibble and Decimal conversion go to the base. Other text is encoded with the code page
		/// taken from the printer setting's character set.
		/// </summary>
		protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion) {
			if (!m_bPropSupportUTF8) {
				return base.ConvertStringToBytes(strData, iBinaryConversion);
			}
			if (CharacterSet != 936) {
				return base.ConvertStringToBytes(strData, iBinaryConversion);
			}
			byte[] abData = null;
			if (iBinaryConversion == (int)Microsoft.PointOfService.BinaryConversion.Nibble
				|| iBinaryConversion == (int)Microsoft.PointOfService.BinaryConversion.Decimal) {
				abData = base.ConvertStringToBytes(strData, iBinaryConversion);
			} else {
				// Only GetBytes is guarded and falls back to Encoding.Default. An exception from
				// GetEncoding itself is passed to the caller.
				Encoding objEncoding = Encoding.GetEncoding(
					ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet())));
				try {
					abData = objEncoding.GetBytes(strData);
				} catch (Exception) {
					abData = Encoding.Default.GetBytes(strData);
				}
			}
			return abData;
		}

		/// <summary>
		/// Does nothing while an async thread exists, so repeated calls keep the first output path.
		/// The output object is opened before the queue and thread are built, because the thread
		/// receives both of them through SetInstance.
		/// </summary>
		protected override void CreateOutputInstance() {
			if (m_objAsyncThread == null) {
				m_objOutputToPrinter = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.OutputToPrinterFactory.CreateInstance(
					m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);
				if (m_objOutputToPrinter == null) {
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.", UNDEFINED_ERROR_CODE);
				}
				// Buffer clearing is supported only when the RESTORE_DEFAULT_DISABLED_BUFFER_CLEAR
				// bit is set in the printer's other-function flags.
				m_objOutputToPrinter.SetSupportedBufferClear(
					(m_objPrinterInit.GetOtherFunction() & OtherFunction.RESTORE_DEFAULT_DISABLED_BUFFER_CLEAR) == OtherFunction.RESTORE_DEFAULT_DISABLED_BUFFER_CLEAR);
				m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);
				m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);
				m_objDataQueue = new AsyncDataQueue();
				if (m_objDataQueue == null) {
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.", UNDEFINED_ERROR_CODE);
				}

				//If there is no description of AsyncProcessingSize, thread safety or ... will not function in subsequent AsyncDataQueue.
				m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);
				m_objAsyncThread = (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.AsyncThread)CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
				if (m_objAsyncThread == null) {
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.", UNDEFINED_ERROR_CODE);
				}

				m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);
				// The thread is started and then suspended at once, so it exists but handles no
				// data until it is resumed.
				m_objAsyncThread.Start();
				m_objAsyncThread.SuspendThread();
			}
		}

		/// <summary>
		/// Tears down in a fixed order. It first clears the queue so no further data is picked up,
		/// then waits for the device to go idle, then stops the thread, and only then deletes the
		/// output object and its factory entry. Pending write data is cleared last.
		/// </summary>
		protected override void DeleteOutputInstance() {
			if (m_objDataQueue != null) {
				m_objDataQueue.RemoveAll(true);
				m_objDataQueue = null;
			}
			if (m_objAsyncThread != null) {
				long start = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
				object objWait = new object();

				// wait until the device becomes idle or the timeout elapses
				lock (objWait) {
					// Polls every 25 ms until the state is Idle or twice the transmit timeout has
					// passed. For example, a timeout of 5000 ms gives a wait of at most about
					// 10000 ms before the thread is stopped anyway.
					while (((start + (m_lXmlTransmitTimeout * 2)) >= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
						&& CommonProperties.State != Microsoft.PointOfService.ControlState.Idle) {
						try {
							// Monitor.Wait needs the lock that is held here. Nothing pulses
							// objWait, so each call works as a 25 ms sleep that does not
							// busy-wait.
							System.Threading.Monitor.Wait(objWait, new System.TimeSpan(25 * TimeSpan.TicksPerMillisecond));
						} catch (System.Threading.ThreadInterruptedException) {
						}
					}
				}
				m_objAsyncThread.StopThread();
				m_objAsyncThread = null;
			}
			if (m_objOutputToPrinter != null) {
				m_objOutputToPrinter.DeleteService();
				jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.OutputToPrinterFactory.DeleteInstance(m_objPort);
			}
			ClearWritingData(true);
		}

		/// <summary>
		/// Starts or ends buffered transaction printing for one station. TP_TRANSACTION creates a
		/// fresh buffer, and TP_NORMAL sends what was gathered and discards the buffer. Any other
		/// control value does nothing.
		/// </summary>
		protected override void ExecuteTransactionPrint(
			int iStationIndex, int iControl, bool bAsyncMode) {
			switch (iControl) {
			// A transaction cannot start while 90-degree rotation is active; that case is rejected
			// with Illegal and extended code 1005.
			case TransactionPrintConst.TP_TRANSACTION:
				if ((m_aobjRotatePrint[iStationIndex] != null)
				 && (m_aobjRotatePrint[iStationIndex].IsRotate90())) {
					throw new Microsoft.PointOfService.PosControlException("Under rotation printing.",
						Microsoft.PointOfService.ErrorCode.Illegal,
						1005);
				}

				// Create a data storage buffer
				m_aobjTransactionPrint[iStationIndex] = null;
				// The slot is cleared before creation, so if creation fails the slot stays null
				// and a later TP_NORMAL skips sending. Both settings start from the current
				// printer setting. A PrinterCommandException keeps its error codes; every other
				// exception is reported with UNDEFINED_ERROR_CODE.
				try {
					m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)
						CreateInstance(
							m_astrXmlTransClass[iStationIndex],
							m_astrXmlTransClassAssem[iStationIndex]);
					m_aobjTransactionPrint[iStationIndex].SetMode(TransactionPrintConst.TP_TRANSACTION);
					m_aobjTransactionPrint[iStationIndex].SetStartSetting(
						m_objPrinterSetting.GetPrinterSetting(iStationIndex));
					m_aobjTransactionPrint[iStationIndex].SetPrintSetting(
						m_objPrinterSetting.GetPrinterSetting(iStationIndex));
				} catch (PrinterCommandException e) {
					throw new Microsoft.PointOfService.PosControlException(
						e.Message,
						(Microsoft.PointOfService.ErrorCode)e.GetErrorCode(),
						e.GetErrorCodeExtended(), e);
				} catch (IllegalParameterException e) {
					throw new Microsoft.PointOfService.PosControlException(
						e.Message,
						UNDEFINED_ERROR_CODE, e);
				} catch (Exception e) {
					throw new Microsoft.PointOfService.PosControlException(
						e.Message,
						UNDEFINED_ERROR_CODE, e);
				}
				break;

			case TransactionPrintConst.TP_NORMAL:
				if (m_aobjTransactionPrint[iStationIndex] != null) {

					//! pay attention
					// Hardware rotation position will be reset to the superclass since it is not associated with the class handling data
					if ((m_aobjRotatePrint[iStationIndex] != null)
						&& (m_aobjRotatePrint[iStationIndex].IsRotate90())) {
						int iRotate = m_aobjRotatePrint[iStationIndex].GetMode();
						ExecuteRotatePrint(iStationIndex, RotationKind.PR_ROTATE_NORMAL, bAsyncMode);
						ExecuteRotatePrint(iStationIndex, iRotate, bAsyncMode);
					}

					//Send data to thread
					if (m_bAppendLF == true) {
						m_aobjTransactionPrint[iStationIndex].AppendData(new byte[] { 0x0a });
						m_bAppendLF = false;
					}
					byte[] pabData = m_aobjTransactionPrint[iStationIndex].GetData();
					// An empty or null buffer sends nothing, but it is still flushed and discarded
					// below.
					if (pabData != null && pabData.Length > 0) {
						BasePrinterSetting objStartSetting = m_aobjTransactionPrint[iStationIndex].GetStartSetting();
						BasePrinterSetting objPrintSetting = m_aobjTransactionPrint[iStationIndex].GetPrintSetting();
						OutputDataStruct PrintData = new OutputDataStruct();
						PrintData.SetDataInformation(pabData, objStartSetting, objPrintSetting, true);
						try {
							m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].
								GetStatisticsPrintStruct();
							// Statistics are recorded only after SendOutputData returns. The
							// finally block clears m_objPrintStruct whether or not the send threw.
							// If the send throws, the statements after this block do not run, and
							// the buffer stays in the slot.
							SendOutputData(PrintData, bAsyncMode, true, false);
							m_objServiceHelper.SetPrintData(m_objPrintStruct);
						} catch (Microsoft.PointOfService.PosControlException e) {
							throw e;
						} finally {
							m_objPrintStruct = null;
						}
					}
					m_aobjTransactionPrint[iStationIndex].FlushData();
					m_aobjTransactionPrint[iStationIndex] = null;
				}
				break;
			}
		}
		#endregion

		#region ImageControl
		/// <summary>
		/// Making ImageControl object
		/// </summary>
		protected override void CreateImageCommandStruct() {
			// Builds the receipt's image command table in a fixed order. An NV image entry comes
			// first, only when NV control exists, then a sideways NV image entry, then a download
			// bit-image entry. The array is sized 3 or 2 to match, so count_ fills it exactly.
			ImageCommandInfo[] objCommands = new ImageCommandInfo[3];
			int count_ = 0;
			if (m_objNVControl == null) {
				objCommands = new ImageCommandInfo[2];
			}
			ImageCommandInfo objCommand = new ImageCommandInfo();
			ImageCommandStruct objImageCommand = new ImageCommandStruct();
			if (m_objNVControl != null) {
				objImageCommand.SetCommandType(DefaultImageCommand.PR_NV_IMAGE);
				objImageCommand.SetHeightScale(1);
				objImageCommand.SetWidthScale(1);
				objCommand.SetNormal(true);
				objCommand.SetSideway(true);
				objCommand.SetPrintBitmap(false);
				objCommand.SetSetBitmap(true);
				objCommand.SetImageCommandStruct(objImageCommand);
				objCommands[count_++] = objCommand;
			}
			objCommand = new ImageCommandInfo();
			objImageCommand = new ImageCommandStruct();
			objImageCommand.SetCommandType(CustomImageCommand.SIDEWAY_NV_IMAGE);
			objImageCommand.SetHeightScale(DefaultImageCommand.NV_MIN_HEIGHT_SCALE);
			objImageCommand.SetWidthScale(DefaultImageCommand.NV_MIN_WIDTH_SCALE);
			objImageCommand.SetFunctionType(ImageCommandStruct.IMAGE_PRINT_REGISTERED);
			objCommand.SetNormal(true);
			objCommand.SetSideway(true);
			objCommand.SetPrintBitmap(false);
			objCommand.SetSetBitmap(true);
			objCommand.SetImageCommandStruct(objImageCommand);
			objCommands[count_++] = objCommand;
			objCommand = new ImageCommandInfo();
			objImageCommand = new ImageCommandStruct();
			objImageCommand.SetCommandType(DefaultImageCommand.PR_DL_BIT_IMAGE);
			objImageCommand.SetHeightScale(DefaultImageCommand.NV_MIN_HEIGHT_SCALE);
			objImageCommand.SetWidthScale(DefaultImageCommand.NV_MIN_WIDTH_SCALE);
			// The download bit-image command is limited to a height of 128, and the table's
			// download memory size is set to 1536 below.
			objImageCommand.SetMaxCommandHeight(128);
			objCommand.SetNormal(true);
			objCommand.SetSideway(true);
			objCommand.SetPrintBitmap(true);
			objCommand.SetSetBitmap(true);
			objCommand.SetImageCommandStruct(objImageCommand);
			objCommands[count_++] = objCommand;
			//Without "framework information"(For single station printer)
			m_objImageCommandControl.SetIndependedStation(false);
			m_objImageCommandControl.SetStationIndex(PrinterStation.PTR_TP_RECEIPT);
			m_objImageCommandControl.SetImageCommandInfo(objCommands);
			m_objImageCommandControl.SetDownloadMemorySize(1536);
		} //Function end ImageCommandStruct

		/// <summary>
		/// Checking the graphics download size.
		/// </summary>
		/// <param name="iWidth">Width(dots)</param>
		/// <param name="iHeight">Height(dots)</param>
		/// <param name="iColor">Color</param>
		/// <param name="iDownloadFreeSize">The empty download memory size</param>
		/// <returns>Success (true)/Fail (false)</returns>
		protected override bool CheckGraphDownloadSize(
			int iWidth, int iHeight, int iColor, int iDownloadFreeSize) {

			// Header size, plus one byte for each additional color
			int iHeader = 24;
			if (iColor != 1) {
				iHeader += iColor - 1;
			}
			// Each row takes (width + 7) / 8 bytes, which rounds up to whole bytes. For example,
			// width 100, height 50 and 2 colors give 13 × 50 × 2 = 1300, plus a header of 25, so
			// 1325. The check fails only when this is above the free size; an exact fit passes.
			if ((iHeight * ((iWidth + 7) / 8) * iColor + iHeader) > iDownloadFreeSize) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Call the data processing of Bitmap, and adjust it to the printing method. Standard model has no adjustment, but
		/// there are some models to adjust the data.
		/// </summary>
		/// <param name="iStationIndex">The Printer station</param>
		/// <param name="iRotateMode">Rotation mode</param>
		/// <param name="objCommandStruct">The structure to hold the sending command information</param>
		/// <param name="objDataStruct">The structure to hold the image information</param>
		protected override void AdjustImageStruct(
			int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct) {

			// A 90-degree rotation is applied after the data is adjusted, and then the DMA limit
			// below does not apply.
			bool bRotateAfter = (iRotateMode == RotationKind.PR_ROTATE_RIGHT90
								 || iRotateMode == RotationKind.PR_ROTATE_LEFT90);
			int iCommand = objCommandStruct.GetCommandType();

			//The command having the data adjustment value 0x0020(PR_BIG_IMAGE) bit
			//(0x0100 is removed)
			if (((iCommand & DefaultImageCommand.PR_BIG_IMAGE) == DefaultImageCommand.PR_BIG_IMAGE)
				&& ((iCommand & 0x0100) != 0x0100)) {

				//the maximum size of the command
				int iMaxHeight = 512;
				// Without rotation and with a non-zero port type, data is adjusted with DMA and
				// the limit drops from 512 to 256.
				if (!bRotateAfter && m_iXmlPortType != 0) {
					objDataStruct.SetAdjustingWithDMA(true);

					//adjustment = 256/color
					iMaxHeight = 256;
				}
				// The limit is shared among the colors. For example, two colors under 90-degree
				// rotation give 512 / 2 = 256, while two unrotated colors on a non-zero port give
				// 256 / 2 = 128. The color array must not be empty, because an empty one makes the
				// division throw DivideByZeroException.
				objCommandStruct.SetMaxCommandHeight(iMaxHeight / objDataStruct.GetColor().Length);
			}
		}
		#endregion

		#region Private method
		/// <summary>
		/// Removes strike-through escapes written as ESC, then "|", then an empty, "0", "1" or "!"
		/// parameter, then "stC". It scans strData from the end toward the start and removes from a
		/// copy. Because removal goes backward, positions found in strData are still valid in the
		/// copy. An escape with any other parameter is kept, and the scan carries on before it.
		/// </summary>
		protected virtual string DeleteESCStrikeThrough(string strData) {
			// Remove all the data from the end of, not ‘stC...’. Because ‘stC’ is a display.            	
			int iDataLength = strData.Length;
			StringBuilder strBuffer = new StringBuilder(strData);

			// The index begins the leading character of ‘stC...’.
			int iIndexStartBegineESC;
			// Each pass continues from the start of the last "stC" found, so the scan keeps moving
			// toward index 0. It stops when none is left, because the index of -1 ends the loop.
			for (; iDataLength > 0; iDataLength = iIndexStartBegineESC) {
				iIndexStartBegineESC = -1;

				// The index begins the last character of ‘stC...’.
				int iIndexStartEndESC = -1;

				iIndexStartBegineESC = strData.LastIndexOf("stC", iDataLength);
				if (iIndexStartBegineESC != -1) {
					iIndexStartEndESC = strData.LastIndexOf("\x001B|", iIndexStartBegineESC);
					if (iIndexStartEndESC != -1) {
						// The parameter is the text between "ESC|" and "stC". For example, in
						// "ab\x1B|stCcd" the escape is at 2 and "stC" is at 4, so the parameter is
						// empty and the five characters from index 2 are removed, giving "abcd".
						string tempParameter = strData.Substring(iIndexStartEndESC + 2, iIndexStartBegineESC - (iIndexStartEndESC + 2));
						if (tempParameter.Length == 0) { 
							// Remove one: {ESC}|stC.
							strBuffer.Remove(iIndexStartEndESC, iIndexStartBegineESC + 3 - iIndexStartEndESC);
						} else if (tempParameter == "0" || tempParameter == "1" || tempParameter == "!") { 
							// Remove one: e.g. {ESC}|0stC, {ESC}|1stC, {ESC}|!stC
							strBuffer.Remove(iIndexStartEndESC, iIndexStartBegineESC + 3 - iIndexStartEndESC);
						}
					}
				}
			}
			// The original string is returned unchanged when no matching escape is found.
			return strBuffer.ToString();
		}
		#endregion
	}
}
