/*
 * Holds the values for one track: a number, a status, a verify flag, eight text fields and two
 * byte arrays. Each value has a virtual getter and setter that store and return it with no checks
 * or conversion. A caller fills an instance through the setters and reads it back through the
 * getters, so nothing depends on the order of calls.
 */
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.msr.decode
{
	/// <summary>
	/// Fields decoded from one track. Strings start empty and arrays start zero-length, never null,
	/// until a setter stores a null.
	/// </summary>
	public class MSRDecodeStruct : CommonStruct
	{
		/// <summary>
		/// Starts at 0, and SetTrackNumber takes any int with no range check.
		/// </summary>
		private int m_iTrackNumber = 0;
		/// <summary>
		/// -1 until a status is set.
		/// </summary>
		private int m_iTrackStatus = -1;
		private bool m_bVerifyFlag = false;

		private string m_strAccountNumber = "";
		private string m_strExpirationDate = "";
		private string m_strFirstName = "";
		private string m_strMiddleInitial = "";
		private string m_strServiceCode = "";
		private string m_strSuffix = "";
		private string m_strSurname = "";
		private string m_strTitle = "";

		private byte[] m_abyTrackData = new byte[0];
		private byte[] m_abyDiscretionaryData = new byte[0];

		/// <summary>
		/// Only the field initializers run, so a new instance has track number 0, status -1, verify
		/// flag false, empty strings and empty arrays.
		/// </summary>
		public MSRDecodeStruct()
		{
		}

		public virtual int GetTrackNumber()
		{
			return m_iTrackNumber;
		}

		public virtual void SetTrackNumber(int iTrackNumber)
		{
			m_iTrackNumber = iTrackNumber;
		}

		public virtual int GetTrackStatus()
		{
			return m_iTrackStatus;
		}

		public virtual void SetTrackStatus(int iTrackStatus)
		{
			m_iTrackStatus = iTrackStatus;
		}

		public virtual bool GetVerifyFlag()
		{
			return m_bVerifyFlag;
		}

		public virtual void SetVerifyFlag(bool bVerifyFlag)
		{
			m_bVerifyFlag = bVerifyFlag;
		}

		public virtual string GetAccountNumber()
		{
			return m_strAccountNumber;
		}

		public virtual void SetAccountNumber(string strData)
		{
			// Strings are stored exactly as given, with no trimming, length or format check, and
			// the other text setters work the same way.
			m_strAccountNumber = strData;
		}

		public virtual string GetExpirationDate()
		{
			return m_strExpirationDate;
		}

		public virtual void SetExpirationDate(string strData)
		{
			m_strExpirationDate = strData;
		}

		public virtual string GetFirstName()
		{
			return m_strFirstName;
		}

		public virtual void SetFirstName(string strData)
		{
			m_strFirstName = strData;
		}

		public virtual string GetMiddleInitial()
		{
			return m_strMiddleInitial;
		}

		public virtual void SetMiddleInitial(string strData)
		{
			m_strMiddleInitial = strData;
		}

		public virtual string GetServiceCode()
		{
			return m_strServiceCode;
		}

		public virtual void SetServiceCode(string strData)
		{
			m_strServiceCode = strData;
		}

		public virtual string GetSuffix()
		{
			return m_strSuffix;
		}

		public virtual void SetSuffix(string strData)
		{
			m_strSuffix = strData;
		}

		public virtual string GetSurname()
		{
			return m_strSurname;
		}

		public virtual void SetSurname(string strData)
		{
			m_strSurname = strData;
		}

		public virtual string GetTitle()
		{
			return m_strTitle;
		}

		public virtual void SetTitle(string strData)
		{
			m_strTitle = strData;
		}

		public virtual byte[] GetTrackData()
		{
			// Returns the stored array itself, so a caller that edits the result also changes this
			// instance's data. GetDiscretionaryData below behaves the same way.
			return m_abyTrackData;
		}

		public virtual void SetTrackData(byte[] abyData)
		{
			// Stores the caller's array itself, so later changes to it show here; the same goes
			// for the discretionary data.
			m_abyTrackData = abyData;
		}

		public virtual byte[] GetDiscretionaryData()
		{
			return m_abyDiscretionaryData;
		}

		public virtual void SetDiscretionaryData(byte[] abyData)
		{
			m_abyDiscretionaryData = abyData;
		}
	}
}
