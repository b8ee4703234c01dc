/*
 * Keeps an in-memory grid of per-cell character records for a text display window and turns it
 * into byte command streams for the device. Callers set the window capabilities first, because
 * CreateCharacterDataStruct (which allocates the grid) and SetNoCharacter (which builds the blank
 * scroll line) both read them. The escape-sequence capabilities are also set through a setter and
 * decide which attributes are sent. CreateCommandAndData takes analyzed characters, wraps and
 * splits them into lines, emits position, attribute and character bytes for lines inside the
 * viewport, merges each line into the grid, and emits scroll-up commands when the cursor passes
 * the last logical row. GetOutputCommand redraws a rectangular region of the grid within the
 * viewport. Shared state includes the view origin, cursor, line spacing, the current display field
 * and the last attribute sent, which AttributeChangeCommand uses to send only differences.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using ErrorCode = jp.co.mivolix.upos.core.v1_11_0002.disp.win.TextDataErrorCode;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// テキストディスプレイデータクラス。
	/// </summary>
	public class TextDisplayData
	{
		/// <summary>
		/// ビュー行開始位置。
		/// </summary>
		protected int m_iViewRow;

		/// <summary>
		/// ビュー列開始位置。
		/// </summary>
		protected int m_iViewColumn;

		/// <summary>
		/// カーソル行位置。
		/// </summary>
		protected int m_iCursorRow;

		/// <summary>
		/// カーソル列位置。
		/// </summary>
		protected int m_iCursorColumn;

		/// <summary>
		/// 行間。
		/// </summary>
		protected int m_iLineSpacing = 1;

		/// <summary>
		/// 一文字のみ出力するか?
		/// </summary>
		protected bool m_bOneCharacter;

		/// <summary>
		/// 複数バイトのエスケープシーケンスをサポートするか?
		/// </summary>
		protected bool m_bSupportMultibyteCommand;

		/// <summary>
		/// 現在の属性（カレント）。
		/// </summary>
		protected CharacterDataStruct m_objCurrentAttribute = new CharacterDataStruct();

		/// <summary>
		/// 現在の属性（初期化時）。
		/// </summary>
		protected CharacterDataStruct m_objInitializeAttribute = new CharacterDataStruct();

		/// <summary>
		/// 現在の属性（内部キャラクター文字用）。
		/// </summary>
		protected CharacterDataStruct m_objInternalAttribute;

		/// <summary>
		/// 空行キャラクター文字。
		/// </summary>
		protected CharacterDataStruct m_objBlankCharacter = new CharacterDataStruct();

		/// <summary>
		/// 文字なし文字。
		/// </summary>
		protected CharacterDataStruct m_objNoChar;

		/// <summary>
		/// スクロール行データ。
		/// </summary>
		protected CharacterDataStruct[] m_aobjSpaceLine;

		/// <summary>
		/// キャラクターデータ。
		/// </summary>
		protected CharacterDataStruct[][] m_aobjCharacterData;

		/// <summary>
		/// ウィンドウプロパティクラス。
		/// </summary>
		protected CapWindowStruct m_objCapWindowStruct;

		/// <summary>
		/// エスケーププロパティクラス。
		/// </summary>
		protected CapEscapeSequenceStruct m_objCapEscapeSequenceStruct;

		/// <summary>
		/// ディスプレイコントロールコマンドクラス。
		/// </summary>
		protected DisplayWindowCommand m_objDisplayWindowCommand = new DisplayWindowCommand();

		/// <summary>
		/// 現在文字列出力先頭行。
		/// </summary>
		protected int m_iCurrentStartRow;

		/// <summary>
		/// 現在文字列出力先頭列。
		/// </summary>
		protected int m_iCurrentStartColumn;

		/// <summary>
		/// 現在文字列出力最終行。
		/// </summary>
		protected int m_iCurrentEndRow;

		/// <summary>
		/// 現在文字列出力最終列。
		/// </summary>
		protected int m_iCurrentEndColumn;

		/// <summary>
		/// 前回文字列出力先頭行。
		/// </summary>
		protected int m_iOldStartRow;

		/// <summary>
		/// 前回文字列出力先頭列。
		/// </summary>
		protected int m_iOldStartColumn;

		/// <summary>
		/// 前回文字列出力最終行。
		/// </summary>
		protected int m_iOldEndRow;

		/// <summary>
		/// 前回文字列出力最終列。
		/// </summary>
		protected int m_iOldEndColumn;

		/// <summary>
		/// 前回文字列出力ビュー先頭行。
		/// </summary>
		protected int m_iOldViewRow;

		/// <summary>
		/// 前回文字列出力ビュー先頭列。
		/// </summary>
		protected int m_iOldViewColumn;

		/// <summary>
		/// このクラスのリソースの解放を行います。
		/// </summary>
		public virtual void FinalizeTextDisplayData()
		{
			// Resets every coordinate, including line spacing (to 0 rather than its initial 1),
			// and drops the grid, capabilities, attributes and command builder; m_bOneCharacter,
			// m_bSupportMultibyteCommand and m_objBlankCharacter are left as they are. After this,
			// any method that dereferences m_objCapWindowStruct or the grid throws
			// NullReferenceException until the setters are called again.
			m_iOldStartRow = 0;
			m_iOldEndRow = 0;
			m_iOldStartColumn = 0;
			m_iOldEndColumn = 0;
			m_iOldViewRow = 0;
			m_iOldViewColumn = 0;
			m_iCurrentStartRow = 0;
			m_iCurrentEndRow = 0;
			m_iCurrentStartColumn = 0;
			m_iCurrentEndColumn = 0;
			m_iViewRow = 0;
			m_iViewColumn = 0;
			m_iCursorRow = 0;
			m_iCursorColumn = 0;
			m_iLineSpacing = 0;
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
		/// キャラクターデータの取得を行います。
		/// </summary>
		/// <param name="bCreateClone">データのコピーを作成するか?</param>
		/// <returns>キャラクターデータ。</returns>
		/// <since>1.8</since>
		public virtual CharacterDataStruct[][] GetCharacterDataStruct(bool bCreateClone)
		{
			//　文字列データ作成。
			if (bCreateClone)
			{
				// CloneCharacterField copies cell by cell through CloneCharacter, so the caller
				// can change the result without touching this grid; it reads row 0, so a grid with
				// no rows throws IndexOutOfRangeException here.
				return CloneCharacterField(m_aobjCharacterData);
			}
			// Without cloning the caller receives the live grid; writes through it change what
			// later output and scroll commands produce.
			return m_aobjCharacterData;
		}

		/// <summary>
		/// キャラクターデータの設定を行います。
		/// </summary>
		/// <param name="aobjCharacterDataStruct">キャラクターデータ。</param>
		/// <param name="bCreateClone">データのコピーを作成するか?</param>
		/// <exception cref="IllegalParameterException">
		/// aobjCharacterDataStruct は null です。
		/// </exception>
		/// <since>1.8</since>
		public virtual void SetCharacterDataStruct(CharacterDataStruct[][] aobjCharacterDataStruct, bool bCreateClone)
		{
			//　パラメータ確認
			if (aobjCharacterDataStruct == null)
			{
				// Only null is rejected; the row and column counts are not compared with the
				// window capabilities, so a grid of any shape is accepted.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
											   "aobjCharacterDataStruct");
			}

			if (bCreateClone)
			{
				// With cloning, later edits by the caller to their own array do not reach this
				// object.
				m_aobjCharacterData = CloneCharacterField(aobjCharacterDataStruct);
			}
			else
			{
				// Without cloning both sides share the same arrays and cells and see each other's
				// changes.
				m_aobjCharacterData = aobjCharacterDataStruct;
			}
		}

		#region Device共通プロパティ

		/// <summary>
		/// ViewColumn を返します。<br>
		/// （ビューウィンドウの現在の列開始位置）
		/// </summary>
		/// <returns>ビューウィンドウの現在の列開始位置。</returns>
		/// <since>1.8</since>
		public virtual int GetViewColumn()
		{
			return m_iViewColumn;
		}

		/// <summary>
		/// ビューウィンドウの現在の列開始位置設定を行います。<br>
		/// </summary>
		/// <param name="iViewColumn">列開始位置。</param>
		/// <since>1.8</since>
		public virtual void SetViewColumn(int iViewColumn)
		{
			// No range check; the value shifts which logical columns GetDisplayColumnPosition,
			// CreateCommand and CreateAllCommand treat as visible.
			m_iViewColumn = iViewColumn;
		}


		/// <summary>
		/// ViewRow を返します。<br>
		/// （ビューウィンドウの現在の行開始位置）
		/// </summary>
		/// <returns>ビューウィンドウの現在の行開始位置。</returns>
		/// <since>1.8</since>
		public virtual int GetViewRow()
		{
			return m_iViewRow;
		}

		/// <summary>
		/// ビューウィンドウの現在の行開始位置設定を行います。<br>
		/// </summary>
		/// <param name="iViewRow">行開始位置。</param>
		/// <since>1.8</since>
		public virtual void SetViewRow(int iViewRow)
		{
			// No range check; the value shifts which logical rows map to the viewport in
			// GetDisplayRowPosition and GetNextRowData.
			m_iViewRow = iViewRow;
		}

		/// <summary>
		/// CursorColumn を返します。<br>
		/// </summary>
		/// <returns>カーソルの現在の列位置。</returns>
		/// <since>1.8</since>
		public virtual int GetCursorColumn()
		{
			return m_iCursorColumn;
		}

		/// <summary>
		/// カーソルの現在の列開始設定を行います。<br>
		/// </summary>
		/// <param name="iCursorColumn">列開始位置。</param>
		/// <since>1.8</since>
		public virtual void SetCursorColumn(int iCursorColumn)
		{
			// CreateCommandAndData overwrites the cursor from its own start arguments, so this
			// setting matters for calls made outside that method.
			m_iCursorColumn = iCursorColumn;
		}


		/// <summary>
		/// CursorRow を返します。<br>
		/// </summary>
		/// <returns>カーソルの現在の行位置。</returns>
		/// <since>1.8</since>
		public virtual int GetCursorRow()
		{
			return m_iCursorRow;
		}

		/// <summary>
		/// カーソルの現在の行開始設定を行います。<br>
		/// </summary>
		/// <param name="iCursorRow">行開始位置。</param>
		/// <since>1.8</since>
		public virtual void SetCursorRow(int iCursorRow)
		{
			// Like the column, the row is replaced by CreateCommandAndData at its start and then
			// moved by line spacing as lines are written.
			m_iCursorRow = iCursorRow;
		}

		#endregion

		#region 内部データ操作メソッド

		/// <summary>
		/// 空文字データを設定します。
		/// </summary>
		/// <param name="objNoCharacter">空文字キャラクターデータ。</param>
		/// <exception cref="IllegalParameterException">
		/// 空文字キャラクターの文字長が 1 以外です。
		/// 空文字キャラクターの MultiByte 位置が 1 以外です。
		/// </exception>
		/// <since>1.8</since>
		public virtual void SetNoCharacter(CharacterDataStruct objNoCharacter)
		{
			// チェック
			if (objNoCharacter != null)
			{
				// The no-character cell is copied into single cells by space fill, clearing and
				// border replacement, so it must have a character length of exactly 1. A null
				// argument is allowed: m_objNoChar becomes null and the blank scroll line gets
				// null cells, which output code then skips.
				if (objNoCharacter.GetCharLength() != 1)
				{
					throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
						"objNoCharacter");
				}
				// It must also be its own head piece (multibyte position 1), so the border checks
				// always find it fits in one column.
				if (objNoCharacter.GetMultiBytePosition() != 1)
				{
					throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
						"objNoCharacter");
				}
			}

			// 値の保持
			m_objNoChar = CloneCharacter(objNoCharacter);

			// メンバ変数の初期化
			m_aobjSpaceLine = CreateAllBlankCharacter(); ;
		}

		/// <summary>
		/// 内部キャラクター文字用属性を設定します。
		/// </summary>
		/// <param name="objAttribute">キャラクター文字用属性。</param>
		/// <exception cref="IllegalParameterException">
		/// 内部キャラクター文字用属性が null です。
		/// </exception>
		/// <since>1.8</since>
		public virtual void SetInternalAttribute(CharacterDataStruct objAttribute)
		{
			// チェック
			if (objAttribute == null)
			{
				// Stored as a clone; in the code shown this attribute is read only when the whole
				// object is cloned.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
					"objAttribute");
			}

			// 値の保持
			m_objInternalAttribute = CloneCharacter(objAttribute);
		}

		/// <summary>
		/// ウィンドウの Capabilities プロパティを設定します。
		/// </summary>
		/// <param name="objCapWindowStruct">ウィンドウ Capabilities プロパティクラス。</param>
		/// <exception cref="IllegalParameterException">
		/// ウィンドウの Capabilities プロパティが null です。
		/// </exception>
		/// <since>1.8</since>
		public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
		{
			// チェック
			if (objCapWindowStruct == null)
			{
				// Null is rejected because nearly every other method reads viewport and logical
				// sizes from this object.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
					"objCapWindowStruct");
			}

			// 値の保持
			m_objCapWindowStruct = objCapWindowStruct;
			// The previous output field is made to span the whole viewport, e.g. a 2×20 viewport
			// gives old end row 1 and old end column 19; the old start coordinates keep their
			// values. The object is stored by reference, not cloned.
			m_iOldEndRow = m_objCapWindowStruct.GetViewportRows() - 1;
			m_iOldEndColumn = m_objCapWindowStruct.GetViewportColumns() - 1;
		}

		/// <summary>
		/// エスケープシーケンスの Capabilities プロパティを設定します。
		/// </summary>
		/// <param name="objCapEscapeSequenceStruct">
		/// エスケープシーケンス Capabilities プロパティクラス。
		/// </param>
		/// <exception cref="IllegalParameterException">
		/// エスケープシーケンスの Capabilities プロパティが null です。
		/// </exception>
		/// <since>1.8</since>
		public virtual void SetCapEscapeSequenceStruct(
			CapEscapeSequenceStruct objCapEscapeSequenceStruct)
		{
			// チェック
			if (objCapEscapeSequenceStruct == null)
			{
				// Stored by reference; GetAttributeCommand and AttributeChangeCommand read its
				// blink, reverse and bold flags on every call.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
						"objCapEscapeSequenceStruct");
			}

			// 値の保持
			m_objCapEscapeSequenceStruct = objCapEscapeSequenceStruct;
		}

		/// <summary>
		/// 複数バイトのエスケープシーケンスをサポートするかを設定します。
		/// </summary>
		/// <param name="bSupportMultibyteCommand">複数バイトのエスケープシーケンスをサポートするか。</param>
		/// <since>1.8</since>
		public virtual void SetSupportMultibyteCommand(bool bSupportMultibyteCommand)
		{
			// Passed through to the character-set command builder whenever a character-set command
			// is produced.
			m_bSupportMultibyteCommand = bSupportMultibyteCommand;
		}

		/// <summary>
		/// デバイス制御用キャラダーサータテーブル作成。
		/// </summary>
		/// <param name="iLogicalRows">デバイス制御テーブル用行数。</param>
		/// <param name="iLogicalColumns">デバイス制御テーブル用列数。</param>
		/// <exception cref="IllegalParameterException">
		/// デバイス制御テーブル用の行数か列数が 1 未満か、
		/// Capabilities.LogicalRows 又は Capabilities.LogicalColumns より大きいです。
		/// </exception>
		/// <since>1.8</since>
		public virtual void CreateCharacterDataStruct(int iLogicalRows, int iLogicalColumns)
		{
			// The public overload always fills every cell with a fresh default
			// CharacterDataStruct.
			CreateCharacterDataStruct(iLogicalRows, iLogicalColumns, true);
		}

		/// <summary>
		/// デバイス制御用キャラダーサータテーブル作成。
		/// </summary>
		/// <param name="iLogicalRows">デバイス制御テーブル用行数。</param>
		/// <param name="iLogicalColumns">デバイス制御テーブル用列数。</param>
		/// <param name="bCreateAllElements">全行列の配列要素を生成するか?</param>
		/// <exception cref="IllegalParameterException">
		/// デバイス制御テーブル用の行数か列数が 1 未満か、
		/// Capabilities.LogicalRows 又は Capabilities.LogicalColumns より大きいです。
		/// </exception>
		/// <since>1.8</since>
		protected virtual void CreateCharacterDataStruct(int iLogicalRows, int iLogicalColumns, bool bCreateAllElements)
		{
			// 行数、列数をあわせて配列を生成
			// パラメータチェック
			if ((iLogicalRows < 1) || (iLogicalRows > m_objCapWindowStruct.GetLogicalRows()))
			{
				// Rows must lie in 1 to the capability's logical row count inclusive; e.g. with 4
				// logical rows, 0 and 5 throw and 4 is accepted. The capabilities must already be
				// set or this throws NullReferenceException.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
												"iLogicalRows");
			}
			// Same rule for columns against the logical column count.
			if ((iLogicalColumns < 1) || (iLogicalColumns > m_objCapWindowStruct.GetLogicalColumns()))
			{
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
												"iLogicalColumns");
			}
			// 指定行数の配列を作成
			m_aobjCharacterData = new CharacterDataStruct[iLogicalRows][];
			// Each row gets its own array of the same length, so the grid starts rectangular.
			int iIndex = 0;

			// 指定行数分の配列に指定列数の配列を生成
			for (iIndex = 0; iIndex < iLogicalRows; iIndex++)
			{
				m_aobjCharacterData[iIndex] = new CharacterDataStruct[iLogicalColumns];
			}

			//　CharacterDataStructを新規作成
			if (bCreateAllElements)
			{
				// When bCreateAllElements is false every cell stays null; CreateCommand then finds
				// a null cell fails the left border check and draws the no-character in its place.
				int i = 0;
				int j = 0;
				for (i = 0; i < iLogicalRows; i++)
				{
					for (j = 0; j < iLogicalColumns; j++)
					{
						// A fresh default record per cell, so no two cells share an instance.
						m_aobjCharacterData[i][j] = new CharacterDataStruct();
					}
				}
			}
		}

		/// <summary>
		/// CharacterDataStruct 型のインスタンスの clone を生成。<br>
		/// </summary>
		/// <param name="objCharacter">キャラクターデータ。</param>
		/// <returns>キャラクターデータ。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct CloneCharacter(CharacterDataStruct objCharacter)
		{
			// Null in gives null out; otherwise the element's own Clone decides how deep the copy
			// goes.
			CharacterDataStruct objCloneCharacterStruct = null;
			if (objCharacter != null)
			{
				// The cast requires Clone to return a CharacterDataStruct; anything else throws
				// InvalidCastException.
				objCloneCharacterStruct = (CharacterDataStruct)objCharacter.Clone();
			}
			return objCloneCharacterStruct;
		}

		/// <summary>
		/// CharacterDataStruct 型の配列のインスタンスの clone を生成。<br>
		/// </summary>
		/// <param name="aobjCharacter">キャラクターデータ配列。</param>
		/// <returns>キャラクターデータ。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct[] CloneCharacterArray(CharacterDataStruct[] aobjCharacter)
		{
			// The result has the same length and keeps null elements as null; a null array throws
			// NullReferenceException.
			int iArrayLength = aobjCharacter.Length;
			CharacterDataStruct[] aobjCloneCharacterDataStruct = new CharacterDataStruct[iArrayLength];
			for (int i = 0; i < iArrayLength; i++)
			{
				aobjCloneCharacterDataStruct[i] = CloneCharacter(aobjCharacter[i]);
			}

			return aobjCloneCharacterDataStruct;
		}

		/// <summary>
		/// CharacterDataStruct 型の２次元配列の全インスタンスの clone を配置したものを返却します。<br>
		/// </summary>
		/// <param name="aobjCharacter">キャラクターデータ配列。</param>
		/// <returns>キャラクターデータの clone。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct[][] CloneCharacterField(CharacterDataStruct[][] aobjCharacter)
		{
			// The column count comes from row 0 only for the preallocation below; the second loop
			// replaces each preallocated row with a clone of its source row, so each result row
			// ends up with its own source row's length.
			int iArrayLength = aobjCharacter.Length;
			int jArrayLength = aobjCharacter[0].Length;
			CharacterDataStruct[][] aobjCloneCharacterDataStruct = new CharacterDataStruct[iArrayLength][];
			for (int i = 0; i < iArrayLength; i++)
			{
				aobjCloneCharacterDataStruct[i] = new CharacterDataStruct[jArrayLength];
			}

			for (int i = 0; i < iArrayLength; i++)
			{
				// Rows are cloned independently; a null source row throws NullReferenceException
				// inside CloneCharacterArray.
				aobjCloneCharacterDataStruct[i] = CloneCharacterArray(aobjCharacter[i]);
			}

			return aobjCloneCharacterDataStruct;
		}

		/// <summary>
		/// 開始位置から終点位置まで空文字データを挿入します。<br>
		/// </summary>
		/// <param name="iStartRow">開始行。</param>
		/// <param name="iStartColumn">開始列。</param>
		/// <param name="iEndRow">終了行。</param>
		/// <param name="iEndColumn">終了列。</param>
		/// <since>1.8</since>
		protected virtual void ClearCharacterData(int iStartRow, int iStartColumn,
													int iEndRow, int iEndColumn)
		{
			// 開始列、終了列が配列サイズをオーバーしているか
			int iIndexRow = 0;
			int iIndexColumn = 0;
			// Both ends are inclusive. A row past the grid ends the whole call, while columns past
			// a row's end are skipped; e.g. clearing (1,2)–(2,3) on a 2-row grid clears row 1
			// columns 2 and 3, then returns at row 2.
			for (iIndexRow = iStartRow; iIndexRow <= iEndRow; iIndexRow++)
			{
				// 安全を取って行列チェックを行う
				if (m_aobjCharacterData.Length <= iIndexRow)
				{
					return;
				}
				for (iIndexColumn = iStartColumn; iIndexColumn <= iEndColumn; iIndexColumn++)
				{
					// 安全を取って行列チェックを行う
					if (m_aobjCharacterData[iIndexRow].Length > iIndexColumn)
					{
						// Each cleared cell gets its own clone of the no-character, so later edits
						// to one cell do not affect others.
						m_aobjCharacterData[iIndexRow][iIndexColumn] = CloneCharacter(m_objNoChar);
					}
				}
			}
		}

		/// <summary>
		/// 空文字データを全行列に挿入した配列を作成し、返却します。<br>
		/// </summary>
		/// <returns>全行列を空文字データで挿入されたキャラクターデータ。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct[] CreateAllBlankCharacter()
		{
			CharacterDataStruct[] aobjSpaceLine = null;

			// The line length follows the logical column count from the capabilities, not the
			// width of the grid as created.
			aobjSpaceLine = new CharacterDataStruct[m_objCapWindowStruct.GetLogicalColumns()];
			// With no no-character set, every cell of the blank line stays null.
			if (m_objNoChar != null)
			{
				for (int column = 0; column < aobjSpaceLine.Length; column++)
				{
					aobjSpaceLine[column] = CloneCharacter(m_objNoChar);
				}
			}

			// 新しいスクロール行データを作成
			// キャラクター情報の clone を渡すと、clone が取れないような型であった場合、
			// 同じ参照を格納してしまうため clone した物を解析後用に格納しておく。
			m_aobjSpaceLine = CloneCharacterArray(aobjSpaceLine);

			// The returned array and the stored m_aobjSpaceLine are separate arrays holding
			// separate clones, so changing one does not change the other.
			return aobjSpaceLine;
		}

		/// <summary>
		/// 次行の行データを返します。<br>
		/// 次行が存在しない場合は０要素のデータを返却します。<br>
		/// </summary>
		/// <returns>次行データ。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct[] GetNextRowData()
		{
			// Uses the line spacing taken from the current data in CreateCommandAndData.
			return GetNextRowData(m_iLineSpacing);
		}

		/// <summary>
		/// 次行の行データを返します。<br>
		/// 次行が存在しない場合は０要素のデータを返却します。<br>
		/// </summary>
		/// <param name="iScrollRows">スクロールする行数。</param>
		/// <returns>次行データ。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct[] GetNextRowData(int iScrollRows)
		{
			CharacterDataStruct[] aobjCharacterData = new CharacterDataStruct[0];

			// The row that a scroll of iScrollRows brings to the bottom of the viewport is view
			// row + viewport rows + iScrollRows − 1; e.g. view row 0, 2 viewport rows and a scroll
			// of 1 give row 2.
			int iNextStartRow = m_iViewRow + m_objCapWindowStruct.GetViewportRows() + iScrollRows - 1;
			// A row past the end of the grid yields the empty array, which GetScrollUpCommand
			// takes as nothing to draw.
			if (iNextStartRow < m_aobjCharacterData.Length)
			{
				// The live row is returned, not a copy.
				aobjCharacterData = m_aobjCharacterData[iNextStartRow];
			}

			return aobjCharacterData;
		}

		/// <summary>
		/// キャラクターデータの論理行データの更新を行います。<br>
		/// </summary>
		/// <param name="iStartColumnPosition">追加開始カラム位置。</param>
		/// <param name="aobjCharacterData">マージ文字配列。</param>
		/// <param name="bLastData">キャラクターデータの最終データか?</param>
		/// <since>1.8</since>
		protected virtual void UpdateLogicalRowData(int iStartColumnPosition,
			CharacterDataStruct[] aobjCharacterData, bool bLastData)
		{
			// マージ
			CharacterDataStruct[] aobjMergeCharacterData = GetMergeLogicalRowData(m_iCursorRow,
										iStartColumnPosition, aobjCharacterData);
			// キャラクターデータ格納
			int iArrayLength;
			// The merged array is a clone of the cursor row, so its length matches and every cell
			// of that row is replaced.
			iArrayLength = aobjMergeCharacterData.Length;
			for (int i = 0; i < iArrayLength; i++)
			{
				// Writing happens on the cursor row, which CreateCommandAndData keeps fixed while
				// scrolling, so after a scroll the line lands on the same logical row.
				m_aobjCharacterData[m_iCursorRow][i] = aobjMergeCharacterData[i];
			}
		}

		/// <summary>
		/// 論理行データのマージを行います。<br>
		/// </summary>
		/// <param name="iLogicalRow">論理行。</param>
		/// <param name="iStartColumn">開始カラム位置。</param>
		/// <param name="aobjMergeCharacterData">マージ文字配列。</param>
		/// <returns>マージされたキャラクター配列。</returns>
		/// <since>1.8</since>
		protected virtual CharacterDataStruct[] GetMergeLogicalRowData(int iLogicalRow,
			int iStartColumn,
			CharacterDataStruct[] aobjMergeCharacterData)
		{
			// マージ対象の行データを clone して受け取る
			CharacterDataStruct[] aobjMergeData = CloneCharacterArray(m_aobjCharacterData[iLogicalRow]);
			// iCursorColumn is where the next character lands; iCursorEndColumn is the column just
			// past it once its width is known.
			int iCursorColumn = iStartColumn;
			int iCursorEndColumn = iStartColumn;
			int iSpaceFill = 0;
			for (int j = 0; j < aobjMergeCharacterData.Length; j++)
			{
				// A CR moves the write position back to column 0 and is not stored in the row.
				if (aobjMergeCharacterData[j].GetCharData() == ControlCharacter.CR_CHAR)
				{
					// 復帰コードが来たら、行の先頭へ戻す
					iCursorColumn = 0;
					continue;
				}
				// スペースフィルを行う際に改めて x の値を参照するため
				// 文字の書かれた位置を記憶しておく
				aobjMergeData[iCursorColumn] = aobjMergeCharacterData[j];
				// A character covers width × width rate columns; e.g. width 1 and rate 2 at column
				// 3 gives end 5, so column 4 gets a no-character below. A width of 0 leaves the
				// write position in place, so the next character overwrites it.
				iCursorEndColumn = iCursorColumn + GetCharacterWidth(aobjMergeCharacterData[j]);
				// スペースフィルを行う
				for (iSpaceFill = iCursorColumn + 1; iSpaceFill < iCursorEndColumn; iSpaceFill++)
				{
					// Cells covered by a wide character other than its own get their own
					// no-character clones.
					aobjMergeData[iSpaceFill] = CloneCharacter(m_objNoChar);
				}
				// 文字幅を足してカーソルをセットする
				iCursorColumn = iCursorEndColumn;
			}
			// The final write position becomes the object's cursor column; CreateCommandAndData
			// keeps it for the last line and resets it to 0 otherwise.
			m_iCursorColumn = iCursorColumn;
			// Cells from the end of the new text to the row end are border-checked as one block,
			// so a character whose pieces would cross the block edges becomes a no-character. If
			// the text reached exactly the row end this is skipped; if it ran past, start exceeds
			// end, CheckIllegalColumn throws and the catch leaves the row unchanged.
			if (iCursorColumn != aobjMergeData.Length)
			{
				try
				{
					aobjMergeData = CheckHorizontalBorder(iCursorColumn, aobjMergeData.Length - 1, aobjMergeData);
				}
				catch (IllegalParameterException)
				{
					// 通常このパスは通らない
					;
				}
			}
			// Cells before the starting column are checked as their own block, so the left remnant
			// of a multibyte character partly overwritten by the new text is cleared.
			if (iStartColumn != 0)
			{
				try
				{
					aobjMergeData = CheckHorizontalBorder(0, iStartColumn - 1, aobjMergeData);
				}
				catch (IllegalParameterException)
				{
					// 通常このパスは通らない
					;
				}
			}
			return aobjMergeData;
		}

		/// <summary>
		/// キャラクターデータを上方向へスクロールします。<br>
		/// </summary>
		/// <since>1.8</since>
		protected virtual void ScrollUpAllCharacterData()
		{
			// Scrolls by the line spacing taken from the current data.
			ScrollUpAllCharacterData(m_iLineSpacing);
		}

		/// <summary>
		/// キャラクターデータを上方向へスクロールします。<br>
		/// </summary>
		/// <param name="iScrollRows">Scrollする行数。</param>
		/// <since>1.8</since>
		protected virtual void ScrollUpAllCharacterData(int iScrollRows)
		{
			// The clone is taken first so shifted rows are independent copies, not aliases of rows
			// still in the grid.
			CharacterDataStruct[][] aobjClone = CloneCharacterField(m_aobjCharacterData);

			// ２次元配列を置き換える。
			// スクロール行数分下の行をコピーし、
			// 末尾の行には空行を挿入する。
			int iArrayLength = m_aobjCharacterData.Length;
			for (int i = 0; i < iArrayLength; i++)
			{
				// E.g. 4 rows and a scroll of 1: rows 0–2 take clones of old rows 1–3 and row 3
				// becomes blank; a scroll of 4 or more blanks every row.
				if (i < (iArrayLength - iScrollRows))
				{
					m_aobjCharacterData[i] = aobjClone[i + iScrollRows];
				}
				else
				{
					// Each blank row is its own copy of the blank line, so later writes to one row
					// do not reach the blank template.
					m_aobjCharacterData[i] = CloneCharacterArray(m_aobjSpaceLine);
				}
			}
		}

		/// <summary>
		/// 改行命令を検査。<br>
		/// </summary>
		/// <param name="vAnalyzedData">キャラクターデータ。</param>
		/// <returns>行間。</returns>
		/// <since>1.8</since>
		protected virtual int CheckLineSpacing(ArrayList vAnalyzedData)
		{
			// Looks at the first analyzed element.
			return CheckLineSpacing(vAnalyzedData, 0);
		}

		/// <summary>
		/// 改行命令を検査。<br>
		/// </summary>
		/// <param name="vAnalyzedData">キャラクターデータ。</param>
		/// <param name="iDataPosition">解析済みデータ位置。</param>
		/// <returns>行間。</returns>
		/// <since>1.8</since>
		protected virtual int CheckLineSpacing(ArrayList vAnalyzedData, int iDataPosition)
		{
			// Falls back to the current spacing when the list has no element at that position,
			// e.g. empty input; otherwise the element's own line spacing is used, whatever its
			// value.
			int iLineSpacing = m_iLineSpacing;
			// 解析済みデータが存在する場合
			if (vAnalyzedData.Count > iDataPosition)
			{
				// The cast requires the list to hold CharacterDataStruct elements; anything else
				// throws InvalidCastException.
				CharacterDataStruct objAnalyzedData = (CharacterDataStruct)vAnalyzedData[iDataPosition];
				iLineSpacing = objAnalyzedData.GetLineSpacing();
			}

			return iLineSpacing;
		}

		/// <summary>
		/// キャラクターデータから文字列サイズを作成する。
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <returns>文字列のサイズ（表示単位）。</returns>
		/// <since>1.8</since>
		protected virtual int GetCharacterWidth(CharacterDataStruct objCharacterData)
		{
			int iCharacterWidth = 0;

			if (objCharacterData != null)
			{
				// Columns taken = character width × width rate, e.g. 1 × 2 = 2; a null character
				// counts as 0.
				iCharacterWidth = objCharacterData.GetCharWidth() * objCharacterData.GetWidthRate();
			}

			return iCharacterWidth;
		}

		/// <summary>
		/// キャラクターデータから文字列の高さを作成する。
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <returns>文字列の高さ（表示単位）。</returns>
		/// <since>1.8</since>
		protected virtual int GetCharacterHeight(CharacterDataStruct objCharacterData)
		{
			int iCharacterHeight = 0;

			if (objCharacterData != null)
			{
				// Rows taken = character height × height rate; a null character counts as 0.
				iCharacterHeight = objCharacterData.GetCharHeight() * objCharacterData.GetHeightRate();
			}

			return iCharacterHeight;
		}

		/// <summary>
		/// キャラクターデータから行間を取得する。
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <returns>文字列の行間（表示単位）。</returns>
		/// <since>1.8</since>
		protected virtual int GetCharacterLineSpace(CharacterDataStruct objCharacterData)
		{
			int iCharacterLineSpace = 0;

			if (objCharacterData != null)
			{
				// Line spacing doubles as the vertical extent used by CheckBottomBorder; a null
				// character counts as 0.
				iCharacterLineSpace = objCharacterData.GetLineSpacing();
			}

			return iCharacterLineSpace;
		}
		#endregion

		#region オーバライドメソッド

		/// <summary>
		/// コマンドと印字データの組み合わせの出力を作成し、返却します。
		/// </summary>
		/// <param name="iStartRow">解析した文字列開始行位置。</param>
		/// <param name="iStartColumn">解析した文字列開始列位置。</param>
		/// <param name="vAnalyzedCharacterData">解析された文字データ。</param>
		/// <param name="bOneCharacter">一文字のみ出力するか?</param>
		/// <returns>作成されたコマンド配列。</returns>
		/// <since>1.8</since>
		public virtual byte[] CreateCommandAndData(int iStartRow, int iStartColumn,
			ArrayList vAnalyzedCharacterData, bool bOneCharacter)
		{
			// Accumulates every command for this call; nothing is sent until the whole list is
			// returned.
			ByteArray baCommandList = new ByteArray(new byte[0]);
			byte[] aobjCommand = null;
			// bFirstScrollUp stays true until the first scroll in this call, which makes
			// GetScrollUpCommand redraw the viewport before scrolling; bShortRow marks a line
			// whose element count differs from the logical column count; bLastScrollUp marks the
			// final scroll.
			bool bFirstScrollUp = true;
			bool bShortRow = false;
			bool bLastScrollUp = false;

			// Initialize コマンド送信前に、初期化時の文字属性情報を更新する
			m_objInitializeAttribute = CharacterDataStructHelper.Clone(m_objInitializeAttribute,
								m_objCurrentAttribute);

			// Display用現行領域を示す座標を設定。
			SetDisplayCurrentField();

			// 先頭データの行間を取得する
			m_iLineSpacing = CheckLineSpacing(vAnalyzedCharacterData);
			// One-character mode is in force only for this call and is cleared before returning.
			m_bOneCharacter = bOneCharacter;

			// Two passes build the lines: InsertScrollUpPosition adds LF items where a character
			// would cross the logical row end, then ConvertCharacterData splits at each LF into
			// one array per line, dropping the LFs.
			ArrayList vAnalyzedData = null;
			// 行末ごとに改行を挿入して取得
			vAnalyzedData = InsertScrollUpPosition(iStartRow, iStartColumn, vAnalyzedCharacterData);
			// 解析した文字のキャラクターデータを行ごとに切り分けする
			vAnalyzedData = ConvertCharacterData(vAnalyzedData);

			// True when the next non-empty line output needs a position command in front of it.
			bool bFirstRow = true;

			int iAnalyzedDataCount = vAnalyzedData.Count;

			CharacterDataStruct[] aobjLineCharacterData = null;
			int iDisplayRow = 0;
			int iDisplayColumn = 0;

			bool bLastData = false;

			// The cursor starts at the given position and moves down by the line spacing after
			// each line that is not last.
			m_iCursorRow = iStartRow;
			m_iCursorColumn = iStartColumn;

			// 指定インデックス行を出力
			for (int i = 0; i < iAnalyzedDataCount; i++)
			{
				bShortRow = false;
				// 最終データのチェック
				if (i >= (iAnalyzedDataCount-1))
				{
					// Only the final line is treated as last data.
					bLastData = true;
				}

				// 最終行付近で次の行が表示範囲外となる場合、最後のスクロール動作とする
				if (i >= (iAnalyzedDataCount - 2) && iAnalyzedDataCount >= 2 &&
						GetDisplayRowPosition(m_iCursorRow + m_iLineSpacing) < 0)
				{
					// Set while processing one of the final two lines, when there are at least
					// two, and the row one line spacing below the cursor is outside the viewport
					// (GetDisplayRowPosition returns int.MinValue); once set it stays set for the
					// rest of the loop.
					bLastScrollUp = true;
				}

				//指定行から指定列文字列を出力。
				aobjLineCharacterData = (CharacterDataStruct[])vAnalyzedData[i];

				// 出力すべき表示用行位置（改行などコントロールコードは除く）。
				iDisplayRow = GetDisplayRowPosition(m_iCursorRow);

				// 出力すべき表示用列位置。
				iDisplayColumn = GetDisplayColumnPosition(m_iCursorColumn);

				// A line whose row is outside the viewport produces no bytes, but it is still
				// merged into the grid below.
				if (iDisplayRow >= 0)
				{
					// 現行表示領域外は送信を行わない
					aobjCommand = CreateAllCommand(m_iCursorColumn, aobjLineCharacterData);
					// The check counts elements, not columns, so a line of 10 double-width
					// characters on a 20-column window also counts as short.
					if (aobjLineCharacterData.Length != m_objCapWindowStruct.GetLogicalColumns())
					{
						// 論理列数に満たない行
						bShortRow = true;
					}
					if (aobjCommand.Length != 0)
					{
						// A position command goes before the first drawn line and after each short
						// line; otherwise the bytes follow on from the previous line's output.
						if (bFirstRow)
						{
							// 表示文字列開始座標コマンドを取得する
							baCommandList.Append(GetPositionCommand(iDisplayRow, iDisplayColumn));
							bFirstRow = false;
						}
						// The last line's characters are preceded by an overwrite-mode command.
						if (bLastData)
						{
							// 上書きモードコマンドを追加する
							baCommandList.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
						}
						baCommandList.Append(aobjCommand);
					}
				}
				// 論理行データにマージを行う
				UpdateLogicalRowData(m_iCursorColumn, aobjLineCharacterData, bLastData);
				// 終了行＋指定行が内部論理行数に収まれば、カーソルをインクリメントさせる。
				if ((m_iCursorRow + m_iLineSpacing) < m_objCapWindowStruct.GetLogicalRows())
				{
					// Spacing 2 on 4 logical rows: row 1 moves to 3, then 3 + 2 = 5 is not below
					// 4, so the next line takes the scroll branch.
					if (!bLastData)
					{
						// 次行へのインクリメントを行う
						m_iCursorRow += m_iLineSpacing;
						m_iCursorColumn = 0;
					}
				}
				else
				{
					// When the next line would fall past the last logical row, scroll commands are
					// added and GetScrollUpCommand also scrolls the grid, while the cursor row
					// stays put. A full-width line passes true for bOverColumnScrollUp, which
					// lowers the scroll command count by one.
					if (!bLastData)
					{
						// 指定行分スクロールアップコマンドを送信
						baCommandList.Append(GetScrollUpCommand(bFirstScrollUp, bLastScrollUp,
							!bShortRow, m_iLineSpacing));
						// 最初のスクロール動作が発生したら Falseにする
						if (bFirstScrollUp)
						{
							// Only the first scroll of the call redraws the viewport first.
							bFirstScrollUp = false;
						}
						// iCurrentRow は移行せず、常に最終行を指し示す
						m_iCursorColumn = 0;
					}
				}

				// 次行は表示開始座標コマンドから出力する
				if (bShortRow)
				{
					// After a short line, the next drawn line starts with a fresh position
					// command.
					bFirstRow = true;
				}
			}

			// When nothing was produced no initialize or trailing commands are added and the
			// result is empty. Otherwise the initialize command, built from
			// m_objInitializeAttribute as refreshed from the current attribute at the start of the
			// call, goes in front, and an overwrite-mode command ends the stream.
			if (baCommandList.Length() != 0)
			{
				// 初期化コマンドを先頭に付け足す
				baCommandList.Insert(0, GetInitializeCommand(false));
				// 最後に書き込みモードを書き込み文字列の出力モードに戻す
				baCommandList.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
			}

			// 複数文字出力に戻す
			m_bOneCharacter = false;

			// The grid now holds all merged lines, scrolled as needed, even if some lines produced
			// no bytes.
			return baCommandList.GetBytes();
		}

		/// <summary>
		/// 印字文字列の出力を実施します。<br>
		/// 指定領域の印字文字列を出力するコマンドを作成します。
		/// </summary>
		/// <param name="iStartRow">対象物内開始行。</param>
		/// <param name="iStartColumn">対象物内開始列位置。</param>
		/// <param name="iEndRow">対象物内終了行。</param>
		/// <param name="iEndColumn">対象物内終了列位置。</param>
		/// <param name="bRefresh">リフレッシュ指示有無。</param>
		/// <returns>出力コマンド配列。</returns>
		/// <since>1.8</since>
		public virtual byte[] GetOutputCommand(int iStartRow, int iStartColumn,
										int iEndRow, int iEndColumn, bool bRefresh)
		{
			// パラメータチェック
			CheckIllegalArea(iStartRow, iStartColumn, iEndRow, iEndColumn,
												m_objCapWindowStruct.GetLogicalRows(),
												m_objCapWindowStruct.GetLogicalColumns());

			// The area check above uses inclusive ends against the logical size and throws before
			// any state changes.
			byte[] aobjCommand = null;

			// Display用現行領域を示す座標を取得する
			SetDisplayCurrentField(iStartRow, iStartColumn, iEndRow, iEndColumn);
			// The current field must already be set to the requested area, because CreateCommand
			// clips columns and checks borders against it.
			aobjCommand = CreateOutputFieldCommand(iStartRow, iStartColumn, iEndRow, iEndColumn, bRefresh);
			// Display用前回領域を示す座標を今回の値を使用して更新する
			SetDisplayOldField(iStartRow, iStartColumn, iEndRow, iEndColumn);
			// The view origin at the time of this output is recorded along with the old field.
			m_iOldViewRow = m_iViewRow;
			m_iOldViewColumn = m_iViewColumn;

			return aobjCommand;
		}

		/// <summary>
		///  印字文字列の出力を実施します。<br>
		///  ビューウィンドウ用に解析を行った印字文字列出力のコマンドを生成します。<br>
		/// </summary>
		/// <param name="iNewStartRow">論理行開始行指定。</param>
		/// <param name="iNewStartColumn">論理列開始位置。</param>
		/// <param name="iNewEndRow">論理行終了行指定。</param>
		/// <param name="iNewEndColumn">論理列終了位置。</param>
		/// <param name="bRefresh">リフレッシュ指示有無。</param>
		/// <returns>出力コマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] CreateOutputFieldCommand(int iNewStartRow, int iNewStartColumn,
												int iNewEndRow, int iNewEndColumn, bool bRefresh)
		{
			ByteArray baCommandList = new ByteArray(new byte[0]);
			byte[] aobjCommand = null;

			// Every viewport row is walked, not only the requested rows.
			int iViewRows = m_objCapWindowStruct.GetViewportRows();
			int iRowPosition = m_iViewRow;

			// 初期化コマンド挿入
			baCommandList.Append(GetInitializeCommand(true));

			CharacterDataStruct[] aobjTargetData = null;

			//　最初の出力行には表示開始位置コマンドを付ける
			bool bFirstViewRow = true;
			for (int i = 0; i < iViewRows; i++)
			{
				// Rows outside the grid or outside the requested row range are drawn from a blank
				// copy, so that part of the viewport shows no-characters.
				aobjTargetData = CloneCharacterArray(m_aobjSpaceLine);

				iRowPosition = m_iViewRow + i;
				// Negative rows, rows past the logical count, and rows outside
				// iNewStartRow–iNewEndRow keep the blank copy.
				if ((iRowPosition >= 0) &&
					(iRowPosition < m_objCapWindowStruct.GetLogicalRows()) &&
					(iRowPosition >= iNewStartRow) && (iRowPosition <= iNewEndRow))
				{
					// The live grid row is passed; CreateCommand only reads it.
					aobjTargetData = m_aobjCharacterData[iRowPosition];
				}
				// Back search is off (0) here. Only the first row that produces bytes asks
				// CreateCommand for a leading position command; later rows rely on position
				// commands added when columns are skipped.
				aobjCommand = CreateCommand(iNewStartColumn, iNewEndColumn,
												iRowPosition, 0, bFirstViewRow, aobjTargetData);
				// Rows producing no bytes leave bFirstViewRow true, so the next drawn row still
				// gets the position command.
				if (aobjCommand.Length != 0)
				{
					baCommandList.Append(aobjCommand);
					aobjCommand = null;
					bFirstViewRow = false;
				}
			}

			return baCommandList.GetBytes();
		}

		/// <summary>
		/// 画面内の論理行部分出力コマンドを作成し、返却します。
		/// </summary>
		/// <param name="iStartLogicalColumn">論理列開始位置。</param>
		/// <param name="iEndLogicalColumn">論理列終了位置。</param>
		/// <param name="iCurrentLogicalRow">論理行行位置。</param>
		/// <param name="iBackSearch">逆行検索するか?</param>
		/// <param name="aobjCharacterDataStruct">解析された文字データ。</param>
		/// <returns>行単位のコマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] CreateCommand(int iStartLogicalColumn, int iEndLogicalColumn,
					int iCurrentLogicalRow, int iBackSearch,
					CharacterDataStruct[] aobjCharacterDataStruct)
		{
			// Defaults to adding a position command before the first drawn character.
			return CreateCommand(iStartLogicalColumn, iEndLogicalColumn, iCurrentLogicalRow,
									iBackSearch, true, aobjCharacterDataStruct);
		}

		/// <summary>
		/// 画面内の論理行部分出力コマンドを作成し、返却します。
		/// </summary>
		/// <param name="iStartLogicalColumn">論理列開始位置。</param>
		/// <param name="iEndLogicalColumn">論理列終了位置。</param>
		/// <param name="iCurrentLogicalRow">論理行行位置。</param>
		/// <param name="iBackSearch">逆行検索するか?</param>
		/// <param name="bAddPositionCommand">印字位置コマンドを追加するか?</param>
		/// <param name="aobjCharacterDataStruct">解析された文字データ。</param>
		/// <returns>行単位のコマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] CreateCommand(int iStartLogicalColumn, int iEndLogicalColumn,
					int iCurrentLogicalRow, int iBackSearch, bool bAddPositionCommand,
					CharacterDataStruct[] aobjCharacterDataStruct)
		{
			ByteArray baCommandList = new ByteArray(new byte[0]);
			CharacterDataStruct objCharacterData = null;
			// The loop covers logical columns from the view column up to, but not including, this
			// column past the viewport.
			int iCurrentLogicalColumn = m_iViewColumn + m_objCapWindowStruct.GetViewportColumns();

			// 直前文字が空文字かどうかを判定
			bool bDisplayNoChar = false;

			// 行先頭文字参照
			int iStartColumn = iStartLogicalColumn;
			// Stays 0 unless back search moves the start column.
			int iBackSearchLeft = 0;

			// エスケープシーケンスでの位置情報生成判定
			int iPrevColumn = int.MinValue;

			int iColumnPosition = 0;
			int iRowPosition = 0;
			// Display縮小領域
			int iDisplayWidth = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			// Width and height are the size of the current field; e.g. field columns 2–9 gives
			// width 8.
			int iDisplayHeight = m_iCurrentEndRow - m_iCurrentStartRow + 1;

			//　キャラクター高さチェックの論理位置処理
			int iLogicalHeightPosition = iCurrentLogicalRow - m_iCurrentStartRow + 1;
			// The row's 1-based place from the field top and the rows from it to the field bottom
			// inclusive; e.g. field rows 0–3 and row 2 give position 3 and counter 2.
			int iHeightCounter = iDisplayHeight - iLogicalHeightPosition + 1;

			int iLogicalPosition = 0;
			// Recomputed for each column inside the field below.
			int iWidthCounter = iDisplayWidth - iLogicalPosition + 1;

			// バックサーチ
			if (iBackSearch == ResultCode.COMPLETIONYES)
			{
				// 空文字にぶつかった場合のプロポーショナルフォント対応
				iBackSearchLeft = CheckBackSearchLeftPosition(iStartLogicalColumn,
																	aobjCharacterDataStruct);
				// 論理列開始位置の再設定
				if (iStartColumn != iBackSearchLeft)
				{
					// When iBackSearch equals ResultCode.COMPLETIONYES, the start column may move
					// left to the head of a multibyte character that covers it, so the whole
					// character is redrawn.
					iStartColumn = iBackSearchLeft;
				}
			}

			// 表示範囲内でキャラクター文字列の解析を行う
			for (int iIndex = m_iViewColumn; iIndex < iCurrentLogicalColumn; iIndex++)
			{
				bDisplayNoChar = false;
				// Columns outside the current field are drawn as no-characters, clearing whatever
				// the device showed there.
				if ((iIndex < m_iCurrentStartColumn) || (iIndex > m_iCurrentEndColumn))
				{
					// Display内座標外
					objCharacterData = m_objNoChar;
					bDisplayNoChar = true;
				}
				else
				{
					// Display内座標
					iLogicalPosition++;
					// iLogicalPosition is the 1-based column inside the field and iWidthCounter
					// the columns left including this one; e.g. width 8 at the third field column
					// gives 3 and 6.
					iWidthCounter = iDisplayWidth - iLogicalPosition + 1;

					// 出力範囲外の列は出力しない
					if ((iIndex < iStartColumn) || (iIndex > iEndLogicalColumn))
					{
						// Columns inside the field but outside the requested range produce nothing
						// and do not advance iPrevColumn, so the next drawn cell gets a position
						// command.
						continue;
					}
					// The row array is indexed by logical column, so it must be at least as long
					// as the last visible column.
					objCharacterData = aobjCharacterDataStruct[iIndex];
					// 内部行（Display枠外）にははみ出てくる文字は書かない
					//	（プロポーショナルフォント対応）
					// 現在キャラクターが文字高さ内かチェックを行う
					if (!(CheckHorizontalChar(objCharacterData, iLogicalPosition, iWidthCounter) &&
							CheckVerticalChar(objCharacterData, iLogicalHeightPosition, iHeightCounter)))
					{
						// 空文字に置き換え
						objCharacterData = m_objNoChar;
						// A character whose pieces cross the left or right field edge, or whose
						// line spacing reaches past the field bottom, is replaced by a
						// no-character.
						bDisplayNoChar = true;
					}
				}
				// A null cell, or a null no-character, produces no bytes.
				if (objCharacterData != null)
				{
					// A position command is added when this column is not where the previous
					// character ended, or for the first drawn character when bAddPositionCommand
					// is set; e.g. a width-1 character at column 3 sets iPrevColumn to 4, so a
					// character drawn next at column 5 gets a position command.
					if ((iIndex != iPrevColumn && iPrevColumn != int.MinValue) ||
						(bAddPositionCommand && iPrevColumn == int.MinValue))
					{
						// 現列位置と解析済みの位置が変わるか
						iRowPosition = GetDisplayRowPosition(iCurrentLogicalRow);

						// 指定列の表示座標
						iColumnPosition = GetDisplayColumnPosition(iIndex);

						// 描画開始位置コマンド取得
						baCommandList.Append(GetPositionCommand(iRowPosition, iColumnPosition));
					}

					// 文字属性の変更に伴うコマンドを取得する
					baCommandList.Append(AttributeChangeCommand(objCharacterData));
					// 現在解析中の文字のコマンド
					baCommandList.Append(objCharacterData.GetCharData());
					// Records where the device cursor ends after this character, for the check
					// above.
					iPrevColumn = iIndex + GetCharacterWidth(objCharacterData);

					// 一文字出力の場合は一文字出力後に終了する
					if (m_bOneCharacter && (!bDisplayNoChar) &&
							(objCharacterData.GetCharLength() == objCharacterData.GetMultiBytePosition()))
					{
						// In one-character mode output stops after the last piece of a real
						// character (length equal to multibyte position); no-characters do not
						// count.
						break;
					}
				}
			}

			return baCommandList.GetBytes();
		}

		/// <summary>
		/// バックサーチ処理を行い、バックサーチ文字列の画面出力コマンドを返します。
		/// </summary>
		/// <param name="iCurrentRow">現在の行位置。</param>
		/// <param name="iCurrentColumn">現在の列位置。</param>
		/// <returns>バックサーチで出力されるコマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] CreateBackSearchUpCommand(int iCurrentRow, int iCurrentColumn)
		{
			ByteArray baCommandList = new ByteArray(new byte[0]);
			int iRowPosition = 0;
			int iColumnPosition = 0;
			// バックサーチで必要な縮小ビューの座標プロパティの初期値を作成する
			int iCheckTopLine = 1;
			// Field width and height for the border checks of the character found above.
			int iDisplayWidth = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			int iDisplayHeight = m_iCurrentEndRow - m_iCurrentStartRow + 1;
			// The right-side room is field width minus the column index itself, not offset by the
			// field start column; e.g. width 20 at column 5 gives 15.
			int iLogicalPosition = iCurrentColumn + 1;

			//　キャラクター高さチェックの論理位置処理
			int iLogicalWidthPosition = iDisplayWidth - iLogicalPosition + 1;

			int iLogicalHeightPosition = iCurrentRow - m_iCurrentStartRow + 1;
			// Rows from the current row to the field bottom inclusive, recomputed for each row
			// climbed.
			int iHeightCounter = iDisplayHeight - iLogicalHeightPosition + 1;

			// 記憶用
			CharacterDataStruct objCharacterData = null;
			int iMultiPosition = iCurrentColumn;
			int iCheckMultiPosition = 1;
			int iPositionCounter = 1;
			CharacterDataStruct objBackCharacterData = null;
			// Climbs from the row above toward row 0, looking in the same column for a head
			// character tall enough to reach down to the current row.
			for (int iIndex = (iCurrentRow - 1); 0 <= iIndex; iIndex--)
			{
				// バックサーチ時に使用する上下ボーダーチェック
				iLogicalHeightPosition--;
				iHeightCounter = iDisplayHeight - iLogicalHeightPosition + 1;
				// The column is read from each grid row, so every row must be at least
				// iCurrentColumn + 1 long.
				objCharacterData = m_aobjCharacterData[iIndex][iCurrentColumn];
				// 現在キャラクターの多バイト位置が先頭文字か
				if (objCharacterData != null)
				{
					// Only head pieces (multibyte position 1) can start a redraw.
					if (objCharacterData.GetMultiBytePosition() == iCheckMultiPosition)
					{
						//　文字の行間が検索した行数以下の場合、バックサーチ終了
						if (objCharacterData.GetLineSpacing() <= iCheckTopLine)
						{
							// A head whose line spacing is no more than the rows climbed does not
							// reach the current row; e.g. two rows up (iCheckTopLine 2) spacing 2
							// stops the search, spacing 3 goes on to draw.
							break;
						}
						// 高さ幅が文字高さ内かチェックを行う
						if (CheckBottomBorder(objCharacterData, iHeightCounter) &&
								CheckRightBorder(objCharacterData, iLogicalWidthPosition))
						{
							// 表示文字列開始座標コマンドを取得する
							iRowPosition = GetDisplayRowPosition(iIndex);
							// The character is drawn at its own row and the current column.
							iColumnPosition = GetDisplayColumnPosition(iCurrentColumn);
							// 先行描画位置コマンド取得
							baCommandList.Append(GetPositionCommand(iRowPosition, iColumnPosition));

							// 文字属性の変更に伴うコマンドを取得する
							baCommandList.Append(AttributeChangeCommand(objCharacterData));

							objBackCharacterData = objCharacterData;
							// 直前キャラクター配列を取得
							iMultiPosition = iCurrentColumn;
							// Emits each piece of the multibyte character, stepping by the head's
							// width; e.g. length 2 and width 1 reads columns c and c + 1 of the
							// found row.
							for (iPositionCounter = 1;
									iPositionCounter <= objCharacterData.GetCharLength();
									iPositionCounter++)
							{
								objBackCharacterData = m_aobjCharacterData[iIndex][iMultiPosition];
								baCommandList.Append(objBackCharacterData.GetCharData());
								iMultiPosition += GetCharacterWidth(objCharacterData);
							}
							// 先行描画した行横位置を元に戻す。
							iRowPosition = GetDisplayRowPosition(iCurrentRow);
							// A position command back at the current row lets following output
							// continue where it was before the redraw.
							iColumnPosition = GetDisplayColumnPosition(iCurrentColumn);
							// 先行描画位置コマンド取得

							baCommandList.Append(GetPositionCommand(iRowPosition, iColumnPosition));
							// At most one character above is redrawn.
							break;
						}
					}
				}
				// バックサーチ行数をカウントする
				iCheckTopLine++;
			}

			return baCommandList.GetBytes();
		}

		/// <summary>
		/// バックサーチの空文字にぶつかった場合の対応する列位置を返す。
		/// </summary>
		/// <param name="iStartPosition">検索開始列位置。</param>
		/// <param name="aobjCheckCharacter">検索対象のキャラクターデータ配列。</param>
		/// <returns>補正後の列位置。</returns>
		/// <since>1.8</since>
		protected virtual int CheckBackSearchLeftPosition(int iStartPosition,
					CharacterDataStruct[] aobjCheckCharacter)
		{
			int iIndex = 0;
			int iSpaceCounter = 0;

			// バックサーチで必要な縮小ビューの座標プロパティの初期値を作成する
			int iDisplayWidth = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;

			int iLogicalPosition = 0;
			int iLogicalWidthPosition = 0;
			CharacterDataStruct objTmpCharacter = null;

			int iCorrectPosition = iStartPosition;

			// Converts the start column to a 1-based field position, then adds one because each
			// pass subtracts one before use, so the first pass sees the start column's own
			// position.
			iLogicalPosition = iStartPosition - m_iCurrentStartColumn + 1;

			//　１文字分ずらす。
			/* (例) HOGE　バックサーチ中に字体小文字を使用してOを幅++とした場合、
						 HOG　に縮小してきて、枠外と判定してしまう */
			iLogicalPosition++;
			iLogicalWidthPosition = iDisplayWidth - iLogicalPosition + 1;

			// Walks left from the start column but not past the field's left edge.
			for (iIndex = iStartPosition; (0 <= iIndex); iIndex--)
			{
				// Display左端を越えたら終了
				if (iIndex < m_iCurrentStartColumn)
				{
					break;
				}
				// バックサーチ時に使用する左右ボーダーチェック
				iLogicalPosition--;
				// Columns from here to the field's right edge inclusive, for the right border
				// check.
				iLogicalWidthPosition = iDisplayWidth - iLogicalPosition + 1;

				objTmpCharacter = aobjCheckCharacter[iIndex];
				// 現在キャラクターが多バイト位置が先頭文字でかつ、Displayサイズ制限に引っかからない
				if (objTmpCharacter != null)
				{
					// The first head piece found decides the outcome; pieces and nulls only add to
					// the count of stepped cells.
					if (objTmpCharacter.GetMultiBytePosition() == MultiByteState.HeadCharacter)
					{
						// 左境界チェック
						if (GetCharacterWidth(objTmpCharacter) * objTmpCharacter.GetCharLength() <= iSpaceCounter)
						{
							// A head whose full span (width × length) is no more than the cells
							// already passed ends before the start column, so the start is kept;
							// e.g. start 10, head at 8 (2 passed), width 1: length 2 keeps 10,
							// length 3 moves to 8.
							break;
						}
						// Display右側に文字がかかるかどうかのチェック
						if (!CheckRightBorder(objTmpCharacter, iLogicalWidthPosition))
						{
							// If drawing from that head would cross the field's right edge, the
							// start is kept.
							break;
						}
						iCorrectPosition = iIndex;
						break;
					}
				}
				// プロポーショナルフォントを見るため
				iSpaceCounter++;
			}

			// Unchanged when no head is found before the field's left edge.
			return iCorrectPosition;
		}

		/// <summary>
		/// 一行分の文字データの表示処理コマンドを作成する。
		/// </summary>
		/// <param name="iStartColumn">開始列位置。</param>
		/// <param name="aobjCharacterDataStruct">一行分のキャラクターデータ。</param>
		/// <returns>コマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] CreateAllCommand(int iStartColumn,
				CharacterDataStruct[] aobjCharacterDataStruct)
		{
			ByteArray baCommandList = new ByteArray(new byte[0]);
			CharacterDataStruct objCharacterData = null;

			// 行先頭文字参照
			int iCurrentColumn = iStartColumn;
			// 論理位置
			int iMaxLogicalWidth = m_iCurrentEndColumn - m_iCurrentStartColumn + 1;
			// Field width minus the character's field position gives the remaining room checked
			// below.
			int iLogicalWidth = 0;
			int iRemainingWidth = 0;
			for (int i = 0; i < aobjCharacterDataStruct.Length; i++)
			{
				objCharacterData = aobjCharacterDataStruct[i];
				// The CR element then goes through the same checks as a character, so its own
				// bytes are emitted when column 0 is visible.
				if (objCharacterData.GetCharData() == ControlCharacter.CR_CHAR)
				{
					// 復帰コードの場合は先頭文字位置まで戻す
					iCurrentColumn = LogicalPosition.ZERO;
				}
				// Output stops at the first character starting past the viewport's right edge.
				if (iCurrentColumn >= (m_iViewColumn + m_objCapWindowStruct.GetViewportColumns()))
				{
					// 最終座標をオーバーしてしまったら処理を抜ける
					break;
				}
				// Characters left of the view only move the position; e.g. view column 4, a
				// width-2 character at 3 moves to 5 and the next character at 5 is drawn.
				if (iCurrentColumn < m_iViewColumn)
				{
					// 表示範囲前の文字は出力位置を進めるのみ
					iCurrentColumn += GetCharacterWidth(objCharacterData);
					continue;
				}
				// Display印字領域処理
				//　- Display左側の位置計算
				iLogicalWidth = iCurrentColumn - m_iCurrentStartColumn + 1;
				//　- Display右側の位置計算
				iRemainingWidth = iMaxLogicalWidth - iLogicalWidth + 1;
				// A character needing more columns than remain in the field ends the whole line;
				// e.g. field 0–19, a head of length 2 and width 1 at column 19 needs 2 with 1
				// left.
				if (!CheckRightBorder(objCharacterData, iRemainingWidth))
				{
					// Display右側に文字がかかる場合は出力しない
					break;
				}

				// 文字属性の変更に伴うコマンドを取得する
				baCommandList.Append(AttributeChangeCommand(objCharacterData));

				// 現在解析中の文字のコマンド
				baCommandList.Append(objCharacterData.GetCharData());
				// 次の文字の出力位置へ、文字列の論理幅位置へ移動
				iCurrentColumn += GetCharacterWidth(objCharacterData);

			}
			// Only attributes that differ from m_objCurrentAttribute are sent, since
			// AttributeChangeCommand updates it as it goes.
			return baCommandList.GetBytes();
		}


		/// <summary>
		/// 指定行数分のスクロールアップを実行するコマンドを作成し、
		/// 返却します。<br>
		///
		/// </summary>
		/// <param name="bFirstScrollUp">最初のスクロール動作を送るか?</param>
		/// <param name="bLastScrollUp">最後のスクロール動作を送るか?</param>
		/// <param name="bOverColumnScrollUp">
		///				論理列を超えるスクロールアップの挙動を送るか?
		/// </param>
		/// <param name="iScrollRows">スクロールアップする行数。</param>
		/// <returns>スクロールアップするコマンド。</returns>
		/// <since>1.8</since>
		protected virtual byte[] GetScrollUpCommand(bool bFirstScrollUp, bool bLastScrollUp,
											bool bOverColumnScrollUp, int iScrollRows)
		{
			ByteArray baCommandList = new ByteArray(new byte[0]);

			// キャラクター配列の全行をスクロールアップし、
			// 最終行から指定行数までをスペースデータの挿入とする


			if (bFirstScrollUp)
			{
				// 最初のスクロール動作を送る場合にのみ
				// 直前のスクロールで送られなかったキャラクターデータがあるかもしれないので
				// スクロールアップコマンドが出力される予定の領域を出力しておく
				// パラメータ例外は無視させる
				try
				{
					// 一文字出力モードの場合は一時的に解除して出力する
					if (m_bOneCharacter)
					{
						// swap
						m_bOneCharacter = false;
						// One-character mode is lifted so the whole viewport is redrawn;
						// GetOutputCommand also sets the current field to the viewport and records
						// the old field and view.
						baCommandList.Append(GetOutputCommand(m_iViewRow, m_iViewColumn,
											m_iViewRow + (m_objCapWindowStruct.GetViewportRows() - 1),
											m_iViewColumn + (m_objCapWindowStruct.GetViewportColumns() - 1),
											true));
						// Restored right after, so the rest of CreateCommandAndData keeps
						// one-character output.
						m_bOneCharacter = true;
					}
					else
					{
						// Redraws the viewport area with the same bounds as above.
						baCommandList.Append(GetOutputCommand(m_iViewRow, m_iViewColumn,
											m_iViewRow + (m_objCapWindowStruct.GetViewportRows() - 1),
											m_iViewColumn + (m_objCapWindowStruct.GetViewportColumns() - 1),
											true));
					}
				}
				catch (IllegalParameterException)
				{
					// A bad area leaves the redraw out while the scroll commands still follow.
					;
				}
				// The first-scroll command opens the first scroll sequence of the call.
				baCommandList.Append(m_objDisplayWindowCommand.GetScrollUpCommand(true));
			}

			// スクロールアップコマンド挿入回数を計算
			int vScrollUpCounter = 0;
			// Plain scroll commands: spacing − 1 on the first scroll or after a full-width line,
			// spacing otherwise; e.g. spacing 2 gives one plain command (plus the first-scroll
			// one) on the first scroll, one after a full line, two after a short line.
			if (bFirstScrollUp || bOverColumnScrollUp)
			{
				// 最初のスクロールアップ分のコマンドを減算する
				vScrollUpCounter = iScrollRows - 1;
			}
			else
			{
				// A non-first scroll after a short line sends one plain command per row.
				vScrollUpCounter = iScrollRows;
			}

			// 指定行数分挿入
			for (int i = 0; i < vScrollUpCounter; i++)
			{
				// Scroll up command
				baCommandList.Append(m_objDisplayWindowCommand.GetScrollUpCommand(false));
			}
			// 最後のスクロール動作を送る
			if (bLastScrollUp)
			{
				// Overwriteモードコマンド
				baCommandList.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
			}

			// スクロールアップで表示領域に入る行の印字を送る
			CharacterDataStruct[] aobjNextRowData = GetNextRowData(iScrollRows);

			// Only done when a grid row exists below the viewport to bring in.
			if (aobjNextRowData.Length != 0)
			{
				int rowPosition = m_iViewRow + m_objCapWindowStruct.GetViewportRows() + iScrollRows - 1;
				// Subtracting the scroll count gives view row + viewport rows − 1, the bottom
				// viewport row, e.g. view 0 and 2 rows gives 1; the incoming row's data is drawn
				// there before the grid itself is scrolled.
				rowPosition -= iScrollRows;
				// The end column is one past the viewport and no leading position command is
				// added, so the bytes follow the scroll commands.
				baCommandList.Append(CreateCommand(m_iViewColumn,
												   m_iViewColumn + m_objCapWindowStruct.GetViewportColumns(),
												   rowPosition,
												   0,
												   false,
												   aobjNextRowData));
			}

			// キャラクターデータを上にスクロール
			ScrollUpAllCharacterData(iScrollRows);

			// After the grid scroll, a last scroll with spacing 2 or more appends another
			// first-scroll command plus spacing − 2 plain ones and an overwrite-mode command; e.g.
			// spacing 3 adds one plain command.
			if (bLastScrollUp && ((iScrollRows - 1) >= 1))
			{
				// 最後のスクロール動作を送った際に外部行の終点行と内部行が同期しない部分を直す
				baCommandList.Append(m_objDisplayWindowCommand.GetScrollUpCommand(true));

				for (int i = 0; i < (iScrollRows - 2); i++)
				{
					// Scroll up command
					baCommandList.Append(m_objDisplayWindowCommand.GetScrollUpCommand(false));
				}

				// WriteModeを OverWriteModeにしておく
				baCommandList.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand());
			}

			// The grid has been scrolled by iScrollRows at this point, whatever bytes were
			// produced.
			return baCommandList.GetBytes();
		}

		/// <summary>
		/// 描画開始位置コマンドを作成し、返却します。<br>
		/// </summary>
		/// <param name="iRowPosition">表示開始行。</param>
		/// <param name="iColumnPosition">表示開始列。</param>
		/// <returns>表示開始位置コマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] GetPositionCommand(int iRowPosition, int iColumnPosition)
		{
			// The row and column are display coordinates, already offset by the window start.
			return m_objDisplayWindowCommand.GetPositionCommand(iRowPosition, iColumnPosition);
		}

		/// <summary>
		/// 初期化データを作成し、返却します。<br>
		/// </summary>
		/// <param name="bCurrentAttribute">現状の属性で初期化するか?</param>
		/// <returns>初期化コマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] GetInitializeCommand(bool bCurrentAttribute)
		{
			ByteArray baCommandList = new ByteArray(new byte[0]);
			CharacterDataStruct objCharacterData = null;

			// 文字属性の変更に伴うコマンドを取得する
			try
			{
				// True picks the live attribute (used by region output); false picks the snapshot
				// taken at the start of CreateCommandAndData.
				if (bCurrentAttribute)
				{
					objCharacterData = m_objCurrentAttribute;
				}
				else
				{
					objCharacterData = m_objInitializeAttribute;
				}
				// Sends the full attribute state, not a difference. If the chosen attribute is
				// null, GetAttributeCommand throws and the whole result is empty, overwrite-mode
				// command included.
				baCommandList.Append(GetAttributeCommand(objCharacterData));
			}
			catch (IllegalParameterException)
			{
				// 実行時例外処理
				return new byte[0];
			}

			// 上書きモードコマンドを追加する
			baCommandList.Append(m_objDisplayWindowCommand.GetOverWriteModeCommand()); // Overwrite

			// Attribute commands come before the overwrite-mode command.
			return baCommandList.GetBytes();
		}

		/// <summary>
		/// 属性設定のコマンドを作成し、返却します。<br>
		/// </summary>
		/// <param name="objCurrentCharacterData">現在の解析済みキャラクター文字。</param>
		/// <returns>属性コマンド配列。</returns>
		/// <since>1.8</since>
		public virtual byte[] GetAttributeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			if(objCurrentCharacterData == null)
			{
				// Null is rejected before any capability is read.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,"objChrrentCharacterData");
			}


			ByteArray baCommand = new ByteArray(new byte[0]);
			// Each attribute the capabilities allow is always sent, whether or not it differs from
			// the last one sent.
			if(m_objCapEscapeSequenceStruct.GetESCBlink())
			{
				baCommand.Append(m_objDisplayWindowCommand.GetBlinkAttributeCommand(objCurrentCharacterData.GetBlinkAttribute()));
			}
			if(m_objCapEscapeSequenceStruct.GetESCReverse())
			{
				baCommand.Append(m_objDisplayWindowCommand.GetReverseAttributeCommand(objCurrentCharacterData.GetReverseAttribute()));
			}
			if(m_objCapEscapeSequenceStruct.GetESCBold())
			{
				baCommand.Append(m_objDisplayWindowCommand.GetBoldAttributeCommand(objCurrentCharacterData.GetBoldAttribute()));
			}
			// The character-set command has no capability check and is always included.
			baCommand.Append(m_objDisplayWindowCommand.GetCharacterSetCommand(objCurrentCharacterData.GetCharacterSet(), m_bSupportMultibyteCommand));

			return baCommand.GetBytes();
		}

		/// <summary>
		/// 属性変更に伴うコマンドを作成し、返却します。<br>
		/// </summary>
		/// <param name="objCurrentCharacterData">現在の解析済みキャラクター文字。</param>
		/// <returns>属性コマンド配列。</returns>
		/// <since>1.8</since>
		protected virtual byte[] AttributeChangeCommand(
			CharacterDataStruct objCurrentCharacterData)
		{
			// Compares with m_objCurrentAttribute and updates it as each command is added, so the
			// next character does not resend it; a null argument throws NullReferenceException.
			ByteArray baCommandList = new ByteArray(new byte[0]);

			// 文字属性の変更に伴うコマンドを取得する
			// 一つでも違う属性を持った場合はコマンドを作り出す

			// 1. blinking
			if ((objCurrentCharacterData.GetBlinkAttribute() !=
					m_objCurrentAttribute.GetBlinkAttribute()) &&
					m_objCapEscapeSequenceStruct.GetESCBlink())
			{
				// Attributes the capabilities lack are neither sent nor recorded, so
				// m_objCurrentAttribute keeps its old value for them.
				baCommandList.Append(m_objDisplayWindowCommand.GetBlinkAttributeCommand(
					objCurrentCharacterData.GetBlinkAttribute()));
				m_objCurrentAttribute.SetBlinkAttribute(
					objCurrentCharacterData.GetBlinkAttribute());
			}
			// 2. 反転文字列
			if ((objCurrentCharacterData.GetReverseAttribute() !=
					m_objCurrentAttribute.GetReverseAttribute()) && m_objCapEscapeSequenceStruct.GetESCReverse())
			{
				baCommandList.Append(m_objDisplayWindowCommand.GetReverseAttributeCommand(
					objCurrentCharacterData.GetReverseAttribute()));
				m_objCurrentAttribute.SetReverseAttribute(
					objCurrentCharacterData.GetReverseAttribute());
			}

			// 3. 強調文字
			if ((objCurrentCharacterData.GetBoldAttribute() !=
					m_objCurrentAttribute.GetBoldAttribute()) && m_objCapEscapeSequenceStruct.GetESCBold())
			{
				baCommandList.Append(m_objDisplayWindowCommand.GetBoldAttributeCommand(
					objCurrentCharacterData.GetBoldAttribute()));
				m_objCurrentAttribute.SetBoldAttribute(objCurrentCharacterData.GetBoldAttribute());
			}

			// 4. 多言語文字（日本語、中国語、中国語（繁体字）、韓国語）
			if (objCurrentCharacterData.GetCharacterSet() != m_objCurrentAttribute.GetCharacterSet())
			{
				baCommandList.Append(m_objDisplayWindowCommand.GetCharacterSetCommand(
					objCurrentCharacterData.GetCharacterSet(), m_bSupportMultibyteCommand));
				// Character set is compared and recorded without any capability check.
				m_objCurrentAttribute.SetCharacterSet(objCurrentCharacterData.GetCharacterSet());
			}

			return baCommandList.GetBytes();
		}

		/// <summary>
		/// 送られた文字列の行末を判定を行い、論理列数に収まらない文字の前に
		/// 改行コード差し込みを行い、データを返します。<br>
		/// </summary>
		/// <param name="iStartRow">解析を始める文字列開始行位置。</param>
		/// <param name="iStartColumn">解析を始める文字列開始列位置。</param>
		/// <param name="vAnalyzedCharacterData">
		///	Textコントロールから送られた解析済み文字列データ。
		/// </param>
		/// <returns>改行コードを挿入したキャラクターデータ。</returns>
		/// <since>1.8</since>
		protected virtual ArrayList InsertScrollUpPosition(int iStartRow, int iStartColumn,
			ArrayList vAnalyzedCharacterData)
		{
			// Output holds every input element in order, plus inserted LF items.
			ArrayList vCorrectData = new ArrayList(0);

			int iLogicalColumnWidth = m_objCapWindowStruct.GetLogicalColumns();
			int iLogicalRowHeight = m_objCapWindowStruct.GetLogicalRows();

			int iCheckColumn = 0;
			int iCheckRow = 0;

			iCheckColumn = iStartColumn;
			iCheckRow = iStartRow;

			CharacterDataStruct objCheckCharacter = null;
			// One LF object is created and the same reference is added at every wrap point.
			CharacterDataStruct objInsertCharacter = new CharacterDataStruct();
			objInsertCharacter.SetDataType(DataType.CONTROL_CHARACTER);
			objInsertCharacter.SetCharData(ControlCharacter.LF_CHAR);

			// Columns left in the logical row from the starting column.
			int iLogicalScanRange = iLogicalColumnWidth - iCheckColumn;

			int vAnalyzedCharacterDataCount = vAnalyzedCharacterData.Count;
			for (int i = 0; i < vAnalyzedCharacterDataCount; i++)
			{
				// The tracked row is clamped: past the logical row count it is set back by one
				// line spacing from the end.
				if (iCheckRow >= iLogicalRowHeight)
				{
					iCheckRow = iLogicalRowHeight - m_iLineSpacing;
				}
				objCheckCharacter = (CharacterDataStruct)
									vAnalyzedCharacterData[i];

				// LF and CR both restart the column; only LF moves the tracked row down.
				if (objCheckCharacter.GetCharData() == ControlCharacter.LF_CHAR ||
					objCheckCharacter.GetCharData() == ControlCharacter.CR_CHAR)
				{
					iCheckColumn = LogicalPosition.ZERO;
					if (objCheckCharacter.GetCharData() == ControlCharacter.LF_CHAR)
					{
						iCheckRow += m_iLineSpacing;
					}
				}
				else
				{
					// A head piece whose full span does not fit in the columns left gets an LF
					// inserted before it; e.g. 20 columns, a head of length 2 and width 1 at
					// column 19 needs 2 with 1 left, so it moves to column 0 and its trailing
					// piece to column 1. Non-head pieces never wrap, so they stay on their head's
					// line.
					if ((objCheckCharacter.GetMultiBytePosition() == 1) &&
							!CheckRightBorder(objCheckCharacter, iLogicalScanRange))
					{
						// Set after inspection.
						// 流し込みが起こった場合は解析データ追加で行送りが発生するので
						// 書き込み位置も表示カラムの１行目に置かないとならない。
						iCheckColumn = LogicalPosition.ZERO;
						iCheckRow += m_iLineSpacing;
						vCorrectData.Add(objInsertCharacter);

					}
					// Advances by the character's own width; the zero reset above happens before
					// this add.
					iCheckColumn += GetCharacterWidth(objCheckCharacter);
				}
				// The original element always follows any inserted LF.
				vCorrectData.Add(objCheckCharacter);

				// Recomputed after every element, including control characters.
				iLogicalScanRange = iLogicalColumnWidth - iCheckColumn;
			}

			return vCorrectData;
		}

		/// <summary>
		/// 送られた文字列に対して改行命令を探し、改行で区切った
		/// キャラクター文字の配列を作成して返却を行います。
		/// </summary>
		/// <param name="vAnalyzedCharacterData"> 送られた文字データ。 </param>
		/// <returns> 行ごとに区切ったキャラクターデータ配列のリスト。 </returns>
		/// <since>1.8</since>
		protected virtual ArrayList ConvertCharacterData(ArrayList vAnalyzedCharacterData)
		{
			// One array per line; each array holds the original elements, not copies.
			ArrayList LineAnalyzedData = new ArrayList(0);

			int iTotalCharacterCounter = vAnalyzedCharacterData.Count;
			int iSplitFromCounter = 0;
			int iSplitLine = -1;
			CharacterDataStruct objAnalyzedData = null;
			CharacterDataStruct objTmpAnalyzedData = null;
			CharacterDataStruct[] aobjLineData = null;

			// Empty input gives an empty list, and CreateCommandAndData then produces no commands.
			if (iTotalCharacterCounter != 0)
			{
				for (int i = 0; i < iTotalCharacterCounter; i++)
				{
					objAnalyzedData = (CharacterDataStruct)vAnalyzedCharacterData[i];
					// Each LF ends a line and is not copied; e.g. [A, B, LF, C] gives [A, B] and
					// then [C].
					if (objAnalyzedData.GetCharData() == ControlCharacter.LF_CHAR)
					{
						// Elements between the previous split and this LF; two LFs in a row give
						// an empty line.
						iSplitLine = i - iSplitFromCounter;
						// 現在の行のコード配列を 行配列に格納
						aobjLineData = new CharacterDataStruct[iSplitLine];
						for (int j = 0; j < iSplitLine; j++)
						{
							objTmpAnalyzedData = (CharacterDataStruct)vAnalyzedCharacterData[iSplitFromCounter + j];
							aobjLineData[j] = objTmpAnalyzedData;
						}
						LineAnalyzedData.Add(aobjLineData);
						// 次行の始点記憶（LINE_FEED を除く）
						iSplitFromCounter = i + 1;
						// 次行分のデータ格納処理
						iSplitLine = -1;
					}
				}
				// Remaining elements form the last line; input ending in LF adds an empty final
				// line, so [A, LF] gives [A] and [], which makes CreateCommandAndData move the
				// cursor down once more.
				if (iSplitFromCounter != iTotalCharacterCounter || objAnalyzedData.GetCharData() == ControlCharacter.LF_CHAR)
				{
					// Elements from the last split to the end.
					iSplitLine = iTotalCharacterCounter - iSplitFromCounter;
					// 現在の行のコード配列を 行配列に格納
					aobjLineData = new CharacterDataStruct[iSplitLine];
					for (int j = 0; j < iSplitLine; j++)
					{
						objTmpAnalyzedData = (CharacterDataStruct)vAnalyzedCharacterData[iSplitFromCounter + j];
						aobjLineData[j] = objTmpAnalyzedData;
					}
					LineAnalyzedData.Add(aobjLineData);
				}
			}

			return LineAnalyzedData;
		}
		#endregion

		#region プロパティ関連メソッド

		/// <summary>
		///　指定行列座標が表示座標を超えているかを判定し、超えている場合は例外を送出します。<br>
		/// </summary>
		/// <param name="iStartRow">表示開始行位置。</param>
		/// <param name="iStartColumn">表示開始列位置。</param>
		/// <param name="iEndRow">表示終了行位置。</param>
		/// <param name="iEndColumn">表示終了列位置。</param>
		/// <param name="iRows">行。</param>
		/// <param name="iColumns">列。</param>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の開始位置が 0 未満です。
		/// </exception>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の終了位置が 行数 or 列数 以上です。
		/// </exception>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の開始位置が終了位置より大きいです。
		/// </exception>
		/// <since>1.8</since>
		protected virtual void CheckIllegalArea(int iStartRow, int iStartColumn, int iEndRow,
			int iEndColumn, int iRows, int iColumns)
		{

			// 行列のチェック
			CheckIllegalRow(iStartRow, iEndRow, iRows);
			// Rows are checked first, so a bad row is reported even when the columns are also bad.
			CheckIllegalColumn(iStartColumn, iEndColumn, iColumns);
		}

		/// <summary>
		/// 行の存在チェックを行う
		/// </summary>
		/// <param name="iStartRow">表示開始行位置。</param>
		/// <param name="iEndRow">表示終了行位置。</param>
		/// <param name="iRows">行数。</param>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の開始位置が 0 未満です。
		/// </exception>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の終了位置が 行数 以上です。
		/// </exception>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の開始位置が終了位置より大きいです。
		/// </exception>
		/// <since>1.8</since>
		protected virtual void CheckIllegalRow(int iStartRow,int iEndRow, int iRows)
		{
			// 行のチェック
			if (iStartRow < 0)
			{
				// Only the start is checked against 0 and only the end against the count; the
				// order check below keeps both inside 0 to count − 1.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL, "iStartRow");
			}
			if (iEndRow >= iRows)
			{
				// Ends are inclusive: with 4 rows, an end of 3 passes and 4 throws.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL, "iEndRow");
			}
			if (iStartRow > iEndRow)
			{
				// Start 2 with end 1 throws; equal values are allowed.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
											   "iStartRow または iEndRow");
			}
		}

		/// <summary>
		///　列の存在チェックを行う
		/// </summary>
		/// <param name="iStartColumn">表示開始列位置。</param>
		/// <param name="iEndColumn">表示終了列位置。</param>
		/// <param name="iColumns">列。</param>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の開始位置が 0 未満です。
		/// </exception>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の終了位置が 列数 以上です。
		/// </exception>
		/// <exception cref="IllegalParameterException">
		///　指示された領域の開始位置が終了位置より大きいです。
		/// </exception>
		/// <since>1.8</since>
		protected virtual void CheckIllegalColumn(int iStartColumn, int iEndColumn, int iColumns)
		{
			// 列のチェック
			if (iStartColumn < 0)
			{
				// Same rules as rows, applied to columns.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL, "iStartColumn");
			}
			if (iEndColumn >= iColumns)
			{
				// With 20 columns, an end of 19 passes and 20 throws.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL, "iEndColumn");
			}
			if (iStartColumn > iEndColumn)
			{
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
											   "iStartColumn または iEndColumn");
			}
		}

		/// <summary>
		/// 画面上の行位置が表示範囲内であるかを判定し、指定行数を元に表示画面上の
		/// Display位置を返却します。<br>
		/// </summary>
		/// <param name="iCursorRow">指定行位置。</param>
		/// <returns>表示座標行（ない場合は int.MinValue）。</returns>
		/// <since>1.8</since>
		protected virtual int GetDisplayRowPosition(int iCursorRow)
		{
			// The offset is the window's start row from the capabilities.
			return GetDisplayRowPosition(iCursorRow, m_iViewRow,
											m_objCapWindowStruct.GetStartRow());
		}

		/// <summary>
		/// 画面上の行位置が表示範囲内であるかを判定し、指定行数を元に表示画面上の
		/// Display位置を返却します。<br>
		/// </summary>
		/// <param name="iCursorRow">指定行位置。</param>
		/// <param name="iViewRow">ビューウィンドウの行位置。</param>
		/// <param name="iOffset">行表示オフセット。</param>
		/// <returns>表示座標行（ない場合は int.MinValue）。</returns>
		/// <since>1.8</since>
		protected virtual int GetDisplayRowPosition(int iCursorRow, int iViewRow, int iOffset)
		{
			// int.MinValue means the row is not visible; callers test for a negative result.
			int iDisplayRow = int.MinValue;

			// Viewport単位で表示可能範囲かを判定
			// 表示可能範囲内の場合は、表示座標の指定行位置返却
			if ((iCursorRow >= iViewRow) &&
				(iCursorRow < (iViewRow + m_objCapWindowStruct.GetViewportRows())))
			{
				// E.g. view row 5, 2 viewport rows, offset 1: row 6 gives 2, while rows 4 and 7
				// give int.MinValue.
				iDisplayRow =
					(iCursorRow - iViewRow) + iOffset;
			}

			return iDisplayRow;
		}

		/// <summary>
		/// 画面上の列位置が表示範囲内であるかを判定し、指定列数を元に表示画面上の
		/// Display位置を返却します。<br>
		/// 表示範囲前に存在する場合は、表示開始位置。表示範囲内に存在する場合は表示位置。<br>
		///    それ以外の場合は、int.MinValue。
		/// </summary>
		/// <param name="iCursorColumn">指定列位置。</param>
		/// <returns>表示座標列。</returns>
		/// <since>1.8</since>
		protected virtual int GetDisplayColumnPosition(int iCursorColumn)
		{
			return GetDisplayColumnPosition(iCursorColumn, m_iViewColumn,
											m_objCapWindowStruct.GetStartColumn());
		}

		/// <summary>
		/// 画面上の列位置が表示範囲内であるかを判定し、指定列数を元に表示画面上の
		/// Display位置を返却します。<br>
		/// 表示範囲前に存在する場合は、表示開始位置。表示範囲内に存在する場合は表示位置。<br>
		///    それ以外の場合は、int.MinValue。
		/// </summary>
		/// <param name="iCursorColumn">指定列位置。</param>
		/// <param name="iViewColumn">ビューウィンドウの列位置。</param>
		/// <param name="iOffset">列表示オフセット。</param>
		/// <returns>表示座標列（ない場合は int.MinValue）。</returns>
		/// <since>1.8</since>
		protected virtual int GetDisplayColumnPosition(int iCursorColumn, int iViewColumn, int iOffset)
		{
			// Unlike rows, a column left of the view is clamped to the window start column from
			// the capabilities rather than reported as outside.
			int iDisplayColumn = int.MinValue;

			// Viewport単位で表示可能範囲かを判定
			// 表示可能範囲内の場合は、表示座標の指定列位置返却
			if (iCursorColumn < iViewColumn)
			{
				iDisplayColumn = m_objCapWindowStruct.GetStartColumn();
			}
			else if (iCursorColumn < (iViewColumn + m_objCapWindowStruct.GetViewportColumns()))
			{
				// E.g. view column 10, 20 viewport columns, offset 0: column 15 gives 5, column 30
				// gives int.MinValue, column 3 gives the start column.
				iDisplayColumn =
					(iCursorColumn - iViewColumn) + iOffset;
			}
			return iDisplayColumn;
		}

		/// <summary>
		/// 指定された始点位置の計算を行い始点位置を返却します。<br>
		/// 一文字分のスペースを調整する
		/// </summary>
		/// <param name="iStartPosition">出力すべき始点位置。</param>
		/// <param name="iCharacterSize">出力すべき文字列サイズ。</param>
		/// <returns>出力すべき適切な始点位置。</returns>
		/// <since>1.8</since>
		protected virtual int GetAjustStartPosition(int iStartPosition, int iCharacterSize)
		{
			int iAjustSize = 0;

			// Rounds down to a multiple of the size, e.g. 7 and 2 give 6; a size of 0 throws
			// DivideByZeroException.
			iAjustSize = iStartPosition / iCharacterSize * iCharacterSize;

			return iAjustSize;
		}


		/// <summary>
		/// Display用前回領域を示す座標を初期化する。<br>
		/// </summary>
		public void ResetOldArea()
		{
			// Sets the old field back to the full viewport in viewport-relative coordinates
			// starting at 0.
			SetDisplayOldField(LogicalPosition.ZERO, LogicalPosition.ZERO, m_objCapWindowStruct.GetViewportRows() - 1,
					m_objCapWindowStruct.GetViewportColumns() - 1);
		}

		/// <summary>
		/// 指定された終点位置の計算を行い終点位置を返却します。<br>
		/// 一文字分のスペースを調整する
		/// </summary>
		/// <param name="iEndPosition">出力すべき終点位置。</param>
		/// <param name="iCharacterSize">出力すべき文字列サイズ。</param>
		/// <returns>出力すべき終点位置。</returns>
		/// <since>1.8</since>
		protected virtual int GetAjustEndPosition(int iEndPosition, int iCharacterSize)
		{
			int iAjustSize = 0;

			// Gives the last index of the size block that holds the position, minus one on exact
			// multiples: 6 and 2 give 5, 7 and 2 give 7.
			if (iEndPosition % iCharacterSize == 0)
			{
				//割り切れたら
				iAjustSize = iEndPosition / iCharacterSize * iCharacterSize - 1;

			}
			else
			{
				// 割り切れない場合
				iAjustSize = ((iEndPosition / iCharacterSize) + 1) * iCharacterSize - 1;
			}

			return iAjustSize;
		}

		/// <summary>
		/// Display用現行領域を示す座標を設定する。<br>
		/// </summary>
		protected virtual void SetDisplayCurrentField()
		{
			// The viewport rectangle in logical coordinates; e.g. view (1, 4) with a 2×20 viewport
			// gives rows 1–2 and columns 4–23.
			SetDisplayCurrentField(m_iViewRow, m_iViewColumn, m_iViewRow + (m_objCapWindowStruct.GetViewportRows() - 1), m_iViewColumn + (m_objCapWindowStruct.GetViewportColumns() - 1));
		}

		/// <summary>
		/// Display用現行領域を示す座標を設定する。<br>
		/// </summary>
		/// <param name="iStartRow"> 開始行。 </param>
		/// <param name="iStartColumn">開始列。</param>
		/// <param name="iEndRow">終了行。</param>
		/// <param name="iEndColumn">終了列。</param>
		/// <since>1.8</since>
		protected virtual void SetDisplayCurrentField(int iStartRow, int iStartColumn,
												int iEndRow, int iEndColumn)
		{
			// No validation; CreateCommand and the back-search helpers read these four values.
			m_iCurrentStartRow = iStartRow;
			m_iCurrentStartColumn = iStartColumn;
			m_iCurrentEndRow = iEndRow;
			m_iCurrentEndColumn = iEndColumn;
		}

		/// <summary>
		/// Display用前回領域を示す座標を設定する。<br>
		/// </summary>
		/// <param name="iStartRow">開始行。</param>
		/// <param name="iStartColumn">開始列。</param>
		/// <param name="iEndRow">終了行。</param>
		/// <param name="iEndColumn">終了列。</param>
		/// <since>1.8</since>
		protected virtual void SetDisplayOldField(int iStartRow, int iStartColumn,
												int iEndRow, int iEndColumn)
		{
			// Stored without validation.
			m_iOldStartRow = iStartRow;
			m_iOldStartColumn = iStartColumn;
			m_iOldEndRow = iEndRow;
			m_iOldEndColumn = iEndColumn;
		}

		/// <summary>
		/// 行のすべての列に対して左右のボーダーチェックを行う。<br>
		/// </summary>
		/// <param name="aobjCharacterData"> キャラクターデータ。 </param>
		/// <returns>キャラクターデータ。</returns>
		/// <since>1.8</since>
		public virtual CharacterDataStruct[] CheckHorizontalBorder(CharacterDataStruct[] aobjCharacterData)
		{
			// パラメータ確認
			if (aobjCharacterData == null)
			{
				// Null is rejected before the length is read.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
														"aobjCharacterData");
			}

			int iStartColumn = 0;
			int iEndColumn = aobjCharacterData.Length - 1;
			// Checks the whole row as one block.
			return CheckHorizontalBorder(iStartColumn, iEndColumn, aobjCharacterData);
		}

		/// <summary>
		/// 行の指定された列（始点列から終点列まで）に対して左右のボーダーチェックを行う。<br>
		/// </summary>
		/// <param name="iStartColumn">始点列。</param>
		/// <param name="iEndColumn">終点列。</param>
		/// <param name="aobjCharacterData">キャラクターデータ。</param>
		/// <returns>キャラクターデータ。</returns>
		/// <since>1.8</since>
		public virtual CharacterDataStruct[] CheckHorizontalBorder(int iStartColumn, int iEndColumn,
			CharacterDataStruct[] aobjCharacterData)
		{
			// パラメータ確認
			if (aobjCharacterData == null)
			{
				// Null is rejected before the length is read.
				throw new IllegalParameterException(ErrorCode.RESULT_CODE_ILLEGAL,
														"aobjCharacterData");
			}

			// ボーダーチェック
			int iDisplayColumn = aobjCharacterData.Length;
			// Width of the checked block; e.g. columns 3–6 gives 4.
			int iDisplayWidth = iEndColumn - iStartColumn + 1;

			// パラメータチェック
			CheckIllegalColumn(iStartColumn, iEndColumn, iDisplayColumn);

			// チェック位置
			int iLeftUpPosition = iStartColumn;      // 左-上
			// For each column the left counter is its 1-based place in the block and the right
			// counter the columns left including it; block 3–6 at column 5 gives 3 and 2.
			int iLeftUpCounter = 0;
			int iRightDownCounter = 0;
			bool bIsClear = false;
			CharacterDataStruct objTmpCharacter = null;
			for (iLeftUpPosition = iStartColumn; iLeftUpPosition <= iEndColumn; iLeftUpPosition++)
			{
				bIsClear = false;
				iLeftUpCounter++;
				iRightDownCounter = iDisplayWidth - iLeftUpCounter + 1;
				objTmpCharacter = aobjCharacterData[iLeftUpPosition];
				if (objTmpCharacter != null)
				{
					// 文字列のはみ出し対応
					bIsClear = CheckHorizontalChar(objTmpCharacter, iLeftUpCounter, iRightDownCounter);
					// Failing cells are replaced in the passed array itself, which is also
					// returned; null cells are left alone.
					if (bIsClear == false)
					{
						// 残像が残る不具合の対応
						// はみ出した文字は空文字に置き換える
						aobjCharacterData[iLeftUpPosition] = CloneCharacter(m_objNoChar);
					}
				}
			}

			// Same array the caller passed in.
			return aobjCharacterData;
		}

		/// <summary>
		/// 左右の垂直ボーダーチェックを行う。<br>
		/// </summary>
		/// <param name="objCharacterData"> キャラクターデータ。 </param>
		/// <param name="iCountFromLeftSide"> 左からのカウント数。 </param>
		/// <param name="iCountFromRightSide"> 右からのカウント数。 </param>
		/// <returns>表示が可能か?</returns>
		/// <since>1.8</since>
		protected virtual bool CheckHorizontalChar(CharacterDataStruct objCharacterData,
			int iCountFromLeftSide, int iCountFromRightSide)
		{
			// A character fits only if both its earlier and its later pieces stay inside the
			// block.
			bool bCheck = false;
			// 多バイトエリアが正しく後続文字の領域を含めて幅に収まるかどうか
			bCheck = CheckLeftBorder(objCharacterData, iCountFromLeftSide) &&
						CheckRightBorder(objCharacterData, iCountFromRightSide);

			return bCheck;
		}

		/// <summary>
		/// 左との垂直ボーダーチェックを行う。<br>
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <param name="iCountFromLeftSide">左からのカウント数。</param>
		/// <returns>表示が可能か?</returns>
		/// <since>1.8</since>
		protected virtual bool CheckLeftBorder(CharacterDataStruct objCharacterData, int iCountFromLeftSide)
		{
			bool bCheck = false;

			if (objCharacterData != null)
			{
				int iCharacterWidth = 0;
				// Pieces before this one times the width must be less than the left count; e.g. a
				// trailing piece (position 2) of width 1 needs a left count of at least 2, so it
				// fails in the block's first column.
				int iHeadCharPosWidth = objCharacterData.GetMultiBytePosition() - 1;
				iCharacterWidth = iHeadCharPosWidth * GetCharacterWidth(objCharacterData);

				// ボーダー内であれば
				if (iCharacterWidth < iCountFromLeftSide)
				{
					bCheck = true;
				}
			}

			return bCheck;
		}

		/// <summary>
		/// 右との垂直ボーダーチェックを行う。<br>
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <param name="iCountFromRightSide">右からのカウント数。</param>
		/// <returns>表示が可能か?</returns>
		/// <since>1.8</since>
		protected virtual bool CheckRightBorder(CharacterDataStruct objCharacterData, int iCountFromRightSide)
		{
			bool bCheck = false;

			if (objCharacterData != null)
			{
				int iCharacterWidth = 0;
				// Pieces from this one to the end inclusive, times the width, must not exceed the
				// right count; e.g. a head of length 2 and width 1 needs 2 columns.
				int iRemainingCharPosWidth = objCharacterData.GetCharLength() - objCharacterData.GetMultiBytePosition();

				iRemainingCharPosWidth++;
				iCharacterWidth = iRemainingCharPosWidth * GetCharacterWidth(objCharacterData);
				// 残りの文字幅が右からのカウント数以下であれば表示可能
				if (iCharacterWidth <= iCountFromRightSide)
				{
					bCheck = true;
				}
			}

			return bCheck;
		}

		/// <summary>
		/// 上下の垂直ボーダーチェックを行う。
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <param name="iCountFromTopSide">上からのカウント数。</param>
		/// <param name="iCountFromBottomSide">下からのカウント数。</param>
		/// <returns>表示が可能か?</returns>
		/// <since>1.8</since>
		protected virtual bool CheckVerticalChar(CharacterDataStruct objCharacterData,
			int iCountFromTopSide, int iCountFromBottomSide)
		{
			// Both checks must pass; a null character fails.
			bool bCheck = false;

			// 行位置に依存している（Displayの中と外）
			bCheck = CheckTopBorder(objCharacterData, iCountFromTopSide) &&
						   CheckBottomBorder(objCharacterData, iCountFromBottomSide);

			return bCheck;
		}

		/// <summary>
		/// 上の垂直ボーダーチェックを行う。<br>
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <param name="iCountFromTopSide">上からのチェック点。</param>
		/// <returns>表示が可能か?</returns>
		/// <since>1.8</since>
		protected virtual bool CheckTopBorder(CharacterDataStruct objCharacterData, int iCountFromTopSide)
		{
			bool bCheck = false;

			if (objCharacterData != null)
			{
				// Passes for any non-null character; the count argument is not consulted.
				bCheck = true;
			}

			return bCheck;
		}

		/// <summary>
		/// 下の垂直ボーダーチェックを行う。
		/// </summary>
		/// <param name="objCharacterData">キャラクターデータ。</param>
		/// <param name="iCountFromBottomSide">下からのチェック点。</param>
		/// <returns>表示が可能か?</returns>
		/// <since>1.8</since>
		protected virtual bool CheckBottomBorder(CharacterDataStruct objCharacterData,
			int iCountFromBottomSide)
		{
			bool bCheck = false;

			// Uses the character's line spacing rather than its height; e.g. spacing 2 needs at
			// least 2 rows to the field bottom, so on the field's last row CreateCommand draws a
			// no-character instead.
			if (objCharacterData != null)
			{
				// キャラクター文字の行間の取得
				int iCharacterHeight = GetCharacterLineSpace(objCharacterData);

				//キャラクター文字の高さで判定
				if (iCharacterHeight <= iCountFromBottomSide)
				{
					bCheck = true;
				}
			}

			return bCheck;
		}
		#endregion

		#region メソッド

		/// <summary>
		/// クローンを返します。
		/// </summary>
		/// <returns>このオブジェクトの複製。</returns>
		/// <since>1.8</since>
		public virtual object Clone()
		{
			// After construction the coordinates, flags, grid, capabilities, attributes,
			// no-character and blank line are copied, most as clones; one-character mode and the
			// blank-character field keep the new instance's values, and it keeps its own command
			// builder. A null grid or capability object throws NullReferenceException, which is
			// not caught.
			object cloneObject;
			ConstructorInfo consurtor;

			// The public parameterless constructor of the runtime type is used, so a subclass
			// clones as its own type.
			try
			{
				// このオブジェクトが属するクラスのTypeを返す。
				Type type = this.GetType();
				// 指定されたシグネチャに一致するパブリック コンストラクタを検索する。
				consurtor = type.GetConstructor(Type.EmptyTypes);
				// 指定された引数でこのコンストラクタによって表されたコンストラクタを呼び出す。
				cloneObject = consurtor.Invoke(null);
			}
			catch (Exception)
			{
				// Returns null when the type has no such constructor (GetConstructor returns null
				// and Invoke throws) or when the constructor itself throws.
				return null;
			}

			// クローンのメンバ変数に値をコピーしていく
			((TextDisplayData)cloneObject).m_iViewRow = m_iViewRow;
			((TextDisplayData)cloneObject).m_iViewColumn = m_iViewColumn;
			((TextDisplayData)cloneObject).m_iCursorRow = m_iCursorRow;
			((TextDisplayData)cloneObject).m_iCursorColumn = m_iCursorColumn;
			((TextDisplayData)cloneObject).m_iLineSpacing = m_iLineSpacing;
			((TextDisplayData)cloneObject).m_bSupportMultibyteCommand = m_bSupportMultibyteCommand;
			((TextDisplayData)cloneObject).m_aobjCharacterData = CloneCharacterField(this.m_aobjCharacterData);
			((TextDisplayData)cloneObject).m_objCapWindowStruct = (CapWindowStruct)this.m_objCapWindowStruct.Clone();
			((TextDisplayData)cloneObject).m_objCapEscapeSequenceStruct = (CapEscapeSequenceStruct)this.m_objCapEscapeSequenceStruct.Clone();
			((TextDisplayData)cloneObject).m_objCurrentAttribute = CloneCharacter(this.m_objCurrentAttribute);
			((TextDisplayData)cloneObject).m_objInitializeAttribute = CloneCharacter(this.m_objInitializeAttribute);
			((TextDisplayData)cloneObject).m_objInternalAttribute = CloneCharacter(this.m_objInternalAttribute);
			((TextDisplayData)cloneObject).m_objNoChar = CloneCharacter(this.m_objNoChar);
			((TextDisplayData)cloneObject).m_aobjSpaceLine = CloneCharacterArray(this.m_aobjSpaceLine);
			((TextDisplayData)cloneObject).m_iOldViewRow = m_iOldViewRow;
			((TextDisplayData)cloneObject).m_iOldViewColumn = m_iOldViewColumn;
			((TextDisplayData)cloneObject).m_iOldStartRow = this.m_iOldStartRow;
			((TextDisplayData)cloneObject).m_iOldEndRow = this.m_iOldEndRow;
			((TextDisplayData)cloneObject).m_iOldStartColumn = this.m_iOldStartColumn;
			((TextDisplayData)cloneObject).m_iOldEndColumn = this.m_iOldEndColumn;
			((TextDisplayData)cloneObject).m_iCurrentStartRow = this.m_iCurrentStartRow;
			((TextDisplayData)cloneObject).m_iCurrentEndRow = this.m_iCurrentEndRow;
			((TextDisplayData)cloneObject).m_iCurrentStartColumn = this.m_iCurrentStartColumn;
			((TextDisplayData)cloneObject).m_iCurrentEndColumn = this.m_iCurrentEndColumn;

			// クローンのメンバ変数に値をコピー後、返却
			return cloneObject;
		}
		#endregion
	}
}
