using System;
using System.IO;
using jp.co.mivolix.upos.ej.io;

namespace jp.co.mivolix.upos.ej.cmd
{
	/// <summary>
	/// Runner Class for QueryContent
	/// </summary>
	public class QueryContentRunner:InputRunner
	{
		protected QueryIO m_QueryIO;
		protected BinaryIO m_BinaryIO;
		protected int m_iOutputID;
		protected int m_iStartLog;
		protected int m_iEndLog;
		protected long m_iStartPos;
		protected long m_iEndPos;
		
		protected string m_fileNameFullPath;

		/// <summary>
		/// Runner class instance variables Initialize
		/// </summary>
		/// <param name="implementor">The implementation class instance that belongs to the thread</param>
		/// <param name="QueryIO">QueryIO class instance reference</param>
		/// <param name="BinaryIO">BinaryIO class instance reference</param>
		public virtual void InitializeInstance(QueryContentImplementor implementor, QueryIO QueryIO, BinaryIO BinaryIO)
		{
			m_RunnerImplementor = implementor;
			m_QueryIO = QueryIO;
			m_BinaryIO = BinaryIO;
		}

		/// <summary>
		/// Runner class instance variables Setting(due to threading)
		/// </summary>
		/// <param name="filename">EJ File Stream Object</param>
		/// <param name="iStartLog">EJ Log Starting point</param> 
		/// <param name="iEndLog">EJ Log Ending point</param>
		/// <param name="bAsync">thread sync/async mode setting</param>
		/// <param name="OutputID">thread work end notify</param>
		public virtual void SetRunnerSpecifics(String filename, int iStartLog, int iEndLog, long iStartPos, long iEndPos, bool bAsync, int OutputID)
		{
			m_bAsync = bAsync;
			m_iOutputID = OutputID;
			m_fileNameFullPath = filename;
			m_iStartLog = iStartLog;
			m_iEndLog = iEndLog;
			m_iStartPos = iStartPos;
			m_iEndPos = iEndPos;
		}

		/// <summary>
		/// Thread Work Excute
		/// </summary>
		public override void Run()
		{
			try
			{
				// Both files must open before the implementor is started; a failure here leaves no
				// thread running.
				m_BinaryIO.LoadFiles(m_iStartLog, m_iEndLog, m_iStartPos, m_iEndPos);
				m_QueryIO.LoadFile(m_fileNameFullPath, false);
			}
			catch (Exception ex) 
			{
				// Close the query file and then delete any partial file through Undo, in that
				// order, so the delete is not stopped by an open handle.
				m_QueryIO.CloseCurrentFile();
				Undo();
				if (m_bAsync)
				{
					QueryContentImplementor queryContentImplementor = (QueryContentImplementor)m_RunnerImplementor;
					queryContentImplementor.AnalyzeandFireErrorEvent(ex);
					return;
				}
				else
				{
					throw;
				}
			}
			
			((QueryContentImplementor)m_RunnerImplementor).SetAsync(m_bAsync, m_iOutputID);
			
			if (m_bAsync)
				m_RunnerImplementor.Start();
			else
				m_RunnerImplementor.Run();
		}
		
		/// <summary>
		/// if thread work canceled by a user 
		/// that make the current work finished, 
		/// related resource free
		/// </summary>
		public override void Undo()
		{
            // Deletes the whole query file, including any content written before the failure.
            if (File.Exists(m_fileNameFullPath))
            {
                File.Delete(m_fileNameFullPath);
            }
		}
	}
}
