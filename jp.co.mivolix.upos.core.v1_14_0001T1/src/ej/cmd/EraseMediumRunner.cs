

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Used to erase the EJ Medium.
    /// </summary>
    public class EraseMediumRunner : OutputRunner
    {
        /// <summary>
        /// The job ID of the job.
        /// </summary>
        protected int m_iOutputID;
        
        /// <summary>
        /// Sets the implementor to be used when performing the job.
        /// </summary>
        /// <param name="implementor"></param>
        public virtual void InitializeInstance(EraseMediumImplementor implementor)
        {
            m_RunnerImplementor = implementor;
        }

        /// <summary>
        /// Sets the specifics of the job to be done in a thread.
        /// </summary>
        /// <param name="bAsync"></param>
        /// <param name="OutputId"></param>
        public void SetRunnerSpecifics(bool bAsync, int OutputId)
        {
            m_iOutputID = OutputId;
            m_bAsync = bAsync;
        }

        /// <summary>
        /// Starts the job.
        /// </summary>
        public override void Run()
        {
            ((EraseMediumImplementor)m_RunnerImplementor).SetAsync(m_bAsync, m_iOutputID);
            if(m_bAsync)
            {
                m_RunnerImplementor.Start();
            }
            else
            {
                m_RunnerImplementor.Run();
            }
        }
    }
}
