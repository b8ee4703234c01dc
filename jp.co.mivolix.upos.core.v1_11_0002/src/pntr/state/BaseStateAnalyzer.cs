/*
 * Declares five analysis entry points: one takes a byte array header, and the other four take
 * status integers, one of them a power state.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	public interface  BaseStateAnalyzer
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    void Analyze37Header(byte[] abyData);
	    void AnalyzeASB(int iASB);
	    void AnalyzeInkASB(int iInkASB);
	    void AnalyzeExtASB(int iExtASB);
	    void AnalyzePowerState(int iPower);
	}
}
