/*
 * Carries one power-state value from the status-monitoring thread to power-event handlers. The
 * field starts as CommControlException.POWER_ON_OFF, the constructor replaces it with the given
 * value, and GetPower reads it back.
 */
using System;

namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>ステータス監視スレッド(<see cref="StatusProcessThread"/>クラス)で取得された通信電源状態を保持するクラスです。</summary>
    public class CommPowerEvent : EventArgs
    {
        /// <summary>通信電源状態を保管する変数です。</summary>
        private int m_iPower = CommControlException.POWER_ON_OFF;

        /// <summary>通信電源断イベントクラスのコンストラクタです。</summary>
        /// <param name="iPower">通信電源状態を指定します。</param>
        /// <param name="objSource">通信を行う当オブジェクトのアドレス<c>( this )</c>を指定します。</param>
        public CommPowerEvent(int iPower, System.Object objSource)
        {
            m_iPower = iPower;
        }

        /// <summary>通信電源状態を取得します。</summary>
        /// <returns>通信電源状態を返します。</returns>
        public virtual int GetPower()
        {
            return m_iPower;
        }
    }
}
