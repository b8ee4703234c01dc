using System;
using jp.co.mivolix.upos.core.v1_11_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
	/// <summary>
	/// Runner that writes transactions to the binary log file.
	/// </summary>
	public class BinaryFileWriteRunner:OutputRunner
	{
		protected BinaryIO					m_objBinaryIO;
        protected MarkerIO					m_objMarkerIO;
        /// <summary>
		/// Sets the async send to true
		/// </summary>
		public BinaryFileWriteRunner()
		{
			// Writes always run in the background; nothing in this class changes the flag.
			m_bAsync		= true;
		}
		/// <param name="implementor"></param>
		/// <param name="BinaryIO"></param>
		/// <param name="MarkerIO"></param>
		public virtual void InitializeInstance(BinaryFileWriteImplementor implementor, BinaryIO BinaryIO, MarkerIO MarkerIO)
		{
            
			m_RunnerImplementor = implementor;
			
			this.m_objBinaryIO	= BinaryIO;
			this.m_objMarkerIO	= MarkerIO;
		}
		/// <summary>
        /// This runner has no specifics to set
        /// </summary>
		public virtual void SetRunnerSpecifics()
		{
		}
		/// <summary>
        /// overloaded method of OutputRunner class. Implementaion for run
        /// Loads the binary file and also loads the marker file
        /// Sets the current pointer to lasttransaction
        /// Starts the implementer to write to the file
        /// 
		/// </summary>
		public override void Run()
		{
			try
			{
                // Failures here are always reported through the error event and never thrown,
                // because the runner is always async.
                m_objBinaryIO.LoadFile();
			}
			catch(Exception e)
			{
				((BinaryFileWriteImplementor)m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
				return;
			}
			
			try
			{
				if(!(m_objMarkerIO.GetIsLoaded()))
				{
					this.m_objMarkerIO.LoadMarkerContents();
				}
			}
			catch(Exception e)
			{
				((BinaryFileWriteImplementor)m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
				return;
			}
		
			// The write position is moved to the end of the existing transactions before the
			// writer thread starts.
			m_objBinaryIO.SetCurrentTransaction(m_objBinaryIO.GetLastTransaction());
			
			m_RunnerImplementor.Start();

		}
	}
}
