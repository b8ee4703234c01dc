/*
 * DecodeData takes one string, two int setters configure decoding, and six string getters plus two
 * int getters expose the results.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.micr.decode
{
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
