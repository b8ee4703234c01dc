namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Management MicroQR creation class
	/// </summary>
	/// <remarks>
	/// <para>This class is used for creation of MicroQR</para>
	/// </remarks>
	public class MicroQRCreator : QR1Creator
	{
	/*
	 * Member constants/variables
	 */

		/// <summary>mode indicator:unknown mode(-1) value.</summary>
		protected const int MODE_UNKNOWN
			= -1;

		/// <summary>character mode indicator:number mode(0) value.</summary>
		protected const int MODE_NUMBER
			= 0;

		/// <summary>character mode indicator:alphabet mode(1) value</summary>
		protected const int MODE_ALPHABET
			= 1;

		/// <summary>character mode indicator:8bit byte mode(2) value</summary>
		protected const int MODE_BINARY
			= 2;

		/// <summary>character mode indicator:kanji mode(3) value</summary>
		protected const int MODE_KANJI
			= 3;

		/// <summary>mode identifier:number mode</summary>
		protected int[]
				m_aiIndicator_Micro_Number
				= {3, 4, 5, 6};

		/// <summary>mode identifier:alphabet mode</summary>
		protected int[]
				m_aiIndicator_Micro_Alphabet
				= {0, 3, 4, 5};

		/// <summary>mode identifier:8bit byte mode</summary>
		protected int[]
				m_aiIndicator_Micro_Binary
				= {0, 0, 4, 5};

		/// <summary>mode identifier:kanji mode</summary>
		protected int[]
				m_aiIndicator_Micro_Kanji
				= {0, 0, 3, 4};

		/// <summary>bit capacity of each version (M1 to M4)</summary>
		protected int[] m_aiBit3
				= {20,  40,  84,128};

	/*
	 * Constructor
	 */

		/// <summary>initialization class</summary>
		/// <remarks>
		/// <para>Two-dimensional symbol (MicroQR) is initialized and
		/// a class is created.</para>
		/// </remarks>
		public MicroQRCreator()
		{
			// "MicroQR"
			m_byQRModel = 51;
			// GetVersion indexes m_aiBit with the same 0 to 3 position as the indicator tables, so
			// all of these must stay four entries long.
			m_aiBit = m_aiBit3;

			// Smallest module width this creator accepts for Micro QR.
			m_iMinModuleWidth =  3;

			// mode identifier：number mode
			m_aiIndicator_Number = m_aiIndicator_Micro_Number;

			// mode identifier：alphabet mode
			m_aiIndicator_Alphabet = m_aiIndicator_Micro_Alphabet;

			// mode identifier：8bit byte mode
			m_aiIndicator_Binary = m_aiIndicator_Micro_Binary;

			// mode identifier：kanji mode
			m_aiIndicator_Kanji = m_aiIndicator_Micro_Kanji;
		}

	/*
	 * Body of a method
	 */
		/// <summary>
		/// Protected method (refrection access)
		/// Acquires the symbol number which conforms to the model number and barcode character string.
		/// </summary>
		/// <remarks>
		/// <para>Acquires the symbol number from model numbers and character strings to print.</para>
		/// </remarks>
		/// <param name="abyBarCodeData">character strings to print</param>
		/// <returns> (0 or more) number of symbols decided suitably for barcode printing</returns>
		/// <exception cref="PrintBarCodeException">
		/// <para>The length of the character string is out of range.</para>
		/// <para>It is the size which is not able to print two-dimensional symbol. size is too small</para>
		/// </exception>
		protected override int GetVersion(byte[] abyBarCodeData)
		{
			// iVersion is both the loop's result and the index into m_aiBit, so it holds a 1-based
			// version only after a successful fit; 0 means no version fits.
			int iVersion
					= 0;

			int[] mode = new int[1];

			// Count of sending data
			int iLength
					= abyBarCodeData.Length;

			int iIndex
					= 0;

			int iBitNum
					= 0;

			// Bit number for Micro QR code version ranking evaluation
			int iBit
					= 0;

			// Bit length variable used in GetCount
			int iCount
					= 0;

			// Numeric mode
			int iQRNumberCount
					= 0;

			// Alphabet mode
			int iQRAlphaCount
					= 0;

			// 8 bit byte mode
			int iQRByteCount
					= 0;

			// Kanji mode
			int iQRKanjiCount
					= 0;

			// Processing number
			int iQRSectionCount = 0;

			// Getting a bit length by () arithmetic
			while (iLength > 0)
			{
				// I want GetCount using bit length information about
				// current data type
				iCount
					= GetCount(
							abyBarCodeData,
							iIndex,
							iLength,
							mode
						);

				// Bit cost per segment: numeric packs 3 digits into 10 bits with remainders of 4
				// or 7, alphanumeric packs 2 characters into 11 bits with 6 for a lone one, byte
				// uses 8 bits and kanji 13. For example, 7 digits give 2*10 + 4 = 24 bits.
				switch (mode[0])
				{
				// numeric mode
				case MODE_NUMBER:
				{
					iBit = (iCount / 3) * 10;

					if ((iCount % 3) == 1)
					{
						iBit = iBit + 4;
					}
					else if ((iCount % 3) == 2)
					{
						iBit = iBit + 7;
					}

					iQRNumberCount++;
				}
					break;

				// Alphabet mode
				case MODE_ALPHABET:
				{
					iBit = (iCount / 2) * 11;

					if ((iCount % 2) == 1)
					{
						iBit = iBit + 6;
					}

					iQRAlphaCount++;
				}
					break;

				// 8 bit byte mode
				case MODE_BINARY:
				{
					iBit = iCount * 8;

					iQRByteCount++;
				}
					break;

				// Kanji mode
				case MODE_KANJI:
				{
					iBit = iCount * 13;

					iQRKanjiCount++;
				}
					break;

				// An unknown mode adds the iBit left over from the previous segment again. It
				// still advances by iCount, so the loop only ends if GetCount returns a positive
				// count.
				default:
					break;
				}

				// Next acquisition index
				iIndex = iIndex + iCount;

				// barcode string length
				iLength = iLength - iCount;

				// Bit length in Micro QR code version M1 ~ M4
				iBitNum = iBitNum + iBit;

				// Processing increment
				iQRSectionCount++;
			}


			// Micro QR code version decision processing
			// Model number is sequentially applied to M1 → M2 → M3 → M4
			int iLoop = 0;

			iVersion = 0;

			// Extra bits per segment, one per step from M1 to M4, which are added on top of the
			// mode-indicator bits.
			int[] emphasize_and_store_size = new int[] { 0, 1, 2, 3 };

			while (iLoop < 4)
			{
				int iLastQRSectionCount = 0;

				// A zero in an indicator table means the mode is not allowed in that version
				// (alphabet from M2, byte and kanji from M3), so the version is skipped.
				if (
					(
						((iQRNumberCount > 0) && (m_aiIndicator_Number[iLoop] == 0)) ||
						((iQRAlphaCount > 0) && (m_aiIndicator_Alphabet[iLoop] == 0)) ||
						((iQRByteCount > 0) && (m_aiIndicator_Binary[iLoop] == 0)) ||
						((iQRKanjiCount > 0) && (m_aiIndicator_Kanji[iLoop] == 0))
					)
				)
				{
					iVersion++;
				}
				else
				{
					// When it was able to collect bit length of each data types
					iBit
						= iBitNum +
							(iQRNumberCount * m_aiIndicator_Number[iLoop]) +
							(iQRAlphaCount * m_aiIndicator_Alphabet[iLoop]) +
							(iQRByteCount * m_aiIndicator_Binary[iLoop]) +
							(iQRKanjiCount * m_aiIndicator_Kanji[iLoop])
						;

					// When symbol number is lower than temporary symbol number for version decision
					iLastQRSectionCount = iQRSectionCount * emphasize_and_store_size[iLoop];

					// Adds the per-segment overhead for this version before comparing against the
					// version's bit capacity.
					iBit = iBit + iLastQRSectionCount;

					// m_aiBit is m_aiBit3 here, so the capacities are 20, 40, 84 and 128 bits for
					// M1 to M4. Incrementing before the break turns the 0-based index into the
					// 1-based version that is returned.
					if (iBit <= m_aiBit[iVersion])
					{
						iVersion++;
						break;
					}
					else
					{
						iBit = iBit - iLastQRSectionCount;

						// If M4 also overflows, iVersion goes back to 0 so the check below throws.
						if ((iVersion + 1) >= m_aiBit3.Length)
						{
							iVersion = 0;
						}
						else
						{
							iVersion++;
						}
					}
				}

				// Next model number
				iLoop++;
			}

			// Zero means the data is empty or fits no version from M1 to M4.
			if (iVersion == 0)
			{
				// Argument value check error
				throw new PrintBarCodeException(
						1004,
						"\"data\" parameter is illegal."
					);
			}

			return iVersion;
		}

		/// <summary>
		/// Protected method (refrection access)
		/// Calculation of number of modules about symbol number
		/// </summary>
		/// <remarks>
		/// <para>Number of symbols calculates number of modules based on symbol number.</para>
		/// </remarks>
		/// <exception cref="PrintBarCodeException">Size is too small.</exception>
		/// <param name="iVersion">symbol number</param>
		/// <returns>Number of modules</returns>
		protected override int GetNumModules(int iVersion)
		{
			if (iVersion < 1 || iVersion > 4)
			{
				// Symbol number check error
				throw new PrintBarCodeException(
						1004,
						"\"data\" is too big to fit in the form."
					);
			}
			else
			{
				// Side length grows by 2 modules per version: M1 = 11, M2 = 13, M3 = 15, M4 = 17.
				return 9 + (iVersion << 1);
			}
		}

		/// <summary>
		/// Protected method (refrection access)
		/// Margin size is set based on print barcode character string.
		/// </summary>
		/// <remarks>
		/// <para>Sets margin size based on print barcode character string.</para>
		/// </remarks>
		/// <param name="abyBarCodeData">print barcode character string</param>
		protected override void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Micro QR uses a 2-module quiet zone on every side, derived from the module width.
			int	iNumOfModules = 2;

			// Side and bottom margin size set
			m_iLeftMargin	= m_iModuleWidth * iNumOfModules;
			m_iRightMargin	= m_iModuleWidth * iNumOfModules;
			m_iTopMargin	= m_iModuleWidth * iNumOfModules;
			m_iBottomMargin	= m_iModuleWidth * iNumOfModules;
		}
	}
}
