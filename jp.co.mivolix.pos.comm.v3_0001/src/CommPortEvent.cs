/*
 * Event arguments that keep only an integer event kind; the source argument is discarded, and
 * GetType hides Object.GetType to return that kind.
 */
namespace jp.co.mivolix.pos.comm.v3_0001
{
	
	public class CommPortEvent : System.EventArgs
	{
		private int m_iType = 0;
		
		/// <summary>通信イベント</summary>
		/// <param name="iType">イベントの種類</param>
		/// <param name="objSource">イベントの発生元</param>
		public CommPortEvent(int iType, object objSource)
		{
			m_iType = iType;
		}
		
		/// <summary>イベントの種類を取得する</summary>
		/// <returns>イベントの種類</returns>
		public new virtual int GetType()
		{
			return m_iType;
		}
	}
}
