/*
 * Declares scanner data decoding: a raw string goes in, and data bytes, label bytes and a type
 * come out. Setting, digit and symbology configuration can be passed in.
 */
namespace jp.co.mivolix.upos.scan.decode
{
	public interface BaseScanDataDecoder
	{

		void DecodeData(string strRawData);
		byte[] GetScanData();
		byte[] GetScanDataLabel();
		int GetScanDataType();
		void SetSetting(int iSetting);
		void SetDigitEnable(int iEnable);
		void SetSymbologyInfo(BaseSymbologyInfo objSymbol);

	}
}
