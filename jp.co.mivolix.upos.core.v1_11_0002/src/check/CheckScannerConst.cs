// Written for core v1_11_0002 from its callers (check/image/ConvertImage.cs, SharpnessImage.cs): the image colours
// they name, which no version declares; this core's ScanConst numbers them (core v1_14_0001m's image classes test
// the same numbers at the same places).
namespace jp.co.mivolix.upos.core.v1_11_0002.check
{
	public class CheckScannerConst
	{
		public const int SCN_COLOR_MONOCHROME = scan.ScanConst.CHECK_COLOR_MONO;
		public const int SCN_COLOR_GRAYSCALE = scan.ScanConst.CHECK_COLOR_GRAYSCALE;
	}
}
