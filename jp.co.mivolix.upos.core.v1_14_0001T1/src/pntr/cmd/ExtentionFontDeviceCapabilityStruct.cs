/*
 * Extends the device capability record with per-station capability arrays sized STATION_INDEX_MAX,
 * a per-station table of font information slots, and a grid of flexible-font code pages. The
 * constructor zeroes the capability arrays, gives each station FONT_INDEX_MAX empty font slots,
 * and sets every flexible-font code page to -1. SetFlexibleFontCodePage and
 * GetFlexibleFontCodePage read and write that grid and ignore indexes past its bounds.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    public class ExtentionFontDeviceCapabilityStruct : DeviceCapabilityStruct
	{
        /// <summary>
        /// These are read when each instance's field arrays are built, so their values at
        /// construction fix that instance's array lengths.
        /// </summary>
        public static int STATION_INDEX_MAX = 5;
        public static int FONT_INDEX_MAX = 7;

		public ExtentionFontDeviceCapabilityStruct(): base()
		{
			System.Array.Clear(m_abPresent, 0, m_abPresent.Length);
			System.Array.Clear(m_aiLineSpacingMax, 0, m_aiLineSpacingMax.Length);
			System.Array.Clear(m_aiLineSpacingMin, 0, m_aiLineSpacingMin.Length);
			System.Array.Clear(m_aiUnderLineThicknessMax, 0, m_aiUnderLineThicknessMax.Length);
			System.Array.Clear(m_aiReverseFeedMax, 0, m_aiReverseFeedMax.Length);
			System.Array.Clear(m_abCapReverseVideo, 0, m_abCapReverseVideo.Length);
			System.Array.Clear(m_abCapShading, 0, m_abCapShading.Length);
			System.Array.Clear(m_abCapAlignment, 0, m_abCapAlignment.Length);
			System.Array.Clear(m_abCapLeftMargin, 0, m_abCapLeftMargin.Length);
			System.Array.Clear(m_aiHeadType, 0, m_aiHeadType.Length);
			System.Array.Clear(m_aiDistanceHeadToCutter, 0, m_aiDistanceHeadToCutter.Length);
			System.Array.Clear(m_aiDistanceStampToCutter, 0, m_aiDistanceStampToCutter.Length);
			System.Array.Clear(m_aiPrintDpiX, 0, m_aiPrintDpiX.Length);
			System.Array.Clear(m_aiPrintDpiY, 0, m_aiPrintDpiY.Length);
			System.Array.Clear(m_aiCutterType, 0, m_aiCutterType.Length);
			System.Array.Clear(m_aiKanjiFontNumber, 0, m_aiKanjiFontNumber.Length);
			System.Array.Clear(m_aiFixedKanjiFont, 0, m_aiFixedKanjiFont.Length);
			System.Array.Clear(m_aiMaxTimesFontHeight, 0, m_aiMaxTimesFontHeight.Length);
			System.Array.Clear(m_aiMaxTimesFontWidth, 0, m_aiMaxTimesFontWidth.Length);
			System.Array.Clear(m_aiMaxPageHeight, 0, m_aiMaxPageHeight.Length);
			System.Array.Clear(m_aiBaseLineDots, 0, m_aiBaseLineDots.Length);

			// Each station gets FONT_INDEX_MAX null slots; no CharacterInformationStruct objects
			// are created here.
			for (int i = 0; i < STATION_INDEX_MAX; i++)
			{
				m_aobjFontInfo[i] = new CharacterInformationStruct[FONT_INDEX_MAX];
			}

			// Each station row holds three code-page entries, each starting at -1, the same value
			// the getter returns for out-of-range indexes.
			for (int i = 0; i < m_aiFlexibleFontCodePage.Length; i++)
			{
				m_aiFlexibleFontCodePage[i] = new int[3];
				for (int j = 0; j < m_aiFlexibleFontCodePage[i].Length; j++)
				{
					m_aiFlexibleFontCodePage[i][j] = -1;
				}
			}
		}

        /// <summary>
        /// Ignores a station or font index at or beyond the grid size. For example, (1, 2, 437)
        /// stores a value, but (5, 0, 437) or (0, 3, 437) does nothing. Only the upper bounds are
        /// checked.
        /// </summary>
        public virtual void  SetFlexibleFontCodePage(int iStationIndex, int iFontIndex, int iCodePage)
		{
			if (iStationIndex >= m_aiFlexibleFontCodePage.Length)
			{
				return ;
			}
			if (iFontIndex >= m_aiFlexibleFontCodePage[iStationIndex].Length)
			{
				return ;
			}
			m_aiFlexibleFontCodePage[iStationIndex][iFontIndex] = iCodePage;
		}

        /// <summary>
        /// Returns -1 both for an unset entry and for an index past the grid, so callers cannot
        /// tell the two apart.
        /// </summary>
        public virtual int GetFlexibleFontCodePage(int iStationIndex, int iFontIndex)
		{
			if (iStationIndex >= m_aiFlexibleFontCodePage.Length)
			{
				return - 1;
			}
			if (iFontIndex >= m_aiFlexibleFontCodePage[iStationIndex].Length)
			{
				return - 1;
			}
			return m_aiFlexibleFontCodePage[iStationIndex][iFontIndex];
		}

        private bool[] m_abPresent = new bool[STATION_INDEX_MAX];
		private int[] m_aiLineSpacingMax = new int[STATION_INDEX_MAX];
		private int[] m_aiLineSpacingMin = new int[STATION_INDEX_MAX];
		private int[] m_aiUnderLineThicknessMax = new int[STATION_INDEX_MAX];
		private int[] m_aiReverseFeedMax = new int[STATION_INDEX_MAX];
		private bool[] m_abCapReverseVideo = new bool[STATION_INDEX_MAX];
		private bool[] m_abCapShading = new bool[STATION_INDEX_MAX];
		private bool[] m_abCapAlignment = new bool[STATION_INDEX_MAX];
		private bool[] m_abCapLeftMargin = new bool[STATION_INDEX_MAX];
		private int[] m_aiHeadType = new int[STATION_INDEX_MAX];
		private int[] m_aiDistanceHeadToCutter = new int[STATION_INDEX_MAX];
		private int[] m_aiDistanceStampToCutter = new int[STATION_INDEX_MAX];
		private int[] m_aiPrintDpiX = new int[STATION_INDEX_MAX];
		private int[] m_aiPrintDpiY = new int[STATION_INDEX_MAX];
		private int[] m_aiCutterType = new int[STATION_INDEX_MAX];
		private int[] m_aiKanjiFontNumber = new int[STATION_INDEX_MAX];
		private int[] m_aiFixedKanjiFont = new int[STATION_INDEX_MAX];
		private int[] m_aiMaxTimesFontHeight = new int[STATION_INDEX_MAX];
		private int[] m_aiMaxTimesFontWidth = new int[STATION_INDEX_MAX];
		private int[] m_aiMaxPageHeight = new int[STATION_INDEX_MAX];
		private int[] m_aiBaseLineDots = new int[STATION_INDEX_MAX];

		/// <summary>
		/// Five station rows; the constructor fills each with FONT_INDEX_MAX slots.
		/// </summary>
		private CharacterInformationStruct[][] m_aobjFontInfo = new CharacterInformationStruct[5][];
		private int[][] m_aiFlexibleFontCodePage = new int[STATION_INDEX_MAX][];
	}
}
