/*
 * Declares the barcode layer: BaseCode holds height, width, their maxima, margins and a minimum
 * module size, and turns encoded data into command bytes. Base1DCode adds text, symbology and
 * font, and Base2DCode adds top and bottom margins. BaseBarCodeCommandCreator takes the symbology,
 * data and a rotate flag per call and returns a BarCodeCommandStruct.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
    /// <summary>
    /// 一次元コード
    /// </summary>
    public interface Base1DCode : BaseCode
    {
        void SetText(int iText);
        void SetSymbologyType(int iSymbologyType);
        void SetFont(int iFont);
        /// <summary>
        /// Takes a font type and returns a height as an int, while SetFont only selects the font.
        /// </summary>
        int GetFontHeight(int iFontType);
    }

    /// <summary>
    /// 二次元コード
    /// </summary>
    public interface Base2DCode : BaseCode
    {
        int GetTopMargin();
        int GetBottomMargin();
    }

    /// <summary>
    /// バーコードコマンドの作成
    /// </summary>
    public interface BaseBarCodeCommandCreator
    {
        int GetCapAlignment();
        int GetCapRotateMode();
        int GetCapText();
        void SetAlignment(int iAlignment);
        void SetHeight(int iHeight);
        void SetWidth(int iWidth);
        void SetMaxHeight(int iMaxHeight);
        void SetMaxWidth(int iMaxWidth);
        void SetRotateMode(int iRotateMode);
        void SetText(int iText);
        void SetFont(int iFont);
        void SetWithMargin(bool bMargin);
        void SetFontHeight(int iFontHeight);
        /// <summary>
        /// Unlike BaseCode.CreateBarCodeCommand, which takes only data and returns bytes, this
        /// takes the symbology type and the rotate flag on each call and returns a
        /// BarCodeCommandStruct.
        /// </summary>
        BarCodeCommandStruct CreateBarCodeCommand(int iSymbologyType, byte[] abyBarCodeData, bool bWithRotateCommand);
        void SetMinimumModuleSize(int iSize);
    }

    /// <summary>
    /// コード共通
    /// </summary>
    public interface BaseCode
    {
        int GetHeight();
        void SetHeight(int iHeight);
        int GetWidth();
        void SetWidth(int iWidth);
        void SetMaxHeight(int iMaxHeight);
        void SetMaxWidth(int iMaxWidth);
        int GetLeftMargin();
        int GetRightMargin();
        byte[] CreateBarCodeCommand(byte[] abyBarCodeData);
        void SetMinimumModuleSize(int iSize);
    }
}
