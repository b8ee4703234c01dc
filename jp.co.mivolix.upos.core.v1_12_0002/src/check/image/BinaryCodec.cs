// Core v1_12_0002 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/check/image/BinaryCodec.cs).
using System.Drawing;
using System.Drawing.Imaging;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
	//----
	//	バイナリフォーマットのコーデッククラスの定義
	//----
	public class BinaryCodec : CommonCodec
	{
		//----
		//	コンストラクタ
		//----
		public BinaryCodec() : base()
		{
			// Format 0 is IMAGE_FORMAT_RAW. No MIME string is set because this codec overrides
			// both encode and decode and never looks up a system encoder.
			m_iFormat = 0;
		}

		//----
		//	イメージエンコード関数
		//----
		override protected byte[] EncodeImage(ImageData objImage, Bitmap objRendered, EncoderParameters objEncode)
		{
			// Raw output is the bitmap's raster bytes over its full size. Encoder parameters are
			// ignored.
			return ImageHelper.GetRasterData(objRendered, new Rectangle(Point.Empty, objRendered.Size));
		}

		//----
		//	イメージデコード関数
		//----
		override protected Bitmap DecodeImage(ImageDataStruct objImage)
		{
			Bitmap objBitmap = null;

			// Color 1 decodes to a 1-bit image; any other color value becomes 8-bit grayscale.
			if(objImage.GetColor() == 1){
				objBitmap = new Bitmap(objImage.GetWidth(), objImage.GetHeight(), PixelFormat.Format1bppIndexed);

				// Palette returns a copy, so it must be edited and then assigned back to take
				// effect.
				ColorPalette objPalette = objBitmap.Palette;
				ImageHelper.GetMonoPalette(objPalette);
				objBitmap.Palette = objPalette;
				objBitmap.SetResolution(objImage.GetXResolution(), objImage.GetYResolution());
			}
			else {
				objBitmap = new Bitmap(objImage.GetWidth(), objImage.GetHeight(), PixelFormat.Format8bppIndexed);

				objBitmap.SetResolution(objImage.GetXResolution(), objImage.GetYResolution());
				ColorPalette objPalette = objBitmap.Palette;
				ImageHelper.GetGrayscalePalette(objPalette);
				objBitmap.Palette = objPalette;
			}
			ImageHelper.DrawImage(objBitmap, new Rectangle(0, 0, objImage.GetWidth(), objImage.GetHeight()), objImage.GetData());

			return objBitmap;
		}
	}
}
