/*
 * Checks a printer's extension-font settings, stores them, and answers font and code-page queries
 * from them. InitInstance parses comma-separated lists with one value per font and range-checks
 * each value. If any value fails, it rejects the whole set. Otherwise it places fonts of
 * registered type 1, 2, 3 or 128 into a table of five station rows by seven type slots and
 * collects their code pages. UpdateCapabilityStruct then merges that table into a copy of a
 * DeviceCapabilityStruct and picks a default font per row; GetLineCharsList and
 * GetDefaultFontValue read that merged copy, so it must run first. Most query methods return
 * false, 0, -1 or null while the font count is zero, the state every failed InitInstance leaves.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    /// <summary>
    /// ????????????????????????????????????????????????????????????
    /// </summary>
    public class ExtentionFontHelper
    {
        /// <summary>
        /// ?????????????????
        /// </summary>
        private int m_iFontCount;

        /// <summary>
        /// ????????????????????????????
        /// </summary>
        private int[] m_iaFontHeight;
        /// <summary>
        /// ????????????????????
        /// </summary>
        private int[] m_iaFontWidth;
        /// <summary>
        /// ??????????????????????????????
        /// </summary>
        private int[] m_iaFontBaseLine;
        /// <summary>
        /// ????????????????????????????
        /// </summary>
        private int[] m_iaFontLineFeed;
        /// <summary>
        /// ????????????????????????????
        /// </summary>
        private int[] m_iaFontCodePage;
        /// <summary>
        /// ??????????????????????
        /// </summary>
        private int[] m_iaFontRegisterd;
        /// <summary>
        /// ????????????????????
        /// </summary>
        private int[] m_iaFontStation;
        /// <summary>
        /// ??????????????????????
        /// </summary>
        private int[] m_iaDeviceOriginalCharacterSet;
        /// <summary>
        /// ??????????????????????
        /// </summary>
        private int m_ibOriginalFontCont;

        /// <summary>
        /// ???????????????5*7????
        /// </summary>
        private int[] m_iaExtendedCharSet = new int[0];

        /// <summary>
        /// ????????0x80
        /// </summary>
        private int[] m_iaExtendedPlankPage = new int[0];

        /// <summary>
        /// ?????????????????????
        /// </summary>
        private int m_iReplacedFontCount;

        /// <summary>
        /// ????????????
        /// </summary>
        private ExtentionCharacterStruct[][] m_aobjStrcuts;

        /// <summary>
        /// ???????????????
        /// </summary>
        private ExtentionFontDeviceCapabilityStruct m_aobjNewStrcuts;

        /// <summary>
        /// ???????????????????
        /// </summary>
        private int[] m_iaDefaultFontIndex;

        /// <summary>
        /// ???????????????????
        /// </summary>
        private bool m_bMultiStation;

        /// <summary>
        /// ????????????
        /// </summary>
        public ExtentionFontHelper()
        {
        }
        /// <summary>
        /// ?????????
        /// </summary>
        /// <param name="strExFontCount">?????????????????</param>
        /// <param name="strExFontHeight">?????????????????</param>
        /// <param name="strExFontWidth">?????????????????</param>
        /// <param name="strExFontBaseLine">????????????????????</param>
        /// <param name="strExFontLineFeed">??????????????????</param>
        /// <param name="strExFontCodePage">?????????????</param>
        /// <param name="strExFontRegisterd">?????????????????</param>
        /// <param name="strExFontStation">?????????????????</param>
        /// <param name="iaCharacterSetList">?????????????????????</param>
        public virtual void InitInstance(
            string strExFontCount,
            string strExFontHeight,
            string strExFontWidth,
            string strExFontBaseLine,
            string strExFontLineFeed,
            string strExFontCodePage,
            string strExFontRegisterd,
            string strExFontStation,
            int[] iaCharacterSetList)
        {
            //?????????????????????????
            if (iaCharacterSetList != null)
            {
                // The device's own code-page list is stored before any validation, so it survives
                // even when the font settings are rejected below. A null argument leaves a list
                // stored earlier, for example by SetCharacterSetList, in place.
                m_iaDeviceOriginalCharacterSet = iaCharacterSetList;
            }

            // All eight setting strings must be present. If any is null, the helper reports zero
            // extension fonts and returns before the table is built, so the query methods that
            // test the count take their empty paths.
            if (     strExFontCount == null
                || strExFontHeight == null
                || strExFontWidth == null
                || strExFontBaseLine == null
                || strExFontLineFeed == null
                || strExFontCodePage == null
                || strExFontRegisterd == null
                || strExFontStation == null )
            {
                m_iFontCount = 0;
                return;
            }

            //?????????
            try
            {
                // The font count drives every length check that follows. A value int.Parse cannot
                // read, such as "abc" or a number too large for an int, lands in the catch and
                // leaves the count at zero.
                m_iFontCount = int.Parse(strExFontCount);
            }
            catch
            {
                // An unreadable count rejects all settings in the same way as a missing string.
                m_iFontCount = 0;
                return;
            }

            //???1???????????????
            if (m_iFontCount <= 0)
            {
                // A count of zero or a negative count is treated like missing settings, so at
                // least one font is needed to go on.
                m_iFontCount = 0;
                return;
            }

            //??????????????????????????????????
            //,??????????
            string[] saHeights = strExFontHeight.Split(',');
            // Each list must hold exactly one entry per font, so "24,16" goes with a count of 2. A
            // trailing comma, as in "24,16,", yields a third empty entry and fails the length
            // check below.
            string[] saWidth = strExFontWidth.Split(',');
            string[] saBaseLine = strExFontBaseLine.Split(',');
            string[] saLineFeed = strExFontLineFeed.Split(',');
            string[] saCodePage = strExFontCodePage.Split(',');
            string[] saRegisterd = strExFontRegisterd.Split(',');
            string[] saStation = strExFontStation.Split(',');

            //?????FontCount??
            if (    saHeights == null || saHeights.Length != m_iFontCount
                 || saWidth == null || saWidth.Length != m_iFontCount
                 || saBaseLine == null || saBaseLine.Length != m_iFontCount
                 || saLineFeed == null || saLineFeed.Length != m_iFontCount
                 || saCodePage == null || saCodePage.Length != m_iFontCount
                 || saRegisterd == null || saRegisterd.Length != m_iFontCount
                 || saStation == null || saStation.Length != m_iFontCount
            )
            {
                // Any list whose entry count differs from the font count rejects the whole set.
                // For example, a count of 3 with the width list "12,24" ends here with zero fonts.
                m_iFontCount = 0;
                return;
            }

            //?????int?????
            int[] iaFontHeight = new int[m_iFontCount];
            // Parsed values are first collected in local arrays, one per list, so the member
            // arrays are only reallocated once every list has the right length.
            int[] iaFontWidth = new int[m_iFontCount];
            int[] iaFontBaseLine = new int[m_iFontCount];
            int[] iaFontLineFeed = new int[m_iFontCount];
            int[] iaFontCodePage = new int[m_iFontCount];
            int[] iaFontRegisterd = new int[m_iFontCount];
            int[] iaFontStation = new int[m_iFontCount];

            //??????????????
            bool[] blChecked = new bool[m_iFontCount];

            //??????????true
            for (int i = 0; i < blChecked.Length; i++)
            {
                // Each font starts out valid. The seven parsing loops below can only clear its
                // flag, never set it again, so one bad value in any list marks that font as
                // rejected.
                blChecked[i] = true;
            }

            //????????
            int ix = 0;

            //??????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                // Each list is parsed in its own loop over all fonts, and a failure in one font
                // does not stop the others from being checked. Heights must parse and lie within 8
                // to 32 inclusive.
                try
                {
                    iaFontHeight[ix] = int.Parse(saHeights[ix]);

                    //?????????? 8-32??????
                    if (iaFontHeight[ix] < 8
                        || iaFontHeight[ix] > 32)
                    {
                        // For example, 7 or 33 clears the flag here, while 8 and 32 pass.
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    // A FormatException or OverflowException from int.Parse lands here. The entry
                    // stays 0 and the font is rejected, but the loop goes on with the next font.
                    blChecked[ix] = false;
                }
            }

            //?????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                try
                {
                    // Widths use the same inclusive range of 8 to 32 as heights.
                    iaFontWidth[ix] = int.Parse(saWidth[ix]);

                    //?????? 8-32??????
                    if (iaFontWidth[ix] < 8
                        || iaFontWidth[ix] > 32)
                    {
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    blChecked[ix] = false;
                }
            }

            //??????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                try
                {
                    // Baselines must lie within 1 to 32. Unlike height and width, values from 1 to
                    // 7 are allowed, and the baseline is never compared with the font's height.
                    iaFontBaseLine[ix] = int.Parse(saBaseLine[ix]);

                    //??????1-32??????
                    if (iaFontBaseLine[ix] < 1
                        || iaFontBaseLine[ix] > 32)
                    {
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    blChecked[ix] = false;
                }
            }

            //??????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                try
                {
                    // This loop relies on the heights parsed earlier. The line feed must be at
                    // least the font height and at most 255, so a font 24 high accepts line feeds
                    // 24 to 255.
                    iaFontLineFeed[ix] = int.Parse(saLineFeed[ix]);

                    //?????? ???????????? 255????
                    if (iaFontHeight[ix] > iaFontLineFeed[ix] || iaFontLineFeed[ix] > 255)
                    {
                        // If the height failed to parse, its entry is 0 and the font is already
                        // rejected, so this test adds nothing in that case.
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    blChecked[ix] = false;
                }
            }

            //????????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                try
                {
                    // Code pages must fit within 0 to 65535, and 0 itself passes.
                    iaFontCodePage[ix] = int.Parse(saCodePage[ix]);

                    //?????????? 0-65535????
                    if (iaFontCodePage[ix] < 0 || iaFontCodePage[ix] > 65535)
                    {
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    blChecked[ix] = false;
                }
            }

            //??????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                try
                {
                    // Only the seven registered types 1, 2, 3, 64, 65, 128 and 129 pass. Each of
                    // them has its own slot in ConvertFontTypeToFontIndex.
                    iaFontRegisterd[ix] = int.Parse(saRegisterd[ix]);

                    // ?????? 1-3?64-65?128-129 ????
                    if (iaFontRegisterd[ix] != 1
                        && iaFontRegisterd[ix] != 2
                        && iaFontRegisterd[ix] != 3
                        && iaFontRegisterd[ix] != 64
                        && iaFontRegisterd[ix] != 65
                        && iaFontRegisterd[ix] != 128
                        && iaFontRegisterd[ix] != 129)
                    {
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    blChecked[ix] = false;
                }
            }

            //???????
            for (ix = 0; ix < m_iFontCount; ix++)
            {
                try
                {
                    // The station value is a bit mask. It must be non-negative and have at least
                    // one of the bits 1, 2, 4 or 8 set, so 16 alone fails while 17 passes because
                    // of bit 1.
                    iaFontStation[ix] = int.Parse(saStation[ix]);

                    //????????
                    if (iaFontStation[ix] < 0)
                    {
                        blChecked[ix] = false;
                    }
                    // Higher bits are tolerated as long as one of the four low bits is set. Only
                    // those four bits are read when the table is built below.
                    if ((iaFontStation[ix] & 1) != 1
                        && (iaFontStation[ix] & 2) != 2
                        && (iaFontStation[ix] & 4) != 4
                        && (iaFontStation[ix] & 8) != 8)
                    {
                        blChecked[ix] = false;
                    }
                }
                catch
                {
                    blChecked[ix] = false;
                }
            }

            //???????????????????
            m_iaFontHeight = new int[m_iFontCount];
            // The member arrays are allocated afresh for the new count. They are filled one font
            // at a time by the loop below, in input order.
            m_iaFontWidth = new int[m_iFontCount];
            m_iaFontBaseLine = new int[m_iFontCount];
            m_iaFontLineFeed = new int[m_iFontCount];
            m_iaFontCodePage = new int[m_iFontCount];
            m_iaFontRegisterd = new int[m_iFontCount];
            m_iaFontStation = new int[m_iFontCount];

            //?????????????
            //???????0????????1?2?????3
            //??????5*7,10*10,10*15
            //????????2????,? 3,4??,5??,6??,7??,8??,9??,10??,11??,12
            //????????????????
            //???0????0??
            m_aobjStrcuts = new ExtentionCharacterStruct[5][];
            // Five station rows of seven slots each. A slot index is what
            // ConvertFontTypeToFontIndex returns for the registered type. The station bits 2, 4, 1
            // and 8 select rows 0, 1, 2 and 3, so row 4 is not filled here.
            m_aobjStrcuts[0] = new ExtentionCharacterStruct[7];
            m_aobjStrcuts[1] = new ExtentionCharacterStruct[7];
            m_aobjStrcuts[2] = new ExtentionCharacterStruct[7];
            m_aobjStrcuts[3] = new ExtentionCharacterStruct[7];
            m_aobjStrcuts[4] = new ExtentionCharacterStruct[7];

            //?????????
            ix = 0;

            //???
            int n = 0;

            //??
            int m = 0;

            //????????
            for (n = 0; n < m_iFontCount; n++)
            {
                //???????????
                if (blChecked[n] == false)
                {
                    // The first rejected font ends initialisation with a count of zero. Fonts
                    // before it have already been placed, but the methods that test the count then
                    // return their empty results.
                    m_iFontCount = 0;
                    return;
                }

                //????????
                m_iaFontHeight[ix] = iaFontHeight[n];
                // ix advances once per pass, just like n, so both indexes name the same font. That
                // is why the member arrays and the local arrays can be mixed freely in the steps
                // below.
                m_iaFontWidth[ix] = iaFontWidth[n];
                m_iaFontBaseLine[ix] = iaFontBaseLine[n];
                m_iaFontLineFeed[ix] = iaFontLineFeed[n];
                m_iaFontCodePage[ix] = iaFontCodePage[n];
                m_iaFontRegisterd[ix] = iaFontRegisterd[n];
                m_iaFontStation[ix] = iaFontStation[n];

                //??????????????????????????
                int stationIndex = 0;
                // fontType keeps the value from the last row handled for this font. Validation has
                // already guaranteed that at least one of the four station bits is set.
                int fontType = 0;

                //???????????????
                if ((m_iaFontStation[ix] & 1) == 1)
                {
                    // Bit 1 puts the font into row 2. A font whose mask has several bits gets a
                    // separate struct in each row; a mask of 5, for example, fills rows 2 and 1.
                    ExtentionCharacterStruct objStruct = new ExtentionCharacterStruct();
                    stationIndex = 2;

                    //???????????????5*7????????????
                    fontType = ConvertFontTypeToFontIndex(iaFontRegisterd[n]);
                    // Only slots 0 to 3, that is registered types 1, 2, 3 and 128, are stored in
                    // the table. Types 129, 64 and 65 map to slots 4, 5 and 6 and are not stored.
                    if (fontType < 4)
                    {
                        objStruct.SetBaseLine(m_iaFontBaseLine[n]);
                        objStruct.SetCodePage(m_iaFontCodePage[n]);
                        objStruct.SetFontType(fontType);
                        objStruct.SetHeight(m_iaFontHeight[n]);
                        objStruct.SetLineFeed(m_iaFontLineFeed[n]);
                        // The number is the font's position n in the input lists, and the unit is
                        // fixed at 0 for every extension font.
                        objStruct.SetNumber(n);
                        objStruct.SetRegisterd(iaFontRegisterd[n]);
                        // The station kept in the struct is the row index, here 2, not the input
                        // bit value 1.
                        objStruct.SetStation(2);
                        objStruct.SetUnit(0);
                        objStruct.SetWidth(m_iaFontWidth[n]);

                        // Each type owns a single slot, so a later font with the same registered
                        // type on the same row replaces this one.
                        m_aobjStrcuts[stationIndex][fontType] = objStruct;
                    }

                    // Fonts of types 64 and 65 (slots 5 and 6) record their code page in the
                    // blank-page list. GetPrintableCharacterSet uses that list to leave such pages
                    // out.
                    if (fontType == 5 || fontType == 6)
                    {
                        //???????0?????
                        AddExtendedBlankPage(m_iaFontCodePage[n]);
                    }
                    //??????
                    AddExtendedCodepage(m_iaFontCodePage[n]);
                }

                //???????MICR???
                if ((m_iaFontStation[ix] & 2) == 2)
                {
                    ExtentionCharacterStruct objStruct = new ExtentionCharacterStruct();
                    // Bit 2 selects row 0. The steps below repeat the row-2 steps for this row,
                    // with the station set to 0.
                    stationIndex = 0;

                    //???????????????5*7????????????
                    fontType = ConvertFontTypeToFontIndex(iaFontRegisterd[n]);
                    if (fontType < 4)
                    {
                        objStruct.SetBaseLine(m_iaFontBaseLine[n]);
                        objStruct.SetCodePage(m_iaFontCodePage[n]);
                        objStruct.SetFontType(fontType);
                        objStruct.SetHeight(m_iaFontHeight[n]);
                        objStruct.SetLineFeed(m_iaFontLineFeed[n]);
                        objStruct.SetNumber(n);
                        objStruct.SetRegisterd(iaFontRegisterd[n]);
                        objStruct.SetStation(0);
                        objStruct.SetUnit(0);
                        objStruct.SetWidth(m_iaFontWidth[n]);

                        m_aobjStrcuts[stationIndex][fontType] = objStruct;
                    }

                    if (fontType == 5 || fontType ==6)
                    {
                        //???????0?????
                        AddExtendedBlankPage(m_iaFontCodePage[n]);
                    }
                    //??????
                    AddExtendedCodepage(m_iaFontCodePage[n]);
                }

                //???????????
                if ((m_iaFontStation[ix] & 4) == 4)
                {
                    ExtentionCharacterStruct objStruct = new ExtentionCharacterStruct();
                    // Bit 4 selects row 1, again repeating the same steps with the station set to
                    // 1.
                    stationIndex = 1;

                    //???????????????5*7????????????
                    fontType = ConvertFontTypeToFontIndex(iaFontRegisterd[n]);
                    if (fontType < 4)
                    {
                        objStruct.SetBaseLine(m_iaFontBaseLine[n]);
                        objStruct.SetCodePage(m_iaFontCodePage[n]);
                        objStruct.SetFontType(fontType);
                        objStruct.SetHeight(m_iaFontHeight[n]);
                        objStruct.SetLineFeed(m_iaFontLineFeed[n]);
                        objStruct.SetNumber(n);
                        objStruct.SetRegisterd(iaFontRegisterd[n]);
                        objStruct.SetStation(1);
                        objStruct.SetUnit(0);
                        objStruct.SetWidth(m_iaFontWidth[n]);

                        m_aobjStrcuts[stationIndex][fontType] = objStruct;
                    }

                    if (fontType == 5 || fontType == 6)
                    {
                        //???????0?????
                        AddExtendedBlankPage(m_iaFontCodePage[n]);
                    }
                    //??????
                    AddExtendedCodepage(m_iaFontCodePage[n]);
                }

                //?????????????
                if ((m_iaFontStation[ix] & 8) == 8)
                {
                    ExtentionCharacterStruct objStruct = new ExtentionCharacterStruct();
                    // Bit 8 selects row 3, the last row any station bit reaches.
                    stationIndex = 3;

                    //???????????????5*7????????????
                    fontType = ConvertFontTypeToFontIndex(iaFontRegisterd[n]);
                    if (fontType < 4)
                    {
                        objStruct.SetBaseLine(m_iaFontBaseLine[n]);
                        objStruct.SetCodePage(m_iaFontCodePage[n]);
                        objStruct.SetFontType(fontType);
                        objStruct.SetHeight(m_iaFontHeight[n]);
                        objStruct.SetLineFeed(m_iaFontLineFeed[n]);
                        objStruct.SetNumber(n);
                        objStruct.SetRegisterd(iaFontRegisterd[n]);
                        objStruct.SetStation(3);
                        objStruct.SetUnit(0);
                        objStruct.SetWidth(m_iaFontWidth[n]);

                        m_aobjStrcuts[stationIndex][fontType] = objStruct;
                    }

                    // As on the other rows, types 64 and 65 go to the blank-page list. The code
                    // page of every font on the row, whatever its type, then goes into the
                    // extended code-page list without duplicates.
                    if (fontType == 5 || fontType == 6)
                    {
                        //???????0?????
                        AddExtendedBlankPage(m_iaFontCodePage[n]);
                    }
                    //??????
                    AddExtendedCodepage(m_iaFontCodePage[n]);
                }
                //???
                ix++;
            }
        }
        /// <summary>
        /// ??????????
        /// </summary>
        /// <param name="iaCharacterSetList">?????????????</param>
        public virtual void SetCharacterSetList(int[] iaCharacterSetList)
        {
            //?????????????????
            m_iaDeviceOriginalCharacterSet = iaCharacterSetList;
        }
        /// <summary>
        /// ???????????????
        /// </summary>
        /// <param name="iFontRegisterd">?????</param>
        /// <returns>???</returns>
        private int ConvertFontTypeToFontIndex(int iFontRegisterd)
        {
            // A registered value outside the seven known ones falls through the switch and yields
            // slot 0, the same slot as type 1.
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
                // Types 128 and 129 get slots 3 and 4, and types 64 and 65 get slots 5 and 6. The
                // slot order is therefore not the numeric order of the types.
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
            }
            return iIndex;
        }

        /// <summary>
        /// ???????????
        /// </summary>
        /// <param name="iIndex">???</param>
        /// <returns>??????</returns>
        private int ConvertFontIndexToFontType(int iIndex)
        {
            // Reverses ConvertFontTypeToFontIndex for slots 0 to 6; for example, slot 5 gives 64.
            // Any other slot gives 0, which is not a valid registered type.
            int iFontRegisterd = 0;

            switch (iIndex)
            {
                case 0:
                    iFontRegisterd = 1;
                    break;
                case 1:
                    iFontRegisterd = 2;
                    break;
                case 2:
                    iFontRegisterd = 3;
                    break;
                case 3:
                    iFontRegisterd = 128;
                    break;
                case 4:
                    iFontRegisterd = 129;
                    break;
                case 5:
                    iFontRegisterd = 64;
                    break;
                case 6:
                    iFontRegisterd = 65;
                    break;
            }
            return iFontRegisterd;
        }

        /// <summary>
        /// ????????????????????
        /// </summary>
        /// <param name="iCodePage">?????????????</param>
        private void AddExtendedCodepage(int iCodePage)
        {
            //??????
            int len = m_iaExtendedCharSet.Length;

            //??????
            bool bMachd = false;

            //????????
            for (int i = 0; i < len; i++)
            {
                //???????????
                if(m_iaExtendedCharSet[i] == iCodePage)
                {
                    //????????
                    bMachd = true;
                    //?????????
                    break;
                }
            }

            //???????????
            if (!bMachd)
            {
                //???????????
                int[] extentionCharsets = new int[len + 1];

                //?????????????
                //?????????????????
                for (int i = 0; i < len; i++)
                {
                    // Entries are copied in their old order and the new code page goes last, so
                    // the list keeps first-seen order. Each addition allocates a new array one
                    // entry longer than before.
                    extentionCharsets[i] = m_iaExtendedCharSet[i];
                }

                //?????????????????????
                //???????????????
                extentionCharsets[len] = iCodePage;

                //???????????????
                m_iaExtendedCharSet = extentionCharsets;
            }
        }

        /// <summary>
        /// ???l??0x80??????????
        /// </summary>
        /// <param name="iBlankPage">??????????</param>
        private void AddExtendedBlankPage(int iBlankPage)
        {
            //??????
            int len = m_iaExtendedPlankPage.Length;

            //??????
            bool bMachd = false;

            //????????
            for (int i = 0; i < len; i++)
            {
                //???????????
                if (m_iaExtendedPlankPage[i] == iBlankPage)
                {
                    //????????
                    bMachd = true;
                    //?????????
                    break;
                }
            }

            //???????????
            if (!bMachd)
            {
                //???????????
                int[] extentionCharsets = new int[len + 1];

                //?????????????
                //?????????????????
                for (int i = 0; i < len; i++)
                {
                    // Uses the same append-if-absent steps as AddExtendedCodepage, applied to the
                    // blank-page list. A code page seen twice, for example from one font placed on
                    // two rows, is stored only once.
                    extentionCharsets[i] = m_iaExtendedPlankPage[i];
                }

                //?????????????????????
                //???????????????
                extentionCharsets[len] = iBlankPage;

                //???????????????
                m_iaExtendedPlankPage = extentionCharsets;
            }
        }

        /// <summary>
        /// ??????????
        /// ???whitespace????????????3??????????
        /// </summary>
        /// <param name="objStruct">DeviceCapabilityStruct</param>
        /// <returns>??????? </returns>
        public virtual ExtentionFontDeviceCapabilityStruct UpdateCapabilityStruct(DeviceCapabilityStruct objStruct)
        {
            //?????????????
            m_aobjNewStrcuts = CloneDeviceCapabilityStruct(objStruct);

            //????
            int tempWidth = 8;

            //?????????
            //?0????1????2??????,3??????...,5???,6??????
            int iStationIndex = 0;

            //???????????
            m_iaDefaultFontIndex = new int[5];

            //??????2????????
            for (int j = 0; j < m_aobjStrcuts.Length; j++)
            {
                //????????????
                for (int i = 0; i < m_aobjStrcuts[j].Length; i++)
                {
                    //??????????
                    CharacterInformationStruct  objTempStruct = objStruct.GetFontInfo(i, j);

                    // Counts every original font found in any row and slot.
                    // GetPrintableCharacterSet compares this count with the replaced-font count to
                    // tell whether every original font was replaced.
                    if (objTempStruct != null)
                    {
                        //???????????1
                        m_ibOriginalFontCont++;
                    }

                    //??????AA???????
                    ExtentionCharacterStruct objExtentionStruct = null;

                    //??????2???
                    switch (i)
                    {
                        // Slots 0, 1 and 2 look on the same row for extension fonts registered as
                        // 1, 2 and 3. Slots 3 to 6 match no case, so they keep their original
                        // font, if any, through the else branch.
                        case 0:
                            objExtentionStruct = GetCharacterStruct(j, 1);
                            iStationIndex = 0;
                            break;
                        case 1:
                            objExtentionStruct = GetCharacterStruct(j, 2);
                            iStationIndex = 1;
                            break;
                        case 2:
                            objExtentionStruct = GetCharacterStruct(j, 3);
                            iStationIndex = 2;
                            break;
                    }

                    //NULL???????????????
                    if (objExtentionStruct != null)
                    {
                        //?????????
                        objExtentionStruct.SetPrintCommand(iStationIndex);

                        // The kanji height, unit and width come from the original font when one
                        // exists, since InitInstance supplies no kanji values.
                        if (objTempStruct != null)
                        {
                            //?????????
                            //???
                            objExtentionStruct.SetKanjiHeight(objTempStruct.GetKanjiHeight());

                            //????
                            objExtentionStruct.SetKanjiUnit(objTempStruct.GetKanjiUnit());

                            //???
                            objExtentionStruct.SetKanjiWidth(objTempStruct.GetKanjiWidth());
                        }

                        //???????????
                        m_aobjNewStrcuts.SetFontInfo(objExtentionStruct,i , j);

                        // A replacement counts only when an original font sat in that slot, so
                        // placing a font into an empty slot does not raise the count.
                        if (objTempStruct != null)
                        {
                            //????????????
                            m_iReplacedFontCount++;
                        }

                        // Slot 0 always becomes the default when it holds an extension font, and
                        // it alone also sets the baseline dots. tempWidth is declared once before
                        // the row loop, so it carries the last width from an earlier row until
                        // slot 0 of this row sets it.
                        if (i == 0)
                        {
                            //???????????
                            m_iaDefaultFontIndex[j] = i;

                            //????????????
                            m_aobjNewStrcuts.SetDefaultCharHeight(objExtentionStruct.GetHeight(), j);
                            // In the else branch below, a later slot takes over whenever its width
                            // is at least the width kept so far, so a tie goes to the later slot.
                            // With widths 12 then 24, slot 1 becomes the default with width 24,
                            // while the baseline stays the one from slot 0.
                            m_aobjNewStrcuts.SetDefaultCharWidth(objExtentionStruct.GetWidth(), j);
                            m_aobjNewStrcuts.SetBaseLineDots(objExtentionStruct.GetBaseLine(), j);

                            //??????????????????????
                            tempWidth = objExtentionStruct.GetWidth();
                        }
                        else
                        {
                            //???????????????
                            if (tempWidth <= objExtentionStruct.GetWidth())
                            {
                                //???????????
                                m_iaDefaultFontIndex[j] = i;

                                //??????
                                m_aobjNewStrcuts.SetDefaultCharHeight(objExtentionStruct.GetHeight(), j);
                                //??????
                                m_aobjNewStrcuts.SetDefaultCharWidth(objExtentionStruct.GetWidth(), j);

                                //????
                                tempWidth = objExtentionStruct.GetWidth();
                            }
                        }
                    }
                    else  //??????NULL???????
                    {
                        //???2???
                        if (objTempStruct != null)
                        {
                            // Without an extension font, the original is cloned so that the merged
                            // struct holds its own object. Its print command is set to the slot
                            // index, the same value a replacement gets.
                            ExtentionCharacterStruct  clone =
                                CloneCharacterStruct(objTempStruct);

                            //?????????
                            clone.SetPrintCommand(i);

                            //?????????
                            m_aobjNewStrcuts.SetFontInfo(clone, i, j);

                            // An original font in slot 0 also becomes the default, but only its
                            // height and width are set. The baseline dots keep the value copied by
                            // CloneDeviceCapabilityStruct.
                            if (i == 0)
                            {
                                //???????????
                                m_iaDefaultFontIndex[j] = i;

                                //???????????
                                m_aobjNewStrcuts.SetDefaultCharHeight(clone.GetHeight(), j);
                                m_aobjNewStrcuts.SetDefaultCharWidth(clone.GetWidth(), j);
                            }
                           
                        }
                    }
                }

                //????????????
                if (m_iReplacedFontCount == 0)
                {
                    // m_iReplacedFontCount totals all rows processed so far. This reset to slot 0
                    // therefore happens only while no replacement has been made on this row or any
                    // earlier one.
                    m_iaDefaultFontIndex[j] = 0;
                }
            }

            // The returned struct is the same object kept in m_aobjNewStrcuts, which
            // GetLineCharsList and GetDefaultFontValue read later.
            return m_aobjNewStrcuts;
        }

        /// <summary>
        /// ??????????????????
        /// </summary>
        /// <param name="objStruct">?????????</param>
        /// <returns>??????????</returns>
        public virtual ExtentionCharacterStruct CloneCharacterStruct(CharacterInformationStruct objStruct)
        {
            // A null input gives null rather than an empty struct.
            if (objStruct == null)
            {
                return null;
            }

            // Only the type, height, width, unit and the three kanji values are copied. Baseline,
            // line feed, code page and registered type are not copied from the source.
            ExtentionCharacterStruct objResult = new ExtentionCharacterStruct();

            //???
            objResult.SetFontType(objStruct.GetFontType());

            //????
            objResult.SetHeight(objStruct.GetHeight());

            //???
            objResult.SetKanjiHeight(objStruct.GetKanjiHeight());

            //????
            objResult.SetKanjiUnit(objStruct.GetKanjiUnit());

            //???
            objResult.SetKanjiWidth(objStruct.GetKanjiWidth());

            //????
            objResult.SetUnit(objStruct.GetUnit());

            //????
            objResult.SetWidth(objStruct.GetWidth());

            return objResult;
        }

        /// <summary>
        /// ????????????
        /// </summary>
        /// <param name="objStruct">????????</param>
        /// <returns>?????????</returns>
        public virtual ExtentionFontDeviceCapabilityStruct  CloneDeviceCapabilityStruct(DeviceCapabilityStruct objStruct)
        {
            // Covers five stations and reads m_aobjStrcuts, so InitInstance must have built the
            // table before this runs.
            ExtentionFontDeviceCapabilityStruct objResult = new ExtentionFontDeviceCapabilityStruct();

            // The five stations match the table rows. Only font slots 0 to 2, the slots of types 1
            // to 3, carry a flexible code page.
            int iStationCont = 5;
            int iFontCont = 3;

            //?????????????????
            for (int j = 0; j < iStationCont; j++)
            {
                //??????
                objResult.SetBaseLineDots(objStruct.GetBaseLineDots(j), j);


                //????
                objResult.SetCapAlignment(objStruct.GetCapAlignment(j), j);

                //?????
                objResult.SetCapLeftMargin(objStruct.GetCapLeftMargin(j), j);

                //????????
                objResult.SetCapReverseVideo(objStruct.GetCapReverseVideo(j), j);

                //?????????
                objResult.SetCapShading(objStruct.GetCapShading(j), j);

                //???????
                objResult.SetCutterType(objStruct.GetCutterType(j), j);

                //?????????
                objResult.SetDefaultCharHeight(objStruct.GetDefaultCharHeight(j), j);

                //?????????
                objResult.SetDefaultCharWidth(objStruct.GetDefaultCharWidth(j), j);

                //?????カッタ?????????
                objResult.SetDistanceHeadToCutter(objStruct.GetDistanceHeadToCutter(j), j);

                // ???????カッタ?????????
                objResult.SetDistanceStampToCutter(objStruct.GetDistanceStampToCutter(j), j);

                //????
                objResult.SetFixedKanjiFont(objStruct.GetFixedKanjiFont(j), j);

                //?????????
                objResult.SetHeadType(objStruct.GetHeadType(j), j);

                //?????????
                objResult.SetKanjiFontNumber(objStruct.GetKanjiFontNumber(j), j);

                //???????
                objResult.SetLineSpacingMax(objStruct.GetLineSpacingMax(j), j);

                //????????
                objResult.SetLineSpacingMin(objStruct.GetLineSpacingMin(j), j);

                //??????????
                objResult.SetMaxPageHeight(objStruct.GetMaxPageHeight(j), j);

                //??????
                objResult.SetMaxTimesFontHeight(objStruct.GetMaxTimesFontHeight(j), j);

                //??????
                objResult.SetMaxTimesFontWidth(objStruct.GetMaxTimesFontWidth(j), j);

                //X????
                objResult.SetPrintDpiX(objStruct.GetPrintDpiX(j), j);

                //Y????
                objResult.SetPrintDpiY(objStruct.GetPrintDpiY(j), j);

                //????????
                objResult.SetReverseFeedMax(objStruct.GetReverseFeedMax(j), j);

                //???????
                objResult.SetStationPresent(objStruct.GetStationPresent(j), j);

                //?????
                objResult.SetUnderLineThicknessMax(objStruct.GetUnderLineThicknessMax(j), j);

                //?????????????
                for(int i = 0; i < iFontCont; i++)
                {
                    // Only slots that hold an extension font get a code page. The others keep
                    // whatever the new struct starts with.
                    if (m_aobjStrcuts[j][i] != null)
                    {
                        //??????
                        objResult.SetFlexibleFontCodePage(j, i, m_aobjStrcuts[j][i].GetCodePage());
                    }
                }
            }
            //??8??
            objResult.SetTwoByteCharacter(objStruct.GetTwoByteCharacter());

            // The result is a new object. The two-byte character setting copied just above is
            // device-wide, so it is copied once rather than per station.
            return objResult;
        }

        /// <summary>
        /// ????????
        /// </summary>
        /// <param name="iStationIndex">???????</param>
        /// <param name="iFontType">???</param>
        /// <returns>??????</returns>
        public virtual ExtentionCharacterStruct GetCharacterStruct(int iStationIndex, int iFontType)
        {
            // The scan runs through slots 0 to 6 of the given station, and returns the first struct
            // whose registered type matches. It returns null when none matches.
            for (int i = iStationIndex; i == iStationIndex; i++)
            {
                // The outer loop runs exactly once, with i equal to the station index, so only
                // that row is searched.
                for (int j = 0; j < m_aobjStrcuts[i].Length; j++)
                {
                    if (m_aobjStrcuts[i][j] != null)
                    {
                        // Matching is on the registered value, not on the slot. For example,
                        // asking for type 2 on row 0 finds the font in slot 1.
                        if (m_aobjStrcuts[i][j].GetRegisterd() == iFontType)
                        {
                            return m_aobjStrcuts[i][j];
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// ???????????????(2?4?8?16??????)
        /// </summary>
        /// <param name="iStationIndex">?????</param>
        /// <returns>????</returns>
        public virtual bool IsFlexibleFontAvailableReplaced(int iStationIndex)
        {
            // When there are no valid fonts, the table may never have been built, so the count is
            // checked before any row is read.
            if (0 == m_iFontCount)
            {
                //??????????????
                return false;
            }
            //2?4?8?16????1?2?3?? ??????
            for (int i = 0; i < m_aobjStrcuts[iStationIndex].Length; i ++)
            {
                // Because && binds tighter than ||, each pair of conditions reads as one test: a
                // non-empty slot holding type 1, 2 or 3.
                if (m_aobjStrcuts[iStationIndex][i] != null
                    && m_aobjStrcuts[iStationIndex][i].GetRegisterd() == 1
                    || m_aobjStrcuts[iStationIndex][i] != null
                    && m_aobjStrcuts[iStationIndex][i].GetRegisterd() == 2
                    || m_aobjStrcuts[iStationIndex][i] != null
                    && m_aobjStrcuts[iStationIndex][i].GetRegisterd() == 3)
                {
                    // The first matching slot is enough to return true.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ???????????????(2?4?8?16???????)
        /// </summary>
        /// <param name="iStation">????????</param>
        /// <returns>????</returns>
        public virtual int GetFlexibleFontAvailableReplaced(int iStation)
        {
            // Uses the same test as IsFlexibleFontAvailableReplaced but counts matches instead of
            // stopping at the first. Types 1, 2 and 3 own slots 0, 1 and 2, so the result ranges
            // from 0 to 3.
            int iResult = 0;
            if (0 == m_iFontCount)
            {
                //????????????
                return iResult;
            }
            //2?4?8?16????1?2?3?? ??????
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 1
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 2
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 3)
                {
                    iResult++;
                }
            }

            return iResult;
        }

        /// <summary>
        /// ???????????????(KATAKANA)
        /// </summary>
        /// <param name="iStation">?????</param>
        /// <returns>????</returns>
        public virtual bool IsFlexibleFontAvailableExtended(int iStation)
        {
            // InitInstance never stores type 129, whose slot 4 it leaves empty. In practice, only
            // a type-128 font in slot 3 makes this true.
            if (0 == m_iFontCount)
            {
                //??????????????
                return false;
            }

            //128,129(KATAKANA1,KATAKANA2)
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 128
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 129)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// ?????????????????(KATAKANA)
        /// </summary>
        /// <param name="iStation">????????</param>
        /// <returns>????</returns>
        public virtual int GetFlexibleFontAvailableExtended(int iStation)
        {
            int iResult = 0;
            if (0 == m_iFontCount)
            {
                //????????????
                return iResult;
            }

            //128,129(KATAKANA1,KATAKANA2)
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                // Uses the same test as IsFlexibleFontAvailableExtended, counted rather than
                // stopped at the first match. With types 128 and 129 owning slots 3 and 4, the
                // count is at most 2.
                if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 128
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 129)
                {
                    iResult++;
                }
            }

            return iResult;
        }

        /// <summary>
        /// ???????????????
        /// </summary>
        /// <param name="iStation">?????</param>
        /// <returns>???????</returns>
        public virtual int[] GetFlexibleOnlyCodepage(int iStation)
        {
            // The scratch array has 35 entries although a row has only seven slots, so entries 7
            // to 34 always stay 0.
            int iAryCharSetchCount = 35;
              
            //????????????????????
            if (0 == m_iFontCount)
            {
                //???????????????????
                return null;
            }

            //?????????????????????
            int[] iNew = new int[iAryCharSetchCount];

            //??
            int n = 0;

            //??1-2-4-8-16??
            //??????????????
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                // Code pages are written at their slot index rather than packed together, and n
                // counts the matches. Empty slots and slots of other types are set to 0.
                if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 1
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 2
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 3)
                {
                    //?????????????????
                    iNew[i] = m_aobjStrcuts[iStation][i].GetCodePage();

                    //???
                    n++;
                }
                else
                {
                    //0?????????????

                    iNew[i] = 0;
                }
            }

            //???????????????
            int[] resultCharacterSet = new int[n];

            //???
            n = 0;

            //????????????????????
            for (int i = 0; i < iNew.Length; i ++)
            {
                // Zero entries are treated as gaps and skipped, which packs the code pages in slot
                // order. For example, slots 0 and 2 holding 437 and 850 give {437, 850}.
                if (iNew[i] != 0)
                {
                    //???????????????
                    resultCharacterSet[n] = iNew[i];
                    //???
                    n ++;
                }
            }

            // Unlike most arrays returned here, this one is not sorted.
            return resultCharacterSet;
        }

        /// <summary>
        /// ???????????????(4?8?16???code page???)
        /// </summary>
        /// <returns></returns>
        public virtual bool IsExtendCodepageAvailable()
        {
            //????????????????????
            if (0 == m_iFontCount)
            {
                //????????
                return false;
            }

            //???4?8?16????(????????)
            for (int i = 0; i < m_iaFontRegisterd.Length; i ++)
            {
                //???8?16
                if (m_iaFontRegisterd[i] == 64
                    || m_iaFontRegisterd[i] == 65)
                {
                    //????????????
                    return true;
                }
            }

            //????????
            return false;
        }

        /// <summary>
        /// ???????????????(4?8?16???code page???)
        /// </summary>
        /// <param name="iStation">?????</param>
        /// <returns>????</returns>
        public virtual int GetExtendCodepageAvailable(int iStation)
        {
            int iResult = 0;

            //????????????????????
            if (0 == m_iFontCount)
            {
                //?????????????
                return iResult;
            }

            //???8?16????
            for (int i = 0; i < m_aobjStrcuts[iStation].Length; i++)
            {
                // Counts row slots of type 64 or 65. InitInstance keeps those types out of the
                // table and records their code pages in the blank-page list instead.
                if (m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 64
                    || m_aobjStrcuts[iStation][i] != null
                    && m_aobjStrcuts[iStation][i].GetRegisterd() == 65)
                {
                    iResult++;
                }
            }

            return iResult;
        }

        /// <summary>
        /// ??????????????
        /// </summary>
        /// <param name="iStationIndex">?????</param>
        /// <param name="iFontIndex">????????(0:5*7,1:10*10,2:10*15)</param>
        /// <returns>?????????</returns>
        public virtual int GetPrintableCharacterSet(int iStationIndex, int iFontIndex)
        {
            //?????????
            if (0 == m_iFontCount)
            {
                // -1 marks every missing case: no valid fonts, no such row, or an empty slot.
                return -1;
            }

            //????????
            if(m_aobjStrcuts[iStationIndex] == null)
            {
                return -1;
            }

            //????????
            if(m_aobjStrcuts[iStationIndex][iFontIndex] == null)
            {
                return -1;
            }

            // The font index is a slot index, so 0 to 2 read the fonts of registered types 1 to 3,
            // and 3 reads type 128.
            return m_aobjStrcuts[iStationIndex][iFontIndex].GetCodePage();
        }

        /// <summary>
        /// ?????????????
        /// </summary>
        /// <returns>????</returns>
        public virtual int[] GetPrintableCharacterSet()
        {
            //????????????????
            if (0 == m_iFontCount)
            {
                //???????????????
                System.Array.Sort(m_iaDeviceOriginalCharacterSet);
                // With no extension fonts, the device's own list is sorted in place and that same
                // array is returned to the caller.
                return m_iaDeviceOriginalCharacterSet;
            }

            //???????????8 ????????????=True ? ????????????????=?
            if (m_iReplacedFontCount != 0 && m_iReplacedFontCount == m_ibOriginalFontCont
                && !m_bMultiStation)
            {
                //--???????????--
                //?????
                int n = 0;

                //35???????????
                int[] nCharSet = new int[35];
                // This branch runs only when at least one original font was replaced, every
                // original font was replaced, and the device is not flagged as multi-station. -1
                // marks a free entry in the 35-entry buffer.
                for (int i = 0; i < nCharSet.Length; i++)
                {
                    nCharSet[i] = -1;
                }

                //?????????????????
                for (int i = 0; i < m_iaExtendedCharSet.Length; i++)
                {
                    //????????
                    bool bMachd = false;

                    //?????INT??
                    for (int j = 0; j < nCharSet.Length; j++)
                    {
                        // An extended code page already in the buffer is skipped, so it is not
                        // added twice.
                        if (m_iaExtendedCharSet[i] == nCharSet[j])
                        {
                            //???????
                            bMachd = true;
                            break;
                        }
                    }

                    if (!bMachd)
                    {
                        //35??????????????
                        for (int j = 0; j < m_iaExtendedPlankPage.Length; j++)
                        {
                            // Code pages also in the blank-page list, those of type-64 and type-65
                            // fonts, are left out of this result.
                            if (m_iaExtendedPlankPage[j] == m_iaExtendedCharSet[i])
                            {
                                //???????
                                bMachd = true;
                                break;
                            }
                        }

                        if (!bMachd)
                        {
                            //INT??????????? -1????????????
                            for (int j = 0; j < nCharSet.Length; j++)
                            {
                                // The page goes into the first free entry. n counts every page
                                // added, so it matches the number of entries filled.
                                if (nCharSet[j] == -1)
                                {
                                    //????????
                                    nCharSet[j] = m_iaExtendedCharSet[i];
                                    break;
                                }
                            }

                            n ++;
                        }
                    }
                }

                //++ ???????????
                //???????????????
                for (int i = 0; i < m_iaDeviceOriginalCharacterSet.Length; i++)
                {
                    int iPage = m_iaDeviceOriginalCharacterSet[i];

                    // Of the device's own code pages, only 932, 936 and 950 are carried over, each
                    // into the first free entry and without a duplicate check.
                    if (iPage == 932 || iPage == 936 || iPage == 950)
                    {
                        //INT??????????? -1????????????
                        for (int j = 0; j < nCharSet.Length; j++)
                        {
                            if (nCharSet[j] == -1)
                            {
                                //?????????
                                nCharSet[j] = m_iaDeviceOriginalCharacterSet[i];
                                break;
                            }
                        }
                        n ++;
                    }
                }

                //**???????????????????buffer???????????****
                //????????(????????!!)
                nCharSet[nCharSet.Length - 1] = 997;
                // The last buffer entry is always set to 997 and counted. For example, extended
                // pages {437, 858}, blank pages {858} and device pages {437, 932} put 437 and 932
                // in entries 0 and 1 and 997 in entry 34, so n = 3 and the sorted result is {437,
                // 932, 997}.
                n ++;

                //?????n??????????
                int[] iResult = new int[n];

                //???
                n = 0;

                //?????????????????? -1 ?????
                for (int i = 0; i < nCharSet.Length; i ++)
                {
                    // Entries still holding -1 are unused and are dropped while packing; the
                    // packed result is then sorted ascending.
                    if (nCharSet[i] != -1)
                    {
                        //?????????????????
                        iResult[n] = nCharSet[i];
                        //???
                        n ++;
                    }
                }

                System.Array.Sort(iResult);
                return iResult;
            }
            else
            {
                //????????
                int[] iaBlankChar = GetExtendedCharacterSetBlank();

                //???????????(?CodePage??????iaBlankChar????????)
                //?2?*???+??????(iaBlankChar)+?????????(iaExtendedCharsets)
                int[] iResult = new int[m_iaDeviceOriginalCharacterSet.Length
                    + m_iaExtendedCharSet.Length + iaBlankChar.Length];

                //??????????????????
                int countResult = 0;

                //?CodePage??????iaBlankChar????????
                for (int i = 0; i < iaBlankChar.Length; i++)
                {
                    // The result buffer is sized for the blank pages, the device pages and the
                    // extended pages together. countResult tracks how many entries are in use.
                    iResult[i] = iaBlankChar[i];
                    countResult++;
                }

                //????????????????
                //?????????????????
                for (int i = 0; i < m_iaDeviceOriginalCharacterSet.Length; i++)
                {
                    iResult[i] = m_iaDeviceOriginalCharacterSet[i];
                    countResult++;
                }

                //?????????????
                for (int i = 0; i < m_iaExtendedCharSet.Length; i++)
                {
                    //??????(?????????????????????????)
                    bool match = false;

                    //?????????????????????????????????
                    for (int j = 0; j < iResult.Length; j++)
                    {
                        // The duplicate check scans the whole buffer, including entries not yet
                        // filled, which still hold 0. An extended code page of 0 is therefore
                        // always treated as present.
                        if (m_iaExtendedCharSet[i] == iResult[j])
                        {
                            match = true;
                            break;
                        }
                    }

                    //????????? & ????????????????? & ????????? & ????0x80(CP437)??????????
                    if (m_iReplacedFontCount != 0 && m_iReplacedFontCount == m_ibOriginalFontCont
                        && m_bMultiStation && match == false)
                    {
                        //????????
                        for (int j = 0; j < m_iaExtendedPlankPage.Length; j++)
                        {
                            if (m_iaExtendedPlankPage[j] == m_iaExtendedCharSet[i])
                            {
                                //???????
                                match = true;
                                break;
                            }
                        }
                    }

                    // When every original font was replaced and the device is multi-station, blank
                    // pages are also left out. In any other case, only pages already in the buffer
                    // are skipped.
                    if (match == false)
                    {
                        // New pages are appended right after the entries already counted.
                        iResult[countResult] = m_iaExtendedCharSet[i];
                        countResult++;
                    }
                }

                //??????????????INT??
                int[] result = new int[countResult];
                //??????????????INT???
                for (int i = 0; i < countResult; i++)
                {
                    // The buffer is trimmed to the countResult entries in use and then sorted
                    // ascending.
                    result[i] = iResult[i];
                }

                iResult = result;
                System.Array.Sort(iResult);
                return iResult;
            }
        }
        /// <summary>
        /// ????????
        /// </summary>
        /// <returns>???????</returns>
        public virtual int[] GetExtendedCharacterSetBlank()
        {
            //?????????????
            if (0 == m_iFontCount)
            {
                // null, rather than an empty array, signals that there are no extension fonts.
                return null;
            }

            //??????????? 7*5????????????35?
            int specificCodePageCont = 35;

            //????????????????????????????
            int[] allCodePage = new int[specificCodePageCont];
            //????
            int count = 0;

            //1-2-4-8-16??
            for (int i = 0; i < m_aobjStrcuts.Length; i++)
            {
                //?????????????
                if (m_aobjStrcuts[i] != null)
                {
                    //??????
                    for (int j = 0; j < m_aobjStrcuts[i].Length; j++)
                    {
                        //??????
                        if (m_aobjStrcuts[i][j] != null)
                        {
                            //??????4?8?16?? ?????????
                            if (m_aobjStrcuts[i][j].GetRegisterd() == 64
                                || m_aobjStrcuts[i][j].GetRegisterd() == 65)
                            {
                                //1-2-4-8-16????????CodePage????????????????
                                allCodePage[i] = m_aobjStrcuts[i][j].GetCodePage();

                                //???
                                count++;
                            }
                        }
                    }
                }
            }

            //?????????????CodePage???????
            int[] resultCharacterSet = new int[count];
            //55???
            for (int i = 0; i < count; i ++)
            {
                // Each found code page is stored at the position of its row, and then the first
                // count entries are copied. InitInstance keeps types 64 and 65 out of the table,
                // so for a table built there, count is 0 and the result is empty.
                resultCharacterSet[i] = allCodePage[i];
            }

            //??
            System.Array.Sort(resultCharacterSet);

            return resultCharacterSet;
        }

        /// <summary>
        /// ????0x80??????????
        /// </summary>
        /// <returns>?????????</returns>
        public int[] GetExtendedBlankSet()
        {
            // The field array itself is returned, so changes the caller makes to it show up in
            // later results that read the blank-page list.
            return m_iaExtendedPlankPage;
        }

        /// <summary>
        /// ???????????????
        /// </summary>
        /// <param name="iStationIndex">?????</param>
        /// <param name="iLineWidth">???????(dots)</param>
        /// <returns>???????</returns>
        public virtual int[] GetLineCharsList(int iStationIndex, int iLineWidth)
        {
            // Reads the merged struct from UpdateCapabilityStruct, which must have run first. Only
            // font slots 0 to 4 of the station are checked, so at most five widths are collected.
            int[] Array = new int[5];

            //???
            int n = 0;

            //??????
            for (int i = 0; i < 5; i++)
            {
                //?????????????????????
                if (m_aobjNewStrcuts.GetFontInfo(i, iStationIndex) != null)
                {
                    //??????????
                    int iCharWidth = m_aobjNewStrcuts.GetFontInfo(i, iStationIndex).GetWidth();
                    // Fonts with a width of 0 or less are skipped, which also keeps the division
                    // below from dividing by zero.
                    if (iCharWidth > 0)
                    {
                        Array[n] = iCharWidth;
                        n++;
                    }
                }
            }

            //?????????n???????
            int[] resultCharacterSet = new int[n];

            //???
            for (int i = 0; i < n; i++)
            {
                //?????????????
                resultCharacterSet[i] = iLineWidth / Array[i];
            }

            //??
            System.Array.Sort(resultCharacterSet);
            // Each entry is the number of whole characters that fit the line, found by integer
            // division. A line width of 576 with fonts 12 and 24 wide gives 48 and 24, returned
            // sorted as {24, 48}.
            return resultCharacterSet;
        }

        /// <summary>
        /// ???????????
        /// </summary>
        /// <param name="iStationIndex">?????</param>
        /// <param name="iValueType">????(1?FONT???????,2?FONT???????,3?FONT??????,4?FONT??????
        /// ,5?FONTTYPE??? ,6?CODEPAGE???)</param>
        /// <returns>??????</returns>
        public virtual int GetDefaultFontValue(int iStationIndex, int iValueType)
        {
            int iResult = 0;
            CharacterInformationStruct objChar = null;
           
            // The font read is the station's default chosen by UpdateCapabilityStruct, taken from
            // the merged struct, so that method must have run first. Value types 1 to 6 give
            // width, height, baseline, line feed, registered type and code page; any other type
            // gives 0.
            switch(iValueType)
            {
                // Width and height are read without a null check, so the default slot must hold a
                // font. Values 3 to 6 are read only from an ExtentionCharacterStruct; for a cloned
                // original font, CloneCharacterStruct did not copy those fields.
                case 1:
                    //?????
                    iResult = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex).GetWidth();
                    break;
                case 2:
                    //???
                    iResult = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex).GetHeight();
                    break;
                case 3:
                    //???????
                    objChar = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if(objChar != null)
                    {
                        //?????????
                        if(objChar is ExtentionCharacterStruct)
                        {
                            //??????
                            iResult = ((ExtentionCharacterStruct)objChar).GetBaseLine();
                        }
                    }
                    break;
                case 4:
                    //???
                    objChar = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if (objChar != null)
                    {
                        //?????????
                        if (objChar is ExtentionCharacterStruct)
                        {
                            //??????
                            iResult = ((ExtentionCharacterStruct)objChar).GetLineFeed();
                        }
                    }
                    break;
                case 5:
                    //????
                    objChar = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if (objChar != null)
                    {
                        //?????????
                        if (objChar is ExtentionCharacterStruct)
                        {
                            //??????
                            iResult = ((ExtentionCharacterStruct)objChar).GetRegisterd();
                        }
                    }
                    break;
                case 6:
                    //???
                    objChar = m_aobjNewStrcuts.GetFontInfo(m_iaDefaultFontIndex[iStationIndex], iStationIndex);
                    if (objChar != null)
                    {
                        //?????????
                        if (objChar is ExtentionCharacterStruct)
                        {
                            //??????
                            iResult = ((ExtentionCharacterStruct)objChar).GetCodePage();
                        }
                    }
                    break;
            }
            return iResult; 
        }

        /// <summary>
        /// ???????????
        /// </summary>
        /// <param name="iStationIndex">?????</param>
        /// <param name="iRegistType">??????(3??????)</param>
        /// <param name="iValueType">????(1?FONT???????,2?FONT???????,3?FONT??????,4?FONT??????
        /// ,5?FONTTYPE??? ,6?CODEPAGE???)</param>
        /// <returns>??????</returns>
        public virtual int GetRegistFontValue(int iStationIndex, int iRegistType, int iValueType)
        {
            // The registered type is turned into a slot by ConvertFontTypeToFontIndex, so an
            // unknown type reads slot 0. Nothing checks for null, so the slot on that row must
            // hold a font; InitInstance does not fill slots 4 to 6, the slots of types 129, 64 and
            // 65.
            int iResult = 0;

            // Value types follow GetDefaultFontValue: 1 width, 2 height, 3 baseline, 4 line feed,
            // 5 registered type, 6 code page. Any other value gives 0.
            switch (iValueType)
            {
                case 1:
                    //?????
                    iResult = m_aobjStrcuts[iStationIndex][
                        ConvertFontTypeToFontIndex(iRegistType)].GetWidth();
                    break;
                case 2:
                    //???
                    iResult = m_aobjStrcuts[iStationIndex][
                        ConvertFontTypeToFontIndex(iRegistType)].GetHeight();
                    break;
                case 3:
                    //???????
                    iResult = m_aobjStrcuts[iStationIndex][
                        ConvertFontTypeToFontIndex(iRegistType)].GetBaseLine();
                    break;
                case 4:
                    //???
                    iResult = m_aobjStrcuts[iStationIndex][
                        ConvertFontTypeToFontIndex(iRegistType)].GetLineFeed();
                    break;
                case 5:
                    //????
                    iResult = m_aobjStrcuts[iStationIndex][
                        ConvertFontTypeToFontIndex(iRegistType)].GetRegisterd();
                    break;
                case 6:
                    //???
                    iResult = m_aobjStrcuts[iStationIndex][
                        ConvertFontTypeToFontIndex(iRegistType)].GetCodePage();
                    break;
            }
            return iResult;
        }

        /// <summary>
        /// ?????????
        /// </summary>
        /// <param name="bValue">????</param>
        public virtual void SetDeviceMultiStation(bool bValue)
        {
            //?????
            m_bMultiStation = bValue;
        }
    }
}
