/*
 * Builds a byte stream that mirrors a printed line: each character added becomes a strike glyph
 * while strike-through mode is on, or a blank entry otherwise. Initialize with input text creates
 * the buffer and its backup only when strike-through is supported and the text holds an ESC|…stC
 * sequence. While the buffer is null, every other public method does nothing or returns an empty,
 * zero or false result. Save and Undo copy bytes between buffer and backup, the Flush methods
 * reset one of them to the line-top command, and GetStrikeThroughCommand wraps the buffer in code
 * page switches for output.
 */
using System;
using System.IO;
using System.Text;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
	/// Strikethrough
	/// </summary>
	public class ESC_StrikeThrough
	{
		/// <summary>
		/// Set by SetStrikeThroughMode; while true, added text maps to the NORMAL or HEIGHT glyph,
		/// otherwise to the SPACE entry.
		/// </summary>
		protected bool										m_bStrikeThroughMode;
		/// <summary>
		/// Becomes true the first time text is added while the mode is on, and is cleared by both
		/// Initialize overloads.
		/// </summary>
		protected bool										m_bStrikeThroughEnable;
		protected bool										m_bStrikeThroughSupported;
		protected bool										m_bHeightDouble;
		/// <summary>
		/// Null means strike-through processing is inactive. The copy below is created and cleared
		/// together with it, so it is non-null whenever this one is, which Undo relies on.
		/// </summary>
		protected UnicodeByteArray							m_objStrikeThroughData;
		protected UnicodeByteArray							m_objCopyStrikeThroughData;

		/// <summary>
		/// Set when the last scanned input held no usable strike sequence, so the parameterless
		/// Initialize then leaves the buffer null.
		/// </summary>
		protected bool										m_bNoFoundStrikeThrough;
		protected int										m_iHeadType;
		
		/// <summary>
		/// Written at the start of every fresh buffer: a single 0x0D byte for head type 1,
		/// otherwise the four-byte command below.
		/// </summary>
		protected byte[]                                    m_abyLineTopCommand;

		/// <summary>
		/// The last two bytes are parameter slots that UpdateAlignment fills in, low byte first.
		/// </summary>
		protected byte[] ESC_STRIKE_THROUGH_COMMAND = new byte[]{0x1B,0x24,0x00,0x00};

		/// <summary>
		/// Cleared for head type 1; when false, double height selects the HEIGHT glyph and 1D 21
		/// commands are masked.
		/// </summary>
		protected bool m_bSupported_ESC_Dollar	= true;

		//OLD CodePage
		protected int m_iStrikeThroughOldCodePage	= 437;
		protected int m_iOrijinalCodePage;
		protected int m_iCharacterTable;
		protected int m_iInternationalCharset;
		protected int m_iKanjiMode;
		protected int m_iKanjiSet;
		protected int m_iTwoByteCharacter;
		
		protected int LANGUAGE_TYPE_ANK				= 0;
		protected int LANGUAGE_TYPE_JPN				= 1;
		protected int LANGUAGE_TYPE_SC				= 2;
		protected int LANGUAGE_TYPE_TC				= 3;


		protected int CHARACTER_TYPE_NORMAL			= 0;
		protected int CHARACTER_TYPE_HEIGHT			= 1;
		protected int CHARACTER_TYPE_SPACE			= 2;

		/// <summary>
		/// Byte sent after the ESC 0x74 prefix before the buffer; head type 1 sets it to 0x02.
		/// </summary>
		protected byte m_bStrikeThroughCodePageValue	= 0x00;
		/// <summary>
		/// Indexed first by a LANGUAGE_TYPE value, then by a CHARACTER_TYPE value; ANK entries hold
		/// one byte, the others two bytes decoded with the kanji set's encoding.
		/// </summary>
		protected byte[][][] m_abyStrikeThroughCharcterCode					= new byte[][][] 
				{
					//ANK
					new byte[][] {	new byte[1] {196},
									new byte[1] {238},
									new byte[1] {32}},
					//JPN
					new byte[][] {	new byte[] {129,92},
									new byte[] {129,81},
									new byte[] {129,64}},
					//SCS
					new byte[][] {	new byte[] {169,164},
									new byte[] {163,254},
									new byte[] {161,161}},
					//TCS
					new byte[][] {	new byte[] {162,119},
									new byte[] {161,195},
									new byte[] {161,64}}
				};
		/// <summary>
		/// Constructor ... Initialize this module.
		/// </summary>
		public ESC_StrikeThrough()
		{

		}	// ESC_StrikeThrough

		/// <summary>
		/// Initialize strike through with the current settings.
		/// </summary>
		public virtual void Initialize()
		{
			// Rebuilds both buffers from the settings stored by the overload that takes input
			// text, so it relies on that overload having run; the kanji mode it reuses is the -1
			// stored there.
			m_objStrikeThroughData		= null;
			m_objCopyStrikeThroughData	= null;
			m_bHeightDouble				= false;
			m_bStrikeThroughEnable		= false;
			if(!m_bStrikeThroughSupported)
			{
				return;
			}
				
			if (m_bNoFoundStrikeThrough)
			{
				return;
			}
				
			m_objStrikeThroughData						= new UnicodeByteArray();
			m_objCopyStrikeThroughData					= new UnicodeByteArray();
			m_objStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(m_iKanjiMode);
			m_objCopyStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objCopyStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objCopyStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objCopyStrikeThroughData.SetKanjiMode(m_iKanjiMode);
			m_objStrikeThroughData.Append(m_abyLineTopCommand);
		}	// Initialize
		/// <summary>
		/// Resets state, then keeps processing active only if support is on and
		/// CheckESCStrikeThrough finds a sequence in strData; otherwise the buffers stay null.
		/// </summary>
		public virtual void Initialize(string strData,int iHeadType,int iCodePage,int iCharacterTable,int iInternationalCharset,int iKanjiMode,int iKanjiSet,int iTwoByteCharacter)
		{
			m_objStrikeThroughData	 = null;
			m_objCopyStrikeThroughData	 = null;
			m_bHeightDouble			= false;
			m_bNoFoundStrikeThrough    = false;
			m_bStrikeThroughEnable		= false;
			if(!m_bStrikeThroughSupported)
			{
				return;
			}
				
			if (!CheckESCStrikeThrough(strData))
			{
				m_bNoFoundStrikeThrough = true;
				return;
			}
			
			m_iHeadType							= iHeadType;
			// The caller's kanji mode is replaced by -1 before it is applied to both buffers and
			// stored.
			iKanjiMode							= -1;
			m_objStrikeThroughData				= new UnicodeByteArray();
			m_objCopyStrikeThroughData			= new UnicodeByteArray();
			int iStrikeThroughOldCodePage		= 437;

			m_abyLineTopCommand		     		= ESC_STRIKE_THROUGH_COMMAND;
			// Head type 1 turns off ESC $ support and uses code page 850, a carriage return as
			// line-top command and table value 0x02; other head types use 437 and the four-byte
			// command.
			if(m_iHeadType == 1)
			{
				m_bSupported_ESC_Dollar				= false;
				iStrikeThroughOldCodePage						= 850;
				m_abyLineTopCommand					= new byte[] { 0x0D };
				m_bStrikeThroughCodePageValue		= 0x02;
			}
			m_objStrikeThroughData.SetCodePage(iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(iKanjiMode);
			
			m_objCopyStrikeThroughData.SetCodePage(iStrikeThroughOldCodePage);
			m_objCopyStrikeThroughData.SetCharacterTable(iCharacterTable);
			m_objCopyStrikeThroughData.SetInternationalCharset(iInternationalCharset);
			m_objCopyStrikeThroughData.SetKanjiMode(iKanjiMode);
			// Only the live buffer gets the line-top command here; the backup receives it later
			// through Save or FlushSavedStrikeThroughData.
			m_objStrikeThroughData.Append(m_abyLineTopCommand);

			m_iStrikeThroughOldCodePage	= iStrikeThroughOldCodePage;

			m_iOrijinalCodePage			= iCodePage;
			m_iCharacterTable			= iCharacterTable;
			m_iInternationalCharset		= iInternationalCharset;
			m_iKanjiMode				= iKanjiMode;
			m_iKanjiSet					= iKanjiSet;
			m_iTwoByteCharacter			= iTwoByteCharacter;
		}	// Initialize
		/// <summary>
		/// Set on/off strike through
		/// </summary>
		/// <param name="bEnable">enable</param>
		public virtual void SetStrikeThroughMode(bool bEnable)
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
			m_bStrikeThroughMode = bEnable;
		}	// SetStrikeThroughMode
		/// <summary>
		/// Get whether strike through has been used
		/// </summary>
		/// <returns>strike through used</returns>
		public virtual bool GetStrikeThroughEnable()
		{
			if (m_objStrikeThroughData == null)
			{
				return false;
			}
			return m_bStrikeThroughEnable;
		}	// GetStrikeThroughEnable
		/// <summary>
		/// Set on/off double height
		/// </summary>
		/// <param name="bEnable">enable</param>
		public virtual void SetHeightDouble(bool bEnable)
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
            
			m_bHeightDouble						= bEnable;
		}	// SetHeightDouble
		/// <summary>
		/// Register more strike through character
		/// </summary>
		/// <param name="cData">data</param>
		/// <param name="bWordChar">kanji</param>
		public virtual void AddStrikeThroughData(char cData,bool bWordChar) 
		{
			String strData						= cData.ToString();
			AddStrikeThroughData(strData,bWordChar);
		}	// AddStrikeThroughData
		/// <summary>
		/// Register more strike through characters
		/// </summary>
		/// <param name="strData">data</param>
		/// <param name="bWordChar">kanji</param>
		public virtual void AddStrikeThroughData(string strData,bool bWordChar) 
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
			if (strData == null || strData.Length == 0)
			{
				return;
			}
			String strCharData					= "";
			int iCount							= strData.Length;			
			// Defaults pick the one-byte ANK table and its blank entry; code page 932 is used only
			// when a word character meets a kanji set other than 932, 936 or 950.
			int   iCharCode						= 932;
			int   iSelectCode					= LANGUAGE_TYPE_ANK;
			int   iSelectType					= CHARACTER_TYPE_SPACE;
			
			if (bWordChar)
			{
				switch ( m_iKanjiSet )
				{
				case 932:
					iSelectCode = LANGUAGE_TYPE_JPN;
					iCharCode	= 932;
					break;
				case 936:
					iSelectCode = LANGUAGE_TYPE_SC;
					iCharCode	= 54936;
					// A two-byte character setting of 8 selects code page 20936 instead of 54936
					// for simplified Chinese.
					if ( m_iTwoByteCharacter == 8 ) {
						iCharCode	= 20936;
					}
					break;
				case 950:
					iSelectCode = LANGUAGE_TYPE_TC;
					iCharCode	= 950;
					break;
				}
			}

			// With mode on, the NORMAL glyph is used, or the HEIGHT glyph when double height is
			// set and ESC $ is unsupported.
			if (m_bStrikeThroughMode)
			{
				iSelectType				= CHARACTER_TYPE_NORMAL;
				if((!m_bSupported_ESC_Dollar) && (m_bHeightDouble))
				{
					iSelectType			= CHARACTER_TYPE_HEIGHT;
				}
                m_bStrikeThroughEnable = true;
            }
				
			// If the encoding lookup or decode throws, strCharData stays empty and the loop below
			// writes nothing.
			try
			{
				if (bWordChar)
				{
					strCharData			= Encoding.GetEncoding(iCharCode).GetString(m_abyStrikeThroughCharcterCode[iSelectCode][iSelectType]);
				}
				else
				{
					// The table byte is cast straight to a char, so its Unicode value equals the
					// byte rather than being decoded through a code page.
					strCharData			= ((char)m_abyStrikeThroughCharcterCode[iSelectCode][iSelectType][0]).ToString();
				}
			}
			catch (Exception)
			{
			}
				
			// The glyph is repeated once per input char, e.g. a three-char string with mode off
			// yields three blank entries, so the buffer grows in step with the printed text.
			StringWriter tmp	= new StringWriter();
			for (int i = 0;i < iCount ;i++ )
			{
				tmp.Write(strCharData);
			}
			try
			{
				if (bWordChar)
				{
					m_objStrikeThroughData.Append_Kanji(tmp.ToString(),m_iKanjiSet);
				}
				else
				{
					m_objStrikeThroughData.Append_Unicode("");
					m_objStrikeThroughData.Append(tmp.ToString());
				}
			}
			catch (Exception)
			{
			}
		}	// AddStrikeThroughData

		/// <summary>
		/// Register binary command
		/// </summary>
		/// <param name="abyData">binary data commad</param>
		public virtual void AddStrikeThroughData(byte[] abyData) 
		{
			if (abyData == null)
			{
				return;
			}

			if (m_objStrikeThroughData == null)
			{
				return;
			}
				
            // Cloning keeps the caller's array unchanged by the rewrites below.
            byte[] abyCommand					= (byte[])abyData.Clone();

			// Without ESC $ support, a 1D 21 n command keeps only the high nibble of n, e.g. 1D 21
			// 11 becomes 1D 21 10.
			if(	(!m_bSupported_ESC_Dollar)
				&&(abyCommand.Length			== 3)
				&&(abyCommand[0]				== 0x1D)
				&&(abyCommand[1]				== 0x21)
				&&	(abyCommand[2]				& 0x0F) != 0)
			{
				abyCommand[2]					=	(byte)(abyCommand[2] & 0xF0);
			}
			// A 1D 42 01 command is rewritten to 1D 42 00 before being stored.
			if( (abyCommand.Length				== 3)
				&&(abyCommand[0]				== 0x1D)
				&&(abyCommand[1]				== 0x42)
				&&(abyCommand[2]				== 0x01)
			)
			{	
				abyCommand[2]					= 0x00;
			}
			m_objStrikeThroughData.Append(abyCommand);
		}	// AddStrikeThroughData


		/// <summary>
		/// Returns an optional ESC 0x74 switch to the strike table value, the buffer, then ESC 0x74
		/// with iCodePage truncated to one byte; e.g. iCodePage 0 with table value 2 gives both
		/// switches, while equal values skip the first.
		/// </summary>
		public virtual byte[] GetStrikeThroughCommand(int iCodePage) 
		{
			if (m_objStrikeThroughData == null)
			{
				return new byte[0];
			}
				
			ByteArray objCommand				= new ByteArray();
			if(iCodePage						!= m_bStrikeThroughCodePageValue)
			{
				objCommand.Append(new byte[] { 0x1B,0x74,m_bStrikeThroughCodePageValue} );
			}
			objCommand.Append(m_objStrikeThroughData.GetBytes());
			objCommand.Append(new byte[] { 0x1B,0x74,(byte)iCodePage});

			return(objCommand.GetBytes());

		}	// GetStrikeThroughCommand

		/// <summary>
		/// Set supported
		/// </summary>
		/// <param name="bEnable">enable</param>
		public virtual void SetStrikeThroughSupported(bool bEnable)
		{
			// Turning support off drops both buffers, so the other methods do nothing until
			// Initialize runs with support on.
			m_bStrikeThroughSupported	= bEnable;
			if(!m_bStrikeThroughSupported)
			{
				m_objStrikeThroughData = null;
				m_objCopyStrikeThroughData = null;
			}
		}	// SetStrikeThroughSupported
		/// <summary>
		/// Flush strike through data buffer
		/// </summary>
		public virtual void FlushStrikeThroughData()
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
				
			// Replaces the buffer with a new one holding only the line-top command; the backup is
			// untouched.
			m_objStrikeThroughData						= new UnicodeByteArray();
			m_objStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(m_iKanjiMode);
			m_objStrikeThroughData.Append(m_abyLineTopCommand);
		}	// FlushStrikeThroughData

		/// <summary>
		/// Flush saved strike through data buffer
		/// </summary>
		public virtual void FlushSavedStrikeThroughData()
		{
			if (m_objCopyStrikeThroughData == null)
			{
				return;
			}
				
			// Resets the backup to only the line-top command, so a later Undo restarts the line.
			m_objCopyStrikeThroughData					= new UnicodeByteArray(0);
			m_objCopyStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objCopyStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objCopyStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objCopyStrikeThroughData.SetKanjiMode(m_iKanjiMode);
			m_objCopyStrikeThroughData.Append(m_abyLineTopCommand);
		}	// FlushSavedStrikeThroughData
		/// <summary>
		/// Save strike through data
		/// </summary>
		public virtual void SaveStrikeThroughData()
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
				
			// Builds a new backup from the live buffer's bytes, which Undo later restores.
			m_objCopyStrikeThroughData					= new UnicodeByteArray(m_objStrikeThroughData.GetBytes());
			m_objCopyStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objCopyStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objCopyStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objCopyStrikeThroughData.SetKanjiMode(m_iKanjiMode);
		}	// SaveStrikeThroughData
		/// <summary>
		/// Return strike through data buffer saved
		/// </summary>
		public virtual void UndoStrikeThroughData()
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
				
			// Rebuilds the live buffer from the backup's bytes while keeping the backup, so Undo
			// can be repeated.
			m_objStrikeThroughData						= new UnicodeByteArray(m_objCopyStrikeThroughData.GetBytes());
			m_objStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(m_iKanjiMode);
		}	// UndoStrikeThroughData
		/// <summary>
		/// Get command length of strike through
		/// </summary>
		public virtual int GetCommandLength()
		{
			if (m_objStrikeThroughData == null)
			{
				return 0;
			}
				
			// Counted from the start of the buffer, which includes the line-top command.
			return (m_objStrikeThroughData.Length());
		}	// GetCommandLength
		/// <summary>
		/// Update the alignment parameter of strike through
		/// </summary>
		public virtual void UpdateAlignment(int iOffset,int iCommandParam)
		{
			if (m_objStrikeThroughData == null)
			{
				return;
			}
			// An offset of -1 leaves the buffer unchanged; otherwise 300 (0x012C) writes 0x2C at
			// offset+2 and 0x01 at offset+3, the parameter slots of the four-byte command.
			if (iOffset != -1)
			{
				m_objStrikeThroughData.SetAt(iOffset + 2,iCommandParam & 0xFF);
				m_objStrikeThroughData.SetAt(iOffset + 3,(iCommandParam & 0xFF00) >> 8);
			}
		}	// UpdateAlignment

		/// <summary>
		/// Get strike through processing flag
		/// </summary>
		/// <returns>strike through processing flag</returns>
		public virtual bool GetStrikeThroughProcessingEnable()
		{
			if (m_objStrikeThroughData == null)
			{
				return false;
			}
			// Unlike GetStrikeThroughEnable, this is true as soon as a buffer exists, even if no
			// strike glyph was added.
			return true;
		}	// GetStrikeThroughProcessingEnable
		/// <summary>
		/// Searches backwards for each stC and the nearest ESC| before it; a match counts when the
		/// text between is empty or starts with digits giving 1 to int.MaxValue, e.g. ESC|stC and
		/// ESC|3stC qualify, while ESC|0stC does not and the search moves earlier.
		/// </summary>
		protected virtual bool CheckESCStrikeThrough(string strData)
		{
			int i					= strData.Length;
			bool bFoundStrikeThrough	= false;
			while (i > 0)
			{
				int iFoundStrikeThrough = -1;
				int iFoundESCXn		= -1;
				iFoundStrikeThrough	= strData.LastIndexOf("stC", i);
				if (iFoundStrikeThrough != -1)
				{
					iFoundESCXn		= strData.LastIndexOf("\u001B|",iFoundStrikeThrough);
					if (iFoundESCXn != -1)
					{
						string strRepeat = strData.Substring(iFoundESCXn + 2,iFoundStrikeThrough - (iFoundESCXn + 2));
						if (strRepeat.Length == 0)
						{
							bFoundStrikeThrough = true;
							break;
						}
						else
						{
							int iCount = 0;
							long iRepeatCount = 0;
							for (iCount = 0; iCount < strRepeat.Length; iCount++)
							{
								if (!char.IsDigit(strRepeat[iCount]))
									break;

								iRepeatCount = iRepeatCount * 10 + (int)char.GetNumericValue(strRepeat[iCount]);
								// Stops once the count passes int.MaxValue, which makes the range
								// check below fail.
								if (iRepeatCount > int.MaxValue)
								{
									break;
								}
							}
							if (0 < iRepeatCount && iRepeatCount <= int.MaxValue)
							{
								bFoundStrikeThrough = true;
								break;
							}
						}
					}
				}
				// Continues before this match, and ends when no earlier stC exists because the
				// index is then -1.
				i = iFoundStrikeThrough;
			}
			return bFoundStrikeThrough;
		}	// CheckESCStrikeThrough
	}	// ESC_StrikeThrough
}
