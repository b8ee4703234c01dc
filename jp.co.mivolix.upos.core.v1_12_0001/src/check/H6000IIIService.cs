/*
 * Extends the base check scanner service with handling for paper being pulled out during an
 * operation. A state listener registered in DoDeviceEnabled sends each state event through
 * UpdateState, and an event of type 2 with state 5 goes to RecoverPullout. RecoverPullout raises
 * m_bPullout, bumps m_iPulloutCount, cancels prescanning and records scan error 205.
 * WaitCheckStateChange polls the check state every 50 ms and watches that flag and count, so a
 * pullout ends the wait early with error 205; both exception factories turn that into extended
 * error 201 while the check mode is 1. StartScanProcess and DirectIO_PreScan move the check state
 * forward before starting the scan control, and call ChangeUnknownMode when the scan control
 * fails.
 */
using System;
using System.Threading;

using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_12_0001;
using jp.co.mivolix.upos.core.v1_12_0001.check;
using jp.co.mivolix.upos.core.v1_14_0001m.check.image;
using jp.co.mivolix.upos.core.v1_14_0001m.check;
using jp.co.mivolix.upos.core.v1_14_0001m.check.scan;
using jp.co.mivolix.upos.core.v1_14_0001m.pntr.state;
using static jp.co.mivolix.upos.core.v1_12_0001.check.CheckScannerConst;
using UpdateState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.UpdateState;
using BaseConfirmState = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.BaseConfirmState;
using PrinterStateException = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateException;

namespace jp.co.mivolix.upos.core.v1_12_0001.check
{
/// <summary>
/// TM-H6000IIIデバイスのサービスクラス
/// </summary>
[ServiceObject(DeviceType.CheckScanner, "TM-H6000III", "MIVOLIX TM-H6000III Scanner", 1, 12)]
public class H6000IIIService : H6000IIService {

	//---------------- メンバ変数 ----------------
	// 引き抜き割り込み検知フラグ
	protected volatile bool m_bPullout;
	// 引き抜き割り込み検知回数
	private volatile int m_iPulloutCount;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public H6000IIIService() : base() {
		// サービス説明情報
		CommonProperties.ServiceObjectDescription = "TM-H6000III CheckScanner Service Driver,Copyright(c) IXVOMEX MIVOLIX CORPORATION 2003-2017";
		// デバイス説明情報
		CommonProperties.DeviceDescription = "MIVOLIX TM-H6000III Scanner";
		// デバイスの機種名
		CommonProperties.DeviceName = "TM-H6000III";

		m_objServiceHelper.m_iDevelopmentStart = 2006;
	}

	// <summary>
	/// デバイスの有効状態(DeviceEnabled) 設定時の処理を実行します。
	/// </summary>
	/// 
	/// <param name="bDeviceEnabled">DeviceEnabled 設定値</param>
	protected override void DoDeviceEnabled(bool bDeviceEnabled) {
		if (bDeviceEnabled) {
			// デバイスの使用開始可能時の処理
			if (!m_bStatusUpdateDone) {
				// Registration happens once per enable cycle, because m_bStatusUpdateDone is
				// cleared again on disable. If AddStateListener throws IllegalParameterException,
				// the next two lines are skipped and DeviceEnabled is not set here.
				try {
					((BaseConfirmState)m_objCheckState).AddStateListener(
							new UpdateState(UpdateState),
							97,
							1);
					DeviceEnabled = true;
					// Requests a status update for the listener just added, after DeviceEnabled is
					// already true.
					m_objCheckState.NotifyStatusUpdate(new UpdateState(UpdateState));
				} catch (jp.co.mivolix.uposcommon.IllegalParameterException) {
				}
			}

			string strUposVer = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

			// Runs only under the 1.13 version string and only before initialization: the four
			// setup steps run in this order, and the method returns right after them.
			if ((strUposVer == POS_CONTROL_1_13) && m_bInitialized == false) {
				// バージョンの拡張設定
				ExtendDeviceSetting();
				// デバイス機能の初期化
				InitializeDeviceFunction();
				// 統計情報の初期化
				InitializeStatistics();
				// スキャン制御クラスのインスタンス生成と初期化
				CreateAndInitializeScanningControl();
				return;
			}

		} else {
			// デバイスの使用停止可能時の処理
			m_bStatusUpdateDone = false;
			// The flag is cleared first so the next enable registers the listener again; a failed
			// removal is ignored.
			DeviceEnabled = false;
			try {
				m_objCheckState.RemoveStateListener(new UpdateState(UpdateState));
			} catch (jp.co.mivolix.uposcommon.IllegalParameterException) {
			}

			string strUposVer = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
			// The printer response listener is removed only when the version string is the 1.12
			// one.
			if (strUposVer == POS_CONTROL_1_12) {
				try {
					m_objPrinterResponse.RemovePrinterResponseListener(
													new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io.
													NotifyPrinterResponse(NotifyPrinterResponse));
				} catch (jp.co.mivolix.uposcommon.IllegalParameterException) {
				}
			}

			m_objProperties.SetPowerState((int)PowerState.Unknown);
		}
	}

	/// <summary>
	/// スキャンステーションのインスタンスを作成します。
	/// </summary>
	/// <returns>スキャンステーションのインスタンス</returns>
	protected override ScanStation CreateCheckStationInstance() {
		// Builds the station with fixed capabilities: one quality value of 200, and contrast 50
		// with manual contrast supported. The trim and contrast settings come from index 0 of
		// their arrays, which must already be filled when this runs.
		ScanStation objStation = new ScanStation();
		StationProperties objStationProp = objStation.GetStationProperties();

		objStation.SetStationType(0);
		objStation.SetScanStationFlag(1);
		objStation.SetStateFlag(1);

		objStationProp.SetCapAutoSize(true);
		objStationProp.SetCapColor(3);
		objStationProp.SetCapConcurrentMICR(false);
		objStationProp.SetCapImageFormat(14);
		objStationProp.SetCapValidationDevice(false);
		objStationProp.SetColor(1);
		objStationProp.SetConcurrentMICR(false);
		objStationProp.SetImageFormat(2);
		objStationProp.SetQuality(200);
		objStationProp.SetQualityList(new int[]{
											200
											});
		objStationProp.SetCapAutoContrast(false);
		objStationProp.SetCapContrast(true);
		objStationProp.SetContrast(50);

		objStation.SetStationProperties(objStationProp);
		objStation.SetTrimConfig(m_aobjTrimConfig[0]);
		objStation.SetContrastConfig(m_aobjContrastConfig[0]);

		return objStation;
	}

	/// <summary>
	/// 挿入終了通知を行います。
	/// </summary>
	protected override void DoEndInsertion() {
		// スキャンキャンセルを解除
		m_objScanControl.SetPreScanCancel(false);
		
		// The cancel flag is cleared first so a cancel left by RecoverPullout does not carry over
		// past the new insertion.
		base.DoEndInsertion();
	}

	/// <summary>
	/// スキャンプロセスを開始します。
	/// </summary>
	protected override void StartScanProcess() {
		// (1-6-3) デバイス記憶メモリの空き容量チェック
		int iStorageMode = m_objConfig.GetDeviceStorageMode();
		int iSupFunc = m_objConfig.GetSupportFunction();
		// Storage mode 1 outside health mode needs bit 4 of the supported functions. Without it
		// the scan is refused with Illegal and extended code 9010, before any state change.
		if ((!m_objServiceHelper.IsHealthMode())
			&& iStorageMode == 1)
		{
			if ((iSupFunc & 4) == 0) {
				throw new PosControlException(
						"There is not enough free space of the device storage memory.",
						ErrorCode.Illegal, 9010);
			}
		}

		// スキャン状態に切り替える
		try {
			// Failures to switch the check state are ignored, and the scan still proceeds.
			m_objCheckState.SetCheckSelect(1132);
		} catch(jp.co.mivolix.uposcommon.IllegalParameterException) {
		} catch(PrinterStateException) {
		}

		if (m_objServiceHelper.IsHealthMode()) {
			// Health mode forces storage mode 0, so the Scan branch below is always taken.
			iStorageMode = 0;
			//メンテモードのパラメータ設定
			ConfigureHealthScanningControl();
		}else{
			//2006用メンバの設定
			ConfigureConvertImage();
			//制御メンバへのパラメータ設定
			ConfigureScanningControl();
		}

		//戻り値初期化
		m_bScanning = true;
		// m_bScanning and m_iScanError are reset before scanning starts; RecoverPullout later sets
		// them to false and 205.
		m_iScanError = 0;
		m_iRetryCount = 0;

		// Example: mode 1 with supported functions 5 has bit 4 set and calls Store with the
		// configured index. Mode 0, or a mode other than 1 with bit 4 clear, calls Scan.
		try {
			//イメージデータ取得とストレージ記憶のモード指定により、コマンドを分ける
			if ((iStorageMode == 0)
				|| ((iSupFunc & 4) == 0))
			{
				m_objScanControl.Scan();
			} else {
				int iStorageIndex = m_objConfig.GetStorageIndex();
				m_objScanControl.Store(iStorageIndex);
			}
		} catch (ScanException objSE){
			// The device is put into unknown mode before the ScanException is converted.
			ChangeUnknownMode();
			throw CreateUPOSException(objSE);
		}
		return;
	}

	/// <summary>
	/// ダイレクトI/O PreScan実行の前処理を行います。
	/// </summary>
	/// <param name="aiData">ダイレクトI/Oの引数</param>
	/// <param name="objData">ダイレクトI/Oのデータ</param>
	protected override void DirectIO_PreScan(int[] aiData, Object objData) {
		// Prescan needs check state 1131 and a known slip side (not -1); otherwise it fails with
		// Illegal and extended code 1005.
		UpdateCurrentStation();
		CheckPrinterCondition();

		int iCheckState = m_objCheckState.GetCheckSelect();
		if ((iCheckState != 1131) || (m_iSlipSide == -1)) {
			throw new PosControlException(
							"Prescanning cannot be executed under the current condition.",
							ErrorCode.Illegal, 1005);
		}

		// プレキャンに切り替える
		try	{
			// A PrinterStateException from the switch to 1133 is reported with the same 1005
			// error; IllegalParameterException is ignored.
			m_objCheckState.SetCheckSelect(1133);
		} catch(PrinterStateException) {
			throw new PosControlException(
							"Prescanning cannot be executed under the current condition.",
							ErrorCode.Illegal, 1005);
		} catch (jp.co.mivolix.uposcommon.IllegalParameterException) {
		}

		// Slip side 2 selects prescan kind 2; any other allowed side selects kind 1.
		int iKind = 1;
		if (m_iSlipSide == 2) {
			iKind = 2;
		}

		try	{
			// The cancel flag is cleared right before PreScan so an earlier pullout does not
			// cancel this prescan.
			m_objScanControl.SetPreScanCancel(false);
			m_objScanControl.PreScan(iKind);
		} catch( ScanException objSE) {
			ChangeUnknownMode();
			throw CreateUPOSException(objSE);
		}

		int iState = 1131;
		try {
			// Waits up to 10000 ms for the state to return to 1131. Any PosControlException from
			// the wait, including the pullout error from CreateScanProcessException, is reported
			// as Failure with extended code 1007 after switching to unknown mode.
			this.WaitCheckStateChange(iState, 10000);
		} catch (PosControlException) {
			ChangeUnknownMode();
			throw new PosControlException(
							"Could not complete processing within the specified period.",
							ErrorCode.Failure, 1007);
		}
	}

	/// <summary>
	/// 指定された状態になるまで待ちます
	/// </summary>
	/// <param name="iState">指定する状態</param>
	/// <param name="iTimeout">待ち時間(-1：無制限)</param>
	protected override void WaitCheckStateChange(int iState, int iTimeout) {
		int iCheckSelect = 0;
		long lTimeOut;
		bool bStateChanged = false;
		bool bInfinite = false;
		Object objWait = new Object();
		// The count is captured at entry. RecoverPullout clears m_bPullout before returning, so a
		// pullout that finishes between two polls is still seen through the changed count.
		int iPulloutCount = m_iPulloutCount;

		// Deadline in milliseconds. With -1 the deadline is ignored, and only a state match, a
		// pullout or an exception from CheckPrinterCondition ends the loop.
		lTimeOut = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond + iTimeout;
		if (iTimeout == -1) {
			bInfinite = true;
		}
		// As a do-while loop, the state is checked at least once even with a timeout of 0; with
		// 10000 ms the loop runs at most about 200 rounds of 50 ms.
		do {
			iCheckSelect = m_objCheckState.GetCheckSelect();
			if (iCheckSelect == iState) {
				bStateChanged = true;
				break;
			}

			// 引き抜き割り込みを感知した場合
			if (m_bPullout || m_iPulloutCount != iPulloutCount) {
				break;
			}


			// プリンタの状態を確認
			CheckPrinterCondition();

			//指定時間待機
			try {
				 // Nothing pulses this local object, so the wait is a 50 ms pause between polls.
				 lock(objWait) {Monitor.Wait(objWait, 50);}
			}catch (ThreadInterruptedException) {}

		} while(DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond <= lTimeOut || bInfinite);

		// 引き抜き割り込みがあったのなら
		if (m_bPullout || m_iPulloutCount != iPulloutCount) {
			// A pullout takes priority over a state match seen in the same round; error 205
			// becomes extended 201 in check mode 1 through the override below.
			throw CreateScanProcessException(205);
		}

		if (!bStateChanged) {
			throw new PosControlException("Could not complete processing within the given amount of time.", ErrorCode.Timeout);
		}
	}

	/// <summary>
	/// ステータス更新イベント実行の前処理を行います
	/// </summary>
	/// <param name="stateEvent">状態通知イベントクラスのインスタンス</param>
	public override void UpdateState(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.StateEvent stateEvent) {
		//チェックマシン状態遷移 引き抜き中
		if (stateEvent.GetEventType() == 2) {
			// Only event type 2 with state 5 is kept from the base class and handled as a pullout;
			// every other event still reaches base.UpdateState.
			if (stateEvent.GetState() != 5) {
				base.UpdateState(stateEvent);
			} else {
				RecoverPullout();
			}
		} else {
			base.UpdateState(stateEvent);
		}
	}

	/// <summary>
	/// 内部例外から作成されるPosControlExceptionのインスタンスを作成します
	/// </summary>
	/// <param name="objSE">スキャン例外のオブジェクト</param>
	/// <returns>UPOS用に生成した内部例外のオブジェクト</returns>
	protected override PosControlException CreateUPOSException(ScanException objSE) {
		// Check mode 1 with scan error 205 is reported as extended error 201 with a no-paper
		// message; all other cases use the base conversion.
		if ((m_objCheckState.GetCheckMode() == 1) && (objSE.GetErrorCode() == 205)) {
			PosControlException objException = null;
			objException = new PosControlException(
									"Check paper is not inserted.",
									ErrorCode.Extended, 201);
			return objException;
		}
		return base.CreateUPOSException(objSE);
	}

	/// <summary>
	/// スキャンプロセスエラー時は、内部例外から作成されるPosControlExceptionのインスタンスを作成します
	/// </summary>
	/// <param name="iScanError">スキャンエラー情報</param>
	/// <returns>UPOS用に生成した内部例外のオブジェクト</returns>
	protected override PosControlException CreateScanProcessException(int iScanError) {
		// Same mapping as CreateUPOSException, keyed on the stored scan error number instead of a
		// ScanException.
		if ((m_objCheckState.GetCheckMode() == 1) && (iScanError == 205)) {
			PosControlException objException = null;
			objException = new PosControlException(
									"Check paper is not inserted.",
									ErrorCode.Extended, 201);
			return objException;
		}
		return base.CreateScanProcessException(iScanError);
	}

	/// <summary>
	/// 引き抜き割り込み処理を行います。
	/// </summary>
	protected virtual void RecoverPullout() {
		// The flag is set and the count bumped first so a concurrent WaitCheckStateChange stops
		// polling. The flag is cleared at the end, which leaves only the count changed.
		m_bPullout = true;
		m_iPulloutCount++;

		// Cancels prescanning; DoEndInsertion and DirectIO_PreScan clear this again.
		m_objScanControl.SetPreScanCancel(true);

		// 送信バッファにたまったデータがあったら無視
		lock (m_objScanning) {
			// Under the m_objScanning lock, the scan is marked stopped with error 205.
			m_bScanning = false;
			m_iScanError = 205;
		}

		//今回挿入を抜けていない場合は、EJECTに戻す。
		try {
			// A failed switch to eject mode is ignored so the flag is still cleared.
			ChangeEjectMode() ;
		} catch(PosControlException){
		}

		m_bPullout = false;
	}
}
}
