// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (008_jpcomivolixuposcorev1110002/src/check/image/BaseTrimImage.cs).
namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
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
