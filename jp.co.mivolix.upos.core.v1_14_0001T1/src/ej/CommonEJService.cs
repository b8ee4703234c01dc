using System;
using System.IO;
using System.Threading;
using System.Collections;
using System.Runtime.InteropServices;
using System.Reflection;
using Microsoft.PointOfService;
using Microsoft.PointOfService.ControlBase;
using Microsoft.PointOfService.BasicServiceObjects;

using stState = jp.co.mivolix.upos.core.v1_14_0001T1.ej.state.EJState;
using ejio = jp.co.mivolix.upos.core.v1_14_0001T1.ej.io;
using ejio_file = jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.files;
using ejioparser = jp.co.mivolix.upos.core.v1_14_0001T1.ej.io.parsers;
using ejcmd = jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd;
using pio = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using pstat = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using init = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using pprop = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using upcom = jp.co.mivolix.uposcommon;
using pntr_cmd = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using pos_comm = jp.co.mivolix.pos.comm.v4_0001;
using core_util = jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using upcom_xml = jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej
{
	/// <summary>
	/// Service class of ElectronicJournal.<BR/>
	/// Base class of Service class to support EJ is taken over.
	/// </summary>
	public abstract class CommonEJService : ElectronicJournalBasic, AccessToEJService, CheckHealthCallback, upcom.util.BaseConfigProperties, Service.jp.co.mivolix.upos.BaseGetConfirmState
	{
		#region DllImport
		/// <summary>
		/// Function to acquire the file system information in Windows.
		/// </summary>
		[DllImport("Kernel32.DLL")]
		protected static extern bool GetDiskFreeSpace(
			string lpRootPathName,
			ref int lpSectorPerCluster,
			ref int lpBytesPerSector,
			ref int lpNumberOfFreeClusters,
			ref int loTotalNumberOfClusters);
		#endregion DllImport
		#region Member attribute
		/// <summary>Status information</summary>
		protected stState m_EJStateStruct;
		/// <summary>Property manager</summary>
		protected EJProperties m_EJProperties;
		/// <summary>Access class to the marker file</summary>
		protected ejio.MarkerIO m_objMarkerIO;
		/// <summary>Access class to the log file of the EJ</summary>
		protected ejio.BinaryIO m_objBinaryIO;
		/// <summary>Access class to the query logfile</summary>
		protected ejio.QueryIO m_objQueryIO;
		/// <summary>Queue to lock TransactionData of EJ log</summary>
		protected ejio.TransactionDataQueue m_TransactionQueue;
		/// <summary>Object to send EJ log data to printer</summary>
		protected LogDataPrinter m_objOutputToPrinter;
		/// <summary>Command queue of the command to be executed asynchronously</summary>
		protected ejcmd.CommandQueue m_CommandQueue;
		/// <summary>Thread to monitor the remaining amount of the EJ file</summary>
		protected ejcmd.FreeSpaceMonitorThread m_FreeSpaceMonitorThread;
		/// <summary>Thread to execute command in the command queue asynchronously</summary>
		protected ejcmd.AsyncThread m_AsyncThread;
		/// <summary>Locking objects with exclusive control of printing</summary>
		protected ejcmd.PrinterLock m_PrinterLock;
		/// <summary>Service helper object to use the upos common function</summary>
		protected CommonServiceHelper m_objServiceHelper;
		/// <summary>Service helper object to use the upos common function</summary>
		protected CommonServiceHelper m_objPrinterServiceHelper;
		/// <summary>Device information created corresponding to the storage location</summary>
		protected DriveInfo m_objDrive;
		/// <summary>Threshold value of EJ file capacity</summary>
		protected long m_lXmlNearFullSize;
		/// <summary>Maximum file size(Byte)</summary>
		protected long m_lMaxFileSize;
		/// <summary>Maximum file size of query.log(Byte)</summary>
		protected long m_lXmlMaxQuerySize;
		/// <summary>Maximum file size of marker.log(Byte)</summary>
		protected long m_lXmlMaxMarkerSize;
		/// <summary>Parser for the XML file</summary>
		protected upcom_xml.XMLParser m_objXMLParser;
		/// <summary>Device information acquired from common definition XML file</summary>
		protected upcom_xml.BaseXMLDeviceInfo m_objXMLDeviceInfo;
		/// <summary>Structure for Entry</summary>
		protected upcom.util.UPOSEntry m_objEJEntry;
		/// <summary>Output processing method</summary>
		protected int m_iXmlOutputCompleteType;
		/// <summary>Size of data to be transmitted per one should be transmitted</summary>
		protected int m_iXmlOutputBufferSize;
		/// <summary>Buffer capacity for reception(Byte)</summary>
		protected int m_iXmlAsyncProcessingSize;
		/// <summary>EJ file capacity</summary>
		protected int m_iXmlMaxFileSize;
		/// <summary>EJ file capacity information per one Cluster</summary>
		protected int m_iClusterSize = 512;
		/// <summary>Physical device name defined in XML</summary>
		protected string m_strXmlDeviceName = "";
		/// <summary>Interface type defined in XML</summary>
		protected int m_iXmlPortType;
		/// <summary>Response monitoring time at the time of the initialization(mS)</summary>
		protected int m_iXmlInitializeResponseTimeout;
		/// <summary>Initializing thread execution interval(mS)</summary>
		protected int m_iXmlInitThreadTime;
		/// <summary>Time-out to wait for the specified period of time on the completion of sending(mS)</summary>
		protected long m_lXmlTransmitTimeout;
		/// <summary>Processing at the time of transmission error</summary>
		protected int m_iXmlOutputErrorOption;
		/// <summary>Directory name that stores the EJ file</summary>
		protected string m_strXmlDirectory = "";
		/// <summary>Error count at the time of opening the port</summary>
		protected int m_iClaimErrorCount = 0;
		/// <summary>Device status management flag</summary>
		protected bool m_bInitialized = false;
		/// <summary>During execution flag of DeviceEnabled property</summary>
		protected bool m_bDuringDeviceEnabled = false;
		/// <summary>Commands execution setting flag when the printer is off line</summary>
		protected internal bool m_bOfflineCommandExecuteSetting = false;
		/// <summary>Commands execution setting flag when the printer is off line</summary>
		protected internal bool m_bOfflineCommandExecute = false;
		/// <summary>Flag of whether to validate function of crearing error</summary>
		protected bool m_bClearError = false;
		/// <summary>Confirmation target of the printer state</summary>
		protected int[] m_aiConfirmStateStations;
		/// <summary>Flag for initialization processing during instantiation</summary>
		protected bool m_bSettingStatistics = false;
		/// <summary>Power status retained inside the service</summary>
		private int m_iPreviousPowerState;
		/// <summary>Object of thread synchronization for the dummy data size setting method and response notification</summary>
		protected Object m_objbDummyDataLockObject = new Object();
		/// <summary>Dummy data size to be sent when recovering from the off line state</summary>
		protected int m_iDummyDataSize = -1;
		/// <summary>Logical device name registered in the upos.xml</summary>
		protected string m_strLogicalName = "";
		/// <summary>Compatible model name</summary>
		protected string m_strCompatibleDeviceName;
		/// <summary>Interface type name</summary>
		protected string m_strPortname = "";
		/// <summary>Class name of the analyze process class of the response</summary>
		protected string m_strXmlResAnalyzeClass = "";
		/// <summary>Assembly name of the analyze process class of the response</summary>
		protected string m_strXmlResAnalyzeClassAssem = "";
		/// <summary>Class name of the Initialize process class</summary>
		protected string m_strXmlInitClass = "";
		/// <summary>Assembly name of the Initialize process class</summary>
		protected string m_strXmlInitClassAssem = "";
		/// <summary>Class name of the input and output process class for the EJ log data</summary>
		protected string m_strXmlEJIOClass = "";
		/// <summary>Assembly name of the input and output process class for the EJ log data</summary>
		protected string m_strXmlEJIOClassAssem = "";
		/// <summary>Class name of the process class for the transmission of the data to the printer</summary>
		protected string m_strXmlOutputClass = "";
		/// <summary>Assembly name of the process class for the transmission of the data to the printer</summary>
		protected string m_strXmlOutputClassAssem = "";
		/// <summary>Class name of the process class of exception</summary>
		protected string m_strXmlExceptionClass = "";
		/// <summary>Assembly name of the process class of exception</summary>
		protected string m_strXmlExceptionClassAssem = "";
		/// <summary>Class name of the statistics information process class</summary>
		protected string m_strXmlStatisticsClass = "";
		/// <summary>Assembly name of the statistics information process class</summary>
		protected string m_strXmlStatisticsClassAssem = "";
		/// <summary>File name of the common definition XML file</summary>
		protected string m_strXmlConfigFile = "";
		/// <summary>Command setter class name of output command setting</summary>
		protected string m_strXmlCmdSetClass = "";
		/// <summary>Assembly name of the command setter class for the command creation</summary>
		protected string m_strXmlCmdSetClassAssem = "";
		/// <summary>Object to create an exception error code and a message</summary>
		protected pntr.BaseUPOSExceptionCreator m_objUPOSExceptionCreator;
		/// <summary>Instance to generate commands</summary>
		protected pntr_cmd.BaseCommandCreator m_objCommandCreator;
		/// <summary>Object for managing the printer initialization state</summary>
		protected init.BasePrinterInitialization m_objPrinterInit;
		/// <summary>Printer status information</summary>
		protected pstat.BasePrinterState m_objConfirmState;
		/// <summary>Analysis class of response from POS device</summary>
		protected pio.BasePrinterResponseAnalyzer m_objResponseAnalyzer;
		/// <summary>Structure of the port</summary>
		protected pos_comm.PortInitStruct m_objPortInitStruct;
		/// <summary>Port instance</summary>
		protected pos_comm.BasePortControl m_objPort;
		/// <summary>Entry information updated for Hydra</summary>
		protected Hashtable m_hmEntry;
		#endregion Member attribute
		/// <summary>
		/// Default constructor.<BR/>
		/// Create a Helper instance common functions.
		/// </summary>
		public CommonEJService()
		{
			// The helpers are created here rather than in Open because Open already calls
			// CreateUPOSEntry on both of them, so they must exist before the first Open.
			if (m_objServiceHelper == null)
			{
				// Two helpers keep separate statistics: this one holds the electronic journal
				// counters, and the printer helper holds the counters recorded under the printer
				// identity.
				m_objServiceHelper = new CommonServiceHelper(CommonProperties);
				m_objPrinterServiceHelper = new CommonServiceHelper(CommonProperties);
			}
		}

		/// <summary>
		/// Handlers added through the public ErrorEvent go to this private event, so FireErrorEvent
		/// can raise them before it runs its own recovery.
		/// </summary>
		protected event DeviceErrorEventHandler ServiceErrorEvent;

		/// <summary>
		/// Event used by PosControlInterface to deliver events.<BR/>
		/// Corresponding JavaPOS method : fireErrorEvent
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			// The base event is not touched here; Open subscribes FireErrorEvent to
			// base.ErrorEvent, and that handler forwards to these subscribers.
			add { ServiceErrorEvent += value; }
			remove { ServiceErrorEvent -= value; }
		}

		/// <summary>
		/// True :Enable Asynchronous processing execution<BR/>
		/// False:Disable Asynchronous processing execution
		/// </summary>
		public override bool AsyncMode
		{
			get
			{
				CheckOpen();
				return (m_EJProperties.GetAsyncMode());
			}
			set
			{
				CheckOpen();
				m_EJProperties.SetAsyncMode(value);
			}
		}

		/// <summary>
		/// True :Enable Automatic device-disable<BR/>
		/// False:Disable Automatic device-disable
		/// </summary>
		public override bool AutoDisable
		{
			get
			{
				CheckOpen();
				return (m_EJProperties.GetAutoDisable());
			}
			set
			{
				CheckOpen();
				m_EJProperties.SetAutoDisable(value);
			}
		}

		/// <summary>
		/// Capability of Putting mark in the EJ
		/// </summary>
		public override bool CapAddMarker
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapAddMarker();
			}
		}

		/// <summary>
		/// Capability of Checking firmware version compatibility
		/// </summary>
		public override bool CapCompareFirmwareVersion
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapCompareFirmwareVersion();
			}
		}

		/// <summary>
		/// Capability of Erase all contents of the EJ
		/// </summary>
		public override bool CapErasableMedium
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapErasableMedium();
			}
		}

		/// <summary>
		/// Capability of Initialize parameters that you set in EJ
		/// </summary>
		public override bool CapInitializeMedium
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapInitializeMedium();
			}
		}

		/// <summary>
		/// Capability of Setting ID of currently used medium
		/// </summary>
		public override bool CapMediumIsAvailable
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapMediumIsAvailable();
			}
		}

		/// <summary>
		/// Capability of Printing data from the EJ
		/// </summary>
		public override bool CapPrintContent
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapPrintContent();
			}
		}

		/// <summary>
		/// Capability of Print data in the EJ within the specified data range
		/// </summary>
		public override bool CapPrintContentFile
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapPrintContentFile();
			}
		}

		/// <summary>
		/// Capability of Referring to tag of the latest relative
		/// </summary>
		public override bool CapRetrieveCurrentMarker
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapRetrieveCurrentMarker();
			}
		}

		/// <summary>
		/// Capability of Reference to the tag of the relative location
		/// </summary>
		public override bool CapRetrieveMarker
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapRetrieveMarker();
			}
		}

		/// <summary>
		/// Capability of Referring to tag of absolute value based on the date and time
		/// </summary>
		public override bool CapRetrieveMarkerByDateTime
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapRetrieveMarkerByDateTime();
			}
		}

		/// <summary>
		/// Capability of Referring to the date and time of the product tag
		/// </summary>
		public override bool CapRetrieveMarkersDateTime
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapRetrieveMarkerDateTime();
			}
		}

		/// <summary>
		/// Capability of Station
		/// </summary>
		public override ElectronicJournalStations CapStation
		{
			get
			{
				CheckOpen();
				return (ElectronicJournalStations)m_EJProperties.GetCapStation();
			}
		}

		/// <summary>
		/// Capability of Statistics information
		/// </summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapStatisticsReporting();
			}
		}

		/// <summary>
		/// Capability of Enabling specified EJ log storage 
		/// </summary>
		public override bool CapStorageEnabled
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapStorageEnabled();
			}
		}

		/// <summary>
		/// Capability of Suspending print content
		/// </summary>
		public override bool CapSuspendPrintContent
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapSuspendPrintContent();
			}
		}

		/// <summary>
		/// Capability of Suspending query content
		/// </summary>
		public override bool CapSuspendQueryContent
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapSuspendQueryContent();
			}
		}

		/// <summary>
		/// Capability of Updating firmware
		/// </summary>
		public override bool CapUpdateFirmware
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapUpdateFirmware();
			}
		}

		/// <summary>
		/// Capability of Updating statistics
		/// </summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCapUpdateStatistics();
			}
		}

		/// <summary>
		/// Capability of Printing marker and marker at transaction start
		/// </summary>
		public override bool CapWatermark
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetWaterMark();
			}
		}

		/// <summary>
		/// Returning the result of health check processing
		/// </summary>
		public override string CheckHealthText
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetCheckHealthText();
			}
		}
		/// <summary>
		/// Return a billion not initialized.<BR/>
		/// When the bit of EJ of ASB does not indicate no error, you can not get the initialization parameter.<BR/>
		/// Name and device ID of the device, there is a possibility to return throws the exception are not acquired.<BR/>
		/// At this time, to call the Claim method, and then acquired again.
		/// 
		/// Throws an exception if the ASB following errors occurred.<BR/>
		///      - ASB Device offline<BR/>
		///      - ASB Cover open
		/// </summary>
		protected void CheckInitialized()
		{
			// Once NotifyInitComplete has set the flag, the check is skipped completely.
			if (!m_bInitialized)
			{
				int iLastASB = m_objPrinterInit.GetLastASB();
				int iLastInkASB = m_objPrinterInit.GetLastInkASB();

				// A last status of zero on both the main and the ink channel counts as no error,
				// so an uninitialized device with clean status is still let through.
				if (iLastASB != 0 || iLastInkASB != 0)
				{
					try
					{
						// CheckDetailsOfASB turns a specific status such as offline or cover open
						// into a PrinterStateException; those become the matching UPOS exception.
						m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
					}
					catch (pstat.PrinterStateException e)
					{
						throw CreateUPOSException(e);
					}

					// If the status holds bits that CheckDetailsOfASB does not turn into an
					// exception, the caller still gets a generic failure.
					throw new Microsoft.PointOfService.PosControlException("It is not initialized.", Microsoft.PointOfService.ErrorCode.Failure);
				}
			}
		}

		/// <summary>
		/// True :Enable the device<BR/>
		/// False:Disable the device
		/// </summary>
		public override bool DeviceEnabled
		{
			get
			{
				CheckOpen();
				return base.DeviceEnabled;
			}
			set
			{
				// Enabling and disabling share the instance lock with the other public methods, so
				// a print or erase call cannot see a half-enabled device.
				lock (this)
				{

					CheckOpenClaim();

					// Setting the same value again does nothing, so repeated enables do not
					// restart initialization or the monitor thread.
					if (base.DeviceEnabled == value)
					{
						return;
					}
					if (m_objPrinterInit != null)
					{
						// The init object is given the current service on every change, because
						// Claim can create it again through the factory.
						m_objPrinterInit.Set_service(this);
					}
					if (value == true)
					{
						// The base flag is raised before the work below, because helpers such as
						// UpdateState(StateEvent) and FireFlagWhenIdleEvent ignore events while
						// the base reports disabled.
						base.DeviceEnabled = value;
						// The last reported power state is reset to zero, so the first power
						// report after enabling always differs from it and is queued.
						m_iPreviousPowerState = 0;

						try
						{
							// Any failure to create the storage directory is swallowed here; the
							// IO objects below and later calls report the real problem.
							if (Directory.Exists(m_strXmlDirectory) == false)
							{
								Directory.CreateDirectory(m_strXmlDirectory);
							}
						}
						catch (Exception)
						{
						}

						try
						{
							// The file objects are created only once per claim. Release closes
							// their files, and Close nulls them, so the next enable after Close
							// builds them again.
							if (m_objBinaryIO == null)
							{
								m_objBinaryIO = new ejio.BinaryIO(this);
								m_objBinaryIO.LoadFile();
							}
						}
						catch (Exception e)
						{
							// Load errors are read and then dropped on purpose. Enabling still
							// goes ahead, and StorageEnabled, AddMarker, PrintContent and
							// QueryContent try LoadFile again while GetIsLoaded is false.
							if (e is EJException)
							{
								((EJException)e).GetErrorCode();
							}

						}

						try
						{
							if (m_objMarkerIO == null)
							{
								m_objMarkerIO = new ejio.MarkerIO(this);
								m_objMarkerIO.LoadMarkerContents();
							}
						}
						catch (Exception e)
						{
							if (e is EJException)
							{
								((EJException)e).GetErrorCode();
							}

						}

						try
						{
							// This marks an enable in progress. NotifyInitComplete sends the idle
							// event and the status refresh only while it is true, and clears it at
							// the end.
							m_bDuringDeviceEnabled = true;
							if (m_bInitialized == false)
							{
								// Each device initialization uses the next reset counter. The
								// response analyzer gets the same number, so responses from an
								// earlier reset can be told apart.
								int iCounter = m_objPrinterInit.GetResetCounter();
								iCounter++;
								m_objResponseAnalyzer.SetPowerCounter(iCounter);
								m_objPrinterInit.InitializeDevice(iCounter);
								// The code treats a progress value of 2 as already complete for
								// this counter; any other value starts the statistics and state
								// initialization tracking.
								if (m_objPrinterInit.CheckInitializeProgress(iCounter) != 2)
								{
									m_objServiceHelper.NotifyInitialization(true, iCounter);
									m_objConfirmState.StartInitialize(iCounter);
								}
								// The current status is pushed to UpdateState once, so PowerState
								// is right without waiting for the next change.
								m_objConfirmState.NotifyStatusUpdate(new pstat.UpdateState(UpdateState));
							}
							else
							{
								// When the device is already initialized, NotifyInitComplete will
								// not run again, so the idle event and status refresh are done
								// here instead.
								FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
								m_objConfirmState.NotifyStatusUpdate(new pstat.UpdateState(UpdateState));
							}

							// StartFreeSpaceMonitor throws EJException 19 if a previous monitor is
							// still alive. That lands in the catch below and undoes the enable.
							StartFreeSpaceMonitor();

							base.DeviceEnabled = true;
							// The async worker is started only when it is not suspended. A
							// suspended worker is woken by OutputResume after the try block
							// instead.
							if (m_AsyncThread.IsSuspend() == false)
							{
								m_AsyncThread.Start();
							}
						}
						catch (Exception e)
						{
							// The recursive disable runs the else branch with the lock already
							// held, since Monitor locks can be re-entered. It stops the monitor,
							// turns storage off and suspends output before the original exception
							// is rethrown.
							DeviceEnabled = false;
							throw e;
						}
						// This is reached only when enabling succeeded; jobs queued or suspended
						// while disabled start to run again.
						m_AsyncThread.OutputResume();
					}
					else
					{
						// The monitor is stopped first, so no near-full notification can arrive
						// while the rest of the teardown runs.
						StopFreeSpaceMonitor();

						// StorageEnabled still passes its open/claim/enable check at this point,
						// because base.DeviceEnabled is only cleared at the end of this setter.
						if (StorageEnabled == true)
						{
							StorageEnabled = false;
						}

						if (m_EJProperties != null)
						{
							// Power state goes back to Unknown while disabled.
							// UpdateState(StateEvent) ignores events until the next enable, so it
							// stays Unknown until then.
							m_EJProperties.SetPowerState((int)Microsoft.PointOfService.PowerState.Unknown);
						}

						// Some printer errors are cleared here, so a later enable does not start
						// from an error that only the service can clear.
						ReleaseRecoverError();

						// Suspend further print job
						m_AsyncThread.OutputSuspend();
					}

					// This final assignment also runs after a successful enable, where it only
					// repeats the value already set.
					base.DeviceEnabled = value;
				}
			}
		}

		/// <summary>
		/// Release the exclusive access rights<BR/>
		/// 
		/// Throws an exception if other application has acquired the control.<BR/>
		///      - ASB Other application has acquired the control<BR/>
		/// </summary>
		public override void Release()
		{
			// Release must undo everything Claim and enable set up, in the reverse order.
			// Disabling comes first, so the monitor and storage stop before the files and threads
			// go away.
			lock (this)
			{
				CheckOpen();

				if (!Claimed)
				{
					throw new Microsoft.PointOfService.PosControlException("The exclusive access right had not been acquired.", Microsoft.PointOfService.ErrorCode.Illegal, 0);
				}

				if (DeviceEnabled == true)
				{
					DeviceEnabled = false;
				}

				// The properties lose their reference to the shared printer lock, so they cannot
				// test it after this claim is gone.
				m_EJProperties.SetPrinterLockObject(null);
				if (m_AsyncThread != null)
				{
					// The current job is paused before its files are closed underneath it.
					m_AsyncThread.PauseCurrentJob();
				}

				// Close errors are ignored, so one broken file cannot stop the rest of the
				// release.
				try
				{
					if (m_objBinaryIO != null)
					{
						m_objBinaryIO.CloseCurrentFile();
					}
					if (m_objQueryIO != null)
					{
						m_objQueryIO.CloseCurrentFile();
					}
					if (m_objMarkerIO != null)
					{
						m_objMarkerIO.CloseCurrentFile();
					}
				}
				catch
				{
				}

				if (m_AsyncThread != null)
				{
					// Queued commands are dropped before the thread stops, so nothing left in the
					// queue runs against a closed port.
					m_AsyncThread.ClearAll();

					m_AsyncThread.StopThread();
				}

				// Every lock count this service still holds on the shared printer lock is
				// released, so another user of the same port is not blocked by jobs that will
				// never finish.
				while (m_PrinterLock.TestLock(this) == 1)
				{
					m_PrinterLock.DecrementLockCount(this);
				}

				if (m_objResponseAnalyzer != null)
				{
					// New delegates over the same method are accepted here, because delegate
					// equality compares the target and the method, not the instance.
					m_objResponseAnalyzer.RemovePrinterResponseListener(new pio.NotifyPrinterResponse(NotifyPrinterResponse));
				}
				if (m_objConfirmState != null)
				{
					m_objConfirmState.RemoveStateListener(new pstat.UpdateState(UpdateState));
				}
				if (m_objPrinterInit != null)
				{
					m_objPrinterInit.RemovePrinterInitializeListener(new init.NotifyInitComplete(NotifyInitComplete));
				}
				if (m_objPrinterServiceHelper != null)
				{
					// Statistics are saved before the statistics instances are deleted; the
					// reverse order would lose the counts of this claim.
					m_objPrinterServiceHelper.SaveStatisticsData(true);
					m_objPrinterServiceHelper.DeleteStatisticsInstance();
				}
				if (m_objServiceHelper != null)
				{
					m_objServiceHelper.SaveStatisticsData(true);
					m_objServiceHelper.DeleteStatisticsInstance();
				}
				if (m_objOutputToPrinter != null)
				{
					// The printer output object drops its links to this service before the factory
					// deletes it, in case another holder still uses it.
					m_objOutputToPrinter.SetEJRelatedInstances(null, null);
					m_objOutputToPrinter.SetConfirmState(null);
					pio.OutputToPrinterFactory.DeleteInstance(m_objPort);
				}
				if (m_objPrinterInit != null)
				{
					init.PrinterInitializeFactory.DeleteInstance(m_objPort);
				}

				// Initialization state belongs to the printer objects deleted here, so the next
				// claim and enable must initialize again.
				m_bInitialized = false;

				if (m_objResponseAnalyzer != null)
				{
					pio.ResponseAnalyzerFactory.DeleteInstance(m_objPort);
				}
				if (m_objConfirmState != null)
				{
					pstat.PrinterStateFactory.DeleteInstance(m_objConfirmState);
				}

				// The port is closed last, after every object that could still send or receive on
				// it has been detached.
				ClosePort();
				base.Release();
			}
		}

		/// <summary>
		/// Close port
		/// </summary>
		protected virtual void ClosePort()
		{
			try
			{
				// Close and unreserve are tried one after the other, and communication errors are
				// swallowed, so a port that is already gone does not block Release.
				m_objPort.ClosePort();
			}
			catch (pos_comm.CommControlException)
			{
			}
			try
			{
				m_objPort.DeletePortReserveObject(this);
			}
			catch (pos_comm.CommControlException)
			{
			}
		}

		/// <summary>
		/// True :Turn on a state change WhenIdle event<BR/>
		/// False:Turn off a status change WhenIdle event
		/// </summary>
		public override bool FlagWhenIdle
		{
			get
			{
				CheckOpen();
				return (m_EJProperties.GetFlagWhenIdle());
			}
			set
			{
				CheckOpen();
				// The idle event is considered only when the flag actually changes.
				if (FlagWhenIdle == value)
				{
					return;
				}

				m_EJProperties.SetFlagWhenIdle(value);
				// If the device is already idle and enabled, the event is queued at once and the
				// flag is cleared again.
				FireFlagWhenIdleEvent(value);
			}
		}


		/// <summary>
		/// Remaining capacity in the storage area<BR/>
		/// Unit : Byte
		/// </summary>
		public override decimal MediumFreeSpace
		{
			get
			{
				decimal MediumFreeSpace;

				CheckOpen();
				// Medium values are reported only while enabled; when disabled, or when the drive
				// is gone, they read as 0 or an empty string instead of throwing.
				if (DeviceEnabled)
				{

					try
					{
						MediumFreeSpace = m_EJProperties.GetMediumFreeSpace();
					}
					catch (DriveNotFoundException)
					{
						MediumFreeSpace = 0;
					}
					return MediumFreeSpace;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// ID of currently used medium.
		/// </summary>
		public override string MediumId
		{
			get
			{
				string MediumID;
				CheckOpen();
				if (DeviceEnabled)
				{

					try
					{
						MediumID = m_EJProperties.GetMediumID();
					}
					catch (DriveNotFoundException)
					{
						MediumID = "";
					}
					return MediumID;
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Becomes true if AddMarker valid and valid for the counter is not attached<BR/>
		/// False otherwise
		/// </summary>
		public override bool MediumIsAvailable
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetMediumIsAvailable();
			}
		}

		/// <summary>
		/// Capacity of storage area<BR/>
		/// Unit : Byte
		/// </summary>
		public override decimal MediumSize
		{
			get
			{
				decimal MediumSize;
				CheckOpen();
				if (DeviceEnabled)
				{

					try
					{
						MediumSize = m_EJProperties.GetMediumSize();
					}
					catch (DriveNotFoundException)
					{
						MediumSize = 0;
					}
					return MediumSize;

				}
				else
				{
					return 0;
				}
			}
		}


		/// <summary>
		/// ID number of process
		/// </summary>
		public override int OutputId
		{
			get
			{
				CheckOpen();
				return (m_EJProperties.GetOutputID());
			}
		}


		/// <summary>
		/// Notification type<BR/>
		/// Corresponding JavaPOS method :powerNotify
		/// </summary>
		public override PowerNotification PowerNotify
		{
			get
			{
				return base.PowerNotify;
			}
			set
			{
				// The base is set first, so the PowerNotify value read in UpdateState(StateEvent)
				// matches what the properties store.
				base.PowerNotify = value;
				m_EJProperties.SetPowerNotify((int)value);
			}
		}


		/// <summary>
		/// Power state<BR/>
		/// Corresponding JavaPOS method :powerState
		/// </summary>
		public override PowerState PowerState
		{
			get
			{
				CheckOpen();
				return (PowerState)m_EJProperties.GetPowerState();
			}
		}


		/// <summary>
		/// EJ station<BR/>
		/// Corresponding JavaPOS method :station
		/// </summary>
		public override ElectronicJournalStations Station
		{
			get
			{
				CheckOpen();
				return (ElectronicJournalStations)m_EJProperties.GetStation();
			}
			set
			{
				CheckOpen();
				m_EJProperties.SetStation((int)value);
			}
		}

		/// <summary>
		/// True :Storage EJ log<BR/>
		/// False:Do not store EJ log
		/// </summary>
		public override bool StorageEnabled
		{
			get
			{
				// StorageEnabled requires open, claimed and enabled even for reading, unlike most
				// other properties, which only need open.
				CheckOpenClaimEnable();
				return m_EJProperties.GetStorageEnabled();
			}
			set
			{
				CheckOpenClaimEnable();
				// When storage is turned off, the printer output gets a null queue, so printed
				// data stops being copied into the journal.
				if (!value)
				{
					m_objOutputToPrinter.SetEJRelatedInstances(this, null);
				}
				else
				{
					// When storage is already on, turning it on again skips the file loading and
					// the queue hand-over.
					if (m_EJProperties.GetStorageEnabled() != true)
					{
						try
						{
							// The files may have failed to load during enable. They are loaded
							// here, before the transaction queue is attached, so no transaction is
							// captured without a file to write it to.
							if (m_objBinaryIO.GetIsLoaded() != true)
							{
								m_objBinaryIO.LoadFile();
							}

							if (m_objMarkerIO.GetIsLoaded() != true)
							{
								m_objMarkerIO.LoadMarkerContents();
							}
						}
						catch (EJException e)
						{
							// On a load failure the queue is detached first, then the error is
							// thrown. The queue and the property flags below are not changed, so
							// storage stays off.
							m_objOutputToPrinter.SetEJRelatedInstances(this, null);
							AnalyzeAndThrowEJException(e);
							return;
						}

						m_objOutputToPrinter.SetEJRelatedInstances(this, m_TransactionQueue);
					}
				}
				// The transaction queue and the property are always updated together, so the two
				// flags cannot disagree.
				m_TransactionQueue.SetStorageEnable(value);
				m_EJProperties.SetStorageEnabled(value);
			}
		}
		/// <summary>
		/// True :In progress processing from the suspend print content<BR/>
		/// False:Does not suspend print cont Ents
		/// </summary>
		public override bool Suspended
		{
			get
			{
				CheckOpen();
				return m_EJProperties.GetSuspended();
			}
		}
		/// <summary>
		/// Step of whether to print the tag<BR/>
		/// True :print<BR/>
		/// False:No print
		/// </summary>
		public override bool Watermark
		{
			get
			{
				CheckOpen();
				// CapWatermark is false (set by InitializeCapProperties), so both accessors always
				// throw while that capability is off.
				if (!CapWatermark)
				{
					throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
				}
				return m_EJProperties.GetWaterMark();
			}
			set
			{
				CheckOpen();
				if (!CapWatermark)
				{
					throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
				}

				m_EJProperties.SetWaterMark(value);
			}
		}

		/// <summary>
		/// Method to put a tag in the EJ<BR/>
		/// If AddMarker method is called, put a marker within the EJ.<BR/>
		/// When calling the marker addition methods in Async mode, printing is not stored in file immediately, but stored after pritning.
		/// </summary>
		/// <param name="strText">Present text information that corresponds to the tag</param>
		public override void AddMarker(string strText)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				// CheckState lets the call through only when idle, or busy with nothing in the
				// journal states; it throws in the Error state.
				CheckState();

				try
				{
					// AddMarker works even when storage is disabled, so it loads the journal and
					// marker files on demand.
					if (m_objBinaryIO.GetIsLoaded() != true)
					{
						m_objBinaryIO.LoadFile();
					}

					if (m_objMarkerIO.GetIsLoaded() != true)
					{
						m_objMarkerIO.LoadMarkerContents();
					}
				}
				catch (Exception e)
				{
					AnalyzeAndThrowEJException(e);
					return;
				}

				try
				{
					// The marker text is validated before any position is read, so a rejected
					// marker writes nothing.
					m_objMarkerIO.CheckMarker(strText, false);

					// The marker points at the end of the last transaction written. Print and
					// query ranges that start at this marker therefore begin after everything
					// stored so far.
					long lFilePosition = m_objBinaryIO.GetAbsoluteLastTransaction();
					int iLogNumber = m_objBinaryIO.GetAbsoluteLastLog();

					m_objMarkerIO.AddMarkerContent(strText, iLogNumber, lFilePosition);
					// This marks that a new transaction starts, so the next stored data comes
					// after the marker.
					m_EJStateStruct.SetIsTransactionStart(true);
				}
				catch (Exception e)
				{
					AnalyzeAndThrowEJException(e);
				}
			}
		}

		/// <summary>
		/// Method to stop the suspended print processing<BR/>
		/// If suspended by the "suspend print content" to call the CancelPrintContent method, and then the print contents<BR/>
		/// If you set 0, interrupt prints whole.<BR/>
		/// If you set only the processing in the middle of 1 or later execution.
		/// </summary>
		public override void CancelPrintContent()
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				// Canceling is allowed only while a print is suspended; otherwise it is Illegal
				// with extended code 1005.
				if (false == m_EJProperties.GetSuspended())
				{
					throw new Microsoft.PointOfService.PosControlException("Print Content Process is not suspended", Microsoft.PointOfService.ErrorCode.Illegal, 1005);
				}

				// ClearOutput drops the queued output and clears Suspended. The print-from-file
				// state is then forced back to idle, so CheckState no longer reports busy
				// printing.
				ClearOutput();
				m_EJProperties.GetStateStruct().SetPrintingFromFileState(stState.EJ_IDLE);
				UpdateState();
				m_EJProperties.SetSuspended(false);
				// The worker thread is released after the state is reset, so it does not pick up
				// the canceled print again.
				m_AsyncThread.ContinueCurrentJob();
			}
		}

		/// <summary>
		/// Method to stop the suspended Content access processing<BR/>
		/// If suspended by the "suspend query content" to call the CancelQueryContent method, and then the contents access<BR/>
		/// If you set 0, interrupt access whole.<BR/>
		/// If you set only the processing in the middle of 1 or later execution.
		/// </summary>
		public override void CancelQueryContent()
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Execute the health check<BR/>
		/// Level that you specify, if supported, return value is set in CheckHealthText, you can also execute the check processing.<BR/>
		/// The CheckHealthText remains until the next time you run the CheckHealth method in the case of Level that you specify in an unsupported level.
		/// </summary>
		/// <param name="level">Level that you run the diagnostic process<BR/>
		///    - Internal check    (POS_CH_INTERNAL)<BR/>
		///    - External inspection (POS_CH_EXTERNAL)<BR/>
		///    - The inspection of the dialog (POS_CH_INTERACTIVE)</param>
		/// <returns>Result of the check health<BR/>
		/// Never empty string, but will be stored separately specified item at least one<BR/>
		///    - ResultCode:result of the check health</returns>
		public override string CheckHealth(HealthCheckLevel level)
		{
			CheckOpenClaimEnable();

			// Any level that has none of the low three bits set is rejected before the device
			// state is looked at.
			if ((7 & (int)level) == 0)
			{
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}

			// Busy and Error are checked after the level, so an unsupported level wins over a busy
			// device.
			if (State == Microsoft.PointOfService.ControlState.Busy)
			{
				throw new Microsoft.PointOfService.PosControlException("The device is busy.", Microsoft.PointOfService.ErrorCode.Busy, 0);
			}

			if (State == Microsoft.PointOfService.ControlState.Error)
			{
				throw new Microsoft.PointOfService.PosControlException("Device is in Error State", Microsoft.PointOfService.ErrorCode.Illegal, 0);
			}

			try
			{
				m_objServiceHelper.CheckHealth((int)level, this, this, this);
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				throw e;
			}
			finally
			{
				m_EJProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
			}
			return m_EJProperties.GetCheckHealthText();
		}

		/// <summary>
		/// Method to erase the output queue<BR/>
		/// Clear the SendData ED but has entered, when suspended, process, the deleted EDs are suspended<BR/>
		/// If resume the device, suspended process is restarted.
		/// </summary>
		protected override void ClearOutputImpl()
		{
			// Pending transaction data is dropped only when the current job is the binary write;
			// otherwise it stays queued for storage.
			if (m_AsyncThread.GetCurrentRunner() is ejcmd.BinaryFileWriteRunner)
			{
				m_TransactionQueue.Clear();
			}

			if (m_objQueryIO != null)
			{
				// The query file is closed first, so a cleared PrintContentFile or QueryContent
				// does not keep the file open.
				try
				{
					this.m_objQueryIO.CloseCurrentFile();
				}
				catch
				{
				}
			}

			int iClearCount = 0;
			iClearCount = m_AsyncThread.ClearAllOutputs();

			// ClearAllOutputs returns how many jobs were dropped. One printer-lock count is
			// released per dropped job, matching the increment each job made when it was queued.
			for (int i = 0; i < iClearCount; i++)
			{
				if (m_PrinterLock.TestLock(this) == 1)
				{
					m_PrinterLock.DecrementLockCount(this);
				}
			}

			m_EJProperties.SetSuspended(false);

			// The recovery command goes only to an enabled device; sending through a disabled
			// service is not attempted.
			if (base.DeviceEnabled == true)
			{
				RecoverError();
			}
			base.ClearOutputImpl();

			// The worker is let go again after the queue is empty, so it does not stay blocked in
			// a suspended job.
			m_AsyncThread.ContinueCurrentJob();
		}

		/// <summary>
		/// Method to erase the input queue<BR/>
		/// Clear the ReceiveData ED but has entered<BR/>
		/// Is not used. Please make sure you return always success.
		/// </summary>
		protected override void ClearInputImpl()
		{
			int iClearCount = 0;
			iClearCount = m_AsyncThread.ClearAllInputs();

			// Each dropped input job held one printer-lock count, the same as in ClearOutputImpl.
			for (int i = 0; i < iClearCount; i++)
			{
				if (m_PrinterLock.TestLock(this) == 1)
				{
					m_PrinterLock.DecrementLockCount(this);
				}
			}

			base.ClearInputImpl();
		}

		/// <summary>
		/// Method to compare the EJ version firmware<BR/>
		/// File with the version information in firmwareFilename, return a comparison result with Ej in version information.<BR/>
		/// Old      : Version is in the file than EJ firmware<BR/>
		/// Same     : a version in the file is the same as the EJ firmware<BR/>
		/// New      : Version is in the file is newer than the EJ firmware<BR/>
		/// Cannot   : EJ can not specify whether newer either older EJ firmware and the file firmware version<BR/>
		/// Undefined: Unable to retrieve the versions in the file
		/// </summary>
		/// <param name="firmwareFilename">File to be installed</param>
		public override CompareFirmwareResult CompareFirmwareVersion(String firmwareFilename)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to erase all content of the EJ<BR/>
		/// Specify the area that you save the EJ by StorageLocation.<BR/>
		/// If you specify Device.StorageLocation.Device, specifies all backup areas including the EJ log storage area.
		/// </summary>
		public override void EraseMedium()
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				// In sync mode CheckState rejects the call when busy, and the ID stays -1. In
				// async mode the call is queued, and OutputId is raised by one before the job
				// runs, for example from 4 to 5.
				bool bIsAsyncMode = m_EJProperties.GetAsyncMode();
				int iID;

				if (!bIsAsyncMode)
				{
					CheckState();
					iID = -1;
				}
				else
				{
					iID = m_EJProperties.GetOutputID();
					m_EJProperties.SetOutputID(++iID);
				}

				ejcmd.EraseMediumImplementor objExecutor = new ejcmd.EraseMediumImplementor();
				objExecutor.SetInstance(m_objBinaryIO, m_objMarkerIO, this);
				ejcmd.EraseMediumRunner objRunner = new ejcmd.EraseMediumRunner();
				objRunner.InitializeInstance(objExecutor);
				objRunner.SetRunnerSpecifics(bIsAsyncMode, iID);

				// A lock count of 2 means another user of the port holds it, so the erase is
				// refused as busy with extended code 12002.
				if (m_PrinterLock.TestLock(this) == 2)
				{
					throw new Microsoft.PointOfService.PosControlException("PosPrinter is Printing", Microsoft.PointOfService.ErrorCode.Busy, 12002);
				}
				// The count is taken for both modes. Sync mode gives it back in finally; async
				// mode gives it back when FireOposEvent handles the erase's output-complete event.
				m_PrinterLock.IncrementLockCount(this);

				if (bIsAsyncMode)
				{
					m_CommandQueue.Offer(objRunner);
					UpdateState();
				}
				else
				{
					try
					{
						objRunner.Run();
						// The erase counter is raised only after the run succeeds, so failed
						// erases are not counted.
						m_objServiceHelper.CountData(10003, 1);
						// After an erase the next stored data starts a new transaction.
						m_EJStateStruct.SetIsTransactionStart(true);
					}
					catch (Exception e)
					{
						AnalyzeAndThrowEJException(e);
					}
					finally
					{
						// The count is released only when this service still holds it (1), so a
						// count already released elsewhere is not released twice.
						if (m_PrinterLock.TestLock(this) == 1)
						{
							m_PrinterLock.DecrementLockCount(this);
						}
					}
				}
			}
		}

		/// <summary>
		/// Method to initialize media of the EJ<BR/>
		/// Specify the area that you save the EJ in the file specified in mediumID.
		/// </summary>
		/// <param name="mediumID">File name of the storage area to store the EJ</param>
		public override void InitializeMedium(String mediumID)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to open the control<BR/>
		/// With an open method Element was passed as an argument, you initialize the Service object on the basis of the information<BR/>
		/// Check the setting value, and you will be Open the port when an error occurs in the settings.
		/// </summary>
		public override void Open()
		{
			lock (this)
			{
				// Open lets the base register the control before the configuration is read. Every
				// failure below calls base.Close, so a failed Open leaves nothing registered.
				base.Open();

				m_strLogicalName = base.GetConfigurationProperty("LogicalName");

				//Get information added to the statistical information
				m_bSettingStatistics = true;
				m_objPrinterServiceHelper.CreateUPOSEntry(this);
				m_bSettingStatistics = false;

				//Get the information
				m_objEJEntry = m_objServiceHelper.CreateUPOSEntry(this);

				// A missing entry means the device is not configured, so the error is NoService.
				if (m_objEJEntry == null)
				{
					base.Close();
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", Microsoft.PointOfService.ErrorCode.NoService);
				}

				//Structure of the XML
				try
				{
					// The order matters. The journal configuration sets m_objDrive, which
					// EJProperties needs; the printer configuration reads ConfigurationFile and
					// PhysicalDevice, which InitializeClassSetting uses.
					InitializeEJConfig();
					InitializePrinterConfig();
					InitializeClassSetting();

					m_EJProperties = new EJProperties(m_objDrive, this, CommonProperties);
					m_EJStateStruct = m_EJProperties.GetStateStruct();


					InitializeCapProperties();


				}
				catch (Microsoft.PointOfService.PosControlException e)
				{
					base.Close();
					throw e;
				}

				//Set the HCheck dialog
				m_objServiceHelper.SetSupportCheckHealth(7);
				// Statistics helper level 7 matches the CheckHealth level mask.
				m_objServiceHelper.ConfigCheckHealthDialog("ElectronicJournal Service", "Click [Print] button", true, "Print");

				//Getting the control version
				try
				{
					string sVersion = m_objXMLDeviceInfo.GetValue("ElectronicJournalVersion", "ServiceObjectVersion");
					// The version string is split by position: one digit of major, three of minor,
					// and the rest as build. For example "2013005" becomes 2.13.5. A shorter
					// string throws, and that is reported as missing XML information.
					CommonProperties.ServiceObjectVersion = new Version(int.Parse(sVersion.Substring(0, 1)),
					                                                    int.Parse(sVersion.Substring(1, 3)),
					                                                    int.Parse(sVersion.Substring(4)));

					//Get the port information
					m_objPortInitStruct = core_util.CommHelper.GetIoStruct(m_objEJEntry);
					string description = m_objEJEntry.GetStringValue("DeviceDesc");
					string sUpdatedYear = m_objXMLDeviceInfo.GetValue("ElectronicJournalVersion", "UpdatedYear");
					CommonProperties.ServiceObjectDescription = m_objServiceHelper.CreateDeviceDescription(description, sUpdatedYear);

				}
				catch (Exception e)
				{
					//NULL pointer exception occurs when not describe the necessary information for a short XML
					base.Close();
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.", Microsoft.PointOfService.ErrorCode.NoService, e);
				}

				//Instantiation of port control
				m_objPort = pos_comm.PortControlFactory.CreateInstance(m_objPortInitStruct);

				if (m_objPort == null)
				{
					base.Close();
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.", Microsoft.PointOfService.ErrorCode.NoService);
				}

				//Register the error event
				base.ErrorEvent += new DeviceErrorEventHandler(FireErrorEvent);


				//Set the DevicePath
				if (m_objPortInitStruct.GetPortType() == 2)
				{
					DevicePath = "USB";
				}
				else
				{
					DevicePath = m_objPortInitStruct.GetPortName();
				}

				// An unlisted port type leaves the port name empty.
				switch (m_objPortInitStruct.GetPortType())
				{
					case 0:
						m_strPortname = "Serial";
						break;
					case 2:
						m_strPortname = "USB";
						break;
					case 5:
						m_strPortname = "Wireless";
						break;
					case 3:
						m_strPortname = "Ethernet";
						break;
					case 1:
						m_strPortname = "Parallel";
						break;
				}
			}
		}

		/// <summary>
		/// Method to close the control<BR/>
		/// Method called by the open methods from the application, all resources that were generated in the Open method including the port is released.<BR/>
		/// Obtain the resources allocated for this control in the remaining
		/// </summary>
		public override void Close()
		{
			lock (this)
			{
				// Close releases the claim first, so the release teardown runs while the port and
				// helper objects still exist.
				CheckOpen();

				if (Claimed == true)
				{
					Release();
				}
				base.Close();

				//Error event
				base.ErrorEvent -= new DeviceErrorEventHandler(FireErrorEvent);

				// Stopping the monitor again is harmless, because StopFreeSpaceMonitor swallows
				// errors when nothing is running.
				StopFreeSpaceMonitor();
				m_objCommandCreator = null;

				if (m_EJProperties != null)
				{
					m_EJProperties.Reset();
					m_EJProperties = null;
				}

				// The port is deleted through the factory by its init structure, the same key it
				// was created with in Open.
				if (m_objPort != null)
				{
					pos_comm.PortControlFactory.DeleteInstance(m_objPortInitStruct);
				}
				m_objPort = null;
				m_objPortInitStruct = null;
				m_objXMLParser = null;
				m_objXMLDeviceInfo = null;
				m_objUPOSExceptionCreator = null;

				m_AsyncThread = null;
				m_objConfirmState = null;
				m_objResponseAnalyzer = null;
				m_objPrinterInit = null;
				m_objOutputToPrinter = null;
				m_objMarkerIO = null;
				m_objQueryIO = null;
				m_objBinaryIO = null;
			}
		}

		/// <summary>
		/// Method to get exclusive access rights against this control device<BR/>
		/// If the device is opened exclusively on another device, you will Claim to wait for added specified time.
		/// </summary>
		/// <param name="iTimeout">Waiting time allowed</param>
		public override void Claim(int iTimeout)
		{
			lock (this)
			{
				CheckOpen();

				// -1 means wait forever; any other negative timeout is illegal with extended code
				// 1004.
				if (iTimeout != -1 && iTimeout < 0)
				{
					throw new Microsoft.PointOfService.PosControlException("Parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
				}
				// Claiming again while already claimed does nothing and does not reopen the port.
				if (Claimed)
				{
					return;
				}
				base.Claim(iTimeout);

				try
				{
					// OpenPort must run first, since the factories below create their objects over
					// the open port. Failures after base.Claim release the claim again, so a
					// failed Claim leaves nothing held.
					OpenPort();
					CreateInstances();
					InitializePrinterInstances();

					// The output object starts with no transaction queue; StorageEnabled attaches
					// it later.
					m_objOutputToPrinter.SetEJRelatedInstances(this, null);
					// The properties get the printer lock only after it is created in
					// CreateLockObject.
					m_EJProperties.SetPrinterLockObject(m_PrinterLock);
				}
				catch (Microsoft.PointOfService.PosControlException)
				{
					base.Release();
					throw;
				}
				catch (Exception e)
				{
					base.Release();
					// AnalyzeAndThrowEJException always throws, so a non-UPOS failure also leaves
					// the method with the claim released.
					AnalyzeAndThrowEJException(e);
				}
			}
		}

		/// <summary>
		/// Method to Print in EJ<BR/>
		/// Specified in the range between the tag tag specified by the fromMarker, toMarker, print EJ log.
		/// </summary>
		/// <param name="fromMarker">Marker start</param>
		/// <param name="toMarker">Marker end</param>
		public override void PrintContent(String fromMarker, String toMarker)
		{
			// Null markers are turned into empty strings before locking. Empty means from the
			// first log for the start, and up to the last stored transaction for the end.
			if (fromMarker == null)
			{
				fromMarker = "";
			}
			if (toMarker == null)
			{
				toMarker = "";
			}

			lock (this)
			{
				CheckOpenClaimEnable();
				// Printing needs an initialized printer; CheckInitialized throws when
				// initialization has not finished with a clean status.
				CheckInitialized();

				int iStartLog;
				int iEndLog;
				long lStartFileSeekLocation;
				long lEndFileSeekLocation;

				bool bIsAsyncMode = m_EJProperties.GetAsyncMode();
				ejioparser.MarkerContentStruct objStartMarkerData = null;
				ejioparser.MarkerContentStruct objEndMarkerData = null;

				if (!bIsAsyncMode)
				{
					CheckState();
				}

				try
				{
					if (m_objBinaryIO.GetIsLoaded() != true)
					{
						m_objBinaryIO.LoadFile();
					}

					if (m_objMarkerIO.GetIsLoaded() != true)
					{
						m_objMarkerIO.LoadMarkerContents();
					}
				}
				catch (Exception e)
				{
					AnalyzeAndThrowEJException(e);
					return;
				}

				try
				{
					if (fromMarker != "")
					{
						objStartMarkerData = m_objMarkerIO.GetMarkerContentStruct(fromMarker);  // get the start marker log data
					}
					if (toMarker != "")
					{
						objEndMarkerData = m_objMarkerIO.GetMarkerContentStruct(toMarker);   // get the end marker log data
					}

					// The order of the two markers is checked even when one or both are empty.
					m_objMarkerIO.CheckMarkerOrder(fromMarker, toMarker);
				}
				catch (Exception e)
				{
					AnalyzeAndThrowEJException(e);
				}

				// The defaults are start log 1 at offset 0 and end log 0, filled in below. With no
				// markers the range is from log 1 to the last stored transaction.
				iStartLog = 1;
				iEndLog = 0;
				lStartFileSeekLocation = 0;
				lEndFileSeekLocation = 0;

				if (objStartMarkerData != null)
				{
					iStartLog = objStartMarkerData.GetLogNumber();
					lStartFileSeekLocation = objStartMarkerData.GetMarkerPosition();
				}
				else
				{
					try
					{
						// FileExists is only a guard that log 1 is present; its failure is
						// reported the same way in both modes.
						m_objMarkerIO.FileExists(iStartLog);
					}
					catch (Exception e)
					{
						if (!bIsAsyncMode)
						{
							AnalyzeAndThrowEJException(e);
						}
						else
						{
							AnalyzeAndThrowEJException(e);
						}
					}
				}

				if (objEndMarkerData != null)
				{
					iEndLog = objEndMarkerData.GetLogNumber();
					lEndFileSeekLocation = objEndMarkerData.GetMarkerPosition();
				}
				else
				{
					try
					{
						// The end defaults to the absolute last log and position, so everything
						// stored up to now is printed.
						iEndLog = m_objBinaryIO.GetAbsoluteLastLog();
						lEndFileSeekLocation = m_objBinaryIO.GetAbsoluteLastTransaction();
						m_objMarkerIO.FileExists(iEndLog);
					}
					catch (Exception e)
					{
						if (!bIsAsyncMode)
						{
							AnalyzeAndThrowEJException(e);
						}
						else
						{
							AnalyzeAndThrowEJException(e);
						}
					}
				}

				try
				{
					// In async mode a printer state error is ignored here, and the job is queued
					// anyway and reports the error when it runs. In sync mode it is thrown at
					// once.
					ConfirmCondition();
				}
				catch (pstat.PrinterStateException ex)
				{
					if (!bIsAsyncMode)
					{
						// Extended code 1024 is passed through unchanged as a Failure; other state
						// errors go through the configured exception creator.
						if (ex.GetErrorCodeExtended() == 1024)
						{
							throw new Microsoft.PointOfService.PosControlException(ex.Message, Microsoft.PointOfService.ErrorCode.Failure, 1024, ex);
						}
						else
						{
							throw CreateUPOSException(ex);
						}
					}
				}

				int iID;
				if (bIsAsyncMode)
				{
					iID = m_EJProperties.GetOutputID();
					m_EJProperties.SetOutputID(++iID);
				}
				else
				{
					iID = -1;
				}

				// The print implementor class comes from the XML. Its type depends on
				// OutputCompleteType (see GetEJIOClassName), so the cast fails if the configured
				// class is not a PrintLogImplementor.
				ejcmd.PrintLogImplementor objExecutor = (ejcmd.PrintLogImplementor)CreateInstance(m_strXmlEJIOClass, m_strXmlEJIOClassAssem);
				objExecutor.SetInstance(m_objBinaryIO, this, m_objOutputToPrinter, false);

				ejcmd.PrintContentRunner objRunner = new ejcmd.PrintContentRunner();
				objRunner.InitializeInstance(objExecutor, m_objBinaryIO);
				objRunner.SetRunnerSpecifics(iStartLog, iEndLog, lStartFileSeekLocation, lEndFileSeekLocation, bIsAsyncMode, iID);

				// The busy check is done after the runner is built, so a busy refusal has no side
				// effect except the OutputId already raised in async mode.
				if (m_PrinterLock.TestLock(this) == 2)
				{
					throw new Microsoft.PointOfService.PosControlException("PosPrinter is Printing", Microsoft.PointOfService.ErrorCode.Busy, 12002);
				}
				m_PrinterLock.IncrementLockCount(this);

				if (bIsAsyncMode)
				{
					m_CommandQueue.Offer(objRunner);
					UpdateState();
				}
				else
				{
					try
					{
						objRunner.Run();
					}
					catch (Microsoft.PointOfService.PosControlException)
					{
						throw;
					}
					catch (Exception e)
					{
						AnalyzeAndThrowEJException(e);
					}
					finally
					{
						if (m_PrinterLock.TestLock(this) == 1)
						{
							m_PrinterLock.DecrementLockCount(this);
						}
					}
				}
			}
		}

		/// <summary>
		/// Method to Print in EJ<BR/>
		/// Printing all EJ logs of EJ log files specified in FileName.
		/// </summary>
		/// <param name="filename">EJ log file name to be printed</param>
		public override void PrintContentFile(String filename)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				CheckInitialized();

				bool bIsAsyncMode = m_EJProperties.GetAsyncMode();
				if (!bIsAsyncMode)
				{
					CheckState();
				}

				// The file must already exist (fileExists is true); the checks and errors are in
				// FileNameCheck.
				String strQueryLogFullPath = FileNameCheck(filename, true);

				try
				{
					ConfirmCondition();
				}
				catch (pstat.PrinterStateException e)
				{
					if (!bIsAsyncMode)
					{
						if (e.GetErrorCodeExtended() == 1024)
						{
							throw new Microsoft.PointOfService.PosControlException(e.Message, Microsoft.PointOfService.ErrorCode.Failure, 1024, e);
						}
						else
						{
							throw CreateUPOSException(e);
						}
					}
				}

				int iID;
				if (bIsAsyncMode)
				{
					iID = m_EJProperties.GetOutputID();
					m_EJProperties.SetOutputID(++iID);
				}
				else
				{
					iID = -1;
				}

				// Each call replaces the query reader, so only the newest PrintContentFile or
				// QueryContent has its file tracked for closing.
				m_objQueryIO = new ejio.QueryIO(this);
				ejcmd.PrintLogImplementor objExecutor = (ejcmd.PrintLogImplementor)CreateInstance(m_strXmlEJIOClass, m_strXmlEJIOClassAssem);
				objExecutor.SetInstance(m_objQueryIO, this, m_objOutputToPrinter, true);

				ejcmd.PrintContentFileRunner objRunner = new ejcmd.PrintContentFileRunner();
				objRunner.InitializeInstance(objExecutor, m_objQueryIO);
				objRunner.SetRunnerSpecifics(strQueryLogFullPath, bIsAsyncMode, iID);

				if (m_PrinterLock.TestLock(this) == 2)
				{
					throw new Microsoft.PointOfService.PosControlException("PosPrinter is Printing", Microsoft.PointOfService.ErrorCode.Busy, 12002);
				}
				m_PrinterLock.IncrementLockCount(this);

				if (bIsAsyncMode)
				{
					m_CommandQueue.Offer(objRunner);
					UpdateState();
				}
				else
				{
					try
					{
						objRunner.Run();
					}
					catch (Microsoft.PointOfService.PosControlException)
					{
						throw;
					}
					catch (Exception e)
					{
						AnalyzeAndThrowEJException(e);
					}
					finally
					{
						// The query file is closed after a sync run whether it succeeded or not;
						// async runs close it in FireOposEvent or on an error Clear.
						if (m_objQueryIO != null)
						{
							try
							{
								m_objQueryIO.CloseCurrentFile();
							}
							catch
							{
							}
						}

						if (m_PrinterLock.TestLock(this) == 1)
						{
							m_PrinterLock.DecrementLockCount(this);
						}
					}
				}
			}
		}

		// Kind of EJ device-specific control

		/// <summary>
		/// Method for controlling the kind of unique device service object<BR/>
		/// The command is 0, clear the error.
		/// </summary>
		/// <param name="command">Command</param>
		/// <param name="data">Data</param>
		/// <param name="obj">Obj</param>
		public override DirectIOData DirectIO(int command, int data, object obj)
		{
			// When the caller's obj is a DirectIOData it is returned as the result; otherwise data
			// and obj are wrapped in a new one. DirectIOImp rejects null before doing anything.
			DirectIOImp(command, ref data, ref obj);
			return (obj is DirectIOData) ? (DirectIOData)obj : new DirectIOData(data, obj);
		}

		/// <summary>
		/// Method to access the log file of EJ<BR/>
		/// Specified in the range between the tag tag specified by the strMarker MarkerStart and MarkerEnd, access the EJ log.
		/// </summary>
		/// <param name="filename">Store file name of the target content</param>
		/// <param name="fromMarker">Marker start</param>
		/// <param name="toMarker">Marker end</param>
		public override void QueryContent(string filename, string fromMarker, string toMarker)
		{
			// Marker handling matches PrintContent. The output file is checked only after the
			// markers are valid, so a bad marker does not create directories.
			if (fromMarker == null)
			{
				fromMarker = "";
			}
			if (toMarker == null)
			{
				toMarker = "";
			}

			lock (this)
			{
				CheckOpenClaimEnable();

				bool bIsAsyncMode = m_EJProperties.GetAsyncMode();
				ejioparser.MarkerContentStruct objStartMarkerData = null;
				ejioparser.MarkerContentStruct objEndMarkerData = null;

				if (!bIsAsyncMode)
				{
					CheckState();
				}

				try
				{
					if (m_objBinaryIO.GetIsLoaded() != true)
					{
						m_objBinaryIO.LoadFile();
					}

					if (m_objMarkerIO.GetIsLoaded() != true)
					{
						m_objMarkerIO.LoadMarkerContents();
					}
				}
				catch (Exception e)
				{
					AnalyzeAndThrowEJException(e);
					return;
				}

				try
				{
					if (fromMarker != "")
					{
						objStartMarkerData = m_objMarkerIO.GetMarkerContentStruct(fromMarker);  // get the start marker log data
					}
					if (toMarker != "")
					{
						objEndMarkerData = m_objMarkerIO.GetMarkerContentStruct(toMarker);   // get the end marker log data
					}
					m_objMarkerIO.CheckMarkerOrder(fromMarker, toMarker);
				}
				catch (Exception e)
				{
					AnalyzeAndThrowEJException(e);
				}

				// The target must not exist yet (fileExists is false). A missing parent directory
				// is created in FileNameCheck.
				String strQueryLogFullPath = FileNameCheck(filename, false);

				int iStartLog = 1;
				int iEndLog = 0;
				long lStartFileSeekLocation = 0;
				long lEndFileSeekLocation = 0;

				if (objStartMarkerData != null)
				{
					iStartLog = objStartMarkerData.GetLogNumber();
					lStartFileSeekLocation = objStartMarkerData.GetMarkerPosition();
				}
				else
				{
					try
					{
						m_objMarkerIO.FileExists(iStartLog);
					}
					catch (Exception e)
					{
						if (!bIsAsyncMode)
						{
							AnalyzeAndThrowEJException(e);
						}
						else
						{
							AnalyzeAndThrowEJException(e);
						}
					}
				}

				if (objEndMarkerData != null)
				{
					iEndLog = objEndMarkerData.GetLogNumber();
					lEndFileSeekLocation = objEndMarkerData.GetMarkerPosition();
				}
				else
				{
					try
					{
						iEndLog = m_objBinaryIO.GetAbsoluteLastLog();
						lEndFileSeekLocation = m_objBinaryIO.GetAbsoluteLastTransaction();
						m_objMarkerIO.FileExists(iEndLog);
					}
					catch (Exception e)
					{
						if (!bIsAsyncMode)
						{
							AnalyzeAndThrowEJException(e);
						}
						else
						{
							AnalyzeAndThrowEJException(e);
						}
					}
				}

				int iID;
				if (bIsAsyncMode)
				{
					iID = m_EJProperties.GetOutputID();
					m_EJProperties.SetOutputID(++iID);
				}
				else
				{
					iID = -1;
				}

				m_objQueryIO = new ejio.QueryIO(this);
				ejcmd.QueryContentImplementor objExecutor = new ejcmd.QueryContentImplementor();
				objExecutor.SetInstance(m_objQueryIO, m_objBinaryIO, this);
				ejcmd.QueryContentRunner objRunner = new ejcmd.QueryContentRunner();
				objRunner.InitializeInstance(objExecutor, m_objQueryIO, m_objBinaryIO);
				objRunner.SetRunnerSpecifics(strQueryLogFullPath, iStartLog, iEndLog, lStartFileSeekLocation, lEndFileSeekLocation, bIsAsyncMode, iID);

				if (m_PrinterLock.TestLock(this) == 2)
				{
					throw new Microsoft.PointOfService.PosControlException("PosPrinter is Printing", Microsoft.PointOfService.ErrorCode.Busy, 12002);
				}
				m_PrinterLock.IncrementLockCount(this);

				if (bIsAsyncMode)
				{
					m_CommandQueue.Offer(objRunner);
					UpdateState();
				}
				else
				{
					try
					{
						objRunner.Run();
					}
					catch (Exception e)
					{
						// A failed sync query is undone before the error is thrown, and the query
						// file is still closed in finally.
						objRunner.Undo();
						AnalyzeAndThrowEJException(e);
					}
					finally
					{
						try
						{
							m_objQueryIO.CloseCurrentFile();
						}
						catch
						{
						}

						if (m_PrinterLock.TestLock(this) == 1)
						{
							m_PrinterLock.DecrementLockCount(this);
						}
					}
				}
			}
		}

		/// <summary>
		/// Method to reset the statistics<BR/>
		/// Specified by the statistics, you will reset the statistics.
		/// </summary>
		/// <param name="statistic">Initial object statistics</param>
		public override void ResetStatistic(String statistic)
		{
			ResetStatisticsImp(statistic);
		}

		/// <summary>
		/// Method to reset all the statistics<BR/>
		/// Specified by the statistics, you will reset the statistics.
		/// </summary>
		public override void ResetStatistics()
		{
			ResetStatisticsImp("");
		}

		/// <summary>
		/// Method to reset all the statistics<BR/>
		/// Specified by the statistics, you will reset the statistics.
		/// </summary>
		/// <param name="statisticsCat">Statistics Category</param>
		public override void ResetStatistics(StatisticCategories statisticsCat)
		{
			string statistics = "";
			switch (statisticsCat)
			{
				case StatisticCategories.Manufacturer:
					// A category becomes a name prefix, "M_" for manufacturer or "U_" for UPOS.
					// All, or any unknown value, becomes an empty string, which the helper reads
					// as every statistic.
					statistics = "M_";
					break;
				case StatisticCategories.Upos:
					statistics = "U_";
					break;
				case StatisticCategories.All:
				default:
					statistics = "";
					break;
			}
			ResetStatisticsImp(statistics);
		}

		/// <summary>
		/// Method to reset the multiple statistics<BR/>
		/// Specified by the statistics array, you will reset the statistics.
		/// </summary>
		public override void ResetStatistics(string[] statistics)
		{
			String strStats = "";
			int iCount = statistics.Length;

			for (int i = 0; i < iCount; i++)
			{
				// Null and empty names are skipped, and the rest are joined with commas. For
				// example {"a", null, "b"} becomes ",a,b", and Substring(1) removes the leading
				// comma to give "a,b".
				if (statistics[i] != null && statistics[i] != "")
				{
					strStats = strStats + "," + statistics[i];
				}
			}

			strStats = strStats.Substring(1);

			ResetStatisticsImp(strStats);
		}

		/// <summary>
		/// Method to reset the statistics
		/// </summary>
		protected virtual void ResetStatisticsImp(string statistics)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				// Reset the statistics
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}

		/// <summary>
		/// Method to resume the suspended print processing<BR/>
		/// If suspended by the "suspend print content" to call the ResumePrintContent method, and then resume the print process.
		/// </summary>
		public override void ResumePrintContent()
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				// Resuming while idle does nothing.
				if (m_EJStateStruct.GetIsIdle() == true)
				{
					return;
				}

				if (m_EJProperties.GetSuspended())
				{
					// The resume is refused if another user holds the printer lock.
					if (m_PrinterLock.TestLock(this) == 2)
					{
						throw new Microsoft.PointOfService.PosControlException("PosPrinter is Printing", Microsoft.PointOfService.ErrorCode.Busy, 12002);
					}
					// The suspended lock count taken in SuspendPrintContent is turned back into an
					// active count before the job continues.
					m_PrinterLock.UnsuspendLock(this);
					m_AsyncThread.ContinueCurrentJob();
				}
				// Suspended is cleared even when it was already false; in that case the worker is
				// not touched.
				m_EJProperties.SetSuspended(false);
			}
		}
		/// <summary>
		/// Method to resume the suspended query content access process<BR/>
		/// If suspended by the "suspend query content" to call the ResumeQueryContent method, resume the contents access
		/// </summary>
		public override void ResumeQueryContent()
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to refer to tag of the latest relative<BR/>
		/// Throw NOT SUPPORTED Exception because this method is not supported.
		/// </summary>
		/// <param name="markerType">Constant to refer to the type of the marker</param>
		public override String RetrieveCurrentMarker(MarkerType markerType)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to refer to tag of the relative location<BR/>
		/// Throw NOT SUPPORTED Exception because this method is not supported.
		/// </summary>
		/// <param name="markerType">Constant to refer to the type of the marker</param>
		/// <param name="sessionNumber">Session number</param>
		/// <param name="documentNumber">Document number</param>
		public override String RetrieveMarker(MarkerType markerType, int sessionNumber, int documentNumber)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to refer to tag of absolute value based on the date and time<BR/>
		/// Throw NOT SUPPORTED Exception because this method is not supported.
		/// </summary>
		/// <param name="markerType">Constant to refer to the type of the marker</param>
		/// <param name="dateTime">date and time</param>
		/// <param name="markerNumber">Tag"st location</param>
		public override String RetrieveMarkerByDateTime(MarkerType markerType, String dateTime, String markerNumber)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to refer to the date and time of the product tag<BR/>
		/// Throw NOT SUPPORTED Exception because this method is not supported.
		/// </summary>
		public override String RetrieveMarkersDateTime(String marker)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to retrieve several kinds of statistical information<BR/>
		/// Specified by the statistics array, RetrieveStatistics acquires a statistical information.
		/// </summary>
		public override String RetrieveStatistics(String[] statistic)
		{
			String strStats = "";
			// Joined the same way as in ResetStatistics(string[]).
			int iCount = statistic.Length;

			for (int i = 0; i < iCount; i++)
			{
				if (statistic[i] != null && statistic[i] != "")
				{
					strStats = strStats + "," + statistic[i];
				}
			}

			strStats = strStats.Substring(1);
			RetrieveStatisticsImp(ref strStats);

			return strStats;
		}

		/// <summary>
		/// Releases the values of all statistics as Statistics class instances
		/// </summary>
		public override string RetrieveStatistics()
		{
			string strXml = "";
			RetrieveStatisticsImp(ref strXml);

			return strXml;
		}

		/// <summary>
		/// Releases the values of all statistics as Statistics class instances
		/// </summary>
		public override string RetrieveStatistics(Microsoft.PointOfService.StatisticCategories statisticCategory)
		{
			string statistic;
			switch (statisticCategory)
			{
				case Microsoft.PointOfService.StatisticCategories.Manufacturer:
					statistic = "M_";
					break;
				case Microsoft.PointOfService.StatisticCategories.Upos:
					statistic = "U_";
					break;
				default:
					statistic = "";
					break;
			}
			RetrieveStatisticsImp(ref statistic);
			return statistic;
		}

		/// <summary>
		/// Method to refer to statistics<BR/>
		/// Specified by the statistics, it returns all statistical information.
		/// </summary>
		/// <param name="statistic">Information of retrieving statistics</param>
		public override string RetrieveStatistic(string statistic)
		{
			RetrieveStatisticsImp(ref statistic);
			return statistic;
		}

		/// <summary>
		/// Method to refer to statistics<BR/>
		/// Specified by the statistics, it returns all statistical information.
		/// </summary>
		protected virtual void RetrieveStatisticsImp(ref string statistics)
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				// Medium size and free space are copied into the statistics before each retrieval,
				// so the reported values are current.
				String strCount = m_EJProperties.GetMediumFreeSpace().ToString();
				m_objServiceHelper.SetStringData(10006, strCount);

				strCount = m_EJProperties.GetMediumSize().ToString();
				m_objServiceHelper.SetStringData(10005, strCount);

				string data = m_objServiceHelper.RetrieveStatistics(statistics);
				statistics = data;
			}
		}

		/// <summary>
		/// Method to stop the print processing<BR/>
		/// Suspending the print process of the EJ.<BR/>
		/// If a was printed midway CancelPrintContent or ResumePrint method is called thereafter with the result of running the print log method, print continuing
		/// </summary>
		public override void SuspendPrintContent()
		{
			lock (this)
			{
				CheckOpenClaimEnable();

				// Suspending is illegal when there is nothing to suspend: the device is idle, or
				// busy only because another user holds the printer lock.
				if (m_EJProperties.GetState() == (int)ControlState.Idle ||
					(m_EJProperties.GetState() == (int)ControlState.Busy && m_PrinterLock.TestLock(this) == 2))
				{
					throw new Microsoft.PointOfService.PosControlException("Print process is Idle.", Microsoft.PointOfService.ErrorCode.Illegal, 1005);
				}
				if (m_EJProperties.GetSuspended())
				{
					return;
				}
				// Only print jobs are suspended. Query and binary write jobs keep running.
				Type[] typTable = { typeof(ejcmd.PrintContentFileRunner), typeof(ejcmd.PrintContentRunner) };
				m_AsyncThread.SuspendSpecific(typTable);

				// An error state is cleared as part of the suspend, so resuming does not start
				// from that error.
				if (m_EJProperties.GetState() == (int)ControlState.Error)
				{
					RecoverError();
				}

				// The active count is turned into a suspended count, so the other lock users are
				// not blocked while the print waits.
				if (m_PrinterLock.TestLock(this) == 1)
				{
					m_PrinterLock.SuspendLock(this);
				}
			}
		}
		/// <summary>
		/// Method to suspend the suspended query content process<BR/>
		/// Suspending the query content process of the EJ<BR/>
		/// If a was printed midway CancelQueryContent or ResumeQueryContent method is called thereafter query content access the result of the execution of the QueryContent
		/// </summary>
		public override void SuspendQueryContent()
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Method to update the control firmware<BR/>
		/// File specified by the firmwareFilename, you'll update the control firmware.
		/// </summary>
		/// <param name="firmwareFilename">File that you want to update the firmware</param>
		public override void UpdateFirmware(String firmwareFilename)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				throw new Microsoft.PointOfService.PosControlException("There is no function.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// Modify the statistics variable<BR/>
		/// Specify the statistics variable name to change and its value, and modify statistics.
		/// </summary>
		public override void UpdateStatistic(String name, Object value)
		{
			// The statistic is written as "name=value", the same form UpdateStatistics sends to
			// the helper.
			String strMultiStr = name + "=" + value.ToString();

			UpdateStatisticsImp(strMultiStr);
		}

		/// <summary>
		/// Change the multiple statistics variable<BR/>
		/// Specifying a statistic variable array and its value, to change the multiple statistics.
		/// </summary>
		public override void UpdateStatistics(Statistic[] Statistics)
		{
			string strMultiStr = "";
			int iCount = Statistics.Length;

			for (int i = 0; i < iCount; i++)
			{
				if (Statistics[i] != null)
				{
					// Each entry becomes ",name=value". A null value gives "name=", and the
					// leading comma is removed below.
					strMultiStr = strMultiStr + "," + Statistics[i].Name + "=" + Statistics[i].Value?.ToString();
				}
			}

			strMultiStr = strMultiStr.Substring(1);

			UpdateStatisticsImp(strMultiStr);
		}

		/// <summary>
		/// Change the statistics variable by StatisticCategories<BR/>
		/// Specify the statistics variable name to change and its value, and modify statistics.
		/// </summary>
		public override void UpdateStatistics(Microsoft.PointOfService.StatisticCategories statisticCategory, object value)
		{
			string statistic;
			switch (statisticCategory)
			{
				case Microsoft.PointOfService.StatisticCategories.Manufacturer:
					statistic = "M_";
					break;
				case Microsoft.PointOfService.StatisticCategories.Upos:
					statistic = "U_";
					break;
				default:
					statistic = "";
					break;
			}
			// A category update becomes "prefix=value", for example "M_=5" for the manufacturer
			// statistics.
			UpdateStatisticsImp(statistic + "=" + value.ToString());
		}

		/// <summary>
		/// Method to modify the statistics
		/// </summary>
		protected virtual void UpdateStatisticsImp(string statistics)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}

		#region Other methods
		/// <summary>
		/// Updating the status<BR/>
		/// Update the status value of the device when the print log method or EraseMedium method operates in the Async mode.<BR/>
		/// This method is called from the BaseAsyncImplementor
		/// </summary>
		protected virtual void UpdateState()
		{
			// Only async mode mirrors the journal state into the control state. In sync mode the
			// calling thread is blocked anyway, and State is left as the base sets it.
			if (m_EJProperties.GetAsyncMode() == true)
			{
				int iState = m_EJProperties.GetState();
				CommonProperties.State = (ControlState)iState;
			}
		}

		#region For Open method Claim method
		/// <summary>
		/// Open a port<BR/>
		/// Check whether the port is open, if it is closed, will open the port
		/// </summary>
		protected virtual void OpenPort()
		{
			try
			{
				m_objPort.OpenPort();
			}
			catch (pos_comm.CommControlException e)
			{
				// Failed port opens are counted. InitializeStatistics adds this count to both
				// helpers and then resets it.
				++m_iClaimErrorCount;
				throw m_objUPOSExceptionCreator.CreatePosControlException(e);
			}
		}

		/// <summary>
		/// Generate an instance<BR/>
		/// Generate the class instance that is required from subsequent process.
		/// </summary>
		protected virtual void CreateInstances()
		{
			// Order matters: the lock is created from the port after the common objects, and the
			// journal objects come last because the async thread uses both.
			CreateCommonInstances();
			CreateLockObject();
			CreateEJInstances();
		}

		/// <summary>
		/// Get state status of the device<BR/>
		/// Obtain the status required for processing in the arrangement uniquely specified from POS device.
		/// </summary>
		public virtual void ConfirmCondition()
		{
			// Every configured station is checked in turn; the first failing station throws a
			// PrinterStateException.
			for (int i = 0, iCount = m_aiConfirmStateStations.Length; i < iCount; i++)
			{
				m_objConfirmState.ConfirmCondition(m_aiConfirmStateStations[i]);
			}
		}

		/// <summary>
		/// Generate an instance common to POS printer<BR/>
		/// Generate the instance common to POS printer.
		/// </summary>
		protected virtual void CreateCommonInstances()
		{
			try
			{
				// Generate the status object
				m_objConfirmState = (pstat.BasePrinterState)pstat.PrinterStateFactory.CreateInstance(m_objEJEntry, m_strXmlDeviceName);

				if (m_objConfirmState == null)
				{
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.", Microsoft.PointOfService.ErrorCode.NoService, 0);
				}

				// Generate the response analysis object
				m_objResponseAnalyzer = pio.ResponseAnalyzerFactory.CreateInstance(m_objPort,
																					m_strXmlResAnalyzeClass,
																					m_strXmlResAnalyzeClassAssem);

				if (m_objResponseAnalyzer == null)
				{
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
																			Microsoft.PointOfService.ErrorCode.NoService, 0);
				}

				// Generate a printer initialization object
				m_objPrinterInit = init.PrinterInitializeFactory.CreateInstance(m_objPort, m_strXmlInitClass, m_strXmlInitClassAssem);

				// The init object is set up from the UPOS entry straight after the factory creates
				// it.
				m_objPrinterInit.SetInitializeObjectByUposEntry(m_objEJEntry);

				if (m_objPrinterInit == null)
				{
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
																			Microsoft.PointOfService.ErrorCode.NoService, 0);
				}

				// Generate the object to be transferred to the printer
				m_objOutputToPrinter = (LogDataPrinter)pio.OutputToPrinterFactory.CreateInstance(m_objPort,
																			m_strXmlOutputClass,
																			m_strXmlOutputClassAssem);

				if (m_objOutputToPrinter == null)
				{
					throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
																			Microsoft.PointOfService.ErrorCode.NoService, 0);
				}
				// Hydra support
				m_hmEntry = m_objEJEntry.UpdateEntryForHydra();
				// An extra entry for Hydra is applied only when UpdateEntryForHydra returns one.
				if (m_hmEntry != null)
				{
					m_objPrinterInit.SetInitializeObjectByUposEntryForHydra(m_hmEntry);
				}
			}
			catch (Exception e)
			{
				// Any creation failure, including the NoService errors above, is wrapped as
				// NoService.
				throw new Microsoft.PointOfService.PosControlException("Could not create an instance.",
																		Microsoft.PointOfService.ErrorCode.NoService,
																		e);
			}

			try
			{
				// Create a command
				pntr_cmd.BaseCommandSetter objCreator = (pntr_cmd.BaseCommandSetter)CreateInstance(m_strXmlCmdSetClass, m_strXmlCmdSetClassAssem);

				// The command-creator class and assembly are built from this service's own type
				// name. For a type named jp.co.mivolix.upos.core.v1_14_0001T1.ej.X the class
				// becomes jp.co.mivolix.upos.core.v1_14_0001T1.pntr.X, and the assembly becomes
				// Mivolix.opos.tm.service.v1_14_0001T1. Other namespaces use part 4 and part 6
				// instead.
				String[] WorkString = this.ToString().Split('.');
				String strCmdSetClass = "jp.co.mivolix.upos.";
				String strCmdSetAssem = "Mivolix.opos.tm.service.";
				if (WorkString[4].Equals("core"))
				{
					strCmdSetClass = strCmdSetClass + WorkString[4] + "." + WorkString[5] + ".pntr." + WorkString[7];
					strCmdSetAssem += WorkString[5];
				}
				else
				{
					strCmdSetClass = strCmdSetClass + WorkString[4] + ".pntr." + WorkString[6];
					strCmdSetAssem += WorkString[4];
				}
				// An assembly name ending in H6000IV is shortened to H6kIV.
				if (strCmdSetAssem.EndsWith("H6000IV"))
				{
					strCmdSetAssem = strCmdSetAssem.Replace("H6000IV", "H6kIV");
				}

				object Instance = this.CreateInstance(strCmdSetClass, strCmdSetAssem);
				m_objCommandCreator = ((pio.BaseAccessToServiceEJ)Instance).GetCommandCreator(0, objCreator);
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException(e.Message, Microsoft.PointOfService.ErrorCode.Failure, e);
			}
		}

		/// <summary>
		/// Generate a lock object<BR/>
		/// Generate an instance of the lock control with another POS printer.
		/// </summary>
		protected virtual void CreateLockObject()
		{
			try
			{
				m_PrinterLock = ejcmd.PrinterLockFactory.CreateInstance(m_objPort);
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException(e.Message, unchecked((ErrorCode)(-1)), e);
			}
		}

		/// <summary>
		/// Generate an instance peculiar to EJ<BR/>
		/// Generate the instance Journal unique EJ.
		/// </summary>
		protected virtual void CreateEJInstances()
		{
			// The queues are kept across claims, so only missing ones are created; the async
			// thread is built again when the old one has ended.
			if (m_CommandQueue == null)
			{
				m_CommandQueue = new ejcmd.CommandQueue();
			}
			// The properties always get the current command queue, including one kept from an
			// earlier claim.
			m_EJProperties.SetCommandQueue(m_CommandQueue);

			if (m_TransactionQueue == null)
			{
				m_TransactionQueue = new ejio.TransactionDataQueue(this);
			}

			if (m_AsyncThread == null || !m_AsyncThread.IsAlive())
			{
				m_AsyncThread = new ejcmd.AsyncThread(m_CommandQueue, this);
			}
		}

		/// <summary>
		/// Generate an instance in the specified class and assembly<BR/>
		/// Generate an instance in the specified object class of the passed ClassName.
		/// </summary>
		protected virtual object CreateInstance(string strClassName, string strAssemName)
		{
			object objClass = null;

			// Without an assembly name the type is found through Type.GetType. Its first
			// constructor's parameter types pick the constructor, which is then invoked with no
			// arguments, so that constructor must take no parameters.
			if (strAssemName == null || strAssemName.Equals(""))
			{
				//Generate an instance of the control
				Type typObj = Type.GetType(strClassName);
				System.Reflection.ParameterInfo[] paras = typObj.GetConstructors()[0].GetParameters();

				Type[] conArgTable = new Type[paras.Length];

				for (int i = 0; i < paras.Length; i++)
				{
					conArgTable[i] = paras[i].ParameterType;
				}

				ConstructorInfo comstructorInfo = typObj.GetConstructor(conArgTable);
				objClass = comstructorInfo.Invoke(new object[] { });
			}
			else
			{
				// With an assembly name, the object is created through Activator by assembly and
				// type name, and the handle is unwrapped.
				objClass = Activator.CreateInstance(strAssemName, strClassName).Unwrap();
			}
			return objClass;
		}

		/// <summary>
		/// Set the initialization object<BR/>
		/// Set the information to a new object from an alternative object.
		/// </summary>
		protected virtual void SetInitInformation()
		{
			m_objPrinterInit.SetInitializeTimeout(m_iXmlInitializeResponseTimeout);                     // Response timeout
			m_objPrinterInit.SetInitializeThreadTime(m_iXmlInitThreadTime);                             // Response thread time
			m_objPrinterInit.CheckDetailInformation(true);                                              // Should use the maintenance counter
			// Setting 13 carries the configured output buffer size.
			m_objPrinterInit.SetDeviceSetting(13, m_iXmlOutputBufferSize);            // Output buffer size
		}

		/// <summary>
		/// DirectIO private to each service<BR/>
		/// Clear the error status of POS PRINTER.
		/// </summary>
		/// <param name="command">Command</param>
		/// <param name="data">Parameters for the command</param>
		/// <param name="obj">Parameters for the command</param>
		protected virtual void DirectIOImp(int command, ref int data, ref object obj)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				// DirectIO is refused in the Error state, because CheckState throws there; only
				// the clear-error command 0 is supported.
				CheckState();

				if (obj == null)
				{
					throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
				}

				if (command == 0)
				{
					RecoverError();
				}
				else
				{
					throw new Microsoft.PointOfService.PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
				}
			}
		}
		#endregion For Open method Claim method

		#region Setting methods
		/// <summary>
		/// EJ-related configuration initializing<BR/>
		/// Get the setting value of the XML for PosEJ of the setting value of the variable that is specified by the argument elem.
		/// </summary>
		protected virtual void InitializeEJConfig()
		{
			// The defaults are in kilobytes: 2048 KB for the journal, query and marker files, and
			// 10 KB for the near-full threshold. Each XML value missing or unreadable keeps its
			// default.
			int iXmlMaxEJSize = 2048;
			int iXmlNearFullSize = 10;
			int iXmlQueryFileSize = iXmlMaxEJSize;
			int iXmlMarkerFileSize = iXmlMaxEJSize;

			// The default storage directory is the root of the current directory's drive.
			m_strXmlDirectory = new DirectoryInfo(Directory.GetCurrentDirectory()).Root.ToString();
			m_objDrive = new DriveInfo(m_strXmlDirectory);

			try
			{
				//Maximum size of the EJ file <range>0 to 2,097,151
				iXmlMaxEJSize = m_objEJEntry.GetIntValue("MaximumEJSize");
			}
			catch
			{
				//Do nothing
			}

			try
			{
				//EJ file capacity threshold</summary>
				//<range>0-2,097,151
				iXmlNearFullSize = m_objEJEntry.GetIntValue("NotifyNearFullEJSize");
			}
			catch
			{
				//Do nothing
			}

			try
			{
				//Size of query log records to set for the upper limit
				iXmlQueryFileSize = m_objEJEntry.GetIntValue("MaxQueryFileSize");
			}
			catch
			{
				//Do nothing
			}


			try
			{
				//The size of the marker log records set in the upper limit
				iXmlMarkerFileSize = m_objEJEntry.GetIntValue("MaxMarkerFileSize");
			}
			catch
			{
				//Do nothing
			}

			try
			{
				//EJ media storage location
				//<format>A:\SD or A:
				m_strXmlDirectory = m_objEJEntry.GetStringValue("EJDirectory");

				// Only the drive letter before the colon is used for DriveInfo. A value without a
				// colon uses the whole string as the drive name.
				int iColon = m_strXmlDirectory.IndexOf(':');
				if (iColon == -1)
				{
					iColon = m_strXmlDirectory.Length;
				}
				m_objDrive = new DriveInfo(m_strXmlDirectory.Substring(0, iColon) + ":\\");
			}
			catch
			{
				//Do nothing
			}

			//File system information
			int iNotUsed = 0;
			int iFreeClusters = 0;
			int iClusters = 0;
			int iTotalClusters = 0;

			// The first two out values are sectors per cluster and bytes per sector, so their
			// product is the cluster size. For example 8 × 512 gives 4096. If the call fails, the
			// default of 512 bytes stays.
			if (GetDiskFreeSpace(m_objDrive.RootDirectory.ToString(), ref iTotalClusters, ref iNotUsed, ref iFreeClusters, ref iClusters) == true)
			{
				m_iClusterSize = iTotalClusters * iNotUsed;
			}

			//NearFull value calculation(Byte)
			m_lXmlNearFullSize = (long)(iXmlNearFullSize * Math.Pow(2, 10));
			// The near-full threshold is rounded up to whole clusters. For example 10 KB = 10240
			// bytes with 4096-byte clusters gives 3 clusters, 12288 bytes.
			m_lXmlNearFullSize = ((m_lXmlNearFullSize + m_iClusterSize - 1) / m_iClusterSize) * m_iClusterSize;

			//Maximum file size calculation(Byte)
			m_lMaxFileSize = (long)(iXmlMaxEJSize * Math.Pow(2, 10));
			// The maximum sizes are rounded down to whole clusters. For example 1001 KB = 1025024
			// bytes with 4096-byte clusters gives 250 clusters, 1024000 bytes. A size under one
			// cluster becomes 0.
			m_lMaxFileSize = (m_lMaxFileSize / m_iClusterSize) * m_iClusterSize;

			//upper limit of query log file size calculation(Byte)
			m_lXmlMaxQuerySize = (long)(iXmlQueryFileSize * Math.Pow(2, 10));
			m_lXmlMaxQuerySize = (m_lXmlMaxQuerySize / m_iClusterSize) * m_iClusterSize;

			//Upper limit of the marker log file size calculation(Byte)
			m_lXmlMaxMarkerSize = (long)(iXmlMarkerFileSize * Math.Pow(2, 10));
			m_lXmlMaxMarkerSize = (m_lXmlMaxMarkerSize / m_iClusterSize) * m_iClusterSize;
		}

		/// <summary>
		/// POS printer configuration initializing<BR/>
		/// Get the setting value of the XML for POS printer from the setting values of the variable that is specified by the argument elem.
		/// </summary>
		protected virtual void InitializePrinterConfig()
		{
			//Default value specification
			m_iXmlPortType = 0;
			// These defaults apply when the XML leaves out the optional values. ConfigurationFile,
			// PhysicalDevice and the two initialization timings are required and throw NoService.
			m_iXmlOutputCompleteType = 2;
			m_iXmlAsyncProcessingSize = 2;
			m_lXmlTransmitTimeout = 30000;
			m_iXmlOutputErrorOption = 0;


			//Structure of the absolute value that can not be specified by default
			try
			{
				//Get the path of the definition file for the specified device name
				m_strXmlConfigFile = m_objEJEntry.GetStringValue("ConfigurationFile");
			}
			catch (Exception)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
			}
			try
			{
				//Get the device to be used
				m_strXmlDeviceName = m_objEJEntry.GetStringValue("PhysicalDevice");
			}
			catch (Exception)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
			}
			//Output to the error option type
			try
			{
				m_iXmlOutputErrorOption = m_objEJEntry.GetIntValue("OutputErrorOption");
			}
			catch (Exception)
			{
				//Default
			}

			//Structure of an optional definition
			try
			{
				//Port type to be used</summary>
				//<range>SERIAL / PARALLEL / USB / ERHERNET / WIRELESS
				m_iXmlPortType = m_objEJEntry.GetIntValue("PortType");
			}
			catch
			{
				//Do nothing
			}
			try
			{
				//Set the transmission processing of the output
				//<example value of conventional API
				m_iXmlOutputCompleteType = m_objEJEntry.GetIntValue("OutputCompleteType");
			}
			catch
			{
				//Do nothing
			}
			// Only output complete type 2 reads the async processing size, with a default of 2;
			// every other type always uses 1.
			if (m_iXmlOutputCompleteType == 2)
			{
				try
				{
					//Setting the number of asynchronous processing
					//<value example for the vendor-specific API<range>1-2
					m_iXmlAsyncProcessingSize = m_objEJEntry.GetIntValue("AsyncProcessingSize");
				}
				catch (Exception)
				{
					m_iXmlAsyncProcessingSize = 2;
				}
			}
			else
			{
				m_iXmlAsyncProcessingSize = 1;
			}
			try
			{
				//Transmission timeout value</summary>
				//<range>-1,5000-2,147,483,647
				m_lXmlTransmitTimeout = m_objEJEntry.GetLongValue("PrinterTransmitTimeout");
			}
			catch
			{
				//Do nothing
			}
			try
			{
				//Output buffer size</summary>
				//<range>0-1,024
				m_iXmlOutputBufferSize = m_objEJEntry.GetIntValue("OutputBufferSize");
			}
			catch
			{
				//Do nothing
			}

			//Structure of a necessary definition
			try
			{
				//Initial response monitoring time
				m_iXmlInitializeResponseTimeout = m_objEJEntry.GetIntValue("InitializeResponseTimeout");
			}
			catch (Exception)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
			}
			try
			{
				//Initialization thread execution interval</summary>
				m_iXmlInitThreadTime = m_objEJEntry.GetIntValue("InitializeThreadTime");
			}
			catch (Exception)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
			}
			try
			{
				//Specified device in Compatible mode
				//<range>TM-T88IV / TM-U210B / TM-U220B / TM-U290 / TM-U950 / TM-H6000IV / TM-U220 / TM-U320
				m_strCompatibleDeviceName = m_objEJEntry.GetStringValue("CompatibleDevice");
			}
			catch (Exception)
			{
				//Default
			}
			try
			{
				//Including the command to be acquired from off-line state</summary>
				m_bOfflineCommandExecuteSetting = m_objEJEntry.GetBooleanValue("OfflineExecutionDevice");
			}
			catch (Exception)
			{
				//Default
			}
			try
			{
				//Included in the initialization process acquisition command when the printer off-line state</summary>
				m_bOfflineCommandExecute = m_objEJEntry.GetBooleanValue("OfflineExecutionInitializeSetting");
			}
			catch (Exception)
			{
				//Default
			}
		}

		/// <summary>
		/// Class name of the configuration initialization and setting<BR/>
		/// Get the class name to be used from the XML file, and set that for the member variable.<BR/>
		/// If there is an error in the XML file and the information of the XML file can not be obtained, valid value is not set in the ClassName.<BR/>
		/// The validity of the variable is checked to be used.
		/// </summary>
		protected virtual void InitializeClassSetting()
		{
			try
			{
				// The parser and device info are built only once per instance, so a reopen reuses
				// the parsed configuration file.
				if (m_objXMLParser == null)
				{
					//Parse the setting file
					//<param name="filename">XML file name to be parsed
					upcom_xml.XMLParser.ExecuteParser(m_strXmlConfigFile);

					//Instantiation as a global
					//<param name="xmlConfig">Common definition XML file name
					//<param name="version">Default of the XML device version information file name (there is no)
					m_objXMLParser = new upcom_xml.XMLParser();
					m_objXMLParser.LoadDeviceTree(m_strXmlDeviceName);
				}

				if (m_objXMLDeviceInfo == null)
				{
					//Get device information
					//<param name="deviceName">Physical device name to be used
					//[Output parameter] The interface object for obtaining the device information
					m_objXMLDeviceInfo = m_objXMLParser.GetDeviceInfo(m_strXmlDeviceName);
				}

				// GetIOClassName runs first, because it sets the exception creator that other
				// failures may need.
				GetIOClassName();
				GetInitClassName();
				GetCmdClassName();
				GetEJIOClassName();
				GetStatisticsClassName();
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService,
																		0,
																		e);
			}
		}

		/// <summary>
		/// Method to get the class name for statistical information processing from the definition XML file<BR/>
		/// Get the class name for statistical information processing from the definition XML file.
		/// </summary>
		protected virtual void GetStatisticsClassName()
		{
			try
			{
				m_strXmlStatisticsClass = m_objXMLDeviceInfo.GetValue("Common", "Statistics");
				m_strXmlStatisticsClassAssem = m_objXMLDeviceInfo.GetValue("Common", "StatisticsAssem");

				if (m_strXmlStatisticsClass.Length == 0)
				{
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
				}
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("GetStatisticsClassName",
																		unchecked((ErrorCode)(-1)),
																		e);
			}
		}
		/// <summary>
		/// Statistics information related to initialization<BR/>
		/// Initialize the statistics objects.
		/// </summary>
		protected void InitializeStatistics()
		{
			// The statistics are created only when reporting or updating is supported.
			// InitializeCapProperties always sets both, so in practice this always runs.
			if (m_EJProperties.GetCapStatisticsReporting() ||
				m_EJProperties.GetCapUpdateStatistics())
			{
				m_objServiceHelper.SetCapability(m_EJProperties.GetCapStatisticsReporting(), m_EJProperties.GetCapUpdateStatistics());
				m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
														m_strXmlStatisticsClassAssem,
														m_objPrinterInit.GetSerialNo(),
														m_objPrinterInit.GetFirmVersion(),
														m_objPortInitStruct.GetPortType(),
														m_strXmlDeviceName);
				m_objServiceHelper.CreateStatisticsInstance(m_objPort);

				// Failed claim attempts are added to both helpers, then the counter is cleared so
				// they are not counted twice.
				m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
				m_objPrinterServiceHelper.SetCapability(m_EJProperties.GetCapStatisticsReporting(), m_EJProperties.GetCapUpdateStatistics());
				// The printer helper is registered with a fixed firmware text and port type 4
				// instead of the values read from the printer.
				m_objPrinterServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
															m_strXmlStatisticsClassAssem,
															m_objPrinterInit.GetSerialNo(),
															"UNKNOWN",
															4,
															m_strXmlDeviceName);
				m_objPrinterServiceHelper.CreateStatisticsInstance(m_objPort);
				m_objPrinterServiceHelper.CountData(1012, m_iClaimErrorCount);
				m_iClaimErrorCount = 0; //Reset the error count
			}
		}

		/// <summary>
		/// Method to get the class name for initialization processing from the definition XML file<BR/>
		/// Get the class name for initialization processing from the definition XML file.
		/// </summary>
		protected virtual void GetInitClassName()
		{
			try
			{
				//Get the port class name
				m_strXmlInitClass = m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitialization");
				m_strXmlInitClassAssem = m_objXMLDeviceInfo.GetValue("PrinterInitialize", "PrinterInitializationAssem");

				if (m_strXmlInitClass.Length == 0)
				{
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
				}
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("GetInitClassName",
																		unchecked((ErrorCode)(-1)),
																		e);
			}
		}

		/// <summary>
		/// Method to get the class name for EJ IO processing from the definition XML file<BR/>
		/// Get the class name for EJ IO processing from the definition XML file.
		/// </summary>
		protected virtual void GetEJIOClassName()
		{
			try
			{
				if (m_iXmlOutputCompleteType == 2)
				{
					//Set the class name to complete the print in incidental thread
					m_strXmlEJIOClass = m_objXMLDeviceInfo.GetValue("ElectronicJournalIO", "EndPrintPrintThread");
					m_strXmlEJIOClassAssem = m_objXMLDeviceInfo.GetValue("ElectronicJournalIO", "EndPrintPrintThreadAssem");
				}
				else
				{
					//Set the class name PrintCommand Transmit specifications
					m_strXmlEJIOClass = m_objXMLDeviceInfo.GetValue("ElectronicJournalIO", "TransmitPrintThread");
					m_strXmlEJIOClassAssem = m_objXMLDeviceInfo.GetValue("ElectronicJournalIO", "TransmitPrintThreadAssem");
				}

				// The print implementor must have both a class and an assembly name; a missing
				// value fails Open.
				if (m_strXmlEJIOClass.Length == 0 || m_strXmlEJIOClassAssem.Length == 0)
				{
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
				}
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("GetEJIOClassName",
																		unchecked((ErrorCode)(-1)),
																		e);
			}
		}

		/// <summary>
		/// Cmd class name of the acquisition method<BR/>
		/// Get the class name to be used from the XML file, and set that for the member variable.
		/// </summary>
		protected virtual void GetCmdClassName()
		{
			try
			{
				// Set the class name of the command specification for print
				m_strXmlCmdSetClass = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetter");
				m_strXmlCmdSetClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetterAssem");

				// A partial command setter entry is cleared to empty, so CreateInstance takes the
				// Type.GetType path.
				if (m_strXmlCmdSetClass.Length == 0 || m_strXmlCmdSetClassAssem.Length == 0)
				{
					m_strXmlCmdSetClass = "";
					m_strXmlCmdSetClassAssem = "";
				}

			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("GetCommandClassName Receipt",
																		unchecked((ErrorCode)(-1)),
																		e);
			}
		}

		/// <summary>
		/// Method to get the class name for Access to Servive processing from the definition XML file<BR/>
		/// Get the class name for AccessToService processing from the definition XML file.
		/// </summary>
		protected virtual void GetIOClassName()
		{
			try
			{
				// Set the class name for the analysis process of the response
				m_strXmlResAnalyzeClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzer");
				m_strXmlResAnalyzeClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "ResponseAnalyzerAssem");

				if (m_iXmlOutputCompleteType == 2)
				{
					//Class name to set the condition to complete the print relevant thread
					m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
					m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");

				}
				else
				{
					//Set the class name specification of the PrintCommand send
					m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutput");
					m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "TransmitOutputAssem");
				}

				// The exception class depends on OutputErrorOption: 0 takes the normal definition,
				// and any other value takes the option definition.
				m_strXmlExceptionClass = null;
				if (m_iXmlOutputErrorOption == 0)
				{
					// Class name of the definition of the exception related to the print
					m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposException");
					m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionAssem");
				}
				else
				{
					// Class name of the definition of the exception related to the print inspection option
					m_strXmlExceptionClass = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOption");
					m_strXmlExceptionClassAssem = m_objXMLDeviceInfo.GetValue("PrinterCommon", "UposExceptionOptionAssem");
				}

				if (m_strXmlResAnalyzeClass.Length == 0)
				{
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
				}
				if (m_strXmlOutputClass.Length == 0)
				{
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
				}
				if (m_strXmlExceptionClass.Length == 0)
				{
					throw new Microsoft.PointOfService.PosControlException("The information is not described in XML.",
																		Microsoft.PointOfService.ErrorCode.NoService);
				}

				try
				{
					// If the configured exception creator cannot be created, the built-in common
					// creator is used instead.
					m_objUPOSExceptionCreator = (pntr.BaseUPOSExceptionCreator)CreateInstance(m_strXmlExceptionClass, m_strXmlExceptionClassAssem);
				}
				catch (Exception)
				{
				}
				if (m_objUPOSExceptionCreator == null)
				{
					m_objUPOSExceptionCreator
						= new pntr.CommonUPOSExceptionCreator();
				}
			}
			catch (Microsoft.PointOfService.PosControlException e)
			{
				throw e;
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException("GetIOClassName",
																		unchecked((ErrorCode)(-1)),
																		e);
			}
		}
		#endregion Setting methods

		#region Member Status Management method
		/// <summary>
		/// Open a state<BR/>
		/// Verify that is open.
		/// </summary>
		protected virtual void CheckOpen()
		{
			VerifyState(false, false);
		}

		/// <summary>
		/// Open + Claim state<BR/>
		/// Verify that is Open + Claim.
		/// </summary>
		protected virtual void CheckOpenClaim()
		{
			VerifyState(true, false);
		}

		/// <summary>
		/// Open + Claim + Enable state<BR/>
		/// Verify that is Open + Claim + Enable.
		/// </summary>
		protected virtual void CheckOpenClaimEnable()
		{
			VerifyState(true, true);
		}

		/// <summary>
		/// Check device status
		/// </summary>
		protected void CheckState()
		{
			// Error is checked before Idle, so an error always wins.
			if (m_EJProperties.GetState() == (int)ControlState.Error)
			{
				throw new Microsoft.PointOfService.PosControlException("Error State", Microsoft.PointOfService.ErrorCode.Illegal, 1010);
			}

			if (m_EJProperties.GetState() == (int)ControlState.Idle)
			{
				return;
			}

			// A busy device is checked in a fixed order: print from file, then erase, then query,
			// then printer printing. The first active state decides the error code.
			if (m_EJStateStruct.GetPrintingFromFileState() != stState.EJ_IDLE)
			{
				throw new Microsoft.PointOfService.PosControlException("EJ Printing is in Progress", Microsoft.PointOfService.ErrorCode.Busy, 12001);
			}
			else if (m_EJStateStruct.GetErasingContentState() != stState.EJ_IDLE)
			{
				throw new Microsoft.PointOfService.PosControlException("Erase Medium is in Process", Microsoft.PointOfService.ErrorCode.NoExist, 0);
			}
			else if (m_EJStateStruct.GetQueryingState() != stState.EJ_IDLE)
			{
				throw new Microsoft.PointOfService.PosControlException("Storage Medium is in use", Microsoft.PointOfService.ErrorCode.Busy, 12003);
			}
			else if (m_EJStateStruct.GetPrinterPrintingState() != stState.EJ_IDLE)
			{
				throw new Microsoft.PointOfService.PosControlException("PosPrinter is Printing", Microsoft.PointOfService.ErrorCode.Busy, 12002);
			}
		}

		/// <summary>
		/// Send Dummy Data<BR/>
		/// Dummy data is sent.
		/// </summary>
		/// <param name="DataLength">Length of dummy data</param>
		protected virtual void SendDummyData(int DataLength)
		{
			// Zero or negative sizes send nothing; -1 is the value that means no dummy data is
			// pending.
			if (0 < DataLength)
			{
				byte[] byDummyData = new byte[DataLength];
				byDummyData.Initialize();

				pio.OutputDataStruct objOutputDataStruct = new pio.OutputDataStruct();
				objOutputDataStruct.SetDataInformation(byDummyData, null, null, false);
				objOutputDataStruct.SetTransmitInformation(0, 0, 1, m_lXmlTransmitTimeout);

				//Transmission of telegrams
				m_objOutputToPrinter.EJOutputToPrinter(objOutputDataStruct);
			}
		}
		#endregion Member Status Management method

		/// <summary>
		/// Handling of the EJException<BR/>
		/// If you want to throw a vendor defined exception, using the EJException, which is then thrown a POSControlException.
		/// </summary>
		/// <param name="ex">Information about the exception to handle</param>
		protected void AnalyzeAndThrowEJException(Exception ex)
		{
			int extendedError = 0;
			ErrorCode errorCode = ErrorCode.Failure;
			// EJException codes are turned into UPOS error codes and extended codes. Code 14
			// becomes Exists, and an unknown code becomes error -1 without an extended code.
			if (ex is EJException)
			{
				EJException EJe = (EJException)ex;

				switch (EJe.GetErrorCode())
				{
					case 2:
					case 3:
						errorCode = ErrorCode.Illegal;
						extendedError = 12005;
						break;
					case 4:
						errorCode = ErrorCode.Failure;
						extendedError = 1011;
						break;
					case 5:
					case 6:
					case 7:
					case 8:
					case 21:
						errorCode = ErrorCode.Failure;
						extendedError = 0;
						break;
					case 9:
						errorCode = ErrorCode.Extended;
						extendedError = 1012;
						break;
					case 10:
						errorCode = ErrorCode.Illegal;
						extendedError = 12004;
						break;
					case 11:
					case 12:
					case 15:
						errorCode = ErrorCode.Illegal;
						extendedError = 1004;
						break;
					case 0:
					case 1:
					case 13:
					case 16:
						errorCode = ErrorCode.NoExist;
						extendedError = 0;
						break;
					case 14:
						throw new Microsoft.PointOfService.PosControlException(EJe.GetMessage(), ErrorCode.Exists, 0);
					case 17:
					case 18:
						errorCode = ErrorCode.Extended;
						extendedError = 202;
						break;
					case 24:
						errorCode = ErrorCode.Extended;
						extendedError = 207;
						break;
					case 22:
						errorCode = ErrorCode.Extended;
						extendedError = 205;
						break;
					case 19:
						errorCode = ErrorCode.Failure;
						extendedError = 0;
						break;
					default:
						errorCode = unchecked((ErrorCode)(-1));
						extendedError = -1;
						break;
				}
				// -1 is the marker for no extended code, and then the three-argument constructor
				// is used.
				if (extendedError != -1)
				{
					throw new Microsoft.PointOfService.PosControlException(EJe.GetMessage(), errorCode, extendedError, EJe);
				}
				else
				{
					throw new Microsoft.PointOfService.PosControlException(EJe.GetMessage(), errorCode, EJe);
				}
			}
			else
			{
				// Any other exception is wrapped with error code -1.
				throw new Microsoft.PointOfService.PosControlException(ex.Message, unchecked((ErrorCode)(-1)), ex);
			}
		}

		
		/// <summary>
		/// Check file name<BR/>
		/// Check the passed a file name.
		/// </summary>
		/// <param name="filename">Path of file</param>
		/// <param name="fileExists">Existence flag of file</param>
		/// <returns>Path of file</returns>
		protected virtual String FileNameCheck(String filename, bool fileExists)
		{
			String fullPath = "";

			// Null byte (0), control characters, "/", "*", "?", "<", ">",  """, invalid when '|' is included
			if (filename.Length > 0 && filename.Substring(filename.Length - 1) == @"\")
			{
				throw new Microsoft.PointOfService.PosControlException("Filename contains illegal characters.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
			}

			foreach (char c in filename)
			{
				// Control characters 0 to 31 and the characters Windows does not allow in file
				// names are rejected. The backslash and colon are allowed here for paths.
				if (c == 0 || c <= 0x1F ||
					c == '"' || c == '*' || c == '/' || c == '<' || c == '>' || c == '?' || c == '|')
				{
					throw new Microsoft.PointOfService.PosControlException("Filename contains illegal characters.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
				}
			}

			for (int i = 0; i < filename.Length; i++)
			{
				if (filename.ToCharArray()[i] == ':')
				{
					// Throw an exception If ":" is will come from the file name
					if (i == filename.Length - 1)
					{
						throw new Microsoft.PointOfService.PosControlException("Filename contains illegal characters.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
					}
					// "C:"nonsense, and should Also a file name Throw an exception for the "C:"
					else if (filename.Length == i + 1 && filename.ToCharArray()[i + 1] != '\\')
					{
						throw new Microsoft.PointOfService.PosControlException("Filename contains illegal characters.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
					}
				}
			}

			// A name without a colon is taken relative to the current directory. For example
			// "out.txt" becomes the current directory + "\out.txt".
			if (filename.Split(':').Length == 1) // If not contains a drive designation
			{
				fullPath = Directory.GetCurrentDirectory() + "\\" + filename;
			}
			else
			{
				fullPath = filename;
			}

			//Check the file path length
			//[Ref.] System.IO.Path.MaxPath = 260
			if (fullPath.Length >= 260)
			{
				throw new Microsoft.PointOfService.PosControlException("Filename too long.", Microsoft.PointOfService.ErrorCode.Illegal, 1004);
			}

			FileInfo fileInfo = new FileInfo(fullPath);

			// The directory part is everything before the last backslash, so a relative name
			// always has one after the join above.
			String directoryName = fullPath.Substring(0, fullPath.LastIndexOf(@"\"));
			DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
			if (fileExists == false && !directoryInfo.Exists)
			{
				try
				{
					Directory.CreateDirectory(directoryName);
				}
				catch (Exception e)
				{
					// A directory that cannot be created because a file of the same name exists
					// becomes Exists. Other failures fall through to the existence check below.
					if (e.Message.Contains("because a file or directory with the same name already exists"))
					{
						throw new Microsoft.PointOfService.PosControlException("File Already exists", Microsoft.PointOfService.ErrorCode.Exists, 0);
					}
				}
			}

			if (fileInfo.Directory.Exists != true)
			{
				throw new Microsoft.PointOfService.PosControlException("Directory does not exist", Microsoft.PointOfService.ErrorCode.NoExist, 0);
			}
			// For QueryContent an existing target is refused instead of overwritten; for
			// PrintContentFile the source file must exist.
			if (fileExists == false && File.Exists(fileInfo.FullName))
			{
				throw new Microsoft.PointOfService.PosControlException("File Already exists", Microsoft.PointOfService.ErrorCode.Exists, 0);
			}
			if (fileExists && !File.Exists(fileInfo.FullName))
			{
				throw new Microsoft.PointOfService.PosControlException("File does not exist", Microsoft.PointOfService.ErrorCode.NoExist, 0);
			}

			return fullPath;
		}

		/// <summary>
		/// Stop the Monitor thread<BR/>
		/// Stop the monitor thread of the disk remaining capacity.
		/// </summary>
		protected void StopFreeSpaceMonitor()
		{
			try
			{
				// Errors are swallowed, so stopping works when no monitor was ever started (the
				// field is null).
				m_FreeSpaceMonitorThread.StopThread();
				m_FreeSpaceMonitorThread = null;
			}
			catch
			{
				//Do nothing
			}
		}

		/// <summary>
		/// Monitor thread start<BR/>
		/// Start the monitor thread of the disk remaining capacity.
		/// </summary>
		protected void StartFreeSpaceMonitor()
		{
			if (m_FreeSpaceMonitorThread != null)
			{
				if (m_FreeSpaceMonitorThread.IsAlive())
				{
					// EJException code 19 is turned into a Failure by AnalyzeAndThrowEJException.
					throw new EJException(19, "Another Monitor Thread is Running");
				}
			}
			// The monitor is given the threshold already rounded up to whole clusters.
			m_FreeSpaceMonitorThread = new jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd.FreeSpaceMonitorThread(this, m_lXmlNearFullSize);
			m_FreeSpaceMonitorThread.Start();
		}

		/// <summary>
		/// Error release<BR/>
		/// Release the error status when the POSControlException of the specific value that is generated in the process of Open method is received.<BR/>
		/// This processing is done corresponding to the printer whose response specification is not clear.
		/// </summary>
		protected virtual void ReleaseRecoverError()
		{
			if (m_objConfirmState != null)
			{
				int iPrinterError = m_objConfirmState.GetPrinterPropStruct().GetErrorState();
				// Only printer errors 5002 and 5003 are cleared automatically on disable. A failed
				// clear is ignored, so disabling is never stopped by it.
				if (iPrinterError == 5002 ||
					iPrinterError == 5003)
				{
					try
					{
						RecoverError();
					}
					catch (Microsoft.PointOfService.PosControlException)
					{

					}
				}
			}
		}

		/// <summary>
		/// Instance initialization of printer-related<BR/>
		/// Initialize the instance printer-related.
		/// </summary>
		protected void InitializePrinterInstances()
		{
			// The analyzer must know the state object before the response listener is added, so
			// the first responses update the state.
			m_objResponseAnalyzer.SetStateAnalyze((pstat.BaseStateAnalyzer)m_objConfirmState);
			m_objResponseAnalyzer.AddPrinterResponseListener(new pio.NotifyPrinterResponse(NotifyPrinterResponse), true);

			// Prepare an object to be used when performing print
			SetInitInformation();
			m_objPrinterInit.AddPrinterInitializeListener(new init.NotifyInitComplete(NotifyInitComplete));

			pstat.PrinterStateCapStruct objCapStruct = m_objPrinterInit.GetPrinterStateCapStruct();
			m_objConfirmState.SetPrinterCapStruct(objCapStruct);

			// Get a status change event
			int EventType = 152;
			//If NotReady reporting is enabled
			if (m_EJProperties.GetCapPowerReporting() == (int)PowerReporting.Standard || m_EJProperties.GetCapPowerReporting() == (int)PowerReporting.Advanced)
			{
				EventType |= 1;
			}
			try
			{
				m_objConfirmState.AddStateListener(new pstat.UpdateState(UpdateState), EventType, true);
			}
			catch (Exception e)
			{
				throw new Microsoft.PointOfService.PosControlException(e.Message, unchecked((ErrorCode)(-1)), 0, e);
			}

			// Buffer clearing is turned on when bit 16384 is set in the printer's other functions.
			m_objOutputToPrinter.SetSupportedBufferClear(((m_objPrinterInit.GetOtherFunction()
							& 16384) == 16384));

			m_objOutputToPrinter.Open(m_objPort, null, m_objResponseAnalyzer);
			m_objOutputToPrinter.SetConfirmState(m_objConfirmState);
			m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

			// Statistics come last, because they read the serial number and firmware from the init
			// object set up above.
			InitializeStatistics();
		}
		
		/// <summary>
		/// Initialization of the property<BR/>
		/// Initialize the properties related to the capability.
		/// </summary>
		protected virtual void InitializeCapProperties()
		{
			// Reset first, so the capabilities from an earlier Open do not stay behind.
			m_EJProperties.Reset();

			m_EJProperties.SetCapAddMarker(true);
			m_EJProperties.SetCapCompareFirmwareVersion(false);
			m_EJProperties.SetCapErasableMedium(true);
			m_EJProperties.SetCapInitializeMedium(false);
			m_EJProperties.SetCapMediumIsAvailable(false);
			// Port type 0 reports Standard power; every other port type reports Advanced.
			if (m_iXmlPortType == 0)
			{
				m_EJProperties.SetCapPowerReporting((int)PowerReporting.Standard);
			}
			else
			{
				m_EJProperties.SetCapPowerReporting((int)PowerReporting.Advanced);
			}
			m_EJProperties.SetCapPrintContent(true);
			m_EJProperties.SetCapPrintContentFile(true);
			m_EJProperties.SetCapRetrieveCurrentMarker(false);
			m_EJProperties.SetCapRetrieveMarker(false);
			m_EJProperties.SetCapRetrieveMarkerByDateTime(false);
			m_EJProperties.SetCapRetrieveMarkerDateTime(false);
			m_EJProperties.SetCapStation(1);
			m_EJProperties.SetCapStatisticsReporting(true);
			m_EJProperties.SetCapStorageEnabled(true);
			m_EJProperties.SetCapSuspendPrintContent(true);
			m_EJProperties.SetCapSuspendQueryContent(false);
			m_EJProperties.SetCapUpdateFirmware(false);
			m_EJProperties.SetCapUpdateStatistics(true);
			m_EJProperties.SetCapWaterMark(false);
		}

		/// <summary>
		/// Recover error status<BR/>
		/// Recover the error by using the command of the error status recovery.
		/// </summary>
		protected void RecoverError()
		{
			byte[] outputBuf = m_objCommandCreator.GetCommandClearError();

			// An empty clear command means this printer has none, and that is reported as not
			// supported.
			if (outputBuf.Length != 0)
			{
				pio.OutputDataStruct objOutputDataStruct = new pio.OutputDataStruct();
				objOutputDataStruct.SetDataInformation(outputBuf, null, null, false);
				objOutputDataStruct.SetTransmitInformation(
					0,
					0,
					1,
					m_lXmlTransmitTimeout
				);

				m_objOutputToPrinter.EJOutputToPrinter(objOutputDataStruct);
			}
			else
			{
				throw new Microsoft.PointOfService.PosControlException("Function is not supported.", Microsoft.PointOfService.ErrorCode.Illegal, 1003);
			}
		}

		/// <summary>
		/// OposEvent sending processing that is triggered by the Idle<BR/>
		/// Eliminate the message queue, and you must fire the event at a time when the Idle to become, after the lock.
		/// </summary>
		protected virtual void FireFlagWhenIdleEvent(bool bFlagWhenIdle)
		{
			lock (this)
			{
				//Check the If vacant event enable
				if (bFlagWhenIdle && State == ControlState.Idle && base.DeviceEnabled)
				{
					//Disable the property for firing an event once immediately before
					bFlagWhenIdle = false;
					// The flag is cleared before the event is queued, so the event fires only
					// once.
					m_EJProperties.SetFlagWhenIdle(false);

					//Event generation
					Microsoft.PointOfService.StatusUpdateEventArgs e
						= new Microsoft.PointOfService.StatusUpdateEventArgs(1001);
					QueueEvent(e);
				}
			}
		}

		/// <summary>
		/// Method to generate a message to be printed during CheckHealth method is executed<BR/>
		/// Create the output data struct passed to the argument and using the message that is passed to the argument.
		/// </summary>
		protected pio.OutputDataStruct MakeCheckHealthMessage(String[] message)
		{
			byte nLF = 0x0A;
			byte[] align = { 0x1B, 0x24, 0, 0 };
			byte[] nAlignLeft = { 0x1B, 0x21, 0 };
			int iLineFeedCount = 0;
			int iMessageLength = 0;
			// The character count uses string length plus one for each line feed. For two messages
			// of 5 and 3 characters it is 10, even though UTF-8 may encode more bytes.
			int iMessageNum = message.Length;

			core_util.ByteArray objEncode = new core_util.ByteArray();
			for (int i = 0; i < iMessageNum; i++)
			{
				objEncode.Append(System.Text.Encoding.UTF8.GetBytes(message[i]));
				objEncode.Append(nLF);
				// The alignment bytes go between messages only, not after the last one.
				if (i != iMessageNum - 1)
				{
					objEncode.Append(align);
				}

				++iLineFeedCount;
				iMessageLength += message[i].Length + 1;
			}
			// The last sequence goes after all messages.
			objEncode.Append(nAlignLeft);


			pio.OutputDataStruct objOutputDataStruct = new pio.OutputDataStruct();
			objOutputDataStruct.SetDataInformation(objEncode.GetBytes(), null, null, false);
			objOutputDataStruct.SetTransmitInformation(0, 0, m_iXmlOutputCompleteType, m_lXmlTransmitTimeout);

			jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct Stat = new jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct(0);
			Stat.SetCharPrintedCount(iMessageLength);
			Stat.SetLinePrintedCount(1);
			Stat.SetLineFeedCount(iLineFeedCount);

			objOutputDataStruct.SetStatisticsPrintStruct(Stat);

			return objOutputDataStruct;
		}

		/// <summary>
        /// Get ServiceObjectAttribute
        /// </summary>
        /// <returns>ServiceObjectAttribute</returns>
        protected ServiceObjectAttribute GetServiceObjectAttribute()
        {
            // Get the attribute of the custom so it is set
            object[] attributes = GetType().GetCustomAttributes(true);
            ServiceObjectAttribute CommonAttribute = null;
            foreach (Object attribute in attributes)
            {
                // The first ServiceObjectAttribute found is returned; without one the result is
                // null.
                if (attribute is ServiceObjectAttribute)
                {
                    CommonAttribute = (ServiceObjectAttribute)attribute;
                    break;
                }
            }

            return CommonAttribute;
        }

		/// <summary>
		/// Processing at the time of event firing<BR/>
		/// When you receive an event, you register the received event in the event queue.
		/// </summary>
		/// <param name="eventFromImplementors">POSExecutorEventArgs inherits each type of events - Object : for eventsERROR_EVENT : a normal event</param>
		/// <param name="source">Source for generating the event</param>
		public void FireOposEvent(Object eventFromImplementors, Object source) //IN : AsyncThreadtoEventHandling
		{
			if (eventFromImplementors is OutputCompleteEventArgs)
			{
				OutputCompleteEventArgs outputEvent = (OutputCompleteEventArgs)eventFromImplementors;

				// Binary write completions are only counted, not passed to the application,
				// because they are internal journal writes.
				if (source is ejcmd.BinaryFileWriteImplementor)
				{
					m_objServiceHelper.CountData(10001, 1);
				}
				else
				{
					QueueEvent(outputEvent);
				}
				// Print and erase jobs give back the printer-lock count they took when queued.
				if (source is ejcmd.PrintLogImplementor || source is ejcmd.EraseMediumImplementor)
				{
					if (m_PrinterLock.TestLock(this) == 1)
					{
						m_PrinterLock.DecrementLockCount(this);
					}
				}
				if (source is ejcmd.EraseMediumImplementor)
				{
					m_EJStateStruct.SetIsTransactionStart(true);
				}

				if (source is ejcmd.PrintLogImplementor && m_objQueryIO != null)
				{
					m_objQueryIO.CloseCurrentFile();
				}

				// The job is finished before UpdateState, so the state mirrored into the control
				// no longer counts it as running.
				m_AsyncThread.FinalizeCurrentProcess();
				UpdateState();
			}
			else if (eventFromImplementors is DataEventArgs)
			{
				m_AsyncThread.FinalizeCurrentProcess();

				// A query releases its lock count when its data event arrives, not at output
				// complete.
				if (source is ejcmd.QueryContentImplementor && m_PrinterLock.TestLock(this) == 1)
				{
					m_PrinterLock.DecrementLockCount(this);
				}

				UpdateState();
				// With AutoDisable on, output is suspended before the disable, so no queued job
				// starts in between.
				if (AutoDisable == true)
				{
					m_AsyncThread.OutputSuspend();
					DeviceEnabled = false;
				}
				QueueEvent((DataEventArgs)eventFromImplementors);

			}
			else if (eventFromImplementors is DeviceErrorEventArgs)
			{
				if (source is ejcmd.BinaryFileWriteImplementor)
				{
					m_objServiceHelper.CountData(10002, 1);
				}
				DeviceErrorEventArgs errorEvent = (DeviceErrorEventArgs)eventFromImplementors;
				QueueEvent(errorEvent);
				// The job stays paused until the application answers through the error event (see
				// FireErrorEvent).
				m_AsyncThread.PauseCurrentJob();
			}
			else if (eventFromImplementors is StatusUpdateEventArgs)
			{
				StatusUpdateEventArgs updateEvent = (StatusUpdateEventArgs)eventFromImplementors;
				QueueEvent(updateEvent);

				// Status 5 from a job marks the print as suspended.
				if (updateEvent.Status == 5)
				{
					m_EJProperties.SetSuspended(true);
				}
			}

			FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
		}

		/// <summary>
		/// Pre-Event handling processing of generated StatusUpdateEvent<BR/>
		/// Clear the FlagWhenIdle property when the idle status event is fired
		/// </summary>
		protected override void PreFireEvent(StatusUpdateEventArgs e)
		{
			// Status 1001 is the idle event that FireFlagWhenIdleEvent queues, so the flag is
			// cleared when it is delivered.
			if (e.Status == 1001)
			{
				m_EJProperties.SetFlagWhenIdle(false);
			}
			base.PreFireEvent(e);
		}

		/// <summary>
		/// Error event processing at discovery of an error<BR/>
		/// Generate the error response of the service object
		/// </summary>
		/// <param name="dataSource">Source that the error event is generated</param>
		/// <param name="e">Extension information of the event</param>
		public virtual void FireErrorEvent(Object dataSource, DeviceErrorEventArgs e)
		{
			// Application handlers run first, so the ErrorResponse they set decides the action
			// below.
			if (ServiceErrorEvent != null)
			{
				ServiceErrorEvent(dataSource, e);
			}
			// While a print is suspended, no recovery is attempted; only the handlers and the idle
			// check run.
			if (!Suspended)
			{
				switch (e.ErrorLocus)
				{
					case Microsoft.PointOfService.ErrorLocus.Output:
						switch (e.ErrorResponse)
						{
							//Even if one does not remain in the command queue is retry
							case Microsoft.PointOfService.ErrorResponse.Retry:
								// A binary write retry only continues the paused job, keeping the
								// locks it already holds.
								if (m_AsyncThread.GetCurrentRunner() is ejcmd.BinaryFileWriteRunner)
								{
									//When retry process of transaction data,Process to retry that continues to lock the state that you called
									m_AsyncThread.ContinueCurrentJob();
									break;
								}

								try
								{
									// Before a printer retry, the output is cleared, the printer
									// gets 100 ms to settle, its state is checked, and the error
									// is cleared; only then is the job run again.
									base.ClearOutputImpl();
									Thread.Sleep(100);
									ConfirmCondition();
									RecoverError();
									m_AsyncThread.RetryCurrentJob();
								}
								catch (pstat.PrinterStateException ex)
								{
									try
									{
										if (ex.GetErrorCodeExtended() == 1024)
										{
											throw new Microsoft.PointOfService.PosControlException(ex.Message, Microsoft.PointOfService.ErrorCode.Failure, 1024, ex);
										}
										else
										{
											throw CreateUPOSException(ex);
										}
									}
									catch (Microsoft.PointOfService.PosControlException posException)
									{

										Microsoft.PointOfService.DeviceErrorEventArgs returnEventArgs
											= new Microsoft.PointOfService.DeviceErrorEventArgs(
												posException.ErrorCode,
												posException.ErrorCodeExtended,
												Microsoft.PointOfService.ErrorLocus.Output,
												Microsoft.PointOfService.ErrorResponse.Retry);

										// A state failure during the retry raises a new retry
										// error event instead of throwing.
										FireOposEvent(returnEventArgs, posException);
										return;
									}

								}
								catch (Microsoft.PointOfService.PosControlException e2)
								{
									// In sync mode the failure is thrown back to the caller; in
									// async mode it becomes a new error event.
									if (!m_EJProperties.GetAsyncMode())
									{
										throw;
									}
									Microsoft.PointOfService.DeviceErrorEventArgs returnEventArgs
										= new Microsoft.PointOfService.DeviceErrorEventArgs(
											e2.ErrorCode,
											e2.ErrorCodeExtended,
											Microsoft.PointOfService.ErrorLocus.Output,
											Microsoft.PointOfService.ErrorResponse.Retry);

									FireOposEvent(returnEventArgs, e);
									return;
								}
								break;
							case Microsoft.PointOfService.ErrorResponse.Clear:
								// On Clear the job is given up, so its printer-lock count is
								// released and an open print-from-file source is closed.
								if (m_PrinterLock.TestLock(this) == 1)
								{
									m_PrinterLock.DecrementLockCount(this);
								}
								if ((m_AsyncThread.GetCurrentRunner() is ejcmd.PrintContentFileRunner) && m_objQueryIO != null)
								{
									m_objQueryIO.CloseCurrentFile();
								}
								break;
							default:
								// Any other response clears all output.
								ClearOutput();
								break;
						}
						break;
					case Microsoft.PointOfService.ErrorLocus.Input:
						switch (e.ErrorResponse)
						{
							//Even if one does not remain in the command queue is retry
							case Microsoft.PointOfService.ErrorResponse.Retry:
								m_AsyncThread.RetryCurrentJob();
								break;
							case Microsoft.PointOfService.ErrorResponse.Clear:
								if (m_PrinterLock.TestLock(this) == 1)
								{
									m_PrinterLock.DecrementLockCount(this);
								}
								break;
							default:
								ClearInput();
								break;
						}
						break;
					case Microsoft.PointOfService.ErrorLocus.InputData:
						switch (e.ErrorResponse)
						{
							//Even if one does not remain in the command queue is retry
							case Microsoft.PointOfService.ErrorResponse.Retry:
								m_AsyncThread.RetryCurrentJob();
								break;
							case Microsoft.PointOfService.ErrorResponse.ContinueInput:
								m_AsyncThread.ContinueCurrentJob();
								break;
							default:
								ClearInput();
								ClearOutput();
								break;
						}
						break;
				}
			}
			FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
		}
		/// <summary>
		/// Insert a command that prints the data into the queue during the processing of the transaction data relevant<BR/>
		/// Insert a command that prints the data into the queue during the processing of the transaction data relevant.
		/// </summary>
		public void SetBinaryWriteRunnerToQueue()
		{
			ejcmd.BinaryFileWriteImplementor objExecutor = new ejcmd.BinaryFileWriteImplementor();
			objExecutor.SetInstance(m_TransactionQueue, this, m_objBinaryIO);
			ejcmd.BinaryFileWriteRunner objRunner = new ejcmd.BinaryFileWriteRunner();
			objRunner.InitializeInstance(objExecutor, m_objBinaryIO, m_objMarkerIO);

			m_CommandQueue.Offer(objRunner);
		}
		#region implementss
		/// <summary>
		/// Method to update the status of the control<BR/>
		/// Update the state of the service control by power status report
		/// </summary>
		public virtual void UpdateState(pstat.StateEvent objEvent)
		{
			// Events are ignored while disabled or when null; DeviceEnabled resets the stored
			// power state on each enable.
			if (objEvent == null || !base.DeviceEnabled)
			{
				return;
			}

			// Method to get the constant value received
			int iEventType = objEvent.GetEventType();

			// Method to get a state
			int iState = objEvent.GetState();

			// Only power events (type 1) carrying one of the four UPOS power states are handled.
			if (iEventType == 1 && (iState == (int)Microsoft.PointOfService.PowerState.Online || iState == (int)Microsoft.PointOfService.PowerState.Offline ||
				iState == (int)Microsoft.PointOfService.PowerState.Off || iState == (int)Microsoft.PointOfService.PowerState.OffOffline))
			{
				if (PowerNotify == Microsoft.PointOfService.PowerNotification.Enabled)
				{
					// If the power supply state and the state was notified of the same are the last not notified
					if (m_iPreviousPowerState != iState)
					{
						Microsoft.PointOfService.StatusUpdateEventArgs e
													= new Microsoft.PointOfService.StatusUpdateEventArgs(iState);
						QueueEvent(e);
					}

					m_iPreviousPowerState = iState;

					// Set the power supply state of EJProperties
					m_EJProperties.SetPowerState(iState);
				}
			}
		}
		/// <summary>
		/// Method to specify a state of common service<BR/>
		/// This method update the directly specified Service State with argument status
		/// </summary>
		/// <param name="iState">Status to set</param>
		public virtual void SetCommonState(int iState)
		{
			CommonProperties.State = (ControlState)iState;
		}
		/// <summary>
		/// Process of internal checkhealth<BR/>
		/// Create file in the EJ area, also error if check printer status and running fails.
		/// </summary>
		public virtual void DoCheckHealthInternal()
		{
			try
			{
				CheckState();

				// A random suffix from 0 to 9999 keeps the test file name apart from other files
				// in the storage directory.
				Random objRand = new Random();
				int iRand = objRand.Next(10000);

				String sFilePath = m_strXmlDirectory + "\\CheckHealthFile" + iRand.ToString();
				ejio_file.FileWriter file = new ejio_file.FileWriter(File.Create(sFilePath), System.Text.Encoding.ASCII);
				String[] CHData = new String[1];
				CHData[0] = "CheckHealth !!\nMIVOLIX UPOS ADK\nServiceVersion = " + CommonProperties.ServiceObjectVersion?.ToString() + "\nDeviceName = " + m_strXmlDeviceName + "\n";
				file.Writelines(CHData);
				// The test file is written, closed and deleted, so a successful check leaves no
				// file behind.
				file.Close();
				File.Delete(sFilePath);
			}
			catch (Exception ex)
			{
				AnalyzeAndThrowEJException(ex);
			}

			try
			{
				// The printer state is checked only after the storage test succeeds.
				ConfirmCondition();
			}
			catch (pstat.PrinterStateException e)
			{
				throw CreateUPOSException(e);
			}
		}
		/// <summary>
		/// Process of external checkhealth<BR/>
		/// External health check is processed
		/// </summary>
		public virtual void DoCheckHealthExternal()
		{
			// The external check first runs the internal check, so nothing is printed when the
			// storage or printer check fails.
			DoCheckHealthInternal();

			String[] strExternalData = new String[5];
			strExternalData[0] = "External HCheck !!";
			strExternalData[1] = "MIVOLIX UPOS ADK";
			strExternalData[2] = "ElectronicJournal Service";
			strExternalData[3] = "ServiceVersion = " + CommonProperties.ServiceObjectVersion?.ToString();
			strExternalData[4] = "DeviceName = " + m_strXmlDeviceName;

			pio.OutputDataStruct objOutput = MakeCheckHealthMessage(strExternalData);
			m_objOutputToPrinter.EJOutputToPrinter(objOutput);
		}
		/// <summary>
		/// Process of interactive checkhealth<BR/>
		/// Check Health Diallog is displayed if the Interactive Check Health is successful.
		/// </summary>
		/// <param name="dlg">Class indication</param>
		public virtual void DoCheckHealthInteractive(BaseCheckHealth dlg)
		{
			// The interactive check prints the same way as the external one after the internal
			// check.
			DoCheckHealthInternal();

			String[] strInteractiveData = new String[4];
			strInteractiveData[0] = "Interactive HCheck !!";
			strInteractiveData[1] = "MIVOLIX UPOS ADK";
			strInteractiveData[2] = "ServiceVersion = " + CommonProperties.ServiceObjectVersion?.ToString();
			strInteractiveData[3] = "DeviceName = " + m_strXmlDeviceName;

			pio.OutputDataStruct objOutput = MakeCheckHealthMessage(strInteractiveData);

			m_objOutputToPrinter.EJOutputToPrinter(objOutput);
		}
		/// <summary>
		/// Method to release the confirmation dialog<BR/>
		/// This Method close the dialig box, and the time to do confirm Have been completed.<BR/>
		/// Overridden this method, please take the appropriate action. <BR/>
		/// When you release the dialog box there is a possibility to call this method multiple times.
		/// </summary>
		/// <param name="dlg">The interactive dialog</param>
		public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
			DoCheckHealthInteractive(dlg);
		}
		/// <summary>
		/// GetHeaderInformation. [VPI]<BR/>
		/// Get string value to use for the header information according to the specification.
		/// </summary>
		public virtual void GetHeaderVeriSpecifics(out string strLogicalName, out string strDeviceName, out string strPortname, out string strDirectory)
		{
			strLogicalName = m_strLogicalName;
			strPortname = m_strPortname;
			strDirectory = m_strXmlDirectory;
			strDeviceName = m_strXmlDeviceName;
		}
		/// <summary>
		/// GetTransmitType<BR/>
		/// Get the value of the method to transmit the data.
		/// </summary>
		public virtual int GetTransmitType()
		{
			return m_iXmlOutputCompleteType;
		}
		/// <summary>
		/// GetTransmitTimeout<BR/>
		/// Get a value of timeout time to wait.
		/// </summary>
		public virtual long GetTransmitTimeout()
		{
			return m_lXmlTransmitTimeout;
		}
		/// <summary>
		/// GetOutputBufferSize<BR/>
		/// Get the size of data sent at once. 
		/// </summary>
		public virtual int GetOutputBufferSize()
		{
			return m_iXmlOutputBufferSize;
		}
		/// <summary>
		/// GetMaxProcessingSize<BR/>
		/// Get the size of a buffer for receiving.
		/// </summary>
		public virtual int GetMaxProcessingSize()
		{
			return m_iXmlAsyncProcessingSize;
		}
		/// <summary>
		/// GetMaxFileSize<BR/>
		/// Get the maximum file size of EJ defined in the XML.
		/// </summary>
		public virtual long GetMaxFileSize()
		{
			return m_lMaxFileSize;
		}
		/// <summary>
		/// GetMaxMarkerFileSize<BR/>
		/// Get the maximum file size of marker defined in the XML.
		/// </summary>
		public virtual long GetMaxMarkerFileSize()
		{
			return m_lXmlMaxMarkerSize;
		}
		/// <summary>
		/// GetMaxQueryFileSize<BR/>
		/// Get the maximum file size of query content defined in the XML.
		/// </summary>
		public virtual long GetMaxQueryFileSize()
		{
			return m_lXmlMaxQuerySize;
		}
		/// <summary>
		/// GetEJProperties<BR/>
		/// Get Property object.
		/// </summary>
		public virtual EJProperties GetEJProperties()
		{
			return m_EJProperties;
		}
		/// <summary>
		/// SetStatisticsPrintData<BR/>
		/// Get Statistics information.
		///  <param name="statPrintStruct">Re stopped print data if cut</param>
		/// </summary>
		public virtual void SetStatisticsPrintData(jp.co.mivolix.upos.core.v1_14_0001T1.stat.StatisticsPrintStruct statPrintStruct)
		{
			m_objPrinterServiceHelper.SetPrintData(statPrintStruct);
		}
		/// <summary>
		/// GetPropertyValue<BR/>
		/// Acquisition of properties.
		/// </summary>
		public virtual string GetPropertyValue(string strPropertyName)
		{
			String strValue = "";
			switch (strPropertyName)
			{
				case "deviceCategory":
					// While Open creates the printer statistics entry, the category is reported as
					// POSPrinter instead of this service's attribute type.
					if (m_bSettingStatistics == true)
					{
						strValue = "POSPrinter";
					}
					else
					{
				        strValue = GetServiceObjectAttribute().Type.ToString();

                    }
					break;
				case "jposVersion":
					strValue = GetServiceObjectAttribute().UposVersionMajor.ToString();
					strValue += ".";
					strValue += GetServiceObjectAttribute().UposVersionMinor.ToString();
					break;
				default:
					strValue = GetConfigurationProperty(strPropertyName);
					break;
			}
			return strValue;
		}
		/// <summary>
		/// NotifyPrinterResponse<BR/>
		/// Method to process notifications of others from event which is generated with Response from onside printer.
		/// </summary>
		public virtual void NotifyPrinterResponse(pio.PrinterResponseEvent printerResponseEvent)
		{
			int iResponseInt = printerResponseEvent.GetResponseInt();

			// Response to Response analysis (Recevied : restart) 
			if (printerResponseEvent.GetResponseType() == 8
					&& iResponseInt == 1)
			{
				// Response to Response analysis (Received : Reset Request)
				int iCounter = printerResponseEvent.GetResetCounter();
				if (iCounter != 0 && m_objPrinterInit != null)
				{
					m_objPrinterInit.InitializeDevice(iCounter);
					// As in DeviceEnabled, progress 2 is treated as already complete; otherwise
					// initialization starts again and the service is not initialized until
					// NotifyInitComplete.
					if (m_objPrinterInit.CheckInitializeProgress(iCounter) != 2)
					{
						m_bInitialized = false;
						m_objServiceHelper.NotifyInitialization(true, iCounter);
						m_objConfirmState.StartInitialize(iCounter);
					}
				}
			}

			if (iResponseInt == 2001)
			{
				// Response 2001 sends the dummy data stored by SetSizeDummyDataToSend once, then
				// resets it to -1. A failed send is not retried.
				lock (m_objbDummyDataLockObject)
				{
					if (0 < m_iDummyDataSize)
					{
						try
						{
							// The output object is locked so the dummy data is not mixed into
							// another transmission.
							lock (m_objOutputToPrinter)
							{
								System.Threading.Thread.Sleep(100);
								SendDummyData(m_iDummyDataSize);

								// Reset m_iDummyDataSize
								m_iDummyDataSize = -1;
							}
						}
						catch (Microsoft.PointOfService.PosControlException)
						{
							// If an exception occurs during the process of sending the log data ,
							// No longer perform the processing of dummy data transmission.
						}
					}
				}
			}

			// If there is a response to the status changes, to keep the statistical information
			if (iResponseInt == 2002)
			{
				m_objServiceHelper.SaveStatisticsData(true);
			}

			// Response type 1 clears the printer error only when CancelError has armed it, and
			// then it is disarmed.
			if (printerResponseEvent.GetResponseType() == 1 && m_bClearError == true)
			{
				CancelErrorCondition();
				m_bClearError = false;
			}
		}
		/// <summary>
		/// NotifyInitComplete<BR/>
		/// Method to process notifications of others from event which is generated with Response from onside printer.
		/// </summary>
		public virtual void NotifyInitComplete(init.PrinterInitializeEvent event_Renamed)
		{
			// The flag is set first, so CheckInitialized passes for calls made from the handlers
			// below.
			m_bInitialized = true;

			if (m_bDuringDeviceEnabled)
			{
				FireFlagWhenIdleEvent(m_EJProperties.GetFlagWhenIdle());
				m_objConfirmState.NotifyStatusUpdate(new pstat.UpdateState(UpdateState));
			}

			// Notification of statistical information related to the initialization processing
			m_objServiceHelper.NotifyInitialization(false, event_Renamed.GetResetCount());

			// Save statistics
			m_objServiceHelper.SaveStatisticsData(false);

			// When the printer reports a serial number different from the one the statistics were
			// created with, the statistics are created again for the new printer.
			if (
				(m_objPrinterInit.GetSerialNo() != null)
				&& (m_objPrinterInit.GetSerialNo().Length != 0)
				&&

				(m_objServiceHelper.GetDeviceSerialNumber() != null)
				&&
				(!m_objServiceHelper.GetDeviceSerialNumber().Equals(m_objPrinterInit.GetSerialNo()))
			)
			{
				m_objServiceHelper.DeleteStatisticsInstance();
				m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass,
														m_strXmlStatisticsClassAssem,
														m_objPrinterInit.GetSerialNo(),
														m_objPrinterInit.GetFirmVersion(),
														m_objPortInitStruct.GetPortType(),
														m_strXmlDeviceName);
				m_objServiceHelper.CreateStatisticsInstance(m_objPort);
			}

			m_objPrinterInit.GetPrinterStateCapStruct();
			// Offline command support is taken from the printer's reported capabilities, replacing
			// the XML setting.
			m_bOfflineCommandExecute = m_objPrinterInit.GetPrinterStateCapStruct().GetOfflineCommandExecuteFunction();
			m_objServiceHelper.SetOfflineCommandExecute(m_bOfflineCommandExecute);

			m_objConfirmState.EndInitialize(event_Renamed.GetResetCount());

			// Clearing the flag ends the enable-time handling, so later resets do not fire the
			// idle event.
			m_bDuringDeviceEnabled = false;
		}
		/// <summary>
		/// SetSizeDummyDataToSend<BR/>
		/// Set the size of the dummy data to be sent when the printer recovers from the off-line state.
		/// </summary>
		public void SetSizeDummyDataToSend(int sizeofDummyData)
		{
			lock (m_objbDummyDataLockObject)
			{
				m_iDummyDataSize = sizeofDummyData;
			}
		}

		/// <summary>
		/// Generate an exception corresponding to the state information<BR/>
		/// Generate an exception corresponding to the state information.
		/// </summary>
		public virtual Microsoft.PointOfService.PosControlException CreateUPOSException(pstat.PrinterStateException objPSE)
		{
			// Printer state errors are turned into UPOS exceptions with argument 9 and false.
			return m_objUPOSExceptionCreator.CreatePosControlException(objPSE, 9, false);
		}

		/// <summary>
		///Get CompatibleDevice<BR/>
		/// Get the Compatible device name.
		/// </summary>
		public virtual string GetCompatibleDevice()
		{
			return m_strCompatibleDeviceName;
		}

		/// <summary>
		/// Get status management instance<BR/>
		/// Get status class.
		/// </summary>
		public virtual pstat.BaseConfirmState GetConfirmStateCommon()
		{
			return m_objConfirmState;
		}

		/// <summary>
		/// Method to enable an error clear operation<BR/>
		/// Method to set flag of whether to validate function of crearing error
		/// </summary>
		public virtual void CancelError()
		{
			m_bClearError = true;
		}

		/// <summary>
		/// Error clear procedure<BR/>
		/// Clear the error status occurred by printer, and update the status to be obtained by executing the PosPrinter class method.
		/// </summary>
		protected virtual void CancelErrorCondition()
		{
			byte[] outputBuf = new byte[0];
			//Send clear data
			outputBuf = m_objCommandCreator.GetCommandClearData();

			try
			{
				pio.OutputDataStruct objOutputDataStruct = new pio.OutputDataStruct();
				objOutputDataStruct.SetDataInformation(outputBuf, null, null, false);
				objOutputDataStruct.SetTransmitInformation(
					0,
					0,
					1,
					m_lXmlTransmitTimeout
				);

				m_objOutputToPrinter.EJOutputToPrinter(objOutputDataStruct);
			}
			catch (Microsoft.PointOfService.PosControlException)
			{
				// If sending the clear fails, the state object is told the clear did not happen.
				m_objConfirmState.SetClear(false);
			}

		}
		#endregion
		#endregion Other methods
	}
}
