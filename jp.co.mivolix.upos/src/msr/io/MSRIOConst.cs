namespace jp.co.mivolix.upos.msr.io {
	/// <summary>
	/// Track status, operation result and sentinel condition codes reuse the values 0 to 6, so a
	/// code only has meaning within its group.
	/// </summary>
	public class MSRIOConst {

		public const int TRACK_LENGTH								= 4;

        /// <summary>
        /// Fills the unused slots of the start and end sentinel arrays.
        /// </summary>
        public const char NO_SENTINEL = '\0';						//No sentinel character
        public const bool SUPPORT_SHIFT_IN_OUT = true;              //Is the Shift-IN/Out supported?
		/// <summary>
		/// Kept apart from TRACK_STATUS_SUCCESS so that an unread track is never taken as read.
		/// </summary>
		public const int TRACK_UNPROCESSING							= -1;	//yet unprocessed state(= BadCardData)

		public const int TRACK_STATUS_SUCCESS						= 0;
		public const int ERROR_TRACK_START_SENTINEL = 1;			//Start Sentinel error
		public const int ERROR_TRACK_END_SENTINEL = 2;				//End Sentinel error
		public const int ERROR_TRACK_PARITY = 3;					//Parity error
		public const int ERROR_TRACK_LRC = 4;						//LRC error


		public const int CARD_READ_SUCCESS						= 0;
		public const int ERROR_MSR_OPEN_DEVICE = 1;					//Device open error
		public const int ERROR_MSR_CLOSE_DEVICE = 2;				//Device closing error.
		public const int ERROR_MSR_ENABLE_DEVICE = 3;				//Device enabling error.
		public const int ERROR_MSR_DISABLE_DEVICE = 4;				//Device disabling error.
		public const int ERROR_MSR_BADPARAM = 5;					//Parameter error.
		public const int ERROR_MSR_ILLEGAL = 6;						//Function execution error



		//HookDriver
		public const byte TRACK_INFO_USE_TRACK1						= 0x01; //0000 0001
		/// <summary>
		/// These bits combine with OR; for example, tracks 1 and 2 with JIS2 give 0x01|0x02|0x08 =
		/// 0x0B.
		/// </summary>
		public const byte TRACK_INFO_USE_TRACK2						= 0x02; //0000 0010
		public const byte TRACK_INFO_USE_TRACK3						= 0x04; //0000 0100
		public const byte TRACK_INFO_USE_JIS2						= 0x08; //0000 1000
		public const byte TRACK_INFO_USE_GENERAL_FOOTER				= 0x10; //0001 0000
		public const byte TRACK_INFO_USE_KBTYPE_106					= 0x20; //0010 0000
        public const byte TRACK_INFO_SUPPORT_SHIFT_IN_OUT = 0x40;   //0100 0000

        public const char JIS2_REST_TRACK3_START_SENTINEL = ' ';     //Track3 start sentinel([Space]) of TrackJIS2 interpretation
        public const char JIS2_REST_TRACK3_END_SENTINEL = ' ';       //Track3 end sentinel([space]) of TrackJIS2 interpretation

		public const int	NOT_FOUND		= -1;
		public const int	SENTINEL_CONDITION_SUCCESS	= 0;	// Sentinel correct
		public const int	SENTINEL_CONDITION_START_ERROR	= 1;	// Start Sentinel error
		public const int	SENTINEL_CONDITION_END_ERROR	= 2;	// End Sentinel error
		public const int	SENTINEL_CONDITION_NOT_FOUND	= 3;	// Sentinel not found

	}
}
