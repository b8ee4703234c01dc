namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	/// <summary> 
	/// DVX0.1の統計情報群（アイテム）を定数化し、定義しています。
	/// </summary>
	public class StatisticsConst
	{
		// DVX1.0 ----------------------
		/* UPOSバージョン */
		public const int UPOS_DVS_COMMON_UPOS_VERSION					= 1001;
		/* デバイスカテゴリ */
		public const int UPOS_DVS_COMMON_DEVICE_CATEGORY				= 1002;
		/* メーカ名 */
		public const int UPOS_DVS_COMMON_MANUFACTURER_NAME			= 1003;
		/* モデル名 */
		public const int UPOS_DVS_COMMON_MODEL_NAME					= 1004;
		/* 製造番号 */
		public const int UPOS_DVS_COMMON_SERIAL_NUMBER				= 1005;
		/* 製造年月日 */
		public const int UPOS_DVS_COMMON_MANUFACTURE_DATE				= 1006;
		/* メカニカルリビジョン */
		public const int UPOS_DVS_COMMON_MECHANICAL_REVISION			= 1007;
		/* ファームウェアリビジョン */
		public const int UPOS_DVS_COMMON_FIRMWARE_REVISION			= 1008;
		/* インタフェース */
		public const int UPOS_DVS_COMMON_INTERFACE					= 1009;
		/* 設置日付 */
		public const int UPOS_DVS_COMMON_INSTALLATION_DATE			= 1010;
		/* 電源投入時間 */
		public const int UPOS_DVS_COMMON_HOURS_POWERED_COUNT			= 1011;
		/* 通信異常発生回数 */
		public const int UPOS_DVS_COMMON_COMMUNICATION_ERROR_COUNT	= 1012;
		
		/* 印字枚数 */
		public const int UPOS_DVS_PTR_BARCODE_PRINTED_COUNT				= 2001;
		/* 帳票挿入回数 */
		public const int UPOS_DVS_PTR_FORM_INSERTION_COUNT				= 2002;
		/* ペーパ位置エラー回復回数 */
		public const int UPOS_DVS_PTR_HOME_ERROR_COUNT					= 2003;
		/* ジャーナル印字文字数 */
		public const int UPOS_DVS_PTR_JNL_CHARACTER_PRINTED_COUNT 		= 2004;
		/* ジャーナル印字行数 */
		public const int UPOS_DVS_PTR_JNL_LINE_PRINTED_COUNT 			= 2005;
		/* 連続印字可能上限温度超過回数 */
		public const int UPOS_DVS_PTR_MAXIMUM_TEMP_REACHED_COUNT 		= 2006;
		/* NVRAM書込回数 */
		public const int UPOS_DVS_PTR_NVRAM_WRITE_COUNT 				= 2007;
		/* ペーパカット回数 */
		public const int UPOS_DVS_PTR_PAPER_CUT_COUNT 					= 2008;
		/* ペーパカット失敗回数 */
		public const int UPOS_DVS_PTR_FAILED_PAPERCUT_COUNT				= 2009;
		/* プリンタFAULT発生回数 */
		public const int UPOS_DVS_PTR_PRINTER_FAULT_COUNT 				= 2010;
		/* 印刷面変更回数 */
		public const int UPOS_DVS_PTR_PRINT_SIDE_CHANGE_COUNT			= 2011;
		/* 印刷面変更失敗回数 */
		public const int UPOS_DVS_PTR_FAILED_PRINT_SIDE_CHANGE_COUNT	= 2012;
		/* レシート印字文字数 */
		public const int UPOS_DVS_PTR_REC_CHARACTER_PRINTED_COUNT 		= 2013;
		/* レシート印字行数 */
		public const int UPOS_DVS_PTR_REC_LINE_PRINTED_COUNT 			= 2014;
		/* レシートラインフィード行数 */
		public const int UPOS_DVS_PTR_REC_LINE_FEED_COUNT 				= 2015;
		/* レシートカバーオープン回数 */
		public const int UPOS_DVS_PTR_REC_COVER_OPEN_COUNT 				= 2016;
		/* スリップ印字文字数 */
		public const int UPOS_DVS_PTR_SLIP_CHARACTER_PRINTED_COUNT 	= 2017;
		/* スリップ印字行数 */
		public const int UPOS_DVS_PTR_SLIP_LINE_PRINTED_COUNT 			= 2018;
		/* スリップラインフィード行数 */
		public const int UPOS_DVS_PTR_SLIP_LINE_FEED_COUNT 			= 2019;
		/* スリップカバーオープン回数 */
		public const int UPOS_DVS_PTR_SLIP_COVER_OPEN_COUNT 			= 2020;
		/* スタンプ発光回数 */
		public const int UPOS_DVS_PTR_STAMP_FIRE_COUNT 				= 2021;
		
		/* 読込成功回数 */
		public const int UPOS_DVS_MICR_GOOD_READ_COUNT				= 3001;
		/* 読込失敗回数 */
		public const int UPOS_DVS_MICR_FAILE_READ_COUNT				= 3002;
		/* データ処理失敗回数 */
		public const int UPOS_DVS_MICR_FAILED_DATA_PARSE_COUNT			= 3003;
		
		/* スキャン回数 */
		public const int UPOS_DVS_CHECK_CHECKS_SCANNED_COUNT			= 4001;
		/* ＯＣＲ読込成功回数 */
		public const int UPOS_DVS_CHECK_GOOD_READ_COUNT				= 4002;
		/* ＯＣＲ読込失敗回数 */
		public const int UPOS_DVS_CHECK_FAILED_READ_COUNT				= 4003;
		
		/* オンラインへの移行回数 */
		public const int UPOS_DVS_DISP_ONLINE_TRANSITION_COUNT			= 5001;
		
		/* オープン成功回数 */
		public const int UPOS_DVS_DRAWER_GOOD_OPEN_COUNT				= 6001;
		/* オープン失敗回数 */
		public const int UPOS_DVS_DRAWER_FAILED_OPEN_COUNT				= 6002;
		
		/* バーコードスキャン成功回数 */
		public const int UPOS_DVS_SCAN_GOOD_SCAN_COUNT				= 7001;
		
		/* リード成功回数 */
		public const int UPOS_DVS_MSR_GOOD_READ_COUNT					= 8001;
		/* リード失敗回数 */
		public const int UPOS_DVS_MSR_FAILED_READ_COUNT				= 8002;
		/* 読込不能カード検出回数 */
		public const int UPOS_DVS_MSR_UNREADBLE_CARD_COUNT				= 8003;
		/* ライト成功回数 */
		public const int UPOS_DVS_MSR_GOOD_WRITE_COUNT				= 8004;
		/* ライト失敗回数 */
		public const int UPOS_DVS_MSR_FAILED_WRITE_COUNT				= 8005;
		/* トラック１先頭マーク読込失敗回数 */
		public const int UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK1_COUNT	= 8006;
		/* トラック１フォーマットエラー回数 */
		public const int UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK1_COUNT	= 8007;
		/* トラック２先頭マーク読込失敗回数 */
		public const int UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK2_COUNT	= 8008;
		/* トラック２フォーマットエラー回数 */
		public const int UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK2_COUNT	= 8009;
		/* トラック３先頭マーク読込失敗回数 */
		public const int UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK3_COUNT	= 8010;
		/* トラック３フォーマットエラー回数 */
		public const int UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK3_COUNT	= 8011;
		/* トラック４先頭マーク読込失敗回数 */
		public const int UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK4_COUNT	= 8012;
		/* トラック４フォーマットエラー回数 */
		public const int UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK4_COUNT	= 8013;
		
		/* ポジション変更回数 */
		public const int UPOS_DVS_LOCK_POSITION_CHANGE_COUNT			= 9001;
		
		/* 書込回数 */
		public const int UPOS_DVS_EJ_WRITE_COUNT						= 10001;
		/* 書込失敗回数 */
		public const int UPOS_DVS_EJ_FAILED_WRITE_COUNT				= 10002;
		/* データ消去回数 */
		public const int UPOS_DVS_EJ_ERASE_COUNT						= 10003;
		/* ジャーナルメディア取り出し回数 */
		public const int UPOS_DVS_EJ_MEDIUM_REMOVED_COUNT				= 10004;
		/* メディア容量 */
		public const int UPOS_DVS_EJ_MEDIUM_SIZE						= 10005;
		/* メディア空き容量 */
		public const int UPOS_DVS_EJ_MEDIUM_FREE_SPACE				= 10006;
		
		// DVX0.1 ----------------------
		
		/// <summary>
		/// UPOS共通の統計アイテムIDです。
		/// </summary>
		public const string DVS_STR_ITEM_NAME_UPOS = "U_";
		/// <summary>
		/// デバイス固有の統計アイテムIDです。
		/// </summary>
		public const string DVS_STR_ITEM_NAME_VENDOR = "M_";
	}
}
