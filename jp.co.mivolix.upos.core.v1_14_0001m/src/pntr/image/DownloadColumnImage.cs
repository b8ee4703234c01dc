/*
 * Builds a downloaded column image. GetImageCommand emits a GS * definition that holds every row
 * of the dot data column by column, padded to a multiple of 8 columns. It also keeps the 0x1D 0x2F
 * command that prints the image for GetPrintingCommand. GetData from ColumnImage does the
 * interleaving.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.image
{
	/// <summary>
	/// ダウンロード型印刷縦印刷コマンド作成クラス
	/// </summary>
	public class DownloadColumnImage : ColumnImage, BaseDownloadImageCommand10, BaseImageCommand10
	{
		/// <summary>
		/// 印刷コマンド
		/// </summary>
		protected byte[] m_abyPrintingCommand;

		/// <summary>
		/// 印刷コマンドを取得する
		/// </summary>
		/// <returns>印刷コマンド</returns>
		public virtual byte[] GetPrintingCommand()
		{
			// Holds the print command from the last successful GetImageCommand. A failed call
			// leaves the earlier value, and the field is null before any call succeeds.
			return m_abyPrintingCommand;
		}

		/// <summary>
		/// ダウンロード型縦印刷コマンドを生成する。
		/// </summary>
		/// <param name="abyPrimaryColor">プライマリカラーの2次元描画データ</param>
		/// <param name="abyCustomColor">カスタムカラーの2次元描画データ</param>
		/// <param name="commandStruct">プリンタ毎のコマンドデータ</param>
		/// <param name="sidewayPrintImageStruct">横印刷イメージデータ</param>
		/// <returns>生成したダウンロードコマンド</returns>
		public override byte[] GetImageCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor,
			ImageCommandStruct commandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			if (abyPrimaryColor == null || abyPrimaryColor.Length == 0 || abyPrimaryColor[0].Length == 0)
			{
				return null;
			}

			if (commandStruct == null)
			{
				return null;
			}

			MemoryStream stream = new MemoryStream();
			// GS * x y
			byte[] abyDownloadPrintingCommand = new byte[] {
				0x1d, 0x2a, 0x00, 0x00
			};

			byte[] abyPrinterPrintingCommand = new byte[] {
				0x1d, 0x2f, 0x00
			};

			int iType = commandStruct.GetFunctionType();
			// ドットデータの変換
			Int32 iX = abyPrimaryColor.Length;
			// iX is the row count and iY is the column count in groups of 8, rounded up. Both must
			// fit in one byte; iY goes in the first parameter byte of the header and iX in the
			// second.
			Int32 iY = (abyPrimaryColor[0].Length + 7) / 8;

			// Only function types 0 to 3 and 0x30 to 0x33 are accepted; any other type yields
			// null.
			switch (iType)
			{
				case 0x00:
				case 0x01:
				case 0x02:
				case 0x03:
				case 0x30:
				case 0x31:
				case 0x32:
				case 0x33:
					break;
				default:
					return null;
			}

			if (iX > 255)
			{
				return null;
			}
			if (iY > 255)
			{
				return null;
			}

			abyDownloadPrintingCommand[2] = (Byte)iY;
			abyDownloadPrintingCommand[3] = (Byte)iX;

			Int32 iMargin = 8 * iY - abyPrimaryColor[0].Length;
			// Zero bytes fill the columns up to the next 8-column boundary. Example: 20 rows and
			// 100 columns give iY 13 and iMargin 4, so 2000 data bytes plus 80 padding bytes,
			// which is 20 * 8 * 13.
			byte[] abyDummy = new byte[iX * iMargin];//8dotの境界領域を埋める
			try
			{
				byte[] abyCom = abyDownloadPrintingCommand;
				stream.Write(abyCom, 0, abyCom.Length);

				byte[] abyColor = GetData(abyPrimaryColor, 0, iX);
				stream.Write(abyColor, 0, abyColor.Length);

				byte[] abyBoundary = abyDummy;
				stream.Write(abyBoundary, 0, abyBoundary.Length);
			}
			catch (Exception)
			{
				return null;
			}

			abyPrinterPrintingCommand[2] = (byte)iType;
			m_abyPrintingCommand = abyPrinterPrintingCommand;

			if (sidewayPrintImageStruct != null)
			{
				sidewayPrintImageStruct.SetCommandType(257);
				// Sizes are given in whole 8-dot units multiplied by the command struct's scales,
				// and the line feed equals the full height.
				sidewayPrintImageStruct.SetDotWidth(iY * 8 * commandStruct.GetWidthScale());
				sidewayPrintImageStruct.SetDotHeight(iX * 8 * commandStruct.GetHeightScale());
				sidewayPrintImageStruct.SetLineFeedDots(sidewayPrintImageStruct.GetDotHeight());
			}
			return stream.ToArray();
		}

		/// <summary>
		/// 印刷可能幅のコマンドを取得する
		/// </summary>
		/// <param name="iCommandType">コマンドタイプ</param>
		/// <returns>ブランクコマンド</returns>
		public virtual byte[] GetCheckFreeSizeCommand(Int32 iCommandType)
		{
			//印刷可能領域の取得はしない
			return null;
		}
	}
}
