namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	public class DisplayWindowConst
	{
		//------------------------------------------------------
		// Constants
		//------------------------------------------------------
		public const int ILLEGAL_DISPLAY_POSITION					= -2147483647 - 1;		// 0x80000000	Not used by printer common

		/// <summary>
		/// A value of -1 marks an attribute that is unknown.
		/// </summary>
		public const int DISP_ATTRIBUTE_UNKNOWN						= -1;					// 0xff

		/// <summary>
		/// The attribute flags are separate bits and can be combined with OR; for example, 0x0003
		/// means blink plus reverse.
		/// </summary>
		public const int BLINK_ATTRIBUTE_FLAG						= 0x0001;				// LgDisp doesn't have the equivalent attributes
		public const int REVERSE_ATTRIBUTE_FLAG						= 0x0002;				// Corresponding RVDisp attribute
		public const int BOLD_ATTRIBUTE_FLAG						= 0x0004;				// Corresponding BDDisp attribute

		public const byte ESC_CHARACTER								= 0x1B;			// esc
		public const byte CR_CHARACTER								= 0x0D;			// 
		public const byte LF_CHARACTER								= 0x0A;			// 
		/// <summary>
		/// Despite its name, this constant is 0x7F, not the space character.
		/// </summary>
		public const byte BLANK_CHARACTER							= 0x7F;			// 

		public const int WINDOW_TYPE_TEXT							= 0x0001;				// Text window
		public const int WINDOW_TYPE_GRAPHIC						= 0x0002;				// Graphics window

		public const int DATA_TYPE_CHARACTER						= 0x0001;				// Character data
		public const int DATA_TYPE_IMAGE							= 0x0002;				// Image data

		public const int FONT_TYPE_A								= 1;					// Font type A
		public const int FONT_TYPE_B								= 2;					// Font type B

		/// <summary>
		/// Selects the direction of a backward search: none, by column, or by row.
		/// </summary>
		public const int BACK_SEARCH_NONE							= 0;
		public const int BACK_SEARCH_COLUMN							= 1;
		public const int BACK_SEARCH_ROW							= 2;
		
		//------------------------------------
		// error 
		//------------------------------------
		public const int DISPLAY_WINDOW_ERROR_NOT_INITIALIZE		= 11;		// Instance not initialized

		public const int DISPLAY_WINDOW_ERROR_INITIALIZED			= 12;		// Instance already initialized

		public const int DISPLAY_WINDOW_ERROR_CREATE_INSTANCE		= 13;		// Instance creation failure

		public const int DISPLAY_WINDOW_ERROR_NOT_CRAETE_WINDOW		= 21;		// window not creation

		public const int DISPLAY_WINDOW_ERROR_CREATED_WINDOW		= 22;		// window already creation

		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_WINDOW		= 23;		// Window can not be created

		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_MODE			= 30;		// Mode error

		public const int DISPLAY_WINDOW_ERROR_TELETYPE_MODE			= 31;		// Teletype mode

		public const int DISPLAY_WINDOW_ERROR_MARQUEE_MODE			= 32;		// Marquee mode

		public const int DISPLAY_WINDOW_ERROR_MARQUEE_INIT_MODE		= 33;		// MexMarquee prohibited while display

		public const int DISPLAY_WINDOW_ERROR_CHARACTER				= 40;		// character error

		public const int DISPLAY_WINDOW_ERROR_ESC_BITMAP			= 41;		// BitmapESC error

		public const int DISPLAY_WINDOW_ERROR_VIEW_OVER				= 42;		// character output of view frame out

		public const int DISPLAY_WINDOW_ERROR_IMAGE					= 50;		// Image error

		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_POSITION		= 51;		// image display position is invalid

		public const int DISPLAY_WINDOW_ERROR_ILLEGAL_IMAGE			= 52;		// don't registed image number
	}
}
