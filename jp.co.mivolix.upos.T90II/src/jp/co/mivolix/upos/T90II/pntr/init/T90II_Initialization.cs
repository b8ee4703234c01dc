/*
 * Configures initialization for one printer model. InitializeObject fills flags, command tables
 * and memory switch entries according to the port type, and InitializeCommon then runs the device
 * steps in a fixed order. The overrides query the paper width, check the device with a random
 * challenge, choose memory switch defaults and set status-bit masks. Each exchange with the
 * printer sets a wait mode, sends with OutputData, waits with WaitResponse, then reads the shared
 * m_abyResponseData, all while holding m_lockResponse. m_iDeviceRecPaperSize is set to 0 during
 * object setup, filled by CheckUserSetting, and can be replaced by DecidePrinterSetting.
 */
using System;
using System.Collections.Generic;
using OPOSConst = opos.constants.OPOSConst;

namespace jp.co.mivolix.upos.T90II.pntr.init
{
	/// <summary>
	/// T90II_Initialization は、T90II の共通初期化処理を担当します。
	/// 
	/// $Revision: 946 $
	/// </summary>
	/// <since>1.14.0000</since>
	public class T90II_Initialization : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.AbstractPrinterInitialization
	{
		#region フィールド

		/// <summary>
		/// <para>[内部メモ]
		/// プリンタ起動時に送信するコマンドの種類が格納されます。</para>
		/// <para lang="EN">
		/// Stores the type of command to send when printer starts up.</para>
		/// </summary>
		/// <since>1.14.0000</since>
		protected int m_iSetPowerReporting = -1;

		#endregion

		#region メソッド

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void SetMemorySwitchSetting(int iDefaultMemSwitch)
		{
			// Kept for CreateMemorySwitchCommand, where the value 1 loads a full set of default
			// switch entries.
			m_iDefaultMemSwitch = iDefaultMemSwitch;
		}

		/// <summary>
		/// <para lang="ja">
		/// コンストラクタです。</para>
		/// <para lang="EN">
		/// The constructor.</para>
		/// </summary>
		/// <since>1.14.0000</since>
		public T90II_Initialization()
		{
		}

		#region Initialize関連

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void InitializeObject(int iPortType)
		{
			#region 共通項目

			// OtherFunction
			// Mem.Permission
			m_iOtherFunction |= 0x80000;
			// TM-T88V_PaperCutter_Control
			m_iOtherFunction |= 0x100000;
			// TransactionPrint_Access
			m_iOtherFunction |= 0x200000;
			// NotPaper
			m_iOtherFunction |= 0x2000;
			// NotPaper
			m_iOtherFunction |= 0x4000;
			// DetailErrorReporting
			m_iOtherFunction |= 0x400000;

			// GetSupportedGSICommand に渡す値
			m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x45 };

			// GetKeyCodeCommand で返却するコマンド
			m_abyGetKeyCodeCommand = new byte[] { 0x1D, 0x28, 0x4C, 0x04, 0x00, 0x30, 0x40, 0x4B, 0x43 };

			// GetSupportedDLEEOTCommand で返却するコマンド
			m_abyDLEEOTSupportFunction = new byte[][]{
				new byte[]{0x01},
				new byte[]{0x02},
				new byte[]{0x03},
				new byte[]{0x04}
			};

			// GetMemorySwitchDataCommand で返却するコマンド
			m_abyGetMemSWCommand = new byte[] { 0x1D, 0x28, 0x45, 0x02, 0x00, 0x04, 0x00 };
			m_abyMemSWSupportNo = new byte[] { 0x01, 0x02, 0x05, 0x08 };
			// Single entries are set to the characters '1' (0x31) or '0' (0x30);
			// CreateMemorySwitchCommand replaces these rows whole when m_iDefaultMemSwitch is 1.
			m_abyMemorySwitch[0][7] = 0x31; // setInitSettingMemSW
			m_abyMemorySwitch[0x07][0] = 0x30; // setInitSettingMemSW

			// Port type 1 sets entry [0][5] to '1', and every other port type sets it to '0'.
			if (iPortType == 1)
			{
				m_abyMemorySwitch[0][5] = 0x31;
			}
			else
			{
				m_abyMemorySwitch[0][5] = 0x30;
			}
			// GetMemorySwitchDataCommand ここまで

			// CreateMemorySwitchCheckCommand 内で参照する、ベースとなるコマンド
			m_abySettingCommand = new byte[][]{
				new byte[]{0x1D, 0x50, 0xB4, 0xB4},
				new byte[]{0x1B, 0x63, 0x33, 0x00},
				new byte[]{0x1B, 0x63, 0x34, 0x00}
			};

			#endregion

			#region セットアップ情報から得られる構成(1): 用紙

			// 0 means the paper size is still unknown; CheckUserSetting asks the printer only when
			// it finds 0.
			m_iDeviceRecPaperSize = 0;

			#endregion

			#region セットアップ情報から得られる構成(2): ポート種別

			switch (iPortType)
			{
				// ポート種別 1, 3, 5 の場合
				case 1:
				// Ports 1, 3 and 5 share this branch. Its three commands differ from the default
				// branch only in their last byte, 0 here and 1 there, matching the Cancel and
				// Restart notes.
				case 3:
				case 5:
					m_abyOfflineResponseSetting = new byte[]
					{
						//<GS>(H<3><0> Custody selection of Offline Response
						0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x00,
						//<GS>(J<2><0> Status Enable Bit Setting(Cancel) - CoverOpen
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x00,
						//<GS>(J<2><0> Status Enable Bit Setting(Cancel) - PaperEmpty
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x00};
					// On these ports, the two NotPaper flags set above are cleared again; other
					// ports keep them.
					m_iOtherFunction &= ~0x2000;
					m_iOtherFunction &= ~0x4000;
					break;
				// それ以外のポートの場合
				default:
					m_abyOfflineResponseSetting = new byte[]
					{
						//<GS>(H<3><1> Custody selection of Offline Response
						0x1D, 0x28, 0x48, 0x03, 0x00, 0x31, 0x30, 0x01,
						//<GS>(J<2><1> Status Enable Bit Setting(Restart) - CoverOpen
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x01, 0x01,
						//<GS>(J<2><1> Status Enable Bit Setting(Restart) - PaperEmpty
						0x1D, 0x28, 0x4A, 0x02, 0x00, 0x02, 0x01};
					break;
			}
			#endregion

			// The field starts at -1 and becomes 1 once object setup has run.
			m_iSetPowerReporting = 1;
		}

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void InitializeCommon()
		{
			// The port handler check runs only when the port's init struct is a
			// PortHandlerInitStruct.
			if (m_objPortControl.GetPortInitStruct() is jp.co.mivolix.pos.comm.v4_0001.PortHandlerInitStruct)
			{
				CheckPortHandlerInitialized();
			}
			// The steps run in this order, and any exception stops the rest. Status is read first
			// without its flag and then with it, after the settings are decided.
			// CheckMIVOLIXDeviceForPCS runs before the function and setting checks, so a failed
			// device check ends initialization early.
			GetDeviceInformation();
			ResetPrinter();
			GetPrinterStatus(false);
			CheckMIVOLIXDeviceForPCS();
			CheckPrinterFunction();
			CheckPrinterSetting();
			UpdatePrinterSetting();
			DecidePrinterSetting();
			GetPrinterStatus(true);
		}

		/// <exclude/>
		/// <since>1.14.0000</since>
		public override void CheckDetailInformation(bool bFlag)
		{
			// The base runs first, then the GSI list is replaced: true gives eight function codes,
			// false gives the same four set during object setup.
			base.CheckDetailInformation(bFlag);
			if (bFlag)
			{
				m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x41, 0x42, 0x43, 0x44, 0x45 };
			}
			else
			{
				m_abyGSISupportFunction = new byte[] { 0x01, 0x02, 0x03, 0x45 };
			}
		}

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void AnalyzeLanguage(string strLanguage)
		{
			base.AnalyzeLanguage(strLanguage);
			// When m_iDeviceLanguageType is 2 after base processing, only the first setting
			// command changes, with its last two bytes going from 0xB4 to 0xCB.
			if (m_iDeviceLanguageType == 2)
			{
				m_abySettingCommand = new byte[][]{
				new byte[]{0x1D, 0x50, 0xCB, 0xCB},
				new byte[]{0x1B, 0x63, 0x33, 0x00},
				new byte[]{0x1B, 0x63, 0x34, 0x00}
				};
			}
		}
		#endregion

		#region プリンタ情報取得関連

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void AnalyzeFirmwareVersionByID()
		{
		}

		#region プリンタ設定

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override byte[] CreateMemorySwitchCommand()
		{
			//<<プリンタ初期化指定>>
			if (m_iDefaultMemSwitch == 1)
			{
				// With m_iDefaultMemSwitch at 1, the rows for switches 0, 1, 4 and 7 are replaced
				// whole, overwriting the single entries set during object setup; for example,
				// [0][7] goes from '1' to '0'.
				m_abyMemorySwitch[0] = new byte[] { 0x30, 0x30, 0x32, 0x30, 0x30, 0x30, 0x30, 0x30 };
				m_abyMemorySwitch[0x01] = new byte[] { 0x32, 0x32, 0x32, 0x32, 0x32, 0x32, 0x31, 0x31 };
				m_abyMemorySwitch[0x04] = new byte[] { 0x32, 0x32, 0x32, 0x32, 0x32, 0x30, 0x30, 0x30 };
				m_abyMemorySwitch[0x07] = new byte[] { 0x31, 0x32, 0x32, 0x30, 0x32, 0x30, 0x32, 0x32 };
			}

			byte[] command = base.CreateMemorySwitchCommand();
			// An empty command is an error only in this default mode; otherwise it is returned as
			// is.
			if (m_iDefaultMemSwitch == 1 && command.Length == 0)
			{
				throw new Microsoft.PointOfService.PosControlException("The setting is not supported.", Microsoft.PointOfService.ErrorCode.Failure, 0);
			}
			return command;
		}

		//<<プリンタ設定のチェック>>
		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void CheckUserSetting()
		{
			// The base CheckPrinterFunction runs first, before any paper query.
			base.CheckPrinterFunction();
			byte[/* 7 */] abyRequestData = new byte[]  //用紙幅取得 (GS ( E)
			{
				0x1D, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00
			};
			if (m_iDeviceRecPaperSize == 0)
			{
				// Holding m_lockResponse from sending through reading m_abyResponseData keeps
				// other code that takes the same lock from using the shared response in between.
				lock (m_lockResponse)
				{
					abyRequestData[6] = 3; // PaperSize
					try
					{
						// The wait mode is set before sending so the reply can be caught; on a
						// PosControlException the mode is reset and the exception is rethrown.
						SetWaitResponceMode(0x07);
						OutputData(abyRequestData, true);
						WaitResponse(0x07, m_lTimeout);
					}
					catch (Microsoft.PointOfService.PosControlException e)
					{
						ResetWaitResponceMode();
						throw e;
					}
					// Byte 4 is read next, so a reply shorter than 5 bytes is a failure.
					if (m_abyResponseData == null ||
						m_abyResponseData.Length < 5)
					{
						throw new Microsoft.PointOfService.PosControlException("PrinterUserSetting Send", Microsoft.PointOfService.ErrorCode.Failure, 0);
					}
					// '2' maps to PAPER_58MM, '3' to 6000, and '6' or any other character to
					// PAPER_80MM.
					switch (m_abyResponseData[4])
					{
						case 0x32:  // 「2」
							m_iDeviceRecPaperSize = PAPER_58MM;
							break;
						case 0x33:  // 「3」
							m_iDeviceRecPaperSize = 6000;
							break;
						case 0x36:  // 「6」
							m_iDeviceRecPaperSize = PAPER_80MM;
							break;
						default:
							m_iDeviceRecPaperSize = PAPER_80MM;
							break;
					}
				}
			}
		}
		#endregion
		#endregion

		#region ベリファイアビリティ関連

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void CheckMIVOLIXDevice()
		{
			base.CheckMIVOLIXDevice();
			jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.Verifiability objVerifiability = new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.Verifiability();
			// The seed is the current ticks divided by 10000, that is milliseconds, so calls
			// within the same millisecond get the same pattern.
			int iPattern = (new Random((int)(DateTime.Now.Ticks / 10000L))).Next();

			//ベリファイアビリティ検査コマンドの絞込みのため、実行前にパターン番号の3バイト目を落とす
			iPattern &= 0x7F7F;
			// After both masks, iPattern lies in 0..0x7F, so wIntHighByte computes to 0; for
			// example, 0x1234ABCD becomes 0x2B4D and then 0x4D.
			iPattern &= 0xFF;
			int wIntHighByte = iPattern >> 8;
			byte[] abyExec = objVerifiability.GetVerifiabilityCommand(0x31, iPattern, wIntHighByte);

			lock (m_lockResponse)
			{
				try
				{
					SetWaitResponceMode(10);
					OutputData(abyExec, true);
					WaitResponse(10, m_lTimeout);
				}
				catch (Microsoft.PointOfService.PosControlException e)
				{
					ResetWaitResponceMode();
					throw e;
				}

				// The reply needs at least 20 bytes because characters 3 through 18 are read
				// below.
				if (m_abyResponseData == null || m_abyResponseData.Length < 20)
				{
					throw new Microsoft.PointOfService.PosControlException("The port name is illegal, or couldn't be connected to the device.",
												Microsoft.PointOfService.ErrorCode.Illegal, 1001);
				}

				// Each byte is widened to a char, and 16 characters from index 3 are checked by
				// CheckPattern against the same iPattern. A mismatch raises the same error as a
				// short reply.
				char[] wCharResponseData = new char[m_abyResponseData.Length];
				m_abyResponseData.CopyTo(wCharResponseData, 0);
				string wStrResponseData = new string(wCharResponseData, 3, 16);
				if (!objVerifiability.CheckPattern(1, iPattern, wStrResponseData))
				{
					throw new Microsoft.PointOfService.PosControlException("The port name is illegal, or couldn't be connected to the device.",
										Microsoft.PointOfService.ErrorCode.Illegal, 1001);
				}
			}
		}

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void CheckMIVOLIXDeviceForPCS()
		{
			// The whole check is skipped when m_bCheckMIVOLIXDevice is false.
			if (m_bCheckMIVOLIXDevice == false)
			{
				return;
			}
			int iResult = 0;
			byte[] abyFactoryResult = null;

			// プロパティ値の取得
			jp.co.mivolix.pos.comm.v4_0001.PortHandlerIOStruct objGetStruct = jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.GetDeviceInformation("", 0x40040002, m_objPortControl);
			int len = objGetStruct.GetRecvByte();
			byte[] bArray = objGetStruct.GetRecvData();
			// Only a 4-byte reply becomes iResult; reversing the bytes on big-endian machines
			// makes BitConverter read them as little-endian. Any other length leaves 0, which
			// falls to the default case and skips the check.
			if (len == 4)
			{
				byte[] iArray = new byte[len];
				Array.Copy(bArray, 0, iArray, 0, len);
				if (!BitConverter.IsLittleEndian)
				{
					Array.Reverse(iArray);
				}
				iResult = BitConverter.ToInt32(iArray, 0);
			}

			switch (iResult)
			{
				// A result of 1 fails at once without running the device check.
				case 1:	// ベリファイアビリティ未実施
					throw new Microsoft.PointOfService.PosControlException("The port name is illegal, or couldn't be connected to the device.",
												Microsoft.PointOfService.ErrorCode.Illegal, 1001);

				// For 2 or 3, the device check runs and the finally block reports 0x00 on success
				// or 0x01 on failure back through the port before any exception leaves.
				case 2: //実機接続成功
				case 3: //復帰不可能エラー
					try
					{
						CheckMIVOLIXDevice();
						abyFactoryResult = new byte[] { 0x00, 0x00, 0x00, 0x00 };
					}
					catch (Microsoft.PointOfService.PosControlException e)
					{
						abyFactoryResult = new byte[] { 0x01, 0x00, 0x00, 0x00 };
						throw e;
					}
					finally
					{
						jp.co.mivolix.uposcommon.core.v1_14_0001.util.GetPHInfomation.SetDeviceInformation("", abyFactoryResult, 0x60040002, m_objPortControl);
					}
					break;

				default:
					break;
			}
		}
		#endregion

		#region その他初期化関係メソッド

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void UpdateFactorySetting()
		{
		}

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void DecidePrinterSetting()
		{
			//#用紙情報
			//プリンタから取得情報が正常であれば、用紙情報を取得情報で更新します。
			if (m_iReceiptPaperSize != -1)
			{
				// A paper size of -1 keeps the value from CheckUserSetting; any other value
				// replaces it.
				m_iDeviceRecPaperSize = m_iReceiptPaperSize;
			}
		}

		/// <exclude/>
		/// <since>1.14.0000</since>
		protected override void InitializeASBInformation()
		{
			//ASBのコマンドが特殊なので、ここで変更する。
			try
			{
				// The base values are set first and these masks then override them. An
				// IllegalParameterException from any call is swallowed, keeping the masks already
				// set before it.
				base.InitializeASBInformation();
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000); //ASB_OFFLINE_CAP
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000); //ASB_COVER_OPEN_CAP
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0x80000); //ASB_CUTTER_JAM_CAP
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);

				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200); //ASB_RECEIPT_NEAR_END_CAP
				m_PrinterStateCapStruct.SetASB_RecEnd(0x800); //ASB_RECEIPT_END_CAP
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
		}
		#endregion
		#endregion
	}
}
