// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/image/RasterImage.cs).
using System;
using System.IO;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// Builds a raster image print command from packed 1-bit rows, optionally preceded by an
	/// absolute position command.
	/// </summary>
	public class RasterImage:BaseImageCommand10
	{
		protected int m_iHorizontalPosition = 0;
		protected bool m_bAlignment = false;
		
		
		/// <summary>
		/// generate a command string.
		/// </summary>
		/// <param name="abyPrimaryColor">primary color image data.</param>
		/// <param name="abyCustomColor">custom color image data.</param>
		/// <param name="commandStruct">command parameters</param>
		/// <param name="sidewayPrintImageStruct">structure for expanding multi station printing</param>
		/// <returns>command, or null on error</returns>
		public virtual byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				//image data is not existed
				return null;
			}
			if (commandStruct == null)
			{
				//command parameter is not existed
				return null;
			}
			MemoryStream ms = new MemoryStream();
			// Header is GS v 0 m xL xH yL yH; bytes 3 to 7 are filled below, so the array must
			// stay eight bytes long.
			byte[] byteCmd = new byte[]{0x1d, 0x76, 0x30, 0, 0, 0, 0, 0};
			int iFuncType = commandStruct.GetFunctionType();

			//check function type
			if (((iFuncType < 0) || (iFuncType > 3)) && ((iFuncType < 48) || (iFuncType > 51)))
			{
				return null;
			}
			byteCmd[3] = (byte) (iFuncType);

			//check horizontal size
			if (abyPrimaryColor[0].Length > 0xffff)
				return null;

			// Width in bytes and row count each go into two little-endian bytes, so neither may
			// exceed 0xffff.
			if (abyPrimaryColor.Length > 0xffff)
				return null;

			//data length(X:byte)
			byteCmd[4] = (byte) ((abyPrimaryColor[0].Length) & (0xff));
			// Example: 72 bytes per row gives xL=72, xH=0; 300 rows gives yL=44, yH=1.
			byteCmd[5] = (byte) (((abyPrimaryColor[0].Length) & (0xff00)) >> 8);
			byteCmd[6] = (byte) ((abyPrimaryColor.Length) & (0xff));
			byteCmd[7] = (byte) (((abyPrimaryColor.Length) & (0xff00)) >> 8);
			
			try
			{
				// The position command must come before the raster header so the image starts at
				// that dot column.
				if (m_bAlignment)
				{
					ms.Write(GetPositionCommand(m_iHorizontalPosition), 0, GetPositionCommand(m_iHorizontalPosition).Length);
				}
				ms.Write(byteCmd, 0, byteCmd.Length);
				
				// Rows are concatenated in order; every row is assumed to have the length written
				// into xL and xH.
				byte[] byBitmapData = GetData(abyPrimaryColor, 0, abyPrimaryColor.Length);
				ms.Write(byBitmapData, 0, byBitmapData.Length);
			}
			catch (System.Exception)
			{
				return null;
			}
			
			if (sidewayPrintImageStruct != null)
			{
				sidewayPrintImageStruct.SetCommandType(2);
				// Width in dots is bytes per row times 8 times the width scale, e.g. 72 bytes at
				// scale 1 is 576 dots.
				sidewayPrintImageStruct.SetDotWidth(abyPrimaryColor[0].Length * 8 * commandStruct.GetWidthScale());
				sidewayPrintImageStruct.SetDotHeight(abyPrimaryColor.Length * commandStruct.GetHeightScale());
				// Paper is fed by the full image height after printing.
				sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
				sidewayPrintImageStruct.SetPrintingCommand(ms.ToArray());
			}
			return ms.ToArray();
		}
		
		
		/// <summary>
		/// return raster data.
		/// </summary>
		/// <param name="abyData">raster data.</param>
		/// <param name="iOffset">raster data offset byte.</param>
		/// <param name="iLength">raster data length byte.</param>
		/// <returns>raster data:normal</returns>
		/// <returns>empty:abnormal</returns>
		protected virtual byte[] GetData(byte[][] abyData, int iOffset, int iLength)
		{
			try
			{
				MemoryStream ms = new MemoryStream();
				for (int i = 0; i < iLength; i++)
				{
					byte[] byData = abyData[iOffset + i];
					ms.Write(byData, 0, byData.Length);
				}
				return ms.ToArray();
			}
			catch (System.Exception)
			{
				return new byte[]{};
			}
		}
		
		/// <summary>
		/// set a horizontal position.
		/// </summary>
		/// <param name="iHorizontalPosition">horizontal position.</param>
		public virtual void  SetHorizontalPosition(int iHorizontalPosition)
		{
			m_iHorizontalPosition = iHorizontalPosition;
		}
		
		/// <summary>
		/// set whether a command contains an escape sequence for the purpose of enabling the alignment.
		/// </summary>
		/// <param name="bAlignment">TRUE:contain FALSE:not contain</param>
		public virtual void  SetAlignmentEnable(bool bAlignment)
		{
			m_bAlignment = bAlignment;
		}
		
		
		
		/// <summary>
		/// generate a command to set the absolute print position.
		/// </summary>
		/// <param name="iPosition">print position(DOTNUM)</param>
		/// <returns>command.</returns>
		protected virtual byte[] GetPositionCommand(int iPosition)
		{
			// Position 0 emits nothing, so the printer keeps its current position.
			if (iPosition == 0)
			{
				return new byte[]{};
			}

			byte[] byPosition;
            
			//command " ESC $ xL xH"
			byPosition = new byte[]{0x1b, 0x24, (byte) (iPosition & (0xff)), (byte) ((iPosition & (0xff00)) >> 8)};
			return byPosition;
		}
	}
}
