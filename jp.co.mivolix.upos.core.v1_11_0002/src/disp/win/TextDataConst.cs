// Written for core v1_11_0002 from its callers (disp/win/TextDisplayData.cs, GraphicDisplayData.cs, TextTeletype.cs):
// the constants they name but no version declares. Values: the literals core v1_14_0001T1's same classes have at the
// same places (the carriage return and line feed codes, the first column, the head byte of a double-byte character,
// a control character's data type, a back search that completed), and for RESULT_CODE_ILLEGAL the code core
// v1_14_0001T1 throws there (IllegalParameterException.Code.IllegalParameter; TextDisplayData names it ErrorCode,
// an alias there, as the line display's other classes take ErrorCode from POS for .NET).
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	public class ControlCharacter
	{
		public const int LF_CHAR = 10;
		public const int CR_CHAR = 13;
	}

	public class ControlCharDataStruct
	{
		public const int LF = 10;
	}

	public class Const
	{
		public const int LF = 10;
		public const int CR = 13;
	}

	public class LogicalPosition
	{
		public const int ZERO = 0;
	}

	public class MultiByteState
	{
		public const int HeadCharacter = 1;
	}

	public class DataType
	{
		public const int CONTROL_CHARACTER = 1;
	}

	public class ResultCode
	{
		public const int COMPLETIONYES = 1;
	}

	public class TextDataErrorCode
	{
		public const int RESULT_CODE_ILLEGAL = (int)jp.co.mivolix.uposcommon.IllegalParameterException.Code.IllegalParameter;
	}
}
