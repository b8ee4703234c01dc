// Character set numbers that the DM-D30 line display (disp/DMD30Service.cs, disp/win/DisplayWindowCommand.cs,
// disp/util/ByteArray.cs) names but no file declares. Values: the number in each name, as core v1_14_0001T1's
// DM-D30 service lists them.

namespace jp.co.mivolix.upos
{
	public class CharacterSetIndexes
	{
		public const int Cp150 = 150;
		public const int Cp151 = 151;
		public const int Cp152 = 152;
		public const int Cp254 = 254;
		public const int Cp255 = 255;
		public const int Cp437 = 437;
		public const int Cp737 = 737;
		public const int Cp775 = 775;
		public const int Cp850 = 850;
		public const int Cp852 = 852;
		public const int Cp855 = 855;
		public const int Cp857 = 857;
		public const int Cp858 = 858;
		public const int Cp860 = 860;
		public const int Cp861 = 861;
		public const int Cp862 = 862;
		public const int Cp863 = 863;
		public const int Cp865 = 865;
		public const int Cp866 = 866;
		public const int Cp869 = 869;
		public const int Cp932 = 932;
		public const int Cp936 = 936;
		public const int Cp949 = 949;
		public const int Cp950 = 950;
		public const int Cp999 = 999;
		public const int Cp1250 = 1250;
		public const int Cp1251 = 1251;
		public const int Cp1252 = 1252;
		public const int Cp1253 = 1253;
		public const int Cp1254 = 1254;
		public const int Cp1255 = 1255;
		public const int Cp1257 = 1257;
		public const int Cp18030 = 18030;
	}
}
