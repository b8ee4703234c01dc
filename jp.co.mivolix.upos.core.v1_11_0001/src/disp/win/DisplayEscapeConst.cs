/*
 * Holds string constants for display escape sequences, one per text attribute or mode; because
 * they are const, their values are compiled into every caller.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0001.disp.win
{
	
	public class DisplayEscapeConst
	{
		
		public const System.String ESC_REVERSE = "rvC";
		public const System.String ESC_BLINK = "kC";
		public const System.String ESC_BOLD = "bC";
		public const System.String ESC_BITMAP = "B";
		public const System.String ESC_VERTICAL_RATE = "vC";
		public const System.String ESC_HORIZONTAL_RATE = "hC";
		public const System.String ESC_CHARACTER_RATE = "C";
		public const System.String ESC_NORMAL = "N";
	}
}
