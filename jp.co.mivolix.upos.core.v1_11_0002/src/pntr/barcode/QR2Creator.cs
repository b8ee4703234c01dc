/*
 * Configures the inherited QR code generator for another model: the constructor sets the model
 * byte and replaces the inherited m_aiBit reference with this class's cumulative bit-count table.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode 
{
	/// <summary> 2次元コードの２次元バーコード生成クラス
	/// </summary>
	public class QR2Creator:QR1Creator
	{
		/// <summary> ビット数の累積値
		/// </summary>
		private int[] m_aiBit2 = new int[]{	
			   152 , 272 , 440 , 640 , 864 , 1088 , 1248
			 , 1552 , 1856 , 2192 , 2592
			 , 2960 , 3424 , 3688 , 4184 , 4712 , 5176 , 5768
			 , 6360 , 6888 , 7456 , 8048 , 8752 , 9392 , 10208
			 , 10960 , 11744 , 12248 , 13048 , 13880 , 14744 , 15640
			 , 16568 , 17528 , 18448 , 19472 , 20528 , 21616 , 22496
			 , 23648
		};

		/// <summary>
		/// QRコードモデルを設定
		/// ※コンストラクタをオーバーライド
		/// </summary>
		public QR2Creator() : base()	
		{
			m_byQRModel = 50;

			// ビット数の設定
			m_aiBit = m_aiBit2;
		}
	}
}
