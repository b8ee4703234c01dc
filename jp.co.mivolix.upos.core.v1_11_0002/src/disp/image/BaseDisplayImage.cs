using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
	/// <summary>
	/// Manages registered display images by image number, from registering a file to producing a
	/// device command.
	/// </summary>
	public interface BaseDisplayImage
	{
		// Implementation of initialization in Display instance
		void InitInstance(BaseXMLDeviceInfo objDeviceInfo);
		
		// End processing in Display instance creation
		void DestroyInstance();

		// Save the working image
		void SaveWorkImage();
		
		// Clear the working image
		void ClearWorkImage();
		
		// Delete all images
		void DeleteAllBitmap();
		
		// Image data is obtained from the specified image number
		RegistrationImageStruct SearchImage(int iImageNumber);
		
		// After you delete the corresponding image (when the error)
		void DeleteBitmap(int iImageNumber);
		
		// Specify a file of the image, register
		int DisplayBitmap(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY);

		// Acquires a command to display the image
		byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight);
		
		
	}
}
