/*
 * Maps an integer image format code to a codec: 0 binary, 1 BMP, 2 TIFF, 3 JPEG. The encoder and
 * decoder factories share this mapping, and each codec class serves as both an encoder and a
 * decoder.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	public class ImageCodec:CommonComponent
	{
		public ImageCodec(ImageComponentFactory objFactory) : base(objFactory)
		{
		}
		
		public virtual BaseImageEncoder CreateImageEncoder(int iFormat)
		{
			// Stays null when no case matches, so any code other than 0 to 3 returns null rather
			// than throwing.
			BaseImageEncoder objCodec = null;
			switch (iFormat)
			{
				
				case 0: 
					objCodec = new BinaryCodec();
					break;
				
				case 3: 
					objCodec = new JpegCodec();
					break;
				
				case 2: 
					objCodec = new TiffCodec();
					break;
				
				case 1: 
					objCodec = new BmpCodec();
					break;
				}
			return objCodec;
		}
		
		public virtual BaseImageDecoder CreateImageDecoder(int iFormat)
		{
			// Same mapping as CreateImageEncoder, and an unknown code likewise returns null.
			BaseImageDecoder objDecoder = null;
			switch (iFormat)
			{
				
				case 0: 
					objDecoder = new BinaryCodec();
					break;
				
				case 3: 
					objDecoder = new JpegCodec();
					break;
				
				case 2: 
					objDecoder = new TiffCodec();
					break;
				
				case 1: 
					objDecoder = new BmpCodec();
					break;
				}
			return objDecoder;
		}
	}
}
