/*
 * Sets up one printer model's initialization. InitializeObject fills its function flags, command
 * byte arrays and memory switch defaults, then adjusts some of them by port type.
 * CheckPrinterFunction first runs the base divided check with the GSI support list narrowed to a
 * single entry, restores that list, then runs the full base check and registers extended status
 * bits for the slip features found in m_iSlipFunction. SetReceiptPaperSize writes the requested
 * receipt paper size into memory switch row 7, CreateMemorySwitchCommand can overwrite rows 0 and
 * 7, and DecidePrinterSetting reads paper size back from the switches taken from the device.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.init
{
    public class H6000_Initialization : AbstractPrinterInitialization
    {
        public H6000_Initialization()
        {
        }

        /// <summary>
        /// Enables/disables an receipt paper size setting.
        /// </summary>
        /// <param name="iReceiptPaperSize">Setting a receipt paper size.</param>
        public override void SetReceiptPaperSize(int iReceiptPaperSize)
        {
            //Save (1535)
            m_iReceiptPaperSize = iReceiptPaperSize;

            // The requested size is stored as a character byte at m_abyMemorySwitch[7][5]. 5800
            // writes 0x31, -1 writes 0x32, and any other value, such as 8000 or 0, writes 0x30.
            // DecidePrinterSetting reads the same position from the current switches, so 0x31 maps
            // back to 5800 and every other byte maps to 8000.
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
            m_iOtherFunction |= 0x100000;
            m_iOtherFunction |= 0x200000;
            // These flags are set for every port type, but the port-type switches below clear some
            // of them again: 0x2000 and 0x4000 for types 1, 3 and 5, and 0x400000 for types 2, 3
            // and 5.
            m_iOtherFunction |= 0x2000;
            m_iOtherFunction |= 0x4000;
            //Halftone Setting.
            m_iOtherFunction |= 0x400000;
            

            //InitializeSlip.
            m_iSlipFunction |= 0x01;

            //Set Printer Recepit Paper Size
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
            m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x45 };

            //DLE EOT SupportFunction
            m_abyDLEEOTSupportFunction = new byte[][] { new byte[] { 0x00, 0x01 }, new byte[] { 0x01 }, new byte[] { 0x02 },
                new byte[] { 0x03 }, new byte[] { 0x04 }, new byte[] { 0x05 }, new byte[] { 0x08, 0x01 } };

            //Get Membory Switch Command
            m_abyGetMemSWCommand = new byte[] { 0x1d, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00 };

            //Supported Memory Switch No.
            m_abyMemSWSupportNo = new byte[] { 0x01, 0x08 };

            //Set Membory Switch No.19
            m_abyMemorySwitch[0][7] = 0x31;  //No.19
            
            //Set Membory Switch No.33-38
            m_abyMemorySwitch[7][0] = 0x30;  //No.33
            // These defaults are discarded when CreateMemorySwitchCommand runs with
            // m_iDefaultMemSwitch equal to 1, because it replaces rows 0 and 7 whole. For port
            // types 2, 3 and 5, [0][7] is also reset to 0x30 further down.
            m_abyMemorySwitch[7][1] = 0x30;  //No.34

            //GetKeyCodeCommand
            m_abyGetKeyCodeCommand = new byte[] { 0x1d, 0x28, 0x4c, 0x02, 0x00, 0x30, 0x30 };

            
            //Setting Command
            m_abySettingCommand = new byte[][] { 
                new byte[] { 0x1B, 0x63, 0x33, 0x00, 0x1B, 0x63, 0x34, 0x20 },
                new byte[] { 0x1B, 0x63, 0x31, 0x02, 0x1D, 0x50, 0xB4, 0xB4 },
                new byte[] { 0x1B, 0x63, 0x31, 0x04, 0x1D, 0x50, 0x50, 0x48 }};
            

            //Offline Response Setting
            switch (iPortType)
            {
                // Port types 1, 3 and 5 get the offline response bytes whose parameter bytes are
                // 0x00 and lose function flags 0x2000 and 0x4000. All other types keep both flags
                // and get the variant with 0x01.
                case 1:
                case 3:
                case 5:
                    {
                        m_abyOfflineResponseSetting = new byte[] { 0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x00
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x00};
                        m_iOtherFunction &= ~0x2000;
                        m_iOtherFunction &= ~0x4000;
                    }
                    break;
                default:
                    {
                        m_abyOfflineResponseSetting = new byte[] { 0x1d, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x01, 0x01
                                        , 0x1d, 0x28, 0x4a, 0x02, 0x00, 0x02, 0x01 };
                    }
                    break;

            }

            // This switch is independent of the one above, so types 3 and 5 fall into both. Port
            // type 3, for example, ends with 0x2000, 0x4000 and 0x400000 all cleared and switch
            // [0][7] set to 0x30, while type 1 clears only 0x2000 and 0x4000.
            switch (iPortType)
            {
                case 2:
                case 3:
                case 5:
                    {
                        m_iOtherFunction &= ~0x400000;
                        m_abyMemorySwitch[0][7] = 0x30;
                    }
                    break;
                default:
                    {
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
            // Only the value 1 changes behaviour: CreateMemorySwitchCommand then loads the fixed
            // default rows and treats an empty result as unsupported.
            m_iDefaultMemSwitch = iSetting;
        }

        /// <summary>
        /// Check whether an image is sent by NVImage, etc. for each device information.
        /// </summary>
        public override void CheckDetailInformation(bool bFlag)
        {
            // The GSI list is assigned after the base call, so it replaces whatever the base may
            // have put in m_abyGSISupportFunction.
            base.CheckDetailInformation(bFlag);

            // Both lists start with 0x01, 0x02, 0x03 and end with 0x45. A true flag adds the four
            // entries 0x41 to 0x44 in between.
            if (bFlag == true)
            {
                // GSI SupportFunction
                m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45 };
            }
            else
            {
                //GSI SupportFunction
                m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x45 };
            }
        }
        
        /// <summary>
        /// Check whether an image is sent by NV image.
        /// </summary>
        protected override void CheckPrinterFunction()
        {
            // Medium Setting 
            byte[] abyGSI = new byte[m_abyGSISupportFunction.Length];
            // A copy is kept so the full list can be restored after the divided check, which must
            // see only one entry.
            Array.Copy(m_abyGSISupportFunction, 0, abyGSI, 0, abyGSI.Length);
            // Images is always 0, Far Command 2 check
            m_abyGSISupportFunction = new byte[] { 0x02 };
            try
            {
                // The divided check runs while the list holds only 0x02. The finally block puts
                // the saved list back whether the check succeeds or throws, so
                // base.CheckPrinterFunction below sees the full list again.
                base.CheckPrinterFunctionDivided();
            }
            catch (PosControlException pex)
            {
                throw pex;
            }
            finally
            {
                m_abyGSISupportFunction = abyGSI;
            }
            
            base.CheckPrinterFunction();
            
            // The extended status command is assigned only when the slip reports bit 0x08 or 0x04.
            // With neither bit set, m_abyExtASBCommand keeps its earlier value.
            if (((m_iSlipFunction & 0x08) != 0)
                || ((m_iSlipFunction & 0x04) != 0)
                )
            {
                m_abyExtASBCommand = new byte[]
                {
                            0x1C,0x28,0x65,0x02,0x00,0x33,0xFF
                };

                // An IllegalParameterException from either setter is ignored. If the first setter
                // throws, the second one is skipped.
                try
                {
                    if ((m_iSlipFunction & 0x08) != 0)
                    {
                        m_PrinterStateCapStruct.SetExtASB_SelectMICR(0x1000000);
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
                // In default mode rows 0 and 7 are replaced completely. Any earlier per-byte edits
                // are lost; for example, [7][5] becomes 0x30 even after SetReceiptPaperSize(5800)
                // wrote 0x31.
                m_abyMemorySwitch[0] = new byte[] { 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x30 };
                m_abyMemorySwitch[7] = new byte[] { 0x30, 0x30, 0x32, 0x32, 0x32, 0x30, 0x32, 0x32 };
            }
            

            //Call method to get memory switch command of parent class
            byte[] abyCommand = base.CreateMemorySwitchCommand();

            //Check
            if (m_iDefaultMemSwitch == 1 && abyCommand.Length == 0)
            {
                // An empty command is an error only in default mode. Otherwise an empty array is
                // returned, meaning there are no switches to write.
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
                // m_abyCurrentMemorySwitch holds the switches read from the device, not the
                // requested ones, so this reports the paper size the printer is actually
                // configured for.
                m_iDeviceRecPaperSize = 5800;
            }
            else
            {
                m_iDeviceRecPaperSize = 8000;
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
                // The base call and all the setters share one try block. An
                // IllegalParameterException at any step silently skips the registrations after it.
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
    }
}
