// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateTypes.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public interface BaseStateAnalyzer
	{
		/// <summary>
		/// The analyzer takes the same ASB, extended ASB and 37 header inputs as the roll state,
		/// plus ink ASB and power state.
		/// </summary>
		void Analyze37Header(byte[] abyData);
		void AnalyzeASB(int iASB);
		void AnalyzeInkASB(int iInkASB);
		void AnalyzeExtASB(int iExtASB);
		void AnalyzePowerState(int iPower);
	}
}
