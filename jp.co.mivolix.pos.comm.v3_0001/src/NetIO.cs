using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v3_0001
{
    /// <summary>
    /// UDP control ("ENPC") plus TCP data link. ProcessEnpc and both power-status checks lock on
    /// this instance, so control exchanges never interleave.
    /// </summary>
    public class NetIO : CommonNetIO
    {
		/// <summary>
		/// The timer-clear command is sent at most once in this many milliseconds; calls inside the
		/// window return without sending anything.
		/// </summary>
		protected const int CLEAR_INTERVAL_TIME = 30000;		// 30 sec
		/// <summary>
		/// Held back from the reported free space, so a write never fills the device buffer
		/// completely.
		/// </summary>
		protected const int MINIMUM_FREE_BUFFER_SIZE = 1024;	// 1 k

		protected long	m_lLastClearTime = 0;

		protected bool		m_bUdpResponse = false;
		protected bool		m_bConnect = false;
		protected byte[]	m_abyLocalAddress = null;


		public NetIO()
		{
		}
		#region protected override method
		protected override void InitImpl( PortInitStruct pis )
		{
			if (!(pis is NetInitStruct))
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			InitializeCommonSettings(pis);

			NetInitStruct nis = (NetInitStruct)pis;
			ValidateSetting( nis );
		}

		protected virtual void ValidateSetting( NetInitStruct nis )
		{
			m_iTcpPort					= nis.GetTcpPort();
			m_iUdpPort					= nis.GetUdpPort();
			m_iUdpTransmitTimeout		= nis.GetUdpTransmitTimeout();
			m_iUdpReceiveTimeout		= nis.GetUdpReceiveTimeout();
			m_iUdpRetryCount			= nis.GetUdpRetryCount();
			m_iUdpRetryIntervalTime		= nis.GetUdpRetryIntervalTime();
			m_iOfflineCount				= nis.GetOfflineCount();

			try
			{
				// Takes only the first resolved address; any resolve failure, including an empty
				// list, is reported as a bad port name.
				m_iaDevice = Dns.GetHostByName(m_strPortName).AddressList[0];
			}
			catch
			{
				ThrowCommException(Result.ERR_PORT_NAME);
			}
		}

		protected override void PortOpenImpl()
		{
			try
			{
				// TCP must be opened before UDP, and PortSetup needs the UDP socket and
				// m_abyLocalAddress. Any failure closes whatever was already opened before
				// rethrowing.
				TcpPortOpen();
				UdpPortOpen();
				PortSetup();
			}
			catch (CommControlException e)
			{
				PortCloseImpl();
				throw e;
			}

			// Milliseconds since 1970-01-01: the tick count minus the epoch offset, divided by
			// 10000 ticks per ms. This starts the 30 s window, so the first status check within 30
			// s of opening does not clear the timer.
			m_lLastClearTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;

		}

		protected override void PortReconnectImpl()
		{
			// Cleared first so read and write return 0 while the check and reconnect run.
			m_bConnect = false;

			// confirm connection
			try
			{
				// The exception is swallowed; the only result used is m_bUdpResponse, which is
				// true if any IP-information reply was received.
				CheckPowerStatusImpl();
			}
			catch
			{
			}

			// in case of not connecting
			if( !m_bUdpResponse )
				ThrowCommException( Result.ERR_OFF_LINE );

			// reconnect TCP
			TcpPortClose();
			TcpPortOpen();

		}

		protected virtual void TcpPortOpen()
		{
			m_sTcp = new TcpClient();

			// TCP port setting
			try
			{
				m_sTcp.ReceiveBufferSize = m_iInputBufferSize;
				m_sTcp.SendBufferSize = m_iOutputBufferSize;
			}
			catch
			{
				ThrowCommException( Result.E_SOCKET, Result.LOC_TCP_SETUP );
			}

			// Device connect
			try
			{
				m_sTcp.Connect(m_iaDevice, m_iTcpPort);
			}
			catch (SocketException)
			{
				ThrowCommException( Result.ERR_PORT_NAME );
			}
			catch
			{
				ThrowCommException( Result.ERR_PORT_NAME );
			}

			// TCP get a stream
			try
			{
				m_nsTcp = m_sTcp.GetStream();
			}
			catch
			{
				ThrowCommException( Result.ERR_FAILURE );
			}

			// Set only after the stream is obtained; read and write both treat false as "no
			// connection" and return 0.
			m_bConnect = true;
		}


		/// <summary>
		/// Closes the stream before the client and keeps going past close errors, so both fields
		/// always end up null.
		/// </summary>
		protected void TcpPortClose()
		{
			// (Must be)close NetworkStream object using Close() method of the NetworkStream class, 
			// or use Close() method or Shutdown() method of the TcpClient class.(.NET2.0)
			if( null != m_nsTcp )
			{
				try
				{
					m_nsTcp.Close();
				}
				catch {}
				m_nsTcp = null;
			}
			if( null != m_sTcp )
			{
				try
				{
					m_sTcp.Close();
				}
				catch {}
				m_sTcp = null;
			}

			m_bConnect = false;
		}

		protected virtual void UdpPortOpen()
		{
			// UDP port setting
			try
			{
				m_dsUdp = new CustomUdpClient();

				m_dsUdp.Connect(m_iaDevice, m_iUdpPort);
			}
			catch( SocketException )
			{
				ThrowCommException( Result.ERR_PORT_NAME );
			}

			// acquire local IP address
			m_abyLocalAddress = ((IPEndPoint)m_dsUdp.GetSocket().LocalEndPoint).Address.GetAddressBytes();
		}

		protected virtual void PortSetup()
		{
			int iRet = 0;
			byte[] abyWriteData		= null;
			byte[] abyReadData		= null;

			abyWriteData = CreateEnpcCommand( Result.DEVICE_BASIC_INFO, null );

			try
			{
				abyReadData = ProcessEnpc( abyWriteData );
			}
			catch
			{
				ThrowCommException( Result.E_SOCKET, "ENPC send/receive error occurred." );
			}
			// Returns 2 for one reported interface kind and 1 for all others; 2 forces flow type 1
			// to be written to the device.
			m_iFlowControl = InterpretEnpcResponse( Result.DEVICE_BASIC_INFO, abyReadData );
			if( m_iFlowControl == 2 )
			{
				SetFlowTypeImpl( 1 );
			}
		}

		protected override void PortCloseImpl()
		{
			// TCP port close
			TcpPortClose();

			// UDP port close
			if (m_dsUdp != null)
			{
				m_dsUdp.Close();
				m_dsUdp = null;
			}

			m_abyLocalAddress = null;
		}

		protected override void PortResetImpl()
		{
			byte[]	abyWriteData	= CreateEnpcCommand( Result.DEVICE_RESET, null );
			byte[]	abyReadData		= null;

			try
			{
				abyReadData = ProcessEnpc(abyWriteData);
			}
			catch
			{
				ThrowCommException( Result.E_SOCKET, "ENPC send/receive error occurred." );
			}
			InterpretEnpcResponse( Result.DEVICE_RESET, abyReadData );
		}

		protected override void PortClearImpl( int iClear )
		{
			// nothing to do
		}

		protected override int CheckPortStatusImpl()
		{
			// Always reports online; no device query is made.
			return DeviceStatus.ONLINE;
		}

		protected override int CheckPowerStatusImpl( int iFlow )
		{
			byte[]	abyWriteData = null;
			byte[]	abyReadData = null;

			int	iResponse = 0;
			int	iRetryCount = 0;
			int	iOfflineCount = 0;

			// A fresh local object, used only to get a timed wait between retries; Monitor.Wait
			// needs its lock held.
			object objSync = new object();

			lock( this )
			{
				// check power on status
				// reset TCP connection timer
				if( -1 == iFlow )
				{
					// clear Connection Time
					try
					{
						// A failed timer clear does not abort the status check.
						ClearConnectionTimeoutTimer();
					}
					catch( CommControlException )
					{
					}

					// Becomes true once any IP-information reply parses; PortReconnectImpl uses it
					// to tell offline from reachable.
					m_bUdpResponse = false;

					// check Local IP Address - Device IP Address
					// ENPC command creation
					abyWriteData = CreateEnpcCommand( Result.DEVICE_CONNECTION_IP_INFORMATION, null );
					byte[] abyConnection = new byte[ 4 ];
					byte[] abyCheck = null;

					while (iRetryCount < m_iUdpRetryCount)
					{
						try
						{
							// send ENPC and receive response
							abyReadData = ProcessEnpc(abyWriteData);
							// A parse failure counts as a retry, the same as a send failure.
							iResponse = InterpretEnpcResponse(Result.DEVICE_CONNECTION_IP_INFORMATION, abyReadData);
						}
						catch
						{
							iRetryCount++;
							try
							{
								lock( objSync )
								{
									Monitor.Wait( objSync , m_iUdpRetryIntervalTime );
								}
							}
							catch
							{
							}

							continue;
						}

						m_bUdpResponse = true;

						System.Array.Clear( abyConnection , 0 , abyConnection.Length );
						// The 32-bit reply is split high byte first into four address bytes, e.g.
						// 0xC0A80105 gives 192,168,1,5.
						abyConnection[0] = (byte)((iResponse & 0xFF000000) >> 24);
						abyConnection[1] = (byte)((iResponse & 0x00FF0000) >> 16);
						abyConnection[2] = (byte)((iResponse & 0x0000FF00) >> 8);
						abyConnection[3] = (byte)( iResponse & 0x000000FF);

						abyCheck = m_abyLocalAddress;

						// case of ENPC no response
						if( ( ( abyConnection[0] == 0x00 ) && ( abyConnection[1] == 0x00 ) && ( abyConnection[2] == 0x00 ) && ( abyConnection[3] == 0x00 ) ) ||
							( null == abyCheck ) )
						{
							// An all-zero address or no local address gives power status 4 at
							// once, without the status poll.
							m_iPowerStatus = 4;
							return m_iPowerStatus;
						}

						// compare Device IP Address
						if ((abyConnection[0] == abyCheck[0]) && (abyConnection[1] == abyCheck[1]) && 
							(abyConnection[2] == abyCheck[2]) && (abyConnection[3] == abyCheck[3]))
						{
							break;	// same IP address
						}
						else
						{
							// Another host's address in the reply throws right away; it is not
							// retried.
							ThrowCommException( Result.E_SOCKET, Result.LOC_TRY_DIFFERENT_HOST );
						}
					}//end while
					abyWriteData = null;
					abyReadData = null;
				}

				// create ENPC command
				abyWriteData = CreateEnpcCommand( Result.DEVICE_PRINTER_STATUS ,null );

				iRetryCount = 0;
				// send ENPC and receive response
				while (iRetryCount < m_iUdpRetryCount)
				{
					try
					{
						// send ENPC and receive response
						abyReadData	= ProcessEnpc(abyWriteData);
						iResponse	= InterpretEnpcResponse(Result.DEVICE_PRINTER_STATUS, abyReadData);
					}

					catch
					{
						iRetryCount++;
						try
						{
							lock( objSync )
							{
								Monitor.Wait( objSync , m_iUdpRetryIntervalTime );
							}
						}
						catch
						{
						}

						continue;
					}

					// if offline,try connection repeatedly
					// parameter iOfflineCount
						
					if( ( iResponse == 3 ) && ( iOfflineCount <= m_iOfflineCount ) )
					{
						iOfflineCount++;
						try
						{
							lock( objSync )
							{
								Monitor.Wait( objSync , m_iOfflineRetryIntervalTime );
							}
						}
						catch
						{
						}

						iRetryCount = 0;
					}
					else
					{	
						m_iPowerStatus	= iResponse;
						return m_iPowerStatus;
					}
				}

				// Reached only when all UDP retries fail; 4 stands for "no response".
				m_iPowerStatus = 4;
				return m_iPowerStatus;
			}
		}

		/// <summary>
		/// Same logic as the -1 path of the overload above: a lost or malformed reply is retried.
		/// </summary>
		protected override int CheckPowerStatusImpl()
		{
			byte[]				abyWriteData    = null;
			byte[]				abyReadData     = null;
			int                 iResponse       = 0;
			int                 iRetryCount		= 0;
			int					iOfflineCount	= 0;
			object				objSync = new object();

			lock( this )
			{
			// check Local IP Address - Device IP Address
			// clear Connection Timeout
			try
			{
				ClearConnectionTimeoutTimer();
			}
			catch( CommControlException )
			{
			}

			m_bUdpResponse = false;
			// ENPC command creation
			abyWriteData = CreateEnpcCommand( Result.DEVICE_CONNECTION_IP_INFORMATION, null );

			while (iRetryCount < m_iUdpRetryCount)
			{
				try
				{
					abyReadData = ProcessEnpc(abyWriteData);
					iResponse = InterpretEnpcResponse(Result.DEVICE_CONNECTION_IP_INFORMATION, abyReadData);
				}
				catch
				{
					iRetryCount++;
					try
					{
						lock( objSync )
						{
							Monitor.Wait( objSync , m_iUdpRetryIntervalTime );
						}
					}
					catch
					{
					}

					continue;
				}

				m_bUdpResponse = true;

				byte[] abyConnection = new byte[4];
				abyConnection[0] = (byte)((iResponse & 0xFF000000) >> 24);
				abyConnection[1] = (byte)((iResponse & 0x00FF0000) >> 16);
				abyConnection[2] = (byte)((iResponse & 0x0000FF00) >> 8);
				abyConnection[3] = (byte)( iResponse & 0x000000FF);

				byte[] abyCheck = m_abyLocalAddress;
				
				// case of ENPC no response
				if (((abyConnection[0] == 0x00) && (abyConnection[1] == 0x00) && 
					(abyConnection[2] == 0x00) && (abyConnection[3] == 0x00)) ||
					(null == abyCheck))
				{
					m_iPowerStatus = 4;
					return m_iPowerStatus;
				}
				// compare Device IP Address
				if ((abyConnection[0] == abyCheck[0]) && (abyConnection[1] == abyCheck[1]) && 
					(abyConnection[2] == abyCheck[2]) && (abyConnection[3] == abyCheck[3]))
				{
					break;	// same IP address
				}
				else
				{
					ThrowCommException( Result.E_SOCKET, Result.LOC_TRY_DIFFERENT_HOST );
				}
			}//end while
			
			abyWriteData	= null;
			abyReadData		= null;

			// create ENPC command
			abyWriteData = CreateEnpcCommand( Result.DEVICE_PRINTER_STATUS ,null );

			iRetryCount = 0;
			// send ENPC and receive response
			while (iRetryCount < m_iUdpRetryCount)
			{
				try
				{
					// send ENPC and receive response
					abyReadData	= ProcessEnpc(abyWriteData);
					iResponse	= InterpretEnpcResponse(Result.DEVICE_PRINTER_STATUS, abyReadData);
				}
				catch
				{
					iRetryCount++;
					try
					{
						lock( objSync )
						{
							Monitor.Wait( objSync , m_iUdpRetryIntervalTime );
						}
					}
					catch
					{
					}

					continue;
				}

				// if offline,try connection repeatedly
				// parameter iOfflineCount
						
				if( ( iResponse == 3 ) && ( iOfflineCount <= m_iOfflineCount ) )
				{
					iOfflineCount++;
					try
					{
						lock( objSync )
						{
							Monitor.Wait( objSync , m_iOfflineRetryIntervalTime );
						}
					}
					catch
					{
					}

					iRetryCount = 0;
				}
				else
				{	
					m_iPowerStatus	= iResponse;
					return m_iPowerStatus;
				}
			}

			m_iPowerStatus = 4;
			return m_iPowerStatus;
			}
		}
		#endregion

		#region protected method
		protected override void SetFlowTypeImpl( int iFlow )
		{
			// Flow Control XON
			if( iFlow == 100 )
			{
				m_iFlowType = iFlow;
				return;
			}

			byte[]	abyWriteData	= null;
			byte[]	abyReadData		= null;
			byte[]	abyFlowParam	= new byte[1];
			int		iResult			= 0;

			switch( iFlow )
			{
				// Flow Control RTS
				case 1:
					abyFlowParam[0] = 0x00;
					break;

				// Flow Control DTR
				case 0:
					abyFlowParam[0] = 0x01;
					break;

				default:
					ThrowCommException( Result.ERR_PARAM );
					break;
			}

			// Impossible setting beforehand confirmation of FlowType
			if( m_iFlowControl == 1 && iFlow == 0 )
			{
				ThrowCommException( Result.ERR_POSSIBLE_SET );
			}
			if( m_iFlowControl == 0 && iFlow == 1 )
			{
				ThrowCommException( Result.ERR_POSSIBLE_SET );
			}

			// create ENPC command
			abyWriteData = CreateEnpcCommand( Result.DEVICE_FLOW_TYPE_SETTING, abyFlowParam );

			// send ENPC and receive response
			try
			{
				abyReadData = ProcessEnpc(abyWriteData);
			}
			catch
			{
				ThrowCommException( Result.E_SOCKET, "Enpc send/receive error occurred." );
			}

			iResult = InterpretEnpcResponse( Result.DEVICE_FLOW_TYPE_SETTING, abyReadData );

			// Stored before it is checked, so m_iFlowType follows the device even when the setting
			// fails.
			m_iFlowType = iResult;

			// confirm of setting
			if( iResult != iFlow )
			{
				ThrowCommException( Result.E_SOCKET, "Flow setting was failed." );
			}
		}

		protected internal virtual void ClearConnectionTimeoutTimer()
		{
			byte[]	abyWriteData	= null;
			byte[]	abyReadData		= null;

			// check last clear time
			if (((DateTime.Now.Ticks - 621355968000000000L) / 10000L) < (m_lLastClearTime + CLEAR_INTERVAL_TIME))
			{
				// clear time isn't 30 sec 
				return;
			}

			// create ENPC command
			abyWriteData = CreateEnpcCommand( Result.DEVICE_CONNECTION_TIMER_CLEAR, null );

			// send ENPC and receive response
			try
			{
				abyReadData = ProcessEnpc(abyWriteData);
			}
			catch
			{
				ThrowCommException( Result.E_SOCKET, "ENPC send/receive error occurred" );
			}

			InterpretEnpcResponse(Result.DEVICE_CONNECTION_TIMER_CLEAR, abyReadData);

			// Updated only after a successful reply, so a failed clear is sent again on the next
			// call.
			m_lLastClearTime = (DateTime.Now.Ticks - 621355968000000000L) / 10000L;
		}

		protected virtual int CheckBufferFreeSize()
		{
			byte[]	abyWriteData	= null;
			byte[]	abyReadData		= null;
			int		iResult			= 0;

			// create ENPC command
			abyWriteData = CreateEnpcCommand( Result.DEVICE_BUFFER_SIZE, null );

			// send ENPC and receive response
			try
			{
				abyReadData = ProcessEnpc(abyWriteData);
				iResult = InterpretEnpcResponse(Result.DEVICE_BUFFER_SIZE, abyReadData);
			}
			catch
			{
				// A transport failure or a lost reply reports zero free space; the caller then
				// writes 0 bytes instead of throwing.
				iResult = 0;
				return iResult;
			}

			return iResult;
		}

		protected override void PortIoControlImpl( CommonIOStruct cis )
		{
			if( !(cis is NetIOStruct) )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			NetIOStruct nis = (NetIOStruct)cis;

			// The public IDs 1 to 9 map to internal command constants; anything else throws
			// ERR_PARAM.
			int iCommand = ConvertCommandID( nis.GetCommandID() );

			byte[] abyWriteData = null;
			byte[] abyReadData = null;

			// create ENPC command
			abyWriteData = CreateEnpcCommand( iCommand, nis.GetOutputData() );

			// send ENPC and receive response
			try
			{
				abyReadData = ProcessEnpc( abyWriteData );
			}
			catch
			{
				ThrowCommException( Result.E_SOCKET, "Enpc send/receive error occurred." );
			}

			// The raw reply is handed back uninterpreted and may be empty if no matching reply
			// came.
			nis.SetInputData( abyReadData );
		}

		/// <summary>
		/// convert the public command to the internal command
		/// </summary>
		/// <param name="iCommandID"></param>
		/// <returns>command inside</returns>
		protected virtual int ConvertCommandID( int iCommandID )
		{
			int iICommandID = 0;

			switch( iCommandID )
			{
				case 1:
					iICommandID = Result.DEVICE_BASIC_INFO;
					break;

				case 2:
					iICommandID = Result.DEVICE_PRINTER_STATUS;
					break;

				case 3:
					iICommandID = Result.DEVICE_FORCED_SEND;
					break;

				case 4:
					iICommandID = Result.DEVICE_RESET;
					break;

				case 5:
					iICommandID = Result.DEVICE_FLUSH_BUFFER;
					break;

				case 6:
					iICommandID = Result.DEVICE_BUFFER_SIZE;
					break;

				case 7:
					iICommandID = Result.DEVICE_FLOW_TYPE_SETTING;
					break;

				case 8:
					iICommandID = Result.DEVICE_CONNECTION_TIMER_CLEAR;
					break;
				case 9:
					iICommandID = Result.DEVICE_CONNECTION_IP_INFORMATION;
					break;
				default:
					ThrowCommException(Result.ERR_PARAM);
					break;
			}

			return iICommandID;
		}

		/// <summary>
		/// create byte stream by ENPC command
		/// </summary>
		/// <param name="iCommandID">command ID</param>
		/// <param name="abyOutputData">command parameter</param>
		/// <returns>ENPC command</returns>
		protected virtual byte[] CreateEnpcCommand( int iCommandID, byte[] abyOutputData )
		{
			byte[] abyEnpcCommand = null;
			
			switch( iCommandID )
			{
				case Result.DEVICE_BASIC_INFO:
					abyEnpcCommand = EnpcPrinterBasicInfo();
					break;
				case Result.DEVICE_PRINTER_STATUS:
					abyEnpcCommand = EnpcPrinterStatus();
					break;
				case Result.DEVICE_FORCED_SEND:
					abyEnpcCommand = EnpcForcedSend( abyOutputData );
					break;
				case Result.DEVICE_RESET:
					abyEnpcCommand = EnpcPrinterReset();
					break;
				case Result.DEVICE_FLUSH_BUFFER:
					abyEnpcCommand = EnpcFlushBuffer();
					break;
				case Result.DEVICE_BUFFER_SIZE:
					abyEnpcCommand = EnpcBufferDataSize();
					break;
				case Result.DEVICE_FLOW_TYPE_SETTING:
					abyEnpcCommand = EnpcFlowTypeSetting( abyOutputData );
					break;
				case Result.DEVICE_CONNECTION_TIMER_CLEAR:
					abyEnpcCommand = EnpcConnectionTimerClear();
					break;
				case Result.DEVICE_CONNECTION_IP_INFORMATION:
					abyEnpcCommand = EnpcConnectionIP();
					break;

				default:
					ThrowCommException( Result.ERR_PARAM );
					break;
			}

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of basic information discrimination
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcPrinterBasicInfo()
		{
			byte[] abyEnpcCommand = new byte[14]{0x45, // E
												0x50,  // P
												0x53,  // S
												0x4f,  // O
												0x4e,  // N
												0x51,  // Q
												0x03,  // version 3 byte
												0x00,  // length upper byte
												0x00,  // length lower byte
												0x00,  // command upper byte
												0x00,  // command lower byte
												0x00,  // return value Error code upper byte
												0x00,  // Error code lower byte
												0x00}; // when error

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of printer information inquiry
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcPrinterStatus()
		{
			byte[] abyEnpcCommand = new byte[14]{0x45, // E
												0x50,  // P
												0x53,  // S
												0x4f,  // O
												0x4e,  // N
												0x51,  // Q
												0x03,  // version 3 byte
												0x00,  // length upper byte
												0x00,  // length lower byte
												0x10,  // command upper byte
												0x00,  // command lower byte
												0x00,  // return value Error code upper byte
												0x00,  // Error code lower byte
												0x00}; // when error

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of allow printing
		/// </summary>
		/// <param name="abyParameter">print command (up to 255 bytes)</param>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcForcedSend( byte[] abyParameter )
		{
			if( (null == abyParameter) || (255 < abyParameter.Length) )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			// Element length is the payload plus 3, and the payload length alone goes in the
			// trailing field; e.g. 10 bytes gives 0x00,0x0D and 0x00,0x0A.
			byte byLength1 = (byte)((abyParameter.Length + 3) >> 8);
			byte byLength2 = (byte)(abyParameter.Length + 3);

			byte bySize1 = (byte)(abyParameter.Length >> 8);
			byte bySize2 = (byte)abyParameter.Length;

			byte[] abyEnpcCommand = new byte[17]{0x45, // E
												0x50,  // P
												0x53,  // S
												0x4f,  // O
												0x4e,  // N
												0x43,  // C
												0x03,  // version 3 byte
												0x00,  // parameter length upper
												0x00,  // parameter length lower
												0x11,  // command upper
												0x00,  // command lower
												0x00,  // return value Error code upper
												0x00,  // Error code lower
												0x00,  // 
												0x01,  // element
												0x00,  // parameter length upper
												0x00};  // parameter length lower


			// basic segment set
			byte[] abyParamByte = new byte[abyEnpcCommand.Length + abyParameter.Length];

			abyEnpcCommand[ 12 ] = byLength1;
			abyEnpcCommand[ 13 ] = byLength2;
			abyEnpcCommand[ 15 ] = bySize1;
			abyEnpcCommand[ 16 ] = bySize2;

			System.Array.Copy( abyEnpcCommand , 0, abyParamByte , 0                    , abyEnpcCommand.Length );
			System.Array.Copy( abyParameter   , 0, abyParamByte , abyEnpcCommand.Length, abyParameter.Length );

			return abyParamByte;
		}

		/// <summary>
		/// create ENPC command of print reset
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcPrinterReset()
		{
			byte[] abyEnpcCommand = new byte[15]{0x45, // E
											0x50,// P
											0x53,// S
											0x4f,// O
											0x4e,// N
											0x43,// C
											0x03,// version 3 byte
											0x00,// length upper byte
											0x00, // length lower byte
											0x12,// command upper byte
											0x00,// command lower byte
											0x00,// return value Error code upper byte
											0x00,// Error code lower byte
											0x01,
											0x00}; // data segment

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of clear buffer
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcFlushBuffer()
		{
			byte[] abyEnpcCommand = new byte[14]{0x45, // E
											0x50,// P
											0x53,// S
											0x4f,// O
											0x4e,// N
											0x43,// C
											0x03,// version 3 byte
											0x00,// length upper byte
											0x00, // length lower byte
											0x13,// command upper byte
											0x00,// command lower byte
											0x00,// return value Error code upper byte
											0x00,// Error code lower byte
											0x00}; // when error

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of buffer data size
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcBufferDataSize()
		{
			byte[] abyEnpcCommand = new byte[14]{0x45, // E
											0x50,// P
											0x53,// S
											0x4f,// O
											0x4e,// N
											0x51,// Q
											0x03,// version 3 byte
											0x00,// length upper byte
											0x00, // length lower byte
											0x14,// command upper byte
											0x00,// command lower byte
											0x00,// return value Error code upper byte
											0x00,// Error code lower byte
											0x00}; // when error

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of setting flow type
		/// </summary>
		/// <param name="abyFlowSetting">Setting flow type:0x00-RTS 0x01-DTR</param>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcFlowTypeSetting( byte[] abyFlowSetting )
		{
			if( null == abyFlowSetting || abyFlowSetting.Length != 1 )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			byte[] abyEnpcCommand = new byte[15]{0x45,// E
											0x50,// P
											0x53,// S
											0x4f,// O
											0x4e,// N
											0x43,// C
											0x03,// version 3 byte
											0x00,// length upper byte
											0x00, // length lower byte
											0x15,// command upper byte
											0x00,// command lower byte
											0x00,// return value Error code upper byte
											0x00,// Error code lower byte
											0x01,
											0x00}; // setting flow
			
			// cut out data segment
			System.Array.Copy( abyFlowSetting , 0 , abyEnpcCommand , 14 , 1 );

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of clearing connection timer
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcConnectionTimerClear()
		{
			byte[] abyEnpcCommand = new byte[14]{0x45, // E
											0x50,// P
											0x53,// S
											0x4f,// O
											0x4e,// N
											0x43,// C
											0x03,// version 3 byte
											0x00,// length upper byte
											0x00, // length lower byte
											0x16,// command upper byte
											0x00,// command lower byte
											0x00,// return value Error code upper byte
											0x00,// Error code lower byte
											0x00}; // when error

			return abyEnpcCommand;
		}

		/// <summary>
		/// create ENPC command of informing connection IP address
		/// </summary>
		/// <returns>ENPC command</returns>
		protected virtual byte[] EnpcConnectionIP()
		{
			byte[] abyEnpcCommand = new byte[14]{0x45, // E
											0x50,// P
											0x53,// S
											0x4f,// O
											0x4e,// N
											0x51,// Q
											0x03,// version 3 byte
											0x00,// length upper byte
											0x00, // length lower byte
											0x17,// command upper byte
											0x00,// command lower byte
											0x00,// return value Error code upper byte
											0x00,// Error code lower byte
											0x00}; // when error

			return abyEnpcCommand;
		}
		/// <summary>
		/// send ENPC by UDP and get response
		/// </summary>
		/// <param name="abySendData">ENPC command</param>
		/// <returns>Response of ENPC</returns>
		protected virtual byte[] ProcessEnpc(byte[] abySendData)
		{
			lock( this )
			{
				CustomUdpClient dsUdp = m_dsUdp;

				if (dsUdp == null)
				{
					throw new ObjectDisposedException("ENPC send/receive error occurred.");
				}

				dsUdp.Send(abySendData, abySendData.Length);

				byte[] abyResponse = null;

				// set Receive time-out and Buffer size
				try
				{
					dsUdp.SetSoTimeout(m_iUdpReceiveTimeout);
					dsUdp.GetSocket().SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, m_iUdpBufferSize);
				}
				catch (SocketException)
				{
				}

				int iLength = 0;		// length of received data
				// Byte 9 is the command's upper byte, used to match a reply to its request.
				byte byCommand1 = abySendData[9];

				IPEndPoint	aho = null;
				aho = new IPEndPoint(m_iaDevice, m_iUdpPort);

				// Newer runtimes poll inside a deadline, sleeping 50 ms between empty receives.
				// Older ones make up to three blocking receives.
				if( Environment.Version.Major > 1 )
				{
					// Check Time Of arrival
					long	iCheckTime;
					int 	i;

					for (i = 0; i < 3; i++)
					{
						iCheckTime = DateTime.Now.Ticks/10000 + m_iUdpReceiveTimeout;

						do
						{
							try
							{
								abyResponse = null;
								iLength = 0;
								abyResponse = dsUdp.Receive(ref aho);
							}
							catch
							{
							}
							if (abyResponse != null)	iLength		= abyResponse.Length;
						
							if (iLength > 0)
							{
								break;
							}
							try
							{
								Thread.Sleep(50);
							}
							catch
							{
							}
						} while (iCheckTime > (DateTime.Now.Ticks/10000));
						// A reply shorter than 10 bytes, or one for another command, is dropped.
						// After 3 rounds an empty array is returned.
						if ((iLength >= 10) && (abyResponse[9] == byCommand1))
						{
							break;
						}

						iLength = 0;	// for next loop
					}
				}
				else
				{
					#region FP2k
					int	i;

					for (i = 0; i < 3; i++)
					{
						try
						{
							abyResponse = null;
							iLength = 0;
							abyResponse = dsUdp.Receive(ref aho);
						}
						catch
						{
						}
						
						if (abyResponse != null)	iLength = abyResponse.Length;

						if ((iLength >= 10) && (abyResponse[9] == byCommand1))
						{
							break;
						}

						iLength = 0;	// for next loop
					}
					#endregion
				}

				if (iLength == 0)
				{
					abyResponse = new byte[0];
				}

				return abyResponse;
			}
		}

		/// <summary>
		/// Decompose and explain ENPC response
		/// </summary>
		/// <param name="iCommandID">command ID</param>
		/// <param name="abyResponse">response of ENPC</param>
		/// <returns>result of ENPC command</returns>
		protected virtual int InterpretEnpcResponse( int iCommandID, byte[] abyResponse )
		{
			int iResult = 0;
			short sError;

			// Every reply must have at least 14 bytes. Fields read past offset 14 (15, up to 21)
			// rely on the device sending longer replies, or an index exception results.
			if( abyResponse.Length < 14 )
			{
				ThrowCommException( Result.E_SOCKET, Result.LOC_ENPC_RESPONSE );
			}

			// check valid ENPC
			if( abyResponse[0] != 0x45 || 
				abyResponse[1] != 0x50 || 
				abyResponse[2] != 0x53 ||
				abyResponse[3] != 0x4f || 
				abyResponse[4] != 0x4e )
			{
				ThrowCommException( Result.E_FAIL, Result.LOC_ENPC_RESPONSE );
			}

			// 16-bit error code, big-endian, from bytes 10 and 11.
			sError = (short)(abyResponse[10] & 0xFF);
			sError <<= 8;
			sError |= (short)(abyResponse[11] & 0xFF);
			
			switch( iCommandID )
			{
				// basic information inquiry
				case Result.DEVICE_BASIC_INFO:
					// ENPC Response
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "The basic information of the device could not receive." );
					}

					if( ( abyResponse[ 15 ] == 0x04 ) || ( abyResponse[ 15 ] == 0x05 ) )
					{
						// in case of DTR_DSR
						iResult = 2;
					}
					else
					{
						// in case of XON_XOFF
						iResult = 1;
					}
					break;
				case Result.DEVICE_PRINTER_STATUS:
					// ENPC Response
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "ASB status was disabled." );
					}

					// processing peculiar printer
					if( ( ( abyResponse[14] & 0x10 ) == 0x10 ) )
					{
						// in case of off line
						iResult = 3;
					}
					else if( ( abyResponse[15] & 0x08 ) == 0x08 )
					{
						// in case of off line
						iResult = 3;
					}
					else
					{
						// none of failure
						iResult = DeviceStatus.ONLINE;
					}
					break;
				// forcibly transfer
				case Result.DEVICE_FORCED_SEND:
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "Request was refused" );
					}

					if( abyResponse[14] != 0 )
					{
						ThrowCommException( Result.E_FAIL, "Error occurred by sending data." );
					}
					break;
				// reset the Printer
				case Result.DEVICE_RESET:
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "Request was refused." );
					}

					if( abyResponse[14] != 0 )
					{
						ThrowCommException( Result.E_FAIL, "Error occurred by a request." );
					}
					break;
				// clear buffer
				case Result.DEVICE_FLUSH_BUFFER:
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "Request was refused." );
					}

					if( abyResponse[14] != 0 )
					{
						ThrowCommException( Result.E_FAIL, "Error occurred by a request." );
					}
					break;
				// buffer data size
				case Result.DEVICE_BUFFER_SIZE:
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "Request was refused." );
					}
					int iRest = 0;
					int iMax = 0;
					for( int i = 0; i < 4; i++ )
					{
						iRest <<= 8;
						iRest |= abyResponse[14+i] & 0xFF;

						iMax <<= 8;
						iMax |= abyResponse[18+i] & 0xFF;
					}

					// Free space is the maximum minus the used amount minus 1024, floored at 0.
					// E.g. max 4096 and used 1000 gives 2072.
					iResult = iMax - iRest - MINIMUM_FREE_BUFFER_SIZE;	// minimum free buffer = 1 K

					if( iResult < 0 )
					{
						iResult = 0;
					}
					break;
				// test DTR or XON
				case Result.DEVICE_FLOW_TYPE_SETTING:
					// Only the two listed codes throw; any other nonzero error still goes on to
					// read byte 14.
					if( 0x1000 == sError )
					{
						ThrowCommException( Result.E_FAIL, "SetupData was wrong" );
					}
					else if( 0x2000 == sError )
					{
						ThrowCommException( Result.E_FAIL, "Flow control setting failed." );
					}
					
					// Bit 0 set maps to flow type 0 and clear maps to 1, the reverse of the
					// request byte sent for each type.
					if( ( abyResponse[14] & 0x01 ) == 0x01 )
					{
						iResult = 0;
					}
					else
					{
						iResult = 1;
					}
					break;
				// Connection Timer Clear
				case Result.DEVICE_CONNECTION_TIMER_CLEAR:
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "Request was refused." );
					}

					if( abyResponse[14] != 0 )
					{
						ThrowCommException( Result.E_FAIL, "Error occurred by a request." );
					}
					break;
				// Connection IP
				case Result.DEVICE_CONNECTION_IP_INFORMATION:
					if( 0 != sError )
					{
						ThrowCommException( Result.E_FAIL, "Request was refused." );
					}

					for( int i = 0; i < 4; i++ )
					{
						iResult <<= 8;
						iResult |= abyResponse[14+i] & 0xFF;
					}
					break;
				default:
					break;
			}

		return iResult;
		}
		protected override int PortReadImpl( byte[] abyDataBuffer, int iLength, int iTimeout )
		{
			if( abyDataBuffer == null || iLength <= 0 || iTimeout < 0 )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			if( abyDataBuffer.Length < iLength )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			TcpClient		tcp = m_sTcp;
			NetworkStream	ns = m_nsTcp;
			// No connection or a reconnect in progress gives 0 bytes rather than an error. The
			// optional 25 ms sleep keeps a polling reader from spinning.
			if( null == tcp || null == ns || ( !m_bConnect ) )
			{
				tcp = null;
				ns = null;

				if( m_bSleepRead )
				{
					try
					{
						Thread.Sleep(25);
					}
					catch
					{
					}
				}

				return 0;
			}

			// TCP receive time-out setting
			try
			{
				// Locals hold the client and stream so a concurrent close cannot null them partway
				// through this call.
				tcp.ReceiveTimeout = iTimeout;
			}
			catch( SocketException )
			{
				ThrowCommException( Result.E_SOCKET, Result.LOC_TCP_SETUP );
			}

			int iResult = 0;

			// specify read size
			int iReadSize   = iLength;
			// can reception of the specified quantity
			if( iReadSize > m_iInputBufferSize )
			{
				iReadSize   = m_iInputBufferSize;
			}

			// read byte
			try
			{
				// Always fills from index 0 and returns at most the input buffer size; any read
				// error, including a timeout, returns 0.
				iResult = ns.Read( abyDataBuffer, 0, iReadSize);
			}
			catch
			{
				iResult = 0;
			}

			tcp = null;
			ns = null;

			return iResult;
		}

		protected override int PortWriteImpl( byte[] abyDataBuffer, int iOffset, int iLength, int iTimeout )
		{
			int	iResult = 0;
			int iBufFreeSize = 0;

			if( abyDataBuffer == null || iOffset < 0 || iLength <= 0 || iTimeout < 0 )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			if( abyDataBuffer.Length < iOffset + iLength )
			{
				ThrowCommException( Result.ERR_PARAM );
			}

			TcpClient		tcp = m_sTcp;
			NetworkStream	ns = m_nsTcp;
			if( null == tcp || null == ns || ( !m_bConnect ) )
			{
				tcp = null;
				ns = null;
				return 0;
			}

			// TCP send time-out setting
			try
			{
				tcp.SendTimeout = iTimeout;
			}
			catch( SocketException )
			{
				ThrowCommException( Result.E_SOCKET, Result.LOC_TCP_SETUP );
			}

			byte[]	abyWriteData     = abyDataBuffer;
			int		iWriteStartIndex = iOffset;

			// specify write size
			int     iSendSize        = iLength;
			// can send of the specified quantity
			if( iSendSize > m_iOutputBufferSize )
			{
				iSendSize   = m_iOutputBufferSize;
			}

			// get printer free byte
			// no making with a free size of the buffer do not investigate plural PrinterDevice Objects
			if( m_iFlowType != 100 )
			{
				// Each write first asks the device for free space and trims to it, so the result
				// can be 0 and callers must loop.
				iBufFreeSize = CheckBufferFreeSize();
				if( iBufFreeSize < iSendSize )
				{
					iSendSize = iBufFreeSize;
				}
			}

			try
			{
				// If the stream cannot write, 0 is returned without throwing.
				if( ns.CanWrite )
				{
					ns.Write( abyDataBuffer, iOffset, iSendSize );
					iResult += iSendSize;
				}
			}
			catch( System.IO.IOException )
			{
				ThrowCommException( Result.E_SOCKET, Result.LOC_TCP_SEND );
			}

			tcp = null;
			ns = null;

			return iResult;
		}
		#endregion
	}
}
