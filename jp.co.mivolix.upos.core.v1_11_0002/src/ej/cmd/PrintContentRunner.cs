using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
	/// <summary>
	/// Describes the PrintContent Runner which is used for printing contents of the Log
	/// </summary>
	public class PrintContentRunner:OutputRunner
	{
		/// <summary>member variable</summary>
		protected BinaryIO	m_objBinaryIO;
		/// <summary>Start point for Log</summary>
		protected int		m_iStartLog;
		/// <summary>End Point for Log</summary>
		protected int		m_iEndLog;
		/// <summary>Start Position of Log to be queried</summary>
		protected long		m_iStartPos;
		/// <summary>End Position of Log to be queried</summary>
		protected long		m_iEndPos;
		/// <summary>Endpoint ID for the Log to be queried</summary>
		protected int		m_OutputID;

		/// <summary>member variable to hold PrintContentImplementor</summary>
		/// <param name="implementor">PrintContentImplementor</param>
		/// <param name="binaryIO">BinaryIO class to improve logs</param>
		public virtual void InitializeInstance(PrintLogImplementor implementor, BinaryIO binaryIO)
		{
			m_RunnerImplementor			= implementor;
			m_objBinaryIO				= binaryIO;
		}
		/// <param name="iStartLog">Start point for Log</param>
		/// <param name="iEndLog">End point for Log</param>
		/// <param name="iStartPos">Start Position of Log to be queried</param>
		/// <param name="iEndPos">End Position of Log to be queried</param>
		/// <param name="bAsync">Async property of POS</param>
		/// <param name="OutputID">For Creating Output EventArgs</param>
		public virtual void SetRunnerSpecifics(int iStartLog,int iEndLog,long iStartPos,long iEndPos,bool bAsync,int OutputID)
		{
			m_iStartLog		= iStartLog;
			m_iEndLog		= iEndLog;
			m_iStartPos		= iStartPos;
			m_iEndPos		= iEndPos;
            m_bAsync = bAsync;
			m_OutputID		= OutputID;
		}
		/// <summary>
		/// Since this is a outputrunner...
		/// calls SetAsync on its Implementer
		/// if m_bAsync is true...starts Implemeter as thread...else calls its run method
		/// m_bAsync is passed by setting it in SetRunnerSpecifics 
		/// </summary>
		public override void Run()
		{
			try
			{
				// Load failures are raised only in sync mode; in async mode they go to the
				// implementor's error event.
				m_objBinaryIO.LoadFiles(m_iStartLog,m_iEndLog,m_iStartPos,m_iEndPos);
			}
			catch(Exception e)
			{
				if(m_bAsync)
				{
					((PrintLogImplementor)m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
					return;
				}
				else
				{
					throw;
				}
			}
			
			((PrintLogImplementor)m_RunnerImplementor).SetAsync(m_bAsync,this.m_OutputID);
            if(m_bAsync)
            {
				m_RunnerImplementor.Start();
            }
            else
			{
				// The lock serialises inline runs of the same implementor.
				lock(m_RunnerImplementor)
				{
					m_RunnerImplementor.Run();
				}
			}
		}
	}
}
