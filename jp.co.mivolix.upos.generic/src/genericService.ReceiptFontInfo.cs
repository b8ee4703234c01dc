/*
 * Recomputes the character metrics of station 0 after the base class has set its own, choosing
 * values by a language code, the selected font index and, when column emulation is on, a paper
 * size. An extension-font helper can take over the whole job first. Otherwise the base method
 * runs, a language code is taken from UTF-8 support, the device settings or an XML value, and a
 * paper size is read from the device or XML. A three-level branch (emulation, language group, font
 * index) then writes line height, single-byte metrics and, for the CJK groups, two-byte metrics
 * into the shared property and station-setting objects, and finally SetPrinterSetting is called
 * for the station.
 */
using System.Drawing;
using System.IO.Ports;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
namespace jp.co.mivolix.upos.generic.pntr
{
	/// <summary>
	/// Generic printer service.
	/// </summary>
	public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
	{
		/// <summary>
        /// Update character information.
        /// </summary>
        /// <remarks>
        /// Update character information.<br />
        /// </remarks>
        protected override void SetRecCharcterFontInfo()
        {
            // XML setting Font.
            if ((m_objExFontHelper != null) && m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))//#SL001
            {
                // When the helper exists and reports a replaced flexible font for index 0, the
                // extension-font routine does the work instead. The return then skips the base
                // call, the language and paper-size logic and the final SetPrinterSetting call
                // below. With a null helper the && short-circuits, so
                // IsFlexibleFontAvailableReplaced is never called on a null reference.
                SetRecCharcterFontInfoByExtentionFont();//#SL001
                return;//#SL001
            }
            // The base class runs first so that the assignments below overwrite its values. Any
            // field a branch leaves alone keeps the value it had after this call. That includes
            // the two-byte metrics in the 'Others' branches, and every metric when the font index
            // is not 0, 1 or 2.
            base.SetRecCharcterFontInfo();

            // objProperty is only a local alias of m_objProperties. The language checks below call
            // GetCharacterSet on m_objProperties directly, which is the same object, so line
            // heights and character-set reads go through one instance.
            PrinterCommonProperties objProperty = m_objProperties;

            // Initialization by XML settings.
            int intStationIndex = 0;
            // intRecLanguage is a code later compared against 2, 4, 16 and 64; its starting value
            // 1 reaches only the 'Others' branches. The station index is fixed at 0, so only the
            // first entry of m_aobjStationSetting and station 0 of the properties object are
            // updated.
            int intRecLanguage = 1;
            // UTF-8 support takes priority. When m_bPropSupportUTF8 is set, neither the device
            // setting nor the XML value is consulted and the code becomes 64. The character set
            // reported by the properties object then picks the language group.
            if (!m_bPropSupportUTF8)
            {
                // A device-settings object, when present, supplies the language code, and the XML
                // mapping below is used only when this object is null.
                if (m_objPrinterInit != null)
                {
                    // The device value is cast and used as is, with no mapping or range check.
                    // Only 2, 4 and 16, or 64 together with a matching character set, select a CJK
                    // branch below; any other value ends in the 'Others' branches.
                    intRecLanguage = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
                }
                else
                {
                    // Set the setting value corresponding to the setting value of property.
                    switch (m_iXmlTwoByteCharacter)
                    {
                        // The XML index 0 to 5 maps to a single-bit code. For example
                        // m_iXmlTwoByteCharacter 1 gives 2, which later selects the Japanese
                        // branch, and 4 gives 16, which selects the Chinese branch. Negative or
                        // larger indexes fall to default and give 1, the same as index 0.
                        case 0:     // AJS
                            intRecLanguage = 1;
                            break;
                        case 1:     // JIS
                            intRecLanguage = 2;
                            break;
                        case 2:     // GB
                            intRecLanguage = 8;
                            break;
                        case 3:     // KS
                            intRecLanguage = 4;
                            break;
                        case 4:     // Big5
                            intRecLanguage = 16;
                            break;
                        // Code 32 is not tested by any branch below, so index 5 leads to the
                        // single-byte 'Others' branches just like the default case.
                        case 5:     // Cpt437
                            intRecLanguage = 32;
                            break;
                        default:    // Don't Using 2Byte Character
                            intRecLanguage = 1;
                            break;
                    }
                }
            }
            else
            {
                //For UTF-8
                intRecLanguage = 64;
            }

            // The -1 start value is always overwritten before use. iPaperSize is read only inside
            // the column-emulation branch, where exactly 80 selects the _ColumnEmulate fields and
            // every other value selects the _ColumnEmulate58mm fields.
            int iPaperSize = -1;
            if (m_objPrinterInit == null)
            {
                // Without a device-settings object the XML paper size is used as stored, with no
                // masking or scaling, so it must already be in the form that is compared against
                // 80.
                iPaperSize = m_iXmlRecPaperSize;
            }
            else
            {
                iPaperSize = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.RECEIPT_COLUMN);
                // The device value is cut to its low 16 bits and then divided by 100 with integer
                // division. Example: 0x00011F40 masks to 0x1F40 = 8000, and 8000 / 100 = 80, which
                // selects the 80 branches; a low part of 5800 gives 58. Any low part from 8000 to
                // 8099 gives 80, while 7999 gives 79 and takes the other branch.
                iPaperSize &= 0xFFFF;
                iPaperSize /= 100;
                // A low part below 100, including 0, divides to 0. That result is treated as no
                // value and replaced by the XML paper size, so XML stays the fallback even when a
                // device object exists.
                if (iPaperSize == 0)
                {
                    iPaperSize = m_iXmlRecPaperSize;
                }
            }

            //Japanese
            if (!m_bColumnEmulation)
            {
                // Japanese group: code 2 from the device or XML, or code 64 with the Shift-JIS
                // character set. Because this is an else-if chain, a code matches at most one
                // group, tested in the order Japanese, Korean, Chinese, Others.
                if (intRecLanguage == 2 || (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_SHIFTJIS))
                {
                    // Font index 0, 1 and 2 pick the Font A, B and C fields. In each case the line
                    // height is set to the single-byte character height, and the two-byte height,
                    // width and baseline come from the JP fields of the same font.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0:// FontA
                        // SetStnLineHeight writes to the shared properties object for station 0,
                        // while the calls that follow write to the station-setting entry. Each
                        // case updates both, so the two objects describe the same font.
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA, intStationIndex);
                        // The single-byte height, width and baseline set here come from the ANK
                        // fields of the chosen font. These three setters run in every font case of
                        // every group in this method; only the two-byte setters differ between
                        // groups.
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        //	Japanese
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA);
                        break;
                    case 1: // Font B
                        // Font B mirrors Font A with the FontB fields. The line height again
                        // follows the single-byte height rather than the two-byte height.
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        //	Japanese
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB);
                        break;
                    case 2: // Font C
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        //	Japanese
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC);
                        break;
                    // Font indexes other than 0, 1 and 2 make no changes. Station 0 keeps the
                    // metrics from the base call, and the line height is not reset either.
                    default:// Don't Using 2Byte Character
                        break;
                    }
                }
                //Korean
                else if (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_KOREA)
                {
                    // The Korean group is reached only when the code is 64 and the character set
                    // is Korea, and the XML mapping never produces 64. It uses the same
                    // single-byte fields as the Japanese group, with the KO fields for the
                    // two-byte metrics.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0:// FontA
                        // Trace: UTF-8 support on, Korea character set, no column emulation, font
                        // index 0. The code is 64, the Japanese test fails, this test passes, and
                        // Font A single-byte fields plus KO Font A two-byte fields are applied.
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        //	Korean
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontA);
                        break;
                    case 1: // Font B
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        //	Korean
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB);
                        break;
                    case 2: // Font C
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        //	Korean
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontC);
                        break;
                    default:// Don't Using 2Byte Character
                        break;
                    }
                }
                // Simplified Chinese, Traditional Chinese
                else if ((intRecLanguage == 4) || (intRecLanguage == 16) ||
                    (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_GB2312) ||
                    (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_BIG5))
                {
                    // Chinese group: codes 4 and 16, or 64 with the GB2312 or Big5 character set.
                    // Simplified and traditional share the SC fields, so each font's two-byte
                    // metrics come from the same set whichever of the four conditions matched.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0: // Font A
                        // Trace: no UTF-8, no device object, XML index 4, no column emulation,
                        // font index 0. The mapping gives 16, the Japanese and Korean tests fail,
                        // this group matches, and the SC Font A two-byte fields are applied.
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);

                        // Simplified Chinese
                        // Traditional Chinese
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA);
                        break;
                    case 1: // Font B
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);

                        // Simplified Chinese
                        // Traditional Chinese
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontB);
                        break;
                    case 2: // Font C
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);

                        // Simplified Chinese
                        // Traditional Chinese
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontC);
                        break;
                    default:// Don't Using 2Byte Character
                        break;
                    }
                }
                // Others
                else
                {
                    // Others takes any code not matched above, including 1 and 32, and 64 with any
                    // other character set. Only the line height and the single-byte metrics are
                    // set, so the two-byte values stay as they were after the base call.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0: // Font A
                        // Trace: UTF-8 support off, device object returning 1, font index 0. No
                        // CJK test passes, so only the Font A single-byte fields and the line
                        // height change here.
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA);
                        break;
                    case 1: // Font B
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB);
                        break;
                    case 2: // Font C
                        objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC, intStationIndex);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC);
                        m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC);
                        break;
                    default:// Don't Using 2Byte Character
                        break;
                    }
                }
            }
            else
            {
                // Japanese
                if (intRecLanguage == 2 || (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_SHIFTJIS))
                {
                    // With column emulation on, each font case also branches on iPaperSize.
                    // Exactly 80 uses the _ColumnEmulate fields; every other value, including an
                    // XML fallback that is not 80, uses the _ColumnEmulate58mm fields for the line
                    // height and single-byte metrics.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0:	// Font A
                        // Example: a device low part of 5800 gives 58, which fails this test, so
                        // Font A takes the 58mm single-byte fields in the else branch.
                        if (iPaperSize == 80)
                        {
                            // The line height here follows the emulated single-byte height, so it
                            // switches together with the character height whenever the paper size
                            // changes between 80 and any other value.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA_ColumnEmulate);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontA_ColumnEmulate);
                        }
                        break;
                    case 1: // Font B
                        if (iPaperSize == 80)
                        {
                            // Trace: UTF-8 on, Shift-JIS character set, column emulation on,
                            // device low part 8000, font index 1. The code is 64, the Japanese
                            // test passes, iPaperSize is 80, and this block applies the Font B
                            // _ColumnEmulate single-byte and JP two-byte fields.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB_ColumnEmulate);
                        }
                        else
                        {
                            // Paper sizes other than 80 reach here for Font B, with the 58mm
                            // single-byte fields and the line height taken from the 58mm height.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontB_ColumnEmulate);
                        }
                        break;
                    case 2: // Font C
                        if (iPaperSize == 80)
                        {
                            // Font C follows the same pattern; when the paper size is 80, the line
                            // height and single-byte metrics come from the FontC _ColumnEmulate
                            // fields.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC_ColumnEmulate);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontC_ColumnEmulate);
                        }
                        break;
                    // An unknown font index under emulation also leaves station 0 as the base call
                    // left it, whatever the paper size.
                    default:
                        break;
                    }
                }
                // Korean
                else if (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_KOREA)
                {
                    // Same structure as the Japanese emulation cases, using the KO two-byte
                    // fields. The Korean group again needs code 64 with the Korea character set.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0: // Font A
                        if (iPaperSize == 80)
                        {
                            // Trace: UTF-8 on, Korea character set, emulation on, XML paper size
                            // 80 with no device object, font index 0. The XML value is used
                            // unscaled, matches 80, and this block applies the Font A
                            // _ColumnEmulate fields.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontA_ColumnEmulate);
                        }
                        else
                        {
                            // Any paper size other than 80 reaches here for Korean Font A, so the
                            // line height and single-byte metrics switch to the 58mm fields.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontA_ColumnEmulate);
                        }
                        break;
                    case 1: // Font B
                        if (iPaperSize == 80)
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB_ColumnEmulate);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontB_ColumnEmulate);
                        }
                        break;
                    case 2: // Font C
                        if (iPaperSize == 80)
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontC_ColumnEmulate);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontC_ColumnEmulate);
                        }
                        break;
                    default:
                        break;
                    }
                }
                // Simplified Chinese, Traditional Chinese
                else if ((intRecLanguage == 4) || (intRecLanguage == 16) ||
                    (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_GB2312) ||
                    (intRecLanguage == 64 && m_objProperties.GetCharacterSet() == deviceConsts.CHARACTERSET_BIG5))
                {
                    // Chinese emulation cases for codes 4 and 16, or 64 with GB2312 or Big5. For
                    // Font A and Font B, the two-byte metrics switch with the paper size between
                    // the SC _ColumnEmulate and _ColumnEmulate58mm fields.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0: // Font A
                        if (iPaperSize == 80)
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA_ColumnEmulate);
                        }
                        else
                        {
                            // Trace: device code 4, emulation on, device low part 5800, font index
                            // 0. The code matches the Chinese group, 58 is not 80, and both
                            // single-byte and SC two-byte metrics come from the 58mm fields.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontA_ColumnEmulate58mm);
                        }
                        break;
                    case 1: // Font B
                        if (iPaperSize == 80)
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontB_ColumnEmulate);
                        }
                        else
                        {
                            // Font B with a paper size other than 80 takes 58mm fields for the
                            // line height, the single-byte metrics and the SC two-byte metrics.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontB_ColumnEmulate58mm);
                        }
                        break;
                    case 2: // Font C
                        if (iPaperSize == 80)
                        {
                            // Font C at paper size 80 uses the FontC _ColumnEmulate fields for
                            // both the single-byte and the SC two-byte metrics.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontC_ColumnEmulate);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontC_ColumnEmulate);
                        }
                        break;
                    default:
                        break;
                    }
                }
                // Others
                else
                {
                    // Others with emulation on sets only the line height and the single-byte
                    // metrics, chosen by font index and paper size. The two-byte values keep
                    // whatever they held after the base call.
                    switch (m_aobjStationSetting[intStationIndex].GetFontIndex())
                    {
                    case 0: // Font A
                        if (iPaperSize == 80)
                        {
                            // Trace: XML index 0, no device object, emulation on, XML paper size
                            // 80, font index 0. The code 1 matches no CJK group and 80 matches
                            // here, so the Font A _ColumnEmulate single-byte fields apply.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate);
                        }
                        else
                        {
                            // Any paper size other than 80, such as 58 or a fallback XML value,
                            // applies the Font A 58mm single-byte fields.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm);
                        }
                        break;
                    case 1: // Font B
                        if (iPaperSize == 80)
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate);
                        }
                        else if (m_iPropRecLineCharsA58mm_ColumnEmulate > m_iPropRecLineCharsB58mm_ColumnEmulate)
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontB_ColumnEmulate58mm);
                        }
                        break;
                    case 2: // Font C
                        if (iPaperSize == 80)
                        {
                            // Font C at paper size 80 uses the FontC _ColumnEmulate single-byte
                            // fields; other sizes go to the 58mm fields below.
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate);
                        }
                        else
                        {
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm, intStationIndex);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate58mm);
                            m_aobjStationSetting[intStationIndex].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontC_ColumnEmulate58mm);
                        }
                        break;
                    default:
                        break;
                    }
                }
            }
            // Runs on every path that got past the extension-font check, including when no case
            // matched the font index. It therefore receives whatever metrics station 0 holds after
            // the base call and any assignments above. The extension-font path returned earlier
            // and does not reach this call here.
            SetPrinterSetting(intStationIndex);
        }
	}
}
