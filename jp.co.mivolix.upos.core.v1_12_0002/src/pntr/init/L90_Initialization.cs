/*
 * Prepares one printer family's driver state: InitializeObject fills command byte arrays, the
 * m_iOtherFunction feature bitmask and memory-switch digit tables, then InitializeCommon runs a
 * fixed order of port setup, device identity checks, reset, status reads, function and setting
 * queries and final decisions. Each device query locks m_lockResponse, arms a wait id, sends the
 * command, waits on that id and reads m_abyResponseData, resetting the wait mode before rethrowing
 * a failure. Layout values read in CheckPrinterFunction feed GetReceiptPaperSize, and the peeler
 * flag chooses the DLE EOT list and how status bytes map into m_iASB.
 */
using System;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using GetPHInfomation = jp.co.mivolix.uposcommon.core.v1_12_0002.util.GetPHInfomation;
using UnitConversion = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	/// <summary>
	/// L90Package用 initialization.cs の概要の説明です。
	/// </summary>
	public class L90_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// ユーザ設定登録レイアウト設定内容[格納用]
		/// </summary>
		protected int[] m_aiLayoutSettings;

		/// <summary>
		/// ピーラー設定状況
		/// </summary>
		protected bool m_bPeelerFunction;

		/// <summary>
		/// Constructor
		/// </summary>
		public L90_Initialization()
		{
		}

		/// <summary>
		/// このクラスが持っている給紙形態を返します。
		/// </summary>
		/// <returns>給紙形態</returns>
		public override int GetReceiptPaperSize()
		{
			// 現在の印刷形態設定を複写します。
			int iReceiptPaperSize = m_iDeviceRecPaperSize;

			// レイアウト設定がある場合は、レイアウトを取得する
			if ( (m_aiLayoutSettings != null) && ((m_iOtherFunction & 768) != 0) )
			{
				// ラベル幅設定
				int iLabelWidth = m_aiLayoutSettings[5];
				// Layout element 5 is converted with UnitConversion and then shifted into bits 16
				// and up, leaving the paper size in the low bits; a converted width of 50 over a
				// size of 5800 gives 5800 | (50 << 16) = 3282600. The layout array must hold at
				// least six values here.
				iLabelWidth = UnitConversion.ConvertDotToMap(iLabelWidth, 4, 203);

				// 横位置に加算
				iReceiptPaperSize |= (iLabelWidth << 16);
			}

			// Without a layout, or when neither the 256 nor the 512 function bit is set, this is
			// just m_iDeviceRecPaperSize.
			return iReceiptPaperSize;
		}

		/// <summary>
		/// Emulation（XML）を基に初期化設定値を設定します。
		/// </summary>
		/// <param name="iPortType">アクセスしているポートの種別（LPT/COM/USB等）</param>
		protected override void InitializeObject(int iPortType)
		{
			//------------------------------
			// Printer機能設定
			//------------------------------
			this.m_iOtherFunction |= 524288;

			this.m_iOtherFunction |= 1048576;

			this.m_iOtherFunction |= 2097152;

			// The 8192 and 16384 bits set here are cleared again below for port types 1, 3 and 5.
			this.m_iOtherFunction |= 8192;

			this.m_iOtherFunction |= 16384;

			this.m_iOtherFunction |= 4194304;

			//------------------------------
			// デフォルト設定の初期化
			//------------------------------
			// 給紙形態 0mm
			m_iDeviceRecPaperSize = 0;

			// 印字設定は[1色]
			m_iColorSetting = 1;

			//------------------------------
			// L90用コマンドの定義
			//------------------------------
			// ASB用
			this.m_abyASBCommand = new byte[] {
												  0x1D,
												  (byte)'a',
												  0xff
											  };

			// GS ( I function[51] support
			this.m_abyGSISupportFunction = new byte[] {
														  1,	// print mode settings for printers(色/印刷速度/印刷濃度)
														  2,	// barcode width/hri size/barcode format support
														  3,	// extended barcode support
														  69, // dither printing set/cancel
														  112	// black mark detect(DLE EOT support)
													  };

			// DLE EOT support
			this.m_abyDLEEOTSupportFunction = new byte[][] {
															   new byte[]{1},	// printer status
															   new byte[]{2},	// offline cause status
															   new byte[]{3},	// error cause status
															   new byte[]{4}	// paper sensor status
														   };

			// メモリスイッチ取得
			this.m_abyGetMemSWCommand = new byte[] {
													   0x1D,
													   (byte)'(',
													   (byte)'E',
													   0x02,
													   0x00,
													   0x04,
													   0x00
												   };

			// 0-8
			this.m_abyMemSWSupportNo = new byte[] {0x01, 0x02, 8};

			// メモリスイッチの設定内容
			this.m_abyMemorySwitch[0][7] = (byte)'1';	// Memory Switch 0-8
			// Entries are ASCII digits and the inner index k stands for switch bit k+1, so [0][7]
			// is 0-8 and [7][0] is 7-1.
			this.m_abyMemorySwitch[7][0] = (byte)'0';	// Memory Switch 7-1
			this.m_abyMemorySwitch[0][6] = (byte)'0';	// Memory Switch 0-7
			// Only port type 1 gets '1' for switch 0-6; every other port type gets '0'.
			if (iPortType == 1)
			{
				// 受信バッファサイズ Memory Switch 0-6
				this.m_abyMemorySwitch[0][5] = (byte)'1';
			}
			else
			{
				// 受信バッファサイズ Memory Switch 0-6
				this.m_abyMemorySwitch[0][5] = (byte)'0';
			}
			// Memory Switch 0-5
			this.m_abyMemorySwitch[0][4] = (byte)'0';
			// Memory Switch 0-4
			this.m_abyMemorySwitch[0][3] = (byte)'0';
			// Memory Switch 7-5
			this.m_abyMemorySwitch[7][4] = (byte)'0';
			// Memory Switch 7-4
			this.m_abyMemorySwitch[7][3] = (byte)'0';
			// Memory Switch 7-3
			this.m_abyMemorySwitch[7][2] = (byte)'0';

			// キースイッチ取得
			this.m_abyGetKeyCodeCommand = new byte[] {
														 0x1D,
														 (byte)'(',
														 (byte)'L',
														 0x04,
														 0x00,
														 0x30,
														 0x40,
														 (byte)'K',
														 (byte)'C'
													 };

			// プリンタのユーザ設定登録状態
			this.m_abySettingCommand = new byte[][] {
														new byte[] {
																	   0x1D, (byte)'P', 0xCB, 0xCB,
																	   0x1B, (byte)'c', 0x33, 0x00,	// Imprinter Reletive Position
																	   0x1B, (byte)'c', 0x34, 0x00 	// Imprinter Mode
																   }
													};

			//オフライン要因メモリスイッチ設定をスタンバイONLINE/OFFLINEにするコマンド
			switch (iPortType)
			{
				// Port types 1, 3 and 5 get an offline-response command whose three parts each end
				// in 0 instead of the default's 0x02, 0x01 and 0x01, and they also lose the 8192
				// and 16384 function bits.
				case 1:
				case 3:
				case 5:
					this.m_abyOfflineResponseSetting = new byte[] {
																	  0x1D, (byte)'(', (byte)'H',
																	  0x03, 0x00, 0x31, (byte)'0', 0x00,
																	  0x1D, (byte)'(', (byte)'J', 0x02, 0x00, 0x01, 0,
																	  0x1D, (byte)'(', (byte)'J', 0x02, 0x00, 0x02, 0
												  };

					//この接続では以下の機能をサポートしない
					this.m_iOtherFunction &= ~8192;
					this.m_iOtherFunction &= ~16384;
					break;
				default:
					this.m_abyOfflineResponseSetting = new byte[] {
																	  0x1D, (byte)'(', (byte)'H',
																	  0x03, 0x00, 0x31, (byte)'0', 0x02,
																	  0x1D, (byte)'(', (byte)'J', 0x02, 0x00, 0x01, 0x01,
																	  0x1D, (byte)'(', (byte)'J', 0x02, 0x00, 0x02, 0x01
													  };
					break;
			}
		}

		/// <summary>
		/// プリンタ情報を取得する共通処理を行います。
		/// </summary>
		protected override void InitializeCommon()
		{
			//Export File,ポート初期化情報の取得
			m_objPortControl.GetPortInitStruct();

			// デバイス情報の取得
			GetDeviceInformation();

			// プリンタリセット
			ResetPrinter();

			// プリンタステータスの取得
			GetPrinterStatus(false);

			// Epson製デバイスか確認
			CheckMIVOLIXDeviceForPCS();

			// プリンタ機能設定の取得
			CheckPrinterFunction();

			// デバイス状態の取得(初回取得時)
			CheckPrinterSetting();

			// デバイス設定値(物理デバイス)更新
			UpdatePrinterSetting();

			// プリンタ設定の決定
			DecidePrinterSetting();

			// プリンタステータスの取得
			GetPrinterStatus(true);
		}

		/// <summary>
		/// Epson製デバイスであるか確認します。
		/// </summary>
		protected override void CheckMIVOLIXDeviceForPCS()
		{
			// The whole check is skipped unless device checking is enabled.
			if (!m_bCheckMIVOLIXDevice)
			{
				return;
			}

			//--[ポート接続対象確認処理-------------------------------
			int checkid = 0;
			byte[] checkbyte = null;
			// Reads a stored check state from the port handler; only a reply of exactly four bytes
			// is read, as a little-endian Int32, so any other length leaves checkid at 0 and the
			// method returns as if already confirmed.
			PortHandlerIOStruct devinfo = GetPHInfomation.GetDeviceInformation("", 0x40040002, m_objPortControl);
			int recvbyte = devinfo.GetRecvByte();
			byte[] recvdata = devinfo.GetRecvData();
			if (recvbyte == 4)
			{
				byte[] recdata = new byte[recvbyte];
				System.Array.Copy(recvdata, 0, recdata, 0, recvbyte);
				// BitConverter reads in host order, so big-endian hosts reverse the bytes first to
				// keep the little-endian reading.
				if (!BitConverter.IsLittleEndian)
				{
					Array.Reverse(recdata);
				}
				checkid = BitConverter.ToInt32(recdata, 0);
			}

			// State 0 returns, 1 fails with Illegal/1001 without querying the device, 2 and 3 go
			// on to CheckMIVOLIXDevice, and any other value returns.
			switch (checkid)
			{
					// 確認済み
				case 0:
					return;

					// Epsonデバイスに見えない
				case 1:
					// 接続エラーの場合
					// ポートに繋がっていない、もしくは指定のポート名でOpenしていない場合
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
												  ErrorCode.Illegal, 1001);
				case 2:
				case 3:
					break;

				default:
					return;
			}
			//-------------------------------- ポート接続対象確認処理---

			try
			{
				//デバイスの確認
				CheckMIVOLIXDevice();

				//Epsonであった場合は、結果を保持（２度調べる必要はない）
				checkbyte = new byte[]{0x00, 0x00, 0x00, 0x00};
			}
			catch (PosControlException pe)
			{
				//Epsonでなかった場合の結果保持
				checkbyte = new byte[]{0x01, 0x00, 0x00, 0x00};

				// Before this exception leaves, the finally block still stores the failure bytes
				// under 0x60040002, just as it stores the success bytes when no exception occurs.
				throw pe;
			}
			finally
			{
				//確認結果を保持する
				GetPHInfomation.SetDeviceInformation("", checkbyte, 0x60040002, m_objPortControl);
			}
		}

		/// <summary>
		/// デフォルトメモリスイッチ設定を設定します。
		/// </summary>
		/// <param name="iSetting">メモリスイッチ設定値</param>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			// A stored value of 1 makes CreateMemorySwitchCommand load its default switch rows.
			m_iDefaultMemSwitch = iSetting;
		}

		/// <summary>
		/// デバイスを閉じる処理
		/// </summary>
		public override void Close()
		{
			// Clearing the layout first makes GetReceiptPaperSize fall back to the plain paper
			// size.
			m_aiLayoutSettings = null;
			base.Close();
		}

		/// <summary>
		/// 詳細情報に応じてサポート機能を設定します。
		/// </summary>
		/// <param name="bFlag">詳細情報フラグ</param>
		public override void CheckDetailInformation(bool bFlag)
		{
			// The base runs first, so the list set below replaces whatever it chose.
			base.CheckDetailInformation(bFlag);

			// With the flag, cut functions 65–68 are added; both branches drop function 1, which
			// InitializeObject listed.
			if (bFlag)
			{
				// GS( I function[51]support
				this.m_abyGSISupportFunction = new byte[] {
															  2,	// barcode width/hri size/barcode format support (DLE EOT support)
															  3,	// extended barcode support (makerid support)
															  65,	// cut[65] support
															  66,	// dotted-line cut[66] support
															  67,	// page cut[67] support
															  68,	// page dotted-line cut[68] support
															  69,	// print with dither
															  112	// black mark detect
														  };
			}
			else
			{
				// GS( I function[51] support
				this.m_abyGSISupportFunction = new byte[] {
															  2,	// barcode width/hri size/barcode format support
															  3,	// extended barcode support
															  69,	// print with dither
															  112	// black mark detect
														  };
			}
			return;
		}

		/// <summary>
		/// PtrProperty設定プロパティの設定を行います。
		/// </summary>
		/// <param name="iID">プロパティID</param>
		/// <param name="objSetting">設定値</param>
		public override void SetDeviceSetting(int iID, object objSetting)
		{
			// Id 10 expects a boxed bool, and the unboxing cast throws for null or any other type;
			// every other id goes to the base class.
			switch (iID)
			{
					// ピーラー設定
				case 10:
					//ピーラー設定を保持
					m_bPeelerFunction = (bool)objSetting;

					//設定を更新
					UpdateDLEEOTSupport();

					break;

				default:
					// 共通プロパティ設定処理
					base.SetDeviceSetting(iID, objSetting);
					break;
			}
			return;
		}

		/// <summary>
		/// PrinterProperty設定プロパティの情報を返します。
		/// </summary>
		/// <param name="iID">プロパティID</param>
		public override object GetDeviceSetting(int iID)
		{
			object objRetVal = null;

			// Id 10 returns the peeler flag as a boxed bool; other ids come from the base class.
			switch (iID)
			{
					// ピーラー設定
				case 10:
					//ピーラー設定を返却
					objRetVal = m_bPeelerFunction;
					break;

				default:
					// 共通プロパティ取得処理
					objRetVal = base.GetDeviceSetting(iID);
					break;
			}

			return objRetVal;
		}

		/// <summary>
		/// ピーラー設定を更新する
		/// </summary>
		protected virtual void UpdateDLEEOTSupport()
		{
			// The peeler adds the {8, 3} entry, whose type-8 replies ConvRealtimeStatusToASB maps
			// to ASB bits 0x1 and 0x4.
			if (m_bPeelerFunction)
			{
				//DLE EOT support function
				this.m_abyDLEEOTSupportFunction = new byte[][] {
																   new byte[]{1},	// printer status
																   new byte[]{2},	// offline cause status
																   new byte[]{3},	// error cause status
																   new byte[]{4},	// rolling paper sensor status
																   new byte[]{8, 3}// label remainder
															   };
			}
			else
			{
				//DLE EOT support function
				this.m_abyDLEEOTSupportFunction = new byte[][] {
																   new byte[]{1},	// printer status
																   new byte[]{2},	// offline cause status
																   new byte[]{3},	// error cause status
																   new byte[]{4} 	// rolling paper sensor status
															   };
			}
		}

		/// <summary>
		/// Printer部の世代を確認し、各種保持変数に反映する
		/// </summary>
		protected override void CheckMIVOLIXDevice()
		{
			// Base checks run before the model-specific exchange; any model other than 0x4D gets
			// no challenge and has its peeler flag cleared.
			base.CheckMIVOLIXDevice();

			byte[] StatusCommand = new byte[]	{
													(byte)0x1D, (byte)'I', (byte)0x01
												};
			// The reply to GS I 1 is handed to AnalyzePrinterFunction as status type 1 before
			// m_iDeviceID is compared below, and a missing or empty reply fails with Failure.
			lock (m_lockResponse)
			{
				try
				{
					SetWaitResponceMode(5);
					OutputData(StatusCommand, true);
					WaitResponse(5, m_lTimeout);
				}
				catch (PosControlException pe)
				{
					//waitモード解除
					ResetWaitResponceMode();
					throw pe;
				}

				//該当レスポンスなしの場合拡張構文未対応と判断
				if(this.m_abyResponseData == null || this.m_abyResponseData.Length < 1)
				{
					throw new PosControlException("No response from the device.",
												  ErrorCode.Failure, 0);
				}

				int FunctionType = 1;	// 1 プリンタステータス

				//ステータス情報取得
				AnalyzePrinterFunction(FunctionType,m_abyResponseData);	// No 1

			} // lock (responcelock) end

			//----------------
			//デバイスの照合
			//----------------
			if (m_iDeviceID == 0x4D) // L90
			{
				Verifiability objVer = new Verifiability();
				DateTime nowDt = DateTime.Now;
				// The seed is the current tick count divided by 10000 and cast to int.
				Random rrr = new Random((int)(nowDt.Ticks / 10000));
				Int32 iRand = rrr.Next() & 0x7F7F;
				// After both masks iRand lies in 0..0x7F, so iRandLow is always 0; for Next() =
				// 0x12345678, iRand becomes 0x5678, then 0x78, and iRandLow is 0.
				iRand &= 0x00FF;										// 上位8bitをクリア
				Int32 iRandLow = ( iRand & 0xFF00 ) >> 8;
				// Builds the challenge command from 0x31 and the two random parts; the device must
				// answer under wait id 10.
				byte[] aby_Status = objVer.GetVerifiabilityCommand(0x31 , iRand, iRandLow);

				lock (m_lockResponse)
				{
					try
					{
						SetWaitResponceMode(10);
						OutputData(aby_Status, true);
						WaitResponse(10, m_lTimeout);
					}
					catch (PosControlException pe)
					{
						//waitモード解除
						ResetWaitResponceMode();
						throw pe;
					}

					//該当レスポンスがある場合Epsonデバイスと判定する
					if (this.m_abyResponseData == null || this.m_abyResponseData.Length < 20)
					{
						// レスポンスがない場合EPSONではないと判断する
						throw new PosControlException ("The port name is illegal, or couldn't be connected to the device.",
													   ErrorCode.Illegal, 1001);
					}

					// Each byte becomes a char with the same code, and the 16 chars from offset 3
					// form the answer checked against iRand.
					char[] aCah_data = new char[this.m_abyResponseData.Length];
					//aCah_data from byteに変換
					this.m_abyResponseData.CopyTo(aCah_data, 0);
					string strRes = new string(aCah_data, 3, 16);

					if (!objVer.CheckPattern(0x1, iRand, strRes) )
					{
						// Epsonでは無い
						throw new PosControlException ("The port name is illegal, or couldn't be connected to the device.",
													   ErrorCode.Illegal, 1001);
					}

				} // lock (responcelock) end
			}
			else
			{
				//ピーラーなし
				m_bPeelerFunction = false;
			}
		}

		/// <summary>
		/// プリンタ機能設定の取得
		/// </summary>
		protected override void CheckPrinterFunction()
		{
			// 基底クラスの同名メソッドを呼び出し、共通項目はそちらに取得させる
			base.CheckPrinterFunction();

			// Everything below, peeler detection included, runs only when the sign bit of
			// m_iOtherFunction is set.
			if ((this.m_iOtherFunction & int.MinValue) != 0)
			{
				// プリンタレイアウト設定の読み出し
				byte[] byte_Status = new byte[]{0x1D, 0x28, (byte)'E', 0x02, 0, 0x32, 0};
				lock (m_lockResponse)
				{
					// Byte 6 becomes 'P', so the command sent is 1D 28 45 02 00 32 50.
					byte_Status[6] = 0x50;// 'P'

					try
					{
						// This query uses wait id 7, and the reply must hold at least 15 bytes.
						SetWaitResponceMode(7);
						OutputData(   byte_Status, true   );
						WaitResponse( 7, m_lTimeout );
					}
					catch (PosControlException pe)
					{
						//waitモード解除
						ResetWaitResponceMode();
						throw pe;
					}

					// レスポンスが取れたか
					if(this.m_abyResponseData == null || this.m_abyResponseData.Length < 15)
					{
						throw new PosControlException("PrinterFunction Send",
													  ErrorCode.Failure, 0);
					}
					char[] aCah_data = new char[this.m_abyResponseData.Length];
					//aCah_data from byteに変換
					this.m_abyResponseData.CopyTo(aCah_data, 0);

					//----文字列分割-------
					string stData = new string(aCah_data, 5, m_abyResponseData.Length - 6);

					Tokenizer tknData = new Tokenizer(stData, "\x001F");
					//----文字列分割-------

					this.m_aiLayoutSettings = new int[tknData.Count];

					int iCount = 0;

					//登録番号
					string strToken = tknData.NextToken().Trim();
					// The first token is the registration number, and a parse failure here escapes
					// as the raw exception; later tokens are wrapped into PosControlException on
					// failure, and empty ones become 0.
					m_aiLayoutSettings[iCount] = int.Parse(strToken);
					iCount++;

					while (tknData.HasMoreTokens())
					{
						try
						{
							strToken = tknData.NextToken().Trim();
							if (strToken.Length == 0)
							{
								m_aiLayoutSettings[iCount] = 0;
							}
							else
							{
								m_aiLayoutSettings[iCount] = int.Parse(strToken);
							}
							iCount++;
						}
						catch(Exception e)
						{
							throw new PosControlException("No response from the device.",
														  ErrorCode.Failure, 0, e);
						}
					}

					//登録内容によって機能の上書き
					switch (m_aiLayoutSettings[0])
					{
						// Registration 49 sets 512, 64 sets 256 and 65 sets both, while 48 and any
						// other value add nothing; if neither bit ends up set, the layout is
						// discarded so that GetReceiptPaperSize ignores it.
						case 49: // '1'
							m_iOtherFunction |= 512;
							break;
						case 64: // '@'
							m_iOtherFunction |= 256;
							break;
						case 65: // 'A'
							m_iOtherFunction |= 256;
							m_iOtherFunction |= 512;
							break;
						case 48: // '0'
							break;
					}

					//機能を持っているかを判定し
					if ((this.m_iOtherFunction & 768) == 0)
					{
						// レイアウト設定は保持しない
						m_aiLayoutSettings = null;
					}

				} // lock (responcelock) end

				//----------------
				//ピーラーの検出
				//----------------
				if (this.m_iDeviceID == 0x4D)
				{
					// Only model 0x4D runs this: GS I 0x21 is sent under wait id 6, and the reply
					// must hold at least 6 bytes.
					byte[] byte_Cmd = new byte[]{0x1D, 0x49, 0x21};
					lock (m_lockResponse)
					{
						try
						{
							SetWaitResponceMode(6);
							OutputData(   byte_Cmd, true   );
							WaitResponse( 6, m_lTimeout );
						}
						catch (PosControlException pe)
						{
							//waitモード解除
							ResetWaitResponceMode();
							throw pe;
						}

						if (this.m_abyResponseData == null || this.m_abyResponseData.Length < 6)
						{
							throw new PosControlException("No response from the device.",
															ErrorCode.Failure, 0);
						}

						// ピーラー検出
						if ((m_abyResponseData[4] & 0x1) == 0x1)
						{
							// Bit 0 of reply byte 4 marks a peeler, so the 1024 function bit and
							// the flag are set and the DLE EOT list is rebuilt with
							// label-remainder support.
							m_iOtherFunction |= 1024;
							m_bPeelerFunction = true;
							UpdateDLEEOTSupport();
						}
					} // lock (responcelock) end

					// メモリスイッチ設定関連
					this.m_abyMemSWSupportNo = null;
					// For this model the supported switch numbers become 1, 7 and 8 instead of 1,
					// 2 and 8.
					this.m_abyMemSWSupportNo = new byte[] {0x01, 0x07, 0x08};

					// Sets switches 6-1 and 7-6 through 7-8 to '0'.
					this.m_abyMemorySwitch[6][0] = (byte)'0';
					this.m_abyMemorySwitch[7][7] = (byte)'0';
					this.m_abyMemorySwitch[7][6] = (byte)'0';
					this.m_abyMemorySwitch[7][5] = (byte)'0';

					//----- 機能フラグ反映
					this.m_iOtherFunction &= ~4096;

					// ステータス設定変更
					try
					{
						// The 4096 bit is cleared just above; an IllegalParameterException from
						// any setter is ignored, which also skips the setters after it.
						this.m_PrinterStateCapStruct.SetASB_Autocutter(0);
						this.m_PrinterStateCapStruct.SetASB_LabelRemoval(1);
						this.m_PrinterStateCapStruct.SetASB_LabelPeeler(4);
					}
					catch (IllegalParameterException) {}
				}
			}
			return;
		}

		/// <summary>
		/// ユーザー設定を取得します。
		/// </summary>
		protected override void CheckUserSetting()
		{
			// Template for function 0x06: byte 6 picks the item, 'u' for paper form and 't' for
			// print colours, and each reply is read under wait id 7.
			byte[] byte_Status = new byte[]	{
												0x1D, 0x28, (byte)'E', 0x02, 0, 0x06, 0
											};

			// 給紙形態
			if (this.m_iDeviceRecPaperSize == 0)
			{
				// Queried only while the paper size is still 0, the value InitializeObject sets.
				lock (m_lockResponse)
				{
					byte_Status[6] = 0x75;	// 'u' 給紙形態設定

					try
					{
						SetWaitResponceMode(7);
						OutputData(byte_Status, true);
						WaitResponse(7, m_lTimeout);
					}
					catch (PosControlException pe)
					{
						//waitモード解除
						ResetWaitResponceMode();
						throw pe;
					}

					if (this.m_abyResponseData == null)
					{
						throw new PosControlException("PrinterFunction Send",
													  ErrorCode.Failure, 0);
					}

					char[] aCah_data = new char[this.m_abyResponseData.Length];
					//aCah_data from byteに変換
					this.m_abyResponseData.CopyTo(aCah_data, 0);
					// Reply digits start at offset 6 and the last byte is dropped, so the text
					// "58" becomes 5800 after the multiply by 100; non-digit text makes int.Parse
					// throw.
					string strData = new string(aCah_data, 6, m_abyResponseData.Length - 7);

					this.m_iDeviceRecPaperSize = int.Parse(strData);
					this.m_iDeviceRecPaperSize *= 100;
				} // lock (responcelock) end
			}

			// プリント色数設定を行う
			if (this.m_iDeviceColorSetting == int.MinValue)
			{
				// Queried only while the colour setting still holds int.MinValue.
				lock (m_lockResponse)
				{
					byte_Status[6] = 0x74;	// 't' 印刷形態設定

					try
					{
						SetWaitResponceMode(7);
						OutputData(byte_Status, true);
						WaitResponse(7, m_lTimeout);
					}
					catch (PosControlException pe)
					{
						//waitモード解除
						ResetWaitResponceMode();
						throw pe;
					}

					if (this.m_abyResponseData == null)
					{
						throw new PosControlException("PrinterFunction Send",
													  ErrorCode.Failure);
					}

					// The result is 1, or 3 when reply byte 6 is '2'.
					this.m_iDeviceColorSetting = 1;
					if (this.m_abyResponseData[6] == (byte)'2')
					{
						this.m_iDeviceColorSetting |= 2;
					}
				} // lock (responcelock) end
			}
		}

		/// <summary>
		/// プリンタの設定内容を決定します。
		/// </summary>
		protected override void DecidePrinterSetting()
		{
			// A value of -1 means not requested and leaves the device value as read; otherwise the
			// requested paper size and colour setting replace it.
			if ((long)this.m_iReceiptPaperSize != -1)
			{
				this.m_iDeviceRecPaperSize = this.m_iReceiptPaperSize;						// 印刷形態
			}
			if ((long)this.m_iColorSetting != -1)
			{
				this.m_iDeviceColorSetting = this.m_iColorSetting;						// 印刷色数設定
			}
		}

		/// <summary>
		/// プリンタの機種依存の初期化設定を行います。
		/// </summary>
		protected override void UpdateFactorySetting()
		{
		}

		/// <summary>
		/// メモリスイッチ設定変更コマンドを作成します。
		/// </summary>
		/// <returns>設定値変更用コマンド</returns>
		protected override byte[] CreateMemorySwitchCommand()
		{
			// デフォルト設定の場合
			if (this.m_iDefaultMemSwitch == 1)
			{
				// Whole switch rows are replaced with digit strings only in default mode 1: model
				// 0x4D gets rows 0, 6 and 7, and other models get rows 0, 1 and 7.
				this.m_abyMemorySwitch[0] = new byte[] {(byte)'2', (byte)'2', (byte)'2', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'0'};	// Memory Switch 0

				// L90 or L90LF
				if (this.m_iDeviceID == 0x4D)
				{
					this.m_abyMemorySwitch[6] = new byte[] {(byte)'0', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2'};	// Memory Switch 6
					this.m_abyMemorySwitch[7] = new byte[] {(byte)'1', (byte)'2', (byte)'0', (byte)'0', (byte)'0', (byte)'0', (byte)'1', (byte)'0'};	// Memory Switch 7
				}
				else
				{
					this.m_abyMemorySwitch[1] = new byte[] {(byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'2', (byte)'1', (byte)'2'};	// Memory Switch 1
					this.m_abyMemorySwitch[7] = new byte[] {(byte)'0', (byte)'2', (byte)'1', (byte)'1', (byte)'1', (byte)'1', (byte)'1', (byte)'2'};	// Memory Switch 7
				}
			}
			byte[] aryCommand = base.CreateMemorySwitchCommand();	// 変更コマンド作成

			// In default mode 1, an empty command from the base means the defaults cannot be
			// applied, so the call fails.
			if (this.m_iDefaultMemSwitch == 1 && aryCommand.Length == 0)
			{
				throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
			}

			return aryCommand;
		}

		/// <summary>
		/// 印刷形態・カラー設定変更コマンド作成をします。
		/// </summary>
		/// <returns>印刷形態・カラー設定変更コマンド</returns>
		protected override byte[] CreateOtherUserSettingCommand()
		{
			System.IO.MemoryStream sw = new System.IO.MemoryStream();
			byte[] byCommand1 = new byte[0];
			byte[] byCommand2 = new byte[0];

			// A paper command is built only when the requested size differs from the device's and
			// is not -1.
			if (this.m_iDeviceRecPaperSize != this.m_iReceiptPaperSize)
			{
				if ((long)this.m_iReceiptPaperSize != -1)
				{
					byCommand1 = new byte[] /* 給紙形態変更 */	{
																	0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0, 0
																};

					byCommand1[6] = 0x75;								//'u'
					// The byte holds the size divided by 100, so 5800 gives 58, the reverse of the
					// scaling in CheckUserSetting.
					byCommand1[7] = (byte)(this.m_iReceiptPaperSize / 100);
				}
			}

			// Colour command byte 7 is always 1, and byte 8 becomes 1 when bit 2 is set; a setting
			// of 3 gives 1D 28 45 04 00 05 74 01 01.
			if ((this.m_iDeviceColorSetting != m_iColorSetting) && ((long)this.m_iColorSetting != -1))
			{
				byCommand2 = new byte[] /* 印刷色数変更 */		{
																	0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0, 0
																};

				byCommand2[6] =0x74; 								//'t'
				byCommand2[7]=1;
				if ((this.m_iColorSetting & 2) == 2)
				{
					byCommand2[8]=1;
				}
			}

			// Commands that were not built stay zero-length, so the result holds one command, both
			// or nothing.
			try
			{
				byte[] byTmp1 = byCommand1;
				sw.Write(byTmp1, 0, byTmp1.Length);
				byte[] byTmp2 = byCommand2;
				sw.Write(byTmp2, 0, byTmp2.Length);
			}
			catch (System.IO.IOException) {}

			return sw.ToArray();
		}

		/// <summary>
		/// メモリスイッチの値を再確認します。
		/// </summary>
		protected override void CheckMemorySwitch()
		{
			// 共通処理
			base.CheckMemorySwitch();

			// Model 0x40 gets the 4096 bit when current switch 1 entry 6 ANDed with '1' equals
			// '1'; this holds for '1' but not for '0' or '2'.
			if ( ( this.m_iDeviceID == 0x40 ) &&
				 ( ( this.m_abyCurrentMemorySwitch[1][6] & '1' ) == '1' ) )
			{
				this.m_iOtherFunction |= 4096;
			}

			return;
		}

		/// <summary>
		/// リアルタイムステータス情報をASBステータスに変換します。
		/// </summary>
		/// <param name="iFunctionType">[in]リアルタイムステータス情報</param>
		/// <param name="iOptionCommand">[in]リアルタイムステータス付加情報</param>
		/// <param name="bData">[in]オプション情報</param>
		protected override void ConvRealtimeStatusToASB(int iFunctionType, int iOptionCommand, byte bData)
		{
			// With a peeler, printer-status bits 0x04, 0x08, 0x20 and 0x40 are each set or cleared
			// in m_iASB at 0x4000000, 0x8000000, 0x10000 and 0x20000, so bits from an earlier
			// status do not linger; other ASB bits are left alone.
			switch (iFunctionType)
			{
				case 1:	// DLE EOT 1(printer Status)
					if (m_bPeelerFunction)
					{
						if ((bData & 0x04) != 0)
						{
							m_iASB |= 0x4000000;
						}
						else
						{
							m_iASB &= ~0x4000000;
						}

						if ((bData & 0x08) != 0)
						{
							m_iASB |= 0x8000000;
						}
						else
						{
							m_iASB &= ~0x8000000;
						}

						if ((bData & 0x20) != 0)
						{
							m_iASB |= 0x10000;
						}
						else
						{
							m_iASB &= ~0x10000;
						}

						if ((bData & 0x40) != 0)
						{
							m_iASB |= 0x20000;
						}
						else
						{
							m_iASB &= ~0x20000;
						}
					}
					else
					{
						base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					}
					break;

				// Label-remainder bits 0x4 and 0x20 map to ASB bits 0x1 and 0x4, so bData 0x24
				// sets both and 0x00 clears both.
				case 8:	// label remainder sensor
					if ((bData & 0x4) == 0x4)
					{
						m_iASB |= 0x1;
					}
					else
						m_iASB &= ~0x1;
					if ((bData & 0x20) == 0x20)
					{
						m_iASB |= 0x4;
					}
					else
						m_iASB &= ~0x4;
					break;

				default:
					// 基本処理
					base.ConvRealtimeStatusToASB(iFunctionType, iOptionCommand, bData);
					break;
			}
		}

		/// <summary>
		/// ASB情報を初期化します。
		/// </summary>
		protected override void InitializeASBInformation()
		{
			//----- 機能独自ステータス情報 -----
			try
			{
				// The base defaults are replaced by this model's bit positions, and 0x8000000,
				// 0x10000 and 0x20000 match the peeler mapping above; an IllegalParameterException
				// stops the remaining setters and is ignored.
				base.InitializeASBInformation();

				this.m_PrinterStateCapStruct.SetASB_Offline(0x8000000);		// オフライン
				this.m_PrinterStateCapStruct.SetASB_Cover(0x20000000);			 	// カバーオープン
				this.m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);		// 紙送りボタンオン
				this.m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);		// オンライン復帰待ち
				this.m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);		// 紙送りボタン
				this.m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);		// メカニカルエラー
				this.m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);		// オートカッターエラー
				this.m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);		// 回復不可能エラー
				this.m_PrinterStateCapStruct.SetASB_Automatically(0x400000);		// 自動復旧エラー
				this.m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200);			// 用紙ニアエンド
				this.m_PrinterStateCapStruct.SetASB_RecEnd(0x800);			// 用紙エンド
			}
			catch (IllegalParameterException) {}
			//-----------------
		}
	}
}
