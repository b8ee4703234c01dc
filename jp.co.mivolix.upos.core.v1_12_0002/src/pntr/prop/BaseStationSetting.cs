// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/prop/BaseStationSetting.cs).


namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.prop
{
	/// <summary>
	/// Per-station layout and character settings. Members match the station block of
	/// BasePrinterSetting one for one, so keep both lists aligned.
	/// </summary>
	public interface BaseStationSetting
	{
	    //------------------------------------------------------
	    // public method
	    //------------------------------------------------------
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
     	    
	    /// <summary>
	    /// Returns object, so callers must cast the result to BaseStationSetting.
	    /// </summary>
	    object Clone();
	    long CompareProperties(BaseStationSetting objProperties);
	    void UpdateProperties(BaseStationSetting objProperties);
	    /// <summary>
	    /// Takes a long property type, the same width that CompareProperties returns.
	    /// </summary>
	    void ResetProperty(long lPropertyType);
	}
}
