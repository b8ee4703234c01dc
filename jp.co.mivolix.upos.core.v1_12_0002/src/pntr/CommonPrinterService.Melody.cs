/*
 * Carries the buzzer and melody playback, slip and barcode settings, NV image lookups, device info
 * file naming and ruled-line support for the POS printer service object. A melody call runs in a
 * fixed order: SoundMeldy checks the melody number against the m_iMelodyParameter table and parses
 * its "count,value" string with MelodyParameterAnalyze. It then builds the command for station 0,
 * sends it synchronously and blocks in WaitMelodyStopEvent until m_bMelodyStop turns true. It ends
 * with one more printer condition check. Errors raised by the printer state layer are turned into
 * PosControlException through m_objUPOSExceptionCreator, so callers only ever see UPOS exceptions.
 */
using System;
using System.Threading;

using Microsoft.PointOfService;

using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
    public abstract partial class CommonPrinterService : Opos.PointOfService.BasicShimServiceObjects.PosPrinterShimBasic,
        jp.co.mivolix.upos.core.v1_12_0002.pntr.io.BaseAccessToService,
        CheckHealthCallback,
        CheckHealthCallbackInteractive,
        jp.co.mivolix.uposcommon.util.BaseConfigProperties,
        jp.co.mivolix.upos.core.v1_12_0002.firm.BaseNotifyFirmProcess,
        jp.co.mivolix.upos.core.v1_12_0002.firm.BaseFirmEventListener,
        Service.jp.co.mivolix.upos.BaseGetConfirmState
    {
        /// <summary>
        /// Open処理未完かDeviceEnabledがなく、エラー状態が残っている場合に例外
        /// </summary>
        protected void CheckInitialized()
        {
            // Nothing is checked unless initialization is incomplete, either in this object or in
            // the port. Even then, the method only throws if a status value has been recorded.
            if (!m_bInitialized || !m_objPort.IsPHInitialized())
            {
                int iLastASB = m_objPrinterInit.GetLastASB();
                int iLastInkASB = m_objPrinterInit.GetLastInkASB();
                // If both recorded status values are zero, the method returns without throwing,
                // even though initialization is incomplete.
                if (iLastASB != 0 || iLastInkASB != 0)
                {
                    // この中でエラー詳細情報を解析し適切な例外になる
                    try
                    {
                        m_objConfirmState.CheckDetailsOfASB(iLastASB, iLastInkASB);
                    }
                    catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException e)
                    {
                        throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                    }

                    // Reached only when CheckDetailsOfASB returns without throwing. A nonzero
                    // status then still ends in a generic Failure.
                    throw new Microsoft.PointOfService.PosControlException("It is not initialized.", ErrorCode.Failure);
                }
            }
        }


        /// <summary>
        ///<para>機能説明</para>
        ///       <para>接続されているポート名を返す。</para>
        ///<para>パラメータ：　なし</para>
        ///<para>復帰値：　接続されているポート名を返す</para>
        ///<para>例外：　なし</para>
        /// </summary>
        /// <returns></returns>
        public virtual string GetConnectedPortName()
        {
            // Only CommControlException from the port is converted into a PosControlException.
            // Other exception types pass through unchanged.
            try
            {
                return this.m_objPort.GetConnectedPortName();
            }
            catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException e)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e);
            }
        }

        /// <summary>
        ///<para>処理内容：</para>
        ///       <para>ブザーを鳴動する</para>
        ///<para>パラメータ：　</para>
        ///       <para>iData 鳴動する時間</para>
        ///<para>復帰値：　なし</para>
        ///<para>例外：　</para>
        /// </summary>
        protected virtual void RingBuzzerWithTime(int iData)
        {

            // Support is checked before the argument, so an unsupported device reports 1003 even
            // when the duration is negative.
            if
            (!this.m_bSupportBuzzer)
            {
                throw new Microsoft.PointOfService.PosControlException
                (
                    "Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1003
                );
            }

            if (iData < 0)
            {
                throw new Microsoft.PointOfService.PosControlException
                (
                    "The 2nd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1004
                );
            }

            // The duration is capped at 510 and then halved, so the result always fits in a byte.
            // Example: 300 becomes 150, and 900 becomes 510 and then 255. An odd value loses its
            // last unit, so 301 also becomes 150.
            int iOnTime = iData;
            if (iOnTime > 510)
            {
                iOnTime = 510;
            }
            iOnTime = iOnTime / 2;
            byte[] Command = new byte[] { 0x1B, 0x70, 0x01, 0x00, 0x00 };

            // Bytes 3 and 4 of the command both receive the halved value.
            Command[3] = (byte)iOnTime;
            Command[4] = (byte)iOnTime;

            try
            {
                // The buzzer flag is raised before sending, and the finally block lowers it on
                // every path, including a failed send.
                this.m_objConfirmState.SetBuzzer(true);
                SendOutputCommand(m_objPrinterSetting.GetStation(), Command, 2, true, false);
                // The thread blocks for twice the halved value in milliseconds. For a request of
                // 300, that is 300 ms.
                System.Threading.Thread.Sleep(iOnTime * 2);
            }
            catch (Exception e)
            {
                throw e; //BUZZERが取れないのはNG
            }
            finally
            {
                this.m_objConfirmState.SetBuzzer(false);
            }
        }

        /// <summary>
        ///<para>処理内容：</para>
        ///       <para>印字できるデバイスの用紙種別をデフォルトの用紙位置に設定する</para>
        /// <para>用紙位置 0、2、1 の順番で判定を行う</para>
        /// <para>設定できる用紙位置が見つからない場合は 0 に設定する</para>
        ///<para>パラメータ：　なし</para>
        ///<para>復帰値：　なし</para>
        ///<para>例外：　なし</para>
        /// </summary>
        protected virtual void ResetDefaultStation()
        {

            if (GetCapPresent(0))
            {
                m_iLastSelectStation = 0;
                return;
            }

            if (GetCapPresent(2))
            {
                m_iLastSelectStation = 2;
                return;
            }

            if (GetCapPresent(1))
            {
                m_iLastSelectStation = 1;
                return;
            }

            // なんか指定してたほうがいいな
            m_iLastSelectStation = 0;
        }

        /// <summary>
        /// <para>機能説明</para>
        /// <para>サウンド再生する</para>
        /// <para>パラメータ　int　iData　Melody名</para>
        /// <para>パラメータ　object　obj</para>
        /// <para>復帰値　　なし</para>
        /// <para>例外　　　E_BADARG</para>
        /// <para>
        /// </para>
        /// </summary>
        /// <param name="iData"></param>
        /// <param name="obj"></param>
        protected void SoundMeldy(int iData, object obj)
        {
            // The melody number must match column 0 of some row in m_iMelodyParameter. Column 1 of
            // that row is the melody number passed to the command builder, and column 2 is the
            // per-repetition time used for the timeout.
            int iIndex = iData;

            // A null table means the device has no melody support, so the call fails with 1003
            // before any argument is checked.
            if (m_iMelodyParameter == null)
            {
                throw new Microsoft.PointOfService.PosControlException("Function is not supported.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1003
                    );
            }

            // This first pass only checks that the number exists. It throws 1004 when the last row
            // is reached without a match.
            for (int i = 0; i < m_iMelodyParameter.Length; i++)
            {
                if (m_iMelodyParameter[i][0] == iIndex)
                {
                    break;
                }
                if (i == (m_iMelodyParameter.Length - 1))
                {
                    throw new Microsoft.PointOfService.PosControlException("The 2nd parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal,
                        1004
                    );
                }
            }

            // A null obj also fails this type test, so MelodyParameterAnalyze always receives a
            // non-null string.
            if (!(obj is string))
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1004
                    );
            }

            // Station 0 is used for both the command setter and the printer setting, whatever
            // station is currently selected.
            int iStationIndex = 0; //固定値

            string strParam = (string)obj;

            byte[] abyData = new byte[0];
            int[] iParam = new int[2];
            long lTimeout = 0;
            int iBMPMelodyNumber = 0;

            //Melody詳細設定格納
            iParam = MelodyParameterAnalyze(strParam);

            // The second pass finds the same matching row again and reads its melody number and
            // per-repetition time.
            for (int i = 0; i < m_iMelodyParameter.Length; i++)
            {
                if (m_iMelodyParameter[i][0] == iIndex)
                {
                    iBMPMelodyNumber = m_iMelodyParameter[i][1];

                    //Timeout時間の設定
                    lTimeout = m_iMelodyParameter[i][2] * iParam[0];//BMP内容にmelodysペア×５０ミリで一回鳴るので
                    // The timeout gets a 10% margin, but never less than 1000 ms. Example: a
                    // per-repetition time of 500 with 3 repetitions gives 1500; 10% is 150, which
                    // is raised to 1000, so the timeout is 2500 ms. With 20000 ms, 10% is 2000, so
                    // the timeout is 22000 ms.
                    long temp = lTimeout / 10; //10%の誤差を計算
                    if (temp < 1000) temp = 1000;
                    lTimeout += temp;

                    break;
                }
            }


            //サウンド再生コマンドの取得
            abyData = m_aobjCommandSetter[iStationIndex].GetSoundMelodyCommand(iBMPMelodyNumber, iParam[0], iParam[1]);

            //非同期モードでは実行しない
            bool blAsyncMode = m_objProperties.GetAsyncMode();
            // Async mode is rejected with 1005 after the command is built but before anything is
            // sent, so a rejected call has no effect on the printer.
            if (blAsyncMode == true)
            {
                throw new Microsoft.PointOfService.PosControlException("Under asynchronous output.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1005
                    );
            }

            // The output carries the station's current setting together with a clone of it. Any
            // changes made while this data is processed therefore go to the copy.
            jp.co.mivolix.upos.core.v1_12_0002.pntr.io.OutputDataStruct objOD = new jp.co.mivolix.upos.core.v1_12_0002.pntr.io.OutputDataStruct();
            jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting PrinterSetting = m_objPrinterSetting.GetPrinterSetting(iStationIndex);
            jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting MelodyTempPrinterSetting = (jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting)PrinterSetting.Clone();

            objOD.SetDataInformation(
                                      abyData,
                                      PrinterSetting,
                                      MelodyTempPrinterSetting,
                                      true);

            //送信
            m_bMelodyStop = false;
            // m_bMelodyStop is cleared just before sending. A true value left over from an earlier
            // melody therefore cannot end the following wait at once.
            SendOutputData(
                            objOD,
                            0x01,
                            false,
                            true,
                            false
                        );

            //終了を待つ
            WaitMelodyStopEvent(lTimeout);


            // WaitMelodyStopEvent swallows condition errors during its final polling. This check
            // reports them to the caller.
            try
            {
                m_objConfirmState.ConfirmCondition(-1);
            }
            catch (IllegalParameterException ipe)
            {
                // An IllegalParameterException here is rethrown with the raw error code -1 rather
                // than a named ErrorCode value.
                throw new Microsoft.PointOfService.PosControlException("checkDeviceCondition", (Microsoft.PointOfService.ErrorCode)(-1), ipe);
            }
            catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException e)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
            }
        }

        /// <summary>
        /// SoundMelodyの際に　サウンド番号、音階_数の解析を行う
        /// </summary>
        /// <param name="strParam"></param>
        /// <returns></returns>
        protected int[] MelodyParameterAnalyze(string strParam)
        {
            // Returns two values: the repeat count (1 to 255) and a value from 100 to 60000
            // rounded down to a multiple of 100. Every failure is reported as 1004 on the 3rd
            // parameter.
            string[] strArray;
            int[] iParam;

            //,（区切り文字）で２つに分かれていなければNG
            strArray = strParam.Split(',');
            // The string must contain exactly one comma. "3" and "3,100,5" are both rejected here,
            // and so is an empty string, because it splits into one element.
            if (strArray.Length != 2)
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1004
                    );
            }

            // After the check above, this two-part split gives the same two pieces as the first
            // split.
            strArray = strParam.Split(new Char[] { ',' }, 2);

            iParam = new int[strArray.Length];

            for (int i = 0; i < iParam.Length; i++)
            {
                try
                {
                    // Each piece goes through int.Parse. Leading or trailing spaces are accepted,
                    // but an empty piece or non-numeric text is wrapped into 1004 with the parse
                    // error as inner exception.
                    iParam[i] = int.Parse(strArray[i]);
                }
                catch (Exception e)
                {
                    throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                        Microsoft.PointOfService.ErrorCode.Illegal, 1004,
                        e);
                }
            }

            // The repeat count is also used as a multiplier in SoundMeldy's timeout, so its range
            // bounds that timeout.
            if (iParam[0] < 1 || iParam[0] > 255)
            {

                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1004
                    );
            }

            if (iParam[1] < 100 || iParam[1] > 60000)
            {
                throw new Microsoft.PointOfService.PosControlException("The 3rd parameter is illegal.",
                    Microsoft.PointOfService.ErrorCode.Illegal,
                    1004
                    );
            }
            else
            {
                // The value is truncated, not rounded: "3,1250" becomes {3, 1200}, and "3,199"
                // becomes {3, 100}.
                if (iParam[1] % 100 != 0)
                {
                    iParam[1] = iParam[1] - iParam[1] % 100;
                }
            }

            return iParam;
        }


        /// <summary>
        ///<para>機能説明</para>
        ///       <para>メロディの演奏終了を待つ</para>
        ///<para>パラメータ：　</para>
        ///       <para>lTimeout タイムアウト時間</para>
        ///<para>復帰値：　なし</para>
        ///<para>例外　：</para>
        ///       <para>E_TIMEOUT</para>
        /// </summary>
        /// <param name="lTimeout"></param>
        protected virtual void WaitMelodyStopEvent(long lTimeout)
        {
            // Phase one polls until m_bMelodyStop is true, checking a wall-clock deadline in
            // milliseconds and the offline state on each pass. Phase two then waits briefly for
            // the printer condition to settle.
            System.DateTime objDateTimeNow = DateTime.Now;

            long iTimeStart = objDateTimeNow.Ticks / TimeSpan.TicksPerMillisecond;
            object objMelodyWait = new object();
            lock (objMelodyWait)
            {
                while (!m_bMelodyStop)
                {
                    // A timeout of 0 throws on the first pass unless the flag is already true. The
                    // deadline is measured from when the method is entered.
                    if (iTimeStart + lTimeout <= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond))
                    {
                        throw new Microsoft.PointOfService.PosControlException("Could not complete processing within the specified period.",
                            Microsoft.PointOfService.ErrorCode.Failure, 1007);
                    }

                    //プリンタ状態取得 メソッド内部処理の成否は問わない
                    Microsoft.PointOfService.PosControlException objETemp = null;
                    try
                    {
                        // Only error codes 2002 and 5010 stop the wait. Any other
                        // PrinterStateException is ignored and polling goes on.
                        this.m_objConfirmState.ConfirmOffline();
                    }
                    catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException pse)
                    {
                        // Code 2002 is converted with the flag set to true and rethrown.
                        if (pse.GetErrorCode() == 2002)
                        {
                            objETemp = m_objUPOSExceptionCreator.CreatePosControlException(pse, true);
                            throw objETemp;
                        }
                        else if (pse.GetErrorCode() == 5010)
                        {
                            // Code 5010 is reported as a Failure with extended code 5009 and a
                            // power-restored message, not as the original error.
                            objETemp = m_objUPOSExceptionCreator.CreatePosControlException((int)ErrorCode.Failure, 5009, "The printer power was restored.", null);
                            throw objETemp;
                        }
                    }

                    //0.05秒待つ
                    try
                    {
                        // Nothing else has access to this local lock object, so each call waits
                        // for the full 50 ms timeout before the flag is read again.
                        System.Threading.Monitor.Wait(objMelodyWait, new System.TimeSpan(500000L));
                    }
                    catch (System.Exception e)
                    {
                    }
                }
            }


            // Phase two polls every 50 ms for up to 5,000,000 ticks (0.5 s). It never throws; it
            // only gives the printer state time to settle before the caller's own condition check.
            objDateTimeNow = DateTime.Now;
            //プリンタ状態、待ち時間の確認
            long iStartTime = objDateTimeNow.Ticks;
            long iElapsedTime = 0;      // 経過時間
            do
            {
                try
                {
                    // A clean condition or an IllegalParameterException ends polling at once.
                    m_objConfirmState.ConfirmCondition(-1);
                    break;
                }
                catch (IllegalParameterException e)
                {
                    break;
                }
                catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.state.PrinterStateException e)
                {
                    // エラー状態を確認した場合は待ち時間
                    // に関係なくここに抜ける
                    if (e.GetErrorCode() != 0 && e.GetErrorCode() != 2004)
                    {
                        break;
                    }
                }

                // 再度状態確認を行うループの間の wait
                System.Threading.Thread.Sleep(50);

                // 経過時間の更新
                iElapsedTime = DateTime.Now.Ticks - iStartTime;

                // 経過時間が0以上かつ0.5秒を超えていない場合はループ継続
            } while ((iElapsedTime >= 0L) && (iElapsedTime <= 5000000L));
        }

        /// <summary>
        /// <para>Device Information Manager 用 Device Nameを取得する</para>
        /// <para>RETURN　string　デバイス名</para>
        /// </summary>
        /// <returns></returns>
        protected virtual string GetDeviceInfoFileName()
        {
            // Builds the device info file name from m_strPhysicalDeviceName, a suffix chosen by a
            // setting value, and ".txt".
            int deviceSettingDefault = 1;

            // A setting value read from m_objPrinterInit takes precedence. The XML value is used
            // only when that object is null.
            if (m_objPrinterInit != null)
            {
                deviceSettingDefault = (int)(m_objPrinterInit.GetDeviceSetting(2));
            }
            else
            {
                // XML values 0 to 4 map to 1, 2, 8, 4 and 16. Any other value falls back to 1.
                switch (m_iXmlTwoByteCharacter)
                {
                    case 0:
                        deviceSettingDefault = 1;
                        break;
                    case 1:
                        deviceSettingDefault = 2;
                        break;
                    case 2:
                        deviceSettingDefault = 8;
                        break;
                    case 3:
                        deviceSettingDefault = 4;
                        break;
                    case 4:
                        deviceSettingDefault = 16;
                        break;
                    default:
                        deviceSettingDefault = 1;
                        break;
                }
            }

            string strDeviceName;

            strDeviceName = m_strPhysicalDeviceName;
            // Example: XML value 3 maps to 4, giving m_strPhysicalDeviceName + "_tc.txt". Both 8
            // and 16 give "_sc", and any unlisted value, such as 3 read from m_objPrinterInit,
            // gives "_ank".
            switch (deviceSettingDefault)
            {
                case 1:
                    strDeviceName = strDeviceName + "_ank";
                    break;
                case 2:
                    strDeviceName = strDeviceName + "_jpn";
                    break;
                case 4:
                    strDeviceName = strDeviceName + "_tc";
                    break;
                case 16:
                case 8:
                    strDeviceName = strDeviceName + "_sc";
                    break;
                default:
                    strDeviceName = strDeviceName + "_ank";
                    break;
            }
            strDeviceName = strDeviceName + ".txt";
            return strDeviceName;
        }

        /// <summary>
        /// <para>機能説明</para>
        /// <para>スリップ縦印字のフォントタイプを設定する</para>
        /// <para>PARAMS　int　iFontType　フォント形式</para>
        /// <para>RETURN　なし</para>
        /// <para>PosControlException</para>
        /// <para>値が不正な場合に発生する例外</para>
        /// </summary>
        /// <param name="iFontType"></param>
        protected void SetSlipRotateFontType(int iFontType)
        {
            // The call is rejected while a rotation job exists at index 1 of m_aobjRotatePrint,
            // because the character width would change partway through that job.
            if (!m_bIsSlipRotateFontType)
            {
                throw new Microsoft.PointOfService.PosControlException(
                    "Function is not supported.", ErrorCode.Illegal, 1003);
            }

            if (m_aobjRotatePrint[1] != null)
            {
                throw new Microsoft.PointOfService.PosControlException(
                    "Under rotation printing.", ErrorCode.Illegal, 1005);
            }

            int iStation = 1; //固定値

            // Station 1 is the default, but the printer setting's slip selection replaces it
            // unless that selection is -1.
            if (m_objPrinterSetting.GetSlipSelection() != -1)
            {
                iStation = m_objPrinterSetting.GetSlipSelection();
            }

            // Font type 0 sets a character width of 6 and type 1 sets 9. Any other value throws
            // before the width or m_iSlipRotateFontType is changed, so a rejected call leaves both
            // as they were.
            if (iFontType == 0)
            {
                m_aobjStationSetting[iStation].SetCurrentCharWidth(6);
            }
            else if (iFontType == 1)
            {
                m_aobjStationSetting[iStation].SetCurrentCharWidth(9);
            }
            else
            {
                throw new Microsoft.PointOfService.PosControlException(
                    "The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            //プロパティ値の設定
            m_iSlipRotateFontType = iFontType;
            //文字数を取得し直す
            UpdateSidewaysMaxChars(iStation);
        }

        /// <summary>
        /// バーコードSymbology属性を設定する
        /// </summary>
        /// <param name="iSymbology">バーコードSymbology属性</param>
        public void SetBarCodeSymbology(int iSymbology)
        {
            // The value is stored without any range check. GetBarCodeType is what turns a
            // symbology into a type.
            this.m_iBarCodeSymbology = iSymbology;
        }

        /// <summary>
        /// <para>機能説明</para>
        /// <para>バーコードタイプを取得する</para>
        /// <para>PARAMS int iSymbology バーコードシンボルロジー</para>
        /// <para>RETURN　int</para>
        /// </summary>
        /// <param name="iSymbology"></param>
        /// <returns></returns>
        protected int GetBarCodeType(int iSymbology)
        {
            // バーコードデータ制限
            int iBarCodeType = 0;

            // The upper 16 bits are tested first. Any value whose upper half equals 201 returns 4,
            // whatever its lower bits are. Negative values can never match here.
            if ((iSymbology >> 16) == 201)
            {
                iBarCodeType = 4;
                return iBarCodeType;
            }

            // Type 1 covers 101–120, 123, 131, 132, 506 and 507. Type 2 covers 201–206, 501–505
            // and 508–510. Every other symbology returns 99.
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
                    iBarCodeType = 1;
                    break;

                case 123:
                    iBarCodeType = 1;
                    break;

                case 201:
                    iBarCodeType = 2;
                    break;

                case 202:
                case 501:
                case 502:
                case 503:
                    iBarCodeType = 2;
                    break;

                case 204:
                case 205:
                case 504:
                case 505:
                    iBarCodeType = 2;
                    break;

                case 131:
                case 132:
                case 506:
                case 507:
                    iBarCodeType = 1;
                    break;

                case 508:
                case 509:
                case 510:
                    iBarCodeType = 2;
                    break;

                case 203:
                case 206:
                    iBarCodeType = 2;
                    break;

                default:
                    iBarCodeType = 99;
                    break;
            }
            return iBarCodeType;
        }

        /// <summary>
        /// <para>機能説明</para>
        /// <para>エラーフラグを解除する</para>
        /// </summary>
        public virtual void CancelError()
        {
            // Only raises m_bClearError. Nothing here lowers it again.
            this.m_bClearError = true;
        }

        /// <summary>
        /// <para>機能説明</para>
        /// <para>用紙引き取りモードを設定する(OPOS REQUEST)</para>
        /// <para>PARAMS　int iType　用紙引き取りモード</para>
        /// <para>RETURN　なし</para>
        /// <para>例外　PosControlException</para>
        /// </summary>
        /// <param name="iType"></param>
        protected virtual void SelectSlipPaperType(int iType)
        {
            // Support is checked first and the print side second, so an unsupported device always
            // reports 1003 whatever its state.
            if (!m_bSelectSlipPaperFunc)
            {
                throw new Microsoft.PointOfService.PosControlException(
                    "Function is not supported.",
                    ErrorCode.Illegal,
                    1003
                    );
            }

            // Any print side other than 0 rejects the call with 1005 before the type is checked.
            if (m_objProperties.GetSlpPrintSide() != 0)
            {
                throw new Microsoft.PointOfService.PosControlException(
                    "The printer state is illegal.",
                    ErrorCode.Illegal,
                    1005
                    );
            }

            int iUsage = iType;
            // Only types 1 and 2 are stored. Anything else throws 1004 and leaves m_iSlipPaperType
            // unchanged.
            switch (iUsage)
            {
                case 1:
                case 2:
                    m_iSlipPaperType = iType;
                    break;
                default:                       /* 異常値               */
                    throw new Microsoft.PointOfService.PosControlException(
                    "The 2nd parameter is illegal.",
                    ErrorCode.Illegal,
                    1004);
            }
        }

        /// <summary>
        ///<para>処理内容：</para>
        ///       <para>NVメモリで使用しているキーコードの場合はtrueを返す</para>
        ///<para>パラメータ：　</para>
        ///       <para>int iBMPNumber キーコード</para>
        ///<para>復帰値：　NVメモリで使用している場合 true</para>
        ///<para>例外：　なし</para>
        /// </summary>
        protected virtual bool CheckNVBMPImageNumber(int iBMPNumber)
        {

            // m_aiXMLRelationKeycodeBitmapNumber is read as records of five ints, with the key
            // code in the first int of each record.
            if (!m_bXmlUsedNVRAM)
            {
                return false;
            }
            if ((null == m_aiXMLRelationKeycodeBitmapNumber) || (0 == m_aiXMLRelationKeycodeBitmapNumber.Length))
            {
                return false;
            }


            // Only indices 0, 5, 10 and so on are compared. With 10 elements, only indices 0 and 5
            // are tested against the key code.
            for (int iIndex = 0; iIndex < m_aiXMLRelationKeycodeBitmapNumber.Length; iIndex += 5)
            {
                if (m_aiXMLRelationKeycodeBitmapNumber[iIndex] == iBMPNumber)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        ///<para>機能説明</para>
        ///       <para>NVメモリで使用しているイメージインデックスを返す。</para>
        ///<para>パラメータ：　int iBMPNumber キーコード</para>
        ///<para>復帰値：　インデックス、見つからない場合は -1</para>
        ///<para>例外：　なし</para>
        /// </summary>
        protected int GetNVImageIndex(int iBMPNumber)
        {
            if (!m_bXmlUsedNVRAM)
            {
                return -1;
            }
            if ((null == m_aiXMLRelationKeycodeBitmapNumber) || (0 == m_aiXMLRelationKeycodeBitmapNumber.Length))
            {
                return -1;
            }


            // Same record scan as CheckNVBMPImageNumber. A caller that gets something other than
            // -1 can read the rest of that record at the returned index plus 1 to 4.
            for (int iIndex = 0; iIndex < m_aiXMLRelationKeycodeBitmapNumber.Length; iIndex += 5)
            {
                if (m_aiXMLRelationKeycodeBitmapNumber[iIndex] == iBMPNumber)
                {
                    // The raw array index is returned, not the record number. A match in the
                    // second record returns 5, not 1.
                    return iIndex;
                }
            }

            return -1;
        }


        #region Propertyメソッド

        /// <summary>
        /// BitmapObject takes the implicit value 1.
        /// </summary>
        public enum ImageDataType
        {
            FileName = 0,
            BitmapObject
        }

        /// <summary>
        /// <para>***プロパティ***</para>
        /// <para>罫線印刷機能をサポートするか</para>
        /// <para>CapRecRuledLine</para>
        /// <para>GET</para>
        /// <para>PosControlException</para>
        /// </summary>
        public virtual int CapRecRuledLine
        {
            get
            {
                // The receipt station is always index 0.
                this.CheckOpen();
                return GetCapRuledLine(0);
            }
        }

        /// <summary>
        /// <para>***プロパティ***</para>
        /// <para>罫線印刷機能をサポートするか</para>
        /// <para>CapSlpRuledLine</para>
        /// <para>GET</para>
        /// <para>PosControlException</para>
        /// </summary>
        public virtual int CapSlpRuledLine
        {
            get
            {
                this.CheckOpen();

                // The slip index comes from the properties object's current slip selection, so the
                // result can change when that selection changes.
                int iStation = m_objProperties.GetSlipSelection();
                return GetCapRuledLine(iStation);
            }
        }

        /// <summary>
        /// <para>***プロパティ***</para>
        /// <para>罫線印刷機能をサポートするか</para>
        /// <para>  機能説明  </para>
        /// <para>CapRecRuledLineとCapSlpRuledLineの共通処理</para>
        /// <para>PARAMS int iStationIndex　サポートを確認する用紙位置</para>
        /// <para>RETURN 罫線印刷のサポート状態</para>
        /// </summary>
        /// <param name="iStationIndex"></param>
        /// <returns></returns>
        protected virtual int GetCapRuledLine(int iStationIndex)
        {
            // Both capability getters call this one method, so a subclass can change the answer
            // for every station by overriding it.
            return m_objProperties.GetCapStnRuledLine(iStationIndex);
        }

        /// <summary>
        /// <para>***プロパティ***</para>
        /// <para>罫線の印刷を制御する(設定)</para>
        /// <para>  機能説明  </para>
        /// <para> PosControlException</para>
        /// <para>パラメータの指定値が範囲外</para>
        /// <para>機能をサポートしていない場合</para>
        /// </summary>
        /// <param name="iStation"></param>
        /// <param name="strPositionList"></param>
        /// <param name="iLineDirection"></param>
        /// <param name="iLineWidth"></param>
        /// <param name="iLineStyle"></param>
        /// <param name="iLineColor"></param>
        public virtual void drawRuledLine(int iStation, string strPositionList, int iLineDirection, int iLineWidth, int iLineStyle, int iLineColor)
        {
            // Every call that gets past the open, claim, enable and station checks ends in an
            // exception. Station 1 gets 1004, and every other station gets 1003, because
            // ruled-line drawing is not implemented here.
            this.CheckOpenClaimEnable();

            // 引数の station の指定が正しいかをチェックする。
            GetStationIndex(iStation);

            // station に 1 の指定は誤りとし例外発生
            if (iStation == 1)
            {
                throw new Microsoft.PointOfService.PosControlException("\"station\" parameter is illegal.",
                    ErrorCode.Illegal, 1004);
            }

            // 未サポートとし例外発生
            throw new Microsoft.PointOfService.PosControlException("There is no function.",
                ErrorCode.Illegal, 1003);
        }

        #endregion
    }
}
