/*
 * Declares the bar code building contracts: a shared base for size, margins and command output, 1D
 * and 2D extensions that add text, symbology and font or top and bottom margins, and a separate
 * command creator that takes layout options through setters. BaseCode.CreateBarCodeCommand turns
 * data bytes into command bytes, while the creator returns a BarCodeCommandStruct.
 */
namespace jp.co.mivolix.upos.pntr.barcode
{
    using jp.co.mivolix.uposcommon;

    /// <summary>
    /// Interface for 1D bar code building.
    /// </summary>
    public interface Base1DCode : BaseCode
    {
        void SetText(int iText);

        void SetSymbologyType(int iSymbologyType);

        void SetFont(int iFont);

        int GetFontHeight(int iFontType);
    }
}
namespace jp.co.mivolix.upos.pntr.barcode
{
    using jp.co.mivolix.uposcommon;

    /// <summary>
    /// Interface for 2D bar code building.
    /// </summary>
    public interface Base2DCode : BaseCode
    {
        int GetTopMargin();

        int GetBottomMargin();
    }
}
namespace jp.co.mivolix.upos.pntr.barcode
{
    /// <summary>
    /// Create a command for the bar code print interface.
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
        /// Symbology and whether a rotation command is included arrive as arguments, while
        /// alignment, size, text and font come from the setters declared above.
        /// </summary>
        BarCodeCommandStruct CreateBarCodeCommand(int iSymbologyType, byte[] abyBarCodeData, bool bWithRotateCommand);

        void SetMinimumModuleSize(int iSize);
    }
}
namespace jp.co.mivolix.upos.pntr.barcode
{

    /// <summary>
    /// Interface for bar code print.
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
