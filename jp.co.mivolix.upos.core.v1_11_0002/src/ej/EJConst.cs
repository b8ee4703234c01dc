using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_11_0002;

namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{
	/// <summary>
	/// EJConst high, draw a semi-judgment and error detection of the electronic journal of
	/// Define a VALUE and value to be used.
	/// </summary>
	public class EJConst
	{
		/// <summary>
		/// The values run from 0 to 24 and are used to tell the electronic journal error causes
		/// apart.
		/// </summary>
		public const int ERROR_FILE_NAME_ILLEGAL				= 0;
		public const int ERROR_FILE_NAME_NOT_FOUND				= 1;
		public const int ERROR_FILE_CONTENT_ERROR				= 2;
		public const int ERROR_FILE_HEADER_ERROR				= 3;
		public const int ERROR_FILE_AUTHORIZATION_ERROR			= 4;
		public const int ERROR_FILE_OPEN_ERROR					= 5;
		public const int ERROR_FILE_CREATE_ERROR				= 6;
		public const int ERROR_FILE_WRITE_ERROR					= 7;
		public const int ERROR_FILE_READ_ERROR					= 8;
		public const int ERROR_FILE_SIZE_EXCEEDED				= 9;
		public const int ERROR_MARKER_ORDER						= 10;
		public const int ERROR_MARKER_ILLEGAL_CHAR				= 11;
		public const int ERROR_MARKER_ILLEGAL_LENGTH			= 12;
		public const int ERROR_MARKER_NOT_EXIST					= 13;
		public const int ERROR_MARKER_EXISTS					= 14;
		public const int ERROR_MARKER_EMPTY						= 15;
		public const int ERROR_MARKER_LOGFILE_NOT_EXIST			= 16;
		public const int ERROR_MEDIUM_ERASE_FAIL				= 17;
		public const int ERROR_MEDIUM_FULL						= 18;
		public const int ERROR_INTERNAL							= 19;
		public const int ERROR_FILE_ILLEGAL_POSITION			= 20;
		public const int ERROR_FILE_ACCESS						= 21;
		public const int ERROR_FILE_CORRUPT_MEDIUM				= 22;
		public const int ERROR_MARKER_ILLEGAL_LOG_POS			= 23;
		public const int ERROR_MEDIUM_NOT_ENOUGH_SPACE			= 24;

		// Written from the electronic journal's files, which name these: the numbers core v1_14_0001T1's same classes
		// throw with the same messages, which are those of the list above.
		public const int ERR_EJ_FILENAME = ERROR_FILE_NAME_NOT_FOUND;
		public const int ERR_EJ_FILE_INVALID = ERROR_FILE_HEADER_ERROR;
		public const int ERR_EJ_OS_ERROR = ERROR_FILE_AUTHORIZATION_ERROR;
		public const int ERR_EJ_OPENFILE = ERROR_FILE_OPEN_ERROR;
		public const int ERR_EJ_CREATEFILE = ERROR_FILE_CREATE_ERROR;
		public const int ERR_EJ_RECORDDATA_TOO_LARGE = ERROR_FILE_SIZE_EXCEEDED;
		public const int ERR_EJ_MFULL = ERROR_MEDIUM_FULL;
		public const int ERR_EJ_OPEN = ERROR_INTERNAL;
		// The byte size of an int, which QueryFile reads and writes.
		public const int BYTE_SIZE_INT = 4;
        
    }
}
