using Microsoft.PointOfService;
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.nv;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
    /// <summary>
    /// This is the printer-specific setup for the H6000II. It fills the command tables and
    /// memory-switch defaults, then refines them from what the device reports.
    /// </summary>
    public class H6000II_Initialization : AbstractPrinterInitialization
    {
        public H6000II_Initialization()
        {
        }


        /// <summary>
        /// Enables/disables a color setting of the printer.
        /// </summary>
        /// <param name="iColorSetting">Setting a color.</param>
        public override void SetColorSetting(int iColorSetting)
        {
            //Save (1535)
            m_iColorSetting = iColorSetting;

            // The printed form of the memory switch is written into byte 4 of switch block 7.
            // DecidePrinterSetting later reads the same byte back from the device.
            switch (m_iColorSetting)
            {
                // A value of 1 gives 0x30, which DecidePrinterSetting maps to
                // m_iDeviceColorSetting 1.
                case 1:
                    {
                        m_abyMemorySwitch[7][4] = 0x30;
                    }
                    break;

                // A value of 3 gives 0x31, which DecidePrinterSetting maps to 1|2, that is 3.
                case 3:
                    {
                        m_abyMemorySwitch[7][4] = 0x31;
                    }
                    break;

                // Both -1 and any other value write 0x32. DecidePrinterSetting does not interpret
                // 0x32, so it leaves m_iDeviceColorSetting unchanged.
                case -1:
                    {
                        m_abyMemorySwitch[7][4] = 0x32;
                    }
                    break;

                default:
                    //other color(complement)
                    {
                        m_abyMemorySwitch[7][4] = 0x32;
                    }
                    break;
            }
        }

        /// <summary>
        /// Enables/disables an receipt paper size setting.
        /// </summary>
        /// <param name="iReceiptPaperSize">Setting a receipt paper size.</param>
        public override void SetReceiptPaperSize(int iReceiptPaperSize)
        {
            //Save (1535)
            m_iReceiptPaperSize = iReceiptPaperSize;

            // 5800 is the only size that writes 0x31, and DecidePrinterSetting reads 0x31 back as
            // 5800. Every other size except -1 writes 0x30, which is read back as 8000.
            switch (m_iReceiptPaperSize)
            {
                case 5800:
                    {
                        m_abyMemorySwitch[7][5] = 0x31;
                    }
                    break;

                case -1:
                    {
                        m_abyMemorySwitch[7][5] = 0x32;
                    }
                    break;

                default:
                    {
                        m_abyMemorySwitch[7][5] = 0x30;
                    }
                    break;
            }
        }

        /// <summary>
        /// Initialize object when the printer loads.
        /// </summary>
        protected override void InitializeObject(int iPortType)
        {
            //Supported functions.
            m_iOtherFunction |= 0x80000;
            // These bits are set unconditionally here. For port types 1, 3 and 5, 0x2000 and
            // 0x4000 are cleared again below.
            m_iOtherFunction |= 0x100000;
            m_iOtherFunction |= 0x200000;
            m_iOtherFunction |= 0x2000;
            m_iOtherFunction |= 0x4000;
            //Halftone Setting.
            m_iOtherFunction |= 0x400000;

            //InitializeSlip.
            m_iSlipFunction |= 0x01;

            //Set Printer Recepit Paper Size
            // for medium setting
            m_iDeviceRecPaperSize = 0;
            
            //Slip ASB Setting command.
            m_abyASBCommand = new byte[]
            {
                            0x1d, 0x28, 0x42, 0x07, 0x00, 0x61, 0x31, // 1st-5th
                            0x2c, 0x33, 0x2d, 0x46, 0x37 , 0x1d,     // 6th-11th    	
                            0x61,                                    // 12th
                            0xFF                                     // 13th
            };

            //GSI SupportFunction
            m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x21, 0x45 };

            //DLE EOT SupportFunction
            m_abyDLEEOTSupportFunction = new byte[][] { new byte[] { 0x00, 0x01 }, new byte[] { 0x01 }, new byte[] { 0x02 },
                new byte[] { 0x03 }, new byte[] { 0x04 }, new byte[] { 0x05 }, new byte[] { }, new byte[] { 0x08, 0x01 } };

            //Get Membory Switch Command
            m_abyGetMemSWCommand = new byte[] { 0x1d, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00 };

            //Supported Memory Switch No.
            m_abyMemSWSupportNo = new byte[] { 0x01, 0x08 };

            //Set Membory Switch No.19
            m_abyMemorySwitch[0][7] = 0x31;  //No.19
            
            //Set Membory Switch No.33-38
            m_abyMemorySwitch[7][0] = 0x30;  //No.33
            // Only switches 33 and 34 of block 7 are preset. Bytes 4 and 5 are written by
            // SetColorSetting and SetReceiptPaperSize.
            m_abyMemorySwitch[7][1] = 0x30;  //No.34

            //GetKeyCodeCommand
            m_abyGetKeyCodeCommand = new byte[] { 0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x40, 0x4b, 0x43 };

            //Setting Command
            m_abySettingCommand = new byte[][] { 
                new byte[] { 0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x20 },
                new byte[] { 0x1B, 0x63, 0x31, 0x02, 0x1D, 0x50, 0xB4, 0xB4 },
                new byte[] { 0x1B, 0x63, 0x31, 0x04, 0x1D, 0x50, 0x50, 0x48 },
                new byte[] {} };  // Memory Switch
            
            //Offline Response Setting
            switch (iPortType)
            {
                // Port types 1, 3 and 5 use the offline-response variant whose three commands end
                // in 0x00, and they also lose function bits 0x2000 and 0x4000.
                case 1:
                case 3:
                case 5:
                    {
                        // This is three commands joined into one array, each 7 or 8 bytes long.
                        // The only difference from the default branch is the last byte of each
                        // command.
                        m_abyOfflineResponseSetting = new byte[] { 0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x00
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x00};
                        // The flags are cleared after they were set above, so the port type takes
                        // precedence over the defaults.
                        m_iOtherFunction &= ~0x2000;
                        m_iOtherFunction &= ~0x4000;
                    }
                    break;
                // All other port types, including unknown ones, use the variant ending in 0x01 and
                // keep both flags.
                default:
                    {
                        m_abyOfflineResponseSetting = new byte[] { 0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x01
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x01 };
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Set a value to MemorySetting instance variable.
        /// </summary>
        /// <param name="iSetting"></param>
		protected override void SetMemorySwitchSetting(int iSetting)
        {
            // A value of 1 makes CreateMemorySwitchCommand overwrite blocks 0 and 7 with fixed
            // defaults.
            m_iDefaultMemSwitch = iSetting;
        }

        /// <summary>
        /// Check whether an image is sent by NVImage, etc. for each device information.
        /// </summary>
        public override void CheckDetailInformation(bool bFlag)
        {
            // The base runs first, and this method then replaces the GSI list the base may have
            // set.
            base.CheckDetailInformation(bFlag);

            // When true, function codes 0x41 to 0x44 are added to the list; when false, the
            // shorter list is restored, so repeated calls do not accumulate entries.
            if (bFlag == true)
            {
                // GSI SupportFunction
                m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x21, 0x41, 0x42, 0x43, 0x44, 0x45 };
            }
            else
            {
                //GSI SupportFunction
                m_abyGSISupportFunction = new byte[] { 0x01, 0x03, 0x21, 0x45 };
            }
        }
        
        /// <summary>
        /// Check whether an image is sent by NV image.
        /// </summary>
        protected override void CheckPrinterFunction()
        {
            // The base must run first because it fills m_iSlipFunction, which every test below
            // depends on.
            base.CheckPrinterFunction();

            //Connect Printer support Sharpness.
            if ((m_iSlipFunction & 0x20) != 0)
            {
                // Slip bit 0x20 implies sharpness support without asking the device, which keeps
                // the query below from running.
                m_iOtherFunction |= 0x04;
            }

            // The device is queried only when the top bit (int.MinValue) and 0x02 are both set and
            // sharpness is not already known.
            if (
                (((m_iOtherFunction & int.MinValue) != 0) && ((m_iOtherFunction & 0x02) != 0))
                &&
                ((m_iOtherFunction & 0x04) == 0)
                )
            {
                CheckSharpnessFunction();
            }

            // If Printer support ImageTransfer, Set Settings.
            if ((m_iSlipFunction & 0x10) != 0)
            {
                // This needs m_iImageCommType to be set beforehand. A value of -1 skips the
                // exchange.
                UpdateImageTransfer();
            }

            // If Printer support ASB for CardInformation set commands.
            if ((m_iSlipFunction & 0x20) != 0)
            {
                // This is the card-capable variant of the slip ASB command. It is two bytes longer
                // than the one built in InitializeObject, and its length byte (0x09) reflects
                // that.
                m_abyASBCommand = new byte[] {
                            0x1d, 0x28, 0x42, 0x09, 0x00, 0x61, 0x31, // 1st-5th
                            0x2c, 0x33, 0x2d, 0x45, 0x38 , 0x46, 0x37 , 0x1d,     // 6th-11th    	
                            0x61,                                    // 12th
                            0xFF                                     // 13th
            };

                //Set Command : DLE EOT SupportFunction
                m_abyDLEEOTSupportFunction[7] = new byte[] { 0x08, 0x02 };

                //Add Status 
                try
                {
                    // A rejected parameter is ignored, so an unsupported status bit only leaves
                    // that status unreported and does not fail the open.
                    m_PrinterStateCapStruct.SetASB_Card(0x20);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                {

                }
            }

            // Add Status.
            if ((m_iSlipFunction & 0x02) != 0)
            {
                // Add Command : DLE EOT SupportFunction
                m_abyDLEEOTSupportFunction[6] = new byte[] { 0x06 };
                // Add Command : SettingCommand No.1 
                m_abySettingCommand[0] = new byte[] { 0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0xA0 };
                // Add Command : SettingCommand No.3 
                m_abySettingCommand[3] = new byte[] { 0x1B, 0x63, 0x31, 0x08, 0x1D, 0x50, 0x50, 0x48 };
                //Add Status 
                try
                {
                    // These bits are registered only when slip bit 0x02 is present.
                    m_PrinterStateCapStruct.SetASB_SelectVali(0x04);
                    m_PrinterStateCapStruct.SetASB_PrintableVali(0x08);
                    m_PrinterStateCapStruct.SetASB_Vali(0x20);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                {

                }
            }
            // The extended ASB command is built if any one of MICR (0x08), card (0x20) or reverse
            // (0x04) is present. Each status bit is then registered separately.
            if (((m_iSlipFunction & 0x08) != 0)
                || ((m_iSlipFunction & 0x20) != 0)
                || ((m_iSlipFunction & 0x04) != 0)
                )
            {
                // This replaces any previous command, so calling the method more than once does
                // not append to it.
                m_abyExtASBCommand = new byte[]
                {
                            0x1C,0x28,0x65,0x02,0x00,0x33,0xFF
                };

                // One try block covers all three setters, so a rejection aborts the setters that
                // follow it.
                try
                {
                    if ((m_iSlipFunction & 0x08) != 0)
                    {
                        m_PrinterStateCapStruct.SetExtASB_SelectMICR(0x1000000);
                    }

                    if ((m_iSlipFunction & 0x20) != 0)
                    {
                        m_PrinterStateCapStruct.SetExtASB_SelectCard(0x2000000);
                    }

                    if ((m_iSlipFunction & 0x04) != 0)
                    {
                        m_PrinterStateCapStruct.SetExtASB_SelectReverse(0x20000000);
                    }
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException)
                {

                }
            }
        }

        /// <summary>
        /// Confed the state of the Sharpness from printer function.
        /// </summary>
        protected virtual void CheckSharpnessFunction()
        {
            //Make command for get response
            byte[] abyCommand = new byte[] { 0x1C, 0x28, 0x67, 0x05, 0x00,0x28,0x30,0x01,0x32,0x00 };
            // Both commands are sent before waiting. The reply is checked only as a single
            // response of type 7.
            byte[] abyCommand1 = new byte[] { 0x1C, 0x28, 0x67, 0x02, 0x00, 0x50, 0x30 };

            //Lock response
            lock (m_lockResponse)
            {
                //Send command and get response
                try
                {
                    //Pass & set timeout.
                    SetWaitResponceMode(7);
                    //Send command.
                    OutputData(abyCommand, true);
                    // This is sent back to back with the first command, and only one response is
                    // awaited for the pair.
                    OutputData(abyCommand1, true);
                    //Wait.
                    WaitResponse(7, m_lTimeout);
                }
                catch (PosControlException ex)
                {
                    // The wait mode is cleared before rethrowing, so a stale armed wait cannot
                    // catch a later reply.
                    ResetWaitResponceMode();
                    throw ex;
                }

                //Check response legth and status
                if ((m_abyResponseData == null) || (m_abyResponseData.Length < 11))
                {
                    // Fewer than 11 bytes counts as a failed exchange and aborts initialization.
                    throw new PosControlException("Sharpness Res", ErrorCode.Failure, 0);
                }
            }
            // Check response
            if(m_abyResponseData.Length < 12)
            {
                // An 11-byte reply is valid but means "no sharpness", so the bit is cleared.
                m_iOtherFunction &= ~0x04;
                return;
            }
            // Only the byte pair 0x35, 0x30 at offsets 10 and 11 enables sharpness. Any other pair
            // leaves the flags as they were.
            if ((m_abyResponseData[10] == 0x35) && (m_abyResponseData[11] == 0x30))
            {
                m_iOtherFunction |= 0x04;
                m_iDeviceSharpnessWith = 1;
            }

        }

        /// <summary>
        /// Refresh Slip.
        /// </summary>
        protected virtual void UpdateImageTransfer()
        {
            //Acquire printing corresponding value, an image communication command only when it is supportive. 
            if (m_iImageCommType == -1)
            {
                //Clean.
                return;
            }

            // The null initializer is overwritten straight away, so the send below always runs
            // when it is reached.
            byte[] abyCommand1 = null;
            //Save (0x30=0, 0x31=1)
            abyCommand1 = new byte[] { 0x1C, 0x28, 0x67, 0x02, 0x00, 0x3C, 0x31 };
            //RAM.
            if (m_iImageCommType == 1)
            {
                // Type 1 changes the last byte from 0x31 to 0x30. Every other type except -1 sends
                // 0x31.
                abyCommand1[6] = 0x30;
            }

            //Acquire status command.
            byte[] abyCommand = new byte[] { 0x1C, 0x28, 0x67, 0x02, 0x00, 0x64, 0x30 };

            //Lock response
            lock (m_lockResponse)
            {
                //Send command and get response
                try
                {
                    //Pass & set timeout.
                    SetWaitResponceMode(7);

                    //Setting only when it changes.
                    if (abyCommand1 != null)
                    {
                        //Send command.
                        OutputData(abyCommand1, true);
                    }

                    //Send command.
                    OutputData(abyCommand, true);

                    //Wait.
                    WaitResponse(7, m_lTimeout);
                }
                catch (PosControlException ex)
                {
                    // The wait mode is cleared before rethrowing.
                    ResetWaitResponceMode();
                    throw ex;
                }

                //Check acquis response. type
                if ((m_abyResponseData == null) || (m_abyResponseData.Length != 8))
                {
                    // The reply must be exactly 8 bytes. Any other length aborts with a failure.
                    throw new PosControlException("Transmit type Res", ErrorCode.Failure, 0);
                }
                // Only the pair 0x34, 0x38 at offsets 5 and 6 selects device type 1 and sets
                // function bit 0x08. Any other value gives type 0.
                if ((m_abyResponseData[5] == 0x34) && (m_abyResponseData[6] == 0x38))
                {
                    m_iOtherFunction |= 0x08;
                    m_iDeviceImageCommType = 1;
                }
                else
                {
                    //Data
                    m_iDeviceImageCommType = 0;
                }
            }
        }

        /// <summary>
        /// Creates memory switches command.
        /// </summary>
        /// <returns>Memory switch command. / Doesn't set memory switches, it returns empty 
        /// byte[].</returns>
        /// <exception cref="PosControlException">The setting is not supported. (Only when 
        /// MemorySwitchSetting is true.)</exception>
        protected override byte[] CreateMemorySwitchCommand()
        {
            //Thermal ptr default set.
            if (m_iDefaultMemSwitch == 1)
            {
                // This overwrites all of block 0, including byte 7 that InitializeObject set to
                // 0x31.
                m_abyMemorySwitch[0] = new byte[] { 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x30 };
                // Byte 4 becomes 0x30 here, unlike the H6000 default, which uses 0x32 at that
                // position. Byte 5 becomes 0x30.
                m_abyMemorySwitch[7] = new byte[] { 0x30, 0x30, 0x32, 0x32, 0x30, 0x30, 0x32, 0x32 };
            }

            //Call method to get memory switch command of parent class
            byte[] abyCommand = base.CreateMemorySwitchCommand();

            //Check
            if (m_iDefaultMemSwitch == 1 && abyCommand.Length == 0)
            {
                // An empty command while defaults are forced means the switches cannot be applied,
                // so open fails rather than continuing silently.
                throw new PosControlException("The setting is not supported.",
                    ErrorCode.Failure, 0);
            }
            

            return abyCommand;
        }

        /// <summary>
        /// setting status of printer for program.
        /// </summary>
        protected override void DecidePrinterSetting()
        {
            //Receipt paper size.
            if (m_abyCurrentMemorySwitch[7][5] == 0x31)
            {
                // Only 0x31 means 5800. Any other value, including 0x32, is taken as 8000.
                m_iDeviceRecPaperSize = 5800;
            }
            else
            {
                m_iDeviceRecPaperSize = 8000;
            }

            // 0x31 gives 3 and 0x30 gives 1. Any other value leaves the previous
            // m_iDeviceColorSetting in place.
            if (m_abyCurrentMemorySwitch[7][4] == 0x31)
            {
                m_iDeviceColorSetting = 1;
                m_iDeviceColorSetting |= 2;
            }
            
            else
            {
                if (m_abyCurrentMemorySwitch[7][4] == 0x30)
                {
                    m_iDeviceColorSetting = 1;
                }
            }
        }

        /// <summary>
        /// Check the value of the ASB to the real time status.
        /// </summary>
        protected override void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
        {
            // Only function types 0, 4, 6 and 8 are mapped here. All others are passed to the
            // base.
            switch (iFunctionType)
            {
                //Online/Offline Status
                case 0:
                    // For type 0, only option command 1 updates the bit. Other options leave
                    // m_iASB unchanged.
                    if (iOptionCommand == 1)
                    {
                        if ((bData & 0x08) != 0)
                        {
                            // Device bit 0x08 maps to ASB bit 0x40. The bit is set or cleared on
                            // every call, so it always tracks the latest reply.
                            m_iASB |= 0x40;
                        }
                        else
                        {
                            m_iASB &= ~0x40;
                        }
                    }
                    break;

                //Paper Sensor Status
                case 4:
                    //Paper NearEnd
                    if ((bData & 0x08) != 0)
                    {
                        // Near-end and empty map to 0x100 and 0x400, the same values given to
                        // SetASB_RecNearEnd and SetASB_RecEnd.
                        m_iASB |= 0x100;
                    }
                    else
                    {
                        m_iASB &= ~0x100;
                    }

                    //Paper Empty
                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x400;
                    }
                    else
                    {
                        m_iASB &= ~0x400;
                    }
                    break;

                case 6:
                    // Device bit 0x04 maps to ASB bit 0x04, and device bit 0x40 maps to ASB bit
                    // 0x20.
                    if ((bData & 0x04) != 0)
                    {
                        m_iASB |= 0x04;
                    }
                    else
                    {
                        m_iASB &= ~0x04;
                    }

                    if ((bData & 0x40) != 0)
                    {
                        m_iASB |= 0x20;
                    }
                    else
                    {
                        m_iASB &= ~0x20;
                    }
                    break;

                case 8:
                    if (iOptionCommand == 2)
                    {
                        //Buzzer Status
                        m_iASB &= ~0x20;
                        // Any bit in 0x60 sets ASB bit 0x20.
                        if ((bData & 0x60) != 0)
                        {
                            m_iASB |= 0x20;
                        }
                        else
                        {
                            m_iASB &= ~0x20;
                        }
                    }
                    break;
                default:
                    // Other function types keep the base mapping.
                    base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
                    break;
            }
        }

        /// <summary>
        /// Initialize currespond device the device status.
        /// </summary>
        protected override void InitializeASBInformation()
        {
            //Add Statues
            try
            {
                // The base runs inside the same try block, so an exception from it skips every
                // setter below.
                base.InitializeASBInformation();

                m_PrinterStateCapStruct.SetASB_Offline(0x8000000);
                m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
                m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
                m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
                m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);
                m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
                m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
                m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
                m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
                m_PrinterStateCapStruct.SetASB_RecNearEnd(0x100);
                m_PrinterStateCapStruct.SetASB_RecEnd(0x400);
                // Slip Check status.
                m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x2000);
                // TOF uses the same value, 0x2000, as SlipNearEnd.
                m_PrinterStateCapStruct.SetASB_TOF(0x2000);
                m_PrinterStateCapStruct.SetASB_BOF(0x4000);
                m_PrinterStateCapStruct.SetASB_SelectSlip(0x01);
                m_PrinterStateCapStruct.SetASB_PrintableSlip(0x02);
                m_PrinterStateCapStruct.SetASB_Ejection(0x40);
                m_PrinterStateCapStruct.SetASB_WaitInsertion(0x200);
                m_PrinterStateCapStruct.SetASB_WaitRemoval(0x800);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {

            }
        }
        
        /// <summary>
        /// Check the NVImage.Aske [NV Image.NV Flash Memory Setting to the Printer.]
        /// </summary>
        protected override void CheckNVImageSetting()
        {
            //Escape.Not Air control.
            if ((m_strLogicalName == null) || (m_strLogicalName.Length == 0)
                || (m_abyGetKeyCodeCommand == null) || (m_abyGetKeyCodeCommand.Length == 0))
            {
                // A logical name and a key-code command are both required. Without them, no stored
                // image is checked or sent.
                return;
            }

            //Creat command.
            byte[] abyGetCont = new byte[] { 0x06 };

            // Max2count repeated.
            int n = 0;
            // This is zero on the first pass. After an image is sent, it adds the send time to the
            // wait for the second pass.
            long lHlongTimeout = 0;

            //Fixed key code processing until data is acquired again.
            do
            {
                // A fresh stream is used for each pass, so data collected on pass one does not mix
                // into pass two.
                using (MemoryStream memKeyCode = new MemoryStream())
                {
                    //Synchronize.
                    lock (m_lockResponse)
                    {
                        //For Command response.
                        bool bExitPolling = false;

                        //Ready status.
                        try
                        {
                            //Set Array.
                            SetWaitResponceMode(7);
                            //Send out command.
                            OutputData(m_abyGetKeyCodeCommand, true, 30000L, true);
                        }
                        catch (PosControlException pex)
                        {
                            // The wait mode is cleared before rethrowing.
                            ResetWaitResponceMode();
                            throw pex;
                        }

                        //Until final data is acquired.
                        do
                        {
                            //Wait.
                            WaitResponse(7, m_lTimeout + lHlongTimeout);

                            // A valid block has at least 4 bytes and an even payload. For example,
                            // 10 bytes gives a payload of 6. Anything else is reported as a
                            // timeout.
                            if (m_abyResponseData == null || m_abyResponseData.Length < 4 || ((m_abyResponseData.Length - 4) % 2) != 0)
                            {
                                throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);
                            }

                            //Save from the 3rd byte to the second-to-last byte in the buffer.
                            memKeyCode.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);

                            //Final data.
                            if (m_abyResponseData[2] == 0x40)
                            {
                                // The header byte 0x40 marks the last block. The continue byte is
                                // still sent after it.
                                bExitPolling = true;
                            }

                            //Get data.
                            try
                            {
                                //Set Array.
                                SetWaitResponceMode(7);
                                //Send out Command.
                                OutputData(abyGetCont, false, -1, true);
                            }
                            catch (PosControlException)
                            {
                                // A failed continue send is ignored. The next WaitResponse then
                                // either times out or ends the loop.
                                ResetWaitResponceMode();
                            }

                            //When final data is acquired. finish.
                        } while (!bExitPolling);
                    }

                    //Create Image-sending command from the acquired data.
                    byte[] abyCommand = new CheckNVImage().GetNVImageSetting(m_strLogicalName, memKeyCode.ToArray(), m_iNVLevel);
                    //Empty. does not reset an image.
                    if ((abyCommand == null) || (abyCommand.Length == 0))
                    {
                        // An empty result means the stored images need no change, and the method
                        // ends without a second pass.
                        return;
                    }

                    // An image is sent at most twice. The second pass reads the key codes again to
                    // confirm the result of the first send.
                    if (n < 2)
                    {
                        //Send out command.
                        OutputData(abyCommand, true, 30000L, true);
                        // The extra wait grows with the image size. For example, 1000 bytes with
                        // m_fBaseTime 10 gives 10000 + 270000 = 280000.
                        lHlongTimeout = (int)(abyCommand.Length * m_fBaseTime) + 270000L;
                    }
                }//using

                // The loop ends after two passes. Even if the second pass still returns a command,
                // it is not sent.
                n++;
            } while (n < 2);
            
        }

        /// <summary>
        /// Whether an MIVOLIX device is checked.
        /// </summary>
        /// <exception cref="PosControlException">Not an MIVOLIX device.</exception>
        protected override void CheckMIVOLIXDevice()
        {
            // The device check is retried once. A second failure is passed to the caller.
            try
            {
                base.CheckMIVOLIXDevice();
            }
            catch (PosControlException)
            {
                base.CheckMIVOLIXDevice();
            }
        }

        /// <summary>
        /// No device information file is read: the functions are asked at each start-up, as CheckPrinterFunction
        /// registers from them the slip unit's statuses (extended status) and commands, which the file does not keep.
        /// </summary>
        protected override bool CheckInfomationFile()
        {
            return false;
        }
    }
}
