namespace jp.co.mivolix.upos.core.v1_14_0001m
{
/// <summary>
/// CheckHealthコールバック処理実装インタフェース。
/// </summary>
	public interface CheckHealthCallback
	{
/// <summary>
/// アクションボタン押下時、非通信対象機種がポートを保持している場合に
/// 処理を切り離すための対話メソッド起動
/// </summary>
/// <param name="dlg">ダイアログオブジェクト</param>
		void ActionCheckHealthInteractive(BaseCheckHealth dlg);

/// <summary>
/// CheckHealthメソッド起動メソッド（内部 I/F）
/// </summary>
		void DoCheckHealthInternal();

/// <summary>
/// CheckHealthメソッド起動メソッド（外部 I/F）
/// </summary>
		void DoCheckHealthExternal();
	}
}
