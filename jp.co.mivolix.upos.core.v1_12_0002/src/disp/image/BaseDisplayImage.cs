using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{

	/// <summary>
	/// Interface for registering bitmap images on a customer display and building the commands that
	/// show them.
	/// </summary>
	public interface BaseDisplayImage
	{
		//--------------------------------------------------------
		// public API (functions called by the DisplayImage class)
		//--------------------------------------------------------
		/// <summary>
		/// Initializes the instances.
		/// </summary>
		void InitInstance(BaseXMLDeviceInfo objDeviceInfo);

		/// <summary>
		/// Destroys the instances.
		/// </summary>
		void DestroyInstance();

		/// <summary>
		/// Saves the work image.
		/// </summary>
		void SaveWorkImage();

		/// <summary>
		/// Clears the work image.
		/// </summary>
		void ClearWorkImage();

		/// <summary>
		/// Deletes all of the registered Bitmap files. 
		/// </summary>
		void DeleteAllBitmap();

		/// <summary>
		/// Searches the image(bitmap) for a number (index number of registered in a array).
		/// </summary>
		RegistrationImageStruct SearchImage(int iImageNumber);

		/// <summary>
		/// Specifies a previously registered image number and deletes it.
		/// </summary>
		void DeleteBitmap(int iImageNumber);

		/// <summary>
		/// Specify the image number and register the bitmapped file.
		/// </summary>
		int DisplayBitmap(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY);

		/// <summary>
		/// Get the Display command.
		/// </summary>
		byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight);
	}
}
