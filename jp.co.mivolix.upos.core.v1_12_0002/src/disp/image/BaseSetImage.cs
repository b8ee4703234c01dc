using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	/// <summary>
	/// Interface for registering display images and building both download and display commands;
	/// unlike BaseDisplayImage, the caller chooses the bitmap number and the buffer size limit.
	/// </summary>
	public interface BaseSetImage
	{
		/// <summary>
		/// Initializes the instance. 
		/// </summary>
		void InitInstance(BaseXMLDeviceInfo objDeviceInfo);

		/// <summary>
		/// Deletes the instance.
		/// </summary>
		void DestroyInstance();

		/// <summary>
		/// Sets a maximum buffer size.
		/// </summary>
		void SetMaxBufferSize(int iSize);

		/// <summary>
		/// Saves the work image.
		/// </summary>
		void SaveWorkImage();

		/// <summary>
		/// Clears the work image.
		/// </summary>
		void ClearWorkImage();

		/// <summary>
		/// Updates the downloaded image number.
		/// </summary>
		void UpdateNumber();

		/// <summary>
		/// Searches the bitmap for the specified image number (index number of registered in the array).
		/// </summary>
		RegistrationImageStruct SearchImage(int iImageNumber); 

		/// <summary>
		/// Searches the already registered image number and deletes it.
		/// </summary>
		void DeleteBitmap(int iImageNumber); 

		/// <summary>
		/// Specifies an image number and registers the bitmapped file.
		/// </summary>
		void SetBitmap(int iBitmapNumber, string strFileName, int iWidth, int iAlignmentX, int iAlignmentY); 

		/// <summary>
		/// Gets the display command.
		/// </summary>
		byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight); 

		/// <summary>
		/// Gets the downloading command.
		/// </summary>
		byte[] GetDownloadCommand();
	}
}
