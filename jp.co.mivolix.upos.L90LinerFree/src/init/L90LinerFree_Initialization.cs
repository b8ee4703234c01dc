/*
 * Initializes the printer service object for this model by overriding steps of
 * AbstractPrinterInitialization. InitializeObject first loads model-specific command bytes,
 * expected memory switch bits and port-dependent offline-response commands. InitializeCommon then
 * queries and resets the device in a fixed order. The paper width parsed from custom value 117
 * goes into m_iDeviceRecPaperSize, which GetReceiptPaperSize returns and CheckMemorySwitch
 * combines with memory switch group 5 to pick m_iColumunMode, read and written as device setting
 * ID 14. GetRemovePaperFunction detects label-removal support and stores the ASB bit that
 * L90LinerFreeRollState later tests.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;


namespace jp.co.mivolix.upos.L90LinerFree.pntr.init
{
    /// <summary>
    /// サービスオブジェクトの初期化をするクラスです。
    /// </summary>
    public class L90LinerFree_Initialization : AbstractPrinterInitialization
    {
        #region プロパティ(変数)

        /// <summary>
        /// カラムモード
        /// </summary>
        protected int m_iColumunMode;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public L90LinerFree_Initialization() : base()
        {
        }

        #endregion

        #region コントロールメソッド

        /// <summary>
        /// 用紙サイズを取得します。
        /// </summary>
        /// <returns>用紙幅</returns>
        public override int GetReceiptPaperSize()
        {
            // Returns the device width field, not m_iReceiptPaperSize. It is 0 after
            // InitializeObject until the custom value 117 reply or DecidePrinterSetting fills it;
            // CheckMemorySwitch compares it against 8000, 5800 and 4000.
            return m_iDeviceRecPaperSize;
        }

        //==========================================================
        #region InitControlメソッド
        /// <summary>
        /// オブジェクトの初期化を行います。(InitControlメソッドのサブルーチン)
        /// InitChildメソッド内で使用するプロパティの初期化と設定を行ます。<br />
        /// 標準機にあわせて再設定します。
        /// </summary>
        /// <param name="iPortType">ポートの種類</param>
        protected override void InitializeObject(int iPortType)
        {
            //機種固有情報初期化
            m_iOtherFunction |= 0x80000;
            m_iOtherFunction |= 0x100000;
            m_iOtherFunction |= 0x200000;
            // The 0x2000 and 0x4000 bits set here are cleared again below for port types 1, 3 and
            // 5, so they stay set only for the other port types.
            m_iOtherFunction |= 0x2000;
            m_iOtherFunction |= 0x4000;
            m_iOtherFunction |= 0x400000;

            m_iDeviceRecPaperSize = 0;//用紙幅設定

            m_iColorSetting = 1;//プリントカラー設定

            //GetPrinterStatus コマンド
            m_abyASBCommand = new byte[] { 0x1d, (byte)'a', 0xff };

            //Printer機能 GetPrinterInformation コマンド
            m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, (byte)'E', (byte)'p' };

            //Printer機能 DLE EOT 　コマンド
            m_abyDLEEOTSupportFunction = new byte[4][];
            m_abyDLEEOTSupportFunction[0] = new byte[] { 0x01 };
            m_abyDLEEOTSupportFunction[1] = new byte[] { 0x02 };
            m_abyDLEEOTSupportFunction[2] = new byte[] { 0x03 };
            m_abyDLEEOTSupportFunction[3] = new byte[] { 0x04 };

            //GetCoportCustmizeValue コマンド
            m_abyCustmizeValueCommand = new byte[] { 0x1d, 0x28, (byte)'E', 0x02, 0x00, 0x06, 0x00 };

            //CustmizeValue機能
            m_abyCustmizeValueSupportFunction = new byte[] { 0x75 };

            //GetMemSWSetting コマンド
            m_abyGetMemSWCommand = new byte[] { 0x1d, 0x28, (byte)'E', 0x02, 0x00, 0x04, 0x00 };

            //メモリスイッチ対応
            m_abyMemSWSupportNo = new byte[] { 0x01, 0x02, 0x06, 0x08 };

            //メモリスイッチビット
            m_abyMemorySwitch[0][7] = 0x31;
            // Entries of m_abyMemorySwitch are ASCII characters indexed [group][bit]: 0x30 is '0'
            // (off) and 0x31 is '1' (on), matching the OFF/ON notes on the lines that follow.
            m_abyMemorySwitch[7][0] = 0x30;

            m_abyMemorySwitch[0][6] = 0x30;	//#0-6	「OFF」

            // Only port type 1 expects switch 0-5 on; every other port type expects it off.
            if (iPortType == 1)
            {
                m_abyMemorySwitch[0][5] = 0x31;			//#0-5:WPC1250使用	「ON」
            }
            else
            {
                m_abyMemorySwitch[0][5] = 0x30;		//#0-5:WPC1250使用	「OFF」
            }

            m_abyMemorySwitch[0][4] = 0x30;	//#0-4:WPC1253使用	「OFF」
            m_abyMemorySwitch[0][3] = 0x30;	//#0-3	「OFF」
            m_abyMemorySwitch[7][4] = 0x30;	//#7-4	「OFF」
            m_abyMemorySwitch[7][3] = 0x30;	//#7-3	「OFF」
            m_abyMemorySwitch[7][2] = 0x30;	//#7-2	「OFF」

            m_abyMemorySwitch[5][6] = (byte)'2'; //#5-6:カラムモード指定
            m_abyMemorySwitch[5][4] = (byte)'2'; //#5-4:カラムモード指定

            //GetKeyCodesSystem コマンド
            m_abyGetKeyCodeCommand = new byte[] { 0x1d, 0x28, (byte)'L', 0x04, 0x00, (byte)'0', 0x40, (byte)'K', (byte)'C' };

            // ラベル取得関連設定
            m_abySettingCommand = new byte[1][];
            m_abySettingCommand[0] = new byte[] { 0x1d, (byte)'P', 0xcb, 0xcb, 0x1b, (byte)'c', (byte)'3', 0x00, 0x1b, (byte)'c', (byte)'4', 0x00 };

            //オフライン応答設定
            if (iPortType == 1 || iPortType == 3 || iPortType == 5)
            {
                // Both branches build the same three GS ( commands in 22 bytes and differ only in
                // bytes 7, 14 and 21. These are 0x00, 0x00 and 0x00 here, and 0x02, 0x01 and 0x01
                // for the other port types.
                m_abyOfflineResponseSetting = new byte[22];
                m_abyOfflineResponseSetting[0] = 0x1d;
                m_abyOfflineResponseSetting[1] = 0x28;
                m_abyOfflineResponseSetting[2] = 0x48;
                m_abyOfflineResponseSetting[3] = 0x03;
                m_abyOfflineResponseSetting[4] = 0x00;
                m_abyOfflineResponseSetting[5] = 0x31;
                m_abyOfflineResponseSetting[6] = 0x30;
                m_abyOfflineResponseSetting[7] = 0x00;
                m_abyOfflineResponseSetting[8] = 0x1d;
                m_abyOfflineResponseSetting[9] = 0x28;
                m_abyOfflineResponseSetting[10] = 0x4a;
                m_abyOfflineResponseSetting[11] = 0x02;
                m_abyOfflineResponseSetting[12] = 0x00;
                m_abyOfflineResponseSetting[13] = 0x01;
                m_abyOfflineResponseSetting[14] = 0x00;
                m_abyOfflineResponseSetting[15] = 0x1d;
                m_abyOfflineResponseSetting[16] = 0x28;
                m_abyOfflineResponseSetting[17] = 0x4a;
                m_abyOfflineResponseSetting[18] = 0x02;
                m_abyOfflineResponseSetting[19] = 0x00;
                m_abyOfflineResponseSetting[20] = 0x02;
                m_abyOfflineResponseSetting[21] = 0x00;

                // Only these port types drop the two function bits set at the top of the method.
                m_iOtherFunction &= ~0x2000;
                m_iOtherFunction &= ~0x4000;
            }
            else
            {
                m_abyOfflineResponseSetting = new byte[22];
                m_abyOfflineResponseSetting[0] = 0x1d;
                m_abyOfflineResponseSetting[1] = 0x28;
                m_abyOfflineResponseSetting[2] = 0x48;
                m_abyOfflineResponseSetting[3] = 0x03;
                m_abyOfflineResponseSetting[4] = 0x00;
                m_abyOfflineResponseSetting[5] = 0x31;
                m_abyOfflineResponseSetting[6] = 0x30;
                m_abyOfflineResponseSetting[7] = 0x02;
                m_abyOfflineResponseSetting[8] = 0x1d;
                m_abyOfflineResponseSetting[9] = 0x28;
                m_abyOfflineResponseSetting[10] = 0x4a;
                m_abyOfflineResponseSetting[11] = 0x02;
                m_abyOfflineResponseSetting[12] = 0x00;
                m_abyOfflineResponseSetting[13] = 0x01;
                m_abyOfflineResponseSetting[14] = 0x01;
                m_abyOfflineResponseSetting[15] = 0x1d;
                m_abyOfflineResponseSetting[16] = 0x28;
                m_abyOfflineResponseSetting[17] = 0x4a;
                m_abyOfflineResponseSetting[18] = 0x02;
                m_abyOfflineResponseSetting[19] = 0x00;
                m_abyOfflineResponseSetting[20] = 0x02;
                m_abyOfflineResponseSetting[21] = 0x01;
            }
        }

        /// <summary>
        /// オブジェクトの初期化を行います。(InitControlメソッドのサブルーチン)
        /// InitChildメソッド内でInitializeObjectメソッドにより初期化できなかったオブジェクトの初期化と設定で、<br />
        /// InitializeObjectメソッドを実行後に行います。<br />
        /// 標準機にあわせて再設定します。
        /// </summary>
        protected override void InitializeCommon()
        {
            //ポートハンドラの初期化確認
            if (m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct)
            {
                // The port-handler check runs only when the port's init struct is a
                // PortHandlerInitStruct. The steps that follow run in a fixed order: the first
                // status read passes false and the last passes true. DecidePrinterSetting,
                // overridden here, comes after UpdatePrinterSetting, so the width it copies is the
                // last one recorded before the final status read.
                CheckPortHandlerInitialized();
            }

            //機器情報取得
            GetDeviceInformation();

            //プリンタリセット
            ResetPrinter();

            //プリンタステータス取得
            GetPrinterStatus(false);

            // 純正プリンタか確認する
            CheckMIVOLIXDeviceForPCS();

            //EPSON機能確認
            CheckPrinterFunction();

            // メモリスイッチの設定値の確認
            CheckPrinterSetting();

            // プリンターの設定情報内容を更新する。
            UpdatePrinterSetting();

            //用紙幅とプリンターの設定情報
            DecidePrinterSetting();

            //プリンタステータス取得(リトライあり)
            GetPrinterStatus(true);
        }
        /// <summary>
        /// EPSON純正プリンタかチェックします。
        /// </summary>
        protected override void CheckMIVOLIXDeviceForPCS()
        {
            // Returns at once when the check flag tested here is false.
            if (!m_bCheckMIVOLIXDevice)
            {
                return;
            }

            //  check device
            int iResult = 0;
            byte[] abyStatus = null;

            // get port design status
            PortHandlerIOStruct objIOStruct = GetPHInfomation.GetDeviceInformation("", 0x40040002, m_objPortControl);

            // The port reply is decoded as a 32-bit int only when exactly 4 bytes arrive. Any
            // other size leaves iResult at 0, which the switch treats as success without running
            // the model check.
            int iSize = objIOStruct.GetRecvByte();
            byte[] abyData = objIOStruct.GetRecvData();

            if (iSize == 4/*sizeof(int)*/)
            {
                byte[] aby = new byte[iSize];
                Array.Copy(abyData, 0, aby, 0, iSize);

                // Reverses the bytes on big-endian hosts so the reply is always read
                // little-endian; bytes 02 00 00 00 give 2.
                if (!BitConverter.IsLittleEndian)
                {
                    Array.Reverse(aby);
                }

                iResult = BitConverter.ToInt32(aby, 0);
            }

            switch (iResult)
            {
                case 0:
                    break;

                case 1:
                    // port status NG
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                    ErrorCode.Illegal, 1001);

                // Results 2 and 3 run the model check, and the finally block reports the outcome
                // to the port with code 0x60040002. It sends four zero bytes on success, or 1, 0,
                // 0, 0 when the check throws PosControlException, which is then rethrown.
                case 2:
                case 3:
                    try
                    {
                        // EPSON機の確認
                        CheckMIVOLIXDevice();

                        // EPSON機のステータス
                        abyStatus = new byte[4];

                        return;
                        
                    }
                    catch (PosControlException e)
                    {
                        // EPSON機そのものに不具合
                        abyStatus = new byte[]{ 1, 00, 00, 00 };

                        throw e;
                        
                    }
                    finally
                    {
                        // EPSON機判定の結果をport設定
                        GetPHInfomation.SetDeviceInformation("", abyStatus, 0x60040002, m_objPortControl);
                    }

                // Any result other than 0 to 3 is ignored and initialization continues.
                default:
                    break;
            }
        }

        /// <summary>
        /// メモリスイッチの情報を設定します。
        /// </summary>
        /// <param name="iSetting">メモリスイッチの情報</param>
        protected override void SetMemorySwitchSetting(int iSetting)
        {
            // Only records the value in m_iDefaultMemSwitch; the base implementation is not
            // called.
            m_iDefaultMemSwitch = iSetting;

            return;
        }

        /// <summary>
        /// 機能判定の追加を定義します。
        /// </summary>
        /// <param name="bFlag">true : 機能判定の追加実施　/ false : 機能判定の追加未実施</param>
        public override void CheckDetailInformation(bool bFlag)
        {
            // The base runs first, then its GSI support list is replaced. true puts 'A' to 'D'
            // before 'E'; false keeps only 0x02, 0x03, 'E' and 'p'. Neither list keeps the 0x01
            // entry set in InitializeObject.
            base.CheckDetailInformation(bFlag);
            if (bFlag)
            {
                m_abyGSISupportFunction = new byte[] { 0x02, 0x03, ((byte)'A'), ((byte)'B'), ((byte)'C'), ((byte)'D'), ((byte)'E'), (byte)'p' };
            }
            else
            {
                m_abyGSISupportFunction = new byte[] { 0x02, 0x03, (byte)'E', (byte)'p' };
            }
        }
        #endregion

        /// <summary>
        /// デバイスコンテキスト情報を設定します。
        /// </summary>
        /// <param name="iID">プロパティを設定する Service Object のデバイスコンテキストに対する定数です。</param>
        /// <param name="objSetting">プロパティを設定する Service Object のデバイスコンテキストの値です。</param>
        public override void SetDeviceSetting(int iID, Object objSetting)
        {
            // ID 14 is stored locally. objSetting must be a boxed int: the unboxing cast throws
            // InvalidCastException for other types and NullReferenceException for null. Every
            // other ID goes to the base class.
            if (iID == L90LinerFreeInitializeConst.PTR_SET_ID_COLUMUNMODE)
            {
                m_iColumunMode = (int)objSetting;
            }
            else
            {
                base.SetDeviceSetting(iID, objSetting);
            }
        }

        /// <summary>
        /// デバイスコンテキスト情報を取得します。
        /// </summary>
        /// <param name="iID">プロパティを設定する Service Object のデバイスコンテキストに対する定数です。</param>
        /// <returns>プロパティを取得する Service Object のデバイスコンテキストの値です。</returns>
        public override Object GetDeviceSetting(int iID)
        {
            Object objSetting = null;
            // Returns the boxed column mode for ID 14. It is 0, the field default, which matches
            // none of the named mode constants, until SetDeviceSetting or CheckMemorySwitch
            // assigns it.
            if (iID == L90LinerFreeInitializeConst.PTR_SET_ID_COLUMUNMODE)
            {
                 objSetting = m_iColumunMode;
            }
            else
            {
                objSetting = base.GetDeviceSetting(iID);
            }
            return objSetting;
        }

        /// <summary>
        /// デバイスの機能を確認します。
        /// </summary>
        protected override void CheckPrinterFunction()
        {
            base.CheckPrinterFunction();

            // Probes for label-removal support after the base checks; a PosControlException from
            // that exchange propagates out of this method.
            GetRemovePaperFunction();

            return;
        }

        /// <summary>
        /// 調査したプリンター設定より機器の設定を確認します。
        /// </summary>
        protected override void DecidePrinterSetting()
        {
            //紙幅は機器から取得した値を使用する
            if (m_iReceiptPaperSize != -1)
            {
                // -1 marks a width the device never reported; then m_iDeviceRecPaperSize keeps
                // whatever it already held, which is 0 if nothing was parsed.
                m_iDeviceRecPaperSize = m_iReceiptPaperSize;
            }

            return;
        }

        /// <summary>
        ///  Factory default settingを更新する
        /// </summary>
        protected override void UpdateFactorySetting()
        {
            //何も行わない
            return;
        }

        /// <summary>
        /// 機器の設定状況を確認します
        /// </summary>
        protected override void CheckMemorySwitch()
        {
            // After the base check, the column mode is derived from the width and memory switch
            // group 5, read as ASCII '0'/'1'. At 8000, 5-4 = '1' with 5-3 = '0' gives 6 (44
            // columns); 5-3 = '1' gives 5 (42) whatever 5-4 holds; anything else gives 2. At 5800,
            // 5-6 = '1' gives 2, else 4 (30 columns). At 4000, 5-6 = '1' gives 3, else 2. Any
            // other width, including the initial 0, leaves m_iColumunMode unchanged.
            base.CheckMemorySwitch();

            //プリンタの用紙幅取得
            if(GetReceiptPaperSize() == 8000)
            {
                //プリンタカラム設定
                if( (m_abyCurrentMemorySwitch[5][4] == 0x31)
                     && (m_abyCurrentMemorySwitch[5][3] == 0x30))
                {
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_44_CHARACTER_PER_LINE;
                }
                else if(m_abyCurrentMemorySwitch[5][3] == 0x31)
                {
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_42_CHARACTER_PER_LINE;
                }
                else
                {
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_DEFAULT;
                }
            }
            else if(GetReceiptPaperSize() == 5800)
            {
                //プリンタカラム設定
                if (m_abyCurrentMemorySwitch[5][6] == 0x31)
                {
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_DEFAULT;
                }
                else
                {
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_30_CHARACTER_PER_LINE;
                }
            }
            else if(GetReceiptPaperSize() == 4000)
            {
                //プリンタカラム設定
                if (m_abyCurrentMemorySwitch[5][6] == 0x31)
                {
                    // This is the only place in this class that assigns
                    // PTR_COLUMUNMODE_AUTO_SCALING, so only the 4000 width can produce it.
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_AUTO_SCALING;
                }
                else
                {
                    m_iColumunMode = L90LinerFreeInitializeConst.PTR_COLUMUNMODE_DEFAULT;
                }
            }
        }

        /// <summary>
        /// ASBステータス情報を初期化します。
        /// </summary>
        protected override void InitializeASBInformation()
        {
            try
            {
                // Base masks are set first and the model-specific ones override them. An
                // IllegalParameterException from any setter is swallowed, leaving that mask and
                // all later ones in this block at their previous values.
                base.InitializeASBInformation();

                //機器依存情報のステータス設定
                m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
                m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
                m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);

                //オンライン復帰待ち状態設定
                m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);

                // フィードスイッチ押下中
                m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);

                m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
                m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
                m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
                m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
                m_PrinterStateCapStruct.SetASB_RecEnd(0x800);
            }
            catch (IllegalParameterException)
            {
            }

            return;
        }

        /// <summary>
        /// CustomValue情報の解析及び反映
        /// </summary>
        /// <param name="iFunctionType">ファンクションタイプ</param>
        /// <param name="abyData">データ</param>
        protected override void AnalyzePrinterFunctionForCustmizeValue(int iFunctionType, byte[] abyData)
        {
            try
            {
                // Only function type 117 is handled; it is 0x75, the single entry in
                // m_abyCustmizeValueSupportFunction from InitializeObject. Bytes 6 and 7 are read
                // as two ASCII digits: "80" gives 8000, "58" gives 5800, "40" gives 4000, and any
                // other pair falls back to 8000. Both width fields get the same value.
                if (iFunctionType == 117)
                {
                    //用紙幅判定
                    if ((abyData[6] == '8') && (abyData[7] == '0'))
                    {
                        //80mm紙幅
                        m_iDeviceRecPaperSize = 8000;
                        m_iReceiptPaperSize = 8000;
                    }
                    else if ((abyData[6] == '5') && (abyData[7] == '8'))
                    {
                        //58mm紙幅
                        m_iDeviceRecPaperSize = 5800;
                        m_iReceiptPaperSize = 5800;
                    }
                    else if ((abyData[6] == '4') && (abyData[7] == '0'))
                    {
                        //40mm紙幅
                        m_iDeviceRecPaperSize = 4000;
                        m_iReceiptPaperSize = 4000;
                    }
                    else
                    {
                        //80mm紙幅
                        m_iDeviceRecPaperSize = 8000;
                        m_iReceiptPaperSize = 8000;
                    }
                    // 用紙幅情報を残す
                    GetPHInfomation.SetDeviceInformation("TM.CustomValue.117", (int)abyData[6], 0x6007000E, m_objPortControl);
                }
            }
            catch (Exception e)
            {
                // Any exception, such as a null or too-short abyData or a failure while storing
                // byte 6 through SetDeviceInformation, is rethrown as PosControlException with
                // ErrorCode.Failure and the original as the inner exception.
                throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
            }
            return;
        }

        /// <summary>
        /// ラベル用紙受取り待ち検出機能の有無を確認します。
        /// </summary>
        protected void GetRemovePaperFunction()
        {
            byte[] abyStatusCommand = { 0x1d, 0x49, 0x21 };
            byte[] abyIDCommand = { 0x1d, 0x49, 0x01 };
            lock (m_lockResponse)
            {
                try
                {
                    SetWaitResponceMode(6);
                    OutputData(abyStatusCommand, true);
                    OutputData(abyIDCommand, true);
                    //プリンタからの応答を確認
                    WaitResponse(6, m_lTimeout);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    throw e;
                }
                
                // A missing reply leaves the label-removal mask untouched and is not treated as an
                // error.
                if (m_abyResponseData == null)
                {
                    //応答がない場合は何もしない
                    return;
                }
            }

            // Support is recognised only when the reply starts with '=' and 0x21 and bit 0 of byte
            // 4 is set. The label-removal ASB mask then becomes 0x01, which L90LinerFreeRollState
            // reads through GetASB_LabelRemoval. An IllegalParameterException from the setter is
            // ignored.
            if ((m_abyResponseData[0] == '=')
                && (m_abyResponseData[1] == 0x21)
                && ((m_abyResponseData[4] & 1) == 1))
            {
                try
                {
                    //ラベル用紙受取り待ちASB
                    m_PrinterStateCapStruct.SetASB_LabelRemoval(0x01);
                }
                catch (IllegalParameterException)
                {
                }
            }
            return;
        }
        #endregion
    }
}
