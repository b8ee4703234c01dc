namespace jp.co.mivolix.upos.core.v1_11_0002.disp
{
	///<summary>
	///
	/// Classification/Name definitions of common constant of Display/Class declaration part
	/// 
	/// Classification/Name of common constants that Display services object uses is generically prescribed for this file.
	/// It defines it in this class. All the Display services object gets the definition from this class.
	/// Separate definition exists in each Display service object.
	/// (Class declaration part is same name, but the content is differnt.)
	/// This class consists of simple common constant.
	/// It cannot make it inherit. 
	/// Member variable/properties cannot be added to it.
	/// External class cannot be used.
	///
	///</summary>
    public class DisplayServiceConst
	{
		#region Parameter Module information

		/// <summary>Parameter non exists</summary>
		public const int	PARAM_SINGLE		= 0;

		/// <summary>Unknown Parameter</summary>
		public const int	PARAM_UNKWOUN		= -1;

		/// <summary>Parameter 1</summary>
		public const int	PARAM_FIRST			= 1;

		/// <summary>Parameter 2</summary>
		public const int	PARAM_SECOND		= 2;

		/// <summary>Parameter 3</summary>
		public const int	PARAM_THIRD			= 3;

		/// <summary>Parameter 4</summary>
		public const int	PARAM_FOURTH		= 4;

		/// <summary>Parameter 5</summary>
		public const int	PARAM_FIFTH			= 5;

		///<summary>Parameter 6</summary>
		public const int	PARAM_SIXTH			= 6;

		#endregion

		#region Character type

		/// <summary>USHORT character.</summary>
		public const int	FONT_TYPE_A			= 0;

		/// <summary>USHORT character.</summary>
		public const int	FONT_TYPE_B			= 1;

		#endregion			

		#region Display and marquee type

		/// <summary>Horizontal Display</summary>
		public const int	DIRECTION_HORIZONTAL	= 1;

		/// <summary>Vertical Display</summary>
		public const int	DIRECTION_VERTICAL	= 2;

		/// <summary>Horizontal and vertical display</summary>
		public const int	DIRECTION_ALL			= 3;

		#endregion	

		#region Common

		///<summary>Window is not formed.</summary>
		public const int	NOT_CREATE_WINDOW			= -1;

		#endregion
	}
}
