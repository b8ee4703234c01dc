using System;
using System.IO;
using System.Collections;
using System.Text;

namespace jp.co.mivolix.upos.core.v1_14_0001.check
{
	/// <summary>
	/// File index information.
	/// </summary>
	public class FileIndexInfo
	{
		#region public method
		/// <summary>
		/// Initialize the instance.
		/// </summary>
		/// <param name="strSaveDirectory">File save path.</param>
		/// <param name="strFileName">File name.</param>
		public virtual void InitializeInstance(string strSaveDirectory,
											   string strFileName)
		{
			// The map holds file ID (string) to file index (int). It is mirrored to disk on every
			// change, so the map and the file stay in step.
			m_objMap = new Hashtable();
			FileInfo objFileInfo = new FileInfo(strSaveDirectory);
			try
			{
				// A SecurityException is swallowed here, so a missing directory only shows up
				// later, when SaveData fails to create the file.
				Directory.CreateDirectory(objFileInfo.FullName);
			}
			catch(System.Security.SecurityException)
			{
				// Processing of being unable to make the directory
			}
			m_objFile = new FileInfo(strSaveDirectory + "\\" + strFileName);
			LoadData();
		}

		/// <summary>
		/// Delete the instance.
		/// </summary>
		public virtual void DeleteInstance()
		{
			m_objMap.Clear();
			m_objMap = null;
			m_objFile = null;
		}

		/// <summary>
		/// Check the key.
		/// </summary>
		/// <param name="strKey">Key.</param>
		/// <returns>true : Contained.
		/// false : Not contained.</returns>
		public virtual bool ContainsKey(string strKey)
		{
			lock(this)
			{
				// Uses a Hashtable lookup, so a null key throws ArgumentNullException.
				return m_objMap.Contains(strKey);
			}
		}

		/// <summary>
		/// Add a file index.
		/// </summary>
		/// <param name="strKey">Key.</param>
		/// <param name="iValue">File index.</param>
		public virtual void Add(string strKey, int iValue)
		{
			lock(this)
			{
				// Hashtable.Add throws on a duplicate key, and in that case the file is not
				// rewritten.
				m_objMap.Add(strKey, iValue);
				SaveData();
			}
		}

		/// <summary>
		/// Remove the file index.
		/// </summary>
		/// <param name="strKey">Key.</param>
		public virtual void RemoveAt(string strKey)
		{
			lock(this)
			{
				m_objMap.Remove(strKey);
				SaveData();
			}
		}

		/// <summary>
		/// Remove all of the file indexes.
		/// </summary>
		public virtual void RemoveAll()
		{
			lock(this)
			{
				m_objMap.Clear();
				SaveData();
			}
		}

		/// <summary>
		/// Get the file index.
		/// </summary>
		/// <param name="strKey">Key.</param>
		/// <returns>File index.</returns>
		public virtual int Get(string strKey)
		{
			lock(this)
			{
				object objIndex = null;
				objIndex = m_objMap[strKey];
				if(objIndex == null)
				{
					// An unknown key returns 0, so a stored index of 0 cannot be told apart from
					// an absent key without ContainsKey.
					return 0;
				}
				return (int)objIndex;
			}
		}

		#endregion

		#region non-public method
		/// <summary>
		/// Reads a file index.
		/// </summary>
		protected virtual void LoadData()
		{
			if(!File.Exists(m_objFile.FullName))
			{
				return;
			}

			FileStream objFileStream = null;
			try
			{
				objFileStream =
					new FileStream(m_objFile.FullName, FileMode.Open, FileAccess.Read);
			}
			catch(FileNotFoundException)
			{
				// File processing error.
				return;
			}

			// Assumes the index file is smaller than 2 GB, because the cast to int would overflow
			// otherwise.
			int iFileLength = (int)m_objFile.Length;

			byte[] abyBuffer = new byte[iFileLength];
			try
			{
				objFileStream.Read(abyBuffer, 0, abyBuffer.Length);
			}
			catch(IOException)
			{
				// File processing error.
				return;
			}
			finally
			{
				try
				{
					objFileStream.Close();
				}
				catch(IOException)
				{
				}
				objFileStream = null;
			}

			int iOffset = 0;
			int iIndex = 0;
			int iKeyLength = 0;
			string strKey = null;
			m_objMap.Clear();
			// Each record is an index (4 bytes, little-endian) followed by a key length (4 bytes,
			// little-endian) and then the key bytes. A trailing record shorter than 8 bytes is
			// ignored.
			while(iOffset + MinData <= iFileLength)
			{
				// Get the value
				iIndex = 0xFF & abyBuffer[iOffset];
				iIndex += (0xFF & abyBuffer[iOffset + 1]) << 8;
				iIndex += (0xFF & abyBuffer[iOffset + 2]) << 16;
				iIndex += (0xFF & abyBuffer[iOffset + 3]) << 24;
				// Get the key
				iKeyLength = 0xFF & abyBuffer[iOffset + 4];
				iKeyLength += (0xFF & abyBuffer[iOffset + 5]) << 8;
				iKeyLength += (0xFF & abyBuffer[iOffset + 6]) << 16;
				iKeyLength += (0xFF & abyBuffer[iOffset + 7]) << 24;

				iOffset += MinData;
				// A truncated key ends loading. Records read before it are kept and later ones are
				// dropped.
				if(iFileLength < iOffset + iKeyLength)
				{
					// File processing error.
					break;
				}
				// The key bytes are decoded with Encoding.Default, the same encoding GetBinary
				// uses, so the key reads back as the same string.
				strKey = Encoding.Default.GetString(abyBuffer, iOffset, (int)iKeyLength);
				iOffset += iKeyLength;

				m_objMap[strKey] = iIndex;
			}
		}

		/// <summary>
		/// Write the file index.
		/// </summary>
		protected virtual void SaveData()
		{
			// The file is deleted before rewriting, so an empty map leaves no file and LoadData
			// then starts empty.
			if(File.Exists(m_objFile.FullName))
			{
				try
				{
					File.Delete(m_objFile.FullName);
				}
				catch(System.Security.SecurityException)
				{
					// Processing of being unable to delete the file
				}
			}
			if(m_objMap.Count == 0)
			{
				return;
			}

			FileStream objFileStream = null;
			try
			{
				objFileStream = new FileStream(m_objFile.FullName,FileMode.Create);
			}
			catch(FileNotFoundException)
			{
				// Write it if it is not processed
			}
			catch(IOException)
			{
				// Write it if it is not processed
			}
			if(objFileStream == null)
			{
				return;
			}
			// Hashtable order is not defined, so the order of records on disk can differ between
			// saves. LoadData does not depend on that order.
			IEnumerator objKeys = m_objMap.GetEnumerator();
			int iIndex = 0;
			string strBuffer = null; 
			DictionaryEntry objEntry;
			byte[] abyBinaryBuff = null;
			while(objKeys.MoveNext())
			{
				objEntry = (DictionaryEntry)objKeys.Current;
				iIndex = (int)objEntry.Value;
				strBuffer = (string)objEntry.Key;
				abyBinaryBuff = GetBinary(iIndex, strBuffer);
				try
				{
					objFileStream.Write(abyBinaryBuff, 0, abyBinaryBuff.Length);
				}
				catch(IOException)
				{
					// Write it if it is not processed
				}
			}
			try
			{
				objFileStream.Close();
			}
			catch(IOException)
			{
				// Write it if it is not processed
			}
			objFileStream = null;
		}

		/// <summary>
		/// Get the binary data in the file.
		/// </summary>
		/// <param name="iValue">File index.</param>
		/// <param name="strKey">File ID.</param>
		/// <returns>Binary data.</returns>
		protected virtual byte[] GetBinary(int iValue, string strKey)
		{
			///////////////////// Key parameter /////////////////////
			char[] achBuff = strKey.ToCharArray();
			Encoder objEnc = Encoding.Default.GetEncoder();
			// The key length is stored as an encoded byte count, not a char count. The two differ
			// for multi-byte characters.
			byte[] abyKey = new byte[objEnc.GetByteCount(achBuff, 0, achBuff.Length, false)];
			objEnc.GetBytes(achBuff, 0, achBuff.Length, abyKey, 0, true);
			
			int iLength = abyKey.Length;

			/////////////////////////////////////////////////////////////Output data//////////////////////////////////////////////////////////////
			///						         1 byte (lower-order eight bits)	            1 byte	                 1 byte    		              1 byte (high order 8 bits)						  //  
			///  4 bytes : File index(0xFF & iValue)     (0xFF00 & iValue) >> 8  (0xFF0000 & iValue) >> 16  (0xFF000000 & iValue) >> 24 //
			///																							    ～iKeyLength～						  // 
			/// 4 bytes : The byte number of the file ID (0xFF & iLength)        (0xFF00 & iLength) >> 8   (0xFF0000 & iLength) >> 16  (0xFF000000 & iLength) >> 24 //
			///																							    ～strKey～                            //
			byte[] abyDataBuff = new byte[iLength + MinData];


			//File index
			abyDataBuff[0] = (byte)(0xFF & iValue);
			abyDataBuff[1] = (byte)((0xFF00 & iValue) >> 8);
			abyDataBuff[2] = (byte)((0xFF0000 & iValue) >> 16);
			// The value is widened to long before masking, because 0xFF000000 is a uint and cannot
			// be combined with a negative int directly. For example, -1 writes the bytes FF FF FF
			// FF.
			abyDataBuff[3] = (byte)((0xFF000000 & (long)iValue) >> 24 & 0xFF);

			//Byte number of file ID
			abyDataBuff[4] = (byte)(0xFF & iLength);
			abyDataBuff[5] = (byte)((0xFF00 & iLength) >> 8);
			abyDataBuff[6] = (byte)((0xFF0000 & iLength) >> 16);
			abyDataBuff[7] = (byte)((0xFF000000 & (long)iLength) >> 24 & 0xFF);

			//File ID
			System.Array.Copy(abyKey, 0, abyDataBuff, 8, iLength);

			return abyDataBuff;
		}

		#endregion

		#region private field

		/// <summary>
		/// Minimum data (file index (4 byte) + byte number of file ID (4byte))
		/// </summary>
		private const int MinData = 8;

		/// <summary>
		/// Directory object.
		/// </summary>
		protected IDictionary m_objMap;

		/// <summary>
		/// File object.
		/// </summary>
		protected FileInfo m_objFile;

		#endregion
	}
}
