// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/image/RegistrationImageStruct.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;
	
	/// <summary>外字登録情報を扱うクラス</summary>
	public class RegistrationImageStruct:CommonStruct
	{
		
		/// <summary>表示画像のコーディングデータ</summary>
		private byte[] m_abyColumnImageData;
		/// <summary>表示画像のビットマップ番号（256〜999）</summary>
		private int m_iImageNumber;
		/// <summary>登録文字の横方向のドット数</summary>
		private int m_iImageWidth;
		/// <summary>登録文字の縦方向のドット数</summary>
		private int m_iImageHeight;
		/// <summary>拡縮後の横方向の配置</summary>
		private int m_iAlignmentX;
		/// <summary>拡縮後の縦方向の配置</summary>
		private int m_iAlignmentY;
		
		
		/// <summary>表示画像のコーディングデータを返す。</summary>
		/// <returns> 表示画像のコーディングデータ
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual byte[] GetColumnImageData()
		{
			// Returns the same array that was stored, with no copy.
			return m_abyColumnImageData;
		}
		
		/// <summary>表示画像のコーディングデータを設定する。</summary>
		/// <param name="abyImageData">表示画像のコーディングデータ
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetColumnImageData(byte[] abyImageData)
		{
			m_abyColumnImageData = abyImageData;
		}
		
		
		/// <summary>表示画像のビットマップ番号を返す。</summary>
		/// <returns> 登録ビットマップ番号
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetImageNumber()
		{
			// DisplayImage numbers start at 256, while SetImage stores its slot number of 1 to 100
			// here.
			return m_iImageNumber;
		}
		
		/// <summary>表示画像のビットマップ番号を設定する。</summary>
		/// <param name="iNumber">登録ビットマップ番号
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetImageNumber(int iNumber)
		{
			m_iImageNumber = iNumber;
		}
		
		/// <summary>登録文字の横方向のドット数を返す。</summary>
		/// <returns> 横方向のドット数
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetImageWidth()
		{
			return m_iImageWidth;
		}
		
		/// <summary>登録文字の横方向のドット数を設定する。</summary>
		/// <param name="iWidth">横方向のドット数
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetImageWidth(int iWidth)
		{
			// The display commands check area bounds against this width.
			m_iImageWidth = iWidth;
		}
		
		/// <summary>登録文字の縦方向のドット数を返す。</summary>
		/// <returns> 縦方向のドット数
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetImageHeight()
		{
			return m_iImageHeight;
		}
		
		/// <summary>登録文字の縦方向のドット数を設定する。</summary>
		/// <param name="iHeight">縦方向のドット数
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetImageHeight(int iHeight)
		{
			// Dot count; CreateCommandData rounds it up to bytes per column.
			m_iImageHeight = iHeight;
		}
		
		
		/// <summary>拡縮後の横方向の配置を返す。</summary>
		/// <returns> 横方向の配置
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetAlignmentX()
		{
			return m_iAlignmentX;
		}
		
		/// <summary>拡縮後の横方向の配置を設定する。</summary>
		/// <param name="iAlignment">横方向の配置
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetAlignmentX(int iAlignment)
		{
			m_iAlignmentX = iAlignment;
		}
		
		/// <summary>拡縮後の縦方向の配置を返す。</summary>
		/// <returns> 縦方向の配置
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetAlignmentY()
		{
			return m_iAlignmentY;
		}
		
		/// <summary>拡縮後の縦方向の配置を設定する。</summary>
		/// <param name="iAlignment">縦方向の配置
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetAlignmentY(int iAlignment)
		{
			m_iAlignmentY = iAlignment;
		}
	}
}
