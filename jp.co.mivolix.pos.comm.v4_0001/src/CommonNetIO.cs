/*
 * Base for network (TCP/UDP) ports. Each public operation checks the initialized and open flags
 * inherited from CommonPortIO, then forwards to an abstract Impl method, with no locking or
 * argument checks of its own. Init and PortOpen set their flag only after the Impl call returns,
 * so an exception leaves the earlier state in place. PortClose clears the open flag only after
 * PortCloseImpl succeeds. The protected fields hold the socket objects and tuning values
 * (timeouts, UDP retries, offline count) that subclasses read and write.
 */
using static jp.co.mivolix.pos.comm.v4_0001.CommControlConst;
namespace jp.co.mivolix.pos.comm.v4_0001 {
    public abstract class CommonNetIO : CommonPortIO {

        //使用TCPソケットオブジェクト
        protected System.Net.Sockets.TcpClient m_sTcp = null;
        /// <summary>
        /// 使用するリモートポート
        /// </summary>
        protected int m_iTcpPort = 0;
        //ネットワーク通信ストリーム
        protected System.Net.Sockets.NetworkStream m_nsTcp = null;
        // 使用UDPソケットオブジェクト
        protected CustomUdpClient m_dsUdp = null;
        //UDPポート
        protected int m_iUdpPort = 0;

        // ネットワーク通信は、フロー制御はない。
        // そのため、フロー制御情報も設定しない。
        // とりあえず、内容を有して（OFFはフロー制御のONとして扱う）初期化しておく。
        // 
        protected int m_iFlowType = ICommControlConst.PORT_FLOW_CONTROL_FIXED_ON;
        //フロー制御モード
        protected int m_iFlowControl = ICommControlConst.PORT_FLOW_CONTROL_FIXED_ON;

        // ネットワークは、機能能力なし。
        // とりあえず、内容を有して（PowerStatusは機能ありの扱い）初期化しておく。
        protected int m_iCapPowerStatus = ICommControlConst.PORT_CAP_POWER_ADVANCED;
        /// <summary>
        /// プリンタの状態格納変数
        /// </summary>
        protected int m_iPowerStatus = ICommControlConst.PORT_POWER_UNKNOWN;
        //送信タイムアウト
        protected int m_iUdpTransmitTimeout = 1000;
        //受信タイムアウト
        protected int m_iUdpReceiveTimeout = 1000;
        //バッファサイズ
        protected int m_iUdpBufferSize = 512;
        /// <summary>
        /// 接続タイムアウト
        /// </summary>
        protected int m_iConnectTimeout = 1000;
        /// <summary>
        /// InetAdress クラスインスタンス
        /// </summary>
        protected System.Net.IPAddress m_iaDevice = null;
        /// <summary>
        /// UDPポートリトライ回数
        /// </summary>
        protected int m_iUdpRetryCount = 3;
        /// <summary>
        /// UDPポートリトライ間隔
        /// </summary>
        protected int m_iUdpRetryIntervalTime = 50;

        /// <summary>
        /// プリンタのオフライン認識回数(TCP)
        /// </summary>
        protected int m_iOfflineCount = 2;
        

        /// <summary>
        /// Subclasses implement these. The public wrappers below call them only after the
        /// initialized or open check has passed.
        /// </summary>
        protected abstract void SetFlowTypeImpl(int iFlow);
        protected abstract void InitImpl(PortInitStruct pis);
        protected abstract void PortOpenImpl();
        protected abstract void PortCloseImpl();
        protected abstract void PortResetImpl();
        protected abstract void PortClearImpl(int iClear);
        protected abstract int PortWriteImpl(byte[] abyData, int iOffset, int iLength, int iTimeout);
        protected abstract int PortReadImpl(byte[] abyBuffer, int iLength, int iTimeout);
        protected abstract void PortIoControlImpl(CommonIOStruct cis);
        protected abstract int CheckPowerStatusImpl(int iFlow);
        protected abstract int CheckPowerStatusImpl();
        protected abstract int CheckPortStatusImpl();

        protected abstract void PortReconnectImpl();

        /// <summary>
        /// Needs only Init, not an open port, and returns the field as the subclass set it or as
        /// its default.
        /// </summary>
        public override int GetFlowControl() {
            CheckInitialize();
            return m_iFlowControl;
        }
        public override int GetFlowType() {
            CheckOpenPort();
            return m_iFlowType;
        }
        /// <summary>
        /// PORT_FLOW_CONTROL_FREE and PORT_FLOW_CONTROL_FIXED_ON both reach SetFlowTypeImpl as
        /// PORT_FLOW_ON. Any other value, including an unlisted one, goes through unchanged, so
        /// range checking is left to the subclass.
        /// </summary>
        public override void SetFlowType(int iFlow) {
            CheckOpenPort();
            int iTmp_Flow = iFlow;
            if ((iFlow == ICommControlConst.PORT_FLOW_CONTROL_FREE)
                || (iFlow == ICommControlConst.PORT_FLOW_CONTROL_FIXED_ON)) {
                    iTmp_Flow = ICommControlConst.PORT_FLOW_ON;
            }
                
            SetFlowTypeImpl(iTmp_Flow);
        }

        //状態認識能力
        public override int GetCapPowerStatus() {
            CheckInitialize();
            return m_iCapPowerStatus;
        }

        /// <summary>
        /// OPOSのCheckPowerStatus 通信制御よりプリンタ状態を取得する処理です。
        /// </summary>
        /// <returns>プリンタ状態</returns>
        public override int CheckPowerStatus(int iFlow) {
            CheckOpenPort();
            // Only the four named flow values are accepted; anything else raises PORT_ERROR_PARAM.
            // Unlike the base-class version, the value is then handed on to
            // CheckPowerStatusImpl(int) rather than dropped.
            if ((iFlow != ICommControlConst.PORT_FLOW_CONTROL_FIXED_ON)
                & (iFlow != ICommControlConst.PORT_FLOW_CONTROL_FREE)
                & (iFlow != ICommControlConst.PORT_FLOW_OFF)
                & (iFlow != ICommControlConst.PORT_FLOW_ON)) {
                    ThrowCommException(ICommControlConst.PORT_ERROR_PARAM);
            }
            return CheckPowerStatusImpl(iFlow);
        }

        /// <summary>
        /// OPOSのCheckPowerStatus 通信制御よりプリンタ状態を取得する処理です。
        /// </summary>
        /// <returns>プリンタ状態</returns>
        public override int CheckPowerStatus() {
            CheckOpenPort();
            return CheckPowerStatusImpl();
        }

        /// <summary>
        /// プリンタ状態確認メソッドです。
        /// </summary>
        /// <returns>プリンタ状態</returns>
        public override int CheckPortStatus() {
            CheckOpenPort();
            return CheckPortStatusImpl();
        }


        /// <summary>
        /// 通信準備を行います。<BR>
        /// 接続オブジェクトの生成、接続オブジェクト初期化処理を行います。
        /// </summary>
        /// <param name="pis">通信クラス</param>
        public override void Init(PortInitStruct pis) {
            // A second Init on the same object is refused with PORT_ERROR_INITIALIZED before
            // InitImpl runs.
            if (m_bInitialize) {
                ThrowCommException(PORT_ERROR_INITIALIZED);
            }
            
            //初期化を行う。
            InitImpl(pis);
            //初期化済みであることを設定する。
            m_bInitialize = true;
        }

        /// <summary>
        /// ネットワークポートをOpenします。
        /// </summary>
        public override void PortOpen() {
            CheckInitialize();
            // No named mutex is taken here, unlike CommonParallelIO. As far as this class is
            // concerned, two objects may open the same port name.
            if(m_bOpen){
                ThrowCommException(PORT_ERROR_ALREADYOPEN);
            }
            //ネットワークポートに接続する。
            PortOpenImpl();
            //ポートはオープンされている
            m_bOpen = true;
        }

        /// <summary>
        /// ネットワークポートをCloseします。
        /// </summary>
        public override void PortClose() {
            CheckOpenPort();
            // If PortCloseImpl throws, m_bOpen stays true, so a later Term will call PortClose
            // again.
            PortCloseImpl();
            m_bOpen = false;
        }

        // TCP接続関連

        public override void PortReconnect() {
            CheckOpenPort();
            // Reconnecting is allowed only while the port is flagged open, and it leaves m_bOpen
            // untouched.
            PortReconnectImpl();
        }


        public override void PortReset() {
            CheckOpenPort();
            PortResetImpl();
        }

        public override void PortClear(int iClear) {
            CheckOpenPort();
            PortClearImpl(iClear);
        }
        //for vb
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength) {
            // Overloads without a timeout use m_iOutputTimeout or m_iInputTimeout. Buffer, offset
            // and length are not validated here; they go straight to the Impl method.
            CheckOpenPort();
            return PortWriteImpl(abyData, iOffset, iOutputLength, m_iOutputTimeout);
        }
        //for java
        public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout) {
            CheckOpenPort();
            return PortWriteImpl(abyData, iOffset, iOutputLength, iTimeout);
        }
        //for vb
        public override int PortRead(byte[] abyDataBuffer, int iLength) {
            CheckOpenPort();
            return PortReadImpl(abyDataBuffer, iLength, m_iInputTimeout);
        }
        //for java
        public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout) {
            CheckOpenPort();
            return PortReadImpl(abyDataBuffer, iLength, iTimeout);
        }

        public override void PortIoControl(CommonIOStruct cis) {
            // The request object is forwarded as it is, null included, and PortIoControlImpl
            // decides what its request type means.
            CheckOpenPort();
            PortIoControlImpl(cis);
        }
    }
}
