using System;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	/// <summary>
	/// This is a PDF creator.
	/// </summary>
	public class PDF417Creator : Base2DCode, BaseCode
	{
		/// <summary>
		/// This is the maximum horizontal value.
		/// </summary>
		protected const int PTR_PDF_MAX_COLUMNS = 30;

		/// <summary>
		/// This is the maximum vertical value.
		/// </summary>
		protected const int PTR_PDF_MAX_ROWS = 90;

		/// <summary>
		/// This is the block count.
		/// </summary>
		protected const int PTR_PDF_NUM_MODULES = 17;

		/// <summary>
		/// This is the height.
		/// </summary>
		protected int m_iHeight = 0;

		/// <summary>
		/// This is the width.
		/// </summary>
		protected int m_iWidth = 0;

		/// <summary>
		/// This is the maximum height.
		/// </summary>
		protected int m_iMaxHeight = 0;

		/// <summary>
		/// This is the maximum width.
		/// </summary>
		protected int m_iMaxWidth = 0;

		/// <summary>
		/// This is the left margin.
		/// </summary>
		protected int m_iLeftMargin = 0;

		/// <summary>
		/// This is the right margin.
		/// </summary>
		protected int m_iRightMargin = 0;

		/// <summary>
		/// This is the top margin.
		/// </summary>
		protected int m_iTopMargin = 0;

		/// <summary>
		/// This is the bottom margin.
		/// </summary>
		protected int m_iBottomMargin = 0;
		
		/// <summary>
		/// This is the horizontal count.
		/// </summary>
		protected int m_iColumns = 0;

		/// <summary>
		/// This is the vertical count.
		/// </summary>
		protected int m_iRows = 0;

		/// <summary>
		/// This is the minimum horizontal length of block.
		/// </summary>
		protected int m_iModuleWidth = 0;

		/// <summary>
		/// This is the minimum vertical length of block.
		/// </summary>
		protected int m_iModuleHeight = 0;

		/// <summary>
		/// This is a default constructor.
		/// </summary>
		public PDF417Creator()
		{
		}

		/// <summary>
		/// This method returns top margin.
		/// </summary>
		/// <returns>top margin</returns>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		/// <summary>
		/// This method returns bottom margin.
		/// </summary>
		/// <returns>bottom margin</returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		/// <summary>
		/// This method returns height.
		/// </summary>
		/// <returns>height</returns> 
		public virtual int GetHeight()
		{
			return m_iHeight;
		}

		/// <summary>
		/// This method sets height.
		/// </summary>
		/// <param name="iHeight">height</param>
		public virtual void SetHeight(int iHeight)
		{
		}

		/// <summary>
		/// This method returns width.
		/// </summary>
		/// <returns>width</returns> 
		public virtual int GetWidth()
		{
			return m_iWidth;
		}

		/// <summary>
		/// This method sets width.
		/// </summary>
		/// <param name="iWidth">width</param>
		public virtual void SetWidth(int iWidth)
		{
			if(iWidth < 0 || iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}


		/// <summary>
		/// This method sets maximum height.
		/// </summary>
		/// <param name="iMaxHeight">maximum height</param>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			if(iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}

		/// <summary>
		/// This method sets maximum width.
		/// </summary>
		/// <param name="iMaxWidth">maximum width</param>
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			if(iMaxWidth >= 0)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}

		/// <summary>
		/// This method returns left margin.
		/// </summary>
		/// <returns>left margin</returns>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		/// <summary>
		/// This method returns right margin.
		/// </summary>
		/// <returns>right margin</returns>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// This method sets minimum length of block.
		/// </summary>
		/// <param name="iSize">minimum length of block</param>
		public virtual void SetMinimumModuleSize(int iSize)
		{
		}


		/// <summary>
		/// This method creates the barcode's command.
		/// </summary>
		/// <param name="abyBarCodeData">the barcode's data</param>
		/// <returns>the barcode's command</returns>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] byteArrayBarCode = new byte[0];
		
			// Order matters: the size check sets the module size and column count that the quiet
			// zone and command generation then read.
			CheckParameter(abyBarCodeData);
			CheckSize(abyBarCodeData);
			CheckQuietZone(abyBarCodeData);
			
			byteArrayBarCode = GenerateCommand(abyBarCodeData);

			return byteArrayBarCode;
		}

		/// <summary>
		/// This method checks a parameter.
		/// </summary>
		/// <param name="abyBarCodeData">barcode's data</param>
		/// <exception cref="PrintBarCodeException">When parameters are out of range, PrintBarCodeException occur.</exception>
		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{
			int iDataCount = abyBarCodeData.Length;
			// The upper bound keeps data length plus 3 within the 16-bit length field built in
			// GenerateCommand.
			if ((iDataCount < 1) || (iDataCount > 0xFFFC))
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
		}

		/// <summary>
		/// This method determines the size of the barcode and decides the maximum horizontal value.
		/// </summary>
		/// <param name="abyBarCodeData">barcode's data</param>
		/// <exception cref="PrintBarCodeException">When parameters are out of range, PrintBarCodeException occur.</exception>
		protected virtual void CheckSize(byte[] abyBarCodeData)
		{
			bool isOver = false;	
			int iColumnLength = 0;		// PTR_PDF_MAX_COLUMNS
			int iWidthLength = 0;
			int iBlockNum = 0;

			m_iModuleWidth = 3;
			m_iModuleHeight = 3;


			// Columns are added one at a time until the symbol is wider than the current width or
			// the maximum width, then the last column that fit is kept.
			for (iColumnLength=1; iColumnLength <= PTR_PDF_MAX_COLUMNS; iColumnLength++)
			{
				// Width in dots is 34 start modules plus 17 per column plus 35 stop modules, times
				// the module width. For example 2 columns at width 3 gives (34+34+35)*3 = 309.
				iWidthLength = (34 + iColumnLength * PTR_PDF_NUM_MODULES + 35) * m_iModuleWidth;
			
				if (iWidthLength > m_iMaxWidth)
				{
					isOver = true;
					iWidthLength = iWidthLength - PTR_PDF_NUM_MODULES * m_iModuleWidth;
					iColumnLength --;
					break;
				}

				if (iWidthLength > m_iWidth)
				{
					isOver = true;

					// If even one column is wider than the current width, the loop stops at 1 and
					// that width is kept, provided the maximum width allows it.
					if(iColumnLength == 1)
					{
						break;
					}

					iWidthLength = iWidthLength - PTR_PDF_NUM_MODULES * m_iModuleWidth;
					iColumnLength--;
					break;
				}
			}

			// If all 30 columns fit, the loop ends without isOver and an exception is thrown.
			if(!isOver)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			if(iColumnLength <= 0)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			PDF417CodeInfo info = new PDF417CodeInfo();
			iBlockNum = info.GetCodeWordCount(abyBarCodeData, iColumnLength);
			// Rows are the codeword count divided by columns, rounded up. For example 25 codewords
			// in 4 columns gives 7 rows.
			m_iRows = iBlockNum / iColumnLength;
		
			if(iBlockNum % iColumnLength != 0)
			{
				m_iRows++;
			}

			if(m_iRows > PTR_PDF_MAX_ROWS)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			// Each row takes module width times module height dots, so 7 rows at 3x3 need 63 dots.
			if(m_iRows * m_iModuleWidth * m_iModuleHeight > m_iMaxHeight)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}

			m_iWidth = iWidthLength;
			m_iHeight = m_iModuleWidth * m_iModuleHeight * m_iRows;
			m_iColumns = iColumnLength;
		}

		/// <summary>
		/// This method decides the size of blank(margin).
		/// </summary>
		/// <param name="abyBarCodeData">barcode's data</param>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Every side of the quiet zone is two module widths, for example 6 dots at width 3.
			m_iLeftMargin   = m_iModuleWidth * 2;
			m_iRightMargin  = m_iModuleWidth * 2;
			m_iTopMargin    = m_iModuleWidth * 2;
			m_iBottomMargin = m_iModuleWidth * 2;
		}

		/// <summary>
		/// This methos creates command.
		/// </summary>
		/// <param name="abyBarCodeData">barcode's data</param>
		/// <returns>barcode's command</returns>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			byte[] byteArrayBarCode = new byte[0];

			int iDataCount = abyBarCodeData.Length;
			// The length field covers the data plus the 3 bytes that follow it in the store
			// command, as low byte then high byte. For example 300 data bytes gives pL 47 and pH
			// 1.
			int pL = (iDataCount + 3) % 256;
			int pH = (iDataCount + 3) / 256;

			byte[] byteArraySetModuleWidth            = {0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x43, 0x00};
			byteArraySetModuleWidth[7] = (byte)m_iModuleWidth;

			byte[] byteArraySetColumns                = {0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x41, 0x00};
			byteArraySetColumns[7] = (byte)m_iColumns;

			byte[] byteArraySetSecurityLevel          = {0x1D, 0x28, 0x6B, 0x04, 0x00, 0x30, 0x45, 0x31, 0x01};
			
			byte[] byteArraySetDataInputCommand       = {0x1D, 0x28, 0x6B, 0x00, 0x00, 0x30, 0x50, 0x30};
			byteArraySetDataInputCommand[3] = (byte)pL;
			byteArraySetDataInputCommand[4] = (byte)pH;

			byte[] byteArrayExecutePrintCommand       = {0x1D, 0x28, 0x6B, 0x03, 0x00, 0x30, 0x51, 0x30};

			// The printer must receive module width, column count and security level before the
			// data is stored, and the print command last.
			byteArrayBarCode = Append(byteArrayBarCode, byteArraySetModuleWidth);
			byteArrayBarCode = Append(byteArrayBarCode, byteArraySetColumns);
			byteArrayBarCode = Append(byteArrayBarCode, byteArraySetSecurityLevel);
			byteArrayBarCode = Append(byteArrayBarCode, byteArraySetDataInputCommand);
			byteArrayBarCode = Append(byteArrayBarCode, abyBarCodeData);
			byteArrayBarCode = Append(byteArrayBarCode, byteArrayExecutePrintCommand);

			return byteArrayBarCode;
		}

		/// <summary>
		/// This method sums the array.
		/// </summary>
		/// <param name="aby1">barcode's command</param>
		/// <param name="aby2">barcode's command</param>
		/// <returns>barcode's command (aby1 + aby2)</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iLength1 = aby1.Length;
			int iLength2 = aby2.Length;

			byte[] byteArrayBuffer = new byte[iLength1 + iLength2];

			Array.Copy(aby1, 0, byteArrayBuffer, 0, iLength1);
			Array.Copy(aby2, 0, byteArrayBuffer, iLength1, iLength2);

			return byteArrayBuffer;
		}
	}
}
