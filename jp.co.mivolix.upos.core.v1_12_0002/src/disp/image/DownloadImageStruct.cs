// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/image/DownloadImageStruct.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	/// <summary>ダウンロード画像を扱うクラス</summary>
	public class DownloadImageStruct:RegistrationImageStruct
	{
		/// <summary>ダウンロードデバイスに登録される表示画像のビットマップ番号（1〜100）</summary>
		private int m_iDeviceNumber;
		
		/// <summary>装置上の表示画像ビットマップ番号を返す。</summary>
		/// <returns> 登録ビットマップ番号</returns>
		public virtual int GetDeviceNumber()
		{
			// Zero until UpdateNumber assigns a position from 1 upward.
			return m_iDeviceNumber;
		}
		
		/// <summary>装置上の表示画像ビットマップ番号を設定する。</summary>
		/// <param name="iNumber">登録ビットマップ番号</param>
		public virtual void  SetDeviceNumber(int iNumber)
		{
			m_iDeviceNumber = iNumber;
		}
	}
}
