/*
 * Decodes a track 1 string into the shared decode struct: account number, a name field, a
 * four-digit expiration date, a three-digit service code and any trailing discretionary data.
 * Fields are read left to right, with iIndex as the cursor and '^' as the separator. Each failure
 * records a numbered track status on the struct and throws an MSRDecoderException with the same
 * number. Empty input, or input that does not start with 'B', simply returns.
 */
using System;

namespace jp.co.mivolix.upos.msr.decode
{
	public class ISO7813Track1 : AbstractMSRDecoder
	{
		public ISO7813Track1(){
		}
	
		protected override void DecodeDataProcess(string strMSRTrackData) {
			string strData = null;
			int iDataLength = -1;
			int i = 0;
			int iIndex = 0;
			// The raw data, status 0 and track 1 are stored before any check, so they stay set
			// even when decoding stops early.
			m_objMSRDecodeStruct.SetTrackData(StringToByteArray(strMSRTrackData));	// Track Data
			m_objMSRDecodeStruct.SetTrackStatus(0);	// Track Status
			m_objMSRDecodeStruct.SetTrackNumber(1);	// Track Number
            					
			if (strMSRTrackData.Length == 0) {
				return;
			}
			// More than 79 characters is rejected with status 109 before any field is read.
			if (strMSRTrackData.Length > 79) {
				m_objMSRDecodeStruct.SetTrackStatus(109);
				throw new MSRDecoderException(109, "track length error");
			}

			if (strMSRTrackData[i] != 'B') {
				return;
			}
			iIndex++;

			// The account number runs from index 1 to the first '^'. For example,
			// "B1234^DOE/JOHN^2512101" gives "1234" and moves iIndex to 1+4+1 = 6.
			i = strMSRTrackData.IndexOf("^");
			if (i == -1) {
				m_objMSRDecodeStruct.SetTrackStatus(100);
				throw new MSRDecoderException(100, "account number error");
			}
			strData = strMSRTrackData.Substring(iIndex, i - iIndex);
			iDataLength = strData.Length;

			if (iDataLength < 1 || iDataLength > 19) {
				m_objMSRDecodeStruct.SetTrackStatus(101);
				throw new MSRDecoderException(101, "account number length error");
			}

			m_objMSRDecodeStruct.SetAccountNumber(strData);	// Account number
			iIndex = iIndex + iDataLength + ("^".Length);	// 1 Size of separation character

			// About the number of "59" The past
			if (strData.StartsWith("59")){
				// For an account starting with "59", three characters after the separator are
				// skipped without any check; for example, a four-digit account moves iIndex from 6
				// to 9.
				iIndex +=3;	// 3 (1.1.3) NumOfManip
			}
			
			i = strMSRTrackData.IndexOf("^",iIndex);
			if (i == -1) {
				m_objMSRDecodeStruct.SetTrackStatus(102);
				throw new MSRDecoderException(102, "second field error");
			}

			strData = strMSRTrackData.Substring(iIndex, i - iIndex);
			iDataLength = strData.Length;
			if (iDataLength < 2 || iDataLength > 26) {
				m_objMSRDecodeStruct.SetTrackStatus(103);
				throw new MSRDecoderException(103, "second field length error");
			}
			DecodeSecondField(strData);	// Second field
			
			iIndex = iIndex + iDataLength + ("^".Length);	// 1 Size of separation character


			// Expiration date
			strData = new String("".ToCharArray());
			// Exactly four characters follow the name separator. Substring throws when fewer
			// remain (status 104), and non-numeric text fails int.Parse (status 105). The struct
			// stores the text, such as "2512", not the parsed number.
			i = iIndex + 4; // 4 (2. effective image)YYMM
			try {
				strData = strMSRTrackData.Substring(iIndex, i - iIndex);
			} catch (Exception){
				m_objMSRDecodeStruct.SetTrackStatus(104);
				throw new MSRDecoderException(104, "expiration date error");
			}
			if (strData.Length != 4) {
				m_objMSRDecodeStruct.SetTrackStatus(104);
				throw new MSRDecoderException(104, "expiration date error");
			}

			try {
				iDataLength = int.Parse(strData);
			}catch (Exception) {
				m_objMSRDecodeStruct.SetTrackStatus(105);
				throw new MSRDecoderException(105, "expiration date error");
			}
			m_objMSRDecodeStruct.SetExpirationDate(strData);
			iIndex = i;


			// Service limits and conditions
			strData = new String("".ToCharArray());
			// The same pattern applies to the service code: too short gives 106 and non-numeric
			// gives 107, and "101" is stored as text.
			i = iIndex + 3; // 3 (3. service limits and conditions) XYZ
			try {
				strData = strMSRTrackData.Substring(iIndex, i - iIndex);
			} catch (Exception){
				m_objMSRDecodeStruct.SetTrackStatus(106);
				throw new MSRDecoderException(106, "service code error");
			}
			if (strData.Length != 3) {
				m_objMSRDecodeStruct.SetTrackStatus(106);
				throw new MSRDecoderException(106, "service code error");
			}

			try {
				iDataLength = int.Parse(strData);
			}catch (Exception)	 {
				m_objMSRDecodeStruct.SetTrackStatus(107);
				throw new MSRDecoderException(107, "service code error");
			}
			m_objMSRDecodeStruct.SetServiceCode(strData);
			iIndex = i;

			// Set only after the account, name, expiration date and service code have all passed.
			m_objMSRDecodeStruct.SetVerifyFlag(true);

			// Identification data(an optional item)
			strData = new String("".ToCharArray());
			i = strMSRTrackData.Length; // Up to the end
			try {
				// Whatever remains after the service code is discretionary data; an empty
				// remainder leaves it unset.
				strData = strMSRTrackData.Substring(iIndex);
			}catch (Exception) {
				// Identification data doesn't exist
				return;
			}

			if (strData.Length > 0) {
				m_objMSRDecodeStruct.SetDiscretionaryData(StringToByteArray(strData));	// Discretionary data
			} // Identification data
			iIndex = i;
		}

		/// <summary>
		/// Splits the name field on '/', ' ' and '.' in that order, each searched after the last
		/// delimiter found. A missing delimiter leaves its slot null, and the search resumes from
		/// the same place. The text after the last delimiter goes into the slot after the last
		/// filled one. So "DOE/JOHN Q.MR" gives DOE, JOHN, Q and MR. With no delimiter at all, the
		/// whole text lands in the title slot, the surname is empty, and status 108 is thrown.
		/// </summary>
		protected virtual void DecodeSecondField(string strSecondField){
			string[] strArray = new string[4];
			string[] strDivide = new string[]{ "/", " ", "." };
			int	iSearchIndex = 0;
			int iOldSearchIndex = 0;
			int x = 0,length;

			int k = strDivide.Length;
			for (x = 0; x < k; x++) {
				iSearchIndex = strSecondField.IndexOf(strDivide[x],iOldSearchIndex);
				if (iSearchIndex != -1) {
					strArray[x] = strSecondField.Substring(iOldSearchIndex,iSearchIndex - iOldSearchIndex);
					iOldSearchIndex = iOldSearchIndex + strArray[x].Length + strDivide[x].Length;
				}
			}
			string strRest = null;
			if (iOldSearchIndex < strSecondField.Length) {
				strRest = strSecondField.Substring(iOldSearchIndex);
			}
			length = strArray.Length;

			int j = length - 2;
			for (x = j; x >= 0; x--) {
				if (strArray[x] != null) {
					strArray[x + 1] = strRest;
					break;
				}
			}
			if (x < 0) {
				strArray[strArray.Length-1] = strRest;
			}
			j = 0;
			for (x = j; x < length; x++) {
				if (strArray[x] == null) {
					strArray[x] = "";
				}
			}
			if (strArray[0].Length == 0) {
				m_objMSRDecodeStruct.SetTrackStatus(108);
				throw new MSRDecoderException(108, "sername error");
			}
			m_objMSRDecodeStruct.SetSurname(strArray[0].Trim() );	// Surname
			m_objMSRDecodeStruct.SetFirstName(strArray[1].Trim() );	// First Name
			m_objMSRDecodeStruct.SetMiddleInitial(strArray[2].Trim() );	// Mddle Initial
			m_objMSRDecodeStruct.SetTitle(strArray[3].Trim() );	// Title
		}
	}
}
