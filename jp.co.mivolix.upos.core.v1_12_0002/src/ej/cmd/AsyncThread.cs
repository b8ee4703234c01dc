// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/cmd/AsyncThread.cs).
using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
    /// <summary>
    /// Asynchronous thread of the Queue.
    /// </summary>
    public class AsyncThread : MivolixCommonThread
    {
        /// <summary>
        /// Synchrinized queue of job runners.
        /// </summary>
        protected CommandQueue m_CommandQueue;
        /// <summary>
        /// Current job runner.
        /// </summary>
        protected CommonRunner m_CurrentRunner;
        /// <summary>
        /// Array of job runner types to be suspended.
        /// </summary>
        protected Type[] m_aobjRunnerType;
        /// <summary>
        /// Service instance needed for access.
        /// </summary>
        protected AccessToEJService m_AccessToEJService;
        /// <summary>
        /// Whether or not to suspend the output thread.
        /// </summary>
        protected bool m_bOutputSuspend;

        public AsyncThread(CommandQueue CommandQueue, AccessToEJService accessToEJService)
        {
            m_CommandQueue = CommandQueue;
            m_AccessToEJService = accessToEJService;
        }

        /// <summary>
        /// Process to run in the thread.
        /// </summary>
        protected override void ThreadProcess()
        {
            // Held while reading and replacing the current runner, so RetryCurrentJob and the
            // clear methods never see a half-updated runner from this loop.
            lock(this)
            {
                //if already running return to keep on looping.
                if(m_CurrentRunner != null && m_CurrentRunner.IsAlive())
                {
                    return;
                }
                
                // Peek leaves the runner at the head of the queue; it is removed only later by
                // FinalizeCurrentProcess, which lets a retry restart the same job.
                m_CurrentRunner = m_CommandQueue.Peek();

                //if only suspending outputs and is output, return
                if(m_bOutputSuspend && m_CurrentRunner is OutputRunner)
                {
                    return;
                }
                
                //if current running type to suspend
                if(CheckWhenToSuspend())
                {
                    PauseCurrentJob();
                    m_AccessToEJService.FireOposEvent(new StatusUpdateEventArgs(5), this);
                    return;
                }
                
                //if there are no items in queue, or the item is still running
                if(m_CurrentRunner != null && !m_CurrentRunner.IsAlive())
                {
                    //run the current runner and close the thread
                    m_CurrentRunner.Run();
                    SuspendThread();
                }
            }
        }
        
        /// <summary>
        /// Causes the current job's runner to stop and restarts it. 
        /// </summary>
        public virtual void RetryCurrentJob()
        {
            // The loop is suspended first, so it cannot peek and start a runner while the current
            // one is being torn down.
            SuspendThread();
            if(m_CurrentRunner != null)
            {
                m_CurrentRunner.SuspendThread();
                m_CurrentRunner.StopThread();
                
                // An input job may have written partial data, so it is rolled back before the
                // runner is dropped.
                if(m_CurrentRunner is InputRunner)
                {
                    ((InputRunner)m_CurrentRunner).Undo();
                }
                // Clearing the runner lets the next pass peek the same head entry and run it
                // again; the type filter is dropped too, so the retry is not paused at once.
                m_CurrentRunner = null;
                m_aobjRunnerType = null;
            }
            ResumeThread();
        }
        
        /// <summary>
        /// Clears all the jobs in the queue and cleans up any in progress.
        /// </summary>
        public virtual void ClearAll()
        {
            // if there are queued actions, clear them
            if(m_objThread != null)
            {
                // The loop must be suspended before the queue changes, or it could start a runner
                // that is about to be removed.
                SuspendThread();
                if(m_CurrentRunner != null)
                {
                    m_CurrentRunner.SuspendThread();
                    m_CurrentRunner.StopThread();
                }
                if(m_CurrentRunner is InputRunner)
                {
                    ((InputRunner)m_CurrentRunner).Undo();
                }
                m_CommandQueue.ClearAll();
                m_CurrentRunner = null;
                ResumeThread();
            }
        }
        
        /// <summary>
        /// Clears the inputs from the queue.
        /// </summary>
        /// <returns></returns>
        public virtual int ClearAllInputs()
        {
            int iCleared = 0;
            if(m_objThread != null)
            {
                SuspendThread();
                if(m_CurrentRunner is InputRunner)
                {
                    m_CurrentRunner.SuspendThread();
                    m_CurrentRunner.StopThread();
                    ((InputRunner)m_CurrentRunner).Undo();
                }
                iCleared = m_CommandQueue.ClearAllInputs();
                m_CurrentRunner = null;
                ResumeThread();
            }
            return iCleared;
        }
        
        /// <summary>
        /// Clears the outputs from the queue
        /// </summary>
        /// <returns></returns>
        public virtual int ClearAllOutputs()
        {
            int iCleared = 0;
            if(m_objThread != null)
            {
                SuspendThread();
                // When a binary write is running, every output job is removed, the binary writes
                // included. Otherwise only the non-binary outputs go and the queued binary writes
                // stay.
                if(m_CurrentRunner is BinaryFileWriteRunner)
                {
                    m_CurrentRunner.SuspendThread();
                    m_CurrentRunner.StopThread();
                    iCleared = m_CommandQueue.ClearAllOutputs();
                }
                else
                {
                    iCleared = m_CommandQueue.ClearAllOutputsSpecial();
                    // The second call finds nothing left to remove; only the first count is
                    // returned.
                    m_CommandQueue.ClearAllOutputsSpecial();
                }
                
                m_CurrentRunner = null;
                ResumeThread();
            }
            return iCleared;
        }

        /// <summary>
        /// Suspends specific runner types.
        /// </summary>
        /// <param name="aobjRunnerType"></param>
        public virtual void SuspendSpecific(Type[] aobjRunnerType)
        {
            m_aobjRunnerType = aobjRunnerType;
            if(CheckWhenToSuspend())
            {
                PauseCurrentJob();
                m_AccessToEJService.FireOposEvent(new StatusUpdateEventArgs(5), this);
            }
        }

        /// <summary>
        /// Checks the current runner type against the ones that should be suspended
        /// </summary>
        /// <returns></returns>
        protected bool CheckWhenToSuspend()
        {
            bool bSuspend = false;
            // With no filter, an empty filter, or no current runner, nothing is suspended.
            if(m_aobjRunnerType == null || m_aobjRunnerType.Length == 0 || m_CurrentRunner == null)
            {
                bSuspend = false;
            }
            else
            {
                for(int index = 0; index < m_aobjRunnerType.Length; index++)
                {
                    // Types must match exactly, so a subclass of a listed type is not suspended.
                    if(m_CurrentRunner.GetType() == m_aobjRunnerType[index])
                    {
                        bSuspend = true;
                        break;
                    }
                }
            }
            return bSuspend;
        }

        /// <summary>
        /// Suspends the queue and the current job.
        /// </summary>
        public virtual void PauseCurrentJob()
        {
            if(m_objThread != null)
            {
                SuspendThread();
            }
            
            if(m_CurrentRunner != null)
            {
                m_CurrentRunner.SuspendThread();
            }
        }

        /// <summary>
        /// Sets up to resume the queue and current job.
        /// </summary>
        public virtual void ContinueCurrentJob()
        {
            //if no runner no need for anything
            if(m_CurrentRunner != null && !m_CurrentRunner.IsSuspend() && m_CurrentRunner.IsAlive())
            {
                return;
            }
            SuspendThread();
            
            //if a runner need to restart it.
            if(m_CurrentRunner != null && m_CurrentRunner.IsAlive() && m_CurrentRunner.IsSuspend())
            {
                m_CurrentRunner.ResumeThread();
            }
            
            // Resuming cancels the SuspendSpecific filter, so the same job is not paused again on
            // the next pass.
            m_aobjRunnerType = null;
            ResumeThread();
        }
        
        /// <summary>
        /// Returns the Current job's runner.
        /// </summary>
        /// <returns></returns>
        public virtual CommonRunner GetCurrentRunner()
        {
            return m_CurrentRunner;
        }

        /// <summary>
        /// Stops any active runners and continues the queue.
        /// </summary>
        public virtual void FinalizeCurrentProcess()
        {
            // if input is active, suspend it
            if(!m_bSuspendedThread)
            {
                SuspendThread();
            }
            
            // remove running input queue
            m_CommandQueue.Poll();
            ResumeThread();
        }

        /// <summary>
        /// Whether or not the thread and the current runner are suspended
        /// </summary>
        /// <returns></returns>
        public override bool IsSuspend()
        {
            bool bRunnerSusp = false;
            if(m_CurrentRunner != null)
            {
                bRunnerSusp = m_CurrentRunner.IsSuspend();
            }
            else
            {
                // With no current runner, the result depends only on whether the loop itself is
                // suspended.
                bRunnerSusp = true;
            }
            return (m_bSuspendedThread && bRunnerSusp);
        }

        /// <summary>
        /// Whether or not the thread is running.
        /// </summary>
        /// <returns></returns>
        public override bool IsAlive()
        {
            // Before the thread is created, this reports false instead of asking the base class.
            if(m_objThread == null)
            {
                return false;
            }
            return base.IsAlive();
        }
        
        /// <summary>
        /// Stops the thread and any runners running.
        /// </summary>
        public override void StopThread()
        {
            if(m_objThread != null)
            {
                base.StopThread();
            }
        }
        
        /// <summary>
        /// Suspends the output thread.
        /// </summary>
        public void OutputSuspend()
        {
            m_bOutputSuspend = true;
        }
        
        /// <summary>
        /// Resumes output if suspended.
        /// </summary>
        public void OutputResume()
        {
            m_bOutputSuspend = false;
        }
    }
}
