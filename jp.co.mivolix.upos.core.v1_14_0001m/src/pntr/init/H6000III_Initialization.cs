using System;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
    /// <summary>
    /// Adds one extra setting command slot and one extra function bit to the H6000II setup.
    /// Everything else, including the slip, status and image handling, is inherited.
    /// </summary>
    public class H6000III_Initialization : H6000II_Initialization
    {
        public H6000III_Initialization()
        {
        }

        /// <summary>
        /// Initialize object when the printer loads.
        /// </summary>
        protected override void InitializeObject(int iPortType)
        {
            // The base must run first because it builds m_abySettingCommand and the function flags
            // that this override then extends or replaces.
            base.InitializeObject(iPortType);

            //Additional function.
            m_iOtherFunction |= 0x40;
            
            //Setting command
            m_abySettingCommand = new byte[][]
                {
                      new byte[] { 0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x20 }
                    , new byte[] { 0x1B, 0x63, 0x31, 0x02, 0x1D, 0x50, 0xB4, 0xB4 }
                    , new byte[] { 0x1B, 0x63, 0x31, 0x04, 0x1D, 0x50, 0x50, 0x48 }
                    , new byte[] {} 		//Memory Switch
                    , new byte[] { 0x1D, 0x28, 0x48, 0x02, 0x00, 0x40, 0x01 }
                };
        }
        
        /// <summary>
        /// Initialize common object when claim and open device.
        /// </summary>
        protected override void InitializeCommon()
        {
            //Get port handler information.
            m_objPortControl.GetPortInitStruct();

            //Get device information.
            GetDeviceInformation();

            //Reset.
            ResetPrinter();
            
            //Get status.
            //Status does not responce after reset.
            //then status responce is confirmed after reset. 
            GetPrinterStatus(false);
            
            //Check MIVOLIX-Device.
            CheckMIVOLIXDeviceForPCS();
            
            //Check function. 
            CheckPrinterFunction();
            
            //Check MemorySt.
            CheckPrinterSetting();
            
            //Update MemorySt.
            UpdatePrinterSetting();
            
            //Decide setting status.
            DecidePrinterSetting();
            
            //Get status.
            GetPrinterStatus(true);
        }

        /// <summary>
        /// Check whether it is a valid MIVOLIX Device.
        /// correct port name and whether port is available.
        /// </summary>
        /// <exception cref="PosControlException">Not an MIVOLIX device.</exception>
        protected override void CheckMIVOLIXDevice()
        {
            // The base verification runs first, and this method adds a second challenge-response
            // check. Both must pass, or the first failure is thrown.
            base.CheckMIVOLIXDevice();
            
            Verifiability objVery = new Verifiability();
            // The seed is taken from milliseconds since the tick epoch, cast to int. The mask
            // 0x7F7F clears bit 7 of the two low bytes.
            int iRandom = new Random((int)(DateTime.Now.Ticks / 10000L)).Next() & 0x7F7F;
            // Only the low byte is kept, so iRandom is in 0..0x7F. For example, 0x3A51 & 0xFF
            // gives 0x51.
            iRandom &= 0xFF;

            // Because of the mask above, this shift always yields 0.
            int nH = (iRandom >> 8);
            byte[] abyCommand = objVery.GetVerifiabilityCommand(0x31, iRandom, nH);

            // The lock keeps other threads from sending commands or consuming m_abyResponseData
            // while this exchange is waiting.
            lock (m_lockResponse)
            {
                try
                {
                    //Set Array.
                    SetWaitResponceMode(10);
                    
                    //Send out Command.
                    OutputData(abyCommand, true);

                    //Wait Response.
                    WaitResponse(10, m_lTimeout);
                }
                catch (PosControlException ex)
                {
                    // The wait mode is cleared before the exception is rethrown, so later
                    // exchanges do not stay armed for response type 10.
                    ResetWaitResponceMode();
                    throw ex;
                }

                // At least 20 bytes are needed, because a 16-character field is read from offset 3
                // (3 + 16 = 19).
                if ((null == m_abyResponseData) || (m_abyResponseData.Length < 20))
                {
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
                }

                // Each byte is widened to a char one-to-one, with no text decoding. This lets the
                // string comparison below see the raw byte values.
                char[] bNum = new char[m_abyResponseData.Length];

                m_abyResponseData.CopyTo(bNum, 0);

                // This takes characters 3 through 18 of the response.
                string Num_String = new string(bNum, 3, 16);

                // A pattern that does not match is reported with the same 1001 error as a missing
                // reply, so the caller cannot tell the two cases apart.
                if (!objVery.CheckPattern(1, iRandom, Num_String))
                {
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
                }
            }
        }

        /// <summary>
        /// Whether an MIVOLIX device is checked from PCS.
        /// </summary>
        /// <exception cref="PosControlException">The port name is illegal, or couldn't be connected to the device. [LogicalErrorCode=1001]</exception>
        protected override void CheckMIVOLIXDeviceForPCS()
        {
            // Check it only with claim, not with check health .
            if (m_bCheckMIVOLIXDevice == false)
            {
                // When the flag is off, no device check is made at all. Open continues without any
                // verification.
                return;
            }

            int nRet = 0;
            byte[] byWoSameName = null;

            // This asks the port handler for a 32-bit code that decides whether and how the device
            // check is run.
            jp.co.mivolix.pos.comm.v4_0001.PortHandlerIOStruct phInfo = jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.GetDeviceInformation("", 0x40040002, m_objPortControl);
            int iRcvLen = phInfo.GetRecvByte();
            byte[] abyRecvData = phInfo.GetRecvData();

            // Any length other than 4 leaves nRet at 0, which falls into the no-check case.
            if (iRcvLen == 4)
            {
                byte[] abyIntVal = new byte[iRcvLen];
                // The value is copied out first, so the reverse below does not change the port
                // handler's buffer.
                Array.Copy(abyRecvData, 0, abyIntVal, 0, iRcvLen);
                // The buffer is assumed to be little-endian, so it is reversed only on big-endian
                // hosts before ToInt32 reads it.
                if (false == BitConverter.IsLittleEndian)
                {
                    Array.Reverse(abyIntVal);
                }
                nRet = BitConverter.ToInt32(abyIntVal, 0);
            }

            // Values other than 0 to 3 match no case, so the check is skipped without an error.
            switch (nRet)
            {
                case 0: //Does not Check.
                    break;
                case 1: //It is designated to COM port,photo parts or to different port.
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
                case 2: //When COM port designation. 
                case 3: //It succeed in acquisition. 
                    try
                    {
                        // Only codes 2 and 3 run the full challenge-response check.
                        CheckMIVOLIXDevice();
                        // Four zero bytes tell the port handler that the check succeeded.
                        byWoSameName = new byte[4];
                    }
                    catch (PosControlException cex)
                    {
                        // A leading 0x01 records the failure before the exception is rethrown.
                        byWoSameName = new byte[] { 0x01, 0, 0, 0 };
                        throw cex;
                    }
                    finally
                    {
                        // The finally block reports the result on both success and failure. If
                        // CheckMIVOLIXDevice throws something other than PosControlException,
                        // byWoSameName is still null at this point.
                        jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.SetDeviceInformation("", byWoSameName, 0x60040002, m_objPortControl);
                    }
                    break;
            }
        }
    }
}
