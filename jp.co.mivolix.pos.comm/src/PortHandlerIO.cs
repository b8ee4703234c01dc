using System;
using System.Runtime.InteropServices;
using jp.co.mivolix.pos.comm;
using opos.process;

namespace jp.co.mivolix.pos.comm
{

    /// <summary>
    /// The PortHandler IO class
    /// The COMSERIAL etc except TCPIP is handled in this module and use CSMivolixPHJNI.dll.
    /// </summary>
    public class PortHandlerIO : CommonPortIO, BasePortIOForPH, BasePortIO
    {
        /// <summary>
        /// <para>The const string of the CSMivolixPHJNI.DLL file.</para>
        /// </summary>
        protected const string PH_MODULE_NAME       = "CSMivolixPHJNI.dll"   ;

        /// <summary>
        /// <para>The const variable to indicate the unknown status.</para>
        /// </summary>
        protected const int JNI_PORT_POWER_UNKNOWN  = -1    ;

        /// <summary>
        /// <para>The const variable to indicate online.</para>
        /// </summary>
        protected const int JNI_PORT_POWER_ONLINE   = 0     ;

        /// <summary>
        /// <para>The const variable to indicate the DSR off line.</para>
        /// </summary>
        protected const int JNI_PORT_POWER_DSR_OFFLINE   = 1     ;

        /// <summary>
        /// <para>The const variable to indicate the CTS off line.</para>
        /// </summary>
        protected const int JNI_PORT_POWER_CTS_OFFLINE   = 2     ;

        /// <summary>
        /// <para>The const variable to indicate off line.</para>
        /// </summary>
        protected const int JNI_PORT_POWER_OFFLINE = 3;


        /// <summary>
        /// <para>The const variable to indicate power off.</para>
        /// </summary>
        protected const int JNI_PORT_POWER_POWEROFF = 4;


        /// <summary>
        /// <para>The const variable to indicate run is success.</para>
        /// </summary>
        protected const int PHJNI_SUCCESS                      = 0    ;


        /// <summary>
        /// <para>The const variable to indicate the invalid handle.</para>
        /// </summary>
        protected const int PHJNI_INVALID_HANDLE               = -1   ;


        /// <summary>
        /// <para>The const variable to indicate the invalid configuration.</para>
        /// </summary>
        protected const int PHJNI_INVALID_CONFIGURATION        = -2   ;


        /// <summary>
        /// <para>The const variable to indicate the invalid parameter.</para>
        /// </summary>
        protected const int PHJNI_INVALID_PARAMETER            = -3   ;


        /// <summary>
        /// <para>The const variable to indicate not supported.</para>
        /// </summary>
        protected const int PHJNI_NOT_SUPPORTED                = -4   ;


        /// <summary>
        /// <para>The const variable to indicate the win32 error.</para>
        /// </summary>
        protected const int PHJNI_UNEXPECTED_WIN32_ERROR       = -5   ;


        /// <summary>
        /// <para>The const variable to indicate the calloc failed.</para>
        /// </summary>
        protected const int PHJNI_ALLOCATION_ERROR             = -6  ;


        /// <summary>
        /// <para>The const variable to indicate the insufficient memory.</para>
        /// </summary>
        protected const int PHJNI_INSUFFICIENT_MEMORY          = -7   ;


        /// <summary>
        /// <para>The const variable to indicate there is no data.</para>
        /// </summary>
        protected const int PHJNI_NO_DATA                      = -8   ;


        /// <summary>
        /// <para>The const variable to indicate the lock exists.</para>
        /// </summary>
        protected const int PHJNI_LOCK_REQUIRED                = -9   ;


        /// <summary>
        /// <para>The const variable to indicate there is no connection.</para>
        /// </summary>
        protected const int PHJNI_NO_CONNECTION                = -10  ;


        /// <summary>
        /// <para>The const variable to indicate there is a timeout.</para>
        /// </summary>
        protected const int PHJNI_TIMEOUT                      = -11  ;


        /// <summary>
        /// <para>The const variable to indicate doing the nonblock.</para>
        /// </summary>
        protected const int PHJNI_PENDING                      = -12  ;


        /// <summary>
        /// <para>The const variable to indicate there is a permission error.</para>
        /// </summary>
        protected const int PHJNI_PERMISSION_ERROR             = -13  ;


        /// <summary>
        /// <para>The const variable to indicate mivolix cannot do the communication.</para>
        /// </summary>
        protected const int PHJNI_NOT_MIVOLIX                    = -14  ;


        /// <summary>
        /// <para>The const variable to indicate there is a failure while opening the port.</para>
        /// </summary>
        protected const int PHJNI_PORT_OPEN_FAILURE            = -15  ;


        /// <summary>
        /// <para>The const variable to indicate there is an error while running.</para>
        /// </summary>
        protected const int PHJNI_PORT_IO_ERROR                = -16  ;


        /// <summary>
        /// <para>The const variable to indicate the printer is power off.</para>
        /// </summary>
        protected const int PHJNI_PORT_POWER_OFF                 = -17  ;


        /// <summary>
        /// <para>The const variable to indicate the port is busy.</para>
        /// </summary>
        protected const int PHJNI_PORT_BUSY                    = -18  ;


        /// <summary>
        /// <para>The const variable to indicate illegal error message.</para>
        /// </summary>
        protected const int PHJNI_ILLEGAL_ERROR                = -100 ;


        /// <summary>
        /// The wrappers treat a return of 0 as success and any other value as a PHJNI_ code. Counts
        /// and values come back through one-element arrays.
        /// </summary>
        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_Open", CharSet = CharSet.Unicode)]
        protected static extern int CS_Open(string ServiceURL, string PortName, int DeviceType, out IntPtr pHandle);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_Close")]
        protected static extern int CS_Close(IntPtr Handle);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_Write")]
        protected static extern int CS_Write(IntPtr Handle, [In] byte[] SendData, int DataBytes, int Timeout, [Out] int[] WrittenBytes);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_Read")]
        protected static extern int CS_Read(IntPtr Handle, [Out] byte[] ReceiveArea, int AreaBytes, [Out] int[] ReceiveBytes);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_Clear")]
        protected static extern int CS_Clear(IntPtr Handle);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_IOCtl")]
        protected static extern int CS_IOCtl(IntPtr Handle, int ControlID, [In] byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, [Out] int[] ReceiveBytes);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_GetProperty")]
        protected static extern int CS_GetProperty(IntPtr Handle, int nPropertyID, [Out] long[] alValue);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_SetProperty")]
        protected static extern int CS_SetProperty(IntPtr Handle, int nBehavior, int nPropertyID, long lValue);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_GetCapability")]
        protected static extern int CS_GetCapability(IntPtr Handle, int nPropertyID, [Out] long[] alValue);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_GetPortCapability", CharSet = CharSet.Unicode)]
        protected static extern int CS_GetPortCapability(string ServiceURL, string PortName, int nPropertyID, int DeviceType, [Out] int[] alValue);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_ResetDevice")]
        protected static extern int CS_ResetDevice(IntPtr Handle, int nBehavior);

        [DllImport("CSMivolixPHJNI.dll", EntryPoint = "CS_CheckEPurasPowerStatus")]
        protected static extern int CS_CheckEPurasPowerStatus(IntPtr Handle);


        /// <summary>
        /// A static constructor runs once, before the first instance or static member is used. So
        /// the native module is initialized before any CS_ entry point can be called.
        /// </summary>
        static PortHandlerIO()
        {
            NativeInitializer.InitializeNativeModule(PH_MODULE_NAME);
        }


        /// <summary>
        /// <para>Open the port with the native module.</para>
        /// </summary>
        protected int Open(string ServiceURL, string PortName, int DeviceType, long[] pHandle)
        {
            // The handle is widened to long so it fits m_JNIHandle, and every wrapper casts it
            // back to IntPtr. It is written even when res is not success. PortOpen keeps it only
            // after a zero result.
            IntPtr handle;
            int res = CS_Open(ServiceURL, PortName, DeviceType, out handle);
            pHandle[0] = (long)handle;
            return res;
        }

        /// <summary>
        /// <para>Close the port with the native module.</para>
        /// </summary>
        protected int Close(long Handle)
        {
            return CS_Close((IntPtr)Handle);
        }

        /// <summary>
        /// <para>Write the data with the native module.</para>
        /// </summary>
        protected int Write(long Handle, byte[] SendData, int DataBytes, int Timeout, int[] WrittenBytes)
        {
            UnmanagedMemory send_memory = new UnmanagedMemory();
            UnmanagedMemory written_memory = new UnmanagedMemory();
            // Each array is pinned for the duration of the native call and released in reverse
            // order of pinning.
            send_memory.PinnedLock(SendData);
            written_memory.PinnedLock(WrittenBytes);
            int res = CS_Write((IntPtr)Handle, SendData, DataBytes, Timeout, WrittenBytes);
            written_memory.PinnedUnLock();
            send_memory.PinnedUnLock();
            return res;
        }

        /// <summary>
        /// <para>Read the data with the native module.</para>
        /// </summary>
        protected int Read(long Handle, byte[] ReceiveArea, int AreaBytes, int[] ReceiveBytes)
        {
            UnmanagedMemory area_memory = new UnmanagedMemory();
            UnmanagedMemory bytes_memory = new UnmanagedMemory();
            area_memory.PinnedLock(ReceiveArea);
            bytes_memory.PinnedLock(ReceiveBytes);
            int res = CS_Read((IntPtr)Handle, ReceiveArea, AreaBytes, ReceiveBytes);
            bytes_memory.PinnedUnLock();
            area_memory.PinnedUnLock();
            return res;
        }

        /// <summary>
        /// <para>Clear the port with the native module.</para>
        /// </summary>
        protected int Clear(long Handle)
        {
            return CS_Clear((IntPtr)Handle);
        }

        /// <summary>
        /// <para>Execute the input and output control with the native module.</para>
        /// </summary>
        protected int IOCtl(long Handle, int ControlID, byte[] SendData, int DataBytes, byte[] ReceiveArea, int AreaBytes, int[] ReceiveBytes)
        {
            UnmanagedMemory send_memory = new UnmanagedMemory();
            UnmanagedMemory area_memory = new UnmanagedMemory();
            UnmanagedMemory bytes_memory = new UnmanagedMemory();
            send_memory.PinnedLock(SendData);
            area_memory.PinnedLock(ReceiveArea);
            bytes_memory.PinnedLock(ReceiveBytes);
            int res = CS_IOCtl((IntPtr)Handle, ControlID, SendData, DataBytes, ReceiveArea, AreaBytes, ReceiveBytes);
            bytes_memory.PinnedUnLock();
            area_memory.PinnedUnLock();
            send_memory.PinnedUnLock();
            return res;
        }

        /// <summary>
        /// <para>Get the property with the native module.</para>
        /// </summary>
        protected int GetProperty(long Handle, int nPropertyID, long[] alValue)
        {
            return CS_GetProperty((IntPtr)Handle, nPropertyID, alValue);
        }

        /// <summary>
        /// <para>Set the property with the native module.</para>
        /// </summary>
        protected int SetProperty(long Handle, int nBehavior, int nPropertyID, long lValue)
        {
            return CS_SetProperty((IntPtr)Handle, nBehavior, nPropertyID, lValue);
        }

        /// <summary>
        /// <para>Get the capability with the native module.</para>
        /// </summary>
        protected int GetCapability(long Handle, int nPropertyID, [Out] long[] alValue)
        {
            return CS_GetCapability((IntPtr)Handle, nPropertyID, alValue);
        }

        /// <summary>
        /// <para>Get the port capability with the native module.</para>
        /// </summary>
        protected int GetPortCapability(string ServiceURL, string PortName, int nPropertyID, int DeviceType, [Out] int[] alValue)
        {
            return CS_GetPortCapability(ServiceURL, PortName, nPropertyID, DeviceType, alValue);
        }

        /// <summary>
        /// <para>Reset the device with the native module.</para>
        /// </summary>
        protected int ResetDevice(long Handle, int nBehavior)
        {
            return CS_ResetDevice((IntPtr)Handle, nBehavior);
        }

        /// <summary>
        /// <para>Check the power status with the native module.</para>
        /// </summary>
        protected int CheckEPurasPowerStatus(long Handle)
        {
            return CS_CheckEPurasPowerStatus((IntPtr)Handle);
        }

        /// <summary>
        /// <para>The variable to retain the USBSerial compatibility status. true/yes false/no</para>
        /// </summary>
        protected bool m_bUSBSerialCompatible = false;

        /// <summary>
        /// <para>The variable to retain the port suspend. true/yes false/no</para>
        /// </summary>
        protected bool m_bInitSuspend = false;

        /// <summary>
        /// <para>The variable to describe the port type.</para>
        /// </summary>
		protected int m_iPortType = 0;

        /// <summary>
        /// <para>The variable to retain the state of PortHandler initialization.</para>
        /// </summary>
        protected bool m_bPHInitialized = false;


        /// <summary>
        /// <para>The variable to retain the port name.</para>
        /// </summary>
        protected internal string m_PortHandlerPortName = null;


        /// <summary>
        /// <para>The variable to retain the remote service URL.</para>
        /// </summary>
        protected string m_strRemoteServiceURL = null;


        /// <summary>
        /// <para>The variable to retain the device type.</para>
        /// </summary>
        protected int m_nDeviceType = 1;


        /// <summary>
        /// <para>The variable to retain the port parameter.</para>
        /// </summary>
        protected string m_strPortParam = null;


        /// <summary>
        /// <para>The variable to retain the JNI Handle.</para>
        /// </summary>
        protected internal long m_JNIHandle = 0;


        /// <summary>
        /// <para>The variable to retain the data flow control.</para>
        /// </summary>
        protected internal int m_iFlowType = 1;
        
        /// <summary>
        /// <para>The variable to retain the power status control.</para>
        /// </summary>
        protected internal int m_iCapPowerStatus = 0;

        /// <summary>
        /// <para>Initialize the IO.</para>
        ///
        /// <para>The PortHandlerInitStruct object is processed.</para>
        /// <para>The PortHandlerInitStruct object table is referred in InitializeCommonSettings.</para>
        /// </summary>
        /// <param name="pis"></param>
        public override void Init (PortInitStruct pis)
        {

            // If already initialized, it is an exception.
            if (m_bInitialize)
            {
                // ALREADY_INITIALIZE Already initialization(1) exception 1
                ThrowCommException(ExceptionCode.ALREADY_INITIALIZE);
            }

            // Checked before InitializeCommonSettings and before the cast below, so a struct of
            // the wrong type reaches neither.
            if (!(pis is PortHandlerInitStruct))
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            // Referring to the initialization information storage table.
            InitializeCommonSettings(pis);

            // PortHandlerInitStruct Download
            PortHandlerInitStruct  phis = (PortHandlerInitStruct )pis;

            // Retain the information of PHIO Portname.
            m_PortHandlerPortName = phis.GetLogicalPortName();

            // Retain the information of Remote service URL.
            m_strRemoteServiceURL = phis.GetRemoteServiceURL();

            // Retain the information of Device type.
            m_nDeviceType = phis.GetDeviceType();

            // Retain the port type.
            m_iPortType = phis.GetPortType();            

            // Set the port status flags.
            m_bInitialize = true;
        }

        /// <summary>
        /// <para>Port open function.</para>
        /// <para>Pseudo-Close is canceled.</para>
        /// </summary>
        public override void PortOpen()
        {
            // Cleared before any check, so even a failed open leaves the pseudo-closed state that
            // PortClose sets.
            m_bInitSuspend = false;
            int res = 0;


            // Variable of the extracted handle information
            long[] ahandle = new long[1];


            // Check whether OPOSOpen method is done.
            CheckInitialize();


            // Check whether PortHandlerIO Port is open.
            if(m_bOpen)
            {
                // PORT_ALREADY_TAKEN Already port open (11) Error !
                ThrowCommException(ExceptionCode.PORT_ALREADY_TAKEN);
            }

            // A bare catch also catches managed failures of the native call itself, such as a
            // missing DLL or entry point. All of them become PORT_HANDLER.
            try
            {
                // Port Open
                res = Open(m_strRemoteServiceURL , m_PortHandlerPortName , m_nDeviceType , ahandle);
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // The power is OFF when the port is opened
            if(res == PHJNI_PORT_POWER_OFF)
            {
                // Exception (3) Error!
                ThrowCommException(ExceptionCode.FAIL);
            }
            else if(-3 == res)
            {
                // An invalid parameter on open is handled as an IO error
                ThrowJNIErrorException(PortHandlerIO.PHJNI_PORT_IO_ERROR);
            }


            // Determine the return value.
            if(res != 0)
            {
                // Power off and invalid parameter are handled just above. Every other non-zero
                // code goes through the error table.
                ThrowJNIErrorException(res);
            }


            // Retain the handle value.
            m_JNIHandle = ahandle[0];


            // Retain the port status.
            m_bOpen = true;


            // Queried by service URL, port name and device type, not through the handle just
            // opened.
            try
            {
                m_iCapPowerStatus = GetCapPowerStatus();
            }
            catch
            {
                CloseAfterOpenFailure();
                throw;
            }


            // Confirmation of the power supply state
            int auto = -1;
            // Ticks are 100 ns, so Ticks / 10000 is milliseconds. The power wait ends 3000 ms
            // after this point.
            long limit_time = DateTime.Now.Ticks / 10000 + 3000; // Timeout time

            // Loops while the state is unknown (-1). Each pass waits 50 ms and then calls
            // CheckPowerStatus, which can wait up to about 100 ms more for online. So between
            // about 20 and 60 passes fit in the 3 s.
            while(auto == -1)
            {
                try
                {
                    System.Threading.Thread.Sleep(50);
                }
                catch(Exception)
                {
                    ;
                }

                try
                {
                    // An exception leaves auto at -1, so a failing query is retried like an
                    // unknown state until the deadline.
                    auto = CheckPowerStatus();
                }
                // Normally, it does not generate an exception
                catch(Exception)
                {
                    ;
                }

                if(auto == -1)
                {
                    if(limit_time < DateTime.Now.Ticks / 10000)
                    {
                        // If no known state arrives within 3 s, the device is treated as powered
                        // off.
                        auto = JNI_PORT_POWER_POWEROFF;    // Set the power is off.
                        break;
                    }
                }
            }

            // In USB-serial compatible mode, power off is downgraded to offline. The port then
            // stays open instead of being closed below.
            if(m_bUSBSerialCompatible)
            {
                if(auto == JNI_PORT_POWER_POWEROFF)
                {
                    auto = JNI_PORT_POWER_OFFLINE;
                }
            }

            // Only power off closes the port here. Online (0) and offline (3) keep it open.
            if(auto == JNI_PORT_POWER_POWEROFF)
            {
                // Close the port which is power off.
                try
                {
                    // The result and any exception from Close are ignored, since the open is
                    // abandoned either way. m_bOpen is cleared before FAIL is reported.
                    res = Close(m_JNIHandle);
                }
                catch(Exception)
                {
                    ;
                }

                // Retain the port status.
                m_bOpen = false;
                // Exception (3) Error!
                ThrowCommException(ExceptionCode.FAIL);
            }

            // Set flow control
            try
            {
                SetFlowType(1);
            }
            catch
            {
                CloseAfterOpenFailure();
                throw;
            }

            // Clear the receive buffer
			const int area_bytes = 4096;
			// A single read of up to 4096 bytes drains what the device sent before the open. The
			// bytes are discarded.
			byte[] receive_area  = new byte[area_bytes];
            PortRead(receive_area , receive_area.Length);
            receive_area = null;
        }

        /// <summary>
        /// Closes the native handle of a failed open and clears the open flag.
        /// </summary>
        private void CloseAfterOpenFailure()
        {
            try
            {
                Close(m_JNIHandle);
            }
            catch(Exception)
            {
                ;
            }
            m_bOpen = false;
        }


        /// <summary>
        /// <para>Port close function.</para>
        /// <para>The port close with PHClose on this port.</para>
        /// </summary>
        public override void PortClose()
        {
            // Set before the open check, so the suspend flag is set even when the port is not open
            // or the close fails.
            m_bInitSuspend = true;
            // Result variable
            int res = 0;

            CheckOpenPort();


            try
            {
                // PH JNI Call
                res = Close(m_JNIHandle);
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if(res != 0)
            {
                // On a native error m_bOpen stays true and m_JNIHandle is kept. A later PortClose
                // tries the same handle again.
                ThrowJNIErrorException(res);
            }

            // Retain the port status.
            m_bOpen = false;
        }


        /// <summary>
        /// <para>Port reconnect function.</para>
        /// <para>The process cannot be done except port open status.</para>
        /// </summary>
        public override void PortReconnect()
        {
            // Check whether Port open.
            CheckOpenPort();
        }



        /// <summary>
        /// <para>Port reset function.</para>
        /// </summary>
        public override void PortReset()
        {
            // Result variable
            int res = 0;


            // Check whether Port open.
            CheckOpenPort();


            // PortHandler reset
            try
            {
                res = ResetDevice(m_JNIHandle , 0x0003);
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            //Determine the return value.
            if(res != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(res);
            }
        }



        /// <summary>
        /// <para>Port write function.</para>
        /// <para>This process does count until the writing is complete or when a timeout occurs.</para>
        /// </summary>
        ///
        /// <param name="abyData">Write data.</param>
        /// <param name="iOffset">Write start offset.</param>
        /// <param name="iOutputLength">Write data size.</param>
        ///
        /// <returns>Write data size.</returns>
        public override int PortWrite(byte[] abyData , int iOffset , int iOutputLength)
        {
            // The native write timeout is m_iOutputTimeout.
            return PortWrite(abyData , iOffset , iOutputLength , m_iOutputTimeout);
        }

        /// <summary>
        /// <para>port write function(with timeout).</para>
        /// </summary>
        public override int PortWrite(byte[] abyData , int iOffset , int iOutputLength, int iTimeout)
        {
            // Result variable
            int res = 0;

            // Output variable
            int cnt_max;
            byte[] temp;

            // Output byte count
            int[] out_bytes = new int[1];
            out_bytes [0] = 0;


            // Check whether Port open.
            CheckOpenPort();


            // Check the parameter.
            if(abyData == null)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            if(iOffset < 0)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            if(iOutputLength < 0)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            // Requiring offset < Length rejects an empty array even when iOutputLength is 0. A
            // zero length on a non-empty array passes and sends nothing.
            if(abyData.Length <= iOffset)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            // Example: with Length 10 and offset 7, at most 3 bytes fit, so iOutputLength 4 is
            // rejected. Both values are non-negative here, so the subtraction cannot overflow.
            if((abyData.Length - iOffset) < iOutputLength)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }


            // Copy the data to be written.
                cnt_max = iOutputLength;
                // CS_Write takes no offset, so the requested slice is copied to index 0 of a new
                // array. Example: offset 2 and length 3 send abyData[2], [3] and [4].
                temp    = new byte[ iOutputLength ];

                for(int i = 0;i < cnt_max;i++ )
                {
                    temp[i] = abyData[ iOffset + i ];
                }


            try
            {
                // PH JNI Call
                res = Write( m_JNIHandle ,
                             temp ,
                             iOutputLength ,
                             iTimeout ,
                             out_bytes );
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the written byte count.
            if( (res != PHJNI_SUCCESS) && (out_bytes[0] == 0) )
            {
                // An error is reported only when nothing was written. A partial write that ends in
                // an error returns the partial count, and its code is not reported.
                ThrowJNIErrorException(res);
            }


            // Return value.
            return out_bytes[0];
        }


        /// <summary>
        /// <para>Port read function.</para>
        /// <para>This function cancels the timeout count on return, and
        ///       returns the status when it cannot check the receiving data.</para>
        /// </summary>
        ///
        /// <param name="abyDataBuffer">Read data storage buffer.</param>
        /// <param name="iLength">Maximum length of data read.</param>
        ///
        /// <returns>Read size.</returns>
        public override int PortRead(byte[] abyDataBuffer , int iLength)
        {
            // Result variable
            int res = 0;

            // The readout byte count
            int[] in_byte = new int[1];


            // Check whether Port open.
            CheckOpenPort();


            // Check the parameter.
            if(abyDataBuffer == null)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            // Zero is rejected here, while PortWrite accepts a zero length.
            if(iLength <= 0)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            // iLength may be shorter than the buffer. Only iLength is passed as the area size, so
            // bytes past it are never touched.
            if(abyDataBuffer.Length < iLength)
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }


            try
            {
                // PH JNI Call
                res = Read( m_JNIHandle ,
                            abyDataBuffer ,
                            iLength ,
                            in_byte );
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if( res != PHJNI_SUCCESS )
            {
                // Only PHJNI_SUCCESS is accepted. A native no-data code is reported through the
                // table as NODATA, not returned as 0.
                ThrowJNIErrorException(res);
            }

            // Only an empty successful read sleeps, and then only when m_bSleepRead is set. A read
            // that got data returns at once.
            if(in_byte[0] == 0)
            {
                if(m_bSleepRead)
                {
                    // To prevent multiple reading CPU load increase
                    try
                    {
                        System.Threading.Thread.Sleep(25);  // 25msec sleep
                    }
                    catch
                    {
                    }
                }
            }

            // Return value.
            return in_byte[0];
        }


        /// <summary>
        /// <para>Port read function.</para>
        /// <para>After this function is ended , cancels the timeout count, and
        ///       returns the status when it cannot check the receiving data.</para>
        /// </summary>
        ///
        /// <param name="abyDataBuffer">Read data storage buffer.</param>
        /// <param name="iLength">Maximum length of data read.</param>
        /// <param name="iTimeout">Read timeout time.</param>
        ///
        /// <returns>Read size.</returns>
        public override int PortRead(byte[] abyDataBuffer , int iLength, int iTimeout)
        {
            return (PortRead(abyDataBuffer , iLength));
        }


        /// <summary>
        /// <para>Free the buffer in an IO interface with multiple buffer.</para>
        /// </summary>
        /// <param name="iClear"></param>
        public override void PortClear(int iClear)
        {
            // Result variable
            int res = 0;


            CheckOpenPort();


            try
            {
                res = Clear( m_JNIHandle );
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if(res != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(res);
            }
        }

        /// <summary>
        /// <para>Execute the input and output control.</para>
        /// </summary>
        /// <param name="cis"> PortHandlerIOStruct object includes the input and output parameters.
        /// </param>
        public override void PortIoControl(CommonIOStruct cis)
        {
            // Result variable
            int res = 0;


            // Check whether Port open.
            CheckOpenPort();


            // Check the PortHandlerIOSruct object.
            if(!(cis is PortHandlerIOStruct))
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }

            // Control Code
            int control;

            // Send data
            byte[] send_data;

            // The number of send data
            int send_byte;

            // Receive data
            byte[] rcv_data;

            // Receive buffer length
            int rcv_map;

            // Received number of bytes
            int[] rcv_byte;


            // Download.
            PortHandlerIOStruct phios = (PortHandlerIOStruct)cis;

            // The command ID comes from the CommonIOStruct base. The other fields come from the
            // PortHandlerIOStruct cast.
            control   = cis.GetCommandID();
            send_data = phios.GetSendData();
            send_byte = phios.GetSendByte();
            rcv_data  = phios.GetRecvBuffer();

            // A null receive buffer is allowed and is passed with an area size of 0.
            if(rcv_data == null)
            {
                rcv_map = 0;
            }
            else
            {
                rcv_map = rcv_data.Length;
            }

            rcv_byte  = new int[1];


            try
            {
                // PH JNI Call
                res = IOCtl( m_JNIHandle,
                             control,
                             send_data,
                             send_byte,
                             rcv_data,
                             rcv_map,
                             rcv_byte );
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if(res != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(res);
            }


            // Upload.
            phios.SetRecvData(rcv_data);
            // The same buffer is stored back, now holding what the native call wrote. rcv_byte[0]
            // gives how many of its bytes were filled.
            phios.SetRecvByte(rcv_byte[0]);
        }


        /// <summary>
        /// <para>Check the power supply state.</para>
        /// <para>This process is waiting until the printer becomes ON LINE.</para>
        /// </summary>
        ///
        /// <returns>The power supply state.</returns>
        public override int CheckPowerStatus()
        {
            // The initial stage, unknown
            int power = -1;


            // Check whether Port open.
            CheckOpenPort();


            //  PH_get_property
            long[] property_value = new long[1];
            
            // The value read with property ID 4 is taken as the raw JNI_PORT_POWER_ state.
            GetProperty(m_JNIHandle , 4 , property_value);
            power = (int)property_value[0];


            // The deadline is 100 ms after the first read. The loop condition subtracts the same
            // constant, so it cancels out and only the 100 ms difference matters.
            long limit_time = ( DateTime.Now.Ticks - 621355968000000000L ) / 10000L + 100L; // Timeout time

            // This is a private object that is never pulsed, so Monitor.Wait always runs to its
            // timeout. It acts as a sleep of m_iOfflineRetryIntervalTime ms. Example: an interval
            // of 25 ms allows about 4 re-reads inside the 100 ms.
            object wait_object = new object();

            // Only until it becomes ON LINE
            while( ( power != JNI_PORT_POWER_ONLINE ) && ( ( DateTime.Now.Ticks - 621355968000000000L ) / 10000L < limit_time ) )
            {
                // Service status change waiting
                try
                {
                    lock (wait_object)
                    {
                        System.Threading.Monitor.Wait(wait_object, TimeSpan.FromMilliseconds(m_iOfflineRetryIntervalTime));
                    }
                }
                catch(System.Threading.ThreadInterruptedException)
                {
                    // An interrupt only ends this wait early. The loop re-reads and keeps the same
                    // deadline.
                    ;
                }

                //  PH_get_property
                GetProperty(m_JNIHandle , 4 , property_value);
                power = (int)property_value[0];
            }


            // Maps the native state to what this class returns: 0 online, 3 offline, 4 power off,
            // -1 unknown. DSR offline counts as offline and CTS offline counts as power off. Any
            // other value becomes -1, including JNI_PORT_POWER_POWEROFF (4) itself. PortOpen keeps
            // retrying on -1 until its 3 s deadline.
            switch ( power )
            {
                // Online (0)
            case JNI_PORT_POWER_ONLINE :
                power = 0 ;
                break ;

                // DSR off-line: Off-line (3)
            case JNI_PORT_POWER_DSR_OFFLINE :
                power = 3 ;
                break ;

                // Off-line (3)
            case JNI_PORT_POWER_OFFLINE :
                power = 3 ;
                break ;

                // CTS off-line: Power off (4)
            case JNI_PORT_POWER_CTS_OFFLINE :
                power = 4 ;
                break ;

            // Unknown (-1)
            default :
                power = -1 ;
                break ;
            }
            return ( power ) ;
        }


        /// <summary>
        /// <para>Check the communication buffer state.</para>
        /// </summary>
        /// <returns>Confirm the communication buffer state.</returns>
        public override int CheckPortStatus()
        {
            // Check whether Port open.
            CheckOpenPort();

            // PortHandler current status is not able to be verified, so the 0 (no error)
            return ( 0 ) ;
        }


        /// <summary>
        /// <para>It sets the data flow control of PortHandler.</para>
        /// </summary>
        /// <param name="iFlow"> Control type.</param>
        public override void SetFlowType( int iFlow )
        {
            // Result variable
            int res = 0;


            // Check whether Port open.
            CheckOpenPort();


            //  PH_set_property
            long value;
            // The property value is the inverse of the flow type. Flow 0 sends 1. Any other flow
            // is stored as 1 and sends 0, so SetFlowType(2) stores 1.
            if ( iFlow == 0 )
            {
                iFlow = 0;
                value = 1L;
            }
            else
            {
                iFlow = 1;
                value = 0L;
            }

            try
            {
                // m_iFlowType is updated only after this call succeeds, so a failure keeps the
                // previous flow type.
                res = SetProperty(m_JNIHandle , 3 , 1 , value);
            }
            catch (Exception)
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }

            // Determine the return value.
            if(res != PHJNI_SUCCESS)
            {
                ThrowJNIErrorException(res);
            }

            // Flow control retention
            m_iFlowType = iFlow;
        }


        /// <summary>
        /// <para>Get the flow control.</para>
        /// </summary>
        ///
        /// <returns>Flow control.</returns>
        public override int GetFlowType()
        {
            // Check whether Port open.
            CheckOpenPort();


            // Returns the last flow type set successfully, 1 by default. It is not read back from
            // the device.
            return m_iFlowType;
        }
        
        /// <summary>
        /// <para>Get the CapPowerStatus.</para>
        /// </summary>
        /// <returns>0:Not OFF_SYNCHRO 1:ON_OFF 2:Like_USB</returns>
        public override int GetCapPowerStatus()
        {
      
            // Result value
            int res = 0;

            // Variables for exception judgment
            int temp = -1;
            // The exception is only recorded in the catch, and PORT_HANDLER is reported after the
            // try block.
            bool ex = false;


            // Service status of ACK reference
            long[] data = new long[1];


            // Related variables
            int[] data_int = new int[1];


            // Check whether Service has been acquired.
            CheckInitialize();


            // PH_get_port_capability
            try
            {
                // Queried by service URL, port name and device type, so no open handle is needed,
                // only Init.
                res = GetPortCapability(m_strRemoteServiceURL , m_PortHandlerPortName , 21 , m_nDeviceType, data_int);
                ex  = false;
            }
            catch ( Exception )
            {
                // (10) Exception: PortHandler error
                ex = true;
            }


            if(ex)
            {
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if( res != PHJNI_SUCCESS )
            {
                ThrowJNIErrorException(res);
            }


            // Confirm the capability of the power status notice
            if( ( data_int[0] & 1 ) != 1 )
            {
                // Bit 1 gates the rest: without it the result is 0 whatever the other bits are.
                temp = 0;     // Not implement OFF_SYNCHRO
            }
            else
            {
                // Confirm the capability of ON_OFF
                if( ( data_int[0] & 8 ) == 8 )
                {
                    // Bit 8 is tested before bits 2 and 4 and wins. Example: 0x0F gives 1, and
                    // 0x07 gives 2.
                    temp = 1;   // Possible ON_OFF
                }
                // Confirm the capability of Like_USB
                else if ( ( data_int[0] & 6 ) == 6 )
                {
                    // Bits 2 and 4 must both be set. Example: 0x03 or 0x05 gives 0.
                    temp = 2;   // Possible Like_USB
                }
                else
                {
                    temp = 0;     // Not implement OFF_SYNCHRO
                }
            }


            // Answer
            return ( temp ) ;
        }
        
        /// <summary>
        /// <para>Get the flow control.</para>
        /// </summary>
        /// <returns>Data transmission number</returns>
        public override int GetFlowControl()
        {
            // Check whether Service has been acquired.
            CheckInitialize();

            // A fixed value, the same for every port. Only Init has to have run.
            return 2;
        }

        /// <summary>
        /// <para>temporary Port open function.</para>
        /// <para>The port open with PHOpen under a temporary port.</para>
        /// </summary>
        ///
        /// <param name="pHandle">The address that is retained with acquired handle.</param>
        private void TemporaryOpen(long[] pHandle)
        {
            // Result variable
            int res = 0;


            // Unlike PortOpen, no code is remapped, and m_JNIHandle and m_bOpen are left alone.
            // The handle reaches only the caller's pHandle.
            try
            {
                // PortOpen processing
                res = Open(m_strRemoteServiceURL , m_PortHandlerPortName , m_nDeviceType , pHandle);
            }
            catch(Exception)
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if(res != 0)
            {
                ThrowJNIErrorException(res);
            }
        }

        /// <summary>
        /// <para>temporary Port close function.</para>
        /// <para>The port close with PHClose under a temporary port.</para>
        /// </summary>
        ///
        /// <param name="Handle">The handle retained.</param>
        private void TemporaryClose(long Handle)
        {
            // Result variable
            int res = 0;


            // Closes the given handle, not m_JNIHandle, and leaves m_bOpen unchanged.
            try
            {
                // PH JNI Call
                res = Close(Handle);
            }
            catch
            {
                // (10) Exception: PortHandler error
                ThrowCommException(ExceptionCode.PORT_HANDLER);
            }


            // Determine the return value.
            if(res != 0)
            {
                ThrowJNIErrorException(res);
            }
        }


        /// <summary>
        /// <para>PortHandler error table</para>
        /// </summary>
        ///
        /// <param name="JNIErrorID">PortHandler error column.</param>
        private void ThrowJNIErrorException(int JNIErrorID)
        {
            int jni_error_id = JNIErrorID;


            switch(jni_error_id)
            {
            // Success does nothing, so calling this with 0 has no effect.
            case PHJNI_SUCCESS                  :
                // Success
                break;


            // Invalid handle, invalid parameter and insufficient memory all report ILLEGAL_DATA,
            // so the exception code does not tell them apart.
            case PHJNI_INVALID_HANDLE           :
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
                break;


            case PHJNI_INVALID_CONFIGURATION        :
            case PHJNI_PORT_OPEN_FAILURE            :
                // Exception (3) error
                ThrowCommException(ExceptionCode.FAIL);
                break;


            case PHJNI_INVALID_PARAMETER            :
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
                break;


            case PHJNI_NOT_SUPPORTED                :
                // UNSUPPORTED_FUNCTIONS Unsupported features (9) error
                ThrowCommException(ExceptionCode.UNSUPPORTED_FUNCTIONS);
                break;


            case PHJNI_UNEXPECTED_WIN32_ERROR       :
                // ERROR_RUNNING Error run !
                ThrowCommException(ExceptionCode.ERROR_RUNNING, "PortHandler Win32 error.");
                break;


            case PHJNI_ALLOCATION_ERROR             :
                // ERROR_RUNNING Error run !
                ThrowCommException(ExceptionCode.ERROR_RUNNING, "PortHandler allocation error.");
                break;


            case PHJNI_INSUFFICIENT_MEMORY          :
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
                break;


            case PHJNI_NO_DATA                      :
                //NODATA (20) Error !
                ThrowCommException(ExceptionCode.NODATA);
                break;


            case PHJNI_LOCK_REQUIRED                :
                // ERROR_BUSY Busy (4) Error !
                ThrowCommException(ExceptionCode.ERROR_BUSY);
                break;


            case PHJNI_NO_CONNECTION                :
                // ERROR_NO_PORTS Please port open (12) Error !
                ThrowCommException(ExceptionCode.ERROR_NO_PORTS);
                break;


            case PHJNI_TIMEOUT                      :
                // PORT_ALREADY_TAKEN Already port open (11) Error !
                ThrowCommException(ExceptionCode.PORT_ALREADY_TAKEN);
                break;


            // Pending, permission error and NOT_MIVOLIX all report NODATA, like plain no-data.
            // Only the message text distinguishes them.
            case PHJNI_PENDING                      :
                // NODATA (20) Error !
                ThrowCommException(ExceptionCode.NODATA, "PortHandler PENDING");
                break;


            case PHJNI_PERMISSION_ERROR             :
                // NODATA (20) Error !
                ThrowCommException(ExceptionCode.NODATA , "PortHandler PERMISSION_ERROR");
                break;


            case PHJNI_NOT_MIVOLIX                    :
                // NODATA (20) Error !
                ThrowCommException(ExceptionCode.NODATA , "PortHandler NOT_MIVOLIX");
                break;

            // Power off reported through this table gives ERROR_NO_PORTS. PortOpen reports the
            // same native code as FAIL before it reaches here.
            case PHJNI_PORT_POWER_OFF :
                // ERROR_NO_PORTS Please port open (12) Error !
                ThrowCommException(ExceptionCode.ERROR_NO_PORTS);
                break;

            case PHJNI_PORT_IO_ERROR                :
                // Exception (3) Error!
                ThrowCommException(ExceptionCode.FAIL);
                break;


            case PHJNI_PORT_BUSY                    :
                // (13) Error !
                ThrowCommException(ExceptionCode.ERROR_BUSY);
                break;


            case PHJNI_ILLEGAL_ERROR                :
                // ERROR_RUNNING Error run !
                ThrowCommException(ExceptionCode.ERROR_RUNNING, "PortHandlerIO JNI illegal error.");
                break;


            // Any code not listed, such as -19, ends here as ERROR_RUNNING.
            default:
                // ERROR_RUNNING Error run !
                ThrowCommException(ExceptionCode.ERROR_RUNNING, "PortHandler unexpected error.");
                break;
            }
        }


        /// <summary>
        /// <para>Check the Power supply state.</para>
        /// <para>This process is waiting until the printer becomes ON LINE.</para>
        /// </summary>
        ///
        /// <param name="iFlow"> flow control.</param>
        ///
        /// <returns> Printer information.</returns>
        public override int CheckPowerStatus( int iFlow )
        {
            // Check whether Port open.
            CheckOpenPort();


            // Only 0, 1 and 2 are accepted. Other flows are rejected before the power is queried.
            if ((iFlow != 1) &&
                (iFlow != 2) &&
                  (iFlow != 0))
            {
                // ILLEGAL_DATA Illegal data (8) error
                ThrowCommException(ExceptionCode.ILLEGAL_DATA);
            }


            // Answer variable
            int power;


            // Current Service Status
            power = CheckPowerStatus();


            switch ( iFlow )
            {
            // TRANSMIT of flow control
            case 1 :
                // With transmit flow (1) a state of 2 counts as online. With receive flow (2) a
                // state of 1 does. Flow 0 returns the state unchanged.
                if( power == 2)
                {
                    power = JNI_PORT_POWER_ONLINE;
                }
                break;
            // RECEIVE of flow control
            case 2 :
                if( power == 1)
                {
                    power = JNI_PORT_POWER_ONLINE;
                }
                break;
            default :
                break;
            }


            // Answer
            return ( power );
        }
        /// <summary>
        /// USB Serial compatible mode setting value.
        /// </summary>
        ///
        /// <param name="bSet"> USB Serial compatible mode setting value.(true: Valid, false: Invalid)</param>
        public void SetUSBSerialMode(bool bSet)
        {
            // PortOpen reads this flag, so it must be set before opening for the power-off
            // downgrade to apply.
            m_bUSBSerialCompatible = bSet;
        }


        /// <summary>
        /// Return whether the PortHandler initialization is finished.
        /// </summary>
        public virtual bool IsPHInitializeFinished()
        {
            // Always true in this class. Subclasses may override it.
            return true;
        }
        
        /// <summary>
        /// Return whether the PortHandler is initialized.
        /// </summary>
        public virtual bool IsPHInitialized()
        {
            // Always true in this class. Subclasses may override it.
            return true;
        }
    }
}
