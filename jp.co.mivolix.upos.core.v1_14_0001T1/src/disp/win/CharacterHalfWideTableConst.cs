namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
    public partial class CharacterHalfWideTableConst
    {
		// Constants its users name that were missing here (values: the literals other core versions use at the same places, else UPOS values).
		public const int RESULT_FULL_WIDTH_CHARACTER = 2;
		public const int RESULT_HALF_WIDTH_CHARACTER = 1;
        /// <summary>
        /// Zero means the character is absent from the width table.
        /// </summary>
        public const int NOT_FOUND = 0;
        public const int HALF_WIDTH = 1;
        public const int FULL_WIDTH = 2;
    }
}
