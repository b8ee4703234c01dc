using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using Microsoft.PointOfService;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace jp.co.mivolix.upos.generic.pntr
{
    [ServiceObject(DeviceType.PosPrinter, "TM-m55", "MIVOLIX TM-m55", 1, 14)]
    public class m55Service : genericService
    {
        #region variable
        /// <summary>Whether to use the column emulation 36-column paper</summary>
        protected bool m_bColumnEmulation36 = false;
        /// <summary>Whether to use the column emulation 34-column paper</summary>
        protected bool m_bColumnEmulation34 = false;
        /// <summary>80mm paper(36-column emulation) Printable width</summary>
        protected int m_iPropPaparWidth80mmColumnEmulate36 = 0;
        /// <summary>80mm paper(34-column paper) Printable width</summary>
        protected int m_iPropPaparWidth80mmColumnEmulate34 = 0;
        /// <summary>58mm paper(36-column emulation) Printable width</summary>
        protected int m_iPropPaparWidth58mmColumnEmulate36 = 0;
        /// <summary>58mm paper(34-column paper) Printable width</summary>
        protected int m_iPropPaparWidth58mmColumnEmulate34 = 0;
        /// <summary>58mm paper font A number of characters per column(36-column emulation)</summary>
        protected int m_iPropRecLineCharsA58mmColumnEmulate36 = 0;
        /// <summary>58mm paper font A number of characters per column(34-column emulation)</summary>
        protected int m_iPropRecLineCharsA58mmColumnEmulate34 = 0;
        /// <summary>58mm paper font B number of characters per column(36-column emulation)</summary>
        protected int m_iPropRecLineCharsB58mmColumnEmulate36 = 0;
        /// <summary>58mm paper font B number of characters per column(34-column emulation)</summary>
        protected int m_iPropRecLineCharsB58mmColumnEmulate34 = 0;
        /// <summary>58mm paper font C number of characters per column(36-column emulation)</summary>
        protected int m_iPropRecLineCharsC58mmColumnEmulate36 = 0;
        /// <summary>58mm paper font C number of characters per column(34-column emulation)</summary>
        protected int m_iPropRecLineCharsC58mmColumnEmulate34 = 0;
        /// <summary>58mm paper number of lines per page in the rotational printing(36-column emulation)</summary>
        protected int m_iPropRecSidewaysMaxLines58mmColumnEmulate36 = 0;
        /// <summary>58mm paper number of lines per page in the rotational printing(34-column emulation)</summary>
        protected int m_iPropRecSidewaysMaxLines58mmColumnEmulate34 = 0;
        /// <summary>80mm paper font A number of characters per column(36-column emulation)</summary>
        protected int m_iPropRecLineCharsA80mmColumnEmulate36 = 0;
        /// <summary>80mm paper font A number of characters per column(34-column emulation)</summary>
        protected int m_iPropRecLineCharsA80mmColumnEmulate34 = 0;
        /// <summary>80mm paper font B number of characters per column(36-column emulation)</summary>
        protected int m_iPropRecLineCharsB80mmColumnEmulate36 = 0;
        /// <summary>80mm paper font B number of characters per column(34-column emulation)</summary>
        protected int m_iPropRecLineCharsB80mmColumnEmulate34 = 0;
        /// <summary>80mm paper font C number of characters per column(36-column emulation)</summary>
        protected int m_iPropRecLineCharsC80mmColumnEmulate36 = 0;
        /// <summary>80mm paper font C number of characters per column(34-column emulation)</summary>
        protected int m_iPropRecLineCharsC80mmColumnEmulate34 = 0;
        /// <summary>80mm paper number of lines per page in the rotational printing(36-column emulation)</summary>
        protected int m_iPropRecSidewaysMaxLines80mmColumnEmulate36 = 0;
        /// <summary>80mm paper number of lines per page in the rotational printing(34-column emulation)</summary>
        protected int m_iPropRecSidewaysMaxLines80mmColumnEmulate34 = 0;
        /// <summary>ANK font A Width(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthANKFontAColumnEmulate36 = 0;
        /// <summary>ANK font A Height(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightANKFontAColumnEmulate36 = 0;
        /// <summary>ANK font A baseline(in dot) (36-column emulation)</summary>
        protected int m_iPropBaseLineDotsANKFontAColumnEmulate36 = 0;
        /// <summary>ANK font B Width(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthANKFontBColumnEmulate36 = 0;
        /// <summary>ANK font B Height(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightANKFontBColumnEmulate36 = 0;
        /// <summary>ANK font B baseline(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsANKFontBColumnEmulate36 = 0;
        /// <summary>ANK font C Width(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthANKFontCColumnEmulate36 = 0;
        /// <summary>ANK font C Height(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightANKFontCColumnEmulate36 = 0;
        /// <summary>ANK font C baseline(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsANKFontCColumnEmulate36 = 0;
        /// <summary>Japanese character Width of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthJPFontAColumnEmulate36 = 0;
        /// <summary>Japanese character Height of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightJPFontAColumnEmulate36 = 0;
        /// <summary>Japanese character Top position from the baseline of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsJPFontAColumnEmulate36 = 0;
        /// <summary>Japanese character Width of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthJPFontBColumnEmulate36 = 0;
        /// <summary>Japanese character Height of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightJPFontBColumnEmulate36 = 0;
        /// <summary>Japanese character Top position from the baseline of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsJPFontBColumnEmulate36 = 0;
        /// <summary>Japanese character Width of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthJPFontCColumnEmulate36 = 0;
        /// <summary>Japanese character Height of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightJPFontCColumnEmulate36 = 0;
        /// <summary>Japanese character Top position from the baseline of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsJPFontCColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Width of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthTCFontAColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Height of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightTCFontAColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Top position from the baseline of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsTCFontAColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Width of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthTCFontBColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Height of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightTCFontBColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Top position from the baseline of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsTCFontBColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Width of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthTCFontCColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Height of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightTCFontCColumnEmulate36 = 0;
        /// <summary>Traditional Chinese character Top position from the baseline of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsTCFontCColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Width of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthSCFontAColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Height of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightSCFontAColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Top position from the baseline of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsSCFontAColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Width of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthSCFontBColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Height of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightSCFontBColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Top position from the baseline of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsSCFontBColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Width of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthSCFontCColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Height of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightSCFontCColumnEmulate36 = 0;
        /// <summary>Simplified Chinese character Top position from the baseline of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsSCFontCColumnEmulate36 = 0;
        /// <summary>Korean character Width of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthKOFontAColumnEmulate36 = 0;
        /// <summary>Korean character Height of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightKOFontAColumnEmulate36 = 0;
        /// <summary>Korean character Top position from the baseline of font A(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsKOFontAColumnEmulate36 = 0;
        /// <summary>Korean character Width of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthKOFontBColumnEmulate36 = 0;
        /// <summary>Korean character Height of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightKOFontBColumnEmulate36 = 0;
        /// <summary>Korean character Top position from the baseline of font B(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsKOFontBColumnEmulate36 = 0;
        /// <summary>Korean character Width of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterWidthKOFontCColumnEmulate36 = 0;
        /// <summary>Korean character Height of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropCharacterHeightKOFontCColumnEmulate36 = 0;
        /// <summary>Korean character Top position from the baseline of font C(in dot)(36-column emulation)</summary>
        protected int m_iPropBaseLineDotsKOFontCColumnEmulate36 = 0;
        /// <summary>ANK font A Width(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthANKFontAColumnEmulate34 = 0;
        /// <summary>ANK font A Height(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightANKFontAColumnEmulate34 = 0;
        /// <summary>ANK font A baseline(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsANKFontAColumnEmulate34 = 0;
        /// <summary>ANK font B Width(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthANKFontBColumnEmulate34 = 0;
        /// <summary>ANK font B Height(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightANKFontBColumnEmulate34 = 0;
        /// <summary>ANK font B baseline(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsANKFontBColumnEmulate34 = 0;
        /// <summary>ANK font C Width(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthANKFontCColumnEmulate34 = 0;
        /// <summary>ANK font C Height(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightANKFontCColumnEmulate34 = 0;
        /// <summary>ANK font C baseline(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsANKFontCColumnEmulate34 = 0;
        /// <summary>Japanese character Width of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthJPFontAColumnEmulate34 = 0;
        /// <summary>Japanese character Height of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightJPFontAColumnEmulate34 = 0;
        /// <summary>Japanese character Top position from the baseline of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsJPFontAColumnEmulate34 = 0;
        /// <summary>Japanese character Width of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthJPFontBColumnEmulate34 = 0;
        /// <summary>Japanese character Height of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightJPFontBColumnEmulate34 = 0;
        /// <summary>Japanese character Top position from the baseline of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsJPFontBColumnEmulate34 = 0;
        /// <summary>Japanese character Width of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthJPFontCColumnEmulate34 = 0;
        /// <summary>Japanese character Height of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightJPFontCColumnEmulate34 = 0;
        /// <summary>Japanese character Top position from the baseline of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsJPFontCColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Width of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthTCFontAColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Height of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightTCFontAColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Top position from the baseline of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsTCFontAColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Width of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthTCFontBColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Height of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightTCFontBColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Top position from the baseline of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsTCFontBColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Width of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthTCFontCColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Height of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightTCFontCColumnEmulate34 = 0;
        /// <summary>Traditional Chinese character Top position from the baseline of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsTCFontCColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Width of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthSCFontAColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Height of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightSCFontAColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Top position from the baseline of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsSCFontAColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Width of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthSCFontBColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Height of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightSCFontBColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Top position from the baseline of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsSCFontBColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Width of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthSCFontCColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Height of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightSCFontCColumnEmulate34 = 0;
        /// <summary>Simplified Chinese character Top position from the baseline of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsSCFontCColumnEmulate34 = 0;
        /// <summary>Korean character Width of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthKOFontAColumnEmulate34 = 0;
        /// <summary>Korean character Height of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightKOFontAColumnEmulate34 = 0;
        /// <summary>Korean character Top position from the baseline of font A(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsKOFontAColumnEmulate34 = 0;
        /// <summary>Korean character Width of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthKOFontBColumnEmulate34 = 0;
        /// <summary>Korean character Height of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightKOFontBColumnEmulate34 = 0;
        /// <summary>Korean character Top position from the baseline of font B(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsKOFontBColumnEmulate34 = 0;
        /// <summary>Korean character Width of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterWidthKOFontCColumnEmulate34 = 0;
        /// <summary>Korean character Height of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropCharacterHeightKOFontCColumnEmulate34 = 0;
        /// <summary>Korean character Top position from the baseline of font C(in dot)(34-column emulation)</summary>
        protected int m_iPropBaseLineDotsKOFontCColumnEmulate34 = 0;
        /// <summary>Paper size - 58mm(36-column paper)</summary>
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate36 = "";
        /// <summary>Paper size - 58mm(34-column paper)</summary>
        protected string m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate34 = "";
        /// <summary>Paper size - 80mm(34-column paper)</summary>
        protected string m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate34 = "";
        /// <summary>List of the number of characters per line - 58mm(36-column emulation)</summary>
        protected string m_strPropRecLineCharsList58mmColumnEmulate36 = "";
        /// <summary>List of the number of characters per line - 58mm(34-column emulation)</summary>
        protected string m_strPropRecLineCharsList58mmColumnEmulate34 = "";
        /// <summary>List of the number of characters per line - 80mm(36-column emulation)</summary>
        protected string m_strPropRecLineCharsList80mmColumnEmulate36 = "";
        /// <summary>List of the number of characters per line - 80mm(34-column emulation)</summary>
        protected string m_strPropRecLineCharsList80mmColumnEmulate34 = "";
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public m55Service()
        {
        }

        #region Initial processing function

        /// <summary>
        /// Read initial setting values and set the value of the property
        /// </summary>
        protected override void SetPropertyFileValue()
        {
            try
            {
                // Call base class initialization function
                base.SetPropertyFileValue();

                // ------------------ Check for the output column ------------------
                // Paper size - 58mm
                m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate36 = GetPropertyValue("SetupPOSRecPaperSize58mm_ColumnEmulate36");
                m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate34 = GetPropertyValue("SetupPOSRecPaperSize58mm_ColumnEmulate34");
                m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate34 = GetPropertyValue("SetupPOSRecPaperSize80mm_ColumnEmulate34");

                // 80mm paper(36-column emulation) Printable width
                m_iPropPaparWidth80mmColumnEmulate36 = m_objEntry.GetIntValue("PaparWidth80mmColumnEmulate36");

                // 80mm paper(34-column paper) Printable width
                m_iPropPaparWidth80mmColumnEmulate34 = m_objEntry.GetIntValue("PaparWidth80mmColumnEmulate34");

                // 58mm paper(36-column emulation) Printable width
                m_iPropPaparWidth58mmColumnEmulate36 = m_objEntry.GetIntValue("PaparWidth58mmColumnEmulate36");

                // 58mm paper(34-column paper) Printable width
                m_iPropPaparWidth58mmColumnEmulate34 = m_objEntry.GetIntValue("PaparWidth58mmColumnEmulate34");

                // 58mm paper font A number of characters per column(36-column emulation)
                m_iPropRecLineCharsA58mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsA58mmColumnEmulate36");

                // 58mm paper font A number of characters per column(34-column emulation)
                m_iPropRecLineCharsA58mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsA58mmColumnEmulate34");

                // 58mm paper font B number of characters per column(36-column emulation)
                m_iPropRecLineCharsB58mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsB58mmColumnEmulate36");

                // 58mm paper font B number of characters per column(34-column emulation)
                m_iPropRecLineCharsB58mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsB58mmColumnEmulate34");

                // 58mm paper font C number of characters per column(36-column emulation)
                m_iPropRecLineCharsC58mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsC58mmColumnEmulate36");

                // 58mm paper font C number of characters per column(34-column emulation)
                m_iPropRecLineCharsC58mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsC58mmColumnEmulate34");


                // List of the number of characters per line - 58mm(36-column emulation)
                m_strPropRecLineCharsList58mmColumnEmulate36 = GetPropertyValue("RecLineCharsList58mmColumnEmulate36");
                // List of the number of characters per line - 58mm(34-column emulation)
                m_strPropRecLineCharsList58mmColumnEmulate34 = GetPropertyValue("RecLineCharsList58mmColumnEmulate34");

                // 58mm paper number of lines per page in the rotational printing(36-column emulation)
                m_iPropRecSidewaysMaxLines58mmColumnEmulate36 = m_objEntry.GetIntValue("RecSidewaysMaxLines58mmColumnEmulate36");

                // 58mm paper number of lines per page in the rotational printing(34-column emulation)
                m_iPropRecSidewaysMaxLines58mmColumnEmulate34 = m_objEntry.GetIntValue("RecSidewaysMaxLines58mmColumnEmulate34");

                // 80mm paper font A number of characters per column(36-column emulation)
                m_iPropRecLineCharsA80mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsA80mmColumnEmulate36");

                // 80mm paper font A number of characters per column(34-column emulation)
                m_iPropRecLineCharsA80mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsA80mmColumnEmulate34");

                // 80mm paper font B number of characters per column(36-column emulation)
                m_iPropRecLineCharsB80mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsB80mmColumnEmulate36");

                // 80mm paper font B number of characters per column(34-column emulation)
                m_iPropRecLineCharsB80mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsB80mmColumnEmulate34");

                // 80mm paper font C number of characters per column(36-column emulation)
                m_iPropRecLineCharsC80mmColumnEmulate36 = m_objEntry.GetIntValue("RecLineCharsC80mmColumnEmulate36");

                // 80mm paper font C number of characters per column(34-column emulation)
                m_iPropRecLineCharsC80mmColumnEmulate34 = m_objEntry.GetIntValue("RecLineCharsC80mmColumnEmulate34");

                // List of the number of characters per line - 80mm(36-column emulation)
                m_strPropRecLineCharsList80mmColumnEmulate36 = GetPropertyValue("RecLineCharsList80mmColumnEmulate36");
                // List of the number of characters per line - 80mm(34-column emulation)
                m_strPropRecLineCharsList80mmColumnEmulate34 = GetPropertyValue("RecLineCharsList80mmColumnEmulate34");

                // 80mm paper number of lines per page in the rotational printing(36-column emulation)
                m_iPropRecSidewaysMaxLines80mmColumnEmulate36 = m_objEntry.GetIntValue("RecSidewaysMaxLines80mmColumnEmulate36");
                // 80mm paper number of lines per page in the rotational printing(34-column emulation)
                m_iPropRecSidewaysMaxLines80mmColumnEmulate34 = m_objEntry.GetIntValue("RecSidewaysMaxLines80mmColumnEmulate34");

                // ANK font A Width(in dot)
                m_iPropCharacterWidthANKFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthANKFontAColumnEmulate36");
                // ANK font A Height(in dot)
                m_iPropCharacterHeightANKFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightANKFontAColumnEmulate36");
                // ANK font A baseline(in dot)
                m_iPropBaseLineDotsANKFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsANKFontAColumnEmulate36");

                // ANK font B Width(in dot)
                m_iPropCharacterWidthANKFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthANKFontBColumnEmulate36");
                // ANK font B Height(in dot)
                m_iPropCharacterHeightANKFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightANKFontBColumnEmulate36");
                // ANK font B baseline(in dot)
                m_iPropBaseLineDotsANKFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsANKFontBColumnEmulate36");

                // ANK font C Width(in dot)
                m_iPropCharacterWidthANKFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthANKFontCColumnEmulate36");
                // ANK font C Height(in dot)
                m_iPropCharacterHeightANKFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightANKFontCColumnEmulate36");
                // ANK font C baseline(in dot)
                m_iPropBaseLineDotsANKFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsANKFontCColumnEmulate36");

                // Japanese character Width of font A(in dot)
                m_iPropCharacterWidthJPFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthJPFontAColumnEmulate36");
                // Japanese character Height of font A(in dot)
                m_iPropCharacterHeightJPFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightJPFontAColumnEmulate36");
                // Japanese character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsJPFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsJPFontAColumnEmulate36");

                // Japanese character Width of font B(in dot)
                m_iPropCharacterWidthJPFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthJPFontBColumnEmulate36");
                // Japanese character Height of font B(in dot)
                m_iPropCharacterHeightJPFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightJPFontBColumnEmulate36");
                // Japanese character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsJPFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsJPFontBColumnEmulate36");

                // Japanese character Width of font C(in dot)
                m_iPropCharacterWidthJPFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthJPFontCColumnEmulate36");
                // Japanese character Height of font C(in dot)
                m_iPropCharacterHeightJPFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightJPFontCColumnEmulate36");
                // Japanese character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsJPFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsJPFontCColumnEmulate36");

                // Traditional Chinese character Width of font A(in dot)
                m_iPropCharacterWidthTCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthTCFontAColumnEmulate36");

                // Traditional Chinese character Height of font A(in dot)
                m_iPropCharacterHeightTCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightTCFontAColumnEmulate36");

                // Traditional Chinese character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsTCFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsTCFontAColumnEmulate36");

                // Traditional Chinese character Width of font B(in dot)
                m_iPropCharacterWidthTCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthTCFontBColumnEmulate36");

                // Traditional Chinese character Height of font B(in dot)
                m_iPropCharacterHeightTCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightTCFontBColumnEmulate36");

                // Traditional Chinese character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsTCFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsTCFontBColumnEmulate36");

                // Traditional Chinese character Width of font C(in dot)
                m_iPropCharacterWidthTCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthTCFontCColumnEmulate36");

                // Traditional Chinese character Height of font C(in dot)
                m_iPropCharacterHeightTCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightTCFontCColumnEmulate36");

                // Traditional Chinese character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsTCFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsTCFontCColumnEmulate36");

                // Simplified Chinese character Width of font A(in dot)
                m_iPropCharacterWidthSCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthSCFontAColumnEmulate36");

                // Simplified Chinese character Height of font A(in dot)
                m_iPropCharacterHeightSCFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightSCFontAColumnEmulate36");

                // Simplified Chinese character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsSCFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsSCFontAColumnEmulate36");

                // Simplified Chinese character Width of font B(in dot)
                m_iPropCharacterWidthSCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthSCFontBColumnEmulate36");

                // Simplified Chinese character Height of font B(in dot)
                m_iPropCharacterHeightSCFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightSCFontBColumnEmulate36");

                // Simplified Chinese character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsSCFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsSCFontBColumnEmulate36");

                // Simplified Chinese character Width of font C(in dot)
                m_iPropCharacterWidthSCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthSCFontCColumnEmulate36");

                // Simplified Chinese character Height of font C(in dot)
                m_iPropCharacterHeightSCFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightSCFontCColumnEmulate36");

                // Simplified Chinese character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsSCFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsSCFontCColumnEmulate36");

                // Korean character Width of font A(in dot)
                m_iPropCharacterWidthKOFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthKOFontAColumnEmulate36");

                // Korean character Height of font A(in dot)
                m_iPropCharacterHeightKOFontAColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightKOFontAColumnEmulate36");

                // Korean character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsKOFontAColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsKOFontAColumnEmulate36");

                // Korean character Width of font B(in dot)
                m_iPropCharacterWidthKOFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthKOFontBColumnEmulate36");

                // Korean character Height of font B(in dot)
                m_iPropCharacterHeightKOFontBColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightKOFontBColumnEmulate36");

                // Korean character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsKOFontBColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsKOFontBColumnEmulate36");

                // Korean character Width of font C(in dot)
                m_iPropCharacterWidthKOFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterWidthKOFontCColumnEmulate36");

                // Korean character Height of font C(in dot)
                m_iPropCharacterHeightKOFontCColumnEmulate36 = m_objEntry.GetIntValue("CharacterHeightKOFontCColumnEmulate36");

                // Korean character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsKOFontCColumnEmulate36 = m_objEntry.GetIntValue("BaseLineDotsKOFontCColumnEmulate36");

                // ANK font A Width(in dot)
                m_iPropCharacterWidthANKFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthANKFontAColumnEmulate34");
                // ANK font A Height(in dot)
                m_iPropCharacterHeightANKFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightANKFontAColumnEmulate34");
                // ANK font A baseline(in dot)
                m_iPropBaseLineDotsANKFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsANKFontAColumnEmulate34");

                // ANK font B Width(in dot)
                m_iPropCharacterWidthANKFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthANKFontBColumnEmulate34");
                // ANK font B Height(in dot)
                m_iPropCharacterHeightANKFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightANKFontBColumnEmulate34");
                // ANK font B baseline(in dot)
                m_iPropBaseLineDotsANKFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsANKFontBColumnEmulate34");

                // ANK font C Width(in dot)
                m_iPropCharacterWidthANKFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthANKFontCColumnEmulate34");
                // ANK font C Height(in dot)
                m_iPropCharacterHeightANKFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightANKFontCColumnEmulate34");
                // ANK font C baseline(in dot)
                m_iPropBaseLineDotsANKFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsANKFontCColumnEmulate34");

                // Japanese character Width of font A(in dot)
                m_iPropCharacterWidthJPFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthJPFontAColumnEmulate34");
                // Japanese character Height of font A(in dot)
                m_iPropCharacterHeightJPFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightJPFontAColumnEmulate34");
                // Japanese character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsJPFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsJPFontAColumnEmulate34");

                // Japanese character Width of font B(in dot)
                m_iPropCharacterWidthJPFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthJPFontBColumnEmulate34");
                // Japanese character Height of font B(in dot)
                m_iPropCharacterHeightJPFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightJPFontBColumnEmulate34");
                // Japanese character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsJPFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsJPFontBColumnEmulate34");

                // Japanese character Width of font C(in dot)
                m_iPropCharacterWidthJPFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthJPFontCColumnEmulate34");
                // Japanese character Height of font C(in dot)
                m_iPropCharacterHeightJPFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightJPFontCColumnEmulate34");
                // Japanese character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsJPFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsJPFontCColumnEmulate34");

                // Traditional Chinese character Width of font A(in dot)
                m_iPropCharacterWidthTCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthTCFontAColumnEmulate34");

                // Traditional Chinese character Height of font A(in dot)
                m_iPropCharacterHeightTCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightTCFontAColumnEmulate34");

                // Traditional Chinese character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsTCFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsTCFontAColumnEmulate34");

                // Traditional Chinese character Width of font B(in dot)
                m_iPropCharacterWidthTCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthTCFontBColumnEmulate34");

                // Traditional Chinese character Height of font B(in dot)
                m_iPropCharacterHeightTCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightTCFontBColumnEmulate34");

                // Traditional Chinese character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsTCFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsTCFontBColumnEmulate34");

                // Traditional Chinese character Width of font C(in dot)
                m_iPropCharacterWidthTCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthTCFontCColumnEmulate34");

                // Traditional Chinese character Height of font C(in dot)
                m_iPropCharacterHeightTCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightTCFontCColumnEmulate34");

                // Traditional Chinese character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsTCFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsTCFontCColumnEmulate34");

                // Simplified Chinese character Width of font A(in dot)
                m_iPropCharacterWidthSCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthSCFontAColumnEmulate34");

                // Simplified Chinese character Height of font A(in dot)
                m_iPropCharacterHeightSCFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightSCFontAColumnEmulate34");

                // Simplified Chinese character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsSCFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsSCFontAColumnEmulate34");

                // Simplified Chinese character Width of font B(in dot)
                m_iPropCharacterWidthSCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthSCFontBColumnEmulate34");

                // Simplified Chinese character Height of font B(in dot)
                m_iPropCharacterHeightSCFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightSCFontBColumnEmulate34");

                // Simplified Chinese character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsSCFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsSCFontBColumnEmulate34");

                // Simplified Chinese character Width of font C(in dot)
                m_iPropCharacterWidthSCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthSCFontCColumnEmulate34");

                // Simplified Chinese character Height of font C(in dot)
                m_iPropCharacterHeightSCFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightSCFontCColumnEmulate34");

                // Simplified Chinese character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsSCFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsSCFontCColumnEmulate34");

                // Korean character Width of font A(in dot)
                m_iPropCharacterWidthKOFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthKOFontAColumnEmulate34");

                // Korean character Height of font A(in dot)
                m_iPropCharacterHeightKOFontAColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightKOFontAColumnEmulate34");

                // Korean character Top position from the baseline of font A(in dot)
                m_iPropBaseLineDotsKOFontAColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsKOFontAColumnEmulate34");

                // Korean character Width of font B(in dot)
                m_iPropCharacterWidthKOFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthKOFontBColumnEmulate34");

                // Korean character Height of font B(in dot)
                m_iPropCharacterHeightKOFontBColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightKOFontBColumnEmulate34");

                // Korean character Top position from the baseline of font B(in dot)
                m_iPropBaseLineDotsKOFontBColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsKOFontBColumnEmulate34");

                // Korean character Width of font C(in dot)
                m_iPropCharacterWidthKOFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterWidthKOFontCColumnEmulate34");

                // Korean character Height of font C(in dot)
                m_iPropCharacterHeightKOFontCColumnEmulate34 = m_objEntry.GetIntValue("CharacterHeightKOFontCColumnEmulate34");

                // Korean character Top position from the baseline of font C(in dot)
                m_iPropBaseLineDotsKOFontCColumnEmulate34 = m_objEntry.GetIntValue("BaseLineDotsKOFontCColumnEmulate34");
            }
            catch (Exception e)
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
        }

        #endregion

        #region Process at Open Opening

        /// <summary>
        /// Initialize the setting of the device
        /// </summary>
        protected override void InitializeServiceSetting()
        {
            // Call base class initialization function
            base.InitializeServiceSetting();

            try
            {
                string strPaperName = m_objEntry.GetStringValue("RecPaperSize");
                if (strPaperName.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate36))
                {
                    m_bColumnEmulation36 = true;
                }
                else if (strPaperName.Equals(m_strPropSetupPOSRecPaperSize58mm_ColumnEmulate34))
                {
                    m_bColumnEmulation34 = true;
                }
                else if (strPaperName.Equals(m_strPropSetupPOSRecPaperSize80mm_ColumnEmulate34))
                {
                    m_bColumnEmulation34 = true;
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region DeviceSetting Update

        /// <summary>
        /// Update the device setting values to be used based on the acquired printer setting values
        /// and the paper information that have been set by SetPaperInfo command If unset
        /// by the application, refer to the value of the device XML file.
        /// If no value has been set to the device XML file, Perform DF / CV of items in the current setting
        /// </summary>
        protected override void UpdateProperties()
        {
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34)
            {
                base.UpdateProperties();
                return;
            }
            // If you are using a flexible font, update the contents of the properties using it
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                UpdatePropertiesByExtentionFont();
                return;
            }
            PrinterCommonProperties objProperty = m_objProperties;
            //Proceed with station number 0(receipt station) , because the initial value of the property value
            int iStation = 0;
            
            int iTwoByteType = 0;
            // Receive if the device is set
            if (!m_bPropSupportUTF8)
            {
                iTwoByteType = ((int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING));
                if (iTwoByteType == -1 || iTwoByteType == int.MinValue)
                {
                    iTwoByteType = 2;
                }
            }
            else
            {
                iTwoByteType = 0x0040;
            }
            // Support the character set of the current settings
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(0) || m_objExFontHelper.IsExtendCodepageAvailable())
            {
                SetCharacterSetPropertiesByExtentionFont(iTwoByteType);
            }
            else
            {
                SetCharacterSetProperties(iTwoByteType);
            }
            // Value of paper page is the maximum height of the printable area
            int iPaperWidthSize = ((int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.RECEIPT_COLUMN));
            int iProPaperWidthSize = m_iPropPageModeMaxHeight;
            // Set the maximum height of page
            m_objCapStruct.SetMaxPageHeight(iProPaperWidthSize, iStation);

            int iWidth = (iPaperWidthSize & 0xffff) / 100;
            // 80mm paper Standard printable width
            int iPaperWidth = m_iPropPaparWidth80mm;
            // Value of the device is valid?
            if (iPaperWidthSize == -1 || iPaperWidthSize == int.MinValue)
            {
                // Not enabled , the default setting width of the device XML file
                iWidth = m_iXmlRecPaperSize;
            }
            if (iWidth == 0)
            {
                // When no setting, the default setting width of the device XML file
                iWidth = m_iXmlRecPaperSize;
            }
            //When using column emulation
            if (m_bColumnEmulation36)
            {
                // whether the value of the device XML file and paper width and does not match
                switch (iWidth)
                {
                    case 58:
                        {
                            iPaperWidth = m_iPropPaparWidth58mmColumnEmulate36;
                            // Has changed paper width?
                            if (m_iXmlRecPaperSize != iWidth)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(1);
                            }
                            if (m_aobjStationSetting[iStation].GetFontIndex() == 0)
                            {
                                // Yes, if the font A
                                objProperty.SetStnLineChars(m_iPropRecLineCharsA58mmColumnEmulate36, iStation);
                            }
                            else if (m_aobjStationSetting[iStation].GetFontIndex() == 2)
                            {
                                // Yes, if the font C
                                objProperty.SetStnLineChars(m_iPropRecLineCharsC58mmColumnEmulate36, iStation);
                            }
                            else
                            {
                                // Font B
                                objProperty.SetStnLineChars(m_iPropRecLineCharsB58mmColumnEmulate36, iStation);
                            }
                            objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mmColumnEmulate36.Split(','), new Converter<string, int>(int.Parse)), iStation); 
                            // Number of lines per page setting in the rotation printing
                            objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mmColumnEmulate36, iStation);
                        } break;
                    default:
                        {

                            iPaperWidth = m_iPropPaparWidth80mmColumnEmulate36;
                            // Has changed paper width?
                            if (m_iXmlRecPaperSize != iWidth)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(0);
                            }
                            if (m_aobjStationSetting[iStation].GetFontIndex() == 1)
                            {
                                // Font B
                                objProperty.SetStnLineChars(m_iPropRecLineCharsB80mmColumnEmulate36, iStation);
                            }
                            else if (m_aobjStationSetting[iStation].GetFontIndex() == 2)
                            {
                                // Yes, if the font C
                                objProperty.SetStnLineChars(m_iPropRecLineCharsC80mmColumnEmulate36, iStation);
                            }
                            else
                            {
                                // Yes, if the font A
                                objProperty.SetStnLineChars(m_iPropRecLineCharsA80mmColumnEmulate36, iStation);
                            }
                            objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mmColumnEmulate36.Split(','), new Converter<string, int>(int.Parse)), iStation); 
                            // Number of lines per page setting in the rotation printing
                            objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mmColumnEmulate36, iStation);
                        } break;
                }
            }
            else if (m_bColumnEmulation34)
            {
                // whether the value of the device XML file and paper width and does not match
                switch (iWidth)
                {
                    case 58:
                        {
                            iPaperWidth = m_iPropPaparWidth58mmColumnEmulate34;
                            // Has changed paper width?
                            if (m_iXmlRecPaperSize != iWidth)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(1);
                            }
                            if (m_aobjStationSetting[iStation].GetFontIndex() == 0)
                            {
                                // Yes, if the font A
                                objProperty.SetStnLineChars(m_iPropRecLineCharsA58mmColumnEmulate34, iStation);
                            }
                            else
                            {
                                // Font B
                                objProperty.SetStnLineChars(m_iPropRecLineCharsB58mmColumnEmulate34, iStation);
                            }
                            objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mmColumnEmulate34.Split(','), new Converter<string, int>(int.Parse)), iStation); 
                            // Number of lines per page setting in the rotation printing
                            objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mmColumnEmulate34, iStation);
                        } break;
                    case 80:
                    default:
                        {
                            iPaperWidth = m_iPropPaparWidth80mmColumnEmulate34;
                            // Has changed paper width?
                            if (m_iXmlRecPaperSize != iWidth)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(0);
                            }
                            if (m_aobjStationSetting[iStation].GetFontIndex() == 1)
                            {
                                // Font B
                                objProperty.SetStnLineChars(m_iPropRecLineCharsB80mmColumnEmulate34, iStation);
                            }
                            else
                            {
                                // Yes, if the font A
                                objProperty.SetStnLineChars(m_iPropRecLineCharsA80mmColumnEmulate34, iStation);
                            }
                            objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mmColumnEmulate34.Split(','), new Converter<string, int>(int.Parse)), iStation); 
                            // Number of lines per page setting in the rotation printing
                            objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mmColumnEmulate34, iStation);
                        } break;
                }
            }
            // Character per line setting
            // Print- Area width setting
            objProperty.SetStnLineWidth(iPaperWidth, iStation);
            // Page mode definition area
            objProperty.SetPageModeArea(new Size(iPaperWidth, iProPaperWidthSize), iStation);
            // Number of lines of margin can printing while rotational printing when cutting process is executed
            UpdateSidewaysMaxLines(iStation);
            // No. of Characters on one line in the rotation printing
            UpdateSidewaysMaxChars(iStation);
            // Prepare the common setting object.
            long lUsed = 1280L;
            m_objPrinterSetting.SetIndependentProperties(lUsed);
            m_objPrinterSetting.SetBuffer(false);
            m_objPrinterSetting.SetFontTypeface(0);
            m_objPrinterSetting.SetFontTypefaceName("");
            m_objPrinterSetting.SetIncludeEscSequence(0);
            m_objPrinterSetting.SetStation(iStation);
            m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
            m_objDeviceSetting.UpdateProperties(null);
            // Update LineChars in Paper Width Setting
            try
            {
                SetLineChars(iStation, objProperty.GetStnLineChars(iStation));
            }
            catch (Exception)
            {
            }
            // RT Extra Rotation Printing
            UpdateRecLinesToPaperCut();
        }
        #endregion

        #region HardWare Company Header Settings
        /// <summary>
        /// Setting information that does not depend on the device settings(same as receipte and journal support model software header section)
        /// This depends on the model or the paper size
        /// </summary>
        protected override void InitializeRecUsingCommand()
        {
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34)
            {
                base.InitializeRecUsingCommand();
                return;
            }
            int iStation = 0;
            // Set the default value
            m_objCapStruct.SetDefaultCharHeight(m_iPropCharacterHeightANKFontB, iStation);
            m_objCapStruct.SetDefaultCharWidth(m_iPropCharacterWidthANKFontB, iStation);
            // Set the feeding direction at formatting
            m_objCapStruct.SetCapAlignment(m_bPropCapAlignment, iStation);
            m_objCapStruct.SetBaseLineDots(m_iPropBaseLineDotsANKFontB, iStation);
            m_objCapStruct.SetCapLeftMargin(m_bPropCapLeftMargin, iStation);
            m_objCapStruct.SetCapReverseVideo(m_bPropCapReverseVideo, iStation);
            m_objCapStruct.SetCapShading(m_bPropCapShading, iStation);
            m_objCapStruct.SetCutterType(m_iPropSupportSupportCutterFunction, iStation);
            m_objCapStruct.SetDistanceHeadToCutter(m_iPropDistanceHeadToCutter, iStation);
            m_objCapStruct.SetDistanceStampToCutter(0, iStation);
            m_objCapStruct.SetFixedKanjiFont(0, iStation);
            m_objCapStruct.SetHeadType(3, iStation);
            m_objCapStruct.SetKanjiFontNumber(1, iStation);
            m_objCapStruct.SetLineSpacingMax(255, iStation);
            m_objCapStruct.SetLineSpacingMin(1, iStation);
            m_objCapStruct.SetMaxTimesFontHeight(8, iStation);
            m_objCapStruct.SetMaxTimesFontWidth(8, iStation);
            m_objCapStruct.SetPrintDpiX(m_iPropPrintDpiX, iStation);
            m_objCapStruct.SetPrintDpiY(m_iPropPrintDpiY, iStation);
            m_objCapStruct.SetReverseFeedMax(0, iStation);
            m_objCapStruct.SetStationPresent(true, iStation);
            m_objCapStruct.SetUnderLineThicknessMax(2, iStation);
            m_objCapStruct.SetARPInstall(1, iStation);
            m_objCapStruct.SetStrikeThrough(true, iStation);

            // Page mode maximum height setting
            int iProPaperWidthSize = m_iPropPageModeMaxHeight;
            // Set the maximum height of page
            m_objCapStruct.SetMaxPageHeight(iProPaperWidthSize, iStation);

            int iFuncIndKanjiMode;
            // When using Japanese.
            if (!m_bPropSupportUTF8)
            {
                if (m_bColumnEmulation36)
                {
                    // Set the character information
                    CharacterInformationStruct objAnkInfo = new CharacterInformationStruct(); // ANK Font A 
                    objAnkInfo.SetFontType(0);
                    objAnkInfo.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);//set the std width for ANK Font A in dot
                    objAnkInfo.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);// set the std height for ANK Font A in dot
                    objAnkInfo.SetUnit(0);
                    CharacterInformationStruct objAnkInfo_B = (CharacterInformationStruct)objAnkInfo.Clone();//ANK Font B
                    objAnkInfo_B.SetFontType(1);
                    objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);//set the std width for ANK Font B in dot
                    objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);// set the std height for ANK Font B in dot
                    objAnkInfo_B.SetUnit(0);
                    CharacterInformationStruct objAnkInfo_C = (CharacterInformationStruct)objAnkInfo.Clone();//ANK Font C
                    objAnkInfo_C.SetFontType(2);
                    objAnkInfo_C.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);//set the std width for ANK Font C in dot
                    objAnkInfo_C.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);// set the std height for ANK Font C in dot
                    objAnkInfo_C.SetUnit(0);
                    // Set the kanji information.
                    if (m_iXmlTwoByteCharacter != 0) // When 2-byte character is not supported, will not write the setting of 2-byte character.
                    {
                        if (m_iXmlTwoByteCharacter == 1)
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iStation);
                            objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (m_iXmlTwoByteCharacter == 3)
                        {
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthTCFontBColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightTCFontBColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthTCFontCColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightTCFontCColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (m_iXmlTwoByteCharacter == 4)
                        {
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthSCFontBColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightSCFontBColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthSCFontCColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightSCFontCColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                        }
                    }
                    m_objCapStruct.SetFontInfo(objAnkInfo, 0, iStation);
                    m_objCapStruct.SetFontInfo(objAnkInfo_B, 1, iStation);
                    m_objCapStruct.SetFontInfo(objAnkInfo_C, 2, iStation);
                }
                else if (m_bColumnEmulation34)
                {
                    // Set the character information
                    CharacterInformationStruct objAnkInfo = new CharacterInformationStruct(); // ANK Font A 
                    objAnkInfo.SetFontType(0);
                    objAnkInfo.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);//set the std width for ANK Font A in dot
                    objAnkInfo.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);// set the std height for ANK Font A in dot
                    objAnkInfo.SetUnit(0);
                    CharacterInformationStruct objAnkInfo_B = (CharacterInformationStruct)objAnkInfo.Clone();//ANK Font B
                    objAnkInfo_B.SetFontType(1);
                    objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);//set the std width for ANK Font B in dot
                    objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);// set the std height for ANK Font B in dot
                    objAnkInfo_B.SetUnit(0);

                    // Set the kanji information.
                    if (m_iXmlTwoByteCharacter != 0) // When 2-byte character is not supported, will not write the setting of 2-byte character.
                    {
                        if (m_iXmlTwoByteCharacter == 1)
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iStation);
                            objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (m_iXmlTwoByteCharacter == 3)
                        {
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthTCFontBColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightTCFontBColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (m_iXmlTwoByteCharacter == 4)
                        {
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthSCFontBColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightSCFontBColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        }
                    }
                    m_objCapStruct.SetFontInfo(objAnkInfo, 0, iStation);
                    m_objCapStruct.SetFontInfo(objAnkInfo_B, 1, iStation);
                }
            }
            // When using Chinese.
            else
            {
                if (m_bColumnEmulation36)
                {
                    // Set the character information
                    CharacterInformationStruct objAnkInfo = new CharacterInformationStruct(); // ANK Font A 
                    objAnkInfo.SetFontType(0);
                    objAnkInfo.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);//set the std width for ANK Font A in dot
                    objAnkInfo.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);// set the std height for ANK Font A in dot
                    objAnkInfo.SetUnit(0);
                    objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                    objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                    objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                    CharacterInformationStruct objAnkInfo_B = (CharacterInformationStruct)objAnkInfo.Clone();//ANK Font B
                    objAnkInfo_B.SetFontType(1);
                    objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);//set the std width for ANK Font B in dot
                    objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);// set the std height for ANK Font B in dot
                    objAnkInfo_B.SetUnit(0);
                    objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                    objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                    objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                    CharacterInformationStruct objAnkInfo_C = (CharacterInformationStruct)objAnkInfo.Clone();//ANK Font C
                    objAnkInfo_C.SetFontType(2);
                    objAnkInfo_C.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);//set the std width for ANK Font C in dot
                    objAnkInfo_C.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);// set the std height for ANK Font C in dot
                    objAnkInfo_C.SetUnit(0);

                    //set the kanji information
                    if (m_iXmlDefaultCodePage == 932)//for default codepage 932 (japanese - junetsu kansei)
                    {
                        m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                        objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                        objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);//set the std width for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);// set the std height for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate36);//set the std width for Kanji Font C in dot
                        objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate36);// set the std height for Kanji Font C in dot
                        objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots

                    }
                    else if (m_iXmlDefaultCodePage == 949)//for default codepage 949 (Hangul - Korean)
                    {
                        m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthKOFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                        objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightKOFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                        objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate36);//set the std width for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate36);// set the std height for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate36);//FuncIndSetPrintableWidth Font Column emulation not provided  
                        objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate36);//FuncIndSetPrintableWidth Font Column emulation not provided  
                        objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                    }
                    else//(simplified chinese)
                    {
                        m_objCapStruct.SetKanjiFontNumber(1, iStation);
                        objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                        objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                        objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font C in dot
                        objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font C in dot
                        objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                    }
                    m_objCapStruct.SetFontInfo(objAnkInfo, 0, iStation);
                    m_objCapStruct.SetFontInfo(objAnkInfo_B, 1, iStation);
                    m_objCapStruct.SetFontInfo(objAnkInfo_C, 2, iStation);
                }
                else if (m_bColumnEmulation34)
                {
                    // Set the character information
                    CharacterInformationStruct objAnkInfo = new CharacterInformationStruct(); // ANK Font A 
                    objAnkInfo.SetFontType(0);
                    objAnkInfo.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);//set the std width for ANK Font A in dot
                    objAnkInfo.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);// set the std height for ANK Font A in dot
                    objAnkInfo.SetUnit(0);
                    objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                    objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                    objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                    CharacterInformationStruct objAnkInfo_B = (CharacterInformationStruct)objAnkInfo.Clone();//ANK Font B
                    objAnkInfo_B.SetFontType(1);
                    objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);//set the std width for ANK Font B in dot
                    objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);// set the std height for ANK Font B in dot
                    objAnkInfo_B.SetUnit(0);
                    objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                    objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                    objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots

                    //set the kanji information
                    if (m_iXmlDefaultCodePage == 932)//for default codepage 932 (japanese - junetsu kansei)
                    {
                        m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                        objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                        objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);//set the std width for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);// set the std height for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots

                    }
                    else if (m_iXmlDefaultCodePage == 949)//for default codepage 949 (Hangul - Korean)
                    {
                        m_objCapStruct.SetKanjiFontNumber(2, iStation);
                        objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthKOFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                        objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightKOFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                        objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthKOFontBColumnEmulate34);//set the std width for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightKOFontBColumnEmulate34);// set the std height for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots

                    }
                    else//(simplified chinese)
                    {
                        m_objCapStruct.SetKanjiFontNumber(1, iStation);
                        objAnkInfo.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                        objAnkInfo.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                        objAnkInfo.SetKanjiUnit(0); //set the unit type to dots
                        objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);//set the std width for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);// set the std height for Kanji Font B in dot
                        objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                    }
                    m_objCapStruct.SetFontInfo(objAnkInfo, 0, iStation);
                    m_objCapStruct.SetFontInfo(objAnkInfo_B, 1, iStation);
                }
            }

            // When there is a device using the extension font, update the device capabilities
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStation))
            {
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }
            // Set the command class to use
            m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);
            try
            {
                // Set the command spring
                m_aobjCommandSetter[iStation].SetCommandAlignment("\u001Ba");//commad for align command
                m_aobjCommandSetter[iStation].SetCommandBold("\u001BE");//command for bold setting
                m_aobjCommandSetter[iStation].SetCommandClearData("");
                m_aobjCommandSetter[iStation].SetCommandClearError("");
                m_aobjCommandSetter[iStation].SetCommandCodepage("\u001Bt");//command code page 
                if (m_bXmlTwoColor)
                {
                    m_aobjCommandSetter[iStation].SetCommandColor("\u001D(N\u0002\00");
                }
                else
                {
                    m_aobjCommandSetter[iStation].SetCommandColor("");
                }
                m_aobjCommandSetter[iStation].SetCommandCutter("\u001D(V\u0002\00");//command set cutter
                m_aobjCommandSetter[iStation].SetCommandCutterFuncB("\u001D(V\u0003\01");
                m_aobjCommandSetter[iStation].SetReservedCutCommand("\u001D(V\u0003\03");
                m_aobjCommandSetter[iStation].SetCommandFont("\u001BM");
                m_aobjCommandSetter[iStation].SetCommandFontSize("\u001D!");
                m_aobjCommandSetter[iStation].SetCommandFontType("\u001BM");
                m_aobjCommandSetter[iStation].SetCommandGetMaintenance("\u001Dg2");
                m_aobjCommandSetter[iStation].SetCommandGetStatusRealTime("\u0010\u0004");
                m_aobjCommandSetter[iStation].SetCommandInternationalChar("\u001BR");
                m_aobjCommandSetter[iStation].SetCommandKanjiUnderline("\u001C-");
                m_aobjCommandSetter[iStation].SetCommandLeftMargin("\u001DL");
                m_aobjCommandSetter[iStation].SetCommandLineHead("\u001Bd\u0001");
                m_aobjCommandSetter[iStation].SetCommandPageBegin("\u001BL\u001BW");
                m_aobjCommandSetter[iStation].SetCommandPageCancel("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPagePrint("\u000C");
                m_aobjCommandSetter[iStation].SetCommandPanelSwitch("\u001Bc5");
                //Position
                m_aobjCommandSetter[iStation].SetCommandPosition(0, "\u001B$");
                m_aobjCommandSetter[iStation].SetCommandPosition(1, "\u001D$");
                m_aobjCommandSetter[iStation].SetCommandPrintFlashBitmap("\u001Cp");
                m_aobjCommandSetter[iStation].SetCommandPrintFlashBitmap2("\u001D(L\u0006");
                m_aobjCommandSetter[iStation].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iStation].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iStation].SetCommandResetMaintenance("\u001Dg0");
                m_aobjCommandSetter[iStation].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iStation].SetCommandSelectPrinter("\u001B=\u0001");
                m_aobjCommandSetter[iStation].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iStation].SetCommandUnderline("\u001B-");
                m_aobjCommandSetter[iStation].SetCommandUnitFeed("\u001BJ");
                m_aobjCommandSetter[iStation].SetCommandUpsideDown("\u001B{");
                m_aobjCommandSetter[iStation].SetCommandPageModeBegin(0, "\u001BL");
                m_aobjCommandSetter[iStation].SetCommandPageModeClear("\u0018");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintDirection("\u001BT");
                m_aobjCommandSetter[iStation].SetCommandPageModePrintArea("\u001BW");
                if (m_iXmlTwoByteCharacter == 1 || m_bPropSupportUTF8)
                {
                    m_aobjCommandSetter[iStation].SetCommandKanjiFont("\u001C(A\u0002\00");
                }
                m_aobjCommandSetter[iStation].SetSoundMelodyCommand("\u001B(A\u0003\0a");
            }
            catch (IllegalParameterException e)
            {
                throw new PosControlException(e.Message, (ErrorCode)(-1), e);
            }
            // Line initialization command
            iFuncIndKanjiMode = 1;
            // Configure the organization to supported.
            if (!m_bPropSupportUTF8)
            {
                switch (m_iXmlTwoByteCharacter)
                {
                    case 1:
                        iFuncIndKanjiMode = 2;
                        break;
                    case 2:
                        iFuncIndKanjiMode = 8;
                        break;
                    case 3:
                        iFuncIndKanjiMode = 4;
                        break;
                    case 4:
                        iFuncIndKanjiMode = 16;
                        break;
                    default:
                        iFuncIndKanjiMode = 1;
                        break;
                }
            }
            else
            {
                iFuncIndKanjiMode = 64;
            }
            // Character set setting update
            SetCharacterSetPropertiesByExtentionFont(iFuncIndKanjiMode);

            // Melody Quantity Constant Definition
            m_iMelodyParameter = new int[7][];
            m_iMelodyParameter[0] = new int[] { 1, 1, 1200 };    // The first
            m_iMelodyParameter[1] = new int[] { 2, 2, 1200 };    // The second
            m_iMelodyParameter[2] = new int[] { 3, 3, 1500 };    // The third
            m_iMelodyParameter[3] = new int[] { 4, 4, 800 };     // The fourth
            m_iMelodyParameter[4] = new int[] { 5, 5, 1200 };    // The fifth
            m_iMelodyParameter[5] = new int[] { 100, 6, 600 };    // Status Warning
            m_iMelodyParameter[6] = new int[] { 101, 7, 600 };    // Status Warning
        }
        #endregion

        #region Extended Functions
        /// <summary>
        /// Set the font of the receipt station
        /// </summary>
        protected override void SetRecCharcterFontInfo()
        {
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34)
            {
                base.SetRecCharcterFontInfo();
                return;
            }
            // Use flexible font If there is a device, set information of the font.
            if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(0))
            {
                SetRecCharcterFontInfoByExtentionFont();
                return;
            }
            // Work of the default behavior
            base.SetRecCharcterFontInfo();
            // Font information settings of the receipt station
            PrinterCommonProperties objProperty = m_objProperties;
            int iStation = 0;

            int iChar2Byte = 1;
            // Work of standard
            if (!m_bPropSupportUTF8)
            {
                if (m_objPrinterInit != null)
                {
                    iChar2Byte = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
                }
                else
                {
                    switch (m_iXmlTwoByteCharacter)
                    {
                        case 1:
                            iChar2Byte = 2;
                            break;
                        case 2:
                            iChar2Byte = 8;
                            break;
                        case 3:
                            iChar2Byte = 4;
                            break;
                        case 4:
                            iChar2Byte = 16;
                            break;
                        default:
                            iChar2Byte = 1;
                            break;
                    }
                }
            }
            else
            {
                iChar2Byte = 0x0040;
            }

            if (m_bColumnEmulation36)
            {
                if (iChar2Byte == 2 || ((iChar2Byte == 64) && (objProperty.GetCharacterSet() == 932)))
                {
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontAColumnEmulate36);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontBColumnEmulate36);
                            break;
                        case 2:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontCColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontCColumnEmulate36);
                            break;
                    }
                }
                else if (iChar2Byte == 64 && objProperty.GetCharacterSet() == 949)
                {
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontAColumnEmulate36);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontBColumnEmulate36);
                            break;
                        case 2:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontCColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontCColumnEmulate36);
                            break;
                    }
                }
                else if (iChar2Byte == 4 || iChar2Byte == 16
                        || (iChar2Byte == 64 && objProperty.GetCharacterSet() == 936)
                        || (iChar2Byte == 64 && objProperty.GetCharacterSet() == 950))
                {
                    // Font setting of all of the Chinese
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontAColumnEmulate36);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontBColumnEmulate36);
                            break;
                        case 2:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontCColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontCColumnEmulate36);
                            break;
                    }
                }

                else
                {
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate36);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate36);
                            break;
                        case 2:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontCColumnEmulate36, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontCColumnEmulate36);
                            break;
                    }
                }
            }
            else if (m_bColumnEmulation34)
            {
                if (iChar2Byte == 2 
                    || ((iChar2Byte == 64) && (objProperty.GetCharacterSet() == 932)))
                {
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontAColumnEmulate34);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontBColumnEmulate34);
                            break;

                    }
                }
                else if (iChar2Byte == 64 && objProperty.GetCharacterSet() == 949)
                {
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontAColumnEmulate34);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightKOFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthKOFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsKOFontBColumnEmulate34);
                            break;

                    }
                }
                else if (iChar2Byte == 4 || iChar2Byte == 16
                        || (iChar2Byte == 64 && objProperty.GetCharacterSet() == 936)
                        || (iChar2Byte == 64 && objProperty.GetCharacterSet() == 950))
                {
                    // Font setting of all of the Chinese
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontAColumnEmulate34);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightSCFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthSCFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsSCFontBColumnEmulate34);
                            break;
                    }
                }
                else
                {
                    switch (m_aobjStationSetting[iStation].GetFontIndex())
                    {
                        case 0:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontAColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontAColumnEmulate34);
                            break;
                        case 1:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontBColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate34);
                            break;
                        case 2:
                            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontCColumnEmulate34, iStation);
                            m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontCColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontCColumnEmulate34);
                            m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontCColumnEmulate34);
                            break;
                    }
                }


            }
            // Printer common settings
            SetPrinterSetting(iStation);
        }
        #endregion

        #region Receipt Station Properties Initialization
        /// <summary>
        /// Reset the property values of the receipt station
        /// Call when exiting to set the default value.
        /// It is recommended items to override the function to do the settings.
        /// </summary>
        protected override void InitializeReceiptProperties()
        {
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34)
            {
                base.InitializeReceiptProperties();
                return;
            }
            int iStation = 0;
            PrinterCommonProperties objProperty = m_objProperties;
            // Reset the property of the item to be individual
            objProperty.SetCapStn2Color(m_bPropCapStn2Color, iStation);
            objProperty.SetCapStnBarCode(m_bPropCapStnBarCode, iStation);
            objProperty.SetCapStnBitmap(m_bPropCapStnBitmap, iStation);
            objProperty.SetCapStnBold(m_bPropCapStnBold, iStation);
            objProperty.SetCapStnCartridgeSensor(m_iPropCapStnCartridgeSensor, iStation);
            objProperty.SetCapStnColor(m_iPropCapStnColor, iStation);
            objProperty.SetCapStnDhigh(m_bPropCapStnDhigh, iStation);
            objProperty.SetCapStnDwide(m_bPropCapStnDwide, iStation);
            objProperty.SetCapStnDwideDhigh(m_bPropCapStnDwideDhigh, iStation);
            objProperty.SetCapStnEmptySensor(m_bPropCapStnEmptySensor, iStation);
            objProperty.SetCapStnItalic(m_bPropCapStnItalic, iStation);
            objProperty.SetCapStnLeft90(m_bPropCapStnLeft90, iStation);
            objProperty.SetCapRecMarkFeed(m_iPropCapRecMarkFeed);
            objProperty.SetCapStnNearEndSensor(m_bPropCapStnNearEndSensor, iStation);
            objProperty.SetCapRecPapercut(m_bPropCapRecPapercut);
            objProperty.SetCapStnPresent(m_bPropCapStnPresent, iStation);
            objProperty.SetCapStnRight90(m_bPropCapStnRight90, iStation);
            objProperty.SetCapStnRotate180(m_bPropCapStnRotate180, iStation);
            objProperty.SetCapRecStamp(m_bPropCapRecStamp);
            objProperty.SetCapStnUnderline(m_bPropCapStnUnderline, iStation);
            objProperty.SetCapStnPageMode(m_bPropCapStnPageMode, iStation);
            objProperty.SetStnBarCodeRotationList(new int[] { 1, 257, 258, 259 } , iStation);
            objProperty.SetStnBitmapRotationList(new int[] { 1, 257, 258, 259 } , iStation);
            objProperty.SetStnCartridgeState(268435456, iStation);
            objProperty.SetStnCurrentCartridge(1, iStation);
            objProperty.SetStnEmpty(false, iStation);
            objProperty.SetStnLetterQuality(false, iStation);
            if (m_bColumnEmulation36)
            {
                objProperty.SetStnLineChars(m_iPropRecLineCharsB80mmColumnEmulate36, iStation);
                objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mmColumnEmulate36.Split(','), new Converter<string, int>(int.Parse)), iStation); 
                objProperty.SetStnLineWidth(m_iPropPaparWidth80mmColumnEmulate36, iStation);
            }
            else if (m_bColumnEmulation34)
            {
                objProperty.SetStnLineChars(m_iPropRecLineCharsB80mmColumnEmulate34, iStation);
                objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mmColumnEmulate34.Split(','), new Converter<string, int>(int.Parse)), iStation);
                objProperty.SetStnLineWidth(m_iPropPaparWidth80mmColumnEmulate34, iStation);
            }
            objProperty.SetStnLineHeight(m_iPropCharacterHeightANKFontB, iStation);
            objProperty.SetStnLineSpacing(30, iStation);
            objProperty.SetStnSidewaysMaxChars(m_iPropRecSidewaysMaxChars80mm, iStation);
            objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mm, iStation);
            objProperty.SetPageModeDescriptor(15, iStation);
            objProperty.SetPageModePrintDirection(1, iStation);
            objProperty.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iStation);
            objProperty.SetPageModeHorizontalPosition(0, iStation);
            objProperty.SetPageModeVerticalPosition(0, iStation);
            objProperty.SetRecLinesToPaperCut(m_iPropRecLineToPaperCut80mm);

            int iWidth = m_iPropPaparWidth80mm;
            int iHeight = m_iPropPageModeMaxHeight;

            int iLines = m_iPropRecLineCharsB80mm;

            //When using column emulation
            if (m_bColumnEmulation36)
            {
                switch (m_iXmlRecPaperSize)
                {
                    case 58:
                        // line number
                        iLines = m_iPropRecLineCharsB58mmColumnEmulate36; // font B
                        objProperty.SetStnLineChars(m_iPropRecLineCharsB58mmColumnEmulate36, iStation);
                        objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mmColumnEmulate36.Split(','), new Converter<string, int>(int.Parse)), iStation);
                        // Maximum number of lines per page in rotational printing
                        objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mmColumnEmulate36, iStation);
                        // Printable width
                        iWidth = m_iPropPaparWidth58mmColumnEmulate36;
                        break;
                    default:
                        // line number
                        iLines = m_iPropRecLineCharsB80mmColumnEmulate36; // font B
                        objProperty.SetStnLineChars(m_iPropRecLineCharsB80mmColumnEmulate36, iStation);
                        objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mmColumnEmulate36.Split(','), new Converter<string, int>(int.Parse)), iStation);
                        // Maximum number of lines per page in rotational printing
                        objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mmColumnEmulate36, iStation);
                        // Printable width
                        iWidth = m_iPropPaparWidth80mmColumnEmulate36;
                        break;
                }
            }
            else if (m_bColumnEmulation34)
            {
                switch (m_iXmlRecPaperSize)
                {
                    case 58:
                        // line number
                        iLines = m_iPropRecLineCharsB58mmColumnEmulate34; // font B
                        objProperty.SetStnLineChars(m_iPropRecLineCharsB58mmColumnEmulate34, iStation);
                        objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList58mmColumnEmulate34.Split(','), new Converter<string, int>(int.Parse)), iStation);
                        // Maximum number of lines per page in rotational printing
                        objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines58mmColumnEmulate34, iStation);
                        // Printable width
                        iWidth = m_iPropPaparWidth58mmColumnEmulate34;
                        break;
                    default:
                        // line number
                        iLines = m_iPropRecLineCharsB80mmColumnEmulate34; // font B
                        objProperty.SetStnLineChars(m_iPropRecLineCharsB80mmColumnEmulate34, iStation);
                        objProperty.SetStnLineCharsList(Array.ConvertAll<string, int>(m_strPropRecLineCharsList80mmColumnEmulate34.Split(','), new Converter<string, int>(int.Parse)), iStation);
                        // Maximum number of lines per page in rotational printing
                        objProperty.SetStnSidewaysMaxLines(m_iPropRecSidewaysMaxLines80mmColumnEmulate34, iStation);
                        // Printable width
                        iWidth = m_iPropPaparWidth80mmColumnEmulate34;
                        break;
                }
            }
            // Printable width in the rotational printing
            objProperty.SetStnSidewaysMaxChars(m_iPropPaparWidth80mm, iStation);

            // It is set in accordance with the paper width and the page mode maximum height
            iHeight = m_iPropPageModeMaxHeight;
            objProperty.SetPageModeArea(new Size(iWidth, iHeight), iStation);
            // Set to the same value as the number of lines per line
            objProperty.SetRecLinesToPaperCut(m_iPropRecLineToPaperCut80mm);
            // Initialization of fonts
            m_aobjStationSetting[iStation].SetFontIndex(0);
            m_aobjStationSetting[iStation].SetAlignment(-1);
            //When using column emulation
            if (m_bColumnEmulation36)
            {
                m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);
                m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);
                m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontBColumnEmulate36);
                m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);
                m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);
                m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate36);
            }
            else if (m_bColumnEmulation34)
            {
                m_aobjStationSetting[iStation].SetCurrent2ByteCharHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);
                m_aobjStationSetting[iStation].SetCurrent2ByteCharWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);
                m_aobjStationSetting[iStation].SetCurrent2ByteCharAboveBaseLine(m_iPropBaseLineDotsJPFontBColumnEmulate34);
                m_aobjStationSetting[iStation].SetCurrentCharHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);
                m_aobjStationSetting[iStation].SetCurrentCharWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);
                m_aobjStationSetting[iStation].SetCurrentCharAboveBaseLine(m_iPropBaseLineDotsANKFontBColumnEmulate34);
            }

            m_aobjStationSetting[iStation].SetLeftMargin(0);
            m_aobjStationSetting[iStation].SetLetterQuality(0);
            m_aobjStationSetting[iStation].SetLineHeight(24);
            m_aobjStationSetting[iStation].SetLineSpacing(30);
            m_aobjStationSetting[iStation].SetRotationMode(1);

            SetPrinterSetting(iStation);

            // When you set the number of columns
            if (!m_strXmlRecCharactersPerLine.Equals(""))
            {
                iLines = Int32.Parse(m_strXmlRecCharactersPerLine);
                objProperty.SetStnLineChars(iLines, iStation);
                //When using column emulation
                if (m_bColumnEmulation36)
                {
                    switch (m_iXmlRecPaperSize)
                    {
                        default:
                            if (iLines == m_iPropRecLineCharsA58mmColumnEmulate36)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(0); //Font A
                            }
                            else if (iLines == m_iPropRecLineCharsC58mmColumnEmulate36)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(2); //Font C
                            }
                            else
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(1); //Font B
                            }
                            break;
                        case 80:
                            if (iLines == m_iPropRecLineCharsA80mmColumnEmulate36)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(0); //Font A
                            }
                            else if (iLines == m_iPropRecLineCharsC80mmColumnEmulate36)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(2); //Font C
                            }
                            else
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(1); //Font B
                            }
                            break;
                    }
                }
                else if (m_bColumnEmulation34)
                {
                    switch (m_iXmlRecPaperSize)
                    {
                        default:
                            if (iLines == m_iPropRecLineCharsA58mmColumnEmulate34)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(0); //Font A
                            }
                            else
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(1); //Font B
                            }
                            break;
                        case 80:
                            if (iLines == m_iPropRecLineCharsA80mmColumnEmulate34)
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(0); //Font A
                            }
                            else
                            {
                                m_aobjStationSetting[iStation].SetFontIndex(1); //Font B
                            }
                            break;
                    }
                }
            }
            // When setting the line spacing
            if (m_iXmlRecLineSpacing != -1)
            {
                int iLineSpace = m_iXmlRecLineSpacing;
                objProperty.SetStnLineSpacing(iLineSpace, iStation);
                // Convert and update the number of columns
                try
                {
                    SetLineSpacing(iStation, iLineSpace, false);
                }
                catch (Exception)
                {
                }
            }
            // Convert and update the number of columns
            try
            {
                SetLineChars(iStation, iLines);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Update of the setting information table used when commanding
        /// <summary>
        /// Set the default contents of the setting information table used for creating a command call if not set in the device XML File
        /// Convention : When using an independent installation approach in model parent layer , uses the setting information inside the individual model
        /// Example : When this model is implemented by using the inheritance method m55Service parent model of the model
        /// , Used for setting the settings of the model m55 model of the initialized, m55
        /// </summary>
        protected override void UpdateUsingCommand()
        {
            if (!m_bColumnEmulation36 && !m_bColumnEmulation34)
            {
                base.UpdateUsingCommand();
                return;
            }
            int iStation = 0;
            // Set the default character pitch (to work on the line feed command)
            //When using column emulation
            int iProFuncIndKanjiMode = 1;
            int iChar2Byte = 0;
            CharacterInformationStruct objAnkInfoA = new CharacterInformationStruct(); // ANK Font A 
            objAnkInfoA.SetFontType(0);
            objAnkInfoA.SetWidth(m_iPropCharacterWidthANKFontA);//set the std width for ANK Font A in dot
            objAnkInfoA.SetHeight(m_iPropCharacterHeightANKFontA);// set the std height for ANK Font A in dot
            objAnkInfoA.SetUnit(0);
            CharacterInformationStruct objAnkInfo_B = new CharacterInformationStruct();//ANK Font B
            objAnkInfo_B.SetFontType(1);
            objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontB);//set the std width for ANK Font B in dot
            objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontB);// set the std height for ANK Font B in dot
            objAnkInfo_B.SetUnit(0);
            CharacterInformationStruct objAnkInfo_C = new CharacterInformationStruct();//ANK Font C
            objAnkInfo_C.SetFontType(2);
            objAnkInfo_C.SetWidth(m_iPropCharacterWidthANKFontC);//set the std width for ANK Font C in dot
            objAnkInfo_C.SetHeight(m_iPropCharacterHeightANKFontC);// set the std height for ANK Font C in dot
            objAnkInfo_C.SetUnit(0);
            // supports the 2-byte character When using Japanese.
            if (!m_bPropSupportUTF8)
            {
                try
                {
                    // Width / 2 Receive the possible operation mode of bytes at setting the value of the device
                    iProFuncIndKanjiMode = (int)m_objPrinterInit.GetDeviceSetting(iDeviceSettings.LANGUAGE_SETTING);
                    //When using column emulation
                    if (m_bColumnEmulation36)
                    {
                        objAnkInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate36);//set the std width for ANK Font A in dot
                        objAnkInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate36);// set the std height for ANK Font A in dot
                        objAnkInfoA.SetUnit(0);
                        objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate36);//set the std width for ANK Font B in dot
                        objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate36);// set the std height for ANK Font B in dot
                        objAnkInfo_B.SetUnit(0);
                        objAnkInfo_C.SetWidth(m_iPropCharacterWidthANKFontCColumnEmulate36);//set the std width for ANK Font C in dot
                        objAnkInfo_C.SetHeight(m_iPropCharacterHeightANKFontCColumnEmulate36);// set the std height for ANK Font C in dot
                        objAnkInfo_C.SetUnit(0);
                        //2-byte character Changes the organization of the 2-byte character supports depending on the command of the cancellation of bytes
                        if (iProFuncIndKanjiMode == 1)
                        {
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(0, iStation);
                        }
                        else if (iProFuncIndKanjiMode == 2)
                        {
                            //Kanji mode change to supported
                            iChar2Byte = 3;
                            //2-byte character Changes the organization of the 2-byte character supports depending on the command.
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("\u001C(A\u0002\00");
                            m_objCapStruct.SetKanjiFontNumber(3, iStation);
                            objAnkInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfoA.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthJPFontCColumnEmulate36);//set the std width for Kanji Font C in dot
                            objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightJPFontCColumnEmulate36);// set the std height for Kanji Font C in dot
                            objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (iProFuncIndKanjiMode == 4)
                        {
                            //Kanji mode change to backward
                            iChar2Byte = 1;
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            //Traditional Chinese emulation is not provided
                            for (int i = 0; i < 3; i++)
                            {
                                CharacterInformationStruct objFontInfo = m_objCapStruct.GetFontInfo(i, iStation);
                                objFontInfo.SetKanjiWidth(24);
                                objFontInfo.SetKanjiHeight(24);
                                objFontInfo.SetKanjiUnit(0); //set the unit type to dots
                                m_objCapStruct.SetFontInfo(objFontInfo, i, iStation);
                            }
                            //(m55 equivalent size) The setting of the font A and font B Update
                            objAnkInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfoA.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate36);//set the std width for Kanji Font C in dot
                            objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate36);// set the std height for Kanji Font C in dot
                            objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (iProFuncIndKanjiMode == 16)
                        {
                            //Kanji mode change to backward
                            iChar2Byte = 1;
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            //Simplified Chinese Emulation
                            for (int i = 0; i < 3; i++)
                            {
                                CharacterInformationStruct objFontInfo = m_objCapStruct.GetFontInfo(i, iStation);
                                objFontInfo.SetKanjiWidth(24);
                                objFontInfo.SetKanjiHeight(24);
                                objFontInfo.SetKanjiUnit(0); //set the unit type to dots
                                m_objCapStruct.SetFontInfo(objFontInfo, i, iStation);
                            }
                            //(m55 equivalent size) The setting of the font A and font B Update
                            objAnkInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfoA.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_C.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate36);//set the std width for Kanji Font C in dot
                            objAnkInfo_C.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate36);// set the std height for Kanji Font C in dot
                            objAnkInfo_C.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else
                        {
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(0, iStation);
                        }
                        m_objCapStruct.SetFontInfo(objAnkInfoA, 0, iStation);
                        m_objCapStruct.SetFontInfo(objAnkInfo_B, 1, iStation);
                        m_objCapStruct.SetFontInfo(objAnkInfo_C, 2, iStation);
                    }
                    else if (m_bColumnEmulation34)
                    {
                        objAnkInfoA.SetWidth(m_iPropCharacterWidthANKFontAColumnEmulate34);//set the std width for ANK Font A in dot
                        objAnkInfoA.SetHeight(m_iPropCharacterHeightANKFontAColumnEmulate34);// set the std height for ANK Font A in dot
                        objAnkInfoA.SetUnit(0);
                        objAnkInfo_B.SetWidth(m_iPropCharacterWidthANKFontBColumnEmulate34);//set the std width for ANK Font B in dot
                        objAnkInfo_B.SetHeight(m_iPropCharacterHeightANKFontBColumnEmulate34);// set the std height for ANK Font B in dot
                        objAnkInfo_B.SetUnit(0);
                        //2-byte character Changes the organization of the 2-byte character supports depending on the command of the cancellation of bytes
                        if (iProFuncIndKanjiMode == 1)
                        {
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(0, iStation);
                        }
                        else if (iProFuncIndKanjiMode == 2)
                        {
                            //Kanji mode change to supported
                            iChar2Byte = 2;
                            //2-byte character Changes the organization of the 2-byte character supports depending on the command.
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("\u001C(A\u0002\00");
                            m_objCapStruct.SetKanjiFontNumber(2, iStation);
                            objAnkInfoA.SetKanjiWidth(m_iPropCharacterWidthJPFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfoA.SetKanjiHeight(m_iPropCharacterHeightJPFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfoA.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthJPFontBColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightJPFontBColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (iProFuncIndKanjiMode == 4)
                        {
                            //Kanji mode change to backward
                            iChar2Byte = 1;
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            //Traditional Chinese emulation is not provided
                            for (int i = 0; i < 2; i++)
                            {
                                CharacterInformationStruct objFontInfo = m_objCapStruct.GetFontInfo(i, iStation);
                                objFontInfo.SetKanjiWidth(24);
                                objFontInfo.SetKanjiHeight(24);
                                objFontInfo.SetKanjiUnit(0); //set the unit type to dots
                                m_objCapStruct.SetFontInfo(objFontInfo, i, iStation);
                            }
                            //(m55 equivalent size) The setting of the font A and font B Update
                            objAnkInfoA.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfoA.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfoA.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthTCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightTCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else if (iProFuncIndKanjiMode == 16)
                        {
                            //Kanji mode change to backward
                            iChar2Byte = 1;
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(1, iStation);
                            //Simplified Chinese Emulation
                            for (int i = 0; i < 2; i++)
                            {
                                CharacterInformationStruct objFontInfo = m_objCapStruct.GetFontInfo(i, iStation);
                                objFontInfo.SetKanjiWidth(24);
                                objFontInfo.SetKanjiHeight(24);
                                objFontInfo.SetKanjiUnit(0); //set the unit type to dots
                                m_objCapStruct.SetFontInfo(objFontInfo, i, iStation);
                            }
                            //(m55 equivalent size) The setting of the font A and font B Update
                            objAnkInfoA.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfoA.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfoA.SetKanjiUnit(0); //set the unit type to dots
                            objAnkInfo_B.SetKanjiWidth(m_iPropCharacterWidthSCFontAColumnEmulate34);//set the std width for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiHeight(m_iPropCharacterHeightSCFontAColumnEmulate34);// set the std height for Kanji Font A in dot
                            objAnkInfo_B.SetKanjiUnit(0); //set the unit type to dots
                        }
                        else
                        {
                            //Kanji mode cancellation
                            m_aobjCommandSetter[PrinterStationIndex.PTR_TP_RECEIPT].SetCommandKanjiFont("");
                            m_objCapStruct.SetKanjiFontNumber(0, iStation);
                        }
                        m_objCapStruct.SetFontInfo(objAnkInfoA, 0, iStation);
                        m_objCapStruct.SetFontInfo(objAnkInfo_B, 1, iStation);
                    }
                }
                // There is not a problem , but error will be ignored
                catch (Exception)
                {
                }
                // Set to the device capabilities of the printer to reflect the current setting.
                m_objCapStruct.SetKanjiFontNumber(iChar2Byte, iStation);
                m_aobjCommandSetter[iStation].SetDeviceCapability(m_objCapStruct);
            }
            // Update character set
            int[] iFlexibleOnly = m_objExFontHelper.GetFlexibleOnlyCodepage(0);
            int[] iSpaceReplaceCP;
            if (iFlexibleOnly != null)
            {
                iSpaceReplaceCP = new int[iFlexibleOnly.Length + 1];
                for (int i = 0; i < iFlexibleOnly.Length; i++)
                {
                    iSpaceReplaceCP[i] = iFlexibleOnly[i];
                }
            }
            else
            {
                iSpaceReplaceCP = new int[1];
            }
            iSpaceReplaceCP[iSpaceReplaceCP.Length - 1] = 0xFF;
            UnicodeByteArray.EnabledModule(GetDeviceInfoFileName(), m_objExFontHelper.GetExtendedBlankSet(), iSpaceReplaceCP);

        }
        #endregion

        #region Get the rotation class
        /// <summary>
        /// Acquisition of class to use for rotational printing
        /// </summary>
        protected override void GetCommandClassName()
        {
            if (m_bColumnEmulation36 || m_bColumnEmulation34)
            {
                // Work of standard
                base.GetCommandClassName();
                // Update each class
                if (!m_astrXmlRotateClass[0].Equals(""))
                {
                    if (!m_bPropSupportUTF8)
                    {
                        m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.generic.pntr.cmd.genericColumnEmulateRotatePrint";
                    }
                    else
                    {
                        m_astrXmlRotateClass[0] = "jp.co.mivolix.upos.generic.pntr.cmd.generic_MltFontColumnEmulateRotatePrint";
                    }
                    m_astrXmlRotateClassAssem[0] = "Mivolix.opos.tm.service.generic";
                }
            }
            else
            {
                base.GetCommandClassName();
            }


        }
        #endregion
    }
}
