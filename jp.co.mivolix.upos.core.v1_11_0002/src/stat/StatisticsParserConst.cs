using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	/// <summary>
	/// Constant class for a statistical information file and a save information file
	/// </summary>
	public class StatisticsParserConst
	{
		// The path of a property file installed in Windows.
		public const string DVS_STR_SETTING_PATH = "/mivolix/xml/stat";

		// A common property file name.
		public const string DVS_STR_COMMON_PROPERTIES_FILENAME = "statistics.xml";

		// Table node name.
		public const string DVS_STR_NODE_NAME = "Statistics";

		// device node name.
		public const string DVS_STR_DEVICE_NODE_NAME = "Device";

		// Root name.
		public const string DVS_STR_NODE_NAME_COMMON = "Common";

		// Group name of the equipment.
		public const string DVS_STR_GROUP_EQUIPMENT = "Equipment";

		// The group name of the event.
		public const string DVS_STR_GROUP_EVENT = "Event";

		// Device count name.
		public const string DVS_STR_COUNT_DEVICE = "Device";

		// Port names.
		public static string[] DVS_STR_PORT_NAME = { "RS232", "Parallel", "USB", "Network", "Other", "Network" };

		// Service count name.
		public const string DVS_STR_COUNT_SERVICE = "Service";

		// Not Count name.
		public const string DVS_STR_COUNT_NOT_COUNTED = "NotCounted";

		// String type name.
		public const string DVS_STR_TYPE_STRING = "String";

		// Numeric type name.
		public const string DVS_STR_TYPE_NUMERIC = "Numeric";

		// Date type name.
		public const string DVS_STR_TYPE_DATE = "Date";

		// Boolean type name.
		public const string DVS_STR_TYPE_BOOLEAN = "Boolean";

		// Float type name.
		public const string DVS_STR_TYPE_FLOAT = "Float";

		// Definition type name.
		public const string DVS_STR_DEFINE_VENDOR_ITEM = "Vendor";

		// Definition type name.
		public const string DVS_STR_DEFINE_UPOS_ITEM = "UPOS";

		// The name of the attribute which is equipment in the name and name of the item.
		public const string DVS_STR_ATR_STD_KEY = "Name";

		// The name of the attribute of initial value or a sales target.
		public const string DVS_STR_ATR_STD_VALUE = "Value";

		// Node name for creation.
		public const string DVS_STR_CREATE_NODE = "Node";

		// Text modeling name.
		public const string DVS_STR_CREATE_TEXT = "Text";

		// Save information file the root node name.
		public const string DVS_STR_SAVE_NODE_NAME = "SaveData";

		// Category tag name.
		public const string DVS_STR_SAVE_TAG_CATEGORY = "Category";

		// The item tag name.
		public const string DVS_STR_SAVE_TAG_ITEM = "Item";

		// Data tag name.
		public const string DVS_STR_SAVE_TAG_DATA = "Data";

		// Reset tag data.
		public const string DVS_STR_SAVE_KEY_RESET = "Reset";

		// Save tag data.
		public const string DVS_STR_SAVE_KEY_SAVE = "Save";

		// Attribute name.
		public const string DVS_STR_SAVE_ATTRIBUTE_NAME = "Name";

		// Attribute value.
		public const string DVS_STR_SAVE_ATTRIBUTE_VALUE = "Value";

		// Upos schema file
		public const string DVS_STR_SCHEMA_UPOSSTAT = "/mivolix/xml/stat/uposstat.xsd";

		// Save data schema file
		public const string DVS_STR_SCHEMA_SAVEDATA = "/mivolix/xml/stat/savedata.xsd";

		// Device schema file
		public const string DVS_STR_SCHEMA_DEVICE = "/mivolix/xml/stat/device.xsd";

		// Statistics schema file
		public const string DVS_STR_SCHEMA_STATISTICS = "/mivolix/xml/stat/statistics.xsd";

		// Save information file Char-code.
		public const string DVS_STR_CODE_TYPE = "UTF-8";
	}
}
