/*
 * Declares printer initialization. BasePrinterInitialization is given a port and timeouts, runs
 * InitializeDevice with an optional reset counter and power reset flag, and reports the firmware
 * ID and version, serial number and values such as GetLastASB. It accepts memory switch and device
 * settings and registers NotifyInitComplete listeners that take a PrinterInitializeEvent.
 * BaseInitializationCallback receives a reset counter.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.init
{
    public interface BaseInitializationCallback
    {
        void Initialize(int iResetCounter);
    }

    /// <summary>
    /// プリンタの初期化
    /// </summary>
    public interface BasePrinterInitialization
    {
        void SetPortControl(jp.co.mivolix.pos.comm.v3_0001.BasePortControl port);
        void SetInitializeTimeout(long lTimeout);
        void SetInitializeThreadTime(long lTime);
        int GetSlipFunction();
        int GetLanguageType();
        void SetLanguageType(int iLanguageType);
        int GetReceiptPaperSize();
        void SetReceiptPaperSize(int iReceiptPaperSize);
        void SetColorSetting(int iColorSetting);
        void SetAutoPowerOff(int iPowerOff);
        void Set_service(global::Service.jp.co.mivolix.upos.BaseGetConfirmState service);
        int GetFirmID();
        string GetFirmVersion();
        string GetSerialNo();
        int GetOtherFunction();
        void SetPrinterSetting(byte[] abyCommand);
        int GetLastASB();
        int GetLastExtASB();
        int GetLastInkASB();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.state.PrinterStateCapStruct GetPrinterStateCapStruct();
        int GetNullDataSize();
        void SetNullDataSize(int iDataSize, bool bClaim);
        void Close();
        void InitializeDevice();
        void InitializeDevice(int iResetCounter);
        /// <summary>
        /// The three overloads add first a reset counter and then a power reset flag.
        /// </summary>
        void InitializeDevice(int iResetCounter, bool bPowerReset);
        int GetResetCounter();
        /// <summary>
        /// Device settings are passed as object under an int ID, so readers cast the result.
        /// </summary>
        void SetDeviceSetting(int iID, object objSetting);
        object GetDeviceSetting(int iID);
        void SetMemorySwitch(int iMemoryNo, byte[] abySetting);
        /// <summary>
        /// Memory switches are written as a whole byte array or one switch at a time by number with
        /// an on or off flag.
        /// </summary>
        void SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn);
        void SetNVImageSetting(string strLogicalName, int iLevel);
        int CheckInitializeProgress(int iResetCounter);
        void CheckDetailInformation(bool bFlag);
        void AddPrinterInitializeListener(NotifyInitComplete objListener);
        void RemovePrinterInitializeListener(NotifyInitComplete objListener);
    }

    public delegate void NotifyInitComplete(PrinterInitializeEvent objEvent);
}
