/*
 * Splits one line of MICR text into RawData, TransitNumber, BankNumber, EPC, SerialNumber,
 * AccountNumber, Amount and CheckType. DecodeData holds the object lock the whole time: it resets
 * the fields, lowercases the text, turns 'd' into '-', cuts it after the last 't', and runs
 * AnalyzeTransitField and then AnalyzeAccountField. Those two pass results through the shared
 * fields and the MoneyOrder, SerialParse and CheckType values. CheckSerialNumber then settles the
 * serial, spaces and dashes are removed, and CheckDigit validates the transit number when
 * SetDigitEnable stored 1. The getters read under the same lock, so they wait for a running decode
 * to finish.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.micr.decode
{
    using System;
    using System.Text;
	using jp.co.mivolix.uposcommon.util;

	/// <summary> 判読値をデコードするクラス。
	/// </summary>
	public class MICRDecoder : BaseMICRDataDecoder
	{
		/// <summary>機能指示 </summary>
		protected int m_iDigitSetting;
		/// <summary>MoneyOrderフラグ </summary>
		protected bool m_bMoneyOrder;
		/// <summary>SN分析フラグ </summary>
		protected bool m_bSerialParse;
		
		
		
		/// <summary>RawData</summary>
		protected string m_strRawData = "";
		/// <summary>AccountNumber</summary>
		protected string m_strAccountNumber = "";
		/// <summary>Amount</summary>
		protected string m_strAmount = "";
		/// <summary>BankNumber</summary>
		protected string m_strBankNumber = "";
		/// <summary>EPC</summary>
		protected string m_strEPC = "";
		/// <summary>SerialNumber</summary>
		protected string m_strSerialNumber = "";
		/// <summary>TransitNumber</summary>
		protected string m_strTransitNumber = "";
		/// <summary>CheckType</summary>
		protected int m_iCheckType = 99;
		/// <summary>MICR CountryCode</summary>
		protected int m_iCountryCode = 99;
		/// <summary> コンストラクタ</summary>
		public MICRDecoder():base()
		{
		}
		
		/// <summary> デコードし、 RawData, AccountNumber などに格納する。
		/// </summary>
		/// <param name="strMICRData"> 判読値
		/// 判読値について、"d" は "-" に置き換えられる。
		/// "?" が含まれていればエラーとなる。
		/// </param>
		public virtual void  DecodeData(string strMICRData)
		{
			lock (this)
			{
				string strAccountField;
				string strTransitField;
				string strMICRTemp;
				int iIndexT = - 1;
				
				// Reset runs before the input checks, so an empty, null or '?' input still clears
				// the previous decode. On the '?' error only RawData keeps the lowered text.
				Reset();
				
				if (strMICRData == null || strMICRData.Equals(""))
				{
					throw new MICRDecoderException(2);
				}
				
				strAccountField = "";
				strTransitField = "";
				// Lowercasing lets every later search look only for lowercase 't', 'o', 'a' and
				// 'd'.
				strMICRTemp = strMICRData.ToLower();
				
				// d を - に置換する。
				strMICRTemp = strMICRTemp.Replace('d', '-');
				
				m_strRawData = strMICRTemp.ToString();
				
				if (strMICRTemp.IndexOf('?') != - 1)
				{
					throw new MICRDecoderException(3);
				}
				
				// InputDataをTransit部とAccount部に分割する。
				iIndexT = - 1;
				// For "o001234o t011000015t 123456789o", the last 't' gives the transit part
				// "o001234o t011000015t", with both 't's kept, and the account part " 123456789o".
				// With no 't', the whole text becomes the account part and the transit analysis
				// returns at once.
				iIndexT = strMICRTemp.LastIndexOf("t");
				if (iIndexT != - 1)
				{
					strTransitField = strMICRTemp.Substring(0, (iIndexT + 1) - (0));
					strAccountField = strMICRTemp.Substring(iIndexT + 1);
				}
				else
				{
					strAccountField = strMICRTemp.ToString();
				}
				
				// TransitField部分を分析する
				AnalyzeTransitField(strTransitField);
				
				// AccountField部分を分析する
				AnalyzeAccountField(strAccountField);
				
				m_strAccountNumber = m_strAccountNumber.Trim();
				m_strAmount = m_strAmount.Trim();
				m_strBankNumber = m_strBankNumber.Trim();
				m_strEPC = m_strEPC.Trim();
				m_strSerialNumber = m_strSerialNumber.Trim();
				m_strTransitNumber = m_strTransitNumber.Trim();
				
				// CheckSerialNumberメソッドで、SerialNumberの値を見て、
				// Parseフラグの値を確認する。
				// CheckSerialNumberを呼び出す前に、各フィールドが持つ
				// 余分な空白は削除しておかないといけない。
				CheckSerialNumber();
				
				// 各フィールドの空白と'-'を削除する。
				m_strAccountNumber = DeleteChar(m_strAccountNumber, ' ');
				// This removal must stay after CheckSerialNumber, because its token loop and
				// FindSerialNumber use spaces and dashes as the separators between serial and
				// account digits.
				m_strAmount = DeleteChar(m_strAmount, ' ');
				m_strBankNumber = DeleteChar(m_strBankNumber, ' ');
				m_strEPC = DeleteChar(m_strEPC, ' ');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, ' ');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, ' ');
				
				m_strAccountNumber = DeleteChar(m_strAccountNumber, '-');
				m_strAmount = DeleteChar(m_strAmount, '-');
				m_strBankNumber = DeleteChar(m_strBankNumber, '-');
				m_strEPC = DeleteChar(m_strEPC, '-');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, '-');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, '-');

				// Continuing the example, the fields hold AccountNumber 123456789, SerialNumber
				// 001234, TransitNumber 011000015, BankNumber 00001 and CheckType 2 when
				// CheckDigit runs on the stripped transit number.
				CheckDigit();
			}
		}
		
		
		/// <summary> データハンドラ用のSetting格納処理。未サポートのためException。
		/// </summary>
		/// <param name="iSetting"> Setting。
		/// </param>
		public virtual void  SetSetting(int iSetting)
		{
			lock (this)
			{
				// Mask -4 leaves only bits 0 and 1 free; a setting with any other bit throws.
				int iSettingMask = -4;
				// Values 0 through 3 pass and return without anything being stored; 4 & -4 = 4, so
				// 4 throws.
				if ((iSetting & iSettingMask) != 0)
				{
					throw new MICRDecoderException(2);
				}
			}
		}
		
		/// <summary> データハンドラ用のDigitEnable格納処理。
		/// </summary>
		/// <param name="iEnable"> DigitEnable
		/// 0 (チェックなし) と 1 (Transitのチェックデジット) 以外は未サポート
		/// </param>
		public virtual void  SetDigitEnable(int iEnable)
		{
			lock (this)
			{
				// -2 clears only bit 0, so 0 and 1 are accepted and stored. 2 & -2 = 2 throws and
				// keeps the earlier setting. Only 1 makes CheckDigit run.
				int iMask = -2;
				// 未サポートのフラグが含まれていたら Exception。
				if ((iEnable & iMask) != 0)
				{
					throw new MICRDecoderException(2);
				}
				else
				{
					m_iDigitSetting = iEnable;
				}
			}
		}
		
		/// <summary> RawDataの取得
		/// </summary>
		/// <returns> RawData
		/// </returns>
		public virtual string GetRawData()
		{
			// null ならば,空白文字
			string strRtn;
			// Each getter copies its field under the lock, so a call made during DecodeData waits
			// and then sees only the finished result.
			lock (this)
			{
				strRtn = m_strRawData;
			}
			return strRtn;
		}
		
		/// <summary> MICR AccountNumberの取得
		/// </summary>
		/// <returns> AccountNumber
		/// </returns>
		public virtual string GetAccountNumber()
		{
			// null ならば,空白文字
			string strRtn;
			lock (this)
			{
				strRtn = m_strAccountNumber;
			}
			return strRtn;
		}
		
		/// <summary> MICR Amountの取得
		/// </summary>
		/// <returns> Amount
		/// </returns>
		public virtual string GetAmount()
		{
			// null ならば,空白文字
			string strRtn;
			lock (this)
			{
				strRtn = m_strAmount;
			}
			return strRtn;
		}
		
		/// <summary> MICR BankNumber取得
		/// </summary>
		/// <returns> BankNumber
		/// </returns>
		public virtual string GetBankNumber()
		{
			// null ならば,空白文字
			string strRtn;
			lock (this)
			{
				strRtn = m_strBankNumber;
			}
			return strRtn;
		}
		
		/// <summary> MICR EPCの取得
		/// </summary>
		/// <returns> EPC
		/// </returns>
		public virtual string GetEPC()
		{
			// null ならば,空白文字
			string strRtn;
			lock (this)
			{
				strRtn = m_strEPC;
			}
			return strRtn;
		}
		
		/// <summary> MICR SerialNumberの取得
		/// </summary>
		/// <returns> SerialNumber
		/// </returns>
		public virtual string GetSerialNumber()
		{
			// null ならば,空白文字
			string strRtn;
			lock (this)
			{
				strRtn = m_strSerialNumber;
			}
			return strRtn;
		}
		
		/// <summary> MICR TransitNumberの取得
		/// </summary>
		/// <returns> TransitNumber
		/// </returns>
		public virtual string GetTransitNumber()
		{
			// null ならば,空白文字
			string strRtn;
			lock (this)
			{
				strRtn = m_strTransitNumber;
			}
			return strRtn;
		}
		
		/// <summary> MICR CheckTypeの取得
		/// </summary>
		/// <returns> CheckType
		/// </returns>
		public virtual int GetCheckType()
		{
			int iRtn;
			lock (this)
			{
				iRtn = m_iCheckType;
			}
			return iRtn;
		}
		
		/// <summary> MICR CountryCodeの取得
		/// </summary>
		/// <returns> CountryCode
		/// </returns>
		public virtual int GetCountryCode()
		{
			int iRtn;
			lock (this)
			{
				// No method here assigns CountryCode any value other than 99, so this returns 99
				// unless a subclass sets it.
				iRtn = m_iCountryCode;
			}
			return iRtn;
		}
		
		/// <summary> Rawデータを分解する前に、各フィールドの初期化を行なう。
		/// </summary>
		protected virtual void  Reset()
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
			
			// The flags must be cleared too, because AnalyzeAccountField and CheckSerialNumber
			// branch on them and would otherwise carry over the previous line's choices.
			m_bMoneyOrder = false;
			m_bSerialParse = false;
		}
		
		/// <summary> 読取り値を、Transit部とReserved部に分解する。
		/// チェックデジットあれば分離情報を格納する。
		/// 
		/// </summary>
		/// <param name="strTransitField"> ラインデータ全体
		/// </param>
		protected virtual void  AnalyzeTransitField(String strTransitField)
		{
			// With no 't' in the input this returns at once, so CheckType stays 99 and the
			// MoneyOrder path is not taken.
			if (strTransitField == null || strTransitField.Equals(""))
			{
				return ;
			}
			
			int iNumLength;
			string strPossibleTN = null;
			
			
			// TransitNumberを分離する
			m_strTransitNumber = GetControlCodeMid(strTransitField, "t");
			
			// 制御コード左側の数字が9位以下？
			strPossibleTN = GetControlCodeLeft(strTransitField, "t");
			
			// The text before the first 't', cut back to the run after the nearest 'a', 'o' or
			// 't', decides the next step. Exactly one digit makes it the EPC, as in
			// "5t011000015t". More digits make it the TransitNumber only when nothing sat between
			// two 't's, as in "011000015t".
			iNumLength = GetNumLength(strPossibleTN);
			
			if (iNumLength == 1)
			{
				m_strEPC = strPossibleTN;
			}
			else if (iNumLength > 1 && m_strTransitNumber.Equals(""))
			{
				m_strTransitNumber = strPossibleTN;
			}
			
			string strTNTemp = m_strTransitNumber.ToString();
			string strPossibleBankNum = "00800";
			strTNTemp.Trim();
			strTNTemp = DeleteChar(strTNTemp, ' ');
			strTNTemp = DeleteChar(strTNTemp, '-');
			// Once spaces and dashes are gone, a transit number of 8 or more characters gives up
			// characters 3 to 7 as the BankNumber; "011000015" gives "00001".
			if (strTNTemp.Length >= 8)
			{
				// 取得した値から BankNumberを分離
                m_strBankNumber = strTNTemp.Substring(3, 5);
                
                
                
				// The MoneyOrder return skips both the serial search and the CheckType assignment,
				// so CheckType stays 99. It also sends AnalyzeAccountField and CheckSerialNumber
				// down their short paths.
				if ((strPossibleBankNum.Equals(m_strBankNumber)))
				{
					// 00800ならばMoneyOrder。
					m_strTransitNumber = strTNTemp;
					m_bMoneyOrder = true;
					return ;
				}
			}
			
			// SerialNumberを分離する。
			m_strSerialNumber = GetControlCodeMid(strTransitField, "o");
			// A serial between two 'o's is preferred; otherwise the run before the first 'o' is
			// used. "o001234o t011000015t" gives "001234".
			if (m_strSerialNumber.Equals(""))
			{
				m_strSerialNumber = GetControlCodeLeft(strTransitField, "o");
			}

            iNumLength = GetNumLength(m_strSerialNumber);
			// Fewer than 3 digits means no serial here, and CheckType 1 lets AnalyzeAccountField
			// look for one. Three or more digits give CheckType 2, which stops AnalyzeAccountField
			// from replacing this serial.
			if ((iNumLength
				< 3))
			{
				m_strSerialNumber = (new System.Text.StringBuilder("").ToString());
				m_iCheckType = 1;
				return ;
			}
			else
			{
				m_iCheckType = 2;
				return ;
			}
		}
		
		/// <summary> 読取り値、アカウント部を、Amount部と
		/// Account部に分解する。
		/// </summary>
		/// <param name="strAccountField"> ラインデータ全体
		/// </param>
		protected virtual void  AnalyzeAccountField(string strAccountField)
		{
			if (strAccountField == null || strAccountField.Equals(""))
			{
				return ;
			}
			
			string strAccountFieldTemp = strAccountField;
			
			if (m_bMoneyOrder)
			{
				// MoneyOrderならばAccountは存在しない。
				// SerialNumberはあるかもしれないので格納する。
				m_strSerialNumber = GetControlCodeLeft(strAccountFieldTemp, "o");
				return ;
			}
			
			string strAReplace = null;
            
			string strOMid = null;
			
			// Amountを分離する。
			m_strAmount = GetControlCodeMid(strAccountFieldTemp, "a");
			
			// The amount and its two enclosing 'a's are cut out so that the 'o' searches below do
			// not see them. For " 123456789o a0000012500a", the amount is "0000012500" and the
			// text left is " 123456789o ".
			if (!m_strAmount.Equals(""))
			{
				int iAFirstIndex = strAccountFieldTemp.IndexOf('a');
				strAReplace = strAccountFieldTemp.Substring(0, (iAFirstIndex) - (0));
				
				strAccountFieldTemp
					= strAReplace + strAccountFieldTemp.Substring(strAReplace.Length + m_strAmount.Length + 2);
			}
			
            //index 1
            string possibleSN1 = null;
            //index 3
            string possibleSN3 = null;

            // Three candidates are taken: the run before the first 'o', the text between the first
            // two 'o's, and the run after the last 'o'. For " 123456789o " they are " 123456789",
            // "" and " ".
            possibleSN1 = GetControlCodeLeft(strAccountFieldTemp, "o");
			
			strOMid
					= GetControlCodeMid(strAccountFieldTemp, "o");
			possibleSN3 = GetControlCodeRight(strAccountFieldTemp, "o");

			// SerialNumberとAccountNumberを分離する。
			if (GetNumLength(strOMid) != 0)
			{
				m_strAccountNumber = strOMid;
				
				if (m_iCheckType != 2)
				{
                    if (GetNumLength(possibleSN1) != 0)
                    {
                        m_strSerialNumber = possibleSN1;
                        
                        return ;
                    }
                    m_strSerialNumber = possibleSN3;
                    m_bSerialParse = true;
                    return ;
                    
                }
			}
			else if (GetNumLength(possibleSN1) != 0)
			{
				m_strAccountNumber = possibleSN1;
				
				if (m_iCheckType != 2 && GetNumLength(possibleSN3) != 0)
				{
					m_strSerialNumber = possibleSN3;
                    FindSerialNumberSpecial();
                    
					return ;
				}
			}
			else
			{
                // With no digits before or between 'o's, the run after the last 'o' is taken as
                // the account, and it may be empty.
                m_strAccountNumber = possibleSN3;
                
			}
		}
		
		/// <summary> SerialNumberの最終確認
		/// SerialNumberが存在しているかどうか、格納すべきかどうかを調べる。
		/// </summary>
		protected virtual void CheckSerialNumber()
		{
			// Money orders keep whatever serial AnalyzeAccountField stored, even one with fewer
			// than 3 digits.
			if (m_bMoneyOrder)
			{
				return ;
			}
			
            if ((GetNumLength(m_strSerialNumber)
                    < 3))
            {
                m_strSerialNumber = "";
            }
			
			// AccountNumber には存在しているか？
			if (m_strAccountNumber.Equals(""))
			{
				// With no account there is nothing to split from, so a short serial stays cleared
				// and FindSerialNumber is not tried.
				return ;
			}

			// For a serial such as "12 4567 89", the tokens are tried in order and "4567" is kept.
			// If no token reaches 3 characters, the serial becomes empty.
			if (m_bSerialParse)
			{
				jp.co.mivolix.uposcommon.util.Tokenizer st = null;
				st
                    = new jp.co.mivolix.uposcommon.util.Tokenizer(m_strSerialNumber, " ");
                
               
				while (st.HasMoreTokens())
				{
                    m_strSerialNumber = st.NextToken();
                    
					if ((m_strSerialNumber.Length
						>= 3))
					{
                        break;
					}
					m_strSerialNumber = "";
				}
			}
			
			// An empty serial at this point hands the search to FindSerialNumber, which tries to
			// split one off the account text.
			if (m_strSerialNumber.Equals(""))
			{
				FindSerialNumber();
				return ;
			}
            
			if (m_iCheckType != 2)
			{
				int iSerialNumberLength = - 1;
				int iAccountNumberLength = - 1;
				
				iSerialNumberLength = m_strSerialNumber.Length;
				iAccountNumberLength = m_strAccountNumber.Length;
				
				// When the serial came from the account part (CheckType not 2) and is repeated at
				// one end of an account at least 6 characters longer, it is removed from the
				// account. Account "1001 123456789" with serial "1001" becomes " 123456789", and
				// that space is deleted later.
				if ((iAccountNumberLength - iSerialNumberLength)
					>= 6)
				{
					if (m_strAccountNumber.StartsWith(m_strSerialNumber))
					{
						m_strAccountNumber
							= m_strAccountNumber.Substring(iSerialNumberLength);
						return ;
					}
					else if (m_strAccountNumber.EndsWith(m_strSerialNumber))
                    {
                        m_strAccountNumber
                            = m_strAccountNumber.Substring(
                                0, (iAccountNumberLength - iSerialNumberLength) - (0));
                        return;
                    }
                   
		
                }
                
            }
		}
		
		/// <summary> 引数の値から、数値の数を返す
		/// </summary>
		/// <param name="strData"> 計測したい文字列。
		/// </param>
		/// <returns> 数値の数。
		/// </returns>
		protected virtual int GetNumLength(String strData)
		{
			// Counts only the ASCII digits anywhere in the text, so " 12-3o" gives 3.
			int iNumCount = 0;
			char c  = '\0';
			int iLength = strData.Length;
			for (int i = 0; i < iLength; i++)
			{
				c = strData[i];
				if (('0' <= c) && (c <= '9'))
				{
					iNumCount++;
				}
			}
			
			return iNumCount;
		}
		
		/// <summary> 引数の文字列から、最初に見つかった制御文字以前の文字列を返す。
		/// 制御文字より左に文字列が見つからなかった場合は、"" を返す。
		/// </summary>
		/// <param name="strSource"> 元となる文字列。
		/// </param>
		/// <param name="strControlCode"> 制御文字。
		/// </param>
		/// <returns> 制御文字より左にあった文字列。
		/// </returns>
		protected virtual string GetControlCodeLeft(String strSource, string strControlCode)
		{
			string strRtn = "";
			int iRtnIndex = 0;
			
			iRtnIndex = strSource.IndexOf(strControlCode);
			
			if (iRtnIndex != - 1)
			{
				// The text before the first control code is cut back to its last run without 'a',
				// 'o' or 't'. For "o001234o 5t" with "t" the result is " 5"; a code at index 0
				// gives "".
				strRtn = strSource.Substring(0, (iRtnIndex) - (0));
				
				jp.co.mivolix.uposcommon.util.Tokenizer st = null;
				st = new jp.co.mivolix.uposcommon.util.Tokenizer(strRtn, "aot");
                while (st.HasMoreTokens())
                {
					
					strRtn = st.NextToken();
				}
			}
			
			return strRtn;
		}
		
		/// <summary> 引数の文字列から、最初に見つかった制御文字以降の文字列を返す。
		/// 制御文字より右に文字列が見つからなかった場合は、"" を返す。
		/// </summary>
		/// <param name="strSource"> 元となる文字列。
		/// </param>
		/// <param name="strControlCode"> 制御文字。
		/// </param>
		/// <returns> 制御文字より右にあった文字列。
		/// </returns>
		protected virtual string GetControlCodeRight(String strSource, string strControlCode)
		{
			string strRtn = "";
			int iRtnIndex = 0;
			
			iRtnIndex = strSource.LastIndexOf(strControlCode);
			
			
			if (iRtnIndex != - 1)
			{
				// The text after the last control code is cut at the next 'a', 'o' or 't'.
				// "12o345t6" with "o" gives "345"; a code at the very end gives "".
				strRtn = strSource.Substring(iRtnIndex + 1);
				
				jp.co.mivolix.uposcommon.util.Tokenizer st = null;
				st = new jp.co.mivolix.uposcommon.util.Tokenizer(strRtn, "aot");
				if (st.HasMoreTokens())
				{
					strRtn = st.NextToken();
				}
			}
			
			return strRtn;
		}
		
		/// <summary> 引数の文字列から、制御文字にはさまれた文字列を返す（左はじめ）。
		/// 制御文字が見つからなかった場合、または、制御文字+制御文字となっている場合は、
		/// "" を返す。
		/// 制御文字は2回以上見つかると、1回目と2回目にはさまれた文字列を返す。
		/// </summary>
		/// <param name="strSource"> 元となる文字列。
		/// </param>
		/// <param name="strControlCode"> 制御文字。
		/// </param>
		/// <returns> 制御文字にはさまれた文字列。
		/// </returns>
		protected virtual String GetControlCodeMid(String strSource, String strControlCode)
		{
			String strRtn = "";
			int iRtnIndexL = - 1;
			int iRtnIndexR = - 1;
			
			iRtnIndexL = strSource.IndexOf(strControlCode);
			if (iRtnIndexL != - 1)
			{
				// The second occurrence is searched for from just after the first; "a0000012500a"
				// with "a" gives "0000012500".
				iRtnIndexR = strSource.IndexOf(strControlCode, iRtnIndexL + 1);
                
				if (iRtnIndexR != - 1)
				{
					strRtn = strSource.Substring(iRtnIndexL + 1, iRtnIndexR - (iRtnIndexL + 1));
                    
				}
			}
			return strRtn;
		}
		
		/// <summary> 指定文字を削除する。
		/// </summary>
		/// <param name="strSource"> 文字列。
		/// </param>
		/// <param name="cDelete"> 削除する文字。
		/// </param>
		/// <returns> 指定文字を削除した文字列。
		/// </returns>
		protected virtual string DeleteChar(string strSource, char cDelete)
		{
			jp.co.mivolix.uposcommon.util.Tokenizer st = null;
            
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
            
			// Joining the tokens split on cDelete drops every occurrence; "0110-000 15" with '-'
			// gives "0110000 15".
			st = new jp.co.mivolix.uposcommon.util.Tokenizer(strSource, cDelete.ToString());
			while (st.HasMoreTokens())
			{
				sb.Append(st.NextToken());
			}
			return sb.ToString();
		}
		
		/// <summary> AccountNumber の区切記号を見つけ、SerialNumber を分離する。
		/// </summary>
		protected virtual void FindSerialNumber()
		{
			int iLength = - 1;
			int iSNLength = - 1;
			String strWithSpace;
			int iWithSpaceLength = 0;
			
			iLength = m_strAccountNumber.Length;
			// iSNLength counts the account's digits and iLength all of its characters, both
			// measured before any change.
			iSNLength = GetNumLength(m_strAccountNumber);
			jp.co.mivolix.uposcommon.util.Tokenizer st = null;
            
			st = new jp.co.mivolix.uposcommon.util.Tokenizer(m_strAccountNumber, " -");
            
			
			// When the account has a space or dash, the first group is tried as the serial, then
			// the last. A group wins if it has 3 or more characters and at least 6 more digits
			// remain. "1234 567890123" gives serial "1234" and account "567890123".
			if (st.Count != 1)
			{
				strWithSpace = st.NextToken();
				iWithSpaceLength = strWithSpace.Length;
				
				if (iWithSpaceLength >= 3 && (iSNLength - iWithSpaceLength) >= 6)
				{
					m_strAccountNumber = m_strAccountNumber.Substring(iWithSpaceLength + 1);
					m_strSerialNumber = strWithSpace;
				}
				else
				{
					// 最後の区切りを取得する
					for (; st.HasMoreTokens();)
					{
						strWithSpace = st.NextToken();
					}
					iWithSpaceLength = strWithSpace.Length;
					
					if (iWithSpaceLength >= 3 && (iSNLength - iWithSpaceLength) >= 6)
					{
						m_strAccountNumber = m_strAccountNumber.Substring(0, (iLength - iWithSpaceLength) - (0));
						m_strSerialNumber = strWithSpace;
					}
				}
			}
            
			// This applies only when no serial was found and the account has no separator and 10
			// or more characters. The first 4 characters then become the serial, so "1234567890"
			// gives serial "1234" and account "567890".
			if ((m_strSerialNumber.Equals("")) && (m_strAccountNumber.IndexOf(" ") == - 1) && (m_strAccountNumber.IndexOf("-") == - 1) && ((iLength - 4) >= 6))
			{
				m_strSerialNumber = m_strAccountNumber.Substring(0, 4);
                
				m_strAccountNumber = m_strAccountNumber.Substring(4);
			}
		}

        /// <summary>
        /// Called when AnalyzeAccountField took the run before the first 'o' as the account and the
        /// run after the last 'o' as the serial. It tries two fixed layouts and sets SerialParse
        /// only when neither matches, in which case CheckSerialNumber later keeps the serial's
        /// first token of 3 or more characters.
        /// </summary>
        protected virtual void FindSerialNumberSpecial()
		{
			// validate segment and find SN and AccountNumber segment
			bool bFound = false;
            
			string strOnusMidDash = null;
			
			int iLength = - 1;
			
            if (m_strAccountNumber.Length >= 6)
			{
				// get left data string that delimited first '-'.
				strOnusMidDash = GetControlCodeLeft(m_strAccountNumber, 
                    "-");
				
				iLength = strOnusMidDash.Length;
				
                string remain = m_strAccountNumber.Substring(iLength + 1);
                // A 4-digit group before the first '-' followed only by digits is the serial, so
                // "1234-567890" gives serial "1234" and account "567890". With no '-' the left
                // part is empty and this layout fails.
                if (iLength == 4 &&
                    GetNumLength(strOnusMidDash) == 4 &&
                    GetNumLength(remain) == remain.Length)
				{
					m_strSerialNumber = strOnusMidDash;
					
					m_strAccountNumber = remain;
					
					bFound = true;
				}
			}
			
            if (m_strAccountNumber.Length >= 5 &&
                m_strSerialNumber.Length >= 3 &&
                !bFound &&
                GetNumLength(m_strSerialNumber.Substring(0,
                3 - (0))) == 3 &&
                GetNumLength(m_strAccountNumber.Substring(0,
                4 - (0))) == 4)
            {

                // get left data string that delimited first " ".
                strOnusMidDash
                    = GetControlCodeLeft(m_strAccountNumber, " ");
                
                string strOnusMidLeftSP = GetControlCodeLeft(m_strSerialNumber, " ");

				// The second layout needs an account that starts with a 4-digit group followed by
				// a space, and a serial that starts with 3 digits.
				if (strOnusMidDash.Length == 4)
				{
					int iSeparatedString = - 1;
					
					if (GetNumLength(m_strSerialNumber) == 3 || GetNumLength(strOnusMidLeftSP) == 3)
					{
						try
						{
							iSeparatedString
								 = System.Int32.Parse(m_strSerialNumber.Substring(0, (3) - (0)));
						}
						catch
						{
                            iSeparatedString = -1;
						}
						
						{
							// If the serial's first 3 digits read as 0 to 9, as in "007", the
							// account's first 4 digits become the serial and the text after the
							// space becomes the account. So "1234 567890" gives "1234" and
							// "567890". Otherwise the serial is cut to its first 3 characters.
							if (0 <= iSeparatedString && iSeparatedString <= 9)
							{
								m_strSerialNumber = m_strAccountNumber.Substring(0, (4) - (0));
								m_strAccountNumber = m_strAccountNumber.Substring(5);
							}
							else
							{
								m_strSerialNumber
									= m_strSerialNumber.Substring(0, 
                                    3);
                                
							}
							
							bFound = true;
						}	// if ( ( 0 <= iSeparatedString ) && ( iSeparatedString <= 9 ) ) {
					}	// if ( ( GetNumLength ( m_strSerialNumber ) == 3 ) ||
				}	// if ( strOnusMidDash.Length() == 4 ) {
			}

            m_bSerialParse = !bFound;
			
            
		}
		
		/// <summary> 判読値に対して、チェックデジットのチェックを行う。
		/// </summary>
		protected virtual void CheckDigit()
		{
			// Only a DigitEnable of 1 turns the check on; the field's default of 0 skips it.
			if (m_iDigitSetting != 1)
			{
				return ;
			}
			else
			{
				string strTransitNumberTemp = null;
				int iLength = 0;
				
				// Transitの値に対してチェックデジットのチェックを行なう。
				strTransitNumberTemp = m_strTransitNumber;
				
				iLength = GetNumLength(strTransitNumberTemp);
				
				strTransitNumberTemp = DeleteChar(m_strTransitNumber, ' ');
				strTransitNumberTemp = DeleteChar(strTransitNumberTemp, '-');
				
				if (iLength == 9)
				{
					// 計算処理
					int iWork = 0;
					int iCheckDigitValue = 0;
					int iSampleValue = 0;
					
					char[] cArray = strTransitNumberTemp.ToCharArray();
					// The digits are weighted 3, 7, 1 in three groups, and the 9th digit is the
					// check digit. For "011000015" the sum is 0*3+1*7+1 + 0+0+0 + 0*3+1*7 = 15; 15
					// % 10 = 5 and 10 - 5 = 5, which matches the last digit 5.
					for (int i = 0; i < 8; i += 3)
					{
						iSampleValue += (cArray[i] - 48) * 3;
						iSampleValue += (cArray[i + 1] - 48) * 7;
						if (i + 2 == 8)
						{
							iCheckDigitValue = cArray[i + 2] - 48;
						}
						else
						{
							iSampleValue += cArray[i + 2] - 48;
						}
					}
					
					iWork = iSampleValue % 10;
					
					// A sum ending in 0 requires a check digit of 0, not 10.
					if (iWork != 0)
					{
						iWork = 10 - iWork;
					}

                    // A mismatch throws after all fields are filled, so the getters still return
                    // the decoded values.
                    if (iWork != iCheckDigitValue)
					{
						// Exception
						throw new MICRDecoderException(1, "CheckDigit Error!");
					}
				}
			}
		}
	}
}
