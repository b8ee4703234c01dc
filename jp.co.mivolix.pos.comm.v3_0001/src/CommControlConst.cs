/*
 * Integer codes shared across the communication layer: port kinds, power and flow states, event
 * kinds, serial and USB settings, control selectors and the error numbers passed to
 * ThrowCommException. Each region is its own numbering, and the same number means different things
 * in different regions. For example, 1 is PORT_PARALLEL, PORT_FLOW_ON, PORT_FLOW_DTR_DSR and
 * PORT_ERROR_INITIALIZED. A value must therefore be read against the group its caller expects.
 */
namespace jp.co.mivolix.pos.comm.v3_0001
{
	/// <summary>
	/// Every member is a C# const, so its value is copied into calling assemblies at compile time;
	/// changing a number requires rebuilding those callers too.
	/// </summary>
	public class CommControlConst : ICommControlConst
	{
		#region ポートの種類
		public const int PORT_SERIAL			= 0;
		public const int PORT_PARALLEL			= 1;
		public const int PORT_USB				= 2;
		public const int PORT_ETHERNET			= 3;
		public const int PORT_WIRELESS			= 5;
		public const int PORT_BLUETOOTH			= 6;
		#endregion
		
		#region ポートの機能
		public const int PORT_CAP_POWER_NONE				= 0;
		public const int PORT_CAP_POWER_STANDARD			= 1;
		public const int PORT_CAP_POWER_ADVANCED			= 2;
		#endregion
		
		#region フロー制御
		public const int PORT_FLOW_CONTROL_FIXED_OFF		= 0;
		public const int PORT_FLOW_CONTROL_FIXED_ON			= 1;
		public const int PORT_FLOW_CONTROL_FREE				= 2;
		#endregion
		
		#region プリンタの状態
		/// <summary>
		/// CommonParallelIO.CheckPowerStatus returns these; ONLINE or UNKNOWN ends it at once,
		/// while any other result is rechecked in its retry loop, and the parallel implementation
		/// only ever produces ONLINE, OFFLINE or POWEROFF.
		/// </summary>
		public const int PORT_POWER_ONLINE			= 0;
		public const int PORT_POWER_DSR_OFFLINE		= 1;
		public const int PORT_POWER_CTS_OFFLINE		= 2;
		public const int PORT_POWER_OFFLINE			= 3;
		public const int PORT_POWER_POWEROFF		= 4;
		/// <summary>
		/// UNKNOWN is -1 so it cannot collide with the non-negative states, and it is the starting
		/// value of the cached m_iCurrentPowerState.
		/// </summary>
		public const int PORT_POWER_UNKNOWN			= - 1;
		#endregion
		
		#region フローを制御するか
		public const int PORT_FLOW_OFF				= 0;
		public const int PORT_FLOW_ON				= 1;
		#endregion
		
		#region フロー制御の種類
		/// <summary>
		/// PORT_FLOW_DTR_DSR shares the value 1 with PORT_FLOW_ON, so a stored flow value of 1
		/// satisfies both meanings.
		/// </summary>
		public const int PORT_FLOW_DTR_DSR			= 1;
		public const int PORT_FLOW_RTS_CTS			= 2;
		/// <summary>
		/// The parallel SetFlowTypeImpl rejects this value with PORT_ERROR_PARAM, the same as an
		/// unknown value.
		/// </summary>
		public const int PORT_FLOW_OFF_SPECIAL		= 100;
		#endregion
		
		#region 抹消指定
		public const int PORT_REMOVE_TYPE_FROM_QUEUE		= 1;
		public const int PORT_REMOVE_TYPE_WRITING_DATA		= 2;
		public const int PORT_REMOVE_ID_ALL_DATA			= - 1;
		#endregion
		
		#region 通信イベントの種類
		public const int PORT_EVENT_TYPE_DATA		= 1;
		public const int PORT_EVENT_TYPE_SEND		= 2;
		public const int PORT_EVENT_TYPE_PORT		= 3;
		public const int PORT_EVENT_TYPE_POWER		= 4;
		#endregion
		
		#region 送信イベントの種類
		public const int PORT_EVENT_SEND_END		= 1;
		public const int PORT_EVENT_SEND_TIMEOUT	= 2;
		public const int PORT_EVENT_SEND_POWEROFF	= 3;
		#endregion
		
		
		#region シリアルI/F--通信速度
		/// <summary>
		/// Each baud-rate constant equals the rate it names, so it can be passed straight through
		/// as a number.
		/// </summary>
		public const int SERIAL_BR_1200			= 1200;
		public const int SERIAL_BR_2400			= 2400;
		public const int SERIAL_BR_4800			= 4800;
		public const int SERIAL_BR_9600			= 9600;
		public const int SERIAL_BR_19200		= 19200;
		public const int SERIAL_BR_38400 		= 38400;
		
		
		public const int SERIAL_BL_7BITS		= 7;
		public const int SERIAL_BL_8BITS		= 8;
		#endregion
		
		#region シリアルI/F--パリティチェック
		public const int SERIAL_PARITY_NONE		= 0;
		public const int SERIAL_PARITY_ODD		= 1;
		public const int SERIAL_PARITY_EVEN		= 2;
		public const int SERIAL_PARITY_MARK		= 3;
		public const int SERIAL_PARITY_SPACE	= 4;
		#endregion
		
		#region シリアルI/F--ストップビット
		/// <summary>
		/// Stop-bit codes are indices, not bit counts: 1.5 stop bits is 1 and 2 stop bits is 2.
		/// </summary>
		public const int SERIAL_STOP_1BIT		= 0;
		public const int SERIAL_STOP_1_5BITS	= 1;
		public const int SERIAL_STOP_2BITS		= 2;
		#endregion
		
		#region シリアルI/F--フロー制御
		public const int SERIAL_FT_NONE			= 0;
		public const int SERIAL_FT_DTR_DSR		= 1;
		public const int SERIAL_FT_RTS_CTS		= 2;
		public const int SERIAL_FT_XON_XOFF		= 3;
		#endregion
		
		#region USBI/F--ピップ
		public const int USB_OUT_TM				= 0x00;
		public const int USB_OUT_DM				= 0x50;
		public const int USB_IN_TM				= 0x01;
		public const int USB_IN_DM				= 0x51;
		#endregion
		
		#region USBI/F--ポート指定タイプ
		public const int USB_PORT_TYPE_DEVICE			= 0;
		public const int USB_PORT_TYPE_PORTNAME			= 1;
		public const int USB_PORT_TYPE_SERIALNUMBER		= 2;
		public const int USB_PORT_TYPE_LOGICAL			= 3;
		public const int USB_PORT_TYPE_FIRST_PORT		= 4;
		#endregion
		
		#region USBI/F -通信方向
		public const int USB_PIPE_TM				= 1;
		public const int USB_PIPE_DM				= 2;
		#endregion
		
		#region ポートログレベル
		/// <summary>
		/// PortLogStruct starts with PORT_LOG_LEVEL_1 when no level is set.
		/// </summary>
		public const int PORT_LOG_LEVEL_1			= 1;
		public const int PORT_LOG_LEVEL_2			= 2;
		public const int PORT_LOG_LEVEL_3			= 3;
		#endregion
		
		#region forSerial
		/// <summary>
		/// These are distinct powers of two, so they can be OR-ed and tested with &amp;; framing
		/// plus parity error is 1 | 4 = 5.
		/// </summary>
		public const int PORT_SERIAL_STATE_FRAMING_ERROR = 1;
		public const int PORT_SERIAL_STATE_OVERRUN_ERROR = 2;
		public const int PORT_SERIAL_STATE_PARITY_ERROR = 4;
		#endregion
		#region USB_SPECIFIC
		public const int USB_CTL_GET_UB_CONFIG = 1;
		public const int USB_CTL_GET_UB_STATUS = 2;
		public const int USB_CTL_SET_UB_STATUS = 3;
		public const int USB_CTL_SET_TIMEOUT = 4;
		public const int USB_CTL_HARD_RESET = 5;
		/// <summary>
		/// Both the UBSTATE pair and the CONFIG pair use bits 1 and 2, so each pair can be combined
		/// with | and tested with &amp;.
		/// </summary>
		public const int USB_UBSTATE_FLOW_DISABLE = 0x0002;
		public const int USB_UBSTATE_OFFLINE = 0x0001;
		public const int USB_CONFIG_FLOW_CONTROL = 0x0002;
		public const int USB_CONFIG_DM_CONNECTION = 0x0001;
		#endregion
		
		#region NET_SPECIFIC
		public const int NET_BASIC_INFO = 1;
		public const int NET_PRINTER_STATUS = 2;
		public const int NET_FORCED_SEND = 3;
		public const int NET_PRINTER_RESET = 4;
		public const int NET_BUFFER_FLUSH = 5;
		public const int NET_BUFFER_DATASIZE = 6;
		public const int NET_FLOW_CONTROL = 7;
		public const int NET_TIMER_CLEAR = 8;
		public const int NET_CONNECT_IP = 9;
		#endregion
		
		#region issue no.6697
        /// <summary>
        /// ThrowCommException receives these codes. For example, PortOpen raises
        /// PORT_ERROR_ALREADYOPEN (11) on a second open and PORT_ERROR_PORTUSED (5) when the port
        /// mutex is already held.
        /// </summary>
        public const int      PORT_ERROR_INITIALIZED	=	1;     // 先に INIT が行われている                    
        public const int      PORT_ERROR_NOT_INITIALIZED =	2;  // 先に INIT が行われていない                  
		public const int      PORT_ERROR_BADPORT =	3;              // 指定したポート接続無し                      
        public const int      PORT_ERROR_NOT_OPEN =	4;           // 先に Open していない                        
        public const int      PORT_ERROR_PORTUSED =	5;          	// 他が使用中                                  
        public const int      PORT_ERROR_STREAM =	6;          	// 通信中にエラー発生                          
        public const int      PORT_ERROR_INIT_INFO =7;          	//    指定したポート接続無し                   
        public const int      PORT_ERROR_PARAM =	8;             // ポート制御用変数の不正                      
        public const int      PORT_ERROR_NOTSUPPORT	=	9;        // 未サポート                                  
        public const int      PORT_ERROR_NATIVE			=10;       // ネイティブ・ドライバエラー（詳細はエラー文字列参照）                                  
        public const int      PORT_ERROR_ALREADYOPEN	=	11;       // ポートはすでにオープンしている                                  
        public const int      PORT_ERROR_POWEROFF		=	12;    	// プリンタの電源が切られている。*1 以下はEthernet用
        public const int      PORT_ERROR_BUSY	=		13;          	// 通信がビジー状態                                  
        public const int      PORT_ERROR_ILLEGAL	=	20;        // 指定したポートの初期化データ(InitStruct)が不正                    
        public const int      PORT_ERROR_FAILURE =	21;      // ポートの初期化ファイルの解析に失敗                          
		#endregion
		
	}
}
