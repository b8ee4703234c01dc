/*
 * Sends queued print data as pipelined transactions, each tagged with a transmit ID, without
 * waiting for each item to finish printing. Every sent item is appended to m_vProcessingData,
 * whose head is the oldest unfinished item. Completions arrive either through NotifyID, which the
 * output object can call because SetInstance registers this thread as its response target, or
 * through WaitTransaction, which polls WaitPrinted. A pass blocks on the oldest item once the
 * pipeline is full. Wherever both are locked, m_vProcessingData is taken before m_DataQueue.
 */
using System;
using System.Threading;
using System.Collections;
using jp.co.mivolix.upos.core;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.io
{
    /// <summary> スレッド処理クラス(送信処理ID有効の場合) </summary>
    public class AsyncThreadForProcessID : AsyncThread, BaseOutputResponse
    {
        //**************************************************
        // データ保持用プロパティ
        //**************************************************
        /// <summary> 処理待ちの印刷データリスト</summary>
        protected ArrayList m_vProcessingData = new ArrayList(0);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public AsyncThreadForProcessID()
        {
        }

        /// <summary>
        /// インスタンスをセットします。<p>
        /// </summary>
        /// <param name="outputToPrinter"> 出力データオブジェクト</param>
        /// <param name="service"> アクセスオブジェクト</param>
        /// <param name="eventSource"> OPOSイベント発行元オブジェクト</param>
        /// <param name="dataQueue"> 出力データキュー</param>
        /// <remarks>送信処理ID有効の場合では前回のスレッドが存在する場合、その終了を待つ処理を行わなければならない</remarks>
        /// <remarks>本来であれば前回のスレッドで実行されているトランザクションの終了を待つ必要があるが、ここ</remarks>
        /// <remarks>ではBaseOutputToPrinterForIDがAsyncThreadForProcessIDをBaseOutputResponseとして扱っている</remarks>
        /// <remarks>ため、</remarks>
        /// <remarks>SetOutputResponseの呼び出し時に前回に設定されたものが無くなそれ以上になるまで待機する</remarks>
        /// <remarks>生成するスレッドはリリース・クレーム・通知が同時に行われないので、この処理は安全である。</remarks>
        public override void SetInstance(BaseOutputToPrinter outputToPrinter, BaseAccessToService service, PosPrinter eventSource, AsyncDataQueue dataQueue)
        {
            // The base SetInstance is not called; the same four fields are assigned here directly,
            // and outputToPrinter must be a BaseOutputToPrinterForID for the casts below.
            m_OutputToPrinter = outputToPrinter;
            m_Service = service;
            m_EventSource = eventSource;
            m_DataQueue = dataQueue;

            //スレッドが複数生成された場合において前回のスレッドのトランザクションの終了を待つ
            while (m_OutputToPrinter != null && ((BaseOutputToPrinterForID) m_OutputToPrinter).GetOutputResponse() != null
                && ! (((BaseOutputToPrinterForID) m_OutputToPrinter).GetOutputResponse() is AsyncThreadForProcessID))
            {
                try
                {
                    System.Threading.Thread.Sleep(25);
                }catch (System.Threading.ThreadInterruptedException)
                {
				    // IGNORE
                }
            }

            ((BaseOutputToPrinterForID) m_OutputToPrinter).SetOutputResponse(this);
        }

        /// <summary>
        /// スレッドで実行する際の処理です。<p>
        /// </summary>
        protected override void ThreadProcess()
        {
            if (m_OutputToPrinter == null ||
                m_Service == null ||
                m_DataQueue == null)
            {
                return;
            }

            OutputDataStruct dataStruct = null;

            // The pipeline counts as full when the pending list has reached the queue's maximum
            // processing size, or when every queued item is already being processed. For example,
            // with a maximum of 3 and 3 entries pending, the pass waits on the oldest entry
            // instead of sending.
            if ((m_DataQueue.GetMaxProcessingSize() == m_vProcessingData.Count) ||
                (m_DataQueue.GetSize() != 0 &&
                m_DataQueue.GetSize() == m_DataQueue.GetProcessingCount()))
            {
                WaitTransaction();
                return;
            }
            else
            {
                // A suspended thread sends nothing.
                if (m_bSuspend)
                {
                    return;
                }

                if (m_bImmediateRequest)
                {
                    //RecoveryErrorの処理

                    //起動から終了までの間に別のスレッドがあらわれた場合に起動したスレッドはm_OutputToPrinter.SetStartThread()を行っていないため,
                    //ThreadStop()に入ると同じように処理を行おうとして、DataQueueにあるデータをProcessSendから送信しようとしてしまい、
                    // 別のスレッドのReleaseTimeout()にかぶさると複数のスレッドが送信を行うので
                    //RelaeseTimeoutが終了後にデマンドースレッドが起動することになるためm_bSuspendを早めに立てている。（EndThreadForID()を通さないため）
                    //ReleseTimeout()の中では起動スレッドが存在しないのでm_OutputToPrinter.SetStartThread()は実行されない。
                    m_bSuspend = true;

                    Interrupt();

                    return;
                }

                // Only one item is sent per pass; the next pass sends the following item unless
                // the pipeline is full.
                dataStruct = m_DataQueue.GetOutputDataStruct();

                if (dataStruct != null)
                {
                    int outputID = dataStruct.GetOutputID();

                    try
                    {
                        // The transmit type is set before the asynchronous send, which returns
                        // without waiting for printing to finish.
                        dataStruct.SetTransmitType(2);
                        ((BaseOutputToPrinterForID) m_OutputToPrinter).AsyncOutputToPrinter(dataStruct);

                        // 送信処理ID設定済みデータ送信済みリストに追加する
                        lock (m_vProcessingData)
                        {
                            // The record keeps the output ID, stations, transmit ID and timeout
                            // needed to finish or fail the item later. It is appended at the tail
                            // and then checked once with a zero timeout, which may complete it at
                            // once.
                            ProcessingDataStruct pdStruct = new ProcessingDataStruct(this);
                            pdStruct.SetOutputID(outputID);
                            pdStruct.SetStationIndex(dataStruct.GetStationIndex());
                            pdStruct.SetTransmitID(dataStruct.GetTransmitID());
                            pdStruct.SetTimeoutTime(dataStruct.GetTimeoutTime());
                            m_vProcessingData.Add(pdStruct);
                            WaitTransaction(dataStruct.GetStationIndex(), 
                                            outputID, 
                                            dataStruct.GetTransmitID(), 
                                            0);
                        }
                    }
                    catch (PosControlException ex)
                    {
                        // Cover-open errors (1005) with items still pending only decrement the
                        // processing count and return, keeping the pending list for after
                        // recovery. Any other error drops every pending entry and reports on the
                        // oldest entry's stations.
                        int[] stationIndex = dataStruct.GetStationIndex();

                        lock (m_vProcessingData)
                        {
                            lock (m_DataQueue)
                            {
                                if (m_vProcessingData.Count > 0 &&
                                    ex.ErrorCodeExtended == 1005)
                                {
                                    //カバー開検知の場合
                                    //カバー開エラーの復帰待ち
                                    
                                    m_DataQueue.DecrementProcessingCount();
                                    return;
                                }
                                else
                                {
                                    if (m_vProcessingData.Count > 0)
                                    {
                                        stationIndex = ((ProcessingDataStruct)m_vProcessingData[0]).GetStationIndex();
                                    }
                                    m_DataQueue.ResetProcessingCount();
                                    // tmp refers to the same list, so RemoveRange(0, Count)
                                    // empties m_vProcessingData itself.
                                    ArrayList tmp = m_vProcessingData;
                                    tmp.RemoveRange(0, tmp.Count);
                                }
                            }
                        }

                        // The error event is fired after both locks are released, so NotifyID is
                        // not blocked while WaitErrorEventResponse waits.
                        FireErrorEvent(stationIndex, ex);
                    }
                }
                else
                {
                    return;
                }
            }
        }
		
        /// <summary>
        /// トランザクションが完了するまで待ちます。<p>
        /// </summary>
        protected virtual void WaitTransaction()
        {
            // Waits on the oldest pending entry using its stored timeout. If that succeeds, it
            // completes further entries in order with zero-timeout checks until one is not yet
            // printed. If it fails, every entry is dropped and an error is reported.
            int[] aiStationIndex = null;
            bool bTimeout = false;

            lock (m_vProcessingData)
            {
                if (m_vProcessingData.Count > 0)
                {
                    // ここに来る時点で、vProcessingDataが空の状態は
                    // 送信データには、clearCommandNotifyイベント等でRemoveAllされるので
                    // 一応回避
                    ProcessingDataStruct processingStruct = (ProcessingDataStruct) m_vProcessingData[0];
                    int outputID = processingStruct.GetOutputID();
                    int transmitID = processingStruct.GetTransmitID();
                    long timeout = processingStruct.GetTimeoutTime();
                    aiStationIndex = processingStruct.GetStationIndex();

                    // m_vProcessingData stays locked during this wait, so NotifyID calls block
                    // until it returns.
                    bool bList = ((BaseOutputToPrinterForID) m_OutputToPrinter).WaitPrinted(aiStationIndex, transmitID, timeout);
                    if (bList)
                    {
                        while (m_vProcessingData.Count > 0)
                        {
                            // The loop starts again at the head, so the entry that was just waited
                            // on is removed here through the overload.
                            processingStruct = (ProcessingDataStruct) m_vProcessingData[0];
                            outputID = processingStruct.GetOutputID();
                            transmitID = processingStruct.GetTransmitID();
                            aiStationIndex = processingStruct.GetStationIndex();

                            bList = WaitTransaction(aiStationIndex, outputID, transmitID, 0);
                            if (!bList)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        // TimeOut
                        bTimeout = true;
                        // 送信データ削除処理
                        ArrayList tmp = m_vProcessingData;
                        tmp.RemoveRange(0, tmp.Count);
                        lock (m_DataQueue)
                        {
                            m_DataQueue.ResetProcessingCount();
                        }
                    }
                }
            }
            
            // bTimeout is true only when an entry existed, so aiStationIndex is non-null. The
            // error comes from the output object for those stations and is fired after the lock is
            // released.
            if (bTimeout)
            {
                PosControlException pce = ((BaseOutputToPrinterForID)m_OutputToPrinter).GetError(aiStationIndex);
                FireErrorEvent(aiStationIndex, pce);
            }
        }

        /// <summary>
        /// トランザクションが完了するまで待つ処理を追加します。<p>
        /// </summary>
        /// <param name="aiStationIndex"> ステーション番号配列</param>
        /// /// <param name="iOutputID"> 印刷ID</param>
        /// <param name="iTransmitID"> データ送信時の送信処理ID</param>
        /// <param name="lTimeout"> タイムアウト時間</param>
        /// <returns> 判定文字列ではない送信データが送信可能だった場合はfalse</returns>
        protected virtual bool WaitTransaction(int[] aiStationIndex, int iOutputID, int iTransmitID, long lTimeout)
        {
            // Returns WaitPrinted's result even when nothing is removed. The entry is finished
            // only if it is still the head; for example, with head transmit ID 7, a call for 7
            // completes it, while a call for 8 changes nothing but still returns true.
            bool bTrn = ((BaseOutputToPrinterForID) m_OutputToPrinter).WaitPrinted(aiStationIndex, iTransmitID, lTimeout);

            // トランザクション終了で出力完了
            if (bTrn)
            {
                lock (m_vProcessingData)
                {
                    lock (m_DataQueue)
                    {
                        if (m_vProcessingData.Count > 0 &&
                            iTransmitID == ((ProcessingDataStruct) m_vProcessingData[0]).GetTransmitID())
                        {
                            m_vProcessingData.RemoveAt(0);
                            m_DataQueue.RemoveAt(iOutputID);
                            m_DataQueue.DecrementProcessingCount();
                            // 印刷完了を通知するイベントを起動する
                            FireOutputCompleteEvent(iOutputID);
                        }
                    }
                }
            }
            return bTrn;
        }

        /// <summary>
        /// Runs while WaitTransaction or NotifyID still hold both locks.
        /// </summary>
        protected virtual void FireOutputCompleteEvent(int iOutputID)
        {
            // OutputCompleteイベント処理
            OutputCompleteEventArgs ocEvent = new OutputCompleteEventArgs(iOutputID);
            m_Service.FireOposEvent(ocEvent);
        }

        /// <summary>
        /// Uses the same station and error-level mapping as AsyncThread. aiStationIndex must hold
        /// at least one element, and the call blocks until the application answers the error.
        /// </summary>
        protected virtual void FireErrorEvent(int[] aiStationIndex, PosControlException ex)
        {
            int stationLocation = 0;

            switch (aiStationIndex[0])
            {
                case 2 :                                stationLocation = 1;    break;
                case 0 :                                stationLocation = 2;    break;
                case 1 :                                stationLocation = 4;    break;
            }
            if(aiStationIndex.Length == 2)
            {
                stationLocation = 32771;
            }
            int errorLevel = 1;
            switch( ex.ErrorCodeExtended){
                case 5001:
                    errorLevel = 3;
                    break;
                case 5008:
                    errorLevel = 3;
                    break;
                default:
                    errorLevel = 2;
                    break;
            }
            m_Service.SetErrorEventInformation(stationLocation, errorLevel, ex.Message);
            DeviceErrorEventArgs derArgs = new DeviceErrorEventArgs(ex.ErrorCode,
                                                                    ex.ErrorCodeExtended,
                                                                    ErrorLocus.Output,
                                                                    ErrorResponse.Retry);
            m_Service.FireOposEvent(derArgs);
            m_Service.WaitErrorEventResponse();
        }

        //**************************************************
        //    メソッド     【IF部】
        //**************************************************
        
        /// <summary>
        /// 送信や受信の完了を、指定したIDで通知を受ける。<p>
        ///  このメソッドは、lockが使用される。<br>
        ///  下位デバイスアクセス部クラスがロックされている状態で使用されると、<br>
        ///  デッドロックの原因となる可能性がある。<p>
        /// </summary>
        /// <remarks>【BaseOutputResponseの実装】</remarks>
        /// <param name="iID">送信処理IDか受信処理IDを含むパケット（コマンド）のシーケンス</param>
        /// <remarks>指定した送信処理IDの送信完了か、受信処理IDの受信完了</remarks>
        public virtual void NotifyID(int iID)
        {
            // Completes pending entries from the head while their transmit ID is at most iID,
            // stopping at the first larger one even if later entries are smaller. For example,
            // pending IDs 3, 4 and 6 with NotifyID(4) complete 3 and 4 and keep 6.
            lock (m_vProcessingData)
            {
                // m_DataQueue is null after StopThread, so late notifications are ignored.
                if (m_DataQueue == null)
                {
                    // EndTransmit後に通知が有った場合
                    return;
                }

                lock (m_DataQueue)
                {
                    if (m_vProcessingData.Count > 0)
                    {
                        
                        ProcessingDataStruct processingStruct = (ProcessingDataStruct) m_vProcessingData[0];
                        int outputID = processingStruct.GetOutputID();
                        int transmitID = processingStruct.GetTransmitID();

                        while (m_vProcessingData.Count > 0)
                        {
                            // 判定文字列ではない送信データを送信した場合、
                            // 判定文字列受信時に判定文字列ではない送信データ毎にここが実行される。
                            // ここに来る時点でvProcessingDataが空の状態は
                            // 送信データには、clearCommandNotifyイベント等でRemoveAllされるので
                            // この処理を行うと起きない。
                            if (iID < transmitID)
                            {
                                break;
                            }

                            // Each completed entry leaves the pending list and the queue, lowers
                            // the processing count and fires OutputComplete, in that order.
                            m_vProcessingData.RemoveAt(0);
                            m_DataQueue.RemoveAt(outputID);
                            m_DataQueue.DecrementProcessingCount();
                            FireOutputCompleteEvent(outputID);

                            // SetTransmitTimeoutTimeの引数に2以上を設定している場合
                            // (SetTransmitRetryCountが未設定の場合)タイムアウトの
                            // エラーを受け取らないので、ここでvProcessingDataが空になる場合がある。
                            // ここで実行しないと添字範囲外エラーが発生する
                            if (m_vProcessingData.Count == 0)
                            {
                                break;
                            }
                            processingStruct = (ProcessingDataStruct) m_vProcessingData[0];
                            outputID = processingStruct.GetOutputID();
                            transmitID = processingStruct.GetTransmitID();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ステータス要求に対して応答を受ける。<p>
        ///  このメソッドは下位デバイスアクセス部クラスがロックされている状態で使用される。
        /// </summary>
        /// <remarks>【BaseOutputResponseの実装】</remarks>
        /// <param name="iStateType">ステータスの種類</param>
        /// <remarks>直近のステータスを通知する</remarks>
        public virtual void NotifyStateResponse(int iStateType)
        {
            // 何も処理は行わない

        }

        /// <summary>
        /// 送信処理ID有効の場合に処理待ちの印刷データを格納するクラス<p>
        /// </summary>
        public class ProcessingDataStruct
        {
            /// <summary>
            /// 印刷ID<p>
            /// </summary>
            private int m_iOutputID;

            /// <summary>
            /// 送信処理ID<p>
            /// </summary>
            private int m_iTransmitID;

            /// <summary>
            /// ステーション番号<p>
            /// </summary>
            private int[] m_aiStationIndex;

            /// <summary>
            /// 送信時の設定タイムアウト時間<p>
            /// </summary>
            private long m_lTimeoutTime;

            /// <summary>
            /// 生成元のスレッド<p>
            /// </summary>
            private AsyncThreadForProcessID enclosingInstance;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="enclosingInstance">生成元のスレッド</param>
            public ProcessingDataStruct(AsyncThreadForProcessID enclosingInstance)
            {
                // The creating thread is kept only so GetEnclosing_Instance can return it; the
                // other fields are set afterwards through the setters.
                this.enclosingInstance = enclosingInstance;
            }

            /// <summary>
            /// 印刷ID設定処理
            /// </summary>
            /// <param name="iOutputID"></param>
            public virtual void SetOutputID(int iOutputID)
            {
                m_iOutputID = iOutputID;
            }

            /// <summary>
            /// 印刷ID取得処理
            /// </summary>
            /// <returns> 印刷ID</returns>
            public virtual int GetOutputID()
            {
                return m_iOutputID;
            }

            /// <summary>
            /// 送信処理ID設定処理
            /// </summary>
            /// <param name="iTransmitID">送信処理ID</param>
            public virtual void SetTransmitID(int iTransmitID)
            {
                m_iTransmitID = iTransmitID;
            }

            /// <summary>
            /// 送信処理ID取得処理
            /// </summary>
            /// <returns>送信処理ID</returns>
            public virtual int GetTransmitID()
            {
                return m_iTransmitID;
            }

            /// <summary>
            /// ステーション設定処理
            /// </summary>
            /// <param name="aiStationIndex">ステーション配列</param>
            public virtual void SetStationIndex(int[] aiStationIndex)
            {
                // The array is stored by reference, so the record shares it with the
                // OutputDataStruct it came from.
                m_aiStationIndex = aiStationIndex;
            }

            /// <summary>
            /// ステーション取得処理
            /// </summary>
            /// <returns>ステーション配列</returns>
            public virtual int[] GetStationIndex()
            {
                return m_aiStationIndex;
            }

            /// <summary>
            /// 送信タイムアウト時間設定処理
            /// </summary>
            /// <param name="lTimeoutTime"></param>
            public virtual void SetTimeoutTime(long lTimeoutTime)
            {
                // This timeout is later passed to WaitPrinted when the entry becomes the oldest
                // one.
                m_lTimeoutTime = lTimeoutTime;
            }

            /// <summary>
            /// 送信タイムアウト時間取得処理
            /// </summary>
            /// <returns>送信タイムアウト時間</returns>
            public virtual long GetTimeoutTime()
            {
                return m_lTimeoutTime;
            }

            /// <summary>
            /// 生成元のスレッド取得処理
            /// </summary>
            /// <returns>生成元のスレッド</returns>
            public AsyncThreadForProcessID GetEnclosing_Instance()
            {
                return enclosingInstance;
            }
        }
    }
}
