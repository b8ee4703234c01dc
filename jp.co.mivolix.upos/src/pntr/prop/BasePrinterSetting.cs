/*
 * Contract for a printer's full setting set. It holds global values such as buffering, character
 * set, international character, error state and the font typeface name. It also has the character,
 * layout and font values that BaseStationSetting declares. Per-station setting objects are stored
 * and read by station index. The current station is kept as a separate value.
 */
namespace jp.co.mivolix.upos.pntr.prop
{
    public interface BasePrinterSetting
    {
        /// <summary>
        /// Returns object, so callers must cast the copy back to BasePrinterSetting.
        /// </summary>
        object Clone();
        /// <summary>
        /// Compares against another setting and returns a long rather than a boolean.
        /// </summary>
        long CompareProperties(BasePrinterSetting objProperties);
        /// <summary>
        /// With IncrementTransmitImageSize and GetTransmitImageSize, this keeps a running total of
        /// image size that can be reset.
        /// </summary>
        void ClearTransmitImageSize();
        /// <summary>
        /// Takes a station index, the same key used by the station setting object accessors.
        /// </summary>
        BasePrinterSetting GetPrinterSetting(int iStationIndex);
        int GetStation();
        bool GetBuffer();
        int GetIncludeEscSequence();
        int GetTransmitImageSize();
        int GetCurrentCharAboveBaseLine();
        int GetInternationalCharacter();
        bool GetBecomeWaitRemoval();
        int GetCharacterSet();
        int GetCurrent2ByteCharAboveBaseLine();
        int GetCurrent2ByteCharHeight();
        int GetCurrent2ByteCharWidth();
        int GetCurrentCharHeight();
        int GetCurrentCharWidth();
        int GetAlignment();
        int GetErrorState();
        int GetFontIndex();
        int GetFontTypeface();
        string GetFontTypefaceName();
        long GetIndependentProperties();
        int GetLeftMargin();
        int GetLetterQuality();
        int GetLineHeight();
        int GetLineSpacing();
        int GetRotationMode();
        int GetSlipSelection();
        /// <summary>
        /// Copies properties from another setting for one station index. UpdateProperties below
        /// takes no index.
        /// </summary>
        void UpdateStationProperty(BasePrinterSetting objProperties, int iStationIndex);
        void SetBuffer(bool bBuffer);
        void UpdateProperties(BasePrinterSetting objProperties);
        void IncrementTransmitImageSize(int iImageSize);
        void SetAlignment(int iAlignment);
        void SetBecomeWaitRemoval(bool bBecomeWaitRemoval);
        void SetCharacterSet(int iCharacterSet);
        void SetCurrent2ByteCharAboveBaseLine(int iCurrent2ByteCharAboveBaseLine);
        void SetCurrent2ByteCharHeight(int iCurrent2ByteCharHeight);
        void SetCurrent2ByteCharWidth(int iCurrent2ByteCharWidth);
        void SetCurrentCharAboveBaseLine(int iCharAboveBaseLine);
        void SetCurrentCharHeight(int iCharHeight);
        void SetCurrentCharWidth(int iCharWidth);
        void SetErrorState(int iErrorState);
        void SetFontIndex(int iFontIndex);
        void SetFontTypeface(int iFontTypeface);
        void SetFontTypefaceName(string strFontTypefaceName);
        void SetIncludeEscSequence(int iIncludeEscSequence);
        /// <summary>
        /// Independent properties are passed as one long value, matching the getter above.
        /// </summary>
        void SetIndependentProperties(long lProperties);
        void SetInternationalCharacter(int iInternationalCharacter);
        void SetLeftMargin(int iLeftMargin);
        void SetLetterQuality(int iLetterQuality);
        void SetLineHeight(int iLineHeight);
        void SetLineSpacing(int iLineSpacing);
        void SetRotationMode(int iRotationMode);
        void SetSlipSelection(int iSlipSelection);
        void SetStation(int iStationIndex);
        void SetStationSettingObject(int iStationIndex, BaseStationSetting objStationSetting);

        BaseStationSetting GetStationSettingObject(int iStationIndex);
    }
}
