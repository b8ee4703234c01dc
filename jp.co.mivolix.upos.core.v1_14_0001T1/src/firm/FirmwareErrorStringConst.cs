/*
 * Fixed English message texts for firmware error information. There is one each for a bad file,
 * another firmware run already in progress, a write failure, a communication failure, a recovery
 * failure and a general error.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
    public class FirmwareErrorStringConst
    {
        /*ファームウェア処理にて使用する,エラー情報に格納するエラー情報文字列の定義です。*/

        //ファイル異常
        public const string ERROR_STR_FIRM_BAD_FILE = "The file of firmware is illegal.";

        //同時実行エラー
        public const string ERROR_STR_FIRM_ANOTHER_FIRM_ACTION = "In addition the firmware processing is during execution with the process.";
        public const string ERROR_STR_FIRM_FAILED_WRITE_FIRMWARE = "It failed to the rewriting of firmware.";
        public const string ERROR_STR_FIRM_PORT_ERROR = "It failed to the communication of firmware processing.";
        public const string ERROR_STR_FIRM_RECOVERY_ERROR = "The error occurred during recovery of firmware processing.";
        public const string ERROR_STR_FIRM_ERROR = "The error occurred during firmware processing.";
    }
}
