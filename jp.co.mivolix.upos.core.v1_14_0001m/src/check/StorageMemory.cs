/*
 * Stores image data as numbered files in a storage directory and finds them again by index, file
 * ID or image tag. Each file is named from its index as eight upper-case hex digits plus ".csd".
 * It holds a length-prefixed file ID, a length-prefixed tag and then the image bytes. Two
 * FileIndexInfo maps (IdList.csl and TgList.csl) map IDs and tags to indices, and a sorted list of
 * free indices lets Store refill the lowest gap left by DeleteAt. Stored byte counts are tracked
 * against the capacity to derive the memory status and the remaining-image estimate.
 * InitializeInstance must run first.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	/// <summary> ストレージメモリ管理 </summary>
	public class StorageMemory
	{
		/// <summary> メモリ容量。
		/// 
		/// </summary>
		protected int m_iMemoryCapacity;
		
		/// <summary> 格納数。
		/// 
		/// </summary>
		protected int m_iSaveCount;
		
		/// <summary> 記憶デバイスの状態。
		/// 
		/// </summary>
		protected int m_iImageMemoryStatus;
		
		/// <summary> 予想される残りの記録可能イメージ数。
		/// 
		/// </summary>
		protected int m_iRemainingImagesEstimate;
		
		/// <summary> 使用容量。
		/// 
		/// </summary>
		protected int m_iUseMemory;
		
		/// <summary> ストレージディレクトリ。
		/// 
		/// </summary>
		protected System.String m_strStorageDir = "CSStore";
		
		/// <summary> 画像タグインデックス情報。
		/// 
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_14_0001m.check.FileIndexInfo m_objImageTagInfo;

		/// <summary> ファイルIDインデックス情報 </summary>
		protected jp.co.mivolix.upos.core.v1_14_0001m.check.FileIndexInfo m_objFileIDInfo;
		
		/// <summary> 解放インデックス情報 </summary>
		protected System.Collections.ArrayList m_vFreeIndex;
		
		/// <summary> 画像最終格納サイズ。
		/// 
		/// </summary>
		protected int m_iLastSaveLen = 10240;
		
		/// <summary> ストレージメモリマネージャを構築します。
		/// </summary>
		public StorageMemory()
		{
		}
		
		/// <summary> 容量情報を初期化を行います。
		/// 
		/// </summary>
		/// <param name="strSaveDirectory">ストレージを初期化します。
		/// </param>
		/// <param name="iMemoryCapacity">記憶装置メモリ容量
		/// </param>
		public virtual void  InitializeInstance(System.String strSaveDirectory, int iMemoryCapacity)
		{
			// The directory is created if absent; any failure there, including a create that
			// reports no directory, becomes a Failure PosControlException.
			FileInfo fileDir = new FileInfo(strSaveDirectory);
			try
			{
				if (!Directory.Exists(fileDir.FullName) && (!Directory.CreateDirectory(fileDir.FullName).Exists))
				{
					throw new PosControlException("", ErrorCode.Failure);
				}
			}
			catch (Exception)
			{
				throw new PosControlException("", ErrorCode.Failure);

			}
			// The directory must be stored before InitializeFreeIndex, which scans
			// m_strStorageDir.
			m_strStorageDir = strSaveDirectory;
			m_iMemoryCapacity = iMemoryCapacity;
			m_objImageTagInfo = new jp.co.mivolix.upos.core.v1_14_0001m.check.FileIndexInfo();
			m_objFileIDInfo = new jp.co.mivolix.upos.core.v1_14_0001m.check.FileIndexInfo();

			m_vFreeIndex = new System.Collections.ArrayList(10);
			
			// Both maps live in the same directory as the image files, and any lists saved earlier
			// are loaded here.
			m_objImageTagInfo.InitializeInstance(strSaveDirectory, "TgList.csl");
			m_objFileIDInfo.InitializeInstance(strSaveDirectory, "IdList.csl");

			// Count, used bytes and free indices are rebuilt from the .csd files on disk, and only
			// then are status and estimate computed.
			InitializeFreeIndex();
			
			UpdateProperties();
		}
		
		/// <summary> ストレージメモリを破棄を行います。 </summary>
		public virtual void  DeleteInstance()
		{
			
			m_objImageTagInfo.DeleteInstance();
			m_objFileIDInfo.DeleteInstance();

			System.Collections.ArrayList vFreeIndex = m_vFreeIndex;
			
			vFreeIndex.RemoveRange(0, vFreeIndex.Count);
			
			m_objImageTagInfo = null;
			m_objFileIDInfo = null;
			
			m_vFreeIndex = null;
		}
		
		/// <summary> 記憶デバイスの状態を取得を行います。
		/// 
		/// <pre>
		/// 1 : EMPTY
		/// 2 : OK
		/// 3 : FULL
		/// </pre>
		/// </summary>
		/// <returns> 記憶デバイスの状態。
		/// 
		/// </returns>
		public virtual int GetImageMemoryStatus()
		{
			// Values follow the list above; UpdateProperties and SaveFile set them.
			return m_iImageMemoryStatus;
		}
		
		/// <summary> 記憶可能な残り数を取得します。
		/// 
		/// </summary>
		/// <returns> 記憶可能な残り数。
		/// 
		/// </returns>
		public virtual int GetRemainingImagesEstimate()
		{
			return m_iRemainingImagesEstimate;
		}
		
		/// <summary> 画像タグから対象ファイルのインデックス値を取得を行います。
		/// 
		/// </summary>
		/// <param name="strImageTagData">画像タグ。
		/// </param>
		/// <returns> ファイルインデックス。
		/// 
		/// </returns>
		public virtual int GetFileIndexFromImageTagData(System.String strImageTagData)
		{
			lock (this)
			{
				if (!m_objImageTagInfo.ContainsKey(strImageTagData))
				{
					// -1 marks an unknown tag, because FileIndexInfo.Get would return 0 for it.
					return - 1;
				}
				return m_objImageTagInfo.Get(strImageTagData);
			}
		}
		
		/// <summary> ファイルIDから対象ファイルのインデックス値を取得を行います。
		/// 
		/// </summary>
		/// <param name="strFileID">ファイルID。
		/// </param>
		/// <returns> ファイルインデックス。
		/// 
		/// </returns>
		public virtual int GetFileIndexFromFileID(System.String strFileID)
		{
			lock (this)
			{
				if (!m_objFileIDInfo.ContainsKey(strFileID))
				{
					return - 1;
				}
				return m_objFileIDInfo.Get(strFileID);
			}
		}
		
		/// <summary> 指定したインデックスから値を取り出します。
		/// 
		/// </summary>
		/// <param name="iFileIndex">読み込むファイルのインデックス。
		/// </param>
		/// <param name="astrFileID">読み込んだファイル内に含まれるファイルID。
		/// </param>
		/// <param name="astrTag">読み込んだファイル内に含まれるタグ。
		/// 
		/// </param>
		/// <returns> 取り出した値。
		/// </returns>
		public virtual byte[] Retrieve(ref int iFileIndex, System.String[] astrFileID, System.String[] astrTag)
		{
			lock (this)
			{
				// iFileIndex can come back changed, because LoadFile resolves an index of 0 from
				// astrTag[0].
				return LoadFile(ref iFileIndex, astrFileID, astrTag);
			}
		}
		
		/// <summary> 格納されている値をすべて削除します。
		/// 
		/// </summary>
		/// <throws> PosControlException NOEXIST : イメージデータなし </throws>
		public virtual void  DeleteAll()
		{
			lock (this)
			{

				DirectoryInfo dirFile = new DirectoryInfo(m_strStorageDir);

				// Only files with the .csd extension are image data; the two index lists have
				// another extension and are cleared through their maps below.
				System.String[] astrName = System.IO.Directory.GetFiles(m_strStorageDir, "*.csd");

                if (astrName.Length == 0)
                {
                    // An empty store is reported as NoExist rather than treated as success.
                    throw new PosControlException("No image data exist.",
                        ErrorCode.NoExist);
                }
				
				// A file that cannot be deleted is skipped silently so the others are still
				// removed.
				foreach (string strRemoveCSD in astrName)
				{
					try
					{
						bool bDeleteRet;
						if (System.IO.File.Exists(strRemoveCSD))
						{
							System.IO.File.Delete(strRemoveCSD);
							bDeleteRet = true;
						}
						else if (System.IO.Directory.Exists(strRemoveCSD))
						{
							System.IO.Directory.Delete(strRemoveCSD);
							bDeleteRet = true;
						}
						else
						{
							bDeleteRet = false;
						}
					}
					catch (System.Exception)
					{
					}
				}
				
				// Clearing the maps also deletes their list files, because FileIndexInfo.SaveData
				// writes nothing for an empty map.
				m_objFileIDInfo.RemoveAll();
				m_objImageTagInfo.RemoveAll();
				
				int iCount = m_vFreeIndex.Count;
				
				m_vFreeIndex.RemoveRange(0, iCount);
				
				// With zero used bytes, UpdateProperties sets status 1 and bases the estimate on
				// the full capacity.
				m_iSaveCount = 0;
				
				m_iUseMemory = 0;
				
				UpdateProperties();
			}
		}
		
		/// <summary> 指定したインデックスにある値を削除します。
		/// 
		/// </summary>
		/// <param name="iFileIndex">検索する値。
		/// </param>
		public virtual void  DeleteAt(int iFileIndex)
		{
			lock (this)
			{
				System.String[] astrID = new System.String[]{""};
				System.String[] astrTag = new System.String[]{""};
				System.String strFileName = "";
				
				// Reading the file supplies its ID and tag so the map entries can be removed. It
				// also resolves an index of 0 and throws NoExist for a missing file before
				// anything is deleted.
				LoadFile(ref iFileIndex, astrID, astrTag);
				strFileName = CreateFileName(iFileIndex);
				
				System.IO.FileInfo objFileCsd = new System.IO.FileInfo(m_strStorageDir + "\\" + strFileName);
				// The length is taken before deletion so used memory can be reduced afterwards.
				int iFileLength = (int) objFileCsd.Length;
				try
				{
					bool bDeleteRet;
					if (File.Exists(objFileCsd.FullName))
					{
						File.Delete(objFileCsd.FullName);
						bDeleteRet = true;
					}
					else if (Directory.Exists(objFileCsd.FullName))
					{
						Directory.Delete(objFileCsd.FullName);
						bDeleteRet = true;
					}
					else
					{
						bDeleteRet = false;
					}
				}
				catch (System.Exception)
				{
				}
				
				m_objFileIDInfo.RemoveAt(astrID[0]);
				m_objImageTagInfo.RemoveAt(astrTag[0]);
				
				// The deleted index joins the free list only when it is below the save count plus
				// the free count; otherwise Store's m_iSaveCount + 1 reaches it again. Example:
				// with files 1, 2 and 3 and no gaps, deleting 2 gives free [2] and count 2.
				// Deleting 3 instead leaves the list empty, and the next Store, with count 2, uses
				// 3.
				if (m_iSaveCount + m_vFreeIndex.Count > iFileIndex)
				{
					bool bFound = false;
					// Inserting before the first larger entry keeps the list ascending, so Store
					// always takes the lowest free index.
					for (int iIndex = m_vFreeIndex.Count, iFree = 0; iFree < iIndex; iFree++)
					{
						if ((int) m_vFreeIndex[iFree] > iFileIndex)
						{
							m_vFreeIndex.Insert(iFree,iFileIndex);
							bFound = true;
							break;
						}
					}
					if (!bFound)
					{
						m_vFreeIndex.Add(iFileIndex);
					}
				}
				
				m_iSaveCount--;
				m_iUseMemory -= iFileLength;
				UpdateProperties();
			}
		}
		
		/// <summary> ストアにデータを格納を行います。</summary>
		/// <param name="abyData">格納する値。
		/// </param>
		/// <param name="strFileID">ファイルID。
		/// </param>
		/// <param name="strImageTagData">イメージタグデータ。
		/// 
		/// </param>
		/// <returns> インデックス。
		/// </returns>
		public virtual int Store(byte[] abyData, System.String strFileID, System.String strImageTagData)
		{
			lock (this)
			{
				int iFileIndex = 0;
				bool bFreeIndexUse = false;
				
				// Both keys must be unused; checking before SaveFile means a rejected call writes
				// nothing.
				if (m_objFileIDInfo.ContainsKey(strFileID))
				{
					throw new PosControlException("The specified FileID is being used already.", ErrorCode.Exists);
				}
				
				if (m_objImageTagInfo.ContainsKey(strImageTagData))
				{
					throw new PosControlException("The specified ImageTagData is being used already.", ErrorCode.Exists);
				}
				
				// A gap is reused before the sequence is extended. Example: files 1, 2 and 4 give
				// count 3 and free [3], so Store uses 3. The next Store, with count 4 and no gaps,
				// uses 5.
				if (m_vFreeIndex.Count > 0)
				{
					iFileIndex = (int) m_vFreeIndex[0];
					bFreeIndexUse = true;
				}
				else
				{
					iFileIndex = m_iSaveCount + 1;
				}
				
				// SaveFile throws when capacity would be exceeded or the write fails, so maps,
				// count and free list change only after it returns.
				SaveFile(iFileIndex, strFileID, strImageTagData, abyData);
				
				m_objFileIDInfo.Add(strFileID, iFileIndex);
				m_objImageTagInfo.Add(strImageTagData, iFileIndex);
				
				m_iSaveCount++;
				
				if (bFreeIndexUse)
				{
					// The free entry is removed only after the file and both map entries are
					// written.
					m_vFreeIndex.RemoveAt(0);
				}
				
				UpdateProperties();
				
				return iFileIndex;
			}
		}
		
		/// <summary> 格納しているファイルIDから対象ファイルの有無を判定を行います。
		/// 
		/// </summary>
		/// <param name="strFileID">ファイルID。
		/// </param>
		/// <returns> 判定結果。
		/// 
		/// </returns>
		public virtual bool ContainsFileID(System.String strFileID)
		{
			return m_objFileIDInfo.ContainsKey(strFileID);
		}
		
		/// <summary> 格納しているタグから対象ファイルの有無を判定を行います。
		/// 
		/// </summary>
		/// <param name="strImageTagData">タグデータ。
		/// </param>
		/// <returns> 判定結果。
		/// 
		/// </returns>
		public virtual bool ContainsImageTagData(System.String strImageTagData)
		{
			return m_objImageTagInfo.ContainsKey(strImageTagData);
		}
		
		/// <summary> 解放インデックスの初期化を行います。</summary>
		protected virtual void  InitializeFreeIndex()
		{
			DirectoryInfo dirFile = new DirectoryInfo(m_strStorageDir);
			// Every .csd file counts toward the stored count and the used bytes, even one whose
			// name gives no index.
			System.String[] aFileList = System.IO.Directory.GetFiles(m_strStorageDir, "*.csd");
			
			m_iUseMemory = 0;
			m_iSaveCount = aFileList.Length;
			
			System.String strName = null;
			
			m_vFreeIndex.RemoveRange(0, m_vFreeIndex.Count);
			
			System.Collections.ArrayList vValid = new System.Collections.ArrayList();
			
			int iMaxIndex = 0;
			int index = 0;
			
			int iIndex = 0;
			System.IO.FileInfo objCsdFile = null;
			
			for (int iFile = 0; iFile < aFileList.Length; iFile++)
			{
				objCsdFile = new System.IO.FileInfo(aFileList[iFile]);
				m_iUseMemory = (int) (m_iUseMemory + objCsdFile.Length);
				
				// The first eight characters of a name are the hex index written by
				// CreateFileName; names that do not parse are left out of the valid set.
				strName = objCsdFile.Name.Substring(0, 8);
				
				try
				{
					index = System.Convert.ToInt32(strName, 16);
					
					vValid.Add(index);
				}
				catch (System.FormatException)
				{
					continue;
				}
				if (iMaxIndex < index)
				{
					iMaxIndex = index;
				}
			}
			
			// Every index from 1 to the highest one found that has no file becomes free, in
			// ascending order. Example: 00000001.csd and 00000003.csd give highest 3 and free [2].
			index = 1;
			for (; index <= iMaxIndex; index++)
			{
				iIndex = index;
				if (!vValid.Contains(iIndex))
				{
					m_vFreeIndex.Add(iIndex);
				}
			}
			vValid.Clear();
			vValid = null;
		}
		/// <summary> プロパティの更新を行います。</summary>
		protected virtual void  UpdateProperties()
		{
			// The estimate divides the remaining bytes by the size of the last stored or rejected
			// image, 10240 before any store. Example: capacity 1,000,000, used 200,000 and last
			// size 40,000 give 20.
			if (m_iMemoryCapacity - m_iUseMemory <= 0)
			{
				m_iRemainingImagesEstimate = 0;
			}
			else
			{
				m_iRemainingImagesEstimate = (m_iMemoryCapacity - m_iUseMemory) / m_iLastSaveLen;
			}
			
			// Status is 1 (EMPTY) when nothing is used, 3 (FULL) when not one more image of the
			// last size fits, otherwise 2 (OK).
			if (m_iUseMemory == 0)
			{
				m_iImageMemoryStatus = 1;
				return ;
			}
			
			if (m_iRemainingImagesEstimate == 0)
			{
				m_iImageMemoryStatus = 3;
				return ;
			}
			
			m_iImageMemoryStatus = 2;
		}
		
		/// <summary> ファイルに保存を行います。
		/// 
		/// </summary>
		/// <param name="iIndex">インデックス。
		/// </param>
		/// <param name="strFileID">ファイルID。
		/// </param>
		/// <param name="strTagData">タグデータ。
		/// </param>
		/// <param name="abyData">データ。
		/// </param>
		protected virtual void  SaveFile(int iIndex, System.String strFileID, System.String strTagData, byte[] abyData)
		{
			System.String strFileName = CreateFileName(iIndex);

			DirectoryInfo dirFile = new DirectoryInfo(m_strStorageDir);
			
			try
			{
				// The directory is created again if it is missing; a security failure becomes a
				// Failure PosControlException.
				System.IO.Directory.CreateDirectory(dirFile.FullName);
			}
			catch (System.Security.SecurityException e)
			{
				throw new PosControlException(e.Message, ErrorCode.Failure);
			}
			
			dirFile = new DirectoryInfo(m_strStorageDir + "\\" + strFileName);
			bool bExistedFile;
			if (File.Exists(dirFile.FullName))
			{
				bExistedFile = true;
			}
			else
			{
				bExistedFile = Directory.Exists(dirFile.FullName);
			}
			// An existing file or directory with the target name is never overwritten.
			if (bExistedFile)
			{
				throw new PosControlException("saveFile: Exists file.", (ErrorCode)(-1));
			}
			
			// Layout: a 4-byte little-endian ID length, the ID bytes, a 4-byte little-endian tag
			// length, the tag bytes, then the image data, which is what LoadFile and GetStringData
			// read. Example: ASCII ID "A", tag "B" and 3 image bytes give 4 + 1 + 4 + 1 + 3 = 13
			// bytes.
			System.Text.Encoder en = System.Text.Encoding.Default.GetEncoder();
			char[] ach = strFileID.ToCharArray();
			byte[] abyStrID = new byte[en.GetByteCount(ach, 0, ach.Length, false)];
			en.GetBytes(ach, 0, ach.Length, abyStrID, 0, true);
			ach = strTagData.ToCharArray();
			byte[] abyStrTag = new byte[en.GetByteCount(ach, 0, ach.Length, false)];
			
			en.GetBytes(ach, 0, ach.Length, abyStrTag, 0, true);
			byte[] abyLenID = new byte[4];
			byte[] abyLenTag = new byte[4];
			
			int iLenID = abyStrID.Length;
			int iLenTag = abyStrTag.Length;
			
			abyLenID[0] = (byte) (255 & iLenID);
			
			abyLenID[1] = (byte) ((65280 & iLenID) >> 8);
			
			
			abyLenID[2] = (byte) ((16711680 & iLenID) >> 16);
			
			
			// The long mask takes the top byte without int overflow, and the final & 255 keeps a
			// single byte.
			abyLenID[3] = (byte) (unchecked((int) ((4278190080L & iLenID) >> 24 & 255L)));
			
			
			
			abyLenTag[0] = (byte) (255 & iLenTag);
			
			
			abyLenTag[1] = (byte) ((65280 & iLenTag) >> 8);
			
			
			abyLenTag[2] = (byte) ((16711680 & iLenTag) >> 16);
			
			
			abyLenTag[3] = (byte) (unchecked((int) ((4278190080L & iLenTag) >> 24 & 255L)));
			
			
			MemoryStream outByte = new MemoryStream();
			
			byte[] abyOut = null;

			try
			{
				outByte.Write(abyLenID, 0, abyLenID.Length);
				outByte.Write(abyStrID, 0, abyStrID.Length);
				outByte.Write(abyLenTag, 0, abyLenTag.Length);
				outByte.Write(abyStrTag, 0, abyStrTag.Length);
				outByte.Write(abyData, 0, abyData.Length);
				outByte.Flush();
				abyOut = outByte.ToArray();
				outByte.Close();
			}
			catch (System.IO.IOException)
			{
			}
			
			// Capacity is checked against the full file size, headers included. On overflow,
			// nothing is written and the rejected size becomes the last save size, so the next
			// estimate assumes an image that large.
			int iUseMemory = abyOut.Length;
			if (m_iUseMemory + iUseMemory > m_iMemoryCapacity)
			{
				m_iLastSaveLen = iUseMemory;
				
				m_iImageMemoryStatus = 3;
				
				throw new PosControlException("There is not enough free space to store images.", ErrorCode.Extended, 203);
			}

            FileStream outFile = null;
			try
			{
				outFile = new FileStream(dirFile.FullName,FileMode.Create);
				outFile.Write(abyOut, 0, abyOut.Length);
                outFile.Flush();
                outFile.Close();
			}
			catch (System.IO.IOException e)
			{
				// A failed write closes the stream and removes the partial file before the error
				// is rethrown as an extended PosControlException.
				if (outFile != null)
				{
					outFile.Close();
				}
				bool bDeleted;
				if (File.Exists(dirFile.FullName))
				{
					File.Delete(dirFile.FullName);
					bDeleted = true;
				}
				else if (Directory.Exists(dirFile.FullName))
				{
					Directory.Delete(dirFile.FullName);
					bDeleted = true;
				}
				else
				{
					bDeleted = false;
				}
				
				m_iImageMemoryStatus = 3;
				
				throw new PosControlException(e.Message, ErrorCode.Extended, 203, e);
			}
			
			// Used bytes grow only after a complete write.
			m_iImageMemoryStatus = 2;
			m_iLastSaveLen = iUseMemory;
			m_iUseMemory += m_iLastSaveLen;
		}
		
		/// <summary> ファイルから値を読み込みを行います。</summary>
		/// <param name="iIndex">インデックス。
		/// </param>
		/// <param name="astrID">ファイルIDリスト。
		/// </param>
		/// <param name="astrTag">タグデータリスト。
		/// 
		/// </param>
		/// <returns> データ。
		/// </returns>
		protected virtual byte[] LoadFile(ref int iIndex, System.String[] astrID, System.String[] astrTag)
		{
			// Results come back through element 0 of each array, so both arrays need at least one
			// slot.
			if (astrID == null || astrID.Length == 0 || astrTag == null || astrTag.Length == 0)
			{
				throw new PosControlException("StorageMemory.loadFile", (ErrorCode)(-1));
			}
			
			// An index of 0 means the file is looked up by astrTag[0]; an unknown tag falls back
			// to index 1.
			if (iIndex == 0)
			{
				iIndex = GetFileIndexFromImageTagData(astrTag[0]);
				if (iIndex < 0)
				{
					iIndex = 1;
				}
			}
			
			System.String strFileName = CreateFileName(iIndex);
			System.IO.FileInfo objFileCsd = new System.IO.FileInfo(m_strStorageDir + "\\" + strFileName);
			// A missing file raises NoExist, as DeleteAll does for an empty store.
			if (!File.Exists(objFileCsd.FullName))
			{
				throw new PosControlException("No image data exist.",
					ErrorCode.NoExist);
			}
			
			int iFileLength = 0;
			try
			{
				iFileLength = (int) objFileCsd.Length;
			}
			catch (System.Security.SecurityException e)
			{
				throw new PosControlException("StorageMemory.loadFile", (ErrorCode)(-1), e);
			}
			
			byte[] abyRead = new byte[iFileLength];
			
			try
			{
				FileStream inpFile = new FileStream(objFileCsd.FullName,FileMode.Open, FileAccess.Read);
				inpFile.Read(abyRead, 0, abyRead.Length);
				inpFile.Close();
			}
			catch (System.IO.IOException e)
			{
				throw new PosControlException("StorageMemory.loadFile", (ErrorCode)(-1), e);
			}
			
			// The one-element array is a cursor shared by both GetStringData calls, so the tag is
			// read from where the ID ended.
			int[] aiOffset = new int[1];
			
			aiOffset[0] = 0;
			
			astrID[0] = GetStringData(abyRead, aiOffset);
			astrTag[0] = GetStringData(abyRead, aiOffset);
			
			// Everything after the two headers is returned as the image data.
			byte[] abyOut = new byte[iFileLength - aiOffset[0]];
			
			Array.Copy(abyRead, aiOffset[0], abyOut, 0, abyOut.Length);
			
			objFileCsd = null;
			
			return abyOut;
		}
		
		/// <summary> バイナリデータを文字列に変換を行います。
		/// 
		/// </summary>
		/// <param name="byData">バイナリデータ。
		/// </param>
		/// <param name="iOffset">オフセット値。
		/// </param>
		/// <returns> 文字列データ。
		/// </returns>
		protected virtual System.String GetStringData(byte[] byData, int[] iOffset)
		{
			int iLen = 0;
			// A length prefix that does not fit in the data returns an empty string and leaves the
			// cursor unchanged.
			if (byData.Length < iOffset[0] + 4)
			{
				Console.Error.WriteLine("StorageMemory.GetStringData");
				return "";
			}
			iLen = 255 & byData[iOffset[0]];
			iLen += (255 & byData[iOffset[0] + 1]) << 8;
			iLen += (255 & byData[iOffset[0] + 2]) << 16;
			iLen += (255 & byData[iOffset[0] + 3]) << 24;
			iOffset[0] += 4;
			// If the string runs past the data, an empty string is returned with the cursor
			// already moved past the 4-byte length.
			if (byData.Length < iOffset[0] + iLen)
			{
				Console.Error.WriteLine("StorageMemory.GetStringData");
				return "";
			}
			// Decoded with the same encoding that SaveFile used to write the bytes.
			System.String strData = System.Text.Encoding.Default.GetString(byData, iOffset[0], iLen);
			iOffset[0] += iLen;
			return strData;
		}
		
		/// <summary> ファイル名作成を行います。
		/// 
		/// </summary>
		/// <param name="iIndex">インデックス番号。
		/// </param>
		/// <returns> ファイル名。
		/// </returns>
		protected virtual System.String CreateFileName(int iIndex)
		{
			System.Text.StringBuilder strName = new System.Text.StringBuilder("00000000");
			
			strName.Append(System.Convert.ToString(iIndex, 16).ToUpper());
			strName.Append(".csd");
			
			// The last 12 characters keep eight hex digits, zero-padded on the left, plus ".csd".
			// Example: index 26 gives "00000000" + "1A" + ".csd", 14 characters, and taking from
			// position 2 yields "0000001A.csd".
			return strName.ToString(strName.Length - 12,strName.Length - (strName.Length - 12));
		}
	}
}
