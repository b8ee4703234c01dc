using System;

namespace jp.co.mivolix.pos.comm.v2_0002
{
    using jp.co.mivolix.pos.comm.v3_0001;

    //------------------------------------------------------------------------------------
    /// <summary>
    ///     Requests port status by processing in the thread.<br />
    /// </summary>
    /// <include file="../jp.co.mivolix.pos.comm_doc/ReadProcessThread.xml" path='/Comment[@name="ReadProcessThread"]/member[@name=""]'/>
    //------------------------------------------------------------------------------------
    public class ReadProcessThread : PortProcessThread
    {
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Receive buffer.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected byte[] m_abyDataBuffer = new byte[0];

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Buffer length (in bytes).
        /// </summary>
        //------------------------------------------------------------------------------------
        protected int m_iLength = 4096;
        //------------------------------------------------------------------------------------
        /// <summary>
        /// Timeout (in milliseconds).
        /// </summary>
        //------------------------------------------------------------------------------------
        protected int m_iTimeout = 1000;

        //------------------------------------------------------------------------------------
        /// <include file="../jp.co.mivolix.pos.comm_doc/ReadProcessThread.xml" path='/Comment[@name="constructor"]/member[@name=""]'/>
        //------------------------------------------------------------------------------------
        public ReadProcessThread()
         : base()
        {

        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Specifies the receive buffer length.
        /// </summary>
        /// <param name = "iLength">
        /// Buffer length (in bytes).
        /// </param>
        //------------------------------------------------------------------------------------
        protected virtual void SetLength(int iLength)
        {
            //Set the received buffer length.
            m_iLength = iLength;
            //Allocate the receive buffer.
            m_abyDataBuffer = new byte[m_iLength];
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Specifies the timeout period.
        /// </summary>
        /// <param name = "iTimeout">
        /// Timeout time (in milliseconds).
        /// </param>
        //------------------------------------------------------------------------------------
        protected virtual void SetTimeout(int iTimeout)
        {
            //The timeout is limited to 1000 ms.
            if (iTimeout > 1000)
            {
                // Any request above 1000 ms is clamped, so a read poll never blocks longer than
                // one second. Values at or below 1000, including zero or negative ones, pass
                // through unchanged.
                m_iTimeout = 1000;
            }
            else
            {
                //Set the timeout value.
                m_iTimeout = iTimeout;
            }
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// Performs initialization of the port and thread.
        /// </summary>
        //------------------------------------------------------------------------------------
        protected override void InitializeThread()
        {
            //Set the thread and port initialization value.
            m_iThreadInterval = m_objPortInitStruct.GetReadThreadInterval();
            //For runtime versions later than 1.x.
            if (Environment.Version.Major > 1)
            {
                // On any runtime whose major version is above 1, the configured read interval is
                // replaced by a fixed 5, so the init struct's value only takes effect on 1.x.
                m_iThreadInterval = 5;
            }
            // The buffer length is applied before the timeout, and the receive buffer is
            // reallocated here, so a later PortRead always gets a buffer sized from
            // GetInputBufferSize.
            SetLength(m_objPortInitStruct.GetInputBufferSize());
            SetTimeout(m_objPortInitStruct.GetInputTimeout());
        }

        //------------------------------------------------------------------------------------
        /// <summary>
        /// <para>Requests port status by processing in the thread.</para>
        /// <para>In the return response handling, a data receive event is evented from the driver.</para>
        /// </summary>
        //------------------------------------------------------------------------------------
        protected override void ThreadProcess()
        {
            // The read length starts at 0, so if PortRead throws, no data event can be raised from
            // the stale buffer.
            int iReadLen = 0;
            int iPortPowerState = 0;

            CommPortEvent objEvent;
            CommControlException objException;

            // Each pass does one timed read and then one status check. The status check runs
            // whether or not the read succeeded, so a port that fails to read still reports its
            // state change.
            try
            {
                //Polling processing of reception.
                iReadLen = m_objBasePortIO.PortRead(m_abyDataBuffer, m_abyDataBuffer.GetLength(0), m_iTimeout);
                //Throws an event of port status change.
                try
                {
                    //Driver check port status.
                    iPortPowerState = m_objBasePortIO.CheckPortStatus();
                    //When the port status has changed , an events is raised.
                    if (iPortPowerState != 0)
                    {
                        // A non-zero value from CheckPortStatus means a change worth reporting.
                        // Zero is treated as no change and raises nothing.
                        objEvent = new CommPortEvent(iPortPowerState, m_objBasePortControl);
                        // Callback kind 3 is used for port status events and kind 1 for data
                        // events. Listeners depend on these two numbers staying as they are.
                        FireEventsForCallback(3, objEvent);
                    }
                }
                //Generate port status change generates event on the basis of port operation.
                catch (CommControlException)
                {
                }
                //Event throwing when receiving data.
                if (iReadLen > 0)
                {
                    // The event is built over the shared receive buffer with an explicit length.
                    // Only the first iReadLen bytes are valid, and the same buffer is reused by
                    // the next read.
                    CommDataEvent objDataEvent = new CommDataEvent(m_abyDataBuffer, iReadLen, m_objBasePortControl);
                    FireEventsForCallback(1, objDataEvent);
                }
            }
            catch (CommControlException exception)
            {
                // A read failure is not rethrown. The loop carries on after a status check, so a
                // single failed read does not stop the thread.
                objException = exception;

                //Throws an event of port status change.
                try
                {
                    //Driver check port status.
                    iPortPowerState = m_objBasePortIO.CheckPortStatus();
                    //When the port status has changed , an events is raised.
                    if (iPortPowerState != 0)
                    {
                        objEvent = new CommPortEvent(iPortPowerState, m_objBasePortControl);
                        FireEventsForCallback(3, objEvent);
                    }
                }
                //Generate port status change generates event on the basis of port operation.
                catch (CommControlException)
                {
                }
            }
        }
    }
}
