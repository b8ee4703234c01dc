/*
 * A FIFO of WriteData items passed between the threads that queue send data and the thread that
 * sends it. Every method locks on the queue object itself, and the blocking readers GetNextData
 * and PeekData call Monitor.Wait on that same lock, which QueueData wakes. Passing null to
 * QueueData raises a close request instead of adding an item. Waiting readers then wake, still
 * receive any items left in the queue, and get null once it is empty. Other methods remove items
 * by owner and ID, at the front or all at once, and report the size or whether any item has flow
 * 0.
 */
using System;
using System.Collections;
namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>通信データキュークラスです。</summary>
    public class DataQueue
    {
        /// <summary>
        /// Starts empty and non-null. QueueData recreates the list if it is null, and in that case
        /// the readers return null instead of waiting.
        /// </summary>
        protected System.Collections.ArrayList m_vOutputDataQueue = new System.Collections.ArrayList(0);
        /// <summary>
        /// Set by QueueData(null), and no method of this class clears it, so after a close request
        /// the readers never block again.
        /// </summary>
        protected bool m_bClosePortRequest = false;

        /// <summary>通信データキュークラスのコンストラクタです。</summary>
        public DataQueue()
        {
        }

        /// <summary>通信データキューの先頭の送信データ(<see cref="WriteData"/>クラス)を取得します。<br />
        /// 通信データキューから送信データを取得する通信エリアのスレッドが実行し、
        /// ポートクローズメソッド実行時に通信データキューにnullの送信データを追加して取得によるブロックを解除します。</summary>
        /// <returns>通信データキューに送信データがあった場合は、先頭の送信データ(<see cref="WriteData"/>クラス)を返します。
        /// 送信データがない場合は、送信データが登録されるまで待ちます。
        /// 待ちの間にポートクローズリクエストの送信データを登録すると、nullを返します。</returns>
        public virtual WriteData GetNextData()
        {
            WriteData writeData;
            lock (this)
            {
                if (m_vOutputDataQueue == null)
                {
                    return null;
                }
                writeData = null;
                // The condition is checked again after every wake-up, because Wait can return on a
                // pulse meant for another waiter or be interrupted, and interrupts are ignored
                // here.
                while (m_vOutputDataQueue.Count == 0 && !m_bClosePortRequest)
                {
                    try
                    {
                        System.Threading.Monitor.Wait(this);
                    }
                    catch (System.Threading.ThreadInterruptedException ex)
                    {
                        // No processing
                    }
                }
                // After a close request, any items still queued are handed out first. Null comes
                // back only when the queue is empty.
                if (m_vOutputDataQueue.Count != 0)
                {
                    // 最先に入った送信データを削除します。
                    writeData = (WriteData)m_vOutputDataQueue[0];
                    // RemoveFirstData takes the same lock again, which works because a Monitor
                    // lock can be re-entered by the thread that owns it.
                    RemoveFirstData();
                }

                // Wakes one other thread waiting on the queue, for example a second reader, so a
                // pulse that this call consumed does not leave that thread asleep.
                System.Threading.Monitor.Pulse(this);
                return writeData;
            }
        }

        /// <summary>通信データキューが空かどうかを判断します。</summary>
        /// <returns>空の場合は、<c>true</c>を返します。<br />
        /// それ以外の場合は、<c>false</c>を返します。</returns>
        public virtual bool IsEmpty()
        {
            lock (this)
            {
                return m_vOutputDataQueue.Count == 0;
            }
        }

        /// <summary>指定された送信データをこの通信データキューの最後に追加します。<br />
        /// 指定された送信データがnullの場合は、
        /// ポートクローズ処理を行います。</summary>
        /// <param name="writeData">通信データキューに対して書きこむ送信データ(<see cref="WriteData"/>クラス)を指定します。</param>
        public virtual void QueueData(WriteData writeData)
        {
            lock (this)
            {
                if (writeData == null)
                {
                    // PulseAll runs before the flag is set, but woken waiters cannot continue
                    // until this lock is released, so they see the flag when they check again.
                    System.Threading.Monitor.PulseAll(this);
                    m_bClosePortRequest = true;
                    return;
                }

                if (m_vOutputDataQueue == null)
                {
                    m_vOutputDataQueue = new System.Collections.ArrayList(0);
                }
                m_vOutputDataQueue.Add(writeData);
                // Each added item wakes one waiting reader.
                System.Threading.Monitor.Pulse(this);
            }
        }

        /// <summary>通信データキューにある先頭の送信データを取得します。
        /// このメソッドは、<see cref="GetNextData"/>メソッドと異なり、
        /// 通信データキューから送信データを削除しません。</summary>
        /// <returns>通信データキューに送信データがあった場合は、先頭の送信データ(<see cref="WriteData"/>クラス)を返します。
        /// 送信データがない場合は、送信データが登録されるまで待ちます。
        /// 待ちの間にポートクローズリクエストの送信データを登録すると、nullを返します。</returns>
        public virtual WriteData PeekData()
        {
            WriteData writeData;
            lock (this)
            {
                if (m_vOutputDataQueue == null)
                {
                    return null;
                }
                writeData = null;
                // Waits the same way as GetNextData but leaves the item in the queue, so two calls
                // in a row return the same item. Unlike GetNextData, it does not pulse other
                // waiters.
                while (m_vOutputDataQueue.Count == 0 && !m_bClosePortRequest)
                {
                    try
                    {
                        System.Threading.Monitor.Wait(this);
                    }
                    catch (System.Threading.ThreadInterruptedException ex)
                    {
                        // No processing
                    }
                }
                if (m_vOutputDataQueue.Count != 0)
                {
                    // 最先に入った送信データを取得します。
                    writeData = (WriteData)m_vOutputDataQueue[0];
                }
                return writeData;
            }
        }

        /// <summary>送信データのIDと要求元オブジェクトを照合して該当する通信データキューの送信データを削除します。</summary>
        /// <param name="iID">送信データのID(<see cref="WriteData.GetID"/>メソッドで取得した値)を指定します。</param>
        /// <param name="objOwner">要求元のオブジェクトを指定します。
        /// このメソッドは、<see cref="WriteData.GetSenderObject"/>メソッドで取得した要求元オブジェクトと比較して通信データキューを検索します。</param>
        public virtual void RemoveData(int iID, System.Object objOwner)
        {
            lock (this)
            {
                if (m_vOutputDataQueue == null)
                {
                    return;
                }
                int iSize = 0;
                int i = 0;
                WriteData writeData = null;
                int iWriteID = 0;
                System.Object objWriteOwner = null;
                // Walks from the end so that RemoveAt does not shift items not yet visited. Owners
                // are compared by reference, and an iID of -1 removes every item from that owner.
                // Example: with [A(id 1, o), B(id 2, o), C(id 1, p)], RemoveData(1, o) drops only
                // A, and RemoveData(-1, o) drops A and B.
                iSize = m_vOutputDataQueue.Count;

                //逆順にチェックして消していく。
                for (i = iSize - 1; i >= 0; i--)
                {
                    writeData = (WriteData)m_vOutputDataQueue[i];
                    iWriteID = writeData.GetID();
                    objWriteOwner = writeData.GetSenderObject();
                    if (objOwner == objWriteOwner)
                    {
                        if (iID == -1 || iID == iWriteID)
                        {
                            m_vOutputDataQueue.RemoveAt(i);
                        }
                    }
                }
            }
        }

        /// <summary>通信データキューの先頭の1つの送信データを削除し、新しい送信データの入る場所を作ります。
        /// このメソッドは、<see cref="GetNextData"/>メソッドが送信データを取得した時に実行されます。</summary>
        public virtual void RemoveFirstData()
        {
            lock (this)
            {
                if (m_vOutputDataQueue == null)
                {
                    return;
                }
                if (m_vOutputDataQueue.Count == 0)
                {
                    return;
                }
                m_vOutputDataQueue.RemoveAt(0);
                // Shrinks the capacity to the remaining count after each removal.
                m_vOutputDataQueue.TrimToSize();
            }
        }

        /// <summary>全ての送信データを削除します。</summary>
        public virtual void RemoveDataAll()
        {
            lock (this)
            {
                if (m_vOutputDataQueue == null)
                {
                    return;
                }
                m_vOutputDataQueue.RemoveRange(0, m_vOutputDataQueue.Count);
                m_vOutputDataQueue.TrimToSize();
            }
        }

        /// <summary>通信データキューのサイズを取得します。</summary>
        public virtual int Size()
        {
            lock (this)
            {
                return m_vOutputDataQueue.Count;
            }
        }

        /// <summary>送信フロー指定が0の送信データを通信データキューが登録しているか確認します。</summary>
        /// <returns>登録してる場合は、<c>true</c>を返します。
        /// それ以外の場合は、<c>false</c>を返します。</returns>
        public virtual bool CheckNoFlowQueue()
        {
            lock (this)
            {
                int iSize = 0;
                int i = 0;
                WriteData writeData = null;
                int iWriteFlow = 0;
                iSize = m_vOutputDataQueue.Count;
                for (i = 0; i < iSize; i++)
                {
                    writeData = (WriteData)m_vOutputDataQueue[i];
                    iWriteFlow = writeData.GetFlow();
                    // Returns at the first item whose flow is 0. An empty queue gives false.
                    if (iWriteFlow == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
