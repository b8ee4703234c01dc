using jp.co.mivolix.uposcommon.core.v1_14_0001.util;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Abstract Base for a Job Runner.
    /// </summary>
    public abstract class CommonRunner
    {
        /// <summary>
        /// Implementor thread that performs the job.
        /// </summary>
        protected MivolixCommonThread m_RunnerImplementor;
        /// <summary>
        /// Whether or not the job runs asynchronously.
        /// </summary>
        protected bool m_bAsync;

        /// <summary>
        /// Abstract method to start the runner.
        /// </summary>
        public abstract void Run();
        /// <summary>
        /// Suspends the thread running the job.
        /// </summary>
        public virtual void SuspendThread()
        {
            // Synchronous runners have no thread to control, so every thread method throws error
            // 19 for them.
            if(!m_bAsync)
            {
                throw new EJException(19, "Cannot call this method when not in Async mode");
            }

            if(m_RunnerImplementor.IsAlive())
            {
                m_RunnerImplementor.SuspendThread();
            }
        }
        /// <summary>
        /// Stops the thread running the job.
        /// </summary>
        public virtual void StopThread()
        {
            if(!m_bAsync)
            {
                throw new EJException(19,"Cannot call this method when not in Async mode");
            }

            if(m_RunnerImplementor.IsAlive())
            {
                m_RunnerImplementor.StopThread();
            }
        }
        
        /// <summary>
        /// Whether the thread is active
        /// </summary>
        /// <returns></returns>
        public virtual bool IsAlive()
        {
            if(!m_bAsync)
            {
                throw new EJException(19, "Cannot call this method when not in Async mode");
            }

            return m_RunnerImplementor.IsAlive();
        }

        /// <summary>
        /// Resumes the thread if it is running.
        /// </summary>
        public virtual void ResumeThread()
        {
            if(!m_bAsync)
            {
                throw new EJException(19,"Cannot call this method when not in Async mode");
            }

            if(m_RunnerImplementor.IsAlive())
            {
                m_RunnerImplementor.ResumeThread();
            }
        }

        /// <summary>
        /// Whether or not the thread or the runner has the thread suspended.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsSuspend()
        {
            // This skips the async check, so it never throws; a runner whose thread is not alive
            // reports not suspended.
            return  m_RunnerImplementor.IsAlive() && m_RunnerImplementor.IsSuspend();
        }
    }
}
