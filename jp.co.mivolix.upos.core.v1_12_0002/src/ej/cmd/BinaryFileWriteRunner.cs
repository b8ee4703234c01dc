using System;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io;
namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	
	/// <summary>It is a class that performs a log acquisition job in a separate thread in response to a source request.</summary>
	public class BinaryFileWriteRunner:OutputRunner
{
		/// <summary> Binary  processing class. </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.ej.io.BinaryIO m_objBinaryIO;
		/// <summary> Marker  control  processing class. </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.ej.io.MarkerIO m_objMarkerIO;
		
		/// <summary>As for this class, a runner exists from  the creation of a log and continues  until after the creation is completed.Thus, the asynchronous flag is always set to  true.</summary>
		public BinaryFileWriteRunner()
		{
			// Always asynchronous, since the runner stays alive until logging is complete.
			m_bAsync = true;
		}
		
		/// <summary> It is a method that makes an instance of a resource needed to create a log by belonging to information arguments. </summary>
		/// <param name="implementor">It is the target instance of the method  request source.
		/// </param>
		/// <param name="BinaryIO">It is  Binary  input/output processing instance
		/// </param>
		/// <param name="MarkerIO">It is  marker data  input/output processing instance
		/// </param>
		public virtual void  InitializeInstance(BinaryFileWriteImplementor implementor, BinaryIO BinaryIO, MarkerIO MarkerIO)
		{
			// InitializeInstance must be called before Run, or Run fails on null fields.
			m_RunnerImplementor = implementor;
			m_objBinaryIO = BinaryIO;
			m_objMarkerIO = MarkerIO;
		}
		
		/// <summary> There is nothing. </summary>
		public virtual void  SetRunnerSpecifics()
		{
			/* No processing */
		}
		
		/// <summary> Perform a request to have a separate thread acquire a log.</summary>
		public override void  Run()
		{
			try
			{
				// Any load error is passed to the implementor as an error event, and the runner
				// stops without starting it.
				m_objBinaryIO.LoadFile();
			}
			catch (System.Exception e)
			{
				((BinaryFileWriteImplementor) m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
				return ;
			}
			
			try
			{
				// Marker contents load only once and are shared by later runs.
				if (!m_objMarkerIO.GetIsLoaded())
				{
					m_objMarkerIO.LoadMarkerContents();
				}
			}
			catch (System.Exception e)
			{
				((BinaryFileWriteImplementor) m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
				return ;
			}
			
			// Writing resumes after the last transaction found in the loaded file, before the
			// implementor starts.
			m_objBinaryIO.SetCurrentTransaction(m_objBinaryIO.GetLastTransaction());
			
			m_RunnerImplementor.Start();
		}
	}
}
