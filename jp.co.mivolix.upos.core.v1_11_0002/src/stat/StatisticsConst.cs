using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_11_0002.stat {
	/// <summary>
	/// Statistic constant class
	/// </summary>
	/// <since>1.10</since>
	public class StatisticsConst {
		/*----- StatisticsConst Method -----*/
		#region Common
		/// <summary>
		/// UPOS_DVS_COMMON_UPOS_VERSION(1001)
		/// </summary>
		public const int		UPOS_DVS_COMMON_UPOS_VERSION					 = 1001;

		/// <summary>
		/// UPOS_DVS_COMMON_DEVICE_CATEGORY(1002)
		/// </summary>
		public const int		UPOS_DVS_COMMON_DEVICE_CATEGORY					 = 1002;

		/// <summary>
		/// UPOS_DVS_COMMON_MANUFACTURER_NAME(1003)
		/// </summary>
		public const int		UPOS_DVS_COMMON_MANUFACTURER_NAME				 = 1003;

		/// <summary>
		/// UPOS_DVS_COMMON_MODEL_NAME(1004)
		/// </summary>
		public const int		UPOS_DVS_COMMON_MODEL_NAME						 = 1004;

		/// <summary>
		/// UPOS_DVS_COMMON_SERIAL_NUMBER(1005)
		/// </summary>
		public const int		UPOS_DVS_COMMON_SERIAL_NUMBER					 = 1005;

		/// <summary>
		/// UPOS_DVS_COMMON_MANUFACTURE_DATE(1006)
		/// </summary>
		public const int		UPOS_DVS_COMMON_MANUFACTURE_DATE				 = 1006;

		/// <summary>
		/// UPOS_DVS_COMMON_MECHANICAL_REVISION(1007)
		/// </summary>
		public const int		UPOS_DVS_COMMON_MECHANICAL_REVISION				 = 1007;

		/// <summary>
		/// UPOS_DVS_COMMON_FIRMWARE_REVISION(1008)
		/// </summary>
		public const int		UPOS_DVS_COMMON_FIRMWARE_REVISION				 = 1008;

		/// <summary>
		/// UPOS_DVS_COMMON_INTERFACE(1009)
		/// </summary>
		public const int		UPOS_DVS_COMMON_INTERFACE						 = 1009;

		/// <summary>
		/// UPOS_DVS_COMMON_INSTALLATION_DATE(1010)
		/// </summary>
		public const int		UPOS_DVS_COMMON_INSTALLATION_DATE				 = 1010;

		/// <summary>
		/// UPOS_DVS_COMMON_HOURS_POWERED_COUNT(1011)
		/// </summary>
		public const int		UPOS_DVS_COMMON_HOURS_POWERED_COUNT				 = 1011;

		/// <summary>
		/// UPOS_DVS_COMMON_COMMUNICATION_ERROR_COUNT(1012)
		/// </summary>
		public const int		UPOS_DVS_COMMON_COMMUNICATION_ERROR_COUNT		 = 1012;
		#endregion

		#region Printer
		/// <summary>
		/// UPOS_DVS_PTR_BARCODE_PRINTED_COUNT(2001)
		/// </summary>
		public const int		UPOS_DVS_PTR_BARCODE_PRINTED_COUNT				 = 2001;

		/// <summary>
		/// UPOS_DVS_PTR_FORM_INSERTION_COUNT(2002)
		/// </summary>
		public const int		UPOS_DVS_PTR_FORM_INSERTION_COUNT				 = 2002;

		/// <summary>
		/// UPOS_DVS_PTR_HOME_ERROR_COUNT(2003)
		/// </summary>
		public const int		UPOS_DVS_PTR_HOME_ERROR_COUNT					 = 2003;

		/// <summary>
		/// UPOS_DVS_PTR_JNL_CHARACTER_PRINTED_COUNT(2004)
		/// </summary>
		public const int		UPOS_DVS_PTR_JNL_CHARACTER_PRINTED_COUNT		 = 2004;

		/// <summary>
		/// UPOS_DVS_PTR_JNL_LINE_PRINTED_COUNT(2005)
		/// </summary>
		public const int		UPOS_DVS_PTR_JNL_LINE_PRINTED_COUNT				 = 2005;

		/// <summary>
		/// UPOS_DVS_PTR_MAXIMUM_TEMP_REACHED_COUNT(2006)
		/// </summary>
		public const int		UPOS_DVS_PTR_MAXIMUM_TEMP_REACHED_COUNT			 = 2006;

		/// <summary>
		/// UPOS_DVS_PTR_NVRAM_WRITE_COUNT(2007)
		/// </summary>
		public const int		UPOS_DVS_PTR_NVRAM_WRITE_COUNT					 = 2007;

		/// <summary>
		/// UPOS_DVS_PTR_PAPER_CUT_COUNT(2008)
		/// </summary>
		public const int		UPOS_DVS_PTR_PAPER_CUT_COUNT					 = 2008;

		/// <summary>
		/// UPOS_DVS_PTR_FAILED_PAPERCUT_COUNT(2009)
		/// </summary>
		public const int		UPOS_DVS_PTR_FAILED_PAPERCUT_COUNT				 = 2009;

		/// <summary>
		/// UPOS_DVS_PTR_PRINTER_FAULT_COUNT(2010)
		/// </summary>
		public const int		UPOS_DVS_PTR_PRINTER_FAULT_COUNT				 = 2010;

		/// <summary>
		/// UPOS_DVS_PTR_PRINT_SIDE_CHANGE_COUNT(2011)
		/// </summary>
		public const int		UPOS_DVS_PTR_PRINT_SIDE_CHANGE_COUNT			 = 2011;

		/// <summary>
		/// UPOS_DVS_PTR_FAILED_PRINT_SIDE_CHANGE_COUNT(2012)
		/// </summary>
		public const int		UPOS_DVS_PTR_FAILED_PRINT_SIDE_CHANGE_COUNT	 = 2012;

		/// <summary>
		/// UPOS_DVS_PTR_REC_CHARACTER_PRINTED_COUNT(2013)
		/// </summary>
		public const int		UPOS_DVS_PTR_REC_CHARACTER_PRINTED_COUNT		 = 2013;

		/// <summary>
		/// UPOS_DVS_PTR_REC_LINE_PRINTED_COUNT(2014)
		/// </summary>
		public const int		UPOS_DVS_PTR_REC_LINE_PRINTED_COUNT			 = 2014;

		/// <summary>
		/// UPOS_DVS_PTR_REC_LINE_FEED_COUNT(2015)
		/// </summary>
		public const int		UPOS_DVS_PTR_REC_LINE_FEED_COUNT				 = 2015;

		/// <summary>
		/// UPOS_DVS_PTR_REC_COVER_OPEN_COUNT(2016)
		/// </summary>
		public const int		UPOS_DVS_PTR_REC_COVER_OPEN_COUNT				 = 2016;

		/// <summary>
		/// UPOS_DVS_PTR_SLIP_CHARACTER_PRINTED_COUNT(2017)
		/// </summary>
		public const int		UPOS_DVS_PTR_SLIP_CHARACTER_PRINTED_COUNT		 = 2017;

		/// <summary>
		/// UPOS_DVS_PTR_SLIP_LINE_PRINTED_COUNT(2018)
		/// </summary>
		public const int		UPOS_DVS_PTR_SLIP_LINE_PRINTED_COUNT			 = 2018;

		/// <summary>
		/// UPOS_DVS_PTR_SLIP_LINE_FEED_COUNT(2019)
		/// </summary>
		public const int		UPOS_DVS_PTR_SLIP_LINE_FEED_COUNT				 = 2019;

		/// <summary>
		/// UPOS_DVS_PTR_SLIP_COVER_OPEN_COUNT(2020)
		/// </summary>
		public const int		UPOS_DVS_PTR_SLIP_COVER_OPEN_COUNT				 = 2020;

		/// <summary>
		/// UPOS_DVS_PTR_STAMP_FIRE_COUNT(2021)
		/// </summary>
		public const int		UPOS_DVS_PTR_STAMP_FIRE_COUNT					 = 2021;
		#endregion

		#region MICR
		/// <summary>
		/// UPOS_DVS_MICR_GOOD_READ_COUNT(3001)
		/// </summary>
		public const int		UPOS_DVS_MICR_GOOD_READ_COUNT					 = 3001;

		/// <summary>
		/// UPOS_DVS_MICR_FAILE_READ_COUNT(3002)
		/// </summary>
		public const int		UPOS_DVS_MICR_FAILE_READ_COUNT					 = 3002;

		/// <summary>
		/// UPOS_DVS_MICR_FAILED_DATA_PARSE_COUNT(3003)
		/// </summary>
		public const int		UPOS_DVS_MICR_FAILED_DATA_PARSE_COUNT			 = 3003;
		#endregion

		#region Check Scanner
		/// <summary>
		/// UPOS_DVS_CHECK_GOOD_READ_COUNT(4001)
		/// </summary>
		public const int		UPOS_DVS_CHECK_GOOD_READ_COUNT					 = 4001;

		/// <summary>
		/// UPOS_DVS_CHECK_FAILED_READ_COUNT(4002)
		/// </summary>
		public const int		UPOS_DVS_CHECK_FAILED_READ_COUNT				 = 4002;
		#endregion

		#region Character display
		/// <summary>
		/// UPOS_DVS_DISP_ONLINE_TRANSITION_COUNT(5001)
		/// </summary>
		public const int		UPOS_DVS_DISP_ONLINE_TRANSITION_COUNT			 = 5001;
		#endregion

		#region Drawer
		/// <summary>
		/// UPOS_DVS_DRAWER_GOOD_OPEN_COUNT(6001)
		/// </summary>
		public const int		UPOS_DVS_DRAWER_GOOD_OPEN_COUNT				 = 6001;

		/// <summary>
		/// UPOS_DVS_DRAWER_FAILED_OPEN_COUNT(6002)
		/// </summary>
		public const int		UPOS_DVS_DRAWER_FAILED_OPEN_COUNT				 = 6002;
		#endregion

		#region Scanner
		/// <summary>
		/// UPOS_DVS_SCAN_GOOD_SCAN_COUNT(7001)
		/// </summary>
		public const int		UPOS_DVS_SCAN_GOOD_SCAN_COUNT					 = 7001;
		#endregion

		#region MSR
		/// <summary>
		/// UPOS_DVS_MSR_GOOD_READ_COUNT(8001)
		/// </summary>
		public const int		UPOS_DVS_MSR_GOOD_READ_COUNT					 = 8001;

		/// <summary>
		/// UPOS_DVS_MSR_FAILED_READ_COUNT(8002)
		/// </summary>
		public const int		UPOS_DVS_MSR_FAILED_READ_COUNT					 = 8002;

		/// <summary>
		/// UPOS_DVS_MSR_UNREADBLE_CARD_COUNT(8003)
		/// </summary>
		public const int		UPOS_DVS_MSR_UNREADBLE_CARD_COUNT				 = 8003;

		/// <summary>
		/// UPOS_DVS_MSR_GOOD_WRITE_COUNT(8004)
		/// </summary>
		public const int		UPOS_DVS_MSR_GOOD_WRITE_COUNT					 = 8004;

		/// <summary>
		/// UPOS_DVS_MSR_FAILED_WRITE_COUNT(8005)
		/// </summary>
		public const int		UPOS_DVS_MSR_FAILED_WRITE_COUNT				 = 8005;

		/// <summary>
		/// UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK1_COUNT(8006)
		/// </summary>
		public const int		UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK1_COUNT	 = 8006;

		/// <summary>
		/// UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK1_COUNT(8007)
		/// </summary>
		public const int		UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK1_COUNT			 = 8007;

		/// <summary>
		/// UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK2_COUNT(8008)
		/// </summary>
		public const int		UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK2_COUNT	 = 8008;

		/// <summary>
		/// UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK2_COUNT(8009)
		/// </summary>
		public const int		UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK2_COUNT			 = 8009;

		/// <summary>
		/// UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK3_COUNT(8010)
		/// </summary>
		public const int		UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK3_COUNT	 = 8010;

		/// <summary>
		/// UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK3_COUNT(8011)
		/// </summary>
		public const int		UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK3_COUNT			 = 8011;

		/// <summary>
		/// UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK4_COUNT(8012)
		/// </summary>
		public const int		UPOS_DVS_MSR_MISSING_START_SENTINEL_TRACK4_COUNT	 = 8012;

		/// <summary>
		/// UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK4_COUNT(8013)
		/// </summary>
		public const int		UPOS_DVS_MSR_PARITY_LRC_ERROR_TRACK4_COUNT			 = 8013;
		#endregion

		#region POS keyboard
		/// <summary>
		/// UPOS_DVS_LOCK_POSITION_CHANGE_COUNT(9001)
		/// </summary>
		public const int		UPOS_DVS_LOCK_POSITION_CHANGE_COUNT			 = 9001;
		#endregion

		#region Electronic Journal Status statistics
		/// <summary>
		/// UPOS_DVS_EJ_WRITE_COUNT(10001)
		/// </summary>
		public const int		UPOS_DVS_EJ_WRITE_COUNT						 = 10001;

		/// <summary>
		/// UPOS_DVS_EJ_FAILED_WRITE_COUNT(10002)
		/// </summary>
		public const int		UPOS_DVS_EJ_FAILED_WRITE_COUNT					 = 10002;

		/// <summary>
		/// UPOS_DVS_EJ_ERASE_COUNT(10003)
		/// </summary>
		public const int		UPOS_DVS_EJ_ERASE_COUNT						 = 10003;

		/// <summary>
		/// UPOS_DVS_EJ_MEDIUM_REMOVED_COUNT(10004)
		/// </summary>
		public const int		UPOS_DVS_EJ_MEDIUM_REMOVED_COUNT				 = 10004;

		/// <summary>
		/// UPOS_DVS_EJ_MEDIUM_SIZE(10005)
		/// </summary>
		public const int		UPOS_DVS_EJ_MEDIUM_SIZE						 = 10005;

		/// <summary>
		/// UPOS_DVS_EJ_MEDIUM_FREE_SPACE(10006)
		/// </summary>
		public const int		UPOS_DVS_EJ_MEDIUM_FREE_SPACE					 = 10006;
		#endregion

		#region Literal Constant
		/// <summary>
		/// DVS_STR_ITEM_NAME_UPOS
		/// </summary>
		public const string		DVS_STR_ITEM_NAME_UPOS						 = "U_";

		/// <summary>
		/// DVS_STR_ITEM_NAME_VENDOR
		/// </summary>
		public const string		DVS_STR_ITEM_NAME_VENDOR						 = "M_";
		#endregion
	}
}
