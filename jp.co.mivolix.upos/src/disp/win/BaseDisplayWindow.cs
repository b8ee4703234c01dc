/*
 * Declares what a display window must provide: it is built from a capability structure, device
 * information and a port control, takes text, bitmaps, cursor, marquee and font settings, and
 * hands back command bytes for the caller. The graphic variant inherits every member and adds
 * image and multibyte width members, so a graphic window can stand wherever the base type is
 * expected.
 */
namespace jp.co.mivolix.upos.disp.win
{
    using System;
    using jp.co.mivolix.upos.disp.io;
    using jp.co.mivolix.uposcommon.util.XML;

    /// <summary>
    ///  Interface that defines the basic operation of the display window.
    /// </summary>
    public interface BaseDisplayWindow
    {
        /// <summary>
        /// Takes the capability, device information and port control objects in one call, so an
        /// implementation gets everything needed to build the window at once.
        /// </summary>
        void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl);

        void DestroyWindow();

        void DeleteBaseDisplayWindow();

        void DisplayTextAt(int iCursorRow, int iCursorColumn, String strData, int iAttribute, int iCharacterSet);

        void DisplayBitmap(String strFilename, int iWidth, int iAlignmentX, int iAlignmentY);

        void ClearText();

        void ClearTeletypeData();

        void RefreshWindow();

        void ScrollText(int iDirection, int iUnits);

        /// <summary>
        /// Output and window creation commands come back as byte arrays; nothing in these
        /// signatures sends them to the device.
        /// </summary>
        byte[] GetOutputCommand();

        byte[] GetCreateWindowCommand();

        bool IsMarqueeMode();

        bool IsTeletypeMode();

        int GetCursorCharacter();

        void SetCursorColumn(int iCursorColumn);

        void SetCursorRow(int iCursorRow);

        void SetCursorType(int iCursorType);

        void SetCursorUpdate(bool bCursorUpdate);

        void SetInterCharacterWait(int iInterCharacterWait);

        void SetMarqueeFormat(int iMarqueeFormat);

        void SetMarqueeRepeatWait(int iMarqueeRepeatWait);

        void SetMarqueeType(int iMarqueeType);

        void SetMarqueeUnitWait(int iMarqueeUnitWait);

        void SetDisplayThreadSuspend(bool bSuspend);

        void SetFontType(int iFontType, int iCharWidth, int iCharHeight);

        void SetLineSpacing(int iLineSpacing);

        void SetCapEscapeSequence(CapEscapeSequenceStruct objCapEscapeSequence);

        DisplayWindowProperties GetWindowProperties();

        void SetWindowProperties(DisplayWindowProperties objWindowProperties);

        CapWindowStruct GetCapWindowStruct();

        int GetCurrentWindowType();

        void SetSupportMultibyteCommand(bool bSupportMultibyteCommand);

        void SetMinimumThreadWait(int iMinMarqueeWait, int iMinInterCharacterWait);

        void SetInstanceClassName(ClassNameStruct objClassName);

        /// <summary>
        /// SaveData and UndoData take no arguments, so any saved state has to be held inside the
        /// implementation.
        /// </summary>
        void SaveData();

        void UndoData();

        int GetAttribute();

        void SetAttribute(int iAttribute);
    }

    /// <summary>
    ///  This is the interface which defines the action of the graphic device used.
    /// </summary>
    public interface BaseGraphicWindow : BaseDisplayWindow
    {
        void SetBaseSetImage(jp.co.mivolix.upos.disp.image.BaseSetImage objSetIamge);

        void SetMultibyteCharWidth(int iWidth);

        bool IsDisplayImage(int iImageNumber);
    }
}
