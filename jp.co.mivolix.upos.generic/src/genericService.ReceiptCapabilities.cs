/*
 * Fills in the device capability structure and the printer command strings for slot 0 of the
 * command setter array, then hands both to that setter. Fixed and property-derived capability
 * values are stored first. Three font descriptions (A, B and C) are then built, with sizes chosen
 * by three switches: UTF-8 support, column emulation, and either the two-byte character setting or
 * the default code page. An extended font helper may swap the finished structure for the one it
 * returns before it is passed on, so the setter receives the final version. Command strings
 * follow, then a character-set code derived from the same switches, and last a fresh melody
 * parameter table.
 */
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

//The namespace is compatible with  the existing OPOSLib. 
//Since the conversion was simplified in version upgrade, 
//The names of some namespaces are different.
namespace jp.co.mivolix.upos.generic.pntr
{
    public partial class genericService : jp.co.mivolix.upos.core.v1_14_0001T1.pntr.CommonPrinterService
    {
        /// <summary>
        /// Per-equipment setting value (using an instruction)
        /// </summary>
        protected virtual void InitializeRecUsingCommand()
        {
            // Slot index used throughout. The capability setters here take it as an argument and
            // the command setter array is indexed by it, so everything configured belongs to slot
            // 0. The method is protected virtual, so a subclass can override it and replace this
            // entire setup.
            int iCom = 0;


            //------------------------
            // DEVICEの性能値	
            // デフォルト値のセット	
            m_objCapStruct.SetDefaultCharHeight(m_iPropCharacterHeightANKFontA, iCom);
            // Default character width and height both come from the Font A single-byte properties.
            // The per-font sizes built further down are stored separately in the font descriptions
            // and do not change these defaults.
            m_objCapStruct.SetDefaultCharWidth(m_iPropCharacterWidthANKFontA, iCom);
            // Alignment, left margin, reverse video and shading capabilities are copied directly
            // from their property flags. Any change to those properties must be made before this
            // method runs to show up in the structure.
            m_objCapStruct.SetCapAlignment(m_bPropCapAlignment, iCom);
            // The base line value comes from the Font B single-byte property. The 58 mm column
            // emulation path without UTF-8 overwrites it further down, so the last value stored is
            // the one handed to the setter.
            m_objCapStruct.SetBaseLineDots(m_iPropBaseLineDotsANKFontB, iCom);
            m_objCapStruct.SetCapLeftMargin(m_bPropCapLeftMargin, iCom);
            m_objCapStruct.SetCapReverseVideo(m_bPropCapReverseVideo, iCom);
            m_objCapStruct.SetCapShading(m_bPropCapShading, iCom);
            // Cutter type and head-to-cutter distance are taken from properties, while the
            // stamp-to-cutter distance and the fixed kanji font value are stored as 0.
            m_objCapStruct.SetCutterType(m_iPropSupportSupportCutterFunction, iCom);
            m_objCapStruct.SetDistanceHeadToCutter(m_iPropDistanceHeadToCutter, iCom);
            m_objCapStruct.SetDistanceStampToCutter(0, iCom);
            m_objCapStruct.SetFixedKanjiFont(0, iCom);
            // Head type, the line spacing range, the scaling limits and reverse feed are constants
            // marked spec. They are not read from any property, so every configuration this method
            // handles reports the same values.
            m_objCapStruct.SetHeadType(3, iCom);//spec
            // Kanji font number starts at 1 here. The two-byte branches below may set 2, and any
            // configuration those branches do not match keeps this 1.
            m_objCapStruct.SetKanjiFontNumber(1, iCom);
            // Line spacing is declared as 1 through 255 inclusive, so a spacing of 0 lies outside
            // the reported range.
            m_objCapStruct.SetLineSpacingMax(255, iCom);//spec  
            m_objCapStruct.SetLineSpacingMin(1, iCom);//spec

            // Height and width scaling are each capped at 8 times. For example, a glyph 24 dots
            // high could be enlarged to at most 192 dots.
            m_objCapStruct.SetMaxTimesFontHeight(8, iCom);//spec
            m_objCapStruct.SetMaxTimesFontWidth(8, iCom);//spec
            // Horizontal and vertical resolution come straight from the DPI properties. Any
            // dot-based size stored below is interpreted against these values.
            m_objCapStruct.SetPrintDpiX(m_iPropPrintDpiX, iCom);
            m_objCapStruct.SetPrintDpiY(m_iPropPrintDpiY, iCom);
            // A reverse feed maximum of 0 means the structure reports no reverse feeding at all,
            // regardless of device properties.
            m_objCapStruct.SetReverseFeedMax(0, iCom);//spec
            // The station is always reported as present. This method has no path that reports it
            // absent.
            m_objCapStruct.SetStationPresent(true, iCom);
            // Underline thickness is capped at 2. The kanji underline command set later is
            // separate from this limit.
            m_objCapStruct.SetUnderLineThicknessMax(2, iCom);

            m_objCapStruct.SetARPInstall(1, iCom); // spec

            // Strike-through is reported as supported unconditionally. No property or flag here
            // can turn it off.
            m_objCapStruct.SetStrikeThrough(true, iCom); // spec
                                                         //v1.9.0007 add start

            int max_height = m_iPropPageModeMaxHeight;
            // Page mode maximum height is copied from its property through a local. It is stored
            // before the font setup, so it is already in the structure when the helper and the
            // setter read it.
            m_objCapStruct.SetMaxPageHeight(max_height, iCom);
            //v1.9.0007 add end

            //==========================================
            //文字フォント情報の定義
            //==========================================
            //デバイスを制御するための定義

            //フォント情報の初期値保持
            if (!m_bPropSupportUTF8) //v1.7.0056 chg
            { //v1.7.0056 add
                // Without UTF-8, the code splits on column emulation. The plain path derives Font
                // B and C by cloning Font A. The emulation path builds three independent
                // structures from the _ColumnEmulate property sets.
                if (!m_bColumnEmulation)
                {


                    // Font A is populated first with type, size and dot unit because B and C are
                    // cloned from it. They inherit any field that is not overwritten afterwards.
                    CharacterInformationStruct objCharFontA = new CharacterInformationStruct();
                    objCharFontA.SetFontType(CommonInformationStruct.ESC_CMD_FONT_A);
                    objCharFontA.SetWidth(m_iPropCharacterWidthANKFontA);
                    objCharFontA.SetHeight(m_iPropCharacterHeightANKFontA);
                    // Sizes here are in dots, the same unit used for the kanji sizes below, so
                    // single-byte and two-byte widths can be compared directly.
                    objCharFontA.SetUnit(CommonInformationStruct.ESC_CMD_DOT);

                    //フォントBの文字情報
                    CharacterInformationStruct objCharFontB = (CharacterInformationStruct)objCharFontA.Clone();
                    // Each single-byte field is overwritten after the clone, so B differs from A
                    // only through its own properties. A has no kanji size set yet when it is
                    // cloned, so B's kanji fields come only from the character-set branches.
                    objCharFontB.SetFontType(CommonInformationStruct.ESC_CMD_FONT_B);
                    objCharFontB.SetWidth(m_iPropCharacterWidthANKFontB);
                    objCharFontB.SetHeight(m_iPropCharacterHeightANKFontB);
                    objCharFontB.SetUnit(CommonInformationStruct.ESC_CMD_DOT);

                    //フォントCの文字情報
                    CharacterInformationStruct objCharFontC = (CharacterInformationStruct)objCharFontA.Clone();
                    // Font C follows the same clone-then-overwrite pattern as B. Any field added
                    // to Font A later would also be inherited by C unless it is explicitly
                    // replaced here.
                    objCharFontC.SetFontType(CommonInformationStruct.ESC_CMD_FONT_C);
                    objCharFontC.SetWidth(m_iPropCharacterWidthANKFontC);
                    objCharFontC.SetHeight(m_iPropCharacterHeightANKFontC);
                    objCharFontC.SetUnit(CommonInformationStruct.ESC_CMD_DOT);

                    //漢字情報の設定
                    //JIS
                    if (m_iXmlTwoByteCharacter == 1)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        if (m_iGenericServiceSupportKanjiFontNum == 1)
                        {
                            // A support count of exactly 1 keeps font number 1. Any other value,
                            // including 0, selects 2.
                            m_objCapStruct.SetKanjiFontNumber(1, iCom);
                        }
                        else
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iCom);
                        }

                        //フォントAの文字情報
                        objCharFontA.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                        // Under the JIS setting each font takes its matching JP kanji size, so A,
                        // B and C can all report different kanji dimensions.
                        objCharFontA.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                        objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                        objCharFontB.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                        objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                        objCharFontC.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                        objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //BIG5
                    if (m_iXmlTwoByteCharacter == 3)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        m_objCapStruct.SetKanjiFontNumber(1, iCom);

                        //フォントAの文字情報
                        objCharFontA.SetKanjiWidth(m_iPropCharacterWidthTCFontA);
                        // The three character-set tests are separate ifs on one value, so at most
                        // one runs. BIG5 forces font number 1 whatever the support count. For
                        // settings such as 2 or 5, none runs, and the kanji sizes stay as the
                        // structures were created.
                        objCharFontA.SetKanjiHeight(m_iPropCharacterHeightTCFontA);
                        objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB.SetKanjiWidth(m_iPropCharacterWidthTCFontB);
                        // Each font gets its own TC size, following the same per-font pattern as
                        // the JIS branch.
                        objCharFontB.SetKanjiHeight(m_iPropCharacterHeightTCFontB);
                        objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC.SetKanjiWidth(m_iPropCharacterWidthTCFontC);
                        objCharFontC.SetKanjiHeight(m_iPropCharacterHeightTCFontC);
                        objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //GB
                    if (m_iXmlTwoByteCharacter == 4)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        m_objCapStruct.SetKanjiFontNumber(1, iCom);

                        //フォントAの文字情報
                        objCharFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        // The GB setting uses the SC property set and, like BIG5, fixes the kanji
                        // font number at 1.
                        objCharFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontB);
                        objCharFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontB);
                        objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontC);
                        // After this branch, all three descriptions are stored under their font
                        // constants for slot 0. Values chosen here are what the extended font
                        // helper and the setter later see.
                        objCharFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontC);
                        objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }


                    //フォントAの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontA, CommonInformationStruct.ESC_CMD_FONT_A, iCom);
                    //フォントBの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontB, CommonInformationStruct.ESC_CMD_FONT_B, iCom);
                    //フォントCの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontC, CommonInformationStruct.ESC_CMD_FONT_C, iCom);
                }

                else
                {


                    // In column emulation, the three structures are created separately rather than
                    // cloned. Each one's type, size and unit must therefore be set explicitly, and
                    // font types are given as the literals 0, 1 and 2.
                    CharacterInformationStruct objCharFontA_CE = new CharacterInformationStruct();
                    CharacterInformationStruct objCharFontB_CE = new CharacterInformationStruct();
                    CharacterInformationStruct objCharFontC_CE = new CharacterInformationStruct();

                    //フォントの文字情報
                    if (m_iXmlRecPaperSize == 80)
                    {

                        // A paper size of exactly 80 selects the 80 mm emulation sizes. Any other
                        // value, including 58 or an unset 0, falls through to the 58 mm sizes.
                        objCharFontA_CE.SetFontType(0);
                        objCharFontA_CE.SetWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate);
                        objCharFontA_CE.SetHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate);
                        objCharFontA_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontB_CE.SetFontType(1);
                        objCharFontB_CE.SetWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
                        objCharFontB_CE.SetHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
                        objCharFontB_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontC_CE.SetFontType(2);
                        objCharFontC_CE.SetWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate);
                        objCharFontC_CE.SetHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate);
                        objCharFontC_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    else
                    {

                        // This path uses the _ColumnEmulate58mm single-byte properties for all
                        // three fonts. Only the single-byte sizes differ from the 80 mm path.
                        objCharFontA_CE.SetFontType(0);
                        objCharFontA_CE.SetWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate58mm);
                        objCharFontA_CE.SetHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm);
                        objCharFontA_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontB_CE.SetFontType(1);
                        objCharFontB_CE.SetWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                        objCharFontB_CE.SetHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                        objCharFontB_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontC_CE.SetFontType(2);
                        objCharFontC_CE.SetWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate58mm);
                        objCharFontC_CE.SetHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm);
                        objCharFontC_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //ベースラインを58mm紙の時に差し替える
                        m_objCapStruct.SetBaseLineDots(m_iPropBaseLineDotsANKFontA_ColumnEmulate58mm, iCom);
                    }

                    //漢字情報の設定
                    //JIS
                    if (m_iXmlTwoByteCharacter == 1)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        if (m_iGenericServiceSupportKanjiFontNum == 1)
                        {
                            // Same support-count rule as the plain path: exactly 1 gives font
                            // number 1, and anything else gives 2.
                            m_objCapStruct.SetKanjiFontNumber(1, iCom);
                        }
                        else
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iCom);
                        }

                        //フォントAの文字情報
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                        // Kanji sizes come from the JP _ColumnEmulate properties whatever the
                        // paper size. There is no 58 mm kanji variant, so only single-byte sizes
                        // change with the paper.
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                    }
                    //BIG5
                    if (m_iXmlTwoByteCharacter == 3)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        m_objCapStruct.SetKanjiFontNumber(1, iCom);

                        //フォントAの文字情報
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthTCFontA_ColumnEmulate);
                        // BIG5 in emulation uses the TC _ColumnEmulate sizes per font and fixes
                        // font number 1.
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightTCFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthTCFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightTCFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC_CE.SetKanjiWidth(m_iPropCharacterWidthTCFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiHeight(m_iPropCharacterHeightTCFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //GB
                    if (m_iXmlTwoByteCharacter == 4)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        m_objCapStruct.SetKanjiFontNumber(1, iCom);

                        //フォントAの文字情報
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthSCFontA_ColumnEmulate);
                        // GB in emulation uses the SC _ColumnEmulate sizes per font. As in the
                        // plain path, settings other than 1, 3 and 4 leave the kanji fields
                        // untouched.
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightSCFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthSCFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightSCFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC_CE.SetKanjiWidth(m_iPropCharacterWidthSCFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiHeight(m_iPropCharacterHeightSCFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }

                    //フォントAの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontA_CE, CommonInformationStruct.ESC_CMD_FONT_A, iCom);
                    //フォントBの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontB_CE, CommonInformationStruct.ESC_CMD_FONT_B, iCom);
                    //フォントCの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontC_CE, CommonInformationStruct.ESC_CMD_FONT_C, iCom);
                }
            }


            //v1.7.0056 add start
            else
            { //Unicode is true
                // With UTF-8 support, the code again splits on column emulation. Here the
                // character set is chosen from the default code page (932, 949 or anything else)
                // instead of the two-byte setting.
                if (!m_bColumnEmulation)
                {

                    // Font A gets the JP Font A kanji size immediately. B and C are cloned and
                    // then given the same JP Font A kanji values, so all three start with
                    // identical kanji sizes before the code page branch overwrites them.
                    CharacterInformationStruct objCharFontA = new CharacterInformationStruct();
                    objCharFontA.SetFontType(CommonInformationStruct.ESC_CMD_FONT_A);
                    objCharFontA.SetWidth(m_iPropCharacterWidthANKFontA);
                    objCharFontA.SetHeight(m_iPropCharacterHeightANKFontA);
                    objCharFontA.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                    objCharFontA.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                    objCharFontA.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                    objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                    //フォントBの文字情報
                    CharacterInformationStruct objCharFontB = (CharacterInformationStruct)objCharFontA.Clone();
                    objCharFontB.SetFontType(CommonInformationStruct.ESC_CMD_FONT_B);
                    objCharFontB.SetWidth(m_iPropCharacterWidthANKFontB);
                    objCharFontB.SetHeight(m_iPropCharacterHeightANKFontB);
                    objCharFontB.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                    // This preset is redundant with what the clone already carried. It only
                    // matters if the code page branches below stop overwriting B's kanji size.
                    objCharFontB.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                    objCharFontB.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                    objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                    //フォントCの文字情報
                    CharacterInformationStruct objCharFontC = (CharacterInformationStruct)objCharFontA.Clone();
                    objCharFontC.SetFontType(CommonInformationStruct.ESC_CMD_FONT_C);
                    objCharFontC.SetWidth(m_iPropCharacterWidthANKFontC);
                    objCharFontC.SetHeight(m_iPropCharacterHeightANKFontC);
                    objCharFontC.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                    objCharFontC.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                    objCharFontC.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                    objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                    //Shift JIS		
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        if (m_iGenericServiceSupportKanjiFontNum == 1)
                        {
                            // Code page 932 uses the same support-count rule: exactly 1 keeps font
                            // number 1, and any other value selects 2.
                            m_objCapStruct.SetKanjiFontNumber(1, iCom);
                        }
                        else
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iCom);
                        }

                        //フォントAの文字情報
                        objCharFontA.SetKanjiWidth(m_iPropCharacterWidthJPFontA);
                        // Code page 932 replaces the shared preset with per-font JP sizes. B and C
                        // therefore end with their own JP values rather than Font A's.
                        objCharFontA.SetKanjiHeight(m_iPropCharacterHeightJPFontA);
                        objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB.SetKanjiWidth(m_iPropCharacterWidthJPFontB);
                        objCharFontB.SetKanjiHeight(m_iPropCharacterHeightJPFontB);
                        objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC.SetKanjiWidth(m_iPropCharacterWidthJPFontC);
                        objCharFontC.SetKanjiHeight(m_iPropCharacterHeightJPFontC);
                        objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //ハングル
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        //漢字フォント番号には素直に8x8ドットのみ使用すればよい
                        if (m_iGenericServiceSupportKanjiFontNum == 1)
                        {
                            // Code page 949 applies the same font-number rule as 932.
                            m_objCapStruct.SetKanjiFontNumber(1, iCom);
                        }
                        else
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iCom);
                        }

                        //フォントAの文字情報
                        objCharFontA.SetKanjiWidth(m_iPropCharacterWidthKOFontA);
                        objCharFontA.SetKanjiHeight(m_iPropCharacterHeightKOFontA);
                        objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB.SetKanjiWidth(m_iPropCharacterWidthKOFontB);
                        objCharFontB.SetKanjiHeight(m_iPropCharacterHeightKOFontB);
                        objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC.SetKanjiWidth(m_iPropCharacterWidthKOFontB);
                        // Font C takes the Font B Korean width and height, so under code page 949
                        // C and B report the same kanji size.
                        objCharFontC.SetKanjiHeight(m_iPropCharacterHeightKOFontB);
                        objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //その他（UTF-8,簡体字）
                    else
                    {
                        //漢字フォント番号には素直に24x24ドットを使用する
                        m_objCapStruct.SetKanjiFontNumber(1, iCom);

                        //フォントAの文字情報
                        objCharFontA.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        // Every other code page gives all three fonts the SC Font A kanji size and
                        // forces font number 1. For example, code page 936 or 65001 would both
                        // land here.
                        objCharFontA.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objCharFontA.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objCharFontB.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objCharFontB.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC.SetKanjiWidth(m_iPropCharacterWidthSCFontA);
                        objCharFontC.SetKanjiHeight(m_iPropCharacterHeightSCFontA);
                        objCharFontC.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }

                    //フォントAの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontA, CommonInformationStruct.ESC_CMD_FONT_A, iCom);
                    //フォントBの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontB, CommonInformationStruct.ESC_CMD_FONT_B, iCom);
                    //フォントCの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontC, CommonInformationStruct.ESC_CMD_FONT_C, iCom);
                }
                else
                {
                    // Unlike the non-UTF-8 emulation path, A and B get the JP Font A emulation
                    // kanji size together with their single-byte sizes. Font C gets no kanji size
                    // until the code page branch below, which sets it in every case.
                    CharacterInformationStruct objCharFontA_CE = new CharacterInformationStruct();
                    CharacterInformationStruct objCharFontB_CE = new CharacterInformationStruct();
                    CharacterInformationStruct objCharFontC_CE = new CharacterInformationStruct();

                    //フォントの文字情報
                    if (m_iXmlRecPaperSize == 80)
                    {
                        // The 80 mm and 58 mm variants differ only in the single-byte sizes. Kanji
                        // presets use the same JP emulation values in both.
                        objCharFontA_CE.SetFontType(0);
                        objCharFontA_CE.SetWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate);
                        objCharFontA_CE.SetHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate);
                        objCharFontA_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontB_CE.SetFontType(1);
                        objCharFontB_CE.SetWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate);
                        objCharFontB_CE.SetHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate);
                        objCharFontB_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontC_CE.SetFontType(2);
                        objCharFontC_CE.SetWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate);
                        objCharFontC_CE.SetHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate);
                        objCharFontC_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    else
                    {
                        objCharFontA_CE.SetFontType(0);
                        objCharFontA_CE.SetWidth(m_iPropCharacterWidthANKFontA_ColumnEmulate58mm);
                        objCharFontA_CE.SetHeight(m_iPropCharacterHeightANKFontA_ColumnEmulate58mm);
                        objCharFontA_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        // This 58 mm path does not replace the base line dots, so the value stored
                        // among the defaults stays in effect.
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontB_CE.SetFontType(1);
                        objCharFontB_CE.SetWidth(m_iPropCharacterWidthANKFontB_ColumnEmulate58mm);
                        objCharFontB_CE.SetHeight(m_iPropCharacterHeightANKFontB_ColumnEmulate58mm);
                        objCharFontB_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                        objCharFontC_CE.SetFontType(2);
                        objCharFontC_CE.SetWidth(m_iPropCharacterWidthANKFontC_ColumnEmulate58mm);
                        objCharFontC_CE.SetHeight(m_iPropCharacterHeightANKFontC_ColumnEmulate58mm);
                        objCharFontC_CE.SetUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }

                    //Shift JIS
                    if (m_iXmlDefaultCodePage == 932)
                    {
                        // Same support-count rule: exactly 1 gives font number 1, and any other
                        // value gives 2.
                        if (m_iGenericServiceSupportKanjiFontNum == 1)
                        {
                            m_objCapStruct.SetKanjiFontNumber(1, iCom);
                        }
                        else
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iCom);
                        }

                        //フォントAの文字情報
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontA_ColumnEmulate);
                        // Code page 932 overwrites the A and B presets and supplies C's first
                        // kanji size, all from the JP emulation properties.
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC_CE.SetKanjiWidth(m_iPropCharacterWidthJPFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiHeight(m_iPropCharacterHeightJPFontC_ColumnEmulate);
                        objCharFontC_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //ハングル
                    else if (m_iXmlDefaultCodePage == 949)
                    {
                        if (m_iGenericServiceSupportKanjiFontNum == 1)
                        {
                            m_objCapStruct.SetKanjiFontNumber(1, iCom);
                        }
                        else
                        {
                            m_objCapStruct.SetKanjiFontNumber(2, iCom);
                        }

                        //フォントAの文字情報
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthKOFontA_ColumnEmulate);
                        // Korean emulation sizes apply per font, except that Font C reuses the
                        // Font B Korean emulation size.
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightKOFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthKOFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightKOFontB_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC_CE.SetKanjiWidth(m_iPropCharacterWidthKOFontB_ColumnEmulate);
                        objCharFontC_CE.SetKanjiHeight(m_iPropCharacterHeightKOFontB_ColumnEmulate);
                        objCharFontC_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }
                    //その他（UTF-8,簡体字）
                    else
                    {
                        // Any code page other than 932 and 949 fixes font number 1.
                        m_objCapStruct.SetKanjiFontNumber(1, iCom);

                        //フォントAの文字情報
                        objCharFontA_CE.SetKanjiWidth(m_iPropCharacterWidthSCFontA_ColumnEmulate);
                        // All three fonts get the SC Font A emulation kanji size, so they report
                        // identical kanji dimensions.
                        objCharFontA_CE.SetKanjiHeight(m_iPropCharacterHeightSCFontA_ColumnEmulate);
                        objCharFontA_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントBの文字情報
                        objCharFontB_CE.SetKanjiWidth(m_iPropCharacterWidthSCFontA_ColumnEmulate);
                        objCharFontB_CE.SetKanjiHeight(m_iPropCharacterHeightSCFontA_ColumnEmulate);
                        objCharFontB_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);

                        //フォントCの文字情報
                        objCharFontC_CE.SetKanjiWidth(m_iPropCharacterWidthSCFontA_ColumnEmulate);
                        objCharFontC_CE.SetKanjiHeight(m_iPropCharacterHeightSCFontA_ColumnEmulate);
                        objCharFontC_CE.SetKanjiUnit(CommonInformationStruct.ESC_CMD_DOT);
                    }

                    //フォントAの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontA_CE, CommonInformationStruct.ESC_CMD_FONT_A, iCom);
                    //フォントBの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontB_CE, CommonInformationStruct.ESC_CMD_FONT_B, iCom);
                    //フォントCの文字情報をセット
                    m_objCapStruct.SetFontInfo(objCharFontC_CE, CommonInformationStruct.ESC_CMD_FONT_C, iCom);
                }

            } //Unicode is true
              //end v1.7.0056 add	

            // v1.8.0002 add start
            if (m_objExFontHelper.IsFlexibleFontAvailableReplaced(iCom))
            {
                // When the helper reports a flexible font replacement for slot 0, the structure is
                // replaced by the one the helper returns. This must come after all font info is
                // stored and before SetDeviceCapability, or the setter would receive the values
                // without the replacement.
                m_objCapStruct = m_objExFontHelper.UpdateCapabilityStruct(m_objCapStruct);
            }
            // v1.8.0002 add end

            m_aobjCommandSetter[iCom].SetDeviceCapability(m_objCapStruct);
            //------------------------


            //------------------------
            // プリンターのパラメーター設定
            try
            {
                // v1.5.0051 chg Start
                m_aobjCommandSetter[iCom].SetCommandAlignment("\u001Ba");
                // v1.5.0051 add end
                m_aobjCommandSetter[iCom].SetCommandBold("\u001BE");
                // Clear data and clear error commands are stored as empty strings for this
                // service.
                m_aobjCommandSetter[iCom].SetCommandClearData("");
                m_aobjCommandSetter[iCom].SetCommandClearError("");
                // The code page command is set unconditionally, while the color command below
                // depends on the two-color setting.
                m_aobjCommandSetter[iCom].SetCommandCodepage("\x1Bt");
                if (m_bXmlTwoColor)
                {
                    // With two-color printing enabled a color selection sequence is stored.
                    // Otherwise an empty string is stored instead.
                    m_aobjCommandSetter[iCom].SetCommandColor("\u001D(N\u0002\u00000");  //KY9395
                }
                else
                {
                    m_aobjCommandSetter[iCom].SetCommandColor("");          //all TM/TUB series except KY9395
                }

                //V1.7.0027 add start
                if (m_bGenericServiceSupportGS28V)
                {
                    // When the cutter support flag is set, both the cutter command and the second
                    // cutter function command are stored. Otherwise only the shorter cutter
                    // command is set, and the second function command is not set by this method.
                    m_aobjCommandSetter[iCom].SetCommandCutter("\u001D(V\u0002\u00000");
                    m_aobjCommandSetter[iCom].SetCommandCutterFuncB("\u001D(V\u0003\u00001");
                }
                else
                {
                    m_aobjCommandSetter[iCom].SetCommandCutter("\x1DV");
                }
                //V1.7.0027 add end

                //V1.7.0039 add start
                if (m_bGenericServiceSupportESCM)
                {
                    // The font command depends on the support flag, but the font type command set
                    // below is the same sequence in both cases.
                    m_aobjCommandSetter[iCom].SetCommandFont("\x1BM");  //ESC M
                }
                else
                {
                    m_aobjCommandSetter[iCom].SetCommandFont("\x1B!");  //ESC ! ,should be "\x1D!" for MivolixJetStandard or FlexiblModel
                }
                //V1.7.0039 add end

                //予約カット(モータレスモデルのみ）
                if (m_bGenericServiceSupportReservedCut)
                {
                    // When the reserved cut flag is off, no reserved cut command is set by this
                    // method.
                    m_aobjCommandSetter[iCom].SetReservedCutCommand("\u001D(V\u0003\u00003");     //GS ( V p1 p2 p3 p4 (fn=3 ,m=3,t=n)
                }
                // Font size and font type commands are fixed regardless of the flags above.
                m_aobjCommandSetter[iCom].SetCommandFontSize("\x1D!");              //Other
                m_aobjCommandSetter[iCom].SetCommandFontType("\x1BM");          //ESC M
                m_aobjCommandSetter[iCom].SetCommandGetMaintenance("\x1Dg2");       //KY9395
                m_aobjCommandSetter[iCom].SetCommandGetStatusRealTime("\x10\x04");  //DLE EOT
                m_aobjCommandSetter[iCom].SetCommandInternationalChar("\x1BR");
                m_aobjCommandSetter[iCom].SetCommandKanjiUnderline("\x1C-");
                m_aobjCommandSetter[iCom].SetCommandLeftMargin("\x1DL");
                m_aobjCommandSetter[iCom].SetCommandLineHead("\u001Bd\u0001");
                // Page begin stores two sequences concatenated in one string. The page mode begin
                // and print area commands below store those same parts separately.
                m_aobjCommandSetter[iCom].SetCommandPageBegin("\x1BL\x1BW");
                m_aobjCommandSetter[iCom].SetCommandPageCancel("\x18");
                m_aobjCommandSetter[iCom].SetCommandPagePrint("\x0C");
                m_aobjCommandSetter[iCom].SetCommandPanelSwitch("\u001Bc5"); // v1.5.0051 chg
                // Position commands are stored in two slots, 0 and 1, each with its own sequence.
                m_aobjCommandSetter[iCom].SetCommandPosition(0, "\x1B$");
                m_aobjCommandSetter[iCom].SetCommandPosition(1, "\x1D$");
                m_aobjCommandSetter[iCom].SetCommandPrintFlashBitmap("\x1Cp");
                // Two flash bitmap print commands are stored side by side. They are set under
                // separate setter methods, not as alternatives.
                m_aobjCommandSetter[iCom].SetCommandPrintFlashBitmap2("\x1D(L\x06");
                m_aobjCommandSetter[iCom].SetCommandPrintLF("\u001Bd");
                m_aobjCommandSetter[iCom].SetCommandQuality("\u001Db");
                m_aobjCommandSetter[iCom].SetCommandResetMaintenance("\x1Dg0");     //KY9395
                m_aobjCommandSetter[iCom].SetCommandReverseVideo("\u001DB");
                m_aobjCommandSetter[iCom].SetCommandSelectPrinter("\x1B=\x01"); // v1.5.0051 chg
                m_aobjCommandSetter[iCom].SetCommandSetLF("\u001B3");
                m_aobjCommandSetter[iCom].SetCommandUnderline("\x1B-");
                m_aobjCommandSetter[iCom].SetCommandUnitFeed("\x1BJ");
                m_aobjCommandSetter[iCom].SetCommandUpsideDown("\x1B{");

                /* **************************************************
                 * Set of Page Mode Command.
                 *****************************************************/
                m_aobjCommandSetter[iCom].SetCommandPageModeBegin(0, "\x1BL");
                // Page mode clear uses the same sequence as the page cancel command above.
                m_aobjCommandSetter[iCom].SetCommandPageModeClear("\x18");
                m_aobjCommandSetter[iCom].SetCommandPageModePrintDirection("\x1BT");
                m_aobjCommandSetter[iCom].SetCommandPageModePrintArea("\x1BW");

                //V1.7.0039 add start start　ExFontではJISのみ対応になっている。
                //v2.0.0012 chg start 拡張フォント関連共通化対応　無効化していたコードを有効化する。
                if ((m_iXmlTwoByteCharacter == 1) || (m_bPropSupportUTF8))
                {
                    // The kanji font command is only set for two-byte setting 1 or when UTF-8 is
                    // supported. For BIG5, GB and other settings without UTF-8, it is not set
                    // here.
                    m_aobjCommandSetter[iCom].SetCommandKanjiFont("\u001C(A\u0002\u00000");    //v1.7.0039 chg FS (A  ,should be "FS - 0 " for MivolixJetStandard or FlexiblModel
                }
                //v2.0.0012 chg end

                /* **************************************************
                 * End of Page Mode Command Set.
                 *****************************************************/
                m_aobjCommandSetter[iCom].SetSoundMelodyCommand("\u001B(A\u0003\u0000a");
            }
            catch (IllegalParameterException e)
            {
                // An IllegalParameterException from any setter in the try ends the setup. It is
                // rethrown as a PosControlException carrying the same message, an error code made
                // by casting -1, and the original exception as the inner exception, so the
                // character-set and melody steps below do not run.
                throw new Microsoft.PointOfService.PosControlException(e.Message, (Microsoft.PointOfService.ErrorCode)(-1), e);
            }

            //v1.7.0039 add start
            //v1.8.0009 add start 初期化位置を変更

            int charSettingsSupport = 1;
            // The character-set value is chosen from the two-byte setting only when UTF-8 is off.
            // With UTF-8 on it is 64 whatever that setting is.
            if (!m_bPropSupportUTF8)
            {

                // Each recognised two-byte value maps to a distinct power of two: 1 gives 2, 2
                // gives 8, 3 gives 4, 4 gives 16 and 5 gives 32. Any other value, such as 0, falls
                // back to 1. For example, a BIG5 setting of 3 without UTF-8 passes 4.
                switch (m_iXmlTwoByteCharacter)
                {
                    case 1:
                        charSettingsSupport = 2;
                        break;
                    case 2:
                        charSettingsSupport = 8;
                        break;
                    case 3:
                        charSettingsSupport = 4;
                        break;
                    case 4:
                        charSettingsSupport = 16;
                        break;
                    case 5:
                        charSettingsSupport = 32;
                        break;
                    default:
                        charSettingsSupport = 1;
                        break;
                }
            }
            else
            {
                charSettingsSupport = 64;
            }
            // This runs after the command setters are configured and outside the try, so an
            // exception from it is not converted by the catch above.
            SetCharacterSetPropertiesByExtentionFont(charSettingsSupport);
            //v1.7.0039 add end

            /********************************************/
            //メロディのパラメータIDとプリンタで使用するパラメータNoの対応を切替ための配列をセットする
            /********************************************/
            //この配列に入れたComputer Control Soundは、メロディパラメータの演奏コマンドで聞くことができる。
            m_iMelodyParameter = new int[7][];
            // The table is rebuilt on every call, replacing any earlier array, with seven rows of
            // three integers each. In the first five rows the first two columns are equal, 1
            // through 5.
            m_iMelodyParameter[0] = new int[3] { 1, 1, 1200 };
            m_iMelodyParameter[1] = new int[3] { 2, 2, 1200 };
            m_iMelodyParameter[2] = new int[3] { 3, 3, 1500 };
            m_iMelodyParameter[3] = new int[3] { 4, 4, 800 };
            m_iMelodyParameter[4] = new int[3] { 5, 5, 1200 };
            // The last two rows pair 100 and 101 in the first column with 6 and 7 in the second,
            // so these are the only rows where the melody parameter ID and the printer's parameter
            // number differ.
            m_iMelodyParameter[5] = new int[3] { 100, 6, 600 };	//danger
            m_iMelodyParameter[6] = new int[3] { 101, 7, 600 };	//alarm
            //------------------------
        }
    }
}
