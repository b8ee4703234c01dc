using System;
using System.Collections;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security;
using Microsoft.PointOfService;
using Microsoft.PointOfService.ControlBase;
using Opos.PointOfService.BasicShimServiceObjects;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.upos;
using jp.co.mivolix.upos.pntr.cmd;
using jp.co.mivolix.upos.pntr.init;
using jp.co.mivolix.upos.pntr.io;
using jp.co.mivolix.upos.pntr.nv;
using jp.co.mivolix.upos.pntr.prop;
using jp.co.mivolix.upos.pntr.state;
using jp.co.mivolix.upos.firm;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using Factory = jp.co.mivolix.upos.pntr.image.ImageControlFactory;
using jp.co.mivolix.upos.stat;
using Service.jp.co.mivolix.upos;
using CheckHealthCallback = jp.co.mivolix.upos.core.v1_14_0001T1.CheckHealthCallback;
using CommonProperties = jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties;
using CommonServiceHelper = jp.co.mivolix.upos.core.v1_14_0001T1.CommonServiceHelper;

namespace jp.co.mivolix.upos.pntr
{
	/// <summary>
	/// 概 要 : POSプリンタサービスオブジェクトの各プラットフォーム共通クラス。
	/// 　　　　：PosPrinterShimBasic継承のPOSプリンタUnifiedPOS I/F。
	/// </summary>
	public abstract partial class CommonPrinterService : PosPrinterShimBasic,
        BaseAccessToService, CheckHealthCallback, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
	{
		#region 保護定数(継承クラスからのアクセス)
		/// <summary>ネイティブDLL名</summary>
		protected const String FNA_MODULE_NAME = "CSjp_co_mivolix_upos_firm_FirmNativeAccess.dll";
		#endregion


		#region 保護変数(継承クラスからのアクセス)
		//各種ｸﾗｽ
		/// <summary>バージョン情報、Entry、State管理クラス</summary>
		protected UPOSEntry m_objEntry;
		/// <summary>プロパティクラス</summary>
		protected PrinterCommonProperties m_objProperties;
		/// <summary>XMLパーサ</summary>
		protected XMLParser m_objXMLParser;
		/// <summary>XML共通データ取得用</summary>
		protected BaseXMLDeviceInfo m_objXMLDeviceInfo;
		/// <summary>ポート設定情報ｸﾗｽ</summary>
		protected PortInitStruct m_objPortInitStruct;
		/// <summary>デバイス入出力制御ｸﾗｽ</summary>
		protected BasePortControl m_objPort;
		/// <summary>デバイス設定ｸﾗｽ</summary>
		protected BasePrinterSetting m_objDeviceSetting;
		/// <summary>デバイス設定ｸﾗｽ（前設定初期化用）</summary>
		protected BasePrinterSetting m_objPrinterSetting;
		/// <summary>状態監視ｸﾗｽ</summary>
		protected BasePrinterState m_objConfirmState;
		/// <summary>デバイス性能情報ｸﾗｽ</summary>
		protected DeviceCapabilityStruct m_objCapStruct;
		/// <summary>返答解析クラス</summary>
		protected BasePrinterResponseAnalyzer m_objResponseAnalyzer;
		/// <summary>デバイス出力機能ｸﾗｽ</summary>
		protected BaseOutputToPrinter m_objOutputToPrinter;
		/// <summary>非同期用データキュークラス</summary>
		protected AsyncDataQueue m_objDataQueue;
		/// <summary>非同期スレッド制御クラス</summary>
		protected AsyncThread m_objAsyncThread;
		/// <summary>デバイス初期化ｸﾗｽ</summary>
		protected BasePrinterInitialization m_objPrinterInit;
		/// <summary> UposException作成クラス</summary>
		protected BaseUPOSExceptionCreator m_objUPOSExceptionCreator;
		/// <summary>NV画像制御クラス</summary>
		protected NVImageControl m_objNVControl;
		/// <summary>画像制御クラス生成フラグ</summary>
		protected Factory m_objImageControlFactory;
		/// <summary>印字中のStatisticsデータ</summary>
		protected StatisticsPrintStruct m_objPrintStruct;
		
		//共通対応用ﾌﾗｸﾞ
		/// <summary>ﾀﾞｳﾝﾛｰﾄﾞ残容量</summary>
		protected int m_iDownloadFreeSize = 0;
		/// <summary>返答データ</summary>
		protected byte[] m_abyResponseData = null;
		/// <summary>Code128の種類</summary>
		protected int m_iCode128Type = 0;
		/// <summary>ビットマップ出力時の閾値変換方法</summary>
		protected int m_iBinaryConversion = 0;
		/// <summary>対象機種機能フラグ</summary>
		protected int m_iSupportFunction = 0;
		/// <summary>削除処理中フラグ</summary>
		protected volatile bool m_bCancelSlip = false;
		/// <summary>EnableからDisableへの遷移時フラグ</summary>
		protected volatile bool m_bClearError = false;
		/// <summary>初期化コマンド</summary>
		protected byte[] m_abyInitializeCommand = null;
		/// <summary>初期化後のパワーカウンタ</summary>
		protected int m_iResetCounter = 0;
		/// <summary>オープンエラーリカバリ用エラーカウント</summary>
		protected int m_iClaimErrorCount = 0;
		/// <summary>DirectIO送信時の時刻</summary>
		protected long m_lDirectIOOutputTime = 0;
		/// <summary>EscOnSlipStartリジェクト返答データフラグ</summary>
		protected bool m_bCreateResponseCommand = false;
		/// <summary>Xmlファイルを上書き保存した際に変換文字列の最しに改行飲み出力する為のフラグ。</summary>
		protected bool m_bAppendLF = true;

		/// <summary>変換文字列用Hashtable</summary>
		//			Key = CharactorSetの数値 Value = ECSコード
		protected Hashtable m_objInternalCharList = null;

		// XMLスキーマから取得したデバイス情報
		/// <summary>ローカルファームウェア機能対応</summary>
		protected bool m_bCapFirmwareSupport = false;
		/// <summary>内蔵ブザー機能対応機種</summary>
		protected bool m_bSupportBuzzer = false;
		
		// XMLファイルから取得したO/S依存情報
		/// <summary>接続方法</summary>
		protected int m_iXmlPortType = 0;
		/// <summary>統計情報対応</summary>
		protected bool m_bXmlSupportStats = true;
		/// <summary>仕様とPropertyの値が異なる場合の返却値</summary>
		protected int m_iXmlJposCompatible = 0;
		/// <summary>比較処理のﾒﾓﾘｽｲｯﾁの状態</summary>
		protected int m_iXmlMemorySwitch = 0;
		/// <summary>エラー通知発生時にメモリスイッチを変更するか</summary>
		protected int m_iXmlOutputErrorOption = 0;
		/// <summary>2バイト文字</summary>
		protected int m_iXmlTwoByteCharacter = 0;
		/// <summary>2色ﾌﾟﾘﾝﾄ</summary>
		protected bool m_bXmlTwoColor = false;
		/// <summary>2色目の色</summary>
		protected int m_rgbXmlCustom1Color = 0x00000000;
		/// <summary>中間調処理方式</summary>
		protected int m_iXmlHalftone = 0;
		/// <summary>NVRAM保存設定</summary>
		protected bool m_bXmlUsedNVRAM = false;
		/// <summary>逆方向の排紙動作</summary>
		protected bool m_bXmlSlpReverseEject = false;
		/// <summary>ECSによる文字体系を使用</summary>
		protected bool m_bXmlUsedInterCharacterSet = false;
		/// <summary>Slip一括印刷時のクランプ動作待ち時間</summary>
		protected int m_iXmlSlipClampTime = 0;
		/// <summary>ファームウェア対応</summary>
		protected bool m_bXmlSupportFirmware = false;
		/// <summary>ファームウェア取得進捗率</summary>
		protected int m_iXmlFirmProgressRange = 0;
		/// <summary>ファームウェア取得進捗情報記録</summary>
		protected bool m_bXmlFirmRecordLog = false;
		/// <summary>ファームウェア取得すべての進捗率通知</summary>
		protected bool m_bXmlFirmNotifyAllProgressEvents = false;
		/// <summary>ファームウェア取得進捗情報ログファイル名</summary>
		protected String m_strXmlFirmLogFileName = null;
		/// <summary>ファームウェア取得進捗情報ログファイルサイズ</summary>
		protected int m_iXmlFirmLogFileSize = 0;
		/// <summary>内蔵ブザー機能対応</summary>
		protected bool m_bXmlSupportBuzzer = false;
		
		// アセンブリクラス
		/// <summary>返答解析クラス名</summary>
		protected String m_strXmlResAnalyzeClass = null;
		/// <summary>データ出力クラス名</summary>
		protected String m_strXmlOutputClass = null;
		/// <summary>非同期スレッドクラス名</summary>
		protected String m_strXmlAsyncThreadClass = null;
		/// <summary> 例外生成クラス名</summary>
		protected String m_strXmlExceptionClass = null;
		/// <summary>初期化クラス名</summary>
		protected String m_strXmlInitClass = null;
		/// <summary>コマンドセットクラス名</summary>
		protected String m_strXmlCmdSetClass = null;
		/// <summary>通常印刷コマンドクラス名</summary>
		protected String m_strXmlNormalClass = null;
		/// <summary>トランザクション関連コマンドクラス名</summary>
		protected String m_strXmlTransClass = null;
		/// <summary>回転印刷関連コマンドクラス名</summary>
		protected String m_strXmlRotateClass = null;
		/// <summary>ページモード関連コマンドクラス名</summary>
		protected String m_strXmlPageModeClass = null;
		/// <summary>Statistics関連コマンドクラス名</summary>
		protected String m_strXmlStatisticsClass = null;
		/// <summary>Firmware関連コマンドクラス名</summary>
		protected String m_strXmlFirmwareClass = null;

		/// <summary>返答解析クラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlResAnalyzeClassAssem = null;
		/// <summary>データ出力クラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlOutputClassAssem = null;
		/// <summary>非同期スレッドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlAsyncThreadClassAssem = null;
		/// <summary> 例外生成クラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlExceptionClassAssem = null;
		/// <summary>初期化クラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlInitClassAssem = null;
		/// <summary>コマンドセットクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlCmdSetClassAssem = null;
		/// <summary>通常印刷コマンドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlNormalClassAssem = null;
		/// <summary>トランザクション関連コマンドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlTransClassAssem = null;
		/// <summary>回転印刷関連コマンドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlRotateClassAssem = null;
		/// <summary>ページモード関連コマンドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlPageModeClassAssem = null;
		/// <summary>Statistics関連コマンドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlStatisticsClassAssem = null;
		/// <summary>Firmware関連コマンドクラスにアセンブリ名も含めたフルネーム</summary>
		protected String m_strXmlFirmwareClassAssem = null;

		/// <summary>Service共通の処理をまとめたユーティリティクラス</summary>
		protected CommonServiceHelper m_objServiceHelper;
		/// <summary>デバイス初期化ｸﾗｽ(OPEN時)</summary>
		protected BasePrinterInitialization m_objPrinterPreInit = null;

		/// <summary>OPEN時に初期化コマンドを送信したかのチェック用</summary>
		protected bool m_bInitialized;
		/// <summary>最初のEnableが成功した時に1に設定される</summary>
		protected bool m_bDuringDeviceEnabled;
		/// <summary>InitializeDevice()完了チェックを行ったかのチェック用</summary>
		protected bool m_bStatusUpdateDone;
		/// <summary>初期化が終わって初めてDevice.Enableを実行する時に1に設定される</summary>
		protected bool m_bInitNotifyStatusUpdate;
		/// <summary>開発用 スタート時間計測用変数</summary>
		protected int m_iDevelopmentStartTmp;

		/// <summary>返答中ACKタイムアウト　リカバリー用フラグ</summary>
		protected int m_iCheckError = -1;

		/// <summary>返答中ACKタイムアウト　経過時間判定用</summary>
		protected long m_lStartTimeForCheck = 0;

		#endregion

		#region ネイティブ関数宣言
		/// <summary>
		/// 概 要 : ネイティブDLLの関数呼び出し
		/// </summary>
		[DllImport(FNA_MODULE_NAME, EntryPoint = "T")]
		protected static extern int T(byte[] abyData, int iValue1, int iValue2);
		#endregion

		#region 抽象メソッド(継承クラスで実装)
		/// <summary>コマンドクラスのインスタンス生成</summary>
		protected abstract void CreateCommandInstance();
		/// <summary>イメージコマンド構造体の生成</summary>
		protected abstract void CreateImageCommandStruct();
		/// <summary>バーコードリストの設定</summary>
		protected abstract void SetBarCodeList();
		/// <summary>共通プロパティの初期化</summary>
		protected abstract void InitializeCommonProperties();
		/// <summary>Journalプロパティの初期化</summary>
		protected abstract void InitializeJournalProperties();
		/// <summary>Receiptプロパティの初期化</summary>
		protected abstract void InitializeReceiptProperties();
		/// <summary>Slipプロパティの初期化</summary>
		protected abstract void InitializeSlipProperties();
		/// <summary>使用コマンドの初期化</summary>
		protected abstract void InitializeUsingCommand();
		/// <summary>プロパティの更新</summary>
		protected abstract void UpdateProperties();
		/// <summary>使用コマンドの更新</summary>
		protected abstract void UpdateUsingCommand();
		#endregion

		#region デリゲート宣言(Device共通プロパティ継承)
		/// <summary>エラーチェックイベントハンドラ用デリゲート</summary>
		protected event DeviceErrorEventHandler ServiceErrorEvent;
		#endregion

		#region プロパティ実装(POSPrinter共通)

		/// <summary>
		/// 概 要 : 電源ﾓﾆﾀﾘﾝｸ状態
		/// </summary>
		public override Microsoft.PointOfService.PowerNotification PowerNotify
		{
			// The getter returns the base value without any open check.
			get
			{
				return base.PowerNotify;
			}
			// No open check in the setter, so the value is stored in both places even before open.
			set
			{
				// The base value is set first and then copied into the property object, which
				// keeps its own copy for the rest of the service to read.
				base.PowerNotify = value;

				//設定内容保持
				m_objProperties.SetPowerNotify((int)value);
			}
		}

		/// <summary>
		/// 概 要 : 電源状態
		/// </summary>
		public override Microsoft.PointOfService.PowerState PowerState
		{
			// Power state requires only an open device, so it can be read before claim or enable.
			get
			{
				//Openチェック
				CheckOpen();

				// The stored integer is cast straight to the enum, so it must hold a valid
				// PowerState value.
				return (Microsoft.PointOfService.PowerState)m_objProperties.GetPowerState();
			}
		}
		
		/// <summary>
		/// 概 要 : サポートするOutputのID
		/// </summary>
		public override int OutputId
		{
			// Needs only an open device; the returned value is the stored one and is not read from
			// the printer.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetOutputID();
			}
		}

		/// <summary>
		/// 概 要 : デバイスが使用可能な状態かどうか
		/// </summary>
		public override bool DeviceEnabled
		{
			// Reading the state needs only an open device; the setter needs claim as well.
			get
			{
				//Openチェック
				CheckOpen();

				//継承クラスから取得
				return base.DeviceEnabled;
			}
			// The setter always needs open and claim, even when it ends up changing nothing.
			set
			{
				// Enabling and disabling are serialized on this instance, so the power check, the
				// stored state and the initialization sequence below cannot interleave with a
				// second caller.
				lock (this)
				{
					//Open-Claim済みチェック
					CheckOpenClaim();

					// The returned string picks between two enable flows: "false" runs the power
					// check and the first-time initialization sequence, "true" goes straight to
					// EnableDevice. Any other value stores the new state and skips both enable
					// flows, though disabling still reaches DisableDevice.
					String strFlag = CommonProperties.GetUposVersion();
					if (strFlag == "false")
					{
						try
						{
							// The power check runs only when enabling from a disabled state;
							// asking the port for its power status on any other transition would
							// be an extra device round trip with no effect.
							if (value && m_objPort.GetPowerStatus() == 4 && !base.DeviceEnabled)
							{
								// A power status of 4 is treated as power off here, so enabling
								// fails up front instead of starting initialization against a
								// device that cannot answer.
								throw new PrinterStateException(2002, "The power supply of the device is off.");
							}
						}
						catch (jp.co.mivolix.pos.comm.v3_0001.CommControlException ex)
						{
							// A communication failure during the power query is turned into the
							// same power-off error only for this exact message and only while
							// still disabled; any other CommControlException falls out of this
							// inner try unchanged.
							try
							{
								if (!base.DeviceEnabled &&
									ex.Message == "Enpc response was incorrect.")
								{
									throw new PrinterStateException(2002, "The power supply of the device is off.");
								}
							}
							catch (PrinterStateException ex1)
							{
								// Both catch paths wrap the state error with the same creator and
								// the same false flag, so the caller sees one error code for power
								// off whether it came from the status value or from the failed
								// response.
								throw m_objUPOSExceptionCreator.CreatePosControlException(ex1, false);
							}
						}
						catch (PrinterStateException ex)
						{
							throw m_objUPOSExceptionCreator.CreatePosControlException(ex, false);
						}
					}
					
					//値が同じなら変更なし
					if (base.DeviceEnabled == value)
					{
						// Setting the value it already has returns before any initialization or
						// disable work, so repeated enables never resend the initialization
						// command.
						return;
					}

					//値を保持
					base.DeviceEnabled = value;

					//XMLにて処理を分けるかどうか
					if (strFlag == "true")
					{
						// In the "true" flow the status-update check is reset on every real
						// transition, so it runs again after the next enable.
						m_bStatusUpdateDone = false;
					}

					//EnableをTrueにした場合
					if ( value )
					{
						// Cleared on each enable so the first status update after initialization
						// is reported again for this enable.
						m_bInitNotifyStatusUpdate = false;

						//初期化クラスにState保持クラスの設定
						if (m_objPrinterInit != null)
						{
							// The initialization object gets this service before any
							// initialization call below, since it works through the service during
							// InitializeDevice and the progress checks.
							m_objPrinterInit.Set_service(this);
						}

						//XMLを参照して処理を分けているか判断
						//  データ通信の有無は追加的な条件とする
						if (strFlag == "false")
						{
							// The output objects are built before the initialization command is
							// sent, and m_bDuringDeviceEnabled records that an enable has gone
							// through this path.
							CreateOutputInstance();
							m_bDuringDeviceEnabled = true;

							//Enable前の初期化処理(フラグが未初期化の場合)
							if (!m_bInitialized)
							{
								//前回の電源Off状態の取得
								int iPowerCounter = m_objPrinterInit.GetResetCounter();
								//カウントアップ
								iPowerCounter++;
								//初期化イベント前にカウンタ変数を設定
								m_objResponseAnalyzer.SetPowerCounter(iPowerCounter);
								//リセットカウンタを保持
								m_iResetCounter = iPowerCounter;
								//初期化コマンド送信
								m_objPrinterInit.InitializeDevice(iPowerCounter);

								//初期化中の場合
								if (m_objPrinterInit.CheckInitializeProgress(iPowerCounter) != 2)
								{
									//初期化イベント(Reporting)
									m_objServiceHelper.NotifyInitialization(true, iPowerCounter);
									//一旦初期化中状態に戻します
									m_objConfirmState.StartInitialize(iPowerCounter);
								}
								//初期化確認処理
								if (!m_bInitialized)
								{
									// A failure while checking initialization is swallowed on
									// purpose so the status update below still runs and the enable
									// is not rolled back.
									try
									{
										//初期化中かの確認
										CheckInitialized();
									}
									catch(Exception){;}
									//返却されるステータスを更新
									DeviceStatusUpdate();
									// While the device is still initializing, the setter returns
									// here without calling EnableDevice; DeviceEnabled is already
									// true, and the status update reports the initializing state
									// to the caller.
									return;
								}
							}
							else
							{
								//Enableを有効にして終了
								EnableDevice();
								// When initialization already happened at open time, enabling only
								// turns the device on and sends no reset command; the power
								// counter stays as it was.
								return;
							}
						}
						//XMLを参照して処理を分けている場合
						else if (strFlag == "true")
						{
							//Enableを有効にして終了
							EnableDevice();
							// The "true" flow never sends the initialization command from here and
							// relies on EnableDevice alone.
							return;
						}
					}
					//EnableをFalseにした場合
					else
					{
						// Disabling has no power check; when the flag is "false", a device that
						// answers power off can still be disabled.
						DisableDevice();					
					}
				}
			}
		}
		
		/// <summary>
		/// 概 要 : デバイスが対応している機能を表す
		/// </summary>
		public override Microsoft.PointOfService.CharacterSetCapability CapCharacterSet
		{
			// The stored integer is cast straight to the capability enum.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.CharacterSetCapability)m_objProperties.GetCapCharacterSet();
			}
		}

		/// <summary>
		/// 概 要 : Journalステーションで関連する処理が並行処理できるかどうか
		/// </summary>
		public override bool CapConcurrentJrnRec
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapConcurrentJrnRec();
			}
		}

		/// <summary>
		/// 概 要 : Journalステーションと←Slip(Validation)ステーションで関連する処理が並行処理できるかどうか
		/// </summary>
		public override bool CapConcurrentJrnSlp
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapConcurrentJrnSlp();
			}
		}

		/// <summary>
		/// 概 要 : Receiptステーションと←Slip(Validation)ステーションで関連する処理が並行処理できるかどうか
		/// </summary>
		public override bool CapConcurrentRecSlp
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapConcurrentRecSlp();
			}
		}

		/// <summary>
		/// 概 要 : カバーセンサがある場合はTrue，それ以外の場合はFalse
		/// </summary>
		public override bool CapCoverSensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapCoverSensor();
			}
		}

		/// <summary>
		/// 概 要 : 文字マッピングをサポートしている場合はTrue
		/// </summary>
		public override bool CapMapCharacterSet
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapMapCharacterSet();
			}
		}

		/// <summary>
		/// 概 要 : トランザクションをサポートしている場合はTrue
		/// </summary>
		public override bool CapTransaction
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapTransaction();
			}
		}
		
		/// <summary>
		/// 概 要 : Receiptステーションにおいて、サポートしているAFP又はMark Feed機能
		/// </summary>
		public override Microsoft.PointOfService.PrinterMarkFeeds CapRecMarkFeed
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterMarkFeeds)m_objProperties.GetCapRecMarkFeed();
			}
		}

		/// <summary>
		/// 概 要 : Receiptステーションに対してPaper cutがサポートされている場合はTrue
		/// </summary>
		public override bool CapRecPaperCut
		{
			// Paper cut capability is read from stored properties and needs only an open device.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapRecPapercut();
			}
		}

		/// <summary>
		/// 概 要 : Receiptステーションに対してStampがサポートされている場合はTrue
		/// </summary>
		public override bool CapRecStamp
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapRecStamp();
			}
		}

		/// <summary>
		/// 概 要 : Slip(Validation)ステーションに対して両面印刷がサポートされている場合はTrue
		/// </summary>
		public override bool CapSlpBothSidesPrint
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapSlpBothSidesPrint();
			}
		}

		/// <summary>
		/// 概 要 : スリップが常にSlips／Validationの両方がサポートされている場合はTrue
		/// </summary>
		public override bool CapSlpFullSlip
		{
			// With selection 3 (slips and validation) full slip is reported as unsupported,
			// whatever the stored capability says.
			get
			{
				//Openチェック
				CheckOpen();

				//一時変数
				Boolean bCapFullSlipFlag = m_objProperties.GetCapSlpFullslip();

				//ﾌﾟﾛﾊﾟﾃｨの値を取得
				if (m_objProperties.GetSlipSelection() == 3) //Slips, validation
				{
					//Slip(Validation)ステーションに対してfull slip機能がサポートされていない
					bCapFullSlipFlag = false;
				}
			
				//保持した状態の返却 
				return bCapFullSlipFlag; 
			}
		}
		
		/// <summary>
		/// 概 要 : Receipt、ジャーナルステーション毎の用紙のステータスが読みとれる場合はTrue
		/// </summary>
		public override bool CapStatisticsReporting
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapStatisticsReporting();
			}
		}

		/// <summary>
		/// 概 要 : DeviceからProcessのstatisticsへの書き込みがサポートされている場合はTrue
		/// </summary>
		public override bool CapUpdateStatistics
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCapUpdateStatistics();
			}
		}
		
		/// <summary>
		/// 概 要 : 非同期出力モード
		/// </summary>
		public override bool AsyncMode
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetAsyncMode();
			}
			// Async mode can be changed while open even if not claimed; the stored value is
			// replaced unconditionally.
			set
			{
				//Openチェック
				CheckOpen();

				//値を保持
				m_objProperties.SetAsyncMode(value);
			}
		}

		/// <summary>
		/// 概 要 : カートリッジ通知状態
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeNotify CartridgeNotify
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeNotify)m_objProperties.GetCartridgeNotify();
			}
			// The order of checks is open, then enable state, then parameter, then sensor support.
			set
			{
				//Openチェック
				CheckOpen();

				//Enable状態の場合、例外
				if (base.DeviceEnabled)
				{
					// Cartridge notification may change only while disabled; the check reads the
					// base state directly, so it skips the open check of the DeviceEnabled getter.
					throw new PosControlException("Enable state.", 
													Microsoft.PointOfService.ErrorCode.Illegal, 
													1005);
				}

				//Jounal、Receipt、Slip(Validation)ステーションいずれかにおいて、
				//カートリッジセンサ検出機能がない
				if ((int)value != (int)Microsoft.PointOfService.PrinterCartridgeNotify.Disabled)
				{
					//パラメータが、Enabled以外か判断
					if ((int)value != (int)Microsoft.PointOfService.PrinterCartridgeNotify.Enabled)
					{
						// Values other than Disabled and Enabled are rejected with 1004 before the
						// sensor check, so an unknown value never reaches the stored property.
						throw new PosControlException("Parameter is illegal.", 
														Microsoft.PointOfService.ErrorCode.Illegal, 
														1004);
					}
					else
					{
						// Enabled is accepted only if at least one of journal, receipt or slip
						// reports a cartridge sensor; with all three at zero the request fails
						// with code 1003.
						if (this.CapJrnCartridgeSensor  == (Microsoft.PointOfService.PrinterCartridgeSensors)0 
							&& this.CapRecCartridgeSensor == (Microsoft.PointOfService.PrinterCartridgeSensors)0
							&& this.CapSlpCartridgeSensor == (Microsoft.PointOfService.PrinterCartridgeSensors)0)
						{
							throw new PosControlException("There is no function.",
															Microsoft.PointOfService.ErrorCode.Illegal,
															1003);
						}
					}
				}

				//内部ﾌﾟﾛﾊﾟﾃｨへ設定
				m_objProperties.SetCartridgeNotify((int)value);
			}
		}

		/// <summary>
		/// 概 要 : 文字コードセット
		/// </summary>
		public override Int32 CharacterSet
		{
			// Reading CharacterSet also requires enable, not only open.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//保持してるプロパティ返却
				return m_objProperties.GetCharacterSet();
			}
			// Enable is required because the value is written into the printer setting object as
			// well as the property.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//サポートしていない文字コードセットの場合、例外
				Int32[] iCharacterList = CharacterSetList;
				// The set is accepted only if the value appears in CharacterSetList; an empty list
				// rejects every value with code 1004.
				Boolean bSupported = false;
				// A plain linear search; the list is small, and the first match ends the loop.
				for (Int32 iIndex = 0; iIndex < iCharacterList.Length; iIndex++)
				{
					//リストにあった場合
					if (iCharacterList[iIndex] == value)
					{
						//サポートしてる
						bSupported = true;
						break;
					}
				}
				if (!bSupported)
				{
					//サポートしていない
					throw new PosControlException("Parameter is illegal.", 
													Microsoft.PointOfService.ErrorCode.Illegal, 
													1004);
				}

				//保持させる
				m_objProperties.SetCharacterSet(value);
				
				//内部で持っている前設定にキャラクタ表示を反映させる
				m_objPrinterSetting.SetCharacterSet(value);
				
				//XMLファイルの設定が「FALSE」だった場合は、CharacterSetの値によって、
				//   変換文字列の上書き処理をする
				if (!m_bXmlUsedInterCharacterSet)
				{
					// When the XML setting does not use ECS character sets, the international
					// character setting follows the chosen character set, so changing CharacterSet
					// also changes how characters are converted.
					int iInternationalChar;

					//変換文字列の取得
					iInternationalChar = GetInternalCharConst(value);

					//「文字列変換」の設定を上書き
					m_objPrinterSetting.SetInternationalCharacter(iInternationalChar);
				}
			}
		}

		/// <summary>
		/// 概 要 : サポートしている CharacterSet の値
		/// </summary>
		public override Int32[] CharacterSetList
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetCharacterSetList();
			}
		}

		/// <summary>
		/// 概 要 : カバーオープン状態判定
		/// </summary>
		public override Boolean CoverOpen
		{
			// Cover state is meaningful only while enabled, so the full open, claim and enable
			// check applies.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//保持してるプロパティ返却
				return m_objProperties.GetCoverOpen();
			}
		}

		/// <summary>
		/// 概 要 : デバイスによりレポートされた最後のエラーステータスのエラーレベルを返す
		/// </summary>
		public override Microsoft.PointOfService.PrinterErrorLevel ErrorLevel
		{
			// Reports the last stored error level; needs only an open device.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterErrorLevel)m_objProperties.GetErrorLevel();
			}
		}

		/// <summary>
		/// 概 要 : デバイスによりレポートされた最後のエラー発生ステーション
		/// </summary>
		public override Microsoft.PointOfService.PrinterStation ErrorStation
		{
			// The stored station integer is cast straight to PrinterStation.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterStation)m_objProperties.GetErrorStation();
			}
		}
		
		/// <summary>
		/// 概 要 : デバイスによりレポートされた最後のエラーの説明
		/// </summary>
		public override String ErrorString
		{
			// Returns the stored string without querying the device.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetErrorString();
			}
		}

		/// <summary>
		/// 概 要 : FlagWhenIdleプロパティ値
		/// </summary>
		public override Boolean FlagWhenIdle
		{
			// The setter compares against this getter, so it also performs the open check.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetFlagWhenIdle();
			}
			// Only an open device is required; FlagWhenIdle can be set before claim.
			set
			{
				//Openチェック
				CheckOpen();

				//値が同じなら変更なし
				if (FlagWhenIdle == value)
				{
					return;
				}
                
                // The property is stored before the event fires, so a handler reading FlagWhenIdle
                // sees the new value; an unchanged value returns early and fires no event.
                m_objProperties.SetFlagWhenIdle(value);
				//変更通知(アプリケーション通知)
				FireFlagWhenIdleEvent(value);
			}
		}

		/// <summary>
		/// 概 要 : 現時点で選択しているフォントのタイプの一覧
		/// </summary>
		public override String[] FontTypefaceList
		{
			// A cloned array is returned, so callers cannot change the stored list.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (String[])m_objProperties.GetFontTypefaceList().Clone();
			}
		}

		/// <summary>
		/// 概 要 : 文字マッピングをオンにする
		/// </summary>
		public override Boolean MapCharacterSet
		{
			// Mapping state needs only an open device.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return m_objProperties.GetMapCharacterSet();
			}
			// Turning mapping on is refused when the capability is false; turning it off is always
			// accepted.
			set
			{
				//Openチェック
				CheckOpen();

				//CapMapCharacterSetがFalseかつ値がTrueの場合、例外
				if (this.CapMapCharacterSet == false && value == true)
				{
					throw new PosControlException("There is no function.", 
													Microsoft.PointOfService.ErrorCode.Illegal, 
													1003);
				}

				//保持させる
				m_objProperties.SetMapCharacterSet(value);
			}
		}

		/// <summary>
		/// 概 要 : デバイス設定単位
		/// </summary>
		public override Microsoft.PointOfService.MapMode MapMode
		{
			// The returned map mode is the stored integer cast to MapMode.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.MapMode)m_objProperties.GetMapMode();
			}
			// Checked against the enum range, so values between Dots and Metric that are not named
			// members still pass.
			set
			{
				//Openチェック
				CheckOpen();

				//値がサポート単位でない場合、例外
				if (((int)value < (int)Microsoft.PointOfService.MapMode.Dots) ||
					((int)value > (int)Microsoft.PointOfService.MapMode.Metric))
				{
					// Only map modes between Dots and Metric, inclusive by their enum values, are
					// accepted; anything outside raises 1004.
					throw new PosControlException("Parameter is illegal.", 
													Microsoft.PointOfService.ErrorCode.Illegal, 
													1004);
				}

				//保持させる
				m_objProperties.SetMapMode((int)value);
			}
		}
		
		/// <summary>
		/// 概 要 : PaperCut利用時のFeedDeviceへの切り離し迄の送り量
		/// </summary>
		public override Int32 RecLinesToPaperCut
		{
			// The station check runs after the open, claim and enable check, so a closed device
			// reports that error first.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//ステーションチェック
				ConfirmStation(0);
				
				//保持してるプロパティ返却
				return m_objProperties.GetRecLinesToPaperCut();
			}
		}

		/// <summary>
		/// 概 要 : デバイスの特別な回転機能の設定
		/// </summary>
		public override Microsoft.PointOfService.Rotation RotateSpecial
		{
			// The getter casts the stored rotation integer to the enum.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.Rotation)m_objProperties.GetRotateSpecial();
			}
			// Needs only an open device, but RecBarCodeRotationList applies the receipt station
			// check as well.
			set
			{
				//Openチェック
				CheckOpen();

				//値がReceiptのバーコード回転リストに無いとき、例外
				Boolean bRotateErr = true;
				// RotateSpecial is checked against the receipt barcode rotation list only, even
				// when slip printing is in use; that getter also runs the receipt station check.
				Microsoft.PointOfService.Rotation[] rotationList = RecBarCodeRotationList;
				// The first match clears the error flag and ends the search.
				for (int index = 0; index < rotationList.Length; index++)
				{
					if (value == rotationList[index])
					{
						bRotateErr = false;
						break;
					}
				}
				if (bRotateErr)
				{
					// A rotation missing from the list raises 1003 (no function), not 1004 (bad
					// parameter).
					throw new PosControlException("There is no function.", 
													Microsoft.PointOfService.ErrorCode.Illegal, 
													1003);
				}
				//保持させる
				m_objProperties.SetRotateSpecial((int)value);
			}
		}




		/// <summary>
		/// 概 要 : SlipをEjectする前の残り行数
		/// </summary>
		public override Int32 SlpLinesNearEndToEnd
		{
			// The selection read here is not used; only the slip station check affects the result.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				Int32 iSlipSelection = m_objProperties.GetSlipSelection();
				//ステーションチェック
				ConfirmStation(1);

				//保持してるプロパティ返却
				return m_objProperties.GetSlpLinesNearEndToEnd();
			}
		}

		/// <summary>
		/// 概 要 : プリント場所を胴体の高さへ移動させた時に印刷する行数
		/// </summary>
		public override Int32 SlpMaxLines
		{
			// The station check comes before the full slip test, so a printer without a slip
			// station fails there first.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//ステーションチェック
				ConfirmStation(1);

				//Full-Slip対応の場合は、常に０を返す
				if (this.CapSlpFullSlip)
				{
					// With full slip support the maximum number of lines is reported as 0 whatever
					// the stored value.
					return 0;
				}

				//保持してるプロパティ返却
				return m_objProperties.GetSlpMaxLines();
			}
		}

		/// <summary>
		/// 概 要 : 印字可能な面
		/// </summary>
		public override Microsoft.PointOfService.PrinterSide SlpPrintSide
		{
			// Station index 1 here is the slip station; receipt is 0 and journal is 2 throughout
			// these properties.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//ステーションチェック
				ConfirmStation(1);
				
				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterSide)m_objProperties.GetSlpPrintSide();
			}
		}

		/// <summary>
		/// 概 要 : 2種類のインク(プロパティのJrnCurrentCartridge値)を使っての、２色プリントが許可されているかを返す
		/// </summary>
		public override Boolean CapJrn2Color
		{
			// Journal index 2; receipt capabilities use 0, and slip capabilities use the slip
			// selection.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCap2Color(2);
			}
		}

		/// <summary>
		/// 概 要 : 2種類のインク(プロパティのRecCurrentCartridge値)を使っての、２色プリントが許可されているかを返す
		/// </summary>
		public override Boolean CapRec2Color
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCap2Color(0);
			}
		}

		/// <summary>
		/// 概 要 : 2種類のインク(プロパティのSlpCurrentCartridge値)を使っての、２色プリントが許可されているかを返す
		/// </summary>
		public override Boolean CapSlp2Color
		{
			// The slip capability follows the current slip selection, so its value can change when
			// the selection changes.
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCap2Color(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : バーコードプリント機能があった場合、Trueがセット
		/// </summary>
		public override Boolean CapRecBarCode
		{
			// Receipt barcode capability at index 0.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapBarCode(0);
			}
		}

		/// <summary>
		/// 概 要 : バーコードプリント機能があった場合、Trueがセット
		/// </summary>
		public override Boolean CapSlpBarCode
		{
			// Slip barcode capability at the slip selection index.
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapBarCode(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : ビットマッププリント機能があった場合、Trueがセット
		/// </summary>
		public override Boolean CapRecBitmap
		{
			// Receipt bitmap capability at index 0.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapBitmap(0);
			}
		}

		/// <summary>
		/// 概 要 : ビットマッププリント機能があった場合、Trueがセット
		/// </summary>
		public override Boolean CapSlpBitmap
		{
			// Slip bitmap capability at the slip selection index.
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapBitmap(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの太字(Emphasized)プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapJrnBold
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapBold(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの太字(Emphasized)プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapRecBold
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapBold(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの太字(Emphasized)プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapSlpBold
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelection状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapBold(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : デバイスのカートリッジ検出センサがReport可能かどうか
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeSensors CapJrnCartridgeSensor
		{
			// The journal sensor value is one of the three checked by the CartridgeNotify setter.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeSensors)GetCapCartridgeSensor(2);
			}
		}

		/// <summary>
		/// 概 要 : デバイスのカートリッジ検出センサがReport可能かどうか
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeSensors CapRecCartridgeSensor
		{
			// Receipt sensor capability at index 0.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeSensors)GetCapCartridgeSensor(0);
			}
		}

		/// <summary>
		/// 概 要 : デバイスのカートリッジ検出センサがReport可能かどうか
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeSensors CapSlpCartridgeSensor
		{
			// The slip sensor follows the slip selection.
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeSensors)GetCapCartridgeSensor(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : Journalのモデルが印字可能なプリンタ インク色の一覧
		/// </summary>
		public override Microsoft.PointOfService.PrinterColors CapJrnColor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterColors)GetCapColor(2);
			}
		}

		/// <summary>
		/// 概 要 : Receiptのモデルが印字可能なプリンタ インク色の一覧
		/// </summary>
		public override Microsoft.PointOfService.PrinterColors CapRecColor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterColors)GetCapColor(0);
			}
		}

		/// <summary>
		/// 概 要 : Slipのモデルが印字可能なプリンタ インク色の一覧
		/// </summary>
		public override Microsoft.PointOfService.PrinterColors CapSlpColor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterColors)GetCapColor(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、高さ方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapJrnDHigh
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapDHigh(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、高さ方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapRecDHigh
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapDHigh(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、高さ方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapSlpDHigh
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapDHigh(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、幅方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapJrnDWide
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapDWide(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、幅方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapRecDWide
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapDWide(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、幅方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapSlpDWide
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapDWide(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、幅方向２倍、高さ方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapJrnDWideDHigh
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapDWideDHigh(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、幅方向２倍、高さ方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapRecDWideDHigh
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapDWideDHigh(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、幅方向２倍、高さ方向２倍を許可している場合にTrueがセットされる
		/// </summary>
		public override Boolean CapSlpDWideDHigh
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapDWideDHigh(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、Empty検出センサレポート機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapJrnEmptySensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapEmptySensor(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、Empty検出センサレポート機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapRecEmptySensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapEmptySensor(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、Empty検出センサレポート機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapSlpEmptySensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapEmptySensor(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの斜体(Italic)設定の際、斜体通りに印刷される場合True
		/// </summary>
		public override Boolean CapJrnItalic
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapItalic(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの斜体(Italic)設定の際、斜体通りに印刷される場合True
		/// </summary>
		public override Boolean CapRecItalic
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapItalic(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの斜体(Italic)設定の際、斜体通りに印刷される場合True
		/// </summary>
		public override Boolean CapSlpItalic
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapItalic(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : Left90プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapRecLeft90
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapLeft90(0);
			}
		}

		/// <summary>
		/// 概 要 : Left90プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapSlpLeft90
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapLeft90(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、NearEnd 検出センサレポート機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapJrnNearEndSensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapNearEndSensor(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、NearEnd 検出センサレポート機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapRecNearEndSensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapNearEndSensor(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、NearEnd 検出センサレポート機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapSlpNearEndSensor
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapNearEndSensor(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、Slip挿入中検出機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapJrnPresent
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapPresent(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、Slip挿入中検出機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapRecPresent
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapPresent(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、Slip挿入中検出機能がサポートされていればTrueがセットされる
		/// </summary>
		public override Boolean CapSlpPresent
		{
			// Presence is always read from index 1 rather than from the slip selection, unlike the
			// other slip capabilities.
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapPresent(1);
			}
		}

		/// <summary>
		/// 概 要 : Right90プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapRecRight90
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapRight90(0);
			}
		}

		/// <summary>
		/// 概 要 : Right90プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapSlpRight90
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapRight90(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : Rotate180プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapRecRotate180
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapRotate180(0);
			}
		}

		/// <summary>
		/// 概 要 : Rotate180プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapSlpRotate180
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapRotate180(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの下線(Underline)プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapJrnUnderline
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapUnderline(2);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの下線(Underline)プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapRecUnderline
		{
			get
			{
				//Openチェック
				CheckOpen();

				//保持してるプロパティ返却
				return GetCapUnderline(0);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションへの下線(Underline)プロパティが許可されている場合True
		/// </summary>
		public override Boolean CapSlpUnderline
		{
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();
				
				//保持してるプロパティ返却
				return GetCapUnderline(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、１つ又は複数のバーコードを書き出す際の、回転値のリスト
		/// </summary>
		public override Microsoft.PointOfService.Rotation[] RecBarCodeRotationList
		{
			// The rotation lists need only an open device, like the other capability reads, and
			// are converted from stored integers into Rotation values.
			get
			{
				//Openチェック
				CheckOpen();
				//該当ステーションのみか
				ConfirmStation(0);

				//保持してるプロパティ返却
				return ConvertArrayToRotationList(GetBarCodeRotationList(0));
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、１つ又は複数のバーコードを書き出す際の、回転値のリスト
		/// </summary>
		public override Microsoft.PointOfService.Rotation[] SlpBarCodeRotationList
		{
			// The selection read here is the index passed to the list lookup below.
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				Int32 iSlipSelection = m_objProperties.GetSlipSelection();
				//該当ステーションのみか
				ConfirmStation(1);

				//保持してるプロパティ返却
				return ConvertArrayToRotationList(GetBarCodeRotationList(iSlipSelection));
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、ビットマップを書き出す際の、回転値のリスト
		/// </summary>
		public override Microsoft.PointOfService.Rotation[] RecBitmapRotationList
		{
			// Bitmap rotation list for the receipt; same conversion and station check as the
			// barcode list.
			get
			{
				//Openチェック
				CheckOpen();
				//該当ステーションのみか
				ConfirmStation(0);

				//保持してるプロパティ返却
				return ConvertArrayToRotationList(GetBitmapRotationList(0));
			}
		}

		/// <summary>
		/// 概 要 : 該当ステーションにおいて、ビットマップを書き出す際の、回転値のリスト
		/// </summary>
		public override Microsoft.PointOfService.Rotation[] SlpBitmapRotationList
		{
			// The slip list uses the slip selection as its index after the slip station check.
			get
			{
				//Openチェック
				CheckOpen();

				//SlipSelect状態
				Int32 iSlipSelection = m_objProperties.GetSlipSelection();
				//該当ステーションのみか
				ConfirmStation(1);

				//保持してるプロパティ返却
				return ConvertArrayToRotationList(GetBitmapRotationList(iSlipSelection));
			}
		}

		/// <summary>
		/// 概 要 : カートリッジの状態
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeStates JrnCartridgeState
		{
			// Cartridge state needs the device enabled because it reports the current device
			// status.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeStates)GetCartridgeState(2);
			}
		}

		/// <summary>
		/// 概 要 : カートリッジの状態
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeStates RecCartridgeState
		{
			// Receipt cartridge state at index 0.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeStates)GetCartridgeState(0);
			}
		}

		/// <summary>
		/// 概 要 : カートリッジの状態
		/// </summary>
		public override Microsoft.PointOfService.PrinterCartridgeStates SlpCartridgeState
		{
			// The slip cartridge state also uses fixed index 1, not the slip selection.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterCartridgeStates)GetCartridgeState(1);
			}
		}

		/// <summary>
		/// 概 要 : 使われているカートリッジの色
		/// </summary>
		public override Microsoft.PointOfService.PrinterColors JrnCurrentCartridge
		{
			// The journal cartridge color needs claim and enable plus the journal station check.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//該当ステーションのみか
				ConfirmStation(2);

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterColors)GetCurrentCartridge(2);
			}
			// Claim and enable are required, so the cartridge cannot be changed while the printer
			// is disabled.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//該当ステーションのみか
				ConfirmStation(2);

				//保持させる
				SetCurrentCartridge(2, (int)value);
			}
		}

		/// <summary>
		/// 概 要 : 使われているカートリッジの色
		/// </summary>
		public override Microsoft.PointOfService.PrinterColors RecCurrentCartridge
		{
			// Receipt cartridge color at index 0.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//該当ステーションのみか
				ConfirmStation(0);

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterColors)GetCurrentCartridge(0);
			}
			// The receipt cartridge setter uses the same checks and index as the getter.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//該当ステーションのみか
				ConfirmStation(0);

				//保持させる
				SetCurrentCartridge(0, (int)value);
			}
		}

		/// <summary>
		/// 概 要 : 使われているカートリッジの色
		/// </summary>
		public override Microsoft.PointOfService.PrinterColors SlpCurrentCartridge
		{
			// Other slip getters pass the slip selection as the station index; with selection 3
			// the index is 3, not 1.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持してるプロパティ返却
				return (Microsoft.PointOfService.PrinterColors)GetCurrentCartridge(iSlipSelection);
			}
			// The setter reads the selection again before storing, so a change in selection
			// between calls is picked up.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持させる
				SetCurrentCartridge(iSlipSelection, (int)value);
			}
		}
		
		/// <summary>
		/// 概 要 : Journalの用紙有無
		/// </summary>
		public override Boolean JrnEmpty
		{
			// Journal paper status at index 2; needs claim and enable.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//保持してるプロパティ返却
				return GetEmpty(2);
			}
		}

		/// <summary>
		/// 概 要 : Receiptの用紙有無
		/// </summary>
		public override Boolean RecEmpty
		{
			// Receipt paper status at index 0.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(0);

				//保持してるプロパティ返却
				return GetEmpty(0);
			}
		}
		
		/// <summary>
		/// 概 要 : Slipの用紙有無
		/// </summary>
		public override Boolean SlpEmpty
		{
			// Slip empty uses fixed index 1 regardless of the slip selection.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持してるプロパティ返却
				return GetEmpty(1);
			}
		}

		/// <summary>
		/// 概 要 : Journalの印字品質通常印字かLetter Quality印字か
		/// </summary>
		public override Boolean JrnLetterQuality
		{
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//保持してるプロパティ返却
				return GetLetterQuality(2);
			}
			// Letter quality is stored per station; each station's setter uses its own index.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//保持させる
				SetLetterQuality(2, value);
			}
		}

		/// <summary>
		/// 概 要 : Receiptの印字品質通常印字かLetter Quality印字か
		/// </summary>
		public override Boolean RecLetterQuality
		{
			// Receipt letter quality is read and written at index 0.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(0);

				//保持してるプロパティ返却
				return GetLetterQuality(0);
			}
			// The receipt setter uses the same checks as the getter.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(0);
				
				//保持させる
				SetLetterQuality(0, value);
			}
		}

		/// <summary>
		/// 概 要 : Slipの印字品質通常印字かLetter Quality印字か
		/// </summary>
		public override Boolean SlpLetterQuality
		{
			// The getter reads the selection before the station check and then uses it as the
			// index.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持してるプロパティ返却
				return GetLetterQuality(iSlipSelection);
			}
			// The setter stores the value at the slip selection index, matching the getter.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持させる
				SetLetterQuality(iSlipSelection, value);
			}
		}

		/// <summary>
		/// 概 要 : Journalの幅の文字数
		/// </summary>
		public override Int32 JrnLineChars
		{
			// Journal width can be read only while open, claimed and enabled, since it goes
			// through the station check.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//保持してるプロパティ返却
				return GetLineChars(2);
			}
			// The line character count is stored per station index.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//保持させる
				SetLineChars(2, value);
			}
		}

		/// <summary>
		/// 概 要 : Receiptの幅の文字数
		/// </summary>
		public override Int32 RecLineChars
		{
			// Receipt width uses index 0.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(0);

				//保持してるプロパティ返却
				return GetLineChars(0);
			}
			// Unlike the journal width, the receipt width also refreshes the sideways limits.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(0);

				//保持させる
				SetLineChars(0, value);
				// 設定した行文字数に応じて、回転印刷（横向きに印刷）したときの
				// 印字エリアを含む最大行数と最大列数も更新されるようにします。
				UpdateSidewaysMaxChars(0);
				// Changing receipt line characters also recomputes the sideways maximum characters
				// and lines, so rotated printing uses the new width; both updates run after
				// SetLineChars.
				UpdateSidewaysMaxLines(0);
			}
		}

		/// <summary>
		/// 概 要 : Slipの幅の文字数
		/// </summary>
		public override Int32 SlpLineChars
		{
			// The slip selection is read before the station check, so the station index used below
			// is the one active when the getter started.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持してるプロパティ返却
				return GetLineChars(iSlipSelection);
			}
			// Reads the slip selection before the station check, as the getter does, and applies
			// the value to that index.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();

				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);

				//保持させる
				SetLineChars(iSlipSelection, value);
				// 設定した行文字数に応じて、回転印刷（横向きに印刷）したときの
				// 印字エリアを含む最大行数と最大列数も更新されるようにします。
				UpdateSidewaysMaxChars(iSlipSelection);
				// Same follow-up as the receipt station, applied to the station given by the
				// current slip selection.
				UpdateSidewaysMaxLines(iSlipSelection);
			}
		}

		/// <summary>
		/// 概 要 : Journalの文字数のリスト
		/// </summary>
		public override Int32[] JrnLineCharsList
		{
			// The list needs only an open device, unlike the current value, which needs claim and
			// enable.
			get
			{
				//Openチェック
				CheckOpen();
	
				//該当ステーションのみか
				ConfirmStation(2);
                
                //保持してるプロパティ返却
                return GetLineCharsList(2);
            }
		}

		/// <summary>
		/// 概 要 : Receiptの文字数のリスト
		/// </summary>
		public override Int32[] RecLineCharsList
		{
			// Receipt list; same open-only rule as the journal list.
			get
			{
				//Openチェック
				CheckOpen();
			
				//該当ステーションのみか
				ConfirmStation(0);
                
                //保持してるプロパティ返却
                return GetLineCharsList(0);
            }
		}

		/// <summary>
		/// 概 要 : Slipの文字数のリスト
		/// </summary>
		public override Int32[] SlpLineCharsList
		{
			// The slip list uses the slip selection as its index.
			get
			{
				//Openチェック
				CheckOpen();
		
				//SlipSelect状態
				int iSlipSelection = m_objProperties.GetSlipSelection();

				//該当ステーションのみか
				ConfirmStation(1);
                
                //保持してるプロパティ返却
                return GetLineCharsList(iSlipSelection);
            }
		}
		
		/// <summary>
		/// 概 要 : Journalのラインの高さ
		/// </summary>
		public override Int32 JrnLineHeight
		{
			// The stored height is in dots and is turned back into the current map mode units on
			// every read, so changing MapMode changes the value returned for the same height.
			get
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//保持してるプロパティ返却
				return UnitConversion.ConvertDotToMap(GetLineHeight(2),
													m_objProperties.GetMapMode(),
													m_objCapStruct.GetPrintDpiY(2));
			}
			// The value is converted from the current map mode to dots at the journal vertical
			// resolution. For example, at 203 dpi in Metric mode (0.01 mm units), 300 becomes
			// about 24 dots, depending on rounding in UnitConversion.
			set
			{
				//Open、Claim済み、DeviceEnable＝Ｔｒｕｅチェック
				CheckOpenClaimEnable();
				//該当ステーションのみか
				ConfirmStation(2);

				//単位を判別
				int iDot = UnitConversion.ConvertMapToDot(value,
														m_objProperties.GetMapMode(),
														m_objCapStruct.GetPrintDpiY(2));

				//保持させる
				SetLineHeight(2, iDot);
			}
		}

		#endregion
	}
}
