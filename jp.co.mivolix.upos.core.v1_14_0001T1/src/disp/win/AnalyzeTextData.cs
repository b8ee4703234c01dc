using System;
using System.Collections;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	//**********************************************************
	// File Function :  Analyze the character data and save the results to a field.
	// 
	//**********************************************************
	public class AnalyzeTextData
	{
		//********************************************************
		// member definition
		//********************************************************

        // This field saves the multi-byte character's width.
        protected int m_iMultibyteCharWidth = 2;

		// This field shows whether this instance is initialized or not.
		protected bool m_bInitializedInstance; 

		// This field saves current character data's attribute. 
		protected CharacterDataStruct m_objCharacterAttribute; 

		// This field saves the escape sequence's permission to execute. 
		protected CapEscapeSequenceStruct m_objCapEscapeSequence;

		// This field is true when CAP_BM_DISPLAY.
		protected bool m_bDisplayBitmapFlag;

		// This field is true when blink  must be applied to all analyzed data.
		protected bool m_bMustAllBlink;

		// This field is true when reverse must be applied to all analyzed data.
		protected bool m_bMustAllReverse;

        // This field saves the maximum of width. 
        protected int m_iMaxCharacterWidth; 

		// This field saves the view column size of viewport. 
		protected int m_iViewColumns; 

		// This field is ArrayList to save analyzed data. 
		protected ArrayList m_vAnalyzedData = null;


		//***************************************************************************
		// function name	: InitializeInstance
		//
		// outline			: Initialize this instance. 
		//
		// input  parameter	: int iViewColumns
		//					:		The viewcolumns of viewport.
		//					: CapEscapeSequenceStruct objCapEscapeSequence
		//					:		The object to save permission to execute escape sequence.
		//								
		// output parameter	: nothing																				
		//
		// return value		: nothing
		//***************************************************************************
		public virtual void InitializeInstance(int iViewColumns, 
			CapEscapeSequenceStruct objCapEscapeSequence)
		{
			// Check the parameter value. 
			if (iViewColumns <= 0) 
			{
				// Zero or negative columns are rejected here, so the viewport width check in the
				// analysis loops can always compare against a positive bound.
				throw new IllegalParameterException(
					1004, "iViewColumns");
			}
			if(objCapEscapeSequence == null) 
			{
				throw new IllegalParameterException(
					1004, "objCapEscapeSequence");
			}

			// Check whether this instance is initialized or not. 
			if (m_bInitializedInstance) 
			{
				// A second call without FinalizeInstance is refused, so the column count and
				// escape permissions cannot be swapped silently while an instance is in use.
				throw new DisplayWindowException(
					12, 
					"The instance is already initialized.");
			}

			// Set the value. 
			m_iViewColumns = iViewColumns;
			// The permission object is held by reference, so later changes made through its
			// setters take effect on the next analysis without another call here.
			m_objCapEscapeSequence = objCapEscapeSequence;

			// Execute the reset of all member field. 
			ResetAllValue();

			// Set this instance is already initialized. 
			m_bInitializedInstance = true;
		} 

		//***************************************************************************
		// function name	: FinalizeInstance
		//
		// outline			: Finalize this instance. 
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		public virtual void FinalizeInstance() 
		{
			// Initialize all member field.
			ResetAllValue();

			// Initialize the member field. 
			m_vAnalyzedData = null;
			// Clearing these fields together with the flag means every public analysis call fails
			// in CheckInitialized until InitializeInstance is called again.
			m_iViewColumns = 0;
			m_objCapEscapeSequence = null;
			// After this the attribute getter returns null until the next analysis stores a new
			// attribute object.
			m_objCharacterAttribute = null;

			// Set the status of instance to un-initialized.
			m_bInitializedInstance = false;
		}

		//***************************************************************************
		// function name	: GetCharacterAttribute
		//
		// outline			: Get the character attribute.
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: CharacterDataStruct :
		//							The object to store the character attribute.
		//***************************************************************************
		public virtual CharacterDataStruct GetCharacterAttribute() 
		{
			// This is the same object that escape sequences changed during the last analysis, so
			// it holds the blink, reverse, bold and size state left at the end of that text.
			return m_objCharacterAttribute;
		}

		//***************************************************************************
		// function name	: GetDisplayBitmapFlag
		//
		// outline			: Get the CAP_BM_DISPLAY's status.
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: bool : true : CAP_BM_DISPLAY
		//						 false : not CAP_BM_DISPLAY
		//***************************************************************************
		public virtual bool GetDisplayBitmapFlag() 
		{
			return m_bDisplayBitmapFlag;
		}

		//***************************************************************************
		// function name	: GetMustAllBlink
		//
		// outline			: Get the blink applying request to all analyzed data.
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: bool : true : apply blink to all analyzed data
		//						 false : not apply blink to all analyzed data
		//***************************************************************************
		public virtual bool GetMustAllBlink() 
		{
			// Only the attribute argument of the last analysis sets this flag to true; an inline
			// blink sequence also sets it, and a normal sequence clears it only when the argument
			// had no blink bit.
			return m_bMustAllBlink;
		}

		//***************************************************************************
		// function name	: GetMustAllReverse
		//
		// outline			: Get the reverse applying request to all analyzed data.
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: bool : true : apply reverse to all analyzed data
		//						 false : not apply reverse to all analyzed data
		//***************************************************************************
		public virtual bool GetMustAllReverse() 
		{
			return m_bMustAllReverse;
		}

		//***************************************************************************
		// function name	: SetCapEscapeSequence
		//
		// outline			: Set the escape sequence's permission to execute.
		//
		// input  parameter	: CapEscapeSequenceStruct objCapEscapeSequence 
		//					:		The object to save permission to execute escape sequence.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		public virtual void SetCapEscapeSequence(
			CapEscapeSequenceStruct objCapEscapeSequence) 
		{
			if(objCapEscapeSequence == null) 
			{
				throw new IllegalParameterException(
					1004, "objCapEscapeSequence");
			}
			// Only null is rejected here; the initialized state is not checked, so the permissions
			// can be replaced before InitializeInstance or between analyses.
			m_objCapEscapeSequence = objCapEscapeSequence;
		}

        //***************************************************************************
        // function name	: SetMultibyteCharWidth
        //
        // outline			: Set the width of multi-byte character to analyze.
        //
        // input  parameter	: int
        //					:
        // output parameter	: none
        //
        // return value		: none
        //***************************************************************************
        public virtual void SetMultibyteCharWidth(int iWidth)
        {
            // Multi-byte character means a character that has more than 1 width.
            // The Multi-Byte character must be full-width .

            if ((iWidth < 0) || ( iWidth % 2 != 0))
            {
                // Only even, non-negative widths are accepted, because the loops use half this
                // value as the column width of a multi-byte character; for example 4 gives each
                // byte a width of 2, and 0 gives a width of 0.
                throw new IllegalParameterException(1004,
                    "iWidth");
            }
            // Set the value.
            m_iMultibyteCharWidth = iWidth;

        }

		//***************************************************************************
		// function name	: AnalyzeData
		//
		// outline			: Analyze the specified character data.
		//
		// input  parameter	: string strData 
		//					:		The character data to analyze. 
		//					: int iAttribute 
		//					:		The attribute of character data.
		//					: CharacterDataStruct objAttribute 
		//					:		The character attribute data.
		//								
		// output parameter	: nothing
		//
		// return value		: ArrayList :
		//						The clone of ArrayList to save the analyzed result.
		//***************************************************************************
		public virtual ArrayList AnalyzeData(
			string strData, int iAttribute, CharacterDataStruct objAttribute) 
		{
			// The whole string is analysed from index zero; a null string throws a
			// NullReferenceException here, before the parameter check can report it.
			return AnalyzeData(strData, iAttribute, 0, strData.Length, objAttribute);
		}

		//***************************************************************************
		// function name	: AnalyzeData_UTF8
		//
		// outline			: Analyze the specified character data.
		//
		// input  parameter	: string strData :The character data to analyze. 
		//					: int iAttribute : The attribute of character data.
		//					: CharacterDataStruct objAttribute : The character attribute data.
		//					: int iLayoutMode : The layout mode.
		//					: ArrayList vPriorityFontList : The font order list.
		//								
		// output parameter	: nothing
		//
		// return value		: ArrayList :
		//						The clone of ArrayList to save the analyzed result.
		//***************************************************************************
		public virtual ArrayList AnalyzeData_UTF8(
			string strData, int iAttribute, CharacterDataStruct objAttribute, int iLayoutMode, ArrayList vPriorityFontList) 
		{
			// Like the non-UTF-8 overload, this reads strData.Length before any null check takes
			// place.
			return AnalyzeData_UTF8(strData, iAttribute, 0, strData.Length, objAttribute, iLayoutMode, vPriorityFontList);
		}

		//***************************************************************************
		// function name	: AnalyzeData
		//
		// outline			: Analyze the specified character data.
		//
		// input  parameter	: string strData 
		//					:		The character data to analyze. 
		//					: int iAttribute 
		//					:		The attribute of character data.
		//					: int iOffset 
		//					:		The offset of character index in command buffer.
		//					: int iLength 
		//					:		The length of converting character.
		//					: CharacterDataStruct objAttribute 
		//					:		The character attribute data.
		//								
		// output parameter	: nothing
		//
		// return value		: ArrayList :
		//						The clone of ArrayList to save the analyzed result.
		//***************************************************************************
		public virtual ArrayList AnalyzeData(string strData, 
			int iAttribute, 
			int iOffset, 
			int iLength, 
			CharacterDataStruct objAttribute) 
		{
			// Check the paarameter.
			CheckAnalyzeDataParam(strData, iAttribute, iOffset, iLength, objAttribute);

			// Check whether this instance is already initialized or not.
			CheckInitialized();

			// Save the character attribute into member field.
			m_objCharacterAttribute = objAttribute;

			/////////////////////////////////////////////////////////////////
			// Anaylze the character data.
			/////////////////////////////////////////////////////////////////
			// Save below values into member field.
			int iCmdLength = iLength;
			// When offset and length cover the whole string the original string is used as it is;
			// any other range is first copied into a new string, so every index below counts from
			// zero.
			string strCmdBuff = strData;
			int iChar = 0;
			byte[] abyEncodedArray = null;

			// Reset all member field values. 
			ResetAllValue();

            // Convert the attribute data (backward compatibility 0.90)
			int iCmdAttribute = ConvertAttributes(iAttribute, true); 

			// Check the attribute data.
			CheckAttributeParam(iCmdAttribute);

			// A nonzero offset combined with a length equal to the whole string cannot get here,
			// because the range check requires offset plus length to be no more than the string
			// length.
			if (iLength != strData.Length) 
			{
				strCmdBuff = new string(strData.ToCharArray(), iOffset, iLength);
				iCmdLength = strCmdBuff.Length;
			}

			/////////////////////////////////////////////////////////////////
			// Loop for analysis.
			/////////////////////////////////////////////////////////////////
			int iCount = 0;
            
            // Backup current offset.
			int iCurOffset = iChar;

			// This field saves current character data.
			CharacterDataStruct objCurrentCharacter = null; 

			// This field saves number of bytes after encoding.
			int iMultibyteSize = 0;

			// Analyze while offset is within the length of strData.
			while (iChar < iCmdLength) 
			{
				// Reset the number of character to be updated.
				iCount = 0;	
				
			    // Backup current offset.
				iCurOffset = iChar;

				// Generate a copy of current attribute data.
				objCurrentCharacter = (CharacterDataStruct)
                  m_objCharacterAttribute.Clone();

				///////////////////////////////////////
				// Analyze a character.
				///////////////////////////////////////
				// Check escape sequence.
				if (strCmdBuff[iChar] == Convert.ToChar(0x1b)) 
				{
					// Read the escape sequence and update offset.
					iCurOffset = AnalyzeEscapeSequence(
						strCmdBuff, iCmdAttribute, iChar);
					// The escape analyser always returns an offset past the ESC character, at
					// least one more than iChar, so the loop keeps moving forward.
					iChar = iCurOffset;
				}
				else 
				{
					// Check return.
					if (strCmdBuff[iChar] == Constants.CHAR_CR) 
					{
						// In this overload only CR can reach the return check, so a lone LF is
						// encoded and stored as an ordinary character.
						iCurOffset = AnalyzeReturn(strCmdBuff, iChar);
						if (iCurOffset != iChar) 
						{
							// Save the values into a instance of CharacterDataStruct. 
							objCurrentCharacter.SetCharData(Constants.CHAR_LF);

							// Save the instance of CharacterDataStruct into ArrayList.
							AddCharacterDataStruct(objCurrentCharacter);

							// Update offset.
							iChar = iCurOffset;
							// A CR that is not directly followed by LF leaves the offset
							// unchanged, so it falls through and is encoded as a normal character;
							// a CR LF pair becomes one record that holds the LF code.
							continue;
						}
					}

					// Analyze in character data unit.
					// Encode a character to byte array.
					abyEncodedArray = GetEncodedData(
						strCmdBuff, 
						iChar, 
						m_objCharacterAttribute.GetCharacterSet());

                    // Get the byte array size.
                    iMultibyteSize = abyEncodedArray.Length;
                    
                    // Set character width to half or full.
                    if ( iMultibyteSize > 1)
                    {
                        // For example, with the default multi-byte width of 2, every record of a
                        // double-byte character gets a width of 1.
                        objCurrentCharacter.SetCharWidth(m_iMultibyteCharWidth / 2);
                    }

					// Loop to save the byte array data.
					for (int i = 0; i < iMultibyteSize; i++) 
					{
						// Save the information into a local instance of CharacterDataStruct.
						objCurrentCharacter.SetCharLength(iMultibyteSize);
						// Each byte of a multi-byte character becomes its own record, numbered
						// from 1, and all of them share the same length and attributes.
						objCurrentCharacter.SetMultiBytePosition(i + 1);
						objCurrentCharacter.SetCharData(abyEncodedArray[i]);

                        // This branch writes back the mode the clone already has, or else switches
                        // to normal mode, so a standard-mode attribute carries over unchanged.
                        if (objCurrentCharacter.GetStandardMode() == AttributeConst.STANDARD_MODE)
                        {
                            objCurrentCharacter.SetStandardMode(AttributeConst.STANDARD_MODE);
                        }
                        else
                        {
                            objCurrentCharacter.SetStandardMode(AttributeConst.NORMAL_MODE);
                        }

						// Check whether the character data is within the viewport limit.
						if (CheckViewportLimit(objCurrentCharacter) == false) 
						{
							// ***** There is a character data value out of the 
							// ***** viewport limit value.
							throw new DisplayWindowException(
								42, 
								"The width of the view port is too narrow " +
								"to indicate the specified character."); 
						}

						// Save the information into a instance of CharacterDataStruct.
						AddCharacterDataStruct(objCurrentCharacter);
					}
					// Update analyzed count.
					iCount += 1;
					// One string character is used per step, whatever its encoded byte count.
					iChar += iCount;
				}
			}
			// A shallow copy of the list is returned, so the caller can add or remove entries
			// without changing m_vAnalyzedData, although the records in it are shared with that
			// list.
			return (ArrayList)m_vAnalyzedData.Clone();
		}
		//***************************************************************************
		// function name	: IsFullWidthChar
		//
		// outline			: Check if the specified character has full width.
		//
		// input  parameter	: abyEncodedArray : The value of character code
		//					: vPriorityFontList : The priority font order list
		//								
		// output parameter	: nothing
		//
		// return value		: bool
		//							true : the specified character has full width
		//							false : the specified character does not have full width
		//***************************************************************************
		protected virtual bool IsFullWidthChar(byte[] abyEncodedArray, ArrayList vPriorityFontList) 
		{
			// Returns true only when the first font in priority order that gives this code a
			// nonzero width marks it as full width; codes found in no table count as half width.
			bool bRet = false;
			long lCharCode = 0;		//character code
			long[,] allCharWidthTable = null;
			long lDisplayWidth = 0;
			bool bExitsCharTable = false;

			//get CharCode
			for (int i = abyEncodedArray.Length - 1; i >= 0; i--)
			{
				// The bytes are read big-endian into one number; for example the bytes 0xE3 0x81
				// 0x82 give 0xE38182.
				lCharCode += (long)abyEncodedArray[i] << ((abyEncodedArray.Length - i - 1) * 8);
			}

			//get allCharWidthTable
			for (int i = 0; i < vPriorityFontList.Count; i++)
			{
				// The cast requires every entry of vPriorityFontList to be a boxed int; any other
				// type throws InvalidCastException.
				allCharWidthTable = GetCharacterHalfWideTable((int)vPriorityFontList[i]);

				for (int j = 0; j < allCharWidthTable.GetLength(0); j++)
				{
					long lCheckCharCode = allCharWidthTable[j, 0];
					long lCheckCharEnd = allCharWidthTable[j, 1];
					// order by asc and exit if match char code.
					if (lCheckCharCode > lCharCode)
					{
						// The tables must be sorted by ascending start code, because the search
						// stops at the first range that starts above the code.
						break;
					}
					if (lCheckCharCode <= lCharCode && lCharCode <= lCheckCharEnd)
					{
						lDisplayWidth = allCharWidthTable[j, 2];
						// A width of zero in a matching range does not end the search, so a
						// lower-priority font can still supply a width for the same code.
						if (lDisplayWidth != 0)
						{
							bExitsCharTable = true;
							break;
						}
					}
				}
				if (bExitsCharTable) break;
			}

			switch (lDisplayWidth)
			{
				case CharacterHalfWideTableConst.RESULT_FULL_WIDTH_CHARACTER: //	Full width character
					bRet = true;
					break;
				case CharacterHalfWideTableConst.RESULT_HALF_WIDTH_CHARACTER: //	Half width character
					bRet = false;
					break;
				case 0: //not exits in table of character
					bRet = false;
					break;
				default:
					bRet = false;
					break;
			}

			return bRet;
		}

		//***************************************************************************
		// function name	: GetCharacterHalfWideTable
		//
		// outline			: Get the character width table of the specified font.
		//
		// input  parameter	: iPriorityFont : The character set
		//								
		// output parameter	: nothing
		//
		// return value		: long[,] : array of charactercode and char width.
		//***************************************************************************
		protected virtual long[,] GetCharacterHalfWideTable(int iPriorityFont)
		{
			long[,] allCharWidthTable = null;

			switch (iPriorityFont)
			{
				case PriorityFontConst.FONT_ANK:		//kAnk
					allCharWidthTable = CharacterHalfWideTableConst.ANK_UTF8_CHAR_WIDTH_TABLE;
					break;
				case PriorityFontConst.FONT_JP:		//kJp
					allCharWidthTable = CharacterHalfWideTableConst.JP_UTF8_CHAR_WIDTH_TABLE;
					break;
				case PriorityFontConst.FONT_SC:		//kSc
					allCharWidthTable = CharacterHalfWideTableConst.SC_UTF8_CHAR_WIDTH_TABLE;
					break;
				case PriorityFontConst.FONT_TC:		//kTc
					allCharWidthTable = CharacterHalfWideTableConst.TC_UTF8_CHAR_WIDTH_TABLE;
					break;
				case PriorityFontConst.FONT_KO:		//kKo
					allCharWidthTable = CharacterHalfWideTableConst.KO_UTF8_CHAR_WIDTH_TABLE;
					break;
				default: //do nothing.
					// An unknown font number gives an empty table, so that font contributes no
					// width and the search moves on to the next font.
					allCharWidthTable = new long[0, 0];
					break;
			}

			return allCharWidthTable;
		}

		//***************************************************************************
		// function name	: AnalyzeData_UTF8
		//
		// outline			: Analyze the specified character data.
		//
		// input  parameter	: string strData 
		//					:		The character data to analyze. 
		//					: int iAttribute 
		//					:		The attribute of character data.
		//					: int iOffset 
		//					:		The offset of character index in command buffer.
		//					: int iLength 
		//					:		The length of converting character.
		//					: CharacterDataStruct objAttribute 
		//					:		The character attribute data.
		//					: int iLayoutMode :The layout mode.
		//					: ArrayList vPriorityFontList :The font order list.
		//								
		// output parameter	: nothing
		//
		// return value		: ArrayList :
		//						The clone of ArrayList to save the analyzed result.
		//***************************************************************************
		public virtual ArrayList AnalyzeData_UTF8(string strData, 
			int iAttribute, 
			int iOffset, 
			int iLength, 
			CharacterDataStruct objAttribute, int iLayoutMode, ArrayList vPriorityFontList) 
		{
			// Check the paarameter.
			CheckAnalyzeDataParam(strData, iAttribute, iOffset, iLength, objAttribute);

			// Check whether this instance is already initialized or not.
			CheckInitialized();

			// Save the character attribute into member field.
			m_objCharacterAttribute = objAttribute;

			/////////////////////////////////////////////////////////////////
			// Anaylze the character data.
			/////////////////////////////////////////////////////////////////
			// Save below values into member field.
			int iCmdLength = iLength;
			string strCmdBuff = strData;
			int iChar = 0;
			byte[] abyEncodedArray = null;

			// Reset all member field values. 
			ResetAllValue();

			// Convert the attribute data (backward compatibility 0.90)
			int iCmdAttribute = ConvertAttributes(iAttribute, true); 

			// Check the attribute data.
			CheckAttributeParam(iCmdAttribute);

			if (iLength != strData.Length) 
			{
				// As in the other overload, only a partial range is copied, so later indexes are
				// relative to the start of that range.
				strCmdBuff = new string(strData.ToCharArray(), iOffset, iLength);
				iCmdLength = strCmdBuff.Length;
			}

			/////////////////////////////////////////////////////////////////
			// Loop for analysis.
			/////////////////////////////////////////////////////////////////
			int iCount = 0;
            
            // Backup current offset.
			int iCurOffset = iChar;

			// This field saves current character data.
			CharacterDataStruct objCurrentCharacter = null; 

			// This field saves number of bytes after encoding.
			int iMultibyteSize = 0;

			// Analyze while offset is within the length of strData.
			while (iChar < iCmdLength) 
			{
				// Reset the number of character to be updated.
				iCount = 0;	
				
			    // Backup current offset.
				iCurOffset = iChar;

				// Generate a copy of current attribute data.
				objCurrentCharacter = (CharacterDataStruct)
					m_objCharacterAttribute.Clone();

				///////////////////////////////////////
				// Analyze a character.
				///////////////////////////////////////
				// Check escape sequence.
				if (strCmdBuff[iChar] == Convert.ToChar(0x1b)) 
				{
					// Read the escape sequence and update offset.
					iCurOffset = AnalyzeEscapeSequence(
						strCmdBuff, iCmdAttribute, iChar);
					iChar = iCurOffset;
				}
				else 
				{
					// Check return.
					if ((strCmdBuff[iChar] == Constants.CHAR_LF) 
						|| (strCmdBuff[iChar] == Constants.CHAR_CR)) 
					{
						// In this overload both LF and CR are checked; LF, LF CR and CR LF each
						// become one line-break record, while a lone CR still falls through as a
						// normal character.
						iCurOffset = AnalyzeReturn(strCmdBuff, iChar);
						if (iCurOffset != iChar) 
						{
							// Save the values into a instance of CharacterDataStruct. 
							objCurrentCharacter.SetCharData_UTF8(new byte[]{Constants.CHAR_LF});
							// The string form of a line-break record is a single backslash
							// character, not the line-break character.
							objCurrentCharacter.SetCharStringData("\\");

							// Save the instance of CharacterDataStruct into ArrayList.
							AddCharacterDataStruct(objCurrentCharacter);

							// Update offset.
							iChar = iCurOffset;
							continue;
						}
					}

					// Analyze in character data unit.
					//surrogate pair
					int iSurrogate = 0;
					// Only the current char is tested; a high surrogate makes the step take two
					// chars. A low surrogate with no high surrogate before it is still counted as
					// two chars, so the next char is skipped.
					if (Char.IsSurrogate(strCmdBuff[iCurOffset]))
					{
						iSurrogate = 1;
					}

					// Encode a character to byte array.
					abyEncodedArray = GetEncodedData_UTF8(
						strCmdBuff, 
						iChar, 
						m_objCharacterAttribute.GetCharacterSet(),
						iSurrogate);

					// Get the byte array size.
					iMultibyteSize = abyEncodedArray.Length;

					// Set character width to half or full.
					if ( iMultibyteSize > 1 )
					{
						// This width is overwritten a few lines below by the full-width or
						// half-width decision, so it has no effect on the stored record.
						objCurrentCharacter.SetCharWidth(m_iMultibyteCharWidth / 2);
					}

					//Judge by character font of priority, whether it is 1 byte character or 2 byte character
					bool bIsFullWidthChar = this.IsFullWidthChar(abyEncodedArray, vPriorityFontList);

					// Save the information into a local instance of CharacterDataStruct.
					objCurrentCharacter.SetCharLength(iMultibyteSize);
					// In this path the width comes from the font tables, not from the number of
					// UTF-8 bytes; a 3-byte character that is not found in any table is stored
					// with width 1.
					objCurrentCharacter.SetIsFullChar(bIsFullWidthChar);

					// Unlike the non-UTF-8 path, the layout mode comes from the caller and not
					// from the cloned attribute.
					if (iLayoutMode == AttributeConst.STANDARD_MODE)
					{
						objCurrentCharacter.SetStandardMode(AttributeConst.STANDARD_MODE);
					}
					else
					{
						objCurrentCharacter.SetStandardMode(AttributeConst.NORMAL_MODE);
					}

					if (bIsFullWidthChar) //full width character
					{
						// Set the number of id code
						objCurrentCharacter.SetInternalStringLength(2);
						objCurrentCharacter.SetCharWidth(2);
						objCurrentCharacter.SetCharLength(2); //the information is Useless. Only set for display.
					}
					else //half width character
					{
						// Set the number of id code
						objCurrentCharacter.SetInternalStringLength(1);
						objCurrentCharacter.SetCharWidth(1);
						objCurrentCharacter.SetCharLength(1); //the information is Useless. Only set for display.
					}
					objCurrentCharacter.SetMultiBytePosition(1);

					byte[] data = null;
					data = new byte[iMultibyteSize];
					for (int i = 0; i < iMultibyteSize; ++i)
					{
						data[i] = abyEncodedArray[i];
					}
					objCurrentCharacter.SetCharData_UTF8(data);
					// Only the first char is stored as the string form, so for a surrogate pair
					// only the high surrogate is kept, while the UTF-8 bytes hold the complete
					// character.
					objCurrentCharacter.SetCharStringData(strCmdBuff.Substring(iChar, 1));

					// Check whether the character data is within the viewport limit.
					if (CheckViewportLimit_UTF8(objCurrentCharacter) == false) 
					{
						// ***** There is a character data value out of the 
						// ***** viewport limit value.
						throw new DisplayWindowException(
							42, 
							"The width of the view port is too narrow " +
							"to indicate the specified character."); 
					}

					// Save the information into a instance of CharacterDataStruct.
					AddCharacterDataStruct(objCurrentCharacter);

					// Update analyzed count.
					iCount += 1 + iSurrogate;
					// The step is 2 for a surrogate pair and 1 for any other char.
					iChar += iCount;
				}
			}
			return (ArrayList)m_vAnalyzedData.Clone();
		}

		//***************************************************************************
		// function name	: ConvertAttributes
		//
		// outline			: Convert the attribute from version 0.90's value to 1.0's. 
		//
		// input  parameter	: int iAttributes 
		//					:		Attribute indicating the character format.
		//					: bool bConvertToOriginalValue 
		//					:		Whether convert to  0.90 value.
		//								
		// output parameter	: nothing
		//
		// return value		: int 
		//						The attribute value after convert.
		//***************************************************************************
		public virtual int ConvertAttributes(
			int iAttributes, bool bConvertToOriginalValue)
		{
			// Only the blink and reverse bits are translated; any other bit in the input is
			// dropped from the result.
			int iConvert = 0;

            // Judge convert mode
            if (bConvertToOriginalValue) 
            {
                // Twist the bit of blink and reverse
                if ((iAttributes & DisplayConst.DISP_DD_ATTR_BLINK) != ConstValue.VALUE_ZERO) 
                {
                    iConvert |= AttributeConst.H_ATTRIBUTE_BLINK;
                }
                if ((iAttributes & DisplayConst.DISP_DD_ATTR_REVERSE) != ConstValue.VALUE_ZERO) 
                {
                    iConvert |= AttributeConst.H_ATTRIBUTE_REVERSE;
                }
            }
            else 
            {
                // Use 0.90's value  
                if ((iAttributes & AttributeConst.H_ATTRIBUTE_BLINK) != ConstValue.VALUE_ZERO) 
                {
                    iConvert |= DisplayConst.DISP_DD_ATTR_BLINK;
                }
                if ((iAttributes & AttributeConst.H_ATTRIBUTE_REVERSE) != ConstValue.VALUE_ZERO) 
                {
                    iConvert |= DisplayConst.DISP_DD_ATTR_REVERSE;
                }
            }

            return iConvert;
        }

		//***************************************************************************
		// function name	: AddCharacterDataStruct
		//
		// outline			: Add a character data.
		//
		// input  parameter	: CharacterDataStruct objCharacterData:
		//							The character data to add.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void AddCharacterDataStruct(
			CharacterDataStruct objCharacterData) 
		{
			// Check whether need to instantiate member field or not.
			if (m_vAnalyzedData == null) 
			{
                // ResetAllValue already creates this list before every analysis, so this branch
                // only matters if the method is called outside an analysis.
                m_vAnalyzedData = 
                    new ArrayList(ConstValue.ARRAY_LIST_INITIAL_CAPACITY); 
			}

			// Set the data structure type. 
			objCharacterData.SetDataType(HeaderConst.DATA_TYPE_CHAR);

			// Add into the ArrayList.
            m_vAnalyzedData.Add(objCharacterData.Clone()); 
		}

		//***************************************************************************
		// function name	: AddImageDataStruct
		//
		// outline			: Add a ImageDataStruct.
		//
		// input  parameter	: ImageDataStruct objImageData
		//							The character data to add.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void AddImageDataStruct(ImageDataStruct objImageData) 
		{
			if (m_vAnalyzedData == null) 
			{
				m_vAnalyzedData = new ArrayList(ConstValue.ARRAY_LIST_INITIAL_CAPACITY); 
			}

			// Set the data structure type. 
			objImageData.SetDataType(HeaderConst.DATA_TYPE_IMAGE);

			// Add into the ArrayList.
			m_vAnalyzedData.Add(objImageData.Clone()); 
		}

		//***************************************************************************
		// function name	: CheckAttributeParam
		//
		// outline			: Check the attribute data.
		//
		// input  parameter	: int iAttribute :
		//							The character attribute data.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void CheckAttributeParam(int iAttribute) 
		{
			// Check  whether blink and reverse are applied to all data or not.
			if ((iAttribute & AttributeConst.H_ATTRIBUTE_BLINK) != ConstValue.VALUE_ZERO) 
			{
				// Setting the flags here also sets the current attribute, so the attribute
				// argument decides the starting blink and reverse state before any inline escape
				// sequence is read.
				SetBlinkAttribute(true);
			}
			else 
			{
				SetBlinkAttribute(false);
			}

			if ((iAttribute & AttributeConst.H_ATTRIBUTE_REVERSE) 
				!= ConstValue.VALUE_ZERO) 
			{
				SetReverseAttribute(true);
			}
			else 
			{
				SetReverseAttribute(false);
			}
		}

		//***************************************************************************
		// function name	: SetBlinkAttribute
		//
		// outline			: Set the blink attribute.
		//
		// input  parameter	: bool bBlinkAttribute :
		//							blink attribute value.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void SetBlinkAttribute(bool bBlinkAttribute) 
		{
			// Set the value into the character attribute.
			m_objCharacterAttribute.SetBlinkAttribute(bBlinkAttribute);

			// Save the value in the member field.
			m_bMustAllBlink = bBlinkAttribute;
		}

		//***************************************************************************
		// function name	: SetReverseAttribute
		//
		// outline			: Set the reverse attribute.
		//
		// input  parameter	: bool bReverseAttribute :
		//							reverse attribute value.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual  void SetReverseAttribute(bool bReverseAttribute) 
		{
			// Set the value into the character attribute.
			m_objCharacterAttribute.SetReverseAttribute(bReverseAttribute);

			// Save the value in the member field.
			m_bMustAllReverse = bReverseAttribute;
		}

		//***************************************************************************
		// function name	: SetBoldAttribute
		//
		// outline			: Set the bold attribute.
		//
		// input  parameter	: bool bBoldAttribute :
		//							bold attribute value.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void SetBoldAttribute(bool bBoldAttribute) 
		{
			// Set the value into the character attribute.
			m_objCharacterAttribute.SetBoldAttribute(bBoldAttribute);
		}

		//***************************************************************************
		// function name	: SetNormalAttribute
		//
		// outline			: Set the normal character attribute.
		//
		// input  parameter	: int iAttribute :
		//							blink attribute for hardware layer.
		//		
		// output parameter	: nothing
		//
		// return value		: nothing	
		//***************************************************************************
		protected virtual void SetNormalAttribute(int iAttribute) 
		{
			// Check whether blink attribute must be applied to all analyzed data. 
			if ((iAttribute & AttributeConst.H_ATTRIBUTE_BLINK) == ConstValue.VALUE_ZERO) 
			{
				// Set the blink attribute to OFF.
				SetBlinkAttribute(false);
			}
			// Check whether reverse attribute must be applied to all analyzed data. 
			if ((iAttribute & AttributeConst.H_ATTRIBUTE_REVERSE) == ConstValue.VALUE_ZERO) 
			{
				// Set the reverse attribute to OFF.
				SetReverseAttribute(false);
			}

		    // Turn off the bold, vertical and horizontal attribute for normal.
			SetBoldAttribute(false);

            // Set the vertical and horizontal to normal. 
			SetCharacterRate(AttributeConst.CHARACTER_RATE_NORMAL, 
				AttributeConst.CHARACTER_RATE_NORMAL);
		}

		//***************************************************************************
		// function name	: SetCharacterRate
		//
		// outline			: Set the character rate.
		//
		// input  parameter	: int iESCHolizontal :
		//							Setting value of AttributeConst.CAP_ESC_HOLIZONTAL.
		//					: int iESCVertical :
		//							Setting value of AttributeConst.CAP_ESC_VERTICAL.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing	
		//***************************************************************************
		protected virtual void SetCharacterRate(
			int iESCHolizontal, int iESCVertical) 
		{
			// Save the parameter
			int iVerticalSize = iESCVertical;
			// The rate -1 passed by the single-axis escape sequences leaves that axis unchanged,
			// assuming it equals CHARACTER_RATE_DO_NOTHING.
			int iHorizontalSize = iESCHolizontal;

			// Check the condition for iESCVertical
			if (iVerticalSize != AttributeConst.CHARACTER_RATE_DO_NOTHING) 
            {
				// Values are limited to the range from normal up to the maximum allowed by the
				// escape permissions; for example, with a maximum of 2 a requested 4 becomes 2.
				if ((iVerticalSize < AttributeConst.CHARACTER_RATE_NORMAL) 
					|| (iVerticalSize > m_objCapEscapeSequence.GetESCVerticalRate())) 
				{
					if (iVerticalSize < AttributeConst.CHARACTER_RATE_NORMAL) 
					{
						iVerticalSize = AttributeConst.CHARACTER_RATE_NORMAL;
					} 
					else if (iVerticalSize > m_objCapEscapeSequence.GetESCVerticalRate()) 
					{
						iVerticalSize = m_objCapEscapeSequence.GetESCVerticalRate();
					}
				}
			}

			// Check the condition for iESCHolizontal 
			if (iHorizontalSize != AttributeConst.CHARACTER_RATE_DO_NOTHING) 
            {
				if ((iHorizontalSize < AttributeConst.CHARACTER_RATE_NORMAL) 
					|| (iHorizontalSize > m_objCapEscapeSequence.GetESCHorizontalRate())) 
				{
					if (iHorizontalSize < AttributeConst.CHARACTER_RATE_NORMAL) 
					{
						iHorizontalSize = AttributeConst.CHARACTER_RATE_NORMAL;
					} 
					else if (iHorizontalSize > m_objCapEscapeSequence.GetESCHorizontalRate()) 
					{
						iHorizontalSize = m_objCapEscapeSequence.GetESCHorizontalRate();
					}
				}
			}

			// Check whether the value do nothing or not.
			if (iVerticalSize != AttributeConst.CHARACTER_RATE_DO_NOTHING) 
			{
				// Check whether set the standard rate(x1)
				// or not indicated by ESC "v" 0.
				if (iVerticalSize == AttributeConst.CHARACTER_RATE_ZERO) 
				{
					// Depending on the constants, the clamp above may already have lifted a zero
					// rate to normal, in which case this check does not change the value.
					iVerticalSize = AttributeConst.CHARACTER_RATE_NORMAL;
				}

				// Set the vertical size into the character attribute value.
				m_objCharacterAttribute.SetHeightRate(iVerticalSize);
			}
			// Check whether the value do nothing or not.
			if (iHorizontalSize != AttributeConst.CHARACTER_RATE_DO_NOTHING) 
			{
				// Check whether set the standard rate(x1) 
				// or not indicated by ESC "h" 0.
				if (iHorizontalSize == AttributeConst.CHARACTER_RATE_ZERO) 
				{
					iHorizontalSize = AttributeConst.CHARACTER_RATE_NORMAL;
				}

				// Set the horizontal size into the character attribute value.
				m_objCharacterAttribute.SetWidthRate(iHorizontalSize);
			}
		}

		//***************************************************************************
		// function name	: ConvertESCC
		//
		// outline			: Convert ESC | c values.
		//
		// input  parameter	: int iESCValue :
		//							The escape value.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing	
		//***************************************************************************
		protected virtual void ConvertESCC(int iESCValue) 
		{
			// Values below the first size code are raised to it and values above the last are
			// lowered to it, so an out-of-range ESC c value still selects one of the four size
			// combinations.
			int iValue = iESCValue;

			// Check the value range.
            if (iValue < AttributeConst.CHARACTER_RATE_Cx1)
            {
                iValue = AttributeConst.CHARACTER_RATE_Cx1;
            }
            else if (iValue > AttributeConst.CHARACTER_RATE_Cx4)
            {
                iValue = AttributeConst.CHARACTER_RATE_Cx4;
            }

			// Set the each value depending on the contained value.
			switch (iValue) 
			{
				case AttributeConst.CHARACTER_RATE_Cx1:
					// var x1,y1
					SetCharacterRate(
						AttributeConst.CHARACTER_RATE_NORMAL, 
						AttributeConst.CHARACTER_RATE_NORMAL);
					break;
				case AttributeConst.CHARACTER_RATE_Cx2:
					// var x2,y1
					SetCharacterRate(
						AttributeConst.CHARACTER_RATE_DOUBLE, 
						AttributeConst.CHARACTER_RATE_NORMAL);
					break;
				case AttributeConst.CHARACTER_RATE_Cx3:
					// var x1,y2
					SetCharacterRate(
						AttributeConst.CHARACTER_RATE_NORMAL, 
						AttributeConst.CHARACTER_RATE_DOUBLE);
					break;
				case AttributeConst.CHARACTER_RATE_Cx4:
					// var x2,y2
					SetCharacterRate(
						AttributeConst.CHARACTER_RATE_DOUBLE, 
						AttributeConst.CHARACTER_RATE_DOUBLE);
					break;
			}
		}

		//***************************************************************************
		// function name	: SetDisplayBitmap
		//
		// outline			: Set the Bitmap setting.
		//
		// input  parameter	: int iESCImageNumber :
		//							The escape sequence value for bitmap setting.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing	
		//***************************************************************************
		protected virtual void SetDisplayBitmap(int iESCImageNumber) 
		{
			// Check the escape sequence value.
			int iImageNumber = iESCImageNumber;

            // Check the value range.
            if (iImageNumber < AttributeConst.BITMAP_REGISTERATION_NUMBER_MIN)
            {
                // An out-of-range image number is moved to the nearest limit, not rejected, so a
                // bitmap record is always added.
                iImageNumber = AttributeConst.BITMAP_REGISTERATION_NUMBER_MIN;
            }
            else if (iImageNumber > AttributeConst.BITMAP_REGISTERATION_NUMBER_MAX)
            {
                iImageNumber = AttributeConst.BITMAP_REGISTERATION_NUMBER_MAX;
            }

			// Turn on the bitmap display flag. 
			m_bDisplayBitmapFlag = true;

			// Generate the ImageDataStruct to save the image data.
			ImageDataStruct objImage = new ImageDataStruct();
			objImage.SetImageNumber(iImageNumber);
			// The image record goes into the same list as the character records, at the position
			// of its escape sequence in the text.
			AddImageDataStruct(objImage);
		}

		//***************************************************************************
		// function name	: AnalyzeReturn
		//
		// outline			: Analyze the return code. 
		//
		// input  parameter	: string strData :
		//							Command buffer. 
		//					: int iOffset : offset of command buffer.
		//								
		// output parameter	: nothing
		//
		// return value		: int	: The offset after update.
		//***************************************************************************
		protected virtual int AnalyzeReturn(string strData, int iOffset) 
		{
			// The returned value equals iOffset only for a CR that is not followed by LF; the
			// callers rely on that to treat such a CR as a printable character.
			int iChar = iOffset; 
			int iCurOffset = iOffset;
			int iCmdLength = strData.Length;

			if (strData[iChar] == Constants.CHAR_LF)  
			{
				// Update offset.
				iChar++;

				// Check whether the next character is CR.
				if ((iChar < iCmdLength) && (strData[iChar] == Constants.CHAR_CR))  
				{
					// Update offset.
					iChar++;
				}
				// Update offset of command buffer 
				iCurOffset = iChar;
			}
			else if (strData[iChar] == Constants.CHAR_CR)  
			{
				if ((iChar + 1 < iCmdLength) 
					&& (strData[iChar + 1] == Constants.CHAR_LF))  
				{
					// Update offset.
					iChar += 2;
				}
				// Update offset of command buffer 
				iCurOffset = iChar;
			}
			return iCurOffset;
		}

		//***************************************************************************
		// function name	: AnalyzeEscapeSequence
		//
		// outline			: Analyze the escape sequence.
		//
		// input  parameter	: string strData 
		//					:		Command buffer.
		//					: int iAttribute 
		//					:		Attribute indicating the character format.
		//					: int iOffset 
		//					:		offset of command buffer.
		//								
		// output parameter	: nothing
		//
		// return value		: int 
		//						The offset after update.
		//***************************************************************************
		protected virtual int AnalyzeEscapeSequence(string strData, 
			int iAttribute, int iOffset) 
		{
			// Only ESC followed by the display prefix character starts a sequence; any other ESC
			// is skipped as a single character, and the next char is analysed normally.
			int iChar = iOffset + 1;
			int iCurOffset = iOffset + 1;
			int iCmdLength = strData.Length;

			// Check escape sequence except for bitmap setting.
			// Check whether the escape sequence is correct or not.
			if (iCurOffset < iCmdLength && strData[iChar] == Constants.CHAR_ESC_DISP) 
			{
				// Update offset.
				iChar++;

				// Check condition
				if (iChar < iCmdLength) 
				{
					iCurOffset = CheckESCWithoutRange(strData, iAttribute, iChar);
					// Fixed sequences are tried first, and the numeric sequences only when none of
					// them matched.
					if (iCurOffset == iChar) 
					{
						// Check escape sequence except for bitmap setting.
						iCurOffset = CheckESCWithRange(strData, iAttribute, iChar);
						if (iCurOffset == iChar) 
						{
							// Update offset because no escape sequence exists.
							iCurOffset = iOffset + 2;
						}
					}
				}
				else if (iChar == iCmdLength) 
				{
					// Update offset because no escape sequence exists.
					iCurOffset = iOffset + 2;
				}
			}

			// This keeps the returned offset from going past the end of the buffer, so the main
			// loop cannot index beyond it.
			if (iCurOffset > iCmdLength) 
			{
				iCurOffset = iOffset + 2;
			}
			return iCurOffset;
		}
		//***************************************************************************
		// function name	: CheckESCWithoutRange
		//
		// outline			: Check the escape sequence without range value.
		//
		// input  parameter	: string strData :
		//							Command buffer
		//					: int iAttribute :
		//							Attribute indicating the character format.
		//					: int iOffset :
		//							offset of command buffer.
		//								
		// output parameter	: nothing
		//
		// return value		: int :
		//						The offset after update.
		//***************************************************************************
		protected virtual int CheckESCWithoutRange(
			string strData, int iAttribute, int iOffset) 
		{
			int iChar = iOffset;
			int iCurOffset = iOffset;
			int iCmdLength = strData.Length;

			// Check reverse escape sequence.
			if ((iChar + DisplayConst.ESC_REVERSE.Length <= iCmdLength) 
				&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_REVERSE))) 
			{
				// Check whether the escape sequence is permitted or not.
				if (m_objCapEscapeSequence.GetESCReverse()) 
				{
					// Set reverse attribute to ON.
					SetReverseAttribute(true);
				}
				// Update the offset.
				iCurOffset = 
					iChar + DisplayConst.ESC_REVERSE.Length;
			}
			// Check bold escape sequence.
			else if ((iChar + DisplayConst.ESC_BOLD.Length <= iCmdLength) 
				&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_BOLD))) 
			{
				// Check whether the escape sequence is permitted or not.
				if (m_objCapEscapeSequence.GetESCBold()) 
				{
					// Set bold attribute to ON.
					SetBoldAttribute(true);
				}
				// Update the offset.
				iCurOffset = 
					iChar + DisplayConst.ESC_BOLD.Length;
			}
				// Check blink escape sequence.
			else if ((iChar + DisplayConst.ESC_BLINK.Length <= iCmdLength) 
				&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_BLINK))) 
			{
				// Check whether the escape sequence is permitted or not.
				if (m_objCapEscapeSequence.GetESCBlink()) 
				{
					// Set blink attribute to ON.
					SetBlinkAttribute(true);
				}
				// Update the offset.
				iCurOffset = 
					iChar + DisplayConst.ESC_BLINK.Length;
			}
			// Check normal escape sequence.
			else if ((iChar + DisplayConst.ESC_NORMAL.Length <= iCmdLength) 
				&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_NORMAL))) 
			{
				// Set the normal attribute.
				SetNormalAttribute(iAttribute);
				// Update the offset.
				iCurOffset = 
					iChar + DisplayConst.ESC_NORMAL.Length;
			}
			// Returning iOffset unchanged tells the caller that none of the four fixed sequences
			// matched; a sequence that is recognised but not permitted is still used up without
			// changing any attribute.
			return iCurOffset;
		}
		//***************************************************************************
		// function name	: CheckESCWithRange
		//
		// outline			: Check the escape sequence with range value.
		//
		// input  parameter	: string strData 
		//					:		Command buffer
		//					: int iAttribute 
		//					:		Attribute indicating the character format.
		//					: int iOffset 
		//					:		offset of command buffer.
		//								
		// output parameter	: nothing
		//
		// return value		: int 
		//						The offset after update.
		//***************************************************************************
		protected virtual int CheckESCWithRange(
			string strData, int iAttribute, int iOffset) 
		{
			int iChar = iOffset;
			int iCurOffset = iOffset;
			int iCmdLength = strData.Length;

			int iESCValue = 0;
			int iCommandIndex = iOffset;
			int iEndValue = -1;
			// Digits are read one at a time and the growing prefix is parsed each time; once the
			// number is too large for an int the parse gives -1, which ends the loop.
			do 
			{
				if (Char.IsDigit(strData[iCommandIndex]) == false)
				{
					break;
				}
				// For example, "12v" gives 1 after the first digit and 12 after the second, and
				// stops at 'v', so the value is 12 and the index points at 'v'.
				iEndValue = ToIntValue(
					strData.Substring(iOffset, iCommandIndex + 1 - iOffset));
				if (iEndValue < ConstValue.VALUE_ZERO)
				{
					break;
				}
				iCommandIndex++;
			} while (iCommandIndex < iCmdLength);
			iESCValue = iEndValue;
			if (iESCValue < ConstValue.VALUE_ZERO) 
			{
				// When there are no leading digits the value stays -1 and the index is still at
				// the start, so the caller sees no match.
				iCurOffset = iCommandIndex;
			} 
			else 
			{
				// Update offset.
				iChar += iCommandIndex - iOffset;
				// ESC "|" nCvr
				// Check if this is a horizontal expansion.
				if ((iChar + DisplayConst.ESC_HOLIZONTAL.Length <= iCmdLength) 
					&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_HOLIZONTAL))) 
				{
					// Set the horizontal size.
					SetCharacterRate(iESCValue, ConstValue.VALUE_MINUS_ONE);
					// Update the offset.
					iCurOffset 
						= iChar + DisplayConst.ESC_HOLIZONTAL.Length;
				}
				// Check if this is a vertical expansion.
				else if ((iChar + DisplayConst.ESC_VERTICAL.Length <= iCmdLength) 
					&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_VERTICAL))) 
				{
					// Set the vertical size.
					SetCharacterRate(ConstValue.VALUE_MINUS_ONE, iESCValue);
					// Update the offset.
					iCurOffset = iChar + DisplayConst.ESC_VERTICAL.Length;
				}
				// Check if this is a character expansion.
				else if ((iChar + DisplayConst.ESC_C.Length <= iCmdLength) 
					&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_C))) 
				{
					// Convert the enlargement-reduction size.
					ConvertESCC(iESCValue);
					// Update the offset.
					iCurOffset 
						= iChar + DisplayConst.ESC_C.Length;
				}
				// Check if this is a Bitmap setting.
				else if ((iChar + DisplayConst.ESC_BITMAP.Length <= iCmdLength) 
					&& (strData.Substring(iChar).StartsWith(DisplayConst.ESC_BITMAP))) 
				{
					// Check whether the escape sequence is permitted or not.
					if (m_objCapEscapeSequence.GetESCBitmap()) 
					{
						// Turn on the Bitmap setting and 
						// generate ImageDataStruct to store the bitmap.
						SetDisplayBitmap(iESCValue);
					}
					// Update the offset.
					iCurOffset = 
						iChar + DisplayConst.ESC_BITMAP.Length;
				}
			}
			return iCurOffset;
		}

		//***************************************************************************
		// function name	: GetEncodedData
		//
		// outline			: Get the encoded data.
		//
		// input  parameter	: string strData :
		//							The character data to encode.
		//					: int iOffset :
		//							The offset value.
		//					: int iCharacterSet :
		//							The character set.
		//								
		// output parameter	: nothing
		//
		// return value		: byte[] :
		//						The encoded data.
		//***************************************************************************
		protected virtual byte[] GetEncodedData(
			string strData, 
			int iOffset, 
			int iCharacterSet)
		{
			byte[] abyBytes = new byte[0];

            // Get the actual CodePage number.
            int iCodeIndex = 
                ByteArray.GetCodePageIndex(iCharacterSet);
			// Only one char is encoded, so a surrogate pair is split and each half is encoded on
			// its own.
			char[] achChars = strData.ToCharArray (iOffset,1);

			try 
			{
				Encoder enc = 
                    Encoding.GetEncoding(ByteArray.
                    GetCodePageString(iCodeIndex)).GetEncoder();

				// Get the length after encoding.
				abyBytes = 
					new byte[enc.GetByteCount(achChars, 0, achChars.Length, false)];

				// Get the byte array after encoding.
                enc.GetBytes(achChars, 0, achChars.Length, 
                    abyBytes, 0, false);
			}
			// When it failed to get the byte array, 
			// use the default value.
			catch (Exception)
			{
                // If the code page cannot be found or used, the system default ANSI encoding is
                // used in its place, so the byte count, and with it the width, can differ from the
                // target code page.
                Encoder enc2 = Encoding.Default.GetEncoder();

                // Get the length after encoding.
                abyBytes =
                    new byte[enc2.GetByteCount(achChars, 0, achChars.Length, false)];

                // Get the byte array after encoding.
                enc2.GetBytes(achChars, 0, achChars.Length, 
					abyBytes, 0, false);
			}
			return abyBytes; 	
		}

		//***************************************************************************
		// function name	: GetEncodedData_UTF8
		//
		// outline			: Get the encoded data.
		//
		// input  parameter	: string strData :
		//							The character data to encode.
		//					: int iOffset :
		//							The offset value.
		//					: int iCharacterSet :
		//							The character set.
		//					: int iSurrogate :
		//							The flag of surrogate pair
		//								
		// output parameter	: nothing
		//
		// return value		: byte[] :
		//						The encoded data.
		//***************************************************************************
		protected virtual byte[] GetEncodedData_UTF8(
			string strData, 
			int iOffset, 
			int iCharacterSet, 
			int iSurrogate)
		{
			byte[] abyBytes = new byte[0];
			// Get the actual CodePage number.
			ByteArray.GetCodePageIndex(iCharacterSet);
			int iByteCount = 0;
			char[] achChars = strData.ToCharArray(iOffset, 1);

			try 
			{
				abyBytes = new byte[iByteCount];

				if (iSurrogate == 1)
				{
					// UTF8.GetBytes on the two chars of a valid surrogate pair gives the four-byte
					// form; if the second char is missing, Substring throws and the catch below
					// encodes the single char with the default encoding.
					abyBytes = UTF8Encoding.UTF8.GetBytes(strData.Substring(iOffset, iSurrogate + 1));
				}
				else
				{
					abyBytes = UTF8Encoding.UTF8.GetBytes(strData.Substring(iOffset, 1));
				}
			}
			// When it failed to get the byte array, 
			// use the default value.
			catch (Exception)
			{
				Encoder enc = Encoding.Default.GetEncoder();

				// Get the length after encoding.
				iByteCount = enc.GetByteCount(achChars, 0, achChars.Length, false);
				abyBytes =
					new byte[iByteCount];

				// Get the byte array after encoding.
				enc.GetBytes(achChars, 0, achChars.Length,
					abyBytes, 0, false);
			}
			return abyBytes; 	
		}

		//***************************************************************************
		// function name	: ToIntValue
		//
		// outline			: Convert the string data to a integer value. 
		//
		// input  parameter	: string strNumber 
		//					:		character to convert.
		//								
		// output parameter	: nothing
		//
		// return value		: int 
		//							integer value.
		//***************************************************************************
		protected virtual int ToIntValue(string strNumber) 
		{
			// Check the empty character.
			if (strNumber.Length == 0) 
			{
				// Return irregular value. 
				return -1;
			}
			// Any parse failure, including overflow or a leading sign, returns -1, which the
			// callers treat as "no number".
			int iValue = -1;
			try
			{
                iValue = Int32.Parse(strNumber);
			}
			// Use default value when exception has occurred.
			catch(Exception) {}

			// Return whether it is any error or not.
			return iValue;
		}


		//***************************************************************************
		// function name	: CheckInitialized
		//
		// outline			: Check whether this instance is already initialized or not.
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: nothing	
		//***************************************************************************
		protected virtual void CheckInitialized() 
		{
			// Check whether this instance is already initialized or not.
			if (!m_bInitializedInstance) 
			{
				// ***** this instance is not initialized yet.
				throw new DisplayWindowException(
					11, 
					"The instance is not initialized.");
			}
		}

		//***************************************************************************
		// function name	: CheckAnalyzeDataParam
		//
		// outline			: Check the AnalyzeData function's parameters. 
		//
		// input  parameter	: string strData :
		//							The character data to analyze. 
		//					: int iAttribute :
		//							The attribute of character data.
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void CheckAnalyzeDataParam(
			string strData, 
			int iAttribute, 
			int iOffset, 
			int iLength, 
			CharacterDataStruct objCharacterAttribute) 
		{
			// Check strData.
			if (strData==null) 
			{
				throw new IllegalParameterException(
					1004, "strData");
			}

			// Check the each value for illegal area.
			CheckIllegalArea(iOffset, iLength, strData.Length);

			// Check objCharacterAttribute
			if(objCharacterAttribute == null) 
			{
				throw new IllegalParameterException(
					1004, "objCharacterAttribute");
			}
		}

		//***************************************************************************
		// function name	: CheckIllegalArea
		//
		// outline			: Check a value whether it is in the range or not. 
		//
		// input  parameter	: int iOffset : Offset
		//					: int iLength : Length
		//					: int iSize : Total size
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void CheckIllegalArea(int iOffset, int iLength, int iSize) 
		{
			// Check whether the value is valid or not.
			if (iOffset < 0) 
			{
				throw new IllegalParameterException(
					1004, "iOffset");
			}
			// Offset plus length beyond the string is rejected before the length is checked, so a
			// zero or negative length with a valid offset is reported as an iLength error.
			if ((iOffset + iLength) > iSize) 
			{
				throw new IllegalParameterException(
					1004, "iOffset or iLength");
			}
			if (iLength <= 0) 
			{
				throw new IllegalParameterException(
					1004, "iLength");
			}
		}

		//***************************************************************************
		// function name	: ResetAllValue
		//
		// outline			: Clear all member field's value. 
		//
		// input  parameter	: nothing
		//								
		// output parameter	: nothing
		//
		// return value		: nothing
		//***************************************************************************
		protected virtual void ResetAllValue() 
		{
			// Check whether member field has value or not. 
			if (m_vAnalyzedData != null) 
			{
				// Clear the ArrayList.
				m_vAnalyzedData.RemoveRange(0, m_vAnalyzedData.Count); 
			}

			// Initialize again.
			m_vAnalyzedData = 
				new ArrayList(ConstValue.ARRAY_LIST_INITIAL_CAPACITY); 
			// Set to OFF 
			m_bDisplayBitmapFlag = false;

			// Reset the value to 0. 
			m_iMaxCharacterWidth = 0; 

			// Reset to false.
			m_bMustAllBlink = false;
			// Both flags are cleared here before each analysis, so CheckAttributeParam must run
			// after this reset for the attribute argument to take effect.
			m_bMustAllReverse = false;
		}

		//***************************************************************************
		// function name	: CheckViewportLimit
		//
		// outline			: Check whether the character data is within 
		//								the viewport limit.
		//
		// input  parameter	: CharacterDataStruct objCurrentCharacter 
		//							The character data to set.
		//								
		// output parameter	: nothing
		//
		// return value		: bool value
		//						true :: no problem
		//						 false :: there must be a problem
		//***************************************************************************
		protected virtual bool CheckViewportLimit(
			CharacterDataStruct objCurrentCharacter) 
		{
			bool bFlag = true; 
			int iMaxWidth = 0;

			// Check whether the value is valid or not.
			if (objCurrentCharacter.GetMultiBytePosition() == ConstValue.VALUE_ONE) 
			{
                // Only the first byte record of a character is checked; the other bytes of the
                // same character take no part in the width limit.
                iMaxWidth = GetMaxCharacterWidth(objCurrentCharacter);
    
                // Update the value and check whether the character data is 
                // within the viewport limit or not. 
                if ((UpdateMaxCharacterWidth(iMaxWidth)) 
                    && (m_iMaxCharacterWidth > m_iViewColumns)) 
                {
                    // if there must be a problem, 
                    // set the viewport flag to false.
                    bFlag = false;
                }
			}
			return bFlag;
		}

		/// <summary>
		/// Check whether the character data is within the viewport limit or not.
		/// </summary>
		/// <param name="objCurrentCharacter">The character data to set.</param>
		/// <returns>true :: no problem / false :: there must be a problem</returns>
		protected virtual bool CheckViewportLimit_UTF8(
			CharacterDataStruct objCurrentCharacter) 
		{
			bool bFlag = true; 
			int iMaxWidth = 0;

			// Check whether the value is valid or not.
			if (objCurrentCharacter.GetMultiBytePosition() == ConstValue.VALUE_ONE) 
			{
				iMaxWidth = GetMaxCharacterWidth_UTF8(objCurrentCharacter);

				// Update the value and check whether the character data is 
				// within the viewport limit or not. 
				if ((UpdateMaxCharacterWidth(iMaxWidth)) 
					&& (m_iMaxCharacterWidth > m_iViewColumns)) 
				{
					// if there must be a problem, 
					// set the viewport flag to false.
					bFlag = false;
				}
			}
			return bFlag;
		}

		//***************************************************************************
		// function name	: UpdateMaxCharacterWidth
		//
		// outline			: Update the maximum of Character Width.
		//
		// input  parameter	: int iMaxCharacterWidth :
		//							The character width.
		//								
		// output parameter	: nothing
		//
		// return value		: bool : 
		//						true : The maximum width is renewed.
		//						false : The maximum width isn't renewed.
		//***************************************************************************
		protected virtual bool UpdateMaxCharacterWidth(int iMaxCharacterWidth) 
		{
			bool bFlag = false;
			// Check the maximum width value.
			if (m_iMaxCharacterWidth < iMaxCharacterWidth) 
			{
				// The maximum never decreases during one analysis; ResetAllValue sets it back to 0
				// at the start of each analysis.
				m_iMaxCharacterWidth = iMaxCharacterWidth;
				// Turn on the flag.
				bFlag = true;
			}
			return bFlag;
	
		}


		//***************************************************************************
		// function name	: GetMaxCharacterWidth
		//
		// outline			: Get the maximum width of the character.
		//
		// input  parameter	: CharacterDataStruct objCharacterData :
		//							The character data.
		//								
		// output parameter	: nothing
		//
		// return value		: int :
		//							The maximum width value.
		//***************************************************************************
		protected virtual int GetMaxCharacterWidth(
			CharacterDataStruct objCharacterData) 
		{
            int iCharWidth = objCharacterData.GetCharWidth();

            int iCharWidthRate = objCharacterData.GetWidthRate();
            
			// For example, a two-byte character with byte width 1 at double width gives 1 × 2 × 2
			// = 4 columns.
			return iCharWidth * iCharWidthRate * objCharacterData.GetCharLength();
		}

		/// <summary>
		/// Get the maximum width of the character.
		/// </summary>
		/// <param name="objCharacterData">The character data.</param>
		/// <returns>The maximum width value.</returns>
		protected virtual int GetMaxCharacterWidth_UTF8(
			CharacterDataStruct objCharacterData) 
		{
			int iCharWidth = objCharacterData.GetCharWidth();

			int iCharWidthRate = objCharacterData.GetWidthRate();

			// The byte length is left out here because each UTF-8 character is one record with a
			// width of 1 or 2; for example a full-width character at double width gives 2 × 2 = 4.
			return iCharWidth * iCharWidthRate;
		}


	}
}
