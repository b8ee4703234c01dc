/*
 * Derives the U950 slip printer's state from shared sensor flags and status-bit masks by
 * overriding four protected hooks of CommonSlipState. The hooks read and write the protected
 * fields that CommonSlipState holds: the current slip mode, the print side and the paper state.
 * RenewSlipState records the mode, runs the base renewal, and can then overwrite whatever mode the
 * base set.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    // The unversioned core holds no CommonSlipState: core v1_12_0002's, on whose CommonPrinterService U950Service runs.
    using CommonSlipState = jp.co.mivolix.upos.core.v1_12_0002.pntr.state.CommonSlipState;

    /// Class is a state class that retains the U950 slip printer state.
    public class U950SlipState : CommonSlipState
    {
        #region Protected method

        /// Executes actual checking of slip printing mode during slip wait insertion.
        override protected void CheckSlipWaitInsertionMode()
        {
            // The TOF test passes when no TOF bit is configured (mask 0) or the TOF sensor is on.
            if (m_iASB_TOF_Bit == 0 || m_bTOFSensor)
            {
                // The mode becomes 1111 only when every listed flag is false. Otherwise the mode
                // is left as it was.
                if ( !m_bValiSensor
                     && !m_bSelectSlip && !m_bPrintableSlip
                     && !m_bSelectVali && !m_bPrintableVali
                     && !m_bWaitInsertion && !m_bWaitRemoval
                     && !m_bSelectMICR && !m_bSelectCard)
                {
                    m_iCurrentSlipMode = 1111;
                }
            }
        }

        /// Executes actual judgement of slip side to be printed.
        override protected void CheckPaperSide()
        {
            // Only modes 1113, 1124 and 1116 have a print side. Any other mode yields -1.
            if ((m_iCurrentSlipMode != 1113) &&
                (m_iCurrentSlipMode != 1124) &&
                (m_iCurrentSlipMode != 1116))
            {
                m_iSlipPrintSide = -1;
                return;
            }

            if (m_bSelectReverse)
            {	// Rear
                m_iSlipPrintSide = 2;
            }
            else
            {
                m_iSlipPrintSide = 1;
            }
            // Mode 1116 keeps side 1 or 2. For 1113 and 1124, a slip that is selected but not
            // printable, with neither TOF nor BOF detected, overrides the side to 3. For example,
            // mode 1124 with reverse selected and no sensors on gives 3, not 2.
            if ((m_iCurrentSlipMode == 1113) ||
                (m_iCurrentSlipMode == 1124))
            {
                if (!m_bPrintableSlip
                    && m_bSelectSlip
                    && !m_bTOFSensor
                    && !m_bBOFSensor)
                {	// TOF isn't detected.
                    m_iSlipPrintSide = 3;
                }
            }
        }

        /// Executes actual judgment about slip paper empty.
        override protected void CheckPaperEmpty()
        {
            if ((m_iCurrentSlipMode == -1) ||
                (m_iCurrentSlipMode == 1100) ||
                (m_iCurrentSlipMode == 1110) ||
                (m_iCurrentSlipMode == 1111) ||
                (m_iCurrentSlipMode == 1112))
            {
                // In these modes the paper state is 0 whenever the TOF test passes, and 2
                // otherwise.
                if (m_iASB_TOF_Bit == 0 || m_bTOFSensor)
                {
                    m_iSlipPaperState = 0;
                    return;
                }
                // Mode 1112 with a failing TOF test falls through and leaves the paper state
                // unchanged.
                if (m_iCurrentSlipMode != 1112)
                {
                    m_iSlipPaperState = 2;
                    return;
                }
            }
            else if ((m_iCurrentSlipMode == 1114) ||
                    (m_iCurrentSlipMode == 1115))
            {
                // For 1114 and 1115 the state becomes 2 only when every sensor and flag is clear.
                // Otherwise it stays unchanged.
                if (!m_bTOFSensor
                    && !m_bBOFSensor
                    && !m_bValiSensor
                    && !m_bSelectSlip
                    && !m_bSelectVali && !m_bPrintableVali
                    && !m_bWaitInsertion && !m_bWaitRemoval
                    && !m_bSelectMICR && !m_bSelectCard)
                {
                    m_iSlipPaperState = 2;
                    return;
                }
            }
            else if ((m_iCurrentSlipMode != 1116)
                    && (m_iCurrentSlipMode != 1123)
                    && (m_iCurrentSlipMode != 1132)
                    && (m_iCurrentSlipMode != 1133))
            {
                // Once the state is 2, it returns to 0 only when both the TOF and BOF tests pass.
                // Near-end is not checked here.
                if (m_iSlipPaperState == 2)
                {
                    if ((m_iASB_TOF_Bit == 0 || m_bTOFSensor) &&
                         (m_iASB_BOF_Bit == 0 || m_bBOFSensor))
                    {
                        m_iSlipPaperState = 0;
                        return;
                    }
                }
                else
                {
                    // Near-end needs a non-zero mask with all of its bits set. For example, mask 4
                    // and m_iNewASB 12 give 12 & 4 = 4, so the state becomes 1.
                    if (m_iASB_SlipNearEnd != 0 &&
                         (m_iNewASB & m_iASB_SlipNearEnd) == m_iASB_SlipNearEnd)
                    {
                        m_iSlipPaperState = 1;
                    }

                    // The empty conditions are checked after near-end, so they can raise the state
                    // from 1 to 2.
                    if (!m_bTOFSensor
                        && !m_bBOFSensor
                        && !m_bValiSensor
                        && !m_bEjectionSensor
                        && !m_bPrintableSlip
                        && m_bSelectSlip
                        && !m_bSelectVali && !m_bPrintableVali
                        && !m_bWaitInsertion && !m_bWaitRemoval
                        && !m_bSelectMICR && !m_bSelectCard)
                    {
                        m_iSlipPaperState = 2;
                    }
                }
            }
        }

        /// Assumes a new state and renews a slip state.
        override protected void RenewSlipState()
        {
            lock (this)
            {
                // The mode is captured before base.RenewSlipState, which may change
                // m_iCurrentSlipMode.
                int iCurrentState = m_iCurrentSlipMode;

                base.RenewSlipState();

                // Only when the mode before renewal was -1, 1100 or 1111 and the slip is now
                // printable is the base result replaced with 1113.
                if (iCurrentState == -1
                     || iCurrentState == 1100
                     || iCurrentState == 1111)
                { // Change since it can be assumed for the first time
                    if (m_bPrintableSlip)
                    {
                        m_iCurrentSlipMode = 1113;
                    }
                }
            }
        }

        #endregion
    }
}
