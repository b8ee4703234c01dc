/*
 * Holds the fixed strings used for statistics XML: tag names, attribute names and values,
 * save-data tags, and the embedded resource paths of the schemas. StatisticsParser reads some of
 * them directly: it compares the statistics file name to choose its parse mode and opens the
 * schema paths as resources.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
    /// <summary>
    /// DVS_STR_COMMON_PROPERTIES_FILENAME is compared with the last path segment in ParseFile; a
    /// match gives mode 4 with the statistics schema. DVS_STR_ATR_STD_KEY has the same value,
    /// "Name", that MoveChildNode uses as a literal when it matches children.
    /// </summary>
    public class StatisticsParserConst
    {
        /// <summary>
        /// 統計情報設定のパス
        /// </summary>
        public const string DVS_STR_SETTING_PATH = "/mivolix/xml/stat";
        /// <summary>
        /// リソースで取得する個別のプロパティファイル名
        /// </summary>
        public const string DVS_STR_COMMON_PROPERTIES_FILENAME = "statistics.xml";
        
        // デバイスプロパティ用の固定語
        /// <summary>
        /// ノード名
        /// </summary>
        public const string DVS_STR_NODE_NAME = "Statistics";
        /// <summary>
        /// デバイス持つタグ名
        /// </summary>
        public const string DVS_STR_DEVICE_NODE_NAME = "Device";
        /// <summary>
        /// デバイス・サービス兼用ノード名
        /// </summary>
        public const string DVS_STR_NODE_NAME_COMMON = "Common";
        /// <summary>
        /// 個別情報グループ定数
        /// </summary>
        public const string DVS_STR_GROUP_EQUIPMENT = "Equipment";
        /// <summary>
        /// 記録エラー情報グループ定数
        /// </summary>
        public const string DVS_STR_GROUP_EVENT = "Event";
        /// <summary>
        /// デバイスカウント種類定数
        /// </summary>
        public const string DVS_STR_COUNT_DEVICE = "Device";
        /// <summary>
        /// サービスカウント種類定数
        /// </summary>
        public const string DVS_STR_COUNT_SERVICE = "Service";
        /// <summary>
        /// 非カウント種類定数
        /// </summary>
        public const string DVS_STR_COUNT_NOT_COUNTED = "NotCounted";
        /// <summary>
        /// 属性値(文字列型)
        /// </summary>
        public const string DVS_STR_TYPE_STRING = "String";
        /// <summary>
        /// 属性値(整数型)
        /// </summary>
        public const string DVS_STR_TYPE_NUMERIC = "Numeric";
        /// <summary>
        /// 属性値(日付時刻型)
        /// </summary>
        public const string DVS_STR_TYPE_DATE = "Date";
        /// <summary>
        /// 属性値(論理値型)
        /// </summary>
        public const string DVS_STR_TYPE_BOOLEAN = "Boolean";
        /// <summary>
        /// 属性値(小数型)
        /// </summary>
        public const string DVS_STR_TYPE_FLOAT = "Float";
        /// <summary>
        /// 製品固有項目定義属性値
        /// </summary>
        public const string DVS_STR_DEFINE_VENDOR_ITEM = "Vendor";
        /// <summary>
        /// UPOS項目定義属性値
        /// </summary>
        public const string DVS_STR_DEFINE_UPOS_ITEM = "UPOS";
        /// <summary>
        /// 標準属性値キー情報
        /// </summary>
        public const string DVS_STR_ATR_STD_KEY = "Name";
        /// <summary>
        /// 標準属性値情報
        /// </summary>
        public const string DVS_STR_ATR_STD_VALUE = "Value";

        // 動作用
        /// <summary>
        /// 種類(ノード)
        /// </summary>
        public const string DVS_STR_CREATE_NODE = "Node";
        /// <summary>
        /// 種類(テキスト)
        /// </summary>
        public const string DVS_STR_CREATE_TEXT = "Text";

        // セーブ用
        public const string DVS_STR_SAVE_NODE_NAME 				= "SaveData";
        /// <summary>
        /// These names, along with the Reset and Save keys and the Name and Value attribute names,
        /// make up the tags and keys of the save-data set.
        /// </summary>
        public const string DVS_STR_SAVE_TAG_CATEGORY 			= "Category";
        public const string DVS_STR_SAVE_TAG_ITEM 				= "Item";
        public const string DVS_STR_SAVE_TAG_DATA 				= "Data";
        public const string DVS_STR_SAVE_KEY_RESET 				= "Reset";
        public const string DVS_STR_SAVE_KEY_SAVE 				= "Save";
        public const string DVS_STR_SAVE_ATTRIBUTE_NAME 		= "Name";
        public const string DVS_STR_SAVE_ATTRIBUTE_VALUE 		= "Value";
        public static string[]		DVS_STR_PORT_NAME 			= { "RS232", "Parallel", "USB", "Network", "Other", "Network", "Bluetooth" };
        
        // スキーマ
        public const string DVS_STR_SCHEMA_UPOSSTAT             = "/mivolix/xml/stat/uposstat.xsd";
        /// <summary>
        /// The schema paths go to GetResourceStream, which keeps only the file name and matches it
        /// as a suffix of the manifest resource names. The directory part therefore doesn't affect
        /// which resource is found.
        /// </summary>
        public const string DVS_STR_SCHEMA_SAVEDATA             = "/mivolix/xml/stat/savedata.xsd";
        public const string DVS_STR_SCHEMA_DEVICE               = "/mivolix/xml/stat/device.xsd";
        public const string DVS_STR_SCHEMA_STATISTICS           = "/mivolix/xml/stat/statistics.xsd";

        // サポートコード
        public const string DVS_STR_CODE_TYPE                   = "UTF-8";
    }
}
