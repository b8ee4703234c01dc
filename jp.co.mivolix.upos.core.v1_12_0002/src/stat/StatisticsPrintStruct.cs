using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.stat
{
	/// <summary>
	/// Accumulates print statistics for one station; counters are added to, never replaced, except
	/// by ResetCountData. Station 0 is receipt, 1 slip, 2 journal; any other index makes every
	/// per-station getter return 0 and every per-station setter do nothing.
	/// </summary>
	public class StatisticsPrintStruct
	{
		/// <summary>Station ID</summary>
		protected int		m_iStationIndex = -1;

		/// <summary>This holds the number of characters printed on the Receipt printer.</summary>
		protected int		m_iRecCharPrintedCount;

		/// <summary>This holds the number of lines printed on the Receipt printer.</summary>
		protected int		m_iRecLinePrintedCount;

		/// <summary>This holds the number of lines feeded on the Receipt printer.</summary>
		protected int		m_iRecLineFeedCount;

		/// <summary>This holds the number of paper cutting operations performed.</summary>
		protected int		m_iRecPaperCutCount;

		/// <summary>This holds the number of characters printed on the Slip printer.</summary>
		protected int		m_iSlpCharPrintedCount;

		/// <summary>This holds the number of lines printed on the Slip printer.</summary>
		protected int		m_iSlpLinePrintedCount;

		/// <summary>This holds the number of lines feeded on the Slip printer.</summary>
		protected int		m_iSlpLineFeedCount;
		
		/// <summary>This holds the number of characters printed on the Journal printer.</summary>
		protected int		m_iJnlCharPrintedCount;

		/// <summary>This holds the number of lines printed on the Journal printer.</summary>
		protected int		m_iJnlLinePrintedCount;

		/// <summary>This holds the number of stamping operations performed.</summary>
		protected int		m_iStampFireCount;

		/// <summary>This holds the number of bar codes printed.</summary>
		protected int		m_iBarCodePrintedCount;

		/// <summary>Constructor specifying the print station ID</summary>
		/// <param name="iStationIndex">Station ID</param>
		public StatisticsPrintStruct(int iStationIndex) {
			// The index must be set before ResetCountData, because virtual overrides may read it.
			m_iStationIndex = iStationIndex;
			ResetCountData();
		}

		/// <summary>Gets the print station ID</summary>
		/// <returns>Station ID</returns>
		public virtual int GetStationIndex() {
			return m_iStationIndex;
		}

		/// <summary><para>Gets the number of characters printed. The unit for the returned number is
		/// the total number of character fonts ever printed for the current character
		/// width and height settings.</para>
		/// </summary>
		/// <returns>Number of characters printed</returns>
		public virtual int GetCharPrintedCount() {
			int iRetValue = 0;
			switch (m_iStationIndex) {
				case 0 :	// Receipt
					iRetValue = m_iRecCharPrintedCount;
					break;
				case 1 :	// Slip
					iRetValue = m_iSlpCharPrintedCount;
					break;
				case 2 :	// Journal
					iRetValue = m_iJnlCharPrintedCount;
					break;
			}
			return iRetValue;
		}

		/// <summary>Sets the number of character fonts printed</summary>
		/// <param name="iPrintedCount">Number of characters printed</param>
		public virtual void SetCharPrintedCount(int iPrintedCount) {
			switch (m_iStationIndex) {
				case 0 :	// Receipt
					m_iRecCharPrintedCount += iPrintedCount;
					break;
				case 1 :	// Slip
					m_iSlpCharPrintedCount += iPrintedCount;
					break;
				case 2 :	// Journal
					m_iJnlCharPrintedCount += iPrintedCount;
					break;
			}
		}

		/// <summary>Sets the number of character fonts printed</summary>
		/// <param name="iHeight">Height of string printed</param>
		/// <param name="iWidth">Width of string printed</param>
		/// <param name="iCharHeight">Character height</param>
		/// <param name="iCharWidth">Character width</param>
		/// <param name="iLineSpacing">Line spacing</param>
		public virtual void SetCharPrintedCount(int iHeight, int iWidth, int iCharHeight, int  iCharWidth, int iLineSpacing)
		{
			// Integer area division. For example, height 48, width 576, char 24x12 gives 27648 /
			// 288 = 96 characters. A zero char height or width throws DivideByZeroException.
			int iCharPrintCnt = ((iHeight * iWidth) / (iCharHeight * iCharWidth));

			// Line count is height divided by char height, so 48 / 24 gives 2. Line spacing is
			// accepted but not used in either count.
			int iLinePrintCnt = (iHeight / iCharHeight);
			int iFeedCnt = (iHeight / iCharHeight);

			switch (m_iStationIndex) {
				case 0 :	// Receipt
					m_iRecCharPrintedCount	+= iCharPrintCnt;
					m_iRecLinePrintedCount	+= iLinePrintCnt;
					m_iRecLineFeedCount		+= iFeedCnt;
					break;
				case 1 :	// Slip
					m_iSlpCharPrintedCount	+= iCharPrintCnt;
					m_iSlpLinePrintedCount	+= iLinePrintCnt;
					m_iSlpLineFeedCount		+= iFeedCnt;
					break;
				// The journal keeps no feed counter, so the feed count is dropped here.
				case 2 :	// Journal
					m_iJnlCharPrintedCount	+= iCharPrintCnt;
					m_iJnlLinePrintedCount	+= iLinePrintCnt;
					break;
			}
		}

		/// <summary>Sets the number of images printed</summary>
		/// <param name="iOrgImageWidth">Original image width</param>
		/// <param name="iOrgImageHeight">Original image height</param>
		/// <param name="iPrintImageWidth">Printing image width</param>
		/// <param name="iCharHeight">Character height</param>
		/// <param name="iCharWidth">Character width</param>
		/// <param name="iLineSpacing">Line spacing</param>
		public virtual void SetCharPrintedCount(
			int iPrintImageWidth, int iOrgImageWidth, int iOrgImageHeight,
			int iCharHeight, int iCharWidth, int iLineSpacing)
		{
			//--------------------------------
			// For PrintNVImage
			//--------------------------------
            int printimgwidth = iPrintImageWidth;
            // -11 is taken to mean "print at original width", so the scale becomes 1:1.
            if (iPrintImageWidth == -11)
            {
                printimgwidth = iOrgImageWidth;
            }
            // Reduces the width ratio to lowest terms. For example, print 288 over original 576
            // gives GCD 288, so x = 1 and y = 2. If both widths are 0, the GCD is 0 and the
            // divisions throw.
            int iGCD = GetGCD(printimgwidth, iOrgImageWidth);
            int x = printimgwidth / iGCD;
            int y = iOrgImageWidth / iGCD;
            // Scaled height is the original height * x / y, multiplied first so that only the
            // result is truncated. For example, 100 * 1 / 2 = 50 dots.
            int z = (int)((long)iOrgImageHeight * x / y);

            // Dot area of the printed image is scaled height times printed width: 50 * 288 =
            // 14400.
            int iLineCnt = z * printimgwidth; 
            int iLinePrintCnt = z / iCharHeight;
            int iFeedCnt = z / iCharHeight;

			// Characters are area over char cell. With 24x12 that is 14400 / 288 = 50.
			int iCharPrintCnt = iLineCnt / (iCharHeight * iCharWidth);

			switch (m_iStationIndex) {
				case 0:	// Receipt
					m_iRecCharPrintedCount	+= iCharPrintCnt;
					m_iRecLinePrintedCount	+= iLinePrintCnt;
					m_iRecLineFeedCount		+= iFeedCnt;
					break;
				case 1:	// Slip
					m_iSlpCharPrintedCount	+= iCharPrintCnt;
					m_iSlpLinePrintedCount	+= iLinePrintCnt;
					m_iSlpLineFeedCount		+= iFeedCnt;
					break;
				case 2:	// Journal
					m_iJnlCharPrintedCount	+= iCharPrintCnt;
					m_iJnlLinePrintedCount	+= iLinePrintCnt;
					break;
			}
		}

		/// <summary><para>Gets the number of lines printed. The unit for the returned number is
		/// the number of lines ever printed at character height (the number of lines significant
		/// at the time of retrieval).</para>
		/// </summary>
		/// <returns>Number of Line printed</returns>
		public virtual int GetLinePrintedCount() {
			int iRetValue = 0;
			switch (m_iStationIndex) {
				case 0 :	// Receipt
					iRetValue = m_iRecLinePrintedCount;
					break;
				case 1 :	// Slip
					iRetValue = m_iSlpLinePrintedCount;
					break;
				case 2 :	// Journal
					iRetValue = m_iJnlLinePrintedCount;
					break;
			}
			return iRetValue;
		}
		
		/// <summary>Sets the number of lines printed</summary>
		/// <param name="iLinePrintedCount">Number of line printed</param>
		public virtual void SetLinePrintedCount(int iLinePrintedCount) {
			switch (m_iStationIndex) {
				case 0 :	// Receipt
					m_iRecLinePrintedCount += iLinePrintedCount;
					break;
				case 1 :	// Slip
					m_iSlpLinePrintedCount += iLinePrintedCount;
					break;
				case 2 :	// Journal
					m_iJnlLinePrintedCount += iLinePrintedCount;
					break;
			}
		}
		
		/// <summary><para>Gets the number of lines feeded. The unit for the returned number is
		/// the number of lines ever feeded at character height (the number of lines significant
		/// at the time of retrieval).</para>
		/// </summary>
		/// <returns>Number of Line feed</returns>
		public virtual int GetLineFeedCount() {
			int iRetValue = 0;
			switch (m_iStationIndex) {
				case 0 :	// Receipt
					iRetValue = m_iRecLineFeedCount;
					break;
				case 1 :	// Slip
					iRetValue = m_iSlpLineFeedCount;
					break;
			}
			return iRetValue;
		}

		/// <summary>Sets the number of lines feeded</summary>
		/// <param name="iFeedCount">Number of line printed</param>
		public virtual void SetLineFeedCount(int iFeedCount) {
			switch (m_iStationIndex) {
				case 0 :	// Receipt
					m_iRecLineFeedCount += iFeedCount;
					break;
				case 1 :	// Slip
					m_iSlpLineFeedCount += iFeedCount;
					break;
			}
		}

		/// <summary>Gets the number of paper cutting operations</summary>
		/// <returns>Number of paper cutting operations</returns>
		public virtual int GetRecPaperCutCount() {
			return m_iRecPaperCutCount;
		}

		/// <summary>Sets the number of paper cutting</summary>
		/// <param name="iCutCount">Number of paper cutting operations</param>
		public virtual void SetRecPaperCutCount(int iCutCount) {
			m_iRecPaperCutCount += iCutCount;
		}

		/// <summary>Gets the total number of stamples fired.</summary>
		/// <returns>Total number of stamples fired.</returns>
		public virtual int GetStampFireCount() {
			return m_iStampFireCount;
		}
		
		/// <summary>Sets the total number of stamples fired.</summary>
		/// <param name="iStampCount">Total number of stamples fired</param>
		public virtual void SetStampFireCount(int iStampCount) {
			m_iStampFireCount += iStampCount;
		}
		
		/// <summary>Gets the total number of bar codes printed.</summary>
		/// <returns>The total number of bar codes printed.</returns>
		public virtual int GetBarCodePrintedCount() {
			return m_iBarCodePrintedCount;
		}
		
		/// <summary>Sets the total number of bar codes printed.</summary>
		/// <param name="iBarCodeCount">The total number of bar codes printed</param>
		public virtual void SetBarCodePrintedCount(int iBarCodeCount) {
			m_iBarCodePrintedCount += iBarCodeCount;
		}

		/// <summary>Copies information of StatisticsPrintStruct and returns the copied information</summary>
		/// <returns>The copied information.</returns>
		public object Clone() {
			StatisticsPrintStruct objPrinterStat = new StatisticsPrintStruct(m_iStationIndex);

			switch (m_iStationIndex) {
				case 0 :	// Receipt
					objPrinterStat.SetCharPrintedCount(m_iRecCharPrintedCount);
					objPrinterStat.SetLinePrintedCount(m_iRecLinePrintedCount);
					objPrinterStat.SetLineFeedCount(m_iRecLineFeedCount);
					objPrinterStat.SetRecPaperCutCount(m_iRecPaperCutCount);
					break;
				case 1 :	// Slip
					objPrinterStat.SetCharPrintedCount(m_iSlpCharPrintedCount);
					objPrinterStat.SetLinePrintedCount(m_iSlpLinePrintedCount);
					objPrinterStat.SetLineFeedCount(m_iSlpLineFeedCount);
					break;
				case 2 :	// Journal
					objPrinterStat.SetCharPrintedCount(m_iJnlCharPrintedCount);
					objPrinterStat.SetLinePrintedCount(m_iJnlLinePrintedCount);
					break;
			}

			objPrinterStat.SetStampFireCount(m_iStampFireCount);
			objPrinterStat.SetBarCodePrintedCount(m_iBarCodePrintedCount);

			return objPrinterStat;
		}

		/// <summary>Resets count data</summary>
		public virtual void ResetCountData() {
			m_iRecCharPrintedCount	= 0;
			m_iRecLinePrintedCount 	= 0;
			m_iRecLineFeedCount		= 0;
			m_iRecPaperCutCount		= 0;
	
			m_iSlpCharPrintedCount	= 0;
			m_iSlpLinePrintedCount	= 0;
			m_iSlpLineFeedCount		= 0;

			m_iJnlCharPrintedCount	= 0;
			m_iJnlLinePrintedCount	= 0;

			m_iStampFireCount		= 0;
			m_iBarCodePrintedCount	= 0;
		}

		/// <summary>Gets the greatest common divisor.</summary>
		/// <param name="iPrintWidth">Printing width</param>
		/// <param name="iImageWidth">Image width</param>
		/// <returns>The greatest common divisor</returns>
		protected virtual int GetGCD(int iPrintWidth, int iImageWidth)
		{
			int iRet = 0;
			int term1 = 0;
			int term2 = 0;

			if(iPrintWidth > iImageWidth)
			{
				term1 = iPrintWidth;
				term2 = iImageWidth;
			}
			else
			{
				term1 = iImageWidth;
				term2 = iPrintWidth;
			}

			while(term2 != 0)
			{
				iRet = term1 % term2;
				term1 = term2;
				term2 = iRet;
			}

			return term1;	// 最大公約数
		}
	}
}
