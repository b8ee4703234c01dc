namespace jp.co.mivolix.upos.micr.decode
{
    using System;

    /// <summary>
    /// Interface definition for an object that decodes MICR data.
    /// </summary>
    public interface BaseMICRDataDecoder
    {
        /// <summary>
        /// Decode data
        /// </summary>
        void DecodeData(String strData);

        /// <summary>
        /// Both settings change how DecodeData splits the data, so set them before decoding.
        /// </summary>
        void SetSetting(int iSetting);

        void SetDigitEnable(int iEnable);

        /// <summary>
        /// Fields below come from the last DecodeData call.
        /// </summary>
        String GetRawData();

        String GetAccountNumber();

        String GetAmount();

        String GetBankNumber();

        String GetEPC();

        String GetSerialNumber();

        String GetTransitNumber();

        int GetCheckType();

        int GetCountryCode();
    }
}
