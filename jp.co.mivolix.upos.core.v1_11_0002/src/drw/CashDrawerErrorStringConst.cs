/*
 * Holds a constant error message for the cash drawer.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.drw
{
	public class CashDrawerErrorStringConst
	{
		public const string ERROR_STR_PRINTER_INITIALIZING = "プリンターの初期化が終了していません。";
		
	}
}
