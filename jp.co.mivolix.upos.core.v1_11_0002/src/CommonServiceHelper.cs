/*
 * Shared helper that a point-of-service service object delegates to for health checks, statistics
 * and firmware work. CheckHealth checks the requested level against a support bit mask and then
 * runs either a caller's callback or a dialog, recording a result string that GetCheckHealthText
 * returns. The statistics methods forward to a BaseStatistics instance that the factory builds
 * from a data struct, and they do nothing when no instance exists. The firmware methods create a
 * BaseFirmware by class name, initialize it from log and init structs, and then serve update and
 * compare requests. The order of calls matters: CreateUPOSEntry fills the category name and
 * version that the statistics and firmware structs read, and each struct must exist before the
 * instance built from it.
 */
using System;
using System.Text;
using Microsoft.PointOfService;
using Microsoft.PointOfService.BasicServiceObjects;

using jp.co.mivolix.upos.core.v1_11_0002.stat;
using jp.co.mivolix.upos.core.v1_11_0002.firm;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.pos.comm.v2_0002;
using jp.co.mivolix.pos.comm.v3_0001;
using jp.co.mivolix.uposcommon;
using CheckHealthLevel = Microsoft.PointOfService.HealthCheckLevel;

using System.Threading;

namespace jp.co.mivolix.upos.core.v1_11_0002
{
    /// <summary>
    /// 1.9: 共通サービスヘルパ
    /// </summary>
    public class CommonServiceHelper
    {
        // CheckHealthのサポートレベル(内部)
        private const int CHECK_HEALTH_SUPPORT_INTERNAL = 1;
        // CheckHealthのサポートレベル(外部)
        private const int CHECK_HEALTH_SUPPORT_EXTERNAL = 2;
        // CheckHealthのサポートレベル(対話型)
        private const int CHECK_HEALTH_SUPPORT_INTERACTIVE = 4;
        // 拡張エラーコード(機能なし)
        private const int EXTENDED_NOT_SUPPORTED = 1003;
        // 拡張エラーコード(パラメータ不正)
        private const int EXTENDED_ILLEGAL_PARAMETER = 1004;

        // HealthCheckを行うダイアログ
        protected BaseCheckHealth m_objHealth = null;
        // The default dialog's owner, held so that it outlives the dialog: under Mono, ShowDialog makes the
        // active form the dialog's owner, and a collected owner form takes the dialog's window away.
        protected System.Windows.Forms.Form m_objHealthOwner;
        // CheckHealthをサポートするレベル
        protected int m_iSupportCheckHealth;
        // HealthCheckのタイトル
        protected string m_strHealthTitle;
        // HealthCheckのメッセージ
        protected string m_strHealthMessage;
        // HealthCheckのボタンの有無
        protected bool m_bHealthButton;
        // HealthCheckのボタン名
        protected string m_strHealthButtonLabel;

        // 統計値クラスのインスタンス
        protected internal BaseStatistics m_objStatistics;
        // 統計値のデータ構造体
        protected StatisticsDataStruct m_objStatisticsStruct;
        // サービスのプロパティ
        private Microsoft.PointOfService.BasicServiceObjects.CommonProperties m_objCommonProperties;

        // HealthCheckの結果文字列
        protected string m_strCheckHealthText = "";
        // デバイスのカテゴリ名
        protected internal string m_strCategoryName = "";
        // UPOSバージョン
        protected string m_strUPOSVersion = "";
        // 保存ファイル名
        protected string m_strSaveFileName = "";

        // 統計値機能がサポートされているか
        protected bool m_bCapSupportStatistics;
        // 統計値の更新機能がサポートされているか
        protected bool m_bCapUpdateStatistics;
        // オフライン状態時にコマンドを送信するか
        protected internal bool m_bOfflineCommandExecute;

        // ファームウェア更新用のインスタンス
        protected internal BaseFirmware m_objFirmware;
        // ファームウェアの初期化用構造体
        protected internal FirmwareInitStruct m_objFirmwareInitStruct;
        // ファームウェア機能用ログクラス
        protected internal FirmwareLogStruct m_objFirmwareLogStruct;

        // ファームウェア更新を中断するまで待機する際のオブジェクト
        protected internal object m_objWaitFirmwareProcessStop = new Object();

        /// <summary>
        /// Public so callers can change it; CreateDeviceDescription writes it as the start of the
        /// range that follows the fixed text, and compares strUpdated against it.
        /// </summary>
        public int m_iDevelopmentStart = 2003;

        /// <summary>
        /// 共通プロパティを持つコンストラクタ
        /// </summary>
        /// <param name="objCommonProperties">サービスのプロパティ</param>
        public CommonServiceHelper(Microsoft.PointOfService.BasicServiceObjects.CommonProperties objCommonProperties)
        {
            // The properties may be null; UpdateFirmware, CompareFirmwareVersion,
            // InitializeFirmwareInstance and CreateFirmwareLogStruct each check for null before
            // reading or writing them.
            m_objCommonProperties = objCommonProperties;
        }

        /// <summary>
        /// CheckHealthで使用される診断結果文字列を取得します。
        /// </summary>
        /// <returns>診断結果文字列</returns>
        public virtual string GetCheckHealthText()
        {
            // Holds the text from the most recent CheckHealth call that got far enough to set it,
            // and stays an empty string before any such call.
            return m_strCheckHealthText;
        }

        /// <summary>
        /// 接続開始
        /// </summary>
        /// <param name="objBaseProperties">プロパティ</param>
        /// <returns>UPOSエントリ</returns>
        public virtual UPOSEntry CreateUPOSEntry(BaseConfigProperties objBaseProperties)
        {
            // Any exception from CreateEntry is swallowed and null is returned, leaving
            // m_strCategoryName and m_strUPOSVersion with their previous values.
            UPOSEntry objUPOSEntry = new UPOSEntry();
            try
            {
                objUPOSEntry.CreateEntry(objBaseProperties);
            }
            catch
            {
                objUPOSEntry = null;
                return objUPOSEntry;
            }

            if (objUPOSEntry != null)
            {
                try
                {
                    // A failure here is ignored; if reading deviceCategory throws, jposVersion is
                    // not read. The category name later keys every statistics call and the
                    // firmware log struct, and the version goes into CreateDataStruct, so this
                    // method must run before those.
                    m_strCategoryName = objUPOSEntry.GetStringValue("deviceCategory");
                    m_strUPOSVersion = objUPOSEntry.GetStringValue("jposVersion");
                }
                catch (Exception)
                {
                }
            }

            return objUPOSEntry;
        }
        /// <summary>
        /// CheckHealthで使用するダイアログの所得レベルを設定してください
        /// </summary>
        /// <param name="iLevel">CheckHealthOkLevel、CheckHealthFailLevel、CheckHealthInternalLevel、CheckHealthExternalLevel、CheckHealthInteractiveの組み合わせを指定してください</param>
        public virtual void SetSupportCheckHealth(int iLevel)
        {
            // Bit mask tested by CheckHealth: 1 allows internal, 2 external and 4 interactive. For
            // example, 3 allows internal and external checks, while an interactive request then
            // throws not supported (1004 is the illegal parameter code, 1003 not supported).
            m_iSupportCheckHealth = iLevel;
        }

        /// <summary>
        /// CheckHealthで使用しているか
        /// </summary>
        /// <returns>true:使用中、false:未使用</returns>
        public virtual bool IsHealthMode()
        {
            // True while a dialog is set, either by SetHealthDialog or during an interactive
            // check; the interactive path sets it back to null when it finishes or fails.
            if (m_objHealth == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// CheckHealthで使用しているダイアログを取得します
        /// </summary>
        /// <returns>ダイアログ</returns>
        public virtual BaseCheckHealth GetHealthDialog()
        {
            return m_objHealth;
        }

        /// <summary>
        /// CheckHealthで使用するダイアログ
        /// </summary>
        /// <param name="objDlg">ダイアログ</param>
        public virtual void SetHealthDialog(BaseCheckHealth objDlg)
        {
            // A dialog set here replaces the default in CreateCheckHealthDialog, but each
            // interactive check destroys it and clears the field, so it must be set again before
            // the next one.
            m_objHealth = objDlg;
        }

        /// <summary>
        /// ヘルスチェック
        /// </summary>
        /// <param name="level">レベル</param>
        /// <param name="cb">コールバック</param>
        /// <param name="cbInternal">内部ヘルスチェック</param>
        /// <param name="cbExternal">外部ストチェック</param>
        public virtual void CheckHealth(int level, CheckHealthCallback cb, CheckHealthCallback cbInternal, CheckHealthCallback cbExternal)
        {
            // Passes null for the interactive callback, so an interactive check made through this
            // overload skips CheckExtendInteractive.
            CheckHealth(level, cb, cbInternal, cbExternal, null);
        }

        /// <summary>
        /// ヘルスチェック
        /// </summary>
        /// <param name="level">レベル</param>
        /// <param name="cb">コールバック</param>
        /// <param name="cbInternal">内部ヘルスチェック</param>
        /// <param name="cbExternal">外部ストチェック</param>
        /// <param name="cbInteractive">対話型チェック</param>
        public virtual void CheckHealth(int level, CheckHealthCallback cb, CheckHealthCallback cbInternal, CheckHealthCallback cbExternal, CheckHealthCallbackInteractive cbInteractive)
        {
            // The level must equal one of the three HealthCheckLevel values exactly; a combined
            // value or any other number falls to default and throws with the illegal parameter
            // code.
            switch (level)
            {
                case (int) CheckHealthLevel.Internal:
                    // The level needs both its support bit and a non-null callback; either one
                    // missing throws not supported before anything is run.
                    if ((m_iSupportCheckHealth & CHECK_HEALTH_SUPPORT_INTERNAL) == 0 ||
                        cbInternal == null)
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
                    }
                   
                    try
                    {
                        // The success text is written only after the callback returns. A
                        // PosControlException records the error text and is rethrown; any other
                        // exception type passes through with m_strCheckHealthText still holding
                        // the previous result.
                        cbInternal.DoCheckHealthInternal();
                        m_strCheckHealthText = "Internal HCheck:Successful";
                    }
                    catch (PosControlException e)
                    {
                        m_strCheckHealthText = "Internal HCheck: Error - " + e.Message;
                        throw e;
                    }

                    break;
                case (int) CheckHealthLevel.External:
                    if ((m_iSupportCheckHealth & CHECK_HEALTH_SUPPORT_EXTERNAL) == 0 ||
                        cbExternal == null)
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal,
                            EXTENDED_NOT_SUPPORTED);
                    }
                    try
                    {
                        // Same handling as the internal branch, with External in the recorded
                        // text.
                        cbExternal.DoCheckHealthExternal();
                        m_strCheckHealthText = "External HCheck:Successful";
                    }
                    catch (PosControlException e)
                    {
                        m_strCheckHealthText = "External HCheck: Error - " + e.Message;
                        throw e;
                    }
                    break;
                case (int) CheckHealthLevel.Interactive:
                    // Unlike the other levels, no callback is required; cbInteractive is optional,
                    // and its CheckExtendInteractive can throw to stop the check before any dialog
                    // is made.
                    if ((m_iSupportCheckHealth & CHECK_HEALTH_SUPPORT_INTERACTIVE) == 0)
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal,
                            EXTENDED_NOT_SUPPORTED);
                    }
                    // デリゲート処理の有無チェック.
                    if (cbInteractive != null)
                    {
                        // 拡張チェック
                        cbInteractive.CheckExtendInteractive();
                    }
                    // An override of CreateCheckHealthDialog may leave m_objHealth null, which the
                    // check below reports as not supported.
                    CreateCheckHealthDialog(cb);
                    if (m_objHealth == null)
                    {
                        throw new PosControlException("Function is not supported.", ErrorCode.Illegal,
                            EXTENDED_NOT_SUPPORTED);
                    }
                    // 診断ダイアログの設定
                    m_objHealth.SetTitle(m_strHealthTitle);
                    // Title, message and button settings come from ConfigCheckHealthDialog; if it
                    // was never called they are null and false.
                    m_objHealth.SetMessage(m_strHealthMessage);
                    // The button visibility and its label are applied separately, so a label is
                    // set even when the button is hidden.
                    m_objHealth.SetActionButtonVisible(m_bHealthButton);
                    m_objHealth.SetActionButtonText(m_strHealthButtonLabel);
                    // 診断ダイアログの表示
                    m_objHealth.ShowHealthDialog();
                    // エラーがあるか
                    PosControlException objException = (PosControlException) m_objHealth.GetException();
                    // The exception and result string are read from the dialog after
                    // ShowHealthDialog returns. On error the dialog is destroyed and cleared
                    // first, so the next interactive check starts with a new dialog.
                    if (objException != null)
                    {
                        DestroyCheckHealthDialog(m_objHealth);
                        m_objHealth = null;
                        m_strCheckHealthText = "Interactive HCheck: Error - " + objException.Message;
                        throw objException;
                    }
                    // 診断結果
                    m_strCheckHealthText = "Interactive HCheck: " + m_objHealth.GetResultString();
                    DestroyCheckHealthDialog(m_objHealth);
                    m_objHealth = null;
                    break;

                default:
                    // Reached for any level value other than the three handled above.
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal,
                        EXTENDED_ILLEGAL_PARAMETER);
            }
        }
        /// <summary>
        /// 診断ダイアログを生成します
        /// </summary>
        /// <param name="cb">コールバック</param>
        protected virtual void CreateCheckHealthDialog(CheckHealthCallback cb)
        {
            // ダイアログがない場合
            if (m_objHealth == null)
            {
                // A new owner form is made each time a default dialog is built, replacing the one
                // kept from the previous check.
                m_objHealthOwner = new System.Windows.Forms.Form();
                m_objHealth = new CommonCheckHealthDialog(m_objHealthOwner);
            }
            // コールバックの登録
            m_objHealth.AddActionCallback(cb);
        }

        /// <summary>
        /// 診断ダイアログを破棄します
        /// </summary>
        /// <param name="dlgHealth">診断ダイアログ</param>
        protected virtual void DestroyCheckHealthDialog(BaseCheckHealth dlgHealth)
        {
            // コールバックを登録解除
            dlgHealth.RemoveActionCallback();
            // 破棄する
            dlgHealth.DestroyDialog();
        }

        /// <summary>
        /// 診断ダイアログに与える情報を設定します。
        /// </summary>
        /// <param name="strTitle">タイトル</param>
        /// <param name="strMessage">メッセージ</param>
        /// <param name="bCommandButton">詳細ボタンを表示するか</param>
        /// <param name="strCommandButtonLabel">詳細ボタン文字列</param>
        public virtual void ConfigCheckHealthDialog(string strTitle, string strMessage, bool bCommandButton, string strCommandButtonLabel)
        {
            // These values are stored only and are applied to the dialog on each interactive
            // check, so they must be set before CheckHealth.
            m_strHealthTitle = strTitle;
            m_strHealthMessage = strMessage;
            m_bHealthButton = bCommandButton;
            m_strHealthButtonLabel = strCommandButtonLabel;
        }

        /// <summary>
        /// 機能の有無を設定します。
        /// </summary>
        /// <param name="bCapSupportStatistics">統計値の取得機能の有無</param>
        /// <param name="bCapUpdateStatistics">統計値の更新機能の有無</param>
        public virtual void SetCapability(bool bCapSupportStatistics, bool bCapUpdateStatistics)
        {
            // These flags gate ResetStatistics, RetrieveStatistics and UpdateStatistics; the other
            // statistics helpers ignore them and test only whether an instance exists.
            m_bCapSupportStatistics = bCapSupportStatistics;
            m_bCapUpdateStatistics = bCapUpdateStatistics;
        }

        /// <summary>
        /// 統計値をリセットしてそれまでの統計値の合計値を取得します。
        /// </summary>
        /// <param name="strStatisticsBuffer">統計値カテゴリ項目名</param>
        public virtual void ResetStatistics(string strStatisticsBuffer)
        {
            // パラメータチェック
            if (!m_bCapSupportStatistics)
            {
                throw new PosControlException("There is no function.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
            }
            // Reset requires both flags, while RetrieveStatistics requires only the first.
            if (!m_bCapUpdateStatistics)
            {
                throw new PosControlException("There is no function.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
            }
            if (strStatisticsBuffer == null)
            {
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
            }
            // 統計値がオフにしている場合
            if (m_objStatistics == null)
            {
                // With statistics off the call returns without error after all checks pass, so
                // callers see the same outcome as a real reset.
                return;
            }

            m_objStatistics.ResetStatistics(m_strCategoryName, strStatisticsBuffer);
        }

        /// <summary>
        /// 統計値情報の取得します。
        /// </summary>
        /// <param name="strStatisticsBuffer">統計値カテゴリ項目</param>
        /// <returns>統計値の値の文字列</returns>
        public virtual string RetrieveStatistics(string strStatisticsBuffer)
        {
            // Only statistics support is required here; the update flag is not checked, because
            // nothing is changed.
            if (!m_bCapSupportStatistics)
            {
                throw new PosControlException("There is no function.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
            }
            if (strStatisticsBuffer == null)
            {
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
            }

            if (m_objStatistics == null)
            {
                // An empty string rather than null is returned when statistics are off.
                return "";
            }

            string strValue = m_objStatistics.RetrieveStatistics(m_strCategoryName, strStatisticsBuffer);
            return strValue;
        }

        /// <summary>
        /// 統計値情報を更新します。
        /// </summary>
        /// <param name="strStatisticsBuffer">統計値カテゴリ項目</param>
        public virtual void UpdateStatistics(string strStatisticsBuffer)
        {
            if (!m_bCapSupportStatistics)
            {
                throw new PosControlException("There is no function.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
            }
            // Same checks in the same order as ResetStatistics: support, then update, then a null
            // buffer, each throwing before the instance is looked at.
            if (!m_bCapUpdateStatistics)
            {
                throw new PosControlException("There is no function.", ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
            }
            if (strStatisticsBuffer == null)
            {
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
            }

            if (m_objStatistics == null)
            {
                return;
            }

            m_objStatistics.UpdateStatistics(m_strCategoryName, strStatisticsBuffer);
        }

        /// <summary>
        /// 統計値クラスのインスタンスを作成します。
        /// </summary>
        /// <param name="objPortControl">ポートコントロールオブジェクト</param>
        public void CreateStatisticsInstance(BasePortControl objPortControl)
        {
            // Both branches need the data struct from CreateDataStruct and otherwise return,
            // leaving m_objStatistics unchanged; they differ only in whether the offline flag is
            // passed to the factory. Call SetOfflineCommandExecute first if the flag is needed.
            if (!m_bOfflineCommandExecute)
            {
                if (m_objStatisticsStruct == null)
                {
                    return;
                }

                // The save file name is kept because DeleteStatisticsInstance uses it to find the
                // factory's instance.
                m_strSaveFileName = StatisticsFactory.GetSaveFileName(m_strCategoryName, m_objStatisticsStruct);
                m_objStatistics = StatisticsFactory.CreateInstance(m_strSaveFileName, m_strCategoryName, m_objStatisticsStruct, objPortControl);
            }
            else
            {
                if (m_objStatisticsStruct == null)
                {
                    return;
                }

                m_strSaveFileName = StatisticsFactory.GetSaveFileName(m_strCategoryName, m_objStatisticsStruct);
                m_objStatistics = StatisticsFactory.CreateInstance(m_strSaveFileName, m_strCategoryName, m_objStatisticsStruct, objPortControl, m_bOfflineCommandExecute);
            }
        }

        /// <summary>
        /// 統計値のデータ構造体のインスタンスを作成します。
        /// </summary>
        /// <param name="strClassName">インスタンス生成用のクラス名</param>
        /// <param name="strAssemName">インスタンス生成用のアセンブリ名</param>
        /// <param name="strSerialNumber">シリアル番号</param>
        /// <param name="strFirmwareVersion">ファームウェアバージョン</param>
        /// <param name="iPortType">インターフェィスの種類</param>
        /// <param name="strPhysicalDeviceName">物理デバイス名</param>
        public void CreateDataStruct(string strClassName, string strAssemName, string strSerialNumber, string strFirmwareVersion, int iPortType, string strPhysicalDeviceName)
        {
            if (m_objStatisticsStruct != null)
            {
                m_objStatisticsStruct = null;
            }

            // A new struct is always built, so repeated calls replace earlier settings rather than
            // merge with them.
            m_objStatisticsStruct = new StatisticsDataStruct();
            m_objStatisticsStruct.SetClassName(strClassName);
            m_objStatisticsStruct.SetAssemName(strAssemName);
            m_objStatisticsStruct.SetPhysicalName(strPhysicalDeviceName);
            // Reads the version saved by CreateUPOSEntry, which therefore has to run first or an
            // empty string is stored.
            m_objStatisticsStruct.SetUPOSVersion(m_strUPOSVersion);
            m_objStatisticsStruct.SetSerialNumber(strSerialNumber);
            m_objStatisticsStruct.SetFirmwareVersion(strFirmwareVersion);
            m_objStatisticsStruct.SetPortType(iPortType);
        }

        /// <summary>
        /// 統計値クラスのインスタンスを破棄します。
        /// </summary>
        public void DeleteStatisticsInstance()
        {
            // ※統計値クラスのインスタンスは使用者クラスが保持している
            // インスタンスを破棄
            StatisticsFactory.DeleteInstance(m_strSaveFileName);
            // インスタンスのデータを破棄
            m_objStatisticsStruct = null;
        }

        /// <summary>
        /// 統計値データをファイルに保存します。
        /// </summary>
        /// <param name="bRelease">使用解放中か</param>
        public void SaveStatisticsData(bool bRelease)
        {
            // 統計値がオフの時
            if (m_objStatistics == null)
            {
                // Doing nothing when statistics are off lets callers save at release time without
                // checking first.
                return;
            }

            // 統計値の保存を行う
            m_objStatistics.SaveStatisticsData(m_strCategoryName, bRelease);
        }

        /// <summary>
        /// 統計値の計数を行います。
        /// </summary>
        /// <param name="iStatisticsID">統計値ID</param>
        /// <param name="iValue">計数する値</param>
        public void CountData(int iStatisticsID, int iValue)
        {
            // Like the helpers below, this only forwards when an instance exists and is a quiet
            // no-op otherwise.
            if (m_objStatistics == null)
            {
                return;
            }

            // The category name is passed on every call, so the category must be set before
            // counting begins.
            m_objStatistics.CountData(m_strCategoryName, iStatisticsID, iValue);
        }

        /// <summary>
        /// 指定された統計値の値を文字列で取得します。
        /// </summary>
        /// <param name="strSysName">統計値の名称</param>
        /// <returns>統計値の値</returns>
        public string GetStatisticsData(string strSysName)
        {
            if (m_objStatistics == null)
            {
                // An empty string is returned when statistics are off, matching
                // RetrieveStatistics.
                return "";
            }

            return m_objStatistics.GetStatisticsData(m_strCategoryName, strSysName);
        }

        /// <summary>
        /// 印刷のデータ更新を行います。
        /// </summary>
        /// <param name="objPrintStruct">印刷のデータ構造体</param>
        public void SetPrintData(StatisticsPrintStruct objPrintStruct)
        {
            if (m_objStatistics == null)
            {
                return;
            }

            // Unlike the other forwarders, no category name is passed.
            m_objStatistics.SetPrintData(objPrintStruct);
        }

        /// <summary>
        /// 統計値にStringのデータを設定します。
        /// </summary>
        /// <param name="iStatisticsID">統計値ID</param>
        /// <param name="strValue">設定する値</param>
        public void SetStringData(int iStatisticsID, string strValue)
        {
            if (m_objStatistics == null)
            {
                return;
            }

            // The value is passed as given; CheckStatisticsString can be used beforehand to test
            // it for commas.
            m_objStatistics.SetData(m_strCategoryName, iStatisticsID, strValue);
        }

        /// <summary>
        /// 統計値のプロパティ値を更新を行います。
        /// </summary>
        /// <param name="iStatisticsID">統計値ID</param>
        /// <param name="strItemName">更新するプロパティ名</param>
        /// <param name="strValue">設定する値</param>
        public void UpdateStatisticsProperty(int iStatisticsID, string strItemName, string strValue)
        {
            if (m_objStatistics == null)
            {
                return;
            }

            // The item name and value are forwarded unchecked together with the category name.
            m_objStatistics.UpdateItemProperty(m_strCategoryName, iStatisticsID, strItemName, strValue);
        }

        /// <summary>
        /// 統計値の初期化開始通知を行います。
        /// </summary>
        /// <param name="bStart">通知の開始か終了か</param>
        /// <param name="iResetCounter">リセットカウンタ</param>
        public void NotifyInitialization(bool bStart, int iResetCounter)
        {
            if (m_objStatistics == null)
            {
                return;
            }

            // The start or end flag and the reset counter go straight to the statistics instance
            // without the category name.
            m_objStatistics.NotifyInitialization(bStart, iResetCounter);
        }

        /// <summary>
        /// 統計値を設定する文字列をチェックします。
        /// </summary>
        /// <param name="strStatisticsString">統計値を設定する文字列</param>
        /// <returns>チェック結果</returns>
        public bool CheckStatisticsString(string strStatisticsString)
        {
            // A null string fails the check.
            if (strStatisticsString == null)
            {
                return false;
            }

            // A comma at position 1 or later fails the check; for example "a,b" gives index 1 and
            // returns false, while "ab" gives -1 and returns true.
            if (strStatisticsString.IndexOf(",") > 0)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// 統計値を設定する文字列をチェックします。
        /// </summary>
        /// <param name="astrStatisticsString">統計値を設定する文字列</param>
        /// <returns>チェック結果</returns>
        public bool CheckStatisticsString(string[] astrStatisticsString)
        {
            if (astrStatisticsString == null)
            {
                return false;
            }

            // Starts as true, so an empty array passes; the loop stops at the first element that
            // fails.
            bool bResult = true;

            for (int i = 0; i < astrStatisticsString.Length; i++)
            {
                bResult = CheckStatisticsString(astrStatisticsString[i]);

                if (!bResult)
                {
                    break;
                }
            }

            return bResult;
        }

        /// <summary>
        /// 統計値を設定する文字列をチェックします。
        /// </summary>
        /// <param name="aobjStatistics">統計値設定用の構造体配列</param>
        /// <returns>チェック結果</returns>
        public bool CheckStatisticsString(Statistic[] aobjStatistics)
        {
            if (aobjStatistics == null)
            {
                return false;
            }

            bool bResult = true;

            for (int i = 0; i < aobjStatistics.Length; i++)
            {
                // Only each element's Name is checked, with the single-string rule.
                bResult = CheckStatisticsString(aobjStatistics[i].Name);

                if (!bResult)
                {
                    break;
                }
            }
            return bResult;
        }
        
        /// <summary>
        /// デバイスのシリアル番号を取得します。
        /// </summary>
        /// <returns>デバイスのシリアル番号</returns>
        public string GetDeviceSerialNumber()
        {
            // 統計値がオフの時
            if (m_objStatisticsStruct == null)
            {
                // Returns null, not an empty string, when no data struct exists, for example
                // before CreateDataStruct or after DeleteStatisticsInstance.
                return null;
            }
            return m_objStatisticsStruct.GetSerialNumber();
        }

        /// <summary>
        /// KeyPositionロックの統計値を計数する。
        /// </summary>
        public virtual void CountLockPositionChange(int iKeyPosition)
        {
            // 統計値がオフの時
            if (m_objStatistics == null)
            {
                return;
            }

            // The key position is forwarded along with the category name.
            m_objStatistics.CountLockPositionChange(m_strCategoryName ,iKeyPosition);
        }

        /// <summary>
        /// デバイスからデータを取得したかを登録します
        /// </summary>
        /// <param name="bGetDeviceDataFlag">デバイスからデータを取得したか</param>
        public void SetGetDeviceDataFlag(bool bGetDeviceDataFlag)
        {
            if (m_objStatistics == null)
            {
                return;
            }

            // The flag is forwarded only when an instance exists, like the other statistics
            // helpers.
            m_objStatistics.SetGetDeviceDataFlag(bGetDeviceDataFlag);
        }

        /// <summary>
        /// サービスオブジェクトで使用するファームウェア更新機能を呼び出します。
        /// </summary>
        /// <param name="firmwareFileName">ファームウェア更新ファイルのファイル名</param>
        public virtual void UpdateFirmware(string firmwareFileName)
        {
            // Locks on the helper itself, so UpdateFirmware and CompareFirmwareVersion do not
            // overlap on the same helper. The checks run in order: file name, capability, then
            // instance.
            lock (this)
            {
                // パラメータチェック

                // パラメータのnullチェック、空文字列チェック
                if ((firmwareFileName == null) || (firmwareFileName.Equals("")))
                {
                    // nullの場合、パラメータエラー
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
                }
                // プロパティの取得チェック
                if ((m_objCommonProperties == null) || (!m_objCommonProperties.CapUpdateFirmware))
                {
                    // 機能サポート無し
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
                }

                // 機能のインスタンスの未生成チェック
                if (m_objFirmware == null)
                {
                    // 関数が初期化されていない時のエラー
                    throw new PosControlException("updateFirmware", ErrorCode.Success, -1);
                }

                // ファームウェアの更新を行う
                try
                {
                    m_objFirmware.UpdateFirmware(firmwareFileName);
                }
                catch (PosControlException e)
                {
                    throw e;
                }
                catch (IllegalParameterException e)
                {
                    // An IllegalParameterException is wrapped as the inner exception; exception
                    // types not caught here pass through unchanged.
                    throw new PosControlException("updateFirmware", ErrorCode.Success, -1, e);
                }
            }
        }

        /// <summary>
        /// ファームウェアのバージョンを比較します
        /// </summary>
        /// <param name="firmwareFileName">ファームウェア更新ファイルのファイル名</param>
        /// <returns>ファームウェアのバージョン比較結果</returns>
        public virtual CompareFirmwareResult CompareFirmwareVersion(string firmwareFileName)
        {
            CompareFirmwareResult resultCode;

            lock (this)
            {
                // パラメータチェック

                // パラメータのnullチェック、空文字列チェック
                if ((firmwareFileName == null) || (firmwareFileName.Equals("")))
                {
                    // nullの場合、パラメータエラー
                    throw new PosControlException("The 1st parameter is illegal.",
                                                  ErrorCode.Illegal, EXTENDED_ILLEGAL_PARAMETER);
                }

                // プロパティの取得チェック
                if ((m_objCommonProperties == null) || (!m_objCommonProperties.CapCompareFirmwareVersion))
                {
                    // 機能サポート無し
                    throw new PosControlException("There is no function.",
                                                  ErrorCode.Illegal, EXTENDED_NOT_SUPPORTED);
                }

                // 機能のインスタンスの未生成チェック
                if (m_objFirmware == null)
                {
                    // 関数が初期化されていない時のエラー
                    throw new PosControlException("compareFirmwareVersion", ErrorCode.Success, -1);
                }

                // ファームウェアの比較を行う
                try
                {
                    // Maps the firmware's status code: 1 Older, 2 Same, 3 Newer, 4 Different, and
                    // any other value Unknown; for example a status of 3 returns Newer.
                    int status = m_objFirmware.CompareFirmware(firmwareFileName);
                    switch (status)
                    {
                        case 1:
                            resultCode = CompareFirmwareResult.Older;
                            break;
                        case 2:
                            resultCode = CompareFirmwareResult.Same;
                            break;
                        case 3:
                            resultCode = CompareFirmwareResult.Newer;
                            break;
                        case 4:
                            resultCode = CompareFirmwareResult.Different;
                            break;
                        default:
                            resultCode = CompareFirmwareResult.Unknown;
                            break;
                    }
                }
                catch (PosControlException e)
                {
                    throw e;
                }
                catch (IllegalParameterException e)
                {
                    throw new PosControlException("compareFirmwareVersion", ErrorCode.Success, -1, e);
                }
            }
            // resultCode is always assigned inside the switch, because the default case covers
            // every other status.
            return resultCode;
        }

        /// <summary>
        /// ファームウェア更新クラスのインスタンスを初期化します。
        /// </summary>
        /// <param name="strClassName">インスタンス生成用のクラス名</param>
        /// <param name="strAssemName">インスタンス生成用のアセンブリ名</param>
        protected internal virtual void InitializeFirmwareInstance(string strClassName, string strAssemName)
        {
            // Requires CreateFirmwareInitStruct to have run, which in turn should follow
            // CreateFirmwareLogStruct. Any failure releases the firmware instance before the
            // exception leaves.
            bool bRet = true;

            if (m_objFirmwareInitStruct == null)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            try
            {
                // If creation throws, m_objFirmware keeps its earlier value, and the catch below
                // finalizes whatever that is.
                CreateFirmwareInstance(strClassName, strAssemName);
                bRet = m_objFirmware.InitializeFirmware(m_objFirmwareInitStruct);
            }
            catch (PosControlException e)
            {
                FinalizeFirmwareInstance();
                throw e;
            }
            catch (IllegalParameterException e)
            {
                // 機能のインスタンスの開放
                FinalizeFirmwareInstance();

                throw new PosControlException("InitializeFirmwareInstance", ErrorCode.Success, -1, e);
            }

            // 機能が無い場合
            if (!bRet)
            {
                // A false result turns off both capabilities, so later UpdateFirmware and
                // CompareFirmwareVersion calls throw not supported instead of reaching a released
                // instance.
                if (m_objCommonProperties != null)
                {
                    m_objCommonProperties.CapCompareFirmwareVersion = false;
                    m_objCommonProperties.CapUpdateFirmware = false;
                }

                // Finalizing also clears the log and init structs, so another initialization needs
                // both structs created again.
                FinalizeFirmwareInstance();
            }
        }

        /// <summary>
        /// ファームウェア更新クラスのインスタンスを破棄します。
        /// </summary>
        protected internal virtual void FinalizeFirmwareInstance()
        {
            // ファームウェアクラスのインスタンス破棄
            if (m_objFirmware != null)
            {
                // Releases the instance and both structs only when an instance exists; with no
                // instance the structs are left in place.
                m_objFirmware.FinalizeFirmware();
                DeleteFirmwareInstance();
            }
        }


        /// <summary>
        /// ファームウェア初期化構造体のインスタンスを作成します。
        /// </summary>
        /// <param name="objPortInitStruct">ポートの初期化構造体</param>
        /// <param name="objNotifyProcess">再開処理通知先のインスタンス</param>
        /// <param name="objFirmEventListener">ファームウェアイベント通知先のインスタンス</param>
        /// <param name="bNotifyAllProgressEvent">Progressイベント発生時に全ての通知が行われるか</param>
        /// <param name="iFirmProgressRange">ファームウェアの進捗管理時のデフォルト最大値</param>
        protected internal virtual void CreateFirmwareInitStruct(PortInitStruct objPortInitStruct, BaseNotifyFirmProcess objNotifyProcess, BaseFirmEventListener objFirmEventListener, bool bNotifyAllProgressEvent, int iFirmProgressRange)
        {
            // The log struct is read as it is now; if CreateFirmwareLogStruct has not run yet,
            // null is stored in the init struct.
            m_objFirmwareInitStruct = new FirmwareInitStruct();
            m_objFirmwareInitStruct.SetFirmProgressRange(iFirmProgressRange);
            m_objFirmwareInitStruct.SetNotifyAllProgressEvent(bNotifyAllProgressEvent);
            m_objFirmwareInitStruct.SetNotifyProcess(objNotifyProcess);
            m_objFirmwareInitStruct.SetFirmEventListener(objFirmEventListener);
            m_objFirmwareInitStruct.SetLogStruct(m_objFirmwareLogStruct);
            m_objFirmwareInitStruct.SetPortInitStruct(objPortInitStruct);
        }

        /// <summary>
        /// ファームウェア機能のログ構造体のインスタンスを作成します。
        /// </summary>
        /// <param name="strLogFileName">ログファイル名</param>
        /// <param name="iLogFileSize">ログファイルサイズ</param>
        protected internal virtual void CreateFirmwareLogStruct(string strLogFileName, int iLogFileSize)
        {
            m_objFirmwareLogStruct = new FirmwareLogStruct();

            // Uses the category name set by CreateUPOSEntry, so that call has to come first.
            m_objFirmwareLogStruct.SetDeviceCategory(m_strCategoryName);
            m_objFirmwareLogStruct.SetLogFileName(strLogFileName);
            m_objFirmwareLogStruct.SetLogFileSize(iLogFileSize);

            // The device name and service version are filled in only when common properties were
            // given to the constructor.
            if (m_objCommonProperties != null)
            {
                m_objFirmwareLogStruct.SetDeviceName(m_objCommonProperties.DeviceName);
                m_objFirmwareLogStruct.SetServiceVersion(m_objCommonProperties.ServiceObjectVersion);
            }
        }

        /// <summary>
        /// ファームウェアクラスのインスタンスを作成します。
        /// </summary>
        /// <param name="strClassName">インスタンス生成用のクラス名</param>
        /// <param name="strAssemName">インスタンス生成用のアセンブリ名</param>
        protected internal virtual void CreateFirmwareInstance(string strClassName, string strAssemName)
        {
            try
            {
                // Type.GetType resolves a name that is not assembly-qualified only in the calling
                // assembly and the core library, and returns null if nothing is found; the
                // resulting ArgumentNullException, like a failed cast, is wrapped in a
                // PosControlException with the illegal parameter code.
                m_objFirmware = (BaseFirmware) Activator.CreateInstance(Type.GetType(strClassName));
            }
            catch (Exception e)
            {
                // インスタンスの生成に失敗/エラー終了
                throw new PosControlException("Could not create an instance.", ErrorCode.Success,
                                               EXTENDED_ILLEGAL_PARAMETER, e);
            }
        }

        /// <summary>
        /// ファームウェア機能のインスタンスを破棄します。
        /// </summary>
        protected internal virtual void DeleteFirmwareInstance()
        {
            // ファイーウェア機能のインスタンスを破棄
            m_objFirmware = null;
            // The log and init structs are cleared together with the instance.
            m_objFirmwareLogStruct = null;
            m_objFirmwareInitStruct = null;
        }

        /// <summary>
        /// ファームウェア更新機能自動復帰用の処理の動作を一時停止させます。
        /// </summary>
        protected internal virtual void SuspendRecoverFromFirmwareProcess()
        {
            // Returns at once when no firmware instance exists.
            if (m_objFirmware == null)
            {
                return;
            }

            // 待機しながら停止確認を行う
            while (true)
            {
                // 停止を通知する
                m_objFirmware.SuspendRecoverFromFirmwareProcess();
                // 停止したか確認する
                if (m_objFirmware.IsSuspendRecoverFromFirmwareProcess())
                {
                    break;
                }
                
                // 停止状態にならなかったので、停止するまで待機する
                lock (m_objWaitFirmwareProcessStop)
                {
                    try
                    {
                        // Monitor.Wait requires the lock taken just above; each wait lasts at most
                        // 10 ms, and a Pulse on this object ends it sooner.
                        Monitor.Wait(m_objWaitFirmwareProcessStop, TimeSpan.FromMilliseconds(10));
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// プロパティのDescriptionを作成します。<br />
        /// 統計値カテゴリ取得時に作成したStatusを引数に渡し、Driverのバージョンを付加して、Descriptionを返却します。
        /// </summary>
        /// <param name="strDeviceDesc">プロパティのDescription</param>
        /// <param name="strUpdated">ファイルのUpdate日時</param>
        public virtual string CreateDeviceDescription(string strDeviceDesc ,string strUpdated)
        {
            // EPSONを取り除く
            string strMivolix = "MIVOLIX";
            // ドライバーの略称を作成
            string strDesc = strDeviceDesc;
            // Throws NullReferenceException when strDeviceDesc is null. When "MIVOLIX" is present,
            // only the text after its first occurrence is kept and trimmed, so a description such
            // as "MIVOLIX POSPrinter TM" becomes "POSPrinter TM", and later "Printer TM".
            int iRet = strDeviceDesc.IndexOf(strMivolix);

            if (iRet != -1)
            {
                strDesc = strDeviceDesc.Substring(iRet + strMivolix.Length);
                strDesc = strDesc.Trim();
            }

            // Replace changes every occurrence of the word, not just the first.
            if (strDesc.IndexOf("POSPrinter") != -1)
            {
                strDesc = strDesc.Replace("POSPrinter", "Printer");
            }

            // ドライバーを作成
            StringBuilder sb = new StringBuilder();

            // The shortened description is followed by fixed driver text and the
            // m_iDevelopmentStart value.
            sb.Append(strDesc);
            sb.Append(" Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION ");

            sb.Append(Convert.ToString(m_iDevelopmentStart));

            // strUpdated is appended as the end of a range only when it differs from the start and
            // parses to a larger number. With a start of 100, "105" gives "100-105", while "100"
            // or "99" give just "100". int.Parse runs only when the strings differ and throws on
            // text that is not a number.
            if (!strUpdated.Equals(Convert.ToString(m_iDevelopmentStart)) && int.Parse(strUpdated) > m_iDevelopmentStart)
            {
                sb.Append("-");
                sb.Append(strUpdated);
            }

            return sb.ToString();
        }

        /// <summary>
        /// オフラインコマンドの送信処理を行うかを設定します。
        /// </summary>
        /// <param name="bOfflineCommandExecute">オフラインコマンドの送信有無（true：有り、false：無し）</param>
        public virtual void SetOfflineCommandExecute(bool bOfflineCommandExecute)
        {
            // CreateStatisticsInstance reads this flag, so it must be set before that call to have
            // any effect.
            m_bOfflineCommandExecute = bOfflineCommandExecute;
        }
    }
}
