/*
 * Defines two integer error codes, 1003 and 1004, that IllegalParameterException reads.
 */
namespace jp.co.mivolix.uposcommon
{
    public class ErrorExtendedConst
    {
        /** 設定値エラー */
        public const int MIVOLIX_EX_INVALID_VALUE = 1004;

        /** 未対応エラー */
        public const int MIVOLIX_EX_NOTSUPPORTED = 1003;
    }
}
