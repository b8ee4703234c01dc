/*
 * Drives initialization of a P60II printer over its port. InitializeObject fills in command byte
 * arrays and function flags per port type, and InitializeCommon then runs a fixed sequence: device
 * information, reset, partial status, function, setting and decision steps, and a full status
 * check. Several device exchanges share one pattern under m_lockResponse: SetWaitResponceMode,
 * OutputData, WaitResponse, then a length check of m_abyResponseData that resets the wait mode and
 * throws Timeout when the reply is missing or short. Values read here, such as
 * m_iDeviceRecPaperSize and m_iDeviceAutoPowerOff, decide which later queries and setting commands
 * are needed.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.PointOfService;

using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.P60II.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.P60II.pntr.init {
	/// <summary>
	/// 初期化用のクラスです。
	/// </summary>
	/// <since>1.9</since>
	public class P60II_Initialization : AbstractPrinterInitialization
	{
		/// <summary>
		/// デバイスの初期化が可能かどうか（true：初期化可能，false：既に初期化済み）
		/// </summary>
		protected bool m_bFirstInitialized = false;

		//==========================================================
		//コンストラクタ
		//==========================================================
		/// <summary>
		/// <para>P60II_Initialization を作成します。</para>
		/// </summary>
		/// <since>1.9</since>
		public P60II_Initialization()
		: base()
		{
		}
		
		/// <summary>
		/// クラスを初期化します。
		///	初期化では以下を行います。
		/// -OtherFunctionの設定
		/// -コマンドの設定
		/// -サポートする機能情報
		/// </summary>
		/// <param name="iPortType">ポートの種類</param>
		/// <since>1.9</since>
		protected override void InitializeObject(int iPortType)
		{
			// Flags are OR-ed into the inherited mask; 0x2000 and 0x4000 may be removed again
			// below for ports 1, 3 and 5, and by CheckPrinterFunction when offline command
			// execution is available.
			m_iOtherFunction |= 0x80000;
			m_iOtherFunction |= 0x200000;
			m_iOtherFunction |= 0x2000;
			m_iOtherFunction |= 0x4000;

			m_iOtherFunction |= 0x400000;
			m_iOtherFunction |= 0x2000000;
			// Zero marks the paper width as unknown; CheckUserSetting queries the device only
			// while it is still 0, and GetDeviceInformation may already set 5800 or 6000.
			m_iDeviceRecPaperSize = 0;

			m_abyASBCommand = new byte[]{ 0x1D, 0x61, 0xFF};
			m_abyGSISupportFunction = new byte[]{0x01, 0x03, 
												  0x20, 0x21};
			m_abyCustmizeValueCommand = new byte[]{0x1D, 0x28, 
													0x45, 0x02, 
													0x00, 0x06, 0x00};
			m_abyCustmizeValueSupportFunction =	new byte[]{0x0C};
			// Each entry of one byte selects the single-byte status request in GetRealtimeStatus,
			// while a two-byte entry would select the two-byte form; all four entries here use the
			// single-byte form.
			m_abyDLEEOTSupportFunction	= new byte[][]{new byte[]{0x01}, 
														new byte[]{0x02}, 
														new byte[]{0x03}, 
														new byte[]{0x04}};
			// Byte 6 is a placeholder that CheckMemorySwitch overwrites with each switch number
			// from m_abyMemSWSupportNo, here only switch 8.
			m_abyGetMemSWCommand		= new byte[]{0x1D, 0x28, 
													 0x45, 0x02, 
													 0x00, 0x04, 
													 0x00 };
			m_abyMemSWSupportNo 		= new byte[]{0x08};
			// The eighth entry of memory switch 8 starts at 0x31; CheckMemorySwitch later sets it
			// to 0x31 or 0x32 from the device's current value.
			m_abyMemorySwitch[7][7]			= 0x31;
			
			m_abyGetKeyCodeCommand = new byte[]{0x1D, 0x28, 
				0x4C, 0x04, 0x00, 0x30, 
				0x40, 0x4B, 0x43};

			// The offline response setting differs only in a few bytes by port type. Port 6 and
			// the default each get their own array, while ports 1, 3 and 5 share one and also lose
			// the 0x2000 and 0x4000 flags set above.
			switch (iPortType)
			{
				case 6:
				{
					m_abyOfflineResponseSetting	= new byte[]{0x1D, 0x28, 0x48, 0x03, 
																0x00, 0x31, 0x30, 0x00, 
																0x1D, 0x28, 0x4A, 0x02, 
																0x00, 0x01, 0x01, 
																0x1D, 0x28, 0x4A, 0x02, 
																0x00, 0x02, 0x01};
					}
					break;
				case 1:
				case 3:
				case 5:
				{
					m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 
																 0x00, 0x31, 0x30, 0x00, 
																 0x1D, 0x28, 0x4A, 0x02, 
																 0x00, 0x01, 0x00, 
																 0x1D, 0x28, 0x4A, 0x02, 
																 0x00, 0x02, 0x00};
					m_iOtherFunction &= ~0x2000;
					m_iOtherFunction &= ~0x4000;
					}
					break;
				default:
				{
					m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 
																 0x00, 0x31, 0x30, 0x02, 
																 0x1D, 0x28, 0x4A, 0x02, 
																 0x00, 0x01, 0x01, 
																 0x1D, 0x28, 0x4A, 0x02, 
																 0x00, 0x02, 0x01};
					}
					break;
			}
			m_bCheckMIVOLIXDevice = true;
		}

		/// <summary>
		/// 初期化処理を行います。
		/// </summary>
		/// <since>1.9</since>
		protected override void InitializeCommon()
		{
			//---PHの情報が設定されているかどうか確認---
			if ( m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct )
			{
				// Runs only when the port uses a PortHandlerInitStruct, the same condition under
				// which GetDeviceInformation reads device details.
				CheckPortHandlerInitialized();
			}

			// 情報取得
			GetDeviceInformation();

			// When the flag is still false after GetDeviceInformation, a realtime query is tried,
			// and any failure is swallowed so initialization continues.
			if (!m_bSuccessDeviceInformatino)
			{
				try 
				{
					GetRealtimeDeviceInformation() ;
				} 
				catch (Exception) 
				{
					// 何もしない
					// リアルタイム通信で取得できない場合でもエラーにしないための
					// catch なので何もしない
				}
			}

			// After the reset, a partial status check runs before the function and setting checks;
			// the full check at the end also reads the battery through the GetPrinterStatus
			// override below.
			ResetPrinter();
			GetPrinterStatus(false);
			try
			{
				CheckMIVOLIXDeviceForPCS();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			try
			{
				// Runs before the setting steps, because it may replace
				// m_abyOfflineResponseSetting and clear function flags that those steps then see.
				CheckPrinterFunction();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			try
			{
				CheckPrinterSetting();
			}
			catch(PosControlException e)
			{
				throw e;
			}
			
			try
			{
				UpdatePrinterSetting();
			}
			catch(PosControlException e)
			{
				throw e;
			}

			try
			{
				// Runs after UpdatePrinterSetting. Once it copies m_iAutoPowerOff into
				// m_iDeviceAutoPowerOff, CreateOtherUserSettingCommand no longer builds a
				// power-off command for that same value.
				DecidePrinterSetting();
			}
			catch(PosControlException e)
			{
				throw e;
			}
			try
			{
				GetPrinterStatus(true);
			}
			catch(PosControlException e)
			{
				throw e;
			}
		}

		/// <summary>
		/// メモリスイッチの設定を行います。
		/// </summary>
		/// <param name="iSetting">メモリスイッチの設定 (0 : OFF, 1 : ON)</param>
		/// <since>1.9</since>
		protected override void SetMemorySwitchSetting(int iSetting)
		{
			// Only stores the choice. CreateMemorySwitchCommand reads it to decide whether to
			// rewrite switch 8 and whether an empty command is an error.
			m_iDefaultMemSwitch = iSetting;
		}

		/// <summary>
		/// 詳細情報取得判定します。
		///  CheckDetailInformation を overrideして、ESDCS用のGet関数を追加する
		/// </summary>
		/// <param name="bFlag">  true - はい（ 詳細情報を取得する ）
		///  <para>   false - いいえ（ 詳細情報を取得しない )</para>
		/// </param>
		/// <since>1.9</since>	
		public override void CheckDetailInformation(bool bFlag)
		{
			// The base runs first. The supported-function list is then replaced rather than
			// appended, so calling with false restores the four-entry default from
			// InitializeObject.
			base.CheckDetailInformation(bFlag);

			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[]{0x01, 0x03, 
						0x20, 0x21,
						0x41, 0x42,
						0x43, 0x44,
						0x45};
			}
			else 
			{
				m_abyGSISupportFunction = new byte[]{0x01, 0x03, 
													0x20, 0x21};
			}
		}

		/// <summary>
		/// ユーザー設定確認をします。
		/// </summary>
		/// <exception cref="PosControlException">
		///  ユーザー設定確認に失敗した場合に通知されます。
		/// </exception>
		/// <since>1.9</since>
		protected override void CheckUserSetting()
		{
			// Both queries reuse one 7-byte request that differs only in byte 6. Each query runs
			// only while its value is still unset (paper size 0, power-off int.MinValue), so
			// values already obtained from device information are not requested again.
			byte[] abyCommand = new byte[]{0x1D, 0x28, 
											0x45, 0x02, 
											0x00, 0x06, 0x00};

			//リアルタイム通信 紙幅設定の妥当性チェック
			if(m_iDeviceRecPaperSize == 0)
			{
				lock(m_lockResponse)
				{
					abyCommand[6] = 0x03;
					SetWaitResponceMode(7);
					
					OutputData(abyCommand, true);
				
					WaitResponse(7, m_lTimeout);
					if (m_abyResponseData == null || m_abyResponseData.Length < 5)
					{
						ResetWaitResponceMode();
						throw new  PosControlException("Could not complete processing within the given amount of time.",
							ErrorCode.Timeout, 0);
					}

					// Byte 4 of the reply selects the width: 0x33 gives 6000, while 0x32 or any
					// other value gives 5800.
					switch(m_abyResponseData[4])
					{
						case 0x32:
							m_iDeviceRecPaperSize = 5800;
							break;
						case 0x33:
							m_iDeviceRecPaperSize = 6000;
							break;
						default:
							m_iDeviceRecPaperSize = 5800;
							break;
					}
				}
			}

			//リアルタイム通信 オーターパワーオフタイミングの妥当性チェック
			if(m_iDeviceAutoPowerOff == int.MinValue)
			{
				lock(m_lockResponse)
				{
					abyCommand[6] = 0x74;
					SetWaitResponceMode(7);
					
					OutputData(abyCommand, true);
				
					WaitResponse(7, m_lTimeout);
					if (m_abyResponseData == null || m_abyResponseData.Length < 8)
					{
						ResetWaitResponceMode();
						throw new  PosControlException("Could not complete processing within the given amount of time.",
							ErrorCode.Timeout, 0
							);
					}
					char[] dummy = new char[m_abyResponseData.Length];
					m_abyResponseData.CopyTo(dummy,0);
					// The power-off value is the text after index 6. For example, an 8-byte reply
					// leaves a two-character string, and non-numeric text makes int.Parse throw.
					string sData=new string(dummy,6, m_abyResponseData.Length-6);
					m_iDeviceAutoPowerOff =int.Parse(sData.Trim());
				}
			}
		}

		/// <summary>
		/// プリンタのメモリスイッチをチェックします。
		/// </summary>
		/// <exception cref="PosControlException">
		///  タイムアウトが起きた場合に通知されます。
		/// </exception>
		/// <since>1.9</since>
		protected override void CheckMemorySwitch()
		{
			// Skipped entirely when no read command is configured, and m_abyMemorySwitch[7][7]
			// then keeps the value set in InitializeObject.
			if (m_abyGetMemSWCommand != null && m_abyGetMemSWCommand.Length != 0)
			{
				int iTimeout = 7;

				lock (m_lockResponse)
				{
					int iIndex = 0;
					for (int iLoop = 0; iLoop < m_abyMemSWSupportNo.Length; iLoop++)
					{
						// Switch numbers are 1-based, so switch 8 maps to index 7 in both the
						// current and the target switch tables.
						iIndex = m_abyMemSWSupportNo[iLoop] - 1;
						// Only a switch whose first current entry is 0x32 is read from the device;
						// the others keep their stored values.
						if (m_abyCurrentMemorySwitch[iIndex][0] == 0x32)
						{
							m_abyGetMemSWCommand[6] = m_abyMemSWSupportNo[iLoop];
							try
							{
								SetWaitResponceMode(iTimeout);
								OutputData(m_abyGetMemSWCommand, true);
								WaitResponse(iTimeout, m_lTimeout);
							}
							catch (PosControlException e)
							{
								ResetWaitResponceMode();
								throw e;
							}
							// A valid reply is exactly 11 bytes; bytes 2 through 9 become the
							// eight entries of the switch.
							if (m_abyResponseData == null || m_abyResponseData.Length != 11)
							{
								throw new PosControlException(
									"Could not complete processing within the given amount of time." ,
									ErrorCode.Timeout,0 );
							}

							for (int iIndex2 = 0; iIndex2 < 8; iIndex2++)
							{
								m_abyCurrentMemorySwitch[iIndex][iIndex2] = m_abyResponseData[iIndex2+2];
							}

							// Only switches 1 and 8 are published as device information, each as a
							// UTF-8 string of its eight entries.
							if (iIndex == 0)
							{
								GetPHInfomation.SetDeviceInformation("TM.MemorySwitch.1", 
									System.Text.Encoding.UTF8.GetString(m_abyCurrentMemorySwitch[iIndex]), 
									1611071503, 
									m_objPortControl);
							}
							else if (iIndex == 7)
							{
								GetPHInfomation.SetDeviceInformation("TM.MemorySwitch.8", 
									System.Text.Encoding.UTF8.GetString(m_abyCurrentMemorySwitch[iIndex]), 
									1611071503, 
									m_objPortControl);
							}
						}
					}
				}
				
				// Runs even when no switch was read in the loop, using whatever the current table
				// already holds: a current 0x30 gives target 0x31, and anything else gives 0x32.
				if (m_abyCurrentMemorySwitch[7][7] == 0x30)
				{
					m_abyMemorySwitch[7][7] = 0x31;
				}
				else
				{
					m_abyMemorySwitch[7][7] = 0x32;
				}
			}
		}
		
		/// <summary>
		/// 機能設定をチェックします。
		/// </summary>
		/// <exception cref="PosControlException">
		///  タイムアウトが起きた場合に通知されます。
		/// </exception>
		/// <since>1.9</since>
		protected override void CheckPrinterFunction()
		{
			base.CheckPrinterFunction();

			// The flag can be set by AnalyzePrinterFunctionForCustmizeValue from custom value 12.
			// When it is true, an extended status command and two extended status bits are
			// installed.
			if (m_bOfflineCommandExecuteFunction)
			{
				m_abyExtASBCommand = new byte[]{0x1C, 0x28, 0x65, 0x02,
												   0x00, 0x33, 0xFF};
				try
				{
					m_PrinterStateCapStruct.SetExtASB_RecOffline(0x4000000);
					m_PrinterStateCapStruct.SetExtASB_OfflineExecute(0x10000000);
				}
				catch (IllegalParameterException)
				{
				}
				// Switches to the same offline response array used for ports 1, 3 and 5, and
				// clears 0x2000 and 0x4000 as for those ports.
				m_abyOfflineResponseSetting = new byte[]{0x1D, 0x28, 0x48, 0x03, 
																0x00, 0x31, 0x30, 0x00, 
																0x1D, 0x28, 0x4A, 0x02, 
																0x00, 0x01, 0x00, 
																0x1D, 0x28, 0x4A, 0x02, 
																0x00, 0x02, 0x00};
				m_iOtherFunction &= ~0x2000;
				m_iOtherFunction &= ~0x4000;
			}
			// Runs whether the flag is true or false, so the capability struct reflects its final
			// value.
			m_PrinterStateCapStruct.SetOfflineCommandExecuteFunction(m_bOfflineCommandExecuteFunction);
		}

		/// <summary>
		/// カスタムバリューの設定項目の情報を解析します。
		/// </summary>
		/// <param name="iFunctionType">設定項目</param>
		/// <param name="abyData">カスタムバリュー設定情報データ</param>
		/// <exception cref="PosControlException">
		/// デバイスアクセスに失敗した場合に通知されます。
		///  </exception>
		/// <since>1.9</since>
		protected override void AnalyzePrinterFunctionForCustmizeValue(int iFunctionType, byte[] abyData)
		{
			try
			{
				// Only item 12 is handled; any other item is ignored.
				switch(iFunctionType)
				{
					case 12:
						// On port type 6 the feature is forced off without reading the data or
						// publishing the value.
						if (m_iPortType == 6)
						{
							m_bOfflineCommandExecuteFunction = false;
							break;
						}
						// Byte 5 carries the setting. 0x31 turns offline execution on, 0x30 turns
						// it off, and any other value leaves the flag unchanged; the raw byte is
						// published in every case.
						byte byLibValue = abyData[5];
						if(abyData[5] == 0x31)
						{
							m_bOfflineCommandExecuteFunction = true;
						}
						else if(abyData[5] == 0x30)
						{
							m_bOfflineCommandExecuteFunction = false;
						}
						GetPHInfomation.SetDeviceInformation("TM.CustomValue.12",(int)byLibValue,1611071502,m_objPortControl);
					break;
				}
			}
			catch (Exception e) 
			{
				// Any exception is wrapped as Failure, including an IndexOutOfRangeException from
				// data shorter than 6 bytes.
				throw new PosControlException(
					"No response from the device." ,
					ErrorCode.Failure,0,
					e ); 
			}

		}

		/// <summary>
		/// リアルタイム通信でステータスを取得し、
		/// 取得できない場合、ステータス返送設定変更要求コマンドを
		/// 送信し、ステータス取得を行います。
		/// </summary>
		/// <param name="bFullCheck">
		/// <para>フルチェックの場合はtrueを設定する</para>
		/// <para>フルチェックでない場合はfalseを設定する</para></param>
		/// <since>1.9</since>
		protected override void GetPrinterStatus(bool bFullCheck)
		{
			base.GetPrinterStatus(bFullCheck);

			if (bFullCheck)
			{
				GetBatteryStatus(false);
			}
		}

		/// <summary>
		/// バッテリー状態を取得します。
		/// </summary>
		/// <param name="bRealtime">リアルタイム通信ならtrue。</param>
		/// <exception cref="PosControlException">
		///  タイムアウトが起きた場合に通知されます。
		/// </exception>
		/// <since>1.9</since>
		protected virtual void GetBatteryStatus(bool bRealtime) 
		{
			// Only the presence and length of the reply (at least 5 bytes) are checked here; this
			// method does not parse the reply.
			byte[] abyCommand = {0x10, 0x14, 0x07, 0x05};
			lock (m_lockResponse)
			{
				SetWaitResponceMode(12);
				// The two-argument OutputData is used for the initialization path, and the
				// four-argument form is used when called from GetRealtimeStatus.
				if (!bRealtime)
				{
					OutputData(abyCommand, true);
				}
				else 
				{
					OutputData(abyCommand, false, -1, false);
				}
				WaitResponse(12, m_lTimeout);
				if (m_abyResponseData == null || m_abyResponseData.Length < 5)
				{
					ResetWaitResponceMode();
					throw new  PosControlException(
						"Could not complete processing within the given amount of time.",
						ErrorCode.Timeout,0
						);
				}
			}
		}

		/// <summary>
		/// 送信用メモリスイッチ設定コマンドを作成します。
		/// </summary>
		/// <returns>送信用メモリスイッチ設定コマンド</returns>
		/// <since>1.9</since>
		protected override byte[] CreateMemorySwitchCommand()
		{
			//defalutメモリスイッチ ON＝>都度有効 reboot後、default OFF
			if (m_iDefaultMemSwitch == 1)
			{
				//都度メモリスイッチ設定よう8dip変更
				m_abyMemorySwitch[7] = new byte[]{
																	0x32,
																	0x32,
																	0x32,
																	0x31,
																	0x31,
																	0x31,
																	0x31,
																	0x31};
			}

			// When default-switch mode is 1, switch 8 has already been replaced with a fixed
			// pattern before the base builds the command. An empty result in that mode throws
			// Failure instead of sending nothing.
			byte[] tmpByte =  base.CreateMemorySwitchCommand();
			
			if (m_iDefaultMemSwitch == 1 && tmpByte.Length == 0)
			{
				//都度メモリスイッチ設定非対応
				throw new PosControlException("The setting is not supported.",
					ErrorCode.Failure,0);
			}

			return tmpByte;
		}
		
		/// <summary>
		/// その他のユーザー設定コマンドを作成します。
		/// </summary>
		/// <returns>その他のユーザー設定コマンド</returns>
		/// <since>1.9</since>
		protected override byte[] CreateOtherUserSettingCommand()
		{
			MemoryStream bResponseStream = new MemoryStream();
			byte[] abyHead = {0x1D, 0x28, 0x45, 0x00, 0x00, 0x05};
			byte[] abyBeepCmd = new byte[0];
			byte[] abySvalueCmd = new byte[0];

			// A command is built only when a power-off time was requested (not -1) and it differs
			// from the device's current value.
			if (m_iDeviceAutoPowerOff != m_iAutoPowerOff && m_iAutoPowerOff != -1)
			{
				abySvalueCmd = new byte[3];
				abySvalueCmd[0] = 0x74;
				// The value is written low byte first; for example, 300 becomes 0x2C, then 0x01.
				abySvalueCmd[1] = (byte) (m_iAutoPowerOff & 0xFF);
				abySvalueCmd[2] = (byte) (m_iAutoPowerOff >> 8 & 0xFF);
			}
			

			if (abyBeepCmd.Length != 0 || abySvalueCmd.Length != 0)
			{
				try
				{
					// Byte 3 holds the body length plus one. With only the power-off part it is 3
					// + 1 = 4, and the result is 6 + 3 = 9 bytes.
					abyHead[3] = (byte)(abyBeepCmd.Length + abySvalueCmd.Length + 1);
					bResponseStream.Write(abyHead, 0, abyHead.Length);
					bResponseStream.Write(abyBeepCmd, 0, abyBeepCmd.Length);
					bResponseStream.Write(abySvalueCmd, 0, abySvalueCmd.Length);
				}
				catch (IOException) {}
			}
			// An empty array is returned when nothing needs changing.
			return bResponseStream.ToArray();
		}

		/// <summary>
		///実デバイスを設定の切り替えを行います。
		/// </summary>
		/// <since>1.9</since>
		protected override void DecidePrinterSetting()
		{
			// -1 means no request, so the value read from the device is kept.
			if (m_iAutoPowerOff != -1)
			{
				m_iDeviceAutoPowerOff = m_iAutoPowerOff;
			}
		}
		
		/// <summary>
		/// ASB情報を各プロパティに反映できるように初期化します。
		/// </summary>
		/// <exception cref="PosControlException">
		///  ASB情報を反映に失敗した場合に通知されます。
		/// </exception>
		/// <since>1.9</since>
		protected override void InitializeASBInformation()
		{
			try {
				base.InitializeASBInformation();
				// An IllegalParameterException from any setter is swallowed, so the setters after
				// a rejected one are skipped.
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
				m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x80000);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x800);
			}
			catch (IllegalParameterException) {
				//処理は行わない
			}
		}

		/// <summary>
		/// リアルタイムのステータス通信を行います。
		/// </summary>
		/// <exception cref="PosControlException">権限がなくデバイスアクセスができない場合や
		/// 初期化時のデバイスアクセスができない場合に通知されます
		/// <para>メソッド実行中にデバイスアクセスに失敗した場合に通知されます</para></exception>
		/// <since>1.9</since>
		protected override void GetRealtimeStatus()
		{
			// Battery Check
			try
			{
				// Battery query failures are ignored so the status queries below still run.
				GetBatteryStatus(true);
			}
			catch (PosControlException)
			{
				// 何もしない
				// 通信に失敗しても、エラーにしないように処理を行うので何もしない
			}

			if (m_abyDLEEOTCommand != null && m_abyDLEEOTCommand.Length != 0)
			{
				// The three status words are cleared before the per-function replies are merged
				// into them.
				m_iASB = 0;
				m_iExtASB = 0;
				m_iInkASB = 0;

			
				int iWaitResponseMode = 8192;
				int iFunctionKind = 0;

				lock (m_lockResponse)
				{
					byte[] abyCommand = null;
					for (int iIndex = 0; iIndex < m_abyDLEEOTSupportFunction.Length; iIndex++)
					{
						// The entry length picks the request. One byte uses the single-byte
						// command with function kind 0. Two bytes use the two-byte command, with
						// the second byte written into position 3 and also passed as the function
						// kind. Any other length is skipped.
						if (m_abyDLEEOTSupportFunction[iIndex].Length == 1)
						{
							abyCommand = m_abyDLEEOTCommand;
							iFunctionKind = 0x00;
						}
						else if (m_abyDLEEOTSupportFunction[iIndex].Length == 2)
						{
							// The array is patched in place, so the bytes written here stay in
							// m_abyDLEEOT2BytesCommand after the call.
							abyCommand = m_abyDLEEOT2BytesCommand;
							abyCommand[3] = m_abyDLEEOTSupportFunction[iIndex][1];
							iFunctionKind = m_abyDLEEOTSupportFunction[iIndex][1];
						}
						else
						{
							continue;
						}
						abyCommand[2] = m_abyDLEEOTSupportFunction[iIndex][0];

						try
						{
							SetWaitResponceMode(7);
							OutputData(abyCommand, false, -1, false);
							// A null reply is reported as NoHardware with the power-off message;
							// only the first reply byte is passed on for conversion.
							WaitResponse(iWaitResponseMode, m_lTimeout);
							if (m_abyResponseData == null)
							{
								ResetWaitResponceMode();
								throw new PosControlException("The power supply of the device is off.",
									ErrorCode.NoHardware,5008);
							}
							ConvRealtimeStatusToASB(m_abyDLEEOTSupportFunction[iIndex][0], iFunctionKind, m_abyResponseData[0]);
						}
						catch (PosControlException e)
						{
							throw e;
						}
					}
				}
				
				// Slip function bits add fixed ASB bits: 0x01 adds 0x02, and 0x02 adds 0x08.
				if ((m_iSlipFunction & 0x01) != 0)
				{
					m_iASB |= 0x02;
				}
			 
				if ((m_iSlipFunction & 0x02) != 0)
				{
					m_iASB |= 0x08;
				}
				
			}
			// When no status command is configured, m_iASB and m_iInkASB are stored without being
			// cleared first.
			m_objDeviceInfo.SetASB(m_iASB);
			m_objDeviceInfo.SetInkASB(m_iInkASB);

			throw new PosControlException(
				"The device is offline.",
				ErrorCode.Offline,0
				);

		}//GetRealtimeStatus

		/// <summary>
		/// デバイスの情報を取得します。
		/// </summary>
		/// <since>1.9</since>
		protected override void GetDeviceInformation()
		{
			// UTF-16LEで終端文字を含んだ文字列を取得した場合に
			// 余分な文字数を取得しないように追加情報で終端文字を取得した場合の byte 数を
			// 取得日本語での 1文字は 2byte となるのでそれを格納する
			StringBuilder sb = new StringBuilder();
			// The byte count of one NUL in UTF-16LE (2) is subtracted from each received length so
			// the terminator is not decoded as a character; if the encoding lookup fails, 1 is
			// used.
			sb.Append('\0');
			string strTermEncoding = "UTF-16LE";
			int iLengthForNULL = 1;
			try
			{
				iLengthForNULL = Encoding.GetEncoding(strTermEncoding).GetBytes(sb.ToString()).Length;
			} 
			catch (Exception)
			{
				// 何もしない NULL文字が取得できないのは
				// UTF16の文字データではないデバイスであるということなので
				// 何もしない
			}

			// 追加情報を使うかどうか（PortHandlerを使っているかどうかで判断）
			if ( !(m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct) )
			{
				// Without a PortHandler no details are read, and the width is left at 0 so
				// CheckUserSetting will query it.
				m_iDeviceRecPaperSize = 0;
				return;
			}
			
			// ２回目の初期化ではデバイスから文字列の情報をとらないように（実際は取れない）
			// 内部で保持している文字列を使うようにする
			if (m_bFirstInitialized) 
			{
				// Once the manufacturer name has been read, later initializations keep the strings
				// already stored instead of asking the device again.
				return;
			}

			// 機能情報を使ってPrinterIDを取得する
			// 言語情報取得処理
			PortHandlerIOStruct objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.69",
													1074200587,
													m_objPortControl);
			try
			{
				// Any failure while decoding is ignored, and the language is then left unchanged.
				string strTmp = new String(Encoding.GetEncoding(strTermEncoding).GetString(objIO.GetRecvData()).ToCharArray(), 0, objIO.GetRecvByte()-iLengthForNULL);
				if (strTmp.Length >= 1)
				{
					AnalyzeLanguage(strTmp);
				}
			}
			catch (Exception)
			{
				// デバイスから取得できないパターンもあるので無視する
			}

			// ---------------------------------------------------------------------------
			//紙幅
			objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.112",
															1074200587,
															m_objPortControl);
			string strTmpWidth="";
			try 
			{
				strTmpWidth = new String(Encoding.GetEncoding(strTermEncoding).GetString(objIO.GetRecvData()).ToCharArray(), 0, objIO.GetRecvByte()-iLengthForNULL);
			}
			catch (Exception)
			{
				//デバイスから取得できないパターンもあるので無視する
			}

			if (strTmpWidth.Length>=1)
			{
				// A width code of '1' gives 5800, and any other first character gives 6000; an
				// empty or unreadable reply leaves the size unchanged.
				if(strTmpWidth[0]=='1')
				{
					m_iDeviceRecPaperSize = 5800;
				}
				else
				{
					m_iDeviceRecPaperSize = 6000;
				}
				
			}
			//紙幅 END-----------------------------------------------------------------

			// -----------------------------------------------------------------------
			// TypeID(Control Code Option)取得
			objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2",
														1074200586,
														m_objPortControl);

			int iLength = objIO.GetRecvByte();
			byte[] abyData = objIO.GetRecvData();

			// The type ID is accepted only as exactly four bytes, read as a little-endian int; on
			// big-endian hosts the bytes are reversed first.
			if( iLength == 4 )
			{
				byte[] byTmp = new byte[iLength];
				Array.Copy( abyData, 0, byTmp, 0, iLength );
				if ( !BitConverter.IsLittleEndian ) 
				{
					Array.Reverse(byTmp);
				}
				m_iTypeID = BitConverter.ToInt32( byTmp, 0 );
			}
			// TypeID(Control Code Option)取得

			// strManufacturerName  取得処理
			objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.66",
													1074200587,
													m_objPortControl);
			try 
			{
				string strTmp = Encoding.GetEncoding(strTermEncoding).GetString(objIO.GetRecvData(), 0, objIO.GetRecvByte()-iLengthForNULL);
				if (strTmp.Length >= 1)
				{
					// m_bFirstInitialized is set only after a non-empty manufacturer name is read,
					// so a failed read lets the next initialization try again.
					m_strManufacturerName  = strTmp;
					//strManufacturerName の値が取得できた場合のみ初期化済みへ変更
					m_bFirstInitialized = true;
				}
			}
			catch (Exception)
			{
				//デバイスから取得できないパターンもあるので無視する
			}

			//strSerialNo  取得
			objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.68",
													1074200587,
													m_objPortControl);
			try 
			{
				string strTmp = Encoding.GetEncoding(strTermEncoding).GetString(objIO.GetRecvData(), 0, objIO.GetRecvByte()-iLengthForNULL);
				if (strTmp.Length >= 1)
				{
					m_strSerialNo  = strTmp;
				}
			}
			catch (Exception)
			{
				//デバイスから取得できないパターンもあるので無視する
			}

			// Firmware version and device name are read here only when detailed information is not
			// requested.
			if (!m_bCheckDetailInfo)
			{
				//strFirmVersion  取得処理
				objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.65",
														1074200587,
														m_objPortControl);
				try 
				{
					string strTmp = Encoding.GetEncoding(strTermEncoding).GetString(objIO.GetRecvData(), 0, objIO.GetRecvByte()-iLengthForNULL);
					if (strTmp.Length >= 1)
					{
						m_strFirmVersion  = strTmp;
					}
				}
				catch (Exception)
				{
					//デバイスから取得できないパターンもあるので無視する
				}
			
				//strDeviceName  取得処理
				objIO = GetPHInfomation.GetDeviceInformation("TM.PrinterID.67",
														1074200587,
														m_objPortControl);
				try 
				{
					string strTmp = Encoding.GetEncoding(strTermEncoding).GetString(objIO.GetRecvData(), 0, objIO.GetRecvByte()-iLengthForNULL);
					if (strTmp.Length >= 1)
					{
						m_strDeviceName = strTmp;
					}
				}
				catch (Exception)
				{
					//デバイスから取得できないパターンもあるので無視する
				}
			}
		}//GetDeviceInformation
	}
}
