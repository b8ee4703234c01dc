/*
 * Builds ESC/POS commands that store a column-format image in printer memory under a two-byte key,
 * and the short command that later prints the stored image. GetImageCommand checks the bitmap
 * planes and the ImageCommandStruct, then writes one GS 8 L block holding one or two colour
 * planes. As a side effect it keeps the matching print command in m_abyPrintingCommand, which the
 * parameterless GetPrintingCommand returns. GetPrintingCommand(ImageCommandStruct) rebuilds that
 * print command from the struct alone, and GetCheckFreeSizeCommand picks a capacity query. Only
 * command types 289 and 801 are accepted; any other value gives null.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	using System;

	public class DownloadGraphColumnImage : ColumnImage, BaseNVDownloadImageCommand10
	{
		/// <summary>
		/// 印刷命令
		/// </summary>
		protected byte[] m_abyPrintingCommand;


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

			// Every plane is taken to have the length of abyPrimaryColor[0], which becomes the
			// image width; a null or empty bitmap gives null, not an empty command.
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}

			if (abyCustomColor != null)
			{
				// A custom plane must match the primary in row count and row length, because one
				// header describes both.
				if (abyCustomColor.Length != abyPrimaryColor.Length || abyCustomColor[0].Length != abyPrimaryColor[0].Length)
				{
					return null;
				}
			}

			if (commandStruct == null)
			{
				return null;
			}

			System.IO.MemoryStream os = new System.IO.MemoryStream();

			// Header template: bytes 3 to 6 take a four-byte little-endian length, byte 8 the
			// function letter, bytes 10 and 11 the key, byte 12 the plane count (1, or 2 with a
			// custom plane), and bytes 13 to 16 the width and height.
			byte[] abyBuffer = new byte[] {GS, (byte)'8', (byte)'L', 0, 0, 0, 0, 48, 0, 48, 0, 0, 1, 0, 0, 0, 0};

			byte[] abyPositionCommand = new byte[] {GS, (byte)'(', (byte)'L', 6, 0, 48, 0, 0, 0, 0, 0};
			byte[] abyPrintNVImageAddress = new byte[] {GS, (byte)'(', (byte)'L', 4, 0, 48, 49, 51, 51};

			int imgWidth = abyPrimaryColor[0].Length;

			int imgHeight = commandStruct.GetImageHeight();

			int imgColCount = abyPrimaryColor.Length;

			int xmul = commandStruct.GetWidthScale();
			int ymul = commandStruct.GetHeightScale();

			int cmdType = commandStruct.GetCommandType();
			switch (cmdType)
			{
				case 289:
					// Letter for header byte 8; the print command uses the next letter, so 'T'
					// becomes 'U' and 'D' becomes 'E'.
					cmdType = 'T';
					break;
				case 801:
					cmdType = 'D';
					break;
				default:
					return null;
			}

			// Width and height go into two-byte fields, so 65535 is the largest value each can
			// hold.
			if (imgWidth > 65535)
			{
				return null;
			}

			if (imgHeight > 65535)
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
			// Splits the key into two bytes of at least 32: keyCode 200 gives fc1 = 200/95+32 = 34
			// and fc2 = 200%95+32 = 42. GetPrintingCommand(ImageCommandStruct) repeats this split,
			// so both commands address the same stored image.
			int fc1 = keyCode / 95 + 32;
			int fc2 = keyCode % 95 + 32;

			bool lbDoubleWide = false;
			// Only the top bit (int.MinValue, 0x80000000) is tested; it brackets the output with
			// extra commands and halves the reported dot size.
			if ((commandStruct.GetFunctionType() & int.MinValue) == int.MinValue)
			{
				lbDoubleWide = true;
			}

			// Counts the 10 header bytes after the length field, one plane-marker byte, and
			// width×columns data bytes per plane: width 100 with 3 columns gives 311, or 612 with
			// a custom plane.
			int yloopcnt = imgWidth * imgColCount + 1 + 10;

			if (abyCustomColor != null)
			{
				yloopcnt += imgWidth * imgColCount + 1;
				abyBuffer[12] = 0x2;
			}

			abyBuffer[3] = (byte)(yloopcnt & 0xFF);
			abyBuffer[4] = (byte)((yloopcnt & 0xFF00) >> 8);
			abyBuffer[5] = (byte)((yloopcnt & 0xFF0000) >> 16);
			abyBuffer[6] = (byte)((yloopcnt & 0xFF000000) >> 24);

			abyBuffer[8] = (byte) cmdType;
			abyBuffer[10] = (byte) fc1;
			abyBuffer[11] = (byte) fc2;

			abyBuffer[13] = (byte)(imgWidth & 0xFF);
			abyBuffer[14] = (byte)((imgWidth & 0xFF00) >> 8);
			abyBuffer[15] = (byte)(imgHeight & 0xFF);
			abyBuffer[16] = (byte)((imgHeight & 0xFF00) >> 8);

			byte[] aby;
			byte[] abyData;
			try
			{
				// In double-wide mode the 48 49 51 51 command is written before the registration,
				// and again after it once its last two bytes are changed to 50 50.
				if (lbDoubleWide)
				{
					aby = abyPrintNVImageAddress;
					os.Write(aby, 0, aby.Length);
				}

				aby = abyBuffer;
				os.Write(aby, 0, aby.Length);

				os.WriteByte(0x31);

				abyData = GetData(abyPrimaryColor, 0, imgColCount);
				os.Write(abyData,0, abyData.Length);

				if (abyCustomColor != null)
				{
					os.WriteByte(0x32);
					byte[] abyCustomData = GetData(abyCustomColor, 0, imgColCount);
					os.Write(abyCustomData, 0, abyCustomData.Length);
				}

				if (lbDoubleWide)
				{
					abyPrintNVImageAddress[7] = (byte) '2';
					abyPrintNVImageAddress[8] = (byte) '2';
					aby = abyPrintNVImageAddress;
					os.Write(aby, 0, aby.Length);
				}
			}
			catch (System.Exception)
			{
				return null;
			}

			// Built only after the data was written, so an exception in the try block leaves
			// m_abyPrintingCommand unchanged.
			abyPositionCommand[6] = (byte)(cmdType + 1);
			abyPositionCommand[7] = (byte) fc1;
			abyPositionCommand[8] = (byte) fc2;
			abyPositionCommand[9] = (byte) xmul;
			abyPositionCommand[10] = (byte) ymul;
			m_abyPrintingCommand = abyPositionCommand;

			// Reports the scaled size (width 100 at xmul 2 gives 200 dots), halved in double-wide
			// mode, and uses the dot height as the line feed.
			if (sidewayPrintImageStruct != null)
			{
				sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
				sidewayPrintImageStruct.SetDotWidth(imgWidth * xmul);
				sidewayPrintImageStruct.SetDotHeight(imgHeight * ymul);
				if (lbDoubleWide)
				{
					sidewayPrintImageStruct.SetDotWidth(sidewayPrintImageStruct.GetDotWidth() / 2);
					sidewayPrintImageStruct.SetDotHeight(sidewayPrintImageStruct.GetDotHeight() / 2);
				}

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
			// Gives the same bytes that GetImageCommand stores, but sends no data and does not
			// touch m_abyPrintingCommand.
			byte[] abyPositionCommand = new byte[] {GS, (byte)'(', (byte)'L', 6, 0, 48, 0, 0, 0, 0, 0};

			int xmul = imageCommandStruct.GetWidthScale();
			int ymul = imageCommandStruct.GetHeightScale();

			int cmdType = imageCommandStruct.GetCommandType();
			switch (cmdType)
			{
				case 289:
					cmdType = 'T';
					break;
				case 801:
					cmdType = 'D';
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

			abyPositionCommand[6] = (byte)(cmdType + 1);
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

			// Each call makes a new array; any type other than 289 or 801 gives null.
			switch (iCommandType)
			{
				case 289:
					abyCheckFreeSizeCommand = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 52};
					break;

				case 801:
					abyCheckFreeSizeCommand = new byte[] {GS, (byte)'(', (byte)'L', 2, 0, 48, 51};
					break;

				default:
					return null;
			}
			return abyCheckFreeSizeCommand;
		}
	}
}
