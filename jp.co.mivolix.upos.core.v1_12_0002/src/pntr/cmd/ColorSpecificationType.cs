// Written for core v1_12_0002 from its callers: the first and second print colour (1 and 2, as the other versions set them at the same places).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public class ColorSpecificationType
	{
		public const int COLORSPEC_1 = 1;
		public const int COLORSPEC_2 = 2;
	}
}
