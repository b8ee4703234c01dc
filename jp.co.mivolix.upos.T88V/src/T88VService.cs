using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using jp.co.mivolix.uposcommon;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;
using jp.co.mivolix.uposcommon.apm;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;
using System;
using System.Drawing;
namespace jp.co.mivolix.upos.T88V.pntr
{
	/// <summary>
	/// The last two attribute arguments declare the service object version as 1.14, the same
	/// version carried by the core namespaces imported above.
	/// </summary>
	[ServiceObjectAttribute("PosPrinter", "TM-T88V", "MIVOLIX TM-T88V", 1, 14)]
	public class T88VService : T88IVService
	{
		/// <summary>
		/// Fills the character-set list for one two-byte character type and records that type's
		/// extra code page in the capability struct. It then applies the XML default code page if
		/// one is configured. The four lists differ only in the one code page added for types 2, 4
		/// and 16, inserted in sorted position. Type 1 adds none and records no code page in the
		/// capability struct.
		/// </summary>
		protected override void SetCharacterSetProperties(int iKanjiType)
		{
			// num only matters for the capability struct call in cases 2, 4 and 16. Its starting
			// value and the value set in case 1 are never passed on.
			int num = 437;
			PrinterCommonProperties objProperties = this.m_objProperties;
			switch (iKanjiType)
			{
			// Type 1 replaces the list but leaves the capability struct's code page untouched.
			case 1:
				num = 437;
				objProperties.SetCharacterSetList(new int[]
				{
					120,
					121,
					126,
					130,
					131,
					150,
					151,
					152,
					153,
					154,
					155,
					255,
					437,
					720,
					737,
					775,
					850,
					851,
					852,
					853,
					855,
					857,
					858,
					860,
					861,
					862,
					863,
					864,
					865,
					866,
					869,
					997,
					998,
					999,
					1098,
					1125,
					1250,
					1251,
					1252,
					1253,
					1254,
					1255,
					1256,
					1257,
					1258
				});
				break;
			// Type 2 uses the base list plus 932, and also stores 932 as the capability struct's
			// code page.
			case 2:
				num = 932;
				objProperties.SetCharacterSetList(new int[]
				{
					120,
					121,
					126,
					130,
					131,
					150,
					151,
					152,
					153,
					154,
					155,
					255,
					437,
					720,
					737,
					775,
					850,
					851,
					852,
					853,
					855,
					857,
					858,
					860,
					861,
					862,
					863,
					864,
					865,
					866,
					869,
					932,
					997,
					998,
					999,
					1098,
					1125,
					1250,
					1251,
					1252,
					1253,
					1254,
					1255,
					1256,
					1257,
					1258
				});
				this.m_objCapStruct.SetKanjiCodePage(num);
				break;
			// Type 3 and any other type not handled below leave the character-set list exactly as
			// it was before the call.
			case 3:
				break;
			case 4:
				num = 950;
				objProperties.SetCharacterSetList(new int[]
				{
					120,
					121,
					126,
					130,
					131,
					150,
					151,
					152,
					153,
					154,
					155,
					255,
					437,
					720,
					737,
					775,
					850,
					851,
					852,
					853,
					855,
					857,
					858,
					860,
					861,
					862,
					863,
					864,
					865,
					866,
					869,
					950,
					997,
					998,
					999,
					1098,
					1125,
					1250,
					1251,
					1252,
					1253,
					1254,
					1255,
					1256,
					1257,
					1258
				});
				this.m_objCapStruct.SetKanjiCodePage(num);
				break;
			default:
				// Type 16 is the only value handled in the default branch. Type 8, for example,
				// falls through here and changes nothing.
				if (iKanjiType == 16)
				{
					num = 936;
					objProperties.SetCharacterSetList(new int[]
					{
						120,
						121,
						126,
						130,
						131,
						150,
						151,
						152,
						153,
						154,
						155,
						255,
						437,
						720,
						737,
						775,
						850,
						851,
						852,
						853,
						855,
						857,
						858,
						860,
						861,
						862,
						863,
						864,
						865,
						866,
						869,
						936,
						997,
						998,
						999,
						1098,
						1125,
						1250,
						1251,
						1252,
						1253,
						1254,
						1255,
						1256,
						1257,
						1258
					});
					// Besides the list, type 16 also sets bit 16 of the parent's support-function
					// mask. The bit is OR-ed in, so calling this again leaves it set.
					base.m_iSupportFunction |= 16;
					this.m_objCapStruct.SetKanjiCodePage(num);
				}
				break;
			}
			// -1 means no XML default code page. Otherwise the configured value is searched for in
			// the list just set.
			if (this.m_iXmlDefaultCodePage != -1)
			{
				bool flag = false;
				for (int i = 0; i < objProperties.GetCharacterSetList().Length; i++)
				{
					if (this.m_iXmlDefaultCodePage == objProperties.GetCharacterSetList()[i])
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					objProperties.SetCharacterSet(this.m_iXmlDefaultCodePage);
					return;
				}
				// If the configured default is not in the list, the current character set falls
				// back to 997 rather than keeping its old value.
				objProperties.SetCharacterSet(997);
			}
		}
		/// <summary>
		/// Works like SetCharacterSetProperties, but first forces both the current and capability
		/// character set to 997 for every handled type, then lets the extension-font helper narrow
		/// the list. Unlike the non-extension version, an XML default that is not in the list
		/// causes no fallback; the character set stays at 997 or whatever it was before.
		/// </summary>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			int num = 997;
			PrinterCommonProperties objProperties = this.m_objProperties;
			// The capability character set is set to 997 before the switch, so it also holds for
			// type 3 and unhandled types, which skip every other setting here.
			objProperties.SetCapCharacterSet(997);
			switch (iKanjiType)
			{
			case 1:
				num = 997;
				objProperties.SetCharacterSetList(new int[]
				{
					120,
					121,
					126,
					130,
					131,
					150,
					151,
					152,
					153,
					154,
					155,
					255,
					437,
					720,
					737,
					775,
					850,
					851,
					852,
					853,
					855,
					857,
					858,
					860,
					861,
					862,
					863,
					864,
					865,
					866,
					869,
					997,
					998,
					999,
					1098,
					1125,
					1250,
					1251,
					1252,
					1253,
					1254,
					1255,
					1256,
					1257,
					1258
				});
				objProperties.SetCharacterSet(997);
				objProperties.SetCapCharacterSet(997);
				break;
			case 2:
				num = 932;
				objProperties.SetCharacterSetList(new int[]
				{
					120,
					121,
					126,
					130,
					131,
					150,
					151,
					152,
					153,
					154,
					155,
					255,
					437,
					720,
					737,
					775,
					850,
					851,
					852,
					853,
					855,
					857,
					858,
					860,
					861,
					862,
					863,
					864,
					865,
					866,
					869,
					932,
					997,
					998,
					999,
					1098,
					1125,
					1250,
					1251,
					1252,
					1253,
					1254,
					1255,
					1256,
					1257,
					1258
				});
				objProperties.SetCharacterSet(997);
				objProperties.SetCapCharacterSet(997);
				this.m_objCapStruct.SetKanjiCodePage(num);
				break;
			case 3:
				break;
			case 4:
				num = 950;
				objProperties.SetCharacterSetList(new int[]
				{
					120,
					121,
					126,
					130,
					131,
					150,
					151,
					152,
					153,
					154,
					155,
					255,
					437,
					720,
					737,
					775,
					850,
					851,
					852,
					853,
					855,
					857,
					858,
					860,
					861,
					862,
					863,
					864,
					865,
					866,
					869,
					950,
					997,
					998,
					999,
					1098,
					1125,
					1250,
					1251,
					1252,
					1253,
					1254,
					1255,
					1256,
					1257,
					1258
				});
				objProperties.SetCharacterSet(997);
				objProperties.SetCapCharacterSet(997);
				this.m_objCapStruct.SetKanjiCodePage(num);
				break;
			default:
				if (iKanjiType == 16)
				{
					num = 936;
					objProperties.SetCharacterSetList(new int[]
					{
						120,
						121,
						126,
						130,
						131,
						150,
						151,
						152,
						153,
						154,
						155,
						255,
						437,
						720,
						737,
						775,
						850,
						851,
						852,
						853,
						855,
						857,
						858,
						860,
						861,
						862,
						863,
						864,
						865,
						866,
						869,
						936,
						997,
						998,
						999,
						1098,
						1125,
						1250,
						1251,
						1252,
						1253,
						1254,
						1255,
						1256,
						1257,
						1258
					});
					objProperties.SetCharacterSet(997);
					objProperties.SetCapCharacterSet(997);
					this.m_objCapStruct.SetKanjiCodePage(num);
					base.m_iSupportFunction |= 16;
				}
				break;
			}
			// array starts as the list just set. For type 3 or an unhandled type, it is whatever
			// list was already stored.
			int[] array = objProperties.GetCharacterSetList();
			// If any extension feature is available, the helper receives the list and returns the
			// subset it can print, and that subset replaces the stored list. The later XML check
			// then searches this filtered list.
			if (this.m_objExFontHelper.IsExtendCodepageAvailable() || this.m_objExFontHelper.IsFlexibleFontAvailableExtended(0) || this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				this.m_objExFontHelper.SetCharacterSetList(array);
				array = this.m_objExFontHelper.GetPrintableCharacterSet();
				objProperties.SetCharacterSetList(array);
			}
			// The configured default is applied only when it appears in the final list. The loop
			// returns at the first match.
			if (this.m_iXmlDefaultCodePage != -1)
			{
				for (int i = 0; i < array.Length; i++)
				{
					if (array[i] == this.m_iXmlDefaultCodePage)
					{
						objProperties.SetCharacterSet(this.m_iXmlDefaultCodePage);
						return;
					}
				}
			}
		}
		/// <summary>
		/// Builds the name of the device information file handed to the Unicode module and the
		/// Unicode helpers. The name is the physical device name plus a suffix chosen from the
		/// two-byte character setting, followed by ".txt".
		/// </summary>
		protected virtual string GetDeviceInfoFileName()
		{
			int num = 1;
			// After printer initialization the device's own setting 2 is used. Before that, the
			// XML two-byte setting is mapped onto the same value space.
			if (this.m_objPrinterInit != null)
			{
				num = (int)this.m_objPrinterInit.GetDeviceSetting(2);
			}
			else
			{
				// XML value 1 maps to 2, 2 to 8, 3 to 4, 4 to 16, and anything else to 1.
				switch (base.m_iXmlTwoByteCharacter)
				{
				case 1:
					num = 2;
					break;
				case 2:
					num = 8;
					break;
				case 3:
					num = 4;
					break;
				case 4:
					num = 16;
					break;
				default:
					num = 1;
					break;
				}
			}
			string text = this.m_strPhysicalDeviceName;
			// Only 2, 4 and 16 get their own suffixes. 1, 8 and any other value get "_ank". So XML
			// value 2, mapped to 8 above, still yields "<name>_ank.txt", while device setting 2
			// yields "<name>_jpn.txt".
			switch (num)
			{
			case 1:
				text += "_ank";
				break;
			case 2:
				text += "_jpn";
				break;
			case 4:
				text += "_tc";
				break;
			case 16:
				text += "_sc";
				break;
			default:
				text += "_ank";
				break;
			}
			return text + ".txt";
		}
		/// <summary>
		/// Creates the property, printer-setting and station-0 setting objects, then fills the
		/// descriptive strings reported through CommonProperties. InitializeCommonProperties
		/// replaces these same objects again later.
		/// </summary>
		public T88VService()
		{
			this.m_objProperties = new PrinterCommonProperties();
			this.m_objPrinterSetting = new UnicodePrinterSetting(0);
			this.m_aobjStationSetting[0] = new CommonStationSetting();
			this.CommonProperties.ServiceObjectDescription = "TM-T88V Printer JavaPOS Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2009";
			this.CommonProperties.DeviceDescription = "MIVOLIX TM-T88V Printer";
			this.CommonProperties.DeviceName = "TM-T88V";
			// Sets the service helper's development-start value used by that helper.
			this.m_objServiceHelper.m_iDevelopmentStart = 2009;
		}
		/// <summary>
		/// base.UpdateProperties calls the parent's implementation, not the override in this class,
		/// so the refresh after a status update uses the parent's layout logic.
		/// </summary>
		protected override void DeviceStatusUpdate()
		{
			base.DeviceStatusUpdate();
			base.UpdateProperties();
		}
		/// <summary>
		/// The ICS-matching flag is set before the parent's setup so that the parent's code can
		/// read or clear it. The flag is tested again afterwards, because the parent may change it.
		/// </summary>
		protected override void InitializeServiceSetting()
		{
			// NotifyInitComplete also reads this flag, to choose the international character value
			// for types 4 and 16.
			this.m_bXMLDefalutICSMatchingUnicodeModule = true;
			base.InitializeServiceSetting();
			if (this.m_bXMLDefalutICSMatchingUnicodeModule)
			{
				ByteArray byteArray = null;
				// The three bytes are appended to any existing initialize command, or become the
				// whole command when there is none.
				if (this.m_abyInitializeCommand == null)
				{
					byteArray = new ByteArray();
				}
				else
				{
					byteArray = new ByteArray(this.m_abyInitializeCommand);
				}
				byteArray.Append(27);
				byteArray.Append(82);
				byteArray.Append(0);
				this.m_abyInitializeCommand = byteArray.GetBytes();
			}
			// Enables the buzzer, which DirectIO command 1200 plays through SoundMeldy using the
			// melody table from InitializeRecUsingCommand.
			this.m_bSupportBuzzer = true;
			// The extension-font strings must be read here, before
			// InitializeCommonPropertiesByExtentionFont passes them to the helper's InitInstance.
			this.InitializeSettingExtentionFont();
		}
		/// <summary>
		/// Reads the eight optional extension-font entries from the configuration entry into string
		/// fields. Each read is guarded separately, so a missing or failing key leaves only that
		/// field at its previous value, and the rest are still read.
		/// </summary>
		protected internal virtual void InitializeSettingExtentionFont()
		{
			try
			{
				this.m_strXMLExFontCodePage = this.m_objEntry.GetStringValue("ExCodePage");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontBaseLine = this.m_objEntry.GetStringValue("ExFontBaseLine");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontCount = this.m_objEntry.GetStringValue("ExFontCount");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontHeight = this.m_objEntry.GetStringValue("ExFontHeight");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontWidht = this.m_objEntry.GetStringValue("ExFontWidth");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontLineFeed = this.m_objEntry.GetStringValue("ExLineFeed");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontRegistered = this.m_objEntry.GetStringValue("ExRegistered");
			}
			catch (Exception)
			{
			}
			try
			{
				this.m_strXMLExFontStation = this.m_objEntry.GetStringValue("ExStation");
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Recomputes the receipt station's properties from the settings the printer reported:
		/// character-set list, color capability, maximum page height, characters per line, line
		/// width and page-mode area. It then rebuilds the device-setting snapshot. When a flexible
		/// font replaces the built-in fonts, the extension-font version does the work instead.
		/// </summary>
		protected override void UpdateProperties()
		{
			// This returns before the check below, so inside the rest of the method that check can
			// only be true through IsExtendCodepageAvailable.
			if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				this.UpdatePropertiesByExtentionFont();
				return;
			}
			PrinterCommonProperties objProperties = this.m_objProperties;
			// num is the station index. Everything in this method applies to station 0, the
			// receipt.
			int num = 0;
			// Device setting 2 is the two-byte character type, used with the same values as in
			// SetCharacterSetProperties: 1, 2, 4 or 16.
			int iKanjiType = (int)this.m_objPrinterInit.GetDeviceSetting(2);
			if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || this.m_objExFontHelper.IsExtendCodepageAvailable())
			{
				this.SetCharacterSetPropertiesByExtentionFont(iKanjiType);
			}
			else
			{
				this.SetCharacterSetProperties(iKanjiType);
			}
			int paperSetting = (int)this.m_objPrinterInit.GetDeviceSetting(3);
			int colorSetting = (int)this.m_objPrinterInit.GetDeviceSetting(1);
			int pageHeight = 1662;
			int lineWidth = 512;
			// With bit 2 of the color setting set, the station reports two-color capability and
			// the maximum page height is halved, from 1662 to 831.
			if ((colorSetting & 2) == 2)
			{
				pageHeight = 831;
				objProperties.SetCapStn2Color(true, num);
				objProperties.SetCapStnColor(3, num);
			}
			else
			{
				objProperties.SetCapStn2Color(false, num);
				objProperties.SetCapStnColor(1, num);
				pageHeight = 1662;
			}
			this.m_objCapStruct.SetMaxPageHeight(pageHeight, num);
			// The low 16 bits of the paper setting divided by 100 give the width class. For
			// example, 5800 gives 58 and selects the 360-dot layout; 8000 gives 80 and falls to
			// the 512-dot layout.
			if ((paperSetting & 65535) / 100 == 58)
			{
				// Font index 1 is the narrower 9-dot font from InitializeRecUsingCommand, so it
				// fits more characters: 360/9 = 40 against 360/12 = 30, and 512/9 = 56 against
				// 512/12 = 42 in the branch below.
				if (this.m_aobjStationSetting[num].GetFontIndex() == 1)
				{
					objProperties.SetStnLineChars(40, num);
				}
				else
				{
					objProperties.SetStnLineChars(30, num);
				}
				objProperties.SetStnLineCharsList(new int[]
				{
					30,
					40
				}, num);
				objProperties.SetStnLineWidth(360, num);
				objProperties.SetStnSidewaysMaxLines(12, num);
				lineWidth = 360;
			}
			else
			{
				if (this.m_aobjStationSetting[num].GetFontIndex() == 1)
				{
					objProperties.SetStnLineChars(56, num);
				}
				else
				{
					objProperties.SetStnLineChars(42, num);
				}
				objProperties.SetStnLineCharsList(new int[]
				{
					42,
					56
				}, num);
				objProperties.SetStnLineWidth(512, num);
				objProperties.SetStnSidewaysMaxLines(17, num);
				lineWidth = 512;
			}
			// The page-mode area is the line width by the page height, for example 512 × 1662 on
			// the wide paper without two-color printing.
			objProperties.SetPageModeArea(new Size(lineWidth, pageHeight), num);
			this.UpdateSidewaysMaxLines(num);
			this.UpdateSidewaysMaxChars(num);
			// Resets the working printer setting to its baseline values, with the station set to
			// the receipt.
			long iIndepProperties = 1280L;
			this.m_objPrinterSetting.SetIndependentProperties(iIndepProperties);
			this.m_objPrinterSetting.SetBuffer(false);
			this.m_objPrinterSetting.SetFontTypeface(0);
			this.m_objPrinterSetting.SetFontTypefaceName("");
			this.m_objPrinterSetting.SetIncludeEscSequence(0);
			this.m_objPrinterSetting.SetStation(num);
			// m_objDeviceSetting becomes a separate copy holding the state the device is assumed
			// to be in. NotifyInitComplete refreshes it again after a printer reset.
			this.m_objDeviceSetting = (BasePrinterSetting)this.m_objPrinterSetting.Clone();
			this.m_objDeviceSetting.UpdateProperties(null);
			// base.SetLineChars skips this class's override. An invalid value is ignored, so the
			// properties stay as set above.
			try
			{
				base.SetLineChars(0, objProperties.GetStnLineChars(num));
			}
			catch (Exception)
			{
			}
			this.UpdateRecLinesToPaperCut();
		}
		/// <summary>
		/// Extension-font version of UpdateProperties. The color and paper handling are the same,
		/// but characters per line, the chars list and the line height come from the helper's
		/// default font values. Line chars use this class's SetLineChars override, which picks the
		/// matching extension font.
		/// </summary>
		protected internal virtual void UpdatePropertiesByExtentionFont()
		{
			PrinterCommonProperties objProperties = this.m_objProperties;
			int num = 0;
			int iKanjiType = (int)this.m_objPrinterInit.GetDeviceSetting(2);
			if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || this.m_objExFontHelper.IsExtendCodepageAvailable())
			{
				this.SetCharacterSetPropertiesByExtentionFont(iKanjiType);
			}
			else
			{
				this.SetCharacterSetProperties(iKanjiType);
			}
			int iPaperSetting = (int)this.m_objPrinterInit.GetDeviceSetting(3);
			int colorSetting = (int)this.m_objPrinterInit.GetDeviceSetting(1);
			int pageHeight = 1662;
			if ((colorSetting & 2) == 2)
			{
				pageHeight = 831;
				objProperties.SetCapStn2Color(true, num);
				objProperties.SetCapStnColor(3, num);
			}
			else
			{
				objProperties.SetCapStn2Color(false, num);
				objProperties.SetCapStnColor(1, num);
				pageHeight = 1662;
			}
			this.m_objCapStruct.SetMaxPageHeight(pageHeight, num);
			// Same width class as in UpdateProperties: 58 selects 360 dots, any other value 512.
			int paperWidth = (iPaperSetting & 65535) / 100;
			int lineWidth = 512;
			if (paperWidth == 58)
			{
				objProperties.SetStnLineWidth(360, num);
				lineWidth = 360;
			}
			else
			{
				objProperties.SetStnLineWidth(512, num);
				lineWidth = 512;
			}
			// Default font values 1 and 2 give the divisor for characters per line and the line
			// height. For example, a value-1 of 12 on 512 dots gives 512/12 = 42.
			int defaultFontValue = this.m_objExFontHelper.GetDefaultFontValue(num, 1);
			int defaultFontValue2 = this.m_objExFontHelper.GetDefaultFontValue(num, 2);
			objProperties.SetStnLineChars(lineWidth / defaultFontValue, num);
			// The helper builds the chars-per-line list for this line width from its registered
			// fonts, instead of the fixed pairs used in UpdateProperties.
			objProperties.SetStnLineCharsList(this.m_objExFontHelper.GetLineCharsList(num, lineWidth), num);
			objProperties.SetStnLineHeight(defaultFontValue2, num);
			this.UpdateSidewaysMaxLines(num);
			objProperties.SetPageModeArea(new Size(lineWidth, pageHeight), num);
			long iIndepProperties = 1280L;
			this.m_objPrinterSetting.SetIndependentProperties(iIndepProperties);
			this.m_objPrinterSetting.SetBuffer(false);
			this.m_objPrinterSetting.SetFontTypeface(0);
			this.m_objPrinterSetting.SetFontTypefaceName("");
			this.m_objPrinterSetting.SetIncludeEscSequence(0);
			this.m_objPrinterSetting.SetStation(num);
			this.m_objDeviceSetting = (BasePrinterSetting)this.m_objPrinterSetting.Clone();
			this.m_objDeviceSetting.UpdateProperties(null);
			try
			{
				// Here the override is called, so it can select an extension font and line feed
				// matching lineWidth / defaultFontValue. An invalid value is ignored.
				this.SetLineChars(0, lineWidth / defaultFontValue);
			}
			catch (Exception)
			{
			}
			this.UpdateRecLinesToPaperCut();
		}
		/// <summary>
		/// Adds the model's extra symbology codes for the receipt station on top of those
		/// registered by the parent.
		/// </summary>
		protected override void SetBarCodeList()
		{
			base.SetBarCodeList();
			int stationIndex = 0;
			this.AddBarCodeList(stationIndex, 120);
			this.AddBarCodeList(stationIndex, 131);
			this.AddBarCodeList(stationIndex, 132);
			this.AddBarCodeList(stationIndex, 133);
			this.AddBarCodeList(stationIndex, 134);
			this.AddBarCodeList(stationIndex, 506);
			this.AddBarCodeList(stationIndex, 507);
			this.AddBarCodeList(stationIndex, 508);
			this.AddBarCodeList(stationIndex, 509);
			this.AddBarCodeList(stationIndex, 510);
			this.AddBarCodeList(stationIndex, 13172839);
			this.AddBarCodeList(stationIndex, 13172840);
			this.AddBarCodeList(stationIndex, 13172837);
			this.AddBarCodeList(stationIndex, 13172838);
			this.AddBarCodeList(stationIndex, 13172867);
			this.AddBarCodeList(stationIndex, 13173242);
			this.AddBarCodeList(stationIndex, 13173244);
			this.AddBarCodeList(stationIndex, 13173245);
			this.AddBarCodeList(stationIndex, 13172869);
			this.AddBarCodeList(stationIndex, 13173243);
			this.AddBarCodeList(stationIndex, 13172868);
			this.AddBarCodeList(stationIndex, 13173246);
			this.AddBarCodeList(stationIndex, 13172870);
			this.AddBarCodeList(stationIndex, 13172856);
			this.AddBarCodeList(stationIndex, 202);
			this.AddBarCodeList(stationIndex, 501);
			this.AddBarCodeList(stationIndex, 502);
			this.AddBarCodeList(stationIndex, 503);
		}
		/// <summary>
		/// Rebuilds the property and setting objects for two stations and gives every property its
		/// starting value before the printer is known. It ends by applying the XML two-byte
		/// character type through SetCharacterSetProperties.
		/// </summary>
		protected override void InitializeCommonProperties()
		{
			this.m_objProperties = new PrinterCommonProperties();
			this.m_objPrinterSetting = new UnicodePrinterSetting(0);
			this.m_aobjStationSetting[0] = new CommonStationSetting();
			this.m_aobjStationSetting[1] = new CommonStationSetting();
			PrinterCommonProperties objProperties = this.m_objProperties;
			// The port's power capability maps 1 to Standard, 2 to Advanced, and every other value
			// to None.
			int capPowerState = this.m_objPort.GetCapPowerStatus();
			PowerReporting capPowerReporting;
			if (capPowerState != 1)
			{
				if (capPowerState != 2)
				{
					capPowerReporting = PowerReporting.None;
				}
				else
				{
					capPowerReporting = PowerReporting.Advanced;
				}
			}
			else
			{
				capPowerReporting = PowerReporting.Standard;
			}
			this.CommonProperties.CapPowerReporting = capPowerReporting;
			objProperties.SetCapStatisticsReporting(this.m_bXmlSupportStats);
			objProperties.SetCapUpdateStatistics(this.m_bXmlSupportStats);
			// Capability character set 997 and current character set 437 are the starting values.
			// SetCharacterSetProperties below may replace the list and current set.
			objProperties.SetCapCharacterSet(997);
			objProperties.SetCapConcurrentJrnRec(false);
			objProperties.SetCapConcurrentJrnSlp(false);
			objProperties.SetCapConcurrentRecSlp(false);
			objProperties.SetCapCoverSensor(true);
			objProperties.SetCapMapCharacterSet(true);
			objProperties.SetCapTransaction(true);
			objProperties.SetCheckHealthText("");
			objProperties.SetClaimed(false);
			objProperties.SetDeviceEnabled(false);
			objProperties.SetFreezeEvents(false);
			objProperties.SetOutputID(0);
			objProperties.SetPowerNotify(0);
			objProperties.SetState(2);
			objProperties.SetAsyncMode(false);
			objProperties.SetCartridgeNotify(0);
			// This short list stays in effect when the mapped type leaves the list untouched: type
			// 8, from XML value 2, falls through SetCharacterSetProperties without change.
			objProperties.SetCharacterSet(437);
			objProperties.SetCharacterSetList(new int[]
			{
				255,
				437,
				850,
				852,
				858,
				860,
				863,
				865,
				866,
				999,
				1252
			});
			objProperties.SetCoverOpen(false);
			objProperties.SetErrorLevel(1);
			objProperties.SetErrorStation(0);
			objProperties.SetErrorString("");
			objProperties.SetFlagWhenIdle(false);
			objProperties.SetFontTypefaceList(new string[]
			{
				""
			});
			objProperties.SetMapCharacterSet(false);
			objProperties.SetMapMode(1);
			objProperties.SetRotateSpecial(1);
			objProperties.SetPageModeStation(0);
			// This mapping has no case for XML value 4, unlike GetDeviceInfoFileName and
			// InitializeRecUsingCommand, so value 4 is treated as type 1 here.
			int iKanjiType = 1;
			switch (base.m_iXmlTwoByteCharacter)
			{
			case 1:
				iKanjiType = 2;
				break;
			case 2:
				iKanjiType = 8;
				break;
			case 3:
				iKanjiType = 4;
				break;
			default:
				iKanjiType = 1;
				break;
			}
			this.SetCharacterSetProperties(iKanjiType);
		}
		/// <summary>
		/// Creates the extension-font helper from the XML strings read in
		/// InitializeSettingExtentionFont and the current character-set list. It then lets the
		/// helper narrow that list when any extension feature is available.
		/// </summary>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			PrinterCommonProperties objProperties = this.m_objProperties;
			this.m_objExFontHelper = new ExtentionFontHelper();
			// The list passed in is the one left by InitializeCommonProperties, so that method
			// must run first.
			this.m_objExFontHelper.InitInstance(this.m_strXMLExFontCount, this.m_strXMLExFontHeight, this.m_strXMLExFontWidht, this.m_strXMLExFontBaseLine, this.m_strXMLExFontLineFeed, this.m_strXMLExFontCodePage, this.m_strXMLExFontRegistered, this.m_strXMLExFontStation, this.m_objProperties.GetCharacterSetList());
			if (this.m_objExFontHelper.IsExtendCodepageAvailable() || this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || this.m_objExFontHelper.IsFlexibleFontAvailableExtended(0))
			{
				objProperties.SetCharacterSetList(this.m_objExFontHelper.GetPrintableCharacterSet());
			}
		}
		/// <summary>
		/// Applies extension-font metrics to the receipt station, then reapplies the helper's
		/// printable character sets when an extended code page is available.
		/// </summary>
		protected override void InitializePropertiesByExtentionFont()
		{
			this.InitializeStPropertiesByExtentionFont(0);
			if (this.m_objExFontHelper.IsExtendCodepageAvailable())
			{
				this.m_objProperties.SetCharacterSetList(this.m_objExFontHelper.GetPrintableCharacterSet());
			}
		}
		/// <summary>
		/// Only when a flexible font replaces the built-in ones on this station does it recompute
		/// characters per line, the chars list, line height, line spacing and sideways maximum
		/// characters from the helper's default font values. Otherwise nothing changes.
		/// </summary>
		protected void InitializeStPropertiesByExtentionFont(int iStIndex)
		{
			int num = iStIndex;
			PrinterCommonProperties objProperties = this.m_objProperties;
			if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(num))
			{
				int stnLineWidth = objProperties.GetStnLineWidth(num);
				int pageHeight = 1662;
				// Two-color mode halves the usable page height, the same rule as in
				// UpdateProperties, but decided by the XML flag.
				if (this.m_bXmlTwoColor)
				{
					pageHeight = 831;
				}
				// Integer division: a 512-dot line with a default width of 12 gives 42 characters.
				int lineChars = stnLineWidth / this.m_objExFontHelper.GetDefaultFontValue(num, 1);
				objProperties.SetStnLineChars(lineChars, num);
				objProperties.SetStnLineCharsList(this.m_objExFontHelper.GetLineCharsList(num, stnLineWidth), num);
				objProperties.SetStnLineHeight(this.m_objCapStruct.GetDefaultCharHeight(num), num);
				// Default font value 4 is stored as the station line spacing as is, even when it
				// is 0.
				int defaultFontValue = this.m_objExFontHelper.GetDefaultFontValue(num, 4);
				objProperties.SetStnLineSpacing(defaultFontValue, num);
				if (defaultFontValue == 0)
				{
					defaultFontValue = this.m_iXmlRecLineSpacing;
				}
				// Sideways maximum characters divide the page height by the same width, for
				// example 1662/12 = 138.
				int sidewaysMaxChars = pageHeight / this.m_objExFontHelper.GetDefaultFontValue(num, 1);
				objProperties.SetStnSidewaysMaxChars(sidewaysMaxChars, num);
				this.UpdateSidewaysMaxLines(num);
			}
		}
		/// <summary>
		/// Loads the Unicode module with the device information file, the helper's extended blank
		/// set, and a list of the flexible-only code pages with 255 and 254 appended. It then
		/// configures the receipt station through InitializeRecUsingCommand.
		/// </summary>
		protected override void InitializeUsingCommand()
		{
			int[] flexibleOnlyCodepage = this.m_objExFontHelper.GetFlexibleOnlyCodepage(0);
			int[] array;
			if (flexibleOnlyCodepage != null)
			{
				// Two slots are reserved at the end. For example, flexible pages {a, b} become {a,
				// b, 255, 254}, and a null result becomes {255, 254}.
				array = new int[flexibleOnlyCodepage.Length + 2];
				for (int i = 0; i < flexibleOnlyCodepage.Length; i++)
				{
					array[i] = flexibleOnlyCodepage[i];
				}
			}
			else
			{
				array = new int[2];
			}
			array[array.Length - 2] = 255;
			array[array.Length - 1] = 254;
			// If the module cannot be enabled, setup stops with a failure error before any receipt
			// capabilities are set.
			if (!UnicodeByteArray.EnabledModule(this.GetDeviceInfoFileName(), this.m_objExFontHelper.GetExtendedBlankSet(), array))
			{
				throw new PosControlException("Failed to load the JNI.", ErrorCode.Failure, 0);
			}
			this.InitializeRecUsingCommand();
		}
		/// <summary>
		/// Fills the receipt station's capability struct with fixed metrics, builds the two
		/// built-in font entries, and installs the command strings on the station's command setter.
		/// It then applies the character-set list for the XML two-byte type and builds the melody
		/// table.
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			int stationIndex = 0;
			this.m_objCapStruct.SetDefaultCharHeight(24, stationIndex);
			this.m_objCapStruct.SetDefaultCharWidth(12, stationIndex);
			this.m_objCapStruct.SetCapAlignment(true, stationIndex);
			this.m_objCapStruct.SetBaseLineDots(21, stationIndex);
			this.m_objCapStruct.SetCapLeftMargin(true, stationIndex);
			this.m_objCapStruct.SetCapReverseVideo(true, stationIndex);
			this.m_objCapStruct.SetCapShading(false, stationIndex);
			this.m_objCapStruct.SetCutterType(32, stationIndex);
			this.m_objCapStruct.SetDistanceHeadToCutter(145, stationIndex);
			this.m_objCapStruct.SetDistanceStampToCutter(0, stationIndex);
			this.m_objCapStruct.SetFixedKanjiFont(0, stationIndex);
			this.m_objCapStruct.SetHeadType(3, stationIndex);
			this.m_objCapStruct.SetKanjiFontNumber(1, stationIndex);
			this.m_objCapStruct.SetLineSpacingMax(255, stationIndex);
			this.m_objCapStruct.SetLineSpacingMin(1, stationIndex);
			this.m_objCapStruct.SetMaxTimesFontHeight(8, stationIndex);
			this.m_objCapStruct.SetMaxTimesFontWidth(8, stationIndex);
			this.m_objCapStruct.SetPrintDpiX(180, stationIndex);
			this.m_objCapStruct.SetPrintDpiY(180, stationIndex);
			this.m_objCapStruct.SetReverseFeedMax(0, stationIndex);
			this.m_objCapStruct.SetStationPresent(true, stationIndex);
			this.m_objCapStruct.SetUnderLineThicknessMax(2, stationIndex);
			this.m_objCapStruct.SetARPInstall(1, stationIndex);
			this.m_objCapStruct.SetStrikeThrough(true, stationIndex);
			// The maximum page height follows the XML two-color flag: 831 with two colors, 1662
			// without.
			int iMaxPageHeight = 0;
			if (this.m_bXmlTwoColor)
			{
				iMaxPageHeight = 831;
			}
			else
			{
				iMaxPageHeight = 1662;
			}
			this.m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, stationIndex);
			// Font 0 is 12×24 with 24×24 kanji. These sizes match the default char width and
			// height set above.
			CharacterInformationStruct characterInformationStruct = new CharacterInformationStruct();
			characterInformationStruct.SetFontType(0);
			characterInformationStruct.SetWidth(12);
			characterInformationStruct.SetHeight(24);
			characterInformationStruct.SetUnit(0);
			characterInformationStruct.SetKanjiWidth(24);
			characterInformationStruct.SetKanjiHeight(24);
			characterInformationStruct.SetKanjiUnit(0);
			// Font 1 is cloned from font 0, so it keeps the 24×24 kanji size and only changes to
			// 9×17. UpdateProperties and SetRecCharcterFontInfo depend on these widths and
			// heights.
			CharacterInformationStruct characterInformationStruct2 = (CharacterInformationStruct)characterInformationStruct.Clone();
			characterInformationStruct2.SetFontType(1);
			characterInformationStruct2.SetWidth(9);
			characterInformationStruct2.SetHeight(17);
			characterInformationStruct2.SetUnit(0);
			this.m_objCapStruct.SetFontInfo(characterInformationStruct, 0, stationIndex);
			this.m_objCapStruct.SetFontInfo(characterInformationStruct2, 1, stationIndex);
			// When a flexible font replaces the built-in ones, the helper returns an updated
			// capability struct that takes the place of the one just filled.
			if (this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(stationIndex))
			{
				this.m_objCapStruct = this.m_objExFontHelper.UpdateCapabilityStruct(this.m_objCapStruct);
			}
			// The command setter gets the final capability struct before the command strings are
			// installed.
			this.m_aobjCommandSetter[stationIndex].SetDeviceCapability(this.m_objCapStruct);
			try
			{
				this.m_aobjCommandSetter[stationIndex].SetCommandAlignment("\u001ba");
				this.m_aobjCommandSetter[stationIndex].SetCommandBold("\u001bE");
				this.m_aobjCommandSetter[stationIndex].SetCommandClearData("");
				this.m_aobjCommandSetter[stationIndex].SetCommandClearError("");
				this.m_aobjCommandSetter[stationIndex].SetCommandCodepage("\u001bt");
				this.m_aobjCommandSetter[stationIndex].SetCommandColor("\u001d(N\u0002\00");
				this.m_aobjCommandSetter[stationIndex].SetCommandCutter("\u001dV");
				this.m_aobjCommandSetter[stationIndex].SetCommandCutterFuncB("\u001dV");
				this.m_aobjCommandSetter[stationIndex].SetCommandFont("\u001b!");
				this.m_aobjCommandSetter[stationIndex].SetCommandFontSize("\u001d!");
				this.m_aobjCommandSetter[stationIndex].SetCommandFontType("\u001bM");
				this.m_aobjCommandSetter[stationIndex].SetCommandGetMaintenance("\u001dg2");
				this.m_aobjCommandSetter[stationIndex].SetCommandGetStatusRealTime("\u0010\u0004");
				this.m_aobjCommandSetter[stationIndex].SetCommandInternationalChar("\u001bR");
				this.m_aobjCommandSetter[stationIndex].SetCommandKanjiUnderline("\u001c-");
				this.m_aobjCommandSetter[stationIndex].SetCommandLeftMargin("\u001dL");
				this.m_aobjCommandSetter[stationIndex].SetCommandLineHead("\u001bd\u0001");
				this.m_aobjCommandSetter[stationIndex].SetCommandPageBegin("\u001bL\u001bW");
				this.m_aobjCommandSetter[stationIndex].SetCommandPageCancel("\u0018");
				this.m_aobjCommandSetter[stationIndex].SetCommandPagePrint("\f");
				this.m_aobjCommandSetter[stationIndex].SetCommandPanelSwitch("\u001bc5");
				this.m_aobjCommandSetter[stationIndex].SetCommandPosition(0, "\u001b$");
				this.m_aobjCommandSetter[stationIndex].SetCommandPosition(1, "\u001d$");
				this.m_aobjCommandSetter[stationIndex].SetCommandPrintFlashBitmap("\u001cp");
				this.m_aobjCommandSetter[stationIndex].SetCommandPrintFlashBitmap2("\u001d(L\u0006");
				this.m_aobjCommandSetter[stationIndex].SetCommandPrintLF("\u001bd");
				this.m_aobjCommandSetter[stationIndex].SetCommandQuality("\u001db");
				this.m_aobjCommandSetter[stationIndex].SetCommandResetMaintenance("\u001dg0");
				this.m_aobjCommandSetter[stationIndex].SetCommandReverseVideo("\u001dB");
				this.m_aobjCommandSetter[stationIndex].SetCommandSelectPrinter("\u001b=\u0001");
				this.m_aobjCommandSetter[stationIndex].SetCommandSetLF("\u001b3");
				this.m_aobjCommandSetter[stationIndex].SetCommandUnderline("\u001b-");
				this.m_aobjCommandSetter[stationIndex].SetCommandUnitFeed("\u001bJ");
				this.m_aobjCommandSetter[stationIndex].SetCommandUpsideDown("\u001b{");
				this.m_aobjCommandSetter[stationIndex].SetCommandPageModeBegin(0, "\u001bL");
				this.m_aobjCommandSetter[stationIndex].SetCommandPageModeClear("\u0018");
				this.m_aobjCommandSetter[stationIndex].SetCommandPageModePrintDirection("\u001bT");
				this.m_aobjCommandSetter[stationIndex].SetCommandPageModePrintArea("\u001bW");
				this.m_aobjCommandSetter[stationIndex].SetSoundMelodyCommand("\u001b(A\u0003\0a");
			}
			catch (IllegalParameterException ex)
			{
				throw new PosControlException(ex.Message, (ErrorCode)(-1), ex);
			}
			// Same XML-to-type mapping as GetDeviceInfoFileName, including 4 to 16, unlike
			// InitializeCommonProperties.
			int num = 1;
			switch (base.m_iXmlTwoByteCharacter)
			{
			case 1:
				num = 2;
				break;
			case 2:
				num = 8;
				break;
			case 3:
				num = 4;
				break;
			case 4:
				num = 16;
				break;
			default:
				num = 1;
				break;
			}
			// The extension-font variant runs even without extension fonts, so the current
			// character set is forced to 997 here.
			this.SetCharacterSetPropertiesByExtentionFont(num);
			// Seven melody entries, each an array of three integers, used with the sound-melody
			// command set above.
			this.m_iMelodyParameter = new int[7][];
			this.m_iMelodyParameter[0] = new int[]
			{
				1,
				1,
				1200
			};
			this.m_iMelodyParameter[1] = new int[]
			{
				2,
				2,
				1200
			};
			this.m_iMelodyParameter[2] = new int[]
			{
				3,
				3,
				1500
			};
			this.m_iMelodyParameter[3] = new int[]
			{
				4,
				4,
				800
			};
			this.m_iMelodyParameter[4] = new int[]
			{
				5,
				5,
				1200
			};
			this.m_iMelodyParameter[5] = new int[]
			{
				100,
				6,
				600
			};
			this.m_iMelodyParameter[6] = new int[]
			{
				101,
				7,
				600
			};
		}
		/// <summary>
		/// Sets characters per line for a station and works out the matching font index and line
		/// spacing. It then stores them in the properties and printer setting, refreshes the font
		/// information, and recomputes lines to paper cut.
		/// </summary>
		protected override void SetLineChars(int iStationIndex, int iLineChars)
		{
			int[] lineCharsList = this.GetLineCharsList(iStationIndex);
			int num = 0;
			int lineSpacing = 0;
			// The list's last entry is the largest allowed value. With {42, 56}, 0 and 57 are
			// rejected with an illegal-parameter error.
			if (iLineChars <= 0 || iLineChars > lineCharsList[lineCharsList.Length - 1])
			{
				throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// With a replacing flexible font, the font entries in the capability struct are
			// scanned instead of the fixed list.
			if (this.m_objExFontHelper != null && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
			{
				bool flag = false;
				int maxLineChars = 0;
				int stnLineSpacing = 0;
				num = 0;
				// The scan ends at the first null font entry, or at the first extension font whose
				// chars per line equals the request.
				for (;;)
				{
					CharacterInformationStruct fontInfo = this.m_objCapStruct.GetFontInfo(num, iStationIndex);
					if (fontInfo == null)
					{
						break;
					}
					if (fontInfo is ExtentionCharacterStruct)
					{
						// Characters per line for a font are the line width divided by its width,
						// for example 512/12 = 42. The widest match's line feed is remembered as a
						// fallback.
						int lineChars = this.m_objProperties.GetStnLineWidth(iStationIndex) / ((ExtentionCharacterStruct)fontInfo).GetWidth();
						if (lineChars > maxLineChars)
						{
							num = 0;
							maxLineChars = lineChars;
							stnLineSpacing = ((ExtentionCharacterStruct)fontInfo).GetLineFeed();
						}
						if (iLineChars == lineChars)
						{
							// For a match, the font's print command becomes the font index, and
							// its line feed becomes the spacing.
							num = ((ExtentionCharacterStruct)fontInfo).GetPrintCommand();
							lineSpacing = ((ExtentionCharacterStruct)fontInfo).GetLineFeed();
							flag = true;
							break;
						}
					}
					num++;
				}
				// If no font matches the request exactly, the largest chars-per-line value found
				// and its line feed are used, with font index 0.
				if (!flag)
				{
					num = 0;
					iLineChars = maxLineChars;
					lineSpacing = stnLineSpacing;
				}
				// A font line feed of 0 falls back to the XML receipt line spacing.
				if (lineSpacing == 0)
				{
					lineSpacing = this.m_iXmlRecLineSpacing;
				}
			}
			else
			{
				lineSpacing = this.m_objProperties.GetStnLineSpacing(iStationIndex);
				// The request rounds up to the first list entry at or above it, and num becomes
				// that entry's index. With {42, 56}, a request of 50 becomes 56 with index 1, and
				// 42 stays 42 with index 0.
				for (num = 0; num < lineCharsList.Length; num++)
				{
					if (iLineChars <= lineCharsList[num])
					{
						iLineChars = lineCharsList[num];
						break;
					}
				}
			}
			// Setting the font index before SetCharcterFontInfo lets that call read the newly
			// chosen font's metrics.
			this.m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(num);
			this.m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
			this.m_objProperties.SetStnLineSpacing(lineSpacing, iStationIndex);
			this.m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(lineSpacing);
			this.SetCharcterFontInfo(iStationIndex);
			// With a helper present, the printer setting's character set follows whatever the
			// helper reports as printable for the station's current font.
			if (this.m_objExFontHelper != null)
			{
				int printableCharacterSet = this.m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, this.m_aobjStationSetting[iStationIndex].GetFontIndex());
				this.m_objPrinterSetting.SetCharacterSet(printableCharacterSet);
			}
			this.UpdateRecLinesToPaperCut();
		}
		/// <summary>
		/// Refreshes receipt line height, character size and baseline from the current font entry.
		/// It hands off to the extension-font version when a flexible font replaces the built-in
		/// ones.
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			if (this.m_objExFontHelper != null && this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				this.SetRecCharcterFontInfoByExtentionFont();
				return;
			}
			base.SetRecCharcterFontInfo();
			PrinterCommonProperties objProperties = this.m_objProperties;
			int num = 0;
			int fontIndex = this.m_aobjStationSetting[num].GetFontIndex();
			CharacterInformationStruct fontInfo = this.m_objCapStruct.GetFontInfo(fontIndex, num);
			if (fontInfo != null)
			{
				objProperties.SetStnLineHeight(fontInfo.GetHeight(), num);
				this.m_aobjStationSetting[num].SetCurrentCharHeight(fontInfo.GetHeight());
				this.m_aobjStationSetting[num].SetCurrentCharWidth(fontInfo.GetWidth());
				int height = fontInfo.GetHeight();
				// The baseline is known only for the two built-in heights: 17 gives 16 dots above
				// the baseline, and 24 gives 21. Any other height leaves the previous value.
				if (height != 17)
				{
					if (height == 24)
					{
						this.m_aobjStationSetting[num].SetCurrentCharAboveBaseLine(21);
					}
				}
				else
				{
					this.m_aobjStationSetting[num].SetCurrentCharAboveBaseLine(16);
				}
			}
		}
		/// <summary>
		/// Extension-font version of SetRecCharcterFontInfo. It takes height, width, baseline and
		/// line feed from the current font entry, which is cast to ExtentionCharacterStruct, and
		/// then pushes the station settings into the printer setting.
		/// </summary>
		protected internal virtual void SetRecCharcterFontInfoByExtentionFont()
		{
			PrinterCommonProperties objProperties = this.m_objProperties;
			int num = 0;
			int fontIndex = this.m_aobjStationSetting[num].GetFontIndex();
			ExtentionCharacterStruct extentionCharacterStruct = (ExtentionCharacterStruct)this.m_objCapStruct.GetFontInfo(fontIndex, num);
			if (extentionCharacterStruct != null)
			{
				objProperties.SetStnLineHeight(extentionCharacterStruct.GetHeight(), num);
				this.m_aobjStationSetting[num].SetCurrentCharHeight(extentionCharacterStruct.GetHeight());
				this.m_aobjStationSetting[num].SetCurrentCharWidth(extentionCharacterStruct.GetWidth());
				// A font baseline of 0 means none is given, so the built-in rule for heights 17
				// and 24 applies.
				if (extentionCharacterStruct.GetBaseLine() != 0)
				{
					this.m_aobjStationSetting[num].SetCurrentCharAboveBaseLine(extentionCharacterStruct.GetBaseLine());
				}
				else
				{
					int height = extentionCharacterStruct.GetHeight();
					if (height != 17)
					{
						if (height == 24)
						{
							this.m_aobjStationSetting[num].SetCurrentCharAboveBaseLine(21);
						}
					}
					else
					{
						this.m_aobjStationSetting[num].SetCurrentCharAboveBaseLine(16);
					}
				}
				// A line feed of 0 falls back to the XML receipt line spacing, the same rule
				// SetLineChars uses.
				if (extentionCharacterStruct.GetLineFeed() == 0)
				{
					this.m_aobjStationSetting[num].SetLineSpacing(this.m_iXmlRecLineSpacing);
				}
				else
				{
					this.m_aobjStationSetting[num].SetLineSpacing(extentionCharacterStruct.GetLineFeed());
				}
			}
			// This runs even when the font entry is null, so the printer setting is updated from
			// whatever the station settings already hold.
			this.SetPrinterSetting(num);
		}
		/// <summary>
		/// Registers internal character values for specific code pages.
		/// </summary>
		protected override void SetInternalCharList()
		{
			this.AddInternalCharList(932, 8);
			this.AddInternalCharList(130, 16);
			this.AddInternalCharList(131, 16);
			this.AddInternalCharList(864, 17);
			this.AddInternalCharList(1098, 17);
		}
		/// <summary>
		/// The getter and setter both require the device to be open, claimed and enabled.
		/// </summary>
		public override int CharacterSet
		{
			get
			{
				base.CheckOpenClaimEnable();
				return this.m_objProperties.GetCharacterSet();
			}
			set
			{
				base.CheckOpenClaimEnable();
				bool flag = false;
				// Records whether the current set is 254 or 255 before it is replaced, so that the
				// change away from these two sets can be detected.
				if (255 == this.m_objProperties.GetCharacterSet() || 254 == this.m_objProperties.GetCharacterSet())
				{
					flag = true;
				}
				// The new value must appear in the current CharacterSetList, otherwise an
				// illegal-parameter error is thrown and nothing changes.
				int[] characterSetList = base.CharacterSetList;
				bool isListed = false;
				for (int i = 0; i < characterSetList.Length; i++)
				{
					if (characterSetList[i] == value)
					{
						isListed = true;
						break;
					}
				}
				if (!isListed)
				{
					throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				this.m_objProperties.SetCharacterSet(value);
				// Choosing 254 or 255 hands that value to the printer setting's Unicode character
				// table and sets its kanji mode to -1.
				if (254 == value || 255 == value)
				{
					this.m_objPrinterSetting.SetCharacterTableForUnicode(value);
					this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
					return;
				}
				// Moving from 254 or 255 to another set resets the Unicode character table to
				// 65535. Moving between other sets leaves it alone.
				if (flag)
				{
					this.m_objPrinterSetting.SetCharacterTableForUnicode(65535);
				}
			}
		}
		/// <summary>
		/// Prints a barcode, or builds a barcode image when m_BarCodeImageStruct is set. Both paths
		/// validate the station, capability, page mode, parameters and data in the same order, and
		/// convert map-mode sizes to dots. The whole call holds the instance lock, and the receipt
		/// flag m_IsWriteToEJ is always cleared in the finally block.
		/// </summary>
		protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology, int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
		{
			lock (this)
			{
				// m_IsWriteToEJ marks receipt output for the duration of this call. Other stations
				// leave it as it is.
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}
				try
				{
				if (this.m_BarCodeImageStruct == null)
				{
					int intStation = (int)station;
					int intSymbology = (int)symbology;
					int intAlignment = (int)alignment;
					int iTextPosition = (int)textPosition;
					base.CheckOpenClaimEnable();
					// The initialization check applies only when the core reports "false" for its
					// version string. NotifyInitComplete uses the same condition to set
					// m_bInitialized.
					if ("false" == jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion())
					{
						base.CheckInitialized();
					}
					int stationIndex = this.GetStationIndex(intStation);
					// Station value 1 is rejected outright, before the capability check.
					if (intStation == 1)
					{
						throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					if (!this.GetCapBarCode(stationIndex))
					{
						throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
					}
					// In page mode the barcode is allowed only if CheckPageModePrintBarcode
					// accepts it for this station.
					if (this.m_aobjPageMode[stationIndex] != null && this.m_aobjPageMode[stationIndex].IsPageMode() && !this.CheckPageModePrintBarcode(stationIndex))
					{
						throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
					}
					int iHeight = height;
					int iWidth = width;
					int num = intAlignment;
					this.CheckPrintBarCodeParameter(stationIndex, data, intSymbology, iHeight, iWidth, num, iTextPosition);
					// In map mode 1 the values are passed through unchanged. Otherwise, positive
					// height, width and alignment are converted to dots with the station's DPI.
					// Zero and the negative alignment codes are left unchanged.
					int mapMode = this.m_objProperties.GetMapMode();
					if (mapMode != 1)
					{
						if (iHeight > 0)
						{
							iHeight = UnitConversion.ConvertMapToDot(height, mapMode, this.m_objCapStruct.GetPrintDpiY(stationIndex));
						}
						if (iWidth > 0)
						{
							iWidth = UnitConversion.ConvertMapToDot(width, mapMode, this.m_objCapStruct.GetPrintDpiX(stationIndex));
						}
						if (num > 0)
						{
							num = UnitConversion.ConvertMapToDot(intAlignment, mapMode, this.m_objCapStruct.GetPrintDpiX(stationIndex));
						}
					}
					// A data conversion failure is reported as an illegal data parameter, whatever
					// the original message was.
					byte[] barCodeData = null;
					try
					{
						barCodeData = this.ConvertBarCodeData(data, intSymbology);
					}
					catch (PosControlException)
					{
						throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					if (this.m_aobjPageMode[stationIndex] != null && this.m_aobjPageMode[stationIndex].IsPageMode())
					{
						BaseBarCodeCommandCreator baseBarCodeCommandCreator = this.CreateBarCodeInstance(stationIndex, iHeight, iWidth, 0, iTextPosition, this.GetRotateModeFromPageModeDirection(stationIndex));
						// A GS1 creator also needs the DPI, the printable area and the size of the
						// human-readable text. The text width is estimated as the default char
						// width times the data length, for example 12 × 10 = 120 dots, and both
						// text sizes are 0 when no text is printed.
						if (baseBarCodeCommandCreator is BarCodeCommandCreator_GS1)
						{
							PrinterCommonProperties prop = this.m_objProperties;
							((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintDpiX(this.m_objCapStruct.GetPrintDpiX(stationIndex));
							((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintDpiY(this.m_objCapStruct.GetPrintDpiY(stationIndex));
							((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintAreaX(prop.GetStnLineWidth(stationIndex));
							((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintAreaY(this.m_objCapStruct.GetMaxPageHeight(stationIndex));
							if (textPosition != BarCodeTextPosition.None)
							{
								((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeX(this.m_objCapStruct.GetDefaultCharWidth(stationIndex) * data.Length);
								((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeY(prop.GetStnLineHeight(stationIndex));
							}
							else
							{
								((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeX(0);
								((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeY(0);
							}
						}
						this.ExecutePageModePrintBarcode(stationIndex, intSymbology, num, barCodeData, baseBarCodeCommandCreator);
					}
					else
					{
						// Starts from the RotateSpecial property. A pending rotate-print object
						// that rotates barcodes overrides it with its own mode.
						int rotateMode = 1;
						bool rotate90 = false;
						bool withRotateCommand = false;
						bool inTransaction = false;
						rotateMode = this.m_objProperties.GetRotateSpecial();
						if (this.m_aobjRotatePrint[stationIndex] != null && this.m_aobjRotatePrint[stationIndex].IsRotateBarcode())
						{
							rotateMode = this.m_aobjRotatePrint[stationIndex].GetMode();
							if (this.m_aobjRotatePrint[stationIndex].IsRotate90())
							{
								rotate90 = true;
							}
						}
						// CheckRotatePrint gives the final mode. A mode other than 1 without
						// 90-degree rotation means the creator must embed the rotation command.
						rotateMode = this.CheckRotatePrint(stationIndex, rotateMode, false, false, true);
						if (!rotate90 && 1 != rotateMode)
						{
							withRotateCommand = true;
						}
						// Transaction buffering is used only for unrotated barcodes while a
						// transaction object exists, the same rule PrintNormal uses.
						if (!rotate90 && this.m_aobjTransactionPrint[stationIndex] != null)
						{
							inTransaction = true;
						}
						BarCodeCommandStruct barCodeCommandStruct = null;
						try
						{
							BaseBarCodeCommandCreator baseBarCodeCommandCreator = this.CreateBarCodeInstance(stationIndex, iHeight, iWidth, num, iTextPosition, rotateMode);
							if (baseBarCodeCommandCreator is BarCodeCommandCreator_GS1)
							{
								PrinterCommonProperties prop = this.m_objProperties;
								((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintDpiX(this.m_objCapStruct.GetPrintDpiX(stationIndex));
								((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintDpiY(this.m_objCapStruct.GetPrintDpiY(stationIndex));
								// With 90-degree rotation, the printable area is turned: the page
								// height becomes the X extent and the line width the Y extent.
								if (rotate90)
								{
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintAreaX(this.m_objCapStruct.GetMaxPageHeight(stationIndex));
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintAreaY(prop.GetStnLineWidth(stationIndex));
								}
								else
								{
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintAreaX(prop.GetStnLineWidth(stationIndex));
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetPrintAreaY(this.m_objCapStruct.GetMaxPageHeight(stationIndex));
								}
								if (textPosition != BarCodeTextPosition.None)
								{
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeX(this.m_objCapStruct.GetDefaultCharWidth(stationIndex) * data.Length);
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeY(prop.GetStnLineHeight(stationIndex));
								}
								else
								{
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeX(0);
									((BarCodeCommandCreator_GS1)baseBarCodeCommandCreator).SetHRIFontSizeY(0);
								}
							}
							barCodeCommandStruct = baseBarCodeCommandCreator.CreateBarCodeCommand(intSymbology, barCodeData, withRotateCommand);
							// Once the rotation command is in the barcode data itself, the mode is
							// reset to 1 so that PrintNormalBarCode does not rotate again.
							if (withRotateCommand)
							{
								rotateMode = 1;
							}
						}
						catch (PrintBarCodeException ex)
						{
							throw new PosControlException(ex.GetMessage(), ErrorCode.Illegal, ex.GetErrorCode(), ex);
						}
						catch (IllegalParameterException ex2)
						{
							throw new PosControlException(ex2.GetMessage(), (ErrorCode)(-1), 0, ex2);
						}
						if (rotate90)
						{
							this.PrintSidewayBarCode(stationIndex, barCodeCommandStruct, rotateMode);
						}
						else
						{
							// Statistics count the barcode's area as characters of the default
							// size plus one barcode. A copy is kept in m_objPrintStruct for the
							// output path.
							StatisticsPrintStruct statisticsPrintStruct = new StatisticsPrintStruct(stationIndex);
							statisticsPrintStruct.SetCharPrintedCount(barCodeCommandStruct.GetHeight(), barCodeCommandStruct.GetWidth(), this.m_objCapStruct.GetDefaultCharHeight(stationIndex), this.m_objCapStruct.GetDefaultCharWidth(stationIndex), this.m_objPrinterSetting.GetLineSpacing());
							statisticsPrintStruct.SetBarCodePrintedCount(1);
							this.m_objPrintStruct = (StatisticsPrintStruct)statisticsPrintStruct.Clone();
							this.PrintNormalBarCode(stationIndex, barCodeCommandStruct.GetCommand(), rotateMode, inTransaction);
							// Outside a transaction the statistics are recorded now. Inside one
							// they are added to the transaction and counted only when it prints.
							if (!inTransaction)
							{
								this.m_objServiceHelper.SetPrintData(statisticsPrintStruct);
							}
							else
							{
								this.m_aobjTransactionPrint[stationIndex].IncrementPrintData(statisticsPrintStruct);
							}
							statisticsPrintStruct = null;
						}
					}
				}
				else
				{
					// Image path: the checks match the print path, except that no initialization
					// check is made and no rotation is applied.
					int intStation = (int)station;
					int intSymbology = (int)symbology;
					int intAlignment = (int)alignment;
					int iTextPosition = (int)textPosition;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (intStation == 1)
					{
						throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					if (!this.GetCapBarCode(stationIndex))
					{
						throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
					}
					if (this.m_aobjPageMode[stationIndex] != null && this.m_aobjPageMode[stationIndex].IsPageMode() && !this.CheckPageModePrintBarcode(stationIndex))
					{
						throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
					}
					int iHeight = height;
					int iWidth = width;
					int num = intAlignment;
					this.CheckPrintBarCodeParameter(stationIndex, data, intSymbology, iHeight, iWidth, num, iTextPosition);
					int mapMode = this.m_objProperties.GetMapMode();
					if (mapMode != 1)
					{
						if (iHeight > 0)
						{
							iHeight = UnitConversion.ConvertMapToDot(height, mapMode, this.m_objCapStruct.GetPrintDpiY(stationIndex));
						}
						if (iWidth > 0)
						{
							iWidth = UnitConversion.ConvertMapToDot(width, mapMode, this.m_objCapStruct.GetPrintDpiX(stationIndex));
						}
						if (num > 0)
						{
							num = UnitConversion.ConvertMapToDot(intAlignment, mapMode, this.m_objCapStruct.GetPrintDpiX(stationIndex));
						}
					}
					byte[] barCodeData = null;
					try
					{
						barCodeData = this.ConvertBarCodeData(data, intSymbology);
					}
					catch (PosControlException)
					{
						throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					if (this.m_aobjPageMode[stationIndex] != null && this.m_aobjPageMode[stationIndex].IsPageMode())
					{
						BaseBarCodeCommandCreator barCodeInstance = this.CreateBarCodeInstance(stationIndex, iHeight, iWidth, 0, iTextPosition, this.GetRotateModeFromPageModeDirection(stationIndex));
						this.ExecutePageModePrintBarcode(stationIndex, intSymbology, num, barCodeData, barCodeInstance);
					}
					else
					{
						// The creator is built with rotate mode 1, and false is passed for the
						// rotation-command flag.
						BarCodeCommandStruct barCodeCommandStruct = null;
						int mode = 1;
						bool asyncMode = false;
						try
						{
							BaseBarCodeCommandCreator barCodeInstance2 = this.CreateBarCodeInstance(stationIndex, iHeight, iWidth, num, iTextPosition, mode);
							barCodeCommandStruct = barCodeInstance2.CreateBarCodeCommand(intSymbology, barCodeData, asyncMode);
						}
						catch (PrintBarCodeException ex3)
						{
							throw new PosControlException(ex3.Message, ErrorCode.Illegal, ex3.GetErrorCode(), ex3);
						}
						catch (IllegalParameterException ex4)
						{
							throw new PosControlException(ex4.Message, (ErrorCode)(-1), ex4);
						}
						// The image struct takes the alignment, width and height from the created
						// command. The quiet zone is taken from the right margin only when the
						// image is not transparent.
						this.m_BarCodeImageStruct.SetAlignment(barCodeCommandStruct.GetAlignment());
						this.m_BarCodeImageStruct.SetWidth(barCodeCommandStruct.GetWidth());
						this.m_BarCodeImageStruct.SetHeight(barCodeCommandStruct.GetHeight());
						if (!this.m_BarCodeImageStruct.GetTransparent())
						{
							this.m_BarCodeImageStruct.SetQuietZone(barCodeCommandStruct.GetRightMargin());
						}
						// The image is rendered into the shared m_BarCodeImageStruct instead of
						// being sent to the printer.
						BarCodeQRImageCreator barCodeQRImageCreator = new BarCodeQRImageCreator();
						barCodeQRImageCreator.SetBarCodeImageStruct(this.m_BarCodeImageStruct);
						barCodeQRImageCreator.CreateBarCodeImage(barCodeData, intSymbology);
					}
				}
				}
				finally
				{
				// Cleared on every exit, including errors, so a failed receipt barcode does not
				// leave later output marked.
				this.m_IsWriteToEJ = false;
				}
			}
		}
		/// <summary>
		/// Checks barcode height, width and alignment against the station's limits, working in the
		/// current map-mode units. It throws an illegal-parameter error naming the first argument
		/// found out of range.
		/// </summary>
		protected override void CheckBarCodeSize(int iStationIndex, int iHeight, int iWidth, int iAlignment, int iRotateMode)
		{
			if (iHeight <= 0)
			{
				throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			if (iWidth <= 0)
			{
				throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// Negative alignments are accepted only as -1, -2 or -3. Every other negative value is
			// rejected.
			if (iAlignment < 0 && iAlignment != -1 && iAlignment != -2 && iAlignment != -3)
			{
				throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			int lineWidth = base.GetLineWidth(iStationIndex, true);
			int num = base.GetMaxPageHeight(iStationIndex, true);
			// For rotate modes 257 and 258 the line width and page height swap roles, so width and
			// alignment are checked against the page height.
			if (iRotateMode == 257 || iRotateMode == 258)
			{
				int pageHeight = num;
				num = lineWidth;
				lineWidth = pageHeight;
			}
			// Most symbologies are limited to 255 dots of height. The listed codes may instead use
			// the station's whole maximum page height, for example 1662 or 831 dots.
			int maxBarCodeHeight = 255;
			bool bUseMaxPageHeight = false;
			switch (m_iBarCodeSymbology)
			{
			case 133:
			case 134:
			case 201:
			case 202:
			case 501:
			case 502:
			case 503:
			case 504:
			case 505:
			case 508:
			case 509:
			case 510:
			case 13172837:
			case 13172838:
			case 13172839:
			case 13172840:
			case 13172856:
			case 13172867:
			case 13172868:
			case 13172869:
			case 13172870:
			case 13173242:
			case 13173243:
			case 13173244:
			case 13173245:
			case 13173246:
				bUseMaxPageHeight = true;
				break;
			}
			if (bUseMaxPageHeight)
			{
				maxBarCodeHeight = this.m_objCapStruct.GetMaxPageHeight(iStationIndex);
			}
			// Outside map mode 1 the height limit is converted from dots to map units, so that it
			// can be compared with the unconverted iHeight.
			int mapMode = this.m_objProperties.GetMapMode();
			if (mapMode != 1)
			{
				int printDpiY = this.m_objCapStruct.GetPrintDpiY(iStationIndex);
				maxBarCodeHeight = UnitConversion.ConvertDotToMap(maxBarCodeHeight, mapMode, printDpiY);
			}
			if (iHeight > maxBarCodeHeight)
			{
				throw new PosControlException("\"height\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			if (iWidth > lineWidth)
			{
				throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
			}
			// A positive alignment is a left offset. The barcode must fit after it (width + offset
			// ≤ line width), and the command setter must be able to build a left-margin command
			// for that offset.
			if (iAlignment > 0)
			{
				if (iAlignment > lineWidth)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if (iWidth + iAlignment > lineWidth)
				{
					throw new PosControlException("\"width\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
				if (this.m_aobjCommandSetter[iStationIndex].GetCommandLeftMargin(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}
			else if (iAlignment == -2 || iAlignment == -3)
			{
				// Alignments -2 and -3 need a non-empty alignment command from the setter. -1
				// needs no command check.
				if (this.m_aobjCommandSetter[iStationIndex].GetCommandAlignment(iAlignment, iStationIndex).Length == 0)
				{
					throw new PosControlException("\"alignment\" parameter is illegal.", ErrorCode.Illegal, 1004);
				}
			}
		}
		/// <summary>
		/// Turns a text string with escape sequences into printer bytes, using the station's
		/// configured analyzer class. It also records whether a response command is needed, whether
		/// feeding is needed, and the print statistics. Every error is rethrown as a
		/// PosControlException.
		/// </summary>
		protected override byte[] CreateNormalData(int iStationIndex, string strData, BasePrinterSetting objStartSetting, BasePrinterSetting objEndSetting)
		{
			byte[] result = new byte[0];
			try
			{
				string text = this.m_astrXmlNormalClass[iStationIndex];
				// The "_thermal" analyzer is used only when the data contains one of the two
				// tested sequences. Otherwise the class name is cut at "_thermal", so "X_thermal"
				// becomes "X".
				if (strData.IndexOf("\u001b|cA") == -1 && strData.IndexOf("\u001b|rA") == -1 && text.IndexOf("_thermal") != -1)
				{
					text = text.Substring(0, text.IndexOf("_thermal"));
				}
				// A new analyzer instance is created for each call, so no parse state carries over
				// between calls.
				BaseAnalyzeESCSequence baseAnalyzeESCSequence = (BaseAnalyzeESCSequence)this.CreateInstance(text, this.m_astrXmlNormalClassAssem[iStationIndex]);
				baseAnalyzeESCSequence.SetCommandCreator(this.m_aobjCommandSetter[iStationIndex]);
				baseAnalyzeESCSequence.SetDeviceCapability(this.m_objCapStruct);
				if (this.m_aobjSetBitmap[iStationIndex] != null)
				{
					baseAnalyzeESCSequence.SetImageInstance(this.m_aobjSetBitmap[iStationIndex]);
				}
				baseAnalyzeESCSequence.SetPrinterService(this);
				// The Unicode analyzers also need the device information file name and the shared
				// Unicode character control.
				if (baseAnalyzeESCSequence is UnicodeAnalyzeESCSequence)
				{
					((UnicodeAnalyzeESCSequence)baseAnalyzeESCSequence).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
					((UnicodeAnalyzeESCSequence)baseAnalyzeESCSequence).SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
				}
				if (baseAnalyzeESCSequence is UnicodeAnalyzeESCSequence_thermal)
				{
					((UnicodeAnalyzeESCSequence_thermal)baseAnalyzeESCSequence).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
					((UnicodeAnalyzeESCSequence_thermal)baseAnalyzeESCSequence).SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
				}
				// The current properties are passed in, and objEndSetting receives the settings in
				// effect after the data.
				result = baseAnalyzeESCSequence.CreatePrintCommand(strData, this.m_objProperties, objEndSetting);
				if (baseAnalyzeESCSequence.GetESCCommandIncluded())
				{
					this.m_bCreateResponseCommand = true;
				}
				// The start setting's buffer flag records whether the analyzer found that the data
				// needs a feed.
				objStartSetting.SetBuffer(baseAnalyzeESCSequence.GetNeedFeed());
				this.m_objPrintStruct = baseAnalyzeESCSequence.GetStatisticsPrintStruct();
				// Each call is counted as one printed line in the statistics.
				this.m_objPrintStruct.SetLinePrintedCount(1);
			}
			catch (PrinterCommandException ex)
			{
				throw new PosControlException(ex.GetMessage(), ErrorCode.Illegal, ex.GetErrorCode(), ex);
			}
			catch (IllegalParameterException ex2)
			{
				throw new PosControlException(ex2.Message, (ErrorCode)(-1), 0, ex2);
			}
			catch (Exception ex3)
			{
				throw new PosControlException(ex3.Message, (ErrorCode)(-1), 0, ex3);
			}
			return result;
		}
		/// <summary>
		/// Creates and configures the page-mode object for a station that has page-mode capability
		/// and stores it in m_aobjPageMode. Stations without the capability keep their current
		/// entry.
		/// </summary>
		protected override void InitializePageModeStation(int iStationIndex)
		{
			PrinterCommonProperties objProperties = this.m_objProperties;
			if (objProperties.GetCapStnPageMode(iStationIndex))
			{
				BasePageMode basePageMode = null;
				basePageMode = this.CreatePageModeInstance(this.m_astrXmlPageModeClass[iStationIndex], this.m_astrXmlPageModeClassAssem[iStationIndex]);
				try
				{
					basePageMode.InitializePageModeInstance(iStationIndex, objProperties);
					basePageMode.SetCommandCreator(this.m_aobjCommandSetter[iStationIndex]);
					basePageMode.SetDeviceCapability(this.m_objCapStruct);
					basePageMode.SetImageInstance(this.m_aobjSetBitmap[iStationIndex]);
					// The Unicode page-mode manager gets the same file name and character control
					// as the Unicode analyzers.
					if (basePageMode is UnicodePageModeManager)
					{
						((UnicodePageModeManager)basePageMode).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
						((UnicodePageModeManager)basePageMode).SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
					}
					// If the service link is rejected with IllegalParameterException, the error is
					// ignored and the page-mode object is still stored.
					try
					{
						basePageMode.SetPrinterService(this);
					}
					catch (IllegalParameterException)
					{
					}
					// Only station 1 receives the slip emphasis value.
					if (iStationIndex == 1)
					{
						basePageMode.SetEmphasis(this.m_iSlipEmphasis);
					}
				}
				catch (IllegalParameterException ex)
				{
					throw new PosControlException(ex.Message, (ErrorCode)(-1), 0, ex);
				}
				this.m_aobjPageMode[iStationIndex] = basePageMode;
			}
		}
		/// <summary>
		/// Switches a station's rotation. Any pending 90-degree rotated data is sent first, and the
		/// old rotate object is dropped. A new rotate object is created when the masked mode is not
		/// 1. Both the rotate object and the printer setting are then given the new mode.
		/// </summary>
		protected override void ExecuteRotatePrint(int iStationIndex, int iRotateMode, bool bAsyncMode)
		{
			// -12289 clears the bits worth 4096 and 8192 and keeps the rest. For example, 4353
			// becomes 257, while 1 stays 1.
			int num = iRotateMode & -12289;
			if (this.m_aobjRotatePrint[iStationIndex] != null)
			{
				if (this.m_aobjRotatePrint[iStationIndex].IsRotate90())
				{
					// Station 1 rotated printing is refused when the slip print side is 2.
					if (iStationIndex == 1 && this.m_objProperties.GetSlpPrintSide() == 2)
					{
						throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003);
					}
					if (this.m_aobjRotatePrint[iStationIndex].GetRotateData().Length > 0)
					{
						ByteArray byteArray = new ByteArray();
						byteArray.Append(this.m_aobjRotatePrint[iStationIndex].GetRotateData());
						BasePrinterSetting basePrinterSetting = this.m_aobjRotatePrint[iStationIndex].GetStartSetting();
						BasePrinterSetting printerSetting = this.m_objPrinterSetting.GetPrinterSetting(iStationIndex);
						// The start setting is marked as buffered and the current setting as not
						// buffered before the data is queued.
						basePrinterSetting.SetBuffer(true);
						printerSetting.SetBuffer(false);
						// The independent-property flags are combined with the differences between
						// the rotate object's setting and the current one. When any flag is set,
						// the commands needed to restore the current setting follow the rotated
						// data.
						long iCompareFlags = this.m_objPrinterSetting.GetIndependentProperties();
						iCompareFlags |= this.m_aobjRotatePrint[iStationIndex].GetPrintSetting().CompareProperties(printerSetting);
						if (iCompareFlags != 0L)
						{
							byteArray.Append(this.m_aobjCommandSetter[iStationIndex].GetAppendedCommand(iCompareFlags, printerSetting));
						}
						this.m_objPrintStruct = this.m_aobjRotatePrint[iStationIndex].GetStatisticsPrintStruct();
						// Inside a transaction the rotated data is added to it. Otherwise it is
						// sent now.
						if (this.m_aobjTransactionPrint[iStationIndex] != null)
						{
							this.AddTransactionData(iStationIndex, byteArray.GetBytes(), basePrinterSetting, printerSetting);
						}
						else
						{
							OutputDataStruct outputDataStruct = new OutputDataStruct();
							outputDataStruct.SetDataInformation(byteArray.GetBytes(), basePrinterSetting, printerSetting, true);
							if (this.m_aobjRotatePrint[iStationIndex].GetESCCommandIncluded())
							{
								this.m_bCreateResponseCommand = true;
							}
							try
							{
								base.SendOutputData(outputDataStruct, bAsyncMode, true, false);
								this.SetPrintedData(this.m_objPrintStruct);
							}
							catch (PosControlException ex)
							{
								// If sending fails, the rotated data is restored with
								// UndoRotateData before the error is rethrown, and the finally
								// block still clears m_objPrintStruct.
								this.m_aobjRotatePrint[iStationIndex].UndoRotateData();
								throw ex;
							}
							finally
							{
								this.m_objPrintStruct = null;
							}
						}
					}
				}
				// After any pending data is handled, the old rotate object is flushed and
				// released, whether or not it was rotating 90 degrees.
				this.m_aobjRotatePrint[iStationIndex].FlushRotateData();
				this.m_aobjRotatePrint[iStationIndex] = null;
			}
			// A masked mode of 1 leaves the station without a rotate object.
			if (1 != num)
			{
				try
				{
					this.m_aobjRotatePrint[iStationIndex] = (BaseRotatePrint)this.CreateInstance(this.m_astrXmlRotateClass[iStationIndex], this.m_astrXmlRotateClassAssem[iStationIndex]);
				}
				catch (Exception ex2)
				{
					throw new PosControlException(ex2.Message, (ErrorCode)(-1), 0, ex2);
				}
				if (this.m_aobjRotatePrint[iStationIndex] is UnicodeRotatePrint)
				{
					((UnicodeRotatePrint)this.m_aobjRotatePrint[iStationIndex]).SetDeviceInfoFileName(this.GetDeviceInfoFileName());
					((UnicodeRotatePrint)this.m_aobjRotatePrint[iStationIndex]).SetUnicodeCharacterControl(this.m_objUnicodeCharacterControl);
				}
				try
				{
					this.m_aobjRotatePrint[iStationIndex].SetCommandCreator(this.m_aobjCommandSetter[iStationIndex]);
					this.m_aobjRotatePrint[iStationIndex].SetDeviceCapability(this.m_objCapStruct);
					this.m_aobjRotatePrint[iStationIndex].SetImageInstance(this.m_aobjSetBitmap[iStationIndex]);
					this.m_aobjRotatePrint[iStationIndex].SetPrinterService(this);
				}
				catch (IllegalParameterException ex3)
				{
					throw new PosControlException(ex3.Message, (ErrorCode)(-1), 0, ex3);
				}
				// The new rotate object starts from the station's current printer setting.
				this.m_aobjRotatePrint[iStationIndex].SetStartSetting(this.m_objPrinterSetting.GetPrinterSetting(iStationIndex));
				if (iStationIndex == 1)
				{
					this.m_aobjRotatePrint[iStationIndex].SetSlipEmphasis(this.m_iSlipEmphasis);
				}
			}
			if (this.m_aobjRotatePrint[iStationIndex] != null)
			{
				// The rotate object gets the unmasked mode, while the printer setting gets the
				// masked one.
				this.m_aobjRotatePrint[iStationIndex].SetMode(iRotateMode);
			}
			this.m_objPrinterSetting.SetRotationMode(num);
		}
		/// <summary>
		/// Prints text on a station, under the instance lock. The text is routed to page-mode,
		/// normal or sideways printing depending on the station's current state.
		/// </summary>
		public override void PrintNormal(PrinterStation station, string strData)
		{
			lock (this)
			{
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}
				// While a barcode image is being collected, printing is refused with a state error
				// after the usual open, station and null checks.
				if (this.m_BarCodeImageStruct == null)
				{
					int intStation = (int)station;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (strData == null)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					string text = strData;
					// For character sets 254 and 255, the string is first converted to bytes with
					// the binary conversion setting. Each byte then becomes one character from 0
					// to 255, so the later steps see raw byte values.
					if (254 == base.CharacterSet || 255 == base.CharacterSet)
					{
						byte[] bytes = null;
						try
						{
							bytes = base.ConvertStringToBytes(strData, this.m_iBinaryConversion);
						}
						catch (PosControlException)
						{
							throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
						}
						char[] array = new char[bytes.Length];
						for (int i = 0; i < array.Length; i++)
						{
							array[i] = (char)(bytes[i] & 255);
						}
						text = new string(array);
					}
					// Line endings and characters are replaced before the native conversion runs.
					// ValidateData does only the line-ending step.
					text = this.ReplaceCRLF(text);
					text = this.ReplaceCharacter(text);
					text = NativeAdditionalProcessingModule.ConvertText(text);
					bool rotate90 = false;
					bool inTransaction = false;
					bool pageMode = false;
					// 90-degree rotation takes priority: when it is active, neither page mode nor
					// transaction buffering is used.
					if (this.m_aobjRotatePrint[stationIndex] != null && this.m_aobjRotatePrint[stationIndex].IsRotate90())
					{
						rotate90 = true;
					}
					if (!rotate90 && this.m_aobjPageMode[stationIndex] != null && this.m_aobjPageMode[stationIndex].IsPageMode())
					{
						pageMode = true;
					}
					if (!rotate90 && this.m_aobjTransactionPrint[stationIndex] != null)
					{
						inTransaction = true;
					}
					if (pageMode)
					{
						this.ExecutePageModePrint(stationIndex, text);
					}
					else if (!rotate90)
					{
						this.ExecuteNormalPrint(stationIndex, text, inTransaction, true, false);
					}
					else
					{
						this.ExecuteSidewayPrint(stationIndex, text);
					}
				}
				else
				{
					// This branch always throws, either the illegal-parameter error for null data
					// or the state error.
					int intStation = (int)station;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (strData == null)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
				}
				// Reached only on success. An exception in the branches above leaves m_IsWriteToEJ
				// as it was.
				this.m_IsWriteToEJ = false;
			}
		}
		/// <summary>
		/// Prepares text the same way as PrintNormal, but always sends it as normal output, without
		/// page mode, rotation or transactions. The send is wrapped in immediate-request handling
		/// on the async thread.
		/// </summary>
		public override void PrintImmediate(PrinterStation station, string strData)
		{
			lock (this)
			{
				if (station == PrinterStation.Receipt)
				{
					this.m_IsWriteToEJ = true;
				}
				if (this.m_BarCodeImageStruct == null)
				{
					int intStation = (int)station;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (strData == null)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					string text = strData;
					if (254 == base.CharacterSet || 255 == base.CharacterSet)
					{
						byte[] bytes = null;
						try
						{
							bytes = base.ConvertStringToBytes(strData, this.m_iBinaryConversion);
						}
						catch (PosControlException)
						{
							throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
						}
						char[] array = new char[bytes.Length];
						for (int i = 0; i < array.Length; i++)
						{
							array[i] = (char)(bytes[i] & 255);
						}
						text = new string(array);
					}
					text = this.ReplaceCRLF(text);
					text = this.ReplaceCharacter(text);
					text = NativeAdditionalProcessingModule.ConvertText(text);
					// The async thread is told an immediate request is starting, within the XML
					// transmit timeout. The finally block ends the request even if printing fails.
					this.m_objAsyncThread.WaitImmediateRequest(true, this.m_lXmlTransmitTimeout);
					try
					{
						// The last argument marks the output as immediate. The transaction
						// argument is false.
						this.ExecuteNormalPrint(stationIndex, text, false, true, true);
					}
					finally
					{
						this.m_objAsyncThread.WaitImmediateRequest(false, this.m_lXmlTransmitTimeout);
					}
				}
				else
				{
					int intStation = (int)station;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (strData == null)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
				}
				this.m_IsWriteToEJ = false;
			}
		}
		/// <summary>
		/// Checks whether text could be printed on a station without printing it, by running the
		/// station's analyzer in validation mode against the current printer setting.
		/// </summary>
		public override void ValidateData(PrinterStation station, string strData)
		{
			lock (this)
			{
				if (this.m_BarCodeImageStruct == null)
				{
					int intStation = (int)station;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (strData == null)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					string text = strData;
					if (254 == base.CharacterSet || 255 == base.CharacterSet)
					{
						byte[] bytes = null;
						try
						{
							bytes = base.ConvertStringToBytes(strData, this.m_iBinaryConversion);
						}
						catch (PosControlException)
						{
							throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
						}
						char[] array = new char[bytes.Length];
						for (int i = 0; i < array.Length; i++)
						{
							array[i] = (char)(bytes[i] & 255);
						}
						text = new string(array);
					}
					text = this.ReplaceCRLF(text);
					try
					{
						string normalClassName = this.m_astrXmlNormalClass[stationIndex];
						// Same "_thermal" rule as CreateNormalData, but Replace removes every
						// occurrence instead of cutting at the first one.
						if (strData.IndexOf("\u001b|cA") == -1 && strData.IndexOf("\u001b|rA") == -1 && normalClassName.IndexOf("_thermal") != -1)
						{
							normalClassName = normalClassName.Replace("_thermal", "");
						}
						BaseAnalyzeESCSequence baseAnalyzeESCSequence = (BaseAnalyzeESCSequence)this.CreateInstance(normalClassName, this.m_astrXmlNormalClassAssem[stationIndex]);
						baseAnalyzeESCSequence.SetCommandCreator(this.m_aobjCommandSetter[stationIndex]);
						baseAnalyzeESCSequence.SetDeviceCapability(this.m_objCapStruct);
						if (this.m_aobjSetBitmap[stationIndex] != null)
						{
							baseAnalyzeESCSequence.SetImageInstance(this.m_aobjSetBitmap[stationIndex]);
						}
						baseAnalyzeESCSequence.SetPrinterService(this);
						// The analyzer is given the station's current setting for the validation
						// and is detached from it afterwards. If validation throws, that second
						// call is skipped.
						BasePrinterSetting printerSetting = this.m_objPrinterSetting.GetPrinterSetting(stationIndex);
						baseAnalyzeESCSequence.SetDevicePrintersetting(printerSetting);
						baseAnalyzeESCSequence.ValidateData(text, this.m_objProperties, printerSetting);
						baseAnalyzeESCSequence.SetDevicePrintersetting(null);
					}
					catch (PrinterCommandException ex)
					{
						// Printer command errors keep their own error code and extended code,
						// instead of the fixed Illegal code used elsewhere.
						throw new PosControlException(ex.GetMessage(), (ErrorCode)ex.GetErrorCode(), ex.GetErrorCodeExtended());
					}
					catch (Exception ex2)
					{
						throw new PosControlException(ex2.Message, (ErrorCode)(-1), 0, ex2);
					}
				}
				else
				{
					int intStation = (int)station;
					base.CheckOpenClaimEnable();
					int stationIndex = this.GetStationIndex(intStation);
					if (strData == null)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
				}
			}
		}
		/// <summary>
		/// Stores logo text for location 1 or 2 on every station's command setter, after the same
		/// character-set conversion and replacements as PrintNormal.
		/// </summary>
		public override void SetLogo(PrinterLogoLocation location, string strData)
		{
			lock (this)
			{
				if (this.m_BarCodeImageStruct == null)
				{
					base.CheckOpenClaimEnable();
					int num = (int)location;
					// Only locations 1 and 2 are accepted.
					if (num < 1 || num > 2)
					{
						throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					// The logo text may not contain either of the two tested sequences, and null
					// is rejected.
					if (strData == null || strData.IndexOf("\u001b|tL") != -1 || strData.IndexOf("\u001b|bL") != -1)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					string text = strData;
					if (254 == base.CharacterSet || 255 == base.CharacterSet)
					{
						byte[] bytes = null;
						try
						{
							bytes = base.ConvertStringToBytes(strData, this.m_iBinaryConversion);
						}
						catch (PosControlException)
						{
							throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
						}
						char[] array = new char[bytes.Length];
						for (int i = 0; i < array.Length; i++)
						{
							array[i] = (char)(bytes[i] & 255);
						}
						text = new string(array);
					}
					text = this.ReplaceCRLF(text);
					text = this.ReplaceCharacter(text);
					int commandSetterCount = this.m_aobjCommandSetter.Length;
					// Each non-null command setter gets the same logo. A failure on one setter
					// stops the loop, so setters later in the array are not updated.
					for (int j = 0; j < commandSetterCount; j++)
					{
						if (this.m_aobjCommandSetter[j] != null)
						{
							try
							{
								this.m_aobjCommandSetter[j].SetLogo(num, text);
							}
							catch (IllegalParameterException ex)
							{
								throw new PosControlException(ex.GetMessage(), (ErrorCode)(-1), 0, ex);
							}
						}
					}
				}
				else
				{
					// In barcode-image mode the parameters are still checked, and then the state
					// error is always thrown.
					base.CheckOpenClaimEnable();
					int num = (int)location;
					if (num < 1 || num > 2)
					{
						throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					if (strData == null || strData.IndexOf("\u001b|tL") != -1 || strData.IndexOf("\u001b|bL") != -1)
					{
						throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
				}
			}
		}
		/// <summary>
		/// Handles two model-specific DirectIO commands and passes every other command to the
		/// parent, all under the instance lock.
		/// </summary>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			lock (this)
			{
				base.CheckOpenClaimEnable();
				// Command 201 marks output as receipt output until the finally block clears it.
				if (command == 201)
				{
					this.m_IsWriteToEJ = true;
				}
				try
				{
					// A null object is rejected for every command, including those passed to the
					// parent.
					if (obj == null)
					{
						throw new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
					}
					// 1200 plays a melody using data and obj, and 1500 sets the bitmap printing
					// type from data.
					switch (command)
					{
					case 1200:
						base.SoundMeldy(data, obj);
						return;
					case 1500:
						base.SetBitmapPrintingType(data);
						return;
					}
					base.DirectIO(command, ref data, ref obj);
				}
				finally
				{
					this.m_IsWriteToEJ = false;
				}
			}
		}
		/// <summary>
		/// Reloads the Unicode module with the same file name, blank set and code-page list as
		/// InitializeUsingCommand, but ignores a failed load and does not reconfigure the receipt
		/// station.
		/// </summary>
		protected override void UpdateUsingCommand()
		{
			int[] flexibleOnlyCodepage = this.m_objExFontHelper.GetFlexibleOnlyCodepage(0);
			int[] array;
			if (flexibleOnlyCodepage != null)
			{
				array = new int[flexibleOnlyCodepage.Length + 2];
				for (int i = 0; i < flexibleOnlyCodepage.Length; i++)
				{
					array[i] = flexibleOnlyCodepage[i];
				}
			}
			else
			{
				array = new int[2];
			}
			array[array.Length - 2] = 255;
			array[array.Length - 1] = 254;
			UnicodeByteArray.EnabledModule(this.GetDeviceInfoFileName(), this.m_objExFontHelper.GetExtendedBlankSet(), array);
		}
		/// <summary>
		/// Completes initialization after the printer reports it. It re-enables a deferred device,
		/// refreshes statistics, and resets the Unicode settings for the two-byte type before
		/// ending the initialize state with the event's reset count.
		/// </summary>
		public override void NotifyInitComplete(PrinterInitializeEvent event_Renamed)
		{
			// When the core version string is "false", an enable request made during
			// initialization is carried out now, and the service is marked as initialized.
			if ("false" == jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion())
			{
				if (this.m_bDuringDeviceEnabled)
				{
					this.EnableDevice();
					this.m_bDuringDeviceEnabled = false;
				}
				this.m_bInitialized = true;
			}
			if (this.m_bXmlSupportStats)
			{
				this.m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());
				this.m_objServiceHelper.SaveStatisticsData(false);
				// If both the printer and the stored statistics have non-empty serial numbers that
				// differ, the statistics instance is rebuilt for the printer's serial number and
				// firmware version.
				if (this.m_objPrinterInit.GetSerialNo() != null && this.m_objPrinterInit.GetSerialNo().Length > 0 && this.m_objServiceHelper.GetDeviceSerialNumber() != null && this.m_objServiceHelper.GetDeviceSerialNumber().Length > 0 && !this.m_objServiceHelper.GetDeviceSerialNumber().Equals(this.m_objPrinterInit.GetSerialNo()))
				{
					this.m_objServiceHelper.DeleteStatisticsInstance();
					this.m_objServiceHelper.CreateDataStruct(this.m_strXmlStatisticsClass, this.m_strXmlStatisticsClassAssem, this.m_objPrinterInit.GetSerialNo(), this.m_objPrinterInit.GetFirmVersion(), this.m_objPortInitStruct.GetPortType(), this.m_strPhysicalDeviceName);
					this.m_objServiceHelper.CreateStatisticsInstance(this.m_objPort);
				}
			}
			// When the reset count is at or below m_iResetCounter, only the Unicode settings are
			// reset. Otherwise the device-setting snapshot is refreshed first.
			if (event_Renamed.GetResetCount() <= this.m_iResetCounter)
			{
				if (this.m_objDeviceSetting != null && this.m_objPrinterSetting != null)
				{
					// Type 2 uses international character 8. Types 4 and 16 use 0 or 15 depending
					// on the ICS-matching flag set in InitializeServiceSetting. All other types
					// use 0, and every type sets the kanji mode to -1.
					int num = (int)this.m_objPrinterInit.GetDeviceSetting(2);
					switch (num)
					{
					case 2:
						this.m_objPrinterSetting.SetInternationalCharForUnicode(8);
						this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					case 4:
					case 16:
						if (this.m_bXMLDefalutICSMatchingUnicodeModule)
						{
							this.m_objPrinterSetting.SetInternationalCharForUnicode(0);
						}
						else
						{
							this.m_objPrinterSetting.SetInternationalCharForUnicode(15);
						}
						this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					default:
						this.m_objPrinterSetting.SetInternationalCharForUnicode(0);
						this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					}
				}
			}
			else if (this.m_objDeviceSetting != null)
			{
				// A higher reset count means the printer was reset again, so the snapshot taken in
				// UpdateProperties is refreshed before the Unicode values are set.
				this.m_objDeviceSetting.UpdateProperties(null);
				if (this.m_objPrinterSetting != null)
				{
					int num = (int)this.m_objPrinterInit.GetDeviceSetting(2);
					switch (num)
					{
					case 2:
						this.m_objPrinterSetting.SetInternationalCharForUnicode(8);
						this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					case 4:
					case 16:
						if (this.m_bXMLDefalutICSMatchingUnicodeModule)
						{
							this.m_objPrinterSetting.SetInternationalCharForUnicode(0);
						}
						else
						{
							this.m_objPrinterSetting.SetInternationalCharForUnicode(15);
						}
						this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					default:
						this.m_objPrinterSetting.SetInternationalCharForUnicode(0);
						this.m_objPrinterSetting.SetKanjiModeForUnicode(-1);
						break;
					}
				}
			}
			// The initialize state ends on every path, with the reset count from the event.
			this.m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());
		}
	}
}
