using System;
using System.Collections;
using System.Text;
using jp.co.mivolix.uposcommon.util;

using Microsoft.Win32;
using System.IO;

namespace jp.co.mivolix.uposcommon.core.v1_14_0001.util
{
	/// <summary>
	/// ByteArray
	/// </summary>
	/// <remarks>
	/// バイト配列型
	/// </remarks>
	///
	public class ByteArray
	{
		//------------------------------------------------------------------------------------
		// キャラクタセット
		//------------------------------------------------------------------------------------
		public const int CODE437			= 0;
		/// <summary>
		/// These constants are indexes into the code page name table, not code page numbers;
		/// GetCodePageIndex turns a number such as 850 into index 1.
		/// </summary>
		public const int CODE850			= 1;
		public const int CODE858			= 2;
		public const int CODE860			= 3;
		public const int CODE863			= 4;
		public const int CODE865			= 5;
		public const int CODE932			= 6;
		public const int CODE936			= 7;
		public const int CODE950			= 8;
		public const int CODE852			= 9;
		public const int CODE866			= 10;
		public const int CODE1252			= 11;
		/// <summary>
		/// 999 and 1252 share one table slot, so both use the same encoding name.
		/// </summary>
		public const int CODE999			= CODE1252;
		/// <summary>
		/// The two blank entries are never looked up as encodings; ConvertStringToByteArray handles
		/// them by casting each character.
		/// </summary>
		public const int CODE_BLANK255		= 12;				// スペース文字255
		public const int CODE_BLANK254		= 13;
		public const int CODE_GB18030		= 14;				// GB18030
		/// <summary>
		/// 2バイトコードページのインデックス (GetCodePageIndexの戻り値)。KSC5601 はこの版のコードページ表に
		/// ないので、GetCodePageIndex がその値を返すことはない。
		/// </summary>
		public enum PRN_CP_IDX_CODE
		{
			PRN_CP_IDX_SJIS		= CODE932,
			PRN_CP_IDX_GB2312	= CODE936,
			PRN_CP_IDX_BIG5		= CODE950,
			PRN_CP_IDX_KSC5601	= -2
		}
		//------------------------------------------------------------------------------------

		/// <summary>
		/// コードページ
		/// </summary>
		protected int		m_iCodePage;

		/// <summary>
		/// 各コードページ名称を保持する配列
		/// </summary>
		private static String[] m_astrCodePageString = {
													"IBM437",
													"ibm850",
													"IBM00858",
													"IBM860",
													"IBM863",
													"IBM865",
													"SJIS",
													"gb2312",
													"big5",
													"ibm852",
													"cp866",
													"Windows-1252",
													"",
													"",
													"GB18030"
												 };


		/// <summary>
		/// Runs once per process before first use; when the property file exists, its entries
		/// replace the built-in names below.
		/// </summary>
		static ByteArray()
		{
			RegistryKey RegKey = null;
			String RegPath = null;
			Boolean ExistStrFilepath = false;
			try
			{
				String Key = "\\ControlAssemblies";
				// On a 64-bit OS the configuration is read from the 32-bit registry view.
				if (opos.process.ProcessBitness.Is64BitOperatingSystem())
				{
					RegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Wow6432Node\\POSfor.NET" + Key,false);
				}
				else
				{
					RegKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\POSfor.NET" + Key,false);
				}
				if (RegKey != null)
				{
					RegPath = (String)RegKey.GetValue("EPSONSOs","");
					RegPath = Path.Combine(RegPath, "CodePageInfo.property");
					if (File.Exists(RegPath))
					{
						ExistStrFilepath = true;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (RegKey != null)
				{
					RegKey.Close();
				}
			}
			if (ExistStrFilepath)
			{
				ReadEncodeInfo( RegPath );

			}
		}

		/// <summary>
		/// ファイルから、コードページ情報ファイルを読み込む
		/// </summary>
		/// <param name="strFileName"></param>
		protected static void ReadEncodeInfo( String strFileName )
		{
			StreamReader objStreamReader  = null;
			ArrayList    cVestorLine      = new ArrayList();

			try
			{
				String strLine = "";
				objStreamReader = new StreamReader( strFileName );

				// ファイルの内容を配列に読み込む
				do
				{
					strLine = objStreamReader.ReadLine();
					if( strLine != null)
					{
						cVestorLine.Add( strLine );
					}
				}while( strLine != null );

				//■１行ずつ読み込み
				int 	idx          = 0;
				int 	iCodePage    = 0;
				String  strEncoding = "";
				String[]  aString    = null;
				// Each line is "number=name", e.g. "850=ibm850" sets table index 1 to "ibm850";
				// lines without exactly one "=" are skipped.
				for( int i =0; i < cVestorLine.Count; i++ )
				{
					strLine = (String)cVestorLine[ i ];

					// "="で分割
					aString = strLine.Split("=".ToCharArray());
					if( aString.Length == 2 )
					{
						// コードページの取得
						try
						{
							iCodePage    = Convert.ToInt32( aString[ 0 ].Trim() );
							strEncoding = aString[ 1 ].Trim();
						}
						catch
						{
							// A line whose number does not parse is skipped without affecting
							// later lines.
							continue;
						}

						// コードページindexの取得
						idx = GetCodePageIndex( iCodePage );
						// Unknown numbers give -1 and are ignored; index 0 is also excluded, so
						// the entry for 437 always stays at its built-in value.
						if( idx >=1 )
						{
							// コードページ情報の登録
							m_astrCodePageString[ idx ] = strEncoding;
						}
					}

				}
				return;
			}
			catch
			{
				// 処理なしで、既定値を利用する
				return;
			}
			finally
			{
				if( objStreamReader != null )
				{
					objStreamReader.Close();   // オープンされていたら、クローズする
				}
			}
		}

		/// <summary>
		/// バイト配列
		/// </summary>
		protected MemoryStream m_baosByteArray = new MemoryStream();
		//----------------------------------------------------------------
		//   メソッド
		//----------------------------------------------------------------
		/// <summary>
		/// 空のバイト配列を構築します。
		/// </summary>
		/// <returns>空のバイト配列コンストラクタ</returns>
		public ByteArray()
		{
		}

		/// <summary>
		/// 指定した数値 byData が値となるように、
		/// バイト配列に合致するサイズでバイト配列を構築します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="byData">値</param>
		/// <returns>値 byData のバイト配列コンストラクタ</returns>
		public ByteArray(byte byData) : this()
		{
			Append(byData);
		}

		/// <summary>
		/// 指定した数値型配列 abyData がバイト配列となるように、
		/// 合致するサイズでバイト配列を構築します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="abyData">数値型配列</param>
		/// <returns>数値型配列 abyData のバイト配列コンストラクタ</returns>
		public ByteArray(byte[] abyData) : this()
		{
			Append(abyData);	// ここでは数値の範囲チェックはしない
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した数値 iData が値となるように、
		/// バイト配列に合致するサイズでバイト配列を構築します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iData">値</param>
		/// <returns>値 iData のバイト配列コンストラクタ</returns>
		public ByteArray(int iData) : this()
		{
			Append(iData);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した文字 cData が値となるように、
		/// バイト配列に合致するサイズでバイト配列を構築します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="cData">値</param>
		/// <returns>値 cData のバイト配列コンストラクタ</returns>
		public ByteArray(char cData) : this()
		{
			Append(cData);		// ここでは数値の範囲チェックはしない
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した文字列 strData が値となるように、
		/// バイト配列に合致するサイズでバイト配列を構築します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="strData">値</param>
		/// <returns>値 strData のバイト配列コンストラクタ</returns>
		public ByteArray(String strData) : this()
		{
			Append(strData);
		}

		/// <summary>
		/// コードページの取得
		/// </summary>
		public virtual int GetCodePage()
		{
			return m_iCodePage;
		}

		/// <summary>
		/// コードページの設定
		/// </summary>
		/// <param name="iCodepage">コードページ</param>
		public virtual void SetCodePage(int iCodepage)
		{
			m_iCodePage = iCodepage;
		}

		/// <summary>
		/// ビジネスオブジェクトに渡すデータをバイト配列で返します。
		/// </summary>
		/// <returns>バイト配列</returns>
		public virtual byte[] GetBytes()
		{
			return m_baosByteArray.ToArray();
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定したインデックスのコードページ文字列を取得します
		/// </summary>
		/// <param name="iIndex">コードページ文字列配列のインデックス</param>
		/// <returns>指定したインデックスのコードページ文字列</returns>
		public static String GetCodePageString(int iIndex)
		{
			try
			{
				// An index outside the table returns an empty string instead of throwing.
				return  m_astrCodePageString[iIndex];
			}
			catch( Exception e )
			{
				return "";
			}
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定したコードページ番号のインデックスを取得します
		/// </summary>
		/// <param name="iCodePageNumber">指定したコードページ番号</param>
		/// <returns>指定したコードページ番号のインデックス</returns>
		public static int GetCodePageIndex(int iCodePageNumber)
		{
			// Returns -1 for any number not listed below.
			int iIndex = -1;
			switch (iCodePageNumber)
			{
				case 254:
					iIndex = CODE_BLANK254;
					break;
				case 255:
					iIndex = CODE_BLANK255;
					break;
				case 437:
					iIndex = CODE437;
					break;
				case 850:
					iIndex = CODE850;
					break;
				case 852:
					iIndex = CODE852;
					break;
				case 858:
					iIndex = CODE858;
					break;
				case 860:
					iIndex = CODE860;
					break;
				case 863:
					iIndex = CODE863;
					break;
				case 865:
					iIndex = CODE865;
					break;
				case 866:
					iIndex = CODE866;
					break;
				case 932:
					iIndex = CODE932;
					break;
				case 936:
					iIndex = CODE936;
					break;
				case 950:
					iIndex = CODE950;
					break;
				case 999:
					iIndex = CODE999;
					break;
				case 1252:
					iIndex = CODE999;
					break;
				case 18030:
					iIndex = CODE_GB18030;
					break;
			}
			return iIndex;
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の長さを返します。
		/// </summary>
		/// <returns>バイト配列の長さ</returns>
		public virtual int Length()
		{
			return (int)m_baosByteArray.Length;
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の最後に1個のバイトデータ byData を追加します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="byData">1個のバイトデータ</param>
		public virtual void Append(byte byData)
		{
			byte[] abyData = new byte[1];
			abyData[0] = byData;
			m_baosByteArray.Write(abyData, 0, abyData.Length);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の最後に、数値型配列で指定したデータ列 abyData を
		/// 先頭から追加します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="abyData">指定したデータ列</param>
		public virtual void Append(byte[] abyData)
		{
			m_baosByteArray.Write(abyData, 0, abyData.Length);
		}
		//----------------------------------------------------------------

		/// <summary>
		/// 値 iData をASCII文字列に変換し、バイト配列の最後に追加します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iData">ASCII文字列</param>
		public virtual void Append(int iData)
		{
			// Only values above 255 are dropped without error; nothing is appended for them.
			if (iData > 255)
			{
				return;
			}
			byte byData = (byte)iData;
			Append(byData);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した文字 cData を、バイト配列の最後に追加します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="cData">指定した文字</param>
		public virtual void Append(char cData)
		{
			String strData = new String(new char[] { cData });
			Append(ConvertStringToByteArray(strData));
		}
		//----------------------------------------------------------------
		/// <summary>
		/// 指定した文字列 strData を、バイト配列の最後に追加します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="strData">指定した文字列</param>
		public virtual void Append(String strData)
		{
			Append(ConvertStringToByteArray(strData));
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置iOffset の直前に、指定した1個のバイトデータ
		/// byData を挿入します。（挿入後のデータが位置 iOffset に来ます。）
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="byData">1個のバイトデータ</param>
		public virtual void Insert(int iOffset, byte byData)
		{
			// The buffer is rebuilt each time, so iOffset must lie from 0 to Length(); an offset
			// at Length() appends at the end.
			byte[] abyData =new byte[m_baosByteArray.Length];
			abyData = m_baosByteArray.ToArray();

			MemoryStream baos = new MemoryStream();

			baos.Write(abyData, 0, iOffset); // 挿入ポイント前の処理切り出し

			byte[] byte1 = new byte[1];
			byte1[0] = byData;					// 挿入文字
			baos.Write(byte1, 0, byte1.Length);	// 挿入文字切り出し

			baos.Write(abyData, iOffset, abyData.Length - iOffset);	// 挿入ポイント以降の処理切り出し

			m_baosByteArray = null;
			m_baosByteArray = baos;
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置iOffset の直前に、数値型配列で指定したデータ
		/// 列 abyData を先頭から挿入します。（挿入後のデータが位置 iOffset に
		/// 来ます。）
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="abyData">数値型配列で指定したデータ列</param>
		public virtual void Insert(int iOffset, byte[] abyData)
		{
			// Same rebuild as the single-byte insert; abyData must not be null.
			byte[] aData = new byte[m_baosByteArray.Length];
			aData = m_baosByteArray.ToArray();

			MemoryStream baos = new MemoryStream();

			baos.Write(aData, 0, iOffset); // 挿入ポイント前の処理切り出し

			baos.Write(abyData, 0, abyData.Length);	// 挿入文字切り出し

			baos.Write(aData, iOffset, aData.Length - iOffset);	// 挿入ポイント以降の処理切り出し

			m_baosByteArray = null;
			m_baosByteArray = baos;
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置iOffset の直前に、値 iData を ASCII コード
		/// 列に変換し挿入します。（挿入後のデータが位置 iOffset に来ます。）
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="iData">値</param>
		public virtual void Insert(int iOffset, int iData)
		{
			// Values above 255 are dropped and the buffer is left unchanged.
			if (iData > 255)
			{
				return;
			}
			byte byData = (byte)iData;
			Insert(iOffset, byData);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置iOffset の直前に、指定した文字 cData を挿入します。
		/// （挿入後のデータが位置 iOffset に来ます。）
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="cData">値</param>
		public virtual void Insert(int iOffset, char cData)
		{
			String strData = new String(new char[] { cData });
			Insert(iOffset , ConvertStringToByteArray(strData));

		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置iOffset の直前に、指定した文字列 strData を挿入
		/// します。（挿入後のデータが位置 iOffset に来ます。）
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="strData">値</param>
		public virtual void Insert(int iOffset, String strData)
		{
			Insert(iOffset,ConvertStringToByteArray(strData));
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置 iOffset の値を 1 個のバイトデータ byData
		/// で置き換えます。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="byData">値</param>
		public virtual void SetAt(int iOffset, byte byData)
		{
			// byte[]に落とし込んで置き換え
			byte[] aData = new byte[m_baosByteArray.Length];
			aData = m_baosByteArray.ToArray();
			// iOffset must be an existing position; the buffer length never changes here.
			aData[iOffset] = byData;

			MemoryStream baos = new MemoryStream();
			baos.Write(aData, 0, aData.Length);
			m_baosByteArray = null;
			m_baosByteArray = baos;
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の位置 iOffset の値を ASCII 文字 iData が示すバイト
		/// データで置き換えます。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iOffset">バイト配列の位置</param>
		/// <param name="iData">値</param>
		public virtual void SetAt(int iOffset, int iData)
		{
			if (iData > 255)
			{
				return;
			}
			byte byData = (byte)iData;
			SetAt(iOffset, byData);
		}
		//----------------------------------------------------------------
		/// <summary>
		/// バイト配列の先頭からiIndex番目に位置する1個のバイトを取り出し
		/// byte型のデータで返します。
		/// この時指定する値は、0～255 でなければなりません。
		/// </summary>
		/// <param name="iIndex">iIndex番目</param>
		/// <returns>取り出したbyte型データ</returns>
		public virtual byte ByteAt(int iIndex)
		{
			byte[] aData = new byte[m_baosByteArray.Length];
			aData = m_baosByteArray.ToArray();
			// Copies the whole buffer on every call, so reading all bytes in a loop costs O(n²).
			return aData[iIndex];
		}
		//----------------------------------------------------------------

		/// <summary>
		/// 文字列をバイト配列に変換
		/// </summary>
		/// <param name="strData">変換させる文字列</param>
		/// <returns>バイトデータ配列</returns>
		private byte[] ConvertStringToByteArray(String strData)
		{
			byte[] convArray = new byte[0];

			// The blank code pages keep only the low 8 bits of each character, e.g. 'A' (0x41)
			// becomes 0x41.
			if ((m_iCodePage == CODE_BLANK254) || (m_iCodePage == CODE_BLANK255))
			{
				char[] cArray = strData.ToCharArray();
				convArray = new byte[cArray.Length];
				for (int i = 0; i < convArray.Length; i ++)
				{
					convArray[i] = (byte)cArray[i];
				}
			}
			else
			{
				MemoryStream outConvArray = new MemoryStream();

				char[] cArray = strData.ToCharArray();
				byte[] bArray = null;
				System.Text.Encoding encode = null;

				try
				{
					// A name the runtime does not recognise falls back to the system default
					// encoding instead of failing.
					encode = System.Text.Encoding.GetEncoding(m_astrCodePageString[m_iCodePage]);
				}
				catch (Exception e)
				{
					encode = System.Text.Encoding.Default;
				}

				for (int i = 0; i < cArray.Length; i ++)
				{
					// Characters are encoded one at a time so that each one's escape sequence can
					// be handled on its own.
					bArray = encode.GetBytes(cArray, i, 1);	// 1文字単位に分解

					// エスケープシーケンスで始まる文字
					if ((bArray[0] == 0x1b) && (bArray.Length >= 6))
					{
						// エスケープシーケンス部(ESC限定)は削除する
						outConvArray.Write(bArray, 3, bArray.Length - 6);
					}
					else
					{
						// 一般の文字
						outConvArray.Write(bArray, 0, bArray.Length);
					}
				}
				convArray = outConvArray.ToArray();
			}
			return convArray;
		}

		/// <summary>
		/// 独自のコードページ識別文字列かどうかをチェックする
		/// </summary>
		/// <param name="strEncodingName">チェックするストリング</param>
		/// <returns>
		/// true  独自コードページ識別文字列
		/// false 上記以外
		/// </returns>
		public static Boolean MivolixCodePageString(String strEncodingName)
		{
			// Names shorter than five characters always return false.
			if (strEncodingName.Length < 5)
			{
				return false;
			}
			String strCheckString = strEncodingName.Substring(0,5);
			return "Mivolix".Equals(strCheckString);
		}
	}
}
