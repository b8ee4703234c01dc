// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/CheckHealthCallbackInteractive.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002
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
