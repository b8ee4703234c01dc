namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary> 印刷するコマンド群の情報とフラグの抱き合わせ用クラス</summary>
	public class ImageCommandInfo
	{
        /// <summary> 通常印刷モードジョブになるかどうかのフラグ </summary>
		protected bool m_bNormal = false;
        /// <summary> 横印刷モードジョブになるかどうかのフラグ </summary>
		protected bool m_bSideway = false;
        /// <summary> ビットマップ印刷ジョブになるかどうかのフラグ </summary>
		protected bool m_bPrintBitmap = false;
        /// <summary> ビットマップ設定ジョブになるかどうかのフラグ </summary>
		protected bool m_bSetBitmap = false;
        /// <summary> ビットマップ印刷等のコマンド構造体 </summary>
		protected jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct m_objImageCommandStruct;
		/// <summary> 通常印刷モードを取得する。</summary>
		/// <returns> 通常印刷.
		/// </returns>
		public virtual bool GetNormal()
		{
			// Each getter returns false while no command struct is attached, so an entry without a
			// struct never passes the filters in NextImageCommandStruct.
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bNormal;
		}
		
		/// <summary> 通常印刷モードを設定する。</summary>
		/// <param name="bCan">可能だったら true
		/// </param>
		public virtual void  SetNormal(bool bCan)
		{
			// The flag is copied onto the attached struct only if one exists now; a struct
			// attached later does not receive it.
			m_bNormal = bCan;
			if (m_objImageCommandStruct != null)
			{
				m_objImageCommandStruct.SetNormal(m_bNormal);
			}
		}
		
		/// <summary> 横印刷を取得する。</summary>
		/// <returns> 横印刷.
		/// </returns>
		public virtual bool GetSideway()
		{
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bSideway;
		}
		
		/// <summary> 横印刷を設定する。</summary>
		/// <param name="bCan">Can Sideway print. True or false.
		/// </param>
		public virtual void  SetSideway(bool bCan)
		{
			// The sideways flag is passed to the struct as its page mode, and only if a struct is
			// already attached.
			m_bSideway = bCan;
			if (m_objImageCommandStruct != null)
			{
				m_objImageCommandStruct.SetPageMode(m_bSideway);
			}
		}
		
		/// <summary> ビットマップ印刷が許可されているかどうかを返す。</summary>
		/// <returns> 印刷ならtrue
		/// </returns>
		public virtual bool GetPrintBitmap()
		{
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bPrintBitmap;
		}
		
		/// <summary> ビットマップ印刷を許可するかどうかを設定する。</summary>
		/// <param name="bCan">可能ならtrue
		/// </param>
		public virtual void  SetPrintBitmap(bool bCan)
		{
			m_bPrintBitmap = bCan;
		}
		
		/// <summary> ビットマップ設定が許可されているかどうかを返す。</summary>
		/// <returns> 設定ならtrue
		/// </returns>
		public virtual bool GetSetBitmap()
		{
			if (m_objImageCommandStruct == null)
			{
				return false;
			}
			return m_bSetBitmap;
		}
		
		/// <summary> ビットマップ印刷の設定の実行を許可するかどうかを設定する。</summary>
		/// <param name="bCan">可能ならtrue
		/// </param>
		public virtual void  SetSetBitmap(bool bCan)
		{
			m_bSetBitmap = bCan;
		}
		
		/// <summary> ビットマップ印刷等のコマンド構造体を返します。</summary>
		/// <returns> ビットマップ印刷等のコマンド構造体
		/// </returns>
		public virtual jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct GetImageCommandStruct()
		{
			return m_objImageCommandStruct;
		}
		
		/// <summary> ビットマップ印刷等のコマンド構造体を設定します。</summary>
		/// <param name="objImageCommandStruct">ビットマップ印刷等のコマンド構造体
		/// </param>
		public virtual void  SetImageCommandStruct(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageCommandStruct objImageCommandStruct)
		{
			// Attaching a struct does not push the stored normal or sideways flags onto it.
			m_objImageCommandStruct = objImageCommandStruct;
		}
	}
}
