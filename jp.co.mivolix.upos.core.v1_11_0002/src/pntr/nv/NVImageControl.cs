/*
 * Tracks up to nine NV image registrations for one logical name. It keeps an array of structs
 * filled from the front, a parallel key-code table, and one saved command file per key named
 * logicalName_keyCode. GetNextKeyCode stores the key code that SetRegistorCommand uses for the
 * file name and RegistoryFile assigns to the struct. Every registration or deletion is persisted
 * through NVImage.UpdateEntry. Key codes range from 1 to 9025 and travel to the device as two
 * characters in base 95, each offset by 32.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.nv
{
	using System;

	public class NVImageControl
	{
		/// <summary>
		/// NVイメージ登録時に指定するキーコードの現在の桁 </summary>
		protected int m_iRegistoryCounter;

		/// <summary>
		/// 論理名取得
		/// </summary>
		/// <returns>論理名</returns>
		public virtual string GetLogicalName()
		{
			return m_strLogicalName;
		}

		/// <summary>
		/// NVイメージレベル取得
		/// </summary>
		/// <returns>NVイメージレベル</returns>
		public virtual int GetLevel()
		{
			return m_iLevel;
		}

		/// <summary>
		/// レベル </summary>
		protected int m_iLevel = 2;

		/// <summary>
		/// 画像登録登録用コンテナ </summary>
		protected NVImageStruct[] m_NVImageStructs;

		/// <summary>
		/// 次回登録用キーコード </summary>
		protected int m_iNewKeyCode = -1;

		/// <summary>
		/// キーコード格納用テーブル </summary>
		protected int[] m_aiKeyCodeTable = new int[0];

		/// <summary>
		/// 論理名 </summary>
		protected string m_strLogicalName = "";

		/// <summary>
		/// 登録に失敗したキーコード </summary>
		protected int[] m_aiFailureKeyCode = new int[0];

		/// <summary>
		/// ファイル格納ディレクトリ </summary>
		protected string m_strSaveDirectory = "";

		/// <summary>
		/// The passed structs are discarded if there are more than nine or if any fails the level
		/// checks. An out-of-range level is replaced by 2.
		/// </summary>
		public NVImageControl(string strLogicalName, NVImageStruct[] aobjNVImageStructs, int iLevel, string strDir)
		{
			m_NVImageStructs = aobjNVImageStructs;
			m_iLevel = iLevel;
			m_strLogicalName = strLogicalName;
			m_strSaveDirectory = strDir;
			m_iRegistoryCounter = 0;
			if (m_NVImageStructs != null)
			{
				if (m_NVImageStructs.Length > 9)
				{
					m_NVImageStructs = null;
				}
			}
			if (m_iLevel < 1 || m_iLevel > 3)
			{
				m_iLevel = 2;
			}

			if (m_NVImageStructs != null)
			{
				if (!CheckNVImageStructs(m_NVImageStructs, m_iLevel))
				{
					m_NVImageStructs = null;
				}
			}
			// A null or empty directory falls back to a fixed temp folder, which is created if it
			// is missing.
			if (m_strSaveDirectory == null || m_strSaveDirectory == "")
			{
				m_strSaveDirectory = "C:\\Temp\\";
				System.IO.Directory.CreateDirectory(m_strSaveDirectory);
			}
			if (m_NVImageStructs != null)
			{
				NVImageStruct objNVImageStruct;
				bool bSearched = false;
				// Structs fill slots from the front, so the first null slot gives the next free
				// index. With every slot filled, the counter is set to the array length, which means full.
				// This loop reads every entry of the array, which holds at most nine.
				for (int i = 0; i < m_NVImageStructs.Length; i++)
				{
					objNVImageStruct = m_NVImageStructs[i];
					if (objNVImageStruct == null)
					{
						m_iRegistoryCounter = i;
						bSearched = true;
						break;
					}
					// Loaded codes are appended directly, so the table keeps the same indices as
					// the slots.
					Array.Resize(ref m_aiKeyCodeTable, i + 1);
					m_aiKeyCodeTable[i] = objNVImageStruct.GetKeyCode();
				}
				if (!bSearched)
				{
					m_iRegistoryCounter = m_NVImageStructs.Length;
				}
			}
			else
			{
				// With no usable structs the key table is still empty, so this removes every saved
				// command file for the logical name.
				DeleteCommandFile();
			}

		}


		/// <summary>
		/// 次のキーコードを取得
		/// </summary>
		/// <returns>次のキーコード</returns>
		public virtual int GetNextKeyCode()
		{
			int iKeyCode = 0;

			Random clsRandom = new Random();

			// The generator is seeded from the current millisecond time. Next() % 9025 gives
			// 0..9024, and the draw repeats until CheckKeyCode accepts the value.
			clsRandom = new Random((int)(DateTime.Now.Ticks / 10000));
			do
			{
				iKeyCode = clsRandom.Next() % 9025;
				if (iKeyCode < 0)
				{
					iKeyCode *= -1;
				}
			} while (!CheckKeyCode(iKeyCode));
			m_iNewKeyCode = iKeyCode;

			return m_iNewKeyCode;
		}

		/// <summary>
		/// キーコード登録
		/// </summary>
		/// <param name="iKeyCode">キーコード</param>
		protected virtual void SetKeyCode(int iKeyCode)
		{
			int[] aiNewkeyCodeTable;

			lock (this)
			{
				// A code that CheckKeyCode rejects, such as a duplicate or 0, is left out of the
				// table without any error.
				if (CheckKeyCode(iKeyCode))
				{
					aiNewkeyCodeTable = new int[m_aiKeyCodeTable.Length + 1];
					Array.Copy(m_aiKeyCodeTable, 0, aiNewkeyCodeTable, 0, m_aiKeyCodeTable.Length);
					aiNewkeyCodeTable[m_aiKeyCodeTable.Length] = iKeyCode;
					m_aiKeyCodeTable = aiNewkeyCodeTable;
				}

			}
		}

		/// <summary>
		/// NVイメージ登録コマンドを明示化し保存する
		/// </summary>
		/// <param name="abCommand">NVイメージ登録コマンド</param>
		public virtual void SetRegistorCommand(byte[] abCommand)
		{
			System.IO.FileStream fsCommand;

			lock (this)
			{
				try
				{
					// The file name is the directory, the logical name, an underscore and
					// m_iNewKeyCode, so GetNextKeyCode must have run first. An existing file is
					// overwritten, and any I/O failure is ignored.
					fsCommand = new System.IO.FileStream(m_strSaveDirectory + m_strLogicalName + "_" + m_iNewKeyCode, System.IO.FileMode.Create);
					fsCommand.Write(abCommand, 0, abCommand.Length);
					fsCommand.Close();
				}
				catch (Exception e)
				{

				}
			}
		}

		/// <summary>
		/// キーコードの失敗配列取得
		/// </summary>
		/// <returns>キーコードの失敗配列</returns>
		public virtual int[] GetFailureKeyCode()
		{
			return m_aiFailureKeyCode;
		}

		/// <summary>
		/// 文字列型のキーコードをint型配列に変更
		/// </summary>
		/// <param name="strKeyCode">キーコード</param>
		/// <param name="bSeparated">セパレートの有無</param>
		/// <returns>キーコードのint型配列</returns>
		public static int[] ConvertKeyCodeStringToIntArray(string strKeyCode, bool bSeparated)
		{
			int[] aiKeyCodeTable = new int[0];
			lock (typeof(NVImageControl))
			{

				try
				{
					if (null != strKeyCode && "" != strKeyCode)
					{
						aiKeyCodeTable = new int[0];
						if (bSeparated)
						{
							// コマンド分割
							jp.co.mivolix.uposcommon.util.Tokenizer objTokenizer = new jp.co.mivolix.uposcommon.util.Tokenizer(strKeyCode, ",");
							aiKeyCodeTable = new int[objTokenizer.Count];
							int iIndex = 0;
							while (objTokenizer.HasMoreTokens())
							{
								// A comma-separated list of decimal numbers, such as "200, 301". A
								// token that does not parse returns an empty array through the
								// FormatException handler.
								aiKeyCodeTable[iIndex] = int.Parse(objTokenizer.NextToken().Trim());
								iIndex++;
							}
						}
						else
						{
							// Otherwise each pair of characters is one device key code, so an odd
							// length is rejected. For example, a four-character string gives two
							// codes.
							if (strKeyCode.Length % 2 == 1)
							{
								return new int[0];
							}
							int iDataLength = strKeyCode.Length / 2;
							aiKeyCodeTable = new int[iDataLength];
							for (int i = 0; i < iDataLength; i++)
							{
								aiKeyCodeTable[i] = ConvertDeviceKeyCodeToInt(strKeyCode.Substring(i * 2, (i * 2 + 2) - i * 2));
							}
						}
					}
					else
					{
						return new int[0];
					}


				}
				catch (FormatException objException)
				{
					return new int[0];
				}

			}
			return aiKeyCodeTable;

		}

		/// <summary>
		/// デバイスキーコードをint型に変更
		/// </summary>
		/// <param name="strDeviceKeyCode">キーコード</param>
		/// <returns>int型キーコード</returns>
		public static int ConvertDeviceKeyCodeToInt(string strDeviceKeyCode)
		{
			int iKeyCode;

			lock (typeof(NVImageControl))
			{
				if (strDeviceKeyCode.Length != 2)
				{
					return 0;
				}

				// Key code 200 arrives as characters 34 and 42. Decoding gives (34-32)*95 +
				// (42-32) = 200. The second character may be at most 32+95, and results above 9025
				// become 0.
				if ((strDeviceKeyCode[1] - 32) > 95)
				{
					return 0;
				}

				iKeyCode = 0;

				iKeyCode = ((strDeviceKeyCode[0] - 32) * 95) + (strDeviceKeyCode[1] - 32);
				if (iKeyCode > 9025)
				{
					return 0;
				}
			}

			return iKeyCode;
		}

		/// <summary>
		/// キーコードをデバイスに渡せるchar化する
		/// </summary>
		/// <param name="iKeyCode">キーコード</param>
		/// <returns>デバイスキーコード</returns>
		public static string ConvertIntToDeviceKeyCode(int iKeyCode)
		{
			String strReturn;

			lock (typeof(NVImageControl))
			{
				strReturn = "";

				// This is the inverse of the conversion above: 200 becomes (char)(32+2) followed
				// by (char)(32+10). Zero, negative values and values above 9025 give an empty
				// string.
				if (iKeyCode > 9025 || iKeyCode <= 0)
				{
					return "";
				}

				strReturn += (char)(32 + (iKeyCode / 95));
				strReturn += (char)(32 + (iKeyCode % 95));

			}

			return strReturn;
		}

		/// <summary>
		/// キーコードの整理を行う。(0は除外、最大９件)
		/// </summary>
		/// <param name="aiOriginalKeyCodeTable">補正前キーコードテーブル</param>
		/// <returns>補正後キーコードテーブル</returns>
		protected static int[] ReviceKeyCodeTable(int[] aiOriginalKeyCodeTable)
		{
			int[] aiReturnKeyCodeTable = new int[0];
			int iInvalidKeyCode = 0;

			////不正な値（0）の数を求める。
			for (int i = 0; i < aiOriginalKeyCodeTable.Length; i++)
			{
				// Zero and negative codes are counted here so that they can be dropped below.
				if (aiOriginalKeyCodeTable[i] <= 0)
				{
					iInvalidKeyCode++;
				}
			}

			//全て不正な値（0）にだった場合、空配列
			if (iInvalidKeyCode == aiOriginalKeyCodeTable.Length)
			{
				return new int[0];
			}
			else
			{
				// Valid codes keep their order and only the first nine are kept. For example, [0,
				// 5, -1, 7] becomes [5, 7]. An empty input also returns an empty array.
				if (aiOriginalKeyCodeTable.Length - iInvalidKeyCode > 9)
				{
					aiReturnKeyCodeTable = new int[9];
				}
				else
				{
					aiReturnKeyCodeTable = new int[aiOriginalKeyCodeTable.Length - iInvalidKeyCode];
				}
			}

			int iIndex = 0;
			for (int i = 0; i < aiOriginalKeyCodeTable.Length; i++)
			{
				if (aiOriginalKeyCodeTable[i] > 0)
				{
					aiReturnKeyCodeTable[iIndex] = aiOriginalKeyCodeTable[i];
					iIndex++;
					if (iIndex >= 9)
					{
						break;
					}
				}
			}

			return aiReturnKeyCodeTable;
		}

		/// <summary>
		/// 構造体のチェックを行う
		/// </summary>
		/// <param name="aobjNVImageStructs">チェックする構造体のオブジェクト</param>
		/// <param name="iLevel">NVイメージレベル</param>
		/// <returns>チェック結果</returns>
		protected virtual bool CheckNVImageStructs(NVImageStruct[] aobjNVImageStructs, int iLevel)
		{
			bool bResult = true;
			bool bCalledNull = false;
			if (aobjNVImageStructs == null)
			{
				return false;
			}
			if (iLevel < 1 || iLevel > 3)
			{
				iLevel = 2;
			}
			for (int i = 0; i < aobjNVImageStructs.Length; i++)
			{
				NVImageStruct objNVImageStruct = aobjNVImageStructs[i];
				// Null slots are allowed only at the end. A non-null struct after a null one makes
				// the whole array invalid.
				if (objNVImageStruct == null)
				{
					bCalledNull = true;
					continue;
				}
				if (bCalledNull)
				{
					bResult = false;
					break;
				}

				//キーコードのチェック
				int iKeyCode = objNVImageStruct.GetKeyCode();
				if (iKeyCode <= 0 || iKeyCode > 9025)
				{
					bResult = false;
					break;
				}

				//ファイル名のチェック
				if (objNVImageStruct.GetFileName().Equals(""))
				{
					bResult = false;
					break;
				}

				//画像幅のチェック
				if (objNVImageStruct.GetImageWidth() < 0)
				{
					bResult = false;
					break;
				}

				//画像の高さのチェック
				if (objNVImageStruct.GetImageHeight() < 0)
				{
					bResult = false;
					break;
				}

				//印刷DPIのチェック
				if (objNVImageStruct.GetPrintingDPI() < 0)
				{
					bResult = false;
					break;
				}

				//色数のチェック
				if (objNVImageStruct.GetUsedColor() < 0)
				{
					bResult = false;
					break;
				}

				//ファイルサイズのチェック
				if ((iLevel == 2 || iLevel == 3))
				{
					if (objNVImageStruct.GetFileSize() < 0)
					{
						bResult = false;
						break;
					}
				}

				//ファイルのタイムスタンプのチェック
				if (iLevel == 3)
				{
					if (objNVImageStruct.GetTimeStamp() < 0)
					{
						bResult = false;
						break;
					}
				}
			}
			return bResult;
		}

		/// <summary>
		/// 再登録の要不要チェック
		/// </summary>
		/// <param name="aiOrgKeyCodeTable">キーコードのテーブル</param>
		/// <returns>[true]、要      [false]、否</returns>
		public virtual bool NeedReset(int[] aiOrgKeyCodeTable)
		{
			int[] aiKeyCodeTable = ReviceKeyCodeTable(aiOrgKeyCodeTable);
			bool bNeedReset = false;

			if (m_NVImageStructs != null)
			{
				// A reset is needed when nothing is stored yet, or when the device's key codes
				// differ in any way from the table. The new key is not counted in that comparison.
				// CompareKeyCode also refreshes m_aiFailureKeyCode as a side effect.
				if (m_iRegistoryCounter == 0)
				{
					bNeedReset = true;
				}
				else
				{
					if (CompareKeyCode(aiKeyCodeTable, false) != 0)
					{
						bNeedReset = true;
					}
				}
			}
			else
			{
				bNeedReset = true;
			}

			return bNeedReset;
		}


		/// <summary>
		/// 画像ファイルの重複を調査
		/// </summary>
		/// <param name="objNVImageStruct">CheckHealthでもらった構造体</param>
		/// <returns>[-1以下]重複なし           [0超]重複あり</returns>
		public virtual int CheckRegistoryFile(NVImageStruct objNVImageStruct)
		{
			int iCheckResult = -1;

			if (m_NVImageStructs != null)
			{
				NVImageStruct NVImageStruct;
				for (int i = 0; i < m_NVImageStructs.Length; i++)
				{
					// This reads every slot and stops at the first empty one. The result
					// is the key code of a matching struct, or -1.
					NVImageStruct = m_NVImageStructs[i];
					if (NVImageStruct == null)
					{
						break;
					}

					// A stored slot with an empty file name ends the search at once with -1.
					if (NVImageStruct.GetFileName().Equals(""))
					{
						return -1;
					}
					// The comparison depth follows the NV level.
					if (objNVImageStruct.Equals(NVImageStruct, m_iLevel))
					{
						iCheckResult = NVImageStruct.GetKeyCode();
						break;

					}
				}

			}
			else
			{
				iCheckResult = -1;
			}


			return iCheckResult;
		}

		/// <summary>
		/// 構造体を登録する
		/// </summary>
		/// <param name="objNVImageStruct">CheckHealthでもらった構造体</param>
		/// <returns>[0超]登録成功、キーコード        [-1以下]登録失敗</returns>
		public virtual int RegistoryFile(NVImageStruct objNVImageStruct)
		{
			int iCheckResult = CheckRegistoryFile(objNVImageStruct);
			// A struct that is already registered returns its existing key code, and nothing is
			// added.
			if (iCheckResult != -1)
			{
				return iCheckResult;
			}

			if (m_NVImageStructs == null)
			{
				// The first registration creates nine empty slots and makes sure a new key code
				// exists.
				m_NVImageStructs = new NVImageStruct[9];
				m_iRegistoryCounter = 0;
				m_aiKeyCodeTable = new int[0];
				if (m_iNewKeyCode == -1)
				{
					GetNextKeyCode();
				}
			}

			if (m_iRegistoryCounter == 9 || m_iRegistoryCounter >= m_NVImageStructs.Length)
			{
				return -1;
			}

			// The caller's struct receives the key code, and a clone of it is what gets stored. It
			// is persisted before the key table and the counter are updated.
			objNVImageStruct.SetKeyCode(m_iNewKeyCode);
			m_NVImageStructs[m_iRegistoryCounter] = (NVImageStruct)objNVImageStruct.Clone();
			NVImage.UpdateEntry(m_strLogicalName, m_NVImageStructs);
			SetKeyCode(m_iNewKeyCode);
			m_iRegistoryCounter++;

			return m_iNewKeyCode;
		}

		/// <summary>
		/// ファイル登録上限数を超えているか確認
		/// </summary>
		/// <returns>[true]：依然余裕あり        [false]：一杯一杯</returns>
		public virtual bool CanRegistoryFile()
		{
			// With no struct array, only a counter of 9 reports the slots as full.
			if (m_iRegistoryCounter == 9 || (m_NVImageStructs != null && m_iRegistoryCounter >= m_NVImageStructs.Length))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// キーコードを比較する。
		/// </summary>
		/// <param name="aiKeyCode">キーコードの配列</param>
		/// <param name="bAddNewKey">新規キーコードを使用するかのフラグ</param>
		/// <returns>[-1以下]              指定されたキーコードが登録されているキーコードより少ない場合[0]        同じ件数かつ中身が同じ場合[1以上]        指定されたキーコードが登録されているキーコードより多い場合</returns>
		public virtual int CompareKeyCode(int[] aiKeyCode, bool bAddNewKey)
		{
			int[] aiSendKeyCode = ReviceKeyCodeTable(aiKeyCode);  //送られた引数の有効キーコードのみ格納
			int[] aiKeyCodeTable;

			// The pending new key is counted only when the caller asks for it, a key exists, and
			// fewer than nine are stored.
			if (m_iNewKeyCode != -1 && bAddNewKey != false && m_aiKeyCodeTable.Length < 9)        //新規キーコードがあって、テーブルに9個未満の場合は新規キーコードを含んだテーブルを作る。
			{
				aiKeyCodeTable = new int[m_aiKeyCodeTable.Length + 1];
				Array.Copy(m_aiKeyCodeTable, 0, aiKeyCodeTable, 0, m_aiKeyCodeTable.Length);
				aiKeyCodeTable[m_aiKeyCodeTable.Length] = m_iNewKeyCode;
			}
			else        //それ以外の場合は概存のテーブルを使用。
			{
				aiKeyCodeTable = m_aiKeyCodeTable;
			}

			int iReturn;
			m_aiFailureKeyCode = new int[0];

			// 比較する引数のキーコードテーブルと現在のキーコードテーブルが同じ場合
			if (jp.co.mivolix.uposcommon.util.ArraysSupport.IsArrayEqual(aiSendKeyCode, aiKeyCodeTable))
			{
				// The result is 0 when the two lists are equal, 1 when they have the same length
				// but different content or the device has fewer, and -1 when the device has more.
				// For example, a table [200,300] plus new key 400 against a device [200,300] gives
				// 1, and at level 1 the failures are [400].
				iReturn = 0;
			}
			else if (aiSendKeyCode.Length == aiKeyCodeTable.Length)
			{
				iReturn = 1;
			}
			else if (aiSendKeyCode.Length < aiKeyCodeTable.Length)
			{
				iReturn = 1;
				if (m_iLevel == 1)
				{
					// Failure codes are filled only when the device list is shorter and the level
					// is 1, or when the device list is longer.
					m_aiFailureKeyCode = CheckFailureKeyCode(aiSendKeyCode, aiKeyCodeTable);
				}
			}
			else
			{
				iReturn = -1;
				m_aiFailureKeyCode = CheckFailureKeyCode(aiKeyCodeTable, aiSendKeyCode);
			}

			return iReturn;
		}

		/// <summary>
		///  キーコードの失敗チェック
		/// </summary>
		/// <param name="aiSmallKeyCode">配列数の少ない方</param>
		/// <param name="aiLargeKeyCode">配列数の多い方</param>
		/// <returns>登録されなかったキーコードの配列</returns>
		protected virtual int[] CheckFailureKeyCode(int[] aiSmallKeyCode, int[] aiLargeKeyCode)
		{
			int[] aiReturnKeyCode = new int[0];
			int[] aiSubKeyCode;

			if (aiSmallKeyCode.Length >= aiLargeKeyCode.Length)
			{
				return aiReturnKeyCode;
			}

			// The failures are the tail of the longer list, and only when the shorter list is
			// exactly its prefix. For example, [200] against [200,300,400] gives [300,400], while
			// [201] against the same list gives nothing.
			aiSubKeyCode = new int[aiSmallKeyCode.Length];
			Array.Copy(aiLargeKeyCode, 0, aiSubKeyCode, 0, aiSubKeyCode.Length);

			if (jp.co.mivolix.uposcommon.util.ArraysSupport.IsArrayEqual(aiSmallKeyCode, aiSubKeyCode))
			{
				aiReturnKeyCode = new int[aiLargeKeyCode.Length - aiSmallKeyCode.Length];
				Array.Copy(aiLargeKeyCode, aiSmallKeyCode.Length, aiReturnKeyCode, 0, aiReturnKeyCode.Length);
			}
			return aiReturnKeyCode;
		}

		/// <summary>
		/// キーコードのチェックし、登録できるかどうは調査
		/// </summary>
		/// <param name="iKeyCode">チェック対象となるキーコード</param>
		/// <returns>[true]：登録できるキーコード      [false]：新規登録できないキーコード。</returns>
		protected virtual bool CheckKeyCode(int iKeyCode)
		{
			if (iKeyCode == 0)
			{
				return false;
			}

			//指定されたキーコードの重複チェック
			for (int i = 0; i < m_aiKeyCodeTable.Length; i++)
			{
				if (m_aiKeyCodeTable[i] == iKeyCode)
				{
					return false;
				}
			}

			// Before anything is registered, codes below 95 are rejected. Those are the codes
			// whose first device character would be exactly the offset 32.
			if (m_iRegistoryCounter == 0)
			{
				if (iKeyCode < 95)
				{
					return false;
				}
			}
			else
			{
				//キーコードが新規キーコードの隣の場合
				if (m_iNewKeyCode != -1)
				{
					// A code directly next to the pending new key, or to the last stored key, is
					// rejected.
					if (iKeyCode == (m_iNewKeyCode + 1) || iKeyCode == (m_iNewKeyCode - 1))
					{
						return false;
					}

				}

				//キーコードがひとつ前のキーコードの隣の場合
				if (iKeyCode == (m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] + 1) || iKeyCode == (m_aiKeyCodeTable[m_aiKeyCodeTable.Length - 1] - 1))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// 指定されたキーコードのコマンドを取得する。
		/// </summary>
		/// <param name="aiSpecifiedKeyCode">制御する対象のキーコード。Null、もしくは長さが０の場合、アプリケーション側で保持しているキーコードを利用する。</param>
		/// <returns>制御コマンド</returns>
		public virtual byte[] GetNVCommand(int[] aiSpecifiedKeyCode)
		{
			int[] aiUseKeyCode;
			byte[] abyReadBuffer;
			System.IO.MemoryStream msWriteBuffer;
			int iWriteIndex;
			byte[] abyReturnData;

			lock (this)
			{
				//キーコードの整理
				aiUseKeyCode = (aiSpecifiedKeyCode == null) ? null : ReviceKeyCodeTable(aiSpecifiedKeyCode);

				// A null list, or one with no valid codes left after cleaning, falls back to the
				// stored key table.
				if (aiUseKeyCode == null || aiUseKeyCode.Length == 0)
				{
					aiUseKeyCode = m_aiKeyCodeTable;
				}

				//保存済みのコマンドを連結する。
				abyReadBuffer = new byte[0];
				msWriteBuffer = new System.IO.MemoryStream();
				iWriteIndex = 0;

				for (int i = 0; i < aiUseKeyCode.Length; i++)
				{
					try
					{
						// Each key's saved command file is read in full and appended in key order.
						// A missing or unreadable file is skipped silently.
						System.IO.FileStream objFileReadStream = new System.IO.FileStream(m_strSaveDirectory + m_strLogicalName + "_" + aiUseKeyCode[i], System.IO.FileMode.Open, System.IO.FileAccess.Read);

						long lLength = (objFileReadStream.Length - objFileReadStream.Position);

						//ファイルからデータ読み取り
						abyReadBuffer = new byte[(int)lLength];
						jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonConvert.ReadInput(objFileReadStream, ref abyReadBuffer, 0, abyReadBuffer.Length);
						objFileReadStream.Close();

						msWriteBuffer.Write(abyReadBuffer, iWriteIndex, abyReadBuffer.Length);
					}
					catch (Exception e)
					{

					}
				}
				abyReturnData = msWriteBuffer.ToArray();
			}


			return abyReturnData;
		}

		/// <summary>
		/// NVイメージ削除コマンドを作成する。
		/// </summary>
		/// <param name="iKeyCode">制御する対象のキーコード。-1の場合、すべてを削除するコマンドを返却。</param>
		public virtual void DeleteKeyCode(int iKeyCode)
		{
			lock (this)
			{
				// A key of -1 clears every slot, key and count.
				if (iKeyCode == -1)
				{
					//申請されたキーコードはアプリケーション側で管理しているNVのすべてを示すIDのときは、すべてを削除し0件。
					if (m_NVImageStructs != null)
					{
						m_NVImageStructs = null;
					}
					m_aiKeyCodeTable = new int[0];
					m_iRegistoryCounter = 0;
				}
				else
				{
					//対象キーコードが含まれない場合は、何もしない。
					int[] aiKeyCodeSort = new int[m_aiKeyCodeTable.Length];
					m_aiKeyCodeTable.CopyTo(aiKeyCodeSort, 0);
					Array.Sort<int>(aiKeyCodeSort);

					if (Array.BinarySearch(aiKeyCodeSort, iKeyCode) < 0)
					{
						return;
					}

					//対象キーコードが含まれている場合は、含まれているキーコードを外してキーコードテーブルを作りなおし。
					int[] aiReMakeKeyCodeTable = new int[m_aiKeyCodeTable.Length - 1];
					int iIndex = 0;
					for (int i = 0; i < m_aiKeyCodeTable.Length; i++)
					{
						//同じ場合は削除
						if (iKeyCode == m_aiKeyCodeTable[i])
						{
							// The matching slot is emptied, and the following structs are moved
							// forward. For example, keys [200,300,400] with 300 removed give
							// [200,400], slots [s200,s400,null], and a count of 2.
							m_NVImageStructs[i] = null;
							m_iRegistoryCounter--;
							continue;
						}
						aiReMakeKeyCodeTable[iIndex] = m_aiKeyCodeTable[i];

						//構造体の詰め直し
						NVImageStruct tmpStruct = m_NVImageStructs[i];
						m_NVImageStructs[i] = null;
						m_NVImageStructs[iIndex] = tmpStruct;

						iIndex++;
					}
					m_aiKeyCodeTable = aiReMakeKeyCodeTable;
				}

				//必要のないファイルを削除
				DeleteCommandFile();
				// The entry is saved after compaction. For a full delete, the slot array saved
				// here is null.
				NVImage.UpdateEntry(m_strLogicalName, m_NVImageStructs);
			}

		}


		/// <summary>
		/// NVイメージ削除コマンドを取得します。
		/// </summary>
		/// <param name="iKeyCode">削除する対象のキーコード。すべて削除する場合は-1を指定。</param>
		public byte[] GetDeleteNVImageCommand(int iKeyCode)
		{
			byte[] abCommand = new byte[0];

			// This only builds the bytes and leaves the stored state unchanged; DeleteKeyCode
			// updates the state separately.
			if (iKeyCode == -1)
			{
				//画像の全削除
				abCommand = new byte[] { 0x1D, 0x28, 0x4C, 0x05, 0x00, 0x30, 0x41, 0x43, 0x4C, 0x52 };
			}
			else
			{
				System.IO.MemoryStream msWriteData = new System.IO.MemoryStream();
				byte[] abData = new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x42 };

				//両方配列で格納し繋げて格納する。
				msWriteData.Write(abData, 0, abData.Length);
				// The key is appended as its two device characters, converted to bytes.
				byte[] abKeycode = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonConvert.ToByteArray(ConvertIntToDeviceKeyCode(iKeyCode));
				msWriteData.Write(abKeycode, 0, abKeycode.Length);
				abCommand = msWriteData.ToArray();
			}
			return abCommand;
		}
		/// <summary>
		/// いらないファイルを削除する。
		/// </summary>
		protected virtual void DeleteCommandFile()
		{
			lock (this)
			{
				System.IO.DirectoryInfo objDirectory = new System.IO.DirectoryInfo(m_strSaveDirectory);
				System.IO.FileInfo[] objFileInfo = objDirectory.GetFiles();

				int iIndex = -1;
				string strFile = "";
				string strCheckKeyCode = "";
				bool bDelete = false;
				for (int i = 0; i < objFileInfo.Length; i++)
				{
					bDelete = false;
					// The files considered are those whose names contain the logical name followed
					// by an underscore.
					if (!System.IO.Directory.Exists(objFileInfo[i].FullName) && objFileInfo[i].Name.IndexOf(m_strLogicalName + "_") != -1)
					{
						iIndex = objFileInfo[i].Name.LastIndexOf(m_strSaveDirectory);
						if (iIndex != -1)
						{

							strFile = objFileInfo[i].Name.Substring(iIndex + 1);
						}
						else
						{

							strFile = objFileInfo[i].Name;
						}

						try
						{
							// The text after the name and underscore must parse as an integer. For
							// example, with name P and keys [200], the file P_300 is deleted,
							// P_200 is kept and P_x is skipped.
							strCheckKeyCode = strFile.Substring((m_strLogicalName.Length + 1));
							int iCheckKeyCode = int.Parse(strCheckKeyCode);

							bDelete = true;

							for (int j = 0; j < m_aiKeyCodeTable.Length; j++)
							{

								if (iCheckKeyCode == m_aiKeyCodeTable[j])
								{

									bDelete = false;
									break;
								}
							}
						}
						catch (Exception e)
						{
							continue;
						}


						if (bDelete == true)
						{
							// Delete failures are ignored, so a file that cannot be deleted stays
							// for a later pass.
							try
							{

								if (System.IO.File.Exists(objFileInfo[i].FullName))
								{
									System.IO.File.Delete(objFileInfo[i].FullName);
								}
								else if (System.IO.Directory.Exists(objFileInfo[i].FullName))
								{
									System.IO.Directory.Delete(objFileInfo[i].FullName);
								}
							}
							catch (Exception e)
							{

							}
						}
					}
				}
			}
		}

	}

}
