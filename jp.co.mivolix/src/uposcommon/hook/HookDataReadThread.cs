namespace jp.co.mivolix.uposcommon.hook
{
	using System;
	using System.Threading;
	using jp.co.mivolix.uposcommon.util;

	/// <summary>
	///	This class is for receiving MSR/Keylock DATA from Native. 
	/// </summary>
	public class HookDataReadThread : MivolixCommonThread
	{
		/// <summary>
		///	BaseNativeAccess object
		///	</summary>
		private BaseNativeAccess m_objHookDriver;

		/// <summary>
		/// Set thread stop timeout. <br>
		/// Range : greater than -1 <br>
		/// </summary>
		/// <param name="lStopTime">[IN] Time to take the stop (millisecond)</param>
		public virtual void SetStopTimeout(long lStopTime)
		{
			lock (this)
			{
				m_lStopTimeout = lStopTime;
			}
		}
		
		/// <summary>
		/// Set BaseNativeAccess object <br>
		/// </summary>		
		/// <param name="objBaseNativeAccess">Object of AbstractKeyboardHook</param>
		public virtual void SetNativeAccess(BaseNativeAccess objBaseNativeAccess)
		{
			lock (this)
			{
				m_objHookDriver = objBaseNativeAccess;
			}
		}
		
		/// <summary>
		/// The Run processing of the thread <br>
		/// </summary>
		public override void Run()
		{
			while (!m_bStop)
			{
				//Checking whether there stop the waiting of the receipt, or whether it was stopped.
				if (m_bSuspend)
				{
					// The flag is set while holding the lock, so code holding the monitor before
					// Pulse sees the thread parked. After waking, the loop re-checks both flags.
					lock (this)
					{
						try
						{
							m_bSuspendedThread = true;
							
							Monitor.Wait(this);
						}
						catch (ThreadInterruptedException)
						{
							//IGNORE
						}
					}
					continue;
				}
				
				//Receiving thread is valid.
				m_bSuspendedThread = false;
				ThreadProcess();
			}
		}

		/// <summary>
		///Processing when requiring the thread <br>
		/// </summary>
		protected override void ThreadProcess()
		{	
			// SetNativeAccess must run before this, or it throws NullReferenceException. m_bStop
			// is rechecked only after ReadData returns.
			m_objHookDriver.ReadData();
		}
	}

}
