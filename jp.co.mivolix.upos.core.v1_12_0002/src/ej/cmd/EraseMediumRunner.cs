/*
 * Runs an erase-medium job through its implementor. InitializeInstance and SetRunnerSpecifics must
 * come first. Run then passes on the async flag and output id, and either starts the implementor
 * or runs it on the calling thread.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	public class EraseMediumRunner:OutputRunner
	{
		protected int m_iOutputID;
			
		public virtual void  InitializeInstance(EraseMediumImplementor implementor)
		{
			m_RunnerImplementor = implementor;
		}
		
		public void  SetRunnerSpecifics(bool bAsync, int OutputId)
		{
			m_iOutputID = OutputId;
			m_bAsync = bAsync;
		}
		
		public override void  Run()
		{
			((EraseMediumImplementor) m_RunnerImplementor).SetAsync(m_bAsync, m_iOutputID);
			if (m_bAsync)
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
