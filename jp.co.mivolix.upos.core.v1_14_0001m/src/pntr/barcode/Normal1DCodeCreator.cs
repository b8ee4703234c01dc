/*
 * Turns raw barcode data into a printer byte command for ten symbology codes. The setters check
 * and store height, width, font, text position and symbology. CreateBarCodeCommand picks a
 * per-symbology builder, which runs a CheckParameter step, then a CheckSize step, then
 * CheckQuietZone, then GenerateCommand. These steps share state and must run in that order:
 * CheckDataCodabar and CheckDataCode93 fill m_iWideCount, CheckDataCode128 fills m_iCode128Length,
 * and CheckSize overwrites m_iWidth with the width actually produced. Parsed Code128 input is
 * first rewritten, turning digit pairs after {C into single byte values, and then goes down the
 * ordinary Code128 path.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.barcode
{
	public class Normal1DCodeCreator:Base1DCode, BaseCode
	{
		/// <summary>
		/// Module-width lookup tables indexed by module width. With the constructor's minimum of 2
		/// and maximum of Length - 1 = 6, only entries 2 to 6 are read. CheckSize_ITF computes the
		/// width as CONST[w] + WIDTH[w] × data length.
		/// </summary>
		private static readonly int[] ITF_PROP_CONST = new int[] { 0, 9, 17, 26, 34, 43, 52 };
		private static readonly int[] ITF_PROP_WIDTH = new int[] { 0, 9, 16, 25, 32, 41, 50 };
		/// <summary>
		/// At module width w, Codabar costs MWIDE[w] per wide character plus NWIDE[w] per other
		/// character, minus w, as computed in CheckSize_Codabar.
		/// </summary>
		private static readonly int[] CODABAR_PROP_MWIDE = new int[] { 0, 14, 25, 39, 50, 64, 78 };
		private static readonly int[] CODABAR_PROP_NWIDE = new int[] { 0, 12, 22, 34, 44, 56, 68 };
		/// <summary>
		/// At module width w, Code39 width is PROP[w] × (data length + 2) − w, as computed in
		/// CheckSize_Code39.
		/// </summary>
		private static readonly int[] CODE39_PROP = new int[] { 0, 16, 29, 45, 58, 74, 90 };


		/// <summary>
		/// Code set states tracked by CheckDataCode128. CODE_A_SHIFT comes from set A and is
		/// validated like set B; CODE_B_SHIFT comes from set B and is validated like set A. Both
		/// revert after one data character.
		/// </summary>
		protected const int CODE_A = 1;
		protected const int CODE_B = 2;
		protected const int CODE_C = 3;
		protected const int CODE_A_SHIFT = 4;
		protected const int CODE_B_SHIFT = 5;

		/// <summary>
		/// Added to every base width before dividing and to every resulting width. Nothing in this
		/// class assigns it.
		/// </summary>
		protected int m_iAdjustor;
		/// <summary>
		/// Count of characters that CheckDataCodabar or CheckDataCode93 classes as wide.
		/// CheckSize_Codabar and CheckSize_Code93 read it, so the data check must run first on the
		/// same data.
		/// </summary>
		protected int m_iWideCount;
		/// <summary>
		/// Symbol character count produced by CheckDataCode128: one for each {X control pair and
		/// one for each plain data byte. CheckSize_Code128 turns it into a base width.
		/// </summary>
		protected int m_iCode128Length;

		protected int m_iHeight;
		/// <summary>
		/// Holds the requested width in dots until a CheckSize method overwrites it with the width
		/// produced. After a build, GetWidth returns the rounded result, and a later build starts
		/// from that value.
		/// </summary>
		protected int m_iWidth;
		protected int m_iMaxHeight;
		protected int m_iMaxWidth;
		/// <summary>
		/// Quiet-zone sizes set by CheckQuietZone on each build: the symbology's margin base times
		/// the chosen module width.
		/// </summary>
		protected int m_iLeftMargin;
		protected int m_iRightMargin;

		/// <summary>
		/// Module-width range for symbologies sized by dividing the width by a base width;
		/// quotients outside 2–6 are clamped into it.
		/// </summary>
		protected int m_iMin_UPC_EAN_Code93_Code128 = 2;
		protected int m_iMax_UPC_EAN_Code93_Code128 = 6;

		//ITF
		protected int[] m_aiITF_PROP_CONST = new int[6];
		protected int[] m_aiITF_PROP_WIDTH = new int[6];
		protected int m_iMin_ITF = 2;
		protected int m_iMax_ITF = 6;

		//Codabar
		protected int[] m_aiCODABAR_PROP_MWIDE = new int[6];
		protected int[] m_aiCODABAR_PROP_NWIDE = new int[6];
		protected int m_iMin_Codabar = 2;
		protected int m_iMax_Codabar = 6;

		//Code39
		protected int[] m_aiCODE39_PROP = new int[6];
		protected int m_iMin_Code39 = 2;
		protected int m_iMax_Code39 = 6;

		//TextFont
		protected int m_iFontHeight_FONTA = 24;
		protected int m_iFontHeight_FONTB = 17;
		protected int m_iFontHeight_FONTC = 16;

		//PropertyInitialValue
		protected int m_iFont = 1;
		protected int m_iText = -11;
		protected int m_iSymbologyType = 101;
		/// <summary>
		/// Lower clamp used only by CheckSize_Code128, in place of m_iMin_UPC_EAN_Code93_Code128;
		/// SetMinimumModuleSize can change it.
		/// </summary>
		protected int m_iMinCode128 = 2;

		public Normal1DCodeCreator()
		{
			// The fields now refer to the static arrays themselves, replacing the six-entry arrays
			// from the field initializers, so writing into one changes it for every instance.
			m_aiITF_PROP_CONST = ITF_PROP_CONST;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH;
			m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE;
			m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE;
			m_aiCODE39_PROP = CODE39_PROP;

			m_iMin_UPC_EAN_Code93_Code128 = 2;
			m_iMin_ITF = 2;
			m_iMin_Codabar = 2;
			m_iMin_Code39 = 2;

			m_iMax_UPC_EAN_Code93_Code128 = 6;
			// Each maximum is the last index of its table, which is 6 for the seven-entry tables.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;
		}

		public virtual int GetLeftMargin() {
			return m_iLeftMargin;
		}

		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		public virtual void SetFont(int iFont)
		{
			// Only the single-bit values 1, 2, 4, 8 and 16 pass; GenerateCommand maps them, in
			// that order, to font bytes 0 to 4.
			if ((iFont == 1) ||
				(iFont == 2) ||
				(iFont == 4) ||
				(iFont == 8) ||
				(iFont == 16)
				)
			{
				m_iFont = iFont;
			}
			else {
				throw new IllegalParameterException(-1004, "Can't use the font type.");
			}
		}

		public virtual void SetText(int iText)
		{
			// GenerateCommand maps the three allowed positions -11, -12 and -13 to bytes 0, 1 and
			// 2.
			if ((iText == -11) || (iText == -12) || (iText == -13))
			{
				m_iText = iText;
			}
			else {
				throw new IllegalParameterException(1004, "textPosition");
			}
		}

		public virtual void SetSymbologyType(int iSymbologyType)
		{
			// Each accepted value has a case in CreateBarCodeCommand; 105 is not among them. 123
			// selects the parsed Code128 input form, which is rewritten and then built as 110.
			if ((iSymbologyType == 101) ||
				(iSymbologyType == 102) ||
				(iSymbologyType == 103) ||
				(iSymbologyType == 104) ||
				(iSymbologyType == 106) ||
				(iSymbologyType == 107) ||
				(iSymbologyType == 108) ||
				(iSymbologyType == 109) ||
				(iSymbologyType == 110) ||
				(iSymbologyType == 123)
				)
			{
				m_iSymbologyType = iSymbologyType;
			}
			else {
				throw new IllegalParameterException(1004, "symbology");
			}
		}

		public virtual int GetHeight() {
			return m_iHeight;
		}

		public virtual void SetHeight(int iHeight)
		{
			// Height is emitted as a single byte by GenerateCommand, and the range 1–255 fits it.
			if ((iHeight >= 1) && (iHeight <= 255))
			{
				m_iHeight = iHeight;
			}
			else {
				throw new IllegalParameterException(1004, "height");
			}

		}

		public virtual int GetWidth() {
			return m_iWidth;
		}

		public virtual void SetWidth(int iWidth)
		{
			if ((iWidth >= 0) || (iWidth <= this.m_iMaxWidth))
			{
				// Only a request: the CheckSize step later replaces it with the width that the
				// chosen module width yields.
				m_iWidth = iWidth;
			}
			else {
				throw new IllegalParameterException(1004, "width");
			}
		}

		public virtual void SetMaxHeight(int iMaxHeight) {
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else {
				throw new IllegalParameterException(1004, "height");
			}
		}

		/// <summary>
		/// CheckHeightWidth rejects any build whose m_iWidth exceeds this value.
		/// </summary>
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else {
				throw new IllegalParameterException(1004, "width");
			}
		}

		public virtual void SetMinimumModuleSize(int iSize) {
			// The value is kept only while the symbology is 123, so SetSymbologyType(123) must
			// come first. No range is enforced, and the stored minimum also applies to later
			// builds with symbology 110.
			if (m_iSymbologyType == 123)
			{
				m_iMinCode128 = iSize;
			}
		}

		public virtual int GetFontHeight(int iFontType) {
			return 0;
		}

		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyBarCodeCommand = new byte[0];
			// A null array is rejected before dispatch, because every builder reads the data's
			// length.
			if (Equals(abyBarCodeData, null))
			{
				throw new IllegalParameterException(1004, "data");
			}

			// Each case hands the data to its builder, which returns the complete command or
			// throws from its checks.
			switch (m_iSymbologyType)
			{
			case 101:
				abyBarCodeCommand = CreateBarCodeCommand_UPCA(abyBarCodeData);
				break;
			case 102:
				abyBarCodeCommand = CreateBarCodeCommand_UPCE(abyBarCodeData);
				break;
			case 103:
				abyBarCodeCommand = CreateBarCodeCommand_EAN8(abyBarCodeData);
				break;
			case 104:
				abyBarCodeCommand = CreateBarCodeCommand_EAN13(abyBarCodeData);
				break;
			case 106:
				abyBarCodeCommand = CreateBarCodeCommand_ITF(abyBarCodeData);
				break;
			case 107:
				abyBarCodeCommand = CreateBarCodeCommand_Codabar(abyBarCodeData);
				break;
			case 108:
				abyBarCodeCommand = CreateBarCodeCommand_Code39(abyBarCodeData);
				break;
			case 109:
				abyBarCodeCommand = CreateBarCodeCommand_Code93(abyBarCodeData);
				break;
			case 110:
				abyBarCodeCommand = CreateBarCodeCommand_Code128(abyBarCodeData);
				break;
			case 123:
				abyBarCodeCommand = CreateBarCodeCommand_Code128_Parsed(abyBarCodeData);
				break;
			default:
				throw new IllegalParameterException(1004, "symbology");
			}

			return abyBarCodeCommand;

		}

		/// <summary>
		/// The fixed-layout builders share this sequence: validate the data, derive the module
		/// width from the base width, scale the quiet zones, then emit the command. Example with
		/// m_iWidth 300: 300 / 95 = 3, so m_iWidth becomes 285 and the margins are 11 × 3 = 33 and
		/// 7 × 3 = 21.
		/// </summary>
		protected virtual byte[] CreateBarCodeCommand_UPCA(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x41;
			int iBaseWidth = 95;
			int iLeftMarginBase = 11;
			int iRightMarginBase = 7;

			CheckParameter_UPCA(abyBarCodeData);

			iSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		protected virtual byte[] CreateBarCodeCommand_UPCE(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x42;
			int iBaseWidth = 51;
			int iLeftMarginBase = 11;
			int iRightMarginBase = 7;

			CheckParameter_UPCE(abyBarCodeData);

			iSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		protected virtual byte[] CreateBarCodeCommand_EAN8(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x44;
			int iBaseWidth = 67;
			int iLeftMarginBase = 7;
			int iRightMarginBase = 7;

			CheckParameter_EAN8(abyBarCodeData);

			iSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		protected virtual byte[] CreateBarCodeCommand_EAN13(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x43;
			int iBaseWidth = 95;
			int iLeftMarginBase = 11;
			int iRightMarginBase = 7;

			CheckParameter_EAN13(abyBarCodeData);

			iSize = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		/// <summary>
		/// ITF, Codabar and Code39 are sized from lookup tables instead of a fixed base width. This
		/// builder and the variable-length builders below all use 10 as the margin base on both
		/// sides.
		/// </summary>
		protected virtual byte[] CreateBarCodeCommand_ITF(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x46;
			int iLeftMarginBase = 10;
			int iRightMarginBase = 10;

			CheckParameter_ITF(abyBarCodeData);

			iSize = CheckSize_ITF(abyBarCodeData);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		protected virtual byte[] CreateBarCodeCommand_Codabar(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x47;
			int iLeftMarginBase = 10;
			int iRightMarginBase = 10;

			CheckParameter_Codabar(abyBarCodeData);

			iSize = CheckSize_Codabar(abyBarCodeData);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		protected virtual byte[] CreateBarCodeCommand_Code39(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x45;
			int iLeftMarginBase = 10;
			int iRightMarginBase = 10;

			CheckParameter_Code39(abyBarCodeData);

			iSize = CheckSize_Code39(abyBarCodeData);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		/// <summary>
		/// Validation must come before sizing: CheckDataCode93 sets m_iWideCount, which
		/// CheckSize_Code93 folds into the base width.
		/// </summary>
		protected virtual byte[] CreateBarCodeCommand_Code93(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x48;
			int iLeftMarginBase = 10;
			int iRightMarginBase = 10;

			CheckParameter_Code93(abyBarCodeData);

			iSize = CheckSize_Code93(abyBarCodeData);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		protected virtual byte[] CreateBarCodeCommand_Code128(byte[] abyBarCodeData)
		{
			int iSize = 0;
			byte byBarCode = 0x49;
			int iLeftMarginBase = 10;
			int iRightMarginBase = 10;

			CheckParameter_Code128(abyBarCodeData);

			iSize = CheckSize_Code128(abyBarCodeData);
			CheckQuietZone(iLeftMarginBase, iRightMarginBase, iSize);

			return GenerateCommand(abyBarCodeData, byBarCode, iSize);
		}

		/// <summary>
		/// Rewrites the digit runs after each {C header into one byte per digit pair, then passes
		/// the result to the ordinary Code128 builder. Example: "{B12{C1234{1567" becomes "{B12{C",
		/// then bytes 12 and 34, then "{1", then bytes 5 and 67 ("567" is padded to "0567").
		/// </summary>
		protected virtual byte[] CreateBarCodeCommand_Code128_Parsed(byte[] abyBarCodeData)
		{
			// The raw input is validated first, so a malformed header sequence fails before any
			// conversion. The Code128 builder validates the converted bytes again.
			CheckParameter_Code128(abyBarCodeData);

			// byte to char
			System.Text.ASCIIEncoding baseCoder = new System.Text.ASCIIEncoding();

			System.Text.Decoder decoder = baseCoder.GetDecoder();
			System.Text.Encoder encoder = baseCoder.GetEncoder();

			// ASCII decoding yields one char per byte, so a char array the length of the data
			// holds the whole result.
			char[] charSource = new char[abyBarCodeData.Length];
			decoder.GetChars(abyBarCodeData, 0, abyBarCodeData.Length, charSource, 0);
			//String
			string resultString = new string(charSource);

			//Conversion
			System.Text.StringBuilder strTemp = new System.Text.StringBuilder();
			string strCHeader = "{C";
			string strAHeader = "{A";
			string strBHeader = "{B";

			int iPosTemp = 0;
			while (iPosTemp < resultString.Length)
			{
				// Each pass does one of two things. If a {C remains, it copies the text up to and
				// including that {C and converts the segment after it; otherwise it copies the
				// rest unchanged.
				int iChangeCodeBeforeAPosition = resultString.IndexOf(strCHeader, iPosTemp);
				if (iChangeCodeBeforeAPosition != -1)
				{
					//String before the code C header is copied as it is
					strTemp.Append(resultString.Substring(iPosTemp,
							(iChangeCodeBeforeAPosition + 2) - iPosTemp));

					int iChangeCodeAfterAPosition = resultString.IndexOf(strAHeader, iChangeCodeBeforeAPosition + 2);
					int iChangeCodeAfterBPosition = resultString.IndexOf(strBHeader, iChangeCodeBeforeAPosition + 2);
					int iChangeCodeAfterCPosition = resultString.IndexOf(strCHeader, iChangeCodeBeforeAPosition + 2);

					int iNextCodeHeader =
						Check_Code128_CodeHeader(iChangeCodeAfterAPosition, iChangeCodeAfterBPosition, iChangeCodeAfterCPosition);

					// With no later {A, {B or {C, the code C segment runs to the end of the input.
					if (iNextCodeHeader == -1)
					{
						iNextCodeHeader = resultString.Length;
					}

					//String since the code C header
					string strCstring = resultString.Substring(iChangeCodeBeforeAPosition + 2,
						iNextCodeHeader - (iChangeCodeBeforeAPosition + 2));

					// Parsing
					strTemp.Append(CreateCode128_Paesed_CodeC(strCstring));

					// The next header is left for the following pass, which copies it unchanged
					// unless it is another {C.
					iPosTemp = iNextCodeHeader;
				} else {
					strTemp.Append(resultString.Substring(iPosTemp,
											resultString.Length - iPosTemp));
					iPosTemp = resultString.Length;
				}
			}

			// Conversion string to byte
			char[] charAfterConvert = strTemp.ToString().ToCharArray();
			byte[] byteAfterConvert = new byte[charAfterConvert.Length];
			// Converted values never exceed 99, so every char fits a single ASCII byte and the
			// output array matches the char count.
			encoder.GetBytes(charAfterConvert, 0,
				charAfterConvert.Length, byteAfterConvert, 0, true);

			return CreateBarCodeCommand_Code128(byteAfterConvert);
		}

		/// <summary>
		/// Splits a code C segment at each {1 marker and keeps the markers. The digits of each run
		/// are turned, two at a time, into a char holding their numeric value. Example: "1234{1567"
		/// gives chars 12 and 34, then "{1", then 5 and 67.
		/// </summary>
		protected virtual string CreateCode128_Paesed_CodeC(string strInputData)
		{
			string strHeader = "{1";
			int iPosTemp = 0;
			System.Text.StringBuilder strTemp = new System.Text.StringBuilder();

			while (iPosTemp < strInputData.Length)
			{
				int iNextHeaderPos = strInputData.IndexOf(strHeader, iPosTemp);
				if (iNextHeaderPos == -1)
				{
					iNextHeaderPos = strInputData.Length;
				}
				string strData = strInputData.Substring(iPosTemp, iNextHeaderPos - iPosTemp);

				string strTempData = strData;
				// An odd-length run gets a leading zero so that the digits pair up: "567" becomes
				// "05" and "67".
				if (strData.Length % 2 != 0)
				{
					strTempData = "0" + strData;
				}
				for (int iDataPos = 0; iDataPos < strTempData.Length; iDataPos += 2)
				{
					string strValue = strTempData.Substring(iDataPos, (iDataPos + 2) - iDataPos);
					int iValue = 0;

					try
					{
						// A pair that is not a number makes Convert.ToInt32 throw, and this is
						// reported as illegal data.
						iValue = System.Convert.ToInt32(strValue);
						strTemp.Append((char)iValue);
					}
					catch (System.Exception)
					{
						throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
				}

				// Advances past the run. If the run ended at a marker, the marker is appended to
				// the output and its two characters are skipped as well.
				iPosTemp += strData.Length;
				if (iNextHeaderPos != strInputData.Length)
				{
					// Appending next header String
					strTemp.Append(strHeader);
					iPosTemp += 2;
				}
			}

			return strTemp.ToString();
		}

		/// <summary>
		/// Returns the nearest header position, ignoring the -1 of absent headers. Example: A at
		/// -1, B at 10 and C at 7 sort to -1, 7, 10, giving 7. If all three are absent, the result
		/// is -1.
		/// </summary>
		protected virtual int Check_Code128_CodeHeader(int iCodeAPosition, int iCodeBPosition, int iCodeCPosition)
		{
			int[] arrPosition = new int[3];
			arrPosition[0] = iCodeAPosition;
			arrPosition[1] = iCodeBPosition;
			arrPosition[2] = iCodeCPosition;

			System.Array.Sort(arrPosition);

			int iRetPosition = 0;

			for (iRetPosition = 0; iRetPosition < arrPosition.Length; iRetPosition++)
			{
				if (arrPosition[iRetPosition] != -1)
				{
					return arrPosition[iRetPosition];
				}
			}

			return -1;
		}

		protected virtual void CheckParameter_UPCA(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 11, 12);
		}

		protected virtual void CheckParameter_UPCE(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			// Data of seven or more bytes must start with '0'. This runs before the digit check,
			// so a non-digit first byte is reported here.
			if ((abyBarCodeData.Length >= 7) &&
				(abyBarCodeData[0] != 0x30))
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

			CheckDataNum(abyBarCodeData);
			// Lengths 6–8 are the short form and 11–12 the full form; lengths 9 and 10 fit neither
			// range and are rejected.
			if (abyBarCodeData.Length < 10)
			{
				// In case of normal data, it is treated as a 6 or 8 digit data.
				CheckLength(abyBarCodeData.Length, 6, 8);
			} else {
				// In case of standard data, it is treated as an 11 or 12 digit data
				CheckLength(abyBarCodeData.Length, 11, 12);
			}
		}

		protected virtual void CheckParameter_EAN8(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 7, 8);
		}

		protected virtual void CheckParameter_EAN13(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataNum(abyBarCodeData);

			CheckLength(abyBarCodeData.Length, 12, 13);
		}

		protected virtual void CheckParameter_ITF(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataNum(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 2, 254);


			// Odd digit counts are rejected, so the accepted lengths are the even values from 2 to
			// 254.
			if (abyBarCodeData.Length % 2 == 1)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}

		protected virtual void CheckParameter_Codabar(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataCodabar(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 2, 255);
		}

		protected virtual void CheckParameter_Code39(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataCode39(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 1, 255);
		}

		protected virtual void CheckParameter_Code93(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataCode93(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 1, 255);
		}

		protected virtual void CheckParameter_Code128(byte[] abyBarCodeData)
		{
			CheckHeightWidth();

			CheckDataCode128(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 2, 255);
		}

		protected virtual void CheckHeightWidth()
		{
			// Only the upper bounds are rechecked here; SetHeight already enforces the lower
			// bound.
			if (m_iHeight > 255)
			{
				throw new IllegalParameterException(1004, "height");
			}

			if (m_iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
		}

		protected virtual void CheckLength(int iLength, int iMin, int iMax)
		{
			// Both bounds are inclusive, so CheckLength(len, 11, 12) accepts exactly 11 or 12.
			if ((iLength < iMin) || (iLength > iMax))
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}

		protected virtual void CheckDataNum(byte[] abyData)
		{
			// Accepts only ASCII '0'–'9'. An empty array passes this loop and is left to
			// CheckLength.
			for (int i = 0; i < abyData.Length; i++)
			{
				if (abyData[i] < 0x30 || abyData[i] > 0x39)
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}

		protected virtual void CheckDataCodabar(byte[] abyData)
		{
			// The count is reset on each call so that it reflects only this data. Digits, '$' and
			// '-' are narrow; A–D at either end and ':', '/', '.' and '+' are wide. A–D anywhere
			// else is rejected, and after the loop both ends must be A–D. Example: "A12+3B" gives
			// m_iWideCount 3.
			m_iWideCount = 0;
			for (int i = 0; i < abyData.Length; i++)
			{
				if ((abyData[i] >= 0x30) && (abyData[i] <= 0x39))
				{
					//Numbers, no processing in particular
				} else if ((abyData[i] >= 0x41) && (abyData[i] <= 0x44))
				{
					//Start/stop code
					if ((i == 0) || (i == (abyData.Length - 1)))
					{
						//Processing to be added for Calculating amount of Width (amount to be added once)
						m_iWideCount++;
					} else {
						throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
				} else if ((abyData[i] == 0x3a) || (abyData[i] == 0x2f) || (abyData[i] == 0x2e) || (abyData[i] == 0x2b))
				{
					//Correction amount for correcting barcode length
					m_iWideCount++;
				} else if ((abyData[i] == 0x24) || (abyData[i] == 0x2d))
				{
					//No process in particular
				} else {
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}

			// Prior to start code / ending character check
			if ((abyData[0] < 0x41) || (abyData[0] > 0x44) ||
				(abyData[abyData.Length - 1] < 0x41) || (abyData[abyData.Length - 1] > 0x44))
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}

		}

		protected virtual void CheckDataCode39(byte[] abyData)
		{
			// Accepts ASCII '-' through '9' (which includes '.' and '/'), 'A'–'Z', space, '$', '%'
			// and '+'; lowercase letters are rejected.
			for (int i = 0; i < abyData.Length; i++)
			{
				if (((abyData[i] >= 0x2d) && (abyData[i] <= 0x39)) ||
					((abyData[i] >= 0x41) && (abyData[i] <= 0x5a)) ||
					(abyData[i] == 0x20) ||
					(abyData[i] == 0x24) ||
					(abyData[i] == 0x25) ||
					(abyData[i] == 0x2b)
					)
				{
					//No process in particular
				} else {
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}

		protected virtual void CheckDataCode93(byte[] abyData)
		{
			m_iWideCount = 0;
			for (int i = 0; i < abyData.Length; i++)
			{
				if ((abyData[i] >= 0x00) && (abyData[i] <= 0x7f))
				{
					// The listed ranges are counted as wide: control codes, most punctuation and
					// lowercase letters. Digits, uppercase letters, space, '$', '%', '+', '-', '.'
					// and '/' are not counted.
					if (((abyData[i] >= 0x00) && (abyData[i] <= 0x1f)) ||
						((abyData[i] >= 0x21) && (abyData[i] <= 0x23)) ||
						((abyData[i] >= 0x26) && (abyData[i] <= 0x2a)) ||
						(abyData[i] == 0x2c) ||
						((abyData[i] >= 0x3a) && (abyData[i] <= 0x40)) ||
						((abyData[i] >= 0x5b) && (abyData[i] <= 0x7f))
						)
					{
						m_iWideCount++;
					}
				} else {
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}

		/// <summary>
		/// Checks Code128 data written with '{' escapes, as a state machine over the code sets, and
		/// counts symbol characters into m_iCode128Length. {A, {B and {C switch sets, and switching
		/// to the current set is rejected. {S shifts for one character, {1–{4 are control codes,
		/// and {{ is a literal brace in set B.
		/// </summary>
		protected virtual void CheckDataCode128(byte[] abyData)
		{
			int iCodeType = 0;
			bool blRepertir = false;
			int iTemp = 0;

			// Confirming whether the first two letters are either "{A", "{B", "{C".
			if ((abyData[0] != 0x7b) ||
				((abyData[0] == 0x7b) && (abyData[1] != 0x41) && (abyData[1] != 0x42) && (abyData[1] != 0x43)))
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			m_iCode128Length = 0;

			bool blLengthCheck = false;
			for (int i = 0; i < abyData.Length; i++)
			{
				// range of data value
				if ((abyData[i] < 0x00) || (abyData[i] > 0x7F))
				{
					throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}

				//Check for control code (system 1)
				if ((abyData[i] == 0x7b) && (!blRepertir))
				{
					if (i == (abyData.Length - 1))
					{
						throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}

					// blRepertir marks that the previous byte was an unpaired '{', so this byte is
					// read as the escape's second character. A '{' in the last position has no
					// partner and is rejected above.
					blRepertir = true;
					continue;
				}

				blLengthCheck = false;
				if (blRepertir)
				{
					blRepertir = false;

					iTemp = abyData[i] & 0xff;

					switch (iTemp)
					{
					//Control code A
					case 0x41:
						// CODE_B_SHIFT is validated as set A, so {A is rejected there just as it
						// is in set A; {B under CODE_A_SHIFT is handled the same way.
						if ((iCodeType == CODE_A) || (iCodeType == CODE_B_SHIFT))
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}

						iCodeType = CODE_A;
						m_iCode128Length++;
						break;
					//Control code B
					case 0x42:
						if ((iCodeType == CODE_B) || (iCodeType == CODE_A_SHIFT))
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}

						iCodeType = CODE_B;
						m_iCode128Length++;
						break;
					//Control code C
					case 0x43:
						if (iCodeType == CODE_C)
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}

						iCodeType = CODE_C;
						m_iCode128Length++;
						break;
					//Control code S
					case 0x53:
						// {S is valid only in A or B or their shifted states. It leaves
						// blLengthCheck false, so the shift stays pending until the next data
						// character.
						if ((iCodeType == CODE_A) || (iCodeType == CODE_B_SHIFT))
						{
							iCodeType = CODE_A_SHIFT;
						} else if ((iCodeType == CODE_B) || (iCodeType == CODE_A_SHIFT))
						{
							iCodeType = CODE_B_SHIFT;
						} else {
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
						m_iCode128Length++;
						break;
					//Control code1
					case 0x31:
						//Aside from the check code, the number is counted.
						m_iCode128Length++;
						// {1 is allowed in any set, while {2 to {4 below are refused in set C.
						blLengthCheck = true;
						break;
					//Control code2 to 4
					case 0x32:
					case 0x33:
					case 0x34:
						if (iCodeType == CODE_C)
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}        //Aside from the check code, the number is counted.
						m_iCode128Length++;
						blLengthCheck = true;
						break;
					//Shift start character
					case 0x7b:
						// {{ stands for a literal '{' and is accepted only in set B.
						if (iCodeType != CODE_B)
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
						//Aside from the check code, the number is counted.
						m_iCode128Length++;
						blLengthCheck = true;
						break;
					//Otherwise
					default:
						throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
				} else {
					// Rules for plain data bytes: set A (and B shifted) allows values below 0x60,
					// set B (and A shifted) allows values above 0x1F, and set C allows values
					// below 0x64, which is 0 to 99.
					if ((iCodeType == CODE_A) || (iCodeType == CODE_B_SHIFT))
					{
						if (abyData[i] >= 0x60)
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
					}

					if ((iCodeType == CODE_B) || (iCodeType == CODE_A_SHIFT))
					{
						if (abyData[i] <= 0x1f)
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
					}

					//Check for data ( range: 00 to 99)
					if (iCodeType == CODE_C)
					{
						if (abyData[i] >= 0x64)
						{
							throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
					}

					blRepertir = false;
					m_iCode128Length++;
					blLengthCheck = true;
				}

				//Limited shift : Automatically switched
				if (blLengthCheck)
				{
					// Once a character has been counted, a pending shift returns to the set it
					// came from: CODE_A_SHIFT back to CODE_A, CODE_B_SHIFT back to CODE_B.
					if (iCodeType == CODE_A_SHIFT)
					{
						iCodeType = CODE_A;
					} else if (iCodeType == CODE_B_SHIFT)
					{
						iCodeType = CODE_B;
					}
				}

			}
		}

		protected virtual int CheckSize_UPC_EAN_Code93_Code128(byte[] abyBarCodeData, int iBaseWidth)
		{
			// Integer division floors the ratio, which is then clamped to the module range;
			// m_iWidth is rewritten as base × module + adjustor. Example with base 95 and adjustor
			// 0: 300 gives 3 and m_iWidth 285; 100 gives 1, which is clamped to 2, and m_iWidth
			// 190.
			int iWidth = System.Convert.ToInt32(m_iWidth / (iBaseWidth + m_iAdjustor));

			if (iWidth < m_iMin_UPC_EAN_Code93_Code128)
			{
				iWidth = m_iMin_UPC_EAN_Code93_Code128;
			} else if (iWidth > m_iMax_UPC_EAN_Code93_Code128)
			{
				iWidth = m_iMax_UPC_EAN_Code93_Code128;
			}

			m_iWidth = (iBaseWidth * iWidth) + m_iAdjustor;

			return iWidth;
		}

		protected virtual int CheckSize_Code128(byte[] abyBarCodeData, int iBaseWidth)
		{
			// Works the same as CheckSize_UPC_EAN_Code93_Code128, except that m_iMinCode128 is the
			// lower clamp.
			int iWidth = System.Convert.ToInt32(m_iWidth / (iBaseWidth + m_iAdjustor));

			if (iWidth < m_iMinCode128)
			{
				iWidth = m_iMinCode128;
			} else if (iWidth > m_iMax_UPC_EAN_Code93_Code128)
			{
				iWidth = m_iMax_UPC_EAN_Code93_Code128;
			}

			m_iWidth = (iBaseWidth * iWidth) + m_iAdjustor;

			return iWidth;
		}

		protected virtual int CheckSize_ITF(byte[] abyBarCodeData)
		{
			int iWidth = 0;

			// Tries module widths from the largest down and stops at the first whose total fits
			// m_iWidth. Example with 10 digits, m_iWidth 200 and adjustor 0: w 6 gives 43 + 41 ×
			// 10 = 453, w 5 gives 354, w 4 gives 276, and w 3 gives 17 + 16 × 10 = 177, which
			// fits.
			for (iWidth = m_iMax_ITF; iWidth > m_iMin_ITF; iWidth--)
			{
				if (m_aiITF_PROP_CONST[iWidth] + m_aiITF_PROP_WIDTH[iWidth] * abyBarCodeData.Length + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}

			// If no width above the minimum fits, the loop ends at the minimum, and that width is
			// used even when it exceeds the request.
			m_iWidth = m_aiITF_PROP_CONST[iWidth] + m_aiITF_PROP_WIDTH[iWidth] * abyBarCodeData.Length + m_iAdjustor;

			return iWidth;
		}

		protected virtual int CheckSize_Codabar(byte[] abyBarCodeData)
		{
			int iWidth = 0;

			// Example for "A12+3B" (length 6, three wide) with m_iWidth 200: w 3 gives 39 × 3 + 34
			// × 3 − 3 = 216, which is too wide. The loop therefore ends at 2: 25 × 3 + 22 × 3 − 2
			// = 139.
			for (iWidth = m_iMax_Codabar; iWidth > m_iMin_Codabar; iWidth--)
			{
				if (m_aiCODABAR_PROP_MWIDE[iWidth] * m_iWideCount
					+ m_aiCODABAR_PROP_NWIDE[iWidth]
					* (abyBarCodeData.Length - m_iWideCount) - iWidth + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}

			m_iWidth = m_aiCODABAR_PROP_MWIDE[iWidth] * m_iWideCount
				+ m_aiCODABAR_PROP_NWIDE[iWidth]
				* (abyBarCodeData.Length - m_iWideCount) - iWidth + m_iAdjustor;

			return iWidth;
		}

		protected virtual int CheckSize_Code39(byte[] abyBarCodeData)
		{
			int iWidth = 0;

			// Example with 4 characters and m_iWidth 300: w 6 gives 534, w 5 gives 439 and w 4
			// gives 344, all too wide. w 3 gives 45 × 6 − 3 = 267, the first that fits.
			for (iWidth = m_iMax_Code39; iWidth > m_iMin_Code39; iWidth--)
			{
				if (m_aiCODE39_PROP[iWidth] * (abyBarCodeData.Length + 2) - iWidth + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}

			m_iWidth = m_aiCODE39_PROP[iWidth] * (abyBarCodeData.Length + 2) - iWidth + m_iAdjustor;

			return iWidth;
		}

		protected virtual int CheckSize_Code93(byte[] abyBarCodeData)
		{
			// Each non-wide character, plus two more, costs 9; each wide character costs 18; and
			// 19 is added on top. Example for "AB1" with no wide characters: 19 + 9 × 5 = 64, and
			// m_iWidth 300 then gives module 4 and width 256.
			int iBaseWidth = 19 +
				(9 * (abyBarCodeData.Length - m_iWideCount + 2)) + (18 * m_iWideCount);

			return CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
		}

		protected virtual int CheckSize_Code128(byte[] abyBarCodeData)
		{
			// Example for "{BAB12": m_iCode128Length is 5 ({B plus four data bytes), so the base
			// is 24 + 55 = 79. m_iWidth 300 then gives module 3 and width 237.
			int iBaseWidth = 24 + (11 * m_iCode128Length);

			return CheckSize_Code128(abyBarCodeData, iBaseWidth);
		}

		protected virtual void CheckQuietZone(int LeftMarginBase, int RightMarginBase, int iWidth)
		{
			m_iLeftMargin = LeftMarginBase * iWidth;
			m_iRightMargin = RightMarginBase * iWidth;
		}

		/// <summary>
		/// Emits five blocks followed by the raw data: height, module width, HRI font, HRI
		/// position, and a print header carrying the symbology byte and the data length.
		/// </summary>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bySymbologyType, int iWidth)
		{
			byte[] abyBarCodeCommand = new byte[0];

			//Barcode Height setting command
			byte[] abyBarCodeHeight = new byte[] { 0x1d, 0x68, (byte)m_iHeight };
			//Barcode Width setting command
			byte[] abyBarCodeWidth = new byte[] { 0x1d, 0x77, GetByWidth(iWidth) };
			//Barcode Font setting command
			byte byFont = 0;
			switch (m_iFont)
			{
			case 1:
				byFont = 0x00;
				break;
			case 2:
				byFont = 0x01;
				break;
			case 4:
				byFont = 0x02;
				break;
			case 8:
				byFont = 0x03;
				break;
			case 16:
				byFont = 0x04;
				break;
			}
			byte[] abyBarCodeFont = new byte[] { 0x1d, 0x66, byFont };
			//Barcode HRI print position setting command
			byte byText = 0;
			switch (m_iText)
			{
			case -11:
				byText = 0x00;
				break;
			case -12:
				byText = 0x01;
				break;
			case -13:
				byText = 0x02;
				break;
			}
			byte[] abyBarCodeText = new byte[] { 0x1d, 0x48, byText };
			//Barcode Print command
			byte[] abyBarCodePrint = new byte[] { 0x1d, 0x6b, bySymbologyType, (byte)abyBarCodeData.Length };

			// The setting blocks are placed before the print header and data. The length byte
			// stays exact because CheckLength caps the data at 255 bytes.
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodeHeight);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodeWidth);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodeFont);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodeText);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodePrint);
			abyBarCodeCommand = Append(abyBarCodeCommand, abyBarCodeData);

			return abyBarCodeCommand;
		}

		/// <summary>
		/// Virtual hook for how the module width is encoded; here it is cast directly to a byte.
		/// </summary>
		protected virtual byte GetByWidth(int iWidth)
		{
			return (byte)iWidth;
		}

		/// <summary>
		/// Returns a new array holding aby1 then aby2; neither input is changed.
		/// </summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int i1 = aby1.Length;
			int i2 = aby2.Length;

			byte[] abyTemp = new byte[i1 + i2];

			System.Array.Copy(aby1, 0, abyTemp, 0, i1);
			System.Array.Copy(aby2, 0, abyTemp, i1, i2);

			return abyTemp;
		}

		/// <summary>
		/// Ignores its argument. The DPI, print-area and HRI setters that follow are also empty,
		/// and the HRI size and line getters return 0.
		/// </summary>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
		}


		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}

		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}

		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}

		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}

		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}

		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}

		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		public virtual int GetText()
		{
			return m_iText;
		}

		public virtual int GetAboveLine()
		{
			return 0;
		}

		public virtual int GetBelowLine()
		{
			return 0;
		}

	}

}
