namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	/// <summary>
	/// Interface of Event handling regarding the firmware.
	/// </summary>
	/// <remarks>
	/// Interface of Event handling regarding the firmware.
	/// </remarks>
	public interface BaseFirmEventListener 
	{
		/// <summary>
		///  Event handling of the progress of process for updationg the firmware.
		/// </summary>
		/// <param name="objEvent">FirmProgressEvent</param>
		void FirmProgressEventOccurred(FirmProgressEvent objEvent);

		/// <summary>
		/// Event handling of the completion process for updationg the firmware.
		/// </summary>
		/// <param name="objEvent">FirmProcessEndEvent</param>
		void FirmProcessEndEventOccurred(FirmProcessEndEvent objEvent);

		/// <summary>
		/// Event handling of the error process for updationg the firmware.
		/// </summary>
		/// <param name="objEvent">FirmProcessErrorEvent</param>
		void FirmProcessErrorEventOccurred(FirmProcessErrorEvent objEvent);
	}
}
