using System;
using System.Threading;
using Microsoft.Win32;
using System.Runtime.InteropServices;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	/// <summary>
	/// The custom to use parallel port driver in NT/2000/XP.
	/// </summary>
	public class LilacParallelIO : CommonParallelIO
	{
		//
		// Port Miniport Status
		//
		
		/// <summary>
		/// Paper END
		/// </summary>
		protected const uint LILAC_STATE_PAPER_EMPTY     = 0x00000004;
	
		/// <summary>
		/// OFF LINE
		/// </summary>
		protected const uint LILAC_STATE_OFF_LINE        = 0x00000008;

		/// <summary>
		/// POWER OFF
		/// </summary>
		protected const uint LILAC_STATE_POWER_OFF       = 0x00000010;

		/// <summary>
		/// NOT CONNECTED
		/// </summary>
		protected const uint LILAC_STATE_NOT_CONNECTED   = 0x00000020;

		/// <summary>
		/// BUSY
		/// </summary>
		protected const uint LILAC_STATE_BUSY            = 0x00000040;

		/// <summary>
		/// SELECTED
		/// </summary>
		protected const uint LILAC_STATE_SELECTED        = 0x00000080;

		/// <summary>
		/// Definition for length of parameter
		/// </summary>
		protected const int DEVICE_ID_SIZE               = 1024;

		/// <summary>
		/// This func opens [lplps7FileName] and script sends it beyond the file handle.
		/// </summary>
		/// <param name="lpFileName">Pointer to the null-terminated string specifying the name of the file </param>
		/// <param name="dwDesiredAccess">Specifies the type of access to the file </param>
		/// <param name="dwShareMode">Set of bit flags that specifies how the file is to be shared </param>
		/// <param name="lpSecurityAttributes">Pointer to a SECURITY_ATTRIBUTES structure that determines whether or not the returned handle can be inherited by child processes. </param>
		/// <param name="dwCreationDisposition">Specifies which action to take on files that exist or do not exist</param>
		/// <param name="dwFlagsAndAttributes">Specifies the file attributes and flags for the file </param>
		/// <param name="hTemplateFile">Handle with GENERIC_READ access to a template file </param>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern IntPtr SD_CreateFile(IntPtr lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		/// <summary>
		/// This function closes an open object handle.
		/// </summary>
		/// <param name="hObject">Handle to an open object.</param>
		[DllImport("ESDPAX01.dll")]
		protected static extern bool SD_CloseHandle(IntPtr hObject);

		/// <summary>
		/// This function sets the time-out parameters for all read and write operations on a specified communications device.
		/// </summary>
		/// <param name="hFile">Identifies the communications device</param>
		/// <param name="lpCommTimeouts">Entry to the structure to which the specified time-out parameters for the device identified by this handle are set.</param>
		[DllImport("ESDPAX01.dll")]
		protected static extern bool SD_SetCommTimeouts(IntPtr hFile, [In] ref Win32API.COMMTIMEOUTS lpCommTimeouts);

		/// <summary>
		/// The function writes data to a file and is designed for both synchronous and asynchronous operations.
		/// </summary>
		/// <param name="fFile">Handle to the file to be written to.</param>
		/// <param name="lpBuffer">Handle to the file to be written to.</param>
		/// <param name="nNumberOfBytesToWrite">Number of bytes to write to the file.</param>
		/// <param name="lpNumberOfBytesWritten">Number of bytes that the SDPAXX.SYS driver has write to the file.</param>
		/// <param name="lpOverlapped">Pointer to an OVERLAPPED structure <see cref="Win32API.OVERLAPPED"/> </param>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern bool SD_WriteFile(IntPtr fFile, [In] byte [] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

		/// <summary>
		/// Used for writes when the flow type is FLOW_TYPE_SOFTWARE; SD_WriteFile is used
		/// otherwise.
		/// </summary>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern bool SD_WriteFile2(IntPtr fFile, [In] byte [] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

		/// <summary>
		/// The function reads data from a file and is designed for both synchronous and asynchronous operations.
		/// </summary>
		/// <param name="hFile">Handle to the device to be written to.</param>
		/// <param name="lpBuffer">Handle to the device to be written to.</param>
		/// <param name="nNumberOfBytesToRead">Number of bytes to write to the device.</param>
		/// <param name="nNumberOfBytesRead">Number of bytes that the SDPAXX.SYS driver has write to the device.</param>
		/// <param name="lpOverlapped">Pointer to an OVERLAPPED structure.</param>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern bool SD_ReadFile(IntPtr hFile, [Out] byte [] lpBuffer, uint nNumberOfBytesToRead, out uint nNumberOfBytesRead, IntPtr lpOverlapped);

		/// <summary>
		/// The function compliments ACX03 model SD_ HWReset.
		/// </summary>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern bool SD_HWReset(IntPtr hFile);

		/// <summary>
		/// The function compliments ACX03 model SD_GetPrinterStatus.
		/// </summary>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern bool SD_GetPrinterStatus(IntPtr hFile, out byte pbyStatus);

		/// <summary>
		/// It pulls out DeviceID string from a parallel controller.
		/// </summary>
		/// <param name="hFile">Handle to the device to be acquired DeviceID</param>
		/// <param name="lpBuffer">A pointer for the buffer in which DeviceIDo is stored.</param>
		/// <param name="dwBuffer">Buffer size of database acquiring DeviceID</param>
		/// <param name="lpdwReturned">DeviceID value effective in lpBuffer</param>
		[DllImport("ESDPAX01.dll", SetLastError = true)]
		protected static extern bool SD_GetDeviceID(IntPtr hFile, [Out] byte [] lpBuffer, uint dwBuffer, out uint lpdwReturned);

		/// <summary>
		/// The value -1 marks "no handle", the same value SD_CreateFile returns on failure.
		/// IntPtr.Zero is set here but is replaced in the constructor.
		/// </summary>
		protected IntPtr m_objPortHandle = IntPtr.Zero;

		/// <summary>
		/// Scratch buffer for SD_GetDeviceID, shared across calls and used only under the port
		/// lock.
		/// </summary>
		protected byte [] m_abyDeviceID = new byte[DEVICE_ID_SIZE];

		protected volatile int m_iFlowValue = FLOW_TYPE_HARDWARE;

		/// <summary>
		/// constructer
		/// </summary>
		public LilacParallelIO() : base()
		{
			// -1 matches the failure value that PortOpenImpl and PortCloseImpl test and set.
			m_objPortHandle = new IntPtr(-1);
		}


		#region CommonParallelIO + Parallelport2ndImpl

		/// <summary>
		/// Attempts to reconnect to a port.
		/// </summary>
		/// <exception cref="IllegalException">A port is not open</exception>
		/// <exception cref="ReconnectException">A port cannot communicate normally.</exception>
		public override void PortReconnect()
		{
			CheckOpenPort();
			// The parallel port is never reopened here. Reconnect succeeds once the printer no
			// longer reads OFFLINE, and the status thread keeps calling it until then.
			int iPower = CheckPowerStatus();

			if(iPower == POWER_STATUS_OFFLINE)
			{
				ThrowCommException(ERROR_PRINTER_INVALID_RESET);
			}

		}


		/// <summary>
		/// Resets the printer hardware.
		/// </summary>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		public override void PortReset()
		{
			CheckOpenPort();

			// The result of the reset call is not checked, so this method throws only when the
			// port is not open.
			SD_HWReset(m_objPortHandle);

		}

		/// <summary>
		/// It tries for a communication port to be opened.
		/// </summary>
		/// <exception cref="OpenException">When being already opened by software, or driver : detection of not existing port</exception>
		protected override void PortOpenImpl()
		{
			String strPortName = "";
			// Example: port name "LPT1" gives the device name "ESD_LPT1:".
			strPortName = String.Format("ESD_{0}:", m_strPortName);
			// The driver entry takes a pointer, so the name is marshalled as a BSTR, which is
			// Unicode, and freed right after the call.
			IntPtr pDevName = Marshal.StringToBSTR(strPortName);

			const uint GENERIC_READ = 0x80000000;
			const uint GENERIC_WRITE = 0x40000000;
			// No sharing, so a port that is already open elsewhere fails with access denied. That
			// is mapped to ERROR_ALREADY_IN_USE below.
			const uint FILE_SHARE_NONE = 0;
			const uint OPEN_EXISTING = 3;
			// This uses the same bit value as GENERIC_READ, but it is passed in the flags
			// argument, not the access argument.
			const uint FILE_FLAG_WRITE_THROUGH = 0x80000000;

			m_objPortHandle = 
				SD_CreateFile(pDevName,
					(GENERIC_READ | GENERIC_WRITE),
					FILE_SHARE_NONE,
					IntPtr.Zero,
					OPEN_EXISTING,
					(FILE_FLAG_WRITE_THROUGH),
					IntPtr.Zero);
	
			Marshal.FreeBSTR(pDevName);

			// Whether open is failed.
			if(m_objPortHandle.Equals(new IntPtr(-1)))
			{
				const int ERROR_ACCESS_DENIED = 5;
				const int ERROR_FILE_NOT_FOUND = 2;

				int iErrorNo = Marshal.GetLastWin32Error();
				switch(iErrorNo)
				{
					case ERROR_ACCESS_DENIED:       // ACCESS DENIED
					{
						ThrowCommException(ERROR_ALREADY_IN_USE);
					}
						break;
					// A missing device name is reported as the printer being offline.
					case ERROR_FILE_NOT_FOUND:
					{
						ThrowCommException(ERROR_OFFLINE);
					}

						break;
					default:
					{
						// Other Win32 codes are passed on as text in the message of error 10.
						ThrowCommException(10, iErrorNo.ToString());
					}
						break;
				}
			}
		}

		/// <summary>
		/// Sets the default I/O timeout of the opened port.
		/// </summary>
		protected override void InitializePortSetting()
		{

			//
			// A default IO time-out is established.
			//
			SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
		}


		/// <summary>
		/// I/O which sets up a communication port's timeout and receives is regulated.
		/// </summary>
		/// <param name="iInput">Input time-out (msec)</param>
		/// <param name="iOutput">Output time-out (msec)</param>
		/// <exception cref="ControlException">The communication port device driver is not able control.</exception>
		protected override void SetCommunicationTimeout(int iOutput, int iInput)
		{
			// The time-out which WIN32API CommTimeout stipulated is set up.
			Win32API.COMMTIMEOUTS commTimeouts;
			commTimeouts = new Win32API.COMMTIMEOUTS();
			// A 1 ms gap between bytes ends a read soon after data stops, so a short reply does
			// not wait for the whole total timeout.
			commTimeouts.ReadIntervalTimeout = 1;
			commTimeouts.ReadTotalTimeoutMultiplier = 0;
			// Convert.ToUInt32 throws OverflowException on a negative value, and it is not turned
			// into a comm error here.
			commTimeouts.ReadTotalTimeoutConstant = Convert.ToUInt32(iInput);
			commTimeouts.WriteTotalTimeoutMultiplier = 0;
			commTimeouts.WriteTotalTimeoutConstant = Convert.ToUInt32(iOutput);

			if(!SD_SetCommTimeouts(m_objPortHandle, ref commTimeouts))
			{
				ThrowCommException(ERROR_PRINTER_INVALID);
			}
		}


		/// <summary>
		/// It closes by carrying out impossible [support] on a port.
		/// </summary>
		protected override void PortCloseImpl()
		{
			// It releases by specifying impossible [support] to the handle of a port.
			SD_CloseHandle(m_objPortHandle);
			m_objPortHandle = new IntPtr(-1);

		}


		/// <summary>
		/// Output data to a communication port.
		/// </summary>
		/// <param name="abyData">It is a byte stream contains a transmitted data. It must be able to store [iOutputLength].</param>
		/// <param name="iOffset"> Location which begins data transmission </param>
		/// <param name="iOutputLength">Data length appended in type array beyond [iOffset]."/>Number of bytes to write attempt[Byte]</param>
		/// <returns>Actually written number of bytes</returns>
		/// <exception cref="WriteException">The specified port cannot communication normally.</exception>
		/// <exception cref="DeviceException">Unknown hardware exception</exception>
		protected override int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength)
		{
			// One call sends at most m_iOutputBufferSize bytes. Callers must look at the returned
			// count and send the rest.
			if(m_iOutputBufferSize < iOutputLength)
			{
				iOutputLength = m_iOutputBufferSize;
			}

			// The number of successfully written bytes
			uint iOutputSize = Convert.ToUInt32(iOutputLength);

			// When database is written, the number of a write completion bytes
			uint iCompOutputSize = 0;

			int iOutputBytes = 0;

			try
			{
				// Copied into a new array because the driver call takes the buffer from index 0
				// and has no offset argument.
				byte[] abytes = new byte[iOutputLength];
				System.Array.Copy(abyData, iOffset, abytes, 0, abytes.Length);

				if(m_iFlowValue != FLOW_TYPE_SOFTWARE)
				{
					// The driver's bool result is not checked; only the byte count it reports
					// decides the return value.
					SD_WriteFile(m_objPortHandle, abytes, 
						iOutputSize, out iCompOutputSize,
						IntPtr.Zero);

				}
				else
				{
					SD_WriteFile2(m_objPortHandle, abytes, 
						iOutputSize, out iCompOutputSize,
						IntPtr.Zero);
				}

				
				// The number of updated bytes is acquired.
				iOutputBytes = Convert.ToInt32(iCompOutputSize);

			}
			catch(Exception)
			{
				// Any exception, including a failure to marshal, becomes 0 bytes written and is
				// not rethrown.
				iOutputBytes = 0;
			}
			return iOutputBytes;
		}

		/// <summary>
		/// Inputs data from a communication port.
		/// </summary>
		/// <param name="abyDataBuffer">It is a byte stream contains an input data. It must be able to store [iLength].</param>
		/// <param name="iLength">It sets up the number of input bytes.</param>
		/// <returns>It is the number of actually read bytes.</returns>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="ReadException">The specified port cannot communication normally.</exception>
		/// <exception cref="DeviceException">Unknown hardware exception</exception>
		protected override int PortReadImpl(byte[] abyDataBuffer, int iLength)
		{

			// While the printer is known to be offline the driver is not called: the read waits 10
			// ms and returns 0, so polling does not spin.
			if(m_iCurrentPowerState == POWER_STATUS_OFFLINE) // OFF LINE 
			{
				try
				{
					Thread.Sleep(10);
				}
				catch
				{
				}
				
				// If there is a reading problems, returns 0.
				return 0;
			}
			
			// The number of successfully written bytes
			int iInputBytes = 0;

			// The number of read bytes
			uint iCompInputSize = 0;

			uint iInputSize = Convert.ToUInt32(iLength);

			// There is data in the printer buffer.
			if(SD_ReadFile(m_objPortHandle, abyDataBuffer, iInputSize, out iCompInputSize, IntPtr.Zero))
			{
				iInputBytes = Convert.ToInt32(iCompInputSize);

				// Even though asynchronous mode SD_ReadFile() function returns zero byte data.
				if(iInputBytes == 0)
				{
					// A successful call with zero bytes plus a nonzero last error counts as a
					// hardware fault. A zero last error means there is simply no data yet.
					int iErrorCode = Marshal.GetLastWin32Error();

					if(iErrorCode != 0)  // Hardware exception.
					{
						String strErrorMessage = "Read error :" + Convert.ToString(iErrorCode);
						ThrowCommException(ERROR_PRINTER_INVALID, strErrorMessage);
					}
				}
			}

			// Only when m_bSleepRead is set does an empty read wait 5 ms, to slow down polling
			// loops.
			if(iInputBytes == 0 && m_bSleepRead == true)
			{
				// There is no data of a printer, when sleeping only for a while, it returns to polling out.
				try
				{
					Thread.Sleep(5);
				}
				catch
				{}
			}
			return iInputBytes;
		}

		/// <summary>
		/// Check PowerOff.
		/// </summary>
		protected override int CheckPowerStatusImpl()
		{
			
			// ESDPAX  SD_GetPrinterStatus() function prints the present condition of a printer in a state record mode variable.

			// OFFLINE. When thought it special about the following states(Paper END, OFF LINE key press, etc.), returns FALSE.

			byte byStatus = 0;

			int iPower = POWER_STATUS_ONLINE;
			if(!SD_GetPrinterStatus(m_objPortHandle, out byStatus))
			{
				iPower = POWER_STATUS_OFFLINE;
			}
			else
			{
				// The flags are checked in order POWER_OFF, NOT_CONNECTED, OFF_LINE, BUSY; any one
				// of them means offline. PAPER_EMPTY and SELECTED do not change the result.
				if((byStatus & LILAC_STATE_POWER_OFF) == LILAC_STATE_POWER_OFF)
				{
					iPower = POWER_STATUS_OFFLINE;
				}
				else if((byStatus & LILAC_STATE_NOT_CONNECTED) == LILAC_STATE_NOT_CONNECTED)
				{
					iPower = POWER_STATUS_OFFLINE;
				}
				else if((byStatus & LILAC_STATE_OFF_LINE)== LILAC_STATE_OFF_LINE)
				{
					iPower = POWER_STATUS_OFFLINE;
				}
				else if((byStatus & LILAC_STATE_BUSY)== LILAC_STATE_BUSY)
				{
					iPower = POWER_STATUS_OFFLINE;
				}
			}

			if(iPower == POWER_STATUS_OFFLINE) 
			{
				uint iCompInputSize = 0;
				// A printer that reports offline is asked again for its device ID; any non-empty
				// reply changes the result.
				if(!SD_GetDeviceID(m_objPortHandle, m_abyDeviceID, DEVICE_ID_SIZE, out iCompInputSize)
					|| iCompInputSize == 0)
				{
					// A failed call or an empty device ID confirms offline.
					iPower = POWER_STATUS_OFFLINE;
				}
				else
				{
					// The device still answers with its device ID.
					iPower = 3;
				}
			}

			return iPower;
		}

		/// <summary>
		/// Please get a printer's error state.
		/// </summary>
		/// <returns>
		/// <para>USB_PNP_ERROR_NONE      : Normal operation</para>
		/// <para>USB_PNP_PAPER_END       : Journal Roll End</para>
		/// <para>USB_PNP_COVER_OPEN      : Cover Open</para>
		/// <para>USB_PNP_PAPER_NEAR_END  : Receipt near-end (only TM-T90)</para>
		/// <para>USB_PNP_BATTERY_VOLTAGE : Low Battery (only TM-P80)</para>
		/// </returns>
		protected override int CheckPortStatusImpl()
		{

			// This port type reports no error states; it always returns 0.
			return 0;
		}

		/// <summary>
		/// Please specify a communication method.
		/// </summary>
		/// <remarks>
		/// As a communication method, there is a flow control and it specifies hardware or software.
		/// </remarks>
		/// <param name="iFlow">A communication method</param>
		/// <exception cref="ParameterException">A communication method is unsupported</exception>
		protected override void SetFlowTypeImpl(int iFlow)
		{
			// Only the three known flow types are kept; anything else throws and leaves
			// m_iFlowValue as it was.
			switch (iFlow)
			{
				case FLOW_TYPE_HARDWARE:
					break;
				case FLOW_TYPE_SOFTWARE:
					break;
				case FLOW_TYPE_UNKNOWN:
					break;
				default:
					ThrowCommException(ERROR_BAD_PARAMETER);
					break;
			}
			m_iFlowValue = iFlow;
		}


		/// <summary>
		/// Please get a communication method.
		/// </summary>
		/// <returns>
		/// <para>FLOW_TYPE_HARDWARE : Hardware flow control</para>
		/// <para>FLOW_TYPE_SOFTWARE : Software flow control</para>
		/// <para>FLOW_TYPE_UNKNOWN : Unknown</para>
		/// </returns>
		protected override int GetFlowTypeImpl()
		{
			return m_iFlowValue;
		}

		/// <summary>
		/// Get printer's status detection possibility.
		/// </summary>
		/// <returns>
		/// <para>POWER_STATUS_NOT_SUPPORTED : Not supports to detect printer's status.</para>
		/// <para>POWER_STATUS_CAPABLE_BLOCK : Can detect a printer's status by a communication port blockade.</para>
		/// <para>POWER_STATUS_CAPABLE_UNBLOCK : Can detect a printer's status. Even if a communication port does not lock out, it can be detected.</para>
		/// </returns>
		protected override int GetCapPowerStatusImpl()
		{
			return POWER_STATUS_CAPABLE_UNBLOCK;
		}

		/// <summary>
		/// Get a communication method's hardware limitation.
		/// </summary>
		/// <returns>
		/// <para>FLOW_CAPABILITY_HARDWARE : Communication method can specify hardware and software flow control.</para>
		/// <para>FLOW_CAPABILITY_SOFTWARE : Communication method cannot specify hardware flow control, it can specify software flow control.</para>
		/// <para>FLOW_CAPABILITY_UNKNOWN : The communication method which cannot specify both the hardware and software flow control.</para>
		/// </returns>
		protected override int GetFlowControlImpl()
		{
			return FLOW_CAPABILITY_BOTH;
		}
		#endregion
	}


}
