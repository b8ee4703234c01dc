/*
 * Splits a MICR text line into transit, EPC, bank, serial, account and amount fields, using the
 * lowercase control letters t, o and a as delimiters and turning d into a dash. DecodeData runs a
 * fixed sequence under a lock on the instance. Reset clears the results, then the line is cut at
 * its last 't'. AnalyzeTransitField sets the money-order flag and check type that
 * AnalyzeAccountField then reads, serial-number heuristics move digits between account and serial,
 * spaces and dashes are stripped, and an optional check digit is verified. Results stay in fields
 * until the next decode and are read through getters that take the same lock.
 */
using System;
using System.Text;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

///////////////////////////////////////////////////////////////////////////////
namespace jp.co.mivolix.upos.core.v1_14_0001m.micr.decode
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// <para>Title         : データデコードクラス(MICR 11桁、116桁用)</para>
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	public class  MICRDecoder_11116 : BaseMICRDataDecoder
	{
		/// <summary>
		/// Only the value 1 turns CheckDigit on; SetDigitEnable is the only writer here and Reset
		/// leaves it alone, so the choice carries over from one decode to the next.
		/// </summary>
		protected int    m_iDigitSetting;					// チェックデジットの有効/無効設定
		/// <summary>
		/// Set by AnalyzeTransitField when characters 5 to 8 of the transit number read 0800; it
		/// makes AnalyzeAccountField take only a serial and CheckSerialNumber return at once.
		/// </summary>
		protected bool   m_bMoneyOrder;						// 郵便為替小切手制御
		/// <summary>
		/// When true, CheckSerialNumber cuts the serial down to its first space-separated piece of
		/// 3 or more characters.
		/// </summary>
		protected bool   m_bSerialParse;					// シリアルナンバー切り出し
		/// <summary>
		/// Set true by FindSerialNumberSpecial when it has already settled the serial/account
		/// split; DecodeData then skips CheckSerialNumber.
		/// </summary>
		protected bool   m_bSpecial;
		/// <summary>
		/// Lowercased input with each 'd' already turned into '-'; it is stored before the '?'
		/// test, so it survives that throw.
		/// </summary>
		protected string m_strRawData        = "";
		protected string m_strAccountNumber  = "";
		protected string m_strAmount         = "";
		protected string m_strBankNumber     = "";
		protected string m_strEPC            = "";
		protected string m_strSerialNumber   = "";
		protected string m_strTransitNumber  = "";
		
		/// <summary>
		/// 99 after Reset and whenever the line has no transit field; AnalyzeTransitField sets 1
		/// when its serial has fewer than 3 digits and 2 otherwise, and the later account and
		/// serial steps treat 2 as "serial already found".
		/// </summary>
		protected int    m_iCheckType        = 99;		// チェックタイプ
		/// <summary>
		/// No method of this class changes it from 99.
		/// </summary>
		protected int    m_iCountryCode      = 99;		// カントリーコード

		/// <summary>
		/// AnalyzeAccountField copies here the pieces left of the first 'o' and right of the last
		/// 'o'; GetSerialGlobal reads the right one.
		/// </summary>
		protected string m_strAccountLeft    = "";			// [aol] 口座番号の左側部。
		protected string m_strAccountRight   = "";			// [aor] 口座番号の右側部。
		/// <summary>
		/// The account field text as passed to AnalyzeAccountField, 'o' and 'a' letters included;
		/// CheckSerialNumber falls back to it as the account number when the check type is 2 and no
		/// account was found.
		/// </summary>
		protected string m_strAccountField   = "";			// [a] 口座番号文字列全体。
														// ([aol] + [aom] + [aor])

		/// <summary>
		/// <para>コンストラクタです。</para>
		/// </summary>
		public MICRDecoder_11116()
		{
		}
		
		/// <summary>
		/// <para>受け取ったデータの解析を行い、結果を保持します。</para>
		/// </summary>
		///
		/// <param name="strMICRData">
		/// 解析対象のデータ。
		/// </param>
		///
		/// <exception cref="MICRDecoderException">
		/// <para>データが null／空の場合、デリミタ'?'を含む場合、</para>
		/// <para>チェックデジットが一致しない場合に発生します。</para>
		/// </exception>
		public virtual void DecodeData(string strMICRData) 
		{
				// Every getter takes the same lock, so a read waits until a running decode has
				// finished.
				lock (this)
				{
					// 変数の初期化
					this.Reset();

					// Reset has already run, so after this or any later throw the getters return
					// cleared values, apart from the raw data once it has been stored below.
					if ((strMICRData == null) || (strMICRData.Equals("")))
					{
						// 渡された文字列が null／空の場合
						throw new MICRDecoderException(2);
					}

					//==========================================================================
					// 伝票トレーラ文字列を解析し、取引番号と金額を取得する
					//==========================================================================
					string sAccountField	= "";
					string sTransitField	= "";
					// Lowercasing lets uppercase T, O, A and D match the lowercase searches below;
					// each 'd' becomes '-' so it is split on and removed like any other dash.
					string strData			= strMICRData.ToLower();
					strData					= strData.Replace('d', '-');
					m_strRawData			= strData.ToString();
					// 渡された文字列内に、デリミタ'?'が一つでも存在する場合例外
					if(strData.IndexOf('?') != -1)
					{
						throw new MICRDecoderException(3); 
					}

					int	i = -1;
					// The line is split just after its last 't': "t123456789t1234o567890o" gives
					// transit "t123456789t" and account "1234o567890o". With no 't' the whole line
					// is the account field, and the empty transit field leaves the check type at
					// 99.
					i = strData.LastIndexOf("t");
					if(i != -1)
					{
						sTransitField	= strData.Substring(0, (i + 1));
						sAccountField	= strData.Substring(i + 1);
					}
					else
					{
						sAccountField	= strData.ToString();
					}
					// Order matters: AnalyzeTransitField sets m_bMoneyOrder and m_iCheckType,
					// which AnalyzeAccountField reads to decide where the serial comes from.
					this.AnalyzeTransitField(sTransitField);
					this.AnalyzeAccountField(sAccountField);

					m_strAccountNumber =  m_strAccountNumber.Trim();
					m_strAmount        =  m_strAmount.Trim();
					m_strBankNumber    =  m_strBankNumber.Trim();
					m_strEPC           =  m_strEPC.Trim();
					m_strSerialNumber  =  m_strSerialNumber.Trim();
					m_strTransitNumber =  m_strTransitNumber.Trim();

					// CheckSerialNumber runs before spaces and dashes are removed because it
					// splits on them; a split already made by FindSerialNumberSpecial is left as
					// it is.
					if (!m_bSpecial)
					{
						this.CheckSerialNumber();
					}

					// Every space and then every dash is dropped from each result, so "1234-56 78"
					// becomes "12345678".
					m_strAccountNumber  = DeleteChar(m_strAccountNumber, ' ');
					m_strAmount         = DeleteChar(m_strAmount, ' ');
					m_strBankNumber     = DeleteChar(m_strBankNumber, ' ');
					m_strEPC            = DeleteChar(m_strEPC, ' ');
					m_strSerialNumber   = DeleteChar(m_strSerialNumber, ' ');
					m_strTransitNumber  = DeleteChar(m_strTransitNumber, ' ');

					m_strAccountNumber  = DeleteChar(m_strAccountNumber, '-');
					m_strAmount         = DeleteChar(m_strAmount, '-');
					m_strBankNumber     = DeleteChar(m_strBankNumber, '-');
					m_strEPC            = DeleteChar(m_strEPC, '-');
					m_strSerialNumber   = DeleteChar(m_strSerialNumber, '-');
					m_strTransitNumber  = DeleteChar(m_strTransitNumber, '-');

					// Runs last, on the cleaned transit number; when enabled it may throw after
					// all fields have already been set.
					this.CheckDigit();
			}
		}

		/// <summary>
		/// <para>設定値を検証します。</para>
		/// </summary>
		///
		/// <param name="iSetting">
		/// 設定値。
		/// </param>
		///
		/// <exception cref="MICRDecoderException">
		/// <para>設定値に bit 0, 1 以外のビットが含まれる場合に発生します。</para>
		/// </exception>
		public virtual void SetSetting(int iSetting) 
		{
				lock (this)
				{
					// Any bit other than bits 0 and 1 set rejects the value, and nothing is
					// stored.
					int canSetting = -4;
					// With mask -4, values 0 to 3 pass, while 4, 8 or any negative value throw
					// code 2.
					if((iSetting & canSetting) != 0)
					{
						throw new MICRDecoderException(2);

					}
				}
		}

		/// <summary>
		/// <para>チェックデジットの有効/無効を設定します。</para>
		/// </summary>
		///
		/// <param name="iEnable">
		/// 0 または 1。
		/// </param>
		///
		/// <exception cref="MICRDecoderException">
		/// <para>渡された値が 0x00000000 ～ 0x00000001の範囲値以外の場合に発生します。</para>
		/// </exception>
		public virtual void SetDigitEnable(int iEnable) 
		{
				lock (this)
				{
					// -2 has every bit set except bit 0, so only 0 and 1 give zero here; 2 or -1
					// throw code 2 and leave the stored setting unchanged.
					int canEnable = -2;
					// 渡された値が 0x00000000 ～ 0x00000001の範囲値のいずれか
					if((iEnable & canEnable) != 0)
					{
						// 渡された値が 0x00000000 ～ 0x00000001の範囲値以外の場合
						throw new MICRDecoderException(2);

					}

					this.m_iDigitSetting = iEnable;

				}
		}

		/// <summary>
		/// <para>データの解析前に入力された生データを返します。</para>
		/// </summary>
		///
		/// <returns>
		/// 解析前の生データ
		/// </returns>
		public virtual string GetRawData() 
		{
				lock (this)
				{
					return m_strRawData;
				}
		}

		/// <summary>
		/// <para>口座番号を返します。</para>
		/// </summary>
		///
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
		/// <para>プロパティアマウントフィールドの値を返します。</para>
		/// </summary>
		///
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
		/// <para>プロパティ銀行コードフィールドの値を返します。</para>
		/// </summary>
		///
		/// <returns>
		/// 銀行コード
		/// </returns>
		public virtual string GetBankNumber() 
		{
				lock (this)
				{
					return m_strBankNumber;
				}
		}

		/// <summary>
		/// <para>プロパティ外部処理フィールドＮｏ．１の値を返します。</para>
		/// </summary>
		///
		/// <returns>
		/// <para>EPC外部処理符号（EPC記号フィールド）</para>
		/// </returns>
		public virtual string GetEPC() 
		{
				lock (this)
				{
					return m_strEPC;
				}
		}

		/// <summary>
		/// <para>プロパティシリアルナンバーフィールドの値を返します。</para>
		/// </summary>
		///
		/// <returns>
		/// <para>シリアルナンバー</para>
		/// </returns>
		public virtual string GetSerialNumber() 
		{
				lock (this)
				{
					return m_strSerialNumber;
				}
		}

		/// <summary>
		/// <para>プロパティ支店コードフィールドの値を返します。</para>
		/// </summary>
		///
		/// <returns>
		/// 支店コード
		/// </returns>
		public virtual string GetTransitNumber() 
		{
				lock (this)
				{
					return m_strTransitNumber;
				}
		}

		/// <summary>
		/// <para>データの形式を返します。プロパティチェックタイプの値を返します。</para>
		/// </summary>
		///
		/// <returns>
		/// チェックタイプ
		/// </returns>
		public virtual int GetCheckType() 
		{
				lock (this)
				{
					return m_iCheckType;
				}
		}

		/// <summary>
		/// <para>プロパティカントリーコードの値を返します。</para>
		/// </summary>
		/// <returns>
		/// カントリーコード
		/// </returns>
		public virtual int GetCountryCode() 
		{
				lock (this)
				{
					return m_iCountryCode;
				}
		}

		/// <summary>
		/// <para>変数を初期化します。</para>
		/// </summary>
		protected virtual void Reset()
		{
			m_strRawData = "";
			m_strAccountNumber = "";
			m_strAmount		   = "";
			m_strBankNumber	   = "";
			m_strEPC		   = "";
			m_strSerialNumber  = "";
			m_strTransitNumber = "";
			m_iCheckType	   = 99;
			m_iCountryCode	   = 99;

			m_bMoneyOrder	   = false;
			m_bSerialParse     = false;
			m_strAccountLeft   = "";		
			m_strAccountRight  = "";		
			m_strAccountField  = "";	
			m_bSpecial		   = false;		
		}

		/// <summary>
		/// <para>パラメータフィールドを解析します。</para>
		/// </summary>
		///
		/// <param name="strTransitField">
		/// パラメータフィールドを表す文字列。
		/// </param>
		///
		/// <remarks>
		/// <para>以下のプロパティを取得します。</para>
		/// <para>取得に関する詳細は各プロパティを参照して下さい。</para>
		/// <para>・支店コード</para>
		/// <para>・外部処理符号</para>
		/// <para>・シリアルナンバー</para>
		/// </remarks>
		protected virtual void AnalyzeTransitField(string strTransitField) 
		{
			// A line without 't' arrives here empty and returns before anything is set, leaving
			// check type 99 and the money-order flag off.
			if ((strTransitField == null) || strTransitField.Equals(""))
			{
				//****************************************************
				// パラメータフィールドが存在せず、
				// データフィールドのみが存在するので処理を終了する
				//****************************************************
				return;
			}
			
			// The transit number is first taken between the first two 't's: "1t123456789t" gives
			// "123456789".
			int iMICR = 0;
			// 支店コード
			m_strTransitNumber	= this.GetControlCodeMid(strTransitField, "t");
			// 支店コード・EPC外部処理符号
			string sResult	  = null;
			
			// The text before the first 't' becomes the EPC code if it holds exactly one digit;
			// with more digits it becomes the transit number, but only when nothing was found
			// between the 't's.
			sResult			  = this.GetControlCodeLeft(strTransitField, "t");
			iMICR			  = this.GetNumLength(sResult);
			if(iMICR == 1)
			{
					m_strEPC		  = sResult;
			}
			else if(iMICR > 1)
			{
					if (m_strTransitNumber.Equals(""))
					{
							m_strTransitNumber = sResult;
					}
			}

			//==========================================================================
			// チェックを実施し、判断する
			// 支店コードの5～8桁目が"0800"の場合、郵便為替小切手を示す
			//==========================================================================
			string strBank	 = m_strTransitNumber.ToString();
			string comp	 = "0800";
			strBank			 =	this.DeleteChar(strBank, ' ');
			strBank			 =	this.DeleteChar(strBank, '-');

			// Whenever the cleaned transit number has at least 8 characters, characters 5 to 8
			// (index 4, length 4) become the bank number. For "123408005" that is "0800", which
			// marks a money order, keeps the cleaned transit number and skips the serial search
			// below.
			if(strBank.Length >= 8)
			{
				m_strBankNumber = strBank.Substring(4,8-4);

				if (comp.Equals(m_strBankNumber))
				{
					m_strTransitNumber = strBank;
					m_bMoneyOrder = true;
					return;
				}
			}

			//==========================================================================
			// 郵便為替小切手の場合には追加の処理は実施しない
			// シリアルナンバーをパラメータフィールドから抽出し、桁数を判定する
			// 　桁数が３桁未満の場合       :シリアルナンバー無しと判定する
			// 　桁数が３桁以上の場合       :シリアルナンバー有りと判定する
			//==========================================================================
			// シリアルナンバー
			m_strSerialNumber	= this.GetControlCodeMid(strTransitField, "o");
			// The serial is taken between the first two 'o's of the transit field, or else from
			// before its first 'o'. For "t123456789t 1234o" the left part up to 'o' is cut at the
			// a/o/t letters and its last piece, " 1234", is kept.
			if (m_strSerialNumber.Equals(""))
			{
					m_strSerialNumber = this.GetControlCodeLeft(strTransitField, "o");
			}
			
			// Fewer than 3 digits counts as no serial and gives check type 1; 3 or more keeps the
			// serial and gives type 2, which stops the account field from supplying another
			// serial.
			iMICR = this.GetNumLength(m_strSerialNumber);
					
			// 桁数が３桁未満
			if (iMICR < 3)
			{
				//シリアルナンバー無し
				m_strSerialNumber = new StringBuilder("").ToString();
				m_iCheckType	  =	1;
			}
			else
			{	
			// 桁数が３桁以上
				//シリアルナンバーあり
				m_iCheckType = 2;
			}
		}
		
		/// <summary>
		/// <para>データフィールドを解析します。</para>
		/// </summary>
		///
		/// <param name="strAccountField">
		/// データフィールドを表す文字列。
		/// </param>
		///
		/// <remarks>
		/// <para>以下のプロパティを取得します。</para>
		/// <para>取得に関する詳細は各プロパティを参照して下さい。</para>
		/// <para>・口座番号</para>
		/// <para>・金額</para>
		/// <para>・シリアルナンバー</para>
		/// </remarks>
		protected virtual void AnalyzeAccountField(string strAccountField) 
		{
			if ((strAccountField == null) || strAccountField.Equals(""))
			{
				return;
			}

			string sAccount	= strAccountField;
			// For a money order only the text before the first 'o' of the account field is read,
			// as the serial; account and amount stay empty.
			if (m_bMoneyOrder)
			{
				// シリアルナンバー
				m_strSerialNumber	= this.GetControlCodeLeft(sAccount, "o");
				return;
			}
			
			string sAccHead = null;
			// 金額
			m_strAmount		= this.GetControlCodeMid(sAccount, "a");
			if (!m_strAmount.Equals(""))
			{
				int iAmt = sAccount.IndexOf('a');
				sAccHead	= sAccount.Substring(0, iAmt);
				sAccount = sAccHead + sAccount.Substring(sAccHead.Length + m_strAmount.Length + 2);
			}
		

			//==========================================================================
			// データフィールドを解析する
			//==========================================================================
			
			string sAccountLeft	   = null;
			string  sAccountMid	   = null;
			// Left is the text before the first 'o', mid lies between the first two 'o's, and
			// right is the text after the last 'o'. "1234o567890o" gives left "1234", mid "567890"
			// and right "".
			string sAccountRight   = null;

			// 口座番号（左側）
			sAccountLeft			= this.GetControlCodeLeft(sAccount, "o");
			// 口座番号（中央）
			sAccountMid				= this.GetControlCodeMid(sAccount, "o");
			// 口座番号（右側）
			sAccountRight			= this.GetControlCodeRight(sAccount, "o");

			m_strAccountLeft		= sAccountLeft;
			m_strAccountRight		= sAccountRight;
			m_strAccountField		= strAccountField;
			
			
			// 口座番号（中央）が存在する場合
			if (this.GetNumLength(sAccountMid) != 0)
			{
				// 口座番号設定
				m_strAccountNumber = sAccountMid;

				// Check type 2 means the transit field already gave a serial. Otherwise (type 1 or
				// 99) the serial is the left part if it has digits, or else the right part, which
				// CheckSerialNumber then narrows through m_bSerialParse.
				if (m_iCheckType != 2)
				{
					// 口座番号（左側）が存在する場合
					if (this.GetNumLength(sAccountLeft) != 0)
					{
						// シリアルナンバー設定（左側）
						m_strSerialNumber	= sAccountLeft;
					}
					else
					{
						// シリアルナンバー設定（右側）
						m_strSerialNumber	= sAccountRight;
						m_bSerialParse		= true;
					
					}
				}
			}
			else if (this.GetNumLength(sAccountLeft) != 0)
			{
				// With no digits in the middle part but some on the left, the left part is the
				// account, and the right part goes to FindSerialNumberSpecial for splitting.
				m_strAccountNumber = sAccountLeft;

				if (m_iCheckType != 2)
				{
					// シリアルナンバー設定（右側）
					m_strSerialNumber = sAccountRight;
					this.FindSerialNumberSpecial();
				}
			}
			else
			{
				// 口座番号設定
				m_strAccountNumber = sAccountRight;
			}
		}

		/// <summary>
		/// <para>シリアルナンバーを判定します。</para>
		/// </summary>
		///
		/// <remarks>
		/// <para>以下の処理を行います。シリアルナンバーの値は各プロパティを</para>
		/// <para>参照して下さい。</para>
		/// <para>・シリアルナンバー有り無しを判定</para>
		/// <para>・シリアルナンバーの精査</para>
		/// <para>・シリアルナンバーの補正</para>
		/// </remarks>
		protected virtual void CheckSerialNumber() 
		{
			// 郵便為替小切手の場合
			if (m_bMoneyOrder)
			{
				return;
			}
			// SerialNumberが3桁未満なら
			if (this.GetNumLength(m_strSerialNumber) < 3)
			{
				m_strSerialNumber = "";
			}
			

			//==========================================================================
			// 口座番号が空で、チェックタイプが2以外の場合は抜ける
			//==========================================================================
			if (m_strAccountNumber.Equals("") && (m_iCheckType != 2))
			{
				// With no account and no serial from the transit field, there is nothing to split,
				// so the serial is left as it is.
				return;
			}

			//==========================================================================
			// シリアルナンバーを空白で区切り、3文字以上の最初の部分を採用する
			//==========================================================================
			if (m_bSerialParse)
			{	
				// Keeps the first space-separated piece of 3 or more characters: "12 3456 78"
				// gives "3456". If no piece qualifies, the serial ends up empty.
				Tokenizer stk = new Tokenizer(m_strSerialNumber, " ");
				while (stk.HasMoreTokens())
				{
					m_strSerialNumber = stk.NextToken();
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
			//==========================================================================
			// シリアルナンバー空
			//==========================================================================
			if (m_strSerialNumber.Equals(""))
			{
				// FindSerialNumber then looks for a serial inside the account number itself.
				if (!m_strAccountNumber.Equals(""))
				{
					this.FindSerialNumber();
				}
			}
			//==========================================================================
			// シリアルナンバー有
			//==========================================================================
			else if (m_iCheckType != 2)
			{
				// If the account is at least 6 characters longer than the serial and begins or
				// ends with it, that copy is cut off. Serial "1234" and account "1234567890" (10 -
				// 4 = 6) leave the account "567890".
				int iL1 = m_strSerialNumber.Length;
				int iL2 = m_strAccountNumber.Length;

				if ((iL2 - iL1) >= 6)
				{
					if (m_strAccountNumber.StartsWith(m_strSerialNumber))
					{
						m_strAccountNumber = m_strAccountNumber.Substring(iL1);
					}
					else if (m_strAccountNumber.EndsWith(m_strSerialNumber))
					{
						m_strAccountNumber = m_strAccountNumber.Substring(0, iL2 - iL1);
					}
				}
			}

			//==========================================================================
			// チェックタイプが2で口座無し時の補正
			//==========================================================================
			if ((m_iCheckType == 2) && (m_strAccountNumber.Equals("")))
			{
				// When the transit field gave a serial but no account was found, the whole account
				// field text becomes the account number.
				m_strAccountNumber = m_strAccountField;
			}
		}
		
		/// <summary>
		/// <para>データフィールド内の数字の数を返します。</para>
		/// </summary>
		///
		/// <param name="strData">
		/// データフィールドを表す文字列。
		/// </param>
		///
		/// <returns>
		/// 数字の数
		/// </returns>
		protected virtual int GetNumLength(string strData) 
		{
			// Counts only the characters '0' to '9', wherever they appear, so "12 3-4" gives 4; a
			// null argument throws.
			int    iNumber	= 0;
			char   cData	= '\0';
			int    iLen	= strData.Length;

			for (int i = 0; i < iLen; i++)
			{
				cData = strData[i];

				if ((cData >= '0') && (cData <= '9'))
				{
					iNumber++;
				}
			}
			
			return iNumber;
		}
		
		/// <summary>
		/// <para> 指定された区切り文字より左の文字列を返します。</para>
		/// </summary>
		///
		/// <param name="strSource">
		/// スキャン対象の文字列。
		/// </param>
		/// <param name="strControlCode">
		/// 区切り文字。
		/// </param>
		///
		/// <returns>
		/// 区切り文字より左の文字列
		/// </returns>
		///
		/// <remarks>
		/// <para>指定された文字または文字列が、スキャン対象の
		/// 文字列内に含まれていない場合は「""」を返します。</para>
		/// </remarks>
		protected virtual string GetControlCodeLeft(string strSource, string strControlCode) 
		{
			string	th = "";
			int	n = 0;
				
			//区切り文字列の場所取得
			n = strSource.IndexOf(strControlCode);
				
			// Keeps the text before the first occurrence, then the last piece of it between any a,
			// o or t: "t123t 45o" with "o" gives " 45". If the delimiter is missing, the result is
			// an empty string.
			if(n != -1)
			{
				th = strSource.Substring(0, n);
				//制御文字 a/o/t で区切り、最後の部分を採用する
				Tokenizer stk = null;
				stk = new Tokenizer(th, "aot");
				while (stk.HasMoreTokens())
				{
					th = stk.NextToken();
				}
			}
			return th;
		}

		/// <summary>
		/// <para>指定された区切り文字より右の文字列を返します。</para>
		/// </summary>
		///
		/// <param name="strSource">
		/// スキャン対象の文字列。
		/// </param>
		/// <param name="strControlCode">
		/// 区切り文字。
		/// </param>
		///
		/// <returns>
		/// 区切り文字列より右の文字列
		/// </returns>
		///
		/// <remarks>
		/// <para>指定された文字または文字列が、スキャン対象の
		/// 文字列内に含まれていない場合は「""」を返します。</para>
		/// </remarks>
		protected virtual string GetControlCodeRight(string strSource, string strControlCode) 
		{
			string th = "";
			int	   n  = 0;
				
			//区切り文字列の場所取得(右から)
			n = strSource.LastIndexOf(strControlCode);
			
			// Keeps the text after the last occurrence, then its first piece between any a, o or
			// t: "12o345a6" with "o" gives "345".
			if(n != -1)
			{
				th = strSource.Substring(n + 1);
				//制御文字 a/o/t で区切り、最初の部分を採用する
				Tokenizer stk = null;
				stk = new Tokenizer(th, "aot");
				if (stk.HasMoreTokens())
				{
					th = stk.NextToken();
				}
			}
			return th;
		}
		
		/// <summary>
		/// <para>指定された２つの区切り文字の間の文字列を返します。</para>
		/// </summary>
		/// 
		/// <param name="strSource">
		/// スキャン対象の文字列。
		/// </param>
		/// <param name="strControlCode">
		/// 区切り文字。
		/// </param>
		/// 
		/// <returns>
		/// 区切り文字の間の文字列
		/// </returns>
		/// 
		/// <remarks>
		/// <para>指定された文字または文字列が、スキャン対象の</para>  
		/// <para>文字列内に2つ以上含まれていない場合は「""」を返します。</para>
		/// <para>区切り文字が3つ以上存在する場合は、最初と2番目の間を</para>
		/// <para>返します。</para>
		/// </remarks>
		protected virtual string GetControlCodeMid(string strSource, string strControlCode) 
		{
			string result = "";
			int	   start  = -1;
			int	   end = -1;
				
			//区切り文字列の場所取得(左から)
			start = strSource.IndexOf(strControlCode);
			
			// "t12t34t" with "t" gives "12", and "tt5" gives an empty string because the two
			// delimiters touch.
			if(start != -1)
			{
				end = strSource.IndexOf(strControlCode, (start + 1));
				if(end != -1)
				{
					result = strSource.Substring((start + 1), (end - (start + 1)));
				}
			}
			return result;
		}
		
		/// <summary>
		/// <para> 指定された文字をデータフィールド内から削除します。</para>
		/// </summary>
		///
		/// <param name="strSource">
		/// 対象の文字列。
		/// </param>
		/// <param name="cDelete">
		/// 削除対象の文字。
		/// </param>
		///
		/// <returns>
		/// <para>指定された文字が削除されたデータフィールド</para>
		/// <para>削除の必要がなければ渡された文字列がそのまま返ります。</para>
		/// </returns>
		protected virtual string DeleteChar(string strSource, char cDelete) 
		{
			Tokenizer stk			= null;
			StringBuilder sWork		= new StringBuilder();

			// Joining the pieces that Tokenizer yields around the character drops every
			// occurrence: "1-2-3" with '-' gives "123".
			stk = new Tokenizer(strSource, cDelete.ToString());
			while (stk.HasMoreTokens())
			{
				sWork.Append(stk.NextToken());
			}
			return sWork.ToString();
		}
		
		/// <summary>
		/// <para>シリアルナンバーの判定を行います。</para>
		/// </summary>
		///
		/// <remarks>
		/// <para>以下の処理を行います。</para>
		/// <para>　・口座番号内に存在するシリアルナンバーを検索</para>
		/// </remarks>
		protected virtual void FindSerialNumber() 
		{
			// 口座番号の長さ
			int iLength			= 0;
			// 口座番号中の数字の長さ
			int iAccLength		= 0;
			// シリアルナンバーの候補
			string sStr			= null;
			// 分割記号除いた長さ
			int iStrLength		= 0;

			iLength				= m_strAccountNumber.Length;
			iAccLength			= this.GetNumLength(m_strAccountNumber);

			Tokenizer stk		= null;
			// The account is split on spaces and dashes; the 'd' marks were turned into dashes in
			// DecodeData.
			stk					= new Tokenizer(m_strAccountNumber, " -");

			//２つ以上なら
			if (stk.Count != 1)
			{
				
				sStr			= stk.NextToken();
				iStrLength		= sStr.Length;
				// The first piece is taken as the serial if it has at least 3 characters and the
				// account still keeps at least 6 more digits. "1234 567890" has 10 digits, and 10
				// - 4 = 6, so the serial is "1234" and the account "567890", with the one
				// separator skipped.
				if (iStrLength >= 3 && ((iAccLength - iStrLength) >= 6))
				{
					m_strAccountNumber = m_strAccountNumber.Substring(iStrLength + 1);
					m_strSerialNumber  = sStr;
				}
				else
				{
					// Otherwise the last piece is tried with the same rule and cut from the end:
					// "567890 1234" gives serial "1234" and account "567890 ", whose trailing
					// space DecodeData removes later.
					while (stk.HasMoreTokens())
					{

						sStr = stk.NextToken();
					}

					iStrLength			= sStr.Length;
					if (iStrLength >= 3 && ((iAccLength - iStrLength) >= 6))
					{
						m_strAccountNumber = m_strAccountNumber.Substring(0, iLength - iStrLength);
						m_strSerialNumber  = sStr;
					}
				}
			}

			//==========================================================================
			// シリアルナンバーの候補が無い
			// かつ
			// 区切りの無い口座番号が１０桁以上の場合は、シリアルナンバーを先頭より４桁とする
			//==========================================================================
			if(m_strSerialNumber.Equals("")
				&& (m_strAccountNumber.IndexOf(" ") == -1)
				&& (m_strAccountNumber.IndexOf("-") == -1)
				&& ((iLength - 4) >= 6))
			{
				// When no serial was found, there is no separator and the account has at least 10
				// characters, the first 4 characters become the serial: "1234567890" gives serial
				// "1234" and account "567890".
				m_strSerialNumber = m_strAccountNumber.Substring(0, 4);
				m_strAccountNumber = m_strAccountNumber.Substring(4);
			}
		}
		
		/// <summary>
		/// <para>口座番号左側・右側に分かれた形式のシリアルナンバー解析を行います。</para>
		/// </summary>
		///
		/// <remarks>
		/// <para>以下の処理を行います。</para>
		/// <para>　・口座番号内に存在するシリアルナンバーを検索</para>
		/// </remarks>
		protected virtual void FindSerialNumberSpecial() 
		{
			// 判定
			m_bSpecial					= false;
			bool flag					= false;
			// バックアップ
			string strWorkSerialNumber	= null;
			string strWorkAccountNumber	= null;
			// ディミリタ検索用
			int iWork					= 0;
			string strWork				= null;

			// The original serial and account are kept so that either branch below can restore
			// them.
			strWorkSerialNumber			= m_strSerialNumber;
			strWorkAccountNumber		= m_strAccountNumber;
			      
			//==========================================================================
			// シリアルナンバーからスペース除去
			//==========================================================================
			Tokenizer stk				= null;
			// The serial is narrowed to its first space-separated piece of 3 or more characters,
			// or emptied if none qualifies.
			stk							= new Tokenizer(m_strSerialNumber, " ");
			while (stk.HasMoreTokens())
			{
				m_strSerialNumber = stk.NextToken();
				if (m_strSerialNumber.Length >= 3)
				{
					break;
				}
				else
				{
					m_strSerialNumber = "";
				}
			}

			//==========================================================================
			// シリアルナンバーが解析できたら
			//==========================================================================
			if (this.IsSerialNumber(m_strSerialNumber))
			{
				//==========================================================================
				// シリアルナンバーが口座番号に含まれていなかったら
				//==========================================================================
				if ((strWorkAccountNumber).IndexOf(m_strSerialNumber) == -1)
				{
					// A valid serial that does not appear inside the account is accepted as it is,
					// and m_bSpecial then makes DecodeData skip CheckSerialNumber.
					m_strAccountNumber = strWorkAccountNumber;
					m_bSpecial = true;
					return;
				}
				else
				{
					// If the account contains the serial, the originals are restored and the
					// digit-pattern checks further down decide.
					m_strAccountNumber = strWorkAccountNumber;
					m_strSerialNumber = strWorkSerialNumber;
				}
			}
			//==========================================================================
			// シリアルナンバーが解析できなかったら
			//==========================================================================
			else
			{
				//==========================================================================
				// シリアルナンバー=口座番号　として解析しなおす
				//==========================================================================
				m_strAccountNumber = strWorkAccountNumber;
				m_strSerialNumber = strWorkSerialNumber;

				// The right part is not a serial, so the account alone is split at its first dash,
				// or else at its first space. "1234-567890" gives serial "1234" and account
				// "567890"; with no separator the serial is emptied.
				strWork = m_strAccountNumber.Trim();
					// 分割
					iWork = strWork.IndexOf("-");
					// 空白での分割
					if (iWork == -1)
					{
						iWork = strWork.IndexOf(" ");
					}
					// 分割が存在した場合
					if (iWork != -1)
					{
						// 口座番号とシリアルナンバーの分割処理
						m_strSerialNumber = strWork.Substring(0, iWork);
						if (iWork < strWork.Length)
						{
							m_strAccountNumber = strWork.Substring(iWork + 1);
						}
					}
					// 分割がなかった
					else
					{
						// 口座番号そのまま
						m_strAccountNumber = strWork;
						m_strSerialNumber = "";
					}

					// 口座番号とシリアルナンバーが分割された
					m_bSpecial = true;
					return;
			}
			
			//==========================================================================
			// 口座番号が６桁以上時の処理
			//==========================================================================
			if (m_strAccountNumber.Length >= 6)
			{
				// '-'を探査
				strWork = this.GetControlCodeLeft(m_strAccountNumber, "-");
				// For accounts of 6 or more characters, exactly 4 digits before the first dash,
				// with only digits after it, are split off as the serial. Serial "1234" with
				// account "1234-567890" gives serial "1234" and account "567890". With no dash the
				// left part is empty and nothing changes.
				int ist = strWork.Length;
				string ss   = m_strAccountNumber.Substring(ist + 1);
				if (ist == 4 && this.GetNumLength(strWork) == 4 
					&& this.GetNumLength(ss) == ss.Length)
				{
					m_strSerialNumber	= strWork;
					m_strAccountNumber	= ss;
					flag				= true;
				}
			}
			
			//==========================================================================
			// 口座番号５桁以上＆シリアルナンバー３桁以上＆未補正
			// かつ
			// シリアルナンバー左３桁が数字＆口座番号左４桁が数字
			//==========================================================================
			if (m_strAccountNumber.Length >= 5 && m_strSerialNumber.Length >= 3
				&& !flag
				&& (this.GetNumLength(m_strSerialNumber.Substring(0, 3)) == 3)
				&& (this.GetNumLength(m_strAccountNumber.Substring(0, 4)) == 4))
			{
					// Reached when the serial starts with 3 digits and the account with 4. If the
					// account text before its first space is exactly 4 characters, the serial's
					// first three characters decide. A value from 0 to 9 makes the account's first
					// 4 characters the serial and drops them and the separator from the account;
					// any other value keeps only those 3 characters as the serial. Serial "005"
					// with account "1234 567890" gives serial "1234" and account "567890".
					strWork = this.GetControlCodeLeft(m_strAccountNumber, " ");
					string sss	=	this.GetControlCodeLeft(m_strSerialNumber, " ");
					
					// 口座番号の最初の区切りが４桁なら
					if (strWork.Length == 4)
					{
						// シリアルナンバーが３桁、
						// またはシリアルナンバーの最初の区切りが３桁なら
						if ((this.GetNumLength(m_strSerialNumber) == 3) 
							|| (this.GetNumLength(sss) == 3))
						{
							int	i = -1;
							try
							{
								i = System.Int32.Parse(m_strSerialNumber.Substring(0, 3));
							}
							catch
							{
							}

							if ((0 <= i) && (i <= 9))
							{
								m_strSerialNumber = m_strAccountNumber.Substring(0, 4);
								m_strAccountNumber = m_strAccountNumber.Substring(5);
							}
							else
							{
								m_strSerialNumber = m_strSerialNumber.Substring(0, 3);
							}

							// 補正済み
							flag = true;
						}
					}
			}

			// When neither correction applied, m_bSerialParse makes CheckSerialNumber narrow the
			// serial again.
			m_bSerialParse = !flag;
		}
		
		/// <summary>
		/// <para>チェックデジットの判定を行います。</para>
		/// </summary>
		///
		/// <remarks>
		/// <para>以下の処理を行います。</para>
		/// <para>　　・入力された支店番号データと算出結果を比較</para>
		/// </remarks>
		protected virtual void CheckDigit() 
		{
			// チェックデジット無効時の条件分岐
			if (m_iDigitSetting != 1)
			{
				return;
			}

			string sString					= null;
			int iCalculation				= 0;
			int iCheckDigit					= 0;

			// The digit count decides: only a transit number with exactly 9 digits is checked, and
			// any other length passes without a check.
			int iLegth						= this.GetNumLength(m_strTransitNumber);

			//スペースとハイフンを取り除く
			sString							= this.DeleteChar(m_strTransitNumber, ' ');
			sString							= this.DeleteChar(sString, '-');

			// 桁数が9ケタの場合
			if (iLegth == 9)
			{
				char	[] parse			= sString.ToCharArray();
				// Weights 3, 7 and 1 repeat over digits 1 to 8, and digit 9 is the check digit.
				// For "123456780" the sum is 3+14+3+12+35+6+21+56 = 150, and (10 - 150 % 10) % 10
				// = 0, which matches the final 0.
				for (int i = 0; i < 8; i += 3)
				{
					iCalculation += (parse[i] - '0') * 3;
					iCalculation += (parse[i + 1] - '0') * 7;
					//9桁のうち9桁目はチェックデジット
					if ((i + 2) == 8)
					{
						iCheckDigit = (parse[i + 2] - '0'); 
					}
					else
					{
						iCalculation += parse[i + 2] - '0';
					}
				}
				//チェックデジットの照合
				if (((10 - (iCalculation % 10)) % 10) != (iCheckDigit))
				{
					throw new MICRDecoderException(
						1, "CheckDigit Error!");
				}
			}
		}
				
		/// <summary>
		/// <para>入力データがシリアルナンバーかどうかを判定します。</para>
		/// </summary>
		///
		/// <param name="strCheckData">
		/// 対象となる入力データ。
		/// </param>
		///
		/// <returns>
		/// true シリアルナンバー false シリアルナンバーでない
		/// </returns>
		///
		/// <remarks>
		/// <para>以下の処理を行います。</para>
		/// <para> ・数字４桁以上 ⇒ シリアルナンバー</para>
		/// <para> ・数字３桁（１０以上） ⇒ シリアルナンバー</para>
		/// </remarks>
		protected virtual bool IsSerialNumber(string strCheckData) 
		{
			bool bResult = false;

			// Four or more digits anywhere make it a serial, "12 34" included.
			if(this.GetNumLength(strCheckData) >= 4)
			{
				bResult = true;
			}
			// Three digits count only if their value is 10 or more, so "005" is rejected.
			// Other characters among the first 3 mean it is not a serial.
			int iNum;
			if((this.GetNumLength(strCheckData) == 3) && int.TryParse(strCheckData.Substring(0, 3), out iNum) && iNum >= 10)
			{
				bResult = true;
			}
			return bResult;
		}

		/// <summary>
		/// Moves the account's first 4 characters into the returned serial, but only when the right
		/// part of the account field has digits and the account has no space or dash and at least
		/// 10 digits; otherwise it returns an empty string and changes nothing. Account
		/// "1234567890" gives "1234" and leaves "567890".
		/// </summary>
		protected virtual string GetSerialGlobal() 
		{
			int iSpace;
			int iDash;
			int iWork;

			// シリアルナンバー
			string strResult	=	"";
			// シリアルナンバーの桁数
			int iCount			=	4;

			iSpace		=	m_strAccountNumber.IndexOf(" ");
			iDash		=	m_strAccountNumber.IndexOf("-");
			iWork		=	this.GetNumLength(m_strAccountNumber);
			// 右側に数字が存在する場合
			if ((this.GetNumLength(m_strAccountRight) > 0)
				&& (iSpace == -1)
				&& (iDash == -1)
				&& ((iWork - iCount) >= 6))
			{
				strResult = m_strAccountNumber.Substring(0, iCount);
				m_strAccountNumber = m_strAccountNumber.Substring(iCount);
			}

			return strResult;
		}
	}
}
