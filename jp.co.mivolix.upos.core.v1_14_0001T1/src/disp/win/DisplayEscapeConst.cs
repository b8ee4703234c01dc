namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	using System;

	/// <summary> Escape sequence constant for Windows
	/// </summary>
	public class DisplayEscapeConst
	{
		/* Reverse definitions */
		public const System.String ESC_REVERSE = "rvC"; // Thanks to inverted 
		
		/* Blink definitions */
		public const System.String ESC_BLINK = "kC"; // Thanks to blinking 

		/* bold definitions */
		public const System.String ESC_BOLD = "bC"; // Thanks to boldfaced letters 

		/* BitMap */
		public const System.String ESC_BITMAP = "B"; // Thanks to bitmap mode 

		/* Vertical magnification */
		public const System.String ESC_VERTICAL_RATE = "vC"; // Thanks to vertical magnification 

		/* Horizontal magnification */
		public const System.String ESC_HORIZONTAL_RATE = "hC"; // Thanks to horizontal magnification

		/* Front/back (top/left) font size */
		public const System.String ESC_CHARACTER_RATE = "C"; // Thanks to front /rear character size

		/* Cancel extended functions */
		public const System.String ESC_NORMAL = "N"; // To cancel extended functions
	}
}
