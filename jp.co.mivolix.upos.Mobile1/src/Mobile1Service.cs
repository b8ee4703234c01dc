using System;
using System.Drawing;

using jp.co.mivolix.upos.core.v1_12_0001.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd;

namespace jp.co.mivolix.upos.Mobile1.pntr
{
	/// <summary>
	/// Service object base of the Mobile1 printers (the TM-m30 service derives from it), written from that subclass on
	/// core v1_12_0001's printer service, as that core's TM-T88III: the TM-T88II service (commands, character sets,
	/// images, bar codes) with the receipt of the Mobile1 models, 576 dots at 203 dpi and fonts A 12 x 24, B 10 x 24
	/// and C 9 x 17 (the 48/57/64 columns the subclass lists), and the extension fonts its UpdateProperties asks for.
	/// A model sets its near-end sensor and the distance from head to cutter in InitializeNearEndSensor and
	/// InitializeHeadToCutter (the TM-T88II's stand otherwise), and its paper-dependent properties in UpdateProperties.
	/// </summary>
	public class Mobile1Service : T88IIService
	{
		#region Model settings

		/// <summary>
		/// Sets the near-end sensor of the receipt station.
		/// </summary>
		protected virtual void InitializeNearEndSensor()
		{
		}

		/// <summary>
		/// Sets the distance from the print head to the cutter of the receipt station.
		/// </summary>
		protected virtual void InitializeHeadToCutter()
		{
		}

		#endregion

		#region Extension fonts

		/// <summary>
		/// Sets the character set list, narrowed to what the extension fonts can print when they are set up.
		/// </summary>
		protected virtual void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
		{
			SetCharacterSetProperties(iKanjiType);
			if (m_objExFontHelper.IsExtendCodepageAvailable() ||
				m_objExFontHelper.IsFlexibleFontAvailableExtended(0) ||
				m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
			{
				m_objExFontHelper.SetCharacterSetList(m_objProperties.GetCharacterSetList());
				m_objProperties.SetCharacterSetList(m_objExFontHelper.GetPrintableCharacterSet());
			}
		}

		/// <summary>
		/// Creates the extension font helper from the configuration's Ex* entries.
		/// </summary>
		protected override void InitializeCommonPropertiesByExtentionFont()
		{
			m_objExFontHelper = new ExtentionFontHelper();
			m_objExFontHelper.InitInstance(m_strXMLExFontCount, m_strXMLExFontHeight, m_strXMLExFontWidht,
				m_strXMLExFontBaseLine, m_strXMLExFontLineFeed, m_strXMLExFontCodePage, m_strXMLExFontRegistered,
				m_strXMLExFontStation, m_objProperties.GetCharacterSetList());
		}

		/// <summary>
		/// Updates the receipt line chars when the extension fonts replace the resident ones.
		/// </summary>
		protected virtual void UpdatePropertiesByExtentionFont()
		{
			int iStationIndex = 0;
			int iLineWidth = m_objProperties.GetStnLineWidth(iStationIndex);
			m_objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationIndex, iLineWidth), iStationIndex);
			try
			{
				SetLineChars(iStationIndex, m_objProperties.GetStnLineChars(iStationIndex));
			}
			catch (Exception)
			{
			}
			UpdateSidewaysMaxLines(iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);
			UpdateRecLinesToPaperCut();
		}

		#endregion

		#region Receipt

		/// <summary>
		/// Initializes the properties of the receipt station (80 mm paper; UpdateProperties sets the paper the printer
		/// reports).
		/// </summary>
		protected override void InitializeReceiptProperties()
		{
			base.InitializeReceiptProperties();

			int iStationIndex = 0;
			m_objProperties.SetStnLineChars(48, iStationIndex);
			m_objProperties.SetStnLineCharsList(new int[] { 48, 57, 64 }, iStationIndex);
			m_objProperties.SetStnLineWidth(576, iStationIndex);
			m_objProperties.SetStnSidewaysMaxLines(19, iStationIndex);
			m_objProperties.SetPageModeArea(new Size(576, 1200), iStationIndex);
			InitializeNearEndSensor();
		}

		/// <summary>
		/// Sets the receipt's device capabilities: 203 dpi, three fonts.
		/// </summary>
		protected override void InitializeRecUsingCommand()
		{
			base.InitializeRecUsingCommand();

			int iStationIndex = 0;
			m_objCapStruct.SetPrintDpiX(203, iStationIndex);
			m_objCapStruct.SetPrintDpiY(203, iStationIndex);
			m_objCapStruct.SetMaxPageHeight(1200, iStationIndex);
			InitializeHeadToCutter();

			CharacterInformationStruct objFontB = (CharacterInformationStruct)m_objCapStruct.GetFontInfo(0, iStationIndex).Clone();
			objFontB.SetFontType(1);
			objFontB.SetWidth(10);
			CharacterInformationStruct objFontC = (CharacterInformationStruct)objFontB.Clone();
			objFontC.SetFontType(2);
			objFontC.SetWidth(9);
			objFontC.SetHeight(17);
			m_objCapStruct.SetFontInfo(objFontB, 1, iStationIndex);
			m_objCapStruct.SetFontInfo(objFontC, 2, iStationIndex);
			UpdateSidewaysMaxChars(iStationIndex);
		}

		/// <summary>
		/// Sets the line height and character size of the receipt's font (A, B or C).
		/// </summary>
		protected override void SetRecCharcterFontInfo()
		{
			int iStationIndex = 0;
			CharacterInformationStruct objFont = m_objCapStruct.GetFontInfo(m_aobjStationSetting[iStationIndex].GetFontIndex(), iStationIndex);
			if (objFont == null)
			{
				return;
			}
			m_objProperties.SetStnLineHeight(objFont.GetHeight(), iStationIndex);
			m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(objFont.GetHeight());
			m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(objFont.GetWidth());
			m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(objFont.GetHeight() == 24 ? 21 : 16);
			SetPrinterSetting(iStationIndex);
		}

		#endregion
	}
}
