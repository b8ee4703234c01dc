/*
 * Parses comma-separated extension font settings into a table of font entries, indexed by station
 * row and registration slot. It then merges that table with a device's own capability data and
 * answers queries about fonts, code pages and characters per line. InitInstance must run first,
 * because it builds the table and the code page lists that every later query reads. On any invalid
 * input it leaves a font count of 0, and most queries then return false, 0, -1 or null.
 * UpdateCapabilityStruct builds the merged capability and the default font index per station,
 * which GetLineCharsList and GetDefaultFontValue read. It also sets the replaced and original
 * counters that, with the multi-station flag, choose the branch GetPrintableCharacterSet takes.
 */
using System;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    public class ExtentionFontHelper
    {
        /// <summary>
        /// Number of extension fonts accepted by InitInstance; 0 means none, and the query methods
        /// test it before touching the table.
        /// </summary>
        private int m_iFontCount;
        /// <summary>
        /// Per-font height, filled in InitInstance and indexed by font number in input order; it
        /// runs parallel to the width, baseline, line feed, code page, registration and station
        /// arrays below.
        /// </summary>
        private int[] m_iaFontHeight;
        private int[] m_iaFontWidth;
        private int[] m_iaFontBaseLine;
        private int[] m_iaFontLineFeed;
        private int[] m_iaFontCodePage;
        /// <summary>
        /// Registration value of each font, one of 1, 2, 3, 64, 65, 128 or 129;
        /// IsExtendCodepageAvailable scans this array directly rather than the station table.
        /// </summary>
        private int[] m_iaFontRegisterd;
        /// <summary>
        /// Station bit mask of each font: bit 1 feeds row 2, bit 2 row 0, bit 4 row 1 and bit 8 row
        /// 3 of m_aobjStrcuts.
        /// </summary>
        private int[] m_iaFontStation;
        /// <summary>
        /// Character sets reported by the device itself, set through InitInstance or
        /// SetCharacterSetList; GetPrintableCharacterSet returns it unchanged when no extension
        /// font was accepted.
        /// </summary>
        private int[] m_iaDeviceOriginalCharacterSet;
        /// <summary>
        /// Number of device font entries that UpdateCapabilityStruct found in the original
        /// capability, added to on every slot that holds one.
        /// </summary>
        private int m_ibOriginalFontCont;
        /// <summary>
        /// Number of device font entries that UpdateCapabilityStruct replaced with an extension
        /// font; GetPrintableCharacterSet compares it with the original count.
        /// </summary>
        private int m_iReplacedFontCount;
        /// <summary>
        /// Station table of 5 rows by 7 slots, where the slot is the index from
        /// ConvertFontTypeToFontIndex; InitInstance fills only slots 0 to 3 and only rows 0 to 3.
        /// </summary>
        private ExtentionCharacterStruct[][] m_aobjStrcuts;
        /// <summary>
        /// Merged capability returned by UpdateCapabilityStruct and later read by GetLineCharsList
        /// and GetDefaultFontValue, so those two need UpdateCapabilityStruct to have run.
        /// </summary>
        private ExtentionFontDeviceCapabilityStruct m_aobjNewStrcuts;
        /// <summary>
        /// Default font slot per station row, chosen in UpdateCapabilityStruct.
        /// </summary>
        private int[] m_iaDefaultFontIndex;
        /// <summary>
        /// Set by SetDeviceMultiStation; when true, GetPrintableCharacterSet takes its merging
        /// branch even if every original font was replaced.
        /// </summary>
        private bool m_bMultiStation;
        /// <summary>
        /// Distinct code pages of all fonts assigned to a station, in first-seen order; starting as
        /// an empty array lets the Add methods and GetPrintableCharacterSet read Length before any
        /// font is added.
        /// </summary>
        private int[] m_iaExtendedCharSet = new int[0];
        /// <summary>
        /// Distinct code pages of fonts with registration 64 or 65, kept the same way;
        /// GetPrintableCharacterSet leaves these out of its list in the all-replaced case.
        /// </summary>
        private int[] m_iaExtendedPlankPage = new int[0];

        /// <summary>
        /// Constructor
        /// </summary>
        public ExtentionFontHelper()
        {
        }

        /// <summary>
        /// Parses the settings, one comma-separated entry per font, validates every field, then
        /// files each font into the station rows named by its station bits. For example, count "2",
        /// heights "24,16", widths "12,8", baselines "20,14", line feeds "30,24", code pages
        /// "1252,437", registrations "1,2" and stations "3,4" give font 0 in rows 2 and 0 at slot 0
        /// and font 1 in row 1 at slot 1.
        /// </summary>
        public virtual void InitInstance(string strExFontCount, string strExFontHeight
            , string strExFontWidth, string strExFontBaseLine, string strExFontLineFeed
            , string strExFontCodePage, string strExFontRegisterd, string strExFontStation
            , int[] iaCharacterSetList)
        {

            // The table is rebuilt before any check, so an early return still leaves an empty 5 by
            // 7 table and the query methods never index a null array.
            CreateStationTable();

            // A null list keeps whatever character set list was stored before.
            if (iaCharacterSetList != null)
            {
                m_iaDeviceOriginalCharacterSet = iaCharacterSetList;
            }

            // A missing setting disables all extension fonts rather than parsing a partial set.
            if (strExFontCount == null
                || strExFontHeight == null
                || strExFontWidth == null
                || strExFontBaseLine == null
                || strExFontLineFeed == null
                || strExFontCodePage == null
                || strExFontRegisterd == null
                || strExFontStation == null)
            {
                //フォント数0.
                m_iFontCount = 0;
                return;
            }

            try
            {
                // A non-numeric count also ends with no fonts.
                m_iFontCount = int.Parse(strExFontCount);
            }
            catch
            {
                m_iFontCount = 0;
                return;
            }

            // A zero or negative count ends here before any array of that size is made.
            if (m_iFontCount <= 0)
            {
                m_iFontCount = 0;
                return;
            }

            //----------------------------------------
            // 引数を数値に変換
            //----------------------------------------
            string[] strTemp;
            int[] iHeight;
            int[] iWidth;
            int[] iBaseLine;
            int[] iLineFeed;
            int[] iCodepage;
            int[] iFontRegistlevel;
            int[] iStationBit;
            bool[] baParseOk;

            int i, j, l, m, n;
            ExtentionCharacterStruct objFontStructSub;
            ExtentionCharacterStruct objFontStructJournal;
            ExtentionCharacterStruct objFontStructReceipt;
            ExtentionCharacterStruct objFontStructSlip;

            //Height
            strTemp = strExFontHeight.Split(new char[] { ',' });
            //Width
            string[] temp1 = strExFontWidth.Split(new char[] { ',' });
            //BaseLine
            string[] strTemp2 = strExFontBaseLine.Split(new char[] { ',' });
            //LineFeed
            string[] iTemp2 = strExFontLineFeed.Split(new char[] { ',' });
            //Codepage
            string[] strTemp3 = strExFontCodePage.Split(new char[] { ',' });
            //フォント種別
            string[] strTemp4 = strExFontRegisterd.Split(new char[] { ',' });
            //ステーション
            string[] strTemp5 = strExFontStation.Split(new char[] { ',' });

            // Every list must have exactly one entry per font; for example a count of "2" with
            // heights "24" splits to one entry and the whole set is rejected.
            if (strTemp == null
                || strTemp.Length != m_iFontCount
                || temp1 == null
                || temp1.Length != m_iFontCount
                || strTemp2 == null
                || strTemp2.Length != m_iFontCount
                || iTemp2 == null
                || iTemp2.Length != m_iFontCount
                || strTemp3 == null
                || strTemp3.Length != m_iFontCount
                || strTemp4 == null
                || strTemp4.Length != m_iFontCount
                || strTemp5 == null
                || strTemp5.Length != m_iFontCount)
            {
                m_iFontCount = 0;
                return;
            }

            // Parsed values are held in these locals until every font has passed, so the fields
            // are only filled in the loop below.
            iHeight = new int[m_iFontCount];
            iWidth = new int[m_iFontCount];
            iBaseLine = new int[m_iFontCount];
            iLineFeed = new int[m_iFontCount];
            iCodepage = new int[m_iFontCount];
            iFontRegistlevel = new int[m_iFontCount];
            iStationBit = new int[m_iFontCount];

            // Each flag starts true and any failed parse or range check clears it; the checks run
            // for every field of every font instead of stopping at the first error.
            baParseOk = new bool[m_iFontCount];
            for (i = 0; i < baParseOk.Length; i++)
            {
                baParseOk[i] = true;
            }

            j = 0;
            //Height
            j = 0;
            // Height must be 8 to 32 dots.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iHeight[j] = int.Parse(strTemp[j]);
                    if (iHeight[j] < 8 || iHeight[j] > 32)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }

            //Width
            j = 0;
            // Width must also be 8 to 32 dots.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iWidth[j] = int.Parse(temp1[j]);
                    if (iWidth[j] < 8 || iWidth[j] > 32)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }

            //BaseLine
            j = 0;
            // Baseline must be 1 to 32.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iBaseLine[j] = int.Parse(strTemp2[j]);
                    if (iBaseLine[j] < 1 || iBaseLine[j] > 32)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }

            //LineFeed
            j = 0;
            // Line feed must be at least the font height and at most 255; for example height 24
            // with line feed 20 fails. If the height did not parse, iHeight holds 0 for that font.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iLineFeed[j] = int.Parse(iTemp2[j]);
                    if (iHeight[j] > iLineFeed[j]
                        || iLineFeed[j] > 255)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }

            //Codepage
            j = 0;
            // Code page must fit in 0 to 65535.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iCodepage[j] = int.Parse(strTemp3[j]);
                    if (iCodepage[j] < 0
                        || iCodepage[j] > 65535)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }

            //フォント種別
            j = 0;
            // Only the seven registration values that ConvertFontTypeToFontIndex maps are
            // accepted.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iFontRegistlevel[j] = int.Parse(strTemp4[j]);
                    if (iFontRegistlevel[j] != 1
                        && iFontRegistlevel[j] != 2
                        && iFontRegistlevel[j] != 3
                        && iFontRegistlevel[j] != 64
                        && iFontRegistlevel[j] != 65
                        && iFontRegistlevel[j] != 128
                        && iFontRegistlevel[j] != 129)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }

            //Station
            j = 0;
            // Station must be non-negative and set at least one of bits 1, 2, 4 and 8; for example
            // 16 fails while 18 passes through bit 2.
            for (; j < m_iFontCount; j++)
            {
                try
                {
                    iStationBit[j] = int.Parse(strTemp5[j]);
                    if (iStationBit[j] < 0)
                    {
                        baParseOk[j] = false;
                        continue;
                    }
                    if ((iStationBit[j] & 1) != 1
                        && (iStationBit[j] & 2) != 2
                        && (iStationBit[j] & 4) != 4
                            && (iStationBit[j] & 8) != 8)
                    {
                        baParseOk[j] = false;
                    }
                }
                catch
                {
                    baParseOk[j] = false;
                    continue;
                }
            }
            // Field arrays are sized by the count, so they stay parallel with the font numbers
            // stored in each table entry.
            m_iaFontHeight = new int[m_iFontCount];
            m_iaFontWidth = new int[m_iFontCount];
            m_iaFontBaseLine = new int[m_iFontCount];
            m_iaFontLineFeed = new int[m_iFontCount];
            m_iaFontCodePage = new int[m_iFontCount];
            m_iaFontRegisterd = new int[m_iFontCount];
            m_iaFontStation = new int[m_iFontCount];

            //ステーション毎に、ExtentionCharacterStructの配列を作成する。
            m_aobjStrcuts = new ExtentionCharacterStruct[5][];
            // The table is recreated here, dropping entries from any earlier call.
            for (m = 0; m < 5; m++)
            {
                m_aobjStrcuts[m] = new ExtentionCharacterStruct[7];
            }
            j = 0;
            // Fonts are filed in input order; the first font whose flag is false empties the
            // table, sets the count to 0 and ends the call, so one bad font discards them all.
            for (i = 0; i < m_iFontCount; i++)
            {
                if (!baParseOk[i])
                {
                    CreateStationTable();
                    m_iFontCount = 0;
                    return;
                }

                // j advances once per loop pass and the loop ends on any failure, so j always
                // equals i here.
                m_iaFontHeight[j] = iHeight[i];
                m_iaFontWidth[j] = iWidth[i];
                m_iaFontBaseLine[j] = iBaseLine[i];
                m_iaFontLineFeed[j] = iLineFeed[i];
                m_iaFontCodePage[j] = iCodepage[i];
                m_iaFontRegisterd[j] = iFontRegistlevel[i];
                m_iaFontStation[j] = iStationBit[i];

                n = 0;
                l = 0;
                //station 1
                if ((m_iaFontStation[j] & 1) == 1)
                {
                    // Station bit 1 is filed in row 2.
                    objFontStructJournal = new ExtentionCharacterStruct();
                    //station index is 2
                    n = 2;
                    // Slot comes from the registration: 1, 2, 3 and 128 give slots 0 to 3, while
                    // 129, 64 and 65 give 4, 5 and 6.
                    l = ConvertFontTypeToFontIndex(iFontRegistlevel[i]);
                    // Only slots 0 to 3 get a table entry; fonts with registration 129, 64 or 65
                    // add code pages below but leave the table untouched.
                    if (l < 4)
                    {
                        objFontStructJournal.SetBaseLine(m_iaFontBaseLine[i]);
                        objFontStructJournal.SetCodePage(m_iaFontCodePage[i]);
                        objFontStructJournal.SetFontType(l);
                        objFontStructJournal.SetHeight(m_iaFontHeight[i]);
                        objFontStructJournal.SetLineFeed(m_iaFontLineFeed[i]);
                        // The entry keeps its input position as its number, so it can be traced
                        // back to the field arrays.
                        objFontStructJournal.SetNumber(i);
                        objFontStructJournal.SetRegisterd(iFontRegistlevel[i]);
                        objFontStructJournal.SetStation(2);
                        objFontStructJournal.SetUnit(0);
                        objFontStructJournal.SetWidth(m_iaFontWidth[i]);

                        m_aobjStrcuts[n][l] = objFontStructJournal;
                    }

                    // Slots 5 and 6 come from registrations 64 and 65, whose code pages are also
                    // listed as blank pages.
                    if (l == 5 || l == 6)
                    {
                        this.AddExtendedBlankPage(m_iaFontCodePage[i]);
                    }

                    // Every font assigned to a station adds its code page, and the Add method
                    // skips repeats, so a font on two stations adds it once.
                    this.AddExtendedCodepage(m_iaFontCodePage[i]);
                }

                //station 2
                if ((m_iaFontStation[j] & 2) == 2)
                {
                    // Station bit 2 is filed in row 0.
                    objFontStructReceipt = new ExtentionCharacterStruct();
                    //station index is 0
                    n = 0;
                    l = ConvertFontTypeToFontIndex(iFontRegistlevel[i]);
                    if (l < 4)
                    {
                        objFontStructReceipt.SetBaseLine(m_iaFontBaseLine[i]);
                        objFontStructReceipt.SetCodePage(m_iaFontCodePage[i]);
                        objFontStructReceipt.SetFontType(l);
                        objFontStructReceipt.SetHeight(m_iaFontHeight[i]);
                        objFontStructReceipt.SetLineFeed(m_iaFontLineFeed[i]);
                        objFontStructReceipt.SetNumber(i);
                        objFontStructReceipt.SetRegisterd(iFontRegistlevel[i]);
                        objFontStructReceipt.SetStation(0);
                        objFontStructReceipt.SetUnit(0);
                        objFontStructReceipt.SetWidth(m_iaFontWidth[i]);
                        m_aobjStrcuts[n][l] = objFontStructReceipt;
                    }

                    if (l == 5 || l == 6)
                    {
                        this.AddExtendedBlankPage(m_iaFontCodePage[i]);
                    }

                    this.AddExtendedCodepage(m_iaFontCodePage[i]);
                }

                //station 3
                if ((m_iaFontStation[j] & 4) == 4)
                {
                    // Station bit 4 is filed in row 1.
                    objFontStructSlip = new ExtentionCharacterStruct();
                    //station index is 1
                    n = 1;
                    l = ConvertFontTypeToFontIndex(iFontRegistlevel[i]);
                    if (l < 4)
                    {
                        objFontStructSlip.SetBaseLine(m_iaFontBaseLine[i]);
                        objFontStructSlip.SetCodePage(m_iaFontCodePage[i]);
                        objFontStructSlip.SetFontType(l);
                        objFontStructSlip.SetHeight(m_iaFontHeight[i]);
                        objFontStructSlip.SetLineFeed(m_iaFontLineFeed[i]);
                        objFontStructSlip.SetNumber(i);
                        objFontStructSlip.SetRegisterd(iFontRegistlevel[i]);
                        objFontStructSlip.SetStation(1);
                        objFontStructSlip.SetUnit(0);
                        objFontStructSlip.SetWidth(m_iaFontWidth[i]);
                        m_aobjStrcuts[n][l] = objFontStructSlip;
                    }

                    if (l == 5 || l == 6)
                    {
                        this.AddExtendedBlankPage(m_iaFontCodePage[i]);
                    }

                    this.AddExtendedCodepage(m_iaFontCodePage[i]);
                }

                //station 4
                if ((m_iaFontStation[j] & 8) == 8)
                {
                    // Station bit 8 is filed in row 3; no station bit leads to row 4.
                    objFontStructSub = new ExtentionCharacterStruct();
                    //station index is 3
                    n = 3;
                    l = ConvertFontTypeToFontIndex(iFontRegistlevel[i]);
                    if (l < 4)
                    {
                        objFontStructSub.SetBaseLine(m_iaFontBaseLine[i]);
                        objFontStructSub.SetCodePage(m_iaFontCodePage[i]);
                        objFontStructSub.SetFontType(l);
                        objFontStructSub.SetHeight(m_iaFontHeight[i]);
                        objFontStructSub.SetLineFeed(m_iaFontLineFeed[i]);
                        objFontStructSub.SetNumber(i);
                        objFontStructSub.SetRegisterd(iFontRegistlevel[i]);
                        objFontStructSub.SetStation(3);
                        objFontStructSub.SetUnit(0);
                        objFontStructSub.SetWidth(m_iaFontWidth[i]);
                        m_aobjStrcuts[n][l] = objFontStructSub;
                    }

                    if (l == 5 || l == 6)
                    {
                        this.AddExtendedBlankPage(m_iaFontCodePage[i]);
                    }

                    this.AddExtendedCodepage(m_iaFontCodePage[i]);
                }
                // The station arrays are read through j, so j must advance in step with i.
                j++;
            }

        }

        /// <summary>
        /// Creates an empty table of 5 station rows by 7 font slots.
        /// </summary>
        private void CreateStationTable()
        {
            // Each row has 7 slots, one per index that ConvertFontTypeToFontIndex can return.
            m_aobjStrcuts = new ExtentionCharacterStruct[5][];
            for (int s = 0; s < 5; s++)
            {
                m_aobjStrcuts[s] = new ExtentionCharacterStruct[7];
            }
        }

        /// <summary>
        /// Replaces the device character set list that GetPrintableCharacterSet falls back on and
        /// merges.
        /// </summary>
        public virtual void SetCharacterSetList(int[] iaCharacterSetList)
        {
            m_iaDeviceOriginalCharacterSet = iaCharacterSetList;
        }

        /// <summary>
        /// It changes from an intensity setting in RM-FN index.
        /// </summary>
        /// <param name="iFontRegisterd">Value of the intensity setting</param>
        /// <returns>Index value</returns>
        private int ConvertFontTypeToFontIndex(int iFontRegisterd)
        {
            // Any value outside the seven known registrations maps to 0, the same slot as
            // registration 1.
            int iIndex = 0;
            switch (iFontRegisterd)
            {
                case 1:
                    iIndex = 0;
                    break;
                case 2:
                    iIndex = 1;
                    break;
                case 3:
                    iIndex = 2;
                    break;
                case 128:
                    iIndex = 3;
                    break;
                case 129:
                    iIndex = 4;
                    break;
                case 64:
                    iIndex = 5;
                    break;
                case 65:
                    iIndex = 6;
                    break;
                default:
                    break;
            }
            return iIndex;
        }

        /// <summary>
        /// It changes from an intensity setting in RM-FN index.
        /// </summary>
        /// <param name="iIndex">index val</param>
        /// <returns>font registed val</returns>
        private int ConvertFontIndexToFontType(int iIndex)
        {
            // Inverse of ConvertFontTypeToFontIndex; an index outside 0 to 6 maps to 0.
            int iRegisterd = 0;
            switch (iIndex)
            {
                case 0:
                    iRegisterd = 1;
                    break;
                case 1:
                    iRegisterd = 2;
                    break;
                case 2:
                    iRegisterd = 3;
                    break;
                case 3:
                    iRegisterd = 128;
                    break;
                case 4:
                    iRegisterd = 129;
                    break;
                case 5:
                    iRegisterd = 64;
                    break;
                case 6:
                    iRegisterd = 65;
                    break;
                default:
                    break;
            }
            return iRegisterd;
        }

        /// <summary>
        /// Appends the code page only if it is absent, by building a new array one element longer;
        /// for example {1252} plus 437 gives {1252, 437}, and adding 1252 again changes nothing.
        /// </summary>
        private void AddExtendedCodepage(int iCodePage)
        {
            int iArryBefore = m_iaExtendedCharSet.Length;
            bool bIsExist = false;

            for (int i = 0; i < iArryBefore; i++)
            {
                if (m_iaExtendedCharSet[i] == iCodePage)
                {
                    bIsExist = true;
                    break;
                }
            }

            if (!bIsExist)
            {
                int[] iArryAfter = new int[iArryBefore + 1];

                for (int i = 0; i < iArryBefore; i++)
                {
                    iArryAfter[i] = m_iaExtendedCharSet[i];
                }

                iArryAfter[iArryBefore] = iCodePage;

                m_iaExtendedCharSet = iArryAfter;
            }
        }

        /// <summary>
        /// Same append-if-absent rule for the blank page list, preserving first-seen order.
        /// </summary>
        private void AddExtendedBlankPage(int iBlankPage)
        {
            int iArryBefore = m_iaExtendedPlankPage.Length;
            bool bIsExist = false;

            for (int i = 0; i < iArryBefore; i++)
            {
                if (m_iaExtendedPlankPage[i] == iBlankPage)
                {
                    bIsExist = true;
                    break;
                }
            }

            if (!bIsExist)
            {
                int[] iArryAfter = new int[iArryBefore + 1];

                for (int i = 0; i < iArryBefore; i++)
                {
                    iArryAfter[i] = m_iaExtendedPlankPage[i];
                }

                iArryAfter[iArryBefore] = iBlankPage;

                m_iaExtendedPlankPage = iArryAfter;
            }
        }


        /// <summary>
        /// Builds the merged capability: each station row and slot gets the extension font with the
        /// matching registration if there is one, otherwise a copy of the device's own entry. It
        /// also picks a default slot per row and counts original and replaced fonts. InitInstance
        /// must have built the table first, since both this method and the clone read it.
        /// </summary>
        public virtual ExtentionFontDeviceCapabilityStruct UpdateCapabilityStruct(DeviceCapabilityStruct objStruct)
        {

            ExtentionCharacterStruct objNewStruct = null;
            CharacterInformationStruct objOriStruct = null;
            // The clone carries the per-station settings and the flexible code pages of slots 0 to
            // 2 before any font entry is set.
            m_aobjNewStrcuts = CloneDeviceCapabilityStruct(objStruct);

            // Width of the current default font; it is declared outside the row loop, so it is
            // only reset when a row has an extension font in slot 0.
            int iMinWith = 8;
            int iPrintCommand = 0;
            // A new array is made on each call, so rows with no fonts keep default slot 0.
            m_iaDefaultFontIndex = new int[5];
            for (int i = 0; i < m_aobjStrcuts.Length; i++)
            {
                for (int j = 0; j < m_aobjStrcuts[i].Length; j++)
                {
                    // Device font for slot j of station row i; argument order is slot first,
                    // station second.
                    objOriStruct = objStruct.GetFontInfo(j, i);
                    if (objOriStruct != null)
                    {
                        m_ibOriginalFontCont++;
                    }
                    objNewStruct = null;
                    // Only slots 0 to 2 look for an extension font, using registrations 1 to 3
                    // with print commands 0 to 2; slots 3 to 6 can only copy the device entry.
                    switch (j)
                    {
                        case 0:
                            // GetCharacterStruct searches only station i, so a font with
                            // registration 1, 2 or 3 fills slot j of the stations it is set for.
                            objNewStruct = this.GetCharacterStruct(i, 1);
                            iPrintCommand = 0;
                            break;
                        case 1:
                            objNewStruct = this.GetCharacterStruct(i, 2);
                            iPrintCommand = 1;
                            break;
                        case 2:
                            objNewStruct = this.GetCharacterStruct(i, 3);
                            iPrintCommand = 2;
                            break;
                        default:
                            break;
                    }

                    if (objNewStruct != null)
                    {
                        objNewStruct.SetPrintCommand(iPrintCommand);
                        if (objOriStruct != null)
                        {
                            // The extension entry has no kanji data of its own, so the device
                            // entry's kanji height, unit and width are carried over.
                            objNewStruct.SetKanjiHeight(objOriStruct.GetKanjiHeight());
                            objNewStruct.SetKanjiUnit(objOriStruct.GetKanjiUnit());
                            objNewStruct.SetKanjiWidth(objOriStruct.GetKanjiWidth());
                        }
                        m_aobjNewStrcuts.SetFontInfo(objNewStruct, j, i);
                        if (objOriStruct != null)
                        {
                            // A slot counts as replaced only when a device font was there to
                            // replace.
                            m_iReplacedFontCount++;
                        }

                        //FontIndex 0 is defalt.
                        if (j == 0)
                        {
                            m_iaDefaultFontIndex[i] = j;
                            m_aobjNewStrcuts.SetDefaultCharHeight(objNewStruct.GetHeight(), i);
                            m_aobjNewStrcuts.SetDefaultCharWidth(objNewStruct.GetWidth(), i);
                            m_aobjNewStrcuts.SetBaseLineDots(objNewStruct.GetBaseLine(), i);
                            iMinWith = objNewStruct.GetWidth();
                        }
                        else
                        {
                            // A later slot becomes the default when it is at least as wide as the
                            // current one. For example widths 12, 24 and 16 in slots 0, 1 and 2
                            // end with slot 1 as default, since 24 >= 12 but 16 < 24.
                            if (iMinWith <= objNewStruct.GetWidth())
                            {
                                m_iaDefaultFontIndex[i] = j;
                                m_aobjNewStrcuts.SetDefaultCharHeight(objNewStruct.GetHeight(), i);
                                m_aobjNewStrcuts.SetDefaultCharWidth(objNewStruct.GetWidth(), i);
                                iMinWith = objNewStruct.GetWidth();
                            }
                        }
                    }
                    else if (objOriStruct != null)
                    {
                        // With no extension font, the device entry is copied and given print
                        // command j equal to its slot, so slots 3 to 6 keep their device fonts.
                        objNewStruct = this.CloneCharacterStruct(objOriStruct);
                        objNewStruct.SetPrintCommand(j);
                        m_aobjNewStrcuts.SetFontInfo(objNewStruct, j, i);
                        //FontIndex 0 is defalt.
                        if (j == 0)
                        {
                            m_iaDefaultFontIndex[i] = j;
                            m_aobjNewStrcuts.SetDefaultCharHeight(objNewStruct.GetHeight(), i);
                            m_aobjNewStrcuts.SetDefaultCharWidth(objNewStruct.GetWidth(), i);
                        }
                    }
                }
                /* If code page interception having taken place, since it initializes, it is reset. */
                if (0 == m_iReplacedFontCount)
                {
                    // The counter covers all rows handled so far, so this reset only happens while
                    // no row has yet replaced a device font.
                    m_iaDefaultFontIndex[i] = 0;
                }
            }
            return m_aobjNewStrcuts;

        }

        /// <summary>
        /// Copies the font type, sizes, unit and kanji values into a new extension entry; baseline,
        /// line feed, code page and registration are not copied from the device entry.
        /// </summary>
        public virtual ExtentionCharacterStruct CloneCharacterStruct(CharacterInformationStruct objStruct)
        {
            if (objStruct == null)
            {
                return null;
            }
            ExtentionCharacterStruct objCharStruct = new ExtentionCharacterStruct();
            objCharStruct.SetFontType(objStruct.GetFontType());
            objCharStruct.SetHeight(objStruct.GetHeight());
            objCharStruct.SetKanjiHeight(objStruct.GetKanjiHeight());
            objCharStruct.SetKanjiUnit(objStruct.GetKanjiUnit());
            objCharStruct.SetKanjiWidth(objStruct.GetKanjiWidth());
            objCharStruct.SetUnit(objStruct.GetUnit());
            objCharStruct.SetWidth(objStruct.GetWidth());

            return objCharStruct;
        }

        /// <summary>
        /// Copies every per-station setting for the 5 stations, then adds code pages from slots 0
        /// to 2 of each table row; it reads m_aobjStrcuts, so InitInstance must have run.
        /// </summary>
        public virtual ExtentionFontDeviceCapabilityStruct CloneDeviceCapabilityStruct(DeviceCapabilityStruct objStruct)
        {
            ExtentionFontDeviceCapabilityStruct objClStruct = new ExtentionFontDeviceCapabilityStruct();
            for (int i = 0; i < 5; i++)
            {
                objClStruct.SetBaseLineDots(objStruct.GetBaseLineDots(i), i);
                objClStruct.SetCapAlignment(objStruct.GetCapAlignment(i), i);
                objClStruct.SetCapLeftMargin(objStruct.GetCapLeftMargin(i), i);
                objClStruct.SetCapReverseVideo(objStruct.GetCapReverseVideo(i), i);
                objClStruct.SetCapShading(objStruct.GetCapShading(i), i);
                objClStruct.SetCutterType(objStruct.GetCutterType(i), i);
                objClStruct.SetDefaultCharHeight(objStruct.GetDefaultCharHeight(i), i);
                objClStruct.SetDefaultCharWidth(objStruct.GetDefaultCharWidth(i), i);
                objClStruct.SetDistanceHeadToCutter(objStruct.GetDistanceHeadToCutter(i), i);
                objClStruct.SetDistanceStampToCutter(objStruct.GetDistanceStampToCutter(i), i);
                objClStruct.SetFixedKanjiFont(objStruct.GetFixedKanjiFont(i), i);
                objClStruct.SetHeadType(objStruct.GetHeadType(i), i);
                objClStruct.SetKanjiFontNumber(objStruct.GetKanjiFontNumber(i), i);
                objClStruct.SetLineSpacingMax(objStruct.GetLineSpacingMax(i), i);
                objClStruct.SetLineSpacingMin(objStruct.GetLineSpacingMin(i), i);
                objClStruct.SetMaxPageHeight(objStruct.GetMaxPageHeight(i), i);
                objClStruct.SetMaxTimesFontHeight(objStruct.GetMaxTimesFontHeight(i), i);
                objClStruct.SetMaxTimesFontWidth(objStruct.GetMaxTimesFontWidth(i), i);
                objClStruct.SetPrintDpiX(objStruct.GetPrintDpiX(i), i);
                objClStruct.SetPrintDpiY(objStruct.GetPrintDpiY(i), i);
                objClStruct.SetReverseFeedMax(objStruct.GetReverseFeedMax(i), i);
                objClStruct.SetStationPresent(objStruct.GetStationPresent(i), i);
                objClStruct.SetUnderLineThicknessMax(objStruct.GetUnderLineThicknessMax(i), i);
                //Set Codepage.
                for (int j = 0; j < 3; j++)
                {
                    // Only filled slots set a flexible code page, so empty slots keep whatever the
                    // new struct holds by default.
                    if (m_aobjStrcuts[i][j] != null)
                    {
                        objClStruct.SetFlexibleFontCodePage(i, j, m_aobjStrcuts[i][j].GetCodePage());
                    }
                }
            }
            objClStruct.SetTwoByteCharacter(objStruct.GetTwoByteCharacter());
            return objClStruct;
        }

        /* get ExtentionCharacterStruct */
        public virtual ExtentionCharacterStruct GetCharacterStruct(
            int iStationIndex, int iFontType)
        {
            // Only the row of iStationIndex is searched, slot by slot.
            int i = iStationIndex;
            // Returns the first slot whose registration matches, or null if none does; since
            // InitInstance stores registration 1 at slot 0, asking for 1 finds slot 0. The station
            // index must be 0 to 4.
            for (int j = 0; j < m_aobjStrcuts[i].Length; j++)
            {
                if (m_aobjStrcuts[i][j] != null
                    && m_aobjStrcuts[i][j].GetRegisterd() == iFontType)
                {
                    return m_aobjStrcuts[i][j];
                }
            }

            return null;
        }

        public virtual bool IsFlexibleFontAvailableReplaced(int iStationIndex)
        {
            // The stations table exists only after InitInstance has run, so a count of 0 is
            // checked first to avoid reading a null or empty table.
            if (0 == m_iFontCount)
            {
                return false;
            }
            // True as soon as any slot of the row holds registration 1, 2 or 3.
            for (int i = 0; i < m_aobjStrcuts[iStationIndex].Length; i++)
            {
                if ((m_aobjStrcuts[iStationIndex][i] != null
                    && (m_aobjStrcuts[iStationIndex][i].GetRegisterd() == 1
                    || m_aobjStrcuts[iStationIndex][i].GetRegisterd() == 2
                    || m_aobjStrcuts[iStationIndex][i].GetRegisterd() == 3)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the slots of the row holding registration 1, 2 or 3, or returns 0 when there are
        /// no fonts; for example a row with fonts in slots 0 and 2 gives 2.
        /// </summary>
        public virtual int GetFlexibleFontAvailableReplaced(int iStation)
        {
            int iIndex = 0;

            if (0 == m_iFontCount)
            {
                return iIndex;
            }

            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if ((m_aobjStrcuts[iStation][i] != null
                    && (m_aobjStrcuts[iStation][i].GetRegisterd() == 1
                    || m_aobjStrcuts[iStation][i].GetRegisterd() == 2
                    || m_aobjStrcuts[iStation][i].GetRegisterd() == 3)))
                {
                    iIndex++;
                }
            }
            return iIndex;
        }

        /// <summary>
        /// True when any slot of the row holds registration 128 or 129, checked after the font
        /// count like the other queries.
        /// </summary>
        public virtual bool IsFlexibleFontAvailableExtended(int iStation)
        {
            if (0 == m_iFontCount)
            {
                return false;
            }
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if ((m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 128)
                    || (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 129))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the slots of the row with registration 128 or 129.
        /// </summary>
        public virtual int GetFlexibleFontAvailableExtended(int iStation)
        {
            int iIndex = 0;
            if (0 == m_iFontCount)
            {
                return iIndex;
            }
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if ((m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 128)
                    || (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 129))
                {
                    iIndex++;
                }
            }
            return iIndex;
        }

        /// <summary>
        /// Returns the code pages of registration 1 to 3 fonts in one row, in slot order, or null
        /// when there are no fonts.
        /// </summary>
        public virtual int[] GetFlexibleOnlyCodepage(int iStation)
        {
            if (0 == m_iFontCount)
            {
                return null;
            }
            // Scratch array of 35 entries, where slot i keeps the code page of slot i and 0 marks
            // slots without such a font.
            int[] listSub = new int[35];
            int j = 0;

            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if ((m_aobjStrcuts[iStation][i] != null
                    && (m_aobjStrcuts[iStation][i].GetRegisterd() == 1
                    || m_aobjStrcuts[iStation][i].GetRegisterd() == 2
                    || m_aobjStrcuts[iStation][i].GetRegisterd() == 3)))
                {
                    listSub[i] = m_aobjStrcuts[iStation][i].GetCodePage();
                    j++;
                }
                else
                {
                    listSub[i] = 0;
                }
            }

            // Compacts the nonzero entries; for example a row with code page 1252 in slot 0 and
            // 437 in slot 2 gives {1252, 437}.
            int[] listAfter = new int[j];
            int k = 0;
            for (int i = 0; i < listSub.Length; i++)
            {
                if (listSub[i] != 0)
                {
                    listAfter[k] = listSub[i];
                    k++;
                }
            }

            return listAfter;
        }

        /// <summary>
        /// Looks at every accepted font regardless of station, returning true if any has
        /// registration 64 or 65.
        /// </summary>
        public virtual bool IsExtendCodepageAvailable()
        {
            if (0 == m_iFontCount)
            {
                return false;
            }
            for (int i = 0; i < m_iaFontRegisterd.Length; i++)
            {
                if (m_iaFontRegisterd[i] == 64
                    || m_iaFontRegisterd[i] == 65)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the slots of one row that hold registration 64 or 65.
        /// </summary>
        public virtual int GetExtendCodepageAvailable(int iStation)
        {
            int iIndex = 0;
            if (0 == m_iFontCount)
            {
                return iIndex;
            }
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 64)
                {
                    iIndex++;
                }
                else if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 65)
                {
                    iIndex++;
                }
            }

            return iIndex;
        }

        /// <summary>
        /// Returns the code page of one row and slot, with -1 meaning no fonts or an empty slot.
        /// </summary>
        public virtual int GetPrintableCharacterSet(
            int iStationIndex, int iFontIndex)
        {
            if (0 == m_iFontCount)
            {
                return -1;
            }
            if (m_aobjStrcuts[iStationIndex] == null)
            {
                return -1;
            }
            if (m_aobjStrcuts[iStationIndex][iFontIndex] == null)
            {
                return -1;
            }
            return m_aobjStrcuts[iStationIndex][iFontIndex].GetCodePage();
        }

        /// <summary>
        /// Builds the sorted list of usable character sets. With no fonts it is the device list
        /// itself. When every device font was replaced on a device that is not multi-station, it
        /// lists the extension code pages, the device's 932, 936 and 950, and 997. Otherwise it
        /// merges the device list, the blank-page set and the extension code pages.
        /// </summary>
        public virtual int[] GetPrintableCharacterSet()
        {
            int[] iArry = null;
            int j;
            if (0 == m_iFontCount)
            {
                iArry = m_iaDeviceOriginalCharacterSet;
            }
            else
            {
                // The first branch needs at least one replacement, a replacement for each device
                // font counted, and the multi-station flag cleared.
                if (0 != m_iReplacedFontCount
                    && m_iReplacedFontCount == m_ibOriginalFontCont
                    && !m_bMultiStation)
                {
                    int iRet = 0;
                    int iCountMax = 35;
                    // A fixed list of 35 entries with -1 marking free places; new values go into
                    // the first free place.
                    int[] iaCharactersetList = new int[iCountMax];
                    for (int i = 0; i < iaCharactersetList.Length; i++)
                    {
                        iaCharactersetList[i] = -1;
                    }
                    for (int i = 0; i < m_iaExtendedCharSet.Length; i++)
                    {
                        /* If a duplicate value exists, it does not add to the codepagelist. */
                        bool bIsContinue = false;
                        // Skips a code page already placed in the list.
                        for (j = 0; j < iaCharactersetList.Length; j++)
                        {
                            if (m_iaExtendedCharSet[i] == iaCharactersetList[j])
                            {
                                bIsContinue = true;
                                break;
                            }
                        }
                        if (bIsContinue)
                        {
                            continue;
                        }

                        /* If blank page and the same value exists, continue. */
                        for (j = 0; j < m_iaExtendedPlankPage.Length; j++)
                        {
                            if (m_iaExtendedPlankPage[j] == m_iaExtendedCharSet[i])
                            {
                                bIsContinue = true;
                                break;
                            }
                        }
                        if (bIsContinue)
                        {
                            continue;
                        }

                        /* Save to the codepagelist. */
                        for (j = 0; j < iaCharactersetList.Length; j++)
                        {
                            if (iaCharactersetList[j] == -1)
                            {
                                iaCharactersetList[j] = m_iaExtendedCharSet[i];
                                break;
                            }
                        }
                        // iRet counts placed values so the result array can be sized without a
                        // second scan.
                        iRet++;
                    }

                    // For example extension code pages {1252, 437} with blank pages {437} and
                    // device sets {932, 1252} place 1252 and then 932, and with the value set
                    // below the sorted result is {932, 997, 1252}.
                    for (int i = 0; i < m_iaDeviceOriginalCharacterSet.Length; i++)
                    {
                        /* Only the codepages 932, 936 and 950 of the device original are added. */
                        if (m_iaDeviceOriginalCharacterSet[i] != 932
                            && m_iaDeviceOriginalCharacterSet[i] != 936
                            && m_iaDeviceOriginalCharacterSet[i] != 950)
                        {
                            continue;
                        }

                        /* Add the codepagelist of Device original. */
                        for (int j2 = 0; j2 < iaCharactersetList.Length; j2++)
                        {
                            if (iaCharactersetList[j2] == -1)
                            {
                                iaCharactersetList[j2] = m_iaDeviceOriginalCharacterSet[i];
                                break;
                            }
                        }
                        iRet++;
                    }

                    /* Add Unicode. */
                    iaCharactersetList[iaCharactersetList.Length - 1] = 997;
                    iRet++;
                    // Only entries that are not -1 are copied, in list order; the sort at the end
                    // orders them.
                    iArry = new int[iRet];
                    iRet = 0;
                    for (int i = 0; i < iaCharactersetList.Length; i++)
                    {
                        if (iaCharactersetList[i] != -1)
                        {
                            iArry[iRet] = iaCharactersetList[i];
                            iRet++;
                        }

                    }
                    
                }
                else
                {
                    // The font count is nonzero here, so the blank set is an array, not null.
                    int[] iaExtendedBlankSet = GetExtendedCharacterSetBlank();
                    // Sized for all three sources; m counts the entries copied so far and marks
                    // where extension code pages are appended.
                    int[] iaExtendedBlankSet_multi = new int[m_iaDeviceOriginalCharacterSet.Length + m_iaExtendedCharSet.Length + iaExtendedBlankSet.Length];
                    int m = 0;
                    for (int i = 0; i < iaExtendedBlankSet.Length; i++)
                    {
                        iaExtendedBlankSet_multi[i] = iaExtendedBlankSet[i];
                        ++m;
                    }
                    for (int i = 0; i < m_iaDeviceOriginalCharacterSet.Length; i++)
                    {
                        iaExtendedBlankSet_multi[i] = m_iaDeviceOriginalCharacterSet[i];
                        ++m;
                    }
                    for (int i = 0; i < m_iaExtendedCharSet.Length; i++)
                    {
                        bool flag = false;
                        // An extension code page already in the merged array is not added again.
                        for (int j3 = 0; j3 < iaExtendedBlankSet_multi.Length; j3++)
                        {
                            if (m_iaExtendedCharSet[i] == iaExtendedBlankSet_multi[j3])
                            {
                                flag = true;
                                break;
                            }
                        }
                        // In the multi-station case with every device font replaced, blank-page
                        // code pages are also kept out.
                        if (this.m_iReplacedFontCount != 0
                            && this.m_iReplacedFontCount == this.m_ibOriginalFontCont
                            && (this.m_bMultiStation && !flag))
                        {
                            for (int k = 0; k < this.m_iaExtendedPlankPage.Length; k++)
                            {
                                if (this.m_iaExtendedPlankPage[k] == this.m_iaExtendedCharSet[i])
                                {
                                    flag = true;
                                    break;
                                }
                            }
                        }
                        if (!flag)
                        {
                            iaExtendedBlankSet_multi[m] = this.m_iaExtendedCharSet[i];
                            m++;
                        }
                    }

                    // Trims to the m entries actually used.
                    int[] subCharacels = new int[m];
                    j = 0;
                    while (j < m)
                    {
                        subCharacels[j] = iaExtendedBlankSet_multi[j];
                        j++;
                    }
                    iArry = subCharacels;
                }
            }

            // Both branches and the no-font case return ascending order.
            System.Array.Sort<int>(iArry);
            return iArry;
        }

        /// <summary>
        /// Collects code pages of table entries with registration 64 or 65 across all rows and
        /// slots, sorted, or returns null when there are no fonts.
        /// </summary>
        public virtual int[] GetExtendedCharacterSetBlank()
        {
            if (0 == m_iFontCount)
            {
                return null;
            }

            // A scratch array of 35 entries, with j counting matches; the first j entries are
            // copied out and sorted.
            int[] iArry1 = new int[35];
            int j = 0;

            for (int i = 0; i < m_aobjStrcuts.Length; i++)
            {
                if (m_aobjStrcuts[i] != null)
                {
                    for (int k = 0; k < m_aobjStrcuts[i].Length; k++)
                    {
                        if (m_aobjStrcuts[i][k] != null)
                        {
                            if (m_aobjStrcuts[i][k].GetRegisterd() == 64
                                || m_aobjStrcuts[i][k].GetRegisterd() == 65)
                            {
                                iArry1[i] = m_aobjStrcuts[i][k].GetCodePage();
                                j++;
                            }
                        }
                    }
                }
            }
            int[] iArry2 = new int[j];
            for (int i = 0; i <  j; i++)
            {
                iArry2[i] = iArry1[i];
            }
            System.Array.Sort<int>(iArry2);
            return iArry2;
        }

        /// <summary>
        /// Returns the field's array itself, not a copy, so a change by the caller changes this
        /// object's list.
        /// </summary>
        public int[] GetExtendedBlankSet()
        {
            return this.m_iaExtendedPlankPage;
        }

        /// <summary>
        /// For each font slot 0 to 4 of the station in the merged capability, divides the line
        /// width by the font width and returns the counts in ascending order. For example widths 12
        /// and 24 with a line width of 576 give 48 and 24, returned as {24, 48}.
        /// UpdateCapabilityStruct must have run first.
        /// </summary>
        public virtual int[] GetLineCharsList(int iStationIndex,
            int iLineWidth)
        {
            int[] iPageCharCount = new int[5];
            int iLineWidthTemp = 0;
            int k = 0;
            for (int i = 0; i < 5; i++)
            {
                if (m_aobjNewStrcuts.GetFontInfo(i, iStationIndex) != null)
                {
                    iLineWidthTemp = m_aobjNewStrcuts.GetFontInfo(i, iStationIndex).GetWidth();

                    // Slots with no width are skipped, so the division never uses zero.
                    if (iLineWidthTemp > 0)
                    {
                        iPageCharCount[k] = iLineWidthTemp;
                        k++;
                    }
                }
            }
            int[] iArry = new int[k];
            for (int i = 0; i < k; i++)
            {

                // Integer division drops the remainder; 580 / 24 also gives 24.
                iArry[i] = iLineWidth / iPageCharCount[i];
            }
            System.Array.Sort<int>(iArry);

            return iArry;
        }

        /// <summary>
        /// Value types are 1 width, 2 height, 3 baseline, 4 line feed, 5 registration and 6 code
        /// page; any other type returns 0.
        /// </summary>
        public virtual int GetDefaultFontValue(int iStationIndex, int iValueType)
        {
            int iRet = 0;
            CharacterInformationStruct objFont = null;
            switch (iValueType)
            {
                case 1:
                    // Every value type reads the capability slot at m_iaDefaultFontIndex directly.
                    iRet = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex).GetWidth();
                    break;
                case 2:
                    iRet = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex).GetHeight();
                    break;
                case 3:
                    objFont = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    // Types 3 to 6 exist only on extension entries, so a device entry of another
                    // type gives 0.
                    if (objFont != null && objFont is ExtentionCharacterStruct)
                    {
                        iRet = ((ExtentionCharacterStruct)objFont).GetBaseLine();
                    }
                    break;
                case 4:
                    objFont = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if (objFont != null && objFont is ExtentionCharacterStruct)
                    {
                        iRet = ((ExtentionCharacterStruct)objFont).GetLineFeed();
                    }
                    break;
                case 5:
                    objFont = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if (objFont != null && objFont is ExtentionCharacterStruct)
                    {
                        iRet = ((ExtentionCharacterStruct)objFont).GetRegisterd();
                    }
                    break;
                case 6:
                    objFont = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if (objFont != null && objFont is ExtentionCharacterStruct)
                    {
                        iRet = ((ExtentionCharacterStruct)objFont).GetCodePage();
                    }
                    break;
                default:
                    //Nothing to do
                    break;
            }
            return iRet;
        }

        /// <summary>
        /// Reads one value of the table entry for a station row and registration, with the same
        /// value type numbers as GetDefaultFontValue; unlike that method it reads the parsed table,
        /// not the merged capability.
        /// </summary>
        public virtual int GetRegistFontValue(int iStationIndex, int iRegistType, int iValueType)
        {
            int iRet = 0;
            // Registrations 129, 64 and 65 map to slots 4 to 6, which InitInstance never fills, so
            // they give 0 here.
            ExtentionCharacterStruct objFont = m_aobjStrcuts[iStationIndex][ConvertFontTypeToFontIndex(iRegistType)];
            if (objFont == null)
            {
                return iRet;
            }
            switch (iValueType)
            {
                case 1:
                    // The slot is taken from iRegistType; an empty slot gives 0.
                    iRet = objFont.GetWidth();
                    break;
                case 2:
                    iRet = objFont.GetHeight();
                    break;
                case 3:
                    iRet = objFont.GetBaseLine();
                    break;
                case 4:
                    iRet = objFont.GetLineFeed();
                    break;
                case 5:
                    iRet = objFont.GetRegisterd();
                    break;
                case 6:
                    iRet = objFont.GetCodePage();
                    break;
            }
            return iRet;
        }

        /// <summary>
        /// Selects the merging branch of GetPrintableCharacterSet when true; it must be set before
        /// that method is called to take effect.
        /// </summary>
        public virtual void SetDeviceMultiStation(bool bValue)
        {
            this.m_bMultiStation = bValue;
        }

    }
}
