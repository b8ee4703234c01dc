/*
 * Tracks the ink state of up to nine cartridges and turns it into state events and print-blocking
 * exceptions, though only the first two cartridges are ever decoded from the status word.
 * SetPrinterCapStruct must run first, because it stores the capability struct and sets
 * m_iEndIndex, the last cartridge index every loop visits. AnalyzeInkASB and CheckDetailsOfInkASB
 * both read that struct. AnalyzeInkASB decodes the status word through AnalyzePrimaryInkASB and
 * AnalyzeCustom1InkASB into m_aiCartridgeState, then NotifyInkStateOPOS reports changes through
 * the callback registered by AddStateCallback. ConfirmCondition and CheckDetailsOfInkASB check the
 * stored or freshly decoded states and throw a PrinterStateException whose code depends on the
 * station, while m_aiLastCartridgeEventType keeps unchanged states from raising repeat events.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
    using jp.co.mivolix.upos.core.v1_14_0001m.pntr;

    /// <summary>
    /// Management of ink state of the printer. (Common processing)
    /// </summary>
    public class CommonInkState : BaseInkState
    {
        /// <summary>
        /// Last notified event type of each cartridge.
        /// </summary>
        protected int[] m_aiLastCartridgeEventType = new int[9];

        /// <summary>
        /// State of each cartridge.
        /// </summary>
        protected int[] m_aiCartridgeState = new int[9];

        /// <summary>
        /// Series of operations of ink cartridge replacement is completed.
        /// </summary>
        protected volatile bool m_bCoverStatus = true;

        /// <summary>
        /// This member is the ending index.
        /// </summary>
        protected int m_iEndIndex;

        /// <summary>
        /// Event notification interface to be supplied from PrinterService.
        /// </summary>
        protected StateCallback m_objStateCallBack;

        /// <summary>
        /// Structure for setting / valid receipt station capacitance.
        /// </summary>
        protected PrinterStateCapStruct m_PrinterStateCapStruct;

        /// <summary>
        /// Initialize an instance of the CommonInkState class.
        /// </summary>
        public CommonInkState()
        {
            // Starts every cartridge at 0, the state the Analyze methods return when none of their
            // tested bits is set.
            for (int i = 0; i < 9; i++)
            {
                this.m_aiLastCartridgeEventType[i] = 0;
                this.m_aiCartridgeState[i] = 0;
            }
        }

        /// <summary>
        /// Set printer capability structure.
        /// </summary>
        /// <param name="objCapStruct">Structure for setting / valid receipt station capacitance.</param>
        public virtual void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
        {
            // The lock serializes this method with AnalyzeInkASB, which reads m_iEndIndex and the
            // struct under the same lock.
            lock (this)
            {
                int iCartridgeNumber = 1;

                // A null struct is rejected before anything is stored, so any previous struct and
                // end index stay in place.
                if (objCapStruct == null)
                {
                    throw new uposcommon.IllegalParameterException(1004, "objCapStruct");
                }

                this.m_PrinterStateCapStruct = objCapStruct;

                // Get number of cartridges
                iCartridgeNumber = this.m_PrinterStateCapStruct.GetCartridgeNumber();
                // Counts outside 1 to 9 fall back to index 0, which keeps every loop inside the
                // nine-element arrays. For example, a count of 2 gives m_iEndIndex 1, and a count
                // of 12 or 0 gives 0.
                if ((iCartridgeNumber > 0) && (iCartridgeNumber <= 9))
                {
                    this.m_iEndIndex = iCartridgeNumber - 1;
                }
                else
                {
                    this.m_iEndIndex = 0;
                }
            }
        }

        /// <summary>
        /// Get printer state structure.
        /// </summary>
        /// <returns>Printer state structure.</returns>
        public virtual PrinterStateInkStruct GetPrinterInkStruct()
        {
            // Copies the stored states for indices 0 to m_iEndIndex into a new struct. It takes no
            // lock.
            PrinterStateInkStruct printerState = new PrinterStateInkStruct();
            // If SetInkCartridgeState throws IllegalParameterException, the loop ends there and
            // the struct is returned holding only the states set before that index.
            try
            {
                for (int i = 0; i <= this.m_iEndIndex; i++)
                {
                    printerState.SetInkCartridgeState(i, this.m_aiCartridgeState[i]);
                }
            }
            catch (uposcommon.IllegalParameterException)
            {
            }

            return printerState;
        }

        /// <summary>
        /// Set the replacement completion flag in the cartridge cover open or close.
        /// </summary>
        /// <param name="bCoverStatus">Set replacement completion flag. true : replacement done, false : replacement not done.</param>
        public virtual void SetCoverStatus(bool bCoverStatus)
        {
            // Writes only when the value differs; either way, the flag ends up equal to
            // bCoverStatus.
            if (this.m_bCoverStatus == bCoverStatus)
            {
                return;
            }

            this.m_bCoverStatus = bCoverStatus;
        }

        /// <summary>
        /// Get the replacement completion flag in the cartridge cover open or close.
        /// </summary>
        /// <returns>Get replacement completion flag. true : replacement done, false : replacement not done.</returns>
        protected virtual bool GetCoverStatus()
        {
            // Read by NotifyInkStateOPOS to decide whether a cartridge that was at 1013 keeps that
            // state.
            return this.m_bCoverStatus;
        }

        /// <summary>
        /// Check printer state.
        /// </summary>
        /// <param name="iStation">Station index.</param>
        /// <returns>No return value.</returns>
        public virtual void ConfirmCondition(int iStation)
        {
            // Checks the stored states without decoding anything new and throws on the first
            // matching condition. It returns normally when no cartridge is at 1012, 1013 or 1014.
            // The loops work on a local copy, so they see a single snapshot.
            int[] aiCartridgeState = new int[9];
            bool isCoverOpen = false;
            bool isReplaceCartridge = false;
            bool isCleaning = false;
            int errorCode = 0;

            for (int i = 0; i < 9; i++)
            {
                aiCartridgeState[i] = 0;
            }

            isCoverOpen = false;
            isReplaceCartridge = false;
            isCleaning = false;

            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                aiCartridgeState[i] = this.m_aiCartridgeState[i];
            }

            // Gathers flags across all cartridges; one cartridge in a state is enough to set the
            // matching flag.
            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                switch (aiCartridgeState[i])
                {
                    case 1014:
                        isCoverOpen = true;
                        break;
                    case 1013:
                        isReplaceCartridge = true;
                        break;
                    case 1012:
                        isCleaning = true;
                        break;
                    default:
                        break;
                }
            }

            errorCode = 0;
            // The checks run in a fixed order, so 1014 outranks 1013, which in turn outranks 1012.
            // For example, with cartridge 0 at 1013 and cartridge 1 at 1014, the exception carries
            // the code from this block.
            if (isCoverOpen)
            {
                // Station 2 gives 208, station 0 gives 211 and station 1 gives 214. Any other
                // station gets the same code as station 0.
                switch (iStation)
                {
                    case 2:
                        errorCode = 208;
                        break;
                    case 0:
                        errorCode = 211;
                        break;
                    case 1:
                        errorCode = 214;
                        break;
                    default:
                        errorCode = 211;
                        break;
                }

                throw new PrinterStateException(errorCode, "Ink cartridge is not mounted.");
            }

            if (isReplaceCartridge)
            {
                // Uses the same station mapping one code higher: station 2 gives 209, station 0
                // and unknown stations give 212, and station 1 gives 215.
                switch (iStation)
                {
                    case 2:
                        errorCode = 209;
                        break;
                    case 0:
                        errorCode = 212;
                        break;
                    case 1:
                        errorCode = 215;
                        break;
                    default:
                        errorCode = 212;
                        break;
                }

                throw new PrinterStateException(errorCode, "Replace Ink cartridge.");
            }

            if (isCleaning)
            {
                // Station 2 gives 210, station 0 and unknown stations give 213, and station 1
                // gives 216.
                switch (iStation)
                {
                    case 2:
                        errorCode = 210;
                        break;
                    case 0:
                        errorCode = 213;
                        break;
                    case 1:
                        errorCode = 216;
                        break;
                    default:
                        errorCode = 213;
                        break;
                }

                throw new PrinterStateException(errorCode, "Ink head is under cleaning.");
            }
        }

        /// <summary>
        /// Interpretation of ink status.
        /// </summary>
        /// <param name="iInkASB">Ink ASB status.</param>
        /// <param name="iStationIndex">Station index.</param>
        /// <returns>No return value.</returns>
        public virtual void CheckDetailsOfInkASB(int iInkASB, int iStationIndex)
        {
            // Decodes the status word like AnalyzeInkASB and stores the result, but sends no
            // event. Instead it throws like ConfirmCondition, using iStationIndex to pick the
            // code. It takes no lock.
            int[] aiCartridgeState = new int[9];
            bool isCoverOpen = false;
            bool isReplaceCartridge = false;
            bool isCleaning = false;
            int errorCode = 0;

            for (int i = 0; i < 9; i++)
            {
                aiCartridgeState[i] = 0;
            }

            isCoverOpen = false;
            isReplaceCartridge = false;
            isCleaning = false;

            // A cartridge count of 0 or less returns before anything is stored or checked. A count
            // above 9 still decodes cartridge 0, because m_iEndIndex was set to 0.
            if (this.m_PrinterStateCapStruct.GetCartridgeNumber() > 0)
            {
                aiCartridgeState[0] = this.AnalyzePrimaryInkASB(iInkASB);

                // Only cartridges 0 and 1 are decoded. Indices from 2 upward keep 0 in the local
                // array, and where they fall within m_iEndIndex they overwrite the stored state
                // with 0.
                if (this.m_iEndIndex >= 1)
                {
                    aiCartridgeState[1] = this.AnalyzeCustom1InkASB(iInkASB);
                }
            }
            else
            {
                return;
            }

            // The new states are stored before any exception is thrown, so m_aiCartridgeState is
            // updated even when a throw follows.
            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                this.m_aiCartridgeState[i] = aiCartridgeState[i];
            }

            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                switch (aiCartridgeState[i])
                {
                    case 1014:
                        isCoverOpen = true;
                        break;
                    case 1013:
                        isReplaceCartridge = true;
                        break;
                    case 1012:
                        isCleaning = true;
                        break;
                    default:
                        break;
                }
            }

            errorCode = 0;
            // Uses the same order and codes as ConfirmCondition: 1014 first, then 1013, then 1012.
            // For example, iStationIndex 1 with a cartridge at 1014 throws code 214.
            if (isCoverOpen)
            {
                switch (iStationIndex)
                {
                    case 2:
                        errorCode = 208;
                        break;
                    case 0:
                        errorCode = 211;
                        break;
                    case 1:
                        errorCode = 214;
                        break;
                    default:
                        errorCode = 211;
                        break;
                }

                throw new PrinterStateException(errorCode, "Ink cartridge is not mounted.");
            }

            if (isReplaceCartridge)
            {
                switch (iStationIndex)
                {
                    case 2:
                        errorCode = 209;
                        break;
                    case 0:
                        errorCode = 212;
                        break;
                    case 1:
                        errorCode = 215;
                        break;
                    default:
                        errorCode = 212;
                        break;
                }

                throw new PrinterStateException(errorCode, "Replace Ink cartridge.");
            }

            if (isCleaning)
            {
                switch (iStationIndex)
                {
                    case 2:
                        errorCode = 210;
                        break;
                    case 0:
                        errorCode = 213;
                        break;
                    case 1:
                        errorCode = 216;
                        break;
                    default:
                        errorCode = 213;
                        break;
                }

                throw new PrinterStateException(errorCode, "Ink head is under cleaning.");
            }
        }

        /// <summary>
        /// Register state event notification interface.
        /// </summary>
        /// <param name="objCallback">Event notification interface to be supplied from PrinterService.</param>
        /// <returns>No return value.</returns>
        public virtual void AddStateCallback(StateCallback objCallback)
        {
            // Only one callback is kept; a second call replaces the first.
            lock (this)
            {
                if (objCallback == null)
                {
                    throw new uposcommon.IllegalParameterException(1004, "objCallback");
                }

                this.m_objStateCallBack = objCallback;
            }
        }

        /// <summary>
        /// Destroy the state event notification interface.
        /// </summary>
        /// <param name="objCallback">Event notification interface to be supplied from PrinterService.</param>
        /// <returns>No return value.</returns>
        public virtual void RemoveStateCallback(StateCallback objCallback)
        {
            lock (this)
            {
                // Clears whatever callback is registered without comparing it to objCallback.
                this.m_objStateCallBack = null;
            }
        }

        /// <summary>
        /// ASB analysed by notification ink state.
        /// </summary>
        /// <param name="iInkASB">Ink ASB status.</param>
        /// <returns>No return value.</returns>
        public virtual void AnalyzeInkASB(int iInkASB)
        {
            // Decodes the status word, stores the result and reports it through
            // NotifyInkStateOPOS, all under one lock so the previous and new states come from a
            // single step. The Analyze helpers take the same lock again, which works because the
            // lock is reentrant.
            lock (this)
            {
                int[] aiCartridgeState = new int[9];
                int[] aiLastCartridgeState = new int[9];

                for (int i = 0; i < 9; i++)
                {
                    aiCartridgeState[i] = 0;
                    aiLastCartridgeState[i] = 0;
                }

                // Keeps the states from before this decode, because NotifyInkStateOPOS needs them
                // to carry 1013 or 1011 forward.
                for (int i = 0; i <= this.m_iEndIndex; i++)
                {
                    aiLastCartridgeState[i] = this.m_aiCartridgeState[i];
                }

                // With no cartridges, the method returns without storing or notifying anything.
                if (this.m_PrinterStateCapStruct.GetCartridgeNumber() > 0)
                {
                    aiCartridgeState[0] = this.AnalyzePrimaryInkASB(iInkASB);

                    if (this.m_iEndIndex >= 1)
                    {
                        aiCartridgeState[1] = this.AnalyzeCustom1InkASB(iInkASB);
                    }
                }
                else
                {
                    return;
                }

                for (int i = 0; i <= this.m_iEndIndex; i++)
                {
                    this.m_aiCartridgeState[i] = aiCartridgeState[i];
                }

                // Only the previous states are passed. The new states are read from
                // m_aiCartridgeState, which this call may rewrite.
                this.NotifyInkStateOPOS(aiLastCartridgeState);
            }
        }

        /// <summary>
        /// Notifies JavaPOS that the state of the printer's ink status has changed.
        /// </summary>
        /// <param name="aiCartridgeState">Printer ink state structure.</param>
        /// <param name="aiLastCartridgeState">The last printer ink state structure.</param>
        protected virtual void NotifyInkStateJavaPOS(int[] aiCartridgeState, int[] aiLastCartridgeState)
        {
            // Collapses all cartridges into one event. Each cartridge state maps to an event type:
            // 1014 and 1013 map to 45, 1012 to 47, 1011 to 46 and 0 to 48. A flag is raised only
            // when that type differs from the type last reported for the cartridge.
            int[] aiCartridgeEventType = new int[9];
            bool isCartridgeLowerEventType = false;
            bool isCartridgeNearEmptyEventType = false;
            bool isCartridgeReplacedEventType = false;
            bool isCartridgeRegularEventType = false;
            int iPrimaryEventType = 0x30;

            for (int i = 0; i < 9; i++)
            {
                aiCartridgeEventType[i] = 0x30;
            }

            isCartridgeLowerEventType = false;
            isCartridgeNearEmptyEventType = false;
            isCartridgeReplacedEventType = false;
            isCartridgeRegularEventType = false;

            // When a previous 1013 or 1011 is carried forward, the value is written back into the
            // caller's aiCartridgeState, so the caller's array changes.
            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                switch (aiCartridgeState[i])
                {
                    case 1014:
                        aiCartridgeEventType[i] = 45;
                        if (this.m_aiLastCartridgeEventType[i] == aiCartridgeEventType[i])
                        {
                            break;
                        }

                        isCartridgeLowerEventType = true;
                        break;
                    case 1013:
                        aiCartridgeEventType[i] = 45;
                        if (this.m_aiLastCartridgeEventType[i] == aiCartridgeEventType[i])
                        {
                            break;
                        }

                        isCartridgeLowerEventType = true;
                        break;
                    case 1012:
                        aiCartridgeEventType[i] = 47;
                        if (this.m_aiLastCartridgeEventType[i] == aiCartridgeEventType[i])
                        {
                            break;
                        }

                        isCartridgeNearEmptyEventType = true;
                        break;
                    case 1011:
                        aiCartridgeEventType[i] = 46;
                        // A cartridge moving from 1013 to 1011 is kept at 1013 with event 45. Here
                        // the cover flag is not consulted.
                        if (aiLastCartridgeState[i] == 1013)
                        {
                            aiCartridgeState[i] = 1013;
                            aiCartridgeEventType[i] = 45;
                        }

                        if (this.m_aiLastCartridgeEventType[i] == aiCartridgeEventType[i])
                        {
                            break;
                        }

                        isCartridgeReplacedEventType = true;
                        break;
                    case 0:
                        aiCartridgeEventType[i] = 48;
                        // When the new state is 0, a previous 1013 stays 1013 and a previous 1011
                        // stays 1011. For example, a previous 1011 with a new 0 gives event 46.
                        if (aiLastCartridgeState[i] == 1013)
                        {
                            aiCartridgeState[i] = 1013;
                            aiCartridgeEventType[i] = 45;
                        }
                        else if (aiLastCartridgeState[i] == 1011)
                        {
                            aiCartridgeState[i] = 1011;
                            aiCartridgeEventType[i] = 46;
                        }

                        if (this.m_aiLastCartridgeEventType[i] == aiCartridgeEventType[i])
                        {
                            break;
                        }

                        isCartridgeRegularEventType = true;
                        break;
                    default:
                        break;
                }
            }

            // Chooses one event by priority: 45, then 47, then 46, then 48. If no cartridge
            // changed, nothing is sent.
            iPrimaryEventType = 0x30;
            if (isCartridgeLowerEventType)
            {
                iPrimaryEventType = 45;
            }
            else if (isCartridgeNearEmptyEventType)
            {
                iPrimaryEventType = 47;
            }
            else if (isCartridgeReplacedEventType)
            {
                iPrimaryEventType = 46;
            }
            else if (isCartridgeRegularEventType)
            {
                iPrimaryEventType = 48;
            }
            else
            {
                return;
            }

            // An IllegalParameterException from the callback is swallowed and the last types stay
            // unchanged, so the same change is tried again on the next call.
            try
            {
                StateEvent stateEvent = new StateEvent(1, iPrimaryEventType);
                this.m_objStateCallBack.UpdateState(stateEvent, 2);

                // After a successful send, every cartridge records the single primary type rather
                // than its own type, so the next comparison is made against that value.
                for (int i = 0; i <= this.m_iEndIndex; i++)
                {
                    this.m_aiLastCartridgeEventType[i] = iPrimaryEventType;
                }
            }
            catch (uposcommon.IllegalParameterException)
            {
            }
        }

        /// <summary>
        /// Notifies that the OPOS has changed the state of the printer's ink state.
        /// </summary>
        /// <param name="aiLastCartridgeState">Printer ink state structure.</param>
        protected virtual void NotifyInkStateOPOS(int[] aiLastCartridgeState)
        {
            // Sends one event per cartridge whose event type changed, rather than one combined
            // event. Event types start at 0x30, which is kept for any state outside the five
            // handled values.
            int[] aiCartridgeEventType = new int[9];
            bool isNotUpdatedState = true;

            for (int i = 0; i < 9; i++)
            {
                aiCartridgeEventType[i] = 0x30;
            }

            isNotUpdatedState = true;
            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                switch (this.m_aiCartridgeState[i])
                {
                    case 1014:
                        aiCartridgeEventType[i] = 45;
                        break;
                    case 1013:
                        aiCartridgeEventType[i] = 45;
                        break;
                    case 1012:
                        aiCartridgeEventType[i] = 47;
                        break;
                    case 1011:
                        aiCartridgeEventType[i] = 46;
                        // A move from 1013 to 1011 while the cover flag is true keeps the stored
                        // state at 1013 with event 45. For example, a decoded 1011 after 1013
                        // leaves m_aiCartridgeState at 1013, and no event is sent if 45 was
                        // already reported.
                        if (aiLastCartridgeState[i] == 1013
                            && this.GetCoverStatus())
                        {
                            this.m_aiCartridgeState[i] = 1013;
                            aiCartridgeEventType[i] = 45;
                        }

                        break;
                    case 0:
                        aiCartridgeEventType[i] = 48;
                        // When the new state is 0 and the cover flag is true, a previous 1013 or
                        // 1011 is carried forward. With the flag false, the cartridge drops to 0
                        // and gets event 48.
                        if (aiLastCartridgeState[i] == 1013
                            && this.GetCoverStatus())
                        {
                            this.m_aiCartridgeState[i] = 1013;
                            aiCartridgeEventType[i] = 45;
                        }
                        else if (aiLastCartridgeState[i] == 1011
                            && this.GetCoverStatus())
                        {
                            this.m_aiCartridgeState[i] = 1011;
                            aiCartridgeEventType[i] = 46;
                        }

                        break;
                    default:
                        break;
                }
            }

            // Resets the flag after every pass, so a false value set through SetCoverStatus
            // affects only the next notification.
            this.SetCoverStatus(true);
            for (int i = 0; i <= this.m_iEndIndex; i++)
            {
                // Any handled cartridge counts as updated, even when no event is sent because its
                // type matches the last one.
                if (aiCartridgeEventType[i] != 0x30)
                {
                    // With no callback registered, the event is skipped but its type is still
                    // recorded below, so registering a callback later does not replay it.
                    if (this.m_objStateCallBack != null
                        && this.m_aiLastCartridgeEventType[i] != aiCartridgeEventType[i])
                    {
                        StateEvent stateEvent = new StateEvent(1, aiCartridgeEventType[i]);
                        try
                        {
                            this.m_objStateCallBack.UpdateState(stateEvent, 2);
                        }
                        catch (uposcommon.IllegalParameterException)
                        {
                            // Returns at once, so this cartridge and all later ones keep their
                            // previous last types, and the fallback event is not sent.
                            return;
                        }
                    }

                    isNotUpdatedState = false;
                }

                // Recorded for every visited cartridge, including 0x30 for an unhandled state.
                this.m_aiLastCartridgeEventType[i] = aiCartridgeEventType[i];
            }

            // A single 0x30 event is sent only when every visited cartridge kept 0x30. Nothing
            // compares it to earlier events, so it is sent again on every such call.
            if (isNotUpdatedState && this.m_objStateCallBack != null)
            {
                StateEvent stateEvent = new StateEvent(1, 0x30);
                try
                {
                    this.m_objStateCallBack.UpdateState(stateEvent, 2);
                }
                catch (uposcommon.IllegalParameterException)
                {
                }
            }
        }

        /// <summary>
        /// Analyze ink replacement status from Ink ASB.
        /// </summary>
        /// <param name="iInkASB">Ink ASB status.</param>
        /// <returns>Ink replacement status / Printer status.</returns>
        protected virtual int AnalyzePrimaryInkASB(int iInkASB)
        {
            // Execution lock
            lock (this)
            {
                // Uses only bits 8 to 15 of the status word, shifted down. For example, 0x0400
                // gives 0x04 and returns 1014, and 0x0300 gives 0x03, which sets both 0x02 and
                // 0x01 and returns 1013 because earlier checks win.
                int iPrimaryInkState = 0;
                int iTemp = (iInkASB & 0xFF00) >> 8;
                bool isEmpty = (iTemp & 0x04) != 0;
                bool isLower = (iTemp & 0x02) != 0;
                bool isError = (iTemp & 0x20) != 0;
                bool isOpen = (iTemp & 0x01) != 0;

                // Precedence follows the else-if order: bit 0x04, then 0x02, then 0x20, then 0x01.
                // When no bit is set, the result is 0.
                if (!(isEmpty | isLower | isError | isOpen))
                {
                    iPrimaryInkState = 0;
                }
                else if (isEmpty)
                {
                    iPrimaryInkState = 1014;
                }
                else if (isLower)
                {
                    iPrimaryInkState = 1013;
                }
                else if (isError)
                {
                    iPrimaryInkState = 1012;
                }
                else if (isOpen)
                {
                    iPrimaryInkState = 1011;
                }

                return iPrimaryInkState;
            }
        }

        /// <summary>
        /// Analyze ink replacement status from Ink ASB.
        /// </summary>
        /// <param name="iInkASB">Ink ASB status.</param>
        /// <returns>Ink replacement status / Printer status.</returns>
        protected virtual int AnalyzeCustom1InkASB(int iInkASB)
        {
            lock (this)
            {
                // Mixes both bytes: bits 0x08 and 0x20 come from the high byte, and bits 0x02 and
                // 0x01 come from the low byte. Bit 0x20 is the same bit AnalyzePrimaryInkASB
                // tests, so when it is set both cartridges give 1012 unless a higher-precedence
                // bit wins.
                int iCustomInkState = 0;
                int cutterFlag = -1;

                int iTemp = (iInkASB & 0xFF00) >> 8;
                cutterFlag = iInkASB & 0xFF;
                bool isEmpty = (iTemp & 0x08) != 0;
                bool isLower = (cutterFlag & 0x02) != 0;
                bool isError = (iTemp & 0x20) != 0;
                bool isOpen = (cutterFlag & 0x01) != 0;

                if (!(isEmpty | isLower | isError | isOpen))
                {
                    iCustomInkState = 0;
                }

                // Uses the same precedence as the primary decode. For example, 0x0803 gives 1014
                // and 0x0003 gives 1013, and with nothing set the initial 0 is returned.
                if (isEmpty)
                {
                    iCustomInkState = 1014;
                }
                else if (isLower)
                {
                    iCustomInkState = 1013;
                }
                else if (isError)
                {
                    iCustomInkState = 1012;
                }
                else if (isOpen)
                {
                    iCustomInkState = 1011;
                }

                return iCustomInkState;
            }
        }
    }
}
