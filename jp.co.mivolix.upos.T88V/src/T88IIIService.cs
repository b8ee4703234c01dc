/*
 * Configures a printer service on top of its base class. The constructor sets the identity
 * strings, and UpdateProperties reads device settings to choose the character set and the
 * paper-width line metrics before it snapshots the printer setting. ConvertStringToBytes and the
 * CharacterSet setter let code page 936 be backed by a printer-level setting of 18030 (GB18030).
 * InitializeStatistics and NotifyInitComplete build the statistics helper and may call
 * InitSoftware, which writes the shared m_iCheckError state (0 to 3), a delay and a start time.
 * CheckOpenClaimEnable reads that state to decide whether open or claim throws.
 */
using System;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;

namespace jp.co.mivolix.upos.T88V.pntr
{
/*!
 * \~english
 * <summary>The T88IIIService class inherits "T88IIService" class. It's based on Upos1.14 and Provides a PrintService Family that are newly supported by OPOS700 SDK in addition to functions provided by T88II. Details of each method can be seen in "UnifiedPOS Version 1.14 Specification".</summary>
 *
 * \~japanese
 * <summary>T88IIIServiceクラスは、「T88IIService」クラスを継承し、Upos 1.14に準拠したOPOS700 SDKになり新規にサポートを行ったPrintService Familyを提供する。<br />
 * OPOSとしての詳細は、「UnifiedPOS Version 1.14 仕様書」を参照のこと。</summary>
 *
 */
    public class T88IIIService : jp.co.mivolix.upos.core.v1_14_0001.pntr.T88IIService {
#region constructor

        public T88IIIService()
        {
            base.CommonProperties.ServiceObjectDescription = "TM-T88III Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2001-2023";
            // InitializeStatistics and NotifyInitComplete compare against this exact
            // DeviceDescription string. If it changes here or in a subclass, InitSoftware is
            // skipped and m_iCheckError is set to 1 instead.
            base.CommonProperties.DeviceDescription        = "MIVOLIX TM-T88III Printer";
            base.CommonProperties.DeviceName               = "TM-T88III";
        }

#endregion


#region implementation of abstract

        /** <summary>CharacterSetプロパティを初期化する。</summary>
          * <param nane="iKanjiType">漢字モードタイプ</param>
          */
        protected override void SetCharacterSetProperties(int iKanjiType)
        {
            // 437 stays in place when iKanjiType matches no case, and the international character
            // lookup below still uses it.
            int iCharacterSet;
            iCharacterSet = 437;

            // Each case matches one exact value, so a combined flag value such as 0x0003 falls to
            // default and leaves the character set properties unchanged.
            switch (iKanjiType) {
            case 0x0001: //INTERNATIONAL
                iCharacterSet = 437;
                m_objProperties.SetCharacterSetList(new int[] {255,
                                                               437, 850, 852, 858, 860, 863, 865, 866, 999,
                                                               1252});
                m_objProperties.SetCharacterSet(iCharacterSet);
                m_objProperties.SetCapCharacterSet(998);

                m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                break;
            case 0x0002: //KANJI
                iCharacterSet = 932;
                m_objProperties.SetCharacterSetList(new int[] {255,
                                                               437, 850, 852, 858, 860, 863, 865, 866,
                                                               932, 999, 1252});
                m_objProperties.SetCharacterSet(iCharacterSet);
                m_objProperties.SetCapCharacterSet(11);

                m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                break;
            case 0x0004: //KANJI_TAIWAN
                iCharacterSet = 950;
                m_objProperties.SetCharacterSetList(new int[] {255,
                                                               437, 850, 852, 858, 860, 863, 865, 866,
                                                               950, 999, 1252});
                m_objProperties.SetCharacterSet(iCharacterSet);
                m_objProperties.SetCapCharacterSet(11);

                m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                break;
            case 0x0008: //KANJI_CHINA
                iCharacterSet = 936;
                m_objProperties.SetCharacterSetList(new int[] {255,
                                                               437, 850, 852, 858, 860, 863, 865, 866,
                                                               936, 999, 1252});
                m_objProperties.SetCharacterSet(iCharacterSet);
                m_objProperties.SetCapCharacterSet(11);

                m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                break;
            // Applications see 936, but the printer setting receives 18030 and m_iSupportFunction
            // gains bit 16. The CharacterSet setter repeats this mapping by checking for device
            // setting 2 equal to 16.
            case 0x0010: //KANJI_CHINA
                iCharacterSet = 936;
                m_objProperties.SetCharacterSetList(new int[] {255,
                                                               437, 850, 852, 858, 860, 863, 865, 866,
                                                               936, 999, 1252});
                m_objProperties.SetCharacterSet(iCharacterSet);
                m_objProperties.SetCapCharacterSet(11);

                // Because iCharacterSet is reassigned here, the international character lookup
                // below receives 18030 rather than 936 for this case.
                iCharacterSet = 18030;
                m_objPrinterSetting.SetCharacterSet(iCharacterSet);
                m_iSupportFunction |= 16;
                break;
             default:
                break;
            }
            // The derived international character is applied only when the XML configuration has
            // not already supplied one.
            if (!m_bXmlUsedInterCharacterSet) {
               int intVal = GetInternalCharConst(iCharacterSet);
               m_objPrinterSetting.SetInternationalCharacter(intVal);
            }
        }

        /** <summary>プロパティの値を更新する。</summary> */
        protected override void UpdateProperties()
        {
            int iStation = 0;
            // Device setting 2 is the kanji type that selects a case in SetCharacterSetProperties.
            // The CharacterSet setter reads it again later.
            int iKanjiType =
                (int)m_objPrinterInit.GetDeviceSetting( 2 );
            SetCharacterSetProperties(iKanjiType);

            // Only the low 16 bits are used, and integer division by 100 truncates. For example,
            // 5800 and 5899 both give 58 and select the narrow layout, while 8000 gives 80. Every
            // value other than 58 gets the wide layout.
            int PaperSize = ((int)m_objPrinterInit.GetDeviceSetting( 3 ) & 0xFFFF)/100;
            SetCharInfo(PaperSize);

            UpdateSidewaysMaxLines(iStation);

            long lIndependentProperties = 1280L;
            m_objPrinterSetting.SetIndependentProperties(lIndependentProperties);
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(iStation);

            // The clone is taken last, so m_objDeviceSetting reflects every printer setting made
            // above.
            m_objDeviceSetting = (BasePrinterSetting)this.m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
        }

        protected virtual void SetCharInfo(int PaperSize)
        {
            int              iStation         = 0;
            if (PaperSize == 58) {
                // A current line-character count that is valid for this width is kept. Any other
                // value is reset to the smallest choice; for example, 42 carried over from the
                // wide layout becomes 30.
                switch (m_objProperties.GetStnLineChars(iStation)) {
                case 30:
                case 40:
                    break;
                default:
                    m_objProperties.SetStnLineChars(30,    iStation);
                    break;
                }
                m_objProperties.SetStnLineCharsList(new int[] {30, 40}, iStation);
                m_objProperties.SetStnLineWidth(360, iStation);
                m_objProperties.SetStnSidewaysMaxLines(12, iStation);

                // The page mode width equals the station line width. The 831 height is the same
                // for both paper sizes.
                m_objProperties.SetPageModeArea(new System.Drawing.Size(360, 831),
                                                iStation);
            } else {
                switch (m_objProperties.GetStnLineChars(iStation)) {
                case 42:
                case 56:
                    break;
                default:
                    m_objProperties.SetStnLineChars(42,    iStation);
                    break;
                }
                m_objProperties.SetStnLineCharsList(new int[] {42, 56}, iStation);
                m_objProperties.SetStnLineWidth(512, iStation);
                m_objProperties.SetStnSidewaysMaxLines(17, iStation);

                m_objProperties.SetPageModeArea(new System.Drawing.Size(512, 831),
                                                iStation);
            }
        }

        /// <summary>文字列をマルチバイト文字に変換します</summary>
        /// <param name="strData">マルチバイト文字に変換したい文字列</param>
        /// <returns>マルチバイトに変換された文字列</returns>
        protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
        {
            // Only code page 936 gets its own conversion; every other character set uses the base
            // conversion unchanged.
            if (this.CharacterSet != 936) {
                return base.ConvertStringToBytes(strData, iBinaryConversion);
            }
            byte[] dest = null;
            switch(iBinaryConversion) {
            // Binary conversion modes 1 and 2 use the base conversion even for 936.
            case 1:
            case 2:
                dest = base.ConvertStringToBytes(strData, iBinaryConversion);
                break;
            default:
                // The encoding comes from the printer setting rather than the CharacterSet
                // property, so it is 18030 when the kanji type or the XML setting selected it. In
                // that case GB18030 bytes are produced.
                Encoding enc = Encoding.GetEncoding(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageString(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objPrinterSetting.GetCharacterSet())));
                try {
                    dest = enc.GetBytes(strData);
                }
                catch(System.Exception) {
                    // When encoding throws, this falls back to Encoding.Default, whose code page
                    // depends on the runtime and system.
                    dest = Encoding.Default.GetBytes(strData);
                }
                break;
            }
            return dest;
        }

        /// <summary>プロパティ CharacterSet に対応する設定を行います。 GB18030 対応です</summary>
        /// <value>GetCharacterSet に対応する設定を行います。</value>
        public override int CharacterSet
        {
            set{
                // The base setter runs first. Only 936 then has its printer-level setting
                // replaced.
                base.CharacterSet = value;
                if (value == 936) {
                    int iTempCharacterSet = value;
                    // When m_objPrinterInit exists, kanji type 16 chooses 18030. Without it, the
                    // XML two-byte setting 4 decides. Any other case sends 936 to the printer
                    // setting.
                    if (m_objPrinterInit != null) {
                        if ( (int)m_objPrinterInit.GetDeviceSetting(2) == 16 ){
                            iTempCharacterSet = 18030;
                        }
                    } else if (m_iXmlTwoByteCharacter == 4) {
                        iTempCharacterSet = 18030;
                    }
                    m_objPrinterSetting.SetCharacterSet(iTempCharacterSet);
                }
                return;
            }
            get { return base.CharacterSet; }
        }
#endregion

        /// <summary>Initializes Statistics class and data.</summary>
        protected override void InitializeStatistics()
        {
            // Every step except the final reset of m_iClaimErrorCount requires statistics support
            // in the XML configuration.
            if(m_bXmlSupportStats) {
                m_objServiceHelper
                        .SetCapability(
                                m_bXmlSupportStats,
                                m_bXmlSupportStats);
                m_objServiceHelper
                        .CreateDataStruct(
                                m_strXmlStatisticsClass,
                                m_strXmlStatisticsClassAssem,
                                m_objPrinterInit
                                        .GetSerialNo(),
                                m_objPrinterInit
                                        .GetFirmVersion(),
                                m_objPortInitStruct
                                        .GetPortType(),
                                m_strPhysicalDeviceName);
                m_objServiceHelper
                        .CreateStatisticsInstance(
                                m_objPort);
                // The accumulated claim error count is reported under id 1012 before it is zeroed
                // at the end of this method.
                m_objServiceHelper
                        .CountData(
                                1012,
                                m_iClaimErrorCount);
                // In C#, == on two strings compares their values. The match requires the
                // description set in the constructor.
                if("MIVOLIX TM-T88III Printer" == base
                        .CommonProperties.DeviceDescription) {
                    m_strSerialNumber
                    = m_objPrinterInit.GetSerialNo();
                    // A fixed serial string is used when the device reports none, so InitSoftware
                    // always has bytes to encode.
                    if(null == m_strSerialNumber) {
                        m_strSerialNumber
                        = "1234567890";
                    }
                    // InitSoftware runs only from states 0 or 1, so states 2 and 3 survive
                    // repeated initialization.
                    if(0 == m_iCheckError
                            || 1 == m_iCheckError) {
                        InitSoftware();
                    }
                } else {
                    m_iCheckError = 1;
                }
            }
            m_iClaimErrorCount = 0;
        }

        /// <summary>
        /// Initializes software interrupt printing.
        /// </summary>
        protected void InitSoftware()
        {
            // The serial number is encoded as UTF-8 and pinned only for the duration of each call
            // to CommonPrinterService.T.
            Encoding encode = Encoding.GetEncoding("UTF-8");
            int iSoftWareCounter = 0;
            jp.co.mivolix.uposcommon.util.UnmanagedMemory objUnmanaged = new jp.co.mivolix.uposcommon.util.UnmanagedMemory();;
            // Device setting -2 is compared by string value. When it matches and device setting -1
            // is true, the state becomes 0 and the method returns without touching m_lDelayTime or
            // m_lStartTimeForCheck.
            if (
                    (m_objPrinterInit.GetDeviceSetting(-2) != null)
                &&  (((string)m_objPrinterInit.GetDeviceSetting(-2)) == "TM-T88IV")
            )
            {
                if (!((bool)m_objPrinterInit.GetDeviceSetting(-1)))
                {
                    byte[] strSerial = encode.GetBytes(m_strSerialNumber);
                    objUnmanaged.PinnedLock(strSerial);
                    // Dividing and then multiplying by 10 truncates to a multiple of 10. For
                    // example, 487 becomes 480, so this branch always passes the modulo check
                    // below.
                    iSoftWareCounter = CommonPrinterService.T(strSerial, 0x01, 480) / 10 * 10;
                    objUnmanaged.PinnedUnLock();
                }
                else
                {
                    m_iCheckError = 0;
                    return;
                }
            }
            else
            {
                byte[] strSerial = encode.GetBytes(m_strSerialNumber);
                objUnmanaged.PinnedLock(strSerial);
                // This branch keeps the raw result. For example, 487 fails the modulo check below
                // and leads to state 0 with a delay of -1.
                iSoftWareCounter = CommonPrinterService.T(strSerial, 0x0a, 480);
                objUnmanaged.PinnedUnLock();
            }

            // A multiple of 10 starts state 2, with the delay in milliseconds. For example, 480
            // gives 480000 ms measured from the current time.
            if(0 == iSoftWareCounter % 10) {
                m_lDelayTime = iSoftWareCounter * 1000L;
                m_iCheckError = 2;
                m_lStartTimeForCheck = DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
            } else {
                m_lDelayTime = -1L;
                m_iCheckError = 0;
                m_lStartTimeForCheck = 0L;
            }
            return;
        }

        /// <summary>
        /// Checks the state of the printer for OpenClaim.
        /// </summary>
        /// <exception cref="Microsoft.PointOfService.PosControlException">Normal: Throw an exception if the printer can't be accessed by the other instance of the service object. <br />
        /// Normal: Throw an exception if time has expired since the last power-on. <br />
        /// Normal: Throw an exception if interrupt printing by TM series is performing.</exception>
        protected override void CheckOpenClaimEnable()
        {
            // The base checks run first, and any exception they throw propagates before
            // m_iCheckError is examined.
            base.CheckOpenClaimEnable();
            // In state 2, once the elapsed milliseconds reach m_lDelayTime, the state becomes 3, a
            // -2001 count is recorded and an Extended error is thrown. For example, with a start
            // time of S and a delay of 480000, a call at S+480000 throws.
            if(2 == m_iCheckError) {
                if((DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond
                        - m_lStartTimeForCheck) >= m_lDelayTime) {
                    m_iCheckError = 3;
                    m_objServiceHelper.CountData(-2001, 1);
                    throw new PosControlException(string.Empty, ErrorCode.Extended, 0);
                }
            } else if(3 == m_iCheckError) {
                // State 3 is never cleared here, so every later open or claim throws.
                throw new PosControlException(string.Empty, ErrorCode.Extended, 0);
            }

            // States 0 and 2 both read the statistic below. State 1 skips it.
            if(0 == m_iCheckError
                    || 2 == m_iCheckError) {
                // A missing or non-numeric statistic makes int.Parse throw. The empty catch
                // absorbs this and leaves m_iCheckError unchanged.
                try {
                    if(int.Parse(
                            m_objServiceHelper
                                    .GetStatisticsData(
                                            "BarcodePrintedCount"))
                            < 0) {
                        // A negative count moves the state to 3 with a zero delay, and the state-3
                        // branch above throws on later calls.
                        m_lDelayTime = 0L;
                        m_iCheckError = 3;
                        m_lStartTimeForCheck =
                                DateTime.Now.Ticks
                                        / TimeSpan.TicksPerMillisecond;
                        throw new PosControlException(string.Empty, ErrorCode.Extended, 0);
                    }
                    if(0
                            == m_iCheckError) {
                        // The first passing check moves state 0 to 1, so later calls skip the
                        // statistic. State 2 stays as it is, so its timer keeps running.
                        m_iCheckError = 1;
                    }
                } catch(Exception) {
                }
            }
        }
        /// <summary>Send event that initialization has finished.</summary>
        /// <param name="objEvent">Event that you notify. Please set resetting count number..</param>
        public override void NotifyInitComplete(jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init.PrinterInitializeEvent objEvent)
        {
            // GetUposVersion's result is compared against the string "false". Only in that case is
            // an interrupted enable retried and m_bInitialized set.
            if("false" == jp.co.mivolix.upos.core.v1_14_0001T1.CommonProperties.GetUposVersion())
            {
                if (m_bDuringDeviceEnabled == true)
                {
                    // The case that status event of device error occurs.
                    try
                    {
                        // Enable failures are ignored, and m_bDuringDeviceEnabled is cleared
                        // whether or not enabling succeeds.
                        this.EnableDevice();
                    }
                    catch (PosControlException)
                    {
                        // Do not do anything
                    }
                    m_bDuringDeviceEnabled = false;
                }
                m_bInitialized = true;
            }

            if(m_bXmlSupportStats) {
                // The reset count from the event is passed with isReset false, and the statistics
                // are then saved.
                m_objServiceHelper
                        .NotifyInitialization(
                                false/*isReset*/,
                                objEvent.GetResetCount());
                m_objServiceHelper
                        .SaveStatisticsData(
                                false);

                // The statistics instance is rebuilt only when both serial numbers are non-empty
                // and differ, which signals a different physical device.
                if((null != m_objPrinterInit.GetSerialNo())
                        && (0 != m_objPrinterInit.GetSerialNo().Length)
                        && (null != m_objServiceHelper
                                .GetDeviceSerialNumber())
                        && (0 != m_objServiceHelper
                                .GetDeviceSerialNumber().Length)
                        && (m_objServiceHelper
                                .GetDeviceSerialNumber()
                        != m_objPrinterInit.GetSerialNo())) {
                    m_objServiceHelper
                            .DeleteStatisticsInstance();
                    m_objServiceHelper
                            .CreateDataStruct(
                                    m_strXmlStatisticsClass,
                                    m_strXmlStatisticsClassAssem,
                                    m_objPrinterInit
                                            .GetSerialNo(),
                                    m_objPrinterInit
                                            .GetFirmVersion(),
                                    m_objPortInitStruct
                                            .GetPortType(),
                                    m_strPhysicalDeviceName);
                    m_objServiceHelper
                            .CreateStatisticsInstance(
                                    m_objPort);
                    if("MIVOLIX TM-T88III Printer" == base
                            .CommonProperties.DeviceDescription) {
                        m_strSerialNumber
                        = m_objPrinterInit.GetSerialNo();
                        if(null == m_strSerialNumber) {
                            m_strSerialNumber
                            = "1234567890";
                        }
                        // Unlike InitializeStatistics, this call is not limited to states 0 and 1,
                        // so a replaced device restarts the m_iCheckError state from InitSoftware.
                        InitSoftware();
                    } else {
                        m_iCheckError = 1;
                    }
                }
            }

            // EndInitialize runs last on every call, whatever the statistics configuration, and
            // receives the same reset count.
            m_objConfirmState.EndInitialize(objEvent.GetResetCount());
        }
    }
}
