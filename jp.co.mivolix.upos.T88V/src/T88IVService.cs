/*
 * Configures a receipt printer service on top of its base service: device descriptions, character
 * sets, paper-dependent line settings, command strings and image command tables. It also adds a
 * cross-process printer lock and a barcode-image mode. ClaimDevice creates the lock;
 * CreateOutputInstance builds the output object, data queue and asynchronous thread.
 * SendOutputData counts each send against the lock and releases the count in its finally block for
 * synchronous sends, or in FireOposEvent on OutputComplete for asynchronous ones.
 * Receipt-affecting methods raise m_IsWriteToEJ around their base calls so SendOutputData can tag
 * output for EJ. DirectIO 900 sets or clears m_BarCodeImageStruct, which switches most operations
 * into check-then-refuse behavior.
 */
using System;
using System.Threading;
using System.Drawing;

using Microsoft.PointOfService;
using Opos.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

using jp.co.mivolix.uposcommon;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;
using AsyncThread = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.AsyncThread;

namespace jp.co.mivolix.upos.T88V.pntr
{
    /// <summary>
    /// T88IVPOSPrinterのサービスクラスです。
    /// </summary>
    /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
    public class T88IVService : T88IIIService, BaseAccessToServiceEJ, BaseAccessToService
    {
        /// <summary>
        /// EJに出力するかどうかを格納します。
        /// </summary>
        protected bool m_IsWriteToEJ = false;

        /// <summary>
        /// PrinterLockクラスです。
        /// </summary>
        protected PrinterLock m_PrinterLock;

        /// <summary>
        /// バーコードの画像出力情報です。
        /// </summary>
        protected BarCodeImageStruct m_BarCodeImageStruct;

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public T88IVService()
        {
            // Sets the strings the service reports as the service object description, the device
            // description and the device name. It also stores m_iDevelopmentStart on the shared
            // service helper. The constructor does no device I/O; hardware-dependent values are
            // filled later by the open, claim and initialization overrides below.
            CommonProperties.ServiceObjectDescription = "TM-T88IV Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2005-2023";
            CommonProperties.DeviceDescription = "MIVOLIX TM-T88IV Printer";
            CommonProperties.DeviceName = "TM-T88IV";
            m_objServiceHelper.m_iDevelopmentStart = 2005;
        }

        #region ProtectedMethods

        /// <summary>
        /// <p>クレームを行います。</p>
        /// </summary>
        /// <exception cref="PosControlException">クレームに失敗した場合に発生します。</exception>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void ClaimDevice()
        {
            // The base claim runs before the lock is created, so if the base throws, no lock is
            // made. SendOutputData, FireOposEvent, WaitErrorEventResponse and ClearAllPrinterLocks
            // all dereference m_PrinterLock, so they depend on this having run first.
            base.ClaimDevice();
            m_PrinterLock = PrinterLockFactory.CreateInstance(m_objPort);
        }

        /// <summary>
        /// <p>クレーム状態を解除します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void ReleaseDevice()
        {
            // Release reverses the claim order: the factory's lock entry for this port is deleted
            // before the base release, just as it was created after the base claim.
            PrinterLockFactory.DeleteInstance(m_objPort);
            base.ReleaseDevice();
        }

        /// <summary>
        /// <p>印刷用のインスタンスを生成します。</p>
        /// </summary>
        /// <exception cref="PosControlException">印刷用のインスタンスの生成でエラーが発生した場合に発生します。</exception>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void CreateOutputInstance()
        {
            // 非同期で印刷するスレッドが作成されているかどうか判断する。
            if (null == m_objAsyncThread)
            {
                // 印刷クラスのインスタンスを作成する。
                m_objOutputToPrinter = OutputToPrinterFactory.CreateInstance(m_objPort, m_strXmlOutputClass, m_strXmlOutputClassAssem);
                // A null from the factory aborts with error code -1 before any queue or thread is
                // created.
                if (null == m_objOutputToPrinter)
                {
                    // Error code -1 is not one of the named ErrorCode values; it is cast so the
                    // failure still travels as a PosControlException.
                    throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
                }
                // バッファクリア対応しているかどうか判断する。
                m_objOutputToPrinter.SetSupportedBufferClear((m_objPrinterInit.GetOtherFunction() & 16384) == 16384);
                // 印刷クラスのOpenを行う。
                m_objOutputToPrinter.Open(m_objPort, this, m_objResponseAnalyzer);

                // 例外生成クラスを設定する。
                m_objOutputToPrinter.SetCreateExceptionClass(m_objUPOSExceptionCreator);

                // AsyncDataQueueのインスタンスを作成する。
                m_objDataQueue = new AsyncDataQueue();
                // The queue created here is handed to the worker thread below together with the
                // output object, so both work through the same instance. Its capacity comes from
                // m_iXmlAsyncProcessingSize.
                if (null == m_objDataQueue)
                {
                    // Same -1 error as the output-object failure. The output object is already
                    // open at this point and stays assigned to m_objOutputToPrinter.
                    throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
                }
                // Queueの最大サイズを設定する。
                m_objDataQueue.SetMaxProcessingSize(m_iXmlAsyncProcessingSize);

                // 非同期印刷用のスレッドを作成する。
                m_objAsyncThread = (AsyncThread)this.CreateInstance(m_strXmlAsyncThreadClass, m_strXmlAsyncThreadClassAssem);
                // The thread class and assembly names come from GetIOClassName, which reads them
                // from the PrinterIO configuration node. A null from CreateInstance is reported as
                // error -1.
                if (null == m_objAsyncThread)
                {
                    // When this throws, m_objAsyncThread stays null, so a later call to this
                    // method runs the whole creation block again.
                    throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
                }

                // The thread receives the output object, this service as the owner, null for the
                // third argument, and the data queue.
                m_objAsyncThread.SetInstance(m_objOutputToPrinter, this, null, m_objDataQueue);

                // Thread開始
                m_objAsyncThread.Start();
                // The thread is started and then immediately suspended, so it exists but stays
                // idle until something resumes it. The whole block is guarded by the null test on
                // m_objAsyncThread, so calling this method again while the thread exists does
                // nothing.
                m_objAsyncThread.SuspendThread();
            }
        }

        /// <summary>
        /// <p>印刷用のインスタンスを開放します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void DeleteOutputInstance()
        {
            // AsyncDataQueueのインスタンスが作成されているかどうか判断する。
            if (null != m_objDataQueue)
            {
                // Queueのデータを削除する。
                m_objDataQueue.RemoveAll(true);
                // インスタンスの削除
                m_objDataQueue = null;
            }
            // 非同期で行う印刷のスレッドが作成されているかどうか判断する。
            if (null != m_objAsyncThread)
            {
                // アイドル状態になるまで待機する。
                long lCurrentTime = DateTime.Now.Ticks / 10000; // TimeSpan.TicksPerMillisecond = 10000
                // Monitor.Wait may only be called while holding the lock on its object, so a fresh
                // local object is locked and used only as a timed 250 ms wait. Nothing else can
                // pulse it, so each wait runs its full length unless interrupted.
                object lockObject = new object();
                lock (lockObject)
                {
                    // Polls State until it reaches Idle or until twice m_lXmlTransmitTimeout
                    // milliseconds have passed; Ticks divided by 10000 gives milliseconds.
                    // Example: with a timeout of 5000, the thread is stopped after about 10000 ms
                    // at most, checked every 250 ms, even if the state never becomes Idle.
                    while (lCurrentTime + m_lXmlTransmitTimeout * 2 >= DateTime.Now.Ticks / 10000)
                    {
                        // Idle is the only exit before the deadline; Busy or Error states keep the
                        // loop polling.
                        if (CommonProperties.State == ControlState.Idle)
                        {
                            break;
                        }
                        // An interrupt during the wait is swallowed, and polling continues until
                        // Idle or the deadline.
                        try
                        {
                            // sleep 250msec
                            System.Threading.Monitor.Wait(lockObject, (new System.TimeSpan(250 * 10000)));
                        }
                        catch (System.Threading.ThreadInterruptedException)
                        {
                        }
                    }
                }
                // スレッドを停止する。
                m_objAsyncThread.StopThread();
                // Nulling the field lets a later CreateOutputInstance build a new output object,
                // queue and thread, because that method only does work while m_objAsyncThread is
                // null.
                m_objAsyncThread = null;
            }
            // The queue and the thread are handled before the output object, so the worker is
            // stopped before the object it writes through is deleted.
            if (null != m_objOutputToPrinter)
            {
                // m_objOutputとhandleの解放をする。
                m_objOutputToPrinter.DeleteService();
                // The factory entry is keyed by the port, matching the CreateInstance call in
                // CreateOutputInstance.
                OutputToPrinterFactory.DeleteInstance(m_objPort);
            }
            // Pending write data is cleared last, with true, whether or not any of the objects
            // above existed.
            this.ClearWritingData(true);
        }

        /// <summary>
        /// <p>トランザクション印刷コマンドを処理します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void ExecuteTransactionPrint(int iStationIndex, int iControl, bool bAsyncMode)
        {
            // Only the Transaction and Normal control values are handled; any other value leaves
            // the switch with no effect.
            switch (iControl)
            {
                // Starts a transaction on the station: refuses during a 90-degree rotation, then
                // creates a fresh transaction buffer from configuration.
                case (int)PrinterTransactionControl.Transaction:
                    //回転印刷かどうか判断する。
                    if (null != m_aobjRotatePrint[iStationIndex])
                    {
                        // A transaction cannot start while a 90-degree rotation is active. The
                        // call fails with Illegal and extended code 1005, and no transaction
                        // object is created.
                        if (true == m_aobjRotatePrint[iStationIndex].IsRotate90())
                        {
                            throw new PosControlException("Under rotation printing.",
                                ErrorCode.Illegal, 1005);
                        }
                    }
                    // Any previous transaction object on this station is dropped without printing,
                    // so a second Transaction call discards data buffered by the first.
                    m_aobjTransactionPrint[iStationIndex] = null;

                    // トランザクションプリントのインスタンスを生成する。
                    try
                    {
                        // The transaction class is created by name from per-station configuration
                        // arrays, so each station index can use its own implementation.
                        m_aobjTransactionPrint[iStationIndex] = (BaseTransactionPrint)this.CreateInstance(
                            m_astrXmlTransClass[iStationIndex], m_astrXmlTransClassAssem[iStationIndex]);

                        // The new object is put into Transaction mode before its settings are
                        // attached.
                        m_aobjTransactionPrint[iStationIndex].SetMode((int)PrinterTransactionControl.Transaction);

                        // The start and print settings are both taken from the station's current
                        // printer setting when the transaction begins. The Normal case reads them
                        // back to build the output.
                        m_aobjTransactionPrint[iStationIndex].SetStartSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                        m_aobjTransactionPrint[iStationIndex].SetPrintSetting(m_objPrinterSetting.GetPrinterSetting(iStationIndex));
                    }
                    catch (PrinterCommandException e)
                    {
                        // Creation and setup errors become PosControlException. Printer command
                        // errors keep their own code and extended code; parameter errors and any
                        // other exception become -1, each with the cause attached.
                        throw new PosControlException(e.Message, (ErrorCode)e.GetErrorCode(), e.GetErrorCodeExtended(), e);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                        throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                    }
                    catch (System.Exception e)
                    {
                        throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                    }
                    break;

                // Ends a transaction: buffered bytes are sent as one output block and the station
                // leaves transaction mode.
                case (int)PrinterTransactionControl.Normal:
                    // Ending a transaction that was never started does nothing, because the
                    // station slot is null.
                    if (null != m_aobjTransactionPrint[iStationIndex])
                    {
                        //回転印刷かどうか判断する。
                        if (null != m_aobjRotatePrint[iStationIndex])
                        {
                            if (true == m_aobjRotatePrint[iStationIndex].IsRotate90())
                            {
                                // The saved rotation mode is read before rotation is switched to
                                // Normal and then reapplied. A running 90-degree rotation is
                                // therefore turned off and back on around the point where the
                                // transaction data is collected.
                                int iMode = m_aobjRotatePrint[iStationIndex].GetMode();
                                ExecuteRotatePrint(iStationIndex, (int)PrintRotation.Normal, bAsyncMode);
                                ExecuteRotatePrint(iStationIndex, iMode, bAsyncMode);
                            }
                        }
                        // A pending line feed flagged by m_bAppendLF is appended to the
                        // transaction buffer as byte 0x0a. The flag is then cleared, so the byte
                        // is added once.
                        if (true == m_bAppendLF)
                        {
                            byte[] add = { 0x0a };
                            m_aobjTransactionPrint[iStationIndex].AppendData(add);
                            m_bAppendLF = false;
                        }
                        // 格納したデータを取得する。
                        byte[] data = m_aobjTransactionPrint[iStationIndex].GetData();
                        // A null or empty buffer skips the send, but the object is still flushed
                        // and released below.
                        if (null != data && 0 != data.Length)
                        {
                            // 格納した印刷に使用される出力環境オブジェクトを取得する。
                            BasePrinterSetting objStartSetting = m_aobjTransactionPrint[iStationIndex].GetStartSetting();
                            // The settings captured when the transaction started are used, not the
                            // current ones, so setting changes made during the transaction do not
                            // alter the settings sent with it.
                            BasePrinterSetting objPrintSetting = m_aobjTransactionPrint[iStationIndex].GetPrintSetting();

                            // 引数を設定する。
                            OutputDataStruct objWriteData = new OutputDataStruct();
                            // The collected bytes and both settings are packed into one
                            // OutputDataStruct, with true passed as the fourth argument.
                            objWriteData.SetDataInformation(data, objStartSetting, objPrintSetting, true);
                            // 出力を行う。

                            try
                            {
                                // m_objPrintStruct is set before the send because SendOutputData
                                // attaches it to the output when m_IsWriteToEJ is true. The
                                // finally block resets it to null so these statistics cannot reach
                                // a later send.
                                m_objPrintStruct = m_aobjTransactionPrint[iStationIndex].GetStatisticsPrintStruct();
                                SendOutputData(objWriteData, bAsyncMode, true, false);
                                // Statistics are reported to the service helper only after a send
                                // that returned without throwing.
                                m_objServiceHelper.SetPrintData(m_objPrintStruct);
                            }
                            catch (PosControlException pe)
                            {
                                throw pe;
                            }
                            finally
                            {
                                m_objPrintStruct = null;
                            }
                        }
                        // トランザクション印刷用のフィールドにクリアする。
                        m_aobjTransactionPrint[iStationIndex].FlushData();
                        m_aobjTransactionPrint[iStationIndex] = null;
                    }
                    break;
            }
        }

        /// <summary>
        /// <p>漢字を使用した文字の機種依存を設定をまとめました。</p>
        /// </summary>
        /// <param name="iKanjiType">漢字タイプ</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void SetCharacterSetProperties(int iKanjiType)
        {
            // iDefault feeds GetInternalCharConst at the end. An unrecognised kanji type leaves
            // every list and setting untouched and uses 437.
            int iDefault = 437;

            switch (iKanjiType)
            {
                // Each case sets the selectable character set list, the current character set, a
                // CapCharacterSet value and the printer's own character set. The lists share a
                // common core and differ only in the one Asian entry the kanji cases add.
                case 1: // 漢字なし
                    // アジア用文字セットは使用しない。
                    iDefault = 437;
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 999, 1252 });
                    m_objProperties.SetCharacterSet(437);       // 基本文字セットを指定する。
                    // The non-kanji case reports capability value 998; every kanji case reports
                    // 11.
                    m_objProperties.SetCapCharacterSet(998);
                    m_objPrinterSetting.SetCharacterSet(437);
                    break;
                case 2:// 日本
                    // Example: kanji type 2 sets 932 as current and default and adds 932 to the
                    // list, so 932 also becomes the input to GetInternalCharConst below.
                    iDefault = 932;
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 932, 999, 1252 });
                    m_objProperties.SetCharacterSet(932);       // 基本文字セットを指定する。
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(932);
                    break;
                case 4:// 台湾
                    iDefault = 950;
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 950, 999, 1252 });
                    m_objProperties.SetCharacterSet(950);       // 基本文字セットを指定する。
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(950);
                    break;
                case 8:// 中国
                    iDefault = 936;
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 936, 999, 1252 });
                    m_objProperties.SetCharacterSet(936);       // 基本文字セットを指定する。
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(936);
                    break;
                // The GB18030 case reports 936 to the application but gives 18030 to the printer
                // setting. It also sets bit 16 in m_iSupportFunction; nothing here clears that
                // bit, so it stays set if the method later runs with another type.
                case 16:// 中国(GB18030)
                    iDefault = 936;
                    m_objProperties.SetCharacterSetList(new int[] { 255, 437, 850, 852, 858, 860, 863, 865, 866, 936, 999, 1252 });
                    m_objProperties.SetCharacterSet(936);       // 基本文字セットを指定する。
                    m_objProperties.SetCapCharacterSet(11);
                    m_objPrinterSetting.SetCharacterSet(18030);
                    m_iSupportFunction |= 16;
                    break;
                default:
                    break;
            }

            // If the configuration says an international character set is in use, the printer
            // setting keeps that value. Otherwise it is derived from iDefault; for example, kanji
            // type 8 gives GetInternalCharConst(936).
            if (false == m_bXmlUsedInterCharacterSet)
            {
                // 初期値を設定する。
                int iValue = GetInternalCharConst(iDefault);
                m_objPrinterSetting.SetInternationalCharacter(iValue);
            }
        }

        /// <summary>
        /// <p>プロパティの値を設定します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void UpdateProperties()
        {
            // Only station index 0, the receipt, is configured here.
            int iStationIndex = 0;
            // 漢字フォント。
            int iKanjiFont = (int)m_objPrinterInit.GetDeviceSetting(2);
            // Device setting 2 holds the kanji type and is dispatched to
            // SetCharacterSetProperties, whose cases are 1, 2, 4, 8 and 16.
            SetCharacterSetProperties(iKanjiFont);

            // 用紙の情報
            int iPaperInfo = (int)m_objPrinterInit.GetDeviceSetting(3);
            // モデルによって異なる内容
            int iModel = (int)m_objPrinterInit.GetDeviceSetting(1);

            /////////////////////////////////////

            int iHeight = 1662;        // ドット

            // Width starts at the 80 mm value and height at the single-color value; both are
            // overwritten below.
            int iWidth = 512;          // ドット

            // ２色の種類
            if (2 == (iModel & 2))
            {
                // Bit 0x02 of device setting 1 is the two-color flag written by
                // SetInitInformation. Two-color halves the page height from 1662 to 831 dots and
                // reports color capability 3 instead of 1.
                iHeight = 831;         // ドット

                m_objProperties.SetCapStn2Color(true, iStationIndex);
                m_objProperties.SetCapStnColor(3, iStationIndex);
            }
            else
            {
                m_objProperties.SetCapStn2Color(false, iStationIndex);
                m_objProperties.SetCapStnColor(1, iStationIndex);

                iHeight = 1662;        // ドット
            }
            // ページの最大高さを設定する。
            m_objCapStruct.SetMaxPageHeight(iHeight, iStationIndex);

            /////////////////////////////////////

            long lIndependentProperties;

            // 用紙サイズによって１行あたりの文字数などが異なる。
            int iFmNumber = ((iPaperInfo & 0xFFFF) / 100);
            // The low 16 bits of the paper information are divided by 100. For example, a low word
            // of 5800 gives 58 and selects the narrow branch; any other result is treated as wide
            // paper.
            if (iFmNumber == 58)
            {
                //58mm => 最大文字数は40文字
                int iLineChars = m_objProperties.GetStnLineChars(iStationIndex);
                // LineChars is forced into the 58 mm list {30, 40}. 30 and 40 are kept, 56 (the
                // wide maximum) maps to 40, and any other value, such as 42, maps to 30.
                switch (iLineChars)
                {
                    case 30:
                            //なにもしない
                        break;
                    case 40:
                            //なにもしない
                        break;
                    default:
                        // 設定された文字数が、取得できない場合は、最大値を設定する。
                        if (iLineChars == 56)
                        {
                            m_objProperties.SetStnLineChars(40, iStationIndex);
                            break;
                        }
                        m_objProperties.SetStnLineChars(30, iStationIndex);
                        break;
                }

                // The list, the 360-dot line width and the 12 sideways lines are set after the
                // adjustment, so the current LineChars is a member of the new list.
                m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
                m_objProperties.SetStnLineWidth(360, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);

                iWidth = 360;          // ドット
            }
            else
            {
                //80mm=> 最大文字数 56
                int iLineChars = m_objProperties.GetStnLineChars(iStationIndex);
                // For wide paper only 42 and 56 are kept. Anything else, including 30 or 40 left
                // over from a narrow setup, becomes 42.
                switch (iLineChars)
                {
                    case 42:
                            //なにもしない
                        break;
                    case 56:
                            //なにもしない
                        break;
                    default:
                        m_objProperties.SetStnLineChars(42, iStationIndex);
                        break;
                }

                // The wide list {42, 56}, a 512-dot line width and 17 sideways lines replace any
                // narrow values.
                m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);
                m_objProperties.SetStnLineWidth(512, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);

                iWidth = 512;          // ドット

            }
            // ページモードの印刷可能領域の設定する。
            m_objProperties.SetPageModeArea(new Size(iWidth, iHeight), iStationIndex);

            // 用紙をカットするまでに印刷できる最大行数を更新する
            UpdateRecLinesToPaperCut();
            // 横印刷時に印字可能な最大行数を設定する。
            UpdateSidewaysMaxLines(iStationIndex);
            // 横印刷時に印字可能な最大桁数を設定する。
            UpdateSidewaysMaxChars(iStationIndex);

            // プリンタ独立プロパティを設定する。
            lIndependentProperties = 1280;
            // The independent-properties value 1280 is passed unchanged. Buffering then defaults
            // to off, and the typeface, typeface name and escape-sequence flag are reset to 0 or
            // empty.
            m_objPrinterSetting.SetIndependentProperties(lIndependentProperties);
            // 印刷データのバッファへの格納で初期設定とする。
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);

            // The station is set on the printer setting before cloning, so the snapshot below
            // belongs to station 0.
            m_objPrinterSetting.SetStation(iStationIndex);
            // m_objDeviceSetting is taken through Clone only after every setting above is applied,
            // so moving this line earlier would leave later settings out of the snapshot.
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();

            // The snapshot, not m_objPrinterSetting, receives UpdateProperties with a null
            // argument.
            m_objDeviceSetting.UpdateProperties(null);
        }

        /// <summary>
        /// <p>Receipt（兼Slip）集のプロパティ値を初期化します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void InitializeReceiptProperties()
        {
            // ---------- CapXXXXXX Properties ----------
            // 印刷面が2色かどうかを設定する。
            int iStationIndex = 0;

            // Capability flags start as fixed defaults: italic and stamp are off and mark feed is
            // 0, while barcode, bitmap, bold, rotations, page mode, sensors and paper cut are on.
            m_objProperties.SetCapStn2Color(false, iStationIndex);
            m_objProperties.SetCapStnBarCode(true, iStationIndex);
            m_objProperties.SetCapStnBitmap(true, iStationIndex);
            m_objProperties.SetCapStnBold(true, iStationIndex);
            m_objProperties.SetCapStnCartridgeSensor(0, iStationIndex);
            m_objProperties.SetCapStnColor(1, iStationIndex);
            m_objProperties.SetCapStnDhigh(true, iStationIndex);
            m_objProperties.SetCapStnDwide(true, iStationIndex);
            m_objProperties.SetCapStnDwideDhigh(true, iStationIndex);
            m_objProperties.SetCapStnEmptySensor(true, iStationIndex);
            m_objProperties.SetCapStnItalic(false, iStationIndex);
            m_objProperties.SetCapStnLeft90(true, iStationIndex);
            m_objProperties.SetCapRecMarkFeed(0);
            m_objProperties.SetCapStnNearEndSensor(true, iStationIndex);
            m_objProperties.SetCapRecPapercut(true);
            m_objProperties.SetCapStnPresent(true, iStationIndex);
            m_objProperties.SetCapStnRight90(true, iStationIndex);
            m_objProperties.SetCapStnRotate180(true, iStationIndex);
            m_objProperties.SetCapRecStamp(false);
            m_objProperties.SetCapStnUnderline(true, iStationIndex);
            m_objProperties.SetCapStnPageMode(true, iStationIndex);

            // バーコードの回転機能のリストを設定する。
            m_objProperties.SetStnBarCodeRotationList(
                new int[] { (int)PrintRotation.Normal, (int)PrintRotation.Right90, (int)PrintRotation.Left90, (int)PrintRotation.Rotate180 },
                iStationIndex);
            // ビットマップの回転機能のリストを設定する。
            m_objProperties.SetStnBitmapRotationList(
                new int[] { (int)PrintRotation.Normal, (int)PrintRotation.Right90, (int)PrintRotation.Left90, (int)PrintRotation.Rotate180 },
                iStationIndex);

            // Cartridge state 0x10000000 and current cartridge 1 are passed as given; the station
            // starts not empty and not near end.
            m_objProperties.SetStnCartridgeState(0x10000000, iStationIndex);
            m_objProperties.SetStnCurrentCartridge(1, iStationIndex);
            m_objProperties.SetStnEmpty(false, iStationIndex);
            m_objProperties.SetStnLetterQuality(false, iStationIndex);

            // These defaults assume 80 mm single-color paper; the 58 mm and two-color blocks below
            // override parts of them.
            m_objProperties.SetStnLineChars(42, iStationIndex);
            m_objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationIndex);

            // Line height 24 and spacing 30 are in dots and match the station setting values
            // applied further down.
            m_objProperties.SetStnLineHeight(24, iStationIndex);
            m_objProperties.SetStnLineSpacing(30, iStationIndex);
            m_objProperties.SetStnLineWidth(512, iStationIndex);
            m_objProperties.SetStnNearEnd(false, iStationIndex);
            // Sideways max chars starts at 138 and is rewritten below to 69 or 138, depending on
            // m_bXmlTwoColor.
            m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);
            m_objProperties.SetStnSidewaysMaxLines(17, iStationIndex);

            // ページモードのデヴァイスを設定する。
            m_objProperties.SetPageModeDescriptor(15, iStationIndex);
            // ページモードの印刷方向を設定する。
            m_objProperties.SetPageModePrintDirection(1, iStationIndex);

            // The page-mode print area starts empty at the origin, with the horizontal and
            // vertical positions at 0.
            m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStationIndex);
            m_objProperties.SetPageModeHorizontalPosition(0, iStationIndex);
            m_objProperties.SetPageModeVerticalPosition(0, iStationIndex);

            // 用紙をカットするまでに印刷できる最大行数を設定する。
            m_objProperties.SetRecLinesToPaperCut(5);

            // ページモードの印刷可能領域の設定する。
            int iWidth = 512;     // ドット
            // Here the page size comes from the configuration values m_iXmlRecPaperSize and
            // m_bXmlTwoColor. UpdateProperties derives the same size from device settings 1 and 3
            // instead.
            int iHeight = 1662;   // ドット

            // A configured paper size of 58 switches to the narrow list {30, 40}, a 360-dot line
            // width and 12 sideways lines. Any other value keeps the 80 mm defaults.
            if (58 == this.m_iXmlRecPaperSize)
            {
                m_objProperties.SetStnLineChars(30, iStationIndex);
                m_objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationIndex);
                m_objProperties.SetStnLineWidth(360, iStationIndex);
                m_objProperties.SetStnSidewaysMaxLines(12, iStationIndex);
                iWidth = 360;     // ドット
            }

            // Two-color halves both the sideways character count (138 to 69) and the page height
            // (1662 to 831), matching the heights used in UpdateProperties and
            // InitializeRecUsingCommand.
            if (m_bXmlTwoColor)
            {
                // 横印刷時に印字可能な最大桁数を設定する。
                m_objProperties.SetStnSidewaysMaxChars(69, iStationIndex);

                // 印刷面が2色かどうかを設定する。
                m_objProperties.SetCapStn2Color(true, iStationIndex);
                // Color capability 3 goes with two-color; the single-color default of 1 from above
                // stays otherwise.
                m_objProperties.SetCapStnColor(3, iStationIndex);

                // ２色の設定
                iHeight = 831;        // ドット
            }
            else
            {
                // 横印刷時に印字可能な最大桁数を設定する。
                m_objProperties.SetStnSidewaysMaxChars(138, iStationIndex);

                iHeight = 1662;       // ドット
            }
            // ページモードの印刷可能領域の設定する。
            m_objProperties.SetPageModeArea(new Size(iWidth, iHeight), iStationIndex);

            // 用紙をカットするまでに印刷できる最大行数を設定する。
            m_objProperties.SetRecLinesToPaperCut(5);

            // ---------- m_aobjStationIndex Instance ----------

            m_aobjStationSetting[iStationIndex].SetFontIndex(0);
            // Alignment -1 and font index 0 form the starting station state. The character sizes
            // match font 0 in InitializeRecUsingCommand: 12 by 24 dots single-byte, 24 by 24
            // double-byte, and 21 dots above the baseline.
            m_aobjStationSetting[iStationIndex].SetAlignment(-1);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharWidth(24);
            m_aobjStationSetting[iStationIndex].SetCurrent2ByteCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetCurrentCharHeight(24);
            m_aobjStationSetting[iStationIndex].SetCurrentCharWidth(12);
            m_aobjStationSetting[iStationIndex].SetCurrentCharAboveBaseLine(21);
            m_aobjStationSetting[iStationIndex].SetLeftMargin(0);
            m_aobjStationSetting[iStationIndex].SetLetterQuality(0);
            m_aobjStationSetting[iStationIndex].SetLineHeight(24);
            // Line height 24 and spacing 30 repeat the property values set above, so the station
            // setting and the properties start out in agreement.
            m_aobjStationSetting[iStationIndex].SetLineSpacing(30);
            m_aobjStationSetting[iStationIndex].SetRotationMode((int)PrintRotation.Normal);

            // 印刷の環境を設定する。
            SetPrinterSetting(iStationIndex);

            // ファイルから取得する１行あたりの文字数が出力できるかどうか判断する。
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                // An empty configured string means no override. Otherwise Int32.Parse throws
                // FormatException for non-numeric text before the property or the station setting
                // is changed.
                int iChars = System.Int32.Parse(m_strXmlRecCharactersPerLine);
                m_objProperties.SetStnLineChars(iChars, iStationIndex);
                // Both the property and the station setting are updated, so the configured value
                // wins over the paper-size defaults above.
                SetLineChars(iStationIndex, iChars);
            }

            // ファイルから取得する行間値が出力できるかどうか判断する。
            if (m_iXmlRecLineSpacing != -1)
            {
                // -1 marks an unset line spacing. Any other configured value is written to the
                // property and applied through SetLineSpacing with false as its third argument.
                int iLineSpacing = m_iXmlRecLineSpacing;
                m_objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);
                SetLineSpacing(iStationIndex, iLineSpacing, false);
            }
        }

        /// <summary>
        /// <p>CommandTagの初期設定を行います。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void InitializeUsingCommand()
        {
            // nRecStationと仮定する。
            InitializeRecUsingCommand(m_objCapStruct, m_aobjCommandSetter[0]);
        }

        /// <summary>
        /// <p>プリンタの仕様に合わせたCommandCreatorを生成します。</p>
        /// <p>ステーションのCommandSetterがnullの場合は、objCommandSetterを初期化して返却します。 </p>
        /// </summary>
        /// <param name="iStationIndex">ステーション番号</param>
        /// <param name="objCommandSetter">コマンドを設定するクラス</param>
        /// <returns>コマンドを作成するインスタンス</returns>
        public virtual BaseCommandCreator GetCommandCreator(int iStationIndex, BaseCommandSetter objCommandSetter)
        {
            // If the station has no command setter yet, the caller's setter is filled using a
            // fresh capability struct rather than m_objCapStruct, so shared capabilities stay
            // untouched. The setter itself is then returned as the creator.
            if (null == m_aobjCommandSetter[iStationIndex])
            {
                DeviceCapabilityStruct objCapStruct = new DeviceCapabilityStruct();
                InitializeRecUsingCommand(objCapStruct, objCommandSetter);

                return objCommandSetter;
            }

            // When a setter already exists, the caller's argument is ignored and the
            // single-argument overload decides.
            return GetCommandCreator(iStationIndex);
        }

        /// <summary>
        /// <p>レシートで使用するデバイスコマンドの仕様を初期化する。</p>
        /// </summary>
        /// <param name="objCapStruct">デバイスコマンドの仕様</param>
        /// <param name="objCommandSetter">コマンドを設定するクラス</param> 
        /// <exception cref="PosControlException">IllegalParameterExceptionが発生した場合に発生します。
        /// </exception>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected virtual void InitializeRecUsingCommand(DeviceCapabilityStruct objCapStruct, BaseCommandSetter objCommandSetter)
        {
            // Only station 0 is described. Every value is written into the struct passed in:
            // m_objCapStruct from InitializeUsingCommand, or a fresh one from GetCommandCreator.
            int iStationIndex = 0;

            objCapStruct.SetDefaultCharHeight(24, iStationIndex);
            objCapStruct.SetDefaultCharWidth(12, iStationIndex);

            objCapStruct.SetCapAlignment(true, iStationIndex);
            objCapStruct.SetBaseLineDots(21, iStationIndex);
            objCapStruct.SetCapLeftMargin(true, iStationIndex);
            objCapStruct.SetCapReverseVideo(true, iStationIndex);
            objCapStruct.SetCapShading(false, iStationIndex);
            objCapStruct.SetCutterType(32, iStationIndex);
            // The cutter type, head-to-cutter distance, head type and kanji font settings are
            // fixed values passed as given to the command layer.
            objCapStruct.SetDistanceHeadToCutter(145, iStationIndex);
            objCapStruct.SetDistanceStampToCutter(0, iStationIndex);
            objCapStruct.SetFixedKanjiFont(0, iStationIndex);
            objCapStruct.SetHeadType(3, iStationIndex);

            objCapStruct.SetKanjiFontNumber(1, iStationIndex);
            // Line spacing ranges from 1 to 255 and fonts scale up to 8 times in each direction.
            // The resolution is 180 by 180 dpi, which PrintBarCode reads back from m_objCapStruct
            // to convert map-mode units to dots.
            objCapStruct.SetLineSpacingMax(255, iStationIndex);
            objCapStruct.SetLineSpacingMin(1, iStationIndex);
            objCapStruct.SetMaxTimesFontHeight(8, iStationIndex);
            objCapStruct.SetMaxTimesFontWidth(8, iStationIndex);
            objCapStruct.SetPrintDpiX(180, iStationIndex);
            objCapStruct.SetPrintDpiY(180, iStationIndex);
            // A reverse-feed maximum of 0 declares no reverse feed; underline thickness goes up to
            // 2.
            objCapStruct.SetReverseFeedMax(0, iStationIndex);
            objCapStruct.SetStationPresent(true, iStationIndex);
            objCapStruct.SetUnderLineThicknessMax(2, iStationIndex);

            int iMaxHeight = 0;
            // ２色が選択されているかどうかを判断する。
            if (m_bXmlTwoColor)
            {
                // Same rule as the property setup: 831 dots for two-color, 1662 otherwise.
                iMaxHeight = 831;
            }
            else
            {
                iMaxHeight = 1662;
            }
            objCapStruct.SetMaxPageHeight(iMaxHeight, iStationIndex);

            // Font 0 is 12 by 24 dots with 24 by 24 kanji, all with unit 0.
            CharacterInformationStruct objStandardFormat = new CharacterInformationStruct();
            objStandardFormat.SetFontType(0);
            objStandardFormat.SetWidth(12);
            objStandardFormat.SetHeight(24);
            objStandardFormat.SetUnit(0);
            objStandardFormat.SetKanjiWidth(24);
            objStandardFormat.SetKanjiHeight(24);
            objStandardFormat.SetKanjiUnit(0);

            // Font 1 is cloned from font 0, so it keeps the kanji size and unit and changes only
            // its type and its single-byte size, to 9 by 17.
            CharacterInformationStruct objStandardFormat2 = (CharacterInformationStruct)objStandardFormat.Clone();
            objStandardFormat2.SetFontType(1);
            objStandardFormat2.SetWidth(9);
            objStandardFormat2.SetHeight(17);
            objStandardFormat2.SetUnit(0);

            objCapStruct.SetFontInfo(objStandardFormat, 0, iStationIndex);
            objCapStruct.SetFontInfo(objStandardFormat2, 1, iStationIndex);

            // Capabilities are attached to the setter before any command string. This setter is
            // the object GetCommandCreator can return as the creator.
            objCommandSetter.SetDeviceCapability(objCapStruct);

            // Each command string is a control-character constant (ESC, GS, FS, SOH, CAN or FF)
            // plus its letters; clear-data and clear-error are empty strings. An
            // IllegalParameterException from any setter stops the remaining assignments and is
            // rethrown as error -1 with extended code 0.
            try
            {
                objCommandSetter.SetCommandAlignment(ESC + "a");
                objCommandSetter.SetCommandBold(ESC + "E");
                objCommandSetter.SetCommandClearData("");
                objCommandSetter.SetCommandClearError("");
                objCommandSetter.SetCommandCodepage(ESC + "t");
                // The color and real-time status commands are given as literal strings instead of
                // being built from the constants.
                objCommandSetter.SetCommandColor("\u001D(N\u0002\u00000");
                objCommandSetter.SetCommandCutter(GS + "V");
                objCommandSetter.SetCommandFont(ESC + "!");
                objCommandSetter.SetCommandFontSize(GS + "!");
                objCommandSetter.SetCommandFontType(ESC + "M");
                objCommandSetter.SetCommandGetMaintenance(GS + "g2");
                objCommandSetter.SetCommandGetStatusRealTime("\u0010\u0004");
                objCommandSetter.SetCommandInternationalChar(ESC + "R");
                objCommandSetter.SetCommandKanjiUnderline(FS + "-");
                objCommandSetter.SetCommandLeftMargin(GS + "L");
                objCommandSetter.SetCommandLineHead(ESC + "d" + SOH);
                objCommandSetter.SetCommandPageBegin(ESC + "L" + ESC + "W");
                objCommandSetter.SetCommandPageCancel(CAN.ToString());
                objCommandSetter.SetCommandPagePrint(FF.ToString());
                objCommandSetter.SetCommandPanelSwitch(ESC + "c5");
                // Position commands are registered by index, and indices 0 and 1 use different
                // prefixes.
                objCommandSetter.SetCommandPosition(0, ESC + "$");
                objCommandSetter.SetCommandPosition(1, GS + "$");
                objCommandSetter.SetCommandPrintFlashBitmap(FS + "p");
                objCommandSetter.SetCommandPrintLF(ESC + "d");
                objCommandSetter.SetCommandQuality(GS + "b");
                objCommandSetter.SetCommandResetMaintenance(GS + "g0");
                objCommandSetter.SetCommandReverseVideo(GS + "B");
                objCommandSetter.SetCommandSelectPrinter(ESC + "=" + SOH);
                objCommandSetter.SetCommandSetLF(ESC + "3");
                objCommandSetter.SetCommandUnderline(ESC + "-");
                objCommandSetter.SetCommandUnitFeed(ESC + "J");
                objCommandSetter.SetCommandUpsideDown(ESC + "{");

                // Page-mode begin is registered for index 0 alone, separately from the combined
                // page-begin string set above.
                objCommandSetter.SetCommandPageModeBegin(0, ESC + "L");
                objCommandSetter.SetCommandPageModeClear(CAN.ToString());
                objCommandSetter.SetCommandPageModePrintDirection(ESC + "T");
                objCommandSetter.SetCommandPageModePrintArea(ESC + "W");
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
            {
                throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), 0, e);
            }
        }

        /// <summary>
        /// <p>オープン時に確定するプリンタの仕様を設定します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20        
        protected override void SetInitInformation()
        {
            // Device setting 1 starts as 1 and gains bit 0x02 for two-color, so two-color gives 3
            // and single color gives 1. UpdateProperties tests that bit. The base call runs
            // afterwards, with the setting already in place.
            int iModel = 1; // model = T88Vとの値

            // ２色の場合は0x02を立てる
            if (m_bXmlTwoColor)
            {
                iModel |= 0x02;
            }
            m_objPrinterInit.SetDeviceSetting(1, iModel);
            base.SetInitInformation();
        }

        /// <summary>
        /// <p>サポートするバーコードの情報を設定します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20  
        protected override void SetBarCodeList()
        {
            // Every entry is added for station 0. The final two use BarCodeType constants, unlike
            // the BarCodeSymbology values before them.
            int iStationIndex = 0;

            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Upca);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Upce);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan8);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan8);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan13);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.EanJan13);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code39);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Itf);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Codabar);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code93);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code128);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Code128Parsed);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.QRCode);
            this.AddBarCodeList(iStationIndex, (int)BarCodeSymbology.Pdf417);
            this.AddBarCodeList(iStationIndex, BarCodeType.QRCODEMODEL1);
            this.AddBarCodeList(iStationIndex, BarCodeType.QRCODEMODEL2);
        }

        /// <summary>
        /// <p>画像出力で使用するコマンド情報を生成します。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void CreateImageCommandStruct()
        {
            // Holds up to three entries in order: NV first when m_objNVControl exists, then
            // raster, then bit image. Without NV the array is sized 2, so no null slot remains.
            ImageCommandInfo[] imgCmdInfos = new ImageCommandInfo[3];

            int index = 0;

            // NV 用

            if (null == m_objNVControl)
            {
                // NVがなければ、配列のサイズを変更
                imgCmdInfos = new ImageCommandInfo[2];
            }
            else
            {
                ImageCommandInfo imgCmdInfo = new ImageCommandInfo();
                ImageCommandStruct imgCmdStruct = new ImageCommandStruct();

                // The NV entry is flagged for SetBitmap only (PrintBitmap false), for both normal
                // and sideways output, at scale 1.
                imgCmdStruct.SetCommandType(802);
                imgCmdStruct.SetHeightScale(1);
                imgCmdStruct.SetWidthScale(1);

                imgCmdInfo.SetNormal(true);
                imgCmdInfo.SetSideway(true);
                imgCmdInfo.SetPrintBitmap(false);
                imgCmdInfo.SetSetBitmap(true);

                imgCmdInfo.SetImageCommandStruct(imgCmdStruct);

                // index advances after each store, so the raster entry lands in slot 1 with NV and
                // slot 0 without.
                imgCmdInfos[index++] = imgCmdInfo;
            }

            // ラスター用

            ImageCommandInfo imgCmdInfo2 = new ImageCommandInfo();
            ImageCommandStruct imgCmdStruct2 = new ImageCommandStruct();

            // The raster entry uses function type 0 and, like NV, is flagged for SetBitmap only.
            imgCmdStruct2.SetCommandType(257);
            imgCmdStruct2.SetHeightScale(1);
            imgCmdStruct2.SetWidthScale(1);
            imgCmdStruct2.SetFunctionType(0);

            imgCmdInfo2.SetNormal(true);
            imgCmdInfo2.SetSideway(true);
            imgCmdInfo2.SetPrintBitmap(false);
            imgCmdInfo2.SetSetBitmap(true);

            imgCmdInfo2.SetImageCommandStruct(imgCmdStruct2);

            imgCmdInfos[index++] = imgCmdInfo2;

            // ビットイメージ用
            ImageCommandInfo imgCmdInfo3 = new ImageCommandInfo();
            ImageCommandStruct imgCmdStruct3 = new ImageCommandStruct();

            // Command types 802, 257 and 34 are passed as given. AdjustImageStruct treats a type
            // as bit image when bit 32 is set and bit 256 is clear: 34 qualifies, while 257 and
            // 802 both have bit 256 set.
            imgCmdStruct3.SetCommandType(34);
            imgCmdStruct3.SetHeightScale(1);
            imgCmdStruct3.SetWidthScale(1);
            // The bit-image maximum command height starts at 128; AdjustImageStruct sets this
            // maximum again on the bit-image struct it is given.
            imgCmdStruct3.SetMaxCommandHeight(128);

            imgCmdInfo3.SetNormal(true);
            imgCmdInfo3.SetSideway(true);
            // Of the three entries, only the bit image is flagged for both PrintBitmap and
            // SetBitmap.
            imgCmdInfo3.SetPrintBitmap(true);
            imgCmdInfo3.SetSetBitmap(true);

            imgCmdInfo3.SetImageCommandStruct(imgCmdStruct3);

            imgCmdInfos[index++] = imgCmdInfo3;

            // Image commands are bound to station 0 and are not station-independent; the download
            // memory size passed is 1536.
            m_objImageCommandControl.SetIndependedStation(false);
            m_objImageCommandControl.SetStationIndex(0);
            m_objImageCommandControl.SetImageCommandInfo(imgCmdInfos);

            m_objImageCommandControl.SetDownloadMemorySize(1536);
        }

        /// <summary>
        /// <p>ＮＶグラフィックスをダウンロードできるかどうかのチェックを行います。</p>
        /// </summary>
        /// <param name="iWidth">グラフ幅</param>
        /// <param name="iHeight">グラフ高</param>
        /// <param name="iColor">色相数</param>
        /// <param name="iDownloadFreeSize">ダウンロードに使用しているバッファサイズ</param>
        /// <returns>ダウンロード可能な場合はtrue,不可の場合はfalse</returns>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override bool CheckGraphDownloadSize(int iWidth, int iHeight, int iColor, int iDownloadFreeSize)
        {
            // Needed size = height × bytes per row × colors + a 24-byte command overhead, plus one
            // byte per extra color. Example: 100 by 50 with 2 colors gives (107 / 8 = 13) bytes
            // per row, 50 × 13 × 2 = 1300, plus 25, totalling 1325. This fits only if
            // iDownloadFreeSize is at least 1325.
            int iNvCommandLength = 24;
            // One color adds nothing to the overhead; each color beyond the first adds one byte.
            if (1 != iColor)
            {
                iNvCommandLength += (iColor - 1);
            }

            // 必要なバイト数
            //   高さ * ((幅 + 7) / 8)
            // * 色種類
            // + コマンド長
            if ((iHeight * ((iWidth + 7) / 8)) * iColor + iNvCommandLength > iDownloadFreeSize)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// <p>画像出力用のコマンド情報を調整します。</p>
        /// </summary>
        /// <param name="iStationIndex">ステーションインデックス</param>
        /// <param name="iRotateMode">回転状態</param>
        /// <param name="objCommandStruct">画像出力用のコマンド情報</param>
        /// <param name="objDataStruct">画像出力で使用するデータ</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void AdjustImageStruct(int iStationIndex, int iRotateMode, ImageCommandStruct objCommandStruct, ImageDataStruct objDataStruct)
        {
            // Sideways means Right90 or Left90; Rotate180 is not sideways and can still use the
            // DMA path below.
            bool bSideWays = ((int)PrintRotation.Right90 == iRotateMode || (int)PrintRotation.Left90 == iRotateMode);

            int iCmdType = objCommandStruct.GetCommandType();
            // In barcode-image mode, every command struct passed in has function type 0 and scale
            // 1 forced, whatever its command type, so no scaling is requested for that output.
            if (null != m_BarCodeImageStruct)
            {
                // サブタイプは0で行う。
                objCommandStruct.SetFunctionType(0);
                // 倍率は1で行う。
                objCommandStruct.SetWidthScale(1);
                objCommandStruct.SetHeightScale(1);
            }
            // Bit Image か?
            if (32 == (iCmdType & 32)
                &&
                256 != (iCmdType & 256))
            {
                // Applies to bit images, which have bit 32 set and bit 256 clear. The height
                // starts at 512 and halves to 256 with DMA adjustment (not sideways, port type
                // non-zero), then is divided by the color count. Example: DMA with two colors
                // gives 256 / 2 = 128.
                int iMaxHeight = 512;

                // ＤＭＡ転送を使用するかどうかを確認

                if ((!bSideWays) // 90°回転していない
                  && (0 != m_iXmlPortType) // ポート種別が0以外
                )
                {
                    // DMA adjustment is recorded on the data struct, so the image data and the
                    // command height are adjusted together.
                    objDataStruct.SetAdjustingWithDMA(true);
                    iMaxHeight >>= 1;
                }

                // GetColor() must return at least one entry here; an empty array would divide by
                // zero.
                objCommandStruct.SetMaxCommandHeight((iMaxHeight / objDataStruct.GetColor().Length));
            }
        }

        /// <summary>
        /// <p>DirectIOコマンドを実行します。</p>
        /// <p>バーコード画像出力モードの設定をここで行い、それ以外はベースクラスで処理します。</p>
        /// </summary>
        /// <param name="command">コマンド番号</param>
        /// <param name="data">コマンドのデータ</param>
        /// <param name="obj">コマンドのオブジェクト</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // Locking this serialises DirectIO with PrintBarCode and PrintMemoryBitmap, which lock
            // the same object. Barcode-image mode therefore cannot change during a locked barcode
            // print.
            lock (this)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();

                // A null object argument is refused for every command number, including those
                // passed on to the base class.
                if (null == obj)
                {
                    throw new PosControlException("The 3rd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                switch (command)
                {
                    // Commands 100 and 200 go to the base with m_IsWriteToEJ raised, so output the
                    // base sends through SendOutputData is tagged for EJ. The flag is lowered
                    // after the switch.
                    case 100:
                        // EJへ出力
                        m_IsWriteToEJ = true;
                        base.DirectIO(command, ref data, ref obj);
                        break;
                    case 200:
                        // EJへ出力
                        m_IsWriteToEJ = true;
                        base.DirectIO(command, ref data, ref obj);
                        break;
                    case 900:
                        // Command 900 needs language type 2 from the printer initialisation;
                        // otherwise it fails with Illegal 1005.
                        if (2 != m_objPrinterInit.GetLanguageType())
                        {
                            throw new PosControlException("The setting is not supported.",
                                ErrorCode.Illegal, 1005);
                        }
                        // The mode cannot change while any station is in page mode, has an open
                        // transaction or has a non-Normal rotation, so barcode-image mode never
                        // starts or stops in the middle of buffered output.
                        for (int i = 0; i < m_aobjPageMode.Length; i++)
                        {
                            if (null != m_aobjPageMode[i])
                            {
                                if (m_aobjPageMode[i].IsPageMode())
                                {
                                    // Pagemode State
                                    throw new PosControlException("The printer state is illegal.",
                                        ErrorCode.Illegal, 1005);
                                }
                            }
                        }
                        for (int i = 0; i < m_aobjTransactionPrint.Length; i++)
                        {
                            if (null != m_aobjTransactionPrint[i])
                            {
                                // TransactionPrint State
                                throw new PosControlException("The printer state is illegal.",
                                    ErrorCode.Illegal, 1005);
                            }
                        }
                        for (int i = 0; i < m_aobjRotatePrint.Length; i++)
                        {
                            //回転印刷かどうか判断する。
                            if (null != m_aobjRotatePrint[i])
                            {
                                if ((int)PrintRotation.Normal
                                    != m_aobjRotatePrint[i].GetMode())
                                {
                                    // 回転印刷状態 状態異常
                                    throw new PosControlException("The printer state is illegal.",
                                        ErrorCode.Illegal, 1005);
                                }
                            }
                        }
                        ///////////////////////////////////////////////////////////
                        //Param check
                        if (0 == data)
                        {
                            // data 0 turns barcode-image mode off by dropping the struct; every
                            // override that tests m_BarCodeImageStruct then returns to its base
                            // behavior.
                            m_BarCodeImageStruct = null;
                            return;
                        }
                        else
                        {
                            int iVerticalDevision = 0;

                            // The bits above the lowest two select the vertical division: data >>
                            // 2 must be 64, 128 or 256, giving 1, 2 or 4. Example: data 513 gives
                            // 513 >> 2 = 128, so division 2; any other shifted value fails with
                            // 1004.
                            switch (data >> 2)
                            {
                                case 64:    // 2^6
                                    iVerticalDevision = 1;
                                    break;
                                case 128:   // 2^7
                                    iVerticalDevision = 2;
                                    break;
                                case 256:   // 2^8
                                    iVerticalDevision = 4;
                                    break;
                                default:
                                    throw new PosControlException("The 2nd parameter is illegal.",
                                        ErrorCode.Illegal, 1004);
                            }

                            bool bTransparent = false;
                            // The low two bits select the background: 1 is transparent, 2 is
                            // non-transparent, and 0 or 3 is rejected. Example: 513 & 3 = 1,
                            // transparent; 514 gives 2, non-transparent; 512 is rejected.
                            if (1 == (0x03 & data))
                            {
                                //透明
                                bTransparent = true;
                            }
                            else if (2 == (0x03 & data))
                            {
                                //非透明
                                bTransparent = false;
                            }
                            else
                            {
                                throw new PosControlException("The 2nd parameter is illegal.",
                                    ErrorCode.Illegal, 1004);
                            }
                            ///////////////////////////////////////////
                            m_BarCodeImageStruct = new BarCodeImageStruct();

                            // A new struct replaces any earlier one, so issuing 900 again drops
                            // alignment, width, height and quiet zone captured from previous
                            // barcodes.
                            m_BarCodeImageStruct.SetVerticalPosition(iVerticalDevision);
                            m_BarCodeImageStruct.SetTransparent(bTransparent);

                            // The fixed byte sequence is stored as the struct's print speed
                            // command and is used as given.
                            byte[] flatFlag = { 0x1D, 0x28, 0x4B, 0x02, 0, 0x32, 0x06 };
                            m_BarCodeImageStruct.SetPrintSpeedCommand(flatFlag);
                        }
                        break;
                    default:
                        // Any other command goes to the base with the EJ flag not raised; the flag
                        // is still cleared after the switch.
                        base.DirectIO(command, ref data, ref obj);
                        break;
                }
                // EJ出力を解除する。
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>バーコードをプリントします。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="data">バーコードとして印刷するデータ。</param>
        /// <param name="symbology">バーコードの種類。</param>
        /// <param name="height">バーコードの高さ（図形データ単位）を指定。0の場合はデフォルトを使用する。</param>
        /// <param name="width">バーコードの幅（図形データ単位）を指定。0の場合はデフォルトを使用する。</param>
        /// <param name="alignment">バーコードの印刷位置の横位置を決定するために使われるパラメータ。</param>
        /// <param name="textPosition">バーコードデータと同時に印刷。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void PrintBarCode(PrinterStation station, string data, BarCodeSymbology symbology,
            int height, int width, Opos.PointOfService.BarCodeAlignment alignment, BarCodeTextPosition textPosition)
        {
            // The EJ flag is raised only for the receipt station. The finally block lowers it on
            // every exit, including the page-mode return and any exception.
            lock (this)
            {
                if (PrinterStation.Receipt == station)
                {
                    m_IsWriteToEJ = true;
                }
                try
                {
                // Normal mode prints the barcode. The else branch (barcode-image mode) validates
                // in the same way but only captures geometry into m_BarCodeImageStruct for a later
                // SetBitmap.
                if (null == m_BarCodeImageStruct)
                {
                    int iStation = (int)station;
                    int iSymbology = (int)symbology;
                    int iAlignment = (int)alignment;
                    int iTextPosition = (int)textPosition;

                    // オープン状態のチェック
                    CheckOpenClaimEnable();
                    // The initialised-state check runs only when GetUposVersion returns the string
                    // "false"; the image-mode branch leaves it out.
                    if (jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion() == "false")
                    {
                        // 初期化状態のチェックを行う。 
                        CheckInitialized();
                    }
                    // ステーションインデックスを取得する。 
                    int iStationIndex = GetStationIndex(iStation);

                    // ジャーナルは対応しないので、例外とする
                    if (PrinterStation.Journal == station)
                    {
                        // Journal is rejected explicitly, even when GetStationIndex accepts it.
                        throw new PosControlException("\"station\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }
                    //==================================================
                    // 機能チェック
                    if (false == GetCapBarCode(iStationIndex))
                    {
                        // 機能無しエラー
                        throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
                    }
                    //==================================================
                    //ページモードのこともある
                    if (null != m_aobjPageMode[iStationIndex])
                    {
                        // In page mode, barcode support is checked separately through
                        // CheckPageModePrintBarcode and also fails with 1003.
                        if (true == m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            if (false == this.CheckPageModePrintBarcode(iStationIndex))
                            {
                                // 機能無しエラー
                                throw new PosControlException("There is no function.",
                                    ErrorCode.Illegal, 1003);
                            }
                        }
                    }

                    // それぞれのパラメータチェック：ここから
                    /////////////////////////////////////
                    // 引数チェック
                    int iHeight = height;
                    int iWidth = width;

                    // 引数をチェックする。
                    CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, iHeight, iWidth,
                        iAlignment, iTextPosition);

                    // マップモードの値で高さ、幅、横位置を変換する。
                    int iMapMode = m_objProperties.GetMapMode();
                    // Map mode 1 is dots and needs no conversion. Otherwise only positive height,
                    // width and alignment are converted using the 180 dpi from the capability
                    // struct, so 0 still means default and non-positive alignment values pass
                    // through unchanged.
                    if (1 != iMapMode) // ドット単位以外
                    {
                        // 印刷時に設定する高さ。(ドット単位)
                        if (iHeight > 0)
                        {
                            // The conversion uses the original height argument rather than
                            // iHeight; both hold the same value at this point.
                            iHeight = UnitConversion.ConvertMapToDot(height, iMapMode,
                                m_objCapStruct.GetPrintDpiY(iStationIndex));
                        }
                        // 印刷時に設定する幅。(ドット単位)
                        if (iWidth > 0)
                        {
                            iWidth = UnitConversion.ConvertMapToDot(width, iMapMode,
                                m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                        // 印刷時に設定する横位置。(ドット単位)
                        if (iAlignment > 0)
                        {
                            iAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode,
                                m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                    }

                    // バーコードのデータをシステム内部の文字コードに変換する。
                    byte[] newData = null;
                    try
                    {
                        // Any PosControlException from the conversion is replaced by a generic
                        // data error with code 1004, dropping its original codes.
                        newData = ConvertBarCodeData(data, iSymbology);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("\"data\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }
                    /////////////////////////////////////
                    // それぞれのパラメータチェック：ここまで


                    // バーコードを印刷する。
                    // バーコードのインスタンスを生成する。
                    if (null != m_aobjPageMode[iStationIndex])
                    {
                        // In page mode the barcode takes the page-mode path: the creator gets
                        // alignment 0 and the rotation derived from the page-mode direction. The
                        // return skips the rotation and transaction logic below, while finally
                        // still clears the EJ flag.
                        if (m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            // BarCodeCommand情報を作成するクラスのインスタンスを生成する。
                            BaseBarCodeCommandCreator objCreator = CreateBarCodeInstance(iStationIndex, iHeight, iWidth,
                                // ページモードとTransaction下線は今は無し。
                                0, iTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));

                            // ページモード専用のBarCodePrintの実行する。
                            ExecutePageModePrintBarcode(iStationIndex, iSymbology, iAlignment,
                                newData, objCreator);
                            return;
                        }
                    }

                    // NVImage等と回転時の印刷結果をあわせるためのローカル変数
                    int iMode = (int)PrintRotation.Normal;
                    // Three flags decide how rotation and transactions apply. bSideways is set
                    // when a stored rotation covers barcodes and is 90 degrees. bRotate is set
                    // when the mode is non-Normal but not sideways, so the creator rotates the
                    // barcode itself. bDoubleWidth is set when a transaction is open, so
                    // statistics go to the transaction.
                    bool bSideways = false; // 回転を手動実施
                    bool bRotate = false; // 回転コマンドをバーコードに実施する
                    bool bDoubleWidth = false; // トランザクション印刷中かどうか

                    // 回転印刷のデータを取得する。
                    iMode = m_objProperties.GetRotateSpecial();

                    // A stored rotation replaces the GetRotateSpecial value only if that rotation
                    // applies to barcodes.
                    if ((null != m_aobjRotatePrint[iStationIndex])
                        && (true == m_aobjRotatePrint[iStationIndex].IsRotateBarcode()))
                    {
                        // 格納した回転印刷のデータを取得する。
                        iMode = m_aobjRotatePrint[iStationIndex].GetMode();

                        // 90回転と判断する。
                        if (m_aobjRotatePrint[iStationIndex].IsRotate90())
                        {
                            // 90方向回転印刷を行う。
                            bSideways = true;
                        }
                    }
                    // 指定した回転方向を確認する。
                    iMode = CheckRotatePrint(iStationIndex, iMode, false, false, true);

                    //回転もしくは、印刷の中でラスター変換
                    if ((!bSideways) && (iMode != (int)PrintRotation.Normal))
                    {
                        // Example: Rotate180 with no 90-degree rotation sets bRotate. The creator
                        // receives that mode, and iMode then drops back to Normal for the send.
                        bRotate = true;
                    }

                    if (false == bSideways)
                    {
                        // トランザクション印刷に存在するかどうか判断する。
                        if (null != m_aobjTransactionPrint[iStationIndex])
                        {
                            // bDoubleWidth is evaluated only for non-sideways prints; sideways
                            // output goes through PrintSidewayBarCode whatever the transaction
                            // state.
                            bDoubleWidth = true;
                        }
                    }

                    // BarCodeCommand情報を作成するクラスのインスタンスを生成する。
                    BarCodeCommandStruct objStruct = null;
                    try
                    {
                        // A new creator is built for each call from the converted size, alignment
                        // and text position plus the rotation mode; CreateBarCodeCommand then
                        // produces the command struct.
                        objStruct = CreateBarCodeInstance(iStationIndex, iHeight, iWidth, iAlignment, iTextPosition, iMode).CreateBarCodeCommand(
                            iSymbology, newData, bRotate);

                        // ラスター変換しているので、
                        // この先は、普通の方向で確定する
                        if (true == bRotate)
                        {
                            iMode = (int)PrintRotation.Normal;
                        }
                    }
                    catch (PrintBarCodeException e)
                    {
                        // Barcode errors keep their own code as the extended code under Illegal;
                        // parameter errors become -1.
                        throw new PosControlException(e.GetMessage(), ErrorCode.Illegal, e.GetErrorCode(), e);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                        throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                    }
                    // コマンド＋データを送信する。
                    if (bSideways)
                    {
                        // Sideways barcodes build no statistics struct in this method.
                        PrintSidewayBarCode(iStationIndex, objStruct, iMode);
                    }
                    else
                    {
                        // Statistics estimate a printed character count from the barcode height
                        // and width against the default character size and line spacing, and count
                        // one barcode.
                        StatisticsPrintStruct objPrintStruct = new StatisticsPrintStruct(iStationIndex);
                        objPrintStruct.SetCharPrintedCount(objStruct.GetHeight(), objStruct.GetWidth(),
                            m_objCapStruct.GetDefaultCharHeight(iStationIndex),
                            m_objCapStruct.GetDefaultCharWidth(iStationIndex),
                            m_objPrinterSetting.GetLineSpacing());
                        objPrintStruct.SetBarCodePrintedCount(1);
                        // A clone goes into m_objPrintStruct for SendOutputData to attach when the
                        // EJ flag is set. The original goes either to the service helper directly
                        // or, inside a transaction, to the transaction object, whose statistics
                        // ExecuteTransactionPrint reports when it prints.
                        m_objPrintStruct = (StatisticsPrintStruct)objPrintStruct.Clone();
                        PrintNormalBarCode(iStationIndex, objStruct.GetCommand(), iMode,
                            bDoubleWidth);
                        if (false == bDoubleWidth)
                        {
                            m_objServiceHelper.SetPrintData(objPrintStruct);
                        }
                        else
                        {
                            m_aobjTransactionPrint[iStationIndex].IncrementPrintData(objPrintStruct);
                        }
                        objPrintStruct = null;
                    }
                }
                else
                {
                    // Image-mode branch. It repeats the open, station, journal, capability and
                    // page-mode checks but skips CheckInitialized and all rotation and transaction
                    // handling; RotatePrint and TransactionPrint are refused while this mode is
                    // active.
                    int iStation = (int)station;
                    int iSymbology = (int)symbology;
                    int iAlignment = (int)alignment;
                    int iTextPosition = (int)textPosition;

                    // オープン状態のチェック
                    CheckOpenClaimEnable();

                    // ステーションインデックスを取得する。 
                    int iStationIndex = GetStationIndex(iStation);

                    // ジャーナルは対応しないので、例外とする
                    if (PrinterStation.Journal == station)
                    {
                        throw new PosControlException("\"station\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }
                    //==================================================
                    // 機能チェック
                    if (false == GetCapBarCode(iStationIndex))
                    {
                        // 機能無しエラー
                        throw new PosControlException("There is no function.",
                            ErrorCode.Illegal, 1003);
                    }
                    //ページモードのこともある
                    if (null != m_aobjPageMode[iStationIndex])
                    {
                        if (true == m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            if (false == this.CheckPageModePrintBarcode(iStationIndex))
                            {
                                // 機能無しエラー
                                throw new PosControlException("There is no function.",
                                    ErrorCode.Illegal, 1003);
                            }
                        }
                    }

                    /////////////////////////////////////
                    // それぞれのパラメータチェック：ここから
                    // 引数チェック
                    int iHeight = height;
                    int iWidth = width;

                    // 引数をチェックする。
                    CheckPrintBarCodeParameter(iStationIndex, data, iSymbology, iHeight, iWidth,
                        iAlignment, iTextPosition);

                    // マップモードの値で高さ、幅、横位置を変換する。
                    int iMapMode = m_objProperties.GetMapMode();
                    // Same map-mode conversion as the printing branch: only positive values are
                    // converted, using the capability struct's dpi.
                    if (1 != iMapMode) // ドット単位以外
                    {
                        if (iHeight > 0)
                        {
                            iHeight = UnitConversion.ConvertMapToDot(height, iMapMode,
                                m_objCapStruct.GetPrintDpiY(iStationIndex));
                        }
                        if (iWidth > 0)
                        {
                            iWidth = UnitConversion.ConvertMapToDot(width, iMapMode,
                                m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                        if (iAlignment > 0)
                        {
                            iAlignment = UnitConversion.ConvertMapToDot(iAlignment, iMapMode,
                                m_objCapStruct.GetPrintDpiX(iStationIndex));
                        }
                    }
                    /////////////////////////////////////
                    // バーコードのデータをシステム内部の文字コードに変換する。
                    byte[] newData = null;
                    try
                    {
                        newData = ConvertBarCodeData(data, iSymbology);
                    }
                    catch (PosControlException)
                    {
                        throw new PosControlException("\"data\" parameter is illegal.",
                            ErrorCode.Illegal, 1004);
                    }
                    // それぞれのパラメータチェック：ここまで
                    // バーコードを印刷する。
                    // バーコードのインスタンスを生成する。
                    if (null != m_aobjPageMode[iStationIndex])
                    {
                        if (m_aobjPageMode[iStationIndex].IsPageMode())
                        {
                            // BarCodeCommand情報を作成するクラスのインスタンスを生成する。
                            BaseBarCodeCommandCreator objCreator = CreateBarCodeInstance(iStationIndex, iHeight, iWidth,
                                // ページモードとTransaction下線は今は無し。
                                0, iTextPosition, GetRotateModeFromPageModeDirection(iStationIndex));

                            // ページモード専用のBarCodePrintの実行する。
                            ExecutePageModePrintBarcode(iStationIndex, iSymbology, iAlignment,
                                newData, objCreator);
                            return;
                        }
                    }
                    // The command is built with Normal rotation and no creator-side rotation. It
                    // is not sent; it is used only to read alignment, width, height and right
                    // margin.
                    int iMode = (int)PrintRotation.Normal;
                    bool bRotate = false;
                    // BarCodeCommand情報を作成するクラスのインスタンスを生成する。
                    BarCodeCommandStruct objStruct = null;
                    try
                    {
                        objStruct = CreateBarCodeInstance(iStationIndex, iHeight, iWidth, iAlignment, iTextPosition, iMode).CreateBarCodeCommand(
                            iSymbology, newData, bRotate);
                    }
                    catch (PrintBarCodeException e)
                    {
                        // The exception message is taken from Message here, where the printing
                        // branch uses GetMessage; the codes map the same way.
                        throw new PosControlException(e.Message, ErrorCode.Illegal, e.GetErrorCode(), e);
                    }
                    catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                    {
                        throw new PosControlException(e.Message, (ErrorCode)(-1), e);
                    }
                    /////////////////////////////////
                    //縦２倍などをいかすためにここでキャプチャーして、あとでImageCommandで印刷させる
                    m_BarCodeImageStruct.SetAlignment(objStruct.GetAlignment());
                    m_BarCodeImageStruct.SetWidth(objStruct.GetWidth());
                    m_BarCodeImageStruct.SetHeight(objStruct.GetHeight());
                    // The right margin becomes the quiet zone only for a non-transparent
                    // background; a transparent image keeps whatever quiet zone the struct already
                    // had.
                    if (false == m_BarCodeImageStruct.GetTransparent())
                    {
                        m_BarCodeImageStruct.SetQuietZone(objStruct.GetRightMargin());
                    }

                    // The shared struct and the converted data go to a new image creator on each
                    // call. SetBitmap later hands that same struct to the station's SetBitmapEx
                    // object.
                    BarCodeQRImageCreator objImageCommand = new BarCodeQRImageCreator();
                    objImageCommand.SetBarCodeImageStruct(m_BarCodeImageStruct);
                    objImageCommand.CreateBarCodeImage(newData, iSymbology);
                }
                }
                finally
                {
                // Runs on every exit from both branches, so the EJ flag never outlasts this call.
                m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// <p>ビットマップファイルを登録する。</p>
        /// </summary>
        /// <param name="bitmapNumber">登録しようとしている数字（ファイルではない）</param>
        /// <param name="station">登録ステーション。</param>
        /// <param name="fileName">登録しようとしているファイル名( ファイルのフルパス)。</param>
        /// <param name="width">印刷する幅。</param>
        /// <param name="alignment">一行の幅より狭い場合の横位置。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void SetBitmap(int bitmapNumber, PrinterStation station, string fileName,
            Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            // Only the receipt station raises the EJ flag around the bitmap registration.
            if (PrinterStation.Receipt == station)
            {
                m_IsWriteToEJ = true;
            }

            int iStation = (int)station;
            // オープン状態のチェック
            CheckOpenClaimEnable();

            int iStationIndex = GetStationIndex(iStation);

            try
            {
                // In image mode the station's SetBitmapEx receives the captured barcode struct
                // before the base registration runs. Otherwise it receives null, so a struct from
                // an earlier image session does not reach a normal registration. The cast requires
                // the slot to hold a SetBitmapEx.
                if (null != m_BarCodeImageStruct)
                {
                    if (null != m_aobjSetBitmap[iStationIndex])
                    {
                        ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(m_BarCodeImageStruct);
                    }
                }
                else
                {
                    if (null != m_aobjSetBitmap[iStationIndex])
                    {
                        if (null != m_aobjSetBitmap[iStationIndex])
                        {
                            ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
                        }
                    }
                }

                // The base registration runs in both modes; only the struct handed to SetBitmapEx
                // differs.
                base.SetBitmap(bitmapNumber, station, fileName, width, alignment);
            }
            catch (Exception e)
            {
                // On failure the struct reference is removed from the SetBitmapEx before the
                // exception is rethrown, so a failed registration does not keep it.
                if (null != m_aobjSetBitmap[iStationIndex])
                {
                    ((SetBitmapEx)m_aobjSetBitmap[iStationIndex]).SetBarCodeImageStruct(null);
                }
                throw e;
            }
            // The flag is lowered after a successful registration, under the same receipt
            // condition that raised it.
            if (PrinterStation.Receipt == station)
            {
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>バーコードの印刷のタイプの相性をチェックする。</p>
        /// </summary>
        /// <param name="iStationIndex">ステーションのインデックス</param>
        /// <param name="iSymbology">バーコードの種別</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void CheckBarCodeType(int iStationIndex, int iSymbology)
        {
            if (null != m_BarCodeImageStruct)
            {
                // In image mode only symbology values 504 and 505 pass this extra check; the base
                // check then runs in both modes.
                if ((504 == iSymbology)
                    || (505 == iSymbology))
                {
                    // 画像出力可能な種別
                }
                else
                {
                    throw new PosControlException("\"symbology\" parameter is illegal.", 
                        ErrorCode.Illegal, 1004);
                }
            }
            base.CheckBarCodeType(iStationIndex, iSymbology);
        }

        /// <summary>
        /// <p>デバイスの状態を確認します。</p>
        /// </summary>
        /// <param name="level">ヘルスチェックのレベル</param>
        /// <returns>ヘルスチェックの結果</returns>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override string CheckHealth(HealthCheckLevel level)
        {
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                // No health check runs in image mode: a level with none of its low three bits set
                // gives 1003, and any other level gives 1005.
                if (0 == (7 & ((int)level)))
                {
                    throw new PosControlException("Function is not supported.",
                        ErrorCode.Illegal, 1003);
                }
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            return base.CheckHealth(level);
        }

        /// <summary>
        /// <p>ビットマップをプリントします。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="fileName">印刷するビットマップのファイル名</param>
        /// <param name="width">印刷する幅。</param>
        /// <param name="alignment">一行の幅より狭い場合の横位置。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void PrintBitmap(PrinterStation station, string fileName,
            Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            if (PrinterStation.Receipt == station)
            {
                m_IsWriteToEJ = true;
            }
            // In image mode the usual print checks run in order (open, journal, capability, page
            // mode, file name, parameters). Even when all pass, the call is refused with 1003, so
            // bitmaps cannot print until command 900 turns the mode off.
            if (null != m_BarCodeImageStruct)
            {
                int iStation = (int)station;
                int iWidth = (int)width;
                Opos.PointOfService.PrinterBitmapAlignment iAlignment = alignment;

                // オープン状態のチェック
                CheckOpenClaimEnable();

                int iStationIndex = GetStationIndex(iStation);

                // ジャーナルは対応しないので、例外とする
                if (PrinterStation.Journal == station)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                //==================================================
                // 機能チェック
                if (false == GetCapBitmap(iStationIndex))
                {
                    // 機能無しエラー
                    throw new PosControlException("There is no function.",
                        ErrorCode.Illegal, 1003);
                }
                //ページモードのこともある
                if (null != m_aobjPageMode[iStationIndex])
                {
                    if (true == m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        if (false == this.CheckPageModePrintBitmap(iStationIndex))
                        {
                            // 機能無しエラー
                            throw new PosControlException("There is no function.",
                                ErrorCode.Illegal, 1003);
                        }
                    }
                }
                //==================================================
                if (null == fileName || 0 == fileName.Length)
                {
                    // A null or empty file name fails with 1004 before CheckBitmapParameter runs.
                    throw new PosControlException("The file type is different.",
                        ErrorCode.Illegal, 1004);
                }
                int iSetPrintBitmapWidth = iWidth;
                int iAlignmentType = (int)iAlignment;
                // The width and alignment are checked with false as the last argument; errors from
                // this check come before the fixed refusal that follows.
                CheckBitmapParameter(iStationIndex, iSetPrintBitmapWidth, iAlignmentType, false);
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1003);
            }
            else
            {
                // The normal path prints through the base and lowers the EJ flag afterwards.
                base.PrintBitmap(station, fileName, width, alignment);
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>byte配列のビットマップをプリントします。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="data">印刷するビットマップのデータ</param>
        /// <param name="type">ビットマップの種類</param>
        /// <param name="width">印刷する幅。</param>
        /// <param name="alignment">一行の幅より狭い場合の横位置。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        protected override void PrintMemoryBitmap(PrinterStation station, byte[] data,
            Opos.PointOfService.PrintBitmapType type, Opos.PointOfService.PrinterBitmapWidth width, Opos.PointOfService.PrinterBitmapAlignment alignment)
        {
            // No image-mode branch here: the call always goes to the base under the same lock as
            // DirectIO and PrintBarCode, with the EJ flag raised for the receipt.
            lock (this)
            {
                if (PrinterStation.Receipt == station)
                {
                    m_IsWriteToEJ = true;
                }
                base.PrintMemoryBitmap(station, data, type, width, alignment);
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>テキストデータをプリントします。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="strData">印字されるテキスト。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void PrintNormal(PrinterStation station, string strData)
        {
            if (PrinterStation.Receipt == station)
            {
                m_IsWriteToEJ = true;
            }
            // In image mode, text is refused with 1005 after the open check and a null-text check,
            // so a null argument still reports 1004 first.
            if (null != m_BarCodeImageStruct)
            {
                int iStation = (int)station;

                // オープン状態のチェック
                CheckOpenClaimEnable();

                // ステーションインデックスを取得する。 
                int iStationIndex = GetStationIndex(iStation);

                if (null == strData)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                //ここまでで、印刷できないのでエラー
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                // Normal path: the base prints the text and the flag is lowered after it returns.
                base.PrintNormal(station, strData);
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>テキストデータを即時プリントします。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="strData">印字されるテキスト。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            if (PrinterStation.Receipt == station)
            {
                m_IsWriteToEJ = true;
            }
            // Same image-mode behavior as PrintNormal: station and null checks first, then a fixed
            // 1005.
            if (null != m_BarCodeImageStruct)
            {
                int iStation = (int)station;

                // オープン状態のチェック
                CheckOpenClaimEnable();

                // ステーションインデックスを取得する。 
                int iStationIndex = GetStationIndex(iStation);

                if (null == strData)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                //ここまでで、印刷できないのでエラー
                throw new PosControlException("The printer state is illegal.",
                     ErrorCode.Illegal, 1005);
            }
            else
            {
                // Immediate printing goes to the base in normal mode, with the receipt's EJ flag
                // raised during the call.
                base.PrintImmediate(station, strData);
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>２つのステーションにテキストデータをプリントします。</p>
        /// </summary>
        /// <param name="stations">印刷を行うステーション</param>
        /// <param name="strData1">印字されるテキスト1。</param>
        /// <param name="strData2">印字されるテキスト2。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void PrintTwoNormal(PrinterStation stations, String strData1, String strData2)
        {
            // For two-station printing, the EJ flag depends on the TwoReceiptJournal value only.
            if (PrinterStation.TwoReceiptJournal == stations)
            {
                m_IsWriteToEJ = true;
            }
            // Image mode refuses two-station printing after the open check alone; neither text
            // argument is examined.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();

                //ここまでで、印刷できないのでエラー
                throw new PosControlException("The printer state is illegal.",
                   ErrorCode.Illegal, 1005);
            }
            else
            {
                base.PrintTwoNormal(stations, strData1, strData2);
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>回転印刷を制御する。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void RotatePrint(PrinterStation station, PrintRotation rotation)
        {
            // Only a Normal rotation request on the receipt raises the EJ flag; starting a
            // rotation does not.
            if ((PrinterStation.Receipt == station) && (PrintRotation.Normal == rotation))
            {
                m_IsWriteToEJ = true;
            }
            if (null != m_BarCodeImageStruct)
            {
                int iStation = (int)station;
                int iRotation = (int)rotation;

                // オープン状態のチェック
                CheckOpenClaimEnable();

                // ステーションインデックスを取得する。 
                int iStationIndex = GetStationIndex(iStation);

                // ステーションのチェックを行う。 
                if (PrinterStation.Journal == station)
                {
                    throw new PosControlException("\"station\" parameter is illegal.",
                         ErrorCode.Illegal, 1004);
                }
                // 上下2つ判定項目がある
                bool bSetX = 0 != (iRotation & (int)PrintRotation.Bitmap);
                bool bSetY = 0 != (iRotation & (int)PrintRotation.Barcode);

                // 回転のチェックを行う。
                if (((int)PrintRotation.Normal == CheckRotatePrint(iStationIndex, iRotation,
                    true, bSetX, bSetY))
                    &&
                    (bSetX || bSetY))
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                // Page mode gives its own message, but with the same 1005 code as the final
                // refusal.
                if (null != m_aobjPageMode[iStationIndex])
                {
                    if (true == m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        // PageMode State
                        throw new PosControlException("Under pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }
                }
                throw new PosControlException("The printer state is illegal.",
                   ErrorCode.Illegal, 1005);
            }
            else
            {
                base.RotatePrint(station, rotation);
                // The same receipt-and-Normal condition lowers the flag after the base call.
                if ((PrinterStation.Receipt == station) && (PrintRotation.Normal == rotation))
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// <p>トランザクション印刷の制御。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="control">処理の種類。Transaction:トランザクション印刷開始
        /// Normal:トランザクション印刷終了。データが格納されていれば、印刷を行う。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void TransactionPrint(PrinterStation station, PrinterTransactionControl control)
        {
            // Only a Normal control on the receipt, which ends a transaction, raises the EJ flag;
            // starting a transaction does not.
            if ((PrinterStation.Receipt == station) && (PrinterTransactionControl.Normal == control))
            {
                m_IsWriteToEJ = true;
            }
            if (null != m_BarCodeImageStruct)
            {
                int iStation = (int)station;
                int iControl = (int)control;

                // オープン状態のチェック
                CheckOpenClaimEnable();

                // ステーションインデックスを取得する。 
                int iStationIndex = GetStationIndex(iStation);

                // コマンドのチェックを行う。 
                if (((int)PrinterTransactionControl.Transaction != iControl) && ((int)PrinterTransactionControl.Normal != iControl))
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                throw new PosControlException("The printer state is illegal.",
                  ErrorCode.Illegal, 1005);
            }
            else
            {
                base.TransactionPrint(station, control);
                if ((PrinterStation.Receipt == station) && (PrinterTransactionControl.Normal == control))
                {
                    m_IsWriteToEJ = false;
                }
            }
        }

        /// <summary>
        /// <p>プリンターにカットを依頼する（CapRecPapercut=trueの時のみ）。</p>
        /// </summary>
        /// <param name="iPercentage">カット時に切れ残すパーセントを指定。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void CutPaper(int iPercentage)
        {
            // Cutting raises no EJ flag. In image mode the checks run in order: open, capability,
            // percentage range 0 to 100, then receipt page mode. Passing them all still ends in
            // 1005.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                // 機能チェック
                if (false == this.CapRecPaperCut)
                {
                    // 機能無しエラー
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }
                // パラメータのチェック
                if ((iPercentage < 0)
                    || (iPercentage > 100))
                {
                    // 引数異常です。
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                int iStationIndex = GetStationIndex((int)PrinterStation.Receipt);
                if (null != m_aobjPageMode[iStationIndex])
                {
                    if (true == m_aobjPageMode[iStationIndex].IsPageMode())
                    {
                        // PageMode State
                        throw new PosControlException("Under pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }
                }
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.CutPaper(iPercentage);
            }
        }

        /// <summary>
        /// <p>印刷面を切り替えます。</p>
        /// </summary>
        /// <param name="side">印刷面</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void ChangePrintSide(PrinterSide side)
        {
            // In image mode the slip station, index 1, is examined: station presence through
            // ConfirmStation(1), both-sides capability, printer state, then page mode on slot 1,
            // before the fixed refusal.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                // ステーションのチェックを行う。 
                ConfirmStation(1);
                // 機能チェック
                if (false == this.CapSlpBothSidesPrint)
                {
                    // 機能無しエラー
                    throw new PosControlException("There is no function.", ErrorCode.Illegal, 1003);
                }
                // 印刷状態をチェックする。 
                try
                {
                    // State errors are translated by the shared exception creator; parameter
                    // errors become -1.
                    m_objConfirmState.ConfirmCondition(1);
                }
                catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
                {
                    throw new PosControlException(e.GetMessage(), (ErrorCode)(-1), e);
                }
                catch (PrinterStateException e)
                {
                    throw m_objUPOSExceptionCreator.CreatePosControlException(e, false);
                }
                if (null != m_aobjPageMode[1])
                {
                    if (true == m_aobjPageMode[1].IsPageMode())
                    {
                        // PageMode State
                        throw new PosControlException("Under pagemode printing.",
                            ErrorCode.Illegal, 1005);
                    }
                }
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.ChangePrintSide(side);
            }
        }

        /// <summary>
        /// <p>マークフィードを行います。</p>
        /// </summary>
        /// <param name="type">フィードの種類</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void MarkFeed(PrinterMarkFeeds type)
        {
            // Image mode refuses mark feed after only the open check; the feed type is never
            // examined.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.MarkFeed(type);
            }
        }

        /// <summary>
        /// <p>挿紙受付モードにする。</p>
        /// </summary>
        /// <param name="iTimeout">タイムアウト。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void BeginInsertion(int iTimeout)
        {
            // In image mode the timeout is validated first: -1 and any value of 0 or more pass,
            // while any other negative value gives 1004. The call is then refused with 1005.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();

                // パラメータのチェックを行う。 
                if ((iTimeout != -1) &&
                    (iTimeout < 0))
                {
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.BeginInsertion(iTimeout);
            }
        }

        /// <summary>
        /// <p>挿紙受付モードを終わらせる。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void EndInsertion()
        {
            // Image mode refuses ending insertion after the open check; otherwise the base ends
            // it.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.EndInsertion();
            }
        }

        /// <summary>
        /// <p>抜紙受付モードにする。</p>
        /// </summary>
        /// <param name="iTimeout">タイムアウト。</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void BeginRemoval(int iTimeout)
        {
            // Same timeout rule as BeginInsertion: -1 or non-negative passes, other negatives give
            // 1004, and image mode then refuses with 1005.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();

                // パラメータのチェックを行う。 
                if ((iTimeout != -1) &&
                    (iTimeout < 0))
                {
                    throw new PosControlException("Parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.BeginRemoval(iTimeout);
            }
        }

        /// <summary>
        /// <p>抜紙受付モードを終わらせます。</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void EndRemoval()
        {
            // Image mode refuses ending removal after the open check; otherwise the base ends it.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.EndRemoval();
            }
        }

        /// <summary>
        /// <p>プリント可能なデータかどうか評価させます。</p>
        /// </summary>
        /// <param name="station">印刷を行うステーション</param>
        /// <param name="strData">妥当性を検査するテキスト</param>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20 
        public override void ValidateData(PrinterStation station, string strData)
        {
            // Validation is refused in image mode even for valid text, because nothing can be
            // printed then; a null string still reports 1004 first.
            if (null != m_BarCodeImageStruct)
            {
                int iStation = (int)station;

                // オープン状態のチェック
                CheckOpenClaimEnable();

                // ステーションインデックスを取得する。 
                int iStationIndex = GetStationIndex(iStation);

                if (null == strData)
                {
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                //ここまでで、印刷できないのでエラー
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.ValidateData(station, strData);
            }
        }

        /// <summary>
        /// <p>Logoを登録する
        /// </p>
        /// </summary>
        /// <param name="location">登録する場所</param>
        /// <param name="strData">登録するデータ</param>
        /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        public override void SetLogo(PrinterLogoLocation location, string strData)
        {
            // In image mode the location must lie between Top and Bottom in enum order, and
            // strData must be non-null and contain neither of the top or bottom logo escape
            // sequences. Passing both checks still ends in 1005.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                int value = (int)location;
                if (value < (int)PrinterLogoLocation.Top || value > (int)PrinterLogoLocation.Bottom)
                {
                    // パラメータエラー
                    throw new PosControlException("The 1st parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }
                if ((strData == null)
                    || (strData.IndexOf("\u001B|tL") != -1)
                    || (strData.IndexOf("\u001B|bL") != -1))
                {
                    // パラメータエラー : strDataがnull、またはロゴ印字のエスケープシーケンスを含む
                    throw new PosControlException("The 2nd parameter is illegal.",
                        ErrorCode.Illegal, 1004);
                }

                throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
            }
            else
            {
                base.SetLogo(location, strData);
            }
        }

        /// <summary>
        /// <p>印刷エリアをクリアするメソッド</p>
        /// </summary>
        /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        public override void ClearPrintArea()
        {
            // Clearing the print area is refused in image mode after the open check.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェック
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                        ErrorCode.Illegal, 1005);
            }
            else
            {
                base.ClearPrintArea();
            }
        }

        /// <summary>
        /// <p>ページモードでの印刷を制御します。</p>
        /// </summary>
        /// <param name="objControl">印刷のコントロールを指定</param>
        /// <since>UPOS Package Ver. 1.13</since>  2007/03/12
        public override void PageModePrint(PageModePrintControl objControl)
        {
            // EJ applies when the page is printed normally, or printed and saved while the
            // page-mode station value is 2. The same condition is evaluated again after the call
            // to lower the flag.
            if ((PageModePrintControl.Normal == objControl)
                || ((PageModePrintControl.PrintSave == objControl)
                    && (2 == m_objProperties.GetPageModeStation())))
            {
                m_IsWriteToEJ = true;
            }
            // In image mode the refusal leaves the method before the lowering block below, but the
            // flag was only raised under the matching condition above.
            if (null != m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.PageModePrint(objControl);
            }

            if ((PageModePrintControl.Normal == objControl)
                || ((PageModePrintControl.PrintSave == objControl)
                    && (2 == m_objProperties.GetPageModeStation())))
            {
                m_IsWriteToEJ = false;
            }
        }

        /// <summary>
        /// <p>ページモードを印刷します。</p>
        /// </summary>
        /// <param name="iStationIndex">ステーション番号</param>
        /// <param name="bAsyncMode">非同期かどうか。trueは非同期、falseは同期。</param>
        /// <since>UPOS Package Ver. 1.5</since> /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        protected override void PrintPageMode(int iStationIndex, bool bAsyncMode)
        {
            // The protected page-mode print path refuses in image mode too, after the open check.
            if (null != m_BarCodeImageStruct)
            {
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.PrintPageMode(iStationIndex, bAsyncMode);
            }
        }

        /// <summary>
        /// <p>統計情報をリセットします。</p>
        /// </summary>
        /// <param name="statistics">対象データ カンマ区切りで複数</param>
        /// <since>UPOS Package Ver. 1.5</since> /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        protected override void ResetStatistics(string statistics)
        {
            // Resetting statistics is refused in image mode; otherwise the comma-separated list
            // goes to the base.
            if (null != m_BarCodeImageStruct)
            {
                //オープン状態のチェックを行う。
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.", ErrorCode.Illegal, 1005);
            }
            else
            {
                base.ResetStatistics(statistics);
            }
        }

        /// <summary>
        /// <p>統計情報を取得します。</p>
        /// </summary>
        /// <param name="statistics">対象データ カンマ区切りで複数</param>
        /// <since>UPOS Package Ver. 1.5</since> /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        protected override void RetrieveStatistics(ref string statistics)
        {
            // Retrieving statistics is refused in image mode, and the ref argument is left as
            // passed.
            if (null != m_BarCodeImageStruct)
            {
                //オープン状態のチェックを行う。
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.RetrieveStatistics(ref statistics);
            }
        }

        /// <summary>
        /// <p>統計情報を更新します。</p>
        /// </summary>
        /// <param name="statistics">対象データ カンマ区切りで複数</param>
        /// <since>UPOS Package Ver. 1.5</since> /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        protected override void UpdateStatistics(string statistics)
        {
            // Updating statistics follows the same rule: open check, then 1005 in image mode,
            // otherwise the base.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェックを行う。
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.UpdateStatistics(statistics);
            }
        }  

        /// <summary>
        /// <p>ファームウェア(プリンタ本体のソフトウェア)の更新を行います。</p>
        /// <p>ファームウェア更新中に電源OFFすると、プリンタ本体が故障するおそれがあります。このことをオペレータに必ず伝えてください。</p>
        /// </summary>
        /// <param name="strFirmwareFilePath">ファームウェアを含むバイナリファイルのパス</param>
        /// <since>UPOS Package Ver. 1.13</since> /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        public override void UpdateFirmware(string strFirmwareFilePath)
        {
            // A firmware update is refused in image mode after the open check; otherwise the base
            // receives the file path.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェックを行う。
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.UpdateFirmware(strFirmwareFilePath);
            }
        }

        /// <summary>
        /// <p>指定されたファイルのファームウェアバージョンをアップデートに該当するかどうかを判定します。</p>
        /// </summary>
        /// <param name="strFirmwareFilePath">ファームウェアのバージョンを調べるファイルのパス</param>
        /// <param name="result">チェック結果</param>
        /// <since>UPOS Package Ver. 1.13</since> /// <since>UPOS Package Ver. 1.13</since>  2007/01/30
        protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
        {
            // A firmware version comparison is refused in image mode, leaving result unchanged;
            // otherwise the base fills it.
            if (null != m_BarCodeImageStruct)
            {
                // オープン状態のチェックを行う。
                CheckOpenClaimEnable();
                throw new PosControlException("The printer state is illegal.",
                    ErrorCode.Illegal, 1005);
            }
            else
            {
                base.CompareFirmwareVersion(strFirmwareFilePath, ref result);
            }
        }
        #endregion ProtectedMethods


        /// <summary>
        /// <p>統計用の印刷情報を設定します。</p>
        /// </summary>
        public void SetStatisticsPrintData(StatisticsPrintStruct objPrintStruct)
        {
            // Forwards straight to the service helper, with no mode check and no lock check.
            m_objServiceHelper.SetPrintData(objPrintStruct);
        }

        #region PrinterLockProcess

        /// <summary>
        /// <br>非同期印刷用のクラス名を取得します。</br>
        /// <br>(PrinterIOノードの設定から取得します)</br>
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void GetIOClassName()
        {
            // The base names are read first; then four of them are replaced with the EndPrint keys
            // of the PrinterIO node. CreateOutputInstance reads these four fields to build the
            // output object and the asynchronous thread.
            base.GetIOClassName();
            m_strXmlOutputClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutput");
            m_strXmlOutputClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintOutputAssem");
            m_strXmlAsyncThreadClass = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThread");
            m_strXmlAsyncThreadClassAssem = m_objXMLDeviceInfo.GetValue("PrinterIO", "EndPrintAsyncThreadAssem");

        }

        /// <summary>
        /// T88Vのデータを出力する。
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void SendOutputData(OutputDataStruct outputData, int iTransmitType, bool bAsync, bool bFlow, bool bImmediate)
        {
            // Unitの使用状態をチェックする
            if (m_PrinterLock.TestLock(this) == 2)
            {
                // A TestLock result of 2 is treated as the printer being in use elsewhere. The
                // call fails with Busy before incrementing, so nothing needs undoing.
                throw new PosControlException("Printer is being used by another process.", ErrorCode.Busy, 0);
            }

            // Each send that passes the busy test adds one to this service's lock count. The count
            // is removed in finally for synchronous sends, in the catch for failed asynchronous
            // sends, and by FireOposEvent on OutputComplete for asynchronous sends that succeed.
            m_PrinterLock.IncrementLockCount(this);

            // The EJ flag and the pending statistics struct are attached only when a caller has
            // raised m_IsWriteToEJ; otherwise the output struct is passed on unchanged.
            if (m_IsWriteToEJ)
            {
                outputData.SetWriteToEJ(m_IsWriteToEJ);
                outputData.SetStatisticsPrintStruct(m_objPrintStruct);
            }

            try
            {
                base.SendOutputData(outputData, iTransmitType, bAsync, bFlow, bImmediate);
            }
            catch (Exception)
            {
                // No OutputCompleteEvent follows a failed asynchronous send, so its count is
                // released here.
                if (bAsync && (m_PrinterLock.TestLock(this) == 1))
                {
                    m_PrinterLock.DecrementLockCount(this);
                }
                throw;
            }
            finally
            {
                // A decrement happens only while TestLock still reports 1. If the count was
                // already drained, by an error Clear for example, nothing is decremented.
                if ((!bAsync) && (m_PrinterLock.TestLock(this) == 1))
                {
                    m_PrinterLock.DecrementLockCount(this);
                }
            }
        }

        /// <summary>
        /// サービスからアプリケーションへイベント通知を行う.
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        public override void FireOposEvent(Object event_Renamed)
        {
            // The base fires the event first and the lock is released afterwards, one count per
            // OutputComplete, matching one increment per successful asynchronous send.
            base.FireOposEvent(event_Renamed);

            if (event_Renamed is OutputCompleteEventArgs)
            {
                // Unit接続中の場合は、UnitをUnlockする
                if (m_PrinterLock.TestLock(this) == 1)
                {
                    // Only OutputComplete events release a count; other event types pass through
                    // the base call alone.
                    m_PrinterLock.DecrementLockCount(this);
                }
                return;
            }

        }

        /// <summary>
        /// ベースの処理を呼び出した後、UnitのUnlock処理を行う。
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        public override void WaitErrorEventResponse()
        {
            // A Clear response drains every count this service holds, decrementing until TestLock
            // stops returning 1; other responses leave the counts unchanged.
            base.WaitErrorEventResponse();

            // エラー応答がClearの場合
            if (m_iErrorResponse == (int)ErrorResponse.Clear)
            {
                // Unit接続中の場合は、UnitをUnlockする
                while (m_PrinterLock.TestLock(this) == 1)
                {
                    m_PrinterLock.DecrementLockCount(this);
                }
                return;
            }

        }

        /// <summary>
        /// プリンタのロックをすべて解除する。
        /// </summary>
        /// <since>UPOS Package Ver. 1.5</since> 2005/05/20
        protected override void ClearAllPrinterLocks()
        {
            // Same drain loop as the Clear case in WaitErrorEventResponse, without the
            // error-response condition.
            while (m_PrinterLock.TestLock(this) == 1)
            {
                m_PrinterLock.DecrementLockCount(this);
            }
        }

        #endregion
    }
}
