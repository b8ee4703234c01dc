using System;


namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	
	/// <summary>
	/// Readable messages for the printer states. Each summary holds a paraphrase, and the constant
	/// holds the text that is actually used. Callers may compare these strings, so changing the
	/// wording changes what they match.
	/// </summary>
	public class PrinterStateErrorStringConst
	{
		/// <summary> ErrorString: "The printer is not selected." (Power OFF or error)</summary>
		public const string ERROR_STR_POWER_OFF = "The power supply of the device is off.";
		
		/// <summary> ErrorString: "The printer is not selected." (self-error)</summary>
		public const string ERROR_STR_OFFLINE = "The device is offline.";
		
		/// <summary> ErrorString: "The printer is not selected. Check the printer."</summary>
		public const string ERROR_STR_COVER_OPEN = "The cover is open.";
		
		/// <summary> ErrorString: "Under paper feeding."</summary>
		public const string ERROR_STR_PAPER_FEED = "Under paper feeding.";
		
		/// <summary> ErrorString: "The recoverable error is detected."</summary>
		public const string ERROR_STR_AUTO_RECOVERABLE = "Auto-recoverable error.";
		
		/// <summary> ErrorString: "Cutter error is detected."</summary>
		public const string ERROR_STR_CUTTER = "Cutter error.";
		
		/// <summary> ErrorString: "The printer is not selected. Check the printer."</summary>
		public const string ERROR_STR_MECHANICAL = "Mechanical error.";
		
		/// <summary> ErrorString: "The non-recoverable error has occurred. Check the printer."</summary>
		public const string ERROR_STR_UNRECOVERABLE = "Unrecoverble error.";
		
		/// <summary> ErrorString: "The printer is being cleaned."</summary>
		public const string ERROR_STR_INK_CARTRIDGE_CLEANING = "Ink head is under cleaning.";
		
		/// <summary> ErrorString: "The printer is not selected. Check the printer."</summary>
		public const string ERROR_STR_INK_CARTRIDGE_EMPTY = "Replace Ink cartridge.";
		
		/// <summary> ErrorString: "The printer is not selected. Check the printer."</summary>
		public const string ERROR_STR_INK_CARTRIDGE_REMOVE = "Ink cartridge is not mounted.";
		
		/// <summary> ErrorString: "Journal(Receipt) paper was drained."</summary>
		public const string ERROR_STR_JRN_EMPTY = "Out of journal form.";
		/// <summary> ErrorString: "Receipt paper was drained."</summary>
		public const string ERROR_STR_REC_EMPTY = "Out of receipt form.";
		/// <summary> ErrorString: "Slip paper was drained."</summary>
		public const string ERROR_STR_SLP_EMPTY = "Out of slip form";
		
		/// <summary> ErrorString: "The printer is in Roll Paper Mode."</summary>
		public const string ERROR_STR_ROLL_MODE = "Roll paper is selected.";
		
		/// <summary> ErrorString: "The printer is in Slip Mode."</summary>
		public const string ERROR_STR_SLIP_MODE = "Slip mode is selected.";
		
		/// <summary> ErrorString: "The printer is in x Mode."</summary>
		public const string ERROR_STR_VALIDATION_MODE = "Validation mode is selected.";
		
		/// <summary> ErrorString: "The printer is not in Slip Mode."</summary>
		public const string ERROR_STR_UNSLIP_MODE = "Slip mode is not selected.";
		
		/// <summary> ErrorString: "The printer is executing x operation."</summary>
		public const string ERROR_STR_MICR_MODE = "Under MICR mode operation.";
		
		/// <summary> ErrorString: "The printer is executing x operation."</summary>
		public const string ERROR_STR_CHECK_MODE = "Under CheckScanner mode operation.";
		
		/// <summary> ErrorString: "The printer is being switched to the other side."</summary>
		public const string ERROR_STR_CHANGE_MODE = "Switching the print side.";
		
		/// <summary> ErrorString: "Data transmission did not end normally."</summary>
		public const string ERROR_STR_TRANSMIT_ERROR = "An Error occured while transmitting data";
		
		/// <summary> ErrorString: "Slip paper was not inserted."</summary>
		public const string ERROR_STR_NOT_INSERT_FORM = "Slip form is not inserted.";
		
		/// <summary> ErrorString: "Check paper was not inserted."</summary>
		public const string ERROR_STR_NOT_INSERT_CHECK = "Check paper is not inserted.";
		
		/// <summary> ErrorString: "Card was not inserted."</summary>
		public const string ERROR_STR_NOT_INSERT_CARD = "Card is not inserted.";
		
		/// <summary> ErrorString: "Waiting for forms to be inserted. Please insert the form."</summary>
		public const string ERROR_STR_INSERT_MODE = "Waiting for the completion of a form insertion.";
		
		/// <summary> ErrorString: "Waiting for forms to be removed. Please reset the form."</summary>
		public const string ERROR_STR_REMOVE_MODE = "Waiting for the completion of a form removal.";
		
		/// <summary> ErrorString: "Waiting for slip form to be inserted. Please insert the form."</summary>
		public const string ERROR_STR_INSERT_SLIP_MODE = "Waiting for the completion of a slip form insertion.";
		
		/// <summary> ErrorString: "Waiting for forms to be inserted. Please insert the form."</summary>
		public const string ERROR_STR_INSERT_MICR_MODE = "Waiting for the completion of a form insertion for MICR operation.";
		
		/// <summary> ErrorString: "Waiting for check paper to be inserted. Please insert the check."</summary>
		public const string ERROR_STR_INSERT_CHECK_MODE = "Waiting for the completion of a check paper insertion.";
		
		/// <summary> ErrorString: "Waiting for card to be inserted. Please insert the card."</summary>
		public const string ERROR_STR_INSERT_CARD_MODE = "Waiting for the completion of a card insertion.";
		
		/// <summary> ErrorString: "Waiting for forms to be removed. Please take the form out."</summary>
		public const string ERROR_STR_REMOVE_SLIP_MODE = "Waiting for the completion of a slip form removal.";
		
		/// <summary> ErrorString: "Waiting for forms to be removed. Please take the form out."</summary>
		public const string ERROR_STR_REMOVE_MICR_MODE = "Waiting for the completion of a form removal for MICR operation.";
		
		/// <summary> ErrorString: "Waiting for check paper to be removed. Please take the check out."</summary>
		public const string ERROR_STR_REMOVE_CHECK_MODE = "Waiting for the completion of a check paper removal.";
		
		/// <summary> ErrorString: "Waiting for card to be removed. Please take the card out."</summary>
		public const string ERROR_STR_REMOVE_CARD_MODE = "Waiting for the completion of a card removal.";
		
		/// <summary> ErrorString: "Asynchronous processing is being executed."</summary>
		public const string ERROR_STR_ASYNC_MODE = "Under asynchronous output.";
		
		/// <summary> ErrorString: "Currently removing the data within the printer."</summary>
		public const string ERROR_STR_STATE_CLEAR = "Deleting the data within the printer.";
		
		/// <summary> ErrorString: "ASB had executed no status printing."</summary>
		public const string ERROR_STR_NO_ASB = "ASB had not been acquired.";
		
		/// <summary> ErrorString: "I Line software: The printer is initialized currently. Please wait a moment."</summary>
		public const string ERROR_STR_INIT_PRINTER = "The printer is currently being initialized.";
		
		//------------------------------
		// 	LabelState.PaperState (String)
        //------------------------------
		/// <summary> ErrorString: "Waiting for the label forms to be removed."</summary>
		public const string ERROR_STR_LABEL_REMOVAL = "Waiting for the label form removal.";
		
		/// <summary> ErrorString: "Label paper is jammed."</summary>
		public const string ERROR_STR_LABEL_JAM = "The printer is jammed with a label form";
		
		/// <summary> ErrorString: "Waiting for the "Feed" button to be pressed."</summary>
		public const string ERROR_STR_BUTTON_OPERATION = "Waiting for the \"Feed\" button to be pressed.";
		
		/// <summary> ErrorString: "Waiting for label form to be removed
		/// 					and for the "Feed" button to be pressed."</summary>
		public const string ERROR_STR_REMOVE_BUTTON = "Waiting for the label form removal and \"Feed\" button to be pressed.";
		
		/// <summary> ErrorString: Confirmation state (HasPowerOn() == false)</summary>
		public const string ERROR_STR_POWER_OFF_OFFLINE = "The power supply of the printer is off or the printer is offline.";
		
		/// <summary> Updating firmware: "Rewriting the firmware."</summary>
		public const string ERROR_STR_FIRMWARE_UPDATING = "Rewriting the firmware.";
		
		/// <summary> Update firmware: "Rewriting the firmware."</summary>
		public const string ERROR_STR_FIRMWARE_PROCESS = "The printer is executing firmware process.";
	}
}
