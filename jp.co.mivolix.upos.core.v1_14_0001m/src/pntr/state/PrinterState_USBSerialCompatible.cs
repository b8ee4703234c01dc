/*
 * Tracks a printer's overall condition (power, cover, paper, ink, battery and error state) and
 * decides whether a station may be used now. Initialize builds the journal, receipt, three
 * slip-variant and ink sub-states by reflection and registers this object with each one as its
 * callback. The Analyze methods then decode status values into the shared property struct, pass
 * the raw value on to the sub-states and raise events. Listeners register with a bit mask of
 * notify types and a priority slot, and NotifyState and NotifyEvent deliver each event to the
 * listeners whose mask matches. The ConfirmCondition and ConfirmOffline methods read the cached
 * state in a fixed order and throw PrinterStateException with the first blocking error code, and
 * Initialize has to run first because most other methods dereference the property struct it
 * creates.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using CommonPrinterService = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	using System;
	using System.Reflection;

	using CommonMICRService = jp.co.mivolix.upos.core.v1_14_0001m.micr.CommonMICRService;
	using CommonConvert     = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonConvert;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;

	/// <summary>
	/// Implements the printer, confirm, analyzer, MICR and check state interfaces and
	/// StateCallback, the last of which makes it the callback that Initialize hands to every
	/// sub-state it creates.
	/// </summary>
	public class PrinterState_USBSerialCompatible : BasePrinterState ,BaseConfirmState ,BaseState_USBSerialCompatible ,BaseStateAnalyzer ,BaseMICRState ,BaseCheckState ,StateCallback 
	{
		// Error codes
		private const int ERROR_GENERAL = 0;
		/// <summary>
		/// PrinterStateException carries these error codes. Several share values with the power
		/// states below: ERROR_POWER_OFF and POWER_STATE_OFF are both 2002, and
		/// ERROR_POWER_OFF_OFFLINE and POWER_STATE_OFF_OFFLINE are both 2004.
		/// </summary>
		private const int ERROR_FAILURE = -1;
		private const int ERROR_PAPER_END = 1;
		private const int ERROR_BUSY = 3;
		private const int ERROR_COVER_OPEN = 201;
		private const int ERROR_ILLEGAL = 1004;
		private const int ERROR_RECEIPT_PAPER_END = 1137;
		private const int ERROR_POWER_OFF = 2002;
		private const int ERROR_POWER_OFF_OFFLINE = 2004;
		private const int ERROR_UNRECOVERABLE = 5001;
		private const int ERROR_CUTTER = 5002;
		private const int ERROR_MECHANICAL = 5003;
		private const int ERROR_AUTORECOVER = 5004;
		/// <summary>
		/// Initializing, buffer-clearing and firmware codes are raised only by
		/// ConfirmOfflineIndependentStation. They come from the flags set by StartInitialize,
		/// SetClear, StartFirmwareProcess and StartFirmwareUpdate, or from a pending offline
		/// response.
		/// </summary>
		private const int ERROR_INITIALIZING = 5010;
		private const int ERROR_BUFFER_CLEARING = 5011;
		private const int ERROR_FIRMWARE_WRITING = 5013;
		private const int ERROR_FIRMWARE_PROCESS = 5014;

		/// <summary>
		/// Compared with the receipt sub-state's paper jam state, and used only to choose the
		/// message of a mechanical error.
		/// </summary>
		private const int PAPER_JAM_LABEL = 1022;
		/// <summary>
		/// Length, in milliseconds, of the window opened by SetClear(true), during which status
		/// checks report buffer clearing.
		/// </summary>
		private const long CLEAR_DEMAND_SPAN = 5000L;

		// Stations
		private const int STATION_NONE = -1;
		/// <summary>
		/// The numeric order matters because ConfirmOfflineIndependentStation tests iStation &lt;=
		/// STATION_REVERSESIDE. STATION_NONE through STATION_REVERSESIDE, plus STATION_MICR,
		/// therefore fall under its USB-serial power downgrade.
		/// </summary>
		private const int STATION_RECEIPT = 0;
		private const int STATION_SLIP = 1;
		private const int STATION_JOURNAL = 2;
		private const int STATION_VALIDATION = 3;
		private const int STATION_REVERSESIDE = 4;
		private const int STATION_OCR = 5;
		private const int STATION_MICR = 6;
		private const int STATION_SUB_VALIDATION = 7;
		private const int STATION_SUB_REVERSESIDE = 8;
		/// <summary>
		/// The ConfirmCondition paths check STATION_ALL as the receipt station and restore it only
		/// for the final asynchronous-output test.
		/// </summary>
		private const int STATION_ALL = 9;

		// Slip selections
		private const int SELECT_VALIDATION = 1130;
		/// <summary>
		/// Together with SELECT_VALIDATION, these slip selections make UpdateState offer a
		/// station-offline warning to the priority-1 listener first.
		/// </summary>
		private const int SELECT_BACK_SIDE = 1132;
		private const int SELECT_FRONT_BACK = 1133;

		// Power states
		private const int POWER_STATE_UNKNOWN = 0;
		/// <summary>
		/// POWER_EVENT_OFFLINE is an input to AnalyzePowerState only. That method resets status
		/// tracking and returns before storing anything, so it never stores this value as a power
		/// state.
		/// </summary>
		private const int POWER_EVENT_OFFLINE = 1;
		private const int POWER_STATE_ONLINE = 2001;
		private const int POWER_STATE_OFF = 2002;
		private const int POWER_STATE_OFFLINE = 2003;
		private const int POWER_STATE_OFF_OFFLINE = 2004;

		// Power reporting capability
		private const int POWER_REPORTING_NONE = 0;
		/// <summary>
		/// With m_bUSBSerialCompatible set, several paths treat POWER_REPORTING_ADVANCED as
		/// POWER_REPORTING_STANDARD, which merges off and offline into POWER_STATE_OFF_OFFLINE.
		/// </summary>
		private const int POWER_REPORTING_STANDARD = 1;
		private const int POWER_REPORTING_ADVANCED = 2;

		// Notify types
		private const int NOTIFY_POWER = 1;
		/// <summary>
		/// Notify types are single bits, so a listener's mask can combine them. For example, a mask
		/// of 1 | 8 = 9 receives power and cover events but not paper events.
		/// </summary>
		private const int NOTIFY_INK = 2;
		private const int NOTIFY_BATTERY = 4;
		private const int NOTIFY_COVER = 8;
		private const int NOTIFY_PAPER = 16;
		private const int NOTIFY_WARNING = 32;
		private const int NOTIFY_STATION_OFFLINE = 64;
		private const int NOTIFY_ERROR = 128;
		private const int NOTIFY_DOWNLOADING = 256;

		// Event types
		private const int EVENT_CONTROL = 1;
		/// <summary>
		/// NotifyState(int, UpdateState, int) turns a notify type into one of these event types.
		/// Only EVENT_CONTROL events make UpdateState refresh the cached structs.
		/// </summary>
		private const int EVENT_WARNING = 2;
		private const int EVENT_FATAL = 3;
		private const int EVENT_DOWNLOADING = 4;

		/// <summary>
		/// UpdateState(StateEvent, int) delivers this warning state to one chosen listener instead
		/// of broadcasting it.
		/// </summary>
		private const int STATE_STATION_OFFLINE = 5;

		// Status update values
		private const int SUE_COVER_OPEN = 11;
		private const int SUE_COVER_OK = 12;
		private const int SUE_JRN_EMPTY = 21;
		private const int SUE_JRN_NEAREMPTY = 22;
		private const int SUE_JRN_PAPEROK = 23;
		private const int SUE_REC_EMPTY = 24;
		private const int SUE_REC_NEAREMPTY = 25;
		private const int SUE_REC_PAPEROK = 26;
		private const int SUE_SLP_EMPTY = 27;
		private const int SUE_SLP_NEAREMPTY = 28;
		private const int SUE_SLP_PAPEROK = 29;
		/// <summary>
		/// Cartridge values come in blocks of four per station (empty, head cleaning, near empty,
		/// OK). UpdateInkState turns a receipt value into the matching journal and slip values.
		/// </summary>
		private const int SUE_JRN_CARTRIDGE_EMPTY = 41;
		private const int SUE_JRN_HEAD_CLEANING = 42;
		private const int SUE_JRN_CARTRIDGE_NEAREMPTY = 43;
		private const int SUE_JRN_CARTRIDGE_OK = 44;
		private const int SUE_REC_CARTRIDGE_EMPTY = 45;
		private const int SUE_REC_HEAD_CLEANING = 46;
		private const int SUE_REC_CARTRIDGE_NEAREMPTY = 47;
		private const int SUE_REC_CARTRIDGE_OK = 48;
		private const int SUE_SLP_CARTRIDGE_EMPTY = 49;
		private const int SUE_SLP_HEAD_CLEANING = 50;
		private const int SUE_SLP_CARTRIDGE_NEAREMPTY = 51;
		private const int SUE_SLP_CARTRIDGE_OK = 52;

		// Ink cartridge states
		private const int CARTRIDGE_NORMAL = 0;
		/// <summary>
		/// Cartridge states are read from the ink struct. CARTRIDGE_NORMAL is 0, which is also the
		/// filler that NotifyInkState uses for unread cartridge slots.
		/// </summary>
		private const int CARTRIDGE_HEAD_CLEANING = 1011;
		private const int CARTRIDGE_NEAREND = 1012;
		private const int CARTRIDGE_END = 1013;
		private const int CARTRIDGE_REMOVED = 1014;

		// Power supply and battery states
		private const int POWER_SUPPLY_ADAPTER = 1015;
		/// <summary>
		/// Analyze37Header stores these supply and battery values in the property struct.
		/// BATTERY_LEVEL_0 equals 0, which is also the value left when no battery byte matches.
		/// </summary>
		private const int POWER_SUPPLY_BATTERY = 1016;
		private const int BATTERY_LEVEL_0 = 0;
		private const int BATTERY_LEVEL_1 = 1017;
		private const int BATTERY_LEVEL_2 = 1018;
		private const int BATTERY_LEVEL_3 = 1019;
		private const int BATTERY_FULL = 1020;
		private const int BATTERY_CHARGING = 1021;

		/// <summary>
		/// NotifyBatteryState sends these values to listeners, one per supply or battery state
		/// above.
		/// </summary>
		private const int STAT_POWER_SUPPLY_ADAPTER = 100001;
		private const int STAT_POWER_SUPPLY_BATTERY = 100002;
		private const int STAT_BATTERY_LEVEL_0 = 100003;
		private const int STAT_BATTERY_LEVEL_1 = 100004;
		private const int STAT_BATTERY_LEVEL_2 = 100005;
		private const int STAT_BATTERY_LEVEL_3 = 100006;
		private const int STAT_BATTERY_CHARGING = 100007;
		private const int STAT_BATTERY_FULL = 100008;

		// Listener priorities
		private const int ORDER_HIGH = 0;
		/// <summary>
		/// ORDER_LOW is the first priority slot tried for ordinary listeners; AddStateListener
		/// moves upward from it to the first free slot.
		/// </summary>
		private const int ORDER_LOW = 4;

		protected int m_iNotifyType;

		protected int m_iDefaultNotifyType;

		/// <summary>
		/// Maps each registered listener delegate to its notify-type bit mask. The first
		/// AddStateListener creates it together with m_vStateListener and m_hListenerPriority;
		/// before that it is null.
		/// </summary>
		protected System.Collections.Hashtable m_hListenerNotifyType;

		/// <summary>
		/// Maps a priority number to the listener in that slot, one listener per slot.
		/// </summary>
		protected System.Collections.Hashtable m_hListenerPriority;

		protected int m_iBatteryMode;

		/// <summary>
		/// Cached status read by the checks and events. Initialize creates it, and UpdatePropStruct
		/// and the Analyze methods refresh it.
		/// </summary>
		protected PrinterStatePropStruct m_PrinterStatePropStruct;

		/// <summary>
		/// Capabilities, including the bit masks used to decode ASB values. SetPrinterCapStruct
		/// shares it by reference with every sub-state.
		/// </summary>
		protected PrinterStateCapStruct m_PrinterStateCapStruct;

		protected PrinterStateInkStruct m_PrinterStateInkStruct;

		/// <summary>
		/// Registered listeners in registration order, which is the order of every broadcast.
		/// </summary>
		protected System.Collections.ArrayList m_vStateListener;

		protected BaseRollState m_JournalState;

		protected BaseRollState m_ReceiptState;

		/// <summary>
		/// The slip variant in use, one of the three below or null. Slip, OCR and MICR requests all
		/// go to it.
		/// </summary>
		protected BaseSlipState m_CurrentSlipState;

		/// <summary>
		/// m_ValidationState and m_SlipReverseState can be this same object when Initialize is
		/// given matching class names.
		/// </summary>
		protected BaseSlipState m_SlipState;

		protected BaseSlipState m_ValidationState;

		protected BaseSlipState m_SlipReverseState;

		protected BaseInkState m_InkState;

		/// <summary>
		/// True only while GetPrinterPropStruct refreshes the property struct.
		/// </summary>
		protected bool m_bCalledService;

		/// <summary>
		/// Set by AnalyzeASB and cleared by power off or the offline event. Combined with m_iAsb ==
		/// -1, a false value marks that no status has arrived.
		/// </summary>
		protected bool m_bGotASB;

		/// <summary>
		/// Volatile, so the ConfirmCondition paths, which read it without the lock, see the latest
		/// value written by SetAsyncOutput.
		/// </summary>
		protected volatile bool m_bAsyncMode;

		protected volatile bool m_bEJAsyncMode;

		/// <summary>
		/// Millisecond timestamp of SetClear(true), or 0 when no clear window is open.
		/// </summary>
		protected long m_lExecuteClearTime;

		/// <summary>
		/// Highest reset counter passed to StartInitialize.
		/// </summary>
		protected int m_iResetCounter;

		protected bool m_bInitializing;

		protected volatile bool m_bFirmwareProcess;

		protected volatile bool m_bFirmwareUpdate;

		/// <summary>
		/// Last ASB value: -1 before the first AnalyzeASB and again after power off.
		/// </summary>
		protected int m_iAsb = -1;

		protected int m_iExtAsb = -1;

		/// <summary>
		/// While true, AnalyzePowerState keeps offline states out of the property struct and out of
		/// events.
		/// </summary>
		protected bool m_bBuzzer;
		/// <summary> 印刷中なら true </summary>
		protected bool m_bPrinting;

		/// <summary>
		/// Raw value last given to AnalyzePowerState. SetBuzzer(false) replays it and then resets
		/// it to 0.
		/// </summary>
		protected int m_iLastPowerState;

		/// <summary>
		/// Normalized power state from the last AnalyzePowerState, kept even when reporting is
		/// none. It starts as offline, and NotifyStatusUpdate uses it while the stored state is
		/// unknown.
		/// </summary>
		protected int m_iTempPowerState = POWER_STATE_OFFLINE;

		protected bool m_bUSBSerialCompatible;

		/// <summary>
		/// Offline-execute bit of the last extended ASB, which UpdatePropStruct copies into the
		/// property struct.
		/// </summary>
		protected bool m_bOfflineExecute;

		/// <summary>
		/// Pending offline response, set when the cover opens on a printer with the buffer-clearing
		/// function. While it is set, status checks report buffer clearing.
		/// </summary>
		protected bool m_bOfflineResponse;

		/// <summary>
		/// Leaves every field at its default. Initialize creates the sub-states and structs that
		/// most other methods dereference.
		/// </summary>
		public PrinterState_USBSerialCompatible()
		{
			
		}

		//---------------------------------------------------------
		public PrinterStateCapStruct GetPrinterCapStruct()
		{
			return (PrinterStateCapStruct)(m_PrinterStateCapStruct.Clone());
		}	

		//---------------------------------------------------------
		public void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			lock(this)
			{
				// Rejects null, then stores the struct and hands the same instance to every
				// sub-state that exists, so they all read the same capability values and ASB
				// masks. It can be called before Initialize, which keeps a cap struct that is
				// already set and creates an empty one only when none exists.
				if (objCapStruct == null)
				{
					throw new IllegalParameterException(ERROR_ILLEGAL, "objCapStruct");
				}
	
				m_PrinterStateCapStruct = objCapStruct;
				try
				{
					if (m_JournalState != null)
						m_JournalState.SetPrinterCapStruct(objCapStruct);
					if (m_ReceiptState != null)
						m_ReceiptState.SetPrinterCapStruct(objCapStruct);
					if (m_SlipState != null)
						m_SlipState.SetPrinterCapStruct(objCapStruct);
					if (m_ValidationState != null)
						m_ValidationState.SetPrinterCapStruct(objCapStruct);
					if (m_SlipReverseState != null)
						m_SlipReverseState.SetPrinterCapStruct(objCapStruct);
					if (m_InkState != null)
						m_InkState.SetPrinterCapStruct(objCapStruct);
				}
				catch (IllegalParameterException e)
				{
					throw e;
				}
				return;
			}
		}

		//---------------------------------------------------------
		public PrinterStateInkStruct GetPrinterInkStruct()
		{
			// Refreshes the cached ink struct from the ink sub-state before cloning it. Without an
			// ink station it returns null and leaves the cache untouched.
			if (m_InkState!=null){
				m_PrinterStateInkStruct=m_InkState.GetPrinterInkStruct();
				return (PrinterStateInkStruct)(m_PrinterStateInkStruct.Clone());
				
			}
			return null;
		}

		//---------------------------------------------------------
		public virtual PrinterStatePropStruct GetPrinterPropStruct()
		{
			// m_bCalledService is true only during this refresh, so UpdatePropStruct passes true
			// to the slip sub-state's GetSelect here and false for refreshes driven by status
			// input.
			m_bCalledService=true;
			UpdatePropStruct();
			m_bCalledService=false;
			return (PrinterStatePropStruct)(m_PrinterStatePropStruct.Clone());
		}

		//---------------------------------------------------------
		public void SetNotifyType(int iNotifyType)
		{
			lock(this)
			{
			}
		}

		//---------------------------------------------------------
		public virtual void SetBatteryMode(int iBatteryMode)
		{
			m_iBatteryMode = iBatteryMode;
		}

		/// <summary>
		/// プリンタを現在印刷中かを取得（core v1_14_0001T1 の BaseConfirmState）
		/// </summary>
		public virtual bool IsPrinting()
		{
			lock (this)
			{
				return m_bPrinting;
			}
		}

		/// <summary>
		/// プリンタを印刷中かの状態を変更する
		/// </summary>
		public virtual void SetPrinting(bool bPrinting)
		{
			lock (this)
			{
				m_bPrinting = bPrinting;
			}
		}

		//---------------------------------------------------------
		public virtual bool IsRemovalSuccess()
		{
			// Returns false when no slip variant exists, instead of failing.
			if (m_CurrentSlipState == null)
			{
				return false;
			}

			return m_CurrentSlipState.IsRemovalSuccess();
		}

		//---------------------------------------------------------
		public void SetPowerNotify(bool bPowerNotify)
		{
			lock(this)
			{
			}
		}

		//---------------------------------------------------------
		public void SetSlipSelect(int iSlipSelect)
		{
			lock(this)
			{
				// Throws ERROR_FAILURE when Initialize created no slip variant. A failed SetSelect
				// propagates before the property struct is refreshed.
				if (m_CurrentSlipState == null)
				{
					throw new PrinterStateException(ERROR_FAILURE, "Slip is not supported.");
				}
	
				try
				{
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
				// Refreshes so that the slip selection in the property struct shows the new value
				// right away.
				UpdatePropStruct();
				return;
			}
		}

		//---------------------------------------------------------
		public int GetMICRSelect()
		{
			// Reads the selection as seen from the MICR station, passing true as UpdatePropStruct
			// does during a service read.
			return(m_CurrentSlipState.GetSelect(STATION_MICR, true));
		}

		//---------------------------------------------------------
		public void SetMICRSelect(int iMICRSelect)
		{
			lock(this)
			{
				// MICR selection and slip selection share one setting. The lock on this is
				// re-entrant, so calling SetSlipSelect inside it does not block.
				SetSlipSelect(iMICRSelect);
				return;
			}
		}

		//---------------------------------------------------------
		public int GetCheckSelect()
		{
			return(m_CurrentSlipState.GetSelect(STATION_OCR, true));
		}

		//---------------------------------------------------------
		public void SetCheckSelect(int iCheckSelect)
		{
			lock(this)
			{
				SetSlipSelect(iCheckSelect);
				return;
			}
		}

		//---------------------------------------------------------
		public int GetCheckMode()
		{
			// A result of -1 means no slip variant exists.
			int iCheckMode = -1;
			if (m_CurrentSlipState != null)
			{
				iCheckMode = m_CurrentSlipState.GetCheckMode();
			}
			return(iCheckMode);
		}

		//---------------------------------------------------------
		public void SetCheckMode(int iCheckMode)
		{
			lock(this)
			{
				// Follows the same null rule as SetSlipSelect, but the property struct is not
				// refreshed afterwards.
				if (m_CurrentSlipState == null)
				{
					throw new PrinterStateException(ERROR_FAILURE, "Slip is not supported.");
				}
	
				try
				{
					m_CurrentSlipState.SetCheckMode(iCheckMode);
					return;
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

		//---------------------------------------------------------
		public virtual void SetAsyncOutput(bool bAsync)
		{
			m_bAsyncMode = bAsync;
		}

		//---------------------------------------------------------
		public virtual void SetEJAsyncOutput(bool bEJAsync)
		{
			m_bEJAsyncMode = bEJAsync;
		}

		//---------------------------------------------------------
		public virtual void SetBuzzer(bool bBuzzer)
		{
			// While the buzzer is on, AnalyzePowerState neither stores nor reports offline states.
			// Turning the buzzer off replays the last raw offline or off-offline value to all
			// listeners, where NotifyEvent converts it per listener, and then clears
			// m_iLastPowerState. Turning it on, or setting the same value again, only records the
			// flag.
			if (m_bBuzzer != bBuzzer)
			{
				if (bBuzzer == false)
				{
					if (m_iLastPowerState == POWER_STATE_OFFLINE || m_iLastPowerState == POWER_STATE_OFF_OFFLINE)
					{
						NotifyPowerState(m_iLastPowerState, null);
					}
					m_iLastPowerState = 0;
				}
			}
			m_bBuzzer = bBuzzer;
		}

		//---------------------------------------------------------
		public virtual bool GetAsyncOutputStatus()
		{
			return m_bAsyncMode;
		}

		//---------------------------------------------------------
		public virtual bool GetEJAsyncOutputStatus()
		{
			return m_bEJAsyncMode;
		}

		//---------------------------------------------------------
		public virtual void SetClear(bool bSet)
		{
			if (bSet == true)
			{
				// Stores the current time in milliseconds, since Ticks count 100 ns units:
				// 50,000,000 ticks / 10000 = 5000 ms.
				m_lExecuteClearTime = DateTime.Now.Ticks / 10000;
				return;
			}
			else
			{
				m_lExecuteClearTime = 0;
				return;
			}
		}

		//---------------------------------------------------------
		public virtual void SetFormControlMode(int iFormControl)
		{
			// Ignored when no slip variant exists.
			if (m_CurrentSlipState != null)
			{
				m_CurrentSlipState.SetFormControlMode(iFormControl);
			}
		}

		//---------------------------------------------------------
		public virtual void Initialize(PrinterStateClassNameStruct objClassStruct)
		{
			lock(this)
			{
				// Runs under the lock, so other locked methods cannot act on a half-built set of
				// sub-states.
				if (objClassStruct == null)
				{
					throw new IllegalParameterException(ERROR_ILLEGAL, "objClassStruct");
				}
	
				// An empty class name means the station is absent and its sub-state stays null.
				// The assembly name is optional for every station.
				String sJournalClassName = objClassStruct.GetJournalClassName();
				String sJournalClassAssemName = objClassStruct.GetJournalClassAssemName();
				String sReceiptClassName = objClassStruct.GetReceiptClassName();
				String sReceiptClassAssemName = objClassStruct.GetReceiptClassAssemName();
				String sSlipClassName = objClassStruct.GetSlipClassName();
				String sSlipClassAssemName = objClassStruct.GetSlipClassAssemName();
				String sValidationClassName = objClassStruct.GetValidationClassName();
				String sValidationClassAssemName = objClassStruct.GetValidationClassAssemName();
				String sSlipReverseClassName = objClassStruct.GetSlipReverseClassName();
				String sSlipReverseClassAssemName = objClassStruct.GetSlipReverseClassAssemName();
				String sInkClassName = objClassStruct.GetInkClassName();
				String sInkClassAssemName = objClassStruct.GetInkClassAssemName();
				// Every station is attempted even after a failure. bError collects any failure so
				// that all sub-states can be discarded together at the end.
				bool bError = false;
				Type instance;
	
				if (!sJournalClassName.Equals(""))
				{
					try
					{
						// Without an assembly name, Type.GetType searches only the calling
						// assembly and mscorlib. The roll sub-state is then built through the
						// first constructor that takes a single Int32, which receives the station
						// number; if the type has no such constructor, nothing is created and no
						// error is recorded.
						if (sJournalClassAssemName == null || sJournalClassAssemName.Equals(""))
						{
							instance = Type.GetType(sJournalClassName);
							ConstructorInfo [] aConstructorInfo = instance.GetConstructors();
							for (int i = 0; i < aConstructorInfo.Length; i++)
							{
								ParameterInfo [] ap =aConstructorInfo[i].GetParameters();
								if ((ap.Length == 1) &&
									(ap[0].ParameterType.ToString().Equals("System.Int32") == true))
								{
									Type[] types = {typeof(System.Int32)};
									int arg = STATION_JOURNAL;
									m_JournalState = (BaseRollState)instance.GetConstructor(types).Invoke(new System.Object[1]{arg});
									m_JournalState.AddStateCallback(this);
									break;
								}
							}
						}
						else
						{
							// With an assembly name, Activator.CreateInstance picks a constructor
							// matching the single station-number argument.
							instance = Type.GetType(sJournalClassName + "," + sJournalClassAssemName);
							m_JournalState = (BaseRollState)System.Activator.CreateInstance(instance, new System.Object[] { STATION_JOURNAL });										
							m_JournalState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}
	
				if (!sReceiptClassName.Equals(""))
				{
					try
					{
						// Built exactly like the journal, but with STATION_RECEIPT as the
						// constructor argument.
						if (sReceiptClassAssemName == null || sReceiptClassAssemName.Equals(""))
						{
							instance = Type.GetType(sReceiptClassName);
							ConstructorInfo [] aConstructorInfo = instance.GetConstructors();
							for (int i = 0; i < aConstructorInfo.Length; i++)
							{
								ParameterInfo [] ap =aConstructorInfo[i].GetParameters();
								if ((ap.Length == 1) &&
									(ap[0].ParameterType.ToString().Equals("System.Int32") == true))
								{
									Type[] types = {typeof(System.Int32)};
									int arg = STATION_RECEIPT;
									m_ReceiptState = (BaseRollState)instance.GetConstructor(types).Invoke(new System.Object[1]{arg});
									m_ReceiptState.AddStateCallback(this);
									break;
								}
							}
						}
						else
						{
							instance = Type.GetType(sReceiptClassName + "," + sReceiptClassAssemName);
							m_ReceiptState = (BaseRollState)System.Activator.CreateInstance(instance, new System.Object[] { STATION_RECEIPT });														
							m_ReceiptState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}		
	
				if (!sSlipClassName.Equals(""))
				{
					try
					{
						// Slip-type sub-states take no arguments. If the type has constructors but
						// none without parameters, GetConstructor returns null, Invoke fails and
						// bError records the failure.
						if (sSlipClassAssemName == null || sSlipClassAssemName.Equals(""))
						{
							instance = Type.GetType(sSlipClassName);
							ConstructorInfo [] aConstructorInfo = instance.GetConstructors();
							if (aConstructorInfo.Length > 0)
							{
								Type[] types = {};
								m_SlipState = (BaseSlipState)instance.GetConstructor(types).Invoke(new System.Object[0]);
								m_SlipState.AddStateCallback(this);
							}
						}
						else
						{
							instance = Type.GetType(sSlipClassName + "," + sSlipClassAssemName);
							m_SlipState = (BaseSlipState)System.Activator.CreateInstance(instance);							
							m_SlipState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}
	
				if (!sValidationClassName.Equals(""))
				{
					// A validation class name equal to the slip class name reuses the slip
					// instance. Both fields then point at one object, and no second callback is
					// registered.
					if (sValidationClassName.Equals(sSlipClassName))
					{
						m_ValidationState = m_SlipState;
					}
					else
					{
						try
						{
							if (sValidationClassAssemName == null || sValidationClassAssemName.Equals(""))
							{
								instance = Type.GetType(sValidationClassName);
								ConstructorInfo [] aConstructorInfo = instance.GetConstructors();
								if (aConstructorInfo.Length > 0)
								{
									Type[] types = {};
									m_ValidationState = (BaseSlipState)instance.GetConstructor(types).Invoke(new System.Object[0]);
									m_ValidationState.AddStateCallback(this);
								}
							}
							else
							{
								instance = Type.GetType(sValidationClassName + "," + sValidationClassAssemName);
								m_ValidationState = (BaseSlipState)System.Activator.CreateInstance(instance);								
								m_ValidationState.AddStateCallback(this);
							}
						}
						catch (System.Exception e)
						{
							bError = true;
						}
					}
				}
	
				if (!sSlipReverseClassName.Equals(""))
				{
					// The same sharing rule as for validation applies: one object serves both the
					// slip and reverse-side fields when the names match.
					if (sSlipReverseClassName.Equals(sSlipClassName))
					{
						m_SlipReverseState = m_SlipState;
					}
					else
					{
						try
						{
							if (sSlipReverseClassAssemName == null || sSlipReverseClassAssemName.Equals(""))
							{
								instance = Type.GetType(sSlipReverseClassName);
								ConstructorInfo [] aConstructorInfo = instance.GetConstructors();
								if (aConstructorInfo.Length > 0)
								{
									Type[] types = {};
									m_SlipReverseState = (BaseSlipState)instance.GetConstructor(types).Invoke(new System.Object[0]);
									m_SlipReverseState.AddStateCallback(this);
								}
							}
							else
							{
								instance = Type.GetType(sSlipReverseClassName + "," + sSlipReverseClassAssemName);
								m_SlipReverseState = (BaseSlipState)System.Activator.CreateInstance(instance);
								m_SlipReverseState.AddStateCallback(this);
							}
						}
						catch (System.Exception e)
						{
							bError = true;
						}
					}
				}
	
				if (!sInkClassName.Equals(""))
				{
					try
					{
						// The ink sub-state is created with its parameterless constructor,
						// following the slip pattern.
						if (sInkClassAssemName == null || sInkClassAssemName.Equals(""))
						{
							instance = Type.GetType(sInkClassName);
							ConstructorInfo [] aConstructorInfo = instance.GetConstructors();
							if (aConstructorInfo.Length > 0)
							{
								Type[] types = {};
								m_InkState = (BaseInkState)instance.GetConstructor(types).Invoke(new System.Object[0]);
								m_InkState.AddStateCallback(this);
							}
						}
						else
						{
							instance = Type.GetType(sInkClassName + "," + sInkClassAssemName);
							m_InkState = (BaseInkState)System.Activator.CreateInstance(instance);							
							m_InkState.AddStateCallback(this);
						}
					}
					catch (System.Exception e)
					{
						bError = true;
					}
				}
	
				// On any failure every sub-state is discarded, including ones created
				// successfully, so the object never runs with a partial set. The property and ink
				// structs are not created in this case.
				if (bError == true)
				{
					m_JournalState = null;
					m_ReceiptState = null;
					m_SlipState = null;
					m_ValidationState = null;
					m_SlipReverseState = null;
					m_InkState = null;
					throw new PrinterStateException(ERROR_ILLEGAL, "Sub class instance is not created.");
	
				}
	
				// Each successful Initialize starts from fresh property and ink structs, dropping
				// any cached status.
				m_PrinterStatePropStruct = new PrinterStatePropStruct();	
				m_PrinterStateInkStruct = new PrinterStateInkStruct();
	
				// The first current slip variant is the plain slip if present, then validation,
				// then reverse side. SelectSlipInstance can switch it later.
				if (m_SlipState != null)
				{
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
				// Keeps capabilities set earlier through SetPrinterCapStruct.
				if (m_PrinterStateCapStruct == null)
				{
					m_PrinterStateCapStruct = new PrinterStateCapStruct();
				}
			}
		}

		//---------------------------------------------------------
		public void NotifyStatusUpdate(UpdateState objListener)
		{
			lock(this)
			{
				// Sends a full snapshot in the order power, cover, paper, ink, battery, each part
				// only if some listener wants that type. The stored power state is used unless it
				// is unknown, in which case m_iTempPowerState supplies the last normalized value.
				// Both battery flags are true, so supply and level are both sent.
				if (m_PrinterStatePropStruct.GetPowerState() != POWER_STATE_UNKNOWN)
				{
					NotifyPowerState(m_PrinterStatePropStruct.GetPowerState(), objListener);
				}
				else
				{
					NotifyPowerState(m_iTempPowerState, objListener);
				}
				NotifyCoverState(objListener);
				NotifyPaperState(objListener);
				NotifyInkState(objListener);
				bool       bPowerState = true;
				bool       bBatteryState = true;
				NotifyBatteryState(bPowerState, bBatteryState, objListener);
			}
		}

		//---------------------------------------------------------
		protected virtual void NotifyCoverState(UpdateState objListener)
		{
			// Sends SUE_COVER_OPEN or SUE_COVER_OK from the cover flag last stored by AnalyzeASB
			// or CheckDetailsOfASB.
			if (IsNeedNotifyState(NOTIFY_COVER) == true)
			{
				int iPState = 0;
				if (m_PrinterStatePropStruct.GetCoverOpen() == true)
				{
					iPState = SUE_COVER_OPEN;
				}
				else
				{
					iPState = SUE_COVER_OK;
				}
				NotifyState(iPState, objListener, NOTIFY_COVER);
			}
		}

		//---------------------------------------------------------
		protected virtual void NotifyPaperState(UpdateState objListener)
		{
			// The stored paper state serves as an index into each station's table of OK,
			// near-empty and empty values; for example, a receipt paper state of 2 sends
			// SUE_REC_EMPTY (24). Each station is reported only when its sub-state exists. An
			// IllegalParameterException from GetPaperState skips that one station without stopping
			// the others.
			if (IsNeedNotifyState(NOTIFY_PAPER) == true)
			{
				int iPState = 0;
				
				if (m_JournalState!=null){
					{
						int [] iPaperToOposPaper = new int [] {
							SUE_JRN_PAPEROK,
							SUE_JRN_NEAREMPTY,
							SUE_JRN_EMPTY
						};
						try
						{
							iPState = iPaperToOposPaper[m_PrinterStatePropStruct.GetPaperState(STATION_JOURNAL)];
							NotifyState(iPState, objListener, NOTIFY_PAPER);
						}
						catch(IllegalParameterException e)
						{
						}
					}
				}

				if (m_ReceiptState != null)
				{
					int [] iPaperToOposPaper = new int [] {
						SUE_REC_PAPEROK,
						SUE_REC_NEAREMPTY,
						SUE_REC_EMPTY
					};
					try
					{
						iPState = iPaperToOposPaper[m_PrinterStatePropStruct.GetPaperState(STATION_RECEIPT)];
						NotifyState(iPState, objListener, NOTIFY_PAPER);
					}
					catch(IllegalParameterException e)
					{
					}
				}

				if (m_CurrentSlipState != null)
				{
					int [] iPaperToOposPaper = new int [] {
						SUE_SLP_PAPEROK,
						SUE_SLP_NEAREMPTY,
						SUE_SLP_EMPTY
					};
					try
					{
						iPState = iPaperToOposPaper[m_PrinterStatePropStruct.GetPaperState(STATION_SLIP)];
						NotifyState(iPState, objListener, NOTIFY_PAPER);
					}
					catch(IllegalParameterException e)
					{
					}
				}
			}
			return;
		}

		//---------------------------------------------------------
		protected virtual void NotifyPowerState(int iPowerState, UpdateState objListener)
		{
			int iPState = 0;
	
			// Nothing is sent when the printer reports no power state or no listener wants power
			// events. For one target listener the value is converted here for that listener; for a
			// broadcast the raw value goes out and NotifyEvent converts it per listener. Both
			// conversions go through NotifyPowerState_USBSerial, which also writes the converted
			// value into the property struct.
			if (m_PrinterStateCapStruct.GetCapPowerReporting() != POWER_REPORTING_NONE &&
				IsNeedNotifyState(NOTIFY_POWER) == true)
			{
				if (objListener != null)
				{
					iPState = NotifyPowerState_USBSerial(iPowerState, objListener);
				}
				else
				{
					iPState = iPowerState;
				}
				NotifyState(iPState, objListener, NOTIFY_POWER);
			}
		}

		//---------------------------------------------------------
		protected virtual void NotifyInkState(UpdateState objListener)
		{
			// Builds a nine-slot array of cartridge states, all CARTRIDGE_NORMAL until read. Only
			// the first GetCartridgeNumber entries are filled from the ink struct, and an
			// IllegalParameterException stops the filling and leaves the rest normal. The result
			// is reported through the OPOS-style method.
			if (IsNeedNotifyState(NOTIFY_INK) == true)
			{
				int[] iCartridgeState = new int[9];

				for (int i = 0; i < iCartridgeState.Length; i++)
				{
					iCartridgeState[i] = 0;
				}

				try
				{
					int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();
					if (iCartridgeNumber >= 1) 
					{
						for (int i = 0; i < iCartridgeNumber; ++i)
						{
							iCartridgeState[i] = m_PrinterStateInkStruct.GetInkCartridgeState(i);
						}
					}
				}
				catch (IllegalParameterException e)
				{
				}
				NotifyInkStateOPOS(iCartridgeState, objListener);
			}

		}
		//---------------------------------------------------------
		protected virtual void NotifyInkStateJavaPOS(int[] aiCartridgeState, UpdateState objListener)
		{
			// Reduces all cartridges to one worst state: empty or removed beats near end, which
			// beats head cleaning, so states {1012, 1013} send the empty values. With none of
			// these, the OK values are sent only when every cartridge is CARTRIDGE_NORMAL; any
			// other value sends nothing. One event goes to each station whose sub-state exists.
			int iJournalState     = SUE_JRN_CARTRIDGE_OK;
			int iReceiptState     = SUE_REC_CARTRIDGE_OK;
			int iCurrentSlipstate = SUE_SLP_CARTRIDGE_OK;
			bool       bNotifyAll         = false;

			int iInkCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();

			for (int i = 0; i < iInkCartridgeNumber; ++i)
			{
				if( 
					((aiCartridgeState[i] == CARTRIDGE_REMOVED) 
					  || (aiCartridgeState[i] == CARTRIDGE_END))
				  )
				{
					iJournalState = SUE_JRN_CARTRIDGE_EMPTY;
					iReceiptState = SUE_REC_CARTRIDGE_EMPTY;
					iCurrentSlipstate = SUE_SLP_CARTRIDGE_EMPTY;
					bNotifyAll = true;
				}
			}

			if (bNotifyAll == false)
			{
				for (int i = 0; i < iInkCartridgeNumber; ++i)
				{
					if (aiCartridgeState[i] == CARTRIDGE_NEAREND)
					{
						iJournalState = SUE_JRN_CARTRIDGE_NEAREMPTY;
						iReceiptState = SUE_REC_CARTRIDGE_NEAREMPTY;
						iCurrentSlipstate = SUE_SLP_CARTRIDGE_NEAREMPTY;
						bNotifyAll = true;
					}
				}
			}
			if (bNotifyAll == false)
			{
				for (int i = 0; i < iInkCartridgeNumber; ++i)
				{
					if (aiCartridgeState[i] == CARTRIDGE_HEAD_CLEANING)
					{
						iJournalState = SUE_JRN_HEAD_CLEANING;
						iReceiptState = SUE_REC_HEAD_CLEANING;
						iCurrentSlipstate = SUE_SLP_HEAD_CLEANING;
						bNotifyAll = true;
					}
				}
			}

			if (bNotifyAll == false)
			{
				bNotifyAll = true;
				for (int i = 0; i < iInkCartridgeNumber; ++i)
				{		
					if (aiCartridgeState[i] != CARTRIDGE_NORMAL)
					{
						bNotifyAll = false;
					}
				}
			}

			if(bNotifyAll)
			{
				if (m_JournalState != null)
				{
					NotifyState(iJournalState, objListener, NOTIFY_INK);
				}

				if (m_ReceiptState != null)
				{
					NotifyState(iReceiptState, objListener, NOTIFY_INK);
				}

				if( m_CurrentSlipState != null)
				{
					NotifyState(iCurrentSlipstate, objListener, 
						NOTIFY_INK);
				}
				
			}
		}
		//---------------------------------------------------------
		protected virtual void NotifyInkStateOPOS(int[] aiCartridgeState, UpdateState objListener)
		{
			// Reports each cartridge separately, in index order. Every empty, removed, near-end or
			// head-cleaning cartridge sends its own set of station events, and bNotifyAll is reset
			// after each set so the next cartridge starts clean. The OK set is sent only when no
			// cartridge produced events: {1012, 0} sends the near-empty set once and no OK set,
			// while {0, 0} or a cartridge number of 0 sends the OK set.
			int iJournalState     = SUE_JRN_CARTRIDGE_OK;
			int iReceiptState     = SUE_REC_CARTRIDGE_OK;
			int iCurrentSlipstate = SUE_SLP_CARTRIDGE_OK;
			bool       bNotifyAll         = true;
			int        iNotifiedCount     = 0;

			int iInkCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();
			for (int i = 0; i < iInkCartridgeNumber; ++i)
			{
				if(
					((aiCartridgeState[i] == CARTRIDGE_REMOVED) 
					  || (aiCartridgeState[i] == CARTRIDGE_END))
				  )
				{
					iJournalState = SUE_JRN_CARTRIDGE_EMPTY;
					iReceiptState = SUE_REC_CARTRIDGE_EMPTY;
					iCurrentSlipstate = SUE_SLP_CARTRIDGE_EMPTY;
					bNotifyAll = false;
				}
				else if(aiCartridgeState[i] == CARTRIDGE_NEAREND)
				{
					iJournalState = SUE_JRN_CARTRIDGE_NEAREMPTY;
					iReceiptState = SUE_REC_CARTRIDGE_NEAREMPTY;
					iCurrentSlipstate = SUE_SLP_CARTRIDGE_NEAREMPTY;
					bNotifyAll = false;
				}
				else if(aiCartridgeState[i] == CARTRIDGE_HEAD_CLEANING)
				{
					iJournalState = SUE_JRN_HEAD_CLEANING;
					iReceiptState = SUE_REC_HEAD_CLEANING;
					iCurrentSlipstate = SUE_SLP_HEAD_CLEANING;
					bNotifyAll = false;
				}

				if(bNotifyAll == false)
				{
					if (m_JournalState != null)
					{
						NotifyState(iJournalState, objListener, NOTIFY_INK);
					}

					if (m_ReceiptState != null)
					{
						NotifyState(iReceiptState, objListener, NOTIFY_INK);
					}

					if( m_CurrentSlipState != null)
					{
						NotifyState(iCurrentSlipstate, objListener, NOTIFY_INK);
					}
					bNotifyAll = true;
					iNotifiedCount++;
				}
						
			}

			if(bNotifyAll && iNotifiedCount == 0)
			{
				if (m_JournalState != null)
				{
					NotifyState(SUE_JRN_CARTRIDGE_OK,objListener,NOTIFY_INK);
				}

				if (m_ReceiptState != null)
				{
					NotifyState(SUE_REC_CARTRIDGE_OK, objListener, NOTIFY_INK);
				}

				if( m_CurrentSlipState != null)
				{
					NotifyState(
						SUE_SLP_CARTRIDGE_OK,
						objListener,
						NOTIFY_INK);
				}
				
			}
		}
		//---------------------------------------------------------
		protected virtual void NotifyBatteryState(bool bPowerSupply, bool bBattery, UpdateState objListener)
		{
			// bPowerSupply and bBattery choose which parts to send: Analyze37Header passes whether
			// each part changed, and NotifyStatusUpdate passes true for both. Levels 0 to 3 are
			// sent only on battery, charging only on the adapter, and full in either case. For
			// example, battery supply with BATTERY_LEVEL_2 sends STAT_BATTERY_LEVEL_2 (100005),
			// while adapter supply with battery state 0 sends only STAT_POWER_SUPPLY_ADAPTER.
			if (IsNeedNotifyState(NOTIFY_BATTERY) == true)
			{
				int iPowerSupplyState = m_PrinterStatePropStruct.GetPowerSupplyState();
				int iBatteryState = m_PrinterStatePropStruct.GetBatteryState();

				if (bPowerSupply == true)
				{
					switch (iPowerSupplyState)
					{
						case POWER_SUPPLY_ADAPTER:
							NotifyState(STAT_POWER_SUPPLY_ADAPTER, objListener, NOTIFY_BATTERY);
							break;
						case POWER_SUPPLY_BATTERY:
							NotifyState(STAT_POWER_SUPPLY_BATTERY, objListener, NOTIFY_BATTERY);
							break;
					}
				}
				if (bBattery == true)
				{
					switch (iBatteryState)
					{
						case BATTERY_LEVEL_0:
							if (iPowerSupplyState == POWER_SUPPLY_BATTERY)
							{
								NotifyState(STAT_BATTERY_LEVEL_0, objListener, NOTIFY_BATTERY);
							}
							break;
						case BATTERY_LEVEL_1:
							if (iPowerSupplyState == POWER_SUPPLY_BATTERY)
							{
								NotifyState(STAT_BATTERY_LEVEL_1, objListener, NOTIFY_BATTERY);
							}
							break;
						case BATTERY_LEVEL_2:
							if (iPowerSupplyState == POWER_SUPPLY_BATTERY)
							{
								NotifyState(STAT_BATTERY_LEVEL_2, objListener, NOTIFY_BATTERY);
							}
							break;
						case BATTERY_LEVEL_3:
							if (iPowerSupplyState == POWER_SUPPLY_BATTERY)
							{
								NotifyState(STAT_BATTERY_LEVEL_3, objListener, NOTIFY_BATTERY);
							}
							break;
						case BATTERY_FULL:
							NotifyState(STAT_BATTERY_FULL, objListener, NOTIFY_BATTERY);
							break;
						case BATTERY_CHARGING:
							if (iPowerSupplyState == POWER_SUPPLY_ADAPTER)
							{
								NotifyState(STAT_BATTERY_CHARGING, objListener, NOTIFY_BATTERY);
							}
							break;
					}
				}
			}			
			return;
		}

		//---------------------------------------------------------
		protected virtual void NotifyErrorState(int iError, UpdateState objListener)
		{
			// The error code itself becomes the state of an EVENT_FATAL event for listeners that
			// want errors. AnalyzeASB passes 0 when an error clears.
			if( IsNeedNotifyState(NOTIFY_ERROR) == true)
			{
				NotifyState(iError, objListener, NOTIFY_ERROR);
			}
		}

		//---------------------------------------------------------
		protected virtual void NotifyState(int iState, UpdateState objListener)
		{
			// Sends an EVENT_CONTROL event without notify-type filtering, to one listener or to
			// every registered one.
			StateEvent objEvent = new StateEvent(EVENT_CONTROL, iState);

			NotifyEvent(objEvent, objListener);
		}

		//---------------------------------------------------------
		protected virtual void NotifyState(int iState, UpdateState objListener, int iNotifyType)
		{
			// Maps the notify type to an event type: warning and station-offline become
			// EVENT_WARNING, error becomes EVENT_FATAL, downloading becomes EVENT_DOWNLOADING, and
			// all others become EVENT_CONTROL. The notify type is still passed on so that delivery
			// can filter by each listener's mask.
			int iNotifyType2 = 0;
			switch(iNotifyType)
			{
				case NOTIFY_WARNING:
				case NOTIFY_STATION_OFFLINE:
					iNotifyType2 = EVENT_WARNING;
					break;
				case NOTIFY_ERROR:
					iNotifyType2 = EVENT_FATAL;
					break;
				case NOTIFY_DOWNLOADING:
					iNotifyType2 = EVENT_DOWNLOADING;
					break;
				default:
					iNotifyType2 = EVENT_CONTROL;
					break;
			}
			StateEvent objEvent = new StateEvent(iNotifyType2, iState);

			if (objListener != null)
			{
				NotifyEvent(objEvent, objListener, iNotifyType);
			}
			else
			{
				NotifyEvent(objEvent, iNotifyType);
			}
		}

		//---------------------------------------------------------
		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener)
		{
			// A given listener is called directly, ignoring its mask. A null listener means every
			// registered listener, also without filtering, under the list lock. Exceptions from
			// listeners are swallowed, so one failing listener cannot stop the others or the
			// caller.
			if (objListener != null)
			{
				try
				{
					objListener(objEvent);
				}
				catch (System.Exception e)
				{
				}
				return;
			}
			if (m_vStateListener == null)
			{
				return;
			}
			lock (m_vStateListener)
			{
				if (m_vStateListener.Count != 0)
				{
					System.Collections.IEnumerator oEnum = m_vStateListener.GetEnumerator();
					while (oEnum.MoveNext())
					{
						try
						{
							((UpdateState)oEnum.Current)(objEvent);
						}
						catch (System.Exception e)
						{
						}
					}
				}
			}
		}

		//---------------------------------------------------------
		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener, int iNotifyType)
		{
			// Delivers only if the listener's registered mask shares a bit with iNotifyType. An
			// unregistered listener has no mask entry, so the Hashtable lookup returns null, the
			// unboxing fails inside the try, and nothing is delivered. A null listener falls
			// through to the filtered broadcast.
			if (objListener != null)
			{
				try
				{
					if (m_hListenerNotifyType == null)
					{
						return;
					}
					lock(m_hListenerNotifyType)
					{
						int iListenerNotifyType = (int)m_hListenerNotifyType[objListener];

						if ((iNotifyType & iListenerNotifyType) == 0)
						{
							return;
						}

						objListener(objEvent);
					}
				}
				catch (System.Exception e)
				{
				}
				return;
			}
			NotifyEvent(objEvent, iNotifyType);
		}

		//---------------------------------------------------------
		protected virtual void NotifyEvent(StateEvent objEvent, int iNotifyType)
		{
			// Walks the listeners in registration order. For power events,
			// NotifyPowerState_USBSerial rewrites the state of the one shared event object before
			// the mask test, so each listener's conversion starts from the value the previous pass
			// left in it. Listeners whose mask lacks the type are skipped, and their exceptions
			// are swallowed.
			if (m_vStateListener == null)
			{
				return;
			}
			if (m_vStateListener.Count != 0)
			{
				lock (m_vStateListener)
				{
					System.Collections.IEnumerator oEnum = m_vStateListener.GetEnumerator();
					int iListenerNotifyType = 0;
					UpdateState objListener = null;
					while (oEnum.MoveNext())
					{
						try
						{
							objListener = (UpdateState)oEnum.Current;
							if (iNotifyType == NOTIFY_POWER)
							{
								objEvent.SetState(NotifyPowerState_USBSerial(objEvent.GetState(), objListener));
							}
							iListenerNotifyType = (int)m_hListenerNotifyType[objListener];

							if ((iNotifyType & iListenerNotifyType) == 0)
							{
								continue;
							}
							((UpdateState)oEnum.Current)(objEvent);
						}
						catch (System.Exception e)
						{
						}
					}
				}
			}
		}

		//---------------------------------------------------------
		public virtual void SelectSlipInstance(int iInstance)
		{
			lock (this)
			{
				// Makes another slip variant current, and the new one receives the previous one
				// through SetLastInstance. Choosing the variant already current does nothing,
				// which also covers variants that share one object. A missing variant throws
				// ERROR_FAILURE, and any station other than slip, validation or reverse side
				// throws ERROR_ILLEGAL.
				switch (iInstance)
				{
					case STATION_SLIP:
						if (m_SlipState != null)
						{
							if (m_CurrentSlipState == m_SlipState)
							{
								break;
							}
							m_SlipState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_SlipState;
						}
						else
						{
							throw new PrinterStateException(ERROR_FAILURE, "Does not exist a selected station.");
						}
						break;
					case STATION_VALIDATION:
						if (m_ValidationState != null)
						{
							if (m_CurrentSlipState == m_ValidationState)
							{
								break;
							}
							m_ValidationState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_ValidationState;
						}
						else
						{
							throw new PrinterStateException(ERROR_FAILURE, "Does not exist a selected station.");
						}
						break;
					case STATION_REVERSESIDE:
						if (m_SlipReverseState != null)
						{
							if (m_CurrentSlipState == m_SlipReverseState)
							{
								break;
							}
							m_SlipReverseState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_SlipReverseState;
						}
						else
						{
							throw new PrinterStateException(ERROR_FAILURE, "Does not exist a selected station.");
						}
						break;
					default:
						throw new IllegalParameterException(ERROR_ILLEGAL, "iInstance(" + iInstance.ToString() + ")");
				}
				return;
			}
		}


		//---------------------------------------------------------
		public virtual void StartInitialize(int iResetCounter)
		{
			// Accepts only a counter larger than any seen before, so a repeated or older reset
			// does not raise the flag again. With 3 stored, StartInitialize(3) changes nothing,
			// while StartInitialize(4) sets m_bInitializing.
			if (m_iResetCounter < iResetCounter)
			{
				m_iResetCounter = iResetCounter;
				m_bInitializing = true;
			}
			return;
		}

		//---------------------------------------------------------
		public virtual void EndInitialize(int iResetCounter)
		{
			// Clears the flag only for the newest reset or a later one: with 4 stored,
			// EndInitialize(3) leaves the printer initializing and EndInitialize(4) clears it.
			if (m_iResetCounter <= iResetCounter)
			{
				m_bInitializing = false;
			}
			return;
		}

		//---------------------------------------------------------
		public virtual void ConfirmCondition(int iStation)
		{
			// Printers with the offline-command-execute capability use the permissive check, and
			// all others use the strict one.
			if(m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction())
			{
				ConfirmConditionForOfflineCommnad(iStation, false);
			}
			else
			{
				ConfirmConditionForNotOfflineCommand(iStation);
			}
		}

		//---------------------------------------------------------
		public virtual void ConfirmCondition(int iStation, bool bAllOffline)
		{
			// bAllOffline forces the strict check even on printers that can execute commands
			// offline.
			if(m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction())
			{
				ConfirmConditionForOfflineCommnad(iStation, bAllOffline);
			}
			else
			{
				ConfirmConditionForNotOfflineCommand(iStation);
			}
		}


		//---------------------------------------------------------
		protected virtual void ConfirmConditionForNotOfflineCommand(int iStation)
		{
			bool bHasStation = false;
			PrinterStateException eCatchException = null;
			PrinterStateException ePrinterStateException = null;

			// iTarget keeps the caller's station, so STATION_ALL can be checked as the receipt
			// station and then restored for the asynchronous-output test at the end.
			int iTarget = iStation;
			if (iStation == STATION_ALL)
			{
				iStation = STATION_RECEIPT;
			}
			// Journal, receipt and the slip family first require their sub-state and set
			// bHasStation, then jump to the shared block. STATION_NONE and the sub stations enter
			// that block without a per-station check. STATION_VALIDATION, STATION_REVERSESIDE and
			// unknown values reach default and throw ERROR_ILLEGAL.
			switch (iStation)
			{
				case STATION_JOURNAL:
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
					}
					bHasStation = true;

					goto case STATION_NONE;
				case STATION_RECEIPT:
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
					}
					bHasStation = true;

					goto case STATION_NONE;
				case STATION_SLIP:
				case STATION_OCR:
				case STATION_MICR:
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
					}
					bHasStation = true;

					goto case STATION_NONE;
				default:
					throw new IllegalParameterException(ERROR_ILLEGAL);
				case STATION_NONE:
				case STATION_SUB_VALIDATION:
				case STATION_SUB_REVERSESIDE:
					// Printer-wide errors come first. A general or auto-recoverable error, or
					// buffer clearing while an offline response is pending, is held in
					// eCatchException and thrown later; anything else, such as an open cover or a
					// cutter error, is thrown at once.
					try
					{
						ConfirmOfflineIndependentStation(iStation);
					}
					catch (PrinterStateException e)
					{
						if (m_bOfflineResponse && e.GetErrorCode() == ERROR_BUFFER_CLEARING)
						{
							eCatchException = e;
						}
						else if(e.GetErrorCode() == ERROR_GENERAL || e.GetErrorCode() == ERROR_AUTORECOVER)
						{
							eCatchException = e;
						}
						else
						{
							throw e;
						}
					}

					// A paper end on the station is held back, so an offline or power error found
					// later wins over it. Other station errors are thrown at once.
					if (bHasStation)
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
							if(e.GetErrorCode() != ERROR_PAPER_END){
								throw e;
							}
							ePrinterStateException = e;
						}
					}
					// When the last ASB has the offline bit, a held printer-wide error is more
					// specific than plain offline and is thrown here. For example, a paper feed in
					// progress (ERROR_GENERAL, held) with the offline bit set throws "Under paper
					// feeding".
					bool OfflineFlag =  CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
					if (OfflineFlag && eCatchException != null)
					{
						throw eCatchException;
					}

					try
					{
						// Checks the other stations. With the offline bit set, roll stations other
						// than the target throw their own errors, and the current slip is checked
						// unless it is the target.
						ConfirmConditionAllStation(iStation);
					}
					catch (PrinterStateException e)
					{
						throw e;
					}

					// Offline with nothing more specific found gives ERROR_POWER_OFF_OFFLINE under
					// standard reporting with an off-offline power state, and ERROR_GENERAL
					// otherwise.
					if (OfflineFlag)
					{
						if(m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_PrinterStatePropStruct.GetPowerState()==POWER_STATE_OFF_OFFLINE){
							throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");	
						}else{
							throw new PrinterStateException(ERROR_GENERAL, "The device is offline.");
						}

					}

					if (ePrinterStateException != null)
					{
						throw ePrinterStateException;
					}
					// Even when the ASB shows no offline bit, the stored power state can still be
					// off-offline under standard reporting.
					if(m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_PrinterStatePropStruct.GetPowerState()==POWER_STATE_OFF_OFFLINE){
						throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");	
					}
					
					// While an offline response is pending, the call fails even when no error was
					// found. It throws the held error if there is one, otherwise ERROR_FAILURE
					// with the message ClearResponseExecute.
					if (this.m_bOfflineResponse)
					{
						if (eCatchException != null)
						{
							throw eCatchException;
						}
						else
						{
							throw new PrinterStateException(ERROR_FAILURE , "ClearResponseExecute");
						}
					}

					// Asynchronous output blocks by target: OCR and MICR are busy under either
					// mode, STATION_ALL only under m_bAsyncMode, receipt, slip and journal only
					// under m_bEJAsyncMode, and STATION_NONE and the sub stations never. For
					// example, a receipt check with only m_bAsyncMode set passes.
					iStation = iTarget;
					switch (iStation)
					{
						case STATION_OCR:
						case STATION_MICR:
							if (m_bAsyncMode || m_bEJAsyncMode)
							{
								throw new PrinterStateException(ERROR_BUSY, "Under asynchronous output.");
							}
							break;
						case STATION_ALL:
							if (m_bAsyncMode == true)
							{
								throw new PrinterStateException(ERROR_BUSY, "Under asynchronous output.");
							}
							break;
						case STATION_RECEIPT:
						case STATION_SLIP:
						case STATION_JOURNAL:
							if (m_bEJAsyncMode == true)
							{
								throw new PrinterStateException(ERROR_BUSY, "Under asynchronous output.");
							}
							break;
						default:
							break;
					}
					break;
			}

			return;
		}


		//---------------------------------------------------------
		protected virtual void ConfirmConditionForOfflineCommnad(int iStation, bool bAllOffline)
		{
			// Sub-validation checks and bAllOffline fall back to the strict check. Otherwise this
			// check differs from it in four ways: an open cover is held instead of thrown, buffer
			// clearing is not held, a set offline bit alone blocks nothing, and beyond the target
			// only the current slip is checked. No pending-response check is made.
			if(iStation == STATION_SUB_VALIDATION || bAllOffline)
			{
				ConfirmConditionForNotOfflineCommand(iStation);
				return;
			}

			bool bHasStation = false;
			PrinterStateException eCatchException = null;
			PrinterStateException ePrinterStateException = null;

			int iTarget = iStation;
			if (iStation == STATION_ALL)
			{
				iStation = STATION_RECEIPT;
			}
			switch (iStation)
			{
				case STATION_JOURNAL:
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
					}
					bHasStation = true;

					goto case STATION_NONE;
				case STATION_RECEIPT:
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
					}
					bHasStation = true;

					goto case STATION_NONE;
				case STATION_SLIP:
				case STATION_OCR:
				case STATION_MICR:
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
					}
					bHasStation = true;

					goto case STATION_NONE;
				default:
					throw new IllegalParameterException(ERROR_ILLEGAL);
				case STATION_NONE:
				case STATION_SUB_VALIDATION:
				case STATION_SUB_REVERSESIDE:
					try
					{
						ConfirmOfflineIndependentStation(iStation);
					}
					catch (PrinterStateException e)
					{
						// Cover open joins general and auto-recoverable errors among the held
						// ones; any other printer-wide error is thrown at once.
						if(e.GetErrorCode() == ERROR_GENERAL || e.GetErrorCode() == ERROR_COVER_OPEN || e.GetErrorCode() == ERROR_AUTORECOVER)
						{
							eCatchException = e;
						}
						else
						{
							throw e;
						}
					}

					if (bHasStation)
					{
						// For the slip family, a held cover-open error is thrown when the slip
						// sub-state reports its station offline.
						switch(iStation)
						{
							case STATION_SLIP:
							case STATION_MICR:
							case STATION_OCR:
								if(m_SlipState != null && m_SlipState.GetStnOffline() && eCatchException != null && eCatchException.GetErrorCode() == ERROR_COVER_OPEN)
								{
									throw eCatchException;
								}
								break;
							default:
								break;
						}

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
							// A receipt paper end (ERROR_RECEIPT_PAPER_END) becomes the held
							// cover-open error if there is one, otherwise a plain offline error.
							// An ordinary paper end is held, and any other station error is
							// thrown.
							if(e.GetErrorCode() == ERROR_RECEIPT_PAPER_END)
							{
								if (eCatchException != null && eCatchException.GetErrorCode() == ERROR_COVER_OPEN)
								{
									throw eCatchException;
								}
								throw new PrinterStateException(ERROR_GENERAL, "The device is offline.");
							}
							if(e.GetErrorCode() == ERROR_PAPER_END){
								ePrinterStateException = e;
							}else{
								throw e;
							}
						}
					}

					// With the offline bit set, a held error other than cover open is thrown. A
					// held cover-open error, or a plain offline bit, lets the check continue.
					bool OfflineFlag = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline()); 
					if(OfflineFlag && eCatchException != null && eCatchException.GetErrorCode()!=ERROR_COVER_OPEN)
					{
						throw eCatchException;
					}

					// Unless the target is in the slip family, the current slip variant is still
					// checked against the target station.
					if (m_CurrentSlipState != null && iStation != STATION_SLIP && iStation != STATION_MICR && iStation != STATION_OCR)
					{
						try
						{
							m_CurrentSlipState.ConfirmCondition(iStation);
						}
						catch (PrinterStateException e)
						{
							throw e;
						}
					}

					if( ePrinterStateException != null)
					{
						throw ePrinterStateException;
					}

					if(m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_PrinterStatePropStruct.GetPowerState()==POWER_STATE_OFF_OFFLINE){
						throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");
					}

					// The same asynchronous-output rules apply as in the strict check.
					iStation = iTarget;
					switch (iStation)
					{
						case STATION_OCR:
						case STATION_MICR:
							if (m_bAsyncMode || m_bEJAsyncMode)
							{
								throw new PrinterStateException(ERROR_BUSY, "Under asynchronous output.");
							}
							break;
						case STATION_ALL:
							if (m_bAsyncMode == true)
							{
								throw new PrinterStateException(ERROR_BUSY, "Under asynchronous output.");
							}
							break;
						case STATION_RECEIPT:
						case STATION_SLIP:
						case STATION_JOURNAL:
							if (m_bEJAsyncMode == true)
							{
								throw new PrinterStateException(ERROR_BUSY, "Under asynchronous output.");
							}
							break;
						default:
							break;
					}
					break;
			}

			return;
		}


		//---------------------------------------------------------
		protected virtual void ConfirmConditionSt(int iStation)
		{
			// Runs the target station's own sub-state check. Slip, OCR and MICR all go to the
			// current slip variant with the station number, so it can tell them apart. Validation
			// and reverse side have no check here, and other values, such as STATION_NONE, do
			// nothing.
			switch (iStation)
			{
				case STATION_JOURNAL:
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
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
				case STATION_RECEIPT:
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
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
				case STATION_SLIP:
				case STATION_OCR:
				case STATION_MICR:
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(ERROR_ILLEGAL);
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
				case STATION_VALIDATION:
				case STATION_REVERSESIDE:
					break;
			}

			return;
		}


		//---------------------------------------------------------
		protected void ConfirmConditionAllStation(int iStation)
		{
			// With the offline bit set, roll stations other than iStation are checked, so a
			// specific roll error replaces the generic offline error the caller raises later. The
			// current slip variant is checked for every non-slip target, whether offline or not.
			if (CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline()))
			{
				if (m_ReceiptState != null && iStation != STATION_RECEIPT)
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
				if (m_JournalState != null && iStation != STATION_JOURNAL)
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
			
			if( m_CurrentSlipState != null && iStation != STATION_SLIP && iStation != STATION_MICR && iStation!=STATION_OCR)
			{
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

		/// <summary>
		/// Picks one station for the printer-wide check: receipt when it exists, else journal, else
		/// slip, else the receipt number anyway. For example, journal and slip without receipt give
		/// STATION_JOURNAL.
		/// </summary>
		public virtual void ConfirmOffline()
		{
			if(m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction())
			{
				ConfirmOfflineForOfflineCommand();
			}
			else
			{
				PrinterStateException eCatchException = null;

				int iStationNumber = STATION_RECEIPT;
				if (m_SlipState != null)
				{
					iStationNumber = STATION_SLIP;
				}
				if (m_JournalState != null)
				{
					iStationNumber = STATION_JOURNAL;
				}
				if (m_ReceiptState != null)
				{
					iStationNumber = STATION_RECEIPT;
				}

				// Holds the same errors as the strict ConfirmCondition. With the offline bit set,
				// roll-station errors come first, then the held error, then the power or plain
				// offline error.
				try
				{
					ConfirmOfflineIndependentStation(iStationNumber);
				}
				catch (PrinterStateException e)
				{
					if (m_bOfflineResponse && e.GetErrorCode() == ERROR_BUFFER_CLEARING)
					{
						eCatchException = e;
					}
					else if(e.GetErrorCode() == ERROR_GENERAL || e.GetErrorCode() == ERROR_AUTORECOVER)
					{
						eCatchException = e;
					}
					else
					{
						throw e;
					}
				}

				if (CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline()))
				{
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
					
					if (eCatchException != null)
					{
						throw eCatchException;
					}
					
					if(m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_PrinterStatePropStruct.GetPowerState()==POWER_STATE_OFF_OFFLINE){
						throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");	
					}else{
						throw new PrinterStateException(ERROR_GENERAL, "The device is offline.");
					}

				}

				if(m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_PrinterStatePropStruct.GetPowerState()==POWER_STATE_OFF_OFFLINE){
					throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");	
				}
				if (this.m_bOfflineResponse)
				{
					if (eCatchException != null)
					{
						throw eCatchException;
					}
					else
					{
						throw new PrinterStateException(ERROR_FAILURE, "ClearResponseExecute");
					}
				}
			}
		}

		//---------------------------------------------------------
		protected virtual void ConfirmOfflineForOfflineCommand()
		{
			// Uses the same station choice as ConfirmOffline, but general, cover-open and
			// auto-recoverable errors are ignored and a set offline bit causes no error. Only
			// other printer-wide errors, and an off-offline power state under standard reporting,
			// throw.
			int iStationNumber = STATION_RECEIPT;
			if (m_SlipState != null)
			{
				iStationNumber = STATION_SLIP;
			}
			if (m_JournalState != null)
			{
				iStationNumber = STATION_JOURNAL;
			}
			if (m_ReceiptState != null)
			{
				iStationNumber = STATION_RECEIPT;
			}

			try
			{
				ConfirmOfflineIndependentStation(iStationNumber);
			}
			catch (PrinterStateException e)
			{
				if(e.GetErrorCode() != ERROR_GENERAL && e.GetErrorCode() != ERROR_COVER_OPEN && e.GetErrorCode() != ERROR_AUTORECOVER)
				{
					throw e;
				}
			}

			CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());

			if(m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_PrinterStatePropStruct.GetPowerState()==POWER_STATE_OFF_OFFLINE){
				throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");	
			}
		}

		//---------------------------------------------------------
		public virtual void CheckDetailsOfASB(int iASB, int iInkASB)
		{
			// Decodes the given ASB, not the stored m_iAsb, with the capability bit masks. It
			// stores only the cover flag, hands the ink value to the ink sub-state and the ASB to
			// the receipt and journal sub-states, and raises no events. It then throws for the
			// first set condition in the order unrecoverable, cutter, mechanical, cover, paper
			// feed, auto-recoverable, offline, so cover and offline bits together throw
			// ERROR_COVER_OPEN.
			int iOfflineBit = m_PrinterStateCapStruct.GetASB_Offline();
			int iCoverBit = m_PrinterStateCapStruct.GetASB_Cover();
			int iPaperFeedBit = m_PrinterStateCapStruct.GetASB_PaperFeed();
			int iMechanicalErrorBit = m_PrinterStateCapStruct.GetASB_Mechanical();
			int iCutterErrorBit = m_PrinterStateCapStruct.GetASB_Autocutter();
			int iUnrecoverableErrorBit = m_PrinterStateCapStruct.GetASB_UnRecoverable();
			int iAutoRecoverErrorBit = m_PrinterStateCapStruct.GetASB_Automatically();
			int iJournalNearEndBit = m_PrinterStateCapStruct.GetASB_JrnEnd();
			int iReceiptNearEndBit = m_PrinterStateCapStruct.GetASB_RecEnd();

			bool bIsOfflineError = CheckASB(iASB, iOfflineBit);
			bool bIsCoverOpen = CheckASB(iASB, iCoverBit);
			bool bIsPaperFeed = CheckASB(iASB, iPaperFeedBit);
			bool bIsMechanicalError = CheckASB(iASB, iMechanicalErrorBit);
			bool bIsCutterError = CheckASB(iASB, iCutterErrorBit);
			bool bIsUnrecoverableError = CheckASB(iASB, iUnrecoverableErrorBit);
			bool bIsAutoRecoverError = CheckASB(iASB, iAutoRecoverErrorBit);
			
			if (m_PrinterStatePropStruct != null)
			{
				m_PrinterStatePropStruct.SetCoverOpen(bIsCoverOpen);
			}

			if (m_InkState != null)
			{
				m_InkState.CheckDetailsOfInkASB(iInkASB, 0);
			}

			if(m_ReceiptState != null)
			{
				m_ReceiptState.CheckDetailsOfASB(iASB);
			}
			
			if(m_JournalState != null)
			{
				m_JournalState.CheckDetailsOfASB(iASB);
			}
			if (bIsUnrecoverableError)
			{
				throw new PrinterStateException(ERROR_UNRECOVERABLE, "Unrecoverble error.");
			}
			if (bIsCutterError)
			{
				throw new PrinterStateException(ERROR_CUTTER, "Cutter error.");
			}
			if (bIsMechanicalError)
			{
				throw new PrinterStateException(ERROR_MECHANICAL, "Mechanical error.");
			}

			if(bIsCoverOpen)
			{
				throw new PrinterStateException(ERROR_COVER_OPEN, "The cover is open.");
			}

			if (bIsPaperFeed)
			{
				throw new PrinterStateException(ERROR_GENERAL, "Under paper feeding.");
			}

			if(bIsAutoRecoverError)
			{
				throw new PrinterStateException(ERROR_AUTORECOVER, "Auto-recoverable error.");
			}

			if(bIsOfflineError)
			{
				throw new PrinterStateException(ERROR_GENERAL, "The device is offline.");
			}
		}

		/// <summary>
		/// Checks run in a fixed order and the first match throws: power off, firmware writing,
		/// firmware process, initializing, no status yet, clear window, unrecoverable, cutter,
		/// mechanical, cover, ink, paper feed, auto-recoverable, pending offline response.
		/// </summary>
		protected virtual void ConfirmOfflineIndependentStation(int iStation)
		{

			// With USB-serial mode and advanced reporting, stations numbered up to
			// STATION_REVERSESIDE (STATION_NONE included) and STATION_MICR are judged with
			// standard reporting, so a separate power-off state does not stop them here. OCR, the
			// sub stations and STATION_ALL keep advanced reporting.
			int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
			if (m_bUSBSerialCompatible && iCapPowerReporting == POWER_REPORTING_ADVANCED)
			{
				if (iStation <= STATION_REVERSESIDE || iStation == STATION_MICR)
				{
					iCapPowerReporting = POWER_REPORTING_STANDARD;
				}
			}

			if (iCapPowerReporting == POWER_REPORTING_ADVANCED && m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_OFF)
			{
				throw new PrinterStateException(ERROR_POWER_OFF, "The power supply of the device is off.");
			}

			if (m_bFirmwareUpdate == true)
			{
				throw new PrinterStateException(ERROR_FIRMWARE_WRITING, "Rewriting the firmware.");
			}

			if (m_bFirmwareProcess == true)
			{
				throw new PrinterStateException(ERROR_FIRMWARE_PROCESS, "The printer is executing firmware process.");	
			}

			if(m_bInitializing == true)
			{
				throw new PrinterStateException(ERROR_INITIALIZING, "The printer is currently being initialized.");	
			}

			// When no ASB has arrived since the last power-off, the printer is reported as off or
			// offline.
			if (this.m_bGotASB == false && m_iAsb == -1)
			{
				throw new PrinterStateException(ERROR_POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");	
			}
								
			if (m_lExecuteClearTime != 0)
			{
				// Both sides are in milliseconds, so CLEAR_DEMAND_SPAN is 5000 ms. A clear stamped
				// at 1000 ms reaches the throw branch until the clock passes 6000 ms.
				if (m_lExecuteClearTime + CLEAR_DEMAND_SPAN >= DateTime.Now.Ticks/10000)
				{
					throw new PrinterStateException(ERROR_BUFFER_CLEARING, "Deleting the data within the printer.");
				}
				else
				{
					// An expired window is cleared, so later calls skip the time check.
					m_lExecuteClearTime = 0;
				}
			}

			int PosError = m_PrinterStatePropStruct.GetErrorState();

			if (PosError == ERROR_UNRECOVERABLE)
			{
				throw new PrinterStateException(PosError, "Unrecoverble error.");
			}
			if (PosError == ERROR_CUTTER)
			{
				throw new PrinterStateException(PosError, "Cutter error.");
			}
			if (PosError == ERROR_MECHANICAL)
			{
				string MechanicalErrorMessage = "Mechanical error.";

				// A label-form jam on the receipt gets its own message under the same mechanical
				// error code.
				if(m_ReceiptState != null && m_ReceiptState.GetPaperJamState() == PAPER_JAM_LABEL){
					MechanicalErrorMessage = "The printer is jammed with a label form";
				}

				// A mechanical error with the cover open falls through and is reported as cover
				// open instead.
				if(m_PrinterStatePropStruct.GetCoverOpen()==false){
					throw new PrinterStateException(PosError, MechanicalErrorMessage);
				}
			}

			if(m_PrinterStatePropStruct.GetCoverOpen() == true)
			{
				throw new PrinterStateException(ERROR_COVER_OPEN, "The cover is open.");
			}

			if (m_InkState != null)
			{
				try
				{
		  			// The ink sub-state judges ink problems for the given station and throws with
		  			// its own error code.
		  			m_InkState.ConfirmCondition(iStation);
				}
				catch (PrinterStateException e)
				{
					throw e;
				}
			}

			if (m_PrinterStatePropStruct.GetPaperFeed() == true)
			{
				throw new PrinterStateException(ERROR_GENERAL, "Under paper feeding.");
			}

			if (PosError == ERROR_AUTORECOVER)
			{
				throw new PrinterStateException(ERROR_AUTORECOVER, "Auto-recoverable error.");
			}

			// Reached only when nothing else blocks: a pending offline response still reports
			// buffer clearing.
			if (m_bOfflineResponse)
			{
				throw new PrinterStateException(ERROR_BUFFER_CLEARING, "Deleting the data within the printer.");	
			}
		}

		//---------------------------------------------------------
		public void AddStateListener(UpdateState objListener)
		{
			// Registers with the default notify mask at low priority.
			AddStateListener(objListener, m_iDefaultNotifyType, false);
		}

		//---------------------------------------------------------
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority)
		{
			lock(this)
			{
				// On first use this creates the listener list and both tables together, so the
				// later null test on m_vStateListener covers all three. A listener that is already
				// registered is ignored and keeps its first mask and priority. bPriority chooses
				// slot ORDER_HIGH (0) or the first free slot from ORDER_LOW (4) upward.
				if (objListener == null)
				{
					throw new IllegalParameterException(ERROR_ILLEGAL, "objListener");
				}
	
				if (m_vStateListener == null)
				{
					m_vStateListener = new System.Collections.ArrayList();
					m_hListenerNotifyType = new System.Collections.Hashtable();
					m_hListenerPriority = new System.Collections.Hashtable();
				}
	
				lock (m_vStateListener)
				{
					if (m_vStateListener.Contains(objListener) == false)
					{
						if (bPriority == true)
						{
							AddStateListener(objListener, iNotifyType, ORDER_HIGH);
						}
						else
						{
							AddStateListener(objListener, iNotifyType, ORDER_LOW);
						}
					}
					return;
				}
			}
		}

		//---------------------------------------------------------
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority)
		{
			lock(this)
			{
				if (objListener == null)
				{
					throw new IllegalParameterException(ERROR_ILLEGAL, "objListener");
				}
	
				if (m_vStateListener == null)
				{
					m_vStateListener = new System.Collections.ArrayList();
					m_hListenerNotifyType = new System.Collections.Hashtable();
					m_hListenerPriority = new System.Collections.Hashtable();
				}
	
				lock (m_vStateListener)
				{
					if (m_vStateListener.Contains(objListener) == false)
					{
						// ORDER_LOW searches upward for a free slot, so with slots 4 and 5 taken
						// the listener gets 6. Any other priority is used as given and replaces
						// whichever listener held that slot in the priority table; the earlier
						// listener stays in the list and keeps its mask.
						int iTargetPriority = iPriority;
						if (iPriority == ORDER_LOW)
						{
							while (m_hListenerPriority[iTargetPriority] != null)
							{
								iTargetPriority++;
							}
						}
						int iParamNotifyType = iNotifyType;
						int iParamPriority = iTargetPriority;

						// List order decides broadcast order. UpdateState uses the priority table
						// only to pick single targets.
						m_vStateListener.Add(objListener);
						m_hListenerNotifyType[objListener] = iParamNotifyType;
						m_hListenerPriority[iParamPriority] = objListener;
					}
					return;
				}
			}
		}

		//---------------------------------------------------------
		public virtual void RemoveStateListener(UpdateState objListener)
		{
			lock(this)
			{
				// Removes the listener from the list and the mask table, then from the first
				// priority slot that holds it. Returning right after the Hashtable Remove avoids
				// advancing an enumerator over a modified table, which would throw.
				if (objListener == null)
				{
					throw new IllegalParameterException(ERROR_ILLEGAL, "objListener");
				}
				
				if (m_vStateListener == null)
				{
					return;
				}
	
				lock (m_vStateListener)
				{
					if (m_vStateListener != null && m_vStateListener.Contains(objListener) == true)
					{
						CommonConvert.VectorRemoveElement(m_vStateListener, objListener);
						m_hListenerNotifyType.Remove(objListener);
						System.Collections.IEnumerator oEnum = m_hListenerPriority.Keys.GetEnumerator();
						while (oEnum.MoveNext())
						{
							Object objParam = oEnum.Current;
							Object objTarget = m_hListenerPriority[objParam];
							if ((objTarget != null) && (objTarget.Equals(objListener)))
							{
								m_hListenerPriority.Remove(objParam);
								return;
							}
						}
					}
					return;
				}
			}
		}

		//---------------------------------------------------------
		public virtual void Analyze37Header(byte[] abyData)
		{
			lock (this)
			{
				// Requires at least three bytes, with 0x37 first. The second byte chooses the
				// handler: 0x23 goes to the receipt sub-state, 0x25 ends a pending offline
				// response and any clear window, 0x45 carries power supply and battery data, 0x4e
				// goes to the current slip variant, and other values are ignored.
				if (abyData.Length < 3 || abyData[0] != 0x37)
				{
					throw new IllegalParameterException(ERROR_ILLEGAL, "abyData");
				}

				byte byPerson = abyData[1];
				switch (byPerson)
				{
					case 0x23:
						if (m_ReceiptState != null)
						{
							m_ReceiptState.Analyze37Header(abyData);
						}
						break;
					case 0x25:
						// Both conditions that make status checks report buffer clearing are
						// dropped together.
						m_bOfflineResponse = false;
						m_lExecuteClearTime = 0;
						break;
					case 0x45:
						bool bPowerSupplyChange = false;
						bool bBatteryChange = false;
						int iPowerSupplyState = 0;
						int iBatteryState = 0;

						// The third byte selects the supply and the fourth the battery. 0x30 means
						// adapter, where 0x34 gives BATTERY_FULL and 0x30 to 0x33 give
						// BATTERY_CHARGING; 0x31 means battery, where 0x30 to 0x33 give levels 0
						// to 3. Unmatched bytes leave the value at 0.
						byte byTarget = abyData[2];

						switch (byTarget)
						{
							case 0x30:
								iPowerSupplyState = POWER_SUPPLY_ADAPTER;
								if (abyData[3] == 0x34)
								{
									iBatteryState = BATTERY_FULL;
								}
								else if (abyData[3] >= 0x30 && abyData[3] <= 0x33)
								{
									iBatteryState = BATTERY_CHARGING;
								}
								break;
							case 0x31:
								iPowerSupplyState = POWER_SUPPLY_BATTERY;
								switch (abyData[3])
								{
									case 0x30:
										iBatteryState = BATTERY_LEVEL_0;
										break;
									case 0x31:
										iBatteryState = BATTERY_LEVEL_1;
										break;
									case 0x32:
										iBatteryState = BATTERY_LEVEL_2;
										break;
									case 0x33:
										iBatteryState = BATTERY_LEVEL_3;
										break;
									default:
										break;
								}
								break;
							default:
								break;
						}
	
						// Only the parts that changed are reported. For example, going from
						// adapter and charging to adapter and full sends STAT_BATTERY_FULL but no
						// supply event.
						if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyState)
						{
							bPowerSupplyChange = true;
						}
						if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryState)
						{
							bBatteryChange = true;
						}
	
						try
						{
							m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyState);
							m_PrinterStatePropStruct.SetBatteryState(iBatteryState);
						}
						catch (IllegalParameterException ex)
						{
							throw ex;
						}
						NotifyBatteryState(bPowerSupplyChange, bBatteryChange, null);
						break;
					case 0x4e:
						if (m_CurrentSlipState != null)
						{
							m_CurrentSlipState.Analyze37Header(abyData);
						}
						break;
					default:
						break;
				}

				return;
			}
		}

		//---------------------------------------------------------
		public virtual void AnalyzeASB(int iASB)
		{
			lock (this)
			{
				// Stores the cover and paper-feed flags and one error state, raises cover and
				// error events on change, and passes the ASB to the sub-states. Only then does it
				// record the value in m_iAsb, so a listener reacting to these events still sees
				// the previous m_iAsb.
				m_bGotASB = true;
				int iCoverBit = m_PrinterStateCapStruct.GetASB_Cover();
				int iPaperFeedBit = m_PrinterStateCapStruct.GetASB_PaperFeed();
				int iMechanicalErrorBit = m_PrinterStateCapStruct.GetASB_Mechanical();
				int iCutterErrorBit = m_PrinterStateCapStruct.GetASB_Autocutter();
				int iUnrecoverableErrorBit = m_PrinterStateCapStruct.GetASB_UnRecoverable();
				int iAutomaticallyBit = m_PrinterStateCapStruct.GetASB_Automatically();

				bool bCoverOpen = CheckASB(iASB, iCoverBit);
				bool bPaperFeed = CheckASB(iASB, iPaperFeedBit);
				bool bMechanical = CheckASB(iASB, iMechanicalErrorBit);
				bool bCutterError = CheckASB(iASB, iCutterErrorBit);
				bool bUnrecoverableError = CheckASB(iASB, iUnrecoverableErrorBit);
				bool bAutomatically = CheckASB(iASB, iAutomaticallyBit);

				bool bPrevCoverOpen = m_PrinterStatePropStruct.GetCoverOpen();
				int iPrevError = m_PrinterStatePropStruct.GetErrorState();
				m_PrinterStatePropStruct.SetCoverOpen(bCoverOpen);
				m_PrinterStatePropStruct.SetPaperFeed(bPaperFeed);

				// An opening cover starts a pending offline response on printers with the
				// buffer-clearing function. An Analyze37Header 0x25 message, or an off or offline
				// event in AnalyzePowerState, clears it.
				if(bCoverOpen && m_PrinterStateCapStruct.GetBufferClearingFunction())
				{
					this.m_bOfflineResponse = true;	
				}

				// Only the most severe error is kept, in the order unrecoverable, cutter,
				// mechanical, auto-recoverable. For example, cutter and auto-recover bits together
				// store ERROR_CUTTER (5002), and no bits store 0.
				int iError = 0;
				if (bUnrecoverableError)
				{
					iError = ERROR_UNRECOVERABLE;
				}
				else if (bCutterError)
				{
					iError = ERROR_CUTTER;
				}
				else if (bMechanical)
				{
					iError = ERROR_MECHANICAL;
				}
				else if (bAutomatically)
				{
					iError = ERROR_AUTORECOVER;
				}
				try
				{
					m_PrinterStatePropStruct.SetErrorState(iError);
				}
				catch (IllegalParameterException e)
				{
				}
				// The ink sub-state learns of a cover change before the cover event goes out.
				if (bCoverOpen != bPrevCoverOpen)
				{
					if (m_InkState != null)
					{
						m_InkState.SetCoverStatus(bCoverOpen);
					}
					NotifyCoverState(null);
				}

				// A cleared error is also reported, with state 0.
				if (iError != iPrevError)
				{
					NotifyErrorState(iError, null);
				}
			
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

				UpdatePropStruct();

			}
		}

		//---------------------------------------------------------
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{
			// A mask of 0 means the capability defines no bit, so the result is false. Otherwise
			// every bit of the mask must be set: mask 0x0C gives false with ASB 0x04 and true with
			// ASB 0x0C.
			if (iCheckBit == 0)
			{
				return(false);
			}
			if ((iASB & iCheckBit) != iCheckBit)
			{
				return(false);
			}

			return(true);
		}

		//---------------------------------------------------------
		public void AnalyzeInkASB(int iInkASB)
		{
			lock (this)
			{
				// Ignored without an ink sub-state. Otherwise the ink sub-state decodes the value
				// and the cached ink struct is re-read.
				if (m_InkState != null)
				{
					m_InkState.AnalyzeInkASB(iInkASB);
					m_PrinterStateInkStruct=m_InkState.GetPrinterInkStruct();
				}
			}
		}


		//---------------------------------------------------------
		public virtual void AnalyzeExtASB(int iExtASB)
		{
			lock (this)
			{
				// Records the extended ASB and its offline-execute bit, which UpdatePropStruct
				// copies into the property struct, then passes the value to the roll and current
				// slip sub-states.
				m_iExtAsb = iExtASB;

				int iBitOfflineExecute = m_PrinterStateCapStruct.GetExtASB_OfflineExecute();

				m_bOfflineExecute = CheckASB(iExtASB, iBitOfflineExecute);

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

		/// <summary>
		/// Normalizes a raw power value, then stores and reports it when it changes. Printers with
		/// offline-command execution use a separate variant.
		/// </summary>
		public virtual void AnalyzePowerState(int iPower)
		{
			lock (this)
			{
				if(m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction()){
					AnalyzePowerStateForOfflineCommand(iPower);
					return;
				}

				int iPState = iPower;
				// The raw value is kept for SetBuzzer's replay.
				m_iLastPowerState = iPower;

				// Power off and the offline event reset the slip selection (failures ignored), any
				// pending offline response and the got-ASB flag. The offline event also clears the
				// ink sub-state's cover status and returns without changing the power state. Power
				// off also resets m_iAsb to -1, so status checks report off or offline until the
				// next ASB.
				if (iPState == POWER_STATE_OFF || iPState == POWER_EVENT_OFFLINE)
				{
					if (m_CurrentSlipState != null)
					{
						try
						{
							m_CurrentSlipState.SetSelect(-1);
						}
						catch (System.Exception e)
						{
						}
					}
					m_bOfflineResponse = false;
					m_bGotASB = false;
					if (iPState == POWER_EVENT_OFFLINE)
					{
						if (m_InkState != null)
						{
							m_InkState.SetCoverStatus(false);
						}
						return;
					}
					else
					{
						m_iAsb = -1;
					}
				}

				// USB-serial mode treats advanced reporting as standard. Standard reporting merges
				// off and offline into POWER_STATE_OFF_OFFLINE, and advanced reporting turns
				// off-offline into POWER_STATE_OFFLINE; for example, 2003 under standard becomes
				// 2004.
				int capPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
				if(m_bUSBSerialCompatible && capPowerReporting == POWER_REPORTING_ADVANCED){
					capPowerReporting = POWER_REPORTING_STANDARD;
				}
				if (iPState == POWER_STATE_OFF || iPState == POWER_STATE_OFFLINE)
				{
					if (capPowerReporting == POWER_REPORTING_STANDARD)
					{
						iPState = POWER_STATE_OFF_OFFLINE;
					}
				}
				else if (iPState == POWER_STATE_OFF_OFFLINE && capPowerReporting == POWER_REPORTING_ADVANCED)
				{
					iPState = POWER_STATE_OFFLINE;
				}

				// m_iTempPowerState keeps the normalized value even under POWER_REPORTING_NONE,
				// where the stored state is forced to unknown.
				m_iTempPowerState=iPState;
				if (capPowerReporting == POWER_REPORTING_NONE)
				{
					iPState = POWER_STATE_UNKNOWN;
				}

				// Acts on changes only. While the buzzer is on, offline states are neither stored
				// nor sent. A change from unknown to online or unknown is stored silently, while a
				// change from unknown to an offline state is also sent.
				if (m_PrinterStatePropStruct.GetPowerState() != iPState)
				{
					bool bRestart = false;
					if (m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_UNKNOWN)
					{
						bRestart = true;
					}
					if (m_bBuzzer && (iPState == POWER_STATE_OFFLINE || iPState == POWER_STATE_OFF_OFFLINE))
					{
					}
					else
					{
						try
						{
							m_PrinterStatePropStruct.SetPowerState(iPState);
						}
						catch (IllegalParameterException e)
						{
						}
						if (!bRestart || !(iPState == POWER_STATE_ONLINE || iPState == POWER_STATE_UNKNOWN))
						{
							NotifyPowerState(iPState, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Applies the same normalization as AnalyzePowerState, with three differences. A pending
		/// offline response is left alone, and USB-serial mode ignores an off-offline value that
		/// arrives while the stored state is still unknown. Offline states are stored and sent only
		/// when CheckNotifyOffline agrees.
		/// </summary>
		protected virtual void AnalyzePowerStateForOfflineCommand(int iPower){
			int iPState = iPower;
			m_iLastPowerState = iPower;
			
			if (iPState == POWER_STATE_OFF || iPState == POWER_EVENT_OFFLINE)
			{
				if (m_CurrentSlipState != null)
				{
					try
					{
						m_CurrentSlipState.SetSelect(-1);
					}
					catch (System.Exception e)
					{
					}
				}
				m_bGotASB = false;
				if (iPState == POWER_EVENT_OFFLINE)
				{
					if (m_InkState != null)
					{
						m_InkState.SetCoverStatus(false);
					}
					return;
				}
				else
				{
					m_iAsb = -1;
				}
			}
			int capPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
			if(m_bUSBSerialCompatible && capPowerReporting == POWER_REPORTING_ADVANCED){
				capPowerReporting = POWER_REPORTING_STANDARD;
			}
			if (iPState == POWER_STATE_OFF || iPState == POWER_STATE_OFFLINE)
			{
				if (capPowerReporting == POWER_REPORTING_STANDARD)
				{
					iPState = POWER_STATE_OFF_OFFLINE;
				}
			}
			else if (iPState == POWER_STATE_OFF_OFFLINE && capPowerReporting == POWER_REPORTING_ADVANCED)
			{
				iPState = POWER_STATE_OFFLINE;
			}

			m_iTempPowerState=iPState;
			if (capPowerReporting == POWER_REPORTING_NONE)
			{
				iPState = POWER_STATE_UNKNOWN;
			}
			if (m_PrinterStatePropStruct.GetPowerState() != iPState)
			{
				bool bRestart = false;
				if (m_PrinterStatePropStruct.GetPowerState() == POWER_STATE_UNKNOWN)
				{
					bRestart = true;
				}
				if(m_bUSBSerialCompatible && bRestart && iPState == POWER_STATE_OFF_OFFLINE){
					return;
				}
				if (m_bBuzzer && (iPState == POWER_STATE_OFFLINE || iPState == POWER_STATE_OFF_OFFLINE))
				{
				}else{
					if(CheckNotifyOffline() || !(iPState == POWER_STATE_OFFLINE || iPState == POWER_STATE_OFF_OFFLINE))
					{
						try
						{
							m_PrinterStatePropStruct.SetPowerState(iPState);
						}
						catch (IllegalParameterException e)
						{
						}
						if (!bRestart || !(iPState == POWER_STATE_ONLINE || iPState == POWER_STATE_UNKNOWN))
						{
							NotifyPowerState(iPState, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true under standard reporting. Otherwise it returns true only while an
		/// unrecoverable, cutter, mechanical or auto-recoverable error is stored.
		/// </summary>
		protected virtual bool CheckNotifyOffline(){
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
			{
				return true ;
			}
			int iPosError = m_PrinterStatePropStruct.GetErrorState();
			if (iPosError == ERROR_UNRECOVERABLE)
			{
				return true;
			}
			if (iPosError == ERROR_CUTTER)
			{
				return true;
			}
			if (iPosError == ERROR_MECHANICAL)
			{
				return true;
			}
			if (iPosError == ERROR_AUTORECOVER)
			{
				return true;
			}
			return false;
		}

		//---------------------------------------------------------
		protected virtual void UpdatePropStruct()
		{
			// Copies the sub-states' current values into the property struct. An
			// IllegalParameterException while setting a paper state stops the refresh there, so
			// stations handled later keep their old values. The slip selection is read with
			// m_bCalledService, which is true only during GetPrinterPropStruct.
			m_PrinterStatePropStruct.SetOfflineExecute(m_bOfflineExecute);

			if (m_JournalState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(STATION_JOURNAL, m_JournalState.GetPaperState());
				}
				catch (IllegalParameterException e)
				{
					return;
				}
			}
			if (m_ReceiptState != null)
			{
				m_PrinterStatePropStruct.SetRecOffline(m_ReceiptState.GetStnOffline());

				try
				{
					m_PrinterStatePropStruct.SetPaperState(STATION_RECEIPT, m_ReceiptState.GetPaperState());
				}
				catch (IllegalParameterException e)
				{
					return;
				}
			}
			if (m_CurrentSlipState != null)
			{
				m_PrinterStatePropStruct.SetSlpOffline(m_CurrentSlipState.GetStnOffline());
				try
				{
					m_PrinterStatePropStruct.SetPaperState(STATION_SLIP, m_CurrentSlipState.GetPaperState());
				}
				catch (IllegalParameterException e)
				{
					return;
				}
				int iSelect = m_CurrentSlipState.GetSelect(STATION_SLIP, m_bCalledService);
				try
				{
					m_PrinterStatePropStruct.SetSlipSelect(iSelect);
				}
				catch (IllegalParameterException e)
				{
				}
			}
		}

		//---------------------------------------------------------
		public virtual void UpdateState(StateEvent objEvent, int iNotifyType)
		{
			// Callback from the sub-states. UpdateInkState fans receipt cartridge events out to
			// every station, a station-offline warning goes to a single listener, and every other
			// event is broadcast to listeners whose mask includes iNotifyType. Control events then
			// refresh the cached ink and property structs.
			if (objEvent == null)
			{
				throw new IllegalParameterException(ERROR_ILLEGAL, "objEvent");
			}

			int iState = objEvent.GetState();
			switch (iState)
			{
			case SUE_REC_CARTRIDGE_EMPTY:
			case SUE_REC_HEAD_CLEANING:
			case SUE_REC_CARTRIDGE_NEAREMPTY:
			case SUE_REC_CARTRIDGE_OK:
					UpdateInkState(objEvent);
					break;
			default:
				if (objEvent.GetEventType() == EVENT_WARNING && iState == STATE_STATION_OFFLINE)
				{
					if (IsNeedNotifyState(NOTIFY_STATION_OFFLINE))
					{
						lock(m_vStateListener)
						{
							UpdateState objListener = null;
							// When the slip is set for validation, back side or front and back,
							// the priority-1 listener is tried first. Priority 2 is tried next,
							// then the lowest occupied priority whose mask includes
							// station-offline events.
							int iSlipTmpState = m_CurrentSlipState.GetSelect(STATION_OCR, false);
							if (iSlipTmpState == SELECT_VALIDATION ||
								iSlipTmpState == SELECT_BACK_SIDE   ||
								iSlipTmpState == SELECT_FRONT_BACK  )
							{
								objListener = GetTargetListener(1, NOTIFY_STATION_OFFLINE);
							}
							if (objListener == null)
							{
								objListener = GetTargetListener(2, NOTIFY_STATION_OFFLINE);
							}
							if (objListener == null && m_hListenerPriority.Count > 0)
							{
								// Priorities can be sparse, such as 0, 4 and 7, so the largest key
								// bounds a scan over every number from 0 upward.
								int iTargetPriority = 0;
								int iMaxPriority = 0;
								foreach (object key in m_hListenerPriority.Keys)
								{
									iMaxPriority = Math.Max(iMaxPriority, (int)key);
								}
								while (objListener == null && iTargetPriority <= iMaxPriority)
								{
									objListener = GetTargetListener(iTargetPriority, NOTIFY_STATION_OFFLINE);
									iTargetPriority++;
								}
	                    	}
	                    	if (objListener != null)
	                    	{
	                    		NotifyEvent(objEvent, objListener, NOTIFY_STATION_OFFLINE);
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

			// Warning, fatal and downloading events do not refresh the cached structs.
			if (objEvent.GetEventType() == EVENT_CONTROL)
			{
				if (m_InkState != null)
				{
					m_PrinterStateInkStruct=m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}

		//---------------------------------------------------------
		public void UpdateState(StateEvent objEvent)
		{
			// Works like the two-argument form, but events other than receipt cartridge values go
			// to every listener without mask filtering, and station-offline warnings get no
			// special routing.
			if (objEvent == null)
			{
				throw new IllegalParameterException(ERROR_ILLEGAL, "objEvent");
			}

			int iState = objEvent.GetState();
			switch (iState)
			{
			case SUE_REC_CARTRIDGE_EMPTY:
			case SUE_REC_HEAD_CLEANING:
			case SUE_REC_CARTRIDGE_NEAREMPTY:
			case SUE_REC_CARTRIDGE_OK:
				UpdateInkState(objEvent);
				break;
			default:
				NotifyEvent(objEvent, null);
				break;
			}

			if (objEvent.GetEventType() == EVENT_CONTROL)
			{
				if (m_InkState != null)
				{
					m_PrinterStateInkStruct=m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}
		//---------------------------------------------------------
		protected virtual void UpdateInkState(StateEvent objEvent)
		{
			// Maps a receipt cartridge value onto the journal, receipt and slip values of the same
			// kind, and sends one ink event per existing station by overwriting the given event.
			// For example, SUE_REC_CARTRIDGE_NEAREMPTY (47) sends 43, 47 and 51, and the event is
			// left holding the last value sent. Nothing happens when no listener wants ink events;
			// otherwise any other state throws ERROR_ILLEGAL.
			if (objEvent == null)
				throw new IllegalParameterException(ERROR_ILLEGAL, "objEvent");

			if (IsNeedNotifyState(NOTIFY_INK) == false)
			{
				return;
			}
			
			int iJournalState = SUE_JRN_CARTRIDGE_OK;
			int iReceiptState = SUE_REC_CARTRIDGE_OK;
			int iSlipState = SUE_SLP_CARTRIDGE_OK;

			int iState = objEvent.GetState();
			switch (iState)
			{
				case SUE_REC_CARTRIDGE_EMPTY:
					iJournalState = SUE_JRN_CARTRIDGE_EMPTY;
					iReceiptState = SUE_REC_CARTRIDGE_EMPTY;
					iSlipState = SUE_SLP_CARTRIDGE_EMPTY;
					break;
				case SUE_REC_CARTRIDGE_NEAREMPTY:
					iJournalState = SUE_JRN_CARTRIDGE_NEAREMPTY;
					iReceiptState = SUE_REC_CARTRIDGE_NEAREMPTY;
					iSlipState = SUE_SLP_CARTRIDGE_NEAREMPTY;
					break;
				case SUE_REC_HEAD_CLEANING:
					iJournalState = SUE_JRN_HEAD_CLEANING;
					iReceiptState = SUE_REC_HEAD_CLEANING;
					iSlipState = SUE_SLP_HEAD_CLEANING;
					break;
				case SUE_REC_CARTRIDGE_OK:
					iJournalState = SUE_JRN_CARTRIDGE_OK;
					iReceiptState = SUE_REC_CARTRIDGE_OK;
					iSlipState = SUE_SLP_CARTRIDGE_OK;
					break;
				default:
					throw new IllegalParameterException(ERROR_ILLEGAL, "iState(" + iState.ToString() + ")");
			}

			if (m_JournalState != null)
			{
				objEvent.SetState(iJournalState);
				NotifyEvent(objEvent, NOTIFY_INK);
			}
		
			if (m_ReceiptState != null)
			{
				objEvent.SetState(iReceiptState);
				NotifyEvent(objEvent, NOTIFY_INK);
			}
		
			if (m_CurrentSlipState != null)
			{
				objEvent.SetState(iSlipState);
				NotifyEvent(objEvent, NOTIFY_INK);
			}
		}
		//---------------------------------------------------------
		public virtual void StartFirmwareProcess()
		{
			// The firmware flags are volatile and set without the lock.
			// ConfirmOfflineIndependentStation blocks every station while either is set.
			m_bFirmwareProcess = true;
		}

		//---------------------------------------------------------
		public virtual void EndFirmwareProcess()
		{
			m_bFirmwareProcess = false;
		}

		//---------------------------------------------------------
		public virtual void StartFirmwareUpdate()
		{
			m_bFirmwareUpdate = true;
		}

		//---------------------------------------------------------
		public virtual void EndFirmwareUpdate()
		{
			m_bFirmwareUpdate = false;
		}

		//---------------------------------------------------------
		protected virtual bool IsNeedNotifyState(int iState)
		{
			// Returns true when at least one registered listener's mask contains every bit of
			// iState. For example, masks {1, 24} with iState 8 give true, because 8 & 24 is 8;
			// with no listeners the result is false.
			if (m_hListenerNotifyType == null || m_hListenerNotifyType.Count == 0)
			{
				return false;
			}

			lock(m_hListenerNotifyType)
			{
				System.Collections.IEnumerator oEnum = m_hListenerNotifyType.Values.GetEnumerator();
				bool bRet = false;
				int iNotifyType = 0;
				while (oEnum.MoveNext())
				{
					try
					{
						iNotifyType = (Int32)oEnum.Current;
					}
					catch (System.Exception e)
					{
					}
					if ((iState & iNotifyType) == iState)
					{
						bRet = true;
						break;
					}
				}
				return(bRet);
			}
		}

		//---------------------------------------------------------
		protected virtual UpdateState GetTargetListener(int iPriority, int iNotifyType)
		{
			// Returns the listener in the given priority slot only if its mask contains every bit
			// of iNotifyType. An empty slot gives null.
			UpdateState objTargetListener = (UpdateState)m_hListenerPriority[iPriority];
			if (objTargetListener != null && ((int)m_hListenerNotifyType[objTargetListener] & iNotifyType) == iNotifyType)
			{
				return objTargetListener;
			}
			return null;
		}

		//---------------------------------------------------------
		public void SetUsbSerialMode(bool bSet)
		{
			// Turns on the USB-serial downgrade of advanced power reporting, used by the power
			// checks and conversions.
			m_bUSBSerialCompatible = bSet;
		}

		/// <summary>
		/// Converts a power state for one listener. Listeners whose delegate target is a
		/// CommonPrinterService or CommonMICRService see advanced reporting as standard in
		/// USB-serial mode. Unknown or online give online, off and offline become off-offline under
		/// standard, and off-offline becomes offline under advanced; no reporting, no power
		/// listener or an unlisted value give 0. The result is also written into the property
		/// struct, so a printer-service listener in USB-serial mode with advanced reporting turns
		/// 2002 into 2004, and 2004 is then stored.
		/// </summary>
		protected int NotifyPowerState_USBSerial(int iPowerState, UpdateState objListener)
		{
			int iPState = 0;

			int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
			if (objListener != null && (objListener.Target is CommonPrinterService || objListener.Target is CommonMICRService)
				)
			{
				if (m_bUSBSerialCompatible && iCapPowerReporting == POWER_REPORTING_ADVANCED)
				{
					iCapPowerReporting = POWER_REPORTING_STANDARD;
				}
			}

			if (iCapPowerReporting != POWER_REPORTING_NONE)
			{
				if (IsNeedNotifyState(NOTIFY_POWER) == true)
				{
					switch (iPowerState)
					{
						case POWER_STATE_UNKNOWN:
						case POWER_STATE_ONLINE:
							iPState = POWER_STATE_ONLINE;
							break;
						case POWER_STATE_OFF:
							if(iCapPowerReporting == POWER_REPORTING_STANDARD)
							{
								iPState = POWER_STATE_OFF_OFFLINE;
							}
							else
							{
								iPState = POWER_STATE_OFF;
							}
							break;
						case POWER_STATE_OFFLINE:
							if(iCapPowerReporting == POWER_REPORTING_STANDARD)
							{
								iPState = POWER_STATE_OFF_OFFLINE;
							}
							else
							{
								iPState = POWER_STATE_OFFLINE;
							}
							break;
						case POWER_STATE_OFF_OFFLINE:
							if(iCapPowerReporting == POWER_REPORTING_ADVANCED)
							{
								iPState = POWER_STATE_OFFLINE;
							}
							else
							{
								iPState = POWER_STATE_OFF_OFFLINE;
							}						
							break;
						default:
							break;
					}
				}
			}

			try
			{
				m_PrinterStatePropStruct.SetPowerState(iPState);
			}
			catch (IllegalParameterException ex)
			{
			}

			return iPState;
		}

		/// <summary>
		/// Core v1_14_0001T1's BasePrinterState, which that core's printer service holds this state as: nothing is
		/// updated from the entry (as that core's printer state).
		/// </summary>
		public virtual void SetPrinterStateObjectByUposEntry(jp.co.mivolix.uposcommon.util.UPOSEntry objEntry)
		{
		}
	}
}
