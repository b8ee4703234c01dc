// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/GraphicTeletype.cs): DMD500Service's device XML names the display's window classes.
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	public class GraphicTeletype : TextTeletype, BaseDisplayTeletype
	{
		public GraphicTeletype() : base()
		{
		}
		
		public override byte[] GetOutputCommand()
		{
			// Unlike the marquee version this copy takes no lock, and a null command array would
			// throw here.
			var destinationArray = new byte[m_abyOutputCommand.Length];
			Array.Copy(m_abyOutputCommand, 0, destinationArray, 0, m_abyOutputCommand.Length);
			return destinationArray;
		}
		
		protected override int GetDisplayCharacterWidth(CharacterDataStruct objCharacter)
		{
			// Example: a width of 6, a length of 2 and a width rate of 2 give 24.
			return (objCharacter.GetCharWidth() * objCharacter.GetCharLength()) * objCharacter.GetWidthRate();
		}
		
		protected override bool CheckDisplayCharacter(int iStartColumn, int iViewEndPosition, CharacterDataStruct objCharacterData)
		{
			const bool bRet = false;
			// A character fits only if its whole scaled width ends at or before the view end
			// position, so a partly visible character is refused.
			var iCharWidth = GetDisplayCharacterWidth(objCharacterData);
			if (iStartColumn + iCharWidth <= iViewEndPosition)
				return true;
			return bRet;
		}
	}
}
