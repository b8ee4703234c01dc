/*
 * Extends the common printer state with battery parsing and power-off tracking.
 * AnalizeBatteryStatus turns a status reply into power-supply and battery states, picks one of two
 * conversion tables by m_iBatteryMode, and reports which of the two changed. AnalyzePowerState,
 * under a lock on this object, records whether the last power report was code 2002. While that
 * holds, ConfirmOfflineIndependentStation rejects operations with the same code, but only in
 * power-reporting mode 1.
 */
using opos.constants;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.P60II.pntr.cmd;

namespace jp.co.mivolix.upos.P60II.pntr.state
{
	/// <summary>
	/// Mivolix P60IIプリンタ用ステータスクラスです。
	/// </summary>
	/// <since>1.9</since>
	public class P60IIPrinterState : CommonPrinterState
	{
		//==========================================================
		//ポーリング用メンバ
		//==========================================================
		/// <summary>
		/// 電源オフ（オフライン）の応答を受信しているかどうかを表すフラグです。
		/// </summary>
		/// <since>1.9</since>
		protected volatile bool m_bPowerOFFResponse = false;
		
		/// <summary>
		/// デバイスの状態を解析し、プロパティに反映します。
		/// </summary>
		/// <param name="abyData">デバイスからのステータスレスポンスデータ</param>
		/// <exception cref="IllegalParameterException">
		/// デバイスからのステータスレスポンスデータが不正な場合に通知されます。
		/// </exception>
		protected override void AnalizeBatteryStatus(byte[] abyData)
		{
			// The reply must be at least 4 bytes and start with 0x37; byte 2 selects the
			// power-supply state, and byte 3 the battery level.
			if (abyData.Length < 4 || abyData[0] != 0x37)
			{
				throw new IllegalParameterException(
						1004, "abyData");
			}

			bool bPowerChange = false;
			bool bBatteryChange = false;
			int iPowerSupplyState = 0;
			int iBatteryState = 0;

			// 0x30 gives fixed states 1015 and 1021, and 0x31 gives 1016 with a converted battery
			// level. Any other value leaves both states at 0.
			switch (abyData[2])
			{
				case 0x30:
					iPowerSupplyState = 1015;
					iBatteryState = 1021;
					break;

				case 0x31:
					iPowerSupplyState = 1016;

					// Battery mode 1 uses the second table; mode 0 and any other value use the
					// first.
					switch (m_iBatteryMode)
					{
						case 0:
							iBatteryState = ConvertBatteryStatusForBatteryMode1(abyData[3]);
							break;

						case 1:
							iBatteryState = ConvertBatteryStatusForBatteryMode2(abyData[3]);
							break;

						default:
							iBatteryState = ConvertBatteryStatusForBatteryMode1(abyData[3]);
							break;
					}

					break;
			}

			// The change flags compare against the stored states before they are overwritten, so
			// NotifyBatteryState learns which of the two actually changed.
			if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyState)
			{
				bPowerChange = true;
			}

			if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryState)
			{
				bBatteryChange = true;
			}

			try
			{
				m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyState);
				m_PrinterStatePropStruct.SetBatteryState(iBatteryState);
			}
			catch (IllegalParameterException e) 
			{
				throw e;
			}

			NotifyBatteryState(bPowerChange, bBatteryChange, null);
		}

		/// <summary>
		/// バッテリーモードが1のときのバッテリー状態を変換します。
		/// </summary>
		/// <param name="byData">デバイスから受信したバッテリー状態データ</param>
		/// <returns>変換したバッテリー状態</returns>
		/// <since>1.9</since>
		protected virtual int ConvertBatteryStatusForBatteryMode1(byte byData)
        {
			int iBatteryState = 0;

			// Levels 0x34 to 0x36 map to 0, 0x32 and 0x33 to 1017, 0x31 to 1018, and 0x30 to 1019;
			// any other byte also gives 0.
			switch (byData)
			{
				case 0x36:	//0110
					iBatteryState = 0;
					break;
				case 0x35:	//0101
					iBatteryState = 0;
					break;
				case 0x34:	//0100
					iBatteryState = 0;
					break;
				case 0x33:	//0011
					iBatteryState = 1017;
					break;
				case 0x32:	//0010
					iBatteryState = 1017;
					break;
				case 0x31:	//0001
					iBatteryState = 1018;
					break;
				case 0x30:	//0000
					iBatteryState = 1019;
					break;
			}
			return iBatteryState;
        }

		/// <summary>
		/// バッテリーモードが2のときのバッテリー状態を変換します。
		/// </summary>
		/// <param name="byData">デバイスから受信したバッテリー状態データ</param>
		/// <returns>変換したバッテリー状態</returns>
		/// <since>1.9</since>
		protected virtual int ConvertBatteryStatusForBatteryMode2(byte byData)
        {
			int iBatteryState = 0;

			// Compared with the first table, this one reports lower states sooner: 0x32 already
			// gives 1018, and 0x31 gives 1019.
			switch (byData)
			{
				case 0x36:	//0110
					iBatteryState = 0;
					break;
				case 0x35:	//0101
					iBatteryState = 0;
					break;
				case 0x34:	//0100
					iBatteryState = 0;
					break;
				case 0x33:	//0011
					iBatteryState = 1017;
					break;
				case 0x32:	//0010
					iBatteryState = 1018;
					break;
				case 0x31:	//0001
					iBatteryState = 1019;
					break;
				case 0x30:	//0000
					iBatteryState = 1019;
					break;
			}
			return iBatteryState;
        }

		/// <summary>
		/// オフライン状態関係なしのステーションで
		/// プリンタの状態を確認します。
		/// </summary>
		/// <param name="iStation">確認対象のステーションを表す値</param>
		/// <exception cref="PrinterStateException">
		///  通知された ASB の解析結果を元に、処理失敗応答を
		///  通知する必要があると判断した場合に通知されます</exception>
		/// <since>1.9</since>
		protected override void ConfirmOfflineIndependentStation(int iStation)
		{
			//PowerReporting設定が「Standard Mode」の場合
			//Online時/Offline時チェック
			if(m_PrinterStateCapStruct.GetCapPowerReporting() == 1)
			{
				// The flag is set by AnalyzePowerState. This check runs before the base checks, so
				// a recorded power-off takes precedence over other station errors.
				if(m_bPowerOFFResponse)
				{
					throw new PrinterStateException(2002, 
						"The power supply of the device is off.");
				}
			}
			base.ConfirmOfflineIndependentStation(iStation);
		}

		/// <summary>
		/// ポーリング用応答の設定を行います。
		/// </summary>
		/// <param name="iPower">
		/// ポーリング用応答に設定するデータのエラーコード</param>
		/// <since>1.9</since>
		public override void AnalyzePowerState(int iPower)
		{
			lock(this)
			{
			//PowerReporting設定
			if(m_PrinterStateCapStruct.GetCapPowerReporting() == 
				1)
				{
					//自動ステータスによりOfflineを受信した時
					if(iPower == 2002)
					{
						// Only code 2002 sets the flag, and any other code clears it; in other
						// power-reporting modes the flag is left as it is, and the base then
						// handles the code.
						m_bPowerOFFResponse = true;
					}
					else {
						m_bPowerOFFResponse = false;
					}
				}
				base.AnalyzePowerState(iPower);
			}
		}
	}
}
