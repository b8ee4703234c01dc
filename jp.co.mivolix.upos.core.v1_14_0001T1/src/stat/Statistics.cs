using System;

using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary>
	/// Statisticsクラスの実装で用いる定数群を宣言しています。
	/// </summary>
	public struct StatisticsInternalConst
	{
		/// <summary>
		/// データ操作種別定数：取得
		/// </summary>
		public const Int32 DVS_DATA_KIND_COUNT			= 0;
		/// <summary>
		/// データ操作種別定数：リセット
		/// </summary>
		public const Int32 DVS_DATA_KIND_RESET			= 1;
		/// <summary>
		/// データ操作種別定数：保存
		/// </summary>
		public const Int32 DVS_DATA_KIND_SAVE			= 2;

		/// <summary>
		/// 記述定義資源種別定数：設定定義ファイル(*.jar)
		/// </summary>
		public const Int32 DVS_RESOURCE_JAR				= 1;
		/// <summary>
		/// 記述定義資源種別定数：保存形式テキストファイル(*.sav)
		/// </summary>
		public const Int32 DVS_RESOURCE_SAVE			= 2;
		/// <summary>
		/// 記述定義資源種別定数：テキストファイル
		/// </summary>
		public const Int32 DVS_RESOURCE_TEXT			= 3;

		/// <summary>
		/// データ型定数：UnitCounter.dll
		/// 値系：文字列型
		/// </summary>
		public const Int32 DVS_TYPE_STRING				= 11;
		/// <summary>
		/// データ型定数：UnitCounter.dll
		/// 値系：数値型（カンマ区切りあり）
		/// </summary>
		public const Int32 DVS_TYPE_NUMERIC				= 12;
		/// <summary>
		/// データ型定数：UnitCounter.dll
		/// 値系：時間型
		/// </summary>
		public const Int32 DVS_TYPE_HOURS				= 13;

/**
* 属性定数
*/
		/// <summary>
		/// データ属性定数：ID
		/// </summary>
		public const Int32 DVS_ATTR_ID					= 101;	// データ識別ＩＤ
		/// <summary>
		/// データ属性定数：データ保存グループ
		/// </summary>
		public const Int32 DVS_ATTR_GROUP				= 102;	// データ保存グループ
		/// <summary>
		/// データ属性定数：データ型
		/// </summary>
		public const Int32 DVS_ATTR_TYPE				= 103;	// データ型
		/// <summary>
		/// データ属性定数：定義名
		/// </summary>
		public const Int32 DVS_ATTR_DEFINE				= 104;	// 定義名
		/// <summary>
		/// データ属性定数：カウントモード
		/// </summary>
		public const Int32 DVS_ATTR_COUNT_MODE			= 105;	// カウントモード
		/// <summary>
		/// データ属性定数：取得コマンドID
		/// </summary>
		public const Int32 DVS_ATTR_RETRIEVE			= 106;	// 取得コマンドＩＤ
		/// <summary>
		/// データ属性定数：更新コマンドID
		/// </summary>
		public const Int32 DVS_ATTR_UPDATE				= 107;	// 更新コマンドＩＤ
		/// <summary>
		/// データ属性定数：リセットコマンドID
		/// </summary>
		public const Int32 DVS_ATTR_RESET				= 108;	// リセットコマンドＩＤ
		/// <summary>
		/// データ属性定数：保存コマンドID
		/// </summary>
		public const Int32 DVS_ATTR_SAVE				= 109;	// 保存コマンドＩＤ
		/// <summary>
		/// データ属性定数：デフォルト値
		/// </summary>
		public const Int32 DVS_ATTR_DEFAULT_VALUE		= 110;	// デフォルト値
		/// <summary>
		/// データ属性定数：デバイスデータ取得失敗判定値
		/// </summary>
		public const Int32 DVS_ATTR_FAILED_VALUE		= 111;	// デバイスデータ取得失敗判定値
		/// <summary>
		/// データ属性定数：デバイスデータ取得用文字列
		/// </summary>
		public const Int32 DVS_ATTR_READ_COMMAND		= 112;	// デバイスデータ取得用文字列
		/// <summary>
		/// データ属性定数：デバイスデータ更新用文字列
		/// </summary>
		public const Int32 DVS_ATTR_UPDATE_COMMAND		= 113;	// デバイスデータ更新用文字列
		/// <summary>
		/// データ属性定数：デバイスデータリセット用文字列
		/// </summary>
		public const Int32 DVS_ATTR_RESET_COMMAND		= 114;	// デバイスデータリセット用文字列
		/// <summary>
		/// データ属性定数：カウント加算時にカウント前処理を実行するか
		/// </summary>
		public const Int32 DVS_ATTR_SURELY = 115;		// カウント加算時にカウント前処理を実行するか

		/**
		 * 解析モード
		 */
		/// <summary>
		/// 解析モード定数：UPOSStat(*.jar)
		/// </summary>
		public const Int32 PARSEMODE_UPOSSTAT = 1 ;
		/// <summary>
		/// 解析モード定数：SaveData(*.sav)
		/// </summary>
		public const Int32 PARSEMODE_SAVEDATA = 2 ;
		/// <summary>
		/// 解析モード定数：デバイス
		/// </summary>
		public const Int32 PARSEMODE_DEVICE = 3 ;
		/// <summary>
		/// 解析モード定数：STATISTICS
		/// </summary>
		public const Int32 PARSEMODE_STATISTICS = 4 ;

		/**
		 * コマンドタイプ
		 */
		/// <summary>
		/// コマンドタイプ定数：GS '('
		/// </summary>
		public const Int32 DVS_CMD_TYPE_GSI				= 1;	//GS '('コマンド
		/// <summary>
		/// コマンドタイプ定数：GS 'g'
		/// </summary>
		public const Int32 DVS_CMD_TYPE_GSG				= 2;	//GS 'g'コマンド
	}

	/// <summary>
	/// 統計情報に対する各種操作を実装するクラスのインターフェイスです。
	/// </summary>
	public interface BaseStatistics
	{
        /// <summary>
        /// Passes print data to the statistics object; the interface gives no rule on whether this
        /// must come before Open.
        /// </summary>
        void SetPrintData(StatisticsPrintStruct objPrintStruct);

		/// <summary>
		/// 各種統計情報を操作できる状態へ移行します。
		/// </summary>
		/// <param name="strSaveFileName">
		/// 保存ファイル名
		/// </param>
		void Open(
			StatisticsDataStruct objDataStruct, BasePortControl objPortControl,
			String [] strCategories, String strSaveFileName ) ;

		/// <summary>
		/// 各種統計情報を終了する処理を行います。
		/// </summary>
		void Close();

		/// <summary>
		/// カテゴリの各種統計情報をリセットします。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="statisticsBuffer">統計情報の操作結果を格納する引き数</param>
		void ResetStatistics(String strCategory, String statisticsBuffer);

		/// <summary>
		/// カテゴリの各種統計情報を取得します。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="statisticsBuffer">統計情報の操作結果を格納する引き数</param>
		String RetrieveStatistics(String strCategory, String statisticsBuffer);

		/// <summary>
		/// カテゴリの各種統計情報を更新状態にします。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="statisticsBuffer">統計情報の操作結果を格納する引き数</param>
		void UpdateStatistics(String strCategory, String statisticsBuffer);

		/// <summary>
		/// カテゴリ内の統計情報をカウントします。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="iStatisticsID">統計情報ＩＤ</param>
		/// <param name="iValue">カウント量</param>
		void CountData(String strCategory, Int32 iStatisticsID, Int32 iValue);

		/// <summary>
		/// カテゴリ内の統計情報に値を設定します。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="iStatisticsID">統計情報ＩＤ</param>
		/// <param name="strValue">統計情報の値</param>
		void SetData(String strCategory, Int32 iStatisticsID, String strValue);

		/// <summary>
		/// 統計情報を保存します。
		/// </summary>
		/// <param name="strCategory">対象のカテゴリ</param>
		/// <param name="bRelease">解放フラグ</param>
		void SaveStatisticsData(String strCategory, Boolean bRelease);

		/// <summary>
		/// カテゴリ内の統計情報のプロパティを更新します。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="iStatisticsID">統計情報ＩＤ</param>
		/// <param name="strItemName">統計情報プロパティ名</param>
		/// <param name="strValue">統計情報の値</param>
		void UpdateItemProperty(
			String strCategory, Int32 iStatisticsID, String strItemName,
			String strValue);

		/// <summary>
		/// 初期化処理の開始・終了を通知します。
		/// </summary>
		/// <param name="bStart">開始：True, 終了：False</param>
		void NotifyInitialization(Boolean bStart, Int32 iResetCounter);

		/// <summary>
		/// カテゴリ内の統計情報のキー位置変化を通知します。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="iKeyPosition">キー位置情報</param>
		void CountLockPositionChange(String strCategory, Int32 iKeyPosition);

		/// <summary>
		/// デバイスデータ取得フラグを変更します。
		/// </summary>
		/// <param name="bGetDeviceDataFlag">取得フラグ(true：実行、false：未実行)</param>
		void SetGetDeviceDataFlag(bool bGetDeviceDataFlag);

		/// <summary>
		/// カテゴリ内の統計情報のデータを取得する。
		/// </summary>
		/// <param name="strCategory">カテゴリ名</param>
		/// <param name="strSysName">取得するデータ項目名</param>
		/// <returns>データ項目名に紐付いたデータ文字列</returns>
		string GetStatisticsData(String strCategory, String strSysName);
	}
}
