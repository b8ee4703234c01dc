/*
 * Fixed English message texts that the check-scanning code can attach to its errors. Nothing here
 * is computed, so every member is a compile-time constant string. The first group covers
 * image-memory problems such as a tag or file id already in use, missing images and lack of room.
 * The second group, going by the trailing comments, pairs one text with each scan failure reason.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.check
{
	
	public class CheckScannerErrorStringConst
	{
		/// <summary>
		/// These are const, so callers in other assemblies embed the text when they are built, and
		/// changing a message needs those callers rebuilt.
		/// </summary>
		public const string ERROR_STR_AFTER_RETRIEVE_MEMORY = "This function cannot be used after the RetrieveMemory.";
		public const string ERROR_STR_NOEXIST_IMAGE = "No image data exist.";
		public const string ERROR_STR_EXISTS_TAG = "The specified ImageTagData is being used already.";
		public const string ERROR_STR_EXISTS_ID = "The specified FileID is being used already.";
		public const string ERROR_STR_NOROOM = "There is not enough free space to store images.";
		

		//Reason constant of CheckScnException
		public const string ERROR_STR_SCAN_NODATA = "Could not read the image data."; //SCAN_NODATA	
		public const string ERROR_STR_SCAN_CANCEL = "The scanning operation was canceled."; //SCAN_CANCEL,	
		public const string ERROR_STR_SCAN_COVEROPEN = "The cover was opened during the scanning operation."; //SCAN_COVEROPEN,	
		public const string ERROR_STR_SCAN_PTRERROR = "An error occurred during the scanning operation."; //SCAN_PTRERROR,	
		public const string ERROR_STR_SCAN_BADSIZE = "The form size is illegal."; //SCAN_BADSIZE,	
		public const string ERROR_STR_SCAN_INSERTION = "An error occurred during the insertion operation."; //SCAN_INSERTION,	
		public const string ERROR_STR_SCAN_COMPRESS = "Failed to compress the image data."; //SCAN_COMPRESS, 	
		public const string ERROR_STR_SCAN_FEED = "An error occurred during the paper feed operation."; //SCAN_FEED,
		public const string ERROR_STR_SCAN_MEMORY_SPACE = "There is not enough free space of the device storage memory."; //SCAN_MEMORY_SPACE,
		public const string ERROR_STR_SCAN_MEMORY_WRITE = "Failed to write in the image to the device storage memory."; //SCAN_MEMORY_WRITE,
		public const string ERROR_STR_SCAN_MEMORY_DELETE = "Failed to delete the image that is stored in the device storage memory."; //SCAN_MEMORY_DELETE,
		public const string ERROR_STR_SCAN_MEMORY_READ = "Failed to read in the image from the device storage memory."; //SCAN_MEMORY_READ,
		public const string ERROR_STR_SCAN_TIMEOUT = "Could not receive the image data within the specified time."; //SCAN_TIMEOUT, 
		public const string ERROR_STR_SCAN_RECEIVE = "A communication error occurred during image data reception."; //SCAN_RECEIVE
		/// <summary>
		/// The prescan text sits with the scan reasons but has no SCAN_ prefix, which matches the
		/// PRESCAN name in its trailing comment.
		/// </summary>
		public const string ERROR_STR_PRESCAN = "Prescanning cannot be executed under the current condition."; //PRESCAN
	}
}
