namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	///<summary>
	///
	/// Definitions of Message string related to window object::Class declaration part
	/// 
	/// Message of error that occurs in the window object is defined in this file.
	/// This class consists of simple common constant.
	/// It cannot make it inherit.
	/// Member variable/properties cannot be added to it.
	/// External class cannot be used.
	///
	///</summary>
    public class DisplayWindowErrorStringConst
	{


		#region Display error message

		/// <summary>Error message that it does not possess an initial execution yet "The instance is not initialized"</summary>
        public const string ERROR_STR_WIN_NOT_INITIALIZE		= "The instance is not initialized.";
		/// <summary>Error message that initial execution is already completed" instance has already been initialized "</summary>
		public const string ERROR_STR_WIN_INITIALIZED			= "The instance is already initialized.";
		/// <summary>Error message that failed in instance building of "Cannot create an instance"</summary>
		public const string ERROR_STR_WIN_CREATE_INSTANCE		= "Could not create an instance.";
		/// <summary>Error message that there is no display window "Cannot run on current window mode"</summary>
		public const string ERROR_STR_WIN_ILLEGAL_WINDOW		= "This operation cannot be performed in the current window mode.";
		/// <summary>Error message that there is no window operation mode "performed mode of window is illegal"</summary>
		public const string ERROR_STR_WIN_ILLEGAL_MODE			= "The operation mode of the window is illegal.";
		/// <summary>Error message that it is a character display method mode "teletype Mode"</summary>
		public const string ERROR_STR_WIN_TELETYPE_MODE			= "Teletype mode";			
		/// <summary>Error message that it is a character marquee mode "Marquee is in execution."</summary>
		public const string ERROR_STR_WIN_MARQUEE_MODE			= "Marquee is in execution.";			
		/// <summary>Error message that it is a initial execution marquee mode "Marquee initialization modeʼ</summary>
		public const string ERROR_STR_WIN_MARQUEE_INIT_MODE		= "Marquee initialization mode";			
		/// <summary>Error message that escape sequence "image of escape sequence image cannot be instructed in this operation mode"</summary>
		public const string ERROR_STR_WIN_ESC_BITMAP			= "The image by escape sequence cannot be indicated in this operation mode.";
		/// <summary>Error message that display range is insufficient "viewports for displaying specified characters is narrow"</summary>
		public const string ERROR_STR_WIN_VIEW_OVER				= "The width of the view port is too narrow to indicate the specified character.";
		/// <summary>Error message that no further operation is possible because it has been displayed in the end "image is large in specified point to indicate"</summary>
		public const string ERROR_STR_WIN_ILLEGAL_POSITION		= "The image is too big to indicate from the specified position.";
	
		#endregion
	}
}
