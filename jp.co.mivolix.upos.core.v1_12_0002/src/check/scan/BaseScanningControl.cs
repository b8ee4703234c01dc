namespace jp.co.mivolix.upos.core.v1_12_0002.check.scan
{
	/// <summary>delegate used for firing the ScanComplete event.</summary>
	public delegate void ScanCompleteHandler(ScanCompleteEvent objEvent);

	/// <summary>delegate used for firing the ScanError event.</summary>
	public delegate void ScanErrorHandler(ScanErrorEvent objEvent);

	/// <summary>
	/// The interface class to access the CheckScanningControl class.
	/// </summary>
	public interface BaseScanningControl
	{

		/// <summary>
		/// Returns the capability set this control was initialized with; the value comes from the
		/// objCapStruct passed to InitializeInstance.
		/// </summary>
		ScanCapStruct GetCapStruct();
		/// <summary>
		/// Reports the device free memory as last refreshed by UpdateFreeMemorySize, so call that
		/// first for a current value.
		/// </summary>
		int GetFreeMemorySize();
		/// <summary>
		/// Reports the stored image list as last refreshed by UpdateStorageList, so call that first
		/// for a current value.
		/// </summary>
		string GetStorageList();
		/// <summary>
		/// Sets the clamp time used when a document is held for scanning.
		/// </summary>
		void SetClampTime(int iTime);


		/// <summary>
		/// Returns the handler that receives printer responses, so the owning printer code can
		/// route device replies to this scanner.
		/// </summary>
		jp.co.mivolix.upos.core.v1_12_0002.pntr.io.NotifyPrinterResponse GetPrinterResponseHandler();
		/// <summary>
		/// Add an eventhandler for the ScanComplete event.
		/// </summary>
		event ScanCompleteHandler ScanComplete;

		/// <summary>
		/// Add an eventhandler for the ScanError event.
		/// </summary>
		event ScanErrorHandler ScanError;

		//--------------------------------------------------------
		// public API (functions called by the CScanControl class)
		//--------------------------------------------------------
		/// <summary>
		/// Creates the ScanningControl instance.
		/// </summary>
		/// <param name="objPort">
		/// An instance of CPortControl used to open, close or use the device
		///	port used for communication.
		///	Only pass NULL if a separate CPort instance will NOT be used.
		///	Otherwise, pass the CPort instance to enable the device status monitoring.
		///  </param>
		/// <param name="objState">An instance of CPrinterState used to get the overall printer state,
		///	Only pass NULL if a separate state object will NOT be used.
		///  Otherwise, pass the state object created by pass the state object created this by CPrinterControl 
		///	so the overall printer state can be monitored.
		/// </param>
		/// <param name="objCapStruct">Pass the device capabilities determined by CScan.</param>
		void InitializeInstance(jp.co.mivolix.pos.comm.v4_0001.BasePortControl objPort, jp.co.mivolix.upos.core.v1_12_0002.pntr.state.BaseCheckState objState, ScanCapStruct objCapStruct);

		/// <summary>Deletes the ScanningControl instance.</summary>
		void DeleteInstance();

		/// <summary>
		/// Send data to the device and waits until the device receives the data.
		/// </summary>
		/// <param name="abyData">The bytearray containing data to send.</param>
		/// <param name="bFlow">True to do software flow control.</param>
		/// <param name="bExclusive">Not used.</param>
		void Output(byte[] abyData, bool bFlow, bool bExclusive);

		/// <summary>Start scanning, starting from document position 0.</summary>
		void Scan();

		/// <summary>Store the scan image at the specified ID.</summary>
		/// <param name="iID">The ID to use to store the image.</param>
		void Store(int iID);

		/// <summary>Retrieve a previously stored image.</summary>
		/// <param name="iID">The ID of the image to retrieve.</param>
		void Retrieve(int iID);

		/// <summary>Position the document for scanning using the PreScan key.</summary>
		/// <param name="iSlipSide">The specified the side on which to scan.</param>
		void PreScan(int iSlipSide);

		/// <summary>
		/// Sets or clears the flag that cancels a pending PreScan; Cancel covers both PreScan and
		/// Scan.
		/// </summary>
		void SetPreScanCancel(bool bFlag);

		/// <summary>Cancel the PreScan or Scan operation</summary>
		void Cancel();

		/// <summary>Resets the image buffer.</summary>
		void ResetScanProcess();

		/// <summary>Updates the free memory size.</summary>
		void UpdateFreeMemorySize();

		/// <summary>Updates the storage list.</summary>
		void UpdateStorageList();

		/// <remarks>This member function is not used in this class.</remarks>
		void SetReadTimeout(int iFirstBlock, int iPacket);

		/// <summary>Sets the scan settings such as front ID and back ID.</summary>
		/// <param name="objSetting">Contains the scan settings to use when scanning the image.</param>
		void SetScanSetting(ScanSettingStruct objSetting);

	}
}
