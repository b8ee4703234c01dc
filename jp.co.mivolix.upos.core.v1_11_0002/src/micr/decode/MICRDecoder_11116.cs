/*
 * Decodes a MICR line of text into transit number, EPC, bank number, serial number, account number
 * and amount, using the letters t, o and a of the lower-cased data as delimiters. DecodeData
 * resets all fields and splits the line at its last 't'. It then runs AnalyzeTransitField and
 * AnalyzeAccountField, which pass results through the m_str fields, m_iCheckType and the
 * money-order and special flags. CheckSerialNumber refines serial and account while separators
 * remain, then spaces and hyphens are stripped and the transit check digit is tested. Every public
 * method locks the instance, so no getter runs while a decode is in progress.
 */
using System;
using System.Text;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.micr.decode
{
	/// <summary>
	/// Summary description for MICRDecoder_11116.
	/// </summary>
	public class  MICRDecoder_11116 : BaseMICRDataDecoder
	{
		/// <summary>
		/// Holds 0 or 1, as set by SetDigitEnable; only 1 enables CheckDigit.
		/// </summary>
		protected int		m_iDigitSetting;
		/// <summary>
		/// 99 means undetermined. AnalyzeTransitField sets 1 when the transit field holds no serial
		/// of three or more digits and 2 when it does.
		/// </summary>
		protected int		m_iCheckType		= 99;
		protected int		m_iCountryCode		= 99;
		protected bool		m_bMoneyOrder		= false;
		/// <summary>
		/// Set when the serial came from the text after the last 'o' and may hold several
		/// space-separated pieces; CheckSerialNumber then keeps the first piece of at least three
		/// characters.
		/// </summary>
		protected bool		m_bSerialParse		= false;
		/// <summary>
		/// Set by FindSerialNumberSpecial when it has settled serial and account itself, so
		/// DecodeData skips CheckSerialNumber.
		/// </summary>
		protected bool		m_bSpecial			= false;

		protected string	m_strRawData		= "";
		protected string	m_strAccountNumber	= "";
		protected string	m_strAmount			= "";
		protected string	m_strBankNumber		= "";
		protected string	m_strEPC			= "";
		protected string	m_strSerialNumber	= "";
		protected string	m_strTransitNumber	= "";
		/// <summary>
		/// Pieces kept from AnalyzeAccountField. CheckSerialNumber falls back to m_strAccountField
		/// for check type 2, and GetSerialGlobal reads m_strAccountRight.
		/// </summary>
		protected string	m_strAccountLeft	= "";
		protected string	m_strAccountRight	= "";
		protected string	m_strAccountField	= "";

		/// <summary>
		/// MICRデータを解析する。
		/// </summary>
		/// <param name="strMICRData">MICRデータ</param>
		/// <exception cref="MICRDecoderException"></exception>
		public  virtual void  DecodeData(string strMICRData)
		{
			lock (this)
			{
				// Reset runs before any check, so input rejected as empty or by the '?' test still
				// clears the previous results. In the '?' case, RawData returns the normalized
				// text.
				Reset();
				if (strMICRData == null || strMICRData.Equals(""))
				{
					throw new MICRDecoderException(2);
				}
				System.String strAccountField = "";
				System.String strTransitField = "";
				System.String strMICRDataWork = strMICRData.ToLower();
				// Lower-casing makes upper-case T, O, A and D work as well. 'd' becomes '-', which
				// is stripped later like any hyphen.
				strMICRDataWork = strMICRDataWork.Replace('d', '-');
            
				m_strRawData = strMICRDataWork;

				if (strMICRDataWork.IndexOf('?') != - 1)
				{
					throw new MICRDecoderException(3);
				}

				int iTransitIndex = - 1;
				// For "t011000015t1234567o" the transit field is "t011000015t", keeping its
				// closing 't', and the account field is "1234567o". With no 't', the whole line is
				// account data.
				iTransitIndex = strMICRDataWork.LastIndexOf("t");
				if (iTransitIndex != - 1)
				{
					strTransitField = strMICRDataWork.Substring(0, (iTransitIndex + 1) - (0));
					strAccountField = strMICRDataWork.Substring(iTransitIndex + 1);
				}
				else
				{
					strAccountField = strMICRDataWork;
				}

				AnalyzeTransitField(strTransitField);
				AnalyzeAccountField(strAccountField);

				//空白をトリム
				m_strAccountNumber = m_strAccountNumber.Trim();
				m_strAmount = m_strAmount.Trim();
				m_strBankNumber = m_strBankNumber.Trim();
				m_strEPC = m_strEPC.Trim();
				m_strSerialNumber = m_strSerialNumber.Trim();
				m_strTransitNumber = m_strTransitNumber.Trim();

				if (!m_bSpecial)
				{
					// Skipped when FindSerialNumberSpecial has already decided. It runs while
					// spaces and hyphens are still present, because the serial search splits on
					// them; they are stripped only afterwards.
					CheckSerialNumber();
				}

				// 空白削除
				m_strAccountNumber = DeleteChar(m_strAccountNumber, ' ');
				m_strAmount = DeleteChar(m_strAmount, ' ');
				m_strBankNumber = DeleteChar(m_strBankNumber, ' ');
				m_strEPC = DeleteChar(m_strEPC, ' ');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, ' ');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, ' ');

				// ハイフン削除
				m_strAccountNumber = DeleteChar(m_strAccountNumber, '-');
				m_strAmount = DeleteChar(m_strAmount, '-');
				m_strBankNumber = DeleteChar(m_strBankNumber, '-');
				m_strEPC = DeleteChar(m_strEPC, '-');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, '-');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, '-');

				// Runs last, on the separator-free transit number, and can throw only after
				// SetDigitEnable(1).
				CheckDigit();
			}
		}

		/// <summary>
		/// MICRから各情報を取得する前に、予め呼び出して置かなければならない。
		/// </summary>
		/// <param name="iSetting">設定</param>
		/// <exception cref="MICRDecoderException"></exception>
		public  virtual void  SetSetting(int iSetting)
		{
			lock (this)
			{
				// Any bit other than bits 0 and 1 set rejects the value, and nothing is stored.
				int iInValidCbit = -4;
				// For example, 3 passes, while 5 fails because bit 2 is set.
				if ((iSetting & iInValidCbit) != 0)
				{
					throw new MICRDecoderException(2);
				}
			}
		}

		/// <summary>
		/// チェックディジットの有効無効、DLLError時の挙動を設定する。
		/// </summary>
		/// <param name="iEnable">設定値</param>
		/// <exception cref="MICRDecoderException"></exception>
		public  virtual void  SetDigitEnable(int iEnable)
		{
			lock (this)
			{
				int iInValidCbit = -2;
				// -2 masks every bit but bit 0, so only 0 and 1 are stored. Any other value throws
				// and keeps the previous setting.
				if ((iEnable & iInValidCbit) != 0)
				{
					throw new MICRDecoderException(2);
				}
				m_iDigitSetting = iEnable;
			}
		}

		/// <summary>
		/// Rawデータを取得する。
		/// </summary>
		/// <returns>Raw情報</returns>
		public  virtual string  GetRawData()
		{
			lock (this)
			{
				return m_strRawData;
			}
		}
		/// <summary>
		/// 口座番号を取得する。
		/// </summary>
		/// <returns></returns>
		public  virtual string  GetAccountNumber()
		{
			lock (this)
			{
				return m_strAccountNumber.ToString();
			}
		}
		/// <summary>
		/// 金額を取得する。
		/// </summary>
		/// <returns></returns>
		public  virtual string  GetAmount()
		{
			lock (this)
			{
				return m_strAmount.ToString();
			}
		}
		/// <summary>
		/// 銀行番号を取得する。
		/// </summary>
		/// <returns></returns>
		public  virtual string  GetBankNumber()
		{
			lock (this)
			{
				return m_strBankNumber.ToString();
			}
		}
		/// <summary>
		/// EPCを取得する。
		/// </summary>
		/// <returns></returns>
		public  virtual string  GetEPC()
		{
			lock (this)
			{
				return m_strEPC.ToString();
			}
		}
		/// <summary>
		/// シリアル番号を取得する。
		/// </summary>
		/// <returns></returns>
		public  virtual string  GetSerialNumber()
		{
			lock (this)
			{
				return m_strSerialNumber.ToString();
			}
		}
		/// <summary>
		/// 通し番号を取得する。
		/// </summary>
		/// <returns>通し番号</returns>
		public  virtual string  GetTransitNumber()
		{
			lock (this)
			{
				return m_strTransitNumber.ToString();
			}
		}
		/// <summary>
		/// スリップのフォーマットタイプを返す。
		/// </summary>
		/// <returns>1:シリアルなし、2:グローバル式(シリアルと番号が逆)、99:未定義</returns>
		public  virtual int GetCheckType()
		{
			lock (this)
			{
				return m_iCheckType;
			}
		}

		/// <summary>
		/// CountryCodeを返却する。
		/// </summary>
		/// <returns>CountryCode</returns>
		public  virtual int GetCountryCode()
		{
			lock (this)
			{
				return m_iCountryCode;
			}
		}
		/// <summary>
		/// 初期化
		/// </summary>
		protected  virtual void  Reset()
		{
			m_strRawData = "";

			m_strAccountNumber = "";
			m_strAmount = "";
			m_strBankNumber = "";
			m_strEPC = "";
			m_strSerialNumber = "";
			m_strTransitNumber = "";

			// Check type and country code return to 99, but m_iDigitSetting is not reset and
			// carries over between decodes.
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
		/// 通番フィールド解析
		/// </summary>
		/// <param name="strTransitField">通番フィールド</param>
		protected  virtual void  AnalyzeTransitField(string strTransitField)
		{
			if (strTransitField == null || strTransitField.Equals(""))
			{
				return ;
			}

			int iNumberLen = 0;

			// 通し番号とEPCを分離する
			m_strTransitNumber = GetControlCodeMid(strTransitField, "t");
			System.String strWork = null;

			// The text between the first two 't's is the transit number. The last piece before the
			// first 't' is the EPC if it has exactly one digit. It becomes the transit number if
			// nothing lay between the 't's and it has more digits.
			strWork = GetControlCodeLeft(strTransitField, "t");
			iNumberLen = GetNumLength(strWork);
			if (iNumberLen == 1)
			{
				m_strEPC = strWork;
			}
			else if (iNumberLen > 1 && m_strTransitNumber.Equals(""))
			{
				m_strTransitNumber = strWork;
			}

			// remove dash
			System.String strTransitNumber = m_strTransitNumber.ToString();
			//eMoney for ebanking transition
			System.String eMoney = "0800";
			strTransitNumber.Trim();
			strTransitNumber = DeleteChar(strTransitNumber, ' ');
			strTransitNumber = DeleteChar(strTransitNumber, '-');
        
			// EMONEY
			if (strTransitNumber.Length >= 8)
			{
				// Characters 4 to 7 of the separator-free transit number form the bank number; for
				// "011000015" that is "0001". "0800" marks a money order, which keeps the whole
				// transit number and skips the serial and account analysis.
				m_strBankNumber = strTransitNumber.Substring(4, (8) - (4));
				//eMoney for ebanking transition
				if (eMoney.Equals(m_strBankNumber))
				{
					m_strTransitNumber = strTransitNumber;
					m_bMoneyOrder = true;
					return ;
				}
			}
        
			// シリアル番号分離
			m_strSerialNumber = GetControlCodeMid(strTransitField, "o");
			if (m_strSerialNumber.Equals(""))
			{
				m_strSerialNumber = GetControlCodeLeft(strTransitField, "o");
			}
			iNumberLen = GetNumLength(m_strSerialNumber);
			if (iNumberLen < 3)
			{
				m_strSerialNumber = new StringBuilder("").ToString();
				m_iCheckType = 1;
			}
			else
			{
				m_iCheckType = 2;
			}
		}

		/// <summary>
		/// 口座番号フィールドの解析
		/// </summary>
		/// <param name="strAccountField">口座番号フィールド</param>
		protected  virtual void  AnalyzeAccountField(string strAccountField)
		{
			if (strAccountField == null || strAccountField.Equals(""))
			{
				return ;
			}
			System.String strMICRDataWork = strAccountField;

			if (m_bMoneyOrder)
			{
				m_strSerialNumber = GetControlCodeLeft(strMICRDataWork, "o");
				return ;
			}

			System.String strAccountLeft = null;
			// The amount between the first two 'a's is cut out together with both 'a's. For
			// "12o345a0000001000a" the amount is "0000001000" and the work text becomes "12o345",
			// because 6 + 10 + 2 = 18 characters are skipped.
			m_strAmount = GetControlCodeMid(strMICRDataWork, "a");
			if (!m_strAmount.Equals(""))
			{
				int iIndex = strMICRDataWork.IndexOf('a');
				strAccountLeft = strMICRDataWork.Substring(0, (iIndex) - (0));
				strMICRDataWork = strAccountLeft + strMICRDataWork.Substring(strAccountLeft.Length + m_strAmount.Length + 2);
			}

			System.String strLeft = null;
			System.String strMid = null;
			System.String strRight = null;
			// Left is the last piece before the first 'o', mid is the text between the first two
			// 'o's, and right is the first piece after the last 'o'. With a single 'o', mid is
			// empty.
			strLeft = GetControlCodeLeft(strMICRDataWork, "o");
			strMid = GetControlCodeMid(strMICRDataWork, "o");
			strRight = GetControlCodeRight(strMICRDataWork, "o");

			// 仕分け結果一時保存
			m_strAccountLeft = strLeft;
			m_strAccountRight = strRight;
			m_strAccountField = strAccountField;

			// Digits in mid make it the account. Unless check type is 2, the serial comes from
			// left, or from right with m_bSerialParse set so it is narrowed later.
			if (GetNumLength(strMid) != 0)
			{
				m_strAccountNumber = strMid;
				if (m_iCheckType != 2)
				{
					if (GetNumLength(strLeft) != 0)
					{
						m_strSerialNumber = strLeft;
					}
					else
					{
						m_strSerialNumber = strRight;
						m_bSerialParse = true;
					}
				}
			}
			else if (GetNumLength(strLeft) != 0)
			{
				// With one 'o' and digits before it, left is the account, and
				// FindSerialNumberSpecial searches right and the account for the serial.
				m_strAccountNumber = strLeft;
				if (m_iCheckType != 2)
				{
					m_strSerialNumber = strRight;
					FindSerialNumberSpecial();
				}
			}
			else
			{
				// With no digits in mid or left, right becomes the account.
				m_strAccountNumber = strRight;
			}
		}
		/// <summary>
		/// シリアルと口座番号から余分な文字を取り除く
		/// </summary>
		protected  virtual void  CheckSerialNumber()
		{
			if (m_bMoneyOrder)
			{
				return ;
			}
        
			if (GetNumLength(m_strSerialNumber) < 3)
			{
				m_strSerialNumber = "";
			}
        
			// An empty account stops here, except with check type 2, which goes on to the fallback
			// at the end.
			if (m_strAccountNumber.Equals("") && m_iCheckType != 2)
			{
				return ;
			}
        
			// Keeps the first space-separated token of at least three characters, or leaves the
			// serial empty if none qualifies.
			if (m_bSerialParse)
			{
				Tokenizer hSt = null;
				hSt = new Tokenizer(m_strSerialNumber, " ");
				while (hSt.HasMoreTokens())
				{
					m_strSerialNumber = hSt.NextToken();
					if (m_strSerialNumber.Length >= 3)
					{
						break;
					}
					m_strSerialNumber = "";
				}
			}
        
			// With no serial yet, FindSerialNumber looks for one inside the account.
			if (m_strSerialNumber.Equals(""))
			{
				if (!m_strAccountNumber.Equals(""))
				{
					FindSerialNumber();
				}
			}
			else if (m_iCheckType != 2)
			{
				int iSerialLen = m_strSerialNumber.Length;
				int iAccountLen = m_strAccountNumber.Length;
				// A serial repeated at the start or end of an account at least six characters
				// longer is removed from it. Serial "1001" and account "1001234567" leave
				// "234567".
				if (iAccountLen - iSerialLen >= 6)
				{
					if (m_strAccountNumber.StartsWith(m_strSerialNumber))
					{
						m_strAccountNumber = m_strAccountNumber.Substring(iSerialLen);
					}
					else if (m_strAccountNumber.EndsWith(m_strSerialNumber))
					{
						m_strAccountNumber = m_strAccountNumber.Substring(0, (iAccountLen - iSerialLen) - (0));
					}
				}
			}
			// Type 2 with an empty account takes the whole account field, whose separators
			// DecodeData strips afterwards.
			if (m_iCheckType == 2 && m_strAccountNumber.Equals(""))
			{
				m_strAccountNumber = m_strAccountField;
			}
		}
		/// <summary>
		/// Counts ASCII digits only; "12-3 4" gives 4.
		/// </summary>
		protected  virtual int GetNumLength(string strData)
		{
			int iNumLength = 0;
			char char_Renamed = '\u0000';
			for (int i = 0, iLength = strData.Length; i < iLength; i++)
			{
				char_Renamed = strData[i];
				if (char_Renamed >= '0' && char_Renamed <= '9')
				{
					iNumLength++;
				}
			}
			return iNumLength;
		}

		/// <summary>
		/// コントロールコードの左部分を取得する
		/// </summary>
		/// <param name="strSource">元データ</param>
		/// <param name="strControlCode">コントロールコード</param>
		/// <returns>コントロールコードの左部分を返す。</returns>
		protected  virtual string GetControlCodeLeft(string strSource, string strControlCode)
		{
			string strLeft = "";
			int iIndex = 0;

			// 前方検索 
			iIndex = strSource.IndexOf(strControlCode);
			// Keeps the last token, split on a, o and t, of the text before the first occurrence.
			// Left("12a34o56", "o") is "34", and the result is empty when the code is absent.
			if (iIndex != - 1)
			{
				strLeft = strSource.Substring(0, (iIndex) - (0));
				Tokenizer hSt = null;
				hSt = new Tokenizer(strLeft, "aot");
				while (hSt.HasMoreTokens())
				{
					strLeft = hSt.NextToken();
				}
			}
			return strLeft;
		}

		/// <summary>
		/// コントロールコードの右部分を取得する
		/// </summary>
		/// <param name="strSource">元データ</param>
		/// <param name="strControlCode">コントロールコード</param>
		/// <returns>コントロールコードの右部分を返す。</returns>
		protected  virtual string GetControlCodeRight(string strSource, string strControlCode)
		{
			System.String strRight = "";
			int iIndex = 0;

			// 後方検索
			iIndex = strSource.LastIndexOf(strControlCode);
			// Keeps the first a/o/t token after the last occurrence; for "1o23a45" and "o" the
			// result is "23".
			if (iIndex != - 1)
			{
				strRight = strSource.Substring(iIndex + 1);
				Tokenizer hSt = null;
				hSt = new Tokenizer(strRight, "aot");
				if (hSt.HasMoreTokens())
				{
					strRight = hSt.NextToken();
				}
			}
			return strRight;
		}

		/// <summary>
		/// コントロールコードの中間部分を取得する
		/// </summary>
		/// <param name="strSource">元データ</param>
		/// <param name="strControlCode">コントロールコード</param>
		/// <returns>コントロールコードの中間部分を返す</returns>
		protected  virtual string GetControlCodeMid(string strSource, string strControlCode)
		{
			System.String strMid = "";
			int iLeftIndex = - 1;
			int iRightIndex = - 1;

			// 前方検索 
			iLeftIndex = strSource.IndexOf(strControlCode);
			// Empty unless the code occurs at least twice; for "o123o456o" and "o" the result is
			// "123".
			if (iLeftIndex != - 1)
			{
				iRightIndex = strSource.IndexOf(strControlCode, iLeftIndex + 1);
				if (iRightIndex != - 1)
				{
					strMid = strSource.Substring(iLeftIndex + 1, (iRightIndex) - (iLeftIndex + 1));
				}
			}
			return strMid;
		}

		/// <summary>
		/// 指定文字を削除する。
		/// </summary>
		/// <param name="strSource">[in]元array</param>
		/// <param name="cDelete">[in]削除するchar</param>
		/// <returns></returns>
		protected  virtual string DeleteChar(string strSource, char cDelete)
		{
			Tokenizer hSt = null;
			StringBuilder strResult = new StringBuilder();    
			// Removes every cDelete by joining the tokens between them; "12-34-5" with '-' gives
			// "12345".
			hSt = new Tokenizer(strSource, cDelete.ToString());
			while (hSt.HasMoreTokens())
			{
				strResult.Append(hSt.NextToken());
			}
			return strResult.ToString();
		}

		/// <summary>
		/// 口座番号シリアルを検索する
		/// 口座番号フィールドに口座番号以外の文字が含まれる場合（スペースとハイフンの前後に）
		/// </summary>
		protected  virtual void  FindSerialNumber()
		{
			int iAccountTotalLength = 0;
			int iAccountNumLen = 0;
			int iItemNumLen = 0;
			System.String strItem = null;

			iAccountTotalLength = m_strAccountNumber.Length;
			iAccountNumLen = GetNumLength(m_strAccountNumber);

			Tokenizer hSt = null;
			hSt = new Tokenizer(m_strAccountNumber, " -");
			// If the account splits on spaces and hyphens into several pieces, the first piece
			// becomes the serial when it has three or more characters and six or more digits
			// remain. "1234 5678901" gives serial "1234" and account "5678901" (11 - 4 = 7).
			// Otherwise the last piece gets the same test.
			if (hSt.Count != 1)
			{
				strItem = hSt.NextToken();
				iItemNumLen = strItem.Length;
				if (iItemNumLen >= 3 && (iAccountNumLen - iItemNumLen) >= 6)
				{
					m_strAccountNumber = m_strAccountNumber.Substring(iItemNumLen + 1);
					m_strSerialNumber = strItem;
				}
				else
				{
					while(hSt.HasMoreTokens())
					{
						strItem = hSt.NextToken();
					}
					iItemNumLen = strItem.Length;
					if (iItemNumLen >= 3 && (iAccountNumLen - iItemNumLen) >= 6)
					{
						// The separator before the last piece stays on the account until
						// DecodeData's DeleteChar removes it.
						m_strAccountNumber = m_strAccountNumber.Substring(0, (iAccountTotalLength - iItemNumLen) - (0));
						m_strSerialNumber = strItem;
					}
				}
			}
			// Failing that, an account without separators and with ten or more characters gives
			// its first four characters as the serial.
			if (m_strSerialNumber.Equals("") && m_strAccountNumber.IndexOf(" ") == - 1 && m_strAccountNumber.IndexOf("-") == - 1 && (iAccountTotalLength - 4) >= 6)
			{
				m_strSerialNumber = m_strAccountNumber.Substring(0, (4) - (0));
				m_strAccountNumber = m_strAccountNumber.Substring(4);
			}
		}

		/// <summary>
		/// 署名ありでシリアルが無い場合の検索
		/// </summary>
		protected  virtual void  FindSerialNumberSpecial()
		{
			m_bSpecial = false;
			int iSepIndex = 0;
			bool bIsSerial = false;
			bool bIsExFound = false;
			string strSerialLeft = null;
			string strAccountNumberLeft = null;
			System.String strSerialNumberLeft = null;

			// The originals are saved so that the branches below can restore them.
			strSerialLeft = m_strSerialNumber;
			strAccountNumberLeft = m_strAccountNumber;

			Tokenizer hSt = null;
			hSt = new Tokenizer(m_strSerialNumber, " ");
			while (hSt.HasMoreTokens())
			{
				m_strSerialNumber = hSt.NextToken();
				if (m_strSerialNumber.Length >= 3)
				{
					break;
				}
				m_strSerialNumber = "";
			}

			// A token that IsSerialNumber accepts and that does not occur in the account is final:
			// m_bSpecial is set. If the account contains the token, the originals are restored and
			// the patterns below are tried.
			bIsSerial = IsSerialNumber(m_strSerialNumber);

			if (bIsSerial == true)
			{
				if (strAccountNumberLeft.IndexOf(m_strSerialNumber) == - 1)
				{
					m_strAccountNumber = strAccountNumberLeft;
					m_bSpecial = true;
					return ;
				}
				else
				{
					m_strAccountNumber = strAccountNumberLeft;
					m_strSerialNumber = strSerialLeft;
				}
			}
			else
			{
				// A non-serial token makes the trimmed account split at its first hyphen, or else
				// its first space. "1234-567890" gives serial "1234" and account "567890"; with no
				// separator the serial is empty.
				m_strAccountNumber = strAccountNumberLeft;
				m_strSerialNumber = strSerialLeft;

				//触らない
				System.String strTmpWork = m_strAccountNumber.Trim();
				int iSepWork = - 1;
				iSepWork = strTmpWork.IndexOf("-");
				if (iSepWork == - 1)
				{
					iSepWork = strTmpWork.IndexOf(" ");
				}
				if (iSepWork != - 1)
				{
					m_strSerialNumber = strTmpWork.Substring(0, (iSepWork) - (0));
					if (iSepWork < strTmpWork.Length)
					{
						m_strAccountNumber = strTmpWork.Substring(iSepWork + 1);
					}
				}
				else
				{
					m_strAccountNumber = strTmpWork;
					m_strSerialNumber = "";
				}
				m_bSpecial = true;
				return ;
			}

			// The pattern of four digits, a hyphen and then only digits splits as "1234-5678901"
			// into serial "1234" and account "5678901".
			if (m_strAccountNumber.Length >= 6)
			{
				// {ABCD-1234567[ or ABCD-XXXXXサインXXXXX
				strSerialLeft = GetControlCodeLeft(m_strAccountNumber, "-");
				iSepIndex = strSerialLeft.Length;

				strAccountNumberLeft = m_strAccountNumber.Substring(iSepIndex + 1);
				if (iSepIndex == 4 && GetNumLength(strSerialLeft) == 4 && GetNumLength(strAccountNumberLeft) == strAccountNumberLeft.Length)
				{
					m_strSerialNumber = strSerialLeft;
					m_strAccountNumber = strAccountNumberLeft;
					bIsExFound = true;
				}
			}
			// If the serial starts with three digits and the account with four digits then a
			// space, the first three serial characters are parsed. A value from 0 to 9, such as
			// "007", makes the account's first four characters the serial and the text after the
			// space the account. Otherwise the serial is cut to three characters.
			if (m_strAccountNumber.Length >= 5 && m_strSerialNumber.Length >= 3 && bIsExFound == false && GetNumLength(m_strSerialNumber.Substring(0, (3) - (0))) == 3 && GetNumLength(m_strAccountNumber.Substring(0, (4) - (0))) == 4)
			{
				strAccountNumberLeft = GetControlCodeLeft(m_strAccountNumber, " ");
				strSerialNumberLeft = GetControlCodeLeft(m_strSerialNumber, " ");

				if (strAccountNumberLeft.Length == 4)
				{
					if (GetNumLength(m_strSerialNumber) == 3 || GetNumLength(strSerialNumberLeft) == 3)
					{
						int iCheck = - 1;
						try
						{
							iCheck = int.Parse(m_strSerialNumber.Substring(0, (3) - (0)));
						}
						catch (System.Exception )
						{
						}
						if (0 <= iCheck && iCheck <= 9)
						{
							// Accountの先頭４バイトがシリアル番号 
							m_strSerialNumber = m_strAccountNumber.Substring(0, (4) - (0));
							m_strAccountNumber = m_strAccountNumber.Substring(5);
						}
						else
						{
							m_strSerialNumber = m_strSerialNumber.Substring(0, (3) - (0));
						}
						bIsExFound = true;
					}
				}
			}
			// This path leaves m_bSpecial false, so CheckSerialNumber runs next and narrows by
			// tokens only if neither pattern matched.
			m_bSerialParse = !bIsExFound;
		}

		/// <summary>
		/// 通し番号(9桁)のチェックデジットが合っているかのチェック
		/// 
		/// m_iDigitSettingが1の場合のみチェックする。
		/// </summary>
		protected  virtual void  CheckDigit()
		{
			if (m_iDigitSetting != 1)
			{
				return ;
			}
        
			System.String strTransitNumber = null;
			int iLength = 0;
			int iSumDigit = 0;
			int iCheckDigitCalc = 0;
			int iCheckDigit = 0;
        
			iLength = GetNumLength(m_strTransitNumber);
			strTransitNumber = DeleteChar(m_strTransitNumber, ' ');
			strTransitNumber = DeleteChar(strTransitNumber, '-');
			// Applies only to exactly nine digits. The first eight are weighted 3, 7, 1 repeating,
			// subtracting 48 turns '0'..'9' into 0..9, and the ninth digit must equal (10 - sum
			// mod 10) mod 10. For 011000015 the sum is 7 + 1 + 7 = 15, which gives 5 and matches.
			if (iLength == 9)
			{
				char[] charAry = strTransitNumber.ToCharArray();
				for (int iLoop = 0; iLoop < 8; iLoop += 3)
				{
					iSumDigit += (charAry[iLoop] - 48) * 3;
					iSumDigit += (charAry[iLoop + 1] - 48) * 7;
					if (iLoop + 2 == 8)
					{
						iCheckDigit = (charAry[iLoop + 2] - 48);
					}
					else
					{
						iSumDigit += (charAry[iLoop + 2] - 48);
					}
				}
				iCheckDigitCalc = (10 - (iSumDigit % 10)) % 10;
				if (iCheckDigitCalc != iCheckDigit)
				{
					throw new MICRDecoderException(1, "CheckDigit Error!");
				}
			}
		}

		/// <summary>
		/// シリアル番号かのチェック
		/// </summary>
		protected  virtual bool IsSerialNumber(string strCheckData)
		{
			bool bRetVal = false;
			// Four or more digits make a serial. Exactly three count only when the first three
			// characters read as 10 or more, so "012" passes and "007" fails.
			if (GetNumLength(strCheckData) >= 4)
			{
				bRetVal = true;
			}

			if (GetNumLength(strCheckData) == 3)
			{
				int iNum = 0;

				// The three-digit case assumes the first three characters are the digits; other
				// characters there mean it is not a serial.
				if (!int.TryParse(strCheckData.Substring(0, (3) - (0)), out iNum))
				{
					iNum = 0;
				}
				if (iNum >= 10)
				{
					bRetVal = true;
				}
			}
			return bRetVal;
		}

		/// <summary>
		/// 口座番号シリアルの切り出し
		/// ABCD-1234567[ or ABCD-XXXXXサインXXXXX 
		/// </summary>
		/// <returns></returns>
		protected  virtual string GetSerialGlobal()
		{
			int iIndex1 = 0, iIndex2 = 0, iNumLength = 0;
			System.String strResult = "";
			int iLen1 = 4;

			iIndex1 = m_strAccountNumber.IndexOf(" ");
			iIndex2 = m_strAccountNumber.IndexOf("-");
			iNumLength = GetNumLength(m_strAccountNumber);
			// If right holds digits and the account has no space or hyphen and at least ten
			// digits, the first four characters are cut off and returned. Otherwise the result is
			// empty and the account is unchanged.
			if (GetNumLength(m_strAccountRight) > 0 && iIndex1 == - 1 && iIndex2 == - 1 && (iNumLength - iLen1) >= 6)
			{
				strResult = m_strAccountNumber.Substring(0, iLen1);
				m_strAccountNumber = m_strAccountNumber.Substring(iLen1);
			}
			return strResult;
		}
	}
}
