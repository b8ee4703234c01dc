// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/ej/cmd/BinaryFileWriteImplementor.cs).
using System;
using System.Threading;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_12_0002.ej.io;
using jp.co.mivolix.upos.core.v1_12_0002.ej.state;
using Microsoft.PointOfService;


namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
    /// <summary>
    /// threaded implementation of async writes.
    /// </summary>
    public class BinaryFileWriteImplementor : MivolixCommonThread
    {
        /// <summary>
        /// Whether or not transaction is ongoing
        /// </summary>
        protected bool  m_TransacStart = true;
        /// <summary>
        /// IOClass to load the EJ File and files from the printer that will be written to the EJ.
        /// </summary>
        protected BinaryIO m_BinaryIO;
        /// <summary>
        /// Service instance required for events and state information.
        /// </summary>
        protected AccessToEJService m_EJService;
        /// <summary>
        /// Queue of transactions to be written.
        /// </summary>
        protected TransactionDataQueue m_TransactionQueue;
        /// <summary>
        /// Whether or not the class has been initialized or not.
        /// </summary>
        protected bool m_IsInit;

        /// <summary>
        /// Set the required objects.
        /// </summary>
        /// <param name="transactionQueue"></param>
        /// <param name="ejService"></param>
        /// <param name="binaryIO"></param>
        public virtual void SetInstance(TransactionDataQueue transactionQueue,AccessToEJService ejService, BinaryIO binaryIO)
        {
            m_TransactionQueue = transactionQueue;
            m_EJService = ejService;
            m_BinaryIO = binaryIO;
            m_IsInit = true;
        }

        /// <summary>
        /// Start printing transactions.
        /// </summary>
        public override void Run()
        {
            m_EJService.GetEJProperties().GetStateStruct().SetSavingFromPrinterState(EJState.EJ_BUSY);
            // The transaction-start flag is read once per run; at most one write per run clears
            // it, through the shared state.
            m_TransacStart = m_EJService.GetEJProperties().GetStateStruct().GetIsTransactionStart();
            base.Run();
        }
        
        /// <summary>
        /// Resume printing transactions.
        /// </summary>
        public override void ResumeThread()
        {
            base.ResumeThread();
            m_EJService.GetEJProperties().GetStateStruct().SetSavingFromPrinterState(EJState.EJ_BUSY);
        }
        
        /// <summary>
        /// Suppend the printing of transactions.
        /// </summary>
        public override void SuspendThread()
        {
            // The state is updated after the base call, so EJ_SUSPENDED is shown only once the
            // suspend has actually been requested.
            base.SuspendThread();
            m_EJService.GetEJProperties().GetStateStruct().SetSavingFromPrinterState(EJState.EJ_SUSPENDED);
        }
        
        /// <summary>
        /// Stop the thread.
        /// </summary>
        public override void StopThread()
        {
            try
            {
                // Any failure during the stop is swallowed, so the state always returns to
                // EJ_IDLE.
                base.StopThread();
            }
            catch
            {
            }
            m_EJService.GetEJProperties().GetStateStruct().SetSavingFromPrinterState(EJState.EJ_IDLE);
        }
        
        
        /// <summary>
        /// Whether or not the thread is running.
        /// </summary>
        /// <returns></returns>
        public override bool IsAlive()
        {
            if(m_objThread == null)
            {
                return false;
            }
            return base.IsAlive();
        }

        /// <summary>
        /// Implementation of the thread process. The instance variables must be set and must be set by the SetInstance method.
        /// Writes transactions or suspends the instance and fires an error event.
        /// If the transaction queue is empty stops the thread.
        /// </summary>
        protected override void ThreadProcess()
        {
            // SetInstance must be called before Start; without it this throws error 19 on the
            // worker thread.
            if(!m_IsInit)
            {
                throw new EJException(19, "Thread not initialized");
            }
            
            // After an error has set the suspend flag, further passes interrupt themselves and
            // write nothing until the thread is resumed.
            if(m_bSuspend)
            {
                Interrupt();
                return;
            }

            OutputToEJStruct structToWrite;
            // The queue's sync root is held only for the peek; the entry stays queued until its
            // write succeeds.
            lock (m_TransactionQueue.GetSyncRoot())
            {
                structToWrite = m_TransactionQueue.Peek();
            }
                
            // An empty queue ends the job: the state goes idle, output-complete is fired with ID
            // -99, and the loop is flagged to stop.
            if( structToWrite == null)
            {
                m_EJService.GetEJProperties().GetStateStruct().SetSavingFromPrinterState(EJState.EJ_IDLE);
                OutputCompleteEventArgs args = new OutputCompleteEventArgs(-99);
                m_EJService.FireOposEvent(args, this);
                m_bStop = true;
                return;
            }
            try
            {
                lock(m_BinaryIO)
                {
                    m_BinaryIO.WriteBinary(structToWrite.GetPrintCommand(), structToWrite.GetStatisticsPrintStruct(), structToWrite.GetDummyDataSize());
                    
                    // The entry is removed only after a successful write, so after an error the
                    // same data is written again on retry.
                    m_TransactionQueue.Poll();
                    if (m_TransacStart)
                    {
                        m_EJService.GetEJProperties().GetStateStruct().SetIsTransactionStart(false);
                    }
                }

            }
            catch(Exception e)
            {
                // Any exception leaves the entry queued, reports the error with a Retry response,
                // and suspends writing.
                m_EJService.GetEJProperties().GetStateStruct().SetSavingFromPrinterState(EJState.EJ_ERROR);
                AnalyzeandFireErrorEvent(e);
                m_bSuspend = true;
                return;
            }
        }
        
        /// <summary>
        /// Analyzes the error that is passed in and fires an error event with appropriate ErrorCode and Error Number.
        /// </summary>
        /// <param name="ex"></param>
        public virtual void AnalyzeandFireErrorEvent(Exception ex)
        {
            int ErrorNum = 0;
            ErrorCode errCode = ErrorCode.Failure;
            
            // Maps an EJException code to a POS error code and extended number; for example, code
            // 18 gives Extended with number 202. Unknown codes and other exception types give
            // Failure with number 0.
            if(ex is EJException)
            {
                switch(((EJException)ex).GetErrorCode())
                {
                    case 4:
                        errCode = ErrorCode.Failure;
                        ErrorNum = 1011;
                        break;
                    
                    case 2:
                    case 3:
                        errCode = ErrorCode.Illegal;
                        ErrorNum = 12005;
                        break;
                    
                    case 18:
                        errCode = ErrorCode.Extended;
                        ErrorNum = 202;
                        break;
                    
                    case 24:
                        errCode = ErrorCode.Extended;
                        ErrorNum = 207;
                        break;
                    
                    case 9:
                        errCode = ErrorCode.Extended;
                        ErrorNum = 1012;
                        break;
                    
                    case 1:
                        errCode = ErrorCode.NoExist;
                        ErrorNum = 0;
                        break;
                    
                    default:
                        errCode = ErrorCode.Failure;
                        ErrorNum = 0;
                        break;
                }
            }
            else
            {
                errCode = ErrorCode.Failure;
                ErrorNum = 0;
            }
            // The locus is always Output and the response is always Retry.
            DeviceErrorEventArgs args = new DeviceErrorEventArgs(errCode, ErrorNum,ErrorLocus.Output, ErrorResponse.Retry);
            m_EJService.FireOposEvent(args, this);
        }
    }
}
