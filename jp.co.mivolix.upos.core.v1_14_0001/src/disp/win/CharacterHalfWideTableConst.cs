/// @if jp
/// <summary>
///  半角全角テーブルに設定する値を表します。
/// </summary>
/// @endif
namespace jp.co.mivolix.upos.core.v1_14_0001.disp.win
{
    public partial class CharacterHalfWideTableConst
    {
        /// <summary>
        /// Zero is the default int, so unassigned values read as not found.
        /// </summary>
        public const int NOT_FOUND  = 0;
        public const int HALF_WIDTH = 1;
        public const int FULL_WIDTH = 2;
    }
}
