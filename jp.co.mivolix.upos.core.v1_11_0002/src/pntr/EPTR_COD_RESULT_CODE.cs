// Written for core v1_11_0002 from its callers (ej/io/MarkerIO.cs, QueryIO.cs, files/CommonFile.cs): the EJ result
// codes they throw, which no version declares. Values: the numbers core v1_14_0001T1 throws with the same messages
// (those of this core's ej.EJConst.ERROR_* list: marker character, length, absence, existence, log position).
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	public class EPTR_COD_RESULT_CODE
	{
		public const int EJ_E_ILLEGAL_CHARACTER = 11;
		public const int EJ_E_INVALID_LENGTH = 12;
		public const int EJ_E_MARKER_DOES_NOT_EXIST = 13;
		public const int EJ_E_MARKER_ALREADY_EXIST = 14;
		public const int EJ_E_NOT_READ_EJ = 19;
		public const int EJ_E_INVALID_LOG_POS = 23;
		public const int EJ_E_FAILURE = 24;
	}
}
