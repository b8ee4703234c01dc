// The slip insertion and removal steps the TM-H2000 service (H2000Service: BeginInsertion, EndInsertion,
// PrintFranking) calls on its base, which core v1_14_0001T1's printer service does not have. CancelInsertion and
// CheckBeginRemovalFeasible follow core v1_14_0001m's CommonPrinterService (044…/src/pntr/CommonPrinterService.cs)
// on this core's state; the insertion steps stand nowhere and are written from their callers the same way. The
// slip selections are the ones the service and its slip state use: 1124 waiting for insertion, 1100 no slip.
namespace jp.co.mivolix.upos.H2000.pntr
{
    using System;
    using System.Threading;
    using Microsoft.PointOfService;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
    using static H2kServiceConst;

    public partial class H2000Service
    {
        private const int SLIP_SELECT_WAIT_INSERTION = 1124;
        private const int SLIP_SELECT_NO_SLIP = 1100;

        /// <summary>Whether the slip may take the next step: the printer is fit for it and no output is queued.</summary>
        protected virtual void CheckSlipStepFeasible()
        {
            try
            {
                m_objConfirmState.ConfirmCondition(SLIP);
            }
            catch(PrinterStateException Description)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(Description, false);
            }
            if(!m_objDataQueue.IsEmpty())
            {
                throw new PosControlException("Under asynchronous output.", ErrorCode.Busy);
            }
        }

        protected virtual void CheckBeginInsertionFeasible(int iSlipSelect)
        {
            CheckSlipStepFeasible();
        }

        protected virtual void CheckEndInsertionFeasible(int iSlipSelect)
        {
            CheckSlipStepFeasible();
        }

        protected virtual void CheckBeginRemovalFeasible(int iSlipSelect)
        {
            CheckSlipStepFeasible();
        }

        /// <summary>Opens the slip for insertion.</summary>
        protected virtual void SendInsertionCommand(int iSlipSelect)
        {
            SendOutputCommand(m_aobjCommandSetter[SLIP].GetCommandSlipBeginInsertion(), true, true);
            SetSlipSelect(SLIP_SELECT_WAIT_INSERTION);
        }

        /// <summary>Waits until a slip is in (its paper state 0), up to the timeout (-1: forever).</summary>
        protected virtual void WaitInsertion(int iTimeout)
        {
            long lEnd = DateTime.Now.Ticks / 10000 + iTimeout;
            while((int)m_objConfirmState.GetPrinterPropStruct().GetPaperState(SLIP) != 0)
            {
                if(iTimeout != -1 && DateTime.Now.Ticks / 10000 > lEnd)
                {
                    throw new PosControlException("Timeout.", ErrorCode.Timeout);
                }
                Thread.Sleep(50);
            }
        }

        /// <summary>Cancels the wait for insertion and releases the slip.</summary>
        protected virtual void CancelInsertion()
        {
            byte[] abyCancel = m_aobjCommandSetter[SLIP].GetCommandSlipCancelInsertion();
            byte[] abyRemove = m_aobjCommandSetter[SLIP].GetCommandSlipRemove();
            if(abyCancel.Length != 0 && abyRemove.Length != 0)
            {
                ByteArray objCommand = new ByteArray();
                objCommand.Append(abyCancel);
                objCommand.Append(abyRemove);
                SendOutputCommand(objCommand.GetBytes(), false, true);
                SetSlipSelect(SLIP_SELECT_NO_SLIP);
            }
        }

        private void SetSlipSelect(int iSlipSelect)
        {
            try
            {
                m_objConfirmState.SetSlipSelect(iSlipSelect);
            }
            catch(Exception e)
            {
                throw new PosControlException(e.Message, ErrorCode.Failure, e);
            }
        }
    }
}
