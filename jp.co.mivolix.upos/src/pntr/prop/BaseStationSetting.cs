/*
 * Contract for the settings kept for each printer station: alignment, single and double byte
 * character metrics, font index, left margin, letter quality, line height and spacing, and
 * rotation. BasePrinterSetting stores these objects by station index and repeats the same getters
 * and setters.
 */
namespace jp.co.mivolix.upos.pntr.prop
{
    public interface BaseStationSetting
    {
        /// <summary>
        /// Returns object, so callers must cast the copy back to BaseStationSetting.
        /// </summary>
        object Clone();
        long CompareProperties(BaseStationSetting objProperties);
        int GetAlignment();
        int GetCurrent2ByteCharAboveBaseLine();
        int GetCurrent2ByteCharHeight();
        int GetCurrent2ByteCharWidth();
        int GetCurrentCharAboveBaseLine();
        int GetCurrentCharHeight();
        int GetCurrentCharWidth();
        int GetFontIndex();
        int GetLeftMargin();
        int GetLetterQuality();
        int GetLineHeight();
        int GetLineSpacing();
        int GetRotationMode();
        /// <summary>
        /// Takes a long property type selector in place of one reset method per property.
        /// </summary>
        void ResetProperty(long lPropertyType);
        void SetAlignment(int iAlignment);
        void SetCurrent2ByteCharAboveBaseLine(int iCurrent2ByteCharAboveBaseLine);
        void SetCurrent2ByteCharHeight(int iCurrent2ByteCharHeight);
        void SetCurrent2ByteCharWidth(int iCurrent2ByteCharWidth);
        void SetCurrentCharAboveBaseLine(int iCharAboveBaseLine);
        void SetCurrentCharHeight(int iCharHeight);
        void SetCurrentCharWidth(int iCharWidth);
        void SetFontIndex(int iFontIndex);
        void SetLeftMargin(int iLeftMargin);
        void SetLetterQuality(int iLetterQuality);
        void SetLineHeight(int iLineHeight);
        void SetLineSpacing(int iLineSpacing);
        void SetRotationMode(int iRotationMode);
        void UpdateProperties(BaseStationSetting objProperties);
    }
}
