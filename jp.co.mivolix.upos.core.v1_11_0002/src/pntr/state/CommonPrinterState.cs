/*
 * Keeps the combined status of a multi-station printer. Raw status arrives through AnalyzeASB,
 * AnalyzeExtASB, AnalyzeInkASB, AnalyzePowerState and Analyze37Header, is decoded into the shared
 * PrinterStatePropStruct, and is forwarded to per-station state objects that Initialize builds by
 * reflection. This object registers itself as each station's callback, and UpdateState relays
 * station events. Status changes go to registered UpdateState delegates, whose bit masks pick the
 * categories each one receives. ConfirmCondition and ConfirmOffline check the stored status before
 * output and throw a PrinterStateException coded for the first blocking condition. Initialize must
 * finish before status arrives, because it creates the structs that analysis and notification
 * write to.
 */
using System;
using System.Threading;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// Public methods that change shared state lock on this instance, and listener dispatch also
	/// locks m_vStateListener or m_hListenerNotifyType. Monitor locks are re-entrant, so nested
	/// calls do not deadlock: AddStateListener calling its other overload, and SetMICRSelect
	/// calling SetSlipSelect.
	/// </summary>
	public class CommonPrinterState : BasePrinterState, BaseStateAnalyzer, BaseMICRState, BaseState_USBSerialCompatible, BaseCheckState, BaseConfirmState, StateCallback
	{
		//-----
		// * Protected variables.
		//-----
		/**	<summary>Notify type setting.</summary> */
		protected int				m_iNotifyType;
		/**	<summary>Notify type default setting values.</summary> */
		protected int				m_iDefaultNotifyType;
		/**	<summary>Listener notify type settings.</summary> */
		protected System.Collections.Hashtable m_hListenerNotifyType;
		/**	<summary>Priority setting.</summary> */
		protected System.Collections.Hashtable m_hListenerPriority;
		/**	<summary>Status.</summary> */
		protected PrinterStatePropStruct		m_PrinterStatePropStruct;
		/**	<summary>Device information.</summary> */
		protected PrinterStateCapStruct		m_PrinterStateCapStruct;
		/**	<summary>Ink status.</summary> */
		protected PrinterStateInkStruct		m_PrinterStateInkStruct;
		/**	<summary>Vector that stores the registered listener.</summary> */
		protected System.Collections.ArrayList m_vStateListener;
		/**	<summary>Journal.</summary> */
		protected BaseRollState			m_JournalState;
		/**	<summary>Receipt.</summary> */
		protected BaseRollState			m_ReceiptState;
		/**	<summary>Current chit.</summary> */
		protected BaseSlipState			m_CurrentSlipState;
		/**	<summary>Chit.</summary> */
		protected BaseSlipState			m_SlipState;
		/**	<summary>Validation.</summary> */
		protected BaseSlipState			m_ValidationState;
		/**	<summary>Chit back.</summary> */
		protected BaseSlipState			m_SlipReverseState;
		/**	<summary>Ink.</summary> */
		protected BaseInkState			m_InkState;
		/**	<summary>Flag that indicates a request from the service.</summary> */
		protected bool				m_bCalledService;
		/**	<summary>Flag of whether the ASB acquisition is completed.</summary> */
		protected bool				m_bGotASB;
		/**	<summary>Asynchronous mode.</summary> */
		protected volatile bool		m_bAsyncMode;
		/**	<summary>Asynchronous mode of the electronic journal.</summary> */
		protected volatile bool		m_bEJAsyncMode;
		/**	<summary>ClearOutput start time.</summary> */
		protected long				m_lExecuteClearTime;
		/**	<summary>Recovery counter.</summary> */
		protected int					m_iResetCounter;
		/**	<summary>Flag that indicates during initialization.</summary> */
		protected bool				m_bInitializing;
		/**	<summary>Flag that indicates during the writing of the firmware.</summary> */
		protected volatile bool		m_bFirmwareProcess;
		/**	<summary>Flag that indicates during rewriting the firmware.</summary> */
		protected volatile bool		m_bFirmwareUpdate;
		/**	<summary>Buzzer.</summary> */
		protected bool				m_bBuzzer;
		/**	<summary>Last Power Status.</summary> */
		protected int					m_iLastPowerState;
		/**	<summary>ASB.</summary> */
		protected int m_iAsb = -1;
		/**	<summary>Extended ASB.</summary> */
		protected int m_iExtAsb = -1;
		/**	<summary>Printer Power Status.</summary> */
		protected int m_iTempPowerState = 2003;
		
		/// <summary>
		/// Creates no stations and no status structs. Initialize has to run before any Analyze,
		/// Notify or Confirm call, because only it creates m_PrinterStatePropStruct, which those
		/// methods read directly.
		/// </summary>
		public CommonPrinterState()
		{
		}
		
		//-----
		// * Get information from printer.
		//-----
		public PrinterStateCapStruct GetPrinterCapStruct()
		{
			// Returns the result of Clone rather than the held reference. The struct is assigned
			// only by SetPrinterCapStruct or Initialize, so one of those must have run first.
			return (PrinterStateCapStruct)m_PrinterStateCapStruct.Clone();
		}
		
		//-----
		// * Setting printer information.
		//-----
		public void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			lock (this)
			{
				if (objCapStruct == null)
					throw new IllegalParameterException(1004, "objCapStruct");				// Null pointer check
				
				// The same object is stored here and handed to every station that exists at this
				// moment. Stations that Initialize creates later do not receive it from this call.
				m_PrinterStateCapStruct = objCapStruct;
				
				try
				{
					// Validation and back-side slip may be the very object held as the slip when
					// Initialize shared it; that object then receives the struct more than once.
					if (m_JournalState != null) m_JournalState.SetPrinterCapStruct(objCapStruct);
					if (m_ReceiptState != null) m_ReceiptState.SetPrinterCapStruct(objCapStruct);
					if (m_SlipState != null) m_SlipState.SetPrinterCapStruct(objCapStruct);
					if (m_ValidationState != null) m_ValidationState.SetPrinterCapStruct(objCapStruct);
					if (m_SlipReverseState != null) m_SlipReverseState.SetPrinterCapStruct(objCapStruct);
					if (m_InkState != null) m_InkState.SetPrinterCapStruct(objCapStruct);
				}
				catch (IllegalParameterException e)
				{
					throw e;
				}
			}
		}
		
		//-----
		// * Get ink information from printer.
		//-----
        public PrinterStateInkStruct GetPrinterInkStruct()
        {
            // Refreshes the cached ink struct from the ink station before cloning, so
            // NotifyInkState later reads the same values. Returns null when no ink station was
            // configured.
            if (m_InkState != null)
            {
            	m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
                return (PrinterStateInkStruct)m_PrinterStateInkStruct.Clone();
            }
			return null;
        }
		
		//-----
		// * Get printer state.
		//-----
		public PrinterStatePropStruct GetPrinterPropStruct()
		{
			// The flag is raised only around UpdatePropStruct, so that the slip station's
			// GetSelect gets true as its second argument for this caller-initiated refresh. It is
			// lowered again before the clone is returned.
			m_bCalledService = true;
			UpdatePropStruct();
			m_bCalledService = false;
			return (PrinterStatePropStruct)m_PrinterStatePropStruct.Clone();
		}
		
		//-----
		// * Setting the notification method of the state.
		//-----
		public void SetNotifyType(int iNotifyType)
		{
			lock (this)
			{
			}
		}
		
		//-----
		// * Has chit been removed?
		//-----
		public virtual bool IsRemovalSuccess()
		{
			// False when no slip-type station exists. Otherwise the answer comes from whichever of
			// slip, validation or back-side slip SelectSlipInstance last made current.
			if (m_CurrentSlipState == null)
			{
				return false;
			}
			else
			{
				return m_CurrentSlipState.IsRemovalSuccess();
			}
		}
		
		//-----
		// * Setting the notification method of the power status.
		//-----
		public void SetPowerNotify(bool bPowerNotify)
		{
			lock (this)
			{
			}
		}
		
		//-----
		// * Setting chit transport.
		//-----
		public void SetSlipSelect(int iSlipSelect)
		{
			lock (this)
			{
				// Error code -1 means Initialize created no slip-type station.
				if (m_CurrentSlipState == null)
					throw new PrinterStateException(-1, "Slip is not supported.");
				
				try
				{
					// Applies to the current slip-type station only; the other slip-type stations
					// keep their own selection.
					m_CurrentSlipState.SetSelect(iSlipSelect);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
				catch (IllegalParameterException e)
				{
					throw e;
				}
				
				// Refreshes m_PrinterStatePropStruct so its slip-select value reflects the change
				// at once, rather than at the next status event.
				UpdatePropStruct();
			}
		}
		
		//-----
		// * Get MICR Status is transport or validation.
		//-----
		public int GetMICRSelect()
		{
			int iCheckSelect = -1;
			// Passes 6 and true to the current slip station's GetSelect. Unlike GetCheckMode, this
			// getter has no fallback for a missing slip-type station, so one must exist.
			iCheckSelect = m_CurrentSlipState.GetSelect(6, true);
			return iCheckSelect;
		}
		
		//-----
		// * Setting MICR Status transport or validation.
		//-----
		public void SetMICRSelect(int	iMICRSelect)
		{
			lock (this)
			{
				// MICR and check selections both go through SetSlipSelect, so both share its
				// no-slip error and its property refresh.
				SetSlipSelect(iMICRSelect);
			}
		}
		
		//-----
		// * Obtains a finite value transport or validation.
		//-----
		public int GetCheckSelect()
		{
			int iCheckSelect = -1;
			// Same as GetMICRSelect, but with selector 5.
			iCheckSelect = m_CurrentSlipState.GetSelect(5, true);
			return iCheckSelect;
		}
		
		//-----
		// * Setting the finite value transport or validation.
		//-----
		public void SetCheckSelect(int	iCheckSelect)
		{
			lock (this)
			{
				SetSlipSelect(iCheckSelect);
			}
		}
		
		//-----
		// * Get Finite mode setting.
		//-----
		public int GetCheckMode()
		{
			int iCheckMode = -1;
			// Returns -1 instead of throwing when no slip-type station exists.
			if (m_CurrentSlipState != null)
			{
				iCheckMode = m_CurrentSlipState.GetCheckMode();
			}
			return iCheckMode;
		}
		
		//-----
		// * Finite setting print mode.
		//-----
		public void SetCheckMode(int iCheckMode)
		{
			lock(this)
			{
				// Unlike the getter, setting without a slip-type station throws with code -1.
				if (m_CurrentSlipState == null)
					throw new PrinterStateException(-1, "Slip is not supported.");
				
				try
				{
					m_CurrentSlipState.SetCheckMode(iCheckMode);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
				catch (IllegalParameterException e)
				{
					throw e;
				}
			}
		}
		
		//-----
		// * Setup asynchronous output.
		//-----
		public virtual void SetAsyncOutput(bool bAsync)
		{
			// ConfirmCondition reads this without the lock; the field is volatile, so a change
			// made on another thread is seen there.
			m_bAsyncMode = bAsync;
		}
		
		//-----
		// * Sets the asynchronous output of the electronic journal.
		//-----
		public virtual void SetEJAsyncOutput(bool bEJAsync)
		{
			// While this is set, ConfirmCondition treats stations 0, 1, 2, 5 and 6 as busy with
			// code 3.
			m_bEJAsyncMode = bEJAsync;
		}
		
		//-----
		// * Setting the buzzer.
		//-----
		public virtual void SetBuzzer(bool bBuzzer)
		{
			// Only a change of setting has an effect. Turning the buzzer off replays a 2003 or
			// 2004 power value that AnalyzePowerState held back while the buzzer was on, then
			// forgets it.
			if (m_bBuzzer != bBuzzer)
			{
				if (!bBuzzer)
				{
					if (m_iLastPowerState == 2003 ||
						m_iLastPowerState == 2004)
					{
						// Passes the raw last value; NotifyPowerState applies the capability
						// mapping itself. Example: with CapPowerReporting 1, a held 2003 is sent
						// as 2004.
						NotifyPowerState(m_iLastPowerState, null);
					}
					// Cleared so that a second on-then-off cycle with no power event in between
					// sends nothing.
					m_iLastPowerState = 0;
				}
			}
			m_bBuzzer = bBuzzer;
		}
		
		//-----
		// * Output asynchronous state acquisition.
		//-----
		public virtual bool GetAsyncOutputStatus()
		{
			return m_bAsyncMode;
		}
		
		//-----
		// * The asynchronous output state acquires the electronic journal.
		//-----
		public virtual bool GetEJAsyncOutputStatus()
		{
			return m_bEJAsyncMode;
		}
		
		//-----
		// * Setting clear.
		//-----
		public virtual void SetClear(bool bSet)
		{
			if (bSet)
			{
				// Stores milliseconds, since Ticks count 100 ns units and dividing by 10000 gives
				// ms. ConfirmOfflineIndependentStation compares this against the clock.
				m_lExecuteClearTime = DateTime.Now.Ticks / 10000;
			}
			else
			{
				// Zero means no clear is pending. The '%' header in Analyze37Header also writes
				// zero.
				m_lExecuteClearTime = 0;
			}
		}
		
		//-----
		// * Setting the control mode forms.
		//-----
		public virtual void SetFormControlMode(int iFormControl)
		{
			// Silently ignored without a slip-type station, unlike SetCheckMode, which throws.
			if (m_CurrentSlipState != null)
			{
				m_CurrentSlipState.SetFormControlMode(iFormControl);
			}
		}
		
		//-----
		// * State monitoring object begins to initialization.
		//-----
		public virtual void Initialize(PrinterStateClassNameStruct objClassStruct)
		{
			// Builds each station from a class name plus an optional assembly name. An empty class
			// name leaves that station null. A failure at any station makes all stations null once
			// every station has been tried.
			lock (this)
			{
				// Null pointer check.
				if (objClassStruct == null)
					throw new IllegalParameterException(1004, "objClassStruct");
				
				String JournalClassName = objClassStruct.GetJournalClassName();
				String JournalClassAssemName = objClassStruct.GetJournalClassAssemName();
				String ReceiptClassName = objClassStruct.GetReceiptClassName();
				String ReceiptClassAssemName = objClassStruct.GetReceiptClassAssemName();
				String SlipClassName = objClassStruct.GetSlipClassName();
				String SlipClassAssemName = objClassStruct.GetSlipClassAssemName();
				String ValidationClassName = objClassStruct.GetValidationClassName();
				String ValidationClassAssemName = objClassStruct.GetValidationClassAssemName();
				String SlipReverseClassName = objClassStruct.GetSlipReverseClassName();
				String SlipReverseClassAssemName = objClassStruct.GetSlipReverseClassAssemName();
				String InkClassName = objClassStruct.GetInkClassName();
				String InkClassAssemName = objClassStruct.GetInkClassAssemName();
				
				//---------
				// * Create a sub-class Journal instance.
				//---------
				bool	bError = false;
				
				// Without an assembly name, the type is resolved by name alone and the first
				// public constructor taking one Int32 is used. If no such constructor exists, the
				// journal stays null and no error is raised. Type.GetType returns null for an
				// unknown name, and the member access that follows throws into the catch.
				if (!JournalClassName.Equals(""))
				{
					try
					{
						if (JournalClassAssemName == null || JournalClassAssemName.Equals(""))
						{
							Type	objJournalSubclass = Type.GetType(JournalClassName);
							System.Reflection.ConstructorInfo[] info = objJournalSubclass.GetConstructors();
							for (int i = 0; i < info.Length; i++)
							{
								System.Reflection.ParameterInfo[] param = info[i].GetParameters();
								if (param.Length == 1 && param[0].ParameterType.ToString().Equals("System.Int32"))
								{
									Type[]	types = new Type[] { typeof(int) };
									// Journals are built with paper type 2 and receipts with 0.
									// These are also the indexes UpdatePropStruct uses for their
									// paper state.
									int iPaperType = 2;

									m_JournalState = (BaseRollState)objJournalSubclass.GetConstructor(types).Invoke(new object[]{iPaperType});
									// Registers this object with the new station so the station
									// can call back into it.
									m_JournalState.AddStateCallback(this);
									break;
								}
							}
						}
						else
						{
							// With an assembly name, the type is resolved as "name,assembly", and
							// Activator picks the constructor that matches the single int
							// argument.
							Type	objJournalSubclass = Type.GetType(JournalClassName + ","+ JournalClassAssemName);
							m_JournalState = (BaseRollState)Activator.CreateInstance(objJournalSubclass, new object[]{2});
							m_JournalState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						// The error is only recorded, so the remaining stations are still
						// attempted; the cleanup runs after all six.
						bError = true;
					}
				}
				
				//---------
				// * Create a sub-class Receipt instance.
				//---------
				if (!ReceiptClassName.Equals(""))
				{
					try
					{
						if (ReceiptClassAssemName == null || ReceiptClassAssemName.Equals(""))
						{
							Type	objReceiptSubclass = Type.GetType(ReceiptClassName);
							System.Reflection.ConstructorInfo[] info = objReceiptSubclass.GetConstructors();
							for (int i = 0; i < info.Length; i++)
							{
								System.Reflection.ParameterInfo[] param = info[i].GetParameters();
								if (param.Length == 1 && param[0].ParameterType.ToString().Equals("System.Int32"))
								{
									Type[]	types = new Type[] { typeof(int) };
									int iPaperType = 0;

									m_ReceiptState = (BaseRollState)objReceiptSubclass.GetConstructor(types).Invoke(new object[]{iPaperType});
									m_ReceiptState.AddStateCallback(this);
									break;
								}
							}
						}
						else
						{
							Type	objReceiptSubclass = Type.GetType(ReceiptClassName + ","+ ReceiptClassAssemName);
							m_ReceiptState = (BaseRollState)Activator.CreateInstance(objReceiptSubclass,new object[]{0});
							m_ReceiptState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}
				
				//---------
				// * Create a sub-class Slip instance.
				//---------
				if (!SlipClassName.Equals(""))
				{
					try
					{
						if (SlipClassAssemName == null || SlipClassAssemName.Equals(""))
						{
							Type	objSlipSubclass = Type.GetType(SlipClassName);
							System.Reflection.ConstructorInfo[] info = objSlipSubclass.GetConstructors();
							// Slip-type and ink stations need a public parameterless constructor.
							// If the type has public constructors but none without parameters,
							// GetConstructor returns null and Invoke fails into the catch. A type
							// with no public constructor leaves the station null without error.
							Type[]	types = new Type[] { };
							if (info.Length > 0)
							{
								m_SlipState = (BaseSlipState)objSlipSubclass.GetConstructor(types).Invoke(new object[] { });
								m_SlipState.AddStateCallback(this);
							}
						}
						else
						{
							Type	objSlipSubclass = Type.GetType(SlipClassName + ","+ SlipClassAssemName);
							m_SlipState = (BaseSlipState)Activator.CreateInstance(objSlipSubclass);
							m_SlipState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}
				
				//---------
				// * Create a sub-class Validation instance.
				//---------
				if (!ValidationClassName.Equals(""))
				{
					// A validation class equal to the slip class reuses the slip object, so one
					// state serves both and is registered for callbacks only once.
					if (ValidationClassName.Equals(SlipClassName))
					{
						// Common.
						m_ValidationState = m_SlipState;
					}
					else
					{
						try
						{
							if (ValidationClassAssemName == null || ValidationClassAssemName.Equals(""))
							{
								Type	objValidationSubclass = Type.GetType(ValidationClassName);
								System.Reflection.ConstructorInfo[] info = objValidationSubclass.GetConstructors();
								Type[]	types = new Type[] { };
								if (info.Length > 0)
								{
									m_ValidationState = (BaseSlipState)objValidationSubclass.GetConstructor(types).Invoke(new object[] { });
									m_ValidationState.AddStateCallback(this);
								}
							}
							else
							{
								Type	objSlipSubclass = Type.GetType(ValidationClassName + ","+ ValidationClassAssemName);
								m_ValidationState = (BaseSlipState)Activator.CreateInstance(objSlipSubclass);
								m_ValidationState.AddStateCallback(this);
							}
						}
						catch (System.Exception e)
						{
							bError = true;
						}
					}
				}
				
				//---------
				// * Create a sub-class SlipReverse instance.
				//---------
				if (!SlipReverseClassName.Equals(""))
				{
					// Same sharing rule as validation: an identical class name reuses the slip
					// object.
					if (SlipReverseClassName.Equals(SlipClassName))
					{
						// Common.
						m_SlipReverseState = m_SlipState;
					}
					else
					{
						try
						{
							if (SlipReverseClassAssemName == null || SlipReverseClassAssemName.Equals(""))
							{
								Type	objSlipReverseSubclass = Type.GetType(SlipReverseClassName);
								System.Reflection.ConstructorInfo[] info = objSlipReverseSubclass.GetConstructors();
								Type[]	types = new Type[] { };
								if (info.Length > 0)
								{
									m_SlipReverseState = (BaseSlipState)objSlipReverseSubclass.GetConstructor(types).Invoke(new object[] { });
									m_SlipReverseState.AddStateCallback(this);
								}
							}
							else
							{
								Type	objSlipSubclass = Type.GetType(SlipReverseClassName + ","+ SlipReverseClassAssemName);
								m_SlipReverseState = (BaseSlipState)Activator.CreateInstance(objSlipSubclass);
								m_SlipReverseState.AddStateCallback(this);
							}
						}
						catch (System.Exception e)
						{
							bError = true;
						}
					}
				}
				
				//---------
				// * Create a sub-class Ink instance.
				//---------
				if (!InkClassName.Equals(""))
				{
					try
					{
						if (InkClassAssemName == null || InkClassAssemName.Equals(""))
						{
							Type	objInkSubclass = Type.GetType(InkClassName);
							System.Reflection.ConstructorInfo[] info = objInkSubclass.GetConstructors();
							Type[]	types = new Type[] { };
							if (info.Length > 0)
							{
								m_InkState = (BaseInkState)objInkSubclass.GetConstructor(types).Invoke(new object[] { });
								m_InkState.AddStateCallback(this);
							}
						}
						else
						{
							Type	objSlipSubclass = Type.GetType(InkClassName + ","+ InkClassAssemName);
							m_InkState = (BaseInkState)Activator.CreateInstance(objSlipSubclass);
							m_InkState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}
				
				// Subclass instance creation failed.
				if (bError)
				{
					// Clearing every station, including those built successfully, makes station
					// creation all-or-nothing. The status structs below are not created in this
					// case.
					m_JournalState = null;
					m_ReceiptState = null;
					m_SlipState = null;
					m_ValidationState = null;
					m_SlipReverseState = null;
					m_InkState = null;
					throw new PrinterStateException(1004, "Sub class instance is not created.");
				}
				
				//---------
				// * Memory allocation.
				//---------
				m_PrinterStatePropStruct = new PrinterStatePropStruct();
				// Both status structs are replaced on every successful Initialize, which discards
				// earlier paper, cover, power and error values.
				m_PrinterStateInkStruct = new PrinterStateInkStruct();
				
				// Current slip status is managed by common state.
				if (m_SlipState != null)
				{
					// Slip is preferred over validation, which is preferred over back-side slip;
					// SelectSlipInstance can switch later.
					m_CurrentSlipState = m_SlipState;
				}
				else if (m_ValidationState != null)
				{
					m_CurrentSlipState = m_ValidationState;
				}
				else if (m_SlipReverseState != null)
				{
					m_CurrentSlipState = m_SlipReverseState;
				}
				else
				{
					m_CurrentSlipState = null;
				}
				// A struct given earlier through SetPrinterCapStruct is kept. Otherwise a default
				// one is made, so the Confirm and Notify methods always have capabilities to read.
				if (m_PrinterStateCapStruct == null)
				{
					m_PrinterStateCapStruct = new PrinterStateCapStruct();
				}
			}
		}
		
		//-----
		// * All state in the Notification Monitor.
		//-----
		public void NotifyStatusUpdate(UpdateState objListener)
		{
			// Sends the full current picture, one notification per category, to objListener alone,
			// or to every interested listener when it is null. Each category is still gated by
			// IsNeedNotifyState.
			lock (this)
			{
				//---------
				// * Power status to.
				//---------
				if (m_PrinterStatePropStruct.GetPowerState() != 0)
				{
					// A stored power state of 0 falls back to m_iTempPowerState. That is the last
					// mapped value from AnalyzePowerState, and it starts at 2003 before any power
					// event.
					NotifyPowerState(m_PrinterStatePropStruct.GetPowerState(), objListener);
				}
				else
				{
					NotifyPowerState(m_iTempPowerState, objListener);
				}

				//---------
				// * State Notification lid.
				//---------
				NotifyCoverState(objListener);
				
				//---------
				// * State Notification paper.
				//---------
				NotifyPaperState(objListener);
				
				//---------
				// * State Notification ink.
				//---------
				NotifyInkState(objListener);

				//---------
				// Notification state battery.
				//---------
				bool bPowerSupply = true;
				// Both flags true sends the power-supply part and the battery part even when
				// nothing changed, unlike Analyze37Header, which sends only the parts that
				// changed.
				bool bBattery = true;
				NotifyBatteryState(bPowerSupply, bBattery, objListener);
			}
		}
		
		//-----
		// * State Notification lid.
		//-----
		protected virtual void NotifyCoverState(UpdateState objListener)
		{
			// Mask bit 8 selects cover notifications. The state sent is 11 when the stored cover
			// flag is set and 12 otherwise.
			if (IsNeedNotifyState(8))
			{
				int iCoverState = 0;
				if (m_PrinterStatePropStruct.GetCoverOpen())
				{
					iCoverState = 11;
				}
				else
				{
					iCoverState = 12;
				}
				NotifyState(iCoverState, objListener, 8);
			}
		}
		
		//-----
		// * State Notification paper.
		//-----
		protected virtual void NotifyPaperState(UpdateState objListener)
		{
			if (IsNeedNotifyState(16))
			{
				int iPaperState = 0;

				// Journal.
				if (m_JournalState != null)
				{
					// Each station's paper state, expected to be 0 to 2, indexes a three-entry
					// table. For the journal, 0 sends 23, 1 sends 22 and 2 sends 21.
					int[] aiNotifyState = new int[3] { 23, 22, 21 };

					try
					{
						// Index 2 is the journal's slot in m_PrinterStatePropStruct, matching
						// UpdatePropStruct; the receipt uses 0.
						iPaperState = aiNotifyState[m_PrinterStatePropStruct.GetPaperState(2)];
						NotifyState(iPaperState, objListener, 16);
					}
					catch (IllegalParameterException e)
					{
					}
				}

				// Receipt.
				if (m_ReceiptState != null)
				{
					int[] aiNotifyState = new int[3] { 26, 25, 24 };

					try
					{
						iPaperState = aiNotifyState[m_PrinterStatePropStruct.GetPaperState(0)];
						NotifyState(iPaperState, objListener, 16);
					}
					catch (IllegalParameterException e)
					{
					}
				}

				// Slip.
				if (m_CurrentSlipState != null)
				{
					int[] aiNotifyState = new int[3] { 29, 28, 27 };

					try
					{
						// All slip-type stations share slot 1, whichever of them is current.
						iPaperState = aiNotifyState[m_PrinterStatePropStruct.GetPaperState(1)];
						NotifyState(iPaperState, objListener, 16);
					}
					catch (IllegalParameterException e)
					{
					}
				}
			}
		}
		
		//-----
		// * State Notification power.
		//-----
		protected virtual void NotifyPowerState(int iPowerState,UpdateState objListener)
		{
			int iMachineState = 0;

			// Nothing is sent when power reporting is 0 or no listener asked for bit 1. In that
			// case the stored power state is left unchanged.
			if (m_PrinterStateCapStruct.GetCapPowerReporting() != 0 && IsNeedNotifyState(1))
			{
				// Printer Status Switcher
				switch (iPowerState)
				{
					// Inputs 0 and 2001 both become 2001. Any value not listed leaves
					// iMachineState at 0, which is then sent and stored.
					case 0:
						iMachineState = 2001;
						break;

					case 2001:
						iMachineState = 2001;
						break;

					case 2002:
						// With CapPowerReporting 1, inputs 2002 and 2003 both collapse to 2004;
						// with capability 2, an input of 2004 becomes 2003. Example: capability 1
						// and input 2003 sends and stores 2004.
						if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
						{
							iMachineState = 2004;
						}
						else
						{
							iMachineState = 2002;
						}
						break;

					case 2003:
						if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
						{
							iMachineState = 2004;
						}
						else
						{
							iMachineState = 2003;
						}
						break;

					case 2004:
						if (m_PrinterStateCapStruct.GetCapPowerReporting() == 2)
						{
							iMachineState = 2003;
						}
						else
						{
							iMachineState = 2004;
						}
						break;

					default:
						break;
				}
				// The mapped value is sent before it is stored, so code run inside the callback
				// still finds the previous power state in the struct.
				NotifyState(iMachineState, objListener, 1);

				try
				{
					// A rejected value is ignored, because the notification has already gone out.
					m_PrinterStatePropStruct.SetPowerState(iMachineState);
				}
				catch (IllegalParameterException e)
				{
				}
			}
		}

		//-----
		// * Notification the state of ink.
		//-----
		protected virtual void NotifyInkState(UpdateState objListener)
		{
			// Mask bit 2 selects ink notifications. The nine-entry array holds one state per
			// cartridge, and unused slots stay 0.
			if (IsNeedNotifyState(2))
			{
				int[] aiCartridgeState = new int[9];

				for (int i = 0; i < aiCartridgeState.Length; i++)
				{
					aiCartridgeState[i] = 0;
				}

				try
				{
					// Only the first GetCartridgeNumber entries are filled from the cached ink
					// struct. If a read throws, the remaining entries stay 0, which the OPOS
					// routine treats as normal.
					int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();
					if (iCartridgeNumber >= 1)
					{
						for (int i = 0; i < iCartridgeNumber; i++)
						{
							aiCartridgeState[i] = m_PrinterStateInkStruct.GetInkCartridgeState(i);
						}
					}
				}
				catch (IllegalParameterException e)
				{
				}

				NotifyInkStateOPOS(aiCartridgeState, objListener);
			}
		}

		//-----
		// * Notification the state of ink for JavaPOS.
		//-----
		protected virtual void NotifyInkStateJavaPOS(int[] aiCartridgeState,UpdateState objListener)
		{
			// Chooses one result by precedence: any cartridge at 1013 or 1014 wins, then 1012,
			// then 1011. Without any of these, 44/48/52 is sent only when every cartridge is 0;
			// any other nonzero value sends nothing. Example: cartridges {1011, 1012} send 43, 47
			// and 51.
			int iCleaningStateJ = 44;
			int iCleaningStateR = 48;
			int iCleaningStateS = 52;
			bool bNotify = false;
			int iCartridge = m_PrinterStateCapStruct.GetCartridgeNumber();

			for (int i = 0; i < iCartridge; i++)
			{
				if (aiCartridgeState[i] == 1014 || aiCartridgeState[i] == 1013)
				{
					iCleaningStateJ = 41;
					iCleaningStateR = 45;
					iCleaningStateS = 49;
					bNotify = true;
				}
			}
			if (!bNotify)
			{
				for (int i = 0; i < iCartridge; i++)
				{
					if (aiCartridgeState[i] == 1012)
					{
						iCleaningStateJ = 43;
						iCleaningStateR = 47;
						iCleaningStateS = 51;
						bNotify = true;
					}
				}
			}
			if (!bNotify)
			{
				for (int i = 0; i < iCartridge; i++)
				{
					if (aiCartridgeState[i] == 1011)
					{
						iCleaningStateJ = 42;
						iCleaningStateR = 46;
						iCleaningStateS = 50;
						bNotify = true;
					}
				}
			}
			if (!bNotify)
			{
				bNotify = true;
				for (int i = 0; i < iCartridge; i++)
				{
					if (aiCartridgeState[i] != 0)
					{
						bNotify = false;
					}
				}
			}
			// One notification goes out per existing station, in the order journal, receipt, then
			// the current slip-type station.
			if (bNotify)
			{
				if (m_JournalState != null)
				{
					NotifyState(iCleaningStateJ, objListener, 2);
				}
				if (m_ReceiptState != null)
				{
					NotifyState(iCleaningStateR, objListener, 2);
				}
				if (m_CurrentSlipState != null)
				{
					NotifyState(iCleaningStateS, objListener, 2);
				}
			}
		}

		//-----
		// To OPOS.
		//-----
		protected virtual void NotifyInkStateOPOS(int[] aiCartridgeState,UpdateState objListener)
		{
			// Unlike the JavaPOS routine, every cartridge in state 1011 to 1014 produces its own
			// set of notifications. Example: cartridges {1011, 1013} send 42/46/50 and then
			// 41/45/49.
			int iCleaningState = 44;
			int iCleaningStateR = 48;
			int iCleaningStateS = 52;
			bool bNotify = true;
			int iNormalCartridge = 0;

			//-------
			// * If you have even one if it overheats, it notifies the heat.
			//-------
			int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();
			for (int i = 0; i < iCartridgeNumber; i++)
			{
				if (aiCartridgeState[i] == 1014 || aiCartridgeState[i] == 1013)
				{
					iCleaningState = 41;
					iCleaningStateR = 45;
					iCleaningStateS = 49;
					bNotify = false;
				}
				else if (aiCartridgeState[i] == 1012)
				{
					iCleaningState = 43;
					iCleaningStateR = 47;
					iCleaningStateS = 51;
					bNotify = false;
				}
				else if (aiCartridgeState[i] == 1011)
				{
					iCleaningState = 42;
					iCleaningStateR = 46;
					iCleaningStateS = 50;
					bNotify = false;
				}

				// bNotify is false only right after a match. Resetting it to true and counting
				// each match means the closing block runs only when no cartridge matched.
				if (!bNotify)
				{
					if (m_JournalState != null)
					{
						NotifyState(iCleaningState, objListener, 2);
					}
					if (m_ReceiptState != null)
					{
						NotifyState(iCleaningStateR, objListener, 2);
					}
					if (m_CurrentSlipState != null)
					{
						NotifyState(iCleaningStateS, objListener, 2);
					}
					bNotify = true;
					iNormalCartridge++;
				}
			}

			//-------
			// * If whole is normal, you notify the normal.
			//-------
			if (bNotify && iNormalCartridge == 0)
			{
				// With zero cartridges, or all cartridges in other states, the values 44, 48 and
				// 52 are sent.
				if (m_JournalState != null)
				{
					NotifyState(44, objListener, 2);
				}
				if (m_ReceiptState != null)
				{
					NotifyState(48, objListener, 2);
				}
				if (m_CurrentSlipState != null)
				{
					NotifyState(52, objListener, 2);
				}
			}
		}

		//-----
		// * State notification battery status.
		//-----
		protected virtual void NotifyBatteryState(bool bPowerSupply,bool bBattery,UpdateState objListener)
		{
			// Mask bit 4 selects battery notifications. The two flags choose which parts are sent,
			// so that Analyze37Header can send only what changed.
			if (IsNeedNotifyState(4))
			{
				int iPowerSupply = m_PrinterStatePropStruct.GetPowerSupplyState();
				int iBattery = m_PrinterStatePropStruct.GetBatteryState();

				if (bPowerSupply)
				{
					// Supply 1015 sends 100001 and 1016 sends 100002; other values send nothing.
					switch (iPowerSupply)
					{
						case 1015:
							NotifyState(100001, objListener, 4);
							break;

						case 1016:
							NotifyState(100002, objListener, 4);
							break;

						default:
							break;
					}
				}

				if (bBattery)
				{
					// Most battery values are sent only with a matching supply. Values 0, 1017,
					// 1018 and 1019 need supply 1016, 1021 needs 1015, and 1020 is sent under any
					// supply. Example: supply 1015 with battery 1017 sends nothing for the
					// battery.
					switch (iBattery)
					{
						// Full charge supply power and battery charge is full.
						case 0:
							if (iPowerSupply == 1016)
							{
								NotifyState(100003, objListener, 4);
							}
							break;

						// Charging supply power and battery being charged.
						case 1017:
							if (iPowerSupply == 1016)
							{
								NotifyState(100004, objListener, 4);
							}
							break;

						// Charging an error supply power and an error occurs when the battery is charging.
						case 1018:
							if (iPowerSupply == 1016)
							{
								NotifyState(100005, objListener, 4);
							}
							break;

						// Temperature error is battery temperature error.
						case 1019:
							if (iPowerSupply == 1016)
							{
								NotifyState(100006, objListener, 4);
							}
							break;

						// Error is the battery or other errors.
						case 1020:
							NotifyState(100008, objListener, 4);
							break;

						// Discharging is on battery operation.
						case 1021:
							if (iPowerSupply == 1015)
							{
								NotifyState(100007, objListener, 4);
							}
							break;

						default:
							break;
					}
				}
			}
		}
		
		//-----
		// * Notification error state.
		//-----
		protected virtual void NotifyErrorState(int iError,UpdateState objListener)
		{
			// Mask bit 128 selects error notifications; NotifyState turns that bit into event type
			// 3.
			if (IsNeedNotifyState(128))
			{
				NotifyState(iError, objListener, 128);
			}
		}
		
		//-----
		// * Notify the condition is notified directly listener specified.
		//-----
		protected virtual void NotifyState(int iState,UpdateState objListener)
		{
			// The event type is fixed at 1 here, and the untyped NotifyEvent ignores listener
			// masks, so the given listener, or every listener, receives it.
			StateEvent objEvent = new StateEvent(1, iState);

			NotifyEvent(objEvent, objListener);
		}

		//-----
		// * Notify the condition would notify to the listener.
		//-----
		protected virtual void NotifyState(int iState, UpdateState objListener, int iNotifyType)
		{
			// The notify bit picks the event type: 32 and 64 give 2, 128 gives 3, 256 gives 4, and
			// anything else gives 1. Example: a cover notification with bit 8 becomes type 1.
			int iStateEventType = 0;

			switch (iNotifyType)
			{
				case 32:
				case 64:
					iStateEventType = 2;
					break;

				case 128:
					iStateEventType = 3;
					break;

				case 256:
					iStateEventType = 4;
					break;

				default:
					iStateEventType = 1;
					break;
			}

			StateEvent objEvent = new StateEvent(iStateEventType, iState);

			// A given listener is still filtered by its own mask in the three-argument
			// NotifyEvent; null broadcasts to all matching listeners.
			if (objListener != null)
			{
				NotifyEvent(objEvent, objListener, iNotifyType);
			}
			else
			{
				NotifyEvent(objEvent, iNotifyType);
			}
		}
		
		//-----
		// * Handles the listener.
		//-----
		protected virtual void NotifyEvent(StateEvent objEvent,UpdateState objListener)
		{
			// This overload ignores masks. Exceptions from a listener are swallowed, so one
			// failing listener cannot stop the others or the caller.
			if (objListener != null)
			{
				try
				{
					objListener(objEvent);
				}
				catch (System.Exception e)
				{
				}
			}
			else
			{
				// No listener has been added yet.
				if (m_vStateListener == null)
					return;
				
				// Enumerating under the list lock keeps AddStateListener and RemoveStateListener
				// from changing the ArrayList mid-loop, which would make its enumerator throw.
				lock (m_vStateListener)
				{
					if (m_vStateListener.Count != 0)
					{
						System.Collections.IEnumerator vListenersEnum = m_vStateListener.GetEnumerator();
						while (vListenersEnum.MoveNext())
						{
							try
							{
								((UpdateState)vListenersEnum.Current)(objEvent);
							}
							catch (System.Exception e)
							{
							}
						}
					}
				}
			}
		}

		//-----
		// * Notification listener specifies the proper condition.
		//-----
		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener, int iNotifyType)
		{
			// A listener receives the event when its mask shares any bit with iNotifyType. This is
			// looser than the all-bits test in IsNeedNotifyState; the two agree for single-bit
			// types.
			if (objListener != null)
			{
				try
				{
					// Type comparison.
					if (m_hListenerNotifyType != null)
					{
						lock (m_hListenerNotifyType)
						{
							// A listener missing from the table makes the unboxing of null throw.
							// The catch below absorbs that, so nothing is sent to it.
							int iNotifyListenerType = (int)m_hListenerNotifyType[objListener];
							if ((iNotifyType & iNotifyListenerType) != 0)
							{
								objListener(objEvent);
							}
						}
					}
				}
				catch (System.Exception e)
				{
				}
			}
			else
			{
				// A null listener falls back to the masked broadcast.
				NotifyEvent(objEvent, iNotifyType);
			}
		}
		
		//-----
		// * Notifies the listener specifies the proper condition.
		//-----
		protected virtual void NotifyEvent(StateEvent objEvent, int iNotifyType)
		{
			if (m_vStateListener == null)
				return;
			
			if (m_vStateListener.Count != 0)
			{
				lock (m_vStateListener)
				{
					System.Collections.IEnumerator vListenersEnum = m_vStateListener.GetEnumerator();
					int iNotifyListenerType = 0;

					// You take a condition notifying from a common station state classes and notifies a listener that requirement.
					while (vListenersEnum.MoveNext())
					{
						try
						{
							// Same any-bit test for each listener. An exception for one listener,
							// including a missing mask, only skips that listener.
							iNotifyListenerType = (int)m_hListenerNotifyType[vListenersEnum.Current];
							if ((iNotifyType & iNotifyListenerType) != 0)
							{
								((UpdateState)vListenersEnum.Current)(objEvent);
							}
						}
						catch (System.Exception e)
						{
						}
					}
				}
			}
		}

		//-----
		// * Chit switch instance.
		//-----
		public virtual void SelectSlipInstance(int iInstance)
		{
			lock (this)
			{
				// 1 selects the slip, 3 the validation and 4 the back-side slip. Any other number
				// throws IllegalParameterException, and a station that was not created throws
				// PrinterStateException -1.
				switch (iInstance)
				{
					case 1:
						if (m_SlipState != null)
						{
							// If the station is already current, nothing changes and
							// SetLastInstance is not called. When validation shares the slip
							// object, selecting 3 while the slip is current returns here.
							if(m_CurrentSlipState == m_SlipState)
								return;

							// The outgoing current station is passed to the incoming one before
							// the switch.
							m_SlipState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_SlipState;
						}
						else
						{
							throw new PrinterStateException(-1, "Does not exist a selected station.");
						}
						break;
					case 3:
						if (m_ValidationState != null)
						{
							if(m_CurrentSlipState == m_ValidationState)
								return;

							m_ValidationState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_ValidationState;
						}
						else
						{
							throw new PrinterStateException(-1, "Does not exist a selected station.");
						}
						break;
					case 4:
						if (m_SlipReverseState != null)
						{
							if(m_CurrentSlipState == m_SlipReverseState)
								return;

							m_SlipReverseState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_SlipReverseState;
						}
						else
						{
							throw new PrinterStateException(-1, "Does not exist a selected station.");
						}
						break;
					default:
						throw new IllegalParameterException(1004, "iInstance(" + iInstance + ")");
				}
			}
		}
		
		//-----
		// * Initialization of the start.
		//-----
		public virtual void StartInitialize(int iResetCounter)
		{
			// Only a larger counter starts an initialization, so the counter never decreases.
			// Example: after StartInitialize(3), a late StartInitialize(2) is ignored.
			if (m_iResetCounter < iResetCounter)
			{
				m_iResetCounter = iResetCounter;
				m_bInitializing = true;
			}
		}

		//-----
		// * Initialization ends.
		//-----
		public virtual void EndInitialize(int iResetCounter)
		{
			// An end from an older reset cannot clear a newer one. With the counter at 3,
			// EndInitialize(2) leaves the flag set and EndInitialize(3) clears it. While the flag
			// is set, ConfirmOfflineIndependentStation throws 5010.
			if (m_iResetCounter <= iResetCounter)
			{
				m_bInitializing = false;
			}
		}

		//-----
		// * Status to check the specified station status.
		//-----
		public virtual void ConfirmCondition(int iStation)
		{
			// Checks run in a fixed order: station support, device-wide conditions, the requested
			// station, offline handling from the stored ASB, other stations, then asynchronous
			// output. The earliest failing step decides the error.
			bool bChecked = false; // Checked specified station status
			PrinterStateException objErrorException = null;
			PrinterStateException objASBException = null;
			int iCheckStation = iStation;

			// Station 9 is checked as the receipt (0) everywhere except the asynchronous check at
			// the end, where the original number is restored.
			if (iStation == 9)
			{
				iStation = 0;
			}

			switch (iStation)
			{

			case 2:
				// The specified station is not supported.
				if (m_JournalState == null)
				{
					// Asking for a station that was not created fails with code 1004 before any
					// device check.
					throw new IllegalParameterException(1004);
				}
				bChecked = true;
				break;

			case 0:
				// The specified station is not supported.
				if (m_ReceiptState == null)
				{
					throw new IllegalParameterException(1004);
				}
				bChecked = true;
				break;

			case 1:
			case 5:
			case 6:
				// The specified station is not supported.
				if (m_CurrentSlipState == null)
				{
					throw new IllegalParameterException(1004);
				}
				bChecked = true;
				break;
				
			// Stations -1, 7 and 8 skip the per-station check but still pass through the
			// device-wide and other-station checks.
			case -1:
			case 7:
			case 8:
				break;

			default:
				throw new IllegalParameterException(1004);
			}

			try
			{
				// Device-wide conditions come first, so for example a firmware update or an
				// initialization in progress hides every station error.
				ConfirmOfflineIndependentStation(iStation);
			}
			catch (PrinterStateException e)
			{
				// Codes 0 and 5004 are held back. They are thrown only when the ASB offline bit is
				// set; otherwise they are dropped if the later checks pass.
				if (e.GetErrorCode() == 0 || e.GetErrorCode() == 5004)
				{
					// Cover opening or extension of not going to error. This error is saved as delayed to throw error.
					objASBException = e;
				}
				else
				{
					throw e;
				}
			}
			if (bChecked)
			{
				try
				{
					ConfirmConditionSt(iStation);
				}
				catch (IllegalParameterException e)
				{
					throw e;
				}
				catch (PrinterStateException e)
				{
					// Only code 1 is deferred, and it is thrown after the offline and
					// other-station checks; any other station error stops here.
					if (e.GetErrorCode() != 1)
					{
						throw e;
					}
					objErrorException = e;
				}
			}

			// Common.
			bool bCheckASB = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			// Uses the stored m_iAsb, not a fresh reading. With the offline bit set, a held code 0
			// or 5004 is reported before any other station is examined.
			if (bCheckASB)
			{
				// The held error is thrown first when offline.
				if (objASBException != null)
				{
					throw objASBException;
				}
			}

			// Check specified station status.
			try
			{
				// Other stations are checked before the offline error, so a paper condition at
				// another station is reported in preference to plain offline.
				ConfirmConditionAllStation(iStation);
			}
			catch (PrinterStateException e)
			{
				throw e;
			}

			// When offline, this point always throws: 2004 when capability 1 already holds power
			// state 2004, and code 0 otherwise.
			if (bCheckASB)
			{
				// Cannot be detected by offline 1.9/1.10.
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
						m_PrinterStatePropStruct.GetPowerState() == 2004)
				{
					throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
				}
				// Offline.
				throw new PrinterStateException(0, "The device is offline.");
			}

			// Power Error.
			if(objErrorException != null)
			{
				// The deferred code-1 error from the requested station.
				throw objErrorException;
			}

			// Cannot be detected by offline 1.9/1.10.
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
				m_PrinterStatePropStruct.GetPowerState() == 2004)
			{
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}

			// When processing the output is unknown.
			iStation = iCheckStation;

			// Asynchronous checks: 5 and 6 are blocked by either asynchronous mode, 9 only by
			// m_bAsyncMode, and 0, 1 and 2 only by m_bEJAsyncMode. Each block throws code 3.
			switch (iStation)
			{
				case 5:
				case 6:
					// Asynchronous output the processing condition under a busy station if.
					if (!m_bAsyncMode && !m_bEJAsyncMode)
						break;
					throw new PrinterStateException(3, "Under asynchronous output.");

				case 9:
					// Asynchronous output the processing condition under a busy station if.
					if (!m_bAsyncMode)
						break;
					throw new PrinterStateException(3, "Under asynchronous output.");

				case 0:
				case 1:
				case 2:
					// Asynchronous output the processing condition of the journal under the busy, if.
					if (!m_bEJAsyncMode)
						break;
					throw new PrinterStateException(3, "Under asynchronous output.");

				default:
					break;
			}
		}

		//-----
		// * Status to check the specified station status.
		//-----
		protected virtual void ConfirmConditionSt(int iStation)
		{
			// Station numbers other than 0, 1, 2, 5 and 6 pass silently. The slip-type station
			// receives the station number itself.
			switch (iStation)
			{
			case 2:
				// The specified station is not supported.
				if (m_JournalState == null)
				{
					throw new IllegalParameterException(1004);
				}
				try
				{
					m_JournalState.ConfirmCondition();
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
				break;

			case 0:
				// The specified station is not supported.
				if (m_ReceiptState == null)
				{
					throw new IllegalParameterException(1004);
				}
				try
				{
					m_ReceiptState.ConfirmCondition();
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
				break;

			case 1:
			case 5:
			case 6:
				// The specified station is not supported.
				if (m_CurrentSlipState == null)
				{
					throw new IllegalParameterException(1004);
				}
				try
				{
					m_CurrentSlipState.ConfirmCondition(iStation);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
				break;

			default:
				break;
			}
		}

		//-----
		// * State check the departmental condition.
		//-----
		protected void ConfirmConditionAllStation(int iStation)
		{
			// Common conditions at the time of ASB acquisition.
			bool bCheckASB = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			// Under the ASB offline bit, the receipt and journal are checked unless one of them is
			// the requested station, which ConfirmCondition has already checked.
			if (bCheckASB)
			{
				// Check end of receipt receipt
				if (m_ReceiptState != null && iStation != 0)
				{
					try
					{
						m_ReceiptState.ConfirmCondition();
					}
					catch (PrinterStateException e)
					{
						throw e;
					}
				}

				// Check Station end of the Journal.
				if (m_JournalState != null && iStation != 2)
				{
					try
					{
						m_JournalState.ConfirmCondition();
					}
					catch (PrinterStateException e)
					{
						throw e;
					}
				}
			}

			// Check your station remaining slips.
			if ((m_CurrentSlipState != null) &&
				(iStation != 1) &&
				(iStation != 6) &&
				(iStation != 5))
			{
				// The current slip-type station is checked on every call, offline or not, unless
				// the requested station is itself slip-type.
				try
				{
					m_CurrentSlipState.ConfirmCondition(iStation);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
			}
		}

		//-----
		// * Offline check.
		//-----
		public virtual void ConfirmOffline()
		{
			PrinterStateException objASBException = null;
			// No station is given, so one is chosen; later assignments override earlier ones,
			// which makes the receipt preferred, then the journal, then the slip. Example: journal
			// and slip present gives 2, and no station at all gives 0.
			int iStation = 0;

			if (m_SlipState != null)
			{
				iStation = 1;
			}
			if (m_JournalState != null)
			{
				iStation = 2;
			}
			if (m_ReceiptState != null)
			{
				iStation = 0;
			}
			try
			{
				ConfirmOfflineIndependentStation(iStation);
			}
			catch (PrinterStateException e)
			{
				// Same deferral of codes 0 and 5004 as in ConfirmCondition. They surface only when
				// the offline bit is set, after the receipt and journal checks.
				if (e.GetErrorCode() == 0 || e.GetErrorCode() == 5004)
				{
					// Cover opening to road is error.This error is saved as delayed to throw error.
					objASBException = e;
				}
				else
				{
					throw e;
				}
			}

			bool bCheckASB = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			// When offline, this method never returns normally. It throws, in this order of
			// precedence, a station error, the deferred error, 2004, or code 0.
			if (bCheckASB)
			{
				// Check Station end of receipt receipt
				if (m_ReceiptState != null)
				{
					try
					{
						m_ReceiptState.ConfirmCondition();
					}
					catch (PrinterStateException e)
					{
						throw e;
					}
				}

				// Check Station end of the Journal.
				if (m_JournalState != null)
				{
					try
					{
						m_JournalState.ConfirmCondition();
					}
					catch (PrinterStateException e)
					{
						throw e;
					}
				}

				if (objASBException != null)
				{
					throw objASBException;
				}

				// Cannot be detected by offline 1.9/1.10.
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
						m_PrinterStatePropStruct.GetPowerState() == 2004)
				{
					throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
				}

				// Offline.
				throw new PrinterStateException(0, "The device is offline.");
			}

			// Cannot be detected by offline 1.9/1.10.
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
				m_PrinterStatePropStruct.GetPowerState() == 2004)
			{
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}
		}

		//-----
		// * Detail analysis of ASB.
		//-----
		public virtual void CheckDetailsOfASB(int iASB,int iInkASB)
		{
			// Decodes the given ASB directly against the capability masks without touching m_iAsb
			// or the stored error state; only the cover flag is stored.
			int iCheckBitOffLine = m_PrinterStateCapStruct.GetASB_Offline();
			int iCheckBitCover = m_PrinterStateCapStruct.GetASB_Cover();
			int iCheckBitFeed = m_PrinterStateCapStruct.GetASB_PaperFeed();
			int iCheckBitMechanical = m_PrinterStateCapStruct.GetASB_Mechanical();
			int iCheckBitAutocutter = m_PrinterStateCapStruct.GetASB_Autocutter();
			int iCheckBitUnRecoverable = m_PrinterStateCapStruct.GetASB_UnRecoverable();
			int iCheckBitAutomatically = m_PrinterStateCapStruct.GetASB_Automatically();
			m_PrinterStateCapStruct.GetASB_JrnEnd();
			m_PrinterStateCapStruct.GetASB_RecEnd();

			bool bOffLine = CheckASB(iASB, iCheckBitOffLine);
			bool bCover = CheckASB(iASB, iCheckBitCover);
			bool bFeed = CheckASB(iASB, iCheckBitFeed);
			bool bMechanical = CheckASB(iASB, iCheckBitMechanical);
			bool bAutocutter = CheckASB(iASB, iCheckBitAutocutter);
			bool bUnRecoverable = CheckASB(iASB, iCheckBitUnRecoverable);
			bool bAutomatically = CheckASB(iASB, iCheckBitAutomatically);

			if (m_PrinterStatePropStruct != null)
				m_PrinterStatePropStruct.SetCoverOpen(bCover);

			// Ink and the roll stations are updated before any throw, so their state reflects this
			// ASB even when an error is reported.
			if (m_InkState != null)
			{
				m_InkState.CheckDetailsOfInkASB(iInkASB, 0);
			}

			if (m_ReceiptState != null)
			{
				m_ReceiptState.CheckDetailsOfASB(iASB);
			}

			if (m_JournalState != null)
			{
				m_JournalState.CheckDetailsOfASB(iASB);
			}

			// Errors are thrown in a fixed precedence: unrecoverable, cutter, mechanical, cover,
			// feed, auto-recoverable, offline. Example: cover and feed both set gives 201.
			if (bUnRecoverable)
			{
				throw new PrinterStateException(5001, "Unrecoverble error.");
			}
			if (bAutocutter)
			{
				throw new PrinterStateException(5002, "Cutter error.");
			}
			if (bMechanical)
			{
				throw new PrinterStateException(5003, "Mechanical error.");
			}
			if (bCover)
			{
				throw new PrinterStateException(201, "The cover is open.");
			}
			if (bFeed)
			{
				throw new PrinterStateException(0, "Under paper feeding.");
			}
			if (bAutomatically)
			{
				throw new PrinterStateException(5004, "Auto-recoverable error.");
			}
			if (bOffLine)
			{
				throw new PrinterStateException(0, "The device is offline.");
			}
		}

		//-----
		// * Status to check the specified station status.
		//-----
		protected virtual void ConfirmOfflineIndependentStation(int iStation)
		{
			// Device-wide checks run in priority order and the first match throws. The codes, in
			// order, are 2002, 5013, 5014, 5010, 2004, 5011, 5001, 5002, 5003, 201, ink errors, 0
			// and 5004.
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 2 &&
					m_PrinterStatePropStruct.GetPowerState() == 2002)
			{
				throw new PrinterStateException(2002, "The power supply of the device is off.");
			}

			if (m_bFirmwareUpdate)
			{
				throw new PrinterStateException(5013, "Rewriting the firmware.");
			}
			if (m_bFirmwareProcess)
			{
				throw new PrinterStateException(5014, "The printer is executing firmware process.");
			}
			if (m_bInitializing)
			{
				throw new PrinterStateException(5010, "The printer is currently being initialized.");
			}
			// Unable to determine the power status.
			if ((m_bGotASB == false) && (m_iAsb == -1))
			{
				// m_iAsb is -1 until the first AnalyzeASB, and again after a 2002 power event,
				// which also clears m_bGotASB. Until a new ASB arrives, every check stops here.
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}
			if (m_lExecuteClearTime != 0)
			{
				// Within 5000 ms of SetClear(true), this throws 5011. After that the mark is
				// dropped and later calls no longer check it. Example: set at 1000 ms and checked
				// at 3000 ms throws; checked at 7000 ms (6000 > 5000) drops the mark.
				if ((m_lExecuteClearTime + 5000) >= (DateTime.Now.Ticks / 10000))
				{
					throw new PrinterStateException(5011, "Deleting the data within the printer.");
				}
				m_lExecuteClearTime = 0;
			}
			
			// This is the error state AnalyzeASB stored, not a fresh reading.
			int iErrorCode = m_PrinterStatePropStruct.GetErrorState();
			if (iErrorCode == 5001)
			{
				throw new PrinterStateException(5001, "Unrecoverble error.");
			}
			if (iErrorCode == 5002)
			{
				throw new PrinterStateException(5002, "Cutter error.");
			}
			if (iErrorCode == 5003)
			{
				string sMessage = "Mechanical error.";
				// A receipt jam state of 1022 changes only the message text.
				if ((m_ReceiptState != null) && (m_ReceiptState.GetPaperJamState() == 1022))
				{
					sMessage = "The printer is jammed with a label form";
				}
				// With the cover open, a mechanical error is not thrown here; the cover check
				// below reports 201 instead.
				if (m_PrinterStatePropStruct.GetCoverOpen() == false)
				{
					throw new PrinterStateException(5003, sMessage);
				}
			}
			if (m_PrinterStatePropStruct.GetCoverOpen())
			{
				throw new PrinterStateException(201, "The cover is open.");
			}
			if (m_InkState != null)
			{
				try
				{
					// Ink errors rank after the cover but before paper feed and auto-recoverable
					// errors.
					m_InkState.ConfirmCondition(iStation);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
			}
			if (m_PrinterStatePropStruct.GetPaperFeed())
			{
				throw new PrinterStateException(0, "Under paper feeding.");
			}
			if (iErrorCode == 5004)
			{
				throw new PrinterStateException(5004, "Auto-recoverable error.");
			}
		}

		//-----
		// Event listener.
		//-----
		public void AddStateListener(UpdateState objListener)
		{
			// Uses m_iDefaultNotifyType as the mask and ordinary, non-priority placement.
			AddStateListener(objListener, m_iDefaultNotifyType, false);
		}
		
		//-----
		// * Add the specified notification event listener conditions.
		//-----
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority)
		{
			lock (this)
			{
				if (objListener == null)
					throw new IllegalParameterException(1004, "objListener");

				if (m_vStateListener == null)
				{
					m_vStateListener = new System.Collections.ArrayList();
					m_hListenerNotifyType = new System.Collections.Hashtable();
					m_hListenerPriority = new System.Collections.Hashtable();
				}

				lock (m_vStateListener)
				{
					if (!m_vStateListener.Contains(objListener))
					{
						// Priority listeners take key 0 of the priority table, and others start at
						// 4. Adding a listener that is already in the list changes nothing, not
						// even its mask.
						if (bPriority)
						{
							AddStateListener(objListener, iNotifyType, 0);
						}
						else
						{
							AddStateListener(objListener, iNotifyType, 4);
						}
					}
				}
			}
		}

		//-----
		// * Add the specified notification event listener conditions.
		//-----
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType,int iPriority)
		{
			lock (this)
			{
				if (objListener == null)
					throw new IllegalParameterException(1004, "objListener");

				// Create an event listener container.
				if (m_vStateListener == null)
				{
					m_vStateListener = new System.Collections.ArrayList();
					m_hListenerNotifyType = new System.Collections.Hashtable();
					m_hListenerPriority = new System.Collections.Hashtable();
				}

				// Exclusive control shall start.
				lock (m_vStateListener)
				{
					// Storing the listener.
					if (!m_vStateListener.Contains(objListener))
					{
						// Store in a container in addition to the notification of the condition.
						int iWork = iPriority;
						// Only priority 4 searches for a free key; any other priority is stored
						// under the key given. Example: with keys 4 and 5 in use, the new listener
						// gets 6.
						if (iPriority == 4)
						{
							while (m_hListenerPriority[iWork] != null)
							{
								iWork++;
							};
						}
						int iNotify = iNotifyType;
						Int32 tmpObj1 = iWork;
						// The list, the mask table and the priority table are updated together
						// under the lock, because dispatch reads all three.
						m_vStateListener.Add(objListener);
						m_hListenerNotifyType[objListener] = iNotify;
						m_hListenerPriority[tmpObj1] = objListener;
					}
				}
			}
		}
		
		//-----
		// -Remove the listener.
		//-----
		public virtual void RemoveStateListener(UpdateState objListener)
		{
			lock (this)
			{
				if (objListener == null)
					throw new IllegalParameterException(1004, "objListener");

				if (m_vStateListener == null)
					return;
				
				// Exclusive control shall start.
				lock (m_vStateListener)
				{
					// Remove the listener.
					if ((m_vStateListener != null) && (m_vStateListener.Contains(objListener)))
					{
						// Removes the listener from all three containers. The priority table is
						// searched by value, and the loop stops after the first removal because
						// changing a Hashtable invalidates its key enumerator.
						CommonConvert.VectorRemoveElement(m_vStateListener, objListener);
						m_hListenerNotifyType.Remove(objListener);
						System.Collections.IEnumerator objKeys = m_hListenerPriority.Keys.GetEnumerator();
						while (objKeys.MoveNext())
						{
							System.Object objKeyWork = objKeys.Current;
							System.Object objValueWork = m_hListenerPriority[objKeyWork];
							if (objValueWork != null && objValueWork.Equals(objListener))
							{
								m_hListenerPriority.Remove(objKeyWork);
								break;
							}
						}
					}
				}
			}
		}

		//-----
		// * Check the contents of the printer status of the acquisition (ASB header).
		//-----
		public virtual void Analyze37Header(byte[] abyData)
		{
			lock (this)
			{
				// Needs at least three bytes and a first byte of 55. Byte 1 selects the handling,
				// and unknown types are ignored.
				int iLength = abyData.Length;
				if (iLength < 3 || abyData[0] != 55)
				{
					throw new IllegalParameterException(1004, "abyData");
				}
				
				// Data type determination.
				byte byDataType = abyData[1];

				switch (byDataType)
				{

				case 35:// '#'
					// The receipt and the current slip-type station parse their own headers;
					// without the station, the packet is dropped.
					if (m_ReceiptState != null)
					{
						m_ReceiptState.Analyze37Header(abyData);
					}
					break;

				case 37:// '%'
					// Ends the SetClear window at once, so ConfirmOfflineIndependentStation stops
					// throwing 5011 before 5000 ms have passed.
					m_lExecuteClearTime = 0;

					break;

				case 69:// 'E'
					//---------
					// * Battery status.
					//---------
					bool bPowerSupply = false;
					bool bBattery = false;

					int iPowerSupplyState = 0;
					int iBatteryState = 0;

					// Obtaining a power status / Battery status.
					byte byStatus = abyData[2];
					// Byte 2 gives the supply: 48 maps to 1015 and 49 to 1016. Byte 3 then gives
					// the battery. Under 48, byte 52 maps to 1020 and 48 to 51 map to 1021. Under
					// 49, bytes 48 to 51 map to 0, 1017, 1018 and 1019. Unlisted values leave 0.
					// This branch reads byte 3, so the packet needs four bytes.
					switch (byStatus)
					{
						case 48:
							iPowerSupplyState = 1015;
							if (abyData[3] == 52)
							{
								iBatteryState = 1020;
							}
							else if (abyData[3] >= 48 && abyData[3] <= 51)
							{
								iBatteryState = 1021;
							}
							break;

						case 49:
							iPowerSupplyState = 1016;
							switch (abyData[3])
							{
								case 48:
									iBatteryState = 0;
									break;

								case 49:
									iBatteryState = 1017;
									break;

								case 50:
									iBatteryState = 1018;
									break;

								case 51:
									iBatteryState = 1019;
									break;

								default:
									break;
							}
							break;

						default:
							break;
					}

					// Changes are detected against the stored values before they are overwritten,
					// so only the parts that differ are notified. Example: supply unchanged at
					// 1016 and battery moving from 0 to 1017 sends only 100004.
					if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyState)
					{
						bPowerSupply = true;
					}

					if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryState)
					{
						bBattery = true;
					}

					// Set the power state/battery state in printer status.
					try
					{
						m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyState);
						m_PrinterStatePropStruct.SetBatteryState(iBatteryState);
					}
					catch (IllegalParameterException e)
					{
						throw e;
					}

					// Power supply state/Battery status to notify the callback.
					NotifyBatteryState(bPowerSupply, bBattery, null);
					break;

				case 78:// 'N'
					if (m_CurrentSlipState != null)
					{
						m_CurrentSlipState.Analyze37Header(abyData);
					}
					break;

				case 36:// '$'
					break;

				default:
					break;
				}
			}
		}
		
		//-----
		// * Printer status analysis.
		//-----
		public virtual void AnalyzeASB(int iASB)
		{
			lock (this)
			{
				// Marks that an ASB has arrived. Together with m_iAsb being set below, this lifts
				// the 2004 check in ConfirmOfflineIndependentStation.
				m_bGotASB = true;
				// State in the ASB analysis.
				int iCheckBitCover = m_PrinterStateCapStruct.GetASB_Cover();
				int iCheckBitFeed = m_PrinterStateCapStruct.GetASB_PaperFeed();
				int iCheckBitMechanical = m_PrinterStateCapStruct.GetASB_Mechanical();
				int iCheckBitAutocutter = m_PrinterStateCapStruct.GetASB_Autocutter();
				int iCheckBitUnRecoverable = m_PrinterStateCapStruct.GetASB_UnRecoverable();
				int iCheckBitAutomatically = m_PrinterStateCapStruct.GetASB_Automatically();
				
				bool bCover = CheckASB(iASB, iCheckBitCover);
				bool bFeed = CheckASB(iASB, iCheckBitFeed);
				bool bMechanical = CheckASB(iASB, iCheckBitMechanical);
				bool bAutocutter = CheckASB(iASB, iCheckBitAutocutter);
				bool bUnRecoverable = CheckASB(iASB, iCheckBitUnRecoverable);
				bool bAutomatically = CheckASB(iASB, iCheckBitAutomatically);
				
				// Previous values are read before the struct is updated, so that changes can be
				// detected.
				bool bCoverOld = m_PrinterStatePropStruct.GetCoverOpen(); // Old cover state.
				int iErrorOld = m_PrinterStatePropStruct.GetErrorState();// Old error state.
				
				m_PrinterStatePropStruct.SetCoverOpen(bCover);
				m_PrinterStatePropStruct.SetPaperFeed(bFeed);

				// Determine the error state.
				int iErrorNew = 0;
				// Only one error is kept, by precedence 5001, 5002, 5003, then 5004; with none set
				// the value is 0. Example: mechanical and auto-recoverable both set stores 5003.
				if (bUnRecoverable)
				{
					iErrorNew = 5001;
				}
				else if (bAutocutter)
				{
					iErrorNew = 5002;
				}
				else if (bMechanical)
				{
					iErrorNew = 5003;
				}
				else if (bAutomatically)
				{
					iErrorNew = 5004;
				}

				try
				{
					m_PrinterStatePropStruct.SetErrorState(iErrorNew);
				}
				catch (IllegalParameterException e)
				{
					// ignore
				}

				// If you have changed the status within the printer, Status to notify the listener.
				if (bCover != bCoverOld)
				{
					// The ink station learns the new cover state before listeners are told. Cover
					// notifications are sent only on a change.
					if (m_InkState != null)
					{
						m_InkState.SetCoverStatus(bCover);
					}
					NotifyCoverState(null);
				}
				if (iErrorNew != iErrorOld)
				{
					// Error notifications fire only on a change, including a change back to 0.
					NotifyErrorState(iErrorNew, null);
				}

				// Station analysis runs after the common fields are set, and m_iAsb is updated
				// only after it, so during this call m_iAsb still holds the previous ASB.
				if (m_JournalState != null)
				{
					m_JournalState.AnalyzeASB(iASB);
				}
				if (m_ReceiptState != null)
				{
					m_ReceiptState.AnalyzeASB(iASB);
				}
				if (m_CurrentSlipState != null)
				{
					m_CurrentSlipState.AnalyzeASB(iASB);
				}

				m_iAsb = iASB;
				// Pulls the stations' new paper and slip-select values into the prop struct.
				UpdatePropStruct();
			}
		}

		//-----
		// * Check the ASB.
		//-----
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{
			// Unable to compare the bit.
			if (iCheckBit == 0)
			{
				// A zero mask reports false. Otherwise every bit of the mask must be set: with an
				// ASB of 12, mask 8 gives true and mask 24 gives false. An ASB of -1 has every bit
				// set, so any nonzero mask gives true.
				return false;
			}

			if ((iASB & iCheckBit) != iCheckBit)
			{
				return false;
			}
			return true;
		}
		
		//-----
		// * Printer ink state analysis.
		//-----
		public void AnalyzeInkASB(int iInkASB)
		{
			lock (this)
			{
				if (m_InkState != null)
				{
					// The cached ink struct is refreshed right after analysis, so NotifyInkState
					// and GetPrinterInkStruct see the new cartridge states.
					m_InkState.AnalyzeInkASB(iInkASB);
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
			}
		}

		//-----
		// *	Printer Extended Status analysis.
		//-----
		public virtual void AnalyzeExtASB(int iExtASB)
		{
			lock (this)
			{
				// The value is stored, then forwarded to each roll station and the current
				// slip-type station before the prop struct is refreshed.
				m_iExtAsb = iExtASB;
				if (m_JournalState != null)
				{
					m_JournalState.AnalyzeExtASB(iExtASB);
				}
				if (m_ReceiptState != null)
				{
					m_ReceiptState.AnalyzeExtASB(iExtASB);
				}
				if (m_CurrentSlipState != null)
				{
					m_CurrentSlipState.AnalyzeExtASB(iExtASB);
				}

				UpdatePropStruct();
			}
		}

		//-----
		// * Power state analysis.
		//-----
		public virtual void AnalyzePowerState(int iPower)
		{
			lock (this)
			{
				int iPowerState = iPower;
				// The raw value is kept for SetBuzzer, before any of the mapping below.
				m_iLastPowerState = iPower;
				//---------
				// * Offline has been lost in the ASB, Power off has been generated in the printer if it has become online.
				//---------
				if (iPowerState == 2002
						|| iPowerState == 1)
				{
					//---------
					// * Initialize the retained CurrentSlipState.Select.
					//---------
					if (m_CurrentSlipState != null)
					{
						try
						{
							// -1 resets the selection held by the current slip-type station; the
							// other slip-type stations keep theirs.
							m_CurrentSlipState.SetSelect(-1);
						}
						catch (System.Exception e)
						{
							// I do not think that the exception is thrown.

						}
					}
					//---------
					// * Clear the ASB acquisition flag.
					//---------
					m_bGotASB = false;

					// ASB setting.
					if (iPowerState == 1)
					{
						// Value 1 ends here: the ASB flag is cleared but m_iAsb keeps its last
						// value, and no power state is stored or sent.
						if (m_InkState != null)
						{
							m_InkState.SetCoverStatus(false);
						}
						return;
					}
					else
					{
						// For 2002 the stored ASB is forgotten as well, so the power-unknown check
						// in ConfirmOfflineIndependentStation applies until the next AnalyzeASB.
						m_iAsb = -1;
					}
				}

				//---------
				// * Power off has been generated in the printer if it has become online.
				//---------
				if (iPowerState == 2002
						|| iPowerState == 2003)
				{
					// Same capability mapping as NotifyPowerState: capability 1 turns 2002 and
					// 2003 into 2004, and capability 2 turns 2004 into 2003.
					if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
					{
						iPowerState = 2004;
					}
				}
				else if (iPowerState == 2004
						&& m_PrinterStateCapStruct.GetCapPowerReporting() == 2)
				{
					iPowerState = 2003;
				}

				//---------
				// * Maintains the last status.
				//---------
				m_iTempPowerState = iPowerState;

				// m_iTempPowerState keeps the mapped value, while capability 0 forces the value
				// compared and stored here to 0.
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 0)
				{
					iPowerState = 0;
				}
				//---------
				// *  Online and Offline if the same as the last state, Event is generated if they are different.
				//---------
				if (m_PrinterStatePropStruct.GetPowerState() != iPowerState)
				{
					// Example: stored 0 and new 2001 stores 2001 but sends nothing; stored 2004
					// and new 2001 stores and sends 2001.
					bool bOldOnline = false;
					if(m_PrinterStatePropStruct.GetPowerState() == 0)
					{
						bOldOnline = true;
					}
					// While the buzzer is on, 2003 and 2004 are neither stored nor sent, and
					// SetBuzzer(false) replays them later. Other values go through either way.
					if (!m_bBuzzer || iPowerState != 2003 &&
						iPowerState != 2004)
					{
						try
						{
							m_PrinterStatePropStruct.SetPowerState(iPowerState);
						}
						catch (IllegalParameterException e)
						{
						}
						
						// Unable to detect online because there is no way to get the state.
						// We do not notify the Event(Online ⇒ Online).
						if(!bOldOnline || (iPowerState != 2001 && iPowerState != 0))
						{
							NotifyPowerState(iPowerState, null);
						}
					}
				}
			}
		}
		
		//-----
		// * State update of this class.
		//-----
		protected virtual void UpdatePropStruct()
		{
			// Copies paper states into station slots 2, 0 and 1. An IllegalParameterException from
			// any of them stops the refresh, leaving later slots and the slip selection unchanged.
			if (m_JournalState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(2, m_JournalState.GetPaperState());
				}
				catch (IllegalParameterException e)
				{
					return;
				}
			}
			if (m_ReceiptState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(0, m_ReceiptState.GetPaperState());
				}
				catch (IllegalParameterException e)
				{
					return;
				}
			}
			if (m_CurrentSlipState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(1, m_CurrentSlipState.GetPaperState());
				}
				catch (IllegalParameterException e)
				{
					return;
				}
				// m_bCalledService is passed through, so the refresh in GetPrinterPropStruct calls
				// GetSelect with true, while event-driven refreshes call it with false.
				int iSlipSelect = m_CurrentSlipState.GetSelect(1, m_bCalledService);
				try
				{
					m_PrinterStatePropStruct.SetSlipSelect(iSlipSelect);
				}
				catch (IllegalParameterException e)
				{
				}
			}
		}

		//-----
		// * Update state.
		//-----
		public virtual void UpdateState(StateEvent objEvent, int iNotifyType)
		{
			// Callback entry from the stations. States 45 to 48 are rebroadcast per station as ink
			// states, and other events go out by mask.
			if (objEvent == null)
				throw new IllegalParameterException(1004, "objEvent");

			int iState = objEvent.GetState();

			switch(iState)
			{
				case 45:
				case 46:
				case 47:
				case 48:
					UpdateInkState(objEvent);
					break;

				default:
					// An event of type 2 with state 5 goes to a single listener that holds bit 64.
					// That is priority 1 when the slip selection is 1130, 1132 or 1133; otherwise
					// priority 2; otherwise the lowest priority key that holds bit 64.
					if (objEvent.GetEventType() == 2 && iState == 5)
					{
						if (IsNeedNotifyState(64))
						{
							// Listener to notify the object specified.
							UpdateState objListener = null;
							lock (m_vStateListener)
							{
								// Select the state manager station object for notify.
								int iSelect = m_CurrentSlipState.GetSelect(5, false);
								if (iSelect == 1130
									|| iSelect == 1132
									|| iSelect == 1133)
								{
									objListener = GetTargetListener(1, 64);
								}
								if (objListener == null)
								{
									objListener = GetTargetListener(2, 64);
								}
								// The search runs from 0 up to the largest key. Example: keys 0, 4
								// and 5 with only key 5 holding bit 64 selects key 5.
								if (objListener == null && m_hListenerPriority.Count > 0)
								{
									int iCount = 0;
									int iMaxPriority = 0;
									foreach (object key in m_hListenerPriority.Keys)
									{
										iMaxPriority = Math.Max(iMaxPriority, (int)key);
									}
									while (objListener == null && iCount <= iMaxPriority)
									{
										objListener = GetTargetListener(iCount, 64);
										iCount++;
									}
								}

								if (objListener != null)
								{
									// The chosen listener must still pass the any-bit mask test in
									// NotifyEvent before it is called.
									NotifyEvent(objEvent, objListener, 64);
								}
							}
						}
					}
					else
					{
						NotifyEvent(objEvent, iNotifyType);
					}
					break;
			}
			// Type 1 events refresh the cached ink struct and the prop struct after notification,
			// so listeners are called before the stored status changes.
			if (objEvent.GetEventType() == 1)
			{
				if (m_InkState != null)
				{
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}

		/// <summary>
		/// Handles ink states 45 to 48 the same way as the two-argument overload, but sends other
		/// events to every listener without mask filtering. Type 1 events also refresh the status
		/// afterwards.
		/// </summary>
		public void UpdateState(StateEvent objEvent)
		{
			if (objEvent == null)
				throw new IllegalParameterException(1004, "objEvent");

			int iState = objEvent.GetState();

			switch(iState)
			{
				case 45:
				case 46:
				case 47:
				case 48:
					UpdateInkState(objEvent);
					break;

				default:
					NotifyEvent(objEvent, null);
					break;
			}
			if (objEvent.GetEventType() == 1)
			{
				if (m_InkState != null)
				{
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}
		
		//-----
		// * Update the ink state.
		//-----
		protected virtual void UpdateInkState(StateEvent objEvent)
		{
			// Maps an incoming state 45, 46, 47 or 48 to a journal, receipt and slip triple and
			// broadcasts each value with bit 2. Example: 47 sends 43, 47 and 51. Any other state
			// throws.
			if (objEvent == null)
				throw new IllegalParameterException(1004, "objEvent");

			if (!IsNeedNotifyState(2))
			{
				return;
			}
			int iInkState;
			int iInkState_R;
			int iInkState_S;
			int iNotifyState = objEvent.GetState();
			switch (iNotifyState)
			{
				case 45:
					iInkState = 41;
					iInkState_R = 45;
					iInkState_S = 49;
					break;

				case 47:
					iInkState = 43;
					iInkState_R = 47;
					iInkState_S = 51;
					break;

				case 46:
					iInkState = 42;
					iInkState_R = 46;
					iInkState_S = 50;
					break;

				case 48:
					iInkState = 44;
					iInkState_R = 48;
					iInkState_S = 52;
					break;

				default:
					throw new IllegalParameterException(1004, "iState(" + iNotifyState + ")");
			}

			if (m_JournalState != null)
			{
				// The same event object is reused, with its state set before each broadcast, so
				// afterwards it holds the last station's value.
				objEvent.SetState(iInkState);
				NotifyEvent(objEvent, 2);
			}
			if (m_ReceiptState != null)
			{
				objEvent.SetState(iInkState_R);
				NotifyEvent(objEvent, 2);
			}
			if (m_CurrentSlipState != null)
			{
				objEvent.SetState(iInkState_S);
				NotifyEvent(objEvent, 2);
			}
		}

		//-----
		// * Firmware writing start.
		//-----
		public virtual void StartFirmwareProcess()
		{
			// While this is set, ConfirmOfflineIndependentStation throws 5014. The field is
			// volatile, so Confirm calls on other threads see it without the lock.
			m_bFirmwareProcess = true;
		}

		//-----
		// * Firmware writing exit.
		//-----
		public virtual void EndFirmwareProcess()
		{
			m_bFirmwareProcess = false;
		}
		
		//-----
		// * Firmware rewriting start.
		//-----
		public virtual void StartFirmwareUpdate()
		{
			// While this is set, ConfirmOfflineIndependentStation throws 5013, which takes
			// precedence over 5014.
			m_bFirmwareUpdate = true;
		}

		//-----
		// * Firmware rewriting exit.
		//-----
		public virtual void EndFirmwareUpdate()
		{
			m_bFirmwareUpdate = false;
		}

		//-----
		// * Notification requirements determination conditions.
		//-----
		protected virtual bool IsNeedNotifyState(int iState)
		{
			// Check.
			if (m_hListenerNotifyType == null || m_hListenerNotifyType.Count == 0)
				return false;

			// Exclusive control shall start.
			lock (m_hListenerNotifyType)
			{
				// I judge whether the condition corresponds to a listener.
				System.Collections.IEnumerator objNotifyType = m_hListenerNotifyType.Values.GetEnumerator();
				// True when a single listener's mask holds every bit of iState. Example: with a
				// listener mask of 3, querying 2 gives true and querying 4 gives false. With no
				// listeners it is false, so the Notify methods build no events.
				bool bNeedNotify = false;
				int iListenerType = 0;
				while (objNotifyType.MoveNext())
				{
					try
					{
						iListenerType = (int)objNotifyType.Current;
					}
					catch (System.Exception e)
					{
						// ignore.
					}
					// Exact match.
					if ((iState & iListenerType) == iState)
					{
						bNeedNotify = true;
						break;
					}
				}
				return bNeedNotify;
			}
		}

		//-----
		// * Get the listener of the specified priority.
		//-----
		protected virtual UpdateState GetTargetListener(int iPriority, int iNotifyType)
		{
			// Looks up the listener at exactly this priority key and returns it only if its mask
			// holds every bit of iNotifyType; otherwise it returns null, so callers can try
			// another key.
			UpdateState objListener = (UpdateState)m_hListenerPriority[iPriority];
			if (objListener != null)
			{
				int iListenerNotify = (int)m_hListenerNotifyType[objListener];
				// Exact match.
				if ((iListenerNotify & iNotifyType) == iNotifyType)
				{
					return objListener;
				}
			}
			return null;
		}

		//-----
		// * Switching from USB to serial flag.
		//-----
		public void SetUsbSerialMode(bool bSet)
		{
		}
	}
}
