/*
 * Drives a port through a native handle-based library (open, close, read, write, clear, I/O
 * control and power query) and turns native result codes into CommControlException errors. Init
 * records the logical port name, its query suffix and the port type; PortOpen must come next and
 * opens the handle, reads the power capability, polls power for up to three seconds, sets normal
 * flow control, waits for the device to report its state and drains pending input. The remaining
 * I/O methods need an open port and share m_JNIHandle and m_bOpen. m_bInitSuspend lets PortClose
 * stop the device-state wait loops.
 */
using System;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    using jp.co.mivolix.pos.comm.v3_0001;

    ///////////////////////////////////////////////////////////////////////
    // define PortHandler class.
    ///////////////////////////////////////////////////////////////////////
	public class PortHandlerIO : CommonPortIO, BasePortUSBSerialCompatible, BasePortIOForPH, BasePortIO
	{
		// PortHandler Error Code
		protected internal const int PH_ERROR						= unchecked((int)0x80000000);

		// IOCtrl ID
		protected internal const int PH_IOCTL						= 0x40000000;
		/// <summary>
		/// Control IDs are built by OR-ing flag bits, a group and an index. For example,
		/// PH_PORT_DEVICE_RESET is 0x40000000 | 0x20000000 | 0x00060000 | 0x0004 = 0x60060004.
		/// </summary>
		protected internal const int PH_LOCK_REQUIRED				= 0x20000000;
		protected internal const int PH_GROUP_SERVICE				= 0x00010000;
		protected internal const int PH_GROUP_DEVICE_ID				= 0x00040000;
		protected internal const int PH_GROUP_PORT					= 0x00060000;
		protected internal const int PHE_PORT_POWER					= (PH_GROUP_PORT     | 0x0001);
		protected internal const int PHE_PORT_DATA					= (PH_GROUP_PORT     | 0x0002);
		protected internal const int PH_GROUP_CONFIGURATION			= 0x00070000;
		protected internal const int PHE_ID_DEVICE_STATE			= (PH_GROUP_DEVICE_ID   | 0x0002);
		// device control
		protected internal const int PH_PORT_POWER					= (PH_IOCTL | PH_GROUP_PORT      | 0x0001);
		protected internal const int PH_PORT_DEVICE_RESET			= (PH_IOCTL | PH_LOCK_REQUIRED   | PH_GROUP_PORT | 0x0004);
		protected internal const int PH_PORT_FLOW_CONTROL			= (PH_IOCTL | PH_LOCK_REQUIRED   | PH_GROUP_PORT | 0x0005);
		// device informations
		protected internal const int PH_ID_DEVICE_STATE				= (PH_IOCTL | PH_GROUP_DEVICE_ID | 0x0002);
		// configurations
		protected internal const int PH_CONFIG_GET_STRING_PROPERTY	= (PH_IOCTL | PH_GROUP_CONFIGURATION | 0x000B);

		/// <summary>
		/// SetFlowType sends FORCE when the caller passes 0 and NORMAL for any other value.
		/// </summary>
		protected internal const int PH_FLOW_CONTROL_NORMAL			= 0x00000001;
		protected internal const int PH_FLOW_CONTROL_FORCE			= 0x00000002;

		/// <summary>
		/// Native power codes that CheckPowerStatus returns unchanged as 0 to 4; unknown and any
		/// other value become -1.
		/// </summary>
		protected internal const int PHE_PORT_POWER_UNKNOWN			= -1;
		protected internal const int PHE_PORT_POWER_ON				=  0;
		protected internal const int PHE_PORT_POWER_DSR_OFFLINE		=  1;
		protected internal const int PHE_PORT_POWER_CTS_OFFLINE		=  2;
		protected internal const int PHE_PORT_POWER_OFFLINE			=  3;
		protected internal const int PHE_PORT_POWER_OFF				=  4;

		/// <summary>
		/// Device states read through PH_ID_DEVICE_STATE by the two wait loops as a little-endian
		/// 32-bit value.
		/// </summary>
		protected internal const int PHE_ID_DEVICE_STATE_IS_MIVOLIX		= 1;
		protected internal const int PHE_ID_DEVICE_STATE_NOT_MIVOLIX		= 2;
		protected internal const int PHE_ID_DEVICE_STATE_INITIALIZING	= 3;
		protected internal const int PHE_ID_DEVICE_STATE_ONLINE_WAIT	= 4;
		protected internal const int PHE_ID_DEVICE_STATE_DETACHED		= 5;
		protected internal const int PHE_ID_DEVICE_STATE_SUSPENDED		= 6;
		protected internal const int PHE_ID_DEVICE_STATE_BOOT_MODE		= 7;

		// internal error code
		protected internal const int PHJNI_SUCCESS					=   0;
		/// <summary>
		/// Native return codes; ThrowJNIErrorException maps each one to a port error, and any code
		/// not listed becomes a generic failure.
		/// </summary>
		protected internal const int PHJNI_INVALID_HANDLE				=  -1;
		protected internal const int PHJNI_INVALID_CONFIGURATION		=  -2;
		protected internal const int PHJNI_INVALID_PARAMETER			=  -3;
		protected internal const int PHJNI_NOT_SUPPORTED				=  -4;
		protected internal const int PHJNI_UNEXPECTED_WIN32_ERROR		=  -5;
		protected internal const int PHJNI_ALLOCATION_ERROR			=  -6;
		protected internal const int PHJNI_INSUFFICIENT_MEMORY		=  -7;
		protected internal const int PHJNI_NO_DATA					=  -8;
		protected internal const int PHJNI_LOCK_REQUIRED				=  -9;
		protected internal const int PHJNI_NO_CONNECTION				= -10;
		protected internal const int PHJNI_TIMEOUT					= -11;
		protected internal const int PHJNI_PENDING					= -12;
		protected internal const int PHJNI_PERMISSION_ERROR			= -13;
		protected internal const int PHJNI_NOT_MIVOLIX					= -14;
		protected internal const int PHJNI_PORT_OPEN_FAILURE			= -15;
		protected internal const int PHJNI_PORT_IO_ERROR				= -16;
		protected internal const int PHJNI_PORT_POWER_OFF				= -17;
		protected internal const int PHJNI_PORT_BUSY					= -18;
		protected internal const int PHJNI_ILLEGAL_ERROR				= -100;

		/// <summary>
		/// Property names sent to, and value strings expected back from,
		/// PH_CONFIG_GET_STRING_PROPERTY in GetCapPowerStatus.
		/// </summary>
		protected internal const string XP_CONFIG_PORT_TYPE			= "PortType";
		protected internal const string XP_PORT_POWER_VALUES			= "PowerValues";
		protected internal const string XV_PORT_POWER_FULL			=  "ON - OFFLINE - OFF";
		protected internal const string XV_PORT_POWER_USB_DM			=  "ON - OFF/OFFLINE - OFF";
		protected internal const string XV_PORT_POWER_SERIAL_HW		=  "ON - OFF/OFFLINE";
		protected internal const string XV_PORT_POWER_SERIAL_SW		=  "ON - OFFLINE";

		/// <summary>
		/// Each native call returns a status code. Output counts come back through one-element
		/// Int32 arrays, and the handle comes back as an IntPtr.
		/// </summary>
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_Open				([MarshalAs(UnmanagedType.LPWStr)]String PortName, out IntPtr pHandle);
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_Close				(IntPtr Handle);
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_Write				(IntPtr Handle, [In] Byte[] SendData, int DataBytes, [Out] Int32[] WrittenBytes);
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_Read				(IntPtr Handle, [Out] Byte[] ReceiveArea, int AreaBytes, [Out] Int32[] ReceiveBytes);
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_Clear				(IntPtr Handle);
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_IOCtl				(IntPtr Handle, int ControlID, [In] Byte[] SendData, int DataBytes, Byte[] ReceiveArea, int AreaBytes, [Out] Int32[] ReceiveBytes);
		[DllImport("MivolixPHJNI_2_0002.dll")]
		protected static extern int CS_CheckEPurasPowerStatus		(IntPtr Handle);

		/// <summary>
		/// The CLR runs this before the first use of the type, so the native module is set up
		/// before any P/Invoke call here.
		/// </summary>
		static PortHandlerIO()
		{
			opos.process.NativeInitializer.InitializeNativeModule("MivolixPHJNI_2_0002.dll");
		}

#region JNI wrapper

		/// <summary>
		/// Stores the native IntPtr handle as a long in pHandle[0]; the other wrappers cast it back
		/// to IntPtr for each call.
		/// </summary>
		protected int Open(String PortName, long[] pHandle)
		{
			int ret;
			IntPtr p;
			ret = CS_Open(PortName, out p);
			pHandle[0] = (long)p;
			return ret;
		}
		
		protected int Close(long Handle)
		{
			return CS_Close((IntPtr)Handle);
		}
		
		protected int Write(long Handle, Byte[] SendData, int DataBytes, Int32[] WrittenBytes)
		{
			return CS_Write((IntPtr)Handle, SendData, DataBytes, WrittenBytes);
		}
		
		protected int Read(long Handle, Byte[] ReceiveArea, int AreaBytes, Int32[] ReceiveBytes)
		{
			return CS_Read((IntPtr)Handle, ReceiveArea, AreaBytes, ReceiveBytes);
		}
		
		protected int Clear(long Handle)
		{
			return CS_Clear((IntPtr)Handle);
		}
		
		protected int IOCtl(long Handle, int ControlID, Byte[] SendData, int DataBytes, Byte[] ReceiveArea, int AreaBytes, Int32[] ReceiveBytes)
		{
			return CS_IOCtl((IntPtr)Handle, ControlID, SendData, DataBytes, ReceiveArea, AreaBytes, ReceiveBytes);
		}

		protected int CheckEPurasPowerStatus(long Handle)
		{
			return CS_CheckEPurasPowerStatus((IntPtr)Handle);
		}
#endregion

		/// <summary>
		/// When true, PortOpen treats a power-off reading as offline and keeps the port open.
		/// </summary>
		protected bool m_bUSBSerialCompatible			= false;
		/// <summary>
		/// Set by PortClose and cleared by PortOpen; the wait loops stop early once it is true.
		/// </summary>
		protected bool m_bInitSuspend					= false;
		/// <summary>
		/// Selects the device-state wait timeout: types 0 to 2 wait 3000 ms, 3 waits 5000 ms, 5
		/// waits 21000 ms, and any other type waits 30000 ms.
		/// </summary>
		protected int	m_iPortType						= 0;
		/// <summary>
		/// Set by the wait loops when the device reports a finished state; IsPHInitialized reads
		/// it.
		/// </summary>
		protected bool m_bPHInitialized					= false;
		// for PortHandlerIO
		protected internal String	m_PortHandlerPortName	= null;
		/// <summary>
		/// Query suffix from CreatePortNameParam, appended to the port name when PortOpen opens the
		/// port.
		/// </summary>
		protected String			m_strPortParam			= null;
		/// <summary>
		/// Native handle, valid only while m_bOpen is true.
		/// </summary>
		protected internal long		m_JNIHandle				= 0;
		/// <summary>
		/// After SetFlowType this holds 0 or 1, the caller's choice reduced to two values, not the
		/// native flow constant.
		/// </summary>
		protected internal int		m_iFlowType				= PH_FLOW_CONTROL_NORMAL;
		protected internal  int		m_iCapPowerStatus		= 0;

		public PortHandlerIO()
		{
		}

		/// <summary>
		/// Can run only once per object and only with a PortHandlerInitStruct; both faults are
		/// raised through ThrowCommException.
		/// </summary>
		public override void Init(PortInitStruct pis)
		{
			// if already initialized, ignore this call.
			if (m_bInitialize)	{ ThrowCommException(CommControlConst.PORT_ERROR_INITIALIZED); }

			// does pis type match?
			if (!(pis is PortHandlerInitStruct))	{ ThrowCommException(ERROR_BAD_PARAMETER); }

			InitializeCommonSettings(pis);

			PortHandlerInitStruct phis	= (PortHandlerInitStruct)pis;
			m_PortHandlerPortName		= phis.GetLogicalPortName();
			// For example, a name containing "://TM/" gets "?POSPrinter", one containing "://DM/"
			// gets "?LineDisplay", and a name that already has "?" gets nothing.
			m_strPortParam				= CreatePortNameParam(m_PortHandlerPortName);
			m_iPortType					= phis.GetPortType();
			m_bInitialize				= true;
		}

		public override void PortOpen()
		{
			// for PH_ID_DEVICE_STATE at WaitforPHInitialize
			m_bInitSuspend				= false;

			// now init string
			int iJNIResult				= PHJNI_SUCCESS;
			long[] pHandle				= new long[1];

			// check status
			CheckInitialize();

			if (m_bOpen)						{ ThrowCommException(ERROR_ALREADY_OPENED); }

			try {
				iJNIResult = Open(m_PortHandlerPortName + m_strPortParam, pHandle);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			// A power-off reply is reported as an invalid printer, and an invalid-parameter reply
			// is reported through the I/O-error mapping. Every other failing code goes through the
			// general mapping below.
			if (PHJNI_PORT_POWER_OFF == iJNIResult)		{ ThrowCommException(ERROR_PRINTER_INVALID); }
			else if (PHJNI_INVALID_PARAMETER == iJNIResult)	{ ThrowJNIErrorException(PHJNI_PORT_IO_ERROR); }
			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }

			// The handle and open flag are set only after the native open succeeds. Later failures
			// in this method must close the handle through CloseAfterOpenFailure.
			m_JNIHandle					= pHandle[0];
			m_bOpen						= true;

			try {
				// Runs after m_bOpen is set, so GetCapPowerStatus queries through this handle and
				// does not open the port a second time.
				m_iCapPowerStatus		= GetCapPowerStatus();
			} catch {
				CloseAfterOpenFailure();
				throw;
			}

			// Polls power every 50 ms until a known state comes back. Exceptions are swallowed and
			// keep the state at -1. After 3000 ms of unknown replies the state is forced to 4,
			// power off.
			int iPowerStatus = -1;
			long tmDummy = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + 3000;
			Exception e;
			
			while (iPowerStatus == -1) {
				try {
					Thread.Sleep(50);
				} catch (Exception ee) {
					e = ee;
				}
				try {
					iPowerStatus = CheckPowerStatus();
				} catch (Exception ee) {
					e = ee;
				}
				if (iPowerStatus == -1 && tmDummy < DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) {
					iPowerStatus = 4;		// because PH_PORT_POWER returns PHJNI_UNEXPECTED_WIN32_ERROR in long time.
					break;
				}
			}

			// Example: a USB-serial-compatible port that times out gets state 4, which becomes 3
			// (offline), so the open goes on instead of failing.
			if (m_bUSBSerialCompatible && 4 == iPowerStatus) {
				iPowerStatus = 3;
			}

			// Power off: closes the handle, ignoring the close result, clears the open flag and
			// fails the open with ERROR_PRINTER_INVALID.
			if (4 == iPowerStatus) {
				try {
					iJNIResult = Close(m_JNIHandle);
				} catch (Exception ee) {
					e = ee;
				}
				m_bOpen = false;
				ThrowCommException(ERROR_PRINTER_INVALID);
			}

			try {
				// Any failure while setting flow control, waiting for the device or draining input
				// closes the handle before the exception is rethrown.
				SetFlowType(PH_FLOW_CONTROL_NORMAL);

				WaitforPHInitialize();
			
				int iRecvLength				= 4096;
				Byte[] abyRecvData			= new Byte[iRecvLength];
				// A single read of up to 4096 bytes throws away input already queued, so later
				// reads start clean; anything beyond that size stays queued.
				PortRead(abyRecvData, abyRecvData.Length);
				abyRecvData					= null;
			} catch {
				CloseAfterOpenFailure();
				throw;
			}
		}

		/// <summary>
		/// Best-effort cleanup: the native close result and any exception are ignored, and the port
		/// is always marked closed.
		/// </summary>
		private void CloseAfterOpenFailure()
		{
			try {
				Close(m_JNIHandle);
			} catch {
			}
			m_bOpen						= false;
		}

		public override void PortClose()
		{
			// Set before the open check and the native close, so a wait loop that tests the flag
			// stops at its next pass.
			m_bInitSuspend				= true;
			int iJNIResult				= PHJNI_SUCCESS;

			CheckOpenPort();

			try {
				iJNIResult = Close(m_JNIHandle);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }

			// Reached only when the native close succeeds; if it fails, the port stays marked
			// open.
			m_bOpen						= false;
		}

		public override void PortReconnect()
		{
			// Does nothing beyond checking that the port is open.
			CheckOpenPort();
		}

		public override void PortReset()
		{
			int iJNIResult				= PHJNI_SUCCESS;

			CheckOpenPort();

			try {
				// The reset control takes no input and returns no data.
				iJNIResult = IOCtl(m_JNIHandle, PH_PORT_DEVICE_RESET, null, 0, null, 0, null);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }
		}

		public override int PortWrite(Byte[] abyData, int iOffset, int iOutputLength)
		{
			int iJNIResult				= PHJNI_SUCCESS;
			int iLoopCounter;
			Byte[] outData;
			Int32[] pByteWritten		= new Int32[1];
			pByteWritten[0]				= 0;

			CheckOpenPort();

			// check parameter
			if (null == abyData)	{ ThrowCommException(ERROR_BAD_PARAMETER); }
			if (0 > iOffset)		{ ThrowCommException(ERROR_BAD_PARAMETER); }
			if (0 > iOutputLength)	{ ThrowCommException(ERROR_BAD_PARAMETER); }
			if (!(abyData.Length > iOffset))				{ ThrowCommException(ERROR_BAD_PARAMETER); }
			if (abyData.Length - iOffset < iOutputLength)	{ ThrowCommException(ERROR_BAD_PARAMETER); }

			// copy to output buffer
			outData						= new Byte[iOutputLength];

			// Copies the requested slice into a new buffer that starts at index 0, because the
			// native write takes no offset.
			for (iLoopCounter = 0; iLoopCounter < iOutputLength; iLoopCounter++) {
				outData[iLoopCounter]	= abyData[iOffset + iLoopCounter];
			}

			//send to device
			try {
				iJNIResult = Write(m_JNIHandle, outData, iOutputLength, pByteWritten);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			// A failing code is an error only when no byte was written. A partial write returns
			// its byte count to the caller without raising an error.
			if (iJNIResult != PHJNI_SUCCESS && 0 == pByteWritten[0]) { ThrowJNIErrorException(iJNIResult); }

			return pByteWritten[0];
		}

		public override int PortWrite(Byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			// Forwards to the overload above; the native write call takes no timeout.
			return PortWrite(abyData, iOffset, iOutputLength);
		}

		public override int PortRead(Byte[] abyDataBuffer, int iLength)
		{
			int iJNIResult				= PHJNI_SUCCESS;
			Int32[] piRecLength			= new Int32[1];

			CheckOpenPort();

			// check parameter
			if (null == abyDataBuffer)							{ ThrowCommException(ERROR_BAD_PARAMETER); }
			// iLength must be at least 1 and no larger than the buffer; data is always placed from
			// index 0.
			if (!(0 < iLength))									{ ThrowCommException(ERROR_BAD_PARAMETER); }
			if (abyDataBuffer.Length < iLength)					{ ThrowCommException(ERROR_BAD_PARAMETER); }

			// get data
			try {
				iJNIResult = Read(m_JNIHandle, abyDataBuffer, iLength, piRecLength);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }

			// An empty read sleeps 25 ms when m_bSleepRead is set, so a caller that polls in a
			// loop does not spin.
			if (0 == piRecLength[0] && m_bSleepRead) {
				try {
					System.Threading.Thread.Sleep(25);
				} catch {
				}
			}
			return piRecLength[0];
		}

		public override int PortRead(Byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			return PortRead(abyDataBuffer, iLength);
		}

		public override void PortClear(int iClear)
		{
			int iJNIResult				= PHJNI_SUCCESS;

			CheckOpenPort();

			try {
				// The native clear takes no selector, so the whole port is cleared whatever iClear
				// holds.
				iJNIResult = Clear(m_JNIHandle);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }
		}

		public override void PortIoControl(CommonIOStruct cis)
		{
			int iJNIResult				= PHJNI_SUCCESS;
			int	iCommandID				= 0;
			Byte[]	abySendData			= null;
			int	iSendByte				= 0;
			Byte[]	abyReceiveArea		= null;
			int iAreaByte				= 0;
			Int32[]	aiReceiveByte		= new Int32[1];

			CheckOpenPort();

			if (!(cis is PortHandlerIOStruct))	{ ThrowCommException(ERROR_BAD_PARAMETER); }

			PortHandlerIOStruct phis		= (PortHandlerIOStruct)cis;

			iCommandID						= cis.GetCommandID();
			abySendData						= phis.GetSendData();
			iSendByte						= phis.GetSendByte();
			abyReceiveArea					= phis.GetRecvBuffer();
			// The whole caller buffer is offered as the receive area; with no buffer, a zero size
			// is passed.
			if (null == abyReceiveArea)		{ iAreaByte = 0; }
			else							{ iAreaByte = abyReceiveArea.Length; }
			
			try {
				iJNIResult = IOCtl(m_JNIHandle, iCommandID, abySendData, iSendByte, abyReceiveArea, iAreaByte, aiReceiveByte);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }

			// The caller's buffer, now filled by the native call, is stored back with the byte
			// count the native side reported.
			phis.SetRecvData(abyReceiveArea);
			phis.SetRecvByte(aiReceiveByte[0]);
		}

		public override int CheckPowerStatus()
		{
			int iState					= -1;
			CheckOpenPort();

			// port power status
			try {
				iState					= CheckEPurasPowerStatus(m_JNIHandle);
			} catch (Exception) {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			// Example: native 2 returns 2 (CTS offline); an unknown native value such as 9 returns
			// -1.
			switch (iState) {
			case PHE_PORT_POWER_ON:			iState = 0;	break;
			case PHE_PORT_POWER_DSR_OFFLINE:iState = 1;	break;
			case PHE_PORT_POWER_CTS_OFFLINE:iState = 2;	break;
			case PHE_PORT_POWER_OFFLINE:	iState = 3;	break;
			case PHE_PORT_POWER_OFF:		iState = 4;	break;
			case PHE_PORT_POWER_UNKNOWN:
			default:						iState = -1;	break;
			}
			return iState;
		}

		public override int CheckPortStatus()
		{
			// Reports 0 for any open port; no native call is made.
			CheckOpenPort();
			return 0;
		}

		public override void SetFlowType(int iFlow)
		{
			int iJNIResult				= PHJNI_SUCCESS;
			int iLoopCounter;
			int iFlowType;

			CheckOpenPort();

			// Example: 0 sends FORCE and stores 0; 5 sends NORMAL and stores 1.
			if (0 == iFlow) {
				iFlow = 0;
				iFlowType = PH_FLOW_CONTROL_FORCE;
			} else {
				iFlow = 1;
				iFlowType = PH_FLOW_CONTROL_NORMAL;
			}

			// IOCtrl(PH_PORT_FLOW_CONTROL) param
			int iCommandID				= PH_PORT_FLOW_CONTROL;
			Byte[] abyCommandParam		= new Byte[4]; // sizeof(UINT);
			int iParamBytes				= 4; //sizeof(UINT);

			// Packs the flow constant little-endian into the 4-byte parameter, so FORCE (2)
			// becomes {2, 0, 0, 0}.
			for (iLoopCounter = 0; iLoopCounter < 4; iLoopCounter++) {
				abyCommandParam[iLoopCounter] = (Byte)((iFlowType >> (iLoopCounter * 8)) & 0xff);
			}

			try {
				iJNIResult = IOCtl(m_JNIHandle, iCommandID, abyCommandParam, iParamBytes, null, 0, null);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }
			// Updated only after the native call succeeds, so a failed change leaves the old
			// value.
			m_iFlowType = iFlow;
		}

		public override int GetFlowType()
		{
			CheckOpenPort();
			return m_iFlowType;
		}

		public override int GetCapPowerStatus()
		{
			int iJNIResult				= PHJNI_SUCCESS;
			int iCapPowerStatus			= 0;
			bool bIOErrorOccurs			= false;
			bool bTempOpen				= false;
			long[] pHandle				= new long[1];
			Byte[]	abySendData			= null;
			int iSendByte				= 0;
			Byte[]	abyReceiveArea		= null;
			int iAreaByte				= 0;
			Int32[]	aiReceiveByte		= new Int32[1];
			String strResource			= XP_PORT_POWER_VALUES;

			// is opened already?
			CheckInitialize();
			String strSendData;
			// With the port closed, the parent path is opened for the query and the last path
			// segment is named in the request. For example, "A/B" opens "A" and sends
			// "B/PowerValues" followed by NUL. With the port open, only the property name is sent
			// through the current handle.
			if (!m_bOpen) {
				int num					= m_PortHandlerPortName.LastIndexOf("/");
				String strPortNameBody	= null;
				if (-1 != num && num + 1 < m_PortHandlerPortName.Length) {
					strPortNameBody		= m_PortHandlerPortName.Substring(num + 1);
				} else {
					ThrowCommException(ERROR_BAD_PARAMETER);	// never execute at this time.
				}

				strSendData				= strPortNameBody + "/" + strResource + '\0';
				
				TemporaryOpen(pHandle);
				bTempOpen				= true;
			} else {
				strSendData				= strResource + '\0';
				pHandle[0]				= m_JNIHandle;
				bTempOpen				= false;
			}

			// IOCtrl(PH_CONFIG_GET_STRING_PROPERTY) param
			try {
				// The request goes as UTF-16 little-endian with a terminating NUL.
				abySendData				= Encoding.Unicode.GetBytes(strSendData);
			} catch {
				if (bTempOpen) {
					TemporaryClose(pHandle[0]);
					bTempOpen			= false;
				}

				ThrowCommException(CommControlConst.PORT_ERROR_FAILURE, ".NET String.GetBytes() convert error.");
			}

			iSendByte					= abySendData.Length;
			// The reply area holds 64 bytes, so the decoded string has 32 UTF-16 characters; every
			// expected value plus its NUL fits.
			abyReceiveArea				= new Byte[64];
			iAreaByte					= 64;
			aiReceiveByte				= new Int32[1];

			try {
				iJNIResult = IOCtl(pHandle[0], PH_CONFIG_GET_STRING_PROPERTY, abySendData, iSendByte, abyReceiveArea, iAreaByte, aiReceiveByte);
				bIOErrorOccurs			= false;
			} catch {
				bIOErrorOccurs			= true;
			}

			// The temporary handle is closed before any native error is raised, so a failed query
			// does not leave it open.
			if (bTempOpen) {
				TemporaryClose(pHandle[0]);
				bTempOpen				= false;
			}

			if (bIOErrorOccurs) {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}

			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }

			String strValue;
			try {
				strValue				= Encoding.Unicode.GetString(abyReceiveArea);
			} catch {
				strValue				= "";
			}

			// Each value must appear at the start of the reply and end with NUL. The full
			// three-state value gives POWER_STATUS_CAPABLE_UNBLOCK, the three two-state values
			// give CAP_POWER_BBM, and any other reply is a failure.
			if (0 == strValue.IndexOf(XV_PORT_POWER_FULL + '\0')) {
				iCapPowerStatus			= POWER_STATUS_CAPABLE_UNBLOCK;
			} else if (0 == strValue.IndexOf(XV_PORT_POWER_USB_DM + '\0')  ||
					   0 == strValue.IndexOf(XV_PORT_POWER_SERIAL_HW + '\0')  ||
					   0 == strValue.IndexOf(XV_PORT_POWER_SERIAL_SW + '\0')) {
				iCapPowerStatus			= CAP_POWER_BBM;
			} else {
				ThrowCommException(CommControlConst.PORT_ERROR_FAILURE, "Port is not COM/USB/NET/LPT.");
			}

			return iCapPowerStatus;
		}

		public override int GetFlowControl()
		{
			// Always reports FLOW_CAPABILITY_BOTH once the object is initialized.
			CheckInitialize();
			return FLOW_CAPABILITY_BOTH;
		}

		/// <summary>
		/// Temporarily opens the port named by the logical port name without its last part.
		/// </summary>
		private void  TemporaryOpen(long[] pHandle)
		{
			int iJNIResult				= PHJNI_SUCCESS;
			String strTempPortName		= null;
			int num;

			num							= m_PortHandlerPortName.LastIndexOf("/");
			if (-1 != num && 0 != num) {
				if ('/' != m_PortHandlerPortName[num - 1])
					strTempPortName		= m_PortHandlerPortName.Substring(0, num);
				else
					ThrowCommException(ERROR_BAD_PARAMETER);	// never execute at this time.
			} else
				ThrowCommException(ERROR_BAD_PARAMETER);		// never execute at this time.

			try {
				iJNIResult				= Open(strTempPortName, pHandle);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }

		}

		private void  TemporaryClose(long Handle)
		{
			int iJNIResult				= PHJNI_SUCCESS;
			try {
				// Unlike CloseAfterOpenFailure, this close raises an error when the native close
				// fails.
				iJNIResult				= Close(Handle);
			} catch {
				ThrowCommException(CommControlConst.PORT_ERROR_NATIVE);
			}
			if (PHJNI_SUCCESS != iJNIResult)	{ ThrowJNIErrorException(iJNIResult); }
		}

		/// <summary>
		/// Convert PortHandler JNI Error Code to CommControlException
		/// </summary>
		private void ThrowJNIErrorException(int JNIErrorID)
		{
			// A success code returns quietly; any other code raises the mapped error. Several
			// codes share one error, and codes not listed get the generic failure at the end.
			switch (JNIErrorID) {
			case PHJNI_SUCCESS:
				return;
			case PHJNI_INVALID_HANDLE:
				ThrowCommException(ERROR_BAD_PARAMETER);
				return;
			case PHJNI_INVALID_CONFIGURATION:
				ThrowCommException(ERROR_PRINTER_INVALID);
				return;
			case PHJNI_INVALID_PARAMETER:
				ThrowCommException(ERROR_BAD_PARAMETER);
				return;
			case PHJNI_NOT_SUPPORTED:
				ThrowCommException(CommControlConst.PORT_ERROR_NOTSUPPORT);
				return;
			case PHJNI_UNEXPECTED_WIN32_ERROR:
				ThrowCommException(CommControlConst.PORT_ERROR_FAILURE, "PortHandler Win32 error.");
				return;
			case PHJNI_ALLOCATION_ERROR:
				ThrowCommException(CommControlConst.PORT_ERROR_FAILURE, "PortHandler allocation error.");
				return;
			case PHJNI_INSUFFICIENT_MEMORY:
				ThrowCommException(ERROR_BAD_PARAMETER);
				return;
			case PHJNI_NO_DATA:
				ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL);
				return;
			case PHJNI_LOCK_REQUIRED:
				ThrowCommException(CommControlConst.PORT_ERROR_NOT_OPEN);
				return;
			case PHJNI_NO_CONNECTION:
				ThrowCommException(ERROR_OFFLINE);
				return;
			case PHJNI_TIMEOUT:
				ThrowCommException(ERROR_ALREADY_OPENED);
				return;
			case PHJNI_PENDING:
				ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL, "PortHandler PENDING");
				return;
			case PHJNI_PERMISSION_ERROR:
				ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL, "PortHandler PERMISSION_ERROR");
				return;
			case PHJNI_NOT_MIVOLIX:
				ThrowCommException(CommControlConst.PORT_ERROR_ILLEGAL, "PortHandler NOT_MIVOLIX");
				return;
			case PHJNI_PORT_OPEN_FAILURE:
				ThrowCommException(ERROR_PRINTER_INVALID);
				return;
			case PHJNI_PORT_IO_ERROR:
				ThrowCommException(ERROR_PRINTER_INVALID);
				return;
			case PHJNI_PORT_POWER_OFF:
				ThrowCommException(ERROR_OFFLINE);
				return;
			case PHJNI_PORT_BUSY:
				ThrowCommException(CommControlConst.PORT_ERROR_BUSY);
				return;
			case PHJNI_ILLEGAL_ERROR:
				ThrowCommException(CommControlConst.PORT_ERROR_FAILURE, "PortHandlerIO JNI illegal error.");
				return;
			default:
				break;
			}
			ThrowCommException(CommControlConst.PORT_ERROR_FAILURE, "PortHandler unexpected error.");
		}

        /// <summary>
        /// make PortHandler param string
        /// </summary>
        protected string CreatePortNameParam(string strPortName)
        {
            // A name that already carries a "?" query gets no extra suffix; other names get one
            // based on the "://TM/" or "://DM/" marker.
            if (strPortName.Contains("?"))
            {
                return "";
            }
			string strParam = "";

			if (strPortName.Contains("://TM/"))
			{
				strParam = "?POSPrinter";
			}
			else if (strPortName.Contains("://DM/"))
			{
				strParam = "?LineDisplay";
			}
			else
			{
				strParam = "";
			}

			return strParam;
        }

		// *******************************************
		//              Internal method
		// *******************************************

		/// <summary>
		/// wait until PTR initialize is finished
		/// </summary>
		private void WaitforPHInitialize()
		{
			int iJNIResult				= 0;
			// For IOCtl(PH_XX, data|null, data|null)
			int iLoopCount;
			Byte[] abyRecvData			= new Byte[4];
			int iRecvSize				= 4;
			Int32[] iRecvLen			= new Int32[1];
			// For IOCtl(PH_XXX)

			long TimeoutValue			= 30000;

			// Picks the wait limit from the port type; see m_iPortType for the values.
			switch (m_iPortType) {
			case 0:
			case 1:
			case 2:
				TimeoutValue			= 3000;
				break;
			case 3:
				TimeoutValue			= 5000;
				break;
			case 5:
				TimeoutValue			= 21000;
				break;
			default:
				break;
			}

			long TimeoutTemp			= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + TimeoutValue;
			Object dummyObj				= new Object();

			// Polls the device state every 50 ms until the limit passes. Running out of time
			// raises no error and leaves m_bPHInitialized false.
			while (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond < TimeoutTemp)	{
				//IOCtrl(PH_ID_DEVICE_STATE)
				try {
					iJNIResult = IOCtl(m_JNIHandle, PH_ID_DEVICE_STATE, null, 0, abyRecvData, iRecvSize, iRecvLen);
				} catch (Exception) {
					// An exception from the native call ends the wait without raising an error.
					return;
				}
				if (PHJNI_SUCCESS == iJNIResult) {
					iLoopCount = 0;
					// Example: received bytes {3, 0, 0, 0} decode to 3 (initializing), so polling
					// goes on.
					for (int i = 0; i < 4; ++i) {
						int iTmpValue = abyRecvData[i];
						iTmpValue &= 0xff;		// mask for negative value
						iLoopCount |= iTmpValue << i * 8;
					}

					// check result
					if (iLoopCount == PHE_ID_DEVICE_STATE_IS_MIVOLIX || iLoopCount == PHE_ID_DEVICE_STATE_NOT_MIVOLIX) {
						m_bPHInitialized = true;
						break;
					} else if (PHE_ID_DEVICE_STATE_DETACHED == iLoopCount){
						break;
					}

					// if not, wait until it is.
					m_bPHInitialized = false;
					// Stops early once PortClose has set the suspend flag.
					if (m_bInitSuspend) { break; }
					try {
						// Monitor.Wait on a local object no other code can pulse works as a 50 ms
						// sleep.
						Monitor.Enter(dummyObj);
						try {
							Monitor.Wait(dummyObj, 50);
						} finally {
							Monitor.Exit(dummyObj);
						}
					} catch (ThreadInterruptedException) { }
				} else {
					// A failing status waits one second and then gives up without raising an
					// error.
					Monitor.Enter(dummyObj);
					try {
						Monitor.Wait(dummyObj, 1000);
					} finally {
						Monitor.Exit(dummyObj);
					}
					return;
				}
			}
		}

        /// <summary>
        /// Sends a command to check power status to device
        /// </summary>
        /// <returns>status</returns>
		public override int CheckPowerStatus(int iFlow)
		{
			// iFlow must be 0, 1 or 2. With 1, a CTS-offline state (2) counts as on (0); with 2, a
			// DSR-offline state (1) counts as on; with 0, the state is returned unchanged.
			CheckOpenPort();

			if (iFlow != 2 && iFlow != 1 && iFlow != 0) {
				ThrowCommException(ERROR_BAD_PARAMETER);
			}

			int iState					= CheckPowerStatus();

			switch(iFlow) {
			case 1:
				if (2 == iState) {
					iState				= 0;
				}
				break;
			case 2:
				if (1 == iState) {
					iState				= 0;
				}
				break;
			default:
				break;
			}

			return iState;
		}

        /// <summary>
        /// Sets USBSerialMode
        /// </summary>
        /// <param name="bSet">true:USBSerialMode enabled. false:disabled.</param>
        public void SetUSBSerialMode(bool bSet)
        {
            // Read by PortOpen, so it affects power-off handling only when set before the port is
            // opened.
            m_bUSBSerialCompatible		= bSet;
        }

		/// <summary>
		/// wait until PTR initialize is finished.
		/// </summary>
		public virtual bool IsPHInitializeFinished()
		{
			int iJNIResult				= 0;
			// For IOCtl(PH_XX, data|null, data|null)
			int iLoopCount;
			Byte[] abyRecvData			= new Byte[4];
			int iRecvSize				= 4;
			Int32[] iRecvLen			= new Int32[1];
			// For IOCtl(PH_XXX)

			long TimeoutValue			= 30000;

			// Same timeouts as WaitforPHInitialize, but this method reports its result instead of
			// only waiting.
			switch (m_iPortType) {
			case 0:
			case 1:
			case 2:
				TimeoutValue			= 3000;
				break;
			case 3:
				TimeoutValue			= 5000;
				break;
			case 5:
				TimeoutValue			= 21000;
				break;
			default:
				break;
			}

			long TimeoutTemp			= DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + TimeoutValue;
			Object dummyObj				= new Object();
			while (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond < TimeoutTemp) {

				//IOCtrl(PH_ID_DEVICE_STATE)
				try {
					iJNIResult = IOCtl(m_JNIHandle, PH_ID_DEVICE_STATE, null, 0, abyRecvData, iRecvSize, iRecvLen);
				} catch (Exception) {
					break;
				}
				if (PHJNI_SUCCESS == iJNIResult) {
					iLoopCount = 0;
					for (int i = 0; i < 4; ++i) {
						int iTmpValue = abyRecvData[i];
						iTmpValue &= 0xff;		// mask for negative value
						iLoopCount |= iTmpValue << i * 8;
					}

					// check result
					switch (iLoopCount) {
					case PHE_ID_DEVICE_STATE_IS_MIVOLIX:
					case PHE_ID_DEVICE_STATE_NOT_MIVOLIX:
					case PHE_ID_DEVICE_STATE_ONLINE_WAIT:
						m_bPHInitialized = true;
						return true;
					case PHE_ID_DEVICE_STATE_DETACHED:
						m_bPHInitialized = false;
						return false;
					case PHE_ID_DEVICE_STATE_INITIALIZING:
						m_bPHInitialized = false;
						break;
					default:
						break;
					}
					// if not, wait until it is.
					if (m_bInitSuspend) { break; }
					try {
						Monitor.Enter(dummyObj);
						try {
							Monitor.Wait(dummyObj, 50);
						} finally {
							Monitor.Exit(dummyObj);
						}
					} catch (ThreadInterruptedException) { }
				} else {
					// A failing status waits one second and then reports true.
					try {
						Monitor.Enter(dummyObj);
						try {
							Monitor.Wait(dummyObj, 1000);
						} finally {
							Monitor.Exit(dummyObj);
						}
					} catch (ThreadInterruptedException) { }
					return true;
				}
			}
			// A timeout, a suspend or an exception from the native call ends up here as false.
			return false;
		}

		/// <summary>
		/// Returns whether the device initialization has finished.
		/// </summary>
		public virtual bool IsPHInitialized()
		{
			// Holds the result of the last wait loop; it is not refreshed from the device.
			return m_bPHInitialized;
		}
	}
}
