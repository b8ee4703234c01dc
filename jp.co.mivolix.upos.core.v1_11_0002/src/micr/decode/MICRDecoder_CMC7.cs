namespace jp.co.mivolix.upos.core.v1_11_0002.micr.decode
{
	//------------------------------------------------------
	// class MICRDecoder_CMC7
	//------------------------------------------------------
	public class MICRDecoder_CMC7 : BaseMICRDataDecoder
	{
		//------------------------------------------------------
		// Constants
		//------------------------------------------------------
		
		// MICR property
		protected const int MICR_PROPERTY_AMOUNT				= 1;	// Gives the amount (issuing amount) 
		protected const int MICR_PROPERTY_ACCOUNT_NUMBER		= 2;	// Deposit account number (? code) 
		protected const int MICR_PROPERTY_BACK_NUMBER			= 3;	// Control number (back side) 
		protected const int MICR_PROPERTY_SERIAL_NUMBER			= 4;	// Serial number (issue number) / (? code) 
		protected const int MICR_PROPERTY_TRANSIT_NUMBER		= 5;	// Check number (issuing institute number code) 
		
		//------------------------------------------
		// Member variable Management variable
		//------------------------------------------
		protected int		m_iDigitSetting;

		// Money order flag
		protected bool		m_bMoneyOrder = false;

		// Need to parse serial number
		protected bool		m_bSerialParse = false;

		//----------------------------------------------------
		// Member variable (decoding result) 
		//----------------------------------------------------
		protected string	m_strRawData = "";			// Unparsed data
		protected string	m_strAccountNumber = "";	// Account number
		protected string	m_strAmount = "";			// Amount
		protected string	m_strBankNumber = "";		// Bank number
		protected string	m_strEPC = "";				// EPC
		protected string	m_strSerialNumber = "";		// Serial number
		protected string	m_strTransitNumber = "";	// Transit number
		
		// type of Pattern e or Pattern f
		protected int		m_iCheckType			= 99;

		// Country codes
		protected int		m_iCountryCode			= 99;
		
		//------------------------------------------------------
		// Constructor
		//------------------------------------------------------

		public MICRDecoder_CMC7()
		{
		}

		//------------------------------------------------------
		// Public method
		//------------------------------------------------------
		public virtual void DecodeData(string strMICRData)
		{
			// Every public member takes the same lock, so a reader never sees fields from two
			// different decodes mixed together.
			lock (this)
			{

				// Clearing comes first, so a null or empty input that throws still leaves the
				// getters returning empty strings rather than the previous check's values.
				Reset();

				// Only null and the exact empty string throw; a string of spaces passes this test,
				// trims to empty and then decodes to nothing.
				if (strMICRData == null || strMICRData.Equals(""))
				{
					throw new MICRDecoderException(2);
				}

				// Convert strMICRData to lower case
				string strMICRDataLower = strMICRData.ToLower();
				// Trimming matters because the pattern choice below looks only at the last
				// character.
				strMICRDataLower = strMICRDataLower.Trim();

				// The raw copy gets the symbol translation, while the parsers still search for the
				// original symbol characters in the lower-cased string.
				string strMICRData2 = strMICRDataLower;

				strMICRData2 = strMICRData2.Replace("/", "i");
				strMICRData2 = strMICRData2.Replace("#", "t");
				strMICRData2 = strMICRData2.Replace("=", "a");
				strMICRData2 = strMICRData2.Replace(">", "u");
				strMICRData2 = strMICRData2.Replace("^", "r");

				// The raw data is stored before any parsing, so it is available even when neither
				// pattern matches or a field fails its check.
				m_strRawData = strMICRData2;
				
				try
				{
					// Pattern f is chosen when the line ends in '/' or '#', pattern e when it ends
					// in '='; any other ending leaves every decoded field empty.
					if (strMICRDataLower.EndsWith("/") || strMICRDataLower.EndsWith("#"))
					{
						// Analyze the pattern f
						AnalizePattern1(strMICRDataLower);
					}
					else if (strMICRDataLower.EndsWith("="))
					{
						// Analyzing pattern e
						AnalizePattern2(strMICRDataLower);
					}
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// Empty in this class; the setting is ignored.
		/// </summary>
		public virtual void SetSetting(int iSetting)
		{
		}

		/// <summary>
		/// Empty in this class; the value is ignored.
		/// </summary>
		public virtual void SetDigitEnable(int iEnable)
		{
		}
		
		public virtual string GetRawData()
		{
			string returnValue;

			lock (this)
			{
				returnValue = m_strRawData;
			}

			return returnValue;
		}
		
		public virtual string GetAccountNumber()
		{
			string returnValue;

			lock (this)
			{
				returnValue = m_strAccountNumber;
			}

			return returnValue;
		}
		
		public virtual string GetAmount()
		{
			string returnValue;

			lock (this)
			{
				returnValue = m_strAmount;
			}

			return returnValue;
		}
		
		public virtual string GetBankNumber()
		{
			string returnValue;

			lock (this)
			{
				returnValue = m_strBankNumber;
			}

			return returnValue;
		}
		
		public virtual string GetEPC()
		{
			string returnValue;

			lock (this)
			{
				returnValue = m_strEPC;
			}

			return returnValue;
		}

		public virtual string GetSerialNumber()
		{
			string returnValue;
			
			lock (this)
			{
				returnValue = m_strSerialNumber;
			}
			
			return returnValue;
		}
		
		public virtual string GetTransitNumber()
		{
			string returnValue;

			lock (this)
			{
				returnValue = m_strTransitNumber;
			}

			return returnValue;
		}
		
		public virtual int GetCheckType()
		{
			int returnValue;

			lock (this)
			{
				returnValue = m_iCheckType;
			}

			return returnValue;
		}
		
		public virtual int GetCountryCode()
		{
			int returnValue;

			lock (this)
			{
				returnValue = m_iCountryCode;
			}

			return returnValue;
		}

		//------------------------------------------------------
		// Internal method
		//------------------------------------------------------
		protected virtual void Reset()
		{
			// Clear raw data storage member variables
			m_strRawData = "";
			
			// Clear decoded data storage member variable
			m_strAccountNumber = "";
			m_strAmount = "";
			m_strBankNumber = "";
			m_strSerialNumber = "";
			m_strTransitNumber = "";
		}
		
		//******************
		// Analyze the pattern f
		//******************
		protected void AnalizePattern1(string strMICRData)
		{
			int iBegin = 0;
			int iEnd = 0;

			// Amount => Account number => Transit number => Serial number
			if (strMICRData.EndsWith("#"))
			{
				// Analyze the amount
				iEnd = strMICRData.LastIndexOf("#");
				// The amount is the text after the last '/' before the final '#'. For
				// "...12/0000012345#" it is "0000012345".
				iBegin = strMICRData.LastIndexOf("/", iEnd - 1) + 1;
				if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_AMOUNT))return;
			}

			// Analyze the account number
			iEnd = strMICRData.LastIndexOf("/");
			// When no '^' is found, LastIndexOf gives -1, so the field starts at 0 and takes
			// everything before the last '/'.
			iBegin = strMICRData.LastIndexOf("^", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_ACCOUNT_NUMBER))return;

			// Analyze the transit number
			iEnd = strMICRData.LastIndexOf("^");
			// The transit number is the text between the last '=' and the last '^'.
			iBegin = strMICRData.LastIndexOf("=", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_TRANSIT_NUMBER))return;

			// Analyze the serial number
			iEnd = strMICRData.LastIndexOf("=");
			// The serial number is the text between the last two '=' characters, or from the start
			// of the line if only one '=' is present.
			iBegin = strMICRData.LastIndexOf("=", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_SERIAL_NUMBER)) return;

			// Analyze the bank digit number of the serial number
			int iSerNoLen = m_strSerialNumber.Length;
			// The bank number is the first three characters of the serial number, or the whole
			// serial number if it is shorter. "12345" gives "123".
			if (iSerNoLen > 3)
			{
				iSerNoLen = 3;
			}
			m_strBankNumber = m_strSerialNumber.Substring(0, (iSerNoLen) - (0));
		}
		
		//******************
		// Analyzing Pattern e
		//******************
		protected void AnalizePattern2(string strMICRData)
		{
			int iBegin = 0;
			int iEnd = 0;

			// Serial number => Transit number
			
			// Analyze the serial number
			iEnd = strMICRData.LastIndexOf("=");
			// Pattern e reads the text between the last '>' and the final '=' as the serial
			// number.
			iBegin = strMICRData.LastIndexOf(">", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_SERIAL_NUMBER)) return;

			// Analyze the transit number
			iEnd = strMICRData.LastIndexOf(">");
			// The transit number is the text between the last two '>' characters.
			iBegin = strMICRData.LastIndexOf(">", iEnd - 1) + 1;
			if (!CheckValue(strMICRData, iBegin, iEnd, MICR_PROPERTY_TRANSIT_NUMBER))return;
		}
		
		//******************
		// Value acquisition operation
		//******************
		protected bool CheckValue(string strMICRData, int iBegin, int iEnd, int iProperty)
		{
			// If errors are found in parsing, return false
			if (strMICRData == null || strMICRData.Length == 0)
			{
				return false;
			}
			// Empty, inverted or out-of-range bounds, and unknown property codes, reject the field
			// without throwing.
			if (iBegin < 0 || iEnd < 0 || iEnd < iBegin || iProperty < MICR_PROPERTY_AMOUNT || iProperty > MICR_PROPERTY_TRANSIT_NUMBER)
			{
				return false;
			}
			
			bool blnReturn = false;
			// The character at iEnd is the delimiter itself and is excluded from the field.
			string strTargetData = strMICRData.Substring(iBegin, (iEnd) - (iBegin));
			strTargetData = strTargetData.Trim();

			// If the read character contains a conversion code, return false
			string[] astrCheck = new string[5]{"/", "#", "=", ">", "^"};
			
			// A field that still holds any separator symbol means the delimiters did not line up,
			// so the field is rejected.
			for (int i = 0; i < astrCheck.Length; i++)
			{
				if (strTargetData.IndexOf(astrCheck[i]) >= 0)
				{
					return false;
				}
			}

			// Classify and check by parsing header
			switch (iProperty)
			{
				// Amount
				case MICR_PROPERTY_AMOUNT: 
					// Each field has a maximum length: amount 16, account 19, transit 12, serial
					// 20. A longer field is rejected and its member keeps its reset value.
					if (strTargetData.Length <= 16)
					{
						m_strAmount = strTargetData;
						blnReturn = true;
					}
					break;

				// Account number
				case MICR_PROPERTY_ACCOUNT_NUMBER: 
					if (strTargetData.Length <= 19)
					{
						m_strAccountNumber = strTargetData;
						blnReturn = true;
					}
					break;

				// Transit number
				case MICR_PROPERTY_TRANSIT_NUMBER: 
					if (strTargetData.Length <= 12)
					{
						m_strTransitNumber = strTargetData;
						blnReturn = true;
					}
					break;

				// Serial number
				case MICR_PROPERTY_SERIAL_NUMBER: 
					if (strTargetData.Length <= 20)
					{
						m_strSerialNumber = strTargetData;
						blnReturn = true;
					}
					break;
				
				default: 
					break;
				
			}
			return blnReturn;
		}
	}
}
