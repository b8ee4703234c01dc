namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd {
	/// <summary>
	/// <p>The class including the convert function from Unicode to character code.</p>
	/// </summary>
	/// <since> Common-V1.0.0</since>
	public class UnicodeCharacterCode {
		/// <summary>
		/// <p>Creates the command switching KANJI mode.</p>
		/// </summary>
		/// <param name="iKanjiSet">Use Kanji codepage.</param>
		/// <returns> Kanji command.</returns>
		/// <since> Common-V1.0.0</since>
		public byte[] CreateKANJICommand(int iKanjiSet) {
			byte[] abyCommand = null;
			// A kanji set of 0 gives an empty command, so nothing is sent.
			if (iKanjiSet == 0) {
				return new byte[0];
			} else if (iKanjiSet == 932) {
				abyCommand = new byte[] { 
					0x1c,
					0x43,
					0x01,
				};
			} else {
				abyCommand = new byte[] { 
					0x1c,
					0x26,
				};
			}
			return abyCommand;
		}

		/// <summary>
		/// <p>Creates the command canceling KANJI mode.</p>
		/// </summary>
		/// <returns> Kanji cancel command.</returns>
		/// <since> Common-V1.0.0.
		/// </since>
		public byte[] CreateKANJIResetCommand() {
			// Both kanji cancel sequences are sent together, so this works whichever switching
			// command was used.
			byte[] abyCommand = { 
				0x1c,
				0x43,
				0x00,
				0x1c,
				0x2e,
			};
			return abyCommand;
		}

		/// <summary>
		/// <p>Creates the command switching Character Table.</p>
		/// </summary>
		/// <param name="iCharacterTable">Character Table.</param>
		/// <returns> Character Table command.</returns>
		/// <since> Common-V1.0.0.
		/// </since>
		public byte[] CreateCharTableSelectCommand(int iCharacterTable) {
			//Character table is 0xFF or 0xFE.
			if (iCharacterTable != 0xff && iCharacterTable != 0xfe) {
				return new byte[0];
			}
			byte[] abyCommand = new byte[] { 
				0x1b,
				0x74,
				(byte)iCharacterTable,
			};
			return abyCommand;
		}

		/// <summary>
		/// <p>Creates the command switching codepage mode.</p>
		/// </summary>
		/// <param name="iInternationalChar">Countory code definition.</param>
		/// <param name="iKanjiSet">Kanji codepage definition.</param>
		/// <returns>International Charactor command.</returns>
		/// <since> Common-V1.0.0.
		/// </since>
		public byte[] CreateInternationalCharSelectCommand(int iInternationalChar, int iKanjiSet) {
			byte[] abyCommand = new byte[] { 
				0x1b,
				0x52,
				(byte)iInternationalChar
			};

			// Only the low byte is compared, so 255 and 511 both count as 0xFF. The third byte is
			// then chosen from the kanji set, and for other kanji sets the byte stays 0xFF.
			if ((byte)iInternationalChar == 0xff) {
				if (iKanjiSet == 932) {
					abyCommand[2] = 0x08;
				} else if (iKanjiSet == 936 || iKanjiSet == 950) {
					abyCommand[2] = 0x0f;
				}
			} else {
				abyCommand[2] = (byte)iInternationalChar;
			}
			return abyCommand;
		}

	}
}
