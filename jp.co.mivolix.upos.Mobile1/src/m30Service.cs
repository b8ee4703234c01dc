/*
 * Defines the POS printer service object for one model, registered through the ServiceObject
 * attribute for printer service version 1.12. The constructor fills in the description and name
 * strings. The overrides configure only station 0: a near-end sensor, a fixed head-to-cutter
 * distance, and line characters, line width and page-mode area derived from device settings. After
 * these, UpdateProperties clones a device-setting snapshot and refreshes the line-to-paper-cut
 * values.
 */
using System;
using System.Drawing;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.Mobile1.pntr.prop;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.Mobile1.pntr    
{
	/// <summary>
	/// 説明　：シリアル Printer サービスクラスです。
	/// </summary>
	[Microsoft.PointOfService.ServiceObject
		(Microsoft.PointOfService.DeviceType.PosPrinter, "TM-m30", "MIVOLIX TM-m30", 1, 12)]
	public class m30Service : Mobile1Service
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <remarks>
		/// Serviceクラスのインスタンス生成時に呼び出されるコンストラクタです。
		/// 各プロパティの初期化を行います。
		/// </remarks>
		public m30Service() 
		{
			// サービスオブジェクト説明
			this.CommonProperties.ServiceObjectDescription
				= "TM-m30 Printer JavaPOS Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2015";

			// デバイス説明
			this.CommonProperties.DeviceDescription = "MIVOLIX TM-m30 Printer";

			// デバイス名
			this.CommonProperties.DeviceName = "TM-m30";

			this.m_objServiceHelper.m_iDevelopmentStart = 2015;
		}

		protected override void InitializeNearEndSensor()
		{
			// Only station index 0 is configured, and both the near-end capability and the
			// near-end state are set to true.
			int iStation = 0;

			this.m_objProperties.SetCapStnNearEndSensor(true, iStation);
			this.m_objProperties.SetStnNearEnd(true, iStation);
		}

		protected override void InitializeHeadToCutter()
		{
			int iStation = 0;

			m_objCapStruct.SetDistanceHeadToCutter(116, iStation);
		}

		protected override void UpdateProperties()
		{
			// When the flexible font replaces the built-in one, the extension-font update handles
			// all properties and the rest of this method is skipped.
			if(this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				UpdatePropertiesByExtentionFont();
				return;
			}

			PrinterCommonProperties objProp = this.m_objProperties;

			int iStation = 0;

			int iCharacterSet = (int)this.m_objPrinterInit.GetDeviceSetting(2);
			if(this.m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || this.m_objExFontHelper.IsExtendCodepageAvailable())
			{
				SetCharacterSetPropertiesByExtentionFont(iCharacterSet);
			}
			else
			{
				SetCharacterSetProperties(iCharacterSet);
			}

			int iPaperSize = (int)this.m_objPrinterInit.GetDeviceSetting(3);

			int iMaxPageHeight = 1200;

			m_objCapStruct.SetMaxPageHeight(iMaxPageHeight, iStation);

			// Only the low 16 bits are used, divided by 100; for example, a low word of 5800 gives
			// 58 and selects the first case, while any other result falls to the default branch.
			int iPaperWidth = (iPaperSize & 0xffff) / 100;

			int iPaperPx = 576;

			switch(iPaperWidth)
			{
				case 58:
				    iPaperPx = 420;
					// When the stored XML paper size differs from the detected width, the font
					// index is reset to 1, which yields 42 characters below.
					if (m_iXmlRecPaperSize != iPaperWidth) {
						m_aobjStationSetting[iStation].SetFontIndex(1);
					}
					if(m_aobjStationSetting[iStation].GetFontIndex() == 0){
						objProp.SetStnLineChars(35, iStation);
					}else if(m_aobjStationSetting[iStation].GetFontIndex() == 2){
						objProp.SetStnLineChars(46, iStation);
					}else{
						objProp.SetStnLineChars(42, iStation);
					}
					objProp.SetStnLineCharsList(new int[] { 35, 42, 46 }, iStation);
					objProp.SetStnSidewaysMaxLines(14, iStation);
					break;
				case 80:
				default:
				    iPaperPx = 576;
					if (m_iXmlRecPaperSize != iPaperWidth) {
						m_aobjStationSetting[iStation].SetFontIndex(0);
					}
					// Font index 1 gives 57 characters, index 2 gives 64 and any other index gives
					// 48, so the reset to 0 above yields 48.
					if(m_aobjStationSetting[iStation].GetFontIndex() == 1){
						objProp.SetStnLineChars(57, iStation);
					}else if(m_aobjStationSetting[iStation].GetFontIndex() == 2){
						objProp.SetStnLineChars(64, iStation);
					}else{
						objProp.SetStnLineChars(48, iStation);
					}
					objProp.SetStnLineCharsList(new int[] { 48, 57, 64 }, iStation);
					objProp.SetStnSidewaysMaxLines(19, iStation);
					break;
			}

			// Set prop
			objProp.SetStnLineWidth(iPaperPx, iStation);
			// The page-mode area is the paper's pixel width by the fixed height of 1200, for
			// example 420 x 1200 for width 58.
			objProp.SetPageModeArea(new Size(iPaperPx, iMaxPageHeight), iStation);

			this.UpdateSidewaysMaxLines(iStation);
			this.UpdateSidewaysMaxChars(iStation);

			// Set all independent bits
			long lIndependentBit = 1280L;

			this.m_objPrinterSetting.SetIndependentProperties(lIndependentBit);

			this.m_objPrinterSetting.SetBuffer(false);
			this.m_objPrinterSetting.SetFontTypeface(0);
			this.m_objPrinterSetting.SetFontTypefaceName("");
			this.m_objPrinterSetting.SetIncludeEscSequence(0);

			this.m_objPrinterSetting.SetStation(iStation);

			// The device setting is cloned only after all the printer-setting calls above, so it
			// is taken from these values.
			this.m_objDeviceSetting = (BasePrinterSetting) this.m_objPrinterSetting.Clone();

			// FontTypeface変更用の設定値
			this.m_objDeviceSetting.UpdateProperties(null);

			// Any exception from SetLineChars is discarded, so UpdateRecLinesToPaperCut still
			// runs.
			try
			{
				this.SetLineChars(0, objProp.GetStnLineChars(iStation));
			}
			catch(Exception) 
			{
			}

			this.UpdateRecLinesToPaperCut();
		}
	}
}
