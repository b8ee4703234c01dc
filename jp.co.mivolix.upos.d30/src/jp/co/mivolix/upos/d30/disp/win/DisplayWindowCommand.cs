/*
 * Builds the byte command that switches the display to a character set, choosing for each set a
 * code-table number and a code-set number that go to the base class's builders. When multibyte
 * commands are supported, the output first sets both m_abyHeaderKanjiMode and
 * m_abyHeaderKanjiSystem to '0', and the Cp932, Cp936, Cp949 and Cp950 cases then send '1' for one
 * of them. All parts are appended to a ByteArray in the order written.
 */
using System;

using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
using jp.co.mivolix.upos.d30.disp.util;

namespace jp.co.mivolix.upos.d30.disp.win
{
    public class DisplayWindowCommand : jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.DisplayWindowCommand
    {
        public DisplayWindowCommand() : base()
        {
        }

        /// <summary>
        /// Command generation for switching character set.
        /// Command for canceling multi-byte character of command given at EscVt mode is added on the way.
        /// </summary>
        /// <param name="iCharacterSet">Character set</param>
        /// <param name="bSupportMultibyteCommand">Multibyte character supported or not</param>
        /// <param name="bEuroCharacter">Euro symbol supported or not</param>
        /// <returns>Array of bytes</returns>
        protected override byte[] CreateCharacterSetCommand(int iCharacterSet, bool bSupportMultibyteCommand, bool bEuroCharacter)
        {
            // Created with the default index CODE437, but only byte and int appends are made here,
            // so no text encoding takes place.
            ByteArray objCharacterCommand = new ByteArray(new byte[0]);
            if (bSupportMultibyteCommand)
            {
                // (int)'0' goes through Append(int) and writes the single byte 0x30; '1' below
                // likewise writes 0x31.
                objCharacterCommand.Append(m_abyHeaderKanjiMode);
                objCharacterCommand.Append((int)'0');
                objCharacterCommand.Append(m_abyHeaderKanjiSystem);
                objCharacterCommand.Append((int)'0');
            }

            // Each case passes its table number to CreateCodeTableCommand and then its set number
            // to CreateCodeSetCommand; most sets use code set 0.
            switch (iCharacterSet)
            {
                case CharacterSetIndexes.Cp150:
                    objCharacterCommand.Append(CreateCodeTableCommand(15));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp151:
                    objCharacterCommand.Append(CreateCodeTableCommand(39));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp152:
                    objCharacterCommand.Append(CreateCodeTableCommand(40));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                // Cp254 and Cp255 pass 254 and 255 straight through as table numbers.
                case CharacterSetIndexes.Cp254:
                    objCharacterCommand.Append(CreateCodeTableCommand(254));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp255:
                    objCharacterCommand.Append(CreateCodeTableCommand(255));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp437:
                    objCharacterCommand.Append(CreateCodeTableCommand(0));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp737:
                    objCharacterCommand.Append(CreateCodeTableCommand(14));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp775:
                    objCharacterCommand.Append(CreateCodeTableCommand(33));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp850:
                    objCharacterCommand.Append(CreateCodeTableCommand(2));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp852:
                    objCharacterCommand.Append(CreateCodeTableCommand(18));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp855:
                    objCharacterCommand.Append(CreateCodeTableCommand(34));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp857:
                    objCharacterCommand.Append(CreateCodeTableCommand(13));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp858:
                    objCharacterCommand.Append(CreateCodeTableCommand(19));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp860:
                    objCharacterCommand.Append(CreateCodeTableCommand(3));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp861:
                    objCharacterCommand.Append(CreateCodeTableCommand(35));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp862:
                    objCharacterCommand.Append(CreateCodeTableCommand(36));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp863:
                    objCharacterCommand.Append(CreateCodeTableCommand(4));
                    // With the euro flag, Cp863 uses code set 1 instead of 0.
                    if (bEuroCharacter)
                    {
                        objCharacterCommand.Append(CreateCodeSetCommand(1));
                    }
                    else
                    {
                        objCharacterCommand.Append(CreateCodeSetCommand(0));
                    }
                    break;
                case CharacterSetIndexes.Cp865:
                    objCharacterCommand.Append(CreateCodeTableCommand(5));
                    // With the euro flag, Cp865 uses code set 9 instead of 0.
                    if (bEuroCharacter)
                    {
                        objCharacterCommand.Append(CreateCodeSetCommand(9));
                    }
                    else
                    {
                        objCharacterCommand.Append(CreateCodeSetCommand(0));
                    }
                    break;
                case CharacterSetIndexes.Cp866:
                    objCharacterCommand.Append(CreateCodeTableCommand(17));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp869:
                    objCharacterCommand.Append(CreateCodeTableCommand(38));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                // Cp932 is the only set using code table 1 with code set 8.
                case CharacterSetIndexes.Cp932:
                    objCharacterCommand.Append(CreateCodeTableCommand(1));
                    objCharacterCommand.Append(CreateCodeSetCommand(8));
                    // Sent after the '0' prefix, so for this set the last value after
                    // m_abyHeaderKanjiSystem is '1'; without multibyte support neither the prefix
                    // nor this part is sent.
                    if (bSupportMultibyteCommand)
                    {
                        objCharacterCommand.Append(m_abyHeaderKanjiSystem);
                        objCharacterCommand.Append((int)'1');
                    }
                    break;
                // Cp936 sends the same table 0 and set 0 as Cp437 and differs only by
                // m_abyHeaderKanjiMode '1', so without multibyte support both sets produce
                // identical bytes.
                case CharacterSetIndexes.Cp936:
                    objCharacterCommand.Append(CreateCodeTableCommand(0));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    if (bSupportMultibyteCommand)
                    {
                        objCharacterCommand.Append(m_abyHeaderKanjiMode);
                        objCharacterCommand.Append((int)'1');
                    }
                    break;
                // Cp949 builds exactly the same bytes as Cp936.
                case CharacterSetIndexes.Cp949:
                    objCharacterCommand.Append(CreateCodeTableCommand(0));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    if (bSupportMultibyteCommand)
                    {
                        objCharacterCommand.Append(m_abyHeaderKanjiMode);
                        objCharacterCommand.Append((int)'1');
                    }
                    break;
                // Cp950 also builds exactly the same bytes as Cp936 and Cp949.
                case CharacterSetIndexes.Cp950:
                    objCharacterCommand.Append(CreateCodeTableCommand(0));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    if (bSupportMultibyteCommand)
                    {
                        objCharacterCommand.Append(m_abyHeaderKanjiMode);
                        objCharacterCommand.Append((int)'1');
                    }
                    break;
                // Cp999 and Cp1252 both send table 16 and set 0, so the device gets identical
                // commands for them.
                case CharacterSetIndexes.Cp999:
                    objCharacterCommand.Append(CreateCodeTableCommand(16));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1250:
                    objCharacterCommand.Append(CreateCodeTableCommand(45));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1251:
                    objCharacterCommand.Append(CreateCodeTableCommand(46));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1252:
                    objCharacterCommand.Append(CreateCodeTableCommand(16));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1253:
                    objCharacterCommand.Append(CreateCodeTableCommand(47));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1254:
                    objCharacterCommand.Append(CreateCodeTableCommand(48));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1255:
                    objCharacterCommand.Append(CreateCodeTableCommand(49));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                case CharacterSetIndexes.Cp1257:
                    objCharacterCommand.Append(CreateCodeTableCommand(51));
                    objCharacterCommand.Append(CreateCodeSetCommand(0));
                    break;
                // An unlisted set adds nothing here: the result is just the '0' prefix, or an
                // empty array when multibyte commands are off.
                default:
                    break;
            }

            return objCharacterCommand.GetBytes();

        }
    }
}
