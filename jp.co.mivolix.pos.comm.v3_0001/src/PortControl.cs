/*
 * Manages one communication port on top of a BasePortIO driver that is chosen at initialization by
 * reflection. It serves both queued asynchronous writes and direct synchronous reads and writes.
 * InitPort must come first; OpenPort then opens the driver and starts write, read and status
 * threads that share a DataQueue and call back into FireEvents, which relays data, send, port and
 * power events to subscribers. Opens are reference-counted per instance and, through the static
 * g_mapPortName, per port name across all instances, and the final ClosePort stops the threads and
 * closes the driver. An owner object can hold exclusive use, and a reserve object can hold a
 * closed port for the caller that closed it.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Threading;

namespace jp.co.mivolix.pos.comm.v3_0001
{
    
    public class PortControl : BasePortControl
	{
		public const int FLOW_TYPE_NONE = CommControlConst.PORT_FLOW_OFF;
		public const int FLOW_TYPE_XONOFF = CommControlConst.PORT_FLOW_DTR_DSR;
		public const int FLOW_TYPE_RTSCTS = CommControlConst.PORT_FLOW_RTS_CTS;
		public const int FLOW_TYPE_SELECTVOLUME = CommControlConst.PORT_FLOW_OFF_SPECIAL;
		/// <summary>
		/// Backing delegates for the four events; FireEvents invokes them from the port threads.
		/// </summary>
		private CommDataOccurred DataOccurred;
		private CommPowerOccurred PowerOccurred;
		private CommPortOccurred PortOccurred;
		private CommSendOccurred SendOccurred;
		public event CommDataOccurred DataEvent
		{
            // Synchronized accessors lock this instance, which is the same monitor that OpenPort,
            // ClosePort and the other locked members use.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				DataOccurred += value;
			}
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				DataOccurred -= value;
			}

		}

		public event CommPowerOccurred PowerEvent
		{
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				PowerOccurred += value;
			}
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				PowerOccurred -= value;
			}

		}

		public event CommPortOccurred PortEvent
		{
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				PortOccurred += value;
			}
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				PortOccurred -= value;
			}

		}

		public event CommSendOccurred SendEvent
		{
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
			{
				SendOccurred += value;
			}
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
			{
				SendOccurred -= value;
			}

		}

		/// <summary>
		/// Creates the port-name map once for the process; every instance shares it and guards it
		/// with lock(g_mapPortName).
		/// </summary>
		static PortControl()
		{
			g_mapPortName = new Hashtable();
		}


		/// <summary>
		/// Number of OpenPort calls on this instance not yet matched by ClosePort; 0 means the
		/// driver is closed and no threads exist.
		/// </summary>
		protected int m_iOpenCounter = 0;
		protected PortInitStruct m_objPortInitStruct = null;
		protected DataQueue m_objDataQueue = null;
		protected WriteProcessThread m_objWriteThread = null;
		protected ReadProcessThread m_objReadThread = null;
		protected StatusProcessThread m_objStatusThread = null;
		protected BasePortIO m_objBasePortIO = null;
		protected bool m_bNoFlowSupport = false;
		protected bool m_bAsyncMode = true;
		protected object m_objExclusiveObject = null;
		protected internal object m_objPortReserveObject = null;
		protected internal bool m_bOpenFromReserveObject = false;
		/// <summary>
		/// Maps a port name to the number of opens across all instances, so two controls on the
		/// same port share one count.
		/// </summary>
		public static Hashtable g_mapPortName = null;
		protected internal string m_strConnectedPortName = "";
		/// <summary>
		/// Last power value from a power event that had subscribers, and -1 until then. It is
		/// volatile because port threads write it while callers read it.
		/// </summary>
		protected volatile int m_iPowerStatus = -1;
		protected internal PortControl()
		{
		}
        /// <summary>
        /// Rejects null and a second initialization, then builds the driver. When a LogStruct is
        /// present, its class and assembly names replace the plain IO names. Without an assembly
        /// name, the type is resolved with Type.GetType and created through its parameterless
        /// constructor. Otherwise Activator.CreateInstance by assembly name is tried, and if that
        /// throws, CreateInstanceFrom treats the name as a file path. Any reflection failure
        /// becomes PORT_ERROR_INIT_INFO.
        /// </summary>
        public virtual void InitPort(PortInitStruct portInitStruct)
		{
			if (portInitStruct == null)
				throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
            if (m_objPortInitStruct != null)
                throw new CommControlException(CommControlConst.PORT_ERROR_INITIALIZED);

			m_objPortInitStruct = portInitStruct;

            string i_strPortIOClassName = "";
            System.Type i_cBuff = null;
            System.Reflection.ConstructorInfo i_constructor = null;

            i_strPortIOClassName = portInitStruct.GetIoClassName();
            String i_strAssemblyName = portInitStruct.GetAssemblyName();
                if (portInitStruct.GetLogStruct() != null)
                {
                    i_strPortIOClassName = portInitStruct.GetLogStruct().GetLogClassName();
                    i_strAssemblyName = portInitStruct.GetLogStruct().GetLogAssemblyName();
                }

            try
            {
                if (i_strAssemblyName == null || "".Equals(i_strAssemblyName))
                {
                    i_cBuff = Type.GetType(i_strPortIOClassName);
                    i_constructor = i_cBuff.GetConstructor(Type.EmptyTypes);
                    m_objBasePortIO = (BasePortIO)i_constructor.Invoke(null);
                }
                else
                {
                    System.Runtime.Remoting.ObjectHandle i_objHandle = null;
                    try
                    {
                        // For one specific assembly and class pair, on OS major version 6 or
                        // later, the class name gets the suffix "_vista", so a different driver
                        // class is loaded.
                        if ("Mivolix.opos.tm.comm".Equals(i_strAssemblyName) && "jp.co.mivolix.pos.comm.LilacParallelIO".Equals(i_strPortIOClassName))
                        {
                            OperatingSystem i_objOS = Environment.OSVersion;
                            int i_iVersion = Environment.OSVersion.Version.Major;
                            if (i_iVersion >= 6)
                            {
                                i_strPortIOClassName = i_strPortIOClassName + "_vista";
                            }
                        }
                        i_objHandle = System.Activator.CreateInstance(i_strAssemblyName, i_strPortIOClassName);
                    }
                    catch
                    {
                        i_objHandle = System.Activator.CreateInstanceFrom(i_strAssemblyName, i_strPortIOClassName);
                    }
                    m_objBasePortIO = (BasePortIO)i_objHandle.Unwrap();
                }
            }
            catch (System.Exception)
            {
                throw new CommControlException(CommControlConst.PORT_ERROR_INIT_INFO);
            }

			if (m_objBasePortIO == null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
			}
			try
			{
				// If the driver's own Init fails, the driver and init struct are cleared so that
				// InitPort can be called again.
				m_objBasePortIO.Init(portInitStruct);
			}
			catch( CommControlException e )
			{
				m_objBasePortIO = null;
				m_objPortInitStruct = null;
				throw e;
			}
		}

		/// <summary>
		/// Shuts down fully: closes every outstanding open, terminates the driver while ignoring
		/// its errors, and drops the reserve object and driver so that CheckPortIOInstance fails
		/// afterwards.
		/// </summary>
		protected internal virtual void TermPort()
		{
			if (m_objBasePortIO != null)
			{
				if (m_objBasePortIO.IsPortOpen())
				{
					// Closes once per outstanding open so the shared count drops for each one, and
					// the last ClosePort stops the threads and closes the driver.
					if (m_iOpenCounter < 1)
					{
						m_iOpenCounter = 1;
					}
					while (m_iOpenCounter > 0)
					{
						ClosePort();
					}
				}
				try
				{
					m_objBasePortIO.Term();
				}
				catch( CommControlException )
				{
				}
			}

			m_objPortReserveObject = null;
			m_objBasePortIO = null;
		}

        /// <summary>
        /// The first successful call opens the driver and creates the queue and the three threads.
        /// It wires each thread through InitializeThread before starting it, and suspends all three
        /// at once when in synchronous mode. Later calls only raise the instance and per-name
        /// counts. The call fails while a reserve object is held, unless it is entered from
        /// OpenPort(object).
        /// </summary>
        public virtual void OpenPort()
		{
			lock (this)
			{
                CheckPortIOInstance();
				if (m_objPortReserveObject != null)
				{
					if (!m_bOpenFromReserveObject)
					{
						throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "This communication port is reserved by other object.");
					}
				}
				int i_iCount = 0;
				// Already open: for example, a counter of 1 and a map entry of 1 both become 2,
				// and the driver is not touched.
				if (m_iOpenCounter >= 1)
				{
					m_iOpenCounter++;
					lock (g_mapPortName)
					{
						if (g_mapPortName.ContainsKey(m_strConnectedPortName))
						{
							i_iCount = (int)g_mapPortName[m_strConnectedPortName];
						}
						i_iCount++;
						g_mapPortName[m_strConnectedPortName] = i_iCount;
					}
					return;
				}
				m_objBasePortIO.PortOpen();
				m_objWriteThread = new WriteProcessThread();
				m_objReadThread = new ReadProcessThread();
				m_objStatusThread = new StatusProcessThread();
				m_objDataQueue = new DataQueue();
				InitializeThread(m_objWriteThread);
				m_objWriteThread.SetDataQueue(m_objDataQueue);
				InitializeThread(m_objReadThread);
				InitializeThread(m_objStatusThread);
				m_objWriteThread.Start();
				m_objReadThread.Start();
				m_objStatusThread.Start();
				if (!m_bAsyncMode)
				{
					m_objWriteThread.SuspendThread();
					m_objReadThread.SuspendThread();
					m_objStatusThread.SuspendThread();
				}
				m_iOpenCounter++;

				// The name is read only after PortOpen, and the global count is keyed by it.
				m_strConnectedPortName = m_objBasePortIO.GetPortName();

				lock (g_mapPortName)
				{
					if (g_mapPortName.ContainsKey(m_strConnectedPortName))
					{
						i_iCount = (int)g_mapPortName[m_strConnectedPortName];
					}
					i_iCount++;
					g_mapPortName[m_strConnectedPortName] = i_iCount;
				}
			}
		}

        /// <summary>
        /// Reopens a port that was closed with ClosePort(object); a non-null argument must be the
        /// stored reserve object. On success the reservation is cleared. The flag that lets
        /// OpenPort pass the reservation check is reset whether or not the open succeeds.
        /// </summary>
        public virtual void OpenPort(object objPortReserveObject)
		{
			lock (this)
			{
				if (objPortReserveObject != null)
				{
					if (objPortReserveObject != m_objPortReserveObject)
					{
						throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "It does not agree with the communication port that was closed.");
					}
				}
				if (m_objPortReserveObject == null)
				{
					OpenPort();
				}
				else
				{
					try
					{
						m_bOpenFromReserveObject = true;
						OpenPort();
						m_objPortReserveObject = null;
						m_bOpenFromReserveObject = false;
					}
					catch (CommControlException e)
					{
						m_bOpenFromReserveObject = false;
						throw e;
					}
				}
			}
		}

        /// <summary>
        /// Requires an open port. CheckConnectedPortName first moves the global count if the driver
        /// now reports a different name; then both counts drop by one, and a name whose count
        /// reaches 0 is removed from the map. When this instance's count reaches 0, the threads are
        /// stopped, the queue and exclusive owner are dropped, and the driver is closed.
        /// </summary>
        public virtual void ClosePort()
		{
			lock (this)
			{
				CheckPortOpen();
				CheckConnectedPortName();
				m_iOpenCounter--;
				int i_iCount = 0;
				lock (g_mapPortName)
				{
					if (g_mapPortName.ContainsKey(m_strConnectedPortName))
					{
						i_iCount = (int)g_mapPortName[m_strConnectedPortName];
					}
					i_iCount--;
					if (i_iCount <= 0)
					{
						g_mapPortName.Remove(m_strConnectedPortName);
					}
					else
					{
						g_mapPortName[m_strConnectedPortName] = i_iCount;
					}
				}
				if (m_iOpenCounter <= 0)
				{
					m_objWriteThread.StopThread();
					m_objReadThread.StopThread();
					m_objStatusThread.StopThread();

					m_objWriteThread = null;
					m_objReadThread = null;
					m_objStatusThread = null;

					m_objDataQueue = null;
					m_objExclusiveObject = null;
					m_objBasePortIO.PortClose();
				}
			}
		}

        /// <summary>
        /// Closes as ClosePort does, then stores the given object as the reservation, so until it
        /// is cleared only OpenPort(object) with the same object can reopen. The reservation is not
        /// stored if the close throws.
        /// </summary>
        public virtual void ClosePort(object objPortReserveObject)
		{
			lock (this)
			{
				try
				{
					ClosePort();
				}
				catch (CommControlException e)
				{
					throw e;
				}
				m_objPortReserveObject = objPortReserveObject;
			}
		}

        /// <summary>
        /// Queues the data with the transmit timeout from the init struct.
        /// </summary>
        public virtual void WritePort(byte[] abyData, int iLength, int iID, int iFlow, object objOwner)
		{
			int i_iTimeout = m_objPortInitStruct.GetTransmitTimeout();
			WritePort(abyData, iLength, iID, iFlow, i_iTimeout, objOwner);
		}

        /// <summary>
        /// Asynchronous write. Arguments are validated first: a length from 1 to the array length,
        /// one of the four flow constants, a timeout that is not negative, and an owner. The port
        /// must then be open, with no other exclusive owner, and in asynchronous mode.
        /// CheckFlowControl may block until the device is online. The data is queued with the init
        /// struct's output buffer size as the maximum output size, for the write thread to send.
        /// </summary>
        public virtual void WritePort(byte[] abyData, int iLength, int iID, int iFlow, int iTimeout, object objOwner)
		{
			if (abyData == null || abyData.Length == 0 || iLength <= 0 
                 || iLength > abyData.Length
                 || (iFlow != CommControlConst.PORT_FLOW_OFF && iFlow != CommControlConst.PORT_FLOW_OFF_SPECIAL
						&& iFlow != CommControlConst.PORT_FLOW_DTR_DSR && iFlow != CommControlConst.PORT_FLOW_RTS_CTS) ||
				iTimeout < 0 || objOwner == null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
			}
			CheckPortOpen();
			CheckExclusivePort(objOwner);
			CheckAsyncMode(true);
			CheckFlowControl(iFlow);
			int i_iMaxOutputSize = m_objPortInitStruct.GetOutputBufferSize();
			WriteData i_objWriteData = 
				new WriteData(abyData, iLength, i_iMaxOutputSize, iFlow, iID, iTimeout, objOwner);
			m_objDataQueue.QueueData(i_objWriteData);
		}

        /// <summary>
        /// Same as the other queued write, except the caller gives the maximum output size, and a
        /// timeout of 0 or less means the init struct's transmit timeout.
        /// </summary>
        public virtual void WritePort(byte[] abyData, int iLength, int iMaxOutputSize, int iID, int iFlow, int iTimeout, object objOwner)
		{
			if (abyData == null || abyData.Length == 0 || iLength <= 0
                || iLength > abyData.Length
                || (iFlow != CommControlConst.PORT_FLOW_OFF && iFlow != CommControlConst.PORT_FLOW_OFF_SPECIAL
						&& iFlow != CommControlConst.PORT_FLOW_DTR_DSR && iFlow != CommControlConst.PORT_FLOW_RTS_CTS) ||
				objOwner == null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
			}
			CheckPortOpen();
			CheckExclusivePort(objOwner);
			CheckAsyncMode(true);
			CheckFlowControl(iFlow);
            int i_iTimeout = iTimeout;
            if (i_iTimeout <= 0)
            {
                i_iTimeout = m_objPortInitStruct.GetTransmitTimeout();
            }
			WriteData i_objWriteData = 
				new WriteData(abyData, iLength, iMaxOutputSize, iFlow, iID, i_iTimeout, objOwner);
			m_objDataQueue.QueueData(i_objWriteData);
		}

        /// <summary>
        /// Uses the init struct's transmit timeout; the overload re-enters the same lock.
        /// </summary>
        public virtual int WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, object objOwner)
		{
            lock (this)
            {
                int i_iTimeout = m_objPortInitStruct.GetTransmitTimeout();
                return WritePortSync(abyData, iOffset, iOutputLength, iFlow, i_iTimeout, objOwner);
            }
		}

        /// <summary>
        /// Synchronous write, allowed only after SetAsyncMode(false) has suspended the threads. The
        /// range from iOffset for iOutputLength bytes must lie inside the array: with 10 bytes,
        /// offset 4 with length 6 passes, while length 7 is rejected. The checked flow type is set
        /// on the driver before writing, and the driver's PortWrite result is returned.
        /// </summary>
        public virtual int WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, int iTimeout, object objOwner)
		{
            lock (this)
            {
                if (abyData == null || abyData.Length == 0 || iOffset < 0
                    || iOutputLength <= 0 || iOffset + iOutputLength > abyData.Length
                    || (iFlow != CommControlConst.PORT_FLOW_OFF && iFlow != CommControlConst.PORT_FLOW_OFF_SPECIAL
						   && iFlow != CommControlConst.PORT_FLOW_DTR_DSR && iFlow != CommControlConst.PORT_FLOW_RTS_CTS) ||
                    iTimeout < 0 || objOwner == null)
                {
                    throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
                }
                CheckPortOpen();
                CheckExclusivePort(objOwner);
                CheckAsyncMode(false);
                int i_iFlow = CheckFlowControl(iFlow);
                try
                {
                    m_objBasePortIO.SetFlowType(i_iFlow);
                }
                catch (CommControlException exc)
                {
                    // If the driver refuses the special no-flow type, the write falls back to
                    // plain no-flow, which is checked again and so may wait for the device to come
                    // online.
                    if (i_iFlow == CommControlConst.PORT_FLOW_OFF_SPECIAL)
                    {
                        i_iFlow = CheckFlowControl(CommControlConst.PORT_FLOW_OFF);
                        m_objBasePortIO.SetFlowType(i_iFlow);
                    }
                    else
                    {
                        throw exc;
                    }
                }
                return m_objBasePortIO.PortWrite(abyData, iOffset, iOutputLength, iTimeout);
            }
		}

        /// <summary>
        /// Reads with the init struct's receive timeout.
        /// </summary>
        public virtual int ReadPortSync(byte[] abyData, int iLength, object objOwner)
		{
            lock (this)
            {
                int i_iTimeout = m_objPortInitStruct.GetReceiveTimeout();
                return ReadPortSync(abyData, iLength, i_iTimeout, objOwner);
            }
		}

        /// <summary>
        /// Synchronous read into abyData, with the same owner and mode rules as the synchronous
        /// write; returns the driver's PortRead result.
        /// </summary>
        public virtual int ReadPortSync(byte[] abyData, int iLength, int iTimeout, object objOwner)
		{
            lock (this)
            {
                if (abyData == null || abyData.Length == 0 || iLength <= 0
                     || iTimeout < 0 || objOwner == null)
                {
                    throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
                }
                CheckPortOpen();
                CheckExclusivePort(objOwner);
                CheckAsyncMode(false);
                return m_objBasePortIO.PortRead(abyData, iLength, iTimeout);
            }
		}

        /// <summary>
        /// Only types 1, 2 and 3 are accepted. The type is tested against each of the two
        /// remove-type flags separately, so one call can drop entries that match iID and owner from
        /// the queue, from the write in progress, or from both.
        /// </summary>
        public virtual void RemoveData(int iType, int iID, object objOwner)
		{
			if ((iType != 1) &&(iType != 2) && (iType != 3) || objOwner == null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
			}
			CheckPortOpen();
			CheckExclusivePort(objOwner);
			CheckAsyncMode(true);
			if (m_objDataQueue == null)
			{
                return;
			}
			if ((iType & CommControlConst.PORT_REMOVE_TYPE_FROM_QUEUE) != 0)
			{
				m_objDataQueue.RemoveData(iID, objOwner);
			}
			if ((iType & CommControlConst.PORT_REMOVE_TYPE_WRITING_DATA) != 0)
			{
				m_objWriteThread.ClearWriteData(iID, objOwner);
			}
		}

        /// <summary>
        /// Acquiring again by the holder, or releasing when nobody holds the right, does nothing;
        /// another object acquiring or releasing a held right throws. A ClosePort that brings the
        /// count to zero also drops the holder.
        /// </summary>
        public virtual void ExclusivePort(bool bExclusive, object objOwner)
		{
			lock (this)
			{
				if (objOwner == null)
				{
					throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
				}
				CheckPortOpen();
				if (bExclusive)
				{
					if (m_objExclusiveObject == null)
					{
						m_objExclusiveObject = objOwner;
					}
					else
					{
						if (m_objExclusiveObject != objOwner)
						{
							throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "Failed the acquisition of the specified exclusive control right.");
						}
					}
				}
				else
				{
					if (m_objExclusiveObject != null)
					{
						if (m_objExclusiveObject == objOwner)
						{
							m_objExclusiveObject = null;
						}
						else
						{
							throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "Failed the releasing of the specified exclusive control right.");
						}
					}
				}
			}
		}

        /// <summary>
        /// Drops the reservation made by ClosePort(object), and does nothing when none is held.
        /// </summary>
        public virtual void DeletePortReserveObject(object objReserveObject)
		{
			if (m_objPortReserveObject != null)
			{
				if (objReserveObject != m_objPortReserveObject)
				{
					throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "It does not agree with the object that is reserved.");
				}
				m_objPortReserveObject = null;
			}
		}

        public virtual void ResetPort()
		{
			CheckPortOpen();
			m_objBasePortIO.PortReset();
		}

        public virtual int GetPowerStatus()
		{
			CheckPortOpen();
			return m_objBasePortIO.CheckPowerStatus();
		}

		/// <summary>
		/// Does not query the driver; returns the value stored by FireEvents, or -1 if no power
		/// event has reached a subscriber.
		/// </summary>
		public virtual int GetPowerStatusFromStatusProcessThread()
		{
			return m_iPowerStatus;
		}

        /// <summary>
        /// Returns 0 when there is no driver or when the driver throws.
        /// </summary>
        public virtual int GetCapPowerStatus()
		{
			int i_iCapStatus = 0;
			if (m_objBasePortIO != null)
			{
				try
				{
					i_iCapStatus = m_objBasePortIO.GetCapPowerStatus();
				}
				catch( CommControlException )
				{
				}
			}
			return i_iCapStatus;
		}

        public virtual bool GetAsyncMode()
		{
			return m_bAsyncMode;
		}

        /// <summary>
        /// Switching to synchronous mode suspends the three threads, and is refused while queued
        /// data remains or a write is running. Switching back resumes them, status thread first.
        /// When the port is closed only the flag changes, and OpenPort applies it later.
        /// </summary>
        public virtual void SetAsyncMode(bool bAsync)
		{
			if (m_bAsyncMode == bAsync)
			{
				return;
			}
			if (!bAsync)
			{
				if (m_objWriteThread != null && m_objReadThread != null &&
					m_objStatusThread != null && m_objDataQueue != null)
				{
					if (m_objDataQueue.IsEmpty() && !m_objWriteThread.GetWriting())
					{
						m_objWriteThread.SuspendThread();
						m_objReadThread.SuspendThread();
						m_objStatusThread.SuspendThread();
					}
					else
					{
						throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "Cannot switch it to the synchronous mode.");
					}
				}
			}
			else
			{
				if (m_objWriteThread != null && m_objReadThread != null && m_objStatusThread != null)
				{
					m_objStatusThread.ResumeThread();
					m_objReadThread.ResumeThread();
					m_objWriteThread.ResumeThread();
				}
			}
			m_bAsyncMode = bAsync;
		}

        /// <summary>
        /// True whenever the driver's flow control is anything other than fixed on.
        /// </summary>
        public virtual bool IsNoFlowSupport()
		{
			CheckPortOpen();
            bool i_bNoFlowSupport = false;
            if (m_objBasePortIO.GetFlowControl() != CommControlConst.PORT_FLOW_CONTROL_FIXED_ON)
            {
                i_bNoFlowSupport = true;
            }
			return i_bNoFlowSupport;
		}

        /// <summary>
        /// Returns the open count for this port's name across all instances, not this instance's
        /// own counter; the result is 0 before InitPort or after TermPort.
        /// </summary>
        public virtual int GetOpenCounter()
		{
			try
			{
                CheckPortIOInstance();
            }
            catch (CommControlException)
            {
                return 0;
            }
			CheckConnectedPortName();
			int i_iCount = 0;
			lock (g_mapPortName)
			{
				if (g_mapPortName.ContainsKey(m_strConnectedPortName))
				{
					i_iCount = (int)g_mapPortName[m_strConnectedPortName];
				}
			}
			return i_iCount;
		}

        public virtual string GetConnectedPortName()
		{
			CheckPortOpen();
			return m_objBasePortIO.GetPortName();
		}

		/// <summary>
		/// Keeps the map key in step with the name the driver reports. If the port is open and the
		/// reported name is non-empty but differs from the stored one, the count moves: stored "A"
		/// with count 2 and reported "B" leave no "A" entry and "B" = 2. Nothing happens when the
		/// port is not open.
		/// </summary>
		protected internal virtual void CheckConnectedPortName()
		{
			int i_iCount = 0;
			string i_strConnectedPortName = "";
			try
			{
				CheckPortOpen();
				i_strConnectedPortName = m_objBasePortIO.GetPortName();
			}
			catch( CommControlException )
			{
                return;
			}
			if (i_strConnectedPortName == null || i_strConnectedPortName.Length == 0)
			{
				return;
			}
			if (!i_strConnectedPortName.Equals(m_strConnectedPortName))
			{
				lock (g_mapPortName)
				{
					if (g_mapPortName.ContainsKey(m_strConnectedPortName))
					{
						i_iCount = (int)g_mapPortName[m_strConnectedPortName];
						g_mapPortName.Remove(m_strConnectedPortName);
					}
					m_strConnectedPortName = i_strConnectedPortName;
					g_mapPortName[m_strConnectedPortName] = i_iCount;
				}
			}
		}

        /// <summary>
        /// Passes the request struct unchanged to the driver's PortIoControl; the port must be
        /// open.
        /// </summary>
        public virtual void IoControl(CommonIOStruct cis)
		{
			if (cis == null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_PARAM);
			}
			CheckPortOpen();
			m_objBasePortIO.PortIoControl(cis);
		}

        public virtual PortInitStruct GetPortInitStruct()
		{
			return m_objPortInitStruct;
		}

        /// <summary>
        /// Callback that the port threads use to deliver events. It returns true for a null
        /// argument and for unmatched types, and returns false only for a power event that has no
        /// subscribers.
        /// </summary>
        public virtual bool FireEvents(int iEventType, EventArgs e)
		{
			if (e == null)
			{
				return true;
			}

			switch (iEventType)
			{
				case CommControlConst.PORT_EVENT_TYPE_DATA:
				{
					if (DataOccurred != null)
					{
						DataOccurred((CommDataEvent)e);
					}
					break;
				}
				case CommControlConst.PORT_EVENT_TYPE_SEND:
				{
					// A send event goes only to the first handler whose target object is the
					// event's sender, so each writer hears about its own data; other handlers are
					// skipped.
					if (SendOccurred != null)
					{
						Delegate[] g = SendOccurred.GetInvocationList();
						CommSendEvent i = (CommSendEvent) e;
						for (int j = 0; j < g.Length; j++)
						{
							if (g[j].Target == i.GetSender())
							{
								object[] args = new object[1];
								args[0] = (CommSendEvent) e;
								g[j].DynamicInvoke(args);
								args = null;
								break;
							}
						}
					}
					break;
				}

				case CommControlConst.PORT_EVENT_TYPE_PORT:
				{
					if (PortOccurred != null)
					{
						PortOccurred((CommPortEvent)e);
					}
					break;
				}

				case CommControlConst.PORT_EVENT_TYPE_POWER:
				{
					// The cached power status is updated only when someone is subscribed.
					if (PowerOccurred != null)
					{
						m_iPowerStatus = ((CommPowerEvent) e).GetPower();
						PowerOccurred((CommPowerEvent)e);
					}
					else
					{
						return false;
					}
					break;
				}
			}
			return true;
		}

        protected virtual void CheckExclusivePort(object objCheckPort)
		{
			if (m_objExclusiveObject == null)
			{
				return;
			}
			if (m_objExclusiveObject != objCheckPort)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "The other object has the exclusive control right.");
			}
		}

        /// <summary>
        /// Decides whether a write may go ahead for the given flow type. Special no-flow passes at
        /// once, unknown or online power passes, and power off throws PORT_ERROR_POWEROFF. For any
        /// other status, plain no-flow passes when IsNoFlowSupport is true; otherwise the device is
        /// polled every 50 ms until it is online.
        /// </summary>
        protected virtual int CheckFlowControl(int iFlow)
		{
			if (iFlow == CommControlConst.PORT_FLOW_OFF_SPECIAL)
			{
				return iFlow;
			}
			object i_objWait = new object();
			int i_iPowerStatus = 0;
			long i_lTimeNew = 0;
			long i_lTimeOld = 0;
			int i_iTimeout = 0;
			try
			{
				i_iPowerStatus = m_objBasePortIO.CheckPowerStatus(iFlow);
			}
			catch( CommControlException e )
			{
				throw e;
			}
			switch (i_iPowerStatus)
			{
				case CommControlConst.PORT_POWER_UNKNOWN:
				{
					return iFlow;
				}

				case CommControlConst.PORT_POWER_ONLINE:
				{
					return iFlow;
				}

				case CommControlConst.PORT_POWER_POWEROFF:
				{
					throw new CommControlException(CommControlConst.PORT_ERROR_POWEROFF);
				}

				default:
				{
					// With a queuing offline timeout of 200, the device is polled at 0, 50, 100,
					// 150 and 200 ms, five times, before PORT_ERROR_BUSY is thrown. A power-off
					// status cached from events ends the wait early with the same error.
					i_iTimeout = m_objPortInitStruct.GetQueuingOfflineTimeout();
					if (iFlow == CommControlConst.PORT_FLOW_OFF)
					{
						if (IsNoFlowSupport())
						{
							return iFlow;
						}
					}
					int i_iQueueTimer = 0;
					while (i_iQueueTimer <= i_iTimeout)
					{
						try
						{
							if (m_iPowerStatus == CommControlConst.PORT_POWER_POWEROFF)
							{
								throw new CommControlException(CommControlConst.PORT_ERROR_BUSY);
							}
							if (m_objBasePortIO.CheckPowerStatus(iFlow) == CommControlConst.PORT_POWER_ONLINE)
							{
								return iFlow;
							}
						}
						catch( CommControlException e )
						{
							throw e;
						}
						try
						{
							lock (i_objWait)
							{
								// Waits on a private object that nothing pulses, so this acts as a
								// 50 ms sleep; the counter adds 50 per loop rather than measuring
								// elapsed time.
								Monitor.Wait(i_objWait, 50);
							}
						}
						catch( ThreadInterruptedException  )
						{
							// Do nothing
						}
						i_iQueueTimer += 50;
					}
					throw new CommControlException(CommControlConst.PORT_ERROR_BUSY);
				}
			}
		}

        protected virtual void CheckPortIOInstance()
		{
			if (m_objBasePortIO == null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_NOT_INITIALIZED);
			}
		}

        /// <summary>
        /// Initialization is checked first, so an uninitialized control reports not-initialized
        /// rather than not-open.
        /// </summary>
        protected virtual void CheckPortOpen()
		{
			CheckPortIOInstance();
			if (!m_objBasePortIO.IsPortOpen())
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_NOT_OPEN);
			}
		}

        protected void CheckAsyncMode(bool bAsyncMode)
		{
			if (bAsyncMode != m_bAsyncMode)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_ILLEGAL, "Communication mode is illegal.");
			}
		}

        /// <summary>
        /// Must run before Start: gives the thread this control as its event source, along with the
        /// driver, the FireEvents callback and the init struct.
        /// </summary>
        protected virtual void InitializeThread(PortProcessThread objPortProcessThread)
		{
			objPortProcessThread.SetEventSource(this);
			objPortProcessThread.SetPortIO(m_objBasePortIO);
            objPortProcessThread.FireEvents += this.FireEvents;
			objPortProcessThread.SetPortInitStruct(m_objPortInitStruct);
		}

        /// <summary>
        /// Returns true when the driver is not a PortHandlerIO, including when there is no driver.
        /// Otherwise it requires an open port and asks the driver whether its initialization has
        /// finished.
        /// </summary>
        public virtual bool CheckPortInitialize()
		{
			bool i_bRet = false;
			if(!(m_objBasePortIO is PortHandlerIO))
			{
				return true;
			}
			
			CheckPortOpen();
			
			i_bRet = ((BasePortIOForPH)m_objBasePortIO).IsPHInitializeFinished();
			return i_bRet;
		}

        /// <summary>
        /// Like CheckPortInitialize, but without requiring an open port.
        /// </summary>
        public virtual bool IsPHInitialized()
		{
			bool i_bRet = false;
			if(!(m_objBasePortIO is PortHandlerIO))
			{
				return true;
			}
			
			i_bRet = ((BasePortIOForPH)m_objBasePortIO).IsPHInitialized();
			return i_bRet;
		}
	}
}
