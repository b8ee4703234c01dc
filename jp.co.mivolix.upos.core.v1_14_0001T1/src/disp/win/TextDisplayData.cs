using System;
using System.Text;
using System.Collections;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.util;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	/// <summary>
	/// TextDisplayData の概要の説明です。
	/// </summary>
	public class TextDisplayData
	{
		protected  int						m_iViewRow;
		protected  int						m_iViewColumn;
		protected  int						m_iCursorRow;
		protected  int						m_iCursorColumn;
		protected  int						m_iLineSpacing = 1;
		protected  bool						m_bOneCharacter;
		protected  bool						m_bSupportMultibyteCommand;
		protected  CharacterDataStruct[][]	m_aobjCharacterData;
		protected  CapWindowStruct			m_objCapWindowStruct;
		protected  CapEscapeSequenceStruct	m_objCapEscapeSequenceStruct;
		protected  CharacterDataStruct		m_objCurrentAttribute			= new CharacterDataStruct();
		protected  CharacterDataStruct		m_objInitializeAttribute		= new CharacterDataStruct();
		protected  CharacterDataStruct		m_objInternalAttribute;
		protected  CharacterDataStruct		m_objNoChar;
		protected  CharacterDataStruct		m_objBlankCharacter				= new CharacterDataStruct();
		protected  CharacterDataStruct[]	m_aobjSpaceLine;
		protected  DisplayWindowCommand		m_objDisplayWindowCommand		= new DisplayWindowCommand();
		protected  int						m_iCurrentStartRow;
		protected  int						m_iCurrentStartColumn;
		protected  int						m_iCurrentEndRow;
		protected  int						m_iCurrentEndColumn;
		protected  int						m_iOldStartRow;
		protected  int						m_iOldStartColumn;
		protected  int						m_iOldEndRow;
		protected  int						m_iOldEndColumn;
		protected  int						m_iOldViewRow;
		protected  int						m_iOldViewColumn;

		public virtual void FinalizeTextDisplayData()
		{
			//field의 초기화
			m_iOldStartRow		= 0;
			m_iOldEndRow		= 0;
			m_iOldStartColumn	= 0;
			m_iOldEndColumn		= 0;
			m_iOldViewRow		= 0;
			m_iOldViewColumn	= 0;
			m_iCurrentStartRow		= 0;
			m_iCurrentEndRow		= 0;
			m_iCurrentStartColumn	= 0;
			m_iCurrentEndColumn		= 0;
			m_iViewRow		= 0;
			m_iViewColumn	= 0;
			m_iCursorRow	= 0;
			m_iCursorColumn	= 0;
			m_iLineSpacing  = 0;

			//기억장소 해방
			m_objNoChar = null;
			m_aobjSpaceLine = null;
			m_aobjCharacterData = null;
			m_objCapWindowStruct = null;
			m_objCapEscapeSequenceStruct = null;
			m_objInitializeAttribute = null;
			m_objCurrentAttribute = null;
			m_objInternalAttribute = null;
			m_objDisplayWindowCommand = null;
		}

		/// <summary>
		/// 캐릭터 데이터재취득.
		/// </summary>
		/// <param name="bCreateClone">객체의 복제를 넘겨줄때는 true지정. false지정...속한한 복제를 반납</param>
		/// <returns>비율에 있어서의 캐릭터 데이터</returns>
		public virtual CharacterDataStruct[][] GetCharacterDataStruct(bool bCreateClone)
		{
			if(bCreateClone)
			{
				return CloneCharacterField(m_aobjCharacterData);
			}
			return (m_aobjCharacterData);
		}

		/// <summary>
		/// 캐릭터 데이터 설정.
		/// </summary>
		/// <param name="aobjCharacterDataStruct">넣어줄 캐릭터 데이터</param>
		/// <param name="bCreateClone">캐릭터 데이터의 내용을 받아들일 것으로 저장하기만을 희망할 경우 true지정</param>
		public virtual void SetCharacterDataStruct(CharacterDataStruct[][] aobjCharacterDataStruct, bool bCreateClone)
		{
			if(aobjCharacterDataStruct == null){
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"aobjCharacterDataStruct");
			}
			if(bCreateClone)
			{
				m_aobjCharacterData = CloneCharacterField(aobjCharacterDataStruct);
				return;
			}
			m_aobjCharacterData = aobjCharacterDataStruct;
			return;
		}

		/// <summary>
		/// 열의 서 있는 자리 획득.
		/// </summary>
		/// <returns>해당 열의 서 있는 자리</returns>
		public virtual int GetViewColumn()
		{
			return(m_iViewColumn);
		}

		/// <summary>
		/// 열의 서 있는 자리 설정.
		/// </summary>
		/// <param name="iViewColumn">표시 개시 가로 자리</param>
		public virtual void SetViewColumn(int iViewColumn)
		{
			m_iViewColumn = iViewColumn;
			return;
		}

		/// <summary>
		/// 행의 서 있는 자리 획득.
		/// </summary>
		/// <returns>해당 행의 서 있는 자리</returns>
		public virtual int GetViewRow()
		{
			return(m_iViewRow);
		}

		/// <summary>
		/// 행의 위치를 넣어줌.
		/// </summary>
		/// <param name="iViewRow">행의 서 있는 자리</param>
		public virtual void SetViewRow(int iViewRow)
		{
			m_iViewRow = iViewRow;
			return;
		}

		/// <summary>
		/// 열 위치의 획득.
		/// </summary>
		/// <returns>해당 열 위치</returns>
		public virtual int GetCursorColumn()
		{
			return(m_iCursorColumn);
		}

		/// <summary>
		/// 열 위치의 설정.
		/// </summary>
		/// <param name="iCursorColumn">열 위치</param>
		public virtual void SetCursorColumn(int iCursorColumn)
		{
			m_iCursorColumn = iCursorColumn;
			return;
		}

		/// <summary>
		/// 행 위치의 획득.
		/// </summary>
		/// <returns>해당 행 위치</returns>
		public virtual int GetCursorRow()
		{
			return(m_iCursorRow);
		}

		/// <summary>
		/// 행 위치의 설정.
		/// </summary>
		/// <param name="iCursorRow"></param>
		public virtual void SetCursorRow(int iCursorRow)
		{
			m_iCursorRow = iCursorRow;
			return;
		}

		/// <summary>
		/// 노 캐릭터 설정.
		/// </summary>
		/// <param name="objNoCharacter">노 캐릭터</param>
		public virtual void SetNoCharacter(CharacterDataStruct objNoCharacter)
		{
			if(objNoCharacter != null)
			{
				if(objNoCharacter.GetCharLength() != 1)
				{
					throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"objNoCharacter");
				}
				if(objNoCharacter.GetMultiBytePosition() != 1)
				{
					throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"objNoCharacter");
				}
			}
			// The no-character marker must be a single-byte, first-position character, or null.
			// The blank line template is rebuilt from it, so SetCapWindowStruct must have been
			// called first.
			m_objNoChar = CloneCharacter(objNoCharacter);
			m_aobjSpaceLine = CreateAllBlankCharacter();
			return;
		}

		/// <summary>
		/// 표시 실시중의 상태 설정.
		/// </summary>
		/// <param name="objAttribute">캐릭터 데이터</param>
		public virtual void SetInternalAttribute(CharacterDataStruct objAttribute)
		{
			if(objAttribute == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"objAttribute");
			}
			m_objInternalAttribute = CloneCharacter(objAttribute);
			return;
		}

		/// <summary>
		/// 캐릭터를 나타내는 하드웨어의 성능의 설정.
		/// </summary>
		/// <param name="objCapWindowStruct">캐릭터를 표시하는 창 문자의 구조체</param>
		public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
		{
			if(objCapWindowStruct == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"objCapWindowStruct");
			}
			m_objCapWindowStruct = objCapWindowStruct;
			// The previous field starts out as the whole viewport.
			m_iOldEndRow = m_objCapWindowStruct.GetViewportRows() - 1;
			m_iOldEndColumn = m_objCapWindowStruct.GetViewportColumns() - 1;
			return;
		}

		/// <summary>
		/// 제어 명령에 관한 성능 설치.
		/// </summary>
		/// <param name="objCapEscapeSequenceStruct">표시장치에 대하여의 제어 명령 성능</param>
		public virtual void SetCapEscapeSequenceStruct(CapEscapeSequenceStruct objCapEscapeSequenceStruct)
		{
			if(objCapEscapeSequenceStruct == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"objCapEscapeSequenceStruct");
			}
			m_objCapEscapeSequenceStruct = objCapEscapeSequenceStruct;
			return;
		}

		/// <summary>
		/// 멀티 바이트 대응.
		/// </summary>
		/// <param name="bSupportMultibyteCommand">멀티 바이트 대응 여부</param>
		public virtual void SetSupportMultibyteCommand(bool bSupportMultibyteCommand)
		{
			m_bSupportMultibyteCommand = bSupportMultibyteCommand;
			return;
		}

		/// <summary>
		/// 캐릭터 데이터 말소.
		/// </summary>
		/// <param name="iLogicalRows">논리 행수(行數)</param>
		/// <param name="iLogicalColumns">논리 열수(列數)</param>
		public virtual void CreateCharacterDataStruct(int iLogicalRows, int iLogicalColumns)
		{
			CreateCharacterDataStruct(iLogicalRows,iLogicalColumns,true);
			return;
		}

		/// <summary>
		/// 캐릭터 데이터 말소.
		/// </summary>
		/// <param name="iLogicalRows">논리 행 수</param>
		/// <param name="iLogicalColumns">논리 열 수</param>
		/// <param name="bCreateAllElements"></param>
		protected virtual void CreateCharacterDataStruct(int iLogicalRows, int iLogicalColumns, bool bCreateAllElements)
		{
			// The sizes must be between 1 and the logical size of the window.
			if(iLogicalRows < 1 || iLogicalRows > m_objCapWindowStruct.GetLogicalRows())
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iLogicalRows");
			}
			if(iLogicalColumns < 1 || iLogicalColumns > m_objCapWindowStruct.GetLogicalColumns())
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iLogicalColumns");
			}
			m_aobjCharacterData = new CharacterDataStruct[iLogicalRows][];
			for(int i = 0; i < iLogicalRows ; i++){
				m_aobjCharacterData[i] = new CharacterDataStruct[iLogicalColumns];
			}
			if(bCreateAllElements)
			{
				for(int i = 0; i < iLogicalRows; i++){
					for(int j = 0; j < iLogicalColumns; j++){
						m_aobjCharacterData[i][j] = new CharacterDataStruct();
					}
				}
			}
			return;
		}

		/// <summary>
		/// 캐릭터(文字) 데이터 복제.
		/// </summary>
		/// <param name="objCharacter">캐릭터 데이터</param>
		/// <returns>복제한 캐릭터(文字) 데이터</returns>
		protected virtual CharacterDataStruct CloneCharacter(CharacterDataStruct objCharacter)
		{
			CharacterDataStruct copyObject = null;
			if(objCharacter != null)
			{
				copyObject = (CharacterDataStruct)objCharacter.Clone();
			}
			return(copyObject);
		}

		/// <summary>
		/// 캐릭터 데이터 배열의 복제.
		/// </summary>
		/// <param name="aobjCharacter">캐릭터 데이터 배열</param>
		/// <returns>복제한 캐릭터 데이터</returns>
		protected virtual CharacterDataStruct[] CloneCharacterArray(CharacterDataStruct[] aobjCharacter)
		{
			int iNum = aobjCharacter.Length;
			CharacterDataStruct[] aobjCloneObject = new CharacterDataStruct[iNum];
			for(int i = 0; i < iNum; i++)
			{
				aobjCloneObject[i] = CloneCharacter(aobjCharacter[i]);
			}
			return(aobjCloneObject);
		}

		/// <summary>
		/// 캐릭터 데이터 2차원 배열의 복제.
		/// </summary>
		/// <param name="aobjCharacter">캐릭터 데이터 2차원 배열</param>
		/// <returns>작성한 캐릭터 데이터 2차원 배열</returns>
		protected virtual CharacterDataStruct[][] CloneCharacterField(CharacterDataStruct[][] aobjCharacter)
		{
			int iFild1 = aobjCharacter.Length;
			// Every row is assumed to have the length of row 0.
			int iFild2 = aobjCharacter[0].Length;
			CharacterDataStruct[][] aobjCloneObject = new CharacterDataStruct[iFild1][];
			for(int i = 0; i < iFild1; i++){
				aobjCloneObject[i] = new CharacterDataStruct[iFild2];
			}

			for(int i = 0; i < iFild1; i++)
			{
				aobjCloneObject[i] = CloneCharacterArray(aobjCharacter[i]);
			}
			return(aobjCloneObject);
		}

		/// <summary>
		/// 캐릭터(文字) 데이터 클리어.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iStartColumn">행의 처음부터 위치</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		protected virtual void ClearCharacterData(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			for(int i = iStartRow; i <= iEndRow; i++)
			{
				// Coordinates outside the grid are ignored instead of raising an error.
				if(i >= m_aobjCharacterData.Length)
				{
					break;
				}
				for(int j = iStartColumn; j <= iEndColumn; j++)
				{
					if(j < m_aobjCharacterData[i].Length)
					{
						m_aobjCharacterData[i][j] = CloneCharacter(m_objNoChar);
					}
				}
			}
			return;
		}

		/// <summary>
		/// 스페이스의 배열.
		/// </summary>
		/// <returns>비어있는 캐릭터 배열</returns>
		protected virtual CharacterDataStruct[] CreateAllBlankCharacter()
		{
			CharacterDataStruct[] l_objBlank;
			l_objBlank = new CharacterDataStruct[m_objCapWindowStruct.GetLogicalColumns()];
			if(m_objNoChar != null)
			{
				for(int i= 0; i < l_objBlank.Length; i++)
				{
					l_objBlank[i] = CloneCharacter(m_objNoChar);
				}
			}
			m_aobjSpaceLine = CloneCharacterArray(l_objBlank);
			return l_objBlank;
		}

		/// <summary>
		/// 다음의 캐릭터 정보(情報) 행 획득.
		/// </summary>
		/// <returns>다음의 캐릭터 정보(情報) 행</returns>
		protected virtual CharacterDataStruct[] GetNextRowData()
		{
			return(GetNextRowData(m_iLineSpacing));
		}

		/// <summary>
		/// 다음의 캐릭터 정보(情報) 행 획득.
		/// </summary>
		/// <param name="iScrollRows">스크롤 행수</param>
		/// <returns>다음의 캐릭터 정보(情報) 행</returns>
		protected virtual CharacterDataStruct[] GetNextRowData(int iScrollRows)
		{
			CharacterDataStruct[] aobjNextRowsCharacterData = new CharacterDataStruct[0];
			// This is the logical row that enters at the viewport bottom after scrolling. Past the
			// grid end, an empty array is returned.
			int iNextRows = m_iViewRow + m_objCapWindowStruct.GetViewportRows() + iScrollRows - 1;
			if(iNextRows < m_aobjCharacterData.Length)
			{
				aobjNextRowsCharacterData = m_aobjCharacterData[iNextRows];
			}
			return(aobjNextRowsCharacterData);
		}

		/// <summary>
		/// 캐릭터 정보(情報) 갱신.
		/// </summary>
		/// <param name="iStartColumnPosition">행의 처음부터 데이터 표시</param>
		/// <param name="aobjCharacterData">캐릭터 데이터</param>
		/// <param name="bLastData">최종 행 여부</param>
		protected virtual void UpdateLogicalRowData(int iStartColumnPosition, CharacterDataStruct[] aobjCharacterData, bool bLastData)
		{
			CharacterDataStruct[] aobjMergeCharacterData = GetMergeLogicalRowData(m_iCursorRow,iStartColumnPosition,aobjCharacterData);
			for(int i = 0, iNum = aobjMergeCharacterData.Length; i < iNum; i++)
			{
				m_aobjCharacterData[m_iCursorRow][i] = aobjMergeCharacterData[i];
			}
			return;
		}

		/// <summary>
		/// UTF-8를 적용한 캐릭터 정보(情報) 갱신.
		/// </summary>
		/// <param name="iStartColumnPosition">행의 처음부터 데이터 표시</param>
		/// <param name="aobjCharacterData">캐릭터 데이터</param>
		/// <param name="bLastData">최종 행 여부</param>
		protected virtual void UpdateLogicalRowData_UTF8(int iStartColumnPosition, CharacterDataStruct[] aobjCharacterData, bool bLastData)
		{
			CharacterDataStruct[] aobjMergeCharacterData = GetMergeLogicalRowData_UTF8(m_iCursorRow, iStartColumnPosition, aobjCharacterData);
			for(int i = 0, iNum = aobjMergeCharacterData.Length; i < iNum; i++)
			{
				m_aobjCharacterData[m_iCursorRow][i] = aobjMergeCharacterData[i];
			}
			return;
		}

		/// <summary>
		/// UTF-8를 적용한 인코드 캐릭터 정보(情報) 획득.
		/// </summary>
		/// <param name="strData">비교하는 캐릭터 데이터의 문자열</param>
		/// <returns>인코드 후의 캐릭터 정보(情報)</returns>
		protected virtual byte[] GetEncodedData_UTF8(string strData)
		{
			byte[] encData = new byte[0];
			try
			{
				encData = Encoding.UTF8.GetBytes(strData);
			}
			catch(IllegalParameterException)
			{
				encData = Encoding.UTF8.GetBytes(strData);
			}
			return(encData);
		}

		/// <summary>
		/// 합치는 캐릭터 정보(情報) 획득.
		/// </summary>
		/// <param name="iLogicalRow">논리 행 수</param>
		/// <param name="iStartColumn">행의 시작 열</param>
		/// <param name="aobjMergeCharacterData">캐릭터 데이터</param>
		/// <returns>병합 후의 캐릭터 정보(情報)</returns>
		protected virtual CharacterDataStruct[] GetMergeLogicalRowData(int iLogicalRow, int iStartColumn, CharacterDataStruct[] aobjMergeCharacterData)
		{
			CharacterDataStruct[] aobjMergeLogicalRowData = CloneCharacterArray(m_aobjCharacterData[iLogicalRow]);
			int iLogicalColumn = iStartColumn;
			int iTempLogicalColumn = iStartColumn;
			int iTempLoopNum = 0;
			for(int i = 0; i < aobjMergeCharacterData.Length; i++)
			{
				// CR returns to column 0 without changing the row, so later characters overwrite
				// from the left.
				if(aobjMergeCharacterData[i].GetCharData() == 13)
				{
					iLogicalColumn = 0;
				}
				else
				{
					aobjMergeLogicalRowData[iLogicalColumn] = aobjMergeCharacterData[i];
					// A character occupies width cells. The cells it covers after the first are
					// filled with the no-character marker, e.g. a width-2 character at column 3
					// sets column 4 to NoChar.
					iTempLogicalColumn = iLogicalColumn + GetCharacterWidth(aobjMergeCharacterData[i]);
					iTempLoopNum = iLogicalColumn + 1;
					for(; iTempLoopNum < iTempLogicalColumn ; iTempLoopNum++)
					{
						aobjMergeLogicalRowData[iTempLoopNum] = CloneCharacter(m_objNoChar);
					}
					iLogicalColumn = iTempLogicalColumn;
				}
			}
			// The cursor is left just past the last merged character.
			m_iCursorColumn = iLogicalColumn;

			// 오른쪽 테두리의 초기화를 실시한다
			if(iLogicalColumn != aobjMergeLogicalRowData.Length)
			{
				try
				{
					aobjMergeLogicalRowData = CheckHorizontalBorder(iLogicalColumn , aobjMergeLogicalRowData.Length - 1,aobjMergeLogicalRowData);
				}
				catch (IllegalParameterException)
				{
				}
			}

			// 왼쪽 테두리의 초기화를 실시한다
			if(iStartColumn != 0)
			{
				try
				{
					aobjMergeLogicalRowData = CheckHorizontalBorder(0 , iStartColumn - 1 , aobjMergeLogicalRowData);
				}
				catch (IllegalParameterException)
				{
				}
			}

			return(aobjMergeLogicalRowData);
		}

		/// <summary>
		/// UTF-8를 적용한 합치는 캐릭터 정보(情報) 획득.
		/// </summary>
		/// <param name="iLogicalRow">논리 행 수</param>
		/// <param name="iStartColumn">행의 시작 열</param>
		/// <param name="aobjMergeCharacterData">캐릭터 데이터</param>
		/// <returns>병합 후의 캐릭터 정보(情報)</returns>
		protected virtual CharacterDataStruct[] GetMergeLogicalRowData_UTF8(int iLogicalRow, int iStartColumn, CharacterDataStruct[] aobjMergeCharacterData)
		{
			CharacterDataStruct[] aobjMergeLogicalRowData = CloneCharacterArray(m_aobjCharacterData[iLogicalRow]);
			int iLogicalColumn = iStartColumn;
			int iTempLogicalColumn = iStartColumn;
			int iTempLoopNum = 0;
			for(int i = 0; i < aobjMergeCharacterData.Length; i++)
			{
				if(aobjMergeCharacterData[i].GetCharData_UTF8()[0] == 13)
				{
					iLogicalColumn = 0;
				}
				else
				{
					// The cell keeps the caller's object, not a copy. The following setters
					// therefore also change the element of the input row.
					aobjMergeLogicalRowData[iLogicalColumn] = aobjMergeCharacterData[i];
					//UTF-8용 캐릭터 족수를 얻는다
					byte[] encData = new byte[0];
					int cnt = 0;
					encData = aobjMergeLogicalRowData[iLogicalColumn].GetCharData_UTF8();
					cnt = encData.Length;
					byte[] tmpData = new byte[cnt];
					for(int k = 0 ; k < cnt ; k++){
						tmpData[k] = encData[k];
					}
					aobjMergeLogicalRowData[iLogicalColumn].SetCharData_UTF8(tmpData);
					aobjMergeLogicalRowData[iLogicalColumn].SetIsFullChar(aobjMergeLogicalRowData[iLogicalColumn].GetIsFullChar());
					aobjMergeLogicalRowData[iLogicalColumn].SetInternalStringLength(cnt);
					iTempLogicalColumn = iLogicalColumn + GetCharacterWidth(aobjMergeCharacterData[i]);
					iTempLoopNum = iLogicalColumn + 1;
					for(; iTempLoopNum < iTempLogicalColumn ; iTempLoopNum++)
					{
						aobjMergeLogicalRowData[iTempLoopNum] = CloneCharacter(m_objNoChar);
					}
					iLogicalColumn = iTempLogicalColumn;
				}
			}
			m_iCursorColumn = iLogicalColumn;

			// 오른쪽 테두리의 초기화를 실시한다
			if(iLogicalColumn != aobjMergeLogicalRowData.Length)
			{
				try
				{
					aobjMergeLogicalRowData = CheckHorizontalBorder_UTF8(iLogicalColumn , aobjMergeLogicalRowData.Length - 1, aobjMergeLogicalRowData);
				}
				catch (IllegalParameterException)
				{
				}
			}

			// 왼쪽 테두리의 초기화를 실시한다
			if(iStartColumn != 0)
			{
				try
				{
					aobjMergeLogicalRowData = CheckHorizontalBorder_UTF8(0 , iStartColumn - 1, aobjMergeLogicalRowData);
				}
				catch (IllegalParameterException)
				{
				}
			}

			return(aobjMergeLogicalRowData);
		}
		/// <summary>
		/// 캐릭터(文字) 데이터를 스크롤 업.
		/// </summary>
		protected virtual void ScrollUpAllCharacterData()
		{
			ScrollUpAllCharacterData(m_iLineSpacing);
		}

		/// <summary>
		/// 캐릭터(文字) 데이터를 스크롤 업.
		/// </summary>
		/// <param name="iScrollRows">스크롤 행수</param>
		protected virtual void ScrollUpAllCharacterData(int iScrollRows)
		{
			CharacterDataStruct[][] aobjCloneCharacterData = CloneCharacterField(m_aobjCharacterData);
			int iLogicalRows = m_aobjCharacterData.Length;
			for(int i = 0; i < iLogicalRows; i++)
			{
				// Rows move up by iScrollRows and the bottom rows are refilled from the blank line
				// template. The copy made first keeps the source rows unchanged while the array is
				// being shifted.
				if(i < iLogicalRows - iScrollRows)
				{
					m_aobjCharacterData[i] = aobjCloneCharacterData[i+iScrollRows];
				}
				else
				{
					m_aobjCharacterData[i] = CloneCharacterArray(m_aobjSpaceLine);
				}
			}
			return;
		}

		/// <summary>
		/// 줄간격의 체크.
		/// </summary>
		/// <param name="vAnalyzedData">배열 내용 데이터</param>
		/// <returns>줄간격 수</returns>
		protected virtual int CheckLineSpacing(ArrayList vAnalyzedData)
		{
			return CheckLineSpacing(vAnalyzedData,0);
		}

		/// <summary>
		/// 줄간격의 체크.
		/// </summary>
		/// <param name="vAnalyzedData">배열 내용 데이터</param>
		/// <param name="iDataPosition">문자열의 처음</param>
		/// <returns>줄간격 수</returns>
		protected virtual int CheckLineSpacing(ArrayList vAnalyzedData, int iDataPosition)
		{
			int lineSpacing = m_iLineSpacing;
			// The line spacing of the first character applies to the whole call. If there is no
			// data, the current spacing is kept.
			if(vAnalyzedData.Count > iDataPosition)
			{
				lineSpacing = ((CharacterDataStruct)vAnalyzedData[iDataPosition]).GetLineSpacing();
			}
			return(lineSpacing);
		}

		/// <summary>
		/// 캐릭터 폭의 획득.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <returns>캐릭터 폭</returns>
		protected virtual int GetCharacterWidth(CharacterDataStruct objCharacterData)
		{
			int width = 0;
			if(objCharacterData != null)
			{
				width = objCharacterData.GetCharWidth() * objCharacterData.GetWidthRate();
			}
			return(width);
		}

		/// <summary>
		/// 캐릭터 높이 획득.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <returns>캐릭터 높이</returns>
		protected virtual int GetCharacterHeight(CharacterDataStruct objCharacterData)
		{
			int height = 0;
			if(objCharacterData != null)
			{
				height = objCharacterData.GetCharHeight() * objCharacterData.GetHeightRate();
			}
			return(height);
		}

		/// <summary>
		/// 줄간격 획득.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <returns>줄간격</returns>
		protected virtual int GetCharacterLineSpace(CharacterDataStruct objCharacterData)
		{
			int lineSpace = 0;
			if(objCharacterData != null)
			{
				lineSpace = objCharacterData.GetLineSpacing();
			}
			return(lineSpace);
		}

		/// <summary>
		/// DDU커맨드와 캐릭터 정보(情報) 획득.
		/// </summary>
		/// <param name="iStartRow">행의 시작점</param>
		/// <param name="iStartColumn">열의 개시 위치</param>
		/// <param name="vAnalyzedCharacterData">배열 내용 캐릭터 데이터</param>
		/// <param name="bOneCharacter">캐릭터 표시와 다른 커맨드를 넣을 경우 false. 표시하는 캐릭터 개별 설치.</param>
		/// <returns>송신 데이터</returns>
		public virtual byte[] CreateCommandAndData(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData, bool bOneCharacter)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			byte[] bCommand = null;
			bool bFirstWrite = true;
			bool bOverColumnBorder = false;
			bool bIsLastLine = false;
 
			// The attributes in effect at entry are snapshotted here. Later AttributeChangeCommand
			// calls mutate m_objCurrentAttribute while the output is being built.
			m_objInitializeAttribute = CharacterDataStructHelper.Clone(m_objInitializeAttribute,m_objCurrentAttribute);

			SetDisplayCurrentField();
			m_iLineSpacing = CheckLineSpacing(vAnalyzedCharacterData);
			m_bOneCharacter = bOneCharacter;
			ArrayList aobjAnalyzedCharacterData = null;
			// Line feeds are inserted where a character would cross the right border, and the
			// result is then split into rows at each line feed. This order is required because the
			// splitting only looks for LF.
			aobjAnalyzedCharacterData = InsertScrollUpPosition(iStartRow,iStartColumn,vAnalyzedCharacterData);
			aobjAnalyzedCharacterData = ConvertCharacterData(aobjAnalyzedCharacterData);
			bool scrollUp = true;
			int loopNum = aobjAnalyzedCharacterData.Count;
			CharacterDataStruct[] aobjCharacterData = null;
			int displayRow = 0;
			int displayColumn = 0;
			bool lastData = false;
			m_iCursorRow = iStartRow;
			m_iCursorColumn = iStartColumn;
			for(int i = 0; i < loopNum; i++)
			{
				bOverColumnBorder = false;
				if(i >= loopNum - 1)
				{
					lastData = true;
				}
				// bIsLastLine is set near the end of the data, at the last two rows, when the row
				// after the cursor is outside the viewport. It tells the scroll command to restore
				// overwrite mode.
				if(i >= loopNum - 2 && loopNum >= 2 && GetDisplayRowPosition(m_iCursorRow + m_iLineSpacing) < 0)
				{
					bIsLastLine = true;
				}

				aobjCharacterData = (CharacterDataStruct[])aobjAnalyzedCharacterData[i];
				displayRow = GetDisplayRowPosition(m_iCursorRow);
				displayColumn = GetDisplayColumnPosition(m_iCursorColumn);

				//CheckDisplayRowPosition
				if(displayRow >= 0)
				{
					bCommand = CreateAllCommand(m_iCursorColumn,aobjCharacterData);
					// A row shorter than the logical width did not wrap at the border. The next
					// row therefore needs its own position command, which is why bFirstWrite is
					// reset at the bottom of the loop.
					if(aobjCharacterData.Length != m_objCapWindowStruct.GetLogicalColumns())
					{
						bOverColumnBorder = true;
					}
					if(bCommand.Length != 0)
					{
						// Only the first written segment, or the first one after a short row, is
						// preceded by an absolute cursor position command.
						if(bFirstWrite)
						{
							// (Logical - Viewport) + Standard-Mode
							//   Logical       : write start position
							//   Viewport      : display window
							//   Standard-Mode : Viewport standard position
							if(m_objCapWindowStruct.GetStandardMode() == 1)
							{
								wCommand.Append(GetPositionCommand(displayRow-m_objCapWindowStruct.GetStartRow(),displayColumn-m_objCapWindowStruct.GetStartColumn()));
							}
							else
							{
								wCommand.Append(GetPositionCommand(displayRow,displayColumn));
							}
							bFirstWrite = false;
						}
						if(lastData)
						{
							wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
						}
						wCommand.Append(bCommand);
					}
				}
				// The grid is updated even when the row is off screen, so that a later refresh
				// shows it.
				UpdateLogicalRowData(m_iCursorColumn, aobjCharacterData, lastData);

				// 스크롤 체크
				if(m_iCursorRow + m_iLineSpacing < m_objCapWindowStruct.GetLogicalRows())
				{
					if(!lastData)
					{
						m_iCursorRow = m_iCursorRow + m_iLineSpacing;
						m_iCursorColumn = 0;
					}
				}
				else if(!lastData)
				{
					wCommand.Append(GetScrollUpCommand(scrollUp, bIsLastLine, !bOverColumnBorder, m_iLineSpacing));
					// Only the first scroll of a call refreshes the viewport and enters scroll
					// mode. Later scrolls in the same call reuse that mode.
					if(scrollUp)
					{
						scrollUp = false;
					}
					m_iCursorColumn = 0;
				}
				if(bOverColumnBorder)
				{
					bFirstWrite = true;
				}
			}
			// The attribute reset goes in front of the output and overwrite mode is restored at
			// the end. Both are added only when something was emitted, so empty input yields an
			// empty array.
			if(wCommand.Length() != 0)
			{
				// m_objInitializeAttribute holds the attributes as they were at entry, copied at
				// the top of this method. Because AttributeChangeCommand updates
				// m_objCurrentAttribute as it goes, this first restores the device to the state
				// that the following change commands assume.
				wCommand.Insert(0, GetInitializeCommand(false));
				wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());//オーバライトで戻す
			}
			m_bOneCharacter = false;
			return(wCommand.GetBytes());
		}

		/// <summary>
		/// UTF-8를 적용한 DDU커맨드와 캐릭터 정보(情報) 획득 . 
		/// </summary>
		/// <param name="iStartRow">행의 시작점</param>
		/// <param name="iStartColumn">열의 개시 위치</param>
		/// <param name="vAnalyzedCharacterData">배열 내용 캐릭터 데이터 리스트</param>
		/// <param name="bOneCharacter">캐릭터 표시와 다른 커맨드를 넣을 경우 false. 표시하는 캐릭터 개별 설치.</param>
		/// <param name="strData">문자열 데이터</param>
		/// <returns></returns>
		public virtual byte[] CreateCommandAndData_UTF8(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData, bool bOneCharacter, string strData)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			byte[] bCommand = null;
			bool bFirstWrite = true;
			bool bOverColumnBorder = false;
			bool bIsLastLine = false;
 
			m_objInitializeAttribute = CharacterDataStructHelper.Clone(m_objInitializeAttribute,m_objCurrentAttribute);

			SetDisplayCurrentField();
			m_iLineSpacing = CheckLineSpacing(vAnalyzedCharacterData);
			m_bOneCharacter = bOneCharacter;
			ArrayList aobjAnalyzedCharacterData = null;
			aobjAnalyzedCharacterData = InsertScrollUpPosition_UTF8(iStartRow,iStartColumn,vAnalyzedCharacterData);
			aobjAnalyzedCharacterData = ConvertCharacterData_UTF8(aobjAnalyzedCharacterData);
			bool scrollUp = true;
			int loopNum = aobjAnalyzedCharacterData.Count;
			CharacterDataStruct[] aobjCharacterData = null;
			int displayRow = 0;
			int displayColumn = 0;
			bool lastData = false;
			m_iCursorRow = iStartRow;
			m_iCursorColumn = iStartColumn;
			for(int i = 0; i < loopNum; i++)
			{
				bOverColumnBorder = false;
				if(i >= loopNum - 1)
				{
					lastData = true;
				}
				if(i >= loopNum - 2 && loopNum >= 2 && GetDisplayRowPosition(m_iCursorRow + m_iLineSpacing) < 0)
				{
					bIsLastLine = true;
				}

				aobjCharacterData = (CharacterDataStruct[])aobjAnalyzedCharacterData[i];
				displayRow = GetDisplayRowPosition(m_iCursorRow);
				displayColumn = GetDisplayColumnPosition(m_iCursorColumn);

				//CheckDisplayRowPosition
				if(displayRow >= 0)
				{
					bCommand = CreateAllCommand_UTF8(m_iCursorColumn,aobjCharacterData);


					// 표시 유무가 Full캐릭터 정보로로 판단 될 경우 대책을 실시
					int cnt = 0;
					int fullCnt = 0;
					CharacterDataStruct tmpData = null;
					// The width of the row is recounted in cells: a full-width character counts 2
					// and any other character counts 1. A run of four 0x7F bytes directly after a
					// full-width character is its second half and is not counted again. If the
					// total differs from the logical column count, the row did not reach the
					// border and the next row needs a new position command.
					for(int j = 0 ; j < aobjCharacterData.Length ; j++){
						if(tmpData != null){
							cnt = 0;
							for(;cnt < 4; cnt++){
								if(aobjCharacterData[j].GetCharData_UTF8()[cnt] != 0x7F){
									break;
								}
							}
							if(tmpData.GetIsFullChar() && cnt == 4){
								tmpData = aobjCharacterData[j];
								continue;
							}else if(aobjCharacterData[j].GetIsFullChar()){
								fullCnt += 2;
							}else{
								fullCnt ++;
							}
						}else if(aobjCharacterData[j].GetIsFullChar()){
							fullCnt += 2;
						}else{
							fullCnt ++;
						}
						tmpData = aobjCharacterData[j];
					}
					// The row is treated as ending short of the right border when this count
					// differs from the logical column count.
					if(fullCnt != m_objCapWindowStruct.GetLogicalColumns())
					{
						bOverColumnBorder = true;
					}
					if(bCommand.Length != 0)
					{
						if(bFirstWrite)
						{
							// (Logical - Viewport) + Standard-Mode
							//   Logical       : write start position
							//   Viewport      : display window
							//   Standard-Mode : Viewport standard position
							if(m_objCapWindowStruct.GetStandardMode() == 1)
							{
								wCommand.Append(GetPositionCommand(displayRow-m_objCapWindowStruct.GetStartRow(),displayColumn-m_objCapWindowStruct.GetStartColumn()));
							}
							else
							{
								wCommand.Append(GetPositionCommand(displayRow,displayColumn));
							}
							bFirstWrite = false;
						}
						if(lastData)
						{
							wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
						}
						wCommand.Append(bCommand);
					}
				}
				UpdateLogicalRowData_UTF8(m_iCursorColumn, aobjCharacterData, lastData);

				// 스크롤 체크
				if(m_iCursorRow + m_iLineSpacing < m_objCapWindowStruct.GetLogicalRows())
				{
					if(!lastData)
					{
						m_iCursorRow = m_iCursorRow + m_iLineSpacing;
						m_iCursorColumn = 0;
					}
				}
				else if(!lastData)
				{
					wCommand.Append(GetScrollUpCommand_UTF8(scrollUp, bIsLastLine, !bOverColumnBorder, m_iLineSpacing));
					if(scrollUp)
					{
						scrollUp = false;
					}
					m_iCursorColumn = 0;
				}
				if(bOverColumnBorder)
				{
					bFirstWrite = true;
				}
			}
			if(wCommand.Length() != 0)
			{
				wCommand.Insert(0, GetInitializeCommand(false));
				wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());//오버라이트로 되돌린다
			}
			m_bOneCharacter = false;
			return(wCommand.GetBytes());
		}

		/// <summary>
		/// 출력 커맨드 획득.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iStartColumn">행의 처음부터 위치</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		/// <param name="bRefresh">리프레쉬 사용 여부</param>
		/// <returns>송신 데이터</returns>
		public virtual byte[] GetOutputCommand(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn, bool bRefresh)
		{
			CheckIllegalArea(iStartRow,iStartColumn,iEndRow,iEndColumn,m_objCapWindowStruct.GetLogicalRows(),m_objCapWindowStruct.GetLogicalColumns());
			SetDisplayCurrentField(iStartRow,iStartColumn,iEndRow,iEndColumn);
			byte[] l_bCommand = CreateOutputFieldCommand(iStartRow,iStartColumn,iEndRow,iEndColumn,bRefresh);
			SetDisplayOldField(iStartRow,iStartColumn,iEndRow,iEndColumn);
			m_iOldViewRow = m_iViewRow;
			m_iOldViewColumn = m_iViewColumn;
			return(l_bCommand);
		}

		/// <summary>
		/// UTF-8를 적용한 출력 커맨드 획득.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iStartColumn">행의 처음부터 위치</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		/// <param name="bRefresh">리프레쉬 사용 여부</param>
		/// <returns>송신 데이터</returns>
		public virtual byte[] GetOutputCommand_UTF8(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn, bool bRefresh)
		{
			CheckIllegalArea(iStartRow,iStartColumn,iEndRow,iEndColumn,m_objCapWindowStruct.GetLogicalRows(),m_objCapWindowStruct.GetLogicalColumns());
			SetDisplayCurrentField(iStartRow,iStartColumn,iEndRow,iEndColumn);
			byte[] l_bCommand = CreateOutputFieldCommand_UTF8(iStartRow,iStartColumn,iEndRow,iEndColumn,bRefresh);
			SetDisplayOldField(iStartRow,iStartColumn,iEndRow,iEndColumn);
			m_iOldViewRow = m_iViewRow;
			m_iOldViewColumn = m_iViewColumn;
			return(l_bCommand);
		}

		/// <summary>
		/// 출력 필드 커맨드 획득.
		/// </summary>
		/// <param name="iNewStartRow">행의 시작 행</param>
		/// <param name="iNewStartColumn">행의 처음부터 위치</param>
		/// <param name="iNewEndRow">행의 최후의 위치</param>
		/// <param name="iNewEndColumn">행의 최후의 위치</param>
		/// <param name="bRefresh">리프레쉬 사용 여부</param>
		/// <returns>송신 데이터</returns>
		protected virtual byte[] CreateOutputFieldCommand(int iNewStartRow, int iNewStartColumn, int iNewEndRow, int iNewEndColumn, bool bRefresh)
		{
			ByteArray l_objbCommandUsedOutputField = new ByteArray(new byte[0]);
			byte[] l_bCommand = null;
			int l_iWindowRows = m_objCapWindowStruct.GetViewportRows();
			int l_iLogicalRow = m_iViewRow;
			CharacterDataStruct[] l_aobjCharacterData = null;

			l_objbCommandUsedOutputField.Append(GetInitializeCommand(true));
			bool bFirstWrite = true;
			for(int i = 0 ; i < l_iWindowRows ; i++)
			{
				l_aobjCharacterData = CloneCharacterArray(m_aobjSpaceLine);
				l_iLogicalRow = m_iViewRow + i;
				// Rows outside the requested range or outside the grid are drawn from the blank
				// line template, so stale content is cleared.
				if(l_iLogicalRow >= 0 && l_iLogicalRow < m_objCapWindowStruct.GetLogicalRows() && l_iLogicalRow >= iNewStartRow && l_iLogicalRow <= iNewEndRow)
				{
					l_aobjCharacterData = m_aobjCharacterData[l_iLogicalRow];
				}
				l_bCommand = CreateCommand(iNewStartColumn,iNewEndColumn,l_iLogicalRow,0,bFirstWrite,l_aobjCharacterData);
				if(l_bCommand.Length != 0)
				{
					l_objbCommandUsedOutputField.Append(l_bCommand);
					l_bCommand = null;
					bFirstWrite = false;
				}
			}
			return(l_objbCommandUsedOutputField.GetBytes());
		}

		/// <summary>
		/// UTF-8 코드 정리를 실시한 출력 필드 커맨드 획득.
		/// </summary>
		/// <param name="iNewStartRow">행의 시작 행</param>
		/// <param name="iNewStartColumn">행의 처음부터 위치</param>
		/// <param name="iNewEndRow">행의 최후의 위치</param>
		/// <param name="iNewEndColumn">행의 최후의 위치</param>
		/// <param name="bRefresh">리프레쉬 사용 여부</param>
		/// <returns>송신 데이터</returns>
		protected virtual byte[] CreateOutputFieldCommand_UTF8(int iNewStartRow, int iNewStartColumn, int iNewEndRow, int iNewEndColumn, bool bRefresh)
		{
			ByteArray l_objbCommandUsedOutputField = new ByteArray(new byte[0]);
			byte[] l_bCommand = null;
			int l_iWindowRows = m_objCapWindowStruct.GetViewportRows();
			int l_iLogicalRow = m_iViewRow;
			CharacterDataStruct[] l_aobjCharacterData = null;

			l_objbCommandUsedOutputField.Append(GetInitializeCommand(true));
			bool bFirstWrite = true;
			for(int i = 0 ; i < l_iWindowRows ; i++)
			{
				l_aobjCharacterData = CloneCharacterArray(m_aobjSpaceLine);
				l_iLogicalRow = m_iViewRow + i;
				if(l_iLogicalRow >= 0 && l_iLogicalRow < m_objCapWindowStruct.GetLogicalRows() && l_iLogicalRow >= iNewStartRow && l_iLogicalRow <= iNewEndRow)
				{
					l_aobjCharacterData = m_aobjCharacterData[l_iLogicalRow];
				}
				l_bCommand = CreateCommand_UTF8(iNewStartColumn,iNewEndColumn,l_iLogicalRow,0,bFirstWrite,l_aobjCharacterData);
				if(l_bCommand.Length != 0)
				{
					l_objbCommandUsedOutputField.Append(l_bCommand);
					l_bCommand = null;
					bFirstWrite = false;
				}
			}
			return(l_objbCommandUsedOutputField.GetBytes());
		}

		/// <summary>
		/// 백 서치 플래그가 보관(保管)되지 있지 않을 경우 DDU커맨드 획득.
		/// </summary>
		/// <param name="iStartLogicalColumn">행의 시작 행</param>
		/// <param name="iEndLogicalColumn">행의 최후의 위치</param>
		/// <param name="iCurrentLogicalRow">행의 현재 위치</param>
		/// <param name="iBackSearch">백 서치 플래그</param>
		/// <param name="aobjCharacterDataStruct"></param>
		/// <returns>송신 데이터</returns>
		protected virtual byte[] CreateCommand(int iStartLogicalColumn, int iEndLogicalColumn, int iCurrentLogicalRow, int iBackSearch, CharacterDataStruct[] aobjCharacterDataStruct)
		{
			return CreateCommand(iStartLogicalColumn,iEndLogicalColumn,iCurrentLogicalRow,iBackSearch,true,aobjCharacterDataStruct);
		}

		/// <summary>
		/// 백 서치 플래그가 보관(保管)되지 있지 않을 경우 DDU커맨드 획득.
		/// </summary>
		/// <param name="iStartLogicalColumn">행의 시작 행</param>
		/// <param name="iEndLogicalColumn">행의 최후의 위치</param>
		/// <param name="iCurrentLogicalRow">행의 현재 위치</param>
		/// <param name="iBackSearch">백 서치 플래그</param>
		/// <param name="bAddPositionCommand">행 커맨드 부가 플래그</param>
		/// <param name="aobjCharacterDataStruct">캐릭터 데이터 구조체</param>
		/// <returns>송신 데이터</returns>
		protected virtual byte[] CreateCommand(int iStartLogicalColumn, int iEndLogicalColumn, int iCurrentLogicalRow, int iBackSearch, bool bAddPositionCommand, CharacterDataStruct[] aobjCharacterDataStruct)
		{
			ByteArray l_objbCommandUsedCreateField = new ByteArray(new byte[0]);
			CharacterDataStruct l_objCharacterData = null;
			int l_iViewColumn = m_iViewColumn + m_objCapWindowStruct.GetViewportColumns();
			bool l_bIsBlank = false;
			int l_iStartColumn = iStartLogicalColumn;
 
			int l_iTempDisplayBackSearchColumnPosition = 0;
			int l_iBeforeWritePosition = Int32.MinValue;
			int l_iColumnPosition = 0;
			int l_iRowPosition = 0;

			// Sizes of the current display field in cells, e.g. columns 2..9 give curColLogNum =
			// 8, and counts from the left and right edges of the field for this row. These counts
			// feed the border checks that blank out characters crossing the field edge.
			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int curRowLogNum = m_iCurrentEndRow - m_iCurrentStartRow + 1;
			int curColLogLeftNum = iCurrentLogicalRow - m_iCurrentStartRow + 1;
			int curColLogRightNum = curRowLogNum - curColLogLeftNum + 1;
			int curRowLogTopNum = 0;
			int curRowLogBottomNum = curColLogNum - curRowLogTopNum + 1;

			if(iBackSearch == 1)
			{
				l_iTempDisplayBackSearchColumnPosition = CheckBackSearchLeftPosition(iStartLogicalColumn,aobjCharacterDataStruct);
				if(l_iStartColumn != l_iTempDisplayBackSearchColumnPosition)
				{
					l_iStartColumn = l_iTempDisplayBackSearchColumnPosition;
				}
			}
			for(int i = m_iViewColumn; i < l_iViewColumn; i++)
			{
				l_bIsBlank = false;
				if(i < m_iCurrentStartColumn || i > m_iCurrentEndColumn)
				{
					l_objCharacterData = m_objNoChar;
					l_bIsBlank = true;
				}
				else
				{
					curRowLogTopNum++;
					curRowLogBottomNum = curColLogNum - curRowLogTopNum + 1;
					if(i < l_iStartColumn || i > iEndLogicalColumn)
					{
						continue;
					}
					l_objCharacterData = aobjCharacterDataStruct[i];
					if(!CheckHorizontalChar(l_objCharacterData,curRowLogTopNum,curRowLogBottomNum) ||
						!CheckVerticalChar(l_objCharacterData,curColLogLeftNum,curColLogRightNum))
					{
						l_objCharacterData = m_objNoChar;
						l_bIsBlank = true;
					}
				}
				if(l_objCharacterData != null)
				{
					// A position command is emitted when the next cell is not where the last write
					// ended, e.g. after a skipped or clipped cell. The first write also gets one
					// when bAddPositionCommand is true. Int32.MinValue marks "nothing written yet
					// on this row".
					if(i != l_iBeforeWritePosition && l_iBeforeWritePosition != Int32.MinValue  || bAddPositionCommand && l_iBeforeWritePosition == Int32.MinValue)
					{
						// (Logical - Viewport) + Standard-Mode
						//   Logical       : write start position
						//   Viewport      : display window
						//   Standard-Mode : Viewport standard position
						if(m_objCapWindowStruct.GetStandardMode() == 1)
						{
							l_iRowPosition = 0;
							l_iColumnPosition = 0;
						}
						else
						{
							l_iRowPosition = GetDisplayRowPosition(iCurrentLogicalRow);
							l_iColumnPosition = GetDisplayColumnPosition(i);
						}
						l_objbCommandUsedCreateField.Append(GetPositionCommand(l_iRowPosition,l_iColumnPosition));
					}
					l_objbCommandUsedCreateField.Append(AttributeChangeCommand(l_objCharacterData));
					l_objbCommandUsedCreateField.Append(l_objCharacterData.GetCharData());
					// The next expected write position is the cell after this character, e.g.
					// column 4 plus a width of 2 gives 6. A gap in the column sequence triggers a
					// new position command.
					l_iBeforeWritePosition = i + GetCharacterWidth(l_objCharacterData);
					// In one-character mode, output stops after the last byte of the first real
					// character, where the char length equals the multibyte position. Blank fill
					// does not count toward that stop.
					if(m_bOneCharacter && !l_bIsBlank && l_objCharacterData.GetCharLength() == l_objCharacterData.GetMultiBytePosition())
					{
						break;
					}
				}
			}
			return(l_objbCommandUsedCreateField.GetBytes());
		}

		/// <summary>
		/// UTF-8 처리를 실시할 경우 정보(情報) 획득.
		/// </summary>
		/// <param name="iStartLogicalColumn">행의 시작 행</param>
		/// <param name="iEndLogicalColumn">행의 최후의 위치</param>
		/// <param name="iCurrentLogicalRow">행의 현재 위치</param>
		/// <param name="iBackSearch">백 서치 플래그</param>
		/// <param name="bAddPositionCommand">행 커맨드 부가 플래그</param>
		/// <param name="aobjCharacterDataStruct">캐릭터 데이터 구조체</param>
		/// <returns>UTF-8 처리를 실시한 캐릭터 정보(情報) 획득</returns>
		protected virtual byte[] CreateCommand_UTF8(int iStartLogicalColumn, int iEndLogicalColumn, int iCurrentLogicalRow, int iBackSearch, bool bAddPositionCommand, CharacterDataStruct[] aobjCharacterDataStruct)
		{
			ByteArray l_objbCommandUsedCreateField = new ByteArray(new byte[0]);
			CharacterDataStruct l_objCharacterData = null;
			int l_iViewColumn = m_iViewColumn + m_objCapWindowStruct.GetViewportColumns();
			bool l_bIsBlank = false;
			int l_iStartColumn = iStartLogicalColumn;
 
			int l_iTempDisplayBackSearchColumnPosition = 0;
			int l_iBeforeWritePosition = Int32.MinValue;
			int l_iColumnPosition = 0;
			int l_iRowPosition = 0;

			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int curRowLogNum = m_iCurrentEndRow - m_iCurrentStartRow + 1;
			int curColLogLeftNum = iCurrentLogicalRow - m_iCurrentStartRow + 1;
			int curColLogRightNum = curRowLogNum - curColLogLeftNum + 1;
			int curRowLogTopNum = 0;
			int curRowLogBottomNum = curColLogNum - curRowLogTopNum + 1;

			if(iBackSearch == 1)
			{
				l_iTempDisplayBackSearchColumnPosition = CheckBackSearchLeftPosition_UTF8(iStartLogicalColumn,aobjCharacterDataStruct);
				if(l_iStartColumn != l_iTempDisplayBackSearchColumnPosition)
				{
					l_iStartColumn = l_iTempDisplayBackSearchColumnPosition;
				}
			}
			CharacterDataStruct tmpData = null;
			for(int i = m_iViewColumn; i < l_iViewColumn; i++)
			{
				l_bIsBlank = false;
				if(i < m_iCurrentStartColumn || i > m_iCurrentEndColumn)
				{
					l_objCharacterData = m_objNoChar;
					l_bIsBlank = true;
				}
				else
				{
					curRowLogTopNum++;
					curRowLogBottomNum = curColLogNum - curRowLogTopNum + 1;
					if(i < l_iStartColumn || i > iEndLogicalColumn)
					{
						continue;
					}
					l_objCharacterData = aobjCharacterDataStruct[i];
					if(!CheckHorizontalChar_UTF8(l_objCharacterData,curRowLogTopNum,curRowLogBottomNum) ||
						!CheckVerticalChar(l_objCharacterData,curColLogLeftNum,curColLogRightNum))
					{
						l_objCharacterData = m_objNoChar;
						l_bIsBlank = true;
					}
				}
				//화면 표시 범위인지 판정( 캐릭터 표시가 안되그나 Hide될 경우를 대비) 
				int ckLcnt= 0;
				if(l_objCharacterData != null){
					// A cell made of four 0x7F bytes directly after a full-width character is the
					// right half of that character. It is skipped so that the wide glyph is not
					// overwritten by a filler.
					if(tmpData != null){
						ckLcnt= 0;
						for(;ckLcnt < 4; ckLcnt++){
							if(l_objCharacterData.GetCharData_UTF8()[ckLcnt] != 0x7F){
								break;
							}
						}
						if(tmpData.GetIsFullChar() && ckLcnt== 4){
							tmpData =  (CharacterDataStruct)l_objCharacterData.Clone();
							continue;
						}
					}
					if(i != l_iBeforeWritePosition && l_iBeforeWritePosition != Int32.MinValue  || bAddPositionCommand && l_iBeforeWritePosition == Int32.MinValue)
					{
						// (Logical - Viewport) + Standard-Mode
						//   Logical       : write start position
						//   Viewport      : display window
						//   Standard-Mode : Viewport standard position
						if(m_objCapWindowStruct.GetStandardMode() == 1)
						{
							l_iRowPosition = 0;
							l_iColumnPosition = 0;
						}
						else
						{
							l_iRowPosition = GetDisplayRowPosition(iCurrentLogicalRow);
							l_iColumnPosition = GetDisplayColumnPosition(i);
						}
						l_objbCommandUsedCreateField.Append(GetPositionCommand(l_iRowPosition,l_iColumnPosition));
					}
					l_objbCommandUsedCreateField.Append(AttributeChangeCommand(l_objCharacterData));

					// 캐릭터 데이터가 NoChar일 경우 공란으로 아닐 경우에는 문자열 표시
					ckLcnt = 0;
					for(;ckLcnt < 4; ckLcnt++){
						if(l_objCharacterData.GetCharData_UTF8()[ckLcnt] != 0x7F){
							break;
						}
					}
					// A cell of four 0x7F bytes is sent as a single 0x7F byte, not as four.
					if(ckLcnt == 4){
						l_objbCommandUsedCreateField.Append((byte)0x7F);
					}else{
						l_objbCommandUsedCreateField.Append(l_objCharacterData.GetCharData_UTF8());
					}
					// The next expected write position is column i plus this character's width. A
					// later cell that does not start there gets a fresh position command.
					l_iBeforeWritePosition = i + GetCharacterWidth(l_objCharacterData);
					if(m_bOneCharacter && !l_bIsBlank && l_objCharacterData.GetCharLength() == l_objCharacterData.GetMultiBytePosition())
					{
						break;
					}
					tmpData = (CharacterDataStruct)l_objCharacterData.Clone();
				}
			}
			return(l_objbCommandUsedCreateField.GetBytes());
		}

		/// <summary>
		/// 백 서치 업 커맨드의 획득.
		/// </summary>
		/// <param name="iCurrentRow">행의 현재 행</param>
		/// <param name="iCurrentColumn">행의 현재열</param>
		/// <returns>백 서치 업 커맨드</returns>
		protected virtual byte[] CreateBackSearchUpCommand(int iCurrentRow, int iCurrentColumn)
		{
			ByteArray l_objBackSearchCommand = new ByteArray(new byte[0]);
			int l_iRowPosition = 0;
			int l_iColumnPosition = 0;

			int l_iUpLoopNum = 1;
			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int curRowLogNum = m_iCurrentEndRow - m_iCurrentStartRow + 1;
			int curColLogLeftNum = iCurrentColumn + 1;
			int curColLogRightNum = curColLogNum - curColLogLeftNum + 1;
			int curRowLogTopNum = iCurrentRow - m_iCurrentStartRow + 1;
			int curRowLogBottomNum = curRowLogNum - curRowLogTopNum + 1;
			CharacterDataStruct l_objBackCharacter = null;
			int l_iTempCurrentColumn = iCurrentColumn;
			int l_iLoopNum = 1;
			int l_iTempLoopNum = 1;
			CharacterDataStruct l_objTempCharacter = null;

			// The scan looks upward for a taller character whose line spacing still covers the
			// current row. Such a character is redrawn, and the cursor is then moved back to the
			// current position.
			for(int i = iCurrentRow-1; i >= 0;i--)
			{
				curRowLogTopNum--;
				curRowLogBottomNum = curRowLogNum - curRowLogTopNum + 1;
				l_objBackCharacter = m_aobjCharacterData[i][iCurrentColumn];
				if(l_objBackCharacter != null)
				{
					if(l_objBackCharacter.GetMultiBytePosition() == 1)
					{
						// A character whose line spacing does not reach down to the current row
						// ends the search.
						if(l_objBackCharacter.GetLineSpacing() <= l_iUpLoopNum)
						{
							break;
						}
						if(CheckBottomBorder(l_objBackCharacter,curRowLogBottomNum) &&
							CheckRightBorder(l_objBackCharacter,curColLogRightNum))
						{
							l_iRowPosition = GetDisplayRowPosition(i);
							l_iColumnPosition = GetDisplayColumnPosition(iCurrentColumn);
							l_objBackSearchCommand.Append(GetPositionCommand(l_iRowPosition,l_iColumnPosition));
							l_objBackSearchCommand.Append(AttributeChangeCommand(l_objBackCharacter));
							l_objTempCharacter = l_objBackCharacter;
							l_iTempCurrentColumn = iCurrentColumn;
							l_iLoopNum = l_objBackCharacter.GetCharLength();
							l_iTempLoopNum = 1;
							for(; l_iTempLoopNum <= l_iLoopNum ; l_iTempLoopNum++)
							{
								l_objTempCharacter = m_aobjCharacterData[i][l_iTempCurrentColumn];
								l_objBackSearchCommand.Append(l_objTempCharacter.GetCharData());
								l_iTempCurrentColumn = l_iTempCurrentColumn + GetCharacterWidth(l_objBackCharacter);
							}
							l_iRowPosition = GetDisplayRowPosition(iCurrentRow);
							l_iColumnPosition = GetDisplayColumnPosition(iCurrentColumn);
							l_objBackSearchCommand.Append(GetPositionCommand(l_iRowPosition,l_iColumnPosition));
							break;
						}
					}
				}
				l_iUpLoopNum++;
			}
			return(l_objBackSearchCommand.GetBytes());
		}

		/// <summary>
		/// UTF-8를 적용한 백 서치 업 커맨드의 획득.
		/// </summary>
		/// <param name="iCurrentRow">행의 현재 행</param>
		/// <param name="iCurrentColumn">행의 현재열</param>
		/// <returns>백 서치 업 커맨드</returns>
		protected virtual byte[] CreateBackSearchUpCommand_UTF8(int iCurrentRow, int iCurrentColumn)
		{
			ByteArray l_objBackSearchCommand = new ByteArray(new byte[0]);
			int l_iRowPosition = 0;
			int l_iColumnPosition = 0;

			int l_iUpLoopNum = 1;
			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int curRowLogNum = m_iCurrentEndRow - m_iCurrentStartRow + 1;
			int curColLogLeftNum = iCurrentColumn + 1;
			int curColLogRightNum = curColLogNum - curColLogLeftNum + 1;
			int curRowLogTopNum = iCurrentRow - m_iCurrentStartRow + 1;
			int curRowLogBottomNum = curRowLogNum - curRowLogTopNum + 1;
			CharacterDataStruct l_objBackCharacter = null;
			int l_iTempCurrentColumn = iCurrentColumn;
			int l_iLoopNum = 1;
			int l_iTempLoopNum = 1;
			CharacterDataStruct l_objTempCharacter = null;

			for(int i = iCurrentRow-1; i >= 0;i--)
			{
				curRowLogTopNum--;
				curRowLogBottomNum = curRowLogNum - curRowLogTopNum + 1;
				l_objBackCharacter = m_aobjCharacterData[i][iCurrentColumn];
				if(l_objBackCharacter != null)
				{
					if(l_objBackCharacter.GetMultiBytePosition() == 1)
					{
						if(l_objBackCharacter.GetLineSpacing() <= l_iUpLoopNum)
						{
							break;
						}
						if(CheckBottomBorder(l_objBackCharacter,curRowLogBottomNum) &&
							CheckRightBorder_UTF8(l_objBackCharacter,curColLogRightNum))
						{
							l_iRowPosition = GetDisplayRowPosition(i);
							l_iColumnPosition = GetDisplayColumnPosition(iCurrentColumn);
							l_objBackSearchCommand.Append(GetPositionCommand(l_iRowPosition,l_iColumnPosition));
							l_objBackSearchCommand.Append(AttributeChangeCommand(l_objBackCharacter));
							l_objTempCharacter = l_objBackCharacter;
							l_iTempCurrentColumn = iCurrentColumn;
							l_iLoopNum = l_objBackCharacter.GetCharLength();
							l_iTempLoopNum = 1;
							for(; l_iTempLoopNum <= l_iLoopNum ; l_iTempLoopNum++)
							{
								l_objTempCharacter = m_aobjCharacterData[i][l_iTempCurrentColumn];
								l_objBackSearchCommand.Append(l_objTempCharacter.GetCharData());
								l_iTempCurrentColumn = l_iTempCurrentColumn + GetCharacterWidth(l_objBackCharacter);
							}
							l_iRowPosition = GetDisplayRowPosition(iCurrentRow);
							l_iColumnPosition = GetDisplayColumnPosition(iCurrentColumn);
							l_objBackSearchCommand.Append(GetPositionCommand(l_iRowPosition,l_iColumnPosition));
							break;
						}
					}
				}
				l_iUpLoopNum++;
			}
			return(l_objBackSearchCommand.GetBytes());
		}

		/// <summary>
		/// 좌측의 캐릭터 터미널의 확인.
		/// </summary>
		/// <param name="iStartPosition">백 서치 행의 시작 행</param>
		/// <param name="aobjCheckCharacter">캐릭터 데이터 배열</param>
		/// <returns>왼쪽의 캐릭터 터미널</returns>
		protected virtual int CheckBackSearchLeftPosition(int iStartPosition, CharacterDataStruct[] aobjCheckCharacter)
		{
			int i = 0;
			int l_iWidthCount = 0;
			int l_iBorderCount = 0;
			int l_iCurrentCharacterWidth = 0;
			CharacterDataStruct l_objCharacterData = null;
			int returnColumn = iStartPosition;

			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			l_iCurrentCharacterWidth = iStartPosition - m_iCurrentStartColumn + 1;
			l_iCurrentCharacterWidth ++;
			l_iBorderCount = curColLogNum - l_iCurrentCharacterWidth + 1;

			for(i = iStartPosition; i >= 0; i--)
			{
				if(i < m_iCurrentStartColumn)
				{
					break;
				}
				l_iCurrentCharacterWidth--;
				l_iBorderCount = curColLogNum - l_iCurrentCharacterWidth + 1;
				l_objCharacterData = aobjCheckCharacter[i];
				if(l_objCharacterData != null)
				{
					if(l_objCharacterData.GetMultiBytePosition() == 1)
					{
						// The scan walks left from the start column to the first byte of a
						// multibyte character. That start is used only if the character is wide
						// enough to still cover the start column and it fits inside the right
						// border. Otherwise the original start is kept.
						if((GetCharacterWidth(l_objCharacterData) * l_objCharacterData.GetCharLength()) <= l_iWidthCount || !CheckRightBorder(l_objCharacterData,l_iBorderCount))
						{
							break;
						}
						returnColumn = i;
						break;
					}
				}
				l_iWidthCount++;
			}
			return returnColumn;
		}

		/// <summary>
		/// UTF-8를 적용 유무가 보관(保管)되지 있지 않을 경우 좌측의 캐릭터 터미널의 확인.
		/// </summary>
		/// <param name="iStartPosition">백 서치 행의 시작 행</param>
		/// <param name="aobjCheckCharacter">캐릭터 데이터 배열</param>
		/// <returns>왼쪽의 캐릭터 터미널</returns>
		protected virtual int CheckBackSearchLeftPosition_UTF8(int iStartPosition, CharacterDataStruct[] aobjCheckCharacter)
		{
			int i = 0;
			int l_iWidthCount = 0;
			int l_iBorderCount = 0;
			int l_iCurrentCharacterWidth = 0;
			CharacterDataStruct l_objCharacterData = null;
			int returnColumn = iStartPosition;

			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			l_iCurrentCharacterWidth = iStartPosition - m_iCurrentStartColumn + 1;
			l_iCurrentCharacterWidth ++;
			l_iBorderCount = curColLogNum - l_iCurrentCharacterWidth + 1;

			for(i = iStartPosition; i >= 0; i--)
			{
				if(i < m_iCurrentStartColumn)
				{
					break;
				}
				l_iCurrentCharacterWidth--;
				l_iBorderCount = curColLogNum - l_iCurrentCharacterWidth + 1;
				l_objCharacterData = aobjCheckCharacter[i];
				if(l_objCharacterData != null)
				{
					if(l_objCharacterData.GetMultiBytePosition() == 1)
					{
						if((GetCharacterWidth(l_objCharacterData) * l_objCharacterData.GetCharLength()) <= l_iWidthCount || !CheckRightBorder_UTF8(l_objCharacterData,l_iBorderCount))
						{
							break;
						}
						returnColumn = i;
						break;
					}
				}
				l_iWidthCount++;
			}
			return returnColumn;
		}

		/// <summary>
		/// 일괄 커맨드의 획득.
		/// </summary>
		/// <param name="iStartColumn">행의 시작 행</param>
		/// <param name="aobjCharacterDataStruct">캐릭터 데이터 배열</param>
		/// <returns>일괄 커맨드</returns>
		protected virtual byte[] CreateAllCommand(int iStartColumn, CharacterDataStruct[] aobjCharacterDataStruct)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			CharacterDataStruct p_objCharacterData = null;
			int iNowColumn = iStartColumn;
			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int curColLogLeftNum = 0;
			int curColLogRightNum = 0;

			for(int i = 0; i < aobjCharacterDataStruct.Length; i++)
			{
				p_objCharacterData = aobjCharacterDataStruct[i];
				if(p_objCharacterData.GetCharData() == 13)
				{
					iNowColumn = 0;
				}
				if(iNowColumn >= m_iViewColumn + m_objCapWindowStruct.GetViewportColumns())
				{
					break;
				}
				if(iNowColumn < m_iViewColumn)
				{
					iNowColumn = iNowColumn + GetCharacterWidth(p_objCharacterData);
				}
				else
				{
					curColLogLeftNum = iNowColumn - m_iCurrentStartColumn + 1;
					curColLogRightNum = curColLogNum - curColLogLeftNum + 1;
					if(!CheckRightBorder(p_objCharacterData,curColLogRightNum))
					{
						break;
					}
					wCommand.Append(AttributeChangeCommand(p_objCharacterData));
					wCommand.Append(p_objCharacterData.GetCharData());
					iNowColumn = iNowColumn + GetCharacterWidth(p_objCharacterData);
				}
			}
			return wCommand.GetBytes();
		}

		/// <summary>
		/// UTF-8를 적용 유무가 보관(保管)되지 않았을 경우 일괄 커맨드 획득.
		/// </summary>
		/// <param name="iStartColumn">행의 시작 행</param>
		/// <param name="aobjCharacterDataStruct">캐릭터 데이터 배열</param>
		/// <returns>일괄 커맨드</returns>
		protected virtual byte[] CreateAllCommand_UTF8(int iStartColumn, CharacterDataStruct[] aobjCharacterDataStruct)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			CharacterDataStruct p_objCharacterData = null;
			int iNowColumn = iStartColumn;
			int curColLogNum = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int curColLogLeftNum = 0;
			int curColLogRightNum = 0;

			for(int i = 0; i < aobjCharacterDataStruct.Length; i++)
			{
				p_objCharacterData = aobjCharacterDataStruct[i];
				if(p_objCharacterData.GetCharData_UTF8()[0] == 13)
				{
					iNowColumn = 0;
				}
				if(iNowColumn >= m_iViewColumn + m_objCapWindowStruct.GetViewportColumns())
				{
					break;
				}
				if(iNowColumn < m_iViewColumn)
				{
					iNowColumn = iNowColumn + GetCharacterWidth(p_objCharacterData);
				}
				else
				{
					curColLogLeftNum = iNowColumn - m_iCurrentStartColumn + 1;
					curColLogRightNum = curColLogNum - curColLogLeftNum + 1;
					if(!CheckRightBorder_UTF8(p_objCharacterData,curColLogRightNum))
					{
						break;
					}
					wCommand.Append(AttributeChangeCommand(p_objCharacterData));
					wCommand.Append(p_objCharacterData.GetCharData_UTF8());
					iNowColumn = iNowColumn + GetCharacterWidth(p_objCharacterData);
				}
			}
			return wCommand.GetBytes();
		}

		/// <summary>
		/// 스크롤 업 커맨드의 획득.
		/// </summary>
		/// <param name="bFirstScrollUp">처음 스크롤</param>
		/// <param name="bLastScrollUp">마지막 스크롤</param>
		/// <param name="bOverColumnScrollUp">열의 최대치를 초과한 스크롤</param>
		/// <param name="iScrollRows">스크롤 행수</param>
		/// <returns>스크롤하는 커맨드</returns>
		protected virtual byte[] GetScrollUpCommand(bool bFirstScrollUp, bool bLastScrollUp, bool bOverColumnScrollUp, int iScrollRows)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			if(bFirstScrollUp)
			{
				try{
					// m_bOneCharacter is cleared for the full refresh so that CreateCommand does
					// not stop after one character. It is set back to true afterwards.
					if(m_bOneCharacter)
					{
						m_bOneCharacter = false;
						wCommand.Append(GetOutputCommand(m_iViewRow,m_iViewColumn,m_iViewRow+(m_objCapWindowStruct.GetViewportRows()-1),m_iViewColumn+(m_objCapWindowStruct.GetViewportColumns()-1),true));
						m_bOneCharacter = true;
					}
					else
					{
						wCommand.Append(GetOutputCommand(m_iViewRow,m_iViewColumn,m_iViewRow+(m_objCapWindowStruct.GetViewportRows()-1),m_iViewColumn+(m_objCapWindowStruct.GetViewportColumns()-1),true));
					}
				}
				catch(IllegalParameterException)
				{
				}
				wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(true));
			}
			int region = 0;
			// When entering scroll mode, or after a row that ended short of the border, the first
			// scroll command already moves one row, so one fewer plain scroll is needed. For
			// example, a spacing of 2 gives 1 extra scroll. Otherwise all iScrollRows scrolls are
			// sent.
			if(bFirstScrollUp | bOverColumnScrollUp)
			{
				region = iScrollRows - 1;
			}
			else
			{
				region = iScrollRows;
			}
			for(int i = 0; i < region ; i++)
			{
				wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(false));
			}
			if(bLastScrollUp)
			{
				wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());//オーバライトに設定
			}
			// The row that scrolls into view is drawn at the viewport bottom row. The expression
			// reduces to m_iViewRow + viewport rows - 1.
			CharacterDataStruct[] l_objNextRowData = GetNextRowData(iScrollRows);
			if(l_objNextRowData.Length != 0)
			{
				int l_iPrintRow = m_iViewRow + m_objCapWindowStruct.GetViewportRows() + iScrollRows - 1;
				l_iPrintRow = l_iPrintRow - iScrollRows;
				wCommand.Append(CreateCommand(m_iViewColumn,(m_iViewColumn + m_objCapWindowStruct.GetViewportColumns()),l_iPrintRow,0,false,l_objNextRowData));
			}
			// The grid is shifted only after the incoming row has been read from it. Reversing the
			// order would draw the wrong row.
			ScrollUpAllCharacterData(iScrollRows);
			// For a multi-row line spacing on the last line, scroll mode is re-entered for the
			// remaining spacing - 1 rows, e.g. spacing 3 gives 1 mode scroll plus 1 plain scroll.
			if(bLastScrollUp && iScrollRows-1 >= 1)
			{
				wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(true));
				for(int i = 0; i < iScrollRows-2 ; i++)
				{
					wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(false));
				}
				wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());//じ更にオーバライトで戻す
			}
			return(wCommand.GetBytes());
		}

		/// <summary>
		/// UTF-8 처리를 실시한 스크롤 업 커맨드의 획득.
		/// </summary>
		/// <param name="bFirstScrollUp">처음 스크롤</param>
		/// <param name="bLastScrollUp">마지막 스크롤</param>
		/// <param name="bOverColumnScrollUp">열의 최대치를 초과한 스크롤</param>
		/// <param name="iScrollRows">스크롤 행수</param>
		/// <returns>스크롤하는 커맨드</returns>
		protected virtual byte[] GetScrollUpCommand_UTF8(bool bFirstScrollUp, bool bLastScrollUp, bool bOverColumnScrollUp, int iScrollRows)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			if(bFirstScrollUp)
			{
				try{
					if(m_bOneCharacter)
					{
						m_bOneCharacter = false;
						wCommand.Append(GetOutputCommand_UTF8(m_iViewRow,m_iViewColumn,m_iViewRow+(m_objCapWindowStruct.GetViewportRows()-1),m_iViewColumn+(m_objCapWindowStruct.GetViewportColumns()-1),true));
						m_bOneCharacter = true;
					}
					else
					{
						wCommand.Append(GetOutputCommand_UTF8(m_iViewRow,m_iViewColumn,m_iViewRow+(m_objCapWindowStruct.GetViewportRows()-1),m_iViewColumn+(m_objCapWindowStruct.GetViewportColumns()-1),true));
					}
				}
				catch(IllegalParameterException)
				{
				}
				wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(true));
			}
			int region = 0;
			if(bFirstScrollUp | bOverColumnScrollUp)
			{
				region = iScrollRows - 1;
			}
			else
			{
				region = iScrollRows;
			}
			for(int i = 0; i < region ; i++)
			{
				wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(false));
			}
			if(bLastScrollUp)
			{
				wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());//オーバライトに設定
			}
			CharacterDataStruct[] l_objNextRowData = GetNextRowData(iScrollRows);
			if(l_objNextRowData.Length != 0)
			{
				int l_iPrintRow = m_iViewRow + m_objCapWindowStruct.GetViewportRows() + iScrollRows - 1;
				l_iPrintRow = l_iPrintRow - iScrollRows;
				wCommand.Append(CreateCommand_UTF8(m_iViewColumn,(m_iViewColumn + m_objCapWindowStruct.GetViewportColumns()),l_iPrintRow,0,false,l_objNextRowData));
			}
			ScrollUpAllCharacterData(iScrollRows);
			if(bLastScrollUp && iScrollRows-1 >= 1)
			{
				wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(true));
				for(int i = 0; i < iScrollRows-2 ; i++)
				{
					wCommand.Append(m_objDisplayWindowCommand.GetScrollUpCommand(false));
				}
				wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());//じ更にオーバライトで戻す
			}
			return(wCommand.GetBytes());
		}

		/// <summary>
		/// 행 커맨드 획득.
		/// </summary>
		/// <param name="iRowPosition">행의 위치</param>
		/// <param name="iColumnPosition">위치의 행</param>
		/// <returns></returns>
		protected virtual byte[] GetPositionCommand(int iRowPosition, int iColumnPosition)
		{
			return m_objDisplayWindowCommand.GetPositionCommand(iRowPosition,iColumnPosition);
		}

		/// <summary>
		/// 초기화 취소 커맨드 획득.
		/// </summary>
		/// <param name="bCurrentAttribute">현재 설정</param>
		/// <returns></returns>
		protected virtual byte[] GetInitializeCommand(bool bCurrentAttribute)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			CharacterDataStruct wDataStruct = null;
			try
			{
				if(bCurrentAttribute)
				{
					wDataStruct = m_objCurrentAttribute;
				}
				else
				{
					wDataStruct = m_objInitializeAttribute;
				}
				// A null attribute results in an empty command instead of an exception.
				wCommand.Append(GetAttributeCommand(wDataStruct));
			}
			catch(IllegalParameterException)
			{
				return(new byte[0]);
			}
			wCommand.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
			return (wCommand.GetBytes());
		}

		/// <summary>
		/// 캐릭터 정보(情報)에 해당하는 커맨드 획득.
		/// </summary>
		/// <param name="objCurrentCharacterData"></param>
		/// <returns></returns>
		public virtual byte[] GetAttributeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			if(objCurrentCharacterData == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"objChrrentCharacterData");
			}
			ByteArray wCommand = new ByteArray(new byte[0]);
			if(m_objCapEscapeSequenceStruct.GetESCBlink())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetBlinkAttributeCommand(objCurrentCharacterData.GetBlinkAttribute()));
			}
			if(m_objCapEscapeSequenceStruct.GetESCReverse())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetReverseAttributeCommand(objCurrentCharacterData.GetReverseAttribute()));
			}
			if(m_objCapEscapeSequenceStruct.GetESCBold())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetBoldAttributeCommand(objCurrentCharacterData.GetBoldAttribute()));
			}
			wCommand.Append(m_objDisplayWindowCommand.GetCharacterSetCommand(objCurrentCharacterData.GetCharacterSet(),m_bSupportMultibyteCommand));
			return(wCommand.GetBytes());
		}

		/// <summary>
		/// 속성 전환.
		/// </summary>
		/// <param name="objCurrentCharacterData">캐릭터 데이터</param>
		/// <returns></returns>
		protected virtual byte[] AttributeChangeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			ByteArray wCommand = new ByteArray(new byte[0]);
			// An attribute command is sent only when the attribute differs from the tracked
			// current state. The state is then updated, so a following identical character costs
			// no bytes. Blink, reverse and bold are also skipped when the device lacks the
			// matching escape capability.
			if(objCurrentCharacterData.GetBlinkAttribute() != m_objCurrentAttribute.GetBlinkAttribute() && m_objCapEscapeSequenceStruct.GetESCBlink())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetBlinkAttributeCommand(objCurrentCharacterData.GetBlinkAttribute()));
				m_objCurrentAttribute.SetBlinkAttribute(objCurrentCharacterData.GetBlinkAttribute());
			}
			if(objCurrentCharacterData.GetReverseAttribute() != m_objCurrentAttribute.GetReverseAttribute() && m_objCapEscapeSequenceStruct.GetESCReverse())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetReverseAttributeCommand(objCurrentCharacterData.GetReverseAttribute()));
				m_objCurrentAttribute.SetReverseAttribute(objCurrentCharacterData.GetReverseAttribute());
			}
			if(objCurrentCharacterData.GetBoldAttribute() != m_objCurrentAttribute.GetBoldAttribute() && m_objCapEscapeSequenceStruct.GetESCBold())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetBoldAttributeCommand(objCurrentCharacterData.GetBoldAttribute()));
				m_objCurrentAttribute.SetBoldAttribute(objCurrentCharacterData.GetBoldAttribute());
			}
			if(objCurrentCharacterData.GetCharacterSet() != m_objCurrentAttribute.GetCharacterSet())
			{
				wCommand.Append(m_objDisplayWindowCommand.GetCharacterSetCommand(objCurrentCharacterData.GetCharacterSet(),m_bSupportMultibyteCommand));
				m_objCurrentAttribute.SetCharacterSet(objCurrentCharacterData.GetCharacterSet());
			}
			return wCommand.GetBytes();
		}

		/// <summary>
		/// 스크롤 정보(情報) 배열 획득.
		/// </summary>
		/// <param name="iStartRow">스크롤 개시 시 행 위치</param>
		/// <param name="iStartColumn">스크롤 개시 시 열 위치</param>
		/// <param name="vAnalyzedCharacterData">표시 내용</param>
		/// <returns></returns>
		protected virtual ArrayList InsertScrollUpPosition(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData)
		{
			ArrayList aobjNewCharacterData = new ArrayList(0);
			int iLogicalColumns = m_objCapWindowStruct.GetLogicalColumns();
			int iLogicalRows = m_objCapWindowStruct.GetLogicalRows();
			int iColumnsCount = iStartColumn;
			int iRowsCount = iStartRow;
			CharacterDataStruct objChrData = null;
			CharacterDataStruct objChrLF = new CharacterDataStruct();
			objChrLF.SetDataType(1);
			objChrLF.SetCharData(10);
			int iBorderCount = iLogicalColumns - iColumnsCount;
 			int loopNum = 0;
			int loopMax = vAnalyzedCharacterData.Count;
			for(loopNum = 0 ; loopNum < loopMax; loopNum++)
			{
				if(iRowsCount >= iLogicalRows)
				{
					// Once past the bottom, row counting is clamped to the last position, matching
					// how the display scrolls instead of growing.
					iRowsCount = iLogicalRows - m_iLineSpacing;
				}
				objChrData = (CharacterDataStruct)vAnalyzedCharacterData[loopNum];
				if(objChrData.GetCharData() == 10 || objChrData.GetCharData() == 13)
				{
					iColumnsCount = 0;
					if(objChrData.GetCharData() == 10)
					{
						iRowsCount = iRowsCount + m_iLineSpacing;
					}
				}
				else
				{
					// Only the first byte of a multibyte character is checked. If the full
					// character does not fit in the remaining columns, an LF is inserted before it
					// so it moves whole to the next line.
					if(objChrData.GetMultiBytePosition() == 1 && !CheckRightBorder(objChrData,iBorderCount))
					{
						iColumnsCount = 0;
						iRowsCount = iRowsCount + m_iLineSpacing;
						aobjNewCharacterData.Add(objChrLF);
					}
					iColumnsCount = iColumnsCount + GetCharacterWidth(objChrData);
				}
				// The original character is always kept, including an LF or CR, so that the later
				// split and merge see it.
				aobjNewCharacterData.Add(objChrData);
				iBorderCount = iLogicalColumns - iColumnsCount;
			}
			return(aobjNewCharacterData);
		}

		/// <summary>
		/// 스태틱 라인 정보(情報) 배열 획득.
		/// </summary>
		/// <param name="iStartRow">스태틱 라인의 개시 행 위치</param>
		/// <param name="iStartColumn">스태틱 라인의 개시 열 위치</param>
		/// <param name="vAnalyzedCharacterData">표시 내용</param>
		/// <returns></returns>
		protected virtual ArrayList InsertScrollUpPosition_UTF8(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData)
		{
			ArrayList aobjNewCharacterData = new ArrayList(0);
			int iLogicalColumns = m_objCapWindowStruct.GetLogicalColumns();
			int iLogicalRows = m_objCapWindowStruct.GetLogicalRows();
			int iColumnsCount = iStartColumn;
			int iRowsCount = iStartRow;
			CharacterDataStruct objChrData = null;
			CharacterDataStruct objChrLF = new CharacterDataStruct();
			objChrLF.SetDataType(1);
			byte[] buff = new byte[1];
			buff[0] = 10;
			objChrLF.SetCharData_UTF8(buff);
			objChrLF.SetCharStringData("\n");
			int iBorderCount = iLogicalColumns - iColumnsCount;
 			int loopNum = 0;
			int loopMax = vAnalyzedCharacterData.Count;
			for(loopNum = 0 ; loopNum < loopMax; loopNum++)
			{
				if(iRowsCount >= iLogicalRows)
				{
					iRowsCount = iLogicalRows - m_iLineSpacing;
				}
				objChrData = (CharacterDataStruct)vAnalyzedCharacterData[loopNum];
				if( objChrData.GetCharData_UTF8()[0] == 10 || objChrData.GetCharData_UTF8()[0] == 13)
				{
					iColumnsCount = 0;
					if(objChrData.GetCharData_UTF8()[0] == 10)
					{
						iRowsCount = iRowsCount + m_iLineSpacing;
					}
				}
				else
				{
					if(objChrData.GetMultiBytePosition() == 1 && !CheckRightBorder_UTF8(objChrData,iBorderCount))
					{
						iColumnsCount = 0;
						iRowsCount = iRowsCount + m_iLineSpacing;
						aobjNewCharacterData.Add(objChrLF);
					}

					iColumnsCount = iColumnsCount + GetCharacterWidth(objChrData);
				}
				aobjNewCharacterData.Add(objChrData);
				iBorderCount = iLogicalColumns - iColumnsCount;
			}
			return(aobjNewCharacterData);
		}

		/// <summary>
		/// 2차원 캐릭터 배열의 취득.
		/// </summary>
		/// <param name="vAnalyzedCharacterData">표시 내용</param>
		/// <returns></returns>
		protected virtual ArrayList ConvertCharacterData(ArrayList vAnalyzedCharacterData)
		{
			ArrayList aobjNewCharacterData = new ArrayList(0);
			int arrayMax = vAnalyzedCharacterData.Count;
			int start = 0;
			int length = -1;
			CharacterDataStruct objchr = null;
			CharacterDataStruct gch = null;
			CharacterDataStruct[] aobjCharacterField = null;
			if(arrayMax != 0)
			{
				for(int i = 0;i < arrayMax; i++)
				{
					objchr = (CharacterDataStruct)vAnalyzedCharacterData[i];
					if(objchr.GetCharData() == 10)
					{
						// The row holds the characters between the previous LF and this one. The
						// LF itself is dropped.
						length = i - start;
						aobjCharacterField = new CharacterDataStruct[length];
						for(int j = 0; j <  length ; j++)
						{
							gch = (CharacterDataStruct)vAnalyzedCharacterData[start + j];
							aobjCharacterField[j] = gch;
						}
						aobjNewCharacterData.Add(aobjCharacterField);
						start = i + 1;
						length = -1;
					}
				}
				// The final segment is added if data follows the last LF, or if the data ends in
				// LF, which gives an empty last row. For example, "AB\n" yields the rows ["AB"]
				// and [].
				if(start != arrayMax || objchr.GetCharData() == 10)
				{
					length = arrayMax - start;
					aobjCharacterField = new CharacterDataStruct[length];
					for(int j = 0; j <  length ; j++)
					{
						gch = (CharacterDataStruct)vAnalyzedCharacterData[start + j];
						aobjCharacterField[j] = gch;
					}
					aobjNewCharacterData.Add(aobjCharacterField);
				}
			}
			return aobjNewCharacterData;
		}

		/// <summary>
		/// Utf-8 처리 유무를 확인한 2차원 캐릭터 배열 획득.
		/// </summary>
		/// <param name="vAnalyzedCharacterData">표시 내용</param>
		/// <returns></returns>
		protected virtual ArrayList ConvertCharacterData_UTF8(ArrayList vAnalyzedCharacterData)
		{
			ArrayList aobjNewCharacterData = new ArrayList(0);
			int arrayMax = vAnalyzedCharacterData.Count;
			int start = 0;
			int length = -1;
			CharacterDataStruct objchr = null;
			CharacterDataStruct gch = null;
			CharacterDataStruct[] aobjCharacterField = null;
			if(arrayMax != 0)
			{
				for(int i = 0;i < arrayMax; i++)
				{
					objchr = (CharacterDataStruct)vAnalyzedCharacterData[i];
					if(objchr.GetCharData_UTF8()[0] == 10)
					{
						length = i - start;
						aobjCharacterField = new CharacterDataStruct[length];
						for(int j = 0; j <  length ; j++)
						{
							gch = (CharacterDataStruct)vAnalyzedCharacterData[start + j];
							aobjCharacterField[j] = gch;
						}
						aobjNewCharacterData.Add(aobjCharacterField);
						start = i + 1;
						length = -1;
					}
				}
				if(start != arrayMax || objchr.GetCharData_UTF8()[0] == 10)
				{
					length = arrayMax - start;
					aobjCharacterField = new CharacterDataStruct[length];
					for(int j = 0; j <  length ; j++)
					{
						gch = (CharacterDataStruct)vAnalyzedCharacterData[start + j];
						aobjCharacterField[j] = gch;
					}
					aobjNewCharacterData.Add(aobjCharacterField);
				}
			}
			return aobjNewCharacterData;
		}

		/// <summary>
		/// 시작점, 상한점 확인.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iStartColumn">행의 처음부터 위치</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		/// <param name="iRows">논리 행 수</param>
		/// <param name="iColumns">논리 열수</param>
		protected virtual void CheckIllegalArea(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn, int iRows, int iColumns)
		{
			CheckIllegalRow(iStartRow,iEndRow,iRows);
			CheckIllegalColumn(iStartColumn,iEndColumn,iColumns);
			return;
		}

		/// <summary>
		/// 가로 영역 시작점·상한점의 확인.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iRows">논리 행 수</param>
		protected virtual void CheckIllegalRow(int iStartRow, int iEndRow, int iRows)
		{
			if(iStartRow < 0)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iStartRow");
			}
			if(iEndRow >= iRows)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iEndRow");
			}
			if(iStartRow > iEndRow)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iStartRow または iEndRow");
			}
			return;
		}

		/// <summary>
		/// 세로 영역 시작점·상한점의 확인.
		/// </summary>
		/// <param name="iStartColumn">행의 시작 행</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		/// <param name="iColumns">논리 열수</param>
		protected virtual void CheckIllegalColumn(int iStartColumn, int iEndColumn, int iColumns)
		{
			if(iStartColumn < 0)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iStartColumn");
			}
			if(iEndColumn >= iColumns)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iEndColumn");
			}
			if(iStartColumn > iEndColumn)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"iStartColumn または iEndColumn");
			}
			return;
		}

		/// <summary>
		/// 표시 폭의 행 위치 산출.
		/// </summary>
		/// <param name="iCursorRow">행의 현재 행 위치</param>
		/// <returns></returns>
		protected virtual int GetDisplayRowPosition(int iCursorRow)
		{
			return GetDisplayRowPosition(iCursorRow,m_iViewRow,m_objCapWindowStruct.GetStartRow());
		}

		/// <summary>
		/// 표시 폭의 행 위치 산출.
		/// </summary>
		/// <param name="iCursorRow">행의 현재 행 위치</param>
		/// <param name="iViewRow">표시 폭의 현재 행 위치</param>
		/// <param name="iOffset">자리 벗어나기</param>
		/// <returns></returns>
		protected virtual int GetDisplayRowPosition(int iCursorRow, int iViewRow, int iOffset){
			int returnPosition = Int32.MinValue;
			// A row outside the viewport returns Int32.MinValue, which callers test with "< 0" to
			// skip output.
			if(iCursorRow >= iViewRow && iCursorRow < iViewRow + m_objCapWindowStruct.GetViewportRows())
			{	
				returnPosition = iCursorRow - iViewRow + iOffset;
			}
			return returnPosition;
		}

		/// <summary>
		/// 표시 행의 열 위치 산출.
		/// </summary>
		/// <param name="iCursorColumn">표시 행의 현재 열 위치</param>
		/// <returns></returns>
		protected virtual int GetDisplayColumnPosition(int iCursorColumn)
		{
			return GetDisplayColumnPosition(iCursorColumn,m_iViewColumn,m_objCapWindowStruct.GetStartColumn());
		}

		/// <summary>
		/// 표시 행의 열 위치 산출.
		/// </summary>
		/// <param name="iCursorColumn">표시 행의 현재 열 위치</param>
		/// <param name="iViewColumn">표시 행의 현재 열 위치</param>
		/// <param name="iOffset">열 이동</param>
		/// <returns></returns>
		protected virtual int GetDisplayColumnPosition(int iCursorColumn, int iViewColumn, int iOffset)
		{
			int returnPosition = Int32.MinValue;
			// Columns left of the view are clamped to the window start column. Columns past the
			// right edge return Int32.MinValue.
			if(iCursorColumn < iViewColumn)
			{
				returnPosition = m_objCapWindowStruct.GetStartColumn();
			}
			else if(iCursorColumn < iViewColumn + m_objCapWindowStruct.GetViewportColumns())
			{
				returnPosition = iCursorColumn - iViewColumn + iOffset;
			}
			return returnPosition;
		}

		/// <summary>
		/// 서있는 자리의 문제.
		/// </summary>
		/// <param name="iStartPosition">행의 시작 행</param>
		/// <param name="iCharacterSize">캐릭터 사이즈</param>
		/// <returns></returns>
		protected virtual int GetAjustStartPosition(int iStartPosition, int iCharacterSize)
		{
			// Rounds down to a multiple of the character size, e.g. 7 with size 2 gives 6.
			int ajustPosition = (iStartPosition / iCharacterSize) * iCharacterSize;

			return ajustPosition;
		}

		/// <summary>
		/// 전회의 표시 필드를 초기화.
		/// </summary>
		public void ResetOldArea()
		{
			SetDisplayOldField(0,0,m_objCapWindowStruct.GetViewportRows()-1,m_objCapWindowStruct.GetViewportColumns()-1);
		}

		/// <summary>
		/// 종료점의 문제.
		/// </summary>
		/// <param name="iEndPosition">행의 최후의 위치</param>
		/// <param name="iCharacterSize">캐릭터 사이즈</param>
		/// <returns></returns>
		protected virtual int GetAjustEndPosition(int iEndPosition, int iCharacterSize)
		{
			int ajustPosition = 0;
			// Gives the last cell before the next multiple of the size, e.g. 7 with size 2 gives 7
			// and 6 with size 2 gives 5.
			if((iEndPosition % iCharacterSize) == 0)
			{
				ajustPosition = (iEndPosition / iCharacterSize) * iCharacterSize - 1;
			}
			else
			{
				ajustPosition = ((iEndPosition / iCharacterSize) + 1) * iCharacterSize - 1;
			}
			return ajustPosition;
		}

		/// <summary>
		/// 이번의 표시 필드를 설정.
		/// </summary>
		protected virtual void SetDisplayCurrentField()
		{
			SetDisplayCurrentField(m_iViewRow,m_iViewColumn,m_iViewRow+m_objCapWindowStruct.GetViewportRows()-1,m_iViewColumn+m_objCapWindowStruct.GetViewportColumns()-1);
		}

		/// <summary>
		/// 이번의 표시 필드를 설정.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iStartColumn">행의 처음부터 위치</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		protected virtual void SetDisplayCurrentField(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			m_iCurrentStartRow = iStartRow;
			m_iCurrentStartColumn = iStartColumn;
			m_iCurrentEndRow = iEndRow;
			m_iCurrentEndColumn = iEndColumn;
			return;
		}

		/// <summary>
		/// 전회의 표시 필드를 설정.
		/// </summary>
		/// <param name="iStartRow">행의 시작 행</param>
		/// <param name="iStartColumn">행의 처음부터 위치</param>
		/// <param name="iEndRow">행의 최후의 위치</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		protected virtual void SetDisplayOldField(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			m_iOldStartRow = iStartRow;
			m_iOldStartColumn = iStartColumn;
			m_iOldEndRow = iEndRow;
			m_iOldEndColumn = iEndColumn;
			return;
		}

		/// <summary>
		/// 가로 테두리 설정.
		/// </summary>
		/// <param name="aobjCharacterData">캐릭터 데이터</param>
		/// <returns></returns>
		public virtual CharacterDataStruct[] CheckHorizontalBorder(CharacterDataStruct[] aobjCharacterData)
		{
			if(aobjCharacterData == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"aobjCharacterData");
			}
			int iStartColumn = 0;
			int iEndColumn = aobjCharacterData.Length-1;

			return CheckHorizontalBorder(iStartColumn,iEndColumn,aobjCharacterData);
		}

		/// <summary>
		/// 가로 테두리 설정.
		/// </summary>
		/// <param name="iStartColumn">행의 시작 행</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		/// <param name="aobjCharacterData">캐릭터 데이터</param>
		/// <returns></returns>
		public virtual CharacterDataStruct[] CheckHorizontalBorder(int iStartColumn, int iEndColumn, CharacterDataStruct[] aobjCharacterData)
		{
			if(aobjCharacterData == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"aobjCharacterData");
			}
			int l_iColumns = aobjCharacterData.Length;
			int l_iColumnNum = iEndColumn - iStartColumn + 1;
			CheckIllegalColumn(iStartColumn,iEndColumn,l_iColumns);
			int loopNum = iStartColumn;
			int completeWriteRowsNum = 0;
			int rest = 0;
			CharacterDataStruct wCharacterData = null;
			for(loopNum = iStartColumn ; loopNum <= iEndColumn; loopNum++)
			{
				// 1文字ずつ写出しチェック
				completeWriteRowsNum++;
				rest = l_iColumnNum - completeWriteRowsNum + 1;
				wCharacterData = aobjCharacterData[loopNum];
				if(wCharacterData != null)
				{
					if(!CheckHorizontalChar(wCharacterData,completeWriteRowsNum,rest))
					{
						aobjCharacterData[loopNum] = CloneCharacter(m_objNoChar);
					}
				}
			}
			return(aobjCharacterData);
		}

		/// <summary>
		/// 가로 테두리 설정.
		/// </summary>
		/// <param name="iStartColumn">행의 시작 행</param>
		/// <param name="iEndColumn">행의 최후의 위치</param>
		/// <param name="aobjCharacterData">캐릭터 데이터</param>
		/// <returns></returns>
		public virtual CharacterDataStruct[] CheckHorizontalBorder_UTF8(int iStartColumn, int iEndColumn, CharacterDataStruct[] aobjCharacterData)
		{
			if(aobjCharacterData == null)
			{
				throw new IllegalParameterException(IllegalParameterException.Code.IllegalParameter,"aobjCharacterData");
			}
			int l_iColumns = aobjCharacterData.Length;
			int l_iColumnNum = iEndColumn - iStartColumn + 1;
			CheckIllegalColumn(iStartColumn,iEndColumn,l_iColumns);
			int loopNum = iStartColumn;
			int completeWriteRowsNum = 0;
			int rest = 0;
			CharacterDataStruct wCharacterData = null;
			for(loopNum = iStartColumn ; loopNum <= iEndColumn; loopNum++)
			{
				// 1文字ずつ写出しチェック
				completeWriteRowsNum++;
				rest = l_iColumnNum - completeWriteRowsNum + 1;
				wCharacterData = aobjCharacterData[loopNum];
				if(wCharacterData != null)
				{
					if(!CheckHorizontalChar_UTF8(wCharacterData,completeWriteRowsNum,rest))
					{
						aobjCharacterData[loopNum] = CloneCharacter(m_objNoChar);
					}
				}
			}
			return(aobjCharacterData);
		}

		/// <summary>
		/// 표시 캐릭터의 가로 위치 체크.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromLeftSide">왼쪽 변의 가로 위치</param>
		/// <param name="iCountFromRightSide">오른쪽 변의 가로 위치</param>
		/// <returns></returns>
		protected virtual bool CheckHorizontalChar(CharacterDataStruct objCharacterData, int iCountFromLeftSide, int iCountFromRightSide)
		{
			return CheckLeftBorder(objCharacterData,iCountFromLeftSide) && CheckRightBorder(objCharacterData,iCountFromRightSide);
		}

		/// <summary>
		/// 표시 캐릭터의 가로 위치 체크.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromLeftSide">왼쪽 변의 가로 위치</param>
		/// <param name="iCountFromRightSide">오른쪽 변의 가로 위치</param>
		/// <returns></returns>
		protected virtual bool CheckHorizontalChar_UTF8(CharacterDataStruct objCharacterData, int iCountFromLeftSide, int iCountFromRightSide)
		{
			return CheckLeftBorder_UTF8(objCharacterData,iCountFromLeftSide) && CheckRightBorder_UTF8(objCharacterData,iCountFromRightSide);
		}

		/// <summary>
		/// 좌측 테두리 체크.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromLeftSide">왼쪽 변의 가로 위치</param>
		/// <returns></returns>
		protected virtual bool CheckLeftBorder(CharacterDataStruct objCharacterData, int iCountFromLeftSide)
		{
			bool returnCheck = false;
			if(objCharacterData != null)
			{
				// A multibyte fragment passes only if its leading bytes fit left of it inside the
				// field. For example, byte 2 of a width-1 character needs at least 2 cells counted
				// from the left edge.
				if((objCharacterData.GetMultiBytePosition() -1 ) * GetCharacterWidth(objCharacterData) < iCountFromLeftSide)
				{
					returnCheck = true;
				}
			}
			return returnCheck;
		}

		/// <summary>
		/// Utf-8를 적용한 경우 왼쪽 테두리 체크를 체크한다.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromLeftSide">왼쪽 변의 가로 위치</param>
		/// <returns></returns>
		protected virtual bool CheckLeftBorder_UTF8(CharacterDataStruct objCharacterData, int iCountFromLeftSide)
		{
			bool returnCheck = false;
			if(objCharacterData != null)
			{
				int multiByte = 0;
				int pos = objCharacterData.GetMultiBytePosition() - 1;
				// A full-width UTF-8 character is always treated as starting at its own cell.
				if(objCharacterData.GetIsFullChar())
				{
					multiByte = 0;
				}
				else
				{
					multiByte = pos * GetCharacterWidth(objCharacterData);
				}
				if(multiByte < iCountFromLeftSide)
				{
					returnCheck = true;
				}
			}
			return returnCheck;
		}

		/// <summary>
		/// 오른쪽 테두리 체크.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromRightSide">오른쪽 변의 가로 위치</param>
		/// <returns></returns>
		protected virtual bool CheckRightBorder(CharacterDataStruct objCharacterData, int iCountFromRightSide)
		{
			bool returnCheck = false;
			if(objCharacterData != null)
			{
				// The remaining bytes, including this one, times the width must fit in the cells
				// left before the right edge. For example, byte 1 of a 2-byte width-1 character
				// needs 2 cells.
				if((objCharacterData.GetCharLength()-objCharacterData.GetMultiBytePosition()+1) * GetCharacterWidth(objCharacterData) <= iCountFromRightSide)
				{
					returnCheck = true;
				}
			}
			return returnCheck;
		}

		/// <summary>
		/// Utf-8를 적용한 경우 오른쪽 테두리 체크를 체크한다.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromRightSide">오른쪽 변의 가로 위치</param>
		/// <returns></returns>
		protected virtual bool CheckRightBorder_UTF8(CharacterDataStruct objCharacterData, int iCountFromRightSide)
		{
			bool returnCheck = false;
			if(objCharacterData != null)
			{
				int multiByte = 0;
				int pos = (objCharacterData.GetCharLength()-objCharacterData.GetMultiBytePosition());
				pos++;
				// A full-width UTF-8 character always needs 2 cells to its right, whatever its
				// byte position.
				if(objCharacterData.GetIsFullChar())
				{
					multiByte = 2;
				}
				else
				{
					multiByte = pos * GetCharacterWidth(objCharacterData);
				}
				if(multiByte <= iCountFromRightSide)
				{
					returnCheck = true;
				}
			}
			return returnCheck;
		}

		/// <summary>
		/// 표시 캐릭터의 세로 위치 체크.
		/// </summary>
		/// <param name="objCharacterData"></param>
		/// <param name="iCountFromTopSide"></param>
		/// <param name="iCountFromBottomSide">하변 행수</param>
		/// <returns></returns>
		protected virtual bool CheckVerticalChar(CharacterDataStruct objCharacterData, int iCountFromTopSide, int iCountFromBottomSide)
		{
			return CheckTopBorder(objCharacterData,iCountFromTopSide) && CheckBottomBorder(objCharacterData,iCountFromBottomSide);
		}

		/// <summary>
		/// 상변 체크.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromTopSide">상변 행수</param>
		/// <returns></returns>
		protected virtual bool CheckTopBorder(CharacterDataStruct objCharacterData, int iCountFromTopSide)
		{
			bool returnCheck = false;
			if(objCharacterData != null)
			{
				returnCheck = true;
			}
			return returnCheck;
		}

		/// <summary>
		/// 하변 체크.
		/// </summary>
		/// <param name="objCharacterData">캐릭터 데이터</param>
		/// <param name="iCountFromBottomSide">하변 행수</param>
		/// <returns></returns>
		protected virtual bool CheckBottomBorder(CharacterDataStruct objCharacterData, int iCountFromBottomSide)
		{
			bool returnCheck = false;
			if(objCharacterData != null)
			{
				// A character passes only if its line spacing fits in the rows left before the
				// bottom edge.
				if(GetCharacterLineSpace(objCharacterData) <= iCountFromBottomSide)
				{
					returnCheck = true;
				}
			}
			return returnCheck;
		}

		/// <summary>
		/// Clone 생성.
		/// </summary>
		/// <returns></returns>
		public virtual object Clone()
		{
			object returnObject = null;
			try{
				// This requires a public parameterless constructor. If construction fails, null is
				// returned instead of an exception.
				returnObject = this.GetType().GetConstructor(Type.EmptyTypes).Invoke(null);
			}
			catch(Exception){
				return null;
			}
			//Copy member field
			((TextDisplayData)returnObject).m_iViewRow = m_iViewRow;
			((TextDisplayData)returnObject).m_iViewColumn = m_iViewColumn;
			((TextDisplayData)returnObject).m_iCursorRow = m_iCursorRow;
			((TextDisplayData)returnObject).m_iCursorColumn = m_iCursorColumn;
			((TextDisplayData)returnObject).m_iLineSpacing = m_iLineSpacing;
			((TextDisplayData)returnObject).m_bSupportMultibyteCommand = m_bSupportMultibyteCommand;
			((TextDisplayData)returnObject).m_aobjCharacterData = CloneCharacterField(m_aobjCharacterData);
			((TextDisplayData)returnObject).m_objCapWindowStruct = (CapWindowStruct)m_objCapWindowStruct.Clone();
			((TextDisplayData)returnObject).m_objCapEscapeSequenceStruct = (CapEscapeSequenceStruct)m_objCapEscapeSequenceStruct.Clone();
			((TextDisplayData)returnObject).m_objCurrentAttribute = CloneCharacter(m_objCurrentAttribute);
			((TextDisplayData)returnObject).m_objInitializeAttribute = CloneCharacter(m_objInitializeAttribute);
			((TextDisplayData)returnObject).m_objInternalAttribute = CloneCharacter(m_objInternalAttribute);
			((TextDisplayData)returnObject).m_objNoChar = CloneCharacter(m_objNoChar);
			((TextDisplayData)returnObject).m_aobjSpaceLine = CloneCharacterArray(m_aobjSpaceLine);
			((TextDisplayData)returnObject).m_iOldViewRow = m_iOldViewRow;
			((TextDisplayData)returnObject).m_iOldViewColumn = m_iOldViewColumn;
			((TextDisplayData)returnObject).m_iOldStartRow = m_iOldStartRow;
			((TextDisplayData)returnObject).m_iOldEndRow = m_iOldEndRow;
			((TextDisplayData)returnObject).m_iOldStartColumn = m_iOldStartColumn;
			((TextDisplayData)returnObject).m_iOldEndColumn = m_iOldEndColumn;
			((TextDisplayData)returnObject).m_iCurrentStartRow = m_iCurrentStartRow;
			((TextDisplayData)returnObject).m_iCurrentEndRow = m_iCurrentEndRow;
			((TextDisplayData)returnObject).m_iCurrentStartColumn = m_iCurrentStartColumn;
			((TextDisplayData)returnObject).m_iCurrentEndColumn = m_iCurrentEndColumn;
			return (returnObject);
		}
	}
}
