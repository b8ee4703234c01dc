namespace jp.co.mivolix.upos.core.v1_11_0002.drw
{
	///<summary>
	/// Cash Drawer device common class<br>
	/// Implements the properties of the Cash Drawer device as defined in UnifiedPOS.<br>
	/// should access this value using the value defined in the class constant value.<br>
	/// The function is defined in Properties maintenance function.<br>
	/// The same value of the value stored in each Properties object or use this value<br>
	///</summary>
	public class CashDrawerProperties : CommonProperties
	{
        /// <summary>
        /// ドロワー共通プロパティオブジェクト
        /// </summary>
        private Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objProperties;

		#region プロパティ
		/// <summary>
		/// CapStatus
		/// </summary>
		private bool m_bCapStatus;
		
		/// <summary>
		/// CapStatusMultiDrawerDetect
		/// </summary>
		private bool m_bCapStatusMultiDrawerDetect;
		
		/// <summary>
		/// DrawerOpened
		/// </summary>
		private bool m_bDrawerOpened;
		#endregion
		
		#region パブリックメソッド
		///<summary>
		/// Public Constructor.
		///</summary>
		/// <param name="objProperties">Common properties object</param>
        public CashDrawerProperties(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objProperties)
		{
            //ドロワー共通プロパティオブジェクト
            m_objProperties = objProperties;
		}

        /// <summary>
        /// Power reporting is stored in the shared POS for .NET properties object, not in this
        /// class, so both stay consistent.
        /// </summary>
        public override int GetCapPowerReporting()
		{
            return (int)m_objProperties.CapPowerReporting;
		}

        public override void SetCapPowerReporting(int iCapPowerReporting)
		{
            // The int must be a valid PowerReporting value; the cast does not check range.
            m_objProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting)iCapPowerReporting;
        }


        /// <summary>
        /// belと同様のStatusUpdateEvent発生をサポートしているか
        /// </summary>
		public virtual bool GetCapStatus()
		{
			// Only CapStatus, CapStatusMultiDrawerDetect and DrawerOpened are held locally; Reset
			// restores them.
			return m_bCapStatus;
		}
		
		/// <summary>
		/// belと同様のStatusUpdateEvent発生をサポートしているかを設定する
		/// </summary>
		/// <param name="bSupport"></param>
		public virtual void SetCapStatus(bool bSupport)
		{
			m_bCapStatus = bSupport;
		}
		
		/// <summary>
		/// 複数台ドロワー接続時の複数台ドロワー検出をサポートしているか
		/// </summary>
		/// <returns></returns>
		public virtual bool GetCapStatusMultiDrawerDetect()
		{
			return m_bCapStatusMultiDrawerDetect;
		}
		
		/// <summary>
		/// 複数台ドロワー接続時の複数台ドロワー検出をサポートしているかを設定する
		/// </summary>
		/// <param name="bSupport"></param>
		public virtual void SetCapStatusMultiDrawerDetect(bool bSupport)
		{
			m_bCapStatusMultiDrawerDetect = bSupport;
		}
		
		/// <summary>
        /// ドロワーがオープン状態かどうか
		/// </summary>
		/// <returns></returns>
		public virtual bool GetDrawerOpened()
		{
			return m_bDrawerOpened;
		}
		/// <summary>
        /// ドロワーがオープン状態かどうかを設定する
		/// </summary>
		/// <param name="bOpened"></param>
		public virtual void SetDrawerOpened(bool bOpened)
		{
			m_bDrawerOpened = bOpened;
		}

        /// <summary>
        /// 動的プロパティ初期化
        /// </summary>
		public override void Reset()
		{
			// Base defaults are restored first so these drawer defaults are applied on top of
			// them.
			base.Reset();

			// Status reporting is advertised by default, multi-drawer detection is not, and the
			// drawer is assumed closed until a status says otherwise.
			m_bCapStatus = true;
			m_bCapStatusMultiDrawerDetect = false;
			m_bDrawerOpened = false;
		}
		#endregion
	}
}
