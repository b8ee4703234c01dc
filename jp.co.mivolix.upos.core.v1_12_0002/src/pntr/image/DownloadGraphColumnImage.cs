// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/DownloadColumnImage.cs).
using System;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
	public class DownloadGraphColumnImage : ColumnImage, BaseNVDownloadImageCommand10
	{
		/// <summary>Printing command</summary>
		protected byte[] m_abyPrintingCommand;

		/// <summary>
		/// <para>Returns a printing command.</para>
		/// <para lang="ja">印刷用コマンドを返却します。</para>
		/// </summary>
		/// <returns>
		/// <para>Printing command</para>
		/// <para lang="ja">印刷用コマンド</para>
		/// </returns>
		public virtual byte[] GetPrintingCommand()
		{
			//Because a different command each time of printing is required.
			return m_abyPrintingCommand;
		}

		/// <summary>
		/// <para>Create a print command for the print image and return it.</para>
		/// <para lang="ja">印刷用イメージの印刷コマンドを作成しデータを返却します。</para>
		/// </summary>
		/// <param name="abyPrimaryColor">
		/// <para>Primary color data</para>
		/// <para lang="ja">第一階調色データ</para>
		/// </param>
		/// <param name="abyCustomColor">
		/// <para> Tone color data only when used NV </para>
		/// <para lang="ja">NV使用時のみ階調色データ</para>
		/// </param>
		/// <param name="commandStruct">
		/// <para> Print command structure </para>
		/// <para lang="ja"> 印刷コマンド構造体 </para>
		/// </param>
		/// <param name="sidewayPrintImageStruct">
		/// <para> Stores the information necessary for printing for 90 degrees rotation. </para>
		/// <para lang="ja"> 90度回転印刷時に必要な情報を格納します。 </para>
		/// </param>
		/// <returns>
		/// <para> Print command of image </para>
		/// <para lang="ja"> イメージの印刷コマンド </para>
		/// </returns>
		/// <seealso cref="SidewayPrintImageStruct"/>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor, ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			// Null check
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}
			if (abyCustomColor != null)
			{
				// Custom color data has to match the primary data in both row count and row
				// length.
				if ((abyCustomColor.Length != abyPrimaryColor.Length) || (abyCustomColor[0].Length != abyPrimaryColor[0].Length))
				{
					return null;
				}
			}
			if (commandStruct == null)
			{
				return null;
			}

			// Command creation
			MemoryStream memStream = new MemoryStream();
			byte[] byImageHeader01 = new byte[] { 0x1d, 0x38, 0x4c,
				0x00, 0x00, 0x00, 0x00, 0x30, 0x00, 0x30, 0x00, 0x00, 0x01,
                                              0x00, 0x00, 0x00, 0x00 };
			byte[] byImageHeader02 = new byte[] { 0x1d, 0x28, 0x4c, 0x06, 0x00, 0x30,
                                              0x00,0x00,0x00,0x00,0x00};
			byte[] byImageHeader03 = new byte[] { 0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x31, 0x33, 0x33 };

			int iImageW = abyPrimaryColor[0].Length;
			int iImageH = commandStruct.GetImageHeight();
			int iDataN = abyPrimaryColor.Length; // line number
			int iW = commandStruct.GetWidthScale();
			int iH = commandStruct.GetHeightScale();
			int iCommandType = commandStruct.GetCommandType();
			switch (iCommandType)
			{
				// Command types 289 and 801 map to the two storage codes 0x54 and 0x44; the print
				// function code is that code plus one.
				case 289:
					iCommandType = 0x54;
					break;
				case 801:
					iCommandType = 0x44;
					break;
				default:
					return null;
			}

			// Check the value range
			if (iImageW > 0xffff)
			{
				return null;
			}
			if (iImageH > 0xffff)
			{
				return null;
			}
			// Scale factors must be 1 to 16.
			if (iW < 1 || iW > 0x10)
			{
				return null;
			}
			if (iH < 1 || iH > 0x10)
			{
				return null;
			}
			int iKeyCode = commandStruct.GetKeyCode();
			// The key is split into two printable characters in base 95 starting at 0x20: key 200
			// gives 0x22 and 0x30. Keys of 9025 or more overflow the high character's range.
			int iCodeH = (iKeyCode / 95) + 0x20;
			int iCodeL = (iKeyCode % 95) + 0x20;

			// Whether or not we need to prepare an additional command to be processed as double
			bool bMakeDoubleCMD = false;
			if ((commandStruct.GetFunctionType() & unchecked((int)0x80000000)) == unchecked((int)0x80000000))
			{
				// To be treated as eighths double
				bMakeDoubleCMD = true;
			}

			// Command creation (defining)
			int iDataSumN = (iImageW * iDataN) + 1 + 10;
			if (abyCustomColor != null)
			{
				//If you are using a NV, the quantity is two pieces.
				iDataSumN = iDataSumN + (iImageW * iDataN) + 1;
				// With custom color the header declares two color planes, and each plane adds its
				// own tone byte.
				byImageHeader01[12] = 0x02;
			}
			// The number of bytes of data (1 + 10 + data quantity)
			byImageHeader01[3] = (byte)(iDataSumN & 0xff);
			byImageHeader01[4] = (byte)((iDataSumN & 0xff00) >> 8);
			byImageHeader01[5] = (byte)((iDataSumN & 0xff0000) >> 16);
			byImageHeader01[6] = (byte)((iDataSumN & 0xff000000) >> 24);
			byImageHeader01[8] = (byte)iCommandType;
			byImageHeader01[10] = (byte)iCodeH;
			byImageHeader01[11] = (byte)iCodeL;
			byImageHeader01[13] = (byte)(iImageW & 0xff);
			byImageHeader01[14] = (byte)((iImageW & 0xff00) >> 8);
			byImageHeader01[15] = (byte)(iImageH & 0xff);
			byImageHeader01[16] = (byte)((iImageH & 0xff00) >> 8);


			try
			{
				// The print command is prepared for the case in which the additional correspondence in the first half
				if (bMakeDoubleCMD == true)
				{
					//It creates the command of the data preparation to the half size.
					byte[] abyHeader = byImageHeader03;
					memStream.Write(abyHeader, 0, abyHeader.Length);
				}

				byte[] byDataTmp = byImageHeader01;
				memStream.Write(byDataTmp, 0, byDataTmp.Length);
				memStream.WriteByte(0x31);
				byte[] abyData = GetData(abyPrimaryColor, 0, iDataN);
				memStream.Write(abyData, 0, abyData.Length);
				if (abyCustomColor != null)
				{
					memStream.WriteByte(0x32);
					byte[] abyData2 = GetData(abyCustomColor, 0, iDataN);
					memStream.Write(abyData2, 0, abyData2.Length);
				}

				// The print command is prepared for the case in which the additional correspondence in the second half
				if (bMakeDoubleCMD == true)
				{
					//It creates the command containing the image data.   .
					byImageHeader03[7] = 0x32;
					byImageHeader03[8] = 0x32;
					byte[] abyHeader = byImageHeader03;
					memStream.Write(abyHeader, 0, abyHeader.Length);
				}
			}
			catch (Exception)
			{
				return null;
			}

			// Generate printing command
			byImageHeader02[6] = (byte)(iCommandType + 0x01);
			byImageHeader02[7] = (byte)iCodeH;
			byImageHeader02[8] = (byte)iCodeL;
			byImageHeader02[9] = (byte)iW;
			byImageHeader02[10] = (byte)iH;
			m_abyPrintingCommand = byImageHeader02;

			// Data processing for vertical printing
			if (sidewayPrintImageStruct != null)
			{
				sidewayPrintImageStruct.SetCommandType(commandStruct.GetCommandType());
				sidewayPrintImageStruct.SetDotWidth(iImageW * iW);
				sidewayPrintImageStruct.SetDotHeight(iImageH * iH);

				//In the case of double
				if (bMakeDoubleCMD == true)
				{
					// Double mode halves the reported dot size to match the halved output.
					sidewayPrintImageStruct.SetDotWidth(sidewayPrintImageStruct.GetDotWidth() / 2);
					sidewayPrintImageStruct.SetDotHeight(sidewayPrintImageStruct.GetDotHeight() / 2);
				}
				sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
			}

			return memStream.ToArray();
		}

		/// <summary>
		/// <para>Returns a printing command.</para>
		/// <para lang="ja">印刷用コマンドを返却します。</para>
		/// </summary>
		/// <param name="imageCommandStruct">
		/// <para>Print command of image</para>
		/// <para lang="ja">イメージの印刷コマンド</para>
		/// </param>
		/// <returns>
		/// <para>Printing command</para>
		/// <para lang="ja">印刷用コマンド</para>
		/// </returns>
		public virtual byte[] GetPrintingCommand(ImageCommandStruct imageCommandStruct)
		{
			byte[] byImageHeader02 = new byte[] { 0x1d, 0x28, 0x4c, 0x06, 0x00, 0x30,
                                              0x00,0x00,0x00,0x00,0x00};

			int iW = imageCommandStruct.GetWidthScale();
			int iH = imageCommandStruct.GetHeightScale();
			int iCommandType = imageCommandStruct.GetCommandType();
			switch (iCommandType)
			{
				case 289:
					iCommandType = 0x54;
					break;
				case 801:
					iCommandType = 0x44;
					break;
				default:
					return null;
			}
			if (iW < 1 || iW > 0x10)
			{
				return null;
			}
			if (iH < 1 || iH > 0x10)
			{
				return null;
			}

			int iKeyCode = imageCommandStruct.GetKeyCode();
			int iCodeH = (iKeyCode / 95) + 0x20;
			int iCodeL = (iKeyCode % 95) + 0x20;

			// Generate printing command.
			byImageHeader02[6] = (byte)(iCommandType + 0x01);
			byImageHeader02[7] = (byte)iCodeH;
			byImageHeader02[8] = (byte)iCodeL;
			byImageHeader02[9] = (byte)iW;
			byImageHeader02[10] = (byte)iH;

			return byImageHeader02;
		}

		/// <summary>
		/// <para> Returns a command to confirm the printer's free space and clear the download area of the image. </para>
		/// <para lang="ja"> プリンタの空き容量を確認し、イメージのダウンロードエリアをクリアするコマンドを返却します。 </para>
		/// </summary>
		/// <param name="iCommandType">
		/// <para> Command Type </para>
		/// <para lang="ja"> コマンドタイプ </para>
		/// </param>
		/// <returns>
		/// <para> Command to check the free space of the printer and clear the image download area. Returns null if there is no such command. </para>
		/// <para lang="ja"> プリンタの空き容量を確認し、イメージダウンロードエリアをクリアするコマンド.  無い場合は、nullを返却します。 </para>
		/// </returns>
		public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
		{
			byte[] bCommand = null;

			// Each command type has its own free-space command; any other type returns null.
			switch (iCommandType)
			{
				case 289:
					bCommand = new byte[] { 0x1d, 0x28, 0x4c, 0x02, 0x00, 0x30, 0x34 };
					break;
				case 801:
					bCommand = new byte[] { 0x1d, 0x28, 0x4c, 0x02, 0x00, 0x30, 0x33 };
					break;
				default:
					return null;
			}
			return bCommand;
		}
	}
}
