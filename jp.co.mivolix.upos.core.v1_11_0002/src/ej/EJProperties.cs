/*
 * Holds the electronic journal's device properties for the service. Capability and setting flags
 * are kept in fields, while the medium's ID and sizes are read live from the DriveInfo given at
 * construction. Storage enabled and the idle and error status live in an EJState object that the
 * constructor creates with this instance. SetCommandQueue and SetPrinterLockObject then pass the
 * shared command queue and printer lock on to that EJState. GetState derives the UPOS state from
 * EJState's flags and copies it into the base class, whereas SetState stores a given value in both
 * places. Reset restores the field defaults and then resets EJState.
 */
using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_11_0002.ej.cmd;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using PrinterConst = jp.co.mivolix.upos.UPOSConst;


namespace jp.co.mivolix.upos.core.v1_11_0002.ej
{
    /// <summary>
    /// デバイスプロパティ管理クラス
    /// </summary>
    public class EJProperties : CommonProperties
    {
        /// <summary>
        /// 非同期モードフラグ
        /// </summary>
        protected bool m_bAsyncMode;

        /// <summary>
        /// マーカ追加可能
        /// </summary>
        protected bool m_bCapAddMarker;

        /// <summary>
        /// 消去可能媒体の有無
        /// </summary>
        protected bool m_bCapErasableMedium;

        /// <summary>
        /// 初期化媒体の有無
        /// </summary>
        protected bool m_bCapInitializeMedium;

        /// <summary>
        /// The capability flags from m_bCapAddMarker through m_bCapWaterMark are only stored and
        /// returned by their accessors. Reset sets every one of them false except m_bCapStation.
        /// </summary>
        protected bool m_bCapMediumIsAvailable;
        protected bool m_bCapPrintContent;
        protected bool m_bCapPrintContentFile;
        protected bool m_bCapRetrieveCurrentMarker;
        protected bool m_bCapRetrieveMarker;
        protected bool m_bCapRetrieveMarkerByDateTime;
        protected bool m_bCapRetrieveMarkersDateTime;
        /// <summary>
        /// m_bCapStation holds an int, not a flag. SetCapStation and GetCapStation pass it through
        /// unchanged, and Reset sets it to 1.
        /// </summary>
        protected int m_bCapStation;
        protected bool m_bCapStorageEnabled;
        protected bool m_bCapSuspendPrintContent;
        protected bool m_bCapSuspendQueryContent;
        protected bool m_bCapWaterMark;
        protected bool m_bFlagWhenIdle;
        protected string m_strMediumID;
        /// <summary>
        /// Set and returned directly. Reset makes it true, unlike every other bool it resets, so
        /// after a reset the medium is reported as available until SetMediumIsAvailable(false) is
        /// called.
        /// </summary>
        protected bool m_bMediumIsAvailable;
        protected decimal m_dMediumSize;
        protected int m_iStation;
        protected bool m_bWaterMark;
        /// <summary>
        /// Holds the storage-enabled, idle and error flags. GetState, SetStorageEnabled,
        /// GetStorageEnabled and SetDeviceEnabled(false) all read or write through it rather than
        /// through fields of this class.
        /// </summary>
        protected jp.co.mivolix.upos.core.v1_11_0002.ej.state.EJState m_EJState;
        protected CommonEJService m_ServiceObject;
        /// <summary>
        /// The journal medium's drive. GetMediumFreeSpace, GetMediumID and GetMediumSize query it
        /// on every call, so their results follow the drive's current state rather than a cached
        /// value.
        /// </summary>
        protected System.IO.DriveInfo m_objDrive;

        /// <summary>
        /// サスペンドフラグ
        /// </summary>
        protected bool m_bSuspended;

        /// <summary>
        /// ステータスコマンド発行キュー
        /// </summary>
        protected jp.co.mivolix.upos.core.v1_11_0002.ej.cmd.CommandQueue m_CommandQueue;

        /// <summary>
        /// ステータス
        /// </summary>
        protected int m_iState;

        /// <summary>
        /// 基盤デバイスプロパティオブジェクト
        /// こいつを使用しての値のやり取りはできるだけ行わないようにしてください
        /// </summary>
        protected Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_CommonProperties;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="driveInfo">媒体のドライブ情報</param>
        /// <param name="service">デバイスサービスオブジェクト</param>
        /// <param name="properties">基盤のデバイスプロパティデータを保持しているオブジェクト</param>
        public EJProperties(DriveInfo driveInfo, CommonEJService service, Microsoft.PointOfService.BasicServiceObjects.CommonProperties properties)
        {
            //Service Objectの設定
            m_ServiceObject = service;

            //各プロパティ群の初期化
            m_EJState = new jp.co.mivolix.upos.core.v1_11_0002.ej.state.EJState(m_ServiceObject, this);

            // The drive and the base properties object are stored after EJState has been created,
            // so EJState receives this instance while both are still unset.
            m_objDrive = driveInfo;

            //各種プロパティの初期化が終了した
            m_CommonProperties = properties;
        }

        /// <summary>
        /// コマンドキューの取得
        /// </summary>
        /// <param name="commandQueue">コマンドキューオブジェクト</param>
        public void SetCommandQueue(jp.co.mivolix.upos.core.v1_11_0002.ej.cmd.CommandQueue commandQueue)
        {
            // The queue is kept here and also handed to EJState, so both refer to the same queue
            // instance.
            m_CommandQueue = commandQueue;
            m_EJState.SetCommandQueue(commandQueue);
        }

        ///<summary>
        ///プリンタロックオブジェクトの設定
        ///</summary>
        ///<param name="printerlock">プリンタロックオブジェクト</param>
        public void SetPrinterLockObject(jp.co.mivolix.upos.core.v1_11_0002.ej.cmd.PrinterLock printerlock)
        {
            // The printer lock is not stored in this class; only EJState keeps it.
            m_EJState.SetPrinterLock(printerlock);
        }

        /// <summary>
        /// CapPowerReporting設定処理
        /// </summary>
        /// <param name="iCapPowerReporting">CapPowerReporting</param>
        public void SetCapPowerReporting(int iCapPowerReporting)
        {
            // The int is cast straight to the PowerReporting enum and written to the base
            // properties object, so no range check happens here. m_CommonProperties must have been
            // supplied to the constructor.
            m_CommonProperties.CapPowerReporting = (Microsoft.PointOfService.PowerReporting)iCapPowerReporting;
        }

        /// <summary>
        /// CapPowerReporting取得処理
        /// </summary>
        /// <returns>CapPowerReporting</returns>
        public int GetCapPowerReporting()
        {
            // Reads back through the same base properties object, so a value written there by
            // other code is returned as well.
            return (int)m_CommonProperties.CapPowerReporting;
        }

        /// <summary>
        /// 状態取得処理
        /// </summary>
        /// <returns>状態</returns>
        public override int GetState()
        {
            // The state is recomputed from EJState on every call rather than only returned from
            // m_iState.
            bool bIsIdle;
            bool bIsError;
            bIsIdle = m_EJState.GetIsIdle();
            bIsError = m_EJState.GetIsError();
            // Error outranks idle: if EJState reports both flags, the result is UPOS_S_ERROR.
            if (bIsError)
            {
                m_iState = PrinterConst.UPOS_S_ERROR;
            }
            else if (bIsIdle)
            {
                // Idle without error gives UPOS_S_IDLE, which also clears an earlier stored
                // UPOS_S_ERROR.
                m_iState = PrinterConst.UPOS_S_IDLE;
            }
            else if (!bIsIdle && (m_iState != PrinterConst.UPOS_S_ERROR))
            {
                // Reached only when EJState reports neither error nor idle. A stored UPOS_S_ERROR
                // is kept instead of becoming BUSY. For example, after SetState(UPOS_S_ERROR) with
                // EJState busy and error-free, GetState keeps returning UPOS_S_ERROR until EJState
                // reports idle or SetState stores another value.
                m_iState = PrinterConst.UPOS_S_BUSY;
            }
            //サービスの持っているStateを設定する
            base.SetState(m_iState);
            // The base.SetState call just above invokes the base implementation directly, not this
            // class's override, so the derived state is mirrored into the base without recursing
            // back here.
            return this.m_iState;
        }

        /// <summary>
        /// 状態設定処理
        /// </summary>
        /// <param name="iState">状態</param>
        public override void SetState(int iState)
        {
            //共通クラスにも保存しておく
            base.SetState(iState);
            // The value is stored without consulting EJState. The next GetState may replace it
            // with IDLE, BUSY or ERROR from EJState's flags, or keep it if it is UPOS_S_ERROR and
            // EJState is busy.
            this.m_iState = iState;
        }

        /// <summary>
        /// デバイスイネーブルフラグ設定処理
        /// </summary>
        /// <param name="bDeviceEnabled">デバイスイネーブルフラグ</param>
        /// <remarks>e-Journalに対するデバイスイネーブルの状態をバインドする</remarks>
        public override void SetDeviceEnabled(bool bDeviceEnabled)
        {
            //基盤をセットする
            base.SetDeviceEnabled(bDeviceEnabled);
            //EJの場合は基盤が動作してもStatusStorageEnableがfalseならデバイスを動作不可能としなければならない
            if (false == bDeviceEnabled)
            {
                // Disabling forces storage enabled off in EJState. Enabling leaves it as it was,
                // so storage has to be turned on separately after the device is enabled again.
                SetStorageEnabled(false);
            }
        }

        /// <summary>
        /// Get State structure
        /// </summary>
        /// <returns>State structure</returns>
        public jp.co.mivolix.upos.core.v1_11_0002.ej.state.EJState GetStateStruct()
        {
            // Returns the same EJState instance this class reads from, so a caller changing it
            // changes what GetState and GetStorageEnabled report.
            return m_EJState;
        }



        /// <summary>
        /// デバイスプロパティを初期状態にリセットする
        /// </summary>
        public override void Reset()
        {
            // Order matters: the base class resets first, then this class's fields, and EJState
            // last.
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
            // The capability station and the current station (m_iStation) both default to 1.
            m_bCapStation = 1;
            m_bCapStorageEnabled = false;
            m_bCapSuspendPrintContent = false;
            m_bCapSuspendQueryContent = false;
            m_bCapWaterMark = false;
            m_bFlagWhenIdle = false;
            m_strMediumID = "";
            m_bMediumIsAvailable = true;
            m_dMediumSize = 0;
            m_iStation = 1;
            m_bWaterMark = false;

            // This class holds no storage-enabled or status fields of its own, so their values
            // after a reset depend entirely on EJState.Reset.
            m_EJState.Reset();
        }

        #region ゲッタ/セッタ

        /// <summary>
        /// AsyncMode をセットします
        /// </summary>
        /// <param name="bvalue">AsyncMode</param>
        public void SetAsyncMode(bool bvalue)
        {
            m_bAsyncMode = bvalue;
        }

        /// <summary>
        /// AsyncMode を返します
        /// </summary>
        /// <returns>AsyncMode</returns>
        public bool GetAsyncMode()
        {
            return m_bAsyncMode;
        }

        /// <summary>
        /// CapAddMarker をセットします
        /// </summary>
        /// <param name="bvalue">CapAddMarker</param>
        public void SetCapAddMarker(bool bvalue)
        {
            m_bCapAddMarker = bvalue;
        }

        /// <summary>
        /// CapAddMarker を返します
        /// </summary>
        /// <returns>CapAddMarker</returns>
        public bool GetCapAddMarker()
        {
            return m_bCapAddMarker;
        }

        /// <summary>
        /// CapErasableMedium をセットします
        /// </summary>
        /// <param name="bvalue">CapErasableMedium</param>
        public void SetCapErasableMedium(bool bvalue)
        {
            m_bCapErasableMedium = bvalue;
        }

        /// <summary>
        /// CapErasableMedium を返します
        /// </summary>
        /// <returns>CapErasableMedium</returns>
        public bool GetCapErasableMedium()
        {
            return m_bCapErasableMedium;
        }

        /// <summary>
        /// CapInitializeMedium をセットします
        /// </summary>
        /// <param name="bvalue">CapInitializeMedium</param>
        public void SetCapInitializeMedium(bool bvalue)
        {
            m_bCapInitializeMedium = bvalue;
        }

        /// <summary>
        /// CapInitializeMedium を返します
        /// </summary>
        /// <returns>CapInitializeMedium</returns>
        public bool GetCapInitializeMedium()
        {
            return m_bCapInitializeMedium;
        }

        /// <summary>
        /// CapMediumIsAvailable をセットします
        /// </summary>
        /// <param name="bvalue">CapMediumIsAvailable</param>
        public void SetCapMediumIsAvailable(bool bvalue)
        {
            m_bCapMediumIsAvailable = bvalue;
        }

        /// <summary>
        /// CapMediumIsAvailable を返します
        /// </summary>
        /// <returns>CapMediumIsAvailable</returns>
        public bool GetCapMediumIsAvailable()
        {
            return m_bCapMediumIsAvailable;
        }

        /// <summary>
        /// CapPrintContent をセットします
        /// </summary>
        /// <param name="bvalue">CapPrintContent</param>
        public void SetCapPrintContent(bool bvalue)
        {
            m_bCapPrintContent = bvalue;
        }

        /// <summary>
        /// CapPrintContent を返します
        /// </summary>
        /// <returns>CapPrintContent</returns>
        public bool GetCapPrintContent()
        {
            return m_bCapPrintContent;
        }

        /// <summary>
        /// CapPrintContentFile をセットします
        /// </summary>
        /// <param name="bvalue">CapPrintContentFile</param>
        public void SetCapPrintContentFile(bool bvalue)
        {
            m_bCapPrintContentFile = bvalue;
        }

        /// <summary>
        /// CapPrintContentFile を返します
        /// </summary>
        /// <returns>CapPrintContentFile</returns>
        public bool GetCapPrintContentFile()
        {
            return m_bCapPrintContentFile;
        }

        /// <summary>
        /// CapRetrieveCurrentMarker をセットします
        /// </summary>
        /// <param name="bvalue">CapRetrieveCurrentMarker</param>
        public void SetCapRetrieveCurrentMarker(bool bvalue)
        {
            m_bCapRetrieveCurrentMarker = bvalue;
        }

        /// <summary>
        /// CapRetrieveCurrentMarker を返します
        /// </summary>
        /// <returns>CapRetrieveCurrentMarker</returns>
        public bool GetCapRetrieveCurrentMarker()
        {
            return m_bCapRetrieveCurrentMarker;
        }

        /// <summary>
        /// CapRetrieveMarker をセットします
        /// </summary>
        /// <param name="bvalue">CapRetrieveMarker</param>
        public void SetCapRetrieveMarker(bool bvalue)
        {
            m_bCapRetrieveMarker = bvalue;
        }

        /// <summary>
        /// CapRetrieveMarker を返します
        /// </summary>
        /// <returns>CapRetrieveMarker</returns>
        public bool GetCapRetrieveMarker()
        {
            return m_bCapRetrieveMarker;
        }

        /// <summary>
        /// CapRetrieveMarkerByDateTime をセットします
        /// </summary>
        /// <param name="bvalue">CapRetrieveMarkerByDateTime</param>
        public void SetCapRetrieveMarkerByDateTime(bool bvalue)
        {
            m_bCapRetrieveMarkerByDateTime = bvalue;
        }

        /// <summary>
        /// CapRetrieveMarkerByDateTime を返します
        /// </summary>
        /// <returns>CapRetrieveMarkerByDateTime</returns>
        public bool GetCapRetrieveMarkerByDateTime()
        {
            return m_bCapRetrieveMarkerByDateTime;
        }

        /// <summary>
        /// CapRetrieveMarkersDateTime をセットします
        /// </summary>
        /// <param name="bvalue">CapRetrieveMarkerDateTime</param>
        public void SetCapRetrieveMarkerDateTime(bool bvalue)
        {
            // This pair is named SetCapRetrieveMarkerDateTime and GetCapRetrieveMarkerDateTime but
            // reads and writes m_bCapRetrieveMarkersDateTime.
            m_bCapRetrieveMarkersDateTime = bvalue;
        }

        /// <summary>
        /// CapRetrieveMarkersDateTime を返しします
        /// </summary>
        /// <returns>CapRetrieveMarkerDateTime</returns>
        public bool GetCapRetrieveMarkerDateTime()
        {
            return m_bCapRetrieveMarkersDateTime;
        }

        /// <summary>
        /// CapStation をセットします
        /// </summary>
        /// <param name="station">CapStation</param>
        public void SetCapStation(int station)
        {
            // Any int is accepted as given, without a range check.
            m_bCapStation = station;
        }

        /// <summary>
        /// CapStation を返します
        /// </summary>
        /// <returns>CapStation</returns>
        public int GetCapStation()
        {
            return m_bCapStation;
        }

        /// <summary>
        /// CapStorageEnabled をセットします
        /// </summary>
        /// <param name="bvalue">CapStorageEnabled</param>
        public void SetCapStorageEnabled(bool bvalue)
        {
            m_bCapStorageEnabled = bvalue;
        }

        /// <summary>
        /// CapStorageEnabled を返します
        /// </summary>
        /// <returns>CapStorageEnabled</returns>
        public bool GetCapStorageEnabled()
        {
            return m_bCapStorageEnabled;
        }

        /// <summary>
        /// CapSuspendPrintContent をセットします
        /// </summary>
        /// <param name="bvalue">CapSuspendPrintContent</param>
        public void SetCapSuspendPrintContent(bool bvalue)
        {
            m_bCapSuspendPrintContent = bvalue;
        }

        /// <summary>
        /// CapSuspendPrintContent を返します
        /// </summary>
        /// <returns>CapSuspendPrintContent</returns>
        public bool GetCapSuspendPrintContent()
        {
            return m_bCapSuspendPrintContent;
        }

        /// <summary>
        /// CapSuspendQueryContent をセットします
        /// </summary>
        /// <param name="bvalue">CapSuspendQueryContent</param>
        public void SetCapSuspendQueryContent(bool bvalue)
        {
            m_bCapSuspendQueryContent = bvalue;
        }

        /// <summary>
        /// CapSuspendQueryContent を返します
        /// </summary>
        /// <returns>CapSuspendQueryContent</returns>
        public bool GetCapSuspendQueryContent()
        {
            return m_bCapSuspendQueryContent;
        }

        /// <summary>
        /// CapWaterMark をセットします
        /// </summary>
        /// <param name="bvalue">CapWaterMark</param>
        public void SetCapWaterMark(bool bvalue)
        {
            m_bCapWaterMark = bvalue;
        }

        /// <summary>
        /// CapWaterMark を返します
        /// </summary>
        /// <returns>CapWaterMark</returns>
        public bool GetCapWaterMark()
        {
            return m_bCapWaterMark;
        }

        /// <summary>
        /// FlagWhenIdle をセットします
        /// </summary>
        /// <param name="bvalue">FlagWhenIdle</param>
        public void SetFlagWhenIdle(bool bvalue)
        {
            m_bFlagWhenIdle = bvalue;
        }

        /// <summary>
        /// FlagWhenIdle を返します
        /// </summary>
        /// <returns>FlagWhenIdle</returns>
        public bool GetFlagWhenIdle()
        {
            return m_bFlagWhenIdle;
        }

        /// <summary>
        /// MediumFreeSpace を返します
        /// </summary>
        /// <returns>MediumFreeSpace</returns>
        public decimal GetMediumFreeSpace()
        {
            try
            {
                // AvailableFreeSpace is a long, widened implicitly to decimal. A missing drive,
                // such as removed media, and any other exception both yield 0, so 0 covers both a
                // full medium and one that could not be read.
                return m_objDrive.AvailableFreeSpace;
            }
            catch (DriveNotFoundException)
            {
                // USBメモリが抜けている場合の例外
                return 0;
            }
            catch (System.Exception)
            {
                //エラー発生の場合は0を返却する
                return 0;
            }
        }

        /// <summary>
        /// MediumID を返します
        /// </summary>
        /// <returns>MediumID</returns>
        public String GetMediumID()
        {
            try
            {
                // Only DriveNotFoundException is caught here and turned into an empty string.
                // Other exceptions from VolumeLabel reach the caller, unlike in
                // GetMediumFreeSpace.
                return m_objDrive.VolumeLabel;
            }
            catch (DriveNotFoundException)
            {
                //エラー発生の場合空文字を返却する
                return "";
            }
        }

        /// <summary>
        /// MediumIsAvailable をセットします
        /// </summary>
        /// <param name="bvalue">MediumIsAvailable</param>
        public void SetMediumIsAvailable(bool bvalue)
        {
            m_bMediumIsAvailable = bvalue;
        }

        /// <summary>
        /// MediumIsAvailable を返します
        /// </summary>
        /// <returns>MediumIsAvailable</returns>
        public bool GetMediumIsAvailable()
        {
            return m_bMediumIsAvailable;
        }

        /// <summary>
        /// MediumSize を返します
        /// </summary>
        /// <returns>MediumSize</returns>
        public decimal GetMediumSize()
        {
            try
            {
                // TotalSize is widened to decimal. A missing drive gives 0, while any other
                // exception propagates to the caller.
                return m_objDrive.TotalSize;
            }
            catch (DriveNotFoundException)
            {
                //エラー発生の場合0を返却する
                return 0;
            }
        }

        /// <summary>
        /// Station をセットします
        /// </summary>
        /// <param name="ivalue">Station</param>
        public void SetStation(int ivalue)
        {
            m_iStation = ivalue;
        }

        /// <summary>
        /// Station を返します
        /// </summary>
        /// <returns>Station</returns>
        public int GetStation()
        {
            return m_iStation;
        }

        /// <summary>
        /// StorageEnabled をセットします
        /// </summary>
        /// <param name="bvalue">StorageEnabled</param>
        public void SetStorageEnabled(bool bvalue)
        {
            // No field of this class holds storage enabled; the value is written to EJState, which
            // SetDeviceEnabled(false) also updates.
            m_EJState.SetIsStorageEnabled(bvalue);
        }

        /// <summary>
        /// StorageEnabled を返します
        /// </summary>
        /// <returns>StorageEnabled</returns>
        public bool GetStorageEnabled()
        {
            // Read back from EJState, so it reflects changes made there directly through
            // GetStateStruct as well.
            return m_EJState.GetIsStorageEnabled();
        }

        /// <summary>
        /// サスペンドフラグを返します。
        /// </summary>
        /// <returns>サスペンドフラグ</returns>
        public bool GetSuspended()
        {
            // Reset does not touch the suspend flag, so it keeps its value across resets until
            // SetSuspended changes it.
            return m_bSuspended;
        }

        /// <summary>
        /// サスペンドフラグを設定します。
        /// </summary>
        /// <param name="value">サスペンドフラグ</param>
        public void SetSuspended(bool value)
        {
            m_bSuspended = value;
        }

        /// <summary>
        /// WaterMark をセットします
        /// </summary>
        /// <param name="bvalue">WaterMark</param>
        public void SetWaterMark(bool bvalue)
        {
            m_bWaterMark = bvalue;
        }

        /// <summary>
        /// WaterMark を返します
        /// </summary>
        /// <returns>WaterMark</returns>
        public bool GetWaterMark()
        {
            return m_bWaterMark;
        }

        #endregion
    }
}
