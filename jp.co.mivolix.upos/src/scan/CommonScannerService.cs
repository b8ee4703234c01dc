/*
 * Implements the shared scanner service object. It opens the communication port described by the
 * device's configuration entry, cuts incoming bytes into barcode frames using the configured
 * prefix and suffix bytes, and queues data, error and status events through the base class. Open
 * builds configuration, properties, decoder and statistics in that order. Claim opens the port and
 * attaches its event handlers, and Release and Close take these down again. Each received frame is
 * parked in m_vReceiveData under its event ID and picked up by PreFireEvent, which decodes it when
 * DecodeData is on and fills ScanData, ScanDataLabel and ScanDataType just before delivery.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

// The unversioned comm holds no port factory: the scanner's port runs on comm v3_0001, whose interfaces the
// unversioned comm copies, with the common library's CommHelper of that version.
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_11_0003.util.CommHelper;
using jp.co.mivolix.upos.scan.decode;

namespace jp.co.mivolix.upos.scan
{
	/// <summary>
	///  共通 Scanner サービスピクラス
	/// </summary>
	public abstract class CommonScannerService : ScannerShimBasic, CheckHealthCallback, jp.co.mivolix.uposcommon.util.BaseConfigProperties
	{
		#region データ

			#region protected 変数
			/// <summary>デバイスコントロールオブジェクト</summary>
			protected BasePortControl m_objPort = null;
			/// <summary>ポート初期化構造体</summary>
			protected PortInitStruct m_objPortInitStruct = null;
			/// <summary>スキャンデータデコードクラス</summary>
			protected BaseScanDataDecoder m_objScanDataDecoder = null;
			/// <summary>デバイスからの受信バッファ</summary>
			protected byte[] m_abyReceiveBuff = null;
			/// <summary>受信データ保存バッファ</summary>
			protected Hashtable m_vReceiveData = new Hashtable();
			/// <summary>プリフィックスデータ</summary>
			protected byte[] m_abyPrefix = new byte[0];
			/// <summary>サフィックスデータ</summary>
			protected byte[] m_abySuffix = new byte[0];
			/// <summary>XML/XSD解析クラス</summary>
			protected XMLParser m_objXmlParser = null;
			/// <summary>SymbologyInfoのArrayListリスト(key 配列、value がシンボロジー、0がSymbology名、1が値)</summary>
			protected ArrayList[] m_avSymbologyInfo = new ArrayList[2];
			/// <summary>統計情報取得サポートフラグ</summary>
			protected bool m_bSupportStatistics = false;
			/// <summary>統計情報クラス名</summary>
			protected string m_strStatisticsClassName = null;
			/// <summary>統計情報アセンブリ名</summary>
			protected string m_strStatisticsAssemblyName = null;
			/// <summary>デバイス情報(XML解析結果)</summary>
			protected UPOSEntry m_objEntry = null;
			/// <summary>共通サービスヘルパークラスオブジェクト</summary>
			protected CommonServiceHelper m_objServiceHelper = null;
			/// <summary>Scannerプロパティ</summary>
			protected ScannerProperties m_objProperties = null;
			#endregion

			#region private 変数
			/// <summary>ServiceObjectで扱うErrorEvent</summary>
			private DeviceErrorEventHandler m_objServiceErrorEvent = null;
			#endregion

		#endregion

		/// <summary>初期化をします。</summary>
		public CommonScannerService()
		{
			// The scanner properties are built over the base class's CommonProperties. The service
			// object version set next is only a default, which InitializeConfig overwrites from
			// the device XML during Open.
			m_objProperties = new ScannerProperties(base.CommonProperties);
			
			// ServiceObjectバージョン設定
			this.CommonProperties.ServiceObjectVersion = new Version(1,9);

			// The helper receives the same CommonProperties and carries out the health check,
			// statistics and firmware calls that this class forwards to it.
			m_objServiceHelper = new CommonServiceHelper(this.CommonProperties);

		}

		/// <summary>
		/// エラーイベント ( Service Object -> OPOS に返すイベント )
		/// 
		/// 複数のデリゲートを登録可能です。
		/// また他の スレッド から 同期 を とられます。(lock)
		/// 
		/// 本イベント登録中にOPOSの ErrorEvent プロパティが登録された場合は 以降は OPOS のErrorEvent プロパティ登録分のデリゲートのみになります。
		/// OPOS の ErrorEvent プロパティ登録中にServiceObject の ErrorEvent プロパティ を登録すると OPOS の ErrorEvent プロパティへのデリゲートは外されます。
		/// 
		/// 外部から利用するための interface を無理やり 作った物
		/// </summary>
		protected event DeviceErrorEventHandler ServiceErrorEvent
		{
			// Adds and removes here are serialized on this instance. They use the same backing
			// delegate as the public ErrorEvent override below, so both registrations end up in
			// one invocation list, which FireErrorEvent calls.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_objServiceErrorEvent		+= value; 
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_objServiceErrorEvent		-= value;
			}
		}
		
		/// <summary>
		/// event を OPOS と ExOPOS を通して使用するため、オーバーライド
		/// </summary>
		public override event DeviceErrorEventHandler ErrorEvent
		{
			// Handlers are not handed to the base class event but kept in m_objServiceErrorEvent.
			// Open instead subscribes FireErrorEvent to the base event, so errors raised by the
			// base reach these handlers through FireErrorEvent.
			add
			{
				m_objServiceErrorEvent		+= value; 
			}
			remove
			{
				m_objServiceErrorEvent		-= value;
			}
		}

		#region 内部メソッド

		/// <summary>
		/// オープンされていなくてはいけない処理実行前のチェック処理
		/// </summary>
		private void CheckOpen()
		{
			// The first VerifyState flag demands a claim and the second an enabled device. The
			// four Check methods differ only in which flags they pass; with both false here, only
			// the open state is required.
			VerifyState(false, false);
		}
		
		/// <summary>
		/// オープン済でエクスクルーシブモードでなくてはいけない処理実行前のチェック処理
		/// </summary>
		private void CheckOpenClaim()
		{
			VerifyState(true, false);
		}
		
		/// <summary>
		/// オープン済かつデバイスが使用可状態でなくてはいけない処理実行前のチェック処理
		/// </summary>
		private void CheckOpenEnable()
		{
			VerifyState(false, true);
		}
		
		/// <summary>
		/// オープン済、エクスクルーシブモードかつデバイスが使用可状態でなくてはいけない処理実行前のチェック処理
		/// </summary>
		private void CheckOpenClaimEnable()
		{
			VerifyState(true, true);
		}

		#endregion

		#region OPOS プロパティ

		/// <summary>
		/// [UPOS共通仕様] 自動データデコード可否フラグを取得、設定します。
		/// </summary>
		public override bool DecodeData
		{
			get
			{
				CheckOpen();
				// Getter and setter only need the service to be open, not claimed. PreFireEvent
				// reads this flag for each data event to decide whether the frame goes through the
				// decoder.
				return m_objProperties.GetDecodeData();
			}
			set
			{
				CheckOpen();
				m_objProperties.SetDecodeData(value);
			}
		}

		/// <summary>
		/// [UPOS共通仕様] デバイスが読み取ったデータを取得します。
		/// </summary>
		public override byte[] ScanData
		{
			get 
			{
				CheckOpen();
				// Holds the frame set by the last PreFireEvent. That is the raw bytes between
				// prefix and suffix, or the decoder's output when DecodeData is true; Input errors
				// and ClearInputProperties reset it to an empty array.
				return m_objProperties.GetScanData();
			}
		}

		/// <summary>
		/// [UPOS共通仕様] デバイスが読み取ったデータ種別を取得します。
		/// </summary>
		public override BarCodeSymbology ScanDataType
		{
			get 
			{
				CheckOpen();
				// Unknown after an Input error. Otherwise it is the symbology value the decoder
				// reported, or 0 when decoding was off.
				return m_objProperties.GetScanDataType();
			}
		}

		/// <summary>
		/// [UPOS共通仕様] スキャンデータラベルを取得します。
		/// </summary>
		public override byte[] ScanDataLabel
		{
			get 
			{
				CheckOpen();
				return m_objProperties.GetScanDataLabel(); 
			}
		}

		/// <summary>
		/// [UPOS共通仕様] デバイスの電源状態を取得します。
		/// </summary>
		public override PowerState PowerState
		{
			get
			{
				CheckOpen();
				// The stored power state is an int kept by SetStatusUpdateEvent and cast to the
				// enum here.
				return (PowerState)m_objProperties.GetPowerState();
			}
		}

		/// <summary>
		/// [UPOS共通仕様] 統計情報をレポートするサポートの有無を取得します。
		/// </summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				CheckOpen();
				// Both statistics capabilities are set from the one SupportStatistics flag in
				// InitializeProperties, so they agree unless InitializeDeviceProperties changes
				// one of them.
				return m_objProperties.GetCapStatisticsReporting();
			}
		}

		/// <summary>
		/// [UPOS共通仕様] 保存している統計情報更新するサポートの有無を取得します。
		/// </summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				CheckOpen();
				return m_objProperties.GetCapUpdateStatistics();
			}
		}

		/// <summary>
		/// [UPOS共通仕様] デバイスのヘルスモードの詳細を取得します。
		/// </summary>
		public override string CheckHealthText
		{
			get
			{
				CheckOpen();
				// CheckHealth copies the helper's text into this property only for the Interactive
				// level.
				return m_objProperties.GetCheckHealthText();
			}
		}

		/// <summary>
		/// [UPOS共通仕様] デバイス使用可否フラグを取得、設定します。
		/// </summary>
		public override bool DeviceEnabled
		{
			get
			{
				CheckOpen();
				return base.DeviceEnabled;
			}
			set
			{
				lock (this)
				{
					// The setter needs a claim. Setting the current value returns at once, so the
					// power query and PerformDeviceEnabled run only on a real change.
					CheckOpenClaim();
					if (value == base.DeviceEnabled)
					{
						return;
					}
						
					
					// The base value changes before the power check, so the power query and
					// PerformDeviceEnabled run with the device already enabled. Disabling needs no
					// step beyond this assignment.
					base.DeviceEnabled = value;
					if(value == true)
					{
						// 電源状態チェック
						if((m_objProperties.GetCapPowerReporting() != 0)
							&& (m_objProperties.GetPowerNotify() == 1))
						{
							int iPowerStatus = -1;
							try
							{
								// A comm failure becomes -1. SetStatusUpdateEvent stores the state
								// mapped from it but does not turn it into a StatusUpdateEvent.
								iPowerStatus = m_objPort.GetPowerStatus();
							}
							catch(CommControlException)
							{
								iPowerStatus = -1;
							}

							SetStatusUpdateEvent(iPowerStatus);
						}
						// Hook for subclasses, empty here. It runs only on the false-to-true
						// transition and inside the instance lock.
						PerformDeviceEnabled();
					}
				}
			}
		}

		#endregion

		#region OPOS メソッド

		/// <summary>
		/// 指定レベルの ヘルスチェックを行います。
		/// </summary>
		/// <param name="level">Health Check Level</param>
		public override string CheckHealth(HealthCheckLevel level)
		{
			string strResult;
			lock(this)
			{
				// Health checks need the device to be open, claimed and enabled.
				CheckOpenClaimEnable();
				
				// This instance is passed as the CheckHealthCallback argument. While the helper
				// reports IsHealthMode, SetDataEvent and the comm handlers write to its health
				// dialog instead of queuing events.
				try
				{
					//ヘルスチェックで使用するスレッドをQueueに追加して順次実行させる
					this.m_objServiceHelper.CheckHealth((int)level, this, null, null);
				}
				finally
				{
					// This runs in finally, so the Interactive result text is stored even when the
					// helper throws; the exception still propagates afterwards.
					if (level == HealthCheckLevel.Interactive)
					{
						m_objProperties.SetCheckHealthText(m_objServiceHelper.GetCheckHealthText());
					}
				}

				// Every level returns whatever text the properties hold at this point.
				strResult = m_objProperties.GetCheckHealthText();
			}
			return strResult;
		}


		#endregion

		#region 共通メソッド

			#region Publicメソッド
			/// <summary>
			/// エラー時の通知を行うデリゲートを呼び出すメソッド
			/// </summary>
			/// <param name="owner">送信元</param>
			/// <param name="e">エラーイベント引数</param>
			protected void FireErrorEvent(object owner, DeviceErrorEventArgs e)
			{
				// Called through base.ErrorEvent, to which Open subscribes this method. It passes
				// the event on to every handler registered through ErrorEvent or
				// ServiceErrorEvent.
				if(this.m_objServiceErrorEvent != null)
				{
					m_objServiceErrorEvent(owner, e);
				}

				// After the handlers run, input is cleared when the locus is Input or the response
				// is Clear. For example, the InputData error queued by SetErrorEvent with
				// ContinueInput clears input only if a handler changes ErrorResponse to Clear.
				if(((e.ErrorLocus == ErrorLocus.Input) == true)
   					|| (e.ErrorResponse == ErrorResponse.Clear))
				{
					try
					{
						// ClearInput failures are swallowed so that delivering the error event
						// does not itself end in an exception.
						ClearInput();
					}
					catch(PosControlException)
					{
						;
					}
				}
			}

			/// <summary>
			/// ベースクラスからイベント発火前に呼ばれるメソッドをオーバーライドしたメソッド
			/// (発火前に共通処理部分を実行するために用いる)
			/// </summary>
			/// <param name="e"></param>
			protected override void PreFireEvent(DataEventArgs e)
			{
				// With no stored frames there is nothing to deliver, and the scan properties keep
				// their previous values.
				lock(m_vReceiveData.SyncRoot)
				{
					if(m_vReceiveData.Count == 0)
					{
						return;
					}
				}
			
				byte[] abyData = null;
				byte[] abyLabelData = new byte[0];
				int iBarCodeType = 0;

				// 受信データ取得
				lock(m_vReceiveData.SyncRoot)
				{
					// SetDataEvent stored the frame under this event's ID, and the frame is
					// removed as it is read. A missing ID yields an empty array.
					abyData = GetReceiveDataAt(e.EventId);
				}
				// データデコードを行うか
				if(m_objProperties.GetDecodeData())
				{
					// A ScanDataDecoderException is ignored and the decoder's getters are read
					// anyway, so the properties take whatever the decoder holds after the failed
					// attempt.
					try
					{
						// The bytes are converted to a string for the decoder, and the decoder's
						// ScanData output then replaces the raw frame.
						string strSource = CommonConvert.ToString(abyData);
						m_objScanDataDecoder.DecodeData(strSource);
					}
					catch (ScanDataDecoderException)
					{
						;
					}

					abyData = m_objScanDataDecoder.GetScanData();
					abyLabelData = m_objScanDataDecoder.GetScanDataLabel();
					iBarCodeType = m_objScanDataDecoder.GetScanDataType();
				}
				// Without decoding, ScanData is the raw frame, the label is empty and the type is
				// 0.
				m_objProperties.SetScanData(abyData);
				m_objProperties.SetScanDataLabel(abyLabelData);
				m_objProperties.SetScanDataType((BarCodeSymbology)iBarCodeType);
			}

			/// <summary>
			/// ベースクラスからイベント発火前に呼ばれるメソッドをオーバーライドしたメソッド
			/// (発火前に共通処理部分を実行するために用いる)
			/// </summary>
			/// <param name="e"></param>
			protected override void PreFireEvent(DeviceErrorEventArgs e)
			{
				// Only Input-locus errors clear the scan properties. An InputData error, which
				// SetErrorEvent queues while data events are pending, leaves them as they are.
				if(e.ErrorLocus == ErrorLocus.Input)
				{
					m_objProperties.SetScanData(new byte[0]);
					m_objProperties.SetScanDataLabel(new byte[0]);
					m_objProperties.SetScanDataType(BarCodeSymbology.Unknown);
				}
			}
			#endregion

		#endregion

		#region 抽象クラス抽象メソッド定義
		/// <summary>
		/// XMLからデバイス固有の情報を初期化するメソッドのデフォルト実装
		/// </summary>
		protected abstract void InitializeDeviceConfig();
		/// <summary>
		/// デバイス固有のプロパティを初期化するメソッドのデフォルト実装
		/// </summary>
		protected abstract void InitializeDeviceProperties();
		#endregion

		#region Overrideメソッド

		/// <summary>
		/// [UPOS共通仕様] 統計情報を設定します。
		/// </summary>
		/// <param name="statistics">統計情報リスト</param>
		protected override void ResetStatistics(string statistics)
		{
			// The statistics methods each require the device to be open, claimed and enabled, and
			// pass the request string to the helper under the instance lock.
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.ResetStatistics(statistics);
			}
		}

		/// <summary>
		/// [UPOS共通仕様] 統計情報を取得します。
		/// </summary>
		/// <param name="statistics">統計情報リスト</param>
		protected override void RetrieveStatistics(ref string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				// The helper receives the requested names, and its return value replaces the ref
				// argument.
				statistics = m_objServiceHelper.RetrieveStatistics(statistics);
			}
		}

		/// <summary>
		/// [UPOS共通仕様] 統計情報を更新します。
		/// </summary>
		/// <param name="statistics">統計情報リスト</param>
		protected override void UpdateStatistics(string statistics)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				m_objServiceHelper.UpdateStatistics(statistics);
			}
		}

		/// <summary>
		/// [UPOS共通仕様] ファームバージョン情報ファイルを指定して、ファームウェアを更新します。
		/// </summary>
		/// <param name="strFirmwareFilePath">ファームバージョン情報ファイルのパス</param>
		public override void UpdateFirmware(string strFirmwareFilePath)
		{
			lock(this)
			{
				CheckOpenClaimEnable();
				// Firmware update and comparison follow the same pattern; the file path goes to
				// the helper unchanged.
				m_objServiceHelper.UpdateFirmware(strFirmwareFilePath);
			}
		}

		/// <summary>
		/// [UPOS共通仕様] ファームバージョン情報ファイルとデバイスのファームウェアを比較します。
		/// </summary>
		/// <param name="strFirmwareFilePath">ファームバージョン情報ファイルのパス</param>
		/// <param name="result">(0:UpdateFirmwareメソッドを実行する必要なし、1:実行必要あり)</param>
		protected override void CompareFirmwareVersion(string strFirmwareFilePath, ref int result)
		{
			lock (this)
			{
				CheckOpenClaimEnable();
				result = (int)m_objServiceHelper.CompareFirmwareVersion(strFirmwareFilePath);
			}
		}

		/// <summary>
		/// 直接 IO のメソッドのデフォルト実装
		/// </summary>
		/// <param name="command">メソッドID</param>
		/// <param name="data">データ（引渡し用）</param>
		/// <param name="obj">データ（引渡し用）</param>
		protected override void DirectIO (int command, ref int data, ref object obj)
		{
			lock(this)
			{
				CheckOpenClaimEnable();

				object objOut = obj;
				
				// The checks run in a fixed order, and the third argument must be a non-empty byte
				// array before the command is looked at. So a call with command 5 and a null
				// object fails with extended code 1004, not 1003.
				if(objOut == null || !(objOut is byte[]))
				{
					throw new PosControlException(("The 3rd parameter is illegal."), ErrorCode.Illegal, 1004);
				}
				
				byte[] abyWriteOut = (byte[])objOut;
				
				if(abyWriteOut.Length == 0)
				{
					throw new PosControlException(("The 3rd parameter is illegal."), ErrorCode.Illegal, 1004);
				}
				
				// Only command 0, which writes the byte array to the device, is supported.
				if(command != 0)
				{
					throw new PosControlException(("Function is not supported."), ErrorCode.Illegal, 1003);
				}

				if(m_objPort == null)
				{
					throw new PosControlException("Could not create an instance.", (ErrorCode)(-1));
				}

				// The port leaves asynchronous mode only for the synchronous write, which gets a
				// 10000 timeout and this instance, and is switched back right after it.
				try
				{
					// The flow type from the port settings is used both to interpret the power
					// status and for the write.
					int iFlowType = CommHelper.GetFlowType(m_objPortInitStruct);
					int iPowerStatus = CommHelper.GetPowerStatus(m_objPort.GetPowerStatus(), (int)this.CapPowerReporting, iFlowType);
					// Only the power status values 2000 and 2001 let the write proceed; any other
					// value is reported as Offline.
					if((iPowerStatus != 2001)
						&& (iPowerStatus != 2000))
					{
						throw new PosControlException(("The device is offline."), ErrorCode.Offline, 0);
					}

					// 非同期通信を解除する
					m_objPort.SetAsyncMode(false);
				
					// デバイスに対して出力
					m_objPort.WritePortSync(abyWriteOut, 0, abyWriteOut.Length, iFlowType, 10000, this);
				
					// データ受信モードに設定
					m_objPort.SetAsyncMode(true);
				}
				catch (CommControlException ecoctWrite)
				{
					// On a comm failure, a return to asynchronous mode is attempted and a second
					// failure is ignored. The original error is then mapped by
					// CreatePosControlException.
					try
					{
						// 非同期モードに戻す
						m_objPort.SetAsyncMode(true);
					}
					catch (CommControlException)
					{
						;
					}
					throw CreatePosControlException(ecoctWrite);
				}

				// The caller gets back the same array it passed in.
				obj = objOut;
			}
		}
		#endregion

		#region サービスメソッドのOverride

		/// <summary>
		///  [UPOS共通仕様] デバイスへ排他的にアクセスを開始します。 
		/// </summary>
		public override void Claim(int timeout)
		{
			lock(this)
			{
				CheckOpen();
				// Any negative timeout other than -1 is illegal; -1 and values from 0 upwards are
				// passed on to the base claim.
				if ((timeout != -1)
					&& (timeout < 0))
				{
					throw new PosControlException(("Parameter is illegal."), ErrorCode.Illegal, 1004);
				}
				// A second Claim while already claimed returns without opening the port again.
				if(base.Claimed == true)
				{
					return;
				}
				
				// The base claim is taken first. If OpenPort then throws a PosControlException,
				// the claim is released again, leaving the service open but unclaimed.
				base.Claim(timeout);

				try
				{
					OpenPort();
				}
				catch(PosControlException ex)
				{
					base.Release();
					throw ex;
				}
			}
		}
		/// <summary>
		/// [UPOS共通仕様] デバイス・サービスオブジェクトへの論理結合を解除します
		/// </summary>
		public override void Close()
		{
			lock(this)
			{
				CheckOpen();

				// Release throws when the device is not claimed, so it is called only while
				// claimed, and data events are disabled first.
				if (base.Claimed == true)
				{
					DataEventEnabled = false;
					Release();
				}
				
				// The port instance is deleted through the factory using its init structure, then
				// both references are dropped; the next Open creates a new one.
				PortControlFactory.DeleteInstance(m_objPortInitStruct);
				m_objPort = null;
				m_objPortInitStruct = null;

				// Statistics are saved and deleted before FinalizeDevice, while the capability
				// flags that DeleteStatistics tests are still set.
				DeleteStatistics();
				FinalizeDevice();
				// After the base close, the FireErrorEvent subscription added in Open is removed.
				// A new delegate for the same method and target removes the earlier one.
				base.Close();
				
				//エラーイベントのデリゲート削除
				base.ErrorEvent -= new DeviceErrorEventHandler(FireErrorEvent);
			}
		}
		/// <summary>
		/// [UPOS共通仕様] デバイス・サービスオブジェクトへの論理結合を確立します
		/// </summary>
		public override void Open()
		{
			lock(this)
			{
				// Open runs in a fixed order: base open, configuration entry, health check setup,
				// InitializeConfig, InitializeProperties, InitializeStatistics, then the port.
				// Later steps use state from earlier ones, such as the XML parser that
				// InitializeConfig creates and InitializeProperties reads.
				base.Open();

				m_objEntry = m_objServiceHelper.CreateUPOSEntry(this);
				// A missing configuration entry undoes the base open before failing with
				// NoService.
				if(m_objEntry == null)
				{
					base.Close();
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
				}

				m_objServiceHelper.SetSupportCheckHealth(4);

				// The health dialog is configured with fixed titles before any device
				// initialization.
				m_objServiceHelper.ConfigCheckHealthDialog("Scanner Service", "Scan Barcode", false ,"");

				try
				{
					// Properties follow configuration because the decoder class and the symbology
					// lists come from it. Statistics follow properties because they read the
					// capability flags set there.
					InitializeConfig();
					InitializeProperties();
					InitializeStatistics();
				}
				catch(PosControlException e)
				{
					// On failure, statistics and device resources are released and the base is
					// closed, so a failed Open leaves the service closed.
					DeleteStatistics();

					FinalizeDevice();
					base.Close();
					throw e;
				}

				try
				{
					// Port settings are read from the entry, and any exception here becomes
					// NoService.
					m_objPortInitStruct = CommHelper.GetIoStruct(m_objEntry);
				}
				catch(System.Exception e)
				{
					FinalizeDevice();
					base.Close();
					throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);
				}

				// A null port instance is reported as NoService. The port itself is not opened
				// until Claim.
				m_objPort = PortControlFactory.CreateInstance(m_objPortInitStruct);
				if(m_objPort == null)
				{
					FinalizeDevice();
					base.Close();
					throw new PosControlException("Could not create an instance.", ErrorCode.NoService);						
				}

				//エラーイベントのデリゲート登録
				base.ErrorEvent += new DeviceErrorEventHandler(FireErrorEvent);

				// Port type 2 gets the fixed device path USB; other types use the configured port
				// name.
				if (m_objPortInitStruct.GetPortType() == 2)
				{
					base.DevicePath = "USB";
				}
				else
				{
					base.DevicePath = m_objPortInitStruct.GetPortName();
				}
			}
		}
		/// <summary>
		///  [UPOS共通仕様] デバイスへされているエクスクルーシブコントロールを解除します。 
		/// </summary>
		public override void Release()
		{
			lock(this)
			{
				CheckOpen();
				// Unlike a repeated Claim, releasing an unclaimed device is an error.
				if (!base.Claimed)
				{
					throw new PosControlException("The exclusive access right had not been acquired.", ErrorCode.Illegal);
				}
				
				// The device is disabled through the property setter while the claim that setter
				// requires is still held. The port is then closed, and input is cleared so stored
				// and half-received frames are discarded.
				DeviceEnabled = false;

				// ClosePort ignores comm errors, so the rest of Release still runs.
				ClosePort();
				try
				{
					ClearInput();
				}
				catch(PosControlException)
				{
					;
				}

				base.Release();
			}
		}

		#endregion

		#region サービスメソッド
		/// <summary>
		/// OPOSの入力バッファをクリアします。(サービスオブジェクト内処理)
		/// </summary>
		protected override void ClearInputImpl()
		{
			// Requires a claim. It removes stored frames and any partial bytes but leaves the scan
			// properties, which ClearInputProperties resets.
			CheckOpenClaim();
			
			//to avoid NPE crash.
			if ( m_vReceiveData == null){
				return;
			}
			RemoveAllReceiveData();
		}

		/// <summary>
		/// OPOS の入力バッファをクリアします。(プロパティのみ)
		/// </summary>
		public override void ClearInputProperties()
		{
			CheckOpenClaim();

			// Sets the same empty data and label an Input error leaves, with type 0 instead of
			// Unknown.
			m_objProperties.SetScanData(new byte[0]);
			m_objProperties.SetScanDataLabel(new byte[0]);
			m_objProperties.SetScanDataType(0);
		}
		#endregion

		#region 通信関連イベントメソッド
		/// <summary>通信状態変化イベント処理用メソッド</summary>
		private void CommPortOccurred(CommPortEvent commPortEvent)
		{
			// デバイス使用可否=falseの場合は何もしない
			if(base.DeviceEnabled == false)
			{
				return;
			}

			// ヘルスチェックの場合はヘルスチェックへ
			if(m_objServiceHelper.IsHealthMode())
			{
				// In health mode, the port error is shown in the health dialog as an error with
				// extended code 6001, and no ErrorEvent is queued.
				SetHealthMessage("Scanner Read Error", "Input Error", true, 6001);
				return;
			}

			// ErrorEventの発生
			SetErrorEvent(6001);
		}

		/// <summary>データ送信状態変化イベント処理用メソッド</summary>
		private void CommSendOccurred(CommSendEvent commSendEvent)
		{
			// Send events need no action; the handler is registered along with the other three in
			// OpenPort.
			;
		}

		/// <summary>デバイス電源状態変化イベント処理用メソッド</summary>
		private void CommPowerOccurred(CommPowerEvent commPowerEvent)
		{
			// デバイス使用可否=falseの場合は何もしない
			if(!base.DeviceEnabled)
			{
				return;
			}

			// 電源スイッチ通知しない状態の場合は、イベント発行しない
			if(base.PowerNotify == PowerNotification.Disabled)
			{
				return;
			}

			// The raw power value is passed on, and SetStatusUpdateEvent suppresses it when the
			// mapped state has not changed.
			SetStatusUpdateEvent(commPowerEvent.GetPower());
		}

		/// <summary>
		/// データ受信時的イベントハンドラー
		/// </summary>
		/// <param name="commDataEvent">データイベント引数</param>
		private void CommDataOccurred(CommDataEvent commDataEvent)
		{
			// エラー状態、またはデバイス使用不可の場合は処理しない
			if ((State == ControlState.Error)
				|| (base.DeviceEnabled == false))
			{
				// Data arriving in the Error state or while disabled is discarded without being
				// added to the receive buffer.
				return;
			}
			
			byte[] abyBuff = commDataEvent.GetData();
			// バッファサイズ再設定用
			int iBuffSize;
			// プリフィックスが見つかった場合は true
			bool Intervene;

			// 前回の残りがある場合はデータを結合
			if(m_abyReceiveBuff.Length > 0)
			{
				// Bytes left from the previous call, an unterminated frame, are placed in front of
				// the new bytes. For example, a 2-byte leftover and 3 new bytes give a 5-byte
				// buffer, with the new bytes copied starting at index 2.
				iBuffSize = abyBuff.Length + m_abyReceiveBuff.Length;
				
				abyBuff = new byte[iBuffSize];
				
				Array.Copy(m_abyReceiveBuff,		// コピー元 
						   0,							// コピー元のインデックス
						   abyBuff,						// コピー先 
						   0,							// コピー先のインデックス
						   m_abyReceiveBuff.Length);	// 前回データ長
				
				Array.Copy(commDataEvent.GetData(),	// コピー元 
						   0,							// コピー元のインデックス
						   abyBuff,						// コピー先 
						   m_abyReceiveBuff.Length,		// コピー先のインデックス
						   commDataEvent.GetLength());	// 今回データ長
			}
			// The combined buffer becomes the receive buffer at once, so it is kept even when no
			// frame is found.
			m_abyReceiveBuff = abyBuff;

			byte[] abyData	= null;		// 解析後のデータ
			
			int index = 0;				// 解析位置
			int iDataStart = 0;			// プリフィックス開始位置
			int iDataLength = 0;		// サフィックス終端位置
			Intervene = false;			// プリフィックスだけ先に見つかってる場合は true
			bool useHead = false;		// データの終端が見つかった場合は true
			
			// プリフィックスが指定されていない場合は、見つかり済みとして設定
			if(m_abyPrefix.Length == 0)
			{
				Intervene = true;
			}

			// 一度にスキャナから受信データがバッファ長以上受信してきた場合を想定し
			// 受信バッファが空になるまでループしてバーコードデータを切り出す
			bool Continue = true;
			// An empty buffer skips the loop entirely.
			if(m_abyReceiveBuff.Length == 0)
			{
				Continue = false;
			}
			// Each pass cuts at most one frame from the front of the buffer and repeats while
			// complete frames remain. So one callback carrying two terminated frames queues two
			// data events.
			while(Continue)
			{
				abyBuff = m_abyReceiveBuff;
				iDataStart = 0;
				iDataLength = 0;
				Intervene = false;
				// With no prefix configured, every byte counts as inside a frame, and the frame
				// starts at index 0.
				if (m_abyPrefix.Length == 0)
				{
					Intervene = true;
				}
				useHead = false;
				
				// Searches for a prefix, then a suffix after it; a suffix seen before any prefix
				// is skipped, and a later prefix moves the start. Example with prefix 0x02, suffix
				// 0x0D and buffer 41 02 42 43 0D: the prefix is at 1 and the suffix at 4, so index
				// becomes 5, iDataLength 4, and the frame 42 43.
				for(index = 0 ; index < abyBuff.Length ; index++)		// 1 byteづつ
				{
					// プリフィックスの検索 プリフィックスは0バイトの場合を考えられるので
					// 条件に(バイト長>0)を追加
					if(IsByteArrayEquals(m_abyPrefix, abyBuff, index)
						&& 0 < m_abyPrefix.Length)
					{
						iDataStart = index;
						// index now points at the prefix's last byte, and the loop increment moves
						// past it.
						index += m_abyPrefix.Length-1;
						Intervene = true;
					}

					// サフィックスの検索
					if(IsByteArrayEquals(m_abySuffix, abyBuff, index))
					{
						// プリフィックスが見つかっている場合
						if(Intervene)
						{
							// index moves just past the suffix, so it marks both the end of the
							// frame and the start of the unparsed remainder.
							index += m_abySuffix.Length;

							// デバイスから受信したデータ部サイズ(プリ・サフィックス含
							iDataLength = index - iDataStart;
							useHead = true;
							break;
						}
					}
				}//for

				// When a prefix is configured and the buffer holds none, a read error goes to the
				// health dialog in health mode and otherwise is queued as an event. The method
				// then returns and keeps the buffer for the next call.
				if(!Intervene)
				{
					if(m_objServiceHelper.IsHealthMode())
					{
						SetHealthMessage("Scanner Read Error", "Scanner Read Error", true, 6002);
					}
					else
					{
						SetErrorEvent(6002);
					}
					return;
				}
		
				// A frame whose suffix has not arrived yet stays in the buffer and is completed by
				// the next callback.
				if(!useHead)
				{
					// データ最終端が見つからない場合は、受信データに残して次の受信を待つ
					Continue = false;
				}
				else
				{
					// プリフィックス・サフィックス抜きデータサイズ計算
					iDataLength -= (m_abyPrefix.Length + m_abySuffix.Length);
					// プリフィックス抜きスキャンデータ開始地点
					iDataStart += m_abyPrefix.Length;
					
					// iDataLength first spans prefix, data and suffix; both lengths are
					// subtracted, and the start moves past the prefix. With an empty prefix,
					// suffix 0x0D and buffer 41 42 0D 43, the suffix is at 2, index 3, length 3
					// minus 1 gives 2, frame 41 42, remainder 43.
					abyData = new byte[iDataLength];
					// プリフィックス、サフィックスを取り除いたデータを取得
					Array.Copy(abyBuff,		// コピー元 
							   iDataStart,	// コピー元のインデックス 
							   abyData,		// コピー先
								0,			// コピー先のインデックス
								iDataLength	// 長さ
								);
					// まだ解析していないデータで受信データバッファの再初期化
					m_abyReceiveBuff = new byte[abyBuff.Length - index];
					// Everything after the suffix, including a partial next frame, becomes the new
					// receive buffer; bytes before the prefix are dropped.
					Array.Copy(abyBuff,		// コピー元
							   index,		// コピー元のインデックス
							   m_abyReceiveBuff,		// コピー先
								0,			// コピー先のインデックス
								m_abyReceiveBuff.Length	// 長さ
							   );

					// Queued with status 0, or shown in the health dialog while in health mode.
					SetDataEvent(0, abyData);

					// 次データを受信バッファに残しているか
					if(m_abyReceiveBuff.Length == 0)
					{
						// 全データ解析完了なら、データ取得完了終了
						Continue = false;
					}
				}

			}
		}
		#endregion // 通信関連イベントメソッド

		#region 共通初期化メソッド

		/// <summary>
		/// Openメソッド内で呼ばれる Config初期化のデフォルト実装
		/// </summary>
		protected virtual void InitializeConfig()
		{
			// XMLファイルから固有パラメータを取得(Entryを取得する。)
			bool bUsePrefix = false;
			
			// プリフィックス使用可否
			try
			{
				// A missing or unreadable UsePrefix means no prefix.
				bUsePrefix = m_objEntry.GetBooleanValue("UsePrefix");
			}
			catch(System.Exception)
			{
				bUsePrefix = false;
			}

			// プリフィックスデータ
			m_abyPrefix = new byte[0];
			try
			{
				// プレフィックス文字列取得
				if (bUsePrefix)
				{
					// Head is read only when UsePrefix is true. A read or parse failure leaves the
					// prefix empty, so frames are then cut by the suffix alone.
					m_abyPrefix = ParseBytes(m_objEntry.GetStringValue("Head"));
				}
			}
			catch(System.Exception)
			{
				; // 設定が正しい場合もあるので、何もしない
			}
			
			// サフィックスデータ解析はデフォルト値をサフィックスとして扱う。
			// サフィックスデータ解析
			try
			{
				// If reading or parsing Term fails, the suffix falls back to a single CR byte.
				m_abySuffix = ParseBytes(m_objEntry.GetStringValue("Term"));
			}
			catch(System.Exception)
			{
				m_abySuffix = new byte[1];
				m_abySuffix[0] = 0x0d;	// CR
			}
			
			// サポートフラグが未定義でもサポートするしないを判定する（とりあえずError Eventを発生させない）
			try
			{
				// Without a SupportStatistics value the flag keeps its current value, which is
				// false for a new instance.
				m_bSupportStatistics = m_objEntry.GetBooleanValue("SupportStatistics");
			}
			catch
			{
				// 何もしない
			}

			// ConfigurationFileの取得
			string strConfigurationFile = "";
			// ConfigurationFile is required; a missing or empty value fails Open with NoService.
			try
			{
				// CofigurationFile取得
				strConfigurationFile = m_objEntry.GetStringValue("ConfigurationFile");
			}
			catch(System.Exception e)
			{
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);						
			}

			if (strConfigurationFile.Length == 0)
			{
				// 設定がおかしい場合、XMLファイルが異常と考え、CreateInstance Exceptionを返す
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
			}

			// The file is validated against its schema before the device tree for this device name
			// is loaded.
			try
			{
				// xmlファイル＆スキーマを検証
				XMLParser.ExecuteParser(strConfigurationFile);

				// xmlスキーマファイルとデバイス動作設定XMLファイルの値のひもづけを行う
				m_objXmlParser = new XMLParser();
				m_objXmlParser.LoadDeviceTree(base.CommonProperties.DeviceName);

				// 統計情報設定値を取得する
				BaseXMLDeviceInfo cInfo = m_objXmlParser.GetDeviceInfo(base.CommonProperties.DeviceName);
				// The statistics names and the ServiceObjectVersion string come from the same
				// device info. The version string splits as one digit, three digits and the rest,
				// so 1014001 gives 1.14.1, and a null value or one shorter than five characters
				// fails the parse.
				m_strStatisticsClassName = cInfo.GetValue("Common", "Statistics");
				m_strStatisticsAssemblyName = cInfo.GetValue("Common", "StatisticsAssem");

				//バーコードスキャナソフトウエアバージョン解析
				string strServiceObjectVer = cInfo.GetValue("ScannerVersion", "ServiceObjectVersion");

				// ServiceObjectバージョン設定
				this.CommonProperties.ServiceObjectVersion = new Version(int.Parse(strServiceObjectVer.Substring(0, 1)),
																		int.Parse(strServiceObjectVer.Substring(1, 3)),
																		int.Parse(strServiceObjectVer.Substring(4)));

			}			
			catch (IllegalParameterException e)
			{
				// 設定がおかしい場合、XSDファイルが異常と考え、CreateInstance Exceptionを返す
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);						
			}
			catch (XMLParserException e)
			{
				// 設定がおかしい場合、XMLデータが異常と考え、CreateInstance Exceptionを返す
				throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, e);						
			}
			catch (Exception e)
			{
				// Any other failure, such as an unparsable version string, keeps its message but
				// gets error code -1 instead of NoService.
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);						
			}

			// SymbologyInfoのArrayListリスト初期化
			m_avSymbologyInfo[0] = new ArrayList(0);
			// The two lists are created empty before InitializeDeviceConfig runs. GetSymbologyInfo
			// later pairs entry i of the name list with entry i of the value list.
			m_avSymbologyInfo[1] = new ArrayList(0);

			// デバイス固有の初期化を行う
			InitializeDeviceConfig();
		}

		/// <summary>
		/// Openメソッド内で呼ばれる Property初期化のデフォルト実装
		/// </summary>
		protected virtual void InitializeProperties()
		{
			// クラスのプロパティを初期化する
			m_objProperties.Reset();

			// 統計情報取得有無を保存しておく
			m_objProperties.SetCapStatisticsReporting(m_bSupportStatistics);
			// Both capabilities are set after Reset, so the reset does not clear them.
			m_objProperties.SetCapUpdateStatistics(m_bSupportStatistics);

			// デバイス固有のプロパティ初期化
			InitializeDeviceProperties();
			// The receive buffer starts empty here; FinalizeDevice in a previous Close set it to
			// null.
			m_abyReceiveBuff = new byte[0];

			try
			{
				string strClassAssem = m_objXmlParser.GetValue("ScannerDecode", "ScanDecodeAssem");
				string strClassName = m_objXmlParser.GetValue("ScannerDecode", "ScanDecode");
				// Without an assembly name, the decoder type is resolved with Type.GetType and
				// built through its parameterless constructor. An unresolvable name ends in an
				// exception that the general catch reports as NoService.
				if (strClassAssem == null || strClassAssem.Equals(""))
				{
					//読み込むクラスのTypeオブジェクトを取得
					System.Type type = System.Type.GetType(strClassName);
					//デフォルトコンストラクタを取得してインスタンスを生成する
					System.Reflection.ConstructorInfo cs = type.GetConstructor(System.Type.EmptyTypes);
					m_objScanDataDecoder = (ScanDataDecoder)cs.Invoke(null);
				}
				else
				{

					// With an assembly name, loading by display name is tried first. On any
					// failure the value is used as a file path with CreateInstanceFrom.
					System.Runtime.Remoting.ObjectHandle obj = null;
					try
					{
						//ストロングネームありの場合				
						obj = System.Activator.CreateInstance(strClassAssem, strClassName);	
					}
					catch
					{
					//ストロングネームなしの場合
						obj= System.Activator.CreateInstanceFrom(strClassAssem,
							strClassName);
					}
					System.Object objTemp = obj.Unwrap();
					// An object of another type is refused. The exception thrown here is caught by
					// the general catch below and rethrown as NoService with the same message.
					if(!(objTemp is ScanDataDecoder))
					{
						throw new PosControlException("Could not create an instance.", ErrorCode.NoService);					
					}

					m_objScanDataDecoder = (ScanDataDecoder)objTemp;
				}


			}
			catch (CommControlException e)
			{
				// Comm failures keep their message with code -1; every other failure becomes
				// NoService.
				throw new PosControlException(e.Message, (ErrorCode)(-1), e);				
			}
			catch(System.Exception e)
			{
				throw new PosControlException("Could not create an instance.", ErrorCode.NoService, e);
			}

			try
			{
				// シンボロジーインフォ取得・スキャンデータデコーダにセット
				BaseSymbologyInfo cBasesymbologyInfo = this.GetSymbologyInfo();
				m_objScanDataDecoder.SetSymbologyInfo(cBasesymbologyInfo);
			}
			catch (ScanDataDecoderException e)
			{
				throw new PosControlException("Open()", (ErrorCode)(-1), e);
			}
		}
		
		/// <summary>
		/// Openメソッド内で呼ばれる 統計情報初期化のデフォルト実装
		/// </summary>
		protected void InitializeStatistics() 
		{
			// Setup is skipped only when both capabilities and the support flag are all false.
			// DeleteStatistics uses the same test, so the two stay paired as long as the flags are
			// unchanged.
			if(!m_objProperties.GetCapStatisticsReporting() && !m_objProperties.GetCapUpdateStatistics() && !m_bSupportStatistics)
			{
				//	統計情報が存在しない
				return;
			}

			// Capability 設定
			m_objServiceHelper.SetCapability(m_objProperties.GetCapStatisticsReporting(), m_objProperties.GetCapUpdateStatistics());
			// 保存データ解析用クラス設定
			m_objServiceHelper.CreateDataStruct(
				m_strStatisticsClassName, m_strStatisticsAssemblyName, "", "", 0, base.CommonProperties.DeviceName);
			// 統計情報保存用インスタンス生成
			m_objServiceHelper.CreateStatisticsInstance(null);
		}

		/// <summary>
		/// Openメソッド内で呼ばれる 統計情報破棄のデフォルト実装
		/// </summary>
		protected void DeleteStatistics()
		{
			if(!m_objProperties.GetCapStatisticsReporting() && !m_objProperties.GetCapUpdateStatistics() && !m_bSupportStatistics)
			{
				//	統計情報が存在しない
				return;
			}
			// Data is saved before the statistics instance is deleted.
			m_objServiceHelper.SaveStatisticsData(true);
			m_objServiceHelper.DeleteStatisticsInstance();
		}
		
		/// <summary>
		/// Closeメソッド内で呼ばれるリソース開放のデフォルト実装
		/// </summary>
		protected virtual void FinalizeDevice()
		{
			// Drops the decoder and the receive buffer and empties both symbology lists before
			// nulling them; InitializeConfig and InitializeProperties recreate them on the next
			// Open.
			m_objScanDataDecoder = null;
			m_abyReceiveBuff = null;

			if (m_avSymbologyInfo[0] != null)
			{
				m_avSymbologyInfo[0].RemoveRange(0, m_avSymbologyInfo[0].Count);
				m_avSymbologyInfo[0] = null;
			}

			if (m_avSymbologyInfo[1] != null)
			{
				m_avSymbologyInfo[1].RemoveRange(0, m_avSymbologyInfo[1].Count);
				m_avSymbologyInfo[1] = null;
			}
		}

		/// <summary>
		/// デバイスとの接続を開始する
		/// </summary>
		protected virtual void OpenPort()
		{
			// The port is opened before the four handlers are attached. If it throws, no handler
			// is attached, the failure is counted under ID 1012, and the mapped exception reaches
			// Claim.
			try
			{
				// ポートオープン
				m_objPort.OpenPort();						
				// イベントハンドラ登録
				m_objPort.DataEvent += new CommDataOccurred(CommDataOccurred);
				m_objPort.PortEvent += new CommPortOccurred(CommPortOccurred);
				m_objPort.PowerEvent += new CommPowerOccurred(CommPowerOccurred);
				m_objPort.SendEvent += new CommSendOccurred(CommSendOccurred);
			}
			catch(CommControlException e)
			{
				// I/Fエラー追加
				m_objServiceHelper.CountData(1012, 1);
				
				throw (CreatePosControlException(e));
			}
		}

		/// <summary>
		/// デバイスと切断を行う
		/// </summary>
		protected virtual void ClosePort()
		{
			// Handlers are detached before the port closes. Comm errors are ignored so Release
			// still clears input and releases the claim.
			try
			{
				// イベントハンドラ削除
				m_objPort.DataEvent -= new CommDataOccurred(CommDataOccurred);
				m_objPort.PortEvent -= new CommPortOccurred(CommPortOccurred);
				m_objPort.PowerEvent -= new CommPowerOccurred(CommPowerOccurred);
				m_objPort.SendEvent -= new CommSendOccurred(CommSendOccurred);	
				
				// ポートクローズ
				m_objPort.ClosePort();		
			}
			catch(CommControlException)
			{
				;
			}
		}

		/// <summary>
		/// データイベントが発生するように設定する
		/// ヘルスチェック中は何もしない
		/// </summary>
		/// <param name="iStatus">イベント引数に設定するStatus値</param>
		/// <param name="abyData">イベント引数に設定するそデータ値</param>
		protected virtual void SetDataEvent(int iStatus, byte[] abyData)
		{
			// ヘルスモードはDataEvent発行抑える
			if(m_objServiceHelper.IsHealthMode())
			{
				// In health mode, the frame text is shown in the dialog as a completed check, and
				// nothing is queued or counted.
				string strMessage = CommonConvert.ToString(abyData);
				SetHealthMessage("Complete", strMessage, false, 0);
				return;
			}

			// The frame is stored under the new event's ID before the event is queued, so
			// PreFireEvent finds it when the event is delivered.
			Hashtable cData = Hashtable.Synchronized(m_vReceiveData);

			DataEventArgs objDataEvent = new DataEventArgs(iStatus);
			cData.Add(objDataEvent.EventId, abyData);
			this.QueueEvent(objDataEvent);

			// With AutoDisable, the device is disabled after each frame, so CommDataOccurred
			// ignores later callbacks until the device is enabled again.
			if(this.AutoDisable == true)
			{
				DeviceEnabled = false;
			}

			// 入力回数加算
			m_objServiceHelper.CountData(7001, 1);
		}

		/// <summary>
		/// エラーイベントが発生するように設定する
		/// ヘルスチェック中は何もしない
		/// </summary>
		/// <param name="iErrorCodeExtended">イベント引数に設定する値</param>
		protected virtual void SetErrorEvent(int iErrorCodeExtended)
		{
			// 現在のErrorCodeExtended値を保存
			int iSendErrorCodeExtended = iErrorCodeExtended;
			// For example, SetErrorEvent(6001) with two data events pending queues 6003 and
			// InputData instead of 6001 and Input. In both cases the code is Failure and the
			// response is ContinueInput.
			ErrorLocus objErrorLocus = ErrorLocus.Input;
			
			// デバイスからの通信状態受信中で、データが残されている場合はErrorCodeExtended = 6003(読み込みデータ残り)を送る
			if(this.DataCount > 0)
			{
				iSendErrorCodeExtended = 6003;
				objErrorLocus = ErrorLocus.InputData;
			}

			DeviceErrorEventArgs devErr = new DeviceErrorEventArgs(
				ErrorCode.Failure,
				iSendErrorCodeExtended, 
				objErrorLocus,
				ErrorResponse.ContinueInput
				);
			base.QueueEvent(devErr);
		}

		/// <summary>
		/// ステータス変更情報が発生するように設定する
		/// </summary>
		/// <param name="iStatus">イベント引数に設定する値</param>
		protected virtual void SetStatusUpdateEvent(int iStatus)
		{
			lock(this)
			{
				// The raw status is mapped to a stored power state using the port settings. The
				// event value comes from the separate GetEventPowerStatus mapping, so the two can
				// differ.
				int iPowerStatus;

				// Status設定
				iPowerStatus = CommHelper.GetPowerStatus(iStatus, m_objProperties.GetCapPowerReporting(), m_objPortInitStruct);

				// 前回送信分と同じ場合は何もしない
				if (m_objProperties.GetPowerState() == iPowerStatus)
				{
					// Repeated reports of the same state produce no event.
					return;
				}

				// 今回値を保存
				m_objProperties.SetPowerState(iPowerStatus);

				// Offlineは無し
				if(iStatus !=  -1)
				{
					// イベント発行
					iPowerStatus = CommHelper.GetEventPowerStatus(iStatus, m_objProperties.GetCapPowerReporting(), m_objPortInitStruct);
					// Reached only for a raw status other than -1; a -1 from a failed power query
					// changes the stored state without an event.
					StatusUpdateEventArgs objStctusUpdateEvent = new StatusUpdateEventArgs(iPowerStatus);
					base.QueueEvent(objStctusUpdateEvent);
				}
			}
		}

		/// <summary>
		/// ヘルスメッセージのセット
		/// </summary>
		/// <param name="strMessage">メッセージ</param>
		/// <param name="strText">テキスト部分に表示する文字列</param>
		/// <param name="bError">エラー判定  true ：エラー false：コンプリート</param>
		/// <param name="iExtendError">エラー時のExtendErrorNumber</param>
		protected virtual void SetHealthMessage(string strMessage, string strText,bool bError, int iExtendError)
		{
			// ヘルスチェック用ではない
			if(!m_objServiceHelper.IsHealthMode())
			{
				// Outside health mode this does nothing, so callers need not check first.
				return;
			}
			
			// The dialog title and text are set first, then the result: an error carries the
			// message with Failure and the extended code, and otherwise the check is marked
			// complete.
			BaseCheckHealth health = m_objServiceHelper.GetHealthDialog();
			//Dialogタイトルに表示する文字列をセット
			health.SetMessage(strMessage);
			//Dialogのテキスト部分に表示する文字列をセット
			health.SetTextField(strText);

			//「エラー発生」か「正常終了」かをセット
			if(bError)
			{
				//エラーを設定
				health.SetError(new PosControlException( strMessage
					, ErrorCode.Failure 
					, iExtendError ));
			}
			else
			{
				//正常終了
				health.SetComplete();
			}
		}

		/// <summary>
		/// デバイスを使用可としたあとに実行する固有の処理を行う
		/// </summary>
		protected virtual void PerformDeviceEnabled()
		{

		}
		/// <summary>
		/// 全受信データ初期化
		/// </summary>
		protected virtual void RemoveAllReceiveData()
		{
			if(m_vReceiveData != null)
			{
				// Clears the stored frames through the table's synchronized wrapper; the
				// partial-frame buffer is emptied after that.
				Hashtable cData = Hashtable.Synchronized(m_vReceiveData);
				cData.Clear();
				cData = null;
			}
			
			m_abyReceiveBuff = new byte[0];
		}

		/// <summary>
		/// 保存されている受信データを取得する
		/// </summary>
		/// <param name="iIndex">検索インデックス</param>
		/// <returns>データ配列(データが取れない場合は空配列)</returns>
		protected virtual byte[] GetReceiveDataAt(int iIndex)
		{
			byte[] abyData = null;

			// Reading removes the entry, so each frame is delivered once; an unknown ID gives an
			// empty array, not null.
			Hashtable cData = Hashtable.Synchronized(m_vReceiveData);
			if(cData.ContainsKey(iIndex))
			{
				abyData = (byte[])cData[iIndex];
				cData.Remove(iIndex);
			}
			else
			{
				abyData = new byte[0];
			}

			return abyData;
		}

		/// <summary>
		/// SymbologyInfo構築処理
		/// </summary>
		/// <returns>BaseSymbologyInfoオブジェクト</returns>
		protected virtual BaseSymbologyInfo GetSymbologyInfo()
		{
			// ワーク変数初期化
			BaseSymbologyInfo cBaseSymbologyInfo = new SymbologyInfo();
			string strSymName = null;
			int iSymValue = 0;
			// The two lists are parallel: entry i of the first is a symbology name as a string,
			// and entry i of the second is its value as an int. The first Add that throws stops
			// the loop, and the info built so far is returned.
			int iCount = m_avSymbologyInfo[0].Count;
			//対応するシンボロジーの配列作成
			for (int iIndex = 0 ; iIndex < iCount ; iIndex++)
			{
				if (iIndex >= iCount)
				{
					break;
				}
				strSymName = (string)m_avSymbologyInfo[0][iIndex];
				iSymValue = (int)m_avSymbologyInfo[1][iIndex];
				try
				{
					cBaseSymbologyInfo.Add(strSymName, iSymValue);
				}
				catch (ScanDataDecoderException)
				{
					break;
				}
			}
			return cBaseSymbologyInfo;
		}

		/// <summary>
		/// 16進数文字列を解析してバイト配列に変換する
		/// </summary>
		/// <param name="strData">解析文字列</param>
		/// <returns>バイト配列（解析できなかった場合は PosControlException発行）</returns>
		protected virtual byte[] ParseBytes(string strData)
		{
			// Parses a comma list of hex bytes, so 0x02,0x0d gives {0x02, 0x0D}. Each item must be
			// exactly four characters and start with lower-case 0x, so 0X0D or a space after a
			// comma fails with NoService; an empty string gives an empty array.
			if(strData.Length == 0)
			{
				return new byte[0];
			}
			
			// カンマで分割
			string[] strArrayBase;
			char[] chStr = {','};
			strArrayBase = strData.Split(chStr);

			// バイト配列にコンバート
			byte[] abyData = new byte[strArrayBase.Length];
			
			bool bErrorFlag = false;
			for (int index = 0 ; index < strArrayBase.Length ; index++)
			{
				// 先頭からの固定長と接頭語を確認して数値化する
				if(strArrayBase[index].Length != 0x04)
				{
					bErrorFlag = true;
					break;
				}
				if(!strArrayBase[index].StartsWith("0x"))
				{
					bErrorFlag = true;
					break;
				}
				// Non-hex digits such as 0xzz make Convert.ToByte throw FormatException rather
				// than a PosControlException.
				abyData[index] = Convert.ToByte(strArrayBase[index].Substring(2, 2), 16);
			}

			if(bErrorFlag)
			{
				throw new PosControlException("Value is illegal." + "configuration.", ErrorCode.NoService);
			}

			return abyData;
		}

		/// <summary>
		/// バイト配列を比較するメソッド
		/// </summary>
		/// <param name="abyBase">比較する用の配列</param>
		/// <param name="abySource">比較される対象の配列</param>
		/// <param name="iStart">比較開始地点</param>
		/// <returns>true を返した場合は同じである</returns>
		protected virtual bool IsByteArrayEquals(byte[] abyBase, byte[] abySource, int iStart)
		{
			// 比較対象が基準情報の長さに満たない or 開始位置が残りのバイト数を超えている場合
			if((abySource.Length - iStart < abyBase.Length)
				|| (iStart >= abySource.Length))
			{
				// False when fewer than abyBase.Length bytes remain from iStart, or when iStart is
				// past the end. For a base of length 2, a source of length 5 and iStart 4, 5-4=1
				// is below 2, so the result is false; an empty base matches at any valid start.
				return false;
			}

			bool bRetVal = true;
			for(int index = 0 ; index < abyBase.Length ; index++)
			{
				if(abyBase[index] != abySource[index + iStart])
				{
					bRetVal = false;
					break;
				}
			}

			return bRetVal;
		}

		/// <summary>
		/// 通信系例外クラスからOPOS例外を生成する
		/// </summary>
		/// <param name="orgException"><c>CommControlException</c>の参照 </param>
		/// <returns><c>PosControlException</c>の参照 </returns>
		protected PosControlException CreatePosControlException(CommControlException orgException)
		{
			// Maps a comm error code to a UPOS error code, extended code and fixed message. Codes
			// not listed keep the original message with error code -1 and extended code 0, and the
			// original exception is kept as the inner exception.
			int iCommErrorCode = orgException.GetErrorCode();
			string strMessage = orgException.Message;
			
			ErrorCode iErrorCode;
			int iErrorCodeExtended;

			switch(iCommErrorCode)
			{
				case 11:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 1005;
					strMessage = "The port is already open.";
					break;
				case 3:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 1001;
					strMessage = "The port name is illegal, or couldn't be connected to the device.";
					break;
				case 13:
					iErrorCode = ErrorCode.Offline;
					iErrorCodeExtended = 0;
					strMessage = "The device is busy.";
					break;
				case 21:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 0;
					strMessage = orgException.Message;
					break;
				case 20:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 1005;
					strMessage = orgException.Message;
					break;
				case 7:
					iErrorCode = ErrorCode.NoService;
					iErrorCodeExtended = 0;
					strMessage = "The contents of the initialization information class are illegal.";
					break;
				case 10:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 0;
					strMessage = "Failed the native method processing.";
					break;
				case 2:
					iErrorCode = ErrorCode.Closed;
					iErrorCodeExtended = 0;
					strMessage = "It is not initialized.";
					break;
				case 4:
					iErrorCode = ErrorCode.NotClaimed;
					iErrorCodeExtended = 0;
					strMessage = "The port is not open.";
					break;
				case 9:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 1003;
					strMessage = "The setting is not supported.";
					break;
				case 8:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 1004;
					strMessage = "Parameter is illegal.";
					break;
				case 5:
					iErrorCode = ErrorCode.Offline;
					iErrorCodeExtended = 1001;
					strMessage = "The port is being used by the other system.";
					break;
				case 12:
					iErrorCode = ErrorCode.NoHardware;
					iErrorCodeExtended = 0;
					strMessage = "The power supply of the device is off.";
					break;
				case 6:
					iErrorCode = ErrorCode.Illegal;
					iErrorCodeExtended = 0;
					strMessage = "Failed in the acquisition of the input/output stream.";
					break;
				default:
					iErrorCode = (ErrorCode)(-1);
					iErrorCodeExtended = 0;
					break;
			}
			return new PosControlException(strMessage,iErrorCode,iErrorCodeExtended,orgException);
		}
		#endregion
		
		/// <summary>
		/// CheckHealthにより自動的に起動するExternalCheckメソッド
		/// </summary>
		public void DoCheckHealthExternal()
		{
		}
		
		/// <summary>
		/// CheckHealthにより自動的に起動するInteractiveCheckメソッド
		/// </summary>
		public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
		{
		}
		
		/// <summary>
		/// CheckHealthにより自動的に起動するInternalCheckメソッド
		/// </summary>
		public void DoCheckHealthInternal()
		{
		}

		/// <summary>指定されたプロパティ値をサービスオブジェクトから取得します</summary>
		/// <param name="strPropertyName">プロパティの名称</param>
		public virtual string GetPropertyValue(string strPropertyName)
		{
			string strPropertyValue = "";
			// deviceCategory and jposVersion come from the ServiceObjectAttribute on this class,
			// and any other name is looked up as a configuration property. jposVersion is
			// major.minor, so 1 and 14 give 1.14.
			switch (strPropertyName)
			{
				case "deviceCategory":
					// Needs a ServiceObjectAttribute; without one GetServiceObjectAttribute
					// returns null and this line throws.
					strPropertyValue = this.GetServiceObjectAttribute().Type.ToString();
					break;
				case "jposVersion":
					int Major = this.GetServiceObjectAttribute().UposVersionMajor;
					strPropertyValue = Major.ToString();
					strPropertyValue = strPropertyValue + "." + this.GetServiceObjectAttribute().UposVersionMinor.ToString();
					break;
				default:
					strPropertyValue = this.GetConfigurationProperty(strPropertyName);
					break;
			}
			return strPropertyValue;
		}

		/// <summary>指定カテゴリーの ServiceObject の属性を知る。</summary>
		protected ServiceObjectAttribute GetServiceObjectAttribute() 
		{
			System.Type t = this.GetType();

			// Inherited attributes are included, and the first ServiceObjectAttribute found is
			// returned, or null when there is none.
			object[] attributes = t.GetCustomAttributes(true); //inherit使用
			ServiceObjectAttribute soa = null;
			foreach (object attribute in attributes)
			{
				if (attribute is ServiceObjectAttribute)
				{
					soa = (ServiceObjectAttribute)attribute;
					break;
				}
			}

			return soa;
		}
	}
}
