/*
 * Encodes and decodes TIFF images through GDI+, editing the file's first image file directory when
 * the image's GetColor() returns 1. On encode, such an image is saved once and, if its
 * PhotometricInterpretation value is 1, that value is changed to 0. The bytes are then reloaded
 * and saved again with the prepared compression parameter. On decode, a color-1 image whose tag
 * holds 0 is re-saved uncompressed, the tag is set to 1 and the listed strip bytes are inverted,
 * after which the base decoder runs and a white-then-black palette is applied. GetInteger reads
 * every header and entry field in the file's byte order.
 */
using jp.co.mivolix.upos.core.v1_12_0002;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	/// <summary>
	/// Tiffファイル変換クラス
	/// </summary>
	public class TiffCodec : CommonCodec
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public TiffCodec()
		{
			// The MIME type selects the GDI+ TIFF encoder in both EncodeImage and DecodeImage.
			this.m_strFormatString = "image/tiff";
			this.m_iFormat = 2;
		}

		/// <summary>
		/// 画像からバイト配列
		/// </summary>
		/// <param name="objImage"></param>
		/// <param name="objRendered"></param>
		/// <param name="objEncode"></param>
		/// <returns></returns>
		protected override byte[] EncodeImage(ImageData objImage, Bitmap objRendered, EncoderParameters objEncode){
			MemoryStream objResult = new MemoryStream();
			ImageCodecInfo objImageCodec = null;

			foreach(ImageCodecInfo objCodec in ImageCodecInfo.GetImageEncoders()){
				if(objCodec.MimeType.Equals(this.m_strFormatString)){
					objImageCodec = objCodec;
					break;
				}
			}

			if (objImage.GetColor() == 1){
				try
				{
					// This first save uses no encoder parameters, and an exception from it is
					// swallowed.
					objRendered.Save(objResult, objImageCodec, null);
				}
				catch
				{
				}
				
				byte[] abyResult = objResult.ToArray();

				// エンディアン判定
				bool bLittleEndian = false;
				// TIFF files begin with "II" for little-endian or "MM" for big-endian; anything
				// other than "II" is read as big-endian.
				if(abyResult[0] == 0x49 && abyResult[1] == 0x49){
					bLittleEndian = true;
				}

				// オフセット取得
				int iOffset = 0;
				// Bytes 4 to 7 hold the first IFD's offset, and +2 skips its entry count: a header
				// with 08 00 00 00 gives 8 + 2 = 10, the first entry.
				iOffset = this.GetInteger(abyResult, 4, 4, bLittleEndian) + 2;

				// タグ
				int iTag = -1;

				// データ種別
				int iType = -1;

				// データ数
				int iCount = 0;

				// データ有無判定用
				int iData = 0;

				for(; iOffset < abyResult.Length; iOffset++){

					// IFDファイル終了確認
					// サイズ超え
					if(iOffset + 7 >= abyResult.Length){
						break;
					}

					// タグ
					iTag = this.GetInteger(abyResult, iOffset, 2, bLittleEndian);

					// データ種別
					iType = this.GetInteger(abyResult, iOffset + 2, 2, bLittleEndian);

					// データ数
					iCount = this.GetInteger(abyResult, iOffset + 4, 4, bLittleEndian);

					// IFDファイルエントリ判定	
					if(iTag != 0x0106){
						// 値が直接入る場合
						if(iType == 2 || iTag == 0x0111 || iTag == 0x0117){
							iCount = 1;
						}

						// With the loop's increment this advances 8 + 4 × count bytes; count 1
						// gives 12, so the entry at 10 is followed by the one at 22.
						iOffset += 7 + iCount * 4;
					}
					else{
						// PhotometricInterpretationの値
						iData = this.GetInteger(abyResult, iOffset + 8, 4, bLittleEndian);

						// PhotometricInterpretationが正しい値と異なる場合
						if(iData != 0x00000001){
				
							break;
						}

						// PhotometricInterpretationを値を書き換える
						if(bLittleEndian){
							// Clearing the byte that GetInteger treats as lowest turns 1
							// (BlackIsZero) into 0 (WhiteIsZero) without touching pixel data.
							abyResult[iOffset + 8 ] = 0x00;
						}
						else{
							abyResult[iOffset + 11] = 0x00;
						}
		
						break;
					}
				}
				
				// The edited bytes are reloaded and given the rendered image's resolution before
				// the second save applies objEncode.
				MemoryStream objDecode = new MemoryStream(abyResult);
				Bitmap objBitmap = new Bitmap( objDecode );

				objBitmap.SetResolution( objRendered.HorizontalResolution, objRendered.VerticalResolution );

				objResult = new MemoryStream();

				try
				{
					objBitmap.Save(objResult, objImageCodec, objEncode);
				}
				catch
				{
					throw;
				}
				
			}
			else{
				try
				{
					objRendered.Save(objResult, objImageCodec, objEncode);
				}
				catch
				{
					throw;
				}
			}
			return objResult.ToArray();
		}

		/// <summary>
		/// TIFF変換のパラメータを作成
		/// </summary>
		/// <param name="objImage"></param>
		/// <returns></returns>
		protected override EncoderParameters CreateEncodeParam(ImageData objImage){
			// One parameter slot: Compression 4 is EncoderValue.CompressionCCITT4 for GetColor()
			// 1, and 6 is CompressionNone otherwise.
			EncoderParameters objEncode = new EncoderParameters(1);

			if(objImage.GetColor() == 1){
				try
				{
					objEncode.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, 4L);
				}
				catch
				{
				}
			}
			else{
				try
				{
					objEncode.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, 6L);
				}
				catch
				{
				}
			}

			return objEncode;
		}

		/// <summary>
		/// バイト配列から画像
		/// </summary>
		/// <param name="objImage"></param>
		/// <returns></returns>
		protected override Bitmap DecodeImage(ImageDataStruct objImage){
			Bitmap objDecodeBmp = null;

			if (objImage.GetColor() == 1){
				
				// This scan mirrors EncodeImage's, but it only records whether
				// PhotometricInterpretation is 0, which sets bFlag.
				byte[] abyData = objImage.GetData();

				// エンディアン判定
				bool bLittleEndian = false;
				if(abyData[0] == 0x49 && abyData[1] == 0x49){
					bLittleEndian = true;
				}

				// オフセット取得
				int iOffset = 0;
				iOffset = this.GetInteger(abyData, 4, 4, bLittleEndian) + 2;

				// タグ
				int iTag = -1;

				// データ種別
				int iType = -1;

				// データ数
				int iCount = 0;

				// データ有無判定用
				int iData = 0;

				// PhotometricInterpretationの値あり/なし
				bool bFlag = false;

				for(; iOffset < abyData.Length; iOffset++){

					// IFDファイル終了確認
					// サイズ超え
					if(iOffset + 7 >= abyData.Length){
						break;
					}

					// タグ
					iTag = this.GetInteger(abyData, iOffset, 2, bLittleEndian);

					// データ種別
					iType = this.GetInteger(abyData, iOffset + 2, 2, bLittleEndian);

					// データ数
					iCount = this.GetInteger(abyData, iOffset + 4, 4, bLittleEndian);

					// IFDファイルエントリ判定	
					if(iTag != 0x0106){
						// 値が直接入る場合
						if(iType == 2 || iTag == 0x0111 || iTag == 0x0117){
							iCount = 1;
						}

						iOffset += 7 + iCount * 4;
					}
					else{
						// PhotometricInterpretationの値
						iData = this.GetInteger(abyData, iOffset + 8, 4, bLittleEndian);

						// PhotometricInterpretationが正しい値と異なる場合
						if(iData != 0x00000000){
				
							break;
						}

						bFlag = true;

						break;
					}
				}
				
				// PhotometricInterpretationの値あり
				if(bFlag){

					// Re-saving with Compression 6 (none) leaves the strips in abyTempResult as
					// raw pixel bytes that can be inverted in place.
					MemoryStream objTempStream = new MemoryStream(abyData);
					objDecodeBmp = new Bitmap( objTempStream );

					objTempStream = new MemoryStream();

					EncoderParameters objTempEncode = new EncoderParameters(1);
					objTempEncode.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Compression, 6L);

					ImageCodecInfo objImageCodec = null;

					foreach(ImageCodecInfo objCodec in ImageCodecInfo.GetImageEncoders()){
						if(objCodec.MimeType.Equals(this.m_strFormatString)){
							objImageCodec = objCodec;
							break;
						}
					}

					objDecodeBmp.Save(objTempStream, objImageCodec, objTempEncode);
					
					byte[] abyTempResult = objTempStream.ToArray();

					// エンディアン判定
					bLittleEndian = false;
					if(abyTempResult[0] == 0x49 && abyTempResult[1] == 0x49){
						bLittleEndian = true;
					}

					// オフセット取得
					iOffset = this.GetInteger(abyTempResult, 4, 4, bLittleEndian);

					int iEntry = this.GetInteger(abyTempResult, iOffset, 2, bLittleEndian);

					int iIndex = 0;

					int[] aiStripOffset = null;
					int[] aiStripSize = null;

					for(int iLoop = (iOffset + 2); iLoop < abyTempResult.Length; iLoop++){

						if(iIndex >= iEntry || iLoop + 7 >= abyTempResult.Length){
							break;
						}

						// タグ
						iTag = this.GetInteger(abyTempResult, iLoop, 2, bLittleEndian);

						// データ種別
						iType = this.GetInteger(abyTempResult, iLoop + 2, 2, bLittleEndian);

						// データ数
						iCount = this.GetInteger(abyTempResult, iLoop + 4, 4, bLittleEndian);

						if(iType == 2){
							iCount = 1;
						}

						if(iTag == 0x0111){

							// For one strip the value field is the offset itself; for more it
							// points to an array of 4-byte values, so count 3 reads three values
							// from that pointer.
							iOffset = this.GetInteger(abyTempResult, iLoop + 8, 4, bLittleEndian);
							
							aiStripOffset = new int[iCount];

							if(iCount == 1 ){
								aiStripOffset[0] = iOffset;
							}
							else{
								for(int iOffsetCnt = 0; iOffsetCnt < iCount; iOffsetCnt++){
									aiStripOffset[iOffsetCnt] = this.GetInteger(abyTempResult, iOffset, 4, bLittleEndian);
									iOffset += 4;
								}
							}
							// Resetting count to 1 gives a 12-byte step, because the array lies
							// outside the entry.
							iCount = 1;
						}

						if(iTag == 0x0117){

							iOffset = this.GetInteger(abyTempResult, iLoop + 8, 4, bLittleEndian);

							aiStripSize = new int[iCount];

							if(iCount == 1 ){
								aiStripSize[0] = iOffset;
							}
							else{
								for(int iSizeCnt = 0; iSizeCnt < iCount; iSizeCnt++){
									aiStripSize[iSizeCnt] = this.GetInteger(abyTempResult, iOffset, 4, bLittleEndian);
									iOffset += 4;
								}
							}
							iCount = 1;
						}

						if (iTag == 0x0106){
							if(bLittleEndian){
								// Sets the interpretation to 1 (BlackIsZero) at the same byte
								// EncodeImage clears.
								abyTempResult[iLoop + 8 ] = 0x01;
							}
							else{
								abyTempResult[iLoop + 11] = 0x01;
							}
						}

						iLoop += 7 + iCount * 4;
						iIndex ++;
					}

					int iColor = 0;
					int iAddress = 0;

					for (int i = 0; i < aiStripOffset.Length; i++) {
						iAddress = aiStripOffset[i];
						for (int j = 0; j < aiStripSize[i]; j++) {
							// ~ on a byte yields a negative int, so 0x0F gives -16, and -16 & 0xff
							// is 0xF0; inverting every bit keeps the image's look after the
							// interpretation flips from 0 to 1.
							iColor = System.Convert.ToInt32(~abyTempResult[iAddress + j]);
							abyTempResult[iAddress + j] = System.Convert.ToByte(iColor & 0xff);
						}
					}
					// The rewritten file replaces the image data, so base.DecodeImage below
					// decodes the edited bytes, and the bitmap built above is replaced.
					objImage.SetData(abyTempResult);

				}
			}

			// Runs for every image, whether or not its bytes were edited.
			objDecodeBmp = base.DecodeImage(objImage);

			if (objImage.GetColor() == 1){
				ColorPalette objPalette = objDecodeBmp.Palette;
				// For GetColor() 1 the palette maps index 0 to white and index 1 to black.
				objPalette.Entries[0] = Color.FromArgb(255,255,255);
				objPalette.Entries[1] = Color.FromArgb(0,0,0);

				objDecodeBmp.Palette = objPalette;
			}

			return objDecodeBmp;
		}

		/// <summary>
		/// エンディアンを考慮して整数取得
		/// </summary>
		/// <param name="abyData"></param>
		/// <param name="iOffset"></param>
		/// <param name="iLength"></param>
		/// <param name="bLittleEndian"></param>
		/// <returns></returns>
		protected virtual int GetInteger(byte[] abyData, int iOffset, int iLength, bool bLittleEndian){
			// Little-endian places byte i at bits 8i, while big-endian shifts the earlier bytes
			// up; 08 00 00 00 little-endian and 00 00 00 08 big-endian both give 8.
			int iResult = 0;

			// 整数取得
			for(int iLoop = 0; iLoop < iLength; iLoop++){
				if(bLittleEndian){
					iResult |= (abyData[iOffset + iLoop] & 0xff) << (iLoop * 8);
				}
				else{
					iResult <<= 8;
					iResult |= abyData[iOffset + iLoop] & 0xff;
				}
			}

			return iResult;
		}
	}
}
