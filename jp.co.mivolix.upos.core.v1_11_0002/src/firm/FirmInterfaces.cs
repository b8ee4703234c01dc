/*
 * Declares the callbacks around a firmware update: BaseNotifyFirmCondition receives progress and a
 * final result as integers, BaseNotifyFirmProcess is told of start and end and is asked for device
 * condition and the connected port name, and PortInfoCStyleStruct holds port parameters with the
 * name as a pointer.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm
{
    /// <summary>
    /// ファームウェア更新の進捗通知
    /// </summary>
    public interface BaseNotifyFirmCondition
    {
        void NotifyProgress(int iProgress);
        void NotifyProcessEnd(int iResult);
    }

    /// <summary>
    /// ファームウェア更新処理の通知
    /// </summary>
    public interface BaseNotifyFirmProcess
    {
        void ProcessStartOfFirm();
        void ProcessEndOfFirm();
        void CheckDeviceCondition();
        string GetConnectedPortName();
    }

    public delegate void CallBackDelegate(int progress);

    /// <summary>
    /// ポート情報（C形式）
    /// </summary>
    public struct PortInfoCStyleStruct
    {
        public uint uiType;
        public IntPtr pPortName;
        public uint uiBaudRate;
        public uint uiParity;
        public uint uiByteSize;
        public uint uiStopBit;
    }
}
