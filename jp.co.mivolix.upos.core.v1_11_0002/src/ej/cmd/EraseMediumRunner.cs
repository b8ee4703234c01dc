/*
 * Runner that passes an erase-medium job to its implementor, forwarding the async flag and output
 * ID, then calls Start when asynchronous or Run directly otherwise.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
	//-------------------------------------------------
	// class EraseMediumRunner
	//-------------------------------------------------
	public class EraseMediumRunner : OutputRunner
	{
		//-------------------------------------------------
		// member variable
		//-------------------------------------------------
		/// <summary>Output ID</summary>
		protected int m_iOutputID;

		//-------------------------------------------------
		// public method
		//-------------------------------------------------
		public virtual void  InitializeInstance(EraseMediumImplementor implementor)
		{
			m_RunnerImplementor = implementor;
		}

		public void  SetRunnerSpecifics(bool bAsync, int OutputId)
		{
			m_iOutputID = OutputId;
			this.m_bAsync = bAsync;
		}

		/// <summary>
		/// InitializeInstance must run first, because Run casts the stored implementor back to
		/// EraseMediumImplementor and forwards the values from SetRunnerSpecifics.
		/// </summary>
		public override void  Run()
		{
			((EraseMediumImplementor)m_RunnerImplementor).SetAsync(m_bAsync, m_iOutputID);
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
