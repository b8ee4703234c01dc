namespace jp.co.mivolix.uposcommon.hook
{
    /// <summary>
    /// Callback shape for delivering hooked device data as a native pointer and byte length.
    /// </summary>
    public delegate void KbdDataCallBack(int iDevType, System.IntPtr objData, int iLength);

    /// <summary>
    /// Provides an interface for an object that calls the native module for the hooked device.
    /// Interface will implement per device, calling by the device hook object.
    /// </summary>
    public interface BaseNativeAccess
    {
        /// <summary>
        /// Acquires the reading data where the native module called and the data getting.
        /// </summary>
        void ReadData();
    }
}
