using System.Collections;
using System.Text;

namespace jp.co.mivolix.upos.msr.decode
{
	
	/// <summary> MSR data inspection
	/// 
	/// </summary>
	
	
	public abstract class AbstractCheckMSRData:BaseCheckMSRData
	{
        /// <summary> Constructor</summary>
        public AbstractCheckMSRData()
        {
        }

        /// <summary> It sets it in for the inspection result <BR> of track data.</summary>
        public abstract void CheckData();

        /// <summary> It analyzes for the MSR card structural body to which track1 data is set up.<BR></summary>
		/// <param name="objMSRDecodeStruct">The track data inspection result that is written data
		/// </param>
		protected abstract void  EditCardStructTrack1(MSRDecodeStruct objMSRDecodeStruct);
		
		/// <summary> It analyzes for the MSR card structural body to which track2 data is set up.<BR></summary>
		/// <param name="objMSRDecodeStruct">The track data inspection result that is written data
		/// </param>
        protected abstract void EditCardStructTrack2(MSRDecodeStruct objMSRDecodeStruct);

        /// <summary> It sets it in for the ISO of the method that decodes.</summary>
        /// <param name="bSupport">If i is written</param>
		public virtual void  SetCapISO(bool bSupport)
		{
			m_bCapISO = bSupport;
		}
		
		/// <summary> It sets it in for the JIS-one of the method that decodes.</summary>
		/// <param name="bSupport">If i is written
		/// </param>
		public virtual void  SetCapJISOne(bool bSupport)
		{
			m_bCapJISOne = bSupport;
		}
		
		/// <summary> It sets it in for the JIS-two of the method that decodes.</summary>
		/// <param name="bSupport">If i is written
		/// </param>
		public virtual void  SetCapJISTwo(bool bSupport)
		{
			m_bCapJISTwo = bSupport;
		}
		
		/// <summary> If it is true, it outputs including beginning sentinel, and the finishing sentinel and the LRC as for decoding data.</summary>
		/// <param name="bSupport">While the decoding is done to which 1 line of data is associated, I mean putting
		/// </param>
		public virtual void  SetCapTransmitSentinels(bool bSupport)
		{
			m_bCapTransmitSentinels = bSupport;
		}
		
		/// <summary> It sets it in for the property value of a writable track.</summary>
		/// <param name="iCapWritableTracks">The value to set
		/// </param>
		public virtual void  SetCapWritableTracks(int iCapWritableTracks)
		{
			this.m_icapWritableTracks = iCapWritableTracks;
		}
		
		/// <summary> It sets it in for a maximum value of the number which it can encode.</summary>
		/// <param name="iEncodingMaxLength">It sets a maximum field length for coding it in</param>
		public virtual void  SetEncodingMaxLength(int iEncodingMaxLength)
		{
			this.m_iEncodingMaxLength = iEncodingMaxLength;
		}

        /// <summary> It sets it in for the UL characters of the method that decodes.</summary>
        /// <param name="bSupport">If i is written</param>
		public virtual void  SetDecodeData(bool bSupport)
		{
			m_bDecodeData = bSupport;
		}
		
		/// <summary> MSR error report type </summary>
		/// <param name="iType">Error reporting type
		/// </param>
		public virtual void  SetErrorReportingType(int iType)
		{
			m_iErrorReportingType = iType;
		}
		
		/// <summary> It sets it in for the analytical treatment of the method that decodes.</summary>
		/// <param name="bSupport">If i is written
		/// </param>
		public virtual void  SetParseDecodeData(bool bSupport)
		{
			m_bParseDecodeData = bSupport;
		}
		
		/// <summary> It sets it in for the track which is decoded.</summary>
		/// <param name="iTracksToRead"> If it is 7
		///      Track1, track2, track3
		///      If it is 5
		///      Track1,track 3
		///      If it is 3
		///      Track2, track3
		///      If it is 2
		///      Track3
		///      If it is 6
		///      Track 1, Track2
		/// </param>
		public virtual void  SetTracksToRead(int iTracksToRead)
		{
			m_iTracksToRead = iTracksToRead;
		}
		
		/// <summary> It sets it in for the track which is written.</summary>
		/// <param name="iTracksToWrite">
		///      If it is 7
		///      Track1,track2, track3
		///      If it is 5
		///      Track1,track 3
		///      If it is 3
		///      Track2, track3
		///      If it is 2
		///      Track3
		///      If it is 6
		///      Track 1, Track2
		/// </param>
		public virtual void  SetTracksToWrite(int iTracksToWrite)
		{
			m_iTracksToWrite = iTracksToWrite;
		}
		
		/// <summary> It sets it in for the terminator of a track1-2.</summary>
		/// <param name="acStartSentinel">A set-up value
		/// </param>
		public virtual void  SetStartSentinels(char[] acStartSentinel)
		{
			// Four entries are required, one per track. EditTrackData indexes them by track number
			// minus one.
			if (acStartSentinel == null || acStartSentinel.Length < 4)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "acStartSentinel");
			}
			
			m_acStartSentinel = acStartSentinel;
		}
		
		/// <summary> It sets it in for the terminator of a track3.</summary>
		/// <param name="acEndSentinel">A set-up value
		/// </param>
		public virtual void  SetEndSentinels(char[] acEndSentinel)
		{
			if (acEndSentinel == null || acEndSentinel.Length < 4)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "acEndSentinel");
			}
			
			m_acEndSentinel = acEndSentinel;
		}
		
		/// <summary> It acquires MSR card structural body storing various data.<BR></summary>
		/// <returns> MSR card structural body
		/// </returns>
		public virtual MSRCardStruct GetMSRCardStruct()
		{
			
			// A new card structure is built on each call. m_iCardStatus is not reset here; it is
			// reset by ClearDatas before each new read.
			m_objMSRCardStruct = new MSRCardStruct();
			
			MSRDecodeStruct objMsrDecodeStruct = null;
			int iTrackStatus = 0;
			
			//I do a card status setting.
			m_objMSRCardStruct.SetErrorReportingType(m_iErrorReportingType);
			
			//1 A track data analysis (GS1) is done.
			objMsrDecodeStruct = GetMSRDecodeStruct(1);
			iTrackStatus = objMsrDecodeStruct.GetTrackStatus();
			EditTrackWrongCardStatus(iTrackStatus);
			m_objMSRCardStruct.SetTrack1Status(iTrackStatus);
			// && binds tighter than ||. Type 0 always copies the data. Type 1 copies it only when
			// the track status is 0. Any other type never copies track data.
			if (m_iErrorReportingType == 0 || m_iErrorReportingType == 1 && iTrackStatus == 0)
			{
				EditCardStructTrack1(objMsrDecodeStruct);
				m_objMSRCardStruct.SetTrack1Data(EditTrackData(objMsrDecodeStruct.GetTrackData(), 1));
			}
			
			//2 A track data analysis (GS2) is done.
			objMsrDecodeStruct = GetMSRDecodeStruct(2);
			iTrackStatus = objMsrDecodeStruct.GetTrackStatus();
			EditTrackWrongCardStatus(iTrackStatus);
			m_objMSRCardStruct.SetTrack2Status(iTrackStatus);
			if (m_iErrorReportingType == 0 || m_iErrorReportingType == 1 && iTrackStatus == 0)
			{
				EditCardStructTrack2(objMsrDecodeStruct);
				m_objMSRCardStruct.SetTrack2Data(EditTrackData(objMsrDecodeStruct.GetTrackData(), 2));
			}
			
			//3 A track data analysis (GS3) is done.
			objMsrDecodeStruct = GetMSRDecodeStruct(3);
			iTrackStatus = objMsrDecodeStruct.GetTrackStatus();
			EditTrackWrongCardStatus(iTrackStatus);
			m_objMSRCardStruct.SetTrack3Status(iTrackStatus);
			if (m_iErrorReportingType == 0 || m_iErrorReportingType == 1 && iTrackStatus == 0)
			{
				EditCardStructTrack3(objMsrDecodeStruct);
				m_objMSRCardStruct.SetTrack3Data(EditTrackData(objMsrDecodeStruct.GetTrackData(), 3));
			}
			
			//I do Track 4 analysis.
			objMsrDecodeStruct = GetMSRDecodeStruct(4);
			iTrackStatus = objMsrDecodeStruct.GetTrackStatus();
			EditTrackWrongCardStatus(iTrackStatus);
			m_objMSRCardStruct.SetTrack4Status(iTrackStatus);
			if (m_iErrorReportingType == 0 || m_iErrorReportingType == 1 && iTrackStatus == 0)
			{
				EditCardStructTrack4(objMsrDecodeStruct);
				m_objMSRCardStruct.SetTrack4Data(EditTrackData(objMsrDecodeStruct.GetTrackData(), 4));
			}
			
			// -1 means no track reported a usable status, and it is reported as 0.
			if (m_iCardStatus == - 1)
			{
				m_iCardStatus = 0;
			}
			m_objMSRCardStruct.SetCardStatus(m_iCardStatus);
			
			return m_objMSRCardStruct;
		}
		
		/// <summary> I initialize track data</summary>
		public virtual void  ClearDatas()
        {
            m_vMSRTrackData.Clear();
            m_iCardStatus = - 1;
        }

        /// <summary>It stores data each track analyzed.</summary>
        /// <param name="objMSRDecodeStruct">A decoding result</param>
        public virtual void AddTrackData(MSRDecodeStruct objMSRDecodeStruct)
        {
            if (objMSRDecodeStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objMSRDecodeStruct");
            }

            // A struct that is already in the list, compared with Equals, is not added twice.
            if (!m_vMSRTrackData.Contains(objMSRDecodeStruct))
            {
                m_vMSRTrackData.Add(objMSRDecodeStruct);
            }
        }

        /// <summary> It analyzes for the MSR card structural body to which track3 data is set up.<BR>
        /// I call event it up and do if they are applied to Slip card.<BR>
        /// </summary>
        /// <param name="objMSRDecodeStruct">The track data inspection result that is written data
        /// </param>
        protected virtual void EditCardStructTrack3(MSRDecodeStruct objMSRDecodeStruct)
        {
        }

        /// <summary> It analyzes for the MSR card structural body to which track4 data is set up.<BR></summary>
        /// <param name="objMSRDecodeStruct">The track data inspection result that is written data</param>
        protected virtual void EditCardStructTrack4(MSRDecodeStruct objMSRDecodeStruct)
        {
        }

        /// <summary> It verifies an account number.</summary>
		/// <exception cref="MSRDecoderException"> 
		/// </exception>
		protected virtual void  AccountNumberCheck()
		{
			System.String strAccountNumber1 = "";
			System.String strAccountNumber2 = "";
			
			int iDataNum = m_vMSRTrackData.Count;
			int i = 0;
			int j = 0;

			// Every pair of tracks that have the verify flag set must agree. The first mismatch
			// throws, and tracks without the flag are ignored.
			for (i = 0; i < (iDataNum - 1); i++)
			{
				if ((((MSRDecodeStruct) m_vMSRTrackData[i]).GetVerifyFlag()))
				{
					// Spaces are removed before comparing, so "1234 5678" equals "12345678".
					strAccountNumber1 = SpaceCompless(((MSRDecodeStruct) m_vMSRTrackData[i]).GetAccountNumber());
					for (j = i + 1; j < iDataNum; j++)
					{
						if ((((MSRDecodeStruct) m_vMSRTrackData[j]).GetVerifyFlag()))
						{
							strAccountNumber2 = SpaceCompless(((MSRDecodeStruct) m_vMSRTrackData[j]).GetAccountNumber());
							if (!strAccountNumber1.Equals(strAccountNumber2))
							{
								throw new MSRDecoderException(1001, "AccountNumber is Illegal");
							}
						}
					}
				}
			}
		}
		
		/// <summary> It verifies expiration date.</summary>
		/// <exception cref="MSRDecoderException"> 
		/// </exception>
		protected virtual void  ExpirationDateCheck()
		{
			System.String strExpirationDate1 = "";
			System.String strExpirationDate2 = "";
			
			int iDataNum = m_vMSRTrackData.Count;
			int i = 0;
			int j = 0;
			
			for (i = 0; i < (iDataNum - 1); i++)
			{
				if ((((MSRDecodeStruct) m_vMSRTrackData[i]).GetVerifyFlag()))
				{
					strExpirationDate1 = ((MSRDecodeStruct) m_vMSRTrackData[i]).GetExpirationDate();
					for (j = i + 1; j < iDataNum; j++)
					{
						if ((((MSRDecodeStruct) m_vMSRTrackData[j]).GetVerifyFlag()))
						{
							strExpirationDate2 = ((MSRDecodeStruct) m_vMSRTrackData[j]).GetExpirationDate();
							// Expiration dates are compared exactly, with no space removal, unlike
							// account numbers.
							if (!strExpirationDate1.Equals(strExpirationDate2))
							{
								
								throw new MSRDecoderException(1002, "ExpirationDate is Illegal");
							}
						}
					}
				}
			}
		}
		
		/// <summary> It verifies a service code.</summary>
		/// <exception cref="MSRDecoderException"> 
		/// </exception>
		protected virtual void  ServiceCodeCheck()
		{
			System.String strServiceCode1 = "";
			System.String strServiceCode2 = "";
			
			int iDataNum = m_vMSRTrackData.Count;
			int i = 0;
			int j = 0;
			
			for (i = 0; i < (iDataNum - 1); i++)
			{
				if ((((MSRDecodeStruct) m_vMSRTrackData[i]).GetVerifyFlag()))
				{
					strServiceCode1 = ((MSRDecodeStruct) m_vMSRTrackData[i]).GetServiceCode();
					for (j = i + 1; j < iDataNum; j++)
					{
						if ((((MSRDecodeStruct) m_vMSRTrackData[j]).GetVerifyFlag()))
						{
							strServiceCode2 = ((MSRDecodeStruct) m_vMSRTrackData[j]).GetServiceCode();
							if (!strServiceCode1.Equals(strServiceCode2))
							{
								throw new MSRDecoderException(1003, "ServiceCode is Illegal");
							}
						}
					}
				}
			}
		}
		
		/// <summary> Blanks are removed.</summary>
		/// <param name="strData">The character string of a processing origin
		/// </param>
		/// <returns> Character string</returns>
		protected virtual System.String SpaceCompless(System.String strData)
		{
			System.String strResult = new System.String("".ToCharArray());
			// Splitting on spaces and joining the trimmed parts removes every space. For example,
			// " 12 34 " becomes "1234".
			System.String[] strSplit = strData.Split(new char[] { ' ' });
			
			//Blanks are removed one by one.
			for (int i = 0, imax = strSplit.Length; i < imax; i++)
			{
				strResult = System.String.Concat(strResult, strSplit[i].Trim());
			}
			
			return strResult;
		}
		
		/// <summary> It returns a specified MSRDecodeStruct.</summary>
		/// <param name="iTrackNumber">A track number
		/// 
		/// </param>
		/// <returns> Author decoding results
		/// </returns>
		protected virtual MSRDecodeStruct GetMSRDecodeStruct(int iTrackNumber)
		{
			int iMax = m_vMSRTrackData.Count;
			int i = 0;
			
			for (i = 0; i < iMax; i++)
			{
				if ((((MSRDecodeStruct) m_vMSRTrackData[i]).GetTrackNumber() == iTrackNumber))
				{
					return (MSRDecodeStruct) m_vMSRTrackData[i];
				}
			}
			
			// A missing track gets an empty struct carrying only its number. Callers therefore
			// never receive null.
			MSRDecodeStruct ret = new MSRDecodeStruct();
			ret.SetTrackNumber(iTrackNumber);
			
			return ret;
		}
		
		/// <summary> The card status at the time of the error is decided from a track status.</summary>
		/// <param name="iTrackStatus">A track status</param>
		protected virtual void  EditTrackWrongCardStatus(int iTrackStatus)
		{
			// Only statuses other than 0 and -1 count as errors. The card status is set to 1000
			// once and is not overwritten by later tracks.
			if (iTrackStatus != - 1 && iTrackStatus != 0)
			{
				if (m_iCardStatus == - 1 || m_iCardStatus == 0)
				{
					m_iCardStatus = 1000;
				}
			}
		}
		
		/// <summary> It sets it in for begin-end-finish information of the track.</summary>
		/// <param name="abyTrackData">Track data
		/// </param>
		/// <param name="iTrackNumber">A track number
		/// </param>
		/// <returns> It sends it out to begin-end-finish setting track data.
		/// </returns>
		protected virtual byte[] EditTrackData(byte[] abyTrackData, int iTrackNumber)
		{
			// Empty data, or sentinels being turned off, returns the input unchanged. A null array
			// would throw here.
			if (!m_bCapTransmitSentinels || abyTrackData.Length <= 0)
			{
				return abyTrackData;
			}
			int index = - 1;
			
			switch (iTrackNumber)
			{
				
				case 1: 
					index = 0;
					break;
				
				case 2: 
					index = 1;
					break;
				
				case 3: 
					index = 2;
					break;
				
				case 4: 
					index = 3;
					break;
				
				default: 
					return abyTrackData;
				}
			
			char[] acStart = new char[1];
			char[] acEnd = new char[1];
			System.String strData = new System.String("".ToCharArray());
			System.String strDataConvert = ByteArrayToString(abyTrackData);
			
			// The track is wrapped with one start and one end character. For example, with start
			// '%' and end '?', track 1 "ABC" becomes "%ABC?".
			acStart[0] = m_acStartSentinel[index];
			System.String strStart = new System.String(acStart);
			
			acEnd[0] = m_acEndSentinel[index];
			System.String strEnd = new System.String(acEnd);
			
			strData = strStart + strDataConvert + strEnd;
			
			return StringToByteArray(strData);
		}
		
		/// <summary> It converts from a character string to byte array</summary>
		/// <param name="strData">The conversion origin
		/// </param>
		/// <returns> The return value
		/// </returns>
		protected virtual byte[] StringToByteArray(System.String strData)
		{
			byte[] abyResult = new byte[0];
			
			//SJIS->byte
            System.Text.Encoding enc = Encoding.Default;
            Encoder objEncoder = enc.GetEncoder();
			int byteNum = 0;
			char[] acResult = strData.ToCharArray();
			
			// flush is false, so characters the encoder still holds at the end of the input, such
			// as an unpaired surrogate, are not written out.
			byteNum = objEncoder.GetByteCount(acResult, 0, acResult.Length, false);
			abyResult = new byte[byteNum];
			objEncoder.GetBytes(acResult, 0, acResult.Length, abyResult, 0, false);

            return abyResult;
		}
		
		/// <summary> It converts from the byte array to a character string.</summary>
        /// <param name="abyData">The conversion origin
		/// </param>
		/// <returns> The return-value
		/// </returns>
		protected virtual System.String ByteArrayToString(byte[] abyData)
		{
			char[] ret = null;
			
			//SJIS->byte
            System.Text.Encoding enc = Encoding.Default;
            Decoder objDecoder = enc.GetDecoder();
			int sjisCharNum = 0;
			
			//SJIS->Unicode
			sjisCharNum = objDecoder.GetCharCount(abyData, 0, abyData.Length);
			ret = new char[sjisCharNum];
			objDecoder.GetChars(abyData, 0, abyData.Length, ret, 0);
			
			return new System.String(ret);
		}
		
		/// <summary> A decoding result storing member variable of a method that decodes it</summary>
		protected int m_iCardStatus = - 1;
		
		/// <summary> A track which is read in</summary>
		protected int m_iTracksToRead = 7;
		
		/// <summary> The ISO of the method that decodes is done</summary>
		protected bool m_bCapISO;
		
		/// <summary> The JIS-one of the method that decodes is done</summary>
		protected bool m_bCapJISOne;
		
		/// <summary> The JIS-two of the method that codes is done</summary>
		protected bool m_bCapJISTwo;
		
		/// <summary> It encodes it adding begin-end-finish information of the track.</summary>
		protected bool m_bCapTransmitSentinels;
		
		/// <summary> The MSR property value storing member variable of a writable track</summary>
		protected int m_icapWritableTracks;
		
		/// <summary> Member variable MSR property value storing encoding length</summary>
		protected int m_iEncodingMaxLength;
		
		/// <summary>a starting sentinel of Track1-2</summary>
		protected char[] m_acStartSentinel = new char[4];
		
		/// <summary> As for Track3, an end sentinel</summary>
		protected char[] m_acEndSentinel = new char[4];
		
		/// <summary> A track which is written</summary>
		protected int m_iTracksToWrite;
		
		/// <summary> It is to or the UL inspection is done</summary>
		protected bool m_bDecodeData;
		
		/// <summary> An error report compatible class member variable</summary>
		protected int m_iErrorReportingType;
		
		/// <summary> It is to or the analysis of track data is done</summary>
		protected bool m_bParseDecodeData;
		
		/// <summary> Field length with which track data is stored</summary>
		protected ArrayList m_vMSRTrackData = new ArrayList();
		
		/// <summary> The decoding result is stored in</summary>
        protected MSRCardStruct m_objMSRCardStruct = new MSRCardStruct();
	}
}
