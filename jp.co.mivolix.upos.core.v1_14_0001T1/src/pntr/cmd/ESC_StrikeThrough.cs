/*
 * Builds a second ESC/POS byte stream that follows a printed line, replacing each character with
 * an entry from a fixed character table and carrying over selected printer commands. The
 * parameterized Initialize scans the print text for an ESC|…stC sequence and creates the working
 * buffer and its copy only when it finds one. While the buffers are null, every other method does
 * nothing or returns an empty or false result. Text and commands go in through the
 * AddStrikeThroughData overloads. GetStrikeThroughCommand wraps the buffer in ESC t code-table
 * switches, and the Save, Undo and Flush methods manage a snapshot of the buffer.
 */
using System;
using System.Text;
using System.IO;

using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
    public class ESC_StrikeThrough
	{
		public ESC_StrikeThrough()
		{
		}
		
		/// <summary>
		/// Rebuilds both buffers from the settings kept by the last parameterized Initialize. It
		/// does nothing when support is off or when that call found no sequence, because only that
		/// call clears m_bNoFoundStrikeThrough. Only the working buffer gets the line-top command;
		/// the copy starts empty.
		/// </summary>
		public virtual void  Initialize()
		{
			
			m_objStrikeThroughData = null;
            m_objCopyStrikeThroughData = null;

            m_bHeightDouble = false;
            m_bStrikeThroughEnable = false;
			
			if (m_bStrikeThroughSupported == false)
			{
				return ;
			}
			
			if (m_bNoFoundStrikeThrough == true)
			{
				return ;
			}

			m_objStrikeThroughData = new UnicodeByteArray();
            m_objCopyStrikeThroughData = new UnicodeByteArray();

			
			m_objStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(m_iKanjiMode);

            m_objCopyStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
            m_objCopyStrikeThroughData.SetCharacterTable(m_iCharacterTable);
            m_objCopyStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
            m_objCopyStrikeThroughData.SetKanjiMode(m_iKanjiMode);

            m_objStrikeThroughData.Append(m_abyLineTopCommand);
		}
		
		/// <summary>
		/// Head type 1 selects code page 850, a bare CR as the line-top command, ESC t table value
		/// 2, and marks ESC $ as unavailable. Every other head type gets code page 437 and ESC $ 0
		/// 0 as the line-top command. For those head types, m_bSupported_ESC_Dollar and
		/// m_bStrikeThroughCodePageValue keep their current values, which are true and 0 on a new
		/// instance.
		/// </summary>
		public virtual void  Initialize(string strData, int iHeadType, int iCodePage, int iCharacterTable, int iInternationalCharset, int iKanjiMode, int iKanjiSet, int iTwoByteCharacter)
		{
			
			m_objStrikeThroughData = null;
			m_objCopyStrikeThroughData = null;

			m_bHeightDouble = false;
			m_bNoFoundStrikeThrough = false;
            m_bStrikeThroughEnable = false;
			
			if (m_bStrikeThroughSupported == false)
			{
				return ;
			}
			
			// With no usable sequence, the line is marked as having none, so the no-argument
			// Initialize also skips it until this method runs again.
			if (CheckESCStrikeThrough(strData) == false)
			{
				m_bNoFoundStrikeThrough = true;
				return ;
			}
			
			m_iHeadType = iHeadType;
			
			// The caller's kanji mode is dropped: both buffers and the stored m_iKanjiMode always
			// get -1.
			iKanjiMode = - 1;
			
			m_objStrikeThroughData = new UnicodeByteArray();
            m_objCopyStrikeThroughData = new UnicodeByteArray();

			
			int iTargetCodePage = 437;
			m_abyLineTopCommand = ESC_STRIKE_THROUGH_COMMAND;
			if (m_iHeadType == 1)
			{
				m_bSupported_ESC_Dollar = false;
				iTargetCodePage = 850;
				m_abyLineTopCommand = new byte[]{0x0D};
				m_bStrikeThroughCodePageValue = 0x02;
			}
			
			m_objStrikeThroughData.SetCodePage(iTargetCodePage);
			m_objStrikeThroughData.SetCharacterTable(iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(iKanjiMode);

            m_objCopyStrikeThroughData.SetCodePage(iTargetCodePage);
            m_objCopyStrikeThroughData.SetCharacterTable(iCharacterTable);
            m_objCopyStrikeThroughData.SetInternationalCharset(iInternationalCharset);
            m_objCopyStrikeThroughData.SetKanjiMode(iKanjiMode);

            m_objStrikeThroughData.Append(m_abyLineTopCommand);
			
			m_iStrikeThroughOldCodePage = iTargetCodePage;
			
			m_iOrijinalCodePage = iCodePage;
			m_iCharacterTable = iCharacterTable;
			m_iInternationalCharset = iInternationalCharset;
			m_iKanjiMode = iKanjiMode;
			m_iKanjiSet = iKanjiSet;
			m_iTwoByteCharacter = iTwoByteCharacter;
		}
		
		public virtual void  SetStrikeThroughMode(bool bEnable)
		{
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			m_bStrikeThroughMode = bEnable;
		}
		
		public virtual bool GetStrikeThroughEnable()
		{
			if (m_objStrikeThroughData == null)
			{
				return false;
			}
			
			return m_bStrikeThroughEnable;
		}
		
		public virtual void  SetHeightDouble(bool bEnable)
		{
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			m_bHeightDouble = bEnable;
		}
		
		public virtual void  AddStrikeThroughData(char cData, bool bWordChar)
		{
			string strData = "" + cData;
			
			AddStrikeThroughData(strData, bWordChar);
		}
		
		/// <summary>
		/// Appends one table entry for each character of strData, so the overlay has the same
		/// character count as the text. For example, with mode off, "abc" and bWordChar false
		/// select row ANK, column SPACE; the first byte of [0][2] is cast to a char, written three
		/// times, and appended as a string.
		/// </summary>
		public virtual void  AddStrikeThroughData(string strData, bool bWordChar)
		{
			
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			if ((strData == null) || (strData.Length == 0))
			{
				return ;
			}
			
			string strKanji = "";
			int iStrLength = strData.Length;
			int iCodePage = 932;
			int iLanguageType = LANGUAGE_TYPE_ANK;
			int iCharacterType = CHARACTER_TYPE_SPACE;
			
			// Only word characters consult the kanji set. 932 selects the Japanese row; 936
			// selects the simplified Chinese row, decoded with code page 54936, or 20936 when
			// m_iTwoByteCharacter is 8; 950 selects the traditional row. Any other set keeps row
			// ANK and code page 932.
			if (bWordChar == true)
			{
				switch (m_iKanjiSet)
				{
					
					case 932:  //---- 日本語 
						iLanguageType = LANGUAGE_TYPE_JPN;
						iCodePage = 932;
						break;
					
					
					case 936: //---- 簡体中国語 
						iLanguageType = LANGUAGE_TYPE_SC;
						iCodePage = 54936;
						
						if (m_iTwoByteCharacter == 8)
						{
							iCodePage = 20936;
						}
						
						break;
					
					
					case 950:  //---- 繁体中国語 
						iLanguageType = LANGUAGE_TYPE_TC;
						iCodePage = 950;
						break;
					
					default:  //---- NO SUPPORTED TWO BYTE CHARACTER ---- 
						break;
					}
			}
			
			// Mode off always uses the SPACE column. Mode on uses NORMAL, or HEIGHT when ESC $ is
			// unavailable and double height is set.
			if (m_bStrikeThroughMode == true)
			{
				iCharacterType = CHARACTER_TYPE_NORMAL;
				
				if ((m_bSupported_ESC_Dollar == false) && (m_bHeightDouble == true))
				{
					iCharacterType = CHARACTER_TYPE_HEIGHT;
				}
				
				m_bStrikeThroughEnable = true;
			}
			
			// A decoding failure, such as a code page that GetEncoding cannot supply, is swallowed
			// and leaves strKanji empty, so nothing visible is added.
			try
			{
				if (bWordChar == true)
				{
                    strKanji = Encoding.GetEncoding(iCodePage).GetString(m_abyStrikeThroughCharcterCode[iLanguageType][iCharacterType]);
				}
				else
				{
					strKanji = "" + (char) (m_abyStrikeThroughCharcterCode[iLanguageType][iCharacterType][0]);
				}
			}
			catch (Exception)
			{
				//---- IGNORE ----
			}
			
			StringWriter strWriter = new StringWriter();
			
			for (int i = 0; i < iStrLength; i ++)
			{
				strWriter.Write(strKanji);
			}

            try
            {
                
                if (bWordChar == true)
                {
                    m_objStrikeThroughData.Append_Kanji(strWriter.ToString(), m_iKanjiSet);
                }
                else
                {
                    m_objStrikeThroughData.Append_Unicode("");
                    m_objStrikeThroughData.Append(strWriter.ToString());
                }
            }
            catch (Exception)
            {
                //---- IGNORE ----
            }
		}
		
		public virtual void  AddStrikeThroughData(byte[] abyData)
		{
			if (abyData == null)
			{
				return ;
			}
			
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			byte[] abyCommand = (byte[]) abyData.Clone();
			
			// When ESC $ is unavailable, GS ! n keeps only its high nibble, which holds the width
			// bits; the low nibble holds the height bits. For example, n = 0x11 becomes 0x10.
			if ((m_bSupported_ESC_Dollar == false) && (abyCommand.Length == 3) && (abyCommand[0] == 0x1d) && (abyCommand[1] == 0x21) && ((abyCommand[2] & 0x0F) != 0))
			{
				abyCommand[2] = (byte) (abyCommand[2] & 0xF0);
			}
			
			// GS B 1 is rewritten to GS B 0, so the overlay never switches reverse printing on.
			if ((abyCommand.Length == 3) && (abyCommand[0] == 0x1d) && (abyCommand[1] == 0x42) && (abyCommand[2] == 0x01))
			{
				abyCommand[2] = 0x00;
			}

			m_objStrikeThroughData.Append(abyCommand);
		}
		
		/// <summary>
		/// Sends ESC t with m_bStrikeThroughCodePageValue only when iCodePage differs from it, then
		/// the buffer, then always ESC t with iCodePage to restore the caller's table. For example,
		/// table value 2 and iCodePage 0 give 1B 74 02, the buffer, then 1B 74 00. With iCodePage
		/// 2, only the trailing 1B 74 02 is added. The restore byte is (byte)iCodePage, so values
		/// above 255 wrap.
		/// </summary>
		public virtual byte[] GetStrikeThroughCommand(int iCodePage)
		{
			if (m_objStrikeThroughData == null)
			{
				return new byte[0];
			}
			
			ByteArray objStrikeThroughData = new ByteArray();
			
			if (iCodePage != m_bStrikeThroughCodePageValue)
			{
				objStrikeThroughData.Append(new byte[]{0x1B, 0x74, m_bStrikeThroughCodePageValue});
			}
			
			objStrikeThroughData.Append(m_objStrikeThroughData.GetBytes());
			
			objStrikeThroughData.Append(new byte[]{0x1B, 0x74, (byte) iCodePage});
			
			return objStrikeThroughData.GetBytes();
		}
		
		/// <summary>
		/// Turning support off drops both buffers and disables every other method. Turning it on
		/// creates nothing until Initialize runs. The field starts false, so no buffers exist
		/// before a call with true.
		/// </summary>
		public virtual void  SetStrikeThroughSupported(bool bEnable)
		{
			m_bStrikeThroughSupported = bEnable;
			
			if (m_bStrikeThroughSupported == false)
			{
				m_objStrikeThroughData = null;
                m_objCopyStrikeThroughData = null;
			}
		}
		
		/// <summary>
		/// Starts a new line in the working buffer, leaving only the line-top command; the saved
		/// copy is untouched.
		/// </summary>
		public virtual void  FlushStrikeThroughData()
		{
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			m_objStrikeThroughData = new UnicodeByteArray();
			
			m_objStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(m_iKanjiMode);

            m_objStrikeThroughData.Append(m_abyLineTopCommand);
		}
		
		/// <summary>
		/// Resets only the saved copy, starting it with the line-top command.
		/// </summary>
		public virtual void  FlushSavedStrikeThroughData()
		{
            if (m_objCopyStrikeThroughData == null)
            {
                return;
            }

			m_objCopyStrikeThroughData = new UnicodeByteArray(0);

            m_objCopyStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
            m_objCopyStrikeThroughData.SetCharacterTable(m_iCharacterTable);
            m_objCopyStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
            m_objCopyStrikeThroughData.SetKanjiMode(m_iKanjiMode);

            m_objCopyStrikeThroughData.Append(m_abyLineTopCommand);
		}
		
		/// <summary>
		/// Snapshots the working buffer's current bytes so that UndoStrikeThroughData can roll back
		/// to this point.
		/// </summary>
		public virtual void  SaveStrikeThroughData()
		{
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			m_objCopyStrikeThroughData = new UnicodeByteArray(m_objStrikeThroughData.GetBytes());
			
			m_objCopyStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objCopyStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objCopyStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objCopyStrikeThroughData.SetKanjiMode(m_iKanjiMode);
		}
		
		/// <summary>
		/// Discards everything added since the last Save or FlushSaved. The copy is non-null here
		/// because both buffers are always created and dropped together.
		/// </summary>
		public virtual void  UndoStrikeThroughData()
		{
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			m_objStrikeThroughData = new UnicodeByteArray(m_objCopyStrikeThroughData.GetBytes());
			
			m_objStrikeThroughData.SetCodePage(m_iStrikeThroughOldCodePage);
			m_objStrikeThroughData.SetCharacterTable(m_iCharacterTable);
			m_objStrikeThroughData.SetInternationalCharset(m_iInternationalCharset);
			m_objStrikeThroughData.SetKanjiMode(m_iKanjiMode);
		}
		
		public virtual int GetCommandLength()
		{
			if (m_objStrikeThroughData == null)
			{
				return 0;
			}

            return m_objStrikeThroughData.Length();
		}
		
		/// <summary>
		/// Writes iCommandParam as a little-endian 16-bit value into the two bytes after the
		/// two-byte command at iOffset, matching the ESC $ nL nH layout of the line-top command; -1
		/// means there is no such command. For example, offset 0 and 300 (0x012C) put 0x2C at byte
		/// 2 and 0x01 at byte 3.
		/// </summary>
		public virtual void  UpdateAlignment(int iOffset, int iCommandParam)
		{
			if (m_objStrikeThroughData == null)
			{
				return ;
			}
			
			if (iOffset != - 1)
			{
				m_objStrikeThroughData.SetAt(iOffset + 2, (iCommandParam) & (0x00FF));
				m_objStrikeThroughData.SetAt(iOffset + 3, (iCommandParam & 0xFF00) >> 8);
			}
		}
		
		public virtual bool GetStrikeThroughProcessingEnable()
		{

			if (m_objStrikeThroughData == null)
			{
				return false;
			}
			
			return true;
		}
		
		protected virtual bool CheckESCStrikeThrough(string strData)
		{
			
			int iStrLength = strData.Length;
			bool bEscCommandFlg = false;
			int iPrint;
			
			while (iStrLength > 0)
			{
				
				iPrint = - 1;
				
				int iStrCommand = - 1;
				
				iStrCommand = strData.LastIndexOf("stC", iStrLength);
				
				if (iStrCommand != - 1)
				{
					iPrint = strData.LastIndexOf("\u001B|", iStrCommand);
					
					if (iPrint != - 1)
					{
						string strPrint = strData.Substring(iPrint + 2, (iStrCommand) - (iPrint + 2));
						
						if (strPrint.Length == 0)
						{
							bEscCommandFlg = true;
							break;
						}
						
						int iCount = 0;
						long iNum = 0;
						
						iCount = 0;
						
						// Parsing stops at the first non-digit or once the value passes
						// 0x7FFFFFFF. The long accumulator keeps that overflow visible, so the
						// range check below rejects it.
						for (; iCount < strPrint.Length; iCount ++)
						{
							if (!char.IsDigit(strPrint[iCount]))
							{
								break;
							}
							
							iNum = iNum * 10 + (int) Char.GetNumericValue(strPrint[iCount]);
							
							if (iNum > 0x7FFFFFFF)
							{
								break;
							}
						}
						
						if ((0 < (iNum)) && ((iNum) <= 0x7FFFFFFF))
						{
							bEscCommandFlg = true;
							break;
						}
					}
				}
				
				iStrLength = iStrCommand;
			}
			
			return bEscCommandFlg;
		}
		protected bool m_bSupported_ESC_Dollar = true;
		protected int m_iStrikeThroughOldCodePage = 437;
		
		protected int LANGUAGE_TYPE_ANK = 0;
		protected int LANGUAGE_TYPE_JPN = 1;
		protected int LANGUAGE_TYPE_SC = 2;
		protected int LANGUAGE_TYPE_TC = 3;
		
		protected int CHARACTER_TYPE_NORMAL = 0;
		protected int CHARACTER_TYPE_HEIGHT = 1;
		protected int CHARACTER_TYPE_SPACE = 2;
		
		/// <summary>
		/// Four rows (ANK, JPN, SC, TC) by three columns (NORMAL, HEIGHT, SPACE). The ANK row holds
		/// single bytes; the other rows hold two-byte sequences, decoded with the row's code page.
		/// </summary>
		protected byte[][][] m_abyStrikeThroughCharcterCode = new byte[][][]{new byte[][] { new byte[]{0xC4}, new byte[]{0xEE}, new byte[]{0x20}}, new byte[][] { new byte[]{0x81, 0x5C}, new byte[]{0x81, 0x51}, new byte[]{0x81, 0x40}}, new byte[][] { new byte[]{0xA9, 0xA4}, new byte[]{0xA3, 0xFE}, new byte[]{0xA1, 0xA1}}, new byte[][] { new byte[]{0xA2, 0x77}, new byte[]{0xA1, 0xC3}, new byte[]{0xA1, 0x40}}};
		
		/// <summary>
		/// Both position bytes start at zero; UpdateAlignment fills them in.
		/// </summary>
		protected byte[] ESC_STRIKE_THROUGH_COMMAND = new byte[]{0x1B, 0x24, 0x00, 0x00};
        protected byte[] m_abyLineTopCommand;

		protected int m_iOrijinalCodePage;
		protected int m_iCharacterTable;
		protected int m_iInternationalCharset;
		protected int m_iKanjiMode;
		protected int m_iKanjiSet;
		protected int m_iTwoByteCharacter;
		
		/// <summary>
		/// Table number sent with ESC t before the overlay. It is 0 unless a head type 1 Initialize
		/// sets it to 2.
		/// </summary>
		protected byte m_bStrikeThroughCodePageValue;
		
		protected bool m_bStrikeThroughMode; //---- SET STRIKE THROUGH ENABLE FLAG ---- 
		protected bool m_bStrikeThroughEnable; //---- GET STRIKE THROUGH COMMAND ANALYZE FLAG ---- 
		protected bool m_bStrikeThroughSupported; //---- GET STRIKE THROUGH COMMAND ANALYZE FLAG ---- 
		
		protected bool m_bHeightDouble; //---- PRINT HEIGHT DOUBLE FLAG ---- 
		
        protected UnicodeByteArray m_objStrikeThroughData;
        protected UnicodeByteArray m_objCopyStrikeThroughData;
		
		protected bool m_bNoFoundStrikeThrough;
		protected int m_iHeadType;
	}
}
