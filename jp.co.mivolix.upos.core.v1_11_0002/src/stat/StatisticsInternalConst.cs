/// <summary>
/// UPOS StatisticsInternalConst 群
/// </summary>
namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>
	/// 統計情報内部共通定数群
	/// </summary>
	public struct StatisticsInternalConst
	{
	    /// <summary>
	    /// 統計情報データ：カウント型（カウントアップ型）
	    /// </summary>
	    public const int DVS_DATA_KIND_COUNT = 0;
	    /// <summary>
	    /// 統計情報データ：直接指定型
	    /// </summary>
	    public const int DVS_DATA_KIND_RESET = 1;
	    /// <summary>
	    /// 統計情報データ：アプリ記録型（アプリケーションセーブ型）
	    /// </summary>
	    public const int DVS_DATA_KIND_SAVE = 2;

	    /// <summary>
	    /// 統計情報情報記載場所：リソースファイル1 jar
	    /// </summary>
	    public const int DVS_RESOURCE_JAR = 1;
	    /// <summary>
	    /// 統計情報情報記載場所：リソースファイル2 保存ファイル
	    /// </summary>
	    public const int DVS_RESOURCE_SAVE = 2;
	    /// <summary>
	    /// 統計情報情報記載場所：特殊ファイル3 Windows→regファイル LINUX→テキストファイル
	    /// </summary>
	    public const int DVS_RESOURCE_TEXT = 3;

	    /// <summary>
	    /// 統計情報の記録型：文字列型
	    /// </summary>
	    public const int DVS_TYPE_STRING = 11;
	    /// <summary>
	    /// 統計情報の記録型：数値型
	    /// </summary>
	    public const int DVS_TYPE_NUMERIC = 12;
	    /// <summary>
	    /// 統計情報の記録型：時間
	    /// </summary>
	    public const int DVS_TYPE_HOURS = 13;

	    //////////////////////////////////////
	    // プロパティ名
	    //////////////////////////////////////
	    /// <summary>
	    /// ID
	    /// </summary>
	    public const int DVS_ATTR_ID = 101;
	    /// <summary>
	    /// グループ管理ID
	    /// </summary>
	    public const int DVS_ATTR_GROUP = 102;
	    /// <summary>
	    /// デバイス型(数値)、UPOS型(文字)
	    /// </summary>
	    public const int DVS_ATTR_TYPE = 103;

	    /// <summary>
	    /// 項目の解説
	    /// </summary>
	    public const int DVS_ATTR_DEFINE = 104;

	    /// <summary>
	    /// 1:up 2:reset 3:count
	    /// </summary>
	    public const int DVS_ATTR_COUNT_MODE = 105;
	    /// <summary>
	    /// 取得OK
	    /// </summary>
	    public const int DVS_ATTR_RETRIEVE = 106;
	    /// <summary>
	    /// 書換OK
	    /// </summary>
	    public const int DVS_ATTR_UPDATE = 107;
	    /// <summary>
	    /// リセットOK
	    /// </summary>
	    public const int DVS_ATTR_RESET = 108;
	    /// <summary>
	    /// 保存要
	    /// </summary>
	    public const int DVS_ATTR_SAVE = 109;
	    /// <summary>
	    /// 同じ項目間ならコピーしてよい初期値
	    /// </summary>
	    public const int DVS_ATTR_DEFAULT_VALUE = 110;
	    /// <summary>
	    /// データ取得が失敗したときの値
	    /// </summary>
	    public const int DVS_ATTR_FAILED_VALUE = 111;
	    /// <summary>
	    /// データの読み方
	    /// </summary>
	    public const int DVS_ATTR_READ_COMMAND = 112;
	    /// <summary>
	    /// データの書き方
	    /// </summary>
	    public const int DVS_ATTR_UPDATE_COMMAND = 113;
	    /// <summary>
	    /// データの消し方
	    /// </summary>
	    public const int DVS_ATTR_RESET_COMMAND = 114;
	    /// <summary>
	    /// 「14 00」みたいに印字幅を取得するために確定で送らないといけないデータならここでYを入れておく
	    /// </summary>
	    public const int DVS_ATTR_SURELY = 115;

	    //////////////////////////////////////
	    // パース方法
	    //////////////////////////////////////
	    /// <summary>
	    /// UPOSデフォルトパース方法
	    /// </summary>
	    public const int PARSEMODE_UPOSSTAT = 1;
	    /// <summary>
	    /// 保存ファイルパース方法
	    /// </summary>
	    public const int PARSEMODE_SAVEDATA = 2;
	    /// <summary>
	    /// デバイス情報取得専用パース方法
	    /// </summary>
	    public const int PARSEMODE_DEVICE = 3;
	    /// <summary>
	    /// 印字枚数カウント専用パース方法
	    /// </summary>
	    public const int PARSEMODE_STATISTICS = 4;

	    // 0x1dは00xxxxxに置き換わるため16進数1d型は同じ数値で同じ用途の物をつくって送信しないといけない。
	    /// <summary>
	    /// 1d型GS I命令
	    /// </summary>
	    public const int DVS_CMD_TYPE_GSI = 1;
	    /// <summary>
	    /// 1d型GS g命令
	    /// </summary>
	    public const int DVS_CMD_TYPE_GSG = 2;

	}
}
