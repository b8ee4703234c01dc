// Written for core v1_12_0002 from its callers: the statistics counter of NV image writes (2007, as core v1_14_0001T1 counts them).
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	public enum PtrStatisticsType
	{
		Deal_NVRAM_GraphicOutput = 2007
	}
}
