// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/cmd/DeviceCapabilityStruct.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Holds per-station printer capability values. Each array is indexed by station number and has
	/// exactly five slots (0 to 4). The kanji code page and two-byte character setting are single
	/// values shared by all stations.
	/// </summary>
	public class DeviceCapabilityStruct
	{
		private int m_iKanjiCodePage;

		private int m_iTwoByteCharacter;

		private int[] m_aiCharacterSetList;

		/// <summary>
		/// The default character size arrays are indexed by station like the others, and an index
		/// of 5 or more is ignored by their accessors.
		/// </summary>
		private int[] m_aiDefaultCharWidth = new int[5];

		private int[] m_aiDefaultCharHeight = new int[5];

		private bool[] m_abPresent = new bool[5];

		private int[] m_aiLineSpacingMax = new int[5];

		private int[] m_aiLineSpacingMin = new int[5];

		private int[] m_aiUnderLineThicknessMax = new int[5];

		private int[] m_aiReverseFeedMax = new int[5];

		private bool[] m_abCapReverseVideo = new bool[5];

		private bool[] m_abStrikeThrough = new bool[5];
		private int[] m_aiARPFunction = new int[5];
		private bool[] m_abCapShading = new bool[5];

		private bool[] m_abCapAlignment = new bool[5];

		private bool[] m_abCapLeftMargin = new bool[5];

		private int[] m_aiHeadType = new int[5];

		private int[] m_aiDistanceHeadToCutter = new int[5];

		private int[] m_aiDistanceStampToCutter = new int[5];

		private int[] m_aiPrintDpiX = new int[5];

		private int[] m_aiPrintDpiY = new int[5];

		private int[] m_aiCutterType = new int[5];

		private int[] m_aiKanjiFontNumber = new int[5];

		private int[] m_aiFixedKanjiFont = new int[5];

		private int[] m_aiMaxTimesFontHeight = new int[5];

		private int[] m_aiMaxTimesFontWidth = new int[5];

		private int[] m_aiMaxPageHeight = new int[5];

		private int[] m_aiBaseLineDots = new int[5];

		/// <summary>
		/// Jagged array indexed as [station][font]. The outer array starts with null rows, and the
		/// constructor fills each one.
		/// </summary>
		private CharacterInformationStruct[][] m_aobjFontInfo = new CharacterInformationStruct[5][];

		/// <summary>
		/// After construction, every station reads as not present, with zero or false for each
		/// capability and null for every font slot, until a setter runs.
		/// </summary>
		public DeviceCapabilityStruct()
		{
			Array.Clear(m_abPresent, 0, m_abPresent.Length);
			Array.Clear(m_aiLineSpacingMax, 0, m_aiLineSpacingMax.Length);
			Array.Clear(m_aiLineSpacingMin, 0, m_aiLineSpacingMin.Length);
			Array.Clear(m_aiUnderLineThicknessMax, 0, m_aiUnderLineThicknessMax.Length);
			Array.Clear(m_aiReverseFeedMax, 0, m_aiReverseFeedMax.Length);
			Array.Clear(m_abCapReverseVideo, 0, m_abCapReverseVideo.Length);
			Array.Clear(m_abCapShading, 0, m_abCapShading.Length);
			Array.Clear(m_abCapAlignment, 0, m_abCapAlignment.Length);
			Array.Clear(m_abCapLeftMargin, 0, m_abCapLeftMargin.Length);
			Array.Clear(m_aiHeadType, 0, m_aiHeadType.Length);
			Array.Clear(m_aiDistanceHeadToCutter, 0, m_aiDistanceHeadToCutter.Length);
			Array.Clear(m_aiDistanceStampToCutter, 0, m_aiDistanceStampToCutter.Length);
			Array.Clear(m_aiPrintDpiX, 0, m_aiPrintDpiX.Length);
			Array.Clear(m_aiPrintDpiY, 0, m_aiPrintDpiY.Length);
			Array.Clear(m_aiCutterType, 0, m_aiCutterType.Length);
			Array.Clear(m_aiKanjiFontNumber, 0, m_aiKanjiFontNumber.Length);
			Array.Clear(m_aiFixedKanjiFont, 0, m_aiFixedKanjiFont.Length);
			Array.Clear(m_aiMaxTimesFontHeight, 0, m_aiMaxTimesFontHeight.Length);
			Array.Clear(m_aiMaxTimesFontWidth, 0, m_aiMaxTimesFontWidth.Length);
			Array.Clear(m_aiMaxPageHeight, 0, m_aiMaxPageHeight.Length);
			Array.Clear(m_aiBaseLineDots, 0, m_aiBaseLineDots.Length);
			// Gives each of the five stations its own five-slot font row. Without this,
			// SetFontInfo and GetFontInfo would throw NullReferenceException when reading the
			// row's Length.
			for (int i = 0; i < 5; i++)
			{
				// Slots start as null, so GetFontInfo returns null until SetFontInfo stores a
				// value.
				m_aobjFontInfo[i] = new CharacterInformationStruct[5];
			}
		}

		public virtual void SetStationPresent(bool bPresent, int iStationIndex)
		{
			// Every per-station setter follows this rule: an index at or past the array length (5)
			// is dropped silently, with no exception and no change to stored state. A negative
			// index is not caught here and throws on the array write.
			if (iStationIndex >= m_abPresent.Length)
			{
				return;
			}
			m_abPresent[iStationIndex] = bPresent;
		}

		public virtual bool GetStationPresent(int iStationIndex)
		{
			// Every per-station getter follows this rule: an out-of-range index returns the type
			// default (false here, 0 for the int getters). A caller cannot tell a missing station
			// from one that was set to 0 or false. A negative index throws.
			if (iStationIndex >= m_abPresent.Length)
			{
				return false;
			}
			return m_abPresent[iStationIndex];
		}

		public virtual void SetLineSpacingMax(int iLineSpacingMax, int iStationIndex)
		{
			if (iStationIndex >= m_aiLineSpacingMax.Length)
			{
				return;
			}
			// The maximum and minimum line spacing are stored independently. Nothing here keeps
			// the minimum at or below the maximum.
			m_aiLineSpacingMax[iStationIndex] = iLineSpacingMax;
		}

		public virtual int GetLineSpacingMax(int iStationIndex)
		{
			if (iStationIndex >= m_aiLineSpacingMax.Length)
			{
				return 0;
			}
			return m_aiLineSpacingMax[iStationIndex];
		}

		public virtual void SetLineSpacingMin(int iLineSpacingMin, int iStationIndex)
		{
			if (iStationIndex >= m_aiLineSpacingMin.Length)
			{
				return;
			}
			m_aiLineSpacingMin[iStationIndex] = iLineSpacingMin;
		}

		public virtual int GetLineSpacingMin(int iStationIndex)
		{
			if (iStationIndex >= m_aiLineSpacingMin.Length)
			{
				return 0;
			}
			return m_aiLineSpacingMin[iStationIndex];
		}

		public virtual void SetUnderLineThicknessMax(int iThicknessMax, int iStationIndex)
		{
			if (iStationIndex >= m_aiUnderLineThicknessMax.Length)
			{
				return;
			}
			m_aiUnderLineThicknessMax[iStationIndex] = iThicknessMax;
		}

		public virtual int GetUnderLineThicknessMax(int iStationIndex)
		{
			if (iStationIndex >= m_aiUnderLineThicknessMax.Length)
			{
				return 0;
			}
			return m_aiUnderLineThicknessMax[iStationIndex];
		}

		public virtual void SetReverseFeedMax(int iReverseFeedMax, int iStationIndex)
		{
			if (iStationIndex >= m_aiReverseFeedMax.Length)
			{
				return;
			}
			m_aiReverseFeedMax[iStationIndex] = iReverseFeedMax;
		}

		public virtual int GetReverseFeedMax(int iStationIndex)
		{
			if (iStationIndex >= m_aiReverseFeedMax.Length)
			{
				return 0;
			}
			return m_aiReverseFeedMax[iStationIndex];
		}

		public virtual void SetCapReverseVideo(bool bCapReverseVideo, int iStationIndex)
		{
			if (iStationIndex >= m_abCapReverseVideo.Length)
			{
				return;
			}
			m_abCapReverseVideo[iStationIndex] = bCapReverseVideo;
		}

		public virtual bool GetCapReverseVideo(int iStationIndex)
		{
			if (iStationIndex >= m_abCapReverseVideo.Length)
			{
				return false;
			}
			return m_abCapReverseVideo[iStationIndex];
		}

		public virtual void SetStrikeThrough(bool bStrikeThrough, int iStationIndex)
		{
			if (iStationIndex >= m_abStrikeThrough.Length)
			{
				return;
			}
			m_abStrikeThrough[iStationIndex] = bStrikeThrough;
		}

		public virtual bool GetStrikeThrough(int iStationIndex)
		{
			if (iStationIndex >= m_abStrikeThrough.Length)
			{
				return false;
			}
			return m_abStrikeThrough[iStationIndex];
		}

		public virtual void SetARPInstall(int iARPFunction, int iStationIndex)
		{
			if (iStationIndex >= m_aiARPFunction.Length)
			{
				return;
			}
			m_aiARPFunction[iStationIndex] = iARPFunction;
		}

		public virtual int GetARPFunction(int iStationIndex)
		{
			if (iStationIndex >= m_aiARPFunction.Length)
			{
				return 0;
			}
			return m_aiARPFunction[iStationIndex];
		}

		public virtual void SetCapShading(bool bCapShading, int iStationIndex)
		{
			if (iStationIndex >= m_abCapShading.Length)
			{
				return;
			}
			m_abCapShading[iStationIndex] = bCapShading;
		}

		public virtual bool GetCapShading(int iStationIndex)
		{
			if (iStationIndex >= m_abCapShading.Length)
			{
				return false;
			}
			return m_abCapShading[iStationIndex];
		}

		public virtual void SetCapAlignment(bool bCapAlignment, int iStationIndex)
		{
			if (iStationIndex >= m_abCapAlignment.Length)
			{
				return;
			}
			m_abCapAlignment[iStationIndex] = bCapAlignment;
		}

		public virtual bool GetCapAlignment(int iStationIndex)
		{
			if (iStationIndex >= m_abCapAlignment.Length)
			{
				return false;
			}
			return m_abCapAlignment[iStationIndex];
		}

		public virtual void SetCapLeftMargin(bool bCapLeftMargin, int iStationIndex)
		{
			if (iStationIndex >= m_abCapLeftMargin.Length)
			{
				return;
			}
			m_abCapLeftMargin[iStationIndex] = bCapLeftMargin;
		}

		public virtual bool GetCapLeftMargin(int iStationIndex)
		{
			if (iStationIndex >= m_abCapLeftMargin.Length)
			{
				return false;
			}
			return m_abCapLeftMargin[iStationIndex];
		}

		public virtual void SetHeadType(int iHeadType, int iStationIndex)
		{
			if (iStationIndex >= m_aiHeadType.Length)
			{
				return;
			}
			m_aiHeadType[iStationIndex] = iHeadType;
		}

		public virtual int GetHeadType(int iStationIndex)
		{
			if (iStationIndex >= m_aiHeadType.Length)
			{
				return 0;
			}
			return m_aiHeadType[iStationIndex];
		}

		public virtual void SetDistanceHeadToCutter(int iDistance, int iStationIndex)
		{
			if (iStationIndex >= m_aiDistanceHeadToCutter.Length)
			{
				return;
			}
			m_aiDistanceHeadToCutter[iStationIndex] = iDistance;
		}

		public virtual int GetDistanceHeadToCutter(int iStationIndex)
		{
			if (iStationIndex >= m_aiDistanceHeadToCutter.Length)
			{
				return 0;
			}
			return m_aiDistanceHeadToCutter[iStationIndex];
		}

		public virtual void SetDistanceStampToCutter(int iDistance, int iStationIndex)
		{
			if (iStationIndex >= m_aiDistanceStampToCutter.Length)
			{
				return;
			}
			m_aiDistanceStampToCutter[iStationIndex] = iDistance;
		}

		public virtual int GetDistanceStampToCutter(int iStationIndex)
		{
			if (iStationIndex >= m_aiDistanceStampToCutter.Length)
			{
				return 0;
			}
			return m_aiDistanceStampToCutter[iStationIndex];
		}

		public virtual void SetPrintDpiX(int iPrintDPI, int iStationIndex)
		{
			if (iStationIndex >= m_aiPrintDpiX.Length)
			{
				return;
			}
			m_aiPrintDpiX[iStationIndex] = iPrintDPI;
		}

		public virtual int GetPrintDpiX(int iStationIndex)
		{
			if (iStationIndex >= m_aiPrintDpiX.Length)
			{
				return 0;
			}
			return m_aiPrintDpiX[iStationIndex];
		}

		public virtual void SetPrintDpiY(int iPrintDPI, int iStationIndex)
		{
			if (iStationIndex >= m_aiPrintDpiY.Length)
			{
				return;
			}
			m_aiPrintDpiY[iStationIndex] = iPrintDPI;
		}

		public virtual int GetPrintDpiY(int iStationIndex)
		{
			if (iStationIndex >= m_aiPrintDpiY.Length)
			{
				return 0;
			}
			return m_aiPrintDpiY[iStationIndex];
		}

		public virtual void SetCutterType(int iCutterType, int iStationIndex)
		{
			if (iStationIndex >= m_aiCutterType.Length)
			{
				return;
			}
			m_aiCutterType[iStationIndex] = iCutterType;
		}

		public virtual int GetCutterType(int iStationIndex)
		{
			if (iStationIndex >= m_aiCutterType.Length)
			{
				return 0;
			}
			return m_aiCutterType[iStationIndex];
		}

		public virtual void SetKanjiFontNumber(int iKanjiFontNumber, int iStationIndex)
		{
			if (iStationIndex >= m_aiKanjiFontNumber.Length)
			{
				return;
			}
			m_aiKanjiFontNumber[iStationIndex] = iKanjiFontNumber;
		}

		public virtual int GetKanjiFontNumber(int iStationIndex)
		{
			if (iStationIndex >= m_aiKanjiFontNumber.Length)
			{
				return 0;
			}
			return m_aiKanjiFontNumber[iStationIndex];
		}

		public virtual void SetFixedKanjiFont(int iFixedKanjiFont, int iStationIndex)
		{
			if (iStationIndex >= m_aiFixedKanjiFont.Length)
			{
				return;
			}
			m_aiFixedKanjiFont[iStationIndex] = iFixedKanjiFont;
		}

		public virtual int GetFixedKanjiFont(int iStationIndex)
		{
			if (iStationIndex >= m_aiFixedKanjiFont.Length)
			{
				return 0;
			}
			return m_aiFixedKanjiFont[iStationIndex];
		}

		public virtual void SetMaxTimesFontHeight(int iMaxTimes, int iStationIndex)
		{
			if (iStationIndex >= m_aiMaxTimesFontHeight.Length)
			{
				return;
			}
			m_aiMaxTimesFontHeight[iStationIndex] = iMaxTimes;
		}

		public virtual int GetMaxTimesFontHeight(int iStationIndex)
		{
			if (iStationIndex >= m_aiMaxTimesFontHeight.Length)
			{
				return 0;
			}
			return m_aiMaxTimesFontHeight[iStationIndex];
		}

		public virtual void SetMaxTimesFontWidth(int iMaxTimes, int iStationIndex)
		{
			if (iStationIndex >= m_aiMaxTimesFontWidth.Length)
			{
				return;
			}
			m_aiMaxTimesFontWidth[iStationIndex] = iMaxTimes;
		}

		public virtual int GetMaxTimesFontWidth(int iStationIndex)
		{
			if (iStationIndex >= m_aiMaxTimesFontWidth.Length)
			{
				return 0;
			}
			return m_aiMaxTimesFontWidth[iStationIndex];
		}

		public virtual void SetMaxPageHeight(int iMaxHeight, int iStationIndex)
		{
			if (iStationIndex >= m_aiMaxPageHeight.Length)
			{
				return;
			}
			// Stored per station with no validation, so zero or negative values pass through
			// unchanged.
			m_aiMaxPageHeight[iStationIndex] = iMaxHeight;
		}

		public virtual int GetMaxPageHeight(int iStationIndex)
		{
			if (iStationIndex >= m_aiMaxPageHeight.Length)
			{
				return 0;
			}
			return m_aiMaxPageHeight[iStationIndex];
		}

		public virtual void SetBaseLineDots(int iBaseLineDots, int iStationIndex)
		{
			if (iStationIndex >= m_aiBaseLineDots.Length)
			{
				return;
			}
			m_aiBaseLineDots[iStationIndex] = iBaseLineDots;
		}

		public virtual int GetBaseLineDots(int iStationIndex)
		{
			if (iStationIndex >= m_aiBaseLineDots.Length)
			{
				return 0;
			}
			return m_aiBaseLineDots[iStationIndex];
		}

		public virtual void SetDefaultCharWidth(int iCharWidth, int iStationIndex)
		{
			if (iStationIndex >= m_aiDefaultCharWidth.Length)
			{
				return;
			}
			m_aiDefaultCharWidth[iStationIndex] = iCharWidth;
		}

		public virtual int GetDefaultCharWidth(int iStationIndex)
		{
			if (iStationIndex >= m_aiDefaultCharWidth.Length)
			{
				return 0;
			}
			return m_aiDefaultCharWidth[iStationIndex];
		}

		public virtual void SetDefaultCharHeight(int iCharHeight, int iStationIndex)
		{
			if (iStationIndex >= m_aiDefaultCharHeight.Length)
			{
				return;
			}
			m_aiDefaultCharHeight[iStationIndex] = iCharHeight;
		}

		public virtual int GetDefaultCharHeight(int iStationIndex)
		{
			if (iStationIndex >= m_aiDefaultCharHeight.Length)
			{
				return 0;
			}
			return m_aiDefaultCharHeight[iStationIndex];
		}

		/// <summary>
		/// Stores a copy made by Clone, so later changes to the caller's object do not reach this
		/// table. A null argument is stored as is and clears the slot. An index past either bound
		/// is ignored without error.
		/// </summary>
		public virtual void SetFontInfo(CharacterInformationStruct objCharInfo, int iFontIndex, int iStationIndex)
		{
			// Only the upper bound is checked. A negative station or font index gets past both
			// tests and throws IndexOutOfRangeException at the array access.
			if (iStationIndex >= m_aobjFontInfo.Length)
			{
				return;
			}
			// Each station's row has five font slots, set up in the constructor, so iFontIndex 0
			// to 4 is stored and 5 or more is ignored.
			if (iFontIndex >= m_aobjFontInfo[iStationIndex].Length)
			{
				return;
			}
			// Clone is called only on a non-null argument. Storing null here resets the slot.
			if (objCharInfo == null)
			{
				m_aobjFontInfo[iStationIndex][iFontIndex] = objCharInfo;
			}
			else
			{
				// Requires CharacterInformationStruct.Clone to return that same type, otherwise
				// the cast throws InvalidCastException.
				m_aobjFontInfo[iStationIndex][iFontIndex] = (CharacterInformationStruct)objCharInfo.Clone();
			}
		}

		/// <summary>
		/// Returns a fresh copy on every call, so a caller that edits the result does not change
		/// the stored font data. Call SetFontInfo to update a slot. Returns null for an empty slot
		/// or an index past either bound.
		/// </summary>
		public virtual CharacterInformationStruct GetFontInfo(int iFontIndex, int iStationIndex)
		{
			if (iStationIndex >= m_aobjFontInfo.Length)
			{
				return null;
			}
			if (iFontIndex >= m_aobjFontInfo[iStationIndex].Length)
			{
				return null;
			}
			// Checked before calling Clone so that an empty slot returns null instead of throwing.
			if (m_aobjFontInfo[iStationIndex][iFontIndex] == null)
			{
				return null;
			}
			return (CharacterInformationStruct)m_aobjFontInfo[iStationIndex][iFontIndex].Clone();
		}

		/// <summary>
		/// Not per station and not virtual. Any value is stored without a range check.
		/// </summary>
		public void SetKanjiCodePage(int iCodepage)
		{
			m_iKanjiCodePage = iCodepage;
		}

		/// <summary>
		/// The character sets the printer prints, as the service's CharacterSetList. Shared by all stations.
		/// </summary>
		public void SetCharacterSetList(int[] aiCharacterSetList)
		{
			m_aiCharacterSetList = aiCharacterSetList;
		}

		public int GetKanjiCodePage()
		{
			return m_iKanjiCodePage;
		}

		/// <summary>
		/// Shared by all stations. Any value is stored as given.
		/// </summary>
		public virtual void SetTwoByteCharacter(int iTwoByteCharacter)
		{
			m_iTwoByteCharacter = iTwoByteCharacter;
		}

		public virtual int GetTwoByteCharacter()
		{
			return m_iTwoByteCharacter;
		}
	}
}
