// Written for core v1_12_0002 from its callers: code pages (each its number, as core v1_11_0002 uses at the same places; 997 Unicode).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class ControlPCCommand
	{
		public const int CODEPAGE_932 = 932;
		public const int CODEPAGE_936 = 936;
		public const int CODEPAGE_950 = 950;
		public const int CODEPAGE_997 = 997;
	}
}
