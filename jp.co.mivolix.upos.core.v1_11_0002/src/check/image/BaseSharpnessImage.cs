namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	// image sharpen process  interface
	//===================================================================
	public interface BaseSharpnessImage
	{
		/// <summary>
		/// The setting data in the configuration../   Sending to the sharpen processing class File
		/// </summary>
		void SetSharpnessConfig(SharpnessConfigStruct objConfig);

		/// <summary>
		/// Implement the shapnessing process. 
		/// </summary>
		/// <param name="objImage">  Color Image Object</param>
		/// <param name="iColor">     Color</param>
		/// <returns> Sharpness completion of the image object
		/// </returns>
		ImageData ExecuteShapness(ImageData objImage, int iColor);
	}
}
