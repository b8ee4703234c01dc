using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Used to print a file directly from a file that is not the EJ Storage.
    /// </summary>
    public class PrintContentFileRunner : OutputRunner
    {
        /// <summary>
        /// Query IO class used to load the file.
        /// </summary>
        protected QueryIO m_objQueryIO;
        /// <summary>
        /// File that is to be printed.
        /// </summary>
        protected string m_fileNameFullPath;
        /// <summary>
        /// The job ID of the job. (events use this to fire with proper ID)
        /// </summary>
        protected int m_OutputID;
        
        /// <summary>
        /// Sets the implementor and io classes to be used for processing and loading.
        /// </summary>
        /// <param name="implementor"></param>
        /// <param name="QueryIO"></param>
        public virtual void InitializeInstance(PrintLogImplementor implementor, QueryIO QueryIO)
        {
            m_RunnerImplementor = implementor;
            m_objQueryIO = QueryIO;
        }

        /// <summary>
        /// Sets the specifics of the job to be done in a thread.
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="bAsync"></param>
        /// <param name="OutputID"></param>
        public virtual void SetRunnerSpecifics(string filename, bool bAsync, int OutputID)
        {
            m_bAsync = bAsync;
            m_OutputID = OutputID;
            m_fileNameFullPath = filename;
        }

        /// <summary>
        /// Starts the job.
        /// </summary>
        public override void Run()
        {
            try
            {
                m_objQueryIO.LoadFile(m_fileNameFullPath, true);
            }
            catch(Exception e)
            {
                // The file is closed on a failed load so nothing stays open; an async job reports
                // the error as an event, while a sync job rethrows it to the caller.
                m_objQueryIO.CloseCurrentFile();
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


            ((PrintLogImplementor)m_RunnerImplementor).SetAsync(m_bAsync, m_OutputID);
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
