/*
 * Part of an abstract printer service. It reads command-builder, statistics and firmware class and
 * assembly names from the device XML into fields, then builds and tears down the port object
 * through a factory type loaded by reflection. It also runs the enable and disable sequence: it
 * registers the state listener with a bit mask, initializes statistics, resumes or suspends the
 * async thread, and waits a bounded time for queued output. The rest covers error-state counting,
 * setters for the panel switch and barcode options, health-check prints, flushing buffered rotate,
 * transaction and page-mode data, station mapping and barcode parameter checks. All of this works
 * on shared instance fields, and InitializeStatistics reads the port and port struct that
 * CreateCommInstance sets, so those must exist before it runs.
 */
using System;
using System.IO;

using System.Reflection;
using System.Threading;

using Microsoft.PointOfService;
using Opos.PointOfService.BasicShimServiceObjects;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.io;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001;

using jp.co.mivolix.upos.core.v1_14_0001T1.firm;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Service.jp.co.mivolix.upos;
using CommHelper = jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommHelper;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
    public abstract partial class CommonPrinterService : PosPrinterShimBasic, BaseAccessToService, CheckHealthCallback, CheckHealthCallbackInteractive, BaseConfigProperties, BaseNotifyFirmProcess, BaseFirmEventListener, BaseGetConfirmState
    {
        /// <summary>
        /// A cast of -1 to ErrorCode, used below as the code for every wrapped internal failure,
        /// which keeps such failures apart from the named codes Illegal and NoService.
        /// </summary>
        private const ErrorCode ErrorCodeInternalFailure = (ErrorCode)(-1);

        #region PrinterCommandMaker生成


        /// <summary>
        /// 【内部制御】 コマンド作成クラスを変数に設定する。(XMLより)
        /// </summary>
        protected virtual void GetCommandClassName()
        {
            // Tries a single shared set of creator names first and falls back to per-station
            // (Jrn/Rec/Slp) names when the shared set is incomplete; any exception during a read
            // block is rethrown wrapped with a message naming that block.
            try
            {
                // Every key read here comes from the "PrinterCommand" section of the device XML
                // held in m_objXMLDeviceInfo.
                m_strXmlCmdSetClass         = m_objXMLDeviceInfo.GetValue("PrinterCommand", "CommandSetter");
                m_strXmlNormalClass         = m_objXMLDeviceInfo.GetValue("PrinterCommand", "NormalCommandCreator");
                m_strXmlTransClass          = m_objXMLDeviceInfo.GetValue("PrinterCommand", "TransactionCommandCreator");
                m_strXmlRotateClass         = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RotateCommandCreator");
                m_strXmlPageModeClass       = m_objXMLDeviceInfo.GetValue("PrinterCommand", "PageModeCommandCreator");
                // Only the first four names decide the style; the page-mode name is read but not
                // tested. Example: CommandSetter "X" with NormalCommandCreator "" sets all four
                // fields to null, which later sends control into the per-station branch.
                if (0 == m_strXmlCmdSetClass.Length        || 0 == m_strXmlNormalClass.Length       ||
                    0 == m_strXmlTransClass.Length         || 0 == m_strXmlRotateClass.Length)
                {
                    // 何も記載されていない場合は１節スタイルと判断し、
                    // 処理をスキップし、１節スタイル用の命令作成クラスの読み出しへ進む。
                    m_strXmlCmdSetClass         = null;
                    m_strXmlNormalClass         = null;
                    m_strXmlTransClass          = null;
                    m_strXmlRotateClass         = null;
                }
                else
                {
                    // Reflection用の自クラスのアセンブリのフルパスの取得
                    m_strXmlCmdSetClassAssem    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "CommandSetterAssem");
                    // Shared assembly names are read only when the shared class names are
                    // complete; the per-station assembly arrays are left untouched on this path.
                    m_strXmlNormalClassAssem    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "NormalCommandCreatorAssem");
                    m_strXmlTransClassAssem     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "TransactionCommandCreatorAssem");
                    m_strXmlRotateClassAssem    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RotateCommandCreatorAssem");
                    m_strXmlPageModeClassAssem     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "PageModeCommandCreatorAssem");
                }
            }
            catch (Exception s)
            {
                // Any failure in the shared read, including a null return whose Length is then
                // read, surfaces as the internal failure code with "All" in the message.
                throw new PosControlException("GetCommandClassName All", ErrorCodeInternalFailure, s);
            }

            // m_strXmlCmdSetClass is null at this point exactly when the shared set was found
            // incomplete above, so only that case reads per-station names.
            if (null == m_strXmlCmdSetClass)
            {
                try
                {
                    // Journal entries are stored at the journal slot of each per-station array, so
                    // later code can index by station.
                    m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexJournal]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnCommandSetter");
                    m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexJournal]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnNormalCommandCreator");
                    m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexJournal]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnTransactionCommandCreator");
                    m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexJournal]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnRotateCommandCreator");
                    m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexJournal] = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnPageModeCommandCreator");
                    // Unlike the shared check, all five names, page mode included, must be
                    // non-empty for a station to keep them.
                    if (0 == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexJournal].Length  || 0 == m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexJournal].Length  ||
                        0 == m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexJournal].Length   || 0 == m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexJournal].Length || 0 == m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexJournal].Length)
                    {
                        // A station with any missing name is blanked to empty strings rather than
                        // null, marking it as having no command classes while keeping later Length
                        // tests valid.
                        m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexJournal]    = "";
                        m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexJournal]    = "";
                        m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexJournal]     = "";
                        m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexJournal]    = "";
                        m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexJournal]  = "";
                    }
                }
                catch (Exception s)
                {
                    // The message tag identifies which station's read failed; the receipt and slip
                    // blocks below follow the same pattern.
                    throw new PosControlException("GetCommandClassName Journal", ErrorCodeInternalFailure, s);
                }

                try
                {
                    // Receipt names follow the same all-five-or-nothing rule as the journal block.
                    m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexReceipt]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetter");
                    m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexReceipt]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecNormalCommandCreator");
                    m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexReceipt]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecTransactionCommandCreator");
                    m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexReceipt]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecRotateCommandCreator");
                    m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexReceipt]   = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecPageModeCommandCreator");
                    if (0 == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexReceipt].Length   || 0 == m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexReceipt].Length ||
                        0 == m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexReceipt].Length    || 0 == m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexReceipt].Length || 0 == m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexReceipt].Length)
                    {
                        m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexReceipt]    = "";
                        m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexReceipt]    = "";
                        m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexReceipt]     = "";
                        m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexReceipt]    = "";
                        m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexReceipt]  = "";
                    }
                }
                catch (Exception s)
                {
                    // Wrapped with "Receipt" so a failure here can be told apart from the journal
                    // and slip reads.
                    throw new PosControlException("GetCommandClassName Receipt", ErrorCodeInternalFailure, s);
                }

                try
                {
                    // Slip names follow the same all-five-or-nothing rule.
                    m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexSlip]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpCommandSetter");
                    m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexSlip]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpNormalCommandCreator");
                    m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexSlip]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpTransactionCommandCreator");
                    m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexSlip]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpRotateCommandCreator");
                    m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexSlip]  = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpPageModeCommandCreator");
                    if (0 == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexSlip].Length   || 0 == m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexSlip].Length ||
                        0 == m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexSlip].Length    || 0 == m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexSlip].Length || 0 == m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexSlip].Length)
                    {
                        m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexSlip]    = "";
                        m_astrXmlNormalClass[Definitions.StationIndexInfo.StationIndexSlip]    = "";
                        m_astrXmlTransClass[Definitions.StationIndexInfo.StationIndexSlip]     = "";
                        m_astrXmlRotateClass[Definitions.StationIndexInfo.StationIndexSlip]    = "";
                        m_astrXmlPageModeClass[Definitions.StationIndexInfo.StationIndexSlip]  = "";
                    }
                }
                catch (Exception s)
                {
                    // Wrapped with "Slip" for the same reason as the other station blocks.
                    throw new PosControlException("GetCommandClassName Slip", ErrorCodeInternalFailure, s);
                }

                // Throws NoService when no station produced a setter name at all.
                if ((null == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexJournal]) &&
                    (null == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexReceipt]) &&
                    (null == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexSlip]))
                {
                    // 名称が取得できなかった場合はXMLに記載なしとして
                    // 例外を返す
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                // When every station was blanked, no station can build commands, so NoService is
                // raised. Example: journal missing one name, receipt missing one and slip missing
                // one gives three empty setters and this throw; one complete station is enough to
                // continue.
                if ((0 == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexJournal].Length) &&
                    (0 == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexReceipt].Length) &&
                    (0 == m_astrXmlCmdSetClass[Definitions.StationIndexInfo.StationIndexSlip].Length))
                {
                    // 名称が空として取得できた場合はXMLに記載なしとして
                    // 例外を返す
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }

                // All fifteen per-station assembly names are read in one block; an
                // IllegalParameterException from any key ends the block silently, so the entries
                // after that key keep whatever values they held before.
                try
                {
                    // Reflection用の自クラスのアセンブリのフルパスの取得
                    m_astrXmlCmdSetClassAssem[Definitions.StationIndexInfo.StationIndexJournal]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnCommandSetterAssem");
                    m_astrXmlNormalClassAssem[Definitions.StationIndexInfo.StationIndexJournal]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnNormalCommandCreatorAssem");
                    m_astrXmlTransClassAssem[Definitions.StationIndexInfo.StationIndexJournal]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnTransactionCommandCreatorAssem");
                    m_astrXmlRotateClassAssem[Definitions.StationIndexInfo.StationIndexJournal]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnRotateCommandCreatorAssem");
                    m_astrXmlPageModeClassAssem[Definitions.StationIndexInfo.StationIndexJournal]  = m_objXMLDeviceInfo.GetValue("PrinterCommand", "JrnPageModeCommandCreatorAssem");
                        
                    m_astrXmlCmdSetClassAssem[Definitions.StationIndexInfo.StationIndexReceipt]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecCommandSetterAssem");
                    m_astrXmlNormalClassAssem[Definitions.StationIndexInfo.StationIndexReceipt]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecNormalCommandCreatorAssem");
                    m_astrXmlTransClassAssem[Definitions.StationIndexInfo.StationIndexReceipt]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecTransactionCommandCreatorAssem");
                    m_astrXmlRotateClassAssem[Definitions.StationIndexInfo.StationIndexReceipt]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecRotateCommandCreatorAssem");
                    m_astrXmlPageModeClassAssem[Definitions.StationIndexInfo.StationIndexReceipt]  = m_objXMLDeviceInfo.GetValue("PrinterCommand", "RecPageModeCommandCreatorAssem");
                        
                    m_astrXmlCmdSetClassAssem[Definitions.StationIndexInfo.StationIndexSlip]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpCommandSetterAssem");
                    m_astrXmlNormalClassAssem[Definitions.StationIndexInfo.StationIndexSlip]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpNormalCommandCreatorAssem");
                    m_astrXmlTransClassAssem[Definitions.StationIndexInfo.StationIndexSlip]     = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpTransactionCommandCreatorAssem");
                    m_astrXmlRotateClassAssem[Definitions.StationIndexInfo.StationIndexSlip]    = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpRotateCommandCreatorAssem");
                    m_astrXmlPageModeClassAssem[Definitions.StationIndexInfo.StationIndexSlip]  = m_objXMLDeviceInfo.GetValue("PrinterCommand", "SlpPageModeCommandCreatorAssem");
                }
                catch (IllegalParameterException) {}
            }
        }

        /// <summary>
        /// 【内部制御】 イメージ制御クラスを変数に設定する。(XMLより)
        /// </summary>
        protected virtual void GetImageClassName()
        {
        }

        /// <summary>
        /// 【内部制御】 バーコード制御クラスを変数に設定する。(XMLより)
        /// </summary>
        protected virtual void GetBarCodeClassName()
        {
        }

        /// <summary>
        /// 【内部制御】 統計情報クラスを変数に設定する。(XMLより)
        /// </summary>
        protected virtual void GetStatisticsClassName()
        {
            // Reads the statistics class and its assembly from the "Common" section; both reads
            // finish before the emptiness check.
            try
            {
                // アセンブリなしで取得
                m_strXmlStatisticsClass         = m_objXMLDeviceInfo.GetValue("Common", "Statistics");
                // Reflection用の自クラスのアセンブリのフルパスの取得
                m_strXmlStatisticsClassAssem    = m_objXMLDeviceInfo.GetValue("Common", "StatisticsAssem");

                // An empty statistics class name is treated as not configured and reported as
                // NoService.
                if (m_strXmlStatisticsClass.Length == 0)
                {
                    // 名称が空として取得できた場合はXMLに記載なしとして
                    // 例外を返す
                    throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
                }
            }
            catch (PosControlException s)
            {
                // Rethrown as is so the NoService above is not rewrapped by the general catch
                // below as an internal failure.
                throw s;
            }
            catch (Exception s)
            {
                // Any other failure, such as a null value whose Length is read, becomes the
                // internal failure code.
                throw new PosControlException("GetStatisticsClassName", ErrorCodeInternalFailure, s);
            }
        }

        /// <summary>
        /// 【内部制御】 ファームウェアダウンロードクラスを変数に設定する。(XMLより)
        /// </summary>
        protected virtual void GetFirmwareClassName()
        {
            // Reads the firmware class and assembly names from the "Common" section; read errors
            // are wrapped, while an empty name is handled after the try.
            try
            {
                // アセンブリなしで取得
                m_strXmlFirmwareClass       = m_objXMLDeviceInfo.GetValue("Common", "Firmware");
                // Reflection用の自クラスのアセンブリのフルパスの取得
                m_strXmlFirmwareClassAssem  = m_objXMLDeviceInfo.GetValue("Common", "FirmwareAssem");
            }
            catch (Exception s)
            {
                throw new PosControlException("GetFirmwareClassName", ErrorCodeInternalFailure, s);
            }

            // An empty firmware class name is not an error; it only clears m_bCapFirmwareSupport,
            // and this method never sets that flag back to true.
            if (0 == m_strXmlFirmwareClass.Length)
            {
                // 名称が取得できなかった場合はファームウェア非対応とする
                m_bCapFirmwareSupport = false;
            }
        }
        #endregion

        #region ポート関連

        /// <summary>
        /// 【内部制御】 ポートインスタンスを生成する。(XMLよりポートインスタンスのクラス名を取得し、CreateInstance)
        /// </summary>
        protected virtual void CreateCommInstance()
        {
            // Builds the port init struct from m_objEntry, then loads the factory assembly by
            // name, finds the factory type and its CreateInstance(PortInitStruct) overload, and
            // calls it.
            try
            {
                // ポート構造体を生成
                m_objPortInitStruct = CommHelper.GetIoStruct(m_objEntry);

                // Reflection用の自クラスのアセンブリのフルパスの取得

                MethodInfo objMethod = Assembly
                                            .Load(m_strXmlPortControlFactoryClassAssem)
                                                .GetType(m_strXmlPortControlFactoryClass)
                                                    .GetMethod("CreateInstance", new Type[] { typeof(PortInitStruct) });
                // Invoke is given a null target, so CreateInstance must be static; the returned
                // object is cast to BasePortControl.
                m_objPort = (BasePortControl)objMethod.Invoke(null, new Object[] { m_objPortInitStruct });
            }
            catch (Exception s)
            {
                // Every failure on the reflection path is reported as NoService. This includes an
                // assembly that cannot load, a type or method not found (GetType and GetMethod
                // return null, so the next call throws), and a cast that does not fit.
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService, s);
            }

            // The factory call can succeed yet return null, which is also reported as NoService.
            if (m_objPort == null)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }
        }

        /// <summary>
        /// 【内部制御】 ポートインスタンスを削除する。(DeleteInstance呼び出し)
        /// </summary>
        protected virtual void DeleteCommInstance()
        {
            // The factory's DeleteInstance is called only when a port exists, and it receives the
            // same init struct used at creation, so that struct must still be set here.
            if (m_objPort != null)
            {
                try
                {
                    MethodInfo objMethod = Assembly
                                                .Load(m_strXmlPortControlFactoryClassAssem)
                                                    .GetType(m_strXmlPortControlFactoryClass)
                                                        .GetMethod("DeleteInstance", new Type[] { typeof(PortInitStruct) });
                    // Exceptions from loading or invoking are ignored so teardown always reaches
                    // the field reset below.
                    objMethod.Invoke(null, new Object[] { m_objPortInitStruct });
                }
                catch (Exception)
                {
                }
            }
            // Both fields are cleared in every case, so a second call does nothing and a later
            // CreateCommInstance starts from scratch.
            m_objPort           = null;
            m_objPortInitStruct = null;
        }
        #endregion

        // ########    ########    内部制御クラス    ########    ########
        #region 内部制御クラス

        /// <summary>
        /// プロパティ情報解析クラスの生成(UPOSEntryの作成。ユーザー登録プロパティがデフォルト値に変換される)
        /// </summary>
        /// <param name="objProperties">プロパティ設定クラス</param>
        protected void CreateUPOSEntry(BaseConfigProperties objProperties)
        {
            // The entry is assigned before CreateEntry runs. On IllegalParameterException it is
            // set back to null, which CreateCommInstance then passes on to CommHelper.GetIoStruct.
            // Other exceptions propagate and leave the partly built entry assigned.
            m_objEntry = new UPOSEntry();
            try
            {
                m_objEntry.CreateEntry(objProperties);
            }
            catch (IllegalParameterException)
            {
                m_objEntry = null;
            }
        }
        #endregion

        // ########    ########    電源関連制御    ########    ########
        #region 電源関連

        /// <summary>
        /// 【ダウンロード関連】 ビットイメージ保存部ビットイメージをダウンロードするためのデータを返す。
        /// </summary>
        /// <returns>ビットイメージをダウンロードする為のデータ</returns>
        protected virtual byte[] GetDownloadImageData()
        {
            // Collects image-setting commands for every station that has a bitmap setting object.
            // For each one it probes image numbers 1 to 20 and keeps only those whose command type
            // is 257, 289 or 290. Example: receipt images 1 and 3 of type 257 produce
            // sheet+setting1+sheet+setting3.
            MemoryStream objSetCommand = new MemoryStream();
            for (int iStationIndex = 0; iStationIndex < m_aobjSetBitmap.Length; iStationIndex++)
            {
                if (m_aobjSetBitmap[iStationIndex] != null)
                {
                    // The command setter at the same station index is used outside the inner try,
                    // so any station with a bitmap object also needs a command setter.
                    byte[] cmdSelectSheet = m_aobjCommandSetter[iStationIndex].GetCommandSelectSettingSheet(iStationIndex);
                    int iCode = 0;
                    // Image numbers run from 1 to 20 inclusive.
                    for (int iNo = 1; iNo <= 20; iNo++)
                    {
                        try
                        {
                            // An exception for one image number skips only that number; the loop
                            // goes on to the next.
                            iCode = m_aobjSetBitmap[iStationIndex].GetImageCommandType(iNo);
                            switch (iCode)
                            {
                                case 257:
                                case 289:
                                case 290:
                                        // The select-sheet command is written before each
                                        // qualifying image, not once per station, so every setting
                                        // command follows its own sheet selection.
                                        objSetCommand.Write(cmdSelectSheet, 0, cmdSelectSheet.Length);
                                        byte[] cmdSetting = m_aobjSetBitmap[iStationIndex].GetSettingCommand(iNo);
                                        objSetCommand.Write(cmdSetting, 0, cmdSetting.Length);
                                        break;
                                default:
                                    break;
                            }
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                    }
                }
            }
            // Returns an empty array when no station has a qualifying image.
            return objSetCommand.ToArray();
        }

        /// <summary>
        /// 【イベント関連】 エラーステート情報をセットする。
        /// </summary>
        /// <param name="iState">通知内容</param>
        protected virtual void SetErrorCount(int iState)
        {
            // Maps each notification code to one error-state bit and one statistics counter, and
            // counts only while that bit is clear, so a repeated notification counts once until
            // code 0 resets the state. Example: 5002 twice counts 2009 and sets bit 2 the first
            // time; the second call sees bit 2 set and does nothing.
            int iErrorState = m_objDeviceSetting.GetErrorState();

            switch (iState)
            {
                case 5004:
                    // Code 5004 is counted only when the cover is reported closed and bit 1 is
                    // clear.
                    if (!m_objProperties.GetCoverOpen() && ((iErrorState & 1) == 0))
                    {
                        m_objServiceHelper.CountData(2006, 1);
                        m_objDeviceSetting.SetErrorState(1);
                    }
                    break;
                case 5002:
                    if ((iErrorState & 2) == 0)
                    {
                        m_objServiceHelper.CountData(2009, 1);
                        m_objDeviceSetting.SetErrorState(2);
                    }
                    break;
                case 5003:
                    // Both flags start false so the offline test below is false unless the confirm
                    // state is actually read.
                    bool bRecOffline = false, bSlpOffline = false;
                    // With the cover open, code 5003 is never counted. It sets m_bClearError,
                    // except during offline command execution when neither the receipt nor the
                    // slip reports offline; that case breaks out with no change.
                    if (m_objProperties.GetCoverOpen())
                    {
                        if (m_bOfflineCommandExecute == true)
                        {
                            // 紙無し＋カバーオープンのことがあるのでチェック
                            PrinterStatePropStruct objStatus = m_objConfirmState.GetPrinterPropStruct();
                            bRecOffline = objStatus.GetRecOffline();
                            bSlpOffline = objStatus.GetSlpOffline();

                            if (!(bRecOffline || bSlpOffline))
                            {
                                // 紙有 + カバーオープンで何もしない。
                                break;
                            }
                        }

                        // Reached with the cover open either outside offline execution or when a
                        // station reports offline; it exits before the counting below.
                        m_bClearError = true;
                        break;
                    }
                    // With the cover closed, code 5003 counts 2003 once and sets bit 4.
                    if ((iErrorState & 4) == 0)
                    {
                        m_objServiceHelper.CountData(2003, 1);
                        m_objDeviceSetting.SetErrorState(4);
                    }
                    break;
                case 5001:
                    // Code 5001 counts 2010 once and sets bit 8.
                    if ((iErrorState & 8) == 0)
                    {
                        m_objServiceHelper.CountData(2010, 1);
                        m_objDeviceSetting.SetErrorState(8);
                    }
                    break;
                case 0:
                    // Code 0 writes a zero state only when some bit is set, which re-arms the
                    // counting for every code above.
                    if (0 != iErrorState)
                    {
                        m_objDeviceSetting.SetErrorState(0);
                    }
                    break;
                default:
                    break;
            }
        }
        #endregion

        // ########    ########    パネルスイッチ制御    ########    ########
        #region パネルスイッチ制御

        /// <summary>
        /// 【ファームウェア関連】 パネルスイッチを制御する
        /// </summary>
        /// <param name="iData">1=(有効)／0=(無効)</param>
        protected virtual void SetPanelSwitch(int iData)
        {
            // Only 0 and 1 are accepted; anything else is Illegal with extended code 1004.
            if ((0 != iData) && (1 != iData))
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            bool    bOnOff  = true;
            byte[]  cmd     = null;

            if (0 == iData)
            {
                bOnOff = false;
            }

            // The command always comes from the receipt station's command setter, whatever station
            // is current, and is then sent to the station held in m_objPrinterSetting.
            cmd = m_aobjCommandSetter[Definitions.StationIndexInfo.StationIndexReceipt].GetCommandPanelSwitch(bOnOff);

            // An empty command means the setter cannot build a panel-switch command, so the call
            // fails as Illegal.
            if (0!=cmd.Length)
            {
                SendOutputCommand(m_objPrinterSetting.GetStation(), cmd, true, true);
            }
            else
            {
                throw new PosControlException("The 1st parameter is illegal.", ErrorCode.Illegal);
            }
        }
        #endregion

        // ########    ########    バーコード設定    ########    ########
        #region バーコード設定

        /// <summary>
        /// 【バーコード関連】 CODE128バーコード印刷指定を行う。※XPressと差異あり
        /// </summary>
        /// <param name="iData">
        /// <table>
        /// <tr><th>値</th><th>説明</th></tr>
        /// <tr><td>0</td><td>キャラクタセットA使用。制御コード使用可。</td></tr>
        /// <tr><td>1</td><td>キャラクタセットB使用。</td></tr>
        /// <tr><td>2</td><td>キャラクタセットC使用。</td></tr>
        /// </table>
        /// </param>
        protected virtual void SetCode128Type(int iData)
        {
            // Accepts only 0, 1 or 2, matching the three character sets in the parameter table.
            if (0 != iData && 1 != iData && 2 != iData)
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            try
            {
                // Checks that CODE128 is allowed on the current station. A failure is rethrown as
                // Illegal with extended code 1003, keeping the original exception as inner.
                CheckBarCodeType(m_objPrinterSetting.GetStation(), Constants.PTR_BCS_CODE128);
            }
            catch (PosControlException s)
            {
                throw new PosControlException("Function is not supported.", ErrorCode.Illegal, 1003, s);
            }

            // The type is stored only after both the range check and the support check pass, so a
            // failed call leaves the previous value.
            m_iCode128Type = iData;
        }

        /// <summary>
        /// 【バーコード関連】 バイナリ変換を行う/行わない を設定する。
        /// </summary>
        /// <param name="iData">
        /// <table>
        /// <tr><th>値</th><th>説明</th></tr>
        /// <tr><td>0</td><td>印刷時にレシートステーションでバイナリ変換を行う。</td></tr>
        /// <tr><td>1</td><td>印刷時にスリップステーションでバイナリ変換を行う。</td></tr>
        /// <tr><td>2</td><td>印刷時にバイナリ変換を行わない。</td></tr>
        /// </table>
        /// </param>
        protected virtual void SetBinaryConversionType(int iData)
        {
            // Same 0 to 2 range check as SetCode128Type, but with no station support check.
            if (0 != iData && 1 != iData && 2 != iData)
            {
                throw new PosControlException("The 2nd parameter is illegal.", ErrorCode.Illegal, 1004);
            }
            // Stored as given; the value is only read at print time.
            m_iBinaryConversion = iData;
        }

        #endregion

        #region インスタンス プロパティ取得

        /// <summary>
        /// 【その他】 確認情報クラスを返す
        /// </summary>
        /// <returns>ConfirmStateクラス</returns>
        public virtual BaseConfirmState GetConfirmState()
        {
            // GetConfirmState and GetConfirmStateCommon both return this same m_objConfirmState
            // instance.
            return m_objConfirmState;
        }

        /// <summary>
        /// 【その他】 共通動作用確認情報クラスを返す
        /// </summary>
        /// <returns>ConfirmStateクラス</returns>
        public virtual BaseConfirmState GetConfirmStateCommon()
        {
            return m_objConfirmState;
        }

        /// <summary>
        /// プリンタプロパティ値を保持するインスタンスを返します。
        /// </summary>
        /// <returns>プリンタプロパティクラスFactory</returns>
        public virtual BasePrinterSetting GetPrinterSetting()
        {
            // Returns m_objDeviceSetting, the same object SetErrorCount reads and writes error
            // state on.
            return m_objDeviceSetting;
        }
        #endregion

        #region 印刷ユーティリティ

        /// <summary>
        /// 【印刷制御】 プロパティに設定された情報から、各ステーションにおけるフォント情報を設定する。
        /// </summary>
        /// <param name="iStationIndex">Station番号(Journal/Receipt/Slip)</param>
        protected virtual void SetCharcterFontInfo(int iStationIndex)
        {
            // Dispatches to the per-station font setup; any index other than the three stations is
            // ignored without error.
            switch (iStationIndex)
            {
                case Definitions.StationIndexInfo.StationIndexJournal:
                    SetJrnCharcterFontInfo();
                    break;

                case Definitions.StationIndexInfo.StationIndexReceipt:
                    SetRecCharcterFontInfo();
                    break;

                case Definitions.StationIndexInfo.StationIndexSlip:
                    SetSlpCharcterFontInfo();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// プロパティに設定された情報から、PrinterSettingに情報をセットする,
        /// Journal/Receipt/Slipプロパティとのリンク記載はここに。
        /// </summary>
        /// <param name="iStationIndex">Station番号(Journal/Receipt/Slip)</param>
        protected virtual void SetPrinterSetting(int iStationIndex)
        {
            // Registers this station's setting object with the printer setting; iStationIndex must
            // be a valid index into m_aobjStationSetting.
            m_objPrinterSetting.SetStationSettingObject(iStationIndex, m_aobjStationSetting[iStationIndex]);
        }
        #endregion

        #region 印刷ユーティリティ 解放クラス

        /// <summary>
        /// イメージからの印字時に利用するイメージ制御クラスを破壊する。
        /// </summary>
        protected virtual void DeleteImageCommandStruct()
        {
            // Before each image info is set to null, SetStationIndex selects that station, receipt
            // first and then slip; the journal index is never visited.
            if (null != m_objImageCommandControl)
            {
                m_objImageCommandControl.SetStationIndex(Definitions.StationIndexInfo.StationIndexReceipt);
                m_objImageCommandControl.SetImageCommandInfo(null);

                m_objImageCommandControl.SetStationIndex(Definitions.StationIndexInfo.StationIndexSlip);
                m_objImageCommandControl.SetImageCommandInfo(null);
            }
            // The control reference is dropped even when it was already null, so repeated calls
            // are harmless.
            m_objImageCommandControl = null;
        }
        #endregion

        #region デバイス初期化処理

        /// <summary>
        /// 【バーコード関連】 バーコード情報初期化をする。
        /// </summary>
        protected virtual void InitializeBarCodeSetting()
        {
            // Barcode setup consists only of rebuilding the barcode list.
            SetBarCodeList();
        }

        /// <summary>
        /// 【初期化関連】 統計情報の初期化をする。
        /// </summary>
        protected virtual void InitializeStatistics()
        {
            // Only when the XML enables statistics: sets the capability, builds the data struct
            // from the statistics class names, serial number, firmware version, port type and
            // device name, creates the statistics instance on the port, and adds the claim errors
            // gathered so far. This needs m_objPrinterInit, m_objPortInitStruct and m_objPort to
            // be set.
            if (m_bXmlSupportStats == true)
            {
                m_objServiceHelper.SetCapability(m_bXmlSupportStats, m_bXmlSupportStats);
                m_objServiceHelper.CreateDataStruct(m_strXmlStatisticsClass, m_strXmlStatisticsClassAssem, m_objPrinterInit.GetSerialNo(), m_objPrinterInit.GetFirmVersion(), m_objPortInitStruct.GetPortType(), m_strPhysicalDeviceName);
                m_objServiceHelper.CreateStatisticsInstance(m_objPort);
                m_objServiceHelper.CountData(1012, m_iClaimErrorCount);
            }
            // The claim-error count is reset in every case, so errors are never carried into a
            // later initialization even when statistics are off.
            m_iClaimErrorCount = 0;
        }

        /// <summary>
        /// 【初期化関連】 統計情報の破壊をする。
        /// </summary>
        protected virtual void DeleteStatistics()
        {
            // Data is saved before the instance is deleted, since deleting first would lose what
            // has not been saved.
            m_objServiceHelper.SaveStatisticsData(true);
            m_objServiceHelper.DeleteStatisticsInstance();
        }

        /// <summary>
        /// 【確認制御】 デバイスステータスを更新する。
        /// </summary>
        protected virtual void DeviceStatusUpdate()
        {
            // Base mask 152 sets bits 8, 16 and 128 every time. Bits 1 and 2 follow the power and
            // cartridge notify properties, bits 4, 64 and 256 follow the printer's other-function
            // flags, and bit 32 is set when a journal is present. Example: power notify on,
            // journal present and only flag 64 give 152|1|32|64 = 249.
            int iMask = 152;
            int iCartridgeNotice = m_objProperties.GetCartridgeNotify();

            if (Constants.PTR_CN_ENABLED == m_objProperties.GetPowerNotify()) 
            {
                iMask |= 1;
            }

            if (Constants.PTR_CN_ENABLED == iCartridgeNotice)
            {
                iMask |= 2;
            }

            if ((m_objPrinterInit.GetOtherFunction() & 33554432) == 33554432)
            {
                iMask |= 4;
            }

            if (GetCapPresent(Constants.PTR_S_JOURNAL))
            {
                iMask |= 32;
            }

            if ((m_objPrinterInit.GetOtherFunction() & 64) == 64)
            {
                iMask |= 64;
            }

            if ((m_objPrinterInit.GetOtherFunction() & 256) == 256)
            {
                iMask |= 256;
            }

            try
            {
                // Registers UpdateState with the mask; an IllegalParameterException is rethrown as
                // the internal failure code.
                m_objConfirmState.AddStateListener(UpdateState, iMask,true);
            }
            catch (IllegalParameterException s)
            {
                throw new PosControlException(s.GetMessage(), ErrorCodeInternalFailure, 0, s);
            }

            // Fires the flag-when-idle event using the current FlagWhenIdle property value right
            // after registration.
            FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());

            // The initial status notification is sent only once; this file never clears
            // m_bInitNotifyStatusUpdate, so later enables skip it.
            if (m_bInitNotifyStatusUpdate == false)
            {
                m_objConfirmState.NotifyStatusUpdate(UpdateState);
                m_bInitNotifyStatusUpdate = true;
            }

            InitializeImageSetting();

            // Marks registration as done so EnableDevice skips repeating it; DisableDevice clears
            // this flag.
            m_bStatusUpdateDone = true;
        }

        /// <summary>
        /// 【確認制御】 デバイスを有効にする。
        /// </summary>
        protected virtual void EnableDevice()
        {
            // When DeviceStatusUpdate has not run since the last disable, this repeats the same
            // mask building, registration, idle-event firing and one-time notification.
            if (!m_bStatusUpdateDone)
            {
                int iMask = 152;
                int iCartridgeNotice = m_objProperties.GetCartridgeNotify();

                if (Constants.PTR_CN_ENABLED == m_objProperties.GetPowerNotify())
                {
                    iMask |= 1;
                }

                if (Constants.PTR_CN_ENABLED == iCartridgeNotice)
                {
                    iMask |= 2;
                }

                if ((m_objPrinterInit.GetOtherFunction() & 33554432) == 33554432)
                {
                    iMask |= 4;
                }

                if (GetCapPresent(Constants.PTR_S_JOURNAL))
                {
                    iMask |= 32;
                }

                if ((m_objPrinterInit.GetOtherFunction() & 64) == 64)
                {
                    iMask |= 64;
                }

                if ((m_objPrinterInit.GetOtherFunction() & 256) == 256)
                {
                    iMask |= 256;
                }

                try
                {
                    m_objConfirmState.AddStateListener(UpdateState, iMask, true);
                }
                catch (IllegalParameterException s)
                {
                    throw new PosControlException(s.GetMessage(), ErrorCodeInternalFailure, 0, s);
                }

                FireFlagWhenIdleEvent(m_objProperties.GetFlagWhenIdle());
                if (m_bInitNotifyStatusUpdate == false)
                {
                    m_objConfirmState.NotifyStatusUpdate(UpdateState);
                    m_bInitNotifyStatusUpdate = true;
                }

            }

            // The returned version is discarded.
            jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();

            // Both modes resume the async thread. Only the non-compatible mode, and only while
            // m_bInitialized is false, then runs property, command, image, barcode and statistics
            // setup in that order; this file never sets m_bInitialized.
            if (!m_bCompatibleMode)
            {
                m_objAsyncThread.ResumeThread();
                if (!m_bInitialized)
                {
                    UpdateProperties();
                    UpdateUsingCommand();
                    InitializeImageSetting();
                    InitializeBarCodeSetting();
                    InitializeStatistics();
                }
            }
            else if (m_bCompatibleMode)
            {
                m_objAsyncThread.ResumeThread();
            }
        }

        /// <summary>
        /// 【確認制御】 デバイスを無効にする。
        /// </summary>
        protected virtual void DisableDevice()
        {
            long lBase;
            object objSync;

            //UpdateStatusリスナ、応答受信リスナを削除する
            jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion();
            // Cleared first so the next EnableDevice registers the state listener again.
            m_bStatusUpdateDone = false;

            try
            {
                // A failed listener removal is fatal only in compatible mode; otherwise it is
                // ignored and disabling goes on.
                m_objConfirmState.RemoveStateListener(UpdateState);
            }
            catch (IllegalParameterException s)
            {
                if (m_bCompatibleMode)
                {
                    throw new PosControlException(s.GetMessage(), ErrorCodeInternalFailure, 0, s);
                }
            }

            if (!m_bCompatibleMode)
            {
                try
                {
                    // The printer response listener is removed only in non-compatible mode, and a
                    // failed removal is ignored.
                    m_objResponseAnalyzer.RemovePrinterResponseListener(NotifyPrinterResponse);
                }
                catch (IllegalParameterException) { }
            }

            m_objProperties.SetPowerState(2000);
            // The suspend request only starts the stop; the loop below waits for it to take effect
            // or for the queue to drain.
            m_objAsyncThread.SuspendThread();

            // DateTime ticks are 100 ns, so dividing by 10000 gives milliseconds.
            lBase       = System.DateTime.Now.Ticks / 10000L;
            objSync     = new object();
            lock (objSync)
            {
                // Polls every 25 ms for at most twice m_lXmlTransmitTimeout milliseconds, and
                // leaves early once the thread reports suspended or the data queue has nothing in
                // process. Example: a timeout of 3000 allows about 6000 ms of waiting.
                while ((lBase + (m_lXmlTransmitTimeout * 2)) >= (System.DateTime.Now.Ticks / 10000L))
                {
                    if (m_objAsyncThread.IsSuspend())
                    {
                        break;
                    }

                    if (0 == m_objDataQueue.GetProcessingCount())
                    {
                        break;
                    }

                    try
                    {
                        // Monitor.Wait requires holding the lock, which is why the loop runs
                        // inside lock on a local object; nothing else can pulse that object, so
                        // each wait simply lasts 25 ms.
                        System.Threading.Monitor.Wait(objSync, 25);
                    }
                    catch (ThreadInterruptedException)
                    {
                    }
                }
            }

            // m_iErrorResponse is set under the lock before Pulse, so a woken waiter reads the new
            // value; Pulse wakes at most one thread waiting on that object.
            objSync = m_objWaitErrorResponse;
            lock (objSync)
            {
                //プリンタからの応答待ち中にException抜けしても大丈夫なように
                //待ちを解除する。
                m_iErrorResponse = 11;
                System.Threading.Monitor.Pulse(m_objWaitErrorResponse);
            }
        }

        #endregion

        // ########    ########    プリンタ状態管理クラスイベント通知    ########    ########
        #region プリンタ状態管理クラスイベント通知

        /// <summary>
        /// 【確認制御】 デバイス状態をチェックする、Interactive HCheck用関数
        /// </summary>
        public void ActionCheckHealthInteractive(BaseCheckHealth dlg)
        {
            // The interactive health check simply delegates to DoCheckHealthInteractive.
            DoCheckHealthInteractive(dlg);
        }

        /// <summary>
        /// 【確認制御】 デバイス状態をチェックする、Internal HCheck用関数
        /// </summary>
        public virtual void DoCheckHealthInternal()
        {
            // Uses the device's current station. During offline command execution it uses the last
            // selected station instead, and -1 (none selected yet) falls back to index 0.
            int iStation = m_objDeviceSetting.GetStation();
            if (m_bOfflineCommandExecute == true)
            {
                // オフライン（リアルタイム命令実行）中だった場合は、
                // 最後に選択した Station で確認しに行く
                iStation = m_iLastSelectStation;
                if (iStation == -1)
                {
                    iStation = 0;
                }
            }
            try
            {
                // ConfirmCondition signals problems by throwing. IllegalParameterException becomes
                // the internal failure code, and PrinterStateException is converted by the
                // exception creator with false as its second argument.
                m_objConfirmState.ConfirmCondition(iStation);
            }
            catch (IllegalParameterException s)
            {
                throw new PosControlException(s.GetMessage(), ErrorCodeInternalFailure, 0, s);
            }
            catch (PrinterStateException s)
            {
                throw m_objUPOSExceptionCreator.CreatePosControlException(s,false);
            }
        }

        /// <summary>
        /// 【確認制御】 デバイス状態をチェックする、External HCheck用関数
        /// </summary>
        public virtual void DoCheckHealthExternal()
        {
            // Builds the check text from a heading, a constant banner string, the service object
            // version and the physical device name, one item per line.
            string strPrint = "External HCheck !!\n" +
                         CommonStrings.STRING_MIVOLIX_UPOS_ADK + "\n" +
                         "ServiceVersion = " + CommonProperties.ServiceObjectVersion + "\n" +
                         "DeviceName = " + m_strPhysicalDeviceName + "\n";
            // Appends the UnifiedPOS feed-and-cut escape sequence so the printed check ends with
            // the paper fed and cut.
            strPrint += "\x1b|fP";

            // When no station has been selected yet, ResetDefaultStation is called first, and
            // m_iLastSelectStation is read only afterwards for the print.
            if (m_iLastSelectStation == -1)
            {
                ResetDefaultStation();
            }

            // 印刷
            ExecuteNormalPrint(m_iLastSelectStation, strPrint);
        }

        /// <summary>
        /// 【確認制御】 デバイス状態をチェックする、Interactive HCheck用関数
        /// </summary>
        public virtual void DoCheckHealthInteractive(BaseCheckHealth dlg)
        {
            // Same text and flow as the external check, apart from the heading; the dialog
            // argument plays no part in what is printed.
            string strPrint = "Interactive HCheck !!\n" +
                         CommonStrings.STRING_MIVOLIX_UPOS_ADK + "\n" +
                         "ServiceVersion = " + CommonProperties.ServiceObjectVersion +  "\n" +
                         "DeviceName = " + m_strPhysicalDeviceName + "\n";
            strPrint += "\x1b|fP";

            if (m_iLastSelectStation == -1)
            {
                ResetDefaultStation();
            }

            //印刷
            ExecuteNormalPrint(m_iLastSelectStation, strPrint);
        }

        #endregion


        // ########    ########  オフライン時のバッファリング情報の取りこぼしによる後処理 ########    ########
        #region  オフライン時のバッファリング情報の取りこぼしによる後処理

        /// <summary>
        /// オフライン時のバッファリング情報の取りこぼしによる後処理
        /// </summary>
        protected virtual void ClearBufferingData()
        {
            // Drops everything buffered per station in three passes over rotate, transaction and
            // page-mode buffers. Each buffer is flushed or deleted and then set to null, so later
            // printing starts unbuffered.
            int i, cnt;
            // 回転印刷のフラッシュ
            cnt = m_aobjRotatePrint.Length;
            for (i = 0; i < cnt; i++)
            {
                if (null != m_aobjRotatePrint[i])
                {
                    // Flushed before the reference is dropped so the buffered rotate data is
                    // handled rather than just discarded.
                    m_aobjRotatePrint[i].FlushRotateData();
                    m_aobjRotatePrint[i] = null;
                }
                if (m_objPrinterSetting.GetStationSettingObject(i) != null)
                {
                    // Rotation mode is reset to 1 for every station that has a setting object,
                    // even when no rotate buffer existed for it.
                    m_objPrinterSetting.GetStationSettingObject(i).SetRotationMode(1);
                }
            }

            // トランザクション印刷のフラッシュ
            cnt = m_aobjTransactionPrint.Length;
            for (i = 0; i < cnt; i++)
            {
                if (null != m_aobjTransactionPrint[i])
                {
                    // Transaction data is flushed before its slot is nulled.
                    m_aobjTransactionPrint[i].FlushData();
                    m_aobjTransactionPrint[i] = null;
                }
            }

            // ページモードの破棄
            cnt = m_aobjPageMode.Length;
            for (i = 0; i < cnt; i++)
            {
                if (null != m_aobjPageMode[i])
                {
                    // Page-mode objects are deleted through DeleteInstance rather than flushed.
                    m_aobjPageMode[i].DeleteInstance();
                    m_aobjPageMode[i] = null;
                }
            }
        }
        #endregion

        // ########    ########    印刷ユーティリティ    ########    ########
        #region 印刷ユーティリティ

        /// <summary>
        /// 【印刷制御】 stationからstationIndexへの変換とオンライン状態のチェック
        /// </summary>
        /// <param name="iStation">ステーション</param>
        /// <returns>ステーション番号</returns>
        protected virtual int GetStationIndex(int iStation)
        {
            // Maps a UnifiedPOS station constant to an array index; any other value, including
            // combined station values, is Illegal with extended code 1004.
            int iStationIndex = 0;

            switch (iStation)
            {
                case UposInterface.PTR_S_JOURNAL:
                    iStationIndex = Definitions.StationIndexInfo.StationIndexJournal;
                    break;
                case UposInterface.PTR_S_RECEIPT:
                    iStationIndex = Definitions.StationIndexInfo.StationIndexReceipt;
                    break;
                case UposInterface.PTR_S_SLIP:
                    iStationIndex = Definitions.StationIndexInfo.StationIndexSlip;
                    break;
                default:
                    throw new PosControlException("\"station\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // CheckHealth（Online）
            ConfirmStation(iStationIndex);

            // ConfirmStation runs only after a valid mapping, so an illegal station is reported
            // before any online check.
            return (iStationIndex);
        }

        /// <summary>
        /// 【印刷制御】 バーコード印刷メソッド群の共通パラメータチェック
        /// </summary>
        /// <param name="iStationIndex"></param>
        /// <param name="strData"></param>
        /// <param name="iSymbology"></param>
        /// <param name="iHeight"></param>
        /// <param name="iWidth"></param>
        /// <param name="iAlignment"></param>
        /// <param name="iTextPosition"></param>
        protected virtual void CheckPrintBarCodeParameter(
            int iStationIndex, string strData, int iSymbology, int iHeight, int iWidth, int iAlignment, int iTextPosition)
        {
            // A null or empty data string is rejected before any other check.
            if (null == strData || 0 == strData.Length)
            {
                throw new PosControlException("\"data\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            //バーコードタイプのチェック
            CheckBarCodeType(iStationIndex, iSymbology);
            //バーコードタイプのセット
            SetBarCodeSymbology(iSymbology);

            // ローテーション情報取得
            // 回転特殊の値取得
            int iModeCopy = m_objProperties.GetRotateSpecial();

            // ローテーション回転命令の方向を確認
            if (m_aobjRotatePrint[iStationIndex] != null)
            {
                // An active rotate print set for barcodes overrides that value with its own mode.
                if (m_aobjRotatePrint[iStationIndex].IsRotateBarcode())
                {
                    iModeCopy = m_aobjRotatePrint[iStationIndex].GetMode();
                }
            }

            // ページモード回転命令の方向を確認
            if (m_aobjPageMode[iStationIndex] != null)
            {
                // Page mode overrides both earlier values. Example: RotateSpecial normal, rotate
                // print in barcode mode and page mode active give the page-mode direction.
                if (m_aobjPageMode[iStationIndex].IsPageMode())
                {
                    iModeCopy = GetRotateModeFromPageModeDirection(iStationIndex);
                }
            }

            // 回転用引数チェック
            iModeCopy = CheckRotatePrint(iStationIndex, iModeCopy, false, false, true);

            // 個別引数チェック
            CheckBarCodeSize(iStationIndex, iHeight, iWidth, iAlignment, iModeCopy);

            // Only none, above and below are accepted; this check comes last, after the symbology
            // has already been stored.
            switch (iTextPosition)
            {
                case Constants.PTR_BC_TEXT_NONE:
                case Constants.PTR_BC_TEXT_ABOVE:
                case Constants.PTR_BC_TEXT_BELOW:
                    break;
                default:
                    throw new PosControlException("\"textPosition\" parameter is illegal.", ErrorCode.Illegal, 1004);
            }
        }
        #endregion
    }
}
