// Core v1_14_0001T1 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/CheckHealthCallbackInteractive.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1
{
/// <summary>
/// CheckHealth対話処理コールバック実装インタフェース。
/// </summary>
	public interface CheckHealthCallbackInteractive
	{
/// <summary>
/// CheckHealth対話処理の最終段階の終了チェック
/// </summary>
		void CheckExtendInteractive();
	}
}
