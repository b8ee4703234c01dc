/*
 * Defines a single constant message, in Japanese, stating that printer initialization (open and
 * claim) has not yet finished.
 */
using jp.co.mivolix.upos.core.v1_12_0002;

// ***********************************************
// *        CashDrawerErrorStringConst           *
// *  キャッシュドロワーエラー文字列定義             *
// ***********************************************
namespace jp.co.mivolix.upos.core.v1_12_0002.drw
{
    public class CashDrawerErrorStringConst
    {
        /// <summary>
        /// プリンター初期化(Open, Claim) 中の場合
        /// </summary>
        public const string ERROR_STR_PRINTER_INITIALIZING = "プリンターの初期化が終了していません。";
    }
}
