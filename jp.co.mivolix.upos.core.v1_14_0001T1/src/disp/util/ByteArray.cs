using System;
using System.IO;
using System.Collections;
using System.Text;

using opos.process;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.util
{
	/// <summary>
	/// <para>ByteArrayクラスです。</para>
	/// <para>指定したコードページに従い、byteに変換します。</para>
	/// </summary>
	public class ByteArray
	{
		// 
		// constants
		//
		/// <summary>
		/// <para>コードページ ID 437   </para>
		/// </summary>
		public const int CODE437 = 0;
		/// <summary>
		/// <para>コードページ ID 850   </para>
		/// </summary>
		public const int CODE850 = 1;
		/// <summary>
		/// <para>コードページ ID 858   </para>
		/// </summary>
		public const int CODE858 = 2;
		/// <summary>
		/// <para>コードページ ID 860   </para>
		/// </summary>
		public const int CODE860 = 3;
		/// <summary>
		/// <para>コードページ ID 863   </para>
		/// </summary>
		public const int CODE863 = 4;
		/// <summary>
		/// <para>コードページ ID 865   </para>
		/// </summary>
		public const int CODE865 = 5;
		/// <summary>
		/// <para>コードページ ID 932   </para>
		/// </summary>
		public const int CODE932 = 6;
		/// <summary>
		/// <para>コードページ ID 936   </para>
		/// </summary>
		public const int CODE936 = 7;
		/// <summary>
		/// <para>コードページ ID 950   </para>
		/// </summary>
		public const int CODE950 = 8;
		/// <summary>
		/// <para>コードページ ID 852   </para>
		/// </summary>
		public const int CODE852 = 9;
		/// <summary>
		/// <para>コードページ ID 866   </para>
		/// </summary>
		public const int CODE866 = 10;
		/// <summary>
		/// <para>コードページ ID 1252  </para>
		/// <para>コードページ ID 999   </para>
		/// </summary>
		public const int CODE1252 = 11;
		/// <summary>
		/// <para>コードページ ID 999   </para>
		/// <para>コードページ ID 1252  </para>
		/// </summary>
		public const int CODE999 = CODE1252;
		/// <summary>
		/// <para>コードページ ID 255   </para>
		/// </summary>
		public const int CODE_BLANK255 = 12;
		/// <summary>
		/// <para>コードページ ID 254   </para>
		/// </summary>
		public const int CODE_BLANK254 = 13;
		/// <summary>
		/// <para>コードページ ID 18030 </para>
		/// </summary>
		public const int CODE_GB18030 = 14;
		/// <summary>
		/// <para>コードページ ID 150   </para>
		/// </summary>
		public const int CODE150 = 15;
		/// <summary>
		/// <para>コードページ ID 151   </para>
		/// </summary>
		public const int CODE151 = 16;
		/// <summary>
		/// <para>コードページ ID 152   </para>
		/// </summary>
		public const int CODE152 = 17;
		/// <summary>
		/// <para>コードページ ID 737   </para>
		/// </summary>
		public const int CODE737 = 18;
		/// <summary>
		/// <para>コードページ ID 775   </para>
		/// </summary>
		public const int CODE775 = 19;
		/// <summary>
		/// <para>コードページ ID 855   </para>
		/// </summary>
		public const int CODE855 = 20;
		/// <summary>
		/// <para>コードページ ID 857   </para>
		/// </summary>
		public const int CODE857 = 21;
		/// <summary>
		/// <para>コードページ ID 861   </para>
		/// </summary>
		public const int CODE861 = 22;
		/// <summary>
		/// <para>コードページ ID 862   </para>
		/// </summary>
		public const int CODE862 = 23;
		/// <summary>
		/// <para>コードページ ID 869   </para>
		/// </summary>
		public const int CODE869 = 24;
		/// <summary>
		/// <para>コードページ ID 1250  </para>
		/// </summary>
		public const int CODE1250 = 25;
		/// <summary>
		/// <para>コードページ ID 1251  </para>
		/// </summary>
		public const int CODE1251 = 26;
		/// <summary>
		/// <para>コードページ ID 1253  </para>
		/// </summary>
		public const int CODE1253 = 27;
		/// <summary>
		/// <para>コードページ ID 1254  </para>
		/// </summary>
		public const int CODE1254 = 28;
		/// <summary>
		/// <para>コードページ ID 1255  </para>
		/// </summary>
		public const int CODE1255 = 29;
		/// <summary>
		/// <para>コードページ ID 1257  </para>
		/// </summary>
		public const int CODE1257 = 30;

		// member variables
		/// <summary>
		/// <para>バイト配列に変換するときに使用するコードページ </para>
		/// </summary>
		protected int m_iCodePage;
		/// <summary>
		/// <para>コードページ名 (String)</para>
		/// <para>文字をバイトに変換するときのコードページを指定する</para>
		/// </summary>
		private static String[] m_astrCodePageString = 
			{
				"IBM437", // CODE437
				"ibm850", // CODE850
				"IBM00858", // CODE858
				"IBM860", // CODE860
				"IBM863", // CODE863
				"IBM865", // CODE865
				"SJIS", // CODE932
				"gb2312", // CODE936
				"big5", // CODE950
				"ibm852", // CODE852
				"cp866", // CODE866
				"Windows-1252", // CODE1252 は CODE999 と同じ値 
				"", // CODE_BLANK255
				"", // CODE_BLANK254
				"GB18030", // CODE_GB18030
                "iso-8859-7", // CODE150
                "iso-8859-2", // CODE151
                "iso-8859-15", // CODE152
                "ibm737", // CODE737
                "ibm775", // CODE775
                "IBM855", // CODE855
                "ibm857", // CODE857
                "ibm861", // CODE861
                "DOS-862", // CODE862
                "ibm869", // CODE869
                "windows-1250", // CODE1250
                "windows-1251", // CODE1251
                "windows-1253", // CODE1253
				"windows-1254", // CODE1254
                "windows-1255", // CODE1255
                "windows-1257" // CODE1257
			};

		// class initializer
		static ByteArray()
		{
			// The settings file is looked up only once, when the class is first used. Any registry
			// or file-system failure leaves the built-in code page names in place.
			Microsoft.Win32.RegistryKey regkey = null;
			string strPath = "";
			bool bFind = false;

			try
			{
				// レジストリ読み込み --始--
				String strSubKey = @"\ControlAssemblies";
				// On a 64-bit OS the key is read from the 32-bit registry view path.
				if (ProcessBitness.Is64BitOperatingSystem())
				{
					regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\POSfor.NET" + strSubKey, false);
				}
				else
				{
					regkey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\POSfor.NET" + strSubKey, false);
				}

				if (regkey != null)
				{
					// レジストリ から コントロールオブジェクトのインストールパス を読込む
					strPath = (string)regkey.GetValue("EPSONSOs", String.Empty);
					// ファイル名を 取得情報にくっつける
					strPath = System.IO.Path.Combine(strPath, "CodePageInfo.property");

					// The file is read only if it exists. A missing value combines an empty path
					// with the file name and is checked the same way.
					if (System.IO.File.Exists(strPath))
					{
						bFind = true;
					}
				}
			}
			catch
			{
			}
			finally
			{
				if (regkey != null)
				{
					regkey.Close();
				}
			}

			if (bFind)
			{
				ReadEncodeInfo(strPath);
			}
		}

		/// <summary>
		/// <para>CodePageInfo.propertyファイルを取得し、文字列配列にセットする</para>
		/// </summary>
		/// <param name="strFileName">CodePageInfo.propertyへのパス</param>
		protected static void ReadEncodeInfo(string strFileName)
		{
			// Each line has the form "number=name". The name replaces the built-in encoding name
			// for that code page in the static table, which every instance shares.
			StreamReader file = null;
			// 各行の情報
			ArrayList name = new ArrayList();

			try
			{
				string line = ""; //1行ごとの文字列

				file = new StreamReader(strFileName);
				// 行ごとに 行自体の文字列 にする
				do
				{
					line = file.ReadLine();
					if (line != null)
					{
						name.Add(line);
					}
				} while (line != null);

				// 行ごとの処理
				int iIndex = 0; //コードページのインデックスを格納
				int iCodepageNumber = 0; //コードページの番号を格納
				string strCodepageName = ""; //エンコーディング名を格納
				string[] cnk;
				for (int j = 0; j < name.Count; j++)
				{
					line = (string)name[j];
					// "=" をもとに分割する。長さ2以外は 飛ばす
					cnk = line.Split("=".ToCharArray());
					// A line with no "=" or with more than one is skipped.
					if (2 == cnk.Length)
					{
						try
						{
							// 分割した左側の数値
							iCodepageNumber = Convert.ToInt32(cnk[0].Trim());
							// 分割した右側の文字列
							strCodepageName = cnk[1].Trim();
						}
						catch
						{
							// If the number can't be parsed, only that line is skipped.
							continue;
						}

						iIndex = ByteArray.GetCodePageIndex(iCodepageNumber);
						// Index 0, code page 437, is never overridden, and unknown numbers (-1)
						// are skipped. If a code page appears on several lines, the last one wins.
						// Code page 999 and 1252 share one slot.
						if (1 <= iIndex)
						{
							// 取得情報で上書き
							m_astrCodePageString[iIndex] = strCodepageName;
						}
					}
				}

				return;
			}
			catch
			{
				// Read errors are swallowed. Entries applied before the error stay in the table.
				return;
			}
			finally
			{
				if (file != null)
				{
					file.Close();
				}
			}
		}
		
		/// <summary>
		/// <para>バイトストリーム </para>
		/// <para>生成時や追加時に設定したバイト列</para>
		/// </summary>
		protected MemoryStream m_baosByteArray = new MemoryStream();
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		public ByteArray() : base()
		{
		}
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		/// <param name="byData">変換対象</param>
		public ByteArray(byte byData) : this()
		{
			Append(byData);
		}
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		/// <param name="abyData">変換対象</param>
		public ByteArray(byte[] abyData) : this()
		{
			Append(abyData);
		}
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		/// <param name="iData">変換対象</param>
		public ByteArray(int iData) : this()
		{
			Append(iData);
		}
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		/// <param name="cData">変換対象</param>
		public ByteArray(char cData) : this()
		{
			Append(cData);
		}
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		/// <param name="strData">変換対象</param>
		public ByteArray(String strData) : this()
		{
			Append(strData);
		}
		/// <summary>
		/// <para>インスタンスのメンバ変数(m_iCodePage)を返す</para>
		/// </summary>
		/// <returns>m_iCodePage(コードページ)</returns>
		public virtual int GetCodePage()
		{
			return m_iCodePage;
		}
		/// <summary>
		/// <para>インスタンスの メンバ変数(m_iCodePage)を設定する</para>
		/// </summary>
		/// <param name="iCodepage">コードページ</param>
		public virtual void SetCodePage(int iCodepage)
		{
			m_iCodePage = iCodepage;
		}
		/// <summary>
		/// <para>baosByteArrayをバイト配列に変換して返す</para>
		/// </summary>
		/// <returns>byte[]</returns>
		public virtual byte[] GetBytes()
		{
			return m_baosByteArray.ToArray();
		}
		/// <summary>
		/// <para>コードページ(文字列)を返す</para>
		/// </summary>
		/// <param name="iIndex">コードページのインデックス</param>
		/// <returns>コードページ(文字列)</returns>
		public static String GetCodePageString(int iIndex)
		{
			try
			{
				// An index outside the table returns "" instead of throwing.
				return m_astrCodePageString[iIndex];
			}
			catch (Exception ex)
			{
				return "";
			}
		}
		/// <summary>
		/// <para>コードページナンバーが保存できるインデックスを探し、見つかったvalue値 を返す</para>
		/// </summary>
		/// <param name="iCodePageNumber">コードページナンバー</param>
		/// <returns>整数</returns>
		public static int GetCodePageIndex(int iCodePageNumber)
		{
			// This maps a code page number to its index in the name table, for example 1252 → 11.
			// Both 999 and 1252 map to 11. Unknown numbers give -1.
			int iIndex = -1;
			// 指定されたコードページナンバーが保存できるようにインデックスを格納する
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
					iIndex = CODE1252;
					break;
				case 18030:
					iIndex = CODE_GB18030;
					break;
				case 150:
					iIndex = CODE150;
					break;
				case 151:
					iIndex = CODE151;
					break;
				case 152:
					iIndex = CODE152;
					break;
				case 737:
					iIndex = CODE737;
					break;
				case 775:
					iIndex = CODE775;
					break;
				case 855:
					iIndex = CODE855;
					break;
				case 857:
					iIndex = CODE857;
					break;
				case 861:
					iIndex = CODE861;
					break;
				case 862:
					iIndex = CODE862;
					break;
				case 869:
					iIndex = CODE869;
					break;
				case 1250:
					iIndex = CODE1250;
					break;
				case 1251:
					iIndex = CODE1251;
					break;
				case 1253:
					iIndex = CODE1253;
					break;
				case 1254:
					iIndex = CODE1254;
					break;
				case 1255:
					iIndex = CODE1255;
					break;
				case 1257:
					iIndex = CODE1257;
					break;
				default:
					iIndex = -1;
					break;
			}
			return iIndex;
		}
		/// <summary>
		/// <para>baosByteArrayの長さを返す</para>
		/// </summary>
		/// <returns>baosByteArrayの長さ</returns>
		public virtual int Length()
		{
			return (int)m_baosByteArray.Length;
		}
		/// <summary>
		/// <para>データを末尾に追加する</para>
		/// <para>1 Byte</para>
		/// </summary>
		/// <param name="byData">バイトデータ</param>
		public virtual void Append(byte byData)
		{
			byte[] abyTemp = new byte[1];
			abyTemp[0] = byData;
			m_baosByteArray.Write(abyTemp, 0, abyTemp.Length);
		}
		/// <summary>
		/// <para>データを末尾に追加する</para>
		/// </summary>
		/// <param name="abyData">バイトデータ</param>
		public virtual void Append(byte[] abyData)
		{
			// A null array throws here.
			m_baosByteArray.Write(abyData, 0, abyData.Length);
		}
		/// <summary>
		/// <para>データを末尾に追加する</para>
		/// <para>1 Byte</para>
		/// </summary>
		/// <param name="iData">整数</param>
		public virtual void Append(int iData)
		{
			// Values above 0xFF are dropped without notice. Negative values wrap when cast, for
			// example -1 is appended as 0xFF.
			if (iData > 0xFF)
			{
				return;
			}
			//現在のbyteストリームの位置に1バイトを追加
			byte byTemp = (byte)iData;
			Append(byTemp);
		}
		/// <summary>
		/// <para>データを末尾に追加する</para>
		/// <para></para>
		/// </summary>
		/// <param name="cData">文字</param>
		public virtual void Append(char cData)
		{
			String strData;

			strData = new String(cData, 1);
			//現在のコードページを使用して、byteストリームの最後に変換・追加します
			Append(ConvertStringToByteArray(strData));
		}
		/// <summary>
		/// <para>データを末尾に追加する</para>
		/// <para></para>
		/// </summary>
		/// <param name="strData">文字列</param>
		public virtual void Append(String strData)
		{
			//現在のコードページを使用して、byteストリームの最後に変換・追加します
			Append(ConvertStringToByteArray(strData));
		}
		/// <summary>
		/// <para>データを指定位置に挿入する</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="byData">バイト</param>
		public virtual void Insert(int iOffset, byte byData)
		{
			//現在のbyteストリームを byte配列 型に変換して格納
			byte[] aby = new byte[m_baosByteArray.Length];
			// The stream is copied, rebuilt and replaced. iOffset must be between 0 and Length, or
			// Write throws.
			aby = m_baosByteArray.ToArray();

			//新しい MemoryStream オブジェクト を初期化します
			MemoryStream baosNew = new MemoryStream();
			//挿入位置までのデータをコピー
			baosNew.Write(aby, 0, iOffset);

			//指定したデータを書き込む
			byte[] byTmp = new byte[1];
			byTmp[0] = byData;
			baosNew.Write(byTmp, 0, byTmp.Length);

			//挿入位置以降のデータをコピー
			baosNew.Write(aby, iOffset, aby.Length - iOffset);

			//byteストリーム格納域 解放
			m_baosByteArray = null;
			//更新後のbyteストリームを格納(フィールド)
			m_baosByteArray = baosNew;
		}
		/// <summary>
		/// <para>データを指定位置に挿入する</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="abyData">バイト列</param>
		public virtual void Insert(int iOffset, byte[] abyData)
		{
			//現在のbyteストリームを byte配列 型に変換して格納
			byte[] aby = new byte[m_baosByteArray.Length];
			aby = m_baosByteArray.ToArray();

			//新しい MemoryStream オブジェクト を初期化します
			MemoryStream baosNew = new MemoryStream();
			//挿入位置までのデータをコピー
			baosNew.Write(aby, 0, iOffset);

			//指定したデータを書き込む
			baosNew.Write(abyData, 0, abyData.Length);

			//挿入位置以降のデータをコピー
			baosNew.Write(aby, iOffset, aby.Length - iOffset);

			//byteストリーム格納域 解放
			m_baosByteArray = null;
			//更新後のbyteストリームを格納(フィールド)
			m_baosByteArray = baosNew;
		}
		/// <summary>
		/// <para>データを指定位置に挿入する</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="iData">整数</param>
		public virtual void Insert(int iOffset, int iData)
		{
			// As with Append, values above 0xFF are ignored and negative values wrap.
			if (iData > 0xFF)
			{
				return;
			}
			//byte型に変換して
			byte byTemp = (byte)iData;
			//指定オフセットに追加
			Insert(iOffset, byTemp);
		}
		/// <summary>
		/// <para>データを指定位置に挿入する</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="cData">文字データ</param>
		public virtual void Insert(int iOffset, char cData)
		{
			//文字列に変換して
			String strData;
			strData = new String(cData, 1);
			//指定オフセットに追加
			Insert(iOffset, ConvertStringToByteArray(strData));
		}
		/// <summary>
		/// <para>データを指定位置に挿入する</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="strData">文字列</param>
		public virtual void Insert(int iOffset, String strData)
		{
			//指定オフセットに追加
			Insert(iOffset, ConvertStringToByteArray(strData));
		}
		/// <summary>
		/// <para>指定位置のデータを置き換える</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="byData">バイト</param>
		public virtual void SetAt(int iOffset, byte byData)
		{
			//現在のbyteストリームをbyte配列に格納
			byte[] aby = new byte[m_baosByteArray.Length];
			// iOffset must be an existing position, or the array index throws. SetAt never grows
			// the data.
			aby = m_baosByteArray.ToArray();
			//指定オフセットを更新
			aby[iOffset] = byData;

			//新しい MemoryStream オブジェクト を初期化します
			MemoryStream baosNew = new MemoryStream();
			//byte配列の内容を新しいストリームへコピー
			baosNew.Write(aby, 0, aby.Length);

			//byteストリーム格納域 解放
			m_baosByteArray = null;
			//更新後のbyteストリームを格納(フィールド)
			m_baosByteArray = baosNew;
		}
		/// <summary>
		/// <para>指定位置のデータを置き換える</para>
		/// <para></para>
		/// </summary>
		/// <param name="iOffset">開始位置</param>
		/// <param name="iData">整数</param>
		public virtual void SetAt(int iOffset, int iData)
		{
			// Values above 0xFF are ignored.
			if (iData > 0xFF)
			{
				return;
			}
			//byte型に変換して
			byte byTemp = (byte)iData;
			//指定オフセットを更新
			SetAt(iOffset, byTemp);
		}
		/// <summary>
		/// <para>指定したインデックスのBYTEデータ を返す</para>
		/// </summary>
		/// <param name="iIndex">インデックス</param>
		/// <returns>バイトデータ</returns>
		public virtual byte ByteAt(int iIndex)
		{
			//baosByteArrayに格納されているbyte配列
			byte[] abyTemp;
			abyTemp = new byte[m_baosByteArray.Length];
			// An index outside 0..Length-1 throws.
			abyTemp = m_baosByteArray.ToArray();

			//指定されたインデックスのbyteを返す
			return abyTemp[iIndex];
		}
		/// <summary>
		/// <para>指定された文字列をバイトに変換する</para>
		/// </summary>
		/// <param name="strData">文字列</param>
		/// <returns>バイト配列</returns>
		private byte[] ConvertStringToByteArray(String strData)
		{
			byte[] abyData = new byte[0];
			//1文字ごとに切り離して、byte出力する
			if ((m_iCodePage == CODE_BLANK254) || (m_iCodePage == CODE_BLANK255))
			{
				// For code pages 254 and 255, each char keeps only its low 8 bits, for example
				// U+0100 becomes 0x00. No encoding is used, so the empty names in the table are
				// never looked up.
				char[] achar = strData.ToCharArray();
				abyData = new byte[achar.Length];

				for (int i = 0; i < abyData.Length; i++)
				{
					abyData[i] = (byte)achar[i];
				}
			}
			else
			{
				MemoryStream aosTemp = new MemoryStream();
				//変換対象の文字
				char[] ach;
				//変換後のbyte配列を格納(1文字分)
				byte[] abyTemp;

				Encoding encData;
				try
				{
					// An unknown or empty encoding name, or a code page index outside the table,
					// falls back to Encoding.Default.
					encData = Encoding.GetEncoding(m_astrCodePageString[m_iCodePage]);
				}
				catch (Exception ex)
				{
					encData = Encoding.Default;
				}

				ach = strData.ToCharArray();
				for (int i = 0; i < ach.Length; i++)
				{
					// Encoding one char at a time lets each result be checked on its own. A char
					// that is half of a surrogate pair is encoded separately from its partner.
					abyTemp = encData.GetBytes(ach, i, 1); //1文字ずつバイトに変換
					// This compares the first byte with 27, the numeric value of CODE1253. When it
					// matches and there are at least 6 bytes, 3 bytes are dropped from each end.
					// For example, 8 bytes keep only bytes 3 and 4.
					if ((abyTemp[0] == CODE1253) && (6 <= abyTemp.Length))
					{
						// [CtrlChar1][CtrlChar2][Char1][Char2][CtrlChar3][CtrlChar4]
						// ギリシャ文字はノイズが付くので切り出し
						aosTemp.Write(abyTemp, 3, abyTemp.Length - 6);
					}
					else
					{
						aosTemp.Write(abyTemp, 0, abyTemp.Length);
					}
				}
				abyData = aosTemp.ToArray();
			}
			return abyData;
		}
		/// <summary>
		/// <para>エンコーディング名が Epsonで始まるか を見る</para>
		/// </summary>
		/// <param name="strEncodingName">チェックする名前</param>
		/// <returns>Epsonで始まる場合 true</returns>
		public static bool MivolixCodePageString(string strEncodingName)
		{
			// 5文字未満 (比較対象が存在しない)
			if (strEncodingName.Length < 5) { return false; }

			// 初めから5文字が Mivolix か
			return "Mivolix".Equals(strEncodingName.Substring(0, 5));
		}
	}
}
