/*
 * Builds printer byte sequences that download a raster image into printer memory under a two-byte
 * key and then print it by that key. GetImageCommand validates the planes and the
 * ImageCommandStruct, fills a fixed define header, appends one tagged block per plane, optionally
 * wrapped in BField bytes, and stores the matching print command for GetPrintingCommand(). The
 * other methods rebuild that print command or a free-size query on their own. Each returns null on
 * rejected input.
 */
using System;
using System.IO;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	public class DownloadGraphColumnImage : ColumnImage, BaseNVDownloadImageCommand10
	{
		protected byte[] m_abyPrintingCommand;
		
		public virtual byte[] GetPrintingCommand()
		{
			return m_abyPrintingCommand;
		}

		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			byte[] abyDefineCommand = {0x1d,0x38,0x4c,0x00,0x00,0x00,0x00,0x30,0x00,0x30,0x00,0x00,0x01,0x00,0x00,0x00,0x00};
			byte[] abyPrintCommand = {0x1d,0x28,0x4c,0x06,0x00,0x30,0x00,0x00,0x00,0x00,0x00};
			byte[] abyBField = {0x1d,0x28,0x4c,0x04,0x00,0x30,0x31,0x33,0x33};

			//---Initialize---
			MemoryStream ms = new MemoryStream();

			// Only the outer length and the first inner array are checked; a custom plane, when
			// given, must match the primary in both.
			if((abyPrimaryColor == null) || (abyPrimaryColor.Length == 0) || (abyPrimaryColor[0].Length == 0))
			{
				return null;
			}
			if(abyCustomColor != null)
			{
				if((abyCustomColor.Length != abyPrimaryColor.Length) || (abyCustomColor[0].Length != abyPrimaryColor[0].Length))
				{
					return null;
				}
			}

			if(commandStruct == null)
			{
				return null;
			}

			// i (first inner array length) and j (struct height) fill the 16-bit size fields; k
			// counts the inner arrays; l and m are the scales.
			int i = abyPrimaryColor[0].Length;
			int j = commandStruct.GetImageHeight();
			int k = abyPrimaryColor.Length;
			int l = commandStruct.GetWidthScale();
			int m = commandStruct.GetHeightScale();
			int iCommandType = commandStruct.GetCommandType();
			int iKeyCode;
			int iKeyCode1;
			int iKeyCode2;
			bool bIsBFieldMode = false;

			switch(iCommandType)
			{
				case (int)SupportStructs.EN_IMAGE_COMMAND.PTR_BM_NORMAL_DOWNLOAD:
					iCommandType = 0x54;
					break;
				case (int)SupportStructs.EN_IMAGE_COMMAND.PTR_BM_DOUBLEWIDTH_DOWNLOAD:
					iCommandType = 0x44;
					break;
				default:
					return null;
			}

			//---Check validity of parameter---
			if(i > 65535)
			{
				return null;
			}
			// Sizes take two bytes each in the header and scales one byte each in the print
			// command, hence the limits 65535 and 1–16.
			if(j > 65535)
			{
				return null;
			}
			if((l < 1) || (l > 16))
			{
				return null;
			}
			if((m < 1) || (m > 16))
			{
				return null;
			}

			//---Generate KeyCode---
			iKeyCode = commandStruct.GetKeyCode();
			// Splits the key into two base-95 digits, each offset by 0x20: key 200 gives 200/95=2
			// → 0x22 and 200%95=10 → 0x2A. The same pair goes into header bytes 10–11 and print
			// command bytes 7–8.
			iKeyCode1 = iKeyCode / 0x5f + 0x20;
			iKeyCode2 = iKeyCode % 0x5f + 0x20;

			if((commandStruct.GetFunctionType() & (int)SupportStructs.EN_FUNCTION_TYPE.PTR_BM_BFIELD_MODE) == (int)SupportStructs.EN_FUNCTION_TYPE.PTR_BM_BFIELD_MODE)
			{
				//---Bf field mode---
				bIsBFieldMode = true;
			}

			// Counts i*k data bytes and one tag byte (0x31 or 0x32) per plane, plus the 10 header
			// bytes after the size field: i=100, k=10 gives 1011 (F3 03 00 00 in bytes 3–6), or
			// 2012 with a custom plane.
			int iDataSize = i*k+1+10;
			if(abyCustomColor != null)
			{
				//---Corrected Image Size---
				iDataSize += i*k+1;
				//---Color Field---
				abyDefineCommand[12] = 0x02;
			}

			//---Set Datasize---
			abyDefineCommand[0x03] = (byte)(iDataSize & 0xff);
			abyDefineCommand[0x04] = (byte)((iDataSize & 0xff00) >> 8);
			abyDefineCommand[0x05] = (byte)((iDataSize & 0xff0000) >> 16);
			abyDefineCommand[0x06] = (byte)((iDataSize & 0xff000000) >> 24);

			//---Set KeyCode---
			abyDefineCommand[0x08] = (byte)iCommandType;
			abyDefineCommand[0x0a] = (byte)iKeyCode1;
			abyDefineCommand[0x0b] = (byte)iKeyCode2;

			//---Image Size---
			abyDefineCommand[0x0d] = (byte)(i & 0xff);
			abyDefineCommand[0x0e] = (byte)((i & 0xff00) >> 8);
			abyDefineCommand[0x0f] = (byte)(j & 0xff);
			abyDefineCommand[0x10] = (byte)((j & 0xff00) >> 8);

			try
			{
				// In BField mode abyBField is written first as is; after the data the same array
				// is written again with bytes 7 and 8 set to 0x32, so that change must come after
				// the first write.
				if(bIsBFieldMode)
				{
					ms.Write(abyBField, 0, abyBField.Length);
				}

				//---Image Define Command---
				byte[] abyWriteData = abyDefineCommand;
				ms.Write(abyWriteData, 0, abyWriteData.Length);

				//---Write Data---
				ms.WriteByte(0x31);

				//---Write Primary buffer---
				abyWriteData = GetData(abyPrimaryColor, 0, k);
				ms.Write(abyWriteData, 0, abyWriteData.Length);

				if(abyCustomColor != null)
				{
					ms.WriteByte(0x32);

					//---Write custom color data---
					abyWriteData = GetData(abyCustomColor, 0, k);
					ms.Write(abyWriteData, 0, abyWriteData.Length);
				}

				if(bIsBFieldMode)
				{
					abyBField[7] = 0x32;
					abyBField[8] = 0x32;

					byte[] abyWriteDataBF = abyBField;
					ms.Write(abyWriteDataBF, 0, abyWriteDataBF.Length);
				}
			}
			catch(Exception)
			{
				// A failed write returns before m_abyPrintingCommand is assigned, so it keeps the
				// last successful print command, or null if there was none.
				return null;
			}

			//---Print Command---
			abyPrintCommand[6] = (byte)(iCommandType + 1);
			// Bytes 6–10 hold the mapped type plus one, the key pair and both scales: type 0x54,
			// key 200 and scales 2 and 1 give 55 22 2A 02 01.
			abyPrintCommand[7] = (byte)iKeyCode1;
			abyPrintCommand[8] = (byte)iKeyCode2;
			abyPrintCommand[9] = (byte)l;
			abyPrintCommand[10] = (byte)m;
			m_abyPrintingCommand = abyPrintCommand;

			//---Write Sideway print struct---
			if(sidewayPrintImageStruct != null)
			{
				// The sideway dot size is the unscaled size times its scale, halved in BField
				// mode: i=100, l=2 gives 200, then 100. The line feed equals the final height.
				sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
				sidewayPrintImageStruct.SetDotWidth(i * l);
				sidewayPrintImageStruct.SetDotHeight(j * m);
				if(bIsBFieldMode)
				{
					sidewayPrintImageStruct.SetDotWidth(sidewayPrintImageStruct.GetDotWidth()/2);
					sidewayPrintImageStruct.SetDotHeight(sidewayPrintImageStruct.GetDotHeight()/2);
				}
				sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
			}
			return ms.ToArray();
		}

		/// <summary>
		/// Applies the same type and scale checks as GetImageCommand but no size or image checks,
		/// and returns a new array without touching m_abyPrintingCommand.
		/// </summary>
		public virtual byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct)
		{
			byte[] abyDefineCommand = {0x1d,0x28,0x4c,0x06,0x00,0x30,0x00,0x00,0x00,0x00,0x00};

			int l = imageCommandStruct.GetWidthScale();
			int m = imageCommandStruct.GetHeightScale();
			int iCommandType = imageCommandStruct.GetCommandType();
			int iKeyCode;
			int iKeyCode1;
			int iKeyCode2;

			switch(iCommandType)
			{
				case (int)SupportStructs.EN_IMAGE_COMMAND.PTR_BM_NORMAL_DOWNLOAD:
					iCommandType = 0x54;
					break;
				case (int)SupportStructs.EN_IMAGE_COMMAND.PTR_BM_DOUBLEWIDTH_DOWNLOAD:
					iCommandType = 0x44;
					break;
				default:
					return null;
			}
			if((l < 1) || (l > 16))
			{
				return null;
			}
			if((m < 1) || (m > 16))
			{
				return null;
			}

			//---Generate KeyCode---
			iKeyCode = imageCommandStruct.GetKeyCode();
			iKeyCode1 = iKeyCode / 0x5f + 0x20;
			iKeyCode2 = iKeyCode % 0x5f + 0x20;
						
			abyDefineCommand[6] = (byte)(iCommandType + 1);
			abyDefineCommand[7] = (byte)iKeyCode1;
			abyDefineCommand[8] = (byte)iKeyCode2;
			abyDefineCommand[9] = (byte)l;
			abyDefineCommand[10] = (byte)m;

			return abyDefineCommand;
		}

		/// <summary>
		/// Returns a new 7-byte query for either download type, differing only in its last byte,
		/// and null for any other type.
		/// </summary>
		public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
		{
			byte[] abyReturnValue = null;

			switch(iCommandType)
			{
				case (int)SupportStructs.EN_IMAGE_COMMAND.PTR_BM_NORMAL_DOWNLOAD:
					//---Return Printer memory size---
					abyReturnValue = new byte[]{0x1d,0x28,0x4c,0x02,0x00,0x30,0x34};
					break;
				case (int)SupportStructs.EN_IMAGE_COMMAND.PTR_BM_DOUBLEWIDTH_DOWNLOAD:
					//---Return Printer memory size---
					abyReturnValue = new byte[]{0x1d,0x28,0x4c,0x02,0x00,0x30,0x33};
					break;
				default:
					return null;
			}
			return abyReturnValue;
		}
	}
}
