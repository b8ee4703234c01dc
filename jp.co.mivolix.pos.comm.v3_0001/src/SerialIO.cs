/*
 * Drives a Windows serial port through Win32 calls for the shared port I/O base class. Init checks
 * a SerialInitStruct and turns it into baud, data-bit, stop-bit, parity and flow fields. PortOpen
 * opens the device for overlapped I/O, and InitializePortSetting writes those fields into the DCB,
 * computes COMMTIMEOUTS, and sets up one unmanaged OVERLAPPED block each for reads and writes,
 * which PortClose frees. Reads and writes start an overlapped operation and then block on
 * GetOverlappedResult. Timeouts are sent to the driver only when they change. Power status comes
 * from the DSR and CTS modem lines, and port status comes from ClearCommError.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

using opos.process;

namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>通信(シリアルインターフェース)のポート制御を行うクラスです。</summary>
    public class SerialIO : CommonPortIO
    {
        protected int m_iBaudRate = 9600;                         // ボーレート
        protected int m_iBitLength = 8;                           // 一回に転送するビット数
        protected int m_iParity = 0;                              // パリティビットの状態 (初期値は無し)
        /// <summary>
        /// Holds the Win32API stop-bit constant chosen by ValidateSetting, and the DCB and the
        /// read-interval timeout formula both use that stored code.
        /// </summary>
        protected int m_iStopBits = 0;                            // ストップビットの状態
        protected int m_iFlowType = PortControl.FLOW_TYPE_XONOFF;// 現在のフロー制御方式 (初期値はXon/Xoff)

        /// <summary>
        /// The value CreateFile returns on failure, which PortOpen checks for. It stays in place
        /// until an open succeeds.
        /// </summary>
        protected IntPtr m_objHandle = (System.IntPtr)(-1); // 通信ポートのハンドル

        protected int m_iPortEventValue = 0; // ポートイベント

        /// <summary><see cref="m_iPortEventValue"/>以外にポート内で変更可能性のある情報を宣言しています。</summary>
        protected System.Object m_objEventValueLock = new System.Object();

        protected System.Threading.ManualResetEvent m_objReadCompleteEvent = null;
        /// <summary>
        /// Manual-reset events created in InitializePortSetting. Their handles go into the
        /// OVERLAPPED blocks, and each read or write resets its event before starting.
        /// </summary>
        protected System.Threading.ManualResetEvent m_objWriteCompleteEvent = null;
        /// <summary>
        /// Holds the last DCB built for the port. GetFlowTypeImpl reads the flow settings back from
        /// this copy instead of asking the driver.
        /// </summary>
        protected Win32API.DCB m_objCommState;          // DCB構造体のオブジェクト
        /// <summary>
        /// A cached copy of the driver timeouts. PortWriteImpl and PortReadImpl compare against it
        /// so they can skip SetCommTimeouts when the requested timeout has not changed.
        /// </summary>
        protected Win32API.COMMTIMEOUTS m_objCommTimeouts; // 通信タイムアウト時間の設定(COMMTIMEOUTS構造体)

        /// <summary>
        /// SetFlowTypeImpl returns early when asked for this value, so InitializePortSetting sets
        /// it to -1 first to force the full DCB to be applied.
        /// </summary>
        protected int m_iCurrentFlowType = PortControl.FLOW_TYPE_XONOFF; // 現在設定されているフロー制御の値
                                                 // switch文でdefaultを実行しないように初期値を設定

        /// <summary><c>m_objWriteOverlapped</c>を格納したアンマネージメモリへのポインタです。<br />
        /// 通信データの書き込み時に使用します。<br />
        /// Read、Write同時に処理する事を想定し、別のオーバーラップド構造体を使用します。</summary>
        protected IntPtr m_pWriteOverlapped = System.IntPtr.Zero;

        /// <summary><c>m_objReadOverlapped</c>を格納したアンマネージメモリへのポインタです。<br />
        /// 通信データの読み込み時に使用します。<br />
        /// Read、Write同時に処理する事を想定し、別のオーバーラップド構造体を使用します。</summary>
        protected IntPtr m_pReadOverlapped = System.IntPtr.Zero;

        /// <summary>Write用のオーバーラップド型構造体です。</summary>
        protected Win32API.OVERLAPPED m_objWriteOverlapped = new Win32API.OVERLAPPED();

        /// <summary>Read用のオーバーラップド型構造体です。</summary>
        protected Win32API.OVERLAPPED m_objReadOverlapped = new Win32API.OVERLAPPED();

        /// <summary>
        /// Holds the last modem status read by a power check. CheckPortStatusImpl uses it once as a
        /// fallback when ClearCommError reports no error, then sets it to zero.
        /// </summary>
        protected uint m_uiPortError = 0;      // API : GetCommModemStatus

        /// <summary>コンストラクタです。</summary>
        public SerialIO()
        {
        }

        // 通信ハードウェアのフロー制御の取得処理。
        // Lockはしていないので、Lock後に使いましょう。
        //   IN   : なし OUT  : フロー制御の状態
        /// <summary>通信ハードウェアのフロー制御の取得処理を行います。</summary>
        protected virtual int GetFlowTypeImpl()
        {
            // Reads the cached DCB. An RTS handshake gives RTS/CTS; otherwise a DTR handshake
            // gives XON/XOFF, matching the fields SetFlowTypeImpl writes. Any other combination,
            // including no flow control, gives 0.
            int iFlow = 0;

            if (m_objCommState.RTSControl == Win32API.RTS_CONTROL_HANDSHAKE)
            {
                iFlow = PortControl.FLOW_TYPE_RTSCTS;
            }
            else if (m_objCommState.DTRControl == Win32API.DTR_CONTROL_HANDSHAKE)
            {
                iFlow = PortControl.FLOW_TYPE_XONOFF;
            }

            return iFlow;
        }

        // 通信ハードウェアのフロー制御の設定処理。
        // Lockはしていないので、Lock後に使いましょう。
        /// <summary>通信ハードウェアのフロー制御の設定処理を行います。</summary>
        /// <param name="iFlow">フロー制御の状態を指定します。</param>
        protected virtual void SetFlowTypeImpl(int iFlow)
        {
            // Skips the driver call when the requested type is already applied. m_iCurrentFlowType
            // changes only after SetCommState succeeds, so a failed attempt is tried again on the
            // next call.
            if (m_iCurrentFlowType == iFlow)
            {
                return;
            }

            // フロー制御を一度クリアする。
            m_objCommState.PackedValues &= ~0x40;

            // Each supported case sets CTS and DSR monitoring and the RTS and DTR line modes
            // together. The selectable-volume type is reported as unsupported, and any other value
            // as a parameter error, before the DCB is sent.
            switch (iFlow)
            {
                case Win32API.HARDWARE_FLOW_RTC_CTS:
                    m_objCommState.OverseeCTS = true;
                    m_objCommState.OverseeDSR = false;
                    m_objCommState.RTSControl = Win32API.RTS_CONTROL_HANDSHAKE;
                    m_objCommState.DTRControl = Win32API.DTR_CONTROL_ENABLE;
                    break;
                case PortControl.FLOW_TYPE_XONOFF:
                    m_objCommState.OverseeCTS = false;
                    m_objCommState.OverseeDSR = true;
                    m_objCommState.RTSControl = Win32API.RTS_CONTROL_ENABLE;
                    m_objCommState.DTRControl = Win32API.DTR_CONTROL_HANDSHAKE;
                    break;
                case Win32API.HARDWARE_FLOW_NONE:
                    m_objCommState.OverseeCTS = false;
                    m_objCommState.OverseeDSR = false;
                    m_objCommState.RTSControl = Win32API.RTS_CONTROL_ENABLE;
                    m_objCommState.DTRControl = Win32API.DTR_CONTROL_ENABLE;
                    break;
                case PortControl.FLOW_TYPE_SELECTVOLUME:
                    ThrowCommException(CommControlException.UNSUPPORT);
                    break;
                default:
                    ThrowCommException(CommControlException.PARAMETER_ERROR);
                    break;
            }

            Win32API.DCB objDCB = m_objCommState;
            UnmanagedMemory objDCBPin = new UnmanagedMemory();
            objDCBPin.PinnedLock(objDCB);
            // SetCommState applies the whole cached DCB, so the baud rate, parity and byte size
            // set earlier are sent to the driver again along with the new flow fields.
            bool result = Win32API.SetCommState(m_objHandle, ref m_objCommState);
            objDCBPin.PinnedUnLock();

            if (result == false)
            {
                ThrowCommException(CommControlException.PORT_ERROR, "Failed : Win32API.SetCommState");
                // Unmanaged関数の戻り値で判断
            }

            m_iCurrentFlowType = iFlow;

            return;
        }

        /// <summary>通信電源状態の検出機能を取得します。</summary>
        /// <returns>検出機能の値を返します。</returns>
        public override int GetCapPowerStatus()
        {
            CheckInitialize();
            return CommControlConst.PORT_CAP_POWER_STANDARD;
        }

        /// <summary>通信ポートのフロー制御機能を取得します。</summary>
        public override int GetFlowControl()
        {
            CheckInitialize();
            return CommControlConst.PORT_FLOW_CONTROL_FREE;
        }

        /// <summary>このオブジェクトを使用して通信を行うために、IOC(<see cref="CommonIOStruct"/>クラス)の設定を行います。<br />
        /// 引数で指定されたIO構造体(<see cref="SerialInitStruct"/>クラス)に基づいて各フィールドを取得し、
        /// フィールドの情報を初期化します。</summary>
        /// <param name="pis">通信ポートを初期化するための情報(<see cref="PortInitStruct"/>クラス)を指定します。<br />
        /// 指定されたオブジェクトは、<see cref="SerialInitStruct"/>クラスでなければなりません。</param>
        public override void Init(PortInitStruct pis)
        {
            // Init may run only once. A second call is reported through ThrowCommException before
            // any field is touched.
            if (m_bInitialize)
            {
                // 通信はすでに初期化されていることを示します
                ThrowCommException(CommControlException.ALREADY_INIT);
            }

            if (!(pis is SerialInitStruct))
            {
                ThrowCommException(CommControlException.PARAMETER_ERROR);
            }

            // The shared settings are applied before the serial-specific ones. m_bInitialize is
            // set only after both return, so a failed check leaves the object not initialized.
            InitializeCommonSettings(pis);

            SerialInitStruct sis = (SerialInitStruct)pis;
            ValidateSetting(sis);

            m_bInitialize = true;
            return;
        }

        /// <summary>引数で指定されたIO構造体(<see cref="SerialInitStruct"/>クラス)の各フィールドの設定値が正しい値かどうかを
        /// チェックし、フィールドの情報を初期化します。</summary>
        /// <param name="sis">通信ポートを初期化するための情報(<see cref="SerialInitStruct"/>クラス)を指定します。</param>
        protected virtual void ValidateSetting(SerialInitStruct sis)
        {
            // Each switch maps the struct's value to the Win32API code stored in a field. Values
            // outside the listed cases are reported as ILLEGAL_PARAMETER.
            ValidateBaudrateSetting(sis);

            switch (sis.GetBitLength())
            {
                case SerialInitStruct.BITLENGTH_7:
                    m_iBitLength = 7;
                    break;
                case SerialInitStruct.BITLENGTH_8:
                    m_iBitLength = 8;
                    break;
                default:
                    ThrowCommException(CommControlException.ILLEGAL_PARAMETER);
                    break;
            }

            switch (sis.GetStopBits())
            {
                case SerialInitStruct.STOPBITS_NONE:
                    m_iStopBits = System.Convert.ToInt32(Win32API.NO_STOPBIT);
                    break;
                case SerialInitStruct.STOPBITS_2:
                    m_iStopBits = System.Convert.ToInt32(Win32API.TWO_STOPBIT);
                    break;
                case SerialInitStruct.STOPBITS_1:
                    m_iStopBits = System.Convert.ToInt32(Win32API.ONE_STOPBIT);
                    break;
                default:
                    ThrowCommException(CommControlException.ILLEGAL_PARAMETER);
                    break;
            }

            switch (sis.GetParity())
            {
                case SerialInitStruct.PARITY_NONE:
                    m_iParity = System.Convert.ToInt32(Win32API.NO_PARITY);
                    break;
                case SerialInitStruct.PARITY_ODD:
                    m_iParity = System.Convert.ToInt32(Win32API.ODD_PARITY);
                    break;
                case SerialInitStruct.PARITY_EVEN:
                    m_iParity = System.Convert.ToInt32(Win32API.EVEN_PARITY);
                    break;
                case SerialInitStruct.PARITY_MARK:
                    m_iParity = System.Convert.ToInt32(Win32API.MARK_PARITY);
                    break;
                case SerialInitStruct.PARITY_SPACE:
                    m_iParity = System.Convert.ToInt32(Win32API.SPACE_PARITY);
                    break;
                default:
                    ThrowCommException(CommControlException.ILLEGAL_PARAMETER);
                    break;
            }

            switch (sis.GetFlowType())
            {
                case SerialInitStruct.FLOW_TYPE_NONE:
                    break;
                case SerialInitStruct.FLOW_TYPE_XONOFF:
                    break;
                case SerialInitStruct.FLOW_TYPE_RTSCTS:
                    break;
                default:
                    // シリアルではポーリング方式は設定できない
                    ThrowCommException(CommControlException.ILLEGAL_PARAMETER);
                    break;
            }
            // The accepted flow value is stored unchanged for SetFlowTypeImpl to apply when the
            // port opens.
            m_iFlowType = sis.GetFlowType();

            return;
        }

        /// <summary>引数で指定されたIO構造体(<see cref="SerialInitStruct"/>クラス)の各フィールドの設定値が正しい値かどうかを
        /// チェックし、ボーレートの情報を初期化します。</summary>
        /// <param name="sis">通信ポートを初期化するための情報(<see cref="SerialInitStruct"/>クラス)を指定します。</param>
        protected virtual void ValidateBaudrateSetting(SerialInitStruct sis)
        {
            // アクセスメソッドからdefaultを含む値の取得
            m_iBaudRate = sis.GetBaudRate();
        }

        /// <summary>通信ポートをオープンし、通信ポートの設定を初期化します。</summary>
        public override void PortOpen()
        {
            CheckInitialize();
            if (m_bOpen)
            {
                ThrowCommException(CommControlException.ALREADY_OPENED);
            }

            // Opens the port for reading and writing with no sharing and FILE_FLAG_OVERLAPPED. The
            // overlapped flag lets the read and write paths pass OVERLAPPED blocks, and because
            // nothing is shared, a second opener gets ERROR_ACCESS_DENIED.
            m_objHandle = Win32API.CreateFile(m_strPortName, Win32API.GENERIC_READ | Win32API.GENERIC_WRITE, Win32API.FILE_SHARE_NONE, System.IntPtr.Zero, Win32API.OPEN_EXISTING, Win32API.FILE_FLAG_OVERLAPPED, System.IntPtr.Zero);
            if (m_objHandle.Equals((System.IntPtr)(-1)))
            {
                // エラーが発生した時には、INVALID_HANDLE_VALUEを返す
                // API側のエラーコードを参照して機能エラーを報告する。
                uint uiAPIError = (uint)Marshal.GetLastWin32Error();
                int iError = CommControlException.PORT_ERROR; // デフォルトは他のエラー
                // Example: a port name that does not exist gives ERROR_FILE_NOT_FOUND and
                // NO_EXIST_PORT, a port already open elsewhere gives ERROR_ACCESS_DENIED and
                // PORT_IN_USED, and any other code gives PORT_ERROR.
                switch (uiAPIError)
                {
                    case Win32API.ERROR_ACCESS_DENIED:    // ポートがビジーな状態
                        iError = CommControlException.PORT_IN_USED;
                        break;
                    case Win32API.ERROR_FILE_NOT_FOUND:   // ポートが存在しない
                        iError = CommControlException.NO_EXIST_PORT;
                        break;
                    default:
                        iError = CommControlException.PORT_ERROR;
                        break;
                }
                ThrowCommException(iError);
            }

            try
            {
                InitializePortSetting();
            }
            catch (CommControlException cce)
            {
                // If setting up the port fails, the handle is closed before the exception is
                // rethrown. m_bOpen stays false, so PortOpen can be called again.
                Win32API.CloseHandle(m_objHandle);
                throw cce;
            }

            m_bOpen = true;
        }

        /// <summary>通信ポートの設定を初期化を行います。</summary>
        protected virtual void InitializePortSetting()
        {
            // Comm State初期化
            m_objCommState.DCBlength = 28;                 // ＤＣＢ構造体のサイズ[byte]
            m_objCommState.BaudRate = m_iBaudRate;            // 通信先機器に合わせる。
            m_objCommState.Parity = System.Convert.ToByte(m_iParity);    // パリティ設定
            m_objCommState.StopBits = System.Convert.ToByte(m_iStopBits);  // ストップビット数
            m_objCommState.ByteSize = System.Convert.ToByte(m_iBitLength);  // データビット数
            m_objCommState.IsBinaly = true;               // バイナリモード
            m_objCommState.ParityCheck = (m_iParity == Win32API.NO_PARITY) ? false : true; // パリティチェック 
            m_objCommState.OverseeCTS = false;            // CTSをチェックしない。
            m_objCommState.OverseeDSR = false;            // DSRをチェックしない。
            m_objCommState.DTRControl = Win32API.DTR_CONTROL_ENABLE; // DTRを常にON
            m_objCommState.DSRSensitivity = false;          // ＤＳＲセンシティブ機能をオフ
            m_objCommState.TXContinueOnXoff = false;        // フロー制御なしで送信
            m_objCommState.InX = false;                // ＸＯＮ値での取り込み
            m_objCommState.OutX = false;               // ＸＯＮ値への置き換えなし
            m_objCommState.RTSControl = Win32API.RTS_CONTROL_ENABLE; // RTSを常にON
            m_objCommState.AbortOnError = true;          // ＲＸエラーで通信を終了。
            m_objCommState.IgnoreNullCharacter = false;   // NULL文字の捨てない
            m_objCommState.TransactParityError = (m_iParity == Win32API.NO_PARITY) ? false : true; // パリティエラーの文字はNULL置き換え
            m_objCommState.wReserved = 0;
            m_objCommState.wReserved1 = 0;
            // フロー制御の設定
            m_iCurrentFlowType = -1;   // 強制的に前の設定通りにさせない
            // This is the only place where InitializePortSetting sends the DCB. SetFlowTypeImpl
            // passes the whole structure built above, so the baud rate and framing take effect
            // here too.
            SetFlowTypeImpl(m_iFlowType);
            // Comm TimeOutの初期化
            double dTime = System.Convert.ToDouble(m_iBitLength)
                         + System.Convert.ToDouble(m_iStopBits) * 0.5 + 1;
            if (m_iParity != Win32API.NO_PARITY)
            {
                dTime++;
            }
            // ビット転送時間(1/BaudRate秒)１文字の送信に必要な時間を加算(秒単位  20060424
            dTime *= 1000.0 / System.Convert.ToDouble(m_iBaudRate);
            // Ｍｓに計算
            dTime *= 4.0;
            // ReadIntervalTimeoutは、0になると受信できるまでreadが戻らないので、1以上耐えず指定する様にする。
            dTime += 1.0;
            // The read interval is four character times plus 1 ms. A character time is data bits +
            // stop-bit code × 0.5 + 1 start bit, plus 1 more with parity, multiplied by 1000/baud
            // ms. Example: 8 data bits, stop-bit code 0, no parity and 9600 baud give 9 × 0.104 =
            // 0.94 ms. Times 4 is 3.75, plus 1 is 4.75, and ToUInt32 rounds that to 5 ms.
            m_objCommTimeouts.ReadIntervalTimeout = System.Convert.ToUInt32(dTime);
            m_objCommTimeouts.ReadTotalTimeoutMultiplier = 0;  // 受信
            // The total timeouts are plain constants with zero multipliers, so the limit does not
            // grow with the number of bytes.
            m_objCommTimeouts.ReadTotalTimeoutConstant = System.Convert.ToUInt32(m_iInputTimeout);
            m_objCommTimeouts.WriteTotalTimeoutMultiplier = 0;  // 送信
            m_objCommTimeouts.WriteTotalTimeoutConstant = System.Convert.ToUInt32(m_iOutputTimeout);

            Win32API.COMMTIMEOUTS objComTimeouts = m_objCommTimeouts;
            UnmanagedMemory objTimeoutsPin = new UnmanagedMemory();
            objTimeoutsPin.PinnedLock(objComTimeouts);
            // Sent right away so that the driver and the cached m_objCommTimeouts agree from the
            // start. Later reads and writes resend the timeouts only when a constant changes.
            bool result = Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts);
            objTimeoutsPin.PinnedUnLock();

            if (result == false)
            {
                ThrowCommException(CommControlException.PORT_ERROR); // Unmanaged関数の戻り値で判断
            }

            // 非同期処理(オーバーラップド)用のメモリ領域を初期化する。
            m_objReadCompleteEvent = new System.Threading.ManualResetEvent(false);
            // The driver signals these events when an overlapped operation completes. Their
            // handles go into the OVERLAPPED blocks below.
            m_objWriteCompleteEvent = new System.Threading.ManualResetEvent(false);

            // Write用
            UnmanagedMemory objWritePin = new UnmanagedMemory();
            // The event handle must be set before StructureToPtr, because the driver sees only the
            // unmanaged copy, not later changes to the managed struct.
            m_objWriteOverlapped.hEvent = m_objWriteCompleteEvent.Handle;
            int objeWriteSize = Marshal.SizeOf(m_objWriteOverlapped);
            // The OVERLAPPED block is copied into unmanaged memory that keeps a fixed address for
            // as long as the port is open. The driver still uses it after ReadFile or WriteFile
            // returns, and PortClose frees it.
            m_pWriteOverlapped = System.Runtime.InteropServices.Marshal.AllocHGlobal(objeWriteSize);
            objWritePin.PinnedLock(m_objWriteOverlapped);
            System.Runtime.InteropServices.Marshal.StructureToPtr(m_objWriteOverlapped, m_pWriteOverlapped, true);
            objWritePin.PinnedUnLock();

            // Read用
            UnmanagedMemory objReadPin = new UnmanagedMemory();
            m_objReadOverlapped.hEvent = m_objReadCompleteEvent.Handle;
            int objeReadSize = Marshal.SizeOf(m_objReadOverlapped);
            // Reads get their own block and event, so a read and a write can be pending at the
            // same time.
            m_pReadOverlapped = System.Runtime.InteropServices.Marshal.AllocHGlobal(objeReadSize);
            objReadPin.PinnedLock(m_objReadOverlapped);
            System.Runtime.InteropServices.Marshal.StructureToPtr(m_objReadOverlapped, m_pReadOverlapped, true);
            objReadPin.PinnedUnLock();
        }

        /// <summary>通信ポートをクローズして、非同期処理用のメモリ領域を開放します。</summary>
        public override void PortClose()
        {
            CheckOpenPort();
            m_bOpen = false;
            Win32API.CloseHandle(m_objHandle);

            // 非同期処理(オーバーラップド)用のメモリ領域を開放する。
            if (m_pWriteOverlapped != System.IntPtr.Zero)
            {
                // Each pointer is freed only if InitializePortSetting got far enough to allocate
                // it, since both start as IntPtr.Zero.
                System.Runtime.InteropServices.Marshal.FreeHGlobal(m_pWriteOverlapped);
            }
            if (m_pReadOverlapped != System.IntPtr.Zero)
            {
                System.Runtime.InteropServices.Marshal.FreeHGlobal(m_pReadOverlapped);
            }
        }

        /// <summary>通信ポートの再接続を行います。<br />
        /// シリアルインターフェースでは、ポートのオープン状態の確認のみ行います。</summary>
        public override void PortReconnect()
        {
            CheckOpenPort();
        }
        /// <summary>通信ポートをリセットします。<br />
        /// シリアルインターフェースでは、ポートのオープン状態の確認のみ行います。</summary>
        public override void PortReset()
        {
            CheckOpenPort();
        }
        /// <summary>通信ポートにデータを送信します。</summary>
        /// <param name="abyData">送信するデータを指定します。</param>
        /// <param name="iOffset">送信するデータの開始位置を指定します。</param>
        /// <param name="iOutputLength">送信データのサイズ(バイト単位)を指定します。</param>
        /// <returns>送信して受け入れられたバイト数を返します。</returns>
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
        {
            CheckOpenPort();
            // Uses the port's configured output timeout instead of a per-call value.
            return PortWriteImpl(abyData, iOffset, iOutputLength, m_iOutputTimeout);
        }

        /// <summary>通信ポートにデータを送信します。</summary>
        /// <param name="abyData">送信するデータを指定します。</param>
        /// <param name="iOffset">送信するデータの開始位置を指定します。</param>
        /// <param name="iOutputLength">送信データのサイズ(バイト単位)を指定します。</param>
        /// <param name="iTimeout">送信データのタイムアウトの値(ミリ秒単位)を指定します。
        /// <c>iTimeout</c>に0を指定すると、タイムアウトは発生しません。
        /// 通信データキュー(<see cref="DataQueue"/>クラス)で送信を行っている場合は無視されます。</param>
        /// <returns>送信して受け入れられたバイト数を返します。</returns>
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
        {
            CheckOpenPort();
            return PortWriteImpl(abyData, iOffset, iOutputLength, iTimeout);
        }

        /// <summary>通信ポートにデータを送信します。</summary>
        /// <param name="abyData">送信するデータを指定します。</param>
        /// <param name="iOffset">送信するデータの開始位置を指定します。</param>
        /// <param name="iOutputLength">送信データのサイズ(バイト単位)を指定します。</param>
        /// <param name="iTimeout">送信データのタイムアウトの値(ミリ秒単位)を指定します。
        /// <c>iTimeout</c>に0を指定すると、タイムアウトは発生しません。
        /// 通信データキュー(<see cref="DataQueue"/>クラス)で送信を行っている場合は無視されます。</param>
        /// <returns>送信して受け入れられたバイト数を返します。</returns>
        protected virtual int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
        {
            // Writeは、オーバーラップド処理を行う。   20060404
            int retrunValue = 0;

            // Rejects null data, a negative offset or timeout, and a length of zero or less. The
            // next check requires offset + length to fit in the array. Example: a 10-byte array
            // with offset 4 and length 7 is rejected because 11 > 10.
            if (abyData == null || iOffset < 0 || iOutputLength <= 0 || iTimeout < 0)
            {
                // 出力データの配列オブジェクトがヌルである
                ThrowCommException(CommControlException.PARAMETER_ERROR);
            }
            if (abyData.Length < (iOffset + iOutputLength))
            {
                ThrowCommException(CommControlException.PARAMETER_ERROR);
            }

            // One call writes at most the output buffer size, and the return value tells the
            // caller how many bytes went out, so a longer message takes several calls. Example:
            // with a 512-byte buffer, a 1000-byte request writes at most 512 bytes.
            if (m_iOutputBufferSize < iOutputLength)
            {
                iOutputLength = m_iOutputBufferSize;
            }
            uint lLength = System.Convert.ToUInt32(iOutputLength);
            uint[] adummy = new uint[1];

            // Timeoutを設定
            if (m_objCommTimeouts.WriteTotalTimeoutConstant != System.Convert.ToUInt32(iTimeout))
            {
                // Only a changed timeout triggers SetCommTimeouts. The cached struct is updated
                // first and sent whole, so the read timeouts go back to the driver unchanged.
                m_objCommTimeouts.WriteTotalTimeoutConstant = System.Convert.ToUInt32(iTimeout);

                Win32API.COMMTIMEOUTS objComTimeouts = m_objCommTimeouts;
                UnmanagedMemory objTimeoutsPin = new UnmanagedMemory();
                objTimeoutsPin.PinnedLock(objComTimeouts);
                bool result = Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts);
                objTimeoutsPin.PinnedUnLock();

                if (!result)
                {
                    ThrowCommException(CommControlException.PORT_ERROR);
                }
            }

            UnmanagedMemory objWritepin = new UnmanagedMemory();
            UnmanagedMemory objWriteOvlppedpin = new UnmanagedMemory();
            // The data array and the OVERLAPPED memory stay pinned for the whole write, because
            // the driver reads from the array's address after WriteFile returns.
            objWritepin.PinnedLock(abyData);
            objWriteOvlppedpin.PinnedLock(m_pWriteOverlapped);
            try
            {
                // Passes the address of abyData[iOffset], so the write starts at the offset
                // without copying the array.
                IntPtr abyDataAdrress = Marshal.UnsafeAddrOfPinnedArrayElement(abyData, iOffset);
                // Reset before starting so GetOverlappedResult cannot see a signal left over from
                // an earlier write.
                m_objWriteCompleteEvent.Reset();

                retrunValue = 0;
                Win32API.WriteFile(m_objHandle, abyDataAdrress, lLength, out adummy[0], m_pWriteOverlapped);
                // With bWait set to true, this blocks until the write completes or the total write
                // timeout ends. The byte count it reports becomes the return value.
                Win32API.GetOverlappedResult(m_objHandle, m_pWriteOverlapped, out adummy[0], true);
                retrunValue = System.Convert.ToInt32(adummy[0]);
            }
            catch (System.Exception e)
            {
                // Any exception from the calls above becomes a return value of 0 bytes instead of
                // reaching the caller.
                retrunValue = 0;
            }
            finally
            {
                // Released in finally, so both pins are freed whether or not the write threw.
                objWriteOvlppedpin.PinnedUnLock();
                objWritepin.PinnedUnLock();
            }
            return retrunValue;
        }

        /// <summary>通信ポートからデータを受信します。</summary>
        /// <param name="abyDataBuffer">受信したデータを保存するための配列を指定します。</param>
        /// <param name="iLength">受信するデータのサイズ(バイト単位)を指定します。</param>
        /// <returns>受信したデータのサイズ(バイト単位)を返します。</returns>
        public override int PortRead(byte[] abyDataBuffer, int iLength)
        {
            CheckOpenPort();
            return PortReadImpl(abyDataBuffer, iLength, m_iInputTimeout);
        }

        /// <summary>通信ポートからデータを受信します。</summary>
        /// <param name="abyDataBuffer">受信したデータを保存するための配列を指定します。</param>
        /// <param name="iLength">受信するデータのサイズ(バイト単位)を指定します。</param>
        /// <param name="iTimeout">受信のタイムアウトの値(ミリ秒単位)を指定します。
        /// <c>iTimeout</c>に0を指定すると、タイムアウトは発生しません。</param>
        /// <returns>受信したデータのサイズ(バイト単位)を返します。</returns>
        public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
        {
            CheckOpenPort();
            return PortReadImpl(abyDataBuffer, iLength, iTimeout);
        }

        /// <summary>通信ポートからデータを受信します。</summary>
        /// <param name="abyDataBuffer">受信したデータを保存するための配列を指定します。</param>
        /// <param name="iLength">受信するデータのサイズ(バイト単位)を指定します。</param>
        /// <param name="iTimeout">受信のタイムアウトの値(ミリ秒単位)を指定します。
        /// <c>iTimeout</c>に0を指定すると、タイムアウトは発生しません。</param>
        /// <returns>受信したデータのサイズ(バイト単位)を返します。</returns>
        protected virtual int PortReadImpl(byte[] abyDataBuffer, int iLength, int iTimeout)
        {
            // Same argument rules as for writes, but with no offset: reads always fill
            // abyDataBuffer starting at index 0.
            if (abyDataBuffer == null || iLength <= 0 || iTimeout < 0)
            {
                // 受信データ格納用の配列がヌルである
                ThrowCommException(CommControlException.PARAMETER_ERROR);
            }
            if (abyDataBuffer.Length < iLength)
            {
                ThrowCommException(CommControlException.PARAMETER_ERROR);
            }

            int retrun = iLength;
            if (iLength > m_iInputBufferSize)
            {
                retrun = m_iInputBufferSize;
            }
            int returnValue = 0;
            uint[] adummy = new uint[1];
            uint uiLength = System.Convert.ToUInt32(iLength);

            // Read処理を行う為のタイムアウト時間設定
            if (m_objCommTimeouts.ReadTotalTimeoutConstant != System.Convert.ToUInt32(iTimeout))
            {
                // As with writes, only a changed read timeout is sent, together with the cached
                // write values.
                m_objCommTimeouts.ReadTotalTimeoutConstant = System.Convert.ToUInt32(iTimeout);

                Win32API.COMMTIMEOUTS objComTimeouts = m_objCommTimeouts;
                UnmanagedMemory objTimeoutsPin = new UnmanagedMemory();
                objTimeoutsPin.PinnedLock(objComTimeouts);
                bool timeoutResult = Win32API.SetCommTimeouts(m_objHandle, ref m_objCommTimeouts);
                objTimeoutsPin.PinnedUnLock();

                if (!timeoutResult)
                {
                    ThrowCommException(CommControlException.PORT_ERROR);
                }
            }

            // データの非同期読込み
            m_objReadCompleteEvent.Reset();

            byte[] pabyDataBuffer = abyDataBuffer;
            UnmanagedMemory objReadpin = new UnmanagedMemory();
            UnmanagedMemory objReadOvlapedpin = new UnmanagedMemory();
            // The buffer and the OVERLAPPED memory stay pinned across ReadFile and the blocking
            // wait, because the driver fills the buffer asynchronously.
            objReadpin.PinnedLock(abyDataBuffer);
            objReadOvlapedpin.PinnedLock(m_pReadOverlapped);
            Win32API.ReadFile(m_objHandle, pabyDataBuffer, uiLength, out adummy[0], m_pReadOverlapped);
            // The read completes when iLength bytes arrive, when the gap between bytes passes the
            // interval set at open, or when the total constant passes. In the last case it may
            // complete with nothing received.
            bool readResult = Win32API.GetOverlappedResult(m_objHandle, m_pReadOverlapped, out adummy[0], true);
            objReadOvlapedpin.PinnedUnLock();
            objReadpin.PinnedUnLock();

            // A completed read of 0 bytes is treated as a timeout unless the last Win32 error is
            // nonzero, in which case PORT_ERROR is thrown with that code in the message. A failed
            // GetOverlappedResult leaves the result at 0 without throwing.
            if (readResult)
            {
                returnValue = System.Convert.ToInt32(adummy[0]);
                if (returnValue == 0)
                {
                    int ierr = Marshal.GetLastWin32Error();
                    if (ierr != 0)
                    {
                        String msg = @"Read error :" + (System.Convert.ToString(ierr));
                        throw new CommControlException(CommControlException.PORT_ERROR, msg);
                    }
                }
            }

            // 返却値が0の時 かつ、ReadでのSleepを利用する場合
            if (returnValue == 0 && m_bSleepRead)
            {
                // Only empty reads sleep. A caller polling in a loop waits 25 ms after each empty
                // read instead of spinning, while reads that got data return at once.
                try
                {
                    // waiting 25ms
                    // BT接続機器と通信する場合、Read処理に20msec以下のWait処理が
                    // 入っていると、機器がオフラインにも関わらず送受信のread()で受信状態を返すことがあるため
                    // wait時間を20msecから25msecに変更する。
                    Thread.Sleep((25));
                }
                catch
                {
                    // No processing
                }
            }

            return returnValue;
        }

        /// <summary>通信ポートの入出力バッファをクリアします。</summary>
        /// <param name="iClear">通信ポートの入出力バッファを指定します。<br />
        /// 指定できる値は下記の通りです。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.SEND_BUFF"/> ： 送信バッファ</item>
        ///   <item><see cref="PortControl.RECV_BUFF"/> ： 受信バッファ</item>
        ///   <item><see cref="PortControl.SEND_RECV_BUFF"/> ： 送信バッファと受信バッファ</item>
        /// </list></param>
        public override void PortClear(int iClear)
        {
            CheckOpenPort();
        }

        /// <summary>通信ポートに対して入出力制御を行います。<br />
        /// シリアルインターフェースは、この動作はありません。</summary>
        /// <param name="cis">入出力制御のパラメータ(<see cref="CommonIOStruct"/>クラス)を指定します。</param>
        public override void PortIoControl(CommonIOStruct cis)
        {
            CheckOpenPort();
            if (cis == null)
            {
                ThrowCommException(CommControlException.PARAMETER_ERROR);
            }
            return;
        }

        /// <summary>通信電源状態の確認を行います。
        /// 通信電源状態が<see cref="CommControlException.ON"/>になるか、
        /// 処理時間経過時に、その値を返します。</summary>
        /// <returns>通信電源状態を返します。</returns>
        public override int CheckPowerStatus()
        {
            CheckOpenPort();
            int returnValue = SubCheckPowerStatus();
            // Deadline in milliseconds. Ticks are 100 ns, so dividing by 10000 gives ms, and +100
            // allows about 100 ms. The loop subtracts the same offset, so the offset cancels out.
            long startTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000 + 100;
            object objWaitTime = new Object();

            // Polls until the lines show ON or the deadline passes, waiting
            // m_iOfflineRetryIntervalTime ms between checks on a local lock object that nothing
            // else can pulse. Example: with a 30 ms interval, checks follow at about 30, 60, 90
            // and 120 ms. The last status read is returned, ON or not.
            while ((returnValue != CommControlException.ON) &&
                ((DateTime.Now.Ticks - 621355968000000000L) / 10000) < startTime)
            {
                try
                {
                    lock (objWaitTime)
                    {
                        Monitor.Wait(objWaitTime, TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
                    }
                }
                catch (ThreadInterruptedException)
                {
                    // No processing
                }

                returnValue = SubCheckPowerStatus();
            }

            return returnValue;
        }

        /// <summary> シリアルポートの通信電源状態を確認します </summary>
        /// <returns> 通信電源状態を返します </returns>
        protected internal virtual int SubCheckPowerStatus()
        {
            uint dwModemStatus = 0;

            if (!Win32API.GetCommModemStatus(m_objHandle, out dwModemStatus))
            {
                // ポートハンドルが不正な場合とドライバで内部処理のエラーがあった場合
                ThrowCommException(CommControlException.PORT_ERROR);
            }

            m_uiPortError = dwModemStatus;
            // Bit 1 is set when DSR is low and bit 2 when CTS is low, so both low gives 3. Only 0,
            // meaning both lines are high, is replaced by CommControlException.ON.
            int iStatus = 0;

            //　　　ＣＴＳ・・・送信要求
            //　　　ＤＳＲ・・・デバイス準備完了
            if ((dwModemStatus & Win32API.MS_DSR_ON) == 0)
            {
                // ＤＳＲが０の為、通信が不可な状態
                iStatus = iStatus | 1;
            }

            if ((dwModemStatus & Win32API.MS_CTS_ON) == 0)
            {
                // ＣＴＳが０の為、送信不可な状態
                iStatus = iStatus | 2;
            }

            if (iStatus == 0)
            {
                iStatus = CommControlException.ON;
            }

            return iStatus;
        }

        /// <summary>指定されたフロー情報に対する通信電源状態の確認を行います。</summary>
        /// <param name="iFlow">フロー制御のフロー情報を指定します。<br />
        /// 指定できるフロー情報は下記の通りです。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.FLOW_TYPE_XONOFF"/> ： DSRを確認します。</item>
        ///   <item><see cref="PortControl.FLOW_TYPE_RTSCTS"/> ： CTSを確認します。</item>
        ///   <item><c>フロー制御なし</c> ： <see cref="CheckPowerStatus()"/>の結果を返します。</item>
        /// </list></param>
        /// <returns>通信電源状態を返します。</returns>
        public override int CheckPowerStatus(int iFlow)
        {
            CheckOpenPort();

            uint dwModemStatus = 0;

            if (!Win32API.GetCommModemStatus(m_objHandle, out dwModemStatus))
            {
                // ポートハンドルが不正な場合とドライバで内部処理のエラーがあった場合
                ThrowCommException(CommControlException.PORT_ERROR);
            }

            m_uiPortError = dwModemStatus;

            int iStatus = 0;

            // XON/XOFF checks only DSR and RTS/CTS checks only CTS, so the other line does not
            // affect the result. The no-flow case ignores the status read above and runs the
            // polling overload, which can wait about 100 ms.
            switch (iFlow)
            {
                case PortControl.FLOW_TYPE_XONOFF:
                    if ((dwModemStatus & Win32API.MS_DSR_ON) == 0)
                    {
                        // ＤＳＲが０の為、通信が不可な状態
                        iStatus = iStatus | 1;
                    }
                    break;
                case PortControl.FLOW_TYPE_RTSCTS:
                    if ((dwModemStatus & Win32API.MS_CTS_ON) == 0)
                    {
                        // ＣＴＳが０の為、送信不可な状態
                        iStatus = iStatus | 2;
                    }
                    break;
                case SerialInitStruct.FLOW_TYPE_NONE:
                    iStatus = CheckPowerStatus();
                    break;
                default:
                    ThrowCommException(CommControlException.PARAMETER_ERROR);
                    break;
            }

            if (iStatus == 0)
            {
                iStatus = CommControlException.ON;
            }

            return iStatus;
        }

        /// <summary>通信ポートの状態を確認し、その通信状態を返します。<br />
        /// 通信状態は、下記の値の組み合わせで判断します。
        /// <list type="bullet">
        ///   <item><c>1</c> ： フレーミングエラー</item>
        ///   <item><c>2</c> ： オーバーラン</item>
        ///   <item><c>4</c> ： パリティエラー</item>
        ///   <item><c>0</c> ： 正常</item>
        /// </list></summary>
        /// <returns>通信ポートの状態を返します。</returns>
        public override int CheckPortStatus()
        {
            CheckOpenPort();
            return CheckPortStatusImpl();
        }

        /// <summary>通信ポートの状態を確認し、その通信状態を返します。<br />
        /// 通信状態は、下記の値の組み合わせで判断します。
        /// <list type="bullet">
        ///   <item><c>1</c> ： フレーミングエラー</item>
        ///   <item><c>2</c> ： オーバーラン</item>
        ///   <item><c>4</c> ： パリティエラー</item>
        ///   <item><c>0</c> ： 正常</item>
        /// </list></summary>
        /// <returns>通信ポートの状態を返します。</returns>
        protected virtual int CheckPortStatusImpl()
        {
            int status = 0;
            uint dwError = 0;

            //  ClearCommError()の第３引数であるLPCOMSTATを無視する為、IntPtr.Zeroを指定する。
            if (Win32API.ClearCommError(m_objHandle, out dwError, System.IntPtr.Zero) == false)
            {
                // Unmanaged側でエラーがあった時
                throw new CommControlException(CommControlException.PORT_ERROR);
            }
            // ClearCommError also resets the driver's error flags, so each error is reported once.
            // When it reports none, the value saved by the last power check is tested instead and
            // then set to zero, so that fallback is used at most once.
            if (dwError == 0)
            {
                dwError = m_uiPortError;
            }
            m_uiPortError = 0;

            // Example: dwError 0x0A has the 0x08 and 0x02 bits set, giving status 1 | 2 = 3.
            if ((dwError & 0x08) == 0x08)
            {
                // フレーミングエラー
                status |= 1;
            }
            if ((dwError & 0x02) == 0x02)
            {
                // オーバーラン
                status |= 2;
            }
            if ((dwError & 0x04) == 0x04)
            {
                // パリティエラー
                status |= 4;
            }

            return status;
        }

        /// <summary>通信ハードウェアのフロー制御の設定を行います。</summary>
        /// <param name="iFlow">フロー制御の状態を指定します。 <br />
        /// 指定できるフロー制御は、次の通りです。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.FLOW_TYPE_XONOFF"/> ： Xon/Xoffフロー制御</item>
        ///   <item><see cref="PortControl.FLOW_TYPE_RTSCTS"/> ： RTS/CTSフロー制御</item>
        /// </list></param>
        public override void SetFlowType(int iFlow)
        {
            CheckOpenPort();
            // Requires an open port because SetFlowTypeImpl sends the DCB to the handle.
            SetFlowTypeImpl(iFlow);
        }

        /// <summary>通信ハードウェアのフロー制御の取得を行います。</summary>
        /// <returns>フロー制御の状態を返します。
        /// フロー制御の状態は、次の通りです。
        /// <list type="bullet">
        ///   <item><see cref="PortControl.FLOW_TYPE_XONOFF"/> ： Xon/Xoffフロー制御</item>
        ///   <item><see cref="PortControl.FLOW_TYPE_RTSCTS"/> ： RTS/CTSフロー制御</item>
        /// </list></returns>
        public override int GetFlowType()
        {
            CheckOpenPort();
            // Reports from the cached DCB, so the result reflects the last setting applied through
            // this class.
            return GetFlowTypeImpl();
        }
    }
}
