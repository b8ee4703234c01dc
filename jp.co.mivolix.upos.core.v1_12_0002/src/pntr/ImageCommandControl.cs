// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/ImageCommandControl.cs).
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary> このクラスは、各印刷局面用のイメージ印刷コマンド管理者となるクラスです。
	/// </summary>
	public class ImageCommandControl
	{
		//------------------------------------
		//	メンバ変数定義
		//------------------------------------
		/// <summary> 各局面用の状態管理。</summary>
		protected ImageCommandInfo[][] m_aobjImageCommandInfo = new ImageCommandInfo[3][];
		/// <summary> 印刷局面状態</summary>
		private int m_iStationIndex = - 1;
		/// <summary> 印刷配列オフセット。</summary>
		private int m_iArrayOffset = 0;
		/// <summary> 単独ダウンロード／設定有りの 印刷局面創設用管理フラグ</summary>
        internal bool m_bIndependedStation = false;
		/// <summary> 印刷局面単位のダウンロード管理番号</summary>
        internal int[] m_aiDownloadBitmapNo = new int[]{- 1, - 1, - 1};
		/// <summary> 印刷局面単位のダウンロードメモリサイズ</summary>
        internal int[] m_aiDownloadMemorySize = new int[3];
		/// <summary> 印字品位モード</summary>
		/// <since> Ver1.5.0 </since>
        internal bool m_bLetterQuality = false;
		/// <summary> ビットマップ設定モード</summary>
		/// <since> Ver1.5.0 </since>
        internal bool m_bSetBitmap = false;
		//------------------------------------
		//	メソッド定義
		//------------------------------------
		/// <summary> 印刷局面を設定します。</summary>
		/// <param name="iStationIndex">印刷局面。
		/// </param>
		public virtual void  SetStationIndex(int iStationIndex)
		{
			// Resetting the offset makes the next NextImageCommandStruct call scan this station's
			// list from its first entry again.
			this.m_iStationIndex = iStationIndex;
			this.m_iArrayOffset = 0;
		}
		
		/// <summary> イメージ印刷情報を指定した印刷局面分に設定します。</summary>
		/// <param name="aobjImageCommandInfo">これからセットするイメージ印刷情報。
		/// </param>
		public virtual void  SetImageCommandInfo(ImageCommandInfo[] aobjImageCommandInfo)
		{
			// The station index must already be set to 0, 1 or 2, since the array holds three
			// stations and the default index of -1 would throw.
			m_aobjImageCommandInfo[m_iStationIndex] = aobjImageCommandInfo;
		}
		
		/// <summary> 単独ダウンロードを設定します。</summary>
		/// <param name="bFlag">単独ダウンロードになるかどうか
		/// </param>
		public virtual void  SetIndependedStation(bool bFlag)
		{
			this.m_bIndependedStation = bFlag;
		}
		
		/// <summary> ダウンロードビットマップ管理番号を返します。</summary>
		/// <remarks>指定された印刷局面内のビットマップ管理番号が返されます。</remarks>
		/// <returns> ビットマップ管理番号
		/// </returns>
		public virtual int GetDownloadBitmapNo()
		{
			// A station with no downloaded memory reports bitmap number 0, whatever number is
			// stored for it.
			if (m_aiDownloadMemorySize[m_iStationIndex] == 0)
			{
				return 0;
			}
			return m_aiDownloadBitmapNo[m_iStationIndex];
		}
		/// <summary> ダウンロードビットマップ管理番号を設定します。</summary>
		/// <remarks>単独ダウンロードを許可している時は指定された印刷局面へのみダウンロードビットマップ番号がセットされますが、
		/// しない時はすべての印刷局面の管理番号を同一にセットされます。</remarks>
		/// <param name="iBitmapNo">ダウンロードビットマップ番号
		/// </param>
		public virtual void  SetDownloadBitmapNo(int iBitmapNo)
		{
			// When stations are not independent, every station is reset first: to -1 if the new
			// number is -1, otherwise to 0, and then only the current station gets the new number.
			if (m_bIndependedStation == false)
			{
				int iBaseValue = 0;
				if (iBitmapNo == - 1)
				{
					iBaseValue = - 1;
				}
				
				for (int ifor = 0; ifor < m_aiDownloadBitmapNo.Length; ifor++)
				{
					m_aiDownloadBitmapNo[ifor] = iBaseValue;
				}
			}
			m_aiDownloadBitmapNo[m_iStationIndex] = iBitmapNo;
		}
		
		/// <summary> ダウンロードビットマップデータのメモリサイズを返します。</summary>
		/// <remarks>指定された印刷局面内のビットマップデータのメモリサイズが返されます。</remarks>
		/// <returns> ダウンロードビットマップデータのメモリサイズ
		/// </returns>
		public virtual int GetDownloadMemorySize()
		{
			return m_aiDownloadMemorySize[m_iStationIndex];
		}
		/// <summary> ダウンロードビットマップデータのメモリサイズを設定します。</summary>
		/// <remarks>指定された印刷局面へのみメモリサイズがセットされます。
		/// </remarks>
		/// <param name="iSize">ダウンロードビットマップデータのメモリサイズ
		/// </param>
		public virtual void  SetDownloadMemorySize(int iSize)
		{
			m_aiDownloadMemorySize[m_iStationIndex] = iSize;
		}
		/// <summary> 印字品位モードを設定します。</summary>
		/// <param name="bQuality">印字品位モードになるかどうか
		/// </param>
		/// <since> Ver1.5.0 </since>
		public virtual void  SetLetterQuality(bool bQuality)
		{
            m_bLetterQuality = bQuality;
		}
		/// <summary> ビットマップ設定モードを設定します。</summary>
		/// <param name="bSetBitmap">ビットマップ設定モードになるかどうか
		/// </param>
		/// <since> Ver1.5.0 </since>
		public virtual void  SetSetBitmap(bool bSetBitmap)
		{
			m_bSetBitmap = bSetBitmap;
		}
		/// <summary> ImageCommandStructを次に印刷する情報として返します。</summary>
		/// <param name="iRotateMode">回転印刷モード
		/// </param>
		/// <param name="iKeyCode">エラー時印刷キーコード
		/// </param>
		/// <returns> ImageCommandStruct 印刷情報が無い時はnull
		/// </returns>
		internal virtual image.ImageCommandStruct NextImageCommandStruct(int iRotateMode, int iKeyCode)
		{
			// Returns null when no command list has been set for the current station.
			ImageCommandInfo[] obj = m_aobjImageCommandInfo[m_iStationIndex];
			if (obj == null)
			{
				return null;
			}
			ImageCommandStruct objImageCommandStruct = null;
			int iCommandType = 0;
			bool bRotate = false;
			// Only rotate modes 257 and 258 select the sideways entries; any other value selects
			// the normal entries.
			if (iRotateMode == 257 || iRotateMode == 258)
			{
				bRotate = true;
			}
			// The scan resumes after the last entry returned, so repeated calls walk the list
			// once, and null means the list is used up until SetStationIndex resets the offset.
			for (int ifor = m_iArrayOffset; ifor < obj.Length; ifor++)
			{
				if ((m_bSetBitmap == true && obj[ifor].GetSetBitmap() == false))
				{
					continue;
				}
				if ((m_bSetBitmap == false && obj[ifor].GetPrintBitmap() == false))
				{
					continue;
				}
				if (bRotate == true && obj[ifor].GetSideway() == false)
				{
					continue;
				}
				if (bRotate == false && obj[ifor].GetNormal() == false)
				{
					continue;
				}
				iCommandType = obj[ifor].GetImageCommandStruct().GetCommandType();
				// Entries with both bits of 288 set are skipped when no key code is given (-1).
				if ((iCommandType & 288) == 288 && iKeyCode == - 1)
				{
					continue;
				}
				// Entries with bit 256 set are used only in set-bitmap mode and only when the
				// station's bitmap number is not 0.
				if ((iCommandType & 256) == 256 && (m_aiDownloadBitmapNo[m_iStationIndex] == 0 || m_bSetBitmap == false))
				{
					continue;
				}
				// A clone is returned so the scale, mode and key code set below do not change the
				// stored entry.
				objImageCommandStruct = ((ImageCommandStruct) obj[ifor].GetImageCommandStruct().Clone());
				if (objImageCommandStruct != null)
				{
					objImageCommandStruct.SetNormal(obj[ifor].GetNormal());
					objImageCommandStruct.SetPageMode(obj[ifor].GetSideway());
				}
				m_iArrayOffset = ifor + 1;
				break;
			}
			if (objImageCommandStruct == null)
			{
				return null;
			}
			if (m_bLetterQuality == true)
			{
				objImageCommandStruct.SetHeightScale(1);
				objImageCommandStruct.SetWidthScale(1);
			}
			else
			{
				//スループット優先設定時は、常倍角印字でも倍角印字を行う場合がある
				//倍角印字を行うために、拡大率を指定する
				objImageCommandStruct.SetHeightScale(2);
				objImageCommandStruct.SetWidthScale(2);
			}
			// Case values are full command types, so a type carrying extra bits not listed here
			// keeps the function type it already had.
			switch (iCommandType)
			{
				
				case 289: 
				case 290: 
				case 801: 
				case 802: 
					objImageCommandStruct.SetKeyCode(iKeyCode);
					break;
				
				
				case 2: 
				case 17: 
				case 257: 
					if (m_bLetterQuality == true)
					{
						objImageCommandStruct.SetFunctionType(0);
					}
					else
					{
						objImageCommandStruct.SetFunctionType(3);
					}
					break;
				
				
				case 1: 
					if (m_bLetterQuality == true)
					{
						objImageCommandStruct.SetFunctionType(33);
					}
					else
					{
						objImageCommandStruct.SetFunctionType(0);
					}
					break;
				
				
				case 33: 
				case 34: 
					break;
			}
			return objImageCommandStruct;
		}
	}
}
