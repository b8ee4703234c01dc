using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej.io
{
    
    /// <summary>
    /// The class that manage transaction data queue </summary>
	public class TransactionDataQueue
	{

        /// <summary>
        /// The queue</summary>
		protected Queue m_Queue;//Buffer
		
		/// <summary>
        /// The lock target object for the queue</summary>
		protected object m_SyncRoot;
		
		/// <summary>
        /// The object of EJ service</summary>
		protected AccessToEJService m_EJService;
		
		/// <summary>
        /// The flag to indicate if the queue is stored</summary>
		protected bool m_bStorageEnabled;
		
		/// <summary>
		/// Constructs a new TransactionDataQueue object with specified 
		/// parameter.
		/// </summary>
		/// <param name="EJService">The object of <code>AccessToEJService</code> 
		/// class which is used to control access to EJ and for getting
		/// various properties from the EJService.</param>
		public TransactionDataQueue(AccessToEJService EJService)
		{
			// A fresh queue per instance; every access below goes through its SyncRoot so that
			// Offer, Poll and Clear from different threads do not interleave.
			m_Queue = new Queue();
			// Callers that get this object from GetSyncRoot lock the same monitor as this class.
			m_SyncRoot = m_Queue.SyncRoot;
			m_EJService = EJService;
		}
		
		/// <summary>
		/// Sets the storage flag.
		/// </summary>
		/// <param name="value">
        /// if <code>true</code>,  when a new set of data is passed to the service object, 
		/// it will be written to EJ;<BR/> if <code>false</code>,  when a new
		/// set of data is passed, it will not be written to EJ .</param>
		public void  SetStorageEnable(bool value)
		{
			m_bStorageEnabled = value;
		}
		
		/// <summary>
		/// Offers the given OutputToEJStruct object to the data queue.
		/// </summary>
		/// <param name="toEJstruct">The object of <code>OutputToEJStruct</code> 
		/// class which contains the data to be written to the EJ 
		/// file.</param>
		public virtual void  Offer(OutputToEJStruct toEJstruct)
		{
			lock (m_SyncRoot)
			{
				// With storage disabled the data is dropped, not kept for later, and a later
				// enable does not recover it.
				if (!m_bStorageEnabled)
				{
					return ;
				}

                // The writer is started only on the move from empty to non-empty; a queue that
                // already holds items already has one scheduled.
                if (m_Queue.Count == 0)
                {
					m_EJService.SetBinaryWriteRunnerToQueue();
				}
				// The item is added after the writer is scheduled, and both happen under the lock,
				// so the writer cannot see the queue as empty while it is being filled.
				m_Queue.Enqueue(toEJstruct);
			}
		}
		
		/// <summary>
		/// Returns the OutputToEJStruct of the data queue without removing it.
		/// </summary>
		/// <returns>The object which contains the data to be written to the EJ 
		/// file. </returns>
		public virtual OutputToEJStruct Peek()
		{
			OutputToEJStruct ret_Renamed;
			lock (m_SyncRoot)
			{
				object tempObject;
				// Returns null on an empty queue, where Queue.Peek would throw.
				if (m_Queue.Count > 0)
				{
					tempObject = m_Queue.Peek();
				}
				else
				{
					tempObject = null;
				}
				ret_Renamed = (OutputToEJStruct) tempObject;
			}
			
			return ret_Renamed;
		}
		
		/// <summary>
		/// Gets the OutputToEJStruct of the data queue by removing it.
		/// </summary>
		/// <returns>The object which contains the data to be written to the EJ 
		/// file. </returns>
		public virtual OutputToEJStruct Poll()
		{
			OutputToEJStruct ret_Renamed;
			lock (m_SyncRoot)
			{
				object tempObject;
				// Returns null on an empty queue, where Dequeue would throw; a null item that was
				// offered reads the same as an empty queue.
				if (m_Queue.Count > 0)
				{
					tempObject = m_Queue.Dequeue();
				}
				else
				{
					tempObject = null;
				}
				ret_Renamed = (OutputToEJStruct) tempObject;
			}
			
			return ret_Renamed;
		}
		
		/// <summary>
		/// Lets callers hold the queue lock across several calls, such as a Peek followed by a
		/// Poll.
		/// </summary>
		public virtual object GetSyncRoot()
		{
			return m_SyncRoot;
		}
		
		/// <summary>
		/// Gets the size of the data queue, that is, the amount of OutputToEJStruct 
		/// objects within the queue awaiting being written to the EJ 
		/// file.
		/// </summary>
		/// <returns> The size of the data queue. </returns>
		public virtual int GetCount()
		{
			int ret_Renamed;
			lock (m_SyncRoot)
			{
				// The count can change as soon as the lock is released, so treat it only as a
				// snapshot.
				ret_Renamed = m_Queue.Count;
			}
			
			return ret_Renamed;
		}
		
		/// <summary>
		/// Clears the data queue.
		/// </summary>
		public virtual void  Clear()
		{
			lock (m_SyncRoot)
			{
				m_Queue.Clear();
			}
		}
	}
}
