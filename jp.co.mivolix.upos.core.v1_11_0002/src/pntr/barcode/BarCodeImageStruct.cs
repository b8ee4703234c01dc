using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// 下付きで印刷するバーコードデータを格納するクラス
	/// </summary>
	public class BarCodeImageStruct
	{
		/// <summary>
		/// 垂直位置
		/// </summary>
		protected int m_iVerticalPosition;

		/// <summary>
		/// 印刷位置
		/// </summary>
		protected int m_iAlignment;

		/// <summary>
		/// 印刷領域の幅
		/// </summary>
		protected int m_iWidth;

		/// <summary>
		/// 印刷領域の高さ
		/// </summary>
		protected int m_iHeight;

		/// <summary>
		/// 両端バーを透過させるか
		/// </summary>
		protected bool m_bTransparent;

		/// <summary>
		/// バーキード印刷データ
		/// </summary>
		protected byte[][] m_abyImageData;

		/// <summary>
		/// クワイエットゾーン
		/// </summary>
		protected int m_iQuietZoneSize;

		/// <summary>
		/// バーコード印刷時の送りコマンド
		/// </summary>
		protected byte[] m_abyPrintSpeedCommand;


		public BarCodeImageStruct()
		{
		}

		/// <summary>
		/// 垂直位置のプロパティ
		/// </summary>
		public int GetVerticalPosition()
		{
			return m_iVerticalPosition;
		}

		/// <summary>
		/// 垂直位置のプロパティ
		/// </summary>
		/// <param name="iVerticalPosition"></param>
		public void SetVerticalPosition(int iVerticalPosition)
		{
			m_iVerticalPosition = iVerticalPosition;
		}

		/// <summary>
		/// 印刷位置のプロパティ
		/// </summary>
		public int GetAlignment()
		{
			return m_iAlignment;
		}

		/// <summary>
		/// 印刷位置のプロパティ
		/// </summary>
		/// <param name="iAlignment"></param>
		public void SetAlignment(int iAlignment)
		{
			m_iAlignment = iAlignment;
		}

		/// <summary>
		/// 印刷領域の幅のプロパティ
		/// </summary>
		public int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// 印刷領域の幅のプロパティ
		/// </summary>
		/// <param name="iWidth"></param>
		public void SetWidth(int iWidth)
		{
			m_iWidth = iWidth;
		}

		/// <summary>
		/// 印刷領域の高さのプロパティ
		/// </summary>
		public int GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>
		/// 印刷領域の高さのプロパティ
		/// </summary>
		/// <param name="iHeight"></param>
		public void SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}

		/// <summary>
		/// 両端バーを透過させるかのプロパティ
		/// </summary>
		public bool GetTransparent()
		{
			return m_bTransparent;
		}

		/// <summary>
		/// 両端バーを透過させるかのプロパティ
		/// </summary>
		/// <param name="bTransparent"></param>
		public void SetTransparent(bool bTransparent)
		{
			m_bTransparent = bTransparent;
		}

		/// <summary>
		/// バーコード印刷データのプロパティ
		/// </summary>
		public byte[][] GetImageData()
		{
			return m_abyImageData;
		}

		/// <summary>
		/// バーコード印刷データのプロパティ
		/// </summary>
		/// <param name="abyImageData"></param>
		public void SetImageData(byte[][] abyImageData)
		{
			m_abyImageData = abyImageData;
		}

		/// <summary>
		/// クワイエットゾーンのプロパティ
		/// </summary>
		public int GetQuietZone()
		{
			// When the end bars are transparent the quiet zone reads as 0, although the stored
			// size is kept.
			if (m_bTransparent)
			{
				return 0;
			}
			return m_iQuietZoneSize;
		}

		/// <summary>
		/// クワイエットゾーンのプロパティ
		/// </summary>
		/// <param name="iQuietZoneSize"></param>
		public void SetQuietZone(int iQuietZoneSize)
		{
			// Negative sizes are rejected and zero is allowed.
			if (iQuietZoneSize < 0)
			{
				throw new IllegalParameterException(1004, "QuietZoneSize");
			}
			m_iQuietZoneSize = iQuietZoneSize;
		}

		/// <summary>
		/// バーコード印刷時の送りコマンドのプロパティ
		/// </summary>
		public byte[] GetPrintSpeedCommand()
		{
			return m_abyPrintSpeedCommand;
		}

		/// <summary>
		/// バーコード印刷時の送りコマンドのプロパティ
		/// </summary>
		/// <param name="abyPrintSpeedCommand"></param>
		public void SetPrintSpeedCommand(byte[] abyPrintSpeedCommand)
		{
			m_abyPrintSpeedCommand = abyPrintSpeedCommand;
		}

		/// <summary>
		/// 値をコピーして、新規に生成したBarCodeImageStructインスタンスを返す。
		/// </summary>
		/// <returns>新規に生成したBarCodeImageStructインスタンス</returns>
		public BarCodeImageStruct Clone()
		{
			// This is a shallow copy, so the image and command arrays are shared with the
			// original.
			return (BarCodeImageStruct)MemberwiseClone();
		}
	}
}
