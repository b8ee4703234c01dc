// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/firm/NotifyProgress_and_ProcessEnd.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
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
