using System;
using System.Collections;
using System.Text;

namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// UnicodeByteArray
	/// <para>ByteArray that takes Unicode text and appends the printer bytes for it. A character
	/// outside the current character code table is printed from the first table that holds it,
	/// after the command that selects that table (ESC t n); characters that differ between the
	/// international character sets are printed in the U.S.A. set (ESC R 0); two-byte characters
	/// of the kanji code page are printed in kanji mode (FS &amp;, cancelled by FS .).</para>
	/// <para>The character code tables are the printer's single-byte tables, each read through the
	/// encoding ByteArray names for its code page.</para>
	/// </summary>
	public class UnicodeByteArray : ByteArray
	{
		//------------------------------------------------------------------------------------
		//   定数
		//------------------------------------------------------------------------------------
		/// <summary>
		/// 未設定のテーブル情報/国際文字情報
		/// </summary>
		public const int INFO_NONE				= 65535;
		/// <summary>
		/// 漢字モード：制御なし / 漢字モード解除中 / 漢字モード中 / 不明
		/// </summary>
		public const int KANJI_MODE_NONE		= 0;
		public const int KANJI_MODE_OFF			= 1;
		public const int KANJI_MODE_ON			= 2;
		public const int KANJI_MODE_UNKNOWN		= -1;

		/// <summary>
		/// キャラクタコードテーブル(ESC t n)とそのコードページ番号
		/// </summary>
		private static readonly int[,] m_aiCodeTables = {
													{ 0,	437 },
													{ 2,	850 },
													{ 3,	860 },
													{ 4,	863 },
													{ 5,	865 },
													{ 16,	1252 },
													{ 17,	866 },
													{ 18,	852 },
													{ 19,	858 }
												 };
		/// <summary>
		/// カタカナのテーブル(ESC t 1)
		/// </summary>
		private const int TABLE_KATAKANA = 1;

		/// <summary>
		/// 国際文字(ESC R n)によって変わる文字
		/// </summary>
		private const String INTERNATIONAL_CHARACTERS = "#$@[\\]^`{|}~";

		/// <summary>
		/// デバイス情報名ごとの変換対象外のコードページ
		/// </summary>
		private static Hashtable m_objOutOfTargetPages = Hashtable.Synchronized(new Hashtable());

		//------------------------------------------------------------------------------------
		//   変数
		//------------------------------------------------------------------------------------
		private String	m_strDeviceInfoName		= "";
		private int		m_iTwoByteCharacter		= 0;
		private int		m_iKanjiMode			= KANJI_MODE_NONE;
		private int		m_iCharacterTable		= INFO_NONE;
		private int		m_iInternationalCharset	= INFO_NONE;

		//------------------------------------------------------------------------------------
		//   メソッド
		//------------------------------------------------------------------------------------
		public UnicodeByteArray() : base()
		{
		}

		public UnicodeByteArray(int iData) : base(iData)
		{
		}

		public UnicodeByteArray(byte[] abyData) : base(abyData)
		{
		}

		/// <summary>
		/// Unicode変換モジュールの有効化
		/// </summary>
		/// <param name="strDeviceInfoName">デバイス情報名</param>
		/// <param name="aiBlankSupportPages">空白補間ページ</param>
		/// <param name="aiOutOfTargetPages">変換対象外のコードページ</param>
		/// <returns>変換できるか否か</returns>
		public static bool EnabledModule(String strDeviceInfoName, int[] aiBlankSupportPages, int[] aiOutOfTargetPages)
		{
			if (strDeviceInfoName == null)
			{
				return false;
			}
			m_objOutOfTargetPages[strDeviceInfoName] = (aiOutOfTargetPages == null) ? new int[0] : aiOutOfTargetPages;
			return true;
		}

		public virtual void SetDeviceInfoName(String strDeviceInfoName)
		{
			m_strDeviceInfoName = (strDeviceInfoName == null) ? "" : strDeviceInfoName;
		}

		public virtual void SetTwoByteCharacter(int iTwoByteCharacter)
		{
			m_iTwoByteCharacter = iTwoByteCharacter;
		}

		public virtual void SetKanjiMode(int iKanjiMode)
		{
			m_iKanjiMode = iKanjiMode;
		}

		public virtual int GetKanjiMode()
		{
			return m_iKanjiMode;
		}

		/// <summary>
		/// 現在のキャラクタコードテーブル(ESC t n の n)の設定
		/// </summary>
		public virtual void SetCharacterTable(int iCharacterTable)
		{
			m_iCharacterTable = iCharacterTable;
		}

		/// <summary>
		/// 現在のキャラクタコードテーブル(ESC t n の n)。未設定なら INFO_NONE
		/// </summary>
		public virtual int GetCharacterTable()
		{
			return m_iCharacterTable;
		}

		/// <summary>
		/// 現在の国際文字(ESC R n の n)の設定
		/// </summary>
		public virtual void SetInternationalCharset(int iInternationalCharset)
		{
			m_iInternationalCharset = iInternationalCharset;
		}

		public virtual int GetInternationalCharset()
		{
			return m_iInternationalCharset;
		}

		/// <summary>
		/// 追加したデータの後のキャラクタコードテーブル。未設定なら INFO_NONE
		/// </summary>
		public virtual int GetTableInfo()
		{
			return m_iCharacterTable;
		}

		/// <summary>
		/// 追加したデータの後の国際文字。未設定なら INFO_NONE
		/// </summary>
		public virtual int GetISetInfo()
		{
			return m_iInternationalCharset;
		}

		/// <summary>
		/// Unicode文字の追加
		/// </summary>
		public virtual void Append_Unicode(char cData)
		{
			Append_Unicode(new String(cData, 1));
		}

		/// <summary>
		/// Unicode文字列の追加（1バイト文字として印字する）
		/// </summary>
		/// <param name="strData">Unicode文字列</param>
		public virtual void Append_Unicode(String strData)
		{
			for (int i = 0; i < strData.Length; i++)
			{
				AppendSingleByteChar(strData[i]);
			}
		}

		/// <summary>
		/// UTF-8で印字するプリンタへのUnicode文字列の追加
		/// </summary>
		public virtual void Append_Unicode_UTF8(String strData)
		{
			Append(Encoding.UTF8.GetBytes(strData));
		}

		/// <summary>
		/// 漢字を含むUnicode文字列の追加
		/// </summary>
		/// <param name="strData">Unicode文字列</param>
		/// <param name="iKanjiCodePage">漢字のコードページ(932, 936, 950 ...)</param>
		public virtual void Append_Kanji(String strData, int iKanjiCodePage)
		{
			Encoding objKanji = null;
			try
			{
				objKanji = Encoding.GetEncoding(iKanjiCodePage);
			}
			catch (Exception)
			{
			}
			for (int i = 0; i < strData.Length; i++)
			{
				byte[] abyKanji = (objKanji == null) ? null : Encode(objKanji, strData[i]);
				if (abyKanji != null && abyKanji.Length == 2)
				{
					if (m_iKanjiMode != KANJI_MODE_NONE && m_iKanjiMode != KANJI_MODE_ON)
					{
						// FS &
						Append(new byte[] { 0x1C, 0x26 });
						m_iKanjiMode = KANJI_MODE_ON;
					}
					Append(abyKanji);
				}
				else
				{
					AppendSingleByteChar(strData[i]);
				}
			}
		}

		/// <summary>
		/// 1バイト文字の追加。必要ならキャラクタコードテーブル、国際文字、漢字モードを切り替える。
		/// </summary>
		private void AppendSingleByteChar(char cData)
		{
			if (m_iKanjiMode == KANJI_MODE_ON || m_iKanjiMode == KANJI_MODE_UNKNOWN)
			{
				// FS .
				Append(new byte[] { 0x1C, 0x2E });
				m_iKanjiMode = KANJI_MODE_OFF;
			}
			if (cData < 0x80)
			{
				if (INTERNATIONAL_CHARACTERS.IndexOf(cData) >= 0
					&& m_iInternationalCharset != 0 && m_iInternationalCharset != INFO_NONE)
				{
					// ESC R 0
					Append(new byte[] { 0x1B, 0x52, 0x00 });
					m_iInternationalCharset = 0;
				}
				Append((byte)cData);
				return;
			}
			if (cData >= '\uFF61' && cData <= '\uFF9F')
			{
				SelectTable(TABLE_KATAKANA);
				Append((byte)(cData - 0xFF61 + 0xA1));
				return;
			}
			// 現在のテーブル、コードページのテーブル、その他のテーブルの順に探す
			int[] aiOrder = new int[m_aiCodeTables.GetLength(0) + 2];
			aiOrder[0] = m_iCharacterTable;
			aiOrder[1] = GetTableOfCodePageIndex(m_iCodePage);
			for (int i = 0; i < m_aiCodeTables.GetLength(0); i++)
			{
				aiOrder[i + 2] = m_aiCodeTables[i, 0];
			}
			for (int i = 0; i < aiOrder.Length; i++)
			{
				int iCodePageNumber = GetCodePageNumber(aiOrder[i]);
				if (iCodePageNumber < 0 || IsOutOfTarget(iCodePageNumber))
				{
					continue;
				}
				byte[] abyData = null;
				try
				{
					abyData = Encode(Encoding.GetEncoding(GetCodePageString(GetCodePageIndex(iCodePageNumber))), cData);
				}
				catch (Exception)
				{
				}
				if (abyData != null && abyData.Length == 1)
				{
					SelectTable(aiOrder[i]);
					Append(abyData);
					return;
				}
			}
			// どのテーブルにもない文字
			Append((byte)'?');
		}

		/// <summary>
		/// キャラクタコードテーブルの選択(ESC t n)
		/// </summary>
		private void SelectTable(int iTable)
		{
			if (m_iCharacterTable != iTable)
			{
				Append(new byte[] { 0x1B, 0x74, (byte)iTable });
				m_iCharacterTable = iTable;
			}
		}

		/// <summary>
		/// 文字を符号化したバイト列。符号化できない文字はnull
		/// </summary>
		private static byte[] Encode(Encoding objEncoding, char cData)
		{
			char[] acData = new char[] { cData };
			byte[] abyData = objEncoding.GetBytes(acData);
			char[] acBack = objEncoding.GetChars(abyData);
			if (acBack.Length != 1 || acBack[0] != cData)
			{
				return null;
			}
			return abyData;
		}

		private bool IsOutOfTarget(int iCodePageNumber)
		{
			int[] aiPages = (int[])m_objOutOfTargetPages[m_strDeviceInfoName];
			return aiPages != null && Array.IndexOf(aiPages, iCodePageNumber) >= 0;
		}

		private static int GetCodePageNumber(int iTable)
		{
			for (int i = 0; i < m_aiCodeTables.GetLength(0); i++)
			{
				if (m_aiCodeTables[i, 0] == iTable)
				{
					return m_aiCodeTables[i, 1];
				}
			}
			return -1;
		}

		private static int GetTableOfCodePageIndex(int iCodePageIndex)
		{
			for (int i = 0; i < m_aiCodeTables.GetLength(0); i++)
			{
				if (GetCodePageIndex(m_aiCodeTables[i, 1]) == iCodePageIndex)
				{
					return m_aiCodeTables[i, 0];
				}
			}
			return INFO_NONE;
		}
	}
}
