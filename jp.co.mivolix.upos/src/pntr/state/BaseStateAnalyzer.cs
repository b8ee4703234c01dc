/*
 * Entry points for feeding raw status into state analysis: header bytes, ASB, extended ASB, ink
 * ASB and power values.
 */
namespace jp.co.mivolix.upos.pntr.state
{
    public interface BaseStateAnalyzer
    {
        void Analyze37Header(byte[] abyData);
        void AnalyzeASB(int iASB);
        void AnalyzeExtASB(int iExtASB);
        void AnalyzeInkASB(int iInkASB);
        void AnalyzePowerState(int iPower);
    }
}
