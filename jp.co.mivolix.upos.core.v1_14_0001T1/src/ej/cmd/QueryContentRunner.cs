/*
 * Prepares a query and hands it to a QueryContentImplementor. Run loads the selected log range
 * from the binary source and opens the query file. It then sets the mode on the implementor and
 * either starts its thread (async) or runs it on the calling thread (sync). If loading fails, the
 * query file is closed and deleted through Undo, and the error is fired as an event in async mode
 * or rethrown in sync mode.
 */
using System;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd 
{
	/// <summary>
	/// Query EJ file thread runner.
	/// </summary>
	public class QueryContentRunner : InputRunner
	{
		protected QueryIO m_QueryIO;

		protected BinaryIO m_BinaryIO;

		protected int m_iOutputID;

		protected int m_iStartLog;

		protected int m_iEndLog;

		protected long m_iStartPos;
		protected long m_iEndPos;

		protected string m_fileNameFullPath;

		public virtual void InitializeInstance (
			QueryContentImplementor implementor ,
			QueryIO QueryIO,
			BinaryIO BinaryIO)
		{
			m_RunnerImplementor = implementor;
			m_QueryIO = QueryIO;
			m_BinaryIO = BinaryIO;
		}

		public virtual void SetRunnerSpecifics (string filename, int iStartLog,int iEndLog,
			long iStartPos,long iEndPos, bool bAsync, int OutputID)
		{
			this.m_bAsync = bAsync;
			m_iOutputID = OutputID;

			m_fileNameFullPath = filename;
			this.m_iStartLog = iStartLog;
			m_iEndLog = iEndLog;
			this.m_iStartPos = iStartPos;
			m_iEndPos = iEndPos;
		}

		public override void Run()
		{
			try
			{
                m_BinaryIO.LoadFiles(m_iStartLog, m_iEndLog, m_iStartPos, m_iEndPos);
				m_QueryIO.LoadFile(m_fileNameFullPath, false);
			} 
			catch(Exception ex)
			{
				m_QueryIO.CloseCurrentFile();
				Undo();
				if (m_bAsync)
				{
					((QueryContentImplementor)m_RunnerImplementor).AnalyzeandFireErrorEvent(ex);
					return;
				}
				else
				{
					throw;
				}
			}

			((QueryContentImplementor)m_RunnerImplementor).SetAsync(m_bAsync, m_iOutputID);
			if (m_bAsync)
			{
				m_RunnerImplementor.Start();
			}
			else
			{
				m_RunnerImplementor.Run();	
			}
		}

		public override void Undo()
		{
			// Deletes the query file if one exists at the stored path, so a failed load leaves no
			// partial file.
			if (System.IO.File.Exists(m_fileNameFullPath))
			{
				System.IO.File.Delete(m_fileNameFullPath);
			}
		}
	}
}
