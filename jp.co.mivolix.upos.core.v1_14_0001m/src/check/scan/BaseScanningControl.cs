namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	using jp.co.mivolix.pos.comm.v4_0001;
	using NotifyPrinterResponse = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.NotifyPrinterResponse;
	using BaseCheckState = jp.co.mivolix.upos.core.v1_14_0001m.pntr.state.BaseCheckState;

	/// <summary>
	/// スキャンを扱うクラスのインターフェイス。
	/// </summary>
	public interface BaseScanningControl
	{
		/// <summary>
		/// 機種能力構造体の取得
		/// </summary>
		/// <returns>機種能力構造体</returns>
		ScanCapStruct GetCapStruct();

		/// <summary>
		/// 空きメモリサイズを取得する
		/// </summary>
		/// <returns>空きメモリサイズ</returns>
		int GetFreeMemorySize();
	
		/// <summary>
		/// 保存している文書のリストを指定するレスポンスを取得する
		/// </summary>
		/// <returns>保存している文書のリストを指定するレスポンス</returns>
		string GetStorageList();
	
		/// <summary>
		/// クランプ動作を行う時間を指定する
		/// </summary>
		/// <param name="iTime">クランプ動作を行う時間[0～86400(秒)]</param>
		void SetClampTime(int iTime);

		/// <summary>
		/// デバイスからのレスポンスを取得するイベント。
		/// </summary>
		/// <returns>NotifyPrinterResponseオブジェクト</returns>
		NotifyPrinterResponse GetPrinterResponseHandler();
	
		//--------------------------------------------------

		/// <summary>
		/// オブジェクトを初期化
		/// </summary>
		/// <param name="objPort">ポートオブジェクト</param>
		/// <param name="objState">状態オブジェクト</param>
		/// <param name="objCapStruct">機種能力構造体</param>
		void InitializeInstance(
			 BasePortControl objPort,
			BaseCheckState objState,
			ScanCapStruct objCapStruct);
	
		/// <summary>
		/// オブジェクトを解放
		/// </summary>
		void DeleteInstance();
	
		/// <summary>
		/// 読み取りに成功した画像をプリンターからスキャナーへ出力する。
		/// </summary>
		/// <param name="abyData">送信データ</param>
		/// <param name="bFlow">スキャンセルフローの実行有無</param>
		/// <param name="bExclusive">排他の実行有無</param>
		void Output(byte[] abyData, bool bFlow, bool bExclusive);
	
		/// <summary>
		/// 紙葉類の文書を読み取る指示を行う。
		/// </summary>
		void Scan();
	
		/// <summary>
		/// 紙葉類の文書を読み取りプリンターに保存
		/// </summary>
		/// <param name="iID">文書ID</param>
		void Store(int iID);
	
		/// <summary>
		/// プリンターに保存されている文書を読み取る。
		/// </summary>
		/// <param name="iID">文書ID</param>
		void Retrieve(int iID);
	
		/// <summary>
		/// 紙葉類が設定されているかどうかを判断する。
		/// </summary>
		/// <param name="iSlipSide">表裏どちらの状態を判断するか</param>
		void PreScan(int iSlipSide);
	
		/// <summary>
		/// 紙葉類の文書を読み取っている処理を中断する。
		/// </summary>
		void Cancel();
	
		/// <summary>
		/// スキャンプロセスをリセットする
		/// </summary>
		void ResetScanProcess();
	
		/// <summary>
		/// 空きメモリサイズを更新する
		/// </summary>
		void UpdateFreeMemorySize();
	
		/// <summary>
		/// 保存している文書のリストを指定するレスポンスを更新する
		/// </summary>
		void UpdateStorageList();      
	
		/// <summary>
		/// タイムアウト時間の設定
		/// </summary>
		/// <param name="iFirstBlock">1回目以降のブロック受信用タイムアウト時間（msec）</param>
		/// <param name="iPacket">パケット受信用タイムアウト時間（msec）</param>
		void SetReadTimeout(int iFirstBlock, int iPacket);

		/// <summary>
		/// スキャン中の設定環境を設定する
		/// </summary>
		/// <param name="objSetting">スキャン設定</param>
		void SetScanSetting(ScanSettingStruct objSetting);

		/// <summary>
		/// プレスキャンキャンセル設定
		/// </summary>
		/// <param name="bFlag">プレスキャンのキャンセルを行ったか</param>
		void SetPreScanCancel(bool bFlag);

		//--------------------------------------------------

		/// <summary>
		/// スキャン完了イベント
		/// </summary>
		event ScanCompleteHandler ScanComplete;

		/// <summary>
		/// スキャンエラーイベント
		/// </summary>
		event ScanErrorHandler ScanError;
	}
	
	/// <summary>
	/// スキャン完了イベントを扱うデリゲート
	/// </summary>
	/// <param name="objEvent">スキャン完了イベント クラス</param>
	public delegate void ScanCompleteHandler(ScanCompleteEvent objEvent);

	/// <summary>
	/// スキャンエラーイベント
	/// </summary>
	/// <param name="objEvent">スキャンエラーイベント クラス</param>
	public delegate void ScanErrorHandler(ScanErrorEvent objEvent);
}
