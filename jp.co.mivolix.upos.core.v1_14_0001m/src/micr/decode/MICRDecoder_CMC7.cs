/*
 * Decodes a CMC7 MICR line in which the symbols / # = > ^ separate the fields. DecodeData
 * lowercases and trims the input, and stores as raw data a copy with those symbols mapped to
 * letters. It picks the Pay layout when the line ends in '/' or '#' and the Cash layout when it
 * ends in '='. Each layout walks backwards from the last delimiter, and CheckValue cuts, validates
 * and stores one field at a time, stopping at the first rejected field. Exceptions during this are
 * swallowed, so fields already stored stay readable through the locked getters.
 */
using System;

using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

///////////////////////////////////////////////////////////////////////////////
namespace jp.co.mivolix.upos.core.v1_14_0001m.micr.decode
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// <para>Title         : データデコードクラス(MICR CMC7専用)</para>
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	public class  MICRDecoder_CMC7 : BaseMICRDataDecoder
	{
		/// <summary>
		/// アマウント。
		/// </summary>
		protected const int MICR_PROPERTY_AMOUNT			= 1;

		/// <summary>
		/// 口座番号。
		/// </summary>
		protected const int MICR_PROPERTY_ACCOUNT_NUMBER		= 2;

		/// <summary>
		/// 銀行コード。
		/// </summary>
		protected const int MICR_PROPERTY_BACK_NUMBER			= 3;

		/// <summary>
		/// シリアルナンバー。
		/// </summary>
		protected const int MICR_PROPERTY_SERIAL_NUMBER		= 4;

		/// <summary>
		/// 支店コード。
		/// </summary>
		protected const int MICR_PROPERTY_TRANSIT_NUMBER		= 5;


		protected int    m_iDigitSetting;					// チェックデジットの有効/無効設定
		protected bool   m_bMoneyOrder;						// 郵便為替小切手制御
		protected bool   m_bSerialParse;					// シリアルナンバー切り出し
		/// <summary>
		/// The field parsing works on the text before the symbol replacement, not on this copy.
		/// </summary>
		protected string m_strRawData = "";
		protected string m_strAccountNumber  = "";
		protected string m_strAmount         = "";
		protected string m_strBankNumber     = "";
		protected string m_strEPC            = "";
		protected string m_strSerialNumber   = "";
		protected string m_strTransitNumber  = "";
		/// <summary>
		/// No method of this class assigns it, so it keeps its initial 99.
		/// </summary>
		protected int    m_iCheckType        = 99;		// チェックタイプ
		/// <summary>
		/// 4 at construction and after every Reset; nothing else in this class changes it.
		/// </summary>
		protected int    m_iCountryCode      = 4;		// カントリーコード

		/// <summary>
		/// <para>コンストラクタです。</para>
		/// </summary>
		public MICRDecoder_CMC7()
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
		/// <para>データが null／空の場合に発生します。</para>
		/// </exception>
		///
		/// <remarks>
		/// <para>解析中に発生した例外は無視されます。</para>
		/// </remarks>
		public virtual void DecodeData(string strMICRData) 
		{
				// Every getter takes the same lock, so a read waits until a running decode has
				// finished.
				lock(this)
				{
					// 変数の初期化
					this.Reset();
					
					// Reset runs first, so a null or empty input throws code 2 with all results
					// cleared.
					if ( (strMICRData == null) ||
						(strMICRData.Equals("")) )
					{
						// 渡された文字列が null／空の場合
						throw new MICRDecoderException(2);
					}

					//==========================================================================
					// 渡された文字列の解析を行う
					//==========================================================================
					string strData = strMICRData.ToLower();
					// Trimming lets EndsWith below see a final delimiter even when the input had
					// trailing spaces.
					strData = strData.Trim();
					// MICRデーターの取り出し
					string strChgData = strData;
					// 文字置換え
					strChgData = strChgData.Replace("/", "i");
					// "=12^3/" is stored as "a12r3i".
					strChgData = strChgData.Replace("#", "t");
					strChgData = strChgData.Replace("=", "a");
					strChgData = strChgData.Replace(">", "u");
					strChgData = strChgData.Replace("^", "r");
					// データ格納
					m_strRawData = strChgData;
				
					// A line ending in any other character stores only the raw data; any exception
					// from either layout is dropped, and the fields set before it remain.
					try
					{
						if(strData.EndsWith("/") || strData.EndsWith("#"))
						{
							// Payのデコードを行う
							this.AnalizePattern1(strData);
						}
						else if(strData.EndsWith("="))
						{
							// Cashのデコードを行う
							this.AnalizePattern2(strData);
						}
					}
					catch (System.Exception) 
					{
						//例外処理は行わない
						//canceledとすると、次データ処理有時に値が設定されない
					}
				}
		}

		/// <summary>
		/// <para>設定値を受け取ります。このクラスでは何も行いません。</para>
		/// </summary>
		///
		/// <param name="iSetting">
		/// 設定値。
		/// </param>
		public virtual void SetSetting(int iSetting) 
		{
		}

		/// <summary>
		/// <para>チェックデジットの有効/無効を受け取ります。このクラスでは何も行いません。</para>
		/// </summary>
		///
		/// <param name="iEnable">
		/// 有効/無効設定。
		/// </param>
		public virtual void SetDigitEnable(int iEnable) 
		{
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
			m_strRawData		= "";
			m_strAccountNumber  = "";
			m_strAmount			= "";
			m_strBankNumber		= "";
			m_strSerialNumber	= "";
			m_strTransitNumber	= "";
			m_iCountryCode		= 4;
		}

		/// <summary>
		/// <para>Payパターンのデータを解析します。</para>
		/// </summary>
		///
		/// <param name="strMICRData">解析対象のデータ。</param>
		/// <remarks>
		/// <para>以下のプロパティを取得する。</para>
		/// <para>取得に関する詳細は各プロパティを参照して下さい。</para>
		/// <para>・金額</para>
		/// <para>・口座番号</para>
		/// <para>・支店コード</para>
		/// <para>・シリアルナンバー</para>
		/// <para>・銀行コード</para>
		/// </remarks>
		protected void AnalizePattern1(string strMICRData)
		{
			//==========================================================================
			//以下の情報を取得する
			//１　データフィールド
			//２　パラメーターフィールド１
			//３　パラメーターフィールド２
			//４　パラメーターフィールド３
			//==========================================================================
			int iBegin				= 0;		// データ開始位置
			// Each field ends at the last occurrence of its closing symbol and starts after the
			// previous opening symbol, or at index 0 when there is none.
			// "=1234567=123456789012^1234567890/0000001000#" gives amount "0000001000", account
			// "1234567890", transit "123456789012", serial "1234567" and bank "123".
			int iEnd				= 0;		// データ終了位置

			// 最後の'#'がデータフィールドの終了部分
			if(strMICRData.EndsWith("#"))
			{
				iEnd = strMICRData.LastIndexOf("#");
				iBegin = strMICRData.LastIndexOf("/", iEnd - 1) + 1;
			
				//--------------------------------------------------------------------------
				// データフィールドの値をチェックし、金額を設定する
				//--------------------------------------------------------------------------
				if (!this.CheckValue(strMICRData, iBegin, iEnd, 
						MICR_PROPERTY_AMOUNT))
				{
					// A rejected field ends the layout here, and the fields to its left stay
					// empty.
					return;
				}
			}
			
			// 「/」がパラメーターフィールド１の終了部分
			iEnd       = strMICRData.LastIndexOf("/");
			// Without a '#' ending the amount step is skipped, the amount stays empty, and the
			// account is found directly from the last '/'.
			iBegin     = strMICRData.LastIndexOf("^", iEnd - 1) + 1;
			
			//--------------------------------------------------------------------------
			// パラメーターフィールド１を解析し、口座番号を設定する
			//--------------------------------------------------------------------------
			if (!this.CheckValue(strMICRData, iBegin, iEnd, 
					MICR_PROPERTY_ACCOUNT_NUMBER))
			{
				return;
			
			}
			


			// '^'がパラメーターフィールド２の終了部分
			iEnd       = strMICRData.LastIndexOf("^");
			iBegin     = strMICRData.LastIndexOf("=", iEnd - 1) + 1;

			//--------------------------------------------------------------------------
			// パラメーターフィールド２を解析し、支店コードを設定する
			//--------------------------------------------------------------------------
			if (!this.CheckValue(strMICRData, iBegin, iEnd, 
					MICR_PROPERTY_TRANSIT_NUMBER))
			{
				return;
			}
			
			
			// '='がパラメーターフィールド３の終了部分
			iEnd       = strMICRData.LastIndexOf("=");
			iBegin     = strMICRData.LastIndexOf("=", iEnd - 1) + 1;
			
			//--------------------------------------------------------------------------
			// パラメーターフィールド３を解析し、シリアルナンバーを設定する
			//--------------------------------------------------------------------------
			if (!this.CheckValue(strMICRData, iBegin, iEnd, 
					MICR_PROPERTY_SERIAL_NUMBER))
			{
				return;
			}
			

			// パラメーターフィールド３の前半を解析し、銀行コードを設定する
			int iSerial = m_strSerialNumber.Length;
			// The bank number is the first 3 characters of the serial, or all of it when shorter:
			// serial "12" gives bank "12".
			if (iSerial > 3)
			{
				iSerial=3;
			}
			m_strBankNumber	= m_strSerialNumber.Substring(0,iSerial);
		}
		
		/// <summary>
		/// <para>Cashパターンのデータを解析します。</para>
		/// </summary>
		///
		/// <param name="strMICRData">解析対象のデータ。</param>
		/// <remarks>
		/// <para>以下のプロパティを取得する。</para>
		/// <para>取得に関する詳細は各プロパティを参照して下さい。</para>
		/// <para>・シリアルナンバー</para>
		/// <para>・支店コード</para>
		/// </remarks>
		protected void AnalizePattern2(string strMICRData)
		{
			//==========================================================================
			//以下の情報を取得する
			//１　データフィールド(Cash用)
			//２　パラメーターフィールド１
			//==========================================================================

			int iBegin				=	0;		// データ開始位置
			int iEnd				=	0;		// データ終了位置

			//--------------------------------------------------------------------------
			// データフィールドの取得
			// 最後の'='がデータフィールドの終了部分
			//--------------------------------------------------------------------------
			iEnd	=	strMICRData.LastIndexOf("=");
			// "123456789012>1234567=" gives serial "1234567" (from after the last '>' up to the
			// last '='). It also gives transit "123456789012", which starts at index 0 because no
			// earlier '>' exists.
			iBegin	=	strMICRData.LastIndexOf(">", iEnd - 1) + 1;
			
			//--------------------------------------------------------------------------
			// データフィールドの値をチェックし、シリアルナンバーを設定する
			//--------------------------------------------------------------------------
			if (!this.CheckValue(strMICRData, iBegin, iEnd, 
				MICR_PROPERTY_SERIAL_NUMBER))
			{
				return;
			}
			
			//--------------------------------------------------------------------------
			// パラメーターフィールド１の取得
			// 最後の'>'がパラメーターフィールド１の終了部分
			//--------------------------------------------------------------------------
			iEnd	=	strMICRData.LastIndexOf(">");
			// The transit result is not checked here, since nothing else follows it.
			iBegin	=	strMICRData.LastIndexOf(">", iEnd - 1) + 1;
			

			//--------------------------------------------------------------------------
			// パラメーターフィールド１を解析し、支店コードを設定する
			//--------------------------------------------------------------------------
			this.CheckValue(strMICRData, iBegin, iEnd, 
				MICR_PROPERTY_TRANSIT_NUMBER);
		}

		/// <summary>
		/// <para>データの取得処理を行います。</para>
		/// </summary>
		///
		/// <param name="strMICRData">
		/// 抽出対象のデータ。
		/// </param>
		///
		/// <param name="iBegin">
		/// 抽出開始インデックス。
		/// </param>
		///
		///	<param name="iEnd">
		/// 抽出終了インデックス。
		/// </param>
		///
		/// <param name="iProperty">
		/// プロパティの値（データ種類）。
		/// </param>
		///
		/// <returns>
		/// 値を設定した場合 true
		/// </returns>
		///
		/// <remarks>
		/// <para>以下の処理を行います。取得に関する詳細は、各プロパティを参照して下さい。</para>
		/// <para>　・口座番号</para>
		/// <para>　・支店コード</para>
		/// <para>　・金額</para>
		/// <para>　・シリアルナンバー</para>
		/// </remarks>
		protected bool CheckValue (string strMICRData, int iBegin, int iEnd, int iProperty) 
		{
			if ((strMICRData == null) || (strMICRData.Length == 0))
			{
				return false;
			}
			
			// Negative or reversed bounds and unknown property codes return false and store
			// nothing. MICR_PROPERTY_BACK_NUMBER passes this test but has no case in the switch
			// below, so it also returns false.
			if ( (iBegin < 0) ||
				(iEnd < 0) ||
				(iEnd < iBegin) ||
				( (iProperty != MICR_PROPERTY_AMOUNT) &&
				(iProperty != MICR_PROPERTY_ACCOUNT_NUMBER ) &&
				(iProperty != MICR_PROPERTY_BACK_NUMBER ) &&
				(iProperty != MICR_PROPERTY_SERIAL_NUMBER ) &&
				(iProperty != MICR_PROPERTY_TRANSIT_NUMBER ) ) )
			{
				return false;
			}
			
			bool   iResult		= false;
			// The value stops before the delimiter at iEnd and is trimmed; equal bounds give an
			// empty string, which is stored and counts as success.
			string strTempValue	= strMICRData.Substring(iBegin, iEnd - iBegin);
			
			strTempValue		= strTempValue.Trim();
			
			// A value that still contains any of the five delimiter symbols is rejected.
			string []   strControlCode = {"/", "#", "=", ">", "^"};
			for (int i = 0; i < strControlCode.Length; i++)
			{
				if (strTempValue.IndexOf(strControlCode[i]) >= 0)
				{
					return false;
				}
			}
			
			switch (iProperty)
			{
				case MICR_PROPERTY_AMOUNT:
					// Maximum trimmed lengths are 16 for the amount, 19 for the account, 12 for
					// the transit number and 20 for the serial. A longer value leaves the field
					// unchanged and returns false, which stops the calling layout.
					if (strTempValue.Length <= 16)
					{
						m_strAmount	= strTempValue;
						iResult			= true;
					}
					break;
					
				case MICR_PROPERTY_ACCOUNT_NUMBER:
					if (strTempValue.Length <= 19)
					{
						m_strAccountNumber	= strTempValue;
						iResult			= true;
					}
					break;
						
				case MICR_PROPERTY_TRANSIT_NUMBER:
					if (strTempValue.Length <= 12)
					{
						m_strTransitNumber = strTempValue;
						iResult = true;
					}
					break;
												
				case MICR_PROPERTY_SERIAL_NUMBER:
					if (strTempValue.Length <= 20)
					{
						m_strSerialNumber	= strTempValue;
						iResult			= true;
					}
					break;
			}
			return iResult;
		}
	}
}
