using System;
using System.Diagnostics;
using jp.co.mivolix.upos.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init {
    /// <summary>
    /// <p>機種依存部分の初期化・制御を行います。</p>
    /// </summary>
    /// <since_tag>
    /// <revision date="2006/08/21">
    /// 初版
    /// </revision>
    /// </since_tag>
    /// <since_tag>
    /// <revision date="2010/01/03">
    /// TM-T88Vスリップ機能対応（080605_93-001）
    /// </revision>
    /// </since_tag>
    public class H6000_Initialization : AbstractPrinterInitialization {
    
    	/// <since_tag>
    	/// <revision date="2006/08/21">
    	/// 初版
    	/// </revision>
    	/// </since_tag>
    	public H6000_Initialization() {
    	}
    	
        /// <summary>
        /// <para>レシート用紙幅を指定します。</para>
        /// </summary>
        /// <para>引数iReceiptPaperSizeには、設定しようとしている値を指定します。</para>
        /// <code>
        /// 58.0mm : 5800
        /// 上記以外 : 80.0mm
        /// -1 : 変更なし
        /// </code>
        public override void SetReceiptPaperSize(int iReceiptPaperSize) {
            // 設定値を保存
            m_iReceiptPaperSize = iReceiptPaperSize;
            
            //必要メモリスイッチ情報を更新
            switch(m_iReceiptPaperSize) {
            // Index [7][5] is the byte DecidePrinterSetting tests for 0x31. Only 5800 writes that
            // value, the one it maps to 5800.
            case -1:
        		//No.8 Byte.6  -> 変更なし
                m_abyMemorySwitch[7][5] = 0x32;
                break;
                
            case 5800:
                //No.8 Byte.6  -> ON
                m_abyMemorySwitch[7][5] = 0x31;
                break;
                
            // Any value other than -1 and 5800, such as 8000, writes 0x30, which
            // DecidePrinterSetting maps to 8000.
            default:
                //No.8 Byte.6  -> OFF
                m_abyMemorySwitch[7][5] = 0x30;
                break;
            }
        }
        
        /// <summary>
        /// <para>機種固有の機能情報と各種コマンドを設定します。</para>
        /// </summary>
        /// <param name="iPortType">ポートタイプ</param>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected override void InitializeObject(int iPortType) {
        	m_iOtherFunction |= 0x80000;
        	m_iOtherFunction |= 0x100000;
        	m_iOtherFunction |= 0x200000;

            // コマンド確認待ち設定切替機能
            m_iOtherFunction |= 0x2000;
            // コマンド確認待ち常時監視機能
            m_iOtherFunction |= 0x4000;

        	// This flag and the 0x31 in row 0 byte 7 below are defaults; port types 2, 3 and 5
        	// clear the flag and write 0x30 at the end of the method.
        	m_iOtherFunction |= 0x400000;

            // フルオートカッタ
            m_iSlipFunction  |= 0x01;

            // レシート用紙幅（未定）
            m_iDeviceRecPaperSize = 0;
            	
			//ASB設定コマンド
			m_abyASBCommand    = new byte[] {0x1d, 0x28, 0x42, 0x07, 0x00, 0x61, 0x31, 0x2c, 
				0x33, 0x2d, 0x46, 0x37, 0x1d, 0x61, 0xff};

        	//GS I 取得対象
        	m_abyGSISupportFunction   = new byte[]{ 0x01, 0x02, 0x03, 0x45 };

        	//DLE EOT 取得対象
        	m_abyDLEEOTSupportFunction = new byte[7][];
        	m_abyDLEEOTSupportFunction[0] = new byte[]{0x00, 0x01};
        	m_abyDLEEOTSupportFunction[1] = new byte[]{0x01};
        	m_abyDLEEOTSupportFunction[2] = new byte[]{0x02};
        	m_abyDLEEOTSupportFunction[3] = new byte[]{0x03};
        	m_abyDLEEOTSupportFunction[4] = new byte[]{0x04};
        	m_abyDLEEOTSupportFunction[5] = new byte[]{0x05};
        	m_abyDLEEOTSupportFunction[6] = new byte[]{0x08, 0x01};
			
			//Get Memory Switch
        	m_abyGetMemSWCommand = new byte[]{0x1d, 0x28, 0x45, 0x02, 
                                              0x00, 0x04, 0x00};
        	//サポートメモリスイッチ
			m_abyMemSWSupportNo = new byte[]{1,8};

            m_abyMemorySwitch[0][7] = 0x31;
            m_abyMemorySwitch[7][0] = 0x30;
            m_abyMemorySwitch[7][1] = 0x30;
				
			//キーコード取得コマンド
           	m_abyGetKeyCodeCommand = new byte[]{0x1d,0x28,0x4c,0x02,0x00,0x30,0x30};
           	
           	//設定コマンド
			m_abySettingCommand = new byte[3][];
			m_abySettingCommand[0] = new byte[]{0x1b,0x63,0x33,0x00,0x1b,0x63,0x34,0x20};
			m_abySettingCommand[1] = new byte[]{0x1b,0x63,0x31,0x02,0x1d,0x50,0xb4,0xb4};
			m_abySettingCommand[2] = new byte[]{0x1b,0x63,0x31,0x04,0x1d,0x50,0x50,0x48};
			
			//初期化後ポーリング電文
			switch (iPortType) {
			// Port types 1, 3 and 5 get the first offline-response sequence and lose both command
			// confirmation functions set above. Every other type keeps them and gets the second
			// sequence.
			case 1:
			case 3:
			case 5:
				//双方向通信コマンド
				m_abyOfflineResponseSetting = new byte []
				{0x1d,0x28,0x48,0x03,0x00,0x31,0x30,0x00,
				 0x1d,0x28,0x4a,0x02,0x00,0x01,0x00,
				 0x1d,0x28,0x4a,0x02,0x00,0x02,0x00
				};
				
				//機能設定
				//コマンド確認待ち設定切替機能：無効
				m_iOtherFunction &= ~0x2000;
				//コマンド確認待ち常時監視機能：無効
				m_iOtherFunction &= ~0x4000;
				break;

			default:
				//双方向通信コマンド
				m_abyOfflineResponseSetting = new byte []
				{0x1d,0x28,0x48,0x03,0x00,0x31,0x30,0x01,
                 0x1d,0x28,0x4a,0x02,0x00,0x01,0x01,
                 0x1d,0x28,0x4a,0x02,0x00,0x02,0x01
				};
				break;
			}
			
			// This second switch is independent of the first, so types 3 and 5 get both
			// adjustments. For example, port type 3 ends with 0x2000, 0x4000 and 0x400000 cleared
			// and row 0 byte 7 at 0x30.
			switch (iPortType) {
			case 2:
			case 3:
			case 5:
				m_iOtherFunction &= ~0x400000;
				m_abyMemorySwitch[0][7] = 0x30;
				break;
			}
        }

        /// <summary>
        /// メモリスイッチデフォルト設定を保持します。
        /// </summary>
        /// <param name="iSetting">設定使用フラグ　1:1元化向け設定</param>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected override void SetMemorySwitchSetting(int iSetting) {
            // Only the value 1 changes behaviour, in CreateMemorySwitchCommand; other values leave
            // the memory switch rows as InitializeObject set them.
            m_iDefaultMemSwitch = iSetting;
        }
    	
        /// <summary>
        /// 詳細情報確認の有無に応じて、GS I の取得対象を設定します。
        /// </summary>
        public override void CheckDetailInformation(bool bFlag) {
        	//親クラスの処理を踏襲する
        	base.CheckDetailInformation(bFlag);
        	
        	//詳細情報確認を行う場合は、独自のGSI送信を設定する。
        	if(bFlag) {
        		// With details on, the list grows from four to eight entries by adding 0x41 to
        		// 0x44; both lists contain the other four entries.
        		m_abyGSISupportFunction   = new byte[]{0x01, 0x02, 0x03,
                 											0x41, 0x42, 0x43, 0x44,
                 											0x45
                 											};
        	}
        	else {
        		m_abyGSISupportFunction   = new byte[]{0x01, 0x02, 0x03,
                										0x45
                										};
        	}
        }
        
        /// <summary>
        /// プリンタ機能有無確認を行います。
        /// </summary>
        /// <exception cref="PosControlException">機能確認に失敗した場合</exception>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected override void CheckPrinterFunction() {
			//一時保存用の変数を生成する
			byte[] abyGSISupportFunction;
			// A copy is kept so the list can be restored after the divided check, which needs the
			// single entry 0x02.
			abyGSISupportFunction = new byte[m_abyGSISupportFunction.Length];
			
			//一時保存用の変数の作成：m_abyGSISupportFunction
			Array.Copy(m_abyGSISupportFunction, 0, abyGSISupportFunction, 0, abyGSISupportFunction.Length);
				
			//分割確認用のGS I 取得対象に変更する
			m_abyGSISupportFunction   = new byte[]{0x02};
        	
			// The finally block restores the saved list whether or not the divided check throws,
			// and an exception skips the rest of the method.
			try {
			    base.CheckPrinterFunctionDivided();
			    
			} catch(PosControlException e) {
				throw e;
				
			} finally {
				//一時保存した値を書き戻す
				m_abyGSISupportFunction = abyGSISupportFunction;			
			}
			
			// The full check runs with the restored list, only after the divided check has
			// completed.
			base.CheckPrinterFunction();
			
			// Bits 0x08 and 0x04 in m_iSlipFunction enable the extended ASB command and its MICR
			// and reverse-side masks. An IllegalParameterException is ignored, so if the MICR mask
			// throws, the reverse mask isn't set.
			if (((m_iSlipFunction & 0x08) != 0) ||
			    ((m_iSlipFunction & 0x04) != 0)) {
				// オプション設定取得
				m_abyExtASBCommand = new byte [] {0x1C, 0x28, 0x65, 0x02, 0x00, 0x33, 0xFF};

				try {
                    if ((m_iSlipFunction & 0x08) != 0) {
						// MICR検知可能
						m_PrinterStateCapStruct.SetExtASB_SelectMICR(0x1000000);
					}

					if ((m_iSlipFunction & 0x04) != 0) {
						// 裏がき可能
						m_PrinterStateCapStruct.SetExtASB_SelectReverse(0x20000000);
					}
				} catch(IllegalParameterException) {
					// 設定不可能な値であるため処理は行わない
				}
			}
        }
        
        /// <summary>
        /// メモリスイッチ設定コマンドを作成します。
        /// </summary>
        /// <para>デフォルト設定時は、メモリスイッチ1と8の設定値を置き換える</para>
        /// <since_tag>
        /// <revision date="2008/09/02">
        /// メモリスイッチ指定欄に対する設定値の記述
        /// </revision>
        /// </since_tag>
        protected override byte[] CreateMemorySwitchCommand() {
            // With the default flag 1, memory switch rows 1 and 8 are replaced whole before the
            // base builds the command, and they stay replaced for later calls.
            if (m_iDefaultMemSwitch == 1) {
                m_abyMemorySwitch[0] = new byte[]{0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x30};
                m_abyMemorySwitch[7] = new byte[]{0x30, 0x30, 0x32, 0x32, 0x32, 0x30, 0x32, 0x32};
            }

            byte[] abyCommand = base.CreateMemorySwitchCommand();

            // デフォルト設定時、設定コマンドがない場合は、エラーとして処理
            if (m_iDefaultMemSwitch == 1 && abyCommand.Length == 0) {
                // Under the default flag, an empty command from the base is reported as failure;
                // without the flag, an empty array is returned as is.
                throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
            }

            return abyCommand;
        }
        
        /// <summary>
        /// <para>プリンタの設定を確定します。</para>
        /// </summary>
        /// <para>情報確定項目を確定します。</para>
        /// <after>
        /// <para>プリンタ</para>
        /// <code>
        /// m_iDeviceRecPaperSize    ：レシート用紙幅
        /// </code>
        /// </after>
        protected override void DecidePrinterSetting() {
        	
            // Only 0x31 in switch 8 byte 6 gives 5800. Any other byte, including 0x30 and 0x32,
            // gives 8000.
            if (m_abyCurrentMemorySwitch[7][5] == 0x31) {
            	// 5.8cm幅
            	m_iDeviceRecPaperSize = 5800;

            } else {
            	// 8.0cm幅
            	m_iDeviceRecPaperSize = 8000;
            }
        }
        
        /// <summary>
        /// <para>ASB機能対応情報を初期化します。</para>
        /// </summary>
        /// <para>親クラスで初期化した後、各ステータスに対応するビット値を設定する。</para>
        /// <since_tag>
        /// <revision date="2006/08/21">
        /// 初版
        /// </revision>
        /// </since_tag>
        protected override void InitializeASBInformation() {
            // The base setup runs first, then each status gets its bit mask. If a setter throws
            // IllegalParameterException, the remaining setters are skipped silently and the masks
            // already set stay.
            try {
		        base.InitializeASBInformation();
		        
		        m_PrinterStateCapStruct.SetASB_Offline(0x8000000);
		        
			    // カバーオープン
			    m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
			    // 紙送り中
			    m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
			    
			    m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
			    m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);
			    m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
			    m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
			    m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);        
			    m_PrinterStateCapStruct.SetASB_Automatically(0x400000);        

			    m_PrinterStateCapStruct.SetASB_RecNearEnd(0x100);
			    m_PrinterStateCapStruct.SetASB_RecEnd(0x400);
			    m_PrinterStateCapStruct.SetASB_SlipNearEnd(0x2000);
			    m_PrinterStateCapStruct.SetASB_TOF(0x2000);
			    m_PrinterStateCapStruct.SetASB_BOF(0x4000);

			    m_PrinterStateCapStruct.SetASB_SelectSlip(0x01);
			    m_PrinterStateCapStruct.SetASB_PrintableSlip(0x02);
			    m_PrinterStateCapStruct.SetASB_Ejection(0x40);
			    m_PrinterStateCapStruct.SetASB_WaitInsertion(0x200);
			    m_PrinterStateCapStruct.SetASB_WaitRemoval(0x800);
		        
            } catch(jp.co.mivolix.uposcommon.IllegalParameterException) {
                // 設定不可能な値であるため処理は実施しない
            }
        }
    }
}
