namespace jp.co.mivolix.upos.pntr.init
{
    using System;
    using jp.co.mivolix.pos.comm.v3_0001;
    using jp.co.mivolix.upos.pntr.state;
    using Service.jp.co.mivolix.upos;

    /// <summary>
    /// This is the interface used during printer initialization.
    /// </summary>
    public interface BasePrinterInitialization
    {
        /// <summary>
        /// Port used for all initialization traffic. Set it before InitializeDevice.
        /// </summary>
        void SetPortControl(BasePortControl port);

        /// <summary>
        /// Set Initialize Timeout
        /// </summary>
        void SetInitializeTimeout(long lTimeout);

        /// <summary>
        /// Set Time span of initialization thread
        /// </summary>
        void SetInitializeThreadTime(long lTime);

        /// <summary>
        /// These values come from the device after initialization, so read them only once it has
        /// finished.
        /// </summary>
        int GetSlipFunction();

        int GetLanguageType();

        void SetLanguageType(int iLanguageType);

        int GetReceiptPaperSize();

        void SetReceiptPaperSize(int iReceiptPaperSize);

        void SetColorSetting(int iColorSetting);

        void SetAutoPowerOff(int iPowerOff);

        /// <summary>
        /// Gives the initializer the object it checks device state with.
        /// </summary>
        void Set_service(BaseGetConfirmState service);
        /// <summary>
        /// Get the ID of this printer's firmware.
        /// </summary>
        int GetFirmID();

        /// <summary>
        /// Get a version string describing this firmware.
        /// </summary>
        string GetFirmVersion();

        /// <summary>
        /// Gets the serial number of this printer.
        /// </summary>
        string GetSerialNo();

        /// <summary>
        /// Other function flags read from the device at initialization.
        /// </summary>
        int GetOtherFunction();

        /// <summary>
        /// This is the interface used during printer setting
        /// </summary>
        /// <param name="abyCommand">Command for printer setting</param>
        void SetPrinterSetting(byte[] abyCommand);

        /// <summary>
        /// Get the last ASB Status of this printer.
        /// </summary>
        int GetLastASB();

        /// <summary>
        /// Get the last ExtendASB Status of this printer.
        /// </summary>
        int GetLastExtASB();

        /// <summary>
        /// Last ink status read, beside the ASB and extended ASB status.
        /// </summary>
        int GetLastInkASB();

        /// <summary>
        /// Get the printer status cap. 
        /// </summary>
        PrinterStateCapStruct GetPrinterStateCapStruct();

        /// <summary>
        /// Gets the size of the destuffed.
        /// </summary>
        int GetNullDataSize();

        /// <summary>
        /// Set the size of the destuffed.
        /// </summary>
        /// <param name="iDataSize">Destuffed data size.</param>
        void SetNullDataSize(int iDataSize, bool bClaim);

        /// <summary>
        /// This method closes the port and shuts down the thread that monitors the device status.
        /// </summary>
        void Close();

        /// <summary>
        /// This is the interface used during printer initialization.
        /// </summary>
        void InitializeDevice();

        /// <summary>
        /// This is the interface used during printer initialization.
        /// </summary>
        void InitializeDevice(int iResetCounter);

        /// <summary>
        /// iResetCounter names the initialization run, and CheckInitializeProgress asks about that
        /// same run. bPowerReset marks a start after a power reset.
        /// </summary>
        void InitializeDevice(int iResetCounter, bool bPowerReset);

        /// <summary>
        /// Counter for the latest reset, to compare with the value passed to
        /// CheckInitializeProgress.
        /// </summary>
        int GetResetCounter();

        /// <summary>
        /// This is the interface used during printer initialization.
        /// </summary>
        void SetDeviceSetting(int iID, Object objSetting);

        /// <summary>
        /// This is the interface used during printer initialization.
        /// </summary>
        Object GetDeviceSetting(int iID);

        /// <summary>
        /// Change Memory Switch for requested properties
        /// </summary>
        /// <param name="iMemoryNo">Target switch number</param>
        /// <param name="abySetting">Setting Values</param>
        void SetMemorySwitch(int iMemoryNo, byte[] abySetting);

        /// <summary>
        /// Change Memory Switch or requested propeties
        /// </summary>
        /// <param name="iMemoryNo">Target Switch Number</param>
        /// <param name="iSwitchNo">Number of switch that is a object</param>
        /// <param name="bOn">True if the switch is on.</param>
        void SetMemorySwitch(int iMemoryNo, int iSwitchNo, bool bOn);

        /// <summary>
        /// Sets the non-volatile image handling level for the named logical device.
        /// </summary>
        void SetNVImageSetting(String strLogicalName, int iLevel);
        /// <summary>
        /// Check initialization status 
        /// </summary>
        /// <returns>
        /// INIT_NOT_COMPLETE	: Initialization Process is being executed or waiting to be executed<br/>
        /// INIT_DEVICE_CLOSE	: Device is closed.<br/>
        /// INIT_COMPLETE_SUCCESS : Initialization Completed SUccessfully.<br/>
        /// INIT_COMPLETE_FAILED : Initialization Completed and Failed.<br/>
        ///	</returns>
        int CheckInitializeProgress(int iResetCounter);

        /// <summary>
        /// Turns detailed information checking on or off during initialization.
        /// </summary>
        void CheckDetailInformation(bool bFlag);

        /// <summary>
        /// Logon the status to receive the completion of the status processing.
        /// </summary>
        /// <param name="objListener">Object of the processing completion notification handler</param>
        void AddPrinterInitializeListener(NotifyInitComplete objListener);

        /// <summary>
        /// Delete the log-on status to receive the completion of the status processing.
        /// </summary>
        /// <param name="objListener">Object of the processing completion notification handler</param>
        void RemovePrinterInitializeListener(NotifyInitComplete objListener);
    }
}
