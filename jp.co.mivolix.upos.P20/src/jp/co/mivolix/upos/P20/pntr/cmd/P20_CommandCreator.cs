using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;

namespace jp.co.mivolix.upos.P20.pntr.cmd
{
	/// <summary>This class manages Command for P20.</summary>
	//====================================================================
	/// <remarks> The class which is designed based on parent class UnicodeCommandCreator,<BR>
	/// and manages the font and Kanji font commands of the device.</remarks>
	//==========================
	public class P20_CommandCreator:UnicodeCommandCreator
	{
		#region variable
		/// <summary>It specifies the height of the device.</summary>
		//====================================================================
		protected int m_FontHeight;
		#endregion

		/// <summary>This method returns the text modify command according to device properties.</summary>
		/// <param name="iFontIndex">Character font index</param>
		/// <param name="bBold">Specify <c>true</c> when using Bold. Specify <c>false</c> when using the standard.</param>
		/// <param name="iUnderline">underlining of this character type<BR></param>
		/// <param name="iHeight">height of this character type<BR></param>
		/// <param name="iWidth">width of this chacter type<BR></param>
		/// <param name="iStationIndex">Station index</param>
		/// <returns>The command to modify the appearance of the print string<BR>
		/// Empty byte[]: when the font command is not ESC M<BR></returns>
		//=====================================================================
		public override byte[] GetCommandFont(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iCharacterSet, int iStationIndex)
		{
			byte[] abyData = new byte[0];
			ByteArray objByte = new ByteArray();

			// Only the ESC M font command is supported. Any other command gives an empty result
			// and no Kanji font part.
			if (m_strFontCommand.Equals("\u001BM"))
			{
				// Acquires a FontType that is unique to printer.
				int iFontType = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStationIndex).GetFontType();

				objByte.Append(m_strFontCommand);
				objByte.Append((byte)iFontType);

				abyData = objByte.GetBytes();
			}

			// If the font command is available, specification of the Kanji font index is set.
			if (abyData.Length != 0)
			{
				int iMaxIndex = m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStationIndex);
				int iFixedIndex = m_objDeviceCapabilityStruct.GetFixedKanjiFont(iStationIndex);

				//Is it unable to specify Kanji Font index?(the type of Kanji Font index is 1)
				if (iMaxIndex == 1)
				{
                    objByte.Append(GetCommandKanjiFont(0, iCharacterSet));
				}
				else if (iMaxIndex >= 2)
				{
					// A fixed index is 1-based, with 0 meaning not fixed, so it is reduced by one.
					if (iFixedIndex == 0)
					{
						objByte.Append(GetCommandKanjiFont(iFontIndex, iCharacterSet));
					}
					else
					{
						objByte.Append(GetCommandKanjiFont(iFixedIndex - 1, iCharacterSet));
					}
				}

				abyData = objByte.GetBytes();
			}

			return abyData;
		}

		/// <summary>This method returns the Kanji character modify command according to the device.</summary>
		/// <param name="iKanjiFontIndex">Kanji font index</param>
		/// <returns>The command to reset the Kanji character.</returns>
		//===================================================================
		protected override byte[] GetCommandKanjiFont(int iKanjiFontIndex, int iCharacterSet)
		{
			byte[] abyData = new byte[0];
			ByteArray objByte = new ByteArray();

			if (m_strKanjiFontCommand.Equals("\u001C(A\u0002\u0000" + "0"))
			{
				byte byKanjiBody = 0;

				// Indices 3 and 4 reuse the bodies of 1 and 2. Any other index returns an empty
				// command.
				switch (iKanjiFontIndex)
				{
					case 0:
						byKanjiBody = 0x00;
						break;
					case 1:
						byKanjiBody = 0x01;
						break;
					case 2:
						byKanjiBody = 0x02;
						break;
					case 3:
						byKanjiBody = 0x01;
						break;
					case 4:
						byKanjiBody = 0x02;
						break;
					default:
						return abyData;
				}

				objByte.Append(m_strKanjiFontCommand);
				objByte.Append(byKanjiBody);
				abyData = objByte.GetBytes();
			}

			return abyData;
		}
	}
}
