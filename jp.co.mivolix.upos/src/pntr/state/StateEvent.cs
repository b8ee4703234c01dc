// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/state/StateEvent.cs).
namespace jp.co.mivolix.upos.pntr.state
{
	/// <summary>
	/// OPOS StatusUpdateEvent用クラス
	/// </summary>
	public class StateEvent
	{
		/// <summary>
		/// OPOS StatusUpdateEvent番号
		/// </summary>
		protected int m_iEventType;
		
		/// <summary>
		/// OPOS StatusUpdateEvent 発行コード
		/// </summary>
		protected int m_iState;
		
		/// <summary>
		/// OPOS StatusUpdateEvent番号 取得メソッド
		/// </summary>
		public int GetEventType()
		{
			return m_iEventType;
		}
		
		/// <summary>
		/// OPOS StatusUpdateEvent番号 設定メソッド
		/// </summary>
		public void SetEventType(int iEventType)
		{
			this.m_iEventType = iEventType;
		}
		
		/// <summary>
		/// OPOS StatusUpdateEvent 発行コード 取得メソッド
		/// </summary>
		public int GetState()
		{
			return m_iState;
		}
		
		/// <summary>
		/// OPOS StatusUpdateEvent 発行コード 設定メソッド
		/// </summary>
		public void SetState(int iState)
		{
			this.m_iState = iState;
		}
		
		/// <summary>
		/// OPOS StatusUpdateEventコンストラクタ
		/// </summary>
		public StateEvent(int iEventType, int iState)
		{
			// Both values are stored unchecked. Because the public setters can change them after
			// construction, a shared instance does not keep fixed values for every reader.
			this.m_iEventType = iEventType;
			this.m_iState = iState;
		}
	}
}
