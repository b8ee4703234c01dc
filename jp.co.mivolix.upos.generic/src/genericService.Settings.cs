/*
 * Loads and applies the settings of a printer service. SetPropertyFileValue reads a long run of
 * keys through GetPropertyValue and parses each into an int, bool or string field, turning the
 * first failure into a PosControlException. InitializeServiceSetting compares the entry's
 * RecPaperSize with two strings stored by SetPropertyFileValue to decide on column emulation, then
 * appends three bytes to the initialization command, copies the buzzer flag and loads the
 * extension-font strings. SetInitInformation passes the entry and a bit-flag device setting to the
 * initializer object. GetCommandClassName uses the column-emulation flag to swap in a different
 * rotate-print class.
 */
using System;
using System.Linq;
using System.Text;

using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.uposcommon.core.v1_14_0001;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1;

namespace jp.co.mivolix.upos.generic.pntr
{
    public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
    {
        /// <summary>
        /// OPOSプロパティファイルから設定値を取得します。
        /// この処理はgenericを使用しているサービスはすべて動く部分です。
        /// 順番に右の値を取得して、左のプロパティに設定します。<br/>
        /// m_strPropDeviceInfoFileName =  ーーー> GetPropertyValue("DeviceInfoFileName")
        /// <br/>
        /// m_iPropGenericServiceType  =	                   ーーー> GetPropertyValue("GenericServiceType")
        /// <br/>
        /// なお、OPOS Entryファイルはすでに取得済みで m_objEntryは値はすでに入っています。
        /// <br/>
        /// generic で独自に定義を追加されたとき、OPOSプロパティを追加したときは、このメソッドをoverrideしてメソッドの実装を追加してください。
        /// </summary>
        protected virtual void SetPropertyFileValue()
        {
            // Every read below sits in one try block, so the first key that is missing or fails to
            // parse stops the method. Fields assigned before it keep their new values, and every
            // later field keeps whatever it held before the call.
            try
            {
                //Common
                base.CommonProperties.DeviceDescription = GetPropertyValue("PhysicalDeviceDescription");
                // int.Parse accepts surrounding whitespace and a sign, so " 1 " gives 1. The text
                // "1.0", an empty string or a null string throws, and the catch at the end rewraps
                // that exception.
                m_objServiceHelper.m_iDevelopmentStart =
                int.Parse(GetPropertyValue("DevelopmentStart"));

                //Printer
                m_bPropDefalutICSMatchingUnicodeModule =
                Convert.ToBoolean(GetPropertyValue("DefalutICSMatchingUnicodeModule"));
                // Convert.ToBoolean on a string accepts "True" or "false" in any letter case, with
                // surrounding whitespace. The text "1", "yes" or an empty string throws
                // FormatException, while a null string gives false without throwing.
                m_bPropSupportBuzzer =
                Convert.ToBoolean(GetPropertyValue("SupportEnabledBuzzer"));

                // These two paper-size strings come from the entry object through GetStringValue
                // rather than from GetPropertyValue, and they are stored unparsed.
                // InitializeServiceSetting later compares the entry's RecPaperSize against them to
                // decide whether column emulation is on.
                m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate = m_objEntry.GetStringValue("SetupPOSRecPaperSize58mm_ColumnEmulate");
                m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate = m_objEntry.GetStringValue("SetupPOSRecPaperSize80mm_ColumnEmulate");
                // From here most paper widths, line-character counts and font metrics have both a
                // normal key and a ColumnEmulate key. Both are read unconditionally, so the
                // configuration must supply all of them even if column emulation is never switched
                // on.
                m_iPropPaparWidth80mm = int.Parse(GetPropertyValue("PaparWidth80mm"));
                m_iPropPaparWidth80mm_ColumnEmulate =
                int.Parse(GetPropertyValue("PaparWidth80mmColumnEmulate"));
                m_iPropPaparWidth58mm = int.Parse(GetPropertyValue("PaparWidth58mm"));
                m_iPropPaparWidth58mm_ColumnEmulate =
                int.Parse(GetPropertyValue("PaparWidth58mmColumnEmulate"));
                // PageModeMaxHeight has a single key, with no 58mm, 80mm or ColumnEmulate variant.
                m_iPropPageModeMaxHeight = int.Parse(GetPropertyValue("PageModeMaxHeight"));
                m_iPropRecLineCharsA58mm =
                int.Parse(GetPropertyValue("RecLineCharsA58mm"));
                m_iPropRecLineCharsA58mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecLineCharsA58mmColumnEmulate"));
                m_iPropRecLineCharsB58mm =
                int.Parse(GetPropertyValue("RecLineCharsB58mm"));

                m_iPropRecLineCharsB58mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecLineCharsB58mmColumnEmulate"));

                m_iPropRecLineCharsC58mm =
                int.Parse(GetPropertyValue("RecLineCharsC58mm"));
                m_iPropRecLineCharsC58mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecLineCharsC58mmColumnEmulate"));

                // The character-count lists are kept as raw strings with no format check here, so
                // any text, including an empty one, is accepted at this point.
                m_strPropRecLineCharsList58mm = GetPropertyValue("RecLineCharsList58mm");
                m_strPropRecLineCharsList58mm_ColumnEmulate = GetPropertyValue("RecLineCharsList58mmColumnEmulate");
                m_iPropRecLineToPaperCut58mm =
                int.Parse(GetPropertyValue("RecLineToPaperCut58mm"));
                // Sideways max chars has no ColumnEmulate key, while sideways max lines has one;
                // the 80mm block below keeps the same split.
                m_iPropRecSidewaysMaxChars58mm =
                int.Parse(GetPropertyValue("RecSidewaysMaxChars58mm"));
                m_iPropRecSidewaysMaxLines58mm =
                int.Parse(GetPropertyValue("RecSidewaysMaxLines58mm"));
                m_iPropRecSidewaysMaxLines58mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecSidewaysMaxLines58mmColumnEmulate"));
                // The 80mm block mirrors the 58mm block key for key, including which values have a
                // ColumnEmulate pair.
                m_iPropRecLineCharsA80mm =
                int.Parse(GetPropertyValue("RecLineCharsA80mm"));
                m_iPropRecLineCharsA80mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecLineCharsA80mmColumnEmulate"));
                m_iPropRecLineCharsB80mm =
                int.Parse(GetPropertyValue("RecLineCharsB80mm"));

                m_iPropRecLineCharsB80mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecLineCharsB80mmColumnEmulate"));

                m_iPropRecLineCharsC80mm =
                int.Parse(GetPropertyValue("RecLineCharsC80mm"));
                m_iPropRecLineCharsC80mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecLineCharsC80mmColumnEmulate"));

                m_strPropRecLineCharsList80mm = GetPropertyValue("RecLineCharsList80mm");
                m_strPropRecLineCharsList80mm_ColumnEmulate = GetPropertyValue("RecLineCharsList80mmColumnEmulate");
                m_iPropRecLineToPaperCut80mm =
                int.Parse(GetPropertyValue("RecLineToPaperCut80mm"));
                m_iPropRecSidewaysMaxChars80mm =
                int.Parse(GetPropertyValue("RecSidewaysMaxChars80mm"));
                m_iPropRecSidewaysMaxLines80mm =
                int.Parse(GetPropertyValue("RecSidewaysMaxLines80mm"));
                m_iPropRecSidewaysMaxLines80mm_ColumnEmulate =
                int.Parse(GetPropertyValue("RecSidewaysMaxLines80mmColumnEmulate"));
                // Font metrics follow as width, height and baseline triples for the ANK, JP, TC,
                // SC and KO fonts A to C. That is forty-five keys in all, each parsed as an int.
                m_iPropCharacterWidthANKFontA =
                int.Parse(GetPropertyValue("CharacterWidthANKFontA"));
                m_iPropCharacterHeightANKFontA =
                int.Parse(GetPropertyValue("CharacterHeightANKFontA"));
                m_iPropBaseLineDotsANKFontA =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontA"));
                m_iPropCharacterWidthANKFontB =
                int.Parse(GetPropertyValue("CharacterWidthANKFontB"));
                m_iPropCharacterHeightANKFontB =
                int.Parse(GetPropertyValue("CharacterHeightANKFontB"));
                m_iPropBaseLineDotsANKFontB =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontB"));
                m_iPropCharacterWidthANKFontC =
                int.Parse(GetPropertyValue("CharacterWidthANKFontC"));
                m_iPropCharacterHeightANKFontC =
                int.Parse(GetPropertyValue("CharacterHeightANKFontC"));
                m_iPropBaseLineDotsANKFontC =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontC"));
                m_iPropCharacterWidthJPFontA =
                int.Parse(GetPropertyValue("CharacterWidthJPFontA"));
                m_iPropCharacterHeightJPFontA =
                int.Parse(GetPropertyValue("CharacterHeightJPFontA"));
                m_iPropBaseLineDotsJPFontA =
                int.Parse(GetPropertyValue("BaseLineDotsJPFontA"));
                m_iPropCharacterWidthJPFontB =
                int.Parse(GetPropertyValue("CharacterWidthJPFontB"));
                m_iPropCharacterHeightJPFontB =
                int.Parse(GetPropertyValue("CharacterHeightJPFontB"));
                m_iPropBaseLineDotsJPFontB =
                int.Parse(GetPropertyValue("BaseLineDotsJPFontB"));
                m_iPropCharacterWidthJPFontC =
                int.Parse(GetPropertyValue("CharacterWidthJPFontC"));
                m_iPropCharacterHeightJPFontC =
                int.Parse(GetPropertyValue("CharacterHeightJPFontC"));
                m_iPropBaseLineDotsJPFontC =
                int.Parse(GetPropertyValue("BaseLineDotsJPFontC"));
                m_iPropCharacterWidthTCFontA = int.Parse(
                GetPropertyValue("CharacterWidthTCFontA"));
                m_iPropCharacterHeightTCFontA =
                int.Parse(GetPropertyValue("CharacterHeightTCFontA"));
                m_iPropBaseLineDotsTCFontA = int.Parse(
                GetPropertyValue("BaseLineDotsTCFontA"));
                m_iPropCharacterWidthTCFontB =
                int.Parse(GetPropertyValue("CharacterWidthTCFontB"));
                m_iPropCharacterHeightTCFontB =
                int.Parse(GetPropertyValue("CharacterHeightTCFontB"));
                m_iPropBaseLineDotsTCFontB =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontB"));
                m_iPropCharacterWidthTCFontC =
                int.Parse(GetPropertyValue("CharacterWidthTCFontC"));
                m_iPropCharacterHeightTCFontC =
                int.Parse(GetPropertyValue("CharacterHeightTCFontC"));
                m_iPropBaseLineDotsTCFontC =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontC"));
                m_iPropCharacterWidthSCFontA =
                int.Parse(GetPropertyValue("CharacterWidthSCFontA"));
                m_iPropCharacterHeightSCFontA =
                int.Parse(GetPropertyValue("CharacterHeightSCFontA"));
                m_iPropBaseLineDotsSCFontA =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontA"));
                m_iPropCharacterWidthSCFontB =
                int.Parse(GetPropertyValue("CharacterWidthSCFontB"));
                m_iPropCharacterHeightSCFontB =
                int.Parse(GetPropertyValue("CharacterHeightSCFontB"));
                m_iPropBaseLineDotsSCFontB =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontB"));
                m_iPropCharacterWidthSCFontC =
                int.Parse(GetPropertyValue("CharacterWidthSCFontC"));
                m_iPropCharacterHeightSCFontC =
                int.Parse(GetPropertyValue("CharacterHeightSCFontC"));
                m_iPropBaseLineDotsSCFontC =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontC"));
                m_iPropCharacterWidthKOFontA =
                int.Parse(GetPropertyValue("CharacterWidthKOFontA"));
                m_iPropCharacterHeightKOFontA =
                int.Parse(GetPropertyValue("CharacterHeightKOFontA"));
                m_iPropBaseLineDotsKOFontA =
                int.Parse(GetPropertyValue("BaseLineDotsKOFontA"));
                m_iPropCharacterWidthKOFontB =
                int.Parse(GetPropertyValue("CharacterWidthKOFontB"));
                m_iPropCharacterHeightKOFontB =
                int.Parse(GetPropertyValue("CharacterHeightKOFontB"));
                m_iPropBaseLineDotsKOFontB =
                int.Parse(GetPropertyValue("BaseLineDotsKOFontB"));
                m_iPropCharacterWidthKOFontC =
                int.Parse(GetPropertyValue("CharacterWidthKOFontC"));
                m_iPropCharacterHeightKOFontC =
                int.Parse(GetPropertyValue("CharacterHeightKOFontC"));
                m_iPropBaseLineDotsKOFontC =
                int.Parse(GetPropertyValue("BaseLineDotsKOFontC"));
                // The column-emulation font block repeats the same triples under keys that end in
                // ColumnEmulate.
                m_iPropCharacterWidthANKFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthANKFontAColumnEmulate"));
                m_iPropCharacterHeightANKFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightANKFontAColumnEmulate"));
                m_iPropBaseLineDotsANKFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontAColumnEmulate"));
                // A separate 58mm triple is read only for ANK fonts A to C and for TC and SC fonts
                // A and B. JP and KO fonts, and TC and SC font C, have no 58mm variant.
                m_iPropCharacterWidthANKFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthANKFontAColumnEmulate58mm"));
                m_iPropCharacterHeightANKFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightANKFontAColumnEmulate58mm"));
                m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontAColumnEmulate58mm"));
                m_iPropCharacterWidthANKFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthANKFontBColumnEmulate"));
                m_iPropCharacterHeightANKFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightANKFontBColumnEmulate"));
                m_iPropBaseLineDotsANKFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontBColumnEmulate"));
                m_iPropCharacterWidthANKFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthANKFontBColumnEmulate58mm"));
                m_iPropCharacterHeightANKFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightANKFontBColumnEmulate58mm"));
                m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontBColumnEmulate58mm"));
                m_iPropCharacterWidthANKFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthANKFontCColumnEmulate"));
                m_iPropCharacterHeightANKFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightANKFontCColumnEmulate"));
                m_iPropBaseLineDotsANKFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontCColumnEmulate"));
                m_iPropCharacterWidthANKFontC_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthANKFontCColumnEmulate58mm"));
                m_iPropCharacterHeightANKFontC_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightANKFontCColumnEmulate58mm"));
                m_iPropBaseLineDotsANKFontC_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsANKFontCColumnEmulate58mm"));
                m_iPropCharacterWidthJPFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthJPFontAColumnEmulate"));
                m_iPropCharacterHeightJPFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightJPFontAColumnEmulate"));
                m_iPropBaseLineDotsJPFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsJPFontAColumnEmulate"));
                m_iPropCharacterWidthJPFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthJPFontBColumnEmulate"));
                m_iPropCharacterHeightJPFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightJPFontBColumnEmulate"));
                m_iPropBaseLineDotsJPFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsJPFontBColumnEmulate"));
                m_iPropCharacterWidthJPFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthJPFontCColumnEmulate"));
                m_iPropCharacterHeightJPFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightJPFontCColumnEmulate"));
                m_iPropBaseLineDotsJPFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsJPFontCColumnEmulate"));
                m_iPropCharacterWidthTCFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthTCFontAColumnEmulate"));
                m_iPropCharacterHeightTCFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightTCFontAColumnEmulate"));
                m_iPropBaseLineDotsTCFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontAColumnEmulate"));
                m_iPropCharacterWidthTCFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthTCFontAColumnEmulate58mm"));
                m_iPropCharacterHeightTCFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightTCFontAColumnEmulate58mm"));
                m_iPropBaseLineDotsTCFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontAColumnEmulate58mm"));
                m_iPropCharacterWidthTCFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthTCFontBColumnEmulate"));
                m_iPropCharacterHeightTCFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightTCFontBColumnEmulate"));
                m_iPropBaseLineDotsTCFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontBColumnEmulate"));
                m_iPropCharacterWidthTCFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthTCFontBColumnEmulate58mm"));
                m_iPropCharacterHeightTCFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightTCFontBColumnEmulate58mm"));
                m_iPropBaseLineDotsTCFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontBColumnEmulate58mm"));
                m_iPropCharacterWidthTCFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthTCFontCColumnEmulate"));
                m_iPropCharacterHeightTCFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightTCFontCColumnEmulate"));
                m_iPropBaseLineDotsTCFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsTCFontCColumnEmulate"));
                m_iPropCharacterWidthSCFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthSCFontAColumnEmulate"));
                m_iPropCharacterHeightSCFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightSCFontAColumnEmulate"));
                m_iPropBaseLineDotsSCFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontAColumnEmulate"));
                m_iPropCharacterWidthSCFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthSCFontAColumnEmulate58mm"));
                m_iPropCharacterHeightSCFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightSCFontAColumnEmulate58mm"));
                m_iPropBaseLineDotsSCFontA_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontAColumnEmulate58mm"));
                m_iPropCharacterWidthSCFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthSCFontBColumnEmulate"));
                m_iPropCharacterHeightSCFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightSCFontBColumnEmulate"));
                m_iPropBaseLineDotsSCFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontBColumnEmulate"));
                m_iPropCharacterWidthSCFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterWidthSCFontBColumnEmulate58mm"));
                m_iPropCharacterHeightSCFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("CharacterHeightSCFontBColumnEmulate58mm"));
                m_iPropBaseLineDotsSCFontB_ColumnEmulate58mm =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontBColumnEmulate58mm"));
                m_iPropCharacterWidthSCFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthSCFontCColumnEmulate"));
                m_iPropCharacterHeightSCFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightSCFontCColumnEmulate"));
                m_iPropBaseLineDotsSCFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsSCFontCColumnEmulate"));
                m_iPropCharacterWidthKOFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthKOFontAColumnEmulate"));
                m_iPropCharacterHeightKOFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightKOFontAColumnEmulate"));
                m_iPropBaseLineDotsKOFontA_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsKOFontAColumnEmulate"));
                m_iPropCharacterWidthKOFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthKOFontBColumnEmulate"));
                m_iPropCharacterHeightKOFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightKOFontBColumnEmulate"));
                m_iPropBaseLineDotsKOFontB_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsKOFontBColumnEmulate"));
                m_iPropCharacterWidthKOFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterWidthKOFontCColumnEmulate"));
                m_iPropCharacterHeightKOFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("CharacterHeightKOFontCColumnEmulate"));
                m_iPropBaseLineDotsKOFontC_ColumnEmulate =
                int.Parse(GetPropertyValue("BaseLineDotsKOFontCColumnEmulate"));
                // Capability values start here. Most are booleans, but CapCharacterSet is parsed
                // as an int, so a value such as "True" for this key would throw.
                m_iPropCapCharacterSet =
                int.Parse(GetPropertyValue("CapCharacterSet"));
                m_bPropCapMapCharacterSet =
                Convert.ToBoolean(GetPropertyValue("CapMapCharacterSet"));
                m_bPropCapStatisticsReporting =
                Convert.ToBoolean(GetPropertyValue("CapStatisticsReporting"));
                m_bPropCapUpdateStatistics =
                Convert.ToBoolean(GetPropertyValue("CapUpdateStatistics"));
                m_bPropCapConcurrentJrnRec =
                Convert.ToBoolean(GetPropertyValue("CapConcurrentJrnRec"));
                m_bPropCapConcurrentJrnSlp =
                Convert.ToBoolean(GetPropertyValue("CapConcurrentJrnSlp"));
                m_bPropCapConcurrentRecSlp =
                Convert.ToBoolean(GetPropertyValue("CapConcurrentRecSlp"));
                m_bPropCapCoverSensor =
                Convert.ToBoolean(GetPropertyValue("CapCoverSensor"));
                m_bPropCapTransaction =
                Convert.ToBoolean(GetPropertyValue("CapTransaction"));
                m_bPropCapAlignment =
                Convert.ToBoolean(GetPropertyValue("CapAlignment"));
                m_bPropCapLeftMargin =
                Convert.ToBoolean(GetPropertyValue("CapLeftMargin"));
                m_bPropCapReverseVideo =
                Convert.ToBoolean(GetPropertyValue("CapReverseVideo"));
                m_bPropCapShading =
                Convert.ToBoolean(GetPropertyValue("CapShading"));
                // DistanceHeadToCutter and the two print DPI values are plain integers with no
                // range check, so zero or negative numbers are stored unchanged.
                m_iPropDistanceHeadToCutter =
                int.Parse(GetPropertyValue("DistanceHeadToCutter"));
                m_iPropPrintDpiX = int.Parse(GetPropertyValue("PrintDpiX"));
                m_iPropPrintDpiY = int.Parse(GetPropertyValue("PrintDpiY"));
                // Station capability flags follow; each is a bool except for the int reads noted
                // below.
                m_bPropCapStn2Color = Convert.ToBoolean(GetPropertyValue("CapStn2Color"));
                m_bPropCapStnBarCode = Convert.ToBoolean(GetPropertyValue("CapStnBarCode"));
                m_bPropCapStnBitmap = Convert.ToBoolean(GetPropertyValue("CapStnBitmap"));
                m_bPropCapStnBold = Convert.ToBoolean(GetPropertyValue("CapStnBold"));
                // CapStnCartridgeSensor and CapStnColor are read as ints, although the Cap values
                // around them are booleans, so their configuration text must be numeric.
                m_iPropCapStnCartridgeSensor = int.Parse(GetPropertyValue("CapStnCartridgeSensor"));
                m_iPropCapStnColor = int.Parse(GetPropertyValue("CapStnColor"));
                m_bPropCapStnDhigh = Convert.ToBoolean(GetPropertyValue("CapStnDhigh"));
                m_bPropCapStnDwide = Convert.ToBoolean(GetPropertyValue("CapStnDwide"));
                m_bPropCapStnDwideDhigh = Convert.ToBoolean(GetPropertyValue("CapStnDwideDhigh"));
                m_bPropCapStnEmptySensor = Convert.ToBoolean(GetPropertyValue("CapStnEmptySensor"));
                m_bPropCapStnItalic = Convert.ToBoolean(GetPropertyValue("CapStnItalic"));
                m_bPropCapStnLeft90 = Convert.ToBoolean(GetPropertyValue("CapStnLeft90"));
                // CapRecMarkFeed is likewise parsed as an int between boolean reads.
                m_iPropCapRecMarkFeed = int.Parse(GetPropertyValue("CapRecMarkFeed"));
                m_bPropCapStnNearEndSensor = Convert.ToBoolean(GetPropertyValue("CapStnNearEndSensor"));
                // StnNearEnd has no Cap prefix, yet it is read and converted the same way as the
                // capability flags around it.
                m_bPropStnNearEnd = Convert.ToBoolean(GetPropertyValue("StnNearEnd"));
                m_bPropCapRecPapercut = Convert.ToBoolean(GetPropertyValue("CapRecPapercut"));
                m_bPropCapStnPresent = Convert.ToBoolean(GetPropertyValue("CapStnPresent"));
                m_bPropCapStnRight90 = Convert.ToBoolean(GetPropertyValue("CapStnRight90"));
                m_bPropCapStnRotate180 = Convert.ToBoolean(GetPropertyValue("CapStnRotate180"));
                m_bPropCapRecStamp = Convert.ToBoolean(GetPropertyValue("CapRecStamp"));
                m_bPropCapStnUnderline = Convert.ToBoolean(GetPropertyValue("CapStnUnderline"));
                m_bPropCapStnPageMode = Convert.ToBoolean(GetPropertyValue("CapStnPageMode"));
                m_bPropSupportUTF8 = Convert.ToBoolean(GetPropertyValue("SupportUTF8"));
                // SupportCutterFunction is parsed as an int, unlike the SupportUTF8 and
                // Support16Gradiation keys beside it, which are booleans.
                m_iPropSupportSupportCutterFunction = int.Parse(GetPropertyValue("SupportCutterFunction"));
                m_bPropSupport16Gradiation = Convert.ToBoolean(GetPropertyValue("Support16Gradiation"));
                // DeviceInfoFileName is kept as the raw string; no check of the named file happens
                // here.
                m_strPropDeviceInfoFileName = GetPropertyValue("DeviceInfoFileName");
                m_iPropGenericServiceType =
                int.Parse(GetPropertyValue("GenericServiceType"));
                // The GenericService values are read last, so a failure in any earlier key leaves
                // all of them at their previous values.
                m_iGenericServiceSupportBarcode =
                int.Parse(GetPropertyValue("GenericServiceSupportBarcode"));
                m_iGenericServiceSupportKanjiFontNum =
                int.Parse(GetPropertyValue("GenericServiceSupportKanjiFontNum"));
                m_bGenericServiceSupportGS28V =
                Convert.ToBoolean(GetPropertyValue("GenericServiceSupportGS28V"));
                m_bGenericServiceSupportReservedCut =
                Convert.ToBoolean(GetPropertyValue("GenericServiceSupportReservedCut"));
                m_bGenericServiceSupportESCM =
                Convert.ToBoolean(GetPropertyValue("GenericServiceSupportESCM"));
                m_bGenericServiceSupportTakenSensor =
                Convert.ToBoolean(GetPropertyValue("GenericServiceSupportTakenSensor"));
            }
            catch (Exception genEx)
            {
                // Any exception from the reads is rethrown as a PosControlException carrying the
                // original message, an error code cast from -1 and the original exception as its
                // inner exception. Callers therefore see one exception type whichever key failed.
                throw new PosControlException(genEx.Message, (ErrorCode)(-1), genEx);
            }
        }

        /// <summary>
        /// generic固有の初期化コマンドを設定します。<br/>
        /// </summary>
        protected override void SetInitInformation()
        {
            //Initializeクラスにエントリーインスタンスを設定
            m_objPrinterInit.SetInitializeObjectByUposEntry(m_objEntry);

            // 2色プリンタかどうかを判定して、設定をします。
            int printerSetting = 1;

            // printerSetting starts at 1 and gains bit 2 when the two-color flag is set. A
            // one-color printer passes 1, and a two-color printer passes 1 | 2 = 3.
            if (m_bXmlTwoColor)
            {
                printerSetting = printerSetting | 2;
            }

            // The first argument to SetDeviceSetting is fixed at 1; only the second value changes
            // with the two-color flag.
            m_objPrinterInit.SetDeviceSetting(1,
                printerSetting);
            // The base implementation runs only after the entry and the device setting have been
            // handed to m_objPrinterInit, so whatever it does with that object sees both.
            base.SetInitInformation();
        }
        /// <summary>
        /// 特定のプロパティを取得して、初期化の設定をします。<br/>
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // The flag is forced to true before the base call. Unless the base implementation
            // clears it, the initialization block below appends its three bytes.
            m_bXMLDefalutICSMatchingUnicodeModule = true;
            base.InitializeServiceSetting();

            try
            {
                // GetStringValue is inside the try, so a missing RecPaperSize key ends in the
                // catch below. The two ColumnEmulate strings compared next come from
                // SetPropertyFileValue; if they were never set, Equals receives null, returns
                // false and leaves emulation off.
                String strPaperSize = m_objEntry.GetStringValue("RecPaperSize");
                if (strPaperSize.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate) ||
                strPaperSize.Equals(m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate))
                {
                    // The flag is only ever set to true on this path. A paper size that matches
                    // neither string leaves any earlier value of the flag in place.
                    m_bColumnEmulation = true;
                }
                // The paper size is the number in the first two characters, so "58mm" gives 58 and
                // "80mm" gives 80. A value shorter than two characters, or not starting with
                // digits, throws. The catch then sets column emulation back to false even if the
                // match above had set it, and m_iXmlRecPaperSize keeps its earlier value.
                m_iXmlRecPaperSize = int.Parse(strPaperSize.Substring(0, 2));
            }
            // RecPaperSize is missing or does not exist.
            catch (Exception)
            {
                // Any failure ends here and turns column emulation off, including a null
                // RecPaperSize, which fails at the first Equals call.
                m_bColumnEmulation = false;
            }
            /////////////////////////////////////////////
            //初期化時コマンドの設定
            /////////////////////////////////////////////
            if (m_bXMLDefalutICSMatchingUnicodeModule)
            {
                ByteArray AbyArray = null;

                // Any existing initialization command is copied into a new ByteArray, so the three
                // bytes are added after it rather than replacing it. With no earlier command, the
                // result holds just these three bytes.
                if (m_abyInitializeCommand == null)
                {
                    AbyArray = new ByteArray();
                }
                else
                {
                    AbyArray = new ByteArray(m_abyInitializeCommand);
                }

                // Standard mode is selected.
                AbyArray.Append(0x1b);
                AbyArray.Append(0x52);
                AbyArray.Append(0x00);

                // The extended bytes replace m_abyInitializeCommand. Because the method starts
                // from the stored command, a second call appends the same three bytes again after
                // the first three.
                m_abyInitializeCommand = AbyArray.GetBytes();
            }

            /////////////////////////////////////////////
            // ブザプロパティの設定
            /////////////////////////////////////////////
            m_bSupportBuzzer = m_bPropSupportBuzzer;
            // Extension-font settings load last, after the buzzer flag has been copied from the
            // value SetPropertyFileValue read.
            InitializeSettingExtentionFont();
        }

        /// <summary>
        /// 初期化時の拡張フォント設定をします。<br/>
        /// OPOS Entryファイルから設定値を取得して、設定値を作成して初期化時に使用します。
        /// <br/>
        /// genericで使用しない場合はこのメソッドをoverrideしてください。<br/>
        /// </summary>
        protected virtual void InitializeSettingExtentionFont()
        {
            // Each of the eight entry reads has its own try block with an empty catch. A missing
            // key therefore leaves only that field unchanged, and the remaining keys are still
            // read.
            try
            {
                m_strXMLExFontCodePage = m_objEntry.GetStringValue("ExCodePage");
            }
            catch (System.Exception)
            {
            }

            try
            {
                m_strXMLExFontBaseLine = m_objEntry.GetStringValue("ExFontBaseLine");
            }
            catch (System.Exception)
            {
            }

            try
            {
                m_strXMLExFontCount = m_objEntry.GetStringValue("ExFontCount");
            }
            catch (System.Exception)
            {
            }

            try
            {
                m_strXMLExFontHeight = m_objEntry.GetStringValue("ExFontHeight");
            }
            catch (System.Exception)
            {
            }

            try
            {
                m_strXMLExFontWidht = m_objEntry.GetStringValue("ExFontWidth");
            }
            catch (System.Exception)
            {
            }

            try
            {
                m_strXMLExFontLineFeed = m_objEntry.GetStringValue("ExLineFeed");
            }
            catch (System.Exception)
            {
            }

            try
            {
                m_strXMLExFontRegistered = m_objEntry.GetStringValue("ExRegistered");
            }
            catch (System.Exception)
            {
            }

            // No parsing happens in this method. All eight values stay strings, so an invalid
            // number or code page is not detected at this point.
            try
            {
                m_strXMLExFontStation = m_objEntry.GetStringValue("ExStation");
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// The base implementation runs first, so this override sees and can replace whatever the
        /// base stored in slot 0 of the rotate-class arrays. The replacement happens only when
        /// column emulation is on and slot 0 holds a non-empty name.
        /// </summary>
        protected override void GetCommandClassName(){
            base.GetCommandClassName();
            // 横方向への回転印字
            if (m_bColumnEmulation && !m_astrXmlRotateClass[0].Equals(""))
            {
                // With UTF-8 support off, genericColumnEmulateRotatePrint is chosen; with it on,
                // generic_MltFontColumnEmulateRotatePrint is chosen instead.
                if(!m_bPropSupportUTF8)
                {
                    m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.generic.pntr.cmd.genericColumnEmulateRotatePrint";
                }
                else
                {
                    m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.generic.pntr.cmd.generic_MltFontColumnEmulateRotatePrint";
                }
                // The assembly name is the same for both choices and is set only when a
                // replacement happens. Otherwise slot 0 of both arrays keeps what the base
                // implementation stored.
                m_astrXmlRotateClassAssem[0] = "Mivolix.opos.tm.service.generic";
            }
        }
    }
}
