/*
 * Specializes the P60II initialization for the peeler model. It adds two function flags after the
 * base setup and re-reads only the auto power-off timing during the user-setting check. It also
 * extends the status-bit map with label-removal and peeler bits while setting the autocutter bit
 * to 0.
 */
using System;
using System.Threading;
using Microsoft.PointOfService;

using jp.co.mivolix.upos.P60II.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.P60II.pntr.init {
	/// <summary>
	/// 初期化用のクラスです。
	/// </summary>
	/// <since>1.9</since>
	public class P60IIPeeler_Initialization:P60II_Initialization {

		//==========================================================
		//コンストラクタ
		//==========================================================
		/// <summary>
		/// <para>P60IIPeeler_Initialization を作成します。</para>
		/// </summary>
		/// <since>1.9</since>
		public P60IIPeeler_Initialization() : base() {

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
		protected override void InitializeObject(int iPortType) {
			// Base setup must run first; the two flags OR-ed in below are then kept alongside
			// whatever the P60II base set or cleared for the port type.
			base.InitializeObject(iPortType);
			////オーバーライドして初期化
			m_iOtherFunction |= 0x100;
			m_iOtherFunction |= 0x200;
		}

		/// <summary>
		/// ユーザー設定確認をします。
		/// </summary>
		/// <since>1.9</since>
		protected override void CheckUserSetting() {
			// Unlike the P60II version, this override skips the paper-width query and only fetches
			// the auto power-off value, so m_iDeviceRecPaperSize keeps whatever the base
			// initialization or device information set.
			byte[] abyCommand = new byte[]{0x1D, 0x28, 
											0x45, 0x02, 
											0x00, 0x06, 0x00};
			//リアルタイム通信 オーターパワーオフタイミングの妥当性チェック
			if(m_iDeviceAutoPowerOff == int.MinValue)
			{
				// The request, wait and parse all stay under m_lockResponse, so an exchange
				// holding the same lock cannot replace m_abyResponseData in between.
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
					// Characters from index 6 on are parsed as a decimal number. For example, an
					// 8-byte reply yields two characters, and int.Parse throws if the trimmed text
					// is not numeric.
					string sData=new string(dummy,6, m_abyResponseData.Length-6);
					m_iDeviceAutoPowerOff =int.Parse(sData.Trim());
				}
			}
		}
		/// <summary>
		/// ASB情報を各プロパティに反映できるように初期化します。
		/// </summary>
		/// <exception cref="PosControlException">
		///  ASB情報を反映に失敗した場合に通知されます。
		/// </exception>
		/// <since>1.9</since>
		protected override void InitializeASBInformation() {
			try {
				base.InitializeASBInformation();
				// Same bit map as the P60II, except the autocutter bit is 0 and two bits are
				// added, label removal 0x01 and peeler 0x04; P60IIPeelerRollState reads these two
				// through GetASB_LabelRemoval and GetASB_LabelPeeler.
				m_PrinterStateCapStruct.SetASB_Offline(0x08000000);
				m_PrinterStateCapStruct.SetASB_Cover(0x20000000);
				m_PrinterStateCapStruct.SetASB_PaperFeed(0x40000000);
				m_PrinterStateCapStruct.SetASB_WaitOnline(0x10000);
				m_PrinterStateCapStruct.SetASB_FeedButton(0x20000);
				m_PrinterStateCapStruct.SetASB_Mechanical(0x40000);
				m_PrinterStateCapStruct.SetASB_Autocutter(0);
				m_PrinterStateCapStruct.SetASB_UnRecoverable(0x200000);
				m_PrinterStateCapStruct.SetASB_Automatically(0x400000);
				m_PrinterStateCapStruct.SetASB_RecNearEnd(0x200);
				m_PrinterStateCapStruct.SetASB_RecEnd(0x800);
				m_PrinterStateCapStruct.SetASB_LabelRemoval(0x01);
				m_PrinterStateCapStruct.SetASB_LabelPeeler(0x04);
			} catch (IllegalParameterException) {
				//処理は行わない
			}
		}
		
	}//P60IIPeeler_Initialization
}
