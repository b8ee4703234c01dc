/*
 * Integer constants for statistics handling, grouped by prefix into attribute codes, command
 * types, data kinds, resource kinds, value types and parse modes.
 */
namespace jp.co.mivolix.upos.stat
{
    public struct StatisticsInternalConst
    {
        /// <summary>
        /// The attribute codes cover 0x65 to 0x73 with no gaps, which makes fifteen values.
        /// DEFAULT_VALUE is written as 110, or 0x6e, and sits between SAVE at 0x6d and FAILED_VALUE
        /// at 0x6f.
        /// </summary>
        public const int DVS_ATTR_COUNT_MODE = 0x69;
        public const int DVS_ATTR_DEFAULT_VALUE = 110;
        public const int DVS_ATTR_DEFINE = 0x68;
        public const int DVS_ATTR_FAILED_VALUE = 0x6f;
        public const int DVS_ATTR_GROUP = 0x66;
        public const int DVS_ATTR_ID = 0x65;
        public const int DVS_ATTR_READ_COMMAND = 0x70;
        public const int DVS_ATTR_RESET = 0x6c;
        public const int DVS_ATTR_RESET_COMMAND = 0x72;
        public const int DVS_ATTR_RETRIEVE = 0x6a;
        public const int DVS_ATTR_SAVE = 0x6d;
        public const int DVS_ATTR_SURELY = 0x73;
        public const int DVS_ATTR_TYPE = 0x67;
        public const int DVS_ATTR_UPDATE_COMMAND = 0x71;
        public const int DVS_ATTR_UPDATE = 0x6b;
        /// <summary>
        /// Command types are 1 and 2, data kinds are 0 to 2, and resource kinds are 1 to 3. Values
        /// repeat across these groups, so an int only has meaning together with its group.
        /// </summary>
        public const int DVS_CMD_TYPE_GSG = 2;
        public const int DVS_CMD_TYPE_GSI = 1;
        public const int DVS_DATA_KIND_COUNT = 0;
        public const int DVS_DATA_KIND_RESET = 1;
        public const int DVS_DATA_KIND_SAVE = 2;
        public const int DVS_RESOURCE_JAR = 1;
        public const int DVS_RESOURCE_SAVE = 2;
        public const int DVS_RESOURCE_TEXT = 3;
        /// <summary>
        /// Value types 11 to 13 do not collide with any other group in this struct.
        /// </summary>
        public const int DVS_TYPE_HOURS = 13;
        public const int DVS_TYPE_NUMERIC = 12;
        public const int DVS_TYPE_STRING = 11;
        /// <summary>
        /// Parse modes are 1 to 4 and are listed here from highest to lowest.
        /// </summary>
        public const int PARSEMODE_DEVICE = 3;
        public const int PARSEMODE_SAVEDATA = 2;
        public const int PARSEMODE_STATISTICS = 4;
        public const int PARSEMODE_UPOSSTAT = 1;
    }
}
