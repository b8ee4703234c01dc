/*
 * Keeps running print totals for one printer station chosen by index: characters, lines and line
 * feeds per station, plus receipt paper cuts, stamp firings and bar codes. Station 0 uses the Rec
 * counters, 1 the Slp counters and 2 the Jnl counters. Every station-keyed getter and setter
 * switches on the stored index, so the public methods never change the counters of the other
 * stations. The Set methods add to the totals rather than replace them. Two overloads derive
 * character and line counts from an image's size, and one of them first scales the height by a
 * reduced width ratio.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.stat
{
	public class StatisticsPrintStruct
	{
		protected int m_iRecCharPrintedCount;

		protected int m_iRecLinePrintedCount;

		protected int m_iRecLineFeedCount;

		protected int m_iRecPaperCutCount;

		protected int m_iSlpCharPrintedCount;

		protected int m_iSlpLinePrintedCount;

		protected int m_iSlpLineFeedCount;

		protected int m_iJnlCharPrintedCount;

		protected int m_iJnlLinePrintedCount;

		protected int m_iStampFireCount;

		protected int m_iBarCodePrintedCount;

		/// <summary>
		/// For any index other than 0, 1 or 2, the station-keyed getters return 0 and their setters
		/// do nothing.
		/// </summary>
		protected int m_iStationIndex = -1;

		public StatisticsPrintStruct(int iStationIndex)
		{
			this.m_iStationIndex = iStationIndex;
			this.ResetCountData();
		}

		public virtual int GetStationIndex()
		{
			return this.m_iStationIndex;
		}

		public virtual int GetCharPrintedCount()
		{
			int result = 0;
			switch (this.m_iStationIndex)
			{
			case 0:
				result = this.m_iRecCharPrintedCount;
				break;
			case 1:
				result = this.m_iSlpCharPrintedCount;
				break;
			case 2:
				result = this.m_iJnlCharPrintedCount;
				break;
			}
			return result;
		}

		public virtual void SetCharPrintedCount(int iPrintedCount)
		{
			switch (this.m_iStationIndex)
			{
			case 0:
				this.m_iRecCharPrintedCount += iPrintedCount;
				break;
			case 1:
				this.m_iSlpCharPrintedCount += iPrintedCount;
				break;
			case 2:
				this.m_iJnlCharPrintedCount += iPrintedCount;
				break;
			}
		}

		public virtual void SetCharPrintedCount(int iHeight, int iWidth, int iCharHeight, int iCharWidth, int iLineSpacing)
		{
			// Counts how many character cells fit in the area. For height 48, width 240 and 24 by
			// 12 cells, this gives 11520 / 288 = 40 characters and 2 lines, and the same 2 is
			// added as line feeds. A zero cell height or width throws.
			int charCount = iHeight * iWidth / (iCharHeight * iCharWidth);
			int lineCount = iHeight / iCharHeight;
			int lineFeedCount = iHeight / iCharHeight;
			switch (this.m_iStationIndex)
			{
			case 0:
				this.m_iRecCharPrintedCount += charCount;
				this.m_iRecLinePrintedCount += lineCount;
				this.m_iRecLineFeedCount += lineFeedCount;
				break;
			case 1:
				this.m_iSlpCharPrintedCount += charCount;
				this.m_iSlpLinePrintedCount += lineCount;
				this.m_iSlpLineFeedCount += lineFeedCount;
				break;
			case 2:
				// The journal gets no line feed total, which matches GetLineFeedCount having no
				// journal case.
				this.m_iJnlCharPrintedCount += charCount;
				this.m_iJnlLinePrintedCount += lineCount;
				break;
			}
		}

		public virtual void SetCharPrintedCount(int iPrintImageWidth, int iOrgImageWidth, int iOrgImageHeight, int iCharHeight, int iCharWidth, int iLineSpacing)
		{
			int printWidth = iPrintImageWidth;
			// A print width of -11 is replaced by the original width, which gives a scale of one.
			if (iPrintImageWidth == -11)
			{
				printWidth = iOrgImageWidth;
			}
			// Reducing both widths by their GCD keeps the scale ratio small. A print width of 300
			// and an original of 200 give GCD 100 and a scale of 3/2, so a height of 100 becomes
			// 150. With 24 by 12 cells, that adds 150 * 300 / 288 = 156 characters and 150 / 24 =
			// 6 lines.
			int gcd = this.GetGCD(printWidth, iOrgImageWidth);
			int scaleNumerator = printWidth / gcd;
			int scaleDenominator = iOrgImageWidth / gcd;
			// The height is multiplied before it is divided, so the integer truncation happens only
			// once, on the scaled height. If both widths are 0, the GCD is 0 and this throws.
			int scaledHeight = (int)((long)iOrgImageHeight * scaleNumerator / scaleDenominator);
			int charCount = scaledHeight * printWidth / (iCharHeight * iCharWidth);
			int lineCount = scaledHeight / iCharHeight;
			int lineFeedCount = scaledHeight / iCharHeight;
			switch (this.m_iStationIndex)
			{
			case 0:
				this.m_iRecCharPrintedCount += charCount;
				this.m_iRecLinePrintedCount += lineCount;
				this.m_iRecLineFeedCount += lineFeedCount;
				break;
			case 1:
				this.m_iSlpCharPrintedCount += charCount;
				this.m_iSlpLinePrintedCount += lineCount;
				this.m_iSlpLineFeedCount += lineFeedCount;
				break;
			case 2:
				this.m_iJnlCharPrintedCount += charCount;
				this.m_iJnlLinePrintedCount += lineCount;
				break;
			}
		}

		public virtual int GetLinePrintedCount()
		{
			int result = 0;
			switch (this.m_iStationIndex)
			{
			case 0:
				result = this.m_iRecLinePrintedCount;
				break;
			case 1:
				result = this.m_iSlpLinePrintedCount;
				break;
			case 2:
				result = this.m_iJnlLinePrintedCount;
				break;
			}
			return result;
		}

		public virtual void SetLinePrintedCount(int iLinePrintedCount)
		{
			switch (this.m_iStationIndex)
			{
			case 0:
				this.m_iRecLinePrintedCount += iLinePrintedCount;
				break;
			case 1:
				this.m_iSlpLinePrintedCount += iLinePrintedCount;
				break;
			case 2:
				this.m_iJnlLinePrintedCount += iLinePrintedCount;
				break;
			}
		}

		/// <summary>
		/// Only stations 0 and 1 have a line feed total, so station 2 always reads 0.
		/// </summary>
		public virtual int GetLineFeedCount()
		{
			int result = 0;
			switch (this.m_iStationIndex)
			{
			case 0:
				result = this.m_iRecLineFeedCount;
				break;
			case 1:
				result = this.m_iSlpLineFeedCount;
				break;
			}
			return result;
		}

		public virtual void SetLineFeedCount(int iFeedCount)
		{
			switch (this.m_iStationIndex)
			{
			case 0:
				this.m_iRecLineFeedCount += iFeedCount;
				break;
			case 1:
				this.m_iSlpLineFeedCount += iFeedCount;
				break;
			}
		}

		/// <summary>
		/// The paper cut, stamp and bar code totals are not keyed by station, so they count for any
		/// index.
		/// </summary>
		public virtual int GetRecPaperCutCount()
		{
			return this.m_iRecPaperCutCount;
		}

		public virtual void SetRecPaperCutCount(int iCutCount)
		{
			this.m_iRecPaperCutCount += iCutCount;
		}

		public virtual int GetStampFireCount()
		{
			return this.m_iStampFireCount;
		}

		public virtual void SetStampFireCount(int iStampCount)
		{
			this.m_iStampFireCount += iStampCount;
		}

		public virtual int GetBarCodePrintedCount()
		{
			return this.m_iBarCodePrintedCount;
		}

		public virtual void SetBarCodePrintedCount(int iBarCodeCount)
		{
			this.m_iBarCodePrintedCount += iBarCodeCount;
		}

		/// <summary>
		/// The copy is rebuilt through the adding setters on a fresh, zeroed instance, so each
		/// setter sets its value exactly. Only the counters of the current station are copied, and
		/// the paper cut total only for station 0. The stamp and bar code totals are copied for any
		/// index.
		/// </summary>
		public object Clone()
		{
			StatisticsPrintStruct statisticsPrintStruct = new StatisticsPrintStruct(this.m_iStationIndex);
			switch (this.m_iStationIndex)
			{
			case 0:
				statisticsPrintStruct.SetCharPrintedCount(this.m_iRecCharPrintedCount);
				statisticsPrintStruct.SetLinePrintedCount(this.m_iRecLinePrintedCount);
				statisticsPrintStruct.SetLineFeedCount(this.m_iRecLineFeedCount);
				statisticsPrintStruct.SetRecPaperCutCount(this.m_iRecPaperCutCount);
				break;
			case 1:
				statisticsPrintStruct.SetCharPrintedCount(this.m_iSlpCharPrintedCount);
				statisticsPrintStruct.SetLinePrintedCount(this.m_iSlpLinePrintedCount);
				statisticsPrintStruct.SetLineFeedCount(this.m_iSlpLineFeedCount);
				break;
			case 2:
				statisticsPrintStruct.SetCharPrintedCount(this.m_iJnlCharPrintedCount);
				statisticsPrintStruct.SetLinePrintedCount(this.m_iJnlLinePrintedCount);
				break;
			}
			statisticsPrintStruct.SetStampFireCount(this.m_iStampFireCount);
			statisticsPrintStruct.SetBarCodePrintedCount(this.m_iBarCodePrintedCount);
			return statisticsPrintStruct;
		}

		public virtual void ResetCountData()
		{
			this.m_iRecCharPrintedCount = 0;
			this.m_iRecLinePrintedCount = 0;
			this.m_iRecLineFeedCount = 0;
			this.m_iRecPaperCutCount = 0;
			this.m_iSlpCharPrintedCount = 0;
			this.m_iSlpLinePrintedCount = 0;
			this.m_iSlpLineFeedCount = 0;
			this.m_iJnlCharPrintedCount = 0;
			this.m_iJnlLinePrintedCount = 0;
			this.m_iStampFireCount = 0;
			this.m_iBarCodePrintedCount = 0;
		}

		/// <summary>
		/// Uses Euclid's algorithm after putting the larger value first. For 300 and 200, the
		/// remainders go 100 then 0, and 100 is returned. If one input is 0, the other is returned.
		/// </summary>
		protected virtual int GetGCD(int iPrintWidth, int iImageWidth)
		{
			int remainder = 0;
			int dividend = 0;
			int divisor = 0;
			if (iPrintWidth > iImageWidth)
			{
				dividend = iPrintWidth;
				divisor = iImageWidth;
			}
			else
			{
				dividend = iImageWidth;
				divisor = iPrintWidth;
			}
			while (divisor != 0)
			{
				remainder = dividend % divisor;
				dividend = divisor;
				divisor = remainder;
			}
			return dividend;
		}
	}
}
