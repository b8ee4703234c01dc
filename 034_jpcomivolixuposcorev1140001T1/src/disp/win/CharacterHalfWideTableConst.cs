namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
    public partial class CharacterHalfWideTableConst
    {
        /// <summary>
        /// Zero means the character is absent from the width table.
        /// </summary>
        public const int NOT_FOUND = 0;
        public const int HALF_WIDTH = 1;
        public const int FULL_WIDTH = 2;
    }
}
