/*
 * Keeps a text window's character grid and turns text, clear, scroll and refresh requests into
 * device command bytes, which callers collect with GetOutputCommand. Text passes through an
 * AnalyzeTextData instance, which splits it into per-character data. A TextDisplayData instance
 * then writes that data into the grid and builds commands. A DisplayThread plays timed output: a
 * teletype object for character-by-character writing, or a marquee object for scrolling. Both the
 * teletype callback and the window methods lock the current grid. SetInstanceClassName must be
 * called before CreateWindow, because the helper objects are created by reflection from the class
 * names it supplies.
 */
using System;
using System.IO;
using System.Runtime.Remoting;
using System.Threading;
using System.Collections;
using System.Reflection;
using jp.co.mivolix.upos.core.v1_11_0002.disp.io;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// Text-mode window. Bitmap, line spacing and font requests are rejected with error 23, and
	/// GetCurrentWindowType reports 1.
	/// </summary>
	public class TextWindow : BaseDisplayWindow
	{
		/// <summary>
		/// Private clone of the window capabilities taken in CreateWindow; it supplies the logical
		/// and viewport sizes used for every bounds check.
		/// </summary>
		protected CapWindowStruct						m_objCapWindowStruct;
		/// <summary>
		/// Marquee helper. It is dropped whenever the marquee type is not 5 and a plain operation
		/// runs. Under type 5 it owns the grid that text is written into.
		/// </summary>
		protected BaseDisplayMarquee					m_objMarquee;
		protected DisplayWindowProperties				m_objDisplayWindowProperties;
		protected CapEscapeSequenceStruct				m_objCapEscapeSequence;
		/// <summary>
		/// Cursor position captured by SaveData and restored by UndoData, together with the backup
		/// grid.
		/// </summary>
		protected int									m_iBackupCursorRow;
		protected int									m_iBackupCursorColumn;
		/// <summary>
		/// Command bytes produced by the last operation. Most operations replace it, and an empty
		/// array means nothing to send.
		/// </summary>
		protected byte[]								m_abyOutputCommand;
		protected CharacterDataStruct					m_objCharacterData = new CharacterDataStruct();
		/// <summary>
		/// Current text attribute, starting at -1 until the first DisplayTextAt or SetAttribute. It
		/// is handed to a new marquee in SetMarqueeType.
		/// </summary>
		protected int									m_iAttribute = -1;
		/// <summary>
		/// Blank-cell template; cleared, shifted-out and border-trimmed cells each receive their
		/// own clone of it.
		/// </summary>
		protected CharacterDataStruct					m_objNoChar = new CharacterDataStruct();
		/// <summary>
		/// Returned by GetCursorCharacter when the cursor is outside the grid or the cell is null.
		/// </summary>
		protected int									m_iDefaultCharacterCode = 0x7F;
		protected bool									m_bSupportMultibyteCommand = false;
		protected int									m_iMultibyteCharWidth = 2;
		protected TextDisplayData						m_objCurrentLogicalWindowData;
		/// <summary>
		/// Snapshot for UndoData. CreateDisplayDataInstance seeds it with a clone so that UndoData
		/// works even before the first SaveData.
		/// </summary>
		protected TextDisplayData						m_objBackupLogicalWindowData;
		protected AnalyzeTextData						m_objAnalyze;
		protected DisplayThread							m_objThread;
		protected bool									m_bCapInternalVMarquee;
		protected bool									m_bCapInternalHMarquee;
		/// <summary>
		/// One logical row of blank cells, used to fill rows vacated by vertical data scrolling.
		/// </summary>
		protected CharacterDataStruct[]					m_aobjSpaceLine;
		protected ClassNameStruct						m_objClassName;

		public TextWindow()
		{
			return;
		}

		/// <summary>
		/// Order matters here. The properties come first because CreateSpaceLine and later steps
		/// read the cloned capabilities. The grid needs m_objClassName, the escape sequence and the
		/// no-char template. The thread is started last and then waited on until it suspends, so it
		/// runs nothing until a mode needs it.
		/// </summary>
		public virtual void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl)
		{
			if (objCapWindowStruct == null)
			{
				throw new IllegalParameterException(1004,
					"objCapWindowStruct");
			}

			if (objDisplayPortControl == null)
			{
				throw new IllegalParameterException(1004,
					"objDisplayPortControl");
			}
			m_objCapWindowStruct	= (CapWindowStruct)objCapWindowStruct.Clone();
			CreateWindowProperties();

			//Create a space.
			m_aobjSpaceLine = CreateSpaceLine();

			//Create data for command.
			m_objCurrentLogicalWindowData = CreateDisplayDataInstance(objCapWindowStruct);
			// With these flags, SetMarqueeType accepts the horizontal marquee types 3 and 4 but
			// rejects the vertical types 1 and 2 with error 1003.
			m_bCapInternalHMarquee = true;
			m_bCapInternalVMarquee = false;

			m_objCurrentLogicalWindowData.SetViewRow(0);
			m_objCurrentLogicalWindowData.SetViewColumn(0);

			m_objAnalyze = CreateAnalyzeInstance();
			try
			{
				// Analyzer setup failures are swallowed, so the window is still created. Later
				// analysis then depends on whatever state the analyzer was left in.
				m_objAnalyze.InitializeInstance(objCapWindowStruct.GetViewportColumns(), m_objCapEscapeSequence);
				m_objAnalyze.SetMultibyteCharWidth(m_iMultibyteCharWidth);
			}
			catch (DisplayWindowException ex)
			{
				// Ignore.
			}
			catch (IllegalParameterException ex)
			{
				// Ignore.
			}

			m_abyOutputCommand = new byte[0];

			// Start the thread for display control.
			m_objThread = CreateThreadInstance();
			m_objThread.SetBaseDisplayWindow(this);
			m_objThread.SetDisplayPortControl(objDisplayPortControl);
			m_objThread.SetOutputID(objCapWindowStruct.GetWindowNumber());
			m_objThread.Start();
			// Blocks until the thread reports suspended or stops being alive; see
			// SetDisplayThreadSuspend.
			SetDisplayThreadSuspend(true);

			return;
		}

		/// <summary>
		/// Writes text at a cursor position. In teletype mode, the text is queued for the thread to
		/// play one character at a time. In other modes, it goes straight into the grid and the
		/// resulting command is kept in m_abyOutputCommand. Under marquee type 5, the grid belongs
		/// to the marquee and no command is kept. Any marquee type other than 0 or 5 makes the call
		/// fail with error 32.
		/// </summary>
		public virtual void DisplayTextAt(int iCursorRow, int iCursorColumn, string strData, int iAttribute, int iCharacterSet)
		{
			if (IsMarqueeMode())
			{
				throw new DisplayWindowException(32, "Marquee is in execution.");
			}

			if (m_objDisplayWindowProperties.GetMarqueeType() != 5)
			{
				m_objMarquee = null;
			}

			ArrayList objTeletypeData = null;
			CharacterDataStruct objCurrentAttribute;

			// Returns the shared attribute object with its character set changed, so it is cloned
			// before being passed to the analyzer.
			objCurrentAttribute = GetNewAttribute(iCharacterSet);

			//Analyze character string data.
			if (strData != null)
			{
				// An empty string only records the attribute and clears pending output. A null
				// string is still passed to the analyzer.
				if (strData.Length == 0)
				{
					m_iAttribute = iAttribute;
				    m_abyOutputCommand = new byte[0];
				    return;
				}
			}

			//Check display data and decide display character data for command.
			if (m_objCharacterData.GetLineSpacing() > m_objCapWindowStruct.GetViewportRows())
			{
				throw new DisplayWindowException(42,
					"The width of the view port is too narrow to indicate the specified character.");
			}

			try
			{
				objTeletypeData = m_objAnalyze.AnalyzeData(strData, iAttribute, (CharacterDataStruct)objCurrentAttribute.Clone());
			}
			catch (IllegalParameterException ie)
			{
				// Nothing to do.
			}
			catch (DisplayWindowException dwe)
			{
				throw dwe;
			}

			bool bMustAllBlink	= m_objAnalyze.GetMustAllBlink();
			bool bMustAllReverse	= m_objAnalyze.GetMustAllReverse();
			// Null means nothing to draw, for example when the analyzer threw
			// IllegalParameterException or the text held only escape sequences. Only the
			// attribute, combined with any all-blink or all-reverse request, is kept.
			if (objTeletypeData == null)
			{
				m_iAttribute = iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
				m_abyOutputCommand = new byte[0];
				return;
			}

			TextDisplayData	objCommandData = GetCurrentDisplayData();

			m_abyOutputCommand = new byte[0];
			if (IsTeletypeMode())
			{
				m_iAttribute = iAttribute;
				// Throw an Exception when the bitmap image is specified in the escape sequence.
				if (m_objAnalyze.GetDisplayBitmapFlag())
				{
					throw new DisplayWindowException(41,
						"The image by escape sequence cannot be indicated in this operation mode.");
				}
				// With cursor update on, the text is applied to a throwaway clone just to learn
				// where the cursor ends up. The real grid is changed later, character by
				// character, through NotifyTeletypeData.
				if (m_objDisplayWindowProperties.GetCursorUpdate())
				{
					lock (m_objCurrentLogicalWindowData)
					{
						objCommandData = (TextDisplayData)m_objCurrentLogicalWindowData.Clone();
					}
					try
					{
						objCommandData.CreateCommandAndData(iCursorRow, iCursorColumn, objTeletypeData, false);
					}
					catch (IllegalParameterException le)
					{
						// nop
					}
				}

				// Create an instance of the object to be started.
				m_abyOutputCommand = new byte[0];
				BaseDisplayTeletype	objTeletype = CreateTeletypeInstance();
				objTeletype.SetCapWindowStruct(m_objCapWindowStruct);
				objTeletype.SetCursorPosition(iCursorRow, iCursorColumn);
				lock (m_objCurrentLogicalWindowData)
				{
					// The teletype works on its own copy of the grid, so its progress does not
					// disturb the window's data until it reports back through the event.
					objTeletype.SetTextDisplayData((TextDisplayData)m_objCurrentLogicalWindowData.Clone());
				}
				objTeletype.SetTeletypeData(objTeletypeData);
				objTeletype.SetAttribute(iAttribute);
				objTeletype.TeletypeNotifyEvent += new TeletypeNotifyHandler(NotifyTeletypeData);

				// Hands the teletype to the display thread, which raises TeletypeNotifyEvent as
				// characters are played.
				m_objThread.SetBaseDisplayTeletype(objTeletype);
			}
			else
			{
				// objCommandData is the marquee's grid under type 5 and the window's own grid
				// otherwise. On a bad position, the command is dropped rather than the call
				// failing.
				lock (objCommandData)
				{
					try
					{
						m_abyOutputCommand = objCommandData.CreateCommandAndData(iCursorRow, iCursorColumn, objTeletypeData, false);
					}
					catch (IllegalParameterException	ile)
					{
						m_abyOutputCommand = new byte[0];
					}
				}

				// Under type 5, the text only updates the marquee's grid and attribute, so no
				// command goes out now.
				if (m_objDisplayWindowProperties.GetMarqueeType() == 5)
				{
					m_abyOutputCommand = new byte[0];
					m_objMarquee.SetAttribute(iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse));
				}
				else
				{
					m_iAttribute = iAttribute | GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
				}
			}
			// objCommandData is the clone in teletype mode and the live grid otherwise. In both
			// cases it holds the cursor position reached after the text.
			if (m_objDisplayWindowProperties.GetCursorUpdate())
			{
				m_objDisplayWindowProperties.SetCursorRow(objCommandData.GetCursorRow());
				m_objDisplayWindowProperties.SetCursorColumn(objCommandData.GetCursorColumn());
			}
		}

		public virtual void DisplayBitmap(string strFilename, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			throw new DisplayWindowException(23,
				"This operation cannot be performed in the current window mode.");
		}

		public virtual void ClearText()
		{
			if (IsMarqueeMode())
			{
				throw new DisplayWindowException(32,
					"Marquee is in execution.");
			}

			// Flushes the teletype without clearing the thread's queue. The returned bytes are
			// discarded, because the screen is about to be cleared.
			if (IsTeletypeMode())
			{
				FinishTeletype(false);
			}

			ClearData();

			// Outside type 5, the refresh command redraws the now-blank viewport. Under type 5,
			// the cleared grid is the marquee's and nothing is sent.
			if (m_objDisplayWindowProperties.GetMarqueeType() != 5)
			{
				m_objMarquee = null;
				CreateRefreshCommand();
			}
			else
			{
				m_abyOutputCommand = new byte[0];
			}
		}

		public virtual void ClearTeletypeData()
		{
			m_objThread.ClearTeletypeData();
		}

		/// <summary>
		/// Snapshot of the cursor and a full clone of the grid. The previous snapshot is finalized
		/// before being replaced.
		/// </summary>
		public virtual void SaveData()
		{
			m_iBackupCursorRow = m_objDisplayWindowProperties.GetCursorRow();
			m_iBackupCursorColumn = m_objDisplayWindowProperties.GetCursorColumn();

			lock (m_objCurrentLogicalWindowData)
			{
				if (m_objBackupLogicalWindowData != null)
				{
					m_objBackupLogicalWindowData.FinalizeTextDisplayData();
				}
				m_objBackupLogicalWindowData = (TextDisplayData)m_objCurrentLogicalWindowData.Clone();
			}

			return;
		}

		/// <summary>
		/// Restores from a clone of the backup rather than the backup itself, so the same snapshot
		/// can be undone again. The old grid is finalized after the swap.
		/// </summary>
		public virtual void UndoData()
		{
			m_objDisplayWindowProperties.SetCursorRow(m_iBackupCursorRow);
			m_objDisplayWindowProperties.SetCursorColumn(m_iBackupCursorColumn);

			TextDisplayData objTextDisplayData = m_objCurrentLogicalWindowData;
			lock (objTextDisplayData)
			{
				m_objCurrentLogicalWindowData = (TextDisplayData)m_objBackupLogicalWindowData.Clone();
			}
			objTextDisplayData.FinalizeTextDisplayData();

			return;
		}

		/// <summary>
		/// Allowed only while the thread is suspended, so that the command is not built while the
		/// thread is drawing.
		/// </summary>
		public virtual void RefreshWindow()
		{
			if (!m_objThread.IsSuspend())
			{
				throw new DisplayWindowException(30,
					"The operation mode of the window is illegal.");
			}

			// In an active marquee, the refresh shows the marquee's current frame, and the marquee
			// is then advanced to its next frame.
			if (IsMarqueeMode())
			{
				//Marqueeのとき
				m_objMarquee.CreateRefreshCommand();
				m_abyOutputCommand = m_objMarquee.GetOutputCommand();
				
				m_objMarquee.CreateNextOutputData();
			}
			else
			{
				if (m_objDisplayWindowProperties.GetMarqueeType() != 5)
				{
					m_objMarquee = null;
				}
				CreateRefreshCommand();
			}
		}

		/// <summary>
		/// Directions 1 and 2 are vertical and 3 and 4 are horizontal. Zero units only redraws.
		/// When the logical size equals the viewport on that axis, the characters themselves are
		/// shifted. Otherwise the viewport moves over the larger logical grid, clamped at its
		/// edges.
		/// </summary>
		public virtual void ScrollText(int iDirection, int iUnits)
		{
			if (IsMarqueeMode())
			{
				throw new DisplayWindowException(32,
					"Marquee is in execution.");
			}

			bool bVertical = false;
			bool bHorizontal = false;
			switch(iDirection)
			{
			case 1:
			case 2:
				bVertical = true;
				break;
			case 3:
			case 4:
				bHorizontal = true;
				break;
			default:
				throw new IllegalParameterException(1004,
					"iDirection");
			}
			if (iUnits < 0)
			{
				throw new IllegalParameterException(1004,
					"iUnits");
			}

			m_objMarquee = null;
			if (iUnits != 0)
			{
				if (bVertical)
				{
					// For example, with 4 logical rows, a 2-row viewport and view row 1, direction
					// 1 with 3 units asks for row 4. AdjustAndSetViewPosition clamps that to row
					// 2.
					if (m_objCapWindowStruct.GetLogicalRows() == m_objCapWindowStruct.GetViewportRows())
					{
						MoveVerticalWindowData(iDirection, iUnits);
					}
					else
					{
						MoveVerticalViewPosition(iDirection, iUnits);
					}
				}
				else if (bHorizontal)
				{
					if (m_objCapWindowStruct.GetLogicalColumns() == m_objCapWindowStruct.GetViewportColumns())
					{
						MoveHorizontalWindowData(iDirection, iUnits);
					}
					else
					{
						MoveHorizontalViewPosition(iDirection, iUnits);
					}
				}
			}

			if (m_objDisplayWindowProperties.GetMarqueeType() != 5)
			{
				CreateRefreshCommand();
			}
			else
			{
				m_abyOutputCommand = new byte[0];
			}
		}

		/// <summary>
		/// Wraps the pending bytes between a create-text-window command and a delete-text-window
		/// command for this window, so each send is self-contained. With nothing pending, it
		/// returns an empty array without the wrapper.
		/// </summary>
		public virtual byte[] GetOutputCommand()
		{
			if (m_abyOutputCommand == null || m_abyOutputCommand.Length == 0)
			{
				return new byte[0];
			}

			MemoryStream outputDataStream	= new MemoryStream();
			DisplayWindowCommand commandAccessor	= new DisplayWindowCommand();
			byte[]	abyCommand = new byte[0];

			//To add the command for creating and deleting the window
			try
			{
				//Command for creating the window
				abyCommand = commandAccessor.GetCreateTextWindowCommand(m_objCapWindowStruct);
				outputDataStream.Write(abyCommand, 0, abyCommand.Length);
				//Character data
				abyCommand = m_abyOutputCommand;
				outputDataStream.Write(abyCommand, 0, abyCommand.Length);
				//Command for deleting the window
				abyCommand = commandAccessor.GetDeleteTextWindowCommand(m_objCapWindowStruct);
				outputDataStream.Write(abyCommand, 0, abyCommand.Length);
			}
			catch (IOException ioe)
			{
				// nop
			}

			byte[]	abyOutputCommand = outputDataStream.ToArray();
			try
			{
				outputDataStream.Close();
			}
			catch (IOException ioe)
			{
				// nop
			}
			outputDataStream = null;

			return abyOutputCommand;
		}

		public virtual byte[] GetCreateWindowCommand()
		{
			return new byte[0];
		}

		public virtual int GetCursorCharacter()
		{
			CharacterDataStruct[][]	aaobjCharacterData = null;
			TextDisplayData			objCommandData = GetCurrentDisplayData();
			int iDefaultCharacterCode = m_iDefaultCharacterCode;
			int iCursorColumn	= m_objDisplayWindowProperties.GetCursorColumn();
			int iCursorRow		= m_objDisplayWindowProperties.GetCursorRow();
			// The checks are against the logical size, so a column equal to GetColumns(), which
			// SetCursorColumn accepts, also returns the default code.
			if (iCursorColumn >= m_objDisplayWindowProperties.GetColumns() ||
				iCursorRow >= m_objDisplayWindowProperties.GetRows())
			{
				return iDefaultCharacterCode;
			}

			CharacterDataStruct	objCharacter;
			lock (objCommandData)
			{
				aaobjCharacterData = objCommandData.GetCharacterDataStruct(false);
				if (aaobjCharacterData[iCursorRow][iCursorColumn] != null)
				{
					objCharacter = aaobjCharacterData[iCursorRow][iCursorColumn];
					// Only the low byte of the character data is returned.
					iDefaultCharacterCode = objCharacter.GetCharData() & 0xFF;
				}
			}

			return iDefaultCharacterCode;
		}

		/// <summary>
		/// Marquee types 0 and 5 count as not running; any other type is an active marquee.
		/// </summary>
		public virtual bool IsMarqueeMode()
		{
			bool		bIsMarqueeMode	= false;
			int			iMarqueeType	= m_objDisplayWindowProperties.GetMarqueeType();

			if (iMarqueeType == 0 ||
				iMarqueeType == 5)
			{
				bIsMarqueeMode = false;
			}
			else
			{
				bIsMarqueeMode = true;
			}

			return bIsMarqueeMode;
		}

		/// <summary>
		/// Teletype mode means no marquee (type 0) and a positive inter-character wait.
		/// </summary>
		public virtual bool IsTeletypeMode()
		{
			bool		bIsTeletypeMode = false;
			int			iMarqueeType	= m_objDisplayWindowProperties.GetMarqueeType();
			int			iInterCharacterWait = m_objDisplayWindowProperties.GetInterCharacterWait();

			if (iMarqueeType == 0 && iInterCharacterWait > 0)
			{
				bIsTeletypeMode = true;
			}
			return bIsTeletypeMode;
		}

		public virtual void SetCursorColumn(int iCursorColumn)
		{
			// The column check allows a value equal to the column count, while SetCursorRow
			// rejects a value equal to the row count.
			if (iCursorColumn < 0 || m_objDisplayWindowProperties.GetColumns() < iCursorColumn)
			{
				throw new IllegalParameterException(1004,
					"iCursorColumn");
			}

			m_objDisplayWindowProperties.SetCursorColumn(iCursorColumn);
		}

		public virtual void SetCursorRow(int iCursorRow)
		{
			if (iCursorRow < 0 || m_objDisplayWindowProperties.GetRows() <= iCursorRow)
			{
				throw new IllegalParameterException(1004,
					"iCursorRow");
			}

			m_objDisplayWindowProperties.SetCursorRow(iCursorRow);
		}

		public virtual void SetCursorType(int iCursorType)
		{
			bool		bAbleToSetCursorType = false;

			// Only 0 is applied. The values 2, 4, 8, 16 and 32 are recognised but refused with
			// 1003, and any other value fails with 1004.
			switch(iCursorType)
			{
			case 0:
				bAbleToSetCursorType = true;
				break;

			case 2:
			case 4:
			case 8:
			case 16:
			case 32:
				break;
			default:
				throw new IllegalParameterException(1004,
					"iCursorType");
			}

			if (!bAbleToSetCursorType)
			{
				throw new IllegalParameterException(1003, "iCursorType");
			}
			m_objDisplayWindowProperties.SetCursorType(iCursorType);
		}

		public virtual void SetCursorUpdate(bool bCursorUpdate)
		{
			m_objDisplayWindowProperties.SetCursorUpdate(bCursorUpdate);
		}

		public virtual void SetInterCharacterWait(int iInterCharacterWait)
		{
			if (iInterCharacterWait < 0)
			{
				throw new IllegalParameterException(1004,
					"iInterCharacterWait");
			}

			// Setting the wait to 0 ends teletype mode. Everything still queued is rendered at
			// once into m_abyOutputCommand so the text is not lost.
			if (IsTeletypeMode() && iInterCharacterWait == 0)
			{
				m_abyOutputCommand	= FinishTeletype(false);
			}
			m_objDisplayWindowProperties.SetInterCharacterWait(iInterCharacterWait);
			m_objThread.SetInterCharacterWait(iInterCharacterWait);
		}

		public virtual void SetMarqueeFormat(int iMarqueeFormat)
		{
			// Returning early for an unchanged value keeps the marquee from being reset
			// needlessly.
			if (iMarqueeFormat == m_objDisplayWindowProperties.GetMarqueeFormat())
			{
				return;
			}

			switch(iMarqueeFormat)
			{
			case 0:
			case 1:
				if (m_objMarquee != null)
				{
					m_objMarquee.SetMarqueeFormat(iMarqueeFormat);
				}
				m_objDisplayWindowProperties.SetMarqueeFormat(iMarqueeFormat);
				break;

			default:
				throw new IllegalParameterException(1004,
					"iMarqueeFormat");
			}
		}

		/// <summary>
		/// Switches between no marquee (0), a marquee holding its own grid (5) and a running
		/// marquee (1 to 4). The grid moves between the window and the marquee on each change.
		/// Pending teletype output is flushed before a marquee starts. The thread is given the
		/// marquee to run, except for type 5.
		/// </summary>
		public virtual void SetMarqueeType(int iMarqueeType)
		{
			if (iMarqueeType == m_objDisplayWindowProperties.GetMarqueeType())
			{
				return;
			}

			bool	bCreateMarqueeInstance	= false;	//Whether to create an instance of Marquee.
			bool	bMustSetMarqueeData		= false;	//Whether to set Marquee data.

			m_abyOutputCommand = new byte[0];
			switch(iMarqueeType)
			{
			// A pending teletype still needs the thread running, so the thread is suspended only
			// outside teletype mode. Leaving type 5 adopts the marquee's grid and attribute, then
			// builds a redraw.
			case 0:
				if (!IsTeletypeMode())
				{
					SetDisplayThreadSuspend(true);
				}
				if (m_objDisplayWindowProperties.GetMarqueeType() == 5)
				{
					m_objCurrentLogicalWindowData = (TextDisplayData)m_objMarquee.GetTextDisplayData().Clone();
					m_iAttribute = m_objMarquee.GetAttribute();
					CreateRefreshCommand();
					m_objMarquee = null;
				}
				break;

			// Any old marquee is discarded. A new one is created below with a clone of the grid,
			// so later text under type 5 edits only the marquee's copy.
			case 5:
				SetDisplayThreadSuspend(true);
				if (IsTeletypeMode())
				{
					FinishTeletype(true);
				}
				m_objMarquee = null;
				bCreateMarqueeInstance = true;
				break;

			case 3:
				if (!m_bCapInternalHMarquee)
				{
					throw new IllegalParameterException(1003, "iMarqueeType");
				}
				bCreateMarqueeInstance	= true;
				bMustSetMarqueeData		= true;
				break;

			case 4:
				if (!m_bCapInternalHMarquee)
				{
					throw new IllegalParameterException(1003, "iMarqueeType");
				}
				bCreateMarqueeInstance	= true;
				bMustSetMarqueeData		= true;
				break;

			case 1:
				if (!m_bCapInternalVMarquee)
				{
					throw new IllegalParameterException(1003, "iMarqueeType");
				}
				bCreateMarqueeInstance	= true;
				bMustSetMarqueeData		= true;
				break;

			case 2:
				if (!m_bCapInternalVMarquee)
				{
					throw new IllegalParameterException(1003, "iMarqueeType");
				}
				bCreateMarqueeInstance	= true;
				bMustSetMarqueeData		= true;
				break;

			default:
				throw new IllegalParameterException(1004,
					"iMarqueeType");
			}

			// Running types render all queued teletype text first, so the marquee scrolls the
			// finished content. The thread's queue is then cleared.
			if (bMustSetMarqueeData && IsTeletypeMode())
			{
				FinishTeletype(true);
			}

			if (bCreateMarqueeInstance && m_objMarquee == null)
			{
				m_objMarquee = CreateMarqueeInstance();
				m_objMarquee.SetAttribute(m_iAttribute);
				m_objMarquee.SetCapWindowStruct(m_objCapWindowStruct);
				m_objMarquee.SetMarqueeFormat(m_objDisplayWindowProperties.GetMarqueeFormat());
				m_objMarquee.SetMarqueeType(iMarqueeType);
				if (bMustSetMarqueeData)
				{
					// The running marquee gets the live grid, not a copy, and computes its first
					// frame at once.
					m_objMarquee.SetTextDisplayData(m_objCurrentLogicalWindowData);
					m_objMarquee.CreateNextOutputData();
				}
				else
				{
					m_objMarquee.SetTextDisplayData((TextDisplayData)m_objCurrentLogicalWindowData.Clone());
				}
			}
			else if (m_objMarquee != null)
			{
				m_objMarquee.SetMarqueeType(iMarqueeType);
				// This reads the previous type, because the property is only updated further down.
				// Moving from 5 to a running type takes the marquee's grid back as a clone.
				if (m_objDisplayWindowProperties.GetMarqueeType() == 5)
				{
					if (bMustSetMarqueeData)
					{
						m_objMarquee.SetMarqueeFormat(m_objDisplayWindowProperties.GetMarqueeFormat());
						m_objMarquee.SetMarqueeType(iMarqueeType);
						m_objMarquee.CreateNextOutputData();
						m_objCurrentLogicalWindowData = (TextDisplayData)m_objMarquee.GetTextDisplayData().Clone();
					}
				}
			}
			m_objDisplayWindowProperties.SetMarqueeType(iMarqueeType);

			// Type 5 has nothing to animate, so the thread gets no marquee.
			if (iMarqueeType == 5)
			{
				// Spawning of the thread stops. Because there is not a display subject.
				m_objThread.SetBaseDisplayMarquee(null);
			}
			else
			{
				m_objThread.SetBaseDisplayMarquee(m_objMarquee);
			}

			return;
		}

		public virtual void SetMarqueeRepeatWait(int iMarqueeRepeatWait)
		{
			if (iMarqueeRepeatWait < 0)
			{
				throw new IllegalParameterException(1004,
					"iMarqueeRepeatWait");
			}
			m_objDisplayWindowProperties.SetMarqueeRepeatWait(iMarqueeRepeatWait);
			m_objThread.SetMarqueeRepeatWait(iMarqueeRepeatWait);
		}

		public virtual void SetMarqueeUnitWait(int iMarqueeUnitWait)
		{
			if (iMarqueeUnitWait < 0)
			{
				throw new IllegalParameterException(1004,
					"iMarqueeUnitWait");
			}
			m_objDisplayWindowProperties.SetMarqueeUnitWait(iMarqueeUnitWait);
			m_objThread.SetMarqueeUnitWait(iMarqueeUnitWait);
		}

		public virtual void SetCapEscapeSequence(CapEscapeSequenceStruct objCapEscapeSequence)
		{
			if (objCapEscapeSequence == null)
			{
				throw new IllegalParameterException(1004,
					"objCapEscapeSequence");
			}

			m_objCapEscapeSequence = (CapEscapeSequenceStruct)objCapEscapeSequence.Clone();
			if (m_objAnalyze != null)
			{
				m_objAnalyze.SetCapEscapeSequence(m_objCapEscapeSequence);
			}

			return;
		}

		public virtual void SetLineSpacing(int iLineSpacing)
		{
			throw new DisplayWindowException(23,
				"This operation cannot be performed in the current window mode.");
		}

		public virtual void SetFontType(int iFontType, int iCharWidth, int iCharHeight)
		{
			throw new DisplayWindowException(23,
				"This operation cannot be performed in the current window mode.");
		}

		public virtual DisplayWindowProperties GetWindowProperties()
		{
			return m_objDisplayWindowProperties;
		}

		public virtual void SetWindowProperties(DisplayWindowProperties objWindowProperties)
		{
			if (objWindowProperties == null)
			{
				throw new IllegalParameterException(1004,
					"objWindowProperties");
			}
			m_objDisplayWindowProperties = objWindowProperties;
		}

		public virtual void DestroyWindow()
		{
			SetDisplayThreadSuspend(true);
			m_abyOutputCommand = new byte[0];
		}

		public virtual CapWindowStruct GetCapWindowStruct()
		{
			return m_objCapWindowStruct;
		}

		public virtual int GetCurrentWindowType()
		{
			return 1;
		}

		public virtual void SetSupportMultibyteCommand(bool bSupportMultibyteCommand)
		{
			m_bSupportMultibyteCommand = bSupportMultibyteCommand;
		}

		/// <summary>
		/// After the new minimums are set, the current waits are forwarded again, so the thread
		/// gets them under the new minimums.
		/// </summary>
		public virtual void SetMinimumThreadWait(int iMinMarqueeWait, int iMinInterCharacterWait)
		{
			if (iMinMarqueeWait < 0)
			{
				throw new IllegalParameterException(1004,
					"iMinMarqueeWait");
			}
			if (iMinInterCharacterWait < 0)
			{
				throw new IllegalParameterException(1004,
					"iMinInterCharacterWait");
			}
			m_objThread.SetMinMarqueeWait(iMinMarqueeWait);
			m_objThread.SetMinInterCharacterWait(iMinInterCharacterWait);

			m_objThread.SetMarqueeUnitWait(m_objDisplayWindowProperties.GetMarqueeUnitWait());
			m_objThread.SetMarqueeRepeatWait(m_objDisplayWindowProperties.GetMarqueeRepeatWait());
			m_objThread.SetInterCharacterWait(m_objDisplayWindowProperties.GetInterCharacterWait());

			return;
		}

		public virtual void SetInstanceClassName(ClassNameStruct objClassName)
		{
			if (objClassName == null)
			{
				throw new IllegalParameterException(1004,
					"objClassName");
			}
			m_objClassName = objClassName;
		}

		/// <summary>
		/// Suspending is a poll loop. It requests suspension, waits 50 ms (500000 ticks of 100 ns),
		/// and checks again until the thread reports suspended. It gives up quietly if the thread
		/// has died. Resuming is a single request.
		/// </summary>
		public virtual void SetDisplayThreadSuspend(bool bSuspend)
		{
			if (m_objThread == null)
			{
				return;
			}

			if (bSuspend)
			{
				object lockObject = new object();
				while (!m_objThread.IsSuspend())
				{
					// Leave if the Thread is gone.
					if (!m_objThread.IsAlive())
					{
						return;
					}
					m_objThread.SuspendThread();
					try
					{
						lock (lockObject)
						{
							Monitor.Wait(lockObject, new TimeSpan(500000));
						}
					}
					catch (ThreadInterruptedException te)
					{
						// nop
					}
				}
			}
			else
			{
				m_objThread.ResumeThread();
			}
		}
		public virtual int GetAttribute()
		{
			return m_iAttribute;
		}

		public virtual void SetAttribute(int iAttribute)
		{
			lock (this)
			{
				m_iAttribute = iAttribute;
			}
		}

		/// <summary>
		/// Stops the thread before finalizing the grids, so the thread is no longer running when
		/// they are released. After this call the window cannot be used again.
		/// </summary>
		public virtual void DeleteBaseDisplayWindow()
		{
			if (m_objThread != null)
			{
				m_objThread.StopThread();
				m_objThread = null;
			}

			m_objCapWindowStruct				= null;

			m_objMarquee						= null;
			m_objDisplayWindowProperties		= null;
			m_objCapEscapeSequence				= null;
			m_objAnalyze						= null;
			m_objNoChar							= null;
			m_aobjSpaceLine						= null;
			m_objCharacterData					= null;

			m_objClassName						= null;

			if (m_objCurrentLogicalWindowData != null)
			{
				m_objCurrentLogicalWindowData.FinalizeTextDisplayData();
			}
			m_objCurrentLogicalWindowData		= null;
			if (m_objBackupLogicalWindowData != null)
			{
				m_objBackupLogicalWindowData.FinalizeTextDisplayData();
			}
			m_objBackupLogicalWindowData		= null;

			return;
		}

		/// <summary>
		/// Called by the teletype as it plays characters. Each chunk is written into the window's
		/// live grid under its lock, keeping the grid in step with what has been shown. The built
		/// command is not kept here.
		/// </summary>
		public virtual void NotifyTeletypeData(TeletypeNotifyEvent objEvent)
		{
			lock (m_objCurrentLogicalWindowData)
			{
				try
				{
					//Create a drawing command.
					m_objCurrentLogicalWindowData.CreateCommandAndData(objEvent.GetCursorRow(),
																	   objEvent.GetCursorColumn(),
																	   objEvent.GetData(),
																	   false);
				}
				catch (IllegalParameterException ie)
				{
					// nop
				}
			}

			return;
		}
		#region Create an instance of the class
		protected virtual DisplayThread CreateThreadInstance()
		{
			return new DisplayThread();
		}

		/// <summary>
		/// Create the instance by an argument set.
		/// </summary>
		protected virtual object CreateInstcance(string strClassName, string strAssemName)
		{
			object obj = null;
			// With an assembly name, it first loads by assembly name. If that throws, it retries
			// with the name treated as an assembly file path. Without an assembly name,
			// Type.GetType finds the type and its public parameterless constructor is invoked. Any
			// failure there, including a type that cannot be found, is reported as
			// DisplayWindowException 13.
			if (strAssemName != null && !strAssemName.Equals(""))
			{
				ObjectHandle objHandle = null;
				try
				{
					objHandle = Activator.CreateInstance(strAssemName, strClassName);
				}
				catch
				{
					objHandle = Activator.CreateInstanceFrom(strAssemName, strClassName);
				}
				obj = objHandle.Unwrap();
			}
			else
			{
				try
				{
					Type objType = Type.GetType(strClassName);
					ConstructorInfo objConstructorInfo =
						objType.GetConstructor(Type.EmptyTypes);
					obj = objConstructorInfo.Invoke(null);
				}
				catch (Exception e)
				{
					throw new DisplayWindowException(13,
						e,
						"Could not create an instance.");
				}
			}
			return obj;
		}

		protected virtual TextDisplayData CreateDisplayDataInstance(CapWindowStruct objWindowStruct)
		{
			TextDisplayData objTextDisplayData = null;

			#region Create Instance
			objTextDisplayData =
				(TextDisplayData)CreateInstcance(m_objClassName.GetTextDisplayData(),
												 m_objClassName.GetTextDisplayDataAssem());
			#endregion
			#region Create
			objTextDisplayData.SetCapWindowStruct(objWindowStruct);
			// The grid is sized to the full logical area, not the viewport.
			objTextDisplayData.CreateCharacterDataStruct(objWindowStruct.GetLogicalRows(),
														 objWindowStruct.GetLogicalColumns());
			objTextDisplayData.SetNoCharacter(m_objNoChar);
			objTextDisplayData.SetInternalAttribute(m_objCharacterData);
			objTextDisplayData.SetCapEscapeSequenceStruct(m_objCapEscapeSequence);
			objTextDisplayData.SetSupportMultibyteCommand(m_bSupportMultibyteCommand);
			m_objBackupLogicalWindowData = (TextDisplayData)objTextDisplayData.Clone();
			#endregion

			return objTextDisplayData;
		}

		protected virtual BaseDisplayTeletype CreateTeletypeInstance()
		{
			return (BaseDisplayTeletype)CreateInstcance(m_objClassName.GetTextTeletype(),
														m_objClassName.GetTextTeletypeAssem());
		}
		protected virtual BaseDisplayMarquee CreateMarqueeInstance()
		{
			return (BaseDisplayMarquee)CreateInstcance(m_objClassName.GetTextMarquee(),
													   m_objClassName.GetTextMarqueeAssem());
		}
		protected virtual AnalyzeTextData CreateAnalyzeInstance()
		{
			return (AnalyzeTextData)CreateInstcance(m_objClassName.GetAnalyzeTextData(),
													m_objClassName.GetAnalyzeTextDataAssem());
		}
		#endregion
		/// <summary>
		/// Defaults give marquee type 0 and an inter-character wait of 0. The window therefore
		/// starts in neither marquee nor teletype mode, with cursor updating on and the cursor at
		/// 0,0.
		/// </summary>
		protected virtual void CreateWindowProperties()
		{
			// Create window properties.
			m_objDisplayWindowProperties = new DisplayWindowProperties();
			m_objDisplayWindowProperties.SetColumns(m_objCapWindowStruct.GetLogicalColumns());
			m_objDisplayWindowProperties.SetRows(m_objCapWindowStruct.GetLogicalRows());
			m_objDisplayWindowProperties.SetCursorColumn(0);
			m_objDisplayWindowProperties.SetCursorRow(0);
			m_objDisplayWindowProperties.SetCursorType(0);
			m_objDisplayWindowProperties.SetCursorUpdate(true);
			m_objDisplayWindowProperties.SetInterCharacterWait(0);
			m_objDisplayWindowProperties.SetMarqueeFormat(0);
			m_objDisplayWindowProperties.SetMarqueeType(0);
			m_objDisplayWindowProperties.SetMarqueeRepeatWait(0);
			m_objDisplayWindowProperties.SetMarqueeUnitWait(0);

			return;
		}

		protected virtual CharacterDataStruct GetNewAttribute(int iCharacterSet)
		{
			// Returns the shared attribute instance itself, changed in place, not a copy.
			CharacterDataStruct	objCurrentAttribute = m_objCharacterData;

			objCurrentAttribute.SetCharacterSet(iCharacterSet);

			return objCurrentAttribute;
		}

		protected virtual TextDisplayData GetCurrentDisplayData()
		{
			TextDisplayData	objCurrentDisplayData = null;

			// Under type 5 the marquee owns the editable grid, so text, clear and cursor reads use
			// its data instead of the window's.
			if (m_objDisplayWindowProperties.GetMarqueeType() == 5)
			{
				objCurrentDisplayData = m_objMarquee.GetTextDisplayData();
			}
			else
			{
				objCurrentDisplayData = m_objCurrentLogicalWindowData;
			}
			return objCurrentDisplayData;
		}

		protected virtual void ClearData()
		{
			ClearData(GetCurrentDisplayData());
		}

		/// <summary>
		/// Each cell gets its own clone of the blank template. The view origin and the window's
		/// cursor are both reset to 0,0, even when the grid cleared belongs to the marquee.
		/// </summary>
		protected virtual void ClearData(TextDisplayData objClearData)
		{
			CharacterDataStruct[][]	aaobjCharacterData = null;
			lock (objClearData)
			{
				aaobjCharacterData = objClearData.GetCharacterDataStruct(false);
				for (int iRow = 0; iRow < aaobjCharacterData.Length; iRow++)
				{
					for (int iColumn = 0; iColumn < aaobjCharacterData[iRow].Length; iColumn++)
					{
						aaobjCharacterData[iRow][iColumn] = CloneCharacter(m_objNoChar);
					}
				}

				objClearData.SetViewRow(0);
				objClearData.SetViewColumn(0);

				m_objDisplayWindowProperties.SetCursorRow(0);
				m_objDisplayWindowProperties.SetCursorColumn(0);
			}

			return;
		}

		protected virtual CharacterDataStruct CloneCharacter(CharacterDataStruct	objCharacter)
		{
			CharacterDataStruct	objCharacterClone = null;
			if (objCharacter != null)
			{
				objCharacterClone = (CharacterDataStruct)objCharacter.Clone();
			}

			return objCharacterClone;
		}

		/// <summary>
		/// Builds a redraw of just the visible part of the window's own grid. For example, view row
		/// 2 with a 2-row viewport covers logical rows 2 to 3. A rejected range leaves the previous
		/// command in place.
		/// </summary>
		protected virtual void CreateRefreshCommand()
		{
			int iViewRow;
			int iViewColumn;
			lock (m_objCurrentLogicalWindowData)
			{
				try
				{
					iViewRow = m_objCurrentLogicalWindowData.GetViewRow();
					iViewColumn = m_objCurrentLogicalWindowData.GetViewColumn();
					m_abyOutputCommand =
						m_objCurrentLogicalWindowData.GetOutputCommand(iViewRow,
							iViewColumn,
							iViewRow + (m_objCapWindowStruct.GetViewportRows()-1),
							iViewColumn + (m_objCapWindowStruct.GetViewportColumns()-1),
							true);
				}
				catch (IllegalParameterException ie)
				{
					// nop
				}
			}

			return;
		}

		/// <summary>
		/// Renders all queued teletype work at once and returns the combined bytes. Each queued
		/// teletype continues from the grid left by the one before it, so later text builds on
		/// earlier text. The last grid is then finalized. The thread is suspended first so the
		/// queue cannot change during the loop. The queue is emptied only when bClearThreadData is
		/// true.
		/// </summary>
		protected virtual byte[] FinishTeletype(bool bClearThreadData)
		{
			// Leave if you are not in the Teletype mode.
			if (!IsTeletypeMode())
			{
				return new byte[0];
			}

			// Suspend the thread.
			SetDisplayThreadSuspend(true);
			// The live grid is snapshotted before rendering, so UndoData can return to this point.
			SaveData();

			// Get the object.
			ArrayList	objThreadDataSet = m_objThread.GetTeletypeDataSet();
			if (objThreadDataSet == null)
			{
				return new byte[0];
			}
			BaseDisplayTeletype	objTeletype = null;
			TextDisplayData		objTextDisplayData = null;

			// Create a drawing command.
			MemoryStream	outputDataStream	= new MemoryStream();
			
			for (int iNum = 0; iNum < objThreadDataSet.Count; iNum++)
			{
				objTeletype = (BaseDisplayTeletype)objThreadDataSet[iNum];
				if (objTextDisplayData != null)
				{
					objTeletype.SetTextDisplayData(objTextDisplayData);
					objTextDisplayData = null;
				}

				try
				{
					byte[] abyCommand = objTeletype.CreateAllOutputData();
					outputDataStream.Write(abyCommand, 0, abyCommand.Length);
				}
				catch (IOException ioe)
				{
					// nop
				}
				objTextDisplayData = objTeletype.GetTextDisplayData();
			}
			if (objTextDisplayData != null)
			{
				objTextDisplayData.FinalizeTextDisplayData();
				objTextDisplayData = null;
			}
			objThreadDataSet = null;
			if (bClearThreadData)
			{
				m_objThread.ClearTeletypeData();
			}
			byte[]	abyOutputCommand = outputDataStream.ToArray();
			try
			{
				outputDataStream.Close();
			}
			catch (IOException ioe)
			{
				// nop
			}
			outputDataStream = null;

			return abyOutputCommand;
		}

		/// <summary>
		/// Each flag is kept only when the device capability value is 1. Blink adds 1 and reverse
		/// adds 2, so both give 3 before the analyzer maps the value with ConvertAttributes.
		/// </summary>
		protected virtual int GetAnalyzedAttribute(bool bMustAllBlink, bool bMustAllReverse)
		{
			int		iBlankReverse			= 0;

			//Create a attribute.
			if (m_objCapWindowStruct.GetCapBlinkAttribute() == 1)
			{
				if (bMustAllBlink)
				{
					iBlankReverse |= 1;
				}
			}
			if (m_objCapWindowStruct.GetCapReverseAttribute() == 1)
			{
				if (bMustAllReverse)
				{
					iBlankReverse |= 2;
				}
			}
			iBlankReverse = m_objAnalyze.ConvertAttributes(iBlankReverse, false);

			return iBlankReverse;
		}

		/// <summary>
		/// Shifts every row sideways in place. Direction 3 moves content toward column 0, and
		/// direction 4 moves it away. Vacated cells get blank clones. The shifted range is then
		/// passed to CheckHorizontalBorder, which can replace the row.
		/// </summary>
		protected virtual void MoveHorizontalWindowData(int iDirection, int iUnits)
		{
			CharacterDataStruct[][]	aaobjCurrentCharacter = null;
			int			iDisplayColumns;
			int			iCheckColumns;
			int			iStartColumn	= 0;
			int			iEndColumn		= 0;

			lock (m_objCurrentLogicalWindowData)
			{
				aaobjCurrentCharacter = m_objCurrentLogicalWindowData.GetCharacterDataStruct(false);
				// The outer array length is the row count, even though the variable name says
				// columns.
				iDisplayColumns = aaobjCurrentCharacter.Length;
				iCheckColumns = 0;
				iEndColumn = 0;
				iStartColumn = 0;
				if (iDirection == 3)
				{
					for (int iCheckRow = 0; iCheckRow < iDisplayColumns; iCheckRow++)
					{
						iCheckColumns = aaobjCurrentCharacter[iCheckRow].Length;
						for (int iCheckColumn = 0; iCheckColumn < iCheckColumns; iCheckColumn++)
						{
							// Reading ahead of the write index lets a left shift work in place.
							// For example, with 20 columns and 3 units, columns 0 to 16 take 3 to
							// 19, and 17 to 19 become blank.
							if (iCheckColumn + iUnits < iCheckColumns)
							{
								aaobjCurrentCharacter[iCheckRow][iCheckColumn] = aaobjCurrentCharacter[iCheckRow][iCheckColumn + iUnits];
							}
							else
							{
								aaobjCurrentCharacter[iCheckRow][iCheckColumn] = CloneCharacter(m_objNoChar);
							}
						}
						try
						{
							iStartColumn = 0;
							// With 20 columns and 3 units, the border check covers columns 0 to
							// 16, the cells that still hold content. The check is skipped if fewer
							// than two columns remain.
							iEndColumn = iCheckColumns - iUnits - 1;
							if (iEndColumn >= 1 &&
							    GetCapWindowStruct().GetLogicalColumns() - 1 >= iEndColumn)
							{
								aaobjCurrentCharacter[iCheckRow] = m_objCurrentLogicalWindowData.CheckHorizontalBorder(iStartColumn, iEndColumn, aaobjCurrentCharacter[iCheckRow]);
							}
						}
						catch (IllegalParameterException ie)
						{
							//nop
						}
					}
				}
				else if (iDirection == 4)
				{
					for (int iCheckRow = 0; iCheckRow < iDisplayColumns; iCheckRow++)
					{
						iCheckColumns = aaobjCurrentCharacter[iCheckRow].Length;
						// A right shift walks from the last column down, so each source cell is
						// read before it is overwritten.
						for (int iCheckColumn = iCheckColumns - 1; iCheckColumn >= 0; iCheckColumn--)
						{
							if (iCheckColumn - iUnits >= 0)
							{
								aaobjCurrentCharacter[iCheckRow][iCheckColumn] = aaobjCurrentCharacter[iCheckRow][iCheckColumn - iUnits];
							}
							else
							{
								aaobjCurrentCharacter[iCheckRow][iCheckColumn] = CloneCharacter(m_objNoChar);
							}
						}
						try
						{
							// The surviving content now starts at column iUnits and runs to the
							// last column. The check runs only while at least two columns of
							// content remain.
							iStartColumn = iUnits;
							iEndColumn = iCheckColumns - 1;
							if (iStartColumn >= 0 &&
							    GetCapWindowStruct().GetLogicalColumns() - 2 >= iStartColumn)
							{
								aaobjCurrentCharacter[iCheckRow] = m_objCurrentLogicalWindowData.CheckHorizontalBorder(iStartColumn, iEndColumn, aaobjCurrentCharacter[iCheckRow]);
							}
						}
						catch (IllegalParameterException ie)
						{
							//nop
						}
					}
				}
			}
			return;
		}

		/// <summary>
		/// Shifts whole rows of the live grid. Direction 1 moves content up and fills the bottom
		/// rows with the space line. Direction 2 moves content down and fills the top rows. Going
		/// top-down or bottom-up ensures each source row is read before it is overwritten.
		/// </summary>
		protected virtual void MoveVerticalWindowData(int iDirection, int iUnits)
		{
			CharacterDataStruct[][]	aaobjCurrentCharacter = null;
			int			iDisplayRow;


			lock (m_objCurrentLogicalWindowData)
			{
				aaobjCurrentCharacter = m_objCurrentLogicalWindowData.GetCharacterDataStruct(false);
				iDisplayRow = aaobjCurrentCharacter.Length;
				if (iDirection == 1)
				{
					for (int iCheckRow = 0; iCheckRow < iDisplayRow; iCheckRow++)
					{
						if (iCheckRow + iUnits < iDisplayRow)
						{
							aaobjCurrentCharacter[iCheckRow] = CharacterDataStructHelper.CloneArray(aaobjCurrentCharacter[iCheckRow], aaobjCurrentCharacter[iCheckRow + iUnits]);
						}
						else
						{
							aaobjCurrentCharacter[iCheckRow] = CharacterDataStructHelper.CloneArray(aaobjCurrentCharacter[iCheckRow], m_aobjSpaceLine);
						}
					}
				}
				else if (iDirection == 2)
				{
					for (int iCheckRow = iDisplayRow - 1; iCheckRow >= 0; iCheckRow--)
					{
						if (iCheckRow - iUnits >= 0)
						{
							// A row moved down first passes through CheckBottomBorder for its new
							// position, so characters too tall for the rows left below are
							// blanked.
							aaobjCurrentCharacter[iCheckRow] = CharacterDataStructHelper.CloneArray(aaobjCurrentCharacter[iCheckRow],	CheckBottomBorder(iCheckRow, aaobjCurrentCharacter[iCheckRow - iUnits]));
						}
						else
						{
							aaobjCurrentCharacter[iCheckRow] = CharacterDataStructHelper.CloneArray(aaobjCurrentCharacter[iCheckRow],
																									m_aobjSpaceLine);
						}
					}
				}
			}

			return;
		}

		/// <summary>
		/// Replaces, in the passed array itself, any character whose line spacing exceeds the rows
		/// from iRow to the bottom. For example, with 4 logical rows and iRow 3, only 1 row
		/// remains, so a character with line spacing 2 becomes blank.
		/// </summary>
		protected virtual CharacterDataStruct[] CheckBottomBorder(int iRow, CharacterDataStruct[] aobjCurrentCharacter)
		{
			CharacterDataStruct[] aobjCheckCharacter = aobjCurrentCharacter;
			int			iCheckLogicalColumns = 0;
			int			iLogicalColumns = aobjCheckCharacter.Length;
			int			iVirtualLogicalRows = m_objCapWindowStruct.GetLogicalRows() - iRow;

			for (iCheckLogicalColumns = 0; iCheckLogicalColumns < iLogicalColumns; iCheckLogicalColumns++)
			{
				if (aobjCheckCharacter[iCheckLogicalColumns] != null &&
					iVirtualLogicalRows < aobjCheckCharacter[iCheckLogicalColumns].GetLineSpacing())
				{
					aobjCheckCharacter[iCheckLogicalColumns] = CloneCharacter(m_objNoChar);
				}
			}
			return aobjCheckCharacter;
		}

		protected virtual CharacterDataStruct[] CreateSpaceLine()
		{
			CharacterDataStruct[] aobjCharacterStruct = null;
			int	iLogicalColumns = m_objCapWindowStruct.GetLogicalColumns();
			aobjCharacterStruct = new CharacterDataStruct[iLogicalColumns];
			// With no template, the line holds nulls.
			if (m_objNoChar != null)
			{
				for (int iNum = 0; iNum < iLogicalColumns; iNum++)
				{
					aobjCharacterStruct[iNum] = (CharacterDataStruct)m_objNoChar.Clone();
				}
			}
			return aobjCharacterStruct;
		}

		/// <summary>
		/// Direction 3 moves the view right by iUnits columns and direction 4 moves it left. The
		/// result is clamped by AdjustAndSetViewPosition.
		/// </summary>
		protected virtual void MoveHorizontalViewPosition(int iDirection, int iUnits)
		{
			int		iNewViewColumn = m_objCurrentLogicalWindowData.GetViewColumn();
			if (iDirection == 3)
			{
				iNewViewColumn += iUnits;
			}
			else if (iDirection == 4)
			{
				iNewViewColumn -= iUnits;
			}
			AdjustAndSetViewPosition(m_objCurrentLogicalWindowData.GetViewRow(), iNewViewColumn);
		}

		/// <summary>
		/// Direction 1 moves the view down by iUnits rows and direction 2 moves it up, matching the
		/// upward content movement in MoveVerticalWindowData.
		/// </summary>
		protected virtual void MoveVerticalViewPosition(int iDirection, int iUnits)
		{
			int		iNewViewRow = m_objCurrentLogicalWindowData.GetViewRow();
			if (iDirection == 1)
			{
				iNewViewRow += iUnits;
			}
			else if (iDirection == 2)
			{
				iNewViewRow -= iUnits;
			}
			AdjustAndSetViewPosition(iNewViewRow, m_objCurrentLogicalWindowData.GetViewColumn());
		}

		/// <summary>
		/// Clamps the view origin so the viewport stays inside the logical grid. Negative values
		/// become 0, and a value that would overrun the end becomes logical size minus viewport
		/// size. For example, with 10 logical columns, a 4-column viewport and a requested column
		/// 8, the result is 6.
		/// </summary>
		protected virtual void AdjustAndSetViewPosition(int iRow, int iColumn)
		{
			int		iNewViewRow = iRow;
			int		iNewViewColumn = iColumn;
			int		iViewportRows = m_objCapWindowStruct.GetViewportRows();
			int		iViewportColumns = m_objCapWindowStruct.GetViewportColumns();
			int		iLogicalRows = m_objCapWindowStruct.GetLogicalRows();
			int		iLogicalColumns = m_objCapWindowStruct.GetLogicalColumns();

			if (iNewViewRow < 0)
			{
				iNewViewRow = 0;
			}
			if (iNewViewColumn < 0)
			{
				iNewViewColumn = 0;
			}
			if (iNewViewRow + iViewportRows > iLogicalRows)
			{
				iNewViewRow = iLogicalRows - iViewportRows;
			}
			if (iNewViewColumn + iViewportColumns > iLogicalColumns)
			{
				iNewViewColumn = iLogicalColumns - iViewportColumns;
			}

			m_objCurrentLogicalWindowData.SetViewRow(iNewViewRow);
			m_objCurrentLogicalWindowData.SetViewColumn(iNewViewColumn);
		}
	}
}
