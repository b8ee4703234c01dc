// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (034_jpcomivolixuposcorev1140001T1/src/stat/Statistics.cs).
using System;

using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.core.v1_12_0002.stat
{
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
