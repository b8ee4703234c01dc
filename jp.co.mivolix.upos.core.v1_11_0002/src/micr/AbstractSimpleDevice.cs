/*
 * Runs a check-reading (MICR) device through its wait-insertion, read, end and eject phases. Each
 * phase sends a fixed byte sequence through OutputData and records a state code in m_objMICRState.
 * InitializeCommand builds the sequences that the other methods send. StartMICRProcess sends the
 * clamp-time and read commands together while data-wait mode is on. EndMICRProcess sends the end
 * command and waits for state 1124, cancelling if that fails. IllegalParameterException and
 * PrinterStateException raised while recording a state are swallowed, so command output goes ahead
 * regardless.
 */
using System;
using jp.co.mivolix.upos;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.micr;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.micr
{
    public abstract class AbstractSimpleDevice : CommonMICRService
    {
        /// <summary>
        /// These byte sequences stay null until InitializeCommand runs, so the phase methods that
        /// send them must not be called before it.
        /// </summary>
        protected byte[] m_abyCancelWaitInsert;
        protected byte[] m_abyEject;
        protected byte[] m_abyMICRRead;
        protected byte[] m_abyEndMICRRead;
        protected byte[] m_abyCancelMICR;

        public AbstractSimpleDevice()
            : base()
        {
        }

        protected override void InitializeCommand()
        {
            base.InitializeCommand();
            m_abyCancelWaitInsert = new byte[] {0x10, 0x05, 0x03};
            m_abyEject = new byte[] { 0x0C };
            m_abyMICRRead = new byte[] { 0x1B, 0x4A, 0x00, 0x1C, 0x28, 0x66, 0x08, 0x00,
                            0x00, 0xFF, 0x01, 0x01, 0x02, 0x01,
                            0x03, 0x01, 0x1C, 0x61, 0x30, 0x00 };
            // Index 19 is the last byte of the 20-byte read command and carries the low 8 bits of
            // m_iCheckType; for example, a check type of 0x103 is sent as 0x03.
            m_abyMICRRead[19] = (byte) (m_iCheckType & 0xff);
            m_abyEndMICRRead = new byte[] { 0x1C, 0x61, 0x31 };
            m_abyCancelMICR = new byte[] { 0x10, 0x14, 0x08, 0x01, 0x03, 0x14,
                                           0x01, 0x06, 0x02, 0x08 };

        }

        protected override void ChangeWaitInsertionMode()
        {
            try
            {
                // Only the state is recorded here; no bytes go to the device, and a rejected state
                // change is ignored.
                m_objMICRState.SetMICRSelect(1120);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }
            
        }

        protected override void CancelWaitInsertionMode()
        {
            ChangeUnknownMode();
        }

        protected override void ChangeEjectMode()
        {
            // If CheckPrinterCondition throws, the eject byte is not sent and the state is not
            // changed.
            CheckPrinterCondition();
            OutputData(m_abyEject);

            try
            {
                m_objMICRState.SetMICRSelect(1125);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }
        }

        protected override void StartMICRProcess()
        {
            CheckPrinterCondition();

            try
            {
                m_objMICRState.SetMICRSelect(1123);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }


            // The check type is written again on every start, so the current m_iCheckType is sent
            // rather than the value present when InitializeCommand ran.
            m_abyMICRRead[19] = (byte)(m_iCheckType & 0xff); 

            int lCommandLen = m_abyClampTimeCommand.Length;
            int lCommandLen2 = m_abyMICRRead.Length;
            // The clamp-time command comes first and the read command follows, in one buffer sent
            // by a single call; a 5-byte clamp command gives a 25-byte buffer with the read
            // command at offset 5.
            byte[] abyData = new byte[lCommandLen + lCommandLen2];
            System.Array.Copy(m_abyClampTimeCommand, 0, abyData, 0, lCommandLen);
            System.Array.Copy(m_abyMICRRead, 0, abyData, lCommandLen, lCommandLen2);

            SetMICRDataWaitMode(true);
            try
            {
                OutputData(abyData, true, true);
                abyData = null;
            }
            catch (PosControlException exx)
            {
                // A failed send turns data-wait mode off and moves to the unknown mode before the
                // exception is rethrown.
                SetMICRDataWaitMode(false);
                ChangeUnknownMode();
                throw exx;
            }
        }

        protected override void EndMICRProcess()
        {
            try
            {
                OutputData(m_abyEndMICRRead);
                int iTargetStatus = 1124;
                // This waits, with a limit of 10000, for state 1124; a PosControlException from
                // either the send or the wait is turned into a cancel and does not reach the
                // caller.
                WaitMICRStateChange(iTargetStatus, 10000);
            }
            catch (PosControlException)
            {
                CancelMICRProcess();
            }
        }

        protected override void CancelMICRProcess()
        {
            // CancelMICR Command
            try
            {
                OutputData(m_abyCancelMICR, false);
            }
            catch (PosControlException)
            {
            }
            // Because a failed cancel command is ignored, the unknown mode is still entered
            // afterwards.
            ChangeUnknownMode();
        }
    }
}
