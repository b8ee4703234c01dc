/*
 * Contract for one display window, created by CreateWindow from window capabilities, device info
 * and a display port control. Text placement, bitmap, clear, scroll and refresh calls act on the
 * window, and its command bytes are read through GetOutputCommand and GetCreateWindowCommand.
 * Setters configure the cursor, marquee and inter-character timing, font, line spacing,
 * escape-sequence capabilities, multibyte support and the class names of instances. IsMarqueeMode
 * and IsTeletypeMode report the current output mode, and DestroyWindow and DeleteBaseDisplayWindow
 * end its use.
 */
using jp.co.mivolix.upos.core.v1_11_0002.disp.io;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	public interface BaseDisplayWindow
	{
		void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl);

		void DestroyWindow();

		void DeleteBaseDisplayWindow();

		/// <summary>
		/// The attribute and character set are given for each call, separate from the window-level
		/// value held by GetAttribute and SetAttribute.
		/// </summary>
		void DisplayTextAt(int iCursorRow, int iCursorColumn, string strData, int iAttribute,
			int iCharacterSet);

		void DisplayBitmap(string strFilename, int iWidth, int iAlignmentX, int iAlignmentY);

		void ClearText();

		void ClearTeletypeData();

		void RefreshWindow();

		void ScrollText(int iDirection, int iUnits);

		byte[] GetOutputCommand();

		byte[] GetCreateWindowCommand();

		bool IsMarqueeMode();

		bool IsTeletypeMode();

		int GetCursorCharacter();

		void	SetCursorColumn(int iCursorColumn);
		
		void	SetCursorRow(int iCursorRow);

		// Set cursor shape (Cursor type allows you to specify a mix of),
		void	SetCursorType(int iCursorType);

		void	SetCursorUpdate(bool bCursorUpdate);

		void	SetInterCharacterWait(int iInterCharacterWait);

		void	SetMarqueeFormat(int iMarqueeFormat);

		void	SetMarqueeRepeatWait(int iMarqueeRepeatWait);

		void	SetMarqueeType(int iMarqueeType);

		void	SetMarqueeUnitWait(int iMarqueeUnitWait);

		void	SetDisplayThreadSuspend(bool bSuspend);

		void	SetFontType(int iFontType, int iCharWidth,int iCharHeight);

		void	SetLineSpacing (int iLineSpacing);

		void	SetCapEscapeSequence(CapEscapeSequenceStruct objCapEscapeSequence);

		DisplayWindowProperties GetWindowProperties();

		void	SetWindowProperties (DisplayWindowProperties objWindowProperties);

		CapWindowStruct GetCapWindowStruct();

		int GetCurrentWindowType();

		void SetSupportMultibyteCommand(bool bSupportMultibyteCommand);

		/// <summary>
		/// Takes two separate minimums, one for marquee waits and one for inter-character waits.
		/// </summary>
		void SetMinimumThreadWait(int iMinMarqueeWait,int iMinInterCharacterWait);

		void SetInstanceClassName(ClassNameStruct objClassName);

		void SaveData();

		void UndoData();
        
		int GetAttribute();

		void SetAttribute(int iAttribute);

	}
}
