/*
 * Keeps the printer's runtime state in one object: it creates the journal, receipt, slip-family
 * and ink station objects by reflection, folds polled status words, extended status, power changes
 * and header packets into a shared property struct, and turns changes into StateEvent callbacks.
 * Listeners register with a notify-type bit mask and a priority, and each notification is filtered
 * by that mask. Station objects report back through UpdateState, which re-broadcasts their events
 * and refreshes the property struct. Before a device operation the ConfirmCondition family reads
 * this state and throws a PrinterStateException whose code tells why the call cannot run.
 * Initialize must run first, since the analysis and check methods read the structs it creates.
 */
using System;
using System.Collections;
using System.Reflection;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// プリンタ状態管理共通クラス。
	/// </summary>
	public class CommonPrinterState :
        BasePrinterState,
        BaseConfirmState, 
        BaseState_USBSerialCompatible,
        BaseStateAnalyzer,
        BaseMICRState,
        BaseCheckState,
        StateCallback
	{
		// The slip, MICR and check modes of m_iCurrentSlipMode by name, as the TM-H6000VI slip states (015) name them:
		// the modes of PrinterStateConst.
		public const int SLIP_CHANGING_SIDE = PrinterStateConst.PTR_STATE_SLIP_CHANGING_SIDE_MODE;
		public const int MICR_WAIT_INSERTION = PrinterStateConst.PTR_STATE_MICR_WAIT_INSERTION_MODE;
		public const int MICR_SELECTED = PrinterStateConst.PTR_STATE_MICR_SELECTED_MODE;
		public const int MICR_EJECT = PrinterStateConst.PTR_STATE_MICR_EJECT_MODE;
		public const int CHECK_WAIT_INSERTION = PrinterStateConst.PTR_STATE_CHECK_WAIT_INSERTION_MODE;
		public const int CHECK_SELECTED = PrinterStateConst.PTR_STATE_CHECK_SELECTED_MODE;
		public const int CHECK_PRESCAN = PrinterStateConst.PTR_STATE_CHECK_PRESCAN_MODE;
		public const int CHECK_EJECT = PrinterStateConst.PTR_STATE_CHECK_EJECT_MODE;

		/// <summary>
		/// 通知する状態
		/// </summary>
		protected int 								m_iNotifyType;
		/// <summary>
		/// 通知する状態デフォルト値
		/// </summary>
		protected int 								m_iDefaultNotifyType;
		/// <summary>
		/// 状態通知リスナ－のHashtable。Key:Listener、Value:NotifyType。
		/// </summary>
		protected Hashtable							m_hListenerNotifyType;
		/// <summary>
		/// 状態通知リスナ－のHashtable。Key:Priority、Value:Listener。
		/// </summary>
		protected Hashtable							m_hListenerPriority;

		/// <summary>
		/// バッテリモード
		/// </summary>
		protected int 								m_iBatteryMode;
		/// <summary>
		/// プリンタプロパティ状態構造体
		/// </summary>		
		protected PrinterStatePropStruct 			m_PrinterStatePropStruct;
		/// <summary>
		/// プリンタ能力状態構造体
		/// </summary>
		protected PrinterStateCapStruct 			m_PrinterStateCapStruct;
		/// <summary>
		/// プリンタインク状態構造体
		/// </summary>
		protected PrinterStateInkStruct 			m_PrinterStateInkStruct;
		/// <summary>
		/// リスナ－の配列
		/// </summary>
		protected System.Collections.ArrayList		m_vStateListener;
		/// <summary>
		/// 印字ステーション－ジャ－ナル
		/// </summary>
		protected BaseRollState				m_JournalState;
		/// <summary>
		/// 印字ステーション－レシート
		/// </summary>
		protected BaseRollState				m_ReceiptState;
		/// <summary>
		/// Slipクラス用に、Journal、Receipt、Slipの代表で使用するためのもの。
		/// </summary>
		protected BaseSlipState 			m_CurrentSlipState;
		/// <summary>
		/// 印字ステーション－スリップ
		/// </summary>
		protected BaseSlipState 			m_SlipState;
		/// <summary>
		/// 印字ステーション－インサートステーション
		/// </summary>
		protected BaseSlipState 			m_ValidationState;
		/// <summary>
		/// 印字ステーション－ポスト
		/// </summary>
		protected BaseSlipState 			m_SlipReverseState;
		/// <summary>
		/// インクリボン
		/// </summary>
		protected BaseInkState 				m_InkState;

		/// <summary>
		/// メソッドが一度でも実行されたらtrue（印字結果通知可能状態）
		/// </summary>
		protected bool					m_bCalledService;
		/// <summary>
		/// ステータス取得済み
		/// </summary>
		protected bool					m_bGotASB;
		/// <summary>
		/// 非同期モードかどうか
		/// </summary>
		protected volatile bool				m_bAsyncMode;
		/// <summary>
		/// EJ非同期モードかどうか
		/// </summary>
		protected volatile bool				m_bEJAsyncMode;

		/// <summary>
		/// ClearOutput実行時刻
		/// </summary>
		protected long					m_lExecuteClearTime;

		/// <summary>
		/// 初期化イベント用ResetCounter
		/// </summary>
		protected int 					m_iResetCounter;
		/// <summary>
		/// 初期化中ならTure
		/// </summary>
		protected bool					m_bInitializing;

		/// <summary>
		/// ファームウェア処理中ならtrue
		/// </summary>
		protected volatile bool				m_bFirmwareProcess;
		/// <summary>
		/// ファームウェア書換中ならtrue
		/// </summary>
		protected volatile bool				m_bFirmwareUpdate;
		/// <summary>
		/// BUZZERの状態
		/// </summary>
		protected bool					m_bBuzzer;
		/// <summary> 印刷中なら true </summary>
		protected bool					m_bPrinting;
		/// <summary>
		/// 最後に受信した給電の状態
		/// </summary>
		protected int					m_iLastPowerState;

		/// <summary>
		/// ステータス
		/// </summary>
		protected int					m_iAsb = -1;
		/// <summary>
		/// 拡張ステータス
		/// </summary>
		protected int					m_iExtAsb = -1;
		/// <summary>
		/// リスナー通知用：PowerState
		/// </summary>
		protected int					m_iTempPowerState = 2003;
		/// <summary>
		/// オフライン時動作機能有無
		/// </summary>
		protected bool					m_bOfflineExecute;
		/// <summary>
		/// バッファークリア機能通知状態
		/// </summary>
		protected bool					m_bOfflineResponse;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public CommonPrinterState() : base()
		{
		}

		/// <summary>
		/// プリンタ能力状態構造体の取り出し。
		/// </summary>
		///<returns>
		///プリンタ能力状態構造体のClone。
		///</returns>
		public PrinterStateCapStruct GetPrinterCapStruct() 
		{
			// Returns the result of Clone rather than the stored struct, so callers get their own
			// object while the checks and notifications keep reading the stored one.
			return (PrinterStateCapStruct)m_PrinterStateCapStruct.Clone();
		}
		
		/// <summary>
		/// プリンタ能力状態構造体のSet
		/// </summary>
		///<param name="objCapStruct">
		///プリンタ能力状態構造体。
		///</param>
		public void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct) 
		{
			// Taken on this object, the same lock Initialize holds while it replaces the station
			// fields, so the stations cannot be swapped while the struct is being handed out.
			lock(this) {
				if (objCapStruct == null) {
					throw new IllegalParameterException(1004, "objCapStruct");
				}
				// Stored before the stations are updated, and the same object goes to each
				// non-null station. Validation or SlipReverse may be the slip object itself, which
				// then receives it more than once. Stations built by a later Initialize are not
				// given it here, so call this after Initialize for them to receive it.
				m_PrinterStateCapStruct = objCapStruct;
				try {
					if (m_JournalState != null) {
						m_JournalState.SetPrinterCapStruct(objCapStruct);
					}
					if (m_ReceiptState != null) {
						m_ReceiptState.SetPrinterCapStruct(objCapStruct);
					}
					if (m_SlipState != null) {
						m_SlipState.SetPrinterCapStruct(objCapStruct);
					}
					if (m_ValidationState != null) {
						m_ValidationState.SetPrinterCapStruct(objCapStruct);
					}
					if (m_SlipReverseState != null) {
						m_SlipReverseState.SetPrinterCapStruct(objCapStruct);
					}
					if (m_InkState != null) {
						m_InkState.SetPrinterCapStruct(objCapStruct);
					}
				}
				catch (IllegalParameterException e) {
					throw e;
				}
			}
		}

		/// <summary>
		/// プリンタインク状態構造体の取り出し。
		/// </summary>
		///<returns>
		///プリンタインク状態構造体のClone。
		///</returns>
		public PrinterStateInkStruct GetPrinterInkStruct() 
		{
			if (m_InkState != null) {
				// The cached ink struct is refreshed from the ink station first, so the clone
				// reflects the latest ink analysis; with no ink station null is returned and the
				// cache is left as it was.
				m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				return (PrinterStateInkStruct)m_PrinterStateInkStruct.Clone();
			}
			else {	
				return null;
			}
		}

		/// <summary>
		/// プリンタプロパティ状態構造体の取り出し（通信あり）。
		/// </summary>
		///<returns>
		///プリンタプロパティ状態構造体のClone。
		///</returns>
		public PrinterStatePropStruct GetPrinterPropStruct()
		{
			// The flag is true only for this refresh; UpdatePropStruct passes it to the slip
			// station's GetSelect, so the slip selection read here can differ from the one read
			// during status analysis.
			m_bCalledService = true;
			UpdatePropStruct();
			m_bCalledService = false;
			return (PrinterStatePropStruct)m_PrinterStatePropStruct.Clone();
		}

		/// <summary>
		/// 通知状態のセット。CommonPrinterStateでは何もしない。
		/// </summary>
		///<param name="iNotifyType">
		///通知状態。
		///</param>
		public void SetNotifyType(int iNotifyType) 
		{
			lock(this) {
			}
		}

		/// <summary>
		/// BUZZER電力供給の指定用メソッド。有効なプロトコルコマンドはない。
		/// </summary>
		///<param name="iBatteryMode">
		///BUZZER電力供給のモード番号。
		///</param>
		public virtual void SetBatteryMode(int iBatteryMode)
		{
			m_iBatteryMode = iBatteryMode;
		}

		/// <summary>
		/// プリンタを現在印刷中かを取得（core v1_14_0001T1 の BaseConfirmState）
		/// </summary>
		public virtual bool IsPrinting()
		{
			// Read under the same lock SetPrinting writes with, so a thread reading it sees the
			// value last written by another thread.
			lock (this)
			{
				return m_bPrinting;
			}
		}

		/// <summary>
		/// プリンタを印刷中かの状態を変更する
		/// </summary>
		public virtual void SetPrinting(bool bPrinting)
		{
			lock (this)
			{
				m_bPrinting = bPrinting;
			}
		}

		/// <summary>
		/// 紙の挿入完了チェック用メソッド。
		/// </summary>
		///<returns>
		///紙の挿入完了状態ならtrue、紙の挿入中の状態ならfalse。
		///</returns>
		public virtual bool IsRemovalSuccess()
		{
			// With no slip-family station there is nothing to remove, so false is returned instead
			// of an exception.
			if (m_CurrentSlipState == null) {
                return false;
			}
			return m_CurrentSlipState.IsRemovalSuccess();
		}

		/// <summary>
		/// パワーノティファイの指定用メソッド（CommonPrinterStateでは何もしない）。
		/// </summary>
		///<param name="bPowerNotify">
		///ポーリングステータスの使用状態。
		///</param>
		public void SetPowerNotify(bool bPowerNotify)
		{
			lock(this) {
			}
		}

		/// <summary>
		/// 印字ステーションの選択を行う（Slipクラス）。
		/// </summary>
		///<param name="iSlipSelect">
		///選択するステーション。
		///</param>
		///<exception cref="PrinterStateException">
		///Slipクラスを使用しない場合の例外。
		///</exception>
		public void SetSlipSelect(int iSlipSelect)  
		{
			lock(this) {
				// Without a slip-family station the selection cannot be stored, so -1 is thrown
				// before anything changes.
				if (m_CurrentSlipState == null) {
					throw new PrinterStateException(-1, "Slip is not supported.");
				}
				try {
					m_CurrentSlipState.SetSelect(iSlipSelect);
				}
				catch (PrinterStateException e) {
					throw e;
				}
				catch (IllegalParameterException e) {
					throw e;
				}
				// Reached only when SetSelect succeeded, so the property struct's slip selection
				// is brought in line with the station at once; a throwing SetSelect leaves the
				// previous value in the struct.
				UpdatePropStruct();
			}
		}

		/// <summary>
		/// MICRデータ選択を得る（MICRクラス、Slipクラス）。
		/// </summary>
		///<returns>
		///MICRデータ選択値。
		///</returns>
		public int GetMICRSelect()
		{
			// Reads through the current slip-family instance with selector 6; it has no null
			// check, so it needs Initialize to have found a slip-family station.
			return m_CurrentSlipState.GetSelect(6, true);
		}
		
		/// <summary>
		/// MICRデータ選択の指定（MICRクラス、Slipクラス）。
		/// </summary>
		///<param name="iMICRSelect">
		///MICRデータ選択値。
		///</param>
		public void SetMICRSelect(int iMICRSelect) 
		{
			lock(this) {
				// The lock on this is re-entrant, so calling SetSlipSelect, which takes the same
				// lock, does not block; MICR and check selections both end up on the current
				// slip-family instance.
				this.SetSlipSelect(iMICRSelect);
			}
		}

		/// <summary>
		/// Check選択を得る（Checkクラス、Slipクラス）。
		/// </summary>
		///<returns>
		///Check選択値。
		///</returns>
		public int GetCheckSelect() 
		{
			// Same pattern as GetMICRSelect with selector 5, again requiring a slip-family station
			// to exist.
			return m_CurrentSlipState.GetSelect(5, true);
		}

		/// <summary>
		/// Check選択の指定（Checkクラス、Slipクラス）。
		/// </summary>
		///<param name="iCheckSelect">
		///Check選択値。
		///</param>
		public void SetCheckSelect(int iCheckSelect) 
		{
			lock(this) {
				this.SetSlipSelect(iCheckSelect);
			}
		}
		
		/// <summary>
		/// 磁気文字読取り処理のモードを得る（Checkクラス、Slipクラス）。
		/// </summary>
		///<returns>
		///磁気文字読取り処理のモード。
		///</returns>
		public int GetCheckMode()
		{
			// -1 is returned when no slip-family station exists; otherwise the current instance's
			// own mode is returned.
			int iRetValue = -1;
			if (m_CurrentSlipState != null) {
				iRetValue = m_CurrentSlipState.GetCheckMode();
			}
			return iRetValue;
		}

		/// <summary>
		/// 磁気文字読取り処理のモードの指定（Checkクラス、Slipクラス）。
		/// </summary>
		///<param name="iCheckMode">
		///磁気文字読取り処理のモード。
		///</param>
		///<exception cref="PrinterStateException">
		///Slipクラスを使用しない場合の例外。
		///</exception>
		public void SetCheckMode(int iCheckMode) 
		{
			lock(this) {
				// Same guard as SetSlipSelect, but unlike it the property struct is not refreshed
				// after the mode changes.
				if (m_CurrentSlipState == null) {
					throw new PrinterStateException(-1, "Slip is not supported.");
				}
				try {
					m_CurrentSlipState.SetCheckMode(iCheckMode);
				}
				catch (PrinterStateException e) {
					throw e;
				}
				catch (IllegalParameterException e) {
					throw e;
				}
			}
		}

		/// <summary>
		/// 印刷動作の非同期モードを使用するか否かを設定する。
		/// </summary>
		///<param name="bAsync">
		///非同期モードをTrueに設定する。
		///</param>
		public virtual void SetAsyncOutput(bool bAsync)
		{
			// Read by the ConfirmCondition paths: while true, stations 5, 6 and 9 are refused with
			// code 3.
			m_bAsyncMode = bAsync;
		}

		/// <summary>
		/// EJ印刷動作の非同期モードを使用するか否かを設定する。
		/// </summary>
		///<param name="bEJAsync">
		///非同期モードをTrueに設定する。
		///</param>
		public virtual void SetEJAsyncOutput(bool bEJAsync)
		{
			// While true, the ConfirmCondition paths refuse stations 0, 1, 2, 5 and 6 with code 3;
			// station 9 is governed only by the other asynchronous flag.
			m_bEJAsyncMode = bEJAsync;
		}

		/// <summary>
		/// BUZZERの状態を設定する。
		/// </summary>
		///<param name="bBuzzer">
		///鳴動中ならTrue。
		///</param>
		public virtual void SetBuzzer(bool bBuzzer)
		{
			// Acts only when the buzzer goes from on to off. AnalyzePowerState holds back 2003 and
			// 2004 while the buzzer sounds, so the last such state is sent here, and the stored
			// value is reset to 0 so it is not sent twice. For example power 2004 arriving during
			// the buzzer is notified when SetBuzzer(false) is called.
			if (m_bBuzzer != bBuzzer && !bBuzzer) {
				if (m_iLastPowerState == 2003 ||
					m_iLastPowerState == 2004) {
					NotifyPowerState(m_iLastPowerState, null);
				}
				m_iLastPowerState = 0;
			}
			m_bBuzzer = bBuzzer;
		}

		/// <summary>
		/// 印刷動作の非同期モードが使用されているか否かを返す。
		/// </summary>
		///<returns>
		///非同期モードが使用されていればTrue。
		///</returns>
		public virtual bool GetAsyncOutputStatus()
		{
			return m_bAsyncMode;
		}

		/// <summary>
		/// EJ印刷動作の非同期モードが使用されているか否かを返す。
		/// </summary>
		///<returns>
		///非同期モードが使用されていればTrue。
		///</returns>
		public virtual bool GetEJAsyncOutputStatus()
		{
			return m_bEJAsyncMode;
		}

		/// <summary>
		/// ClearOutput実行を設定する
		/// </summary>
		///<param name="bSet">
		///True：ClearOutput実行完了、False：ClearOutput実行完了前
		///</param>
		public virtual void SetClear(bool bSet)
		{
			if (bSet) {
				// DateTime ticks are 100-nanosecond units, so dividing by 10000 gives
				// milliseconds, the unit the clear window in ConfirmOfflineIndependentStation
				// compares in.
				m_lExecuteClearTime = DateTime.Now.Ticks / 10000;
			}
			else {
				// Zero means no clear is pending and turns that window check off.
				m_lExecuteClearTime = 0;
			}
		}

		/// <summary>
		/// プリンタのタグ連携制御の設定。
		/// </summary>
		///<param name="iFormControl">
		///タグ連携制御の状態。 0=自動解除/1=マニュアル解除。
		///</param>
		public virtual void SetFormControlMode(int iFormControl) 
		{
			// Without a slip-family station the mode is ignored; with one, only the current
			// instance receives it, not the other slip-family objects.
			if (m_CurrentSlipState != null) {
				m_CurrentSlipState.SetFormControlMode(iFormControl);
			}
		}

		/// <summary>
		/// サブクラスのステーションの数だけ、サブクラスのインスタンスを作る。
		/// </summary>
		///<param name="objClassStruct">
		///サブクラスのクラス名を持った構造体。
		///</param>
		///<exception cref="PrinterStateException">
		///サブクラスのインスタンスが生成できなかった時の例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数objClassStructがnullの時の例外。
		///</exception>
		public virtual void Initialize(PrinterStateClassNameStruct objClassStruct)  
		{
			// Held for the whole build so that no other locked method sees a half-built set of
			// stations.
			lock(this) {
				if (objClassStruct == null) {
					throw new IllegalParameterException(1004, "objClassStruct");
				}

				// Every class name must be non-null; an empty name means the station is absent. An
				// empty or null assembly name makes the type be looked up by its name alone,
				// otherwise name and assembly are joined into an assembly-qualified name.
				String strJournalName = objClassStruct.GetJournalClassName();
				String strJournalAssem = objClassStruct.GetJournalClassAssemName();
				String strReceiptName = objClassStruct.GetReceiptClassName();
				String strReceiptAssem = objClassStruct.GetReceiptClassAssemName();
				String strSlipName = objClassStruct.GetSlipClassName();
				String strSlipAssem = objClassStruct.GetSlipClassAssemName();
				String strValidationName = objClassStruct.GetValidationClassName();
				String strValidationAssem = objClassStruct.GetValidationClassAssemName();
				String strSlipReverseName = objClassStruct.GetSlipReverseClassName();
				String strSlipReverseAssem = objClassStruct.GetSlipReverseClassAssemName();
				String strInkName = objClassStruct.GetInkClassName();
				String strInkAssem = objClassStruct.GetInkClassAssemName();
				// Set by any failed creation and checked only after every station has been tried,
				// so all stations are attempted before the single exception below.
				bool bException = false;

				//ジャーナルステート
				if (!strJournalName.Equals("")) {
					try {
						if (strJournalAssem == null || strJournalAssem.Equals("")) {
							//ユーザ実装用の処理
							Type classType = Type.GetType(strJournalName);
							// If the name cannot be resolved, GetType yields null and this call
							// throws inside the try, which counts as a failed creation.
							ConstructorInfo[] constructInfo = classType.GetConstructors();

							// Looks for a constructor with exactly one Int32 parameter; if there
							// is none, the journal field keeps its previous value and no failure
							// is recorded.
							for (int i = 0;i < constructInfo.Length;i++) {
								ParameterInfo[] parameterInfo = constructInfo[i].GetParameters();
								if (parameterInfo.Length == 1
									&& parameterInfo[0].ParameterType.ToString().Equals("System.Int32")) {
									Type[]		params1 = { typeof(int) };
									// Journal roll states are built with 2, the same number
									// ConfirmCondition and UpdatePropStruct use for the journal
									// station.
									Object[]	params2 = { 2 };
									m_JournalState = (BaseRollState) classType.GetConstructor(params1).Invoke(params2);
									// Registering this object as callback is what routes the
									// station's events back into UpdateState.
									m_JournalState.AddStateCallback(this);
									break;
								}
							}
						}
						else {
							//基本ドライバ提供の為の処理
							Type classType = Type.GetType((strJournalName + "," + strJournalAssem));
							Object paramObj = 2;
							// Activator chooses the constructor that accepts one int argument; if
							// none exists it throws and the creation counts as failed.
							m_JournalState = (BaseRollState) Activator.CreateInstance(classType, paramObj);
							m_JournalState.AddStateCallback(this);
						}
					}
					catch (Exception) {
                        bException = true;
					}
				}

				//レシートステート
				if (!strReceiptName.Equals("")) {
					try {
						if (strReceiptAssem == null || strReceiptAssem.Equals("")) {
							//ユーザ実装用の処理
							Type classType = Type.GetType(strReceiptName);
							ConstructorInfo[] constructInfo = classType.GetConstructors();

							for (int i = 0; i < constructInfo.Length; i++) {
								ParameterInfo[] parameterInfo = constructInfo[i].GetParameters();
								if (parameterInfo.Length == 1
									&& parameterInfo[0].ParameterType.ToString().Equals("System.Int32")) {
									Type[]		params1 = { typeof(int) };
									// The receipt is built with 0, the number used for the receipt
									// station elsewhere here, for example paper-state index 0.
									Object[]	params2 = { 0 };
									m_ReceiptState = (BaseRollState)classType.GetConstructor(params1).Invoke(params2);
									m_ReceiptState.AddStateCallback(this);
									break;
								}
							}
						}
						else {
							//基本ドライバ提供の為の処理
							Type classType = Type.GetType((strReceiptName + "," + strReceiptAssem));
							Object paramObj = 0;
							m_ReceiptState = (BaseRollState) Activator.CreateInstance(classType, paramObj);
							m_ReceiptState.AddStateCallback(this);
						}
					}
					catch (Exception) {
                        bException = true;
					}
				}

				//Slip代表ステート
				if (!strSlipName.Equals("")) {
					try {
						if (strSlipAssem == null || strSlipAssem.Equals("")) {
							//ユーザ実装用の処理
							Type classType = Type.GetType(strSlipName);
							ConstructorInfo[] constructInfo = classType.GetConstructors();

							// Slip-family and ink classes use their parameterless constructor;
							// GetConstructor with an empty type array returns null when only
							// parameterised constructors exist, so Invoke throws and the creation
							// is recorded as failed.
							if (constructInfo.Length > 0) {
								Type[]		params1 = { };
								Object[]	params2 = { };
								m_SlipState = (BaseSlipState) classType.GetConstructor(params1).Invoke(params2);
								m_SlipState.AddStateCallback(this);
							}
						}
						else {
							//基本ドライバ提供の為の処理
							Type classType = Type.GetType((strSlipName + "," + strSlipAssem));
							Object[] paramObj = { };
							m_SlipState = (BaseSlipState) Activator.CreateInstance(classType, paramObj);
							m_SlipState.AddStateCallback(this);
						}
					}
					catch (Exception) {
                        bException = true;
					}
				}

				//Validation代表ステート
				if (!strValidationName.Equals("")) {
					// When Validation names the same class as Slip, the slip object is reused
					// instead of building a second one; both fields then hold one instance, and
					// SelectSlipInstance between them returns early.
					if (strValidationName.Equals(strSlipName)) {
						m_ValidationState = m_SlipState;
					}
					else {
						try {
							if (strValidationAssem == null || strValidationAssem.Equals("")) {
								//ユーザ実装用の処理
								Type classType = Type.GetType(strValidationName);
								ConstructorInfo[] constructInfo = classType.GetConstructors();

								if (constructInfo.Length > 0) {
									Type[]		params1 = { };
									Object[]	params2 = { };
									m_ValidationState = (BaseSlipState) classType.GetConstructor(params1).Invoke(params2);
									m_ValidationState.AddStateCallback(this);
								}
							}
							else {
								//基本ドライバ提供の為の処理
								Type classType = Type.GetType((strValidationName + "," + strValidationAssem));
								Object[] paramObj = { };
								m_ValidationState = (BaseSlipState) Activator.CreateInstance(classType, paramObj);
								m_ValidationState.AddStateCallback(this);
							}
						}
						catch (Exception) {
                            bException = true;
						}
					}
				}

				//BackTransaction代表ステート
				if (!strSlipReverseName.Equals("")) {
					// Same sharing rule as for Validation: a matching class name makes SlipReverse
					// the slip object itself.
					if (strSlipReverseName.Equals(strSlipName)) {
						m_SlipReverseState = m_SlipState;
					}
					else {
						try {
							if (strSlipReverseAssem == null || strSlipReverseAssem.Equals("")) {
								//ユーザ実装用の処理
								Type classType = Type.GetType(strSlipReverseName);
								ConstructorInfo[] constructInfo = classType.GetConstructors();

								if (constructInfo.Length > 0) {
									Type[]		params1 = { };
									Object[]	params2 = { };
									m_SlipReverseState = (BaseSlipState)classType.GetConstructor(params1).Invoke(params2);
									m_SlipReverseState.AddStateCallback(this);
								}
							}
							else {
								//基本ドライバ提供の為の処理
								Type classType = Type.GetType((strSlipReverseName + "," + strSlipReverseAssem));
								Object[] paramObj = { };
								m_SlipReverseState = (BaseSlipState) Activator.CreateInstance(classType, paramObj);
								m_SlipReverseState.AddStateCallback(this);
							}
						}
						catch (Exception) {
                            bException = true;
						}
					}
				}

				//Ink代表ステート
				if (!strInkName.Equals("")) {
					try {
						if (strInkAssem == null || strInkAssem.Equals("")) {
							//ユーザ実装用の処理
							Type classType = Type.GetType(strInkName);
							ConstructorInfo[] constructInfo = classType.GetConstructors();

							if (constructInfo.Length > 0) {
								Type[]		params1 = { };
								Object[]	params2 = { };
								m_InkState = (BaseInkState) classType.GetConstructor(params1).Invoke(params2);
								m_InkState.AddStateCallback(this);
							}
						}
						else {
							//基本ドライバ提供の為の処理
							Type classType = Type.GetType((strInkName + "," + strInkAssem));
							Object[] paramObj = { };
							m_InkState = (BaseInkState) Activator.CreateInstance(classType, paramObj);
							m_InkState.AddStateCallback(this);
						}
					}
					catch (Exception) {
                        bException = true;
					}
				}
                //クラスのインスタンスが一つでも失敗した場合は正常終了させない
                if (bException)
                {
                    //いままで作ったClassを削除する
                    m_JournalState = null;
                    // Every station is dropped, including ones built successfully, so a failed
                    // call leaves no partial set; because the structs are created after this
                    // point, the previous property and ink structs stay in place.
                    m_ReceiptState = null;
                    m_SlipState = null;
                    m_ValidationState = null;
                    m_SlipReverseState = null;
                    m_InkState = null;
                    throw new PrinterStateException(1004, "Sub class instance is not created.");
                }
				// Created fresh on each successful call, so property and ink values from earlier
				// analysis start over.
				m_PrinterStatePropStruct = new PrinterStatePropStruct();
				m_PrinterStateInkStruct = new PrinterStateInkStruct();

				// The current slip-family instance prefers Slip, then Validation, then
				// SlipReverse; for example with only a validation class configured, slip checks
				// and selections go to the validation object.
				if (m_SlipState != null) {
					m_CurrentSlipState = m_SlipState;
				}
				else if (m_ValidationState != null) {
					m_CurrentSlipState = m_ValidationState;
				}
				else if (m_SlipReverseState != null) {
					m_CurrentSlipState = m_SlipReverseState;
				}
				else {
					m_CurrentSlipState = null;
				}

				// A capability struct already set through SetPrinterCapStruct is kept; a default
				// is made only when none exists, since the checks and notifications read it
				// without a null test.
				if (m_PrinterStateCapStruct == null) {
					m_PrinterStateCapStruct = new PrinterStateCapStruct();
				}
			}
		}

		/// <summary>
		/// 状態の更新通知。登録しているリスナーがイベント生成においてstate以外すべて0であることが前提。
		/// </summary>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		public void NotifyStatusUpdate(UpdateState objListener) 
		{
			// Replays the complete current state, in the order power, cover, paper, ink, battery,
			// to the given listener or, with null, to all matching listeners.
			lock(this) {
				//Powerのイベント
				if (m_PrinterStatePropStruct.GetPowerState() != 0) {
					// A property power state of 0 is replaced by the last mapped value kept by
					// AnalyzePowerState, which starts at 2003 before any power change arrives.
					NotifyPowerState(m_PrinterStatePropStruct.GetPowerState(), objListener);
				}
				else {
					NotifyPowerState(m_iTempPowerState, objListener);
				}
				//Coverのイベント
				NotifyCoverState(objListener);
				//Paperのイベント
				NotifyPaperState(objListener);
				//Inkのイベント
				NotifyInkState(objListener);
                // Both flags are true, so every known supply and battery value is reported, not
                // only changed ones as in AnalizeBatteryStatus.
                bool bPowerSupply = true;
                bool bBattery = true;
                //Batteryのイベント
				NotifyBatteryState(bPowerSupply, bBattery, objListener);
			}
		}

		/// <summary>
		/// カバー状態変化を通知する（状態ビットは使用しない）。
		/// </summary>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyCoverState(UpdateState objListener)
		{
			// Sent only when some listener's notify type holds bit 8; an open cover sends 11 and a
			// closed one 12.
			if (IsNeedNotifyState(8) == true) {
			    int iState = 0;
				if (m_PrinterStatePropStruct.GetCoverOpen()) {
				    iState = 11;
				}
				else {
				    iState = 12;
				}
				NotifyState(iState, objListener, 8);
			}
		}

		/// <summary>
		/// 用紙状態変化を通知する。
		/// </summary>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyPaperState(UpdateState objListener)
		{
			// Each station's paper state is used as an index into a three-entry table: a journal
			// value of 0 sends 23, 1 sends 22 and 2 sends 21. Receipt and slip use their own
			// tables, and absent stations send nothing.
			if (IsNeedNotifyState(16) == true) {
				int iState = 0;
				if (m_JournalState != null) {
				    int[] aiJournalPaperState = {23, 22, 21};
				    try {
				        iState = aiJournalPaperState[m_PrinterStatePropStruct.GetPaperState(2)];
				        NotifyState(iState, objListener, 16);
				    }
				    catch (IllegalParameterException) {}
				}
				if (m_ReceiptState != null) {
                    int[] aiReceiptPaperState = {26, 25, 24};
				    try {
				        iState = aiReceiptPaperState[m_PrinterStatePropStruct.GetPaperState(0)];
				        NotifyState(iState, objListener, 16);
				    }
				    catch (IllegalParameterException) {}
                }
				// Slip paper index 1 is shared by every slip-family instance, so the event
				// reflects whichever one is current.
				if (m_CurrentSlipState != null) {
                    int[] aoiSlipState = {29, 28, 27};
				    try {
				        iState = aoiSlipState[m_PrinterStatePropStruct.GetPaperState(1)];
				        NotifyState(iState, objListener, 16);
				    }
				    catch (IllegalParameterException) {}
				}
			}
		}
		
		/// <summary>
		/// 給電状態変化を通知する。
		/// </summary>
		///<param name="iPowerState">
		///給電状態。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyPowerState(int iPowerState, UpdateState objListener)
		{
			// Nothing is sent or stored when the capability reports no power reporting or no
			// listener asks for bit 1.
			int iState = 0;
			if (m_PrinterStateCapStruct.GetCapPowerReporting() != 0
				&& IsNeedNotifyState(1) == true) {
				// Maps the input to what the capability can express: with capability 1, 2002 and
				// 2003 both become 2004; with capability 2, 2004 becomes 2003; 0 becomes 2001. For
				// example 2003 under capability 1 is sent and stored as 2004.
				switch (iPowerState) {
				case 0:
					iState = 2001;
					break;
				case 2001:
					iState = 2001;
					break;
				case 2002:
					if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1) {
						iState = 2004;
					}
					else {
						iState = 2002;
					}
					break;
				case 2003:
					if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1) {
						iState = 2004;
					}
					else {
						iState = 2003;
					}
					break;
				case 2004:
                    if (m_PrinterStateCapStruct.GetCapPowerReporting() == 2) {
						iState = 2003;
					}
					else {
				        iState = 2004;
					}
					break;
				}
				NotifyState(iState, objListener, 1);
				try {
				    // The mapped value is written back so later checks for power state 2004 agree
				    // with what listeners were told.
				    m_PrinterStatePropStruct.SetPowerState(iState);
                }
                catch (IllegalParameterException) {}
			}
		}
		
		/// <summary>
		/// インク状態変化を通知する。
		/// </summary>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyInkState(UpdateState objListener)
		{
			if (IsNeedNotifyState(2) == true) {
			    // Holds up to nine cartridge states; entries past the cartridge count stay 0, and
			    // a count below 1 leaves every entry 0.
			    int[] aiCartridgeState = {0, 0, 0, 0, 0, 0, 0, 0, 0};
			    try {
	                int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();
                    if (iCartridgeNumber >= 1) {
                        for (int i = 0; i < iCartridgeNumber; i++) {
                            aiCartridgeState[i] = m_PrinterStateInkStruct.GetInkCartridgeState(i);
                        }
                    }
			    }
			    catch (IllegalParameterException) {}
	            NotifyInkStateOPOS(aiCartridgeState, objListener);
			}
		}

		/// <summary>
		/// インク状態変化を通知する。
		/// </summary>
		///<param name="aiCartridgeState">
		///カートリッジ状態値配列。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyInkStateJavaPOS(int[] aiCartridgeState, UpdateState objListener)
		{
			// Severity order: any 1013 or 1014 beats 1012, which beats 1011. Only the most severe
			// level found is sent, once per present station. For example states {1011, 1012} send
			// 43, 47 and 51.
			int iJournalInkState = 44;
			int iReceiptInkState = 48;
			int iSlipInkState = 52;
			bool bNotify = false;
			int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();

			for (int i = 0; i < iCartridgeNumber; i++) {
				if (aiCartridgeState[i] == 1014 || aiCartridgeState[i] == 1013) {
					iJournalInkState = 41;
					iReceiptInkState = 45;
					iSlipInkState = 49;
					bNotify = true;
				}
			}
			if (bNotify == false) {
				for (int i = 0; i < iCartridgeNumber; i++) {
					if (aiCartridgeState[i] == 1012) {
						iJournalInkState = 43;
						iReceiptInkState = 47;
						iSlipInkState = 51;
						bNotify = true;
					}
				}
			}
			if (bNotify == false) {
				for (int i = 0; i < iCartridgeNumber; i++) {
					if (aiCartridgeState[i] == 1011) {
						iJournalInkState = 42;
						iReceiptInkState = 46;
						iSlipInkState = 50;
						bNotify = true;
					}
				}
			}
					
			// When no listed state is found, the all-clear values 44, 48 and 52 go out only if
			// every cartridge is 0; any other value sends nothing.
			if (bNotify == false) {
				bNotify = true;
				for (int i = 0; i < iCartridgeNumber; i++) {
					if (aiCartridgeState[i] != 0) {
						bNotify = false;
					}
				}
			}

			if (bNotify) {
				if (m_JournalState != null) {
					NotifyState(iJournalInkState, objListener, 2);
				}
				if (m_ReceiptState != null) {
					NotifyState(iReceiptInkState, objListener, 2);
				}
				if (m_CurrentSlipState != null) {
					NotifyState(iSlipInkState, objListener, 2);
				}
			}
		}

		/// <summary>
		/// インク状態変化を通知する。
		/// </summary>
		///<param name="aiCartridgeState">
		///カートリッジ状態値配列。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyInkStateOPOS(int[] aiCartridgeState, UpdateState objListener)
		{
			// Unlike the JavaPOS rules, one round of events is sent per cartridge in a listed
			// state, in cartridge order, so two affected cartridges produce two rounds.
			int iJournalInkState = 44;
			int iReceiptInkState = 48;
			int iSlipInkState	 = 52;
			bool bOKState = true;
			int iOKCount = 0;
			int iCartridgeNumber = m_PrinterStateCapStruct.GetCartridgeNumber();

			for (int i = 0; i < iCartridgeNumber; i++) {
				if (aiCartridgeState[i] == 1014
					|| aiCartridgeState[i] == 1013) {
					iJournalInkState = 41;
					iReceiptInkState = 45;
					iSlipInkState = 49;
					bOKState = false;
				}
				else if (aiCartridgeState[i] == 1012){
					iJournalInkState = 43;
					iReceiptInkState = 47;
					iSlipInkState = 51;
					bOKState = false;
				}
				else if (aiCartridgeState[i] == 1011){
					iJournalInkState = 42;
					iReceiptInkState = 46;
					iSlipInkState = 50;
					bOKState = false;
				}
				// After sending, the flag returns to true and the count grows by one, so a
				// following cartridge at 0 does not resend the previous values.
				if (!bOKState) {
					if (m_JournalState != null) {
						NotifyState(iJournalInkState, objListener, 2);
					}
					if (m_ReceiptState != null) {
						NotifyState(iReceiptInkState, objListener, 2);
					}
					if (m_CurrentSlipState != null) {
						NotifyState(iSlipInkState, objListener, 2);
					}
					bOKState = true;
					iOKCount++;
				}
			}
			// The all-clear values go out only when no cartridge was reported; for example {1012,
			// 0} sends 43, 47, 51 once and no all-clear.
			if (bOKState && iOKCount == 0) {
				if (m_JournalState != null) {
					NotifyState(44, objListener, 2);
				}
				if (m_ReceiptState != null) {
					NotifyState(48, objListener, 2);
				}
				if (m_CurrentSlipState != null) {
					NotifyState(52, objListener, 2);
				}
			}
		}

		/// <summary>
		/// バッテリ状態変化を通知する。
		/// </summary>
		///<param name="bPowerSupply">
		///外部電源状態が状態更新されている時True。
		///</param>
		///<param name="bBattery">
		///バッテリモード状態が状態更新されている時True。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyBatteryState(bool bPowerSupply, bool bBattery, UpdateState objListener)
		{
			// Requires a listener with bit 4. The supply flag sends 100001 for supply 1015 and
			// 100002 for supply 1016.
			if (IsNeedNotifyState(4) == true) {
				int iPowerType = m_PrinterStatePropStruct.GetPowerSupplyState();
				int	iBatteryMode = m_PrinterStatePropStruct.GetBatteryState();

                if (bPowerSupply)
                {
                    switch (iPowerType)
                    {
                        case 1015:
                            NotifyState(100001, objListener, 4);
                            break;
                        case 1016:
                            NotifyState(100002, objListener, 4);
                            break;
                    }
                }

                if (bBattery)
                {
                    // Most battery modes are reported only with supply 1016; mode 1020 is sent
                    // whatever the supply, and 1021 only with supply 1015. For example supply 1016
                    // with mode 1018 and both flags set sends 100002 then 100005.
                    switch (iBatteryMode)
                    {
                        case 0:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100003, objListener, 4);
                            }
                            break;
                        case 1210:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100009, objListener, 4);
                            }
                            break;
                        case 1017:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100004, objListener, 4);
                            }
                            break;
                        case 1211:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100010, objListener, 4);
                            }
                            break;
                        case 1212:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100011, objListener, 4);
                            }
                            break;
                        case 1018:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100005, objListener, 4);
                            }
                            break;
                        case 1019:
                            if (iPowerType == 1016)
                            {
                                NotifyState(100006, objListener, 4);
                            }
                            break;
                        case 1020:
                            NotifyState(100008, objListener, 4);
                            break;
                        case 1021:
                            if (iPowerType == 1015)
                            {
                                NotifyState(100007, objListener, 4);
                            }
                            break;
                    }
                }
			}
		}

		/// <summary>
		/// プリンタエラーイベントを通知する。
		/// </summary>
		///<param name="iError">
		///エラー状態値。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyErrorState(int iError, UpdateState objListener)
		{
			// Error events use notify bit 128, which NotifyState turns into event type 3.
			if (IsNeedNotifyState(128)) {
				NotifyState(iError, objListener, 128);
			}
		}
		
		/// <summary>
		/// 状態変化の通知。CapStatusUpdateにより配信先を管理しない。
		/// </summary>
		///<param name="iState">
		///状態。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyState(int iState, UpdateState objListener)
		{
			// Always event type 1, delivered to the given listener or to every listener without
			// looking at notify types.
			StateEvent objEvent = new StateEvent(1, iState);
			NotifyEvent(objEvent, objListener);
		}

		/// <summary>
		/// 状態変化の通知。CapStatusUpdateにより配信先を管理する。
		/// </summary>
		///<param name="iState">
		///状態。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		///<param name="iNotifyType">
		///NotifyTypeが該当しているクライアントにのみ通知するための、通知種別。
		///</param>
		protected virtual void NotifyState(int iState, UpdateState objListener, int iNotifyType)
		{
			// Event type follows the notify bit: 32 and 64 give 2, 128 gives 3, 256 gives 4,
			// anything else stays 1. For example a paper event sent with bit 16 goes out as type
			// 1.
			int iEventType = 1;
			//EventTypeの決定
			switch (iNotifyType) {
			case 32:
			case 64:
				iEventType = 2;
				break;
			case 128:
				iEventType = 3;
				break;
			case 256:
				iEventType = 4;
				break;
			default:
				break;
			}

			StateEvent objEvent = new StateEvent(iEventType, iState);
			// A given listener must still have a matching bit in its own notify type; with none
			// given, every registered listener with a matching bit receives it.
			if (objListener != null) {
				NotifyEvent(objEvent, objListener, iNotifyType);
			}
			else {
				NotifyEvent(objEvent, iNotifyType);
			}
		}

		/// <summary>
		/// リスナにイベント通知。リスナ管理は優先度別。
		/// </summary>
		///<param name="objEvent">
		///StateEvent。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener) 
		{
			// An exception from a listener is swallowed so the rest still receive the event; the
			// list is locked so registration cannot change it during the walk.
			if (objListener != null) {
				try {
					objListener(objEvent);
				}
				catch (System.Exception) {}
			}
			else {
				if (m_vStateListener == null) {
					return;
				}
				lock(m_vStateListener) {
					if (m_vStateListener.Count != 0) {
						IEnumerator ie = m_vStateListener.GetEnumerator();
						while(ie.MoveNext()) {
							try { 
								((UpdateState)ie.Current)(objEvent);
							}
							catch (System.Exception) {}
						}
					}
				}
			}
		}

		/// <summary>
		/// 単一リスナにイベント通知。NotifyTypeが該当する場合のみ通知する。
		/// </summary>
		///<param name="objEvent">
		///StateEvent。
		///</param>
		///<param name="objListener">
		///公開用クラスからのインスタンス。
		///</param>
		///<param name="iNotifyType">
		///NotifyTypeが該当しているクライアントにのみ通知するための、通知種別。
		///</param>
		protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener, int iNotifyType) 
		{
			// Delivered only when the listener's registered notify type shares a bit with
			// iNotifyType. A listener never registered has no entry, so the cast of the missing
			// value throws, is swallowed, and the listener receives nothing.
			if (objListener != null) {
				try {
					if (m_hListenerNotifyType == null) {
						return;
					}
					lock (m_hListenerNotifyType) {
						int iNotifyTypeTemp = (int)m_hListenerNotifyType[objListener];
						if ((iNotifyType & iNotifyTypeTemp) == 0) {
							return;
						}
						objListener(objEvent);
					}
				}
				catch (System.Exception) {}
			}	
			else {
				// With no listener given, falls back to the filtered broadcast.
				NotifyEvent(objEvent, iNotifyType);
			}
		}
		
		/// <summary>
		/// リスナにイベント通知。NotifyTypeにより配信先を管理する。
		/// </summary>
		///<param name="objEvent">
		///StateEvent。
		///</param>
		///<param name="iNotifyType">
		///NotifyTypeが該当しているクライアントにのみ通知するための、通知種別。
		///</param>
		protected virtual void NotifyEvent(StateEvent objEvent, int iNotifyType) 
		{
			// Any shared bit is enough here, unlike IsNeedNotifyState and GetTargetListener, which
			// need every bit. For example a listener registered with 6 receives an event sent with
			// 2.
			if (m_vStateListener == null) {
				return;
			}
			if (m_vStateListener.Count != 0) {
				lock(m_vStateListener) {
					IEnumerator ie = m_vStateListener.GetEnumerator();
					int   iNotifyTypeTemp = 0;
					while(ie.MoveNext()) {
						try {
							iNotifyTypeTemp = (int)m_hListenerNotifyType[ie.Current];
							if ((iNotifyType & iNotifyTypeTemp) == 0) {
								continue;
							}
							((UpdateState)ie.Current)(objEvent);
						}
						catch (System.Exception) {}
					}
				}
			}
		}

		/// <summary>
		/// Slipクラスに関連したインスタンスの選択（Slipクラス・Validationクラス）。
		/// </summary>
		///<param name="iInstance">
		///現在使用するインスタンスの選択。
		///1		使用インスタンスをスリップにする。
		///3		使用インスタンスをバリデーションにする。
		///4		使用インスタンスをバックトランザクションにする。
		///</param>
		///<exception cref="PrinterStateException">
		///印字ステーション選択エラーの例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数iInstanceが間違っている場合の例外。
		///</exception>
		public virtual void SelectSlipInstance(int iInstance)
		{
			// The new instance is told the previously current one through SetLastInstance before
			// it takes over; selecting the instance already current returns without that call.
			lock(this) {
				switch (iInstance) {
				case 1:
					if (m_SlipState != null) {
                        if (m_CurrentSlipState==m_SlipState) {
                            return;
						}
						m_SlipState.SetLastInstance(m_CurrentSlipState);
						m_CurrentSlipState = m_SlipState;
					}
					else {
						throw new PrinterStateException(-1, "Does not exist a selected station.");
					}
					break;
				case 3:
					if (m_ValidationState != null) {
                        if (m_CurrentSlipState==m_ValidationState) {
                            return;
						}
						m_ValidationState.SetLastInstance(m_CurrentSlipState);
						m_CurrentSlipState = m_ValidationState;
					}
					else {
						throw new PrinterStateException(-1, "Does not exist a selected station.");
					}
					break;
				case 4:
					if (m_SlipReverseState != null) {
                        if (m_CurrentSlipState==m_SlipReverseState) {
                            return;
						}
						m_SlipReverseState.SetLastInstance(m_CurrentSlipState);
						m_CurrentSlipState = m_SlipReverseState;
					}
					else {
						throw new PrinterStateException(-1, "Does not exist a selected station.");
					}
					break;
				default:
					// Only 1, 3 and 4 are accepted; a valid number whose station is absent throws
					// -1, anything else is a parameter error.
					throw new IllegalParameterException(1004, "iInstance(" + iInstance + ")");
				}
			}
		}

		/// <summary>
		/// 初期化処理する時、初期化フラグを立てる。
		/// </summary>
		///<param name="iResetCounter">
		///ResetCounter。
		///</param>
		public virtual void StartInitialize(int iResetCounter)
		{
			// The counter only moves forward: a call not above the stored counter is ignored. For
			// example stored 3, StartInitialize(4) sets the flag and stores 4; a repeated
			// StartInitialize(4) changes nothing.
			if (m_iResetCounter < iResetCounter) {
				m_iResetCounter = iResetCounter;
				m_bInitializing = true;
			}
		}

		/// <summary>
		/// 初期化処理した時、初期化フラグを下げる。
		/// </summary>
		///<param name="iResetCounter">
		///ResetCounter。
		///</param>
		public virtual void EndInitialize(int iResetCounter)
		{
			// Clears the flag only for the stored counter or a newer one, so a late
			// EndInitialize(3) after StartInitialize(4) leaves the printer initializing until
			// EndInitialize(4).
			if (m_iResetCounter <= iResetCounter) {
				m_bInitializing = false;
			}
		}

		/// <summary>
		/// 各IF実行前の状態監視
		/// </summary>
		///<param name="iStation">
		///印字ステーションに対応する識別子。
		///</param>
		///<exception cref="PrinterStateException">
		///プリンタ状態により、状態監視エラーを起こした場合の例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数iStationが不正な場合の例外。
		///</exception>
		public virtual void ConfirmCondition(int iStation)  
		{
			// The capability chooses the rule set; bAllOffline is false here, so offline-command
			// printers use their own checks for every station but 7.
			if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction()) {
				ConfirmConditionForOfflineCommnad(iStation, false);
			}
			else {
				ConfirmConditionForNotOfflineCommand(iStation);
			}
		}

		/// <summary>
		/// 各IF実行前の状態監視（Offline系コマンド[Feed系、Stamp、VALIDATION]を利用しないプリンタの場合）
		/// </summary>
		///<param name="iStation">
		///印字ステーションに対応する識別子。
		///</param>
		///<exception cref="PrinterStateException">
		///プリンタ状態により、状態監視エラーを起こした場合の例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数iStationが不正な場合の例外。
		///</exception>
		protected virtual void ConfirmConditionForNotOfflineCommand(int iStation)
		{
			//初期値の設定
			bool bUsePolling = false;
			// Holds a soft failure from the station-independent check (0, 5004, or 5011 while the
			// clear notification is active) so that harder failures found later are thrown first.
			PrinterStateException prVolhaEx = null;

			//UnrecoverableErrorだけは出る場合がある為、
			//NoprinterのExceptionが発生してしまうのを回避するため。
			PrinterStateException prNoPrinterEx = null;

			//保持してあるステーションを保存
			int iMainstation = iStation;
			// Station 9 is checked as the receipt; its own number is restored for the
			// asynchronous-output check at the end, where 9 has a separate rule.
			if (iStation == 9) {
				iStation = 0;
			}
			//固有処理
			switch (iStation) {
				// Stations 2, 0, 1, 5 and 6 need their station object and are polled; -1, 7 and 8
				// skip polling; any other number, including 3 and 4, is a parameter error.
				case 2:
                    if (m_JournalState == null) {
                        throw new IllegalParameterException(1004);
                    }
					bUsePolling = true;
					break;
				case 0:
                    if (m_ReceiptState == null) {
                        throw new IllegalParameterException(1004);
                    }
					bUsePolling = true;
					break;
				case 1:
				case 5:
				case 6:
                    if (m_CurrentSlipState == null) {
                        throw new IllegalParameterException(1004);
                    }
					bUsePolling = true;
					break;
				case -1:
				case 7:
				case 8:
					break;
				default:
					throw new IllegalParameterException(1004);
			}

			try {
				ConfirmOfflineIndependentStation(iStation);
			}
			catch(PrinterStateException e) {
                // Other codes, such as 5001 or the 2004 thrown before any status word arrived, end
                // the check at once.
                if (m_bOfflineResponse && e.GetErrorCode() == 5011) {
					prVolhaEx = e;
				}
				else if (e.GetErrorCode() == 0	|| e.GetErrorCode() == 5004) {
					prVolhaEx = e;
				}
				else {
					throw e;
				}
			}

            if (bUsePolling)
            {
				//StartPoll実行
				try {
					ConfirmConditionSt(iStation);
				}
				catch(IllegalParameterException e) {
					throw e;
				}
				catch(PrinterStateException e) {
					// Code 1 from the station is kept and thrown later, after the offline and
					// power checks, which take precedence over it.
					if (e.GetErrorCode() != 1) {
						throw e;
					}
					prNoPrinterEx = e;
				}
			}

			//ASBオンラインチェック
            bool bCheckASBNoPower = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
            // CheckASB needs every offline bit set in the last status word; when so and a soft
            // failure is held, that failure is thrown before the other stations are examined.
            if (bCheckASBNoPower && prVolhaEx != null)
            {
				throw prVolhaEx;
			}
			//その他のステーションの確認
			try {
				// Looks at the stations other than the requested one; see
				// ConfirmConditionAllStation.
				ConfirmConditionAllStation(iStation);
			}
			catch(PrinterStateException e) {
				throw e;
			}
			//ステータスオンラインチェック
			if (bCheckASBNoPower) {
                // An offline status word ends the check here: 2004 when capability 1 has power
                // state 2004, otherwise 0.
                if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
                    m_PrinterStatePropStruct.GetPowerState() == 2004) {
					throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
				}
				else {
					throw new PrinterStateException(0, "The device is offline.");
				}
			}
			// The kept code-1 failure is thrown only now, after offline status had its chance.
			if (prNoPrinterEx != null) {
				throw prNoPrinterEx;
			}
			else {
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
                    m_PrinterStatePropStruct.GetPowerState() == 2004) {
					throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
				}
			}
			//バッファークリア機能通知状態の場合は、ResponseExceptionを発生させる。
			if (m_bOfflineResponse) {
				// While the clear notification is active the call never passes: a held failure
				// such as 5011 is thrown, otherwise -1 with a fixed message.
				if (prVolhaEx != null) {
					throw prVolhaEx;
				}
				else {
					throw new PrinterStateException(-1, "ClearResponseExecute");
				}
			}
			iStation = iMainstation;
            // For example station 9 with asynchronous output on throws 3, while station 0 with the
            // same setting passes unless EJ asynchronous output is on.
            switch (iStation)
            {
				case 5:
				case 6:
					if (m_bAsyncMode || m_bEJAsyncMode) {
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				case 9:
					if (m_bAsyncMode) {
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				case 0:
				case 1:
				case 2:
					if (m_bEJAsyncMode) {
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// 各IF実行前の状態監視
		/// </summary>
		///<param name="iStation">
		///ステーション定義値。
		///</param>
		///<param name="bAllOffline">
		///Offline系コマンドを利用しない確認を行う場合はTrue。
		///</param>
		///<exception cref="PrinterStateException">
		///プリンタ状態により、状態監視エラーを起こした場合の例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数iStationが不正な場合の例外。
		///</exception>
		public virtual void ConfirmCondition(int iStation, bool bAllOffline) 
		{
			if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction()) {
				ConfirmConditionForOfflineCommnad(iStation, bAllOffline);
			}
			else {
				ConfirmConditionForNotOfflineCommand(iStation);
			}
		}

		/// <summary>
		/// 各IF実行前の状態監視（Offline系コマンド[Feed系、Stamp、VALIDATION]を利用するプリンタの場合）
		/// </summary>
		///<param name="iStation">
		///ステーション定義値。
		///</param>
		///<param name="bAllOffline">
		///Offline系コマンドを利用しない確認を行う場合はTrue。
		///</param>
		///<exception cref="PrinterStateException">
		///プリンタ状態により、状態監視エラーを起こした場合の例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数iStationが不正な場合の例外。
		///</exception>
		protected virtual void ConfirmConditionForOfflineCommnad(int iStation, bool bAllOffline)
		{
			//Feed、切り取り線位置決めとかの操作時はAllOffline系を利用する
			if (iStation == 7 || bAllOffline) {
				// Station 7 and callers asking for the full check use the non-offline rules.
				ConfirmConditionForNotOfflineCommand(iStation);
				return;
			}

			//初期値の設定
			bool bUsePolling = false;
			PrinterStateException prVolhaEx = null;

			//UnrecoverableErrorだけは出る場合がある為、
			//NoprinterのExceptionが発生してしまうのを回避するため。
			PrinterStateException prNoPrinterEx = null;

			//保持してあるステーションを保存
            int iMainstation = iStation;
			if (iStation == 9) {
				iStation = 0;
			}
		    //固有処理
		    switch (iStation) {
				case 2:
                    if (m_JournalState == null) {
                        throw new IllegalParameterException(1004);
                    }
					bUsePolling = true;
					break;
				case 0:
                    if (m_ReceiptState == null) {
                        throw new IllegalParameterException(1004);
                    }
					bUsePolling = true;
					break;
				case 1:
				case 5:
				case 6:
                    if (m_CurrentSlipState == null) {
                        throw new IllegalParameterException(1004);
                    }
					bUsePolling = true;
					break;
				case -1:
				case 7:
				case 8:
					break;
				default:
					throw new IllegalParameterException(1004);
			}

			try {
				ConfirmOfflineIndependentStation(iStation);
			}
			catch(PrinterStateException e) {
				// Cover open (201) is also held here, while 5011 is not held and ends the check.
				if (e.GetErrorCode() == 0
					|| e.GetErrorCode() == 201
					|| e.GetErrorCode() == 5004) {
					prVolhaEx = e;
				}
				else {
					throw e;
				}
			}

            if (bUsePolling)
            {
                if (iStation == 1 || iStation == 5 || iStation == 6)
                {
                    // For the slip stations, a held cover-open failure is thrown before polling
                    // when the slip station itself reports offline.
                    if (m_SlipState != null && m_SlipState.GetStnOffline() && prVolhaEx != null &&
                           prVolhaEx.GetErrorCode() == 201)
                    {
                        //Printerがオフラインの場合はそのExceptionを優先する
                        throw prVolhaEx;
                    }
                }

				//StartPoll実行
				try {
				    ConfirmConditionSt(iStation);
				}
				catch(IllegalParameterException e) {
				    throw e;
				}
				catch(PrinterStateException e) {
					// Code 1137 from the station becomes the held cover-open failure when there is
					// one, otherwise a plain offline 0.
					if (e.GetErrorCode() == 1137) {
						if (prVolhaEx != null && prVolhaEx.GetErrorCode() == 201) {
							throw prVolhaEx;
						}
						else {
							throw new PrinterStateException(0, "The device is offline.");
						}
					}
					else if (e.GetErrorCode() != 1) {
						throw e;
					}
					prNoPrinterEx = e;
				}
			}
			//ASBオンラインチェック
			//ASB_OFFLINEビットがすべてofflineの状態でも
			//Deviceオフライン以外のExceptionを優先する
            bool bCheckASBNoPower = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
            // With every offline bit set, a held failure other than cover open is thrown. A held
            // cover-open failure is not, and held failures not thrown by the later steps are
            // dropped, so the call can proceed.
            if (bCheckASBNoPower && prVolhaEx!=null &&
                prVolhaEx.GetErrorCode()!=201) {
				throw prVolhaEx;
			}
			//Slipの共通アクセス権を修正
            if(m_CurrentSlipState!=null && iStation!=1 &&
                    iStation!=6 && iStation!=5) {
				//ステータス変化を調べる
				try {
				    // The slip-family instance is consulted for non-slip requests, as in
				    // ConfirmConditionAllStation.
				    m_CurrentSlipState.ConfirmCondition(iStation);
				}
				catch(PrinterStateException e) {
				    throw e;
				}
			}
			if (prNoPrinterEx != null) {
				throw prNoPrinterEx;
			}
            // Unlike the non-offline rules, an offline status word alone does not end the check;
            // only power state 2004 under capability 1 does.
            if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
                m_PrinterStatePropStruct.GetPowerState() == 2004)
            {
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}

			iStation = iMainstation;
            switch (iStation)
            {
				case 5:
				case 6:
					if (m_bAsyncMode || m_bEJAsyncMode) {
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				case 9:
					if (m_bAsyncMode) {
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				case 0:
				case 1:
				case 2:
					if (m_bEJAsyncMode) {
						throw new PrinterStateException(3, "Under asynchronous output.");
					}
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// プリンタ状態取得
		/// </summary>
		///<param name="iStation">
		///ステーション。
		///</param>
		///<exception cref="PrinterStateException">
		///プリンタ状態により、状態監視エラーを起こした場合の例外。
		///</exception>
		///<exception cref="IllegalParameterException">
		///対象ステーションが存在しない場合の例外。
		///</exception>
		protected virtual void ConfirmConditionSt(int iStation)
		{
			// Delegates to the requested station's own check; 3, 4 and unknown numbers do nothing.
			// Slip-family numbers pass the number on to the current slip-family instance.
			switch (iStation) {
				case 2:
                    if (m_JournalState == null) {
                        throw new IllegalParameterException(1004);
                    }
					try {
						m_JournalState.ConfirmCondition();
					}
					catch(PrinterStateException e) {
						throw e;
					}
					break;
				case 0:
                    if (m_ReceiptState == null) {
                        throw new IllegalParameterException(1004);
                    }
					try {
						m_ReceiptState.ConfirmCondition();
					}
					catch(PrinterStateException e) {
						throw e;
					}
					break;
				case 1:
				case 5:
				case 6:
                    if (m_CurrentSlipState == null) {
                        throw new IllegalParameterException(1004);
                    }
					try {
						m_CurrentSlipState.ConfirmCondition(iStation);
					}
					catch(PrinterStateException e) {
						throw e;
					}
					break;
                case 3:
                case 4:
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// StartPollで取得した状態から各印字ステーションの状態を取得
		/// </summary>
		///<param name="iStation">
		///ステーション定義値。
		///</param>
		///<exception cref="PrinterStateException">
		///プリンタ状態により、状態監視エラーを起こした場合の例外。
		///</exception>
		protected void ConfirmConditionAllStation(int iStation)
		{
			//ASB_OFFLINEビットがすべてofflineの状態でも
			//Deviceオフライン以外のExceptionを優先する
			if (CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline())) {
				// Roll stations other than the requested one are checked only when every offline
				// bit is set, so a specific failure of theirs replaces the generic offline one
				// thrown afterwards by the caller.
				if (m_ReceiptState != null && iStation != 0) {
					try {
						m_ReceiptState.ConfirmCondition();
					}
					catch(PrinterStateException e) {
						throw e;
					}
				}
				if (m_JournalState != null && iStation != 2) {
					try {
						m_JournalState.ConfirmCondition();
					}
					catch(PrinterStateException e) {
						throw e;
					}
				}
			}
			//Slipの共通アクセス権を修正
			if (m_CurrentSlipState != null && iStation != 1 && iStation != 6 && iStation != 5) {
				try {
					m_CurrentSlipState.ConfirmCondition(iStation);
				}
				catch(PrinterStateException e) {
					throw e;
				}
			}
		}

		/// <summary>
		/// PowerState = OFFLINE の確認。
		/// </summary>
		public virtual void ConfirmOffline()
		{
			// Printers with offline commands use the lighter rules; the rest run the block below.
			if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction()) {
				ConfirmOfflineForOfflineCommand();
			}
			else {
				PrinterStateException prVolhaEx = null;

				//実行ステーションの確認
				int iIndependentStation = 0;
				// Later assignments win, so the receipt is preferred over the journal and the
				// journal over the slip; with none of them 0 is used. For example slip and journal
				// configured gives 2.
				if (m_SlipState != null) {
					iIndependentStation = 1;
				}
				if (m_JournalState != null) {
					iIndependentStation = 2;
				}
				if (m_ReceiptState != null) {
					iIndependentStation = 0;
				}

				try {
					ConfirmOfflineIndependentStation(iIndependentStation);
				}
				catch (PrinterStateException e) {
					// Same soft failures as ConfirmConditionForNotOfflineCommand are held; other
					// codes are thrown.
					if (m_bOfflineResponse && e.GetErrorCode() == 5011) {
						prVolhaEx = e;
					}
					else if (e.GetErrorCode() == 0
						|| e.GetErrorCode() == 5004) {
						prVolhaEx = e;
					}
					else {
						throw e;
					}
				}

				//ASB確認
				if (CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline())) {
					// With every offline bit set, a receipt or journal failure is thrown first,
					// then a held failure, then 2004 or 0.
					if (m_ReceiptState != null) {
						try {
							m_ReceiptState.ConfirmCondition();
						}
						catch (PrinterStateException e) {
							throw e;
						}
					}
					if (m_JournalState != null) {
						try {
							m_JournalState.ConfirmCondition();
						}
						catch (PrinterStateException e) {
							throw e;
						}
					}
					if (prVolhaEx != null) {
						throw prVolhaEx;
					}
					else {
						if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
							m_PrinterStatePropStruct.GetPowerState() == 2004) {
							throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
						}
						else {
							throw new PrinterStateException(0, "The device is offline.");
						}
					}
				}
				else {
					// Without offline bits, only power state 2004 under capability 1 or an active
					// clear notification stops the call.
					if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
						m_PrinterStatePropStruct.GetPowerState() == 2004) {
						throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
					}
					//バッファークリア機能通知状態の場合は、ResponseExceptionを発生させる。
                    if (m_bOfflineResponse) {
                        if (prVolhaEx != null) {
                            throw prVolhaEx;
						}
						else {
                            throw new PrinterStateException(-1, "ClearResponseExecute");
						}
					}
				}
			}
		}

		/// <summary>
		/// PowerState = OFFLINE（Offline系コマンド[Feed系、Stamp、VALIDATION]を利用するプリンタの場合）。
		/// </summary>
		protected virtual void ConfirmOfflineForOfflineCommand()
		{
			//実行ステーションの確認
			int iIndependentStation = 0;
			if (m_SlipState != null) {
				iIndependentStation = 1;
			}
			if (m_JournalState != null) {
                iIndependentStation = 2;
			}
			if (m_ReceiptState != null) {
                iIndependentStation = 0;
			}

			try {
				ConfirmOfflineIndependentStation(iIndependentStation);
			}
			catch(PrinterStateException e) {
				// Only 0, 201 and 5004 are tolerated and then dropped, so apart from other codes
				// only power 2004 under capability 1 makes this throw.
				if (e.GetErrorCode() != 0
					&& e.GetErrorCode() != 201
					&& e.GetErrorCode() != 5004) {
					throw e;
				}
			}

			CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1 &&
				m_PrinterStatePropStruct.GetPowerState() == 2004) {
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}
		}

		/// <summary>
		/// PowerState = OFFLINE判定用　ASBの詳細状態
		/// </summary>
		///<param name="iASB">
		///ポーリングで受け取ったASB。
		///</param>
		///<param name="iInkASB">
		///ポーリングで受け取ったRibbonステータス。
		///</param>
		///<exception cref="PrinterStateException">
		///カバーエラー、ペーパーフィードエラー、メカエラー、オートカッタエラー、UnRecovery、自動回復可能エラー、オフラインのいずれかが生じていた時の例外。
		///</exception>
		public virtual void CheckDetailsOfASB(int iASB, int iInkASB) 
		{
			//１ビットだけを使用する
			int iASB_Offline = m_PrinterStateCapStruct.GetASB_Offline();
			// Each mask comes from the capability struct; a mask of 0 means no such bit and
			// CheckASB returns false for it.
			int iASB_Cover = m_PrinterStateCapStruct.GetASB_Cover();
			int iASB_PaperFeed = m_PrinterStateCapStruct.GetASB_PaperFeed();
			int iASB_Mechanical = m_PrinterStateCapStruct.GetASB_Mechanical();
			int iASB_Autocutter = m_PrinterStateCapStruct.GetASB_Autocutter();
			int iASB_UnRecoverable = m_PrinterStateCapStruct.GetASB_UnRecoverable();
			int iASB_Automatically = m_PrinterStateCapStruct.GetASB_Automatically();
			m_PrinterStateCapStruct.GetASB_JrnEnd();
			m_PrinterStateCapStruct.GetASB_RecEnd();

			//ビットの確認
			bool bAsyncOffline = CheckASB(iASB, iASB_Offline);
			bool bCheckCover = CheckASB(iASB, iASB_Cover);
			bool bAsyncPaperFeed = CheckASB(iASB, iASB_PaperFeed);
			bool bCheckMechanical = CheckASB(iASB, iASB_Mechanical);
			bool bCheckAutocutter = CheckASB(iASB, iASB_Autocutter);
			bool bCheckUnRecoverable = CheckASB(iASB, iASB_UnRecoverable);
			bool bCheckAutomatically = CheckASB(iASB, iASB_Automatically);

			//カバーオープンの更新
			if (m_PrinterStatePropStruct != null) {
				// Cover state and the ink, receipt and journal stations are updated before any
				// exception, so stored state is current even when this method throws.
				m_PrinterStatePropStruct.SetCoverOpen(bCheckCover);
			}

			//インク状態確認
			if (m_InkState != null) {
				m_InkState.CheckDetailsOfInkASB(iInkASB, 0);
			}
			
			//Receipt有効時は同時にチェックをする
			if (m_ReceiptState != null) {
				m_ReceiptState.CheckDetailsOfASB(iASB);
			}
			//Journal有効時は同時にチェックをする
			if (m_JournalState != null) {
				m_JournalState.CheckDetailsOfASB(iASB);
			}

			// Exceptions follow a fixed priority: unrecoverable, cutter, mechanical, cover,
			// feeding, auto-recoverable, then offline. For example a word with both cover and
			// cutter bits throws 5002.
			if (bCheckUnRecoverable) {
				throw new PrinterStateException(5001, "Unrecoverble error.");
			}
			if (bCheckAutocutter) {
				throw new PrinterStateException(5002, "Cutter error.");
			}
			if (bCheckMechanical) {
				throw new PrinterStateException(5003, "Mechanical error.");
			}
			if (bCheckCover) {
				throw new PrinterStateException(201, "The cover is open.");
			}
			if (bAsyncPaperFeed) {
				throw new PrinterStateException(0, "Under paper feeding.");
			}
            if (bCheckAutomatically)
            {
                throw new PrinterStateException(5004, "Auto-recoverable error.");
            }

			//オフラインエラー
			if (bAsyncOffline) {
				throw new PrinterStateException(0, "The device is offline.");
			}
		}

		/// <summary>
		/// OFFLINE
		/// </summary>
		///<param name="iStation">
		///ステーション定義値。
		///</param>
		protected virtual void ConfirmOfflineIndependentStation(int iStation)
		{
			//Pollingする前の状態を確認する
            if (m_PrinterStateCapStruct.GetCapPowerReporting() == 2 &&
                m_PrinterStatePropStruct.GetPowerState() == 2002)
            {
                // Checked before anything else, so under capability 2 a known power-off state
                // hides every other condition.
                throw new PrinterStateException(2002, "The power supply of the device is off.");
            }
			//オーバーライトフラグチェック
			//プリンタ書き込みの為、次の処理を行わない
			if (m_bFirmwareUpdate) {
				// Firmware flags come before the initialization and status checks, so no command
				// reaches a printer that is being rewritten or busy with firmware.
				throw new PrinterStateException(5013, "Rewriting the firmware.");
			}
			//ファームウェア処理中フラグチェック
			//プリンタのファームウェア処理の為、次の処理を行わない
			if (m_bFirmwareProcess) {
				throw new PrinterStateException(5014, "The printer is executing firmware process.");
			}
			//初期化処理のチェック（Resetしたら）
			if (m_bInitializing) {
				throw new PrinterStateException(5010, "The printer is currently being initialized.");
			}
			//一度でもASB状態通知を受信したか?
			if (!m_bGotASB && m_iAsb == -1) {
				// No status word has arrived since start, or since AnalyzePowerState reset it on
				// 2002; this is reported like power off.
				throw new PrinterStateException(2004, "The power supply of the printer is off or the printer is offline.");
			}
            // The stamp is in milliseconds, set by SetClear(true). Within 5000 ms of it being
            // set, the call is refused with 5011. After the 5 s window the stamp is cleared
            // instead. For example, a stamp of 1,000,000 compared with a current time of
            // 1,004,000 throws, while 1,006,000 only resets the stamp to 0.
            if (m_lExecuteClearTime != 0)
            {
                //時刻がClear実行後から５秒以内の場合
                if (m_lExecuteClearTime + 5000 >= DateTime.Now.Ticks / 10000)
                {
                    throw new PrinterStateException(5011, "Deleting the data within the printer.");
                }
                else
                {
                    m_lExecuteClearTime = 0;
                }
            }

			//ステータス確認用にステータスを取得
			int iAsyncError = m_PrinterStatePropStruct.GetErrorState();
			// Errors come from the state AnalyzeASB last stored, not from a fresh poll.
			if (iAsyncError == 5001) {
				//回復不能エラー
				throw new PrinterStateException(5001, "Unrecoverble error.");
			}
			if (iAsyncError == 5002) {
				//切取エラー
				throw new PrinterStateException(5002, "Cutter error.");
			}
			if (iAsyncError == 5003) {
				//メカエラー
				//ラベルジャム時も対応するため、分岐
				String strMechaErrMsg = "Mechanical error.";
                // A receipt jam state of 1022 changes only the message; the code stays 5003.
                if (m_ReceiptState != null && m_ReceiptState.GetPaperJamState() == 1022)
                {
					strMechaErrMsg = "The printer is jammed with a label form";
				}

				// With the cover open a mechanical error is reported as cover open (201) instead.
				if (m_PrinterStatePropStruct.GetCoverOpen() == false) {
					throw new PrinterStateException(5003, strMechaErrMsg);
				}
			}
			if (m_PrinterStatePropStruct.GetCoverOpen()) {
				//カバー開き
				throw new PrinterStateException(201, "The cover is open.");
			}
            if (m_InkState != null)
            {
				try {
				    // The ink station is checked after the cover, so an open cover hides ink
				    // failures.
				    m_InkState.ConfirmCondition(iStation);
				}
				catch(PrinterStateException e)	{
				    throw e;
				}
			}
			if (m_PrinterStatePropStruct.GetPaperFeed()) {
				//フィード中
				throw new PrinterStateException(0, "Under paper feeding.");
			}
			// Auto-recoverable error is checked after feeding, so feeding (0) is reported first
			// when both apply.
			if (iAsyncError == 5004) {
				//自動回復可能エラー
				throw new PrinterStateException(5004, "Auto-recoverable error.");
			}
			//バッファークリア機能通知状態
            if (m_bOfflineResponse) {
                // Reached only when nothing else failed; the flag is set by AnalyzeASB on cover
                // open with buffer clearing, and cleared by header 37 or by power 2002 or 1 in the
                // non-offline-command path.
                throw new PrinterStateException(5011, "Deleting the data within the printer.");
            }
		}

		/// <summary>
		/// リスナーの登録。
		/// </summary>
		///<param name="objListener">
		///NotifyEventによる状態変化を知らせたい公開用クラスインスタンス
		///</param>
		public void AddStateListener(UpdateState objListener) 
		{
			// Registers with the default notify type and normal priority.
			AddStateListener(objListener, m_iDefaultNotifyType, false);
		}

		/// <summary>
		/// リスナーの登録。
		/// </summary>
		///<param name="objListener">
		///NotifyEventによる状態変化を知らせたい公開用クラスインスタンス
		///</param>
		///<param name="iNotifyType">
		///状態変化のビットフィールド
		///</param>
		///<param name="bPriority">
		///ダイアログからの登録の場合はTrue。
		///</param>
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority)
		{
			lock(this) {
				if (objListener == null) {
					throw new IllegalParameterException(1004, "objListener");
				}

				if (m_vStateListener == null) {
					// The list and both tables are created together on first registration and kept
					// in step by the add and remove methods.
					m_vStateListener = new ArrayList();
					m_hListenerNotifyType = new Hashtable();
					m_hListenerPriority = new Hashtable();
				}
				lock(m_vStateListener) {
					if (!m_vStateListener.Contains(objListener)) {
						// Priority registrations take key 0; others start at 4.
						if (bPriority) {
							AddStateListener(objListener, iNotifyType, 0);
						}
						else {
							AddStateListener(objListener, iNotifyType, 4);
						}
					}
				}
			}
		}

		/// <summary>
		/// リスナーの登録
		/// </summary>
		///<param name="objListener">
		///NotifyEventによる状態変化を知らせたい公開用クラスインスタンス
		///</param>
		///<param name="iNotifyType">
		///状態変化のビットフィールド
		///</param>
		///<param name="iPriority">
		///リスナー用プライオリティ値
		///</param>
		public virtual void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority)
		{
			lock(this) {
				// 引数が正しいかどうかチェックし、異常があれば例外を発生させる
				if (objListener == null) {
					throw new IllegalParameterException(1004, "objListener");
				}

				if (m_vStateListener == null) {
					m_vStateListener = new ArrayList();
					m_hListenerNotifyType = new Hashtable();
					m_hListenerPriority = new Hashtable();
				}
				lock(m_vStateListener) {
					if (!m_vStateListener.Contains(objListener)) {
						//プライオリティを測定
						int iHashPriority = iPriority;
						// Only normal priority probes for a free key: with 4 and 5 taken, the next
						// normal listener gets 6. Other priorities are stored at the given key,
						// replacing whichever listener held it in the priority table while both
						// stay in the list.
						if (iPriority == 4) {
							while(m_hListenerPriority[iHashPriority] != null) {
								iHashPriority++;
							}
						}
						int iHashNotifyType = iNotifyType;
						int iHashPriorityType = iHashPriority;

						m_vStateListener.Add(objListener);
						m_hListenerNotifyType[objListener] = iHashNotifyType;
						m_hListenerPriority[iHashPriorityType] = objListener;
					}
				}
			}
		}

		/// <summary>
		/// リスナーの削除
		/// </summary>
		///<param name="objListener">
		///NotifyEventによる状態変化を知らせたい公開用クラスインスタンス
		///</param>
		public virtual void RemoveStateListener(UpdateState objListener)  
		{
			lock(this) {
				//引数が正しいかどうかチェックし、異常があれば例外を発生させる
				if(objListener == null) {
					throw new IllegalParameterException(1004, "objListener");
				}
				if (m_vStateListener == null) {
					return;
				}

				lock(m_vStateListener) {
					//登録済みのリスナかどうかチェック
					if(m_vStateListener != null && m_vStateListener.Contains(objListener)) {
						// Removes the listener from the list and notify-type table, then the first
						// priority key pointing to it; the loop stops right after removing because
						// a Hashtable enumerator cannot continue once the table changes.
						CommonConvert.VectorRemoveElement(m_vStateListener, objListener);
						m_hListenerNotifyType.Remove(objListener);
						IEnumerator eEnum = m_hListenerPriority.Keys.GetEnumerator();
						while (eEnum.MoveNext()) {
							Object obKey = eEnum.Current;
							Object obValue = m_hListenerPriority[obKey];
							if (obValue != null && obValue.Equals(objListener)) {
								m_hListenerPriority.Remove(obKey);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// 共通ヘッダ解析
		/// </summary>
		///<param name="abyData">
		///送信されてきた共通ヘッダを持ったByte。
		///</param>
		///<exception cref="PrinterStateException">
		///なし
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数abyDataの書式が異常な場合の例外。
		///</exception>
		public virtual void Analyze37Header(byte[] abyData) 
		{
			lock(this) {
				//長さチェック＋ＩＤチェック
				if(abyData.Length < 3 ||
					abyData[0] != 55) {
					// At least three bytes are required and the first byte must be 55; the second
					// byte selects the handler and unknown values are ignored.
					throw new IllegalParameterException(1004, "abyData");
				}
				switch(abyData[1]) {
					//PrinterReset
					case 35:
						if(m_ReceiptState!=null) {
							m_ReceiptState.Analyze37Header(abyData);
						}
						break;
					//Clear
					case 37:
						// A completed clear ends both the clear notification and the five-second
						// refusal window, so the next check no longer throws 5011.
						m_bOfflineResponse = false;
						m_lExecuteClearTime = 0;
						break;
					//Backbattery
                    case 69:
						// This handler needs a fourth byte and checks for it itself.
						AnalizeBatteryStatus(abyData);
						break;
					//BackupTransaction
					case 78:
						if (m_CurrentSlipState != null) {
							m_CurrentSlipState.Analyze37Header(abyData);
						}
						break;
					default:
						break;
				}
			}
		}

		/// <summary>
		///  電源確認（x37-x45-yy対応）
		/// </summary>
		///<param name="abyData">
		///共通ヘッダ＋Indexを持った配列。
		///</param>
		///<exception cref="PrinterStateException">
		///なし
		///</exception>
		///<exception cref="IllegalParameterException">
		///引数abyDataの書式が異常な場合の例外。
		///</exception>
		protected virtual void AnalizeBatteryStatus(byte[] abyData) {
			//引数のチェック
			if(abyData.Length < 4 ||
				abyData[0] != 55) {
				// The fourth byte holds the level, so four bytes are required here though the
				// header check needed three.
				throw new IllegalParameterException(1004, "abyData");
			}

			//状態変化の確認フラグ
			bool bIsChangeSupply = false;
			bool bIsChangeBattery = false;

			//プロパティの数値を比較するために使用
			int iTempIsPowerSupply = 0;
			int iTempBatteryMode = 0;

			// Third byte is the supply kind, fourth the level. Examples: {55, 69, 48, 52} gives
			// 1015 and 1020; {55, 69, 49, 50} gives 1016 and 1018. Bytes outside these cases leave
			// 0 for the unmatched part.
			byte byPowerType = abyData[2];
			switch(byPowerType) {
				//MainPower
				case 48:
                    iTempIsPowerSupply = 1015;
                    if (abyData[3] == 52)
                    {
						iTempBatteryMode = 1020;
                    }
                    else if (abyData[3] >= 48 && abyData[3] <= 51)
                    {
						iTempBatteryMode = 1021;
					}
					break;
				//OptionBattery
				case 49:
					iTempIsPowerSupply = 1016;

					switch(abyData[3]) {
						case 48:
							iTempBatteryMode = 0;
							break;
						case 49:
							iTempBatteryMode = 1017;
							break;
						case 50:
							iTempBatteryMode = 1018;
							break;
						case 51:
							iTempBatteryMode = 1019;
							break;
						default:
							break;
					}

					break;
			}

			//現在のプロパティと値が違っていたら
			if(m_PrinterStatePropStruct.GetPowerSupplyState()!=iTempIsPowerSupply) {
				// Each part is reported only if it changed, so repeating the same packet sends no
				// battery events.
				bIsChangeSupply = true;
			}
			if(m_PrinterStatePropStruct.GetBatteryState()!=iTempBatteryMode) {
				bIsChangeBattery = true;
			}

			//プロパティに数値をセットして通知
			try {
				m_PrinterStatePropStruct.SetPowerSupplyState(iTempIsPowerSupply);
				m_PrinterStatePropStruct.SetBatteryState(iTempBatteryMode);
			}
			catch(IllegalParameterException e) {
				throw e;
			}
			//Batteryの通知を行う
			NotifyBatteryState(bIsChangeSupply, bIsChangeBattery, null);
		}

		/// <summary>
		/// 共通ステータス解析
		/// </summary>
		///<param name="iASB">
		///ポーリングで受け取ったステータス。
		///</param>
		///<exception cref="PrinterStateException">
		///著しい状態変化を起こした時の例外（紙無し等）。
		///</exception>
		public virtual void AnalyzeASB(int iASB)  
		{
			lock(this) {
                // Marks that a status word arrived; with m_iAsb set below,
                // ConfirmOfflineIndependentStation stops refusing with 2004.
                m_bGotASB = true;
                //１ビットだけを使用する
                int iASB_Cover = m_PrinterStateCapStruct.GetASB_Cover();
                int iASB_PaperFeed = m_PrinterStateCapStruct.GetASB_PaperFeed();
                int iASB_Mechanical = m_PrinterStateCapStruct.GetASB_Mechanical();
                int iASB_Autocutter = m_PrinterStateCapStruct.GetASB_Autocutter();
                int iASB_UnRecoverable = m_PrinterStateCapStruct.GetASB_UnRecoverable();
                int iASB_Automatically = m_PrinterStateCapStruct.GetASB_Automatically();
                
                //ビットの確認
                bool bCheckCover = CheckASB(iASB, iASB_Cover);
                bool bCheckPaperFeed = CheckASB(iASB, iASB_PaperFeed);
                bool bCheckMechanical = CheckASB(iASB, iASB_Mechanical);
                bool bCheckAutocutter = CheckASB(iASB, iASB_Autocutter);
                bool bCheckUnRecoverable = CheckASB(iASB, iASB_UnRecoverable);
                bool bCheckAutomatically = CheckASB(iASB, iASB_Automatically);
                bool bIsCoverOpenTemp = m_PrinterStatePropStruct.GetCoverOpen();
                int iErrorStateTemp = m_PrinterStatePropStruct.GetErrorState();

                //ステータスの保存
                m_PrinterStatePropStruct.SetCoverOpen(bCheckCover);
                m_PrinterStatePropStruct.SetPaperFeed(bCheckPaperFeed);
                // A cover opening on a device with buffer clearing turns on the clear
                // notification, after which checks throw 5011 until a clear completes.
                if (bCheckCover && m_PrinterStateCapStruct.GetBufferClearingFunction())
                {
                    m_bOfflineResponse = true;
                }

                // Only the most severe error is kept: unrecoverable, cutter, mechanical, then
                // auto-recoverable; 0 when none.
                int iErrorState = 0;
                if (bCheckUnRecoverable)
                {
                    iErrorState = 5001;
                }
                else if (bCheckAutocutter)
                {
                    iErrorState = 5002;
                }
                else if (bCheckMechanical)
                {
                    iErrorState = 5003;
                }
                else if (bCheckAutomatically)
                {
                    iErrorState = 5004;
                }
                try
                {
                    m_PrinterStatePropStruct.SetErrorState(iErrorState);
                }
                catch (IllegalParameterException) { }
                
                //ステータスの通知
                if (bCheckCover != bIsCoverOpenTemp)
                {
                    //インク状態にカバー状態を教える
                    if (m_InkState != null)
                    {
                        // Cover and error events go out only on change, compared with the values
                        // read before the store above.
                        m_InkState.SetCoverStatus(bCheckCover);
                    }
                    NotifyCoverState(null);
                }
                if (iErrorState != iErrorStateTemp)
                {
                    NotifyErrorState(iErrorState, null);
                }
                
                //Journal
                if(m_JournalState!=null) {
                    // Each roll station and the current slip-family instance analyze the same word
                    // for their own bits.
                    m_JournalState.AnalyzeASB(iASB);
                }

                //Receipt
                if(m_ReceiptState!=null) {
                    m_ReceiptState.AnalyzeASB(iASB);
                }

                if(m_CurrentSlipState!=null) {
                    m_CurrentSlipState.AnalyzeASB(iASB);
                }
                // Stored after the stations have analyzed it, then the property struct is
                // refreshed from their new state.
                m_iAsb = iASB;
			
			    UpdatePropStruct();
            }
		}

		/// <summary>
		/// ビットチェック関数
		/// </summary>
		///<param name="iASB">
		///ポーリングステータス。
		///</param>
		///<param name="iCheckBit">
		///チェックするビット（0の場合はリターンもFalse固定）。
		///</param>
		///<returns>
		///ビットが建っている場合はtrue、建っていない場合はfalse。
		///</returns>
		protected virtual bool CheckASB(int iASB, int iCheckBit)
		{
			// A zero mask never matches. Otherwise every bit of the mask must be set: ASB 0x0C
			// with mask 0x04 is true, with mask 0x06 false. The initial -1 has all bits set and
			// matches any nonzero mask.
			if (iCheckBit == 0) {
				return false;
			}

			//STATUSビットのAND演算を行う。
			if ((iASB & iCheckBit) != iCheckBit) {
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// InkStateに対して状態を教える。それ以外はここで処理しない。
		/// </summary>
		///<param name="iInkASB">
		///ステータス（複数ビット可）。
		///</param>
		public void AnalyzeInkASB(int iInkASB) 
		{
			lock (this) {
				if (m_InkState != null) {
					// The cached ink struct is refreshed right after, so GetPrinterInkStruct and
					// NotifyInkState see the new values.
					m_InkState.AnalyzeInkASB(iInkASB);
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
			}
		}

		/// <summary>
		/// 汎用ステータス解析
		/// </summary>
		///<param name="iExtASB">
		///ポーリングで受け取った汎用ステータスビット。
		///</param>
		///<exception cref="PrinterStateException">
		///なし
		///</exception>
		public virtual void AnalyzeExtASB(int iExtASB)  
		{
			lock(this) {
				m_iExtAsb = iExtASB;
				int iExtASB_OfflineExecute = m_PrinterStateCapStruct.GetExtASB_OfflineExecute();
				// The offline-execute flag reaches the property struct through UpdatePropStruct at
				// the end.
				m_bOfflineExecute = CheckASB(iExtASB, iExtASB_OfflineExecute);
                if (m_JournalState != null) {
                    m_JournalState.AnalyzeExtASB(iExtASB);
                }
                //Receipt
				if(m_ReceiptState!=null) {
				    m_ReceiptState.AnalyzeExtASB(iExtASB);
				}

				if(m_CurrentSlipState!=null) {
				    m_CurrentSlipState.AnalyzeExtASB(iExtASB);
				}

				UpdatePropStruct();
            }
		}

		/// <summary>
		/// 給電変化時の処理
		/// </summary>
		///<param name="iPower">
		///変化先の状態。
		///</param>
		///<exception cref="PrinterStateException">
		///なし
		///</exception>
		public virtual void AnalyzePowerState(int iPower)
		{
			lock(this) {
				if(m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction()) {
					AnalyzePowerStateForOfflineCommand(iPower);
					return;
				}
				//給電状態を保存
                int iPowerState = iPower;
				// Kept so SetBuzzer can send a 2003 or 2004 that was held back while the buzzer
				// sounded.
				m_iLastPowerState = iPower;

				if(iPowerState == 2002 ||
			       iPowerState == 1) {
					//入っているステーションをクリア
					if(m_CurrentSlipState != null) {
						try {
							// The slip-family selection is reset to -1; any failure is ignored
							// since the device has gone away.
							m_CurrentSlipState.SetSelect(-1);
						}
						catch(System.Exception) {}
					}
					m_bOfflineResponse = false;
					m_bGotASB = false;
					// State 1 only resets the ink cover flag and returns, leaving the power
					// property and m_iAsb untouched.
					if(iPowerState == 1) {
                        if (m_InkState != null) {
							m_InkState.SetCoverStatus(false);
						}
						return;
					}
					// With -1 and no status received, every check throws 2004 until AnalyzeASB
					// runs again.
					m_iAsb = -1;
				}

				// Same capability mapping as NotifyPowerState, applied before storing.
				if(iPowerState == 2002 ||
					iPowerState == 2003) {
					if(m_PrinterStateCapStruct.GetCapPowerReporting() == 1) {
						iPowerState = 2004;
					}
				}
				else if(iPowerState == 2004 &&
					m_PrinterStateCapStruct.GetCapPowerReporting() == 2) {
					iPowerState = 2003;
				}

				//実状態を保存
				m_iTempPowerState = iPowerState;
				// The mapped value is kept even when capability 0 forces 0, so NotifyStatusUpdate
				// can still send it.
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 0) {
					iPowerState = 0;
				}

				//給電の状態が変化した時のみ
				if(m_PrinterStatePropStruct.GetPowerState()!=iPowerState) {
					//初期状態が0だったかのチェック
					bool bChangeFromUnknown = false;
					if(m_PrinterStatePropStruct.GetPowerState() == 0) {
						bChangeFromUnknown = true;
					}

					// While the buzzer sounds, 2003 and 2004 are neither stored nor sent;
					// SetBuzzer(false) sends them later.
					if(!m_bBuzzer || 
						(iPowerState!=2003 && iPowerState!=2004)) {
						//プロパティの更新
						try {
							m_PrinterStatePropStruct.SetPowerState(iPowerState);
						}
						catch(IllegalParameterException) {}

						// The first change from 0 to 2001 or 0 updates the property silently.
						// Example: property 0 and input 2001 stores 2001 with no event; a later
						// 2004 under capability 1 stores and sends 2004.
						if(!bChangeFromUnknown ||
						    (iPowerState!=2001 && iPowerState!=0)) {
							//通知
							NotifyPowerState(iPowerState, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// 給電変化時の処理（Offline系コマンド[Feed系、Stamp、VALIDATION]を利用するプリンタの場合）
		/// </summary>
		///<param name="iPower">
		///変化先の状態。
		///</param>
		///<exception cref="PrinterStateException">
		///なし
		///</exception>
		protected virtual void AnalyzePowerStateForOfflineCommand(int iPower)
		{
			//給電状態を保存
			int iPowerState = iPower;
			m_iLastPowerState = iPower;

			if (iPowerState == 2002 ||
				iPowerState == 1) {
				//入っているステーションをクリア
				if (m_CurrentSlipState != null) {
					try {
						m_CurrentSlipState.SetSelect(-1);
					}
					catch (System.Exception) {}
				}

				// Unlike the non-offline path, the clear notification flag is left unchanged here.
				m_bGotASB = false;
				if (iPowerState == 1) {
					if (m_InkState != null) {
						m_InkState.SetCoverStatus(false);
					}
					return;
				}
				m_iAsb = -1;
			}

			if (iPowerState == 2002 ||
				iPowerState == 2003) {
				if (m_PrinterStateCapStruct.GetCapPowerReporting() == 1) {
					iPowerState = 2004;
				}
			}
			else if (iPowerState == 2004 &&
				m_PrinterStateCapStruct.GetCapPowerReporting() == 2) {
				iPowerState = 2003;
			}

			//実状態を保存
			m_iTempPowerState = iPowerState;
			if (m_PrinterStateCapStruct.GetCapPowerReporting() == 0) {
				iPowerState = 0;
			}

			//給電の状態が変化した時のみ
			if (m_PrinterStatePropStruct.GetPowerState() != iPowerState) {
				//初期状態が0だったかのチェック
				bool bChangeFromUnknown = false;
				if (m_PrinterStatePropStruct.GetPowerState() == 0) {
					bChangeFromUnknown = true;
				}

				if (!m_bBuzzer ||
					(iPowerState != 2003 && iPowerState != 2004)) {
					// 2003 and 2004 are applied only when CheckNotifyOffline allows; otherwise the
					// property keeps its old value and no event goes out.
					if (this.CheckNotifyOffline() ||
					    (iPowerState != 2003 && iPowerState != 2004)) {
						//プロパティの更新
						try {
							m_PrinterStatePropStruct.SetPowerState(iPowerState);
						}
						catch(IllegalParameterException) {}

						if (!bChangeFromUnknown ||
							(iPowerState != 2001 && iPowerState != 0)) {
							//通知
							NotifyPowerState(iPowerState, null);
						}
					}
				}
			}
		}

		/// <summary>
		/// OfflineEventを発生させるかどうか
		/// </summary>
		///<returns>
		///通知する場合は、True。
		///</returns>
		protected virtual bool CheckNotifyOffline() 
		{
			// Capability 1 always allows offline events; otherwise only one of the stored errors
			// 5001 to 5004 does.
			if(m_PrinterStateCapStruct.GetCapPowerReporting() == 1) {
				return true;
			}
			
			//下記 Error状態を生じさせる場合はTrue
			int iErrorState = m_PrinterStatePropStruct.GetErrorState();
			if(iErrorState == 5001 ||
				iErrorState == 5002 ||
				iErrorState == 5003 ||
				iErrorState == 5004) {
				return true;
			}

			//下記の場合　何もしない
			return false;
		}

		/// <summary>
		/// プリンタプロパティ状態構造体の更新。
		/// </summary>
		protected virtual void UpdatePropStruct()
		{
			// Paper states go to index 2 for the journal, 0 for the receipt and 1 for the slip
			// family. A rejected paper value returns at once, so stations after it are not copied.
			m_PrinterStatePropStruct.SetOfflineExecute(m_bOfflineExecute);
			//Journal
			if(m_JournalState!=null) {
				try {
					m_PrinterStatePropStruct.SetPaperState(2, m_JournalState.GetPaperState());
				}
				catch(IllegalParameterException) {
					return;
				}
			}

			//Receipt
			if(m_ReceiptState!=null) {
				//実行ステーションのOffLine状態
				m_PrinterStatePropStruct.SetRecOffline(m_ReceiptState.GetStnOffline());
				try {
					m_PrinterStatePropStruct.SetPaperState(0, m_ReceiptState.GetPaperState());
				}
				catch(IllegalParameterException) {
					return;
				}
			}

			//SLIP
			if(m_CurrentSlipState!=null) {
				//実行ステーションのOffLine状態
				m_PrinterStatePropStruct.SetSlpOffline(m_CurrentSlipState.GetStnOffline());
				try {
					m_PrinterStatePropStruct.SetPaperState(1, m_CurrentSlipState.GetPaperState());
				}
				catch(IllegalParameterException) {
					return;
				}
	            // The second argument is true only while GetPrinterPropStruct runs.
	            int iStation = m_CurrentSlipState.GetSelect(1, m_bCalledService);
				try {
					m_PrinterStatePropStruct.SetSlipSelect(iStation);
				}
				catch(IllegalParameterException) {}
			}
		}

		/// <summary>
		/// コールバックから、状態が変化した時のイベントを受ける口。
		/// </summary>
		///<param name="objEvent">
		///StateEvent
		///</param>
 		///<param name="iNotifyType">
 		///目的のリスナにのみイベント通知する場合はNotifyTypeが該当しているクライアントのNotifyType。
 		///</param>
		public virtual void UpdateState(StateEvent objEvent, int iNotifyType)
		{
			if (objEvent == null) {
				throw new IllegalParameterException(1004, "objEvent");
			}

			//インク状態変化の場合は状態及びEventTypeを変化させる。
			int iState = objEvent.GetState();
			// Ink states 45 to 48 are re-sent per station by UpdateInkState instead of being
			// forwarded as they are.
			if (iState == 45 ||
				iState == 46 ||
				iState == 47 ||
				iState == 48) {
				UpdateInkState(objEvent);
			}
			else if (objEvent.GetEventType() == 2
				&& iState == 5) {
				// A type 2 event with state 5 goes to one listener only, the one with bit 64
				// chosen by priority.
				if (IsNeedNotifyState(64)) {
					lock (m_vStateListener) {
						UpdateState objListener = null;

						// When the slip selection is 1130, 1132 or 1133, priority 1 is tried
						// first; then priority 2, then the lowest key holding a listener with bit
						// 64.
						int iPaperState = m_CurrentSlipState.GetSelect(5, false);
						if (iPaperState == 1130 ||
							(iPaperState >= 1132 &&
							 iPaperState <= 1133)) {
							objListener = GetTargetListener(1, 64);
						}
						if (objListener == null) {
							objListener = GetTargetListener(2, 64);
						}
						if (objListener == null && m_hListenerPriority.Count > 0) {
							int iPriorityCount = 0;
							// Walks priority keys 0, 1, 2, ... and takes the first listener whose
							// notify type contains every bit of 64. It is entered only when at
							// least one priority entry exists, and ends after the highest key in use.
							int iMaxPriority = 0;
							foreach (object key in m_hListenerPriority.Keys) {
								iMaxPriority = Math.Max(iMaxPriority, (int)key);
							}
							while (objListener == null && iPriorityCount <= iMaxPriority) {
								objListener = GetTargetListener(iPriorityCount++, 64);
							}
						}
						if (objListener != null) {
							NotifyEvent(objEvent, objListener, 64);
						}
					}
				}
			}
			else {
				// Everything else is broadcast to listeners whose notify type shares a bit with
				// iNotifyType.
				NotifyEvent(objEvent, iNotifyType);
			}

			//状態の反映
			if (objEvent.GetEventType() == 1) {
				//ここでInkState用のパラメータを取得する
				if (m_InkState != null) {
					// Only type 1 events refresh the cached ink struct and the property struct.
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}
		
		/// <summary>
		/// コールバックから、状態が変化した時のイベントを受ける口。
		/// </summary>
		///<param name="objEvent">
		///StateEvent
		///</param>
		public void UpdateState(StateEvent objEvent)
		{
			if (objEvent == null) {
				throw new IllegalParameterException(1004, "objEvent");
			}

			//インク状態変化の場合は状態及びEventTypeを変化させる。
			int iState = objEvent.GetState();
			if (iState == 45 ||
				iState == 46 ||
				iState == 47 ||
				iState == 48) {
				UpdateInkState(objEvent);
			}
			else {
				// Forwarded to every listener without notify-type filtering.
				NotifyEvent(objEvent, null);
			}

			//状態の反映
			if (objEvent.GetEventType() == 1) {
				//ここでInkState用のパラメータを取得する
				if (m_InkState != null) {
					m_PrinterStateInkStruct = m_InkState.GetPrinterInkStruct();
				}
				UpdatePropStruct();
			}
		}

		/// <summary>
		/// リボンのステータスの変化の場合の処理
		/// </summary>
		///<param name="objEvent">
		///StateEvent
		///</param>
		///<exception cref="IllegalParameterException">
		///情報を生成する際に、パラメータ不正が生じた時の例外。
		///</exception>
		protected virtual void UpdateInkState(StateEvent objEvent)
		{
			if(objEvent == null) {
				throw new IllegalParameterException(1004, "objEvent");
			}
			//通知フラグの読み込み
			if(!IsNeedNotifyState(2)) {
				return;
			}
			int iInkState = 44;
			int iReceiptInkState = 48;
			int iSlipInkState = 52;
			int iState = objEvent.GetState();
			// Each input gives journal, receipt and slip values: 45 gives 41, 45, 49; 46 gives 42,
			// 46, 50; 47 gives 43, 47, 51; 48 gives 44, 48, 52; others are parameter errors.
			switch (iState) {
			case 45:
				iInkState = 41;
				iReceiptInkState = 45;
				iSlipInkState = 49;
				break;
			case 47:
				iInkState = 43;
				iReceiptInkState = 47;
				iSlipInkState = 51;
				break;
			case 46:
				iInkState = 42;
				iReceiptInkState = 46;
				iSlipInkState = 50;
				break;
			case 48:
				iInkState = 44;
				iReceiptInkState = 48;
				iSlipInkState = 52;
				break;
			default:
				throw new IllegalParameterException(1004, "iState(" + iState + ")");
			}

			if (m_JournalState != null) {
				// The same event object is changed and sent for each present station in turn, so a
				// listener that keeps it sees the last value set.
				objEvent.SetState(iInkState);
				NotifyEvent(objEvent, 2);
			}

			if (m_ReceiptState != null) {
				objEvent.SetState(iReceiptInkState);
				NotifyEvent(objEvent, 2);
			}

			if (m_CurrentSlipState != null) {
				objEvent.SetState(iSlipInkState);
				NotifyEvent(objEvent, 2);
			}
		}

		/// <summary>
		/// ファームウェア処理中フラグをonにする
		/// </summary>
		public virtual void StartFirmwareProcess()
		{
			// Volatile so a thread running the checks sees it; ConfirmOfflineIndependentStation
			// refuses calls with 5014 while it is set.
			m_bFirmwareProcess = true;
		}

		/// <summary>
		/// ファームウェア処理中フラグをoffにする
		/// </summary>
		public virtual void EndFirmwareProcess()
		{
			m_bFirmwareProcess = false;
		}

		/// <summary>
		/// ファームウェア書き込みフラグをonにする
		/// </summary>
		public virtual void StartFirmwareUpdate()
		{
			// While set, ConfirmOfflineIndependentStation refuses calls with 5013, ahead of the
			// firmware-process check.
			m_bFirmwareUpdate = true;
		}

		/// <summary>
		/// ファームウェア書き込みフラグをoffにする
		/// </summary>
		public virtual void EndFirmwareUpdate()
		{
			m_bFirmwareUpdate = false;
		}

		/// <summary>
		/// Status通知が必要か。
		/// </summary>
		///<param name="iState">
		///通知状態。
		///</param>
		///<returns>
		///必要な場合はTrue。
		///</returns>
		protected virtual bool IsNeedNotifyState(int iState) 
		{
			// True when any registered listener's notify type holds every bit of iState; with no
			// listeners nothing needs sending. For example bit 8 with listeners 7 and 24 returns
			// true through 24.
			if(m_hListenerNotifyType == null ||
		   		m_hListenerNotifyType.Count == 0) {
				return false;
		   	}
			lock(m_hListenerNotifyType) {
				IEnumerator ie = m_hListenerNotifyType.Values.GetEnumerator();
				bool bReturn = false;
				int iNotifyType = 0;
			   	while(ie.MoveNext()) {
					try {
						iNotifyType = (int)ie.Current;
					}
					catch(System.Exception) {}
					if((iState & iNotifyType) == iState) {
						bReturn = true;
						break;
					}
				}
				return bReturn;
			}
		}

		/// <summary>
		/// クライアントのNotifyTypeが該当しているかのチェック
		/// </summary>
 		///<param name="iPriority">
 		///プライオリティ。
 		///</param>
 		///<param name="iNotifyType">
 		///NotifyType。
 		///</param>
 		///<returns>
 		///NotifyTypeが該当しているクライアントのリスナー。該当しない場合はnull。
 		///</returns>
		protected virtual UpdateState GetTargetListener(int iPriority, int iNotifyType)
		{
			// Priority keys are boxed ints, so the int lookup finds the entry; the listener is
			// returned only if its notify type contains every bit asked for.
			UpdateState objListener = (UpdateState)m_hListenerPriority[iPriority];
			if (objListener != null) {
				if (((int)(m_hListenerNotifyType[objListener]) & iNotifyType) == iNotifyType) {
					return objListener;
				}
			}
			return null;
		}

		/// <summary>
		/// USBシリアル変換アダプタ経由の通信を行う場合に設定する
		/// </summary>
		///<param name="bSet">
		///True：USBシリアル使用
		///False：USBシリアル不使用
		///</param>
		public void SetUsbSerialMode(bool bSet)
		{
		}

		/// <summary>
		/// Core v1_14_0001T1's BasePrinterState, which that core's printer service holds this state as: nothing is
		/// updated from the entry (as that core's printer state).
		/// </summary>
		public virtual void SetPrinterStateObjectByUposEntry(jp.co.mivolix.uposcommon.util.UPOSEntry objEntry)
		{
		}
	}
}
