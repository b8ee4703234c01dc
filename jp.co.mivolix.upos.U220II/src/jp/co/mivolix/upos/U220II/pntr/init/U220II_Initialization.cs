namespace jp.co.mivolix.upos.U220II.pntr.init
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using jp.co.mivolix.pos.comm.v4_0001;
    using jp.co.mivolix.upos.core;
    using jp.co.mivolix.upos.core.v1_14_0001.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
    using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
    using jp.co.mivolix.uposcommon;
    using Microsoft.PointOfService;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

    /// <summary>
    ///  Initialization class of compatible model:U220II
    /// </summary>
    //-------------------------------------------------------------------------
    /// <remarks>initialyze printer by inherited from AbstractPrinterInitialization class.</remarks>
    /// <since>1.4.0000</since>
    //-------------------------------------------------------------------------
    public abstract class U220II_Initialization : AbstractPrinterInitialization
    {
        //---------------------------------------------------------------------
        /// <summary>
        /// <para> kanji in the two vertical directions printing flag (common piece)</para>
        /// </summary>
        //---------------------------------------------------------------------
        protected bool m_bKanjiTwoWaysPrint;

        //---------------------------------------------------------------------
        /// <summary>
        /// <para> Power Reporting set (common item)</para>
        /// </summary>
        //---------------------------------------------------------------------
        protected int m_iSetPowerReporting = -1;

        //---------------------------------------------------------------------
        /// <summary>
        ///  class constructor
        /// </summary>
        //---------------------------------------------------------------------
        public U220II_Initialization()
        {
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// <para>Overrides to provide a method of getting the printer device setting.
        /// Gets a kanji two-way printing setting.</para>
        /// </summary>
        /// <param name="iID">
        /// <para> The ID of printer setting</para>
        /// </param>
        /// <returns>
        /// <para>Printer setting item.</para>
        /// </returns>
        //---------------------------------------------------------------------
        public override object GetDeviceSetting(int iID)
        {
            object objRet = null;
            switch (iID)
            {
                // ID 12 is answered from this class's own flag, which is set in
                // DecidePrinterSetting; all other IDs go to the base class.
                case 12:	// Kanji two-way printing setting
                    objRet = m_bKanjiTwoWaysPrint;
                    break;
                default:
                    objRet = base.GetDeviceSetting(iID);
                    break;
            }
            return objRet;
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// <para>Initializes the printer setting values.</para>
        /// </summary>
        /// <param name="iPortType">
        /// <para> The port type(only used when AdvancedPntrInitialization)</para>
        /// </param>
        //---------------------------------------------------------------------
        protected override void InitializeObject(int iPortType)
        {
            // This list is replaced by CheckDetailInformation once the device details are known.
            m_abyGSISupportFunction = new byte[]{ 1, 2, 3, 
                                                  0x41, //GSI A Automatic set to offline Function setting condition
                                                  0x42, //GSI B Automatic cutter function setting condition
                                                  0x43, //GSI C Code page setting condition
                                                  0x44, //GSI D (Esc t) Command disable function setting condition
                                                  0x45  //GSI E Buzzer setting condition
            };

            m_iColorSetting = 1;	// All model color fixation

            //  GS ( E Support group
            byte[] CDT_COMMAND = new byte[7]{ 0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00};
            m_abyASBCommand = new byte[3]{0x1D, 0x61, 0xFF}; //ASB support group

            m_abyCustmizeValueCommand = CDT_COMMAND;
            m_abyCustmizeValueSupportFunction = new byte[1]{ 0x0C }; //Kanji two-way printing function 
            m_abyDLEEOTSupportFunction = new byte[][]{new byte[0] //Support Group 1
																 , new byte[] { 0x01 } //Support Group 2
																 , new byte[] { 0x02 } //Support Group 3
																 , new byte[] { 0x03 } //Support Group 4
																 , new byte[] { 0x04 }}; //Support Group 5
            m_abySettingCommand = new byte[][]{ new byte[] { 0x1b, 0x63, 0x34, 0x00, 0x1b, 0x63, 0x34, 0x00 } };
            m_iOtherFunction |= 0x100000;
            m_iOtherFunction |= 0x200000;
            m_iDeviceRecPaperSize = 0;

            //CreateMemorySwitchCommand() method default value setting
            m_abyGetMemSWCommand = new byte[]{ 0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00};
            // Only memory switches 2 and 8 are read or written for this model family.
            m_abyMemSWSupportNo = new byte[]{ 2, 8 };

            //Default of Memory Switch
            m_abyMemorySwitch[7][0] = 0x30;
            m_abyMemorySwitch[7][1] = 0x30;
            m_abyMemorySwitch[7][3] = 0x32;

            //When power is turned on or printer recovers from error, printer sends POWER REPORTING result automatically
            m_iSetPowerReporting = 1;

            m_bCheckMIVOLIXDevice = true;				//Check device.
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// <para>Initializes common items.</para>
        /// </summary>
        //--------------------------------------------------------------------------
        protected override void InitializeCommon()
        {
            // The port-handler readiness check applies only when the port was opened with a
            // PortHandlerInitStruct; other port types skip it.
            if (m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct)
            {
                //Detects whether PH is initialized, and if it is initialized to carry out dependable.
                CheckPortHandlerInitialized();
            }
            //Communication check and acquiring state information
            GetDeviceInformation();							//Obtain the related information of equipment 

            // The device is reset after identification and before status is read, so the status
            // and settings checks below see the state that follows the reset.
            ResetPrinter();									//Printer device reset

            GetPrinterStatus(false);						//Obtain printer device state acquisition
            CheckMIVOLIXDeviceForPCS();						// Whether it is the device of MIVOLIX
            CheckPrinterFunction();							//Check printer's function	status
            CheckPrinterSetting();							//Check the memory switch settings

            // Settings are written only after the function and memory-switch checks have filled in
            // what needs to change. DecidePrinterSetting then reads the resulting switch values.
            UpdatePrinterSetting();							// Renewal device setting according to need	 	
            DecidePrinterSetting();							//final confirmation printer setting.

            // Status is read again at the end because the updates above can reset the device.
            GetPrinterStatus(true);						//Getting printer device state
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// <para> memory switch set virial (non-public method overriding) </para>
        /// </summary>
        /// <param name="iSetting"> default choice </param>
        //---------------------------------------------------------------------
        protected override void SetMemorySwitchSetting(int iSetting)
        {
            // A value of 1 makes CreateMemorySwitchCommand substitute factory defaults.
            m_iDefaultMemSwitch = iSetting;
        }		

        //---------------------------------------------------------------------
        /// <summary></summary>
        /// <param name="bFlag">MICR header support information</param>
        /// <remarks>Clears Gsi management information. Adds information that GSI  is supported.</remarks>
        //---------------------------------------------------------------------
        public override void CheckDetailInformation( bool bFlag)
        {
            base.CheckDetailInformation(bFlag);

            // bFlag selects between two GSI support lists that replace the list from
            // InitializeObject; both include 0x70 and 0x71, and 0x71 is the power-reporting
            // function.
            if (bFlag)
            {
                m_abyGSISupportFunction = new byte[]{ 0x01, 0x02, 0x03, 0x42, 0x43, 0x44, 0x45, 0x70, 0x71};
            }
            else
            {
                m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x45, 0x70, 0x71 };
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        ///  Check whether the other party of PH is the device of MIVOLIX.
        /// </summary>
        //---------------------------------------------------------------------
        protected override void CheckMIVOLIXDevice()
        {
            base.CheckMIVOLIXDevice();

            Verifiability objCheck = new Verifiability();

            Random objRandom = new Random((int)(DateTime.Now.Ticks / 10000));
            int iRandom = objRandom.Next() & 0x7F7f;	//  Set registered random number to upper byte less than 0x80.
            iRandom &= 0xFF;						    // Setting registered random number
            int i_Type = iRandom >> 8;		 		// UPPER-BYTE PICK UP

            //Create command which acquires correspondence identification information
            byte[] CHK_COMMAND = objCheck.GetVerifiabilityCommand(0x31,	// Code
                                                                    iRandom,	//Identification code
                                                                    i_Type	// Kind setting
                                                                    );			//Identification command 

            // The command is sent and the reply is read under m_lockResponse so that no other
            // exchange can replace m_abyResponseData in between.
            lock (m_lockResponse)
            {
                try
                {
                    //Set wait mode. 
                    SetWaitResponceMode(10);

                    //Send command.
                    OutputData(CHK_COMMAND, true);

                    //Wait response to send.
                    WaitResponse(10, m_lTimeout);
                }
                catch (PosControlException pce)
                {
                    // The wait mode is reset before rethrowing so that a later exchange does not
                    // inherit a pending wait.
                    ResetWaitResponceMode();
                    throw pce;
                }

                //Check receive data.
                if (m_abyResponseData == null || m_abyResponseData.Length < 20)
                {
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                        ErrorCode.Illegal,
                        1001);
                }

                // The bytes are widened one-to-one into chars, so byte 0x41 becomes 'A' with no
                // code-page decoding.
                char[] cRecv = new char[m_abyResponseData.Length];
                m_abyResponseData.CopyTo(cRecv, 0);
                String strData = new String(cRecv, 3, 16);

                if (!objCheck.CheckPattern((int)1, iRandom, strData))
                {
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                        ErrorCode.Illegal,
                        1001);
                }
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        ///  Check whether the other party of PortHandler is the device of MIVOLIX. 
        ///  (Described with PortHandler only)
        /// </summary>
        //---------------------------------------------------------------------
        protected override void CheckMIVOLIXDeviceForPCS()
        {
            // The check runs only when InitializeObject has set m_bCheckMIVOLIXDevice, which it
            // always does for this model family.
            if (!m_bCheckMIVOLIXDevice)
            {
                return;
            }

            int iRes = 0;
            byte[] abySendStatus = null;

            PortHandlerIOStruct objPHIoStruct = GetPHInfomation.GetDeviceInformation("",
                                                    0x40040002, m_objPortControl);

            int iRecvByte = objPHIoStruct.GetRecvByte();
            byte[] abyRecvByte = objPHIoStruct.GetRecvData();

            // Only a four-byte answer is converted to an integer; any other length leaves iRes at
            // 0, which falls to the default case and skips the check.
            if (iRecvByte == 4)
            {
                byte[] abyResult = new byte[iRecvByte];
                Array.Copy((Array)(abyRecvByte), 0, (Array)(abyResult), 0, iRecvByte);
                // The bytes are reversed on big-endian hosts, so the value is always read as
                // little-endian.
                if (!BitConverter.IsLittleEndian)
                {
                    Array.Reverse(abyResult);
                }

                //Change of acquisition data	
                iRes = BitConverter.ToInt32(abyResult, 0);
            }

            //Confirmation of if the device is other than that (CT-280) or MIVOLIX control space released device
            switch (iRes)
            {
                // Result 1 rejects the device outright with the same error as a failed connection.
                case 1:
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                        ErrorCode.Illegal,
                        1001);

                // Results 2 and 3 both fall back to the command-based check. The status sent back
                // in the finally block is all zero on success and starts with 0x01 on failure.
                case 2:		//Not Recognition 
                case 3:	    //Recognition 
                    try
                    {
                        //Case where it did the recognition with a PortHandler, but uncertain, 
                        //Check with normal ER head command.
                        CheckMIVOLIXDevice();

                        abySendStatus = new byte[4] { 0x00, 0x00, 0x00, 0x00 };
                        break;
                    }
                    catch (PosControlException pce)
                    {
                        //Since at this time device is control space released device and simultaneously 
                        //device in which plural devices cannot be used It notifies that was taken.
                        //(However MIVOLIX Basic control space cannot be used since it is initialized 
                        //with another thread, it writes only.)
                        abySendStatus = new byte[4] { 0x01, 0x00, 0x00, 0x00 };
                        throw pce;
                    }
                    finally
                    {
                        //Device information notification
                        GetPHInfomation.SetDeviceInformation("",
                                                            (object)abySendStatus,
                                                            0x60040002,
                                                            m_objPortControl);
                    }

                // Any other result, including 0 from an unreadable answer, accepts the device
                // without further checks.
                default:
                    return;
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// <para>Checks printer function.</para>
        /// <para>Device-dependent set for functional check.</para>
        /// </summary>
        //---------------------------------------------------------------------
        protected override void CheckPrinterFunction()
        {
            base.CheckPrinterFunctionDivided();

            //Support group three only
            if (m_bOfflineCommandExecuteFunction)
            {
                // When DLLEOT3 confirmation acquisition and OFFLINE restore information acquisition enforcement support when it was normal settlement, it supports offline forcibly enforced commands.
                // Set ExtASB support group

                //ASB support group two valid 
                m_abyExtASBCommand = new byte[7] {  0x1c, 0x28, 0x65, 0x02, 0x00, 0x33, 0xFF 
                                                      }; //ASB support group

                try
                {
                    m_PrinterStateCapStruct.SetExtASB_RecOffline(0x4000000);
                    m_PrinterStateCapStruct.SetExtASB_OfflineExecute(0x10000000);
                }
                catch (IllegalParameterException)
                {
                    // No processing
                }
            }

            //Offline forcibly executes command support group
            m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(m_bOfflineCommandExecuteFunction);
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// <para>Check the user setting.(only label)
        /// if the paper width is undefined, device setting will be updated.</para>
        /// </summary>
        //---------------------------------------------------------------------
        protected override void CheckUserSetting()
        {
            // level 6 user memory send to U220Ⅱ model supports
            byte[] abyUserMemoryCommand = new byte[]{ 0x1d, 0x28, 0x45, 0x02, 0x00, 0x06, 0x03 };
            // The user memory is queried only while the paper width is still unknown (0, as
            // InitializeObject sets it), so it is read at most once.
            if (m_iDeviceRecPaperSize == 0)	//Paper width is unknown
            {
                lock (m_lockResponse)
                {
                    try
                    {
                        //Set wait mode.
                        SetWaitResponceMode(7);

                        //Send command.	
                        OutputData(abyUserMemoryCommand, true);

                        //Wait response to send.
                        WaitResponse(7, m_lTimeout);
                    }
                    catch (PosControlException pce)
                    {
                        ResetWaitResponceMode();
                        throw pce;
                    }

                    // Index 4 is read below, so at least five bytes are required.
                    if (m_abyResponseData == null || m_abyResponseData.Length < 5)
                    {
                        //Throw exception;
                        throw new PosControlException("PrinterUserMemory Receive", ErrorCode.Failure,
                            0);
                    }

                    // The width is stored in hundredths of a millimetre; for example, 0x34 gives
                    // 7000, which UpdateProperties divides by 100 to get 70. Unrecognised codes
                    // fall back to 76 mm.
                    switch (m_abyResponseData[4])
                    {
                        case 0x32:	//Receipt 58
                            m_iDeviceRecPaperSize = 5800;
                            break;
                        case 0x34:	//Receipt 70 print
                            m_iDeviceRecPaperSize = 7000;
                            break;
                        case 0x35:	//Receipt 76 print	
                            m_iDeviceRecPaperSize = 7600;
                            break;

                        default:		//Unknown
                            m_iDeviceRecPaperSize = 7600;
                            break;
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        /// <summary>
        /// <para>Update device setting value.</para>
        /// <para>Set update software setting value to device setting.</para>
        /// </summary>
        //---------------------------------------------------------------------
        protected override void UpdateFactorySetting()
        {
            // -1 means no power-reporting change is pending, either because none was requested or
            // because AnalyzePrinterFunction found the device already matches. No factory-setting
            // traffic is sent in that case.
            if (m_iSetPowerReporting == -1)
            {	// Power Reporting it is Setting not to renew
                return;
            }

            //ASB invalid
            byte[] RESET_OFFLINEASB_COMMAND = new byte[]{ 0x1c, 0x7c, 0x7F, (byte)m_iDeviceID, 0x01, 0xFE, 0x80, 0x00, 0x00 };

            //Factory Setting M-S command
            byte[] WinRTSMS_COMMAND = new byte[]{ 0x1D, 0x28, 0x43, 0x05, 0x00, 0x00, 0x02, 0x80, 0x23, 0x34 };

            //DSR reset command
            byte[] SRAM_RESET_COMMAND = new byte[] { 0x1D, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42 };

            //ASB valid command
            byte[] ENABLE_OFFLINEASB_COMMAND = new byte[]{ 0x1c, 0x7c, 0x7F, (byte)m_iDeviceID, 0x02, 0xFD, 0x01, 0x00, 0x00 };

            //Send ASB setting command so much that asynchronous connection is surely established.
            lock (m_lockResponse)
            {
                //Send command.		
                OutputData(RESET_OFFLINEASB_COMMAND, true);

                try
                {
                    //Set wait mode.
                    SetWaitResponceMode(8);

                    //Send command.
                    OutputData(WinRTSMS_COMMAND, true);

                    //Wait response to send.
                    WaitResponse(8, m_lTimeout);
                }
                catch (PosControlException pce)
                {
                    // On any failure the wait mode is cleared, ASB is switched back on and the
                    // device reset is awaited before rethrowing, so the printer is not left with
                    // ASB disabled.
                    ResetWaitResponceMode();

                    //Start offline reset monitoring
                    m_lOfflineTime = 0;
                    m_bWaitingOnline = true;

                    //Device setting must return to the original point
                    OutputData(ENABLE_OFFLINEASB_COMMAND, true);

                    //Initialization completion waiting
                    WaitDeviceReset();

                    throw pce;
                }

                //Check receive data.		
                if (m_abyResponseData == null || m_abyResponseData.Length < 3)
                {
                    //Start offline reset monitoring
                    m_lOfflineTime = 0;

                    m_bWaitingOnline = true;

                    //Device setting must return to the original point
                    OutputData(ENABLE_OFFLINEASB_COMMAND, true);

                    //Initialization completion waiting
                    WaitDeviceReset();

                    throw new PosControlException("PrinterFactorySetting Receive",
                        ErrorCode.Failure,
                        0);
                }

                // When the Power Reporting functional information are setting item out of MS     When Power Reporting print setting, transmits factory setting to printer unconditionally in order to compel transmit MS to device. 
                byte byPrtFn = (byte)(m_abyResponseData[1] | 0x02);  // Power Reporting set up	
                if (m_iSetPowerReporting == 0) //Execute factory setting only when Power Reporting setting is different from device setting 
                {
                    byPrtFn = (byte)(m_abyResponseData[1] & (~0x02));  // Power Reporting cancel	
                }
                // The last byte of the reset command carries the function byte read back from the
                // device, with only the power-reporting bit changed, so every other bit keeps its
                // current device value.
                SRAM_RESET_COMMAND[SRAM_RESET_COMMAND.Length - 1] = byPrtFn;
                MemoryStream objMemoryStream = new MemoryStream();
                // Both commands are written to one buffer and sent in a single OutputData call, so
                // the reset and the ASB re-enable reach the device together.
                try
                {
                    //  SRAM_RESET_COMMAND + ENABLE_OFFLINEASB_COMMAND two combine and send to device
                    objMemoryStream.Write(SRAM_RESET_COMMAND, 0, SRAM_RESET_COMMAND.Length);
                    objMemoryStream.Write(ENABLE_OFFLINEASB_COMMAND, 0, ENABLE_OFFLINEASB_COMMAND.Length);
                }
                catch (IOException) {}
                //Start offline reset monitoring
                m_lOfflineTime = 0;
                m_bWaitingOnline = true;

                OutputData(objMemoryStream.ToArray(), true);

                //Initialization completion waiting
                WaitDeviceReset();
            }

            // The pending request is cleared only after a successful write, so an exception above
            // leaves it set.
            m_iSetPowerReporting = -1;
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// <para>Creates a Memory switch setting command.</para>
        /// <para>Override the base class method to correspond to a printer.</para>
        /// </summary>
        /// <returns>
        /// <para>The Memory switch setting command.</para>
        /// </returns>
        //--------------------------------------------------------------------------
        protected override byte[] CreateMemorySwitchCommand()
        {
            //Factory Setting
            if (m_iDefaultMemSwitch == 1)
            {
                //LEVEL 3 Even if it is " 2 I hope to do ? ?", it corresponds 
                //to do to set of factory setting, and to set default value substitution.
                m_abyMemorySwitch[1] = new byte[] { 0x32, 0x32, 0x32, 0x32, 0x32, 0x30, 0x32, 0x32 };//Panel switch

                //Even if hardware confirmation clearance change "remained to value set 
                //at the time of shipment", factory setting remains to be reflected at the time
                //of shipment "". 
                //Since it thought that this spec was preferably proper, factory setting is reflected here. 
                //LEVEL 7 Even if it is " 2 I hope to do ? ?", it corresponds to do to 
                //set of factory to set" 2" and "0" to default value, and to set to factory setting.
                if (m_abyCurrentMemorySwitch[7][7] == 0x31)
                {
                    m_abyMemorySwitch[7] = new byte[] { 0x30, 0x30, 0x30, 0x30, 0x32, 0x30, 0x30, 0x31 };//Factory settings
                }
                else
                {
                    //According to official notice 0322-01 existing Memory Switch setting command (U220II only), 
                    //Hardware Check must be set to on always when outputting.
                    m_abyMemorySwitch[7] = new byte[] { 0x30, 0x30, 0x30, 0x30, 0x32, 0x32, 0x32, 0x32 };//Factory settings
                }
            }

            byte[] bytCommand = base.CreateMemorySwitchCommand();

            // An empty command means the base class produced nothing to send. That is only an
            // error when factory defaults were requested.
            if (m_iDefaultMemSwitch == 1 && bytCommand.Length == 0)
            {
                throw new PosControlException("The setting is not supported.",
                    ErrorCode.Failure,
                    0);
            }

            return bytCommand;
        }

        //--------------------------------------------------------------------------
        /// <summary>
        ///  Judge  the  final  printer  setting.
        /// <list type="bullet">
        ///   <item>
        ///     <term>Set  the  head  switch  value.
        ///     </term>
        ///   </item>
        /// </list>
        /// </summary>
        //--------------------------------------------------------------------------
        protected override void DecidePrinterSetting()
        {
            //If "user memory" is "receipt 58mm/76mm".
            if (m_iReceiptPaperSize != -1)
            {
                m_iDeviceRecPaperSize = m_iReceiptPaperSize;
            }

            //Checks kanji two-way printing settings.
            //check Code page information (kanji is GB2312)
            if (m_iDeviceLanguageType == 16)
            {
                //DIP SW No.  7-4  OFF(0) , ON(1).  	
                if (m_abyCurrentMemorySwitch[7][6] == 0x31)
                {	//MSW7-4 is OFF. kanji is two-way printing
                    m_bKanjiTwoWaysPrint = true;
                }
                else
                {	//MSW7-4 is ON. kanji is one-way printing
                    m_bKanjiTwoWaysPrint = false;
                }
            }
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// <para>Initializes printer ASB status information.</para>
        /// <para>Sets the valid status information by comparing with
        /// Printer ASB informations, and sets it to AND variable.</para>
        /// </summary>
        //--------------------------------------------------------------------------
        protected override void InitializeASBInformation()
        {
            try
            {
                // If any setter rejects a value, the remaining masks are skipped without an error,
                // because the exception is swallowed.
                base.InitializeASBInformation();

                m_PrinterStateCapStruct.SetASB_Offline(0x8000000);
                m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
                m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
                m_PrinterStateCapStruct.SetASB_WaitOnline(0);
                m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
                m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
                m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
                m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
                m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200);	//Paper endsnear detection
                m_PrinterStateCapStruct.SetASB_RecEnd(0x800);	//Paper end detection

                m_PrinterStateCapStruct.SetExtASB_RecOffline(0x4000000);
                m_PrinterStateCapStruct.SetExtASB_OfflineExecute(0x10000000);
            }
            catch (IllegalParameterException)
            {
                // No processing
            }
        }

        //--------------------------------------------------------------------------
        /// <summary>
        ///  analysis  language  type  GB2312 (between 1 and 15) "MIVOLIX Kanji" non mentioned.
        /// </summary>
        /// <param name="strLanguage"> language  type </param>
        //--------------------------------------------------------------------------
        protected override void AnalyzeLanguage(String strLanguage)
        {
            // The GB2312 match is case-insensitive and matches anywhere in the string. It returns
            // before the base analysis, so the base class never sees GB2312 strings.
            if (strLanguage.ToUpper().IndexOf("GB2312") != -1)
            {
                // Simplified Chinese
                m_iDeviceLanguageType = 16;
                return;
            }

            base.AnalyzeLanguage(strLanguage);
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// <para> analysis  printer's  functions  </para>
        /// <para> OL  type  between  number  of  function  analysis  types  </para>
        /// <para> 1st of fixed number, it is omitted in the following explanation  </para>
        /// </summary>
        /// <param name="iFunctionType"> OL  type  between</param>
        /// <param name="abyData"> data </param>
        /// <since>1.3.1000</since>
        //--------------------------------------------------------------------------
        protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
        {
            try
            {
                if (iFunctionType == 0x71)
                {	//Power Reporting 
                    // A value of 0x31 means the device already has power reporting on. If that
                    // matches the requested setting, the request is dropped so
                    // UpdateFactorySetting sends nothing.
                    if (abyData[1] == 0x31)
                    {
                        if (m_iSetPowerReporting == 1)
                        {  //Power Reporting Print setting  
                            m_iSetPowerReporting = -1;	//Unnecessary for comparison because of correspondence compatibility
                        }
                    }
                    else
                    {
                        // Any value other than 0x31 is treated as reporting off, so a pending
                        // "off" request is likewise dropped.
                        if (m_iSetPowerReporting == 0)
                        {  //Power Reporting Print no setting  
                            m_iSetPowerReporting = -1;	//Unnecessary for comparison because of correspondence compatibility
                        }
                    }
                }
                else
                {
                    base.AnalyzePrinterFunction(iFunctionType, abyData);
                }
            }
            catch (PosControlException pe)
            {
                throw pe;
            }
            catch (Exception e)
            {
                throw new PosControlException("No response from the device.", ErrorCode.Failure,
                    0, e);
            }
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// <para> printer  function  response  check  type  acquisition  </para>
        /// <para> printer  function  response  check  type  Interface  type  OL000 000 type  can  be  acquired.  </para>
        /// </summary>
        /// <param name="iFunctionType"> OL  type  between  number  of  function  analysis  types </param>
        /// <returns> type  of  response  check</returns>
        //--------------------------------------------------------------------------
        protected override int CheckPrinterFuncResType(int iFunctionType)
        {
            int iResponseTpye = -1;
            if (iFunctionType == 0x71)
            {
                // Power-reporting status is only queried while a change is pending; -1 is returned
                // otherwise, so the function is not checked.
                if (m_iSetPowerReporting != -1)
                {
                    iResponseTpye = 8;
                }
            }
            else
            {
                iResponseTpye = base.CheckPrinterFuncResType(iFunctionType);
            }

            return iResponseTpye;
        }

        //--------------------------------------------------------------------------
        /// <summary>
        /// <para> power  related  information  waiting  analysis (interface 0 only)  </para>
        /// </summary>
        /// <param name="abyData"> power  response  information  printer  information</param>
        //--------------------------------------------------------------------------
        protected override void NotifyPowerResponse(byte[] abyData)
        {
            if (m_iPortType == 0 ||
                m_iPortType == 1 ||
                m_iPortType == 3 ||
                m_iPortType == 5)
            {
                // Only a three-byte frame that starts with 0x3B and has 0x31 as its second byte
                // ends the online wait; other power frames are ignored.
                if (abyData[0] == 0x3B			// Power Reporting 
                    && abyData[1] == 0x31			//ON Line 
                    && abyData.Length == 3)
                {
                    // The lock is needed because Monitor.Pulse must be called by the thread that
                    // owns m_lockResponse. Pulse wakes one thread that is waiting on it.
                    lock (m_lockResponse)
                    {
                        m_bWaitingOnline = false;		//End waiting online
                        System.Threading.Monitor.Pulse(m_lockResponse);
                    }
                }
            }
        }

        //---------------------------------------------------------------------
        ///<summary>
        /// <para>it changes the acquired data into the println.  byte array into char</para>
        ///</summary>
        /// <param name="abyData"> it changed into the CH for making decipher. byte[] acquisition data </param>
        /// <returns> response  that  took  error </returns>
        /// <since> 1.3.1000</since>
        //---------------------------------------------------------------------
        protected override int DecodeData(byte[] abyData)
        {
            //U220 model common process
            int iRet = base.DecodeData(abyData);

            //Specific to printer
            if (m_iPortType == 3 ||
                m_iPortType == 5)
            {   //Power Reporting  Printer information acquisition
                // On port types 3 and 5 the power report is picked out of the decoded stream here.
                // Port types 0 and 1 are not routed through this path, although
                // NotifyPowerResponse accepts them.
                if (abyData != null && abyData.Length == 3 && abyData[0] == 0x3B)
                {
                    NotifyPowerResponse(abyData);
                }
            }
            return iRet;
        }
    }
}
