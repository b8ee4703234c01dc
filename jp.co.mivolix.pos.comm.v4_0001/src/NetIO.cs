using System;
using System.Net;
using System.Net.Sockets;
using System.IO;

using System.Threading;

namespace jp.co.mivolix.pos.comm.v4_0001
{
  public class NetIO : CommonNetIO
  {
    ///<summary>Time of clear the connection timer[ms]</summary>
    protected const int CLEAR_INTERVAL_TIME = 30000;
    protected long m_lLastClearTime = 0; 
    
    ///<summary>Size of minimum free buffer size[byte]</summary>
    protected const int MINIMUM_FREE_BUFFER_SIZE = 1024;

    ///<summary>A communication result of ENPC by UDP.</summary>
    ///          <remarks>True:Communication was successful
    ///                   False:Communication was not correct</remarks>
    protected bool m_bUdpResponse = false;

    ///<summary>Having or not of a printer connection TCP</summary>
    protected bool m_bConnect = false;

    ///<summary>Local address[IP]</summary>
    protected byte[] m_abyLocalAddress = null;

    ///<summary>Constructor</summary>
    public NetIO() : base()
    {

    }

    ///<summary>Executes the initialization of communication driver.</summary>
    ///<param name="pis">PortInitStruct</param>
    protected override void InitImpl(PortInitStruct pis)
    {
      if( !(pis is NetInitStruct) ){
        ThrowCommException(Epos2Exception.ERR_INVALID_PARAM);
      }

      InitializeCommonSettings(pis);
      NetInitStruct nis = (NetInitStruct)pis;
      ValidateSetting(nis);
    }

    ///<summary>Configuration of device environment</summary>
    protected virtual void ValidateSetting(NetInitStruct nis)
    {
      m_iTcpPort = nis.GetTcpPort();
      
      m_iUdpPort = nis.GetUdpPort();
      m_iUdpTransmitTimeout = nis.GetUdpTransmitTimeout();
      m_iUdpReceiveTimeout = nis.GetUdpReceiveTimeout();
      m_iUdpRetryCount = nis.GetUdpRetryCount();
      m_iUdpRetryIntervalTime = nis.GetUdpRetryIntervalTime();

      m_iOfflineCount = nis.GetOfflineCount();
      
      
      try
      {
        // Uses the first resolved address only. A resolve failure is reported as a connect error.
        m_iaDevice = Dns.GetHostByName(m_strPortName).AddressList[0];
      }
      catch
      {
        ThrowCommException(Epos2Exception.ERR_CONNECT);
        return;
      }
    }


    ///<summary>Executes port open process.</summary>
    protected override void PortOpenImpl()
    {
      try
      {
	TcpPortOpen();

	UdpPortOpen();
	
	PortSetup();
      }catch(CommControlException ex)
      {
	// Any failure in TCP open, UDP open or setup closes everything opened so far, so no half-open
	// sockets stay behind.
	PortCloseImpl();
	throw ex;
      }

      // Milliseconds since the Unix epoch: 621355968000000000 is the tick count of 1970-01-01, and
      // one tick is 100 ns, so dividing by 10000 gives ms. Setting it here makes
      // ClearConnectionTimeoutTimer skip its first 30 s after open.
      m_lLastClearTime = ( DateTime.Now.Ticks - 621355968000000000 ) / 10000;
    }

    ///<summary>Executes reconnection port process.</summary>
    protected override void PortReconnectImpl()
    {
      //Close the connection of TCP
      m_bConnect = false;
      try
      {
	CheckPowerStatusImpl();
      }
      catch{}
      
      // Reconnects only if the printer answered over UDP during the status check above. Any
      // exception from the check has already been swallowed, so this flag alone decides between
      // throwing code 4 and rebuilding the TCP connection.
      if( !m_bUdpResponse ){
	ThrowCommException( Epos2Exception.ERR_OPEN );
      }
      
      TcpPortClose();
      TcpPortOpen();
    }
    
    protected virtual void TcpPortOpen()
    {
      m_sTcp = new TcpClient();

      try
      {
	m_sTcp.ReceiveBufferSize = m_iInputBufferSize;
	m_sTcp.SendBufferSize = m_iOutputBufferSize;
      }
      catch
      {
        ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "TCP socket error occurred.");
      }

      try
      {
	m_sTcp.Connect(m_iaDevice,m_iTcpPort);
      }
      catch(SocketException)
      {
	ThrowCommException(Epos2Exception.ERR_CONNECT);
      }
      catch
      {
	ThrowCommException(Epos2Exception.ERR_CONNECT);
      }


      try
      {
	m_nsTcp = m_sTcp.GetStream();
      }
      catch
      {
	ThrowCommException(Epos2Exception.ERR_OPEN);
	return;
      }
      
      m_bConnect = true;
    }

    protected void TcpPortClose()
    {
      if( m_nsTcp != null ){
	try{
	  m_nsTcp.Close();
	}
	catch{}
	m_nsTcp = null;
      }

      if( m_sTcp != null ){
	try{
	  m_sTcp.Close();
	}
	catch{}
	m_sTcp = null;
      }
      
      m_bConnect = false;
    }

    protected virtual void UdpPortOpen()
    {
      
      try
      {
	m_dsUdp = new CustomUdpClient();
	m_dsUdp.Connect(m_iaDevice,m_iUdpPort);
      }
      catch(SocketException)
      {
	ThrowCommException(Epos2Exception.ERR_CONNECT);
      }

      // The local address picked for the UDP route is kept for the host-ownership check in
      // CheckPowerStatusImpl.
      m_abyLocalAddress = ((IPEndPoint)m_dsUdp.GetSocket().LocalEndPoint).Address.GetAddressBytes();
    }
    protected virtual void PortSetup()
    {
      byte[] abySend = null;
      byte[] abyReceive = null;

      abySend = CreateEnpcCommand(EnpcCommandId.PRINTER_BASIC_INFOMATION,null);
      try
      {
	abyReceive = ProcessEnpc(abySend);
      }catch
      {
	ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "ENPC send/receive error occurred.");
      }
      m_iFlowControl = InterpretEnpcResponse(EnpcCommandId.PRINTER_BASIC_INFOMATION,abyReceive);
      
      //m_iFlowType Initialization
      if( m_iFlowControl == 2 )
      {
	SetFlowTypeImpl(EposIoControl.FLOW_SELECT_HARD);
      }
    }
  
    ///<summary>Executes port close process.</summary>
    protected override void PortCloseImpl()
    {
      TcpPortClose();

      if(m_dsUdp != null)
      {
	m_dsUdp.Close();
	m_dsUdp = null;
      }

      m_abyLocalAddress = null;
    }
    
    ///<summary>Executes resetting port process.</summary>
    protected override void PortResetImpl()
    {
      byte[] abySend = CreateEnpcCommand(EnpcCommandId.PRINTER_RESET,null);
      byte[] abyReceive = null;
      try
      {
	abyReceive = ProcessEnpc(abySend);
      }catch
      {
	ThrowCommException( Epos2Exception.ERR_FAILURE,
	                    "ENPC send/receive error occurred.");
      }
      InterpretEnpcResponse(EnpcCommandId.PRINTER_RESET,abyReceive);
    }
    
    ///<summary>Executes buffer clear process.</summary>
    ///<param name="iClear">[NOT SUPPORT]Only CLEAR_CONTINUE_SEND</param>
    protected override void PortClearImpl(int iClear)
    {
    }
    
    ///<summary>Get the port state.[NOT SUPPORT]</summary>
    ///<returns>EposIoControl.PORT_STATUS_NOT_CLOSE</returns>
    protected override int CheckPortStatusImpl()
    {
      return EposIoControl.PORT_STATUS_NOT_CLOSE;
    }

    ///<summary>Get the port state.</summary>
    ///<param name="iFlow">This method uses this parameter to know </param>
    ///                    if port state is 
    ///                    FLOW_EVENT_CHANGE_TO_ONLINE or not.
    ///                    If no parameters this method returns normal information
    protected override int CheckPowerStatusImpl(int iFlow)
    {
      lock(this){
	byte[] abySend = null;
	byte[] abyReceive = null;
	int iStatus = 0; // Phisical status  
	int iUdpErrorCount = 0;
	int iOfflineRetryCount = 0;
	object obj = new object();
	
	// FLOW_NOT_CREATE_SOCKET is the only case that runs the timer clear and the host check. Any
	// other value goes straight to the status poll, and m_bUdpResponse is left unchanged.
	if( iFlow == EposIoControl.FLOW_NOT_CREATE_SOCKET ){
	  //Clear the connection of ASB get direction
	  try
	  {
	    ClearConnectionTimeoutTimer();
	  }catch(CommControlException){}
	  
	  m_bUdpResponse = false;
	  
	  //Host Address Check 
	  abySend = CreateEnpcCommand( EnpcCommandId.ERROR_ADDR_INFO ,
                                   null);

	  byte[] abyDeviceAddr = new byte[4];
	  byte[] abyLocalAddr = null;
	  
	  //ENPC command send retries
	  while( iUdpErrorCount < m_iUdpRetryCount )
	  {
	    try
	    {
	      abyReceive = ProcessEnpc(abySend);
	      iStatus = InterpretEnpcResponse(EnpcCommandId.ERROR_ADDR_INFO,abyReceive);
	    }
	    catch
	    {
	      iUdpErrorCount++;
	      try
	      {
		lock(obj){
		  Monitor.Wait(obj,m_iUdpRetryIntervalTime);
		}
	      }catch{}
	      continue;
	    }
	    //Communication successed.
	    m_bUdpResponse = true;
	    
	    // Unpacks the 32-bit value most significant byte first, giving the same byte order as
	    // GetAddressBytes on the local end point, so the two can be compared byte by byte.
	    Array.Clear(abyDeviceAddr,0,abyDeviceAddr.Length);
	    abyDeviceAddr[0] = (byte)(iStatus>>24);
	    abyDeviceAddr[1] = (byte)(iStatus>>16);
	    abyDeviceAddr[2] = (byte)(iStatus>>8);
	    abyDeviceAddr[3] = (byte)(iStatus);
	    abyLocalAddr = m_abyLocalAddress;
	    
	    //Device address does not catch [0.0.0.0]
	    if(
	      ( abyDeviceAddr[0] == 0 ) &&
	      ( abyDeviceAddr[1] == 0 ) &&
	      ( abyDeviceAddr[2] == 0 ) &&
	      ( abyDeviceAddr[3] == 0 ) ||
	       abyLocalAddr == null
	      )
	    {
	      m_iPowerStatus = EposIoControl.PS_UNKNOWN;
	      return m_iPowerStatus;
	    }
	    
	    // The printer reports the host it is serving. Only a match with this socket's local
	    // address lets the status poll go ahead; a different host throws at once rather than
	    // retrying.
	    if( 
	      ( abyDeviceAddr[0] == abyLocalAddr[0] ) &&
	      ( abyDeviceAddr[1] == abyLocalAddr[1] ) &&
	      ( abyDeviceAddr[2] == abyLocalAddr[2] ) && 
	      ( abyDeviceAddr[3] == abyLocalAddr[3] ) )
	    {
	      //This is the blocked process the device process in the temporary wait state was accepted.
	      //UDP handsnake was completed.
	      break;
	    }
	    else
	    {
	      //this IP adress is wrong,so return wrong.
	      ThrowCommException( Epos2Exception.ERR_FAILURE,
				  "Device is comunicating with a different host.");
	    }
	  }
	  
	  
	  //Release a send/receive data
	  abySend = null;
	  abyReceive = null;
	}
	
	abySend = CreateEnpcCommand( EnpcCommandId.PRINT_STATUS_REQUEST ,
                                     null );
	//ENPC command send retries
	iUdpErrorCount = 0;
	while( iUdpErrorCount < m_iUdpRetryCount )
	{
	  try
	  {
	    abyReceive = ProcessEnpc(abySend);
	    iStatus = InterpretEnpcResponse(EnpcCommandId.PRINT_STATUS_REQUEST,abyReceive);
	  }              
	catch
	  {
	    iUdpErrorCount++;
	    try
	    {
	      lock(obj){
		Monitor.Wait(obj,m_iUdpRetryIntervalTime);
	      }
	    }catch{}
	    continue;//retry
	  }
	  
	  // An offline result is polled again up to m_iOfflineCount+1 times (<= makes it inclusive),
	  // waiting m_iOfflineRetryIntervalTime between polls. Each poll resets the UDP error count,
	  // so one retry budget applies per poll.
	  if( iStatus == EposIoControl.PS_OFFLINE && iOfflineRetryCount <= m_iOfflineCount )
	  {
	    //when printer state is 'offline' then printer event check once.
	    iOfflineRetryCount++;
	    
	    //Sleep to check the printer event.
	    try
	    {
	      lock(obj){
		Monitor.Wait(obj,m_iOfflineRetryIntervalTime);
	      }
	    }catch{}
	    iUdpErrorCount = 0;
	  }
	  else
	  {
	    m_iPowerStatus = iStatus;
	    return m_iPowerStatus;
	  }
	  
	}
	
	// Reached only when every UDP retry failed. The address-check loop can also run out of retries
	// and fall through to here.
	m_iPowerStatus = EposIoControl.PS_UNKNOWN;
	return m_iPowerStatus;
      }//lock(this)
    }

    ///<summary>Get the power state</summary>
    protected override int CheckPowerStatusImpl()
    {
      lock(this){
	byte[] abySend = null;
	byte[] abyReceive = null;
	int iStatus = 0; //Phisical status
	int iUdpErrorCount = 0;
	int iOfflineRetryCount = 0;
	object obj = new object();
	
	//Clear the connection of ASB get direction
	try
	{
	  ClearConnectionTimeoutTimer();
	}catch(CommControlException){}
	
	m_bUdpResponse = false;
	
	//Host Address check.
	abySend = CreateEnpcCommand(EnpcCommandId.ERROR_ADDR_INFO,null);
	
	byte[] abyDeviceAddr = new byte[4];
	byte[] abyLocalAddr = null;
	//ENPC command send retries
	while( iUdpErrorCount < m_iUdpRetryCount )
	{
	  try
	  {
	    abyReceive = ProcessEnpc(abySend);
	    iStatus = InterpretEnpcResponse(EnpcCommandId.ERROR_ADDR_INFO,abyReceive);
	  }
	  catch
	  {
	    iUdpErrorCount++;
	    try
	    {
	      lock(obj){
		Monitor.Wait(obj,m_iUdpRetryIntervalTime);
	      }
	    }catch{}
	    continue;
	  }

	  //Communication success of UDP
	  m_bUdpResponse = true;
	  
	  Array.Clear(abyDeviceAddr,0,abyDeviceAddr.Length);
	  abyDeviceAddr[0] = (byte)(iStatus>>24);
	  abyDeviceAddr[1] = (byte)(iStatus>>16);
	  abyDeviceAddr[2] = (byte)(iStatus>>8);
	  abyDeviceAddr[3] = (byte)(iStatus);
	  abyLocalAddr = m_abyLocalAddress;
	  
	  //Device address does not catch [0.0.0.0]
	  if(
	    ( abyDeviceAddr[0] == 0 ) &&
	    ( abyDeviceAddr[1] == 0 ) &&
	    ( abyDeviceAddr[2] == 0 ) &&
	    ( abyDeviceAddr[3] == 0 ) ||
	     abyLocalAddr == null
	    )
	  {
	    m_iPowerStatus = EposIoControl.PS_UNKNOWN;
	    return m_iPowerStatus;
	  }

	  if( 
	    ( abyDeviceAddr[0] == abyLocalAddr[0] ) &&
	    ( abyDeviceAddr[1] == abyLocalAddr[1] ) &&
	    ( abyDeviceAddr[2] == abyLocalAddr[2] ) && 
	    ( abyDeviceAddr[3] == abyLocalAddr[3] ) )
	  {
	    //This is the blocked process the device process in the temporary wait state was accepted.
	    //UDP handsnake was completed.
	    break;
	  }
	  else
	  {
	    //this IP adress is wrong,so return wrong.
	    ThrowCommException( Epos2Exception.ERR_FAILURE,
				"Device is comunicating with a different host.");
	  }
	}
	
	
	//Release a send/receive data
	abySend = null;
	abyReceive = null;

	abySend = CreateEnpcCommand( EnpcCommandId.PRINT_STATUS_REQUEST ,
                                     null );
	//ENPC command send retries
	iUdpErrorCount = 0;
	while( iUdpErrorCount < m_iUdpRetryCount )
	{
	  try
	  {
	    abyReceive = ProcessEnpc(abySend);
	    iStatus = InterpretEnpcResponse(EnpcCommandId.PRINT_STATUS_REQUEST,abyReceive);
	  }              
	  catch
	  {
	    iUdpErrorCount++;
	    try
	    {
	      lock(obj){
		Monitor.Wait(obj,m_iUdpRetryIntervalTime);
	      }
	    }catch{}
	    continue;//retry
	  }

	  if( iStatus == EposIoControl.PS_OFFLINE && iOfflineRetryCount <= m_iOfflineCount )
	  {
	    //when printer state is 'offline' then printer event check once.
	    iOfflineRetryCount++;

	    //Sleep to check the printer event.
	    try
	    {
	      lock(obj){
		Monitor.Wait(obj,m_iOfflineRetryIntervalTime);
	      }
	    }catch{}
	    iUdpErrorCount = 0;
	  }
	  else
	  {
	    m_iPowerStatus = iStatus;
	    return m_iPowerStatus;
	  }
	  
	}
	
	m_iPowerStatus = EposIoControl.PS_UNKNOWN;
	return m_iPowerStatus;
      }//lock(this)
    }

    ///<summary>Executes setting flow control process.</summary>
    ///<param name="iFlow">EposIoContrl.FLOW_SELECT_MANUAL or EposIoContrl.FLOW_SELECT_HARD</param>
    protected override void SetFlowTypeImpl(int iFlow)
    {
      //Confirm the paramater
      if( iFlow == EposIoControl.FLOW_NO_CHANGE_AUTO ){
	m_iFlowType = iFlow;
      }
      else{
	byte[] abySend = null;
	byte[] abyReceive = null;
	byte[] abyFlowType = new byte[1];
	int iRetCode = 0;
	
	switch(iFlow){
	case EposIoControl.FLOW_SELECT_HARD:
	  abyFlowType[0] = EnpcSetFlowValue.SET_VALUE_HARD_FLOW;
	  break;
	case EposIoControl.FLOW_SELECT_MANUAL:
	  abyFlowType[0] = EnpcSetFlowValue.SET_VALUE_MANUAL_FLOW;
	  break;
	default:
	  ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	  return;
	}
	
	// These checks compare raw numbers between the printer capability (m_iFlowControl) and the
	// requested mode. A mismatch is reported as port busy before anything is sent.
	if( m_iFlowControl == 1 && iFlow == 0 ){
	  ThrowCommException( Epos2Exception.ERR_PORT_BUSY );
	  return;
	}
	
	if( m_iFlowControl == 0 && iFlow == 1 ){
	  ThrowCommException( Epos2Exception.ERR_PORT_BUSY );
	  return;
	}

	abySend = CreateEnpcCommand(EnpcCommandId.SET_FLOW_TYPE,abyFlowType);
	
	try
	{
	  abyReceive = ProcessEnpc(abySend);
	}catch
	{
	  ThrowCommException( Epos2Exception.ERR_FAILURE,
			      "Enpc send/receive error occurred.");
	}

	iRetCode = InterpretEnpcResponse(EnpcCommandId.SET_FLOW_TYPE,abyReceive);
	
	m_iFlowType = iRetCode;


	// m_iFlowType records what the printer reports even when it differs from the request, and only
	// then is the mismatch thrown.
	if( iRetCode != iFlow )
	{
	  ThrowCommException( Epos2Exception.ERR_FAILURE,
			      "Flow setting was failed.");
	  return;
	}
      }//if( iFlow == FLOW_NO_CHANGE_AUTO )
    }
    
    ///<summary>Clear the connection timer</summary>
    protected internal virtual void ClearConnectionTimeoutTimer()
    {
      byte[] abySend = null;
      byte[] abyReceive = null;

      //Clear time check(the failed to send ENPC when illegal state valid)
      if((DateTime.Now.Ticks-621355968000000000)/10000 < m_lLastClearTime + CLEAR_INTERVAL_TIME){
	return;
      }
      
      abySend = CreateEnpcCommand(EnpcCommandId.CONNECTION_COUNT_CLEAR , null );

      try
      {
	abyReceive = ProcessEnpc(abySend);
      }catch
      {
	ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "ENPC send/receive error occurred");
	return;
      }
      
      InterpretEnpcResponse(EnpcCommandId.CONNECTION_COUNT_CLEAR,abyReceive);
      //Update the last clear time.
      m_lLastClearTime = ( DateTime.Now.Ticks - 621355968000000000 )/10000;
    }
    
    ///<summary>Get the buffer memory size[byte]</summary>
    ///<returns>Buffed memory size[byte]</returns>
    protected virtual int CheckBufferFreeSize()
    {
      byte[] abySend = null;
      //Index is 14 ,Data size is 4
      byte[] abyReceive = null;
      int iRetVal = 0;
      
      abySend = CreateEnpcCommand(EnpcCommandId.SAPCE_BUFFER,null);

      try
      {
	abyReceive = ProcessEnpc(abySend);
	iRetVal = InterpretEnpcResponse(EnpcCommandId.SAPCE_BUFFER,abyReceive);
      }catch
      {
	// Any failed exchange, a lost reply included, is treated as no free space, so writes under
	// flow control send nothing rather than overflow the printer.
	iRetVal = 0;//not have a free buffer area
	return iRetVal;
      }
      
      return iRetVal;
    }
    
    ///<summary>Excute sending and receiving method.</summary>
    ///<param name="cis">NetIOStruct</param>
    protected override void PortIoControlImpl(CommonIOStruct cis)
    {
      if( !(cis is NetIOStruct) ){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	return;
      }
      
      NetIOStruct nios = (NetIOStruct)cis;

      int iCommandId = ConvertCommandID(nios.GetCommandID());
      
      byte[] abySend = null;
      byte[] abyReceive = null;
      abySend = CreateEnpcCommand(iCommandId,nios.GetOutputData());
      try
      {
	abyReceive = ProcessEnpc(abySend);
      }catch
      {
	ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "Enpc send/receive error occurred.");
      }
      nios.SetInputData(abyReceive);
    }

    ///<summary>Change the command Id value of CommonIOStruct to EnpcCommandId</summary>
    ///<param name="iCommandID">Command Id</param>
    ///<returns>Command Id of EnpcCommandId class</returns>
    protected virtual int ConvertCommandID(int iCommandID)
    {
      int iComID = 0;

      switch(iCommandID){
      case EposIoControl.GET_BASIC_STATUS:
	iComID = EnpcCommandId.PRINTER_BASIC_INFOMATION;//0x0001
	break;
      case EposIoControl.GET_PRINT_STATUS:
	iComID = EnpcCommandId.PRINT_STATUS_REQUEST;//0x0002
	break;
      case EposIoControl.SEND_RAW_DATA:
	iComID = EnpcCommandId.FORCED_SEND;//0x0004
	break;
      case EposIoControl.RESET_PRINTER:
	iComID = EnpcCommandId.PRINTER_RESET;//0x0008
	break;
      case EposIoControl.FLUSH_BUFFER:
	iComID = EnpcCommandId.FLUSH_BUFFER;//0x0010
	break;
      case EposIoControl.CHECK_EMPTY_BUFFER:
	iComID = EnpcCommandId.SAPCE_BUFFER;//0x0020
	break;				
      case EposIoControl.SET_FLOW_TYPE:
	iComID = EnpcCommandId.SET_FLOW_TYPE;//0x0040
	break;
      case EposIoControl.CLEAR_CONNECTION_TIMER:
	iComID = EnpcCommandId.CONNECTION_COUNT_CLEAR;//0x0080
	break;
      case EposIoControl.GET_IP:
	iComID = EnpcCommandId.ERROR_ADDR_INFO;//0x0100
	break;
      default:
	// An unknown ID throws. The 0 after it is only there so the method compiles.
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	break;
      }
      
      return iComID;
    }

    ///<summary>Create ENPC command.</summary>
    ///<param name="iCommandID">Command ID</param>
    ///<param name="abyOutputData">Send data</param>
    ///<returns>Command to send</returns>
    protected virtual byte[] CreateEnpcCommand(int iCommandID,byte[] abyOutputData)
    {
      byte[] abyCommand = null;

      switch(iCommandID){
      case EnpcCommandId.PRINTER_BASIC_INFOMATION:
	abyCommand = EnpcPrinterBasicInfo();
	break;
      case EnpcCommandId.PRINT_STATUS_REQUEST:
	abyCommand = EnpcPrinterStatus();
	break;
      case EnpcCommandId.FORCED_SEND:
	abyCommand = EnpcForcedSend(abyOutputData);
	break;
      case EnpcCommandId.PRINTER_RESET:
	abyCommand = EnpcPrinterReset();
	break;
      case EnpcCommandId.FLUSH_BUFFER:
	abyCommand = EnpcFlushBuffer();
	break;
      case EnpcCommandId.SAPCE_BUFFER:
	abyCommand = EnpcBufferDataSize();
	break;
      case EnpcCommandId.SET_FLOW_TYPE:
	abyCommand = EnpcFlowTypeSetting(abyOutputData);
	break;
      case EnpcCommandId.CONNECTION_COUNT_CLEAR:
	abyCommand = EnpcConnectionTimerClear();
	break;
      case EnpcCommandId.ERROR_ADDR_INFO:
	abyCommand = EnpcConnectionIP();
	break;
      default:
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	break;
      }

      return abyCommand;
    }

    ///<summary>Acquire the basic information of printer</summary>
    protected virtual byte[] EnpcPrinterBasicInfo()
    {
      //                               E    P    S    O    N    Q   TN    TH    TL    L     L     L     L     L     L  
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x51,0x03,0x00,0x00,0x00,0x00,0x00,0x00,0x00};
    }

    ///<summary>Acquire printer status</summary>
    protected virtual byte[] EnpcPrinterStatus()
    {
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x51,0x03,0x00,0x00,0x10,0x00,0x00,0x00,0x00};
      
    }
    
    ///<summary>Forced send.(send data to printer)</summary>
    protected virtual byte[] EnpcForcedSend(byte[] abyParameter)
    {
      // Payload is 0..255 bytes. Bytes 12-13 hold the length plus 3 and bytes 15-16 hold the data
      // length, both big-endian. For example, 10 bytes give 00 0D and 00 0A.
      if( abyParameter == null || abyParameter.Length > 0xFF ){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
      }

      byte bySizeH = 0x00;
      byte bySizeL = 0x00;
      byte byDataSizeH = 0x00;
      byte byDataSizeL = 0x00;
      byte[] abyCommand = null;

      bySizeH = (byte)((abyParameter.Length + 3)>>8);
      bySizeL = (byte)(abyParameter.Length + 3);

      byDataSizeH = (byte)(abyParameter.Length >> 8);
      byDataSizeL = (byte)(abyParameter.Length);
      

      byte[] abyHead = new byte[]{
      //   [--------------E--P--S--O--N--C--T--N--TH--TL--L--L--L--L--L
	0x45,0x50,0x53,0x4F,0x4E,0x43,0x03,0x00,0x00,0x11,0x00,0x00,bySizeH,bySizeL,0x01,byDataSizeH,byDataSizeL
      };

      //Make the outputt command
      abyCommand = new byte[abyHead.Length + abyParameter.Length];
      Array.Copy(abyHead,0,abyCommand,0,abyHead.Length);
      Array.Copy(abyParameter,0,abyCommand,abyHead.Length,abyParameter.Length);
      
      return abyCommand;
    }
    
    ///<summary>Printer reset</summary>
    protected virtual byte[] EnpcPrinterReset()
    {
      //                                 E    P    S    O    N    C   TN    TH    TL    T   TsH   TsL  S1
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x43,0x03,0x00,0x00,0x12,0x00,0x00,0x00,0x01,0x00};
    }
    
    ///<summary>Clear the buffer in printer.[NOT SUPPORT]</summary>
    protected virtual byte[] EnpcFlushBuffer()
    {
      //                                 E    P    S    O    N    C   TN    TH    TL    T   TsH   TsL
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x43,0x03,0x00,0x00,0x13,0x00,0x00,0x00,0x00};
    }

    ///<summary>Acquire the buffer data size in printer.</summary>
    protected virtual byte[] EnpcBufferDataSize()
    {
      //                                 E    P    S    O    N    Q   TN    TH    TL     L     L     L     L     L     L     L     L
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x51,0x03,0x00,0x00,0x14,0x00,0x00,0x00,0x00};
    }

    ///<summary>Flow control setting.</summary>
    protected virtual byte[] EnpcFlowTypeSetting(byte[] abyFlowSetting)
    {
      if( abyFlowSetting == null || abyFlowSetting.Length != 1 ){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
      }
      byte[] abyFlowType= new byte[]{
      // [--------------E--P--S--O--N--C--T--N--TH--TL--T--S--S--S
	0x45,0x50,0x53,0x4F,0x4E,0x43,0x03,0x00,0x00,0x15,0x00,0x00,0x00,0x01,abyFlowSetting[0]
      };
      return abyFlowType;
    }

    ///<summary>Clear the connection timer in printer.</summary>
    protected virtual byte[] EnpcConnectionTimerClear()
    {
      //                                 E    P    S    O    N    C   TN    TH    TL    T   TsH   TsL 
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x43,0x03,0x00,0x00,0x16,0x00,0x00,0x00,0x00};
    }
    
    ///<summary>Acquire the IP adress to communicate with a printer.</summary>
    protected virtual byte[] EnpcConnectionIP()
    {
      //                                 E    P    S    O    N    Q   TN    TH    TL     L     L     L     L     L     L     L     L     L
      return new byte[]{0x45,0x50,0x53,0x4F,0x4E,0x51,0x03,0x00,0x00,0x17,0x00,0x00,0x00,0x00};
    }

    ///<summary>ENPC process</summary>
    ///<param name="abySendData">Send data</param>
    ///<returns>Received data</returns>
    protected virtual byte[] ProcessEnpc(byte[] abySendData)
    {
      // Holds the same lock as CheckPowerStatusImpl, so that only one request/reply exchange uses
      // the UDP socket at a time. m_dsUdp is copied to a local before the null check so a close
      // during the exchange does not swap it out.
      lock(this){  /*put a block to not change in masache class*/
	CustomUdpClient dsUdp = m_dsUdp;
	if( dsUdp == null ){
	  throw new ObjectDisposedException("ENPC send/receive error occurred.");
	}
	dsUdp.Send(abySendData,abySendData.Length);
	
	byte[] abyReceiveData = null;
	int iReceiveSize = 0;
	byte byCommandID;
	IPEndPoint trans = new IPEndPoint(m_iaDevice,m_iUdpPort);
      
	try
	{
	  dsUdp.SetSoTimeout(m_iUdpReceiveTimeout);
	  dsUdp.GetSocket().SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveBuffer, m_iUdpBufferSize);
	}
	catch(SocketException){}
      
	iReceiveSize = 0;
	byCommandID = abySendData[9];
	trans = new IPEndPoint(m_iaDevice,m_iUdpPort);
	// Runtimes newer than 1.x poll repeatedly within m_iUdpReceiveTimeout, sleeping 50 ms between
	// empty receives. The older path makes one Receive per attempt and relies on the socket
	// timeout alone.
	if( Environment.Version.Major>1 ){
	  //Socket enhancement method
	  //Receive data time-out process
	  Int64 lTempTime = 0;
	  DateTime nowTime = System.DateTime.Now;
	  lTempTime = nowTime.Ticks / 10000 + m_iUdpReceiveTimeout;
	  for(int k=0; k<CommonValue.UDP_RECEIVE_RETRY_COUNT; k++){
	    //Receive data time-out process
	    nowTime = System.DateTime.Now;
	    // The deadline is reset on each outer attempt, so the worst-case wait is about
	    // UDP_RECEIVE_RETRY_COUNT × m_iUdpReceiveTimeout.
	    lTempTime = nowTime.Ticks / 10000 + m_iUdpReceiveTimeout;
	    do
	    {
	      try	// Non Blocking - Receive is generated without errors independent even if there is no Receive data.
	      {
		abyReceiveData = null;
		iReceiveSize = 0;
		abyReceiveData = dsUdp.Receive(ref trans);
	      }
	      catch
	      {
	      }
	      if( abyReceiveData != null ) iReceiveSize = abyReceiveData.Length;
	      if( iReceiveSize > 0 ){
		break;
	      }
	      try
	      {
		Thread.Sleep(50);
	      }
	      catch
	      {
	      }
	    } while( lTempTime > System.DateTime.Now.Ticks / 10000) ;//Receive data time-out process

	    // A reply counts only if it has at least 10 bytes and byte 9 echoes the command byte of
	    // the request. Any other datagram is dropped and the outer retry goes on, so a late reply
	    // to an earlier command is never taken as this one.
	    if( iReceiveSize >= 10 && abyReceiveData[9] == byCommandID ){
	      break;
	    }
	    
	    //Did not receive an expected response.
	    iReceiveSize = 0;
	  }
	}else{
	  //Socket conventional method
	  for(int iRetryCount = 0; iRetryCount < CommonValue.UDP_RECEIVE_RETRY_COUNT; iRetryCount++)
	  {	
	    try	// Non Blocking - Because it is possible to generate Receive without errors with no Receive data.
	    {
	      abyReceiveData = null;
	      iReceiveSize = 0;
	      abyReceiveData = dsUdp.Receive(ref trans);
	      
	    }
	    catch
	    {
	    }
	    if( abyReceiveData != null ) iReceiveSize = abyReceiveData.Length;
	    if( iReceiveSize >= 10 && abyReceiveData[9] == byCommandID  ){
	      break;
	    }
	    //Did not receive an expected response.
	    iReceiveSize = 0;
	  }
	}//if( Environment.Version.Major>1 )
	
	// When no matching reply arrives, the result is an empty array, not null.
	// InterpretEnpcResponse then fails its 14-byte length check and throws, and the callers count
	// that as a UDP error.
	if(iReceiveSize == 0)
	{
	  abyReceiveData = new byte[0];
	}
	return abyReceiveData;
      }//lock(this)
    }//protected byte[] ProcessEnpc(byte[] abySendData)

    protected virtual int InterpretEnpcResponse(int iCommandID,byte[] abyResponse)
    {
      int iRetVal = 0;
      short hResult = 0;
	  
      if( abyResponse.Length < 14 )
      {
	//Response data isn't correct.
	ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "Enpc response was incorrect.");
      }

      if( abyResponse[0] != 0x45 || abyResponse[1] != 0x50 || abyResponse[2] != 0x53
	  || abyResponse[3] != 0x4F || abyResponse[4] != 0x4E  ){
	//Response data is incorrect.
	ThrowCommException( Epos2Exception.ERR_PROCESSING,
			    "Enpc response was incorrect.");
      }
      
      //A result
      hResult = (short)(abyResponse[10]&0xFF);
      hResult = (short)(hResult << 8);
      hResult = (short)(hResult | abyResponse[11]&0xFF);
    
      switch(iCommandID)
      {
      case EnpcCommandId.PRINTER_BASIC_INFOMATION:
	if( hResult != 0 ){ //In case of abnormal response
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "The basic information of the device could not receive.");
	}
	
 	if( abyResponse[15] == 0x04 || abyResponse[15] == 0x05 )
 	{
 	  iRetVal = EposIoControl.FLOW_CONTROL_HARD;
 	}
 	else
 	{
 	  iRetVal = EposIoControl.FLOW_CONTROL_MANUAL;
 	}
	break;
      case EnpcCommandId.PRINT_STATUS_REQUEST:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "ASB status was disabled.");
	}
	
	//Offline
	if(( abyResponse[14] & 0x10 ) == 0x10 ){
	  iRetVal = EposIoControl.PS_OFFLINE;
	}else if(( abyResponse[15] & 0x08 ) == 0x08 ){
	  iRetVal = EposIoControl.PS_OFFLINE;
	}else{
	  iRetVal = EposIoControl.PS_ONLINE;
	}
	break;
      case EnpcCommandId.FORCED_SEND:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Request was refused");
	}
	
	if( abyResponse[14] != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Error occurred by sending data.");
	}
	break;
      case EnpcCommandId.PRINTER_RESET:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Request was refused.");
	}
	
	if( abyResponse[14] != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Error occurred by a request.");
	}
	break;
      case EnpcCommandId.FLUSH_BUFFER:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Request was refused.");
	}
	
	if( abyResponse[14] != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Error occurred by a request.");
	}
	break;
      case EnpcCommandId.SAPCE_BUFFER:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Request was refused.");
	}
	
	//Transmission control buffer size
	int iSendSize=0,iBufferSize=0;
	// Both 32-bit fields are big-endian: bytes 14..17 hold the bytes in transit and bytes 18..21
	// hold the buffer size.
	for(int i=0; i<4; i++)
	{
	  iSendSize = iSendSize << 8;
	  iSendSize = iSendSize | abyResponse[14+i]&0xFF;
	  iBufferSize = iBufferSize << 8; // Buffer size
	  iBufferSize = iBufferSize | abyResponse[18+i]&0xFF;
	}
	// Free space is buffer size minus bytes in transit minus a 1024-byte reserve, clamped at 0.
	// For example, a buffer of 4096 with 1000 in transit gives 4096 - 1000 - 1024 = 2072.
	iRetVal = iBufferSize - iSendSize - MINIMUM_FREE_BUFFER_SIZE;
	if( iRetVal < 0 ){ iRetVal = 0; }
	break;
      case EnpcCommandId.SET_FLOW_TYPE:
	if( hResult == EnpcSetFlowError.SETUP_DATA_WRONG ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "SetupData was wrong");
	}
	else if( hResult == EnpcSetFlowError.SETUP_FAILED ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Flow control setting failed.");
	}
	
	if( ( abyResponse[14] & EnpcResponse.FLOW_TYPE ) == EnpcResponse.FLOW_TYPE )
	{
	  iRetVal = EposIoControl.FLOW_SELECT_MANUAL;
	}
	else
	{
	  iRetVal = EposIoControl.FLOW_SELECT_HARD;
	}
	break;
      case EnpcCommandId.CONNECTION_COUNT_CLEAR:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Request was refused.");
	}
	
	if( abyResponse[14] != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Error occurred by a request.");
	}
	break;
      case EnpcCommandId.ERROR_ADDR_INFO:
	if( hResult != 0 ){
	  ThrowCommException( Epos2Exception.ERR_PROCESSING,
			      "Request was refused.");
	}
	
	// The peer address comes back as a big-endian 32-bit value in bytes 14..17. For example, bytes
	// C0 A8 00 0A give 0xC0A8000A, which unpacks to 192.168.0.10.
	for(int i=0; i<4; i++)
	{
	  iRetVal = iRetVal << 8;
	  iRetVal = iRetVal | abyResponse[14+i]&0xFF;
	}
	break;
      }
      return iRetVal;
    }

    ///<summary>Reading method</summary>
    ///<param name="abyDataBuffer">Receive buffer</param>
    ///<param name="iLength">Length of receive buffer[byte]</param>
    ///<param name="iTimeout">Receive timeout[ms]</param>
    ///<returns>Size of receive data[byte]</returns>
    protected override int PortReadImpl(byte[] abyDataBuffer,int iLength,int iTimeout)
    {
      if(
	abyDataBuffer == null || 
	iLength <= 0 ||
	iTimeout < 0
	){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	return 0;
      }
      if( abyDataBuffer.Length < iLength ){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	return 0;
      }
      
      // Copies the shared fields to locals so that a concurrent close cannot null them partway
      // through. With no connection, the method returns 0 instead of throwing.
      var tcp = m_sTcp;
      var stream = m_nsTcp;
      if( 
	tcp == null || 
	stream == null ||
	!m_bConnect 
	){
	tcp = null;
	stream = null;
	if( m_bSleepRead ){
	  try{
	    Thread.Sleep(CommonValue.TIME_WAIT_READ);
	  }
	  catch{}
	}
	return 0;
      }
      
      
      try
      {
	tcp.ReceiveTimeout = iTimeout;
      }
      catch(SocketException)
      {
        ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "TCP socket error occurred.");
      }
      
      int iRecieveSize = 0;
      int iLength2 = iLength;
      // A read is capped at m_iInputBufferSize. Any read error, including a timeout, returns 0
      // instead of throwing.
      if ( iLength2 > m_iInputBufferSize ) {
        iLength2 = m_iInputBufferSize;
      }
      try{
	iRecieveSize = stream.Read( abyDataBuffer,0,iLength2 );
      }catch
      {
	iRecieveSize = 0;
      }
      tcp = null;
      stream = null;
      return iRecieveSize;
    }//protected override int PortReadImpl(byte[] abyDataBuffer,int iLength,int iTimeout)

    ///<summary>Writing method</summary>
    ///<param name="abyDataBuffer">Send buffer</param>
    ///<param name="iOffset">Offset of send buffer[byte]</param>
    ///<param name="iLength">Length of send buffer[byte]</param>
    ///<param name="iTimeout">Send timeout[ms]</param>
    ///<returns>Size of send data[byte]</returns>
    protected override int PortWriteImpl(byte[] abyDataBuffer,int iOffset,int iLength,int iTimeout)
    {
      int iRetVal = 0;
      int iCanSize = 0;
      
      if(
	abyDataBuffer == null ||
	iOffset < 0  || 
	iLength <= 0 ||
	iTimeout < 0
	){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	return 0;
      }
      if( abyDataBuffer.Length < iOffset + iLength ){
	ThrowCommException( Epos2Exception.ERR_INVALID_PARAM );
	return 0;
      }

      var tcp = m_sTcp;
      var stream = m_nsTcp;

      if( 
	tcp == null ||
	stream == null ||
	!m_bConnect  
	){
	tcp = null;
	stream = null;
	return 0;
      }
      
      try
      {
	tcp.SendTimeout = iTimeout;
      }
      catch(SocketException)
      {
        ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "TCP socket error occurred.");
      }
      
      int iLength2 = iLength;
      // A single write sends at most m_iOutputBufferSize bytes, and the return value tells the
      // caller how much of iLength went out.
      if( m_iOutputBufferSize < iLength )
      {
	iLength2 = m_iOutputBufferSize;
      }
      
      // Outside FLOW_NO_CHANGE_AUTO, each write is capped to the printer's free buffer space. A
      // failed space query yields 0, so Write is called with length 0 and the method returns 0.
      if( m_iFlowType != EposIoControl.FLOW_NO_CHANGE_AUTO )
      {
	iCanSize = CheckBufferFreeSize();	
	if( iCanSize < iLength2 )
	{
	  iLength2 = iCanSize;
	}
      }
      
      try
      {
	if(stream.CanWrite)
	{
	  stream.Write( abyDataBuffer,iOffset,iLength2 );
	  iRetVal += iLength2;
	}
      }catch(IOException)
      {
	ThrowCommException( Epos2Exception.ERR_FAILURE,
			    "TCP send error occurred.");
      }
      tcp = null;
      stream = null;
      return iRetVal;
    }
  }
}
