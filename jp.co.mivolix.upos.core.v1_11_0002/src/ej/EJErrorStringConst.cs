namespace jp.co.mivolix.upos.core.v1_11_0002.ej {
	/// <summary>
	/// <p> Electronic Journal Constant Values Description</p>
	/// <p>Details about the different Error Strings to be set in the OPOSException.</p>
	/// </summary>
	/// <since> Common-V1.0.0</since>
	public class EJErrorStringConst {

		/// <summary>
		/// <p> File name is invalid</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_NAME_ILLEGAL = "File name contains invalid characters";

		/// <summary>
		/// <p> File Not Found</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_NAME_NOT_FOUND = "File name not found";

		/// <summary>
		/// <p> Error parsing the Header of Marker File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_MARKER_HEADER_ERROR = "Error verifying marker file header";

		/// <summary>
		/// <p> Error parsing the Contents of Marker File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_MARKER_CONTENT_ERROR = "Error parsing marker file content";

		/// <summary>
		/// <p> Error parsing the Header of Query File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_QUERY_HEADER_ERROR = "Error verifying query file header";

		/// <summary>
		/// <p> Error parsing the Contents of Query File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_QUERY_CONTENT_ERROR = "Error parsing query file content";

		/// <summary>
		/// <p> Error parsing the Header of Transaction File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_BINARY_HEADER_ERROR = "Error verifying log image file header";

		/// <summary>
		/// <p> Error parsing the Contents of Transaction File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_BINARY_CONTENT_ERROR = "Error parsing log image file content";

		/// <summary>
		/// <p> File Access Exceptions</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_AUTHORIZATION_ERROR = "File access error";

		/// <summary>
		/// <p> File Open Exceptions</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_OPEN_ERROR = "Error opening a file";

		/// <summary>
		/// <p> File Create Exceptions</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_CREATE_ERROR = "Error creating a file";

		/// <summary>
		/// <p> File Write Exceptions</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_WRITE_ERROR = "Error writing to file";

		/// <summary>
		/// <p> File Read Exceptions</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_READ_ERROR = "Error reading from a file";

		/// <summary>
		/// <p> File Size exceeds the maximum allowed value</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_SIZE_EXCEEDED_ERROR = "The size of this transaction exceeds the file size limit. Increase file size limit and try again.";

		/// <summary>
		/// <p> Invalid File Pointer position</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_ILLEGAL_POSITION_ERROR = "The file position is illegal";

		/// <summary>
		/// <p> File could not be accessed</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_ACCESS_ERROR = "The file cannot be accessed";

		/// <summary>
		/// <p> Marker Strings are not in the specified order that they exist in the file</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_ORDER_ERROR = "File Markers are not in the correct order";

		/// <summary>
		/// <p> Duplicate Marker Strings exist</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_IDENTICAL_ERROR = "The two markers have identical text";

		/// <summary>
		/// <p> Illegal Characters detected in the Markers</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_ILLEGAL_CHAR_ERROR = "Illegal characters are used for Marker";

		/// <summary>
		/// <p> Illegal Length for Marker Strings detected</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_ILLEGAL_LENGTH_ERROR = "Illegal length of the characters are used";

		/// <summary>
		/// <p> Transaction Markers (Points to Transaction in the Transaction File) is either 0 or has exceeded the limit</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_ILLEGAL_LOG_POS_ERROR = "Illegal Log Number and/or position";

		/// <summary>
		/// <p> Marker String does not exist in the Marker File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_NOT_EXIST_ERROR = "One of the Marker Strings does not exist";

		/// <summary>
		/// <p> Marker String already exists in the Marker File</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_EXISTS_ERROR = "One of the Marker Strings already exists";

		/// <summary>
		/// <p> Empty Markers</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_EMPTY_ERROR = "One of the Markers contains empty string";

		/// <summary>
		/// <p> Transaction File that user is trying to access, does not exist</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MARKER_LOGFILE_NOT_EXIST_ERROR = "The log image file does not exist";

		/// <summary>
		/// <p> Transaction File cannot be erased</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MEDIUM_ERASE_FAIL_ERROR = "Fail to erase medium";

		/// <summary>
		/// <p> Transaction File cannot be written to as the file size has been reached.</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MEDIUM_FULL_ERROR = "The medium is full";

		/// <summary>
		/// <p> Transactions are not available for querying, or similar operation is already in Progress</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MEDIUM_NOT_READY = "The medium is not ready";

		/// <summary>
		/// <p> the medium still have fragments free even it is full</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string MEDIUM_NOT_ENOUGH_SPACE = "There is not enough space in the medium to continue this operation";

		/// <summary>
		/// <p> Transaction File is not valid (Marker File is valid)</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string FILE_CORRUPT_DATA_ERROR = "Corrupt file data";

		/// <summary>
		/// <p> POSPrinter is printing, cannot proceed with EJ printing</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string STATE_POSPRINTER_PRINTING_ERROR = "PosPrinter is Printing";

		/// <summary>
		/// <p> Erase Medium is in Progress</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string STATE_ERASING_MEDIUM_ERROR = "Erase Medium is in Process";

		/// <summary>
		/// <p> EJ Printing is already in Progress</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string STATE_EJPRINTING_ERROR = "EJ Printing is in Progress";

		/// <summary>
		/// <p> Query is already in Progress</p>
		/// </summary>
		/// <since> Common-V1.0.0</since>
		public const string STATE_QUERYING_ERROR = "Storage Medium is in use";
	}
}
