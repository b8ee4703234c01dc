using System;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	/// <summary>
	/// Printer state, error, mode, notify and event codes. Many pairs share one number:
	/// PTR_STATE_OK and PTR_STATE_FALSE are both 0, and each PTR_STATE_* / MIVOLIX_EX_* twin is
	/// equal (for example 2002 and 5002).
	/// </summary>
	public class PrinterStateConst
	{
		/// <summary>
		/// PTR_UNDEFINED
		/// </summary>
		public const int PTR_STATE_UNKNOWN = -1;

		/// <summary>
		/// PTR_STATE_OK
		/// </summary>
		public const int PTR_STATE_OK = 0;

		/// <summary>
		/// PTR_STATE_FALSE
		/// </summary>
		public const int PTR_STATE_FALSE = 0;

		/// <summary>
		/// PTR_STATE_TRUE
		/// </summary>
		public const int PTR_STATE_TRUE = 1;

		/// <summary>
		/// PTR_STATE_NOTIFY_PRIORITY_CHECKSCANNER
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_CHECKSCANNER = 1;

		/// <summary>
		/// PTR_STATE_NOTIFY_PRIORITY_PRINTER
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_PRINTER = 2;

		/// <summary>
		/// PTR_STATE_NOTIFY_PRIORITY_MICR
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_MICR = 3;

		/// <summary>
		/// PTR_STATE_NOTIFY_PRIORITY_OTHER
		/// </summary>
		public const int PTR_STATE_NOTIFY_PRIORITY_OTHER = 4;

		/// <summary>
		/// PTR_SUE_POWER_READY
		/// </summary>
		public const int PTR_STATE_POWER_READY = 0;

		/// <summary>
		/// EPOS_EX_ONLINE
		/// </summary>
		public const int PTR_STATE_POWER_ONLINE = 2001;

		/// <summary>
		/// EPOS_EX_POWER_OFF
		/// </summary>
		public const int PTR_STATE_POWER_OFF = 2002;
	
		/// <summary>
		/// EPOS_EX_POWER_OFF
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFF = 2002;

		/// <summary>
		/// EPOS_EX_FAILURE
		/// </summary>
		public const int MIVOLIX_EX_FAILURE = 111;
		
		/// <summary>
		/// EPOS_EX_OFF_LINE
		/// </summary>
		public const int PTR_STATE_POWER_OFFLINE = 2003;
		
		/// <summary>
		/// EPOS_EX_OFF_LINE
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFFLINE = 2003;
		
		/// <summary>
		/// EPOS_EX_POWER_OFF_OFF_LINE
		/// </summary>
		public const int PTR_STATE_POWER_OFF_OFFLINE = 2004;
		
		/// <summary>
		/// EPOS_EX_POWER_OFF_OFF_LINE
		/// </summary>
		public const int MIVOLIX_EX_POWER_OFF_OFFLINE = 2004;

		/// <summary>
		/// PTR_STATE_POWER_ON
		/// </summary>
		public const int PTR_STATE_POWER_ON = 0x01;

		/// <summary>
		/// PTR_STATE_ERROR_NONE
		/// </summary>
		public const int PTR_STATE_ERROR_NONE = 0x00;

		/// <summary>
		/// EPOS_EX_CUTTER_ERROR
		/// </summary>
		public const int PTR_STATE_ERROR_CUTTER = 5002;

		/// <summary>
		/// EPOS_EX_CUTTER_ERROR
		/// </summary>
		public const int MIVOLIX_EX_ERROR_CUTTER = 5002;

		/// <summary>
		/// EPOS_EX_MECHANICAL_ERROR
		/// </summary>
		public const int PTR_STATE_ERROR_MECHANICAL = 5003;
		
		/// <summary>
		/// EPOS_EX_MECHANICAL_ERROR
		/// </summary>
		public const int MIVOLIX_EX_ERROR_MECHANICAL = 5003;

		/// <summary>
		/// EPOS_EX_AUTO_RECOVER_ERROR
		/// </summary>
		public const int PTR_STATE_ERROR_AUTO_RECOVERABLE = 5004;

		/// <summary>
		/// EPOS_EX_AUTO_RECOVER_ERROR
		/// </summary>
		public const int MIVOLIX_EX_ERROR_AUTO_RECOVERABLE = 5004;

		/// <summary>
		/// EPOS_EX_UNRECOVERABLE
		/// </summary>
		public const int PTR_STATE_ERROR_UNRECOVERABLE = 5001;
		
		/// <summary>
		/// EPOS_EX_UNRECOVERABLE
		/// </summary>
		public const int MIVOLIX_EX_ERROR_UNRECOVERABLE = 5001;

		/// <summary>
		/// PTR_STATE_PAPER_OK
		/// </summary>
		public const int PTR_STATE_PAPER_OK = 0x00;

		/// <summary>PTR_STATE_PAPER_NEAR_END
		/// </summary>
		public const int PTR_STATE_PAPER_NEAR_END = 0x01;

		/// <summary>
		/// PTR_STATE_PAPER_EMPTY
		/// </summary>
		public const int PTR_STATE_PAPER_EMPTY = 0x02;

		/// <summary>
		/// EPOS_EX_JRN_EMPTY
		/// </summary>
		public const int MIVOLIX_EX_JRN_EMPTY = 202;

		/// <summary>
		/// EPOS_EX_REC_EMPTY
		/// </summary>
		public const int MIVOLIX_EX_REC_EMPTY = 203;

		/// <summary>
		/// EPOS_EX_SLP_EMPTY
		/// </summary>
		public const int MIVOLIX_EX_SLP_EMPTY = 204;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_OK
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_OK = 0x00;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_NEAR_END
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_NEAR_END = 1011;

		/// <summary>
		/// EPOS_EX_CLEANING
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_CLEANING = 1012;

		/// <summary>
		/// EPOS_EX_JRN_HEAD_CLEANING
		/// </summary>
		public const int MIVOLIX_EX_JRN_HEAD_CLEANING = 210;

		/// <summary>
		/// EPOS_EX_REC_HEAD_CLEANING
		/// </summary>
		public const int MIVOLIX_EX_REC_HEAD_CLEANING = 213;

		/// <summary>
		/// EPOS_EX_SLP_HEAD_CLEANING
		/// </summary>
		public const int MIVOLIX_EX_SLP_HEAD_CLEANING = 216;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_EMPTY
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_EMPTY = 1013;

		/// <summary>
		/// EPOS_EX_JRN_CARTRIDGE_EMPTY
		/// </summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_EMPTY = 209;

		/// <summary>
		/// EPOS_EX_REC_CARTRIDGE_EMPTY
		/// </summary>
		public const int MIVOLIX_EX_REC_CARTRIDGE_EMPTY = 212;

		/// <summary>
		/// EPOS_EX_SLP_CARTRIDGE_EMPTY
		/// </summary>
		public const int MIVOLIX_EX_SLP_CARTRIDGE_EMPTY = 215;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_REMOVE
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_REMOVE = 1014;

		/// <summary>
		/// EPOS_EX_JRN_CARTRIDGE_REMOVED
		/// </summary>
		public const int MIVOLIX_EX_JRN_CARTRIDGE_REMOVED = 208;

		/// <summary>
		/// EPOS_EX_REC_CARTRIDGE_REMOVED
		/// </summary>
		public const int MIVOLIX_EX_REC_CARTRIDGE_REMOVED = 211;

		/// <summary>
		/// EPOS_EX_SLP_CARTRIDGE_REMOVED
		/// </summary>
		public const int MIVOLIX_EX_SLP_CARTRIDGE_REMOVED = 214;

		/// <summary>
		/// EPOS_EX_POWER_SUPPLY_AC
		/// </summary>
		public const int PTR_STATE_POWER_SUPPLY_AC = 1015;

		/// <summary>
		/// EPOS_EX_POWER_SUPPLY_BATTERY
		/// </summary>
		public const int PTR_STATE_POWER_SUPPLY_BATTERY = 1016;

		/// <summary>
		/// PTR_STATE_BATTERY_FULL
		/// </summary>
		public const int PTR_STATE_BATTERY_FULL = 0x00;

		/// <summary>
		/// EPOS_EX_BATTERY_NEAR_MIDDLE
		/// </summary>
		public const int PTR_STATE_BATTERY_NEAR_MIDDLE = 1210;

		/// <summary>
		/// PTR_STATE_BATTERY_MIDDLE
		/// </summary>
		public const int PTR_STATE_BATTERY_MIDDLE = 1017;

		/// <summary>
		/// EPOS_EX_BATTERY_NEAR_LOW
		/// </summary>
		public const int PTR_STATE_BATTERY_NEAR_LOW = 1211;

		/// <summary>
		/// EPOS_EX_BATTERY_LOW
		/// </summary>
		public const int PTR_STATE_BATTERY_LOW = 1212;

		/// <summary>
		/// PTR_BAT_NEAR_EMPTY
		/// </summary>
		public const int PTR_STATE_BATTERY_NEAR_EMPTY = 1018;

		/// <summary>
		/// PTR_BAT_CLOSE_EMPTY
		/// </summary>
		public const int PTR_STATE_BATTERY_CLOSE_EMPTY = 1019;

		/// <summary>
		/// PTR_SUE_BAT_REMOVED
		/// </summary>
		public const int PTR_STATE_BATTERY_REMOVED = 1020;

		/// <summary>
		/// PTR_SUE_BAT_MOUNTED
		/// </summary>
		public const int PTR_STATE_BATTERY_MOUNTED = 1021;

		/// <summary>
		/// PTR_STATE_LABEL_JAM
		/// </summary>
		public const int PTR_STATE_LABEL_JAM = 1022;
		
		/// <summary>
		/// PTR_STATE_LABEL_JAM
		/// </summary>
		public const int MIVOLIX_EX_STATE_LABEL_JAM = 1022;

		/// <summary>
		/// EPOS_EX_LABEL_REMOVAL
		/// </summary>
		public const int PTR_STATE_LABEL_REMOVAL = 1023;
		
		/// <summary>
		/// EPOS_EX_LABEL_REMOVAL
		/// </summary>
		public const int MIVOLIX_EX_STATE_LABEL_REMOVAL = 1023;

		/// <summary>
		/// EPOS_EX_BUTTON_OPERATION
		/// </summary>
		public const int PTR_STATE_BUTTON_OPERATION = 1024;
		
		/// <summary>
		/// EPOS_EX_BUTTON_OPERATION
		/// </summary>
		public const int MIVOLIX_EX_STATE_BUTTON_OPERATION = 1024;
		
		/// <summary>
		/// EPOS_EX_PEELER_OK
		/// </summary>
		public const int PTR_STATE_PEELER_OK = 1025;
		
		/// <summary>
		/// EPOS_EX_PEELER_EMPTY
		/// </summary>
		public const int PTR_STATE_PEELER_EMPTY = 1026;
		
		/// <summary>
		/// PTR_STATE_LABEL_REMOVE_BUTTON
		/// </summary>
		public const int PTR_STATE_LABEL_REMOVE_BUTTON = 1027;

		/// <summary>
		/// PTR_STATE_UNKNOWN_MODE
		/// </summary>
		public const int PTR_STATE_UNKNOWN_MODE = -1;

		/// <summary>
		/// PTR_STATE_UNSELECTED_MODE
		/// </summary>
		public const int PTR_STATE_UNSELECTED_MODE = 1100;

		/// <summary>
		/// PTR_STATE_ANOTHER_MODE
		/// </summary>
		public const int PTR_STATE_ANOTHER_MODE = 1101;

		/// <summary>
		/// PTR_STATE_SLIP_WAIT_INSERTION_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_WAIT_INSERTION_MODE = 1110;
		
		/// <summary>
		/// PTR_STATE_SLIP_INSERTED_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_INSERTED_MODE = 1111;

		/// <summary>
		/// PTR_STATE_SLIP_LOADING_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_LOADING_MODE = 1112;
		
		/// <summary>
		/// PTR_STATE_SLIP_SELECTED_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_SELECTED_MODE = 1113;
		
		/// <summary>
		/// PTR_STATE_SLIP_EJECT_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_EJECT_MODE = 1114;
		
		/// <summary>
		/// PTR_STATE_SLIP_WAITING_REMOVAL_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_WAITING_REMOVAL_MODE = 1115;

		/// <summary>
		/// PTR_STATE_SLIP_CHANGING_SIDE_MODE
		/// </summary>
		public const int PTR_STATE_SLIP_CHANGING_SIDE_MODE = 1116;

		/// <summary>
		/// PTR_STATE_MICR_WAIT_INSERTION_MODE
		/// </summary>
		public const int PTR_STATE_MICR_WAIT_INSERTION_MODE = 1120;

		/// <summary>
		/// PTR_STATE_MICR_INSERTED_MODE
		/// </summary>
		public const int PTR_STATE_MICR_INSERTED_MODE = 1121;
		
		/// <summary>
		/// PTR_STATE_MICR_INITIALIZE_MODE
		/// </summary>
		public const int PTR_STATE_MICR_INITIALIZE_MODE = 1122;

		/// <summary>
		/// PTR_STATE_MICR_SELECTED_MODE
		/// </summary>
		public const int PTR_STATE_MICR_SELECTED_MODE = 1123;
		
		/// <summary>
		/// PTR_STATE_MICR_VALIDATE_PRINT_MODE
		/// </summary>
		public const int PTR_STATE_MICR_VALIDATE_PRINT_MODE = 1124;
		
		/// <summary>
		/// PTR_STATE_MICR_EJECT_MODE
		/// </summary>
		public const int PTR_STATE_MICR_EJECT_MODE = 1125;
		
		/// <summary>
		/// PTR_STATE_MICR_WAITING_REMOVAL_MODE
		/// </summary>
		public const int PTR_STATE_MICR_WAITING_REMOVAL_MODE = 1126;

		/// <summary>
		/// PTR_STATE_CHECK_WAIT_INSERTION_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_WAIT_INSERTION_MODE = 1130;
		
		/// <summary>
		/// PTR_STATE_CHECK_INSERTED_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_INSERTED_MODE = 1131;

		/// <summary>
		/// PTR_STATE_CHECK_SELECTED_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_SELECTED_MODE = 1132;
		
		/// <summary>
		/// PTR_STATE_CHECK_PRESCAN_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_PRESCAN_MODE = 1133;
		
		/// <summary>
		/// PTR_STATE_CHECK_EJECT_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_EJECT_MODE = 1134;
		
		/// <summary>
		/// PTR_STATE_CHECK_WAITING_REMOVAL_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_WAITING_REMOVAL_MODE = 1135;

		/// <summary>
		/// MIVOLIX_STATE_STATION_OFFLINE
		/// </summary>
		public const int MIVOLIX_STATE_STATION_OFFLINE = 1136;

		/// <summary>
		/// EPOS_EX_STATION_OFFLINE
		/// </summary>
		public const int MIVOLIX_EX_STATION_OFFLINE = 1137;

		/// <summary>
		/// PTR_SUE_TOF_PTR1
		/// </summary>
		public const int PTR_STATE_SLIP_SIDE1 = 1;

		/// <summary>
		/// PTR_SUE_TOF_PTR2
		/// </summary>
		public const int PTR_STATE_SLIP_SIDE2 = 2;

		/// <summary>
		/// PTR_STATE_SLIP_PAPER_EMPTY
		/// </summary>
		public const int PTR_STATE_SLIP_PAPER_EMPTY = 0x03;

		/// <summary>
		/// PTR_STATE_SLIP_NO_SENSOR
		/// </summary>
		public const int PTR_STATE_SLIP_NO_SENSOR = 0x04;

		/// <summary>
		/// PTR_STATE_SLIP_PAPER_PULLOUT
		/// </summary>
		public const int PTR_STATE_SLIP_PAPER_PULLOUT = 0x05;

		/// <summary>
		/// PTR_STATE_CHECK_CHECK_MODE
		/// </summary>
		public const int PTR_STATE_CHECK_CHECK_MODE = 1;

		/// <summary>
		/// PTR_TP_CARD
		/// </summary>
		public const int PTR_STATE_CHECK_CARD_MODE	= 2;

		/// <summary>
		/// PTR_STATE_FORM_BEGIN_INSERTION
		/// </summary>
		public const int PTR_STATE_FORM_BEGIN_INSERTION		= 1;
		
		/// <summary>
		/// PTR_STATE_FORM_END_INSERTION
		/// </summary>
		public const int PTR_STATE_FORM_END_INSERTION		= 2;

		/// <summary>
		/// PTR_STATE_FORM_BEGIN_REMOVAL
		/// </summary>
		public const int PTR_STATE_FORM_BEGIN_REMOVAL		= 3;

		/// <summary>
		/// PTR_STATE_FORM_END_REMOVAL
		/// </summary>
		public const int PTR_STATE_FORM_END_REMOVAL 		= 4;

		/// <summary>
		/// PTR_STATE_FORM_CHANGE_PRINT_SIDE
		/// </summary>
		public const int PTR_STATE_FORM_CHANGE_PRINT_SIDE 	= 5;

		/// <summary>
		/// PTR_STATE_FORM_SET_BITMAP
		/// </summary>
		public const int PTR_STATE_FORM_SET_BITMAP 			= 6;

		/// <summary>
		/// PTR_STATE_NOTIFY_NONE
		/// </summary>
		public const int PTR_STATE_NOTIFY_NONE 				= 0x0000;

		/// <summary>
		/// PTR_STATE_NOTIFY_POWER
		/// </summary>
		public const int PTR_STATE_NOTIFY_POWER 			= 0x0001;

		/// <summary>
		/// PTR_STATE_NOTIFY_CARTRIDGE
		/// </summary>
		public const int PTR_STATE_NOTIFY_CARTRIDGE 		= 0x0002;

		/// <summary>
		/// PTR_STATE_NOTIFY_BATTERY
		/// </summary>
		public const int PTR_STATE_NOTIFY_BATTERY 			= 0x0004;

		/// <summary>
		/// PTR_STATE_NOTIFY_COVER
		/// </summary>
		public const int PTR_STATE_NOTIFY_COVER 			= 0x0008;

		/// <summary>
		/// PTR_STATE_NOTIFY_PAPER
		/// </summary>
		public const int PTR_STATE_NOTIFY_PAPER 			= 0x0010;

		/// <summary>
		/// PTR_STATE_NOTIFY_SLIP_SIDE
		/// </summary>
		public const int PTR_STATE_NOTIFY_SLIP_SIDE 		= 0x0020;

		/// <summary>
		/// PTR_STATE_NOTIFY_SLIP_PULLOUT
		/// </summary>
		public const int PTR_STATE_NOTIFY_SLIP_PULLOUT 		= 0x0040;

		/// <summary>
		/// PTR_STATE_NOTIFY_ERROR
		/// </summary>
		public const int PTR_STATE_NOTIFY_ERROR 			= 0x0080;

		/// <summary>
		/// PTR_STATE_NOTIFY_LABEL
		/// </summary>
		public const int PTR_STATE_NOTIFY_LABEL 			= 0x0100;

		/// <summary>
		/// EPOS_EX_INVALID_MODE
		/// </summary>
		public const int MIVOLIX_EX_INVALID_MODE				= 1;

		/// <summary>
		/// EPOS_EX_SLIP_UNPRINTABLE
		/// </summary>
		public const int MIVOLIX_EX_SLIP_UNPRINTABLE			= 2;

		/// <summary>
		/// EPOS_EX_SLIP_BUSY
		/// </summary>
		public const int MIVOLIX_EX_SLIP_BUSY					= 3;

		/// <summary>
		/// EPOS_EX_ASB_OFFLINE
		/// </summary>
		public const int MIVOLIX_EX_ASB_OFFLINE				= 0;

		/// <summary>
		/// EPOS_EX_CLEAR
		/// </summary>
		public const int MIVOLIX_EX_CLEAR						= 5011;

		/// <summary>
		/// EPOS_EX_INIT
		/// </summary>
		public const int MIVOLIX_EX_INIT						= 5010;

		/// <summary>
		/// EPOS_EX_FIRMWARE_UPDATING
		/// </summary>
		public const int MIVOLIX_EX_FIRMWARE_UPDATING			= 5013;

		/// <summary>
		/// EPOS_EX_FIRMWARE_PROCESS
		/// </summary>
		public const int MIVOLIX_EX_FIRMWARE_PROCESS			= 5014;

		/// <summary>
		/// EPOS_EX_PECULIAR
		/// </summary>
		public const int MIVOLIX_EX_PECULIAR					= -1;

		/// <summary>
		/// EPOS_EX_UNKNOWN
		/// </summary>
		public const int MIVOLIX_EX_UNKNOWN					= -2;

		/// <summary>
		/// PTR_STATE_EVENT_STATUSUPDATE
		/// </summary>
		public const int PTR_STATE_EVENT_STATUSUPDATE		= 0x01;

		/// <summary>
		/// PTR_STATE_EVENT_SPECIFICS
		/// </summary>
		public const int PTR_STATE_EVENT_SPECIFICS			= 0x02;

		/// <summary>
		/// PTR_STATE_EVENT_ERROR
		/// </summary>
		public const int PTR_STATE_EVENT_ERROR				= 0x03;

		/// <summary>
		/// PTR_STATE_EVENT_LABEL
		/// </summary>
		public const int PTR_STATE_EVENT_LABEL				= 0x04;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_1ST
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_1ST		= 0x00;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_2ND
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_2ND		= 0x01;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_3RD
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_3RD		= 0x02;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_4TH
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_4TH		= 0x03;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_5TH
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_5TH		= 0x04;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_6TH
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_6TH		= 0x05;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_7TH
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_7TH		= 0x06;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_8TH
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_8TH		= 0x07;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_9TH
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_9TH		= 0x08;

		/// <summary>
		/// PTR_STATE_INK_CARTRIDGE_MAX
		/// </summary>
		public const int PTR_STATE_INK_CARTRIDGE_MAX		= 0x09;

		/// <summary>
		/// PTR_STATE_POWER_REPORTING_NONE
		/// </summary>
		public const int PTR_STATE_POWER_REPORTING_NONE		= 0x00;

		/// <summary>
		/// PTR_STATE_POWER_REPORTING_STANDARD
		/// </summary>
		public const int PTR_STATE_POWER_REPORTING_STANDARD	= 0x01;

		/// <summary>
		/// PTR_STATE_POWER_REPORTING_ADVANCED
		/// </summary>
		public const int PTR_STATE_POWER_REPORTING_ADVANCED	= 0x02;

		/// <summary>
		/// PTR_STATE_BATTERY_MODE_MODE1
		/// </summary>
		public const int PTR_STATE_BATTERY_MODE_MODE1		= 0x00;

		/// <summary>
		/// PTR_STATE_BATTERY_MODE_MODE2
		/// </summary>
		public const int PTR_STATE_BATTERY_MODE_MODE2		= 0x01;
	}
	/// <summary>
	/// Holds a class name and an assembly name for the main handler and for each station: journal,
	/// receipt, slip, validation, slip reverse and ink.
	/// </summary>
	public class PrinterStateClassNameStruct : CommonStruct
	{
		String m_strMainClassName = "";
		String m_strMainClassAssemName = "";

		String m_strJournalClassName = "";
		String m_strJournalClassAssemName = "";

		String m_strReceiptClassName = "";
		String m_strReceiptClassAssemName = "";

		String m_strSlipClassName = "";
		String m_strSlipClassAssemName = "";

		String m_strValidationClassName = "";
		String m_strValidationClassAssemName = "";

		String m_strSlipReverseClassName = "";
		String m_strSlipReverseClassAssemName = "";

		String m_strInkClassName = "";
		String m_strInkClassAssemName = "";

		public PrinterStateClassNameStruct()
		{}
	
		public virtual String GetMainClassName()
		{
			return m_strMainClassName;
		}

		public virtual void SetMainClassName(String strClassName)
		{
			// Null is turned into "" so callers can test for an unset name without a null check.
			// The other setters follow the same rule.
			if (strClassName == null)
			{
				m_strMainClassName = "";
				return;
			}
			m_strMainClassName = strClassName;
		}

		public virtual String GetMainClassAssemName()
		{
			return m_strMainClassAssemName;
		}

		public virtual void SetMainClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strMainClassAssemName = "";
				return;
			}
			m_strMainClassAssemName = strClassAssemName;
		}
	
		public virtual String GetJournalClassName()
		{
			return m_strJournalClassName;
		}

		public virtual void SetJournalClassName(String strClassName)
		{
			if (strClassName == null)
			{
				m_strJournalClassName = "";
				return;
			}
			m_strJournalClassName = strClassName;
		}
	
		public virtual String GetJournalClassAssemName()
		{
			return m_strJournalClassAssemName;
		}

		public virtual void SetJournalClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strJournalClassAssemName = "";
				return;
			}
			m_strJournalClassAssemName = strClassAssemName;
		}

		public virtual String GetReceiptClassName()
		{
			return m_strReceiptClassName;
		}

		public virtual void SetReceiptClassName(String strClassName)
		{
			if (strClassName == null)
			{
				m_strReceiptClassName = "";
				return;
			}
			m_strReceiptClassName = strClassName;
		}
	
		public virtual String GetReceiptClassAssemName()
		{
			return m_strReceiptClassAssemName;
		}

		public virtual void SetReceiptClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strReceiptClassAssemName = "";
				return;
			}
			m_strReceiptClassAssemName = strClassAssemName;
		}

		public virtual String GetSlipClassName()
		{
			return m_strSlipClassName;
		}

		public virtual void SetSlipClassName(String strClassName)
		{
			if (strClassName == null)
			{
				m_strSlipClassName = "";
				return;
			}
			m_strSlipClassName = strClassName;
		}

		public virtual String GetSlipClassAssemName()
		{
			return m_strSlipClassAssemName;
		}

		public virtual void SetSlipClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strSlipClassAssemName = "";
				return;
			}
			m_strSlipClassAssemName = strClassAssemName;
		}

		public virtual String GetValidationClassName()
		{
			return m_strValidationClassName;
		}

		public virtual void SetValidationClassName(String strClassName)
		{
			if (strClassName == null)
			{
				m_strValidationClassName = "";
				return;
			}
			m_strValidationClassName = strClassName;
		}

		public virtual String GetValidationClassAssemName()
		{
			return m_strValidationClassAssemName;
		}
	
		public virtual void SetValidationClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strValidationClassAssemName = "";
				return;
			}
			m_strValidationClassAssemName = strClassAssemName;
		}

		public virtual String GetSlipReverseClassName()
		{
			return m_strSlipReverseClassName;
		}

		public virtual void SetSlipReverseClassName(String strClassName)
		{
			if (strClassName == null)
			{
				m_strSlipReverseClassName = "";
				return;
			}
			m_strSlipReverseClassName = strClassName;
		}

		public virtual String GetSlipReverseClassAssemName()
		{
			return m_strSlipReverseClassAssemName;
		}
	
		public void SetSlipReverseClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strSlipReverseClassAssemName = "";
				return;
			}
			m_strSlipReverseClassAssemName = strClassAssemName;
		}

		public virtual String GetInkClassName()
		{
			return m_strInkClassName;
		}

		public virtual void SetInkClassName(String strClassName)
		{
			if (strClassName == null)
			{
				m_strInkClassName = "";
				return;
			}
			m_strInkClassName = strClassName;
		}

		public virtual String GetInkClassAssemName()
		{
			return m_strInkClassAssemName;
		}

		public virtual void SetInkClassAssemName(String strClassAssemName)
		{
			if (strClassAssemName == null)
			{
				m_strInkClassAssemName = "";
				return;
			}
			m_strInkClassAssemName = strClassAssemName;
		}
	}
}
