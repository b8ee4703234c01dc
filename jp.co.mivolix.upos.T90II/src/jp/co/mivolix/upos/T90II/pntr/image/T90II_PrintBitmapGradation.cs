/*
 * Builds a printer command for a bitmap image. When the gradation type is 1, it validates the
 * arguments and the file, has m_CheckImageFile scale the image and reduce its colors, packs the
 * rows into a 24-bit BMP in memory, and passes it to PrintBitmapGradationInfo.EncodeBitmap. Any
 * other gradation type hands the whole job to the base PrintBitmap. m_iGradationType is the only
 * state this class adds, so SetGradationType must be called before GetImageCommand for the
 * gradation path to run. The encoded image is placed between the alignment commands built for
 * iAlignment.
 */
using System;
using System.Net;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.uposcommon;
using CommonStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct;

namespace jp.co.mivolix.upos.T90II.pntr.image
{
	/// <summary>
	/// PrintBitmapGradation クラスです。
	/// 
	/// $Revision: 3721 $
	/// </summary>
	/// <since>1.5.0000</since>
	public class T90II_PrintBitmapGradation : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.PrintBitmap, jp.co.mivolix.upos.core.v1_14_0001T1.pntr.BaseBitmapGradation
	{
		#region メンバ変数
		/// <summary>グラデーションタイプ</summary>
		protected int m_iGradationType;
		#endregion

		#region BaseBitmapGradation メンバ
		/// <summary>
		/// <para lang="ja">
		/// 画像出力時のグラデーションタイプを設定します。</para>
		/// <para lang="EN">
		/// Sets the gradation black reproduction level at image output.</para>
		/// </summary>
		/// <since>1.5.0000</since>
		public virtual void SetGradationType(int iGradationType)
		{
			// Any value is stored as given; GetImageCommand takes the gradation path only for
			// exactly 1 and passes every other value to the base class.
			m_iGradationType = iGradationType;
		}

		/// <summary>
		/// <para lang="ja">
		/// 画像出力時のグラデーションタイプを取得します。</para>
		/// <para lang="EN">
		/// Gets the Setting of gradation black reproduction level at image output.</para>
		/// </summary>
		/// <since>1.5.0000</since>
		public virtual int GetGradationType()
		{
			// Returns the last value set, or 0 if SetGradationType was never called, since an int
			// field starts at 0.
			return (m_iGradationType);
		}
		#endregion

		#region PrintBitmap
		/// <summary>
		/// <para lang="ja">
		/// 画像描画印刷コマンドを作成して返します。</para>
		/// <para lang="EN">
		/// Creates the command for printing an image draw; and returns the command.</para>
		/// </summary>
		/// <since>1.5.0000</since>
		/// <returns>画像描画印刷コマンド</returns>
		/// <param name="strFileName">
		/// 画像を描画する対象ファイルのファイル名を、ストリング型で指定します。</param>
		/// <param name="iWidth">
		/// 画像を描画する幅を、整数型で指定します。</param>
		/// <param name="iAlignment">
		/// 画像を描画する用紙上の開始位置を、整数型で指定します。</param>
		/// <param name="imageDataStruct">
		/// 画像図形データ情報の定義が含まれる ImageDataStruct 構造体への参照。</param>
		/// <param name="imageCommandStruct">
		/// 画像のコマンド情報の定義が含まれる ImageCommandStruct 構造体への参照。</param>
		/// <param name="iRotateMode">
		/// 画像の回転印字有無の定義。</param>
		public override byte[] GetImageCommand(String strFileName, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			// グラデーションタイプが 1 以外の場合は基底クラスで処理する
			if (m_iGradationType != 1)
			{
				// None of the steps below run for other gradation types, including the forced 1x
				// scales.
				return base.GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
			}

			///////////////////////////////////////////////////// //////////////

			// 拡大設定を 1 （非拡大）固定にする
			imageCommandStruct.SetWidthScale(1);  // 幅の拡大率
			// These scales later drive the width division, the DPI ratio factor and the
			// pixel-to-dot products, all read through the clone sImageCommandStruct.
			imageCommandStruct.SetHeightScale(1); // 高さの拡大率

			///////////////////////////////////////////////////// //////////////

			if (null == imageDataStruct)
			{
				throw new IllegalParameterException(1004, "imageDataStruct");
			}

			if (null == imageCommandStruct)
			{
				throw new IllegalParameterException(1004, "imageCommandStruct");
			}

			// Later reads, and the SetImageWidth and SetImageHeight calls, go through this clone
			// rather than the caller's imageCommandStruct.
			ImageCommandStruct sImageCommandStruct = (ImageCommandStruct)imageCommandStruct.Clone();

			if (strFileName == null || strFileName.Length == 0)
			{
				throw new IllegalParameterException(1004, "strFileName");
			}

			// PrintBitmap 特有コード ここから

			try
			{
				// The header check runs only for names ending in .bmp, in any letter case; other
				// files go straight to m_CheckImageFile.
				if (strFileName.ToLower().EndsWith(".bmp"))
				{
					byte[] wAbyData = new byte[30];
					// Names starting with http:, ftp: or file: are read through WebClient, and
					// anything else is opened as a local path. Only the first 30 bytes are read,
					// which is enough to reach the BMP bit-count field.
					if (strFileName.StartsWith("http:") || strFileName.StartsWith("ftp:") || strFileName.StartsWith("file:"))
					{
						WebClient objWebClient = new WebClient();
						System.IO.Stream is_ = objWebClient.OpenRead(strFileName); // 接続
						is_.Read(wAbyData, 0, wAbyData.Length);
						is_.Close();
						objWebClient.Dispose();
					}
					else
					{
						FileStream fileStream = new FileStream(strFileName, FileMode.Open, FileAccess.Read);
						fileStream.Read(wAbyData, 0, wAbyData.Length);
						fileStream.Close();
					}
					// In a BMP header, byte 28 is the low byte of the bits-per-pixel field. A file
					// starting with BM that is not 24-bit (0x18) is rejected, while data that does
					// not start with BM passes this check.
					if (wAbyData[0] == 'B' && wAbyData[1] == 'M' && wAbyData[28] != 0x18)
					{
						throw new PrinterImageException(114, 207, "The file type is different.");
					}
				}
			}
			catch (FileNotFoundException)
			{
				// A missing local file becomes an IllegalParameterException; other IO errors are
				// not caught here.
				throw new IllegalParameterException(109, "The file was not found.");
			}
			catch (PrinterImageException e2)
			{
				throw e2;
			}
			catch (WebException)
			{
					throw new PrinterImageException(109,"Could not access to the URL");
			}

			// PrintBitmap 特有コード ここまで

			///////////////////////////////////////////////////// //////////////

			if (m_CheckImageFile == null || m_ImageCommandFactory == null)
			{	// init を通っていない場合
				// m_CheckImageFile and m_ImageCommandFactory must both be set before this method
				// is used.
				throw new PrinterImageException(-1, "Was not initialized.");
			}

			int currentWidth = iWidth;
			// -11 is a sentinel that makes the width come from the image itself below; any other
			// value must be positive and no wider than the paper.
			if (currentWidth != -11 && currentWidth <= 0)
			{
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}

			if (currentWidth > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}

			// Accepted alignments are 0 or more, or exactly -1, -2 or -3.
			if (iAlignment < 0 && iAlignment != -1 && iAlignment != -2 && iAlignment != -3)
			{
				throw new PrinterImageException(106, 1004, "\"alignment\" parameter is illegal.");
			}

			m_CheckImageFile.Clear();

			m_CheckImageFile.CheckFile(strFileName);

			if (currentWidth == -11)
			{
				currentWidth = m_CheckImageFile.GetWidth();
				// With the natural width, the image plus the alignment must still fit. For
				// example, max paper width 576, image width 500 and alignment 100 give 600, which
				// throws.
				if (currentWidth > imageDataStruct.GetMaxPaperWidth() || currentWidth + iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(114, 206, "This image is too big.");
				}
			}

			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

			// ドット単位から、ピクセル単位に変換
			if (currentWidth > sImageCommandStruct.GetWidthScale())
			{
				// The division happens only when the width exceeds the scale, so the result never
				// drops to 0; with a scale of 1 the width is unchanged.
				currentWidth = currentWidth / sImageCommandStruct.GetWidthScale();
			}
			// ダブルピッチ指定、かつ、ダブルピッチ用のドット・ピッチ（180×360dpi）指定時の処理
			if (((sImageCommandStruct.GetCommandType() & 0x21) == 0x21) && ((sImageCommandStruct.GetFunctionType() & int.MinValue) != 0))
			{	// <<横拡大率 = プリンタ幅倍率(=1) * 倍幅(=2)>>
				// When the command type has both 0x21 bits set and the function type has its sign
				// bit set, the pixel width is doubled here and the dot sizes are halved again
				// after conversion.
				currentWidth *= 2;
			}

			float wFltDPIRatio = imageDataStruct.GetDPIRatio();

			// Rotate mode 257 is always refused; 258 is refused unless the DPI ratio is exactly 1.
			if ((wFltDPIRatio != 1f && iRotateMode == 258) || iRotateMode == 257)
			{
				throw new PrinterImageException(106, 1003, "There is no function.");
			}

			// The ratio is multiplied by width scale over height scale; with both scales at 1, a
			// ratio of 1 stays 1.
			wFltDPIRatio *= sImageCommandStruct.GetWidthScale() / (float)sImageCommandStruct.GetHeightScale();

			// After this call, the width and height read back from m_CheckImageFile are the
			// converted pixel size.
			m_CheckImageFile.ConvImageToPixels(currentWidth, wFltDPIRatio);

			m_iPixelWidth = m_CheckImageFile.GetWidth();
			m_iPixelHeight = m_CheckImageFile.GetHeight();

			m_iDotWidth = m_iPixelWidth * sImageCommandStruct.GetWidthScale();
			m_iDotHeight = m_iPixelHeight * sImageCommandStruct.GetHeightScale();
			// ダブルピッチ指定、かつ、ダブルピッチ用のドット・ピッチ（180×360dpi）指定時の処理
			if (((sImageCommandStruct.GetCommandType() & 0x21) == 0x21) && ((sImageCommandStruct.GetFunctionType() & int.MinValue) != 0))
			{	// <<横拡大率 = プリンタ幅倍率(=1) * 倍幅(=2)>>
				m_iDotWidth /= 2;
				m_iDotHeight /= 2;
			}

			// A max paper height of -1 means there is no height limit. The error says the image is
			// too big when -11 asked for the natural width, and says the width is illegal
			// otherwise.
			if (m_iDotWidth > imageDataStruct.GetMaxPaperWidth() || (imageDataStruct.GetMaxPaperHeight() != -1 && m_iDotHeight > imageDataStruct.GetMaxPaperHeight()))
			{
				if (iWidth == -11)
				{
					throw new PrinterImageException(114, 206, "This image is too big.");
				}
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}
			// Colors are reduced using the color from imageDataStruct before the rows are fetched;
			// each row holds b,g,r bytes per pixel.
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), 16);
			byte[][] bPixels = m_CheckImageFile.GetPrimaryColorData();

			sImageCommandStruct.SetImageWidth(m_iPixelWidth);
			sImageCommandStruct.SetImageHeight(m_iPixelHeight);

			// 擬似BMPタイプの画像
			byte[] baImageData = null;				// 画像データ

			// BitMapFileHeader(14Bytes)とBitMapInfoHeader(40Bytes)を付加して疑似BMP画像を作成する
			// 接続するデバイスはThermalタイプなので24bitカラー固定のBMPを要求してよい
			int dataTotalSize                            = 54;
			// Each BMP row is padded to a multiple of 4 bytes. For example, width 5 gives 15
			// bytes, 15 % 4 = 3, padding 1, a 16-byte row, and a total size of 54 + 16 × height.
			int paddingSize                              = m_iPixelWidth * 3 % 4;				// BMPファイルは4バイト境界を持つ。境界以外はパディング（空白）を追加する必要がある。
			paddingSize                                  = 4 - paddingSize;

			dataTotalSize                               += (m_iPixelWidth * 3 + paddingSize) * m_iPixelHeight;

			baImageData                                  = new byte[dataTotalSize];
			// BitMapFileHeader作成
			baImageData[ 0]                              = 0x42;       // Identify the file as BitMap Data is here
			baImageData[ 1]                              = 0x4D;       // Identify the file as BitMap Data is here
			// The file size goes into bytes 2 to 5, least significant byte first, because BMP
			// headers are little-endian.
			baImageData[ 2]                              = (byte) ((dataTotalSize & 0x000000ff) >> 0);
			baImageData[ 3]                              = (byte) ((dataTotalSize & 0x0000ff00) >> 8);
			baImageData[ 4]                              = (byte) ((dataTotalSize & 0x00ff0000) >> 16);
			baImageData[ 5]                              = (byte) ((dataTotalSize & unchecked((int)0xff000000)) >> 24);
			// Pixel data starts at 0x36 = 54, right after the 14-byte file header and the 40-byte
			// info header. Header bytes that are not written stay 0 from array creation.
			baImageData[10]                              = 0x36;       // Start of bitmap data

			// BitMapInfoHeader作成
			int offset                                   = 0x0e;
			baImageData[offset]                          = 0x28;       // Bitmap header size is 40 Bytes
			//		画像幅
			offset                                      += 0x04;
			// The width is stored little-endian at offset 18 and the height the same way at 22; a
			// positive BMP height means the rows are stored bottom-up.
			baImageData[offset + 0x00]                   = (byte) (m_iPixelWidth & 0x00ff);
			baImageData[offset + 0x01]                   = (byte) ((m_iPixelWidth & 0xff00) >> 8);
			baImageData[offset + 0x02]                   = (byte) ((m_iPixelWidth & 0x00ff0000) >> 16);
			baImageData[offset + 0x03]                   = (byte) ((m_iPixelWidth & unchecked((int)0xff000000)) >> 24);
			//		画像高さ
			offset                                      += 0x04;
			baImageData[offset + 0x00]                   = (byte) (m_iPixelHeight & 0x00ff);
			baImageData[offset + 0x01]                   = (byte) ((m_iPixelHeight & 0xff00) >> 8);
			baImageData[offset + 0x02]                   = (byte) ((m_iPixelHeight & 0x00ff0000) >> 16);
			baImageData[offset + 0x03]                   = (byte) ((m_iPixelHeight & unchecked((int)0xff000000)) >> 24);

			// Plane数
			offset                                      += 0x04;
			// Offset 26 holds the plane count and offset 28 the bit count; the compression field
			// and the remaining fields stay 0.
			baImageData[offset 											]		 = 0x01;

			// bit/pixel
			offset                                      += 0x02;
			baImageData[offset + 0x00]                  = 24;

			offset                                      += 0x02;

			// 画像データを格納		b,g,rの順でPrimaryColorData[0]に1行分格納されている
			// ビットマップ形式で格納する (ヘッダ 54 バイトの直後から)
			int dataOffset                               = 54;
			// Mode 1 copies the rows byte for byte but from the last row to the first, starting
			// right after the 54-byte header.
			if (iRotateMode == 1)
			{
				for (int i = bPixels.Length - 1; i >= 0; i--)
				{
					for ( int j = 0; j < bPixels[i].Length; j++ )
					{
						baImageData[dataOffset++]        = bPixels[i][j];
					}
				}
			}
			else
			{
				for(int i = 0; i < bPixels.Length; i++)
				{
					//0x00でパディングする分をプレ計算
					int paddingCount                     = bPixels[i].Length / 3;
					// Example: a 16-byte row gives paddingCount 5 and notPaddingCount 16 - 15 = 1.
					int notPaddingCount                  = bPixels[i].Length - paddingCount * 3;

					// For that row, the start 16 - (3 + 1) = 12 is the last whole pixel. j runs
					// 12, 9, 6, 3, 0, writing pixels from right to left, each still in b,g,r
					// order.
					for(int j = bPixels[i].Length - (3 + notPaddingCount); j >= 0 ; j -= 3)
					{
						// バイトの並びを変換
						baImageData[dataOffset++]        = bPixels[i][j];
						baImageData[dataOffset++]        = bPixels[i][j + 1];
						baImageData[dataOffset++]        = bPixels[i][j + 2];
					}
					// 空白データを補充
					for(int j = 0; j < notPaddingCount; j++)
					{
						// One zero is written per leftover byte, so each output row keeps the
						// input row's length.
						baImageData[dataOffset++]        = 0x00;
					}
				}
			}

			int[] iImageSize                             = new int[4];
			iImageSize[0]                                = 112;
			iImageSize[1]                                = 1;
			iImageSize[2]                                = 1;
			iImageSize[3]                                = 368;

			int iCommandType                             = 2;
			// The pseudo-BMP bytes go to EncodeBitmap with fixed size values, 0x10 and command
			// type 2; the result is the image command.
			byte[] command                               = PrintBitmapGradationInfo.EncodeBitmap(baImageData, 0x10, iImageSize, iCommandType);

			System.IO.MemoryStream command_streem        = new System.IO.MemoryStream();
			try
			{
				// Both alignment commands are built from the same iAlignment: the set command goes
				// before the image and the reset command after it.
				byte[] tmp                               = SetAlignmentCommand(iAlignment);
				command_streem.Write(tmp, 0, tmp.Length);
				command_streem.Write(command, 0, command.Length);
				tmp                                      = ResetAlignmentCommand(iAlignment);
				command_streem.Write(tmp, 0, tmp.Length);
			}
			catch
			{
				// Any exception while writing is swallowed, so the bytes written up to that point
				// are still returned.
				command_streem.Flush();
			}
			return command_streem.ToArray();
		}
		#endregion
	}
}
