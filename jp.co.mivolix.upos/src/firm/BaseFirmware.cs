/*
 * Declares firmware handling: initialise from a structure, compare or update against a named file,
 * suspend recovery and finalise.
 */
namespace jp.co.mivolix.upos.firm
{
    using System;

    public interface BaseFirmware
    {
        bool InitializeFirmware(FirmwareInitStruct objFirmwareInitStruct);
        void FinalizeFirmware();
        int CompareFirmware(String strFileName);
        void UpdateFirmware(String strFileName);
        void SuspendRecoverFromFirmwareProcess();
        bool IsSuspendRecoverFromFirmwareProcess();
    }
}
