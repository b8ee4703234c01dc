/*
 * Builds the byte command that makes a printer print one 1D barcode, after checking the data and
 * sizing the symbol to a requested width. A caller sets height, width, maximum width, font, text
 * position and symbology, then calls CreateBarCodeCommand, which dispatches on the symbology to a
 * per-symbology method. Each such method runs in a fixed order: a CheckParameter step validates
 * the data, a CheckSize step picks a module multiple and overwrites m_iWidth with the real width,
 * CheckQuietZone sets the margins, and GenerateCommand joins GS sequences with the raw data. The
 * data checks fill m_iWideCount and m_iCode128Length, and the size steps read them, so validation
 * must come first. ImpactCodeCreator reuses this flow with its own tables, font heights, width
 * adjustor and minimum multiple.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// Exception thrown by the data and length checks below, always with error code 1004 and a
	/// fixed message, so callers can read the code through GetErrorCode.
	/// </summary>
	public class PrintBarCodeException : System.Exception
	{
		protected int m_iErrorCode;
		/// <summary>
		/// Passes an empty string as the message, so GetMessage returns an empty string for
		/// exceptions built this way.
		/// </summary>
		public PrintBarCodeException(int iErrorCode) : this(iErrorCode, "")
		{
		}
		public PrintBarCodeException(int iErrorCode, string strErrorMessage) : base(strErrorMessage)
		{
			m_iErrorCode = iErrorCode;
		}
		public virtual int GetErrorCode()
		{
			return m_iErrorCode;
		}
		public virtual string GetMessage()
		{
			return Message;
		}
	}
	/// <summary>
	/// Holds all per-barcode settings as mutable fields, and each CreateBarCodeCommand call
	/// rewrites width, margins and counters. Reading GetWidth or the margin getters after a call
	/// reports values for the barcode just built, not the values the caller set.
	/// </summary>
	public class Normal1DCodeCreator : Base1DCode, BaseCode
	{
		/// <summary>
		/// Code 128 set states tracked by CheckDataCode128. The two SHIFT states mean "base set A
		/// (or B), with the next data byte checked by the other set's rules", and they fall back to
		/// the base set after that byte.
		/// </summary>
		protected const int CODE_A = 1;
		protected const int CODE_B = 2;
		protected const int CODE_C = 3;
		protected const int CODE_A_SHIFT = 4;
		protected const int CODE_B_SHIFT = 5;
		/// <summary>
		/// Extra width added to every width calculation. It is 0 here and 17 in ImpactCodeCreator,
		/// so changing it shifts both the multiple chosen and the width reported back.
		/// </summary>
		protected int m_iAdjustor = 0;
		/// <summary>
		/// Count of characters that CheckDataCodabar and CheckDataCode93 treat as wide.
		/// CheckSize_Codabar and CheckSize_Code93 read it, so it is only valid right after the
		/// matching data check.
		/// </summary>
		protected int m_iWideCount = 0;
		/// <summary>
		/// Number of Code 128 symbols counted by CheckDataCode128, including each escape pair such
		/// as the leading "{A". CheckSize_Code128 turns it into a module width.
		/// </summary>
		protected int m_iCode128Length = 0;
		protected int m_iHeight;
		/// <summary>
		/// Holds the requested total width until a CheckSize method replaces it with the width the
		/// chosen multiple actually produces.
		/// </summary>
		protected int m_iWidth;
		protected int m_iMaxHeight;
		/// <summary>
		/// Upper bound for m_iWidth, enforced by CheckHeightWidth before any sizing, so it must be
		/// set before a command is built.
		/// </summary>
		protected int m_iMaxWidth;
		/// <summary>
		/// Quiet-zone widths computed by CheckQuietZone as base modules times the chosen multiple.
		/// </summary>
		protected int m_iLeftMargin = 0;
		protected int m_iRightMargin = 0;
		/// <summary>
		/// Clamp range for the multiple of the fixed-width symbologies;
		/// CheckSize_UPC_EAN_Code93_Code128 never returns a value outside it.
		/// </summary>
		protected int m_iMin_UPC_EAN_Code93_Code128 = 2;
		protected int m_iMax_UPC_EAN_Code93_Code128 = 6;
		/// <summary>
		/// Per-multiple width tables for ITF, Codabar and Code 39, indexed by the multiple itself.
		/// The constructors replace these fresh arrays with the shared tables.
		/// </summary>
		protected int[] m_aiITF_PROP_CONST = new int[6];
		protected int[] m_aiITF_PROP_WIDTH = new int[6];
		protected int m_iMin_ITF = 2;
		protected int m_iMax_ITF = 6;
		protected int[] m_aiCODABAR_PROP_MWIDE = new int[6];
		protected int[] m_aiCODABAR_PROP_NWIDE = new int[6];
		protected int m_iMin_Codabar = 2;
		protected int m_iMax_Codabar = 6;
		protected int[] m_aiCODE39_PROP = new int[6];
		protected int m_iMin_Code39 = 2;
		protected int m_iMax_Code39 = 6;
		/// <summary>
		/// Character heights returned by GetFontHeight for font types 1, 2 and 4; ImpactCodeCreator
		/// overrides them.
		/// </summary>
		protected int m_iFontHeight_FONTA = 24;
		protected int m_iFontHeight_FONTB = 17;
		protected int m_iFontHeight_FONTC = 16;
		/// <summary>
		/// Font and text-position codes are kept in caller form and only turned into command bytes
		/// in GenerateCommand. The default symbology 101 routes to UPC-A.
		/// </summary>
		protected int m_iFont = 1;
		protected int m_iText = -11;
		protected int m_iSymbologyType = 101;
		/// <summary>
		/// Each table has seven entries, so index 0 is never chosen and multiples 1 to 6 map
		/// directly to entries. The constructor derives the maximum multiple from the table length.
		/// </summary>
		private static readonly int[] ITF_PROP_CONST = new int[]{0, 9, 17, 26, 34, 43, 52};
		private static readonly int[] ITF_PROP_WIDTH = new int[]{0, 9, 16, 25, 32, 41, 50};
		private static readonly int[] CODABAR_PROP_MWIDE = new int[]{0, 14, 25, 39, 50, 64, 78};
		private static readonly int[] CODABAR_PROP_NWIDE = new int[]{0, 12, 22, 34, 44, 56, 68};
		private static readonly int[] CODE39_PROP = new int[]{0, 16, 29, 45, 58, 74, 90};
		/// <summary>
		/// Points the instance fields at the static tables; array assignment copies the reference,
		/// so all instances of this class share the same table arrays.
		/// </summary>
		public Normal1DCodeCreator()
		{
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
			// The maximum multiple is derived from table length (7 - 1 = 6), so the downward
			// search loops in the CheckSize methods start at the last valid index.
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;
		}		
		
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		/// <summary>
		/// Accepts only 1, 2 and 4, which GenerateCommand maps to font bytes 0, 1 and 2; any other
		/// value throws and leaves the current font unchanged.
		/// </summary>
		public virtual void SetFont(int iFont)
		{
			if (iFont == 1 || iFont == 2 || iFont == 4)
			{
				m_iFont = iFont;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1004, "Can't use the font type.");
			}
		}
		
		/// <summary>
		/// Accepts only -11, -12 and -13, which GenerateCommand maps to text-position bytes 0, 1
		/// and 2.
		/// </summary>
		public virtual void SetText(int iText)
		{
			if (iText == -11 || iText == -12 || iText == -13)
			{
				m_iText = iText;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "textPosition");
			}
		}
		
		/// <summary>
		/// The accepted codes must match the cases in CreateBarCodeCommand, so adding a symbology
		/// means changing both lists; 123 selects the parsed Code 128 path.
		/// </summary>
		public virtual void SetSymbologyType(int iSymbologyType)
		{
			if (iSymbologyType == 101 || iSymbologyType == 102 || iSymbologyType == 103 || iSymbologyType == 104 || iSymbologyType == 106 || iSymbologyType == 107 || iSymbologyType == 108 || iSymbologyType == 109 || iSymbologyType == 110 || iSymbologyType == 123)
			{
				m_iSymbologyType = iSymbologyType;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "symbology");
			}
		}
		
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		/// <summary>
		/// The range 1 to 255 matches the single byte GenerateCommand uses for the height.
		/// </summary>
		public virtual void SetHeight(int iHeight)
		{
			if (iHeight >= 1 && iHeight <= 255)
			{
                m_iHeight = iHeight;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary>
		/// Stores the requested width, which the next CreateBarCodeCommand call checks against
		/// m_iMaxWidth and then replaces with the computed width.
		/// </summary>
		public virtual void SetWidth(int iWidth)
		{
			if (iWidth >= 0 || iWidth <= m_iMaxWidth)
			{
				m_iWidth = iWidth;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary>
		/// Rejects only negative values; zero is stored.
		/// </summary>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		
		/// <summary>
		/// Rejects only negative values. A maximum of 0 makes CheckHeightWidth reject any positive
		/// width.
		/// </summary>
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			if (iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary>
		/// Has no effect here; ImpactCodeCreator overrides it to raise the minimum multiple for the
		/// table-driven symbologies.
		/// </summary>
		public virtual void SetMinimumModuleSize(int iSize)
		{
		}
		
		/// <summary>
		/// Returns 0 for any font type other than 1, 2 or 4.
		/// </summary>
		public virtual int GetFontHeight(int iFontType)
		{
			int iFontHeight = 0;
			switch (iFontType)
			{
				
				case 1: 
					iFontHeight = m_iFontHeight_FONTA;
					break;
				
				case 2: 
					iFontHeight = m_iFontHeight_FONTB;
					break;
				
				case 4: 
					iFontHeight = m_iFontHeight_FONTC;
					break;
			}
			return iFontHeight;
		}
		
		/// <summary>
		/// Rejects null data before dispatching, so every per-symbology method can assume a
		/// non-null array. Unknown symbologies also throw, although SetSymbologyType already limits
		/// the stored value to the handled cases.
		/// </summary>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			if (abyBarCodeData == null)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "data");
			}
			switch (m_iSymbologyType)
			{
				
				case 101: 
					abyCommand = CreateBarCodeCommand_UPCA(abyBarCodeData);
					break;
				
				case 102: 
					abyCommand = CreateBarCodeCommand_UPCE(abyBarCodeData);
					break;
				
				case 103: 
					abyCommand = CreateBarCodeCommand_EAN8(abyBarCodeData);
					break;
				
				case 104: 
					abyCommand = CreateBarCodeCommand_EAN13(abyBarCodeData);
					break;
				
				case 106: 
					abyCommand = CreateBarCodeCommand_ITF(abyBarCodeData);
					break;
				
				case 107: 
					abyCommand = CreateBarCodeCommand_Codabar(abyBarCodeData);
					break;
				
				case 108: 
					abyCommand = CreateBarCodeCommand_Code39(abyBarCodeData);
					break;
				
				case 109: 
					abyCommand = CreateBarCodeCommand_Code93(abyBarCodeData);
					break;
				
				case 110: 
					abyCommand = CreateBarCodeCommand_Code128(abyBarCodeData);
					break;
				
				case 123:
					abyCommand = CreateBarCodeCommand_Code128_Parsed(abyBarCodeData); 
					break;				
				
				default: 
                    throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "symbology");
			}
			return abyCommand;
		}
		
		// UPC-A
		protected virtual byte[] CreateBarCodeCommand_UPCA(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 65;
			int iBaseWidth = 95;
			int iLeftMarginBW = 11;
			int iRightMarginBW = 7;
			// Validation must run first because it checks height and maximum width before the size
			// step overwrites m_iWidth.
			CheckParameter_UPCA(abyBarCodeData);
			iMultiple = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// UPC-E
		protected virtual byte[] CreateBarCodeCommand_UPCE(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 66;
			int iBaseWidth = 51;
			int iLeftMarginBW = 11;
			int iRightMarginBW = 7;
			CheckParameter_UPCE(abyBarCodeData);
			iMultiple = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// EAN8
		protected virtual byte[] CreateBarCodeCommand_EAN8(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 68;
			int iBaseWidth = 67;
			int iLeftMarginBW = 7;
			int iRightMarginBW = 7;
			CheckParameter_EAN8(abyBarCodeData);
			iMultiple = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// EAN13
		protected virtual byte[] CreateBarCodeCommand_EAN13(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 67;
			int iBaseWidth = 95;
			int iLeftMarginBW = 11;
			int iRightMarginBW = 7;
			CheckParameter_EAN13(abyBarCodeData);
			iMultiple = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// ITF
		protected virtual byte[] CreateBarCodeCommand_ITF(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 70;
			int iLeftMarginBW = 10;
			int iRightMarginBW = 10;
			CheckParameter_ITF(abyBarCodeData);
			iMultiple = CheckSize_ITF(abyBarCodeData);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// CODABAR
		protected virtual byte[] CreateBarCodeCommand_Codabar(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 71;
			int iLeftMarginBW = 10;
			int iRightMarginBW = 10;
			CheckParameter_Codabar(abyBarCodeData);
			iMultiple = CheckSize_Codabar(abyBarCodeData);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// CODE39
		protected virtual byte[] CreateBarCodeCommand_Code39(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 69;
			int iLeftMarginBW = 10;
			int iRightMarginBW = 10;
			CheckParameter_Code39(abyBarCodeData);
			iMultiple = CheckSize_Code39(abyBarCodeData);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// CODE93
		protected virtual byte[] CreateBarCodeCommand_Code93(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 72;
			int iLeftMarginBW = 10;
			int iRightMarginBW = 10;
			CheckParameter_Code93(abyBarCodeData);
			// ASCIIデータを変換しない場合は、ここでwide文字数をカウントする必要がある。
			iMultiple = CheckSize_Code93(abyBarCodeData);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// CODE128
		protected virtual byte[] CreateBarCodeCommand_Code128(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];
			int iMultiple = 0;
			byte bySymbologyType = 73;
			int iLeftMarginBW = 10;
			int iRightMarginBW = 10;
			CheckParameter_Code128(abyBarCodeData);
			// ASCIIデータを変換しない場合は、ここでバー、スペースの文字数をカウントする必要がある。
			iMultiple = CheckSize_Code128(abyBarCodeData);
			CheckQuietZone(iLeftMarginBW, iRightMarginBW, iMultiple);
			abyCommand = GenerateCommand(abyBarCodeData, bySymbologyType, iMultiple);
			return abyCommand;
		}
		
		// CODE128 Parsed
		protected virtual byte[] CreateBarCodeCommand_Code128_Parsed(byte[] abyBarCodeData)
		{
			CheckParameter_Code128(abyBarCodeData);

			System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
			System.Text.Decoder decoder = asciiEncoding.GetDecoder();
			System.Text.Encoder encoder = asciiEncoding.GetEncoder();
			char[] chArray = new char[abyBarCodeData.Length];
			decoder.GetChars(abyBarCodeData, 0, abyBarCodeData.Length, chArray, 0);
			System.String sData = new System.String(chArray);
			System.Text.StringBuilder sb;
			int iBegin = 0;
			bool bParse = false;
			System.String sSig1 = new System.Text.StringBuilder("{C").ToString();
			System.String sSig2 = new System.Text.StringBuilder("{1").ToString();
			System.String sSig3 = new System.Text.StringBuilder("{").ToString();
			int iNowPos = 0;
			int iPos1 = 0;
			int iPos2 = 0;
			int iPos3 = 0;
			int iLeft = 0;
			System.String sWord = null;
			System.Text.StringBuilder sBytes = null;
			int j;
			System.String sByte;

			// Loops until all input is copied. Outside a "{C" run it searches for the next "{C";
			// inside one it cuts digits up to the next "{". For "{A12{C12345{1678{B9" the passes
			// copy "{A12{C", then bytes 0,23,45 plus "{1", then bytes 6,78, then "{B9".
			for (sb = new System.Text.StringBuilder();;)
			{
				// While parsing, the "{C" search is skipped, so control always goes to the
				// digit-cutting branch.
				iNowPos = bParse ? -1 : sData.IndexOf(sSig1, iBegin);
				if (iNowPos != -1)
				{
					// get "{C"
					if (bParse == true)
					{
                        //Error
                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
					else
					{
						bParse = true;
					}
					// Copies everything up to and including "{C", so the set switch stays in the
					// output, and moves iBegin just past it.
					sb.Append(sData.Substring(iBegin, (iNowPos + 2) - iBegin));
					iBegin = iNowPos + 2 - iBegin + iBegin;
				}
				else
				{
					// not found "{C"
					if (bParse != true)
					{
						// not parsed
						sb.Append(sData.Substring(iBegin, sData.Length - iBegin));

						break;
					}
					else
					{
						// parsing
						iPos1 = sData.IndexOf(sSig2, iBegin);
						// A "{1" always starts with "{", so iPos3 is never after iPos1, and the
						// two match only when the next escape is "{1".
						iPos3 = sData.IndexOf(sSig3, iBegin);
						if (iPos1 == - 1)
						{
							// not found "{1"
							iPos1 = sData.Length;
						}
						if (iPos3 == - 1)
						{
							// not found "{"
							iPos3 = sData.Length;
						}
						// Missing markers were replaced by the string length, so with no further
						// "{" the run extends to the end and parsing stays on.
						iPos2 = System.Math.Min(iPos1, iPos3);

						// Any escape other than "{1" ends the digit run, for example a set switch
						// to A or B.
						if (iPos2 != iPos1)
						{
							bParse = false;
						}

						sWord = sData.Substring(iBegin, iPos2 - iBegin);
						sBytes = new System.Text.StringBuilder();
						// Padding goes at the front, so "12345" becomes "012345" and yields 0, 23,
						// 45, not 12, 34, 5.
						if (sWord.Length % 2 != 0)
						{
							// sWordが奇数ならば偶数にする。
							sWord = "0" + sWord;
						}
						for (iLeft = 0; iLeft < sWord.Length; iLeft += 2)
						{
							sByte = sWord.Substring(iLeft, (iLeft + 2) - iLeft);
							try
							{
								// Each two-character slice must parse as an integer, otherwise the
								// data is rejected with the common 1004 exception.
								j = int.Parse(sByte);
								sBytes.Append((char) j);
							}
							catch (System.Exception)
							{
                                //Error
                                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
							}
						}
						// parse
						sb.Append(sBytes);
						// A "{1" inside a run is copied through and skipped by two characters, and
						// digit cutting continues after it.
						if (iPos2 != sData.Length)
						{
							if (bParse == true)
							{
								// end of {C
							    sb.Append(sSig2);
								iBegin = iPos2 + 2;
							}
							else
							{
								// end of {B {A
								// The "{" is left for the next pass, which copies it with the
								// following set letter, or parses it when it starts another {C.
								iBegin = iPos2;
							}
						}
						else
						{
							iBegin = iPos2;
						}
					}
				}
				// Ends the loop once the input is used up, including the case where a digit run
				// reached the end of the string.
				if (iBegin >= sData.Length)
				{
					break;
				}
			}

			// Encodes the rebuilt string back to ASCII bytes; the digit-pair values 0 to 99 are
			// ASCII, so each char becomes one byte.
			char[] arrChar = sb.ToString().ToCharArray();
			byte[] arrByte = new byte[arrChar.Length];
			int charCount = encoder.GetBytes(arrChar, 0, arrChar.Length, arrByte, 0, true);

			return CreateBarCodeCommand_Code128(arrByte);
		}
		
		// UPC-Aのﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_UPCA(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 11, 12);
		}
		
		// UPC-Eのﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_UPCE(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			if (abyBarCodeData.Length >= 7)
			{
				if (abyBarCodeData[0] != '0')
				{
                    //Error
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
			CheckDataNum(abyBarCodeData);
			if (abyBarCodeData.Length < 10)
			{
				CheckLength(abyBarCodeData.Length, 6, 8);
			}
			else
			{
				CheckLength(abyBarCodeData.Length, 11, 12);
			}
		}
		
		// EAN8のﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_EAN8(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 7, 8);
		}
		
		// EAN13のﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_EAN13(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 12, 13);
		}
		
		// ITFのﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_ITF(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataNum(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 2, 254);
			if (abyBarCodeData.Length % 2 == 1)
			{
                //Error
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}
		
		// CODABARのﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_Codabar(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCodabar(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 2, 255);
		}
		
		// CODE39のﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_Code39(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCode39(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 1, 255);
		}
		
		// CODE93のﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_Code93(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCode93(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 1, 255);
		}
		
		// CODE128のﾊﾟﾗﾒｰﾀﾁｪｯｸ
		protected virtual void CheckParameter_Code128(byte[] abyBarCodeData)
		{
			CheckHeightWidth();
			CheckDataCode128(abyBarCodeData);
			CheckLength(abyBarCodeData.Length, 2, 255);
		}
		
		
		// (height、widthの範囲ﾁｪｯｸ)
		protected virtual void CheckHeightWidth()
		{
			if (m_iHeight > 255)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
			if (m_iWidth > m_iMaxWidth)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
		}
		
		// ("data"ﾊﾟﾗﾒｰﾀが数値の場合の長さのﾁｪｯｸ)
		protected virtual void CheckLength(int iLength, int iMin, int iMax)
		{
			if (iLength < iMin || iLength > iMax)
			{
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}
		
		// (abyDataが0-9でなかったら例外をｽﾛｰ)
		protected virtual void  CheckDataNum(byte[] abyData)
		{
			int iNum;
			for (iNum = 0; iNum < abyData.Length; iNum++)
			{
				if (abyData[iNum] < '0' || abyData[iNum] > '9')
				{
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}
		
		// (abyDataがCODABARの定義でなかったら例外をｽﾛｰ)
		protected virtual void  CheckDataCodabar(byte[] abyData)
		{
			m_iWideCount = 0;
			int iNum;
			for (iNum = 0; iNum < abyData.Length; iNum++)
			{
				if ((abyData[iNum] < '0' || abyData[iNum] > '9'))
				{
					if (abyData[iNum] >= 'A' && abyData[iNum] <= 'D')
					{
						if (iNum == 0 || iNum == abyData.Length - 1)
						{
							m_iWideCount++;
						}
						else
						{
                            //Error
                            throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
					}
					else if (abyData[iNum] == ':' || abyData[iNum] == '/' || abyData[iNum] == '.' || abyData[iNum] == '+')
					{
						m_iWideCount++;
					}
					else if (abyData[iNum] == '$' || abyData[iNum] == '-')
					{
					}
					else
					{
                        //Error
                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
					}
				}
			}
			// Start and stop characters are mandatory: the first and last bytes must each be A to
			// D.
			if (abyData[0] < 'A' || abyData[0] > 'D' || abyData[abyData.Length - 1] < 'A' || abyData[abyData.Length - 1] > 'D')
			{
                //Error
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
		}
		
		// (abyDataがCODE39の定義でなかったら例外をｽﾛｰ)
		protected virtual void  CheckDataCode39(byte[] abyData)
		{
			int iNum;
			for (iNum = 0; iNum < abyData.Length; iNum++)
			{
				if ((abyData[iNum] < '-' || abyData[iNum] > '9') && (abyData[iNum] < 'A' || abyData[iNum] > 'Z') && (abyData[iNum] != (byte) (' ') && abyData[iNum] != '$' && abyData[iNum] != '%' && abyData[iNum] != '+'))
				{
                    //Error
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
			}
		}
		
		// (abyDataがCODE93の定義でなかったら例外をｽﾛｰ)
		protected virtual void  CheckDataCode93(byte[] abyData)
		{
			m_iWideCount = 0;
			int iNum;
			for (iNum = 0; iNum < abyData.Length; iNum++)
			{
				if (!(abyData[iNum] >= 0 && abyData[iNum] <= 0x7f))
				{
					// ASCⅡ(0x00 ～ 0x7F)文字以外
                    //Error
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				else
				{
					// wide文字
					if ((abyData[iNum] <= 0x1F) ||
                           (0x21 <= abyData[iNum] && abyData[iNum] <= '#') ||
                           (0x26 <= abyData[iNum] && abyData[iNum] <= '*') ||
                           (abyData[iNum] == ',') ||
                           (':' <= abyData[iNum] && abyData[iNum] <= '@') ||
                           (('[' <= abyData[iNum]) && (abyData[iNum] <= 0x7F))
						)
					{
						m_iWideCount++;
					}
				}
			}
		}
		
		// (abyDataがCODE128の定義でなかったら例外をｽﾛｰ)
		protected virtual void  CheckDataCode128(byte[] abyData)
		{
			int iCurrentCode = 0;
			bool bEscChar = false;
			
			// 先頭データ'{'チェック
			if (abyData[0] != '{' || (abyData[0] == '{' && abyData[1] != 'A' && abyData[1] != 'B' && abyData[1] != 'C'))
			{
                //Error
                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// 初期化
			m_iCode128Length = 0;
			bool bCountupFlag = false;
			int iConvertCode = 0;
			int iNum;
			for (iNum = 0; iNum < abyData.Length; iNum++)
			{
				// 範囲チェック
				// 文字が0x00～0x7Fでない
				if (abyData[iNum] < 0 || abyData[iNum] > 0x7F)
				{
                    //Error
                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
				}
				else
				{
					// '{'チェック
					// 検査する文字がオブジェクト('{')
					if (abyData[iNum] == '{' && (!bEscChar))
					{
						// A trailing '{' has no escape letter to read, so it is rejected here
						// rather than at the end of the loop.
						if (iNum == abyData.Length - 1)
						{
                            //Error
                            throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
						}
						bEscChar = true;
					}
					else
					{
						bCountupFlag = false;
						// 検査する文字が'{'ではないが先に'{'がきているとき
						if (bEscChar)
						{
							bEscChar = false;
							// 変換コードの取り出し
							iConvertCode = (abyData[iNum] & 0xFF);
                            // Escapes '1' to '4' count as one symbol each, with 2 to 4 not allowed
                            // in set C. Switching to a set that is already active is rejected.
                            switch (iConvertCode)
                            {
                                case '1':
                                    m_iCode128Length++;
                                    bCountupFlag = true;
                                    break;

                                case '2':
                                case '3':
                                case '4':
                                    if (iCurrentCode == CODE_C)
                                    {
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                                    }
                                    m_iCode128Length++;
                                    bCountupFlag = true;
                                    break;
                                case 'A':
                                    if (iCurrentCode == CODE_A || iCurrentCode == CODE_B_SHIFT)
                                    {
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                                    }
                                    iCurrentCode = CODE_A;
                                    m_iCode128Length++;
                                    break;
                                case 'B':
                                    if (iCurrentCode == CODE_B || iCurrentCode == CODE_A_SHIFT)
                                    {
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                                    }
                                    iCurrentCode = CODE_B;
                                    m_iCode128Length++;
                                    break;
                                case 'C':
                                    if (iCurrentCode == CODE_C)
                                    {
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                                    }
                                    iCurrentCode = CODE_C;
                                    m_iCode128Length++;
                                    break;
                                // 'S' is valid only in set A or B (or a pending shift), and it
                                // flips which set's rules the next data byte uses.
                                case 'S':
                                    if (iCurrentCode == CODE_A || iCurrentCode == CODE_B_SHIFT)
                                    {
                                        iCurrentCode = CODE_A_SHIFT;
                                    }
                                    else if (iCurrentCode == CODE_B || iCurrentCode == CODE_A_SHIFT)
                                    {
                                        iCurrentCode = CODE_B_SHIFT;
                                    }
                                    else
                                    {
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                                    }
                                    m_iCode128Length++;
                                    break;

                                // "{{" stands for a literal '{' and is allowed only in set B.
                                case '{':
                                    if (iCurrentCode != CODE_B)
                                    {
                                        throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                                    }
                                    m_iCode128Length++;
                                    bCountupFlag = true;
                                    break;

                                default:
                                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
                            }
						}
						else
						{
							// 文字は0x00～0x7F（異常判定）
							if (iCurrentCode == CODE_A || iCurrentCode == CODE_B_SHIFT)
							{
								// Under set A rules, bytes 0x60 and above are rejected. Under set
								// B rules, control bytes up to 0x1F are rejected. In set C, each
								// byte must be below 100, as produced by the parsed path or by raw
								// digits.
								if (abyData[iNum] >= 0x60)
								{
                                    //Error
                                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
								}
							}
							if (iCurrentCode == CODE_B || iCurrentCode == CODE_A_SHIFT)
							{
								if (abyData[iNum] <= 0x1F)
								{
                                    //Error
                                    throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
								}
							}
							if (iCurrentCode == CODE_C && abyData[iNum] >= 100)
							{
                                //Error
                                throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
							}
							m_iCode128Length++;
							bCountupFlag = true;
						}
						// バイトカウント
						if (bCountupFlag)
						{
							// After one counted byte, a pending shift returns to its base set, so
							// a shift affects exactly one character.
							if (iCurrentCode == CODE_A_SHIFT)
							{
								iCurrentCode = CODE_A;
							}
							else if (iCurrentCode == CODE_B_SHIFT)
							{
								iCurrentCode = CODE_B;
							}
						}
					}
				}
			}
		}
		
		// width
		protected virtual int CheckSize_UPC_EAN_Code93_Code128(byte[] abyBarCodeData, int iBaseWidth)
		{
			int iMultiple = (m_iWidth / (iBaseWidth + m_iAdjustor));
			if (iMultiple < m_iMin_UPC_EAN_Code93_Code128)
			{
				iMultiple = m_iMin_UPC_EAN_Code93_Code128;
			}
			else if (iMultiple > m_iMax_UPC_EAN_Code93_Code128)
			{
				iMultiple = m_iMax_UPC_EAN_Code93_Code128;
			}
			m_iWidth = (iBaseWidth * iMultiple) + m_iAdjustor;
			return iMultiple;
		}
		
		// ITF
		protected virtual int CheckSize_ITF(byte[] abyBarCodeData)
		{
			int iMultiple = 0;
			iMultiple = m_iMax_ITF;
			for (; iMultiple > m_iMin_ITF ; iMultiple--)
			{
				if (m_aiITF_PROP_CONST[iMultiple] + (m_aiITF_PROP_WIDTH[iMultiple] * abyBarCodeData.Length) + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}
			m_iWidth = m_aiITF_PROP_CONST[iMultiple] + (m_aiITF_PROP_WIDTH[iMultiple] * abyBarCodeData.Length) + m_iAdjustor;
			return iMultiple;
		}
		
		// CODABAR
		protected virtual int CheckSize_Codabar(byte[] abyBarCodeData)
		{
			int iMultiple = 0;
			int iStdLength = 0;
			iMultiple = m_iMax_Codabar;
			for (; iMultiple > m_iMin_Codabar; iMultiple--)
			{
				iStdLength = (m_aiCODABAR_PROP_MWIDE[iMultiple] * m_iWideCount) + (m_aiCODABAR_PROP_NWIDE[iMultiple] * (abyBarCodeData.Length - m_iWideCount)) - iMultiple + m_iAdjustor;
				if (iStdLength <= m_iWidth)
				{
					break;
				}
			}
			m_iWidth = (m_aiCODABAR_PROP_MWIDE[iMultiple] * m_iWideCount) + (m_aiCODABAR_PROP_NWIDE[iMultiple] * (abyBarCodeData.Length - m_iWideCount)) - iMultiple + m_iAdjustor;
			return iMultiple;
		}
		
		// CODE39
		protected virtual int CheckSize_Code39(byte[] abyBarCodeData)
		{
			int iMultiple = 0;
			// スタート文字とストップ文字仕様の為、"+2"
			iMultiple = m_iMax_Code39;
			for (; iMultiple > m_iMin_Code39; iMultiple--)
			{
				if (m_aiCODE39_PROP[iMultiple] * (abyBarCodeData.Length + 2) - iMultiple + m_iAdjustor <= m_iWidth)
				{
					break;
				}
			}
			m_iWidth = m_aiCODE39_PROP[iMultiple] * (abyBarCodeData.Length + 2) - iMultiple + m_iAdjustor;
			return iMultiple;
		}
		
		// CODE93
		protected virtual int CheckSize_Code93(byte[] abyBarCodeData)
		{
			// スタート文字とストップ文字仕様の為、"+2"
			int iBaseWidth = 19 + (9 * ((abyBarCodeData.Length - m_iWideCount + 2))) + (18 * m_iWideCount);
			int iMultiple = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			return iMultiple;
		}
		
		// CODE128
		protected virtual int CheckSize_Code128(byte[] abyBarCodeData)
		{
			//Start + data + (check＋停止)
			int iBaseWidth = 24 + (11 * m_iCode128Length);
			int iMultiple = CheckSize_UPC_EAN_Code93_Code128(abyBarCodeData, iBaseWidth);
			return iMultiple;
		}
		
		/// <summary>
		/// The third parameter is the module multiple, not a width; margins scale linearly with it.
		/// </summary>
		protected virtual void  CheckQuietZone(int LeftMarginBase, int RightMarginBase, int iWidth)
		{
			m_iLeftMargin = LeftMarginBase * iWidth;
			m_iRightMargin = RightMarginBase * iWidth;
		}
		
		/// <summary>
		/// Emits height, module width, font, text position, and then the symbology plus a one-byte
		/// data length, followed by the data bytes unchanged. The length checks keep the data
		/// length at most 255, so it fits that byte.
		/// </summary>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData, byte bySymbologyType, int iWidth)
		{
			byte[] abyCommand = new byte[0];
			
			// 高さ
			// 1DCOMMAND_GS + 0x68 + BarHeight
			byte[] abyHeightCommand = new byte[]{0x1D, 0x68, (byte) (m_iHeight)};
			
			// 幅
			// 1DCOMMAND_GS + 0x77 + BarWidth
			byte[] abyWidthCommand = new byte[]{0x1D, 0x77, GetByWidth(iWidth)};
			
			// フォント
			// 1DCOMMAND_GS + 0x66（「f」） + Font
			byte byFontType = 0;
			// An unrecognised font value cannot reach here through SetFont; if it did, the byte
			// would stay 0.
			switch (m_iFont)
			{
				
				case 1: 
					byFontType = 0x00;
					break;
				
				case 2: 
					byFontType = 0x01;
					break;
				
				case 4: 
					byFontType = 0x02;
					break;
			}
			byte[] abyFontCommand = new byte[]{0x1D, 0x66, byFontType};
			
			// 文字列印字位置
			// 1DCOMMAND_GS + 0x48（「H」） + TextPosition
			byte byTxtPosition = 0x00;
			switch (m_iText)
			{
				
				case -11: 
					byTxtPosition = 0x00;
					break;
				
				case -12: 
					byTxtPosition = 0x01;
					break;
				
				case -13: 
					byTxtPosition = 0x02;
					break;
			}
			byte[] abyTextCommand = new byte[]{0x1D, 0x48, byTxtPosition};
			
			// ｼﾝﾎﾞﾙの種類とdata長
			// 1DCOMMAND_GS + 0x6B(「k」) + SymbologyType + DataLength
            byte[] abyGenerateCommand = new byte[]{0x1D, 0x6B, bySymbologyType, (byte) (abyBarCodeData.Length)};
			
			abyCommand = Append(abyCommand, abyHeightCommand);
			abyCommand = Append(abyCommand, abyWidthCommand);
			abyCommand = Append(abyCommand, abyFontCommand);
			abyCommand = Append(abyCommand, abyTextCommand);
			abyCommand = Append(abyCommand, abyGenerateCommand); 
			abyCommand = Append(abyCommand, abyBarCodeData);

			return abyCommand;
		}
		
		/// <summary>
		/// Sends the multiple itself as the width byte; subclasses can override this to map the
		/// multiple to another value.
		/// </summary>
		protected virtual byte GetByWidth(int iWidth)
		{
			return (byte) (iWidth);
		}
		/// <summary>
		/// Returns a new array holding aby1 followed by aby2, leaving both inputs unchanged; each
		/// call copies everything built so far.
		/// </summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iLong = aby1.Length;
			int iByte = aby2.Length;
			byte[] newByte = new byte[iLong + iByte];
			Array.Copy(aby1, 0, newByte, 0, iLong);
			Array.Copy(aby2, 0, newByte, iLong, iByte);
			return newByte;
		}
	}
	/// <summary>
	/// Runs the same flow with per-instance copies of the width tables, smaller font heights, a
	/// width adjustor of 17 and a settable minimum multiple.
	/// </summary>
	public class ImpactCodeCreator : Normal1DCodeCreator
	{
        /// <summary>
        /// Same values as the base tables but stored in separate per-instance arrays, so these can
        /// be changed without touching the static ones.
        /// </summary>
        private int[] ITF_PROP_CONST_DOT = new int[] { 0, 9, 17, 26, 34, 43, 52 };
		private int[] ITF_PROP_WIDTH_DOT = new int[]{0, 9, 16, 25, 32, 41, 50};
		private int[] CODABAR_PROP_MWIDE_DOT = new int[]{0, 14, 25, 39, 50, 64, 78};
        private int[] CODABAR_PROP_NWIDE_DOT = new int[]{ 0, 12, 22, 34, 44, 56, 68 };
        private int[] CODE39_PROP_DOT = new int[] { 0, 16, 29, 45, 58, 74, 90 };
		
		public ImpactCodeCreator()
		{
			m_aiITF_PROP_CONST = ITF_PROP_CONST_DOT;
			m_aiITF_PROP_WIDTH = ITF_PROP_WIDTH_DOT;
			m_aiCODABAR_PROP_MWIDE = CODABAR_PROP_MWIDE_DOT;
			m_aiCODABAR_PROP_NWIDE = CODABAR_PROP_NWIDE_DOT;
			m_aiCODE39_PROP = CODE39_PROP_DOT;
			
			// DOT
			m_iFontHeight_FONTA = 9;
			m_iFontHeight_FONTB = 9;
			m_iFontHeight_FONTC = 0;
			
			// Every width calculation adds 17, so the same requested width yields a smaller
			// multiple than in the base class.
			m_iAdjustor = 17;
			m_iMin_UPC_EAN_Code93_Code128 = 2;
			m_iMin_ITF = 2;
			m_iMin_Codabar = 2;
			m_iMin_Code39 = 2;
			m_iMax_UPC_EAN_Code93_Code128 = 6;
			m_iMax_ITF = m_aiITF_PROP_CONST.Length - 1;
			m_iMax_Codabar = m_aiCODABAR_PROP_MWIDE.Length - 1;
			m_iMax_Code39 = m_aiCODE39_PROP.Length - 1;
		}
		
		/// <summary>
		/// Raises the lower bound only for ITF, Codabar and Code 39, and ignores zero or negative
		/// sizes. A size of 6 or more stops the downward search before it starts, so the multiple
		/// stays at 6.
		/// </summary>
		public override void SetMinimumModuleSize(int iSize)
		{
			if (iSize > 0)
			{
				m_iMin_ITF = iSize;
				m_iMin_Codabar = iSize;
				m_iMin_Code39 = iSize;
			}
		}
	}
}
