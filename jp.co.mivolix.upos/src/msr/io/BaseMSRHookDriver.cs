namespace jp.co.mivolix.upos.msr.io
{
	/// <summary>
	/// Delegate for card data events; the service registers one through AddCardDataListener.
	/// </summary>
	public delegate void CardDataListener(CardDataEvent objEvent);

	/// <summary>
	/// Card reader hook driver: set up, add a listener, open, enable, then disable and close.
	/// </summary>
	public interface BaseMSRHookDriver
	{
		//MSR フック ドライバ構成セット
		void SetMSRIOControlInfo(MSRIOControlInfo objMSRIOControlInfo);

		//MSR フック ドライバ カードデータリスナ 登録
		void AddCardDataListener(CardDataListener objCardDataListener);

		//MSR フック ドライバ カードデータリスナ 解除
		void RemoveCardDataListener();

		//MSR フック ドライバ 開く
		void OpenDevice();

		//MSR フック ドライバ 閉じる
		void CloseDevice();

		//MSR フック ドライバ 有効にする
		void EnableDevice();

		//MSR フック ドライバ 無効にする
		void DisableDevice();
	}
}
