using System;

using jp.co.mivolix.upos;

using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

using jp.co.mivolix.upos.msr.decode;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;

namespace jp.co.mivolix.upos.msr
{
	/// <summary>
	/// This is class for MSR Property management.
	/// </summary>
	/// <remarks>
	/// 
	/// </remarks>
	public class MSRProperties : CommonProperties
	{

		#region Instance variable

		/// <summary>
		/// Common Properties.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;

		/// <summary>
		///  ISO capabilities of MagStripe Reader.
		/// </summary>
		/// <remarks>
		/// </remarks>
		private bool m_bCapISO = false;

		/// <summary>
		/// JIS 1 capabilities of MagStripe Reader.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private bool m_bCapJISOne = false;

		/// <summary>
		/// JIS 2 capabilities of MagStripe Reader.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private bool m_bCapJISTwo = false;

		/// <summary>
		/// TransmitSentinel capabilities of MagStripe Reader.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private bool m_bCapTransmitSentinels = false;

		/// <summary>
		/// Track number of the card data at the time of the last data writing
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_icapWritableTracks = 0;

		/// <summary>
		/// Maximum length of the writing data articles at the time of the last data writing
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iEncodingMaxLength = 0;

		/// <summary>
		/// Online Tracks To Write
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iTracksToWrite = 0;

		/// <summary>
		/// Track number of reading besides designation.
		/// [Default: 7 (Track 1-3)]
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iTracksToRead = 7;

		/// <summary>
		/// Whether it will automatically parse the change data and store it,
		/// at the time of a data event.
		/// [Default: FALSE (The decode stipulation does not carry out automatically)]
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private bool m_bDecodeData = false;

		/// <summary>
		/// Value of the error report mode.
		/// [Default: MSR_ER_EMPTY: Empty string (No encode/decode data)]
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private int m_iErrorReportingType = 0;

		/// <summary>
		/// Whether it will decode automatically in the device service, at the time of a data event. 
		/// [Default: FALSE (Not decode)]
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private bool m_bParseDecodeData = false;

		/// <summary>
		/// Guarantee transmits the trailing data etc.?
		/// [Default: FALSE(The lead-in or the sentinel terminator are not returned)]
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private bool m_bTransmitSentinels = false;

		/// <summary>
		/// The information of the magnetic stripe included in the ISO,JIS1,JIS2 form card.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		private MSRCardStruct m_objCardStruct = null;

		#endregion

		#region Instance construction

		/// <summary>
		/// Build a MSRProperties of the information the actual machine usually holds.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public MSRProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties)
		{
			// The wrapped object holds CapPowerReporting; the MSR-specific values live in fields
			// of this class and are reset separately.
			m_objProperties = objProperties;
		}

		#endregion

		#region Public method

		/// <summary>
		/// Set MSR information.
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetCardStruct(MSRCardStruct objCardStruct)
		{
			if (objCardStruct == null)
			{
				// A null struct makes every field getter below fall back to an empty string or an
				// empty array.
				m_objCardStruct = null;
			}
			else
			{
				// A clone is stored so later changes by the caller to its own struct do not reach
				// the stored card data.
				m_objCardStruct = (MSRCardStruct)objCardStruct.Clone();
			}
		}

		/// <summary>
		/// Get CapPowerReporting.
		/// </summary>
		/// <returns>CapPowerReporting. A return value is a value of Microsoft.PointOfService.PowerReporting. </returns>
		public override int GetCapPowerReporting()
		{
			return (int)m_objProperties.CapPowerReporting;
		}

		/// <summary>
		/// Set CapPowerReporting.
		/// </summary>
		/// <param name="iCapPowerReporting">CapPowerReporting. Continue Argument INT value of Microsoft.PointOfService.PowerReporting. </param>
		public override void SetCapPowerReporting(int iCapPowerReporting)
		{
			m_objProperties.CapPowerReporting = (PowerReporting)iCapPowerReporting;
		}

		/// <summary>
		/// Get iso capabilities of MagStripe Reader.
		/// </summary>
		/// <returns>ISO capabilities of MagStripe Reader. </returns>
		public virtual bool GetCapISO()
		{
			return m_bCapISO;
		}

		/// <summary>
		/// Set iso capabilities of MagStripe Reader.
		/// </summary>
		/// <param name="bCapISO">ISO capabilities of MagStripe Reader.</param>
		public virtual void SetCapISO(bool bCapISO)
		{
			m_bCapISO = bCapISO;
		}

		/// <summary>
		/// Get JIS 1 capabilities of MagStripe Reader.
		/// </summary>
		/// <returns>JIS 1 capabilities of MagStripe Reader.</returns>
		public virtual bool GetCapJISOne()
		{
			return m_bCapJISOne;
		}

		/// <summary>
		/// Set JIS 1 capabilities of MagStripe Reader.
		/// </summary>
		/// <param name="bCapJISOne">JIS 1 capabilities of MagStripe Reader.</param>
		public virtual void SetCapJISOne(bool bCapJISOne)
		{
			m_bCapJISOne = bCapJISOne;
		}

		/// <summary>
		/// Get JIS 2 capabilities of MagStripe Reader.
		/// </summary>
		/// <returns>JIS 2 capabilities of MagStripe Reader.</returns>
		public virtual bool GetCapJISTwo()
		{
			return m_bCapJISTwo;
		}

		/// <summary>
		/// Set JIS 2 capabilities of MagStripe Reader.
		/// </summary>
		/// <param name="bCapJISTwo">JIS 2 capabilities of MagStripe Reader.</param>
		public virtual void SetCapJISTwo(bool bCapJISTwo)
		{
			m_bCapJISTwo = bCapJISTwo;
		}

		/// <summary>
		/// Get TransmitSentinel capabilities of MagStripe Reader.
		/// </summary>
		/// <returns>Whether the main body support the Sentinel transmission? </returns>
		public virtual bool GetCapTransmitSentinels()
		{
			return m_bCapTransmitSentinels;
		}

		/// <summary>
		///  Set TransmitSentinel capabilities of MagStripe Reader.
		/// </summary>
		/// <param name="bCapTransmitSentinels">Whether the main body support the Sentinel transmission?</param>
		public virtual void SetCapTransmitSentinels(bool bCapTransmitSentinels)
		{
			m_bCapTransmitSentinels = bCapTransmitSentinels;
		}

		/// <summary>
		/// Set Track number of the card data at the time of the last data writing
		/// </summary>
		/// <param name="iCapWritableTracks">Track number of the card data at the time of the last data writing</param>
		public virtual void SetCapWritableTracks(int iCapWritableTracks)
		{
			m_icapWritableTracks = iCapWritableTracks;
		}

		/// <summary>
		/// Get Track number of the card data at the time of the last data writing
		/// </summary>
		/// <returns>Track number of the card data at the time of the last data writing</returns>
		public virtual int GetCapWritableTracks()
		{
			return m_icapWritableTracks;
		}

		/// <summary>
		/// Set Maximum length of the writing data articles at the time of the last data writing
		/// </summary>
		/// <param name="iEncodingMaxLength">Maximum length of the writing data articles at the time of the last data writing</param>
		public virtual void SetEncodingMaxLength(int iEncodingMaxLength)
		{
			m_iEncodingMaxLength = iEncodingMaxLength;
		}

		/// <summary>
		/// Get Maximum length of the writing data articles at the time of the last data writing
		/// </summary>
		/// <returns>Maximum length of the writing data articles at the time of the last data writing</returns>
		public virtual int GetEncodingMaxLength()
		{
			return m_iEncodingMaxLength;
		}

		/// <summary>
		/// Empty data set in Track 1(I)-(IV),2,3
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void ResetTracks()
		{
			// With no card struct stored there is nothing to clear; the call does nothing rather
			// than creating one.
			if (m_objCardStruct != null)
			{
				// Empty arrays, not null, are stored so callers can read Length without a null
				// check.
				m_objCardStruct.SetTrack1Data(new byte[0]);
				m_objCardStruct.SetTrack1DiscretionaryData(new byte[0]);
				m_objCardStruct.SetTrack2Data(new byte[0]);
				m_objCardStruct.SetTrack2DiscretionaryData(new byte[0]);
				m_objCardStruct.SetTrack3Data(new byte[0]);
				m_objCardStruct.SetTrack4Data(new byte[0]);
			}

		}

		/// <summary>
		/// Set Account Number 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetAccountNumber(String strAccountNumber)
		{
			// Decoded fields are dropped when no card struct has been set; this setter never
			// creates one.
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetAccountNumber(strAccountNumber);
			}
		}

		/// <summary>
		/// Set Expiration Date
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetExpirationDate(String strExpirationDate)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetExpirationDate(strExpirationDate);
			}
		}

		/// <summary>
		/// Set First Name 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetFirstName(String strFirstName)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetFirstName(strFirstName);
			}
		}

		/// <summary>
		/// Set Middle Initial 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetMiddleInitial(String strMiddleInitial)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetMiddleInitial(strMiddleInitial);
			}
		}

		/// <summary>
		/// Set Service Code
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetServiceCode(String strServiceCode)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetServiceCode(strServiceCode);
			}
		}

		/// <summary>
		/// Set Suffix 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetSuffix(String strSuffix)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetSuffix(strSuffix);
			}
		}

		/// <summary>
		/// Set Surname 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetSurname(String strSurname)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetSurname(strSurname);
			}
		}

		/// <summary>
		/// Set Title 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTitle(String strTitle)
		{
			if (m_objCardStruct != null)
			{
				m_objCardStruct.SetTitle(strTitle);
			}
		}

		/// <summary>
		/// Get Account Number 
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetAccountNumber()
		{
			// Returns an empty string when no card struct is stored, so callers never receive null
			// from this path.
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetAccountNumber();
			}
			return strData;
		}

		/// <summary>
		/// Auto Decode information
		/// </summary>
		/// <returns>Whether it will decode automatically in the device service, at the time of a data event.</returns>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual bool GetDecodeData()
		{
			return m_bDecodeData;
		}

		/// <summary>
		/// Auto Decode information
		/// </summary>
		/// <param name="bDecodeData">Whether it will decode automatically in the device service, at the time of a data event.</param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetDecodeData(bool bDecodeData)
		{
			m_bDecodeData = bDecodeData;
		}

		/// <summary>
		/// Get ErrorReportingType
		/// </summary>
		/// <returns>Error report mode value. The return value is the value defined as "Class constant of the assistant"
		/// </returns>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetErrorReportingType()
		{
			return m_iErrorReportingType;
		}

		/// <summary>
		/// Set ErrorReportingType
		/// </summary>
		/// <param name="iErrorReportingType">Error report mode value as "a class constant of the assistant"</param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetErrorReportingType(int iErrorReportingType)
		{
			m_iErrorReportingType = iErrorReportingType;
		}

		/// <summary>
		/// GetExpirationDate
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetExpirationDate()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetExpirationDate();
			}
			return strData;
		}

		/// <summary>
		/// GetFirstName
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetFirstName()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetFirstName();
			}
			return strData;
		}

		/// <summary>
		/// GetMiddleInitial
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetMiddleInitial()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetMiddleInitial();
			}
			return strData;
		}

		/// <summary>
		///  Automatically parse the change data and store it, at the time of a data event.
		/// </summary>
		/// <returns>Automatically decode</returns>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual bool GetParseDecodeData()
		{
			return m_bParseDecodeData;
		}

		/// <summary>
		///  Automatically parse the change data and store it, at the time of a data event.
		/// </summary>
		/// <param name="bParseDecodeData">Automatically decode</param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetParseDecodeData(bool bParseDecodeData)
		{
			m_bParseDecodeData = bParseDecodeData;
		}

		/// <summary>
		/// GetServiceCode
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetServiceCode()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetServiceCode();
			}
			return strData;
		}

		/// <summary>
		/// GetSuffix
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetSuffix()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetSuffix();
			}
			return strData;
		}

		/// <summary>
		/// GetSurname
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetSurname()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetSurname();
			}
			return strData;
		}

		/// <summary>
		/// GetTitle
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual String GetTitle()
		{
			String strData = "";
			if (m_objCardStruct != null)
			{
				strData = m_objCardStruct.GetTitle();
			}
			return strData;
		}

		/// <summary>
		/// GetTrack1Data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack1Data()
		{
			byte[] abyData = new byte[0];
			if (m_objCardStruct != null)
			{
				// The struct's own array is returned as is, so changes made by the caller reach
				// the stored data.
				abyData = m_objCardStruct.GetTrack1Data();
			}
			return abyData;
		}

		/// <summary>
		/// GetTrack1DiscretionaryData
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack1DiscretionaryData()
		{
			byte[] abyData = new byte[0];
			if (m_objCardStruct != null)
			{
				abyData = m_objCardStruct.GetTrack1DiscretionaryData();
			}
			return abyData;
		}

		/// <summary>
		/// GetTrack2Data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack2Data()
		{
			byte[] abyData = new byte[0];
			if (m_objCardStruct != null)
			{
				abyData = m_objCardStruct.GetTrack2Data();
			}
			return abyData;
		}

		/// <summary>
		/// GetTrack2DiscretionaryData
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack2DiscretionaryData()
		{
			byte[] abyData = new byte[0];
			if (m_objCardStruct != null)
			{
				abyData = m_objCardStruct.GetTrack2DiscretionaryData();
			}
			return abyData;
		}

		/// <summary>
		/// GetTrack3Data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack3Data()
		{
			byte[] abyData = new byte[0];
			if (m_objCardStruct != null)
			{
				abyData = m_objCardStruct.GetTrack3Data();
			}
			return abyData;
		}

		/// <summary>
		/// GetTrack4Data
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual byte[] GetTrack4Data()
		{
			byte[] abyData = new byte[0];
			if (m_objCardStruct != null)
			{
				abyData = m_objCardStruct.GetTrack4Data();
			}
			return abyData;
		}

		/// <summary>
		/// GetTracksToRead
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetTracksToRead()
		{
			// The default of 7 is a bit mask with bits 0 to 2 set, one bit for each of tracks 1 to
			// 3.
			return m_iTracksToRead;
		}

		/// <summary>
		/// Set TracksToRead
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTracksToRead(int iTracksToRead)
		{
			m_iTracksToRead = iTracksToRead;
		}

		/// <summary>
		/// GetTracksToWrite
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual int GetTracksToWrite()
		{
			return m_iTracksToWrite;
		}

		/// <summary>
		/// SetTracksToWrite
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTracksToWrite(int iTracksToWrite)
		{
			m_iTracksToWrite = iTracksToWrite;
		}

		/// <summary>
		/// GetTransmitSentinels
		/// </summary>
		/// <returns>Guarantee transmits the trailing data etc.?</returns>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual bool GetTransmitSentinels()
		{
			return m_bTransmitSentinels;
		}

		/// <summary>
		/// SetTransmitSentinels
		/// </summary>
		/// <param name="bTransmitSentinels">Guarantee transmits the trailing data etc.?</param>
		/// <remarks>
		/// 
		/// </remarks>
		public virtual void SetTransmitSentinels(bool bTransmitSentinels)
		{
			m_bTransmitSentinels = bTransmitSentinels;
		}
		
		/// <summary>
		/// Reset Property
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public override void Reset()
		{
			// Base properties are reset first; the MSR values below are then restored to the same
			// defaults as their field initializers.
			base.Reset();

			// Data events are turned off so nothing is delivered while the card data is being
			// cleared.
			SetDataEventEnabled(false);

			// Dropping the struct makes every getter return empty values until SetCardStruct is
			// called again.
			m_objCardStruct = null;
			m_bCapISO = false;
			m_bCapJISOne = false;
			m_bCapJISTwo = false;
			m_bCapTransmitSentinels = false;
			m_icapWritableTracks = 0;
			m_iEncodingMaxLength = 0;
			m_iTracksToWrite = 0; 
			m_bDecodeData = false;
			m_iErrorReportingType = 0;
			m_bParseDecodeData = false;
			// This must match the field initializer, 7 for tracks 1 to 3, or a reset device would
			// read different tracks than a new one.
			m_iTracksToRead = 7;
			m_bTransmitSentinels = false;
		}
		#endregion
	}

}
