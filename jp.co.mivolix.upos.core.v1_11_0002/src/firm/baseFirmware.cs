/*
 * Firmware contract: it initializes from an init struct reporting success, compares or updates
 * against a named file, finalizes, and suspends or queries suspension of recovery from firmware
 * processing.
 */
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.firm;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
	public interface BaseFirmware
	{
		// method
		bool InitializeFirmware(FirmwareInitStruct objFirmwareInitStruct);
		void FinalizeFirmware();
		int CompareFirmware(string strFileName);
		void UpdateFirmware(string strFileName);
		void SuspendRecoverFromFirmwareProcess();
		bool IsSuspendRecoverFromFirmwareProcess();
	}

}
