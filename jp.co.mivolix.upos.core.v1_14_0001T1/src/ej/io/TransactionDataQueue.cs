using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej.io
{
	/// <summary>
	/// The inputoutputprinter keeps transaction data to be written in a background thread environment
	/// The scenario includes locking the represented queue with the required exclusion mechanisms to
	/// Make sure that the request is not lost.
	/// </summary>
	public class TransactionDataQueue 
	{
		/// <summary>
		/// All access goes through m_SyncRoot so producers and the writer thread see a consistent
		/// queue.
		/// </summary>
		protected Queue		m_Queue;
		protected object	m_SyncRoot;
		protected AccessToEJService m_EJService;
		protected bool m_bStorageEnabled;
	
		/// <summary>
		/// Construct a queue for storing transactions data.
		/// Also get a hold of the EJ instance so that the dispatch request to start the thread
		/// could be easily made
		/// </summary>
		public TransactionDataQueue(AccessToEJService EJService)
		{
            this.m_Queue = new Queue();
			// Exposes the queue's own SyncRoot so callers of GetSyncRoot can lock across several
			// calls.
			this.m_SyncRoot = this.m_Queue.SyncRoot;
			this.m_EJService=EJService;
		}

        /// <summary>
        /// Not locked; Offer reads the flag inside the lock and drops data while it is false.
        /// </summary>
        public void SetStorageEnable(bool value)
        {
            this.m_bStorageEnabled = value;
        }
       
        /// <summary>
		/// Offers a new data to be enqueued for later writing to the file
		/// If the Queue is empty then the m_EJService.SetBinaryWriteRunnerToQueue();
		/// method is called which would set the writerrunner in the queue and start processing
		/// </summary>
		/// <param name="toEJstruct"></param>
		public virtual void Offer(OutputToEJStruct toEJstruct)
		{
			lock(m_SyncRoot) 
			{
                // While storage is disabled, offered data is dropped without any notice.
                if (!m_bStorageEnabled) return;
                // The writer is started only on the empty-to-non-empty change, so one runner
                // serves a batch; this test and the enqueue sit in one lock.
                if (this.m_Queue.Count==0)
                {
                    m_EJService.SetBinaryWriteRunnerToQueue();
                }
				this.m_Queue.Enqueue(toEJstruct);
			}
		}

		/// <summary>
		/// Peeks the queue. This operation is safe,since the transactiondata queue is exclusively locked
		/// Shouldnt be used by clients
		/// </summary>
		/// <returns></returns>
		public virtual OutputToEJStruct Peek()
		{
			lock(m_SyncRoot) 
			{
				return (this.m_Queue.Count>0?(OutputToEJStruct)this.m_Queue.Peek():null);
			}
		}
        
        /// <summary>
        /// Polls the queue. 
        /// </summary>
        /// <returns></returns>
        public virtual OutputToEJStruct Poll()
        {
            lock (m_SyncRoot)
            {
                // Returns null when the queue is empty instead of throwing, as Queue.Dequeue
                // would.
                return (this.m_Queue.Count > 0 ? (OutputToEJStruct)this.m_Queue.Dequeue() : null);
            }
        }
        
        /// <summary>
		/// Returns the lock representing the synchronized Queue
		/// </summary>
		/// <returns></returns>
		public virtual Object GetSyncRoot()
		{
			return this.m_SyncRoot;
		}
		/// <summary>
		/// Returns the number of items in the queue
		/// </summary>
		/// <returns></returns>
		public virtual int GetCount()
		{
			lock(this.m_SyncRoot)
			{
				return this.m_Queue.Count;
			}
		}
		/// <summary>
		/// Clear all the objects from the queue
		/// </summary>
		public virtual void Clear()
		{
			lock (this.m_SyncRoot)
			{
				this.m_Queue.Clear();
			}
		}
	}
}
