// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/io/AsyncDataQueue.cs).
using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
	
	
	/// <summary>AsyncDataQueue class that controls output data from the application.</summary>
	public class AsyncDataQueue
	{

        /// <summary>Attribute - Volume of data that has already been transmitted</summary>
		///	 <remarks>
		///	 AsyncOutputDataStruct volume that has been 
		///	 already transmitted to the printer
		///	 </remarks>
		private volatile int m_iProcessingCount;
        /// <summary>Attribute - Instance of class to be stored to queue</summary>
		///	 <remarks>
		///	 Store the instance of </remarks>
		private System.Collections.ArrayList m_vAsyncOutputDataStruct = new System.Collections.ArrayList(0);
        /// <summary>Attribute - Maximum handling volume</summary>
		///	 <remarks>Maximum handling the volume</remarks>
		private volatile int m_iMaxProcessingSize = 1;

		/// <summary>AsyncDataQueue constructor.</summary>
		public AsyncDataQueue()
		{
			// Processed volume Zeroization
			m_iProcessingCount = 0;
			// The list is new and empty here, so this clear has no effect beyond restating the
			// starting state.
			m_vAsyncOutputDataStruct.RemoveRange(0, m_vAsyncOutputDataStruct.Count);
		} //end of constructor

		/// <summary>Acquire the maximum handling volume.</summary>
		///	 <returns>Maximum handling volume</returns>
		public virtual int GetMaxProcessingSize()
		{
			return m_iMaxProcessingSize;
		} //end of method GetMaxProcessingSize
		
		/// <summary>Set the maximum handling volume.</summary>
		///	 <param name="iValue">Maximum handling volume</param>
		public virtual void  SetMaxProcessingSize(int iValue)
		{
			m_iMaxProcessingSize = iValue;
		} //end of method SetMaxProcessingSize
		
		/// <summary>Acquire the processed volume.</summary>
		///	 <returns>Processed volume</returns>
		public virtual int GetProcessingCount()
		{
			return m_iProcessingCount;
		} //end of method GetProcessingCount
		
		/// <summary>Store an instance of the AsyncOutputDataStruct class.</summary>
		///	 <param name="outputData">AsyncOutputDataStruct instance</param>
		public virtual void  SetData(OutputDataStruct outputData)
		{
			// Pulse inside the same lock so a reader waiting in GetOutputDataStruct sees the new
			// entry.
			lock (this)
			{
				m_vAsyncOutputDataStruct.Add(outputData);
				System.Threading.Monitor.Pulse(this);
			}
		} //end of method SetData
		
		/// <summary>Acquire an instance of the AsyncOutputDataStruct class.</summary>
		///	 <returns>AsyncOutputDataStruct instance</returns>
		public virtual OutputDataStruct GetOutputDataStruct()
		{
			lock (this)
			{
                // Block while the queue is empty, while the in-flight limit is reached, or while
                // every stored entry has already been handed out; each SetData, RemoveAt and
                // RemoveAll pulses to recheck.
                while ((m_vAsyncOutputDataStruct.Count == 0) || 
                    (m_iProcessingCount >= m_iMaxProcessingSize) || 
                    ((m_vAsyncOutputDataStruct.Count) <= m_iProcessingCount))
				{
					try
					{
						System.Threading.Monitor.Wait(this);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
                        // An interrupt while waiting returns null instead of data, so callers must
                        // treat null as "nothing to send this round".
                        return null;
					}
				}
                // Entries below m_iProcessingCount have already been handed out, so the next one
                // to send sits at that index; e.g. with 3 entries and a count of 1, entry 1 is
                // returned and the count becomes 2.
                OutputDataStruct outputData = (OutputDataStruct)m_vAsyncOutputDataStruct[m_iProcessingCount];
				m_iProcessingCount++;
				return outputData;
			}
		} //end of method GetOutputDataStruct
		
		/// <summary>Acquire the size of output data within the queue.</summary>
		///	 <returns>Output data volume within the queue</returns>
		public virtual int GetSize()
		{
			lock (this)
			{
				return m_vAsyncOutputDataStruct.Count;
			}
		} //end of method GetSize
		
		/// <summary>Determine whether there is an output data within the queue.</summary>
		///	 <returns>
		///	 Return true if there is no output data
		///	 False is returned if there is one.
		///	 </returns>
		public virtual bool IsEmpty()
		{
			lock (this)
			{
				return (m_vAsyncOutputDataStruct.Count == 0);
			}
		} //end of method IsEmpty
		
		/// <summary>Zero out the processed volume.</summary>
		public virtual void  ResetProcessingCount()
		{
			// Not taken under the lock, unlike DecrementProcessingCount; callers in the threads
			// wrap it in lock (m_DataQueue) where ordering matters.
			m_iProcessingCount = 0;
		} //end of method ResetProcessingCount
		
		/// <summary>Remove specified AsyncOutputDataStruct class.</summary>
		///	 <param name="iOutputID">ID of AsyncOutputDataStruct</param>
		public virtual void  RemoveAt(int iOutputID)
		{
			lock (this)
			{
				for (int i = 0, length = m_vAsyncOutputDataStruct.Count; i < length; i++)
				{
					if (((OutputDataStruct)m_vAsyncOutputDataStruct[i]).GetOutputID() == iOutputID)
					{
						m_vAsyncOutputDataStruct.RemoveAt(i);
						// Removing one entry can change the wait condition, so a waiting reader is
						// woken.
						System.Threading.Monitor.Pulse(this);
						break;
					}
				}
			}
		} //end of method RemoveAt
		
		/// <summary>Removes all AsyncOutputDataStruct class.</summary>
		///	 <param name="bFlag">Intentions of deletion (true: all, false: Only queue)</param>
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
					// With false, only the entries not yet handed out (index >=
					// m_iProcessingCount) are removed; entries already sent stay so their
					// completion can still be matched.
					for (int i = m_vAsyncOutputDataStruct.Count - 1; m_iProcessingCount <= i; i--)
					{
						m_vAsyncOutputDataStruct.RemoveAt(i);
					}
				}
				// Pulse so a thread blocked in GetOutputDataStruct rechecks its condition after
				// the removal.
				System.Threading.Monitor.Pulse(this);
			}
		} //end of method RemoveAll
		
		/// <summary>Reduce routine by one Processed volume.</summary>
		public virtual void  DecrementProcessingCount()
		{
			lock (this)
			{
				m_iProcessingCount--;
				// Clamp at zero so extra decrements, for example after a reset, cannot drive the
				// count negative.
				if (m_iProcessingCount < 0)
				{
					m_iProcessingCount = 0;
				}
			} //end of synchronized
		} //end of method DecrementProcessingCount
	} //end of class AsyncDataQueue
}
