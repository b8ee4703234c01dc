// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/check/image/BaseImageDecoder.cs).
using System.Drawing;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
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
