namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd {
	
	using System;
	using ArrayList = System.Collections.ArrayList;
	
	/// <summary> A class that is like a Queue, taking account of Multithread.
	/// </summary>
	public class CommandQueue
	{
		
		/// <summary> A list that stores CommonRunner. </summary>
		protected ArrayList m_Queue;



        /// <summary> synchronization object. </summary>
		protected System.Object m_SyncRoot;

        /// <summary> コンストラクタ.</summary>
        public CommandQueue()
        {
            
            m_Queue = new System.Collections.ArrayList();
            // Every lock uses the list's SyncRoot, and GetSyncRoot exposes the same object, so
            // outside code can lock the whole queue across several calls.
            m_SyncRoot = m_Queue.SyncRoot;
        }

        /// <summary> Add a CommonRunner object to the end of the Queue.</summary>
        /// <param name="runner">a CommonRunner object
        /// </param>
        public virtual void Offer(CommonRunner runner)
        {
            
            lock (m_SyncRoot)
            {
                // A null runner is dropped silently, so Peek and Poll return null only when the
                // queue is empty.
                if (runner != null)
                {
                    m_Queue.Add(runner);
                }
            }
        }
		
		/// <summary> Return the oldest CommonRunner object stored in the Queue. </summary>
		/// <returns> CommonRunner object
		/// </returns>
		public virtual CommonRunner Peek()
		{
			
			lock (m_SyncRoot)
			{
				// Every stored item is cast to CommonRunner, so only CommonRunner objects may be
				// placed in the list.
				return (m_Queue.Count == 0)?null:(CommonRunner) m_Queue[0];
			}
		}
		
		/// <summary> Remove and return the oldest CommonRunner object stored in the Queue. </summary>
		/// <returns> CommonRunner object
		/// </returns>
		public virtual CommonRunner Poll()
		{
			
			lock (m_SyncRoot)
			{
				
				// The check and the removal happen under one lock, so two threads cannot both take
				// the same head element.
				CommonRunner ret = null;
				
				// If no element exists
				if (m_Queue.Count == 0)
				{
					// Return Null
					ret = null;
				}
				else
				{
					// Take the head element object
					ret = (CommonRunner) m_Queue[0];
					
					// Delete the header element of the queue
					m_Queue.RemoveAt(0);
				}
				
				return (ret);
			}
		}
		
		/// <summary> Return the Synchronized object </summary>
		/// <returns> Synchronized object
		/// </returns>
		public virtual System.Object GetSyncRoot()
		{
			return m_SyncRoot;
		}
		
		/// <summary> Return the number of CommonRunner objects stored in the Queue. </summary>
		/// <returns> The number of CommonRunner instances.
		/// </returns>
		public virtual int GetCount()
		{
			
			lock (m_SyncRoot)
			{
				return (m_Queue.Count);
			}
		}
		
		/// <summary> Remove all CommonRunner objects stored in the Queue.</summary>
		public virtual void ClearAll()
		{
			
			lock (m_SyncRoot)
			{
				// Get the number of rows in the queue
				int count = m_Queue.Count;
				
				// Loop for the number of columns
				for (int ii = count - 1; ii >= 0; ii--)
				{
					
					// Specify stop of thread
					((CommonRunner) m_Queue[ii]).StopThread();
					
					// remove it
					m_Queue.RemoveAt(ii);
				}
			}
		}
		
		/// <summary> ジャーナル用のInputRunnerオブジェクトをすべて除去する</summary>
		public virtual int ClearAllInputs()
		{
			
			// Walking from the end lets RemoveAt run inside the loop without skipping the element
			// that moves into the freed index.
			int countInput = 0;
			
			lock (m_SyncRoot)
			{
				// キューの行数を取得
				int count = m_Queue.Count;
				
				// 並びの数だけループ
				for (int ii = count - 1; ii >= 0; ii--)
				{
					// ジャーナル用InputRunnerを発見
					if (m_Queue[ii] is InputRunner)
					{
						// スレッド停止を指定
						((InputRunner) m_Queue[ii]).StopThread();
						
						// 除去
						m_Queue.RemoveAt(ii);
						
						// The count covers only removed InputRunner items; every other runner
						// stays in place and keeps its order.
						countInput++;
					}
				}
			}
			
			return (countInput);
		}
		
		/// <summary> ジャーナル用のOutputRunnerオブジェクトをすべて除去する。バイナリファイル除くすべてのOutputRunner</summary>
		/// <summary> PrintBarcodeとTransactionPrintの対応で使用</summary>
		public virtual int ClearAllOutputsSpecial()
		{
			// BinaryFileWriteRunner items are kept and every other OutputRunner is stopped and
			// removed.
			int countOutputs = 0;
			lock (m_SyncRoot)
			{
				// キューの行数を取得
				int count = m_Queue.Count;
				
				// 並びの数だけループ
				for (int ii = count - 1; ii >= 0; ii--)
				{
					// ジャーナル用OutputRunnerを発見
					if (!(m_Queue[ii] is BinaryFileWriteRunner) && m_Queue[ii] is OutputRunner)
					{
						// スレッド停止を指定
						((OutputRunner) m_Queue[ii]).StopThread();
						
						// 除去
						m_Queue.RemoveAt(ii);
						
						countOutputs++;
					}
				}
			}
			
			return (countOutputs);
		}


        /// <summary> Remove all the OutputRunner objects just for the journal. </summary>
		public virtual int ClearAllOutputs()
		{
			// Unlike ClearAllOutputsSpecial, this also removes BinaryFileWriteRunner items when
			// they are OutputRunner objects.
			int countOutputs = 0;
			
			lock (m_SyncRoot)
			{
				// Get the number of rows currently in the queue
				int count = m_Queue.Count;
				
				// 並びの数だけループ
				for (int ii = count - 1; ii >= 0; ii--)
				{
					// Found OutputRunner for journal
					if (m_Queue[ii] is OutputRunner)
					{
						// Specify to stop thread
						((OutputRunner) m_Queue[ii]).StopThread();
						
						// Remove
						m_Queue.RemoveAt(ii);
						
						countOutputs++;
					}
				}
			}
			
			return (countOutputs);
		}
	}
}
