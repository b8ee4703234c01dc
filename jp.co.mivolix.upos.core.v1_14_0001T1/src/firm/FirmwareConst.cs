/*
 * Shared constants for firmware work: operation name strings, update step values and the managed
 * result codes.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    public class FirmwareConst
    {
        public const string FIRM_METHOD_COMPARE = "compareFirmwareVersion";
        public const string FIRM_METHOD_UPDATE = "updateFirmware";

        // 更新処理の分割進捗
        public const int FIRM_UPDATE_PROCESS_FILE_CHECK = 1;
        /// <summary>
        /// The step values are distinct single bits, so any combination, such as 1 | 2 = 3, is
        /// unambiguous.
        /// </summary>
        public const int FIRM_UPDATE_PROCESS_UPDATING = 2;
        public const int FIRM_UPDATE_PROCESS_RESET = 4;
        public const int FIRM_UPDATE_PROCESS_COMPLETE = 8;


        //API関係
        public const int FIRM_UNKNOWN_VALUE = -1;
        /// <summary>
        /// The native wrappers return -1 when their call throws. The values 100 to 105 repeat
        /// numbers used by FirmwareUpdateAPIConst with other meanings.
        /// </summary>
        public const int FIRM_RESULT_UNKNOWN = -1;
        public const int FIRM_RESULT_SUCCESS = 0;
        public const int FIRM_RESULT_ERROR = 100;
        public const int FIRM_RESULT_ERROR_BAD_PORT = 101;
        public const int FIRM_RESULT_ERROR_WRITE_FIRM = 102;
        public const int FIRM_RESULT_ERROR_BAD_FILE = 103;
        public const int FIRM_RESULT_ERROR_NO_FILE = 104;
        public const int FIRM_RESULT_ERROR_INFO_03_CHECK = 105;

        //バージョン比較結果　ファーム
        public const int FIRM_RESULT_COMPARE_OLDER_FIRM = 11;
        public const int FIRM_RESULT_COMPARE_NEWER_FIRM = 12;
        public const int FIRM_RESULT_COMPARE_SAME_FIRM = 13;
        public const int FIRM_RESULT_COMPARE_CANNOT_COMPARE = 14;
    }
}
