using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	/// <summary>
	/// Sharpness処理の設定値を保持するクラス
	/// </summary>
	public class SharpnessConfigStruct : CommonStruct
	{
		/// <summary>
		/// The defaults below are used unless a setter replaces them; no setter checks the range.
		/// </summary>
		private int		m_iBiTonalThreshold = 15;	// The transform threshold from the bi-tonal
		private int		m_iBlackThreshold = 30;	// The threshold used for the allowance with black.
		private int		m_iWhiteThreshold = 180;	// The threshold used for the allowance with white.
		/// <summary>
		/// A side length of the square matrix; the default 3 gives a 3x3 matrix around each pixel.
		/// </summary>
		private int		m_iMatrixSize = 3;	// The matrix size used for sharpness process.
		/// <summary>
		/// With the defaults, 3.0 at the center plus 8 border pixels at -0.5 sums to -1.0.
		/// </summary>
		private float	m_fCenterWeight = 3.0f;	// The weight given to the pixels of the center of the matrix.
		private float	m_fBorderWeight = -0.5f;	// The weight given to the pixels of the border of the matrix.

		public SharpnessConfigStruct()
		{
		}

		/// <summary>
		/// 2-bit Bitmap が ビットマップの中で最大か最小かの閾値を得る
		/// </summary>
		/// <returns>2-bit Bitmap が ビットマップの中で最大か最小かの閾値</returns>
		public virtual int GetBiTonalThreshold() {
			return m_iBiTonalThreshold;
		}

		/// <summary>
		/// 2-bit Bitmap が ビットマップの中で最大か最小かの閾値を設定する
		/// </summary>
		/// <param name="iBiTonalThreshold">2-bit Bitmap が ビットマップの中で最大か最小かの閾値</param>
		public virtual void SetBiTonalThreshold(int iBiTonalThreshold) {
			// Stored as given, with no check against the black or white thresholds.
			m_iBiTonalThreshold = iBiTonalThreshold;
		}
		/// <summary>
		/// 黒が起こさせる誤差の閾値を得る
		/// </summary>
		/// <returns>黒が起こさせる誤差の閾値</returns>
		public virtual int GetBlackThreshold() {
			return m_iBlackThreshold;
		}

		/// <summary>
		/// 黒が起こさせる誤差の閾値を設定する
		/// </summary>
		/// <param name="iBlackThreshold">黒が起こさせる誤差の閾値</param>
		public virtual void SetBlackThreshold(int iBlackThreshold) {
			m_iBlackThreshold = iBlackThreshold;
		}

		/// <summary>
		/// 白が起こさせる誤差の閾値を得る
		/// </summary>
		/// <returns>白が起こさせる誤差の閾値</returns>
		public virtual int GetWhiteThreshold() {
			return m_iWhiteThreshold;
		}

		/// <summary>
		/// 白が起こさせる誤差の閾値を設定する
		/// </summary>
		/// <param name="iWhiteThreshold">白が起こさせる誤差の閾値</param>
		public virtual void SetWhiteThreshold(int iWhiteThreshold) {
			m_iWhiteThreshold = iWhiteThreshold;
		}

		/// <summary>
		/// Sharpness処理で使われるマトリックスサイズを得る
		/// </summary>
		/// <returns>Sharpness処理で使われるマトリックスサイズ</returns>
		public virtual int GetMatrixSize() {
			return m_iMatrixSize;
		}

		/// <summary>
		/// Sharpness処理で使われるマトリックスサイズを設定する
		/// </summary>
		/// <param name="iMatrixSize">Sharpness処理で使われるマトリックスサイズ</param>
		public virtual void SetMatrixSize(int iMatrixSize) {
			// Stored as given; nothing here rejects zero, negative or even sizes.
			m_iMatrixSize = iMatrixSize;
		}

		/// <summary>
		/// 起こされた誤差を中央の値に分配する際に使われるウエイト値を得る
		/// </summary>
		/// <returns>起こされた誤差を中央の値に分配する際に使われるウエイト値</returns>
		public virtual float GetCenterWeight() {
			return m_fCenterWeight;
		}

		/// <summary>
		/// 起こされた誤差を中央の値に分配する際に使われるウエイト値を設定する
		/// </summary>
		/// <param name="fCenterWeight">起こされた誤差を中央の値に分配する際に使われるウエイト値</param>
		public virtual void SetCenterWeight(float fCenterWeight) {
			m_fCenterWeight = fCenterWeight;
		}

		/// <summary>
		/// 起こされた誤差を周辺ピクセルに分配する際に使われるウエイト値を得る
		/// </summary>
		/// <returns>起こされた誤差を周辺ピクセルに分配する際に使われるウエイト値</returns>
		public virtual float GetBorderWeight() {
			return m_fBorderWeight;
		}

		/// <summary>
		/// 起こされた誤差を周辺ピクセルに分配する際に使われるウエイト値を設定する
		/// </summary>
		/// <param name="fBorderWeight">起こされた誤差を周辺ピクセルに分配する際に使われるウエイト値</param>
		public virtual void SetBorderWeight(float fBorderWeight) {
			m_fBorderWeight = fBorderWeight;
		}
	}
}
