/*
 * Overrides the printer service's characters-per-line handling for one station. It validates the
 * requested count, snaps it to a supported width, and picks the matching font index and line
 * spacing. Supported widths normally come from GetLineCharsList. When the extended-font helper
 * reports a flexible font for the station, widths come instead from the station line width divided
 * by each extended character's width. The results are written to the properties and the station
 * setting object, after which font info, character set and lines-to-paper-cut are refreshed.
 */
using System;
using Microsoft.PointOfService;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;

namespace jp.co.mivolix.upos.generic.pntr
{
    public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
    {
        #region SetLineChars
        /// <summary>
        /// Set the number of characters per line of the specified station<br />
        /// Adjust the number of characters per line of the specified station of the receipt/slip printing<br />
        /// <br />
        /// Call the SetLineChars method of CommonPrinterService class.<br />
        /// SetLineChars Set the value of LineChars~;
        /// arrange the LineChars to be close to the set value, and set this value.<br />
        /// This value is used for the character-string generation.<br />
        /// <br />
        /// [Coordinate Mode] <br />
        /// Automatically select the appropriate character set mode from LineChars.<br />
        /// Automatically calculate and set the print area horizontal start position and the print area horizontal width.<br />
        /// </summary>
        /// <param name="iStationIndex">
        /// Index of the target station</param>
        /// <param name="iLineChars">
        ///  Specifies the number of characters printed in 1 line</param>
        protected override void SetLineChars(int iStationIndex, int iLineChars)
        {
            // Index 0 is the fallback font index, and nLineFeed is filled by whichever branch
            // below runs.
            int[] aryLineChars = GetLineCharsList(iStationIndex);
            int index = 0;
            int nLineFeed = 0;

            // diff is filled only in column emulation: each entry is that width minus the request,
            // so a non-negative value means the width can hold the request.
            int[] diff = new int[aryLineChars.Length];
            if (!m_bColumnEmulation)
            {
                //Check argument
                if (iLineChars <= 0 || iLineChars > aryLineChars[aryLineChars.Length - 1])
                {
                    // Outside column emulation the last list entry is the upper limit, and zero or
                    // negative requests are also rejected.
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }
            } else {
                for (int i = 0; i <= aryLineChars.Length - 1; i++)
                {
                    diff[i] = aryLineChars[i] - iLineChars;
                }

                //使える中で一番文字エリアが大きいものを選択
                for (int i = 0; i <= diff.Length - 1; i++) {
                    // index starts at 0 and moves only to a fitting entry wider than the current
                    // one; for widths {42, 56} and a request of 48, diff is {-6, 8} and index
                    // becomes 1.
                    if ((diff[i] >= 0) && (aryLineChars[index] < aryLineChars[i])) {
                        index = i;
                    }
                }

                //Check argument
                if (iLineChars <= 0 || iLineChars > aryLineChars[index])
                {
                    // Thrown when the width at the chosen index cannot hold the request; for
                    // example, 60 with {42, 56} gives diff {-18, -4}, so index stays 0 and 60 >
                    // 42.
                    throw new PosControlException("Parameter is illegal.", ErrorCode.Illegal, 1004);
                }
            }

            // In the flexible-font case the list selection is discarded: index is reused to walk
            // the font table until GetFontInfo returns null.
            if (m_objExFontHelper != null && m_objExFontHelper.IsFlexibleFontAvailableReplaced(iStationIndex))
            {
                bool bFind = false;
                int tmpLineChars = 0;
                int tmpLineFeed = 0;

                index = 0;

                for (; ; ++index)
                {
                    CharacterInformationStruct objCharInfoStruct = m_objCapStruct.GetFontInfo(index, iStationIndex);
                    if (objCharInfoStruct == null) break;

                    // 拡張文字(横・任意倍率印字機能)の場合
                    if (objCharInfoStruct is ExtentionCharacterStruct)
                    {
                        // Characters per line for this extended font, by integer division of the
                        // station line width by the character width; a zero width throws
                        // DivideByZeroException.
                        int iLineChar = m_objProperties.GetStnLineWidth(iStationIndex) /
                            ((ExtentionCharacterStruct)objCharInfoStruct).GetWidth();
                        if (iLineChar > tmpLineChars)
                        {
                            index = 0;
                            tmpLineChars = iLineChar;
                            // tmpLineChars and tmpLineFeed keep the widest extended font seen,
                            // used as the fallback below.
                            tmpLineFeed = ((ExtentionCharacterStruct)objCharInfoStruct).GetLineFeed();
                        }

                        if (iLineChars == iLineChar)
                        {
                            // An exact match ends the search, and the font's print command becomes
                            // the font index stored for the station.
                            index = ((ExtentionCharacterStruct)objCharInfoStruct).GetPrintCommand();
                            nLineFeed = ((ExtentionCharacterStruct)objCharInfoStruct).GetLineFeed();
                            bFind = true;
                            break;
                        }
                    }
                }

                if (!bFind)
                {
                    //入力値に等しい物が無い場合は、character_count#1のフォント情報が反映される  
                    index = 0;
                    // With no exact match, the widest extended width replaces the request, so
                    // LineChars may end up larger or smaller than asked.
                    iLineChars = tmpLineChars;
                    nLineFeed = tmpLineFeed;
                }

                if (nLineFeed == 0)
                {
                    // A zero line feed from the font data falls back to m_iXmlRecLineSpacing.
                    nLineFeed = m_iXmlRecLineSpacing;
                }
            }
            else
            {
                // Without a flexible font, the station's current line spacing is kept.
                nLineFeed = m_objProperties.GetStnLineSpacing(iStationIndex);
                if (!m_bColumnEmulation)
                {
                    for (int i = 0; i < aryLineChars.Length; i++)
                    {
                        // Takes the first list entry not smaller than the request and snaps
                        // LineChars to it; with {42, 56}, a request of 48 becomes 56 at index 1.
                        if (iLineChars > aryLineChars[i]) continue;

                        iLineChars = aryLineChars[i];
                        index = i;
                        break;
                    }
                } else {
                    //使える中で一番文字エリアが大きいものを選択
                    index = 0;
                    // If entry 0 does not fit, the first fitting i wins; if entry 0 fits, a later
                    // entry wins only when its diff is smaller. With {42, 56} and 48, diff {-6, 8}
                    // gives index 1.
                    for (int i = 0; i <= diff.Length - 1; i++) {
                        if (diff[i] >= 0) {
                            if (diff[index] < 0) {
                                index = i;
                                break;
                            } else if (diff[index] > diff[i]) {
                                index = i;
                                break;
                            }
                        }
                    }
                    iLineChars = aryLineChars[index];
                }
            }

            // Font index and line spacing are stored both in the station setting object and in the
            // properties.
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetFontIndex(index);
            m_objProperties.SetStnLineChars(iLineChars, iStationIndex);
            m_objProperties.SetStnLineSpacing(nLineFeed, iStationIndex);
            m_objPrinterSetting.GetStationSettingObject(iStationIndex).SetLineSpacing(nLineFeed);

            // Font information is refreshed only after the new font index and spacing are stored.
            SetCharcterFontInfo(iStationIndex);

            if (m_objExFontHelper != null)
            {
                // Without UTF-8 support, the character set comes from the helper for the station's
                // font index; with it, the CharacterSet property is used. Neither runs when there
                // is no helper.
                if (m_bPropSupportUTF8 == false)
                {
                    int charSet = m_objExFontHelper.GetPrintableCharacterSet(iStationIndex,
                    m_aobjStationSetting[iStationIndex].GetFontIndex());
                    m_objPrinterSetting.SetCharacterSet(charSet);
                }
                else
                {
                    m_objPrinterSetting.SetCharacterSet(m_objProperties.GetCharacterSet());
                }
            }

            // Recalculated after the new width and spacing are in place.
            UpdateRecLinesToPaperCut();
        }
        #endregion
    }
}
