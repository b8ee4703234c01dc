using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// ポートプロセス開始／終了イベント通知インタフェース用引数クラス
	/// </summary>
	public class CommPortEvent : System.EventArgs
	{
		/// <summary>
		/// Type
		/// </summary>
		private int m_iType = 0;

		/// <summary>
		/// CommPortEvent生成メソッド。
		/// </summary>
		/// <param name="iType">ポートプロセスイベント</param>
		/// <param name="objSource">イベントを発したオブジェクト</param>
		public CommPortEvent(int iType, object objSource)
		{
			// objSource is not stored; only the type is kept.
			m_iType = iType;
		}

		/// <summary>
		/// ポートプロセスイベントを取得する。
		/// </summary>
		/// <returns>ポートプロセスイベント</returns>
		public virtual int GetType()
		{
			// This hides object.GetType() instead of overriding it; a call through an object
			// reference still returns the runtime Type.
			return m_iType;
		}
	}
}
