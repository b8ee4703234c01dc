using System;
using System.Text;
using System.Collections;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.uposcommon.core.v1_12_0002.util {
	//----------------------------------------------
	// Define User-Defined character information class
	//----------------------------------------------
	public class UnicodeCharacterControl {
		#region 定数群

		public const String ENTRY_KEYNAME_HEADER = "Unicode_";

		public const String ENTRY_SEPARATE_TOKEN = ",";

		#endregion

		#region variables

		/// <summary>
		/// User-Defined character information
		/// </summary>
		protected UnicodeCharacterRegistryInfo m_objRegistryInfo;

		#endregion

		#region public method

		/// <summary>
		/// the instance initialization process.
		/// </summary>
		/// <param name="objEntry">User-Defined character information</param>
		public virtual void InitializeInstance(UPOSEntry objEntry) {
			lock (this) {
				if (objEntry == null) {
					throw new IllegalParameterException(
						1004,
						"objEntry");
				}
				this.m_objRegistryInfo = new UnicodeCharacterRegistryInfo();
				//Unicode文字の登録情報保持クラスのインスタンス初期化処理
				this.m_objRegistryInfo.InitializeInstance();
				//外字登録情報の登録
				AddCharacterInfo(objEntry);
			}
		}

		/// <summary>
		/// the instance discarding process.
		/// </summary>
		public virtual void DeleteInstance() {
			lock (this) {
				if (this.m_objRegistryInfo != null) {
					//Unicode文字の登録情報保持クラスのインスタンス破棄処理
					this.m_objRegistryInfo.DeleteInstance();
					this.m_objRegistryInfo = null;
				}
			}
		}

		/// <summary>
		/// get the number of registered user-defined characters.
		/// </summary>
		/// <returns>Number of registered User-Defined character</returns>
		public virtual int GetRegistryCount() {
			lock (this) {
				return this.m_objRegistryInfo.GetCount();
			}
		}

		/// <summary>
		/// For transmission of character codes, get the command of a mechanism that complies with the JavaPOS standard for the International character set and character set information.
		/// </summary>
		/// <param name="iCode">character code to be sent</param>
		/// <param name="iCurrentICS">get International character set information</param>
		/// <param name="iPageNumber">Gets character set information</param>
		/// <param name="iKanjiMode">Kanji print mode</param>
		/// <returns>Byte string array print</returns>
		public virtual byte[] GetCommand(
			int iCode,
			int iCurrentICS,
			int iPageNumber,
			int iKanjiMode) {
			lock (this) {
				//戻り値作成用
				ByteArray btAry = new ByteArray();

				//漢字制御コードの設定 (漢字制御がON/OFFできるものがない)
				if (iKanjiMode != 0) {
					if (!this.IsWordChar(iCode)) {
						btAry.Append(GetKANJIResetCommand());
					} else {
						btAry.Append(GetKANJISetCommand());
					}
				}

				//文字データの設定
				// Unicode文字の登録データ取得メソッドからコマンドデータを取得
				try {
					btAry.Append(this.m_objRegistryInfo.GetCommand(iCode));
				} catch (IllegalParameterException) {
					//キャラクタセットは露心不可のため、ここでは、何もしない。正しい引数でコールしているため、ここでのIllegalPararameterExceptionは、
					//とりあえず例外が発生するといった、OLEPOSの仕様に合わせただけ
				}

				//国際文字コード指定
				btAry.Append(GetCommandInternationalChar(iCurrentICS));

				//キャラクタテーブル指定
				btAry.Append(GetCommandCharTable(iPageNumber));

				//漢字制御コードの設定 (漢字制御がON/OFFできるものがない)
				if (iKanjiMode != 0) {
					if (iKanjiMode == 1) {
						btAry.Append(GetKANJIResetCommand());
					} else {
						btAry.Append(GetKANJISetCommand());
					}
				}

				//返すバイトデータ配列作成
				return btAry.GetBytes();
			}
		}

        /// <summary>
		/// this method, determines whether the word character.
		/// </summary>
        /// <para>Word characters means (in the case of countermeasures not supported by the so-called Korean Kanji printer Korean alphabet) has a character to draw a gap. </para>
        /// <para>In this way, the word character or a non-word character, there is a wide variety of determinations depending on the printer. </para>
        /// <para>. When developing a new printer, the determination criteria for the Word character in the Properties.cmn_UnicodeCharacter.xml</para>
		/// <param name="iCode">character code</param>
		/// <returns>whether the word character(true: is the word character, false: is not a word character)</returns>
		public bool IsWordChar(int iCode) {
			lock (this) {
				bool bWordChar = false;

				// Unicode文字の登録データがあるかを確認
				try {
					bWordChar = this.m_objRegistryInfo.IsWordChar(iCode);
				} catch (IllegalParameterException) {
					//キャラクタセットは露心不可のため、ここでは、何もしない。正しい引数でコールしているため、ここでのIllegalPararameterExceptionは、
					//とりあえず例外が発生するといった、OLEPOSの仕様に合わせただけ
				}

				return bWordChar;
			}
		}

		/// <summary>
		/// check the existence of character data that has been registered by using the Unicode number as the key.
		/// </summary>
		/// <param name="iCode">character code format</param>
		/// <returns>(true: there is no check result, false: there)</returns>
		public virtual bool IsRegistered(int iCode) {
			lock (this) {
				return this.m_objRegistryInfo.IsRegistered(iCode);
			}
		}

		#endregion

		#region クラス内部メソッド

		/// <summary>
		/// add to the registered character information from the entry information
		/// </summary>
		/// <param name="objEntry">entry information</param>
		protected virtual void AddCharacterInfo(UPOSEntry objEntry) {
			//配列リストを作成
			ArrayList arraylist = ArrayList.Synchronized(new ArrayList(10));

			int iCount = 0;
			//エントリを抜き出すために、番号をインクリメント
			int i = 0;
			for (i = 0; i < 1; i = 0) {
				iCount++;
				//キーの名前を作る
				StringBuilder sbKey = new StringBuilder();
				sbKey.Append(ENTRY_KEYNAME_HEADER);
				sbKey.Append(iCount);

				//nullまたは""が返ってきたらbreak;
				String strTmp;
				try {
					strTmp = objEntry.GetStringValue(sbKey.ToString());
				} catch (UPOSEntryException) {
					break;
				}
				if (strTmp.Length == 0) {
					break;
				}

				//ArrayListに格納;
				arraylist.Add(strTmp);
			}

			//トークナイズする
			for (i = 0; i < arraylist.Count; i = i + 1) {
				String strTmp = (String) arraylist[i];
				String[] astrTmp = strTmp.Split(ENTRY_SEPARATE_TOKEN.ToCharArray());

				//USP文字先頭に"U+"を継ぐエントリのみキー値として見る
				String strKey = astrTmp[0];
				if (!((astrTmp.Length == 0) || (strKey.Length == 0) || !(strKey.StartsWith("U+")))) {
					int iAfterDot = 0;
					try {
						iAfterDot = System.Convert.ToInt32(strKey.Substring(2), 16);
					} catch (Exception) {
						continue;
					}

					//Unicode文字部分の抜き出し。
					String strUnicodeChar;
					//Unicode文字部分のみの場合
					if (astrTmp.Length == 1) {
						strUnicodeChar = strTmp.Substring(strKey.Length);
					} else {
						strUnicodeChar = strTmp.Substring(strKey.Length + 1);
					}

					//文字データ部分の抜き出し
					String[] astrDataAfterDot = strUnicodeChar.Split(ENTRY_SEPARATE_TOKEN.ToCharArray());

					int iCountry = 0;
					int iPageAddress = 0;
					byte[] data = null;
					ByteArray btArrayCommond = new ByteArray();
					switch (astrDataAfterDot.Length) {
						case 1: // 16x16 Dot固定でいいので、文字コードのみ指定でもOK。
							data = this.ParseBytes(ConvertByteData(astrDataAfterDot[0]));
							break;
						case 3: // 任意の国際文字指定とページアドレス指定あり。
							if (astrDataAfterDot[0].Length != 0) {
								//国際文字はInt型であるか？
								try {
									iCountry = Int32.Parse(astrDataAfterDot[0]);
								} catch (Exception) {
									continue;
								}
								//国際文字コマンドを取得
								btArrayCommond.Append(GetCommandInternationalChar(iCountry));
							}
							if (astrDataAfterDot[1].Length != 0) {
								//ページアドレスはInt型であるか？
								try {
									iPageAddress = Int32.Parse(astrDataAfterDot[1]);
								} catch (Exception) {
									continue;
								}
								//キャラクタテーブル
								btArrayCommond.Append(GetCommandCharTable(iPageAddress));
							}
							//文字データのparse
							data = this.ParseBytes(ConvertByteData(astrDataAfterDot[2]));
							break;
						default:
							continue;
					}

					//文字データがなければ。スキップする
					if ((data == null) || (data.Length == 0)) {
						continue;
					}
					//文字データの作成
					btArrayCommond.Append(data);

					// Unicode文字の登録情報保持クラスに追加
					this.m_objRegistryInfo.Add(iAfterDot, btArrayCommond.GetBytes());
				}
			}
		}

		/// <summary>
		/// the Character Control Information, input from the File to the data for transmission
		/// should be the hex string 0x~2 has changed to add commas for everything.
		/// received string, "0x20AABB"
		/// 戻す文字列, "0x20,0xAA,0xBB"
		/// </summary>
		/// <param name="strData">character control information, input from the File</param>
		/// <returns>character control information</returns>
		protected virtual string ConvertByteData(string strData) {
			String strHex = strData.Substring(2);
			//16進数文字が奇数の場合は、'0'を付加
			if ((strHex.Length % 2) == 1) {
				strHex = "0" + strHex;
			}

			StringBuilder sb = new StringBuilder();
			int i;
			for (i = 0; i < strHex.Length; i = i + 2) {
				sb.Append("0x");
				sb.Append(strHex.Substring(i, (i + 2) - (i)));
				if ((i + 2) < strHex.Length) {
					sb.Append(",");
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// get submission of the international character code specification command
		/// </summary>
		/// <param name="iCountryCode">国際文字のインデックス</param>
		/// <returns>国際文字指定コマンド</returns>
		protected virtual byte[] GetCommandInternationalChar(int iCountryCode) {
			byte[] btArray = new byte[0];
			//戻り値作成用
			ByteArray btAry = new ByteArray();

			//送信コマンド作成
			btAry.Append("\u001BR");
			btAry.Append(iCountryCode);

			//返すバイトデータ配列作成
			btArray = btAry.GetBytes();
			return btArray;
		}

		/// <summary>
		/// get submission of the character table specification command
		/// </summary>
		/// <param name="iPageNumber">キャラクタセットのページアドレス</param>
		/// <returns>キャラクタセット指定コマンド</returns>
		protected virtual byte[] GetCommandCharTable(int iPageNumber) {
			byte[] btArray = new byte[0];
			//戻り値作成用
			ByteArray btAry = new ByteArray();

			//送信コマンド作成
			btAry.Append("\u001Bt");
			btAry.Append(iPageNumber);

			//返すバイトデータ配列作成
			btArray = btAry.GetBytes();
			return btArray;
		}

		/// <summary>
		/// get the kana word mode character control code transmitted.
		/// </summary>
		/// <returns>Kanji Mode code transmitted</returns>
		protected virtual byte[] GetKANJISetCommand() {
			byte[] btArray = new byte[0];
			//戻り値作成用
			ByteArray btAry = new ByteArray();

			//送信コマンド作成
			btAry.Append(CommandConst.CMD_SET_FONTMODE_KANJI);

			//返すバイトデータ配列作成
			btArray = btAry.GetBytes();
			return btArray;
		}

		/// <summary>
		/// get the kana word mode character control code transmitted.
		/// </summary>
		/// <returns>Character control code transmitted</returns>
		protected virtual byte[] GetKANJIResetCommand() {
			byte[] btArray = new byte[0];
			//戻り値作成用
			ByteArray btAry = new ByteArray();

			//送信コマンド作成
			btAry.Append("\u001C.\u001CC\0");

			//返すバイトデータ配列作成
			btArray = btAry.GetBytes();
			return btArray;
		}

		/// <summary>
		/// character code string to convert each of the byte array
		/// </summary>
		/// <param name="strData">文字コード文字列を,で区切って並べた文字列</param>
		/// <returns>byte array strings</returns>
		protected virtual byte[] ParseBytes(string strData) {
			String[] stingTA = strData.Split(ENTRY_SEPARATE_TOKEN.ToCharArray());

			//配列要素分お知らせ文字列要素分数分byte配列要素カウントアップして変換し配列に格納する
			byte[] outBytes = new byte[stingTA.Length];

			int iCount = 0;
			int iLength = stingTA.Length;
			for (iCount = 0; iCount < iLength; ++iCount) {
				//'0x'＋16進数表記であるか？
				if (stingTA[iCount].Length != 4) {
					break;
				}
				if (!(stingTA[iCount].StartsWith("0x"))) {
					break;
				}
				//変換できない文字があったら
				try {
					outBytes[iCount] = (byte) System.Convert.ToInt32(stingTA[iCount].Substring(2, stingTA[iCount].Length - 2), 16);
				} catch (Exception) {
					break;
				}
			}
			return outBytes;
		}

		#endregion
	}
}
