namespace jp.co.mivolix.upos.core.v1_12_0001.stat
{
    /// <summary>
    /// <c>StatisticsErrorString</c>要素の定義クラス。
    /// </summary>
    public class StatisticsErrorStringConst
    {
        /// <summary>
        /// リセット不可エラー。
        /// </summary>
        public const string ERROR_STR_RESET = "The specified value is not resettable.";

        /// <summary>
        /// 更新不可エラー。
        /// </summary>
        public const string ERROR_STR_UPDATE = "The specified value is not updatable.";
    }
}
