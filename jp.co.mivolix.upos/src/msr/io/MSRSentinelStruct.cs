/*
 * Plain value holder for the MSR hook settings: start and end sentinels for four track slots, a
 * general footer, a timeout and a track-info flag word, all defaulting to nul or zero.
 * MSRIOControlInfo.CreateMSRSentinelStruct fills every field, and the getters and setters do no
 * checking.
 */
namespace jp.co.mivolix.upos.msr.io
{
	public class MSRSentinelStruct
	{
		/// <summary>
		/// A '\0' start or end sentinel marks an unused track slot. MSRIOControlInfo keeps each
		/// pair either both set or both nul.
		/// </summary>
		private char m_cStartSentinel1 = '\0';
		private char m_cStartSentinel2 = '\0';
		private char m_cStartSentinel3 = '\0';
		private char m_cStartSentinel4 = '\0';
		private char m_cEndSentinel1 = '\0';
		private char m_cEndSentinel2 = '\0';
		private char m_cEndSentinel3 = '\0';
		private char m_cEndSentinel4 = '\0';
		private char m_cGeneralFooter = '\0';
		/// <summary>
		/// Receives the character-interval timeout from MSRIOControlInfo, which defaults it to 100.
		/// </summary>
		private short m_sTimeout = 0;
		/// <summary>
		/// Bit flags built by CreateMSRSentinelStruct: 0x01 to 0x04 for tracks 1 to 3, 0x08 for
		/// JIS2, 0x10 for a general footer, 0x20 for keyboard 106, and 0x40 for shift. The field is
		/// declared short, but only the low byte is filled.
		/// </summary>
		private short m_sTrackInfo = 0;

		public virtual char GetStartSentinel1()
		{
			return m_cStartSentinel1;
		}

		public virtual void SetStartSentinel1(char cValue)
		{
			m_cStartSentinel1 = cValue;
		}

		public virtual char GetStartSentinel2()
		{
			return m_cStartSentinel2;
		}

		public virtual void SetStartSentinel2(char cValue)
		{
			m_cStartSentinel2 = cValue;
		}

		public virtual char GetStartSentinel3()
		{
			return m_cStartSentinel3;
		}

		public virtual void SetStartSentinel3(char cValue)
		{
			m_cStartSentinel3 = cValue;
		}

		public virtual char GetStartSentinel4()
		{
			return m_cStartSentinel4;
		}

		public virtual void SetStartSentinel4(char cValue)
		{
			m_cStartSentinel4 = cValue;
		}

		public virtual char GetEndSentinel1()
		{
			return m_cEndSentinel1;
		}

		public virtual void SetEndSentinel1(char cValue)
		{
			m_cEndSentinel1 = cValue;
		}

		public virtual char GetEndSentinel2()
		{
			return m_cEndSentinel2;
		}

		public virtual void SetEndSentinel2(char cValue)
		{
			m_cEndSentinel2 = cValue;
		}

		public virtual char GetEndSentinel3()
		{
			return m_cEndSentinel3;
		}

		public virtual void SetEndSentinel3(char cValue)
		{
			m_cEndSentinel3 = cValue;
		}

		public virtual char GetEndSentinel4()
		{
			return m_cEndSentinel4;
		}

		public virtual void SetEndSentinel4(char cValue)
		{
			m_cEndSentinel4 = cValue;
		}

		public virtual char GetGeneralFooter()
		{
			return m_cGeneralFooter;
		}

		public virtual void SetGeneralFooter(char cValue)
		{
			m_cGeneralFooter = cValue;
		}

		public virtual short GetTimeout()
		{
			return m_sTimeout;
		}

		public virtual void SetTimeout(short sValue)
		{
			m_sTimeout = sValue;
		}

		public virtual short GetTrackInfo()
		{
			return m_sTrackInfo;
		}

		public virtual void SetTrackInfo(short sValue)
		{
			m_sTrackInfo = sValue;
		}
	}
}
