// Written for core v1_12_0002 from its callers: the rotate print modes (UPOS PTR_RP numbers, as core v1_14_0001T1 and the unversioned core use at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class RotatePrintType
	{
		public const int ROTATEPRINT_NORMAL = 1;
		public const int ROTATEPRINT_RIGHT_90 = 257;
		public const int ROTATEPRINT_LEFT_90 = 258;
		public const int ROTATEPRINT_BARCODE_BIT = 0x1000;
		public const int ROTATEPRINT_BITMAP_BIT = 0x2000;
	}
}
