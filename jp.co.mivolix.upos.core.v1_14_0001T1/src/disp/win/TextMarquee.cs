/*
 * Builds the successive frames of a scrolling text marquee: each step cuts a band of rows or
 * columns out of a TextDisplayData, sets its view position to match, and stores the resulting
 * display bytes. Callers set the window structure and text first and choose a direction with
 * SetMarqueeType. They then loop over CreateNextOutputData and GetOutputCommand until IsEndFlag
 * reports the pass complete. Every frame builder reads the same shared state: the step counter
 * m_iMarqueeCount, the direction flag, and m_iMaxCount, which is the logical row or column count.
 * Reversing direction goes through DirectionChange, which rewrites the counter so the band stays
 * where it was; most public methods lock on the instance.
 */
using System;
using System.IO;
using System.Windows.Forms;


using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.disp;
using ErrorCode = jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.ErrorCodeConst;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	/// <summary>
	/// Data used to create text marquee commands
	/// </summary>
	public class TextMarquee : BaseDisplayMarquee
	{
		
		#region Í-Ì`Oϐé
		
		/// <summary>
		/// Marquee format
		/// </summary>
		protected volatile int m_iMarqueeFormat = ShareConsts.DISP_MF_INPUT_DATA;
		
		/// <summary>
		/// Marquee type
		/// </summary>
		protected volatile int m_iMarqueeType = 0;
		
		/// <summary>
		/// Last marquee type
		/// </summary>
		protected volatile int m_iLastMarqueeType = 0; 

		/// <summary>
		/// Marquee count
		/// </summary>
		protected volatile int m_iMarqueeCount = 0; 
		
		/// <summary>
		/// Marquee direction
		/// </summary>
		/// <remarks>true = forward, false = reverse</remarks>
		protected volatile bool m_bMarqueeDirection = true; 
		
		/// <summary>
		/// Maximum number of counts
		/// </summary>
		protected volatile int m_iMaxCount = 0;
		
		/// <summary>
		/// Attribute
		/// </summary>
		protected volatile int m_iAttribute = -1;
		
		/// <summary>
		/// Text display data used when creating marquee commands
		/// </summary>
		protected TextDisplayData m_objTextDisplayData = null;
		
		/// <summary>
		/// Window structure
		/// </summary>
		protected CapWindowStruct m_objCapWindowStruct = null;
		
		/// <summary>
		/// Marquee command
		/// </summary>
		protected byte[] m_abyOutputCommand = null;

		/// <summary>
		/// Character set state
		/// </summary>
		protected bool m_bUTF8State = false;

		#endregion
		
		#region MRXV
		
		/// <summary>
		/// Create marquee command
		/// </summary>
		public virtual void CreateNextOutputData()
		{
			lock (this)
			{
				
				// o[XOȊŃ[Vł
				if (m_iMarqueeType == Constants.DISP_MT_NONE ||
					m_iMarqueeType == Constants.DISP_MT_INIT)
				{
					// NONE and INIT build nothing, so the previous bytes in m_abyOutputCommand and
					// the counter are left as they are.
					return;
				}
				
				// w̏Ƀ[V̐Iɖ߂
				if (m_iMarqueeCount >= m_iMaxCount)
				{
					// Once the counter has reached m_iMaxCount the pass restarts at step 0. For
					// example, with 20 logical rows the counter is 20 after frame 19, IsEndFlag
					// reports true, and the next call draws step 0 again.
					m_iMarqueeCount = 0;
				}

				// [VR}h쐬
				switch (m_iMarqueeType)
				{
					// A forward direction uses the builder named for the marquee type, and a
					// reverse direction uses the opposite builder with the same counter, so the
					// band retreats along the path it came. UpdateMarqueeCount moves the counter
					// one step only after the frame is built.
					case Constants.DISP_MT_UP:
						if (m_bMarqueeDirection)
						{
							// m_bUTF8State selects the _UTF8 builders, which differ only in asking
							// TextDisplayData for GetOutputCommand_UTF8.
							if(!m_bUTF8State)
							{
								CreateUpMarquee();
							}
							else
							{
								CreateUpMarquee_UTF8();
							}
						}
						else
						{
							if(!m_bUTF8State)
							{
								CreateDownMarquee();
							}
							else
							{
								CreateDownMarquee_UTF8();
							}
						}
						break;
					case Constants.DISP_MT_DOWN:
						if (m_bMarqueeDirection)
						{
							if(!m_bUTF8State)
							{
								CreateDownMarquee();
							}
							else
							{
								CreateDownMarquee_UTF8();
							}
						}
						else
						{
							if(!m_bUTF8State)
							{
								CreateUpMarquee();
							}
							else
							{
								CreateUpMarquee_UTF8();
							}
						}
						break;
					case Constants.DISP_MT_LEFT:
						if (m_bMarqueeDirection)
						{
							if(!m_bUTF8State)
							{
								CreateLeftMarquee();
							}
							else
							{
								CreateLeftMarquee_UTF8();
							}
						}
						else
						{
							if(!m_bUTF8State)
							{
								CreateRightMarquee();
							}
							else
							{
								CreateRightMarquee_UTF8();
							}
						}
						break;
					case Constants.DISP_MT_RIGHT:
						if (m_bMarqueeDirection)
						{
							if(!m_bUTF8State)
							{
								CreateRightMarquee();
							}
							else
							{
								CreateRightMarquee_UTF8();
							}
						}
						else
						{
							if(!m_bUTF8State)
							{
								CreateLeftMarquee();
							}
							else
							{
								CreateLeftMarquee_UTF8();
							}
						}
						break;
				}

				// [V񐔂̍X
				UpdateMarqueeCount();
			}
		}
		
		/// <summary>
		/// Marquee type setting
		/// </summary>
		/// <param name="iMarqueeType">Marquee type</param>
		public virtual void SetMarqueeType(int iMarqueeType)
		{
			lock (this)
			{
				// ,oȂ
				if (iMarqueeType == m_iMarqueeType)
				{
					// Repeating the current type is a no-op, so it neither resets the counter nor
					// triggers a direction conversion.
					return;
				}

				// ϊtO
				bool bChange = false;
				// ϊ
				int iCurrent = 0;

				// [Ǎ̏ꍇA[V
				switch (iMarqueeType)
				{
					// INIT restarts the pass going forward but keeps m_iMaxCount. Falling into the
					// NONE case records INIT as the last type, so the next direction chosen is
					// never treated as a reversal.
					case Constants.DISP_MT_INIT:
						m_iMarqueeCount = 0;
						m_bMarqueeDirection = true;
						goto case Constants.DISP_MT_NONE;
					case Constants.DISP_MT_UP:
						// m_iMaxCount becomes the logical row count, so the window structure must
						// be set before any direction type or this dereference fails. Only a
						// switch straight from the opposite direction requests a conversion,
						// passing the viewport row count to DirectionChange.
						m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();
						if (m_iLastMarqueeType == Constants.DISP_MT_DOWN)
						{
							iCurrent = m_objCapWindowStruct.GetViewportRows();
							bChange = true;
						}
						goto case Constants.DISP_MT_NONE;
					case Constants.DISP_MT_DOWN:
						m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();
						if (m_iLastMarqueeType == Constants.DISP_MT_UP)
						{
							iCurrent = m_objCapWindowStruct.GetViewportRows();
							bChange = true;
						}
						goto case Constants.DISP_MT_NONE;
					case Constants.DISP_MT_LEFT:
						// The horizontal types mirror the vertical ones, using logical columns as
						// the pass length and viewport columns for the conversion.
						m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();
						if (m_iLastMarqueeType == Constants.DISP_MT_RIGHT)
						{
							iCurrent = m_objCapWindowStruct.GetViewportColumns();
							bChange = true;
						}
						goto case Constants.DISP_MT_NONE;
					case Constants.DISP_MT_RIGHT:
						m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();
						if (m_iLastMarqueeType == Constants.DISP_MT_LEFT)
						{
							iCurrent = m_objCapWindowStruct.GetViewportColumns();
							bChange = true;
						}
						goto case Constants.DISP_MT_NONE;
					// NONE stores the type but does not overwrite m_iLastMarqueeType, so UP, then
					// NONE, then DOWN still counts as a reversal. On a reversal the counter is
					// converted and a frame is built at once; the lock on this is re-entrant, so
					// the counter has already advanced one step when this method returns.
					case Constants.DISP_MT_NONE:
						m_iMarqueeType = iMarqueeType;

						// Î̔푤w̏ꍇA(Me)
						// VCh(Me)Bp̔\܂B
						if (iMarqueeType != Constants.DISP_MT_NONE)
						{
							// ϊ̏ꍇA
							if (bChange)
							{
								// ϊ
								DirectionChange(iCurrent);

								// VRl
								CreateNextOutputData();
							}
							// sȂ
							m_iLastMarqueeType = iMarqueeType;
						}
						break;
					// Any other value throws before any field has been changed.
					default:
						// THROW
						throw new IllegalParameterException(ErrorCode.E_PARAM, "iMarqueeType");
				}
			}
		}
		
		/// <summary>
		/// Marquee format setting
		/// </summary>
		/// <param name="iFormat">Marquee format</param>
		public virtual void SetMarqueeFormat(int iFormat)
		{
			lock (this)
			{
				// ,oȂ
				if (iFormat == m_iMarqueeFormat)
				{
					// An equal format returns before FormatChange, so the counter is only adjusted
					// on a real change. FormatChange runs before the new format is stored, but it
					// reads only the type and the counter.
					return;
				}

				// PARAMw玸s
				if (iFormat != ShareConsts.DISP_MF_INPUT_DATA &&
					iFormat != ShareConsts.DISP_MF_WINDOW)
				{
					// THROW
					throw new IllegalParameterException(ErrorCode.E_PARAM, "iFormat");
				}

				// ϊ
				FormatChange();
				// Nbv̍Xs
				m_iMarqueeFormat = iFormat;
			}
		}
		
		/// <summary>
		/// End flag
		/// </summary>
		/// <returns>false=,true=I</returns>
		public virtual bool IsEndFlag()
		{
			// Returns true once the counter reaches the pass length, that is right after the last
			// frame. It is also true while m_iMaxCount is still 0, before any direction type has
			// been set.
			lock (this)
			{
				// [VJE^ [Vl̒ƂȂꍇ̓I
				return (m_iMarqueeCount >= m_iMaxCount);
			}
		}
		
		/// <summary>
		/// Text display data getter
		/// </summary>
		/// <returns>Text display data</returns>
		public virtual TextDisplayData GetTextDisplayData()
		{
			lock (this)
			{
				// The instance itself is returned; the frame builders shift its view row or column
				// only while building and put it back afterwards.
				return m_objTextDisplayData;
			}
		}
		
		/// <summary>
		/// Text display data setter
		/// </summary>
		/// <param name="objTextDisplayData">Text display data</param>
		public virtual void SetTextDisplayData(TextDisplayData objTextDisplayData)
		{
			lock (this)
			{
				m_objTextDisplayData = objTextDisplayData;
			}
		}

		/// <summary>
		/// Marquee command Getter
		/// </summary>
		/// <returns>Marquee command</returns>
		public virtual byte[] GetOutputCommand()
		{
			lock (this)
			{
				// f[^o͗p
				System.IO.MemoryStream	objMemoryStream = new System.IO.MemoryStream();

				// [hEBhEf[^o͗p NhERg
				DisplayWindowCommand	objDispWindow = new DisplayWindowCommand();
				// coC^z
				byte[] abPosCommand = new System.Byte[0];

				// dgR}h
				byte[] abPosCommand1 = new System.Byte[0];

				try
				{
					// [hEBhEɕ\ꍇ
					if (m_objCapWindowStruct.GetStandardMode() == Constants.DISP_SM_NONSTANDARD)
					{
						// e[[hEBhEZbg
						abPosCommand1 = objDispWindow.GetCreateTextWindowCommand(m_objCapWindowStruct);
						// In nonstandard mode the frame is wrapped between a create-window command
						// and a delete-window command for the same window structure. Both branches
						// need m_abyOutputCommand built by an earlier CreateNextOutputData,
						// because Write rejects a null buffer.
						objMemoryStream.Write(abPosCommand1, 0, abPosCommand1.Length);
						// f[^o̓R}htIVAIȕ\w
						abPosCommand1 = m_abyOutputCommand;
						objMemoryStream.Write(abPosCommand1, 0, abPosCommand1.Length);
						// e[[hEBhELA
						abPosCommand1 = objDispWindow.GetDeleteTextWindowCommand(m_objCapWindowStruct);
						objMemoryStream.Write(abPosCommand1, 0, abPosCommand1.Length);
					}
					else
					{
						// TCY̕\Rlo
						abPosCommand1 = m_abyOutputCommand;
						// In standard mode the frame bytes are returned alone.
						objMemoryStream.Write(abPosCommand1, 0,abPosCommand1.Length);
					}

					// ReR}h̉
					abPosCommand = objMemoryStream.ToArray();
					objMemoryStream.Close();
				}
				catch (IOException)
				{
				}
				// NABCgEfNg
				objMemoryStream = null;
				
				// If writing fails with IOException the method returns the empty array it started
				// with; otherwise each call returns a newly built array.
				return abPosCommand;
			}
		}
		
		/// <summary>
		/// Window structure Setter
		/// </summary>
		/// <param name="objCapWindowStruct">Window structure</param>
		public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
		{
			lock (this)
			{
				// Every builder, FormatChange, the direction cases of SetMarqueeType and
				// GetOutputCommand read this structure.
				m_objCapWindowStruct = objCapWindowStruct;
			}
		}

		/// <summary>
		/// Attribute Setter
		/// </summary>
		/// <param name="iAttribute">Attribute</param>
		public virtual void SetAttribute(int iAttribute)
		{
			lock (this)
			{
				m_iAttribute = iAttribute;
			}
		}
		
		/// <summary>
		/// Attribute Getter
		/// </summary>
		/// <returns>Attribute</returns>
		public virtual int GetAttribute()
		{
			return m_iAttribute;
		}
		
		#endregion

		#region UI\bh

		/// <summary>
		/// ݂̃[V񐔂̍XB
		/// </summary>
		protected virtual void UpdateMarqueeCount()
		{
			// A forward step adds one and a reverse step removes one. When a reverse step drops
			// below 0, the direction flips back to forward while the counter stays at -1.
			if (m_bMarqueeDirection)
			{
				m_iMarqueeCount++;
			}
			else
			{
				m_iMarqueeCount--;
				// [V̐IւB
				if (m_iMarqueeCount < 0)
				{
					m_bMarqueeDirection = true;
				}
			}
		}
		
		/// <summary>
		/// [V̕ϊB
		/// </summary>
		/// <param name="iViewSize">\szTvfB</param>
		protected virtual void DirectionChange(int iViewSize)
		{
			// Leaving reverse, the counter gains two steps: one here and one in
			// UpdateMarqueeCount. Reverse last drew at c+1 and left the counter at c, so for
			// example 0 becomes 2, and the next frame, built at 2, is one step beyond the last one
			// shown.
			if (!m_bMarqueeDirection)
			{
				// t
				m_bMarqueeDirection = true;
				//  1XÅA[VԂΕ\debt@͕ωȂBΉړ
				m_iMarqueeCount++;
				UpdateMarqueeCount();

			}
			else
			{
				// oȂ
				if (m_iMarqueeCount == 0)
				{
					// At step 0 nothing has been shown in this pass yet, so the counter is left
					// alone.
					return;
				}
				
				// TCY蒼(Oሇʒu菬)
				if (m_iMarqueeCount < iViewSize)
				{
					// Here the band has not yet filled the viewport. In input-data format it
					// shrinks back: the counter loses two steps and runs in reverse. For example,
					// 3 with a 4-row viewport becomes 1, so after rows 0..2 the next frame shows
					// rows 0..1. From 1 the counter falls to -1, which flips the direction forward
					// again.
					if (m_iMarqueeFormat == ShareConsts.DISP_MF_INPUT_DATA)
					{
						// 
						m_bMarqueeDirection = false;
						
						// 1XÍAgXeԂAideN(N1)
						m_iMarqueeCount--;
						UpdateMarqueeCount();

					}
					else
					{
						// E̔
						m_bMarqueeDirection = true;
						// In window format the pass simply restarts from step 0 in the new
						// direction.
						m_iMarqueeCount = 0;
					}
				}
				// TCY蒷(Oሇʒu)
				else
				{
					// 턷
					m_iMarqueeCount = m_iMaxCount - ((m_iMarqueeCount - iViewSize) + 1);
				}
			}
		}
	
		/// <summary>
		/// Nbv[hύX
		/// </summary>
		/// <remarks>[h菜B</remarks>
		protected virtual void FormatChange()
		{
			// [Ƀt@Cf[^NAbv̏ꍇׂ̈A[V񐔂f[^̐߂B
			int iViewSize = 0;

			// [VƂɌݕ\̍LԂ
			switch (m_iMarqueeType)
			{
				// This is the viewport size along the scroll axis. For NONE or INIT it stays 0, so
				// only a negative counter would be reset.
				case Constants.DISP_MT_UP:
					iViewSize = m_objCapWindowStruct.GetViewportRows();
					break;
				case Constants.DISP_MT_DOWN:
					iViewSize = m_objCapWindowStruct.GetViewportRows();
					break;
				case Constants.DISP_MT_LEFT:
					iViewSize = m_objCapWindowStruct.GetViewportColumns();
					break;
				case Constants.DISP_MT_RIGHT:
					iViewSize = m_objCapWindowStruct.GetViewportColumns();
					break;
			}


			// Ώو݂̕\͈͓ɂꍇ̂݁A񕜂ƂȃRobN
			if (m_iMarqueeCount < iViewSize)
			{
				// A counter still inside the first viewport restarts the pass at 0, while one that
				// has scrolled past it keeps its place. With a 4-wide viewport, 2 becomes 0 and 6
				// stays 6.
				m_iMarqueeCount = 0;
			}
		
		}
		
		/// <summary>
		/// [gp̃l쐬B
		/// </summary>
		protected virtual void CreateLeftMarquee()
		{
			// \ʒuvZB
			int iViewColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewColumn();

			// NABvȂ炷邪ACiIɈ֘A
			// WidthTestȂ0Ֆڂ̃CfbNȊOɐݒ肷邱Ƃ͂ʂł邪_ȂƂɂB
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW) && (iViewColumn < 0))
			{
				// Before the band fills the viewport the view column would be negative. Window
				// format pins it to 0, while input-data format passes the negative value on.
				iViewColumn = 0;
			}

			m_objTextDisplayData.SetViewColumn(iViewColumn);

			// ۂ̐B
			int iStartColumn = 0;
			// The band runs from column 0 to the counter until it is one viewport wide, then
			// slides, and it always covers all logical rows. With 4 viewport columns, counter 2
			// gives columns 0..2 with view column -1 (0 in window format). Counter 6 gives columns
			// 3..6 with view column 3.
			int	iEndColumn   = m_iMarqueeCount;
			// [V񐔂\̍LԂ菬ꍇA0XJn
			// 1ȏꍇAŌ̉ʒuێB
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportColumns() - 1)
			{
				iStartColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
			}

			// R}hxB
			try
			{
				// [hlNAbvKvȏꍇ͐[hϊxB
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(0,
					iStartColumn, m_objCapWindowStruct.GetLogicalRows() - 1, iEndColumn,
					IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}

			// The saved view column is restored even when GetOutputCommand threw
			// IllegalParameterException; in that case the previous frame bytes remain in
			// m_abyOutputCommand.
			m_objTextDisplayData.SetViewColumn(iTemp);
		}

		/// <summary>
		///  [gp̃l쐬(UTF8Ή)
		/// </summary>
		protected virtual void CreateLeftMarquee_UTF8()
		{
			// \ʒuvZB
			int iViewColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewColumn();

			// NABvȂ炷邪ACiIɈ֘A
			// WidthTestȂ0Ֆڂ̃CfbNȊOɐݒ肷邱Ƃ͂ʂł邪_ȂƂɂB
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW) && (iViewColumn < 0))
			{
				iViewColumn = 0;
			}

			m_objTextDisplayData.SetViewColumn(iViewColumn);

			// ۂ̐B
			int iStartColumn = 0;
			int	iEndColumn   = m_iMarqueeCount;
			// [V񐔂\̍LԂ菬ꍇA0XJn
			// 1ȏꍇAŌ̉ʒuێB
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportColumns() - 1)
			{
				iStartColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
			}

			// R}hxB
			try
			{
				// The computation is the same as in CreateLeftMarquee; only this call differs.
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand_UTF8(0,
					iStartColumn, m_objCapWindowStruct.GetLogicalRows() - 1, iEndColumn,
					IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}

			m_objTextDisplayData.SetViewColumn(iTemp);
		}
		
		/// <summary>
		/// [gp̃l쐬B
		/// </summary>
		protected virtual void CreateRightMarquee()
		{

			// \ʒuvZB
			// NADCAȄꍇ
			int iViewColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewColumn();

			// NLvLJE^ƂɃxbgȏꍇAEB
			// jZbgK\B
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW)
			 && (m_iMarqueeCount < m_objCapWindowStruct.GetViewportColumns() - 1))
			{
				// Until the band is a viewport wide, window format pins the view to the last full
				// viewport, LogicalColumns - ViewportColumns.
				iViewColumn = m_objCapWindowStruct.GetLogicalColumns() - m_objCapWindowStruct.GetViewportColumns();
			}

			m_objTextDisplayData.SetViewColumn(iViewColumn);

			// ۂ̐B
			int iStartColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
			int iEndColumn   = m_objCapWindowStruct.GetLogicalColumns() - 1;
			
			// [V񐔂\̐LԂ傫ꍇAŌ̕\洂l݂B
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportColumns() - 1)
			{
				// This mirrors the left band, anchored at the last column. With 20 logical and 4
				// viewport columns, counter 2 gives columns 17..19 with view column 17 (16 in
				// window format). Counter 6 gives columns 13..16.
				iEndColumn = iStartColumn + (m_objCapWindowStruct.GetViewportColumns() - 1);
			}

			// R}hxB
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(0,
					iStartColumn, m_objCapWindowStruct.GetLogicalRows() - 1, iEndColumn,
					IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}
			
			// The caller's view column is put back whether or not a new frame was built.
			m_objTextDisplayData.SetViewColumn(iTemp);
		}

		/// <summary>
		/// [gp̃l쐬(UTF8Ή)B
		/// </summary>
		protected virtual void CreateRightMarquee_UTF8()
		{

			// \ʒuvZB
			// NADCAȄꍇ
			int iViewColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewColumn();

			// NLvLJE^ƂɃxbgȏꍇAEB
			// jZbgK\B
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW)
			 && (m_iMarqueeCount < m_objCapWindowStruct.GetViewportColumns() - 1))
			{
				iViewColumn = m_objCapWindowStruct.GetLogicalColumns() - m_objCapWindowStruct.GetViewportColumns();
			}

			m_objTextDisplayData.SetViewColumn(iViewColumn);

			// ۂ̐B
			int iStartColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
			int iEndColumn   = m_objCapWindowStruct.GetLogicalColumns() - 1;
			
			// [V񐔂\̐LԂ傫ꍇAŌ̕\洂l݂B
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportColumns() - 1)
			{
				iEndColumn = iStartColumn + (m_objCapWindowStruct.GetViewportColumns() - 1);
			}

			// R}hxB
			try
			{
				// This matches CreateRightMarquee apart from requesting UTF-8 output.
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand_UTF8(0,
					iStartColumn, m_objCapWindowStruct.GetLogicalRows() - 1, iEndColumn,
					IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}
			
			m_objTextDisplayData.SetViewColumn(iTemp);
		}
		
		/// <summary>
		/// Lp̃l쐬B
		/// </summary>
		protected virtual void CreateUpMarquee()
		{
			// \ʒuvZB
			int iViewRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewRow();

			// NABvȂ炷邪ACiIɈ֘A
			// WidthTestȂ0Ֆڂ̃CfbNȊOɐݒ肷邱Ƃ͂ʂł邪_ȂƂɂB
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW) && (iViewRow < 0))
			{
				// This is the row version of the left band: window format pins a negative view row
				// to 0.
				iViewRow = 0;
			}

			m_objTextDisplayData.SetViewRow(iViewRow);

			// ۂ̐B
			int iStartRow = 0;
			int	iEndRow   = m_iMarqueeCount;
			// [V񐔂\̐LԂ菬ꍇA0XJn
			// 1ȏꍇAŌ̉ʒuێB
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
			{
				// With 4 viewport rows, counter 2 takes rows 0..2 and counter 6 takes rows 3..6,
				// always across all logical columns.
				iStartRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
			}

			// R}hxB
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(iStartRow,
					0, iEndRow, m_objCapWindowStruct.GetLogicalColumns() - 1, IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}
			
			m_objTextDisplayData.SetViewRow(iTemp);
		}

		/// <summary>
		/// Lp̃l쐬(UTF-8)B
		/// </summary>
		protected virtual void CreateUpMarquee_UTF8()
		{
			// \ʒuvZB
			int iViewRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewRow();

			// NABvȂ炷邪ACiIɈ֘A
			// WidthTestȂ0Ֆڂ̃CfbNȊOɐݒ肷邱Ƃ͂ʂł邪_ȂƂɂB
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW) && (iViewRow < 0))
			{
				iViewRow = 0;
			}

			m_objTextDisplayData.SetViewRow(iViewRow);

			// ۂ̐B
			int iStartRow = 0;
			int	iEndRow   = m_iMarqueeCount;
			// [V񐔂\̐LԂ菬ꍇA0XJn
			// 1ȏꍇAŌ̉ʒuێB
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
			{
				iStartRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
			}

			// R}hxB
			try
			{
				// This is the UTF-8 twin of CreateUpMarquee.
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand_UTF8(iStartRow,
					0, iEndRow, m_objCapWindowStruct.GetLogicalColumns() - 1, IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}
			
			m_objTextDisplayData.SetViewRow(iTemp);
		}
		
		/// <summary>
		/// hp̃l쐬B
		/// </summary>
		protected virtual void CreateDownMarquee()
		{
			// \ʒuvZB
			// NADCAEňȊÕ
			int iViewRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewRow();

			// NLvLJE^ƂɃxbgȏꍇAEB
			// jZbgK\     A]bgAxbgB
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW)
			 && (m_iMarqueeCount < m_objCapWindowStruct.GetViewportRows() - 1))
			{
				// LԂ̓T[er
				iViewRow = m_objCapWindowStruct.GetLogicalRows() - m_objCapWindowStruct.GetViewportRows();
			}

			m_objTextDisplayData.SetViewRow(iViewRow);

			// ۂ̐B
			int iStartRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
			int iEndRow   = m_objCapWindowStruct.GetLogicalRows() - 1;
			
			// [V񐔂\̐LԂ傫ꍇAŌ̕\洂l݂B
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
			{
				// The band is anchored at the last logical row. With 20 logical and 4 viewport
				// rows, counter 2 takes rows 17..19 and counter 6 takes rows 13..16. Window format
				// holds the view row at 16 until the band fills the viewport.
				iEndRow = iStartRow + (m_objCapWindowStruct.GetViewportRows() - 1);
			}

			// R}hxB
			try
			{
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(iStartRow,
					0, iEndRow, m_objCapWindowStruct.GetLogicalColumns() - 1, IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}
			
			m_objTextDisplayData.SetViewRow(iTemp);
		}

		/// <summary>
		/// hp̃l쐬(UTF-8)B
		/// </summary>
		protected virtual void CreateDownMarquee_UTF8()
		{
			// \ʒuvZB
			// NADCAEňȊÕ
			int iViewRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
			
			// \ʒuێB
			int iTemp = m_objTextDisplayData.GetViewRow();

			// NLvLJE^ƂɃxbgȏꍇAEB
			// jZbgK\     A]bgAxbgB
			if ((m_iMarqueeFormat == ShareConsts.DISP_MF_WINDOW)
			 && (m_iMarqueeCount < m_objCapWindowStruct.GetViewportRows() - 1))
			{
				// LԂ̓T[er
				iViewRow = m_objCapWindowStruct.GetLogicalRows() - m_objCapWindowStruct.GetViewportRows();
			}

			m_objTextDisplayData.SetViewRow(iViewRow);

			// ۂ̐B
			int iStartRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
			int iEndRow   = m_objCapWindowStruct.GetLogicalRows() - 1;
			
			// [V񐔂\̐LԂ傫ꍇAŌ̕\洂l݂B
			if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
			{
				iEndRow = iStartRow + (m_objCapWindowStruct.GetViewportRows() - 1);
			}

			// R}hxB
			try
			{
				// This is the UTF-8 twin of CreateDownMarquee.
				m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand_UTF8(iStartRow,
					0, iEndRow, m_objCapWindowStruct.GetLogicalColumns() - 1, IsRefreshCommand());
			}
			catch (IllegalParameterException)
			{
				// ɃANXLvl`FbNς݂AȂB
			}
			
			m_objTextDisplayData.SetViewRow(iTemp);
		}

		/// <summary>
		/// NADCAE^Cv̕KvȕR}h\b h
		/// </summary>
		/// <returns>true=\ȏꍇARvl\B</returns>
		protected virtual bool IsRefreshCommand()
		{
			// ʂŜ΍̃c[łiqdk[VƂŃt@C[hꍇ
			// f[^̏ꍇs̕\3񕜂Ă܂Ă΍邱Ƃɋ𖳂B
			// RvlɃt[qɂ邱Ƃœ
			// ܂͏o͂Oɏς񕜂csōsB
			bool bRefresh = false;
			// Only the first forward frame of a pass, at step 0, asks TextDisplayData for a
			// refresh command; every later step and every reverse frame passes false.
			if ((m_iMarqueeCount == 0) && m_bMarqueeDirection)
			{
				bRefresh = true;
			}
			return bRefresh;
		}

		/// <summary>
		/// ɂȂR}hsB(MarqueeT)
		/// </summary>
		public virtual void CreateRefreshCommand()
		{

			// [V̗ɍwas1킹ݒł
			if (m_bMarqueeDirection)
			{
				// Going forward, the counter steps back two so the frame built below is the one
				// before the last shown; for example, counter 5 (last frame 4) redraws frame 3. If
				// that goes negative, the direction turns to reverse and the counter becomes
				// m_iMaxCount minus the negative value. For example, 20 and -1 give 21, which
				// CreateNextOutputData then wraps to 0.
				m_iMarqueeCount -= 2;
				if (m_iMarqueeCount < 0)
				{
					m_bMarqueeDirection = false;
					m_iMarqueeCount = m_iMaxCount - m_iMarqueeCount;
				}
			}
			else
			{
				// Going in reverse, the counter moves two steps on, so counter 5 (last frame 6)
				// builds frame 7. Reaching m_iMaxCount wraps it back by the pass length and turns
				// the direction forward.
				m_iMarqueeCount += 2;
				if (m_iMarqueeCount >= m_iMaxCount)
				{
					m_bMarqueeDirection = true;
					m_iMarqueeCount -= m_iMaxCount;
				}
			}

            // The text data's old area is reset before the frame is rebuilt at the adjusted
            // counter, and that rebuild also advances the counter one step.
            m_objTextDisplayData.ResetOldArea();

			// ݂̃[V񐔂o
			CreateNextOutputData();
		}

		/// <summary>
		/// UTF-8̏Ԃ̐ݒ
		/// </summary>
		public virtual void SetUTF8State(bool bUTF8State)
		{
			// The flag takes effect at the next CreateNextOutputData, which chooses between the
			// plain and _UTF8 builders from it; unlike most setters, this one takes no lock.
			m_bUTF8State = bUTF8State;
		}
		#endregion
		
		
	}
}
