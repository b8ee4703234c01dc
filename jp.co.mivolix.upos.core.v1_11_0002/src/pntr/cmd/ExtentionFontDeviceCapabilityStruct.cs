/*
 * Holds printer capability values in parallel arrays indexed by station, from 0 to
 * STATION_INDEX_MAX - 1. It also holds a per-station array of character information and a small
 * per-station code-page mapping table. The constructor zeroes every capability array and gives
 * each station a FONT_INDEX_MAX-slot character-info array. It then fills every code-page mapping
 * slot with -1. SetFlexibleFontCodePage and GetFlexibleFontCodePage write and read that mapping by
 * station and font index, and they ignore any index at or past the end of either dimension.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
	/// <summary>
	/// 拡張された文字情報を管理するクラス。
	/// </summary>
	public class ExtentionFontDeviceCapabilityStruct : DeviceCapabilityStruct
	{
        /// <summary>
        /// ステーションの数。
        /// </summary>
        public static int STATION_INDEX_MAX = 5;

        /// <summary>
        /// 拡張する文字コードの数。
        /// </summary>
        public static int FONT_INDEX_MAX = 7;


        /// <summary>
        /// Each of these arrays holds one entry per station, so one station index selects the same
        /// printer station across all of them.
        /// </summary>
        bool[] m_abPresent = new bool[STATION_INDEX_MAX];
        int[] m_aiLineSpacingMax = new int[STATION_INDEX_MAX];
        int[] m_aiLineSpacingMin = new int[STATION_INDEX_MAX];
        int[] m_aiUnderLineThicknessMax = new int[STATION_INDEX_MAX];
        int[] m_aiReverseFeedMax = new int[STATION_INDEX_MAX];
        bool[] m_abCapReverseVideo = new bool[STATION_INDEX_MAX];
        bool[] m_abCapShading = new bool[STATION_INDEX_MAX];
        bool[] m_abCapAlignment = new bool[STATION_INDEX_MAX];
        bool[] m_abCapLeftMargin = new bool[STATION_INDEX_MAX];
        int[] m_aiHeadType = new int[STATION_INDEX_MAX];
        int[] m_aiDistanceHeadToCutter = new int[STATION_INDEX_MAX];
        int[] m_aiDistanceStampToCutter = new int[STATION_INDEX_MAX];
        int[] m_aiPrintDpiX = new int[STATION_INDEX_MAX];
        int[] m_aiPrintDpiY = new int[STATION_INDEX_MAX];
        int[] m_aiCutterType = new int[STATION_INDEX_MAX];
        int[] m_aiKanjiFontNumber = new int[STATION_INDEX_MAX];
        int[] m_aiFixedKanjiFont = new int[STATION_INDEX_MAX];
        int[] m_aiMaxTimesFontHeight = new int[STATION_INDEX_MAX];
        int[] m_aiMaxTimesFontWidth = new int[STATION_INDEX_MAX];
        int[] m_aiMaxPageHeight = new int[STATION_INDEX_MAX];
        int[] m_aiBaseLineDots = new int[STATION_INDEX_MAX];

        /// <summary>
        /// サポートする個別の文字コードにおける情報を持たせる。
        /// </summary>
        CharacterInformationStruct[][] m_aobjFontInfo = new CharacterInformationStruct[5][];

        /// <summary>
        /// 文字コード変更値を個別にサポートするプリンタについて、写像する文字コードの情報を保存する。
        /// 引数はCharacterInfomationStruct.FONT_INDEX_*を参照
        /// </summary>
        int[][] m_aiFlexibleFontCodePage = new int[STATION_INDEX_MAX][];

		/// <summary>
		/// 拡張された文字情報を管理するクラスのコンストラクタ。<BR>
		/// 用紙情報と文字情報を管理するクラスを初期化の後、<BR>
		/// フォント情報初期化値、文字コード写像を初期化する。
		/// </summary>
		public ExtentionFontDeviceCapabilityStruct()
		{
            //初期化処理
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

            // Each station gets its own array of FONT_INDEX_MAX slots, and those slots start as
            // null.
            for (int i = 0; i < STATION_INDEX_MAX; i++)
            {
                this.m_aobjFontInfo[i] = new CharacterInformationStruct[FONT_INDEX_MAX];
            }

            for(int i = 0; i < m_aiFlexibleFontCodePage.Length; i++)
            {
                // Each station's mapping row has three slots, so the font index the accessors
                // below accept is bounded by 3, not by FONT_INDEX_MAX.
                this.m_aiFlexibleFontCodePage[i] = new int[3];
                for (int j = 0; j < m_aiFlexibleFontCodePage[i].Length; j++)
                {
                    // -1 marks a slot with no mapping set. GetFlexibleFontCodePage also returns -1
                    // for out-of-range indexes, so a caller cannot tell the two cases apart.
                    this.m_aiFlexibleFontCodePage[i][j] = -1;
                }
            }
		}

		/// <summary>
		/// 文字コード変更値を個別にサポートするプリンタの場合に、<BR>
		/// 写像する文字コードを決めるプロパティへのセット処理。
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <param name="iFontIndex">文字コード</param>
		/// <param name="iCodePage">文字コード変更値</param>
		public virtual void SetFlexibleFontCodePage(int iStationIndex, int iFontIndex, int iCodePage)
		{
            // A station index at or past the number of stations makes the call a no-op instead of
            // throwing.
            if (iStationIndex >= this.m_aiFlexibleFontCodePage.Length)
            {
                return;
            }
            // With three slots per station, font index 3 or higher is ignored: (1, 2, cp) stores
            // cp, while (1, 3, cp) changes nothing.
            if (iFontIndex >= this.m_aiFlexibleFontCodePage[iStationIndex].Length)
            {
                return;
            }

			this.m_aiFlexibleFontCodePage[iStationIndex][iFontIndex] = iCodePage;
        }

		/// <summary>
		/// 文字コード変更値を個別にサポートするプリンタの場合に、<BR>
		/// 写像する文字コードを決めるプロパティへのゲット処理。
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <param name="iFontIndex">文字コード</param>
		/// <returns>文字コード変更値</returns>
		public virtual int GetFlexibleFontCodePage(int iStationIndex, int iFontIndex)
		{
            if (iStationIndex >= this.m_aiFlexibleFontCodePage.Length)
            {
                return -1;
            }
            if (iFontIndex >= this.m_aiFlexibleFontCodePage[iStationIndex].Length)
            {
                return -1;
            }

			// Returns the stored code page, which is still -1 if it was never set.
			return this.m_aiFlexibleFontCodePage[iStationIndex][iFontIndex];
		}
    }
}
