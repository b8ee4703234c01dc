/*
 * Adapts the shared printer initialization base class to a family of printer models whose features
 * are switched on and off by the m_bGenericInitialization_* settings. InitializeObject and
 * CheckDetailInformation fill in command byte tables and OtherFunction capability bits on
 * m_objDeviceInfo, and GetDeviceInformation reads identity strings such as manufacturer, serial
 * number and paper width from the port handler. ResetAndGetSerialNo sends the start-up commands
 * and queries the serial reply, and GetBatteryStatus reads battery data. m_iSetPowerReporting (-1
 * means no change, 0 or 1 means a change is pending) is shared by CheckDetailInformation,
 * CheckPrinterFuncResType, AnalyzePrinterFunction and UpdateFactorySetting. Each request-reply
 * exchange runs inside lock m_lockResponse: it arms SetWaitResponceMode, sends with OutputData,
 * waits with WaitResponse and then reads m_abyResponseData.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using jp.co.mivolix.pos.comm.v4_0001;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.generic.pntr.init
{
	/// <summary>
	/// PrinterライブラリのInitialization処理です。<br />
	/// 
	/// </summary>
	public class generic_Initialization : AbstractPrinterInitialization
	{

		// ################################################################
		//			メンバ変数群
		// ################################################################

        /// <summary>
        /// 初期化済みか判定
        /// </summary>
        protected bool m_bFirstInitialized = false;

        /// <summary>
        /// パワーリポーティングの設定
        /// 0,1：変更
        /// -1：変更なし
        /// </summary>
        protected int m_iSetPowerReporting = -1;

        /// <summary>
        /// UTF-8コマンド
        /// </summary>
        protected byte[] m_abyUTF8EnabeldCommand = { 0x1C, 0x28, 0x43, 0x02, 0x00, 0x30, 0x02 };

        /// <summary>
        /// シリアル番号取得コマンド
        /// </summary>
        protected byte[] m_abyGSI_SerialNumberCommand = { 0x1D, 0x49, 0x44 };

        // ################################################################
        //			テンプレートメソッド
        // ################################################################

		/// <summary>
		/// プリンタをリセットしシリアルNoをを取得します
		/// </summary>
        protected override void ResetAndGetSerialNo()
        {
            // A display instance returns before anything is sent, so it skips the reset, the
            // serial query and the battery read.
            if (m_bForDisplayInstance)
            {
                return;
            }

            //まずプリンタのリセット
            byte[] abyCommand = null;

            // initialize printer & change response mode
            MemoryStream oMstreamInitCommands;
            // The start-up commands are gathered in one stream so that a single OutputData call
            // sends them.
            oMstreamInitCommands = new MemoryStream();
            try
            {
                // The init command is added only when the inherited m_bFirstInitialize flag is
                // set. When both branches run, the buffer holds the init command, then the
                // select-device command, then the UTF-8 command, in that order.
                if (m_bFirstInitialize)
                {
                    oMstreamInitCommands.Write(m_abyInitCommand, 0, m_abyInitCommand.Length);
                }

                // The UTF-8 command always goes after the select-device command, and it is added
                // only when UTF-8 support is on and the table is not null.
                if ((m_bSupportUTF8) && (null != m_abyUTF8EnabeldCommand))
                {
                    oMstreamInitCommands.Write(m_abySelectDeviceCommand, 0, m_abySelectDeviceCommand.Length);
                    oMstreamInitCommands.Write(m_abyUTF8EnabeldCommand, 0, m_abyUTF8EnabeldCommand.Length);
                }

                // if no command, be null (dose not exist.)
                abyCommand = oMstreamInitCommands.ToArray();
                oMstreamInitCommands.Close();
            }
            catch (Exception)
            {
            }

            // If neither command was added, ToArray returns an empty array, so OutputData gets
            // zero bytes. Any failure to build or send is swallowed, so the status read and the
            // serial query still run.
            try
            {
                OutputData(abyCommand, false);	//ここは常に待たない
            }
            catch (Exception)
            {
            }

            //ステータスを取得する
            GetPrinterStatus(false);

            //シリアルNO取得コマンド
            try
            {
                // abyCommand is reused here and now holds only the serial number query.
                MemoryStream oMstreamSerialCommands;
                oMstreamSerialCommands = new MemoryStream();
                oMstreamSerialCommands.Write(m_abyGSI_SerialNumberCommand, 0, m_abyGSI_SerialNumberCommand.Length);

                // if no command, be null (dose not exist.)
                abyCommand = oMstreamSerialCommands.ToArray();
                oMstreamSerialCommands.Close();
            }
            catch (Exception)
            {
            }

            // bFlag records a failed exchange. It carries over from the serial query into the
            // battery check and decides whether the method ends through GetRealtimeStatus.
            bool bFlag = false;

            //シリアルNO取得
            lock (m_lockResponse)
            {
                try
                {
                    // Wait mode 8 is armed before the command is sent, and the same code 8 is
                    // passed to WaitResponse together with m_lTimeout.
                    SetWaitResponceMode(8);                 //応答データ待ち begininng

                    OutputData(abyCommand, true);           //この辺は常に待つ

                    WaitResponse(8, m_lTimeout);
                }
                catch (PosControlException)
                {
                    // A PosControlException from the send or the wait is not rethrown. The wait
                    // mode is cleared and the failure is recorded in bFlag.
                    ResetWaitResponceMode();
                    bFlag = true;
                }

                // Only a reply of exactly 12 bytes is accepted. For example, an 11-byte reply
                // clears the wait mode and sets bFlag. A null reply passes this test and is caught
                // by the check that follows.
                if (!bFlag && (m_abyResponseData != null && m_abyResponseData.Length != 12))
                {
                    ResetWaitResponceMode();
                    bFlag = true;
                }
            }

            // On failure or a missing reply, the method falls back to GetRealtimeStatus and
            // returns without analysing anything. In this class that fallback reads the battery in
            // realtime mode and then calls the base version.
            if (bFlag || null == m_abyResponseData)
            {
                GetRealtimeStatus();
                return;
            }

            // The serial reply is passed in as function 68. This class's AnalyzePrinterFunction
            // handles only the receipt-paper and power-reporting values itself and hands every
            // other value to the base.
            AnalyzePrinterFunction(68, m_abyResponseData);

            //プリンタファンクション取得
            if (m_bGenericInitialization_FUNC_BATTERY)
            {
                // This sends the same query bytes as GetBatteryStatus, but here a failure is
                // recorded in bFlag instead of being thrown as a timeout.
                byte[] abyFC = { 0x10, 0x14, 0x07, 0x05 };

                //バッテリ情報取得
                lock (m_lockResponse)
                {
                    // Unlike the serial query, this block has no try. An exception from OutputData
                    // or WaitResponse leaves ResetAndGetSerialNo directly.
                    SetWaitResponceMode(12);				// 応答データ待ち beginning
                    OutputData(abyFC, true);				// データ出力 (期待あり)
                    WaitResponse(12, m_lTimeout);			// 応答データ待ち
                    // A null reply, or one shorter than 5 bytes, counts as a failure and clears
                    // the wait mode.
                    if (null == m_abyResponseData ||
                        m_abyResponseData.Length < 5)
                    {
                        ResetWaitResponceMode();
                        bFlag = true;
                    }
                }
            }

            // When battery support is off, this test checks the serial reply again. That reply
            // already passed, so the method simply ends.
            if (bFlag || null == m_abyResponseData)
            {
                GetRealtimeStatus();
                return;
            }
        }

		/// <summary>
		/// プリンタライブラリオブジェクトの初期設定を行います
		/// </summary>
		/// <param name="iPortType">選択したPortType  TM_PORT_...</param>
        protected override void InitializeObject(int iPortType)
        {

            //設定キャンセル設定ファイルAPIが無いので追加
            m_objDeviceInfo.AddOtherFunction(524288);
            // These capability bits are added every time. Bits 8192 and 16384 may be removed again
            // by the port switch below, or later by InitializeOfflineCommandExecuteSetting when
            // the offline-execute bit is present.
            m_objDeviceInfo.AddOtherFunction(2097152);
            m_objDeviceInfo.AddOtherFunction(8192);
            m_objDeviceInfo.AddOtherFunction(16384);
            m_objDeviceInfo.AddOtherFunction(4194304);

            // Replaces the inherited key-code command and the four one-byte support entries used
            // by the extended status function.
            m_abyGetKeyCodeCommand = new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43 };
            //プリンタ状態取得拡張関数用のデータ
            m_abyDLEEOTSupportFunction = new byte[][]
                {
                    new byte[] { 0x01 },
                    new byte[] { 0x02 },
                    new byte[] { 0x03 },
                    new byte[] { 0x04 }
                };

            // OffileCommand 
            m_objDeviceInfo.SetReceiptPaperSize(0);
            // The paper size is set to 0 here. Other methods in this class later overwrite it with
            // int.MinValue, 5800 or 8000.
            switch (iPortType)
            {
                // Port types 1, 3, 5 and 6 share an offline response table whose three settings
                // end in 0x00, and they lose bits 8192 and 16384. Every other port type gets the
                // table ending in 0x01 and keeps both bits.
                case 1:
                case 3:
                case 5:
                case 6:
                    m_abyOfflineResponseSetting = new byte[] {0x1D, 
                        0x28, 
                        0x48, 0x03, 0x00, 0x31, 0x30, 0x00,  //用紙切れ時のｲﾚｷﾞｭﾗｰﾚｽﾎﾟﾝｽを応答しないように
                        0x1D, 
                        0x28, 
                        0x4A, 0x02, 0x00, 0x01, 0x00,   
                        0x1D, 
                        0x28, 
                        0x4A, 0x02, 0x00, 0x02, 0x00  };
                    // The removal has an effect only because these bits were added at the top of
                    // this method.
                    m_objDeviceInfo.RemoveOtherFunction(8192);
                    m_objDeviceInfo.RemoveOtherFunction(16384);
                    break;
                // Any port type value not listed above, including unknown ones, takes this branch.
                default:
                    m_abyOfflineResponseSetting = new byte[] {0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 
                        0x01, 
                        0x1D, 
                        0x28, 
                        0x4A, 0x02, 0x00, 0x01, 0x01,   
                        0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01  };
                    break;
            }
        }

        /// <summary>
        /// この機種が持つオブジェクトの中で特に詳しく調べる必要が有る機能についての調査を行います
        /// </summary>
		public override void CheckDetailInformation(bool bFlag)
		{
            // The base runs first, so the bits added below are added on top of whatever it set.
            // m_abySettingCommand is then replaced as a whole.
            base.CheckDetailInformation(bFlag);

			// Each enabled feature flag adds one OtherFunction bit. Nothing is removed here, so a
			// false flag leaves whatever bit was set before.
			if (m_bGenericInitialization_FUNC_DLE_DC4_1)
			{
				m_objDeviceInfo.AddOtherFunction(1048576);
			}
        	
			if (m_bGenericInitialization_FUNC_LABEL_REMOVAL)
			{
				m_objDeviceInfo.AddOtherFunction(65536);
			}
        	
			if (m_bGenericInitialization_FUNC_BATTERY)
			{
				m_objDeviceInfo.AddOtherFunction(33554432);
			}
			
            if (m_bGenericInitialization_FUNC_BLACKMARK)
            {
                m_objDeviceInfo.AddOtherFunction(512);
            }

			// Both variants begin with the same four bytes, and the near-end variant adds eight
			// more. Convert.ToByte throws OverflowException when m_iGenericInitializationPrintDpi
			// is outside 0 to 255, for example 300.
			if(false == m_bGenericInitialization_SupportNearEnd)
            {
				//設定コマンド
				m_abySettingCommand =new byte[][] {
					new byte[] { 0x1D, 
								 0x50,
								 Convert.ToByte(m_iGenericInitializationPrintDpi),
								 Convert.ToByte(m_iGenericInitializationPrintDpi)
								}        	
				};
			}
			else
			{
				//設定コマンド
				m_abySettingCommand =new byte[][] {
					new byte[] { 0x1D, 
								 0x50,
								 Convert.ToByte(m_iGenericInitializationPrintDpi),
								 Convert.ToByte(m_iGenericInitializationPrintDpi),
								 0x1B,0x63,0x33,0x00,
								 0x1B,0x63,0x34,0x00
								}        	
				};
			}
        	
			//GS(I)で取得するファンクション
			string[] strGSI_SupportFunc;
			// bFlag chooses which comma-separated list of function numbers is used.
			if (true == bFlag)
			{
				// Every element must parse as an integer. An empty setting gives one empty
				// element, and int.Parse then throws FormatException. Spaces around a number are
				// accepted.
				strGSI_SupportFunc = m_strGenericInitialization_GSI_Type.Split(',');
			}
			else
			{
				strGSI_SupportFunc = m_strGenericInitialization_GSI_Type_Else.Split(',');
			}

			// The two arrays have the same length as the split list and are filled at the same
			// index.
			int[] iGSI_SupportFunc = new int[strGSI_SupportFunc.Length];
			string[] strCodeState = new string[strGSI_SupportFunc.Length];
			for (int i = 0 ; i < strGSI_SupportFunc.Length ; i ++)
			{
				iGSI_SupportFunc[i] = int.Parse(strGSI_SupportFunc[i]);
				// Each number goes to a hex string here and back to a byte below, so the stored
				// byte equals the decimal value. For example, "112" becomes "70", which becomes
				// 0x70, which is 112.
				strCodeState[i] = iGSI_SupportFunc[i].ToString("X");
			}
				
			// Values above 255, or negative ones, make Convert.ToByte throw OverflowException. For
			// example, "-1" becomes "FFFFFFFF". So the finished table only holds values from 0 to
			// 255.
			m_abyGSISupportFunction = new byte[strGSI_SupportFunc.Length];
			for (int i = 0 ; i < strGSI_SupportFunc.Length ; i ++)
			{
				m_abyGSISupportFunction[i] = Convert.ToByte(strCodeState[i], 16);
			}
        	 
            // Scanner対応
            if (true == m_bGenericInitialization_ScannerSupport)
            {
				//ASB　モードコマンド
				m_abyPeripheralASBModeInCommand        = new byte[] {0x10,0x14,0x06,0x01,0x03,0x01,0x03,0x14,0x01,0x06,0x02,0x08}; 
				// The In and Out mode commands differ only at index 4. All four tables are set
				// only when scanner support is on; otherwise the inherited values stay.
				m_abyPeripheralASBModeOutCommand       = new byte[] {0x10,0x14,0x06,0x01,0x01,0x01,0x03,0x14,0x01,0x06,0x02,0x08};		
				m_abyPeripheralASBBufferClearCommand   = new byte[] {0x1C,0x28,0x50,0x03,0x00,0x31,0x00,0x00};
				m_abyPeripheralASBEnableCommand        = new byte[] {0x1C, 0x28, 0x50, 0x03, 0x00, 0x30, 0x00, 0x01};
            }

            // The paper size is set to int.MinValue before the power reporting choice is made.
            m_objDeviceInfo.SetReceiptPaperSize(int.MinValue);
            //パワーリポーティング
            if (true == m_bGenericInitialization_SupportRED)
            {
                if ((3 == m_iPortType) || (5 == m_iPortType) || (6 == m_iPortType))
                //かなり暫定だが、USB,Bluetooth、COM以外は一旦取得しない
                //XP403ではGS I 112 のPower Reportingが「オフ」だと、通信が中断してしまうため
                {
                    // A value of -1 makes CheckPrinterFuncResType skip analysing power reporting
                    // and makes UpdateFactorySetting return without sending anything.
                    m_iSetPowerReporting = -1;
                }
                else
                {
                    // A value of 1 asks for power reporting to be turned on, unless
                    // AnalyzePrinterFunction finds the device already reports '1' and resets the
                    // value to -1.
                    m_iSetPowerReporting = 1;
                }
                
            }
            else
            {
                // Without the SupportRED flag, every port type gets 1.
                m_iSetPowerReporting = 1;
            }

            // メンテナンスカウンタは未サポート


            //オフラインコマンド実行時に値を変更する
            if (true == m_bGenericInitialization_OfflineCommandExecuteCustomaizeValue)
            {
                // The command and its support function are set together. When the feature is off,
                // both become empty arrays, not null.
                m_abyCustmizeValueCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00,0x06, 0x00}; 
                m_abyCustmizeValueSupportFunction = new byte[] {0x0C};
            }
            else
            {
                m_abyCustmizeValueCommand = new byte[] {};
                m_abyCustmizeValueSupportFunction = new byte[] {};
            }

            //プリンタスペックも正しいDeviceID指示値になっているかをチェックする
            m_bCheckMIVOLIXDevice = true;

            //本体SWの値
            if (true == m_bGenericInitialization_MemSwitch)
            {
                // Memory switch reading is configured only when MemSwitch support is on.
                m_abyGetMemSWCommand = new byte[] {0x1D, 0x28, 0x45, 0x02, 0x00,0x04, 0x00}; 
                m_abyMemSWSupportNo = new byte[] {0x08};

                // Sets the last byte of entry 7 to the character '1'. CreateMemorySwitchCommand
                // replaces the whole entry 7 when NEARENDPAPER is selected.
                m_abyMemorySwitch[7][7] = 0x31;
            }

            // Runs after the command tables above are set. It calls the base version and then
            // applies this class's ASB status choices.
            InitializeASBInformation();

        }

		/// <summary>
		/// プリンタライブラリで管理する機種依存コードを取得します
		/// </summary>
        protected override void GetDeviceInformation()
        {
            // Only port handler connections are queried. Any other port gets paper size 0 and
            // nothing else, and m_bFirstInitialized stays false.
            if((m_objPortControl.GetPortInitStruct() as PortHandlerInitStruct) == null )
            {
                //PortHandler以外の場合は、シリアル番号等は取れないが、否定しておく．コマンドベースで取得できる情報をセット
                m_objDeviceInfo.SetReceiptPaperSize(0);
                return;
            }

            // 初期設定時でイベント応答もそんなに大量に来たりはしないと思われるから、１回取得したら終了（決定）
            if (true == m_bFirstInitialized)
                return;

            //言語コードを取得・保持（類似の他機種を識別可能に）
            PortHandlerIOStruct oResultI = GetPHInfomation.GetDeviceInformation("TM.PrinterID.69", 
                1074200587, m_objPortControl);
            // Each query fills a result struct. GetRecvByte gives the byte count and GetRecvData
            // gives the raw bytes.
            int iLen = oResultI.GetRecvByte();
            byte[] abyStringI = oResultI.GetRecvData();

            // At least 4 bytes are needed. The text is decoded as UTF-16 from the first iLen-2
            // bytes, dropping the last two. For example, 10 bytes become 8 bytes, which is 4
            // characters. Decoding errors are swallowed.
            if (4 <= iLen)
	        {
		        try	
		        {	
			        string strTmp = System.Text.Encoding.Unicode.GetString(abyStringI, 0, iLen - 2);
			        AnalyzeLanguage(strTmp);
		        }
		        catch (Exception) {}
	        }

            // レシートペーパーサイズ
            PortHandlerIOStruct oResultL = GetPHInfomation.GetDeviceInformation("TM.PrinterID.112", 
                1074200587, m_objPortControl);
            iLen = oResultL.GetRecvByte();
            abyStringI = oResultL.GetRecvData();
            // A configured width type wins over the device. The reply is read every time but used
            // only in the final else branch.
            if (m_iGenericInitialization_PaperWidthType == (int)PaperWidthType.NONE) 
            {
                m_objDeviceInfo.SetReceiptPaperSize(5800);
            }
            else if (m_iGenericInitialization_PaperWidthType == (int)PaperWidthType.TWO_TO_THREE) 
            {
                m_objDeviceInfo.SetReceiptPaperSize(8000);
            }
            else
            {
                // With fewer than 4 bytes, the paper size set earlier is left as it is.
                if (4 <= iLen)
                {
                    try
                    {
                        string strTmp = System.Text.Encoding.Unicode.GetString(abyStringI, 0, iLen - 2);
                        // Text beginning with "1" gives 5800. Anything else, such as "2", gives
                        // 8000.
                        if (strTmp.StartsWith("1"))
                        {
                            m_objDeviceInfo.SetReceiptPaperSize(5800);
                        }
                        else
                        {
                            m_objDeviceInfo.SetReceiptPaperSize(8000);
                        }
                    }
                    catch (Exception) { }
                }
            }            

            //Type ID(あまりつかってないかもしれないのでめったに呼ばないが)
            PortHandlerIOStruct oResultK = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2", 
                1074200586, m_objPortControl);
            iLen = oResultK.GetRecvByte();
            abyStringI = oResultK.GetRecvData();

            byte[] abyTemp;
            // Only a reply of exactly 4 bytes sets TypeID. Any other length leaves it unchanged.
            if (iLen == 4)
            {
                abyTemp = new byte[iLen];
                Array.Copy(abyStringI, 0, abyTemp, 0, iLen);
                m_objDeviceInfo.SetTypeID(Convert.ToInt32(abyTemp[0]));
                // Each call overwrites the previous one, so only the last combination, all four
                // bytes in little-endian order, is kept.
                m_objDeviceInfo.SetTypeID(abyTemp[0] | abyTemp[1] << 8);
                m_objDeviceInfo.SetTypeID(abyTemp[1] | abyTemp[2] << 16);
                // Worked example: the bytes 0x10 0x20 0x00 0x00 give 0x00002010, which is 8208.
                m_objDeviceInfo.SetTypeID(abyTemp[0] | abyTemp[1] << 8 | abyTemp[2] << 16 | abyTemp[3] << 24);
            }

            //メーカ名
            PortHandlerIOStruct oResultA = GetPHInfomation.GetDeviceInformation("TM.PrinterID.66", 
                1074200587, m_objPortControl);
            iLen = oResultA.GetRecvByte();
            abyStringI = oResultA.GetRecvData();

            // m_bFirstInitialized is set only after the manufacturer name decodes without error.
            // Otherwise the next call runs every query again.
            if (4 <= iLen)
            {
                //メーカ名まで取れてる時に限り　1回にとどめるフラグを立てる
                try
                {
                    m_objDeviceInfo.SetManufacturerName(
                        System.Text.Encoding.Unicode.GetString(abyStringI, 0, iLen - 2));
                    m_bFirstInitialized = true;
                }
                catch (Exception) { }
            }

            //シリアル番号
            PortHandlerIOStruct oResultB = GetPHInfomation.GetDeviceInformation("TM.PrinterID.68", 
                1074200587, m_objPortControl);
            iLen = oResultB.GetRecvByte();
            abyStringI = oResultB.GetRecvData();
            
            // The serial number uses the same length rule and decoding as the other strings, and
            // it is fetched on every call until the one-time flag is set.
            if (4 <= iLen)
            {
                
                try
                {
                    m_objDeviceInfo.SetSerialNo(
                        System.Text.Encoding.Unicode.GetString(abyStringI, 0, iLen - 2));
                }
                catch (Exception) { }
            }

            //あらたに登録されたので重複取得は抑止

            if (false == m_bCheckDetailInfo)
            {
                //ファームウェアバージョン
                PortHandlerIOStruct oResultC = GetPHInfomation.GetDeviceInformation("TM.PrinterID.65", 
                    1074200587, m_objPortControl);
                // Firmware version and model name are read only while m_bCheckDetailInfo is false.
                iLen = oResultC.GetRecvByte();
                abyStringI = oResultC.GetRecvData();
            
                if (4 <= iLen)
                {
                    try
                    {
                        m_objDeviceInfo.SetFirmVersion(
                            System.Text.Encoding.Unicode.GetString(abyStringI, 0, iLen - 2));
                        // AnalyzeFirmwareVersionByString runs only after the version is stored. It
                        // is inside the same try, so its exceptions are also swallowed.
                        AnalyzeFirmwareVersionByString();
                    }
                    catch (Exception) { }
                }

                //モデル名の取得
                PortHandlerIOStruct oResultE = GetPHInfomation.GetDeviceInformation("TM.PrinterID.67", 
                    1074200587, m_objPortControl);
                iLen = oResultE.GetRecvByte();
                abyStringI = oResultE.GetRecvData();
            
                // The model name follows the same rule: at least 4 bytes, with the last two
                // dropped.
                if (4 <= iLen)
                {
                    try
                    {
                        m_objDeviceInfo.SetDeviceName(
                            System.Text.Encoding.Unicode.GetString(abyStringI, 0, iLen - 2));
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// ドライバのなかには制御文字でプロパティを表す実装もあるため、
        /// 必要ならばUSER_SETTINGの文字列配列より作成しオーバーライドする
        /// </summary>
        protected override void CheckUserSetting()
        {
            //とくにない
            return;
        }


        /// <summary>
        /// 本体SW番号を設定する（指定されたSW値をセット）
        /// </summary>
        /// <param name="iSetting">設定番号</param>
        protected override void SetMemorySwitchSetting(int iSetting)
        {
            // Without memory switch support, the requested number is discarded and NONE is stored
            // instead.
            if (true == m_bGenericInitialization_MemSwitch)
            {
                m_iDefaultMemSwitch = iSetting;
            }
            else
            {
                m_iDefaultMemSwitch = MemorySwitchType.NONE;
            }
        }

        /// <summary>
        /// GS(I)の情報をチェックし、期待するESC/POS応答の種類を返す
        /// </summary>
        /// <param name="iFunctionType">ファンクションの番号</param>
        /// <returns>ESC/POS応答の種類</returns>
        protected override int CheckPrinterFuncResType(int iFunctionType)
        {
            // The result starts as ERROR, so any path that does not assign a value returns ERROR.
            int iRet = ResponseType.ERROR;
            switch ((GSIFunctionValue)iFunctionType)
            {
                case GSIFunctionValue.RECEIPT_PAPER_SELECTED_INT:
                    iRet = ResponseType.STATUS_ANALYZE;              
                    break;
                case GSIFunctionValue.POWER_REPORTING_SELECTED_INT:
                    // Power reporting is analysed only while a change is pending. With -1 the
                    // result stays ERROR.
                    if (-1 != m_iSetPowerReporting)
                    {
                        iRet = ResponseType.STATUS_ANALYZE;
                    }
                    break;
                default:
                    // Every other function value is left to the base class.
                    iRet = base.CheckPrinterFuncResType(iFunctionType);
                    break;
            }

            return iRet;
        }

        /// <summary>
        /// プリンタファンクションの解析を行います
        /// </summary>
        /// <param name="iFunctionType">ファンクションの中身</param>
        /// <param name="abyData">response</param>
        protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
        {
            switch ((GSIFunctionValue)iFunctionType)
            {
                case GSIFunctionValue.RECEIPT_PAPER_SELECTED_INT:
                    // Reads the second byte of the reply, so the reply must be at least 2 bytes
                    // long or an IndexOutOfRangeException follows.
                    if (0x31 == abyData[1]) //"1"
                    {
                        m_objDeviceInfo.SetReceiptPaperSize(5800);
                    }
                    else 
                    {
                        m_objDeviceInfo.SetReceiptPaperSize(8000);
                    }
                    // The character at index 1 of the UTF-8 decoding is written back under the
                    // same key that GetDeviceInformation reads for the paper width.
                    GetPHInfomation.SetDeviceInformation("TM.PrinterID.112", 
                        new string(System.Text.Encoding.UTF8.GetChars(abyData), 1, 1),
                        1611071503, m_objPortControl);
                    break;
                case GSIFunctionValue.POWER_REPORTING_SELECTED_INT:
                    // A pending change is cancelled when the device already matches it. A value of
                    // 1 with the reply '1' becomes -1, and 0 with any other byte becomes -1. A
                    // mismatch leaves the change pending.
                    if (0x31 == abyData[1]) //"1"
                    {
                        if (1 == m_iSetPowerReporting)
                        {
                            m_iSetPowerReporting = -1;  //変更なし
                        }
                    }
                    else
                    {
                        if (0 == m_iSetPowerReporting)
                        {
                            m_iSetPowerReporting = -1;  //変更なし
                        }
                    }
                    break;
                default:
                    base.AnalyzePrinterFunction(iFunctionType, abyData);
                    break;
            }
        }

        /// <summary>
        /// プリンタの工場出荷設定情報を変更するコマンドを送ります
        /// </summary>
        protected override void UpdateFactorySetting()
        {
            // Only values 1 and 2 use the sequence below. Every other value goes to the base
            // class.
            if ((1 == m_iGenericInitialization_SupportGS28C) ||
                (2 == m_iGenericInitialization_SupportGS28C))       //37 or 5F
            {
                // With nothing pending, no commands are sent and the value stays -1.
                if (-1 == m_iSetPowerReporting)
                {
                    return;
                }

                // The three command tables are built on each call. The device ID cast to byte
                // keeps only its low 8 bits.
                byte[] abyMIVOLIX_37_8Send = new byte[]
                    {0x1C, 0x7C, 0x7F, (byte)(m_objDeviceInfo.GetDeviceID()), 0x01, 0xFE, 0x80, 0x00, 0x00};
                byte[] abyMIVOLIX_37Send = new byte[]
                    {0x1D, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42};
                byte[] abyMIVOLIX_37_8Rcv = new byte[]
                    {0x1C, 0x7C, 0x7F, (byte)(m_objDeviceInfo.GetDeviceID()), 0x02, 0xFD, 0x01, 0x00, 0x00};

                // The whole sequence holds m_lockResponse. The CheckMivolixNV4 helpers take the
                // same lock again, which the C# lock allows on the same thread.
                lock (m_lockResponse)
                {
                    //書き込み不可（MIVOLIX）解除
                    try
                    {
                        // A send failure here propagates before any wait mode is armed and before
                        // any other command goes out.
                        OutputData(abyMIVOLIX_37_8Send, true);
                    }
                    catch (PosControlException e)
                    {
                        throw e;
                    }

                    byte[] abyResult = null;
                    //書き込み可（MIVOLIX）
                    try
                    {
                        abyResult = CheckMivolixNV4();
                    }
                    catch (PosControlException eP)
                    {
                        // On a read failure, offline time is reset and m_bWaitingOnline is set
                        // before the closing command is sent. WaitDeviceReset then waits, and the
                        // original exception is rethrown.
                        ResetWaitResponceMode();
                        m_lOfflineTime = 0;
                        m_bWaitingOnline = true;
                        OutputData(abyMIVOLIX_37_8Rcv, true);
                        WaitDeviceReset();
                        throw eP;
                    }

                    // A null or empty result, such as the empty array CheckMivolixNV4 returns for
                    // other values, gets the same cleanup and then throws Failure.
                    if ((abyResult == null) || (abyResult.Length < 1))
                    {
                        ResetWaitResponceMode();
                        m_lOfflineTime = 0;
                        m_bWaitingOnline = true;
                        OutputData(abyMIVOLIX_37_8Rcv, true);
                        WaitDeviceReset();
                        throw new PosControlException("PrinterFactorySetting Receive", ErrorCode.Failure);
                    }

                    //NV4する
                    byte byChgData = (byte)(abyResult[0] | FunctionBit.POWER_REPORTING_BIT);
                    //値の加工
                    if (0 == m_iSetPowerReporting)
                    {
                        // Only the power reporting bit is changed and every other bit read from
                        // the device is kept. For example, 0x00 with a setting of 1 gives
                        // POWER_REPORTING_BIT, while a setting of 0 clears that bit.
                        byChgData = (byte)(abyResult[0] & ~FunctionBit.POWER_REPORTING_BIT);
                    }

                    // The computed byte overwrites the last byte of the write command, at index
                    // 10.
                    abyMIVOLIX_37Send[(abyMIVOLIX_37Send.Length - 1)] = byChgData;

                    // The write command and the closing command are joined so that a single
                    // OutputData call sends both.
                    MemoryStream oMstreamCommands = new MemoryStream();
                    try
                    {
                        oMstreamCommands.Write(abyMIVOLIX_37Send, 0, abyMIVOLIX_37Send.Length);
                        oMstreamCommands.Write(abyMIVOLIX_37_8Rcv, 0, abyMIVOLIX_37_8Rcv.Length);
                    }
                    catch (IOException)
                    {
                    }
                	 
                    // These flags are set before the send so that WaitDeviceReset can wait for the
                    // device to come back.
                    m_lOfflineTime = 0;
                    m_bWaitingOnline = true;
                    OutputData(oMstreamCommands.ToArray(), true);	//タイマー待つ
                    WaitDeviceReset();
                }

                // This is reached only on success. When an exception leaves the method, the
                // pending value stays and a later call tries again.
                m_iSetPowerReporting = -1;
            }
            else
            {
                base.UpdateFactorySetting();
            }
        }

        /// <summary>
        /// NV設定状態をEPSONステータスどちらで応答しているのかを判断
        /// </summary>
        /// <returns>bit状態</returns>
        protected virtual byte[] CheckMivolixNV4()
        {
            byte[] abyRet = null;
            // A value of 1 selects the multi-block reader and 2 selects the single-reply reader.
            // Any other value returns an empty array, which UpdateFactorySetting treats as a
            // failure.
            switch(m_iGenericInitialization_SupportGS28C)
            {
                case 1:
                    abyRet = CheckMivolixNV4by37Header();
                    break;
                case 2:
                    abyRet = CheckMivolixNV4by5FHeader();
                    break;
                default:
                    abyRet = new byte[0];
                    break;
            }
            return abyRet;
        }

        /// <summary>
        /// NV設定状態をEPSONステータス37ペーパーで応答しているのかを判断
        /// </summary>
        /// <returns>bit状態</returns>
        protected virtual byte[] CheckMivolixNV4by37Header()
        {
            byte[] abyGetOneByte = new byte[] {0x06};
            byte[] abyCancel = new byte[] {0x18};
            byte[] abyMIVOLIX_37Send = new byte[] {
                                                        0x1D, 0x28, 0x43, 0x05, 0x00, 
                                                        0x00, 0x02, 		//GS ( C 5 の NV4 返ってくるは `@`
                                                        0x80, 0x23, 0x34};
            // Collects the payload of every reply block in order.
            MemoryStream oMstreamResponse = new MemoryStream();

            lock (m_lockResponse)
            {
                bool bEnd37Res = false;
                try
                {
                    // Wait code 7 matches the WaitResponse calls inside the loop.
                    SetWaitResponceMode(7);
                    OutputData(abyMIVOLIX_37Send, true);
                }
                catch (PosControlException eP)
                {
                    ResetWaitResponceMode();
                    throw eP;
                }

                int iCont37Res = 0;
                    
                do //始まりと終わり
                {
                    WaitResponse(7, m_lTimeout);
                    // Each block must have at least 4 bytes, or the method throws Failure.
                    if (null == m_abyResponseData || m_abyResponseData.Length < 4)   //実データはReceiverから届いていない
                    {
                        throw new PosControlException("CheckEPSONNV Res", ErrorCode.Failure);
                    }

                    //先頭１Ｂ目はj答のデータ識，最後の2バイトは固定の識別データ
                    oMstreamResponse.Write(m_abyResponseData, 3, m_abyResponseData.Length - 4);
                    
                    // Each block adds the bytes from index 3 up to, but not including, its last
                    // byte, so an 8-byte block adds four. A byte 2 of 0x40 marks the final block.
                    if (0x40 == m_abyResponseData[2])
                    {
                        bEnd37Res = true;
                    }
                    else
                    {
                        // Counts non-final blocks. The 11th one clears the wait mode, sends the
                        // cancel byte and throws, so at most 10 non-final blocks are accepted.
                        ++iCont37Res; 
                        if (10 < iCont37Res)	//いちおうね。無限ループ防止
                        {
                            try
                            {
                                ResetWaitResponceMode();
                                OutputData(abyCancel, false, -1, true);
                            }
                            catch (PosControlException eP)
                            {
                                throw eP;
                            }
                            throw new PosControlException("No response from the device.", ErrorCode.Failure);
                        }
                    }

                    // After every block, including the final one, the wait mode is armed again and
                    // the one-byte command is sent. A send failure only clears the wait mode and
                    // the loop goes on.
                    try
                    {
                        SetWaitResponceMode(7);
                        OutputData(abyGetOneByte, false, -1, true);
                    }
                    catch (PosControlException)
                    {
                        ResetWaitResponceMode();
                    }
                } while (false == bEnd37Res);
            }
            // Returns the joined payloads. UpdateFactorySetting uses only the first byte.
            return oMstreamResponse.ToArray();
        }

        /// <summary>
        /// NV設定状態をEPSONステータス5Fヘッダーで応答しているかを判断
        /// </summary>
        /// <returns>bit状態</returns>
        protected virtual byte[] CheckMivolixNV4by5FHeader()
        {
            byte[] abyMIVOLIX_5F_NV04 = new byte[] { 0x1D, 0x28, 0x43, 0x05, 0x00, 
                0x00, 0x02, 
                0x80, 0x23, 0x34 };
            MemoryStream oMstreamResponse = new MemoryStream();
            // A single exchange with wait code 8 replaces the block loop used by the other reader.
            lock (m_lockResponse)
            {
                try
                {
                    SetWaitResponceMode(8); // 応答データ待ち beginning
                    OutputData(abyMIVOLIX_5F_NV04, true);	// データ出力 (期待あり)
                    WaitResponse(8, m_lTimeout); // 応答データ待ち
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    throw e;
                }

                // The reply must have at least 3 bytes, or the method throws Failure.
                if (null == m_abyResponseData || m_abyResponseData.Length < 3)   //実データはReceiverから届いていない
                {
                    throw new PosControlException("CheckEPSONNV Res", ErrorCode.Failure);
                }
            }

            // Only the byte at index 1 is returned, so the result always has length 1.
            return new byte[] { m_abyResponseData[1] };
        }

        /// <summary>
        /// 用紙幅、自動電源OFF時間の制御
        /// 自動電源OFF機能を持つ場合は自動電源OFF時間を設定する
        /// </summary>
        protected override void DecidePrinterSetting()
        {
            //TM-P20では自動電源OFF時間の設定と用紙幅の設定はそれぞれ別の機能のため、
            //自動電源OFF時間を設定している場合は自動電源OFF時間のみの設定とする

            if ((PaperWidthType.MODE_SETTING == (PaperWidthType)m_iGenericInitialization_PaperWidthType) &&
                (false == m_bGenericInitialization_AutoPowerOff))
            {
                // Paper width is set by mode and auto power-off is off, so only the paper size is
                // applied, and only when it is not -1.
                if (-1 != m_iReceiptPaperSize)
                {
                    m_objDeviceInfo.SetReceiptPaperSize(m_iReceiptPaperSize);
                }
            }
            else 
            {
                // Auto power-off is on and paper width is not set by mode, so only the power-off
                // time is copied, and only when it is not -1.
                if ((PaperWidthType.MODE_SETTING != (PaperWidthType)m_iGenericInitialization_PaperWidthType) &&
                    (true == m_bGenericInitialization_AutoPowerOff))
                {
                    if (-1 != m_iAutoPowerOff)
                    {
                        m_iDeviceAutoPowerOff = m_iAutoPowerOff;
                    }
                }
                else
                {
                    // When both are on, or both are off, the base class decides.
                    base.DecidePrinterSetting();
                }
            }
        }


        /// <summary>
        /// 接続された機器が正規のデバイスかを確認します
        /// </summary>
        protected override void CheckMIVOLIXDevice()
        {
            // The base check runs first. If it throws, no challenge is sent.
            base.CheckMIVOLIXDevice();

            Verifiability oVerifiability = new Verifiability();

            // Four random bytes come from the cryptographic generator.
            byte[] abySeed = new byte[4];
            using (RandomNumberGenerator oRandom = RandomNumberGenerator.Create())
            {
                oRandom.GetBytes(abySeed);
            }
            // The two masks leave a seed from 0 to 127. For example, 0x12345687 masked with 0x7f7f
            // gives 0x5607, and masking that with 0xff gives 0x07.
            int seed = BitConverter.ToInt32(abySeed, 0) & 0x7f7f;
            seed = seed & 0x00ff;
            int seedH = seed >> 8;

            // The challenge command is built from 49, seed and seedH.
            byte[] abyCommand = oVerifiability.GetVerifiabilityCommand(49, seed, seedH);

            lock (m_lockResponse)
            {
                try
                {
                    // Wait code 10 is armed before the challenge is sent.
                    SetWaitResponceMode(10); // 応答データ待ち beginning
                    OutputData(abyCommand, true);	// データ出力 (期待あり)
                    WaitResponse(10, m_lTimeout); // 応答データ待ち
                }
                catch (PosControlException e)
                {
                    ResetWaitResponceMode();
                    throw e;
                }

                // A reply under 20 bytes fails with Illegal and code 1001.
                if (null == m_abyResponseData || m_abyResponseData.Length < 20)   //実データはReceiverから届いていない
                {
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                        ErrorCode.Illegal, 1001);
                }
                //返ってきたデータをchar型に
                char[] chrArrayNo = new char[m_abyResponseData.Length];
                // Each byte becomes a char with the same code.
                m_abyResponseData.CopyTo(chrArrayNo, 0);
                // Takes 16 characters starting at index 3. A 20-byte reply makes sure indexes 3 to
                // 18 exist.
                string strResponseValue = new string(chrArrayNo, 3, 16);
                // A wrong pattern throws the same Illegal exception as a short reply.
                if (!oVerifiability.CheckPattern(1, seed, strResponseValue))
                {
                    throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                       ErrorCode.Illegal, 1001);
                }
            }
        }

        /// <summary>
        /// 用紙幅、自動電源OFF時間の設定コマンドを作成する
        /// ドライバ自体に独自の設定項目を追加する場合は、ここに記述する
        /// </summary>
        /// <returns>変数に保持したコマンドの複写</returns>
        protected override byte[] CreateOtherUserSettingCommand()
        {
            // 本体スイッチ非対応なのでここで終了 
            if (false == m_bGenericInitialization_MemSwitch)
            {
                // Without memory switch support, no setting command is produced.
                return new byte[0];
            }

            MemoryStream oMstreamCommands = new MemoryStream();

            // The header byte at index 3 is filled in later with the length.
            byte[] abyTmp1 = { 0x1D, 0x28, 0x45, 0x00, 0x00, 0x05 };    //Header
            byte[] abyTmp2 = new byte[0];                               //用紙幅
            byte[] abyTmp3 = new byte[0];                               //自動電源OFF時間

            if ((int)PaperWidthType.MODE_SETTING == m_iGenericInitialization_PaperWidthType)
            {
                // A width command is added only when mode setting is active, the wanted size
                // differs from the device, and the wanted size is not -1.
                if ((m_iDeviceRecPaperSize != m_iReceiptPaperSize) && (-1 != m_iReceiptPaperSize))
                {
                    // The third byte is not assigned, so it stays 0.
                    abyTmp2 = new byte[3];
                    abyTmp2[0] = 0x03;
                    // 8000 gives 0x00. Any other size, such as 5800, gives 0x01.
                    if (m_iReceiptPaperSize == 8000)
                    {
                        abyTmp2[1] = 0x00;
                    }
                    else
                    {
                        abyTmp2[1] = 0x01;
                    }
                }
            }

            // The power-off part is added only when the AutoPowerOff flag is false, the value
            // differs from the device, and it is not -1.
            if ((false == m_bGenericInitialization_AutoPowerOff) &&
                (m_iDeviceAutoPowerOff != m_iAutoPowerOff) && (-1 != m_iAutoPowerOff))
            {
                abyTmp3 = new byte[3];
                abyTmp3[0] = 0x74;
                // The time is stored low byte first. For example, 300 gives 0x2C then 0x01. Bits
                // above 16 are dropped.
                abyTmp3[1] = (byte)(m_iAutoPowerOff & 0xFF);
                abyTmp3[2] = (byte)((m_iAutoPowerOff >> 8) & 0xFF);
            }

            // When neither part was built, nothing is written and an empty array is returned.
            if ((0 != abyTmp2.Length) || (0 != abyTmp3.Length))
            {
                try
                {
                    // The length byte is the payload length plus 1: 7 with both parts, or 4 with
                    // only one.
                    abyTmp1[3] = (byte)((abyTmp2.Length + abyTmp3.Length + 1)); //Length of header
                    oMstreamCommands.Write(abyTmp1, 0, abyTmp1.Length);
                    oMstreamCommands.Write(abyTmp2, 0, abyTmp2.Length);
                    oMstreamCommands.Write(abyTmp3, 0, abyTmp3.Length);
                }
                catch (IOException) { }
            }

            return oMstreamCommands.ToArray();
        }

        /// <summary>
        /// 本体メモリスイッチのコマンドを作成する
        /// </summary>
        /// <returns>メモリスイッチコマンドの複写</returns>
        protected override byte[] CreateMemorySwitchCommand()
        {
            // Without memory switch support, an empty command is returned and the base is not
            // called.
            if (false == m_bGenericInitialization_MemSwitch)
            {
                return new byte[] { };
            }

            //設定番号の１みの場合特殊搭乗
            if (MemorySwitchType.NEARENDPAPER == m_iDefaultMemSwitch)
            {
                // プリンタの全ての設定がオフであることが前提（設定は設定値を全て書き込む)
                m_abyMemorySwitch[7] = new byte[] { 0x32, 0x32, 0x32, 0x31, 0x31, 0x31, 0x31, 0x31 };
            }


            // With NEARENDPAPER, an empty result from the base throws Failure. For any other type,
            // an empty result is returned as it is.
            byte[] abyRet = base.CreateMemorySwitchCommand();
            if (MemorySwitchType.NEARENDPAPER == m_iDefaultMemSwitch && abyRet.Length == 0)
            {
                throw new PosControlException("The setting is not supported.",
                        ErrorCode.Failure, 0);
            }

            return abyRet;
        }


        /// <summary>
        /// プリンタの状態を取得します
        /// </summary>
        /// <param name="bFullCheck">フル取得を行うか否か</param>
        protected override void GetPrinterStatus(bool bFullCheck)
        {
            // The base status read always runs first.
            base.GetPrinterStatus(bFullCheck);

            // The battery is read only on a full check. A timeout from GetBatteryStatus propagates
            // to the caller.
            if (true == bFullCheck)
            {
                GetBatteryStatus(false);
            }
        }

        /// <summary>
        /// Batteryファンクション処理を行います
        /// </summary>
        protected virtual void GetBatteryStatus(bool bRealtime)
        {
            // Without battery support, nothing is sent and no exception is thrown.
            if (m_bGenericInitialization_FUNC_BATTERY)
            {
                byte[] abyFC = { 0x10, 0x14, 0x07, 0x05 };

                //バッテリ情報取得
                lock (m_lockResponse)
                {
                    SetWaitResponceMode(12);				// 応答データ待ち beginning
                    // The normal read uses the two-argument send. Realtime mode uses the
                    // four-argument form with both flags false.
                    if (false == bRealtime)
                    {
                        OutputData(abyFC, true);				// データ出力 (期待あり)
                    }
                    else
                    {
                        OutputData(abyFC, false, -1, false);    // リアルタイムのみ
                    }
                    WaitResponse(12, m_lTimeout);			// 応答データ待ち
                    // A missing reply, or one shorter than 5 bytes, clears the wait mode and
                    // throws Timeout.
                    if (null == m_abyResponseData ||
                        m_abyResponseData.Length < 5)
                    {
                        ResetWaitResponceMode();
                        throw new PosControlException("Could not complete processing within the given amount of time.",
                            ErrorCode.Timeout, 0);
                    }
                }
            }
        }

        /// <summary>
        /// プリンタの状態を取得します
        /// </summary>
        protected override void GetRealtimeStatus()
        {
            //リアルタイムのEPSONステータスは上位層で取得するので、
            //ここではバッテリだけGetする
            try
            {
                // Battery errors are swallowed so that the base realtime status read always runs.
                GetBatteryStatus(true);
            }
            catch (PosControlException)
            {
            }

            base.GetRealtimeStatus();
        }

        /// <summary>
        /// すべての用紙幅モデルで使用可能なステータスを有効にし、
        /// 有効なステータスをプリンタの機種依存情報クラスにセットする
        /// </summary>
        protected override void InitializeASBInformation()
        {
            // An IllegalParameterException from the base or from any setter skips every setter
            // after it, without reporting anything.
            try
            {
                base.InitializeASBInformation();

                //オフラインステータス
                m_PrinterStateCapStruct.SetASB_Offline(ASBStatusBit.OFF_LINE);

                //フタオープンステータス
                m_PrinterStateCapStruct.SetASB_Cover(ASBStatusBit.COVER_OPEN);

                //紙送りステータス
                m_PrinterStateCapStruct.SetASB_PaperFeed(ASBStatusBit.RECEIPT_PAPER_FEED);

                // Flags with an else branch write 0 when false, which clears whatever the base
                // set. FeedButton, OfflineCommandExecute and PaperTakenSensorStatus have no else,
                // so the base value stays.
                if (m_bGenericInitialization_AutoCutterError)
                {
                    //オートカッターエラー
                    m_PrinterStateCapStruct.SetASB_Autocutter(ASBStatusBit.AUTOCUTTER_ERROR);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_Autocutter(0);
                }

                if (m_bGenericInitialization_WaitOnline)
                {
                    //出力可能ステータス
                    m_PrinterStateCapStruct.SetASB_WaitOnline(ASBStatusBit.WAIT_ON_LINE);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_WaitOnline(0);
                }
                
                if (m_bGenericInitialization_FeedButton)
                {
                    //FeedButtonステータス追加
                    m_PrinterStateCapStruct.SetASB_FeedButton(ASBStatusBit.FEED_BUTTON);
                }

                if (m_bGenericInitialization_MechanicalError)
                {
                    //機械的エラー
                    m_PrinterStateCapStruct.SetASB_Mechanical(SpecialAsb.Buffer.MECHANIC);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_Mechanical(0);
                }
                if (m_bGenericInitialization_UnrecoverableError)
                {
                    //復帰不能なエラー
                    m_PrinterStateCapStruct.SetASB_UnRecoverable(SpecialAsb.Buffer.UNRECOVER);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_UnRecoverable(0);
                }
                if (m_bGenericInitialization_AutoRecover)
                {
                    //自動復帰
                    m_PrinterStateCapStruct.SetASB_Automatically(SpecialAsb.Buffer.AUTORECOVER);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_Automatically(0);
                }
                if (m_bGenericInitialization_ReceiptNearEnd)
                {
                    //レシートニアエンド
                    m_PrinterStateCapStruct.SetASB_RecNearEnd(SpecialAsb.Buffer.R_NEAREND);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_RecNearEnd(0);
                }
                if (m_bGenericInitialization_ReceiptEnd)
                {
                    //レシートエンド
                    m_PrinterStateCapStruct.SetASB_RecEnd(SpecialAsb.Buffer.R_EMPTY);
                }
                else
                {
                    m_PrinterStateCapStruct.SetASB_RecEnd(0);
                }
                // InitializeOfflineCommandExecuteSetting sets the same two EXT bits when the
                // offline-execute bit is present, and clears them when it is absent.
                if (m_bGenericInitialization_OfflineCommandExecute)
                {
                    //高精度EXTステータスの設定
                    m_PrinterStateCapStruct.SetExtASB_RecOffline(EXTASBStatusBitQ300.R_OFF_LINE);
                    m_PrinterStateCapStruct.SetExtASB_OfflineExecute(EXTASBStatusBitQ300.R_ASB_RECOVERY_FAILURE);
                }

                if (true == m_bGenericInitialization_PaperTakenSensorStatus)
                {
                    m_PrinterStateCapStruct.SetASB_PaperTakenSensorStatus(ASBStatusBit.PAPER_SENSOR);
                    m_PrinterStateCapStruct.SetASB_PaperTakenSensorStatusState(ASBStatusBit.PAPER_SENSOR_STATE);
                }
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }
        }

        /// <summary>
        /// オフラインコマンド実行時のセッティングを初期化を行います
        /// </summary>
        protected override void InitializeOfflineCommandExecuteSetting()
        {
        	// When offline command execution is off, nothing here changes.
        	if(false == m_bGenericInitialization_OfflineCommandExecute)
            {
        		return;
        	}
        	
            // USBポートはリトライしない
            if (6 == m_iPortType)
            {
                m_objDeviceInfo.RemoveOtherFunction(134217728);
            }

                
            // The bit is tested after the possible removal above, so port type 6 always takes the
            // else branch.
            if ((m_objDeviceInfo.GetOtherFunction() & 134217728) != 0)
            {
                m_abyExtASBCommand = new byte[] { 0x1c, 0x28, 0x65, 0x02, 0x00, 0x33, 0xff };
                // This is the same offline response table that InitializeObject uses for port
                // types 1, 3, 5 and 6. Bits 8192 and 16384 are removed the same way.
                m_abyOfflineResponseSetting = new byte[] {0x1D, 
                    0x28, 
                    0x48, 0x03, 0x00, 0x31, 0x30, 0x00,  //用紙切れ時のｲﾚｷﾞｭﾗｰﾚｽﾎﾟﾝｽを応答しないように
                    0x1D, 
                    0x28, 
                    0x4A, 0x02, 0x00, 0x01, 0x00,   
                    0x1D, 
                    0x28, 
                    0x4A, 0x02, 0x00, 0x02, 0x00  };

                m_objDeviceInfo.RemoveOtherFunction(8192);
                m_objDeviceInfo.RemoveOtherFunction(16384);
                        						
                m_PrinterStateCapStruct.SetExtASB_RecOffline(EXTASBStatusBitQ300.R_OFF_LINE);
                m_PrinterStateCapStruct.SetExtASB_OfflineExecute(EXTASBStatusBitQ300.R_ASB_RECOVERY_FAILURE);
                // Both EXT status bits are set before the function is marked enabled.
                m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(true);
            }
            else
            {
            	// This branch also clears the slip offline bit, which the enabled branch does not
            	// set.
            	m_PrinterStateCapStruct.SetExtASB_RecOffline(0);
                m_PrinterStateCapStruct.SetExtASB_SlpOffline(0);
                m_PrinterStateCapStruct.SetExtASB_OfflineExecute(0);

                 m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(false);
            }
        }

    }
}
