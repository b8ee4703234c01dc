using System;
using System.IO;

using jp.co.mivolix.upos.core.v1_11_0002.ej.io;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.cmd
{
	public class QueryContentRunner:InputRunner
	{
		protected  QueryIO	m_QueryIO;
		protected  BinaryIO	m_BinaryIO;
		protected int		m_iOutputID;
		protected int		m_iStartLog;
		protected int		m_iEndLog;
		protected long		m_iStartPos;
		protected long		m_iEndPos;
		protected string	m_fileNameFullPath;
		/// <param name="implementor"></param>
		/// <param name="QueryIO"></param>
		/// <param name="BinaryIO"></param>
		public virtual void InitializeInstance(QueryContentImplementor implementor, QueryIO QueryIO, BinaryIO BinaryIO)
		{
			m_RunnerImplementor	= implementor;
			m_QueryIO	= QueryIO;
			m_BinaryIO	= BinaryIO;
		}
		/// <param name="filename"></param>
		/// <param name="iStartLog"></param>
		/// <param name="iEndLog"></param>
		/// <param name="iStartPos"></param>
		/// <param name="iEndPos"></param>
		/// <param name="bAsync"></param>
		/// <param name="OutputID"></param>
		public virtual void SetRunnerSpecifics(string filename,int iStartLog,int iEndLog,long iStartPos,long iEndPos,bool bAsync,int OutputID)
        {
            m_bAsync = bAsync;
			m_iOutputID=OutputID;
			m_fileNameFullPath=filename;
			m_iStartLog=iStartLog;
			m_iEndLog=iEndLog;
			m_iStartPos=iStartPos;
			m_iEndPos=iEndPos;
		}
		/// <summary>
		/// Runs this class...if m_bAsyc is true..then starts QueryContentImplementor as Thread
		/// m_bAsync passed to SetRunnerSpecifics
		/// </summary>
		public override void Run()
		{
			try{
				// The binary logs are loaded before the query file is opened, so a failure in
				// either one leads to the same cleanup.
				m_BinaryIO.LoadFiles(m_iStartLog, m_iEndLog, m_iStartPos, m_iEndPos);
				m_QueryIO.LoadFile(m_fileNameFullPath,false);
			}
			catch(Exception e)
			{
				// The query output file is closed before Undo so that it can be deleted.
				m_QueryIO.CloseCurrentFile();
				Undo();
				if(m_bAsync)
				{
					((QueryContentImplementor)m_RunnerImplementor).AnalyzeandFireErrorEvent(e);
					return;
				}
				else
				{
					throw;
				}
			}

			((QueryContentImplementor)m_RunnerImplementor).SetAsync(m_bAsync,m_iOutputID);

			if(m_bAsync)
            {
                m_RunnerImplementor.Start();
            }
            else
			{
				m_RunnerImplementor.Run();
			}
		}
		/// <summary>
		/// Undoes the Task done in Run() function
		/// This is called when exception is thrown
		/// </summary>
		public override void Undo()
		{
			if(File.Exists(this.m_fileNameFullPath))
			{
				// Removes the partly written query output file.
				File.Delete(this.m_fileNameFullPath);
			}
		}
	}
}
