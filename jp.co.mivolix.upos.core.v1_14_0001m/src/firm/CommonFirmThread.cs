/*
 * Holds what a firmware worker thread built on MivolixCommonThread shares with its callers: a
 * condition-judging object and a suspend flag that starts true, each replaced through a public
 * setter. ThreadProcess is overridden with an empty body, so a thread of this class does nothing
 * by itself; subclasses put their work there and read both fields directly.
 */
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.firm;

namespace jp.co.mivolix.upos.core.v1_14_0001m.firm
{
	///////////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// <para>Title         : 共通ファームクラス</para>
	/// </summary>
	///////////////////////////////////////////////////////////////////////////////
	public class CommonFirmThread : MivolixCommonThread
	{
		#region フィールド
		/// <summary>
		/// <para>ファーム通信条件判定クラスのベースクラス変数。</para>
		/// </summary>
		protected internal BaseNotifyFirmCondition  m_objNotifyFirmCondition            = null;
		/// <summary>
		/// ファーム通信条件判定クラスのベースクラスのセッタ。
		/// </summary>
		/// <param name="value">ベースクラス変数についての値。</param>
		public void SetNotifyFirmCondition(BaseNotifyFirmCondition value)
		{
			// The value is stored as given, null included, and replaces any earlier object.
			m_objNotifyFirmCondition = value;
		}

		/// <summary>
		/// 通信条件判定スレッドが一定周期で送信判定を行うための変数
		/// </summary>
		protected internal bool m_bFirmThreadSuspend      = true;
		/// <summary>
		/// 通信条件判定スレッド停止用セッタ
		/// </summary>
		public void SetFirmThreadSuspend(bool value)
		{
			m_bFirmThreadSuspend = value;
		}
		#endregion
		
		/// <summary>
		/// サブクラスで実装するファームスレッドの処理
		/// </summary>
		protected override void ThreadProcess()
		{
		}		
	}
}
