using System;
using System.Collections;
using System.Threading;
using System.Reflection;
using System.Runtime.Remoting;

using jp.co.mivolix.pos.comm.v3_0001;

namespace jp.co.mivolix.pos.comm.v4_0001
{
	/// <summary>
	/// Comm common core SDK class<p>
	/// Cope with plural device
	/// </summary>
	public class PortControl : BasePortControl
	{

		/// <summary>
		/// The port name assoc.<p>
		/// Key =Model name(Same meaning as port name)<br>
		/// Value = Open counter
		/// </summary>
		public static	Hashtable	g_mapPortName = null;

		static PortControl()
		{
			// The map is shared by every PortControl instance, so each read or write of it is done
			// under lock(g_mapPortName).
			g_mapPortName = new Hashtable();
		}

		/// <summary>
		/// Number of some port opening<p>
		/// If InitPort() succeeds, It does initial value. ( =1 )<p>
		/// If communication port is open, it adds. <p>
		/// If communication port is closed, it subtracts. <p>
		/// </summary>
		protected	int					m_iOpenCounter		= 0;
		/// <summary>
		/// PortInitStruct<p>
		/// Information required for communication when we open the port<p>
		/// This member variable becomes a key when I find ${PortControl} instance
		/// </summary>
		protected	PortInitStruct		m_objPortInitStruct	= null;
		/// <summary>
		/// Queuing data to send
		/// </summary>
		protected	DataQueue			m_objDataQueue		= null;
		/// <summary>
		/// A thread that performs to send the data that queuing to printer.
		/// </summary>
		protected	WriteProcessThread	m_objWriteThread	= null;
		/// <summary>
		/// A thread that gets response from OPOS port.Issues response at event handler for notification.
		/// </summary>
		protected	ReadProcessThread	m_objReadThread		= null;
		/// <summary>
		/// A thread that confirms the communication situation of OPOS port regularly.
		/// </summary>
		protected	StatusProcessThread	m_objStatusThread	= null;
		/// <summary>
		/// ${BasePortIO} is used by various kinds of communication function by deferring it 
		/// </summary>
		protected	BasePortIO	m_objBasePortIO = null;

		/// <summary>
		/// True if the device has no hardware flow control mechanism.
		/// </summary>
		protected	bool	m_bNoFlowSupport = false;

		/// <summary>
		/// Specifies whether communicating asynchronously or synchronously.
		/// </summary>
		protected	bool	m_bAsyncMode	 = true;	// Behavior when it is made true: Asynchronous communications
													// Behavior when it is made false: Synchronous communications
		
		/// <summary>
		/// The Exclusive constant.
		/// </summary>
		protected	object	m_objExclusiveObject = null;

		/// <summary>
		/// The port reserve constant.
		/// </summary>
		protected internal object	m_objPortReserveObject   = null;

		/// <summary>
		/// The bm open from port reserve.
		/// </summary>
		protected internal bool		m_bOpenFromReserveObject = false;

		/// <summary>
		/// Current connected port name.
		/// </summary>
		protected internal string m_strConnectedPortName = "";

		/// <summary>
		/// where in status of the printer power supply
		/// </summary>
		protected volatile int m_iPowerStatus = -1;

		/// <summary>
		/// Constructor
		/// </summary>
		protected internal PortControl()
		{
		}

		//======================================================
		//
		//					External API
		//
		//======================================================
		/// <summary>
		/// Initializes the ${PortControl} instance.
		/// </summary>
		/// <param name="portInitStruct">Port init structure.</param>
		public virtual void InitPort(PortInitStruct portInitStruct)
		{
			// A null structure is rejected before anything is saved, so a failed call leaves the
			// instance untouched.
			if (portInitStruct == null)
			{
				throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
			}

			// An instance is initialized once only; a second InitPort fails while
			// m_objPortInitStruct is set, even if the first call's structure was equal.
			if (m_objPortInitStruct != null)
			{
				throw new CommControlException(CommControlConst.PORT_ERROR_INITIALIZED);
			}

			// The structure is saved before the IO object is built, so a creation failure below
			// leaves it set and a retry then fails with the check above.
			m_objPortInitStruct = portInitStruct;	//Save a parameter value member variable

			string				strIoClassName = "";
			System.Type			typeIO = null;
			ConstructorInfo	    consIO = null;

			strIoClassName = portInitStruct.GetIoClassName();
			string strAsmName = portInitStruct.GetAssemblyName();

			//Use the log class when a log structure is given
			if (portInitStruct.GetLogStruct() != null)
			{
				// A log structure replaces both the class name and the assembly name, so the
				// logging class is loaded instead of the plain IO class.
				strIoClassName	= portInitStruct.GetLogStruct().GetLogClassName();
				strAsmName		= portInitStruct.GetLogStruct().GetLogAssemblyName();
			}

			//BasePortIO instance generation
			try
			{
				// With no assembly name the type is resolved from the loaded assemblies by name
				// and built through its parameterless constructor.
				if ((strAsmName == null) || ("".Equals(strAsmName)))
				{
					typeIO = System.Type.GetType(strIoClassName);
					consIO = typeIO.GetConstructor(System.Type.EmptyTypes);
					m_objBasePortIO = (BasePortIO)consIO.Invoke(null);
				}
				else
				{
					ObjectHandle objectHandle;
					try
					{
						//Since vista
						if (strAsmName.Equals("Mivolix.opos.tm.comm") && strIoClassName.Equals("jp.co.mivolix.pos.comm.LilacParallelIO"))
						{
							{
								//for windows
								OperatingSystem winOsInfo = System.Environment.OSVersion;
								// On Windows major version 6 or later this one class is swapped
								// for the class of the same name with "_vista" appended.
								int nMajor = System.Environment.OSVersion.Version.Major;
								if (nMajor >= 6)
								{
									strIoClassName += "_vista";
								}
							}
						}
						// Activator.CreateInstance treats the name as an assembly display name;
						// when that fails it is retried below as a file path.
						objectHandle = Activator.CreateInstance(strAsmName, strIoClassName);
					}
					catch
					{
						objectHandle = Activator.CreateInstanceFrom(strAsmName ,strIoClassName);
					}
					m_objBasePortIO = (BasePortIO)objectHandle.Unwrap();
				}
			}
			catch (Exception)
			{
				// Any failure in loading, a null type or constructor, or a wrong cast ends here
				// and is reported as a creation error.
				throw new CommControlException(CommControlException.COMM_ERR_CREATE_OBJECT);
			}

			if (m_objBasePortIO == null)
			{
				throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
			}

			//Initializes the ${BasePortIO} instance.
			try
			{
				// When Init fails both fields are cleared so InitPort can be called again on this
				// instance.
				m_objBasePortIO.Init(portInitStruct);
			}
			catch (CommControlException comc)
			{
				m_objBasePortIO	= null;
				m_objPortInitStruct	= null;
				throw comc;	//Let it spit a Comm exception for occurring previous one
			}

		}

		/// <summary>
		/// End processing of initialized ${PortControl} instance.
		/// </summary>
		protected internal virtual void TermPort()
		{
			if (m_objBasePortIO != null)
			{
				//If the port is opened forcibly closed
				if (m_objBasePortIO.IsPortOpen() == true)
				{
					// Closes once per outstanding open so the shared count drops for each one, and
					// the last ClosePort really closes the port.
					if (m_iOpenCounter < 1)
					{
						m_iOpenCounter = 1;
					}
					while (m_iOpenCounter > 0)
					{
						ClosePort();
					}
				}
				// A failure in Term is swallowed so the fields below are still cleared.
				try
				{
					//EndProcessing
					m_objBasePortIO.Term();
				}
				catch (CommControlException)
				{
					//If in a termination process of the lower-rank class such as the APG4, it fails.  
					//Because it puts an internal error down, and not notice
				}

			}
			// The reservation is dropped along with the IO object, so a terminated instance holds
			// no reservation.
			m_objPortReserveObject = null;
			m_objBasePortIO		= null;
		}

		/// <summary>
		/// Open the communication port with each count open(1 or more outside it)<p>
		/// Comparing to OPOS,
		/// if close is called, it is when subsequent OpenPort is called.<br>
		/// OPOS:Fail to OpenPort() execute ClosePort().<br>
		/// Mivolix:Fail to ClosePort(), Can OpenPort
		/// </summary>
		public virtual void OpenPort()
		{
			// lock(this) is taken again by the overloads that call this one; Monitor locks are
			// reentrant, so this is allowed.
			lock(this)	//Mutex
			{
				//Initialization confirmation of  ${BasePortIO} instance.
				CheckPortIOInstance();

				//Access right acquisition confirmation
				if (m_objPortReserveObject != null)
				{
					// A reserved port can be opened only through OpenPort(object), which sets
					// m_bOpenFromReserveObject for the duration of the call.
					if (m_bOpenFromReserveObject == false)
					{
						throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"This communication port is reserved by other object.");
					}
				}

				int	nCounter=0;

				// Only the first open touches the hardware and starts threads; later opens just
				// raise both counters.
				if (m_iOpenCounter >= 1)//ポートが既に開いていたら
				{
					// Example: three OpenPort calls on one instance give m_iOpenCounter 3 and add
					// 3 to the port name's total in g_mapPortName.
					m_iOpenCounter++;

					//To maintain a total of open by port name
					lock (g_mapPortName)
					{
						//for case of a pattern ClosePort -> -* -> OpenPort -> OpenPort 
						if (g_mapPortName.ContainsKey(m_strConnectedPortName))
						{
							// The entry can be missing after a ClosePort removed it, so a missing
							// key counts as zero.
							nCounter= (int)g_mapPortName[m_strConnectedPortName];
						}
						nCounter++;
						g_mapPortName[m_strConnectedPortName] = nCounter;
					}
					return;
				}

				/*
					Parameters of ${BasePortIO} can be done setting to it because
 					it is initialized by a constructor
				 */
				//Open communication port
				m_objBasePortIO.PortOpen();

				//Prepare of each thread instance and ${DataQueue} instance
				m_objWriteThread	= new WriteProcessThread();
				// Fresh threads and a fresh queue are made on each first open because ClosePort
				// nulls them out.
				m_objReadThread		= new ReadProcessThread();
				m_objStatusThread	= new StatusProcessThread();
				m_objDataQueue		= new DataQueue();

				//SDK is set up
				InitializeThread(m_objWriteThread);
				// Only the write thread takes the queue; WritePort fills it and this thread drains
				// it.
				m_objWriteThread.SetDataQueue(m_objDataQueue);
				InitializeThread(m_objReadThread);
				InitializeThread(m_objStatusThread);

				//Startup Thread
				m_objWriteThread.Start();
				m_objReadThread.Start();
				m_objStatusThread.Start();
				// In synchronous mode the threads are started and then suspended at once, so
				// direct reads and writes do not race them.
				if (m_bAsyncMode == false)
				{
					//Temporary dormancy
					m_objWriteThread.SuspendThread();
					m_objReadThread.SuspendThread();
					m_objStatusThread.SuspendThread();
				}

				//The increment of the open counter. of instance
				m_iOpenCounter++;

				// The name is read only after PortOpen, since the IO object gives the connected
				// port's name.
				m_strConnectedPortName = m_objBasePortIO.GetPortName();
				//To maintain a total of open by port name
				lock (g_mapPortName)
				{
					if (g_mapPortName.ContainsKey(m_strConnectedPortName))
					{
						nCounter= (int)g_mapPortName[m_strConnectedPortName];
					}
					nCounter++;
					g_mapPortName[m_strConnectedPortName] = nCounter;
				}

			}	//End lock(this)	//Mutex

		}

		/// <summary>
		/// The Port open from reserve object. Reserved when OPOS device is opened.
		/// Reserve release is executed when OPOS device is closed.
		/// </summary>
		/// <param name="objPortReserveObject">Object to reserve port open.</param>
		public virtual void OpenPort(object objPortReserveObject)
		{
			// Nesting OpenPort inside this lock keeps the flag and the reservation consistent for
			// other callers.
			lock(this)	//Mutex
			{
				// Confirmation Check to reserve port again.
				if ((objPortReserveObject != null) && (objPortReserveObject != m_objPortReserveObject))
				{
					// A non-null object must be the same one that reserved the port; a null object
					// skips this check.
					throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"It does not agree with the communication port that was closed.");
				}

				// With no reservation this is a plain open, whatever object was passed.
				if (m_objPortReserveObject == null)
				{	
					OpenPort();		//With Open processing
				}
				else // while see
				{	
					try
					{
						// The flag lets the inner OpenPort through its reservation check; it is
						// reset on both success and failure.
						m_bOpenFromReserveObject = true;
						OpenPort();		//With Open processing
						// The reservation is released only after a successful open, so a failed
						// open leaves the port reserved.
						m_objPortReserveObject = null;	// Release of reservation
						m_bOpenFromReserveObject = false;
					}
					catch (CommControlException ccex)
					{
						m_bOpenFromReserveObject = false;
						throw ccex;
					}
				}
			}	//End lock(this)
		}

		/// <summary>
		/// Close the communication port with each count open.
		/// </summary>
		public virtual void ClosePort()
		{
			// CheckPortOpen throws when the port is already closed, so an extra ClosePort fails
			// instead of driving the counters negative.
			lock(this)	//Mutex
			{
				/*
					To perform Close(), after initialization of ${BasePortIO} instance.
					You should not be able to occur,
					but, to keep in mind the possibility, 
					it makes a call error occur. 
				 */

				//Check if the port is open or not
				CheckPortOpen();

				//Confirm connection port name.
				CheckConnectedPortName();

				// The port name is checked first so the decrement below hits the entry of the name
				// the IO object now reports.
				int	nCounter=0;

				//To subtract an open counter
				m_iOpenCounter--;

				//To maintain a total of open by port name
				lock (g_mapPortName)
				{
					if (g_mapPortName.ContainsKey(m_strConnectedPortName))
					{
						nCounter= (int)g_mapPortName[m_strConnectedPortName];
					}
					nCounter--;
					// At zero or below the entry is removed instead of being kept as 0, so
					// GetOpenCounter reports 0 for it.
					if (nCounter<=0)
					{
						g_mapPortName.Remove(m_strConnectedPortName);
					}
					else
					{
						g_mapPortName[m_strConnectedPortName] = nCounter;
					}
				}

				//Check don't arrive with the counter is 0 and this
				if (m_iOpenCounter>0)
				{
					// Other opens remain, so threads, queue and hardware stay up.
					return;//did not arrive with the accurate value of counter 0
				}

				// Threads are stopped before the port is closed so no thread uses a closed port.
				m_objWriteThread.StopThread();  //I will finish ${WriteProcessThread}
				m_objReadThread.StopThread();  //I will finish ${ReadThread}
				m_objStatusThread.StopThread();  //I will finish ${StatusThread}

				m_objWriteThread	= null;
				m_objReadThread		= null;
				m_objStatusThread	= null;
				m_objDataQueue		= null;

				// Exclusive ownership ends with the last close.
				m_objExclusiveObject = null;

				m_objBasePortIO.PortClose();  //Resolution of communication port

			}	//End lock(this)	//Mutex

		}

		/// <summary>
		/// Close the communication port with each count open.
		/// After ClosePort, Does not return reservation's object and Cannot OpenPort.
		/// </summary>
		/// <param name="objPortReserveObject">Object to reserve port close.</param>
		public virtual void ClosePort(object objPortReserveObject)
		{
			// The reservation is set inside the same lock as the close, so no OpenPort can slip in
			// between them.
			lock (this)	//Mutex
			{
				try
				{
					ClosePort();
					// Set only when ClosePort succeeded; afterwards OpenPort() fails until
					// OpenPort(object) is called with this same object or the reservation is
					// deleted.
					m_objPortReserveObject	= objPortReserveObject;
				}
				catch(CommControlException ccex)
				{
					throw ccex;
				}
			}
		}

		/// <summary>
		/// Write data to a communication port, and registers it in ${DataQueue} 
		/// with ${WriteProcessThread} communication timeout uses the value 
		/// of ${PortInitStruct} saved at the time of ${CommControl} SDK initialization.
		/// </summary>
		/// <param name="abyData">
		/// Array of byte type variables (data to send)						
		/// </param>
		/// <param name="iLength">
		/// Length of data to write 									
		/// </param>
		/// <param name="iID">
		/// ID for distinction of data
		/// </param>
		/// <param name="iFlow">
		/// Type of flow control								
		///		0 : No flow 	
		///		1 : RS/CTS control 								
		///		2 : DTR/DSR control 														
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command
		/// </param>
		public virtual void WritePort(byte[] abyData, int iLength, int iID, int iFlow, object objOwner)
		{
			// The transmit timeout from the saved init structure is used, so InitPort must have
			// succeeded before this call.
			int	iTimeout = m_objPortInitStruct.GetTransmitTimeout();

			WritePort(abyData, iLength, iID, iFlow, iTimeout, objOwner);
		}

		/// <summary>
		/// Write data to a communication port, and registers it in ${DataQueue} 
		/// with ${WriteProcessThread} communication timeout use the value 
		/// of ${PortInitStruct} saved at the time of ${PortControl} SDK initialization.
		/// </summary>
		/// <param name="abyData">						
		/// Array of byte type variables (data to send)						
		/// </param>
		/// <param name="iLength">
		/// Length of data to write 									
		/// </param>
		/// <param name="iID">
		/// ID for distinction of data
		/// </param>
		/// <param name="iFlow">
		///		0 : No flow 								
		///		1 : RS/CTS control 								
		///		2 : DTR/DSR control 							
		/// </param>
		/// <param name="iTimeout">
		/// Timeout value													
		/// Unit : msec (Do not use in asynchronous communication)
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command													
		/// Null prohibited
		/// </param>
		public virtual void WritePort(byte[] abyData, int iLength, int iID, int iFlow, int iTimeout, object objOwner)
		{
			//Whether the Parameter check or not

			//Confirm parameters
			if ((abyData == null) || (abyData.Length == 0) ||
				(iLength <= 0) || (iLength > abyData.Length) ||
				((iFlow != FlowControl.COMM_FLOW_OFF) && (iFlow != FlowControl.COMM_FLOW_HARD_RSCTS) &&
										(iFlow != FlowControl.COMM_FLOW_HARD_DTRDSR) && 
										(iFlow != FlowControl.COMM_FLOW_AUTO)) ||
				(iTimeout < 0) || (objOwner == null))
			{
				// A negative timeout is rejected here; zero passes and is queued as is.
				throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
			}

			//Initialized confirmation of ${BasePortIO} instance.
			CheckPortOpen();

			//Exclusive access confirmation
			CheckExclusivePort(objOwner);

			//Presence confirmation of the communication mode
			CheckAsyncMode(true);

			//Confirmation of flow control
			CheckFlowControl(iFlow);

			//Write data to the communication port
			int	iMaxOutputSize = m_objPortInitStruct.GetOutputBufferSize();

			WriteData	wd = new WriteData(abyData, iLength,
										iMaxOutputSize,
										iFlow, iID, iTimeout,
										objOwner);
			// The data is only queued; the write thread sends it later and reports through the
			// send event.
			m_objDataQueue.QueueData(wd);	//Queuing	
		}

		/// <summary>
		/// Write data to a communication port, and registers it in ${DataQueue} 
		/// with ${WriteProcessThread}
		/// </summary>
		/// <param name="abyData">
		/// Array of byte type variables (data to send)
		/// </param>
		/// <param name="iLength">
		///  Length of data to write
		/// </param>
		///  <param name="iMaxOutputSize">
		/// Maximum size of data to output
		///  </param>
		/// <param name="iID">
		/// ID for distinction of data
		/// </param>
		/// <param name="iFlow">
		///		0 : No flow 								
		///		1 : RS/CTS control 								
		///		2 : DTR/DSR control 								
		/// </param>
		/// <param name="iTimeout">
		/// Timeout value													
		/// Unit : msec (Do not use in asynchronous communication)
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command													
		/// Null prohibited
		/// </param>
		public virtual void WritePort(byte[] abyData, int iLength, int iMaxOutputSize, int iID, int iFlow, int iTimeout, object objOwner)
		{
			//Whether the Parameter check or not
			//Confirm parameters
			if ((abyData == null) || (abyData.Length == 0) ||
				(iLength <= 0) || (iLength > abyData.Length) ||
				((iFlow != FlowControl.COMM_FLOW_OFF) && (iFlow != FlowControl.COMM_FLOW_HARD_RSCTS) &&
				(iFlow != FlowControl.COMM_FLOW_HARD_DTRDSR) && (iFlow != FlowControl.COMM_FLOW_AUTO)) ||
				(objOwner == null))
			{
				// Unlike the overload above, a negative timeout is allowed here and replaced
				// below.
				throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
			}

			//Initialized confirmation of ${BasePortIO} instance.
			CheckPortOpen();

			//Exclusive access confirmation
			CheckExclusivePort(objOwner);

			//Presence confirmation of the communication mode
			CheckAsyncMode(true);

			//Confirmation of flow control
			CheckFlowControl(iFlow);

			//Use the initialization timeout when no positive timeout is given
			int	iTimeout_r = iTimeout;
			// Zero or a negative timeout falls back to the init timeout, e.g. -1 becomes
			// GetTransmitTimeout().
			if (iTimeout_r <= 0)
			{
				iTimeout_r = m_objPortInitStruct.GetTransmitTimeout();
			}

			//Write data to the communication port
			WriteData	wd = new WriteData(abyData, iLength,
										iMaxOutputSize,
										iFlow, iID, iTimeout_r, 
										objOwner);
			m_objDataQueue.QueueData(wd);	//Queuing
		}

		/// <summary>
		/// Direct output in 1 thread asynchronously independent of the asynchronous DataQueue management
		/// Communication timeout period is the initialization structure set value
		/// </summary>
		/// <param name="abyData">
		/// Array of byte type variables (data to send)
		/// </param>
		/// <param name="iOffset">
		/// Output start position
		/// </param>
		/// <param name="iOutputLength">
		/// Length of data to write 									
		/// </param>
		/// <param name="iFlow">
		///		0 : No flow 								
		///		1 : RS/CTS control 								
		///		2 : DTR/DSR control 								
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command													
		/// Null prohibited
		/// </param>
		/// <returns>
		/// Transmitted bytes
		/// </returns>
		public virtual  int WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, object objOwner)
		{
			// The lock is held across the call; the inner overload takes it again reentrantly.
			lock(this)
			{
				int	iTimeout = m_objPortInitStruct.GetTransmitTimeout();

				return WritePortSync(abyData, iOffset, iOutputLength, iFlow, iTimeout, objOwner);
			}	//End lock(this)
		}

		/// <summary>
		/// Direct output in 1 thread asynchronously independent of the asynchronous DataQueue management
		/// </summary>
		/// <param name="abyData">
		/// Array of byte type variables (data to send)
		/// </param>
		/// <param name="iOffset">
		/// Output start position
		/// </param>
		/// <param name="iOutputLength">
		/// Length of data to write 								
		/// </param>
		/// <param name="iFlow">
		/// 	0 : No flow 								
		///		1 : RS/CTS control 								
		///		2 : DTR/DSR control 													
		/// </param>
		/// <param name="iTimeout">
		/// Timeout value													
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command													
		/// Null prohibited
		/// </param>
		/// <returns>
		/// Transmitted bytes
		/// </returns>
		public virtual int WritePortSync(byte[] abyData, int iOffset, int iOutputLength, int iFlow, int iTimeout, object objOwner)
		{
			lock(this)
			{
				//Whether the Parameter check or not
				//Confirm parameters
				if ((abyData == null) || (abyData.Length == 0) ||
					(iOffset < 0) || (iOutputLength <= 0) || (iOffset + iOutputLength > abyData.Length) ||
					((iFlow != FlowControl.COMM_FLOW_OFF) && (iFlow != FlowControl.COMM_FLOW_HARD_RSCTS) &&
					 (iFlow != FlowControl.COMM_FLOW_HARD_DTRDSR) && (iFlow != FlowControl.COMM_FLOW_AUTO)) ||
					(iTimeout < 0) || (objOwner == null))
				{
					// Example: a length-10 array with offset 8 and length 3 fails because 8 + 3 >
					// 10.
					throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
				}

				//Initialized confirmation of ${BasePortIO} instance.
				CheckPortOpen();

				//Exclusive access confirmation
				CheckExclusivePort(objOwner);

				//Presence confirmation of the communication mode
				CheckAsyncMode(false);

				//Confirmation of flow control

				//When there is an error at this point, it completes.
				//When the output source device does not have the RS/CTS specification or 
				//other black headed hardware flow control func.,
				//	It can not call in COMM_FLOW_HARD_RSCTS, COMM_FLOW_HARD_DTRDSR etc 
				//	and tries like that please try in COMM_FLOW_OFF
				int	iFlowOption = CheckFlowControl(iFlow);
				// CheckFlowControl may wait for power before the flow type is set.
				try
				{
					m_objBasePortIO.SetFlowType(iFlowOption);
				}
				catch (CommControlException comc)
				{
					// Only AUTO falls back to no flow control; any other requested flow type
					// passes the error on.
					if (iFlowOption == FlowControl.COMM_FLOW_AUTO)
					{
						// Retry with no flow control
						iFlowOption = CheckFlowControl(FlowControl.COMM_FLOW_OFF);
						// This second SetFlowType is not guarded; a failure here goes to the
						// caller.
						m_objBasePortIO.SetFlowType(iFlowOption);
					}
					else
					{
						throw comc;	// Process this error event
					}
				}

				//Write in 1 thread asynchronously independent of the asynchronous Queue management
				return	m_objBasePortIO.PortWrite(abyData, iOffset, iOutputLength, iTimeout);
			}	//End lock(this)
		}

		/// <summary>
		/// Read data from the communication port.
		/// Communication timeout time is the setting value of initialization time.
		/// </summary>
		/// <param name="abyData">
		/// Array of byte type variables, Receiving data origin
		/// </param>
		/// <param name="iLength">
		/// Data length that Must to read by parameters
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command													
		/// Null prohibited
		/// </param>
		/// <returns>
		/// Read bytes
		///  </returns>
		public virtual int ReadPortSync(byte[] abyData, int iLength, object objOwner)
		{
			// The receive timeout, not the transmit timeout, is used for reads.
			lock(this)
			{
				int	iTimeout = m_objPortInitStruct.GetReceiveTimeout();

				return ReadPortSync(abyData, iLength, iTimeout, objOwner);
			}	//End lock(this)
		}

		/// <summary>
		/// Read data from the communication port.
		/// </summary>
		/// <param name="abyData">
		/// Array of byte type variables, Receiving data origin
		/// </param>
		/// <param name="iLength">
		/// Data length that Must to read by parameters
		/// </param>
		/// <param name="iTimeout">
		/// Timeout time
		/// </param>
		/// <param name="objOwner">
		/// Object making Write command													
		/// Null prohibited
		/// </param>
		/// <returns>
		/// Read bytes
		/// </returns>
		public virtual int ReadPortSync(byte[] abyData, int iLength, int iTimeout, object objOwner)
		{
			lock(this)
			{
				//Whether the Parameter check or not
				if ((abyData == null) || (abyData.Length == 0) ||
					(iLength <= 0) || (iTimeout < 0) || (objOwner == null))
				{
					// iLength is not checked against abyData.Length here; PortRead is given both
					// as they are.
					throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
				}

				//Initialized confirmation of ${BasePortIO} instance.
				CheckPortOpen();

				//Exclusive access confirmation
				CheckExclusivePort(objOwner);

				//Presence confirmation of the communication mode
				CheckAsyncMode(false);

				// Synchronous mode only; CheckAsyncMode(false) fails while the background threads
				// are active.
				return	m_objBasePortIO.PortRead(abyData, iLength, iTimeout);
			}	//End lock(this)
		}
		/// <summary>
		/// Remove data of iID from queue.
		/// Write queue data and state queue data can select.
		/// </summary>
		/// <param name="iType">
		///	It decides removing queue.
		///	1 : Remove write queue.
		///	2 : Remove status queue.
		///	3 : Remove both queue.
		/// </param>
		/// <param name="iID">
		/// Remove data ID.
		///  </param>
		/// <param name="objOwner">
		/// Object making remove command													
		/// Null prohibited
		/// </param>
		public virtual void RemoveData(int iType, int iID, object objOwner)
		{
			//Confirm parameters
			if (((iType != (int)RemoveDataType.COMM_TYPE_WRITE) && (iType != (int)RemoveDataType.COMM_TYPE_STATUS) &&
				(iType != (int)RemoveDataType.COMM_TYPE_BOTH)) || (objOwner == null))
			{
				// Type values are tested as bit flags below, so BOTH must cover the WRITE and
				// STATUS bits.
				throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
			}

			//Initialized confirmation of ${BasePortIO} instance.
			CheckPortOpen();

			//Exclusive access confirmation
			CheckExclusivePort(objOwner);

			//Presence confirmation of the communication mode
			CheckAsyncMode(true);

			// The queue is null once the last ClosePort has run; the request is then a no-op.
			if (null == m_objDataQueue)
			{
				//Already ClosePort
				//do nothing
			}
			else
			{
				if ((iType & (int)RemoveDataType.COMM_TYPE_WRITE) != 0)
				{
					m_objDataQueue.RemoveData(iID, objOwner);
				}
				if ((iType & (int)RemoveDataType.COMM_TYPE_STATUS) != 0)
				{
					// The status bit clears data held by the write thread, apart from the pending
					// queue.
					m_objWriteThread.ClearWriteData(iID, objOwner);
				}
			}
		}

		/// <summary>
		/// Set/cancel exclusive access
		/// </summary>
		/// <param name="bExclusive">
		///	Set exclusive access or not
		/// </param>
		/// <param name="objOwner">
		/// Object making exclusive access command
		/// </param>
		public virtual void ExclusivePort(bool bExclusive, object objOwner)
		{
			// Ownership is per object reference; taking it twice with the same owner succeeds.
			lock(this)	//mutex processing
			{
				//Whether the Parameter check or not
				if (objOwner == null)
				{
					throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
				}

				//Initialized confirmation of ${BasePortIO} instance.
				CheckPortOpen();

				if (bExclusive == true)
				{
					if (m_objExclusiveObject == null)
					{
						m_objExclusiveObject = objOwner;
					}
					else
					{
						if (m_objExclusiveObject != objOwner)
						{
							throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"Failed the acquisition of the specified exclusive control right.");
						}
					}
				}
				else
				{
					// Releasing when no one owns the port succeeds silently.
					if (m_objExclusiveObject != null)
					{
						if (m_objExclusiveObject == objOwner)
						{
							m_objExclusiveObject = null;
						}
						else
						{
							throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"Failed the releasing of the specified exclusive control right.");
						}
					}
				}

			}	//End lock(this)	//mutex processing
		}

		/// <summary>
		/// Release to reserved port.
		/// </summary>
		/// <param name="objReserveObject">
		/// Reserved release object.
		/// </param>
		public virtual void DeletePortReserveObject(object objReserveObject)
		{
			// With no reservation any object, null included, is accepted and nothing changes.
			if ((m_objPortReserveObject != null) && (objReserveObject != m_objPortReserveObject))
			{
				throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"It does not agree with the object that is reserved.");
			}

			m_objPortReserveObject = null;
		}

		/// <summary>
		/// Reset communication port
		/// </summary>
		public virtual void ResetPort()
		{
			CheckPortOpen();
			m_objBasePortIO.PortReset();
		}

		/// <summary>
		/// Acquire the Power Status<p>
		/// Be called from the BasePortIO class by difference of a device
		/// </summary>
		/// <returns>
		/// Power State (POWER_ON, POW_STAND_BY, POW_OFF)
		/// </returns>
		public virtual int GetPowerStatus()
		{
			// This asks the IO object directly; the overload with no flow argument is used.
			CheckPortOpen();
			return m_objBasePortIO.CheckPowerStatus();
		}

		/// <summary>
		/// Get the latest power status from StatusProcessThread
		/// </summary>
		/// <returns>Latest power status notified by the power event</returns>
		public virtual int GetPowerStatusFromStatusProcessThread()
		{
			// Only set by the power event when a PowerEvent handler is attached; -1 until then.
			return m_iPowerStatus;
		}

		/// <summary>
		/// Get the power supply status verification etc. what it has
		/// </summary>
		/// <remarks>
		/// Registered when InitPort is done beforehand.
		/// An error for exception processing is not caused.
		/// </remarks>
		/// <returns>
		/// Power State (0:InvalidCapPowerReporting, 1:ValidCapPowerReporting)
		/// </returns>
		public virtual int GetCapPowerStatus()
		{
			// Without an IO object, or if the query fails, the invalid value is returned, never an
			// exception.
			int	iPower = (int)GetCapPowerStatusType.InvalidCapPowerReporting;
			if (m_objBasePortIO != null)
			{
				try
				{
					iPower = m_objBasePortIO.GetCapPowerStatus();
				}
				catch (CommControlException)
				{
					//Ignore CommControlException
				}
			}
			return iPower;
		}

		/// <summary>
		/// Get the communication mode of communication port.
		/// </summary>
		/// <returns>
		/// Communication mode (True:Asynchronous, False:Synchronous)
		/// </returns>
		public virtual bool GetAsyncMode()
		{
			return m_bAsyncMode;
		}

		/// <summary>
		/// Set the communication mode of communication port.
		/// </summary>
		/// <param name="bAsync">
		/// Fixed or nonsynchronous in communication mode
		/// </param>
		public virtual void SetAsyncMode(bool bAsync)
		{
			// Switching to the current mode is a no-op even when threads are missing.
			if (m_bAsyncMode == bAsync)
			{
				return;
			}
			if (bAsync == false)
			{
				if (m_objWriteThread != null && m_objReadThread != null && m_objStatusThread != null && m_objDataQueue != null)
				{
					// Going synchronous is allowed only when nothing is queued or being written,
					// so no data is lost by suspending.
					if ((m_objDataQueue.IsEmpty() == true) && (m_objWriteThread.GetWriting() == false))
					{
						m_objWriteThread.SuspendThread();
						m_objReadThread.SuspendThread();
						m_objStatusThread.SuspendThread();
					}
					else
					{
						// The mode flag is left unchanged when the switch is refused.
						throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL, "Cannot switch it to the synchronous mode.");
					}
				}
			}
			else
			{
				if (m_objWriteThread != null && m_objReadThread != null && m_objStatusThread != null)
				{
					// The write thread is resumed last, so status and read threads run before
					// queued data is sent.
					m_objStatusThread.ResumeThread();	// status check
					m_objReadThread.ResumeThread();	// read data
					m_objWriteThread.ResumeThread();	// write data
				}
			}
			// When the port is closed only the flag changes; OpenPort reads it to suspend the new
			// threads.
			m_bAsyncMode = bAsync;
		}

		/// <summary>
		/// Is it a device that there is no hardware flow control mechanism.
		/// </summary>
		/// <returns>
		/// True if the device has no hardware flow control mechanism.
		/// </returns>
		public virtual bool IsNoFlowSupport()
		{
			CheckPortOpen();
			bool bNoFlowSupport = false;
			// Any flow control other than RTS/CTS, AUTO and DTR/DSR included, counts as no flow
			// support.
			if (m_objBasePortIO.GetFlowControl() != FlowControl.COMM_FLOW_HARD_RSCTS)
			{
				bNoFlowSupport = true;
			}
			return bNoFlowSupport;
		}
		
		/// <summary>
		/// The number of counting to change in the state in which the instance is open.
		/// Getting the port by open by website open count of the state that
		/// </summary>
		/// <returns>
		/// Current number of the open port
		/// </returns>
		public virtual int GetOpenCounter()
		{
			int	nCounter;

			//If ${BasePortIO} instance has not been initialized.
			try
			{
				CheckPortIOInstance();
			}
			catch (CommControlException)
			{
				// With no IO object, 0 is returned instead of an exception.
				return 0;	// not yet OpenPort
			}

			//Confirm connection port name.
			CheckConnectedPortName();

			nCounter = 0;

			//To maintain a total of open by port name
			lock (g_mapPortName)
			{
				if (g_mapPortName.ContainsKey(m_strConnectedPortName))
				{
					nCounter= (int)g_mapPortName[m_strConnectedPortName];
				}
			}

			// This is the total over all instances on the port name, not m_iOpenCounter.
			return	nCounter; // counter for all instance connecting current port
		}

		/// <summary>
		/// Get the connected port name.
		/// </summary>
		/// <returns>
		/// Current connected port name
		/// </returns>
		public virtual string GetConnectedPortName()
		{
			CheckPortOpen();

			return	m_objBasePortIO.GetPortName();
		}

		/// <summary>
		/// Check connection port name. When the port name is changed,port counter tab is changed. BY0029, BY0037
		/// </summary>
		protected internal virtual void CheckConnectedPortName()
		{
			// The counter of the old name moves to the new name, so totals follow a port whose
			// reported name changed.
			int	nCounter = 0;
			string strPortName = "";

			try
			{
				//Port open confirmation
				CheckPortOpen();

				//Get port name
				strPortName = m_objBasePortIO.GetPortName();
			}
			catch (CommControlException)
			{
				// A closed or uninitialized port leaves the saved name unchanged.
				return;
			}

			//Null confirmation of port name
			if ((strPortName == null) || (strPortName.Length == 0))
			{
				return;	// It cannot generally arrive
			}

			//Port name has not been changed yet(except IMAGE)
			if (strPortName.Equals(m_strConnectedPortName)==false)
			{
				//The port name has been changed
				lock (g_mapPortName)
				{
					//Delete an old port name
					if (g_mapPortName.ContainsKey(m_strConnectedPortName))
					{
						nCounter= (int)g_mapPortName[m_strConnectedPortName];
						g_mapPortName.Remove(m_strConnectedPortName);
					}

					//Memory new port name
					m_strConnectedPortName = strPortName;
					// If the old name had no entry the new name starts at 0; an existing entry for
					// the new name is overwritten.
					g_mapPortName[m_strConnectedPortName] = nCounter;
				}
			}
		}

		/// <summary>
		///  Use to original I/O function
		/// </summary>
		/// <param name="cis">
		///  After per element change, calling down lower rank class y original I/O function
		/// </param>
		public virtual void IoControl(CommonIOStruct cis)
		{
			if (cis == null)
			{
				throw new CommControlException(CommControlException.COMM_ERR_BADPARAM);
			}

			CheckPortOpen();
			m_objBasePortIO.PortIoControl(cis);	//Do I/O control
		}

		/// <summary>
		/// Gets the port initialize structure.BY0044
		/// </summary>
		/// <returns>The port init structure.</returns>
		public virtual PortInitStruct GetPortInitStruct()
		{
			return m_objPortInitStruct;
		}
		/// <summary>
		/// Represents the method that will handle the FireEvents event of a 
		/// ${PortControlFactoryBase} object.
		/// </summary>
		/// <param name="iEventType">
		/// Generated event type
		/// </param>
		/// <param name="e">
		/// A CommDataEvent---Generated event information
		/// </param>
		/// <returns>
		/// False if a power event has no handler, otherwise true.
		/// </returns>
		public virtual bool FireEvents(int iEventType, EventArgs e)
		{
			// A null argument is ignored and treated as success.
			if (e == null)
			{
				return true; // does not arrive not
			}

			switch (iEventType)
			{
				case (int)CommEventType.COMM_TYPE_DATA:
					// Data and port events go to every handler; send events go only to the one
					// whose target is the sender.
					if (DataEvent != null)
					{
						DataEvent((CommDataEvent)e);
					}
					break;
				case (int)CommEventType.COMM_TYPE_SEND:
					if (SendEvent != null)
					{
						// Only the first handler whose Target is the sender is invoked, so a
						// sender gets its own send event once.
						Delegate[] delegates = SendEvent.GetInvocationList();
						CommSendEvent cse = (CommSendEvent)e;

						for (int i = 0; i < delegates.Length; i++)
						{
							//Is qualified for the event handler to the specified(Specify instance)?
							if (delegates[i].Target == cse.GetSender())
							{
								object[] args = new object[1];
								args[0] = (CommSendEvent)e;
								// DynamicInvoke wraps handler exceptions in
								// TargetInvocationException.
								delegates[i].DynamicInvoke(args); //Fire!!
								args = null;
								break;
							}
						}
					}
					break;
				case (int)CommEventType.COMM_TYPE_PORT:
					if(PortEvent != null)
					{
						PortEvent((CommPortEvent)e);
					}
					break;
				case (int)CommEventType.COMM_TYPE_POWER:
					if(PowerEvent != null)
					{
						// The status is saved only when a handler exists; CheckFlowControl reads
						// it while waiting.
						m_iPowerStatus = ((CommPowerEvent)e).GetPower();
						PowerEvent((CommPowerEvent)e);
					}
					else
					{
						//Have no event, error return
						return	false;
					}
					// Unknown event types fall through and return true.
					break;
			}
			return true;
		}

		//======================================================
		//
		//					internal parameters 
		//
		//======================================================
		/// <summary>
		/// occurrence of a communication data event
		/// </summary>
		public event CommDataOccurred		DataEvent;		// occurrence of a communication data event
		/// <summary>
		/// occurrence of a communication power event
		/// </summary>
		public event CommPowerOccurred		PowerEvent;		// occurrence of a communication power event
		/// <summary>
		/// occurrence of a communication port event
		/// </summary>
		public event CommPortOccurred		PortEvent; 		// occurrence of a communication port event
		/// <summary>
		/// occurrence of a communication send event
		/// </summary>
		public event CommSendOccurred		SendEvent;		// occurrence of a communication send event

		//======================================================
		//
		//                     Internal API	
		//
		//======================================================
		/// <summary>
		/// ${PortControl} having specified ${PortInitStruct} in the set confirmation<p>
		/// I will do a mutex if it considers it multiplication processing
		/// </summary>
		/// <param name="objCheckPort">
		/// Object that attempt confirmation
		/// </param>
		protected virtual void CheckExclusivePort(object objCheckPort)
		{
			// With no owner any caller passes.
			if (this.m_objExclusiveObject == null)
			{
				return;
			}

			//External instance owns the exclusive right right now
			//Whether specified ${BasePortControl} instance has it or not
			if (this.m_objExclusiveObject != objCheckPort)
			{
				throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"The other object has the exclusive control right.");
			}
		}

		/// <summary>
		///  Factor of value of flow described in ${InitStruct} at the time of Init check confirmation<p>
		///  If specified ${BasePortIO} class does not support it 
		/// It returns the default value specified in ${InitStruct} And value 
		/// of argument if there is a parameter error, the exception
		/// </summary>
		/// <param name="iFlow">
		/// that you want to check flow
		/// </param>
		/// <returns>
		/// Call class Initialized confirmation
		/// </returns>
		protected virtual int CheckFlowControl(int iFlow)
		{
			// AUTO skips the power check; it is settled at SetFlowType time.
			if (iFlow == FlowControl.COMM_FLOW_AUTO)
			{
				return iFlow;
			}

			// A local lock object serves only as a timed sleep with Monitor.Wait; nothing pulses
			// it.
			object				objCheckLock = new object();
			int					iPower = 0;
			long				iTimeout = 0;
			long				iPast = 0;
			int					iOfflineTimeout = 0;

			//Current communication port state check
			try
			{
				iPower = m_objBasePortIO.CheckPowerStatus(iFlow);
			}
			catch (CommControlException ce)
			{
				throw ce;
			}

			switch (iPower)
			{
				//Power state unknown
				case (int)PortPowerType.POW_UNKNOWN:
					return iFlow;

				//Success to confirm communication port power
				case (int)PortPowerType.POW_ON:
					return iFlow; //Power is supplied in the connector 
				
				//Printer is in stand-by
				case (int)PortPowerType.POW_STAND_BY:
					// Standby fails at once instead of waiting.
					throw new CommControlException(CommControlException.COMM_ERR_POWER_STANDBY);
	
				//Communication port power off
				case (int)PortPowerType.POW_OFF:
					// Only power off goes on to the wait loop below; other unlisted values do too.
					break; //Communication port power off 
			}

			iOfflineTimeout = m_objPortInitStruct.GetQueuingOfflineTimeout();

			//Flow No, not supported device  - IsNoFlowSupport() == true
			//Queuing isn't done until power off time.
			if ((iFlow == FlowControl.COMM_FLOW_OFF) && (IsNoFlowSupport() == true))
			{
				// With no flow support and flow off, the data goes out without waiting for power.
				return	iFlow;
			}

			//Wait until the power is on or the offline timeout elapses
			for (iTimeout = 0; iTimeout <= iOfflineTimeout; )
			{
				//Current communication port state check
				try
				{
					//Since power-standby is dealt with interruption processing by the application, it throws it apart
					if (m_iPowerStatus == (int) PortPowerType.POW_STAND_BY)	//Save of the previous condition	
					{
						// A standby recorded by the power event ends the wait at once.
						throw new CommControlException(CommControlException.COMM_ERR_POWER_OFF);
					}
					if (m_objBasePortIO.CheckPowerStatus(iFlow) == (int)PortPowerType.POW_ON)// does not become Stand by
					{
						return iFlow; //flow control does formal printing 
					}
				}
				catch (CommControlException ce)
				{
					throw ce;
				}

				// Wait 50 milliseconds
				try
				{
					lock (objCheckLock)	// restriction of lock range
					{
						// Waits up to 50 ms; the loop counts 50 per turn rather than measuring
						// time, so the real wait can run longer.
						System.Threading.Monitor.Wait(objCheckLock, 50);
					}
				}
				catch (ThreadInterruptedException)
				{	// Not arrive ordinarily.
				}
				// Example: an offline timeout of 1000 gives 21 checks, at 0 through 1000, before
				// the error.
				iTimeout += 50;
			}
			throw new CommControlException(CommControlException.COMM_ERR_POWER_OFF);	//Queuing STOP timeout
		}

		/// <summary>
		///  Object inspection <p>
		///  If NULL, It throws COMM_ERR_NOTINITIALIZED. 
		/// </summary>
		protected virtual void CheckPortIOInstance()
		{
			//Initialization confirmation of ${BasePortIO} instance.
			if (m_objBasePortIO == null)
			{
				throw new CommControlException(CommControlException.COMM_ERR_NOT_INITIALIZED);
			}
		}

		/// <summary>
		/// Port maintenance confirmation.<p>
		/// It throws COMM_ERR_OFFLINE while it closes it
		/// </summary>
		protected virtual void CheckPortOpen()
		{
			CheckPortIOInstance();	// ${BasePortIO} (check whether this instance exists not)
			
			//Is the port open?
			if (m_objBasePortIO.IsPortOpen() == false)
			{
				throw new CommControlException(CommControlException.COMM_ERR_OFFLINE);
			}
			//The port is open.
		}

		/// <summary>
		/// Confirmation of communication mode.<p>
		/// It exchanges an exception if there is no coincidence
		/// </summary>

		protected void CheckAsyncMode(bool bAsyncMode)
		{
			if (bAsyncMode != this.m_bAsyncMode)
			{
				throw new CommControlException(CommControlException.COMM_ERR_ILLEGAL,"Communication mode is illegal.");
			}
		}

		/// <summary>
		/// Thread initialization(necessary Init is set up for Write, Read, Status)
		/// </summary>
		/// <param name="objPortProcessThread">
		/// Initialization thread
		/// </param>
		protected virtual void InitializeThread(PortProcessThread objPortProcessThread)
		{
			//Set thread instance
			objPortProcessThread.SetEventSource(this);
			// Each thread gets the same IO object and init structure as this instance, and sends
			// events back through FireEvents.
			objPortProcessThread.SetPortIO(m_objBasePortIO);
			// Handlers are added on each open; the threads are dropped at close, so handlers do
			// not pile up on one thread.
			objPortProcessThread.FireEvents += new FireEvents(this.FireEvents);
			objPortProcessThread.SetPortInitStruct(m_objPortInitStruct);
		}

		/// <summary>
		/// Checks the power status of printer.
		/// </summary>
		/// <returns>
		/// PH device initialize running returns false.
		/// Parameter for main routine of DB, PC, SWITCH run returns true.</returns>
		public virtual bool CheckPortInitialize()
		{
			bool		bPHInitializing = false;

			//If specified ${BasePortIO} class is not a parameter PortHandler, processing is passed over. 
			if (!(m_objBasePortIO is PortHandlerIO))
			{
				// Non-port-handler IO objects always report as ready.
				return true;
			}

			//Current communication port state check
			CheckPortOpen();
			// A PortHandlerIO object is assumed to also be a BasePortIOForPH; otherwise this cast
			// throws.
			bPHInitializing = ((BasePortIOForPH)m_objBasePortIO).IsPHInitializeFinished();

			return bPHInitializing;
		}

		/// <summary>
		/// Is PH device doing a Dev mode?
		/// </summary>
		/// <returns>If doing then true.</returns>
		public virtual bool IsPHInitialized()
		{
			bool bIsPHInitMode = false;

			//If specified ${BasePortIO} class is not a parameter PortHandler, processing is passed over. 
			if (!(m_objBasePortIO is PortHandlerIO))
			{
				// Unlike CheckPortInitialize, this does not require the port to be open.
				return true;
			}

			//Current communication port state check
			bIsPHInitMode = ((BasePortIOForPH)m_objBasePortIO).IsPHInitialized();

			return bIsPHInitMode;
		}
	}
}
