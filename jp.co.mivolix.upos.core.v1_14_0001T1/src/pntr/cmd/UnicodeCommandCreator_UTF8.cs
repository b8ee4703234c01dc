/*
 * Builds the printer byte sequence that brings a Unicode-mode printer in line with changed print
 * settings. GetAppendedCommand always starts with two font-priority commands. It then tests the
 * bits of a difference mask in a fixed order and appends a command for each set bit, reading
 * values from the printer setting and the device capabilities. Character-code commands come from a
 * UnicodeCharacterCode helper made in the constructor, and the rest come from inherited builders.
 * Local flags record which sheet, alignment and area commands were emitted so that the final ESC
 * reset step can be told about them.
 */
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{

     /// <summary>
     /// Unicode command output control base class
     /// </summary>
     public class UnicodeCommandCreator_UTF8 : CommonCommandCreator, BaseCommandCreator
     {
          protected bool m_bCurrentUTF8Mode;

          /// <summary>
          /// The helper made here must exist before GetAppendedCommand runs its kanji,
          /// character-table or international-character branches, which call it directly.
          /// </summary>
          public UnicodeCommandCreator_UTF8()
          {
               m_objUnicodeCharacterCodeCreator = new UnicodeCharacterCode();
          }

          /// <summary>
          /// Returns the concatenated commands for the bits set in lDifferenceSetting. With a zero
          /// mask the result still holds the two font-priority commands, plus the font command if
          /// the font index is not -1. The kanji, character-table and international-character
          /// branches cast objPrinterSetting to UnicodePrinterSetting, so a setting of another type
          /// makes them throw InvalidCastException.
          /// </summary>
          public override byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting)
          {
               ByteArray bytearray = new ByteArray();

               // These flags carry state between branches. The first stops a second
               // select-setting-sheet command once one has been emitted, and the other two are
               // passed to ResetESCSequence at the end.
               bool lineSpacing_change_output = false;
               bool pos_alignment_change_output = false;
               bool area_paramater_change_output = false;


               // The first priority always follows the configured character set; the second is
               // chosen below.
               bytearray.Append(this.GetFontPriorityCommand(FontPriorty.FIRST_FONT, objPrinterSetting.GetCharacterSet()));

               // For the four listed character sets the second priority goes to CC997_CS, and any
               // other set gets CC932_CS. For example, character set CC936_CS gives CC936_CS first
               // and CC997_CS second, while a set outside the list gives that set first and
               // CC932_CS second.
               if (objPrinterSetting.GetCharacterSet() == Convert.ToInt32(CharacterCode.CC932_CS) ||
                    objPrinterSetting.GetCharacterSet() == Convert.ToInt32(CharacterCode.CC936_CS) ||
                    objPrinterSetting.GetCharacterSet() == Convert.ToInt32(CharacterCode.CC949_CS) ||
                    objPrinterSetting.GetCharacterSet() == Convert.ToInt32(CharacterCode.CC950_CS) )
               {
                    bytearray.Append(this.GetFontPriorityCommand(FontPriorty.SECOND_FONT, Convert.ToInt32(CharacterCode.CC997_CS)));
               }
               else
               {
                    bytearray.Append(this.GetFontPriorityCommand(FontPriorty.SECOND_FONT, Convert.ToInt32(CharacterCode.CC932_CS)));
               }

               // The lowest bit of the mask selects the print station. Station 1 is replaced by
               // the slip selection, and a result of -1 sends no sheet command.
               if ((lDifferenceSetting & 1L) == 1L)
               {

                    int printStation = objPrinterSetting.GetStation();

                    if (printStation == 1)
                    {
                         printStation = objPrinterSetting.GetSlipSelection();
                    }

                    if (printStation != -1)
                    {
                         //print_Station
                         bytearray.Append(this.GetCommandSelectPrintSheet(printStation, -1));
                    }

               }

               // Kanji mode values 1 and -1 both send the reset command, 2 sends the kanji command
               // for the device's kanji code page, and any other value sends nothing.
               if ((lDifferenceSetting & DifferenceEvent.KanjiModeOn) == DifferenceEvent.KanjiModeOn)
               {
                    int kanji = ((UnicodePrinterSetting)objPrinterSetting).GetKanjiModeForUnicode();

                    if (kanji == 1)
                    {
                         bytearray.Append(this.m_objUnicodeCharacterCodeCreator.CreateKANJIResetCommand());
                    }
                    else if (kanji == 2)
                    {
                         bytearray.Append(this.m_objUnicodeCharacterCodeCreator.CreateKANJICommand(this.m_objDeviceCapabilityStruct.GetKanjiCodePage()));
                    }
                    else if (kanji == -1)
                    {
                         bytearray.Append(this.m_objUnicodeCharacterCodeCreator.CreateKANJIResetCommand());
                    }
               }

               if ((lDifferenceSetting & DifferenceEvent.CharacterType) == DifferenceEvent.CharacterType)
               {
                    bytearray.Append(this.m_objUnicodeCharacterCodeCreator.CreateCharTableSelectCommand(((UnicodePrinterSetting)objPrinterSetting).GetCharacterTableForUnicode()));
               }

               // The international character command also takes the device kanji code page, so
               // m_objDeviceCapabilityStruct must be set before this branch runs.
               if ((lDifferenceSetting & DifferenceEvent.NationalCharacterinitialValue) == DifferenceEvent.NationalCharacterinitialValue)
               {
                    bytearray.Append(this.m_objUnicodeCharacterCodeCreator.CreateInternationalCharSelectCommand(((UnicodePrinterSetting)objPrinterSetting).GetInternationalCharForUnicode(), this.m_objDeviceCapabilityStruct.GetKanjiCodePage()));
               }

               if ((lDifferenceSetting & DifferenceEvent.FontType) == DifferenceEvent.FontType)
               {
                    //LetterQuality
                    int iLetterQuality = -1;

                    //FontType
                    int iFontType = objPrinterSetting.GetFontTypeface();
                    string FontTypeName = objPrinterSetting.GetFontTypefaceName();

                    // A typeface of -1 emits nothing for this bit. Otherwise a name of "OCR-B"
                    // forces quality 1, an empty name uses the configured letter quality unless it
                    // is -1, and any other name skips the quality command; the font type command
                    // follows in every one of these cases.
                    if (iFontType != -1)
                    {

                         if (FontTypeName.Equals("OCR-B"))
                         {
                              //OCR-B

                              iLetterQuality = 1;

                              bytearray.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                         }
                         else if (FontTypeName.Equals(""))
                         {
                              iLetterQuality = objPrinterSetting.GetLetterQuality();

                              if (iLetterQuality != -1)
                              {
                                   //LetterQuality
                                   bytearray.Append(GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                              }
                         }

                         //Font
                         bytearray.Append(
                          GetCommandFontType(iFontType, objPrinterSetting.GetStation()));
                    }
               }

               // Rotation mode 1 gives an upside-down command with the 90-degree flag false, and
               // mode 259 gives one with it true. Any other mode leaves flag_180 false, so nothing
               // is emitted.
               if ((lDifferenceSetting & DifferenceEvent.UpsideRotation) == DifferenceEvent.UpsideRotation)
               {

                    int mode = objPrinterSetting.GetRotationMode();

                    bool flag_90 = false;

                    bool flag_180 = false;

                    if (mode == 1)
                    {
                         flag_90 = false;

                         flag_180 = true;
                    }
                    else if (mode == 259)
                    {
                         flag_90 = true;

                         flag_180 = true;
                    }

                    if (flag_180)
                    {
                         bytearray.Append(this.GetCommandUpsideDown(flag_90));
                    }
               }

               // This font block is not gated by any mask bit, so the font command is appended on
               // every call whose font index is not -1. It uses the station read here, which later
               // branches may overwrite.
               int fontIndex;
               int station;

               fontIndex = objPrinterSetting.GetFontIndex();
               station = objPrinterSetting.GetStation();

               if (fontIndex != -1)
               {
                    int characterSet;

                    characterSet = objPrinterSetting.GetCharacterSet();

                    bytearray.Append(this.GetCommandFont(fontIndex, false, 0, 0, 0, characterSet, station));
               }

               // A line height of -1 means no condense command is added.
               if ((lDifferenceSetting & DifferenceEvent.CharacterHeight) == DifferenceEvent.CharacterHeight)
               {
                    int iLineHeight = objPrinterSetting.GetLineHeight();

                    if (iLineHeight != -1)
                    {
                         bytearray.Append(this.GetCommandCondense(iLineHeight, objPrinterSetting.GetStation()));
                    }
               }

               if ((lDifferenceSetting & DifferenceEvent.LetterQuality) == DifferenceEvent.LetterQuality)
               {
                    int iLetterQuality = objPrinterSetting.GetLetterQuality();

                    if (iLetterQuality != -1)
                    {
                         bytearray.Append(this.GetCommandQuality(iLetterQuality, objPrinterSetting.GetStation()));
                    }
               }

               // Station 1 again maps to the slip selection, and the sheet command is emitted at
               // most once, marked in lineSpacing_change_output. The line-feed pitch command is
               // still sent whenever spacing is not -1, even if no sheet could be selected.
               if ((lDifferenceSetting & DifferenceEvent.LineSpacing) == DifferenceEvent.LineSpacing)
               {

                    int line_spacing = objPrinterSetting.GetLineSpacing();

                    if (line_spacing != -1)
                    {
                         if (!lineSpacing_change_output)
                         {
                              station = objPrinterSetting.GetStation();

                              if (station == 1)
                              {
                                   station = objPrinterSetting.GetSlipSelection();
                              }

                              if (station != -1)
                              {
                                   //paper_Slit
                                   bytearray.Append(this.GetCommandSelectSettingSheet(station));
                                   lineSpacing_change_output = true;
                              }
                         }
                         //printing pitch change
                         bytearray.Append(this.GetCommandSetLF(line_spacing));
                    }
               }

               // pos_alignment_change_output is set whenever this bit is present, even when the
               // alignment is -1 and no command was appended.
               if ((lDifferenceSetting & DifferenceEvent.Alignment) == DifferenceEvent.Alignment)
               {
                    //alignment
                    int alignment = objPrinterSetting.GetAlignment();

                    if (alignment != -1)
                    {
                         bytearray.Append(this.GetCommandAlignment(alignment, objPrinterSetting.GetStation()));
                    }

                    pos_alignment_change_output = true;
               }

               // This branch reuses lineSpacing_change_output, so if line spacing already selected
               // the sheet, only the left margin command is added. Here the station is used as
               // read, without mapping station 1 to the slip selection.
               if ((lDifferenceSetting & DifferenceEvent.MarginUnits) == DifferenceEvent.MarginUnits)
               {
                    //position(horizontal)
                    int leftMargin = objPrinterSetting.GetLeftMargin();

                    if (leftMargin != -1)
                    {
                         if (!lineSpacing_change_output)
                         {
                              station = objPrinterSetting.GetStation();

                              if (station != -1)
                              {
                                   //paper_slit
                                   bytearray.Append(this.GetCommandSelectSettingSheet(station));
                                   lineSpacing_change_output = true;
                              }
                         }

                         bytearray.Append(this.GetCommandLeftMargin(leftMargin, objPrinterSetting.GetStation()));
                    }

                    // Like the alignment flag, this is set whenever the margin bit is present,
                    // whether or not a margin command was written.
                    area_paramater_change_output = true;
               }

               // This step must stay after the alignment and margin branches because it reads the
               // flags they set.
               if ((lDifferenceSetting & DifferenceEvent.PrintAreadirectionESC) == DifferenceEvent.PrintAreadirectionESC)
               {
                    bytearray.Append(this.ResetESCSequence(objPrinterSetting, pos_alignment_change_output, area_paramater_change_output));
               }

               // The bytes appear in the order the branches ran, which is the order the printer
               // receives them.
               return bytearray.GetBytes();
          }


          /// <summary>
          /// Character-code command builder created in the constructor and used by the kanji,
          /// character-table and international-character branches.
          /// </summary>
          private UnicodeCharacterCode m_objUnicodeCharacterCodeCreator;

          /// <summary>
          /// Returns an 8-byte sequence for priorities FIRST_FONT and SECOND_FONT. All cases share
          /// the first six bytes; the seventh is the priority minus one cast to byte, and the last
          /// byte depends on the code page.
          /// </summary>
          protected byte[] GetFontPriorityCommand(int iPriority, int iCodepage)
          {

               // The result stays empty when the priority is neither value, so callers append
               // nothing in that case.
               byte[] oCommand = new byte[0];

               //
               // Priority
               //
               if (iPriority == FontPriorty.FIRST_FONT || iPriority == FontPriorty.SECOND_FONT)
               {

                    // Each of the four listed character sets gets its own final byte, and any
                    // other code page falls to the default case with a final byte of 0x00.
                    switch (iCodepage)
                    {
                         case CharacterCode.CC932_CS:
                              oCommand = new byte[]{
                                SpecialCharacterCode.FS ,
                                SpecialCharacterCode.OPENING_PARENTHESIS ,
                                0x43 ,
                                0x03 ,
                                0x00 ,
                                0x3c,
                                (byte)(iPriority - 1),
                                0x0b
                              };
                              break;
                         case CharacterCode.CC936_CS:
                              oCommand = new byte[]{
                                SpecialCharacterCode.FS ,
                                SpecialCharacterCode.OPENING_PARENTHESIS ,
                                0x43 ,
                                0x03 ,
                                0x00 ,
                                0x3c,
                                (byte)(iPriority - 1),
                                0x14
                              };
                              break;
                         case CharacterCode.CC949_CS:
                              oCommand = new byte[]{
                                SpecialCharacterCode.FS ,
                                SpecialCharacterCode.OPENING_PARENTHESIS ,
                                0x43 ,
                                0x03 ,
                                0x00 ,
                                0x3c,
                                (byte)(iPriority - 1),
                                0x29
                              };
                              break;
                         case CharacterCode.CC950_CS:
                              oCommand = new byte[]{
                                SpecialCharacterCode.FS ,
                                SpecialCharacterCode.OPENING_PARENTHESIS ,
                                0x43 ,
                                0x03 ,
                                0x00 ,
                                0x3c,
                                (byte)(iPriority - 1),
                                0x1e
                              };
                              break;
                         default:
                              oCommand = new byte[]{
                                SpecialCharacterCode.FS ,
                                SpecialCharacterCode.OPENING_PARENTHESIS ,
                                0x43 ,
                                0x03 ,
                                0x00 ,
                                0x3c,
                                (byte)(iPriority - 1),
                                0x00
                              };
                              break;
                    }

               }

               return oCommand;

          }
     }

}
