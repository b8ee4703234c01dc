namespace jp.co.mivolix.upos.core.v1_14_0001m.check
{
	/// <summary> 読取り部のプロパティを保持するクラス </summary>
	public class StationProperties
	{
		/// <summary> True:画像の自動倍率調整機能あり False:画像の自動倍率調整機能なし。
		/// 
		/// </summary>
		protected bool m_bCapAutoSize;
		
		/// <summary> ステーション別取得可能な色。 </summary>
		protected int m_iCapColor;
		
		/// <summary> True:MICRとの並行処理が可能 False:MICRとの並行処理が不可 </summary>
		protected bool m_bCapConcurrentMICR;
		
		/// <summary> ステーション別取得可能なイメージタイプ。 </summary>
		protected int m_iCapImageFormat;
		
		/// <summary> True:検証デバイス False:検証デバイスにはなれない。 </summary>
		protected bool m_bCapValidationDevice;
		
		/// <summary> ステーション別設定値色 </summary>
		protected int m_iColor;
		
		/// <summary> True:MICRとの並行処理を行う False:MICRと並行処理を行わない。 </summary>
		protected bool m_bConcurrentMICR;
		
		/// <summary> ステーション別設定値イメージタイプ。 </summary>
		protected int m_iImageFormat;
		
		/// <summary> ステーション別画像解像度。 </summary>
		protected int m_iQuality;
		
		/// <summary> 取得可能な解像度リスト。 </summary>
		protected int[] m_aiQualityList;

		/// <summary> True:画像の自動明るさ調整機能あり False:画像の自動明るさ調整機能なし。
		/// 
		/// </summary>
		protected bool m_bCapAutoContrast;

		/// <summary> True:画像の明るさ調整機能あり False:画像の明るさ調整機能なし。
		/// 
		/// </summary>
		protected bool m_bCapContrast;

		/// <summary> ステーション別明るさ調整値。 </summary>
		protected int m_iContrast = 50;
		
		/// <summary>
		/// The capability fields remain false or zero until Reset runs; only the contrast value
		/// starts at 50.
		/// </summary>
		public StationProperties()
		{
		}
		
		/// <summary> デフォルト値に初期化を行います。
		/// 
		/// </summary>
		public virtual void  Reset()
		{
			// Reset does not touch the contrast fields, so those keep their present values.
			m_bCapAutoSize = false;
			m_iCapColor = 1;
			m_bCapConcurrentMICR = false;
			m_iCapImageFormat = 6;
			m_bCapValidationDevice = false;
			m_iColor = 1;
			m_bConcurrentMICR = false;
			m_iImageFormat = 2;
			m_iQuality = 200;
			// A single entry list that matches the default quality of 200.
			m_aiQualityList = new int[]{200};
		}
		
		
		/// <summary> 自己の位置補正機能の有無を取得します。
		/// 
		/// </summary>
		/// <returns> True:自己位置補正機能あり False:自己位置補正機能なし
		/// </returns>
		public virtual bool GetCapAutoSize()
		{
			return m_bCapAutoSize;
		}
		
		/// <summary> 自己の位置補正機能の有無を設定します。
		/// 
		/// </summary>
		/// <param name="bAutoSize">True:自己の位置補正機能あり False:自己の位置補正機能なし
		/// </param>
		public virtual void  SetCapAutoSize(bool bAutoSize)
		{
			m_bCapAutoSize = bAutoSize;
		}
		
		/// <summary> 色取得能力を取得します。
		/// 
		/// </summary>
		/// <returns> ステーションごとの取得色
		/// </returns>
		public virtual int GetCapColor()
		{
			return m_iCapColor;
		}
		
		/// <summary> 色取得能力を設定します。
		/// 
		/// </summary>
		/// <param name="iCapColor">ステーションごとの取得色
		/// </param>
		public virtual void  SetCapColor(int iCapColor)
		{
			m_iCapColor = iCapColor;
		}
		
		/// <summary> MICRスキャンと片面判別機のイメージスキャンが並行して
		/// 行なうことができる場合はTRUE、行なうことが出来ない場合はFALSE。
		/// 
		/// </summary>
		/// <returns> True:並行処理可能 False:並行処理不可能
		/// </returns>
		public virtual bool GetCapConcurrentMICR()
		{
			return m_bCapConcurrentMICR;
		}
		
		/// <summary> MICRとの並行処理の有無を設定します。
		/// 
		/// </summary>
		/// <param name="bCapConcurrentMICR">True: Micrとのコンカレント処理可能 False:コンカレント処理不可能
		/// </param>
		public virtual void  SetCapConcurrentMICR(bool bCapConcurrentMICR)
		{
			m_bCapConcurrentMICR = bCapConcurrentMICR;
		}
		
		/// <summary> 画像取得能力を取得します。</summary>
		/// <returns> ステーションごとの取得可能なイメージタイプ。</returns>
		public virtual int GetCapImageFormat()
		{
			return m_iCapImageFormat;
		}
		
		/// <summary> イメージタイプ取得能力を設定します。
		/// 
		/// </summary>
		/// <param name="iCapImageFormat">ステーションごとの取得可能なイメージタイプ
		/// </param>
		public virtual void  SetCapImageFormat(int iCapImageFormat)
		{
			m_iCapImageFormat = iCapImageFormat;
		}
		
		/// <summary> 検証デバイスになれるかどうかを取得します。
		/// 
		/// </summary>
		/// <returns> 検証デバイスになれるかどうか
		/// </returns>
		public virtual bool GetCapValidationDevice()
		{
			return m_bCapValidationDevice;
		}
		
		/// <summary> 検証デバイスになれるかどうかを設定を行います。
		/// 
		/// </summary>
		/// <param name="bCapValidationDevice">検証デバイスになれるかどうか
		/// </param>
		public virtual void  SetCapValidationDevice(bool bCapValidationDevice)
		{
			m_bCapValidationDevice = bCapValidationDevice;
		}
		
		/// <summary> 色を取得します。
		/// 
		/// </summary>
		/// <returns> ステーションごとの色。
		/// </returns>
		public virtual int GetColor()
		{
			return m_iColor;
		}
		
		/// <summary> 色を設定します。
		/// 
		/// </summary>
		/// <param name="iColor">ステーションごとの色。
		/// </param>
		public virtual void  SetColor(int iColor)
		{
			m_iColor = iColor;
		}
		
		/// <summary> MICRスキャンと片面判別機のイメージスキャンが並行して
		/// 行なうかどうかを取得を行います。
		/// 
		/// </summary>
		/// <returns> True: Micrとのコンカレント処理可能 False:コンカレント
		/// が可能である場合Trueを返す。
		/// </returns>
		public virtual bool GetConcurrentMICR()
		{
			return m_bConcurrentMICR;
		}
		
		/// <summary> MICRとの並行処理を行うかどうかを設定を行います。
		/// 
		/// </summary>
		/// <param name="bConcurrentMICR">True: Micrとのコンカレント処理可能 False:コンカレント処理不可能
		/// </param>
		public virtual void  SetConcurrentMICR(bool bConcurrentMICR)
		{
			m_bConcurrentMICR = bConcurrentMICR;
		}
		
		/// <summary> 画像タイプを取得します。
		/// 
		/// </summary>
		/// <returns> ステーションごとの画像タイプ。
		/// </returns>
		public virtual int GetImageFormat()
		{
			return m_iImageFormat;
		}
		
		/// <summary> 画像タイプを設定します。
		/// 
		/// </summary>
		/// <param name="iImageFormat">ステーションごとの画像タイプ。
		/// </param>
		public virtual void  SetImageFormat(int iImageFormat)
		{
			m_iImageFormat = iImageFormat;
		}
		
		/// <summary> 画像解像度を取得します。
		/// 
		/// </summary>
		/// <returns> ステーションごとの画像解像度。
		/// </returns>
		public virtual int GetQuality()
		{
			return m_iQuality;
		}
		
		/// <summary> 画像の解像度を設定します。
		/// 
		/// </summary>
		/// <param name="iQuality">ステーションごとの画像解像度。
		/// </param>
		public virtual void  SetQuality(int iQuality)
		{
			m_iQuality = iQuality;
		}
		
		/// <summary> 取得可能な解像度リストを取得します。
		/// 
		/// </summary>
		/// <returns> 取得可能な解像度リスト。</returns>
		public virtual int[] GetQualityList()
		{
			// Returns the array itself, so a caller can change the stored list.
			return m_aiQualityList;
		}
		
		/// <summary> 取得可能な解像度リストを設定します。
		/// 
		/// </summary>
		/// <param name="aiQualityList">取得可能な解像度リスト。</param>
		public virtual void  SetQualityList(int[] aiQualityList)
		{
			// The list is not compared with the current quality, and null is accepted.
			m_aiQualityList = aiQualityList;
		}

		/// <summary> 画像の自動明るさ調整機能の有無を設定します。
		/// 
		/// </summary>
		/// <param name="bCapAutoContrast">capAutoContrastの情報。</param>
		public virtual void SetCapAutoContrast(bool bCapAutoContrast)
		{
			m_bCapAutoContrast = bCapAutoContrast;
		}

		/// <summary> 画像の明るさ調整機能の有無を設定します。
		/// 
		/// </summary>
		/// <param name="bCapContrast">capContrastの情報。</param>
		public virtual void SetCapContrast(bool bCapContrast)
		{
			m_bCapContrast = bCapContrast;
		}

		/// <summary> 画像の明るさ調整値を設定します。
		/// 
		/// </summary>
		/// <param name="iContrast">画像の明るさ調整値。</param>
		public virtual void SetContrast(int iContrast)
		{
			// No range check is made on the value.
			m_iContrast = iContrast;
		}

		/// <summary> 画像の自動明るさ調整機能の有無を取得します。
		/// 
		/// </summary>
		/// <returns> m_bCapAutoContrast。</returns>
		public virtual bool GetCapAutoContrast()
		{
			return m_bCapAutoContrast;
		}

		/// <summary> 画像の明るさ調整機能の有無を取得します。
		/// </summary>
		/// <returns> m_bCapContrast。</returns>
		public virtual bool GetCapContrast()
		{
			return m_bCapContrast;
		}

		/// <summary> 画像の明るさ調整値を取得します。
		/// 
		/// </summary>
		/// <returns> m_iContrast。</returns>
		public virtual int GetContrast()
		{
			return m_iContrast;
		}
	}
}
