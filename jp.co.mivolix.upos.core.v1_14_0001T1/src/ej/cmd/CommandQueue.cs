using System.Collections;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd
{
    /// <summary>
    /// Queue of Job runners for EJ Jobs.
    /// </summary>
    public class CommandQueue
    {
        /// <summary>
        /// Synchronized queue of job runners.
        /// </summary>
        protected ArrayList m_Queue;
        /// <summary>
        /// The object to use for syncronization checks.
        /// </summary>
        protected object m_SyncRoot;

        /// <summary>
        /// Instantiates the queue.
        /// </summary>
        public CommandQueue()
        {
            m_Queue = new ArrayList();
            // Every operation locks the ArrayList's SyncRoot, and callers can use the same object
            // through GetSyncRoot.
            m_SyncRoot = m_Queue.SyncRoot;
        }

        /// <summary>
        /// Adds the specified runner to the end of the queue.
        /// </summary>
        /// <param name="runner"></param>
        public virtual void Offer(CommonRunner runner)
        {
            lock(m_SyncRoot)
            {
                // Null runners are dropped without an error, so Peek returning null always means
                // the queue is empty.
                if(runner != null)
                {
                    m_Queue.Add(runner);
                }
            }
        }

        /// <summary>
        /// Returns the Job runner at the beginning of the queue without removing it from the queue. Caller must sync before using.
        /// </summary>
        /// <returns></returns>
        public virtual CommonRunner Peek()
        {
            lock(m_SyncRoot)
            {
                object objTemp;
                if(m_Queue.Count == 0)
                {
                    objTemp = null;
                }
                else
                {
                    objTemp = m_Queue[0];
                }
                return (CommonRunner)objTemp;
            }
        }

        /// <summary>
        /// Returns the Job runner at the beginning of the queue and removes it from the queue. Caller must sync before using.
        /// </summary>
        /// <returns></returns>
        public virtual CommonRunner Poll()
        {
            lock(m_SyncRoot)
            {
                object objTemp;
                if(m_Queue.Count == 0)
                {
                    objTemp = null;
                }
                else
                {
                    objTemp = m_Queue[0];
                    m_Queue.RemoveAt(0);
                }
                return (CommonRunner)objTemp;
            }
        }
        
        /// <summary>
        /// Gets the object being used to sync with a Monitor.
        /// </summary>
        /// <returns></returns>
        public virtual object GetSyncRoot()
        {
            return m_SyncRoot;
        }

        /// <summary>
        /// Returns the number of items in the queue.
        /// </summary>
        /// <returns></returns>
        public virtual int GetCount()
        {
            lock(m_SyncRoot)
            {
                return m_Queue.Count;
            }
        }

        /// <summary>
        /// Stops the queue processing.
        /// </summary>
        public virtual void ClearAll()
        {
            int index;

            lock(m_SyncRoot)
            {
                // Walking backwards keeps the remaining indexes valid while entries are removed.
                // Each runner is stopped before it leaves the queue.
                for(index = m_Queue.Count- 1;index >= 0;index--)
                {
                    ((CommonRunner)m_Queue[index]).StopThread();
                    m_Queue.RemoveAt(index);
                }
            }
        }

        /// <summary>
        /// Removes input job runners from the queue.
        /// </summary>
        /// <returns></returns>
        public virtual int ClearAllInputs()
        {
            int index, iCleared = 0;

            lock(m_SyncRoot)
            {
                for(index =  m_Queue.Count - 1; index >= 0; index--)
                {
                    if(m_Queue[index] is InputRunner)
                    {
                        ((InputRunner)m_Queue[index]).StopThread();
                        m_Queue.RemoveAt(index);
                        iCleared++;
                    }
                }
            }
            return iCleared;
        }
        
        /// <summary>
        /// Removes any output job runners other than the binaryfilewriterunners from the queue.
        /// </summary>
        /// <returns></returns>
        public virtual int ClearAllOutputsSpecial()
        {
            int index, iCleared = 0;

            lock(m_SyncRoot)
            {
                for(index =  m_Queue.Count - 1; index >= 0; index--)
                {
                    // Binary write jobs are kept; every other output job is stopped and removed.
                    if(!(m_Queue[index] is BinaryFileWriteRunner) && m_Queue[index] is OutputRunner)
                    {
                        ((OutputRunner)m_Queue[index]).StopThread();
                        m_Queue.RemoveAt(index);
                        iCleared++;
                    }
                }
            }
            return iCleared;
        }

        /// <summary>
        /// Removes any output job runners from the queue.
        /// </summary>
        /// <returns></returns>
        public virtual int ClearAllOutputs()
        {
            int index, iCleared = 0;

            lock(m_SyncRoot)
            {
                for(index =  m_Queue.Count - 1; index >= 0; index--)
                {
                    if(m_Queue[index] is OutputRunner)
                    {
                        ((OutputRunner)m_Queue[index]).StopThread();
                        m_Queue.RemoveAt(index);
                        iCleared++;
                    }
                }
            }
            return iCleared;
        }
    }
}
