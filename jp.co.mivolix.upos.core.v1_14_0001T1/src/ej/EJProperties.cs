// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0001 copy (jp.co.mivolix.upos.core.v1_12_0001/src/ej/EJProperties.cs).
using System.IO;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.ej.state;
using jp.co.mivolix.uposcommon;
using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.ej
{
    /// <summary>
    /// <para>UPOS共通ジャーナルプリンタサービスオブジェクト クラス</para>
    /// <para>管理プロパティ定義クラス</para>
    /// </summary>
    public class EJProperties : CommonProperties
    {
        #region メンバ変数

        /// <summary>
        /// 非同期モード ( 能力 )
        /// </summary>
        protected bool m_bAsyncMode;

        /// <summary>
        /// 任意の位置にマーカーを挿入機能 ( 能力 )
        /// </summary>
        protected bool m_bCapAddMarker;

        /// <summary>
        /// 消去可能な記憶媒体 ( 能力 )
        /// </summary>
        protected bool m_bCapErasableMedium;

        /// <summary>
        /// 記憶容量を初期化機能 ( 能力 )
        /// </summary>
        protected bool m_bCapInitializeMedium;

        /// <summary>
        /// 記憶媒体の使用制限を調べる機能 ( 能力 )
        /// </summary>
        protected bool m_bCapMediumIsAvailable;

        /// <summary>
        /// ジャーナル印刷機能 ( 能力 )
        /// </summary>
        protected bool m_bCapPrintContent;

        /// <summary>
        /// 範囲を指定してジャーナル印刷機能 ( 能力 )
        /// </summary>
        protected bool m_bCapPrintContentFile;

        /// <summary>
        /// 記憶媒体から使用可能な空き容量を調べる機能 ( 能力 )
        /// </summary>
        protected bool m_bCapRetrieveMedmFreeSpace;

        /// <summary>
        /// 記憶媒体の容量を調べる機能 ( 能力 )
        /// </summary>
        protected bool m_bCapRetrieveMedmSize;

        /// <summary>
        /// 現在マーカ取得のサポート ( 能力 )
        /// </summary>
        protected bool m_bCapRetrieveCurrentMarker;

        /// <summary>
        /// マーカー取得のサポート ( 能力 )
        /// </summary>
        protected bool m_bCapRetrieveMarker;

        /// <summary>
        /// 指定した日付と時間のマーカー取得のサポート ( 能力 )
        /// </summary>
        protected bool m_bCapRetrieveMarkerByDateTime;

        /// <summary>
        /// マーカーの日付と時間の取得のサポート ( 能力 )
        /// </summary>
        protected bool m_bCapRetrieveMarkersDateTime;

        /// <summary>
        /// ステーション ( 能力 )
        /// </summary>
        protected int m_bCapStation;

        /// <summary>
        /// 記憶媒体にジャーナルのデータを保存する機能 ( 能力 )
        /// </summary>
        protected bool m_bCapStorageEnabled;

        /// <summary>
        /// 印刷中断機能 ( 能力 )
        /// </summary>
        protected bool m_bCapSuspendPrintContent;

        /// <summary>
        /// 記憶媒体のジャーナルを検索中に中断する機能 ( 能力 )
        /// </summary>
        protected bool m_bCapSuspendQueryContent;

        /// <summary>
        /// 透かしの印刷機能 ( 能力 )
        /// </summary>
        protected bool m_bCapWaterMark;

        /// <summary>
        /// BusyStatus 特性がアイドル状態の場合に使用される
        /// </summary>
        protected bool m_bFlagWhenIdle;

        /// <summary>
        /// 記憶媒体のID
        /// </summary>
        protected string m_strMediumID;

        /// <summary>
        /// 記憶媒体の使用制限
        /// </summary>
        protected bool m_bMediumIsAvailable;

        /// <summary>
        /// 記憶媒体にあるファイルの容量
        /// </summary>
        protected decimal m_dMediumSize;

        /// <summary>
        /// 記録ステーション
        /// </summary>
        protected int m_iStation;

        /// <summary>
        /// 透かしの印刷機能
        /// </summary>
        protected bool m_bWaterMark;

        /// <summary>
        /// プリンタの状態確認を行なうクラス
        /// </summary>
        protected EJState m_EJState;

        /// <summary>
        /// サービス本体
        /// </summary>
        protected CommonEJService m_ServiceObject;

        /// <summary>
        /// 記憶媒体に関する情報
        /// </summary>
        protected DriveInfo m_objDrive;

        /// <summary>
        /// 記憶媒体へのファイルを出力中断しているかを管理
        /// </summary>
        protected bool m_bSuspended;

        /// <summary>
        /// コマンドを管理するキュー
        /// </summary>
        protected CommandQueue m_CommandQueue;

        /// <summary>
        /// 状態
        /// </summary>
        protected int m_iState;

        /// <summary>
        /// プリンタの静的情報を管理するクラス
        /// </summary>
        protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_CommonProperties;

        #endregion

        #region コンストラクタ・デストラクタ

        /// <summary>
        /// <para>ジャーナルプリンタ管理プロパティ クラス</para>
        /// <para>コンストラクタ</para>
        /// </summary>
        /// <param name="driveInfo">記憶媒体に関する情報</param>
        /// <param name="service">本サービスオブジェクトクラス</param>
        /// <param name="properties">静的情報</param>
        public EJProperties(DriveInfo driveInfo, CommonEJService service, Microsoft.PointOfService.BasicServiceObjects.CommonProperties properties)
        {
            m_ServiceObject = service;
            m_EJState = new EJState(m_ServiceObject, this);
            m_objDrive = driveInfo;
            m_CommonProperties = properties;
        }

        #endregion

        #region State関連

        /// <summary>
        /// <para>プリンタ状態の管理オブジェクトを登録する</para>
        /// </summary>
        /// <param name="commandQueue">コマンド管理するキュー</param>
        public void SetCommandQueue(CommandQueue commandQueue)
        {
            m_CommandQueue = commandQueue;
            // The queue is handed to the state object as well, so both always refer to the same
            // queue.
            m_EJState.SetCommandQueue(commandQueue);
        }

        /// <summary>
        /// <para>プリンターロックを管理するオブジェクトを登録する</para>
        /// </summary>
        /// <param name="printerlock">プリンターロックを管理するクラス</param>
        public void SetPrinterLockObject(PrinterLock printerlock)
        {
            m_EJState.SetPrinterLock(printerlock);
        }

        /// <summary>
        /// <para>CapPowerReporting を設定</para>
        /// </summary>
        /// <param name="iCapPowerReporting">CommonProperties.CapPowerReporting に設定する値</param>
        public void SetCapPowerReporting(int iCapPowerReporting)
        {
            m_CommonProperties.CapPowerReporting = (PowerReporting)iCapPowerReporting;
        }

        /// <summary>
        /// <para>CommonProperties.CapPowerReporting を取得</para>
        /// </summary>
        /// <returns>CommonProperties.CapPowerReporting</returns>
        public int GetCapPowerReporting()
        {
            return (int)m_CommonProperties.CapPowerReporting;
        }

        /// <summary>
        /// <para> EJプロパティの State プロパティを取得する</para>
        /// </summary>
        /// <returns>変更した State</returns>
        public override int GetState()
        {
            // Error takes priority over idle; a state that is neither keeps the last stored value
            // if that was error, and otherwise becomes busy.
            bool bIdle = m_EJState.GetIsIdle();
            bool bError = m_EJState.GetIsError();

            if (bError)
            {
                m_iState = UPOSConstants.POS_S_ERROR;
            }
            else if (bIdle)
            {
                m_iState = UPOSConstants.POS_S_IDLE;
            }
            else if (bIdle == false && m_iState != UPOSConstants.POS_S_ERROR)
            {
                // Busy Statusのみ
                m_iState = UPOSConstants.POS_S_BUSY;
            }
            // The result is also written through to the base property, so both readings match.
            base.SetState(m_iState);

            return m_iState;
        }

        /// <summary>
        /// <para>EJプロパティのStateプロパティを設定する</para>
        /// </summary>
        /// <param name="iState">変更する State</param>
        public override void SetState(int iState)
        {
            base.SetState(iState);
            // The local copy is updated too, because GetState compares against it when choosing
            // busy.
            m_iState = iState;
        }

        /// <summary>
        /// <para>EJプロパティの DeviceEnabled プロパティを設定する</para>
        /// </summary>
        /// <param name="bDeviceEnabled">true:デバイスの排他を占有する場合、false:開放する場合</param>
        public override void SetDeviceEnabled(bool bDeviceEnabled)
        {
            base.SetDeviceEnabled(bDeviceEnabled);
            // Disabling the device also turns journal storage off, so data that was asked to be
            // written to the medium stops.
            if (bDeviceEnabled == false)
            {
                // 記憶媒体へ追加要求されたデータを出力中断する
                SetStorageEnabled(false);
            }
        }

        /// <summary>
        /// <para>プリンタの状態クラスを取得する</para>
        /// </summary>
        /// <returns>プリンタクラス</returns>
        public EJState GetStateStruct()
        {
            return this.m_EJState;
        }

        #endregion

        #region  イベント通知関連

        /// <summary>
        /// プロパティの初期化
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            m_bAsyncMode = false;
            m_bCapAddMarker = false;
            m_bCapErasableMedium = false;
            m_bCapInitializeMedium = false;
            m_bCapMediumIsAvailable = false;
            m_bCapPrintContent = false;
            m_bCapPrintContentFile = false;
            m_bCapRetrieveCurrentMarker = false;
            m_bCapRetrieveMarker = false;
            m_bCapRetrieveMarkerByDateTime = false;
            m_bCapRetrieveMarkersDateTime = false;
            // Station and capability station go back to the receipt station, not zero.
            m_bCapStation = JrnConstants.JRN_CAP_STATION_RECEIPT;
            m_bCapStorageEnabled = false;
            m_bCapSuspendPrintContent = false;
            m_bCapSuspendQueryContent = false;
            m_bCapWaterMark = false;
            m_bFlagWhenIdle = false;
            m_strMediumID = "";
            // The medium is treated as available by default after a reset.
            m_bMediumIsAvailable = true;
            m_dMediumSize = 0;
            m_iStation = JrnConstants.JRN_CAP_STATION_RECEIPT;
            m_bWaterMark = false;

            // The state object is reset last, after all the property values have been restored.
            m_EJState.Reset();
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )AsyncMode を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:非同期モードでメソッドを実行, false:非同期モードのサポートの有無</param>
        public void SetAsyncMode(bool bvalue)
        {
            m_bAsyncMode = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )AsyncMode を取得する</para>
        /// </summary>
        /// <returns> プロパティ ( 能力 )AsyncMode </returns>
        public bool GetAsyncMode()
        {
            return m_bAsyncMode;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapAddMarker を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶媒体に任意の位置にマーカーを挿入可能のサポート, false:記憶媒体に任意の位置にマーカーを挿入不可能のサポート</param>
        public void SetCapAddMarker(bool bvalue)
        {
            m_bCapAddMarker = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapAddMarker を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapAddMarker </returns>
        public bool GetCapAddMarker()
        {
            return m_bCapAddMarker;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapErasableMedium を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:消去可能な記憶媒体の使用可, false:消去可能な記憶媒体の使用不可</param>
        public void SetCapErasableMedium(bool bvalue)
        {
            m_bCapErasableMedium = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapErasableMedium を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapErasableMedium</returns>
        public bool GetCapErasableMedium()
        {
            return m_bCapErasableMedium;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapInitializeMedium を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶容量を初期化機能の有, false:記憶容量を初期化機能の無</param>
        public void SetCapInitializeMedium(bool bvalue)
        {
            m_bCapInitializeMedium = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapInitializeMedium を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapInitializeMedium</returns>
        public bool GetCapInitializeMedium()
        {
            return m_bCapInitializeMedium;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapMediumIsAvailable を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶媒体の使用制限を調べる機能の有, false:記憶媒体の使用制限を調べる機能の無</param>
        public void SetCapMediumIsAvailable(bool bvalue)
        {
            m_bCapMediumIsAvailable = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapMediumIsAvailable を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapMediumIsAvailable</returns>
        public bool GetCapMediumIsAvailable()
        {
            return m_bCapMediumIsAvailable;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapPrintContent を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:ジャーナル印刷機能の有, false:ジャーナル印刷機能の無</param>
        public void SetCapPrintContent(bool bvalue)
        {
            m_bCapPrintContent = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapPrintContent を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapPrintContent</returns>
        public bool GetCapPrintContent()
        {
            return m_bCapPrintContent;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapPrintContentFile を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:範囲を指定してジャーナル印刷機能の有, false:範囲を指定してジャーナル印刷機能の無</param>
        public void SetCapPrintContentFile(bool bvalue)
        {
            m_bCapPrintContentFile = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapPrintContentFile を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapPrintContentFile</returns>
        public bool GetCapPrintContentFile()
        {
            return m_bCapPrintContentFile;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveCurrentMarker を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:現在マーカ取得のサポート, false:現在マーカ取得の無サポート</param>
        public void SetCapRetrieveCurrentMarker(bool bvalue)
        {
            m_bCapRetrieveCurrentMarker = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveCurrentMarker を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapRetrieveCurrentMarker</returns>
        public bool GetCapRetrieveCurrentMarker()
        {
            return m_bCapRetrieveCurrentMarker;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveMarker を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:マーカー取得のサポート, false:マーカー取得の無サポート</param>
        public void SetCapRetrieveMarker(bool bvalue)
        {
            m_bCapRetrieveMarker = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveMarker を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapRetrieveMarker</returns>
        public bool GetCapRetrieveMarker()
        {
            return m_bCapRetrieveMarker;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveMarkerByDateTime を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:指定した日付と時間のマーカー取得のサポート,  false:指定した日付と時間のマーカー取得の無サポート</param>
        public void SetCapRetrieveMarkerByDateTime(bool bvalue)
        {
            m_bCapRetrieveMarkerByDateTime = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveMarkerByDateTime を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapRetrieveMarkerByDateTime</returns>
        public bool GetCapRetrieveMarkerByDateTime()
        {
            return m_bCapRetrieveMarkerByDateTime;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveMarkerDateTime を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:マーカーの日付と時間の取得のサポート, false:マーカーの日付と時間の取得の無サポート</param>
        public void SetCapRetrieveMarkerDateTime(bool bvalue)
        {
            m_bCapRetrieveMarkersDateTime = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapRetrieveMarkerDateTime を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapRetrieveMarkerDateTime</returns>
        public bool GetCapRetrieveMarkerDateTime()
        {
            return m_bCapRetrieveMarkersDateTime;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapStation を設定する</para>
        /// </summary>
        /// <param name="station">印字ステーション</param>
        public void SetCapStation(int station)
        {
            // The field has a bool-style name but holds an int station value.
            m_bCapStation = station;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapStation を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapStation</returns>
        public int GetCapStation()
        {
            return m_bCapStation;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapStorageEnabled を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶媒体にジャーナルのデータを保存機能の有, false:記憶媒体にジャーナルのデータを保存機能の無</param>
        public void SetCapStorageEnabled(bool bvalue)
        {
            m_bCapStorageEnabled = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapStorageEnabled を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapStorageEnabled</returns>
        public bool GetCapStorageEnabled()
        {
            return m_bCapStorageEnabled;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapSuspendPrintContent を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:印刷中断機能の有, false:印刷中断機能の無</param>
        public void SetCapSuspendPrintContent(bool bvalue)
        {
            m_bCapSuspendPrintContent = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapSuspendPrintContent を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapSuspendPrintContent</returns>
        public bool GetCapSuspendPrintContent()
        {
            return m_bCapSuspendPrintContent;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapSuspendQueryContent を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶媒体のジャーナルを検索中に中断する機能 の有, false:記憶媒体のジャーナルを検索中に中断する機能 の無</param>
        public void SetCapSuspendQueryContent(bool bvalue)
        {
            m_bCapSuspendQueryContent = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapSuspendQueryContent を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapSuspendQueryContent</returns>
        public bool GetCapSuspendQueryContent()
        {
            return m_bCapSuspendQueryContent;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapWaterMark を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:透かしの印刷機能の有, false:透かしの印刷機能の無</param>
        public void SetCapWaterMark(bool bvalue)
        {
            m_bCapWaterMark = bvalue;
        }

        /// <summary>
        /// <para>プロパティ ( 能力 )CapWaterMark を取得する</para>
        /// </summary>
        /// <returns>プロパティ ( 能力 )CapWaterMark</returns>
        public bool GetCapWaterMark()
        {
            return m_bCapWaterMark;
        }

        /// <summary>
        /// <para>プロパティ FlagWhenIdle を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:アイドル状態のカバーオープンモニタ機能の有, false:アイドル状態のカバーオープンモニタ機能の無 </param>
        public void SetFlagWhenIdle(bool bvalue)
        {
            m_bFlagWhenIdle = bvalue;
        }

        /// <summary>
        /// <para>プロパティ FlagWhenIdle を取得する</para>
        /// </summary>
        /// <returns>true:有効, false:無効</returns>
        public bool GetFlagWhenIdle()
        {
            return m_bFlagWhenIdle;
        }

        /// <summary>
        /// <para>プロパティ MediumFreeSpace を取得する</para>
        /// </summary>
        /// <returns>記憶媒体から使用可能な空き容量</returns>
        public decimal GetMediumFreeSpace()
        {
            try
            {
                // Any failure to read the drive, not only a missing drive, is reported as 0 bytes
                // free.
                return m_objDrive.AvailableFreeSpace;
            }
            catch (DriveNotFoundException)
            {
                return 0;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// <para>プロパティ MediumID を取得する</para>
        /// </summary>
        /// <returns>記憶媒体のID</returns>
        public string GetMediumID()
        {
            try
            {
                // Only DriveNotFoundException is caught here; other drive errors reach the caller.
                return m_objDrive.VolumeLabel;
            }
            catch (DriveNotFoundException)
            {
                return "";
            }
        }

        /// <summary>
        /// <para>プロパティ MediumIsAvailable を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶媒体の使用を許可する, false:記憶媒体の使用を許可しない</param>
        public void SetMediumIsAvailable(bool bvalue)
        {
            m_bMediumIsAvailable = bvalue;
        }

        /// <summary>
        /// <para>プロパティ MediumIsAvailable を取得する</para>
        /// </summary>
        /// <returns>true:記憶媒体の使用を許可, false:記憶媒体の使用を許可しない</returns>
        public bool GetMediumIsAvailable()
        {
            return m_bMediumIsAvailable;
        }

        /// <summary>
        /// <para>プロパティ MediumSize を取得する</para>
        /// </summary>
        /// <returns>記憶媒体にあるファイルの容量</returns>
        public decimal GetMediumSize()
        {
            try
            {
                // Returns the total size of the drive, not the size of the journal files; only a
                // missing drive gives 0.
                return m_objDrive.TotalSize;
            }
            catch (DriveNotFoundException)
            {
                return 0;
            }
        }

        /// <summary>
        /// <para>記憶媒体に出力する記録ステーション を設定する</para>
        /// <para>※CapStation が true の場合のみ</para>
        /// </summary>
        /// <param name="ivalue">記憶媒体に出力する記録ステーション</param>
        public void SetStation(int ivalue)
        {
            m_iStation = ivalue;
        }

        /// <summary>
        /// <para>記憶媒体に出力する記録ステーション を取得する</para>
        /// <para>※CapStation が true の場合のみ</para>
        /// </summary>
        /// <returns>記憶媒体に出力する記録ステーション</returns>
        public int GetStation()
        {
            return m_iStation;
        }

        /// <summary>
        /// <para>StorageEnabled を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:記憶媒体へのファイル書き込みを行う, false:記憶媒体へのファイル書き込みを行わない</param>
        public void SetStorageEnabled(bool bvalue)
        {
            // StorageEnabled lives in EJState, not in this class, so it is not among the values
            // Reset sets here.
            m_EJState.SetIsStorageEnabled(bvalue);
        }

        /// <summary>
        /// <para>StorageEnabled を取得する</para>
        /// </summary>
        /// <returns>true:記憶媒体へのファイル書き込みを行う, false:記憶媒体へのファイル書き込みを行わない</returns>
        public bool GetStorageEnabled()
        {
            return m_EJState.GetIsStorageEnabled();
        }

        /// <summary>
        /// <para>Suspended を取得する</para>
        /// </summary>
        /// <returns>メソッドによって印刷等を中断しているかを取得する</returns>
        public bool GetSuspended()
        {
            return m_bSuspended;
        }

        /// <summary>
        /// <para>ジャーナル印刷を中止、中止を解除する場合に true</para>
        /// </summary>
        /// <param name="value"> メソッドによって印刷等を中断しているかを表す値</param>
        public void SetSuspended(bool value)
        {
            m_bSuspended = value;
        }

        /// <summary>
        /// <para>WaterMark を設定する</para>
        /// </summary>
        /// <param name="bvalue">true:透かしの印刷機能の有, false:透かしの印刷機能の無</param>
        public void SetWaterMark(bool bvalue)
        {
            m_bWaterMark = bvalue;
        }

        /// <summary>
        /// <para>WaterMark を取得する</para>
        /// </summary>
        /// <returns>true:透かしの印刷機能の有, false:透かしの印刷機能の無</returns>
        public bool GetWaterMark()
        {
            return m_bWaterMark;
        }

        #endregion
    }
}
