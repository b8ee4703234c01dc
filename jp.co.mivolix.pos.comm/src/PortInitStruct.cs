using System;


namespace jp.co.mivolix.pos.comm
{
    /// <summary>
    /// The parameter class of the port initialization
    ///
    /// This class is the base class of the parameter classes
    /// corresponding to each I/O module.
    ///
    /// Among the variables and methods in this class, the ones
    /// that have the "port" in comments will be available for
    /// all I/O modules. The ones that don't have the "port"
    /// will be available in a parameter class for each I/O
    /// module that inherits this class.
    /// </summary>
    public abstract class PortInitStruct
    {
        /////////////////////////////////////////////////////////////////////
        // constructor
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Constructor
        /// </summary>
        public PortInitStruct(){}


        /////////////////////////////////////////////////////////////////////
        // protected variable
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// The variable to retain Port name.
        /// </summary>
        protected      string                                m_strPortName          = "";


        /// <summary>
        /// The variable to describe the port type.
        /// </summary>
        protected      int                                   m_iPortType            = 0;


        /// <summary>
        /// The variable to retain IOInterface class name.
        /// </summary>
        protected      string                                m_strIoClassName       = "";


        /// <summary>
        /// The variable to retain IOInterface DLL library extension.
        /// </summary>
        protected      string                                m_strAssemblyName      = "";


        /// <summary>
        /// The variable to retain Output buffer size.
        /// </summary>
        protected      int                                   m_iOutputBufferSize    = 4096;


        /// <summary>
        /// The variable to retain Input buffer size.
        /// </summary>
        protected      int                                   m_iInputBufferSize     = 4096;


        /// <summary>
        /// The variable to retain Transmission timeout.
        /// </summary>
        protected      int                                   m_iTransmitTimeout     = 10000;


        /// <summary>
        /// The variable to retain Reception timeout.
        /// </summary>
        protected      int                                   m_iReceiveTimeout      = 1000;


        /// <summary>
        /// The variable to retain Transmission retry time.
        /// </summary>
        protected      int                                   m_iTransmitRetryTime   = 100;


        /// <summary>
        /// The variable to retain Reception retry time.
        /// </summary>
        protected      int                                   m_iReceiveRetryTime    = 100;


        /// <summary>
        /// The variable to retain Reading thread operation interval time.
        /// </summary>
        protected      int                                   m_iReadThreadInterval  = 100;


        /// <summary>
        /// The variable to retain Writing thread operation interval time.
        /// </summary>
        protected      int                                   m_iWriteThreadInterval = 100;


        /// <summary>
        /// The variable to retain Status grasping thread operation interval time.
        /// </summary>
        protected      int                                   m_iStatusThreadInterval = 100;


        /// <summary>
        /// The variable to retain Port check timeout value.
        /// </summary>
        protected      int                                   m_iOutputTimeout       = 100;


        /// <summary>
        /// The variable to retain Port read timeout time.
        /// </summary>
        protected      int                                   m_iInputTimeout        = 100;


        /// <summary>
        /// The variable to retain Maximum time queue.
        /// </summary>
        protected      int                                   m_iQueuingOfflineTimeout   = 1000;


        /// <summary>
        /// The variable to retain OffLine Count.
        /// </summary>
        protected      int                                   m_iOfflineCount        = 2;


        /// <summary>
        /// The variable to retain Retry interval time at Offline.
        /// </summary>
        protected      int                                   m_iOfflineRetryIntervalTime    = 25;


        /// <summary>
        /// The variable to retain debug info.
        /// </summary>
        protected      PortLogStruct                         m_plsLogObject         = null;
        
        /// <summary>
        /// The variable to retain device ID
        /// </summary>
        protected string m_strDeviceID = "";


        /////////////////////////////////////////////////////////////////////
        // protected method
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Get the device ID.
        /// </summary>
        ///
        /// <returns>The device ID.</returns>
        public virtual string GetDeviceID()
        {
            // "" by default, not null.
            return( m_strDeviceID );
        }


        /// <summary>
        /// Set the device ID.
        /// </summary>
        ///
        /// <param name="strDeviceID">device ID.</param>
        public virtual void SetDeviceID( string strDeviceID )
        {
            // Unlike the other string setters, this one stores null as given. The device ID is not
            // part of Equals, so null here does not affect comparisons.
            m_strDeviceID = strDeviceID ;
        }


        /**
         * Port is acquired.
         * Port acquisition name
         *
         * @return   Port acquisition name
         */
        public virtual string GetPortName()
        {
            return( m_strPortName );
        }

        /**
         * Port is set
         *
         * @param    strPortName    Acquisition Port
         */
        public virtual void SetPortName(string strPortName)
        {
            // string.ToString returns the same instance, so the only effect is on null: a null
            // argument throws NullReferenceException. The field then keeps its previous value, ""
            // by default.
            m_strPortName = strPortName.ToString();
        }


        /**
         * The port type is acquired.
         * Port type
         *
         * @return   Port type
         */
        public virtual int GetPortType()
        {
            return( m_iPortType );
        }

        /**
         * Port type is set
         *
         * @param    iPortType    Port type
         */
        public virtual void SetPortType(int iPortType)
        {
            // Stored without a range check. Equals does not compare it.
            m_iPortType = iPortType;
        }


        /**
         * Dynamic link library to use in ports regardless of IO interfaces obtained
         * Returns the library is used DLL IO interface
         *
         * @return     The name of the DLL to load dynamically
         */
        public virtual string GetIoClassName()
        {
            return(m_strIoClassName);
        }

        /**
         * Dynamic link library to use in ports regardless of setting IO interface
         *
         * @param    strIoClassName     The name of the dynamic link library to load
         */
        public virtual void SetIoClassName(string strIoClassName)
        {
            // Same null rule as SetPortName: a null argument throws and the field is left as it
            // was.
            m_strIoClassName = strIoClassName.ToString();
        }


        /**
         * The IO interface not valid for any port, you want to use DLL acquired
         * From the standpoint of use in the IO interface can be read from the DLL
         *
         * @return DLL file name housing IO interface class that can be read dynamically
         */
        public virtual string GetAssemblyName()
        {
            return( m_strAssemblyName );
        }

        /**
         * Irrespective of the port to the IO interface you want to use to set the dynamic link library
         * From the standpoint of use in the IO interface can be read from the DLL
         *
         * @param    strAssemblyName    Designated DLL file name housing IO interface class that can be read dynamically
         */
        public virtual void SetAssemblyName(string strAssemblyName)
        {
            // Same null rule as SetPortName: a null argument throws and the field is left as it
            // was.
            m_strAssemblyName = strAssemblyName.ToString();
        }


        /**
         * Output buffer size acquisition
         * Output buffer size
         *
         * @return     Output buffer size
         */
        public virtual int GetOutputBufferSize()
        {
            return(m_iOutputBufferSize);
        }

        /**
         * Output buffer size setting
         * Output buffer size
         *
         * @param    iOutputBufferSize        Output buffer size
         */
        public virtual void SetOutputBufferSize(int iOutputBufferSize)
        {
            // No range check: zero or negative sizes are stored as given. The same holds for every
            // numeric setter in this class.
            m_iOutputBufferSize = iOutputBufferSize;
        }


        /**
         * Input buffer size acquisition
         * Input buffer size
         *
         * @return     Input buffer size
         */
        public virtual int GetInputBufferSize()
        {
            return(m_iInputBufferSize);
        }

        /**
         * Input buffer size setting
         * Input buffer size
         *
         * @param    iInputBufferSize    Input buffer size
         */
        public virtual void SetInputBufferSize(int iInputBufferSize)
        {
            m_iInputBufferSize = iInputBufferSize;
        }


        /**
         * Send timeout acquisition
         * Send Timeout
         *
         * @return     Transmission timeout
         */
        public virtual int GetTransmitTimeout()
        {
            return(m_iTransmitTimeout);
        }

        /**
         * Send timeout setting
         * Send Timeout
         *
         * @param    iTransmitTimeout    Transmission timeout
         */
        public virtual void SetTransmitTimeout(int iTransmitTimeout)
        {
            m_iTransmitTimeout = iTransmitTimeout;
        }


        /**
         * Receiving timeout acquisition
         * Receiving Timeout
         *
         * @return     Reception timeout
         */
        public virtual int GetReceiveTimeout()
        {
            return(m_iReceiveTimeout);
        }

        /**
         * Receiving timeout setting
         * Receiving Timeout
         *
         * @param    iReceiveTimeout    Reception timeout
         */
        public virtual void SetReceiveTimeout(int iReceiveTimeout)
        {
            m_iReceiveTimeout = iReceiveTimeout;
        }


        /**
         * Send Retry Time acquisition
         * Send Retry Time
         *
         * @return     Transmission retry time
         */
        public virtual int GetTransmitRetryTime()
        {
            return(m_iTransmitRetryTime);
        }

        /**
         * Send Retry Time setting
         * Send Retry Time
         *
         * @param    iTransmitRetryTime    Transmission retry time
         */
        public virtual void SetTransmitRetryTime(int iTransmitRetryTime)
        {
            m_iTransmitRetryTime = iTransmitRetryTime;
        }


        /**
         * Reception retry Time acquisition
         * Receiving Retry Time
         *
         * @return     Reception retry time
         */
        public virtual int GetReceiveRetryTime()
        {
            return(m_iReceiveRetryTime);
        }

        /**
         * Reception retry Time setting
         * Receiving Retry Time
         *
         * @param    iReceiveRetryTime    Reception retry time
         */
        public virtual void SetReceiveRetryTime(int iReceiveRetryTime)
        {
            m_iReceiveRetryTime = iReceiveRetryTime;
        }


        /**
         * Reading thread operation interval time acquisition
         * Reading Thread Move Interval Time
         *
         * @return     Reading thread operation interval time
         */
        public virtual int GetReadThreadInterval()
        {
            return(m_iReadThreadInterval);
        }

        /**
         * Reading thread operation interval time setting
         * Reading Thread Move Interval Time
         *
         * @param    iReadThreadInterval        Reading thread operation interval time
         */
        public virtual void SetReadThreadInterval(int iReadThreadInterval)
        {
            m_iReadThreadInterval = iReadThreadInterval;
        }


        /**
         * Writing thread operation interval time acquisition
         * Writing Thread Move Interval Time
         *
         * @return     Writing thread operation interval time
         */
        public virtual int GetWriteThreadInterval()
        {
            return(m_iWriteThreadInterval);
        }

        /**
         * Writing thread operation interval time setting
         * Writing Thread Move Interval Time
         *
         * @param    iWriteThreadInterval        Writing thread operation interval time
         */
        public virtual void SetWriteThreadInterval(int iWriteThreadInterval)
        {
            m_iWriteThreadInterval = iWriteThreadInterval;
        }


        /**
         * Status grasping thread operation interval time acquisition
         * Status grasping thread Move Interval Time
         *
         * @return     Status grasping thread operation interval time
         */
        public virtual int GetStatusThreadInterval()
        {
            return(m_iStatusThreadInterval);
        }

        /**
         * Status grasping thread operation interval time setting
         * Status grasping thread Move Interval Time
         *
         * @param    iStatusThreadInterval        Status grasping thread operation interval time
         */
        public virtual void SetStatusThreadInterval(int iStatusThreadInterval)
        {
            m_iStatusThreadInterval = iStatusThreadInterval;
        }


        /**
         * Port check timeout value acquisition
         * Port Check Timeout
         *
         * @return     Port check timeout value
         */
        public int GetOutputTimeout()
        {
            // Not virtual, unlike most accessors here, so a subclass cannot change it. The same
            // holds for the input timeout and queuing offline timeout accessors.
            return( m_iOutputTimeout );
        }

        /**
         * Port check timeout value setting
         * Port Check Timeout
         *
         * @param      iTimeout          Port check timeout value
         */
        public void SetOutputTimeout(int iTimeout)
        {
            m_iOutputTimeout = iTimeout;
        }


        /**
         * Port read timeout value acquisition
         * Port Check Timeout
         *
         * @return     Port read timeout value
         */
        public int GetInputTimeout()
        {
            return( m_iInputTimeout );
        }

        /**
         * Port read timeout value setting
         * Port Check Timeout
         *
         * @param      iTimeout          Port read timeout value
         */
        public void SetInputTimeout(int iTimeout)
        {
            m_iInputTimeout = iTimeout;
        }


        /**
         * Port for log information acquisition
         * Port Log
         *
         * @return     Port for the log
         */
        public virtual PortLogStruct GetLogStruct()
        {
            // Returns the stored instance itself, null by default.
            return( m_plsLogObject );
        }

        /**
         * Port log information setting
         * Port Log
         *
         * @param      pls      Port log information
         */
        public virtual void SetLogStruct(PortLogStruct pls)
        {
            // Null is accepted. Equals counts two null log settings as equal.
            m_plsLogObject = pls;
        }


        /**
         * Port for timeout value setting at maximum queuing
         * Port max queuing timeout value
         *
         * @param      iQueuingOfflineTimeout    Port max queuing timeout value
         */
        public void SetQueuingOfflineTimeout(int iQueuingOfflineTimeout)
        {
            m_iQueuingOfflineTimeout = iQueuingOfflineTimeout;
        }

        /**
         * Port for timeout value acquisition at maximum queuing
         * Port max queuing timeout value
         *
         * @return      Port max queuing timeout value
         */
        public int GetQueuingOfflineTimeout()
        {
            return ( m_iQueuingOfflineTimeout );
        }


        /**
         * Offline counter acquisition
         * Port Offline Count
         *
         * @return     Port offline Counter
         */
        public virtual int GetOfflineCount()
        {
            return(m_iOfflineCount);
        }

        /**
         * Offline counter setting
         * Port Offline Count
         *
         * @param      iOfflineCount        Port offline Counter
         */
        public virtual void SetOfflineCount(int iOfflineCount)
        {
            m_iOfflineCount = iOfflineCount;
        }


        /**
         * Offline retry interval time acquisition
         * Port Offline Retry Interval
         *
         * @return     Port offline retry interval time
         */
        public virtual int GetOfflineRetryIntervalTime()
        {
            return(m_iOfflineRetryIntervalTime);
        }

        /**
         * Offline retry interval time setting
         * Port Offline Retry Interval
         *
         * @param      iOfflineRetryIntervalTime           Port offline retry interval time
         */
        public virtual void SetOfflineRetryIntervalTime(int iOfflineRetryIntervalTime)
        {
            m_iOfflineRetryIntervalTime = iOfflineRetryIntervalTime;
        }


        /// <summary>
        /// Equals method
        /// </summary>
        ///
        /// <param name="objEquals">The comparison source object.</param>
        /// <returns>The comparison result.</returns>
        public override bool Equals(Object objEquals)
        {
            // Variable of the return value.
            bool ret = false;


            // Any PortInitStruct subclass qualifies, and only base fields are compared, so
            // subclass fields never affect the result. Port type and device ID take no part. The
            // string fields compare ordinally and case-sensitively, and must be non-null on this
            // instance; the string setters keep them so.
            if ( objEquals is PortInitStruct )
            {
                // Down casting.
                PortInitStruct pis = (PortInitStruct)objEquals;


                // Compare itself except m_plsLogObject.
                if ( (m_strPortName.Equals(pis.m_strPortName))                          &&
                     (m_strIoClassName.Equals(pis.m_strIoClassName))                    &&
                     (m_strAssemblyName.Equals(pis.m_strAssemblyName))                  &&
                     (m_iOutputBufferSize    == pis.m_iOutputBufferSize)                &&
                     (m_iInputBufferSize     == pis.m_iInputBufferSize)                 &&
                     (m_iTransmitTimeout     == pis.m_iTransmitTimeout)                 &&
                     (m_iReceiveTimeout      == pis.m_iReceiveTimeout)                  &&
                     (m_iTransmitRetryTime   == pis.m_iTransmitRetryTime)               &&
                     (m_iReceiveRetryTime    == pis.m_iReceiveRetryTime)                &&
                     (m_iReadThreadInterval  == pis.m_iReadThreadInterval)              &&
                     (m_iWriteThreadInterval == pis.m_iWriteThreadInterval)             &&
                     (m_iStatusThreadInterval == pis.m_iStatusThreadInterval)           &&
                     (m_iStatusThreadInterval == pis.m_iStatusThreadInterval)           &&
                     (m_iOutputTimeout       == pis.m_iOutputTimeout)                   &&
                     (m_iQueuingOfflineTimeout == pis.m_iQueuingOfflineTimeout)         &&
                     (m_iOfflineCount            == pis.m_iOfflineCount)                &&
                     (m_iOfflineRetryIntervalTime == pis.m_iOfflineRetryIntervalTime)   &&
                     (m_iInputTimeout == pis.m_iInputTimeout))
                {
                    // If both are null, it is known that both are the same.
                    if (( m_plsLogObject == null ) && ( pis.m_plsLogObject == null))
                     // Next comparison.
                    ret = true;

                    // When there are null, comparison is not executed.When not null, comparison is executed.
                    else if((m_plsLogObject != null) && (pis.m_plsLogObject != null))
                     {
                         // Both log objects are non-null here, so this delegates to
                         // PortLogStruct.Equals. If exactly one of them is null, ret stays false.
                         if(m_plsLogObject.Equals(pis.m_plsLogObject))
                         {
       
                             ret = true;
                         }
                    }
                }

            }

            // Return the return value.
            return ret;
        }
    }
}
