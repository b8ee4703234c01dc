using System;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.msr.decode
{
	/// <summary>
	/// This is a class for managing MSR data.
	/// </summary>
	public class MSRCardStruct : CommonStruct
	{
		/// <summary>
		/// Value of the error report mode.
		/// </summary>
		/// <remarks>
		/// [Default: MSR_ER_PROHIBITION : Empty string (No encode/decode data)]
		/// </remarks>
		private int m_iErrorReportingType = 0;

		/// <summary>
		/// An account number
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strAccountNumber = "";

		/// <summary>
		/// An expiration date
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strExpirationDate = "";

		/// <summary>
		/// A first name
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strFirstName = "";

		/// <summary>
		/// A middle name
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strMiddleInitial = "";

		/// <summary>
		/// A servece code
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strServiceCode = "";

		/// <summary>
		/// A suffix
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strSuffix = "";

		/// <summary>
		/// The title which serves a first name with middle name for short
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strSurname = "";

		/// <summary>
		/// Title
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private String m_strTitle = "";

		/// <summary>
		/// ISO 7813 Track 1 data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private byte[] m_abyTrack1Data = new byte[0];

		/// <summary>
		/// Format A,B discretionary data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private byte[] m_abyTrack1DiscretionaryData = new byte[0];

		/// <summary>
		/// ISO 7813 Track 2 data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private byte[] m_abyTrack2Data = new byte[0];

		/// <summary>
		/// Balance data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private byte[] m_abyTrack2DiscretionaryData = new byte[0];

		/// <summary>
		/// ISO 7813 Track 3 data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private byte[] m_abyTrack3Data = new byte[0];

		/// <summary>
		/// Track 4 (two-way interaction area) data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private byte[] m_abyTrack4Data = new byte[0];

		/// <summary>
		/// The state code of a decode result (NO Information) at the card level. 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iCardStatus = -1;

		/// <summary>
		/// The state code of a decode result (NO Information) with track unit. 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iTrack1Status = -1;

		/// <summary>
		/// The state code of a decode result (NO Information) with track unit. 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iTrack2Status = -1;

		/// <summary>
		/// The state code of a decode result (NO Information) with track unit. 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iTrack3Status = -1;

		/// <summary>
		/// The state code of a decode result (NO Information) with track unit. 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iTrack4Status = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public MSRCardStruct()
			: base()
		{
		}


		/// <summary>
		/// Method GetAccountNumber
		/// </summary>
		/// <return>An account number</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetAccountNumber()
		{
			// Getters return the stored reference as is; an empty string or array stands for no
			// data, and null is stored if a caller passes it.
			return m_strAccountNumber;
		}
		/// <summary>
		/// Method SetAccountNumber
		/// </summary>
		/// <param name="strData">
		/// An account number
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetAccountNumber(String strData)
		{
			m_strAccountNumber = strData;
		}


		/// <summary>
		/// Method GetExpirationDate
		/// </summary>
		/// <return>An expiration date</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetExpirationDate()
		{
			return m_strExpirationDate;
		}
		/// <summary>
		/// Method SetExpirationDate
		/// </summary>
		/// <param name="strData">
		/// An expiration date
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetExpirationDate(String strData)
		{
			m_strExpirationDate = strData;
		}


		/// <summary>
		/// Method GetFirstName
		/// </summary>
		/// <return>first name</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetFirstName()
		{
			return m_strFirstName;
		}
		/// <summary>
		/// Method SetFirstName
		/// </summary>
		/// <param name="strData">
		/// first name
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetFirstName(String strData)
		{
			m_strFirstName = strData;
		}


		/// <summary>
		/// Method GetMiddleInitial
		/// </summary>
		/// <return>A middle name</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetMiddleInitial()
		{
			return m_strMiddleInitial;
		}
		/// <summary>
		/// Method SetMiddleInitial
		/// </summary>
		/// <param name="strData">
		/// A middle name
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetMiddleInitial(String strData)
		{
			m_strMiddleInitial = strData;
		}


		/// <summary>
		/// Method GetServiceCode
		/// </summary>
		/// <return>A servece code</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetServiceCode()
		{
			return m_strServiceCode;
		}
		/// <summary>
		/// Method SetServiceCode
		/// </summary>
		/// <param name="strData">
		/// A servece code
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetServiceCode(String strData)
		{
			m_strServiceCode = strData;
		}


		/// <summary>
		/// Method GetSuffix
		/// </summary>
		/// <return>A suffix</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetSuffix()
		{
			return m_strSuffix;
		}
		/// <summary>
		/// Method SetSuffix
		/// </summary>
		/// <param name="strData">
		/// A suffix
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetSuffix(String strData)
		{
			m_strSuffix = strData;
		}


		/// <summary>
		/// Method GetSurname
		/// </summary>
		/// <return>
		/// The title which serves a first name with middle name for short
		/// </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetSurname()
		{
			return m_strSurname;
		}
		/// <summary>
		/// Method SetSurname
		/// </summary>
		/// <param name="strData">
		/// The title which serves a first name with middle name for short
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetSurname(String strData)
		{
			m_strSurname = strData;
		}


		/// <summary>
		/// Method GetTitle
		/// </summary>
		/// <return>Title</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetTitle()
		{
			return m_strTitle;
		}
		/// <summary>
		/// Method SetTitle
		/// </summary>
		/// <param name="strData">
		/// Title
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTitle(String strData)
		{
			m_strTitle = strData;
		}


		/// <summary>
		/// Method GetTrack1Data
		/// </summary>
		/// <return>ISO 7813 Track 1 data</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack1Data()
		{
			return m_abyTrack1Data;
		}
		/// <summary>
		/// Method SetTrack1Data
		/// </summary>
		/// <param name="abyData">
		/// ISO 7813 Track 1 data
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack1Data(byte[] abyData)
		{
			// The array is kept by reference, not copied; MSRProperties.ResetTracks replaces it
			// with an empty array.
			m_abyTrack1Data = abyData;
		}


		/// <summary>
		/// Method GetTrack1DiscretionaryData
		/// </summary>
		/// <return>Format A,B discretionary data</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack1DiscretionaryData()
		{
			return m_abyTrack1DiscretionaryData;
		}
		/// <summary>
		/// Method SetTrack1DiscretionaryData
		/// </summary>
		/// <param name="abyData">
		/// Format A,B discretionary data
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack1DiscretionaryData(byte[] abyData)
		{
			m_abyTrack1DiscretionaryData = abyData;
		}


		/// <summary>
		/// Method GetTrack2Data
		/// </summary>
		/// <return>ISO 7813 Track 2 data</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack2Data()
		{
			return m_abyTrack2Data;
		}
		/// <summary>
		/// Method SetTrack2Data
		/// </summary>
		/// <param name="abyData">
		/// ISO 7813 Track 2 data
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack2Data(byte[] abyData)
		{
			m_abyTrack2Data = abyData;
		}


		/// <summary>
		/// Method GetTrack2DiscretionaryData
		/// </summary>
		/// <return>Balance data</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack2DiscretionaryData()
		{
			return m_abyTrack2DiscretionaryData;
		}
		/// <summary>
		/// Method SetTrack2DiscretionaryData
		/// </summary>
		/// <param name="abyData">
		/// Balance data
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack2DiscretionaryData(byte[] abyData)
		{
			m_abyTrack2DiscretionaryData = abyData;
		}


		/// <summary>
		/// Method GetTrack3Data
		/// </summary>
		/// <return>ISO 7813 Track 3 data</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack3Data()
		{
			return m_abyTrack3Data;
		}
		/// <summary>
		/// Method SetTrack3Data
		/// </summary>
		/// <param name="abyData">
		/// ISO 7813 Track 3 data
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack3Data(byte[] abyData)
		{
			m_abyTrack3Data = abyData;
		}


		/// <summary>
		/// Method GetTrack4Data
		/// </summary>
		/// <return>Track 4 (two-way interaction area) data</return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack4Data()
		{
			return m_abyTrack4Data;
		}
		/// <summary>
		/// Method SetTrack4Data
		/// </summary>
		/// <param name="abyData">
		/// Track 4 (two-way interaction area) data
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack4Data(byte[] abyData)
		{
			m_abyTrack4Data = abyData;
		}


		/// <summary>
		/// Method GetCardStatus
		/// </summary>
		/// <return>The state code of a decode result (NO Information) at the card level. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetCardStatus()
		{
			// The value -1 means no decode result has been recorded yet for the card.
			return m_iCardStatus;
		}
		/// <summary>
		/// Method SetCardStatus
		/// </summary>
		/// <param name="iCardStatus">
		/// The state code of a decode result (NO Information) at the card level. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetCardStatus(int iCardStatus)
		{
			m_iCardStatus = iCardStatus;
		}


		/// <summary>
		/// Method GetTrack1Status
		/// </summary>
		/// <return>The state code of a decode result (NO Information) with track unit. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetTrack1Status()
		{
			// Each track status starts at -1, meaning not decoded, as opposed to a decoder status
			// such as 0.
			return m_iTrack1Status;
		}
		/// <summary>
		/// Method SetTrack1Status
		/// </summary>
		/// <param name="iTrack1Status">
		/// The state code of a decode result (NO Information) with track unit. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack1Status(int iTrack1Status)
		{
			m_iTrack1Status = iTrack1Status;
		}


		/// <summary>
		/// Method GetTrack2Status
		/// </summary>
		/// <return>The state code of a decode result (NO Information) with track unit. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetTrack2Status()
		{
			return m_iTrack2Status;
		}
		/// <summary>
		/// Method SetTrack2Status
		/// </summary>
		/// <param name="iTrack2Status">
		/// The state code of a decode result (NO Information) with track unit. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack2Status(int iTrack2Status)
		{
			m_iTrack2Status = iTrack2Status;
		}


		/// <summary>
		/// Method GetTrack3Status
		/// </summary>
		/// <return>The state code of a decode result (NO Information) with track unit. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetTrack3Status()
		{
			return m_iTrack3Status;
		}
		/// <summary>
		/// Method SetTrack3Status
		/// </summary>
		/// <param name="iTrack3Status">
		/// The state code of a decode result (NO Information) with track unit. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack3Status(int iTrack3Status)
		{
			m_iTrack3Status = iTrack3Status;
		}


		/// <summary>
		/// Method GetTrack4Status
		/// </summary>
		/// <return>The state code of a decode result (NO Information) with track unit. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetTrack4Status()
		{
			return m_iTrack4Status;
		}
		/// <summary>
		/// Method SetTrack4Status
		/// </summary>
		/// <param name="iTrack4Status">
		/// The state code of a decode result (NO Information) with track unit. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTrack4Status(int iTrack4Status)
		{
			m_iTrack4Status = iTrack4Status;
		}


		/// <summary>
		/// Method GetErrorReportingType
		/// </summary>
		/// <return>Value of the error report mode. </return>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetErrorReportingType()
		{
			return m_iErrorReportingType;
		}
		/// <summary>
		/// Method SetErrorReportingType
		/// </summary>
		/// <param name="iType">
		/// Value of the error report mode. 
		/// </param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetErrorReportingType(int iType)
		{
			// This value is stored only; nothing in this class reads it when fields are set.
			m_iErrorReportingType = iType;
		}


	}
}
