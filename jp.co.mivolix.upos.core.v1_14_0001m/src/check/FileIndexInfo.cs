/*
 * Keeps a string-to-integer map in memory and mirrors it to one binary file, so the map survives
 * restarts. InitializeInstance creates the map, makes the directory and reads any existing file.
 * After that, each change made under the lock (Add, RemoveAt, RemoveAll) rewrites the whole file
 * from the map. The file is a run of records: a 4-byte little-endian value, a 4-byte little-endian
 * key length, then the key bytes in Encoding.Default. DeleteInstance drops both the map and the
 * file reference, so other members need a fresh InitializeInstance after it.
 */
using System;
using System.Collections;
using System.IO;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	/// <summary> キーとインデックス値の関連付けを保有するクラス </summary>
	public class FileIndexInfo
	{
		
		/// <summary> キーを持つマップデータ。 </summary>
		protected System.Collections.IDictionary m_objMap;
		
		/// <summary> マップデータの保存ファイル。 </summary>
		protected FileInfo m_objFile;
		
		
		public FileIndexInfo()
		{
		}
		
		/// <summary> マップデータを初期化を行います。 </summary>
		/// <param name="strSaveDirectory">マップデータの保存ディレクトリ。
		/// </param>
		/// <param name="strFileName">マップデータの保存ファイル名。
		/// </param>
		public virtual void  InitializeInstance(System.String strSaveDirectory, System.String strFileName)
		{
			// The map must exist before LoadData, which clears and fills it.
			m_objMap = new System.Collections.Hashtable();
			
			// The directory path goes through FileInfo only to get its full path; a security
			// failure while creating the directory is ignored here.
			FileInfo fileDir = new FileInfo(strSaveDirectory);
			try
			{
				Directory.CreateDirectory(fileDir.FullName);
			}
			catch (System.Security.SecurityException)
			{
			}
			m_objFile = new FileInfo(strSaveDirectory + "\\" + strFileName);
			
			// A missing file leaves the map empty.
			LoadData();
		}
		
		/// <summary> マップデータを破棄を行います。 </summary>
		public virtual void  DeleteInstance()
		{
			m_objMap.Clear();
			m_objMap = null;
			m_objFile = null;
		}
		
		/// <summary> マップにキーが含まれるか判定を行います。
		/// </summary>
		/// <param name="strKey">キー
		/// </param>
		/// <returns> 判定結果。
		/// 
		/// </returns>
		public virtual bool ContainsKey(System.String strKey)
		{
			lock (this)
			{
				return m_objMap.Contains(strKey);
			}
		}
		
		/// <summary> マップにキーとインデックス値を追加します。
		/// </summary>
		/// <param name="strKey">キー
		/// </param>
		/// <param name="iValue">値
		/// </param>
		public virtual void  Add(System.String strKey, int iValue)
		{
			lock (this)
			{
				// Hashtable.Add throws on a duplicate key before SaveData runs, so the file is
				// rewritten only when the key was new.
				m_objMap.Add(strKey, iValue);
				SaveData();
			}
		}
		
		/// <summary> マップから指定したキーのデータを削除を行います。
		/// </summary>
		/// <param name="strKey">キー
		/// </param>
		public virtual void  RemoveAt(System.String strKey)
		{
			lock (this)
			{
				// Removing an absent key leaves the map unchanged but still rewrites the file.
				m_objMap.Remove(strKey);
				SaveData();
			}
		}
		
		/// <summary> マップのデータをすべて削除を行います。 </summary>
		public virtual void  RemoveAll()
		{
			lock (this)
			{
				m_objMap.Clear();
				SaveData();
			}
		}
		
		/// <summary> 指定したキーが含まれるデータのインデックス値を取得します。
		/// </summary>
		/// <param name="strKey">キー
		/// </param>
		/// <returns> 取得できたデータ。
		/// 
		/// </returns>
		public virtual int Get(System.String strKey)
		{
			lock (this)
			{
				System.Object iVal = null;
				iVal = m_objMap[strKey];
				if (iVal == null)
				{
					// A missing key yields 0, which cannot be told apart from a stored 0;
					// StorageMemory checks ContainsKey first for that reason.
					return 0;
				}
				return (int) iVal;
			}
		}
		
		/// <summary> マップデータをファイルから読み込みます。</summary>
		protected virtual void  LoadData()
		{
			// An absent file is the normal state for an empty map, because SaveData deletes the
			// file and writes nothing when the map is empty.
			if (!File.Exists(m_objFile.FullName))
			{
				return ;
			}
			
			FileStream inpFile = null;
			try
			{
				inpFile = new FileStream(m_objFile.FullName, FileMode.Open, FileAccess.Read);
			}
			catch (FileNotFoundException)
			{
				return ;
			}
			
			// The whole file is read into one buffer sized from its length.
			int iLen = (int) m_objFile.Length;
			byte[] abyImage = new byte[iLen];
			try
			{
				inpFile.Read(abyImage, 0, abyImage.Length);
			}
			catch (System.IO.IOException)
			{
				return ;
			}
			finally
			{
				try
				{
					inpFile.Close();
				}
				catch (System.IO.IOException)
				{
				}
				inpFile = null;
			}
			
			int iOffset = 0;
			int iValue= 0;
			int iStrLen = 0;
			System.String strKey = null;
			
			// Loaded records replace whatever the map held.
			m_objMap.Clear();
			
			// Each pass needs a full 8-byte header, and trailing bytes shorter than that are
			// ignored. Example: value 5 with the ASCII key "AB" is stored as 05 00 00 00 02 00 00
			// 00 41 42, which reads back as value 5, length 2, then the key.
			while (iOffset + 8 <= iLen)
			{
				iValue = 255 & abyImage[iOffset + 0];
				iValue += (255 & abyImage[iOffset + 1]) << 8;
				iValue += (255 & abyImage[iOffset + 2]) << 16;
				iValue += (255 & abyImage[iOffset + 3]) << 24;
				
				iStrLen = 255 & abyImage[iOffset + 4];
				iStrLen += (255 & abyImage[iOffset + 5]) << 8;
				iStrLen += (255 & abyImage[iOffset + 6]) << 16;
				iStrLen += (255 & abyImage[iOffset + 7]) << 24;
				
				iOffset += 8;
				
				// A record whose key runs past the end of the data ends loading, and the records
				// before it are kept.
				if (iLen < iOffset + iStrLen)
				{
					break;
				}
				
				// The key bytes are decoded with the same encoding that GetBinary uses.
				strKey = System.Text.Encoding.Default.GetString(abyImage, iOffset, iStrLen);
				iOffset += iStrLen;
				
				System.Object iVal = iValue;
				// Indexer assignment, unlike Add, lets a later record with the same key overwrite
				// an earlier one.
				m_objMap[strKey] = iVal;
			}
		}
		
		/// <summary> マップデータをファイルに保存を行います。</summary>
		protected virtual void  SaveData()
		{
			// The old file is removed first so that an empty map leaves no file behind.
			if (File.Exists(m_objFile.FullName))
			{
				try
				{
					File.Delete(m_objFile.FullName);
				}
				catch (System.Security.SecurityException)
				{
				}
			}
			
			if (m_objMap.Count == 0)
			{
				return ;
			}
			
			FileStream outFile = null;
			try
			{
				outFile = new FileStream(m_objFile.FullName, FileMode.Create);
			}
			catch (FileNotFoundException)
			{
			}
			catch (System.IO.IOException)
			{
			}
			
			// Records are written in the Hashtable's enumeration order, which is not defined;
			// LoadData does not depend on record order.
			System.Collections.IEnumerator itr = m_objMap.GetEnumerator();
			
			int iVal = 0;
			System.String strKey = null;
			
			System.Collections.DictionaryEntry data;
			byte[] abyData = null;
			
			while (itr.MoveNext())
			{
				data = (System.Collections.DictionaryEntry) itr.Current;
				iVal = (System.Int32) data.Value;
				strKey = (System.String) data.Key;
				
				abyData = GetBinary(iVal, strKey);
				
				try
				{
					outFile.Write(abyData, 0, abyData.Length);
				}
				catch (System.IO.IOException)
				{
					try
					{
						outFile.Close();
					}
					catch (System.IO.IOException)
					{
					}
					// The stream is closed before the write error is rethrown to the caller.
					throw;
				}
			}
			
			try
			{
				outFile.Close();
			}
			catch (System.IO.IOException)
			{
				throw;
			}
			outFile = null;
		}
		
		/// <summary> バイナリデータに変換を行います。
		/// </summary>
		/// <param name="iValue">値。
		/// </param>
		/// <param name="strKey">キー
		/// </param>
		/// <returns> バイナリデータ
		/// </returns>
		protected virtual byte[] GetBinary(int iValue, System.String strKey)
		{
			// The key's encoded bytes are counted first so the record can be sized exactly.
			char[] ach = strKey.ToCharArray();
			System.Text.Encoder en = System.Text.Encoding.Default.GetEncoder();
			byte[] abyStr = new byte[en.GetByteCount(ach, 0, ach.Length, false)];
			
			en.GetBytes(ach, 0, ach.Length, abyStr, 0, true);
			int iStrLen = abyStr.Length;
			
			byte[] abyData = new byte[iStrLen + 8];
			
			// The value and the key's byte length are written low byte first, matching the shifts
			// in LoadData.
			abyData[0] = (byte) (255 & iValue);
			
			abyData[1] = (byte) ((65280 & iValue) >> 8);
			
			
			abyData[2] = (byte) ((16711680 & iValue) >> 16);
			
			
			// The mask is a long so the top byte can be taken without int overflow; the value is
			// sign-extended, and the final & 255 keeps a single byte.
			abyData[3] = (byte) (unchecked((int) ((4278190080L & iValue) >> 24 & 255L)));
			
			
			abyData[4] = (byte) (255 & iStrLen);
			
			
			abyData[5] = (byte) ((65280 & iStrLen) >> 8);
			
			
			abyData[6] = (byte) ((16711680 & iStrLen) >> 16);
			
			
			abyData[7] = (byte) (unchecked((int) ((4278190080L & iStrLen) >> 24 & 255L)));
			
			
			
			Array.Copy(abyStr, 0, abyData, 8, iStrLen);
			
			return abyData;
		}
	}
}
