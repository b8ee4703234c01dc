namespace  jp.co.mivolix.upos.core.v1_11_0002.stat 
{
	/// <summary>
	/// プロパティの定数
	/// </summary>
	public class StatisticsPropertyConst
	{
		/// <summary>
		/// 値：システム名
		/// </summary>
		public const string DVS_STR_ATTR_SYSTEM_NAME = "SystemName";

		/// <summary>
		/// 値：ユーザ名
		/// </summary>
		public const string DVS_STR_ATTR_USER_NAME = "UserName";

		/// <summary>
		/// 値：統計情報番号
		/// </summary>
		public const string DVS_STR_ATTR_ID = "ID";

		/// <summary>
		/// 値：統計情報名
		/// </summary>
		public const string DVS_STR_ATTR_GROUP = "Group";

		/// <summary>
		/// 値：種別
		/// </summary>
		public const string DVS_STR_ATTR_TYPE = "Type";

		/// <summary>
		/// 値：情報定義
		/// </summary>
		public const string DVS_STR_ATTR_DEFINE = "Define";

		/// <summary>
		/// 値：確実性
		/// </summary>
		public const string DVS_STR_ATTR_SURELY = "Surely";

		/// <summary>
		/// 値：計数方法説明
		/// </summary>
		public const string DVS_STR_ATTR_COUNT_MODE = "Count";

		/// <summary>
		/// 値：取得
		/// </summary>
		public const string DVS_STR_ATTR_RETRIEVE = "Retrieve";

		/// <summary>
		/// 値：更新
		/// </summary>
		public const string DVS_STR_ATTR_UPDATE = "Update";

		/// <summary>
		/// 値：リセット（リセットするためのメソッド名）
		/// </summary>
		public const string DVS_STR_ATTR_RESET = "Reset";

		/// <summary>
		/// 値：保存
		/// </summary>
		public const string DVS_STR_ATTR_SAVE = "Save";

		/// <summary>
		/// 値：情報未取得時の値
		/// </summary>
		public const string DVS_STR_ATTR_DEFAULT_VALUE = "Default";

		/// <summary>
		/// 値： 障害発生時の値
		/// </summary>
		public const string DVS_STR_ATTR_FAILED_VALUE = "Failed";

		/// <summary>
		/// 値： 読み取りコマンド
		/// </summary>
		public const string DVS_STR_ATTR_READ_COMMAND = "ReadCommand";

		/// <summary>
		/// 値： 更新コマンド
		/// </summary>
		public const string DVS_STR_ATTR_UPDATE_COMMAND = "UpdateCommand";

		/// <summary>
		/// 値： リセットコマンド
		/// </summary>
		public const string DVS_STR_ATTR_RESET_COMMAND = "ResetCommand";
	}
}
