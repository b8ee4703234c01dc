namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	//===================================================================
	// image trimming process interface
	//===================================================================
	public interface BaseTrimImage
	{
		/// <summary>
		/// The setting data in the configuration../   Sending to the trimming processing class File
		/// </summary>
		void SetTrimConfig(TrimConfigStruct objConfig);

		/// <summary>
		/// Implements trimming process. 
		/// </summary>
		/// <param name="objImage">  Color Image Object</param>
		void ExecuteTrim(ImageData objImage);
	}
}
