/*
 * Holds character replacement tables as arrays of two-element integer pairs; the simplified table
 * is null, and the Japanese table has one pair.
 */
namespace jp.co.mivolix.uposcommon
{
    public class ForceCharacterReplaceConst
    {
        public ForceCharacterReplaceConst()
        {
        }

        public static readonly int[][] SIMPLIFIED_REPLACE_TABLE = null;

        public static readonly int[][] JAPANESE_REPLACE_TABLE = new int[][]
        {
            new int[] { 0x005C, 0x00A5 },
        };
    }
}
