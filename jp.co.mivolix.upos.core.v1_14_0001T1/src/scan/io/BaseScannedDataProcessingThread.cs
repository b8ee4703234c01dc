using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan.io
{
	/// <summary>
	/// スキャンされたデータをスキャナー制御品からプログラムへ通知する処理スレッドの基本インターフェイスです。
	/// </summary>
	public interface BaseScannedDataProcessingThread
	{
		/// <summary>
		/// Returns the handler through which responses from the printer reach this thread.
		/// </summary>
		NotifyPrinterResponse GetPrinterResponseHandler();

		/// <summary>
		/// インスタンスの初期化を行います。
		/// </summary>
		/// <param name="objPort">
		/// ポート制御クラスのオブジェクト
		/// </param>
		/// <param name="objPrinterState">
		/// プリンターステートのオブジェクト
		/// </param>
		/// <param name="iPrintingTimeout">
		/// 印刷タイムアウト値
		/// </param>
		void InitializeInstance(BasePortControl objPort,
			BasePrinterState objPrinterState, int iPrintingTimeout );

		/// <summary>
		/// インスタンスの削除を行います。
		/// </summary>
		void DeleteInstance();

		/// <summary>
		/// タイムアウトを通知します。
		/// </summary>
		void NotifyReceiveTimeout(int iError);

		/// <summary>
		/// スレッドを有効にするかどうかを設定します。
		/// </summary>
		void SetThreadEnabled(bool flag);

		/// <summary>
		/// Event issued when scanned data is received.
		/// </summary>
		event ScannerDataHandler ScannerData;
		
		/// <summary>
		/// Event issued when a scanner error occurs.
		/// </summary>
		event ScannerErrorHandler ScannerError;
	}

	/// <summary>
	/// Subscribers to the ScannerData event receive the scanned data wrapped in a ScannerDataEvent.
	/// </summary>
	public delegate void ScannerDataHandler(ScannerDataEvent objEvent);

	/// <summary>
	/// Subscribers to the ScannerError event receive the scanner error wrapped in a
	/// ScannerErrorEvent.
	/// </summary>
	public delegate void ScannerErrorHandler(ScannerErrorEvent objEvent);
}
