using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;

namespace jp.co.mivolix.pos.comm.v2_0002
{
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// Base for parallel-port printers. Public calls check state and take the port mutex or
	/// m_objSyncObject, then hand the device work to the *Impl methods that a subclass supplies.
	/// </summary>
	public abstract class CommonParallelIO : CommonPortIO
	{
		/// <summary>
		/// Held around every driver call, so the status thread and caller threads never use the
		/// port handle at the same moment.
		/// </summary>
		protected object m_objSyncObject = new Object();


		/// <summary>
		/// Last power state seen by CheckPowerStatus. It is volatile because the status thread
		/// writes it while reads look at it without the lock.
		/// </summary>
		protected volatile int m_iCurrentPowerState = POWER_STATUS_UNKNOWN;


		/// <summary>
		/// Named mutex held from PortOpen until PortClose, so a second owner of the same port fails
		/// at open instead of sharing the handle.
		/// </summary>
		protected Mutex m_objPortMutex = null;


		protected String m_strMutexNameTemplate = null;

		//
		// Definition of interface
		//

		/// <summary>
		/// Please open a communication port.
		/// </summary>
		protected abstract void PortOpenImpl();

		/// <summary>
		/// The initial setting of the established port.
		/// </summary>
		protected abstract void InitializePortSetting();

		/// <summary>
		/// Please set a communication port's timeout.
		/// </summary>
		/// <remarks>
		/// Please set a time-out between 1ms - 0xffffffffff, and the value below 1ms sets a time-out by 1ms.
		/// Moreover, as for communication ports other than COM port, there is a case may ignore this time-out and may be expected to operate.
		/// In this case, please use the return value of GetCapInputTimeout(), and notify communication port's capacity.
		/// </remarks>
		/// <param name="iInput">Input time-out (msec)</param>
		/// <param name="iOutput">Output time-out (msec)</param>
		protected abstract void SetCommunicationTimeout(int iOutput, int iInput);

		/// <summary>
		/// Please shut a communication port.
		/// </summary>
		protected abstract void PortCloseImpl();

		/// <summary>
		/// Please write data in a communication port.
		/// </summary>
		/// <param name="abyData">A byte type array of updated data</param>
		/// <param name="iOffset">Location which begins a data update</param>
		/// <param name="iOutputLength">The number of output byte
		/// <para>This should write iOutputLength in a communication port from abyData (iOffset).</para>
		/// </param>
		/// <returns>Number of bytes actually updated</returns>
		protected abstract int PortWriteImpl(byte[] abyData, int iOffset, int iOutputLength);

		/// <summary>
		/// Please read data from a communication port.
		/// </summary>
		/// <param name="abyDataBuffer">A byte type array of read out data</param>
		/// <param name="iLength">Field paper size</param>
		/// <returns>Bytes count actually read</returns>
		protected abstract int PortReadImpl(byte[] abyDataBuffer, int iLength);
		
		/// <summary>
		/// Please get a printer's power state.
		/// </summary>
		/// <returns>
		/// <para>POWER_STATUS_UNKNOWN : Unknown </para>
		/// <para>POWER_STATUS_ONLINE  : ONLINE state</para>
		/// <para>POWER_STATUS_OFFLINE : OFFLINE state</para>
		/// </returns>
		/// <exception cref="OpenException">Cannot establish connection with a printer</exception>
		/// <exception cref="WriteException">A printer disconnects the connection suddenly</exception>
		protected abstract int CheckPowerStatusImpl();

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
		/// <exception cref="OpenException">Cannot establish connection with a printer</exception>
		/// <exception cref="WriteException">A printer disconnects the connection suddenly</exception>
		protected abstract int CheckPortStatusImpl();

		/// <summary>
		/// Please specify a communication method.
		/// </summary>
		/// <remarks>
		/// As a communication method, there is a flow control and it specifies hardware or software.
		/// </remarks>
		/// <param name="iFlow">A communication method</param>
		/// <exception cref="ParameterException">A communication method is unsupported</exception>
		protected abstract void SetFlowTypeImpl(int iFlow);


		/// <summary>
		/// Please get a communication method.
		/// </summary>
		/// <returns>
		/// <para>FLOW_TYPE_HARDWARE : Hardware flow control</para>
		/// <para>FLOW_TYPE_SOFTWARE : Software flow control</para>
		/// <para>FLOW_TYPE_UNKNOWN : Unknown</para>
		/// </returns>
		/// <exception cref="OpenException">Cannot establish connection with a printer</exception>
		protected abstract int GetFlowTypeImpl();

		/// <summary>
		/// Get printer's status detection possibility.
		/// </summary>
		/// <returns>
		/// <para>POWER_STATUS_NOT_SUPPORTED : Not supports to detect printer's status.</para>
		/// <para>POWER_STATUS_CAPABLE_BLOCK : Can detect a printer's status by a communication port blockade.</para>
		/// <para>POWER_STATUS_CAPABLE_UNBLOCK : Can detect a printer's status. Even if a communication port does not lock out, it can be detected.</para>
		/// </returns>
		protected abstract int GetCapPowerStatusImpl();

		/// <summary>
		/// Get a communication method's hardware limitation.
		/// </summary>
		/// <returns>
		/// <para>FLOW_CAPABILITY_HARDWARE : Communication method can specify hardware and software flow control.</para>
		/// <para>FLOW_CAPABILITY_SOFTWARE : Communication method cannot specify hardware flow control, it can specify software flow control.</para>
		/// <para>FLOW_CAPABILITY_UNKNOWN : The communication method which cannot specify both the hardware and software flow control.</para>
		/// </returns>
		protected abstract int GetFlowControlImpl();

		/// <summary>
		/// Constructor
		/// </summary>
		public CommonParallelIO()
		{
			
			// Mutex Name.
			m_strMutexNameTemplate = "MIVOLIX OPOS ADK Port Manger Version 1.0 - ";
		}

		/// <summary>
		/// Performs initial setups for the PortIO object.
		/// </summary>
		/// <param name="pii">Serial port initial parameters.</param>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="IllegalException">" Init function is already executed.</exception>
		public override void Init(PortInitStruct pii)
		{
			// Init may run only once per object; a second call throws error code 1.
			if(m_bInitialize)       // Already initialized.
			{
				ThrowCommException(CommControlConst.PORT_ERROR_INITIALIZED);
			}
			// Checked before InitializeCommonSettings, so a wrong struct type leaves the object
			// uninitialized and untouched.
			if(!(pii is ParallelInitStruct))    // Invalid parameter.
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}
	
			InitializeCommonSettings(pii);

			ParallelInitStruct initStruct = (ParallelInitStruct)pii;

			InitializeParallelSettings(initStruct);
			
			// The mutex name is the template plus the port name, so one port name maps to one
			// mutex. The mutex is created but not taken here; it is acquired only in PortOpen.
			m_objPortMutex = new Mutex(false,m_strMutexNameTemplate + m_strPortName);

			// Set last, so any failure above leaves Init callable again.
			m_bInitialize = true;
		}


		/// <summary>
		/// Terminates operation of the PortIO object.
		/// </summary>
		/// <exception cref="IllegalException">The port is opening.</exception>
		public override void Term()
		{
			// base.Term throws while the port is open, so the mutex is closed only when the port
			// is shut. After this the object needs Init again before PortOpen, because
			// m_objPortMutex is null.
			base.Term();
			m_objPortMutex.Close();
			m_objPortMutex = null;
		}

		/// <summary>
		/// Performs initial setups for the Parallel port type.
		/// </summary>
		/// <param name="pis">Parallel port initial parameters.</param>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		protected virtual void InitializeParallelSettings(ParallelInitStruct pis)
		{
			// Nothing to do.
		}
		
		/// <summary>
		/// It tries for the specified communication port to be opened.
		/// </summary>
		/// <exception cref="IllegalException">" It is already opened.</exception>
		/// <exception cref="OpenException">The specified port cannot be opened.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="WriteException">The specified port cannot communication normally.</exception>
		/// <exception cref="ReadException">The specified port cannot communication normally.</exception>
		public override void PortOpen()
		{

			CheckInitialize();

			if(m_bOpen)
			{
				ThrowCommException(ERROR_ALREADY_OPENED);
			}

			// A zero wait means a port already held by another owner fails at once with
			// ERROR_ALREADY_IN_USE and does not block.
			if(!m_objPortMutex.WaitOne(0,false))
			{
				ThrowCommException(ERROR_ALREADY_IN_USE);

			}

			// Every failure from here on must give the mutex back, or the port stays locked until
			// the process ends.
			try
			{
				// Exclusion method for monitoring status is used.
				lock(m_objSyncObject)
				{
					// Open the communication port.
					PortOpenImpl();

					// The device's power state is checked and confirmed.
					bool bFlag = m_bOpen;		// Retreat the flag.
					// CheckPowerStatus starts with CheckOpenPort, so the flag is raised for the
					// duration of the check only.
					m_bOpen = true;		// CheckPowerStatus() needs the open flag.
					// Runs under m_objSyncObject, which it locks again; Monitor locks are
					// re-entrant, so this does not deadlock.
					int iPower;
					try
					{
						iPower = CheckPowerStatus();
					}
					catch(Exception)
					{
						m_bOpen = bFlag;	// Flag recovery.
						PortCloseImpl();
						throw;
					}
					if(iPower == POWER_STATUS_OFFLINE)  // OFFLINE.
					{
						// Lowered before the throw, so the port is never left marked open when the
						// handle has been closed.
						m_bOpen = false;	// Since CheckPowerStatus() fails if the flag is put up, Once it puts down.
						PortCloseImpl();
						ThrowCommException(ERROR_OFFLINE);
					}
					// Restored to false here; it is set for real only after InitializePortSetting
					// succeeds.
					m_bOpen = bFlag;	// Flag recovery.
			
					try
					{
						// Perform the initial setup of the port.
						InitializePortSetting();

						
					}
					catch(CommControlException exc)
					{
						// The handle is closed before the rethrow; the outer catch then releases
						// the mutex.
						PortCloseImpl();
						throw exc;
					}
				}

			}
			catch(Exception exc)
			{
				m_objPortMutex.ReleaseMutex();
				throw exc;
			}
			// Set outside the lock and only on full success, so a failed open never leaves m_bOpen
			// true.
			m_bOpen = true;
		}

		
		/// <summary>
		/// It tries for the specified communication port to be closed.
		/// </summary>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="WriteException">The specified port cannot write normally.</exception>
		/// <exception cref="CloseException">The specified port cannot communication normally.</exception>
		public override void PortClose()
		{
			CheckOpenPort();

			// Cleared before the lock, so calls that start now fail in CheckOpenPort instead of
			// waiting to use a closing handle.
			m_bOpen = false;

			lock(m_objSyncObject)
			{
				PortCloseImpl();
			}
			// Released on the thread that opened the port. A Mutex is owned per thread, so closing
			// from another thread would throw here.
			m_objPortMutex.ReleaseMutex();
		}


		/// <summary>
		/// Try to reconnect to the port.
		/// </summary>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ReconnectException">The specified port cannot communication normally.</exception>
		public override void PortReconnect()
		{
			CheckOpenPort();

		}


		/// <summary>
		/// Try to reset a communication port.
		/// </summary>
		/// <remarks>
		/// The reset means that power supply to a printer is reset. 
		/// If the control under communication port is impossible depending on a subject communication port, 
		/// on appearance, this method becomes impossible to reset (refer to Exception item).
		/// </remarks>
		/// <exception cref="IllegalException">The port is not opening</exception>
		/// <exception cref="ReadException">The specified port cannot communication normally.</exception>
		/// <exception cref="WriteException">The specified port cannot communication normally.</exception>
		public override void PortReset()
		{
			CheckOpenPort();

		}
		
		/// <summary>
		/// Transmit data to the specified communication port.
		/// </summary>
		/// <param name="abyData">An array including the data transmitted to a printer</param>
		/// <param name="iOffset"> Location which begins data transmission </param>
		/// <param name="iOutputLength">Data length appended in type array beyond [iOffset]."/>Number of bytes to write attempt[Byte]</param>
		/// <param name="iTimeout">Writing time-out[msec]</param>
		/// <returns>Actually written number of bytes</returns>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="WriteException">The specified port cannot communication normally.</exception>
		/// <exception cref="UnsupportedException">When a subject communication port does not support the timeout specified by [iTimeOut].</exception>
		/// <exception cref="TimeoutException">It is under local process and the timeout specified by iTimeout passed.</exception>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			CheckOpenPort();

			return CommonPortWrite(abyData, iOffset, iOutputLength, iTimeout);
		}


		/// <summary>
		/// Data is transmitted to the specified communication port.
		/// </summary>
		/// <param name="abyData">An array including the data transmitted to a printer</param>
		/// <param name="iOffset"> Location which begins data transmission </param>
		/// <param name="iOutputLength">Data length appended in type array beyond [iOffset]."/>Number of bytes to write attempt[Byte]</param>
		/// <returns>Actually written number of bytes</returns>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="WriteException">The specified port cannot communication normally.</exception>
		/// <exception cref="UnsupportedException">When a subject communication port does not support the timeout specified by [iTimeOut].</exception>
		/// <exception cref="TimeoutException">It is under local process and the timeout specified by iTimeout passed.</exception>
		public override int PortWrite(byte[] abyData, int iOffset, int iOutputLength)
		{
			CheckOpenPort();

			return CommonPortWrite(abyData, iOffset, iOutputLength, m_iOutputTimeout);
		}


		/// <summary>
		/// It is a protected func.
		/// </summary>
		/// <param name="abyData">An array including the data transmitted to a printer</param>
		/// <param name="iOffset"> Location which begins data transmission </param>
		/// <param name="iOutputLength">Data length appended in type array beyond [iOffset]."/>Number of bytes to write attempt[Byte]</param>
		/// <param name="iTimeout">Writing time-out[msec]</param>
		/// <returns>Actually written number of bytes</returns>
		protected virtual int CommonPortWrite(byte[] abyData, int iOffset, int iOutputLength, int iTimeout)
		{
			if(abyData == null)      // It is an illegal parameter.
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}
			// A zero-length write is rejected as a bad parameter, not treated as a no-op. A zero
			// timeout is allowed.
			if(iOffset < 0 || iOutputLength <= 0 || iTimeout < 0)
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}
			// Example: with a 10-byte array, offset 8 and length 3 gives 11 > 10 and is rejected.
			if(abyData.Length < (iOffset + iOutputLength))
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}

			// The number of successfully written bytes
			int iResult = 0;

			// It starts processing of instruction.
			lock(m_objSyncObject)
			{
				// In order to access from two or more threads, exclusion control is carried out.
				bool bFlag = false;
				// The driver timeout is changed only when the caller asks for a value other than
				// the default, and the change lasts only for this one write.
				if(iTimeout != m_iOutputTimeout)
				{
					// Timeout is reset.
					SetCommunicationTimeout(iTimeout, m_iInputTimeout);
					bFlag = true;
				}

				try
				{
					// The number of data bytes is transmitted.
					iResult = PortWriteImpl(abyData, iOffset, iOutputLength);
				}
				finally
				{
					// The default timeout is restored even when the write throws. A failed restore
					// is ignored, so the original write error is the one that reaches the caller.
					if(bFlag)
					{
						try
						{
							// It recovers for a timeout by which initial setting was carried out to.
							SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
						}
							// Even if Exception somewhat happens, it is ignored.
						catch(CommControlException) 
						{
						}
					}
				}
			}

			return iResult;

		}

		/// <summary>
		/// Receive data from the specified communication port.
		/// </summary>
		/// <param name="abyDataBuffer">Receive the data from a port.</param>
		/// <param name="iLength">Number of bytes to read from abyDataBuffer.</param>
		/// <param name="iTimeout">Read timeout.</param>
		/// <returns>Actually number of bytes read.</returns>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="ReadException">The specified port cannot communication normally.</exception>
		/// <exception cref="UnsupportedException">When a subject communication port does not support the timeout specified by [iTimeOut].</exception>
		/// <exception cref="TimeoutException">It is under local process and the timeout specified by iTimeout passed.</exception>
		public override int PortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			CheckOpenPort();
			return CommonPortRead(abyDataBuffer, iLength, iTimeout);
		}

		/// <summary>
		/// Receive data from the specified communication port.
		/// </summary>
		/// <param name="abyDataBuffer">Receive the data from a port.</param>
		/// <param name="iLength">Number of bytes to read from abyDataBuffer.</param>
		/// <returns>Actually number of bytes read.</returns>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="ReadException">The specified port cannot communication normally.</exception>
		/// <exception cref="UnsupportedException">When a subject communication port does not support the timeout specified by [iTimeOut].</exception>
		/// <exception cref="TimeoutException">It is under local process and the timeout specified by iTimeout passed.</exception>
		public override int PortRead(byte[] abyDataBuffer, int iLength)
		{
			CheckOpenPort();

			return CommonPortRead(abyDataBuffer, iLength, m_iInputTimeout);
		}

		/// <summary>
		/// It is a protected func.
		/// </summary>
		/// <param name="abyDataBuffer">Receive the data from a port.</param>
		/// <param name="iLength">Number of bytes to read from abyDataBuffer.</param>
		/// <param name="iTimeout">Read timeout.</param>
		/// <returns>Actually number of bytes read.</returns>
		protected virtual int CommonPortRead(byte[] abyDataBuffer, int iLength, int iTimeout)
		{
			// A zero length is rejected. Reads always start at index 0 of the buffer.
			if(abyDataBuffer == null || iLength <= 0)      // It is an illegal parameter.
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}
			if(abyDataBuffer.Length < iLength)
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}

			// The number of successfully read bytes
			int iResult = 0;

			// It starts processing of instruction.
			lock(m_objSyncObject)
			{
				// In order to access from two or more threads, exclusion control is carried out.
				bool bFlag = false;
				// Same temporary timeout swap as in CommonPortWrite, this time on the input side.
				if(iTimeout != m_iInputTimeout)
				{
					// Timeout is reset.
					SetCommunicationTimeout(m_iOutputTimeout, iTimeout);
					bFlag = true;
				}

				try
				{
					// The data is read.
					iResult = PortReadImpl(abyDataBuffer, iLength);
				}
				finally
				{
					if(bFlag)
					{
						try
						{
							// It recovers for a timeout by which initial setting was carried out to.
							SetCommunicationTimeout(m_iOutputTimeout, m_iInputTimeout);
						}
							// Even if Exception somewhat happens, it is ignored.
						catch(CommControlException) 
						{
						}
					}
				}
			}

			return iResult;
		}


		/// <summary>
		/// Attempts to abort all outstanding asynchronous I/O for a communication port.
		/// </summary>
		/// <remarks>
		/// Please note that there is a case when there are I/O unusual symptom and buffer differing to a printer.
		/// In this case, there is a possibility that internal buffer may fail in the function.
		/// In this function, only can abort an asynchronous I/O operation in whole driver.
		/// Moreover, when write a block writes data in a communication port, although I/O processing is performed in a block,
		/// it is independently transmitted for every byte.
		/// Therefore, there is a case when abort of I/O is taken in mid-stream’ when read operation reads data from a communication port.
		/// Moreover, in the state where I/O processing is completed, since all data has already been transmitted, there is no processing.
		/// Similarly, in the case of read operation, all data is already received in the buffer.
		/// </remarks>
		/// <param name="iClear">Kind of task of supersession</param>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="ClearException">The port cannot be cleared normally.</exception>
		public override void PortClear(int iClear)
		{
			CheckOpenPort();

		}


		/// <summary>
		/// It performs customization setting of hardware for a communication port.
		/// </summary>
		/// <param name="cis">This specifies PortIO object.</param>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		/// <exception cref="UnsupportedException">It can not be performed about the specified port.</exception>
		/// <exception cref="ControlException">The port cannot be controled normally.</exception>
		public override void PortIoControl(CommonIOStruct cis)
		{
			
			CheckOpenPort();

			// Check whether parameter is an abnormalit value.
			if(cis == null)
			{
				ThrowCommException(ERROR_BAD_PARAMETER);
			}
			
			//
			// Processing of inherited class overloaded.
			//

		}
		
		/// <summary>
		/// It inquires about the present electric power state of a printer.
		/// </summary>
		/// <returns>
		/// Power status of the printer.
		/// </returns>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		public override int CheckPowerStatus()
		{
			CheckOpenPort();

			// A new local object, so Monitor.Wait on it works only as a timed sleep; no other code
			// can pulse it.
			Object objWait = new Object();

			int iPowerStatus = POWER_STATUS_UNKNOWN;

			bool bIsOffline = false;

			// Is exclusive control performed because of two or more threads access?
			long time;
			// The whole retry loop runs under the port lock, so I/O from other threads waits for
			// the full offline confirmation.
			lock(m_objSyncObject)
			{
				// Measure the cycle time of the state confirmation command.
				time = DateTime.Now.Ticks;
	
				// The print condition of a printer is confirmed.
				iPowerStatus = CheckPowerStatusImpl();
	
				// It calculates [msec] of the time which transmitted and received the command.
				time = (DateTime.Now.Ticks - time) / 10000;
				if(iPowerStatus == POWER_STATUS_OFFLINE)// OFFLINE
				{
					bIsOffline = true;
				}
				// ONLINE or UNKNOWN is accepted at once with no retry. Only OFFLINE, or any other
				// value such as 3 from the parallel implementation, goes on to the confirmation
				// loop.
				if(iPowerStatus == POWER_STATUS_ONLINE || iPowerStatus == POWER_STATUS_UNKNOWN)    // ONLINE
				{
					m_iCurrentPowerState = iPowerStatus;
					return iPowerStatus;
				}

				// An OFF LINE state is confirmed.
				for(int iCount = 0; iCount < m_iOfflineCount; iCount++)
				{			
					try
					{
						lock(objWait)
						{
							// When the state was already offline, the wait is as long as the last
							// status call took. Otherwise it is the configured retry interval.
							if(m_iCurrentPowerState == POWER_STATUS_OFFLINE && iPowerStatus == POWER_STATUS_OFFLINE)
							{
								// OFF line state or in the middle thread of reconfirmation. 
								Monitor.Wait(objWait, (int)time);
							}
							else
							{
								// In the case of re-connection waiting processing.										
								Monitor.Wait(objWait, m_iOfflineRetryIntervalTime);
							}
						}
					}
					catch
					{
						// Nop
					}
					

					// Retry.
					time = DateTime.Now.Ticks;
	
					// The print condition of a printer is confirmed.
					iPowerStatus = CheckPowerStatusImpl();
			
					// It calculates [msec] of the time which transmitted and received the command.
					time = (DateTime.Now.Ticks - time) / 10000;
					if(iPowerStatus == POWER_STATUS_OFFLINE)
					{
						bIsOffline = true;
					}

					// One ONLINE answer ends the loop and clears the offline verdict. The other
					// results keep the last value without clearing it.
					if(iPowerStatus == POWER_STATUS_ONLINE)
					{
						bIsOffline = false;
						break;
					}

				}
			}

			// The result of a judgement is reflected.
			if(bIsOffline && m_iCurrentPowerState != POWER_STATUS_OFFLINE)
			{
				m_iCurrentPowerState = POWER_STATUS_OFFLINE;
				iPowerStatus = m_iCurrentPowerState;
			}
			else
			{
				m_iCurrentPowerState = iPowerStatus;
			}

			return iPowerStatus;

		}


		/// <summary>
		/// Check whether printing operation can be performed.
		/// </summary>
		/// <returns>0:Can be printed.</returns>
		public override int CheckPortStatus()
		{
			CheckOpenPort();

			// Called from the status thread as well as by callers, so it shares the port lock.
			lock(m_objSyncObject)
			{
				return CheckPortStatusImpl();
			}
		}

		/// <summary>
		/// It specifies flow control of a communication port.
		/// </summary>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		/// <exception cref="ParameterException">An illegal parameter is specified.</exception>
		public override void SetFlowType(int iFlow)
		{
			CheckOpenPort();

			lock(m_objSyncObject)
			{
				SetFlowTypeImpl(iFlow);
			}
		}
		

		/// <summary>
		/// It inquires about the flow control method used by a communication port.
		/// </summary>
		/// <exception cref="IllegalException">The port is not opening.</exception>
		public override int GetFlowType()
		{
			CheckOpenPort();

			lock(m_objSyncObject)
			{
				return GetFlowTypeImpl();
			}
		}

		/// <summary>
		/// Acquires the printer state detection capacity.
		/// </summary>
		public override int GetCapPowerStatus()
		{

			// Needs only Init, not an open port, because the answer does not come from the device.
			CheckInitialize();

			return GetCapPowerStatusImpl();
		}


		/// <summary>
		/// It acquires communication method hardware restrictions.
		/// </summary>
		public override int GetFlowControl()
		{
			CheckInitialize();

			return GetFlowControlImpl();
		}					
	}
}
