// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/state/CommonPrinterState.cs),
// with the slip station of the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/pntr/state/CommonPrinterState.cs: its
// slip state, made from the device XML's StateSlip, which the slip members, the status analysis, the slip's condition
// check and the slip properties reach; one slip instance, which also serves the reverse side where the device XML's
// StateSlipReverse names the same class, as that copy shares it; no validation or other reverse side).
using jp.co.mivolix.uposcommon;
using CommonPrinterStateDefine = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.CommonPrinterStateDefine;
using PrinterStateDefine = jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.PrinterStateDefine;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.state
{

/// <summary>
/// <p>Title: 内部プリンタ状態クラスです</p>
/// <p>Description: 内部プリンタ状態クラスです</p>
/// </summary>
public class CommonPrinterState : BasePrinterState, BaseConfirmState, BaseState_USBSerialCompatible, BaseStateAnalyzer, StateCallback
{
  //------------------------------------------------
  //    変数定義(Variable Definition)
  //------------------------------------------------

  #region 変数

  //通知方法
  protected int m_iNotifyType;
  protected int m_iDefaultNotifyType;

  //リスナーの通知方法保持用
  protected System.Collections.Hashtable m_hListenerNotifyType;
  //リスナーの通知順位保持用
  protected System.Collections.Hashtable m_hListenerPriority;

  //プリンタプロパティ用
  protected PrinterStatePropStruct m_PrinterStatePropStruct;
  //プリンタケーパビリティ用
  protected PrinterStateCapStruct m_PrinterStateCapStruct;

  //登録Listner保持用
  protected System.Collections.ArrayList m_vStateListener;

  //Journal用
  protected BaseRollState m_JournalState;
  //Receipt用
  protected BaseRollState m_ReceiptState;
  //Slip用
  protected BaseSlipState m_SlipState;
  //BackTransaction: the slip instance serves the reverse side too (StateSlipReverse names the slip's class)
  protected bool m_bSlipReverse;
  // The slip in this core's station numbering (its service's ConfirmStation(1), the property struct, core v1_14_0001m's
  // state); core v1_14_0001T1's CommonPrinterStateDefine numbers the journal 1, which this state does not hold.
  protected const int SLIP_STATION = 1;

  //CalledService用
  protected bool m_bCalledService;
  //GotASB用
  protected bool m_bGotASB;

  //非同期モードフラグ
  protected volatile bool m_bAsyncMode;
  //EJ非同期モードフラグ
  protected volatile bool m_bEJAsyncMode;
  //クリア実行時間
  protected long m_lExecuteClearTime;

  //リセット回数
  protected int m_iResetCounter;
  //初期化中フラグ
  protected bool m_bInitializing;
  //ファームウェア処理中フラグ
  protected volatile bool m_bFirmwareProcess;
  //ファームウェアアップデート中フラグ
  protected volatile bool m_bFirmwareUpdate;

  //ブザーフラグ
  protected bool m_bBuzzer;

  //最後に受信した電源状態
  protected int m_iLastPowerState;
  protected int m_iTempPowerState = POWER_OFFLINE;

  //単体コマンドでのオフライン状態フラグ
  protected bool m_bOfflineExecute;

  //クリアレスポンス待ちフラグ
  protected bool m_bOfflineResponse;

  //自動復旧のエラー(自動復旧)
  protected int m_iAsb = -1;
  //自動復旧のエラー(自動復旧－紙押さえ)
  protected int m_iExtAsb = -1;

  //パワーオフ時はtrueに設定されます
  protected volatile bool m_bPowerOFFResponse;

  //電源モードの保持
  protected int m_iBatteryMode;

  //印刷中フラグ
  protected bool m_bPrinting;
  #endregion
   

  //------------------------------------------------
  //    コンストラクタ(Constructor)
  //------------------------------------------------

  #region コンストラクタ(Constructor)
  public CommonPrinterState()
  {
  }
  #endregion

  #region 親クラスから呼び出されるメソッド

  public PrinterStateCapStruct GetPrinterCapStruct()
  {
      // deep clone
      return (PrinterStateCapStruct)m_PrinterStateCapStruct.Clone();
  }

  public void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct)
  {
    lock (this)
    {
      if (objCapStruct == null)
      {
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "objCapStruct");
      }
      // The given cap struct is stored by reference, not copied, and passed on to the receipt
      // state.
      m_PrinterStateCapStruct = objCapStruct;
      try
      {
        if (m_ReceiptState != null)
        {
          m_ReceiptState.SetPrinterCapStruct(objCapStruct);
        }
        if (m_SlipState != null)
        {
          m_SlipState.SetPrinterCapStruct(objCapStruct);
        }
      }
      catch (jp.co.mivolix.uposcommon.IllegalParameterException ex)
      {
         //デバイス範囲外の場合は発生しない
         throw ex;
      }
    }
  }

  public PrinterStatePropStruct GetPrinterPropStruct()
  {
    // The flag is set only for the duration of the refresh before the copy is returned.
    m_bCalledService = true;

    UpdatePropStruct();

    m_bCalledService = false;

    // deep clone
    return (PrinterStatePropStruct)m_PrinterStatePropStruct.Clone();
  }

  public void SetNotifyType(int iNotifyType)
  {
  }

  /// <summary>
  /// 印字ステーションの選択を行う（Slipクラス）。Without a slip state no slip can be selected.
  /// </summary>
  public void SetSlipSelect(int iSlipSelect)
  {
    lock (this)
    {
      if (m_SlipState == null)
      {
        throw new PrinterStateException(-1, "Slip is not supported.");
      }
      m_SlipState.SetSelect(iSlipSelect);
    }
  }

  // Added for this core's BasePrinterState: the members below are its slip, ink and battery members, which the
  // v1_14_0001T1 interface lacks. This state has one slip instance and no ink state.

  public virtual void SelectSlipInstance(int iInstance)
  {
    if ((iInstance != 1 && (iInstance != 4 || !m_bSlipReverse)) || m_SlipState == null)
    {
      throw new PrinterStateException(-1, "Does not exist a selected station.");
    }
  }

  public virtual void SetFormControlMode(int iFormControl)
  {
    if (m_SlipState != null)
    {
      m_SlipState.SetFormControlMode(iFormControl);
    }
  }

  public virtual bool IsRemovalSuccess()
  {
    if (m_SlipState == null)
    {
      return false;
    }
    return m_SlipState.IsRemovalSuccess();
  }

  public PrinterStateInkStruct GetPrinterInkStruct()
  {
    return null;
  }

  public virtual void SetBatteryMode(int iBatteryMode)
  {
    m_iBatteryMode = iBatteryMode;
  }

  public void SetPowerNotify(bool bPowerNotify)
  {
  }

  /// <summary>
  /// 	<para>  非同期モード (PTR_AS_ASYNC) またはイベア駆動モード (PTR_AS_RAW) に対する出力の非同期
  ///  及びイベント駆動モードを設定します。</para>
  /// </summary>
  /// <param name="bAsync">出力の処理モード指定
  ///  false : 同期モード (PTR_AS_SYNC)　|　 true : 非同期モード (PTR_AS_ASYNC)</param>
  public virtual void SetAsyncOutput(bool bAsync)
  {
      m_bAsyncMode = bAsync;
  }

  /// <summary>
  /// 　<para> EJ用非同期モード (PTR_AS_ASYNC) またはイベア駆動モード (PTR_AS_RAW) に対する出力の非同期
  ///  及びイベント駆動モードを設定します。</para>
  /// </summary>
  /// <param name="bEJAsync">出力の処理モード指定
  ///  false : 同期モード (PTR_AS_SYNC)　|　 true : 非同期モード (PTR_AS_ASYNC)</param>
  public virtual void SetEJAsyncOutput(bool bEJAsync)
  {
      m_bEJAsyncMode = bEJAsync;
  }

  /// <summary>
  /// 　<para> ブザーの設定を行います。</para>
  /// </summary>
  /// <param name="bBuzzer">ブザーの鳴動指定
  ///  false : ブザーを鳴らさない　|　 true : ブザーを鳴らす</param>
  public virtual void SetBuzzer(bool bBuzzer)
  {
      // Only a true-to-false change of the buzzer matters. It replays a held-back offline state
      // and resets the last power state to UNKNOWN so it is not replayed twice.
      if (m_bBuzzer != bBuzzer && bBuzzer == false)
      {
          if (m_iLastPowerState == POWER_OFFLINE || m_iLastPowerState == POWER_OFF_OFFLINE)
          {
              NotifyPowerState(m_iLastPowerState, null);
          }
          m_iLastPowerState = POWER_UNKNOWN;
      }
      m_bBuzzer = bBuzzer;
  }

  /// <summary>
  /// 　<para> 非同期モードの設定を行います。.</para>
  /// </summary>
  /// <returns>false : 出力が完了している　|　true : 非同期出力中</returns>
  public virtual bool GetAsyncOutputStatus()
  {
      return m_bAsyncMode;
  }

  //-------------------------------------------------------------------
  /// <summary>
  /// 　<para> EJ非同期モードの設定を行います。.</para>
  /// </summary>
  /// <returns>false : 出力が完了している　|　true : 非同期出力中</returns>
  //-------------------------------------------------------------------
  public virtual bool GetEJAsyncOutputStatus()
  {
      return m_bEJAsyncMode;
  }

  /// <summary>
  /// 　<para> ClearOutputメソッドが呼ばれた時の値を設定します。(Wrapper内で使用)</para>
  /// </summary>
  /// <param name="bSet">ClearOutputが実行された時間を設定
  ///  false : 0(初期値)を設定　|　 true : システム時間を設定</param>
  public virtual void SetClear(bool bSet)
  {
      if (bSet == true)
      {
          // Stored in milliseconds since DateTime's epoch: Ticks are 100 ns, so dividing by 10000
          // gives ms.
          m_lExecuteClearTime = (System.DateTime.Now.Ticks / 10000);
      }
      else
      {             
          m_lExecuteClearTime = 0;
      }
  }

  /// <summary>
  /// <p>プリンタ状態の更新要求を行います。</p>
  /// <p>Wrapperに状態変更を通知するオブジェクトと複数の内部プリンタオブジェクトを発生し保管 します。</p>
  /// </summary>
  /// <param name="objClassStruct">プリンタステートクラスの名前を保持したクラス</param>
  public virtual void Initialize(PrinterStateClassNameStruct objClassStruct)
  {
    lock (this)
    {
      if (objClassStruct == null)
      {
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.uposcommon.IllegalParameterException.ERR_PARAM, "objClassStruct");
      }

      string strReceiptClass = objClassStruct.GetReceiptClassName();
      string strReceiptAssem = objClassStruct.GetReceiptClassAssemName();

      bool bInternalException = false;

      //レシートステートの生成
      if (!strReceiptClass.Equals(""))
      {
        try
        {
          if (strReceiptAssem == null || "".Equals(strReceiptAssem))
          {
            System.Type receiptClass = System.Type.GetType(strReceiptClass);
            foreach (System.Reflection.ConstructorInfo cInfo in receiptClass.GetConstructors())
            {
              System.Reflection.ParameterInfo[] parameterInfos = cInfo.GetParameters();
              // The first public constructor taking one int is used, and it is passed 0. If no
              // such constructor exists, m_ReceiptState stays as it was and no error is raised.
              if (parameterInfos.Length == 1 && parameterInfos[0].ParameterType.ToString() == "System.Int32")
              {
                System.Type[] constructorArgTypesForReceipt = { typeof(int) };
                int receiptArgForPrinterType = 0;

                m_ReceiptState = (BaseRollState)receiptClass.GetConstructor(constructorArgTypesForReceipt).Invoke(new object[] { receiptArgForPrinterType });
                // 自身をJournal、Receiptに対するコールバックとして登録し、状態変化を受け取れるようにする
                // PrinterStateではイベントは利用できない
                m_ReceiptState.AddStateCallback(this);

                break;
              }
            }
          }
          else
          {
            System.Type receiptClass = System.Type.GetType(strReceiptClass + "," + strReceiptAssem);
            // With an assembly name, the type is resolved as "class,assembly" and constructed with
            // the argument 0.
            m_ReceiptState = (BaseRollState)System.Activator.CreateInstance(receiptClass, new object[] { 0 });
            m_ReceiptState.AddStateCallback(this);
          }
        }
        catch (System.Exception)
        {
          bInternalException = true;
        }
      }

      //Slip代表ステート
      string strSlipClass = objClassStruct.GetSlipClassName();
      string strSlipAssem = objClassStruct.GetSlipClassAssemName();
      if (!bInternalException && !strSlipClass.Equals(""))
      {
        try
        {
          System.Type slipClass = (strSlipAssem == null || "".Equals(strSlipAssem)) ? System.Type.GetType(strSlipClass) : System.Type.GetType(strSlipClass + "," + strSlipAssem);
          m_SlipState = (BaseSlipState)System.Activator.CreateInstance(slipClass, new object[] { });
          m_SlipState.AddStateCallback(this);
          m_bSlipReverse = strSlipClass.Equals(objClassStruct.GetSlipReverseClassName());
        }
        catch (System.Exception)
        {
          bInternalException = true;
        }
      }

      // Any failure to build the receipt or slip state clears them and throws. An empty class name skips
      // creation and keeps the current state.
      if (bInternalException)
      {
        m_ReceiptState = null;
        m_SlipState = null;
        throw new PrinterStateException(jp.co.mivolix.uposcommon.IllegalParameterException.ERR_PARAM, "Sub class instance is not created.");
      }

      // The property struct is replaced on every Initialize. The cap struct is created only if
      // none was set, so a cap struct set before Initialize is kept.
      m_PrinterStatePropStruct = new PrinterStatePropStruct();

      //PrinterStateCapStruct生成(ESP-i対策)
      if (m_PrinterStateCapStruct == null)
      {
        m_PrinterStateCapStruct = new PrinterStateCapStruct();
      }
    }
  }
  #endregion

  #region 通知系　ハンドラから呼ばれるメソッド

  /// <summary>
  /// Wrapperにステータス変更を通知します。
  /// </summary>
  /// <param name="objListener">直接効果通知を行うなら設定</param>
  public void NotifyStatusUpdate(UpdateState objListener)
  {
    int i_PowerState;

    lock (this)
    {
      // A stored power state of 0 (UNKNOWN) falls back to the last mapped value from
      // AnalyzePowerState.
      if (m_PrinterStatePropStruct.GetPowerState() != 0)
      {
        i_PowerState = m_PrinterStatePropStruct.GetPowerState();
        this.NotifyPowerState(i_PowerState, objListener);
      }
      else
      {
        i_PowerState = m_iTempPowerState;
        this.NotifyPowerState(i_PowerState, objListener);
      }

      NotifyCoverState(objListener);
      NotifyPaperState(objListener);

      // 電池
      bool powerSupplyNotify = true;
      bool batteryNotify = true;
      // A full status update resends both battery and power-supply states as if both had changed.
      NotifyBatteryState(powerSupplyNotify, batteryNotify, objListener);
    }
  }

  /// <summary>
  /// カバー状態を通知する
  /// </summary>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyCoverState(UpdateState objListener)
  {
    if (IsNeedNotifyState(CommonPrinterStateDefine.POS_S_COVER_EVENTREPORTING) == true)
    {
      int i_CoverState = 0;
      if (m_PrinterStatePropStruct.GetCoverOpen() == true)
      {
        i_CoverState = StateEvent.POS_COVER_OPEN;
      }
      else
      {
        i_CoverState = StateEvent.POS_COVER_OK;
      }
      NotifyState(i_CoverState, objListener, CommonPrinterStateDefine.POS_S_COVER_EVENTREPORTING);
    }
  }

  /// <summary>
  /// 紙状態を通知する
  /// </summary>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyPaperState(UpdateState objListener)
  {
    if (IsNeedNotifyState(PrinterStateDefine.POS_S_PAPER_EVENTREPORTING) == true)
    {
      int i_PaperState = 0;
      if (m_ReceiptState != null)
      {
  int[] aHashState = { StateEvent.POS_NEAR_END, StateEvent.POS_PAPER_OK, StateEvent.POS_PAPER_EMPTY };
        try
        {
          // The receipt paper state indexes this array directly. 0 maps to near end, 1 to OK, 2 to
          // empty. Any other value throws IndexOutOfRangeException, which this catch does not
          // handle.
          i_PaperState = aHashState[m_PrinterStatePropStruct.GetPaperState(PrinterStateDefine.POS_S_STATION_RECEIPT)];
          NotifyState(i_PaperState, objListener, PrinterStateDefine.POS_S_PAPER_EVENTREPORTING);
        }
        catch (jp.co.mivolix.uposcommon.IllegalParameterException)
        {
        }
      }
    }
  }

  /// <summary>
  /// 保持している電源状態を変更し電源状態通知を行う
  /// </summary>
  /// <param name="iPowerState">新しい電源状態</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyPowerState(int iPowerState, UpdateState objListener)
  {
    int i_PowerState = 0;
    // Nothing is notified or stored when the model has no power reporting or no listener wants
    // power events.
    if ((m_PrinterStateCapStruct.GetCapPowerReporting() != POWER_REPORTING_NONE) && (IsNeedNotifyState(CommonPrinterStateDefine.POS_S_POWER_EVENTREPORTING) == true))
    {
      // Standard reporting merges OFF and OFFLINE into OFF_OFFLINE; advanced reporting splits
      // OFF_OFFLINE back to OFFLINE. Unlisted values notify and store 0.
      switch (iPowerState)
      {
        case POWER_UNKNOWN:
          i_PowerState = POWER_ONLINE;
          break;
        case POWER_ONLINE:
          i_PowerState = POWER_ONLINE;
          break;
        case POWER_OFF:
          if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
          {
            i_PowerState = POWER_OFF_OFFLINE;
          }
          else
          {
            i_PowerState = POWER_OFF;
          }
          break;
        case POWER_OFFLINE:
          if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
          {
            i_PowerState = POWER_OFF_OFFLINE;
          }
          else
          {
            i_PowerState = POWER_OFFLINE;
          }
          break;
        case POWER_OFF_OFFLINE:
          if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_ADVANCED)
          {
            i_PowerState = POWER_OFFLINE;
          }
          else
          {
            i_PowerState = POWER_OFF_OFFLINE;
          }
          break;
      }
      NotifyState(i_PowerState, objListener, CommonPrinterStateDefine.POS_S_POWER_EVENTREPORTING);
      try
      {
        m_PrinterStatePropStruct.SetPowerState(i_PowerState);
      }
      catch (jp.co.mivolix.uposcommon.IllegalParameterException)
      {
      }
    }
  }

  /// <summary>
  /// エラー状態を通知する
  /// </summary>
  /// <param name="iError">新しいエラー状態</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyErrorState(int iError, UpdateState objListener)
  {
    if (IsNeedNotifyState(CommonPrinterStateDefine.POS_S_ERROR_EVENTREPORTING) == true)
    {
      NotifyState(iError, objListener, CommonPrinterStateDefine.POS_S_ERROR_EVENTREPORTING);
    }
  }

  /// <summary>
  /// 状態を通知する
  /// </summary>
  /// <param name="iState">変更を行った状態</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyState(int iState, UpdateState objListener)
  {
    StateEvent objEvent = new StateEvent(StateEvent.PTR_PE_STATUS_UPDATE, iState);
    NotifyEvent(objEvent, objListener);
  }

  /// <summary>
  /// 通知用StateEvent生成及び通知
  /// </summary>
  /// <param name="iState">変更を行った状態</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  /// <param name="iNotifyType">種別フラグ(StateEvent.POS_*_EVENTREPORTING)</param>
  protected virtual void NotifyState(int iState, UpdateState objListener, int iNotifyType)
  {
    int iEventType = 0;

    if (iNotifyType == CommonPrinterStateDefine.POS_S_ERROR_EVENTREPORTING)
    {
      iEventType = StateEvent.PTR_PE_FATAL_ERROR_OCCUR;
    }
    else
    {
      iEventType = StateEvent.PTR_PE_STATUS_UPDATE;
    }

    StateEvent objEvent = new StateEvent(iEventType, iState);
    if (objListener != null)
    {
      NotifyEvent(objEvent, objListener, iNotifyType);
    }
    else
    {
      NotifyEvent(objEvent, iNotifyType);
    }
  }

  /// <summary>
  /// 状態変更時の通知イベントを通知する
  /// </summary>
  /// <param name="objEvent">状態通知用のイベント</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener)
  {
    //通知対象の登録Listener(全Listener対象の場合はnull)
    if (objListener != null)
    {
      try
      {
        objListener(objEvent);
      }
      catch (System.Exception)
      {
           //StateListenerクラスはSPECIAFYでは通知エラーは対処しない
      }
      return;
    }
    if (m_vStateListener == null)
    {
      return;
    }
    lock (m_vStateListener)
    {
      if (m_vStateListener.Count != 0)
      {
        // Every registered listener is called here regardless of its mask. Listener exceptions are
        // swallowed so the rest still get the event.
        System.Collections.IEnumerator i=m_vStateListener.GetEnumerator();
        while (i.MoveNext()) {
          try
          {
              ((UpdateState)i.Current)(objEvent);
          }
          catch (System.Exception)
          {
               //StateListenerクラスはSPECIAFYでは通知エラーは対処しない
          }
        }
      }
    }
  }

  //--------------------------------------------------------------
  /// <summary>
  /// 状態変更時の通知イベントを通知する
  /// </summary>
  /// <param name="objEvent">状態通知用のイベント</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  /// <param name="iNotifyType">種別フラグ(StateEvent.POS_*_EVENTREPORTING)</param>
  //--------------------------------------------------------------
  protected virtual void NotifyEvent(StateEvent objEvent, UpdateState objListener, int iNotifyType)
  {
    //通知対象の登録Listener(全Listener対象の場合はnull)
    if (objListener != null)
    {
      try
      {
        // If no listener was ever added, a direct target gets nothing. Otherwise it is called only
        // when its registered mask shares a bit with the type.
        if (m_hListenerNotifyType == null)
        {
          return;
        }
        lock (m_hListenerNotifyType)
        {
          // A listener that was never registered makes this unboxing throw, and the exception is
          // swallowed, so nothing is sent.
          int iListenerState = (int)m_hListenerNotifyType[objListener];
          if ((iNotifyType & iListenerState) == 0)
          {
            return;
          }
          objListener(objEvent);
        }
      }
      catch (System.Exception)
      {
           //StateListenerクラスはSPECIAFYでは通知エラーは対処しない
      }
      return;
    }
    NotifyEvent(objEvent, iNotifyType);
  }

  /// <summary>
  /// 状態変更時の通知イベントを通知する
  /// </summary>
  /// <param name="objEvent">状態通知用のイベント</param>
  /// <param name="iNotifyType">種別フラグ</param>
  protected virtual void NotifyEvent(StateEvent objEvent, int iNotifyType)
  {
    if (m_vStateListener == null)
    {
      return;
    }
    // Count is read before the lock is taken. Each listener gets the event only when its mask
    // shares at least one bit with iNotifyType.
    if (m_vStateListener.Count != 0)
    {
      lock (m_vStateListener)
      {
        System.Collections.IEnumerator i=m_vStateListener.GetEnumerator();
        int iListenerState = 0;
        while (i.MoveNext()) {
          try
          {
            iListenerState = (int)m_hListenerNotifyType[i.Current];
            if ((iNotifyType & iListenerState) != 0)
            {
              ((UpdateState)i.Current)(objEvent);
            }
          }
          catch (System.Exception)
          {
              //StateListenerクラスはSPECIAFYでは通知エラーは対処しない
          }
        }
      }
    }
  }
  #endregion

  #region 初期化、状態設定系 ハンドラから呼ばれるメソッド

  /// <summary>
  /// Wrapper層でClaim系のメソッド呼出直後実行
  /// 初期化中状態に設定を行う
  /// </summary>
  public virtual void StartInitialize(int iResetCounter)
  {
    // Only a higher reset counter starts initialization. EndInitialize clears the flag for an
    // equal or higher counter, so a stale End from an earlier reset cannot end a newer one.
    if ((m_iResetCounter) < iResetCounter)
    {
      m_iResetCounter = iResetCounter;
      m_bInitializing = true;
    }
  }

  /// <summary>
  /// Wrapper層で外部プロセスに対してのメソッド呼出直前実行
  /// 初期化中状態を解除を行う
  /// </summary>
  public virtual void EndInitialize(int iResetCounter)
  {
    if ((m_iResetCounter) <= iResetCounter)
    {
      m_bInitializing = false;
    }
  }

  /// <summary>
  /// 状態の完了チェックを行う。
  /// </summary>
  /// <param name="iStation">ステーションの指定
  /// デバイス依存　|　説明
  /// 0 レシートステーション
  /// 1 ジャーナルステーション
  /// 2 スリップステーション
  /// 3 ギロチンカッター
  /// 4 パーシャルカッター
  /// 7 プリンタカバー
  /// 8 ラベル剥がし器具</param>
  public virtual void ConfirmCondition(int iStation)
  {
    // Models with the offline command default to the narrower check, without full-offline.
    if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction() == true)
    {
      ConfirmConditionForOfflineCommnad(iStation, false);
    }
    else
    {
      ConfirmConditionForNotOfflineCommand(iStation);
    }
  }

  // ---------------------------------------------------------
  /// <summary>
  /// 単体コマンドによるオフラインチェック未対応機のオフライン情報チェック
  /// </summary>
  /// <param name="iStation">ステーションの指定</param>
  // ---------------------------------------------------------
  protected virtual void ConfirmConditionForNotOfflineCommand(int iStation)
  {
    bool bConfirmConditionSt = false;
    PrinterStateException peExceptionCase2Or3 = null;
    PrinterStateException peExceptionOtherThanCase2Or3 = null;
    int iTempStation = iStation;
    if (iStation == CommonPrinterStateDefine.POS_S_STATION_ALL)
    {
      // ALL runs the receipt path. Only the async-flag test near the end tells the two apart.
      iStation = CommonPrinterStateDefine.POS_S_STATION_RECEIPT; //ALLの場合はReceiptのときと同じ処理
    }
    switch (iStation)
    {
      case CommonPrinterStateDefine.POS_S_STATION_SLIP:
      case CommonPrinterStateDefine.POS_S_STATION_CUTTER:
      case CommonPrinterStateDefine.POS_S_STATION_PARTIALCUT:
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
      case SLIP_STATION:
        if (m_SlipState == null)
        {
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        }
        bConfirmConditionSt = true;
        goto case -1;
      case CommonPrinterStateDefine.POS_S_STATION_RECEIPT:
        if (m_ReceiptState == null)
        {
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        }
        bConfirmConditionSt = true;
        // Jumps into the shared cover and label check, with bConfirmConditionSt set so the receipt
        // roll is also checked.
        goto case -1;  //以下の処理へ進む（オフライン状態のチェック）
      case CommonPrinterStateDefine.POS_S_STATION_PARTIALCUT_FP:
      case CommonPrinterStateDefine.POS_S_STATION_NEARENDSENSOR:
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
      default:
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
      case -1:
    case CommonPrinterStateDefine.POS_S_STATION_COVER:
    case CommonPrinterStateDefine.POS_S_STATION_LABEL_HAGASHI:
        //----- Open用メソッドのチェックメソッド呼出
        try
        {
          ConfirmOfflineIndependentStation(iStation);
        }
        catch (PrinterStateException pe)
      {
        // On printers without the offline command, BUSY_PRINTING during a pending clear is
        // deferred instead of thrown, so already-sent print data is not discarded. Other
        // deferrable codes are OFFLINE and AUTORECOVERERROR; anything else is thrown at once.
        if (m_bOfflineResponse && pe.GetErrorCode() == PrinterStateException.BUSY_PRINTING)
        {
          // 単体コマンドの無いプリンタで、カバークローズ直後のクリア中は
          // 例外にすると送信した描画データが破棄されるため、致命的ではない
          // 例外を発生、致命的な例外は後でスローする
          peExceptionCase2Or3 = pe;
        }
        else if (pe.GetErrorCode() == PrinterStateException.OFFLINE || pe.GetErrorCode() == PrinterStateException.AUTORECOVERERROR)
        {
          peExceptionCase2Or3 = pe;
        }
        else
        {
          throw pe;
        }
      }

      if (bConfirmConditionSt)
      {
        //----- レシートオンライン用チェックメソッド呼出
        try
        {
          ConfirmConditionSt(iStation);
        }
        catch (jp.co.mivolix.uposcommon.IllegalParameterException ipe)
        {
          throw ipe;
        }
        catch (PrinterStateException pe)
        {
          if (pe.GetErrorCode() != PrinterStateException.PRINTER_ERROR)
          {
            throw pe;
          }
          peExceptionOtherThanCase2Or3 = pe;
        }
      }

      bool bActiveASB = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
      // If the ASB offline bit is set, a deferred exception takes precedence. Otherwise the
      // generic OFFLINE, or ONLINE_WITH_NO_POWER, is thrown after the all-station check.
      if (bActiveASB && peExceptionCase2Or3 != null)
      {
        throw peExceptionCase2Or3;
      }
      //----- Open中は必要としないメソッドチェックメソッド呼出
      try
      {
        ConfirmConditionAllStation(iStation);
      }
      catch (PrinterStateException pe)
      {
        throw pe;
      }
      if (bActiveASB)
      {
        if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD &&
          m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
        {
          throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
        }
        throw new PrinterStateException(PrinterStateException.OFFLINE, "The device is offline.");
      }
      if (peExceptionOtherThanCase2Or3 != null)
      {
        throw peExceptionOtherThanCase2Or3;
      }
      if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD &&
          m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
      {
          throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
      }
      // A pending clear response always fails the check: with the deferred exception if there is
      // one, otherwise with CLEARRESPONSEEXECUTE.
      if (m_bOfflineResponse == true)
      {
        if (peExceptionCase2Or3 != null)
        {
          throw peExceptionCase2Or3;
        }
        else
        {
          throw new PrinterStateException(PrinterStateException.CLEARRESPONSEEXECUTE, "ClearResponseExecute");
        }
      }
      // The original station is restored so that ALL checks the regular async flag while RECEIPT
      // checks the EJ async flag.
      iStation = iTempStation;
      if (iStation == CommonPrinterStateDefine.POS_S_STATION_RECEIPT)
      {
        if (m_bEJAsyncMode)
        {
          throw new PrinterStateException(PrinterStateException.UNDER_STATE_PROCESS, "Under asynchronous output.");
        }
      }
      else if (iStation == CommonPrinterStateDefine.POS_S_STATION_ALL)
      {
        if (m_bAsyncMode)
        {
          throw new PrinterStateException(PrinterStateException.UNDER_STATE_PROCESS, "Under asynchronous output.");
        }
      }
      break;
    }
  }


  /// <summary>
  /// 状態の完了チェックを行う。
  /// </summary>
  /// <param name="iStation">ステーションの指定(デバイス依存)</param>
  /// <param name="bAllOffline">オフライン状態の範囲
  /// false : Closeの操作と同じ (汎用)
  /// true : 全てのオフラインについてチェックを行う （特定)</param>
  public virtual void ConfirmCondition(int iStation, bool bAllOffline)
  {
    if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction() == true)
    {
      ConfirmConditionForOfflineCommnad(iStation, bAllOffline);
    }
    else
    {
      ConfirmConditionForNotOfflineCommand(iStation);
    }
  }

  // ---------------------------------------------------------
  /// <summary>
  /// 状態の完了チェックを行う。
  /// </summary>
  /// <param name="iStation">ステーションの指定(デバイス依存)</param>
  /// <param name="bAllOffline">オフライン状態の範囲
  /// false : Closeの操作と同じ (汎用)
  /// true : 全てのオフラインについてチェックを行う （特定)</param>
  // ---------------------------------------------------------
  protected virtual void ConfirmConditionForOfflineCommnad(int iStation, bool bAllOffline)
  {
    // 全オフラインチェックまたはカバーのとき
    if (iStation == CommonPrinterStateDefine.POS_S_STATION_COVER | bAllOffline == true)
    {
      ConfirmConditionForNotOfflineCommand(iStation);
    }
    else
    {
      bool bConfirmConditionSt = false;
      PrinterStateException peExceptionCase2Or3 = null;
      PrinterStateException peExceptionOtherThanCase2Or3 = null;
      int iTempStation = iStation;
      if (iStation == CommonPrinterStateDefine.POS_S_STATION_ALL)
      {
        iStation = CommonPrinterStateDefine.POS_S_STATION_RECEIPT; //ALLの場合はReceiptのときと同じ処理
      }
      switch (iStation)
      {
        case CommonPrinterStateDefine.POS_S_STATION_SLIP:
        case CommonPrinterStateDefine.POS_S_STATION_CUTTER:
        case CommonPrinterStateDefine.POS_S_STATION_PARTIALCUT:
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        case CommonPrinterStateDefine.POS_S_STATION_RECEIPT:
          if (m_ReceiptState == null)
          {
            throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
          }
          bConfirmConditionSt = true;
          goto case -1;  //以下の処理へ進む（オフライン状態のチェック）
        case CommonPrinterStateDefine.POS_S_STATION_JOURNAL:
        case CommonPrinterStateDefine.POS_S_STATION_PARTIALCUT_FP:
        case CommonPrinterStateDefine.POS_S_STATION_NEARENDSENSOR:
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        default:
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        case -1:
        case CommonPrinterStateDefine.POS_S_STATION_COVER:
        case CommonPrinterStateDefine.POS_S_STATION_LABEL_HAGASHI:
          //----- Open用メソッドのチェックメソッド呼出
          try
          {
            ConfirmOfflineIndependentStation(iStation);
          }
          catch (PrinterStateException pe)
        {
          // Here COVER_OPEN is deferred as well. A receipt PRINTER_NOT_OFFLINE result then becomes
          // that cover error, or OFFLINE if there is none.
          if (pe.GetErrorCode() == PrinterStateException.OFFLINE || pe.GetErrorCode() == PrinterStateException.COVER_OPEN || pe.GetErrorCode() == PrinterStateException.AUTORECOVERERROR)
          {
            peExceptionCase2Or3 = pe;
          }
          else
          {
            throw pe;
          }
        }

        if (bConfirmConditionSt)
        {
          //----- レシートオンライン用チェックメソッド呼出
          try
          {
            ConfirmConditionSt(iStation);
          }
          catch (jp.co.mivolix.uposcommon.IllegalParameterException ipe)
          {
            throw ipe;
          }
          catch (PrinterStateException pe)
          {
            if (pe.GetErrorCode() == PrinterStateException.PRINTER_NOT_OFFLINE)
            {
              if (peExceptionCase2Or3 != null && peExceptionCase2Or3.GetErrorCode() == PrinterStateException.COVER_OPEN)
              {
                  throw peExceptionCase2Or3;
              }
              throw new PrinterStateException(PrinterStateException.OFFLINE, "The device is offline.");
            }
            else if (pe.GetErrorCode() != PrinterStateException.PRINTER_ERROR)
            {
              throw pe;
            }
            peExceptionOtherThanCase2Or3 = pe;
          }
        }
        bool bActiveASB = CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());
        // A deferred COVER_OPEN is not rethrown on this path even when the offline bit is set.
        if (bActiveASB && peExceptionCase2Or3 != null && peExceptionCase2Or3.GetErrorCode() != PrinterStateException.COVER_OPEN)
        {
          throw peExceptionCase2Or3;
        }
        if (peExceptionOtherThanCase2Or3 != null)
        {
          throw peExceptionOtherThanCase2Or3;
        }
        if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD &&
          m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
        {
          throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
        }
        iStation = iTempStation;
        if (iStation == CommonPrinterStateDefine.POS_S_STATION_RECEIPT)
        {
          if (m_bEJAsyncMode)
          {
            throw new PrinterStateException(PrinterStateException.UNDER_STATE_PROCESS, "Under asynchronous output.");
          }
        }
        else if (iStation == CommonPrinterStateDefine.POS_S_STATION_ALL)
        {
          if (m_bAsyncMode)
          {
            throw new PrinterStateException(PrinterStateException.UNDER_STATE_PROCESS, "Under asynchronous output.");
          }
        }
        break;
      }
    }
  }


  // ---------------------------------------------------------
  /// <summary>
  /// 状態の完了チェック(Reciptが接続している場合)
  /// 引数に使用されたステーションに対応するクラスのCheckConditionを使用して完了チェック
  /// </summary>
  /// <param name="iStation">ステーションの指定</param>
  // ---------------------------------------------------------
  protected virtual void ConfirmConditionSt(int iStation)
  {
    switch (iStation)
    {
      case CommonPrinterStateDefine.POS_S_STATION_SLIP:
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
      case SLIP_STATION:
        if (m_SlipState == null)
        {
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        }
        m_SlipState.ConfirmCondition(iStation);
        break;
      case CommonPrinterStateDefine.POS_S_STATION_RECEIPT:
        if (m_ReceiptState == null)
        {
          throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
        }
        try
        {
          m_ReceiptState.ConfirmCondition();
        }
        catch (PrinterStateException pe)
        {
          throw pe;
        }
        break;
      case CommonPrinterStateDefine.POS_S_STATION_PARTIALCUT_FP:
      case CommonPrinterStateDefine.POS_S_STATION_NEARENDSENSOR:
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM);
      case CommonPrinterStateDefine.POS_S_STATION_CUTTER:
      case CommonPrinterStateDefine.POS_S_STATION_PARTIALCUT:
      default:
        break;
    }
  }

  // ---------------------------------------------------------
  /// <summary>
  /// 全ステーション条件チェック項目
  /// </summary>
  /// <param name="iStation">ステーションの指定</param>
  // ---------------------------------------------------------
  protected void ConfirmConditionAllStation(int iStation)
  {
    // The receipt error check for a non-receipt station runs only while the ASB offline bit is
    // set. The receipt station was already checked in ConfirmConditionSt.
    if (CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline()) == true)
    {
      // 全ステーション対象のRecieptのUnrecoverableErrorをチェックする
      if (m_ReceiptState != null && iStation != CommonPrinterStateDefine.POS_S_STATION_RECEIPT)
      {
        try
        {
          m_ReceiptState.ConfirmCondition();
        }
        catch (PrinterStateException pe)
        {
          throw pe;
        }
      }
    }
  }

  /// <summary>
  /// オフラインの状態をチェックを行う
  /// 機種により単体通信のオフライン状態取得有無により異なる
  /// </summary>
  public virtual void ConfirmOffline()
  {
    if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction() == true)
    {
      ConfirmOfflineForOfflineCommand();
    }
    else
    {
      // 単体コマンドによるオフラインチェック未対応機
      PrinterStateException peExceptionCase2Or3 = null;
      // Station 0 is passed to the independent check, which does not read the station.
      int iStation = 0;

      //Open用メソッドのチェックメソッド呼出
      try
      {
        ConfirmOfflineIndependentStation(iStation);
      }
      catch (PrinterStateException pe)
      {
        if (m_bOfflineResponse && pe.GetErrorCode() == PrinterStateException.BUSY_PRINTING)
        {
          // 単体コマンドの無いプリンタで、カバークローズ直後のクリア中は
          // 例外にすると送信した描画データが破棄されるため、致命的ではない
          // 例外を発生、致命的な例外は後でスローする
          peExceptionCase2Or3 = pe;
        }
        else if (pe.GetErrorCode() == PrinterStateException.OFFLINE || pe.GetErrorCode() == PrinterStateException.AUTORECOVERERROR)
        {
          peExceptionCase2Or3 = pe;
        }
        else
        {
          throw pe;
        }
      }

      // ビジー中だったら下位の詳細チェックをしてはいけない
      if (CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline()))
      {
        if (m_ReceiptState != null)
        {
            try
            {
              m_ReceiptState.ConfirmCondition();
            }
            catch (PrinterStateException pe)
            {
              throw pe;
            }
        }
        if (peExceptionCase2Or3 != null)
        {
          throw peExceptionCase2Or3;
        }
        if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD &&
          m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
        {
          throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
        }
        throw new PrinterStateException(PrinterStateException.OFFLINE, "The device is offline.");
      }
      if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD &&
          m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
      {
        throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
      }
      if (m_bOfflineResponse == true)
      {
        if (peExceptionCase2Or3 != null)
        {
          throw peExceptionCase2Or3;
        }
        else
        {
          throw new PrinterStateException(PrinterStateException.CLEARRESPONSEEXECUTE, "ClearResponseExecute");
        }
      }
    }
  }

  /// <summary>
  /// オフラインの状態をチェックを行う
  /// 機種により単体通信のオフライン状態取得有無により異なる
  /// RealTimeExecute対応
  /// </summary>
  protected virtual void ConfirmOfflineForOfflineCommand()
  {
    int iStation = 0;
    try
    {
      ConfirmOfflineIndependentStation(iStation);
    }
    catch (PrinterStateException pe)
    {
      if (pe.GetErrorCode() != PrinterStateException.OFFLINE &&
          pe.GetErrorCode() != PrinterStateException.COVER_OPEN &&
          pe.GetErrorCode() != PrinterStateException.AUTORECOVERERROR)
      {
        throw pe;
      }
    }

    // The return value is unused, so with the offline command only power state and
    // independent-station errors fail the check.
    CheckASB(m_iAsb, m_PrinterStateCapStruct.GetASB_Offline());

    if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD &&
      m_PrinterStatePropStruct.GetPowerState() == POWER_OFF_OFFLINE)
    {
      throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
    }
  }

  /// <summary>
  /// ASBフラグの値を詳細に分析する
  /// </summary>
  /// <param name="iASB">プリンタから送信されたASBフラグの値</param>
  /// <param name="iInkASB">インク関連時に必要</param>
  public virtual void CheckDetailsOfASB(int iASB, int iInkASB)
  {
    int iAsbE = m_PrinterStateCapStruct.GetASB_Offline();
    int iAsbK = m_PrinterStateCapStruct.GetASB_Cover();
    int iAsbd = m_PrinterStateCapStruct.GetASB_PaperFeed();
    int iAsbc = m_PrinterStateCapStruct.GetASB_Mechanical();
    int iAsb0 = m_PrinterStateCapStruct.GetASB_Autocutter();
    int iAsb2 = m_PrinterStateCapStruct.GetASB_UnRecoverable();
    int iAsb1 = m_PrinterStateCapStruct.GetASB_Automatically();
    // The return value is discarded.
    m_PrinterStateCapStruct.GetASB_RecEnd();

    bool bOffline = CheckASB(iASB, iAsbE);
    bool bCover = CheckASB(iASB, iAsbK);
    bool bPaperFeed = CheckASB(iASB, iAsbd);
    bool bMechanical = CheckASB(iASB, iAsbc);
    bool bAutocutter = CheckASB(iASB, iAsb0);
    bool bUnRecoverable = CheckASB(iASB, iAsb2);
    bool bAutoRecoverable = CheckASB(iASB, iAsb1);

    if (m_PrinterStatePropStruct != null)
    {
      m_PrinterStatePropStruct.SetCoverOpen(bCover);
    }

    if (m_ReceiptState != null)
    {
      m_ReceiptState.CheckDetailsOfASB(iASB);
    }

    // Throw order is unrecoverable, cutter, mechanical, cover, paper feed, auto-recoverable,
    // offline, so only the most severe state is reported. The cover property and receipt state are
    // updated before any throw.
    if (bUnRecoverable)
    {
      throw new PrinterStateException(PrinterStateException.UNRECOVERABLE_ERROR, "Unrecoverble error.");
    }
    if (bAutocutter)
    {
      throw new PrinterStateException(PrinterStateException.CUTTER_ERROR, "Cutter error.");
    }
    if (bMechanical)
    {
      throw new PrinterStateException(PrinterStateException.MECHANICAL_ERROR, "Mechanical error.");
    }
    if (bCover)
    {
      throw new PrinterStateException(PrinterStateException.COVER_OPEN, "The cover is open.");
    }
    if (bPaperFeed)
    {
      throw new PrinterStateException(PrinterStateException.OFFLINE, "Under paper feeding.");
    }
    if (bAutoRecoverable)
    {
      throw new PrinterStateException(PrinterStateException.AUTORECOVERERROR, "Auto-recoverable error.");
    }
    if (bOffline)
    {
      throw new PrinterStateException(PrinterStateException.OFFLINE, "The device is offline.");
    }
  }

  // ---------------------------------------------------------
  /// <summary>
  /// ASBを使用しない項目を独立して実施する
  /// </summary>
  /// <param name="iStation">ステーションの指定</param>
  // -----------------------------
  protected virtual void ConfirmOfflineIndependentStation(int iStation)
  {
    // プリンタが特定できない状態であるか？
    if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD && m_bPowerOFFResponse)
    {
      // Standard reporting relies on the power-off response flag set in AnalyzePowerState, not on
      // the stored power state.
      throw new PrinterStateException(PrinterStateException.POWEROFF, "The power supply of the device is off.");
    }
    if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_ADVANCED &&
        m_PrinterStatePropStruct.GetPowerState() == POWER_OFF)
    {
      throw new PrinterStateException(PrinterStateException.POWEROFF, "The power supply of the device is off.");
    }
    if (m_bFirmwareUpdate)
    {
      throw new PrinterStateException(PrinterStateException.BUSY_FIRMWARE_UPDATE, "Rewriting the firmware.");
    }
    if (m_bFirmwareProcess)
    {
      throw new PrinterStateException(PrinterStateException.BUSY_FIRMWARE_PROCESS, "The printer is executing firmware process.");
    }
    if (m_bInitializing)
    {
      throw new PrinterStateException(PrinterStateException.BUSY_INITIALIZING, "The printer is currently being initialized.");
    }

    // m_iAsb starts at -1 and is set back to -1 on power-off. Together with m_bGotASB == false,
    // that means no ASB has arrived since start-up or power loss, so the printer is reported as
    // powered off or offline.
    if (m_bGotASB == false && m_iAsb == -1)
    {
      // ASBが受信できないということは通信が出来ないのでPOWER_OFF_OFFLINE状態かUSB切断のどちらか
      throw new PrinterStateException(PrinterStateException.ONLINE_WITH_NO_POWER, "The power supply of the printer is off or the printer is offline.");
    }

    if (m_lExecuteClearTime != 0)
    {
      // Clear time is stored in milliseconds (Ticks / 10000). Within 5000 ms of SetClear(true),
      // this throws BUSY_PRINTING on every check, and m_lExecuteClearTime is not reset on that
      // path. Once more than 5000 ms have passed the time is reset to 0 and the check falls
      // through. Example: cleared at 1,000,000 ms, checked at 1,004,000 ms; 1,005,000 >=
      // 1,004,000, so it throws.
      if (m_lExecuteClearTime + 5000L >= System.DateTime.Now.Ticks / 10000)
      {
        throw new PrinterStateException(PrinterStateException.BUSY_PRINTING, "Deleting the data within the printer.");
      }
      m_lExecuteClearTime = 0;
    }

    int iErrorState = m_PrinterStatePropStruct.GetErrorState();
    if (iErrorState == PrinterStateException.UNRECOVERABLE_ERROR)
    {
      throw new PrinterStateException(PrinterStateException.UNRECOVERABLE_ERROR, "Unrecoverble error.");
    }
    if (iErrorState == PrinterStateException.CUTTER_ERROR)
    {
      throw new PrinterStateException(PrinterStateException.CUTTER_ERROR, "Cutter error.");
    }
    if (iErrorState == PrinterStateException.MECHANICAL_ERROR)
    {
      // ラベル関連詰まり中フラグ専用のエラーが通知される(ラベル関連詰まり時はラベルカバーが開いても返らないため回避策としてCoverOpenのチェックでエラー発生の場合は
      // エラーをスローしない）
      string strDisp = "Mechanical error.";
      if (m_ReceiptState != null && m_ReceiptState.GetPaperJamState() == PrinterStateException.LABEL_MECHANICAL_ERROR)
      {
        strDisp = "The printer is jammed with a label form";
      }
      // While the cover is open a mechanical error is not thrown, because label jams keep
      // reporting it, and COVER_OPEN is raised below instead.
      if (!m_PrinterStatePropStruct.GetCoverOpen())
      {
        throw new PrinterStateException(PrinterStateException.MECHANICAL_ERROR, strDisp);
      }
    }
    if (m_PrinterStatePropStruct.GetCoverOpen())
    {
      throw new PrinterStateException(PrinterStateException.COVER_OPEN, "The cover is open.");
    }
    if (m_PrinterStatePropStruct.GetPaperFeed())
    {
      throw new PrinterStateException(PrinterStateException.OFFLINE, "Under paper feeding.");
    }
    if (iErrorState == PrinterStateException.AUTORECOVERERROR)
    {
      throw new PrinterStateException(PrinterStateException.AUTORECOVERERROR, "Auto-recoverable error.");
    }
    if (m_bOfflineResponse)
    {
      throw new PrinterStateException(PrinterStateException.BUSY_PRINTING, "Deleting the data within the printer.");
    }
  }
  #endregion

  #region Wrapper層から呼ばれるメソッド

  /// <summary>
  /// StateListenerを登録を行います
  /// </summary>
  /// <param name="objListener">登録するListener</param>
  public void AddStateListener(UpdateState objListener)
  {
      // The default notify type is used, with normal priority.
      AddStateListener(objListener, m_iDefaultNotifyType, false);
  }

  /// <summary>
  /// StateListenerを登録を行います
  /// </summary>
  /// <param name="objListener">登録するListener</param>
  /// <param name="iNotifyType">通知を行うイベント</param>
  /// <param name="bPriority">優先的に通知を行うか</param>
  public virtual void AddStateListener(UpdateState objListener, int iNotifyType, bool bPriority)
  {
    lock (this)
    {
      if (objListener == null)
      {
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "objListener");
      }
      if (m_vStateListener == null)
      {
        m_vStateListener = new System.Collections.ArrayList();
        m_hListenerNotifyType = new System.Collections.Hashtable();
        m_hListenerPriority = new System.Collections.Hashtable();
      }
      lock (m_vStateListener)
      {
        // Duplicate registrations are ignored. The first notify type and priority stay in effect.
        if (!m_vStateListener.Contains(objListener))
        {
          if (bPriority == true)
          {
            AddStateListener(objListener, iNotifyType, CommonPrinterStateDefine.BY_PRIORITY);
          }
          else
          {
            AddStateListener(objListener, iNotifyType, CommonPrinterStateDefine.BY_PRIORITY_NORMAL);
          }
        }
      }
    }
  }

  /// <summary>
  /// StateListenerを登録を行います
  /// </summary>
  /// <param name="objListener">登録するListener</param>
  /// <param name="iNotifyType">通知を行うイベント</param>
  /// <param name="iPriority">通知の優先順位</param>
  public virtual void AddStateListener(UpdateState objListener, int iNotifyType, int iPriority)
  {
    lock (this)
    {
      if (objListener == null)
      {
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "objListener");
      }
      if (m_vStateListener == null)
      {
        m_vStateListener = new System.Collections.ArrayList();
        m_hListenerNotifyType = new System.Collections.Hashtable();
        m_hListenerPriority = new System.Collections.Hashtable();
      }
      lock (m_vStateListener)
      {
        if (!m_vStateListener.Contains(objListener))
        {
          int iRegistPriority = iPriority;
          if (iPriority == CommonPrinterStateDefine.BY_PRIORITY_NORMAL)
          {
            // Priority値が重複すると以前の登録分がRemoveされるので重複しないPriority値を探索する
            // ex) 0:Bsy, 1:Err, 2:Coverしか定義されていない状態でPriority=1でリスナが2つ登録されると、前者のリスナは通知されなくなる
            for (; m_hListenerPriority[iRegistPriority] != null; iRegistPriority++) ;
          }
          int iRegistNotifyType = iNotifyType;
          int iEntryKey = iRegistPriority;
          m_vStateListener.Add(objListener);
          m_hListenerNotifyType[objListener] = iRegistNotifyType;
          m_hListenerPriority[iEntryKey] = objListener;
        }
      }
    }
  }

  /// <summary>
  /// StateListenerの削除行います
  /// </summary>
  /// <param name="objListener">削除するListener</param>
  public virtual void RemoveStateListener(UpdateState objListener)
  {
    lock (this)
    {
      if (objListener == null)
      {
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "objListener");
      }
      if (m_vStateListener == null)
      {
        return;
      }
      lock (m_vStateListener)
      {
        if (m_vStateListener != null && m_vStateListener.Contains(objListener))
        {
          // The listener's priority slot is also removed, so that key can be reused by the probe
          // in AddStateListener.
          jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonConvert.VectorRemoveElement(m_vStateListener, objListener);
          m_hListenerNotifyType.Remove(objListener);
          System.Collections.IEnumerator i = m_hListenerPriority.Keys.GetEnumerator();
          while (i.MoveNext()) {
            object iKey = i.Current;
            object objector = m_hListenerPriority[iKey];
            if ((objector != null) && (objector.Equals(objListener)))
            {
              m_hListenerPriority.Remove(iKey);
              break;
            }
          }
        }
      }
    }
  }
  #endregion

  #region AbstractCommunicationManagerからのプリンタ状態解析メソッド

  /// <summary>
  /// ヘッダー自体(3バイト目まで)を解析します。
  /// </summary>
  /// <param name="abyData">ヘッダー部分のみのデータ</param>
  public virtual void Analyze37Header(byte[] abyData)
  {
    lock (this)
    {
      // Data must hold at least three bytes and start with 0x37. Byte 1 selects the kind of
      // message.
      if (abyData.Length < 3 || abyData[0] != 0x37)
      {
        throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "abyData");
      }
      switch (abyData[1])
      {
        case (byte)'#': // ASB送信
          if (m_ReceiptState != null)
          {
            m_ReceiptState.Analyze37Header(abyData);
          }
          if (m_SlipState != null)
          {
            m_SlipState.Analyze37Header(abyData);
          }
          break;
        case (byte)'%':
          // A '%' response ends the pending clear started when the cover opened.
          m_bOfflineResponse = false;
          break;
        case (byte)'E':
          AnalizeBatteryStatus(abyData);
          break;
        case (byte)'$':
        case (byte)'N':
          break;
        default:
          break;
      }
    }
  }

  /// <summary>
  /// ASBのフラグの値を解析します。
  /// </summary>
  /// <param name="iASB">プリンタから送信されたASBフラグの値</param>
  public virtual void AnalyzeASB(int iASB)
  {
    lock (this)
    {
      m_bGotASB = true;
      int iCapAsbK = m_PrinterStateCapStruct.GetASB_Cover();
      int iCapAsbd = m_PrinterStateCapStruct.GetASB_PaperFeed();
      int iCapAsbc = m_PrinterStateCapStruct.GetASB_Mechanical();
      int iCapAsb0 = m_PrinterStateCapStruct.GetASB_Autocutter();
      int iCapAsb2 = m_PrinterStateCapStruct.GetASB_UnRecoverable();
      int iCapAsb1 = m_PrinterStateCapStruct.GetASB_Automatically();

      bool bCover = CheckASB(iASB, iCapAsbK);
      bool bPaperFeed = CheckASB(iASB, iCapAsbd);
      bool bMechanical = CheckASB(iASB, iCapAsbc);
      bool bAutocutter = CheckASB(iASB, iCapAsb0);
      bool bUnRecoverable = CheckASB(iASB, iCapAsb2);
      bool bAutoRecoverable = CheckASB(iASB, iCapAsb1);
      bool bCoverState = m_PrinterStatePropStruct.GetCoverOpen();
      int iErrorState = m_PrinterStatePropStruct.GetErrorState();

      // プロパティクラスのBoolと比較し、値が変わっていたら通知を行う
      m_PrinterStatePropStruct.SetCoverOpen(bCover);

      //カバーが開いた場合Journalに印刷データが届いていない可能性があるので捨てさせる
      if (bCover && m_PrinterStateCapStruct.GetBufferClearingFunction())
      {
        m_bOfflineResponse = true;
      }
      m_PrinterStatePropStruct.SetPaperFeed(bPaperFeed);

      int iTempErrorState = 0;

      // Priority order is unrecoverable, then cutter, then mechanical, then auto-recoverable. Only
      // the first one that matches is kept as the error state; 0 means no error.
      if (bUnRecoverable)
      {
        iTempErrorState = PrinterStateException.UNRECOVERABLE_ERROR;
      }
      else if (bAutocutter)
      {
        iTempErrorState = PrinterStateException.CUTTER_ERROR;
      }
      else if (bMechanical)
      {
        iTempErrorState = PrinterStateException.MECHANICAL_ERROR;
      }
      else if (bAutoRecoverable)
      {
        iTempErrorState = PrinterStateException.AUTORECOVERERROR;
      }

      try
      {
        m_PrinterStatePropStruct.SetErrorState(iTempErrorState);
      }
      catch (jp.co.mivolix.uposcommon.IllegalParameterException)
      {
      }

      // Cover and error notices go out only on a change, after the property struct is updated, so
      // listeners reading state see the new values.
      if (bCover != bCoverState)
      {
        NotifyCoverState(null);
      }
      if (iTempErrorState != iErrorState)
      {
        NotifyErrorState(iTempErrorState, null);
      }

      if (m_ReceiptState != null)
      {
        m_ReceiptState.AnalyzeASB(iASB);
      }
      if (m_SlipState != null)
      {
        m_SlipState.AnalyzeASB(iASB);
      }

      // The raw ASB is stored last. CheckASB calls in the Confirm methods read this field.
      m_iAsb = iASB;

      UpdatePropStruct();
    }
  }

  /// <summary>
  /// 各情報と解析したエラーフラグのANDを確認する
  /// </summary>
  /// <param name="iASB">エラーフラグ</param>
  /// <param name="iCheckBit">比較するフラグ</param>
  /// <returns>
  /// false : iCheckBitとの論理演算でiCheckBitの値にならなかった場合
  /// true : iCheckBitとの論理演算でiCheckBitの値になった場合
  /// </returns>
  protected virtual bool CheckASB(int iASB, int iCheckBit)
  {
    // A zero mask means the model has no such bit, so it never matches. Without this guard, (x &
    // 0) == 0 would return true for every ASB.
    if (iCheckBit == 0)
    {
      return false;
    }
    // Every bit in the mask must be set, not just any one of them. Example: ASB 0x08 against mask
    // 0x0C is false; ASB 0x0C is true.
    if ((iASB & iCheckBit) != iCheckBit)
    {
      return false;
    }
    return true;
  }

  /// <summary>
  /// インクランプ点灯フラグの値を解析する
  /// </summary>
  /// <param name="iInkASB">インクランプ点灯フラグの値</param>
  public void AnalyzeInkASB(int iInkASB)
  {
  }

  /// <summary>
  /// 自動復旧のエラー(自動復旧－紙押さえ)フラグの値を解析する
  /// </summary>
  /// <param name="iExtASB">自動復旧のエラー(自動復旧－紙押さえ)フラグの値</param>
  public virtual void AnalyzeExtASB(int iExtASB)
  {
    lock (this)
    {
      m_iExtAsb = iExtASB;
      int extAsbBitmap = m_PrinterStateCapStruct.GetExtASB_OfflineExecute();
      // 単体コマンド実行中是非情報
      this.m_bOfflineExecute = CheckASB(iExtASB, extAsbBitmap);

      if (m_ReceiptState != null)
      {
        // レシートステートにASB(自動復旧のエラー(自動復旧－紙押さえ))情報を渡して回収物検知センサ
        // 状態を解析する
        m_ReceiptState.AnalyzeExtASB(iExtASB);
      }
      if (m_SlipState != null)
      {
        m_SlipState.AnalyzeExtASB(iExtASB);
      }

      UpdatePropStruct();
    }
  }

  /// <summary>
  /// 復電の値を解析します。
  /// </summary>
  /// <param name="iPower">復電を受信した回数</param>
  public virtual void AnalyzePowerState(int iPower)
  {
    lock (this)
    {
      if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
      {
        if (iPower == POWER_OFF)
        {
          m_bPowerOFFResponse = true;
        }
        else
        {
          m_bPowerOFFResponse = false;
        }
      }
      if (m_PrinterStateCapStruct.GetOfflineCommandExecuteFunction() == true)
      {
        AnalyzePowerStateForOfflineCommand(iPower);
      }
      else
      {
        //オフライン情報を使用しない場合
        int i_PowerState = iPower;
        m_iLastPowerState = iPower;
        // POWER_UNDETERMINED clears the ASB-received flag but returns before any state update or
        // notification. The next check therefore reports ONLINE_WITH_NO_POWER until an ASB
        // arrives.
        if (i_PowerState == POWER_OFF || iPower == POWER_UNDETERMINED)
        {
          // Without the offline command, power-off or undetermined also cancels a pending clear
          // response.
          m_bOfflineResponse = false;
          m_bGotASB = false;
          if (iPower == POWER_UNDETERMINED)
          {
            // 電源状態が未確定ならPSを通知しない
            return;
          }
          // Resetting m_iAsb to -1 on power-off makes ConfirmOfflineIndependentStation treat the
          // printer as unreachable until a fresh ASB arrives.
          m_iAsb = -1;
        }

        if (i_PowerState == POWER_OFF || i_PowerState == POWER_OFFLINE)
        {
          // 電源機能付きのReceiptクラスは電源OFF検出時にオフラインと判定する
          // 文書上同時に発生することはあり得ないので前後関係は関係ない
          if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
          {
            // Reciptの場合攻め手認識していないときにパワーオフであった場合はオフラインチェックを行うべきなので本体設定で使い分ける
            i_PowerState = POWER_OFF_OFFLINE;
          }
        }
        else if (i_PowerState == POWER_OFF_OFFLINE && m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_ADVANCED)
        {
          i_PowerState = POWER_OFFLINE;
        }

		// 新しい電源状態を一時保存(WrapperのConfirmから強制的に状態更新するためのメソッドで使用)
		m_iTempPowerState = i_PowerState;
		// デバイスの拡張オン/オフ情報を使用しない場合はデバイスパワー状態を初期値とする
		if ( m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_NONE ){
			// Without power reporting, UNKNOWN is what gets stored and compared. m_iTempPowerState
			// still holds the mapped state so that NotifyStatusUpdate can use it.
			i_PowerState = POWER_UNKNOWN;
		}
		
        if (m_PrinterStatePropStruct.GetPowerState() != i_PowerState)
        {
          bool bFirst = false;
          if (m_PrinterStatePropStruct.GetPowerState() == POWER_UNKNOWN)
          {
            bFirst = true;
          }

          // While the buzzer is on, OFFLINE and OFF_OFFLINE are neither stored nor notified.
          // m_iLastPowerState still keeps the raw value, and SetBuzzer(false) replays it later.
          if (m_bBuzzer == false || (i_PowerState != POWER_OFFLINE && i_PowerState != POWER_OFF_OFFLINE))
          {
            // この順番が重要なのでそれぞれを解除するのはやめる
            try
            {
              // The property must be set before NotifyPowerState runs, because NotifyPowerState
              // rewrites it with the value it maps to. Reversing the order would leave the raw
              // value in place.
              m_PrinterStatePropStruct.SetPowerState(i_PowerState);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
            }

            // The first transition out of POWER_UNKNOWN is stored but not notified when it lands
            // on ONLINE or UNKNOWN. This keeps the first report after start-up silent unless the
            // printer comes up in an abnormal power state.
            if (!bFirst || (i_PowerState != POWER_ONLINE && i_PowerState != POWER_UNKNOWN))
            {
              NotifyPowerState(i_PowerState, null);
            }
          }
        }
      }
    }
  }

  // ---------------------------------------------------------
  /// <summary>
  /// 復電の値を解析します。
  /// </summary>
  /// <param name="iPower">復電を受信した回数</param>
  // ---------------------------------------------------------
  protected virtual void AnalyzePowerStateForOfflineCommand(int iPower)
  {
    //オフライン情報を使用する場合
    int iPowerState = iPower;
    m_iLastPowerState = iPower;
    if (iPowerState == POWER_OFF || iPower == POWER_UNDETERMINED)
    {
      m_bGotASB = false;
      if (iPower == POWER_UNDETERMINED)
      {
        // 電源状態が未確定ならPSを通知しない
        return;
      }
      m_iAsb = -1;
    }

    if (iPowerState == POWER_OFF || iPowerState == POWER_OFFLINE)
    {
      // 電源機能付きのReceiptクラスは電源OFF検出時にオフラインと判定する
      // 文書上同時に発生することはあり得ないので前後関係は関係ない
      if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
      {
        // Reciptの場合PSはONだが、オフラインであった場合はオフラインチェックを行うべきなので本体設定で使い分ける
        iPowerState = POWER_OFF_OFFLINE;
      }
    }
    else if (iPowerState == POWER_OFF_OFFLINE && m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_ADVANCED)
    {
      iPowerState = POWER_OFFLINE;
    }

	// 新しい電源状態を一時保存(WrapperのConfirmから強制的に状態更新するためのメソッドで使用)
	m_iTempPowerState = iPowerState;
	// デバイスの拡張オン/オフ情報を使用しない場合はデバイスパワー状態を初期値とする
	if ( m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_NONE ){
		iPowerState = POWER_UNKNOWN;
	}
		
    if (m_PrinterStatePropStruct.GetPowerState() != iPowerState)
    {
      bool bFirst = false;
      if (m_PrinterStatePropStruct.GetPowerState() == POWER_UNKNOWN)
      {
        bFirst = true;
      }

      if (m_bBuzzer == false || (iPowerState != POWER_OFFLINE && iPowerState != POWER_OFF_OFFLINE))
      {
        // For models with the offline command, OFFLINE and OFF_OFFLINE are passed on only when
        // CheckNotifyOffline agrees. That is always the case under standard reporting; otherwise
        // an error state must be present.
        if (CheckNotifyOffline() == true || (iPowerState != POWER_OFFLINE && iPowerState != POWER_OFF_OFFLINE))
        {
          // この順番が重要なのでそれぞれを解除するのはやめる
          try
          {
            m_PrinterStatePropStruct.SetPowerState(iPowerState);
          }
          catch (jp.co.mivolix.uposcommon.IllegalParameterException)
          {
          }

          if (!bFirst || (iPowerState != POWER_ONLINE && iPowerState != POWER_UNKNOWN))
          {
            NotifyPowerState(iPowerState, null);
          }
        }
      }
    }
  }

  // ---------------------------------------------------------
  /// <summary>
  /// オフライン報告を行うかのチェックを行う
  /// </summary>
  /// <returns>オフライン報告を行うならtrue</returns>
  // ---------------------------------------------------------
  protected virtual bool CheckNotifyOffline()
  {
    // Under standard reporting offline is always reported; otherwise only when an error state is
    // held.
    if (m_PrinterStateCapStruct.GetCapPowerReporting() == POWER_REPORTING_STANDARD)
    {
      return true;
    }
    int iErrorState = m_PrinterStatePropStruct.GetErrorState();
    if (iErrorState == PrinterStateException.UNRECOVERABLE_ERROR)
    {
      return true;
    }
    if (iErrorState == PrinterStateException.CUTTER_ERROR)
    {
      return true;
    }
    if (iErrorState == PrinterStateException.MECHANICAL_ERROR)
    {
      return true;
    }
    if (iErrorState == PrinterStateException.AUTORECOVERERROR)
    {
      return true;
    }
    return false;
  }
  #endregion

  #region 非管理領域に属するメソッド

  /// <summary>
  /// プロパティ値の更新作業
  /// </summary>
  protected virtual void UpdatePropStruct()
  {
    m_PrinterStatePropStruct.SetOfflineExecute(m_bOfflineExecute);
    if (m_ReceiptState != null)
    {
      m_PrinterStatePropStruct.SetRecOffline(m_ReceiptState.GetStnOffline());
      try
      {
        m_PrinterStatePropStruct.SetPaperState(PrinterStateDefine.POS_S_STATION_RECEIPT, m_ReceiptState.GetPaperState());
      }
      catch (jp.co.mivolix.uposcommon.IllegalParameterException)
      {
        //デバイス範囲外の場合は発生しない
      }
    }
    //SLIP
    if (m_SlipState != null)
    {
      m_PrinterStatePropStruct.SetSlpOffline(m_SlipState.GetStnOffline());
      try
      {
        m_PrinterStatePropStruct.SetPaperState(SLIP_STATION, m_SlipState.GetPaperState());
        // Whether a service call is running changes how the slip selection is read.
        m_PrinterStatePropStruct.SetSlipSelect(m_SlipState.GetSelect(1, m_bCalledService));
      }
      catch (jp.co.mivolix.uposcommon.IllegalParameterException)
      {
      }
    }
  }

  public virtual void UpdateState(StateEvent objEvent, int iNotifyType)
  {
    if (objEvent == null)
    {
      throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "objEvent");
    }

    // Paper-taken sensor events only update the property and are never passed on to listeners.
    if (iNotifyType == PrinterStateDefine.POS_S_PAPERTAKEN_EVENTREPORTING)
    {
      m_PrinterStatePropStruct.SetPaerTakenSensorStatus(objEvent.GetState());
      return;
    }
    NotifyEvent(objEvent, iNotifyType);

    // Only status updates trigger a refresh from the receipt state; fatal-error events are passed
    // through without one.
    if (objEvent.GetEventType() == StateEvent.PTR_PE_STATUS_UPDATE)
    {
      //StatusUpdateの場合、内部ステート値が変化する可能性があるため内部ステート変数の更新を行う。
      UpdatePropStruct();
    }
  }

  /// <summary>
  /// KPOSからReceipt,Journalオブジェクトの状態を受け取るAPIです。
  /// このAPIによってReceipt,Journalオブジェクトの状態変化があった場合は内部ステート値の更新と状態変化通知を行います
  /// 状態変化を通知する場合は状態通知の発生条件に一致しているか確認した後に外部プロセスへの状態通知を行います
  /// </summary>
  /// <param name="objEvent">状態通知イベント</param>
  public void UpdateState(StateEvent objEvent)
  {
    if (objEvent == null)
    {
      throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "objEvent");
    }

    //登録されているすべてのListenerに通知を行う
    NotifyEvent(objEvent, null);

    if (objEvent.GetEventType() == StateEvent.PTR_PE_STATUS_UPDATE)
    {
      //StatusUpdateの場合、内部ステート値が変化する可能性があるため内部ステート変数の更新を行う。
      UpdatePropStruct();
    }
  }

  /// <summary>
  ///  ファームウェア処理中であることを通知する
  /// </summary>
  public virtual void StartFirmwareProcess()
  {
    m_bFirmwareProcess = true;
  }

  /// <summary>
  ///  ファームウェア処理が終了したことを通知する
  /// </summary>
  public virtual void EndFirmwareProcess()
  {
    m_bFirmwareProcess = false;
  }

  /// <summary>
  ///  ファームウェアアップデート中であることを通知する
  /// </summary>
  public virtual void StartFirmwareUpdate()
  {
    m_bFirmwareUpdate = true;
  }

  /// <summary>
  /// ファームウェアアップデートが終了したことを通知する
  /// </summary>
  public virtual void EndFirmwareUpdate()
  {
    m_bFirmwareUpdate = false;
  }

  /// <summary>
  /// 指定した状態変更通知が必要か
  /// </summary>
  /// <param name="iState">状態種別</param>
  /// <returns>
  /// true : 必要
  /// false : 不要
  /// </returns>
  protected virtual bool IsNeedNotifyState(int iState)
  {
    if (m_hListenerNotifyType == null || m_hListenerNotifyType.Count == 0)
    {
      return false;
    }
    lock (m_hListenerNotifyType)
    {
      System.Collections.IEnumerator i=m_hListenerNotifyType.Values.GetEnumerator();
      bool bFound = false;
      int iNotifyType = 0;

      while (i.MoveNext()) {
        try
        {
          //通知対象
          iNotifyType = (int)i.Current;
        }
        catch (System.Exception)
        {
          //StateListenerクラスはSPECIAFYでは通知エラーは対処しない
        }
        // The requested type must be fully contained in at least one listener's mask. If the
        // Values cast throws, the previous iNotifyType is reused, and 0 at first.
        if ((iState & iNotifyType) == iState)
        {
          bFound = true;
          break;
        }
      }
      return bFound;
    }
  }

  /// <summary>
  /// ステート通知対象の取得を行う
  /// </summary>
  /// <param name="iPriority">リスナーの優先度</param>
  /// <param name="iNotifyType">状態種別</param>
  /// <returns>取得したリスナ</returns>
  protected virtual UpdateState GetTargetListener(int iPriority, int iNotifyType)
  {
      //通知対象の取得
      UpdateState objListener = (UpdateState)m_hListenerPriority[iPriority];
      //詳細フラグの確認
      if ((objListener != null) && (((int)m_hListenerNotifyType[objListener] & iNotifyType) == iNotifyType))
      {
          return objListener;
      }
    return null;
  }
  #endregion

  public void SetUsbSerialMode(bool bSet)
  {
  }
  #region private メソッド

  protected const int POWER_UNKNOWN = 0;
  protected const int POWER_UNDETERMINED = 1;
  protected const int POWER_ONLINE = 2001;
  protected const int POWER_OFF = 2002;
  protected const int POWER_OFFLINE = 2003;
  protected const int POWER_OFF_OFFLINE = 2004;

  protected const int POWER_REPORTING_NONE = 0;
  protected const int POWER_REPORTING_STANDARD = 1;
  protected const int POWER_REPORTING_ADVANCED = 2;

  //バッテリー駆動中のバッテリーステータス
  protected const int BATTERY_STATE_IN_USE = 1021;
  //バッテリー駆動中の通知ステータス
  protected const int POWER_BATTERY_IN_USE = 100007;

  /// <summary>
  /// バッテリーの情報を解析する
  /// </summary>
  /// <param name="abyData">解析する情報</param>
  protected virtual void AnalizeBatteryStatus(byte[] abyData)
  {
    // Battery messages need a fourth byte holding the battery level.
    if (abyData.Length < 4 || abyData[0] != 0x37)
    {
      throw new jp.co.mivolix.uposcommon.IllegalParameterException(IllegalParameterException.ERR_PARAM, "abyData");
    }

    bool bPowerSupplyNotify = false;
    bool bBatteryNotify = false;

    int iPowerSupplyStateNew = 0;
    int iBatteryStateNew = 0;

    // 情報の解析
    switch (abyData[2])
    {
      // Mode '0' means running on battery; mode '1' means mains power with a battery level in byte
      // 3. Any other value leaves both states at 0.
      case (byte)'0': // モード1
        iPowerSupplyStateNew = CommonPrinterStateDefine.POS_PM_BATTERY;
        iBatteryStateNew = BATTERY_STATE_IN_USE;
        break;

      case (byte)'1': // モード2
        iPowerSupplyStateNew = CommonPrinterStateDefine.POS_PM_POWER;
        // m_iBatteryMode is the service's SetBatteryMode value (0 unless its device XML sets one). The
        // second mapping shifts every level down one step and maps both '1' and '0' to error.
        switch (m_iBatteryMode)
        {
          case 0:
            iBatteryStateNew = ConvertBatteryStatusForBatteryMode1(abyData[3]);
            break;
          case 1:
            iBatteryStateNew = ConvertBatteryStatusForBatteryMode2(abyData[3]);
            break;

          default:
            // バッテリーステートを使用する場合にPowerSupplyとBatteryのどちらを有効にするか
            // デフォルトを0とし、値が設定されていない場合も0で処理する
            iBatteryStateNew = ConvertBatteryStatusForBatteryMode1(abyData[3]);
            break;
        }
        break;

      default:
        // 定義外は無視
        break;
    }

    // PowerSupplyステータスの取得、必要に応じて変更・通知を行う
    if (m_PrinterStatePropStruct.GetPowerSupplyState() != iPowerSupplyStateNew)
    {
      bPowerSupplyNotify = true;
    }

    // Batteryステータスの取得、必要に応じて変更・通知を行う
    if (m_PrinterStatePropStruct.GetBatteryState() != iBatteryStateNew)
    {
      bBatteryNotify = true;
    }

    // ステータス情報の更新
    try
    {
      m_PrinterStatePropStruct.SetPowerSupplyState(iPowerSupplyStateNew);
      m_PrinterStatePropStruct.SetBatteryState(iBatteryStateNew);
    }
    catch (jp.co.mivolix.uposcommon.IllegalParameterException ipe)
    {
      //デバイス範囲外になることはない
      throw ipe;
    }

    // ステータス情報の通知
    NotifyBatteryState(bPowerSupplyNotify, bBatteryNotify, null);
  }

  //---------------------------------------------------------
  /// <summary>
  /// BatteryModeでの通信結果に応じてバッテリーステータスを変換する
  /// </summary>
  /// <param name="byData">通信結果</param>
  /// <returns>コンバート済みバッテリーステータス</returns>
  // ---------------------------------------------------------
  protected virtual int ConvertBatteryStatusForBatteryMode1(byte byData)
  {
    int iConvertData = 0;

    switch (byData)
    {
      case (byte)'6':
        iConvertData = CommonPrinterStateDefine.POS_BS_OK;
        break;
      case (byte)'5':
        iConvertData = CommonPrinterStateDefine.POS_BS_FULLCHARGE;
        break;
      case (byte)'4':
        iConvertData = CommonPrinterStateDefine.POS_BS_NORMALCHARGE;
        break;
      case (byte)'3':
        iConvertData = CommonPrinterStateDefine.POS_BS_TRICKLECHARGE;
        break;
      case (byte)'2':
        iConvertData = CommonPrinterStateDefine.POS_BS_WEAK;
        break;
      case (byte)'1':
        iConvertData = CommonPrinterStateDefine.POS_BS_EMPTY;
        break;
      case (byte)'0':
        iConvertData = CommonPrinterStateDefine.POS_BS_ERROR;
        break;

      // Bytes outside '0' to '6' convert to 0.
      default:
        // EsPOS定義外ステータスは0とする
        break;
    }

    return iConvertData;
  }

  /// <summary>
  /// BatteryModeでの通信結果に応じてバッテリーステータスを変換する
  /// </summary>
  /// <param name="byData">通信結果</param>
  /// <returns>コンバート済みバッテリーステータス</returns>
  protected virtual int ConvertBatteryStatusForBatteryMode2(byte byData)
  {
    int iConvertData = 0;

    switch (byData)
    {
      case (byte)'6':
        iConvertData = CommonPrinterStateDefine.POS_BS_OK;
        break;
      case (byte)'5':
        iConvertData = CommonPrinterStateDefine.POS_BS_NORMALCHARGE;
        break;
      case (byte)'4':
        iConvertData = CommonPrinterStateDefine.POS_BS_TRICKLECHARGE;
        break;
      case (byte)'3':
        iConvertData = CommonPrinterStateDefine.POS_BS_WEAK;
        break;
      case (byte)'2':
        iConvertData = CommonPrinterStateDefine.POS_BS_EMPTY;
        break;
      case (byte)'1':
        iConvertData = CommonPrinterStateDefine.POS_BS_ERROR;
        break;
      case (byte)'0':
        iConvertData = CommonPrinterStateDefine.POS_BS_ERROR;
        break;

      default:
        // EsPOS定義外ステータスは0とする
        break;
    }

    return iConvertData;
  }

  //------------------------------
  /// <summary>
  /// 電源状態に変更があった場合に外部プロセスへの通知を行う
  /// </summary>
  /// <param name="bPowerSupply">電源供給部に状態に変更があるか</param>
  /// <param name="bBattery">電池の状態に変更があるか</param>
  /// <param name="objListener">通知対象の登録Listener(全Listener対象の場合はnullを指定)</param>
  protected virtual void NotifyBatteryState(bool bPowerSupply, bool bBattery, UpdateState objListener)
  {
    // 通知設定が無ければ通知なしで終了
    if (IsNeedNotifyState(CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING) == true)
    {
      // 現在のステータスを取得しておく
      int iPowerSupplyState = m_PrinterStatePropStruct.GetPowerSupplyState();
      int iBatteryState = m_PrinterStatePropStruct.GetBatteryState();

      if (bPowerSupply == true)
      {
        // PowerSupplyステータスに変更があった場合
        switch (iPowerSupplyState)
        {
          case CommonPrinterStateDefine.POS_PM_BATTERY:
            NotifyState(StateEvent.ALTANO_SUPPLY_BATTERY, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            break;
          case CommonPrinterStateDefine.POS_PM_POWER:
            NotifyState(StateEvent.ALTANO_SUPPLY_POWER, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            break;
        }
      }

      if (bBattery == true)
      {
        // Batteryステータスに変更があった場合
        switch (iBatteryState)
        {
          // Charge levels are notified only on mains power, and the in-use state only on battery
          // power. NOBATTERY is notified in either case.
          case CommonPrinterStateDefine.POS_BS_OK:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_OK, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;

          case CommonPrinterStateDefine.POS_BS_FULLCHARGE:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_FULL_CHARGE, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;
          case CommonPrinterStateDefine.POS_BS_NORMALCHARGE:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_NORMAL_CHARGE, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;
          case CommonPrinterStateDefine.POS_BS_TRICKLECHARGE:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_TRICKLE_CHARGE, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;
          case CommonPrinterStateDefine.POS_BS_EMPTY:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_EMPTY, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;
          case CommonPrinterStateDefine.POS_BS_WEAK:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_WEAK, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;
          case CommonPrinterStateDefine.POS_BS_NOBATTERY:
            NotifyState(StateEvent.ALTANO_BATTERY_NOBATTERY, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            break;
          case CommonPrinterStateDefine.POS_BS_ERROR:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_POWER)
            {
              NotifyState(StateEvent.ALTANO_BATTERY_ERROR, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;
          case BATTERY_STATE_IN_USE:
            if (iPowerSupplyState == CommonPrinterStateDefine.POS_PM_BATTERY)
            {
              // POWER_BATTERY_IN_USE is a local code, not a StateEvent constant.
              NotifyState(POWER_BATTERY_IN_USE, objListener, CommonPrinterStateDefine.POS_S_BATTERY_EVENTREPORTING);
            }
            break;

          default:
            break;
        }
      }
    }
  }
  #endregion


  #region インターフェースJposStatePrinter メソッド

  /// <summary>
  /// プリンタを現在印刷中かを取得
  /// </summary>
  /// <returns>
  /// true : 印刷中
  /// false : 待機中
  /// </returns>
  public virtual bool IsPrinting()
  {
    lock (this)
    {
      return m_bPrinting;
    }
  }

  /// <summary>
  /// プリンタを印刷中かの状態を変更する
  /// </summary>
  /// <param name="bPrinting">
  /// true : 印刷中
  /// false : 待機中</param>
  public virtual void SetPrinting(bool bPrinting)
  {
    lock (this)
    {
      m_bPrinting = bPrinting;
    }
  }
  #endregion 
  /// <summary>
  /// PrinterStateオブジェクトの更新を行います
  /// </summary>
  /// <param name="objEntry">UPOSEntryオブジェクト</param>
  public virtual void SetPrinterStateObjectByUposEntry(jp.co.mivolix.uposcommon.util.UPOSEntry objEntry)
  {
      return;
  }
}

}
