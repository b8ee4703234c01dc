// Copied from jp.co.mivolix.upos.core.v1_12_0002/src/pntr/CommonPrinterService.ClassNames.cs: core v1_11_0002's pieces of the printer service lack these members; the class-name, instance and entry methods before them stand in its .ClassNames piece.
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Microsoft.PointOfService;
using Opos.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;
using Service.jp.co.mivolix.upos;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.state;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd;
using jp.co.mivolix.pos.comm.v3_0001;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr
{
	/// <summary>
	/// POS for .NET POSPrinter サービス共通クラス
	/// </summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
	{
		/// <summary>
		/// 記憶（ビットマップ設定）データの取得メソッド
		/// </summary>
		/// <returns>byte配列:記憶（ビットマップ設定）データ</returns>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual byte[] GetDownloadImageData() {
		    // The result is an empty array when no station has bitmap settings.
		    MemoryStream objStream =new MemoryStream();
		
			// Index i is a station index and also selects that station's command setter, which
			// must exist for every station that has bitmap settings.
			for( int i = 0; i < m_aobjSetBitmap.Length; i++ ) {
		    	if (m_aobjSetBitmap[i] != null) {
					// The select command is fetched once per station but written again before each
					// image. Example: two eligible slots on one station give select, image 1,
					// select, image 2.
					byte[] abtData = m_aobjCommandSetter[i].GetCommandSelectSettingSheet( i );
					int iType = 0;
					// 各印刷グループ最大登録数分繰り返し
					for(int k = 1; k <= 20; k++) {
				       	// A failing slot is skipped, so the remaining slots of registration
				       	// numbers 1 to 20 are still written.
				       	try {
							iType = m_aobjSetBitmap[i].GetImageCommandType( k );
							// Only these three image command types are written. Every other type
							// is left out of the download.
							switch( iType ) {
							case 257:
							case 289:
							case 290:
								// MemoryStreamへ記憶設定書き込み
								objStream.Write( abtData, 0, abtData.Length );
								// MemoryStreamへビットイメージ登録を書き込む
								byte[] abtSetData = m_aobjSetBitmap[i].GetSettingCommand( k );
								objStream.Write( abtSetData, 0, abtSetData.Length );
								break;
							default:
								break;
							}
						} catch(Exception) {
						}
				   	}
	        	}
		    }
		    return objStream.ToArray();
		}

		/// <summary>
		/// エラー発生回数カウントメソッド
		/// </summary>
		/// <param name="iState">エラー（警告）状態</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetErrorCount( int iState ) {
			// エラー発生フラグを取得
			int iErrState = m_objDeviceSetting.GetErrorState();
			// States not listed here are ignored and leave the error state as it is.
			switch( iState ) {
			case 5004:
				// カバー開け
				if ( m_objProperties.GetCoverOpen() ) {
					return;
				}
				// 重複しない場合はカウント
				if ( (iErrState & 1) == 0 ) {
					m_objServiceHelper.CountData( 2006, 1 );
					m_objDeviceSetting.SetErrorState( 1 );
				}
				break;
			case 5002:
				// レシート用紙切れ
				// 重複しない場合はカウント
				if ( (iErrState & 2) == 0 ) {
					m_objServiceHelper.CountData( 2009, 1 );
					m_objDeviceSetting.SetErrorState( 2 );
				}
				break;
			case 5003:
				// With the cover open this state is never counted here. When an offline command is
				// running and neither receipt nor slip is offline, the method returns without
				// setting m_bClearError, so that report is neither counted nor deferred.
				if ( m_objProperties.GetCoverOpen() ) {
					// カバー開きの場合は、カウントしない（ジャーナル切れと伝票切れの併発対応）
					if ( m_bOfflineCommandExecute ) {
						PrinterStatePropStructForOfflineCommand lpObjState = (PrinterStatePropStructForOfflineCommand)m_objConfirmState.GetPrinterPropStruct();
						bool fRecOffline = lpObjState.GetRecOffline();
						bool fSlpOffline = lpObjState.GetSlpOffline();
						if ( fRecOffline == true || fSlpOffline == true ) {
							// オフライン中（ｶﾊﾞｰ開+ｵｰﾌﾗｲﾝ）の場合はｵﾌﾗｲﾝ解除の時にｶｳﾝﾄできるようにﾌﾗｸﾞを立てておく
							m_bClearError = true;
						}
						return;
					} else {
						// カバ開+プリンタ空欄の場合はオフライン解除の時にカウントできるようにフラグを立てておく
						m_bClearError = true;
						return;
					}
				}
				// 重複しない場合はカウント
				if ( (iErrState & 4) == 0 ) {
					m_objServiceHelper.CountData( 2003, 1 );
					m_objDeviceSetting.SetErrorState( 4 );
				}
				break;
			case 5001:
				// ジャーナル用紙切れ
				// 重複しない場合はカウント
				if ( (iErrState & 8) == 0 ) {
					m_objServiceHelper.CountData( 2010, 1 );
					m_objDeviceSetting.SetErrorState( 8 );
				}
				break;
			case 0:
				// エラー状態解除
				if ( iErrState != 0 ) {
					m_objDeviceSetting.SetErrorState( 0 );
				}
			break;
			}
		}

		/// <summary>
		/// パネルスイッチ設定メソッド
		/// </summary>
		/// <param name="iData">パネルスイッチ</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetPanelSwitch( int iData ) {
			// Only 0 and 1 are accepted: 0 sends false to the command setter and 1 sends true.
			if ( (iData != 0) && (iData != 1) ) {
				throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			bool fFlag = true;
			byte[] abtCommand = null;

			if ( iData == 0 ) {
				fFlag = false;
			}
			// The command always comes from the receipt command setter but is sent to the current
			// station. An empty command is reported as an illegal parameter.
			abtCommand = m_aobjCommandSetter[0].GetCommandPanelSwitch( fFlag );
			if ( abtCommand.Length != 0 ) {
				SendOutputCommand( m_objPrinterSetting.GetStation(), abtCommand, true, true );
			} else {
				throw new PosControlException( "The 1st parameter is illegal.", ErrorCode.Illegal );
			}
		}

		/// <summary>
		/// Slipステーション設定メソッド
		/// </summary>
		/// <param name="iData">Slipステーション</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetSlipStation(int iData) {
			// 付箋紙対応機種機能ビット
			if ( ( ( m_objPrinterInit.GetSlipFunction() ) & 2 ) != 2 ) {
				throw new PosControlException( "Function is not supported.", ErrorCode.Illegal, 1003 );
			}

			// 1stパラメータ判定
			if ( (iData != 0) && (iData != 1)  ) {
				throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 1004 );
			}

			// ページモード中判定
			if ( m_aobjPageMode[1] != null && m_aobjPageMode[1].IsPageMode() ) {
				throw new PosControlException( "Under pagemode printing.", ErrorCode.Illegal, 1005 );
			}

			// 排紙位置の判定
			if ( m_objProperties.GetSlpPrintSide() != 0 ) {
				throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 1005 );
			}

			// Parameter 0 selects slip index 1 and parameter 1 selects index 3.
			int iTemp = 1;
			if ( iData == 1 ) {
				iTemp = 3;
			}
			// ローテート印刷中判定
			if ( m_aobjRotatePrint[1] != null && m_aobjRotatePrint[1].GetStartSetting().GetSlipSelection() != iTemp ) {
				throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 1005 );
			}
			// トランザクション印刷中判定
			if ( m_aobjTransactionPrint[1] != null && m_aobjTransactionPrint[1].GetStartSetting().GetSlipSelection() != iTemp ) {
				throw new PosControlException( "The printer state is illegal.", ErrorCode.Illegal, 1005 );
			}

			// 状態監視向けインスタンスの切り替え
			m_iCurrentSlipIndex	= iTemp;
			// m_iCurrentSlipIndex already holds the new value. An exception from any of these
			// calls is ignored, and the calls after it are skipped.
			try {
				m_objConfirmState.SelectSlipInstance( m_iCurrentSlipIndex );
				m_objPrinterSetting.SetSlipSelection( m_iCurrentSlipIndex );
				m_objProperties.SetSlipSelection( m_iCurrentSlipIndex );
			} catch( Exception ) {
			}
		}

		/// <summary>
		/// Code128 コードタイプ 設定メソッド
		/// </summary>
		/// <param name="iData">Code128 コードタイプ</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetCode128Type(int iData) {
			if ( iData != 0 && iData != 1 && iData != 2 ) {
				throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 1004 );
			}
			try {
				// Code128 (barcode type 110) must be supported on the current station. Otherwise
				// the failure is reported as unsupported function 1003 and the stored type is left
				// unchanged.
				CheckBarCodeType( m_objPrinterSetting.GetStation(), 110 );
			} catch(PosControlException e) {
				throw new PosControlException( "Function is not supported.", ErrorCode.Illegal, 1003, e );
			}
			m_iCode128Type = iData;
		}

		/// <summary>
		/// 2次元シンボル文字データバイナリ変換モード設定メソッド
		/// </summary>
		/// <param name="iData">2次元シンボル文字データバイナリ変換モード</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetBinaryConversionType( int iData ) {
			// Only 0, 1 or 2 is stored. Unlike SetCode128Type, no station support check is made.
			if ( iData != 0 && iData != 1 && iData != 2 ) {
				throw new PosControlException( "The 2nd parameter is illegal.", ErrorCode.Illegal, 1004 );
			}
			m_iBinaryConversion = iData;
		}

		/// <summary>
		/// ConfirmState取得メソッド
		/// </summary>
		/// <returns>ConfirmState</returns>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public virtual BaseConfirmState GetConfirmState() {
			return m_objConfirmState;
		}

		/// <summary>
		/// ConfirmState取得メソッド
		/// </summary>
		/// <returns>ConfirmState</returns>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public virtual BaseConfirmState GetConfirmStateCommon() {
			return m_objConfirmState;
		}

		/// <summary>
		/// プリンタ設定クラスの取得　
		/// </summary>
		/// <createdate>201/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public virtual BasePrinterSetting GetPrinterSetting() {
			return m_objDeviceSetting;
		}

		/// <summary>
		/// キャラクター、フォント情報設定メソッド
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetCharcterFontInfo( int iStationIndex ) {
			// Indexes other than 0, 1 and 2 are ignored.
			switch( iStationIndex ) {
				case 2:
					SetJrnCharcterFontInfo();
					break;
				case 0:
					SetRecCharcterFontInfo();
					break;
				case 1:
					SetSlpCharcterFontInfo();
					break;
			}
		}

		/// <summary>
		/// プリンタ設定情報設定メソッド
		/// </summary>
		/// <param name="iStationIndex">ステーションインデックス</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void SetPrinterSetting( int iStationIndex ) {
			m_objPrinterSetting.SetStationSettingObject( iStationIndex, m_aobjStationSetting[ iStationIndex ] );
		}

		/// <summary>
		/// ビットイメージ情報の印刷命令情報インスタンスの削除
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void DeleteImageCommandStruct() {
			// Each SetImageCommandInfo applies to the station selected just before it, so the
			// index must be set first. Only receipt and slip are cleared.
			if( m_objImageCommandControl != null ) {
				m_objImageCommandControl.SetStationIndex( 0 );
				m_objImageCommandControl.SetImageCommandInfo( null );
				m_objImageCommandControl.SetStationIndex( 1 );
				m_objImageCommandControl.SetImageCommandInfo( null );
			}
			m_objImageCommandControl = null;
		}

		/// <summary>
		/// バーコード情報の初期化
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void InitializeBarCodeSetting() {
			SetBarCodeList();
		}

		/// <summary>
		/// 統計情報インスタンスの生成
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void InitializeStatistics() {
			// This needs the port and its init struct, so CreateCommInstance must have run first.
			// m_iClaimErrorCount is reset even when statistics are off, so errors counted before
			// then are dropped.
			if( m_bXmlSupportStats ) {
				m_objServiceHelper.SetCapability( m_bXmlSupportStats, m_bXmlSupportStats );
				m_objServiceHelper.CreateDataStruct( m_strXmlStatisticsClass, m_strXmlStatisticsClassAssem, m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(), m_objPortInitStruct.GetPortType(), m_strPhysicalDeviceName );
				m_objServiceHelper.CreateStatisticsInstance( m_objPort );
				m_objServiceHelper.CountData( 1012, m_iClaimErrorCount );
			}
			m_iClaimErrorCount = 0;
		}

		/// <summary>
		/// 統計情報インスタンスの削除
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void DeleteStatistics() {
			// The data is saved before the instance is deleted.
			m_objServiceHelper.SaveStatisticsData( true );
			m_objServiceHelper.DeleteStatisticsInstance();
		}

		/// <summary>
		/// デバイスのステータスの初期化
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void DeviceStatusUpdate() {
			// The mask always starts at 152 (128 + 16 + 8) and adds one bit per supported feature.
			// Example: power notify 1, cartridge notify 0, other-function bits 64 and 256 set and
			// no paper sensor give 152 | 1 | 64 | 256 = 473.
			int iDevState = 152;
			int iProperty = m_objProperties.GetCartridgeNotify();
			if ( 1 == m_objProperties.GetPowerNotify() ) {
				iDevState = iDevState | 1;
			}
			if ( iProperty == 1 ) {
				iDevState = iDevState | 2;
			}
			if ( ( (m_objPrinterInit.GetOtherFunction()) & 33554432 ) == 33554432 ) {
				iDevState = iDevState | 4;
			}
			// センサ付きかどうかを判別(センサ付きの場合のみ用紙有無検知有):注意基板向けで追加したプロパティを使用する
			if ( GetCapPresent( 1 ) ) {
				iDevState = iDevState | 32;
			}
			if ( ( ( m_objPrinterInit.GetOtherFunction() ) & 64 ) == 64 ) {
				iDevState = iDevState | 64;
			}
			if ( ( ( m_objPrinterInit.GetOtherFunction() ) & 256 ) == 256 ) {
				iDevState = iDevState | 256;
			}
			try {
				// Registering here, with m_bStatusUpdateDone set at the end, lets EnableDevice
				// skip its own registration until the next disable.
				m_objConfirmState.AddStateListener( new UpdateState( UpdateState ), iDevState, true );
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), 0, e ); 
			}
			// FlagWhenIdle監視
			FireFlagWhenIdleEvent( m_objProperties.GetFlagWhenIdle() );
			// StatusUpdateEvent監視開始
			if ( m_bInitNotifyStatusUpdate != true ) {
				m_objConfirmState.NotifyStatusUpdate( new UpdateState( UpdateState ) );
				m_bInitNotifyStatusUpdate = true;
			}
			// イメージ設定.NV領域に記憶されているﾋﾞｯﾄｲﾒｰｼﾞ情報の取得
			InitializeImageSetting();

			// ステータス更新処理完了フラグ(ON)
			m_bStatusUpdateDone = true;
		}

		/// <summary>
		/// デバイスを使用可能状態にする
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void EnableDevice() {
			// This repeats the mask and registration of DeviceStatusUpdate when that has not run
			// since the last disable. The two copies must build the same mask.
			if ( m_bStatusUpdateDone == false ) {
				int iDevState = 152;
				int iProperty = m_objProperties.GetCartridgeNotify();
				if ( 1 == m_objProperties.GetPowerNotify() ) {
					iDevState = iDevState | 1;
				}
				if ( iProperty == 1 ) {
					iDevState = iDevState | 2;
				}
				if ( ( ( m_objPrinterInit.GetOtherFunction() ) & 33554432 ) == 33554432 ) {
					iDevState = iDevState | 4;
				}
				// センサ付きかどうかを判別(センサ付きの場合のみ用紙有無検知有):注意基板向けで追加したプロパティを使用する
				if ( GetCapPresent( 1 ) ) {
					iDevState = iDevState | 32;
				}
				if ( ( ( m_objPrinterInit.GetOtherFunction() ) & 64 ) == 64 ) {
					iDevState = iDevState | 64;
				}
				if ( ( ( m_objPrinterInit.GetOtherFunction() ) & 256 ) == 256 ) {
					iDevState = iDevState | 256;
				}
 				try {
					m_objConfirmState.AddStateListener( new UpdateState( UpdateState ), iDevState, true );
				} catch( IllegalParameterException e ) {
					throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), 0, e ); 
				}
				// FlagWhenIdle監視
				FireFlagWhenIdleEvent( m_objProperties.GetFlagWhenIdle() );
				// StatusUpdateEvent監視開始
				if ( m_bInitNotifyStatusUpdate != true ) {
					m_objConfirmState.NotifyStatusUpdate( new UpdateState( UpdateState ) );
					m_bInitNotifyStatusUpdate = true;
				}
			}

			string sVersion;
			sVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();
			// The version is compared as text. A value other than "true" or "false" resumes no
			// thread and runs no setup.
			if ( sVersion == "false" ) {
				// スレッド処理稼働
				m_objAsyncThread.ResumeThread();
				// First-time setup runs only for "false" and only while m_bInitialized is false.
				// The steps run in the order shown, with statistics last.
				if ( m_bInitialized == false ) {
					// 設定ファイル解析処理
					UpdateProperties();
					// サポート機能依存設定ファイル解析処理
					UpdateUsingCommand();
					// イメージ設定.NV領域に記憶されているﾋﾞｯﾄｲﾒｰｼﾞ情報の取得
					InitializeImageSetting();
					// バーコード関連ﾊﾞｰｺｰﾄﾞﾃﾞｰﾀ対応情報の初期化処理
					InitializeBarCodeSetting();
					// 統計情報サービス初期化メソッド
					InitializeStatistics();
				}
			} else if ( sVersion == "true" ) {
				// スレッド処理稼働
				m_objAsyncThread.ResumeThread();
			}
		}

		/// <summary>
		/// デバイスの使用を不可能状態にする
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void DisableDevice() {
			string sVersion;
			sVersion = jp.co.mivolix.upos.core.v1_11_0002.CommonProperties.GetUposVersion();

			// 状態監視スレッド停止
			m_bStatusUpdateDone = false;
			try {
				// ステータスの監視を取り止めます。
				m_objConfirmState.RemoveStateListener( new UpdateState( UpdateState ) );
			} catch( IllegalParameterException e ) {
				// A failed removal reaches the caller only when the version string is "true". With
				// "false" it is ignored and disabling continues.
				if ( sVersion == "true" ) {
					throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), 0, e ); 
				}
			}
			// 応答受信スレッド停止
			if ( sVersion == "false" ) {
				try {
					m_objResponseAnalyzer.RemovePrinterResponseListener( new NotifyPrinterResponse( NotifyPrinterResponse ) );
				} catch( IllegalParameterException ) {
				}
			}
			m_objProperties.SetPowerState( 2000 );
			m_objAsyncThread.SuspendThread();

			DateTime StartTime	= DateTime.Now;
			long lSnowTime		= StartTime.Ticks / TimeSpan.TicksPerMillisecond;
			object lpObject		= new object();
			// lpObject is a new local object that no other thread can reach, so nothing pulses it
			// and Monitor.Wait here only paces the loop.
			lock( lpObject ) {
				// Polls until the async thread reports it is suspended or the queue has nothing in
				// process, for at most twice m_lXmlTransmitTimeout milliseconds. With a timeout of
				// 3000 that is up to 6000 ms, checked about every 25 ms.
				while ( lSnowTime + ( m_lXmlTransmitTimeout * 2 ) >= (DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond) ) {
					if ( m_objAsyncThread.IsSuspend() || m_objDataQueue.GetProcessingCount() == 0 ) {
						break;
					}
					try {
						Monitor.Wait( lpObject, new TimeSpan( 25 * TimeSpan.TicksPerMillisecond ) );
					} catch( System.Threading.ThreadInterruptedException ) {
					}
				}
			}
			// This runs after the wait whether or not the queue drained. Storing 11 and pulsing
			// wakes a thread blocked on m_objWaitErrorResponse.
			lock( m_objWaitErrorResponse ) {
				m_iErrorResponse = 11;
				Monitor.Pulse( m_objWaitErrorResponse );
			}
		}

		/// <summary>
		/// CheckHealth（Interactive）実施メソッド
		/// </summary>
		/// <param name="dlg">CheckHealthイベントハンドラクラス</param>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public void ActionCheckHealthInteractive( BaseCheckHealth dlg ) {
			DoCheckHealthInteractive( dlg );
		}

		/// <summary>
		/// CheckHealth（Internal）実施メソッド
		/// </summary>
		/// <summary>
		/// 状態監視実施   
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public virtual void DoCheckHealthInternal() {
			int iTemp = m_objDeviceSetting.GetStation();
			// While an offline command runs, the health check uses the last selected station
			// instead of the current one, and falls back to receipt (0) when none has been
			// selected.
			if ( m_bOfflineCommandExecute ) {
				iTemp = m_iLastSelectStation;
				if ( iTemp == -1 ) {
					iTemp = 0;
				}
			}
			try {
				m_objConfirmState.ConfirmCondition( iTemp );
			} catch( IllegalParameterException e ) {
				throw new PosControlException( e.GetMessage(), (ErrorCode)( -1 ), 0, e ); 
			} catch( PrinterStateException e ) {
				throw m_objUPOSExceptionCreator.CreatePosControlException( e, false );
			}
		}

		/// <summary>
		/// CheckHealth（External）実施メソッド
		/// </summary>
		/// <summary>
		/// 状態確認処理   
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public virtual void DoCheckHealthExternal() {
			string sString = "External HCheck !!\n" 
						   + "MIVOLIX UPOS ADK\n" 
			               + "ServiceVersion = " + this.CommonProperties.ServiceObjectVersion + "\n"
			               + "DeviceName = " + m_strPhysicalDeviceName + "\n"; 
			// When no station has been selected yet (-1), the default is restored before printing
			// to m_iLastSelectStation.
			if ( m_iLastSelectStation == -1 ) {
				ResetDefaultStation();
			}
			ExecuteNormalPrint( m_iLastSelectStation, sString );
		}

		/// <summary>
		/// CheckHealth（Interactive）実施メソッド
		/// </summary>
		/// <summary>
		/// 状態確認処理   
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		public virtual void DoCheckHealthInteractive( BaseCheckHealth dlg ) {
			string sString = "Interactive HCheck !!\n" 
						   + "MIVOLIX UPOS ADK\n" 
			               + "ServiceVersion = " + this.CommonProperties.ServiceObjectVersion + "\n"
			               + "DeviceName = " + m_strPhysicalDeviceName + "\n"; 
			if ( m_iLastSelectStation == -1 ) {
				ResetDefaultStation();
			}
			ExecuteNormalPrint( m_iLastSelectStation, sString );	
		}

		/// <summary>
		/// バッファリング中のデータの消去( 印刷データ )
		/// </summary>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual void ClearBufferingData() {
			int i = 0;
			// ローテート印刷データ
			int iLength = m_aobjRotatePrint.Length;
			// Rotation mode is reset to normal for every station that has a setting object, even
			// when it held no rotate data.
			for ( i=0; i < iLength; i++ ) {
				if ( m_aobjRotatePrint[i] != null ) {
					// ローテート印刷データをフラッシュ
					m_aobjRotatePrint[i].FlushRotateData();
					// null設定
					m_aobjRotatePrint[i] = null;
				}
				// 設定情報を初期化
				if ( m_objPrinterSetting.GetStationSettingObject( i ) != null ) {
					m_objPrinterSetting.GetStationSettingObject( i ).SetRotationMode( Printer.PTR_RP_NORMAL );
				}
			}

			// トランザクション印刷データ
			iLength = m_aobjTransactionPrint.Length;
			for ( i=0; i < iLength; i++ ) {
				if ( m_aobjTransactionPrint[i] != null ) {
					// トランザクション印刷データをフラッシュ
					m_aobjTransactionPrint[i].FlushData();
					// null設定
					m_aobjTransactionPrint[i] = null;
				}
			}

			// ページモード印刷データ
			iLength = m_aobjPageMode.Length;
			for ( i=0; i < iLength; i++ ) {
				if ( m_aobjPageMode[i] != null ) {
					// ページモード印刷データ削除
					m_aobjPageMode[i].DeleteInstance();
					// null設定
					m_aobjPageMode[i] = null;
				}
			}
		}

		/// <summary>
		/// ステーションインデックスの取得
		/// </summary>
		/// <param name="iStation">ステーション</param>
		/// <returns>int:ステーションインデックス</returns>
		/// <createdate>2010/11/29</createdate>
		/// <updatedate>2010/11/29</updatedate>
		protected virtual int GetStationIndex( int iStation ) {
			int iIndex = 0;
			// Only single station values are accepted. Combined values such as 6 are rejected with
			// 1004.
			switch( iStation ) {
				case 1:
					// ジャーナル
					iIndex = 2;
					break;
				case 2:
					// レシート
					iIndex = 0;
					break;
				case 4:
					// スリップ
					iIndex = 1;
					break;
				default:
					throw new PosControlException( "\"station\" parameter is illegal.",
							ErrorCode.Illegal, 1004 );
			}
			// ステーションの確認（確認モードになっている場合はオービタルエラー）
			ConfirmStation( iIndex );
			// ConfirmStation can throw before the index is returned.
			return iIndex;
		}
	}
}
