/*
 * Implements the melody command, a few slip, barcode, NV bitmap and ruled-line helpers, and the
 * lookup of the device-info file name. SoundMeldy checks the melody id against the
 * m_iMelodyParameter table and parses the "count,time" string with MelodyParameterAnalyze. It then
 * derives a timeout, builds the command through the first command setter and sends it. It blocks
 * in WaitMelodyStopEvent until m_bMelodyStop turns true or the time runs out, and finally confirms
 * the printer condition. Printer state errors met along the way become PosControlException through
 * m_objUPOSExceptionCreator, while the other members read or set shared fields such as station
 * settings, the NVRAM key table and the barcode symbology.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    using global::jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
    using global::jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
    using global::jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
    using global::jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
    using global::jp.co.mivolix.uposcommon;
    using global::jp.co.mivolix.uposcommon.util;
    using Microsoft.PointOfService;
    using Opos.PointOfService.BasicShimServiceObjects;
    using System;
    using System.Threading;

    public abstract partial class CommonPrinterService : PosPrinterShimBasic,
                                                 BaseAccessToService,
                                                 CheckHealthCallback,
                                                 CheckHealthCallbackInteractive,
                                                 BaseConfigProperties,
                                                 global::jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseNotifyFirmProcess,
                                                 global::jp.co.mivolix.upos.core.v1_14_0001T1.firm.BaseFirmEventListener,
                                                 global::Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        /// <summary>
        /// Tells whether image data is given as a file name or as a bitmap object; both numeric
        /// values are fixed explicitly.
        /// </summary>
        public enum ImageDataType
        {
            FileName = 0,
            BitmapObject = 1
        }

        // CMethod.Melody - 2nd parameter checker.
        protected void SoundMeldy(int iData, object obj)
        {
            // iData is matched against column 0 of each m_iMelodyParameter row. Column 1 holds the
            // unit time for the command, and column 2 is multiplied by the repeat count to give
            // the timeout in milliseconds.
            int iThirdParameter = iData;

            // A null table means melody output is not supported, reported as Illegal with extended
            // code 1003.
            if (this.m_iMelodyParameter == null)
            {
                throw new PosControlException("Function is not supported.",
                                    ErrorCode.Illegal,
                                    1003);
            }

            // The search throws only once the last row has been checked without a match; a match
            // on any earlier row leaves the loop at the break.
            for (int i = 0; i < this.m_iMelodyParameter.Length; i++)
            {
                if (this.m_iMelodyParameter[i][0] == iThirdParameter)
                {
                    break;
                }
                else
                {
                    if (i == this.m_iMelodyParameter.Length - 1)
                    {
                        throw new PosControlException("The 2nd parameter is illegal.",
                                            ErrorCode.Illegal,
                                            1004);
                    }
                }
            }

            // The melody data must arrive as a string object; anything else, null included, is
            // rejected with 1004.
            if (!(obj is string))
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                    ErrorCode.Illegal,
                                    1004);
            }

            // CMethod.Melody - Data structure definition.
            int iStationIndex = 0;
            string strMelody = (string)obj;
            byte[] baData = new byte[0];
            // Overwritten by MelodyParameterAnalyze, which returns the repeat count and the
            // sounding time rounded down to a multiple of 100.
            int[] aiMelody = new int[2];
            long lTimeout = 0;
            int iUnitTime = 0;

            // CMethod.Melody - Analysis of parameters.
            aiMelody = this.MelodyParameterAnalyze(strMelody);

            //  Timeout calculated by repetition count * sounding time.
            for (int i = 0; i < this.m_iMelodyParameter.Length; i++)
            {
                // The same id accepted above is looked up again to pick up its unit time and
                // timeout base.
                if (this.m_iMelodyParameter[i][0] == iThirdParameter)
                {
                    iUnitTime = this.m_iMelodyParameter[i][1];
                    // Example: column 2 = 2000 and a repeat count of 3 give 6000 ms; a tenth is
                    // 600, raised to the 1000 ms floor, so the wait limit is 7000 ms. With 30000
                    // and a count of 2 the tenth is 6000 and the limit becomes 66000 ms.
                    lTimeout = this.m_iMelodyParameter[i][2] * aiMelody[0];

                    // Plus margin with 1 / 10.
                    long lMarginTimeout = lTimeout / 10;

                    // Plus margin with 1 sec (less than 1sec, 1sec).
                    if (lMarginTimeout < 1000)
                    {
                        lMarginTimeout = 1000;
                    }
                    lTimeout = lTimeout + lMarginTimeout;
                    break;
                }
            }

            // CMethod.Melody - Command generation.
            baData = m_aobjCommandSetter[iStationIndex].GetSoundMelodyCommand(iUnitTime, aiMelody[0], aiMelody[1]);

            // CMethod.Melody - Output.

            if (m_objProperties.GetAsyncMode())
            {
                // Melody output is synchronous only: in async mode the request is refused with
                // 1005 before anything is sent.
                throw new PosControlException("Under asynchronous output.",
                                    ErrorCode.Illegal,
                                    1005);
            }
            OutputDataStruct objOutput = new OutputDataStruct();
            BasePrinterSetting objPrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);

            BasePrinterSetting objOperationSetting = (BasePrinterSetting)objPrinterSetting.Clone();
            objOutput.SetDataInformation(baData, objPrinterSetting, objOperationSetting, true);

            // WaitMelodyStopEvent waits until this flag turns true, so it is cleared before
            // sending; a true value left from an earlier melody would otherwise end the wait at
            // once.
            m_bMelodyStop = false;

            SendOutputData(objOutput, 1, false, true, false);

            // Wait end of sound.
            this.WaitMelodyStopEvent(lTimeout);

            // Check condition for no error.
            try
            {
                // After the melody has finished, the condition is checked once more. An
                // IllegalParameterException becomes a PosControlException with error code -1, and
                // a PrinterStateException is converted by the exception creator with bAfterQueue
                // false.
                m_objConfirmState.ConfirmCondition(-1);
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException("checkDeviceCondition",
                                        (ErrorCode)(-1), e);
            }
            catch (PrinterStateException e)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }
        }

        // CMethod.Melody - parameter analysis.
        protected int[] MelodyParameterAnalyze(string strParam)
        {
            // Dividing third parameter between ",".

            string[] arrParam = strParam.Split(',');

            // Checking there are two parameters third parameter.
            if (arrParam.Length != 2)
            {
                // Exactly one comma is accepted: "3" or "3,100,5" fail here with 1004.
                throw new PosControlException("The 3rd parameter is illegal.",
                                    ErrorCode.Illegal,
                                    1004);
            }

            // Dividing third parameter between ",".
            arrParam = strParam.Split(new char[] { ',' }, 2);

            // Because the string holds exactly one comma, the two-part split yields the same two
            // pieces as the first split.
            int[] aiResult = new int[arrParam.Length];

            for (int i = 0; i < aiResult.Length; i++)
            {

                // Acquisition parameter.
                try
                {
                    // int.Parse accepts surrounding white space and a sign. Any other text, or a
                    // number outside int range, throws and is rewrapped as 1004 with the cause
                    // kept.
                    aiResult[i] = int.Parse(arrParam[i]);
                }
                catch (Exception e)
                {
                    // third parameter exception.
                    throw new PosControlException("The 3rd parameter is illegal.",
                                        ErrorCode.Illegal,
                                        1004, e);
                }
            }

            // Check for repetition count range.
            if (aiResult[0] < 1 || aiResult[0] > 255)
            {
                // The repeat count is limited to 1 to 255, so with the timeout formula above the
                // limit scales with at most 255 times column 2.
                throw new PosControlException("The 3rd parameter is illegal.",
                                    ErrorCode.Illegal,
                                    1004);
            }

            // Check for sounding time range.
            if (aiResult[1] < 100 || aiResult[1] > 60000)
            {
                throw new PosControlException("The 3rd parameter is illegal.",
                                    ErrorCode.Illegal,
                                    1004);
            }

            // Make a multiple of 100.
            if (aiResult[1] % 100 != 0)
            {
                // The sounding time is rounded down, never up: 1250 becomes 1200, while 60000
                // stays unchanged. The range check runs first, so the result is never below 100.
                aiResult[1] = aiResult[1] - (aiResult[1] % 100);
            }

            // Returns the repeat count and the sounding time in that order; for example "3,1250"
            // gives {3, 1200}.
            return aiResult;
        }

        // CMethod.Melody - Wait event.
        protected virtual void WaitMelodyStopEvent(long lTimeout)
        {
            /** 現在時刻 */
            long lCurrentTimeMill =
                    System.DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            // Monitor.Wait on this local object returns after its timeout, giving a fixed pause
            // between polls of m_bMelodyStop.
            Object objlock = new Object();

            // Phase one polls until m_bMelodyStop turns true, the time limit passes, or the
            // offline check reports a power error.
            if (false == this.m_bMelodyStop)
            {
                lock (objlock)
                {
                    while (!this.m_bMelodyStop)
                    {
                        if (this.m_bMelodyStop)
                        {
                            break;
                        }

                        // Start time and limit are both in milliseconds; the check runs before
                        // each pause, so the wait can pass the limit by about one pause plus the
                        // time taken by the offline check.
                        if (lCurrentTimeMill + lTimeout <=
                                System.DateTime.Now.Ticks /
                                    TimeSpan.TicksPerMillisecond)
                        {
                            throw new PosControlException("Could not complete processing within the specified period.",
                                                ErrorCode.Failure,
                                                1007);
                        }

                        try
                        {
                            // Only codes 2002 and 5010 abort the wait; any other
                            // PrinterStateException from the offline check is ignored and polling
                            // continues.
                            this.m_objConfirmState.ConfirmOffline();
                        }
                        catch (PrinterStateException e)
                        {
                            // 2002 goes through the exception creator with bAfterQueue true.
                            if (e.GetErrorCode() == 2002)
                            {
                                // Report to OPOS "power stopped".
                                throw this.m_objUPOSExceptionCreator.
                                        CreatePosControlException(
                                            e,
                                            true);
                            }
                            else if (e.GetErrorCode() == 5010)
                            {
                                // 5010 is reported directly as Failure with extended code 5009 and
                                // a fixed power-restored message, not through the converter's
                                // tables.
                                throw this.m_objUPOSExceptionCreator.
                                       CreatePosControlException(
                                        (int)ErrorCode.Failure,
                                        5009,
                                        "The printer power was restored.",
                                        null);
                            }
                        }
                        try
                        {
                            // 500000 ticks of 100 ns each make a 50 ms pause; any exception from
                            // the wait is swallowed and the loop goes on.
                            System.Threading.Monitor.Wait(objlock, new System.TimeSpan(500000));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // From here on the start time is kept in raw ticks, not milliseconds, so the 5000000
            // limit below is 0.5 seconds.
            lCurrentTimeMill = System.DateTime.Now.Ticks;
            long lFailPollingTime = 0;

            // Phase two polls the condition every 50 ms for at most about half a second while it
            // reports code 0 or 2004. Success, an IllegalParameterException or any other code ends
            // polling without throwing, and a negative elapsed time, as after the clock is set
            // back, also ends it.
            do
            {
                try
                {
                    m_objConfirmState.
                                ConfirmCondition(-1);
                    break;
                }
                catch (IllegalParameterException)
                {
                    break;
                }
                catch (PrinterStateException e)
                {
                    if (e.GetErrorCode() != 0 &&
                            e.GetErrorCode() != 2004)
                    {
                        break;
                    }
                    // otherwise keep polling
                }

                // for avoid CPU 100% [START]
                System.Threading.Thread.Sleep(50);
                // for avoid CPU 100% [STOP]
                lFailPollingTime = System.DateTime.Now.Ticks - lCurrentTimeMill;
            } while (lFailPollingTime >= 0 && lFailPollingTime <= 5000000);
        }
        /// <summary>
        /// Builds the file name from the PhysicalPrinterName entry, a character-set suffix and
        /// ".txt"; for example a name "PrinterA" with charset 2 gives "PrinterA_jpn.txt".
        /// </summary>
        protected virtual string GetDeviceInfoFileName()
        {
            int iDeviceCharset = 1;
            if (this.m_objPrinterInit != null)
            {
                // When printer init data exists, device setting 2 supplies the charset bit value
                // directly and the XML two-byte setting is not consulted.
                iDeviceCharset = (int)
                    this.m_objPrinterInit.
                        GetDeviceSetting(2);
            }

            /* 1 ANK, 2 Japanese, 4 Traditional Chinese, 8 and 16 Simplified Chinese */
            else
            {
                // Otherwise the XML setting maps 1 to 2, 2 to 8, 3 to 4 and 4 to 16; any other
                // value, 0 included, gives 1.
                switch (this.m_iXmlTwoByteCharacter)
                {
                    case 1:
                        {
                            iDeviceCharset = 2;
                            break;
                        }

                    case 2:
                        {
                            iDeviceCharset = 8;
                            break;
                        }

                    case 3:
                        {
                            iDeviceCharset = 4;
                            break;
                        }

                    case 4:
                        {
                            iDeviceCharset = 16;
                            break;
                        }

                    default:
                        {
                            iDeviceCharset = 1;
                            break;
                        }
                }
            }

            string strFilename = null;

            try
            {
                // If the lookup throws, the name stays null, and C# string concatenation treats
                // null as empty, so the result is only the suffix, such as "_ank.txt".
                strFilename = m_objEntry.GetStringValue("PhysicalPrinterName");
            }
            catch (Exception)
            {
            }

            // 8 and 16 share the "_sc" suffix; a value from device setting 2 outside 1, 2, 4, 8
            // and 16 falls back to "_ank".
            switch (iDeviceCharset)
            {
                case 1:
                    {
                        strFilename = strFilename + "_ank";
                        break;
                    }

                case 2:
                    {
                        strFilename = strFilename + "_jpn";
                        break;
                    }

                case 4:
                    {
                        strFilename = strFilename + "_tc";
                        break;
                    }

                case 8:
                case 16:
                    {
                        strFilename = strFilename + "_sc";
                        break;
                    }

                default:
                    {
                        strFilename = strFilename + "_ank";
                        break;
                    }
            }

            strFilename = strFilename + ".txt";

            return strFilename;
        }
        /// <summary>
        /// Selects the sideways font for slip rotation: type 0 sets a character width of 6 and type
        /// 1 a width of 9. Then the sideways maximum character count is recomputed for the chosen
        /// station.
        /// </summary>
        protected void SetSlipRotateFontType(int iFontType)
        {
            if (!m_bIsSlipRotateFontType)
            {
                throw new PosControlException("Function is not supported.", // Not supported
                                        ErrorCode.Illegal,
                                        1003); //  But ILLEGAL,
            }
            // Refused with 1005 while m_aobjRotatePrint[1] is non-null, so the width cannot change
            // during a rotation.
            if (m_aobjRotatePrint[1] != null)
            {
                throw new PosControlException("Under rotation printing.",
                                    ErrorCode.Illegal,
                                    1005);
            }

            //  specify caracter width corresponding to
            //  font type.
            int selectedStation = 1;
            // Station index 1 is used unless the printer setting reports a slip selection other
            // than -1.
            if (m_objPrinterSetting.GetSlipSelection() != -1)
            {
                selectedStation = m_objPrinterSetting.GetSlipSelection();
            }
            // An invalid type throws before any state changes, so the width, m_iSlipRotateFontType
            // and the sideways limits stay as they were.
            if (iFontType == 0)
            {
                m_aobjStationSetting[selectedStation].SetCurrentCharWidth(6);
            }
            else if (iFontType == 1)
            {
                m_aobjStationSetting[selectedStation].SetCurrentCharWidth(9);
            }
            else
            {
                throw new PosControlException("The 2nd parameter is illegal.",
                                    ErrorCode.Illegal,
                                    1004);
            }
            m_iSlipRotateFontType = iFontType;

            UpdateSidewaysMaxChars(selectedStation);
        }


        /// <summary>
        /// Set barcode symbology value
        /// </summary>
        /// <param name="iSymbology"></param>
        public void SetBarCodeSymbology(int iSymbology)
        {
            m_iBarCodeSymbology = iSymbology;
        }

        /// <summary>
        /// Get the barcode type corresponding to the symbology value.
        /// Returns 1 for a one-dimensional barcode, 2 for a two-dimensional barcode,
        /// 4 for a barcode that is not printed, and 99 otherwise.
        /// </summary>
        /// <param name="iSymbology"></param>
        /// <returns></returns>
        protected int GetBarCodeType(int iSymbology)
        {
            // The shift test looks only at bits 16 and up, so every value from 201 × 65536 =
            // 13172736 through 13238271 counts as not printed. Plain 201 gives 0 when shifted, so
            // it falls through to the two-dimensional case.
            int iResult = 0;

            // Barcode that is not printed.
            if (iSymbology >> 16 == 201)
            {
                iResult = 4;
                return iResult;
            }

            // Only the listed codes are classified; every other value, such as 121, 122 or 124 to
            // 130, gives 99.
            switch (iSymbology)
            {
                case 101:
                case 102:
                case 103:
                case 104:
                case 105:
                case 106:
                case 107:
                case 108:
                case 109:
                case 110:
                case 111:
                case 112:
                case 113:
                case 114:
                case 115:
                case 116:
                case 117:
                case 118:
                case 119:
                case 120:
                case 123:
                case 131:
                case 132:
                case 506:
                case 507:
                    {
                        iResult = 1;
                        break;
                    }

                case 201:
                case 202:
                case 203:
                case 204:
                case 205:
                case 206:
                case 501:
                case 502:
                case 503:
                case 504:
                case 505:
                case 508:
                case 509:
                case 510:
                    {
                        iResult = 2;
                        break;
                    }

                default:
                    {
                        iResult = 99;
                        break;
                    }
            }

            return iResult;
        }

        public virtual void CancelError()
        {
            // Only sets m_bClearError; no error is cleared within this call.
            this.m_bClearError = true;
        }

        // PrinterProperty - Check NV bitmap image.
        protected virtual bool CheckNVBMPImageNumber(int iBMPNumber)
        {
            // With NVRAM use off, or with a null or empty key table, no bitmap number counts as an
            // NV image.
            if (this.m_bXmlUsedNVRAM == false)
            {
                return false;
            }

            if (this.m_aiXMLRelationKeycodeBitmapNumber == null ||
                this.m_aiXMLRelationKeycodeBitmapNumber.Length == 0)
            {
                return false;
            }

            // The key table is read in records of five ints with the bitmap number first, so only
            // indexes 0, 5, 10 and so on are compared.
            for (int i = 0; i < this.m_aiXMLRelationKeycodeBitmapNumber.Length; i += 5)
            {
                if (this.m_aiXMLRelationKeycodeBitmapNumber[i] == iBMPNumber)
                {
                    return true;
                }
            }

            return false;
        }

        // Printer JobSet - get NV Image Index.
        protected int GetNVImageIndex(int iBMPNumber)
        {
            // -1 stands for NVRAM unused or number not found, the same cases in which
            // CheckNVBMPImageNumber returns false.
            if (this.m_bXmlUsedNVRAM == false)
            {
                return -1;
            }

            if (this.m_aiXMLRelationKeycodeBitmapNumber == null ||
                this.m_aiXMLRelationKeycodeBitmapNumber.Length == 0)
            {
                return -1;
            }

            for (int i = 0;
                    i < this.m_aiXMLRelationKeycodeBitmapNumber.Length;
                    i += 5)
            {
                if (this.m_aiXMLRelationKeycodeBitmapNumber[i]
                                == iBMPNumber)
                {
                    // The result is the array index of the record's first element, not a record
                    // number: a match in the second record returns 5.
                    return i;
                }
            }
            return -1;
        }

        // Printer property - get Cap RecRuled line.
        public override LineDirection CapRecRuledLine
        {
            get
            {
                this.CheckOpen();
                // The receipt capability is read at station index 0.
                return (LineDirection)this.GetCapRuledLine(0);
            }
        }

        // Printer property - get Cap SlpRuled line.
        public override LineDirection CapSlpRuledLine
        {
            get
            {
                this.CheckOpen();
                // The slip capability is read at whatever index the current slip selection holds.
                int iLineIndex = this.m_objProperties.GetSlipSelection();

                return (LineDirection)this.GetCapRuledLine(iLineIndex);
            }
        }

        // Printer property - get ruled line capability of a station.
        protected virtual int GetCapRuledLine(int iStationIndex)
        {
            return this.m_objProperties.GetCapStnRuledLine(
                                    iStationIndex);
        }

        // Printer Command - DrawRuledLine.
        public override void DrawRuledLine(PrinterStation Station,
                                            string strPositionList,
                                            LineDirection iLineDirection,
                                            int iLineWidth,
                                            LineStyle iLineStyle,
                                            int iLineColor)

        {
            // Convert for assert.
            int iParameterStation = (int)Station;

            // ***** Pre-processing *****//
            //  Open, claim
            this.CheckOpenClaimEnable();

            // Every call ends in an exception: the journal station is rejected with 1004, and any
            // other station that passes the open, claim, enable and station checks is reported as
            // unsupported with 1003.
            this.GetStationIndex(iParameterStation);

            // Station == journal
            if (iParameterStation == (int)PrinterStation.Journal)
            {
                // Raise exeption as 
                //    "Illegal Parameter (station)"
                throw new PosControlException("\"station\" parameter is illegal.",
                                    ErrorCode.Illegal,
                                    1004);
            }

            // ***** Pre-processing End *****//
            throw new PosControlException("There is no function.",
                                ErrorCode.Illegal,
                                1003);
        }

        // Printer properity - hook for derived services; does nothing here.
        public virtual void SetPropertyFileValueOpenMethod()
        {
        }
    }
}
