namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary>
	/// スキャンプロセスインターフェイスです。
	/// </summary>
    public interface BaseScanProcess
    {
		/// <summary>
		/// スキャンプロセスの開始処理
		/// </summary>
		/// <param name="objSetting">スキャン設定</param>
		void StartScanProcess(ScanSettingStruct objSetting);

		/// <summary>
		/// スキャンデータ受信処理
		/// </summary>
		/// <param name="abyData">受信データ</param>
		/// <returns>解析結果の状態</returns>
		int ReceiveDataPacket(byte[] abyData);

		/// <summary>
		/// ステータスパケット取得後の解析、ステータスパケット取得発行
		/// </summary>
		/// <returns>解析結果の状態</returns>
		int ReceiveErrorPacket();
		
		/// <summary>
		/// スキャンプロセスのキャンセル処理
		/// </summary>
		void CancelScanProcess();

		/// <summary>
		/// キャンセル完了
		/// </summary>
		void NotifyCanceled();

		/// <summary>
		/// スキャンプロセスの終了処理
		/// </summary>
		void EndScanProcess();

		/// <summary>
		/// タイムアウト発生通知
		/// </summary>
		void NotifyReceiveTimeout();
	}
}
