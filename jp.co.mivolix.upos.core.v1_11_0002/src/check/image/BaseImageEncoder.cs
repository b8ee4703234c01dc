namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	//  image encoder interface
	//===================================================================
	public interface BaseImageEncoder
	{
		/// <summary>
		/// Implement the encoding of the image data. 
		/// </summary>
		/// <param name="objImage"> The image object</param>
		/// <param name="iXResolution">X resolution</param>
		/// <param name="iYResolution">Y Resolution</param>
		/// <returns>
		///          Encoding is completed the image data</returns>
		ImageDataStruct Encode(ImageData objImage, int iXResolution, int iYResolution);
		/// <summary>
		/// An overload with no resolution arguments; the resolution it uses is up to the
		/// implementation.
		/// </summary>
		ImageDataStruct Encode(ImageData objImage);
	}
}
