using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.stat
{
	/// <summary>
	/// StatisticsParser class module
	/// ConstProperty
	/// </summary>
	public class StatisticsParserConst
	{
		/// <summary>
		/// Specify XSD file path
		/// </summary>
		public const String DVS_STR_SETTING_PATH = "/mivolix/xml/stat";

		/// <summary>
		/// Statistical ase XML file
		/// </summary>
		public const String DVS_STR_COMMON_PROPERTIES_FILENAME = "statistics.xml";

		/// <summary>
		/// Statistical ase XML file (root element name)
		/// </summary>
		public const String DVS_STR_NODE_NAME = "Statistics";

		/// <summary>
		/// Statistical ase XML file (element name of device)
		/// </summary>
		public const String DVS_STR_DEVICE_NODE_NAME = "Device";

		/// <summary>
		/// Statistical ase XML file (element name of common)
		/// </summary>
		public const String DVS_STR_NODE_NAME_COMMON = "Common";

		/// <summary>
		/// Port names
		/// </summary>
		public static String[] DVS_STR_PORT_NAME = { "RS232", "Parallel", "USB", "Network", "Other", "Network", "Bluetooth" };

		/// <summary>
		/// Group name of equipment
		/// </summary>
		public const String DVS_STR_GROUP_EQUIPMENT = "Equipment";

		/// <summary>
		/// Group name of event
		/// </summary>
		public const String DVS_STR_GROUP_EVENT = "Event";

		/// <summary>
		/// Category key : Name of equipment
		/// </summary>
		public const String DVS_STR_COUNT_DEVICE = "Device";

		/// <summary>
		/// Category key : Name of event
		/// </summary>
		public const String DVS_STR_COUNT_SERVICE = "Service";

		/// <summary>
		/// Category key : Name of event is not recorded
		/// </summary>
		public const String DVS_STR_COUNT_NOT_COUNTED = "NotCounted";

		/// <summary>
		/// Character string type : character string type
		/// </summary>
		public const string DVS_STR_TYPE_STRING = "String";

		/// <summary>
		/// Character string type : Numeric type
		/// </summary>
		public const string DVS_STR_TYPE_NUMERIC = "Numeric";

		/// <summary>
		/// Character string type : Date type
		/// </summary>
		public const string DVS_STR_TYPE_DATE = "Date";

		/// <summary>
		/// Character string type : Boolean type
		/// </summary>
		public const string DVS_STR_TYPE_BOOLEAN = "Boolean";

		/// <summary>
		/// Character string type : Float type
		/// </summary>
		public const string DVS_STR_TYPE_FLOAT = "Float";

		/// <summary>
		/// Definition type : Supplier Definition
		/// </summary>
		public const string DVS_STR_DEFINE_VENDOR_ITEM = "Vendor";

		/// <summary>
		/// Definition type : UPOS Definition
		/// </summary>
		public const string DVS_STR_DEFINE_UPOS_ITEM = "UPOS";

		/// <summary>
		/// Attribute : Name
		/// </summary>
		public const string DVS_STR_ATR_STD_KEY = "Name";

		/// <summary>
		/// Attribute : Value
		/// </summary>
		public const string DVS_STR_ATR_STD_VALUE = "Value";

		/// <summary>
		/// Creative (Node)
		/// </summary>
		public const string DVS_STR_CREATE_NODE = "Node";

		/// <summary>
		/// Creative (Text)
		/// </summary>
		public const string DVS_STR_CREATE_TEXT = "Text";
		
		/// <summary>
		/// Save data node
		/// </summary>
		public const string DVS_STR_SAVE_NODE_NAME = "SaveData";

		/// <summary>
		/// Save data category tag
		/// </summary>
		public const string DVS_STR_SAVE_TAG_CATEGORY = "Category";

		/// <summary>
		/// Save data item tag
		/// </summary>
		public const string DVS_STR_SAVE_TAG_ITEM = "Item";

		/// <summary>
		/// Save data data tag
		/// </summary>
		public const string DVS_STR_SAVE_TAG_DATA = "Data";

		/// <summary>
		/// Save data key setting : Reset
		/// </summary>
		public const string DVS_STR_SAVE_KEY_RESET = "Reset";

		/// <summary>
		/// Save data key setting : Save
		/// </summary>
		public const string DVS_STR_SAVE_KEY_SAVE = "Save";

		/// <summary>
		/// Save data attribute name
		/// </summary>
		public const string DVS_STR_SAVE_ATTRIBUTE_NAME = "Name";

		/// <summary>
		/// Save data attribute value
		/// </summary>
		public const string DVS_STR_SAVE_ATTRIBUTE_VALUE = "Value";

		/// <summary>
		/// ステータス共通定義xml格納ファイル名定数
		/// </summary>
		public const String DVS_STR_SCHEMA_UPOSSTAT = "/mivolix/xml/stat/uposstat.xsd";

		/// <summary>
		/// 保存ステータス定義xml格納ファイル名定数
		/// </summary>
		public const String DVS_STR_SCHEMA_SAVEDATA = "/mivolix/xml/stat/savedata.xsd";

		/// <summary>
		/// ステータスデバイス定義xml格納ファイル名定数
		/// </summary>
		public const String DVS_STR_SCHEMA_DEVICE = "/mivolix/xml/stat/device.xsd";

		/// <summary>
		/// ステータス定義xml格納ファイル名定数
		/// </summary>
		public const String DVS_STR_SCHEMA_STATISTICS = "/mivolix/xml/stat/statistics.xsd";

		/// <summary>
		/// IAL file storage encoding
		/// </summary>
		public const String DVS_STR_CODE_TYPE = "UTF-8";
	}
}
