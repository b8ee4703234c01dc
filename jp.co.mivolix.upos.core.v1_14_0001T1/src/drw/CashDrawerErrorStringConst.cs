namespace jp.co.mivolix.upos.core.v1_14_0001T1.drw
{
    /// <summary>
    /// Class which the error message of CashDrawer.
    /// </summary>
    public class CashDrawerErrorStringConst
    {
        /// <summary>
        /// It is Initializing.
        /// </summary>
        public const string ERROR_STR_PRINTER_INITIALIZING = "プリンターの初期化が終了していません。";
    }
}
