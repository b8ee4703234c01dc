using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	//===================================================================
	// Scan control interface
	//===================================================================
	public interface BaseScanningControl
	{
		/// <summary>
		/// Gets the check capability
		/// </summary>
		ScanCapStruct GetCapStruct();
		/// <summary>
		/// Get available memory size
		/// </summary>
		int GetFreeMemorySize();
		/// <summary>
		/// Get storage list
		/// </summary>
		string GetStorageList();
		/// <summary>
		/// Set draw time wait
		/// </summary>
		void SetClampTime(int iTime);
		/// <summary>
		/// Get the printer response notification callback
		/// </summary>
		NotifyPrinterResponse GetPrinterResponseHandler();

		/// <summary>
		/// Scan control instantiation
		/// </summary>
		void InitializeInstance(BasePortControl objPort, BaseCheckState objState, ScanCapStruct objCapStruct);
		/// <summary>
		/// Scan control instantiation deleted
		/// </summary>
		void  DeleteInstance();
		/// <summary>
		/// data output process
		/// </summary>
		void Output(byte[] abyData, bool bFlow, bool bExclusive);
		/// <summary>
		/// execution  Scan command execution
		/// </summary>
		void Scan();
		/// <summary>
		/// Scan data storage command execution
		/// </summary>
		void Store(int iID);
		/// <summary>
		/// Scan data acquisition command execution
		/// </summary>
		void Retrieve(int iID);
		/// <summary>
		/// Pre-scan command execution
		/// </summary>
		void PreScan(int iSlipSide);
		/// <summary>
		/// Scan cancel command execution
		/// </summary>
		void Cancel();

		/// <summary>
		/// Reset Scan process
		/// </summary>
		void ResetScanProcess();
		/// <summary>
		/// Request free memory
		/// </summary>
		void UpdateFreeMemorySize();
		/// <summary>
		/// Request a list of storage
		/// </summary>
		void UpdateStorageList();

		/// <summary>
		/// The setting received timeout
		/// </summary>
		void SetReadTimeout(int iFirstBlock, int iPacket);

		/// <summary>
		/// Set the Scan setting file content to the Scan process
		/// </summary>
		void SetScanSetting(ScanSettingStruct objSetting);

		/// <summary>
		/// Set flag indicating whether to cancel before Scan
		/// </summary>
		///<param name="bFlag">true:Carry out cancel before Scan　false:Not carrying out cancel before Scan</param>
		void SetPreScanCancel(bool bFlag);

		/// <summary>
		/// Event of Scan completion
		/// </summary>
		event ScanCompleteHandler ScanComplete;

		/// <summary>
		/// Event of error in Scan
		/// </summary>
		event ScanErrorHandler ScanError;
	}

	/// <summary>
	/// Delegate for Scan completion event
	/// </summary>
	public delegate void ScanCompleteHandler(ScanCompleteEvent objEvent);

	/// <summary>
	/// Delegate for Scan error event
	/// </summary>
	public delegate void ScanErrorHandler(ScanErrorEvent objEvent);
}
