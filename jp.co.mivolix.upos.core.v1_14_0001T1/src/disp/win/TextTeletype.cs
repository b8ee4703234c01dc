namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win 
{

	using System;
	using System.Collections;
	using System.IO;
	using ByteArray = jp.co.mivolix.upos.core.v1_14_0001T1.disp.util.ByteArray;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	/// <summary> TeletypeDisplay class for the text mode.
	/// CharacterCapability = TEXT, We use this class.
	/// </summary>
	public class TextTeletype : BaseDisplayTeletype
	{
		
		/// <summary> The method to notify the text teletype event to object (TeletypeNotifyListener).</summary>
		public event TeletypeNotifyHandler TeletypeNotifyEvent;
		
		/// <summary> Text Display Date</summary>
		protected TextDisplayData m_objTextData;
		
		/// <summary> CapWindowStruct object.</summary>
		protected CapWindowStruct m_objCapWindowStruct;
		
		/// <summary> The space for teletype data (added data).</summary>
		protected ArrayList m_vTeletypeData;
		
		/// <summary> The current teletype row position ( For scrollup. )</summary>
		protected int m_iCurrentRowPosition;
		
		/// <summary> The current teletype column position ( For scrollup. )</summary>
		protected int m_iCurrentColumnPosition;
		
		/// <summary> The sursor row</summary>
		protected int m_iCursorRow;
		
		/// <summary> The sursor column</summary>
		protected int m_iCursorColumn;
		
		/// <summary> The line spacing</summary>
		protected int m_iLineSpacing;
		
		/// <summary> The cursor row in coordinates of the scroll.</summary>
		protected int m_iScrollCursorRow;
		
		/// <summary> The cursor column in coordinates of the scroll.</summary>
		protected int m_iScrollCursorColumn;
		
		/// <summary> The OutputData of the Current.</summary>
		protected ArrayList m_vCurrentOutputData;
		
		/// <summary> The array of teletype command</summary>
		protected byte[] m_abyOutputCommand;
		
		/// <summary> The space for scrollup data.</summary>
		protected ArrayList m_vScrollupData;
		
		/// <summary> The end of teletype data</summary>
		protected bool m_bEndFlag;
		
		/// <summary> The flag who can be scrollup object</summary>
		protected bool m_bScrollupOutput;
		
		/// <summary> Event notification objects</summary>
		protected TeletypeNotifyEvent m_objEvent;
		
		/// <summary> Event notification objects (Scrollup)</summary>
		protected TeletypeNotifyEvent m_objScrollEvent;
		
		/// <summary> Previously executed Print data</summary>
		protected CharacterDataStruct m_objPrevCharacter;
		
		/// <summary> The information of scroll position</summary>
		protected TeletypePositionInfo m_objPositionInfo = new TeletypePositionInfo();
		
		/// <summary> Attribute that is processing.</summary>
		protected volatile int m_iAttribute = - 1;
		
		/// <summary> The attribute in teletype data.</summary>
		protected volatile int m_iTeletypeAttribute = - 1;
		
		/// <summary> UTF8 status flag</summary>
		protected bool m_bUTF8State;
		
		/// <summary> Storage buffer for original data</summary>
		protected System.String m_strOriginalData = "";
		
		/// <summary> Construct.</summary>
		public TextTeletype():base()
		{
			
		}
		
		/// <summary> Create next output data for DisplayTeletype</summary>
		public virtual void  CreateNextOutputData()
		{
			lock (this)
			{
				// Cleared first, so if nothing is generated the last command is never sent twice.
				m_abyOutputCommand = new byte[0];
				
				if (!m_bUTF8State)
				{
					if (m_bScrollupOutput)
					{
						// Scroll replay takes priority. Normal output resumes only after the
						// scroll list has been emptied and the flag cleared.
						CreateScrollNextOutputData();
						return ;
					}
					CreateNormalNextOutputData();
				}
				else
				{
					//bUTF8State == true
					if (m_bScrollupOutput)
					{
						CreateScrollNextOutputData_UTF8();
						return ;
					}
					CreateNormalNextOutputData_UTF8();
				}
			}
		}
		
		/// <summary> Create all output data for DisplayTeletype. </summary>
		/// <returns> byte[] (EscapedSequence)
		/// </returns>
		public virtual byte[] CreateAllOutputData()
		{
			lock (this)
			{
				MemoryStream objStream = new MemoryStream();
				TeletypeNotifyEvent objWorkEvent = null;
				byte[] abyCommandTemp;
				
				if ((m_abyOutputCommand != null) && (m_abyOutputCommand.Length != 0))
				{
					try
					{
						
						byte[] abyTemp = m_abyOutputCommand;
						objStream.Write(abyTemp, 0, abyTemp.Length);
					}
					catch (System.IO.IOException objException)
					{
					}
					
					FireTeletypeNotifyEvent(m_objEvent, this);
				}
				
				if ((m_vScrollupData != null) && (m_vScrollupData.Count != 0))
				{
					// The scroll replay starts from the scroll cursor. The teletype data below
					// then starts from the normal cursor.
					m_iCurrentRowPosition = m_iScrollCursorRow;
					m_iCurrentColumnPosition = m_iScrollCursorColumn;
					
					objWorkEvent = new TeletypeNotifyEvent(this, m_iCurrentRowPosition, m_iCurrentColumnPosition, m_vScrollupData);
					
					
					try
					{
						byte[] abyTemp = CreateOutputCommand(m_vScrollupData, false);
						objStream.Write(abyTemp, 0, abyTemp.Length);
					}
					catch (System.IO.IOException objException)
					{
					}
					
					FireTeletypeNotifyEvent(objWorkEvent, this);
				}
				
				// CreateOutputCommand moves the current position to the text data's cursor, so it
				// is reset before each list is rendered.
				m_iCurrentRowPosition = m_iCursorRow;
				m_iCurrentColumnPosition = m_iCursorColumn;
				
				objWorkEvent = new TeletypeNotifyEvent(this, m_iCurrentRowPosition, m_iCurrentColumnPosition, m_vTeletypeData);
				
				try
				{
					byte[] abyTemp = CreateOutputCommand(m_vTeletypeData, false);
					objStream.Write(abyTemp, 0, abyTemp.Length);
				}
				catch (System.IO.IOException objException)
				{
				}
				
				FireTeletypeNotifyEvent(objWorkEvent, this);
				
				abyCommandTemp = objStream.ToArray();
				
				try
				{
					objStream.Close();
				}
				catch (System.IO.IOException objException)
				{
				}
				
				objStream = null;
				
				return abyCommandTemp;
			}
		}
		
		/// <summary> Get text display data.</summary>
		/// <returns> TextDisplayData 
		/// </returns>
		public virtual TextDisplayData GetTextDisplayData()
		{
			lock (this)
			{
				// Returns a clone, so changes by the caller do not reach the display data held
				// here.
				return (TextDisplayData) (m_objTextData.Clone());
			}
		}
		
		/// <summary> Get teletype data.</summary>
		/// <returns> ArrayList 
		/// </returns>
		public virtual ArrayList GetTeletypeData()
		{
			lock (this)
			{
				// Returns the live list rather than a copy, so callers share it with the teletype
				// steps that remove items from it.
				return m_vTeletypeData;
			}
		}
		
		/// <summary> Check EndFlag of teletype.</summary>
		/// <returns> boolean 
		/// </returns>
		public virtual bool IsEndFlag()
		{
			lock (this)
			{
				return m_bEndFlag;
			}
		}
		
		/// <summary> The processing when you input an escape commans completely.</summary>
		public virtual void  CompleteOutput()
		{
			lock (this)
			{
				m_abyOutputCommand = new byte[0];
				
				if (m_objEvent != null)
				{
					FireTeletypeNotifyEvent(m_objEvent, this);
					// The scroll event fires only after the character event, and only once,
					// because it is cleared after firing.
					if (m_objScrollEvent != null)
					{
						FireTeletypeNotifyEvent(m_objScrollEvent, this);
						m_objScrollEvent = null;
					}
				}
			}
		}
		
		/// <summary> Set text data.</summary>
		public virtual void SetTextDisplayData(TextDisplayData objTextDisplayData)
		{
			lock (this)
			{
				if (m_objTextData != null)
				{
					// The data being replaced is finalized before the new object is stored.
					m_objTextData.FinalizeTextDisplayData();
				}
				
				m_objTextData = objTextDisplayData;
			}
		}
		
		/// <summary> Set teletype data.</summary>
		public virtual void SetTeletypeData(ArrayList vTeletypeData)
		{
			lock (this)
			{
				m_vTeletypeData = vTeletypeData;
				
				if (vTeletypeData.Count != 0)
				{
					CharacterDataStruct objTempStruct = null;
					objTempStruct = ((CharacterDataStruct) vTeletypeData[0]);
					// Line spacing is taken from the first character only, and is left unchanged
					// when the list is empty.
					m_iLineSpacing = (objTempStruct.GetLineSpacing());
				}
			}
		}
		
		/// <summary> Set cap window struct</summary>
		public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
		{
			lock (this)
			{
				m_objCapWindowStruct = objCapWindowStruct;
			}
		}
		
		/// <summary> Set cursor position.</summary>
		public virtual void SetCursorPosition(int iCursorRow, int iCursorColumn)
		{
			lock (this)
			{
				m_iCursorRow = iCursorRow;
				m_iCursorColumn = iCursorColumn;
				
				m_iCurrentRowPosition = iCursorRow;
				m_iCurrentColumnPosition = iCursorColumn;
			}
		}
		
		/// <summary> Set display attribute.</summary>
		public virtual void SetAttribute(int iAttribute)
		{
			lock (this)
			{
				m_iAttribute = iAttribute;
			}
		}
		
		/// <summary> Get display attribute.</summary>
		/// <returns> int 
		/// </returns>
		public virtual int GetAttribute()
		{
			return m_iAttribute;
		}

		/// <summary> Get teletype attribute.</summary>
		/// <returns> int TeletypeAttribute 
		/// </returns>
		public virtual int GetTeletypeAttribute()
		{
			return m_iTeletypeAttribute;
		}
		
		/// <summary> Create output command.</summary>
		public virtual byte[] GetOutputCommand()
		{
			lock (this)
			{
				MemoryStream objStream = new MemoryStream();
				
				DisplayWindowCommand objDisplayWindowCommand = new DisplayWindowCommand();
				byte[] abyCommandTemp = new byte[0];
				
				try
				{
					// In standard mode 0 the output is wrapped in commands that create and then
					// delete the text window.
					if (m_objCapWindowStruct.GetStandardMode() == 0)
					{
						abyCommandTemp = objDisplayWindowCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
						objStream.Write(abyCommandTemp, 0, abyCommandTemp.Length);
						
						abyCommandTemp = m_abyOutputCommand;
						objStream.Write(abyCommandTemp, 0, abyCommandTemp.Length);
						
						abyCommandTemp = objDisplayWindowCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
						objStream.Write(abyCommandTemp, 0, abyCommandTemp.Length);
					}
					else
					{
						abyCommandTemp = m_abyOutputCommand;
						objStream.Write(abyCommandTemp, 0, abyCommandTemp.Length);
					}
				}
				catch (System.IO.IOException objException)
				{
				}
				
				byte[] abyCommand = objStream.ToArray();
				try
				{
					objStream.Close();
				}
				catch (System.IO.IOException objException)
				{
				}
				
				objStream = null;
				
				return abyCommand;
			}
		}
		
		/// <summary> Delete instance.</summary>
		public virtual void  DeleteInstance()
		{
			lock (this)
			{
				if (m_vTeletypeData != null)
				{
					ArrayList work = m_vTeletypeData;
					// Clears the lists in place, so other holders of the same lists also see them
					// emptied.
					work.RemoveRange(0, work.Count);
				}
				
				if (m_vCurrentOutputData != null)
				{
					ArrayList work = m_vCurrentOutputData;
					work.RemoveRange(0, work.Count);
				}
				
				if (m_vScrollupData != null)
				{
					ArrayList work = m_vScrollupData;
					work.RemoveRange(0, work.Count);
				}
				
				if (m_objTextData != null)
				{
					m_objTextData.FinalizeTextDisplayData();
				}
			}
		}
		
		/// <summary> Create next output data of general ESC (without scrollup data).</summary>
		protected virtual void  CreateNormalNextOutputData()
		{
			m_iCurrentRowPosition = m_iCursorRow;
			m_iCurrentColumnPosition = m_iCursorColumn;
			
			m_vCurrentOutputData = GetNextOutputData(m_vTeletypeData);
			m_objEvent = new TeletypeNotifyEvent(this, m_iCursorRow, m_iCursorColumn, m_vCurrentOutputData);
			m_iCursorRow = m_iCurrentRowPosition;
			m_iCursorColumn = m_iCurrentColumnPosition;
			// The step is the last one only when it consumed everything that was left. Pending
			// scroll data always cancels this below.
			m_bEndFlag = (m_vCurrentOutputData.Count == m_vTeletypeData.Count);
			
			RemoveCurrentOutputData(m_vTeletypeData);
			
			if ((m_vScrollupData != null) && (m_vScrollupData.Count != 0))
			{
				// The next call to CreateNextOutputData switches to replaying the scrolled rows
				// before any further teletype data.
				m_bScrollupOutput = true;
				m_bEndFlag = false;
			}
		}
		
		/// <summary> Create next output data of general ESC (without scrollup data).</summary>
		protected virtual void  CreateNormalNextOutputData_UTF8()
		{
			m_iCurrentRowPosition = m_iCursorRow;
			m_iCurrentColumnPosition = m_iCursorColumn;
			
			m_vCurrentOutputData = GetNextOutputData_UTF8(m_vTeletypeData);
			m_objEvent = new TeletypeNotifyEvent(this, m_iCursorRow, m_iCursorColumn, m_vCurrentOutputData, m_strOriginalData);
			m_iCursorRow = m_iCurrentRowPosition;
			m_iCursorColumn = m_iCurrentColumnPosition;
			m_bEndFlag = (m_vCurrentOutputData.Count == m_vTeletypeData.Count);
			
			RemoveCurrentOutputData(m_vTeletypeData);
			// Drops one leading character of the original string per step so it stays in step with
			// the character list passed to CreateCommandAndData_UTF8. On an empty string
			// Substring(1, -1) throws ArgumentOutOfRangeException.
			m_strOriginalData = m_strOriginalData.Substring(1, m_strOriginalData.Length - 1);
			
			if ((m_vScrollupData != null) && (m_vScrollupData.Count != 0))
			{
				m_bScrollupOutput = true;
				m_bEndFlag = false;
			}
		}
		
		/// <summary> Create next output data of general ESC (with scrollup data).</summary>
		protected virtual void  CreateScrollNextOutputData()
		{
			int iRow;
			int iColumn;
			m_iCurrentRowPosition = m_iScrollCursorRow;
			m_iCurrentColumnPosition = m_iScrollCursorColumn;
			
			iRow = m_iCurrentRowPosition;
			iColumn = m_iCurrentColumnPosition;
			m_vCurrentOutputData = GetNextOutputData(m_vScrollupData);
			if (m_objPositionInfo.GetPositionChange())
			{
				iColumn = m_objPositionInfo.GetNextColumn();
				iRow = m_objPositionInfo.GetNextRow();
				m_objPositionInfo.SetPositionChange(false);
			}
			m_objEvent = new TeletypeNotifyEvent(this, iRow, iColumn, m_vCurrentOutputData);
			m_iScrollCursorRow = m_iCurrentRowPosition;
			m_iScrollCursorColumn = m_iCurrentColumnPosition;
			
			
			RemoveCurrentOutputData(m_vScrollupData);
			if (m_vScrollupData.Count == 0)
			{
				m_vScrollupData = null;
				m_bScrollupOutput = false;
				m_objPositionInfo.RemoveAllPosition();
			}
		}
		
		/// <summary> Create next output data of general ESC (with scrollup data).</summary>
		protected virtual void  CreateScrollNextOutputData_UTF8()
		{
			int iRow;
			int iColumn;
			m_iCurrentRowPosition = m_iScrollCursorRow;
			m_iCurrentColumnPosition = m_iScrollCursorColumn;
			
			iRow = m_iCurrentRowPosition;
			iColumn = m_iCurrentColumnPosition;
			m_vCurrentOutputData = GetNextOutputData_UTF8(m_vScrollupData);
			if (m_objPositionInfo.GetPositionChange())
			{
				iColumn = m_objPositionInfo.GetNextColumn();
				iRow = m_objPositionInfo.GetNextRow();
				m_objPositionInfo.SetPositionChange(false);
			}
			m_objEvent = new TeletypeNotifyEvent(this, iRow, iColumn, m_vCurrentOutputData);
			m_iScrollCursorRow = m_iCurrentRowPosition;
			m_iScrollCursorColumn = m_iCurrentColumnPosition;
			
			RemoveCurrentOutputData(m_vScrollupData);
			// Replayed cells are not part of the original string, so it is not trimmed here.
			
			if (m_vScrollupData.Count == 0)
			{
				m_vScrollupData = null;
				m_bScrollupOutput = false;
				m_objPositionInfo.RemoveAllPosition();
			}
		}
		
		/// <summary> Get next output data.</summary>
		/// <param name="vOutputData"> Target Data
		/// </param>
		/// <returns> ArrayList NextOutputData
		/// </returns>
		protected virtual ArrayList GetNextOutputData(ArrayList vOutputData)
		{
			CharacterDataStruct objCharacter = null;
			ByteArray objOutputData = new ByteArray(new byte[0]);
			int iCount = 0;

			ArrayList vTempData = new ArrayList(10);
			ArrayList vOutputPos = new ArrayList(10);
			int iTempRow;
			int iTempColumn;
			int iDataSize;
			
			iTempRow = m_iCurrentRowPosition;
			iTempColumn = m_iCurrentColumnPosition;
			
			iDataSize = vOutputData.Count;
			for (iCount = 0; iCount < iDataSize; iCount++)
			{
				objCharacter = (CharacterDataStruct) vOutputData[iCount];
				vOutputPos.Add(objCharacter);
				vTempData.Add(objCharacter);
				
				//コマンド化パス
				if (objCharacter.GetCharLength() == objCharacter.GetMultiBytePosition())
				{
					if (m_objPrevCharacter == null)
					{
						m_objPrevCharacter = new CharacterDataStruct();
						//設定パス
						ChangeAttributes(objCharacter);
						
						if (m_iTeletypeAttribute == - 1)
						{
							m_iTeletypeAttribute = m_iAttribute;
						}
					}
					else
					{
						//設定パス
						ChangeAttributes(objCharacter);
					}
					m_objPrevCharacter = (CharacterDataStruct) (objCharacter.Clone());
					
					iTempRow = m_iCurrentRowPosition;
					iTempColumn = m_iCurrentColumnPosition;
					
					if (m_bScrollupOutput)
					{
						// While scrolling, the next position comes from the recorded scroll
						// positions instead of the cursor, and PositionChange tells the caller to
						// report that position in the event.
						m_iCurrentRowPosition = m_objPositionInfo.GetNextRow();
						m_iCurrentColumnPosition = m_objPositionInfo.GetNextColumn();
						m_objPositionInfo.SetPositionChange(true);
					}
					
					objOutputData.Append(CreateOutputCommand(vOutputPos, true));
					
					if ((objOutputData != null) && (objOutputData.Length() > 0))
					{
						// A line feed that is not the last item is folded into the same command as
						// the characters after it, so one step never ends on a bare line feed. The
						// last item always ends the step.
						if ((objCharacter.GetCharData() != '\n') || (iCount + 1 == iDataSize))
						{
							m_abyOutputCommand = objOutputData.GetBytes();
							objOutputData = new ByteArray(new byte[0]);
							
							// The check uses the position from before this character was written
							// (iTempRow, iTempColumn), not the cursor that CreateOutputCommand has
							// just advanced.
							if (CheckScrollup(iTempRow, iTempColumn, vOutputPos) == true)
							{
								InitializeScrollupData();
							}
							break;
						}
					}
					vOutputPos.Clear();
				}
			}
			
			vOutputPos.Clear();
			
			return vTempData;
		}
		
		/// <summary> Get next output data.</summary>
		/// <param name="vOutputData"> Target data.
		/// </param>
		/// <returns> ArrayList TargetData
		/// </returns>
		protected virtual ArrayList GetNextOutputData_UTF8(ArrayList vOutputData)
		{
			CharacterDataStruct objCharacter = null;
			ByteArray objOutputData = new ByteArray(new byte[0]);
			int iCount = 0;
			
			
			ArrayList vTempData = new ArrayList(10);
			ArrayList vOutputPos = new ArrayList(10);
			int iTempRow;
			int iTempColumn;
			int iDataSize;
			
			iTempRow = m_iCurrentRowPosition;
			iTempColumn = m_iCurrentColumnPosition;
			
			iDataSize = vOutputData.Count;
			for (iCount = 0; iCount < iDataSize; iCount++)
			{
				objCharacter = (CharacterDataStruct) vOutputData[iCount];
				vOutputPos.Add(objCharacter);
				vTempData.Add(objCharacter);
				
				if (m_objPrevCharacter == null)
				{
					m_objPrevCharacter = new CharacterDataStruct();
					//設定パス
					ChangeAttributes(objCharacter);
					
					if (m_iTeletypeAttribute == - 1)
					{
						m_iTeletypeAttribute = m_iAttribute;
					}
				}
				else
				{
					//設定パス
					ChangeAttributes(objCharacter);
				}
				m_objPrevCharacter = (CharacterDataStruct) (objCharacter.Clone());
				
				iTempRow = m_iCurrentRowPosition;
				iTempColumn = m_iCurrentColumnPosition;
				
				if (m_bScrollupOutput)
				{
					m_iCurrentRowPosition = m_objPositionInfo.GetNextRow();
					m_iCurrentColumnPosition = m_objPositionInfo.GetNextColumn();
					m_objPositionInfo.SetPositionChange(true);
				}
				
				objOutputData.Append(CreateOutputCommand_UTF8(vOutputPos, true));
				
				if ((objOutputData != null) && (objOutputData.Length() > 0))
				{
					if ((objCharacter.GetCharStringData() != "\n") || (iCount + 1 == iDataSize))
					{
						m_abyOutputCommand = objOutputData.GetBytes();
						objOutputData = new ByteArray(new byte[0]);
						
						if (CheckScrollup_UTF8(iTempRow, iTempColumn, vOutputPos) == true)
						{
							InitializeScrollupData();
						}
						break;
					}
				}
				vOutputPos.Clear();
			}
			
			vOutputPos.Clear();
			
			return vTempData;
		}
		
		/// <summary> DataStructから属性の変更点の調べる</summary>
		/// <param name="objTemp"> 調べるデータ
		/// </param>
		protected virtual void  ChangeAttributes(CharacterDataStruct objTemp)
		{
			int iAttribute = 0;
			bool bAttributeChange = false;
			
			// Reset to -1 on every call, so a value other than -1 means an attribute changed on
			// this character only.
			m_iTeletypeAttribute = - 1;
			
			if (m_objCapWindowStruct.GetCapBlinkAttribute() == 1)
			{
				// A blink bit already set in the processing attribute suppresses per-character
				// blink changes. Bit 2 does the same for reverse below.
				if ((m_iAttribute & 1) == 0)
				{
					if (objTemp.GetBlinkAttribute() != m_objPrevCharacter.GetBlinkAttribute())
					{
						if (objTemp.GetBlinkAttribute())
						{
							iAttribute |= 1;
						}
						else
						{
							// Clears a bit of a local that starts at 0, so it has no effect. The
							// change flag below is what records that an attribute changed.
							iAttribute &= ~ 1;
						}
						bAttributeChange = true;
					}
				}
			}
			
			if (m_objCapWindowStruct.GetCapReverseAttribute() == 1)
			{
				if ((m_iAttribute & 2) == 0)
				{
					if (objTemp.GetReverseAttribute() != m_objPrevCharacter.GetReverseAttribute())
					{
						if (objTemp.GetReverseAttribute())
						{
							iAttribute |= 2;
						}
						else
						{
							iAttribute &= ~ 2;
						}
						bAttributeChange = true;
					}
				}
			}
			
			if (bAttributeChange)
			{
				m_iTeletypeAttribute = iAttribute;
			}
		}
		
		/// <summary> Remove current output data.</summary>
		/// <param name="vOutputData"> Target data
		/// </param>
		protected virtual void  RemoveCurrentOutputData(ArrayList vOutputData)
		{
			if ((vOutputData == null) || (m_vCurrentOutputData == null))
				return ;
			
			// Removes from the head of the list as many items as were consumed in this step. While
			// scrolling, the recorded positions are removed one for one with them.
			for (int iCount = m_vCurrentOutputData.Count; iCount > 0; iCount--)
			{
				vOutputData.RemoveAt(0);
				if (m_bScrollupOutput)
				{
					m_objPositionInfo.RemoveFirstPosition();
				}
			}
			
			ArrayList work = m_vCurrentOutputData;
			work.RemoveRange(0, work.Count);
			m_vCurrentOutputData = null;
		}
		
		/// <summary> Create output command.</summary>
		/// <param name="vData">        Target data.
		/// </param>
		/// <param name="bTeletype">    Availability of Teletype function.
		/// 
		/// </param>
		/// <returns> byte[]            Output command.
		/// </returns>
		protected virtual byte[] CreateOutputCommand(ArrayList vData, bool bTeletype)
		{
			byte[] abyCommandTemp = new byte[0];
			try
			{
				abyCommandTemp = m_objTextData.CreateCommandAndData(m_iCurrentRowPosition, m_iCurrentColumnPosition, vData, bTeletype);
			}
			catch (IllegalParameterException objException)
			{
			}
			
			// The cursor is advanced from the text data even when the build failed and an empty
			// command is returned.
			m_iCurrentRowPosition = m_objTextData.GetCursorRow();
			m_iCurrentColumnPosition = m_objTextData.GetCursorColumn();
			
			return abyCommandTemp;
		}
		
		/// <summary> Create output command.</summary>
		/// <param name="vData">        Target data.
		/// </param>
		/// <param name="bTeletype">    Availability of Teletype function.
		/// 
		/// </param>
		/// <returns> byte[]            Output command.
		/// </returns>
		protected virtual byte[] CreateOutputCommand_UTF8(ArrayList vData, bool bTeletype)
		{
			byte[] abyCommandTemp = new byte[0];
			try
			{
				abyCommandTemp = m_objTextData.CreateCommandAndData_UTF8(m_iCurrentRowPosition, m_iCurrentColumnPosition, vData, bTeletype, m_strOriginalData);
			}
			catch (IllegalParameterException objException)
			{
			}
			
			m_iCurrentRowPosition = m_objTextData.GetCursorRow();
			m_iCurrentColumnPosition = m_objTextData.GetCursorColumn();
			
			return abyCommandTemp;
		}
		
		/// <summary> In the Scroll backing check.</summary>
		/// <param name="iCursorRow">   Row who is receiving from buffer.
		/// </param>
		/// <param name="iCursorColumn">Column who is receiving from buffer.
		/// 
		/// </param>
		/// <returns> boolean 
		/// </returns>
		protected virtual bool CheckScrollup(int iCursorRow, int iCursorColumn, ArrayList vData)
		{
			// A buffer no taller than the viewport cannot scroll.
			if (m_objCapWindowStruct.GetLogicalRows() == m_objCapWindowStruct.GetViewportRows())
			{
				return false;
			}
			
			int iDataSize = vData.Count;
			
			// A line spacing of zero, for example when no teletype data was set, disables
			// scrolling.
			if (m_iLineSpacing == 0)
			{
				return false;
			}
			
			int view_row = m_objTextData.GetViewRow();
			// The view already shows the bottom of the buffer, so there is nothing left to scroll
			// into.
			if ((m_objCapWindowStruct.GetViewportRows() + view_row) == m_objCapWindowStruct.GetLogicalRows())
			{
				return false;
			}
			
			// Scrolling is needed only when the next line would reach past the logical buffer.
			// With 4 logical rows and a line spacing of 1, a cursor on row 3 gives 3 + 1 >= 4.
			if (iCursorRow + m_iLineSpacing >= m_objCapWindowStruct.GetLogicalRows())
			{
				// A cursor already past the last logical column on a final row means the text
				// wraps, so it scrolls without scanning the data.
				if (iCursorColumn == m_objCapWindowStruct.GetLogicalColumns())
				{
					return true;
				}
				
				CharacterDataStruct objCharacterData = null;
								
				int view_end_position = m_objCapWindowStruct.GetStartColumn() + m_objCapWindowStruct.GetViewportColumns();
				for (int iCount = 0; iCount < iDataSize; iCount++)
				{
					objCharacterData = (CharacterDataStruct) vData[iCount];
					if (objCharacterData.GetCharData() == '\n' && objCharacterData.GetCharLength() == 1)
					{
						return true;
					}
					
					//	 				/* 画面外は無視する */
					if (CheckDisplayCharacter(iCursorColumn, view_end_position, objCharacterData) == false)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary> In the Scroll backing check.</summary>
		/// <param name="iCursorRow">   Row who is receiving from buffer.
		/// </param>
		/// <param name="iCursorColumn">Column who is receiving from buffer.
		/// 
		/// </param>
		/// <returns> boolean 
		/// </returns>
		protected virtual bool CheckScrollup_UTF8(int iCursorRow, int iCursorColumn, ArrayList vData)
		{
			if (m_objCapWindowStruct.GetLogicalRows() == m_objCapWindowStruct.GetViewportRows())
			{
				return false;
			}
			
			int iDataSize = vData.Count;
			
			if (m_iLineSpacing == 0)
			{
				return false;
			}
			
			int view_row = m_objTextData.GetViewRow();
			if ((m_objCapWindowStruct.GetViewportRows() + view_row) == m_objCapWindowStruct.GetLogicalRows())
			{
				return false;
			}
			
			if (iCursorRow + m_iLineSpacing >= m_objCapWindowStruct.GetLogicalRows())
			{
				if (iCursorColumn == m_objCapWindowStruct.GetLogicalColumns())
				{
					return true;
				}
				
				CharacterDataStruct objCharacterData = null;
								
				int view_end_position = m_objCapWindowStruct.GetStartColumn() + m_objCapWindowStruct.GetViewportColumns();
				for (int iCount = 0; iCount < iDataSize; iCount++)
				{
					objCharacterData = (CharacterDataStruct) vData[iCount];
					if (objCharacterData.GetCharStringData() == "\n" && objCharacterData.GetCharLength() == 1)
					{
						return true;
					}
					
					//	 				/* 画面外は無視する */
					if (CheckDisplayCharacter(iCursorColumn, view_end_position, objCharacterData) == false)
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary> Initialize scrollup data.</summary>
		protected virtual void  InitializeScrollupData()
		{
			int view_row = m_objTextData.GetViewRow();
			// Takes the bottom m_iLineSpacing rows of the visible area. For a view at row 2, 4
			// viewport rows and a line spacing of 1, it rescans row 5 only.
			int iStartRow = view_row + m_objCapWindowStruct.GetViewportRows() - m_iLineSpacing;
			
			int view_column = m_objTextData.GetViewColumn();
			
			m_vScrollupData = new ArrayList(10);
			
			CharacterDataStruct[][] objDataStruct = null;
			
			m_objPositionInfo.SetPositionChange(false);
			objDataStruct = m_objTextData.GetCharacterDataStruct(false);
			ArrayList vScrollEvent = new ArrayList(10);
			bool bFlag = false;
			CharacterDataStruct objNull = new CharacterDataStruct();
			int iCharacterWidth = 0;
			
			int BufferColumnsCount = m_objCapWindowStruct.GetLogicalColumns();
			
			int iEndRow = view_row + m_objCapWindowStruct.GetViewportRows();
			
			for (int iCount = iStartRow; iCount < iEndRow; iCount++)
			{
				for (int iCount2 = 0; iCount2 < BufferColumnsCount; iCount2++)
				{
					
					// Null cells are skipped, so they are neither shown nor replayed.
					if (objDataStruct[iCount][iCount2] != null)
					{
						// Cells up to and including the first full-width character at or after
						// view_column go into the scroll event as they are. Every later cell is
						// blanked in the event and queued for teletype replay at its recorded
						// position.
						if (!bFlag)
						{
							vScrollEvent.Add(objDataStruct[iCount][iCount2]);
							iCharacterWidth = GetDisplayCharacterWidth(objDataStruct[iCount][iCount2]);
							
							if ((iCharacterWidth != 0) && (iCount2 >= view_column))
							{
								bFlag = true;
								// Scrolled output resumes just after that first character. A
								// double-width character in column 3 gives column 5.
								m_iScrollCursorColumn = iCount2 + iCharacterWidth;
								
							}
						}
						else
						{
							vScrollEvent.Add(objNull);
							
							m_vScrollupData.Add(objDataStruct[iCount][iCount2]);
							m_objPositionInfo.SetPosition(iCount, iCount2);
						}
					}
				}
			}
			
			m_objScrollEvent = new TeletypeNotifyEvent(this, iStartRow, 0, vScrollEvent);
			m_iScrollCursorRow = iStartRow;
		}
		
		/// <summary> Get display character width.</summary>
		/// <param name="objCharacter"> Target data.
		/// </param>
		/// <returns> int Display width (1 or 2)：0 means that it is a semi or a multibyte's second bite.
		/// </returns>
		protected virtual int GetDisplayCharacterWidth(CharacterDataStruct objCharacter)
		{
			//ここでは半角が送られて来ないので、文字の位置判定はしない
			if (objCharacter.GetCharLength() != objCharacter.GetMultiBytePosition())
			{
				// Returns zero for a leading byte of a multibyte character, so only the final byte
				// counts toward the width.
				return 0;
			}
			
			return objCharacter.GetCharLength();
		}
		
		/// <summary> Check whether it is in the Scroll range.</summary>
		/// <param name="iStartColumn"> Is the point which is computing difference, and is always Y=0.
		/// </param>
		/// <param name="iViewEndPosition"> Is the end position of the scroll range where one 
		/// is judging the difference computation result with yaw direction width.
		/// 
		/// </param>
		/// <param name="objCharacterData"> Target character data.
		/// 
		/// </param>
		/// <returns> boolean 
		/// </returns>
		protected virtual bool CheckDisplayCharacter(int iStartColumn, int iViewEndPosition, CharacterDataStruct objCharacterData)
		{
			// Always reports the character as inside the view, so the scroll checks never return
			// true from this call; the arguments are unused here.
			return true;
		}
		
		
		/// <summary> Fire text teletype event.</summary>
		/// <param name="objEventObject">   Target event.
		/// </param>
		/// <param name="objSource">        Event source.
		/// </param>
		protected virtual void  FireTeletypeNotifyEvent(TeletypeNotifyEvent objEventObject, object objSource)
		{
			if (objEventObject != null)
			{
				// With no handler subscribed the event is not raised.
				TeletypeNotifyHandler objHandler = TeletypeNotifyEvent;
				if (objHandler != null)
				{
					objHandler(objEventObject);
				}
			}
		}
		
		/// <summary> Set UTF8 Status</summary>
		/// <param name="bUTF8State">   UTF8 Status
		/// </param>
		public virtual void SetUTF8State(bool bUTF8State)
		{
			m_bUTF8State = bUTF8State;
		}

		/// <summary> Set original data</summary>
		/// <param name="strOriginalData">  original data
		/// </param>
		public virtual void SetOriginalData(System.String strOriginalData)
		{
			m_strOriginalData = strOriginalData;
		}
	}
}
