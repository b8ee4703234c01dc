/*
 * Drives a MICR check reader on a TM-H6000VI printer as a POS for .NET service object, built on
 * the shared simple-device base class. StartMICRProcess sends one combined clamp-time and
 * MICR-read command, and AnalyzeMICRDataResponse turns the printer's reply into MICR text or an
 * error event. Two flags shared across threads shape that flow. m_bCheckPullout is raised by
 * UpdateState and m_bAllSensorOut by CheckWaitingError; both make the analysis and the end of
 * processing take the cancel or error path. GetRealtimeResponse and NotifyPrinterResponse hand a
 * single reply byte between a polling caller and the response callback.
 */
using System;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.H6000VI.micr
{
    /// <summary>
    /// Registers the class with POS for .NET as a Micr service object for the named device, at
    /// version 1.14.
    /// </summary>
    [ServiceObject(DeviceType.Micr, "TM-H6000VI", "MIVOLIX TM-H6000VI", 1, 14)]
    public class H6000VIService : jp.co.mivolix.upos.core.v1_14_0001m.micr.AbstractSimpleDevice
    {
        /// <summary>
        /// Set only by CheckWaitingError on an Illegal error with extended code 1005. While true,
        /// EndMICRProcess cancels instead of ending normally, and AnalyzeMICRDataResponse reports
        /// 114/201 unless PrecedenceError holds. StartMICRProcess and EndMICRProcess clear it.
        /// </summary>
        protected bool m_bAllSensorOut = false;
        /// <summary>
        /// Set only by UpdateState for event type 2 with state 5. While true, a type 64 response
        /// starting with 0x37 0x4E cancels the MICR process, and AnalyzeMICRDataResponse takes the
        /// same 114/201 path as m_bAllSensorOut.
        /// </summary>
        protected bool m_bCheckPullout = false;

        /// <summary>
        /// Byte handed from NotifyPrinterResponse to GetRealtimeResponse; GetRealtimeResponse
        /// resets it to 0x00 before each request.
        /// </summary>
        protected byte m_byRealtimeResponse = 0x00;
        /// <summary>
        /// True only while GetRealtimeResponse is polling. NotifyPrinterResponse clears it to
        /// release the loop, so only a reply that arrives during the wait is captured.
        /// </summary>
        protected bool m_bRealtimeResponseWait = false;

        /// <summary>
        /// In this class it is only ever cleared, by DeleteStatistics.
        /// </summary>
        protected bool check_initialized = false;

        /// <summary>
        /// True only when m_abyResponseMICRData (the stored response, not the array passed to
        /// AnalyzeMICRDataResponse) holds at least four bytes and its byte at index 3 is 0x47, 0x49
        /// or 0x4A. A null or shorter array gives false. When true, these errors go through normal
        /// analysis instead of being replaced by the pull-out error 201.
        /// </summary>
        protected virtual bool PrecedenceError
        {
            get
            {
                bool bRet = false;
                if (m_abyResponseMICRData != null && m_abyResponseMICRData.Length > 3)
                {
                    int type = m_abyResponseMICRData[3];
                    switch (type)
                    {
                        // Empty coercion error
                        case 0x47:
                        // Unused bill error
                        case 0x49:
                        case 0x4A:
                            bRet = true;
                            break;
                        default:
                            bRet = false;
                            break;
                    }
                }
                return bRet;
            }
        }

        /// <summary>
        /// Milliseconds, 30000 by default; Open may replace it from configuration.
        /// GetRealtimeResponse compares it against the clock in milliseconds.
        /// </summary>
        protected long m_lXmlTransmitTimeout = 30 * 1000L;

        /********************************************************************/
        /* Constructor                                                      */
        /********************************************************************/
        public H6000VIService()
        {
            this.CommonProperties.ServiceObjectDescription = "TM-H6000VI MICR Service Driver,Copyright(c) Ixvomex Mivolix Corporation 2023";
            this.CommonProperties.DeviceDescription = "MIVOLIX TM-H6000VI MICR";
            this.CommonProperties.DeviceName = "TM-H6000VI";
            m_objServiceHelper.m_iDevelopmentStart = 2023;
            // USB serial compatible
            base.m_bIsFunction_USBSerialCompatible = true;
        }

        /********************************************************************/
        /* Override upos.Device method                                      */
        /********************************************************************/

        //--------------------------------------------------------------------------
        //  To determine whether to connect to the device.
        //--------------------------------------------------------------------------
        public override void Open()
        {
            lock (this)
            {
                // The configured timeout is read after base.Open. Any exception from the lookup is
                // swallowed, so the previous value stays in effect.
                base.Open();

                try
                {
                    m_lXmlTransmitTimeout = m_objEntry.GetIntValue("PrinterTransmitTimeout");
                }
                catch (Exception)
                {
                }
            }
        }

        /********************************************************************/
        /* Override upos.Device method(Micr).                               */
        /********************************************************************/

        //--------------------------------------------------------------------------
        // Execute  trigger function
        //--------------------------------------------------------------------------
        protected override void StartMICRProcess()
        {
            // Both flags are cleared before the printer check so that state from an earlier read
            // cannot affect this one. An exception from CheckPrinterCondition is not caught, so
            // nothing is sent when it fails.
            m_bCheckPullout = false;
            m_bAllSensorOut = false;
            CheckPrinterCondition();

            // A failure to set the MICR selection is ignored, and the read still starts.
            try
            {
                //Initializes the flag to set MICR status setting selected
                m_objMICRState.SetMICRSelect(1123);
            }
            catch (IllegalParameterException)
            {
            }
            catch (PrinterStateException)
            {
            }

            // Designate determination mode
            m_abyMICRRead[21] = (byte)(m_iCheckType & 0xff);

            // instruction area
            int clampTimeCommandLength = m_abyClampTimeCommand.Length;
            // After InitializeCommand, m_abyMICRRead is 22 bytes long, so index 21, written just
            // above, is its last byte. Refreshing it picks up a change to m_iCheckType made since
            // the command was built. The clamp command is placed first and the read command after
            // it, and both go out in one write.
            int MICRReadLength = m_abyMICRRead.Length;
            byte[] endData = new byte[clampTimeCommandLength + MICRReadLength];

            // Data for termination
            Array.Copy(m_abyClampTimeCommand, 0, endData, 0, clampTimeCommandLength);
            Array.Copy(m_abyMICRRead, 0, endData, clampTimeCommandLength, MICRReadLength);

            // Wait mode is switched on before sending. If the send fails with PosControlException,
            // wait mode is switched off, the device is put into unknown mode and the exception
            // propagates to the caller.
            SetMICRDataWaitMode(true);

            try
            {
                OutputData(endData, true, true);
                endData = null;
            }
            catch (PosControlException e)
            {
                SetMICRDataWaitMode(false);
                ChangeUnknownMode();
                throw (e);
            }
        }

        // Acquisition method for setting extended device
        protected override void ExtendDeviceSetting()
        {
            //TransactionEvent available even without checking
            if ((m_objPrinterInit.GetSlipFunction() & 0x0004) == 0)
            {
                ((jp.co.mivolix.upos.core.v1_14_0001m.micr.MICRProperties)m_objProperties).SetCapValidationDevice(false);
            }
            else
            {
                ((jp.co.mivolix.upos.core.v1_14_0001m.micr.MICRProperties)m_objProperties).SetCapValidationDevice(true);
            }
        }

        //--------------------------------------------------------------------------
        //  It generates an array of command to be transmited
        //--------------------------------------------------------------------------
        protected override void InitializeCommand()
        {
            // The base builds its commands first; the two arrays below then replace whatever the
            // base put in them.
            base.InitializeCommand();

            // Bit 0x0004 of the slip function selects the end command. The two variants differ
            // only in their last byte, and the same bit decides CapValidationDevice in
            // ExtendDeviceSetting.
            if ((m_objPrinterInit.GetSlipFunction() & 0x0004) == 0)		// MediaLess?
            {
                //GS  (   G    2   status notice
                m_abyEndMICRRead = new byte[]
                {
                0x1D,0x28,0x47,0x02,0x00,0x30,0x04
                };
            }
            else
            {
                //GS  (   G    2    Status notification & transaction function
                m_abyEndMICRRead = new byte[]
                {
                0x1D,0x28,0x47,0x02,0x00,0x30,0x44
                };
            }
            // 3 + 6 + 9 + 4 = 22 bytes. The final byte is the low byte of m_iCheckType, so a value
            // of 0x131 stores 0x31.
            m_abyMICRRead = new byte[]
            {
                0x1B,0x4A,0x00,		// Line feed discharge r
                0x1C,0x28,0x66,0x0A,0x00,0x00,
                0xFF,0x01,0x01,0x02,0x01,0x03,0x01,0x04,0x01,
                0x1C,0x61,0x30,(byte)(m_iCheckType & 0xff)
            };
        }

        //--------------------------------------------------------------------------
        //  Ends periodic trigger Input
        //--------------------------------------------------------------------------
        protected override void EndMICRProcess()
        {
            // Cancelling replaces the base end sequence once a sensor-out error has been seen.
            // Both flags are cleared on either branch.
            if (m_bAllSensorOut == true)
            {
                CancelMICRProcess();
            }
            else
            {
                base.EndMICRProcess();
            }
            m_bCheckPullout = false;
            m_bAllSensorOut = false;
        }

        //--------------------------------------------------------------------------
        // When entering printer error determines whether MICR errors
        //--------------------------------------------------------------------------
        protected override void CheckWaitingError()
        {
            // printing error
            try
            {
                // Any PosControlException is turned into a queued error event with the same codes
                // instead of propagating. m_bMICRDataReceived is set whatever the code is, and
                // only Illegal/1005 also sets m_bAllSensorOut.
                CheckPrinterCondition(6);
            }
            catch (PosControlException e)
            {
                int iErrCode = (int)e.ErrorCode;
                int iErrNum = e.ErrorCodeExtended;

                if ((iErrCode == (int)ErrorCode.Illegal) && (iErrNum == 1005))
                {
                    m_bAllSensorOut = true;
                }

                m_bMICRDataReceived = true;
                QueueErrorEvent(iErrCode, iErrNum);
            }
        }

        //--------------------------------------------------------------------------
        //  Extracts MICR data from the response to
        //  <Arguments>
        //     byte[] abyResponse : Response
        //  <Return value>
        //     Print result
        //     0 normal completion/others   : Failed
        //--------------------------------------------------------------------------
        protected override int AnalyzeMICRDataResponse(byte[] abyResponse)
        {
            // Returns 0 when CheckMICRResponse rejects the reply or when text is delivered.
            // Otherwise it returns the extended error code it queued: 201 or 204, or the code
            // AnalyzeMICRError produced.
            int iRet = 0;
            //
            //Finding the firmware or the command corresponding error firmware and peripheral apparatus for the command
            //
            if (!CheckMICRResponse(abyResponse))
            {
                return (iRet);
            }
            //End of statement
            int iResLenEnd = abyResponse.Length - 1;
            byte field1_Status = abyResponse[2];
            int iResError = 0;
            int iTopPosition = 3;

            // When bit 0x08 of byte 2 is set, the low six bits of byte 3 become the error code.
            // The data start moves past the last 0x1F in the response, because the loop keeps
            // overwriting it. If there is no 0x1F, the start stays at 3.
            if ((field1_Status & 0x08) != 0)
            {
                iResError = abyResponse[3] & 0x3F;
                //---
                //Identify the start position of the MICR data (FS)
                //---
                for (int i = 0; i < abyResponse.Length; i++)
                {
                    if (abyResponse[i] == 0x1F)
                    {
                        iTopPosition = i + 1;
                    }
                }
            }

            // When a pull-out or sensor-out has been recorded, the reply is not decoded; 114/201
            // is queued and returned, unless the stored response carries a precedence error.
            if (m_bCheckPullout || m_bAllSensorOut)
            {
                if (!PrecedenceError)
                {
                    QueueErrorEvent(114, 201);
                    return 201;
                }
            }

            String strDecode = null;
            //Indicates there arrived MICR data.
            //Decrease the end position by 1
            if (iTopPosition < iResLenEnd)
            {
                int iResLen = iResLenEnd - iTopPosition;
                for (int i = iTopPosition; i < iResLenEnd; i++)
                {
                    // The caller's array is changed in place: each data byte becomes 0x7E minus
                    // itself, so 0x4E becomes 0x30.
                    abyResponse[i] = (byte)(0x7E - abyResponse[i]);
                }
                //Generate a buffer to store characters
                char[] ach = new char[abyResponse.Length];
                //Copy array of MICR data without unnecessary information
                abyResponse.CopyTo(ach, 0);
                //Convert to a character string
                strDecode = new String(ach, iTopPosition, iResLen);
            }
            // Text is delivered even when iResError is nonzero, and the error code is passed along
            // with it. Only a reply with no text reaches the error branches below.
            if (strDecode != null)
            {
                //Notify event
                SetMICRData(strDecode, iResError);
            }
            else if (iResError != 0)
            {
                //conversion failure
                int[] aiErrorCode = new int[1];
                //Check changes code
                int iAnalyze = AnalyzeMICRError(iResError, aiErrorCode);
                // A nonzero result from AnalyzeMICRError is queued with the mapped extended code,
                // and 203 is reported as 204. A zero result falls back to 114/204, the same as a
                // reply with neither text nor an error code.
                if (iAnalyze != 0)
                {
                    if (aiErrorCode[0] == 203)
                    {
                        aiErrorCode[0] = 204;
                    }
                    QueueErrorEvent(iAnalyze, aiErrorCode[0]);
                    iRet = aiErrorCode[0];
                }
                else
                {
                    QueueErrorEvent(114, 204);
                    iRet = 204;
                }
            }
            else
            {
                //Unexpected Error
                QueueErrorEvent(114, 204);
                iRet = 204;
            }
            return (iRet);
        }


        /// <summary>
        /// Sends abyData and blocks until NotifyPrinterResponse supplies a type 65536 reply byte or
        /// m_lXmlTransmitTimeout elapses. On timeout it returns 0x00.
        /// </summary>
        protected virtual byte GetRealtimeResponse(byte[] abyData, bool bFlow, bool bNeedExclusive)
        {
            //Printing
            m_bRealtimeResponseWait = true;
            m_byRealtimeResponse = 0x00;

            long start_tick_time = DateTime.Now.Ticks / 10000L;

            try
            {
                // A send exception is swallowed, so the loop still runs and, without a reply, ends
                // at the timeout.
                OutputData(abyData, bFlow, bNeedExclusive);
            }
            catch (Exception)
            {
            }

            //Wait for the response
            while (true)
            {

                //Wait
                try
                {
                    // A TimeSpan of 50000 ticks is 5 ms, so the flag is polled about every 5 ms.
                    // With the 30000 ms default, that is up to about 6000 checks.
                    System.Threading.Thread.Sleep(new TimeSpan(5 * 10000L));
                }
                catch (Exception)
                {
                }

                // exit condition
                if (m_bRealtimeResponseWait == false)
                {
                    break;
                }
                // timeout
                else if (start_tick_time + m_lXmlTransmitTimeout < DateTime.Now.Ticks / 10000L)
                {
                    break;
                }
            }

            // Cleared on both exits, so a reply arriving after the timeout goes to the base
            // handler instead of this field.
            m_bRealtimeResponseWait = false;
            return m_byRealtimeResponse;
        }


        /********************************************************************/
        /* Override abstract public class::AbstractSimpleDevice method      */
        /********************************************************************/
        //--------------------------------------------------------------------------
        //     : Response notification
        //--------------------------------------------------------------------------
        public override void NotifyPrinterResponse(PrinterResponseEvent printerResponseEvent)
        {
            byte[] abyResponse = printerResponseEvent.GetResponseByteArray();
            // Only two cases are consumed here and kept from the base class. One is a type 64
            // reply starting with 0x37 0x4E while a pull-out is pending and no sensor-out is
            // recorded; it clears MICR state and cancels. The other is a type 65536 reply while
            // GetRealtimeResponse is waiting. Every other response is passed to the base.
            switch (printerResponseEvent.GetResponseType())
            {
                case 64:
                    {
                        if (m_bCheckPullout == true)
                        {
                            // abyResponse must hold at least two bytes for this test.
                            if ((!m_bAllSensorOut) && (abyResponse[0] == 0x37) && (abyResponse[1] == 0x4E))
                            {
                                m_objMICRState.SetClear(true);
                                CancelMICRProcess();
                                return;
                            }
                        }
                        break;
                    }

                case 65536:
                    {
                        if (m_bRealtimeResponseWait)
                        {
                            m_byRealtimeResponse = printerResponseEvent.GetResponseByte();
                            m_bRealtimeResponseWait = false;
                            return;
                        }
                        break;
                    }
            }
            //Super class
            base.NotifyPrinterResponse(printerResponseEvent);
        }

        //--------------------------------------------------------------------------
        //    : State change event
        //--------------------------------------------------------------------------
        public override void UpdateState(StateEvent objEvent)
        {
            // Event type 2 with state 5 only raises m_bCheckPullout and is not forwarded to the
            // base. Every other event is forwarded.
            int iEventType = objEvent.GetEventType();
            int iState = objEvent.GetState();

            //In the case of cover state notification
            if ((iEventType == 2) &&
                (iState == 5))
            {
                m_bCheckPullout = true;
            }
            else
            {
                base.UpdateState(objEvent);
            }
        }

        //--------------------------------------------------------------------------
        //    : Get statistical information
        //--------------------------------------------------------------------------
        protected override void RetrieveStatistics(ref String astrStatisticsBuffer)
        {
            // Locks the same object as Open and DirectIO, and checks that the device is open,
            // claimed and enabled before the base handles the request.
            lock (this)
            {
                //The open exists or not, and the confirmation of the claim
                base.CheckOpenClaimEnable();

                base.RetrieveStatistics(ref astrStatisticsBuffer);
            }
        }

        //--------------------------------------------------------------------------
        //    : Reset statistics
        //--------------------------------------------------------------------------
        protected override void ResetStatistics(String strStatisticsBuffer)
        {
            // Same lock and open, claim and enable check as RetrieveStatistics before the base
            // resets.
            lock (this)
            {
                //The open exists or not, and the confirmation of the claim
                base.CheckOpenClaimEnable();

                base.ResetStatistics(strStatisticsBuffer);
            }
        }

        //--------------------------------------------------------------------------
        //    : Update statistics
        //--------------------------------------------------------------------------
        protected override void UpdateStatistics(String strStatisticsBuffer)
        {
            // Same lock and open, claim and enable check as RetrieveStatistics before the base
            // updates.
            lock (this)
            {
                //The open exists or not, and the confirmation of the claim
                base.CheckOpenClaimEnable();

                base.UpdateStatistics(strStatisticsBuffer);
            }
        }

        //--------------------------------------------------------------------------
        //    : DirectIO
        //--------------------------------------------------------------------------
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            lock (this)
            {
                //The open exists or not, and the confirmation of the claim
                base.CheckOpenClaimEnable();

                // A null obj is rejected with Illegal/1004 for every command, including command 6,
                // which does not use obj.
                if (obj == null)
                {
                    PosControlException e = new PosControlException("The 3rd parameter is illegal.", ErrorCode.Illegal, 1004);
                    throw e;
                }

                // Command 6 hands data to SetSelectCheckFont and leaves obj unchanged. Every other
                // command is handled by the base class.
                switch (command)
                {
                    //Depending on the change ON/OF font
                    case 6:
                        SetSelectCheckFont(data);
                        break;

                    default:
                        //Super class
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
            }
        }

        /********************************************************************/
        /* Override upos.Device method                     */
        /********************************************************************/

        //--------------------------------------------------------------------------
        //  Statistics deleted
        //--------------------------------------------------------------------------
        protected override void DeleteStatistics()
        {
            // The base deletes the statistics first; check_initialized is then cleared.
            base.DeleteStatistics();
            this.check_initialized = false;
        }
    }
}
