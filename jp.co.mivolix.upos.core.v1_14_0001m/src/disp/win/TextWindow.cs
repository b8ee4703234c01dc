using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.win {
	using System;
	using System.IO;
	using System.Collections;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.upos.core.v1_14_0001m.disp.io;
	using jp.co.mivolix.uposcommon.util.XML;

	/// <summary>
	/// The CapWindowStruct sample implementation of the character control window類です。
	/// </summary>
	/// 
	public class TextWindow : BaseDisplayWindow {
		
		/// <summary>
		/// XMLで指定された対応window情報の保持用
		/// </summary>
		protected CapWindowStruct m_objCapWindowStruct;
		
		/// <summary>
		/// Marqueeのinstance
		/// </summary>
		protected BaseDisplayMarquee m_objMarquee;
		
		/// <summary>
		/// Window 属性(泳解
		/// </summary>
		protected DisplayWindowProperties m_objDisplayWindowProperties;
		
		/// <summary>
		/// XMLで指定したescape sequenceのcommand文字
		/// </summary>
		protected CapEscapeSequenceStruct m_objCapEscapeSequence;

		/// <summary>
		/// The cursor row saved when the data is saved.
		/// </summary>
		/// <remarks>
		/// SaveData()とUndoData()を利用して属性の退避/復帰を行う際に使用する。
		/// </remarks>
		protected int m_iBackupCursorRow;

		/// <summary>
		/// The cursor column saved when the data is saved.
		/// </summary>
		/// <remarks>
		/// SaveData()とUndoData()を利用して属性の退避/復帰を行う際に、cursorの列を退避/復帰する。
		/// </remarks>
		protected int m_iBackupCursorColumn;
		
		/// <summary>
		/// The data of the teletype is accumulated without dealing in the thread.
		/// </summary>
		/// <remarks>
		/// 出力データを、scrollやclearなどの表示順を狂わせる関数は、threadを中断してから生成するのだが、
		/// microsoft.Point of Serviceがthreadを強制的に中断しておく機能がないので、
		/// この変数をbufferとして情報を取っておき、表示順の違いを補正することになった。<br>
		/// データはthreadを起動・再開した段で消える。
		/// </remarks>
		protected byte[] m_abyOutputCommand;

		/// <summary>
		/// 多バイトのescape sequenceにsupportをするとtrueにする。
		/// </summary>
		/// <remarks>
		/// 初期値は<code>false</code>
		/// </remarks> 
		protected bool m_bSupportMultibyteCommand;

		/// <summary>
		/// The class which holds the memory monitor window data.
		/// </summary>
		protected TextDisplayData m_objCurrentLogicalWindowData;
		
		/// <summary>
		/// The class which holds the backup memory monitor window data.
		/// </summary>
		protected TextDisplayData m_objBackupLogicalWindowData;
		
		/// <summary>
		/// The class which is the escape sequence analysis module.
		/// </summary>
		protected AnalyzeTextData m_objAnalyze;
		
		/// <summary>
		/// メモリウィンドウへの出力等を監視し遅延時間を設ける為のThread
		/// </summary>
		protected DisplayThread m_objThread;
	
		/// <summary>
		/// ドライバでサポートした垂直漂遊で<code>true</code>
		/// </summary>
		protected bool m_bCapInternalVMarquee;
		
		/// <summary>
		/// ドライバでサポートした水平漂遊で<code>true</code>
		/// </summary>
		protected bool m_bCapInternalHMarquee;
		
		/// <summary>
		/// 空行を生成する為のobject<br>
		/// 
		///処理の高速化の為、roll時はこれのclone で生成する
		/// </summary>
		protected CharacterDataStruct[] m_aobjSpaceLine;
		
		/// <summary>
		/// Class名称
		/// </summary>
		protected ClassNameStruct m_objClassName;

		/// <summary>
		/// 初期値用CharacterDataStructの保持
		/// </summary>
		protected CharacterDataStruct m_objCharacterData = new CharacterDataStruct();

		/// <summary>
		/// 初期値用のattribute
		/// </summary>
		protected int m_iAttribute = -1;
		
		/// <summary>
		/// 文字(空所)指定時のobject<br>
		/// 
		/// 処理の高速化の為、定数としてあらかじめ生成しておく
		/// </summary>
		protected CharacterDataStruct m_objNoChar = new CharacterDataStruct();

		/// <summary>
		/// The default character code returned for the cursor position is 127.
		/// </summary>
		protected int m_iDefaultCharacterCode = 127;
		
		/// <summary>
		/// A character slice used in the multibyte system.
		/// </summary>
		protected int m_iMultibyteCharWidth = 2;
		

		/// <summary>
		/// A constructor
		/// </summary>
		/// 
		public TextWindow() : base() {
		}
		
		/// <summary>
		/// Create MicrosoftPOS character control window
		/// </summary>
		/// 
		public virtual void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl)  {
			// Config check
			if (objCapWindowStruct == null) {
				throw new IllegalParameterException(
					1004, "objCapWindowStruct");
			}

			if (objDisplayPortControl == null) {
				throw new IllegalParameterException(
					1004, "objDisplayPortControl");
			}

			// Clone of the data which passed
			m_objCapWindowStruct = (CapWindowStruct) objCapWindowStruct.Clone();
			
			// Window 属性(泳解のnstance
			CreateWindowProperties();
		
			// 空行の作成
			m_aobjSpaceLine = CreateSpaceLine();

			// 論理windowの作成
			m_objCurrentLogicalWindowData = CreateDisplayDataInstance(objCapWindowStruct);

			// 水平マーキーをドライバでサポートする
			m_bCapInternalHMarquee = true;

			// 垂直マーキーをドライバでサポートしない
			m_bCapInternalVMarquee = false;
			
			// 基点となる表示windowの開始位置を決める
			m_objCurrentLogicalWindowData.SetViewRow(0);
			m_objCurrentLogicalWindowData.SetViewColumn(0);
			
			// The instance of the Analyze Text Data
			m_objAnalyze = CreateAnalyzeInstance();
			// Analyzer setup errors are ignored here, so the window is still created; the escape
			// sequence set may still be null at this point.
			try {
				m_objAnalyze.InitializeInstance(
					objCapWindowStruct.GetViewportColumns(), m_objCapEscapeSequence);
				m_objAnalyze.SetMultibyteCharWidth(m_iMultibyteCharWidth);
			} catch (DisplayWindowException) {
			} catch (IllegalParameterException) {
			}

			// Create teletype command
			m_abyOutputCommand = new byte[0];

			// Call the thread of X-marquee
			m_objThread = CreateThreadInstance();
			// The thread starts and is then suspended right away; it runs only when a marquee or
			// teletype resumes it.
			m_objThread.SetBaseDisplayWindow(this);
			m_objThread.SetDisplayPortControl(objDisplayPortControl);
			m_objThread.SetOutputID(objCapWindowStruct.GetWindowNumber());
			m_objThread.Start();
			SetDisplayThreadSuspend(true);
		}
	
		/// <summary>
		/// Display a string on the window of the MicrosoftPOS character control.
		/// </summary>
		/// <param name="iCursorRow">Cursor row position</param>
		/// <param name="iCursorColumn">Cursor column position</param>
		/// <param name="strData">Display data</param>
		/// <param name="iAttribute">Indication attribute</param>
		/// <param name="iCharacterSet">Character sets</param>
		/// 
		public virtual void DisplayTextAt(
			int iCursorRow, int iCursorColumn, String strData, 
			int iAttribute, int iCharacterSet) {
			
			// Marquee types other than 0 and 5 are moving marquees; text cannot be placed while
			// one runs.
			if (IsMarqueeMode()) {
				// during being executing the marquee
				throw new DisplayWindowException(
					32, "Marquee is in execution.");
		 	}

			// init m_objMarquee (except internal marquee)
			if (m_objDisplayWindowProperties.GetMarqueeType() != 5) {
				// The internal marquee (type 5) owns the display data returned by
				// GetCurrentDisplayData, so its instance is kept; any other leftover marquee is
				// dropped.
				m_objMarquee = null;
			}
			
			ArrayList objLogicalWindowData = null;
			CharacterDataStruct objCharacterData = 
				GetNewAttribute(iCharacterSet);

			// check NULL character
			if (strData != null && strData.Length == 0) {
		 		// set null data in case indicates nothing
		 		// change the attribute
		 		m_iAttribute = iAttribute;
				m_abyOutputCommand = new byte[0];
				return;
			}

		 	// check the height of the current view port and char.
		 	if (m_objCharacterData.GetLineSpacing() 
				> m_objCapWindowStruct.GetViewportRows()) {
				// Since height is insufficient, error
				throw new DisplayWindowException(
					42,
					"The width of the view port is too narrow " 
						+ "to indicate the specified character.");
			}

			// Analyze the display data
			try {
		 		// An IllegalParameterException from the analyzer leaves the list null, which takes
		 		// the attribute-only path below.
		 		objLogicalWindowData = m_objAnalyze.AnalyzeData(
					strData, iAttribute,
					(CharacterDataStruct) objCharacterData.Clone());
			} catch (IllegalParameterException) {
			} catch (DisplayWindowException ex) {
		 		throw ex;
			}

			// get the flags which are there forced to be on.
			bool bMustAllBlink = m_objAnalyze.GetMustAllBlink();
			bool bMustAllReverse = m_objAnalyze.GetMustAllReverse();
			// NULL Character string
			if (objLogicalWindowData == null) {
				// change the attribute
				m_iAttribute = iAttribute 
					| GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
				m_abyOutputCommand = new byte[0];
				return;
			}
			
		 	// set the logical window
		 	TextDisplayData objCurrentLogicalWindowData 
				= GetCurrentDisplayData();
			// The pending command is reset before either branch so stale bytes from a previous
			// call are never sent.
			m_abyOutputCommand = new byte[0];
			if (IsTeletypeMode()) {
				// In teletype mode
				m_iAttribute = iAttribute;

				// can't indicate the image in this mode.
				if (m_objAnalyze.GetDisplayBitmapFlag()) {
					throw new DisplayWindowException(
						41,
						"The image by escape sequence "
							+ "cannot be indicated in this operation mode.");
				}
				
				// The cursor is advanced on a clone so the visible data stays untouched until the
				// teletype thread writes it character by character.
				if (m_objDisplayWindowProperties.GetCursorUpdate()) {
					// Auto-move cursor
					lock (m_objCurrentLogicalWindowData) {
						objCurrentLogicalWindowData = 
							(TextDisplayData) m_objCurrentLogicalWindowData.Clone();
					}
					try {
						objCurrentLogicalWindowData.CreateCommandAndData(
							iCursorRow, iCursorColumn, objLogicalWindowData, false);
					} catch (IllegalParameterException) {
					}
				}

				// set null command.
				m_abyOutputCommand = new byte[0];
				
				// The instance of the Teletype Processor.
				BaseDisplayTeletype objTeletype = CreateTeletypeInstance();
				objTeletype.SetCapWindowStruct(m_objCapWindowStruct);
				objTeletype.SetCursorPosition(iCursorRow, iCursorColumn);
				// The teletype gets its own clone of the current data; its progress reaches the
				// real data only through NotifyTeletypeData.
				lock (m_objCurrentLogicalWindowData) {
					objTeletype.SetTextDisplayData(
						(TextDisplayData) m_objCurrentLogicalWindowData.Clone());
				}
				objTeletype.SetTeletypeData(objLogicalWindowData);
				objTeletype.SetAttribute(iAttribute);
				// Each character the teletype emits comes back through this handler, which writes
				// it into the current data under its lock.
				objTeletype.TeletypeNotifyEvent
					+= new TeletypeNotifyHandler(NotifyTeletypeData);

				// set second teletype data
				m_objThread.SetBaseDisplayTeletype(objTeletype);
			} else {
				// not in teletype mode
				lock (objCurrentLogicalWindowData) {
					try {
		 				// Create all output data
		 				m_abyOutputCommand 
							= objCurrentLogicalWindowData.CreateCommandAndData(
								iCursorRow, iCursorColumn, 
								objLogicalWindowData, false);
					} catch (IllegalParameterException) {
						m_abyOutputCommand = new byte[0];
					}
				}

				// check whether the marquee type is the internal marquee
				if (m_objDisplayWindowProperties.GetMarqueeType() == 5) {
					// internal marquee
					m_abyOutputCommand = new byte[0];
					m_objMarquee.SetAttribute(iAttribute 
						| GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse));
				} else {
					// no internal marquee
					m_iAttribute = iAttribute 
						| GetAnalyzedAttribute(bMustAllBlink, bMustAllReverse);
				}
			}

			// With cursor update on, the cursor follows the position reached after writing; in
			// teletype mode this is the position computed on the clone.
			if (m_objDisplayWindowProperties.GetCursorUpdate()) {
				// Auto-move cursor
				m_objDisplayWindowProperties.SetCursorRow(
					objCurrentLogicalWindowData.GetCursorRow());
				m_objDisplayWindowProperties.SetCursorColumn(
					objCurrentLogicalWindowData.GetCursorColumn());
			}
		}

		/// <summary>
		/// Display a bitmap on the window.
		/// </summary>
		/// <param name="strFilename">File name</param>
		/// <param name="iWidth">With, how to use bitmap.</param>
		/// <param name="iAlignmentX">The alignment in the x direction.</param>
		/// <param name="iAlignmentY">The alignment in the y direction.</param>
		/// 
		public virtual void DisplayBitmap(
			String strFilename, int iWidth, 
			int iAlignmentX, int iAlignmentY) {
			
			//  Windowはbitmapを表示できない。
			throw new DisplayWindowException(
				23, 
				"This operation cannot be performed " 
					+ "in the current window mode.");
		}

		/// <summary>
		/// Clear the MicrosoftPOS character control window.
		/// </summary>
		public virtual void ClearText() {
			
			// Clearing is refused while a moving marquee runs, as in DisplayTextAt.
			if (IsMarqueeMode()) {
				// 漂遊実行中なのでエラー
				throw new DisplayWindowException(
					32, "Marquee is in execution.");
		 	}
			
			// Queued teletype output is dropped without being returned, because the window is
			// cleared right after.
			if (IsTeletypeMode()) {
				// in teletype mode
				FinishTeletype(false);
			}

			// Clear the display data
			ClearData();
			
			// Refresh window
			if (m_objDisplayWindowProperties.GetMarqueeType() != 5) {
				// other markees except the internal marquee
				m_objMarquee = null;
				// Refresh Window
				CreateRefreshCommand();
			} else {
				// internal marquee
				m_abyOutputCommand = new byte[0];
			}
		}

		/// <summary>
		/// Clear the teletype data.
		/// </summary>
		///
		public virtual void ClearTeletypeData() {
			m_objThread.ClearTeletypeData();
		}

		/// <summary>
		/// Save the data to the MicorsoftPOS character control window.
		/// </summary>
		/// 
		public virtual void SaveData() {
			// save the cursor data
			m_iBackupCursorRow 
				= m_objDisplayWindowProperties.GetCursorRow();
			m_iBackupCursorColumn 
				= m_objDisplayWindowProperties.GetCursorColumn();

			// Save eessential data
			lock (m_objCurrentLogicalWindowData) {
				// Only the previous backup is finalized here; the current data keeps living and
				// the new backup is an independent clone.
				if (m_objBackupLogicalWindowData != null) {
					m_objBackupLogicalWindowData.FinalizeTextDisplayData();
				}
				m_objBackupLogicalWindowData = (TextDisplayData) 
					m_objCurrentLogicalWindowData.Clone();
			}
		}

		/// <summary>
		/// Restore the data on the MicorsoftPOS character control window.
		/// </summary>
		/// 
		public virtual void UndoData() {
			// Restore the cursor data 
			m_objDisplayWindowProperties.SetCursorRow(m_iBackupCursorRow);
			m_objDisplayWindowProperties.SetCursorColumn(
				m_iBackupCursorColumn);
			
			// Restore the basic data.
			TextDisplayData objData = m_objCurrentLogicalWindowData;
			// The lock is taken on the old instance because the field is replaced inside it;
			// callers that locked the old instance finish before it is finalized below.
			lock (objData) {
				// The backup is cloned rather than assigned, so a later SaveData or UndoData never
				// shares or finalizes the instance that is current.
				m_objCurrentLogicalWindowData 
					= (TextDisplayData) m_objBackupLogicalWindowData.Clone();
			}
			// The replaced data is finalized only after the field points at the clone, so no
			// reader can reach finalized data through the field.
			objData.FinalizeTextDisplayData();
			objData = null;
		}

		/// <summary>
		/// Refresh the MicorsoftPOS character control window.
		/// </summary>
		/// 
		public virtual void RefreshWindow() {
			// suspend check
			if (!m_objThread.IsSuspend()) {
				// if window is not in suspension, error!
				throw new DisplayWindowException(
					30,
					"The operation mode of the window is illegal.");
			}

			// During a marquee the refresh comes from the marquee, which then prepares its next
			// frame.
			if (IsMarqueeMode()) {
				// refresh Marquee
				m_objMarquee.CreateRefreshCommand();
				m_abyOutputCommand = m_objMarquee.GetOutputCommand();
				// Refresh Marquee
				m_objMarquee.CreateNextOutputData();
				return;
			}
			// Refresh Memory widnow
			if (m_objDisplayWindowProperties.GetMarqueeType() != 5) {
				m_objMarquee = null;
			}
			CreateRefreshCommand();
		}

		/// <summary>
		/// Scroll of the MicrosoftPOS display window.
		/// </summary>
		/// <param name="iDirection">
		/// Direction of scroll(1: up, 2: down, 3: left, 4: right)
		/// </param>
		/// <param name="iUnits">Scroll units</param>
		public virtual void ScrollText(int iDirection, int iUnits) {
			// during being executing the marquee
			if (IsMarqueeMode()) {
				// 漂遊実行中なのでエラー
				throw new DisplayWindowException(
					32,
					"Marquee is in execution.");
			}

			// the scrolling direction
			bool bVertical = false;
			bool bHorizontal = false;
			switch (iDirection) {
			case 1:
				// up
				bVertical = true;
				break;
			case 2:
				// down
				bVertical = true;
				break;
			case 3:
				// left
				bHorizontal = true;
				break;
			case 4:
				// right
				bHorizontal = true;
				break;
			default:
				// parameter check
				throw new IllegalParameterException(
					1004, "iDirection");
			}
			if (iUnits < 0) {
				// parameter check
				throw new IllegalParameterException(
					1004, "iUnits");
			}
			
			// initialize m_objMarquee by setting null
			m_objMarquee = null;

			// Zero units skips the move but still rebuilds the refresh command below.
			if (iUnits != 0) {
				// "iUnits" is 0 and the scroll process is never carried out.
				if (bVertical) {
					// バーティカルスクロール
					if (m_objCapWindowStruct.GetLogicalRows()
						== m_objCapWindowStruct.GetViewportRows()) {
						// logical row
						// Base display data can change so change base display data.
						MoveVerticalWindowData(iDirection, iUnits);
					} else {
						// view port
						// Move the display data position without changing the data.
						MoveVerticalViewPosition(iDirection, iUnits);
					}
				} else if (bHorizontal) {
					// horizontal scroll
					if (m_objCapWindowStruct.GetLogicalColumns()
						== m_objCapWindowStruct.GetViewportColumns()) {
						// logical column
						// Base display data can change so change base display data.
						MoveHorizontalWindowData(iDirection, iUnits);
					} else {
						// view port
						// Move the display data position without changing the data.
						MoveHorizontalViewPosition(iDirection, iUnits);
					}
				}
			}

			// With the internal marquee, output is produced by the marquee, so only an empty
			// command is left here.
			if (m_objDisplayWindowProperties.GetMarqueeType() != 5) {
				// create refresh command
				CreateRefreshCommand();
			} else {
				// internal marquee
				m_abyOutputCommand = new byte[0];
			}
		}

		/// <summary>
		/// Take out the next display data from the output information object.
		/// </summary>
		/// <returns>An output command byte</returns>
		public virtual byte[] GetOutputCommand() {
			// With no pending bytes nothing is sent, not even the window create and delete
			// commands.
			if (m_abyOutputCommand == null || m_abyOutputCommand.Length == 0) {
				return new byte[0];
			}
			
			MemoryStream strm = new MemoryStream();
			DisplayWindowCommand objWindowCommand = new DisplayWindowCommand();
			byte[] abyCommand = new byte[0];
			// Pending bytes are always framed by the create and delete text window commands, so
			// each output stands alone on the device.
			try {
				// create window
				abyCommand = objWindowCommand.GetCreateTextWindowCommand(
					m_objCapWindowStruct);
				strm.Write(abyCommand, 0, abyCommand.Length);

				// output command
				abyCommand = m_abyOutputCommand;
				strm.Write(abyCommand, 0, abyCommand.Length);

				// delete window
				abyCommand = objWindowCommand.GetDeleteTextWindowCommand(
					m_objCapWindowStruct);
				strm.Write(abyCommand, 0, abyCommand.Length);
			} catch (IOException) {
			}
			byte[] abyReturn = strm.ToArray();
			try {
				strm.Close();
			} catch (IOException) {
			}
			strm = null;
			return abyReturn;
		}
		
		/// <summary>
		/// Take out the command byte data which Window sets by Window's
		/// constructor from an output information object.
		/// </summary>
		/// <returns>An output command byte</returns>
		public virtual byte[] GetCreateWindowCommand() {
			return new byte[0];
		}
		
		/// <summary>
		/// Get the character located in the window cursor.
		/// </summary>
		/// <returns>Character</returns>
		public virtual int GetCursorCharacter() {
			CharacterDataStruct[][] objLogicalWindowData = null;
			TextDisplayData objTextWindowData = GetCurrentDisplayData();
			int iReturn = m_iDefaultCharacterCode;
			int iColumn = m_objDisplayWindowProperties.GetCursorColumn();
			int iRow = m_objDisplayWindowProperties.GetCursorRow();
			// A cursor outside the logical size returns the default code 127 instead of indexing
			// past the array.
			if (iColumn >= m_objDisplayWindowProperties.GetColumns()
				|| iRow >= m_objDisplayWindowProperties.GetRows()) {
				// The cursor position is in excess of the display range.
				return iReturn;
			}
			
			lock (objTextWindowData) {
				objLogicalWindowData 
					= objTextWindowData.GetCharacterDataStruct(false);
				if (objLogicalWindowData[iRow][iColumn] != null) {
					iReturn 
						= (int) objLogicalWindowData[iRow][iColumn].GetCharData() & 0xFF;
				}
			}
			return iReturn;
		}

		/// <summary>
		/// Discrimination whether it is in Marquee mode.
		/// </summary>
		/// <returns>
		/// true: In the Marquee mode
		/// false: Not the Marquee
		/// </returns>
		public virtual bool IsMarqueeMode() {
			
			bool bReturn = false;
			int iMarqueeType = m_objDisplayWindowProperties.GetMarqueeType();
			if (iMarqueeType == 0
				|| iMarqueeType == 5) {
				bReturn = false;
			} else {
				bReturn = true;
			}
			return bReturn;
		}

		/// <summary>
		/// Teletype mode determination.
		/// </summary>
		/// <returns>
		/// true:  In teletype mode
		/// false: Not in teletype mode
		/// </returns>
		/// 
		public virtual bool IsTeletypeMode() {
			
			bool bReturn = false;
			int iMarqueeType = m_objDisplayWindowProperties.GetMarqueeType();
			int iInterCharacterWait 
				= m_objDisplayWindowProperties.GetInterCharacterWait();
			if (iMarqueeType == 0
				&& iInterCharacterWait > 0) {
				bReturn = true;
			}
			return bReturn;
		}

		/// <summary>
		/// Set the column of cursor.
		/// </summary>
		/// <param name="iCursorColumn">Column of cursor</param>
		/// 
		public virtual void SetCursorColumn(int iCursorColumn) {
			// The column check allows the value equal to the column count, one past the last cell,
			// while SetCursorRow below rejects a value equal to the row count.
			if (iCursorColumn < 0 
				|| m_objDisplayWindowProperties.GetColumns() < iCursorColumn) {
				// Parameter check
				throw new IllegalParameterException(
					1004, "iCursorColumn");
			}
			m_objDisplayWindowProperties.SetCursorColumn(iCursorColumn);
		}

		/// <summary>
		/// Set the row of cursor.
		/// </summary>
		/// <param name="iCursorRow">Row of cursor</param>
		/// 
		public virtual void SetCursorRow(int iCursorRow) {
			if (iCursorRow < 0 
				|| m_objDisplayWindowProperties.GetRows() <= iCursorRow) {
				// Parameter check
				throw new IllegalParameterException(
					1004, "iCursorRow");
			}
			m_objDisplayWindowProperties.SetCursorRow(iCursorRow);
		}

		/// <summary>
		/// Set the type of cursor.
		/// </summary>
		/// <param name="iCursorType">Cursor type</param>
		/// 
		public virtual void SetCursorType(int iCursorType) {
			
			// parameter check
			bool bSupported = false;
			// Known cursor types that are not 0 fail with 1003 (unsupported) while unknown values
			// fail with 1004, so callers can tell the two apart.
			switch (iCursorType) {
			case 0:
				// disabled cursor is the only supported type
				bSupported = true;
				break;
		 	case 2:
		 	case 4:
		 	case 8:
		 	case 16:
		 	case 32:
		 		break;
			default:
				throw new IllegalParameterException(
					1004, "iCursorType");
			}
	 		if (!bSupported) {
	 			throw new IllegalParameterException(
					1003, "iCursorType");
	 		}
	 		// setting of cursor type
	 		m_objDisplayWindowProperties.SetCursorType(iCursorType);
		}

		/// <summary>
		/// Set whether cursor is updated.
		/// </summary>
		/// <param name="bCursorUpdate">Whether cursor is updated</param>
		/// 
		public virtual void SetCursorUpdate(bool bCursorUpdate) {
			m_objDisplayWindowProperties.SetCursorUpdate(bCursorUpdate);
		}

		/// <summary>
		/// Set the waiting time between characters.
		/// </summary>
		/// <param name="iInterCharacterWait">
		/// Waiting time between characters
		/// </param>
		/// 
		public virtual void SetInterCharacterWait(int iInterCharacterWait) {
			if (iInterCharacterWait < 0) {
				// parameter check
				throw new IllegalParameterException(
					1004, "iInterCharacterWait");
			}
			
			// Dropping the wait to zero ends teletype mode, so the queued output is flushed into
			// the pending command first.
			if (IsTeletypeMode()
				&& iInterCharacterWait == 0) {
				// finish teletype
				m_abyOutputCommand = FinishTeletype(false);
			}
			m_objDisplayWindowProperties.SetInterCharacterWait(
				iInterCharacterWait);
			m_objThread.SetInterCharacterWait(iInterCharacterWait);
		}

		///<summary> 
		/// Set the direction of the marquee
		/// </summary>
		/// <param name="iMarqueeFormat">
		/// Direction of marquee(0: horizontal, 1: vertical)
		/// </param>
		/// 
		public virtual void SetMarqueeFormat(int iMarqueeFormat) {
			// An unchanged format returns before validation, so an invalid value equal to the
			// stored one is never rejected.
			if (iMarqueeFormat == m_objDisplayWindowProperties.GetMarqueeFormat()) {
				return;
			}
			if (iMarqueeFormat != 0
				&& iMarqueeFormat != 1) {
				// parameter check
				throw new IllegalParameterException(
					1004, "iMarqueeFormat");
			}
			if (m_objMarquee != null) {
				m_objMarquee.SetMarqueeFormat(iMarqueeFormat);
			}
			m_objDisplayWindowProperties.SetMarqueeFormat(iMarqueeFormat);
		}

		/// <summary>
		/// Set the master character of the marquee.
		/// </summary>
		/// <param name="iMarqueeType">
		/// Type of marquee(0: none, 1: up, 2: down, 3: left, 4: right,
		/// 5: internal marquee)
		/// </param>
		/// 
		public virtual void SetMarqueeType(int iMarqueeType) {
			// Setting the same type again returns early, so no output is cleared and no marquee is
			// recreated.
			if (iMarqueeType == m_objDisplayWindowProperties.GetMarqueeType()) {
				return;
			}

			bool bCallMarqueeInstance = false;
			bool bMemoryMarquee = false;

			// empty command
			m_abyOutputCommand = new byte[0];

			switch (iMarqueeType) {
			case 0:
				// marqueeoff

				// suspend the thread if NOT teletype mode
				if (!IsTeletypeMode()) {
					SetDisplayThreadSuspend(true);
				}

				// when marquee type is the internal marquee type
				if (m_objDisplayWindowProperties.GetMarqueeType() == 5) {
					// get the marquee data
					m_objCurrentLogicalWindowData 
						= (TextDisplayData) m_objMarquee
							.GetTextDisplayData().Clone();
					// set the attribute
					m_iAttribute = m_objMarquee.GetAttribute();
					// create refresh command
					CreateRefreshCommand();
					m_objMarquee = null;
				}
				break;
			case 5:
				// internal marquee
				SetDisplayThreadSuspend(true);

				// Finish teletype in teletype mode
				if (IsTeletypeMode()) {
					FinishTeletype(true);
				}

				// in the internal marquee mode it makes null to instance.
				m_objMarquee = null;

				// call marquee instance
				bCallMarqueeInstance = true;
				break;
			case 3:
				// slide to left
				if (!m_bCapInternalHMarquee) {
					throw new IllegalParameterException(
						1003, "iMarqueeType");
				}
				// call marquee instance
				bCallMarqueeInstance = true;
				// use memory data
				bMemoryMarquee = true;
				break;
			case 4:
				// slide to right
				if (!m_bCapInternalHMarquee) {
					throw new IllegalParameterException(
						1003, "iMarqueeType");
				}
				// call marquee instance
				bCallMarqueeInstance = true;
				// use memory data
				bMemoryMarquee = true;
				break;
			case 1:
				// scroll up
				if (!m_bCapInternalVMarquee) {
					throw new IllegalParameterException(
						1003, "iMarqueeType");
				}
				// call marquee instance
				bCallMarqueeInstance = true;
				// use memory data
				bMemoryMarquee = true;
				break;
			case 2:
				// scroll down
				if (!m_bCapInternalVMarquee) {
					throw new IllegalParameterException(
						1003, "iMarqueeType");
				}
				// call marquee instance
				bCallMarqueeInstance = true;
				// use memory data
				bMemoryMarquee = true;
				break;
			default:
				// parameter check				
				throw new IllegalParameterException(
					1004, "iMarqueeType");
			}

			// finish teletype
			if (bMemoryMarquee && IsTeletypeMode()) {
				FinishTeletype(true);
			}

			// insatance already be made and to need 
			// when a temporary bas point instance be not made
			if (bCallMarqueeInstance && m_objMarquee == null) {
				// make to instance for marquee
				m_objMarquee = CreateMarqueeInstance();

				// set the attribute
				m_objMarquee.SetAttribute(m_iAttribute);

				// set the MicrosoftPOS character control window data
				m_objMarquee.SetCapWindowStruct(m_objCapWindowStruct);

				// set the direction of marquee
				m_objMarquee.SetMarqueeFormat(m_objDisplayWindowProperties.GetMarqueeFormat());

				// set the master character of marquee
				m_objMarquee.SetMarqueeType(iMarqueeType);

				if (bMemoryMarquee) {
					// use the memory data
					m_objMarquee.SetTextDisplayData(m_objCurrentLogicalWindowData);
					m_objMarquee.CreateNextOutputData();
				} else {
					// make a temporary bas point instance
					m_objMarquee.SetTextDisplayData((TextDisplayData) 
						m_objCurrentLogicalWindowData.Clone());
				}
			} else if (m_objMarquee != null) {
				// when marquee instance exists
				m_objMarquee.SetMarqueeType(iMarqueeType);
				// When switching from the internal marquee to a moving one, the marquee's data
				// becomes the current data.
				if (m_objDisplayWindowProperties.GetMarqueeType() == 5
					&& bMemoryMarquee) {
					// Previous marquee type was the internal marquee type.
					m_objMarquee.SetMarqueeFormat(
						m_objDisplayWindowProperties.GetMarqueeFormat());
					m_objMarquee.SetMarqueeType(iMarqueeType);
					m_objMarquee.CreateNextOutputData();
					m_objCurrentLogicalWindowData 
						= (TextDisplayData) m_objMarquee.GetTextDisplayData().Clone();
				}
			}

			// set the new marquee type
			m_objDisplayWindowProperties.SetMarqueeType(iMarqueeType);

			// decides whether to designate X-marquee to object for a call.
			if (iMarqueeType == 5) {
				// internal X-marquee
				m_objThread.SetBaseDisplayMarquee(null);
			} else {
				// use memory data
				m_objThread.SetBaseDisplayMarquee(m_objMarquee);
			}
		}

		///<summary> 
		/// Set the repeat waiting time of the marquee.
		/// </summary>
		/// <param name="iMarqueeRepeatWait">Waiting time of repeated marquee</param>
		/// 
		public virtual void SetMarqueeRepeatWait(int iMarqueeRepeatWait) {

			// parameter check
			if (iMarqueeRepeatWait < 0) {
				throw new IllegalParameterException(
					1004, "iMarqueeRepeatWait");
			}

			// Set a marquee repeat wait in the internal object
			m_objDisplayWindowProperties.SetMarqueeRepeatWait(
				iMarqueeRepeatWait);
			m_objThread.SetMarqueeRepeatWait(iMarqueeRepeatWait);
		}

		/// <summary>
		/// Set the waiting time of unit of the marquee.
		/// </summary>
		/// <param name="iMarqueeUnitWait">Waiting time of Marquee</param>
		/// 
		public virtual void SetMarqueeUnitWait(int iMarqueeUnitWait) {
			
			// parameter check
			if (iMarqueeUnitWait < 0) {
				throw new IllegalParameterException(
					1004, "iMarqueeUnitWait");
			}

			// Set a marquee unit wait in the internal object
			m_objDisplayWindowProperties.SetMarqueeUnitWait(
				iMarqueeUnitWait);
			m_objThread.SetMarqueeUnitWait(iMarqueeUnitWait);
		}

		/// <summary>
		/// Set the data on the escape sequence which is defined freely.
		/// </summary>
		/// <param name="objCapEscapeSequence">
		/// The CapEscapeSequenceStruct object
		/// </param>
		/// 
		public virtual void SetCapEscapeSequence(
			CapEscapeSequenceStruct objCapEscapeSequence) {
			if (objCapEscapeSequence == null) {
				throw new IllegalParameterException(
					1004, "objCapEscapeSequence");
			}
			m_objCapEscapeSequence 
				= (CapEscapeSequenceStruct) objCapEscapeSequence.Clone();

			// When the AnalyzeTextData instance had already been made,
			// update it simultaneously.
			if (m_objAnalyze != null) {
				m_objAnalyze.SetCapEscapeSequence(m_objCapEscapeSequence);
			}
		}

		/// <summary>
		/// COMMON: SetLineSpacing
		/// </summary>
		/// <param name="iLineSpacing">Line spacing</param>
		///
		public virtual void SetLineSpacing(int iLineSpacing) {
			// throw excepiton because using this method is losing its meaning.
			throw new DisplayWindowException(
				23, 
				"This operation cannot be performed " 
					+ "in the current window mode.");
		}

		/// <summary>
		/// COMMON: SetFontType
		/// </summary>
		/// <param name="iFontType">Character fonts</param>
		/// <param name="iCharWidth">Width of the character(dot)</param>
		/// <param name="iCharHeight">Height of the character(dot)</param>
		///
		public virtual void SetFontType(int iFontType, int iCharWidth, int iCharHeight) {
			// throw excepiton because using this method is losing its meaning.
			throw new DisplayWindowException(
				23, 
				"This operation cannot be performed " 
					+ "in the current window mode.");
		}

		/// <summary>
		/// Return the DeviceWindowProperties set to this class.
		/// </summary>
		/// <returns>DeviceWindowProperties class</returns>
		public virtual DisplayWindowProperties GetWindowProperties() {
			return m_objDisplayWindowProperties;
		}

		/// <summary>
		/// Set the DeviceWindowProperties for thid class.
		/// </summary>
		/// <param name="objWindowProperties">DeviceWindowProperties class</param>
		/// 
		public virtual void SetWindowProperties(
				DisplayWindowProperties objWindowProperties) {
			if (objWindowProperties == null) {
				// parameter check
				throw new IllegalParameterException(
					1004, "objWindowProperties");
			}
			m_objDisplayWindowProperties = objWindowProperties;
		}

		/// <summary>
		/// Destroy the MicrosoftPOS character control window data.
		/// </summary>
		///
		public virtual void DestroyWindow() {
			// Suspend the threads
			SetDisplayThreadSuspend(true);
			m_abyOutputCommand = new byte[0];
		}

		/// <summary>
		/// Get the CapWindowStruct object in this class.
		/// </summary>
		/// <returns>A CapWindowStruct object in this class</returns>
		/// 
		public virtual CapWindowStruct GetCapWindowStruct() {
			return m_objCapWindowStruct;
		}

		/// <summary>
		/// Get the type of the current MicrosoftPOS window.
		/// </summary>
		/// <returns>Type of the MicorsoftPOS Window (1: text)</returns>
		/// 
		public virtual int GetCurrentWindowType() {
			return 1;
		}

		/// <summary>
		/// Specify whether the multibyte is supported.
		/// </summary>
		/// <param name="bSupportMultibyteCommand">
		/// true:  The Window class supports the multibyte command
		/// false: The Window class does not support the multibyte command
		/// </param>
		///
		public virtual void SetSupportMultibyteCommand(
			bool bSupportMultibyteCommand) {
			
			m_bSupportMultibyteCommand = bSupportMultibyteCommand;
		}

		/// <summary>
		/// Set the value of the minimum waiting time of these threads.
		/// </summary>
		/// <param name="iMinMarqueeWait">Minimum value of a marquee wait</param>
		/// <param name="iMinInterCharacterWait">
		/// Minimum value of an unit wait</param>
		///
		public virtual void SetMinimumThreadWait(int iMinMarqueeWait, int iMinInterCharacterWait) {
			
			if (iMinMarqueeWait < 0) {
				// parameter check
				throw new IllegalParameterException(
					1004, "iMinMarqueeWait");
			}
			if (iMinInterCharacterWait < 0) {
				// parameter check
				throw new IllegalParameterException(
					1004, "iMinInterCharacterWait");
			}
			// The minimums are set first, then the stored waits are passed on again so the thread
			// can apply the new minimums to them.
			m_objThread.SetMinMarqueeWait(iMinMarqueeWait);
			m_objThread.SetMinInterCharacterWait(iMinInterCharacterWait);
			m_objThread.SetMarqueeUnitWait(
				m_objDisplayWindowProperties.GetMarqueeUnitWait());
			m_objThread.SetMarqueeRepeatWait(
				m_objDisplayWindowProperties.GetMarqueeRepeatWait());
			m_objThread.SetInterCharacterWait(
				m_objDisplayWindowProperties.GetInterCharacterWait());
		}
	
		/// <summary>
		/// Set the object of class names.
		/// </summary>
		/// <param name="objClassName">The object of class names</param>
		/// 
		public virtual void SetInstanceClassName(ClassNameStruct objClassName) {
			if (objClassName == null) {
				// parameter check
				throw new IllegalParameterException(
					1004, "objClassName");
			}
			m_objClassName = objClassName;
		}

		/// <summary>
		/// The thread of the MicrosoftPOS window.
		/// </summary>
		/// <param name="bSuspend">
		/// true:  The Suspend of the thread
		/// false: The Resume of the thread
		/// </param>
		/// 
		public virtual void SetDisplayThreadSuspend(bool bSuspend) {

			// After DeleteBaseDisplayWindow the thread reference is null, so suspend and resume
			// calls become no-ops instead of failing.
			if (m_objThread == null) {
				// Termination (already termination completion)
				return;
			}

			// Control suspend/resume
			if (bSuspend) {
				Object objDummy = new Object();
				// Blocks the caller until the display thread is really suspended, so that commands
				// built after this call are not interleaved with output the thread is still
				// producing.
				while (!m_objThread.IsSuspend()) {
					if (!m_objThread.IsAlive()) {
						// the thread has already ended
						break;
					}
					// The Suspend of the thread
					m_objThread.SuspendThread();
					try {
						lock (objDummy) {
							// Sleeps 50 ms between polls (one tick is 100 ns, so 500000 ticks is
							// 50 ms); each pass asks the thread to suspend again until it reports
							// suspended or is no longer alive.
							System.Threading.Monitor.Wait(objDummy, new TimeSpan(500000L));
						}
					} catch (System.Threading.ThreadInterruptedException) {
					}
				}
			} else {
				// The resume of the thread
				m_objThread.ResumeThread();
			}
		}

		/// <summary>
		/// Get the attribute for the MicrosoftPOS character control window.
		/// </summary>
		/// <returns>Attribute</returns>
		/// 
		public virtual int GetAttribute() {
			return m_iAttribute;
		}

		/// <summary>
		/// Set the attribute for the MicorsoftPOS character control window.
		/// </summary>
		/// <param name="iAttribute">Attribute</param>
		/// 
		public virtual void SetAttribute(int iAttribute) {
			lock(this) {
				m_iAttribute = iAttribute;
			}
		}

		/// <summary>
		/// Terminate the MicrosoftPOS character control window.
		/// </summary>
		/// 
		public virtual void DeleteBaseDisplayWindow() {
			// Terminate the thread
			if (m_objThread != null) {
				// The thread is stopped before the data it may read is released.
				m_objThread.StopThread();
				m_objThread = null;
			}

			// Data except the instance cancellation
			m_objCapWindowStruct = null;
			m_objMarquee = null;
			m_objDisplayWindowProperties = null;
			m_objCapEscapeSequence = null;
			m_objAnalyze = null;
			m_objNoChar = null;
			m_aobjSpaceLine = null;
			m_objCharacterData = null;
			m_objClassName = null;

			// The instance cancellationが入ってているInstance
			if (m_objCurrentLogicalWindowData != null) {
				m_objCurrentLogicalWindowData.FinalizeTextDisplayData();
			}
			m_objCurrentLogicalWindowData = null;
			if (m_objBackupLogicalWindowData != null) {
				m_objBackupLogicalWindowData.FinalizeTextDisplayData();
			}
			m_objBackupLogicalWindowData = null;
		}

		/// <summary>
		/// The teletype data is passed from BaseDisplayTeletype.
		/// </summary>
		/// <param name="e">A TeletypeNotifyEvent object</param>
		/// 
		public virtual void NotifyTeletypeData(TeletypeNotifyEvent e) {
			// Called from the display thread; the lock serializes it with other users of the
			// current data on the calling thread.
			lock (m_objCurrentLogicalWindowData) {
				try {
					m_objCurrentLogicalWindowData.CreateCommandAndData(
						e.GetCursorRow(), e.GetCursorColumn(), e.GetData(), false);
				} catch (IllegalParameterException) {
				}
			}
		}

		/// <summary>
		/// The object of the thread for the teletype test is returned.
		/// </summary>
		/// <returns>Instance of the thread for the Teletype test</returns>
		/// 
		protected virtual DisplayThread CreateThreadInstance() {
			return new DisplayThread();
		}

		/// <summary>
		/// The designation class is given and returned an instance.
		/// </summary>
		/// <param name="strClassName">Class name</param>
		/// <param name="strAssemName">File name of the assembly</param>
		/// <returns>Object</returns>
		///
		protected virtual object CreateInstcance(string strClassName, string strAssemName) {
			object objInstance = null;
			// With an assembly name, loading by assembly name is tried first and loading from a
			// file path is tried next.
			if (strAssemName != null && !Equals(strAssemName, "")) {
				// assembly name
				System.Runtime.Remoting.ObjectHandle objHandle = null;
				try {
					objHandle = Activator.CreateInstance(strAssemName, strClassName);
				} catch {
					objHandle = Activator.CreateInstanceFrom(strAssemName, strClassName);
				}
				objInstance = objHandle.Unwrap();
			} else {
				// no assembly name
				try {
					// Without an assembly name, the type must resolve by name and have a public
					// parameterless constructor, or error 13 is thrown.
					objInstance = Type.GetType(strClassName).GetConstructor(
						Type.EmptyTypes).Invoke(null);
				} catch (Exception e) {
					throw new DisplayWindowException(
						13, e,
						"Could not create an instance.");
				}
			}
			return objInstance;
		}

		/// <summary>
		/// An object is made by designation class and returned.
		/// </summary>
		/// <param name="objWindowStruct">
		/// A CapWindowStruct object of the window of the MicrosoftPOS window.
		/// </param>
		/// <returns>TextDisplayData object</returns>
		/// 
		protected virtual TextDisplayData CreateDisplayDataInstance(
			CapWindowStruct objWindowStruct) {
			
			TextDisplayData objData = null;
			objData = (TextDisplayData) CreateInstcance(
				m_objClassName.GetTextDisplayData(), 
				m_objClassName.GetTextDisplayDataAssem());
			objData.SetCapWindowStruct(objWindowStruct);
			objData.CreateCharacterDataStruct(
				objWindowStruct.GetLogicalRows(),
				objWindowStruct.GetLogicalColumns());
			objData.SetNoCharacter(m_objNoChar);
			objData.SetInternalAttribute(m_objCharacterData);
			objData.SetCapEscapeSequenceStruct(m_objCapEscapeSequence);
			objData.SetSupportMultibyteCommand(m_bSupportMultibyteCommand);
			// The backup starts as a clone of the freshly built data, so UndoData before any
			// SaveData restores an empty window instead of dereferencing null.
			m_objBackupLogicalWindowData = (TextDisplayData) objData.Clone();
			return objData;
		}

		/// <summary>
		/// An object is made by designation class and returned.
		/// </summary>
		/// <returns>BaseDisplayTeletype object</returns>
		///
		protected virtual BaseDisplayTeletype CreateTeletypeInstance() {
			return (BaseDisplayTeletype) CreateInstcance(
				m_objClassName.GetTextTeletype(), 
				m_objClassName.GetTextTeletypeAssem());
		}

		/// <summary>
		/// An object is made by designation class and returned.
		/// </summary>
		/// <returns>BaseDisplayMarquee object</returns>
		/// 
		protected virtual BaseDisplayMarquee CreateMarqueeInstance() {
			return (BaseDisplayMarquee) CreateInstcance(
				m_objClassName.GetTextMarquee(), 
				m_objClassName.GetTextMarqueeAssem());
		}

		/// <summary>
		/// An object is made by designation class and returned.
		/// </summary>
		/// <returns>AnalyzeTextData object</returns>
		/// 
		protected virtual AnalyzeTextData CreateAnalyzeInstance() {
			return (AnalyzeTextData) CreateInstcance(
				m_objClassName.GetAnalyzeTextData(), 
				m_objClassName.GetAnalyzeTextDataAssem());
		}

		/// <summary>
		/// Make a Window属性 instance 
		/// </summary>
		/// 
		protected virtual void CreateWindowProperties() {
			m_objDisplayWindowProperties = new DisplayWindowProperties();
			m_objDisplayWindowProperties.SetColumns(
				m_objCapWindowStruct.GetLogicalColumns());
			m_objDisplayWindowProperties.SetRows(
				m_objCapWindowStruct.GetLogicalRows());
			m_objDisplayWindowProperties.SetCursorColumn(0);
			m_objDisplayWindowProperties.SetCursorRow(0);
			// disabled cursor
			m_objDisplayWindowProperties.SetCursorType(0);
			m_objDisplayWindowProperties.SetCursorUpdate(true);
			m_objDisplayWindowProperties.SetInterCharacterWait(0);
			// horizontal
			m_objDisplayWindowProperties.SetMarqueeFormat(0);
			// no marquee
			m_objDisplayWindowProperties.SetMarqueeType(0);
			m_objDisplayWindowProperties.SetMarqueeRepeatWait(0);
			m_objDisplayWindowProperties.SetMarqueeUnitWait(0);
		}
		
		/// <summary>
		/// The attribute is returned for the new data.<br>
		/// </summary>
		/// <param name="iCharacterSet">Character sets</param>
		/// <returns>CharacterDataStruct object</returns> 
		/// 
		protected virtual CharacterDataStruct GetNewAttribute(int iCharacterSet) {
			// Returns the shared initial instance itself, not a copy, so the character set stays
			// set on it; DisplayTextAt passes the analyzer a clone.
			CharacterDataStruct objData = m_objCharacterData;
			objData.SetCharacterSet(iCharacterSet);
			return objData;
		}

		/// <summary>
		/// The data which should be displayed currently is obtained.
		/// </summary>
		/// <returns>TextDisplayData object</returns>
		/// 
		protected virtual TextDisplayData GetCurrentDisplayData() {
			TextDisplayData objCurrentLogicalWindowData = null;
			// Get the data displayed currently
			if (m_objDisplayWindowProperties.GetMarqueeType() == 5) {
				// internal maruqee
				objCurrentLogicalWindowData = m_objMarquee.GetTextDisplayData();
			} else {
				// other markees except the internal marquee
				objCurrentLogicalWindowData = m_objCurrentLogicalWindowData;
			}
			return objCurrentLogicalWindowData;
		}

		/// <summary>
		/// The data in the display window is deleted.
		/// </summary>
		/// 
		protected virtual void ClearData() {
			// delete the data
			ClearData(GetCurrentDisplayData());
		}

		/// <summary>
		/// The data in the display window is deleted.
		/// </summary>
		/// <param name="objClearData">TextDisplayData object</param>
		/// 
		protected virtual void ClearData(TextDisplayData objClearData) {
			CharacterDataStruct[][] objData = null;
			lock (objClearData) {
				objData = objClearData.GetCharacterDataStruct(false);
				for (int i = 0; i < objData.Length; i++) {
					for (int j = 0; j < objData[i].Length; j++) {
						objData[i][j] = CloneCharacter(m_objNoChar);
					}
				}
				objClearData.SetViewRow(0);
				objClearData.SetViewColumn(0);
				// Clearing also resets the view origin and cursor to 0,0.
				m_objDisplayWindowProperties.SetCursorRow(0);
				m_objDisplayWindowProperties.SetCursorColumn(0);	
			}
		}

		/// <summary>
		/// The character is returned by ordering a clone.
		/// </summary>
		/// <param name="objCharacter">CharacterDataStruct object</param>
		/// <returns>CharacterDataStruct object</returns>
		/// 
		protected virtual CharacterDataStruct CloneCharacter(
			CharacterDataStruct objCharacter) {
			
			CharacterDataStruct objClone = null;
			if (objCharacter != null) {
				objClone = (CharacterDataStruct) objCharacter.Clone();
			}
			return objClone;
		}

		/// <summary>
		/// Create a output information object refreshes a screen.
		/// </summary>
		/// 
		protected virtual void CreateRefreshCommand() {
			lock (m_objCurrentLogicalWindowData) {
				try {
					int iRow = m_objCurrentLogicalWindowData.GetViewRow();
					int iColumn = m_objCurrentLogicalWindowData.GetViewColumn();
					// Covers exactly the viewport from the view origin; with view row 2 and 4
					// viewport rows, rows 2 to 5 are sent.
					m_abyOutputCommand 
						= m_objCurrentLogicalWindowData.GetOutputCommand(
							iRow, iColumn,
							(iRow + (m_objCapWindowStruct.GetViewportRows())-1),
							(iColumn + (m_objCapWindowStruct.GetViewportColumns())-1),
							true);
				} catch (IllegalParameterException) {
				}
			}
		}

		/// <summary>
		/// The teletype data accumulated until then is output.
		/// </summary>
		/// <param name="bClearThreadData">
		/// true:  The teletype data is cleared
		/// false: The teletype data is not cleared
		/// </param>
		/// <returns>The Teletype data</returns>
		/// 
		protected virtual byte[] FinishTeletype(bool bClearThreadData) {

			// Teletype mode means no marquee and a positive inter-character wait; outside it there
			// is nothing queued to flush and an empty array is returned.
			if (!IsTeletypeMode()) {
				// not in teletype mode
				return new byte[0];
			}

			// Terminate the thread of the teletype
			SetDisplayThreadSuspend(true);

			// Save essential data
			SaveData();
			ArrayList objTeletypeDataSet = m_objThread.GetTeletypeDataSet();
			if (objTeletypeDataSet == null) {
				// there is no Teletype data
				return new byte[0];
			}

			BaseDisplayTeletype objTeletypeObj = null;
			TextDisplayData objCurrentLogicalWindowData = null;
			MemoryStream strm = new MemoryStream();
			int iTeletypeDataSetCount = objTeletypeDataSet.Count;
			for (int i = 0; i < iTeletypeDataSetCount; ++i) {
				// It processes until the teletype data end is detected.
				objTeletypeObj = (BaseDisplayTeletype) objTeletypeDataSet[i];

				// Each queued teletype after the first starts from the display data left by the
				// one before it, so the chained outputs reproduce the final screen in order.
				if (objCurrentLogicalWindowData != null) {
					// second teletype data
					objTeletypeObj.SetTextDisplayData(objCurrentLogicalWindowData);
					objCurrentLogicalWindowData = null;
				}
				try {
					byte[] abyOutput = objTeletypeObj.CreateAllOutputData();
					// Do command output
					strm.Write(abyOutput, 0, abyOutput.Length);
				} catch (IOException) {
				}
				// output pattern data at present
				objCurrentLogicalWindowData = 
					objTeletypeObj.GetTextDisplayData();
			}
			// Only the last intermediate display data is finalized here; the earlier ones were
			// handed to the next teletype and are not released in this loop.
			if (objCurrentLogicalWindowData != null) {
				// last display data
				objCurrentLogicalWindowData.FinalizeTextDisplayData();
				objCurrentLogicalWindowData = null;
			}
			objTeletypeDataSet = null;
			if (bClearThreadData) {
				// clear the teletype data
				m_objThread.ClearTeletypeData();
			}
			byte[] abyReturn = strm.ToArray();
			try {
				strm.Close();
			} catch (IOException) {
			}
			strm = null;
			return abyReturn;
		}

		/// <summary>
		/// The attribute of the window based on the analytical result is set.
		/// </summary>
		/// <param name="bMustAllBlink">MustAllBlink</param>
		/// <param name="bMustAllReverse">MustAllReverse</param>
		/// <returns>Attribute</returns>
		/// 
		protected virtual int GetAnalyzedAttribute(
			bool bMustAllBlink, bool bMustAllReverse) {

			int iReturn = 0;
			// check the flags which are there forced to be on.
			if (m_objCapWindowStruct.GetCapBlinkAttribute() == 1 
				& bMustAllBlink) {
				// blink
				iReturn |= 1;
			}
			if (m_objCapWindowStruct.GetCapReverseAttribute() == 1
				& bMustAllReverse) {
				// reverse
				iReturn |= 2;
			}

			// convert to the character attribute.
			iReturn = m_objAnalyze.ConvertAttributes(iReturn, false);
			
			return iReturn;
		}

		/// <summary>
		/// A horizontal cell rolls the entire window
		/// </summary>
		/// <param name="iDirection">Direction of scroll</param>
		/// <param name="iUnits">Scroll units</param>
		/// 
		protected virtual void MoveHorizontalWindowData(int iDirection, int iUnits) {

			// get the memory window data
			CharacterDataStruct[][] objWindowData = null;
			lock (m_objCurrentLogicalWindowData) {
				objWindowData = m_objCurrentLogicalWindowData
					.GetCharacterDataStruct(false);

				int iRows = objWindowData.Length;
				int iColumns = 0;
				int iBorderStartColumn = 0;
				int iBorderEndColumn = 0;
				if (iDirection == 3) {
					// Direction of scroll:left
					for (int i = 0; i < iRows; i++) {
						// Moving the data of the display data 
						iColumns = objWindowData[i].Length;
						for (int j = 0; j < iColumns; j++) {
							// Left scroll shifts each row toward column 0 and fills the vacated
							// right end with blanks; with 10 columns and 3 units, column 0 takes
							// column 3 and columns 7 to 9 become blank.
							if (j + iUnits < iColumns) {
								objWindowData[i][j] = objWindowData[i][j + iUnits];
							} else {
								objWindowData[i][j] = CloneCharacter(m_objNoChar);
							}
						}
						try {
							// check the border
							iBorderStartColumn = 0;
							// The border check covers the surviving part of the row, 0 to columns
							// minus units minus 1 (0 to 6 in the example), and is skipped when
							// that leaves fewer than two columns.
							iBorderEndColumn = (iColumns - iUnits) - 1;
							if (iBorderEndColumn >= 1
								&& (GetCapWindowStruct().GetLogicalColumns() - 1) 
									>= iBorderEndColumn) {
								// check the border
								objWindowData[i] = 
									m_objCurrentLogicalWindowData.CheckHorizontalBorder(
										iBorderStartColumn, iBorderEndColumn, 
										objWindowData[i]);
							}
						} catch (IllegalParameterException) {
						}
					}
				} else if (iDirection == 4) {
					// Direction of scroll:right
					for (int i = 0; i < iRows; i++) {
						// Moving the data of the display data 
						iColumns = objWindowData[i].Length;
						// Right scroll walks from the last column backward so no source cell is
						// overwritten before it is copied.
						for (int j = iColumns - 1; j >= 0; j--) {
							if (j - iUnits >= 0) {
								objWindowData[i][j] = objWindowData[i][j - iUnits];
							} else {
								objWindowData[i][j] = CloneCharacter(m_objNoChar);
							}
						}
						try {
							// check the border
							iBorderStartColumn = iUnits;
							// After a right shift by units the moved text spans units to the last
							// column; the check runs only while the start is at least two columns
							// before the end of the logical width.
							iBorderEndColumn = iColumns - 1;
							if (iBorderStartColumn >= 0
								&& (GetCapWindowStruct().GetLogicalColumns() - 2) 
									>= iBorderStartColumn) {
								objWindowData[i] = 
									m_objCurrentLogicalWindowData.CheckHorizontalBorder(
										iBorderStartColumn, iBorderEndColumn, 
										objWindowData[i]);
							}
						} catch (IllegalParameterException) {
						}
					}
				}
			}
		}

		/// <summary>
		/// Vertical cells roll the entire window.
		/// </summary>
		/// <param name="iDirection">Direction of scroll</param>
		/// <param name="iUnits">Scroll units</param>
		/// 
		protected virtual void MoveVerticalWindowData(int iDirection, int iUnits) {

			// get the memory window data
			CharacterDataStruct[][] objWindowData = null;
			lock (m_objCurrentLogicalWindowData) {
				objWindowData = m_objCurrentLogicalWindowData
	 				.GetCharacterDataStruct(false);

	 			int iRows = objWindowData.Length;
	 			if (iDirection == 1) {
					// 上スクロールの
					for (int i = 0; i < iRows; i++) {
		 				// Moving the data of the display data 
		 				if (i + iUnits < iRows) {
		 					objWindowData[i] 
								= CharacterDataStructHelper.CloneArray(
									objWindowData[i], objWindowData[i + iUnits]);
		 				} else {
		 					objWindowData[i]
								= CharacterDataStructHelper.CloneArray(
									objWindowData[i], m_aobjSpaceLine);
		 				}
					}
				} else if (iDirection == 2) {
					// bottom scrolling of
					for (int i = iRows - 1; i >= 0; i--) {
		 				// Moving the data of the display data 
		 				if (i - iUnits >= 0) {
		 					objWindowData[i] 
								= CharacterDataStructHelper.CloneArray(objWindowData[i],
									CheckBottomBorder(
										i, objWindowData[i - iUnits]));
		 				} else {
		 					objWindowData[i] = 
								CharacterDataStructHelper.CloneArray(
									objWindowData[i], m_aobjSpaceLine);
		 				}
					}
				}
			}
		}

		/// <summary>
		/// Check the border under the rendering.
		/// </summary>
		/// <param name="iRow">Insert Row to Check border</param>
		/// <param name="aobjCurrentCharacter">CharacterDataStruct Array</param>
		/// <returns>CharacterDataStruct object</returns> 
		/// 
		protected virtual CharacterDataStruct[] CheckBottomBorder(int iRow, 
			CharacterDataStruct[] aobjCurrentCharacter) {
			
			CharacterDataStruct[] objReturnCharacter = aobjCurrentCharacter;
			int i = 0;
			int iPotentialCharacterHeight = objReturnCharacter.Length;
			// Rows remaining from iRow to the bottom; with 4 logical rows and iRow 3, only one row
			// remains, so any character with line spacing 2 or more is replaced by a blank.
			int iBasisOfFillInTheBlankLineNumber 
				= m_objCapWindowStruct.GetLogicalRows() - iRow;
			for (i = 0; i < iPotentialCharacterHeight; i++) {
				if (objReturnCharacter[i] != null
					&& iBasisOfFillInTheBlankLineNumber 
						< objReturnCharacter[i].GetLineSpacing()) {
					// It compares with the basis of filling in the blank at a line space number.
					objReturnCharacter[i] = CloneCharacter(m_objNoChar);
				}
			}
			return objReturnCharacter;
		}

		/// <summary>
		/// A point symmetry is slid and a one space line is created.
		/// </summary>
		/// <returns>CharacterDataStruct Array</returns>
		///
		protected virtual CharacterDataStruct[] CreateSpaceLine() {

			CharacterDataStruct[] aobjCurrentCharacter = null;
			int iColumns = m_objCapWindowStruct.GetLogicalColumns();
			aobjCurrentCharacter 
				= new CharacterDataStruct[iColumns];
			if (m_objNoChar != null) {
				for (int j = 0; j < iColumns; j++) {
					aobjCurrentCharacter[j] 
						= (CharacterDataStruct) m_objNoChar.Clone();
				}
			}
			return aobjCurrentCharacter;
		}

		/// <summary>
		/// The view port in the horizontal direction slides 
		/// and the character is displayed..
		/// </summary>
		/// <param name="iDirection">Direction of scroll</param>
		/// <param name="iUnits">Scroll units</param>
		/// 
		protected virtual void MoveHorizontalViewPosition(
			int iDirection, int iUnits) {

			int iViewPortColumn 
				= m_objCurrentLogicalWindowData.GetViewColumn();
			if (iDirection == 3) {
				// left scroll
				iViewPortColumn += iUnits;
			} else if (iDirection == 4) {
				// right scroll
				iViewPortColumn -= iUnits;
			}
			AdjustAndSetViewPosition(
				m_objCurrentLogicalWindowData.GetViewRow(),
				iViewPortColumn);
		}

		/// <summary>
		/// The vertical view port slides and the character is displayed..
		/// </summary>
		/// <param name="iDirection">Direction of scroll</param>
		/// <param name="iUnits">Scroll units</param>
		/// 
		protected virtual void MoveVerticalViewPosition(
			int iDirection, int iUnits) {

			int iViewPortRow 
				= m_objCurrentLogicalWindowData.GetViewRow();
			if (iDirection == 1) {
				// Scroll up
				iViewPortRow += iUnits;
			} else if (iDirection == 2) {
				// Scroll down
				iViewPortRow -= iUnits;
			}
			AdjustAndSetViewPosition(iViewPortRow, 
				m_objCurrentLogicalWindowData.GetViewColumn());
		}

		/// <summary>
		/// Adjust the specified value using the border value.
		/// </summary>
		/// <param name="iRow">Display position of Row</param>
		/// <param name="iColumn">Display position of Column</param>
		/// 
		protected virtual void AdjustAndSetViewPosition(int iRow, int iColumn) {

			int iViewRow = iRow;
			int iViewColumn = iColumn;
			int iViewportRows 
				= m_objCapWindowStruct.GetViewportRows();
			int iViewportColumns 
				= m_objCapWindowStruct.GetViewportColumns();
			int iLogicalRows 
				= m_objCapWindowStruct.GetLogicalRows();
			int iLogicalColumns 
				= m_objCapWindowStruct.GetLogicalColumns();

			if (iViewRow < 0) {
				iViewRow = 0;
			}
			if (iViewColumn < 0) {
				iViewColumn = 0;
			}
			// The clamps to 0 run first and the clamps to the logical size run last, so the
			// viewport always lies inside the logical window when the logical size is at least the
			// viewport; with 20 logical columns, 16 viewport columns and a requested column of 7,
			// the result is 4.
			if (iViewRow + iViewportRows > iLogicalRows) {
				iViewRow = iLogicalRows - iViewportRows;				
			}
			if (iViewColumn + iViewportColumns > iLogicalColumns) {
				iViewColumn = iLogicalColumns - iViewportColumns;
			}
			m_objCurrentLogicalWindowData.SetViewRow(iViewRow);
			m_objCurrentLogicalWindowData.SetViewColumn(iViewColumn);
		}
	}
}
