/*
 * Overrides AbstractPrinterInitialization hooks for one printer model. InitializeObject sets fixed
 * capability flags and command tables, picks the offline response setting by port type, and marks
 * power reporting as needing a check. CheckPrinterFuncResType and AnalyzePrinterFunction then
 * query the printer's power-reporting state and clear the pending value when it already matches.
 * UpdateFactorySetting rewrites one memory-switch bit only while that value is 1 or 0. The device
 * exchanges below share m_lockResponse and arm a wait-response mode before sending, so the reply
 * is captured in m_abyResponseData.
 */
using System;
using System.Text;
using System.IO;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.m30II_MltFont.pntr.init
{
    /// <summary>
    /// Implementation of Initialization
    /// </summary>
    public class m30II_MltFont_Initialization : AbstractPrinterInitialization
    {
        /// <summary>
        /// 最初に初期化を行ったかのフラグ
        /// </summary>
        protected bool m_bFirstInitialized = false;

        /// <summary>
        /// パワーレポート設定を制御する変数
        /// 1:パワーレポート有効にする必要あり
        /// 0:パワーレポート無効にする必要あり
        /// -1:無効状態でパワーレポート設定を送信しない
        /// </summary>
        protected int m_iSetPowerReporting = -1;

        /// <summary>
        /// UTF-8の指定コマンド
        /// </summary>
        protected byte[] m_abyUTF8EnabeldCommand = { 0x1c, 0x28, 0x43, 0x02, 0x00, 0x30, 0x02 };

        /// <summary>
        /// Constructor
        /// </summary>
	    public m30II_MltFont_Initialization():base() {
		}

        /// <summary>
        /// オブジェクトの初期化を行います。
        /// </summary>
        /// <param name="iPortType">ポートタイプ</param>
        protected override void InitializeObject(int iPortType) {
            // 機種固有情報の設定

            // その他対応機能の設定
            m_objDeviceInfo.AddOtherFunction(524288);
            m_objDeviceInfo.AddOtherFunction(1048576);
            m_objDeviceInfo.AddOtherFunction(2097152);
            m_objDeviceInfo.AddOtherFunction(8192);
            m_objDeviceInfo.AddOtherFunction(16384);
            m_objDeviceInfo.AddOtherFunction(4194304);

            // GSI対応状況の設定
            m_abyGSISupportFunction = new byte[]{
													0x01,
													0x02,
													0x03,
													0x21,
													0x45,
													0x70,
													0x71
												};

			// 独自コマンド対応FunctionTypeの設定
			m_abyGetKeyCodeCommand = new byte[]{ 0x1d, 0x28,0x4C,0x04,0x00,0x30,0x40,0x4B, 0x43 }; // GS(L pL pH cFn a m

            // DLE EOT対応のステータス情報の設定
            m_abyDLEEOTSupportFunction = new byte[][]
												{
													new byte[]{ 0x01 },
													new byte[]{ 0x02 },
													new byte[]{ 0x03 },
													new byte[]{ 0x04 }
												};

            // オンライン時に発行するコマンド設定
            m_abySettingCommand = new byte[][]{ new byte[]{ 
																0x1D,0x50,0xCB,0xCB,
																0x1B,0x63,0x33,0x00,
																0x1B,0x63,0x34,0x00
															} };
			// The ASB mode-in and mode-out commands differ only in their fifth byte.
			m_abyPeripheralASBModeInCommand		= new byte[]{0x10,0x14,0x06,0x01,0x03,0x01,0x03,0x14,0x01,0x06,0x02,0x08};	//DLE DC4 ACK SOH ? ? ? DC4 SOH ACK STX BS
			m_abyPeripheralASBModeOutCommand	= new byte[]{0x10,0x14,0x06,0x01,0x01,0x01,0x03,0x14,0x01,0x06,0x02,0x08};	//DLE DC4 ACK SOH ? ? ? DC4 SOH ACK STX BS

			// 周辺機器ASBバッファークリアコマンド
			//	FS ( P pL pH  m =0x31 fn c tL tH
			m_abyPeripheralASBBufferClearCommand = new byte[]{0x1C,0x28,0x50,0x03,0x00,0x31,0x00,0x00};

			// 周辺デバイスのコマンド送信可能コマンド
			m_abyPeripheralASBEnableCommand		 = new byte[]{0x1C,0x28,0x50,0x03,0x00,0x30,0x00,0x01};

            m_objDeviceInfo.SetReceiptPaperSize(0);
			// Port types 1, 3, 5 and 6 get the first offline response setting and lose
			// other-function flags 8192 and 16384. Every other port type keeps both flags and gets
			// the second setting.
			switch (iPortType)
			{
				case 1:
				case 3:
				case 5:
				case 6:
					m_abyOfflineResponseSetting = new byte[]{
																0x1D,0x28,0x48,0x03,0x00,0x31,0x30,0x00, // サプライを有効
																0x1D,0x28,0x4A,0x02,0x00,0x01,0x00, // レシーブペーパーニアエンド検知を無効
																0x1D,0x28,0x4A,0x02,0x00,0x02,0x00  // レシーブペーパーエンド検知を無効
															};
                    m_objDeviceInfo.RemoveOtherFunction(8192);
                    m_objDeviceInfo.RemoveOtherFunction(16384);
					break;
				default:
					// その他ポートの対応状況の設定
					m_abyOfflineResponseSetting = new byte[]{
																0x1D,0x28,0x48,0x03,0x00,0x31,0x30,0x01, // サプライを無効
																0x1D,0x28,0x4A,0x02,0x00,0x01,0x01, // レシーブペーパーニアエンド検知を有効
																0x1D,0x28,0x4A,0x02,0x00,0x02,0x01  // レシーブペーパーエンド検知を有効
															};
					break;
			}

            // Starting at 1 makes CheckPrinterFuncResType query function 113. Unless
            // AnalyzePrinterFunction finds the printer already enabled, UpdateFactorySetting then
            // writes the setting.
            m_iSetPowerReporting = 1; // 有効にする必要あり
            m_objDeviceInfo.SetReceiptPaperSize(Int32.MinValue);	// 受信ペーパーサイズ判定できない表記としている。
        }

        /// <summary>
        /// 詳細情報の取得可否の判定を受けて、対応する付加情報を設定する
        /// </summary>
        /// <param name="bFlag">判定フラグ true：取得する false:取得しない</param>
        public override void CheckDetailInformation(bool bFlag)
        {
            // The base handling runs first, and this override then replaces the GSI list. With
            // bFlag true the list gains 0x41 through 0x44 for 11 entries; otherwise it is the same
            // 7 entries InitializeObject sets.
            base.CheckDetailInformation(bFlag);

            if (bFlag)
            {
                m_abyGSISupportFunction = new byte[]{
														0x01,
														0x02,
														0x03,
														0x21,
														0x41,
														0x42,
														0x43,
														0x44,
														0x45,
														0x70,
														0x71
													};
            }
            else
            {
                m_abyGSISupportFunction = new byte[]{
														0x01,
														0x02,
														0x03,
														0x21,
														0x45,
														0x70,
                                                        0x71
													};
            }
        }

        /// <summary>
        /// デバイス情報取得コマンドを送信、グローバルデバイス情報にセットする
        /// </summary>
        protected override void GetDeviceInformation()
        {
            // Only ports whose init struct is a PortHandlerInitStruct are queried here; any other
            // port gets paper size 0 and no identity data.
            if (!(m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct))
            {
                m_objDeviceInfo.SetReceiptPaperSize(0);
                return;
            }

            //初期化で１回取ればいいのでそうする
            if (m_bFirstInitialized)
            {
                // m_bFirstInitialized becomes true only after the manufacturer name is read. Until
                // then, every call repeats all queries, including language and paper size.
                return;
            }
            PortHandlerIOStruct objPort = GetPHInfomation.GetDeviceInformation( "TM.PrinterID.69", 0x4007000B, m_objPortControl);
            // Each reply is taken as UTF-16 text of iRead bytes with its final two bytes, one
            // UTF-16 code unit, dropped. Fewer than 4 bytes means no usable text, and the value is
            // left unchanged.
            int iRead = objPort.GetRecvByte();
            byte[] abyBuf = objPort.GetRecvData();

            if (iRead >= 4)
            {
                try
                {
                    // Decoding or language-analysis errors are swallowed so the remaining queries
                    // still run.
                    string strMName = System.Text.Encoding.Unicode.GetString(abyBuf, 0, iRead - 2);
                    AnalyzeLanguage(strMName);
                }
                catch (Exception)
                {
                }
            }

            objPort = GetPHInfomation.GetDeviceInformation("TM.PrinterID.112", 0x4007000B, m_objPortControl);
            iRead = objPort.GetRecvByte();
            abyBuf = objPort.GetRecvData();

            if (iRead >= 4)
            {
                try
                {
                    string strType = System.Text.Encoding.Unicode.GetString(abyBuf, 0, iRead-2);
                    // A stored value starting with "1" selects 58 mm and anything else 80 mm.
                    // AnalyzePrinterFunction case 112 writes this same key with the reply's second
                    // character.
                    if (strType.StartsWith("1"))
                    {
                        m_objDeviceInfo.SetReceiptPaperSize(PAPER_58MM);
                    }
                    else
                    {
                        m_objDeviceInfo.SetReceiptPaperSize(PAPER_80MM);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Unlike the string queries, the type ID uses request code 0x4007000A and must be
            // exactly 4 bytes long.
            objPort = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2", 0x4007000A, m_objPortControl);
            iRead = objPort.GetRecvByte();
            abyBuf = objPort.GetRecvData();

            // Each SetTypeID call replaces the previous one, so only the last combination, all four
            // bytes in little-endian order, is kept.
            if (iRead == 4)	//4byte以外だったら受信データが不正なので表記しない
            {
                byte[] abyTypeID = new byte[iRead];
                Array.Copy(abyBuf, 0, abyTypeID, 0, iRead);
                m_objDeviceInfo.SetTypeID(abyTypeID[0]);
                m_objDeviceInfo.SetTypeID((abyTypeID[0]) | (abyTypeID[1] << 8));
                m_objDeviceInfo.SetTypeID((abyTypeID[1]) | (abyTypeID[2] << 16));
                m_objDeviceInfo.SetTypeID((abyTypeID[0]) | (abyTypeID[1] << 8) | (abyTypeID[2] << 16) | (abyTypeID[3] << 24));
            }

            //  メーカー名を取得
            objPort = GetPHInfomation.GetDeviceInformation("TM.PrinterID.66", 0x4007000B, m_objPortControl);
            iRead = objPort.GetRecvByte();
            abyBuf = objPort.GetRecvData();

            if (iRead >= 4)
            {
                try
                {
                    m_objDeviceInfo.SetManufacturerName(System.Text.Encoding.Unicode.GetString(abyBuf, 0, iRead - 2));
                    //メーカー名が取得できていれば、初期化完了
                    m_bFirstInitialized = true;
                }
                catch (Exception)
                {
                }
            }

            //  シリアル番号を取得
            objPort = GetPHInfomation.GetDeviceInformation("TM.PrinterID.68", 0x4007000B, m_objPortControl);
            iRead = objPort.GetRecvByte();
            abyBuf = objPort.GetRecvData();

            if (iRead >= 4)
            {
                try
                {
                    // A missing serial number does not stop initialization being marked complete,
                    // since that flag depends only on the manufacturer name.
                    m_objDeviceInfo.SetSerialNo(System.Text.Encoding.Unicode.GetString(abyBuf, 0, iRead - 2));
                }
                catch (Exception)
                {
                }
            }
            
            //詳細情報取得有無がfalseの場合のみ取得
            if (!m_bCheckDetailInfo)
            {
                //  ファームウェアバージョンを取得
                objPort = GetPHInfomation.GetDeviceInformation("TM.PrinterID.65", 0x4007000B, m_objPortControl);
                // Firmware version and model name are read here only while m_bCheckDetailInfo is
                // false.
                iRead = objPort.GetRecvByte();
                abyBuf = objPort.GetRecvData();

                if (iRead >= 4)
                {
                    try
                    {
                        // AnalyzeFirmwareVersionByString runs only after the firmware string is
                        // stored, and it is skipped if decoding throws.
                        m_objDeviceInfo.SetFirmVersion(System.Text.Encoding.Unicode.GetString(abyBuf, 0, iRead - 2));
                        // ファーム情報が取得できていれば、対応機能の解析を行い、設定する
                        AnalyzeFirmwareVersionByString();
                    }
                    catch (Exception)
                    {
                    }
                }

                //  モデル情報を取得
                objPort = GetPHInfomation.GetDeviceInformation("TM.PrinterID.67", 0x4007000B, m_objPortControl);
                iRead = objPort.GetRecvByte();
                abyBuf = objPort.GetRecvData();

                if (iRead >= 4)
                {
                    try
                    {
                        m_objDeviceInfo.SetDeviceName(System.Text.Encoding.Unicode.GetString(abyBuf, 0, iRead - 2));
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// ペリフェラルの設定のチェックを行う
        /// </summary>
        protected override void CheckUserSetting() {
            // 現在は何も処理を行っていない
            return;
        }

		/// <summary>
		/// ペリフェラルコマンドを作成する
		/// </summary>
		/// <returns>ペリフェラルコマンド</returns>
		protected override byte[] CreateOtherUserSettingCommand() {
			// No extra user-setting command is produced; callers get an empty array.
			return new byte[]{};
		}

		/// <summary>
		/// ASB状態情報の初期化を行います。
		/// </summary>
		protected override void InitializeASBInformation() {
			// If any setter throws IllegalParameterException, the setters after it are skipped and
			// the exception is swallowed.
			try {
				base.InitializeASBInformation();

				m_PrinterStateCapStruct.SetASB_Offline(
					134217728);
				m_PrinterStateCapStruct.SetASB_Cover(
					536870912);
				m_PrinterStateCapStruct.SetASB_PaperFeed(
					1073741824);
				m_PrinterStateCapStruct.SetASB_Autocutter(
					524288);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(
					2097152);
				m_PrinterStateCapStruct.SetASB_Automatically(
					4194304);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(
					512);
				m_PrinterStateCapStruct.SetASB_RecEnd(
					2048);
				m_PrinterStateCapStruct.SetExtASB_RecOffline(
					ExtASB_RecOffline);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(
					ExtASB_OfflineExecute);
			} catch (IllegalParameterException) {
			}
		}

		/// <summary>
		/// オフラインコマンド実行のコマンドを初期化します
		/// </summary>

		protected override void InitializeOfflineCommandExecuteSetting() {
			// Port type 6 drops flag 134217728 first, so it always takes the else branch below.
			if(m_iPortType == 6)
			{
				m_objDeviceInfo.RemoveOtherFunction(134217728);
			}
			if ((m_objDeviceInfo.GetOtherFunction() & 134217728) != 0) {
                // With the flag present, the extended ASB request is used. The offline response
                // setting and flag removals match the port 1, 3, 5, 6 branch of InitializeObject,
                // and offline command execution is turned on.
                m_abyExtASBCommand		= new byte[]{0x1C,0x28,0x65,0x02,0x00,0x33,0xFF};	// FS ( e pL pH fn m Request status data Extended ASB-	
				m_abyOfflineResponseSetting= new byte[]{												// PrintStop
														0x1D,0x28,0x48,0x03,0x00,0x31,0x30,0x00, // サプライを有効
														0x1D,0x28,0x4A,0x02,0x00,0x01,0x00, // レシーブペーパーニアエンド検知を無効
														0x1D,0x28,0x4A,0x02,0x00,0x02,0x00  // レシーブペーパーエンド検知を無効
													};
                m_objDeviceInfo.RemoveOtherFunction(8192);
                m_objDeviceInfo.RemoveOtherFunction(16384);

				m_PrinterStateCapStruct.SetExtASB_RecOffline(
					ExtASB_RecOffline);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(
					ExtASB_OfflineExecute);
				m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(
					true);
			} else {
				// Without the flag, the extended ASB offline masks are zeroed and offline command
				// execution is reported as unsupported.
				m_PrinterStateCapStruct.SetExtASB_RecOffline(
					0);
				m_PrinterStateCapStruct.SetExtASB_SlpOffline(
					0);
				m_PrinterStateCapStruct.SetExtASB_OfflineExecute(
					0);
				m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(
					false);
			}
		}

		/// <summary>
		/// DIPスイッチ状態を設定します
		/// </summary>
		/// <param name="iSetting">設定</param>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
            // iSetting is ignored; the default memory switch is always set to 0.
            m_iDefaultMemSwitch = 0x00;
		}

        /// <summary>
        /// 機能に対応するレスポンスの種類を取得する
        /// </summary>
        /// <param name="iFunctionType">機能種別</param>
        /// <returns>レスポンスの種類</returns>
        protected override int CheckPrinterFuncResType(int iFunctionType)
        {
            // Function 112 always uses response type 8, while 113 keeps the result -1 whenever
            // m_iSetPowerReporting is -1.
            int iResult = -1;

            switch (iFunctionType)
            {
                // 受信用紙幅
                case 112:
                    iResult = 8;
                    break;
				// パワーレポート
				case 113:
					if (m_iSetPowerReporting != -1)
					{	// 設定が必要な場合（設定が不要な場合は問い合わせを送信しない）
	                    iResult = 8;
					}
                    break;
                default:
                    iResult = base.CheckPrinterFuncResType(iFunctionType);
                    break;
            }

            return iResult;
        }

        /// <summary>
        /// デバイスからのデータを解析し
        /// 機能に合わせた処理を実行する
        /// </summary>
        /// <param name="iFunctionType">機能タイプ</param>
        /// <param name="abyData">データ</param>
        protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
        {
            try
            {
                switch (iFunctionType)
                {
                    // 受信ペーパーサイズ判別
                    case 112:
                        // abyData[1] is compared with 0x31, the ASCII digit 1; a match means 58 mm
                        // and anything else 80 mm.
                        if (abyData[1] == 0x31)
                        {
                            m_objDeviceInfo.SetReceiptPaperSize(PAPER_58MM);
                        }
                        else
                        {
                            m_objDeviceInfo.SetReceiptPaperSize(PAPER_80MM);
                        }
                        // The reply's second character is saved under "TM.PrinterID.112", the key
                        // GetDeviceInformation reads and tests with StartsWith("1").
                        GetPHInfomation.SetDeviceInformation("TM.PrinterID.112", new string(System.Text.Encoding.UTF8.GetChars(abyData), 1, 1), 0x6007000F, m_objPortControl);
                        break;
					//パワーレポートの状態を確認し制御する
					case 113:
						// m_iSetPowerReporting becomes -1 only when the printer already matches
						// the wanted state: 0x31 reported with 1 wanted, or anything else with 0
						// wanted. Otherwise it stays 1 or 0 and UpdateFactorySetting writes the
						// change.
						if (abyData[1] == 0x31) {
							// 設定が有効

							if (m_iSetPowerReporting == 1) {
								// force_power_reporting機能が有効のため、
								// これ以上の処理は必要ない
								// m_iSetPowerReportingを無効にして
								// パワーレポート設定コマンドを送信しないようにする
	                            m_iSetPowerReporting = -1;
							}
						}
						else if (m_iSetPowerReporting == 0) {
							// 設定が無効
							// force_power_reporting機能が無効のため、
							// これ以上の処理は必要ない
							// m_iSetPowerReportingを無効にして
							// パワーレポート設定コマンドを送信しないようにする
                            m_iSetPowerReporting = -1;
						}
						break;
					default:
                        // Other function types, including 68 from ResetAndGetSerialNo, are handled
                        // by the base class.
                        base.AnalyzePrinterFunction(iFunctionType, abyData);
                        break;
					}
            }
            catch (PosControlException e)
            {
                throw e;
            }
            catch (Exception ex)
            {
                // Any other exception is rethrown as a PosControlException with ErrorCode.Failure;
                // this includes an index error from a reply shorter than two bytes.
                throw new PosControlException(
                    "No response from the device.",
                    ErrorCode.Failure,
                    0,
                    ex);
            }
        }

        /// <summary>
        /// 工場出荷状態の設定状態を
        /// プリンタの工場出荷状態に合わせ込む処理を行う。
        /// </summary>
        protected override void UpdateFactorySetting()
        {
			// Nothing is sent unless AnalyzePrinterFunction left a pending value of 1 or 0.
			if (m_iSetPowerReporting == -1) {
				// パワーレポート設定しないので、処理不要
				return;
			}

			// Both frames embed the device ID cast to byte, so only its low 8 bits are sent.
			byte[] abyConfirmOnline = {
										0x1c, 0x7c, 0x7f, (byte)m_objDeviceInfo.GetDeviceID(),
										0x01, 0xfe, 0x80, 0x00, 0x00
									  };
			byte[] abySetData   = {
										0x1d, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 
										0x23, 0x34, 0x42 // この３バイトがforce_power_reporting用設定キー
						  			  };
			byte[] abyRelOnline = {
										0x1c, 0x7c, 0x7f, (byte)m_objDeviceInfo.GetDeviceID(),
										0x02, 0xfd, 0x01, 0x00, 0x00
									  };

            lock (m_lockResponse)
            {
                try
                {
                    // The sequence is: send the first frame, read the current value with
                    // CheckMivolixNV4, then send the modified value together with the release
                    // frame in one write.
                    OutputData(abyConfirmOnline, true);
                }
                catch (PosControlException e)
                {
                    throw e;
                }

                // m_lockResponse is held here and taken again inside CheckMivolixNV4by37Header. A
                // C# lock is re-entrant on the same thread, so the nested lock does not block.
                byte[] abyResponse = null;
                try
                {
                    // メモリスイッチ変更時にオフラインになることがある不具合の回避
                    abyResponse = CheckMivolixNV4();
                }
                catch (PosControlException e)
                {
                    // レスポンスを受け取れなかった場合は、プリンタをリセットする

                    ResetWaitResponceMode();

                    //オフラインを一定時間無視
                    m_lOfflineTime = 0;
                    m_bWaitingOnline = true;

                    //オンラインのコマンドを送信
                    OutputData(abyRelOnline, true);

                    WaitDeviceReset(); //Offlineが絡んでいるかもしれないのでここで一定時間設定

                    throw e;
                }

                // An empty reply takes the same recovery path as a failed read: reset the wait
                // mode, set the offline-ignore state, send the release frame and wait for the
                // device. It then throws its own PosControlException.
                if(abyResponse == null ||
					abyResponse.Length < 1)
                {
						this.ResetWaitResponceMode();

						//オフラインを一定時間無視
						m_lOfflineTime = 0;
						m_bWaitingOnline = true;
						//オンラインのコマンドを送信
						OutputData(abyRelOnline, true);
						this.WaitDeviceReset(); //Offlineが絡んでいるかもしれないのでここで一定時間設定

                    throw new PosControlException(
                        "PrinterFactorySetting Receive",
                        ErrorCode.Failure,
                        0);
                }

				// Only the first reply byte is used. Bit 1 (0x02) is set to enable or cleared when
				// the wanted state is 0, keeping the other bits; for example, 0x05 becomes 0x07 to
				// enable and 0x07 becomes 0x05 to disable.
				byte bySetBit = (byte)(abyResponse[0] | 0x02);
				if (m_iSetPowerReporting == 0)
				{
					bySetBit = (byte)(abyResponse[0] & ~0x02);
				}
				// The computed byte replaces the final element of abySetData.
				abySetData[abySetData.Length - 1] = bySetBit; // 工場出荷状態でのfunction.26のbit1を変更する

				// The setting data and the release frame are concatenated so they go out in a
				// single OutputData call.
				MemoryStream ms = new MemoryStream();

				try
				{
					ms.Write(abySetData,0,abySetData.Length);
					ms.Write(abyRelOnline, 0, abyRelOnline.Length);
				}
				catch (IOException)
				{
				}


				//オフラインを一定時間無視
				m_lOfflineTime = 0;
				m_bWaitingOnline = true;

                OutputData(ms.ToArray(), true);
				this.WaitDeviceReset(); //Offlineが絡んでいるかもしれないのでここで一定時間設定
            }

            // This is reached only when nothing above threw, so a failed attempt leaves the
            // pending value in place for a later call.
            m_iSetPowerReporting = -1; // 動作が完了したので、無効に戻す

        }

        /// <summary>
        /// プリンタ機能確認コマンド
        /// </summary>
        /// <returns>機能応答</returns>
        protected virtual byte[] CheckMivolixNV4() 
        {
            // Delegates to the header-based reader; derived classes can override either method.
            return CheckMivolixNV4by37Header();
        }

        protected virtual byte[] CheckMivolixNV4by37Header()
        {
            byte[] abyHeadCheck = { 0x06 };
            byte[] abyAllCancel = { 0x18 };
            byte[] abyCheckNVCommand = {
										0x1d, 0x28, 0x43, 0x05, 0x00, 0x00, 0x02, 0x80, 0x23, 0x34
									};
            MemoryStream msBuff = new MemoryStream();


            lock (m_lockResponse)
            {
                bool blCheckComplete = false;
                try
                {
                    // Wait mode 7 is armed before the send so the reply is captured, and it is
                    // armed again before every 0x06 follow-up.
                    SetWaitResponceMode(7);
                    OutputData(abyCheckNVCommand, true);
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();

                    throw e;
                }

                int iExceptionCount = 0;
                do
                {
                    WaitResponse(7, m_lTimeout);
                    // Every reply must be at least 4 bytes long, or the read fails with a
                    // PosControlException.
                    if (m_abyResponseData == null ||
                        m_abyResponseData.Length < 4)
                    {
                        throw new PosControlException(
                            "CheckEPSONNV Res",
                            ErrorCode.Failure,
                            0);
                    }

                    // Bytes from index 3 up to, but not including, the last byte are kept; for
                    // example, a 10-byte reply adds 6 bytes to msBuff.
                    msBuff.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);
                    // Byte 2 equal to 0x40 marks the final block; any other value counts toward
                    // the limit.
                    if (m_abyResponseData[2] == 0x40)
                    {
                        //最終応答だったので完了。
                        blCheckComplete = true;
                    }
                    else
                    {
                        //最終応答以外だったのでカウントを進める
                        iExceptionCount++;

                        //例外カウントの限界なのでNGとして終了する
                        if (iExceptionCount > 10)
                        {
                            // The 11th non-final block resets the wait mode, sends the single byte
                            // 0x18 and throws.
                            try
                            {
                                ResetWaitResponceMode();
                                OutputData(abyAllCancel, false, -1, true);
                            }
                            catch (PosControlException pe)
                            {
                                throw pe;
                            }
                            throw new PosControlException(
                            "No response from the device.",
                                ErrorCode.Failure,
                            0);
                        }
                    }

                    //ヘッダ確認コマンドを送信する
                    try
                    {
                        // The single byte 0x06 is sent after every block, the final one included.
                        // A send failure only resets the wait mode and does not end the loop.
                        SetWaitResponceMode(7);

                        OutputData(abyHeadCheck, false, -1, true);
                       
                    }
                    //ここでのExceptionはリセットしない
                    catch (PosControlException)
                    {
                        ResetWaitResponceMode();
                    }

                } while (blCheckComplete == false); //レスポンス解析が終わるまで
            }

            // The result is the payload of all blocks concatenated in arrival order.
            return msBuff.ToArray();
        }

		/// <summary>
        /// 個別デバイス設定を行う。
        /// 機種によってOverrideして使用します。
        /// </summary>
        protected override void DecidePrinterSetting()
        {
            // 受信ペーパーサイズ
            if (m_iReceiptPaperSize != -1)
            {
                // A value of -1 means no size was configured, which leaves whatever size detection
                // set.
                m_objDeviceInfo.SetReceiptPaperSize(m_iReceiptPaperSize);
            }
        }

		/// <summary>
		/// プリンターが接続されているか確認を行います。
		/// </summary>
		protected override void CheckMIVOLIXDevice()
		{
			// The base check runs first, followed by a verification exchange whose reply must
			// match a pattern derived from iTest.
			base.CheckMIVOLIXDevice();

			// 起動確認用の16バイトデータを作成
			Verifiability verifiability = new Verifiability();
			//	ランダムな値を作成
			int iTest = new Random((int)(DateTime.Now.Ticks / 10000)).Next();
			// The seed is the current tick count divided by 10000, i.e. milliseconds. The two
			// masks together keep only the low 7 bits, so iTest ranges from 0 to 127.
			iTest &= 32639;	// 0x7F7F
			iTest &= 255;	// 0x00FF

			int iRight	= iTest>>8;

			//	起動確認コマンドを取得
			byte[] abyVerifiability = verifiability.GetVerifiabilityCommand(49,
                                                                             iTest,
                                                                             iRight);

			lock (m_lockResponse)
			{
				//　オンライン確認
				try
				{
					// Wait mode 10 is armed before sending so the reply is captured; a send or
					// wait failure resets the mode and rethrows.
					SetWaitResponceMode(10);
					OutputData(abyVerifiability, true);
					WaitResponse(10, m_lTimeout);
				}
				catch (PosControlException e)
				{
					ResetWaitResponceMode();

					throw e;
				}

				// デバイス確認①の結果を確認
				if (m_abyResponseData == null ||
					(m_abyResponseData != null && m_abyResponseData.Length < 20))
				{
					throw new PosControlException(
						"The port name is illegal, or couldn't be connected to the device.",
						ErrorCode.Illegal,
						1001);
				}

				// 期待値と一致するか確認
				char[] chReceive	= new char[m_abyResponseData.Length];
				// Each response byte becomes one char. The 16 chars starting at index 3 are
				// checked against iTest, and a mismatch throws ErrorCode.Illegal with extended
				// code 1001, like a short reply.
				m_abyResponseData.CopyTo(chReceive,0);
				string stReceive	= new string(chReceive, 3, 16);
				if(!verifiability.CheckPattern(1,iTest,stReceive))
				{
					throw new PosControlException(
						"The port name is illegal, or couldn't be connected to the device.",
						ErrorCode.Illegal,
						1001);
				}
			}
		}

        /// <summary>
        /// シリアル番号を取得する
        /// </summary>
        protected override void ResetAndGetSerialNo()
        {
            // 表示用インスタンスの場合は処理しない
            if (m_bForDisplayInstance)
            {
                // Display-only instances send nothing and leave the serial number unread.
                return;
            }
            byte[] abyCommand = null;
            bool bReceiveException;

            // 1.送信コマンドの作成
            try
            {
                MemoryStream stream = new MemoryStream();

                // The init command is sent only when m_bFirstInitialize is set. The device-select
                // and UTF-8 commands are appended whenever the UTF-8 command array is non-null.
                if (m_bFirstInitialize)
                {
                    stream.Write(m_abyInitCommand, 0, m_abyInitCommand.Length);
                }

                if (m_abyUTF8EnabeldCommand != null)
                {
                    stream.Write(m_abySelectDeviceCommand, 0, m_abySelectDeviceCommand.Length);
                    stream.Write(m_abyUTF8EnabeldCommand, 0, m_abyUTF8EnabeldCommand.Length);
                }

                abyCommand = stream.ToArray();
                stream.Close();
            }
            catch (Exception)
            {
            }

            // 2.送信を行う
            try
            {
                // Errors while building or sending this command are ignored, and the sequence
                // continues with the status query.
                OutputData(abyCommand, false);
            }
            catch (Exception)
            {
            }

            // 3.プリンタステータスの問い合わせを行う
            GetPrinterStatus(false);

            // 4.デバイス情報を取得する

            // コマンド設定
            // プリンタＩＤを取得
            try
            {
                MemoryStream stream = new MemoryStream();

                // The ID query expects a reply of exactly 12 bytes under wait mode 8.
                abyCommand = new byte[]{ 0x1d, 0x49, 0x44 };

                stream.Write(abyCommand, 0, abyCommand.Length);

                abyCommand = stream.ToArray();
                stream.Close();
            }
            catch (Exception)
            {
            }

            bReceiveException = false;
            // データ出力・応答待ち
            lock (m_lockResponse)
            {
                try
                {
                    SetWaitResponceMode(8);

                    OutputData(abyCommand, true);

                    WaitResponse(8, m_lTimeout);
                }
                catch (PosControlException)
                {
                    ResetWaitResponceMode();

                    bReceiveException = true;
                }

                // 例外が無く、受信データが期待したサイズでない場合
                if ((bReceiveException == false) && (m_abyResponseData != null) && (m_abyResponseData.Length != 12))
                {
                    // A reply of any other length is treated like a failed exchange.
                    ResetWaitResponceMode();
                    bReceiveException = true;
                }
            }

            // レスポンスが取れなかった場合やレスポンス情報が期待したサイズでなかった場合は、
            // リアルタイムステータスを取得する。
            if (bReceiveException || (m_abyResponseData == null))
            {
                // Without a usable reply, the real-time status is read instead; otherwise the 12
                // bytes go to AnalyzePrinterFunction as function 68.
                GetRealtimeStatus();
            }
            else
            {
                AnalyzePrinterFunction(68, m_abyResponseData);
            }
        }
    }
}
