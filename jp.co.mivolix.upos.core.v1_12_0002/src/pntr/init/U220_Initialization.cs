/*
 * Extends the U210 defaults with memory-switch, receipt-width, power-reporting and device-identity
 * handling. InitializeCommon fixes the startup order: port info, device info, reset, status,
 * identity check, function check, setting check, update, decide, then status again. Each device
 * query runs under m_lockResponse in the same sequence: set a wait mode, send the command, wait,
 * then read m_abyResponseData. m_iSetPowerReporting is shared state. InitializeObject sets it to
 * 1, AnalyzePrinterFunction drops it to -1 when the device reply already matches, and
 * UpdateFactorySetting sends the power commands only while it is not -1 and clears it afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_12_0002;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using GetPHInfomation = jp.co.mivolix.uposcommon.core.v1_12_0002.util.GetPHInfomation;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public abstract class U220_Initialization : U210_Initialization
	{
		//変数
		protected bool m_bKanjiTwoWaysPrint = false;
		/// <summary>
		/// -1 means no power-reporting change is pending. Otherwise 1 or 0 selects the last byte of
		/// the setting command that UpdateFactorySetting sends.
		/// </summary>
		protected int	m_iSetPowerReporting = -1;

		public U220_Initialization() : base()
		{

		}

		/// <summary>
		/// Stores the language, then writes group 1, position 5 of the switches: '1' for katakana,
		/// '0' for Japanese and '2' for every other type. DecidePrinterSetting reads this same
		/// position back with the same mapping.
		/// </summary>
		public override void SetLanguageType(int iLanguageType)
		{
			m_iLanguageType = iLanguageType;
			
			//メモリスイッチ5-6:言語選択セットを行う
			switch (m_iLanguageType)
			{
				case PSCR_LANG.LANG_KATAKANA  :
					m_abyMemorySwitch[1][5] = (byte)'1';
					break;
				case PSCR_LANG.LANG_JAPANESE  :
					m_abyMemorySwitch[1][5] = (byte)'0';
					break;
				default	      :
					m_abyMemorySwitch[1][5] = (byte)'2';
					break;
			}
		}

		/// <summary>
		/// ID 12 is answered from the kanji two-way flag as a boxed bool, and all other IDs go to
		/// the base class.
		/// </summary>
		public override object GetDeviceSetting(int iID)
		{
			object objRet = null;

			switch(iID)
			{
				case 12 :
					objRet = m_bKanjiTwoWaysPrint;
					break;
				default :
					objRet = base.GetDeviceSetting(iID);
					break;
			}
			return(objRet);
		}

		public override void SetDeviceSetting(int iID, object objSetting)
		{
			switch(iID)
			{
				// The cast throws InvalidCastException unless objSetting is a boxed bool, and in
				// that case neither the flag nor the switches change.
				case 12 : 
					m_bKanjiTwoWaysPrint = (bool)objSetting;

					//メモリスイッチ8-7:漢字モードの設定
					//メモリスイッチ8-6:両方向印字設定(0:禁止  1:許可)
					if (m_bKanjiTwoWaysPrint)
					{
						m_abyMemorySwitch[7][6] = (byte)'1';
					}
					else
					{
						m_abyMemorySwitch[7][6] = (byte)'0';					
					}
					// Position 5 of group 7 is set to '0' whichever way the flag goes, and only
					// position 6 follows the flag.
					m_abyMemorySwitch[7][5] = (byte)'0';
					break;
				default :
					base.SetDeviceSetting(iID, objSetting);
					break;
			}
		}

		protected override void InitializeObject(int iPortType)
		{
			// The base runs first, so the assignments below overwrite or add to what U210 set.
			base.InitializeObject(iPortType);

			// その他機能
			// オートCUTCUT機能有り
			m_iOtherFunction |= PSCR_OTHER_FUNCTION.PSCR_OF_AUTO_CUTTER;

			// 幅ステータス設定
			m_iDeviceRecPaperSize = 0;

			// ユーザーメモリスイッチ取得コマンド
			m_abyGetMemSWCommand = new byte[] { 0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00 };

			// メモリスイッチ対応番号
			m_abyMemSWSupportNo = new byte[] { 0x02,0x08 };


			// メモリスイッチの切り替え
			// USBモードは8-1を休止モードに使用する。
			// ON：まもるシンを使用して休止対応
			// OFF：まもるシンを使用しない
			// また、8-3はKanjiTwoWaysPrintのデフォルト値格納用に使用

			m_abyMemorySwitch[7][0] = (byte)'0';
			m_abyMemorySwitch[7][1] = (byte)'0';
			// The switch table is changed here, before any device query, so the values read from
			// the device later are compared against these defaults.
			m_abyMemorySwitch[7][3] = (byte)'2';

			// 休止切替コマンドの休止移行時間　= 0　で休止対応する場合
			m_iSetPowerReporting = 1;

		}

		protected override void InitializeCommon()
		{
			m_objPortControl.GetPortInitStruct();
			GetDeviceInformation();
			ResetPrinter();
			// Status is read once before the checks, with false, and once more, with true, after
			// the settings are decided.
			GetPrinterStatus(false);
			CheckMIVOLIXDeviceForPCS();
			CheckPrinterFunction();
			CheckPrinterSetting();
			UpdatePrinterSetting();
			DecidePrinterSetting();
			GetPrinterStatus(true);
		}

		protected override void SetMemorySwitchSetting(int iSetting)
		{
			// Unlike U210, the caller's value is kept. A value of 1 makes
			// CreateMemorySwitchCommand rebuild groups 1 and 7 before the command is built.
			m_iDefaultMemSwitch = iSetting;
		}

		public override void CheckDetailInformation(bool bFlag)
		{
			// The base result is replaced. Compared with U210, the flagged list drops 0x41, and
			// both lists add 0x70 and 0x71.
			base.CheckDetailInformation(bFlag);
			if(bFlag)
			{
				// ASB対応の場合、ASBモードが使用可能なので、常に使用するように設定している
				m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03,
														0x42, 0x43, 0x44, 
														0x45,
														0x70, 0x71 }; 
			}
			else
			{
				m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03,
														0x45,
														0x70, 0x71 }; 
			}
		}

		protected override void CheckMIVOLIXDevice()
		{
			// The base check runs first, then a function-info query whose reply goes to
			// AnalyzePrinterFunction. After that comes a challenge check, but only when the
			// firmware version is at least 3.061.
			base.CheckMIVOLIXDevice();

			byte[] abyStatusCommand = new byte[0x03] { 0x1D, 0x49, 0x41 };

			int iFunctionType = PSCR_PRNTR_FUNC_RES_TYPE.PRNTR_FUNC_RES_DEVICE_FUNCTION_INFO;

			lock(m_lockResponse)
			{
				try
				{
					SetWaitResponceMode(WAIT_DATA_TYPE.DATA_FUNC_MODEL);
					OutputData(abyStatusCommand, true);
					WaitResponse(WAIT_DATA_TYPE.DATA_FUNC_MODEL, m_lTimeout);
				}
				catch (PosControlException e)
				{
					// The wait mode is reset before rethrowing so that it is not left set after a
					// failed send or wait.
					ResetWaitResponceMode();
					throw e;
				}
			
				if((m_abyResponseData == null) || (m_abyResponseData.Length < 1)) 
					throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout, 0);

				AnalyzePrinterFunction(iFunctionType, m_abyResponseData);
			}

			Tokenizer tkFirmWareVerKey = new Tokenizer(m_strFirmVersion, " ");
			// Only the first space-separated token is parsed, using the invariant culture, so
			// "3.07 xyz" gives 3.07 on any locale. A non-numeric token makes float.Parse throw
			// FormatException.
			float firmWareVerVal= float.Parse( tkFirmWareVerKey.NextToken().Trim(), CultureInfo.InvariantCulture );

			if( firmWareVerVal >= 3.061)
			{
				//Firm value of 3.061 or greater
				Verifiability objVerifiability = new Verifiability();
				DateTime now  = System.DateTime.Now;
				// Seeded with the clock in milliseconds (Ticks/10000). The (int) cast keeps only
				// the low 32 bits of that count.
				Random   rand = new Random(((int)(now.Ticks/10000L))); // Initialization
				// The masks keep iRand1 within 0..0x7F. For example, rand 0x1234ABCD & 0x7f7f
				// gives 0x2B4D, and & 0xff then gives 0x4D.
				int  iRand1=  (rand.Next()  &  0x7f7f);
				iRand1 = iRand1 & 0xff;
				int iRand2 = iRand1 >> 8;

				//this is RTC's open command 1D 49 31.
				byte[] abyVerifiabilityCommand= objVerifiability.GetVerifiabilityCommand((byte)'1', iRand1,iRand2);

				lock (m_lockResponse)
				{
					try
					{
						SetWaitResponceMode(WAIT_DATA_TYPE.DATA_VERIFIABILITY);
						OutputData(abyVerifiabilityCommand, true);
						WaitResponse(WAIT_DATA_TYPE.DATA_VERIFIABILITY, m_lTimeout);
					}
					catch (PosControlException e)
					{
						ResetWaitResponceMode();
						throw e;
					}

					// A reply shorter than 20 bytes is reported as an illegal device, not as a
					// timeout. This matters because the answer is sliced from index 3 for 16
					// characters.
					if((m_abyResponseData == null) || (m_abyResponseData.Length < 20)) 
						throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 0x03e9);
				
					char[] acharReceiveData = new char[m_abyResponseData.Length];

					// Each reply byte becomes one char, so the slice below can be built as a
					// string.
					m_abyResponseData.CopyTo(acharReceiveData, 0);
					
					//start with third data..because 0x1D,0x49,0x31,0x08 are sent before the actually data used in the calculation.	
					string strAnswer = new string(acharReceiveData, 3, 16);

					// A pattern mismatch raises the same Illegal error as a short reply, so both
					// cases stop initialization the same way.
					if(!objVerifiability.CheckPattern((int) VerifiabilityPattern.ePattern1, iRand1, strAnswer))
					{
						throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 0x03e9);
					}
				}
				
			}
		}

		protected override void CheckMIVOLIXDeviceForPCS()
		{
			if(!m_bCheckMIVOLIXDevice) return;

			int					iStatus = 0;
			byte[]				abyStatus = null;

			// 初期化時は装置の識別を行う。
			PortHandlerIOStruct objStruct = GetPHInfomation.GetDeviceInformation("",0x40040002, m_objPortControl);

			// Only a 4-byte reply is decoded as a status, and any other length leaves iStatus at
			// 0.
			int iBuffSize = objStruct.GetRecvByte();
			byte[] abyValue = objStruct.GetRecvData();
			if (iBuffSize == 4)
			{
				byte[] abyTempValue = new byte[iBuffSize];
				System.Array.Copy(abyValue, 0, abyTempValue, 0, iBuffSize);

				//Convert the array as necessary depending on the system's endian
				if (!BitConverter.IsLittleEndian)
					Array.Reverse(abyTempValue);

				// The value is read as little-endian, with a reversal on big-endian hosts, so
				// {1,0,0,0} gives 1 on either kind of host.
				iStatus = BitConverter.ToInt32(abyTempValue, 0);
			}
			// States other than the three listed fall through without any identity check or status
			// write-back.
			switch(iStatus)
			{
				case (int)STATUS_PCS.DEVICE_STATE_NOT_EXISTENCE :
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",ErrorCode.Illegal,0x3E9);
				case (int)STATUS_PCS.DEVICE_STATE_FIRST_INITIALIZE :
				case (int)STATUS_PCS.DEVICE_STATE_RECONNECT :
					try
					{
						CheckMIVOLIXDevice();
						abyStatus = new byte[4]{0,0,0,0};
					}
					catch (PosControlException e)
					{
						abyStatus = new byte[4]{1,0,0,0};
						throw e;
					}
					finally
					{
						// The result is written back on both paths, all zeros on success and a
						// first byte of 1 when the check threw, before the exception leaves this
						// method.
						GetPHInfomation.SetDeviceInformation("",abyStatus,0x60040002,m_objPortControl);
					}
					break;
			}	
		}

		protected override void CheckUserSetting()
		{
			byte[] abyData = new byte[0x07] {0x1D,0x28,0x45,0x02,0x00,0x06,0x03};

			// The device is queried only while the width is still the 0 that InitializeObject set.
			// DecidePrinterSetting replaces that 0 with any requested width other than -1.
			if(m_iDeviceRecPaperSize == 0)
			{
				lock (m_lockResponse)
				{
					try
					{
						SetWaitResponceMode(WAIT_DATA_TYPE.DATA_USER_SETTING);
						OutputData(abyData, true);
						WaitResponse(WAIT_DATA_TYPE.DATA_USER_SETTING, m_lTimeout);
					}
					catch (PosControlException e)
					{
						ResetWaitResponceMode();
						throw e;
					}

					// 受信データ数のチェック
					if((m_abyResponseData == null) || (m_abyResponseData.Length < 5)) 
						throw new PosControlException("PrinterUserMemory Receive", ErrorCode.Failure, 0x0);

					// Byte 4 of the reply selects the width: 0x32 gives 5800, 0x34 gives 7000 and
					// 0x35 gives 7600. Any other value falls back to 7600.
					switch (m_abyResponseData[4])
					{
						case 0x32:
							m_iDeviceRecPaperSize = 5800;
							break;
						case 0x34:
							m_iDeviceRecPaperSize = 7000;
							break;
						case 0x35:
							m_iDeviceRecPaperSize = 7600;
							break;
						default :	//ありえない
							m_iDeviceRecPaperSize = 7600;
							break;
					}
				}
			}
		}

		protected override void UpdateFactorySetting()
		{

			// The method returns at once when no change is pending, either because
			// InitializeObject never set one or because AnalyzePrinterFunction cancelled it.
			if(m_iSetPowerReporting == -1)
				return;

			byte[] bytePowerReportingCancel = new byte[9] {0x1C, 0x7C, 0x7F, 0x00, 0x01, 0xFE, 0x80, 0x00, 0x00};
			// Byte 3 of both framed messages carries the device ID, and the cast keeps only its
			// low byte.
			bytePowerReportingCancel[3] = (byte)m_iDeviceID;
			byte[] bytesPowerReportingSetting = new byte[11] {0x1D, 0x28, 0x43, 0x06, 0x00, 0x00, 0x01, 0x80, 0x23, 0x34, 0x42};
			byte[] bytePowerReportingSendMsg = new byte[9] {0x1C, 0x7C, 0x7F, 0x00, 0x02, 0xFD, 0x01, 0x00, 0x00};
			bytePowerReportingSendMsg[3] = (byte)m_iDeviceID;

			// 休止対応しない場合は、休止制御の移行時間の設定を0秒に設定
			if (m_iSetPowerReporting == 0)
			{
				// Mode 0 sets the last byte to 0x40 in place of 0x42, and every other byte of the
				// command stays the same.
				bytesPowerReportingSetting[bytesPowerReportingSetting.Length -1] = 0x40;
			}

			lock (m_lockResponse)
			{
				// The three commands are joined into one buffer and sent with a single OutputData
				// call while the lock is held.
				MemoryStream osOutput = new MemoryStream();
				try
				{
					osOutput.Write(bytePowerReportingCancel, 0, bytePowerReportingCancel.Length);
					osOutput.Write(bytesPowerReportingSetting, 0, bytesPowerReportingSetting.Length);
					osOutput.Write(bytePowerReportingSendMsg, 0, bytePowerReportingSendMsg.Length);
				}
				catch(IOException)
				{
				}

				m_lOfflineTime = 0;
				// The flag is set before sending. NotifyPowerResponse clears it and pulses
				// m_lockResponse when a ';' '1' reply arrives.
				m_bWaitingOnline = true;

				OutputData(osOutput.ToArray(), true);
				WaitDeviceReset();
			}
				
			// The mode is cleared afterwards, so the commands go out at most once until
			// InitializeObject sets it again.
			m_iSetPowerReporting = -1;
		}

		protected override byte[] CreateMemorySwitchCommand()
		{
			if (m_iDefaultMemSwitch == 1) //default data : 1=(European country  2=(other country
			{
				// 漢字印字(ON,OFF)がずれるため、訂正(ON）
				m_abyMemorySwitch[1] = new byte[] {(byte)'2',(byte)'2',(byte)'2',(byte)'2',(byte)'2',(byte)'0',(byte)'2',(byte)'2'};
							
				// In mode 1, group 1 is replaced outright, and the group 7 pattern depends on
				// position 7 of the current switch state.
				if(m_abyCurrentMemorySwitch[7][7] == (byte)'1')		//漢字時,
				{
					m_abyMemorySwitch[7] = new byte[] {(byte)'0',(byte)'0',(byte)'0',(byte)'0',(byte)'2',(byte)'0',(byte)'0',(byte)'1'};
					// 漢字印字(ON,OFF)がずれるため、訂正とメモリスイッチ0-3：漢字時１バイトコードの印字設定スイッチ処理
				}
				else
				{
					m_abyMemorySwitch[7] = new byte[] {(byte)'0',(byte)'0',(byte)'0',(byte)'0',(byte)'2',(byte)'2',(byte)'2',(byte)'2'};
					// 漢字印字(ON,OFF)がずれるため、訂正
				}
			}
			byte[] abyMemorySwitch = base.CreateMemorySwitchCommand();
			if(m_iDefaultMemSwitch == 1)
			{
				// Only in mode 1 does an empty command raise an error. In other modes an empty
				// array is passed back as it is.
				if(abyMemorySwitch.Length == 0)
					throw new PosControlException("The setting is not supported.", ErrorCode.Failure, 0);
			}
			return abyMemorySwitch;
		}

		protected override byte[] CreateOtherUserSettingCommand()
		{
			MemoryStream osOutput = new MemoryStream();
			// An empty array means there is nothing to send. This covers a width equal to the
			// device's, a width of -1, or a width outside the three cases below. For example,
			// device 5800 with request 7600 sets byte 7 to 0x05 and returns the 9-byte command.
			if((m_iDeviceRecPaperSize == m_iReceiptPaperSize) || m_iReceiptPaperSize == -1)
			{
				return osOutput.ToArray();
			}

			byte[] abyData = new byte[0x09] { 0x1D, 0x28, 0x45, 0x04, 0x00, 0x05, 0x03, 0x00, 0x00 };
			switch (m_iReceiptPaperSize)
			{
				case 5800:
					abyData[7] = 0x02;
					break;
				case 7000:
					abyData[7] = 0x04;
					break;
				case 7600:
					abyData[7] = 0x05;
					break;
				default:
					return osOutput.ToArray();
			}

			try
			{
				osOutput.Write(abyData, 0, abyData.Length);
			}
			catch(IOException)
			{
			}

			return osOutput.ToArray();
		}

		protected override void DecidePrinterSetting()
		{
			if(m_iReceiptPaperSize != -1)
			{
				// After this assignment the two widths match, so any later CheckUserSetting skips
				// its query and CreateOtherUserSettingCommand returns an empty array.
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}

			// 漢字モードの場合、メモリスイッチより漢字の設定を取得するように処理追加
			// メモリスイッチ8-7:(1:漢字モード  0:コードモード)
			if((m_iDeviceLanguageType == PSCR_LANG.LANG_KATAKANA) || (m_iDeviceLanguageType == PSCR_LANG.LANG_JAPANESE))
			{
				// Applies only when the device type is already katakana or Japanese. '1' selects
				// katakana, '0' selects Japanese, and any other value leaves the type unchanged.
				if(m_abyCurrentMemorySwitch[1][5] == (byte)'1')
				{
					m_iDeviceLanguageType = PSCR_LANG.LANG_KATAKANA;
				}
				else if(m_abyCurrentMemorySwitch[1][5] == (byte)'0')
				{
					m_iDeviceLanguageType = PSCR_LANG.LANG_JAPANESE;
				}

				//メモリスイッチ8-6:両方向印字設定(0:禁止  1:許可)
				if(m_abyCurrentMemorySwitch[7][6] == (byte)'1')
				{
					m_bKanjiTwoWaysPrint = true;
				}
				else
				{
					m_bKanjiTwoWaysPrint = false;
				}
			}
		}

		protected override void InitializeASBInformation()
		{
			try
			{
				base.InitializeASBInformation();
				// The cover mask is added after the base, which is U210. The wait-online mask is
				// then set to 0 after U210 registered 0x00010000.
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);

				m_PrinterStateCapStruct.SetASB_WaitOnline(0x00000000);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
				// 既に判定しているので、ここでの例外は、
				// ありえません
			}
		}

	    protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try 
			{
				switch(iFunctionType)
				{
					case PSCR_PRNTR_FUNC_RES_TYPE.PRNTR_FUNC_RES_POWER_REPORT_MODE :
						// A '1' at index 1 cancels a pending mode 1, and any other value cancels a
						// pending mode 0. As a result, UpdateFactorySetting sends only when the
						// reply differs from the request.
						if(abyData[1] == (byte)'1')	// 休止対応設定
						{
							if(m_iSetPowerReporting == 1)
								m_iSetPowerReporting = -1;
						}
						else // 休止対応設定キャンセル
						{
							if(m_iSetPowerReporting == 0)
								m_iSetPowerReporting = -1;
						}
						break;
					default :
						base.AnalyzePrinterFunction(iFunctionType, abyData);
						break;				
				}
			}
			catch(PosControlException e)
			{
				// 下位メソッドから、返されるPosControlExceptionを
				// JavaPOSを規定された例外にする
				throw e;
			}
			catch(Exception e)
			{
				// Any other exception is wrapped as a Failure PosControlException, for example an
				// IndexOutOfRangeException from a reply shorter than 2 bytes.
				throw new PosControlException("No response from the device.", ErrorCode.Failure, 0, e);
			}
		}


		protected override int CheckPrinterFuncResType(int iFunctionType)
		{
			int iFuncResType = -1;
			switch(iFunctionType)
			{
				case PSCR_PRNTR_FUNC_RES_TYPE.PRNTR_FUNC_RES_POWER_REPORT_MODE :
					// The power-report query is requested only while a change is pending, and
					// otherwise -1 is returned.
					if(m_iSetPowerReporting != -1)
					{
						iFuncResType = WAIT_DATA_TYPE.DATA_FUNC_MODEL;
					}
					break;
				default			      :
					iFuncResType = base.CheckPrinterFuncResType(iFunctionType);
					break; 
			}
			return(iFuncResType);
		}

		protected override void NotifyPowerResponse(byte[] abyData)
		{
			if ((m_iPortType == PrinterConst.MYPCPRINTERM_SERIAL) || (m_iPortType == PrinterConst.MYPCPRINTERM_DIRECTIO)
				|| (m_iPortType == PrinterConst.MYPCPRINTERM_USBDIRECT) || (m_iPortType == PrinterConst.MYPCPRINTERM_NET)
				)
			{
				// On the four listed port types, only a 3-byte reply of ';' '1' ends the online
				// wait. Other replies are ignored.
				if ((abyData[0] == (byte)';') && (abyData[1] == (byte)'1') && (abyData.Length == 3))
				{
					lock (m_lockResponse)
					{
						m_bWaitingOnline = false;
						System.Threading.Monitor.Pulse(m_lockResponse);
					}
				}
			}
		}

		protected override int  DecodeData(Byte[] abyData)
		{

			int iResponseCode = base.DecodeData(abyData);
			// After the base has decoded the data, 3-byte replies starting with ';' on USB-direct
			// or network ports are passed to NotifyPowerResponse. The base response code is
			// returned unchanged.
			if ((m_iPortType == PrinterConst.MYPCPRINTERM_USBDIRECT) || (m_iPortType == PrinterConst.MYPCPRINTERM_NET))
			{
				if (abyData != null)
				{
					if ((abyData.Length == 3) && (abyData[0] == (byte)';'))
					{
						NotifyPowerResponse(abyData);
					}
				}
			}
			return iResponseCode;
		}
	}
}
