using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;

namespace jp.co.mivolix.upos.generic.pntr
{
	// The piece of genericService that SetRecCharcterFontInfo (genericService.ReceiptFontInfo.cs) and the model
	// services call when the extension fonts are in use; written as in the m30II_MltFont service
	// (033), which sets up the receipt font the same way on this core.
	public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
	{
		/// <summary>
		/// Sets the line height, character size, base line and line spacing of the receipt from the
		/// extension font selected by the current font index.
		/// </summary>
		protected virtual void SetRecCharcterFontInfoByExtentionFont()
		{
			PrinterCommonProperties objProperties = m_objProperties;
			int iStationIndex = 0;
			int iIndex = m_aobjStationSetting[iStationIndex].GetFontIndex();
			ExtentionCharacterStruct info = (ExtentionCharacterStruct)m_objCapStruct.GetFontInfo(iIndex, iStationIndex);
			if (info != null)
			{
				objProperties.SetStnLineHeight(info.GetHeight(), iStationIndex);
				m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(info.GetHeight());
				m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(info.GetWidth());
				if (info.GetBaseLine() != 0)
				{
					m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(info.GetBaseLine());
				}
				else
				{
					switch (info.GetHeight())
					{
						case 17:
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(16);
							break;
						case 24:
							m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
							break;
					}
				}
				if (info.GetLineFeed() == 0)
				{
					m_aobjStationSetting[iStationIndex].SetLineSpacing(m_iXmlRecLineSpacing);
				}
				else
				{
					m_aobjStationSetting[iStationIndex].SetLineSpacing(info.GetLineFeed());
				}
			}
			SetPrinterSetting(iStationIndex);
		}
	}
}
