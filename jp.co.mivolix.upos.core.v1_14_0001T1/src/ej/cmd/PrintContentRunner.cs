using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Used to print a file from the EJ Storage.
    /// </summary>
    public class PrintContentRunner : OutputRunner
    {
        /// <summary>
        /// BinaryIO used to load the file.
        /// </summary>
        protected BinaryIO m_objBinaryIO;
        /// <summary>
        /// Reference to first log to start printing from.
        /// </summary>
        protected int m_iStartLog;
        /// <summary>
        /// Reference to last log to print.
        /// </summary>
        protected int m_iEndLog;
        /// <summary>
        /// iStartByte in file.
        /// </summary>
        protected long m_iStartPos;
        /// <summary>
        /// iStartEnd in file.
        /// </summary>
        protected long m_iEndPos;
        /// <summary>
        /// The job ID of the job. (events use this to fire with proper ID)
        /// </summary>
        protected int m_OutputID;
        
        /// <summary>
        /// Sets the implementor and io classes to be used for processing and loading.
        /// </summary>
        /// <param name="implementor"></param>
        /// <param name="binaryIO"></param>
        public virtual void InitializeInstance(PrintLogImplementor implementor, BinaryIO binaryIO)
        {
            m_RunnerImplementor = implementor;
            m_objBinaryIO = binaryIO;
        }

        /// <summary>
        /// Sets the specific options to use when starting the job.
        /// </summary>
        /// <param name="iStartLog"></param>
        /// <param name="iEndLog"></param>
        /// <param name="iStartPos"></param>
        /// <param name="iEndPos"></param>
        /// <param name="bAsync"></param>
        /// <param name="OutputID"></param>
        public virtual void SetRunnerSpecifics(int iStartLog, int iEndLog, long iStartPos, long iEndPos, bool bAsync, int OutputID)
        {
            m_iStartLog = iStartLog;
            m_iEndLog = iEndLog;
            m_iStartPos = iStartPos;
            m_iEndPos = iEndPos;
            m_bAsync = bAsync;
            m_OutputID = OutputID;
        }

        /// <summary>
        /// Starts the job.
        /// </summary>
        public override void Run()
        {
            try
            {
                // The range is loaded on the calling thread, so load errors reach a sync caller as
                // exceptions and an async caller as error events.
                m_objBinaryIO.LoadFiles(m_iStartLog, m_iEndLog, m_iStartPos, m_iEndPos);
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
            
            ((PrintLogImplementor)m_RunnerImplementor).SetAsync(m_bAsync, m_OutputID);

            if(m_bAsync)
            {
                m_RunnerImplementor.Start();
            }
            else
            {
                // A sync print holds the implementor's monitor for the whole run, so a second sync
                // print on the same implementor waits for it.
                lock(m_RunnerImplementor)
                {
                    m_RunnerImplementor.Run();
                }
            }
        }
    }
}
