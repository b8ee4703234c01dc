using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.micr.decode
{
	
	/// <summary>
	/// This class analyzes MICR data for CMC7 check.
	/// </summary>
	public class MICRDecoder_CMC7 : BaseMICRDataDecoder
	{
		
		#region Constants
		
		// decoder property constants
		protected const int MICR_PROPERTY_AMOUNT = 1;
		protected const int MICR_PROPERTY_ACCOUNT_NUMBER = 2;
		protected const int MICR_PROPERTY_BACK_NUMBER = 3;
		protected const int MICR_PROPERTY_SERIAL_NUMBER = 4;
		protected const int MICR_PROPERTY_TRANSIT_NUMBER = 5;
		
		#endregion
		
		#region Members.
		
		/// <summary>
		/// Digit setting.
		/// </summary>
		protected int m_iDigitSetting;
		
		/// <summary>
		/// Money order compatible.
		/// </summary>
		protected bool m_bMoneyOrder;
		
		/// <summary>
		/// Serial number analyze flag.
		/// </summary>
		protected bool m_bSerialParse;
		
		#endregion
		
		#region Properties.
		
		/// <summary>
		/// MICR raw data.
		/// </summary>
		protected string m_strRawData = "";
		
		/// <summary>
		/// Account number.
		/// </summary>
		protected string m_strAccountNumber = "";
		
		/// <summary>
		/// Amount.
		/// </summary>
		protected string m_strAmount = "";
		
		/// <summary>
		/// Bank number.
		/// </summary>
		protected string m_strBankNumber = "";
		
		/// <summary>
		/// EPC number.
		/// </summary>
		protected string m_strEPC = "";
		
		/// <summary>
		/// Serial number.
		/// </summary>
		protected string m_strSerialNumber = "";
		
		/// <summary>
		/// Transit number.
		/// </summary>
		protected string m_strTransitNumber = "";
		
		/// <summary>
		/// Check type.
		/// </summary>
		protected int m_iCheckType = 99;
		
		/// <summary>
		/// Country code.
		/// </summary>
		protected int m_iCountryCode = 4;
		
		#endregion Properties.
		
		#region Constructor
		
		/// <summary> Constructor of the class.</summary>
		public MICRDecoder_CMC7()
		{
		}
		
		#endregion Constructor
		
		#region Public methods.
		
		/// <summary>
		/// Decodes the character string of MICR data.
		/// </summary>
		/// <param name="strMICRData">
		/// MICR data.
		/// </param>
		/// <exception cref="MICRDecoderException">
		/// Abnormal decoding.
		/// </exception>
		public virtual void  DecodeData(System.String strMICRData)
		{
			// Decoding and all getters lock on this instance, so a reader never sees fields from
			// half of one decode mixed with another.
			lock (this)
			{
				// Clears results first, so a rejected or unparsable input leaves empty fields
				// rather than values from the previous cheque; check type is not reset.
				Reset();	// Initializing.
				
				// Null or empty input throws code 2 after Reset, so every field is already cleared
				// when the exception leaves.
				if (strMICRData == null || strMICRData.Equals(""))
				{
					// Abnormal decoding.
					throw new MICRDecoderException(2);
				}
				
				// Lower-casing and trimming happen before the separator checks, so leading or
				// trailing blanks do not hide the final separator.
				String strAnalData = strMICRData.ToLower();	// Lower Only.
				
				strAnalData = strAnalData.Trim();			// Trim left and right margin. 
				
				// Raw data maps the separators to letters, e.g. "12/34#" becomes "12i34t"; parsing
				// below still uses the unmapped string.
				String strSubData = strAnalData;
				// Raw data store.
				// Change '/' to 'i'.
				strSubData = strSubData.Replace("/", "i");
				// Change '#' to 't'.
				strSubData = strSubData.Replace("#", "t");
				// Change '=' to 'a'.
				strSubData = strSubData.Replace("=", "a");
				// Change '>' to 'u'.
				strSubData = strSubData.Replace(">", "u");
				// Change '^' to 'r'.
				strSubData = strSubData.Replace("^", "r");
				
				m_strRawData = strSubData;
				
				// Division.
				try
				{
					// The final character picks the layout: '/' or '#' means pattern 1, '=' means
					// pattern 2, anything else leaves only the raw data set.
					if (strAnalData.EndsWith("/") || strAnalData.EndsWith("#"))
					{
						AnalizePattern1(strAnalData);
					}
					else if (strAnalData.EndsWith("="))
					{
						// Any exception from the pattern parsers is swallowed, so fields filled
						// before the failure stay set and the rest stay empty.
						AnalizePattern2(strAnalData);
					}
				}
				catch (System.Exception)
				{
					// Anything to do!! 
				}
			}
		}
		
		/// <summary>
		/// Sets inspection settings.
		/// </summary>
		/// <param name="iSetting">
		/// Inspection settings.
		/// </param>
		public virtual void  SetSetting(int iSetting)
		{
			// Do nothing!!
		}
		
		/// <summary>
		/// Sets an enabled flag on digits.
		/// </summary>
		/// <param name="iEnable">
		/// An enabled flag is shown on digits.
		/// </param>
		public virtual void  SetDigitEnable(int iEnable)
		{
			// Do nothing!!
		}
		
		/// <summary> Returns the MICR raw data.</summary>
		/// <returns>The MICR raw data.</returns>
		public virtual string GetRawData()
		{
			System.String str;
			lock (this)
			{
				str = m_strRawData;
			}
			return str;
		}
		
		/// <summary>
		/// Returns the account number.
		/// </summary>
		/// <returns>
		/// The account number.
		/// </returns>
		public virtual System.String GetAccountNumber()
		{
			System.String str;
			lock (this)
			{
				str = m_strAccountNumber;
			}
			return str;
		}
		
		/// <summary>
		/// Returns the amount.
		/// </summary>
		/// <returns>
		/// The amount.
		/// </returns>
		public virtual System.String GetAmount()
		{
			System.String str;
			lock (this)
			{
				str = m_strAmount;
			}
			return str;
		}
		
		/// <summary>
		/// Returns the bank number.
		/// </summary>
		/// <returns>
		/// The bank number.
		/// </returns>
		public virtual System.String GetBankNumber()
		{
			System.String str;
			lock (this)
			{
				str = m_strBankNumber;
			}
			return str;
		}
		
		/// <summary>
		/// Returns the EPC number.
		/// </summary>
		/// <returns>
		/// The EPC number.
		/// </returns>
		public virtual System.String GetEPC()
		{
			System.String str;
			lock (this)
			{
				str = m_strEPC;
			}
			return str;
		}
		
		/// <summary>
		/// Returns the serial number.
		/// </summary>
		/// <returns>
		/// The serial number.
		/// </returns>
		public virtual System.String GetSerialNumber()
		{
			System.String str;
			lock (this)
			{
				str = m_strSerialNumber;
			}
			return str;
		}
		
		/// <summary>
		/// Returns the transit number.
		/// </summary>
		/// <returns>
		/// The transit number.
		/// </returns>
		public virtual System.String GetTransitNumber()
		{
			System.String str;
			lock (this)
			{
				str = m_strTransitNumber;
			}
			return str;
		}
		
		/// <summary>
		/// Retains check type.
		/// </summary>
		/// <returns>
		/// Check type.
		/// </returns>
		public virtual int GetCheckType()
		{
			int iCheckType;
			lock (this)
			{
				iCheckType = m_iCheckType;
			}
			return iCheckType;
		}
		
		/// <summary>
		/// Retains a country code.
		/// </summary>
		/// <returns>
		/// A country code.
		/// </returns>
		public virtual int GetCountryCode()
		{
			int iCountryCode;
			lock (this)
			{
				iCountryCode = m_iCountryCode;
			}
			return iCountryCode;
		}
		
		#endregion Public methods
		
		#region Protected methods
		
		/// <summary> Processing to clear all member variables.
		/// </summary>
		protected virtual void  Reset()
		{
			m_strRawData = "";
			m_strAccountNumber = "";
			m_strAmount = "";
			m_strBankNumber = "";
			m_strSerialNumber = "";
			m_strTransitNumber = "";
			m_iCountryCode = 4;
		}
		
		/// <summary>
		/// Pattern1 is analyzed.
		/// </summary>
		/// <param name="strMICRData">MICR data.</param>
		protected void  AnalizePattern1(System.String strMICRData)
		{
			// Fields are read right to left, each between the last separator and the one before
			// it; an optional amount ends in '#'.
			int iBegin = 0;
			int iEnd = 0;
			// Division for amount.
			if (strMICRData.EndsWith("#"))
			{
				iEnd = strMICRData.LastIndexOf("#");
				// LastIndexOf returns -1 when no '/' is found, so +1 makes the field start at 0.
				iBegin = strMICRData.LastIndexOf("/", iEnd - 1) + 1;
				if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_AMOUNT))
				{
					return ;
				}
			}
			
			
			// Division for check number.
			iEnd = strMICRData.LastIndexOf("/");
			// iEnd is -1 if no '/' exists, which makes this search throw; the throw is caught in
			// DecodeData.
			iBegin = strMICRData.LastIndexOf("^", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_ACCOUNT_NUMBER))
			{
				return ;
			}
			
			// Division for transit number.
			iEnd = strMICRData.LastIndexOf("^");
			iBegin = strMICRData.LastIndexOf("=", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_TRANSIT_NUMBER))
			{
				return ;
			}
			
			// Division for serial number.
			iEnd = strMICRData.LastIndexOf("=");
			// The serial field lies between the last two '=' separators, e.g. "=123456=" gives
			// "123456".
			iBegin = strMICRData.LastIndexOf("=", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_SERIAL_NUMBER))
			{
				return ;
			}
			// From serial number, bank number is retained.
			int iLen = m_strSerialNumber.Length;
			// Bank number is the first three characters of the serial, or the whole serial when
			// shorter: "12345" gives "123", "12" gives "12".
			if (iLen > 3)
			{
				iLen = 3;
			}
			
			m_strBankNumber = m_strSerialNumber.Substring(0, (iLen) - (0));
		}
		
		/// <summary>
		/// Pattern2 is analyzed.
		/// </summary>
		/// <param name="strMICRData">MICR data.</param>
		protected void  AnalizePattern2(System.String strMICRData)
		{
			int iBegin = 0;
			int iEnd = 0;
			// Division for serial number.
			iEnd = strMICRData.LastIndexOf("=");
			// In pattern 2 the serial ends at the final '=' and starts after the last '>' before
			// it.
			iBegin = strMICRData.LastIndexOf(">", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_SERIAL_NUMBER))
			{
				return ;
			}
			
			// Division for transit number.
			iEnd = strMICRData.LastIndexOf(">");
			// Transit lies between the last two '>' separators; a failed check is ignored because
			// it is the last field.
			iBegin = strMICRData.LastIndexOf(">", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_TRANSIT_NUMBER))
			{
			}
		}
		
		/// <summary> Check a value is stored in the property.</summary>
		/// <param name="strMICRData">Check target.</param>
		/// <param name="iBegin">Check beginning position.</param>
		/// <param name="iEnd">Check end position.</param>
		/// <param name="iProperty">Property to be stored.</param>
		/// <returns>Flag if the value is stored normally.</returns>
		protected bool CheckValue(System.String strMICRData, int iBegin, int iEnd, int iProperty)
		{
			if (strMICRData == null || strMICRData.Length == 0)
			{
				return false;
			}
			// Rejects negative or reversed bounds and unknown property ids before the Substring
			// call, so bad indexes return false rather than throwing.
			if (iBegin < 0 || iEnd < 0 || iEnd < iBegin || iProperty < MICR_PROPERTY_AMOUNT || iProperty > MICR_PROPERTY_TRANSIT_NUMBER)
			{
				return false;
			}
			
			bool bRet = false;
			
			// iEnd is exclusive, so the separator at iEnd is left out.
			System.String strCheckTarget = strMICRData.Substring(iBegin, iEnd - iBegin);
			strCheckTarget = strCheckTarget.Trim();
			
			// A field that still contains any separator means the bounds spanned two fields, so it
			// is rejected.
			System.String[] DEVIDE_PATTERN_CMC7 = new System.String[]{"/", "#", "=", ">", "^"};
			for (int ii = 0; ii < DEVIDE_PATTERN_CMC7.Length; ii++)
			{
				if (strCheckTarget.IndexOf(DEVIDE_PATTERN_CMC7[ii]) >= 0)
				{
					return false;
				}
			}
			switch (iProperty)
			{
				
				// Length limits in characters after trimming: amount 16, account 19, transit 12,
				// serial 20; longer values leave the field unset.
				case MICR_PROPERTY_AMOUNT: 
					if (strCheckTarget.Length <= 16)
					{
						m_strAmount = strCheckTarget;
						bRet = true;
					}
					break;
				
				case MICR_PROPERTY_ACCOUNT_NUMBER: 
					if (strCheckTarget.Length <= 19)
					{
						m_strAccountNumber = strCheckTarget;
						bRet = true;
					}
					break;
				
				case MICR_PROPERTY_TRANSIT_NUMBER: 
					if (strCheckTarget.Length <= 12)
					{
						m_strTransitNumber = strCheckTarget;
						bRet = true;
					}
					break;
				
				case MICR_PROPERTY_SERIAL_NUMBER: 
					if (strCheckTarget.Length <= 20)
					{
						m_strSerialNumber = strCheckTarget;
						bRet = true;
					}
					break;
				}
			return bRet;
		}
		#endregion Protected methods
	}
}
