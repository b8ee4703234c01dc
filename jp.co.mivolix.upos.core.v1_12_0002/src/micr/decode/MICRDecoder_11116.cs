using jp.co.mivolix.upos.micr;
using jp.co.mivolix.uposcommon.util;
using System;
using System.Text;

namespace jp.co.mivolix.upos.core.v1_12_0002.micr.decode
{
	/// <summary>
	/// <font color="#00008b"><b>Decoder class of the CMC7 and the E-13B</b></font>
	/// </summary>
	public class MICRDecoder_11116 : BaseMICRDataDecoder
	{
		/// <summary>
		/// <font color="#ff0000">Check digit setting</font>
		/// </summary>
		protected int m_iDigitSetting;

		/// <summary>
		/// Parse state shared between the analysis steps; Reset clears all of it at the start of
		/// every DecodeData call.
		/// </summary>
		protected bool m_bMoneyOrder;
		protected bool m_bSerialParse;
		protected bool m_bSpecial;

		protected string m_strRawData = "";
		protected string m_strAccountNumber = "";
		protected string m_strAmount = "";
		protected string m_strBankNumber = "";
		protected string m_strEPC = "";
		protected string m_strSerialNumber = "";
		protected string m_strTransitNumber = "";

		// 99: unknown
		protected int m_iCheckType = 99;
		/// <summary>
		/// 99 marks an unknown value; Reset restores it, and only AnalyzeTransitField ever changes
		/// the check type.
		/// </summary>
		protected int m_iCountryCode = 99;

		protected string m_strAccountLeft = "";
		protected string m_strAccountRight = "";
		protected string m_strAccountField = "";

		public MICRDecoder_11116()
		{
		}

		/// <summary>
		/// Data is Identified that has been entered.<br>
		/// The result is kept in the fields after the analysis.
		/// </summary>
		/// <param name="strMICRData"> data that has been entered </param>
		/// <exception cref="MICRDecoderException"> When the argument is null or empty, when "?" is included,
		/// or when the check digit does not match. </exception>
		///
		public virtual void DecodeData(string strMICRData)
		{
			lock (this)
			{
				// Clearing comes first so that a call that throws leaves empty fields rather than
				// results from the previous cheque.
				Reset();

				if (strMICRData == null || strMICRData.Equals(""))
				{
					throw new MICRDecoderException(2);
				}

				string strAccountField;
				string strTransitField;
				string strTargetCopy;
				int index;

				strAccountField = "";
				strTransitField = "";

				// Control symbols are matched in lower case only; 'd' is folded into '-' so both
				// separator forms are removed in a single pass later.
				strTargetCopy = strMICRData.ToLower();
				strTargetCopy = strTargetCopy.Replace('d', '-');

				m_strRawData = strTargetCopy.ToString();

				// A '?' marks an unreadable character, so the whole line is rejected instead of
				// decoding only part of it.
				if (strTargetCopy.IndexOf('?') != - 1)
				{
					throw new MICRDecoderException(3);
				}

				index = -1;
				// The last 't' splits the line. Example: "t123456780t1234o" gives transit
				// "t123456780t" and account "1234o".
				index = strTargetCopy.LastIndexOf("t");
				if (index != - 1)
				{
					strTransitField = strTargetCopy.Substring(0, index + 1);
					strAccountField = strTargetCopy.Substring(index + 1);
				}
				else
				{
					strAccountField = strTargetCopy.ToString();
				}
				// Transit analysis must run first, because it sets m_bMoneyOrder and m_iCheckType,
				// and the account analysis reads both.
				AnalyzeTransitField(strTransitField);
				AnalyzeAccountField(strAccountField);

				m_strAccountNumber = m_strAccountNumber.Trim();
				m_strAmount = m_strAmount.Trim();
				m_strBankNumber = m_strBankNumber.Trim();
				m_strEPC = m_strEPC.Trim();
				m_strSerialNumber = m_strSerialNumber.Trim();
				m_strTransitNumber = m_strTransitNumber.Trim();
				// A special (traveller's) cheque keeps the serial number found by
				// FindSerialNumberSpecial and skips the relocation rules.
				if (!m_bSpecial)
				{
					//トラベラーズチェック以外。
					CheckSerialNumber();
				}

				//Only the numbers remaining
				m_strAccountNumber = DeleteChar(m_strAccountNumber, ' ');
				// Spaces and dashes are kept until CheckSerialNumber has finished, because serial
				// splitting relies on those separators.
				m_strAmount = DeleteChar(m_strAmount, ' ');
				m_strBankNumber = DeleteChar(m_strBankNumber, ' ');
				m_strEPC = DeleteChar(m_strEPC, ' ');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, ' ');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, ' ');

				//In the last used CMC7, an original character - put as an option exists
				m_strAccountNumber = DeleteChar(m_strAccountNumber, '-');
				m_strAmount = DeleteChar(m_strAmount, '-');
				m_strBankNumber = DeleteChar(m_strBankNumber, '-');
				m_strEPC = DeleteChar(m_strEPC, '-');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, '-');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, '-');

				// Runs on the cleaned fields, so the transit number holds digits only when it is
				// checked.
				CheckDigit();
			}
		}

		/// <summary>
		/// Only the setting "-4" is accepted.
		/// </summary>
		/// <param name="iSetting"> Setting value </param>
		/// <exception cref="MICRDecoderException"> When a setting other than "-4" is given. </exception>
		///
		public virtual void SetSetting(int iSetting)
		{
			lock (this)
			{
				int iSupportedSetting;

				iSupportedSetting = -4;

				// -4 is the only value accepted; the call either throws or has no effect.
				if (iSetting != iSupportedSetting)
				{
					throw new MICRDecoderException(2);
				}
			}
		}

		/// <summary>
		/// Sets whether the check digit calculation is effective.
		/// </summary>
		/// <param name="iEnable"> Value where the effectiveness of the check digit calculation was set (0 or 1). </param>
		/// <exception cref="MICRDecoderException"> When a value other than 0 or 1 is given. </exception>
		public virtual void SetDigitEnable(int iEnable)
		{
			lock (this)
			{
				int iInvalidBits;

				iInvalidBits = -2;

				// Masking with -2 (every bit except bit 0) rejects any value other than 0 or 1,
				// negatives included.
				if ((iEnable & iInvalidBits) != 0)
				{
					throw new MICRDecoderException(2);
				}
				m_iDigitSetting = iEnable;
			}
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the getRawData method of the device class.
		///  <li>Explanation   :  The character string of the raw data is returned. 
		/// </ul><br>
		/// </summary>
		/// <returns> Character string of the raw data. </returns>
		///
		public virtual string GetRawData()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strRawData;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the accountNumber field of the Object interface.
		///  <li>Explanation   :  The bank account number is returned. 
		/// </ul><br>
		/// </summary>
		/// <returns> Character string of the bank account number. </returns>
		///
		public virtual string GetAccountNumber()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strAccountNumber;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the amount field of the Object interface. 
		///  <li>Explanation   :  The amount is returned.
		/// </ul><br>
		/// 
		/// </summary>
		/// <returns> character string of the amount. </returns>
		///
		public virtual string GetAmount()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strAmount;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the bankNumber field of the Object interface. 
		///  <li>Explanation   :  The bank number is returned. 
		/// </ul><br>
		/// </summary>
		/// <returns> Character string of the bank number. </returns>
		///
		public virtual string GetBankNumber()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strBankNumber;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the epc field of the Object interface  
		///  <li>Explanation   :  It returns the electronic payment code.  
		/// </ul><br>
		/// </summary>
		/// <returns> Character string of the electronic payment code. </returns>
		///
		public virtual string GetEPC()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strEPC;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the serialNumber field of the Object interface. 
		///  <li>Explanation   :  The serial no. of the check is returned. 
		/// </ul><br>
		/// </summary>
		/// <returns> Character string of the serial no. of the check. </returns>
		///
		public virtual string GetSerialNumber()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strSerialNumber;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the transitNumber field of the Object interface. 
		///  <li>Explanation   :  It returns the transit number.
		/// </ul><br>
		/// </summary>
		/// <returns> Character string of the transit number. </returns>
		///
		public virtual string GetTransitNumber()
		{
			string strReturn;
			lock (this)
			{
				strReturn = m_strTransitNumber;
			}
			return strReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the checkType field of the Object interface. 
		///  <li>Explanation   :  It returns the type of the scanned check.. 
		/// </ul><br>
		/// 
		/// </summary>
		/// <returns> type of the scanned check. 99: unknown, 1: personal check, 2: business check. </returns>
		///
		public virtual int GetCheckType()
		{
			int iReturn;
			lock (this)
			{
				iReturn = m_iCheckType;
			}
			return iReturn;
		}

		/// <summary>
		/// <b>[Related method]</b><br>
		/// <ul>
		///  <li>Compatibility  :  This method corresponds to the countryCode field of the Object interface. 
		///  <li>Explanation   :  It returns the country code on the scanned check. 
		/// </ul><br>
		/// </summary>
		/// <returns> The country code on the scanned check. 99: unknown. </returns>
		///
		public virtual int GetCountryCode()
		{
			int iReturn;
			lock (this)
			{
				iReturn = m_iCountryCode;
			}
			return iReturn;
		}

		/// <summary>
		/// Initialization of the data
		/// </summary>
		protected virtual void Reset()
		{
			m_strRawData = "";
			m_strAccountNumber = "";
			m_strAmount = "";
			m_strBankNumber = "";
			m_strEPC = "";
			m_strSerialNumber = "";
			m_strTransitNumber = "";

			m_iCheckType = 99;
			m_iCountryCode = 99;

			m_bMoneyOrder = false;
			m_bSerialParse = false;

			m_strAccountLeft = "";
			m_strAccountRight = "";
			m_strAccountField = "";
			m_bSpecial = false;
		}

		/// <summary>
		/// Fills the transit number, the EPC or bank number, and the serial number, and sets the
		/// money-order flag or the check type from the part ending at the last 't'.
		/// </summary>
		protected virtual void AnalyzeTransitField(string strTransitField)
		{
			if (strTransitField == null || strTransitField.Equals(""))
			{
				return;
			}

			int i;
			string OverFlowChkStr;
			string OverFlowChk_m_strTransitNumber;
			string strCountryCode;
			OverFlowChkStr = null;
			OverFlowChk_m_strTransitNumber = null;
			i = 0;

			// The transit number is parsed by "t"
			m_strTransitNumber = GetControlCodeMid(strTransitField, "t");

			// ---------------------------------------------------------------------
			// The electronic payment code is parsed from the left of the
			//   transit control code.
			// ---------------------------------------------------------------------
			OverFlowChkStr = GetControlCodeLeft(strTransitField, "t");

			i = GetNumLength(OverFlowChkStr);

			// A single digit before the first 't' is read as the EPC. More digits are taken as the
			// transit number only when no number sits between two 't' symbols.
			if (i == 1)
			{
				m_strEPC = OverFlowChkStr;
			}
			else if (i > 1 && m_strTransitNumber.Equals(""))
			{
				m_strTransitNumber = OverFlowChkStr;
			}
			// ---------------------------------------------------------

			OverFlowChk_m_strTransitNumber = m_strTransitNumber.ToString();

			// ---------------------------------------------------------
			// Gets the bank number and detects a money order.
			// ---------------------------------------------------------
			strCountryCode = "0800";

			// reduce space
			OverFlowChk_m_strTransitNumber.Trim();

			// Only the numbers remaining
			OverFlowChk_m_strTransitNumber = DeleteChar(OverFlowChk_m_strTransitNumber, ' ');
			// In the last used CMC7, an original character - put as an option exists
			OverFlowChk_m_strTransitNumber = DeleteChar(OverFlowChk_m_strTransitNumber, '-');

			// Digits 5 to 8 of the transit form the bank number; "0800" there marks a money order,
			// which stops serial parsing here.
			if (OverFlowChk_m_strTransitNumber.Length >= 8)
			{
				m_strBankNumber = OverFlowChk_m_strTransitNumber.Substring(4, 4);

				if (strCountryCode.Equals(m_strBankNumber))
				{
					m_strTransitNumber = OverFlowChk_m_strTransitNumber;
					m_bMoneyOrder = true;
					return;
				}
			}
			// ---------------------------------------------------------
			m_strSerialNumber = GetControlCodeMid(strTransitField, "o");
			if (m_strSerialNumber.Equals(""))
			{
				m_strSerialNumber = GetControlCodeLeft(strTransitField, "o");
			}

			i = GetNumLength(m_strSerialNumber);
			// Fewer than three digits before or between the 'o' symbols means there is no serial
			// number, so the cheque is a personal check (type 1); otherwise it is type 2.
			if (i < 3)
			{
				//Not a serial number; personal check.
				m_strSerialNumber = new StringBuilder("").ToString();
				m_iCheckType = 1;
				return;
			}

			// It is a corporate account.
			m_iCheckType = 2;
		}

		/// <summary>
		/// For a money order only the serial number before the first 'o' is taken. Otherwise the
		/// amount is cut out, and the account and serial numbers come from the 'o' groups.
		/// </summary>
		protected virtual void AnalyzeAccountField(string strAccountField)
		{
			if (strAccountField == null || strAccountField.Equals(""))
			{
				return;
			}

			string OverFlowChkAll = strAccountField;
			string OverFlowChk;

			// --------------------------------------
			// monetary order
			// --------------------------------------
			if (m_bMoneyOrder)
			{
				m_strSerialNumber = GetControlCodeLeft(OverFlowChkAll, "o");
				return;
			}

			// --------------------------------------
			// The amount is taken out of the account field
			// --------------------------------------
			OverFlowChk = null;

			m_strAmount = GetControlCodeMid(OverFlowChkAll, "a");

			if (!m_strAmount.Equals(""))
			{
				int iTmp;
				iTmp = OverFlowChkAll.IndexOf('a');
				OverFlowChk = OverFlowChkAll.Substring(0, iTmp);
				// Removes the amount and both 'a' symbols. Example: "12o34a0000012a" becomes
				// "12o34".
				OverFlowChkAll = OverFlowChk + OverFlowChkAll.Substring(OverFlowChk.Length + m_strAmount.Length + 2);
			}
			// --------------------------------------

			string OverFlowChkLeft = null;
			string OverFlowChkCenter = null;
			string OverFlowChkRight = null;

			OverFlowChkLeft = GetControlCodeLeft(OverFlowChkAll, "o");
			OverFlowChkCenter = GetControlCodeMid(OverFlowChkAll, "o");
			OverFlowChkRight = GetControlCodeRight(OverFlowChkAll, "o");

			m_strAccountLeft = OverFlowChkLeft;
			m_strAccountRight = OverFlowChkRight;

			m_strAccountField = strAccountField;

			if (GetNumLength(OverFlowChkCenter) != 0)
			{
				m_strAccountNumber = OverFlowChkCenter;
				// On type 2 the serial number already came from the transit field, so only other
				// types take it from this field.
				if (m_iCheckType != 2)
				{
					if (GetNumLength(OverFlowChkLeft) != 0)
					{
						m_strSerialNumber = OverFlowChkLeft;
					}
					else
					{
						m_strSerialNumber = OverFlowChkRight;
						m_bSerialParse = true;
					}
				}
			}
			else
			{
				// Assumed that one first value is a bank account
				if (GetNumLength(OverFlowChkLeft) != 0)
				{
					m_strAccountNumber = OverFlowChkLeft;
					if (m_iCheckType != 2)
					{
						m_strSerialNumber = OverFlowChkRight;
						// This layout (account number on the left, text after it) is where
						// traveller's cheques are looked for.
						FindSerialNumberSpecial();
					}
				}
				else
				{
					//Assumed that the last value is a bank account.
					m_strAccountNumber = OverFlowChkRight;
				}
			}
		}

		/// <summary>
		/// <b>Method</b><br>
		///  <li>Comment       :  It checks the serial number and searches it in the account number field.<br> </li>
		///  <li>Argument       :                                              </li>
		///  <li>Return value     :  void                                              </li>
		/// </summary>
		///
		protected virtual void CheckSerialNumber()
		{
			// Drops serial numbers with fewer than three digits, then, for non-business cheques,
			// separates the serial number from the account number.
			if (m_bMoneyOrder)
			{
				return;
			}

			if (GetNumLength(m_strSerialNumber) < 3)
			{
				m_strSerialNumber = "";
			}

			if (m_strAccountNumber.Equals("") && m_iCheckType != 2)
			{
				return;
			}

			// Only the first space-separated token of three or more characters is kept; if there
			// is none, the serial number ends up empty.
			if (m_bSerialParse)
			{
				// String token ----- 
				Tokenizer token = null;

				token = new Tokenizer(m_strSerialNumber, " ");
				while (token.HasMoreTokens())
				{
					m_strSerialNumber = token.NextToken();
					if (m_strSerialNumber.Length >= 3)
					{
						break;
					}
					else
					{ 
						m_strSerialNumber = "";
					}
				}
			}

			if (m_strSerialNumber.Equals(""))
			{
				if (!m_strAccountNumber.Equals(""))
				{
					FindSerialNumber();
				}
			}
			else
			{
				// The serial number is removed from the start or end of the bank account.
				if (m_iCheckType != 2)
				{
					int serial_num = m_strSerialNumber.Length;
					int account_num = m_strAccountNumber.Length;
					// The serial number is stripped only when at least six account characters
					// remain; for example, a 10-character account with a 4-character serial leaves
					// 6.
					if ((account_num - serial_num) >= 6)
					{
						if (m_strAccountNumber.StartsWith(m_strSerialNumber))
						{
							m_strAccountNumber = m_strAccountNumber.Substring(serial_num);
						}
						else if (m_strAccountNumber.EndsWith(m_strSerialNumber))
						{
							m_strAccountNumber = m_strAccountNumber.Substring(0, account_num - serial_num);
						}
					}
				}
			}

			if (m_iCheckType == 2)
			{
				if (m_strAccountNumber.Equals(""))
				{
					// A business cheque with no account number found falls back to the whole raw
					// account field.
					m_strAccountNumber = m_strAccountField;
				}
			}
		}

		/// <summary>
		/// Counts ASCII digits only; letters, spaces and dashes are ignored.
		/// </summary>
		protected virtual int GetNumLength(string strData)
		{
			int iReturn = 0;
			char cTemp = '\0';
			for (int i = strData.Length, j = 0; j < i; j++)
			{
				cTemp = strData[j];
				if (cTemp >= '0' && cTemp <= '9')
				{
					iReturn++;
				}
			}
			return iReturn;
		}

		/// <summary>
		/// Returns the last token before the first control code, with a, o and t all acting as
		/// delimiters. Example: "12a34o" with "o" gives "34".
		/// </summary>
		protected virtual string GetControlCodeLeft(string strSource, string strControlCode)
		{
			string strResult = "";
			int iIndex = 0;

			iIndex = strSource.IndexOf(strControlCode);
			if (iIndex != - 1)
			{
				strResult = strSource.Substring(0, iIndex);

				Tokenizer token = null;
				token = new Tokenizer(strResult, "aot");
				while (token.HasMoreTokens())
				{
					strResult = token.NextToken();
				}
			}
			return strResult;
		}

		/// <summary>
		/// Returns the first token after the last control code. Returns an empty string when the
		/// code is absent.
		/// </summary>
		protected virtual string GetControlCodeRight(string strSource, string strControlCode)
		{
			string strResult = "";
			int iIndex = 0;

			iIndex = strSource.LastIndexOf(strControlCode);
			if (iIndex != - 1)
			{
				strResult = strSource.Substring(iIndex + 1);

				Tokenizer token = null;
				token = new Tokenizer(strResult, "aot");
				if (token.HasMoreTokens())
				{
					strResult = token.NextToken();
				}
			}
			return strResult;
		}

		/// <summary>
		/// Returns the text between the first and second occurrence of the code, or an empty string
		/// when there are fewer than two.
		/// </summary>
		protected virtual string GetControlCodeMid(string strSource, string strControlCode)
		{
			string strResult = "";
			int iIndex1 = - 1;
			int iIndex2 = - 1;

			iIndex1 = strSource.IndexOf(strControlCode);
			if (iIndex1 != - 1)
			{
				iIndex2 = strSource.IndexOf(strControlCode, iIndex1 + 1);
				if (iIndex2 != - 1)
				{
					strResult = strSource.Substring(iIndex1 + 1, iIndex2 - (iIndex1 + 1));
				}
			}

			return strResult;
		}

		protected virtual string DeleteChar(string strSource, char cDelete)
		{
			Tokenizer token = null;
			StringBuilder result = new StringBuilder();
			token = new Tokenizer(strSource, Convert.ToString(cDelete));
			while (token.HasMoreTokens())
			{
				result.Append(token.NextToken());
			}
			return result.ToString();
		}

		/// <summary>
		/// <b>Method</b><br>
		///  <li>Comment       :  It searches the serial number in the account number.<br> </li>
		///  <li>Argument       :                                                         </li>
		///  <li>Explanation :  It uses the separators in the account number.<br>
		///     Without separators, the first 4 digits are taken when enough digits remain.<br> </Li>
		///  <li>Return value     :  void                                              </li>
		/// </summary>
		protected virtual void FindSerialNumber()
		{
			// First tries the leading token, then the trailing token, as the serial number; each
			// needs at least three characters and must leave at least six digits.
			int OverFlowChkAcc_num = 0; 
			int OverFlowChkAll = 0;
			string OverFlowChk = null;
			int i = 0;

			OverFlowChkAcc_num = m_strAccountNumber.Length;
			OverFlowChkAll = GetNumLength(m_strAccountNumber);

			Tokenizer token = null;
			token = new Tokenizer(m_strAccountNumber, " -");
			if (token.Count != 1)
			{
				OverFlowChk = token.NextToken();
				i = OverFlowChk.Length;

				if (i >= 3 && (OverFlowChkAll - i) >= 6)
				{
					// i + 1 also drops the separator that follows the serial token.
					m_strAccountNumber = m_strAccountNumber.Substring(i + 1);
					m_strSerialNumber = OverFlowChk;
				}
				else
				{
					while (token.HasMoreTokens())
					{
						OverFlowChk = token.NextToken();
					}

					i = OverFlowChk.Length;

					if (i >= 3 && (OverFlowChkAll - i) >= 6)
					{
						m_strAccountNumber = m_strAccountNumber.Substring(0, OverFlowChkAcc_num - i);
						m_strSerialNumber = OverFlowChk;
					}
				}
			}

			if (m_strSerialNumber.Equals(""))
			{
				if (m_strAccountNumber.IndexOf(" ") == - 1 && m_strAccountNumber.IndexOf("-") == - 1)
				{
					// With no separators, the first four characters become the serial number only
					// if six or more remain. Example: a 10-character account gives 4 and 6.
					if ((OverFlowChkAcc_num - 4) >= 6)
					{
						m_strSerialNumber = m_strAccountNumber.Substring(0, 4);
						m_strAccountNumber = m_strAccountNumber.Substring(4);
					}
				}
			}
		}

		/// <summary>
		/// <b>Method</b><br>
		///  <li>Comment       :  The serial number of the special format place is searched.<br> </li>
		///  <li>Argument       :                                                            </li>
		///  <li>Explanation :                                                          <br>
		///     Because it is the traveler's check, the serial number is undetermined.<br>
		///     The serial number following the value in which it followed the specification is searched.<br> </Li>
		///  <li>Return value     :  void        </li>
		/// </summary>
		protected virtual void FindSerialNumberSpecial()
		{
			m_bSpecial = false;
			bool bRightSerForm = false;
			bool bRet = false;
			string OverFlowChkSerial = null;
			string OverFlowChkAccount = null;
			int iAccCnt = 0;

			OverFlowChkSerial = m_strSerialNumber;
			OverFlowChkAccount = m_strAccountNumber;

			Tokenizer token = null;
			token = new Tokenizer(m_strSerialNumber, " ");
			while (token.HasMoreTokens())
			{
				m_strSerialNumber = token.NextToken();
				if (m_strSerialNumber.Length >= 3)
				{
					break;
				}
				else
				{
					m_strSerialNumber = "";
				}
			}

			// A valid serial number that does not appear inside the account number marks a special
			// cheque. If it does appear, the saved values are restored and the layout checks below
			// are tried.
			bRet = IsSerialNumber(m_strSerialNumber);
			if (bRet == true)
			{
			//	If a serial number isn't included in an account number, it is kept as it is.
			if (OverFlowChkAccount.IndexOf(m_strSerialNumber) == -1)
			{
				m_strAccountNumber = OverFlowChkAccount;
				m_bSpecial = true;
				return;
			}
			else
			{
				m_strAccountNumber = OverFlowChkAccount;
				m_strSerialNumber = OverFlowChkSerial;
			}
		}
			else
			{
				// The serial number of the special format place is searched.
				m_strAccountNumber = OverFlowChkAccount;
				m_strSerialNumber = OverFlowChkSerial;
				string strAccountNumberTmp = m_strAccountNumber.Trim();
				int iIndex = -1;
				iIndex = strAccountNumberTmp.IndexOf("-");
				if (iIndex == -1)
				{
					iIndex = strAccountNumberTmp.IndexOf(" ");
				}
				if (iIndex != -1)
				{
					m_strSerialNumber = strAccountNumberTmp.Substring(0, iIndex);
					if (iIndex < strAccountNumberTmp.Length)
					{
						m_strAccountNumber = strAccountNumberTmp.Substring(iIndex + 1);
					}
				}
				else
				{
					m_strAccountNumber = strAccountNumberTmp;
					m_strSerialNumber = "";
				}
				m_bSpecial = true;
				return;
			}

			if (m_strAccountNumber.Length >= 6)
			{
				OverFlowChkAccount = GetControlCodeLeft(m_strAccountNumber, "-");
				iAccCnt = OverFlowChkAccount.Length;

				// If the account number has no '-', iAccCnt is 0, so this takes everything after
				// the first character.
				OverFlowChkSerial = m_strAccountNumber.Substring(iAccCnt + 1);
				if (iAccCnt == 4 && GetNumLength(OverFlowChkAccount) == 4 && 
						GetNumLength(OverFlowChkSerial) == OverFlowChkSerial.Length)
				{
					m_strSerialNumber = OverFlowChkAccount;
					m_strAccountNumber = OverFlowChkSerial;
					bRightSerForm = true;
				}
			}

			if (m_strAccountNumber.Length >= 5 && m_strSerialNumber.Length >= 3 &&
					!bRightSerForm)
			{
				// Treats the "NNNN XXXX" layout. When the serial number's first three digits read
				// 0 to 9, the serial number comes from the first four account digits instead.
				if (GetNumLength(m_strSerialNumber.Substring(0, 3)) == 3 && 
						GetNumLength(m_strAccountNumber.Substring(0, 4)) == 4)
				{
					OverFlowChkSerial = GetControlCodeLeft(m_strAccountNumber, " ");
					OverFlowChkAccount = GetControlCodeLeft(m_strSerialNumber, " ");
					if (OverFlowChkSerial.Length == 4)
					{
						if (GetNumLength(m_strSerialNumber) == 3 || 
								GetNumLength(OverFlowChkAccount) == 3)
						{
							int iSerialFirstThreeDigits = -1;
							try
							{
								iSerialFirstThreeDigits = Convert.ToInt32(m_strSerialNumber.Substring(0, 3));
							}
							catch(Exception /* e */)
							{
								//NOP
							}

							// To serial number first 3 digits.
							if (0 <= iSerialFirstThreeDigits && iSerialFirstThreeDigits <= 9)
							{
								m_strSerialNumber = m_strAccountNumber.Substring(0, 4);
								// Skips the four-digit serial number and the space that follows
								// it.
								m_strAccountNumber = m_strAccountNumber.Substring(5);
							}
							else
							{
								m_strSerialNumber = m_strSerialNumber.Substring(0, 3);
							}
							bRightSerForm = true;
						}
					}
				}
			}

			// When no layout matched, CheckSerialNumber re-splits the serial number by spaces.
			m_bSerialParse = !bRightSerForm;

		}

		/// <summary>
		/// Applies only when enabled and the transit number has exactly 9 digits, using weights
		/// 3,7,1,3,7,1,3,7 with the ninth digit as the check digit. Example: 12345678 gives a sum
		/// of 130, so the check digit is 0.
		/// </summary>
		protected virtual void CheckDigit()
		{
			int iTemp = 0;
			string strCheckSource = null;
			int iCheckDigit = 0;
			int iSource = 0;
			int iRet = 0;

			if (m_iDigitSetting != 1)
			{
				return;
			}

			iTemp = 0;

			iTemp = GetNumLength(m_strTransitNumber);

			strCheckSource = DeleteChar(m_strTransitNumber, ' ');
			strCheckSource = DeleteChar(strCheckSource, '-');

			if (iTemp == 9)
			{
				char[] array = strCheckSource.ToCharArray();

				for (int i = 0;i < 8;i = i + 3)
				{
					iSource = iSource + (array[i] - '0') * 3;
					iSource = iSource + (array[i + 1] - '0') * 7;
					if (i + 2 == 8)
					{
						iCheckDigit = array[i + 2] - '0';
					}
					else
					{
						iSource = iSource + (array[i + 2] - '0');
					}
				}

				// The outer % 10 maps a remainder of 0 to a check digit of 0 instead of 10.
				iRet = (10 - iSource % 10) % 10;

				if (iRet != iCheckDigit)
				{
					throw new MICRDecoderException(1, "CheckDigit Error!");
				}
			}
		}

		protected virtual bool IsSerialNumber(string strCheckData)
		{
			bool bRet = false;

			if (GetNumLength(strCheckData) >= 4)
			{
				bRet = true;
			}

			// Exactly three digits count as a serial number only when they read 10 or higher; 000
			// to 009 are rejected.
			if (GetNumLength(strCheckData) == 3)
			{
				int i = 0;
				int.TryParse(strCheckData.Substring(0, 3), out i);

				if (i >= 10)
				{
					bRet = true;
				}
			}

			return bRet;
		}

		/// <summary>
		/// <b>Method</b><br>
		///  <li>Comment       :  It takes the first 4 digits of the account number as the serial number. <br> </li>
		///  <li>Argument       :                                                         </li>
		///  <li>Return value     :  the serial number, or an empty string                </li>
		/// </summary>
		protected virtual string GetSerialGlobal()
		{
			int OverFlowChkDigit = 0;
			int OverFlowChkMinus = 0;
			int OverFlowChkAll = 0;
			string strAccountSerial = "";
			int global_serial_num = 4;

			OverFlowChkDigit = m_strAccountNumber.IndexOf(" ");
			OverFlowChkMinus = m_strAccountNumber.IndexOf("-");
			OverFlowChkAll = GetNumLength(m_strAccountNumber);
			// Takes a four-digit serial number only when a digit follows the last 'o', the account
			// has no separators, and at least six digits would remain.
			if (GetNumLength(m_strAccountRight) > 0 && OverFlowChkDigit == -1 && 
					OverFlowChkMinus == -1 && (OverFlowChkAll - global_serial_num) >= 6)
			{
				strAccountSerial = m_strAccountNumber.Substring(0, global_serial_num);
				m_strAccountNumber = m_strAccountNumber.Substring(global_serial_num);
			}

			return strAccountSerial;
		}
	}
}
