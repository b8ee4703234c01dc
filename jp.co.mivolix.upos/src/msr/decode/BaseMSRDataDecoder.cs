/*
 * Declares decoding of one raw string into an MSRDecodeStruct that is fetched afterwards.
 */
namespace jp.co.mivolix.upos.msr.decode
{
	public interface BaseMSRDataDecoder
	{
		MSRDecodeStruct GetMSRDecodeStruct();
		void DecodeData(string strData);
	}
}
