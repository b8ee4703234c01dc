/*
 * Contract for a MICR decoder: DecodeData takes the raw string, two setters take integer options,
 * and the getters return the decoded fields as strings and the check type and country code as
 * integers.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.micr.decode
{
    /// <summary>
    /// MICRデータのデコード
    /// </summary>
    public interface BaseMICRDataDecoder
    {
        void DecodeData(string strData);
        void SetSetting(int iSetting);
        void SetDigitEnable(int iEnable);
        string GetRawData();
        string GetAccountNumber();
        string GetAmount();
        string GetBankNumber();
        string GetEPC();
        string GetSerialNumber();
        string GetTransitNumber();
        int GetCheckType();
        int GetCountryCode();
    }
}
