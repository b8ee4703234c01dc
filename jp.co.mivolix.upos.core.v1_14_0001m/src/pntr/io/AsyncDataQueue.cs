/*
 * Holds queued print jobs in arrival order and hands them to worker threads under the object's own
 * monitor. m_iProcessingCount counts the jobs at the head of the list that have been handed out
 * but not yet removed. The next job handed out is therefore always at that index, and no more than
 * m_iMaxProcessingSize jobs are out at once. Producers call SetData. Consumers call
 * GetOutputDataStruct, then later RemoveAt plus DecrementProcessingCount or ResetProcessingCount.
 */
using System;
using System.Collections;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.io
{
	public class AsyncDataQueue
	{
		private volatile int m_iProcessingCount = 0;

		private System.Collections.ArrayList m_vAsyncOutputDataStruct = new System.Collections.ArrayList(0);

		private volatile int m_iMaxProcessingSize = 1;

		public AsyncDataQueue()
		{
			m_iProcessingCount = 0;
			m_vAsyncOutputDataStruct.RemoveRange(0, m_vAsyncOutputDataStruct.Count);
		}

		public virtual int GetMaxProcessingSize()
		{
			return m_iMaxProcessingSize;
		}

		public virtual void  SetMaxProcessingSize(int iValue)
		{
			m_iMaxProcessingSize = iValue;
		}

		public virtual int GetProcessingCount()
		{
			return m_iProcessingCount;
		}

		public virtual void  SetData(OutputDataStruct outputData)
		{
			lock (this)
			{
				m_vAsyncOutputDataStruct.Add(outputData);
				System.Threading.Monitor.Pulse(this);
			}
		}

		public virtual OutputDataStruct GetOutputDataStruct()
		{
			lock (this)
			{
				// Blocks until a job exists that has not been handed out and the limit allows one
				// more. For example, max 1 with [A,B] and count 1 waits until A is removed and the
				// count drops. Only SetData, a matching RemoveAt and RemoveAll pulse, and each
				// pulse wakes one waiter; changing the count alone wakes nobody.
				while (m_vAsyncOutputDataStruct.Count == 0 || m_iProcessingCount >= m_iMaxProcessingSize || m_vAsyncOutputDataStruct.Count <= m_iProcessingCount)
				{
					try
					{
						System.Threading.Monitor.Wait(this);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
						// An interrupt while waiting yields null instead of a job.
						return null;
					}
				}
				OutputDataStruct dataStruct = ((OutputDataStruct) m_vAsyncOutputDataStruct[m_iProcessingCount]);
				m_iProcessingCount++;
				return dataStruct;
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

		public virtual void  ResetProcessingCount()
		{
			m_iProcessingCount = 0;
		}

		public virtual void  RemoveAt(int iOutputID)
		{
			lock (this)
			{
				int size = m_vAsyncOutputDataStruct.Count;
				for (int i = 0; i < size; i++)
				{
					if (((OutputDataStruct)m_vAsyncOutputDataStruct[i]).GetOutputID() == iOutputID)
					{
						m_vAsyncOutputDataStruct.RemoveAt(i);
						System.Threading.Monitor.Pulse(this);
						return ;
					}
				}
			}
		}

		public virtual void  RemoveAll(bool bFlag)
		{
			lock (this)
			{
				if (bFlag)
				{
					m_vAsyncOutputDataStruct.RemoveRange(0, m_vAsyncOutputDataStruct.Count);
				}
				else
				{
					// Keeps the first m_iProcessingCount jobs, which are already handed out, and
					// drops the rest from the tail; e.g. 5 jobs with count 2 removes indices 4, 3
					// and 2.
					for (int i = m_vAsyncOutputDataStruct.Count - 1; i >= m_iProcessingCount; i--)
					{
						m_vAsyncOutputDataStruct.RemoveAt(i);
					}
				}
				System.Threading.Monitor.Pulse(this);
			}
		}

		public virtual void  DecrementProcessingCount()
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
