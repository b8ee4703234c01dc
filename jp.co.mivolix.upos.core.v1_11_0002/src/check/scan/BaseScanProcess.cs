namespace jp.co.mivolix.upos.core.v1_11_0002.check.scan
{
	//===================================================================
	// Scan process interface
	//===================================================================
	public interface BaseScanProcess
	{
		/// <summary>
		/// Scan asynchronous start processing
		/// </summary>
		void StartScanProcess(ScanSettingStruct objSetting);
		/// <summary>
		/// data Reception processing
		/// </summary>
		int ReceiveDataPacket(byte[] abyData);
		/// <summary>
		/// Error packspe received
		/// </summary>
		int ReceiveErrorPacket();
		/// <summary>
		/// Scan cancel
		/// </summary>
		void CancelScanProcess();
		/// <summary>
		/// Scan cancel notification
		/// </summary>
		void NotifyCanceled();
		/// <summary>
		/// Scan asynchronous end processing
		/// </summary>
		void EndScanProcess();

		/// <summary>
		/// Receive timeout
		/// </summary>
		void NotifyReceiveTimeout();
	}
}
