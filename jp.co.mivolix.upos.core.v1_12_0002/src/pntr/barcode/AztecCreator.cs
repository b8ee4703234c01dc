using System;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
	
	/// <summary>
	/// Encoding of the barcode of Aztec Code.
	/// </summary>
	public class AztecCreator:Base2DCode, BaseCode
	{
		/// <summary> the top margin</summary>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		/// <summary> The bottom margin</summary>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}
		/// <summary> the left margin</summary>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		/// <summary> the right margin</summary>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}
		/// <summary> Barcode height set</summary>
		public virtual void  SetHeight(int iHeight)
		{
			m_iHeight = iHeight;
		}
		/// <summary> Barcode height acquisition</summary>
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		/// <summary> Barcode width set</summary>
		public  virtual void  SetWidth(int iWidth)
		{
			// Width must lie between 1 and the current maximum width, so set the maximum width
			// first or every width is rejected while it is zero.
			if (iWidth < 1 || iWidth > m_iMaxWidth)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "width");
			}
			m_iWidth = iWidth;
		}
		/// <summary> Barcode width acquisition</summary>
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		/// <summary> Setting of the maximum height</summary>
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			// Zero is accepted; only negative values are rejected.
			if (iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "height");
			}
		}
		/// <summary> Setting of the maximum width</summary>
		public virtual void  SetMaxWidth(int iMaxWidth)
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
		/// <summary> An encode</summary>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			// Builds the full command sequence in this order: mode, module size, error correction,
			// data store header, data, print.
			byte[] abyBarCode = new byte[0];
			AztecIOStruct iocls = new AztecIOStruct();
			iocls.SetpBarcodeData(abyBarCodeData);
			// Throws NullReferenceException on null data, before any native call.
			iocls.SetiBarcodeDataSize(abyBarCodeData.Length);
			iocls.SetiBarcodeSizeX(m_iWidth);
			iocls.SetiBarcodeSizeY(m_iHeight);
			iocls.SetiPrintAreaX(m_iMaxWidth);
			iocls.SetiPrintAreaY(m_iMaxHeight);
			iocls.SetiModeType(m_iAztecModeType);
			iocls.SetiErrorCorrection(m_iAztecErrorCorrection);
			// The encoder receives one less than the stored minimum module size, so the default of
			// 3 is passed as 2.
			iocls.SetiMinimumModuleSize(m_iMinimumModuleSize - 1);
			AztecIOStruct iostruct = NativeCodeInfo.EncodeAztecCode(iocls);
			// Result 2 means the symbol does not fit the print area and result 1 means the data is
			// illegal; both are checked before any command is built.
			if (iostruct.GetiResult() == 2)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			if (iostruct.GetiResult() == 1)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			// The requested width and height are replaced by the encoder's actual size, so later
			// calls see the fitted size.
			m_iWidth = iostruct.GetOutput_iBarcodeSizeX();
			m_iHeight = iostruct.GetOutput_iBarcodeSizeY();
			//Barcode size setting
			int ilength = abyBarCodeData.Length;
			// The store length counts the data plus the 3 bytes after the length field, split low
			// then high; 300 bytes gives 303, so 47 and 1. Data over 65532 bytes overflows the
			// high byte.
			int d0 = (ilength + 3) % 256;
			int d2 = (ilength + 3) / 256;
			byte[] M_FUNC170 = new byte[]{0x1D, 0x28, 0x6B, 0x04, 0x00, 0x35, 0x42, 0x00, 0x00};
			M_FUNC170[7] = (byte) m_iAztecModeType;
			//Module size setting
			int iBarcodeModuleSize = iostruct.GetOutput_iBarcodeModuleSize();
			// Module size never goes below 3 dots, whatever the encoder returned.
			if (iBarcodeModuleSize < 3)
			{
				//Minimum module "3"
				iBarcodeModuleSize = 3;
			}
			byte[] M_FUNC165 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x35, 0x43, 0x00};
			// The cast keeps only the low byte, so a module size above 255 would wrap.
			M_FUNC165[7] = (byte) iBarcodeModuleSize;
			//Error correction level setting
			byte[] M_FUNC169 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x35, 0x45, 0x00};
			M_FUNC169[7] = (byte) m_iAztecErrorCorrection;
			// Data storage
			byte[] M_FUNC164 = new byte[]{0x1D, 0x28, 0x6B, 0x00, 0x00, 0x35, 0x50, 0x30};
			M_FUNC164[3] = (byte) d0;
			M_FUNC164[4] = (byte) d2;
			// Print command
			byte[] M_FUNC168 = new byte[]{0x1D, 0x28, 0x6B, 0x03, 0x00, 0x35, 0x51, 0x30};
			abyBarCode = Append(abyBarCode, M_FUNC170);
			abyBarCode = Append(abyBarCode, M_FUNC165);
			abyBarCode = Append(abyBarCode, M_FUNC169);
			abyBarCode = Append(abyBarCode, M_FUNC164);
			abyBarCode = Append(abyBarCode, abyBarCodeData);
			abyBarCode = Append(abyBarCode, M_FUNC168);
			return abyBarCode;
		}
		
		/// <summary> It connects the second array behind the first array.</summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			// Returns a new array each time, so building the command copies everything already
			// built at every step.
			int i1 = aby1.Length;
			int i2 = aby2.Length;
			byte[] aby = new byte[i1 + i2];
			System.Array.Copy(aby1, 0, aby, 0, i1);
			System.Array.Copy(aby2, 0, aby, i1, i2);
			return aby;
		}
		///<summary>Specification of the minimum module</summary>
		public virtual void  SetMinimumModuleSize(int iSize)
		{
			m_iMinimumModuleSize = iSize;
		}
		///<summary> An additional data setting with the characteristic of the barcode</summary>
		public virtual void  SetOptionalInfo(System.Object objOptionalInfo)
		{
			// A value that is not an int array makes the cast throw, and that is reported as an
			// illegal parameter.
			int[] ai = null;
			try
			{
				ai = (int[]) objOptionalInfo;
			}
			catch (System.Exception)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "Aztec OptionInfo");
			}
			// Null or an array of any length other than 2 is silently ignored, keeping the current
			// mode and correction level.
			if (ai == null || ai.Length != 2)
				return ;
			if (ai[0] == 0 || ai[0] == 1)
			{
				// If the mode is valid but the correction level is not, the mode stays changed
				// when the exception is thrown.
				this.m_iAztecModeType = ai[0];
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "AztecCode ModeType");
			}
			if (5 <= ai[1] && ai[1] <= 95)
			{
				//Aztec Code error correction level in the range of 5 to 95
				this.m_iAztecErrorCorrection = ai[1];
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "AztecCode ErrorCorrection");
			}
		}
		/// <summary>No Use</summary>
		public virtual void  SetPrintDpiX(int iPrintDPI)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual void  SetPrintDpiY(int iPrintDPI)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual void  SetPrintAreaX(int iPrintDPI)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual void  SetPrintAreaY(int iPrintDPI)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual void  SetHRIFontSizeX(int iPrintDPI)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual void  SetHRIFontSizeY(int iPrintDPI)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual void  SetSymbologyType(int iSymbologyType)
		{
		}
		
		/// <summary>No Use</summary>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}
		
		/// <summary>No Use</summary>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}
		
		/// <summary>No Use</summary>
		public virtual int GetText()
		{
			return 0;
		}
		/// <summary>No Use</summary>
		public virtual int GetAboveLine()
		{
			return 0;
		}
		/// <summary> The height below the line</summary>
		public virtual int GetBelowLine()
		{
			// The whole barcode height counts as below the line, matching an above-line value of
			// zero.
			return GetHeight();
		}
		/// <summary>No Use</summary>
		public virtual void  SetText(int iText)
		{
		}
		///<summary> The top margin</summary>
		protected int m_iTopMargin;
		///<summary> The bottom margin</summary>
		protected int m_iBottomMargin;
		///<summary> The left margin</summary>
		protected int m_iLeftMargin;
		///<summary> The right margin</summary>
		protected int m_iRightMargin;
		///<summary> m_iHeight</summary>
		protected int m_iHeight;
		///<summary> m_iWidth</summary>
		protected int m_iWidth;
		///<summary> The maximum height of the paper</summary>
		protected int m_iMaxHeight;
		///<summary> The maximum width of the paper</summary>
		protected int m_iMaxWidth;
		///<summary> Minimum module size</summary>
		protected int m_iMinimumModuleSize = 3;
		///<summary> Module width (Dot)</summary>
		protected int m_iModuleWidth;
		///<summary> Error correction level (5-95, the default = 23)</summary>
		protected int m_iAztecErrorCorrection = 23;
		///<summary> Aztec mode (0-1, 0 default = Compact, 1 = Full)</summary>
		protected int m_iAztecModeType;
	}
}
