// Core jp.co.mivolix.upos lacks this type; taken over from the jp.co.mivolix.upos.core.v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/io/AsyncDataQueue.cs).
using System;
using System.Collections;
using System.Threading;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.pntr;

namespace jp.co.mivolix.upos.pntr.io
{ 
    /// <summary>
    /// Queue of async print jobs. Items up to the processing count have been handed out but stay in
    /// the list until they are removed by output ID, so the count indexes the next item to hand
    /// out.
    /// </summary>
    public class AsyncDataQueue
    {
        private System.Collections.ArrayList m_vAsyncOutputDataStruct =
            new System.Collections.ArrayList(0);
        private volatile int m_iProcessingCount;
        private volatile int m_iMaxProcessingSize = 1;

        /* initialize method */
        public AsyncDataQueue()
        {
            m_iProcessingCount = 0;
            m_vAsyncOutputDataStruct.RemoveRange(0, m_vAsyncOutputDataStruct.Count);
        }

        /* get method */
        public virtual int GetMaxProcessingSize()
        {
            return m_iMaxProcessingSize;
        }

        /* set method */
        public virtual void SetMaxProcessingSize(int iValue)
        {
            m_iMaxProcessingSize = iValue;
        }

        /* get method */
        public virtual int GetProcessingCount()
        {
            return m_iProcessingCount;
        }

        /// <summary>
        /// Pulse wakes a single waiting consumer.
        /// </summary>
        public virtual void SetData(OutputDataStruct outputData)
        {
            lock (this)
            {
                m_vAsyncOutputDataStruct.Add(outputData);
                Monitor.Pulse(this);
            }
        }

        /// <summary>
        /// Blocks until an unprocessed item exists and fewer than the maximum are in progress. It
        /// returns null if the waiting thread is interrupted. The item stays queued; finished work
        /// must be removed with RemoveAt and DecrementProcessingCount.
        /// </summary>
        public virtual OutputDataStruct GetOutputDataStruct()
        {
            lock (this)
            {
                while (m_vAsyncOutputDataStruct.Count == 0 || m_iProcessingCount >= m_iMaxProcessingSize
                        || m_vAsyncOutputDataStruct.Count <= m_iProcessingCount)
                {
                    try
                    {
                        Monitor.Wait(this);
                    }
                    catch (ThreadInterruptedException)
                    {
                        return null;
                    }
                }
                OutputDataStruct retStruct = (OutputDataStruct)m_vAsyncOutputDataStruct[m_iProcessingCount];
                m_iProcessingCount++;
                return retStruct;
            }
        }
             
  
        public virtual int GetSize()
        {
            lock (this)
            {
                return m_vAsyncOutputDataStruct.Count;
            }
        }

        public virtual bool IsEmpty()
        {
            lock (this)
            {
                return m_vAsyncOutputDataStruct.Count == 0;
            }
        }

        /// <summary>
        /// Runs without the lock and does not wake waiters.
        /// </summary>
        public virtual void ResetProcessingCount()
        {
            m_iProcessingCount = 0;
        }

        /// <summary>
        /// Removes only the first item with this ID; an unknown ID is ignored.
        /// </summary>
        public virtual void RemoveAt(int iOutputID)
        {
            lock (this)
            {
                int iSize = m_vAsyncOutputDataStruct.Count;
                for (int iCounter = 0; iCounter < iSize; iCounter++)
                {
                    if (((OutputDataStruct)m_vAsyncOutputDataStruct[iCounter]).GetOutputID() == iOutputID)
                    {
                        m_vAsyncOutputDataStruct.RemoveAt(iCounter);
                        Monitor.Pulse(this);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// True clears everything, including items in progress; false drops only the items not yet
        /// handed out.
        /// </summary>
        public virtual void RemoveAll(bool bFlag)
        {
            lock (this)
            {
                if (bFlag)
                {
                    m_vAsyncOutputDataStruct.RemoveRange(0, m_vAsyncOutputDataStruct.Count);
                }
                else
                {
                    for (int iCounter = m_vAsyncOutputDataStruct.Count - 1; iCounter >= m_iProcessingCount; iCounter--)
                    {
                        m_vAsyncOutputDataStruct.RemoveAt(iCounter);
                    }
                }
                Monitor.Pulse(this);
            }
        }

        /// <summary>
        /// Clamped at 0, so extra calls cannot make the count negative.
        /// </summary>
        public virtual void DecrementProcessingCount()
        {
            lock (this)
            {
                m_iProcessingCount--;
                if (m_iProcessingCount < 0)
                {
                    m_iProcessingCount = 0;
                }
            }
        }

    }
}
