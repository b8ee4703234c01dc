using System;
using jp.co.mivolix.upos.core;
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// Graphic variant: the command is returned without window wrapping, and widths are measured in
	/// dots.
	/// </summary>
	public class GraphicTeletype:TextTeletype, BaseDisplayTeletype
	{
		/// <summary>
		/// The output command is acquired. 
		/// </summary>
		/// <returns>The output command is acquired. 
		/// </returns>
		public override byte[] GetOutputCommand()
		{
			// A copy is returned, so callers cannot alter the held command.
			byte[] abyCommand = new byte[m_abyOutputCommand.Length];
			m_abyOutputCommand.CopyTo(abyCommand, 0);
			return abyCommand;
		}
		
		/// <summary>
		/// The width of the display character is acquired. 
		/// </summary>
		/// <param name="objCharacter">CharacterDataStruct 
		/// Character display character data</param>
		/// <returns>The width of the display character is acquired. 
		/// </returns>
		protected override int GetDisplayCharacterWidth(CharacterDataStruct objCharacter)
		{
			int iCharWidth = objCharacter.GetCharWidth();
			iCharWidth *= objCharacter.GetCharLength();
			// Example: width 8, length 2 and rate 2 give 32.
			iCharWidth *= objCharacter.GetWidthRate();
			return iCharWidth;
		}
		
		/// <summary>
		/// Whether the character can be displayed within the display range is checked. 
		/// </summary>
		/// <param name="iStartColumn">int 
		/// Start row</param>
		/// <param name="iViewEndPosition">int 
		/// Display end position</param>
		/// <param name="objCharacterData">CharacterDataStruct 
		/// Character display character data</param>
		/// <returns>Implementation result
		/// trueWhen the character can be displayed falseWhen the character cannot be displayed
		/// </returns>
		protected override bool CheckDisplayCharacter(int iStartColumn, int iViewEndPosition, CharacterDataStruct objCharacterData)
		{
			int iCharWidth = GetDisplayCharacterWidth(objCharacterData);
			
			//Determination
			if (iStartColumn + iCharWidth <= iViewEndPosition)
			{
				return true;
			}
			
			return false;
		}
	}
}
