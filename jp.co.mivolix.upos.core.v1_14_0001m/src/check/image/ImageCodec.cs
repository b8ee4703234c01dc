/*
 * Maps format codes to codec objects, building a new one on each call, so a codec's lock only
 * serializes callers that share one instance. Unrecognized codes return null.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//--***--
	//	イメージコーデッククラスの定義
	//--***--
	public class ImageCodec : CommonComponent
	{
		//--***--
		//	コンストラクタ
		//--***--
		public ImageCodec(ImageComponentFactory objFactory) : base(objFactory)
		{
		}

		//--***--
		//	メンバメソッド
		//--***--
		public virtual BaseImageEncoder CreateImageEncoder(int iFormat)
		{
			BaseImageEncoder objEncoder = null;
			switch (iFormat) {
				case ImageConst.IMAGE_FORMAT_RAW:
					// BinaryCodec and BmpCodec each implement both directions, so the same classes
					// appear in both switches.
					objEncoder = new BinaryCodec();
					break;

				case ImageConst.IMAGE_FORMAT_JPEG:
					objEncoder = new JpegCodec();
					break;

				case ImageConst.IMAGE_FORMAT_TIFF:
					objEncoder = new TiffCodec();
					break;


				case ImageConst.IMAGE_FORMAT_BMP:
					objEncoder = new BmpCodec();
					break;
			}

			return objEncoder;
		}

		public virtual BaseImageDecoder CreateImageDecoder(int iFormat)
		{
			// This must accept the same codes as CreateImageEncoder so that encoded data can be
			// decoded again.
			BaseImageDecoder objDecoder = null;
			switch (iFormat) {
				case ImageConst.IMAGE_FORMAT_RAW:
					objDecoder = new BinaryCodec();
					break;

				case ImageConst.IMAGE_FORMAT_JPEG:
					objDecoder = new JpegCodec();
					break;

				case ImageConst.IMAGE_FORMAT_TIFF:
					objDecoder = new TiffCodec();
					break;

				case ImageConst.IMAGE_FORMAT_BMP:
					objDecoder = new BmpCodec();
					break;
			}

			return objDecoder;
		}
	}
}
