/*
 * Tracks up to nine ink cartridges by decoding status words into per-cartridge state codes.
 * Changes in those codes become StateEvent notifications, and errors become PrinterStateException.
 * SetPrinterCapStruct must run first: it sets m_iEndIndex, the last index the per-cartridge loops
 * visit, and the capability object that the decoding methods read. AnalyzeInkASB decodes a word,
 * saves the result in m_aiCartridgeState, and passes the previous states to NotifyInkStateOPOS.
 * That method reports changes against m_aiLastCartridgeEventType. ConfirmCondition checks the
 * saved states, while CheckDetailsOfInkASB decodes, saves and checks in one step without
 * notifying.
 */
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_11_0002.pntr;
using jp.co.mivolix.uposcommon;


namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
    public class CommonInkState : BaseInkState
    {
        /// <summary>
        /// Holds the event type last sent for each cartridge; it is compared with new types so that
        /// only changes are reported.
        /// </summary>
        protected int[] m_aiLastCartridgeEventType = new int[9];
        /// <summary>
        /// Holds the current state code per cartridge: 0, 1011, 1012, 1013 or 1014, as produced by
        /// the decoders.
        /// </summary>
        protected int[] m_aiCartridgeState = new int[9];
        /// <summary>
        /// This is the index of the last cartridge in use; it is 0 before SetPrinterCapStruct, so
        /// the loops then visit cartridge 0 only.
        /// </summary>
        protected int m_iEndIndex;
        /// <summary>
        /// Only one callback is held, and adding another replaces it.
        /// </summary>
        protected StateCallback m_objStateCallBack;
        protected PrinterStateCapStruct m_PrinterStateCapStruct;
        /// <summary>
        /// When false, NotifyInkStateOPOS skips its latching of earlier empty or near-end states
        /// for one pass and then resets this to true.
        /// </summary>
        protected volatile bool m_bCoverStatus = true;

        public CommonInkState()
        {
            for (int iCounter = 0; iCounter < 9; iCounter++)
            {
                m_aiLastCartridgeEventType[iCounter] = 0;
                m_aiCartridgeState[iCounter] = 0;
            }
        }

        public virtual void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
        {
         
            lock (this)
            {
                int iStatus = 1;
                if (objCapStruct == null)
                {
                    throw new IllegalParameterException(1004, "objCapStruct");
                }
                m_PrinterStateCapStruct = objCapStruct;

                // A cartridge count of 1 to 9 gives an end index of count-1 (2 gives 1); 0, a
                // negative count or more than 9 falls back to 0, the same as a single cartridge.
                iStatus = m_PrinterStateCapStruct.GetCartridgeNumber();
                if (0 < iStatus && iStatus <= 9)
                {
                    m_iEndIndex = (iStatus - 1);
                }
                else
                {
                    m_iEndIndex = 0;
                }
            }
        }

        public virtual PrinterStateInkStruct GetPrinterInkStruct()
        {
            PrinterStateInkStruct objPrinterStateInkStruct = new PrinterStateInkStruct();

            // An IllegalParameterException from the setter stops the copy, and the partly filled
            // struct is still returned.
            try
            {
                for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
                {
                    objPrinterStateInkStruct.SetInkCartridgeState(iLoopCount, m_aiCartridgeState[iLoopCount]);
                }

            }
            catch (IllegalParameterException)
            {
            }

            return objPrinterStateInkStruct;
        }

        /* CoverStatus Setter                                                     */
        public virtual void SetCoverStatus(bool bCoverStatus)
        {
            // Setting the same value again changes nothing.
            if (m_bCoverStatus == bCoverStatus)
            {
                return;
            }

            m_bCoverStatus = bCoverStatus;
        }

        /* CoverStatus Getter                                                     */
        protected virtual bool GetCoverStatus()
        {
            return m_bCoverStatus;
        }

        /// <summary>
        /// Throws for the first problem found among the saved states and returns normally
        /// otherwise; a near-end state (1011) never throws.
        /// </summary>
        public virtual void ConfirmCondition(int iStation)
        {
            int[] aiInkCartridgeState = new int[9];
            for (int iLoopcounter = 0; iLoopcounter < 9; iLoopcounter++)
            {
                aiInkCartridgeState[iLoopcounter] = 0;
            }
            bool bNotMounted = false;
            bool bInkEmpty = false;
            bool bInkEndCleaning = false;
            // The states are copied first, so the checks below see one consistent set of values.
            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                aiInkCartridgeState[iLoopCount] = m_aiCartridgeState[iLoopCount];
            }

            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                int iStatus = aiInkCartridgeState[iLoopCount];
                switch (iStatus)
                {
                    case 1014:
                        bNotMounted = true;
                        break;
                    case 1013:
                        bInkEmpty = true;
                        break;
                    case 1012:
                        bInkEndCleaning = true;
                        break;
                    default:
                        break;
                }
            }

            int iErrorCode = 0;
            // The priority is not-mounted, then empty, then cleaning, across all cartridges. The
            // station picks the code: 2 gives 208 to 210, 1 gives 214 to 216, and 0 or any other
            // station gives 211 to 213. At station 1, with one cartridge empty and another not
            // mounted, the code is 214.
            if (bNotMounted)
            {
 
                switch (iStation)
                {
                    case 2:
                        iErrorCode = 208;
                        break;
                    case 0:
                        iErrorCode = 211;
                        break;
                    case 1:
                        iErrorCode = 214;
                        break;
                    default:
                        iErrorCode = 211;
                        break;

              
                }
                throw new PrinterStateException(iErrorCode, "Ink cartridge is not mounted.");

            }
            else if (bInkEmpty)
            {
                switch (iStation)
                {
                    case 2:
                        iErrorCode = 209;
                        break;
                    case 0:
                        iErrorCode = 212;
                        break;
                    case 1:
                        iErrorCode = 215;
                        break;
                    default:
                        iErrorCode = 212;
                        break;
                }
                throw new PrinterStateException(iErrorCode, "Replace Ink cartridge.");
            }
            else if (bInkEndCleaning)
            {
                switch (iStation)
                {
                    case 2:
                        iErrorCode = 210;
                        break;
                    case 0:
                        iErrorCode = 213;
                        break;
                    case 1:
                        iErrorCode = 216;
                        break;
                    default:
                        iErrorCode = 213;
                        break;

                }
                throw new PrinterStateException(iErrorCode, "Ink head is under cleaning.");
            }
        }

        /// <summary>
        /// Unlike AnalyzeInkASB, this takes no lock and sends no event; it needs
        /// SetPrinterCapStruct to have run, because it reads m_PrinterStateCapStruct.
        /// </summary>
        public virtual void CheckDetailsOfInkASB(int iInkASB, int iStationIndex)
        {
            int[] aiInkCartridgeState = new int[9];
            for (int iLoopcount = 0; iLoopcount < 9; ++iLoopcount)
            {
                aiInkCartridgeState[iLoopcount] = 0;
            }
            bool bNotMounted = false;
            bool bInkEmpty = false;
            bool bInkEndCleaning = false;
            // With no cartridges reported, the method returns without updating the states. Only
            // cartridges 0 and 1 are decoded, so saved indexes 2 to m_iEndIndex become 0. A count
            // above 9 leaves the end index at 0, so only cartridge 0 is decoded.
            if (m_PrinterStateCapStruct.GetCartridgeNumber() > 0)
            {
                aiInkCartridgeState[0] = AnalyzePrimaryInkASB(iInkASB);
                if (m_iEndIndex >= 1)
                {
                    aiInkCartridgeState[1] = AnalyzeCustom1InkASB(iInkASB);
                }
            }
            else
            {
                return;
            }
            // The decoded states are saved before checking, so a thrown error still leaves them
            // updated.
            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                m_aiCartridgeState[iLoopCount] = aiInkCartridgeState[iLoopCount];
            }

            // The flag scan and the error-code mapping match ConfirmCondition.
            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                int iStatus = aiInkCartridgeState[iLoopCount];
                switch (iStatus)
                {
                    case 1014:
                        bNotMounted = true;
                        break;
                    case 1013:
                        bInkEmpty = true;
                        break;
                    case 1012:
                        bInkEndCleaning = true;
                        break;
                    default:
                        break;
                }
            }
            int iErrorCode = 0;
            if (bNotMounted)
            {
                switch (iStationIndex)
                {
                    case 2:
                        iErrorCode = 208;
                        break;
                    case 0:
                        iErrorCode = 211;
                        break;
                    case 1:
                        iErrorCode = 214;
                        break;
                    default:
                        iErrorCode = 211;
                        break;
                }
                throw new PrinterStateException(iErrorCode, "Ink cartridge is not mounted.");
            }
            else if (bInkEmpty)
            {
                switch (iStationIndex)
                {
                    case 2:
                        iErrorCode = 209;
                        break;
                    case 0:
                        iErrorCode = 212;
                        break;
                    case 1:
                        iErrorCode = 215;
                        break;
                    default:
                        iErrorCode = 212;
                        break;
                }
                throw new PrinterStateException(iErrorCode, "Replace Ink cartridge.");
            }
            else if (bInkEndCleaning)
            {
                switch (iStationIndex)
                {
                    case 2:
                        iErrorCode = 210;
                        break;
                    case 0:
                        iErrorCode = 213;
                        break;
                    case 1:
                        iErrorCode = 216;
                        break;
                    default:
                        iErrorCode = 213;
                        break;
                }
                throw new PrinterStateException(iErrorCode, "Ink head is under cleaning.");
            }
        }

        public virtual void AddStateCallback(StateCallback objCallback)
        {
            lock (this)
            {
                if (objCallback == null)
                {
                    throw new IllegalParameterException(1004, "objCallback");
                }
                m_objStateCallBack = objCallback;
            }
        }

        /// <summary>
        /// The callback is cleared whatever object is passed in.
        /// </summary>
        public virtual void RemoveStateCallback(StateCallback objCallback)
        {
            lock (this)
            {
                m_objStateCallBack = null;
            }
        }

        /// <summary>
        /// Decoding, saving and notifying all run under one lock, so another call cannot interleave
        /// between the saved states and the events sent.
        /// </summary>
        public virtual void AnalyzeInkASB(int iInkASB)
        {
            lock (this)
            {
                int[] aiCartridgeState = new int[9];
                int[] aiLastCartridgeState = new int[9];

                for (int iLoopCount = 0; iLoopCount < 9; iLoopCount++)
                {
                    aiCartridgeState[iLoopCount] = 0;
                    aiLastCartridgeState[iLoopCount] = 0;
                }
                // The previous states are copied before being overwritten; NotifyInkStateOPOS
                // needs them to latch empty and near-end readings.
                for (int iLoopCount = 0; iLoopCount <= m_iEndIndex;
                    iLoopCount++)
                {
                    aiLastCartridgeState[iLoopCount] = m_aiCartridgeState[iLoopCount];
                }

       
                // Both decoders read from the same word; as in CheckDetailsOfInkASB, only
                // cartridges 0 and 1 are filled and the rest are stored as 0.
                if (m_PrinterStateCapStruct.GetCartridgeNumber() > 0)
                {
                    aiCartridgeState[0]
                        = AnalyzePrimaryInkASB(iInkASB);
                    if (m_iEndIndex >= 1)
                    {
                        aiCartridgeState[1]
                        = AnalyzeCustom1InkASB(iInkASB);
                    }
                }
                else
                {
                    return;
                }



                for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
                {
                    m_aiCartridgeState[iLoopCount] = aiCartridgeState[iLoopCount];
                }

                NotifyInkStateOPOS(aiLastCartridgeState);
            }
        }


        /// <summary>
        /// Reduces all cartridges to one event, chosen by priority, and sends it only when some
        /// cartridge's type differs from the last one recorded.
        /// </summary>
        protected virtual void NotifyInkStateJavaPOS(int[] aiCartridgeState,
                        int[] aiLastCartridgeState)
        {
            int[] aiEventType = new int[9];
            for (int iLoopCount = 0; iLoopCount < 9; iLoopCount++)
            {
                aiEventType[iLoopCount] = 48;
            }
            bool bFlagLevelEmpty = false;
            bool bFlagLevelNearEnd = false;
            bool bFlagLevelEndCleaningFinished = false;
            bool bFlagLevelOk = false;
            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                // State 1014 or 1013 maps to 45, 1012 to 47, 1011 to 46 and 0 to 48; other values
                // keep 48 and set no flag.
                switch (aiCartridgeState[iLoopCount])
                {
                    case 1014:
                        aiEventType[iLoopCount] = 45;
                        if (m_aiLastCartridgeEventType[iLoopCount] != aiEventType[iLoopCount])
                        {
                            bFlagLevelEmpty = true;
                        }
                        break;
                    case 1013:
                        aiEventType[iLoopCount] = 45;
                        if (m_aiLastCartridgeEventType[iLoopCount] != aiEventType[iLoopCount])
                        {
                            bFlagLevelEmpty = true;
                        }
                        break;
                    case 1012:
                        aiEventType[iLoopCount] = 47;
                        if (m_aiLastCartridgeEventType[iLoopCount] != aiEventType[iLoopCount])
                        {
                            bFlagLevelEndCleaningFinished = true;
                        }
                        break;
                    // Here the caller's aiCartridgeState array is changed in place: a near-end
                    // reading after an empty state is held at empty (1013 and 45).
                    case 1011:
                        aiEventType[iLoopCount] =
                            46;
                        if (aiLastCartridgeState[iLoopCount] == 1013)
                        {
                            aiCartridgeState[iLoopCount] = 1013;
                            aiEventType[iLoopCount] = 45;
                        }
                        if (m_aiLastCartridgeEventType[iLoopCount] != aiEventType[iLoopCount])
                        {
                            bFlagLevelNearEnd = true;
                        }
                        break;
                    // Likewise, an all-clear reading after empty stays empty, and one after
                    // near-end (1011) stays near-end (46).
                    case 0:
                        aiEventType[iLoopCount] = 48;
                        if (aiLastCartridgeState[iLoopCount] == 1013)
                        {
                            aiCartridgeState[iLoopCount] = 1013;
                            aiEventType[iLoopCount] = 45;
                        }
                        else if (aiLastCartridgeState[iLoopCount] == 1011)
                        {
                            aiCartridgeState[iLoopCount] = 1011;
                            aiEventType[iLoopCount] =
                                46;
                        }
                        if (m_aiLastCartridgeEventType[iLoopCount] != aiEventType[iLoopCount])
                        {
                            bFlagLevelOk = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The priority is empty, then cleaning, then near-end, then OK; if no flag is set,
            // nothing is sent.
            int iEventType = 48;
            if (bFlagLevelEmpty)
            {
                iEventType = 45;
            }
            else if (bFlagLevelEndCleaningFinished)
            {
                iEventType = 47;
            }
            else if (bFlagLevelNearEnd)
            {
                iEventType = 46;
            }
            else if (bFlagLevelOk)
            {
                iEventType = 48;
            }
            else
            {
                return;
            }
            try
            {
                StateEvent objStateEvent = new StateEvent(1,
                             iEventType);
                m_objStateCallBack.UpdateState(objStateEvent, 2);

                // The one chosen event type is recorded as the last type for every cartridge, not
                // each cartridge's own type.
                for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
                {
                    m_aiLastCartridgeEventType[iLoopCount] = iEventType;
                }

            }
            catch (IllegalParameterException)
            {
            }
        }

        /// <summary>
        /// Sends one event per cartridge whose type is not 48 and has changed. When no cartridge
        /// has a problem, it sends a single 48 event on every call, including repeats.
        /// </summary>
        protected virtual void NotifyInkStateOPOS(int[] aiLastCartridgeState)
        {
            int[] aiEventType = new int[9];
            for (int iLoopCount = 0; iLoopCount < 9; iLoopCount++)
            {
                aiEventType[iLoopCount] = 48;
            }
            bool bFlagLevelNoError = true;
            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                switch (m_aiCartridgeState[iLoopCount])
                {
                    case 1014:
                        aiEventType[iLoopCount] =
                            45;
                        break;
                    case 1013:
                        aiEventType[iLoopCount] =
                            45;
                        break;
                    case 1012:
                        aiEventType[iLoopCount] = 47;
                        break;
                    case 1011:
                        aiEventType[iLoopCount] =
                            46;
                        // Latching applies only while the cover flag is true: a near-end reading
                        // after empty is written back into m_aiCartridgeState as 1013 with event
                        // 45.
                        if (aiLastCartridgeState[iLoopCount] == 1013
                            && GetCoverStatus())
                        {
                            m_aiCartridgeState[iLoopCount] = 1013;
                            aiEventType[iLoopCount] =
                                45;
                        }
                        break;
                    case 0:
                        aiEventType[iLoopCount] = 48;
                        if (aiLastCartridgeState[iLoopCount] == 1013
                            && GetCoverStatus())
                        {
                            m_aiCartridgeState[iLoopCount] = 1013;
                            aiEventType[iLoopCount] =
                                45;
                        }
                        else if (aiLastCartridgeState[iLoopCount] == 1011
                            && GetCoverStatus())
                        {
                            m_aiCartridgeState[iLoopCount] = 1011;
                            aiEventType[iLoopCount] =
                                46;
                        }
                        break;
                    default:
                        break;
                }
            }
            // The cover flag is reset after the state pass, so a false value suppresses latching
            // for one notification only.
            SetCoverStatus(true);
            for (int iLoopCount = 0; iLoopCount <= m_iEndIndex; iLoopCount++)
            {
                // Any problem event clears the no-error flag, even one that is not resent because
                // it matches the last type.
                if (aiEventType[iLoopCount] != 48)
                {
                    // With last types [45,48] and new types [45,46], only the 46 for cartridge 1
                    // is sent.
                    if (m_objStateCallBack != null
                        && m_aiLastCartridgeEventType[iLoopCount] != aiEventType[iLoopCount])
                    {
                        StateEvent objStateEvent = new StateEvent(1,
                                     aiEventType[iLoopCount]);
                        try
                        {
                            m_objStateCallBack.UpdateState(objStateEvent,
                                2);
                        }
                        catch (IllegalParameterException)
                        {
                            // If the callback throws, the pass stops at once: later cartridges are
                            // not notified, their last types are not updated, and no 48 event is
                            // sent.
                            return;
                        }
                    }
                    bFlagLevelNoError = false;
                }
                // The last type is recorded even when no callback is set, so adding one later does
                // not replay existing states.
                m_aiLastCartridgeEventType[iLoopCount] =
                    aiEventType[iLoopCount];
            }
            if (bFlagLevelNoError && m_objStateCallBack != null)
            {
                StateEvent objStateEvent = new StateEvent(1,
                           48);
                try
                {
                    m_objStateCallBack.UpdateState(objStateEvent, 2);
                }
                catch (IllegalParameterException)
                {
                }
            }
        }

        /// <summary>
        /// Reads the high byte of the word. Bit 0x04 means not mounted (1014), 0x02 empty (1013),
        /// 0x20 cleaning (1012) and 0x01 near end (1011), checked in that priority order. For
        /// 0x0300 the high byte is 0x03, so both empty and near end are set and 1013 is returned.
        /// </summary>
        protected virtual int AnalyzePrimaryInkASB(int iInkASB)
        {
            lock (this)
            {
                int iPrimaryInkStatus = 0;
                int iUpperByte = -1;
                iUpperByte = (iInkASB & 0xFF00)
                    >> 8;
                bool bInkNotMount = ((iUpperByte & 0x04)
                    == 0 ? false : true);
                bool bInkEmpty = ((iUpperByte & 0x02)
                    == 0 ? false : true);
                bool bInkEndClean = ((iUpperByte & 0x20)
                    == 0 ? false : true);
                bool bInkNearEnd = ((iUpperByte & 0x01)
                    == 0 ? false : true);
                // With none of the four bits set, the state is 0.
                bool bNoInfo = (!bInkNotMount && !bInkEmpty && !bInkEndClean && !bInkNearEnd);
                if (bNoInfo)
                {
                    iPrimaryInkStatus = 0;
                }
                else if (bInkNotMount)
                {
                    iPrimaryInkStatus = 1014;
                }
                else if (bInkEmpty)
                {
                    iPrimaryInkStatus = 1013;
                }
                else if (bInkEndClean)
                {
                    iPrimaryInkStatus = 1012;
                }
                else if (bInkNearEnd)
                {
                    iPrimaryInkStatus = 1011;
                }

                return iPrimaryInkStatus;

            }
        }

        /// <summary>
        /// Uses the high byte for not-mounted (0x08) and cleaning (0x20), and the low byte for
        /// empty (0x02) and near end (0x01). For 0x2001 the result is cleaning (1012), even though
        /// the low byte also signals near end.
        /// </summary>
        protected virtual int AnalyzeCustom1InkASB(int iInkASB)
        {
            lock (this)
            {
                int iCustom1InkStatus = 0;
                int iUpperByte = -1;
                int iLowerByte = -1;
                iUpperByte = (iInkASB & 0xFF00)
                             >> 8;
                iLowerByte = (iInkASB & 0xFF);
                bool bInkNotMount = ((iUpperByte & 0x08) == 0 ?
                        false : true);
                bool bInkEmpty = ((iLowerByte & 0x02)
                            == 0 ? false : true);
                // Cleaning reads the same 0x20 high-byte bit as the primary decoder, so both
                // cartridges report cleaning together.
                bool bInkEndClean = ((iUpperByte & 0x20)
                            == 0 ? false : true);
                bool bInkNearEnd = ((iLowerByte & 0x01)
                            == 0 ? false : true);
                bool bNoInfo = (!bInkNotMount && !bInkEmpty && !bInkEndClean && !bInkNearEnd);
                if (bNoInfo)
                {
                    iCustom1InkStatus = 0;
                }
                if (bInkNotMount)
                {
                    iCustom1InkStatus = 1014;
                }
                else if (bInkEmpty)
                {
                    iCustom1InkStatus = 1013;
                }
                else if (bInkEndClean)
                {
                    iCustom1InkStatus = 1012;
                }
                else if (bInkNearEnd)
                {
                    iCustom1InkStatus = 1011;
                }
                return iCustom1InkStatus;
            }
        }
    }
}
