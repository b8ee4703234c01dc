// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/PrinterStateTypes.cs).

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{
	public interface BaseRollState
	{
		/// <summary>
		/// Gives the roll paper state the capability structure it uses when it queries
		/// PrinterState.
		/// </summary>
		void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct);
		int GetPaperState();
		int GetPaperJamState();
		void ConfirmCondition();
		void AddStateCallback(StateCallback objCallback);
		void RemoveStateCallback(StateCallback objCallback);
		/// <summary>
		/// The ASB value is handed over as an int; the extended ASB and the 37 header bytes come
		/// through separate calls.
		/// </summary>
		void AnalyzeASB(int iASB);
		void AnalyzeExtASB(int iExtASB);
		void Analyze37Header(byte[] abyData);
		void CheckDetailsOfASB(int iASB);
		bool GetStnOffline();
		/// <summary>
		/// Returns the paper taken sensor status as an int code.
		/// </summary>
		int GetPaperTakenSensorStatus();
	}
}
