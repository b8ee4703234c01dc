/*
 * Builds the printer byte command for an Aztec symbol. CreateBarCodeCommand packs the stored size,
 * print area, mode, error correction and minimum module size into an AztecIOStruct and hands it to
 * EncodeAztecCode. On success it replaces width and height with the encoder's result, then joins
 * fixed command blocks around the raw data. State is held between calls, so SetMaxWidth must run
 * before SetWidth, and SetOptionalInfo must run before CreateBarCodeCommand for its values to be
 * used. Most other BaseCode members here do nothing or return zero.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using GS1DataCodeInfo = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode.NativeCodeInfo;

namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.barcode
{
	
	public class AztecCreator : Base2DCode, BaseCode
	{
		protected int m_iHeight;
		protected int m_iWidth;
		protected int m_iMaxHeight;
		protected int m_iMaxWidth;
		protected int m_iLeftMargin;
		protected int m_iRightMargin;
		protected int m_iTopMargin;
		protected int m_iBottomMargin;
		
		/// <summary>
		/// Minimum module size as callers give it; CreateBarCodeCommand passes it to the encoder
		/// reduced by one, so the default 3 reaches the encoder as 2.
		/// </summary>
		protected int m_iMinimumModuleSize = 3;
		/// <summary>
		/// Error correction value, default 23; SetOptionalInfo accepts 5 through 95, and the value
		/// is written as a single byte into the command.
		/// </summary>
		protected int m_iAztecErrorCorrection = 23;
		protected int m_iModuleWidth;
		/// <summary>
		/// Mode type, 0 or 1 as SetOptionalInfo allows; it is sent to the encoder and also as the
		/// last byte of the first command block.
		/// </summary>
		protected int m_iAztecModeType = 0;
		
		/// <summary>
		/// The margins are only read in this class; nothing here assigns them, so they stay 0
		/// unless a subclass sets them.
		/// </summary>
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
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
		/// Height is stored unchecked, unlike width.
		/// </summary>
		public virtual void  SetHeight(int iHeight)
		{
			this.m_iHeight = iHeight;
		}
		
		public virtual int GetHeight()
		{
			return m_iHeight;
		}
		
		public virtual void  SetWidth(int iWidth)
		{
			// The accepted range is 1 to the current maximum width, so until SetMaxWidth is called
			// the maximum is 0 and every width is rejected.
			if (iWidth < 1 || iWidth > m_iMaxWidth)
			{
				throw new IllegalParameterException(1004, "width");
			}
			
			this.m_iWidth = iWidth;
		}
		
		public virtual int GetWidth()
		{
			return m_iWidth;
		}
		
		public virtual void  SetMaxHeight(int iMaxHeight)
		{
			// Zero is allowed; only negative values throw.
			if (iMaxHeight >= 0)
			{
				this.m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(1004, "height");
			}
		}
		
		public virtual void  SetMaxWidth(int iMaxWidth)
		{
			if (iMaxWidth >= 0)
			{
				this.m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new IllegalParameterException(1004, "width");
			}
		}
		
		/// <summary>
		/// Called from BarCodeGenerator.CreateBarCodeCommand method.
		/// </summary>
		/// <param name="abyBarCodeData">Barcode data entered. </param>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			AztecIOStruct inStruct = new AztecIOStruct();
			inStruct.SetpBarcodeData(abyBarCodeData);
			inStruct.SetiBarcodeDataSize(abyBarCodeData.Length);
			inStruct.SetiBarcodeSizeX(this.m_iWidth);
			inStruct.SetiBarcodeSizeY(this.m_iHeight);
			inStruct.SetiPrintAreaX(this.m_iMaxWidth);
			inStruct.SetiPrintAreaY(this.m_iMaxHeight);
			inStruct.SetiModeType(this.m_iAztecModeType);
			inStruct.SetiErrorCorrection(this.m_iAztecErrorCorrection);
			inStruct.SetiMinimumModuleSize(m_iMinimumModuleSize - 1);
			
			// The encoder's result code decides what follows: 2 means the data cannot fit the
			// print area, 1 means the data is illegal, and any other value goes on to build the
			// command.
			AztecIOStruct outStruct = GS1DataCodeInfo.EncodeAztecCode(inStruct);
			
			if (outStruct.GetiResult() == 2)
			{
				throw new PrintBarCodeException(1004, "\"data\" is too big to fit in the form.");
			}
			else if (outStruct.GetiResult() == 1)
			{
				throw new PrintBarCodeException(1004, "\"data\" parameter is illegal.");
			}
			
			
			// The requested size is overwritten with the encoder's actual symbol size, so after
			// this call GetWidth, GetHeight and GetBelowLine report the printed size.
			this.m_iWidth = outStruct.GetOutput_iBarcodeSizeX();
			this.m_iHeight = outStruct.GetOutput_iBarcodeSizeY();
			byte[] abyBarCommandShort = new byte[0];
			
			int iDataLength = abyBarCodeData.Length;
			// The length field is the data length plus three, split into a low and a high byte;
			// for 300 data bytes, 303 gives 47 and 1.
			int iNL0 = (iDataLength + 3) % 256;
			int iNL1 = (iDataLength + 3) / 256;
			
			byte[] bypFeedCmd = new byte[]{29, 40, 107, 4, 0, 53, 66, 0, 0};
			
			bypFeedCmd[7] = (byte) this.m_iAztecModeType;
			
			//モジュールサイズ
			int iModuleSize = outStruct.GetOutput_iBarcodeModuleSize();
			// A module size below 3 from the encoder is raised to 3 before it goes into the
			// command.
			if (iModuleSize < 3)
			{
				iModuleSize = 3;
			}
			byte[] bypAztecModuleSize = new byte[8];
			bypAztecModuleSize[0] = 29;
			bypAztecModuleSize[1] = 40;
			bypAztecModuleSize[2] = 107;
			bypAztecModuleSize[3] = 3;
			bypAztecModuleSize[4] = 0;
			bypAztecModuleSize[5] = 53;
			bypAztecModuleSize[6] = 67;
			bypAztecModuleSize[7] = (byte) iModuleSize;
			
			//誤り訂正レベル
			byte[] bypAztecErrorCorrection = new byte[]{29, 40, 107, 3, 0, 53, 69, 0};
			bypAztecErrorCorrection[7] = (byte) this.m_iAztecErrorCorrection;
			
			//タイプとデータ
			byte[] bypSaveBarcodeData = new byte[]{29, 40, 107, 0, 0, 53, 80, 48};
			bypSaveBarcodeData[3] = (byte) iNL0;
			bypSaveBarcodeData[4] = (byte) iNL1;
			
			//印刷命令
			byte[] bypPrintBarcode = new byte[]{29, 40, 107, 3, 0, 53, 81, 48};
			
			// The blocks go out in a fixed order: mode, module size, error correction, the store
			// header, the raw data, then print; the header's length field counts the data appended
			// right after it.
			abyBarCommandShort = Append(abyBarCommandShort, bypFeedCmd);
			abyBarCommandShort = Append(abyBarCommandShort, bypAztecModuleSize);
			abyBarCommandShort = Append(abyBarCommandShort, bypAztecErrorCorrection);
			
			abyBarCommandShort = Append(abyBarCommandShort, bypSaveBarcodeData);
			abyBarCommandShort = Append(abyBarCommandShort, abyBarCodeData);
			abyBarCommandShort = Append(abyBarCommandShort, bypPrintBarcode);
			
			return abyBarCommandShort;
		}

		/// <summary>
		/// Returns a new array holding aby1 followed by aby2, leaving both inputs unchanged; each
		/// call copies the whole growing prefix again.
		/// </summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iAby1Length = aby1.Length;
			int iAby2Length = aby2.Length;
			
			byte[] abyReturn = new byte[iAby1Length + iAby2Length];
			
			Array.Copy(aby1, 0, abyReturn, 0, iAby1Length);
			Array.Copy(aby2, 0, abyReturn, iAby1Length, iAby2Length);
			
			return abyReturn;
		}

		public virtual void SetMinimumModuleSize(int iSize)
		{
			m_iMinimumModuleSize = iSize;
		}
		
		public virtual void  SetOptionalInfo(System.Object objOptionalInfo)
		{
			int[] iAztecOptionInfo = null;
			try
			{
				// A null argument passes this cast and is then ignored by the check below; any
				// object that is not an int[] throws here.
				iAztecOptionInfo = (int[]) objOptionalInfo;
			}
			catch (System.Exception)
			{
				throw new IllegalParameterException(1004, "Aztec OptionInfo");
			}
			
			// Arrays of any length other than 2 are silently ignored, which keeps the previous
			// mode and error correction.
			if (iAztecOptionInfo != null && iAztecOptionInfo.Length == 2)
			{
				if (iAztecOptionInfo[0] == 0 || iAztecOptionInfo[0] == 1)
				{
					// The mode is stored before the error correction is checked, so a valid mode
					// paired with an out-of-range error correction still changes the mode before
					// the exception.
					m_iAztecModeType = iAztecOptionInfo[0];
				}
				else
				{
					throw new IllegalParameterException(1004, "AztecCode ModeType");
				}
				
				if (5 <= iAztecOptionInfo[1] && iAztecOptionInfo[1] <= 95)
				{
					m_iAztecErrorCorrection = iAztecOptionInfo[1];
				}
				else
				{
					throw new IllegalParameterException(1004, "AztecCode ErrorCorrection");
				}
			}
		}
		
		/// <summary>
		/// These setters do nothing for Aztec; the print area sent to the encoder comes from
		/// SetMaxWidth and SetMaxHeight instead.
		/// </summary>
		public virtual void  SetPrintDpiX(int iPrintDPI)
		{
		}
		
		public virtual void  SetPrintDpiY(int iPrintDPI)
		{
		}
		
		public virtual void  SetPrintAreaX(int iPrintDPI)
		{
		}
		
		public virtual void  SetPrintAreaY(int iPrintDPI)
		{
		}
		
		public virtual void  SetHRIFontSizeX(int iPrintDPI)
		{
		}
		
		public virtual void  SetHRIFontSizeY(int iPrintDPI)
		{
		}
		
		public virtual void  SetSymbologyType(int iSymbologyType)
		{
		}
		
		
		/// <summary>
		/// No human-readable text is drawn, so the HRI sizes, the text position and the line above
		/// are all 0.
		/// </summary>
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
			return 0;
		}
		
		public virtual int GetAboveLine()
		{
			return 0;
		}
		
		
		/// <summary>
		/// The line below the symbol equals its height, which after CreateBarCodeCommand is the
		/// encoder's output height.
		/// </summary>
		public virtual int GetBelowLine()
		{
			return GetHeight();
		}
		
		public virtual void  SetText(int iText)
		{
		}
	}
}
