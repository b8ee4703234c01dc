using System;

namespace jp.co.mivolix.upos.core.v1_12_0002.firm
{
	/// <summary>
	/// Interface to use the firmware.
	/// </summary>
	/// <remarks>
	/// Interface to use the firmware.
	/// </remarks>
	public interface BaseFirmware
    {
		/// <summary>
		/// Initializing the firmware
		/// </summary>
		/// <param name="objFirmwareInitStruct">Firmware Initialization class.</param>
		/// <returns>Result of Processing</returns>
		bool InitializeFirmware(FirmwareInitStruct objFirmwareInitStruct);

		/// <summary>
		/// Ending the firmware
		/// </summary>
		void FinalizeFirmware();

		/// <summary>
		/// Compare the firmware file to the firmware file which device is using
		/// </summary>
		/// <param name="strFileName">firmware's File Name</param>
		/// <returns>If the firmware's version of file is older than device's version, return -1. If they both are same, return 0. If file's version is bigger than the device 's version, return 1.</returns>
		int CompareFirmware(String strFileName);
			
		/// <summary>
		/// Update a device with the firmware file.
		/// </summary>
		/// <param name="strFileName">firmware's File Name</param>
		void UpdateFirmware(String strFileName);

		/// <summary>
		/// 'Method to revert from False functions of the device : </summary>
		void SuspendRecoverFromFirmwareProcess();

		/// <summary>
		/// Is suspand recover from firmware process
		/// </summary>
		/// <returns>Result</returns>
		bool IsSuspendRecoverFromFirmwareProcess();
	}
}
