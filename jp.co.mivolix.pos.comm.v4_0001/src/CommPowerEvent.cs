using System;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// プリンタ動作状態通知インタフェース用引数クラス
	/// </summary>
	public class CommPowerEvent : System.EventArgs
	{
		/// <summary>
		/// Overwritten by every constructor, so the initial 3 is never read.
		/// </summary>
		private int m_iPower = 3;

		/// <summary>
		/// CommPowerEvent生成メソッド。
		/// </summary>
		/// <param name="iPower">プリンタの状態</param>
		/// <param name="objSource">イベントを発したオブジェクト</param>
		public CommPowerEvent(int iPower, object objSource)
		{
			m_iPower = iPower;
		}
		
		/// <summary>
		/// プリンタ動作状態を取得する。
		/// </summary>
		/// <returns>プリンタ動作状態。PowerEvent.POWER_ONLINEまたはPowerEvent.POWER_CUT
		/// またはPowerEvent.POWER_OFFLINE</returns>
		public virtual int GetPower()
		{
			return m_iPower;
		}
	}
}
