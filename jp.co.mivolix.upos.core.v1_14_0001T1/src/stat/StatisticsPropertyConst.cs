/*
 * Holds the attribute names read from the statistics XML files; StatisticsProperty.SetConvertList
 * registers all but SystemName and UserName in its conversion map, giving each a numeric key from
 * 101 (ID) to 115 (Surely).
 */
using System;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
	public class StatisticsPropertyConst
	{
		// Attribute name
		public const string DVS_STR_ATTR_SYSTEM_NAME = "SystemName";
		public const string DVS_STR_ATTR_USER_NAME = "UserName";
		public const string DVS_STR_ATTR_ID = "ID";
		public const string DVS_STR_ATTR_GROUP = "Group";
		public const string DVS_STR_ATTR_TYPE = "Type";
		public const string DVS_STR_ATTR_DEFINE = "Define";
		/// <summary>
		/// Declared here before Count, but registered last in the conversion list, as key 115.
		/// </summary>
		public const string DVS_STR_ATTR_SURELY = "Surely";
		public const string DVS_STR_ATTR_COUNT_MODE = "Count";
		public const string DVS_STR_ATTR_RETRIEVE = "Retrieve";
		public const string DVS_STR_ATTR_UPDATE = "Update";
		/// <summary>
		/// The save file's Data entries named Reset and Save are matched as literal strings in
		/// ReadSaveData, not through these constants.
		/// </summary>
		public const string DVS_STR_ATTR_RESET = "Reset";
		public const string DVS_STR_ATTR_SAVE = "Save";
		public const string DVS_STR_ATTR_DEFAULT_VALUE = "Default";
		public const string DVS_STR_ATTR_FAILED_VALUE = "Failed";
		public const string DVS_STR_ATTR_READ_COMMAND = "ReadCommand";
		public const string DVS_STR_ATTR_UPDATE_COMMAND = "UpdateCommand";
		public const string DVS_STR_ATTR_RESET_COMMAND = "ResetCommand";
	}
}
