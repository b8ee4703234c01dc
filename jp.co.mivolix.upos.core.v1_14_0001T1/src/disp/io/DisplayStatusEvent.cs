namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	using System;
	
	/// <summary>表示装置の状態変化をパワー状態で通知するためのイベントクラス</summary>
	public class DisplayStatusEvent:System.EventArgs
	{
		/// <summary>状態変化したときのパワー状態</summary>
		protected int m_iPowerStatus;
		/// <summary>状態変化した時のイベントで通知する状態変化したときのパワー状態</summary>
		protected int m_iEventPowerStatus;
		
		/// <summary> 監視した状態が状態変化したことを通知するイベント</summary>
		/// <param name="iPowerStatus">状態変化したときのパワー状態
		/// </param>
		/// <param name="iEventPowerStatus">状態変化した時のイベントで通知する状態変化したときのパワー状態
		/// </param>
		/// <param name="objSource">このクラスのインスタンス
		/// </param>
		/// <since>
		/// 1.4
		/// </since>
		public DisplayStatusEvent(int iPowerStatus, int iEventPowerStatus, System.Object objSource)
		{
			// The source argument is not stored, so it has no effect on what this event carries.
			m_iPowerStatus = iPowerStatus;
			// Keeps the second power state apart from the first, so a listener can read both
			// values.
			m_iEventPowerStatus = iEventPowerStatus;
		}
		
		
		/// <summary> 状態変化したときのパワー状態を返す。</summary>
		/// <returns> iPowerStatus 状態変化したときのパワー状態
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetPowerStatus()
		{
			// Returns the first constructor argument unchanged.
			return m_iPowerStatus;
		}
		
		
		/// <summary> 状態変化した時のイベントで通知する状態変化したときのパワー状態を返す。</summary>
		/// <returns> m_iEventPowerStatus 状態変化した時のイベントで通知するパワー状態
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int GetEventPowerStatus()
		{
			// Returns the second constructor argument unchanged.
			return m_iEventPowerStatus;
		}
	}
}
