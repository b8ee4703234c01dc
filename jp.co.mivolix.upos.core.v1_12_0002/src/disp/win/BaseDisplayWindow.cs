using jp.co.mivolix.uposcommon.util.XML;
using jp.co.mivolix.upos.core.v1_12_0002.disp.image;
using jp.co.mivolix.upos.core.v1_12_0002.disp.io;

namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	/// <summary>
	/// Interface class of DisplayWindow.
    /// </summary>
/// <remarks>
/// A display area for text drawing and outputs the text by specifying its area.
/// In Japan, the area is defined as a window.
/// With a text window, you can define a rectangular area on a display and display text within it.
/// There are two types that can be selected when you define a text window: a MARQUEE type (automatic scrolling) and TELETYPE type (manual scrolling).
/// With the MARQUEE type, an entire string to display within the area is defined collectively using displayText method,
/// and the text scrolls automatically from right to left.
/// On the other hand, with the TELETYPE type, text scrolling is performed manually because certain characters are processed as control codes as well as
/// before text is displayed on the display.
/// </remarks>
public interface BaseDisplayWindow
	{
		//---------------------------------------
		//public API (functions from IDisplayWindow)
		//---------------------------------------
		/// <summary>
		/// Generate the window.
		/// </summary>
		void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl);

		/// <summary>
		/// Eliminates the window.
		/// </summary>
		void DestroyWindow();

		/// <summary>
		/// Deletes BaseDisplayWindow itself.
		/// </summary>
		void DeleteBaseDisplayWindow();

		/// <summary>
		/// Displays text in the window.        
		/// </summary>
		void DisplayTextAt(int iCursorRow, int iCursorColumn, string strData, int iAttribute, int iCharacterSet);

		/// <summary>
		/// Displays bitmap in the window.
		/// </summary>
		void DisplayBitmap(string strFilename, int iWidth, int iAlignmentX, int iAlignmentY);

		/// <summary>
		/// Clears text in the window.
		/// </summary>
		void ClearText();

		/// <summary>
		/// Clears the teletype data from buffer.
		/// </summary>
		void ClearTeletypeData();


		/// <summary>
		/// Updates the screen.
		/// </summary>
		void RefreshWindow();

		/// <summary>
		/// Scrolls text in the window so that currently displayed text moves in specified direction.
		/// </summary>
		void ScrollText(int iDirection, int iUnits);



		/// <summary>
		/// Returns the command bytes for the window's current output.
		/// </summary>
		byte[] GetOutputCommand();
		/// <summary>
		/// Returns the command bytes that define this window on the device; send them before any
		/// output for the window.
		/// </summary>
		byte[] GetCreateWindowCommand();
		/// <summary>
		/// True when the window is the MARQUEE type, where text scrolls automatically.
		/// </summary>
		bool IsMarqueeMode();
		/// <summary>
		/// True when the window is the TELETYPE type, where scrolling is manual and control
		/// characters are processed.
		/// </summary>
		bool IsTeletypeMode();



        /// <summary>
        /// Gets the cursor character.
        /// </summary>
        /// <returns></returns>
        int GetCursorCharacter();

		/// <summary>
		/// Sets the cursor column.
		/// </summary>
		void SetCursorColumn(int iCursorColumn);

		/// <summary>
		/// Sets the cursor row.
		/// </summary>
		void SetCursorRow(int iCursorRow);

		/// <summary>
		/// Sets the cursor type.
		/// </summary>
		void SetCursorType(int iCursorType);

		/// <summary>
		/// Sets the cursor update.
		/// </summary>
		void SetCursorUpdate(bool bCursorUpdate);

		/// <summary>
		/// Sets the Inter character wait.
		/// </summary>
		void SetInterCharacterWait(int iInterCharacterWait);

		/// <summary>
		/// Sets the marquee format.
		/// </summary>
		/// <param name="iMarqueeFormat"></param>
		void SetMarqueeFormat(int iMarqueeFormat);

		/// <summary>
		/// Sets the marquee repeat wait.
		/// </summary>
		void SetMarqueeRepeatWait(int iMarqueeRepeatWait);

		/// <summary>
		/// Sets the type of the marquee.
		/// </summary>
		void SetMarqueeType(int iMarqueeType);

		/// <summary>
		/// Sets the marquee unit wait.
		/// </summary>
		void SetMarqueeUnitWait(int iMarqueeUnitWait);

		/// <summary>
		/// Sets a flag for display Wait Thread suspend function. 
		/// </summary>
		void SetDisplayThreadSuspend(bool bSuspend);

		/// <summary>
		/// Sets the font type.
		/// </summary>
		void SetFontType(int iFontType, int iCharWidth, int iCharHeight);

		/// <summary>
		/// Sets line spacing. Valid range: 16 to 99.
		/// </summary>
		void SetLineSpacing(int iLineSpacing);

		/// <summary>
		/// Sets the cap escape sequence.
		/// </summary>
		void SetCapEscapeSequence(CapEscapeSequenceStruct objCapEscapeSequence);

		/// <summary>
		/// Gets a present window properties.
		/// </summary>
		DisplayWindowProperties GetWindowProperties();

		/// <summary>
		/// Replaces the window properties as a whole, usually with a value taken earlier from
		/// GetWindowProperties.
		/// </summary>
		void SetWindowProperties(DisplayWindowProperties objWindowProperties);


		/// <summary>
		/// Returns the window definition given to CreateWindow.
		/// </summary>
		CapWindowStruct GetCapWindowStruct();
		/// <summary>
		/// Returns the type of the current window, marquee or teletype.
		/// </summary>
		int GetCurrentWindowType();

		/// <summary>
		/// Sets the support multibyte command.
		/// </summary>
		void SetSupportMultibyteCommand(bool bSupportMultibyteCommand);

		/// <summary>
		/// Sets the minimum thread wait.
		/// </summary>
		void SetMinimumThreadWait(int iMinMarqueeWait, int iMinInterCharacterWait);

		/// <summary>
		/// Sets the name of the class.
		/// </summary>
		void SetInstanceClassName(ClassNameStruct objClassName);


		/// <summary>Saves IDisplayWindow data into VectorData.</summary>
		void SaveData();

		/// <summary>Copies VectorData to UndoVectorData and restores IDisplayWindow data from VectorData.</summary>
		void UndoData();

		/// <summary>
		/// Gets a character string attribute
		/// </summary>
		int GetAttribute();

		/// <summary>
		/// Sets the attribute of DisplayAttribute.
		/// </summary>
		void SetAttribute(int iAttribute);



    }

	/// <summary>
	/// Window on a graphic display, which adds bitmap images and a width for multibyte characters.
	/// </summary>
	public interface BaseGraphicWindow : BaseDisplayWindow
	{

		/// <summary>
		/// Sets the image store that this window uses to look up and draw registered bitmaps.
		/// </summary>
		void SetBaseSetImage(BaseSetImage objSetIamge);
		/// <summary>
		/// Sets the width of a multibyte character, used when working out column positions.
		/// </summary>
		void SetMultibyteCharWidth(int iWidth);

		/// <summary>
		/// True when the given image number is shown in this window.
		/// </summary>
		bool IsDisplayImage(int iImageNumber);
	}
}
