namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd {
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	/// <summary>
	/// <p>This class specifies an interface for Threads sclasses.</p>
	/// <p>They may be of type Query, EJPrint, EraseMedium, etc.</p>
	/// </summary>
	/// <since> Common-V1.0.0</since>
	public abstract class CommonRunner {
		/// <summary>
		/// <p>MivolixCommonThread is a simple wrapper over the system thread.</p>
		/// <p>It may be used by the derived classes as the base clas.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		protected MivolixCommonThread m_RunnerImplementor;

		/// <summary>
		/// <p>Flag indicating the mode of use.</p>
		/// <p>Can be Async or Sync mode.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		protected bool m_bAsync;

		/// <summary>
		/// <p>Abstract method, that would be overridden by deriving classes.</p> 
		/// <p>Typically, the derived methods must do the actual work.</p>
		/// </summary> 
		/// <since> Common-V1.0.0</since>
		public abstract void Run();

		/// <summary>
		/// <p>Suspend the thread</p>
		/// </summary>
		/// <exception cref="EJException">
		/// <p>This instance isn't Async mode.</p>
		/// </exception>
		/// <since> Common-V1.0.0</since>
		public virtual void SuspendThread() {
			//Error-check validity of Async/Sync properties
			if (!m_bAsync) {
				//this is in sync mode, throw exception
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}

			// The suspend, stop and resume calls do nothing when the thread is not alive, so they
			// are never an error for a finished thread. They still throw in sync mode.
			if (m_RunnerImplementor.IsAlive()) {
				m_RunnerImplementor.SuspendThread();
			}
		}

		/// <summary>
		/// <p>Stop the thread</p>
		/// </summary>
		/// <exception cref="EJException">
		/// <p>This instance isn't Async mode.</p>
		/// </exception>
		/// <since> Common-V1.0.0</since>
		public virtual void StopThread() {
			//Error-check validity of Async/Sync properties
			if (!m_bAsync) {
				//this is in sync mode, throw exception
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}
			if (m_RunnerImplementor.IsAlive()) {
				m_RunnerImplementor.StopThread();
			}
		}

		/// <summary>
		/// <p>Method to find out if the thread is Alive.</p>
		/// </summary>
		/// <returns>
		/// <p>True - if thread is alive</p>
		/// <p>False - if thread is not alive</p>
		/// </returns>
		/// <exception cref="EJException">
		/// <p>This instance isn't Async mode.</p>
		/// </exception>
		/// <since> Common-V1.0.0</since>
		public virtual bool IsAlive() {
			//Error-check validity of Async/Sync properties
			if (!m_bAsync) {
				//this is in sync mode, throw exception
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}
			// Unlike IsSuspend, this check throws in sync mode.
			return m_RunnerImplementor.IsAlive();
		}

		/// <summary>
		/// <p>Resume the thread</p>
		/// </summary>
		/// <exception cref="EJException">
		/// <p>This instance isn't Async mode</p>
		/// </exception>
		/// <since> Common-V1.0.0</since>
		public virtual void ResumeThread() {
			//Error-check validity of Async/Sync properties
			if (!m_bAsync) {
				//this is in sync mode, throw exception
				throw new EJException(19, "Cannot call this method when not in Async mode");
			}
			if (m_RunnerImplementor.IsAlive()) {
				m_RunnerImplementor.ResumeThread();
			}
		}

		/// <summary>
		/// <p>Method to find if thread is alive and suspended.</p>
		/// <p>To be used to start the thread in Async of Transmode.</p>
		/// </summary>
		/// <returns>
		/// <p>True - if the thread is alive and suspended</p>
		/// <p>False - otherwise</p>
		/// </returns> 
		/// <since> Common-V1.0.0</since>
		public virtual bool IsSuspend() {
			// No async check is made here, so in sync mode this depends on m_RunnerImplementor
			// having been set.
			return (m_RunnerImplementor.IsAlive() && m_RunnerImplementor.IsSuspend());
		}
	}
}
