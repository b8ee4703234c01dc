/*
 * Printer service object for one receipt printer model. It builds on the inherited printer service
 * and overrides how receipt station 0 is sized and described. Two sources drive the settings.
 * Before the device is queried, the XML two-byte character flag and paper size are used;
 * afterwards, device settings 2 and 3 are read through m_objPrinterInit. Each override runs the
 * base step first and then replaces line characters, line width, page-mode area, print DPI, page
 * height or font metrics for the model and paper found. The command-setup steps end by handing the
 * capability struct to the command setter and recomputing the sideways limits.
 */
using System.Drawing;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.pntr.cmd;
// The unversioned core holds no T88IIIService: 019's, on core v1_14_0001T1, with that core's font structure.
using T88IIIService = jp.co.mivolix.upos.T88V.pntr.T88IIIService;
using CharacterInformationStruct = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd.CharacterInformationStruct;

namespace jp.co.mivolix.upos.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-T88IIIX", "MIVOLIX TM-T88IIIX", 1, 12)]
	public class T88IIIXService:T88IIIService 
	{

		public T88IIIXService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T88IIIX Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2001-2017";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T88IIIX Printer";
			CommonProperties.DeviceName = "TM-T88IIIX";
			m_objServiceHelper.m_iDevelopmentStart = 2006;
		}

		/// <summary>
		/// Changes nothing unless the XML two-byte flag is 1. Paper size 58 then gives 34
		/// characters per line (choices 34 and 41), width 416, a 416x1200 page-mode area and 24x24
		/// two-byte characters. Any other size gives 42 (42 or 56), width 512 and a 512x831 area,
		/// and leaves the two-byte metrics as the base step set them.
		/// </summary>
		protected override void InitializeReceiptProperties() {
			// call common processing
			base.InitializeReceiptProperties();

			// The receipt station is index 0 in every method of this class.
			int iStationIndex = 0;

			// set 2byte
			if (m_iXmlTwoByteCharacter == 1) {
				if (m_iXmlRecPaperSize == 58) {
					m_objProperties.SetStnLineChars(34, iStationIndex);
					m_objProperties.SetStnLineCharsList(new int[]{34,41}, iStationIndex);
					m_objProperties.SetStnLineWidth(416, iStationIndex);
					m_objProperties.SetPageModeArea(new Size(416, 1200), iStationIndex);
					m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
					m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
				}
				else {
					m_objProperties.SetStnLineChars(42, iStationIndex);
					m_objProperties.SetStnLineCharsList(new int[]{42,56}, iStationIndex);
					m_objProperties.SetStnLineWidth(512, iStationIndex);
					m_objProperties.SetPageModeArea(new Size(512,831), iStationIndex);
				}
			}
		}


		/// <summary>
		/// After the base step, reads the model and paper settings from the initialized printer
		/// and, for model value 2 only, resizes station 0 to match the paper.
		/// </summary>
		protected override void UpdateProperties()
		{
			// call common processing
			base.UpdateProperties();

			// model
			int	iModelID = (int)m_objPrinterInit.GetDeviceSetting(2);

			// Paper	width
			int iPaperSize = (int)m_objPrinterInit.GetDeviceSetting(3);
			// Keeps the low 16 bits and drops the last two digits, so 5800 becomes 58 and 8000
			// becomes 80.
			int iPaperWidth = (iPaperSize & 0xFFFF) / 100;
			
			// station
			int iStationIndex = 0;

			// In the case of twobyte model
			if (iModelID == 2) {
				// Paper 58 gives 34 or 41 characters, width 416 and a 416x1200 area; any other
				// width gives 42 or 56, width 512 and a 512x831 area.
				if (iPaperWidth == 58) {
					// A LineChars value already in the new list is kept; anything else falls back
					// to the first entry, so 56 on paper 58 becomes 34.
					switch(m_objProperties.GetStnLineChars(iStationIndex)) {
						case 34:
						case 41:
						break;
						default:
							m_objProperties.SetStnLineChars(34, iStationIndex);
							break;
					}

					m_objProperties.SetStnLineCharsList(new int[]{34,41}, iStationIndex);
					m_objProperties.SetStnLineWidth(416, iStationIndex);
					m_objProperties.SetPageModeArea(new Size(416, 1200), iStationIndex);
				}
				else {
					switch(m_objProperties.GetStnLineChars(iStationIndex)) {
						case 42:
						case 56:
						break;
						default:
							m_objProperties.SetStnLineChars(42, iStationIndex);
							break;
					}

					m_objProperties.SetStnLineCharsList(new int[]{42,56}, iStationIndex);
					m_objProperties.SetStnLineWidth(512, iStationIndex);
					m_objProperties.SetPageModeArea(new Size(512,831), iStationIndex);
				}
			} // In the case of twobyte model
		}


		/// <summary>
		/// Does the same sizing for model values other than 2, comparing its paper argument with
		/// 58. Paper 58 gives 30 characters (30 or 40), width 360, 12 sideways lines and a 360x831
		/// area. Other sizes give 42 (42 or 56), width 512, 17 sideways lines and a 512x831 area.
		/// </summary>
		protected override void SetCharInfo(int PaperSize) {

			// station
			int stationIndex = 0;

			// model
			int	iModelID = (int)m_objPrinterInit.GetDeviceSetting(2);

			// In the case of non-twobyte model
			if (iModelID != 2) {
				if (PaperSize == 58) {
					switch (m_objProperties.GetStnLineChars(stationIndex)) {
						case 30:
						case 40:
						break;
						default:
							m_objProperties.SetStnLineChars(30, stationIndex);
							break;
					}
					m_objProperties.SetStnLineCharsList(new int[]{30,40}, stationIndex);
					m_objProperties.SetStnLineWidth(360, stationIndex);
					m_objProperties.SetStnSidewaysMaxLines(12, stationIndex);
					m_objProperties.SetPageModeArea(new Size(360, 831), stationIndex);
				}
				else {
					switch(m_objProperties.GetStnLineChars(stationIndex)) {
						case 42:
						case 56:
						break;
						default:
							m_objProperties.SetStnLineChars(42, stationIndex);
							break;
					}
					m_objProperties.SetStnLineCharsList(new int[]{42,56}, stationIndex);
					m_objProperties.SetStnLineWidth(512, stationIndex);
					m_objProperties.SetStnSidewaysMaxLines(17, stationIndex);
					m_objProperties.SetPageModeArea(new Size(512,831), stationIndex);
				}
			} // In the case of non-twobyte model
		}


		protected override void InitializeRecUsingCommand()
		{
			// call common processing
			base.InitializeRecUsingCommand();

			// station
			int iStationIndex = 0;
			
			// character 2 byte
			int iCharInIServeral2byte = 1;

			// XML setting 2byte
			int iCharIn2byte = m_iXmlTwoByteCharacter;
			
			// Flag 1 maps to 2 and anything else maps to 1, so only the two branches below can
			// run.
			if (iCharIn2byte == 1) {
				iCharInIServeral2byte = 2;
			} else {
				iCharInIServeral2byte = 1;
			} // XML setting 2 byte

			
			// A model [ Only when the character of 2 bytes is effective ]
			if (iCharInIServeral2byte == 2 )
			{
				// Two-byte mode with paper 58 gets a kanji font command, 203 dpi both ways, page
				// height 1200, head-to-cutter distance 160 and new fonts. Paper 80 gets only 180
				// dpi and height 831. Other paper sizes keep the base values.
				if (m_iXmlRecPaperSize == 58) {
					m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\u001c\u0028\u0041\u0002\u0000\u0030");
					m_objCapStruct.SetPrintDpiX(203, iStationIndex);
					m_objCapStruct.SetPrintDpiY(203, iStationIndex);
					m_objCapStruct.SetMaxPageHeight(1200, iStationIndex);
					m_objCapStruct.SetDistanceHeadToCutter(160, iStationIndex);
					
					// setting of character information
					// Font A
					m_objCapStruct.SetFontInfo(null, 0, iStationIndex);
					
					// Font B
					m_objCapStruct.SetFontInfo(null, 1, iStationIndex);

					CharacterInformationStruct objCinfo0 = new CharacterInformationStruct (); 
					objCinfo0.SetFontType(0);
					objCinfo0.SetWidth(12);
					objCinfo0.SetHeight(24);
					objCinfo0.SetUnit(0);
					objCinfo0.SetKanjiWidth(24);					
					objCinfo0.SetKanjiHeight(24);
					objCinfo0.SetKanjiUnit(0);

					// Font B starts as a Clone of Font A, and every field is then overwritten:
					// 10x24 characters and 20x24 kanji, against Font A's 12x24 and 24x24.
					CharacterInformationStruct objCinfo1 = (CharacterInformationStruct) objCinfo0.Clone();
					objCinfo1.SetFontType(1);
					objCinfo1.SetWidth(10);
					objCinfo1.SetHeight(24);
					objCinfo1.SetUnit(0);
					objCinfo1.SetKanjiWidth(20);
					objCinfo1.SetKanjiHeight(24);
					objCinfo1.SetKanjiUnit(0);

					// Kanji Font
					m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
					
					// setting of character information
					// Font A
					m_objCapStruct.SetFontInfo(objCinfo0, 0, iStationIndex);
					
					// Font B
					m_objCapStruct.SetFontInfo(objCinfo1, 1, iStationIndex);
				}
				else if (m_iXmlRecPaperSize == 80) {
					m_objCapStruct.SetPrintDpiX(180, iStationIndex);
					m_objCapStruct.SetPrintDpiY(180, iStationIndex);
					m_objCapStruct.SetMaxPageHeight(831, iStationIndex);
				}
			} //A model [ Only when the character of 2 bytes is effective ]

			// A model [ Only when the character of 2 bytes is invalid ]
			else if( iCharInIServeral2byte == 1 ) {
				m_objCapStruct.SetPrintDpiX(180, iStationIndex);
				m_objCapStruct.SetPrintDpiY(180, iStationIndex);
				m_objCapStruct.SetMaxPageHeight(831, iStationIndex);
			} //A model [ Only when the character of 2 bytes is invalid ]

			// Reset the setting of DeviceCapability.
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
			// The sideways limits are recomputed only after the capability struct, with every
			// change above, has been handed to the command setter.
			UpdateSidewaysMaxChars(iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
		}


		protected override void UpdateUsingCommand() {
			// call common processing
			base.UpdateUsingCommand();
			
			// station
			int iStationIndex = 0;

			// model
			int	iModelID = (int)m_objPrinterInit.GetDeviceSetting(2);
			
			// In the case of twobyte model
			if (iModelID == 2) {
				// Paper	width
				int iPaperSize = (int)m_objPrinterInit.GetDeviceSetting(3);

				// Unlike UpdateProperties, this compares the raw setting, so 5800 and 8000 rather
				// than 58 and 80. Other values leave the capability struct as the base step left
				// it, and this path sets no head-to-cutter distance.
				if (iPaperSize == 5800) {
					m_aobjCommandSetter[iStationIndex].SetCommandKanjiFont("\u001c\u0028\u0041\u0002\u0000\u0030");
					m_objCapStruct.SetPrintDpiX(203, iStationIndex);
					m_objCapStruct.SetPrintDpiY(203, iStationIndex);
					m_objCapStruct.SetMaxPageHeight(1200, iStationIndex);

					// setting of character information			
					//Font A						
					m_objCapStruct.SetFontInfo(null, 0, iStationIndex);
					
					//Font B
					m_objCapStruct.SetFontInfo(null, 1, iStationIndex);

					CharacterInformationStruct objCinfo0 = new CharacterInformationStruct();
					objCinfo0.SetFontType(0);
					objCinfo0.SetWidth(12);
					objCinfo0.SetHeight(24);
					objCinfo0.SetUnit(0);
					objCinfo0.SetKanjiWidth(24);					
					objCinfo0.SetKanjiHeight(24);
					objCinfo0.SetKanjiUnit(0);

					CharacterInformationStruct objCinfo1 = (CharacterInformationStruct) objCinfo0.Clone();
					objCinfo1.SetFontType(1);
					objCinfo1.SetWidth(10);
					objCinfo1.SetHeight(24);
					objCinfo1.SetUnit(0);
					objCinfo1.SetKanjiWidth(20);
					objCinfo1.SetKanjiHeight(24);
					objCinfo1.SetKanjiUnit(0);

					// Kanji Font
					m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
					
					// setting of character information			
					//Font A						
					m_objCapStruct.SetFontInfo(objCinfo0, 0, iStationIndex);
					
					//Font B
					m_objCapStruct.SetFontInfo(objCinfo1, 1, iStationIndex);
				} else if (iPaperSize == 8000) {
					m_objCapStruct.SetPrintDpiX(180, iStationIndex);
					m_objCapStruct.SetPrintDpiY(180, iStationIndex);
					m_objCapStruct.SetMaxPageHeight(831, iStationIndex);
				}
			} // In the case of twobyte model

			// In the case of non-twobyte model
			else if( iModelID == 1 ) {
				// Model value 1 gets 180 dpi and page height 831; any value other than 1 or 2
				// changes nothing here.
				m_objCapStruct.SetPrintDpiX(180, iStationIndex);
				m_objCapStruct.SetPrintDpiY(180, iStationIndex);
				m_objCapStruct.SetMaxPageHeight(831, iStationIndex);
			} // In the case of non-twobyte model

			// Reset the setting of DeviceCapability.
			m_aobjCommandSetter[iStationIndex].SetDeviceCapability(m_objCapStruct);
			UpdateSidewaysMaxChars(iStationIndex);
			UpdateSidewaysMaxLines(iStationIndex);
		}

		/// <summary>
		/// Applies metrics for the station's current font index, then pushes them to the printer
		/// with SetPrinterSetting whatever the index. Font A always gives line height 24, 12x24
		/// characters, 21 above the baseline and two-byte width 24. Indexes other than 0 and 1
		/// change nothing before the push.
		/// </summary>
		protected override void SetRecCharcterFontInfo() {

			int iStationIndex = 0;
			switch (m_aobjStationSetting[iStationIndex].GetFontIndex()) {
				case 0:
					// Font A
					m_objProperties.SetStnLineHeight(24, iStationIndex);
					m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
					m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
					// For 2Byte
					m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
				break;

				case 1:
				{
					// Starts from XML defaults of model 1 and paper 8000. The XML two-byte flag
					// raises the model to 2, and XML paper 58 sets the paper to 5800.
					int iModelID = 1;
					int iPaperSize = 8000;
					
					if (m_iXmlTwoByteCharacter == 1) {
						iModelID = 2;
					}

					if (m_iXmlRecPaperSize == 58) {
						iPaperSize = 5800;
					}

					// Once m_objPrinterInit exists, the device settings replace both defaults, so
					// the XML values matter only before the printer is initialized.
					if (m_objPrinterInit != null)
					{
						iModelID = (int)m_objPrinterInit.GetDeviceSetting(2);
						iPaperSize = (int)m_objPrinterInit.GetDeviceSetting(3);
					}
							
					// 2 bytes setting
					if (iModelID == 2 && iPaperSize == 5800) {
						// Font B
						m_objProperties.SetStnLineHeight(24, iStationIndex);
						// Only model 2 with paper 5800 gets height 24, width 10, 21 above the
						// baseline and two-byte width 20. Every other combination gets height 17,
						// width 9 and 16 above the baseline.
						m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
						m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(10);
						m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
						// For 2Byte
						m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(20);
					} // 2 bytes setting
					else {
						// Font B
						m_objProperties.SetStnLineHeight(17, iStationIndex);
						m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(17);
						m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(9);
						m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
					}
				} // Font B
				break;
			}

			// Font configuration is reflected
			SetPrinterSetting(iStationIndex);
		}
	}
}
