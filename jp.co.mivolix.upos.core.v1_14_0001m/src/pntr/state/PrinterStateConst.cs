namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// Status constants shared by the printer state classes. Several values are deliberately equal
	/// (PTR_STATE_OK, PTR_STATE_FALSE, PTR_STATE_ERROR_NONE and PTR_STATE_PAPER_OK are all 0), so a
	/// bare int cannot tell which group it came from. Check the group before comparing.
	/// </summary>
	public class PrinterStateConst
	{
		//------------------------------
		//	Status.PowerState (Integer)
		//------------------------------
		/// <summary> PowerState: Unknown state
		/// 
		/// Internal state
		/// 
		/// </summary>
		public const int PTR_STATE_UNKNOWN = - 1;
		
		/// <summary> Common: OK</summary>
		public const int PTR_STATE_OK = 0;
		
		/// <summary> Common: False</summary>
		public const int PTR_STATE_FALSE = 0;
		
		/// <summary> Common: True</summary>
		public const int PTR_STATE_TRUE = 1;
		
		/// <summary> Notification priority: CheckScanner</summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_CHECKSCANNER = 1;
		
		/// <summary> Notification priority: Printer</summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_PRINTER = 2;
		
		/// <summary> Notification priority: MICR</summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_MICR = 3;
		
		/// <summary> Notification priority: Other</summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_OTHER = 4;
		
		
		/// <summary> PowerState: On-line state
		/// 
		/// PTR_PS_UNKNOWN
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_READY = 0;
		
		/// <summary> PowerState: On-line state
		/// 
		/// PTR_PS_ONLINE
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_ONLINE = 2001;
		
		/// <summary> PowerState: Error state (power off)
		/// 
		/// PTR_PS_OFF
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_OFF = 2002;
		/// <summary>
		/// Each MIVOLIX_EX_ power code equals its PTR_STATE_POWER_ twin, so one value serves both
		/// as a state and as an extended error code. Change the two together.
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFF = 2002;
		/// <summary>
		/// This value lies outside the 2001 to 2004 power range.
		/// PrinterStatePropStruct.SetPowerState rejects it, so it can only be used as an extended
		/// error code.
		/// </summary>
		public const int MIVOLIX_EX_FAILURE = 111;
		
		/// <summary> PowerState: Error state (off-line / paper out (roll)。(Only in KP-EU200))
		/// 
		/// PTR_PS_OFFLINE
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_OFFLINE = 2003;
		/// <summary>
		/// Equal to PTR_STATE_POWER_OFFLINE (2003). Keep the two paired.
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFFLINE = 2003;
		
		/// <summary> PowerState: off-line / power off
		/// 
		/// PTR_PS_OFF_OFFLINE
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_OFF_OFFLINE = 2004;
		/// <summary>
		/// Equal to PTR_STATE_POWER_OFF_OFFLINE (2004), the upper bound of the range SetPowerState
		/// accepts. Adding a power code above it means widening that check.
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFF_OFFLINE = 2004;
		
		//---------------------------------------------------
		//	Status.PowerNotify (Integer) (uposOUT use only)
		//---------------------------------------------------
		/// <summary> PowerNotify: Defalut
		/// 
		/// PTR_PN_DISABLED
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_ON = 1;
		
		//------------------------------
		//	Status.ErrorState (Integer)
		//------------------------------
		/// <summary> ErrorState: No error condition
		/// 
		/// PTR_ES_NONE
		/// 
		/// </summary>
		public const int PTR_STATE_ERROR_NONE = 0;
		
		/// <summary> ErrorState: Cutter(s)
		/// 
		/// PTR_ES_CUTTER_ERROR
		/// 
		/// </summary>
		public const int PTR_STATE_ERROR_CUTTER = 5002;
		/// <summary>
		/// The error codes are ordered UNRECOVERABLE 5001, CUTTER 5002, MECHANICAL 5003,
		/// AUTO_RECOVERABLE 5004. SetErrorState accepts exactly 5001 to 5004 as a range, so new
		/// codes must stay inside it or the check must change.
		/// </summary>
		public const int MIVOLIX_EX_ERROR_CUTTER = 5002;
		
		/// <summary> ErrorState: Mechanical problem
		/// 
		/// PTR_ES_FAILURE
		/// 
		/// </summary>
		public const int PTR_STATE_ERROR_MECHANICAL = 5003;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_MECHANICAL (5003).
		/// </summary>
		public const int MIVOLIX_EX_ERROR_MECHANICAL = 5003;
		
		/// <summary> ErrorState: Auto recovery error (Prints and stops after recovery.)
		/// 
		/// PTR_ES_READY
		/// 
		/// </summary>
		public const int PTR_STATE_ERROR_AUTO_RECOVERABLE = 5004;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_AUTO_RECOVERABLE (5004), the upper bound of SetErrorState's
		/// range.
		/// </summary>
		public const int MIVOLIX_EX_ERROR_AUTO_RECOVERABLE = 5004;
		
		/// <summary> ErrorState: Unrecoverable error (Needs to confirm form.)
		/// 
		/// PTR_ES_FATAL
		/// 
		/// </summary>
		public const int PTR_STATE_ERROR_UNRECOVERABLE = 5001;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_UNRECOVERABLE (5001), the lower bound of SetErrorState's range,
		/// even though it is declared last.
		/// </summary>
		public const int MIVOLIX_EX_ERROR_UNRECOVERABLE = 5001;
		
		//------------------------------
		//	PaperState.PaperState (Integer)
		//------------------------------
		/// <summary> PaperState: Normal
		/// 
		/// PTR_PS_PAPER_OK
		/// 
		/// </summary>
		public const int PTR_STATE_PAPER_OK = 0;
		
		/// <summary> PaperState: Near end
		/// 
		/// PTR_PS_PAPER_NEAR_END
		/// 
		/// </summary>
		public const int PTR_STATE_PAPER_NEAR_END = 1;
		
		/// <summary> PaperState: Empty
		/// 
		/// PTR_PS_PAPER_EMPTY
		/// 
		/// </summary>
		public const int PTR_STATE_PAPER_EMPTY = 2;
		/// <summary>
		/// Extended codes for each station: journal 202, receipt 203, slip 204. These are separate
		/// from the shared paper state value 2.
		/// </summary>
		public const int MIVOLIX_EX_JRN_EMPTY = 202;
		public const int MIVOLIX_EX_REC_EMPTY = 203;
		public const int MIVOLIX_EX_SLP_EMPTY = 204;
		
		//------------------------------
		//	LineDisplayStatus.InkCartridge (Integer)
		//------------------------------
		/// <summary> InkCartridge: Normal
		/// 
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_OK = 0;
		
		/// <summary> InkCartridge: Near end
		/// 
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_NEAR_END = 1011;
		
		/// <summary> InkCartridge: Ink head cleaning
		/// 
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_CLEANING = 1012;
		/// <summary>
		/// Cartridge extended codes are grouped per station: journal 208 to 210, receipt 211 to
		/// 213, slip 214 to 216. Within each group the order is removed, empty, cleaning.
		/// </summary>
		public const int MIVOLIX_EX_JRN_HEAD_CLEANING = 210;
		public const int MIVOLIX_EX_REC_HEAD_CLEANING = 213;
		public const int MIVOLIX_EX_SLP_HEAD_CLEANING = 216;
		
		/// <summary> InkCartridge: Ink cartridge empty
		/// 
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_EMPTY = 1013;
		/// <summary>
		/// Per-station empty-cartridge codes, each 3 apart (209, 212, 215).
		/// </summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_EMPTY = 209;
		public const int MIVOLIX_EX_REC_CARTRIDGE_EMPTY = 212;
		public const int MIVOLIX_EX_SLP_CARTRIDGE_EMPTY = 215;
		
		/// <summary> InkCartridge: Ink cartridge removed
		/// 
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_REMOVE = 1014;
		/// <summary>
		/// Per-station removed-cartridge codes, each 3 apart (208, 211, 214).
		/// </summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_REMOVED = 208;
		public const int MIVOLIX_EX_REC_CARTRIDGE_REMOVED = 211;
		public const int MIVOLIX_EX_SLP_CARTRIDGE_REMOVED = 214;
		
		//---------------------------------------
		//	BatteryStatus.PowerSupplyState (Integer)
		//---------------------------------------
		/// <summary> PowerSupplyState: Printer used AC
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_SUPPLY_AC = 1015;
		
		/// <summary> PowerSupplyState: Printer used battery
		/// 
		/// </summary>
		public const int PTR_STATE_POWER_SUPPLY_BATTERY = 1016;
		
		
		//------------------------------
		//	BatteryStatus.BatteryPowerState (Integer)
		//------------------------------
		/// <summary> BatteryPowerState: Full
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_FULL = 0;
		
		/// <summary> BatteryPowerState: Close to middle state
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_NEAR_MIDDLE = 1210;
		
		/// <summary> BatteryPowerState: Middle state
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_MIDDLE = 1017;
		
		/// <summary> BatteryPowerState: Close to low power (Alert)
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_NEAR_LOW = 1211;
		
		/// <summary> BatteryPowerState: Low power
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_LOW = 1212;
		
		/// <summary> BatteryPowerState: Close to battery empty (Warning)
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_NEAR_EMPTY = 1018;
		
		/// <summary> BatteryPowerState: Close to power-off
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_CLOSE_EMPTY = 1019;
		
		
		//------------------------------
		//	BatteryStatus.BatteryRemoveState (Integer)
		//------------------------------
		/// <summary> BatteryRemoveState: Removed
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_REMOVED = 1020;
		
		/// <summary> BatteryRemoveState: Mounted
		/// 
		/// </summary>
		public const int PTR_STATE_BATTERY_MOUNTED = 1021;
		
		
		//------------------------------
		//	LabelState.PaperState (Integer)
		//------------------------------
		/// <summary> PaperState: Paper jam
		/// 
		/// MIVOLIX_EX_PAPER_JAM
		/// 
		/// </summary>
		public const int PTR_STATE_LABEL_JAM = 1022;
		/// <summary>
		/// Equal to PTR_STATE_LABEL_JAM (1022).
		/// </summary>
		public const int MIVOLIX_EX_STATE_LABEL_JAM = 1022;
		
		/// <summary> PaperState: Backing paper takeup error
		/// 
		/// </summary>
		public const int PTR_STATE_LABEL_REMOVAL = 1023;
		/// <summary>
		/// Equal to PTR_STATE_LABEL_REMOVAL (1023).
		/// </summary>
		public const int MIVOLIX_EX_STATE_LABEL_REMOVAL = 1023;
		
		/// <summary> PaperState: Waiting for the "Feed" button to be pressed.
		/// 
		/// </summary>
		public const int PTR_STATE_BUTTON_OPERATION = 1024;
		/// <summary>
		/// Equal to PTR_STATE_BUTTON_OPERATION (1024).
		/// </summary>
		public const int MIVOLIX_EX_STATE_BUTTON_OPERATION = 1024;
		
		//------------------------------
		//	LabelState.Peeler (Integer)
		//------------------------------
		/// <summary> Peeler: The backing paper is takenup.
		/// 
		/// </summary>
		public const int PTR_STATE_PEELER_OK = 1025;
		
		/// <summary> Peeler: The backing paper is empty.
		/// 
		/// </summary>
		public const int PTR_STATE_PEELER_EMPTY = 1026;
		
		/// <summary> Peeler: Waiting for the label paper to be peeled from
		/// 		  the backing paper by operator.
		/// 
		/// </summary>
		public const int PTR_STATE_LABEL_REMOVE_BUTTON = 1027;
		
		
		//-------------------------------------------
		// MIVOLIX Unique Mode (Integer) (uposOUT Use Only)
		//-------------------------------------------
		/// <summary> JournalState.CurrentMode: Unknown mode</summary>
		public const int PTR_STATE_UNKNOWN_MODE = - 1;
		
		/// <summary> JournalState.CurrentMode: NoselectMode</summary>
		public const int PTR_STATE_UNSELECTED_MODE = 1100;
		
		/// <summary> JournalState.CurrentMode: Another mode</summary>
		public const int PTR_STATE_ANOTHER_MODE = 1101;
		
		/// <summary> JournalState.CurrentMode: Slip waiting insertion mode </summary>
		public const int PTR_STATE_SLIP_WAIT_INSERTION_MODE = 1110;
		
		/// <summary> JournalState.CurrentMode: Slip inserted mode </summary>
		public const int PTR_STATE_SLIP_INSERTED_MODE = 1111;
		
		/// <summary> JournalState.CurrentMode: Slip loading mode </summary>
		public const int PTR_STATE_SLIP_LOADING_MODE = 1112;
		
		/// <summary> JournalState.CurrentMode: Slip selected mode </summary>
		public const int PTR_STATE_SLIP_SELECTED_MODE = 1113;
		
		/// <summary> JournalState.CurrentMode: Slip eject mode </summary>
		public const int PTR_STATE_SLIP_EJECT_MODE = 1114;
		
		/// <summary> JournalState.CurrentMode: Slip waiting removal mode </summary>
		public const int PTR_STATE_SLIP_WAITING_REMOVAL_MODE = 1115;
		
		/// <summary> JournalState.CurrentMode: Slip changing slip side mode </summary>
		public const int PTR_STATE_SLIP_CHANGING_SIDE_MODE = 1116;
		
		/// <summary> JournalState.CurrentMode: MICR waiting insertion mode </summary>
		public const int PTR_STATE_MICR_WAIT_INSERTION_MODE = 1120;
		
		/// <summary> JournalState.CurrentMode: MICR inserted mode </summary>
		public const int PTR_STATE_MICR_INSERTED_MODE = 1121;
		
		/// <summary> JournalState.CurrentMode: MICR Initialize mode </summary>
		public const int PTR_STATE_MICR_INITIALIZE_MODE = 1122;
		
		/// <summary> JournalState.CurrentMode: MICR selected mode </summary>
		public const int PTR_STATE_MICR_SELECTED_MODE = 1123;
		
		/// <summary> JournalState.CurrentMode: MICR validate print mode </summary>
		public const int PTR_STATE_MICR_VALIDATE_PRINT_MODE = 1124;
		
		/// <summary> JournalState.CurrentMode: MICR Eject mode </summary>
		public const int PTR_STATE_MICR_EJECT_MODE = 1125;
		
		/// <summary> JournalState.CurrentMode: MICR waiting removal mode </summary>
		public const int PTR_STATE_MICR_WAITING_REMOVAL_MODE = 1126;
		
		/// <summary> JournalState.CurrentMode: Check waiting insertion mode </summary>
		public const int PTR_STATE_CHECK_WAIT_INSERTION_MODE = 1130;
		
		/// <summary> JournalState.CurrentMode: Check inserted mode </summary>
		public const int PTR_STATE_CHECK_INSERTED_MODE = 1131;
		
		/// <summary> JournalState.CurrentMode: Check selected mode </summary>
		public const int PTR_STATE_CHECK_SELECTED_MODE = 1132;
		
		/// <summary> JournalState.CurrentMode: Check prescan mode </summary>
		public const int PTR_STATE_CHECK_PRESCAN_MODE = 1133;
		
		/// <summary> JournalState.CurrentMode: Check eject mode </summary>
		public const int PTR_STATE_CHECK_EJECT_MODE = 1134;
		
		/// <summary> JournalState.CurrentMode: Check waiting removal mode </summary>
		public const int PTR_STATE_CHECK_WAITING_REMOVAL_MODE = 1135;
		
		/// <summary> Slip.Sheet internal state definition (Integer) (2001v120 ADD Start)
		///		 OPOS CCO defined MIVOLIX_STATE_STATION_OFFLINE
		/// </summary>
		public const int MIVOLIX_STATE_STATION_OFFLINE = 1136;
		
		/// <summary> ErrorStringEx: Station offline</summary>
		public const int MIVOLIX_EX_STATION_OFFLINE = 1137;
		
		/// <summary> slip station 1</summary>
		public const int PTR_STATE_SLIP_SIDE1 = 1;
		/// <summary> slip station 2</summary>
		public const int PTR_STATE_SLIP_SIDE2 = 2;
		/// <summary> slip paper empty</summary>
		public const int PTR_STATE_SLIP_PAPER_EMPTY = 3;
		/// <summary> slip no sensor</summary>
		public const int PTR_STATE_SLIP_NO_SENSOR = 4;
		/// <summary> slip paper pulled out</summary>
		public const int PTR_STATE_SLIP_PAPER_PULLOUT = 5;
		
		
		//----------------------------------------------
		//	Status.InsertingState (int) (uposOUT use only)
		//----------------------------------------------
		/// <summary> InsertingState (TM-H6000III only) : Not inserted
		/// 
		/// </summary>
		public const int PTR_STATE_CHECK_CHECK_MODE = 1;
		
		/// <summary> InsertingState (TM-H6000III only) : During reading
		/// 
		/// </summary>
		public const int PTR_STATE_CHECK_CARD_MODE = 2;
		
		/// <summary> FformInserted.InsertedState : Insertion has begun</summary>
		public const int PTR_STATE_FORM_BEGIN_INSERTION = 1;
		
		/// <summary> FformInserted.InsertedState : Insertion has end</summary>
		public const int PTR_STATE_FORM_END_INSERTION = 2;
		
		/// <summary> FormRemoved.RemovedState : Removal has begun</summary>
		public const int PTR_STATE_FORM_BEGIN_REMOVAL = 3;
		
		/// <summary> FormRemoved.RemovedState : Removal has end</summary>
		public const int PTR_STATE_FORM_END_REMOVAL = 4;
		
		/// <summary> FormChanging.PrintSide : Change print side</summary>
		public const int PTR_STATE_FORM_CHANGE_PRINT_SIDE = 5;
		
		/// <summary> FormBitmap.Bitmap (bitmap has changed)</summary>
		public const int PTR_STATE_FORM_SET_BITMAP = 6;
		
		
		//------------------------------
		//	FirmwareUpdateNotification.UpdaterOperationState (int) (uposOUT use only)
		//------------------------------
		/// <summary> Updater operation status notification type: None</summary>
		public const int PTR_STATE_NOTIFY_NONE = 0;
		
		/// <summary> Updater operation status notification type: Power</summary>
		public const int PTR_STATE_NOTIFY_POWER = 1;
		
		/// <summary> Updater operation status notification type: Cartrige</summary>
		public const int PTR_STATE_NOTIFY_CARTRIDGE = 2;
		
		/// <summary> Updater operation status notification type: Battery</summary>
		public const int PTR_STATE_NOTIFY_BATTERY = 4;
		
		/// <summary> Updater operation status notification type: Cover</summary>
		public const int PTR_STATE_NOTIFY_COVER = 8;
		
		/// <summary> Updater operation status notification type: Paper</summary>
		public const int PTR_STATE_NOTIFY_PAPER = 16;
		
		/// <summary> Updater operation status notification type: Surface</summary>
		public const int PTR_STATE_NOTIFY_SLIP_SIDE = 32;
		
		/// <summary> Updater operation status notification type: Slip print completion</summary>
		public const int PTR_STATE_NOTIFY_SLIP_PULLOUT = 64;
		
		/// <summary> Updater operation status notification type: Error</summary>
		public const int PTR_STATE_NOTIFY_ERROR = 128;
		
		/// <summary> Updater operation status notification type: Label</summary>
		public const int PTR_STATE_NOTIFY_LABEL = 256;
		
		/// <summary> Extended information of error states. J line use only </summary>
		//------------------------------
		//	Status.ErrorStringEx (Integer)
		//------------------------------
		/// <summary> ErrorStringEx: InvailtMode </summary>
		public const int MIVOLIX_EX_INVALID_MODE = 1;
		
		/// <summary> ErrorStringEx: SlipUnprintable </summary>
		public const int MIVOLIX_EX_SLIP_UNPRINTABLE = 2;
		
		/// <summary> ErrorStringEx: SlipBusy </summary>
		public const int MIVOLIX_EX_SLIP_BUSY = 3;
		
		/// <summary> ErrorStringEx: The printer seems to be offline"S,B,H" (Power OFF or cable is unconnected)</summary>
		public const int MIVOLIX_EX_ASB_OFFLINE = 0;
		
		/// <summary> ErrorStringEx: PrinterStateErrorStringConst.ERROR_STR_STATE_CLEAR</summary>
		public const int MIVOLIX_EX_CLEAR = 5011;
		
		/// <summary> ErrorStringEx: PrinterStateErrorStringConst.ERROR_STR_NO_ASB</summary>
		public const int MIVOLIX_EX_INIT = 5010;
		
		/// <summary> ErrorStringEx: PrinterStateErrorStringConst.ERROR_STR_FIRMWARE_UPDATING</summary>
		public const int MIVOLIX_EX_FIRMWARE_UPDATING = 5013;
		
		/// <summary> ErrorStringEx: PrinterStateErrorStringConst.ERROR_STR_FIRMWARE_PROCESS</summary>
		public const int MIVOLIX_EX_FIRMWARE_PROCESS = 5014;
		
		/// <summary> ErrorStringEx: Replace this error code with PrinterStateErrorStringConst.ERROR_STR_UNRECOVERABLE</summary>
		public const int MIVOLIX_EX_PECULIAR = - 1;
		
		/// <summary> ErrorStringEx: PrinterStateErrorStringConst.ERROR_STR_UNRECOVERABLE
		/// NotUseRecover</summary>
		public const int MIVOLIX_EX_UNKNOWN = - 2;
		
		
		//------------------------------
		//	SendEvent (Integer) (TR-H6000Ⅲ use only)
		//------------------------------
		/// <summary> Printer status notification</summary>
		public const int PTR_STATE_EVENT_STATUSUPDATE = 1;
		
		/// <summary> Notification of printer-specific status</summary>
		public const int PTR_STATE_EVENT_SPECIFICS = 2;
		
		/// <summary> Error Status</summary>
		public const int PTR_STATE_EVENT_ERROR = 3;
		
		/// <summary> Event occurrence notification related to label control commands,</summary>
		public const int PTR_STATE_EVENT_LABEL = 4;
		
		//------------------------------
		//	InkCartridge (Integer)
		//------------------------------
		/// <summary> InkCartridge 1st</summary>
		public const int PTR_STATE_INK_CARTRIDGE_1ST = 0;
		/// <summary> InkCartridge 2nd(K)</summary>
		public const int PTR_STATE_INK_CARTRIDGE_2ND = 1;
		/// <summary> InkCartridge 3rd</summary>
		public const int PTR_STATE_INK_CARTRIDGE_3RD = 2;
		/// <summary> InkCartridge 4th</summary>
		public const int PTR_STATE_INK_CARTRIDGE_4TH = 3;
		/// <summary> InkCartridge 5th</summary>
		public const int PTR_STATE_INK_CARTRIDGE_5TH = 4;
		/// <summary> InkCartridge 6th</summary>
		public const int PTR_STATE_INK_CARTRIDGE_6TH = 5;
		/// <summary> InkCartridge 7th</summary>
		public const int PTR_STATE_INK_CARTRIDGE_7TH = 6;
		/// <summary> InkCartridge 8th</summary>
		public const int PTR_STATE_INK_CARTRIDGE_8TH = 7;
		/// <summary> InkCartridge 9th</summary>
		public const int PTR_STATE_INK_CARTRIDGE_9TH = 8;
		/// <summary> InkCartridge Max</summary>
		public const int PTR_STATE_INK_CARTRIDGE_MAX = 9;
		
		//------------------------------
		//	PowerReporting (int)
		//------------------------------
		/// <summary> Not report power supply</summary>
		public const int PTR_STATE_POWER_REPORTING_NONE = 0;
		/// <summary> Report power supply because of can-dispense mode</summary>
		public const int PTR_STATE_POWER_REPORTING_STANDARD = 1;
		/// <summary> Report power supply all time</summary>
		public const int PTR_STATE_POWER_REPORTING_ADVANCED = 2;
		
		//------------------------------
		//	BatteryMode (int)
		//------------------------------
		/// <summary> Only 1st battery is valid.</summary>
		public const int PTR_STATE_BATTERY_MODE_MODE1 = 0;
		/// <summary> Both of 1st and 2nd hattery are valid.</summary>
		public const int PTR_STATE_BATTERY_MODE_MODE2 = 1;
	}
}
