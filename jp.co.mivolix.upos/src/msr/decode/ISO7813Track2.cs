using System;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.msr.decode
{
	/// <summary>
	/// This is explanation class of MSR ISO7813 Track 2 data.
	/// </summary>
	public class ISO7813Track2 : AbstractMSRDecoder
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <remarks>
		/// 
		/// </remarks>
		public ISO7813Track2()
			: base()
		{
		}

		/// <summary>
		/// Interpret the track data.
		/// </summary>
		/// <param name="strMSRTrackData">The original asking of an interpretation target </param>
		/// <exception cref="MSRDecoderException">
		/// It is a data analysis exception class.
		/// Detailed mistake code and message are included.
		/// ErrorCode table:(ExceptionID,ErrorCode,Message)
		/// (100E,  100, track, account number error)
		/// (101E,  101, track, account number length error)
		/// (104E,  104, track, expiration date error)
		/// (105E,  105, track, expiration date error)
		/// (106E,  106, track, service code error)
		/// (107E,  107, track, service code error)
		/// (109E,  109, track, track length error)
		/// </exception>
		/// <remarks>
		/// 
		/// </remarks>
		protected override void DecodeDataProcess(String strMSRTrackData)
		{
			String strWork = null;
			int iLenWork = -1;
			int iIndex = 0;
			int iIndexOld = 0;


			// clean slate
			m_objMSRDecodeStruct.SetTrackData(StringToByteArray(strMSRTrackData));
			m_objMSRDecodeStruct.SetTrackStatus(0);
			m_objMSRDecodeStruct.SetTrackNumber(2);


			// Empty input is not an error. It leaves track status 0 and no fields set.
			if (strMSRTrackData.Length == 0)
			{
				return;
			}

			//------- Data inspection --------

			// track length

			if (strMSRTrackData.Length > 40)
			{

				// The limit of 40 is checked on the length of the whole string. The status is
				// recorded before throwing so callers can read it from the struct.
				m_objMSRDecodeStruct.SetTrackStatus(109);
				throw new MSRDecoderException(109,
					"track length error");

			}

			// account number

			iIndex = strMSRTrackData.IndexOf("=");

			if (iIndex == -1)
			{

				m_objMSRDecodeStruct.SetTrackStatus(100);
				throw new MSRDecoderException(100,
					"account number error");

			}

			strWork = strMSRTrackData.Substring(iIndexOld, iIndex - iIndexOld);
			iLenWork = strWork.Length;

			if (iLenWork < 1 
				|| iLenWork > 19)
			{

				m_objMSRDecodeStruct.SetTrackStatus(101);
				throw new MSRDecoderException(101,
					"account number length error");

			}


			m_objMSRDecodeStruct.SetAccountNumber(strWork);

			// Moves past the account number and the '='. Account numbers starting with "59" skip
			// three more characters (country code) before the expiration date.
			iIndexOld = iIndexOld + iLenWork + "=".Length;
			if (strWork.StartsWith("59"))
			{
				iIndexOld = iIndexOld + 3;
			}


			// expiration date

			strWork = new String("".ToCharArray());
			iIndex = iIndexOld + 4;
			try
			{

				// If fewer than 4 characters remain, Substring throws; this is reported as error
				// 104.
				strWork = strMSRTrackData.Substring(iIndexOld, iIndex - iIndexOld);
			
			}
			catch (Exception)
			{

				m_objMSRDecodeStruct.SetTrackStatus(104);
				throw new MSRDecoderException(104,
					"expiration date error");

			}

			if (strWork.Length != 4)
			{

				m_objMSRDecodeStruct.SetTrackStatus(104);
				throw new MSRDecoderException(104,
					"expiration date error");

			}

			try
			{

				// Int32.Parse also accepts a leading sign or spaces, so this only checks that the
				// text can be parsed as a number.
				Int32.Parse(strWork);
			
			}
			catch (Exception)
			{

				m_objMSRDecodeStruct.SetTrackStatus(105);
				throw new MSRDecoderException(105,
					"expiration date error");
			
			}

			m_objMSRDecodeStruct.SetExpirationDate(strWork);

			iIndexOld = iIndex;


			// service code

			strWork = new String("".ToCharArray());
			iIndex = iIndexOld + 3;
			try
			{

				// The service code is the next 3 characters. For "4111111111111111=2512101" it is
				// "101", and the expiration date is "2512".
				strWork = strMSRTrackData.Substring(iIndexOld, iIndex - iIndexOld);
			
			}
			catch (Exception)
			{

				m_objMSRDecodeStruct.SetTrackStatus(106);
				throw new MSRDecoderException(106,
					"service code error");

			}

			if (strWork.Length != 3)
			{
				m_objMSRDecodeStruct.SetTrackStatus(106);
				throw new MSRDecoderException(106,
					"service code error");

			}

			try
			{
				Int32.Parse(strWork);
			
			}
			catch (Exception)
			{

				m_objMSRDecodeStruct.SetTrackStatus(107);
				throw new MSRDecoderException(107,
					"service code error");

			}

			m_objMSRDecodeStruct.SetServiceCode(strWork);

			iIndexOld = iIndex;


			// automatic balance data

				m_objMSRDecodeStruct.SetVerifyFlag(true);

				strWork = new String("".ToCharArray());
				iIndex = strMSRTrackData.Length;
				try
				{
					// Everything after the service code is stored as discretionary data; an empty
					// remainder stores nothing.
					strWork = strMSRTrackData.Substring(iIndexOld);
				}
				catch (Exception)
				{
					return;
				}
	
				if (strWork.Length > 0)
				{
					m_objMSRDecodeStruct.SetDiscretionaryData(StringToByteArray(strWork));
				}

				iIndexOld = iIndex;
		}
	}
}
