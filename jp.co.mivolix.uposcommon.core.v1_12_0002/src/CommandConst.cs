using System;

namespace jp.co.mivolix.uposcommon.core.v1_12_0002.util {
	/// <summary>
	/// Printer commands sent by UnicodeCharacterControl.
	/// </summary>
	public class CommandConst {
		/// <summary>
		/// FS &amp; : select Kanji character mode
		/// </summary>
		public const String CMD_SET_FONTMODE_KANJI = "\u001C&";
	}
}
