/*
 * Tracks the combined status of a printer's journal, receipt, slip-family and ink sub-states,
 * turns raw status reports into stored properties, checks whether a station may print, and sends
 * status changes to registered listeners. Initialize must run first: it builds the sub-states by
 * reflection and creates the property struct that almost every other method reads. Device input
 * arrives through AnalyzeASB, AnalyzeExtASB, AnalyzeInkASB, Analyze37Header and AnalyzePowerState,
 * which update shared state under lock(this), forward the data to the sub-states and raise
 * notifications. ConfirmCondition and ConfirmOffline later read that stored state and throw
 * PrinterStateException with an error code when printing must not proceed. Listeners register with
 * a notify-type bit mask and a priority slot, and sub-states call back through UpdateState, so
 * events are filtered per listener before delivery.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	using System;
	using System.Reflection;
	using System.Collections;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

	/// <summary>
	/// Implements several state interfaces at once, so one object serves as printer, MICR, check
	/// and confirm state, and is also the StateCallback that every sub-state built by Initialize
	/// reports back to through UpdateState.
	/// </summary>
	public class PrinterState_USBSerialCompatible : BasePrinterState, BaseStateAnalyzer, BaseMICRState, BaseState_USBSerialCompatible, BaseCheckState, BaseConfirmState, StateCallback
	{
		#region Constants

		/// <summary>
		/// Error codes carried by PrinterStateException; ERR_OFFLINE and ERR_AUTORECOVER are the
		/// two that ConfirmCondition and ConfirmOffline may hold back until the offline bit of the
		/// last ASB has been checked.
		/// </summary>
		private const int ERR_NOT_SUPPORTED = -1;
		private const int ERR_OFFLINE = 0;
		private const int ERR_FAILURE = 1;
		private const int ERR_ASYNC = 3;
		private const int ERR_COVER_OPEN = 201;
		private const int ERR_ILLEGAL = 1004;
		private const int ERR_UNRECOVERABLE = 5001;
		private const int ERR_AUTOCUTTER = 5002;
		private const int ERR_MECHANICAL = 5003;
		private const int ERR_AUTORECOVER = 5004;
		private const int ERR_INITIALIZING = 5010;
		private const int ERR_CLEARING = 5011;
		private const int ERR_FIRMWARE_UPDATE = 5013;
		private const int ERR_FIRMWARE_PROCESS = 5014;

		/// <summary>
		/// Power states; POWER_UNKNOWN in the property struct marks that no power state has been
		/// stored yet, which AnalyzePowerState and NotifyStatusUpdate both test.
		/// </summary>
		private const int POWER_UNKNOWN = 0;
		private const int POWER_NOT_CONNECTED = 1;
		private const int POWER_ONLINE = 2001;
		private const int POWER_OFF = 2002;
		private const int POWER_OFFLINE = 2003;
		private const int POWER_OFF_OFFLINE = 2004;

		/// <summary>
		/// Power-reporting capability levels: PR_ADVANCED tells POWER_OFF apart from POWER_OFFLINE,
		/// while PR_STANDARD merges both into POWER_OFF_OFFLINE.
		/// </summary>
		private const int PR_NONE = 0;
		private const int PR_STANDARD = 1;
		private const int PR_ADVANCED = 2;

		/// <summary>
		/// Single-bit notify types; a listener's mask is an OR of these, e.g. 8 | 16 = 24 asks for
		/// cover and paper events, and every filter tests them with a bitwise AND.
		/// </summary>
		private const int NOTIFY_POWER = 1;
		private const int NOTIFY_INK = 2;
		private const int NOTIFY_BATTERY = 4;
		private const int NOTIFY_COVER = 8;
		private const int NOTIFY_PAPER = 16;
		private const int NOTIFY_OPTION = 32;
		private const int NOTIFY_EXT_ERROR = 64;
		private const int NOTIFY_ERROR = 128;
		private const int NOTIFY_EXTENDED = 256;

		/// <summary>
		/// Event types put into StateEvent; NotifyState picks one of them from the notify type.
		/// </summary>
		private const int EVENT_STATUS = 1;
		private const int EVENT_STATUS_EXT = 2;
		private const int EVENT_ERROR = 3;
		private const int EVENT_EXTENDED = 4;

		private const int EXT_FONT_NOT_FOUND = 5;

		private const int COVER_OPEN = 11;
		private const int COVER_OK = 12;

		private const int PAPER_JRN_EMPTY = 21;
		private const int PAPER_JRN_NEAREMPTY = 22;
		private const int PAPER_JRN_OK = 23;
		private const int PAPER_REC_EMPTY = 24;
		private const int PAPER_REC_NEAREMPTY = 25;
		private const int PAPER_REC_OK = 26;
		private const int PAPER_SLP_EMPTY = 27;
		private const int PAPER_SLP_NEAREMPTY = 28;
		private const int PAPER_SLP_OK = 29;

		/// <summary>
		/// Ink kinds come in journal, receipt and slip groups with the same order inside each
		/// group, so UpdateInkState can map a receipt kind to the matching kind of every station.
		/// </summary>
		private const int INK_JRN_NEAREMPTY = 41;
		private const int INK_JRN_EMPTY = 42;
		private const int INK_JRN_CARTRIDGE_EMPTY = 43;
		private const int INK_JRN_OK = 44;
		private const int INK_REC_NEAREMPTY = 45;
		private const int INK_REC_EMPTY = 46;
		private const int INK_REC_CARTRIDGE_EMPTY = 47;
		private const int INK_REC_OK = 48;
		private const int INK_SLP_NEAREMPTY = 49;
		private const int INK_SLP_EMPTY = 50;
		private const int INK_SLP_CARTRIDGE_EMPTY = 51;
		private const int INK_SLP_OK = 52;

		/// <summary>
		/// Per-cartridge states read from the ink struct; CST_OK is 0, so an array slot that is
		/// never filled counts as a cartridge with no problem.
		/// </summary>
		private const int CST_OK = 0;
		private const int CST_INK_END = 1011;
		private const int CST_PEN_NEAR_END = 1012;
		private const int CST_COLOR_NEAR_END = 1013;
		private const int CST_BLACK_NEAR_END = 1014;

		private const int POWER_SUPPLY_EXTERNAL = 1015;
		private const int POWER_SUPPLY_INTERNAL = 1016;

		private const int BATTERY_OK = 0;
		private const int BATTERY_VOLTAGE_NORMAL = 1017;
		private const int BATTERY_VOLTAGE_WARNING_ON = 1018;
		private const int BATTERY_VOLTAGE_WARNING_OFF = 1019;
		private const int BATTERY_CAPACITY_OK = 1020;
		private const int BATTERY_CAPACITY_NEAREMPTY = 1021;

		private const int PW_EVENT_BATTERY_BACK_UP = 100001;
		private const int PW_EVENT_NORMAL = 100002;
		private const int PW_EVENT_POWER_OK = 100003;
		private const int PW_EVENT_VOLTAGE_OK = 100004;
		private const int PW_EVENT_VOLTAGE_WARNING = 100005;
		private const int PW_EVENT_VOLTAGE_RECOVER = 100006;
		private const int PW_EVENT_CAPACITY_NEAREMPTY = 100007;
		private const int PW_EVENT_CAPACITY_OK = 100008;

		/// <summary>
		/// Byte offsets into a 37-header packet: identifier, origin, and for power packets the
		/// power kind and battery kind.
		/// </summary>
		private const int POS_HEADER_ID = 0;
		private const int POS_HEADER_ORIGIN = 1;
		private const int POS_HEADER_POWERKIND = 2;
		private const int POS_HEADER_POWERBATTERY = 3;

		/// <summary>
		/// Byte values compared against the packet; the origin byte selects which branch of
		/// Analyze37Header handles it.
		/// </summary>
		private const byte HEADER_ID_37 = 55;
		private const byte ORIGIN_RECEIPT = 35;
		private const byte ORIGIN_RESET = 36;
		private const byte ORIGIN_CLEAR = 37;
		private const byte ORIGIN_POWER = 69;
		private const byte ORIGIN_SLIP = 78;

		private const byte POWER_KIND_EXTERNAL = 48;
		private const byte POWER_KIND_INTERNAL = 49;

		private const byte BATTERY_KIND_NO = 48;
		private const byte BATTERY_KIND_VOLTAGE_NORMAL = 49;
		private const byte BATTERY_KIND_VOLTAGE_WARNING_ON = 50;
		private const byte BATTERY_KIND_VOLTAGE_WARNING_OFF = 51;
		private const byte BATTERY_KIND_CAPACITY = 52;

		/// <summary>
		/// Station numbers; STATION_ALL is -1, so it falls inside the range test on
		/// STATION_SLIP_REVERSE in ConfirmOfflineIndependentStation.
		/// </summary>
		private const int STATION_ALL = -1;
		private const int STATION_RECEIPT = 0;
		private const int STATION_SLIP = 1;
		private const int STATION_JOURNAL = 2;
		private const int STATION_VALIDATION = 3;
		private const int STATION_SLIP_REVERSE = 4;
		private const int STATION_SLIP_CHECK = 5;
		private const int STATION_SLIP_MICR = 6;
		private const int STATION_ELEMENT_ON_SLIP = 7;
		private const int STATION_ELEMENT_OFF_SLIP = 8;
		private const int STATION_MICR = 9;

		private const int SELECT_SLIP = 1;
		private const int SELECT_CHECK = 5;
		private const int SELECT_MICR = 6;

		/// <summary>
		/// Check side values returned by the current slip sub-state's check selection; any of them
		/// makes a font-not-found event try the slot 1 listener first.
		/// </summary>
		private const int SIDE_BOTH = 1130;
		private const int SIDE_FRONT = 1132;
		private const int SIDE_BACK = 1133;

		/// <summary>
		/// Priority slot keys in m_hListenerPriority that are looked up when routing extended
		/// errors.
		/// </summary>
		private const int PRIORITY_ALWAYS_FIRST = 1;
		private const int PRIORITY_HIGH = 2;

		private const int PAPER_JAM_LABEL = 1022;

		#endregion

		protected int m_iNotifyType;
		/// <summary>
		/// Mask given to listeners added through the one-argument AddStateListener.
		/// </summary>
		protected int m_iDefaultNotifyType;
		/// <summary>
		/// Maps each listener to its notify-type mask; IsNeedNotifyState scans its values and the
		/// per-listener filters read single entries.
		/// </summary>
		protected Hashtable m_hListenerNotifyType;
		/// <summary>
		/// Maps an integer priority slot to one listener; priority listeners get slot 0, others
		/// slot 4 or the next free key above it, and slots are read when routing extended errors.
		/// </summary>
		protected Hashtable m_hListenerPriority;
		/// <summary>
		/// Last ASB stored by AnalyzeASB; -1 until the first one arrives and again after a
		/// POWER_OFF report, which makes ConfirmOfflineIndependentStation report power off or
		/// offline.
		/// </summary>
		protected int m_iAsb = -1;
		protected int m_iExtAsb = -1;
		/// <summary>
		/// Power state computed by AnalyzePowerState before PR_NONE masks it to POWER_UNKNOWN;
		/// NotifyStatusUpdate reports it while the stored property is still unknown.
		/// </summary>
		protected int m_iTempPowerState = POWER_OFFLINE;
		protected PrinterStatePropStruct m_PrinterStatePropStruct;
		protected PrinterStateCapStruct m_PrinterStateCapStruct;
		protected PrinterStateInkStruct m_PrinterStateInkStruct;
		/// <summary>
		/// Registered listeners in registration order; created lazily together with both
		/// hashtables, so all three stay null until the first AddStateListener.
		/// </summary>
		protected ArrayList m_vStateListener = null;

		protected BaseRollState m_JournalState;
		protected BaseRollState m_ReceiptState;
		/// <summary>
		/// The slip-family sub-state currently in use, chosen by Initialize and switched by
		/// SelectSlipInstance; it may be the same object as m_SlipState, m_ValidationState or
		/// m_SlipReverseState.
		/// </summary>
		protected BaseSlipState m_CurrentSlipState;
		protected BaseSlipState m_SlipState;
		protected BaseSlipState m_ValidationState;
		protected BaseSlipState m_SlipReverseState;
		protected BaseInkState m_InkState;

		/// <summary>
		/// Set only while GetPrinterPropStruct refreshes the property struct, and passed on to the
		/// slip sub-state's GetSelect.
		/// </summary>
		protected bool m_bCalledService;
		/// <summary>
		/// True once an ASB has been analysed since start or since the last POWER_OFF or
		/// POWER_NOT_CONNECTED report.
		/// </summary>
		protected bool m_bGotASB;
		protected volatile bool m_bAsyncMode;
		protected volatile bool m_bEJAsyncMode;
		/// <summary>
		/// Time of the last clear request in milliseconds (DateTime ticks divided by 10000), or 0
		/// when no clear window is open.
		/// </summary>
		protected long m_lExecuteClearTime;
		/// <summary>
		/// Highest reset counter passed to StartInitialize; it lets EndInitialize ignore ends that
		/// belong to an older reset.
		/// </summary>
		protected int m_iResetCounter;
		protected bool m_bInitializing;
		protected volatile bool m_bFirmwareProcess;
		protected volatile bool m_bFirmwareUpdate;
		/// <summary>
		/// While set, offline-type power changes are held back in AnalyzePowerState;
		/// SetBuzzer(false) replays the last one.
		/// </summary>
		protected bool m_bBuzzer;
		/// <summary>
		/// Raw value last passed to AnalyzePowerState, before any capability conversion.
		/// </summary>
		protected int m_iLastPowerState;

		/// <summary>
		/// Set by SetUsbSerialMode; when on, PR_ADVANCED is treated as PR_STANDARD for print
		/// stations, for power analysis and for printer or MICR service listeners.
		/// </summary>
		protected bool m_bUSBSerialCompatible;

		#region State common

		public PrinterState_USBSerialCompatible()
		{
		}

		public PrinterStateCapStruct GetPrinterCapStruct()
		{
			// Returns a clone rather than the stored struct; Initialize makes a default struct
			// only when none was set before.
			return (PrinterStateCapStruct)m_PrinterStateCapStruct.Clone();
		}

		public void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
		{
			lock (this)
			{
                if (objCapStruct == null)
				{
					throw new IllegalParameterException(ERR_ILLEGAL, "objCapStruct");
				}

				// The caller's object itself is stored and handed to every existing sub-state, so
				// all of them share it. Sub-states built by a later Initialize do not receive it
				// from this class, so this call belongs after Initialize.
				m_PrinterStateCapStruct = objCapStruct;
                try
                {
                    if (m_JournalState != null)
                    {
                        m_JournalState.SetPrinterCapStruct(objCapStruct);
                    }
                    if (m_ReceiptState != null)
                    {
                        m_ReceiptState.SetPrinterCapStruct(objCapStruct);
                    }
                    if (m_SlipState != null)
                    {
                        m_SlipState.SetPrinterCapStruct(objCapStruct);
                    }
                    if (m_ValidationState != null)
                    {
                        m_ValidationState.SetPrinterCapStruct(objCapStruct);
                    }
                    if (m_SlipReverseState != null)
                    {
                        m_SlipReverseState.SetPrinterCapStruct(objCapStruct);
                    }
                    if (m_InkState != null)
                    {
                        m_InkState.SetPrinterCapStruct(objCapStruct);
                    }
                }		
                catch (IllegalParameterException ip)
                {
                    throw ip;
                }
			}
		}

		public PrinterStateInkStruct GetPrinterInkStruct()
		{
			if (m_InkState != null)
			{
				// Pulls a fresh ink struct from the ink sub-state into the cached field before
				// cloning; without an ink sub-state the result is null.
				m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				return (PrinterStateInkStruct)m_PrinterStateInkStruct.Clone();
			}
			else
			{
				return null;
			}
		}

		public virtual PrinterStatePropStruct GetPrinterPropStruct()
		{
            // The flag is raised only around this refresh, so UpdatePropStruct passes true to the
            // slip sub-state's GetSelect for service calls and false for refreshes driven by
            // device data.
            m_bCalledService = true;
            UpdatePropStruct();
            m_bCalledService = false;

			return (PrinterStatePropStruct)m_PrinterStatePropStruct.Clone();
		}

		public void SetNotifyType(int iNotifyType)
		{
			lock (this)
			{
			}
		}

		public virtual bool IsRemovalSuccess()
		{
			// Reports false when no slip-family sub-state exists.
			if (m_CurrentSlipState == null)
			{
				return false;
			}
			return m_CurrentSlipState.IsRemovalSuccess();
		}

		public void SetPowerNotify(bool bPowerNotify)
		{
			lock (this)
			{
			}
		}

		public void SetSlipSelect(int iSlipSelect)
		{
			lock (this)
			{
				if (m_CurrentSlipState == null)
				{
					throw new PrinterStateException(ERR_NOT_SUPPORTED, "Slip is not supported.");
				}

				// Selection goes to the current slip sub-state only; the refresh then copies the
				// resulting slip selection into the property struct.
				m_CurrentSlipState.SetSelect(iSlipSelect);

				UpdatePropStruct();
			}
		}

		public int GetMICRSelect()
		{
			// -1 means no slip sub-state; otherwise the MICR selection comes from the current slip
			// sub-state with the service flag set.
			int iSelect = -1;
			if (m_CurrentSlipState != null)
			{
				iSelect = m_CurrentSlipState.GetSelect(SELECT_MICR, true);
			}
			return iSelect;
		}

		public void SetMICRSelect(int iMICRSelect)
		{
			lock (this)
			{
				// MICR and check selection both go through SetSlipSelect, so the current slip
				// sub-state decides what the value means; the nested lock(this) is re-entered by
				// the same thread.
				SetSlipSelect(iMICRSelect);
			}
		}

		public int GetCheckSelect()
		{
			int iSelect = -1;
			if (m_CurrentSlipState != null)
			{
				iSelect = m_CurrentSlipState.GetSelect(SELECT_CHECK, true);
			}
			return iSelect;
		}

		public void SetCheckSelect(int iCheckSelect)
		{
			lock (this)
			{
				SetSlipSelect(iCheckSelect);
			}
		}

		public int GetCheckMode()
		{
			// -1 when no slip sub-state exists.
			int iCheckMode = -1;
			if (m_CurrentSlipState != null)
			{
				iCheckMode = m_CurrentSlipState.GetCheckMode();
			}
			return iCheckMode;
		}

		public void SetCheckMode(int iCheckMode)
		{
			lock (this)
			{
				if (m_CurrentSlipState == null)
				{
					throw new PrinterStateException(ERR_NOT_SUPPORTED, "Slip is not supported.");
				}

				m_CurrentSlipState.SetCheckMode(iCheckMode);
			}
		}

		public virtual void SetAsyncOutput(bool bAsync)
		{
			// The async flags are volatile and unlocked; ConfirmCondition reads them to refuse
			// some stations while output is asynchronous.
			m_bAsyncMode = bAsync;
		}

		public virtual void SetEJAsyncOutput(bool bEJAsync)
		{
			m_bEJAsyncMode = bEJAsync;
		}

		public virtual void SetBuzzer(bool bBuzzer)
		{
			// Only a change from on to off does extra work: if the last raw power value was
			// POWER_OFFLINE or POWER_OFF_OFFLINE, that state is broadcast now, because
			// AnalyzePowerState held it back while the buzzer was on. The saved value is then
			// reset to 0 so it is not replayed a second time.
			if (m_bBuzzer != bBuzzer && !bBuzzer)
			{
				if (m_iLastPowerState == POWER_OFFLINE || m_iLastPowerState == POWER_OFF_OFFLINE)
				{
					NotifyPowerState(m_iLastPowerState, null);
				}
				m_iLastPowerState = 0;
			}
			m_bBuzzer = bBuzzer;
		}

		public virtual bool GetAsyncOutputStatus()
		{
			return m_bAsyncMode;
		}

		public virtual bool GetEJAsyncOutputStatus()
		{
			return m_bEJAsyncMode;
		}

		public virtual void SetClear(bool bSet)
		{
			if (bSet)
			{
				// Records the clear start in milliseconds; ConfirmOfflineIndependentStation
				// refuses printing for 5000 ms after it, and a clear-origin 37 header closes the
				// window early. E.g. set at 1,000,000 ms: a check at 1,004,000 throws
				// ERR_CLEARING, one at 1,006,000 resets the field to 0.
				m_lExecuteClearTime = DateTime.Now.Ticks / 10000;
			}
			else
			{
				m_lExecuteClearTime = 0;
			}
		}

		public virtual void SetFormControlMode(int iFormControl)
		{
			if (m_CurrentSlipState != null)
			{
				m_CurrentSlipState.SetFormControlMode(iFormControl);
			}
		}

		public virtual void Initialize(PrinterStateClassNameStruct objClassStruct)
		{		
			// Each sub-state class is named by the struct; an empty name means that station is
			// absent, while a null class name fails on Equals before any instance is made.
			lock (this)
			{
				if (objClassStruct == null)
				{
					throw new IllegalParameterException(ERR_ILLEGAL, "objClassStruct");
				}

				string strJournalClassName = objClassStruct.GetJournalClassName();
                string strJournalClassAssemName = objClassStruct.GetJournalClassAssemName();
                string strReceiptClassName = objClassStruct.GetReceiptClassName();
                string strReceiptClassAssemName = objClassStruct.GetReceiptClassAssemName();
                string strSlipClassName = objClassStruct.GetSlipClassName();
                string strSlipClassAssemName = objClassStruct.GetSlipClassAssemName();
                string strValidationClassName = objClassStruct.GetValidationClassName();
                string strValidationClassAssemName = objClassStruct.GetValidationClassAssemName();
                string strSlipReverseClassName = objClassStruct.GetSlipReverseClassName();
                string strSlipReverseClassAssemName = objClassStruct.GetSlipReverseClassAssemName();
                string strInkClassName = objClassStruct.GetInkClassName();
                string strInkClassAssemName = objClassStruct.GetInkClassAssemName();

                bool bException = false;

				// Without an assembly name the type is resolved with Type.GetType and the first
				// public constructor taking exactly one Int32 is invoked with the station number;
				// if none matches, the field is not assigned. With an assembly name the type is
				// resolved as name,assembly and Activator picks the constructor. A type that
				// cannot be resolved yields null, and using it throws into the catch.
				if (!strJournalClassName.Equals(""))
				{
                    try
                    {
                        if (strJournalClassAssemName == null || strJournalClassAssemName.Equals(""))
                        {
                            Type obj = Type.GetType(strJournalClassName);
                            ConstructorInfo[] constructors = obj.GetConstructors();
                            for (int i = 0; i < constructors.Length; i++)
                            {
                                ParameterInfo[] parameters = constructors[i].GetParameters();
                                if (parameters.Length == 1)
                                {
                                    if (parameters[0].ParameterType.ToString() == "System.Int32")
                                    {
                                        Type[] types = { typeof(int) };
                                        int Station = STATION_JOURNAL;
                                        m_JournalState = (BaseRollState)obj.GetConstructor(types).Invoke(new object[] { Station });
                                        // Registering this object as callback makes the sub-state
                                        // report its changes through UpdateState.
                                        m_JournalState.AddStateCallback(this);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Type obj = Type.GetType(strJournalClassName + "," + strJournalClassAssemName);
                            m_JournalState = (BaseRollState)System.Activator.CreateInstance(obj, new object[] { STATION_JOURNAL });
                            m_JournalState.AddStateCallback(this);
                        }
                    }		
                    catch (Exception)
                    {
                        bException = true;
                    }
				}

				// Receipt follows the same steps with STATION_RECEIPT as the constructor argument.
				if (!strReceiptClassName.Equals(""))
				{
                    try
                    {
                        if (strReceiptClassAssemName == null || strReceiptClassAssemName.Equals(""))
                        {
                            Type obj = Type.GetType(strReceiptClassName);
                            ConstructorInfo[] constructors = obj.GetConstructors();
                            for (int i = 0; i < constructors.Length; i++)
                            {
                                ParameterInfo[] parameters = constructors[i].GetParameters();
                                if (parameters.Length == 1)
                                {
                                    if (parameters[0].ParameterType.ToString() == "System.Int32")
                                    {
                                        Type[] types = { typeof(int) };
                                        int Station = STATION_RECEIPT;
                                        m_ReceiptState = (BaseRollState)obj.GetConstructor(types).Invoke(new object[] { Station });
                                        m_ReceiptState.AddStateCallback(this);
                                        break;
                                    }
                                }
                            }
                        }
                        else
                        {
                            Type obj = Type.GetType(strReceiptClassName + "," + strReceiptClassAssemName);
                            m_ReceiptState = (BaseRollState)System.Activator.CreateInstance(obj, new object[] { STATION_RECEIPT });
                            m_ReceiptState.AddStateCallback(this);
                        }
                    }		
                    catch (Exception)
                    {
                        bException = true;
                    }
				}

				// Slip-family and ink classes are built with their parameterless constructor, and
				// no station number is passed to them.
				if (!strSlipClassName.Equals(""))
				{
					try
					{
                        if (strSlipClassAssemName == null || strSlipClassAssemName.Equals(""))
                        {
                            Type obj = Type.GetType(strSlipClassName);
                            ConstructorInfo[] constructors = obj.GetConstructors();
                            Type[] types = new Type[0] { };
                            for (int i = 0; i < constructors.Length; i++)
                            {
                                ParameterInfo[] parameters = constructors[i].GetParameters();
                                m_SlipState = (BaseSlipState)obj.GetConstructor(types).Invoke(new object[] { });
                                m_SlipState.AddStateCallback(this);
                                break;
                            }
                        }
                        else
                        {
                            Type obj = Type.GetType(strSlipClassName + "," + strSlipClassAssemName);
                            m_SlipState = (BaseSlipState)System.Activator.CreateInstance(obj, new object[] { });
                            m_SlipState.AddStateCallback(this);
                        }
                    }
                    catch (Exception)
					{
                        bException = true;
                    }
				}

				if (!strValidationClassName.Equals(""))
				{
					// A validation class with the same name as the slip class reuses the slip
					// instance, so both fields point to one object and it is registered as
					// callback only once. The comparison uses the class name alone, not the
					// assembly name.
					if (strValidationClassName.Equals(strSlipClassName))
					{
						m_ValidationState = m_SlipState;
					}
					else
					{
						try
						{
                            if (strValidationClassAssemName == null || strValidationClassAssemName.Equals(""))
                            {
                                Type obj = Type.GetType(strValidationClassName);
                                ConstructorInfo[] constructors = obj.GetConstructors();
                                Type[] types = new Type[0] { };
                                for (int i = 0; i < constructors.Length; i++)
                                {
                                    ParameterInfo[] parameters = constructors[i].GetParameters();
                                    m_ValidationState = (BaseSlipState)obj.GetConstructor(types).Invoke(new object[] { });
                                    m_ValidationState.AddStateCallback(this);
                                    break;
                                }
                            }
                            else
                            {
                                Type obj = Type.GetType(strValidationClassName + "," + strValidationClassAssemName);
                                m_ValidationState = (BaseSlipState)System.Activator.CreateInstance(obj, new object[] { });
                                m_ValidationState.AddStateCallback(this);
                            }
						}
                        catch (Exception)
						{
                            bException = true;
                        }
					}
				}

				if (!strSlipReverseClassName.Equals(""))
				{
					// Same sharing rule as validation: a matching class name reuses the slip
					// instance.
					if (strSlipReverseClassName.Equals(strSlipClassName))
					{
						m_SlipReverseState = m_SlipState;
					}
					else
					{
						try
						{
                            if (strSlipReverseClassAssemName == null || strSlipReverseClassAssemName.Equals(""))
                            {
                                Type obj = Type.GetType(strSlipReverseClassName);
                                ConstructorInfo[] constructors = obj.GetConstructors();
                                Type[] types = new Type[0] { };
                                for (int i = 0; i < constructors.Length; i++)
                                {
                                    ParameterInfo[] parameters = constructors[i].GetParameters();
                                    m_SlipReverseState = (BaseSlipState)obj.GetConstructor(types).Invoke(new object[] { });
                                    m_SlipReverseState.AddStateCallback(this);
                                    break;
                                }
                            }
                            else
                            {
                                Type obj = Type.GetType(strSlipReverseClassName + "," + strSlipReverseClassAssemName);
                                m_SlipReverseState = (BaseSlipState)System.Activator.CreateInstance(obj, new object[] { });
                                m_SlipReverseState.AddStateCallback(this);
                            }
						}
                        catch (Exception)
						{
                            bException = true;
                        }
					}
				}

				if (!strInkClassName.Equals(""))
				{
					try
					{
                        if (strInkClassAssemName == null || strInkClassAssemName.Equals(""))
                        {
                            Type obj = Type.GetType(strInkClassName);
                            ConstructorInfo[] constructors = obj.GetConstructors();
                            Type[] types = new Type[0] { };
                            for (int i = 0; i < constructors.Length; i++)
                            {
                                ParameterInfo[] parameters = constructors[i].GetParameters();
                                m_InkState = (BaseInkState)obj.GetConstructor(types).Invoke(new object[] { });
                                m_InkState.AddStateCallback(this);
                                break;
                            }
                        }
                        else
                        {
                            Type obj = Type.GetType(strInkClassName + "," + strInkClassAssemName);
                            m_InkState = (BaseInkState)System.Activator.CreateInstance(obj, new object[] { });
                            m_InkState.AddStateCallback(this);
                        }
					}
                    catch (Exception)
					{
                        bException = true;
                    }
				}

				// Failures are collected so that every station is attempted; if any failed, all
				// sub-states, including those built successfully, are dropped before throwing.
				if (bException)
				{
					m_JournalState = null;
					m_ReceiptState = null;
					m_SlipState = null;
					m_ValidationState = null;
					m_SlipReverseState = null;
					m_InkState = null;

					throw new PrinterStateException(ERR_ILLEGAL, "Sub class instance is not created.");
				}

				// Property and ink structs are recreated on every successful Initialize,
				// discarding earlier values.
				m_PrinterStatePropStruct = new PrinterStatePropStruct();
				m_PrinterStateInkStruct = new PrinterStateInkStruct();
				{
					// The current slip sub-state starts as slip, else validation, else slip
					// reverse; SelectSlipInstance can change it later.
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
				}

				// A capability struct set before Initialize is kept; otherwise a default one is
				// made so later reads do not hit null.
				if (m_PrinterStateCapStruct == null)
				{
					m_PrinterStateCapStruct = new PrinterStateCapStruct();
				}
			}
		}

		public void NotifyStatusUpdate(UpdateState objListener)
		{
			lock (this)
			{
				// Sends a full status snapshot to one listener, or to all when objListener is
				// null: power, cover, paper, ink and both battery halves. Each part goes out only
				// when some registered listener asks for that notify type. While the stored power
				// state is still unknown, the temporary state from AnalyzePowerState is reported
				// instead.
				if (m_PrinterStatePropStruct.GetPowerState() != POWER_UNKNOWN)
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
                bool pwrSupply = true, pwrBattery = true;
                NotifyBatteryState(pwrSupply, pwrBattery, objListener);
			}
		}

		protected virtual void NotifyCoverState(UpdateState objListener)
		{
			if (IsNeedNotifyState(NOTIFY_COVER) == true)
			{
				int iKind = 0;

				// Sends the current cover kind whether or not it changed; AnalyzeASB calls this
				// only after a change.
				if (m_PrinterStatePropStruct.GetCoverOpen() == true)
				{
					iKind = COVER_OPEN;
				}
				else
				{
					iKind = COVER_OK;
				}

				NotifyState(iKind, objListener, NOTIFY_COVER);
			}
		}

		protected virtual void NotifyPaperState(UpdateState objListener)
		{
			if (IsNeedNotifyState(NOTIFY_PAPER) == true)
			{
				int iKind = 0;

				if (m_JournalState != null)
				{
					// The stored paper state indexes this array, so 0 gives OK, 1 near-empty and 2
					// empty; e.g. journal state 1 sends PAPER_JRN_NEAREMPTY. A station the
					// property struct rejects is skipped through the catch.
					int[] iaKind = { PAPER_JRN_OK, PAPER_JRN_NEAREMPTY, PAPER_JRN_EMPTY };
					try
					{
						iKind = iaKind[m_PrinterStatePropStruct.GetPaperState(STATION_JOURNAL)];
						NotifyState(iKind, objListener, NOTIFY_PAPER);
					}
					catch (IllegalParameterException)
					{
					}
				}

				if (m_ReceiptState != null)
				{
					int[] iaKind = { PAPER_REC_OK, PAPER_REC_NEAREMPTY, PAPER_REC_EMPTY };
					try
					{
						iKind = iaKind[m_PrinterStatePropStruct.GetPaperState(STATION_RECEIPT)];
						NotifyState(iKind, objListener, NOTIFY_PAPER);
					}
					catch (IllegalParameterException)
					{
					}
				}

				// Slip paper is read from the STATION_SLIP entry whichever slip-family sub-state
				// is current.
				if (m_CurrentSlipState != null)
				{
					int[] iaKind = { PAPER_SLP_OK, PAPER_SLP_NEAREMPTY, PAPER_SLP_EMPTY };
					try
					{
						iKind = iaKind[m_PrinterStatePropStruct.GetPaperState(STATION_SLIP)];
						NotifyState(iKind, objListener, NOTIFY_PAPER);
					}
					catch (IllegalParameterException)
					{
					}
				}
			}
		}

		protected virtual void NotifyPowerState(int iPowerState, UpdateState objListener)
		{
			int iKind = 0;
            // Nothing is sent when power reporting is PR_NONE or no listener wants power. For one
            // listener the state is converted here for that listener; for a broadcast the raw
            // value is passed on and NotifyEvent converts it per listener.
            if (m_PrinterStateCapStruct.GetCapPowerReporting() != PR_NONE)
            {
                if (IsNeedNotifyState(NOTIFY_POWER) == true)
                {
                    if (objListener != null)
                    {
                        iKind = NotifyPowerState_USBSerial(iPowerState, objListener);
                    }
                    else
                    {
                        iKind = iPowerState;
                    }
                    NotifyState(iKind, objListener, NOTIFY_POWER);
                }
            }
		}

		protected virtual void NotifyInkState(UpdateState objListener)
		{
			if (IsNeedNotifyState(NOTIFY_INK) == true)
			{
				// Nine slots hold up to nine cartridges; unfilled slots stay CST_OK.
				int[] aiCartridgeState = new int[9];
				for (int i = 0; i < aiCartridgeState.Length; i++)
				{
					aiCartridgeState[i] = 0;
				}

				try
				{
					// Reading stops at the first cartridge the ink struct rejects, leaving that
					// slot and later ones as CST_OK.
					int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();
					if (iCartridgeNumber >= 1)
					{
						for (int i = 0; i < iCartridgeNumber; i++)
						{
							aiCartridgeState[i] = m_PrinterStateInkStruct.GetInkCartridgeState(i);
						}
					}
				}
				catch (IllegalParameterException)
				{
				}

                NotifyInkStateOPOS(aiCartridgeState, objListener);
			}
		}

		protected virtual void NotifyInkStateJavaPOS(int[] aiCartridgeState, UpdateState objListener)
		{
			int iJrnState = INK_JRN_OK;
			int iRecState = INK_REC_OK;
			int iSlipState = INK_SLP_OK;
			bool bNotifyFlag = false;

			int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();

			for (int i = 0; i < iCartridgeNumber; i++)
			{
				if (aiCartridgeState[i] == CST_BLACK_NEAR_END ||
					aiCartridgeState[i] == CST_COLOR_NEAR_END)
				{
					iJrnState = INK_JRN_NEAREMPTY;
					iRecState = INK_REC_NEAREMPTY;
					iSlipState = INK_SLP_NEAREMPTY;
					bNotifyFlag = true;
				}
			}

			if (!bNotifyFlag)
			{
				for (int i = 0; i < iCartridgeNumber; i++)
				{
					if (aiCartridgeState[i] == CST_PEN_NEAR_END)
					{
						iJrnState = INK_JRN_CARTRIDGE_EMPTY;
						iRecState = INK_REC_CARTRIDGE_EMPTY;
						iSlipState = INK_SLP_CARTRIDGE_EMPTY;
						bNotifyFlag = true;
					}
				}
			}

			if (!bNotifyFlag)
			{
				for (int i = 0; i < iCartridgeNumber; i++)
				{
					if (aiCartridgeState[i] == CST_INK_END)
					{
						iJrnState = INK_JRN_EMPTY;
						iRecState = INK_REC_EMPTY;
						iSlipState = INK_SLP_EMPTY;
						bNotifyFlag = true;
					}
				}
			}

			if (!bNotifyFlag)
			{
				bNotifyFlag = true;
				for (int i = 0; i < iCartridgeNumber; i++)
				{
					if (aiCartridgeState[i] != CST_OK)
					{
						bNotifyFlag = false;
					}
				}
			}

			if (bNotifyFlag)
			{
				if (m_JournalState != null)
				{
					NotifyState(iJrnState, objListener, NOTIFY_INK);
				}

				if (m_ReceiptState != null)
				{
					NotifyState(iRecState, objListener, NOTIFY_INK);
				}

				if (m_CurrentSlipState != null)
				{
					NotifyState(iSlipState, objListener, NOTIFY_INK);
				}
			}
		}

		/// <summary>
		/// Sends one journal, receipt and slip triple for every cartridge that is near end, pen
		/// near end or out of ink, in cartridge order, for the stations that exist; other values
		/// count as no problem. Only when no cartridge produced a triple is the OK triple sent
		/// once. E.g. two cartridges [CST_OK, CST_INK_END] send only the empty triple, and zero
		/// cartridges send the OK triple.
		/// </summary>
		protected virtual void NotifyInkStateOPOS(int[] aiCartridgeState, UpdateState objListener)
		{
			int iJrnState = INK_JRN_OK;
			int iRecState = INK_REC_OK;
			int iSlipState = INK_SLP_OK;
			bool bNotifyFlag = true;

			int notifyCount = 0;
			int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();

			for (int i = 0; i < iCartridgeNumber; i++)
			{
				if (aiCartridgeState[i] == CST_BLACK_NEAR_END ||
					aiCartridgeState[i] == CST_COLOR_NEAR_END)
				{
					iJrnState = INK_JRN_NEAREMPTY;
					iRecState = INK_REC_NEAREMPTY;
					iSlipState = INK_SLP_NEAREMPTY;
					bNotifyFlag = false;
				}
				else if (aiCartridgeState[i] == CST_PEN_NEAR_END)
				{
					iJrnState = INK_JRN_CARTRIDGE_EMPTY;
					iRecState = INK_REC_CARTRIDGE_EMPTY;
					iSlipState = INK_SLP_CARTRIDGE_EMPTY;
					bNotifyFlag = false;
				}
				else if (aiCartridgeState[i] == CST_INK_END)
				{
					iJrnState = INK_JRN_EMPTY;
					iRecState = INK_REC_EMPTY;
					iSlipState = INK_SLP_EMPTY;
					bNotifyFlag = false;
				}

				// The triple goes out right after the cartridge that set it, then the flag is
				// reset so the next cartridge is judged on its own.
				if (!bNotifyFlag)
				{
					if (m_JournalState != null)
					{
						NotifyState(iJrnState, objListener, NOTIFY_INK);
					}

					if (m_ReceiptState != null)
					{
						NotifyState(iRecState, objListener, NOTIFY_INK);
					}

					if (m_CurrentSlipState != null)
					{
						NotifyState(iSlipState, objListener, NOTIFY_INK);
					}

					bNotifyFlag = true;
					notifyCount++;
				}
			}

			if (bNotifyFlag && notifyCount == 0)
			{
				if (m_JournalState != null)
				{
					NotifyState(iJrnState, objListener, NOTIFY_INK);
				}

				if (m_ReceiptState != null)
				{
					NotifyState(iRecState, objListener, NOTIFY_INK);
				}

				if (m_CurrentSlipState != null)
				{
					NotifyState(iSlipState, objListener, NOTIFY_INK);
				}
			}
		}

		/// <summary>
		/// The two flags choose which halves to send: Analyze37Header passes only the halves that
		/// changed, NotifyStatusUpdate passes both. External supply sends PW_EVENT_BATTERY_BACK_UP
		/// and internal supply sends PW_EVENT_NORMAL.
		/// </summary>
		protected virtual void NotifyBatteryState(bool bPowerSupply, bool bBattery, UpdateState objListener)
		{
            if (IsNeedNotifyState(NOTIFY_BATTERY) == true)
            {
                int iPowerSupply = m_PrinterStatePropStruct.GetPowerSupplyState();
                int iBattery = m_PrinterStatePropStruct.GetBatteryState();
                if (bPowerSupply)
                {
                    switch (iPowerSupply)
                    {
                        case POWER_SUPPLY_EXTERNAL:
                            NotifyState(PW_EVENT_BATTERY_BACK_UP, objListener, NOTIFY_BATTERY);
                            break;
                        case POWER_SUPPLY_INTERNAL:
                            NotifyState(PW_EVENT_NORMAL, objListener, NOTIFY_BATTERY);
                            break;
                        default:
                            break;
                    }
                }
                if (bBattery)
                {
                    // Voltage and power-OK events are sent only on internal supply, near-empty
                    // capacity only on external supply, and capacity OK on either; other battery
                    // values send nothing.
                    switch (iBattery)
                    {
                        case BATTERY_OK:
                            if (iPowerSupply == POWER_SUPPLY_INTERNAL)
                            {
                                NotifyState(PW_EVENT_POWER_OK, objListener, NOTIFY_BATTERY);
                            }
                            break;
                        case BATTERY_VOLTAGE_NORMAL:
                            if (iPowerSupply == POWER_SUPPLY_INTERNAL)
                            {
                                NotifyState(PW_EVENT_VOLTAGE_OK, objListener, NOTIFY_BATTERY);
                            }
                            break;
                        case BATTERY_VOLTAGE_WARNING_ON:
                            if (iPowerSupply == POWER_SUPPLY_INTERNAL)
                            {
                                NotifyState(PW_EVENT_VOLTAGE_WARNING, objListener, NOTIFY_BATTERY);
                            }
                            break;
                        case BATTERY_VOLTAGE_WARNING_OFF:
                            if (iPowerSupply == POWER_SUPPLY_INTERNAL)
                            {
                                NotifyState(PW_EVENT_VOLTAGE_RECOVER, objListener, NOTIFY_BATTERY);
                            }
                            break;
                        case BATTERY_CAPACITY_OK:
                            NotifyState(PW_EVENT_CAPACITY_OK, objListener, NOTIFY_BATTERY);
                            break;					
                        case BATTERY_CAPACITY_NEAREMPTY:
                            if (iPowerSupply == POWER_SUPPLY_EXTERNAL)
                            {
                                NotifyState(PW_EVENT_CAPACITY_NEAREMPTY, objListener, NOTIFY_BATTERY);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
		}

		protected virtual void NotifyErrorState(int iError, UpdateState objListener)
		{
			// Sent as EVENT_ERROR to listeners whose mask includes NOTIFY_ERROR.
			if (IsNeedNotifyState(NOTIFY_ERROR) == true)
			{
				NotifyState(iError, objListener, NOTIFY_ERROR);
			}
		}

		protected virtual void NotifyState(int iState, UpdateState objListener)
		{
			// Sends a plain status event with no mask filtering.
			StateEvent objEvent = new StateEvent(EVENT_STATUS, iState);
			NotifyEvent(objEvent, objListener);
		}

		protected virtual void NotifyState(int iState, UpdateState objListener, int iNotifyType)
		{
			int iEventType = 0;

			// Option and extended-error types become EVENT_STATUS_EXT, error becomes EVENT_ERROR,
			// extended becomes EVENT_EXTENDED, and every other type, such as power, cover, paper,
			// ink or battery, becomes EVENT_STATUS.
			switch (iNotifyType)
			{
				case NOTIFY_OPTION:
                case NOTIFY_EXT_ERROR:
					iEventType = EVENT_STATUS_EXT;
					break;
				case NOTIFY_ERROR:
					iEventType = EVENT_ERROR;
					break;
				case NOTIFY_EXTENDED:
					iEventType = EVENT_EXTENDED;
					break;
				default:
					iEventType = EVENT_STATUS;
					break;
			}

			StateEvent objEvent = new StateEvent(iEventType, iState);
			// With a listener the event is filtered by that listener's mask only; without one it
			// is broadcast to all matching listeners.
			if (objListener != null)
			{
				NotifyEvent(objEvent, objListener, iNotifyType);
			}
			else
			{
				NotifyEvent(objEvent, iNotifyType);
			}
		}

		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener)
		{
			// Unfiltered delivery: a single listener gets the event whatever its mask, and with
			// null every registered listener does. Exceptions thrown by a listener are swallowed
			// so one failing listener does not stop the others.
			if (objListener != null)
			{
				try
				{
					objListener.Invoke(objEvent);
				}
				catch (Exception)
				{
				}
			}
			else
			{
				if (m_vStateListener == null)
				{
					return;
				}
				// Locking the list keeps AddStateListener and RemoveStateListener, which take the
				// same lock, from changing it during the walk.
				lock (m_vStateListener)
				{
					if (m_vStateListener.Count > 0)
					{
						IEnumerator cursor = m_vStateListener.GetEnumerator();
						while (cursor.MoveNext())
						{
							try
							{
								((UpdateState)cursor.Current).Invoke(objEvent);
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
		}

		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener, int iNotifyType)
		{
			if (objListener != null)
			{
				try
				{
					// A listener without a mask entry fails the unboxing cast and the exception is
					// swallowed, so it receives nothing. Delivery happens while the mask table
					// lock is held.
					if (m_hListenerNotifyType != null)
					{
						lock (m_hListenerNotifyType)
						{
							int iNotify = (int)m_hListenerNotifyType[objListener];
							if ((iNotifyType & iNotify) == 0)
							{
								return;
							}
							objListener.Invoke(objEvent);
						}
					}
				}
				catch (Exception)
				{
				}
			}
			else
			{
				NotifyEvent(objEvent, iNotifyType);
			}
		}

		protected virtual void NotifyEvent(StateEvent objEvent, int iNotifyType)
		{
			if (m_vStateListener == null)
			{
				return;
			}
			// Broadcast with mask filtering: a listener gets the event only when its mask shares a
			// bit with iNotifyType.
			if (m_vStateListener.Count > 0)
			{
				lock (m_vStateListener)
				{
					IEnumerator cursor = m_vStateListener.GetEnumerator();
					int iNotify = 0;
					UpdateState objListener = null;
					while (cursor.MoveNext())
					{
						try
						{
							objListener = (UpdateState)cursor.Current;
                            // Power events are converted per listener before the mask test, e.g.
                            // POWER_OFFLINE becomes POWER_OFF_OFFLINE for a printer service
                            // listener in USB-serial mode. The same event object is rewritten, so
                            // each conversion starts from the value left by the previous listener,
                            // and each conversion also stores its result in the property struct.
                            if (iNotifyType == NOTIFY_POWER)
                            {
                                objEvent.SetState(NotifyPowerState_USBSerial(objEvent.GetState(), objListener));
                            }
							iNotify = (int)m_hListenerNotifyType[objListener];
							if ((iNotifyType & iNotify) == 0)
							{
								continue;
							}
							((UpdateState)cursor.Current).Invoke(objEvent);
						}
						catch (Exception)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Makes one slip-family sub-state current, first handing it the previous current one
		/// through SetLastInstance; selecting the current one returns at once. A station without a
		/// sub-state throws ERR_NOT_SUPPORTED, and stations other than slip, validation and slip
		/// reverse throw IllegalParameterException. With shared instances, e.g. validation built as
		/// the slip object, selecting validation returns at once while slip is current.
		/// </summary>
		public virtual void SelectSlipInstance(int iInstance)
		{
			lock (this)
			{
				//Check  iInstance.
				switch (iInstance)
				{
					case STATION_SLIP:
						if (m_SlipState != null)
						{
							if (m_CurrentSlipState == m_SlipState)
							{
								return;
							}
							m_SlipState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_SlipState;
						}
						else
						{
							throw new PrinterStateException(ERR_NOT_SUPPORTED, "Does not exist a selected station.");
						}
						break;

					case STATION_VALIDATION:
						if (m_ValidationState != null)
						{
							if (m_CurrentSlipState == m_ValidationState)
							{
								return;
							}
							m_ValidationState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_ValidationState;
						}
						else
						{
							throw new PrinterStateException(ERR_NOT_SUPPORTED, "Does not exist a selected station.");
						}
						break;
					case STATION_SLIP_REVERSE:
						if (m_SlipReverseState != null)
						{
							if (m_CurrentSlipState == m_SlipReverseState)
							{
								return;
							}
							m_SlipReverseState.SetLastInstance(m_CurrentSlipState);
							m_CurrentSlipState = m_SlipReverseState;
						}
						else
						{
							throw new PrinterStateException(ERR_NOT_SUPPORTED, "Does not exist a selected station.");
						}
						break;
					default:
                        throw new IllegalParameterException(ERR_ILLEGAL, "iInstance(" + iInstance + ")");
				}
			}
		}

		/// <summary>
		/// The counter only grows: a start with a newer counter marks initializing, e.g. start 3
		/// after 2 sets the flag. EndInitialize clears it only for a counter at least as new, so
		/// end 2 after start 3 is ignored and end 3 clears it. While the flag is set,
		/// ConfirmOfflineIndependentStation throws ERR_INITIALIZING.
		/// </summary>
		public virtual void StartInitialize(int iResetCounter)
		{
			if (m_iResetCounter < iResetCounter)
			{
				m_iResetCounter = iResetCounter;
				m_bInitializing = true;
			}
		}

		public virtual void EndInitialize(int iResetCounter)
		{
			if (m_iResetCounter <= iResetCounter)
			{
				m_bInitializing = false;
			}
		}

		#endregion

		#region State for jp.co.mivolix.upos.core.pntr.PrinterService

		/// <summary>
		/// Checks whether iStation may print and throws the first blocking condition. MICR is
		/// checked as receipt and restored for the async test. Device-wide checks run first with
		/// offline and auto-recover errors held; per-station checks follow, holding only
		/// ERR_FAILURE. If the last ASB has the offline bit, a held offline error or an offline
		/// exception wins; otherwise held offline errors are dropped and a held failure is thrown.
		/// Validation and slip reverse fall to the default branch and throw
		/// IllegalParameterException.
		/// </summary>
		public virtual void ConfirmCondition(int iStation)
		{
			bool bSlip = false;
			PrinterStateException offlineException = null;
			PrinterStateException stateException = null;

            int baseStation = iStation;
			if (iStation == STATION_MICR)
			{
				iStation = STATION_RECEIPT;
			}

			switch (iStation)
			{
				case STATION_JOURNAL:
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(ERR_ILLEGAL);
					}
					bSlip = true;
					// goto lets journal, receipt and slip cases continue into the shared
					// STATION_ALL block after their sub-state is checked; only these set bSlip, so
					// STATION_ALL and the element stations skip ConfirmConditionSt.
					goto case STATION_ALL;

				case STATION_RECEIPT:
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(ERR_ILLEGAL);
					}
					bSlip = true;
					goto case STATION_ALL;

				case STATION_SLIP:
				case STATION_SLIP_CHECK:
				case STATION_SLIP_MICR:
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(ERR_ILLEGAL);
					}
					bSlip = true;
					goto case STATION_ALL;

				case STATION_ALL:
				case STATION_ELEMENT_ON_SLIP:
				case STATION_ELEMENT_OFF_SLIP:
					try
					{
                        ConfirmOfflineIndependentStation(iStation);
					}
					catch (PrinterStateException pse01)
					{
                        if (pse01.GetErrorCode() == ERR_OFFLINE || pse01.GetErrorCode() == ERR_AUTORECOVER)
						{
							offlineException = pse01;
						}
						else
						{
							throw pse01;
						}
					}
					if (bSlip)
					{
						try
						{
							ConfirmConditionSt(iStation);
						}
						catch (IllegalParameterException ip)
						{
							throw ip;
						}
						catch (PrinterStateException pse01)
						{
							if (pse01.GetErrorCode() != ERR_FAILURE)
							{
								throw pse01;
							}
							else
							{
								stateException = pse01;
							}
						}
					}

					// CheckASB tests the stored ASB against the capability's offline mask; a mask
					// of 0 means offline is never detected this way.
					bool bAsb = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
					if (bAsb == true && offlineException != null)
					{
						throw offlineException;
					}

					try
					{
						// Runs even when offline, so a problem on another station, thrown by
						// ConfirmConditionAllStation, is reported before the generic offline
						// error.
						ConfirmConditionAllStation(iStation);
					}
					catch (PrinterStateException pse01)
					{
						throw pse01;
					}
					if (bAsb == true)
					{
						// With PR_STANDARD and a stored POWER_OFF_OFFLINE, the power state value
						// itself is thrown as the error code.
						if (m_PrinterStateCapStruct.GetCapPowerReporting() == PR_STANDARD && m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
						{
							throw new PrinterStateException(POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");
						}
						throw new PrinterStateException(ERR_OFFLINE, "The device is offline.");
					}	

					if (stateException != null)
					{
						throw stateException;
					}
					if (m_PrinterStateCapStruct.GetCapPowerReporting() == PR_STANDARD && m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
					{
						throw new PrinterStateException(POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");
					}

					iStation = baseStation;
					// Async rules use the original station: check and MICR slip stations refuse
					// either async mode, MICR refuses normal async, and receipt, journal and slip
					// refuse EJ async output.
					switch (iStation)
					{
						case STATION_SLIP_CHECK:
						case STATION_SLIP_MICR:
							if (m_bAsyncMode || m_bEJAsyncMode)
							{
								throw new PrinterStateException(ERR_ASYNC, "Under asynchronous output.");
							}
							break;

						case STATION_MICR:
							if (m_bAsyncMode)
							{
								throw new PrinterStateException(ERR_ASYNC, "Under asynchronous output.");
							}
							break;

						case STATION_RECEIPT:
						case STATION_JOURNAL:
						case STATION_SLIP:
							if (m_bEJAsyncMode)
							{
								throw new PrinterStateException(ERR_ASYNC, "Under asynchronous output.");
							}
							break;

						case STATION_VALIDATION:
						case STATION_SLIP_REVERSE:
						case STATION_ELEMENT_ON_SLIP:
						case STATION_ELEMENT_OFF_SLIP:
						default:
							break;
					}
                    break;

				default:
					throw new IllegalParameterException(ERR_ILLEGAL);
			}
		}

		/// <summary>
		/// Asks the matching sub-state for its own printing condition; slip-family stations pass
		/// the station number so the current slip sub-state can tell plain slip, check and MICR
		/// apart. The goto only reaches the shared break.
		/// </summary>
		protected virtual void ConfirmConditionSt(int iStation)
		{
			switch (iStation)
			{
				case STATION_JOURNAL:
					if (m_JournalState == null)
					{
						throw new IllegalParameterException(ERR_ILLEGAL);
					}
					try
					{
						m_JournalState.ConfirmCondition();
					}		
					catch (PrinterStateException e)
					{
						throw e;
					}
                    goto case STATION_VALIDATION;

				case STATION_RECEIPT:
					if (m_ReceiptState == null)
					{
						throw new IllegalParameterException(ERR_ILLEGAL);
					}
					try
					{
						m_ReceiptState.ConfirmCondition();
					}		
					catch (PrinterStateException e)
					{
						throw e;
					}
                    goto case STATION_VALIDATION;

				case STATION_SLIP:
				case STATION_SLIP_CHECK:
				case STATION_SLIP_MICR:
					if (m_CurrentSlipState == null)
					{
						throw new IllegalParameterException(ERR_ILLEGAL);
					}
					try
					{
						m_CurrentSlipState.ConfirmCondition(iStation);
					}		
					catch (PrinterStateException e)
					{
						throw e;
					}
                    goto case STATION_VALIDATION;

				case STATION_VALIDATION:
				case STATION_SLIP_REVERSE:
				default:
					break;
			}
		}

		/// <summary>
		/// Checks stations other than the requested one. Receipt and journal are asked only when
		/// the last ASB has the offline bit, to surface their concrete cause; the current slip
		/// sub-state is asked always unless a slip-family station was requested, and it receives
		/// the requested number, which can be STATION_ALL (-1).
		/// </summary>
		protected void ConfirmConditionAllStation(int iStation)
		{
			bool bnd = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			if (bnd)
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
			if (m_CurrentSlipState != null && iStation != STATION_SLIP && iStation != STATION_SLIP_MICR
				&& iStation != STATION_SLIP_CHECK)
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
    	/// Checks device readiness without a target station. The station passed on is receipt if
    	/// present, else journal, else slip, else 0, because later assignments overwrite earlier
    	/// ones. Offline and auto-recover errors are held; when the ASB offline bit is set, receipt
    	/// and journal are asked for their own condition first, then a held error, the power code
    	/// or ERR_OFFLINE is thrown.
    	/// </summary>
    	public virtual void ConfirmOffline()
		{
			PrinterStateException offlineException = null;

			int iStation = 0;

			if (m_SlipState != null)
			{
				iStation = STATION_SLIP;
			}
			if (m_JournalState != null)
			{
				iStation = STATION_JOURNAL;
			}
			if (m_ReceiptState != null)
			{
				iStation = STATION_RECEIPT;
			}

			try
			{
				ConfirmOfflineIndependentStation(iStation);
			}
			catch (PrinterStateException pse)
			{
                if (pse.GetErrorCode() == ERR_OFFLINE || pse.GetErrorCode() == ERR_AUTORECOVER)
				{
					offlineException = pse;
				}
				else
				{
					throw pse;
				}
			}

			bool bAsb = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			if (bAsb)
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

				if (offlineException != null)
				{
					throw offlineException;
				}

                if (m_PrinterStateCapStruct.GetCapPowerReporting() == PR_STANDARD && m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
                {
                    throw new PrinterStateException(POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");
                }

                throw new PrinterStateException(ERR_OFFLINE, "The device is offline.");
			}
            // Without the offline bit only a PR_STANDARD POWER_OFF_OFFLINE state blocks, and a
            // held offline or auto-recover error is not thrown.
            if (m_PrinterStateCapStruct.GetCapPowerReporting() == PR_STANDARD && m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
            {
                throw new PrinterStateException(POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");
            }
		}

		/// <summary>
		/// Evaluates an ASB given by the caller without storing it in m_iAsb: it updates the cover
		/// flag, passes the data to the ink, receipt and journal sub-states, then throws for the
		/// first set condition in order unrecoverable, cutter, mechanical, cover, paper feed,
		/// auto-recover, offline. Paper feed is reported as ERR_OFFLINE; with nothing set it
		/// returns normally.
		/// </summary>
		public virtual void CheckDetailsOfASB(int iASB, int iInkASB)
		{
			int iCheckASB_Offline = m_PrinterStateCapStruct.GetASB_Offline();
			int iCheckASB_Cover = m_PrinterStateCapStruct.GetASB_Cover();
			int iCheckASB_PaperFeed = m_PrinterStateCapStruct.GetASB_PaperFeed();
			int iCheckASB_Mechanical = m_PrinterStateCapStruct.GetASB_Mechanical();
			int iCheckASB_Autocutter = m_PrinterStateCapStruct.GetASB_Autocutter();
			int iCheckASB_UnRecoverable = m_PrinterStateCapStruct.GetASB_UnRecoverable();
			int iCheckASB_Automatically = m_PrinterStateCapStruct.GetASB_Automatically();
			int iCheckASB_JrnEnd = m_PrinterStateCapStruct.GetASB_JrnEnd();
			int iCheckASB_RecEnd = m_PrinterStateCapStruct.GetASB_RecEnd();

			bool bOffline = CheckASB(iASB, iCheckASB_Offline);
			bool bCover = CheckASB(iASB, iCheckASB_Cover);
			bool bPaperFeed = CheckASB(iASB, iCheckASB_PaperFeed);
			bool bMechanical = CheckASB(iASB, iCheckASB_Mechanical);
			bool bCutter = CheckASB(iASB, iCheckASB_Autocutter);
			bool bUnrecoverable = CheckASB(iASB, iCheckASB_UnRecoverable);
			bool bAutomatically = CheckASB(iASB, iCheckASB_Automatically);

			if (m_PrinterStatePropStruct != null)
			{
				m_PrinterStatePropStruct.SetCoverOpen(bCover);
			}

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

			if (bUnrecoverable)
			{
				throw new PrinterStateException(ERR_UNRECOVERABLE, "Unrecoverble error.");
			}
			if (bCutter)
			{
				throw new PrinterStateException(ERR_AUTOCUTTER, "Cutter error.");
			}
			if (bMechanical)
			{
				throw new PrinterStateException(ERR_MECHANICAL, "Mechanical error.");
			}
			if (bCover)
			{
				throw new PrinterStateException(ERR_COVER_OPEN, "The cover is open.");
			}
			if (bPaperFeed)
			{
				throw new PrinterStateException(ERR_OFFLINE, "Under paper feeding.");
			}
			if (bAutomatically)
			{
				throw new PrinterStateException(ERR_AUTORECOVER, "Auto-recoverable error.");
			}
			if (bOffline)
			{
				throw new PrinterStateException(ERR_OFFLINE, "The device is offline.");
			}
		}

		/// <summary>
		/// Device-wide checks in fixed order, the first hit being thrown: power off, firmware
		/// update, firmware process, initializing, no ASB yet, clear window, unrecoverable, cutter,
		/// mechanical, cover, ink, paper feed, auto-recover. Reordering them changes which error a
		/// caller sees when several apply at once.
		/// </summary>
		protected virtual void ConfirmOfflineIndependentStation(int iStation)
		{
            int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
            // In USB-serial mode PR_ADVANCED is downgraded for stations -1 to 4 and slip MICR, so
            // POWER_OFF is not thrown for them; the check, element and MICR stations keep advanced
            // reporting.
            if (m_bUSBSerialCompatible && iCapPowerReporting == PR_ADVANCED)
            {
                if (iStation <= STATION_SLIP_REVERSE ||
                    iStation == STATION_SLIP_MICR)
                {
                    iCapPowerReporting = PR_STANDARD;
                }
            }

            if (iCapPowerReporting == PR_ADVANCED &&
                m_PrinterStatePropStruct.GetPowerState() == POWER_OFF)
			{
				throw new PrinterStateException(POWER_OFF, "The power supply of the device is off.");
			}

			if (m_bFirmwareUpdate)
			{
                throw new PrinterStateException(ERR_FIRMWARE_UPDATE, "Rewriting the firmware.");
			}
			if (m_bFirmwareProcess)
			{
                throw new PrinterStateException(ERR_FIRMWARE_PROCESS, "The printer is executing firmware process.");
			}
			if (m_bInitializing)
			{
                throw new PrinterStateException(ERR_INITIALIZING, "The printer is currently being initialized.");
			}

			// No ASB since start or since a power-off report means the device state is unknown,
			// reported as POWER_OFF_OFFLINE.
			if (!m_bGotASB && m_iAsb == -1)
			{
				throw new PrinterStateException(POWER_OFF_OFFLINE, "The power supply of the printer is off or the printer is offline.");
			}

			if (m_lExecuteClearTime != 0)
			{
				// Printing is refused for 5000 ms after SetClear(true); once the window has passed
				// the field is reset so later calls skip this test.
				if (m_lExecuteClearTime + 5000 >= (DateTime.Now.Ticks / 10000))
				{
                    throw new PrinterStateException(ERR_CLEARING, "Deleting the data within the printer.");
				}
				else
				{
					m_lExecuteClearTime = 0;
				}
			}

			int iErrorCode = m_PrinterStatePropStruct.GetErrorState();
			if (iErrorCode == ERR_UNRECOVERABLE)
			{
				throw new PrinterStateException(ERR_UNRECOVERABLE, "Unrecoverble error.");
			}
			if (iErrorCode == ERR_AUTOCUTTER)
			{
				throw new PrinterStateException(ERR_AUTOCUTTER, "Cutter error.");
			}
			if (iErrorCode == ERR_MECHANICAL)
			{
				string strMessage = "Mechanical error.";
				if (m_ReceiptState != null && m_ReceiptState.GetPaperJamState() == PAPER_JAM_LABEL)
				{
					strMessage = "The printer is jammed with a label form";
				}
				// A mechanical error with the cover open is reported as ERR_COVER_OPEN below
				// instead; a label jam on the receipt only changes the message.
				if (m_PrinterStatePropStruct.GetCoverOpen() == false)
				{
                    throw new PrinterStateException(ERR_MECHANICAL, strMessage);
				}
			}
			if (m_PrinterStatePropStruct.GetCoverOpen())
			{
				throw new PrinterStateException(ERR_COVER_OPEN, "The cover is open.");
			}
			if (m_InkState != null)
			{
				try
				{
					m_InkState.ConfirmCondition(iStation);
				}		
				catch (PrinterStateException e)
				{
					throw e;
				}
			}
			if (m_PrinterStatePropStruct.GetPaperFeed())
			{
				throw new PrinterStateException(ERR_OFFLINE, "Under paper feeding.");
			}
			if (iErrorCode == ERR_AUTORECOVER)
			{
				throw new PrinterStateException(ERR_AUTORECOVER, "Auto-recoverable error.");
			}
		}

		#endregion
		#region Add or remove the state change event listener

		/// <summary>
		/// Uses the default mask and a non-priority slot.
		/// </summary>
		public void AddStateListener(UpdateState objListener)
		{
			AddStateListener(objListener, m_iDefaultNotifyType, false);
		}

		/// <summary>
		/// A listener already registered is ignored, so adding it again cannot change its mask or
		/// slot. A priority listener goes to slot 0, others to slot 4 or the next free slot above
		/// it.
		/// </summary>
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority)
		{
			lock (this)
			{
				if (objListener == null)
				{
					throw new IllegalParameterException(ERR_ILLEGAL, "objListener");
				}

				if (m_vStateListener == null)
				{
					m_vStateListener = new ArrayList();
					m_hListenerNotifyType = new Hashtable();
					m_hListenerPriority = new Hashtable();
				}

				lock (m_vStateListener)
				{
					if (m_vStateListener.Contains(objListener) == false)
					{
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

		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority)
		{
			lock (this)
			{
				if (objListener == null)
				{
					throw new IllegalParameterException(ERR_ILLEGAL, "objListener");
				}

				if (m_vStateListener == null)
				{
					m_vStateListener = new ArrayList();
					m_hListenerNotifyType = new Hashtable();
					m_hListenerPriority = new Hashtable();
				}

				lock (m_vStateListener)
				{
					if (m_vStateListener.Contains(objListener) == false)
					{
						int iPriorityWork = iPriority;
						// Slot 4 is only a starting point for non-priority listeners: the first
						// free key from 4 upward is taken, e.g. with 4 and 5 used the listener
						// gets 6. Any other priority is used as given, so adding to an occupied
						// slot hands the slot to the new listener while both stay in the listener
						// list.
						if (iPriority == 4)
						{
							while (m_hListenerPriority[iPriorityWork] != null)
							{
								iPriorityWork++;
							}
						}

						int iNotifyTypeWork = iNotifyType;
						Object objPriority = iPriorityWork;

						// All three collections are written together under the list lock, keeping
						// list, mask table and slot table in step.
						m_vStateListener.Add(objListener);
						m_hListenerNotifyType[objListener] = iNotifyTypeWork;
						m_hListenerPriority[objPriority] = objListener;
					}
				}

				return;
			}
		}

		/// <summary>
		/// Unknown listeners and an empty registry are ignored. The listener's first slot found is
		/// removed and the scan stops at once, so the key enumerator is not advanced after the
		/// table changes.
		/// </summary>
		public virtual void RemoveStateListener(UpdateState objListener)
		{
			lock (this)
			{
				if (objListener == null)
				{
					throw new IllegalParameterException(ERR_ILLEGAL, "objListener");
				}

				if (m_vStateListener == null)
				{
					return;
				}

				lock (m_vStateListener)
				{
					if (m_vStateListener != null && m_vStateListener.Contains(objListener))
					{
						CommonConvert.VectorRemoveElement(m_vStateListener, objListener);
						m_hListenerNotifyType.Remove(objListener);
                        IEnumerator cursor = m_hListenerPriority.Keys.GetEnumerator();
                        Object key;
                        Object target;
                        while (cursor.MoveNext())
                        {
                            key = cursor.Current;
                            target = m_hListenerPriority[key];
                            if (target != null && target.Equals(objListener))
                            {
                                m_hListenerPriority.Remove(key);
                                break;
                            }
                        }
					}
				}
			}
		}
		#endregion
		#region Data analysis for the private state common

		/// <summary>
		/// Parses a packet whose first byte is the 37-header identifier and whose second byte names
		/// the origin. Receipt and slip packets go to the receipt or current slip sub-state, a
		/// clear packet closes the clear window, reset and unknown origins do nothing, and a power
		/// packet updates the supply and battery properties.
		/// </summary>
		public virtual void Analyze37Header(Byte[] abyData)
		{
			lock (this)
			{
				int iLength = abyData.Length;
				// Shorter data or another identifier is rejected before the origin byte is read.
				if (iLength < 3 || abyData[POS_HEADER_ID] != HEADER_ID_37)
				{
					throw new IllegalParameterException(ERR_ILLEGAL, "abyData");
				}

				switch (abyData[POS_HEADER_ORIGIN])
				{
					case ORIGIN_RECEIPT:
						if (m_ReceiptState != null)
						{
							m_ReceiptState.Analyze37Header(abyData);
						}
						break;

					case ORIGIN_CLEAR:
						m_lExecuteClearTime = 0;
						break;

					case ORIGIN_POWER:
						bool pwrSupply = false, pwrBattery = false;
						int PowerSupply = 0, Battery = 0;
						switch (abyData[POS_HEADER_POWERKIND])
						{
							// External supply: the capacity byte maps to BATTERY_CAPACITY_OK, any
							// byte from BATTERY_KIND_NO to BATTERY_KIND_VOLTAGE_WARNING_OFF to
							// near-empty, and other bytes leave BATTERY_OK (0). An unknown power
							// kind leaves both values 0.
							case POWER_KIND_EXTERNAL:
								PowerSupply = POWER_SUPPLY_EXTERNAL;
								if (abyData[POS_HEADER_POWERBATTERY] == BATTERY_KIND_CAPACITY)
								{
									Battery = BATTERY_CAPACITY_OK;
								}
								else if (abyData[POS_HEADER_POWERBATTERY] >= BATTERY_KIND_NO
									&& abyData[POS_HEADER_POWERBATTERY] <= BATTERY_KIND_VOLTAGE_WARNING_OFF)
								{
									Battery = BATTERY_CAPACITY_NEAREMPTY;
								}
								break;
							// Internal supply maps the four voltage kinds one to one; the capacity
							// byte or any other value leaves BATTERY_OK.
							case POWER_KIND_INTERNAL:
								PowerSupply = POWER_SUPPLY_INTERNAL;
								switch (abyData[POS_HEADER_POWERBATTERY])
								{
									case BATTERY_KIND_NO:
										Battery = BATTERY_OK;
										break;
									case BATTERY_KIND_VOLTAGE_NORMAL:
										Battery = BATTERY_VOLTAGE_NORMAL;
										break;
									case BATTERY_KIND_VOLTAGE_WARNING_ON:
										Battery = BATTERY_VOLTAGE_WARNING_ON;
										break;
									case BATTERY_KIND_VOLTAGE_WARNING_OFF:
										Battery = BATTERY_VOLTAGE_WARNING_OFF;
										break;
								}
								break;
						}
						// Change flags are taken before storing so only the changed half is
						// notified; e.g. same supply with a new battery value sends only the
						// battery event.
						if (m_PrinterStatePropStruct.GetPowerSupplyState() != PowerSupply)
						{
							pwrSupply = true;
						}
						if (m_PrinterStatePropStruct.GetBatteryState() != Battery)
						{
							pwrBattery = true;
						}					
						try
						{
							m_PrinterStatePropStruct.SetPowerSupplyState(PowerSupply);
							m_PrinterStatePropStruct.SetBatteryState(Battery);
						}
						catch (IllegalParameterException ipe)
						{	
							throw ipe;
						}

                        NotifyBatteryState(pwrSupply, pwrBattery, null);
						break;

					case ORIGIN_SLIP:
						if (m_CurrentSlipState != null)
						{
							m_CurrentSlipState.Analyze37Header(abyData);
						}
						break;
                    
					case ORIGIN_RESET:
						break;
				}
			}
		}

		/// <summary>
		/// Stores a new ASB: cover and paper-feed flags come from their masks, and one error state
		/// is chosen with priority unrecoverable, cutter, mechanical, auto-recover, else 0. Cover
		/// and error notifications go out only when the value changed. The offline bit is not
		/// decoded here; m_iAsb keeps the raw value for ConfirmCondition and ConfirmOffline.
		/// </summary>
		public virtual void AnalyzeASB(int iASB)
		{
			lock (this)
			{
				m_bGotASB = true;

				int iCheckASB_Cover = m_PrinterStateCapStruct.GetASB_Cover();
				int iCheckASB_PaperFeed = m_PrinterStateCapStruct.GetASB_PaperFeed();
				int iCheckASB_Mechanical = m_PrinterStateCapStruct.GetASB_Mechanical();
				int iCheckASB_Autocutter = m_PrinterStateCapStruct.GetASB_Autocutter();
				int iCheckASB_UnRecoverable = m_PrinterStateCapStruct.GetASB_UnRecoverable();
				int iCheckASB_Automatically = m_PrinterStateCapStruct.GetASB_Automatically();

				bool bCover = CheckASB(iASB, iCheckASB_Cover);
				bool bPaperFeed = CheckASB(iASB, iCheckASB_PaperFeed);
				bool bMechanical = CheckASB(iASB, iCheckASB_Mechanical);
				bool bAutocutter = CheckASB(iASB, iCheckASB_Autocutter);
				bool bUnRecoverable = CheckASB(iASB, iCheckASB_UnRecoverable);
				bool bAutomatically = CheckASB(iASB, iCheckASB_Automatically);
				bool bCoverSave = m_PrinterStatePropStruct.GetCoverOpen();
				int iErrorStateSave = m_PrinterStatePropStruct.GetErrorState();
                
				m_PrinterStatePropStruct.SetCoverOpen(bCover);
				m_PrinterStatePropStruct.SetPaperFeed(bPaperFeed);

				int iErrorStateWork = 0;

				if (bUnRecoverable)
				{
					iErrorStateWork = ERR_UNRECOVERABLE;
				}
				else if (bAutocutter)
				{
					iErrorStateWork = ERR_AUTOCUTTER;
				}
				else if (bMechanical)
				{
					iErrorStateWork = ERR_MECHANICAL;
				}
				else if (bAutomatically)
				{
					iErrorStateWork = ERR_AUTORECOVER;
				}

				try
				{
					// A value the property struct rejects is ignored, and the previous error state
					// stays stored.
					m_PrinterStatePropStruct.SetErrorState(iErrorStateWork);
				}
				catch (IllegalParameterException)
				{
				}

				if (bCover != bCoverSave)
				{
					// The ink sub-state learns the new cover state before listeners are told.
					if (m_InkState != null)
					{
						m_InkState.SetCoverStatus(bCover);
					}
					NotifyCoverState(null);
				}
				if (iErrorStateWork != iErrorStateSave)
				{
					NotifyErrorState(iErrorStateWork, null);
				}

				// Sub-states analyse the ASB before m_iAsb changes, then the property struct is
				// refreshed from their paper states.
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

		/// <summary>
		/// True only when every bit of the mask is set in the ASB; a zero mask is always false.
		/// E.g. mask 0x0C with ASB 0x04 gives false, with ASB 0x0E true.
		/// </summary>
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{
			if (iCheckBit == 0)
			{
				return false;
			}
			if ((iASB & iCheckBit) != iCheckBit)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Without an ink sub-state the data is dropped; otherwise the cached ink struct is
		/// refreshed afterwards.
		/// </summary>
		public void AnalyzeInkASB(int iInkASB)
		{
			lock (this)
			{
				if (m_InkState != null)
				{
					m_InkState.AnalyzeInkASB(iInkASB);	
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
			}
		}

		/// <summary>
		/// Stored and passed to the journal, receipt and current slip sub-states, then their paper
		/// states are refreshed into the property struct.
		/// </summary>
		public virtual void AnalyzeExtASB(int iExtASB)
		{
			lock (this)
			{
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

		/// <summary>
		/// Turns a raw power report into the stored power state and a notification. POWER_OFF and
		/// POWER_NOT_CONNECTED deselect the slip and mark that no ASB is held; not connected also
		/// clears the ink cover flag and returns without changing the stored power state.
		/// </summary>
		public virtual void AnalyzePowerState(int iPower)
		{
			lock (this)
			{
				int iPowerState = iPower;
				m_iLastPowerState = iPower;
				if (iPowerState == POWER_OFF ||
					iPowerState == POWER_NOT_CONNECTED)
				{
					if (m_CurrentSlipState != null)
					{
						try
						{
							m_CurrentSlipState.SetSelect(-1);
						}
						catch (Exception)
						{
						}
					}
					m_bGotASB = false;
					if (iPowerState == POWER_NOT_CONNECTED)
					{
						if (m_InkState != null)
						{
							m_InkState.SetCoverStatus(false);
						}
						return;					
					}
					// Only POWER_OFF forgets the last ASB, so the offline checks report power off
					// or offline until a new ASB arrives.
					m_iAsb = -1;
				}

                int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
                if (m_bUSBSerialCompatible && iCapPowerReporting == PR_ADVANCED)
                {
                    iCapPowerReporting = PR_STANDARD;
                }

				// Conversion by capability: with PR_STANDARD, off and offline both become
				// POWER_OFF_OFFLINE; with PR_ADVANCED, POWER_OFF_OFFLINE becomes POWER_OFFLINE.
				// E.g. USB-serial mode with PR_ADVANCED and POWER_OFF gives PR_STANDARD and
				// POWER_OFF_OFFLINE.
				if (iPowerState == POWER_OFF || iPowerState == POWER_OFFLINE)
				{
                    if (iCapPowerReporting == PR_STANDARD)
					{
                        iPowerState = POWER_OFF_OFFLINE;
					}
				}
                else if ((iPowerState == POWER_OFF_OFFLINE) && (iCapPowerReporting == PR_ADVANCED))
				{
                    iPowerState = POWER_OFFLINE;
				}

				m_iTempPowerState = iPowerState;

				// With PR_NONE the stored state is POWER_UNKNOWN, while m_iTempPowerState keeps
				// the converted value.
				if (iCapPowerReporting == PR_NONE)
				{
					iPowerState = POWER_UNKNOWN;
				}

				if (m_PrinterStatePropStruct.GetPowerState() != iPowerState)
				{
					bool bFirst = false;
					// The first change away from POWER_UNKNOWN is stored but not announced when it
					// is POWER_ONLINE or unknown; every later change is announced.
					if (m_PrinterStatePropStruct.GetPowerState() == POWER_UNKNOWN)
					{
						bFirst = true;
					}
                    // While the buzzer is on, offline-type states are neither stored nor
                    // announced; SetBuzzer(false) replays them.
                    if (!m_bBuzzer || (iPowerState != POWER_OFFLINE && iPowerState != POWER_OFF_OFFLINE))
                    {
                        try
                        {
                            m_PrinterStatePropStruct.SetPowerState(iPowerState);
                        }
                        catch (IllegalParameterException)
                        {
                        }
                        if (bFirst == false || (iPowerState != POWER_ONLINE &&
                            iPowerState != POWER_UNKNOWN))
                        {
                            NotifyPowerState(iPowerState, null);
                        }
                    }
				}
			}
		}

		/// <summary>
		/// Copies the paper state of journal, receipt and current slip into the property struct,
		/// then the slip selection. A rejected paper state ends the refresh, so later stations keep
		/// their previous values; a rejected selection is ignored.
		/// </summary>
		protected virtual void UpdatePropStruct()
		{
			if (m_JournalState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(STATION_JOURNAL, m_JournalState.GetPaperState());
				}
				catch (IllegalParameterException)
				{
					return;
				}
			}

			if (m_ReceiptState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(STATION_RECEIPT, m_ReceiptState.GetPaperState());
				}
				catch (IllegalParameterException)
				{
					return;
				}
			}

			if (m_CurrentSlipState != null)
			{
				try
				{
					m_PrinterStatePropStruct.SetPaperState(STATION_SLIP, m_CurrentSlipState.GetPaperState());
				}
				catch (IllegalParameterException)
				{
					return;
				}

				int select = m_CurrentSlipState.GetSelect(SELECT_SLIP, m_bCalledService);
				try
				{
					m_PrinterStatePropStruct.SetSlipSelect(select);
				}
				catch (IllegalParameterException)
				{
				}
			}
		}

		/// <summary>
		/// Callback used by sub-states. Receipt ink kinds 45 to 48 are expanded into journal,
		/// receipt and slip ink events, a font-not-found extended status goes to one chosen
		/// listener, and anything else is broadcast with the given notify type.
		/// </summary>
		public virtual void UpdateState(StateEvent objEvent, int iNotifyType)
		{
            if (objEvent == null)
			{
				throw new IllegalParameterException(ERR_ILLEGAL, "objEvent");
			}

            int iState = objEvent.GetState();
            if (INK_REC_NEAREMPTY <= iState && iState <= INK_REC_OK)
            {
				UpdateInkState(objEvent);
            }
            else if (objEvent.GetEventType() == EVENT_STATUS_EXT &&
                     iState                   == EXT_FONT_NOT_FOUND)
            {
                if (IsNeedNotifyState(NOTIFY_EXT_ERROR) == true)
                {
                    UpdateState objListener = null;
                    // The list exists here because IsNeedNotifyState returns true only with a
                    // non-empty mask table, and both are created together.
                    lock (m_vStateListener)
                    {
                        // When the current slip sub-state reports a check side, the slot 1
                        // listener gets the first chance, then slot 2, then slots from 0 up to the
                        // highest key; each candidate must accept NOTIFY_EXT_ERROR, and only one
                        // listener is notified.
                        switch (m_CurrentSlipState != null ? m_CurrentSlipState.GetSelect(SELECT_CHECK, false) : -1)
                        {
							case SIDE_BOTH:
							case SIDE_FRONT:
							case SIDE_BACK:
                                objListener = GetTargetListener(PRIORITY_ALWAYS_FIRST, NOTIFY_EXT_ERROR);
                                break;
                        }
                       if (objListener == null)
                       {
                           objListener = GetTargetListener(PRIORITY_HIGH, NOTIFY_EXT_ERROR);
                       }
                       // This scan ends when a priority slot holds a listener that accepts
                       // extended errors, or after the highest priority in use.
                       if (objListener == null && m_hListenerPriority.Count > 0)
                       {
                           int iPriority = 0;
                           int iMaxPriority = 0;
                           foreach (object key in m_hListenerPriority.Keys)
                           {
                               if ((int)key > iMaxPriority)
                               {
                                   iMaxPriority = (int)key;
                               }
                           }
                           while (objListener == null && iPriority <= iMaxPriority)
                           {
                               objListener = GetTargetListener(iPriority, NOTIFY_EXT_ERROR);
                               iPriority++;
                           }
                       }
                       if (objListener != null)
                       {
                           NotifyEvent(objEvent, objListener, NOTIFY_EXT_ERROR);
                       }
                    }
                }
            }
            else
            {
                NotifyEvent(objEvent, iNotifyType);
			}

            // Only EVENT_STATUS events refresh the cached ink struct and the property struct.
            if (objEvent.GetEventType() == EVENT_STATUS)
            {
				if (m_InkState != null)
				{
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}
		/// <summary>
		/// Same ink expansion as the two-argument form, but other events go to every listener
		/// without mask filtering.
		/// </summary>
		public void UpdateState(StateEvent objEvent)
		{
			if (objEvent == null)
            {
                throw new IllegalParameterException(ERR_ILLEGAL, "objEvent");
            }

            int iState = objEvent.GetState();
            if (INK_REC_NEAREMPTY    <= iState && 
                iState               <= INK_REC_OK)
            {
				UpdateInkState(objEvent);
            }
            else
            {
                NotifyEvent(objEvent, null);
			}

            if (objEvent.GetEventType() == EVENT_STATUS)
            {
				if (m_InkState != null)
				{
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}

		/// <summary>
		/// Maps one receipt ink kind to the matching journal, receipt and slip kinds, e.g.
		/// INK_REC_EMPTY gives INK_JRN_EMPTY, INK_REC_EMPTY and INK_SLP_EMPTY. The same event
		/// object is rewritten and broadcast once per existing station, so after the call it holds
		/// the last station's kind. Any other value is rejected.
		/// </summary>
		protected virtual void UpdateInkState(StateEvent objEvent)
		{
			if (objEvent == null)
			{
				throw new IllegalParameterException(ERR_ILLEGAL, "objEvent");
			}

			if (IsNeedNotifyState(NOTIFY_INK) == false)
			{
				return;
			}

			int iJrnState = INK_JRN_OK;
			int iRecState = INK_REC_OK;
			int iSlipState = INK_SLP_OK;

			int iState = objEvent.GetState();
			switch (iState)
			{
				case INK_REC_EMPTY:
					iJrnState = INK_JRN_EMPTY;
					iRecState = INK_REC_EMPTY;
					iSlipState = INK_SLP_EMPTY;
					break;

				case INK_REC_CARTRIDGE_EMPTY:
					iJrnState = INK_JRN_CARTRIDGE_EMPTY;
					iRecState = INK_REC_CARTRIDGE_EMPTY;
					iSlipState = INK_SLP_CARTRIDGE_EMPTY;
					break;

				case INK_REC_NEAREMPTY:
					iJrnState = INK_JRN_NEAREMPTY;
					iRecState = INK_REC_NEAREMPTY;
					iSlipState = INK_SLP_NEAREMPTY;
					break;

				case INK_REC_OK:
					iJrnState = INK_JRN_OK;
					iRecState = INK_REC_OK;
					iSlipState = INK_SLP_OK;
					break;

				default:
					throw new IllegalParameterException(ERR_ILLEGAL, "iState(" + iState + ")");
			}

			if (m_JournalState != null)
			{
				objEvent.SetState(iJrnState);
				NotifyEvent(objEvent, NOTIFY_INK);
			}

			if (m_ReceiptState != null)
			{
				objEvent.SetState(iRecState);
				NotifyEvent(objEvent, NOTIFY_INK);
			}

			if (m_CurrentSlipState != null)
			{
				objEvent.SetState(iSlipState);
				NotifyEvent(objEvent, NOTIFY_INK);
			}
		}

		/// <summary>
		/// Firmware flags are volatile and unlocked; while either is set
		/// ConfirmOfflineIndependentStation refuses printing with its own error code.
		/// </summary>
		public virtual void StartFirmwareProcess()
		{
			m_bFirmwareProcess = true;
		}

		public virtual void EndFirmwareProcess()
		{
			m_bFirmwareProcess = false;
		}

		public virtual void StartFirmwareUpdate()
		{
			m_bFirmwareUpdate = true;
		}

		public virtual void EndFirmwareUpdate()
		{
			m_bFirmwareUpdate = false;
		}

		#endregion
		#region Private
		/// <summary>
		/// True when at least one listener's mask contains every bit of iState, e.g. NOTIFY_COVER
		/// (8) with a mask of 24. A mask value that cannot be read as int leaves the previous value
		/// in use for that test.
		/// </summary>
		protected virtual bool IsNeedNotifyState(int iState)
		{
			if (m_hListenerNotifyType == null || m_hListenerNotifyType.Count == 0)
			{
				return false;
			}
			lock (m_hListenerNotifyType)
			{
				IEnumerator enumListenerNotifyType = m_hListenerNotifyType.Values.GetEnumerator();
                bool bNotify = false;
                int iGetNotifyState = 0;
				while (enumListenerNotifyType.MoveNext())
				{
                    try
                    {
			            iGetNotifyState = (int)enumListenerNotifyType.Current;
			        }
			        catch (Exception)
			        {
			        }
					if ((iState & iGetNotifyState) == iState)
					{
						bNotify = true;
						break;
					}
				}
				return bNotify;
			}
		}

		/// <summary>
		/// Returns the listener in the given slot only if its mask contains every bit of
		/// iNotifyType; an empty slot gives null.
		/// </summary>
		protected virtual UpdateState GetTargetListener(int iPriority, int iNotifyType)
		{
			UpdateState objTarget = (UpdateState)m_hListenerPriority[iPriority];
			if (objTarget != null)
			{
				int iNotify = (int)m_hListenerNotifyType[objTarget];
				if ((iNotify & iNotifyType) == iNotifyType)
				{
					return objTarget;
				}
			}
			return null;
		}
        #endregion
		#region Others

		/// <summary>
		/// Takes effect on the next check, power report or power notification; nothing is
		/// recomputed now.
		/// </summary>
		public void SetUsbSerialMode(bool bSet)
		{
			m_bUSBSerialCompatible = bSet;
		}

        /// <summary>
        /// Converts a power state into the kind one listener should see and stores it as the
        /// property power state, even when the result is 0. The USB-serial downgrade to PR_STANDARD
        /// applies only to printer and MICR service listeners. Unknown and online give
        /// POWER_ONLINE; off and offline give POWER_OFF_OFFLINE under PR_STANDARD;
        /// POWER_OFF_OFFLINE gives POWER_OFFLINE under PR_ADVANCED. PR_NONE, no power listener or
        /// another value give 0.
        /// </summary>
        protected int NotifyPowerState_USBSerial(int iPowerState, UpdateState objListener)
        {
            int iKind = 0;

            int iCapPowerReporting = m_PrinterStateCapStruct.GetCapPowerReporting();
            if (objListener != null)
            {
                if (objListener.Target is CommonPrinterService || objListener.Target is jp.co.mivolix.upos.core.v1_11_0002.micr.CommonMICRService)
                {
                    if (m_bUSBSerialCompatible && iCapPowerReporting == PR_ADVANCED)
                    {
                        iCapPowerReporting = PR_STANDARD;
                    }
                }
            }

            if (iCapPowerReporting != PR_NONE &&
                IsNeedNotifyState(NOTIFY_POWER) == true)
            {
                switch (iPowerState)
                {
                    case POWER_UNKNOWN:
                        iKind = POWER_ONLINE;
                        break;

                    case POWER_ONLINE:
                        iKind = POWER_ONLINE;
                        break;

                    case POWER_OFF:
                        if (iCapPowerReporting == PR_STANDARD)
                        {
                            iKind = POWER_OFF_OFFLINE;
                        }
                        else
                        {
                            iKind = POWER_OFF;
                        }
                        break;

                    case POWER_OFFLINE:
                        if (iCapPowerReporting == PR_STANDARD)
                        {
                            iKind = POWER_OFF_OFFLINE;
                        }
                        else
                        {
                            iKind = POWER_OFFLINE;
                        }
                        break;

                    case POWER_OFF_OFFLINE:
                        if (iCapPowerReporting == PR_ADVANCED)
                        {
                            iKind = POWER_OFFLINE;
                        }
                        else
                        {
                            iKind = POWER_OFF_OFFLINE;
                        }
                        break;

                    default:
                        break;
                }
            }
            try
            {
                m_PrinterStatePropStruct.SetPowerState(iKind);
            }
            catch (IllegalParameterException)
            {
            }
            return iKind;
        }

		#endregion
	}
}
