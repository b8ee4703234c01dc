using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>
	/// Statistics collection contract. Open comes before other use and Close at the end of
	/// processing. CountData documents that an iValue other than 1 is discarded, so counters
	/// advance by at most one per call. SaveStatisticsData with bRelease true also releases the
	/// category after saving. NotifyInitialization is sent once with bStart true and again with
	/// false, carrying the reset counter, which is incremented when the call comes from another
	/// driver. CountLockPositionChange keeps the saved key position even when counters are
	/// initialised. Category names are plain strings, so callers must pass exactly the names given
	/// to Open.
	/// </summary>
	public interface BaseStatistics
	{
	    ////////////////////////////////////////////////////////////////////////////////
	    //
	    // クラスメソッド(Public)
	    //
	    ////////////////////////////////////////////////////////////////////////////////
	    /// <summary>
	    /// ドライバ間でやり取りしている印刷データをセットする
	    /// </summary>
	    /// <param name="objPrintStruct">印刷データ</param>
	    void SetPrintData(StatisticsPrintStruct objPrintStruct);

	    /// <summary>
	    /// 各クラスが処理する前に呼び出される
	    /// </summary>
	    /// <param name="strSaveFileName">保存ファイル名</param>
	    void Open(StatisticsDataStruct objDataStruct, BasePortControl objPortControl, string[] strCategories, string strSaveFileName);

	    /// <summary>
	    /// 処理終了時に呼ばれる
	    /// </summary>
	    void Close();

	    /// <summary>
	    /// 統計カテゴリの統計情報を全て削除する
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="statisticsBuffer">統計情報</param>
	    void ResetStatistics(string strCategory, string statisticsBuffer);

	    /// <summary>
	    /// 統計カテゴリの情報を全て取得する
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="statisticsBuffer">統計情報</param>
	    /// <returns>確認結果</returns>
	    string RetrieveStatistics(string strCategory, string statisticsBuffer);

	    /// <summary>
	    /// 統計カテゴリの情報を全て書きこむ
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="statisticsBuffer">統計情報</param>
	    void UpdateStatistics(string strCategory, string statisticsBuffer);

	    /// <summary>
	    /// カウンタを１つカウントアップする
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="iStatisticsID">カウント対象ID</param>
	    /// <param name="iValue">加算する値(1以外は切捨て)</param>
	    void CountData(string strCategory, int iStatisticsID, int iValue);


	    /// <summary>
	    /// 統計データに値をセットする
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="iStatisticsID">カウント対象ID</param>
	    /// <param name="strValue">数値指定</param>
	    void SetData(string strCategory, int iStatisticsID, string strValue);

	    /// <summary>
	    /// 統計データをファイルに保存する
	    /// </summary>
	    /// <param name="strCategory">統計情報カテゴリ</param>
	    /// <param name="bRelease">開放するならTrue</param>
	    void SaveStatisticsData(string strCategory, bool bRelease);

	    /// <summary>
	    /// アイテムにプロパティ値をセットする
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="iStatisticsID">統計ID</param>
	    /// <param name="strItemName">属性名</param>
	    /// <param name="strValue">属性値</param>
	    void UpdateItemProperty(string strCategory, int iStatisticsID, string strItemName, string strValue);

	    /// <summary>
	    /// 統計データ初期化処理の開始を通知する。初期化終了時にも通知する
	    /// </summary>
	    /// <param name="bStart">処理が開始したらTrue, 終了したらfalse</param>
	    /// <param name="iResetCounter">別ドライバから呼ばれた場合にインクリメントされているリセットカウンタ数</param>
	    void NotifyInitialization(bool bStart, int iResetCounter);

	    /// <summary>
	    /// キーポジションが変わった回数をカウントする ※カウンタ初期化時でもSaveキーポジションは情報を保持する
	    /// </summary>
	    /// <param name="strCategory">カテゴリ名</param>
	    /// <param name="iKeyPosition">キー位置</param>
	    void CountLockPositionChange(string strCategory, int iKeyPosition);

	    /// <summary>
	    /// GETコマンドで印字幅情報などを取得済みか設定する
	    /// </summary>
	    /// <param name="bGetDeviceDataFlag">取得済みならTrue</param>
	    void SetGetDeviceDataFlag(bool bGetDeviceDataFlag);

	    /// <summary>
	    /// 統計データを取得する
	    /// </summary>
	    string GetStatisticsData(string strCategory, string strSysName);
	}
}
