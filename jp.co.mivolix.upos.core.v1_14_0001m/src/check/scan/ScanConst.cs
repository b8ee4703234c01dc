using System;
namespace jp.co.mivolix.upos.core.v1_14_0001m.check.scan
{
	/// <summary>
	/// Shared codes for scan kind, side, colour, format, results, responses, packet types and sheet
	/// selection. Values are repeated across groups, so a code only has meaning within its own
	/// group.
	/// </summary>
	public class ScanConst
	{
		
		//Kind
		//
		//Scanning I the kind Kind
		//
		public const int CHECK_IO_TYPE_IMAGE_CHECK = 1;
		public const int CHECK_IO_TYPE_IMAGE_CARD = 2;
		public const int CHECK_IO_TYPE_IMAGE_MEMORY = 3;
		
		//
		//Surface Side
		//
		//Scanning I the surface Side
		//
		public const int CHECK_IO_SIDE_UNKNOWN = 0;
		public const int CHECK_IO_SIDE_OBVERSE = 1;
		public const int CHECK_IO_SIDE_REVERSE = 2;
		
		//
		// Color
		//
		//Scanning I Color
		//
		public const int CHECK_COLOR_UNKNOWN = 0;
		public const int CHECK_COLOR_MONO = 1;
		public const int CHECK_COLOR_GRAYSCALE = 2;
		
		// Format
		//
		//Scanning I Format
		//
		public const int CHECK_FORMAT_UNKNOWN = 0;
		public const int CHECK_FORMAT_NONE = 1;
		public const int CHECK_FORMAT_BMP = 2;
		public const int CHECK_FORMAT_TIFF = 3;
		public const int CHECK_FORMAT_JPEG = 4;
		
		//Normal
		// Error List both the normal&errors
		//
		// Actual error code
		//
		// Scanning normal
		//
		public const int CHECK_PROCESS_END = 0x00;
		
		//
		//When paper insertion missing ULTRA_NOPAPER
		//
		public const int CHECK_ERROR_NODATA = 0x01;
		//
		//Cancellation end by the CANCEL cancellation of processing.
		//
		public const int CHECK_ERROR_CANCEL = 0x02;
		//
		//When cover 
		//
		public const int CHECK_ERROR_COVEROPEN = 0x03;
		//
		// Org posision error: Document position alignment
		//
		public const int CHECK_ERROR_PTRERROR = 0x04;
		//
		//The size with CHECK_ERROR_BADSIZE can not be read.
		//
		public const int CHECK_ERROR_BADSIZE = 0x05;
		//
		//CHECK_ERROR_INSERTION The document transportation jam who is scanning though 
		//was performed 
		//
		public const int CHECK_ERROR_INSERTION = 0x06;
		//
		//The data compression error of CHECK_ERROR_COMPRESS does 
		//
		public const int CHECK_ERROR_COMPRESS = 0x07;
		//
		//CHECK_ERROR_FEED Feeding had trouble paper.
		//
		public const int CHECK_ERROR_FEED = 0x08;
		//
		//CHECK_ERROR_PROCESS_CANCELED It is the error which used the superscription 
		//from a customer once to the onCheckComplete.
		//
		public const int CHECK_ERROR_PROCESS_CANCELED = - 1;
		//
		//when also becoming insufficient excess though CHECK_ERROR_MEMORY_SPACE has 
		//fixed memory capacity assigned, and is
		//
		public const int CHECK_ERROR_MEMORY_SPACE = 0x09;
		//
		//if CHECK_ERROR_MEMORY_WRITE can not store card data anyway in the case of 
		//processing a 
		//
		public const int CHECK_ERROR_MEMORY_WRITE = 0x0A;
		//
		//when also a CHECK_ERROR_MEMORY_DELETE is impossible to delete card data anyway 
		//which you was beforehand saved
		//
		public const int CHECK_ERROR_MEMORY_DELETE = 0x0B;
		//
		//when also a CHECK_ERROR_MEMORY_READ cannot load card data anyway which you was 
		//beforehand saved
		//
		public const int CHECK_ERROR_MEMORY_READ = 0x0C;
		//
		//CHECK_ERROR_TIMEOUT The case where a communication time-out error occurs during 
		//the scanning operation
		//
		public const int CHECK_ERROR_TIMEOUT = 0x65;
		//
		//CHECK_ERROR_RECEIVE The case where reception data contradicts the specification 
		//during the scanning operation.
		//
		public const int CHECK_ERROR_RECEIVE = 0x66;
		
		//
		// Still, a set which can obtain a result is missing in the with 
		//CHECK_ERROR_RESPONSE_ERROR background by communication error. 
		// Since there is the proof is,
		//
		public const int CHECK_EXCEPTION_TIMEOUT = 0xC9;
		//
		//CHECK_EXCEPTION_INVALID_MODE -- Of the function of the same kind, although it 
		//is processing in the other function, the processing was demanded
		//
		public const int CHECK_EXCEPTION_INVALID_MODE = 0xCA;
		//
		//CHECK_EXCEPTION_RESPONSE_ERROR A response error occurred
		//
		public const int CHECK_EXCEPTION_RESPONSE_ERROR = 0xCB;
		//
		//CHECK_EXCEPTION_POWER_OFF When the power supply of the scanner was turned off
		//
		public const int CHECK_EXCEPTION_POWER_OFF = 0xCC;
		//
		//CHECK_EXCEPTION_NOT_INSERT Although I wait for other insertions and something 
		//is demanded after the connection error
		//
		public const int CHECK_EXCEPTION_NOT_INSERT = 0xCD;
		//
		//CHECK_EXCEPTION_INNER_COMM The error in the internal communication processing
		//
		public const int CHECK_EXCEPTION_INNER_COMM = 0x12D;
		//
		//CHECK_EXCEPTION_INNER_STATE The error in the internal state
		//
		public const int CHECK_EXCEPTION_INNER_STATE = 0x12E;
		
		
		//Response
		//
		// Response of the error response Error response
		//
		//I stop.
		//
		public const int CHECK_ERROR_RESPONSE_CANCEL = 0x01;
		//I continue.
		//
		public const int CHECK_ERROR_RESPONSE_CONTINUE = 0x02;
		//I challenge again.
		//
		public const int CHECK_ERROR_RESPONSE_RETRY = 0x03;
		//
		//Confirmation of packet judgement
		//
		public const int CHECK_PACKET_TYPE_UNKNOWN = 0x00;
		//File information
		public const int CHECK_PACKET_TYPE_FILE = 0x01;
		//Size information
		public const int CHECK_PACKET_TYPE_SIZE = 0x02;
		//Data packet
		public const int CHECK_PACKET_TYPE_DATA = 0x03;
		
		//Response waiting Wait for response understanding
		//
		// Pre-reading 
		//
		public const int CHECK_WAIT_RESPONSE_PRESCAN = 0x01;
		
		// Memory capacity 
		//
		public const int CHECK_WAIT_RESPONSE_FREE_MEMORY = 0x02;
		
		//Although memory list of the result in which LIST_MEMORY is the list is
		//
		public const int CHECK_WAIT_RESPONSE_LIST = 0x03;
		
		// Whether the scanner is possible in CHECK_WAIT_RESPONSE_SCAN_FEASIBLE scanning
		//
		public const int CHECK_WAIT_RESPONSE_SCAN_FEASIBLE = 0x04;

		// Result of the analysis Analyze result
		//
		// Invalid
		//
		//Confirmation result is invalid.
		//
		public const int CHECK_ANALYZE_INVALID = 0x00;
		//Confirmation result is the succession of data.
		public const int CHECK_ANALYZE_NEXT = 0x01;
		//Confirmation result becomes a final packet.
		public const int CHECK_ANALYZE_END = 0x02;
		//Confirmation result becomes being erroneous.
		public const int CHECK_ANALYZE_ERROR = 0x03;
		//Confirmation result becomes successful one final packet, and memory storage
		//.
		public const int CHECK_ANALYZE_STORAGE_SUCCESS = 0x04;
		
		//Processing DataProcessing classification Process result
		//
		//Processing of data whether to continue it Data process result
		// succeeds in processing
		//
		//The processing is continued in CHECK_PROCESS_CONTINUE.
		public const int CHECK_PROCESS_CONTINUE = 0x01;
		//The processing is canceled in CHECK_PROCESS_CANCEL.
		public const int CHECK_PROCESS_CANCEL = 0x02;
		
		//Selection of IO IO selection
		//
		// Voucher
		public const int CHECK_SELECT_SHEET_RECEIPT = 0x00;
		
		// Slip (surface 1)
		public const int CHECK_SELECT_SHEET_SLIP_SIDE1 = 0x01;
		
		// Slip (surface 2)
		public const int CHECK_SELECT_SHEET_SLIP_SIDE2 = 0x02;
		
		// Check
		public const int CHECK_SELECT_SHEET_CHECK = 0x03;
		
		//  Card
		public const int CHECK_SELECT_SHEET_CARD = 0x04;
	}
}
