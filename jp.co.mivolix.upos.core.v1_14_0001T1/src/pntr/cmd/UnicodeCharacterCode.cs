/*
 * Builds fixed byte sequences for turning kanji mode on and off, selecting a character table and
 * selecting an international character set. Each method returns a new array that the caller
 * appends to its command stream. The bytes chosen depend only on the character table,
 * international character and kanji code page values passed in, and the class holds no state
 * between calls.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    public class UnicodeCharacterCode
    {
        /**
         * KANJI開始コマンドを生成します.<br>
         * 
         * @param iKanjiSet 制御する文字列の KanjiCodePageプロパティの値
         * @return コマンド文字列
         * @see PrinterProp
         * @since 1.3
         */
        public byte[] CreateKANJICommand(int iKanjiSet)
        {
            //  GS C1(kanji mode on)はフォントJISとS-JIS共に使用しているためチェックしない.
            // ----- プリンタ機能特性値:KanjiCodePageが0? -----
            if (iKanjiSet == 0)
            {
                // A code page of 0 yields an empty array, so appending the result adds nothing to
                // the command stream.
                return new byte[0];
            }
            else if (iKanjiSet == 932)
            {
                // Code page 932 gets this three-byte sequence, and every other nonzero code page
                // falls through to the two-byte sequence below.
                return new byte[] { 0x1c, 0x43, 0x01 };
            }
            else
            {
                return new byte[] { 0x1c, 0x26 };
            }
        }

        /**
         * KANJI解除コマンドを生成します.<br>
         * 
         * @return コマンド文字列
         * @since 1.3
         */
        public byte[] CreateKANJIResetCommand()
        {
            // The reset takes no code page, so the same five bytes are emitted whichever start
            // sequence was sent earlier.
            return new byte[] { 0x1c, 0x43, 0x00, 0x1c, 0x2E };
        }

        /**
         * 文字テーブル設定コマンドを生成します.<br>
         * 
         * @param iCharacterTable 制御する文字列の CharacterTableプロパティの値
         * @return コマンド文字列
         * @see PrinterProp
         * @since 1.3
         */
        public byte[] CreateCharTableSelectCommand(int iCharacterTable)
        {
            // Only table values 255 and 254 produce a command; any other value, for example 0,
            // returns an empty array so nothing is sent.
            if (iCharacterTable != 255 &&
                iCharacterTable != 254)
            {
                return new byte[0];
            }
            // The table number becomes the third byte, and the cast cannot truncate here because
            // only 254 or 255 reach this line.
            return new byte[] { 0x1b, 0x74, (byte)iCharacterTable };
        }
        /**
         * 国際文字設定コマンドを生成します.<br>
         * 
         * @param iInternationalChar 制御する文字列の InternationalCharプロパティの値
         * @return コマンド文字列
         * @see PrinterProp
         * @since 1.3
         */
        public byte[] CreateInternationalCharSelectCommand(int iInternationalChar, int iKanjiSet)
        {
            // ----- 【プロパティ】.国際文字セット
            byte[] bytInternationalChar = new byte[] { 0x1b, 0x52, (byte)iInternationalChar};
            
            // The test uses the low byte of the input, so an input of 511 (0x1FF) is treated the
            // same as 255.
            if ((byte)iInternationalChar == 255)
            {
                if (iKanjiSet == 932)
                {
                    // With 255 and code page 932 the third byte becomes 8. With 936 or 950 it
                    // becomes 15. For any other code page it keeps the value 255 from the
                    // initializer.
                    bytInternationalChar[2] = 8;
                }
                else if (iKanjiSet == 936 || 
                         iKanjiSet == 950)
                {
                    bytInternationalChar[2] = 15;
                }
            }
            else
            {
                bytInternationalChar[2] = (byte)iInternationalChar;
            }
            
            return bytInternationalChar;
        }
    }
}
