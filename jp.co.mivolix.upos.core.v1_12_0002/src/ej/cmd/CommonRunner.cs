/*
 * Forwards suspend, stop, resume and liveness queries to the thread helper held in
 * m_RunnerImplementor. Subclasses supply Run and assign both protected fields. Every method except
 * IsSuspend throws EJException 19 unless m_bAsync is set.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	/// <summary>
	/// スレッド制御関係メソッド
	/// </summary>
	public abstract class CommonRunner
	{
		#region SuspendThread
		/// <summary>
		/// スレッドを一時停止する
		/// </summary>
		public virtual void SuspendThread()
		{
			//非同期モードでなかったら例外
			if (!m_bAsync)
			{
				//不正なパラメータエラー
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}
			//スレッドが実行していなかったら、スルー
			if (m_RunnerImplementor.IsAlive())
			{
				// When the thread is not alive, suspend is silently skipped rather than raising.
				m_RunnerImplementor.SuspendThread();
			}
		}
		#endregion
		
		#region StopThread
		/// <summary>
		/// スレッドを停止する
		/// </summary>
		public virtual void StopThread()
		{
			//非同期モードでなかったら例外
			if (!m_bAsync)
			{
				//不正なパラメータエラー
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}

			//スレッドが実行していなかったら、スルー
			if (m_RunnerImplementor.IsAlive())
			{
				// Stop is skipped in the same way when the thread is not alive.
				m_RunnerImplementor.StopThread();
			}
		}
		#endregion

		#region IsAlive
		/// <summary>
		/// スレッドが走っているかを調べます
		/// </summary>
		/// <returns>スレッドが走っているかどうか</returns>
		public virtual bool IsAlive()
		{
			//非同期モードでなかったら例外
			if (!m_bAsync)
			{
				//不正なパラメータエラー
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}
			bool bRet = m_RunnerImplementor.IsAlive();
			return bRet;
		}
		#endregion

		#region ResumeThread
		/// <summary>
		/// スレッドを再開
		/// </summary>
		public virtual void ResumeThread()
		{
			//非同期モードでなかったら例外
			if (!m_bAsync)
			{
				//不正なパラメータエラー
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}

			//スレッドが実行していなかったら、スルー
			if (m_RunnerImplementor.IsAlive())
			{
				// Resume is also a no-op for a thread that is not alive.
				m_RunnerImplementor.ResumeThread();
			}
		}
		#endregion

		#region IsSuspend
		/// <summary>
		/// スレッドが機能を一時中断しているかを調べます。
		/// </summary>
		/// <returns>スレッドが機能を一時中断しているかどうか</returns>
		public virtual bool IsSuspend()
		{
			// IsSuspend skips the async check, so it can be called in any mode. A thread that is
			// not alive always reports false, even if it was last suspended.
			bool bRet = m_RunnerImplementor.IsAlive() && m_RunnerImplementor.IsSuspend();
			return bRet;
		}
		#endregion

		/// <summary>
		/// 実行メソッド
		/// </summary>
		public abstract void Run();

		/// <summary>スレッド内で動作する処理を行うメンバ</summary>
		protected MivolixCommonThread m_RunnerImplementor;

		/// <summary>非同期モードかどうか</summary>
		protected bool m_bAsync;
	}
}
