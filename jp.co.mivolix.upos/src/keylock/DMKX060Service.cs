/*
 * Reports the keylock's current position for a POS for .NET keylock service.
 * GetDeviceCurrentKeyPosition first asks the keyboard hook driver created by OpenHookDriver. Only
 * when the hook returns -1 does it open a serial port, send a fixed request and poll a shared
 * receive buffer that the port's data event fills through CommDataOccurred. The port settings come
 * from the device's XML entry via CreatePortInitStruct. The port name comes from a lookup class
 * or, failing that, the configured PortNameKeylock. A position read over serial is stored in the
 * properties and also handed to the hook through SetCurrentKeyPosition.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Security;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.keylock;
using jp.co.mivolix.upos.keylock.io;
using jp.co.mivolix.pos.comm;
// The serial exchange runs on comm v3_0001, the version that holds a port factory; its init struct comes from
// the common library's CommHelper of that version.
using BasePortControl = jp.co.mivolix.pos.comm.v3_0001.BasePortControl;
using CommControlException = jp.co.mivolix.pos.comm.v3_0001.CommControlException;
using CommDataEvent = jp.co.mivolix.pos.comm.v3_0001.CommDataEvent;
using CommDataOccurred = jp.co.mivolix.pos.comm.v3_0001.CommDataOccurred;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper;
using PortControlFactory = jp.co.mivolix.pos.comm.v3_0001.PortControlFactory;
using PortInitStruct = jp.co.mivolix.pos.comm.v3_0001.PortInitStruct;
using SerialInitStruct = jp.co.mivolix.pos.comm.v3_0001.SerialInitStruct;

namespace jp.co.mivolix.upos.keylock
{
    /// <summary>
    /// Registers the class with POS for .NET as a Keylock service object under the given name and
    /// description, for UPOS version 1.12.
    /// </summary>
    [ServiceObject(DeviceType.Keylock, "DM-KX060", "MIVOLIX DM-KX060 Keylock", 1, 12)]
    public class DMKX060Service : CommonKeylockService
    {
        /* DM-KX060 command buffer*/
        protected internal ByteArray m_objRecieveCommand;
        /// <summary>
        /// Fallback serial port name read from the XML entry; it stays empty when the entry is
        /// missing, because InitializeDeviceConfig discards the lookup exception.
        /// </summary>
        protected string m_strPortNameKeylock = "";

        /// <summary>
        /// Default constructor
        /// </summary>
        public DMKX060Service()
        {
            // The device name also selects the XML device tree and entry that CreatePortInitStruct
            // loads, so it must match the configuration.
            CommonProperties.DeviceName = "DM-KX060";
            CommonProperties.DeviceDescription = "MIVOLIX DM-KX060 Keylock";
            CommonProperties.ServiceObjectDescription = "MIVOLIX DM-KX060 Keylock Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2005-2017";

            m_objServiceHelper.m_iDevelopmentStart = 2005;
        }

        /// <summary>
        /// Load Device Config Information (Override to restore additional properties)
        /// Use this function to acquire information added to XML file.
        /// </summary>
        protected override void InitializeDeviceConfig()
        {
            // A missing or unreadable PortNameKeylock entry is ignored here; the empty default
            // only matters when the port lookup class also yields no name.
            try {
                m_strPortNameKeylock = m_objEntry.GetStringValue("PortNameKeylock");
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Set device property (overrided)
        /// </summary>
        protected override void InitializeDeviceProperties()
        {
            // Capability values are fixed at initialization rather than read from the device.
            byte[] abyElectronicKeyValue;
            byte[] abyWork = { 0, 0, 0, 0, 0, 0 };
            abyElectronicKeyValue = abyWork;

            ((KeylockProperties)m_objProperties).SetCapkeylockType(1);
            ((KeylockProperties)m_objProperties).SetElectronicKeyValue(abyElectronicKeyValue);
        }

        /// <summary>
        /// Update the current key position
        /// </summary>
        protected override void GetDeviceCurrentKeyPosition()
        {
            // -1 is kept unless a valid seven-byte reply arrives.
            int iKeyPosition = -1; //The stage where the key is not inserted
            int iResult;
            string[] astrPortName = new string[]{""};
            PortInitStruct objInitStruct = null;
            BasePortControl objPortControl = null;
            Object objSynObject = new Object();
            byte[] abyData = null;
            int iDevicePosition = 0;
            byte[] abyRcvBuffer = null;
            bool bSuccess = false;
            /* Timeout */
            long lTimeout = 10000; //ms

	        int i = 0;              //couter

            // Keyloc Hook
            iResult = m_objKeylockHook.GetCurrentKeyPosition();
            // A hook result other than -1 is taken as the current position, and the serial
            // exchange is skipped entirely.
            if (iResult != -1)
            {
                ((KeylockProperties)m_objProperties).SetKeyPosition(iResult);
                return;
            }

            // Get Port
            BaseGetPortName cPortName = new DMKX060GetPortName();
            // The lookup class's port name wins, and a null or empty result falls back to the
            // configured name. The array has one slot, so the port loop below makes a single
            // attempt.
            astrPortName[0] = cPortName.GetComPortName();
            if (astrPortName[0] == null || astrPortName[0].Equals(""))
            {
                astrPortName[0] = m_strPortNameKeylock;
            }

            // Set property
            objInitStruct = null;
            objPortControl = null;
            abyData = null;
            // A fresh empty buffer for this query, so bytes from an earlier exchange cannot count
            // toward the seven-byte reply.
            m_objRecieveCommand = new ByteArray(new Byte[]{});
	        abyRcvBuffer = null;
            bSuccess = false;

            /* Set Timeout */
	        lTimeout = 10000; //ms

            // Communicates with the keylock
            objInitStruct = CreatePortInitStruct("Serial");
            // The setters below cast to SerialInitStruct, so any other struct type built from the
            // XML is rejected up front with code -1.
            if (!(objInitStruct is SerialInitStruct))
            {
                throw new PosControlException("create PortInitStruct", (ErrorCode)(-1));
            }

            // Each name gets a port instance set to 19200 baud, 8 data bits, one stop bit and no
            // parity. An open failure deletes that instance and moves on to the next name, and
            // only the last name's failure is thrown. A CommControlException keeps the cause and
            // extended code 11001; any other exception reports extended code 0.
            for(i = 0;i < astrPortName.Length; i++)
            {
                // Set parameters
                objInitStruct.SetPortName(astrPortName[i]);
                objInitStruct.SetPortType((int)CommPortInitType.PORT_SERI);
                objInitStruct.SetInputTimeout(1000);
                objInitStruct.SetTransmitTimeout(5000);
                ((SerialInitStruct)objInitStruct).SetBaudRate(19200);
                ((SerialInitStruct)objInitStruct).SetStopBits((int)CommSerialStopBitType.STOP_BIT_ONE);
                ((SerialInitStruct)objInitStruct).SetParity((int)CommSerialParityType.PARITY_NONE);
                ((SerialInitStruct)objInitStruct).SetBitLength(8);

                // Get class instance
                objPortControl = PortControlFactory.CreateInstance(objInitStruct);
                if (objPortControl == null)
                {
                    throw new PosControlException("Could not get key position.", ErrorCode.Failure, 11001);
                }

                // Open port
                try {
                    objPortControl.OpenPort();
                } catch(CommControlException e) {
                    PortControlFactory.DeleteInstance(objInitStruct);
                    if(i+1 < astrPortName.Length) {
                        continue;
                    }
                    throw new PosControlException("Could not get key position.", ErrorCode.Failure, 11001, e);
                } catch(Exception) {
                    PortControlFactory.DeleteInstance(objInitStruct);
                    if(i+1 < astrPortName.Length) {
                        continue;
                    }
                    throw new PosControlException("Could not get key position.", ErrorCode.Failure, 0);
                }
            }

            // set callBack method
            objPortControl.DataEvent += new CommDataOccurred(CommDataOccurred);

            // Create command
            abyData = new byte[]{0x01, 0x00, 0x20, 0x00, 0x00, 0x68};
            long Start, End;
            m_objRecieveCommand.Length();
            try {
                // Communicate with keylock
                objPortControl.WritePort(abyData, abyData.Length, 0, 0, 10000, this);

                DateTime nowStart = DateTime.Now;
                // DateTime ticks are 100 ns units, so dividing by 10000 gives milliseconds, the
                // unit of lTimeout.
                Start = nowStart.Ticks / 10000;

                // objSynObject is a local that nothing else can pulse, so each Wait returns after
                // its timeout of 250000 ticks (25 ms). This turns the loop into a poll of the
                // buffer about every 25 ms for up to 10000 ms.
                do {
                    lock (objSynObject) {
                        try {
                            System.Threading.Monitor.Wait(objSynObject, new TimeSpan(250000));
                        } catch (ThreadInterruptedException) {
                        }
                        // It may return it to be notification or return a result of the data length
                    }
                    // Only a buffer of exactly seven bytes is examined. For example, 01 00 06 01
                    // followed by 3 and two more bytes gives device position 3, which
                    // SearchKeyPosition then converts. A buffer that has grown past seven bytes no
                    // longer matches, so the loop runs out its timeout and the read fails.
                    if (m_objRecieveCommand.Length() == 7) {
                        abyRcvBuffer = m_objRecieveCommand.GetBytes();
                        if(abyRcvBuffer[0] == 0x01 && abyRcvBuffer[1] == 0x00 && abyRcvBuffer[2] == 0x06 && abyRcvBuffer[3] == 0x01) {
                            iDevicePosition = abyRcvBuffer[4];
                            iKeyPosition = SearchKeyPosition(iDevicePosition);
                            bSuccess = true;
                            break;
                        }
                    }
                    DateTime nowEnd = DateTime.Now;
                    End = nowEnd.Ticks / 10000;
                } while (End - Start < lTimeout);

            } catch(CommControlException) {
                // A port error during the write or the wait counts as a failed read, and the
                // cleanup below still runs.
                bSuccess = false;
            }
            // When the callback method time-out to clear the form
            objPortControl.DataEvent -= new CommDataOccurred(CommDataOccurred);
    
            // Close port
            try {
                // A close failure is swallowed, so the result depends only on whether a valid
                // reply arrived.
                objPortControl.ClosePort();
            } catch(CommControlException) {
                // Do not return an error for a single key position detection
            }

            // Releases the factory instance tied to this init struct, as the open-failure path
            // also does.
            PortControlFactory.DeleteInstance(objInitStruct);
            objPortControl = null;
            objInitStruct = null;

            m_objRecieveCommand = null;

            // Failure is reported only after the port has been closed and released.
            if(!bSuccess) {
                throw new PosControlException("Could not get key position.", ErrorCode.Failure, 11001);
            }

            // Keylock set
            ((KeylockProperties)m_objProperties).SetKeyPosition(iKeyPosition);

            // The serial result is also given to the hook; an I/O error there does not undo the
            // position already stored in the properties.
            if (m_objKeylockHook != null) {
                try {
                    m_objKeylockHook.SetCurrentKeyPosition(iKeyPosition);
                } catch (KeylockIOException) {
                    // nop
                }
            }
        }

	    /// <summary>
        /// Retrieves the key variable for the specified key. 
        /// </summary>
        /// <param name="iDevicePosition">KeyCode</param>
        /// <returns>keyPosition</returns>
        protected virtual int SearchKeyPosition(int iDevicePosition) 
        {
            // Delegates to the inherited ConvertDeviceKeyPosition; a -1 from it passes through
            // unchanged and is what gets stored as the key position.
            int iKeyPosition = ConvertDeviceKeyPosition(iDevicePosition);
            if(iKeyPosition == -1) {
                iKeyPosition = -1;
            }
            return iKeyPosition;
        }

	    /// <summary>
        /// Event Occurred when data is received from the port <BR>
        /// Stored data received in m_objRecieveCommand. 
        /// </summary>
        /// <param name="objDataEvent">Data Event</param>
        void CommDataOccurred(CommDataEvent objDataEvent)
        {
            // Store data in member variables
            m_objRecieveCommand.Append(objDataEvent.GetData());
        }

	    /// <summary>
        /// Create PortInitstruct<BR>
        /// Called from SP, PD 
        /// </summary>
        /// <param name="strPortInterfaceName">Port interface name </param>
        /// <returns>port initialize information class </returns>
        protected virtual PortInitStruct CreatePortInitStruct(string strPortInterfaceName) {
            // Loads the XML device tree named by DeviceName and passes that device info, with the
            // interface name, to the common library's CommHelper.GetIoStruct. Any exception from
            // loading or lookup is rethrown as a PosControlException with code -1 wrapping the
            // cause.
            BaseXMLDeviceInfo objXmlDeviceInfo = null;
            PortInitStruct objPortInitStruct = null;
            try {
                m_objXmlParser.LoadDeviceTree(CommonProperties.DeviceName);
                objXmlDeviceInfo = m_objXmlParser.GetDeviceInfo(CommonProperties.DeviceName);
                objPortInitStruct = CommHelper.GetIoStruct(strPortInterfaceName, objXmlDeviceInfo, null);
            } catch(Exception e) {
                throw new PosControlException("createPortInitStruct", (ErrorCode)(-1), e);
            }
            return objPortInitStruct;
        }

        /// <summary>
        /// Load Hook Driver
        /// </summary>
        protected override void OpenHookDriver() {
            // Builds the I/O info from the inherited scan codes and key position map; failure
            // there is reported as NoService with a message about the XML. The hook is then
            // created through the factory by driver and assembly name. A KeylockIOException is
            // translated by CreateUPOSException, while any other failure or a null result gives
            // NoService. Only a hook that exists gets m_objKeylockEvent registered as its data
            // listener.
            KeylockIOControlInfo objKeylockIOControlInfo = null;
            try {
                objKeylockIOControlInfo = new KeylockIOControlInfo(m_abyScanCode, m_aiKeyPositionMap);
            }
            catch (KeylockIOException) {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            try {
                m_objKeylockHook = KeylockHookDriverFactory.CreateInstance(objKeylockIOControlInfo, m_strHookDriverName, m_strHookDriverNameAssem);
            } catch(KeylockIOException e) {
                throw CreateUPOSException(e);
            } catch(Exception) {
                m_objKeylockHook = null;
            }
            if (m_objKeylockHook == null) {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
            m_objKeylockHook.AddKeylockDataListener(m_objKeylockEvent);
        }
    }
}
