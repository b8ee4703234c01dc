/*
 * Drives a Windows serial port through Win32 overlapped I/O for the comm layer. Init copies a
 * SerialInitStruct into the rate, bit, parity, stop and flow fields. PortOpen opens the device and
 * builds the DCB, timeouts, completion events and unmanaged OVERLAPPED blocks; reads and writes
 * then start WriteFile or ReadFile and block in GetOverlappedResult. Calls must go Init, PortOpen,
 * I/O and status calls, then PortClose. m_objCommState and m_objCommTimeouts are cached copies
 * that each method edits before pushing them to the driver. m_uiPortError carries the last modem
 * status from the power checks to CheckPortStatusImpl.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	public class WinSerialIO:CommonPortIO
	{
		/// <summary>
		/// Defaults until Init; m_iParity and m_iStopBits hold Win32 DCB codes, so 0 means NOPARITY
		/// and ONESTOPBIT.
		/// </summary>
		protected int m_iBaudRate=9600;
		protected int m_iBitLength=8;
		protected int m_iParity=0;
		protected int m_iStopBits=0;
		/// <summary>
		/// m_iFlowType is the requested flow; m_iCurrentFlowType is the flow last accepted by
		/// SetCommState.
		/// </summary>
		protected int m_iFlowType=1;
		/// <summary>
		/// Invalid until PortOpen stores the CreateFile result.
		/// </summary>
		protected IntPtr m_objHandle=(IntPtr) Win32APIConst.INVALID_HANDLE_VALUE;
		protected int m_iPortEventValue=0;
		protected Object m_objEventValueLock=new Object();
		/// <summary>
		/// Manual-reset events whose handles go into the OVERLAPPED hEvent fields, so
		/// GetOverlappedResult can wait on them.
		/// </summary>
		protected ManualResetEvent m_objReadCompleteEvent=null;
		protected ManualResetEvent m_objWriteCompleteEvent=null;
		protected Win32API.DCB m_objCommState=new Win32API.DCB();
		protected Win32API.COMMTIMEOUTS m_objCommTimeouts=new Win32API.COMMTIMEOUTS();
		protected int m_iCurrentFlowType=1;
		/// <summary>
		/// Unmanaged copies of the OVERLAPPED structs, allocated in InitializePortSetting and freed
		/// in PortClose. The address must stay fixed while the driver completes the operation.
		/// </summary>
		protected IntPtr m_pWriteOverlapped=IntPtr.Zero;
		protected IntPtr m_pReadOverlapped=IntPtr.Zero;
		protected Win32API.OVERLAPPED m_objWriteOverlapped=new Win32API.OVERLAPPED();
		protected Win32API.OVERLAPPED m_objReadOverlapped=new Win32API.OVERLAPPED();
		/// <summary>
		/// Raw modem status saved by the power checks; CheckPortStatusImpl reads it when
		/// ClearCommError reports nothing, then zeroes it.
		/// </summary>
		protected uint m_uiPortError=0;
		public WinSerialIO():base()
		{
		}

		/// <summary>
		/// Reads the cached DCB, not the driver. RTS handshake wins over DTR handshake; with
		/// neither, the result is 0.
		/// </summary>
		protected virtual int GetFlowTypeImpl()
		{
			int iType=0;
			if(m_objCommState.RTSControl==Convert.ToByte(Win32APIConst.RTS_CONTROL_HANDSHAKE))
			{
				iType=SerialInterfaceConst.SERIAL_RTS;
			}
			else
				if(m_objCommState.DTRControl==Convert.ToByte(Win32APIConst.DTR_CONTROL_HANDSHAKE))
			{
				iType=SerialInterfaceConst.SERIAL_DTR;
			}
			return iType;
		}

		protected virtual void SetFlowTypeImpl(int iFlow)
		{
			// The early return means a repeated flow is not resent; InitializePortSetting sets
			// m_iCurrentFlowType to -1 to force the first SetCommState.
			if(m_iCurrentFlowType==iFlow)
			{
				return;
			}
			// Clears DSR sensitivity in the packed field before each flow change, whatever the new
			// flow is.
			m_objCommState.PackedValues&= ~(int) Win32APIConst.DCB_DSR_SENSITIVITY;
			switch(iFlow)
			{
				case SerialInterfaceConst.SERIAL_RTS : 
					m_objCommState.OverseeCTS= (true);
					m_objCommState.OverseeDSR= (false);
					m_objCommState.RTSControl= (byte) (Win32APIConst.RTS_CONTROL_HANDSHAKE);
					m_objCommState.DTRControl= (byte) (Win32APIConst.DTR_CONTROL_ENABLE);
					break;
				
				case SerialInterfaceConst.SERIAL_DTR : 
					m_objCommState.OverseeCTS= (false);
					m_objCommState.OverseeDSR= (true);
					m_objCommState.RTSControl= (byte) (Win32APIConst.RTS_CONTROL_ENABLE);
					m_objCommState.DTRControl= (byte) (Win32APIConst.DTR_CONTROL_HANDSHAKE);
					break;
				
				case SerialInterfaceConst.SERIAL_NONE : 
					m_objCommState.OverseeCTS= (false);
					m_objCommState.OverseeDSR= (false);
					m_objCommState.RTSControl= (byte) (Win32APIConst.RTS_CONTROL_ENABLE);
					m_objCommState.DTRControl= (byte) (Win32APIConst.DTR_CONTROL_ENABLE);
					break;
				
				// XON/XOFF is reported as unsupported rather than illegal; Init rejects it earlier
				// as bad init data.
				case SerialInterfaceConst.SERIAL_XONXOFF : 
					ThrowCommException(CommErrorConst.OPOS_EX_UNSUPPORTED);
					break;
				default : 
					ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
					break;
				
			}
			// Pins the managed DCB for the SetCommState call. This call also installs every other
			// DCB field that InitializePortSetting filled.
			UnmanagedMemory objCommSt=new UnmanagedMemory();
			objCommSt.PinnedLock(m_objCommState);
			bool blSetCommSt=Win32API.SetCommState(m_objHandle,ref m_objCommState);
			objCommSt.PinnedUnLock();
			if(blSetCommSt==false)
			{
				String strMsg="Failed : Win32API.SetCommState";
				ThrowCommException(CommErrorConst.OPOS_EX_FAILURE,strMsg);
			}
			// Updated only after the driver accepts the state, so a failed call leaves the old
			// flow recorded and a retry sends it again.
			m_iCurrentFlowType=iFlow;
		}

		/// <summary>
		/// Common settings are applied before the serial fields are checked; m_bInitialize is set
		/// last, after ValidateSetting.
		/// </summary>
		public override void  Init(PortInitStruct pis)
		{
			if(m_bInitialize==true)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_INITIALIZED);
			}
			if((pis is SerialInitStruct)==false)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
			}
			InitializeCommonSettings(pis);
			SerialInitStruct sysis=(SerialInitStruct) pis;
			ValidateSetting(sysis);
			m_bInitialize=true;
		}

		/// <summary>
		/// Maps SerialInterfaceConst codes to the DCB codes kept in the fields; for example
		/// SERIAL_STOP_15 becomes ONE5STOPBITS (1).
		/// </summary>
		protected virtual void  ValidateSetting(SerialInitStruct sis)
		{
			ValidateBaudrateSetting(sis);
			switch(sis.GetBitLength())
			{
				case SerialInterfaceConst.SERIAL_BITLEN_7: 
				{
					m_iBitLength=7;
					break;
				}
				case SerialInterfaceConst.SERIAL_BITLEN_8: 
				{
					m_iBitLength=8;
					break;
				}
				default: 
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
				
			}
			switch(sis.GetStopBits())
			{
				case SerialInterfaceConst.SERIAL_STOP_1: 
				{
					m_iStopBits=Convert.ToInt32(Win32APIConst.ONESTOPBIT);
					break;
				}
				
				case SerialInterfaceConst.SERIAL_STOP_2: 
				{
					m_iStopBits=Convert.ToInt32(Win32APIConst.TWOSTOPBITS);
					break;
				}
				
				case SerialInterfaceConst.SERIAL_STOP_15: 
				{
					m_iStopBits=Convert.ToInt32(Win32APIConst.ONE5STOPBITS);
					break;
				}
				default: 
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
				
			}
			switch(sis.GetParity())
			{
				case SerialInterfaceConst.SERIAL_PARITY_NONE: 
				{
					m_iParity=Convert.ToInt32(Win32APIConst.NOPARITY);
					break;
				}
				
				case SerialInterfaceConst.SERIAL_PARITY_ODD: 
				{
					m_iParity=Convert.ToInt32(Win32APIConst.ODDPARITY);
					break;
				}
				
				case SerialInterfaceConst.SERIAL_PARITY_EVEN: 
				{
					m_iParity=Convert.ToInt32(Win32APIConst.EVENPARITY);
					break;
				}
				
				case SerialInterfaceConst.SERIAL_PARITY_MARK: 
				{
					m_iParity=Convert.ToInt32(Win32APIConst.MARKPARITY);
					break;
				}
				
				case SerialInterfaceConst.SERIAL_PARITY_SPACE: 
				{
					m_iParity=Convert.ToInt32(Win32APIConst.SPACEPARITY);
					break;
				}
				default: 
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
				
			}
			// Only RTS, DTR and NONE pass here; the cases store nothing, and the value is copied
			// after the switch.
			switch(sis.GetFlowType())
			{
				case SerialInterfaceConst.SERIAL_RTS: 
				{
					break;
				}
				
				case SerialInterfaceConst.SERIAL_DTR: 
				{
					break;
				}
				case SerialInterfaceConst.SERIAL_NONE: 
				{
					break;
				}
				default: 
					ThrowCommException(CommControlConst.PORT_ERROR_INIT_INFO);
					break;
				
			}
			m_iFlowType=sis.GetFlowType();
		}

		/// <summary>
		/// Copies the rate with no range check. InitializePortSetting later divides 1000 by this
		/// value.
		/// </summary>
		protected virtual void  ValidateBaudrateSetting(SerialInitStruct sis)
		{
			m_iBaudRate=sis.GetBaudRate();
		}

		public override void  PortOpen()
		{
			CheckInitialize();
			if(m_bOpen==true)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_OPENED);
			}
			// Share mode 0 asks for exclusive access. OPEN_EXISTING fails if the port name does
			// not exist. The overlapped flag matches the OVERLAPPED pointers used in read and
			// write.
			m_objHandle=Win32API.CreateFile(m_strPortName,Win32APIConst.GENERIC_READ | Win32APIConst.GENERIC_WRITE,0,IntPtr.Zero,Win32APIConst.OPEN_EXISTING,Win32APIConst.FILE_FLAG_OVERLAPPED,IntPtr.Zero);
			if(m_objHandle.Equals((IntPtr) Win32APIConst.INVALID_HANDLE_VALUE))
			{
				uint uiErrorCode=(uint) Marshal.GetLastWin32Error();
				int iErrorCode=CommErrorConst.OPOS_EX_FAILURE;
				// Access denied is reported as already-in-use and file-not-found as
				// no-such-device; any other code stays OPOS_EX_FAILURE.
				switch(uiErrorCode)
				{
					case Win32APIConst.ERROR_ACCESS_DENIED: 
						 {
							iErrorCode=CommErrorConst.OPOS_EX_ALREADYINUSE;
							break;
						}
						
					case Win32APIConst.ERROR_FILE_NOT_FOUND: 
						 {
							iErrorCode=CommErrorConst.OPOS_EX_NOEXIST;
							break;
						}
					
				}
				ThrowCommException(iErrorCode);
			}
			// If setup fails with CommControlException, the handle is closed and the exception
			// rethrown, so m_bOpen stays false; other exception types pass through without the
			// close.
			try
			{
				InitializePortSetting();
			}
			catch(CommControlException ccex)
			{
				Win32API.CloseHandle(m_objHandle);
				throw ccex;
			}
			m_bOpen=true;
		}

		protected virtual void  InitializePortSetting()
		{
			// 28 is the byte size of the Win32 DCB structure.
			m_objCommState.DCBlength=28;
			m_objCommState.BaudRate=m_iBaudRate;
			m_objCommState.Parity=Convert.ToByte(m_iParity);
			m_objCommState.StopBits=Convert.ToByte(m_iStopBits);
			m_objCommState.ByteSize=Convert.ToByte(m_iBitLength);
			m_objCommState.IsBinaly=true;
			// Parity checking and parity-error handling are on only when a parity code other than
			// NOPARITY was chosen.
			m_objCommState.ParityCheck=(m_iParity!=0);
			m_objCommState.OverseeCTS= (false);
			m_objCommState.OverseeDSR= (false);
			m_objCommState.DTRControl= (byte) (Win32APIConst.DTR_CONTROL_ENABLE);
			m_objCommState.DSRSensitivity= (false);
			m_objCommState.TXContinueOnXoff= (false);
			m_objCommState.InX= (false);
			m_objCommState.OutX= (false);
			m_objCommState.RTSControl= (byte) (Win32APIConst.RTS_CONTROL_ENABLE);
			m_objCommState.AbortOnError= (true);
			m_objCommState.IgnoreNullCharacter= (false);
			m_objCommState.TransactParityError= (m_iParity!=0);
			m_objCommState.wReserved=0;
			m_objCommState.wReserved1=0;
			m_iCurrentFlowType=- 1;
			SetFlowTypeImpl(m_iFlowType);
			// Interval timeout is data bits plus half the stop code plus one, plus one more with
			// parity, times ms per bit, times 4, plus 1 ms. For 9600 baud 8N1 that is 9 × 0.1042 =
			// 0.9375, then 3.75, then 4.75, which Convert.ToUInt32 rounds to 5 ms.
			double iIntervalTimeout=Convert.ToDouble(m_iBitLength) + Convert.ToDouble(m_iStopBits) * 0.5 + 1.0;
			if(m_iParity!=0)
			{
				iIntervalTimeout++;
			}
			iIntervalTimeout=iIntervalTimeout * (double) (1000.0/m_iBaudRate);
			iIntervalTimeout=iIntervalTimeout * (double) (4.0);
			iIntervalTimeout=iIntervalTimeout + 1;
			m_objCommTimeouts.ReadIntervalTimeout=Convert.ToUInt32(iIntervalTimeout);
			// Zero multipliers make the total read and write timeouts fixed millisecond constants,
			// independent of length.
			m_objCommTimeouts.ReadTotalTimeoutMultiplier=0;
			m_objCommTimeouts.ReadTotalTimeoutConstant=Convert.ToUInt32(m_iInputTimeout);
			m_objCommTimeouts.WriteTotalTimeoutMultiplier=0;
			m_objCommTimeouts.WriteTotalTimeoutConstant=Convert.ToUInt32(m_iOutputTimeout);
			UnmanagedMemory objMemLock=new UnmanagedMemory();
			objMemLock.PinnedLock(m_objCommTimeouts);
			bool blSetCommTime=Win32API.SetCommTimeouts(m_objHandle,ref m_objCommTimeouts);
			objMemLock.PinnedUnLock();
			if(blSetCommTime==false)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_FAILURE);
			}
			// Events start unsignaled. Each OVERLAPPED gets its event handle and is then copied
			// into AllocHGlobal memory, so the driver writes to a fixed address and not to a
			// movable managed struct.
			m_objReadCompleteEvent=new ManualResetEvent(false);
			m_objWriteCompleteEvent=new ManualResetEvent(false);
			UnmanagedMemory objMemoryLock=new UnmanagedMemory();
			m_objWriteOverlapped.hEvent=m_objWriteCompleteEvent.Handle;
			int iOverlappedLen=Marshal.SizeOf(m_objWriteOverlapped);
			m_pWriteOverlapped=Marshal.AllocHGlobal(iOverlappedLen);
			objMemoryLock.PinnedLock(m_objWriteOverlapped);
			Marshal.StructureToPtr(m_objWriteOverlapped,m_pWriteOverlapped,true);
			objMemoryLock.PinnedUnLock();
			UnmanagedMemory objMemoryLockR2=new UnmanagedMemory();
			m_objReadOverlapped.hEvent=m_objReadCompleteEvent.Handle;
			iOverlappedLen=Marshal.SizeOf(m_objReadOverlapped);
			m_pReadOverlapped=Marshal.AllocHGlobal(iOverlappedLen);
			objMemoryLockR2.PinnedLock(m_objReadOverlapped);
			Marshal.StructureToPtr(m_objReadOverlapped,m_pReadOverlapped,true);
			objMemoryLockR2.PinnedUnLock();
		}

		public override void  PortClose()
		{
			CheckOpenPort();
			// m_bOpen is cleared before the handle is closed and the OVERLAPPED blocks are freed.
			m_bOpen=false;
			Win32API.CloseHandle(m_objHandle);
			if(m_pWriteOverlapped!=IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_pWriteOverlapped);
			}
			if(m_pReadOverlapped!=IntPtr.Zero)
			{
				Marshal.FreeHGlobal(m_pReadOverlapped);
			}
		}

		public override void  PortReconnect()
		{
			// PortReconnect, PortReset and PortClear only run the open-port guard; no driver call
			// is made.
			CheckOpenPort();
		}

		public override void  PortReset()
		{
			CheckOpenPort();
		}

		public override int PortWrite(byte[] abyData,int iOffset,int iOutputLength)
		{
			CheckOpenPort();
			return PortWriteImpl(abyData,iOffset,iOutputLength,m_iOutputTimeout);
		}

		public override int PortWrite(byte[] abyData,int iOffset,int iOutputLength,int iTimeout)
		{
			CheckOpenPort();
			return PortWriteImpl(abyData,iOffset,iOutputLength,iTimeout);
		}

		protected virtual int PortWriteImpl(byte[] abyData,int iOffset,int iOutputLength,int iTimeout)
		{
			int iWriteLen=0;
			// Null data, negative offset or timeout, or a length of zero or less are rejected, as
			// is a range past the array end.
			if(abyData==null || iOffset < 0 || iOutputLength <= 0 || iTimeout < 0)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
			}
			if(abyData.Length < (iOffset + iOutputLength))
			{
				ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
			}
			// Clamped to the output buffer size; for example, 600 bytes with a 512-byte buffer
			// writes 512 and returns 512, and the caller must send the rest.
			if(m_iOutputBufferSize < iOutputLength)
			{
				iOutputLength=m_iOutputBufferSize;
			}
			uint uiOutputLength=Convert.ToUInt32(iOutputLength);
			uint uiWriteLen=0;
			// The driver is called only when the timeout differs from the cached one; the new
			// value stays cached and in force for later writes.
			if(m_objCommTimeouts.WriteTotalTimeoutConstant!=Convert.ToUInt32(iTimeout))
			{
				m_objCommTimeouts.WriteTotalTimeoutConstant=Convert.ToUInt32(iTimeout);
				UnmanagedMemory objCommTimeOut=new UnmanagedMemory();
				objCommTimeOut.PinnedLock(m_objCommTimeouts);
				bool blSetCommOut=Win32API.SetCommTimeouts(m_objHandle,ref m_objCommTimeouts);
				objCommTimeOut.PinnedUnLock();
				if(blSetCommOut==false)
				{
					ThrowCommException(CommErrorConst.OPOS_EX_FAILURE);
				}
			}
			UnmanagedMemory objMemLock=new UnmanagedMemory();
			UnmanagedMemory objMemLockWO=new UnmanagedMemory();
			objMemLock.PinnedLock(abyData);
			objMemLockWO.PinnedLock(m_pWriteOverlapped);
			try
			{
				// Address of abyData[iOffset]; it is valid only because the array is pinned just
				// above.
				IntPtr pWriteData=Marshal.UnsafeAddrOfPinnedArrayElement(abyData,iOffset);
				// Reset before WriteFile so the wait in GetOverlappedResult ends on this write's
				// completion and not on an earlier signal.
				m_objWriteCompleteEvent.Reset();
				iWriteLen=0;
				Win32API.WriteFile(m_objHandle,pWriteData,uiOutputLength,out uiWriteLen,m_pWriteOverlapped);
				// bWait true blocks until the write completes or the write total timeout expires;
				// the count comes from this call.
				Win32API.GetOverlappedResult(m_objHandle,m_pWriteOverlapped,out uiWriteLen,true);
				iWriteLen=Convert.ToInt32(uiWriteLen);
			}
			catch(Exception)
			{
				// Any exception here is turned into a return value of 0 bytes written.
				iWriteLen=0;
			}
			finally
			{
				objMemLockWO.PinnedUnLock();
				objMemLock.PinnedUnLock();
			}
			return iWriteLen;
		}

		public override int PortRead(byte[] abyDataBuffer,int iLength)
		{
			CheckOpenPort();
			return PortReadImpl(abyDataBuffer,iLength,m_iInputTimeout);
		}

		public override int PortRead(byte[] abyDataBuffer,int iLength,int iTimeout)
		{
			CheckOpenPort();
			return PortReadImpl(abyDataBuffer,iLength,iTimeout);
		}

		protected virtual int PortReadImpl(byte[] abyDataBuffer,int iLength,int iTimeout)

		{
			if(abyDataBuffer==null || iLength <= 0 || iTimeout < 0)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
			}
			if(abyDataBuffer.Length < iLength)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
			}
			int iReadLen=iLength;
			if(iLength > m_iInputBufferSize)
			{
				iReadLen=m_iInputBufferSize;
			}
			int iReadLenRe=0;
			uint uiReadLen=0;
			uint uiReadSize=Convert.ToUInt32(iLength);
			// Same cached-timeout check as the write path, on the read constant.
			if(m_objCommTimeouts.ReadTotalTimeoutConstant!=Convert.ToUInt32(iTimeout))
			{
				m_objCommTimeouts.ReadTotalTimeoutConstant=Convert.ToUInt32(iTimeout);
				UnmanagedMemory objCommTimeOut=new UnmanagedMemory();
				objCommTimeOut.PinnedLock(m_objCommTimeouts);
				bool blSetCommOut=Win32API.SetCommTimeouts(m_objHandle,ref m_objCommTimeouts);
				objCommTimeOut.PinnedUnLock();
				if(blSetCommOut==false)
				{
					ThrowCommException(CommErrorConst.OPOS_EX_FAILURE);
				}
			}
			m_objReadCompleteEvent.Reset();
			UnmanagedMemory objMemLock=new UnmanagedMemory();
			UnmanagedMemory objMemLockRO=new UnmanagedMemory();
			objMemLock.PinnedLock(abyDataBuffer);
			objMemLockRO.PinnedLock(m_pReadOverlapped);
			// With the interval timeout set, the read can finish early when the line goes quiet,
			// returning fewer bytes than asked.
			Win32API.ReadFile(m_objHandle,abyDataBuffer,uiReadSize,out uiReadLen,m_pReadOverlapped);
			bool blResult=Win32API.GetOverlappedResult(m_objHandle,m_pReadOverlapped,out uiReadLen,true);
			objMemLockRO.PinnedUnLock();
			objMemLock.PinnedUnLock();
			if(blResult)
			{
				iReadLenRe=Convert.ToInt32(uiReadLen);
				// A successful read of zero bytes is checked against the last Win32 error: nonzero
				// throws, zero is taken as a plain timeout.
				if(iReadLenRe==0){

					int err = Marshal.GetLastWin32Error();

					if(err !=0)
					{
						string strErr = "Read error :" + Convert.ToString(err);
						throw	new CommControlException(CommErrorConst.OPOS_EX_FAILURE,strErr);
					}
				}
			}
			// With m_bSleepRead, an empty result waits 25 ms so a caller polling in a loop does
			// not spin.
			if(iReadLenRe==0 && m_bSleepRead)
			{
				try
				{
					Thread.Sleep(25);
				}
				catch
				{
				}
			}
			return iReadLenRe;
		}

		public override void  PortClear(int iClear)
		{
			CheckOpenPort();
		}

		public override void  PortIoControl(CommonIOStruct cis)
		{
			CheckOpenPort();
			if(cis==null)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
			}
		}

		public override int CheckPowerStatus()
		{
			CheckOpenPort();
			int iResult=SubCheckPowerStatus();
			// Ticks divided by 10,000 give milliseconds. The same offset is subtracted on both
			// sides, so only the 100 ms window matters.
			long iCurrent=(DateTime.Now.Ticks - 621355968000000000L)/10000+ Convert.ToInt64(100);
			// A fresh local lock that no other thread can pulse, so Monitor.Wait acts as a timed
			// sleep of m_iOfflineRetryIntervalTime ms.
			Object objLock=new Object();
			// Probes again while the result is nonzero and the 100 ms window is still open;
			// interrupts are ignored.
			while(iResult !=0 && (DateTime.Now.Ticks - 621355968000000000L)/10000 < iCurrent)
			{
				try
				{
					lock(objLock)
					{
						System.Threading.Monitor.Wait(objLock,TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
					}
				}
				catch(ThreadInterruptedException)
				{
				}
				iResult=SubCheckPowerStatus();
			}
			return iResult;
		}

		protected internal virtual int SubCheckPowerStatus()
		{
			uint uiPortStatus=0;
			if(Win32API.GetCommModemStatus(m_objHandle,out uiPortStatus)==false)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_FAILURE);
			}
			// Stores the raw modem status for CheckPortStatusImpl.
			m_uiPortError=uiPortStatus;
			int iResult=0;
			// Low DSR and low CTS set separate flags that can combine; for example, CTS on with
			// DSR off gives only the reset-reception flag. With no flag set, ONLINE_STATUS is
			// returned.
			if((uiPortStatus & Win32APIConst.MS_DSR_ON)==0)
				iResult=iResult | PortIOConst.OFFLINE_STATUS_PERIPHERAL_RESET_RECEPTION;
			if((uiPortStatus & Win32APIConst.MS_CTS_ON)==0)
				iResult=iResult | PortIOConst.OFFLINE_STATUS_RECEIPT_PAPER_END;
			if(iResult==0)
				iResult=PortIOConst.ONLINE_STATUS;
			return iResult;
		}

		public override int CheckPowerStatus(int iFlow)
		{
			CheckOpenPort();
			uint uiPortStatus=0;
			if(Win32API.GetCommModemStatus(m_objHandle,out uiPortStatus)==false)
			{
				ThrowCommException(CommErrorConst.OPOS_EX_FAILURE);
			}
			m_uiPortError=uiPortStatus;
			int iResult=0;
			// Tests only the line that matches the given flow; SERIAL_NONE falls back to the
			// retrying overload, which queries the port again.
			switch(iFlow)
			{
				case SerialInterfaceConst.SERIAL_DTR : 
					if((uiPortStatus & Win32APIConst.MS_DSR_ON)==0)
					{
						iResult=iResult | PortIOConst.OFFLINE_STATUS_PERIPHERAL_RESET_RECEPTION;
					}
					break;
				
				case SerialInterfaceConst.SERIAL_RTS : 
					if((uiPortStatus & Win32APIConst.MS_CTS_ON)==0)
					{
						iResult=iResult | PortIOConst.OFFLINE_STATUS_RECEIPT_PAPER_END;
					}
					break;
				
				case SerialInterfaceConst.SERIAL_NONE : 
					iResult=CheckPowerStatus();
					break;
				
				default : 
					ThrowCommException(CommErrorConst.OPOS_EX_ILLEGAL);
					break;
				
			}
			if(iResult==0)
			{
				iResult=PortIOConst.ONLINE_STATUS;
			}
			return iResult;
		}

		public override int CheckPortStatus()
		{
			CheckOpenPort();
			return CheckPortStatusImpl();
		}

		protected virtual int CheckPortStatusImpl()
		{
			int iPortStatus=0;
			uint uiErrors=0;
			// ClearCommError also clears the driver's error state, so the bits it returns are seen
			// once.
			if(!Win32API.ClearCommError(m_objHandle,out uiErrors,IntPtr.Zero))
			{
				throw	new CommControlException(CommErrorConst.OPOS_EX_FAILURE);
			}
			// With no fresh errors, the saved m_uiPortError is used and then zeroed, so it is
			// reported at most once.
			if(uiErrors==0)
			{
				uiErrors=m_uiPortError;
			}
			m_uiPortError=0;
			// Only the frame, overrun and parity bits are mapped; the other CE bits are dropped.
			if((uiErrors & Win32APIConst.CE_FRAME) == Win32APIConst.CE_FRAME)
			{
				iPortStatus|= PortIOConst.PIO_EREAK;
			}
			if((uiErrors & Win32APIConst.CE_OVERRUN) == Win32APIConst.CE_OVERRUN)
			{
				iPortStatus|= PortIOConst.PIO_OVERRUN;
			}
			if((uiErrors & Win32APIConst.CE_RXPARITY) == Win32APIConst.CE_RXPARITY)
			{
				iPortStatus |= PortIOConst.PIO_PARITY;
			}
			return iPortStatus;
		}

		public override void  SetFlowType(int iFlow)
		{
			CheckOpenPort();
			SetFlowTypeImpl(iFlow);
		}

		public override int GetFlowType()
		{
			CheckOpenPort();
			return GetFlowTypeImpl();
		}

		/// <summary>
		/// Fixed answers after the init guard; GetFlowControl reports SERIAL_RTS whatever
		/// m_iFlowType holds.
		/// </summary>
		public override int GetCapPowerStatus()
		{
			CheckInitialize();
			return SerialInterfaceConst.SERIAL_CAP_ONLINE_STATUS;
		}

		public override int GetFlowControl()
		{
			CheckInitialize();
			return SerialInterfaceConst.SERIAL_RTS;
		}
	}
}
