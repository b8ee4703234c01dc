using jp.co.mivolix.upos.core.v1_14_0001m.check.image;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	/// <summary> 読み取り部情報を保持するクラス </summary>
	public class ScanStation
	{
		
		/// <summary> 読取り部の種類。 </summary>
		protected int m_iStationType;
		
		/// <summary> 状態フラグ。 </summary>
		protected int m_iStateFlag;
		
		/// <summary> スキャン情報。 </summary>
		protected int m_iScanStationType;
		
		/// <summary> スキャン情報。 </summary>
		protected StationProperties m_objProperties;
		
		/// <summary> 点検情報。 </summary>
		protected TrimConfigStruct m_objTrimConfig;

		/// <summary> コントラスト情報。 </summary>
		protected ContrastConfigStruct m_objContrastConfig;

		/// <summary>
		/// The contrast setting stays null until SetContrastConfig is called.
		/// </summary>
		public ScanStation()
		{
			// Both objects are created here, so the getters return non-null until a setter stores
			// null.
			m_objProperties = new StationProperties();
			m_objTrimConfig = new TrimConfigStruct();
		}
		
		/// <summary> 読取り部の種類を取得します。
		/// 
		/// </summary>
		/// <returns> 読取り部の種類。
		/// </returns>
		public virtual int GetStationType()
		{
			return m_iStationType;
		}
		
		/// <summary> 読取り部の種類を設定します。
		/// 
		/// </summary>
		/// <param name="iStationType">読取り部の種類。
		/// </param>
		public virtual void  SetStationType(int iStationType)
		{
			m_iStationType = iStationType;
		}
		
		/// <summary> 状態フラグを取得します。
		/// 
		/// </summary>
		/// <returns> 状態フラグ
		/// </returns>
		public virtual int GetStateFlag()
		{
			return m_iStateFlag;
		}
		
		/// <summary> 状態フラグを設定します。
		/// 
		/// </summary>
		/// <param name="iStateFlag">状態フラグ。
		/// </param>
		public virtual void  SetStateFlag(int iStateFlag)
		{
			m_iStateFlag = iStateFlag;
		}
		
		/// <summary> スキャン情報を取得します。
		/// 
		/// </summary>
		/// <returns> ステーションタイプ。
		/// </returns>
		public virtual int GetScanStationFlag()
		{
			// Despite the Flag name, this returns the same field the ScanStation type setter
			// writes.
			return m_iScanStationType;
		}
		
		/// <summary> ステーションタイプを設定します。
		/// 
		/// </summary>
		/// <param name="iScanStationFlag">ステーションタイプ。
		/// </param>
		public virtual void  SetScanStationFlag(int iScanStationFlag)
		{
			m_iScanStationType = iScanStationFlag;
		}
		
		/// <summary> ステーション情報を取得します。
		/// 
		/// </summary>
		/// <returns> ステーションプロパティ。
		/// </returns>
		public virtual StationProperties GetStationProperties()
		{
			return m_objProperties;
		}
		
		/// <summary> 画像情報を設定します。
		/// 
		/// </summary>
		/// <param name="objProperties">ステーションプロパティ。
		/// </param>
		public virtual void  SetStationProperties(StationProperties objProperties)
		{
			// Stores the caller's object itself; changes made through either reference affect
			// both.
			m_objProperties = objProperties;
		}
		
		/// <summary> 点検情報を取得します。</summary>
		/// <returns>点検情報。</returns>
		public virtual TrimConfigStruct GetTrimConfig()
		{
			return m_objTrimConfig;
		}
		
		/// <summary> 点検情報を設定します。
		/// 
		/// </summary>
		/// <param name="objTrimConfig">点検情報。
		/// </param>
		public virtual void  SetTrimConfig(TrimConfigStruct objTrimConfig)
		{
			// Replaces the object made in the constructor; null is accepted and later returned.
			m_objTrimConfig = objTrimConfig;
		}

		/// <summary> コントラスト情報を設定します。
		/// 
		/// </summary>
		/// <param name="objContrastConfig">コントラスト情報。
		/// </param>
		public void SetContrastConfig(ContrastConfigStruct objContrastConfig)
		{
			// No copy is made; the caller's object is shared.
			m_objContrastConfig = objContrastConfig;
		}
		
		/// <summary> コントラスト情報を取得します。</summary>
		/// <returns>コントラスト情報。</returns>
		public ContrastConfigStruct GetContrastConfig()
		{
			return m_objContrastConfig;
		}
	}
}
