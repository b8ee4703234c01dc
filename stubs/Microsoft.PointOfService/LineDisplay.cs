// Stand-in for POS for .NET (Microsoft.PointOfService), not the real product: the LineDisplay device class with the members
// the project uses and overrides.
using System;
using System.Drawing;

namespace Microsoft.PointOfService
{
    public abstract class LineDisplay : PosCommon
    {
        protected LineDisplay()
        {
        }

        public abstract int BlinkRate { get; set; }
        public abstract bool CapBitmap { get; }
        public abstract DisplayBlink CapBlink { get; }
        public abstract bool CapBlinkRate { get; }
        public abstract bool CapBrightness { get; }
        public abstract CharacterSetCapability CapCharacterSet { get; }
        public abstract DisplayCursors CapCursorType { get; }
        public abstract bool CapCustomGlyph { get; }
        public abstract bool CapDescriptors { get; }
        public abstract bool CapHMarquee { get; }
        public abstract bool CapICharWait { get; }
        public abstract bool CapMapCharacterSet { get; }
        public abstract DisplayReadBack CapReadBack { get; }
        public abstract DisplayReverse CapReverse { get; }
        public abstract bool CapScreenMode { get; }
        public abstract bool CapVMarquee { get; }
        public abstract int CharacterSet { get; set; }
        public abstract int[] CharacterSetList { get; }
        public abstract int Columns { get; }
        public abstract int CurrentWindow { get; set; }
        public abstract int CursorColumn { get; set; }
        public abstract int CursorRow { get; set; }
        public abstract DisplayCursors CursorType { get; set; }
        public abstract bool CursorUpdate { get; set; }
        public abstract RangeOfCharacters[] CustomGlyphList { get; }
        public abstract int DeviceBrightness { get; set; }
        public abstract int DeviceColumns { get; }
        public abstract int DeviceDescriptors { get; }
        public abstract int DeviceRows { get; }
        public abstract int DeviceWindows { get; }
        public abstract int GlyphHeight { get; }
        public abstract int GlyphWidth { get; }
        public abstract int InterCharacterWait { get; set; }
        public abstract bool MapCharacterSet { get; set; }
        public abstract DisplayMarqueeFormat MarqueeFormat { get; set; }
        public abstract int MarqueeRepeatWait { get; set; }
        public abstract DisplayMarqueeType MarqueeType { get; set; }
        public abstract int MarqueeUnitWait { get; set; }
        public abstract int MaximumX { get; }
        public abstract int MaximumY { get; }
        public abstract int Rows { get; }
        public abstract int ScreenMode { get; set; }
        public abstract DisplayScreenMode[] ScreenModeList { get; }
        public abstract void ClearDescriptors();
        public abstract void ClearText();
        public abstract void CreateWindow(int viewportRow, int viewportColumn, int viewportHeight, int viewportWidth, int windowHeight, int windowWidth);
        public abstract void DefineGlyph(int glyphCode, byte[] glyph);
        public abstract void DestroyWindow();
        public abstract void DisplayBitmap(string fileName, int alignmentX, int alignmentY);
        public abstract void DisplayBitmap(string fileName, int width, int alignmentX, int alignmentY);
        public abstract void DisplayText(string data);
        public abstract void DisplayText(string data, DisplayTextMode attribute);
        public abstract void DisplayTextAt(int row, int column, string data);
        public abstract void DisplayTextAt(int row, int column, string data, DisplayTextMode attribute);
        public abstract int ReadCharacterAtCursor();
        public abstract void RefreshWindow(int window);
        public abstract void ScrollText(DisplayScrollText direction, int units);
        public abstract void SetBitmap(int bitmapNumber, string fileName, int alignmentX, int alignmentY);
        public abstract void SetBitmap(int bitmapNumber, string fileName, int width, int alignmentX, int alignmentY);
        public abstract void SetDescriptor(int descriptor, DisplaySetDescriptor attribute);
    }
}
