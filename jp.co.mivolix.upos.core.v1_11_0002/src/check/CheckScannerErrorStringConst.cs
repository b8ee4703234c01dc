/*
 * Holds fixed English message texts for check-scanner errors as public string constants, with no
 * logic of their own; callers pick one to describe why a request failed. The texts cover problems
 * with the image store, failures during a scan, device-memory errors and a refused prescan.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	/// <summary>
	/// EPSONJPOS用固有のエラーメッセージ一覧
	/// </summary>
	public class CheckScannerErrorStringConst
	{
		//エラーメッセージ
		public const string ERROR_STR_AFTER_RETRIEVE_MEMORY = "This function cannot be used after the RetrieveMemory.";
		public const string ERROR_STR_NOEXIST_IMAGE = "No image data exist.";
		/// <summary>
		/// The tag and ID texts report a duplicate key when an image is stored; the no-room text
		/// reports a full image store.
		/// </summary>
		public const string ERROR_STR_EXISTS_TAG = "The specified ImageTagData is being used already.";
		public const string ERROR_STR_EXISTS_ID = "The specified FileID is being used already.";
		public const string ERROR_STR_NOROOM = "There is not enough free space to store images.";
		/// <summary>
		/// Each text from here through the receive error describes a different way a scan can fail,
		/// ranging from no data at all to a timeout or a communication error.
		/// </summary>
		public const string ERROR_STR_SCAN_NODATA = "Could not read the image data.";
		public const string ERROR_STR_SCAN_CANCEL = "The scanning operation was canceled.";
		public const string ERROR_STR_SCAN_COVEROPEN = "The cover was opened during the scanning operation.";
		public const string ERROR_STR_SCAN_PTRERROR = "An error occurred during the scanning operation.";
		public const string ERROR_STR_SCAN_BADSIZE = "The form size is illegal.";
		public const string ERROR_STR_SCAN_INSERTION = "An error occurred during the insertion operation.";
		public const string ERROR_STR_SCAN_COMPRESS = "Failed to compress the image data.";
		public const string ERROR_STR_SCAN_FEED = "An error occurred during the paper feed operation.";
		/// <summary>
		/// These four texts refer to the device's own storage memory rather than to the image store
		/// above.
		/// </summary>
		public const string ERROR_STR_SCAN_MEMORY_SPACE = "There is not enough free space of the device storage memory.";
		public const string ERROR_STR_SCAN_MEMORY_WRITE = "Failed to write in the image to the device storage memory.";
		public const string ERROR_STR_SCAN_MEMORY_DELETE = "Failed to delete the image that is stored in the device storage memory.";
		public const string ERROR_STR_SCAN_MEMORY_READ = "Failed to read in the image from the device storage memory.";
		public const string ERROR_STR_SCAN_TIMEOUT = "Could not receive the image data within the specified time.";
		public const string ERROR_STR_SCAN_RECEIVE = "A communication error occurred during image data reception.";
		public const string ERROR_STR_PRESCAN = "Prescanning cannot be executed under the current condition.";
	}
}
