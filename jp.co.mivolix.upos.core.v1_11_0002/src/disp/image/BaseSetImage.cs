using Microsoft.PointOfService;

using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
	//
	//Image display/delete/rewrite control for displays
	//
	public interface BaseSetImage
	{
		// Implementation of initialization in Display instance
		void InitInstance(BaseXMLDeviceInfo objDeviceInfo);
		
		// End processing in Display instance creation
		void DestroyInstance();
		
		// Specify the maximum buffer size of the device
		void SetMaxBufferSize(int iSize);

		// Save the working image
		void SaveWorkImage();
		
		// Clear the working image
		void ClearWorkImage();
		
		// Update image number
		void UpdateNumber();

		// Image data is obtained from the specified image number
		RegistrationImageStruct SearchImage(int iImageNumber);
		
		// After you delete the corresponding image (when the error)
		void DeleteBitmap(int iImageNumber);
		
		// Specify a file of the image, register
		void SetBitmap(int iBitmapNumber, string strFileName, int iWidth, int iAlignmentX, int iAlignmentY);

		// Acquires a command to display the image
		byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight);

		// Acquires a command to download images
		byte[] GetDownloadCommand();
		
	}
}
