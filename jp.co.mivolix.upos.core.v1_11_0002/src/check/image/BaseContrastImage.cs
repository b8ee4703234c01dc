namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	// image contrast process interface
	//===================================================================
	public interface BaseContrastImage
	{
		/// <summary>
		/// The setting data in the configuration../   Sending to the contrast processing class File
		/// </summary>
		void  SetContrastConfig(ContrastConfigStruct objConfig);
		
		/// <summary>
		/// Implements contrast process. 
		/// </summary>
		/// <param name="objImage">  Color Image Object</param>
		/// <param name="iContrast">  Contrast</param>
		/// <returns> Contrast adjustment </returns>
		ImageData ExecuteContrast(ImageData objImage, int iContrast);
	}
}
