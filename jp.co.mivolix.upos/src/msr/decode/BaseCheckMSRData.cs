/*
 * Declares setters that mirror the MSR capability and track properties, plus calls to clear data,
 * add MSRDecodeStruct track data, check it and return an MSRCardStruct. The interface itself
 * imposes no order of calls.
 */
namespace jp.co.mivolix.upos.msr.decode
{
	public interface BaseCheckMSRData
	{
		MSRCardStruct GetMSRCardStruct();
		void SetStartSentinels(char[] acStartSentinel);
		void SetEndSentinels(char[] acEndSentinel);
		void SetCapISO(bool bSupport);
		void SetCapJISOne(bool bSupport);
		void SetCapJISTwo(bool bSupport);
		void SetCapTransmitSentinels(bool bSupport);
		void SetCapWritableTracks(int iCapWritableTracks);
		void SetEncodingMaxLength(int iEncodingMaxLength);
		void SetDecodeData(bool bSupport);
		void SetErrorReportingType(int iType);
		void SetParseDecodeData(bool bSupport);
		void SetTracksToRead(int iTracks);
		void SetTracksToWrite(int iTracks);
		void ClearDatas();
		void AddTrackData(MSRDecodeStruct objMSRDecodeStruct);
		void CheckData();
	}
}
