/*
 * Decodes one MICR line, given as text, into transit, account, amount, bank, EPC and serial
 * fields, and can verify a 9-digit transit check digit. DecodeData normalises the text and splits
 * it at the last 't' into a transit part and an account part. AnalyzeTransitField and
 * AnalyzeAccountField then fill the shared m_str fields and the m_iCheckType and m_bMoneyOrder
 * flags, which the later steps read. CheckSerialNumber and its helpers separate a serial from the
 * account number, separators are stripped, and CheckDigit runs last. Errors are raised as
 * MICRDecoderException with codes 1, 2 or 3, the values of ERROR_DIGIT, ERROR_PARAM and ERROR_DATA
 * in MICRDecoderConst.
 */
using System;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001m.micr;

namespace jp.co.mivolix.upos.core.v1_14_0001m.micr.decode
{
	/// <summary>
	/// MICRのデータをデコードするクラスです。
	/// </summary>
	/// <seealso cref="BaseMICRDataDecoder"></seealso>
	public class MICRDecoder:BaseMICRDataDecoder
	{
		/// <summary>
		/// コンストラクタで汎用プロパティの初期化を行う
		/// </summary>
		public MICRDecoder():base()
		{
		}

		/// <summary>
		/// カンマ区切りでMICRデータを保持しているstring型のデータを受け取り、デコーディ ングを行います。
		/// </summary>
		/// <param name="strMICRData">
		/// カンマ区切りでMICRデータを保持しているstring型のデータ
		/// </param>
		public virtual void  DecodeData(string strMICRData)
		{
			lock (this)
			{
				string strAccount = "";
				string strTransit = "";
				string strTranData;
				
				// プロパティの初期化
				Reset();
				
				// パラメータのチェック
				if (strMICRData == null || strMICRData.Equals(""))
				{
					// Reset has already cleared the results, so after this error the getters
					// return empty strings and 99.
					throw new MICRDecoderException(0x0002);
				}
				
				// 文字列を小文字に置き換え
				strTranData = strMICRData.ToLower();
				
				// ハイフンを置き換え
				strTranData = strTranData.Replace('d', '-');

				//入力データをそのまま格納
				m_strRawData = strTranData.ToString();
				
				// データの検証(読み取れないのを表す?を検索)
				if (strTranData.IndexOf('?') != -1)
				{
					// The raw data is stored before this check. After a '?' rejection, GetRawData
					// still returns the lowercased text with 'd' turned into '-', while every
					// other field stays reset.
					throw new MICRDecoderException(0x0003);
				}
				
				// 各フィールドの解析

				int iPosTMark = -1;

				//最後のTを検索
				iPosTMark = strTranData.LastIndexOf("t");

				// Everything up to and including the last 't' is the transit part and the rest is
				// the account part. For example, "t123456780t 1234 567890o" splits into
				// "t123456780t" and " 1234 567890o". A line with no 't' is handled entirely as the
				// account part.
				if (iPosTMark != - 1)
				{
					strTransit = strTranData.Substring(0, (iPosTMark + 1) - (0));
					strAccount = strTranData.Substring(iPosTMark + 1);
				}
				else
				{
					strAccount = strTranData.ToString();
				}

				//支店データ解析
				AnalyzeTransitField(strTransit);
				
				//口座データ解析
				AnalyzeAccountField(strAccount);

				//フィールドごとの前後の空白文字削除
				m_strAccountNumber = m_strAccountNumber.Trim();
				m_strAmount = m_strAmount.Trim();
				m_strBankNumber = m_strBankNumber.Trim();
				m_strEPC = m_strEPC.Trim();
				m_strSerialNumber = m_strSerialNumber.Trim();
				m_strTransitNumber = m_strTransitNumber.Trim();

				//通番チェック
				CheckSerialNumber();

				//空白文字削除
				m_strAccountNumber =
						DeleteChar(m_strAccountNumber, ' ');
				// Inner spaces and hyphens are removed only after CheckSerialNumber, because that
				// step and its helpers use them to split serial and account candidates.
				m_strAmount = DeleteChar(m_strAmount, ' ');
				m_strBankNumber = DeleteChar(m_strBankNumber, ' ');
				m_strEPC = DeleteChar(m_strEPC, ' ');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, ' ');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, ' ');

				//ハイフン削除
				m_strAccountNumber =
						DeleteChar(m_strAccountNumber, '-');
				m_strAmount = DeleteChar(m_strAmount, '-');
				m_strBankNumber = DeleteChar(m_strBankNumber, '-');
				m_strEPC = DeleteChar(m_strEPC, '-');
				m_strSerialNumber = DeleteChar(m_strSerialNumber, '-');
				m_strTransitNumber = DeleteChar(m_strTransitNumber, '-');
				
				//チェックディジットを行う
				CheckDigit();
			}
		}

		/// <summary>
		/// 設定値を受け取る。
		/// </summary>
		/// <param name="iSetting">
		/// 設定値
		/// </param>
		public virtual void  SetSetting(int iSetting)
		{
			lock (this)
			{
				// ~(1 | 2) keeps every bit except the two deletion flags, so 0, 1, 2 and 3 pass,
				// while a value such as 4 throws parameter error 2.
				int idefaultSetting = ~ (MICRDecoderConst.SETTING_DELETE_SPACE | MICRDecoderConst.SETTING_DELETE_BAR);
				
				if ((iSetting & idefaultSetting) != 0)
				{
					throw new MICRDecoderException(0x0002);
				}
			}
		}

		/// <summary>
		/// チェックディジットの有効設定を行う。
		/// </summary>
		/// <param name="iEnable">
		/// チェックディジットの有効値
		/// </param>
		public virtual void  SetDigitEnable(int iEnable)
		{
			lock (this)
			{
				// ~1 leaves only bit 0 allowed, so the accepted values are 0 (DIGIT_CHECK_DISABLE)
				// and 1 (DIGIT_CHECK_ENABLE); anything else throws code 2.
				int idefaultEnable = ~ 1;
				
				// パラメータチェック
				if ((iEnable & idefaultEnable) != 0)
				{
					throw new MICRDecoderException(0x0002);
				}
				
				// Reset does not clear this setting, so it carries across DecodeData calls. Until
				// it is set, it is 0 and CheckDigit returns at once.
				m_iDigitSetting = iEnable;
			}
		}

		/// <summary>
		/// MICRの生データの値を取得する
		/// </summary>
		/// <returns>
		/// MICRの生データ
		/// </returns>
		public virtual string GetRawData()
		{
			// The getters take the same lock as DecodeData, so a call made during a decode on
			// another thread waits and then sees that decode's final values.
			lock (this)
			{
				return m_strRawData;
			}
		}

		/// <summary>
		/// 口座番号の値を取得する
		/// </summary>
		/// <returns>
		/// 口座番号
		/// </returns>
		public virtual string GetAccountNumber()
		{
			lock (this)
			{
				return m_strAccountNumber;
			}
		}

		/// <summary>
		/// 金額の値を取得する
		/// </summary>
		/// <returns>
		/// 金額
		/// </returns>
		public virtual string GetAmount()
		{
			lock (this)
			{
				return m_strAmount;
			}
		}

		/// <summary>
		/// 金融機関番号の値を取得する
		/// </summary>
		/// <returns>
		/// 金融機関番号
		/// </returns>
		public virtual string GetBankNumber()
		{
			lock (this)
			{
				return m_strBankNumber;
			}
		}

		/// <summary>
		/// EPCの値を取得する
		/// </summary>
		/// <returns>
		/// EPC
		/// </returns>
		public virtual string GetEPC()
		{
			lock (this)
			{
				return m_strEPC;
			}
		}

		/// <summary>
		/// 通番の値を取得する
		/// </summary>
		/// <returns>
		/// 通番
		/// </returns>
		public virtual string GetSerialNumber()
		{
			lock (this)
			{
				return m_strSerialNumber;
			}
		}

		/// <summary>
		/// 支店番号の値を取得する
		/// </summary>
		/// <returns>
		/// 支店番号
		/// </returns>
		public virtual string GetTransitNumber()
		{
			lock (this)
			{
				return m_strTransitNumber;
			}
		}

		/// <summary>
		/// 取引区分の値を取得する
		/// </summary>
		/// <returns>
		/// 取引区分
		/// </returns>
		public virtual int GetCheckType()
		{
			lock (this)
			{
				return m_iCheckType;
			}
		}

		/// <summary>
		/// 国コードの値を取得する
		/// </summary>
		/// <returns>
		/// 国コード
		/// </returns>
		public virtual int GetCountryCode()
		{
			lock (this)
			{
				return m_iCountryCode;
			}
		}

		/// <summary>
		/// プロパティを初期化する。
		/// </summary>
		protected virtual void  Reset()
		{
			// Reset does not touch m_iDigitSetting. The value 99 marks check type and country code
			// as not determined.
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
		}

		/// <summary>
		/// 支店データ解析を行う。
		/// </summary>
		protected virtual void  AnalyzeTransitField(string strTransitField)
		{
			// An empty transit part leaves m_iCheckType at 99. The account analysis treats 99 like
			// type 1, because it only tests for 2.
			if (strTransitField == null || strTransitField.Equals(""))
			{
				return ;
			}
			
			int iNumLength = 0;
			
			//EPC解析
			m_strTransitNumber = GetControlCodeMid(strTransitField, "t");

			
			string strFrontTransit = null;

			strFrontTransit = GetControlCodeLeft(strTransitField, "t");
			iNumLength = GetNumLength(strFrontTransit);
			
			// A front part with exactly one digit becomes the EPC. A longer one becomes the
			// transit number only when no 't…t' pair has already supplied it.
			if (iNumLength == 1)
			{
				m_strEPC = strFrontTransit;
			}
			else if (iNumLength > 1 && m_strTransitNumber.Equals(""))
			{
				m_strTransitNumber = strFrontTransit;
			}
			
			//郵便為替であるか
			string strPostTransit = m_strTransitNumber.ToString();
			// The bank number is characters 3 to 7 of the compacted transit, and it is stored even
			// when it is not the money-order value. For example, "123008004" yields "00800", is
			// marked as a money order and returns before serial detection, so m_iCheckType stays
			// 99.
			string strPostBank = "00800";
			strPostTransit.Trim();
			strPostTransit = DeleteChar(strPostTransit, ' ');
			strPostTransit = DeleteChar(strPostTransit, '-');
			
			if (strPostTransit.Length >= 8)
			{
				m_strBankNumber = strPostTransit.Substring(3,
						(8) - (3));
				
				if (strPostBank.Equals(m_strBankNumber))
				{
					m_strTransitNumber = strPostTransit;
					m_bMoneyOrder = true;
					return ;
				}
			}
			
			//通し番号
			m_strSerialNumber = GetControlCodeMid(strTransitField, "o");
			// The serial is taken from between two 'o' marks if present; otherwise it is the last
			// segment before the first 'o'.
			if (m_strSerialNumber.Equals(""))
			{
				m_strSerialNumber = GetControlCodeLeft(strTransitField, "o");
			}
			
			iNumLength = GetNumLength(m_strSerialNumber);
			
			// m_iCheckType records where the serial came from. It is 2 when the transit part holds
			// one with at least 3 digits, which stops AnalyzeAccountField from taking another and
			// CheckSerialNumber from cutting one out of the account; otherwise it is 1.
			if (iNumLength < 3)
			{
				m_strSerialNumber = (new System.Text.StringBuilder("")).ToString();
				m_iCheckType = 0x0001;
			}
			else
			{
				m_iCheckType = 0x0002;
			}
			
			return ;
		}

		/// <summary>
		/// 口座データ解析を行う。
		/// </summary>
		protected virtual void  AnalyzeAccountField(string strAccountField)
		{
			if (strAccountField == null || strAccountField.Equals(""))
			{
				return ;
			}
			
			string strAccount = strAccountField;
			
			// For a money order, the account part only supplies the serial, taken from before its
			// first 'o'; the account number and amount stay empty.
			if (m_bMoneyOrder)
			{
				m_strSerialNumber = GetControlCodeLeft(strAccount, "o");
				return ;
			}

			string strFrontAmount = null;
			
			// 金額解析
			m_strAmount = GetControlCodeMid(strAccount, "a");

			// This removes the amount together with both 'a' marks. For example, "12o34a567a"
			// gives amount "567" and front "12o34"; the remainder starts at 5 + 3 + 2 = 10,
			// leaving "12o34".
			if (!m_strAmount.Equals(""))
			{
				int iAmount = strAccount.IndexOf('a');
				strFrontAmount = strAccount.Substring(0, iAmount);
				strAccount = strFrontAmount + strAccount.Substring(
						strFrontAmount.Length + m_strAmount.Length + 2);
			}
			
			// オンユアス解析
			string strFront = null;
			string strMid = null;
			string strBack = null;
			
			// If there is no 'o' at all, all three parts are empty and the account number ends up
			// empty.
			strFront = GetControlCodeLeft(strAccount, "o");
			strMid = GetControlCodeMid(strAccount, "o");
			strBack = GetControlCodeRight(strAccount, "o");
			
			// The account number comes from the digits between two 'o' marks, else the digits
			// before the first 'o', else the text after the last 'o'. A serial is looked for here
			// only when m_iCheckType is not 2.
			if (GetNumLength(strMid) != 0)
			{
				m_strAccountNumber = strMid;
				if (m_iCheckType != 0x0002)
				{
					if (GetNumLength(strFront) != 0)
					{
						m_strSerialNumber = strFront;
					}
					else
					{
						m_strSerialNumber = strBack;
						// The text after the last 'o' may hold several space-separated groups, so
						// CheckSerialNumber later keeps the first group with at least 3
						// characters.
						m_bSerialParse = true;
					}
				}
			}
			else if (GetNumLength(strFront) != 0)
			{
				m_strAccountNumber = strFront;
				if (m_iCheckType != 0x0002 && GetNumLength(strBack) != 0)
				{
					m_strSerialNumber = strBack;
					FindSerialNumberSpecial();
				}
			}
			else
			{
				m_strAccountNumber = strBack;
			}
			
			return ;
		}

		/// <summary>
		/// 取得した口座番号と通番を検査、その通番が不正な時は正しい通番を検索する
		/// </summary>
		protected virtual void  CheckSerialNumber()
		{
			if (m_bMoneyOrder)
			{
				return ;
			}
			
			// 通番
			if (GetNumLength(m_strSerialNumber) < 3)
			{
				m_strSerialNumber = "";
			}
			
			// 口座番号
			if (m_strAccountNumber.Equals(""))
			{
				return ;
			}

			if (m_bSerialParse)
			{
				Tokenizer tokenizer = null;
				tokenizer = new Tokenizer(m_strSerialNumber, " ");
				while (tokenizer.HasMoreTokens())
				{
					m_strSerialNumber = tokenizer.NextToken();
					if (m_strSerialNumber.Length >= 3)
						break;
					m_strSerialNumber = "";
				}
			}
			
			if (m_strSerialNumber.Equals(""))
			{
				FindSerialNumber();
				return ;
			}
			
			// A serial still attached to the account is cut off only if at least 6 more characters
			// remain. For example, account "1234 567890123" with serial "1234" differs by 10, so
			// the prefix goes and " 567890123" remains; its space is deleted later.
			if (m_iCheckType != 0x0002)
			{
				int iSerialLength = m_strSerialNumber.Length;
				int iAccountLength = m_strAccountNumber.Length;
				
				// 桁数計算
				if (iAccountLength - iSerialLength >= 6)
				{
					// 前半部チェック
					if (m_strAccountNumber.StartsWith(m_strSerialNumber))
					{
						m_strAccountNumber = m_strAccountNumber.Substring(iSerialLength);
						return ;
					}
					// 後半部チェック
					else if (m_strAccountNumber.EndsWith(m_strSerialNumber))
					{
						m_strAccountNumber =
								m_strAccountNumber.Substring(0, (iAccountLength - iSerialLength) - (0));
					}
				}
			}
			
			return ;
		}

		/// <summary>
		/// 引数の数値以外を含んだデータから、数値の桁数を返す
		/// </summary>
		protected virtual int GetNumLength(string strData)
		{
			
			int iNumCount = 0;

			char cData = '\0';
			// Only ASCII digits are counted, so "12-3 4" gives 4.
			for (int i = 0, iMax = strData.Length; i < iMax; i++)
			{
				cData = strData[i];
				if (cData >= '0' && cData <= '9')
				{
					iNumCount++;
				}
			}
			return iNumCount;
		}

		/// <summary>
		/// 制御コードが見つかる前までのデータを返す
		/// </summary>
		protected virtual string GetControlCodeLeft(string strSource, string strControlCode)
		{
			string strResult = "";
			int iCodePos = 0;
			iCodePos = strSource.IndexOf(strControlCode);
			// Of the text before the first control code, only the last token from splitting on a,
			// o and t is kept. For example, "t123t 4567o" with "o" gives " 4567". If the code is
			// absent, the result is empty.
			if (iCodePos != - 1)
			{
				strResult = strSource.Substring(0, (iCodePos) - (0));
				Tokenizer tokenizer = null;
				tokenizer = new Tokenizer(strResult, "aot");
				while (tokenizer.HasMoreTokens())
				{
					strResult = tokenizer.NextToken();
				}
			}
			return strResult;
		}

		/// <summary>
		/// 制御コードの一番後ろより後のデータを返す
		/// </summary>
		protected virtual string GetControlCodeRight(string strSource, string strControlCode)
		{
			string strResult = "";
			int iCodePos = 0;
			iCodePos = strSource.LastIndexOf(strControlCode);
			if (iCodePos != - 1)
			{
				// Only the first token after the last occurrence, splitting on a, o and t, is
				// returned. If the code is absent, the result is empty.
				strResult = strSource.Substring(iCodePos + 1);
				Tokenizer tokenizer = null;
				tokenizer = new Tokenizer(strResult, "aot");
				if (tokenizer.HasMoreTokens())
				{
					strResult = tokenizer.NextToken();
				}
			}
			return strResult;
		}

		/// <summary>
		/// 一つ目と二つ目の制御コードの間のデータを返す
		/// </summary>
		protected virtual string GetControlCodeMid(string strSource, string strControlCode)
		{
			string strResult = "";
			int iFirstPos = - 1;
			int iSecondPos = - 1;
			iFirstPos = strSource.IndexOf(strControlCode);
			if (iFirstPos != - 1)
			{
				iSecondPos = strSource.IndexOf(strControlCode, iFirstPos + 1);
				if (iSecondPos != - 1)
				{
					// The result is returned neither trimmed nor split. For example, "o123o456o"
					// with "o" gives "123"; fewer than two occurrences give an empty string.
					strResult = strSource.Substring(iFirstPos + 1, (iSecondPos) - (iFirstPos + 1));
				}
			}
			return strResult;
		}

		/// <summary>
		/// 引数の文字を削除する
		/// </summary>
		protected virtual string DeleteChar(string strSource, char cDelete)
		{
			Tokenizer tokenizer = null;
			System.Text.StringBuilder strbResult = new System.Text.StringBuilder();
			// The string is rebuilt from the tokens between occurrences of cDelete, which drops
			// every occurrence; for example, "12-34-5" with '-' gives "12345".
			tokenizer = new Tokenizer(strSource, cDelete.ToString());
			while (tokenizer.HasMoreTokens())
			{
				strbResult.Append(tokenizer.NextToken());
			}
			return strbResult.ToString();
		}

		/// <summary>
		/// 口座番号の正しい通番を探す
		/// </summary>
		protected virtual void  FindSerialNumber()
		{
			
			int iMaxLength = 0;
			int iNumLength = 0;
			string strToken = null;
			int iTokenLength = 0;
			
			// 前提条件としてSerialNumberが""、iMaxLengthは桁数、iNumLengthは数字の数
			iMaxLength = m_strAccountNumber.Length;
			// iMaxLength counts all characters and iNumLength counts only digits. The 6-digit test
			// below assumes the candidate group is all digits.
			iNumLength = GetNumLength(m_strAccountNumber);
			
			Tokenizer tokenizer = null;
			tokenizer = new Tokenizer(m_strAccountNumber, " -");
			// With two or more groups, the first group is tried as a leading serial. For example,
			// "1234-567890" has 10 digits, so "1234" leaves 6 and becomes the serial, with
			// "567890" as the account.
			if (tokenizer.Count != 1)
			{
				strToken = tokenizer.NextToken();
				iTokenLength = strToken.Length;

				if (iTokenLength >= 3 && iNumLength - iTokenLength >= 6)
				{
					// 通番が口座番号の語頭に存在する
					m_strAccountNumber = m_strAccountNumber.Substring(iTokenLength + 1);
					m_strSerialNumber = strToken;
				}
				else
				{
					// 最後のトークンを通番の候補とする
					while (tokenizer.HasMoreTokens())
					{
						// Otherwise the last group is tried. For example, "12-3456789-012" gives
						// serial "012" and account "12-3456789-"; DecodeData removes the trailing
						// hyphen later.
						strToken = tokenizer.NextToken();
					}
					iTokenLength = strToken.Length;

					if (iTokenLength >= 3 && iNumLength - iTokenLength >= 6)
					{
						m_strAccountNumber =
								m_strAccountNumber.Substring(0, (iMaxLength - iTokenLength) - (0));
						m_strSerialNumber = strToken;
					}
				}
			}
			
			// This fallback applies only to an account with no separators and at least 10
			// characters. The first 4 characters become the serial, so "1234567890" gives "1234"
			// and "567890".
			if (m_strSerialNumber.Equals("") && 
				m_strAccountNumber.IndexOf(" ") == -1 &&
				m_strAccountNumber.IndexOf("-") == -1 &&
				iMaxLength - 4 >= 6)
			{
				m_strSerialNumber = m_strAccountNumber.Substring(0, (4) - (0));
				m_strAccountNumber = m_strAccountNumber.Substring(4);
			}
		}

		/// <summary>
		/// ハイフンがある場合の通番を探す
		/// </summary>
		protected virtual void  FindSerialNumberSpecial()
		{
			    
			bool bFind = false;
			string strFront = null;
			string strBack = null;
			int iFrontLength = 0;
			
			// 前提条件として口座番号には通番が - で含まれる
			
			// パターン1
			// 通番-口座番号
			if (m_strAccountNumber.Length >= 6)
			{

                // Pattern 1 needs 4 digits, a hyphen, then only digits; for example, "1234-567890"
                // gives serial "1234" and account "567890".
                strFront = GetControlCodeLeft(m_strAccountNumber, "-");
				iFrontLength = strFront.Length;
				strBack = m_strAccountNumber.Substring(iFrontLength + 1);
				if (iFrontLength == 4 && GetNumLength(strFront) == 4
						&& GetNumLength(strBack) == strBack.Length)
				{
					m_strSerialNumber = strFront;
					m_strAccountNumber = strBack;
					bFind = true;
				}
			}
			
			// パターン2
			// 口座番号っぽい数字 通番っぽい数字
			if (m_strAccountNumber.Length >= 5 && m_strSerialNumber.Length >= 3 && !bFind &&
				GetNumLength(m_strSerialNumber.Substring(0, (3) - (0))) == 3 && 
				GetNumLength(m_strAccountNumber.Substring(0, (4) - (0))) == 4)
			{
				// Pattern 2 applies when the account starts with a 4-digit group followed by a
				// space, and the serial has 3 digits overall or in its first space-separated
				// group.
				strBack = GetControlCodeLeft(m_strAccountNumber, " ");
				strFront = GetControlCodeLeft(m_strSerialNumber, " ");

				// 後方の桁が4桁の空白区切りであるか
				if (strBack.Length == 4)
				{
					// 通番が3桁であるか
					if (GetNumLength(m_strSerialNumber) == 3 || GetNumLength(strFront) == 3)
					{
						int iCountryCode = - 1;

						try
						{
							// A serial starting "00" parses to 0 to 9. In that case the account's
							// first group becomes the serial and the account drops that group and
							// the space, so "1234 56789" gives serial "1234" and account "56789".
							// Otherwise the serial is cut to its first 3 characters.
							iCountryCode = int.Parse(m_strSerialNumber.Substring(0, (3) - (0)));
						}
						catch
						{
						}

						// 国別コードであるか
						if (0 <= iCountryCode && iCountryCode <= 9)
						{
							m_strSerialNumber = m_strAccountNumber.Substring(0, (4) - (0));
							m_strAccountNumber = m_strAccountNumber.Substring(5);
						}
						else
						{
							m_strSerialNumber = m_strSerialNumber.Substring(0, (3) - (0));
						}
						bFind = true;
					}
				}
			}
			
			// If neither pattern matched, CheckSerialNumber splits the serial on spaces instead.
			m_bSerialParse = !bFind;
			
			return ;
		}

		/// <summary>
		/// チェックディジットを行う
		/// </summary>
		protected virtual void  CheckDigit()
		{
			
			// This check runs only after SetDigitEnable(1), and a transit without exactly 9 digits
			// is not checked.
			if (m_iDigitSetting != MICRDecoderConst.DIGIT_CHECK_ENABLE)
			{
				return ;
			}
			
			string strTransit = null;
			int iSum = 0;
			int iSumDigit = 0;
			int iLength = 0;
			
			// 郵便為替の支店確認番号が9桁であることは確認済み
			iLength = GetNumLength(m_strTransitNumber);
			
			strTransit = DeleteChar(m_strTransitNumber, ' ');
			strTransit = DeleteChar(strTransit, '-');
			
			if (iLength == 9)
			{
				char[] arTransit = strTransit.ToCharArray();
				
				// The first eight digits are weighted 3, 7, 1 in turn, and the ninth is the check
				// digit. For "123456780" the weighted sum is 3+14+3+12+35+6+21+56 = 150, and (10 −
				// 0) % 10 = 0 matches the last digit.
				for (int count = 0; count < 8; count += 3)
				{
					// 3倍
					iSum += ((arTransit[count] - '0') * 3);
					// 7倍
					iSum += ((arTransit[count + 1] - '0') * 7);
					
					// 1倍
					if (count + 2 == 8)
					{
						iSumDigit = arTransit[count + 2] - '0';
					}
					else
					{
						iSum += (arTransit[count + 2] - '0');
					}
				}
				
				// チェック
				if (((10 - iSum % 10) % 10) != iSumDigit)
				{
					// The exception is thrown after all fields are set, so the getters still
					// return the decoded values after this failure.
					throw new MICRDecoderException(0x0001, "CheckDigit Error!");
				}
			}
		}

		/// <summary>
		/// チェックディジットの有効設定
		/// </summary>
		protected int m_iDigitSetting;
		/// <summary>
		///<para>郵便為替であるかフラグ</para>
		/// </summary>
		protected bool m_bMoneyOrder;
		/// <summary>
		///<para>通番再解析フラグ</para>
		/// </summary>
		protected bool m_bSerialParse;
		
		/// <summary>
		/// These fields hold the results of the last decode; DecodeData writes them and the public
		/// getters read them under the instance lock.
		/// </summary>
		protected string m_strRawData = "";
		protected string m_strAccountNumber = "";
		protected string m_strAmount = "";
		protected string m_strBankNumber = "";
		protected string m_strEPC = "";
		protected string m_strSerialNumber = "";
		protected string m_strTransitNumber = "";
		protected int m_iCheckType = 99;
		protected int m_iCountryCode = 99;
	}
}
