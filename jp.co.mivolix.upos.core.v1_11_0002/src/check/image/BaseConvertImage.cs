namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	// image data Binarization process interface
	//===================================================================
	public interface BaseConvertImage
	{
		/// <summary>
		/// The setting data in the configuration../   Sending to the binarization processing class File
		/// </summary>
		void SetImageConfig(ImageConfigStruct objConfig);

		/// <summary>
		/// Implements binarization process. 
		/// </summary>
		/// <param name="objImage">  Color Image Object</param>
		/// <param name="iColor">     Color</param>
		/// <returns>  Binarization process completion of the image object</returns>
		ImageData ExecuteConvert(ImageData objImage, int iColor);
	}
}
