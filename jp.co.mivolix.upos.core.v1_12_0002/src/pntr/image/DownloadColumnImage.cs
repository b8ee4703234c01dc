using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	
	/// <summary>
	/// Builds a GS * download image command from column data and stores the matching GS / print
	/// command for later use.
	/// </summary>
	public class DownloadColumnImage:ColumnImage, BaseDownloadImageCommand10, BaseImageCommand10
	{
		protected byte[] m_abyPrintingCommand;
		
		public virtual byte[] GetPrintingCommand()
		{
			return m_abyPrintingCommand;
		}
		
		/// <summary> Creates an image printing command.
		/// 
		/// </summary>
		/// <param name="abyPrimaryColor">: Array that stored Black color in print image data</param>
		/// <param name="abyCustomColor">: Array that stored Custom color in print image data</param>
		/// <param name="commandStruct">: Image command structure</param>
		/// <param name="sidewayPrintImageStruct">: Print structure at the sideways printing
		/// </param>
		/// <returns> Image printing command
		/// 
		/// </returns>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}
			if (commandStruct == null)
			{
				return null;
			}
			
			//------------------------//
			// Printing command GS * //
			//------------------------//
			System.IO.MemoryStream oByteArray = new System.IO.MemoryStream();
			byte[] abyCommand11, abyCommand12;
			int iFunction;
			int iYPixel, iXByte;
			int iFillXSize;
			byte[] abyFillData;
			
			// GS*
			abyCommand11 = new byte[]{TMPrinterConst.GS, TMPrinterConst.ASTERISK, 0x00, 0x00};
			// GS/
			abyCommand12 = new byte[]{TMPrinterConst.GS, TMPrinterConst.SLASH, 0x00};
			
			iFunction = commandStruct.GetFunctionType();
			iYPixel = abyPrimaryColor.Length;
			// The width is rounded up to whole bytes. For example, 100 columns give (100+7)/8 = 13
			// bytes.
			iXByte = (abyPrimaryColor[0].Length + 7) / 8;
			switch (iFunction)
			{
				
				case 0: 
					break;
				
				case 1: 
					break;
				
				case 2: 
					break;
				
				case 3: 
					break;

				case 48:
					break;

				case 49:
					break;

				case 50:
					break;

				case 51:
					break;
				
				default: 
					return null;

			}
			
			// The bitmap height of printing is a range of 255 or less by specification of a printer.
			if (iYPixel > 255)
			{
				return null;
			}
			
			// The bitmap width of printing is a range of 255 bytes or less.
			if (iXByte > 255)
			{
				return null;
			}

			//  Set an bitmap width and height of printing
			// GS* m n
			abyCommand11[2] = (byte) iXByte;
			abyCommand11[3] = (byte) iYPixel;
			
			
			// The fill size is the padding columns. For example, 13*8-100 = 4 columns, giving
			// 4*height zero bytes appended after the data.
			iFillXSize = (iXByte * 8) - abyPrimaryColor[0].Length;
			abyFillData = new byte[iYPixel * iFillXSize];
			try
			{
				oByteArray.Write(abyCommand11, 0, abyCommand11.Length);
				
				// data
				byte[] byData;
				byData = GetData(abyPrimaryColor, 0, iYPixel);
				oByteArray.Write(byData, 0, byData.Length);
				
				// data
				byte[] byData2;
				byData2 = abyFillData;
				oByteArray.Write(byData2, 0, byData2.Length);
			}
			catch (System.Exception)
			{
				return null;
			}
			
			// It assumes a print method, and stocks it.
			abyCommand12[2] = (byte) iFunction;
			m_abyPrintingCommand = abyCommand12;
			
			// The address of print structure is null in sideway printing.
			if (sidewayPrintImageStruct != null)
			{
				// Memory of print structure
				sidewayPrintImageStruct.SetCommandType(257);
				sidewayPrintImageStruct.SetDotWidth((iXByte * 8) * commandStruct.GetWidthScale());
				// The dot height is the row count times 8, scaled by the height scale.
				sidewayPrintImageStruct.SetDotHeight((iYPixel * 8) * commandStruct.GetHeightScale());
				sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
			}
			
			return oByteArray.ToArray();
		}
		
		/// <summary> Acquires the free size print command.
		/// 
		/// </summary>
		/// <param name="iCommandType">:Printing command
		/// </param>
		/// <returns>  Command byte array of the free size confirmation
		/// 
		/// </returns>
		public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
		{
			// This download format has no free-size check command, so this always returns null.
			byte[] abyCommand = null;
			return abyCommand;
		}
	}
}
