/*
 * Builds the display commands for one frame of a scrolling text marquee. A caller supplies the
 * window geometry (SetCapWindowStruct) and the text (SetTextDisplayData), then picks a type and
 * format. Each CreateNextOutputData call chooses a scroll direction from the type and
 * m_bMarqueeDirection, renders the visible slice of rows or columns into m_abyOutputCommand, and
 * steps m_iMarqueeCount. GetOutputCommand then wraps that slice between window create and delete
 * commands. The count and the direction flag together hold the scroll position; DirectionChange,
 * FormatChange and CreateRefreshCommand rewrite them, and the protected helpers take no lock of
 * their own because they are reached from methods that do.
 */
using System.IO;
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	 public class TextMarquee : BaseDisplayMarquee
	{
		/// <summary>
		/// True makes the count step upward; false makes it step downward and swaps which
		/// Create*Marquee runs for each type.
		/// </summary>
		protected volatile bool m_bMarqueeDirection = true;
		protected volatile int m_iAttribute = - 1;
		protected volatile int m_iMarqueeFormat;
		protected volatile int m_iMarqueeType;
		/// <summary>
		/// Last nonzero type applied, so that SetMarqueeType can detect a direct switch between
		/// opposite types.
		/// </summary>
		protected volatile int m_iLastMarqueeType;
		protected volatile int m_iMarqueeCount;
		/// <summary>
		/// Logical rows for types 1 and 2, logical columns for types 3 and 4; only SetMarqueeType
		/// sets it.
		/// </summary>
		protected volatile int m_iMaxCount;
		protected TextDisplayData m_objTextDisplayData;

		protected CapWindowStruct m_objCapWindowStruct;
		/// <summary>
		/// Slice command from the last successful Create*Marquee; GetOutputCommand reads its
		/// Length, so a frame must be built first.
		/// </summary>
		protected byte[] m_abyOutputCommand;

		public virtual void  CreateNextOutputData()
		{
			lock (this)
			{
				// Types 0 and 5 produce no frame and leave the count unchanged.
				if (m_iMarqueeType == 0 || m_iMarqueeType == 5)
				{
					return ;
				}
				
				// Wraps before building, e.g. with a max of 8 a count of 8 becomes 0, so the frame
				// after the last one is the first again.
				if (m_iMarqueeCount >= m_iMaxCount)
				{
					m_iMarqueeCount = 0;
				}
				
				// While the flag is true, types 1 and 3 run Up and Left and types 2 and 4 run Down
				// and Right; a false flag swaps each pair.
				switch (m_iMarqueeType)
				{
					
					case 1: 
						if (m_bMarqueeDirection)
						{
							CreateUpMarquee();
						}
						else
						{
							CreateDownMarquee();
						}
						break;
					
					case 2: 
						if (m_bMarqueeDirection)
						{
							CreateDownMarquee();
						}
						else
						{
							CreateUpMarquee();
						}
						break;
					
					case 3: 
						if (m_bMarqueeDirection)
						{
							CreateLeftMarquee();
						}
						else
						{
							CreateRightMarquee();
						}
						break;
					
					case 4: 
						if (m_bMarqueeDirection)
						{
							CreateRightMarquee();
						}
						else
						{
							CreateLeftMarquee();
						}
						break;
					}
				
				// The count advances after the frame is built, so each frame uses the count as it
				// was on entry.
				UpdateMarqueeCount();
			}
		}
		
		public virtual void  SetMarqueeType(int iMarqueeType)
		{
			lock (this)
			{
				// Re-setting the same type is a no-op and does not disturb the position.
				if (iMarqueeType == m_iMarqueeType)
				{
					return ;
				}
				
				bool bFlag = false;
				int iViewSize = 0;
				
				switch (iMarqueeType)
				{
					
					// Type 0 keeps the count and direction, and it does not update
					// m_iLastMarqueeType.
					case 0: 
						break;
					
					case 5: 
						m_iMarqueeCount = 0;
						m_bMarqueeDirection = true;
						break;
					
					case 1: 
						m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();
						// A switch straight from the opposite type (1↔2, 3↔4) reverses the scroll
						// from its current position instead of restarting.
						if (m_iLastMarqueeType == 2)
						{
							iViewSize = m_objCapWindowStruct.GetViewportRows();
							bFlag = true;
						}
						break;
					
					case 2: 
						m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();
						if (m_iLastMarqueeType == 1)
						{
							iViewSize = m_objCapWindowStruct.GetViewportRows();
							bFlag = true;
						}
						break;
					
					case 3: 
						m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();
						if (m_iLastMarqueeType == 4)
						{
							iViewSize = m_objCapWindowStruct.GetViewportColumns();
							bFlag = true;
						}
						break;
					
					case 4: 
						m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();
						if (m_iLastMarqueeType == 3)
						{
							iViewSize = m_objCapWindowStruct.GetViewportColumns();
							bFlag = true;
						}
						break;
					
					default: 
						throw new IllegalParameterException(1004, "iMarqueeType");
					
				}
				
				// The type is stored before DirectionChange and CreateNextOutputData so that the
				// rebuilt frame uses the new type.
				m_iMarqueeType = iMarqueeType;
				if (iMarqueeType != 0)
				{
					if (bFlag)
					{
						DirectionChange(iViewSize);
						CreateNextOutputData();
					}
					m_iLastMarqueeType = iMarqueeType;
				}
			}
		}
		
		public virtual void  SetMarqueeFormat(int iFormat)
		{
			lock (this)
			{
				if (iFormat == m_iMarqueeFormat)
				{
					return ;
				}
				
				// FormatChange runs before the new format is stored, so it measures the viewport
				// for the current type.
				switch (iFormat)
				{
					
					case 0: 
					case 1: 
						FormatChange();
						m_iMarqueeFormat = iFormat;
						break;
					
					default: 
						throw new IllegalParameterException(1004, "iFormat");
					
				}
			}
		}
		
		public virtual bool IsEndFlag()
		{
			lock (this)
			{
				// Reaching the max signals the end of a pass; the next CreateNextOutputData wraps
				// the count to 0.
				return (m_iMarqueeCount >= m_iMaxCount);
			}
		}
		
		public virtual TextDisplayData GetTextDisplayData()
		{
			lock (this)
			{
				return m_objTextDisplayData;
			}
		}
		
		public virtual void  SetTextDisplayData(TextDisplayData objTextDisplayData)
		{
			lock (this)
			{
				m_objTextDisplayData = objTextDisplayData;
			}
		}
		
		public virtual byte[] GetOutputCommand()
		{
			lock (this)
			{
				// A frame is the create-window command, the slice, then the delete-window command;
				// on IOException the caller gets a zero-length array.
				MemoryStream objMemoryStream = new MemoryStream();
				DisplayWindowCommand objDisplayWindowCommand = new DisplayWindowCommand();
				byte[] abyData = new byte[0];
				byte[] abyCreateCommand = new byte[0];
				
				try
				{
					abyCreateCommand = objDisplayWindowCommand.GetCreateTextWindowCommand(
						m_objCapWindowStruct
						);
					objMemoryStream.Write(abyCreateCommand, 0, abyCreateCommand.Length);
					
					abyCreateCommand = m_abyOutputCommand;
					objMemoryStream.Write(abyCreateCommand, 0, abyCreateCommand.Length);
					
					abyCreateCommand = objDisplayWindowCommand.GetDeleteTextWindowCommand(
						m_objCapWindowStruct
						);
					objMemoryStream.Write(abyCreateCommand, 0, abyCreateCommand.Length);
					
					abyData = objMemoryStream.ToArray();
					objMemoryStream.Close();
				}
				catch (IOException objException)
				{
				}
				
				objMemoryStream = null;
				return abyData;
			}
		}
		
		public virtual void  SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
		{
			lock (this)
			{
				m_objCapWindowStruct = objCapWindowStruct;
			}
		}
		
		public virtual void  SetAttribute(int iAttribute)
		{
			lock (this)
			{
				m_iAttribute = iAttribute;
			}
		}
		
		public virtual int GetAttribute()
		{
			return m_iAttribute;
		}
		
		protected virtual void  UpdateMarqueeCount()
		{
			// Counting down past 0 flips the flag back to forward but leaves the count at -1.
			if (m_bMarqueeDirection)
			{
				m_iMarqueeCount ++;
			}
			else
			{
				m_iMarqueeCount --;
				if (m_iMarqueeCount < 0)
				{
					m_bMarqueeDirection = true;
				}
			}
		}
		
		protected virtual void  DirectionChange(int iViewSize)
		{
			// Resumes forward with a net +2 (one increment here, one in UpdateMarqueeCount), e.g.
			// 3 becomes 5.
			if (! m_bMarqueeDirection)
			{
				m_bMarqueeDirection = true;
				m_iMarqueeCount ++;
				UpdateMarqueeCount();
			}
			else if (m_iMarqueeCount == 0)
			{
				return ;
			}
			else if (m_iMarqueeCount < iViewSize)
			{
				// While still inside the first viewport-width, format 0 turns backward with a net
				// −2 (e.g. 3 becomes 1), and format 1 restarts from 0.
				if (m_iMarqueeFormat == 0)
				{
					m_bMarqueeDirection = false;
					m_iMarqueeCount --;
					UpdateMarqueeCount();
				}
				else
				{
					m_bMarqueeDirection = true;
					m_iMarqueeCount = 0;
				}
			}
			else
			{
				// Mirrors the position from the far end, e.g. max 20, viewport 4, count 10: 20 −
				// (10 − 4) − 1 = 13.
				m_iMarqueeCount = m_iMaxCount - (m_iMarqueeCount - iViewSize) - 1;
			}
		}
		
		protected virtual void  FormatChange()
		{
			int iViewSize = 0;
			switch (m_iMarqueeType)
			{
				
				case 1: 
					iViewSize = m_objCapWindowStruct.GetViewportRows();
					break;
				
				case 2: 
					iViewSize = m_objCapWindowStruct.GetViewportRows();
					break;
				
				case 3: 
					iViewSize = m_objCapWindowStruct.GetViewportColumns();
					break;
				
				case 4: 
					iViewSize = m_objCapWindowStruct.GetViewportColumns();
					break;
				}
			
			// A count still within the first viewport-width restarts at 0; for types 0 and 5 the
			// size stays 0, so only a negative count resets.
			if (m_iMarqueeCount < iViewSize)
			{
				m_iMarqueeCount = 0;
			}
		}
		
		protected virtual void  CreateLeftMarquee()
		{
			// The text enters from the right edge: with viewport 4 and count 1 the source is −2,
			// which format 1 clamps to 0.
			int iSrcClumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
			int iPastColumn = m_objTextDisplayData.GetViewColumn();
			if ((m_iMarqueeFormat == 1) && (iSrcClumn < 0))
			{
				iSrcClumn = 0;
			}
			m_objTextDisplayData.SetViewColumn(iSrcClumn);
			
			int iBeginClumn = 0;
			int iEndClumn = m_iMarqueeCount;
			
			// With viewport 4, count 1 renders columns 0 to 1 and count 6 renders columns 3 to 6.
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportColumns() - 1)
			{
				iBeginClumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
			}
			
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
					0, 
					iBeginClumn, 
					m_objCapWindowStruct.GetLogicalRows() - 1, 
					iEndClumn, 
					IsRefreshCommand());
			}
			catch (IllegalParameterException objException)
			{
			}
			
			// Restores the shared view column; a failed GetOutputCommand leaves the previous slice
			// in m_abyOutputCommand.
			m_objTextDisplayData.SetViewColumn(iPastColumn);
		}
		
		protected virtual void  CreateRightMarquee()
		{
			// Mirror of the left case: 20 logical columns and count 2 give source 17, which format
			// 1 pins to 20 − 4 = 16 while the count is below viewport − 1.
			int iSrcClumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
			int iPastClumn = m_objTextDisplayData.GetViewColumn();
			if ((m_iMarqueeFormat == 1) && (m_iMarqueeCount < (m_objCapWindowStruct.GetViewportColumns() - 1)))
			{
				iSrcClumn = 
					(m_objCapWindowStruct.GetLogicalColumns() - m_objCapWindowStruct.GetViewportColumns());
			}
			m_objTextDisplayData.SetViewColumn(iSrcClumn);
			
			int iBeginClumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
			int iEndClumn = m_objCapWindowStruct.GetLogicalColumns() - 1;
			
			// With 20 columns and viewport 4, count 2 spans columns 17 to 19 and count 6 spans
			// columns 13 to 16.
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportColumns() - 1)
			{
				iEndClumn = iBeginClumn + (m_objCapWindowStruct.GetViewportColumns() - 1);
			}
			
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
					0, 
					iBeginClumn, 
					m_objCapWindowStruct.GetLogicalRows() - 1, 
					iEndClumn, 
					IsRefreshCommand());
			}
			catch (IllegalParameterException objException)
			{
			}
			
			m_objTextDisplayData.SetViewColumn(iPastClumn);
		}
		
		protected virtual void  CreateUpMarquee()
		{
			// Same arithmetic as CreateLeftMarquee, applied to rows, over the full logical column
			// range.
			int iSrcRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
			int iPastRow = m_objTextDisplayData.GetViewRow();
			if ((m_iMarqueeFormat == 1) && (iSrcRow < 0))
			{
				iSrcRow = 0;
			}
			m_objTextDisplayData.SetViewRow(iSrcRow);
			
			int iBeginRow = 0;
			int iEndRow = m_iMarqueeCount;
			
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
			{
				iBeginRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
			}
			
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
					iBeginRow, 
					0, 
					iEndRow, 
					m_objCapWindowStruct.GetLogicalColumns() - 1, 
					IsRefreshCommand());
			}
			catch (IllegalParameterException objException)
			{
			}
			
			m_objTextDisplayData.SetViewRow(iPastRow);
		}
		
		protected virtual void  CreateDownMarquee()
		{
			// Same arithmetic as CreateRightMarquee, applied to rows, with the view row saved and
			// restored.
			int iSrcRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
			int iPastRow = m_objTextDisplayData.GetViewRow();
			if ((m_iMarqueeFormat == 1) && (m_iMarqueeCount < (m_objCapWindowStruct.GetViewportRows() - 1)))
			{
				iSrcRow = 
					(m_objCapWindowStruct.GetLogicalRows() - m_objCapWindowStruct.GetViewportRows());
			}
			m_objTextDisplayData.SetViewRow(iSrcRow);
			
			int iBeginRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
			int iEndRow = m_objCapWindowStruct.GetLogicalRows() - 1;
			
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
			{
				iEndRow = iBeginRow + (m_objCapWindowStruct.GetViewportRows() - 1);
			}
			
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
					iBeginRow, 
					0, 
					iEndRow, 
					m_objCapWindowStruct.GetLogicalColumns() - 1, 
					IsRefreshCommand());
			}
			catch (IllegalParameterException objException)
			{
			}
			
			m_objTextDisplayData.SetViewRow(iPastRow);
		}
		
		protected virtual bool IsRefreshCommand()
		{
			bool bRefreshCommand = false;
			
			// Only a frame built at count 0 while moving forward requests a refresh.
			if ((m_iMarqueeCount == 0) && m_bMarqueeDirection)
			{
				bRefreshCommand = true;
			}
			
			return bRefreshCommand;
		}
		
		public virtual void  CreateRefreshCommand()
		{
			// Steps back two and wraps, e.g. max 10 and forward count 1 gives −1, then a backward
			// count of 9; count 5 gives 3, the frame is built from 3, and the count ends at 4.
			if (m_bMarqueeDirection)
			{
				m_iMarqueeCount -= 2;
				if (m_iMarqueeCount < 0)
				{
					m_bMarqueeDirection = false;
					m_iMarqueeCount = m_iMaxCount + m_iMarqueeCount;
				}
			}
			else
			{
				m_iMarqueeCount += 2;
				if (m_iMarqueeCount >= m_iMaxCount)
				{
					m_bMarqueeDirection = true;
					m_iMarqueeCount -= m_iMaxCount;
				}
			}
			
			// Clears the remembered area before rebuilding, so the rebuilt frame starts without
			// the prior area state.
			m_objTextDisplayData.ResetOldArea();
			CreateNextOutputData();
		}
	}
}
