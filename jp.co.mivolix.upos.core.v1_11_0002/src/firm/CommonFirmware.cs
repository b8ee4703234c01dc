using System;
using System.Text;

namespace jp.co.mivolix.upos.core.v1_11_0002.firm {
    /// <summary>
    /// <p>Class used for firmware update</p>
    /// </summary>
    public class CommonFirmware : BaseFirmware, BaseNotifyFirmCondition
    {
        ///<summary>Class of firmware processing.</summary>
        protected internal BaseNotifyFirmProcess m_objBaseNotifyFirmProcess = null;

        ///<summary>Listener of firmware processing.</summary>
        protected internal BaseFirmEventListener m_objFirmEventListener = null;

        ///<summary>Structure of the firmware processing port information.</summary>
        protected internal FirmPortInfoStruct m_objFirmPortInfoStruct = null;

        ///<summary>Structure used for the record of log.</summary>
        protected internal FirmwareLogStruct m_objFirmwareLogStruct = null;

        ///<summary>Indicates whether the record of log is done or not.</summary>
        protected internal bool m_bRecordLog = false;

        ///<summary>Indicates whether the event wait register.</summary>
        protected internal bool m_bWaitEventRegist = false;

        ///<summary>Indicates logical port name</summary>
        protected internal string m_strLogicalPortName = "";

        ///<summary>Indicates, firmware range of progress. In fact the progress update.</summary>
        protected internal int m_iFirmProgressRange = 0;

        ///<summary>Indicates, the OS is whether the Windows.</summary>
        protected internal bool m_bWindowOS = true;

        ///<summary>Indicates, which port the PortHandler uses.</summary>
        protected internal bool m_bPortHandlerPortUsed = false;

        ///<summary>It is saved the process during processing of firmware.</summary>
        protected internal volatile int m_iCurrentProcess = int.MinValue;

        ///<summary>Progress of the firmware update.</summary>
        protected internal volatile int m_iUpdateProgress = 0;

        ///<summary>It is saved after execution of the firmware update is the result code.</summary>
        protected internal volatile int m_iUpdateResultCode = -1;

        ///<summary>Object to wait until notified by another thread.</summary>
        protected internal object m_objUpdateLockObject = new Object();

        ///<summary>Object to wait until notified by another thread.</summary>
        protected internal object m_objWaitEventRegistObject = new Object();

        ///<summary>Object used to wait for the end of firmware processing.</summary>
        protected internal object m_objFirmwareLockObject = new Object();

        ///<summary>Indicates whether the progress update thread.</summary>
        protected internal ProgressThread m_objProgressThread = null;

        ///<summary>Indicates whether the firmware update thread.</summary>
        protected internal UpdateFirmwareThread m_objUpdateThread = null;

        ///<summary>Indicates whether the update firmware recover thread.</summary>
        protected internal RecoverThread m_objRecoverThread = null;

        ///<summary>Log file.</summary>
        protected internal System.IO.FileInfo m_objLogFile = null;

        ///<summary>Maximum size of the log file.</summary>
        protected internal int m_iLogFileMaxSize = 0;

        ///<summary>Directory of the log file.</summary>
        protected internal string m_strLogFilePathName = "";

        ///<summary>Indicates whether all progress events are notified.</summary>
        protected internal bool m_bNotifyAllProgressEvent = false;

        ///<summary>Indicates whether the update waits for a notification.</summary>
        protected internal bool m_bUpdateLockObject = false;

        ///<summary>Indicates whether this instance runs firmware processing.</summary>
        protected internal volatile bool m_bFirmwareProcessFlag = false;

        ///<summary>Indicates whether any instance runs firmware processing.</summary>
        protected internal static bool g_bAnotherFirmwareProcessFlag = false;

        ///<summary>Lock object for the firmware processing flag of all instances.</summary>
        protected internal static object g_objAnotherFirmwareProcessObject = new Object();

        ///<summary>Number of initialized firmware instances.</summary>
        protected internal static int g_iAnotherFirmwareProcessCount = 0;

        ///<summary>Lock object for the number of initialized firmware instances.</summary>
        protected internal static object g_objAnotherFirmwareProcessCountObject = new Object();

        /// <summary>
        /// <p>Initializes the firmware. <BR />
        /// Add the argument.</p>
        /// </summary>
        /// <param name="objFirmwareInitStruct">
        /// <p>Argument of structure data.</p>
        /// </param>
        /// <returns>
        /// <p>Processing result true:Success false:Failure.</p>
        /// </returns>
        public bool InitializeFirmware(FirmwareInitStruct objFirmwareInitStruct)
        {
            // A null structure is rejected before the shared instance count is touched, so a bad
            // call leaves the native layer's reference count unchanged.
            if (objFirmwareInitStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objFirmwareInitStruct");
            }


            bool bRet = true;
            // The count is shared by every instance in the process. Only the first instance calls
            // NativeInitialize. If that call fails, the method returns false before the count is
            // raised, so a later instance retries the native initialization.
            lock (g_objAnotherFirmwareProcessCountObject)
            {
                if (g_iAnotherFirmwareProcessCount == 0)
                {
                    // Perform per-process progressing.
                    bRet = FirmNativeAccess.NativeInitialize();

                    if (bRet == false)
                    {
                        return false;
                    }
                }
                // Every successful InitializeFirmware adds one here, and FinalizeFirmware must
                // remove it. NativeFinalize runs only when the last instance finalizes.
                g_iAnotherFirmwareProcessCount++;
            }


            // Check using port
            if (objFirmwareInitStruct.GetPortInitStruct() is jp.co.mivolix.pos.comm.v3_0001.PortHandlerInitStruct)
            {
                // This flag must be set before CreatePortInfoStruct runs, because that method
                // reads it to skip the serial settings and to force the communication type.
                m_bPortHandlerPortUsed = true;
                m_strLogicalPortName = ((jp.co.mivolix.pos.comm.v3_0001.PortHandlerInitStruct)objFirmwareInitStruct.GetPortInitStruct()).GetLogicalPortName();
            }


            m_objFirmEventListener = objFirmwareInitStruct.GetFirmEventListener();
            m_objBaseNotifyFirmProcess = objFirmwareInitStruct.GetNotifyProcess();
            m_iFirmProgressRange = objFirmwareInitStruct.GetFirmProgressRange();
            m_objFirmwareLogStruct = objFirmwareInitStruct.GetLogStruct();

            // Setting of notifyAllProgressEvent method
            m_bNotifyAllProgressEvent = objFirmwareInitStruct.GetNotifyAllProgressEvent();


            // Null comes back when the port type or any serial setting has no mapping.
            // Initialization then stops with an exception, but the instance count above has
            // already been raised.
            m_objFirmPortInfoStruct = CreatePortInfoStruct(objFirmwareInitStruct.GetPortInitStruct());
            if (m_objFirmPortInfoStruct == null)
            {
                throw new Microsoft.PointOfService.PosControlException("initializeFirmware", (Microsoft.PointOfService.ErrorCode)(-1), 0);
            }

            // Setting of maximum size of the log file
            if (m_objFirmwareLogStruct != null)
            {
                // Logging is switched on as soon as a log structure is supplied. It is switched
                // off again only if the empty log file cannot be created.
                m_bRecordLog = true;
                // Check and create log output folder
                m_strLogFilePathName = GetLogFileDirectoryName();
                System.IO.FileInfo objLogFileInfo = new System.IO.FileInfo(m_strLogFilePathName);
                // CreateDirectory also creates missing parent folders and does nothing if the
                // folder already exists.
                System.IO.Directory.CreateDirectory(objLogFileInfo.FullName);

                string strLogFileFullName = GetLogFileFullName(m_objFirmwareLogStruct.GetLogFileName());
                m_objLogFile = new System.IO.FileInfo(strLogFileFullName);
                // The configured size is in kilobytes. For example, 64 becomes 65536 bytes, and 0
                // turns off the size check in WriteLogFile.
                m_iLogFileMaxSize = m_objFirmwareLogStruct.GetLogFileSize()*1024;

                // An existing file, or a directory with the same name, is left as it is; only a
                // missing path gets a new empty file. WriteLogFile later writes only if the file
                // exists.
                if (!(System.IO.File.Exists(m_objLogFile.FullName) ||
                    System.IO.Directory.Exists(m_objLogFile.FullName)))
                {
                    try
                    {
                        if (!m_objLogFile.Exists)
                        {
                            System.IO.FileStream objStream = m_objLogFile.Create();
                            objStream.Close();
                        }
                    }
                    catch(System.IO.IOException)
                    {
                        m_bRecordLog = false;
                    }
                }
            }


            // Creates a thread that runs the firmware update
            m_objUpdateThread = new UpdateFirmwareThread();
            m_objUpdateThread.SetNotifyFirmCondition(this);
            m_objUpdateThread.Start();
            m_objUpdateThread.SuspendThread();

            // Create a progress monitoring thread
            m_objProgressThread = new ProgressThread();
            m_objProgressThread.SetNotifyFirmCondition(this);
            m_objProgressThread.Start();
            m_objProgressThread.SuspendThread();

            // Create an error monitoring thread
            m_objRecoverThread = new RecoverThread();
            m_objRecoverThread.SetNotifyFirmCondition(this);
            // The recover thread also needs the process object, because it is resumed after
            // ProcessEndOfFirm fails.
            m_objRecoverThread.SetNotifyFirmProcess(m_objBaseNotifyFirmProcess);
            m_objRecoverThread.Start();
            m_objRecoverThread.SuspendThread();

            return true;
        }

        /// <summary>
        /// <p>Create the port information structure. <BR />
        /// Initialize the <VAR>FirmPortInfoStruct</VAR>.</p>
        /// </summary>
        /// <param name="objPortInitStruct">
        /// <p>Port initialization structure. Serial settings are only read for a serial port.</p>
        /// </param>
        /// <returns>
        /// <p>Port information structure</p>
        /// </returns>
        protected internal FirmPortInfoStruct CreatePortInfoStruct(jp.co.mivolix.pos.comm.v3_0001.PortInitStruct objPortInitStruct)
        {
            FirmPortInfoStruct objFirmPortInfoStruct = null;
            // Once any setting has no mapping, bCreate stays false and no structure is built. The
            // later conversions still run, but their results are ignored.
            bool bCreate = true;

            int iCommunicationType = -1;
            int iBaudRate = -1;
            int iByteSize = -1;
            int iParity = -1;
            int iStopBit = -1;

            // Setting of Communication Type
            iCommunicationType = ConvertCommunicationType(objPortInitStruct.GetPortType());
            if (iCommunicationType == -1)
            {
                bCreate = false;
            }

            // Serial settings are read only for a directly opened serial port (type 0). For every
            // other port they stay -1. The cast to SerialInitStruct relies on type 0 always
            // arriving as that class.
            if (m_bPortHandlerPortUsed == false)
            {
                // Setting of a serial port
                if (bCreate && iCommunicationType == 0)
                {
                    // Setting of Baud Rate
                    iBaudRate = ConvertBaudRate(((jp.co.mivolix.pos.comm.v3_0001.SerialInitStruct)objPortInitStruct).GetBaudRate());
                    if (bCreate && iBaudRate == -1)
                    {
                        bCreate = false;
                    }

                    // Setting of Byte Size
                    iByteSize = ConvertByteSize(((jp.co.mivolix.pos.comm.v3_0001.SerialInitStruct)objPortInitStruct).GetBitLength());
                    if (bCreate && iByteSize == -1)
                    {
                        bCreate = false;
                    }

                    // Setting of Parity
                    iParity = ConvertParity(((jp.co.mivolix.pos.comm.v3_0001.SerialInitStruct)objPortInitStruct).GetParity());
                    if (bCreate && iParity == -1)
                    {
                        bCreate = false;
                    }

                    // Setting of Stop Bit
                    iStopBit = ConvertStopBit(((jp.co.mivolix.pos.comm.v3_0001.SerialInitStruct)objPortInitStruct).GetStopBits());
                    if (bCreate && iStopBit == -1)
                    {
                        bCreate = false;
                    }
                }
            }

            if (bCreate)
            {
                objFirmPortInfoStruct = new FirmPortInfoStruct();

                objFirmPortInfoStruct.SetCommunicationType(iCommunicationType);
                objFirmPortInfoStruct.SetBaudRate(iBaudRate);
                objFirmPortInfoStruct.SetByteSize(iByteSize);
                objFirmPortInfoStruct.SetParity(iParity);
                objFirmPortInfoStruct.SetStopBit(iStopBit);

                // A port handler port always gets communication type 4, whatever type its init
                // structure reported.
                if (m_bPortHandlerPortUsed)
                {
                    objFirmPortInfoStruct.SetCommunicationType(4);
                }
            }

            return objFirmPortInfoStruct;
        }

        /// <summary>
        /// <p>Convert the communication type value. <BR />
        /// Convert a value defined in the device into NDK defined value. </p>
        /// </summary>
        /// <param name="iCommunicationType">
        /// <p>Communication Type.</p>
        /// </param>
        /// <returns>
        /// <p>Value defined in the NDK, -1 if unknown.</p>
        /// </returns>
        protected internal virtual int ConvertCommunicationType(int iCommunicationType)
        {
            int iRet = -1;
            switch (iCommunicationType)
            {
                // Serial Interface
                case 0:
                    iRet = 0;
                    break;

                case 1:
                    iRet = 1;
                    break;

                case 2:
                    iRet = 2;
                    break;

                case 3:
                    iRet = 3;
                    break;

                // Type 5 shares the NDK value of type 3.
                case 5:
                    iRet = 3;
                    break;

                default:
                    break;

            }
            return iRet;
        }

        /// <summary>
        /// <p>Convert Baud Rate. <BR />
        /// Convert a value defined in the device into NDK defined value.</p>
        /// </summary>
        /// <param name="iBaudRate">
        /// <p>Baud Rate in bps.</p>
        /// </param>
        /// <returns>
        /// <p>Value defined in the NDK, -1 if unknown.</p>
        /// </returns>
        protected internal virtual int ConvertBaudRate(int iBaudRate)
        {
            int iRet = -1;

            // The NDK value is the index of the rate in the list from 1200 to 115200. For example,
            // 9600 bps becomes 3. Any other rate, including nonstandard ones, gives -1.
            switch(iBaudRate)
            {
                // 1200 bps
                case 1200:
                    iRet = 0;
                    break;

                // 2400 bps
                case 2400:
                    iRet = 1;
                    break;

                // 4800 bps
                case 4800:
                    iRet = 2;
                    break;

                // 9600 bps
                case 9600:
                    iRet = 3;
                    break;

                // 19200 bps
                case 19200:
                    iRet = 4;
                    break;

                // 38400 bps
                case 38400:
                    iRet = 5;
                    break;

                // 57600 bps
                case 57600:
                    iRet = 6;
                    break;

                // 115200 bps
                case 115200:
                    iRet = 7;
                    break;

                default:
                    break;
            }

            return iRet;
        }

        /// <summary>
        /// <p>Convert Byte Length. <BR />
        /// Convert a value defined in the device into NDK defined value.</p>
        /// </summary>
        /// <param name="iByteSize">
        /// <p>Byte Size.</p>
        /// </param>
        /// <returns>
        /// <p>Value defined in the NDK, -1 if unknown.</p>
        /// </returns>
        protected internal virtual int ConvertByteSize(int iByteSize)
        {
            int iRet = -1;

            switch (iByteSize)
            {
                // 7 bit
                case 7:
                    iRet = 7;
                    break;

                // 8 bit
                case 8:
                    iRet = 8;
                    break;

                default:
                    break;

            }

            return iRet;
        }

        /// <summary>
        /// <p>Convert Stop Bit. <BR />
        /// Convert a value defined in the device into NDK defined value.</p>
        /// </summary>
        /// <param name="iStopBit">
        /// <p>Stop Bit.</p>
        /// </param>
        /// <returns>
        /// <p>Value defined in the NDK, -1 if unknown.</p>
        /// </returns>
        protected internal virtual int ConvertStopBit(int iStopBit)
        {
            int iRet = -1;

            switch (iStopBit)
            {
                case 0:
                    iRet = 0;
                    break;

                case 1:
                    iRet = 1;
                    break;

                case 2:
                    iRet = 2;
                    break;

                default:
                    break;

            }

            return iRet;
        }

        /// <summary>
        /// <p>Convert Parity. <BR />
        /// Convert a value defined in the device into NDK defined value.</p>
        /// </summary>
        /// <param name="iParity">
        /// <p>Parity.</p>
        /// </param>
        /// <returns>
        /// <p>Value defined in the NDK, -1 if unknown.</p>
        /// </returns>
        protected internal virtual int ConvertParity(int iParity)
        {
            int iRet = -1;

            switch (iParity)
            {
                case 0:
                    iRet = 0;
                    break;

                case 1:
                    iRet = 1;
                    break;

                case 2:
                    iRet = 2;
                    break;

                default:
                    break;

            }

            return iRet;
        }

        /// <summary>
        /// <p>Terminates the firmware. <BR />
        /// If there is a register, to stop the process.</p>
        /// </summary>
        public virtual void FinalizeFirmware()
        {
            // Waiting for another one firmware processing.
            lock (m_objFirmwareLockObject)
            {
                // Finalization waits until any compare or update running on this instance has
                // cleared its flag in EndFirmwareProcessSetting. Otherwise the worker threads
                // below would be stopped in the middle of a flash.
                if (m_bFirmwareProcessFlag)
                {
                    while (m_bFirmwareProcessFlag)
                    {
                        try
                        {
                            System.Threading.Monitor.Wait(m_objFirmwareLockObject);
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                        }
                    }
                }
                else
                {
                    // If no process is running, this pulse passes the wake-up on to another thread
                    // that may be waiting on the same lock.
                    System.Threading.Monitor.Pulse(m_objFirmwareLockObject);
                }
            }

            // Each thread's callbacks are cleared after it stops, so the thread holds no reference
            // back to this instance.
            if (m_objProgressThread != null)
            {
                m_objProgressThread.StopThread();
                m_objProgressThread.SetNotifyFirmCondition(null);
                m_objProgressThread = null;
            }

            if (m_objUpdateThread != null)
            {
                m_objUpdateThread.StopThread();
                m_objUpdateThread.SetNotifyFirmCondition(null);
                m_objUpdateThread = null;
            }

            if (m_objRecoverThread != null)
            {
                m_objRecoverThread.StopThread();
                m_objRecoverThread.SetNotifyFirmCondition(null);
                m_objRecoverThread.SetNotifyFirmProcess(null);
                m_objRecoverThread = null;
            }

            m_objFirmPortInfoStruct = null;

            lock (g_objAnotherFirmwareProcessCountObject)
            {
                // The last instance out releases the native layer and resets the count to zero.
                if (g_iAnotherFirmwareProcessCount == 1)
                {
                    FirmNativeAccess.NativeFinalize();
                    g_iAnotherFirmwareProcessCount = 0;
                }
                else
                {
                    g_iAnotherFirmwareProcessCount--;
                }
            }
        }

        /// <summary>
        /// <p>Comparison of firmware version.</p>
        /// </summary>
        /// <param name="strFileName">
        /// <p>File name.</p>
        /// </param>
        /// <returns>
        /// <p>Result of firmware method.</p>
        /// </returns>
        public virtual int CompareFirmware(string strFileName)
        {
            // File and device checks come before the process flag is taken, so their exceptions
            // need no cleanup.
            CheckFileName(strFileName);
            CheckFileExist(strFileName);
            m_objBaseNotifyFirmProcess.CheckDeviceCondition();

            // From here until EndFirmwareProcessSetting, this instance holds the process-wide
            // flag. Every exit path below must release it, either in CheckStartOfFirm or in the
            // finally block.
            StartFirmwareProcessSetting();

            int iResult = -1;
            string strPortName = m_objBaseNotifyFirmProcess.GetConnectedPortName();

            // A port handler is addressed by its logical name instead of the connected port name.
            if (m_bPortHandlerPortUsed)
            {
                strPortName = m_strLogicalPortName;
            }

            // CheckStartOfFirm releases the process flag itself before it throws.
            CheckStartOfFirm();

            m_objFirmPortInfoStruct.SetPortName(strPortName);

            // The native compare expects a zero-terminated byte string, so a 0 byte is appended to
            // the file name.
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objByteArrayFileName = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(strFileName);
            objByteArrayFileName.Append(0);

            iResult = FirmNativeAccess.NativeFirmwareCompare(objByteArrayFileName.GetBytes(), m_objFirmPortInfoStruct);

            int iFirmwareErrorType = ConvertFirmwareErrorType(iResult);

            int[] aiErrorCodeArray = null;
            // A native result with no known error type is treated as success (EC 0), and the
            // compare result falls back to 5.
            if (iFirmwareErrorType == -1)
            {
                aiErrorCodeArray = new int[2];
                aiErrorCodeArray[0] = 0;
            }
            else
            {
                aiErrorCodeArray = ConvertErrorCode(iFirmwareErrorType);
            }

            // The compare is rejected when its error type has no UPOS mapping. This exit happens
            // before the finally block below.
            if (aiErrorCodeArray == null)
            {
                throw new Microsoft.PointOfService.PosControlException("compareFirmwareVersion:" + iResult, (Microsoft.PointOfService.ErrorCode)(-1), 0);
            }

            if (m_bRecordLog)
            {
                string strWriteData = CreateLogMessage("compareFirmwareVersion", aiErrorCodeArray, iResult);
                WriteLogFile(strWriteData);
            }

            // The device must be returned to normal operation even after a compare error. A
            // firmware error takes precedence over a failure in ProcessEndOfFirm.
            try
            {
                FinishProcess();
            }
            catch (Microsoft.PointOfService.PosException e)
            {
                if (aiErrorCodeArray[0] != 0)
                {
                    // Create exception for firmware
                    throw CreateUPOSException(aiErrorCodeArray, iFirmwareErrorType);
                }
                throw e;
            }
            finally
            {
                EndFirmwareProcessSetting();
            }

            // Create exception for firmware
            if (aiErrorCodeArray[0] != 0)
            {
                throw CreateUPOSException(aiErrorCodeArray, iFirmwareErrorType);
            }

            // The compare result is reported through the return value: 11 becomes 1, 13 becomes 2,
            // 12 becomes 3, and anything else becomes 5.
            return ConvertCompareResultToUposResult(iFirmwareErrorType);
        }

        /// <summary>
        /// <p>Update of firmware.</p>
        /// </summary>
        /// <param name="strFileName">
        /// <p>File name.</p>
        /// </param>
        public virtual void UpdateFirmware(string strFileName)
        {
            CheckFileName(strFileName);
            CheckFileExist(strFileName);
            m_objBaseNotifyFirmProcess.CheckDeviceCondition();

            StartFirmwareProcessSetting();

            string strPortName = m_objBaseNotifyFirmProcess.GetConnectedPortName();
            if (m_bPortHandlerPortUsed)
            {
                strPortName = m_strLogicalPortName;
            }

            CheckStartOfFirm();


            // Events are held back from this point until this thread has finished waiting below.
            // This keeps listeners from receiving progress or end events before UpdateFirmware has
            // decided whether to return or throw.
            m_bWaitEventRegist = true;

            m_objFirmPortInfoStruct.SetPortName(strPortName);

            // NDK firmware start processing.
            FirmNativeAccess.NativeUpdateInitialize();

            // These fields are reset before the worker threads are resumed, because the callbacks
            // OR bits into m_iCurrentProcess and compare m_iUpdateProgress.
            m_iUpdateProgress = 0;
            m_iCurrentProcess = 0;
            m_iUpdateResultCode = -1;

            // This flag is set before the worker threads resume, so an early NotifyProcessEnd or
            // progress callback cannot clear it before the wait loop starts.
            m_bUpdateLockObject = true;

            m_objUpdateThread.SetFileName(strFileName);
            m_objUpdateThread.SetFirmPortInfoStruct(m_objFirmPortInfoStruct);

            // Each thread is resumed first and then marked as not suspended. NotifyProcessEnd
            // reverses the same two steps.
            m_objUpdateThread.ResumeThread();
            m_objUpdateThread.SetFirmThreadSuspend(false);
            m_objProgressThread.ResumeThread();
            m_objProgressThread.SetFirmThreadSuspend(false);


            // The call blocks until NotifyProgress reports the run stage (bit 2) or
            // NotifyProcessEnd reports the end (bit 8). The loop guards against spurious wake-ups.
            lock (m_objUpdateLockObject)
            {
                // Wait notify from end process of update firmware
                while (m_bUpdateLockObject)
                {
                    try
                    {
                        System.Threading.Monitor.Wait(m_objUpdateLockObject);
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                }


                // This releases every notifier waiting in WaitEventRegist. It is done while the
                // update lock is still held, so the decision below sees a consistent
                // m_iCurrentProcess.
                lock (m_objWaitEventRegistObject)
                {
                    m_bWaitEventRegist = false;
                    System.Threading.Monitor.Pulse(m_objWaitEventRegistObject);
                }


                // Progress is being notified
                if ((m_iCurrentProcess & 2) != 0)
                {
                    return;
                }

                // Process has ended
                if ((m_iCurrentProcess & 8) != 0)
                {
                    // An update that ends before the run stage throws only for an illegal file
                    // (103; 105 counts as 103). Other failures return normally, and
                    // NotifyProcessEnd reports them as an end event.
                    if (m_iUpdateResultCode != 0)
                    {
                        int iFirmwareErrorType = ConvertFirmwareErrorType(m_iUpdateResultCode);
                        if (iFirmwareErrorType == 105)
                        {
                            iFirmwareErrorType = 103;
                        }

                        if (iFirmwareErrorType != 103)
                        {
                            return;
                        }

                        int[] aiErrorCodeArray = ConvertErrorCode(iFirmwareErrorType);

                        // Create exception for firmware
                        throw CreateUPOSException(aiErrorCodeArray, iFirmwareErrorType);
                    }

                    return;
                }
            }
        }

        /// <summary>
        /// <p>Notifies the progress of the firmware.</p>
        /// </summary>
        /// <param name="iProgress">
        /// <p>Progress.</p>
        /// </param>
        public virtual void NotifyProgress(int iProgress)
        {
            // m_iCurrentProcess collects stage bits: 1 for the copy, 2 for the run, 4 for the
            // reboot, and 8 for the end. The raw progress value tells which stage is active.
            lock (m_objUpdateLockObject)
            {
                // Progress in the copy stage (0 to 100) is only recorded and is never passed to
                // listeners.
                if (iProgress <= 100)
                {
                    // firmware process of the copy tells the fact that are being performed in the flash memory.
                    m_iCurrentProcess |= 1;
                    return;
                }

                if (iProgress > 100 && iProgress < 900)
                {
                    // telling the facts about to run while in the process of firmware.
                    m_iCurrentProcess |= 2;

                    // The first run-stage progress releases the waiting UpdateFirmware caller.
                    m_bUpdateLockObject = false;
                    System.Threading.Monitor.Pulse(m_objUpdateLockObject);
                }

                if (iProgress >= 900 && iProgress < 1000)
                {
                    // reboot firmware processing of process that are running while telling the fact that the.
                    m_iCurrentProcess |= 4;
                }

                if (iProgress >= 1000)
                {
                    // firmware processing of telling and recovery process that took place of the facts that are in progress.
                    m_iCurrentProcess |= 8;

                    // A late end callback after 100% has been reached sends no further event.
                    if (m_iUpdateProgress >= 100)
                    {
                        return;
                    }
                }


                // Nothing is notified until the run stage has been reached at least once.
                if ((m_iCurrentProcess & 2) == 0)
                {
                    return;
                }
            }


            // The raw range 100 to 1000 is scaled to a percentage. For example, 550 becomes 50 and
            // 1000 becomes 100.
            int iCurrentProgress = (iProgress - 100) / 9;

            // A progress range of 0 passes the raw NDK value through unchanged, without conversion
            // or step rounding.
            if (m_iFirmProgressRange != 0)
            {
                if (m_bNotifyAllProgressEvent)
                {
                    // To notification of the progress at all.
                    NotifyProgressType_A(iCurrentProgress);
                }
                else
                {
                    // To notify the update of progress, and simplify end.
                    NotifyProgressType_B(iCurrentProgress);
                }
            }
            else
            {
                WaitEventRegist();

                // To notification of the progress value as it is.
                m_objFirmEventListener.FirmProgressEventOccurred(CreateFirmProgressEvent(iProgress));
            }
        }

        /// <summary>
        /// <p>To notification of the progress at all.</p>
        /// </summary>
        /// <param name="iCurrentProgress">
        /// <p>progress status of firmware.</p>
        /// </param>
        protected internal virtual void NotifyProgressType_A(int iCurrentProgress)
        {
            // Progress is rounded down to a whole multiple of the range. For example, with a range
            // of 10, 37 becomes 30, and the loop emits 10, 20 and 30 in order, so no step is
            // skipped.
            int iTargetCurrProgress = iCurrentProgress / m_iFirmProgressRange * m_iFirmProgressRange;

            if (m_iUpdateProgress == iTargetCurrProgress)
            {
                return;
            }

            // If we have reached 100%, the process ends until 100 because there is no need for the progress notification.
            while (m_iUpdateProgress <= iTargetCurrProgress)
            {
                m_iUpdateProgress += m_iFirmProgressRange;
                // No step of 100% or more is ever sent as progress. Completion is reported by the
                // end event instead.
                if (m_iUpdateProgress >= 100)
                {
                    return;
                }

                WaitEventRegist();

                m_objFirmEventListener.FirmProgressEventOccurred(CreateFirmProgressEvent(ConvertProgressValue(m_iUpdateProgress)));
            }
        }

        /// <summary>
        /// <p>To notify the update of progress, and simplify end.</p>
        /// </summary>
        /// <param name="iCurrentProgress">
        /// <p>progress status of firmware.</p>
        /// </param>
        protected internal virtual void NotifyProgressType_B(int iCurrentProgress)
        {
            // Only the latest rounded step is sent. For example, with a range of 10, a jump from
            // 10 to 47 sends 40 alone.
            int iOneStep = iCurrentProgress / m_iFirmProgressRange * m_iFirmProgressRange;
            if (m_iUpdateProgress == iOneStep)
            {
                return;
            }

            if (iOneStep > m_iUpdateProgress)
            {
                m_iUpdateProgress = iOneStep;
                if (m_iUpdateProgress >= 100)
                {
                    return;
                }

                WaitEventRegist();

                m_objFirmEventListener.FirmProgressEventOccurred(CreateFirmProgressEvent(ConvertProgressValue(m_iUpdateProgress)));
            }
        }

        /// <summary>
        /// <p>Completion of the firmware.</p>
        /// </summary>
        /// <param name="iResult">
        /// <p>Processing Results.</p>
        /// </param>
        public virtual void NotifyProcessEnd(int iResult)
        {
            // Completion sets the end bit and releases UpdateFirmware under the same lock, in case
            // the update finishes before it ever reached the run stage.
            lock (m_objUpdateLockObject)
            {
                m_iCurrentProcess |= 8;

                m_iUpdateResultCode = iResult;

                m_bUpdateLockObject = false;
                System.Threading.Monitor.Pulse(m_objUpdateLockObject);
            }

            // Progress callbacks stop once the end has been reported.
            m_objProgressThread.SuspendThread();
            m_objProgressThread.SetFirmThreadSuspend(true);

            int iFirmwareErrorType = ConvertFirmwareErrorType(iResult);
            // For updates, error type 105 counts as an illegal file, as it does in UpdateFirmware.
            if (iFirmwareErrorType == 105)
            {
                iFirmwareErrorType = 103;
            }

            int[] aiErrorCodeArray = ConvertErrorCode(iFirmwareErrorType);

            // An unmapped result ends the call without logging or events, releasing the operation flag.
            if (aiErrorCodeArray == null)
            {
                EndFirmwareProcessSetting();
                return;
            }

            if (m_bRecordLog)
            {
                string strWriteData = CreateLogMessage("updateFirmware", aiErrorCodeArray, iResult);
                WriteLogFile(strWriteData);
            }

            int iProcessEndResult = 0;

            // Notify the UPOS
            try
            {
                // The process flag is released only after ProcessEndOfFirm succeeds. On failure,
                // the catch block releases it itself.
                FinishProcess();

                EndFirmwareProcessSetting();
            }
            catch (Microsoft.PointOfService.PosException)
            {
                // For an illegal file, do not notify errors.
                if (iFirmwareErrorType != 103)
                {
                    if (aiErrorCodeArray[0] != 0)
                    {
                        iProcessEndResult = ConvertUpdateResultToUposResult(iFirmwareErrorType);
                    }
                    else
                    {
                        iProcessEndResult = 2205;
                    }

                    WaitEventRegist();

                    m_objFirmEventListener.FirmProcessEndEventOccurred(CreateFirmProcessEndEvent(iProcessEndResult));

                    EndFirmwareProcessSetting();
                    return;
                }
                EndFirmwareProcessSetting();
                return;
            }


            // For an illegal file, do not notify errors.
            if (iFirmwareErrorType == 103)
            {
                return;
            }

            iProcessEndResult = ConvertUpdateResultToUposResult(iFirmwareErrorType);

            // Notification because the process was interrupted by the progress faux pas progress ends.
            if (iProcessEndResult == 2200 &&
                m_iFirmProgressRange != 0 &&
                (m_iCurrentProcess & 2)==0)
            {
                int iEndProgress = 0;
                int iFirmRange = 100%m_iFirmProgressRange;
                if (iFirmRange != 0)
                {
                    iEndProgress = 100 - iFirmRange;
                }
                else
                {
                    iEndProgress = 100 - m_iFirmProgressRange;
                }

                // To notification of the last step of progress.
                WaitEventRegist();
                m_objFirmEventListener.FirmProgressEventOccurred(CreateFirmProgressEvent(ConvertProgressValue(iEndProgress)));
            }

            // To notification of the end of process.
            WaitEventRegist();
            m_objFirmEventListener.FirmProcessEndEventOccurred(CreateFirmProcessEndEvent(iProcessEndResult));
        }

        /// <summary>
        /// <p>Setting to be run on second before execution of a firmware method. </p>
        /// </summary>
        protected internal virtual void StartFirmwareProcessSetting()
        {
            // The global lock is always taken before the instance lock here and in
            // EndFirmwareProcessSetting. Both methods must keep this order.
            lock (g_objAnotherFirmwareProcessObject)
            {
                lock (m_objFirmwareLockObject)
                {
                    // Only one compare or update may run in the whole process, across all
                    // instances. A second one gets Illegal with extended code 1005.
                    if (g_bAnotherFirmwareProcessFlag)
                    {
                        throw new Microsoft.PointOfService.PosControlException("In addition the firmware processing is during execution with the process.",
                            Microsoft.PointOfService.ErrorCode.Illegal, 1005);
                    }

                    g_bAnotherFirmwareProcessFlag = true;
                    m_bFirmwareProcessFlag = true;
                }
            }
        }

        /// <summary>
        /// <p>Setting is executed at the end of a firmware method. </p>
        /// </summary>
        protected internal virtual void EndFirmwareProcessSetting()
        {
            lock (g_objAnotherFirmwareProcessObject)
            {
                lock (m_objFirmwareLockObject)
                {
                    g_bAnotherFirmwareProcessFlag = false;
                    m_bFirmwareProcessFlag = false;
                    // This wakes a FinalizeFirmware or SuspendRecoverFromFirmwareProcess call that
                    // is waiting for this process to end.
                    System.Threading.Monitor.Pulse(m_objFirmwareLockObject);
                }
            }
        }

        /// <summary>
        /// <p>Check the string file names.</p>
        /// </summary>
        /// <param name="strFileName">
        /// <p>File name.</p>
        /// </param>
        protected internal virtual void CheckFileName(string strFileName)
        {
            if (strFileName == null ||
                strFileName.Equals(""))
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strFileName");
            }
        }

        /// <summary>
        /// <p>Monitors the start of the firmware. </p>
        /// </summary>
        protected internal virtual void CheckStartOfFirm()
        {
            // The process flag is already held when this runs, so each failure releases it before
            // throwing.
            if (m_objBaseNotifyFirmProcess == null)
            {
                EndFirmwareProcessSetting();

                throw new Microsoft.PointOfService.PosControlException("checkStartOfFirm", (Microsoft.PointOfService.ErrorCode)(-1), 0);
            }

            try
            {
                m_objBaseNotifyFirmProcess.ProcessStartOfFirm();
            }
            catch (Microsoft.PointOfService.PosException e)
            {
                EndFirmwareProcessSetting();

                throw e;
            }
        }

        /// <summary>
        /// <p>Check the existence of a file.</p>
        /// </summary>
        /// <param name="strFileName">
        /// <p>File name.</p>
        /// </param>
        protected internal virtual void CheckFileExist(string strFileName)
        {
            CheckFileName(strFileName);

            // A directory with the given name also counts as existing.
            if (IsFileExist(strFileName) == false)
            {
                throw new Microsoft.PointOfService.PosControlException("The file was not found.",
                    Microsoft.PointOfService.ErrorCode.NoExist, 0);
            }
        }

        /// <summary>
        /// <p>It is judged if the file exists.</p>
        /// </summary>
        /// <param name="strFileName">
        /// <p>File name.</p>
        /// </param>
        /// <returns>If there is a true,false file.</returns>
        protected internal virtual bool IsFileExist(string strFileName)
        {
            bool isExist = false;

            if (strFileName != null)
            {
                System.IO.FileInfo objFileInfo = new System.IO.FileInfo(strFileName);
                if (System.IO.File.Exists(objFileInfo.FullName) ||
                    System.IO.Directory.Exists(objFileInfo.FullName))
                {
                    isExist = true;
                }
            }

            return isExist;
        }

        /// <summary>
        /// <p>To convert the progress value. <BR />
        /// NDK only sends a reference value 100% more. Therefore 100% and convert the maximum value 2,200. </p>
        /// </summary>
        /// <param name="iProgress">
        /// <p>Progress.</p>
        /// </param>
        /// <returns>100 percent conversion of progress.</returns>
        protected internal virtual int ConvertProgressValue(int iProgress)
        {
            int iRet = 0;
            // Percent progress is sent offset by 2100. For example, 30% is reported as 2130.
            iRet = 2100 + iProgress;

            return iRet;
        }

        /// <summary>
        /// <p>Get the log file directory name. </p>
        /// </summary>
        /// <returns>Log file directory name</returns>
        protected internal string GetLogFileDirectoryName()
        {
            string strResult = "";

            if (m_bWindowOS == true)
            {
                // On Windows, the log goes under the "All Users" folder beside the current profile
                // folder. The last separator of the profile path is kept, so only the profile's
                // own folder name is replaced.
                strResult = System.Environment.GetEnvironmentVariable("userprofile");
                int iIndex = strResult.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
                strResult = strResult.Substring(0, iIndex + 1);
                strResult += "All Users";
            }

            strResult = strResult + System.IO.Path.DirectorySeparatorChar + "MIVOLIX";
            strResult = strResult + System.IO.Path.DirectorySeparatorChar + "pos";
            strResult = strResult + System.IO.Path.DirectorySeparatorChar + "tm";
            strResult = strResult + System.IO.Path.DirectorySeparatorChar + "Trace";

            return strResult;
        }

        /// <summary>
        /// <p>Get the log file full name.</p>
        /// </summary>
        /// <param name="strFileName">
        /// <p>File name.</p>
        /// </param>
        /// <returns>Log file full name.</returns>
        protected internal virtual string GetLogFileFullName(string strFileName)
        {
            StringBuilder objSbLogFileFullName = new StringBuilder();

            objSbLogFileFullName.Append(m_strLogFilePathName);
            objSbLogFileFullName.Append(System.IO.Path.DirectorySeparatorChar);
            objSbLogFileFullName.Append(strFileName);

            return objSbLogFileFullName.ToString();
        }

        /// <summary>
        /// <p>Create messages to be output to the log file. </p>
        /// </summary>
        /// <param name="strMethodID"> 
        /// <p>Method name.</p>
        /// </param>
        /// <param name="aiErrorCode">
        /// <p>Method error code.</p>
        /// </param>
        /// <param name="iResult">
        /// <p>The return value of the method.</p>
        /// </param>
        /// <returns>Output messages to log files.</returns>
        protected internal virtual string CreateLogMessage(string strMethodID, int[] aiErrorCode, int iResult)
        {
            StringBuilder objSbLogMessage = new StringBuilder();

            System.DateTime objSysDateTime = new System.DateTime(System.DateTime.Now.Ticks);
            string strDateTimeString = objSysDateTime.ToString("yyyy/MM/dd HH:mm:ss");
            objSbLogMessage.Append(strDateTimeString);
            objSbLogMessage.Append(" ");

            string strDeviceCategory = m_objFirmwareLogStruct.GetDeviceCategory();
            objSbLogMessage.Append(strDeviceCategory);

            objSbLogMessage.Append("[");
            string strDeviceName = m_objFirmwareLogStruct.GetDeviceName();
            objSbLogMessage.Append(strDeviceName);
            objSbLogMessage.Append("]");

            objSbLogMessage.Append(":");

            objSbLogMessage.Append(strMethodID);

            objSbLogMessage.Append(" ");
            objSbLogMessage.Append("EC = ");
            objSbLogMessage.Append(aiErrorCode[0]);

            objSbLogMessage.Append(" ");
            objSbLogMessage.Append("ECE = ");
            objSbLogMessage.Append(aiErrorCode[1]);

            objSbLogMessage.Append(" ");
            objSbLogMessage.Append("(");
            objSbLogMessage.Append(iResult);
            objSbLogMessage.Append(")");

            if (m_bWindowOS)
            {
                objSbLogMessage.Append("\r\n");
            }
            else
            {
                objSbLogMessage.Append("\n");
            }

            return objSbLogMessage.ToString();
        }

        /// <summary>
        /// <p>Write log file.</p>
        /// </summary>
        /// <param name="strWriteData">
        /// <p>Data to write to log file.</p>
        /// </param>
        protected internal virtual void WriteLogFile(string strWriteData)
        {
            if (strWriteData == null ||
                strWriteData.Equals(""))
            {
                return;
            }

            if (m_objLogFile == null)
            {
                return;
            }

            if (m_objLogFile.Exists == false)
            {
                return;
            }

            // When the file is larger than the limit, it is renamed with an "old_" prefix,
            // replacing any earlier backup, and a new empty file is started. At most one old file
            // is kept.
            if (m_iLogFileMaxSize != 0)
            {
                if((m_objLogFile.Exists?m_objLogFile.Length:strWriteData.Length) > m_iLogFileMaxSize)
                {
                    // To change the name of the base file.
                    string strOldFileName = m_objFirmwareLogStruct.GetLogFileName();
                    string strNewFileName = "old_" + strOldFileName;
                    string strNewFileFullName = GetLogFileFullName(strNewFileName);
                    System.IO.FileInfo objNewLogFileInfo = new System.IO.FileInfo(strNewFileFullName);

                    // Since if you exist that file, delete it.
                    if (System.IO.File.Exists(objNewLogFileInfo.FullName))
                    {
                        System.IO.File.Delete(objNewLogFileInfo.FullName);
                        objNewLogFileInfo = new System.IO.FileInfo(strNewFileFullName);
                    }
                    // After MoveTo, the FileInfo points at the renamed file, so a new FileInfo is
                    // created for the original name.
                    m_objLogFile.MoveTo(objNewLogFileInfo.FullName);

                    // Recreate a new log file.
                    string strLogFileFullName = GetLogFileFullName(strOldFileName);
                    m_objLogFile = new System.IO.FileInfo(strLogFileFullName);
                    try
                    {
                        if (!m_objLogFile.Exists)
                        {
                            System.IO.FileStream objStream = m_objLogFile.Create();
                            objStream.Close();
                        }
                    }
                    catch(System.IO.IOException)
                    {
                    }
                }
            }

            System.IO.StreamWriter objLogWriter = null;

            // Write failures are ignored, so a logging problem never changes the result of a
            // firmware call.
            try
            {
                objLogWriter = new System.IO.StreamWriter(m_objLogFile.FullName, true);
                objLogWriter.Write(strWriteData);
                objLogWriter.Close();
            }
            catch (System.IO.FileNotFoundException)
            {
            }
            catch (System.IO.IOException)
            {
            }
        }

        /// <summary>
        /// <p>Convert the result value to the NDK error type.</p>
        /// </summary>
        /// <param name="iResult">
        /// <p>firmware processing results.</p>
        /// </param>
        /// <returns>Converted value with NDK error type, -1 if unknown.</returns>
        protected internal virtual int ConvertFirmwareErrorType(int iResult)
        {
            int iRet = -1;

            // NDK result codes are grouped into error types: 100s are communication errors (101),
            // 200s illegal file (103), 300s type 105, and 500 to 503 compare results 11 to 14.
            // Unknown codes give -1.
            switch (iResult)
            {
                case 0:
                    iRet = 0;
                    break;

                case 1:
                case 2:
                    iRet = 102;
                    break;

                case 3:
                case 4:
                    iRet = 100;
                    break;

                case 100:
                case 101:
                case 102:
                case 103:
                    iRet = 101;
                    break;

                case 200:
                case 201:
                case 202:
                case 203:
                case 204:
                case 205:
                    iRet = 103;
                    break;

                case 300:
                case 301:
                case 302:
                case 303:
                case 304:
                case 305:
                case 306:
                case 307:
                case 308:
                case 309:
                    iRet = 105;
                    break;

                case 400:
                case 401:
                case 402:
                case 403:
                case 404:
                case 405:
                case 406:
                case 407:
                case 408:
                case 409:
                case 410:
                case 411:
                case 412:
                case 413:
                case 414:
                case 415:
                case 416:
                    iRet = 102;
                    break;

                case 500:
                    iRet = 11;
                    break;

                case 501:
                    iRet = 12;
                    break;

                case 502:
                    iRet = 13;
                    break;

                case 503:
                    iRet = 14;
                    break;

                case 600:
                case 601:
                case 602:
                    iRet = 102;
                    break;

                case 1000:
                case 1001:
                case 1002:
                case 1003:
                    iRet = 102;
                    break;

                default:
                    break;

            }

            return iRet;
        }

        /// <summary>
        /// <p>Convert NDK error type to the UPOS defined value.</p>
        /// </summary>
        /// <param name="iResult">
        /// <p>firmware processing results.</p>
        /// </param>
        /// <returns>Comparison result to UPOS error code.</returns>
        protected internal virtual int ConvertCompareResultToUposResult(int iResult)
        {
            // Any type with no case here, including 0 and -1, gives the default of 5.
            int iRet = 5;

            switch (iResult)
            {
                case 14:
                    iRet = 5;
                    break;

                case 12:
                    iRet = 3;
                    break;

                case 11:
                    iRet = 1;
                    break;

                case 13:
                    iRet = 2;
                    break;

                case 105:
                    iRet = 5;
                    break;

                default:
                    break;

            }
            return iRet;
        }

        /// <summary>
        /// <p>Convert NDK error type to the UPOS defined value.</p>
        /// </summary>
        /// <param name="iResult">
        /// <p>firmware processing results.</p>
        /// </param>
        /// <returns>The update result to the UPOS error code.</returns>
        protected internal virtual int ConvertUpdateResultToUposResult(int iResult)
        {
            int iRet = -1;

            // 0 becomes 2200 (success). Types with no case give -1.
            switch (iResult)
            {
                case 0:
                    iRet = 2200;
                    break;

                case 100:
                    iRet = 2202;
                    break;

                case 101:
                    iRet = 2204;
                    break;

                case 102:
                    iRet = 2204;
                    break;

                case 103:
                    iRet = 2201;
                    break;

                case 104:
                    iRet = 2201;
                    break;

                default:
                    break;

            }

            return iRet;
        }

        /// <summary>
        /// <p>Converts the error code value to the UPOS defined value.</p>
        /// </summary>
        /// <param name="iFirmwareErrorType">
        /// <p>Firmware processing error type.</p>
        /// </param>
        /// <returns>
        /// <p>Array of UPOS error values, null for an unknown error type.</p>
        /// </returns>
        protected internal virtual int[] ConvertErrorCode(int iFirmwareErrorType)
        {
            // Success and compare-result types keep EC 0. Only types with no case return null,
            // which callers treat as an unknown result.
            int[] aiErrorCodeArray = new int[2];
            aiErrorCodeArray[0] = 0;
            aiErrorCodeArray[1] = 0;

            switch (iFirmwareErrorType)
            {
                case 100:
                    aiErrorCodeArray[0] = (int)Microsoft.PointOfService.ErrorCode.Failure;
                    aiErrorCodeArray[1] = 0;
                    break;

                case 101:
                    aiErrorCodeArray[0] = (int)Microsoft.PointOfService.ErrorCode.Illegal;
                    aiErrorCodeArray[1] = 1001;
                    break;

                case 102:
                    aiErrorCodeArray[0] = (int)Microsoft.PointOfService.ErrorCode.Failure;
                    aiErrorCodeArray[1] = 0;
                    break;

                // An illegal file is reported as Extended with extended code 281.
                case 103:
                    aiErrorCodeArray[0] = (int)Microsoft.PointOfService.ErrorCode.Extended;
                    aiErrorCodeArray[1] = 281;
                    break;

                case 104:
                    aiErrorCodeArray[0] = (int)Microsoft.PointOfService.ErrorCode.NoExist;
                    aiErrorCodeArray[1] = 0;
                    break;

                case 0:
                case 11:
                case 12:
                case 13:
                case 14:
                case 105:
                    break;

                default:
                    aiErrorCodeArray = null;
                    break;
            }

            return aiErrorCodeArray;
        }

        /// <summary>
        /// <p>Create the occurrence of an error exception. </p>
        /// </summary>
        /// <param name="aiErrorCode">
        /// <p>Array of UPOS error values.</p>
        /// </param>
        /// <param name="iFirmwareErrorType">
        /// <p>error type of firmware processing.</p>
        /// </param>
        /// <returns>
        /// <p>Exceptions in the occurrence of an error in the firmware processing.</p>
        /// </returns>
        protected internal virtual Microsoft.PointOfService.PosControlException CreateUPOSException(int[] aiErrorCode, int iFirmwareErrorType)
        {
            string strMessage = "";
            switch (iFirmwareErrorType)
            {
                case 100:
                    strMessage = "The error occurred during firmware processing.";
                    break;

                case 101:
                    strMessage = "It failed to the communication of firmware processing.";
                    break;

                case 102:
                    strMessage = "It failed to the rewriting of firmware.";
                    break;

                case 103:
                    strMessage = "The file of firmware is illegal.";
                    break;

                case 104:
                    strMessage = "The file was not found.";
                    break;

                default:
                    break;

            }
            // An unknown type gives an empty message, but the exception still carries the given
            // codes.
            return new Microsoft.PointOfService.PosControlException(strMessage,
                (Microsoft.PointOfService.ErrorCode)aiErrorCode[0], aiErrorCode[1]);
        }

        /// <summary>
        /// <p>Wait while the event registration is pending. </p>
        /// </summary>
        protected internal virtual void WaitEventRegist()
        {
            lock (m_objWaitEventRegistObject)
            {
                // This blocks event delivery while UpdateFirmware is still deciding how to return.
                // When there is nothing to wait for, the pulse passes the wake-up on to the next
                // waiter.
                if (m_bWaitEventRegist)
                {
                    while (m_bWaitEventRegist)
                    {
                        try
                        {
                            System.Threading.Monitor.Wait(m_objWaitEventRegistObject);
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                        }
                    }
                }
                else
                {
                    System.Threading.Monitor.Pulse(m_objWaitEventRegistObject);
                }
            }
        }

        /// <summary>
        /// <p>Create an event of firmware progress.</p>
        /// </summary>
        /// <param name="iProgress">
        /// <p>Progress.</p>
        /// </param>
        /// <returns>
        /// <p>Progress of firmware event.</p>
        /// </returns>
        protected internal virtual FirmProgressEvent CreateFirmProgressEvent(int iProgress)
        {
            return new FirmProgressEvent(iProgress, this);
        }

        /// <summary>
        /// <p>Create an event of firmware processing end.</p>
        /// </summary>
        /// <param name="iResult">
        /// <p>Result.</p>
        /// </param>
        /// <returns>
        /// <p>Firmware processing end event.</p>
        /// </returns>
        protected internal virtual FirmProcessEndEvent CreateFirmProcessEndEvent(int iResult)
        {
            return new FirmProcessEndEvent(iResult, this);
        }

        /// <summary>
        /// <p>Create an event of firmware processing error.</p>
        /// </summary>
        /// <param name="aiErrorCode">
        /// <p>Error code.</p>
        /// </param>
        /// <returns>
        /// <p>Firmware processing method events.</p>
        /// </returns>
        protected internal virtual FirmProcessErrorEvent CreateFirmErrorEvent(int[] aiErrorCode)
        {
            return new FirmProcessErrorEvent(aiErrorCode[0], aiErrorCode[1], this);
        }

        /// <summary>
        /// <p>End firmware processing.</p>
        /// </summary>
        protected internal virtual void FinishProcess()
        {
            try
            {
                m_objBaseNotifyFirmProcess.ProcessEndOfFirm();
            }
            catch (Microsoft.PointOfService.PosException e)
            {
                // If you set the interruption to the event of a restore DeviceEnabled = false start recovery thread.
                m_objRecoverThread.ResumeThread();
                m_objRecoverThread.SetFirmThreadSuspend(false);

                throw e;
            }
        }

        /// <summary>
        /// <p>Suspends restore thread that monitors the status of the firmware.</p>
        /// </summary>
        public virtual void SuspendRecoverFromFirmwareProcess()
        {
            // This waits for any running firmware process to finish first, so the recover thread
            // is not suspended while FinishProcess may still resume it.
            lock (m_objFirmwareLockObject)
            {
                if (m_bFirmwareProcessFlag)
                {
                    while (m_bFirmwareProcessFlag)
                    {
                        try
                        {
                            System.Threading.Monitor.Wait(m_objFirmwareLockObject);
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                        }
                    }
                }
                else
                {
                    System.Threading.Monitor.Pulse(m_objFirmwareLockObject);
                }
            }


            if (m_objRecoverThread != null)
            {
                m_objRecoverThread.SuspendThread();
            }
        }

        /// <summary>
        /// <p>Returns whether the restore thread is suspended.</p>
        /// </summary>
        /// <returns> true    : Thread is stopped.<BR />
        ///           false    : Thread is not stopped.</returns>
        public virtual bool IsSuspendRecoverFromFirmwareProcess()
        {
            // No recover thread at all counts as suspended.
            bool bIsSuspend = true;

            if (m_objRecoverThread != null)
            {
                bIsSuspend = m_objRecoverThread.IsSuspend();
            }

            return bIsSuspend;
        }
    }
}
