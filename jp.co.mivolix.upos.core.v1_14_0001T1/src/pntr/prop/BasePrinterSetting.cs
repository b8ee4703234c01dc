// Core v1_14_0001T1 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/prop/BasePrinterSetting.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop
{
	/// <summary>
	/// Whole-printer settings contract. The scalar getters and setters cover printer-wide values.
	/// The per-station values from RotationMode down to Current2ByteCharAboveBaseLine mirror
	/// BaseStationSetting, so a change to one list usually needs the same change in the other.
	/// </summary>
	public interface BasePrinterSetting
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
	    //.NET移行
	    bool GetBuffer();
	    void SetBuffer(bool bBuffer);

	    //.NET移行
	    bool GetBecomeWaitRemoval();
	    void SetBecomeWaitRemoval(bool bBecomeWaitRemoval);

	    //.NET移行
	    int GetStation();
	    void SetStation(int iStationIndex);

	    //.NET移行
	    int GetCharacterSet();
	    void SetCharacterSet(int iCharacterSet);

	    //.NET移行
	    int GetInternationalCharacter();
	    void SetInternationalCharacter(int iInternationalCharacter);

	    //.NET移行
	    int GetIncludeEscSequence();
	    void SetIncludeEscSequence(int iIncludeEscSequence);

	    //.NET移行
	    int GetFontTypeface();
	    void SetFontTypeface(int iFontTypeface);

	    //.NET移行
	    string GetFontTypefaceName();
	    void SetFontTypefaceName(string strFontTypefaceName);

	    //.NET移行
	    int GetSlipSelection();
	    void SetSlipSelection(int iSlipSelection);

	    //.NET移行
	    int GetErrorState();
	    void SetErrorState(int iErrorState);

	    //.NET移行
	    long GetIndependentProperties();
	    /// <summary>
	    /// Takes a long, unlike the int members around it, so implementations must not narrow the
	    /// value to int.
	    /// </summary>
	    void SetIndependentProperties(long lProperties);
	    //.NET移行	
	    int GetRotationMode();
	    void SetRotationMode(int iRotationMode);
	    //.NET移行	
	    int GetFontIndex();
	    void SetFontIndex(int iFontIndex);
	    //.NET移行	
	    int GetLineHeight();
	    void SetLineHeight(int iLineHeight);
	    //.NET移行	
	    int GetLetterQuality();
	    void SetLetterQuality(int iLetterQuality);
	    //.NET移行	
	    int GetLineSpacing();
	    void SetLineSpacing(int iLineSpacing);
	    //.NET移行	
	    int GetAlignment();
	    void SetAlignment(int iAlignment);
	    //.NET移行	
	    int GetLeftMargin();
	    void SetLeftMargin(int iLeftMargin);
	    //.NET移行	
	    int GetCurrentCharHeight();
	    void SetCurrentCharHeight(int iCharHeight);
	    //.NET移行
	    int GetCurrentCharWidth();
	    void SetCurrentCharWidth(int iCharWidth);
	    //.NET移行	
	    int GetCurrentCharAboveBaseLine();
	    void SetCurrentCharAboveBaseLine(int iCharAboveBaseLine);
	    //.NET移行	
	    int GetCurrent2ByteCharHeight();
	    void SetCurrent2ByteCharHeight(int iCurrent2ByteCharHeight);
	    //.NET移行
	    int GetCurrent2ByteCharWidth();
	    void SetCurrent2ByteCharWidth(int iCurrent2ByteCharWidth);
	    //.NET移行	
	    int GetCurrent2ByteCharAboveBaseLine();
	    void SetCurrent2ByteCharAboveBaseLine(int iCurrent2ByteCharAboveBaseLine);
	    //.NET移行	
	    int GetTransmitImageSize();

	    /// <summary>
	    /// Station lookups take an int station index. The interface states no valid range, so
	    /// callers must use the same indexing as SetStation.
	    /// </summary>
	    BasePrinterSetting GetPrinterSetting(int iStationIndex);
	    void SetStationSettingObject(int iStationIndex, BaseStationSetting objStationSetting);
	    BaseStationSetting GetStationSettingObject(int iStationIndex);
	    /// <summary>
	    /// Returns object, so callers must cast the result back to BasePrinterSetting.
	    /// </summary>
	    object Clone();
	    /// <summary>
	    /// Returns a long, which matches the width of SetIndependentProperties rather than an int.
	    /// </summary>
	    long CompareProperties(BasePrinterSetting objProperties);
	    void UpdateProperties(BasePrinterSetting objProperties);
	    void UpdateStationProperty(BasePrinterSetting objProperties, int iStationIndex);
	    /// <summary>
	    /// Transmit image size accumulates through this call and ClearTransmitImageSize rather than
	    /// through a plain setter.
	    /// </summary>
	    void IncrementTransmitImageSize(int iImageSize);
	    void ClearTransmitImageSize();
	    /// <summary>
	    /// The three Unicode character values have their own getters and setters, separate from
	    /// CharacterSet and InternationalCharacter, and ResetCharacterSettingForUnicode resets them
	    /// together.
	    /// </summary>
	    void SetCharacterTableForUnicode(int iCharacterTable);
	    int GetCharacterTableForUnicode();
	    void SetInternationalCharForUnicode(int iInternationalChar);
	    int GetInternationalCharForUnicode();
	    void SetKanjiModeForUnicode(int iKanjiMode);
	    int GetKanjiModeForUnicode();
	    void ResetCharacterSettingForUnicode();
	}
}
