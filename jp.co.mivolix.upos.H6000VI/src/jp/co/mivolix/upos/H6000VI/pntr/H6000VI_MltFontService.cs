/*
 * Implements a receipt-only POS printer service object on top of H6000VIService, adjusting print
 * text, code-page lists, characters per line and byte conversion for a multi-font setup. Print
 * calls pass their text through DeleteESCStrikeThrough before the base class handles it.
 * InitializeCommonProperties rebuilds m_objProperties and m_objPrinterSetting and applies the XML
 * default code page, while InitializeRecUsingCommand, after its base work, narrows the code-page
 * list through m_objExFontHelper. UpdateProperties hands over to UpdatePropertiesByExtentionFont
 * when a replaced flexible font is available on the receipt, and both paths settle the line count
 * through SetLineChars, which writes font index, line characters and spacing into the shared
 * property and setting objects.
 */
using System;
using System.Drawing;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core;

namespace jp.co.mivolix.upos.H6000VI.pntr
{
    /// <summary>
    /// H6000VI Printer Service Driver
    /// </summary>
    [ServiceObject(DeviceType.PosPrinter, "TM-H6000VI_MltFont", "MIVOLIX TM-H6000VI_MltFont", 1, 14)]
    public class H6000VI_MltFontService : H6000VIService
    {
        #region Utility Command

        /// <summary>
        /// Standard print instruction
        /// </summary>
        public override void PrintNormal(PrinterStation station, string strData)
        {
            // Delete ESC strikethrough command
            strData = DeleteESCStrikeThrough(strData);

            // The base print receives only the stripped text. A strikethrough sequence that
            // DeleteESCStrikeThrough keeps, meaning one with other text between the ESC | prefix
            // and stC, reaches the base unchanged.
            base.PrintNormal(station, strData);
        }

        /// <summary>
        /// Immediate print instruction
        /// </summary>
        public override void PrintImmediate(PrinterStation station, string strData)
        {
            // Delete ESC strikethrough command
            strData = DeleteESCStrikeThrough(strData);

            // Uses the same stripping as PrintNormal, so immediate and normal printing treat
            // strikethrough sequences alike.
            base.PrintImmediate(station, strData);
        }

        /// <summary>
        /// Delete the ESC strikethrough command
        /// </summary>
        /// <param name="strData">Character string to print</param>
        /// <returns>Character string to print by the ESC strikethrough command "ESC | Cn stC" is deleted</returns>
        protected virtual string DeleteESCStrikeThrough(string strData)
        {
            // A null strData throws NullReferenceException here. An empty string gives a length of
            // 0, so the loop is skipped and an empty string is returned.
            int iLength = strData.Length;
            // Edits go to this copy, while every search runs on the unchanged strData. Matches are
            // taken from the end backwards, and a removed sequence holds at most one character
            // between prefix and stC. So each removal sits to the right of anything found later,
            // and indexes taken from strData still point at the same characters in sbData.
            StringBuilder sbData = new StringBuilder(strData);

            // Delete ESC strikethrough command "ESC | Cn stC"
            int iIndex = -1;
            int iDeleteIndex = -1;
            // Each pass takes the last stC lying at or before iLength. The loop ends when no stC
            // remains, because iIndex is -1, or when the last one starts at index 0, because
            // iLength then becomes 0.
            while (iLength > 0)
            {
                iIndex = -1;
                // Both indexes are reset each pass, so a stale position from the previous match
                // can never be used for a removal.
                iDeleteIndex = -1;

                // Search "stC"
                iIndex = strData.LastIndexOf("stC", iLength);
                // Without an stC nothing more can be removed; iLength becomes -1 below and the
                // loop ends.
                if (iIndex != -1)
                {
                    // Search "ESC | Cn"
                    iDeleteIndex = strData.LastIndexOf("\x1b|", iIndex);
                    // The nearest ESC | before stC is taken as the start of the sequence. If there
                    // is none, this stC is left in place as plain text.
                    if (iDeleteIndex != -1)
                    {
                        // Takes the text between the two-character ESC | prefix and stC. For
                        // ESC|1stC with ESC at index d, this is Substring(d+2, 1), which gives 1.
                        string strstrikethroughCharacterPosition = strData.Substring(iDeleteIndex + 2, (iIndex - (iDeleteIndex + 2)));
                        // Worked example: in A ESC | stC B (indexes 0 to 6), stC is at 3 and ESC
                        // at 1, so the text between is empty. Remove(1, 3+3-1=5) deletes ESC|stC
                        // and leaves AB. Any other text between, such as 2 or a longer run, keeps
                        // the whole sequence.
                        if (strstrikethroughCharacterPosition.Length == 0)
                        {
                            // Delete ESC strikethrough command
                            sbData.Remove(iDeleteIndex, (iIndex + 3 - iDeleteIndex));
                        }
                        else if ((strstrikethroughCharacterPosition == "0") || (strstrikethroughCharacterPosition == "1") || (strstrikethroughCharacterPosition == "!"))
                        {
                            // Delete ESC strikethrough command
                            sbData.Remove(iDeleteIndex, (iIndex + 3 - iDeleteIndex));
                        }
                    }
                }
                // The next pass searches only up to where this stC began, so each stC is examined
                // once, whether or not it was removed.
                iLength = iIndex;
            }

            // Every character outside the removed sequences is kept in its original order.
            return sbData.ToString();
        }
        #endregion

        #region Method dedicated device

        /// <summary>
        /// Acquire device definition file name
        /// </summary>
        /// <returns>Device definition file name(In case of reference, returns the absolute path)</returns>
        protected override string GetDeviceInfoFileName()
        {
            // Mode 1 is the fallback when neither source supplies a recognized value.
            int iDefMode = 1;
            // Printer init settings, when that object exists, take precedence over the XML
            // two-byte character value.
            if (m_objPrinterInit != null)
            {
                // The device setting is used as-is. Any value other than 2, 4 or 16 ends with the
                // _ank file below.
                iDefMode = ((int)m_objPrinterInit.GetDeviceSetting((int)PrinterInit.INIT_KEY.DEFAULT_MODE));
            }
            else
            {
                // XML values map 1 to 2, 2 to 8, 3 to 4, 4 to 16, and anything else to 1. Mode 8
                // has no case of its own in the file-name switch below, so an XML value of 2 ends
                // with TM-H6000VI_ank.txt.
                switch (m_iXmlTwoByteCharacter)
                {
                    case 1:
                        iDefMode = 2;
                        break;
                    case 2:
                        iDefMode = 8;
                        break;
                    case 3:
                        iDefMode = 4;
                        break;
                    case 4:
                        iDefMode = 16;
                        break;
                    default:
                        iDefMode = 1;
                        break;
                }
            }
            // Only a bare file name is built; no directory is added here. Example: mode 4 gives
            // TM-H6000VI_tc.txt and mode 16 gives TM-H6000VI_sc.txt.
            string strFileName = "TM-H6000VI";
            switch (iDefMode)
            {
                case 1:
                    {
                        strFileName = strFileName + "_ank";
                        break;
                    }
                case 2:
                    {
                        strFileName = strFileName + "_jpn";
                        break;
                    }
                case 4:
                    {
                        strFileName = strFileName + "_tc";
                        break;
                    }
                case 16:
                    {
                        strFileName = strFileName + "_sc";
                        break;
                    }
                default:
                    {
                        strFileName = strFileName + "_ank";
                        break;
                    }
            }
            strFileName = strFileName + ".txt";
            return strFileName;
        }
        #endregion

        #region Method dedicated Helper
        /// <summary>
        /// Settings Character Set property by information acquired by Status
        /// </summary>
        /// <param name="iKanjiType">Kanji type information</param>
        protected override void SetCharacterSetProperties(int iKanjiType)
        {
            // This is a local alias of m_objProperties, so list and selection changes land on that
            // shared object itself.
            PrinterCommonProperties objProperties = m_objProperties;

            // Replaces any earlier list with this fixed set of code pages. The membership test
            // below reads the list back from the properties object.
            objProperties.SetCharacterSetList(new int[] {
                PrinterCommonProperties.Code_120,
                PrinterCommonProperties.Code_121,
                PrinterCommonProperties.Code_126,
                PrinterCommonProperties.Code_130,
                PrinterCommonProperties.Code_131,
                PrinterCommonProperties.Code_150,
                PrinterCommonProperties.Code_151,
                PrinterCommonProperties.Code_152,
                PrinterCommonProperties.Code_153,
                PrinterCommonProperties.Code_154,
                PrinterCommonProperties.Code_155,
                PrinterCommonProperties.Code_437,
                PrinterCommonProperties.Code_720,
                PrinterCommonProperties.Code_737,
                PrinterCommonProperties.Code_775,
                PrinterCommonProperties.Code_850,
                PrinterCommonProperties.Code_851,
                PrinterCommonProperties.Code_852,
                PrinterCommonProperties.Code_853,
                PrinterCommonProperties.Code_855,
                PrinterCommonProperties.Code_857,
                PrinterCommonProperties.Code_858,
                PrinterCommonProperties.Code_860,
                PrinterCommonProperties.Code_861,
                PrinterCommonProperties.Code_862,
                PrinterCommonProperties.Code_863,
                PrinterCommonProperties.Code_864,
                PrinterCommonProperties.Code_865,
                PrinterCommonProperties.Code_866,
                PrinterCommonProperties.Code_869,
                PrinterCommonProperties.Code_936,
                PrinterCommonProperties.Code_950,
                PrinterCommonProperties.Code_997,
                PrinterCommonProperties.Code_998,
                PrinterCommonProperties.Code_999,
                PrinterCommonProperties.Code_1098,
                PrinterCommonProperties.Code_1125,
                PrinterCommonProperties.Code_1250,
                PrinterCommonProperties.Code_1251,
                PrinterCommonProperties.Code_1252,
                PrinterCommonProperties.Code_1253,
                PrinterCommonProperties.Code_1254,
                PrinterCommonProperties.Code_1255,
                PrinterCommonProperties.Code_1256,
                PrinterCommonProperties.Code_1257,
                PrinterCommonProperties.Code_1258,
            });


            // When there is a navigation setting of XML, check a setting
            if (m_iXmlDefaultCodePage != -1)
            {
                // Check whether possible setting
                bool bFlag = false;
                // This is a linear membership test of the XML default code page against the list
                // just stored. A value of -1 in m_iXmlDefaultCodePage means no XML value; the
                // whole check is then skipped and CharacterSet keeps whatever it had.
                for (int i = 0; i < objProperties.GetCharacterSetList().Length; i++)
                {
                    if (m_iXmlDefaultCodePage == objProperties.GetCharacterSetList()[i])
                    {
                        // The first match is enough; the list is not searched further.
                        bFlag = true;
                        break;
                    }
                }

                // An XML code page outside the list raises no error; the selection falls back to
                // 997 instead.
                if (bFlag == true)
                {
                    // Set to ESC instruction
                    objProperties.SetCharacterSet(m_iXmlDefaultCodePage);
                }
                else
                {
                    // In standard, settings of code page 997
                    objProperties.SetCharacterSet(PrinterCommonProperties.Code_997);
                }
            }
        }

        /// <summary>
        /// Settings Character Set property by information acquired by Status and Extended font information
        /// </summary>
        /// <param name="iKanjiType">Kanji type information</param>
        protected override void SetCharacterSetPropertiesByExtentionFont(int iKanjiType)
        {
            PrinterCommonProperties objProperties = m_objProperties;

            // Holds the same code pages as SetCharacterSetProperties. Here they are only the
            // starting point, which the font helper may narrow.
            int[] aiSupportCodePage = new int[] {
                        PrinterCommonProperties.Code_120,
                        PrinterCommonProperties.Code_121,
                        PrinterCommonProperties.Code_126,
                        PrinterCommonProperties.Code_130,
                        PrinterCommonProperties.Code_131,
                        PrinterCommonProperties.Code_150,
                        PrinterCommonProperties.Code_151,
                        PrinterCommonProperties.Code_152,
                        PrinterCommonProperties.Code_153,
                        PrinterCommonProperties.Code_154,
                        PrinterCommonProperties.Code_155,
                        PrinterCommonProperties.Code_437,
                        PrinterCommonProperties.Code_720,
                        PrinterCommonProperties.Code_737,
                        PrinterCommonProperties.Code_775,
                        PrinterCommonProperties.Code_850,
                        PrinterCommonProperties.Code_851,
                        PrinterCommonProperties.Code_852,
                        PrinterCommonProperties.Code_853,
                        PrinterCommonProperties.Code_855,
                        PrinterCommonProperties.Code_857,
                        PrinterCommonProperties.Code_858,
                        PrinterCommonProperties.Code_860,
                        PrinterCommonProperties.Code_861,
                        PrinterCommonProperties.Code_862,
                        PrinterCommonProperties.Code_863,
                        PrinterCommonProperties.Code_864,
                        PrinterCommonProperties.Code_865,
                        PrinterCommonProperties.Code_866,
                        PrinterCommonProperties.Code_869,
                        PrinterCommonProperties.Code_936,
                        PrinterCommonProperties.Code_950,
                        PrinterCommonProperties.Code_997,
                        PrinterCommonProperties.Code_998,
                        PrinterCommonProperties.Code_999,
                        PrinterCommonProperties.Code_1098,
                        PrinterCommonProperties.Code_1125,
                        PrinterCommonProperties.Code_1250,
                        PrinterCommonProperties.Code_1251,
                        PrinterCommonProperties.Code_1252,
                        PrinterCommonProperties.Code_1253,
                        PrinterCommonProperties.Code_1254,
                        PrinterCommonProperties.Code_1255,
                        PrinterCommonProperties.Code_1256,
                        PrinterCommonProperties.Code_1257,
                        PrinterCommonProperties.Code_1258,
            };

            // CapCharacterSet is fixed at 997, whatever the helper later reports as printable.
            objProperties.SetCapCharacterSet(PrinterCommonProperties.Code_997);
            objProperties.SetCharacterSetList(aiSupportCodePage);
            // Reads the list back from the properties object, so the helper receives the list
            // exactly as stored there.
            int[] aiConvertCodePage = objProperties.GetCharacterSetList();

            // The list is narrowed only when an extended code page is available, or when font A
            // has an extended or a replaced flexible font. If none of these holds, the full list
            // stays in place.
            if (m_objExFontHelper.IsExtendCodepageAvailable() || m_objExFontHelper.IsFlexibleFontAvailableExtended(DeviceCommandImpl.FONT_INDEX_A) || m_objExFontHelper.IsFlexibleFontAvailableReplaced(DeviceCommandImpl.FONT_INDEX_A))
            {
                {
                    // The helper takes the full list and returns its printable subset, which then
                    // replaces the list in the properties. aiConvertCodePage holds that subset for
                    // the XML check below.
                    m_objExFontHelper.SetCharacterSetList(aiConvertCodePage);
                    aiConvertCodePage = m_objExFontHelper.GetPrintableCharacterSet();
                    objProperties.SetCharacterSetList(aiConvertCodePage);
                }
            }
            // Unlike SetCharacterSetProperties, an XML code page missing from the possibly
            // narrowed list leaves CharacterSet untouched instead of forcing 997.
            if (m_iXmlDefaultCodePage != -1)
            {
                for (int i = 0; i < aiConvertCodePage.Length; i++)
                {
                    // A match sets CharacterSet and returns at once, so later entries are not
                    // examined.
                    if (aiConvertCodePage[i] == m_iXmlDefaultCodePage)
                    {
                        objProperties.SetCharacterSet(m_iXmlDefaultCodePage);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Set the number of the characters per line,line spacing
        /// </summary>
        /// <param name="iStationIndex">Station</param>
        /// <param name="iLineChars">The number of the characters per line</param>
        protected override void SetLineChars(int iStationIndex, int iLineChars)
        {
            PrinterCommonProperties objProperties = m_objProperties;

            // The last entry of the station's list serves as the upper bound below. Example: with
            // {42, 51, 56}, requests from 1 to 56 are accepted.
            int[] aiLineChars = GetLineCharsList(iStationIndex);
            int iFontIndex = 0;
            int iLineSpacing = 0;

            if (iLineChars <= 0 || iLineChars > aiLineChars[aiLineChars.Length - 1])
            {
                // Requests of 0, negative values and values above the last list entry are refused
                // before any state changes. 1004 is the extended error code passed along with
                // ErrorCode.Illegal.
                throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
            }

            // With a replaced flexible font on this station, the count is matched against the font
            // entries in m_objCapStruct. Otherwise it is rounded up to the fixed list. A null
            // helper takes the fixed-list branch.
            if (m_objExFontHelper != null
                && m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
            {

                // bExist marks an exact match. iMinValue and iMinLF track the largest
                // characters-per-line found so far and that font's line feed.
                bool bExist = false;
                int iMinValue = 0;
                int iMinLF = 0;
                // The loop has no bound of its own; it stops when GetFontInfo returns null for the
                // next index.
                for (iFontIndex = 0; ; iFontIndex++)
                {
                    CharacterInformationStruct stCharInfo = m_objCapStruct.GetFontInfo(iFontIndex, iStationIndex);
                    if (stCharInfo == null)
                    {
                        break;
                    }

                    // Only ExtentionCharacterStruct entries take part; other entries are passed
                    // over.
                    if (stCharInfo is ExtentionCharacterStruct)
                    {
                        // Characters per line is the station line width divided by the font's
                        // width, truncated. For example, 512 / 12 gives 42.
                        int iCPL = objProperties.GetStnLineWidth(iStationIndex) / ((ExtentionCharacterStruct)stCharInfo).GetWidth();
                        if (iCPL > iMinValue)
                        {
                            iFontIndex = 0;
                            iMinValue = iCPL;
                            iMinLF = ((ExtentionCharacterStruct)stCharInfo).GetLineFeed();
                        }
                        // On an exact match, the font index becomes the entry's print command
                        // rather than its position in the scan, and the entry's line feed becomes
                        // the spacing.
                        if (iLineChars == iCPL)
                        {
                            iFontIndex = ((ExtentionCharacterStruct)stCharInfo).GetPrintCommand();
                            iLineSpacing = ((ExtentionCharacterStruct)stCharInfo).GetLineFeed();
                            bExist = true;
                            break;
                        }
                    }
                }
                // Without an exact match, the request is replaced by the largest count found and
                // its line feed, with font index 0. If no extension entry exists at all,
                // iLineChars becomes 0.
                if (!bExist)
                {
                    iFontIndex = 0;
                    iLineChars = iMinValue;
                    iLineSpacing = iMinLF;
                }

                // A font reporting a line feed of 0 falls back to the XML receipt line spacing.
                if (iLineSpacing == 0)
                {
                    iLineSpacing = m_iXmlRecLineSpacing;
                }
            }
            else
            {
                // The fixed-list branch keeps the station's current line spacing.
                iLineSpacing = objProperties.GetStnLineSpacing(iStationIndex);

                // Picks the first entry not below the request, so 45 with {42, 51, 56} becomes 51
                // at font index 1. The range check above bounds the request by the last entry, so
                // a match is always found and iFontIndex stays inside the list.
                for (iFontIndex = 0; iFontIndex < aiLineChars.Length; iFontIndex++)
                {
                    if (iLineChars <= aiLineChars[iFontIndex])
                    {
                        iLineChars = aiLineChars[iFontIndex];
                        break;
                    }
                }
            }

            // Font index, line count and spacing are written to both the station setting and
            // m_objProperties, so both hold the same values.
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(iFontIndex);

            // Set the number of the characters per line
            objProperties.SetStnLineChars(iLineChars, iStationIndex);

            objProperties.SetStnLineSpacing(iLineSpacing, iStationIndex);

            // Set line spacing
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(iLineSpacing);

            SetCharcterFontInfo(iStationIndex);
            if (m_objExFontHelper != null)
            {
                // The helper is asked for the printable set of the station's newly stored font
                // index. The properties' CharacterSet is then copied into m_objPrinterSetting.
                m_objExFontHelper.GetPrintableCharacterSet(iStationIndex, m_aobjStationSetting[iStationIndex].GetFontIndex());
                m_objPrinterSetting.SetCharacterSet(objProperties.GetCharacterSet());
            }

            // Set the paper cut line of the maximum number of lines
            UpdateRecLinesToPaperCut();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public H6000VI_MltFontService()
        {
            // Generate the print setting management common class and the device capability information class
            m_objProperties = new PrinterCommonProperties();
            // The printer setting is bound to the receipt station. The constructor fills only the
            // receipt slot of m_aobjStationSetting, while InitializeCommonProperties also fills
            // the slip slot.
            m_objPrinterSetting = new UnicodePrinterSetting(DeviceCommandImpl.STATION_RECEIPT);

            //In order for property value storage taking into account the dual station of a structure as base class, array management is done
            //However, there is only one station in this device property,Corresponding to the second array generation
            m_aobjStationSetting[DeviceCommandImpl.STATION_RECEIPT] = new CommonStationSetting();

            // Set of various information
            // Service Object Description
            CommonProperties.ServiceObjectDescription = "TM-H6000VI_MltFont Printer Service Driver, Copyright(c) Example Vendor 2023";

            // Device_Description
            CommonProperties.DeviceDescription = "MIVOLIX TM-H6000VI Printer";

            // DeviceName
            CommonProperties.DeviceName = "TM-H6000VI_MltFont";

            m_objServiceHelper.m_iDevelopmentStart = 2023;
        }

        /// <summary>
        /// Initialize the property of the slip
        /// </summary>
        protected override void InitializeSlipProperties()
        {
        }

        /// <summary>
        /// Obtain the setting of the slip
        /// </summary>
        protected override void InitializeSlipUsingCommand()
        {
        }

        /// <summary>
        /// Obtain the reverse printing state of slip printing
        /// </summary>
        protected override void InitializeSlipReverseUsingCommand()
        {
        }

        #endregion

        #region Initialization process of the device related

        /// <summary>
        /// Obtain the initial status of the device, and initialize the common property
        /// </summary>
        protected override void InitializeCommonProperties()
        {
            // Generate the print setting management common class and the device capability information class
            m_objProperties = new PrinterCommonProperties();
            // Fresh objects replace those made in the constructor, so values stored in the old
            // objects are no longer referenced before the defaults below are applied.
            m_objPrinterSetting = new UnicodePrinterSetting(DeviceCommandImpl.STATION_RECEIPT);
            m_aobjStationSetting[DeviceCommandImpl.STATION_RECEIPT] = new CommonStationSetting();
            // Unlike the constructor, this also gives the slip slot a setting object.
            m_aobjStationSetting[DeviceCommandImpl.STATION_SLIP] = new CommonStationSetting();

            PrinterCommonProperties objProperties = m_objProperties;

            // Port capability 1 maps to Standard, 2 to Advanced, and any other value to None.
            switch (m_objPort.GetCapPowerStatus())
            {
                case 1:
                    CommonProperties.CapPowerReporting = PowerReporting.Standard;
                    break;
                case 2:
                    CommonProperties.CapPowerReporting = PowerReporting.Advanced;
                    break;
                default:
                    CommonProperties.CapPowerReporting = PowerReporting.None;
                    break;
            }

            // Both statistics capabilities follow the XML flag m_bXmlSupportStats.
            m_objProperties.SetCapStatisticsReporting(m_bXmlSupportStats);
            m_objProperties.SetCapUpdateStatistics(m_bXmlSupportStats);

            // CapCharacterSet
            m_objProperties.SetCapCharacterSet(PrinterCommonProperties.Code_997);
            // CapConcurrentJrnRec
            m_objProperties.SetCapConcurrentJrnRec(false);
            // CapConcurrentJrnSlp
            m_objProperties.SetCapConcurrentJrnSlp(false);
            // CapConcurrentRecSlp
            m_objProperties.SetCapConcurrentRecSlp(false);
            // CapCoverSensor
            m_objProperties.SetCapCoverSensor(true);
            // CapMapCharacterSet
            m_objProperties.SetCapMapCharacterSet(true);
            // CapTransaction
            m_objProperties.SetCapTransaction(true);

            // Common
            // CheckHealthText
            m_objProperties.SetCheckHealthText("");
            // Claimed
            m_objProperties.SetClaimed(false);
            // DeviceEnabled
            m_objProperties.SetDeviceEnabled(false);
            // FreezEvents
            m_objProperties.SetFreezeEvents(false);
            // OutputID
            m_objProperties.SetOutputID(0);
            // PowerNotify
            m_objProperties.SetPowerNotify(POS_CDevice.POS_PN_DISABLED);
            // State
            m_objProperties.SetState(2);

            // AsynMode
            m_objProperties.SetAsyncMode(false);
            // CartridgeNotify
            m_objProperties.SetCartridgeNotify(POS_CPtr.PTR_CN_DISABLED);
            // CharacterSet
            m_objProperties.SetCharacterSet(PrinterCommonProperties.Code_997);
            // CharacterSetList
            objProperties.SetCharacterSetList(new int[] {
                PrinterCommonProperties.Code_120,
                PrinterCommonProperties.Code_121,
                PrinterCommonProperties.Code_126,
                PrinterCommonProperties.Code_130,
                PrinterCommonProperties.Code_131,
                PrinterCommonProperties.Code_150,
                PrinterCommonProperties.Code_151,
                PrinterCommonProperties.Code_152,
                PrinterCommonProperties.Code_153,
                PrinterCommonProperties.Code_154,
                PrinterCommonProperties.Code_155,
                PrinterCommonProperties.Code_437,
                PrinterCommonProperties.Code_720,
                PrinterCommonProperties.Code_737,
                PrinterCommonProperties.Code_775,
                PrinterCommonProperties.Code_850,
                PrinterCommonProperties.Code_851,
                PrinterCommonProperties.Code_852,
                PrinterCommonProperties.Code_853,
                PrinterCommonProperties.Code_855,
                PrinterCommonProperties.Code_857,
                PrinterCommonProperties.Code_858,
                PrinterCommonProperties.Code_860,
                PrinterCommonProperties.Code_861,
                PrinterCommonProperties.Code_862,
                PrinterCommonProperties.Code_863,
                PrinterCommonProperties.Code_864,
                PrinterCommonProperties.Code_865,
                PrinterCommonProperties.Code_866,
                PrinterCommonProperties.Code_869,
                PrinterCommonProperties.Code_936,
                PrinterCommonProperties.Code_950,
                PrinterCommonProperties.Code_997,
                PrinterCommonProperties.Code_998,
                PrinterCommonProperties.Code_999,
                PrinterCommonProperties.Code_1098,
                PrinterCommonProperties.Code_1125,
                PrinterCommonProperties.Code_1250,
                PrinterCommonProperties.Code_1251,
                PrinterCommonProperties.Code_1252,
                PrinterCommonProperties.Code_1253,
                PrinterCommonProperties.Code_1254,
                PrinterCommonProperties.Code_1255,
                PrinterCommonProperties.Code_1256,
                PrinterCommonProperties.Code_1257,
                PrinterCommonProperties.Code_1258,
            });
            // CoverOpen
            m_objProperties.SetCoverOpen(false);
            // ErrorLevel
            m_objProperties.SetErrorLevel(JposConst.JPOS_EL_NONE);
            // ErrorStation
            m_objProperties.SetErrorStation(DeviceCommandImpl.STATION_RECEIPT);
            // ErrorString
            m_objProperties.SetErrorString("");
            // FlagWhenIdle
            m_objProperties.SetFlagWhenIdle(false);
            // FontTypefaceList
            m_objProperties.SetFontTypefaceList(new string[] { "" });
            // MapCharacterSet
            m_objProperties.SetMapCharacterSet(false);
            // MapMode
            m_objProperties.SetMapMode(POS_CPtr.PTR_MM_DOTS);
            // RotateSpecial
            m_objProperties.SetRotateSpecial(POS_CPtr.PTR_RP_NORMAL);
            // PageModeStation
            m_objProperties.SetPageModeStation(DeviceCommandImpl.STATION_RECEIPT);

            // Runs after the list and the 997 default are stored. An XML default code page, when
            // present, then either replaces 997 or, if it is not in the list, sets 997 again. The
            // argument 64 is passed as the Kanji type.
            SetCharacterSetProperties(64);
        }

        /// <summary>
        /// Obtain the setting of the receipt print
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            // The base receipt setup runs first, so the strike-through capability and code-page
            // list set below are the last values this method applies.
            base.InitializeRecUsingCommand();

            int iStationIndex = DeviceCommandImpl.STATION_RECEIPT;

            // Character striking through.
            m_objCapStruct.SetStrikeThrough(false, iStationIndex);

            // Narrows the code-page list to what the font helper can print. The XML default is
            // applied only if it is still in the narrowed list.
            SetCharacterSetPropertiesByExtentionFont(64);
        }
        #endregion

        #region Preservation processing of required setting at the time of the device setting acquisition process change of the device setting change process or another station
        /// <summary>
        /// Character set
        /// </summary>
        public override int CharacterSet
        {
            get
            {
                return base.CharacterSet;
            }

            set
            {
                int iStationIndex = DeviceCommandImpl.STATION_RECEIPT;

                // The base setter runs first. If it throws, the Kanji font number and both stored
                // copies keep their old values.
                base.CharacterSet = value;

                // Code page 949 selects Kanji font number 2 on the receipt; every other value
                // selects 1.
                if (value == PrinterCommonProperties.Code_949)
                {
                    // When set to 949 ,
                    // it emphasizes conveying the character of 949 at command transmission time.

                    // Set the Kanji font
                    m_objCapStruct.SetKanjiFontNumber(2, iStationIndex);
                }
                else
                {
                    m_objCapStruct.SetKanjiFontNumber(1, iStationIndex);
                }

                // The value is mirrored into m_objProperties and m_objPrinterSetting, so both hold
                // the new selection.
                m_objProperties.SetCharacterSet(value);
                m_objPrinterSetting.SetCharacterSet(value);
            }
        }
        #endregion

        #region Common property update process
        /// <summary>
        /// Rebuilds receipt line and page properties from printer init and XML values, then
        /// snapshots the printer setting into m_objDeviceSetting. m_objExFontHelper and
        /// m_objPrinterInit are dereferenced without null checks.
        /// </summary>
        protected override void UpdateProperties()
        {
            // A replaced flexible font on the receipt hands all the work to
            // UpdatePropertiesByExtentionFont; nothing below runs in that case.
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(DeviceCommandImpl.STATION_RECEIPT))
            {
                UpdatePropertiesByExtentionFont();
                return;
            }

            int iStationIndex = DeviceCommandImpl.STATION_RECEIPT;
            PrinterCommonProperties objProperties = m_objProperties;

            // Defaults for the wide layout: 42, 56 and 51 characters for font selection 0, 1 and
            // any other value.
            int iChars = 42;
            int iChars2 = 56;
            int iChars3 = 51;

            // Number of Chars per Line
            int iBuff = (int)m_objPrinterInit.GetDeviceSetting((int)PrinterInit.INIT_KEY.CPI);

            // The layout is chosen from the low 16 bits of the CPI setting divided by 100. Values
            // 5800 to 5899 give 58 and the narrow layout with width 360; anything else gives the
            // width-512 layout.
            if ((iBuff & 0xFFFF) / 100 == 58)
            {
                // Narrow layout: 30 characters, list {30, 36, 40}, width 360 and 12 sideways
                // lines. The font counts become 30, 40 and 36.
                objProperties.SetStnLineChars(30, iStationIndex);
                objProperties.SetStnLineCharsList(new int[] { 30, 36, 40 }, iStationIndex); ;
                objProperties.SetStnLineWidth(360, iStationIndex);
                objProperties.SetStnSidewaysMaxLines(12, iStationIndex);

                Size objSize = new Size(360, 1662);
                objProperties.SetPageModeArea(objSize, iStationIndex);
                iChars = 30;
                iChars2 = 40;
                iChars3 = 36;
            }
            else
            {
                objProperties.SetStnLineChars(42, iStationIndex);
                objProperties.SetStnLineCharsList(new int[] { 42, 51, 56 }, iStationIndex);
                objProperties.SetStnLineWidth(512, iStationIndex);
                objProperties.SetStnSidewaysMaxLines(17, iStationIndex);

                Size objSize = new Size(512, 1662);
                objProperties.SetPageModeArea(objSize, iStationIndex);
            }

            // A non-empty XML characters-per-line string turns this step on. int.Parse throws
            // FormatException on non-numeric text, and that exception is not caught here.
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                int iValue = int.Parse(m_strXmlRecCharactersPerLine);
                // The count comes from m_iSelectRecFontAB. In the wide layout, 0 gives 42, 1 gives
                // 56 and any other value gives 51.
                if (m_iSelectRecFontAB == 0)
                {
                    iValue = iChars;
                }
                else if (m_iSelectRecFontAB == 1)
                {
                    iValue = iChars2;
                }
                else
                {
                    iValue = iChars3;
                }
                objProperties.SetStnLineChars(iValue, iStationIndex);
                // A refused count is ignored, which leaves the value just stored in the
                // properties.
                try
                {
                    SetLineChars(iStationIndex, iValue);
                }
                catch (PosControlException) { }
            }

            // -1 means no XML line spacing. Otherwise the value is stored and applied, and a
            // refusal is ignored.
            if (m_iXmlRecLineSpacing != -1)
            {
                // Line Spacing
                int iSpacing = m_iXmlRecLineSpacing;
                objProperties.SetStnLineSpacing(iSpacing, iStationIndex);
                try
                {
                    SetLineSpacing(iStationIndex, iSpacing, false);
                }
                catch (PosControlException) { }
            }


            UpdateSidewaysMaxLines(iStationIndex);

            long lSetted = 1408L;

            // Initialization to the normal print
            m_objPrinterSetting.SetIndependentProperties(lSetted);
            // The printer setting is reset to normal receipt printing before the snapshot below.
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(CommonEscSequence.Normal);
            m_objPrinterSetting.SetStation(iStationIndex);
            // Common property storage of the device setting
            m_objDeviceSetting = (BasePrinterSetting)(m_objPrinterSetting.Clone());
            // The snapshot is taken before the final SetLineChars call below.
            m_objDeviceSetting.UpdateProperties(null);

            // Reapplies the current line count to refresh font index and spacing; any exception is
            // swallowed.
            try
            {
                SetLineChars(DeviceCommandImpl.STATION_RECEIPT, objProperties.GetStnLineChars(iStationIndex));
            }
            catch (Exception) { }
            // Sideways limits are recomputed after the line count has settled.
            UpdateSidewaysMaxChars(iStationIndex);
            UpdateSidewaysMaxLines(iStationIndex);

            // Set the paper cut line of the maximum number of lines
            UpdateRecLinesToPaperCut();
        }

        /// <summary>
        /// This is the extension-font variant of UpdateProperties. It has only two font selections,
        /// and the final line count, list and line height come from the helper's default font
        /// rather than the fixed lists.
        /// </summary>
        protected override void UpdatePropertiesByExtentionFont()
        {
            PrinterCommonProperties objProperties = m_objProperties;
            int iStationNo = DeviceCommandImpl.STATION_RECEIPT;

            int iWidth = 512;
            int iChars = 42;
            int iChars2 = 56;

            // Number of Chars per Line
            int iBuff = (int)m_objPrinterInit.GetDeviceSetting((int)PrinterInit.INIT_KEY.CPI);

            // Uses the same CPI test as UpdateProperties. The narrow layout here has the list {30,
            // 40}, width 360 and 12 sideways lines.
            if ((iBuff & 0xFFFF) / 100 == 58)
            {
                iWidth = 360;

                objProperties.SetStnLineChars(30, iStationNo);

                objProperties.SetStnLineCharsList(new int[] { 30, 40 }, iStationNo);

                objProperties.SetStnLineWidth(360, iStationNo);

                objProperties.SetStnSidewaysMaxLines(12, iStationNo);

                Size objSize = new Size(360, 1662);
                objProperties.SetPageModeArea(objSize, iStationNo);

                iChars = 30;
                iChars2 = 40;
            }
            else
            { 
                iWidth = 512;

                objProperties.SetStnLineChars(42, iStationNo);

                objProperties.SetStnLineCharsList(new int[] { 42, 56 }, iStationNo);

                objProperties.SetStnLineWidth(512, iStationNo);

                objProperties.SetStnSidewaysMaxLines(17, iStationNo);

                Size objSize = new Size(512, 1662);
                objProperties.SetPageModeArea(objSize, iStationNo);
            }

            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                int iValue = int.Parse(m_strXmlRecCharactersPerLine);
                // Selection 0 gives the first count and every other value gives the second, for
                // example 56 in the wide layout.
                if (m_iSelectRecFontAB == 0)
                {
                    iValue = iChars;
                }
                else
                {
                    iValue = iChars2;
                }
                objProperties.SetStnLineChars(iValue, iStationNo);
                try
                {
                    SetLineChars(iStationNo, iValue);
                }
                catch (PosControlException) { }
            }

            if (m_iXmlRecLineSpacing != -1)
            {
                // Initialize line spacing
                int iSpacing = m_iXmlRecLineSpacing;
                objProperties.SetStnLineSpacing(iSpacing, iStationNo);
                try
                {
                    SetLineSpacing(iStationNo, iSpacing, false);
                }
                catch (PosControlException) { }

            }

            // The first value divides the layout width and the second becomes the line height
            // below.
            long lFontHWidth = m_objExFontHelper.GetDefaultFontValue(iStationNo, 1);
            long lFontHLine = m_objExFontHelper.GetDefaultFontValue(iStationNo, 2);

            // Example: width 512 and a default font width of 12 give 42 characters. A font width
            // of 0 throws DivideByZeroException here, outside any try.
            objProperties.SetStnLineChars((int)(iWidth / lFontHWidth), iStationNo);
            // The helper's list for this width replaces the two-entry list set above.
            objProperties.SetStnLineCharsList(m_objExFontHelper.GetLineCharsList(iStationNo,iWidth), iStationNo);
            objProperties.SetStnLineHeight((int)lFontHLine, iStationNo);

            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(CommonEscSequence.Normal);
            m_objPrinterSetting.SetStation(iStationNo);

            long lSetted = 1408L;

            m_objPrinterSetting.SetIndependentProperties(lSetted);

            // The common property storage of the device settings
            m_objDeviceSetting = (BasePrinterSetting)(m_objPrinterSetting.Clone());
            // As in UpdateProperties, the snapshot is taken before the final SetLineChars call.
            m_objDeviceSetting.UpdateProperties(null);

            try
            {
                // Applies the same count computed above through SetLineChars; any exception is
                // swallowed.
                SetLineChars(DeviceCommandImpl.STATION_RECEIPT, (iWidth / (int)lFontHWidth));
            }
            catch (Exception) { }
            UpdateSidewaysMaxChars(DeviceCommandImpl.STATION_RECEIPT);
            UpdateSidewaysMaxLines(DeviceCommandImpl.STATION_RECEIPT);
            // Set the paper cut line of the maximum number of lines
            UpdateRecLinesToPaperCut();
        }
        #endregion

        #region Process of the other prescription
        /// <summary>
        /// Convert the data to be printed to byte type data
        /// </summary>
        /// <param name="strData">Character array to print</param>
        /// <param name="iBinaryConversion">Binary conversion set value</param>
        /// <returns>Converted byte type data</returns>
        protected override byte[] ConvertStringToBytes(string strData, int iBinaryConversion)
        {
            // Only code page 936 gets special handling. The getter used here returns
            // base.CharacterSet.
            if (this.CharacterSet == PrinterCommonProperties.Code_936)
            {
                byte[] aucConvData = null;

                switch (iBinaryConversion)
                {
                    // Nibble and Decimal binary conversion keep the base handling even for 936.
                    case (int)BinaryConversion.Nibble:
                    case (int)BinaryConversion.Decimal:
                        aucConvData = base.ConvertStringToBytes(strData, iBinaryConversion);
                        break;
                    default:
                        // Code page 65001 is UTF-8 in .NET. If GetBytes throws, Encoding.Default
                        // is used instead.
                        Encoding objGb18030 = Encoding.GetEncoding(65001);
                        try
                        {
                            aucConvData = objGb18030.GetBytes(strData);
                        }
                        catch (Exception)
                        {
                            aucConvData = Encoding.Default.GetBytes(strData);
                        }
                        break;
                }

                return aucConvData;
            }
            else
            {
                return base.ConvertStringToBytes(strData, iBinaryConversion);
            }
        }
        #endregion

        #region Override method

        /// <summary>
        /// Generate an instance of the command setting class
        /// </summary>
        protected override void CreateCommandInstance()
        {
            // When both command-set class names are missing, whether null or empty, no command
            // setter can be made, and this is reported as NoService.
            if (m_astrXmlCmdSetClass[DeviceCommandImpl.PORTTYPE_USE_SERIAL] == null && m_astrXmlCmdSetClass[DeviceCommandImpl.PORTTYPE_USE_USB] == null)
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }
            if (string.IsNullOrEmpty(m_astrXmlCmdSetClass[DeviceCommandImpl.PORTTYPE_USE_SERIAL]) && string.IsNullOrEmpty(m_astrXmlCmdSetClass[DeviceCommandImpl.PORTTYPE_USE_USB]))
            {
                throw new PosControlException("The information is not described in XML.", ErrorCode.NoService);
            }

            try
            {
                // Only the serial slot is filled, from the serial class and assembly names. Any
                // failure in creating the instance or casting it to BaseCommandSetter becomes
                // NoService, and the original exception is dropped.
                m_aobjCommandSetter[DeviceCommandImpl.PORTTYPE_USE_SERIAL] = (BaseCommandSetter)CreateInstance(m_astrXmlCmdSetClass[DeviceCommandImpl.PORTTYPE_USE_SERIAL], m_astrXmlCmdSetClassAssem[DeviceCommandImpl.PORTTYPE_USE_SERIAL]);
            }
            catch (Exception)
            {
                throw new PosControlException("Could not create an instance.", ErrorCode.NoService);
            }

            // A new capability struct replaces any earlier one, so earlier capability settings on
            // it are gone. 64 matches the value passed as the Kanji type elsewhere in this class.
            m_objCapStruct = new DeviceCapabilityStruct();

            // Default criterion
            m_objCapStruct.SetTwoByteCharacter(64);
        }
        #endregion
    }
}
