/*
 * A thread-safe FIFO of WriteData items, guarded by the monitor of the queue object itself.
 * Producers add items with QueueData, and a consumer takes them with GetNextData or PeekData,
 * which block while the queue is empty. Passing null to QueueData sets the close request and wakes
 * every waiter; after that, the blocking getters return null once the queue is empty. The
 * remaining methods remove items by owner and ID, clear the queue, or report its item count.
 */
using System;
using System.Collections;
using System.Threading;

using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// リングバッファー
	/// </summary>
	///<remarks>
	/// リングバッファー
	/// </remarks>
	public class DataQueue
	{
		/// <summary>
		/// リングバッファーです。
		/// </summary>
		protected ArrayList m_vOutputDataQueue = new ArrayList(0);


		/// <summary>
		/// クローズ要求状態
		/// </summary>
		protected bool m_bClosePortRequest = false;

		/// <summary>
		/// DataQueue
		/// </summary>
		public DataQueue()
		{
		}

		/// <summary>
		/// リングバックファーの、 一番先頭のデータを返します。
		/// </summary>
		/// <returns></returns>
		public virtual WriteData GetNextData()
		{
			lock(this)
			{
				if( m_vOutputDataQueue == null )
				{
					return null;
				}

				WriteData writeData = null;

				// Waits until an item arrives or a close is requested. The condition is checked
				// again after each wake-up, because another thread may already have taken the
				// item.
				while ( m_vOutputDataQueue.Count == 0 && m_bClosePortRequest == false )
				{
					try
					{
						Monitor.Wait(this);
					}
					catch ( ThreadInterruptedException )
					{
					}
				}
				if( m_vOutputDataQueue.Count != 0 )
				{
					writeData = (WriteData)m_vOutputDataQueue[0];
					RemoveFirstData();
				}

				// Pulses after taking an item, so another waiting thread can check the queue
				// again.
				Monitor.Pulse(this);
				return writeData;
			}
		}

 		/// <summary>
		/// リングバックファーが空かどうかをテストします 
		/// </summary>
		/// <returns></returns>
		public virtual bool IsEmpty()
		{
			lock(this)
			{
				return (m_vOutputDataQueue.Count == 0);
			}
		}

 		/// <summary>
		/// リングバッファーの最後に、 指定したデータを加えます。
		/// </summary>
		/// <param name="writeData"></param>
		public virtual void QueueData(WriteData writeData)
		{
			lock(this)
			{
				// A null item is the close signal. It is not queued, and nothing in this class
				// clears the flag afterwards.
				if( writeData == null )
				{
					Monitor.PulseAll(this);
					m_bClosePortRequest = true;
					
					return;
				}

				if( m_vOutputDataQueue == null )
				{
					m_vOutputDataQueue = new ArrayList(0);
				}

				m_vOutputDataQueue.Add( writeData );

				Monitor.Pulse(this);
			}
		}

		/// <summary>
		/// リングバッファー先頭のデータを返します。
		/// </summary>
		/// <returns></returns>
		public virtual WriteData PeekData()
		{
			lock (this)
			{
				if ( m_vOutputDataQueue == null)
				{
					return null;
				}

				WriteData objWriteData = null;

				// Same wait as GetNextData, but the head item stays in the queue.
				while ( m_vOutputDataQueue.Count == 0 && m_bClosePortRequest == false )
				{
					try
					{
						Monitor.Wait (this);
					}
					catch ( ThreadInterruptedException )
					{
					}
				}
				if( m_vOutputDataQueue.Count != 0 )
				{
					objWriteData = (WriteData)m_vOutputDataQueue[0];
				}

				return objWriteData;
			}
		}

		/// <summary>
		/// リングバッファーから、 指定したデータをキューから外します。
		/// </summary>
		/// 引数の、 ID、 CommonPortIO が一致するデータを削除します。 
		/// <param name="iID"></param>
		/// <param name="objOwner"></param>
		public virtual void RemoveData(int iID, object objOwner)
		{
			lock(this)
			{
				if ( m_vOutputDataQueue == null )
				{
					return;
				}

				int iQueueCount = 0;
				int iIndex = 0;

				WriteData objData = null;
				int iTargetID = 0;
				object objTargetOwner = null;

				iQueueCount= m_vOutputDataQueue.Count;

				// Walks backwards so that RemoveAt does not shift entries not yet visited. The
				// owner is compared by reference, and an iID of -1 removes every item of that
				// owner.
				for ( iIndex = iQueueCount-1 ; iIndex >= 0 ; iIndex-- )
				{
					objData = (WriteData)m_vOutputDataQueue[iIndex];
					iTargetID = objData.GetID();
					objTargetOwner = objData.GetSenderObject();

					if ( objOwner == objTargetOwner )
					{
						if ( iID == iTargetID || iID == -1 )
						{
							m_vOutputDataQueue.RemoveAt( iIndex );
						}
					}
				}
			}
		}

		/// <summary>
		/// リングバッファー先頭のデータをキューから外します。
		/// しかも、メモリをすぐ開放できるように、削除したら、Trimする。
		/// </summary>
		public virtual void RemoveFirstData()
		{
			lock(this)
			{
				if ( m_vOutputDataQueue == null)
				{
					return;
				}

				if ( m_vOutputDataQueue.Count == 0)
				{
					return;
				}

				m_vOutputDataQueue.RemoveAt(0);

				// しかも、メモリをすぐ開放できるように、削除したら、Trimする。
				m_vOutputDataQueue.TrimToSize();
			}
		}

		/// <summary>
		/// リングバッファー内のデータをすべて削除します。
		/// </summary>
		public virtual void RemoveDataAll()
		{
			lock(this)
			{
				if ( m_vOutputDataQueue == null)
				{
					return;
				}

				m_vOutputDataQueue.RemoveRange(0, m_vOutputDataQueue.Count );
				// しかも、メモリをすぐ開放できるように、削除したら、Trimする。
				m_vOutputDataQueue.TrimToSize();
			}
		}

		/// <summary>
		/// リングバックファーに現在入っている合計バイトを返します。
		/// </summary>
		/// <returns></returns>
		public virtual int Size()
		{
			lock(this)
			{
				// Returns the number of queued items, not a byte total.
				return m_vOutputDataQueue.Count;
			}
		}

		/// <summary>
		/// フロー制御がせずに直ちに出力するデータがあるかどうかを調べます。
		/// </summary>
		/// <returns></returns>
		public virtual bool CheckNoFlowQueue(){

			lock(this)
			{
				int iQueueCount = 0;
				int iIndex = 0;

				WriteData objData = null;
				int iFlow = 0;

				iQueueCount= m_vOutputDataQueue.Count;

				// True as soon as any queued item, at any position, has FLOW_NONE.
				for ( iIndex = 0 ; iIndex < iQueueCount ; iIndex ++ )
				{
					objData = (WriteData)m_vOutputDataQueue[iIndex];
					iFlow = objData.GetFlow();
					if ( iFlow == FlowControl.FLOW_NONE )
					{
						return true;
					}
				}
				return false;
			}
		}	
	}
}
