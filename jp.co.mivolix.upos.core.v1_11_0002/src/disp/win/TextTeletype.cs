using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using jp.co.mivolix.upos.core;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	
	/// <summary>
	/// Produces the display command bytes one step at a time, typewriter style, and scrolls the
	/// window up when output reaches its last logical row. Every public member locks on this
	/// instance, so the fields below are only kept consistent while that lock is held.
	/// </summary>
	public class TextTeletype:BaseDisplayTeletype
	{

		public event TeletypeNotifyHandler TeletypeNotifyEvent
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add{
				// Adding and removing handlers is synchronized, so concurrent subscribers do not
				// lose each other's delegate in the combine.
				mTeletypeNotifyEventMulticaster = (TeletypeNotifyHandler) Delegate.Combine(mTeletypeNotifyEventMulticaster, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove{
				mTeletypeNotifyEventMulticaster = (TeletypeNotifyHandler) Delegate.Remove(mTeletypeNotifyEventMulticaster, value);
			}
		}
		/// <summary> Attribute value acquired from device status </summary>
		protected volatile int m_iAttribute = - 1;
		/// <summary> Attribute value acquired from the teletype data </summary>
		protected volatile int m_iTeletypeAttribute = - 1;
		/// <summary> Object that holds the character display character data </summary>
		protected TextDisplayData m_objTextData;
		/// <summary> Object that holds the window information in the spot </summary>
		protected CapWindowStruct m_objCapWindowStruct;
		/// <summary> Teletype data to be displayed in the spot </summary>
		protected ArrayList m_vTeletypeData;
		/// <summary> Object that holds the row position of the data output to the printer </summary>
		protected int m_iCurrentRowPosition;
		/// <summary> Object that holds the row position of the row position of the data output to the printer </summary>
		protected int m_iCurrentColumnPosition;
		/// <summary> Object that holds the row position of the row position of the data output to the printer </summary>
		protected int m_iCursorRow;
		/// <summary> Object that holds the column position of the data output to the printer </summary>
		protected int m_iCursorColumn;
		/// <summary> Object that holds the row position of the data output to the printer </summary>
		protected int m_iLineSpacing;
		/// <summary> Object that holds the row position of the data output to the printer in the spot </summary>
		protected int m_iScrollCursorRow;
		/// <summary> Object that holds the column position of the data output to the printer in the spot </summary>
		protected int m_iScrollCursorColumn;
		/// <summary> Output data transformed to the teletype data to be displayed in the spot </summary>
		protected ArrayList m_vCurrentOutputData;
		/// <summary> Object that holds the row position of the data output to the printer </summary>
		protected byte[] m_abyOutputCommand;
		/// <summary> Output data transformed to the teletype data displayed in the spot(data sent to the spot due to scrollup) </summary>
		protected ArrayList m_vScrollupData;
		/// <summary> Termination flag </summary>
		protected bool m_bEndFlag;
		/// <summary> Scroll-up output flag </summary>
		protected bool m_bScrollupOutput;
		/// <summary> Notification event of the normal spot display by the teletype </summary>
		protected TeletypeNotifyEvent m_objEvent;
		/// <summary> Notification event of the spot display by scrollup during the teletype </summary>
		protected TeletypeNotifyEvent m_objScrollEvent;
		/// <summary> This object is used in the attribution analysis </summary>
		protected CharacterDataStruct m_objPrevCharacter;
		protected TeletypePositionInfo m_objPositionInfo = new TeletypePositionInfo();
		private TeletypeNotifyHandler mTeletypeNotifyEventMulticaster;
		
		/// <summary>
		/// Data to be output next is created. 
		/// </summary>
		public virtual void  CreateNextOutputData()
		{
			//When there are data to be sent by scrollup, the data are created
			lock (this)
			{
				// Cleared first so that a step which produces no bytes leaves an empty command
				// rather than the bytes of the step before.
				m_abyOutputCommand = new byte[0];
				// While scrolled-out characters are still pending, they are written before any
				// further teletype data.
				if (m_bScrollupOutput)
				{
					CreateScrollNextOutputData();
				}
				else
				{
					CreateNormalNextOutputData();
				}
			}
		}
		
		/// <summary>
		/// All output data are created. 
		/// </summary>
		/// <returns>All output data are created. 
		/// </returns>
		public virtual byte[] CreateAllOutputData()
		{
			MemoryStream objStream;
			byte[] abyTemp0;
			TeletypeNotifyEvent objEventObject;
			byte[] abyTemp1;
			byte[] abyTemp2;
			byte[] abyRet;
			lock (this)
			{
				objStream = new MemoryStream();
				
				objEventObject = null;
				
				// The bytes of the step already prepared go first, so a caller that jumps to the
				// end still sees them on the display.
				if (m_abyOutputCommand != null && m_abyOutputCommand.Length != 0)
				{
					try
					{
						abyTemp0 = m_abyOutputCommand;
						objStream.Write(abyTemp0, 0, abyTemp0.Length);
					}
					catch (IOException)
					{
					}
					FireTeletypeNotifyEvent(m_objEvent, this);
				}
				
				// Pending scroll-up characters are written next at the scroll cursor, and before
				// the remaining teletype data, so the remaining text lands after them.
				if (m_vScrollupData != null && m_vScrollupData.Count != 0)
				{
					m_iCurrentRowPosition = m_iScrollCursorRow;
					m_iCurrentColumnPosition = m_iScrollCursorColumn;
					
					objEventObject = new TeletypeNotifyEvent(this, m_iCurrentRowPosition, m_iCurrentColumnPosition, m_vScrollupData);
					try
					{
						abyTemp1 = CreateOutputCommand(m_vScrollupData, false);
						objStream.Write(abyTemp1, 0, abyTemp1.Length);
					}
					catch (IOException)
					{
					}
					FireTeletypeNotifyEvent(objEventObject, this);
				}
				
				// The rest of the teletype data starts at the normal cursor, not at wherever the
				// scroll output left the position.
				m_iCurrentRowPosition = m_iCursorRow;
				m_iCurrentColumnPosition = m_iCursorColumn;
				
				objEventObject = new TeletypeNotifyEvent(this, m_iCurrentRowPosition, m_iCurrentColumnPosition, m_vTeletypeData);
				try
				{
					// The false flag asks for the whole list in one command instead of a single
					// teletype step.
					abyTemp2 = CreateOutputCommand(m_vTeletypeData, false);
					objStream.Write(abyTemp2, 0, abyTemp2.Length);
				}
				catch (IOException)
				{
				}
				FireTeletypeNotifyEvent(objEventObject, this);
				
				abyRet = objStream.ToArray();
				
				try
				{
					objStream.Close();
				}
				catch (IOException)
				{
				}
				objStream = null;
			}
			return abyRet;
		}
		
		/// <summary>
		/// The character display character data is acquired. 
		/// </summary>
		/// <returns>The character display character data is acquired. 
		/// </returns>
		public virtual TextDisplayData GetTextDisplayData()
		{
            TextDisplayData objTextData;
			lock (this)
			{
                // A clone is returned, so callers cannot change the held data outside the lock.
                objTextData = (TextDisplayData)m_objTextData.Clone();
			}
            return objTextData;
		}
		
		/// <summary>
		/// Teletype data for the display is acquired. 
		/// </summary>
		/// <returns>Teletype data for the display is acquired. 
		/// </returns>
		public virtual ArrayList GetTeletypeData()
		{
			lock (this)
			{
				// The list itself is returned, not a copy. Each output step removes entries from
				// it, so callers see it shrink.
				return m_vTeletypeData;
			}
		}
		
		/// <summary>
		/// The termination flag is acquired. 
		/// </summary>
		/// <returns>The termination flag is acquired. 
		/// </returns>
		public virtual bool IsEndFlag()
		{
			lock (this)
			{
				return m_bEndFlag;
			}
		}
		
		/// <summary>
		/// Output ending dump is performed. 
		/// </summary>
		/// <remarks>
		/// This method is used when an error exists in the teletype data. 
		/// </remarks>
		public virtual void  CompleteOutput()
		{
			//When the output end dump is performed, blank is set to the output command
			lock (this)
			{
				// An empty command means the dump sends no more bytes; listeners are still
				// notified of the data already prepared.
				m_abyOutputCommand = new byte[0];
				
				if (m_objEvent != null)
				{
					FireTeletypeNotifyEvent(m_objEvent, this);
					
					// The scroll event is only fired together with a normal event, and it is
					// cleared so it fires just once.
					if (m_objScrollEvent != null)
					{
						FireTeletypeNotifyEvent(m_objScrollEvent, this);
						m_objScrollEvent = null;
					}
				}
			}
		}
		
		/// <summary>
		/// The character display character data is set. 
		/// </summary>
		/// <param name="objTextDisplayData">TextDisplayData
		/// Character display character data</param>
		public virtual void  SetTextDisplayData(TextDisplayData objTextDisplayData)
		{
			//When the character display character data of the object already exists, it is finalized to overwrite them by the new character display character data
			lock (this)
			{
				if (m_objTextData != null)
				{
					// The old data are finalized before they are replaced, so only the current
					// instance holds resources.
					m_objTextData.FinalizeTextDisplayData();
				}
				m_objTextData = objTextDisplayData;
			}
		}
		
		/// <summary>
		/// The teletype data is set. 
		/// </summary>
		/// <param name="vTeletypeData">ArrayList
		/// Teletype data</param>
		public virtual void  SetTeletypeData(ArrayList vTeletypeData)
		{
			CharacterDataStruct objTemp;
			
			lock (this)
			{
				m_vTeletypeData = vTeletypeData;
				// The line spacing is taken from the first character only. An empty list keeps the
				// previous spacing.
				if (vTeletypeData.Count != 0)
				{
					objTemp = null;
					objTemp = (CharacterDataStruct) vTeletypeData[0];
					m_iLineSpacing = objTemp.GetLineSpacing();
				}
			}
		}
		
		/// <summary>
		/// The spot window information is set. 
		/// </summary>
		/// <param name="objCapWindowStruct">CapWindowStruct 
		/// Spot window information</param>
		public virtual void  SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
		{
			lock (this)
			{
				m_objCapWindowStruct = objCapWindowStruct;
			}
		}
		
		/// <summary>
		/// The row position and the column position of the spot are set. 
		/// </summary>
		/// <param name="iCursorRow">int 
		/// Row position of the spot</param>
		/// <param name="iCursorColumn">int 
		/// Column position of the spot</param>
		public virtual void  SetCursorPosition(int iCursorRow, int iCursorColumn)
		{
			lock (this)
			{
				m_iCursorRow = iCursorRow;
				m_iCursorColumn = iCursorColumn;
				
				// The working position is reset as well, so the next command starts from the new
				// cursor.
				m_iCurrentRowPosition = iCursorRow;
				m_iCurrentColumnPosition = iCursorColumn;
			}
		}
		
		/// <summary>
		/// The attribute of the spot is set. 
		/// </summary>
		/// <param name="iAttribute">int 
		/// Attribute of the spot</param>
		public virtual void  SetAttribute(int iAttribute)
		{
			lock (this)
			{
				m_iAttribute = iAttribute;
			}
		}
		
		/// <summary> The attribute of the spot is acquired. </summary>
		/// <returns>The attribute of the spot is acquired. 
		/// </returns>
		public virtual int  GetAttribute()
		{
			// Read without the lock. The field is volatile, so the latest written value is
			// returned.
			return m_iAttribute;
		}
		
		/// <summary>
		/// The attribute of the teletype data is acquired. 
		/// </summary>
		/// <returns>The attribute of the teletype data is acquired. 
		/// </returns>
		public virtual int GetTeletypeAttribute()
		{
			return m_iTeletypeAttribute;
		}
		
		/// <summary>
		/// The output command is acquired. 
		/// </summary>
		/// <returns>The output command is acquired. 
		/// </returns>
		public virtual byte[] GetOutputCommand()
		{
			MemoryStream objStream;
			DisplayWindowCommand objWindowCommand;
			byte[] abyCommand;
			byte[] abyTemp;
			byte[] abyRet;
			lock (this)
			{
				objStream = new MemoryStream();
				objWindowCommand = new DisplayWindowCommand();
				abyCommand = new byte[0];
				try
				{
					
					abyCommand = objWindowCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
					objStream.Write(abyCommand, 0, abyCommand.Length);
					
					abyCommand = m_abyOutputCommand;
					objStream.Write(abyCommand, 0, abyCommand.Length);
					
					abyCommand = objWindowCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
					objStream.Write(abyCommand, 0, abyCommand.Length);
				}
				catch (IOException)
				{
				}
				abyTemp = objStream.ToArray();
				
				try
				{
					objStream.Close();
				}
				catch (IOException)
				{
				}
				objStream = null;
				
				abyRet = abyTemp;
			}
			return abyRet;
		}
		
		/// <summary>
		/// Data of your own are deleted. 
		/// </summary>
		public virtual void  DeleteInstance()
		{
			ArrayList vTemp0;
			ArrayList vTemp1;
			ArrayList vTemp2;
			lock (this)
			{
				//Delete the data held by serv
				if (m_vTeletypeData != null)
				{
					vTemp0 = m_vTeletypeData;
					vTemp0.RemoveRange(0, vTemp0.Count);
				}
				
				if (m_vCurrentOutputData != null)
				{
					vTemp1 = m_vCurrentOutputData;
					vTemp1.RemoveRange(0, vTemp1.Count);
				}
				
				if (m_vScrollupData != null)
				{
					vTemp2 = m_vScrollupData;
					vTemp2.RemoveRange(0, vTemp2.Count);
				}
				
				if (m_objTextData != null)
				{
					m_objTextData.FinalizeTextDisplayData();
				}
			}
		}
		
		/// <summary>
		/// Data to be output next are created in the normal spot. 
		/// </summary>
		protected virtual void  CreateNormalNextOutputData()
		{
			//Row position and column position of output start are set to the data sent to the spot
			m_iCurrentRowPosition = m_iCursorRow;
			m_iCurrentColumnPosition = m_iCursorColumn;
			
			m_vCurrentOutputData = GetNextOutputData(m_vTeletypeData);
			
			//Data to be output are saved
			m_objEvent = new TeletypeNotifyEvent(this, m_iCursorRow, m_iCursorColumn, m_vCurrentOutputData);
			
			// GetNextOutputData advances the working position; that position becomes the cursor
			// for the next step.
			m_iCursorRow = m_iCurrentRowPosition;
			m_iCursorColumn = m_iCurrentColumnPosition;
			
			// The end flag is set when this step consumed every remaining entry. Equal counts are
			// compared before the removal below.
			if (m_vCurrentOutputData.Count == m_vTeletypeData.Count)
			{
				m_bEndFlag = true;
			}
			else
			{
				m_bEndFlag = false;
			}
			RemoveCurrentOutputData(m_vTeletypeData);
			
			//When there are data sent by scrollup, the output flag of the scrollup data is set
			if (m_vScrollupData != null && m_vScrollupData.Count != 0)
			{
				m_bScrollupOutput = true;
				// Pending scroll-up data cancel the end flag, because those characters still have
				// to be written.
				m_bEndFlag = false;
			}
		}
		
		/// <summary>
		/// Data to be output next are created in the spot whose scrollup is taking place. 
		/// </summary>
		protected virtual void  CreateScrollNextOutputData()
		{
			//Row position and column position of output start are set to the scrollup data
			m_iCurrentRowPosition = m_iScrollCursorRow;
			m_iCurrentColumnPosition = m_iScrollCursorColumn;
			// The local names are swapped: iColumn holds the row and iRow holds the column, as the
			// event arguments show.
			int iColumn = m_iCurrentRowPosition;
			int iRow = m_iCurrentColumnPosition;
			
			m_vCurrentOutputData = GetNextOutputData(m_vScrollupData);
			
			// While scroll data are written, each character carries its own stored position. The
			// event reports that position in place of the scroll cursor.
			if (m_objPositionInfo.GetPositionChange())
			{
				iRow = m_objPositionInfo.GetNextColumn();
				iColumn = m_objPositionInfo.GetNextRow();
				m_objPositionInfo.SetPositionChange(false);
			}
			
			//Data to be output are saved into teletype data sent to the spot
			m_objEvent = new TeletypeNotifyEvent(this, iColumn, iRow, m_vCurrentOutputData);
			
			//Output data are deleted from the scrollup data. 
			m_iScrollCursorRow = m_iCurrentRowPosition;
			m_iScrollCursorColumn = m_iCurrentColumnPosition;
			
			RemoveCurrentOutputData(m_vScrollupData);
			
			//When the scrollup data are all output, the flag is turned off
			if (m_vScrollupData.Count == 0)
			{
				// Setting this to null, not just leaving it empty, is what the other
				// null-and-count checks test for when they treat scrolling as finished.
				m_vScrollupData = null;
				m_bScrollupOutput = false;
				
				m_objPositionInfo.RemoveAllPosition();
			}
		}
		
		/// <summary>
		/// Data to be output next are created. 
		/// </summary>
		/// <param name="vOutputData">ArrayList 
		/// Output data</param>
		/// <returns>Data to be output 
		/// </returns>
		protected virtual ArrayList GetNextOutputData(ArrayList vOutputData)
		{
			CharacterDataStruct objTemp = null;
			ByteArray objUpdate = new ByteArray(new byte[0]);
			int i = 0;
			ArrayList vRet = new ArrayList(10);
			ArrayList objTemporaryOutput = new ArrayList(10);
			
			int iBefRowPosition = m_iCurrentRowPosition;
			int iBefColumnPosition = m_iCurrentColumnPosition;
			
			// One step ends after the first whole character that produces command bytes. All
			// entries up to and including it are returned, so the caller can remove that many.
			int iSize = vOutputData.Count;
			for (i = 0; i < iSize; i++)
			{
				objTemp = (CharacterDataStruct) vOutputData[i];
				
				objTemporaryOutput.Add(objTemp);
				
				vRet.Add(objTemp);
				
				//Check if multibyte character
				if (objTemp.GetCharLength() == objTemp.GetMultiBytePosition())
				{
					// For the first character, an empty previous character is used, so the
					// attributes are compared against defaults. If nothing differs, the spot
					// attribute is used.
					if (m_objPrevCharacter == null)
					{
						//Create the attribute ignited by itself
						m_objPrevCharacter = new CharacterDataStruct();
						
						ChangeAttributes(objTemp);
						if (m_iTeletypeAttribute == - 1)
						{
							m_iTeletypeAttribute = m_iAttribute;
						}
					}
					else
					{
						ChangeAttributes(objTemp);
					}
					
					m_objPrevCharacter = (CharacterDataStruct) objTemp.Clone();
					
					iBefRowPosition = m_iCurrentRowPosition;
					iBefColumnPosition = m_iCurrentColumnPosition;
					
					// During scroll output, the position comes from the stored per-character list,
					// not from the advancing cursor.
					if (m_bScrollupOutput)
					{
						m_iCurrentRowPosition = m_objPositionInfo.GetNextRow();
						m_iCurrentColumnPosition = m_objPositionInfo.GetNextColumn();
						m_objPositionInfo.SetPositionChange(true);
					}
					
					objUpdate.Append(CreateOutputCommand(objTemporaryOutput, true));
					
					//When the text position changed by the output
					if (objUpdate != null && objUpdate.Length() > 0)
					{
						//Data before the change are set has data to be output 
						
						if (objTemp.GetCharData() != ControlCharDataStruct.LF || i + 1 == iSize)
						{
							m_abyOutputCommand = objUpdate.GetBytes();
							objUpdate = new ByteArray(new byte[0]);
							
							//To scrollup 
							if (CheckScrollup(iBefRowPosition, iBefColumnPosition, objTemporaryOutput))
							{
								InitializeScrollupData();
								break;
							}
							else
							{
								break;
							}
						}
					}
					
					objTemporaryOutput.RemoveRange(0, objTemporaryOutput.Count);
				}
			}
			objTemporaryOutput.RemoveRange(0, objTemporaryOutput.Count);
			
			return vRet;
		}
		
		/// <summary>
		/// The attribute is processed. 
		/// </summary>
		/// <param name="objTemp">CharacterDataStruct 
		/// Character display character data</param>
		protected virtual void  ChangeAttributes(CharacterDataStruct objTemp)
		{
			int iAttrivute = 0;
			bool bChange = false;
			
			// Reset to -1, meaning unchanged, unless a blink or reverse difference is found below.
			m_iTeletypeAttribute = - 1;
			
			// Blink only takes effect when the window supports it and the spot attribute does not
			// already force blink (bit 1). The same rule applies to reverse with bit 2.
			if (m_objCapWindowStruct.GetCapBlinkAttribute() == 1 && (m_iAttribute & 1) == 0 && objTemp.GetBlinkAttribute() != m_objPrevCharacter.GetBlinkAttribute())
			{
				if (objTemp.GetBlinkAttribute())
				{
					iAttrivute = iAttrivute | 1;
				}
				else
				{
					// iAttrivute starts at 0 on each call, so clearing the bit leaves it 0. A
					// change still records an attribute of 0.
					iAttrivute = iAttrivute & ~ 1;
				}
				bChange = true;
			}
			
			if (m_objCapWindowStruct.GetCapReverseAttribute() == 1 && (m_iAttribute & 2) == 0 && objTemp.GetReverseAttribute() != m_objPrevCharacter.GetReverseAttribute())
			{
				if (objTemp.GetReverseAttribute())
				{
					iAttrivute = iAttrivute | 2;
				}
				else
				{
					iAttrivute = iAttrivute & ~ 2;
				}
				bChange = true;
			}
			
			if (bChange)
			{
				m_iTeletypeAttribute = iAttrivute;
			}
		}
		
		/// <summary>
		/// The output data are deleted. 
		/// </summary>
		/// <param name="vOutputData">ArrayList 
		/// Output data</param>
		protected virtual void  RemoveCurrentOutputData(ArrayList vOutputData)
		{
			//Deletion of data is performed when the output data is not blank
			if (vOutputData == null || m_vCurrentOutputData == null)
			{
				return ;
			}
			
			int size = m_vCurrentOutputData.Count;
			// Removes from the head as many entries as were just output. During scrolling, the
			// parallel position list is kept in step with it.
			for (int i = size; i > 0; i--)
			{
				vOutputData.RemoveAt(0);
				
				if (m_bScrollupOutput)
				{
					m_objPositionInfo.RemoveFirstPosition();
				}
			}
			
			//Output data are deleted
			ArrayList vTemp;
			vTemp = m_vCurrentOutputData;
			vTemp.RemoveRange(0, vTemp.Count);
			m_vCurrentOutputData = null;
		}
		
		/// <summary>
		/// The output command is created. 
		/// </summary>
		/// <param name="vData">ArrayList 
		/// Array of character display character data</param>
		/// <param name="bTeletype">bool 
		/// Teletype flag</param>
		/// <returns>The output command is created. 
		/// </returns>
		protected virtual byte[] CreateOutputCommand(ArrayList vData, bool bTeletype)
		{
			byte[] abyRet = new byte[0];
			try
			{
				// A rejected parameter yields no bytes, but the cursor is still read back from the
				// display data.
				abyRet = m_objTextData.CreateCommandAndData(m_iCurrentRowPosition, m_iCurrentColumnPosition, vData, bTeletype);
			}
			catch (IllegalParameterException)
			{
			}
			
			m_iCurrentRowPosition = m_objTextData.GetCursorRow();
			m_iCurrentColumnPosition = m_objTextData.GetCursorColumn();
			
			return abyRet;
		}
		
		/// <summary>
		/// Whether to scrollup is checked. 
		/// </summary>
		/// <remarks>
		/// Whether to scrollup is checked. 
		/// There is no need to scrollup 
		///   -No extra row: Number of physical rows=Number of logical rows
		/// Is checked. 
		///   -Line shift position
		/// Is checked. 
		///   -1 page display: Number of logical rows=Number of display rows with display position fixed
		/// Is checked. 
		///   -Display position Number of page or second rows 
		/// Is checked. 
		///   -Data after the output is all displayed
		/// Is checked. 
		///   -Line feed. 
		/// Is checked. 
		///   -Line feed whose setting extend over the column end
		/// Is checked. 
		/// </remarks>
		/// <param name="iCursorRow">int 
		/// Row position of the spot</param>
		/// <param name="iCursorColumn">int 
		/// Column position of the spot</param>
		/// <param name="vData">ArrayList 
		/// Output data</param>
		/// <returns>Implementation result
		/// trueWhen scrollup is successful falseWhen scrollup cannot be performed
		/// </returns>
		protected virtual bool CheckScrollup(int iCursorRow, int iCursorColumn, ArrayList vData)
		{
			// With no logical rows beyond the viewport, there is nothing to scroll into.
			if (m_objCapWindowStruct.GetLogicalRows() == m_objCapWindowStruct.GetViewportRows())
			{
				return false;
			}
			
			int iSize = vData.Count;
			
			if (m_iLineSpacing == 0)
			{
				return false;
			}
			
			int iViewRow = m_objTextData.GetViewRow();
			
			// The view already shows the last logical page, for example 2 viewport rows plus view
			// row 2 with 4 logical rows, so it cannot move down.
			if (m_objCapWindowStruct.GetViewportRows() + iViewRow == m_objCapWindowStruct.GetLogicalRows())
			{
				return false;
			}
			
			// Scrolling is only considered when the next line, the cursor row plus the spacing,
			// would pass the last logical row.
			if (iCursorRow + m_iLineSpacing >= m_objCapWindowStruct.GetLogicalRows())
			{
				// A cursor that stands exactly at the column end also forces a scroll.
				if (iCursorColumn == m_objCapWindowStruct.GetLogicalColumns())
				{
					return true;
				}
				
				CharacterDataStruct o = null;
				int i_ViewEndPosition = m_objCapWindowStruct.GetStartColumn() + m_objCapWindowStruct.GetViewportColumns();
				for (int i = 0; i < iSize; i++)
				{
					o = (CharacterDataStruct) vData[i];
					
					if (o.GetCharData() == ControlCharDataStruct.LF && o.GetCharLength() == 1)
					{
						return true;
					}
					
					if (!CheckDisplayCharacter(iCursorColumn, i_ViewEndPosition, o))
					{
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// The scrollup data are initialized. 
		/// </summary>
		protected virtual void  InitializeScrollupData()
		{
			int iViewRow = m_objTextData.GetViewRow();
			// The scroll start is the bottom line of the viewport. Example: view row 2, 4 viewport
			// rows and spacing 1 give row 5.
			int iScrollRow = iViewRow + m_objCapWindowStruct.GetViewportRows() - m_iLineSpacing;
			int iViewColumn = m_objTextData.GetViewColumn();
			
			m_vScrollupData = new ArrayList(10);
			
			CharacterDataStruct[][] objTemp = null;
			
			m_objPositionInfo.SetPositionChange(false);
			
			//AbsolutePositioncharacter data with
			objTemp = m_objTextData.GetCharacterDataStruct(false);
			
			ArrayList vTempData = new ArrayList(10);
			bool bStart = false;
			CharacterDataStruct objSpace = new CharacterDataStruct();
			int i_CharWidth = 0;
			
			//The number of logical columns is acquired
			int i_LogicalColumn = m_objCapWindowStruct.GetLogicalColumns();
			CharacterDataStruct object_Tempdata_WhenI_ColumnIsNull = null;
			
			// Only the bottom line, rows iScrollRow up to the viewport end, is rebuilt.
			for (int x = iScrollRow, i_EndColumn = iViewRow + m_objCapWindowStruct.GetViewportRows(); x < i_EndColumn; x++)
			{
				//It's accessing character data to the number of logical columns from the column position 0
				for (int i = 0; i < i_LogicalColumn; i++)
				{
					object_Tempdata_WhenI_ColumnIsNull = objTemp[x][i];
					if (object_Tempdata_WhenI_ColumnIsNull != null)
					{
						//Are not after the output position? Value
						if (!bStart)
						{
							vTempData.Add(objTemp[x][i]);
							
							//Width of character
							i_CharWidth = GetDisplayCharacterWidth(objTemp[x][i]);
							if (i_CharWidth != 0 && i >= iViewColumn)
							{
								bStart = true;
								
								//Character position after the hour is granted to the columnposition of the output destination
								m_iScrollCursorColumn = i + i_CharWidth;
							}
						}
						else
						{
							//The character cannot be displayed because it cannot be written if it has physical row 0 to overwrite them by the space
							vTempData.Add(objSpace);
							
							m_vScrollupData.Add(objTemp[x][i]);
							
							m_objPositionInfo.SetPosition(x, i);
						}
					}
				}
			}
			
			// This event redraws the row from column 0 with the kept characters and spaces.
			m_objScrollEvent = new TeletypeNotifyEvent(this, iScrollRow, 0, vTempData);
			
			m_iScrollCursorRow = iScrollRow;
		}
		
		/// <summary>
		/// The width of the display character is acquired. 
		/// </summary>
		/// <param name="objCharacter">CharacterDataStruct 
		/// Character display character data</param>
		/// <returns>The width of the display character is acquired. 
		/// </returns>
		protected virtual int GetDisplayCharacterWidth(CharacterDataStruct objCharacter)
		{
			// Only the last byte of a character has a width; the earlier bytes count 0.
			if (objCharacter.GetCharLength() != objCharacter.GetMultiBytePosition())
			{
				return 0;
			}
			return objCharacter.GetCharLength();
		}
		
		/// <summary>
		/// Whether the character can be displayed within the display range is checked. 
		/// </summary>
		/// <param name="iStartColumn">int 
		/// Start row</param>
		/// <param name="iViewEndPosition">int 
		/// Display end position</param>
		/// <param name="objCharacterData">CharacterDataStruct 
		/// Character display character data</param>
		/// <returns>Implementation result
		/// trueWhen the character can be displayed falseWhen the character cannot be displayed
		/// </returns>
		protected virtual bool CheckDisplayCharacter(int iStartColumn, int iViewEndPosition, CharacterDataStruct objCharacterData)
		{
			// In text mode every character is taken to fit, so only a line feed or a full row
			// triggers a scroll.
			return true;
		}
		
		/// <summary>
		/// The notification event teletype is transmitted. 
		/// </summary>
		/// <param name="objEventObject">TeletypeNotifyEvent 
		/// Event notification class to be notified</param>
		/// <param name="objSource">Object 
		/// Control source of notification</param>
		protected virtual void  FireTeletypeNotifyEvent(TeletypeNotifyEvent objEventObject, System.Object objSource)
		{
			if (objEventObject != null)
			{
				// The delegate is copied before the call. With no subscriber it is null, and the
				// call is skipped.
				TeletypeNotifyHandler eventMulticaster = mTeletypeNotifyEventMulticaster;
				
				if (eventMulticaster != null)
				{
					eventMulticaster(objEventObject);
				}
			}
		}
	}
}
