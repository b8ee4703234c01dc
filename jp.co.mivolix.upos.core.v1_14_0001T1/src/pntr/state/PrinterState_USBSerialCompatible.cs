/*
 * Tracks printer power and battery state for a device that can run in a USB-serial-compatible
 * mode, where advanced power reporting is handled as standard reporting. AnalyzePowerState, or its
 * offline-command variant when the capability asks for it, turns a raw power code into a stored
 * power state and calls NotifyPowerState when that state changes. NotifyPowerState and NotifyEvent
 * remap the value per listener through NotifyPowerState_USBSerial, which also writes the mapped
 * value back as the power state. ConfirmOfflineIndependentStation throws a PrinterStateException
 * for the first blocking condition it finds. AnalizeBatteryStatus parses a battery status reply,
 * stores the supply and battery states, and passes what changed to NotifyBatteryState.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	using System;
	using jp.co.mivolix.uposcommon;

	/// <summary>
	/// PrinterState of USBSerialCompatible
	/// </summary>
	public class PrinterState_USBSerialCompatible : CommonPrinterState
	{	        
        #region class member

        /// <summary>
        /// USBSerialCompatible
        /// </summary>
        protected bool m_bUSBSerialCompatible = false;

        /// <summary>Power reporting: none</summary>
        private const int POWER_REPORTING_NONE = 0;
        /// <summary>Power reporting: standard</summary>
        private const int POWER_REPORTING_STANDARD = 1;
        /// <summary>Power reporting: advanced</summary>
        private const int POWER_REPORTING_ADVANCED = 2;

        /// <summary>Power state: unknown</summary>
        private const int POWER_STATE_UNKNOWN = 0;
        /// <summary>Power state: online</summary>
        private const int POWER_STATE_ONLINE = 2001;
        /// <summary>Power state: off</summary>
        private const int POWER_STATE_OFF = 2002;
        /// <summary>Power state: offline</summary>
        private const int POWER_STATE_OFFLINE = 2003;
        /// <summary>Power state: off or offline</summary>
        private const int POWER_STATE_OFF_OFFLINE = 2004;
        /// <summary>Power code: disconnected</summary>
        private const int PW_DISCONNECTED = 1;

        /// <summary>Notify type: status</summary>
        private const int NOTIFY_TYPE_STATUS = 1;
        /// <summary>Notify type: battery</summary>
        private const int NOTIFY_TYPE_BATTERY = 4;

        #endregion // class member

        /// <summary>
        /// Monitor change to the power state
        /// </summary>
        /// <param name="iPowerState">Power state</param>
        /// <param name="objListener">Listener of sender</param>
		protected override void NotifyPowerState(int iPowerState, UpdateState objListener)
		{
			// This is only given a value inside the reporting branch, and only used there.
			int iMappedPowerState = 0;
			if( m_PrinterStateCapStruct.GetCapPowerReporting() != POWER_REPORTING_NONE)
			{	// reporting available
                // Returns without sending anything when IsNeedNotifyState says no status
                // notification is needed.
                if (IsNeedNotifyState(NOTIFY_TYPE_STATUS) == false)
                {
                    return;
                }

				// A given listener gets the state remapped for it, which also stores the mapped
				// value as the power state. With null, which is what both analyze methods pass,
				// the value goes out unchanged because it was already normalized before the call.
				if(objListener != null)
				{	// notify to calling side if necessary
					iMappedPowerState = NotifyPowerState_USBSerial(iPowerState, objListener);
				} 
				else
				{	
					iMappedPowerState = iPowerState;
				}
				NotifyState( iMappedPowerState, objListener, NOTIFY_TYPE_STATUS );
			}
		}

        /// <summary>
        /// Notify the power state change event to listeners.
        /// </summary>
        /// <param name="objEvent">StateEvent</param>
        /// <param name="iNotifyType">Notify type</param>
        protected override void NotifyEvent(StateEvent objEvent, int iNotifyType)
        {
            // With no listener collection there is nothing to deliver, so no event is built or
            // remapped.
            if (m_vStateListener == null)
            {
                return;
            }

            if (m_vStateListener.Count != 0)
            {
                // The collection is enumerated under a lock on itself. Code that adds or removes
                // listeners must lock the same object to avoid changing it mid-enumeration.
                lock (m_vStateListener)
                {
                    System.Collections.IEnumerator enumState = m_vStateListener.GetEnumerator();
                    int iTypeInHash = 0;
                    UpdateState objUpdateState = null;
                    while (enumState.MoveNext())
                    {
                        // Each listener runs in its own try. An exception, such as a failed lookup
                        // or cast for a listener with no entry in the type table, is swallowed and
                        // the remaining listeners still get the event.
                        try
                        {
                            objUpdateState = (UpdateState)enumState.Current;
                            // The status remap runs before the type-mask check, so even a listener
                            // that is then skipped triggers the mapping and its SetPowerState. The
                            // same event object is reused, so each listener's mapping starts from
                            // the state set for the previous one.
                            if (iNotifyType == NOTIFY_TYPE_STATUS)
                            {
                                objEvent.SetState(NotifyPowerState_USBSerial(objEvent.GetState(), objUpdateState));
                            }
                            // Each listener's entry is a bit mask of notify types. A mask of 5 (1
                            // | 4) receives both status and battery events; a mask of 4 skips
                            // status events, because 1 & 4 == 0.
                            iTypeInHash = (int)m_hListenerNotifyType[objUpdateState];
                            if ((iNotifyType & iTypeInHash) == 0)
                            {
                                continue;
                            }
                            ((UpdateState)enumState.Current)(objEvent);
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Check whether the state can be used to the independence of the printing process.
        /// </summary>
        /// <param name="iStation">Printer station</param>
        protected override void ConfirmOfflineIndependentStation(int iStation)
        {
            // A local copy, so lowering it below never changes the stored capability.
            int CapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
            if (m_bUSBSerialCompatible && CapPowerReporting == POWER_REPORTING_ADVANCED)
            {
                // In compatible mode with advanced reporting, stations 4 or lower and station 6
                // are checked as if reporting were standard, so the power-off check is skipped for
                // them. Station 5 keeps advanced reporting and can still throw 2002.
                if (iStation <= 4 || iStation == 6)
                {
                    CapPowerReporting = POWER_REPORTING_STANDARD;
                }
            }

            // An off power state blocks only under advanced reporting; under standard it is left
            // to the later checks.
            if (POWER_REPORTING_ADVANCED == CapPowerReporting)
            {
                if (POWER_STATE_OFF == m_PrinterStatePropStruct.GetPowerState())
                {
                    throw new PrinterStateException(2002, "The power supply of the device is off.");
                }
            }
            // The checks run in a fixed order and the first match throws. When several conditions
            // hold at once, this order decides which code the caller sees.
            if (true == m_bFirmwareUpdate)
            {
                throw new PrinterStateException(5013, "Rewriting the firmware.");
            }
            if (true == m_bFirmwareProcess)
            {
                throw new PrinterStateException(5014, "The printer is executing firmware process.");
            }
            if (true == m_bInitializing)
            {
                throw new PrinterStateException(5010, "The printer is currently being initialized.");
            }
            // Throws when no status has arrived yet and m_iAsb is still -1. AnalyzePowerState sets
            // m_iAsb to -1 on power off.
            if (false == m_bGotASB && -1 == m_iAsb)
            {
                throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
            }
            // DateTime.Ticks counts 100 ns units, so Ticks / 10000 is milliseconds and 5000L is a
            // 5 second window. If the clear ran at 1000000 ms, a check at 1003000 throws 5011; a
            // check at 1005001 passes and resets the time.
            if (0 != m_lExecuteClearTime)
            {
                if (m_lExecuteClearTime + 5000L > System.DateTime.Now.Ticks / 10000)
                {
                    throw new PrinterStateException(5011, "Deleting the data within the printer.");
                }
                // Resetting to 0 means later calls skip the time comparison until a new clear is
                // recorded.
                m_lExecuteClearTime = 0;
            }
            int iErrorState = m_PrinterStatePropStruct.GetErrorState();
            if (5001 == iErrorState)
            {
                throw new PrinterStateException(5001, "Unrecoverble error.");
            }
            if (5002 == iErrorState)
            {
                throw new PrinterStateException(5002, "Cutter error.");
            }
            // A mechanical error is raised only while the cover is closed; with the cover open,
            // the open-cover error below is reported instead. The message changes to the
            // label-form text when the receipt station reports jam state 1022.
            if (5003 == iErrorState)
            {
                String strMessage = "Mechanical error.";
                if (m_ReceiptState != null && m_ReceiptState.GetPaperJamState() == 1022)
                {
                    strMessage = "The printer is jammed with a label form";
                }
                if (false == m_PrinterStatePropStruct.GetCoverOpen())
                {
                    throw new PrinterStateException(5003, strMessage);
                }
            }
            if (true == m_PrinterStatePropStruct.GetCoverOpen())
            {
                throw new PrinterStateException(201, "The cover is open.");
            }
            // Paper feeding is reported with code 0, not a status constant.
            if (true == m_PrinterStatePropStruct.GetPaperFeed())
            {
                throw new PrinterStateException(0, "Under paper feeding.");
            }
		    // The auto-recoverable error is checked last, so an open cover or a paper feed takes
		    // priority over it.
		    if(5004 == iErrorState)
			{
                throw new PrinterStateException(5004, "Auto-recoverable error.");
			}
        }
		
		/// <summary>
		/// Analyzes the power supply state. 
		/// </summary>
		/// <param name="iPower">Power status code</param>
		public override void AnalyzePowerState(int iPower) 
		{
			int iPowerState = 0;
			// Locking on this serializes analysis of power codes. The offline-command path is also
			// run inside this lock.
			lock(this) 
			{
                // When the offline-command capability is set, that variant does all the work and
                // this method's own mapping is skipped.
                if (true == m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction())
                {
                    AnalyzePowerStateForOfflineCommand(iPower);
                    return;
                }

				iPowerState = iPower;
				// Records the raw code before any mapping; m_iTempPowerState below holds the
				// normalized one.
				m_iLastPowerState = iPower;

				// Power off and disconnect both clear the offline-response and ASB flags.
				// Disconnect (1) returns at once, leaving the stored power state and m_iAsb
				// unchanged; power off also sets m_iAsb to -1 for
				// ConfirmOfflineIndependentStation.
				if(iPowerState == POWER_STATE_OFF || iPowerState == PW_DISCONNECTED) {
					m_bOfflineResponse = false;
					m_bGotASB = false;
					if(iPowerState == PW_DISCONNECTED) {
						return;
					}
					m_iAsb = -1;
				}

				int CapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
                // In compatible mode, advanced reporting is handled exactly like standard
                // reporting for the rest of this method.
                if (m_bUSBSerialCompatible && CapPowerReporting == POWER_REPORTING_ADVANCED)
                {
                    CapPowerReporting = POWER_REPORTING_STANDARD;
                }
				// Standard reporting cannot tell off from offline, so both become OFF_OFFLINE;
				// advanced reporting turns a combined OFF_OFFLINE into OFFLINE. Under standard,
				// 2003 becomes 2004; under advanced, 2004 becomes 2003.
				if(iPowerState == POWER_STATE_OFF || iPowerState == POWER_STATE_OFFLINE) {
					if(CapPowerReporting == POWER_REPORTING_STANDARD) {
						iPowerState = POWER_STATE_OFF_OFFLINE;
					}
				}
				else if(iPowerState == POWER_STATE_OFF_OFFLINE && CapPowerReporting == POWER_REPORTING_ADVANCED) {
					iPowerState = POWER_STATE_OFFLINE;
				}
				// Keeps the normalized state even when the value stored below is forced to
				// unknown.
				m_iTempPowerState = iPowerState;

				// With no power reporting, the stored state is always unknown (0), whatever the
				// device sent.
				if(CapPowerReporting == POWER_REPORTING_NONE) {
					iPowerState = POWER_STATE_UNKNOWN;
				}
				// Only a change is stored and notified, so repeating the same code does nothing.
				if(m_PrinterStatePropStruct.GetPowerState() != iPowerState) {
	
                   bool bOldNotPower = false;
                    if (m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_UNKNOWN)
                    {
                        bOldNotPower = true;
                    }
	
					// While m_bBuzzer is true, offline and off/offline states are neither stored
					// nor notified; other states pass through.
					if(m_bBuzzer == false || (iPowerState != POWER_STATE_OFFLINE && iPowerState != POWER_STATE_OFF_OFFLINE)) {
						try{
							// An IllegalParameterException from the setter is ignored, and the
							// notification below still goes out.
							m_PrinterStatePropStruct.SetPowerState(iPowerState);
						}catch(IllegalParameterException){	// err
						}
					    // A move from unknown to online, or to unknown, is stored without
					    // notifying; any other change is notified. For example, 0→2001 is silent,
					    // 0→2004 notifies, and 2004→2001 notifies.
					    if ((bOldNotPower == false) ||
                            ( iPowerState != POWER_STATE_ONLINE &&
                            iPowerState != POWER_STATE_UNKNOWN) )
                        {
						    NotifyPowerState(iPowerState, null);
					    }
					}
				}
			}
		}

		/// <summary>
		/// Analyzes the power supply state for Offline command
		/// </summary>
		/// <param name="iPower">Power supply status</param>
		protected override void AnalyzePowerStateForOfflineCommand(int iPower) 
		{
			// Uses the same mapping as AnalyzePowerState but takes no lock of its own and does not
			// clear m_bOfflineResponse. When reached from AnalyzePowerState, it runs inside that
			// method's lock.
			int iPowerState = iPower;
			m_iLastPowerState = iPower;

			if(iPowerState == POWER_STATE_OFF || iPowerState == PW_DISCONNECTED) {
				m_bGotASB = false;
				if(iPowerState == PW_DISCONNECTED) {
					return;
				} else {
				    m_iAsb = -1;
                }
			}

			// The same compatible-mode lowering of advanced to standard reporting as in
			// AnalyzePowerState.
			int CapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
            if (m_bUSBSerialCompatible && CapPowerReporting == POWER_REPORTING_ADVANCED)
            {
                CapPowerReporting = POWER_REPORTING_STANDARD;
            }

			// Collapses off and offline exactly as AnalyzePowerState does, so both paths store the
			// same values for the same input.
			if(iPowerState == POWER_STATE_OFF || iPowerState == POWER_STATE_OFFLINE) {
				if(CapPowerReporting == POWER_REPORTING_STANDARD) {
					iPowerState = POWER_STATE_OFF_OFFLINE;
				}
			}
			else if(iPowerState == POWER_STATE_OFF_OFFLINE && CapPowerReporting == POWER_REPORTING_ADVANCED) {
				iPowerState = POWER_STATE_OFFLINE;
			}

			m_iTempPowerState = iPowerState;

			if(CapPowerReporting == POWER_REPORTING_NONE) {
				iPowerState = POWER_STATE_UNKNOWN;
			}

			if(m_PrinterStatePropStruct.GetPowerState() != iPowerState) {
				// Old state was unknown
				bool bOldNotPower = false;
				if(m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_UNKNOWN) {
					bOldNotPower = true;
				}
				
				// In compatible mode, a first move from unknown to OFF_OFFLINE is dropped
				// entirely, so the stored state stays unknown.
				if( m_bUSBSerialCompatible == true && bOldNotPower == true && iPowerState == POWER_STATE_OFF_OFFLINE) {
					return;
				}

				if(m_bBuzzer == false || (iPowerState != POWER_STATE_OFFLINE && iPowerState != POWER_STATE_OFF_OFFLINE)) {
					// Offline states also need CheckNotifyOffline to return true before they are
					// stored and notified; other states pass this test.
					if(CheckNotifyOffline() || (iPowerState != POWER_STATE_OFFLINE && iPowerState != POWER_STATE_OFF_OFFLINE)) {
						try{
							m_PrinterStatePropStruct.SetPowerState(iPowerState);
						}catch(IllegalParameterException){	// err
						}
						if ((bOldNotPower == false) ||
							( iPowerState != POWER_STATE_ONLINE &&
							iPowerState != POWER_STATE_UNKNOWN) )
						{
							// Follows the same rule as AnalyzePowerState: only a move from unknown
							// to online or unknown stays silent.
							NotifyPowerState(iPowerState, null);
						}
					}
				}
			}
		}

        /// <summary>
        /// Set mode of USBSerialCompatible
        /// </summary>
        /// <param name="bSet">Permission status of USBSerialCompatible</param>
        public void SetUsbSerialMode(bool bSet)
        {
            // Takes effect at the next analysis, check or notification; the power state already
            // stored is not re-evaluated.
            m_bUSBSerialCompatible = bSet;
        }

        /// <summary>
        /// Monitor change to the power state
        /// </summary>
        /// <param name="iPowerState">Power state</param>
        /// <param name="objListener">Listener of sender</param>
        /// <returns>Mapped power state</returns>
        protected int NotifyPowerState_USBSerial(int iPowerState, UpdateState objListener)
        {
            // Stays 0 when reporting is none or no status notification is needed, and that 0 is
            // still written as the power state below.
            int iMappedPowerState = 0;

            int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
            // The lowering applies only when the delegate's Target, the instance it is bound to,
            // is a CommonPrinterService. Other listeners receive values mapped at the advanced
            // level.
            if (objListener != null && objListener.Target is CommonPrinterService && m_bUSBSerialCompatible && iCapPowerReporting == POWER_REPORTING_ADVANCED)
            {
                iCapPowerReporting = POWER_REPORTING_STANDARD;
            }
    
            // reporting available
            if (iCapPowerReporting != POWER_REPORTING_NONE && IsNeedNotifyState(NOTIFY_TYPE_STATUS) )
            {
                // Unknown maps to online. Under standard reporting, 2002 and 2003 map to 2004;
                // under advanced, 2004 maps to 2003. Any unlisted code, such as 1, leaves the
                // result 0.
                switch (iPowerState) // POS
                {
                    case POWER_STATE_UNKNOWN:
                        iMappedPowerState = POWER_STATE_ONLINE;
                        break;

                    case POWER_STATE_ONLINE:
                        iMappedPowerState = POWER_STATE_ONLINE;
                        break;

                    case POWER_STATE_OFF:
                        if (iCapPowerReporting == POWER_REPORTING_STANDARD)
                        {
                            iMappedPowerState = POWER_STATE_OFF_OFFLINE;
                        }
                        else
                        {
                            iMappedPowerState = POWER_STATE_OFF;
                        }
                        break;

                    case POWER_STATE_OFFLINE:
                        if (iCapPowerReporting == POWER_REPORTING_STANDARD)
                        {
                            iMappedPowerState = POWER_STATE_OFF_OFFLINE;
                        }
                        else
                        {
                            iMappedPowerState = POWER_STATE_OFFLINE;
                        }
                        break;
                    
                    case POWER_STATE_OFF_OFFLINE:
                        if ( iCapPowerReporting == POWER_REPORTING_ADVANCED)
                        {
                            iMappedPowerState = POWER_STATE_OFFLINE;
                        }
                        else
                        {
                            iMappedPowerState = POWER_STATE_OFF_OFFLINE;
                        }
                        break;
                }
            }

            // The mapped value is also stored as the printer's power state, so remapping for a
            // listener changes what later checks read. A setter rejection is ignored.
            try{
                m_PrinterStatePropStruct.SetPowerState(iMappedPowerState);
            }catch(IllegalParameterException){	// err
                    
            }
            return iMappedPowerState;
        }

        /// <summary>
        /// Anlyze StatusBattery
        /// </summary>
        /// <param name="abyData">Receipt data</param>
        protected virtual void AnalizeBatteryStatus(byte[] abyData)
        {
            // The reply needs at least 4 bytes and a first byte of 55; otherwise it throws 1004
            // naming abyData.
            if (abyData.Length < 4 || 55 != abyData[0])
            {
                throw new IllegalParameterException(1004, "abyData");
            }

            bool bPowerSupply = false;
            bool bBattery = false;

            int iPowerSupplyState = 0;
            int iBatteryState = 0;

            // Byte 2 picks the branch: 48 gives supply 1015 with battery 1021, and 49 gives supply
            // 1016 with byte 3 converted by battery mode. Any other value leaves both states at 0.
            switch (abyData[2])
            {
                case 48:
                    iPowerSupplyState = 1015;
                    iBatteryState = 1021;
                    break;

                case 49:
                    iPowerSupplyState = 1016;
                    // Battery mode 1 uses the mode-2 table; mode 0 and any other value use the
                    // mode-1 table.
                    switch (m_iBatteryMode)
                    {
                        case 0:
                            iBatteryState = ConvertBatteryStatusForBatteryMode1(abyData[3]);
                            break;

                        case 1:
                            iBatteryState = ConvertBatteryStatusForBatteryMode2(abyData[3]);
                            break;

                        default:
                             iBatteryState = ConvertBatteryStatusForBatteryMode1(abyData[3]);
                            break;
                    }
                    break;
            }

            // The change flags compare against the stored values before they are overwritten, so
            // NotifyBatteryState only reports what actually differs.
            if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyState)
            {
                bPowerSupply = true;
            }
            if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryState)
            {
                bBattery = true;
            }

            // A setter rejection is rethrown, so nothing is notified. If the supply setter
            // succeeds and the battery setter throws, the supply state is already updated.
            try
            {
                m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyState);
                m_PrinterStatePropStruct.SetBatteryState(iBatteryState);
            }
            catch (IllegalParameterException)
            {	// err
                throw;
            }
            // A null listener is passed, as the analyze methods do for power notifications.
            NotifyBatteryState(bPowerSupply, bBattery, null);

        }

        /// <summary>
        /// convert BatteryStatus for battery mode 1
        /// </summary>
        /// <param name="byData">Receipt data</param>
        /// <returns> Conbert state </returns>
        protected virtual int ConvertBatteryStatusForBatteryMode1(byte byData)
        {
            // Maps byte 3 from 54 down to 48 onto successive states. An unlisted byte gives 0, the
            // same as 54.
            int iConvertData = 0;            
            switch (byData)
            {
                case 54:
                    iConvertData = 0;
                    break;
                case 53:
                    iConvertData = 1210;
                    break;
                case 52:
                    iConvertData = 1017;
                    break;
                case 51:
                    iConvertData = 1211;
                    break;
                case 50:
                    iConvertData = 1212;
                    break;
                case 49:
                    iConvertData = 1018;
                    break;
                case 48:
                    iConvertData = 1019;
                    break;
            }

            return iConvertData;
        }

        /// <summary>
        /// convert BatteryStatus for battery mode 2
        /// </summary>
        /// <param name="byData">Receipt data</param>
		/// <returns>Convert state</returns>
        protected virtual int ConvertBatteryStatusForBatteryMode2(byte byData)
        {
            // This table is shifted one step from mode 1: byte 53 gives 1017 here but 1210 in mode
            // 1. Bytes 49 and 48 both give 1019, and 1210 never results.
            int iConvertData = 0;
            switch (byData)
            {
                case 54:
                    iConvertData = 0;
                    break;
                case 53:
                    iConvertData = 1017;
                    break;
                case 52:
                    iConvertData = 1211;
                    break;
                case 51:
                    iConvertData = 1212;
                    break;
                case 50:
                    iConvertData = 1018;
                    break;
                case 49:
                    iConvertData = 1019;
                    break;
                case 48:
                    iConvertData = 1019;
                    break;
            }

            return iConvertData;
        }

        /// <summary>
        /// Notify the power supply state and the battery power state. (StatusBattery)
        /// </summary>
        /// <param name="bPowerSupply">status of Power supply change flag true :change false : no change </param>
        /// <param name="bBattery">status of Battery change flag true :change false : no change</param>
        /// <param name="objListener">objListener</param>
        protected virtual void NotifyBatteryState(bool bPowerSupply, bool bBattery, UpdateState objListener)
        {
            // reporting available
            if (IsNeedNotifyState(NOTIFY_TYPE_BATTERY))
            {
                // Reads back the stored values rather than taking parameters, so this must run
                // after the setters in AnalizeBatteryStatus.
                int iPowerSupplyState = m_PrinterStatePropStruct.GetPowerSupplyState();
                int iBatteryState = m_PrinterStatePropStruct.GetBatteryState();
                // A supply change sends 100001 for 1015 or 100002 for 1016; other values send
                // nothing. With both flags set, the supply event goes out before the battery
                // event.
                if (bPowerSupply == true)
                {
                    switch (iPowerSupplyState) // POS
                    {
                        case 1015:
                            NotifyState(100001, objListener, NOTIFY_TYPE_BATTERY);
                            break;

                        case 1016:
                            NotifyState(100002, objListener, NOTIFY_TYPE_BATTERY);
                            break;
                    }
                }

                if (bBattery == true) {
                    // Battery-level events go out only when supply is 1016, except 1021, which
                    // needs supply 1015, and 1020, which is sent regardless of supply. Battery
                    // 1018 with supply 1016 sends 100005; with supply 1015 it sends nothing.
                    switch (iBatteryState)	// POS
                    {
                        case 0:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100003, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1210:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100009, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1017:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100004, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1211:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100010, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1212:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100011, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1018:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100005, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1019:
                            if (iPowerSupplyState == 1016)
                            {
                                NotifyState(100006, objListener, NOTIFY_TYPE_BATTERY);
                            }
                            break;

                        case 1020:
                            NotifyState(100008, objListener, NOTIFY_TYPE_BATTERY);
                            break;

                        case 1021:
                            if (iPowerSupplyState == 1015)
                            {
                                NotifyState(100007, objListener, NOTIFY_TYPE_BATTERY);
                            }
                              break;
                    }
                }
            }
        }

	} // PrinterState_USBSerialCompatible
} // namespace
