namespace Service.jp.co.mivolix.upos
{
/// <summary>
/// 実行状態取得インターフェース
/// このインターフェイスクラスで、ツールバーControl標準機能からのアクセスを遮断します。
/// </summary>
	public interface BaseGetConfirmState
	{
/// <summary>
/// 実行状態取得
/// </summary>
/// <returns>状態確認クラス</returns>
		global::jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.BaseConfirmState 
			GetConfirmStateCommon();
	}
}
