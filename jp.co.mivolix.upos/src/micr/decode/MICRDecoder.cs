/*
 * Parses a MICR text line into transit, bank, amount, account, serial and EPC fields plus a check
 * type, and can verify a nine-digit check digit. DecodeData resets the fields, lowercases the
 * input, maps 'd' to '-', rejects '?', and splits at the last 't' into a transit part and an
 * account part. AnalyzeTransitField sets m_bMoneyOrder and m_iCheckType, which AnalyzeAccountField
 * and CheckSerialNumber read, so this order is required. Getters return the latest decode,
 * including the partial result an exception leaves.
 */
using System;
using System.Text;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.micr.decode
{
	public class MICRDecoder:BaseMICRDataDecoder
	{
		public MICRDecoder():base()
		{
		}

		/// <summary>
		/// MICRデータを解析します.
		/// </summary>
		/// <machine>
		/// InitializeValidationSetting()によって取得するMICR仕様書に依存します.
		/// </machine>
		public virtual void DecodeData(string strMICRData)
		{
			lock(this)
			{
				// Reset runs before the argument check, so even a rejected call clears the
				// previous result.
				Reset();

				//********* 引数チェック ********
				if( strMICRData == null || strMICRData.Equals(""))
				{
					throw new MICRDecoderException(MICRDecoderConst.ERROR_PARAM);
				}


				//******** 変数 *********
				string strAccountField = "";
				string strTransitField = "";
				// Lowercasing makes the control letters t, o, a and d case-insensitive; after the
				// replace, '-' stands for both an original 'd' and any dash.
				string strMICR = strMICRData.ToLower();

				//機種ごとのフォーマット変換
				strMICR = strMICR.Replace('d','-');

				//rawData取得
				m_strRawData = strMICR.ToString();

				//Rejectのチェック
				if( strMICR.IndexOf('?')!= -1 )
				{
					throw new MICRDecoderException(MICRDecoderConst.ERROR_DATA);
				}

				//トランジットフィールドとアカウントフィールドに分ける
				int iSeparator	= -1;

				// The transit part keeps the last 't', e.g. 't123456789t 1234o' gives transit
				// 't123456789t' and account ' 1234o'; with no 't' the whole line is parsed as the
				// account part.
				iSeparator = strMICR.LastIndexOf("t");
				if( iSeparator != -1 )
				{
					strTransitField = strMICR.Substring(0, iSeparator+1);
					strAccountField = strMICR.Substring(iSeparator+1);
				}
					//トランジットコードが取得できなかったらアカウントフィールドに全部入れてアカウントで解析する
				else
				{
					strAccountField = strMICR.ToString();
				}

				//******* トランジットフィールド解析 *********
				AnalyzeTransitField(strTransitField);


				//******* アカウントフィールド解析 *********
				AnalyzeAccountField(strAccountField);


				//設定
				m_strAccountNumber	= m_strAccountNumber.Trim();
				m_strAmount			= m_strAmount.Trim();
				m_strBankNumber		= m_strBankNumber.Trim();
				m_strEPC			= m_strEPC.Trim();
				m_strSerialNumber	= m_strSerialNumber.Trim();
				m_strTransitNumber	= m_strTransitNumber.Trim();

				// Serial checking runs after trimming but before spaces and dashes are removed,
				// because it splits on those separators.
				CheckSerialNumber();


				//スペースを削除
				m_strAccountNumber	= DeleteChar(m_strAccountNumber, ' ');
				m_strAmount			= DeleteChar(m_strAmount, ' ');
				m_strBankNumber		= DeleteChar(m_strBankNumber, ' ');
				m_strEPC			= DeleteChar(m_strEPC, ' ');
				m_strSerialNumber	= DeleteChar(m_strSerialNumber, ' ');
				m_strTransitNumber	= DeleteChar(m_strTransitNumber, ' ');

				//バーを消す
				m_strAccountNumber	= DeleteChar(m_strAccountNumber, '-');
				m_strAmount			= DeleteChar(m_strAmount, '-');
				m_strBankNumber		= DeleteChar(m_strBankNumber, '-');
				m_strEPC			= DeleteChar(m_strEPC, '-');
				m_strSerialNumber	= DeleteChar(m_strSerialNumber, '-');
				m_strTransitNumber	= DeleteChar(m_strTransitNumber, '-');

				// The digit check runs last on the cleaned transit number; its exception leaves
				// all parsed fields in place.
				CheckDigit();
			}
		}

		/// <summary>
		/// MICRDataの設定フラグをセットします.
		/// </summary>
		public virtual void SetSetting(int iSetting)
		{
			lock(this)
			{
				// 引数のチェック
				int ignores = ~(MICRDecoderConst.SETTING_DELETE_SPACE | MICRDecoderConst.SETTING_DELETE_BAR);
				// Any bit outside SETTING_DELETE_SPACE and SETTING_DELETE_BAR throws ERROR_PARAM,
				// e.g. 0x04 is rejected and 0x03 accepted.
				if( (iSetting & ignores) != 0)
				{
					throw new MICRDecoderException(MICRDecoderConst.ERROR_PARAM);
				}
			}
		}

		/// <summary>
		/// デジットチェックのフラグをセットします.
		/// </summary>
		public virtual void SetDigitEnable(int iEnable)
		{
			lock(this)
			{
				// 引数のチェック
				int ignores = ~(MICRDecoderConst.DIGIT_CHECK_ENABLE);
				// Only 0 and DIGIT_CHECK_ENABLE pass; the stored value decides whether CheckDigit
				// does anything.
				if( (iEnable & ignores) != 0)
				{
					throw new MICRDecoderException(MICRDecoderConst.ERROR_PARAM);
				}

				m_iDigitSetting = iEnable;
			}
		}

		/// <summary>
		/// 生データを取得します.
		/// </summary>
		public virtual string GetRawData()
		{
			lock(this)
			{
				return m_strRawData;
			}
		}

		/// <summary>
		/// 口座番号を取得します.
		/// </summary>
		public virtual string GetAccountNumber()
		{
			lock(this)
			{
				return m_strAccountNumber;
			}
		}

		/// <summary>
		/// 金額を取得します.
		/// </summary>
		public virtual string GetAmount()
		{
			lock(this)
			{
				return m_strAmount;
			}
		}

		/// <summary>
		/// 銀行コードを取得します.
		/// </summary>
		public virtual string GetBankNumber()
		{
			lock(this)
			{
				return m_strBankNumber;
			}
		}

		/// <summary>
		/// EPCを取得します.
		/// </summary>
		public virtual string GetEPC()
		{
			lock(this)
			{
				return m_strEPC;
			}
		}

		/// <summary>
		/// シリアル番号を取得します.
		/// </summary>
		public virtual string GetSerialNumber()
		{
			lock(this)
			{
				return m_strSerialNumber;
			}
		}

		/// <summary>
		/// トランジットナンバーを取得します.
		/// </summary>
		public virtual string GetTransitNumber()
		{
			lock(this)
			{
				return m_strTransitNumber;
			}
		}

		/// <summary>
		/// タイプを取得します.
		/// </summary>
		public virtual int GetCheckType()
		{
			lock(this)
			{
				return m_iCheckType;
			}
		}

		/// <summary>
		/// 国コードを取得します.
		/// </summary>
		public virtual int GetCountryCode()
		{
			lock(this)
			{
				return m_iCountryCode;
			}
		}

		/// <summary>
		/// クラス変数を全てリセットします.
		/// </summary>
		protected virtual void Reset()
		{
			//******* 変数 *************
			m_strRawData			= "";
			m_strAccountNumber		= "";
			m_strAmount				= "";
			m_strBankNumber			= "";
			m_strEPC				= "";
			m_strSerialNumber		= "";
			m_strTransitNumber		= "";
			// The check type stays 99 when the transit part is empty or the money-order path is
			// taken, since only the serial test in AnalyzeTransitField sets 1 or 2.
			m_iCheckType			= 99;
			m_iCountryCode			= 99;

			// These flags carry state between the analysis steps of one decode, so each call must
			// clear them.
			m_bMoneyOrder			= false;
			m_bSerialParse			= false;
		}
		
		/// <summary>
		/// トランジットフィールドを解析します.
		/// </summary>
		/// <machine>
		/// InitializeValidationSetting()によって取得するMICR仕様書に依存します.
		/// </machine>
		/// <param name="strTransitField">取得したフィールド</param>
		protected virtual void AnalyzeTransitField(string strTransitField)
		{
			if( strTransitField == null || strTransitField.Equals(""))
			{
				//トランジットフィールドなければ終了
				return;
			}
		
			//****** 変数 *********
			int iNumLength = 0;


			//****** トランジットフィールドを解析 ********

			//トランジット番号取得
			m_strTransitNumber = GetControlCodeMid( strTransitField, "t");

			//トランジットフィールドでt以下の部分
			//　口座番号-EPCの文字列と口座番号が入っていれば口座番号がEPC
			string strTempString	= null;
			// The transit number is now the text between the first two 't's; the last piece before
			// the first 't' (split on a, o, t) is taken as the EPC if it has exactly one digit, or
			// as the transit number if that is empty and the piece has several digits.
			strTempString = GetControlCodeLeft( strTransitField, "t");
			iNumLength = GetNumLength( strTempString);

			//アメリカ系トランジットコードに存在するアカウントフィールドで、口座番号がコントロール文字で囲まれておらず、
			//EPCの部分にアカウント番号が入っているケースに対応
			
			if( iNumLength == 1)
			{
				m_strEPC = strTempString;
			}
			else if(iNumLength > 1 && m_strTransitNumber.Equals( "") == true)
			{
				//EPCが先頭にないか、あるいはコントロールコードがない時
				m_strTransitNumber = strTempString;
			}

			
			string strCheckCode1 = m_strTransitNumber.ToString();
			string strMCode = "00800";

			strCheckCode1.Trim();
			
			//余分な区切り文字を削除
			strCheckCode1 = DeleteChar(strCheckCode1,' ');
			strCheckCode1 = DeleteChar(strCheckCode1,'-');

			// A cleaned transit number of at least 8 characters gives characters 3 to 7 as the
			// bank number, e.g. '123456789' gives '45678'; 00800 selects the money-order path,
			// which keeps the full transit number and skips serial and check-type detection.
			if(strCheckCode1.Length >= 8)
			{
				//パターン１のとき
				m_strBankNumber = strCheckCode1.Substring(3, 5);
				
				if(strMCode.Equals(m_strBankNumber))
				{
					//マネーオーダー
					m_strTransitNumber = strCheckCode1;
					m_bMoneyOrder = true;
					return;
				}
			}

			//------------------------------
			//orがあればアメリ国独自フォーマット
			//----------------------------------
			//シリアル番号取得
			m_strSerialNumber = GetControlCodeMid( strTransitField, "o");

			//oで囲まれていなければoの前をシリアル番号とする
			if( m_strSerialNumber.Equals("") == true )
			{
				// The serial is the text between the first two 'o's, or failing that the last
				// piece before the first 'o'.
				m_strSerialNumber = GetControlCodeLeft( strTransitField, "o");
			}

			iNumLength = GetNumLength(m_strSerialNumber);

			//フォーマットチェック
			if( iNumLength < 3 )
			{
				//シリアル番号なし
				m_strSerialNumber = new StringBuilder("").ToString();
				// Fewer than three digits means no serial and type 1; type 2 later stops
				// AnalyzeAccountField from setting the serial and CheckSerialNumber from trimming
				// it out of the account.
				m_iCheckType		= 1;
				return;
			}
			
			//シリアルナンバーがあったら、アメリカ金融フォーマット２
			m_iCheckType					= 2;
		}	
		
		/// <summary>
		/// アカウントフィールドを解析します.
		/// </summary>
		/// <machine>
		/// InitializeValidationSetting()によって取得するMICR仕様書に依存します.
		/// </machine>
		/// <param name="strAccountField">取得したフィールド</param>
		protected virtual void AnalyzeAccountField(string strAccountField)
		{
			if(strAccountField == null || strAccountField.Equals( ""))
			{
				return;
			}

			// On the money-order path the account part only supplies the serial, the last piece
			// before its first 'o'.
			string strWorkData	= strAccountField;

			//アメリカマネーオーダー
			if( m_bMoneyOrder == true )
			{
				//シリアル番号取得
				m_strSerialNumber = GetControlCodeLeft( strWorkData, "o");
				return;
			}

			string strAccountNumber1 = null;

			//フォーマット解析
			//aで挟まれた部分は金額なので先に取得
			m_strAmount = GetControlCodeMid( strWorkData, "a");
			if(m_strAmount.Equals("") == false)
			{
				// An amount is cut out along with both 'a' markers, e.g. '123o456oa0000012345a'
				// becomes '123o456o' with amount '0000012345'.
				int iPos		= strWorkData.IndexOf('a');
				strAccountNumber1	= strWorkData.Substring(0, iPos);
				
				//金額部分を取り除く
				strWorkData = strAccountNumber1 + strWorkData.Substring((strAccountNumber1.Length + m_strAmount.Length+2));
			}

			string strAccountNumber2	= null;
			string strAccountNumber3	= null;
			string strAccountNumber4	= null;
			
			//oの前の部分
			strAccountNumber2		= GetControlCodeLeft( strWorkData, "o");

			//ooの囲み部分とoの後ろの部分
			strAccountNumber3		= GetControlCodeMid( strWorkData, "o");
			// The three parts are the piece before the first 'o', the text between the first two,
			// and the first piece after the last; for '123o456o' they are '123', '456' and ''.
			strAccountNumber4		= GetControlCodeRight( strWorkData, "o");

			//シリアル番号のチェック
			if( GetNumLength( strAccountNumber3 ) != 0 )
			{
				// A middle part with digits is the account number; in that example '456' is the
				// account and, unless the type is 2, '123' is the serial.
				m_strAccountNumber = strAccountNumber3;
				
				//フォーマットチェックが通ってればシリアル番号を見ない
				if( m_iCheckType != 2 )
				{
					if( GetNumLength( strAccountNumber2 ) != 0)
					{
						m_strSerialNumber = strAccountNumber2;
					}
					else
					{
						m_strSerialNumber = strAccountNumber4;
						// With nothing before the first 'o', the trailing part becomes the serial
						// and is flagged so that CheckSerialNumber picks its first space-separated
						// piece of 3 or more characters.
						m_bSerialParse = true;
					}
				}
			}
			else
			{
				if( GetNumLength( strAccountNumber2 ) != 0)
				{
					m_strAccountNumber = strAccountNumber2;

					//フォーマットチェックが通ってたらやらない
					if( m_iCheckType != 2)
					{
						if( GetNumLength( strAccountNumber4 ) != 0)
						{
							m_strSerialNumber = strAccountNumber4;

							//シリアル番号取得関数実行
							FindSerialNumberSpecial();

							return;
						}
					}
				}
				else
				{
					// With no digits before or between the 'o's, the trailing part becomes the
					// account and no serial is set.
					m_strAccountNumber = strAccountNumber4;
				}
			}
		}

		/// <summary>
		/// シリアル番号を解析します.
		/// </summary>
		///  <machine>
		/// InitializeValidationSetting()によって取得するMICR仕様書に依存します.
		/// </machine>
		protected virtual void CheckSerialNumber()
		{
			//マネーオーダー処理通ってたら終了
			if(m_bMoneyOrder == true)
			{
				return;
			}

			//3桁未満ならでたらめ
			if( GetNumLength( m_strSerialNumber) < 3 )
			{
				// This runs before the account check, so a short serial is cleared even when there
				// is no account number.
				m_strSerialNumber = "";
			}

			//アカウントナンバーなければ終了
			if( m_strAccountNumber.Equals("") == true)
			{
				return;
			}

			//シリアル番号をスペースで区切って3桁以上のものを探す
			if( m_bSerialParse == true)
			{
				Tokenizer objTokenizer;
				// Keeps the first space-separated piece of at least 3 characters, e.g. '12 3456
				// 78' gives '3456'; if every piece is shorter, the serial becomes empty.
				objTokenizer = new Tokenizer( m_strSerialNumber, " ");
				while( objTokenizer.HasMoreTokens() )
				{
					m_strSerialNumber = objTokenizer.NextToken();
					if( m_strSerialNumber.Length >= 3)
					{
						break;
					}
					m_strSerialNumber = "";
				}
			}

			//シリアル番号が入っていなければ口座番号から探す
			if( m_strSerialNumber.Equals("") == true)
			{
				// With no serial yet, FindSerialNumber tries to split one off the account number.
				FindSerialNumber();
				return;
			}
	
			//*****アメリカ国独自フォーマット2のチェック*****
			
			//シリアル番号あったらフォーマットチェックあり
			if( m_iCheckType != 2)
			{
				int iSerialLength		= m_strSerialNumber.Length;
				int iAccountLength	= m_strAccountNumber.Length;
				
				// The serial is stripped only when the account is at least 6 characters longer,
				// e.g. account '12345678901' with serial '1234' gives '5678901'.
				if(iAccountLength - iSerialLength >= 6)
				{
					if( m_strAccountNumber.StartsWith(m_strSerialNumber))
					{
						//口座番号の前にシリアル番号あるフォーマット
						m_strAccountNumber	= m_strAccountNumber.Substring(iSerialLength);
						return;
					}
					else if( m_strAccountNumber.EndsWith(m_strSerialNumber))
					{
						//口座番号の後ろにシリアル番号あるフォーマット
						m_strAccountNumber	= m_strAccountNumber.Substring(0, iAccountLength - iSerialLength);
					}
				}
			}
		}
		
		/// <summary>
		/// <code>控除された桁数を取得する</code>
		/// </summary>
		/// <param name="strData">一字ずつ調べる文字列</param>
		/// <returns>コントロール文字を除いた、数字だけの個数</returns>
		protected virtual int GetNumLength( string strData)
		{
			char	chwData;										//最小単位
			int		iNumL	= 0;									//数字長
        
			//分解して調べて行きます
			for ( int i=0, cChar = strData.Length; i < cChar; i++ )
			{
				// Only the ASCII digits 0 to 9 are counted, e.g. 't12-3 4' gives 4; null input
				// throws.
				chwData = strData[i];
				if ( chwData >= '0' && chwData <= '9')
				{
					iNumL ++;
				}
			}
			return( iNumL);										// 合計数を返す
		}


		/// <summary>
		/// <code>コントロールコードで囲ったもののうち、左のコントロールコードにより分離された、左のものを取得する</code>
		/// </summary>
		/// <param name="strSource">入力文字列</param>
		/// <param name="strControlCode">コントロールコード</param>
		/// <returns>コントロールコードによって分離された左部分</returns>
		protected virtual string GetControlCodeLeft(string strSource, string strControlCode)
		{
			string	strRtn = "";
			int iPos = 0;
			
			// Takes the text before the first occurrence and keeps its last piece after splitting
			// on a, o and t, e.g. 'a12a 345o' with 'o' gives ' 345'; returns empty when the code
			// is absent.
			iPos = strSource.IndexOf( strControlCode);
			if( iPos != -1 )
			{
				strRtn = strSource.Substring(0, iPos);

				Tokenizer objTokenizer;
				objTokenizer = new Tokenizer( strRtn, "aot");
				while( objTokenizer.HasMoreTokens() )
				{
					strRtn	= objTokenizer.NextToken();
				}
			}
			
			return( strRtn); 
		}
		
		/// <summary>
		/// <code>コントロールコードで囲ったもののうち、左のコントロールコードにより分離された、右のものを取得する</code>
		/// </summary>
		/// <param name="strSource">入力文字列</param>
		/// <param name="strControlCode">コントロールコード</param>
		/// <returns>コントロールコードによって分離された右部分</returns>
		protected virtual string GetControlCodeRight(string strSource, string strControlCode)
		{
			string	strRtn = "";
			int iPos = 0;
			
			// Unlike GetControlCodeLeft, uses the last occurrence and keeps the first piece after
			// it, e.g. '12o345a67' with 'o' gives '345'.
			iPos = strSource.LastIndexOf( strControlCode);
			if( iPos != -1 )
			{
				strRtn = strSource.Substring(iPos+1);

				Tokenizer objTokenizer;
				objTokenizer = new Tokenizer( strRtn, "aot");
				if( objTokenizer.HasMoreTokens() )
				{
					strRtn	= objTokenizer.NextToken();
				}
			}
			
			return( strRtn);
		}

		/// <summary>
		/// <code>コントロールコードで囲ったもののうち、左のコントロールコードにより分離された、中のものを取得する</code>
		/// </summary>
		/// <param name="strSource">入力文字列</param>
		/// <param name="strControlCode">コントロールコード</param>
		/// <returns>コントロールコードによって分離された中部分</returns>
		protected virtual string GetControlCodeMid(string strSource, string strControlCode)
		{
			string	strRtn			= "";
			int iPos1				= -1;
			int iPos2				= -1;

			// Returns the text between the first and second occurrence, or empty when there are
			// fewer than two, e.g. 'o12o34o' with 'o' gives '12'.
			iPos1	= strSource.IndexOf( strControlCode);
			if( iPos1 != -1 )
			{
				iPos2	= strSource.IndexOf( strControlCode, iPos1+1);
				if( iPos2 != -1 )
				{
					strRtn = strSource.Substring(iPos1+1, iPos2 - (iPos1+1));
				}
			}
			
			return( strRtn);
		}

		/// <summary>
		/// <code>文字列を削除する</code>
		/// </summary>
		/// <param name="strSource">入力文字列</param>
		/// <param name="cDelete">削除する文字</param>
		/// <returns>削除した結果の文字列</returns>
		protected virtual string DeleteChar(string strSource, char cDelete)
		{
			Tokenizer			objTokenizer;
			StringBuilder		strResult = new StringBuilder();

			//指定文字を削除
			objTokenizer = new Tokenizer( strSource, cDelete.ToString());
			while( objTokenizer.HasMoreTokens() == true)
			{
				strResult.Append(objTokenizer.NextToken());
			}

			return strResult.ToString();
		}
		
		/// <summary>
		/// <code>アメリカ国独自フォーマット2のシリアル番号を探す</code>
		/// </summary>
		protected virtual void FindSerialNumber()
		{
			//変数
			int		iLen		= 0;
			int		iNumLen		= 0;
			string	strNum		= null;
			int		iSerialLen	= 0;

			//最初の長さと文字列の長さ
			iLen					= m_strAccountNumber.Length;
			iNumLen					= GetNumLength( m_strAccountNumber);

			//スペースやバーで分割する
			Tokenizer	objTokenizer;
			objTokenizer		= new Tokenizer( m_strAccountNumber, " -");
			// With more than one piece after splitting on spaces and dashes, the first and then
			// the last piece are tried as a serial of at least 3 characters that leaves at least 6
			// digits.
			if( objTokenizer.Count != 1 )
			{
				//先頭の要素をシリアル番号として調べる
				strNum			= objTokenizer.NextToken();
				iSerialLen		= strNum.Length;

				// Example: '1234 567890123' has 13 digits, so with first piece '1234' the rest has
				// 9 and the split gives serial '1234' and account '567890123'.
				if( iSerialLen >= 3 && (iNumLen - iSerialLen) >= 6 )
				{
					// 先頭が正しいシリアル番号、残りをアカウント番号とする
					m_strAccountNumber	= m_strAccountNumber.Substring( iSerialLen+1);
					m_strSerialNumber		= strNum;
				}
				else
				{
					//先頭で見つからない時は最後の要素を調べる
					while( objTokenizer.HasMoreTokens() )
					{
						strNum			= objTokenizer.NextToken();
					}
					iSerialLen			= strNum.Length;

					if( iSerialLen >= 3 && (iNumLen - iSerialLen) >= 6 )
					{
						// Only the serial's length is cut from the end, so the separator before it
						// stays in the account until DecodeData removes spaces and dashes.
						m_strAccountNumber	= m_strAccountNumber.Substring(0,iLen - iSerialLen);
						m_strSerialNumber		= strNum;
					}
				}
			}

			//区切りがなければ先頭4桁をシリアル番号とする
			if( (m_strSerialNumber).Equals( "") == true &&
				m_strAccountNumber.IndexOf(" ") == -1 &&
				m_strAccountNumber.IndexOf("-") == -1 &&
				(iLen - 4 >= 6 ))
			{
				// With no separator and at least 10 characters, the first 4 become the serial,
				// e.g. '1234567890' gives '1234' and '567890'.
				m_strSerialNumber = m_strAccountNumber.Substring(0, 4);
				m_strAccountNumber = m_strAccountNumber.Substring(4);
			}
		}

		/// <summary>
		/// <code>アメリカ国独自フォーマットのシリアル番号を探す</code>
		/// </summary>
		protected virtual void FindSerialNumberSpecial()
		{
			bool	bSetSerial	= false;
			string	strTemp1	= null;
			string	strTemp2	= null;
			int		iLength		= 0;

			//マイナス以下が4桁のシリアル番号
			if (m_strAccountNumber.Length >= 6 ) 
			{
				// First rule: exactly 4 digits before the first '-' and only digits after it, e.g.
				// '1234-567890' gives serial '1234' and account '567890'.
				strTemp1			= GetControlCodeLeft(m_strAccountNumber,"-");
				iLength				= strTemp1.Length;
				strTemp2			= m_strAccountNumber.Substring(iLength+1);

				if (	iLength					== 4			&&
						GetNumLength( strTemp1	) == iLength	&&
						GetNumLength( strTemp2	) == strTemp2.Length ) 
				{
					m_strSerialNumber		= strTemp1;
					m_strAccountNumber		= strTemp2;
					bSetSerial				= true;
				}
			}

			// Second rule, tried only when the first did not match: with a 3-digit serial and an
			// account starting with 4 digits and a space, a serial of 0 to 9 takes the account's
			// first 4 characters. Otherwise the serial is cut to 3 characters. No match sets
			// m_bSerialParse.
			if (	m_strAccountNumber.Length >= 5			&& 
					m_strSerialNumber.Length  >= 3			&&
					bSetSerial				== false		&&
					GetNumLength( m_strSerialNumber.Substring(0,3)	) == 3 &&
					GetNumLength( m_strAccountNumber.Substring(0,4)	) == 4 ) 
			{
				strTemp2	= GetControlCodeLeft(m_strAccountNumber," ");
				strTemp1	= GetControlCodeLeft(m_strSerialNumber," ");
				if (strTemp2.Length == 4) 
				{
					if (GetNumLength(m_strSerialNumber) == 3 || GetNumLength(strTemp1) == 3 ) 
					{
						int iNum = -1;
						try
						{
							iNum = int.Parse( m_strSerialNumber.Substring( 0, 3));
						}
						catch
						{
						}
						
						if( (0 <= iNum) && (iNum <= 9))
						{
							m_strSerialNumber		= m_strAccountNumber.Substring(0,4);
							m_strAccountNumber		= m_strAccountNumber.Substring(5);
						}
						else
						{
							m_strSerialNumber		= m_strSerialNumber.Substring(0,3);
						}

						bSetSerial				= true;
					}
				}
			}
			//シリアル番号が見つからなければ再解析する
			m_bSerialParse = !bSetSerial;
		}

		/// <summary>
		/// デジットチェックを行う.
		/// </summary>
		protected virtual void CheckDigit()
		{
			//デジット関係の処理をやる設定になってないなら処理をしない
			if( m_iDigitSetting != MICRDecoderConst.DIGIT_CHECK_ENABLE)
			{
				return;
			}		

			//*********** 変数 ***********
			string strCheckData		= null;
			int iTotal			= 0;
			int iDigit			= 0;

			//長さを調べる
			int iLen				= GetNumLength(m_strTransitNumber);

			//余分なバーとスペースを削除
			strCheckData			= DeleteChar(m_strTransitNumber,' ');
			strCheckData			= DeleteChar(strCheckData,'-');

			//9桁なら処理開始
			if(iLen == 9)
			{
				// Weights 3, 7 and 1 repeat over the first 8 digits and the 9th is the check
				// digit; for 123456780 the total is 150, so (10 - 0) % 10 = 0 matches.
				char[] achTemp	= strCheckData.ToCharArray();
				for(int i=0; i<8; i+=3)
				{
					iTotal += (achTemp[i] - '0')*3;
					iTotal += (achTemp[i+1] - '0')*7;
					if(i+2 == 8)
					{
						iDigit = achTemp[i+2] - '0';
					}
					else
					{
						iTotal += achTemp[i+2] - '0';
					}
				}
				if((10-(iTotal%10))%10 != iDigit)
				{
					throw new MICRDecoderException(MICRDecoderConst.ERROR_DIGIT,"CheckDigit Error!");
				}
			}
		}

		/// <summary>
		/// Starts at 0, so digit checking stays off until SetDigitEnable(DIGIT_CHECK_ENABLE).
		/// </summary>
		protected int m_iDigitSetting;
		/// <summary>
		/// Set when the bank number is 00800; it makes AnalyzeAccountField and CheckSerialNumber
		/// take their short paths.
		/// </summary>
		protected bool m_bMoneyOrder;
		/// <summary>
		/// When set, CheckSerialNumber splits the serial on spaces and keeps its first long enough
		/// piece.
		/// </summary>
		protected bool m_bSerialParse;

		//******* フィールド *********
		protected string m_strRawData = "";
		protected string m_strAccountNumber= "";
		protected string m_strAmount= "";
		protected string m_strBankNumber= "";
		protected string m_strEPC= "";
		protected string m_strSerialNumber= "";
		protected string m_strTransitNumber= "";
		protected int m_iCheckType = 99;
		protected int m_iCountryCode = 99;
	}
}
