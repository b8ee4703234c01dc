/*
 * Drives a serial-style device port through a native module loaded by the static constructor,
 * mapping native result codes to PosCommException codes. Init records the port name, device type
 * and remote service URL. PortOpen then opens the native handle, stores it in m_JNIHandle and sets
 * m_bOpen before polling the power status, because CheckPowerStatus requires an open port. The
 * open then sets hardware flow control and drains pending input. Every later call passes
 * m_JNIHandle back to the native module and routes any nonzero result through
 * ThrowJNIErrorException. The expected order is Init, PortOpen, then I/O and status calls, then
 * PortClose.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm.v4_0001
{
    /// <summary>
    /// ポートクラスのうち PortHandler 用
    /// </summary>
    public class PortHandlerIO : CommonPortIO, BasePortUSBSerialCompatible, BasePortIOForPH, BasePortIO
    {
        #region PortHandler定数定義

        /// <summary>
        /// Native module that every DllImport below binds to and that the static constructor hands
        /// to the native initializer.
        /// </summary>
        protected const string PH_MODULE_NAME = "CSMivolixPHJNI_4_0001.dll";

        /// <summary> PortHandler 定数 </summary>
        protected const int JNI_PORT_POWER_UNKNOWN = -1;
        /// <summary>
        /// Power values as read from the native power property; CheckPowerStatus folds them into
        /// ONLINE, OFFLINE, POWEROFF or UNKNOWN before returning.
        /// </summary>
        protected const int JNI_PORT_POWER_ONLINE = 0;
        protected const int JNI_PORT_POWER_DSR_OFFLINE = 1;
        protected const int JNI_PORT_POWER_CTS_OFFLINE = 2;
        protected const int JNI_PORT_POWER_OFFLINE = 3;
        protected const int JNI_PORT_POWER_POWEROFF = 4;


        /// <summary> JNI による PortHandler 制御時の戻り値 </summary>
        protected const int PHJNI_SUCCESS = 0;
        /// <summary>
        /// Native result codes; ThrowJNIErrorException maps each one to a PosCommException code,
        /// and any value not listed goes to a generic FAILURE.
        /// </summary>
        protected const int PHJNI_INVALID_HANDLE = (-1);
        protected const int PHJNI_INVALID_CONFIGURATION = (-2);
        protected const int PHJNI_INVALID_PARAMETER = (-3);
        protected const int PHJNI_NOT_SUPPORTED = (-4);
        protected const int PHJNI_UNEXPECTED_WIN32_ERROR = (-5);
        protected const int PHJNI_ALLOCATION_ERROR = (-6);
        protected const int PHJNI_INSUFFICIENT_MEMORY = (-7);
        protected const int PHJNI_NO_DATA = (-8);
        protected const int PHJNI_LOCK_REQUIRED = (-9);
        protected const int PHJNI_NO_CONNECTION = (-10);
        protected const int PHJNI_TIMEOUT = (-11);
        protected const int PHJNI_PENDING = (-12);
        protected const int PHJNI_PERMISSION_ERROR = (-13);
        protected const int PHJNI_NOT_MIVOLIX = (-14);
        protected const int PHJNI_PORT_OPEN_FAILURE = (-15);
        protected const int PHJNI_PORT_IO_ERROR = (-16);
        protected const int PHJNI_PORT_POWER_OFF = (-17);
        protected const int PHJNI_PORT_BUSY = (-18);
        protected const int PHJNI_PORT_USED = (-19);
        protected const int PHJNI_ILLEGAL_ERROR = (-100);
        #endregion

        #region PortHandler制御変数定義

        /// <summary>
        /// Set by SetUSBSerialMode; when true, PortOpen treats a POWEROFF status as OFFLINE, so the
        /// open succeeds instead of failing with NO_EXIST.
        /// </summary>
        protected bool m_bUSBSerialCompatible = false;	//USBシリアルレガシーモード
        /// <summary>
        /// Cleared by PortOpen and set by PortClose; nothing in this class reads it.
        /// </summary>
        protected bool m_bInitSuspend = false;	//ネットワーク切断検知フラグ

        protected int m_iPortType = 0;
        protected bool m_bPHInitialized = false;
        protected internal string m_PortHandlerPortName = null;
        protected string m_strRemoteServiceURL = null;
        protected int m_nDeviceType = 1;
        protected string m_strPortParam = null;

        /// <summary>
        /// Native handle kept as a long and turned back into an IntPtr on each native call; it is
        /// only meaningful while m_bOpen is true.
        /// </summary>
        protected internal long m_JNIHandle = 0;
        /// <summary>
        /// Cached flow type returned by GetFlowType; SetFlowType changes it only after the native
        /// property call succeeds.
        /// </summary>
        protected internal int m_iFlowType = IO.FLOW_TYPE_HARD;
        /// <summary>
        /// Serial capability level from GetCapPowerStatus (0, 1 or 2), captured once per PortOpen.
        /// </summary>
        protected internal int m_iCapPowerStatus = 0;

        #endregion


        #region PortHandlerI/F DllImport Define

        /// <summary>
        /// Unicode marshaling so that the service URL and port name reach the native side as wide
        /// strings.
        /// </summary>
        [DllImport(PH_MODULE_NAME, CharSet = CharSet.Unicode, EntryPoint = "CS_Open")]
        protected static extern int CS_Open(String ServiceURL, String PortName, int DeviceType, out IntPtr pHandle);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_Close")]
        protected static extern int CS_Close(System.IntPtr Handle);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_Write")]
        protected static extern int CS_Write(IntPtr Handle, [In()] byte[] SendData, int DataBytes, int Timeout, [Out()] int[] WrittenBytes);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_Read")]
        protected static extern int CS_Read(IntPtr Handle, [Out()] byte[] ReceiveArea, int AreaBytes, [Out()] int[] ReceiveBytes);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_Clear")]
        protected static extern int CS_Clear(IntPtr Handle);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_IOCtl")]
        protected static extern int CS_IOCtl(IntPtr Handle, int ControlID, [In()] byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, [Out()] int[] ReceiveBytes);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_GetProperty")]
        protected static extern int CS_GetProperty(IntPtr Handle, int nPropertyID, [Out()] long[] alValue);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_SetProperty")]
        protected static extern int CS_SetProperty(IntPtr Handle, int nBehavior, int nPropertyID, long lValue);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_GetCapability")]
        protected static extern int CS_GetCapability(IntPtr Handle, int nPropertyID, [Out()] long[] alValue);

        [DllImport(PH_MODULE_NAME, CharSet = CharSet.Unicode, EntryPoint = "CS_GetPortCapability")]
        protected static extern int CS_GetPortCapability(String ServiceURL, String PortName, int nPropertyID, int DeviceType, [Out()] int[] alValue);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_ResetDevice")]
        protected static extern int CS_ResetDevice(IntPtr Handle, int nBehavior);

        [DllImport(PH_MODULE_NAME, EntryPoint = "CS_CheckEPurasPowerStatus")]
        protected static extern int CS_CheckEPurasPowerStatus(IntPtr handle);

        #endregion

        /// <summary>
        /// モジュールの初期化
        /// </summary>
        static PortHandlerIO()
        {
            // Runs once, before the first use of the class, so that the native module is prepared
            // before any CS_ entry point is called.
            opos.process.NativeInitializer.InitializeNativeModule(PH_MODULE_NAME);
        }

        #region JNI Interface Wrapper

        /// <summary>
        /// Receives the native handle as an IntPtr and widens it to a long in pHandle[0]; callers
        /// must pass an array of at least one element.
        /// </summary>
        protected int Open(string ServiceURL, string PortName, int DeviceType, long[] pHandle)
        {
            int ret;
            IntPtr ptr;

            // pHandle[0] is written even when ret is an error code, so callers must check ret
            // before using the handle.
            ret = CS_Open(ServiceURL, PortName, DeviceType, out ptr);
            pHandle[0] = ptr.ToInt64();
            return ret;
        }

        protected int Close(long Handle)
        {
            return CS_Close(new System.IntPtr(Handle));
        }


        /// <summary>
        /// Each array handed to native code is passed to PinnedLock before the call and released
        /// with PinnedUnLock afterwards, in reverse order; Read and IOCtl follow the same pattern.
        /// </summary>
        protected int Write(long Handle,
                         [In] byte[] SendData,
                         int DataBytes,
                         int Timeout,
                         [Out] int[] WrittenBytes)
        {
            UnmanagedMemory mem0 = new UnmanagedMemory();
            UnmanagedMemory mem1 = new UnmanagedMemory();
            mem0.PinnedLock(SendData);
            mem1.PinnedLock(WrittenBytes);
            // WrittenBytes[0] receives the count the native side reports as sent, which PortWrite
            // uses even when the call returns an error.
            int ret = CS_Write(new System.IntPtr(Handle), SendData, DataBytes, Timeout, WrittenBytes);
            mem1.PinnedUnLock();
            mem0.PinnedUnLock();
            return ret;
        }

        protected int Read(long Handle,
                       [Out] byte[] ReceiveArea,
                       int AreaBytes,
                       [Out] int[] ReceiveBytes)
        {
            UnmanagedMemory mem0 = new UnmanagedMemory();
            UnmanagedMemory mem1 = new UnmanagedMemory();
            mem0.PinnedLock(ReceiveArea);
            mem1.PinnedLock(ReceiveBytes);
            int ret = CS_Read(new System.IntPtr(Handle), ReceiveArea, AreaBytes, ReceiveBytes);
            mem1.PinnedUnLock();
            mem0.PinnedUnLock();
            return ret;
        }

        protected int Clear(long Handle)
        {
            return CS_Clear(new System.IntPtr(Handle));
        }

        /// <summary>
        /// ReceiveArea may be null when AreaBytes is 0, as PortIoControl passes it.
        /// </summary>
        protected int IOCtl(long Handle,
                           int ControlID,
                           [In] byte[] SendData,
                           int DataBytes,
                           byte[] ReceiveArea,
                           int AreaBytes,
                           [Out] int[] ReceiveBytes)
        {
            UnmanagedMemory mem0 = new UnmanagedMemory();
            UnmanagedMemory mem1 = new UnmanagedMemory();
            UnmanagedMemory mem2 = new UnmanagedMemory();
            mem0.PinnedLock(SendData);
            mem1.PinnedLock(ReceiveArea);
            mem2.PinnedLock(ReceiveBytes);
            int ret = CS_IOCtl(new System.IntPtr(Handle), ControlID, SendData, DataBytes, ReceiveArea, AreaBytes, ReceiveBytes);
            mem2.PinnedUnLock();
            mem1.PinnedUnLock();
            mem0.PinnedUnLock();
            return ret;
        }

        protected int GetProperty(long Handle, int nPropertyID, long[] alValue)
        {
            return CS_GetProperty(new System.IntPtr(Handle), nPropertyID, alValue);
        }

        protected int SetProperty(long Handle, int nBehavior, int nPropertyID, long lValue)
        {
            return CS_SetProperty(new System.IntPtr(Handle), nBehavior, nPropertyID, lValue);
        }

        protected int GetCapability(long Handle,
                                   int nPropertyID,
                                   [Out] long[] alValue)
        {
            return CS_GetCapability(new System.IntPtr(Handle), nPropertyID, alValue);
        }


        protected int GetPortCapability(string ServiceURL,
                                   string PortName,
                                   int nPropertyID,
                                   int DeviceType,
                                   [Out] int[] alValue)
        {
            return CS_GetPortCapability(ServiceURL, PortName, nPropertyID, DeviceType, alValue);
        }

        protected int ResetDevice(long Handle, int nBehavior)
        {
            return CS_ResetDevice(new System.IntPtr(Handle), nBehavior);
        }

        protected int CheckEPurasPowerStatus(long Handle)
        {
            return CS_CheckEPurasPowerStatus(new System.IntPtr(Handle));
        }

        #endregion

        /// <summary>
        /// ポートハンドラ制御クラスのインスタンス生成
        /// </summary>
        public PortHandlerIO()
        {
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        /// <param name="pis">ポート初期化クラス</param>
        public override void Init(PortInitStruct pis)
        {

            // A second Init on the same instance is rejected with IN_USE instead of replacing the
            // existing settings.
            if (m_bInitialize == true)
            {
                ThrowCommException(PosCommException.IN_USE);
            }

            if ((pis is PortHandlerInitStruct) == false)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            // Shared settings such as timeouts and retry intervals are taken from pis before the
            // PortHandler-specific fields are read.
            InitializeCommonSettings(pis);
            PortHandlerInitStruct phpis = (PortHandlerInitStruct)pis;
            string portID = phpis.GetLogicalPortName();
            // Example: a plain name such as "COM1" is used as given, with the device type taken
            // from the init struct.
            if (!portID.StartsWith("pipe://"))
            {
                m_PortHandlerPortName = portID;
                m_nDeviceType = phpis.GetDeviceType();
            }
            else
            {
                m_PortHandlerPortName = portID.Substring(10);
                if (portID.StartsWith("pipe://TM"))
                    m_nDeviceType = 1;
                else
                    m_nDeviceType = 2;
            }

            m_strRemoteServiceURL = phpis.GetRemoteServiceURL();
            m_iPortType = phpis.GetPortType();

            // Set only at the end, so a rejected or failing Init leaves the instance
            // uninitialized.
            m_bInitialize = true;
        }



        /// <summary>
        /// ポートのオープン.
        /// </summary>
        public override void PortOpen()
        {
            // Reset at the start of every open attempt, whether or not the open succeeds.
            m_bInitSuspend = false;
            int PHResult = PHJNI_SUCCESS;
            long[] handle = new long[1];

            CheckInitialize();
            if (m_bOpen == true)
            {
                ThrowCommException(CommControlConst.PORT_ERROR_ALREADYOPEN);
            }

            try
            {
                // Exceptions from the native call itself become UNRECOVERABLE_ERROR; result codes
                // are examined below.
                PHResult = Open(m_strRemoteServiceURL, m_PortHandlerPortName, m_nDeviceType, handle);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            // Two codes get special mapping before the general one: PORT_POWER_OFF becomes
            // NO_EXIST, and INVALID_PARAMETER is remapped to PORT_IO_ERROR, which
            // ThrowJNIErrorException also turns into NO_EXIST.
            if (PHResult == PHJNI_PORT_POWER_OFF)
            {
                ThrowCommException(PosCommException.NO_EXIST);
            }
            else if (PHJNI_INVALID_PARAMETER == PHResult)
            {
                ThrowJNIErrorException(PHJNI_PORT_IO_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
            m_JNIHandle = handle[0];

            // m_bOpen must be true from here on, because CheckPowerStatus and SetFlowType both
            // start with CheckOpenPort.
            m_bOpen = true;
            try
            {
                // If the capability query fails, the handle is closed and m_bOpen is cleared
                // before the original exception is rethrown, so a failed open never leaves a
                // handle behind.
                m_iCapPowerStatus = this.GetCapPowerStatus();
            }
            catch
            {
                try
                {
                    Close(m_JNIHandle);
                }
                catch (System.Exception)
                {
                }
                m_bOpen = false;
                throw;
            }

            // PowerStatusを取り、結果により、OPEN_RESULTが決まる。
            int iPWStatus = JNI_PORT_POWER_UNKNOWN;

            // OFFLINE_COUNT, OFFLINE_RETRY_INTERVALで定義できる分、つまり、
            // 25(ms)*OFFLINE_COUNT分は ON_LINE/OFF_LINEを判定するスレッドで
            // 判定待ちする可能性があるため3000(ms)待っておいてやる。
            long lCurTime = System.DateTime.Now.Ticks / 10000 + 3000;
            // CheckPowerStatus only returns ONLINE, OFFLINE, POWEROFF or UNKNOWN, so the loop ends
            // on the first definite answer. Each pass sleeps 50 ms and any exception from the
            // check leaves the status UNKNOWN. Example: if every check stays UNKNOWN, roughly 3000
            // ms later the status is forced to POWEROFF and the open fails with NO_EXIST.
            while (iPWStatus == JNI_PORT_POWER_UNKNOWN)
            {
                try
                {
                    Thread.Sleep(50);
                }
                catch (System.Exception)
                {
                }

                try
                {
                    iPWStatus = CheckPowerStatus();
                }
                catch (System.Exception)
                {
                }

                // 3000(ms)経っても不明の場合は、ここで電源OFFにしておく。
                if ((iPWStatus == JNI_PORT_POWER_UNKNOWN)
                    && (lCurTime < System.DateTime.Now.Ticks / 10000))
                {
                    iPWStatus = JNI_PORT_POWER_POWEROFF;
                    break;
                }
            }

            // USBシリアル互換モード時は電源OFFをオフラインとして扱う。
            if (m_bUSBSerialCompatible && (iPWStatus == JNI_PORT_POWER_POWEROFF))
            {
                // In USB serial compatible mode the device is kept open as offline instead of
                // being rejected as powered off.
                iPWStatus = JNI_PORT_POWER_OFFLINE;
            }
            // A powered-off device is closed, with close errors ignored, and reported as NO_EXIST;
            // m_bOpen is cleared first so the instance can be opened again.
            if (iPWStatus == JNI_PORT_POWER_POWEROFF)
            {
                try
                {
                    PHResult = Close(m_JNIHandle);
                }
                catch (System.Exception)
                {
                }
                m_bOpen = false;
                ThrowCommException(PosCommException.NO_EXIST);
            }

            try
            {
                // Every successful open starts with hardware flow control; if the native property
                // call fails, the handle is closed and the failure is reported as IN_USE.
                SetFlowType(IO.FLOW_TYPE_HARD);
            }
            catch
            {
                try
                {
                    PHResult = Close(m_JNIHandle);
                }
                catch (System.Exception)
                {
                }
                m_bOpen = false;
                ThrowCommException(PosCommException.IN_USE);
            }

            // 滞留データクリア
            {
                // One read of up to 4096 bytes discards data already waiting in the port, so the
                // first caller read sees only new input; anything beyond 4096 bytes is not drained
                // here.
                int nAreaBytes = 4096;
                byte[] ReadBuffer = new byte[nAreaBytes];
                PortRead(ReadBuffer, ReadBuffer.Length);
                ReadBuffer = null;
            }

        }

        /// <summary>
        /// ポートのクローズ.
        /// </summary>
        public override void PortClose()
        {
            // Set before CheckOpenPort, so it changes even when the port is not open and the close
            // is rejected.
            m_bInitSuspend = true;
            int PHResult = PHJNI_SUCCESS;
            CheckOpenPort();

            try
            {
                PHResult = Close(m_JNIHandle);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }

            // m_bOpen is cleared only after a successful native close; on an error the port still
            // counts as open and m_JNIHandle is kept.
            m_bOpen = false;
        }

        /// <summary>
        /// ポートの再接続.
        /// </summary>
        public override void PortReconnect()
        {
            // Does no reconnect work; it only confirms the port is open, and reports through
            // CheckOpenPort otherwise.
            CheckOpenPort();
        }

        /// <summary>
        /// ポートのリセット.
        /// </summary>
        public override void PortReset()
        {
            int PHResult = PHJNI_SUCCESS;
            CheckOpenPort();

            try
            {
                // Asks the native module to reset the device with behavior value 3; any nonzero
                // result is mapped by ThrowJNIErrorException.
                PHResult = ResetDevice(m_JNIHandle, 3);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
        }

        /// <summary>
        /// ポートへの書込み.
        /// </summary>
        /// <param name="abyData">ポートの送信バッファへ送るデータが格納されたバイト型配列</param>
        /// <param name="iOffset">送りたいデータが格納されている配列への書込みを開始する位置 (ゼロベース)</param>
        /// <param name="iOutputLength">出力するデータサイズ</param>
        /// <returns>実際に書込んだデータ数</returns>
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
        {
            // Uses the timeout held in m_iOutputTimeout for this instance.
            return PortWrite(abyData, iOffset, iOutputLength, m_iOutputTimeout);
        }

        /// <summary>
        /// ポートへの書込み.
        /// </summary>
        /// <param name="abyData">ポートの送信バッファへ送るデータが格納されたバイト型配列</param>
        /// <param name="iOffset">送りたいデータが格納されている配列への書込みを開始する位置 (ゼロベース)</param>
        /// <param name="iOutputLength">出力するデータサイズ</param>
        /// <param name="iTimeout">出力タイムアウト時間(ms)</param>
        /// <returns>実際に書込んだデータ数</returns>
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
        {
            int PHResult = PHJNI_SUCCESS;
            int[] ArrayOfTransmittedByte = new int[1];
            ArrayOfTransmittedByte[0] = 0;

            CheckOpenPort();

            if (abyData == null)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            if (iOffset < 0)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            if (iOutputLength < 0)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            // This check rejects any iOffset at or past the end, so an empty array fails even when
            // iOutputLength is 0.
            if (abyData.Length <= iOffset)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            // Example: with an array of length 10 and offset 8, at most 2 bytes may be sent;
            // asking for 3 is rejected because 10 - 8 < 3.
            if (abyData.Length - iOffset < iOutputLength)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }
            // The native write takes data from index 0, so the requested slice is copied into a
            // fresh array first.
            byte[] ab = new byte[iOutputLength];
            int i;
            for (i = 0; i < iOutputLength; i++)
            {
                ab[i] = abyData[iOffset + i];
            }

            try
            {
                PHResult = Write(m_JNIHandle, ab, iOutputLength, iTimeout, ArrayOfTransmittedByte);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            // An error is reported only when nothing was written; if some bytes went out, the
            // partial count is returned and the error code is dropped.
            if ((PHResult != 0) && (ArrayOfTransmittedByte[0] == 0))
            {
                ThrowJNIErrorException(PHResult);
            }

            return ArrayOfTransmittedByte[0];
        }

        /// <summary>
        /// ポートからの読込み.
        /// </summary>
        /// <param name="abyDataBuffer">読込用バイト型配列</param>
        /// <param name="iLength">配列に格納されていた受信データサイズ</param>
        /// <returns>実際に読込んだデータ数</returns> 
        public override int PortRead(byte[] abyDataBuffer, int iLength)
        {
            int PHResult = PHJNI_SUCCESS;
            int[] ArrayOfReceivingByte = new int[1];

            CheckOpenPort();

            if (abyDataBuffer == null)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            // A zero or negative length is rejected, and the buffer must be at least iLength long;
            // the native read fills at most iLength bytes.
            if (iLength <= 0)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            if (abyDataBuffer.Length < iLength)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }
            try
            {
                PHResult = Read(m_JNIHandle, abyDataBuffer, iLength, ArrayOfReceivingByte);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }

            // An empty read sleeps 25 ms when m_bSleepRead is set, so a caller polling in a loop
            // waits between empty reads; interruptions or other errors from the sleep are ignored.
            if ((0 == ArrayOfReceivingByte[0]) && m_bSleepRead)
            {
                try
                {
                    Thread.Sleep(25);
                }
                catch
                {
                }
            }

            return ArrayOfReceivingByte[0];
        }

        /// <summary>
        /// ポートからの読込み.
        /// </summary>
        /// <remarks>
        /// タイムアウトは使用せず、PortRead(byte[], int) で読込みます。
        /// </remarks>
        /// <param name="abyDataBuffer">読込用バイト型配列</param>
        /// <param name="iLength">配列に格納されていた受信データサイズ</param>
        /// <param name="iTimeout">未使用</param>
        /// <returns>実際に読込んだデータ数</returns>
        public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
        {
            // iTimeout is ignored; the call behaves exactly like the two-argument read.
            return PortRead(abyDataBuffer, iLength);
        }

        /// <summary>
        /// ポートのクリア.
        /// </summary>
        /// <remarks>
        /// PortHandler のクリア処理を呼び出します。
        /// </remarks>
        /// <param name="iClear">ポートクリアの種類</param>
        public override void PortClear(int iClear)
        {
            int PHResult = PHJNI_SUCCESS;
            CheckOpenPort();

            try
            {
                // iClear is not passed on; every clear request calls the same native clear.
                PHResult = Clear(m_JNIHandle);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
        }

        /// <summary>
        /// Runs one native I/O control: the command id comes from cis, the send data and count come
        /// from the struct, and the struct's receive buffer is passed as the output area with its
        /// full length.
        /// </summary>
        public override void PortIoControl(CommonIOStruct cis)
        {
            int PHResult = PHJNI_SUCCESS;
            CheckOpenPort();

            if ((cis is PortHandlerIOStruct) == false)
            {
                ThrowCommException(PosCommException.INVALID_PARAMETER);
            }

            int iControlID = cis.GetCommandID();
            PortHandlerIOStruct phios = (PortHandlerIOStruct)cis;

            byte[] byRecvBuffer = null;
            int iRecvBufferLength;
            byte[] byRecvData = phios.GetSendData();
            int iRecvByte = phios.GetSendByte();
            int[] iReceivedByte = new int[1];

            byRecvBuffer = phios.GetRecvBuffer();
            // A missing receive buffer is passed as length 0, so commands that return no data need
            // not supply one.
            if (byRecvBuffer == null)
            {
                iRecvBufferLength = 0;
            }
            else
            {
                iRecvBufferLength = byRecvBuffer.Length;
            }
            try
            {
                PHResult = IOCtl(m_JNIHandle, iControlID, byRecvData, iRecvByte, byRecvBuffer, iRecvBufferLength, iReceivedByte);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }

            // The same buffer array is stored back as the received data, filled in place by the
            // native call, together with the count the native side reported.
            phios.SetRecvData(byRecvBuffer);
            phios.SetRecvByte(iReceivedByte[0]);
        }

        public override int CheckPowerStatus()
        {
            int PWStatus = JNI_PORT_POWER_UNKNOWN;
            CheckOpenPort();

            //２：パワー状態取得
            long[] pwStatus = new long[1];

            // The result code of this property read is not checked; pwStatus[0] starts at 0, which
            // equals ONLINE, so it stays 0 if the native side never writes it.
            GetProperty(m_JNIHandle, 4, pwStatus);

            PWStatus = (int)pwStatus[0];

            // Deadline is 100 ms from now. Both sides subtract the same tick offset and divide by
            // 10000 to get milliseconds, so only the 100 ms difference matters.
            long lTimeout = (System.DateTime.Now.Ticks - 621355968000000000) / 10000 + 100;
            Object oMonitor = new Object();
            // While the status is not ONLINE, the property is re-read every
            // m_iOfflineRetryIntervalTime ms until the deadline. Example: with a 25 ms interval,
            // about four extra reads happen before the last value is used.
            while ((PWStatus != JNI_PORT_POWER_ONLINE) && ((((System.DateTime.Now.Ticks - 621355968000000000) / 10000) < lTimeout)))
            {
                try
                {
                    // Nothing else pulses this local object, so Monitor.Wait acts as a timed
                    // sleep; an interruption only shortens the wait.
                    lock (oMonitor)
                    {
                        System.Threading.Monitor.Wait(oMonitor, System.TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
                    }
                }
                catch (System.Threading.ThreadInterruptedException)
                {
                }
                GetProperty(m_JNIHandle, 4, pwStatus);
                PWStatus = (int)pwStatus[0];
            }

            // Raw DSR_OFFLINE and OFFLINE both become OFFLINE and CTS_OFFLINE becomes POWEROFF.
            // Any other raw value, including the raw POWEROFF value 4, becomes UNKNOWN, which
            // makes PortOpen keep polling.
            switch (PWStatus)
            {
                //PortHandlerのステートを Posステートに変換
                case (JNI_PORT_POWER_ONLINE):
                    PWStatus = JNI_PORT_POWER_ONLINE;
                    break;
                case (JNI_PORT_POWER_DSR_OFFLINE):
                    PWStatus = JNI_PORT_POWER_OFFLINE;
                    break;
                case (JNI_PORT_POWER_OFFLINE):
                    PWStatus = JNI_PORT_POWER_OFFLINE;
                    break;
                case (JNI_PORT_POWER_CTS_OFFLINE):
                    PWStatus = JNI_PORT_POWER_POWEROFF;
                    break;
                default:
                    PWStatus = JNI_PORT_POWER_UNKNOWN;
                    break;
            }

            return PWStatus;
        }

        public override int CheckPortStatus()
        {
            CheckOpenPort();
            int PortStatus;

            // Always reports 0 once the port is confirmed open.
            PortStatus = 0;

            return PortStatus;
        }

        /// <summary>
        /// フロー制御種別の設定.
        /// </summary>
        /// <remarks>
        /// フロー制御種別に応じて RTS の設定を PortHandler に行います。
        /// </remarks>
        /// <param name="iFlow">フロー制御種別</param>
        public override void SetFlowType(int iFlow)
        {
            int PHResult = PHJNI_SUCCESS;
            CheckOpenPort();

            long targetflag;
            // Only FLOW_TYPE_SOFT selects the soft setting (flag 1); every other value, including
            // FLOW_TYPE_SOFT_HARD, is stored and sent as hardware flow (flag 0).
            if (iFlow == IO.FLOW_TYPE_SOFT)
            {
                iFlow = IO.FLOW_TYPE_SOFT;
                targetflag = 1;
            }
            else
            {
                iFlow = IO.FLOW_TYPE_HARD;
                targetflag = 0;
            }

            try
            {
                PHResult = SetProperty(m_JNIHandle, 3, 1, targetflag);
            }
            catch (Exception)
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
            m_iFlowType = iFlow;
        }

        public override int GetFlowType()
        {
            CheckOpenPort();
            // Returns the cached value from the last successful SetFlowType and does not query the
            // native side.
            return m_iFlowType;
        }

        /// <summary>
        /// シリアル接続関係の能力取得.
        /// </summary>
        public override int GetCapPowerStatus()
        {
            int PHResult = PHJNI_SUCCESS;
            int iRet = 0;
            bool bCatch = false;
            int[] iCapability = new int[1];

            // Needs only Init, not an open port, because the native capability query uses the port
            // name and service URL instead of m_JNIHandle.
            CheckInitialize();

            bCatch = false;

            try
            {
                PHResult = GetPortCapability(m_strRemoteServiceURL, m_PortHandlerPortName, 21, m_nDeviceType, iCapability);
            }
            catch (System.Exception)
            {
                bCatch = true;
            }
            if (bCatch == true)
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
            // Bit 0x1 must be set for any nonzero result. Examples: 0x9 gives 1 (bit 0x8 set); 0x7
            // gives 2 (bits 0x4 and 0x2 set); 0x5 gives 1 (bit 0x4 only); 0x3 gives 0; 0x8 without
            // 0x1 gives 0.
            if (((iCapability[0] & 0x00000001) == 0x00000001))
            {
                if (((iCapability[0] & 0x00000008) == 0x00000008))
                {
                    iRet = 1;//各制御線を持つ
                }
                else
                {
                    if (((iCapability[0] & 0x00000004) == 0x00000004) &&
                        ((iCapability[0] & 0x00000002) == 0x00000002))
                        iRet = 2; // 無線ポートで判定する
                    else if (
                        ((iCapability[0] & 0x00000004) == 0x00000004))
                        iRet = 1; // RS-232Cワイヤレス子機
                    else
                        iRet = 0;//ｼﾘｱﾙ通信だがCTSとDSRを持たない
                }


            }
            else
            {
                iRet = 0;//ｼﾘｱﾙ通信ではない
            }
            return iRet;
        }

        /// <summary>
        /// このデバイスでサポート可能なフロー制御種別の取得.
        /// </summary>
        /// <remarks>
        /// 常に FLOW_TYPE_SOFT_HARD を返却します。
        /// </remarks>
        /// <returns>サポート可能なフロー制御種別</returns>
        public override int GetFlowControl()
        {
            CheckInitialize();
            // Returns FLOW_TYPE_SOFT_HARD for every device once Init has run; it does not ask the
            // native side.
            return IO.FLOW_TYPE_SOFT_HARD;
        }

        /// <summary>
        /// Opens a second native handle into pHandle[0] without touching m_JNIHandle or m_bOpen;
        /// any nonzero result goes through ThrowJNIErrorException.
        /// </summary>
        private void TemporaryOpen(long[] pHandle)
        {
            int PHResult = PHJNI_SUCCESS;
            try
            {
                PHResult = Open(m_strRemoteServiceURL, m_PortHandlerPortName, m_nDeviceType, pHandle);
            }
            catch (System.Exception)
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
        }

        /// <summary>
        /// Closes a handle obtained from TemporaryOpen without changing the instance's open state.
        /// </summary>
        private void TemporaryClose(long Handle)
        {
            int PHResult = PHJNI_SUCCESS;
            try
            {
                PHResult = Close(Handle);
            }
            catch
            {
                ThrowCommException(PosCommException.UNRECOVERABLE_ERROR);
            }

            if (PHResult != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(PHResult);
            }
        }

        private void ThrowJNIErrorException(int JNIErrorID)
        {
            switch (JNIErrorID)
            {
                // SUCCESS does nothing, so callers may pass any result code here unchecked.
                case PHJNI_SUCCESS:
                    break;
                case PHJNI_INVALID_HANDLE:
                    ThrowCommException(PosCommException.INVALID_PARAMETER);
                    break;
                case PHJNI_INVALID_CONFIGURATION:
                    ThrowCommException(PosCommException.NO_EXIST);
                    break;
                case PHJNI_INVALID_PARAMETER:
                    ThrowCommException(PosCommException.INVALID_PARAMETER);
                    break;
                case PHJNI_NOT_SUPPORTED:
                    ThrowCommException(PosCommException.UNSUPPORTED);
                    break;
                case PHJNI_UNEXPECTED_WIN32_ERROR:
                    ThrowCommException(PosCommException.FAILURE, "PortHandler Win32 error.");
                    break;
                case PHJNI_ALLOCATION_ERROR:
                    ThrowCommException(PosCommException.FAILURE, "PortHandler allocation error.");
                    break;
                case PHJNI_INSUFFICIENT_MEMORY:
                    ThrowCommException(PosCommException.INVALID_PARAMETER);
                    break;
                case PHJNI_NO_DATA:
                    ThrowCommException(PosCommException.NO_EXIST);
                    break;
                case PHJNI_LOCK_REQUIRED:
                    ThrowCommException(PosCommException.CLAIMED);
                    break;
                case PHJNI_NO_CONNECTION:
                    ThrowCommException(PosCommException.DISCONNECT);
                    break;
                // A native TIMEOUT is reported with the same code PortOpen uses for an already
                // open port, PORT_ERROR_ALREADYOPEN.
                case PHJNI_TIMEOUT:
                    ThrowCommException(CommControlConst.PORT_ERROR_ALREADYOPEN);
                    break;
                case PHJNI_PENDING:
                    ThrowCommException(PosCommException.NO_EXIST, "PortHandler PENDING");
                    break;
                case PHJNI_PERMISSION_ERROR:
                    ThrowCommException(PosCommException.NO_EXIST, "PortHandler PERMISSION_ERROR");
                    break;
                case PHJNI_NOT_MIVOLIX:
                    ThrowCommException(PosCommException.NO_EXIST, "PortHandler NOT_MIVOLIX");
                    break;
                case PHJNI_PORT_OPEN_FAILURE:
                    ThrowCommException(PosCommException.NO_EXIST);
                    break;
                case PHJNI_PORT_IO_ERROR:
                    ThrowCommException(PosCommException.NO_EXIST);
                    break;
                case PHJNI_PORT_POWER_OFF:
                    ThrowCommException(PosCommException.DISCONNECT);
                    break;
                case PHJNI_PORT_BUSY:
                    ThrowCommException(PosCommException.ILLEGAL);
                    break;
                case PHJNI_PORT_USED:
                    ThrowCommException(PosCommException.IN_USE);
                    break;
                case PHJNI_ILLEGAL_ERROR:
                    ThrowCommException(PosCommException.FAILURE, "PortHandlerIO JNI illegal error.");
                    break;
                // Codes not listed above, including positive values, become FAILURE with a generic
                // message.
                default:
                    ThrowCommException(PosCommException.FAILURE, "PortHandler unexpected error.");
                    break;
            }
        }
        #region BasePortPHIFImpl Member

        public override int CheckPowerStatus(int iFlow)
        {
            CheckOpenPort();

            // Only the three flow types are accepted; any other value is passed to
            // ThrowCommException as INVALID_PARAMETER before the power status is read.
            switch (iFlow)
            {
                case (IO.FLOW_TYPE_SOFT):
                case (IO.FLOW_TYPE_HARD):
                case (IO.FLOW_TYPE_SOFT_HARD):
                    break;
                default:
                    ThrowCommException(PosCommException.INVALID_PARAMETER);
                    break;
            }

            int ret = CheckPowerStatus();

            // The hard and soft-hard adjustments compare against CTS_OFFLINE and DSR_OFFLINE, but
            // the value from CheckPowerStatus() is already one of ONLINE, OFFLINE, POWEROFF or
            // UNKNOWN, so those branches do not change it.
            switch (iFlow)
            {
                    // CTSオフラインはONLINE扱い
                case (IO.FLOW_TYPE_HARD):
                    if (ret == JNI_PORT_POWER_CTS_OFFLINE) ret = JNI_PORT_POWER_ONLINE;
                    break;
                    // DSRオフラインはONLINE扱い
                case (IO.FLOW_TYPE_SOFT_HARD):
                    if (ret == JNI_PORT_POWER_DSR_OFFLINE) ret = JNI_PORT_POWER_ONLINE;
                    break;
                default:
                    break;
            }

            return ret;
        }
        #endregion

        #region BasePortUSBSerialCompatible Member

        public void SetUSBSerialMode(bool bSet)
        {
            // Takes effect at the next PortOpen, where it decides whether POWEROFF is treated as
            // OFFLINE.
            m_bUSBSerialCompatible = bSet;
        }

        #endregion

        #region BasePortIOForPH Member

        /// <summary>
        /// Always true here; both methods are virtual, so subclasses can report real PortHandler
        /// initialization state.
        /// </summary>
        public virtual bool IsPHInitializeFinished()
        {
            //旧.NetFrameworkではデフォルトでtrueを返却
            return true;
        }

        public virtual bool IsPHInitialized()
        {
            //旧.NetFrameworkではデフォルトでtrueを返却
            return true;
        }

        #endregion
    }
}
