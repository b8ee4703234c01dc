// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/firm/NotifyProgress_and_ProcessEnd.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.firm
{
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
}
