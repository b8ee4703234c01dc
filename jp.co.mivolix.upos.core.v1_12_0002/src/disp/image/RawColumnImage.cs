/*
 * A column image whose command step does no formatting. It returns GetData over the whole first
 * array from index 0 and ignores the other three arguments.
 */
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.image
{
	public class RawColumnImage:ColumnImage, BaseImageCommand10
	{
		public RawColumnImage():base()
		{
		}
		
		public override byte[] GetImageCommand(byte[][] byteArray, byte[][] byteArray1, ImageCommandStruct imageCommandStruct, SidewayPrintImageStruct sidewayPrintImageStruct)
		{
			return GetData(byteArray, 0, byteArray.Length);
		}
	}
}
