/*
 * Performs the end-of-firmware step on a thread. After the base pass it calls ProcessEndOfFirm on
 * the object given to SetNotifyFirmProcess, then sets both suspend flags.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
	/// <summary>
	/// Summary description for RecoverThread.
	/// </summary>
	public class RecoverThread : jp.co.mivolix.upos.core.v1_11_0002.firm.CommonFirmThread
	{
		protected internal BaseNotifyFirmProcess m_objNotifyFirmProcess;
		/// <summary>
		/// EndOfFirmの処理を受け持つスレッドに指定されたクラスを処理できるようにする。
		/// </summary>
		/// <param name="value">
		/// EndOfFirmの処理を行うクラス。BaseNotifyFirmProcessクラスのインスタンス。
		/// </param>
		public void SetNotifyFirmProcess(BaseNotifyFirmProcess value)
		{
			m_objNotifyFirmProcess = value;
		}
		/// <summary>
		/// 処理を行うスレッド
		/// </summary>
		protected override void ThreadProcess()
		{
			base.ThreadProcess();
			// With no object set, the flags are set at once.
			if (m_objNotifyFirmProcess == null)
			{
				m_bSuspend = true;
				m_bFirmThreadSuspend = true;
				return ;
			}
			// If ProcessEndOfFirm throws, the exception is dropped and neither flag is set.
			try
			{
				m_objNotifyFirmProcess.ProcessEndOfFirm();
				m_bFirmThreadSuspend = true;
				m_bSuspend = true;
			}
			catch (Exception)
			{
			}
		}
	}
}
