/*
 * Builds printer byte commands that select a character table, an international character value and
 * a kanji mode. SetCommandCodepage and SetCommandInternationalChar each accept only an empty
 * string or one fixed command prefix and store it. The Get methods emit bytes only when that
 * prefix was stored, and return an empty array otherwise. GetCommandCodepage maps a code page
 * number to a table byte and international values, then calls GetCommandInternationalChar, so its
 * output also depends on the international prefix setting.
 */
using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
	/// 文字コードに関する共通クラス
	/// </summary>
	public class CommonCharacterCode
	{
		/// <summary>
		/// 文字コードなどのデータ
		/// </summary>
		protected String m_strCodePage = "";

		/// <summary>
		/// 国際文字のデータ
		/// </summary>
		protected String m_strInternationalChar = "";


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CommonCharacterCode()
		{
		}


		/// <summary>
		/// 文字コード系のコマンドを所得する。
		/// </summary>
		/// <param name="strNewCommand"></param>
		public virtual void SetCommandCodepage(String strNewCommand)
		{
			if (strNewCommand == null)
			{
				strNewCommand = "";
			}
			// The field is cleared before validation, so a rejected value erases the previous
			// setting instead of keeping it.
			m_strCodePage = "";
			if (strNewCommand.Equals("") ||
				strNewCommand.Equals("\u001Bt"))
			{
				m_strCodePage = strNewCommand;
				return;
			}

			throw new IllegalParameterException(
				-1,
				"Illegal value was set in setCommandCodepage.");
		}


		/// <summary>
		/// 文字コードに関するコードを所得する。
		/// </summary>
		/// <param name="iCodepage">文字コード</param>
		/// <param name="bKanjiFont">漢字フォントであるか否か</param>
		/// <param name="bInternationalCharSet">国際文字コードなどのコマンドを使用するか否か</param>
		/// <returns>文字コードに関するコマンド</returns>
		public virtual byte[] GetCommandCodepage(int iCodepage, bool bKanjiFont, bool bInternationalCharSet)
		{
			byte[] just_return = new byte[0];
			ByteArray byteArray = new ByteArray();

			// With the default empty prefix nothing is generated, whatever code page is passed.
			if (m_strCodePage.Equals("\u001Bt"))
			{
				byte n = 0x00;
				int iInternational = 0;
				int iKanjiCommand = 0;
				String strKanjiCommand = "";
				String strCommand1 = "\u001CC\0\u001C.";
				String strCommand2 = "\u001CC\u0001";
				String strCommand3 = "\u001C&";


				// 漢字未設定の場合には常にtを送る
				switch (iCodepage)
				{
					// Each case sets n, the table byte sent after the prefix. It also sets
					// iInternational, used when bInternationalCharSet is false, and iKanjiCommand,
					// used when it is true. Finally it picks the kanji string: strCommand2 only
					// for 932, strCommand3 for 949, 936, 18030 and 950, and strCommand1 for the
					// rest.
					case 254:
						n = 254;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 255:
						n = 255;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 437:
					case 998:
						n = 0;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 932:
						n = 1;
						iInternational = 8;
						iKanjiCommand = 8;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand2;
						}
						break;

					case 949:
						n = 0;
						iInternational = 0;
						iKanjiCommand = 13;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand3;
						}
						break;

					case 936:
					case 18030:
						n = 0;
						iInternational = 0;
						iKanjiCommand = 15;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand3;
						}
						break;

					case 950:
						n = 0;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand3;
						}
						break;

					case 999:
					case 1252:
						n = 16;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 850:
						n = 2;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 858:
						n = 19;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 852:
						n = 18;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 860:
						n = 3;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 863:
						n = 4;
						iInternational = 0;
						iKanjiCommand = 1;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 865:
						n = 5;
						iInternational = 0;
						iKanjiCommand = 9;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					case 866:
						n = 17;
						iInternational = 0;
						iKanjiCommand = 0;
						if (bKanjiFont)
						{
							strKanjiCommand = strCommand1;
						}
						break;

					// 874 leaves n, both international values and strKanjiCommand at their initial
					// zero or empty values. It still emits the prefix with table byte 0 and, with
					// bKanjiFont, an empty kanji string.
					case 874:
						break;

					// Any code page not listed produces an empty array, not an error.
					default:
						return just_return;
				}

				// 何を送信しているのか．
				// (1)codepageに関するコマンド(固定)
				// (2)文字コード
				// (3)指定されれば国際文字コード
				// (4)指定されれば漢字コード

				String strCommand = "\u001Bt";

				byteArray.Append(strCommand);
				byteArray.Append(n);

				// Example for 932 with both flags true: prefix, byte 1, then
				// GetCommandInternationalChar(8), then strCommand2. For 863 the flag chooses
				// between 0 (false) and 1 (true).
				if (bInternationalCharSet)
				{
					iInternational = iKanjiCommand;
				}
				// The international part is appended even when empty; it adds bytes only if the
				// international prefix was set.
				byteArray.Append(GetCommandInternationalChar(iInternational));

				if (bKanjiFont)
				{
					byteArray.Append(strKanjiCommand);
				}

				just_return = byteArray.GetBytes();
			}
			return just_return;
		}


		/// <summary>
		/// 国際文字コードなどの所得処理
		/// </summary>
		/// <param name="strNewCommand">国際文字コード</param>
		public virtual void SetCommandInternationalChar(String strNewCommand)
		{
			if (strNewCommand == null)
			{
				strNewCommand = "";
			}
			// As in SetCommandCodepage, the field is cleared first, so a rejected value erases the
			// earlier setting.
			m_strInternationalChar = "";
			if (strNewCommand.Equals("") ||
				strNewCommand.Equals("\u001BR"))
			{
				m_strInternationalChar = strNewCommand;
				return;
			}

			throw new IllegalParameterException(
				-1,
				"Illegal value was set in setCommandCutter.");
		}


		/// <summary>
		/// 国際文字コードなどのコマンドを所得する処理
		/// </summary>
		/// <param name="iCountryCode">国際文字コード</param>
		/// <returns>国際文字コードなどのコマンド</returns>
		public virtual byte[] GetCommandInternationalChar(int iCountryCode)
		{
			byte[] just_return = new byte[0];
			ByteArray byteArray = new ByteArray();

			if (m_strInternationalChar.Equals("\u001BR"))
			{
				byteArray.Append(m_strInternationalChar);
				// Values arriving here from GetCommandCodepage are 0, 1, 8, 9, 13 or 15.
				byteArray.Append(iCountryCode);
				just_return = byteArray.GetBytes();
			}
			return just_return;
		}
	}
}
