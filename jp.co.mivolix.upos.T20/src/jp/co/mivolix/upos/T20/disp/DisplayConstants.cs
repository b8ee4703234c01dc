namespace jp.co.mivolix.upos.T20.disp
{
	/// <summary>
	/// Index values of the DM-D500 service (font arrays, DirectIO data, window numbers; -1 is "no window").
	/// </summary>
	public class CommonLineDisplayConst
	{
		public const int LDSP_FONT_A_INDEX = 0;
		public const int LDSP_FONT_B_INDEX = 1;
		public const int LDSP_INDEX0 = 0;
		public const int LDSP_INDEX_MINUS_1 = -1;
	}

	/// <summary>
	/// DirectIO commands of the DM-D500 (UPOS_DI_CREATE_GRAPHIC, _SETLINESPACING, _SET_BITMAP_MODE,
	/// _GET_CURRENT_MODE, _SET_BKGCOLOR), as the core v1_14_0001T1 DM-D500 service numbers them.
	/// </summary>
	public enum LDDIO
	{
		REGIST_GRAPHIC = 101,
		SET_LINESPACE = 102,
		SET_FONT = 103,
		GET_MODE = 104,
		CHANGE_GW_STYLE = 105,
	}

	/// <summary>Current window mode answered by UPOS_DI_GET_CURRENT_MODE: text (attribute) or graphic</summary>
	public enum DispBMMode
	{
		ATTRIBUTE = 0,
		GRAPHIC = 1,
	}

	/// <summary>CapBlink: the whole window blinks</summary>
	public enum DispBlink
	{
		WINDOW = 1,
	}

	/// <summary>CapCursorType: no cursor</summary>
	public enum DispCursorType
	{
		NONE = 0,
	}

	/// <summary>CapReadBack (single character) and CapReverse (each character)</summary>
	public enum DispFunction
	{
		PARTIAL = 1,
		FULL = 2,
	}

	/// <summary>DeviceDescriptors: none</summary>
	public enum DispDescriptors
	{
		NONE = 0,
	}
}
