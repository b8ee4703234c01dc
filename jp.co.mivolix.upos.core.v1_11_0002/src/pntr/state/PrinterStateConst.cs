namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary>
	/// Fixed message texts for each printer state. Callers compare and show them exactly as
	/// written, so edits to a string change what users see.
	/// </summary>
	public class PrinterStateErrorStringConst
	{
		// "Statusupdateevent"
		public const System.String ERROR_STR_POWER_OFF = "The power supply of the device is off.";
		/// <summary>
		/// Used for the plain offline state. The combined off-or-offline case has its own text
		/// further down.
		/// </summary>
		public const System.String ERROR_STR_OFFLINE = "The device is offline.";
		public const System.String ERROR_STR_COVER_OPEN = "The cover is open.";
		public const System.String ERROR_STR_PAPER_FEED = "Under paper feeding.";
		public const System.String ERROR_STR_AUTO_RECOVERABLE = "Auto-recoverable error.";
		public const System.String ERROR_STR_CUTTER = "Cutter error.";
		public const System.String ERROR_STR_MECHANICAL = "Mechanical error.";
		public const System.String ERROR_STR_UNRECOVERABLE = "Unrecoverble error.";
		public const System.String ERROR_STR_INK_CARTRIDGE_CLEANING = "Ink head is under cleaning.";
		public const System.String ERROR_STR_INK_CARTRIDGE_EMPTY = "Replace Ink cartridge.";
		public const System.String ERROR_STR_INK_CARTRIDGE_REMOVE = "Ink cartridge is not mounted.";
		public const System.String ERROR_STR_JRN_EMPTY = "Out of journal form.";
		public const System.String ERROR_STR_REC_EMPTY = "Out of receipt form.";
		public const System.String ERROR_STR_SLP_EMPTY = "Out of slip form";
		public const System.String ERROR_STR_ROLL_MODE = "Roll paper is selected.";
		public const System.String ERROR_STR_SLIP_MODE = "Slip mode is selected.";
		public const System.String ERROR_STR_VALIDATION_MODE = "Validation mode is selected.";
		public const System.String ERROR_STR_UNSLIP_MODE = "Slip mode is not selected.";
		public const System.String ERROR_STR_MICR_MODE = "Under MICR mode operation.";
		public const System.String ERROR_STR_CHECK_MODE = "Under CheckScanner mode operation.";
		public const System.String ERROR_STR_CHANGE_MODE = "Switching the print side.";
		public const System.String ERROR_STR_TRANSMIT_ERROR = "An Error occured while transmitting data";
		public const System.String ERROR_STR_NOT_INSERT_FORM = "Slip form is not inserted.";
		public const System.String ERROR_STR_NOT_INSERT_CHECK = "Check paper is not inserted.";
		public const System.String ERROR_STR_NOT_INSERT_CARD = "Card is not inserted.";
		public const System.String ERROR_STR_INSERT_MODE = "Waiting for the completion of a form insertion.";
		public const System.String ERROR_STR_REMOVE_MODE = "Waiting for the completion of a form removal.";
		public const System.String ERROR_STR_INSERT_SLIP_MODE = "Waiting for the completion of a slip form insertion.";
		public const System.String ERROR_STR_INSERT_MICR_MODE = "Waiting for the completion of a form insertion for MICR operation.";
		public const System.String ERROR_STR_INSERT_CHECK_MODE = "Waiting for the completion of a check paper insertion.";
		public const System.String ERROR_STR_INSERT_CARD_MODE = "Waiting for the completion of a card insertion.";
		public const System.String ERROR_STR_REMOVE_SLIP_MODE = "Waiting for the completion of a slip form removal.";
		public const System.String ERROR_STR_REMOVE_MICR_MODE = "Waiting for the completion of a form removal for MICR operation.";
		public const System.String ERROR_STR_REMOVE_CHECK_MODE = "Waiting for the completion of a check paper removal.";
		public const System.String ERROR_STR_REMOVE_CARD_MODE = "Waiting for the completion of a card removal.";
		public const System.String ERROR_STR_ASYNC_MODE = "Under asynchronous output.";
		public const System.String ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";
		public const System.String ERROR_STR_NO_ASB = "ASB had not been acquired.";
		public const System.String ERROR_STR_INIT_PRINTER = "The printer is currently being initialized.";
		public const System.String ERROR_STR_LABEL_REMOVAL = "Waiting for the label form removal.";
		public const System.String ERROR_STR_LABEL_JAM = "The printer is jammed with a label form";
		public const System.String ERROR_STR_BUTTON_OPERATION = "Waiting for the \"Feed\" button to be pressed.";
		public const System.String ERROR_STR_REMOVE_BUTTON = "Waiting for the label form removal and \"Feed\" button to be pressed.";
		/// <summary>
		/// Matches the combined state PTR_STATE_POWER_OFF_OFFLINE (2004), not power off or offline
		/// on its own.
		/// </summary>
		public const System.String ERROR_STR_POWER_OFF_OFFLINE = "The power supply of the printer is off or the printer is offline.";
		public const System.String ERROR_STR_FIRMWARE_UPDATING = "Rewriting the firmware.";
		public const System.String ERROR_STR_FIRMWARE_PROCESS = "The printer is executing firmware process.";
	}
	
	/// <summary> Class that defines a constant for the Printer State </summary>
	public class PrinterStateConst
	{
		//--------------------------------------------------------------------------------
		//  Constant declaration
		//--------------------------------------------------------------------------------
		public const int PTR_STATE_UNKNOWN = - 1;
		
		// State and Error
		public const int PTR_STATE_OK = 0;
		/// <summary>
		/// OK and FALSE share the value 0. A check against one of them also matches the other.
		/// </summary>
		public const int PTR_STATE_FALSE = 0;
		public const int PTR_STATE_TRUE = 1;
		
		/// <summary>
		/// Priority values 1 to 4 that pick which device type's state is reported. The numbers are
		/// distinct, so a new entry must not reuse one of them.
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_CHECKSCANNER = 1;
		public const int PTR_STATE_NOTIFY_PRIORITY_PRINTER = 2;
		public const int PTR_STATE_NOTIFY_PRIORITY_MICR = 3;
		public const int PTR_STATE_NOTIFY_PRIORITY_OTHER = 4;
		
		// Power off
		
		/// <summary> The power state is on-line   </summary>
		public const int PTR_STATE_POWER_READY = 0;
		
		
		/// <summary> Constant for Power Supply Online  (POS_PS_ONLINE) </summary>
		public const int PTR_STATE_POWER_ONLINE = 2001;
		
		/// <summary> Constant for Power Supply Off  (POS_PS_OFF) </summary>
		public const int PTR_STATE_POWER_OFF = 2002;
		/// <summary>
		/// Keeps the same number as PTR_STATE_POWER_OFF (2002), so either name can be compared
		/// against one stored value. The pairs below follow the same rule.
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFF = 2002;
		// Extended error constant for failure (1.11)
		public const int MIVOLIX_EX_FAILURE = 1 + 110; //Failure error (1.11)
		
		/// <summary> Constant for Power Supply Off Line  (POS_PS_OFFLINE) </summary>
		public const int PTR_STATE_POWER_OFFLINE = 2003;
		/// <summary>
		/// Equal to PTR_STATE_POWER_OFFLINE (2003).
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFFLINE = 2003;
		
		/// <summary> Constant for Power Supply Off or Off Line  (POS_PS_OFF_OFFLINE) </summary>
		public const int PTR_STATE_POWER_OFF_OFFLINE = 2004;
		/// <summary>
		/// Equal to PTR_STATE_POWER_OFF_OFFLINE (2004).
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFF_OFFLINE = 2004;
		
		// State of Power Supply
		
		/// <summary> Constant for Power Supply On </summary>
		public const int PTR_STATE_POWER_ON = 1;
		
		// PrinterStateConstError
		
		/// <summary> The error state of the device is no error  </summary>
		public const int PTR_STATE_ERROR_NONE = 0;
		
		/// <summary> The error state of the device is cutter error  </summary>
		public const int PTR_STATE_ERROR_CUTTER = 5002;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_CUTTER (5002). The error group runs from 5001 (unrecoverable)
		/// to 5004 (auto-recoverable), and it is not in the order the constants are declared.
		/// </summary>
		public const int MIVOLIX_EX_ERROR_CUTTER = 5002;
		
		/// <summary> The error state of the device is mechanical. (POS_ES_MECHANICAL) </summary>
		public const int PTR_STATE_ERROR_MECHANICAL = 5003;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_MECHANICAL (5003).
		/// </summary>
		public const int MIVOLIX_EX_ERROR_MECHANICAL = 5003;
		
		/// <summary> The error state of the device is restorable  </summary>
		public const int PTR_STATE_ERROR_AUTO_RECOVERABLE = 5004;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_AUTO_RECOVERABLE (5004).
		/// </summary>
		public const int MIVOLIX_EX_ERROR_AUTO_RECOVERABLE = 5004;
		
		/// <summary> The error state of the device is unrecoverable  </summary>
		public const int PTR_STATE_ERROR_UNRECOVERABLE = 5001;
		/// <summary>
		/// Equal to PTR_STATE_ERROR_UNRECOVERABLE (5001).
		/// </summary>
		public const int MIVOLIX_EX_ERROR_UNRECOVERABLE = 5001;
		
		// PrinterStatePaper
		
		/// <summary> The paper state is Normal  </summary>
		public const int PTR_STATE_PAPER_OK = 0;
		
		/// <summary> The paper state is Near End  </summary>
		public const int PTR_STATE_PAPER_NEAR_END = 1;
		
		
		/// <summary> The paper state is Empty </summary>
		public const int PTR_STATE_PAPER_EMPTY = 2;
		
		// Constant for StatusUpdateEvents
		
		/// <summary> Constant for PTR_ESS_JRNEMPTY StatusUpdateEvents state  (POS_SUE_JRN_EMPTY) </summary>
		public const int MIVOLIX_EX_JRN_EMPTY = 202;
		
		/// <summary> Constant for PTR_ESS_RECEMPTY StatusUpdateEvents state  (POS_SUE_REC_EMPTY) </summary>
		public const int MIVOLIX_EX_REC_EMPTY = 203;
		
		/// <summary> Constant for PTR_ESS_SLPEMPTY StatusUpdateEvents state  (POS_SUE_SLP_EMPTY) </summary>
		public const int MIVOLIX_EX_SLP_EMPTY = 204;
		
		// Printer InkCartridge Status
		
		/// <summary> The state cartridge of the printer is OK  </summary>
		public const int PTR_STATE_INK_CARTRIDGE_OK = 0;
		
		// 1.1.1.5 Addition:Addition of Ink cartridge near-end statuse
		/// <summary> The state cartridge of the printer is Ink Nearend   </summary>
		public const int PTR_STATE_INK_CARTRIDGE_NEAR_END = 1 + 1010;
		
		/// <summary> The state cartridge of the printer is Under clearning </summary>
		public const int PTR_STATE_INK_CARTRIDGE_CLEANING = 1 + 1011;
		/// <summary>
		/// Evaluates to 210. The journal, receipt and slip head-cleaning codes are 210, 213 and
		/// 216, each 3 apart.
		/// </summary>
		public const int MIVOLIX_EX_JRN_HEAD_CLEANING = 1 + 209;
		/// <summary>
		/// Evaluates to 213.
		/// </summary>
		public const int MIVOLIX_EX_REC_HEAD_CLEANING = 1 + 212;
		/// <summary>
		/// Evaluates to 216.
		/// </summary>
		public const int MIVOLIX_EX_SLP_HEAD_CLEANING = 1 + 215;
		
		/// <summary> The state cartridge of the printer is empty  </summary>
		public const int PTR_STATE_INK_CARTRIDGE_EMPTY = 1 + 1012;
		
		/// <summary>
		/// Evaluates to 209. The cartridge-empty codes are 209, 212 and 215, one below the matching
		/// head-cleaning code.
		/// </summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_EMPTY = 1 + 208;
		/// <summary>
		/// Evaluates to 212.
		/// </summary>
		public const int MIVOLIX_EX_REC_CARTRIDGE_EMPTY = 1 + 211;
		/// <summary>
		/// Evaluates to 215.
		/// </summary>
		public const int MIVOLIX_EX_SLP_CARTRIDGE_EMPTY = 1 + 214;
		
		/// <summary> The state cartridge of the printer is removed  </summary>
		public const int PTR_STATE_INK_CARTRIDGE_REMOVE = 1 + 1013;
		/// <summary>
		/// Evaluates to 208. The cartridge-removed codes are 208, 211 and 214, so each station owns
		/// a block of three numbers: removed, empty, then cleaning.
		/// </summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_REMOVED = 1+207;
		/// <summary>
		/// Evaluates to 211.
		/// </summary>
		public const int MIVOLIX_EX_REC_CARTRIDGE_REMOVED = 1+210;
		/// <summary>
		/// Evaluates to 214.
		/// </summary>
		public const int MIVOLIX_EX_SLP_CARTRIDGE_REMOVED = 1 + 213;
		
		
		// Printer PowerSupply Statuse
		
		/// <summary> The power source of the printer is AC </summary>
		public const int PTR_STATE_POWER_SUPPLY_AC = 1 + 1014;
		
		/// <summary> The power source of the printer is Battery. </summary>
		public const int PTR_STATE_POWER_SUPPLY_BATTERY = 1 + 1015;
		
		// Printer Battery Status
		
		/// <summary> The power source of the printer is state that have a sufficient battery. </summary>
		public const int PTR_STATE_BATTERY_FULL = 0;
		
		/// <summary> The power source of the printer is state that have a half battery. </summary>
		public const int PTR_STATE_BATTERY_MIDDLE = 1 + 1016;
		
		/// <summary> The power source of the printer is state that a decreasing battery. Near Empty status. </summary>
		public const int PTR_STATE_BATTERY_NEAR_EMPTY = 1 + 1017;
		
		/// <summary> The power source of the printer is state that almost no battery. Close to Empty status. </summary>
		public const int PTR_STATE_BATTERY_CLOSE_EMPTY = 1 + 1018;
		
		/// <summary> The power source of the printer is Battery is removed.</summary>
		public const int PTR_STATE_BATTERY_REMOVED = 1 + 1019;
		
		/// <summary> The power source of the printer is Battery is Mounted.    </summary>
		public const int PTR_STATE_BATTERY_MOUNTED = 1 + 1020;
		
		// Printer Label Status
		// 
		// BOF MIVOLIX Label printer *********************************************
		
		/// <summary> The state label of printer is jammed with a label form  </summary>
		public const int PTR_STATE_LABEL_JAM = 1 + 1021;
		
		// Jam error constant addition (1.11)
		public const int MIVOLIX_EX_STATE_LABEL_JAM = 1 + 1021;
		
		/// <summary> The state label of printer is waiting for the label form removal  </summary>
		public const int PTR_STATE_LABEL_REMOVAL = 1023;
		
		// Label Return error constant addition (1.11)
		public const int MIVOLIX_EX_STATE_LABEL_REMOVAL = 1 + 1022;
		
		/// <summary> The state label of printer is waiting for the feed button  </summary>
		public const int PTR_STATE_BUTTON_OPERATION = 1024;
		
		//Feed error constant addition (1.11)
		public const int MIVOLIX_EX_STATE_BUTTON_OPERATION = 1 + 1023;
		
		/// <summary> The label peeler state is normal  </summary>
		public const int PTR_STATE_PEELER_OK = 1025;
		
		/// <summary> The label peeler state is empty  </summary>
		public const int PTR_STATE_PEELER_EMPTY = 1+1025;
		
		/// <summary> Waiting for the label form removal and feed button is pressed.  </summary>
		public const int PTR_STATE_LABEL_REMOVE_BUTTON = 1 + 1026;
		
		// EOF MIVOLIX Label printer *********************************************
		
		
		// PrinterStateSpecifics
		
		/// <summary> The state operating mode for the printer is unknown. </summary>
		public const int PTR_STATE_UNKNOWN_MODE = - 1;
		
		
		/// <summary> The state operating mode for the printer is not selected. </summary>
		public const int PTR_STATE_UNSELECTED_MODE = 1023 + 77;
		
		// MIVOLIX extension 2004.06.24 Start
		// Madification of error code
		/// <summary> The state of the printer's operating mode is selecting another mode. </summary>
		public const int PTR_STATE_ANOTHER_MODE = 1099 + 2;
		// MIVOLIX extension 2004.06.24 End
		
		// MSR, ValidationDevice mode
		
		/// <summary> The state of the printer's operating mode is waiting for sheet setting.  </summary>
		public const int PTR_STATE_SLIP_WAIT_INSERTION_MODE = 1100 + 10;
		
		/// <summary> The state of the printer's operating mode is inserted sheet.  </summary>
		public const int PTR_STATE_SLIP_INSERTED_MODE = 1100 + 11;
		
		/// <summary> The state of the printer's operating mode is feeding a sheet.  </summary>
		public const int PTR_STATE_SLIP_LOADING_MODE = 1100 + 12;
		
		/// <summary> The state of the printer's operating mode is selecting a mode.  </summary>
		public const int PTR_STATE_SLIP_SELECTED_MODE = 1100 + 13;
		
		/// <summary> The state of the printer's operating mode is discharging sheet. </summary>
		public const int PTR_STATE_SLIP_EJECT_MODE = 1100 + 14;
		
		/// <summary> The state of the printer's operating mode is waiting for deviating sheet.  </summary>
		public const int PTR_STATE_SLIP_WAITING_REMOVAL_MODE = 1100 + 15;
		
		/// <summary> The state of the printer's operating mode is changing the print side. </summary>
		public const int PTR_STATE_SLIP_CHANGING_SIDE_MODE = 1100 + 16;
		
		// available only on MICR mode
		
		/// <summary> The state of the printer's operating mode is waiting for sheet setting.  </summary>
		public const int PTR_STATE_MICR_WAIT_INSERTION_MODE = 1100 + 20;
		
		/// <summary> The state of the printer's operating mode is inserted sheet.  </summary>
		public const int PTR_STATE_MICR_INSERTED_MODE = 1100 + 21;
		
		/// <summary> The state of the printer's operating mode is initializing.  </summary>
		public const int PTR_STATE_MICR_INITIALIZE_MODE = 1100 + 22;
		
		/// <summary> The state of the printer's operating mode is selecting a mode. </summary>
		public const int PTR_STATE_MICR_SELECTED_MODE = 1100 + 23;
		
		
		/// <summary> The state of the printer's operating mode is printing for validation.  </summary>
		public const int PTR_STATE_MICR_VALIDATE_PRINT_MODE = 1100 + 24;
		
		/// <summary> The state of the printer's operating mode is discharging sheet.  </summary>
		public const int PTR_STATE_MICR_EJECT_MODE = 1100 + 25;
		
		/// <summary> The state of the printer's operating mode is waiting for deviating sheet.  </summary>
		public const int PTR_STATE_MICR_WAITING_REMOVAL_MODE = 1100 + 26;
		
		// Check Scanner mode
		
		/// <summary> The state of the printer's operating mode is waiting for sheet setting.  </summary>
		public const int PTR_STATE_CHECK_WAIT_INSERTION_MODE = 1100 + 30;
		
		/// <summary> The state of the printer's operating mode is inserted sheet.  </summary>
		public const int PTR_STATE_CHECK_INSERTED_MODE = 1100 + 31;
		
		/// <summary> The state of the printer's operating mode is selecting a mode. </summary>
		public const int PTR_STATE_CHECK_SELECTED_MODE = 1100 + 32;
		
		/// <summary>  The state of the printer's operating mode is pre-scanning.  </summary>
		public const int PTR_STATE_CHECK_PRESCAN_MODE = 1100 + 33;
		
		/// <summary> The state of the printer's operating mode is discharging sheet.  </summary>
		public const int PTR_STATE_CHECK_EJECT_MODE = 1100 + 34;
		
		/// <summary> The state of the printer's operating mode is waiting for deviating sheet.  </summary>
		public const int PTR_STATE_CHECK_WAITING_REMOVAL_MODE = 1100 + 35;
		
		//Mivolix Extended State Constant
		// When the Type-B driver supports ClaimCheckScanner.succeeded in Claim, and
		// State enqueue the value of this constant at the time
		/// <summary> The state of the printer's in wating for online. </summary>
		
		public const int MIVOLIX_STATE_STATION_OFFLINE = 1136;
		/// <summary>
		/// One above MIVOLIX_STATE_STATION_OFFLINE (1136 and 1137). The two values must stay
		/// different so that the state and the extended code can be told apart.
		/// </summary>
		public const int MIVOLIX_EX_STATION_OFFLINE = 1137;
		
		// Printer Slip stayte
		
		/// <summary> Get the print position of sheet side 1.  </summary>
		public const int PTR_STATE_SLIP_SIDE1 = 1;
		
		/// <summary> Get the print position of sheet side 2.  </summary>
		public const int PTR_STATE_SLIP_SIDE2 = 2;
		
		/// <summary> Get the state that empty sheet for slip.  </summary>
		public const int PTR_STATE_SLIP_PAPER_EMPTY = 3;
		
		/// <summary> Get the state that unidentified sheet for slip.  </summary>
		public const int PTR_STATE_SLIP_NO_SENSOR = 4;
		
		/// <summary> Get the state that sheet for slip is pulled out.  </summary>
		public const int PTR_STATE_SLIP_PAPER_PULLOUT = 5;
		
		// Printer CheckScaner mode
		
		/// <summary> The check scanner operates in check reading mode  </summary>
		public const int PTR_STATE_CHECK_CHECK_MODE = 1;
		/// <summary> The check scanner operates in card reading mode  </summary>
		public const int PTR_STATE_CHECK_CARD_MODE = 2;
		
		// Form create
		
		/// <summary> Create a form is about to start.  ( correspond to  JavaPOS  OPOS_PTR_FORM_BEGIN_INSERTION)</summary>
		public const int PTR_STATE_FORM_BEGIN_INSERTION = 1;
		
		
		/// <summary> Create a form has been completed.  ( correspond to  JavaPOS  OPOS_PTR_FORM_END_INSERTION)</summary>
		public const int PTR_STATE_FORM_END_INSERTION = 2;
		
		/// <summary> State has started to remove the the form. ( correspond to  JavaPOS  OPOS_PTR_FORM_BEGIN_REMOVAL)</summary>
		public const int PTR_STATE_FORM_BEGIN_REMOVAL = 3;
		
		/// <summary> Removal of form state was completed. ( correspond to  JavaPOS  OPOS_PTR_FORM_END_REMOVAL)</summary>
		public const int PTR_STATE_FORM_END_REMOVAL = 4;
		
		/// <summary> Mivolix to print side's of form is unprinted. (Developed by MIVOLIX)</summary>
		public const int PTR_STATE_FORM_CHANGE_PRINT_SIDE = 5;
		
		/// <summary> Mivolix to set bitmap is completed. (Developed by MIVOLIX)</summary>
		public const int PTR_STATE_FORM_SET_BITMAP = 6;

		// NotifyState
		
		/// <summary> The notify state of printer is none. </summary>
		public const int PTR_STATE_NOTIFY_NONE = 0;
		
		/// <summary> The right of notify event of printer is power state. </summary>
		public const int PTR_STATE_NOTIFY_POWER = 1;
		
		/// <summary> The right of notify event of printer is cartridge state. </summary>
		public const int PTR_STATE_NOTIFY_CARTRIDGE = 2;
		
		/// <summary> The right of notify event of printer is battery state. </summary>
		public const int PTR_STATE_NOTIFY_BATTERY = 4;
		
		/// <summary> The right of notify event of printer is cover state. </summary>
		public const int PTR_STATE_NOTIFY_COVER = 8;
		
		/// <summary> The right of notify event of printer is paper state. </summary>
		public const int PTR_STATE_NOTIFY_PAPER = 0x10;
		
		/// <summary> The right of notify event of printer is slip print side state. </summary>
		public const int PTR_STATE_NOTIFY_SLIP_SIDE = 0x20;
		
		/// <summary> The right of notify event of printer is slip exceeding the form exit state. </summary>
		public const int PTR_STATE_NOTIFY_SLIP_PULLOUT = 0x40;
		
		/// <summary> The right of notify event of printer is error state. </summary>
		public const int PTR_STATE_NOTIFY_ERROR = 0x80;
		
		/// <summary> The right of notify event of printer is label state. </summary>
		public const int PTR_STATE_NOTIFY_LABEL = 0x100;
		
		//ExtendedState
		
		public const int MIVOLIX_EX_INVALID_MODE = 1;
		/// <summary>
		/// The extended-state codes 1, 2 and 3 overlap numbers used by other groups in this class.
		/// They only mean something when read together with their event kind.
		/// </summary>
		public const int MIVOLIX_EX_SLIP_UNPRINTABLE = 2;
		/// <summary>
		/// Evaluates to 3. It is the highest code in this small extended-state group.
		/// </summary>
		public const int MIVOLIX_EX_SLIP_BUSY = 3;

		// ASB
		
		// Offline state of the ASB
		public const int MIVOLIX_EX_ASB_OFFLINE = 0;
		
		// addition for  command to deliver to feedback : NONE [Esc|1C]
		public const int MIVOLIX_EX_CLEAR = 5 + 5006;
		
		// addition for  command to deliver to feedback : Initialize [Esc against |@ ]
		public const int MIVOLIX_EX_INIT = 5 + 5005;

		
		// Upgrade firmware[STC] results (1.11)
		public const int MIVOLIX_EX_FIRMWARE_UPDATING = 8 + 5005;
		
		// Firmware process result (1.11)
		public const int MIVOLIX_EX_FIRMWARE_PROCESS = 9 + 5005;
		
		/// <summary>
		/// Negative values mark codes outside the normal ranges. -1 is also the value of
		/// PTR_STATE_UNKNOWN, so the two compare equal.
		/// </summary>
		public const int MIVOLIX_EX_PECULIAR = - 1;
		
		/// <summary>
		/// Evaluates to -2. It is the only constant here with this value, so it cannot be mixed up
		/// with the -1 unknown states.
		/// </summary>
		public const int MIVOLIX_EX_UNKNOWN = - 2;
		
		// Event
		
		/// <summary> Event is status update event. </summary>
		public const int PTR_STATE_EVENT_STATUSUPDATE = 1;
		
		/// <summary> Event is specifics event. </summary>
		public const int PTR_STATE_EVENT_SPECIFICS = 2;
		
		/// <summary> Event is error event. </summary>
		public const int PTR_STATE_EVENT_ERROR = 3;
		//Event for label printer
		/// <summary> MIVOLIX extension for detecting label status. Event is label status event. </summary>
		public const int PTR_STATE_EVENT_LABEL = 4;
		
		// Printer InkCartridge index
		public const int PTR_STATE_INK_CARTRIDGE_1ST = 0;
		/// <summary>
		/// Zero-based indexes for up to nine ink cartridges, running from 0 to 8.
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_2ND = 1;
		public const int PTR_STATE_INK_CARTRIDGE_3RD = 2;
		public const int PTR_STATE_INK_CARTRIDGE_4TH = 3;
		public const int PTR_STATE_INK_CARTRIDGE_5TH = 4;
		public const int PTR_STATE_INK_CARTRIDGE_6TH = 5;
		public const int PTR_STATE_INK_CARTRIDGE_7TH = 6;
		public const int PTR_STATE_INK_CARTRIDGE_8TH = 7;
		public const int PTR_STATE_INK_CARTRIDGE_9TH = 8;
		/// <summary>
		/// Evaluates to 9, which is the number of indexes rather than a valid index. It suits an
		/// array size or a loop bound written as i &lt; MAX.
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_MAX = 9;

		//Constant class addition PowerReporting  (1.11)
		/// <summary> PowerReporting is not supported. </summary>
		public const int PTR_STATE_POWER_REPORTING_NONE = 0;
		
		/// <summary> PowerReporting to correspond to Normal. </summary>
		public const int PTR_STATE_POWER_REPORTING_STANDARD = 1;
		
		/// <summary> PowerReporting is Advanced correspond.</summary>
		public const int PTR_STATE_POWER_REPORTING_ADVANCED = 2;
	}
}
