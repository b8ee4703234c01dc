/*
 * Sets up a T90 printer on top of AbstractPrinterInitialization. It fills feature flags, command
 * byte arrays and memory-switch characters according to the port type, then asks the device for
 * its model, paper size and colour setting. Each device query takes m_lockResponse, sets a wait
 * mode, sends, waits, and reads m_abyResponseData. CheckUserSetting records what the device
 * reports in m_iDeviceRecPaperSize and m_iDeviceColorSetting. CreateOtherUserSettingCommand
 * compares those with the requested values. DecidePrinterSetting copies requested values over the
 * device ones, so if it runs first the comparisons find nothing to send.
 */
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	
	public class T90_Initialization:AbstractPrinterInitialization
	{
		/// <summary>
		/// This value is int.MinValue widened to long: only the top bit of a 32-bit word is set.
		/// </summary>
		protected long m_lTypeInfoB = -2147483648L; // 先頭ビット
		
		public T90_Initialization()
		{
		}
		
		// ********************************************************
		/// <summary> **** 初期化処理クラス
		/// *** T90用 ***
		/// </summary>
		// ********************************************************
		protected override void  InitializeObject(int iPortType)
		{
			// Each line ORs one feature bit into m_iOtherFunction. The two drawer bits can be
			// cleared again below, depending on the port type.
			m_iOtherFunction |= 0x00080000; // DIタグ印字モード
			m_iOtherFunction |= 0x00100000; // カット後排除モード
			m_iOtherFunction |= 0x00200000; // スプーラ対応プリンタ
			m_iOtherFunction |= 0x00002000; // ドロワ１：DIビット1
			m_iOtherFunction |= 0x00004000; // ドロワ２：DIビット0
			m_iOtherFunction |= 0x00400000; // マルチドロワ対応
			
			// Zero means the paper size has not been read yet; CheckUserSetting queries the device
			// only while it stays zero.
			m_iDeviceRecPaperSize = 0x00000000;
			// Bit 1 marks monochrome; CreateOtherUserSettingCommand treats bit 2 as colour.
			m_iColorSetting = 0x00000001; // モノクロ
			
			m_abyASBCommand = new byte[]{0x1D, 0x61, 0xFF};
			m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x45, 0x70};
			m_abyDLEEOTSupportFunction = new byte[][]{new byte[]{0x01}, new byte[]{0x02}, new byte[]{0x03}, new byte[]{0x04}};
			m_abyGetMemSWCommand = new byte[]{0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00};
			m_abyMemSWSupportNo = new byte[]{0x01, 0x02, 0x08};
			
			// Memory-switch entries hold character digits: 0x31 is '1' and 0x30 is '0', matching
			// the '0'/'1'/'2' characters written in CreateMemorySwitchCommand.
			m_abyMemorySwitch[0][7] = 0x31;
			m_abyMemorySwitch[7][0] = 0x30;
			
			// Position 5 of switch 1 becomes '1' only for port type 1 and '0' for every other port
			// type.
			if (iPortType == 1)
			{
				m_abyMemorySwitch[0][5] = 0x31;
			}
			else
			{
				m_abyMemorySwitch[0][5] = 0x30;
			}
			
			m_abyGetKeyCodeCommand = new byte[]{0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43};
			
			//プリンタ設定解除対応
			m_abySettingCommand = new byte[][]{new byte[]{0x1D, (byte) 'P', 0xB4, 0xB4, 0x1B, (byte) 'c', 0x33, 0x00, 0x1B, (byte) 'c', 0x34, 0x00}};
			
			// For port types 1, 3 and 5, bytes 7, 14 and 21 of the offline response sequence are
			// 0x00 instead of 0x01, and both drawer feature bits are cleared.
			if (iPortType == 1 || iPortType == 3 || iPortType == 5)
			{
				//オフライン (エラーあり時レスポンス)
				// ドロワ1オープン
				// ドロワ2オープン
				m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00};
				m_iOtherFunction &= ~ 0x00002000;
				m_iOtherFunction &= ~ 0x00004000;
			}
			else
			{
				//オフライン (エラーあり時レスポンス)
				//ドロワ１オープン
				//ドロワ２オープン
				m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01, 0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01};
			}
		}
		// ********************************************************
		protected override void  SetMemorySwitchSetting(int iSetting)
		{
			// CreateMemorySwitchCommand checks this value: 1 selects the factory memory-switch
			// pattern.
			m_iDefaultMemSwitch = iSetting;
		}
		
		/// <summary> メソッドのオーバーライドに関する注意
		/// AbstractPrinterClassのメソッドをオーバーライド
		/// AbstractPrinterから呼出すこと
		/// </summary>
		public override void  CheckDetailInformation(bool bFlag)
		{
			// The base call runs first, so the GSI list chosen here replaces any list the base
			// set. A true flag adds 0x41 to 0x44 to the five default entries.
			base.CheckDetailInformation(bFlag);
			
			// ステータス監視サポート機能の取得
			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45, 0x70};
			}
			else
			{
				m_abyGSISupportFunction = new byte[]{0x01, 0x02, 0x03, 0x45, 0x70};
			}
		}
		// ********************************************************
		/// <summary>
		/// 言語を判定する<BR>
		/// </summary>
		// ********************************************************
		protected override void  AnalyzeLanguage(string strLanguage)
		{
			// The base call sets m_iDeviceLanguageType. Type 2 swaps in a setting command that
			// differs only in the two bytes after 'P'.
			base.AnalyzeLanguage(strLanguage);
			
			//ラベル対応の場合はプリンタ設定解除コマンドを変更する
			if (m_iDeviceLanguageType == 2)
			{
				m_abySettingCommand = new byte[][]{new byte[]{0x1D, (byte) 'P', 0xCB, 0xCB, 0x1B, (byte) 'c', 0x33, 0x00, 0x1B, (byte) 'c', 0x34, 0x00}};
			}
		}
		// ********************************************************
		/// <summary>
		/// ユーザ設定情報を確認する<BR>
		/// </summary>
		// ********************************************************
		protected override void  CheckUserSetting()
		{
			//ユーザ設定－機能設定
			base.CheckPrinterFunction();
			
			//ユーザ設定情報取得
			byte[] aryTMP = new byte[]{0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00};
			
			//チェックされていない時だけ処理する
			if (m_iDeviceRecPaperSize == 0x00000000)
			{
				// The lock keeps the send, the wait and the read of m_abyResponseData together as
				// one exchange for any code that locks the same object.
				lock(m_lockResponse)
				{
					// 用紙サイズ　80mmのみ対応
					aryTMP[6] = 0x03;
					
					//応答受信モード変更
					try
					{
						// On failure the wait mode is reset before the exception is rethrown; on
						// success it is left as set.
						SetWaitResponceMode(7);
						
						//指定データ送信
						OutputData(aryTMP, true);
						WaitResponse(7, m_lTimeout);
					}
					catch (PosControlException exE)
					{
						ResetWaitResponceMode();
						throw exE;
					}
					
					// The check needs at least five bytes because byte 4 carries the size code
					// read next.
					if (m_abyResponseData == null || m_abyResponseData.Length < 5)
					{
						// failure
						throw new PosControlException("PrinterUserSetting Send", ErrorCode.Failure, 0);
					}
					
					// size check
					switch (m_abyResponseData[4])
					{
						
						// Size codes map as 0x32 to 5800, 0x33 to 6000 and 0x36 to 8000. Any other
						// code is also treated as 8000.
						case (0x32): 
							m_iDeviceRecPaperSize = 5800;
							break;
						
						case (0x33): 
							m_iDeviceRecPaperSize = 6000;
							break;
						
						case (0x36): 
							m_iDeviceRecPaperSize = 8000;
							break;
						
						default: 
							m_iDeviceRecPaperSize = 8000;
							break;
					}
				}
			}
			
			//プリンタ機能
			if (m_iDeviceColorSetting == System.Int32.MinValue)
			{
				lock(m_lockResponse)
				{
					// モノクロかカラーかを確認
					aryTMP[6] = 0x74;
					
					//応答受信モード変更
					try
					{
						SetWaitResponceMode(7);
						
						//指定データ送信
						OutputData(aryTMP, true);
						WaitResponse(7, m_lTimeout);
					}
					catch (PosControlException exE)
					{
						ResetWaitResponceMode();
						throw exE;
					}
					
					
					// Only null is rejected here, and byte 6 is read next.
					if (m_abyResponseData == null)
					{
						// failure
						throw new PosControlException("PrinterUserSetting Send", ErrorCode.Failure, 0);
					}
					
					// The value starts at 1 and is ORed with 2 when byte 6 is 0x32, giving 3.
					// CreateOtherUserSettingCommand tests bit 2 of this same encoding.
					m_iDeviceColorSetting = 1;
					
					// color setting check
					if (m_abyResponseData[6] == 0x32)
					{
						m_iDeviceColorSetting |= 2;
					}
				}
			}
		}
		// ********************************************************
		/// <summary> **** CheckMIVOLIXDeviceメソッド
		/// プリンタ情報の取得を行う
		/// </summary>
		// ********************************************************
		protected override void  CheckMIVOLIXDevice()
		{
			byte[] aryTMP = new byte[]{0x1D, 0x49, 0x04};
			
			// アスタリスクパラメータの判断
			if (m_iCustomID != System.Int32.MinValue)
			{
				// Any value other than int.MinValue means the model is already set, so the query
				// is skipped.
				return ;
			}
			
			lock(m_lockResponse)
			{
				// プリンタ情報取得
				//応答受信モード変更
				try
				{
					SetWaitResponceMode(5);
					
					//指定データ送信
					OutputData(aryTMP, true);
					WaitResponse(5, m_lTimeout);
				}
				catch (PosControlException exE)
				{
					ResetWaitResponceMode();
					throw exE;
				}
				
				// デバイスからの応答が無かった場合
				if (m_abyResponseData == null)
				{
					throw new PosControlException("No response from the device.", ErrorCode.Failure, 0);
				}
				
				// A nonzero first response byte raises Illegal with extended code 1001. As a
				// result, the assignment below always stores 0.
				if (m_abyResponseData[0] != 0)
				{
					
					// ポート名称が異なる、リボン切れ、
					// デバイス接続がされていない場合など
					// Illegal	コード：106　拡張コード：1001
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}
				
				// 機種設定
				m_iCustomID = m_abyResponseData[0] & 0xff;
				
				// デバイスバージョン取得
				byte[] aryVer = new byte[4];
				// aryVer is a fresh four-byte array that is handed to SetDeviceInformation
				// together with the port control.
				jp.co.mivolix.uposcommon.core.v1_12_0002.util.GetPHInfomation.SetDeviceInformation("", (object) aryVer, 1610874882, m_objPortControl);
			}
		}
		
		/// <summary> **** UpdateFactorySettingメソッド
		/// ユーザ設定を工場出荷状態へ戻す、
		/// *** T90 ***
		/// </summary>
		// ********************************************************
		protected override void  UpdateFactorySetting()
		{
			// 何もしない
		}
		// ********************************************************
		/// <summary> **** CreateMemorySwitchCommandメソッド 
		/// メモリスイッチ設定コマンドを生成する
		/// </summary>
		/// <returns>メモリスイッチ設定コマンド</returns>
		// ********************************************************
		protected override byte[] CreateMemorySwitchCommand()
		{
			// メモリスイッチ1を工場出荷状態に合わせる
			if (m_iDefaultMemSwitch == 1)
			{
				// メモリスイッチ1(7bit目はカット後排除モード用にOFFにしておく)
				m_abyMemorySwitch[0] = new byte[]{(byte) '0', (byte) '0', (byte) '2', (byte) '0', (byte) '0', (byte) '0', (byte) '0', (byte) '0'};
				
				// メモリスイッチ2
				m_abyMemorySwitch[1] = new byte[]{(byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '2', (byte) '1', (byte) '1'};
				
				// メモリスイッチ8
				m_abyMemorySwitch[7] = new byte[]{(byte) '1', (byte) '0', (byte) '2', (byte) '0', (byte) '2', (byte) '0', (byte) '2', (byte) '2'};
			}
			
			// メモリスイッチ設定コマンド取得
			byte[] aryMSCommand = base.CreateMemorySwitchCommand();
			
			// The exception applies only when factory defaults were requested and the base
			// returned an empty command.
			if (m_iDefaultMemSwitch == 1 && aryMSCommand.Length == 0)
			{
				// Parameter error
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
			}
			
			return aryMSCommand;
		}
		
		// ********************************************************
		/// <summary> **** 紙幅以外のユーザ設定を行うコマンドを作成する
		/// </summary>
		/// <returns>byte[] 紙幅以外のユーザ設定を行うコマンドの配列
		/// またはサポートしない時はnullを戻します。</returns>
		// ********************************************************
		protected override byte[] CreateOtherUserSettingCommand()
		{
			// Size and colour parts start as empty arrays. The result is size bytes followed by
			// colour bytes, and it is empty when neither setting differs from the device.
			System.IO.MemoryStream exData = new System.IO.MemoryStream();
			byte[] arySizeCommand = (new byte[0]);
			byte[] aryColorCommand = (new byte[0]);
			
			// 紙幅設定確認
			if (m_iDeviceRecPaperSize != m_iReceiptPaperSize && m_iReceiptPaperSize != - 1)
			{
				// 用紙設定コマンド
				arySizeCommand = new byte[]{0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0x00, 0x00};
				
				// defalut = 80mmプリンタ
				arySizeCommand[6] = 0x03;
				// Byte 7 encodes the requested width. Example: device 8000 and request 5800 give
				// 0x02; an unlisted width gives 0x06.
				switch (m_iReceiptPaperSize)
				{
					
					case 5800: 
						arySizeCommand[7] = 0x02;
						break;
					
					case 6000: 
						arySizeCommand[7] = 0x03;
						break;
					
					case 8000: 
					default:
						arySizeCommand[7] = 0x06;
						break;
					}
			}
			
			// プリンタカラー色
			if (m_iDeviceColorSetting != m_iColorSetting && m_iColorSetting != - 1)
			{
				// プリンタ色設定
				aryColorCommand = new byte[]{0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0x00, 0x00};
				aryColorCommand[6] = 0x74;
				aryColorCommand[7] = 0x01;
				// A colour setting of 3 has bit 2 set, so byte 8 becomes 0x01. A setting of 1
				// leaves byte 8 at 0x00.
				if ((m_iColorSetting & 2) == 2)
				{
					aryColorCommand[8] = 0x01;
				}
			}
			
			try
			{
				exData.Write(arySizeCommand, 0, arySizeCommand.Length);
				exData.Write(aryColorCommand, 0, aryColorCommand.Length);
			}
			catch (System.IO.IOException )
			{
			}
			
			return exData.ToArray();
		}
		
		// ********************************************************
		/// <summary> **** 用紙幅と色の設定を決定する
		/// 用紙設定、色設定がAutomatically(-1)以外だった場合に、
		/// その値をプリンタの設定値として保持する。
		/// </summary>
		// ********************************************************
		protected override void  DecidePrinterSetting()
		{
			// 用紙設定判断
			if (m_iReceiptPaperSize != - 1)
			{
				// -1 means automatic and keeps the value read from the device. Otherwise the
				// requested value becomes the device value, which makes later comparisons in
				// CreateOtherUserSettingCommand equal.
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
			
			// カラー設定判断
			if (m_iColorSetting != - 1)
			{
				m_iDeviceColorSetting = m_iColorSetting;
			}
			return ;
		}
		// ********************************************************
		/// <summary> **** InitializeASBInformationメソッド
		/// プリンタのASBデフォルト値を取得する
		/// *** T90 ***
		/// </summary>
		// ********************************************************
		protected override void  InitializeASBInformation()
		{
			try
			{
				base.InitializeASBInformation();
				// These bit positions are set after the base defaults, so they override the base
				// for these ASB entries.
				m_PrinterStateCapStruct.SetASB_Offline(1 << 27);
				m_PrinterStateCapStruct.SetASB_Cover(1 << 29);
				m_PrinterStateCapStruct.SetASB_PaperFeed(1 << 30);
				m_PrinterStateCapStruct.SetASB_WaitOnline(1 << 16);
				m_PrinterStateCapStruct.SetASB_FeedButton(1 << 17);
				m_PrinterStateCapStruct.SetASB_Mechanical(1 << 18);
				m_PrinterStateCapStruct.SetASB_Autocutter(1 << 19);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(1 << 21);
				m_PrinterStateCapStruct.SetASB_Automatically(1 << 22);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(1 << 9);
				m_PrinterStateCapStruct.SetASB_RecEnd(1 << 11);
				
				return ;
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException )
			{
				// An IllegalParameterException from the base or any setter ends the method
				// quietly. Assignments made before the throw stay in effect.
				return ;
			}
		}
	// ********************************************************
	}
}
