using System.Drawing;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	//  image decoder interface
	//===================================================================
	public interface BaseImageDecoder
	{
		/// <summary>
		/// Implement the decoding of the image data. 
		/// </summary>
		/// <returns>
		///          Decoding is completed the image object</returns>
		Bitmap Decode(ImageDataStruct objImage);
	}
}
