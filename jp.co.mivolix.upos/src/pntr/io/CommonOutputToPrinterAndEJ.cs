/*
 * Sends print jobs to a printer port and, when electronic-journal recording is enabled, queues a
 * byte image of each successful job for the journal. OutputToPrinter decides whether the printer
 * must confirm completion, then calls OutputToPrinterImp, which under a lock composes the command
 * buffer, assigns a transmit ID, writes to the port, waits, updates device settings and turns
 * failures into PosControlException. After a successful print, OutputToPrinter rebuilds the job
 * with cutter commands zeroed and offers it to the transaction queue. EJOutputToPrinter is the
 * entry point for journal-driven prints; it flags the instance so the next service print resets
 * its start setting. The confirm state, transmit IDs, wait-removal flags and station indexes are
 * shared between these methods and CheckError. Open, SetConfirmState and SetEJRelatedInstances
 * come before printing, and Close clears their references again.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos.pntr;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.ej;
using jp.co.mivolix.upos.ej.io;
using jp.co.mivolix.upos.stat;

namespace jp.co.mivolix.upos.pntr.io
{   
    using System.IO;

    /// <summary>
    /// <para> A class that controls output to the printer (Ver.1.6.0.0 or later). </para>
    /// <para> This class prints EJ log. </para>
    /// </summary>
    public abstract class CommonOutputToPrinterAndEJ : CommonOutputToPrinter, LogDataPrinter
    {
        /// <summary>
        /// 取引データOffer用のキュー        
        /// </summary>
        /// <remarks>このキューに記録データを格納することでDevice処理が継続されます。</remarks>
        protected TransactionDataQueue m_TransactionQueue;

        /// <summary>
        /// ジャーナル/受信印字サービスのインスタンス        
        /// </summary>
        /// <remarks>ログの記録はこのサービスインスタンスに記録要求を出すことで行われます。</remarks>
        protected AccessToEJService m_EJService;

        /// <summary>
        /// ポーリング処理のインスタンス
        /// </summary>
        protected BaseConfirmState m_objConfirmState;

        /// <summary>
        /// 前回プリンタがEJからの要求で使用されたか
        /// </summary>
        protected Boolean m_PrinterLastUsedByEJ = false;

        /// <summary>
        /// ポート、プリンタステートがオープンしているか        
        /// </summary>
        protected Boolean m_bIsOpen = false;

        /// <summary>
        /// プロセッサIDを使用して動作確認したか        
        /// </summary>
        protected Boolean m_bUseProcessID;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommonOutputToPrinterAndEJ()
        {
        }

        /// <summary>
        /// ポーリング処理のインスタンスを設定します。
        /// </summary>
        /// <param name="baseConfirmState">サービスが未設定の場合に使用するポーリング処理のインスタンス</param>
        public virtual void SetConfirmState(BaseConfirmState baseConfirmState)
        {
            // When a service is attached, its confirm state is used and the argument is ignored.
            // If the field is still null later, OutputToPrinterImp fetches it from the service
            // again.
            if (m_Service == null)
            {
                m_objConfirmState = baseConfirmState;
                return;
            }
            m_objConfirmState = m_Service.GetConfirmState();
        }

        #region	IOutputToPrinter メンバ(ExOutoputToPrinter用)

        /// <summary>
        /// 指定したQueue及びEJProperties,EJFilesを使用する設定を行います。
        /// </summary>
        /// <param name="EJService">jp.co.mivolix.upos.ej.AccessToEJServiceクラスのインスタンスを指定</param>
        /// <param name="dataQueue">dataQueue出力データを格納する取引キュー</param>
        public virtual void SetEJRelatedInstances(AccessToEJService EJService, TransactionDataQueue dataQueue)
        {
            // OutputToPrinter records a journal copy only when both references are non-null. Close
            // sets them back to null, so this must be called again after reopening.
            m_EJService = EJService;
            m_TransactionQueue = dataQueue;
        }
        #endregion
        
        /// <summary>
        /// <para>プリンタへの印刷を行います。</para>
        /// <para>引数に与えられた情報を元に印刷する処理を記述します。</para>
        /// </summary>
        /// <param name="dataStruct">OutputDataStructクラスのインスタンスを指定</param>
        /// <param name="fromPrinterService">PrinterServiceから呼び出された場合True、呼び出されなかった場合False</param>
        protected virtual void OutputToPrinterImp(OutputDataStruct dataStruct, Boolean fromPrinterService)
        {
            byte[] baResponseCommand;

            // Locking the instance keeps the buffer building, transmit-ID assignment, port write
            // and completion wait of one job from interleaving with a concurrent service print or
            // journal print.
            lock (this)
            {
                if (m_Service != null && m_objConfirmState == null)
                {
                    //共有印刷を行うとServiceの初期化が行われ
                    //コンフィグレーションファイルが再度読み出される
                    //コンフィグレーションを読み込む際にポーリング処理のインスタンスも更新され、
                    //初期化前に生成したインスタンスが不正になる恐れがあるため、ポーリングのインスタンスが不正な場合は
                    //再度生成する
                    m_objConfirmState = m_Service.GetConfirmState();
                }

                //ヌルチェック
                if (dataStruct == null)
                {
                    throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", (Exception)null);
                }
                // Service-driven prints need m_Service to compose data and store settings.
                // Journal-driven prints (fromPrinterService false) send already prepared bytes and
                // may run without a service.
                if ((m_objPort == null) || ((m_Service == null) && (fromPrinterService)))
                {
                    throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", (Exception)null);
                }

                Int32 iTransmitType = dataStruct.GetTransmitType();
                // Transmit type 2 and process-ID mode both append a response command and wait for
                // the printer to answer it, and that answer can only be read with the response
                // analyzer.
                if (iTransmitType == 2 || m_bUseProcessID)
                {
                    if (m_ResponseAnalyzer == null)
                    {
                        throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", (Exception)null);
                    }
                }

                // The buffer is laid out as optional device-select bytes, then the print data,
                // then, when a response is awaited, the response command carrying this job's
                // transmit ID.
                MemoryStream msWriteData = new MemoryStream();
                BasePrinterSetting[] endSetting = dataStruct.GetEndSetting();

                /***
                 *** START Do not separate CreateOutputData and WritePort
                 ***/
                try
                {
                    m_aiStationIndex = dataStruct.GetStationIndex();
                    byte[] baOutputData;

                    // エラーチェック
                    if (dataStruct.GetFlowType() != 0)
                    {
                        /* ステータス監視付印刷の場合 */
                        try
                        {
                            // This pre-print check runs only for a nonzero flow type. A failure
                            // whose inner PrinterStateException has code 2004 is swallowed so the
                            // job is still sent; any other failure aborts before anything is
                            // written.
                            CheckError(m_aiStationIndex, false);
                        }
                        catch (PosControlException pce)
                        {
                            PrinterStateException pse = pce.InnerException as PrinterStateException;
                            if (pse == null || pse.GetErrorCode() != 2004)
                            {
                                throw pce;
                            }
                        }
                    }

                    /* 印刷データに渡すPrinterSettingの値を用意 */
                    if (endSetting == null)
                    {
                        // With no end settings, a single false entry still gives the clearing loop
                        // and CheckError's flag lookup an array to read.
                        m_abBecomeWaitRemoval = new Boolean[] { false };
                    }
                    else
                    {
                        m_abBecomeWaitRemoval = new Boolean[endSetting.Length];
                        for (int i = 0; i < endSetting.Length; i++)
                        {
                            // While a flag is true, CheckError ignores code 1023 for that station.
                            // The flags are cleared after the wait, so only checks made in
                            // between, such as the one after a failed port write, see them.
                            m_abBecomeWaitRemoval[i] = endSetting[i].GetBecomeWaitRemoval();
                        }
                    }

                    /* デバイスセレクト */
                    if (dataStruct.GetAppendDeviceSelect())
                    {
                        byte[] baDeviceSelect = new byte[]{
		    					0x1b, 0x3d, 0x01};
                        msWriteData.Write(baDeviceSelect, 0, baDeviceSelect.Length);
                    }

                    // 印刷データの作成
                    if (fromPrinterService)
                    {
                        // Service prints compose their bytes through CreateOutputData, while
                        // journal prints send the first prepared array unchanged.
                        baOutputData = CreateOutputData(dataStruct);
                    }
                    else
                    {
                        baOutputData = dataStruct.GetOutputData()[0];
                    }
                    msWriteData.Write(baOutputData, 0, baOutputData.Length);

                    // The ID follows the last successfully written one; for example, last 41 gives
                    // 42, which is stored in the struct and embedded in the response command. A
                    // failed write decrements it, so the next job reuses 42.
                    m_iTransmitID = m_iLastTransmitID + 1;
                    dataStruct.SetTransmitID(m_iTransmitID);

                    // ポート制御レベルのレスポンス
                    if (iTransmitType == 2 || m_bUseProcessID)
                    {
                        baResponseCommand = GetResponseCommand(m_iTransmitID);
                        msWriteData.Write(baResponseCommand, 0, baResponseCommand.Length);
                    }
                }
                catch (PosControlException pce)
                {
                    throw pce;
                }
                catch (Exception e)
                {
                    throw m_UPOSExceptionCreator.CreatePosControlException(-1, "", e);
                }

                long lTimeOutTime = dataStruct.GetTimeoutTime();

                // 印刷データの送信
                try
                {
                    // A negative port timeout is passed to the port as -1. In that case the whole
                    // composed buffer, including any device select and response command, replaces
                    // the struct's output data, and later GetOutputData calls, such as the journal
                    // copy in OutputToPrinter, read those bytes.
                    if (dataStruct.GetPortTimeout() < 0)
                    {
                        m_objPort.WritePort(msWriteData.ToArray(), (Int32)msWriteData.Length, dataStruct.GetMaxOutputSize(),
                                            m_iTransmitID, dataStruct.GetFlowType(), -1, this);
                        //定型コマンドを削除してから分割して送信できるようデータを再セット
                        dataStruct.SetOutputData(new byte[][] { msWriteData.ToArray() });
                    }
                    else
                    {
                        m_objPort.WritePort(msWriteData.ToArray(), (Int32)msWriteData.Length, dataStruct.GetMaxOutputSize(),
                                            m_iTransmitID, dataStruct.GetFlowType(), dataStruct.GetPortTimeout(), this);
                    }
                }
                catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException epce)
                {
                    // The ID is rolled back before the status is re-read. If CheckError itself
                    // throws, that printer-state exception propagates instead of the wrapped
                    // communication error.
                    m_iTransmitID--;
                    // エラー状態を一度再取得
                    CheckError(m_aiStationIndex, false);
                    throw m_UPOSExceptionCreator.CreatePosControlException(epce);
                }

                // The last-ID marker advances only once the write has been accepted by the port.
                m_iLastTransmitID = m_iTransmitID;

                /***
                 *** END Do not separate CreateOutputData and WritePort
                 ***/

                /* 送受信完了待ち */
                Boolean bComplete = true;

                // 送信完了待ち
                if (iTransmitType == 1 ||
                    iTransmitType == 2)
                {
                    // Transmit types 1 and 2 wait for the data to leave the port, and both waits
                    // share the deadline read before the write.
                    bComplete = WaitEndOfTransmit(lTimeOutTime);
                }

                // 受信完了待ち
                if ((bComplete && (iTransmitType == 2)) ||
                	m_bUseProcessID)
                {
                    // Type 2 waits for print completion only after the transmit wait succeeded,
                    // whereas process-ID mode waits for it regardless of the transmit result.
                    bComplete = WaitEndOfPrint(m_iTransmitID, lTimeOutTime);
                }

                /* カバーオープン状態にならない場合でも印刷待ちの解除はする */
                for (int i = 0; i < m_abBecomeWaitRemoval.Length; i++)
                {
                    // Clearing happens before the post-print status checks, so from here on
                    // CheckError no longer skips code 1023.
                    m_abBecomeWaitRemoval[i] = false;
                }

                /* デバイス電源断検知ありのトランザクションコマンド送信のための事前処理 */
                if (endSetting != null)
                {
                    for (int i = 0; i < endSetting.Length; i++)
                    {
                        if (bComplete)
                        {
                            // A completed job resets each end setting's transmitted image size.
                            endSetting[i].ClearTransmitImageSize();
                        }
                        else
                        {
                            // On failure, a buffered setting on a printer that cannot clear its
                            // buffer gets station -1 only if CheckError throws one of the listed
                            // codes. If the check passes or throws another code, the station is
                            // kept. Settings that are not buffered get station -1 at once.
                            if ((m_bSupportedClearBuffer == false) && endSetting[i].GetBuffer())
                            {
                                try
                                {
                                    CheckError(m_aiStationIndex);
                                }
                                catch (PosControlException pce)
                                {
                                    int code = (int)pce.ErrorCode;
                                    int codeex = pce.ErrorCodeExtended;
                                    /* ローカルコンピュータキャンセル*/
                                    /* AltaNoカバーオープン中印刷失敗、レスポンスエラー時はローカルコンピュータキャンセル*/
                                    if ((code == 107) ||
                                        (codeex == 5008) ||
                                        (codeex == 5003) ||
                                        (codeex == 5005) ||
                                        (codeex == 5002) ||
                                        (codeex == 5010) ||
                                        (codeex == 5001) ||
                                        (codeex == 204))
                                    {
                                        endSetting[i].SetStation(-1);
                                    }
                                }

                            }
                            else
                            {
                                endSetting[i].SetStation(-1);
                            }
                        }
                    }
                }

                /* 保持しているSetting情報の更新 */
                if (endSetting != null)
                {
                    // The loop stops as soon as no service is attached, so journal prints without
                    // a service leave stored settings untouched. Each end setting is stored under
                    // the station index at the same position.
                    for (int i = 0; i < endSetting.Length && m_Service != null; i++)
                    {
                        m_Service.UpdateDeviceSetting(m_aiStationIndex[i], endSetting[i]);
                    }
                }
                else if (m_bAppendedLF)
                {
                    // Without end settings, an appended line feed clears the buffered flag on the
                    // service's printer setting.
                    m_Service.GetPrinterSetting().SetBuffer(false);
                }

                /* 送受信失敗時 */
                if (!bComplete)
                {
                    // エラー状態を一度再取得
                    try
                    {
                        // The station index is reset to null whether or not CheckError throws.
                        // Because CheckError tests this field, calls made between prints then do
                        // nothing.
                        CheckError(m_aiStationIndex);
                    }
                    catch (PosControlException e)
                    {
                        m_aiStationIndex = null;
                        throw e;
                    }
                    m_aiStationIndex = null;

                    // If the last power-on notice carries this job's transmit ID, the failure is
                    // reported as the power being restored (5009); otherwise it is reported as
                    // output not completed in time (1007).
                    if (m_iLastPowerONID == m_iTransmitID)
                    {
                        throw m_UPOSExceptionCreator.CreatePosControlException((int)ErrorCode.Failure,
                                                                               5009,
                                                                               "The printer power was restored.",
                                                                               null);
                    }
                    else
                    {
                        throw m_UPOSExceptionCreator.CreatePosControlException((int)ErrorCode.Failure,
                                                                               1007,
                                                                               "It could not complete output within the specified period.",
                                                                               null);
                    }
                }
            }
        }

        /// <summary>
        /// <para> プリンタへの印刷を行います。</para>
        /// </summary>
        /// <param name="dataStruct">OutputDataStructクラスのインスタンスを指定</param>
        /// <return>NA</return>
        public override void OutputToPrinter(OutputDataStruct dataStruct)
        {
            // This reset runs only when the previous print came through EJOutputToPrinter. It
            // clears the first start setting's properties and sets its station to 0.
            if(m_PrinterLastUsedByEJ){
                //分割印刷中にUse to ServiceでUse to EJからの要求があるとデバイス設定がおかしくなる為不正な値をクリアし任意の値にセット
                BasePrinterSetting[] epSetting = dataStruct.GetStartSetting();
                if(epSetting != null && epSetting[0] != null){                    
                    epSetting[0].UpdateProperties(null);
                    epSetting[0].SetStation(0);
                }
            }
            
            //ServiceのPropertyのWriteToEJが真,AccessToEJServiceのインスタンス実体取得済み,EJ印刷が抑制されていない場合
            if (dataStruct.GetWriteToEJ() && m_EJService != null && m_TransactionQueue != null && !m_bIgnoreWaitPrint)
            {
                //必ず応答を返却させる
                m_bUseProcessID = true;
            }
            else
            {
                // Process-ID mode makes OutputToPrinterImp append a response command and wait for
                // print completion. Because OutputToPrinterImp throws on any incomplete job, a
                // journal copy made while this mode is on is queued only after the printer
                // answered. With m_bIgnoreWaitPrint set, the copy can be queued without that wait.
                m_bUseProcessID = false;
            }
            // If this throws, no journal copy is queued and m_PrinterLastUsedByEJ keeps its
            // current value.
            OutputToPrinterImp(dataStruct, true);

            //ServiceのPropertyのWriteToEJが真,AccessToEJServiceのインスタンス実体取得済み,EJ印刷が抑制されていない、Use to EJからの要求がない場合
            if (dataStruct.GetWriteToEJ() && m_EJService != null && m_TransactionQueue != null && !m_EJService.Suspended)
            {
                //EJに記録するバイト配列を生成
                ByteArray ba = new ByteArray();

                //送信分割機能が有効でRESETが実行された場合はRESETは取れるがデバイス定型＋RESETが送信されてしまう危険性があるのでEJにはデバイス状態デフォルト化＋RESETが記録されるようにする。
                byte[] baDeviceSelect = new byte[]{//デバイスを再セット
	                           (byte)0x1b, 0x3d, 0x01};
                ba.Append(baDeviceSelect);

                // During a started transaction, a clone of the service's printer setting is
                // compared, so the service's own setting is not altered. Station -1 is mapped to 0
                // first, and a nonzero CompareProperties result is handed to the command creator,
                // whose commands precede the print data.
                if (m_EJService.GetEJProperties().GetStateStruct().GetIsTransactionStart())
                {                
                    BasePrinterSetting epPrinterSetting = (BasePrinterSetting)m_Service.GetPrinterSetting().Clone();
                    if (epPrinterSetting.GetStation() == -1)
                    {
                        epPrinterSetting.SetStation(0);
                    }
                    long lStatus = epPrinterSetting.CompareProperties(null);
                    if (lStatus != 0)
                    {
                        ba.Append(m_Service.GetCommandCreator(0).
                                       GetAppendedCommand((long)lStatus, (BasePrinterSetting)epPrinterSetting));
                    }
                }


                //OutputToPrinterImp()に与えられたデータ(定型-印字-オートカット))
                byte[][] baseCommand = dataStruct.GetOutputData();

                //定型-印字-オートカットの場合
                //替わりの定型+印字のみのデータを生成
                byte[][] copy = { ReplaceCutterCommand(baseCommand[0]) };
                // ReplaceCutterCommand zeroes cut bytes in place in the array returned by
                // GetOutputData, so copy[0] and that array are the same bytes when
                // CreateOutputData composes from them.
                dataStruct.SetOutputData(copy);
                byte[] baOutputData = CreateOutputData(dataStruct);
                ba.Append(baOutputData);


                //***印刷データの記録***
                #region ジャーナル印字用のバイト配列。

                /*ジャーナル印刷用ストラクチャを生成する。*/
                StatisticsPrintStruct statisticsPrintStruct = dataStruct.GetStatisticsPrintStruct();
                // The queued record gets its own clone and does not share the struct's statistics
                // object. A new struct built with 0 stands in when none is set.
                if (statisticsPrintStruct != null) {
                    statisticsPrintStruct = (StatisticsPrintStruct)statisticsPrintStruct.Clone();
                }
                else {
                    statisticsPrintStruct = new StatisticsPrintStruct(0);
                }

                // The dummy size is measured on the cutter-stripped print data copy[0], not on the
                // full journal bytes in ba.
                OutputToEJStruct ejStruct = new OutputToEJStruct(statisticsPrintStruct, ba.GetBytes(), FindDummyDataSize(copy[0]));

                /*ジャーナル印刷ストラクチャをキューに入れる*/
                lock (m_TransactionQueue.GetSyncRoot()) {
                    //バイト配列をデータキューに格納
                    this.m_TransactionQueue.Offer(ejStruct);
                }

                #endregion
            }
            // Cleared after every successful service print, so the start-setting reset above
            // applies only to the first service print after a journal print.
            m_PrinterLastUsedByEJ = false;
        }

        /// <summary>
        /// EJ印刷用のダミーデータのバイト長を検索する。
        /// </summary>
        /// <param name="baseCommand">検索するバイト配列</param>
        /// <returns Name="ejDataClass">ダミーデータのバイト長</returns>
        protected int FindDummyDataSize(byte[] baseCommand)
        {
            // The method scans for this three-byte marker followed by a two-byte length, low byte
            // first, and returns the largest length found, or 0 when none is found.
            byte[] extensionData = new byte[]{(byte)0x1D, 
                              (byte)0x28, 
                              (byte)0x4C};
            int nSize = 0;

            int nLength = baseCommand.Length;
            int extensiondataLength = extensionData.Length;
            bool isExtensionDataFound = true;

            // The condition leaves room for the marker and both length bytes, so arrays shorter
            // than five bytes return 0 without scanning.
            for (int i = 0; i + extensiondataLength + 1 < nLength; i++)
            {
                // 拡張ステータスデータを検索
                for (int j = 0; j < extensiondataLength; j++)
                {
                    // The outer loop leaves room for the sequence and its two length bytes, so
                    // the index i+j stays within the array.
                    if (baseCommand[i + j] != extensionData[j])
                    {
                        isExtensionDataFound = false;
                        break;
                    }
                }
                // 拡張ステータスデータが検出できたら、ダミーデータのサイズを算出する
                if (isExtensionDataFound)
                {
                    byte lsb = baseCommand[i + extensiondataLength];
                    int msb = baseCommand[i + extensiondataLength + 1];

                    // For example, a low byte of 0x10 and a high byte of 0x02 give 16 + 2 * 256 =
                    // 528; the largest possible value is 65535.
                    int dummyDataLegth = lsb + (msb * 256);

                    // 最大のダミーデータサイズを保持
                    nSize = (nSize < dummyDataLegth) ? dummyDataLegth : nSize;

                    // 拡張ステータスデータサイズをパスさせる
                    i += (dummyDataLegth - 1) + 2;
                    // After a match, i advances by length + 1 here plus 1 from the loop. For
                    // example, in a 10-byte array with the marker at 0 and length bytes 4, 0:
                    // nSize is 4 and i becomes 5; 5 + 4 > 9 is false, so the loop moves to i = 6,
                    // where 6 + 4 < 10 fails, and 4 is returned.
                    if (i + nSize > nLength - 1)
                    {
                        return nSize;
                    }
                }
                else
                {
                    // The flag is reset so the next start position is tested as a fresh candidate.
                    isExtensionDataFound = true;
                    continue;
                }
            }

            return nSize;
        }


        /// <summary>
        /// <para>定型コマンドのカット命令からカット部分削除した定型コマンドを作成します。</para>
        /// </summary>
        /// <param name="baseCommand">カット命令を含む定型コマンド</param>
        /// <returns Name="savebaba">カット命令削除後の定型コマンド。</returns>
        protected byte[] ReplaceCutterCommand(byte[] baseCommand)
        {
            // The cutter command produced for argument 100 serves as the pattern whose occurrences
            // are zeroed in the print data.
            byte[] replaceCutterCommand = m_Service.GetCommandCreator(0).GetCommandCutter(100);
            byte[] savebaba;
            // For a 9-byte cutter command, byte 5 is excluded from the comparison, so cut commands
            // that differ only at that position are all erased in one pass.
            if (replaceCutterCommand.Length == 9)
            {
                int blindByte = 5;
                savebaba = ReplaceCommand(baseCommand, replaceCutterCommand, blindByte);//ジャーナル印刷用バイト配列に含まれるカット命令を第一引数のコマンドに置き換える
            }
            else
            {
                //0x1b69(イジェクトコマンド)を特殊コマンドから削除
                replaceCutterCommand[4] = 0x69;
                // The two passes differ only in byte 4. Both modify baseCommand in place, so the
                // array returned by the second pass carries the replacements from both.
                savebaba = ReplaceCommand(baseCommand, replaceCutterCommand,-1);//ジャーナル印刷用バイト配列に含まれるカット命令を第一引数のコマンドに置き換える

                //フルカットを特殊コマンドから削除
                replaceCutterCommand[4] = 0x6D;
                savebaba = ReplaceCommand(baseCommand, replaceCutterCommand, -1);//ジャーナル印刷用バイト配列に含まれるカット命令を第一引数のコマンドに置き換える
            }
            return savebaba;
        }

        /// <summary>
        /// <para>入力されたバイト配列の該当するコマンドを置き換えます</para>
        /// </summary>
        /// <param name="OriginalCommand">元のコマンド</param>
        /// <param name="replaceCommand">置き換えるコマンド</param>
        /// <param name="iBlindByte">比較しないバイトの位置</param>
        /// <return Name="savebaba">置き換え済みのコマンド</return>
        protected byte[] ReplaceCommand(byte[] OriginalCommand, byte[] replaceCommand, int iBlindByte)
        {
            // Matches are zeroed in place and the same array reference is returned. An iBlindByte
            // of -1 compares every byte. For example, {9, A, B, C, 7} with pattern {A, B, C}
            // becomes {9, 0, 0, 0, 7}. A pattern longer than the input leaves it untouched.
            int arrayLength = OriginalCommand.Length;
            int cutterLength = replaceCommand.Length;

            int i = 0;
            bool flag_Command = true;

            // The window includes the last possible start position, so a command that ends
            // exactly at the end of the array is also replaced.
            while (i <= arrayLength - cutterLength)
            {
                for (int j = i; j < (i + cutterLength); j++)
                {
                    //板切れを検出した時点で終了
                    if (j - i != iBlindByte && replaceCommand[j - i] != OriginalCommand[j])
                    {
                        flag_Command = false;
                        break;
                    }
                }
                if (flag_Command == false)
                {
                    i++;
                }
                if (flag_Command == true)
                {
                    for (int k = i; k < (i + cutterLength); k++)
                    {
                        OriginalCommand[k] = 0;
                    }
                    // Scanning resumes after the zeroed bytes, so a replaced region is not matched
                    // again.
                    i = i + cutterLength;
                }
                flag_Command = true;
            }
            byte[] CreateCommand = OriginalCommand;
            return CreateCommand;
        }

        /// <summary>
        /// ポート、プリンタステートのオープンを行います。
        /// (BasePrinterClassの機能を拡張)        
        /// </summary>
        /// <param name="port">インスタンス port</param>
        /// <param name="service">インスタンス service</param>
        /// <returns>NA</returns>
        public override void Open(BasePortControl port, BaseAccessToService service)
        {
            // A second Open while already open does not reopen the port; it only attaches a
            // service if none is set, for example after DeleteService.
            if (m_bIsOpen)
            {
                if (m_Service == null && service != null)
                {
                    m_Service = service;
                }
                return;
            }
            base.Open(port, service);
            m_bIsOpen = true;
        }

        /// <summary>
        /// Only the service reference is dropped; the port and open flag stay, so a later Open
        /// reattaches a service without reopening the port. Until then, OutputToPrinterImp rejects
        /// service prints but still accepts journal prints.
        /// </summary>
        public override void DeleteService()
        {
            m_Service = null;
        }

        /// <summary>
        /// ポート、プリンタステートのクローズを行います。(BasePrinterClassの機能を拡張)
        /// </summary>
        /// <returns>NA</returns>
        public override void Close()
        {
            // m_bIsOpen is reset so the next Open runs base.Open again. The confirm state and EJ
            // references are cleared, so they must be set again after reopening.
            base.Close();
            m_bIsOpen = false;

            m_objConfirmState = null;
            m_TransactionQueue = null;
            m_EJService = null;
        }

        #region LogDataPrinterメンバの実装

        /// <summary>
        /// Journal prints send prepared bytes with fromPrinterService false and reuse
        /// m_bUseProcessID as the last OutputToPrinter call left it. Statistics go to the EJ
        /// service only when present and only after the print succeeded, and the flag set here
        /// makes the next service print reset its start setting.
        /// </summary>
        public void EJOutputToPrinter(OutputDataStruct datastruct)
        {
            OutputToPrinterImp(datastruct, false);
            if (datastruct.GetStatisticsPrintStruct() != null)
            {
                m_EJService.SetStatisticsPrintData(datastruct.GetStatisticsPrintStruct());
            }
            if(!this.m_PrinterLastUsedByEJ){
                this.m_PrinterLastUsedByEJ = true;
            }
        }
        #endregion

        /// <summary>
        /// <para>発生したステータスをチェックし、プリンタのステータスを更新します。</para>
        /// </summary>
        /// <param name="aiStationIndex">印刷を行ったステーション</param>
        /// <param name="bAfterQueue">印刷命令送信後に呼ばれた場合はtrue</param>
        protected override void CheckError(Int32[] aiStationIndex, Boolean bAfterQueue)
        {
            // The field is tested instead of the parameter, so between prints, after it has been
            // reset to null, this method does nothing.
            if (m_aiStationIndex == null)
            {
                return;
            }

            for (int i = 0; i < aiStationIndex.Length; i++)
            {
                try
                {
                    // Station -1 triggers an offline check and any other index a per-station
                    // condition check. An IllegalParameterException from either is ignored.
                    if (aiStationIndex[i] == -1)
                    {
                        m_objConfirmState.ConfirmOffline();
                    }
                    else
                    {
                        m_objConfirmState.ConfirmCondition(aiStationIndex[i]);
                    }
                }
                catch (IllegalParameterException) { }
                catch (PrinterStateException pse)
                {
                    // Code 1 is skipped for every station except the last, so it surfaces only for
                    // the final one. Code 1023 is skipped while that station's wait-removal flag
                    // is true. Anything else is converted using bAfterQueue.
                    if ((i < aiStationIndex.Length - 1) &&
                        (pse.GetErrorCode() == 1))
                    {
                        continue;
                    }

                    if ((pse.GetErrorCode() == 1023) &&
                        (m_abBecomeWaitRemoval != null) &&
                        (m_abBecomeWaitRemoval[i] == true))
                    {
                        continue;
                    }

                    throw m_UPOSExceptionCreator.CreatePosControlException(pse, bAfterQueue);
                }
            }
        }
    }
}
