using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image {
	/// <summary> シャープネス設定内容を保存するクラス。</summary>
	public class SharpnessConfigStruct:CommonStruct {
		
		/// <summary> 白黒閾値</summary>
		private int m_iBiTonalThreshold = 15;
		/// <summary> 黒閾値</summary>
		private int m_iBlackThreshold = 30;
		/// <summary> 白閾値</summary>
		private int m_iWhiteThreshold = 180;
		/// <summary> マトリックスサイズ</summary>
		private int m_iMatrixSize = 3;
		/// <summary> 中心の重み</summary>
		private float m_fCenterWeight = 3.0f;
		/// <summary> 境界線の重み</summary>
		private float m_fBorderWeight = - 0.5f;
		
		/// <summary> コンストラクタ
		/// 
		/// コンストラクタ
		/// </summary>
		public SharpnessConfigStruct()
		{
		}
		
		/// <summary> 白黒閾値
		/// 
		/// プロパティ(プロパティ)
		/// </summary>
		/// <returns> int</returns>
		public virtual int GetBiTonalThreshold()
		{
			return m_iBiTonalThreshold;
		}
		public virtual void  SetBiTonalThreshold(int iBiTonalThreshold)
		{
			this.m_iBiTonalThreshold = iBiTonalThreshold;
		}
		
		/// <summary> 黒閾値
		/// 
		/// プロパティ(プロパティ)
		/// </summary>
		/// <returns> int</returns>
		public virtual int GetBlackThreshold()
		{
			return m_iBlackThreshold;
		}
		public virtual void  SetBlackThreshold(int iBlackThreshold)
		{
			this.m_iBlackThreshold = iBlackThreshold;
		}
		
		/// <summary> 白閾値
		/// 
		/// プロパティ(プロパティ)
		/// </summary>
		/// <returns> int</returns>
		public virtual int GetWhiteThreshold()
		{
			return m_iWhiteThreshold;
		}
		public virtual void  SetWhiteThreshold(int iWhiteThreshold)
		{
			this.m_iWhiteThreshold = iWhiteThreshold;
		}
		
		/// <summary> マトリックスサイズ
		/// 
		/// プロパティ(プロパティ)
		/// </summary>
		/// <returns> int</returns>
		public virtual int GetMatrixSize()
		{
			return m_iMatrixSize;
		}
		public virtual void  SetMatrixSize(int iMatrixSize)
		{
			this.m_iMatrixSize = iMatrixSize;
		}
		
		/// <summary> 中心の重み
		/// 
		/// プロパティ(プロパティ)
		/// </summary>
		/// <returns> float</returns>
		public virtual float GetCenterWeight()
		{
			return m_fCenterWeight;
		}
		public virtual void  SetCenterWeight(float fCenterWeight)
		{
			this.m_fCenterWeight = fCenterWeight;
		}
		
		/// <summary> 境界線の重み
		/// 
		/// プロパティ(プロパティ)
		/// </summary>
		/// <returns> float</returns>
		public virtual float GetBorderWeight()
		{
			return m_fBorderWeight;
		}
		public virtual void  SetBorderWeight(float fBorderWeight)
		{
			this.m_fBorderWeight = fBorderWeight;
		}
	}
}
