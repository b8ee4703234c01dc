namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	/// <summary>
	/// Handling of communication from the process of updating the device
	/// </summary>
	public delegate void CallBackDelegate(int progress);

	/// <summary>
	/// Interface for notification, received from the update firmware process
	/// </summary>
	/// <remarks>
	/// Interface for notification, received from the update firmware process.
	/// </remarks>
	public interface BaseNotifyFirmCondition
	{
		/// <summary>
		/// Message to the firmware loader (notification of downloading  progress)
		/// </summary>
		void NotifyProgress(int iProgress);

		/// <summary>
		/// Message to the firmware loader (Process end notification)
		/// </summary>
		void NotifyProcessEnd(int iResult);
	}

	/// <summary>
	/// Interface from the firmware loader (for notifying the current state)
	/// </summary>
	/// <remarks>
	/// Interface from the firmware loader (for notifying the current state).
	/// </remarks>
	public interface BaseNotifyFirmProcess
	{
		/// <summary>
		/// Message from the firmware loader(Start Process)
		/// </summary>
		void ProcessStartOfFirm();

		/// <summary>
		/// Message from the firmware loader(End Process)
		/// </summary>
		void ProcessEndOfFirm();

		/// <summary>
		/// Message from the firmware loader(Confirm current state)
		/// </summary>
		void CheckDeviceCondition();

		/// <summary>
		/// Get the port name
		/// </summary>
		/// <returns>Port name</returns>
		string GetConnectedPortName();

	}
}
