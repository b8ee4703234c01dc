// Written for core v1_12_0002 from its callers: the code pages of the character set lists (each the number of its code page).
namespace jp.co.mivolix.upos.core.v1_12_0002.disp
{
	public class ByteCodeConverter
	{
		public const int CODESET_CP437 = 437;
		public const int CODESET_CP850 = 850;
		public const int CODESET_CP852 = 852;
		public const int CODESET_CP858 = 858;
		public const int CODESET_CP860 = 860;
		public const int CODESET_CP863 = 863;
		public const int CODESET_CP865 = 865;
		public const int CODESET_CP866 = 866;
		public const int CODESET_CP1252 = 1252;
	}
}
