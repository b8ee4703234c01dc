/*
 * Builds ESC/POS commands that store a raster image in printer memory under a two-byte key, and
 * the command that later prints it. GetImageCommand checks the planes and the ImageCommandStruct,
 * then picks a header form. It uses the long GS 8 L header, or, when bit 256 of the function type
 * is set, a short GS ( L header in which every later field sits two bytes earlier. It writes one
 * or two colour planes and keeps the print command for the parameterless GetPrintingCommand.
 * GetPrintingCommand(ImageCommandStruct) rebuilds that command without data, and
 * GetCheckFreeSizeCommand selects a capacity query; only command types 290 and 802 are accepted.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	using System;

	public class DownloadGraphRasterImage : RasterImage, BaseNVDownloadImageCommand10
	{
		/// <summary> ESC/POS control codes of the image commands. </summary>
		protected const byte GS = 0x1D;
		protected const byte ESC = 0x1B;

		/// <summary>
		/// 印刷命令
		/// </summary>
		private byte[] m_abyPrintingCommand;


		/// <summary>
		/// 印刷命令を取得します。
		/// </summary>
		/// <returns>印刷命令</returns>
		public virtual byte[] GetPrintingCommand()
		{
			return m_abyPrintingCommand;
		}


		/// <summary>
		/// 登録命令を生成します。
		/// </summary>
		/// <returns>登録命令</returns>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{

			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}

			if (abyCustomColor != null)
			{
				if (abyCustomColor.Length != abyPrimaryColor.Length || abyCustomColor[0].Length != abyPrimaryColor[0].Length)
				{
					return null;
				}
			}

			if (commandStruct == null)
			{
				return null;
			}


			// offset moves every header index down by two for the short form, whose length field
			// has two bytes instead of four: the function letter moves from byte 8 to byte 6, and
			// the plane count from byte 12 to byte 10.
			int offset = 0;

			if ((commandStruct.GetFunctionType() & 256) != 0)
			{
				offset = 2;
			}

			System.IO.MemoryStream os = new System.IO.MemoryStream();

			byte[] abyBuffer = {GS, (byte)'8', (byte)'L', 0, 0, 0, 0, 48, 0, 48, 0, 0, 1, 0, 0, 0, 0};

			if (offset == 2)
			{
				abyBuffer = new byte[] {GS, (byte)'(', (byte)'L', 0, 0, 48, 0, 48, 0, 0, 1, 0, 0, 0, 0};
			}
			else
			{
				abyBuffer = new byte[] {GS, (byte)'8', (byte)'L', 0, 0, 0, 0, 48, 0, 48, 0, 0, 1, 0, 0, 0, 0};
			}

			byte[] abyPositionCommand = new byte[] {GS, (byte)'(', (byte)'L', 6, 0, 48, 0, 0, 0, 0, 0};

			// Width comes from the struct; each row's length is the height, and the row count goes
			// into the header's height field.
			int imgWidth = commandStruct.GetImageWidth();
			int imgHeight = abyPrimaryColor[0].Length;
			int imgColCount = abyPrimaryColor.Length;

			int xmul = commandStruct.GetWidthScale();
			int ymul = commandStruct.GetHeightScale();

			int cmdType = commandStruct.GetCommandType();
			switch (cmdType)
			{
				case 290:
					cmdType = 'S';
					break;
				case 802:
					cmdType = 'C';
					break;
				default:
					return null;
			}

			// Width and row count fill two-byte fields, so 65535 is the limit for each.
			if (imgWidth > 65535)
			{
				return null;
			}

			if (imgColCount > 65535)
			{
				return null;
			}

			if (xmul < 1 || xmul > 16)
			{
				return null;
			}

			if (ymul < 1 || ymul > 16)
			{
				return null;
			}

			int keyCode = commandStruct.GetKeyCode();
			// Same key split as the column class: keyCode 96 gives fc1 = 33 and fc2 = 33.
			int fc1 = keyCode / 95 + 32;
			int fc2 = keyCode % 95 + 32;

			// Counts the 10 header bytes after the length field, one plane marker, and height×rows
			// data bytes per plane: height 48 with 40 rows gives 1931, plus 1921 with a custom
			// plane.
			int yloopcnt = imgHeight * imgColCount + 1 + 10;

			if (abyCustomColor != null)
			{
				yloopcnt += imgHeight * imgColCount + 1;
				abyBuffer[12 - offset] = 0x2;
			}

			if (offset == 2)
			{
				// The short form holds the length in two bytes only.
				if (yloopcnt > 0xFFFF)
				{
					return null;
				}
				abyBuffer[3] = (byte)(yloopcnt & 0xFF);
				abyBuffer[4] = (byte)((yloopcnt & 0xFF00) >> 8);
			}
			else
			{
				abyBuffer[3] = (byte)(yloopcnt & 0xFF);
				abyBuffer[4] = (byte)((yloopcnt & 0xFF00) >> 8);
				abyBuffer[5] = (byte)((yloopcnt & 0xFF0000) >> 16);
				abyBuffer[6] = (byte)((yloopcnt & 0xFF000000) >> 24);
			}

			abyBuffer[8 - offset] = (byte) cmdType;
			abyBuffer[10 - offset] = (byte) fc1;
			abyBuffer[11 - offset] = (byte) fc2;

			abyBuffer[13 - offset] = (byte)(imgWidth & 0xFF);
			abyBuffer[14 - offset] = (byte)((imgWidth & 0xFF00) >> 8);
			abyBuffer[15 - offset] = (byte)(imgColCount & 0xFF);
			abyBuffer[16 - offset] = (byte)((imgColCount & 0xFF00) >> 8);

			try
			{
				byte[] aby = abyBuffer;

				os.Write(aby, 0, aby.Length);

				os.WriteByte(0x31);

				byte[] abyData;
				abyData = GetData(abyPrimaryColor, 0, imgColCount);
				os.Write(abyData, 0, abyData.Length);

				if (abyCustomColor != null)
				{
					os.WriteByte(0x32);
					byte[] abyOtherData = GetData(abyCustomColor, 0, imgColCount);
					os.Write(abyOtherData, 0, abyOtherData.Length);
				}
			}
			catch (System.Exception)
			{
				return null;
			}
			// The print letter is two past the registration letter, so 'S' gives 'U' and 'C' gives
			// 'E', the same letters the column class produces.
			abyPositionCommand[6] = (byte)(cmdType + 2);
			abyPositionCommand[7] = (byte) fc1;
			abyPositionCommand[8] = (byte) fc2;
			abyPositionCommand[9] = (byte) xmul;
			abyPositionCommand[10] = (byte) ymul;
			m_abyPrintingCommand = abyPositionCommand;

			// Reports the scaled width and row count (40 rows at ymul 3 give 120 dots) and uses
			// that height as the line feed; nothing is halved here.
			if (sidewayPrintImageStruct != null)
			{
				sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
				sidewayPrintImageStruct.SetDotWidth(imgWidth * xmul);
				sidewayPrintImageStruct.SetDotHeight(imgColCount * ymul);
				sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
			}

			return os.ToArray();
		}


		/// <summary>
		/// 印刷命令を作成します。
		/// </summary>
		/// <param name="imageCommandStruct">作成情報</param>
		/// 
		/// <returns>印刷命令</returns>
		public virtual byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct)
		{
			// Rebuilds the stored print command without sending data or updating
			// m_abyPrintingCommand.
			byte[] abyPositionCommand = new byte[] {GS, (byte)'(', (byte)'L', 6, 0, 48, 0, 0, 0, 0, 0};

			int xmul = imageCommandStruct.GetWidthScale();
			int ymul = imageCommandStruct.GetHeightScale();
			int cmdType = imageCommandStruct.GetCommandType();
			switch (cmdType)
			{
				case 290:
					cmdType = 'S';
					break;
				case 802:
					cmdType = 'C';
					break;
				default:
					return null;
			}

			if (xmul < 1 || xmul > 16)
			{
				return null;
			}

			if (ymul < 1 || ymul > 16)
			{
				return null;
			}

			int keyCode = imageCommandStruct.GetKeyCode();
			int fc1 = keyCode / 95 + 32;
			int fc2 = keyCode % 95 + 32;

			abyPositionCommand[6] = (byte)(cmdType + 2);
			abyPositionCommand[7] = (byte) fc1;
			abyPositionCommand[8] = (byte) fc2;
			abyPositionCommand[9] = (byte) xmul;
			abyPositionCommand[10] = (byte) ymul;

			return abyPositionCommand;
		}


		/// <summary>
		/// 残容量チェックコマンドを返します。
		/// </summary>
		/// <param name="iCommandType">コマンド種</param>
		/// <returns>残容量チェック命令</returns> 
		public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
		{
			byte[] abyCheckFreeSizeCommand = null;

			// 290 and 802 give the same two queries that the column class gives for 289 and 801;
			// any other type gives null.
			switch (iCommandType)
			{
				case 290:
					abyCheckFreeSizeCommand = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 52};
					break;

				case 802:
					abyCheckFreeSizeCommand = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 51};
					break;

				default:
					return null;
			}
			return abyCheckFreeSizeCommand;
		}
	}
}
