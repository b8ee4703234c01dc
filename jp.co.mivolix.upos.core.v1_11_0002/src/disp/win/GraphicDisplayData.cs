/*
 * Extends the base text buffer with a list of placed images, so output can mix characters (data
 * type 1) and images (data type 2). CreateCommandAndData first runs CheckLineSpacing.
 * InsertScrollUpPosition then places each image through SetImagePosition, and ConvertCharacterData
 * splits the stream into arrays. Each array goes through CreateAllCommand for bytes and
 * UpdateLogicalRowData for the buffer, and images land in m_vImageData via CreateMergeImageData.
 * Image lookups dereference m_objBaseDisplayImage (numbers 256 and up) or m_objBaseSetImage, and
 * the image list code needs InitImageList first. CreateOutputFieldCommand answers viewport moves
 * and resizes by shifting drawn content or by redrawing characters and then the overlapping
 * images.
 */
using System;
using System.Collections;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
	/// <summary>
	/// 表示データクラス
	/// </summary>
	public class GraphicDisplayData : TextDisplayData
	{
		/// <summary>
		/// SetImageオブジェクト
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_11_0002.disp.image.BaseSetImage m_objBaseSetImage;

		/// <summary>
		/// DisplayImageオブジェクト
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_11_0002.disp.image.BaseDisplayImage m_objBaseDisplayImage;

		/// <summary>
		/// イメージデータ格納領域
		/// </summary>
		protected ArrayList m_vImageData;

		/// <summary>
		/// 終了化処理を行います。<br/>
		/// </summary>
		public override void FinalizeTextDisplayData()
		{
			base.FinalizeTextDisplayData();
			m_objBaseDisplayImage = null;
			m_objBaseSetImage = null;
			if (m_vImageData != null)
			{
				// The list is emptied in place before the reference is dropped, so a caller still
				// holding the same list from GetImageDataStruct(false) or SetImageDataStruct(list,
				// false) sees it empty too.
				m_vImageData.RemoveRange(0, m_vImageData.Count);
			}
			m_vImageData = null;
		}
		/// <summary>
		/// イメージ登録オブジェクトを登録します。<br/>
		/// </summary>
		/// <param name="objBaseSetImage">イメージ登録オブジェクト</param>
		public virtual void SetSetImage(jp.co.mivolix.upos.core.v1_11_0002.disp.image.BaseSetImage objBaseSetImage)
		{
			if (objBaseSetImage == null)
			{
				// A null lookup object is refused with code 1004 and the parameter name. Otherwise
				// the reference is stored as given and replaces any earlier one; later lookups for
				// image numbers below 256 go to it.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBaseSetImage");
			}
			m_objBaseSetImage = objBaseSetImage;
		}
		/// <summary>
		/// ディスプレイ画像定義オブジェクトを登録します。<br/>
		/// </summary>
		/// <param name="objBaseDisplayImage">ディスプレイ画像定義オブジェクト</param>
		public virtual void SetDisplayImage(jp.co.mivolix.upos.core.v1_11_0002.disp.image.BaseDisplayImage objBaseDisplayImage)
		{
			if (objBaseDisplayImage == null)
			{
				// Same rule as SetSetImage: null is refused with code 1004, and the stored object
				// serves image numbers of 256 and above.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBaseDisplayImage");
			}
			m_objBaseDisplayImage = objBaseDisplayImage;
		}
		/// <summary>
		/// 現在のイメージ情報リストを取得します。<br/>
		/// </summary>
		/// <param name="bCreateClone">イメージ情報リストのクローンを判定するフラグ
		/// <list type="">
		/// <item>true = クローン</item>
		/// <item>false = 正規の値</item>
		/// </list>
		/// </param>
		/// <returns>
		/// イメージ情報リスト
		/// </returns>
		public virtual ArrayList GetImageDataStruct(bool bCreateClone)
		{
			// With the flag set, the caller gets a copy whose entries are each cloned, so edits do
			// not reach the buffer; CreateImageClone reads Count, so the list must already exist
			// (InitImageList). Without the flag, the live list is returned and any change to it
			// changes what is redrawn.
			if (bCreateClone)
			{
				return CreateImageClone(m_vImageData);
			}
			return m_vImageData;
		}
		/// <summary>
		/// イメージ情報リストを登録します。<br/>
		/// </summary>
		/// <param name="vImageDataStruct">登録したいイメージ情報リスト</param>
		/// <param name="bCreateClone">イメージ情報リストのクローンを判定するフラグ
		/// <list type="">
		/// <item>true = クローン</item>
		/// <item>false = 正規の値</item>
		/// </list>
		/// </param>
		public virtual void SetImageDataStruct(ArrayList vImageDataStruct, bool bCreateClone)
		{
			if (vImageDataStruct == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "vImageDataStruct");
			}
			// Cloning keeps later edits to the caller's list out of the buffer. Without it, buffer
			// and caller share one list, and FinalizeTextDisplayData and InitImageList then empty
			// the caller's list as well.
			if (bCreateClone)
			{
				m_vImageData = CreateImageClone(vImageDataStruct);
			}
			else
			{
				m_vImageData = vImageDataStruct;
			}
		}
		/// <summary>
		///  指定された行・桁数を大きさとして、文字データバッファを開放後、行・桁数に基づきバッファを
		/// 確保し、現在の流れの状態やカーソルの状態を初期化します。<br/>
		/// 指定する行数がLogicalRows未満の場合の、LogicalRows未満の行情報はSetDataInternalデータに依存しない。<br/>
		/// </summary>
		/// <param name="iLogicalRows">文字データバッファの行数</param>
		/// <param name="iLogicalColumns">文字データバッファの桁数</param>
		public override void CreateCharacterDataStruct(int iLogicalRows, int iLogicalColumns)
		{
			// Forwards to the three-argument overload with false as the last argument.
			CreateCharacterDataStruct(iLogicalRows, iLogicalColumns, false);
		}
		/// <summary>
		/// ESC設定以外の文字属性を設定ファイルから取得したものに戻したものを文字属性として返却します。
		/// </summary>
		/// <param name="objCurrentAttribute">更新する文字属性</param>
		/// <returns>CharacterDataStructオブジェクト</returns>
		protected virtual CharacterDataStruct GetDefaultAttribute(CharacterDataStruct objCurrentAttribute)
		{
			// Starts from a copy of the blank character and carries over only six size-related
			// values from the given attribute: font type, character height and width, line
			// spacing, and height and width rate. Every other attribute falls back to the blank
			// character's. The clear commands use this so a cleared cell keeps its metrics but
			// loses the rest.
			CharacterDataStruct objClone = CloneCharacter(m_objBlankCharacter);
			objClone.SetFontType(objCurrentAttribute.GetFontType());
			objClone.SetCharHeight(objCurrentAttribute.GetCharHeight());
			objClone.SetCharWidth(objCurrentAttribute.GetCharWidth());
			objClone.SetLineSpacing(objCurrentAttribute.GetLineSpacing());
			objClone.SetHeightRate(objCurrentAttribute.GetHeightRate());
			objClone.SetWidthRate(objCurrentAttribute.GetWidthRate());
			return objClone;
		}
		/// <summary>
		/// DisplayDataStruct配列をCharacterDataStruct配列に変換します。
		/// </summary>
		/// <param name="aobjDisplayData">CharacterDataStruct配列</param>
		/// <returns>CharacterDataStruct配列</returns>
		protected virtual CharacterDataStruct[] ConvertArrayDataToChar(DisplayDataStruct[] aobjDisplayData)
		{
			// Each element is cast, so an ImageDataStruct in the array would throw
			// InvalidCastException. Callers test only the first element's type, which holds
			// because ConvertDisplayData never puts characters and an image into one array. An
			// empty input gives an empty array.
			int iTempLength = aobjDisplayData.Length;
			CharacterDataStruct[] tempCharData = new CharacterDataStruct[iTempLength];
			for (int i = 0; i < iTempLength; i++)
			{
				tempCharData[i] = (CharacterDataStruct)aobjDisplayData[i];
			}
			return tempCharData;
		}
		/// <summary>
		/// 解析されたデータから行間を調べます。<br/>
		/// </summary>
		/// <param name="vAnalyzedData">解析されたデータ(ベースライン引戻し処理、ベースライン送り処理で用いる)</param>
		/// <returns>本処理にて算出された行間数</returns>
		protected override int CheckLineSpacing(ArrayList vAnalyzedData)
		{
			// The first character entry decides the spacing and the scan stops there; image
			// entries are skipped. Example: image, character with spacing 24, character with
			// spacing 32 gives 24. With no character entry, or an empty list, the current
			// m_iLineSpacing is kept.
			int iDataLen = vAnalyzedData.Count;
			int iCurrentLineSpacing = m_iLineSpacing;
			DisplayDataStruct objTemp = null;
			for (int i = 0; i < iDataLen; i++)
			{
				objTemp = (DisplayDataStruct)vAnalyzedData[i];
				if (objTemp.GetDataType() == 1)
				{
					iCurrentLineSpacing = ((CharacterDataStruct)objTemp).GetLineSpacing();
					break;
				}
			}
			return iCurrentLineSpacing;
		}
		/// <summary>
		/// 画面クリアを行うコマンドを生成します。<br/>
		/// 指定された開始行、開始桁の要素から、指定された終了行、終了桁の要素までを
		/// スペースで埋めるコマンドを生成し、表示領域の座標に変換して返却します。<br/>
		/// </summary>
		/// <param name="iStartRow">開始行(0〜25)</param>
		/// <param name="iStartColumn">開始桁(0〜39)</param>
		/// <param name="iEndRow">終了行(0〜25)</param>
		/// <param name="iEndColumn">終了桁(0〜39)</param>
		/// <returns>生成したコマンド</returns>
		protected virtual byte[] GetClearCommand(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			// For each non-null buffer cell in the inclusive rectangle, appends a position
			// command, the command for that cell's default attribute, and the byte 127. Rows past
			// the end of the buffer end the scan and columns past a row's length are skipped, so a
			// range larger than the buffer does not throw; null cells produce nothing.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			int i;
			int j;
			int iDispRow = 0;
			int iDispColumn = 0;
			CharacterDataStruct objCharacterData = null;
			for (i = iStartRow; i <= iEndRow; i++)
			{
				if (i >= m_aobjCharacterData.Length)
				{
					break;
				}
				for (j = iStartColumn; j <= iEndColumn; j++)
				{
					if (j < m_aobjCharacterData[i].Length)
					{
						objCharacterData = m_aobjCharacterData[i][j];
						if (objCharacterData != null)
						{
							iDispRow = GetDisplayRowPosition(i);
							iDispColumn = GetDisplayColumnPosition(j);
							objBuffer.Append(GetPositionCommand(iDispRow, iDispColumn));
							// Each cell's attribute goes through AttributeChangeCommand, which
							// emits only what differs from m_objCurrentAttribute, so a run of
							// cells with equal metrics adds attribute bytes only once.
							objBuffer.Append(AttributeChangeCommand(GetDefaultAttribute(objCharacterData)));
							objBuffer.Append((byte)127);
						}
					}
				}
			}
			return objBuffer.GetBytes();
		}
		/// <summary>
		/// 引数のイメージデータ構造体からイメージ番号を取得し、指定したイメージ番号がダウンロードイメージ・定義済みディスプレイ画像
		/// なら、画像登録ファイル構造体を返します。
		/// </summary>
		/// <param name="objImageData">イメージデータ構造体</param>
		/// <returns>画像登録ファイル構造体</returns>
		protected virtual jp.co.mivolix.upos.core.v1_11_0002.disp.image.RegistrationImageStruct GetRegistrationImage(ImageDataStruct objImageData)
		{
			// Only the image number is taken from the struct; its position is ignored here.
			int iImageNumber = objImageData.GetImageNumber();
			return GetRegistrationImage(iImageNumber);
		}

		/// <summary>
		/// 引数のイメージ番号がダウンロードイメージ・定義済みディスプレイ画像ならば、画像登録ファイル構造体を返します。<br/>
		/// </summary>
		/// <param name="iImageNumber">イメージ番号</param>
		/// <returns>画像登録ファイル構造体</returns>
		protected virtual jp.co.mivolix.upos.core.v1_11_0002.disp.image.RegistrationImageStruct GetRegistrationImage(int iImageNumber)
		{
			jp.co.mivolix.upos.core.v1_11_0002.disp.image.RegistrationImageStruct objRegistrationImageStruct = null;
			// Example: 300 is searched in m_objBaseDisplayImage and 5 in m_objBaseSetImage. A null
			// result means the number is not registered there; GetImageHeight and GetImageWidth
			// turn that into size 0, and SetImagePosition into a failure. The chosen object must
			// be set, since it is dereferenced.
			if (iImageNumber >= 256)
			{
				objRegistrationImageStruct = m_objBaseDisplayImage.SearchImage(iImageNumber);
			}
			else
			{
				objRegistrationImageStruct = m_objBaseSetImage.SearchImage(iImageNumber);
			}
			return objRegistrationImageStruct;
		}
		/// <summary>
		/// イメージの位置合わせを行い、位置合わせできたロジカルデータを返却します。
		/// </summary>
		/// <param name="iCursorRow">現在の行カーソルの行数</param>
		/// <param name="iCursorColumn">現在の列カーソルの列数</param>
		/// <param name="objImageData">イメージデータ構造体</param>
		/// <returns>
		/// イメージデータ構造体
		/// <list type="">
		/// <item>null = 失敗</item>
		/// <item>null以外 = 成功</item>
		/// </list>
		/// </returns>
		protected virtual ImageDataStruct SetImagePosition(int iCursorRow, int iCursorColumn, ImageDataStruct objImageData)
		{
			// Builds a new type 2 struct carrying the image number and the computed row and
			// column; the input struct is only read. Columns are fitted with AlignmentX, the
			// logical column count and the character width; rows with AlignmentY, the logical row
			// count and the line space. Both character sizes come from m_objInternalAttribute.
			ImageDataStruct objTempImageData = null;
			int iSetImageRow = -1;
			int iSetImageColumn = -1;
			int iImageNumber = objImageData.GetImageNumber();
			jp.co.mivolix.upos.core.v1_11_0002.disp.image.RegistrationImageStruct objRegistrationImageStruct = GetRegistrationImage(iImageNumber);
			if (objRegistrationImageStruct != null)
			{
				iSetImageColumn = CheckImageAlignment(
					objRegistrationImageStruct.GetAlignmentX(),
					iCursorColumn,
					m_objCapWindowStruct.GetLogicalColumns(),
					GetCharacterWidth(m_objInternalAttribute),
					objRegistrationImageStruct.GetImageWidth());
				iSetImageRow = CheckImageAlignment(
					objRegistrationImageStruct.GetAlignmentY(),
					iCursorRow,
					m_objCapWindowStruct.GetLogicalRows(),
					GetCharacterLineSpace(m_objInternalAttribute),
					objRegistrationImageStruct.GetImageHeight());
			}
			// The -1 start values survive when the number is not registered, so an unregistered
			// image fails here just like one that does not fit on either axis.
			if (iSetImageRow >= 0 && iSetImageColumn >= 0)
			{
				objTempImageData = new ImageDataStruct();
				objTempImageData.SetDataType(2);
				objTempImageData.SetImageNumber(iImageNumber);
				objTempImageData.SetColumnPosition(iSetImageColumn);
				objTempImageData.SetRowPosition(iSetImageRow);
			}
			return objTempImageData;
		}
		/// <summary>
		/// イメージの位置指定を計算します。
		/// </summary>
		/// <param name="iAlignment">指定した配置方法</param>
		/// <param name="iCursorPosition">方向(横/縦)の文字サイズ</param>
		/// <param name="iLogicalWindowSize">方向(横/縦)のロジカルウィンドウ</param>
		/// <param name="iCharacterSize">方向(横/縦)の文字サイズ</param>
		/// <param name="iImageSize">方向(横/縦)のイメージサイズ</param>
		/// <returns>
		/// イメージを表示する位置
		///  -1 = 失敗
		///  -1以外 = 成功
		/// </returns>
		protected virtual int CheckImageAlignment(int iAlignment, int iCursorPosition, int iLogicalWindowSize, int iCharacterSize, int iImageSize)
		{
			// Alignment -1 places the image at the cursor. -3 aligns its far edge to the character
			// cell: cursor 10, char 16, image 8 gives 10+16-8 = 18. -2 centres it: centre
			// 10+16/2 = 18, minus 8/2 gives 14. Any other value is taken as an absolute position.
			int iImagePosition = -1;
			switch (iAlignment)
			{
				case -1:
					iImagePosition = iCursorPosition;
					break;
				case -3:
					iImagePosition = iCursorPosition + iCharacterSize - iImageSize;
					break;
				case -2:
					// 中央揃えのとき、文字の中心を基準に、イメージの中心を合わせる
					int iCenterPosition = iCursorPosition + iCharacterSize / 2;
					// Integer division truncates both halves: cursor 10, character 15 and image 9
					// give centre 17 and position 13.
					iImagePosition = iCenterPosition - (iImageSize / 2);
					break;
				default:
					iImagePosition = iAlignment;
					break;
			}
			// Every case, absolute positions included, must fit inside the window. Example: window
			// 100, position 95, image 8 gives 103 > 100, so -1, while 95 with image 5 gives
			// exactly 100 and is kept. Centring image 40 at cursor 0 with character 16 gives 8 -
			// 20 = -12, also -1.
			if (iImagePosition + iImageSize > iLogicalWindowSize || iImagePosition < 0)
			{
				iImagePosition = -1;
			}
			return iImagePosition;
		}
		/// <summary>
		/// マージされたImageDataStructを作成します。
		/// </summary>
		/// <param name="objMergeImageData">イメージデータ構造体</param>
		protected virtual void CreateMergeImageData(ImageDataStruct objMergeImageData)
		{
			// Searches from the newest entry backwards and removes at most one entry whose origin
			// matches the new one exactly, then appends the new entry, so the latest image at an
			// origin wins. Images that only overlap from other origins stay, and list order is the
			// drawing order in GetImageRefreshCommand, so later entries are drawn on top.
			ImageDataStruct objImageData = null;
			int iMergeRow = objMergeImageData.GetRowPosition();
			int iMergeColumn = objMergeImageData.GetColumnPosition();
			int iMaxImageData = m_vImageData.Count;
			int iRow = 0;
			int iColumn = 0;
			for (int i = iMaxImageData - 1; i >= 0; i--)
			{
				objImageData = (ImageDataStruct)m_vImageData[i];
				iRow = objImageData.GetRowPosition();
				iColumn = objImageData.GetColumnPosition();
				if (iMergeRow == iRow && iMergeColumn == iColumn)
				{
					m_vImageData.RemoveAt(i);
					// TrimToSize only reduces capacity; the break limits the removal to one entry.
					m_vImageData.TrimToSize();
					break;
				}
			}
			m_vImageData.Add(objMergeImageData);
		}
		/// <summary>
		/// イメージ情報リストのクローンを作成します。
		/// </summary>
		/// <param name="vImageDataStruct">イメージ情報リスト</param>
		/// <returns>作成したイメージ情報リストのクローン</returns>
		protected virtual ArrayList CreateImageClone(ArrayList vImageDataStruct)
		{
			// Each entry is cloned, so the copy shares no ImageDataStruct with the source. A null
			// list throws on Count, and an entry that is not an ImageDataStruct throws
			// InvalidCastException.
			int iMaxImageData = vImageDataStruct.Count;
			ArrayList vTempImageData = new ArrayList(0);
			ImageDataStruct objTempImageData = null;
			for (int i = 0; i < iMaxImageData; i++)
			{
				objTempImageData = (ImageDataStruct)vImageDataStruct[i];
				vTempImageData.Add(objTempImageData.Clone());
			}
			return vTempImageData;
		}
		/// <summary>
		/// イメージリストを初期化します。
		/// </summary>
		public virtual void InitImageList()
		{
			// An existing list is emptied in place rather than replaced, so anyone sharing it sees
			// it empty; a new list is created only when none exists.
			if (m_vImageData == null)
			{
				m_vImageData = new ArrayList(0);
			}
			else
			{
				if (m_vImageData.Count != 0)
				{
					m_vImageData.RemoveRange(0, m_vImageData.Count);
					m_vImageData.TrimToSize();
				}
			}
		}
		/// <summary>
		/// スクロールアップによって、保持しているイメージデータを上へずらします。
		/// </summary>
		protected virtual void ScrollUpAllImageData()
		{
			// Scrolls by the line spacing set by the last CheckLineSpacing.
			ScrollUpAllImageData(m_iLineSpacing);
		}
		/// <summary>
		/// イメージデータをスクロールアップさせます。
		/// </summary>
		/// <param name="iScrollRows">スクロールアップさせる行数</param>
		protected virtual void ScrollUpAllImageData(int iScrollRows)
		{
			// Walks backwards so RemoveAt does not shift entries not yet visited. An image is
			// dropped once its bottom edge is at or above row 0. Example: row 10, height 16,
			// scroll 24 gives row -14 and edge 2, so it stays; scroll 30 gives edge -4 and it is
			// removed. Partly scrolled images keep a negative row, and unregistered images (height
			// 0) go as soon as their row reaches 0.
			int iImageDataCount = m_vImageData.Count;
			int iRowPosition = 0;
			ImageDataStruct objImageData = null;
			for (int i = iImageDataCount - 1; i >= 0; i--)
			{
				objImageData = (ImageDataStruct)m_vImageData[i];
				iRowPosition = objImageData.GetRowPosition();
				iRowPosition -= iScrollRows;
				if (iRowPosition + GetImageHeight(objImageData) <= 0)
				{
					m_vImageData.RemoveAt(i);
				}
				else
				{
					objImageData.SetRowPosition(iRowPosition);
				}
			}
			m_vImageData.TrimToSize();
		}
		/// <summary>
		/// イメージの表示後の行を求めます。
		/// </summary>
		/// <param name="objImage">イメージデータ構造体</param>
		/// <returns>表示後の行</returns>
		protected virtual int UpdateRowAfterImage(ImageDataStruct objImage)
		{
			// Row just below the image, for example row 40 with height 30 gives 70; an
			// unregistered image adds 0.
			return objImage.GetRowPosition() + GetImageHeight(objImage);
		}
		/// <summary>
		/// イメージの表示後の桁を求めます。
		/// </summary>
		/// <param name="objImage">イメージデータ構造体</param>
		/// <returns>表示後の桁</returns>
		protected virtual int UpdateColumnAfterImage(ImageDataStruct objImage)
		{
			// Column just past the right edge, for example column 20 with width 50 gives 70; an
			// unregistered image adds 0.
			return objImage.GetColumnPosition() + GetImageWidth(objImage);
		}
		/// <summary>
		/// 指定したデータ種別のDisplayDataStructが含まれるかチェックします。
		/// </summary>
		/// <param name="vAnalyzedData">解析されたデータ</param>
		/// <param name="iDataType">データ種別</param>
		/// <returns>
		/// 処理結果
		/// <list type="">
		/// <item>true = 指定したデータ種別のDisplayDataStructを含んでいる</item>
		/// <item>false = 含んでいない</item>
		/// </list>
		/// </returns>
		protected virtual bool CheckIncludeData(ArrayList vAnalyzedData, int iDataType)
		{
			// Linear scan that stops at the first match; an empty list gives false. Called with 2
			// to decide whether the image-aware paths are needed at all.
			int iDataLen = vAnalyzedData.Count;
			bool bCheck = false;
			DisplayDataStruct objCheckData = null;
			for (int i = 0; i < iDataLen; i++)
			{
				objCheckData = (DisplayDataStruct)vAnalyzedData[i];
				if (objCheckData.GetDataType() == iDataType)
				{
					bCheck = true;
					break;
				}
			}
			return bCheck;
		}
		/// <summary>
		/// 文字情報を上へスクロールさせます。<br/>
		/// </summary>
		/// <param name="iScrollRows">スクロールアップする行数</param>
		protected override void ScrollUpAllCharacterData(int iScrollRows)
		{
			// Characters and images move by the same amount, so images stay lined up with the text
			// around them.
			base.ScrollUpAllCharacterData(iScrollRows);
			ScrollUpAllImageData(iScrollRows);
		}
		/// <summary>
		/// 各要素の値を更新し、新しい値でバッファを更新します。<br/>
		/// なお、メソッド呼出し前にm_iCursorRow, m_iCursorColumnは<br/>
		/// 表示開始位置に初期化していること。<br/>
		/// </summary>
		/// <param name="iStartColumnPosition">比較を開始する桁の位置</param>
		/// <param name="aobjDisplayData">DisplayDataStruct配列(ベースライン引戻し処理、ベースライン送り処理で用いる)</param>
		/// <param name="bLastData">ベースライン引戻し処理、ベースライン送り処理で用いるデータの最終データであるかを示すフラグ
		/// <list type="">
		/// <item>true = 最後のデータ</item>
		/// <item>false = 最後のデータではない</item>
		/// </list>
		/// </param>
		protected virtual void UpdateLogicalRowData(int iStartColumnPosition, DisplayDataStruct[] aobjDisplayData, bool bLastData)
		{
			// An empty array or a character array is converted and handed to the base update. For
			// an image array the column argument is not used: the cursor moves to the image's
			// bottom-right corner and the image is merged into m_vImageData. Example: image at row
			// 40, column 20, height 30, width 50 with 64 logical rows gives cursor row 70 and
			// column 70; as last data, the row is pulled back to 63.
			bool bEmptyArray = false;
			if (aobjDisplayData.Length == 0)
			{
				bEmptyArray = true;
			}
			if (bEmptyArray == true || aobjDisplayData[0].GetDataType() == 1)
			{
				CharacterDataStruct[] tempCharData = ConvertArrayDataToChar(aobjDisplayData);
				base.UpdateLogicalRowData(iStartColumnPosition, tempCharData, bLastData);
			}
			else
			{
				ImageDataStruct objTempImageData = (ImageDataStruct)aobjDisplayData[0];
				m_iCursorColumn = UpdateColumnAfterImage(objTempImageData);
				m_iCursorRow = UpdateRowAfterImage(objTempImageData);
				// When more data follows, the row is left past the window, so CreateCommandAndData
				// can see it equal the logical row count and scroll.
				if (bLastData && m_iCursorRow >= m_objCapWindowStruct.GetLogicalRows())
				{
					m_iCursorRow = m_objCapWindowStruct.GetLogicalRows() - 1;
				}
				// マージしたImageDataStructを作成する
				CreateMergeImageData(objTempImageData);
			}
		}
		/// <summary>
		/// DisplayDataStructの横幅を返却します。
		/// </summary>
		/// <param name="objCurrentData">表示するデータ構造</param>
		/// <returns>横幅</returns>
		protected virtual int GetDisplayDataWidth(DisplayDataStruct objCurrentData)
		{
			// Characters use their width and images their registered width; null and any other
			// data type give 0.
			int iWidth = 0;
			int iDataType = 0;
			if (objCurrentData != null)
			{
				switch (iDataType = objCurrentData.GetDataType())
				{
					case 1 :
						iWidth = GetCharacterWidth((CharacterDataStruct)objCurrentData);
						break;
					case 2 :
						iWidth = GetImageWidth((ImageDataStruct)objCurrentData);
						break;
				}
			}
			return iWidth;
		}
		/// <summary>
		/// DisplayDataStructの高さを返却します。
		/// </summary>
		/// <param name="objCurrentData">表示するデータ構造</param>
		/// <returns>高さ</returns>
		protected virtual int GetDisplayDataHeight(DisplayDataStruct objCurrentData)
		{
			// Characters report their line space rather than the glyph height, so rows advance by
			// whole lines; null and other types give 0.
			int iHeight = 0;
			int iDataType = 0;
			if (objCurrentData != null)
			{
				switch (iDataType = objCurrentData.GetDataType())
				{
					case 1 :
						iHeight = GetCharacterLineSpace((CharacterDataStruct)objCurrentData);
						break;
					case 2 :
						iHeight = GetImageHeight((ImageDataStruct)objCurrentData);
						break;
				}
			}
			return iHeight;
		}
		/// <summary>
		/// DisplayDataStructの高さを返却します。
		/// </summary>
		/// <param name="objCurrentImageData">表示するDisplayDataStruct</param>
		/// <returns>
		/// 高さ
		/// <list type="">
		/// <item>0 = 存在しない</item>
		/// <item>0以上 = 高さ</item>
		/// </list>
		/// </returns>
		protected virtual int GetImageHeight(ImageDataStruct objCurrentImageData)
		{
			// The size comes from the registration record for the struct's image number; null
			// input or an unregistered number gives 0 rather than an error.
			int iHeight = 0;
			if (objCurrentImageData != null)
			{
				jp.co.mivolix.upos.core.v1_11_0002.disp.image.RegistrationImageStruct objTemp = GetRegistrationImage(objCurrentImageData);
				if (objTemp != null)
				{
					iHeight = objTemp.GetImageHeight();
				}
			}
			return iHeight;
		}
		/// <summary>
		/// DisplayDataStructの横幅を返却します。
		/// </summary>
		/// <param name="objCurrentImageData">表示するDisplayDataStruct</param>
		/// <returns>
		/// 横幅
		/// <list type="">
		/// <item>0 = 存在しない</item>
		/// <item>0以上 = 横幅</item>
		/// </list>
		/// </returns>
		protected virtual int GetImageWidth(ImageDataStruct objCurrentImageData)
		{
			// Same lookup as GetImageHeight, giving the registered width or 0.
			int iWidth = 0;
			if (objCurrentImageData != null)
			{
				jp.co.mivolix.upos.core.v1_11_0002.disp.image.RegistrationImageStruct objTemp = GetRegistrationImage(objCurrentImageData);
				if (objTemp != null)
				{
					iWidth = objTemp.GetImageWidth();
				}
			}
			return iWidth;
		}
		/// <summary>
		/// 指定した行・桁を起点としてコマンド生成、文字データバッファ更新を行います。<br/>
		/// CloneCharacterDataStructで流れデータのみCloneCharacterDataStructをset実行しています。<br/>
		/// 下請け処理は指定行、指定桁を起点として行う実装にすること。<br/>
		/// </summary>
		/// <param name="iStartRow">開始行</param>
		/// <param name="iStartColumn">開始桁</param>
		/// <param name="vAnalyzedCharacterData">アウトプットフィールドへの引数</param>
		/// <param name="bOneCharacter">データを1文字表示するかの指定
		/// <list type="">
		/// <item>true = 1文字表示</item>
		/// <item>false = 複数文字表示(正規の値)</item>
		/// </list>
		/// </param>
		/// <returns>アウトプットフィールドへ送信するコマンド</returns>
		public override byte[] CreateCommandAndData(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData, bool bOneCharacter)
		{
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			byte[] tempCommand = null;
			// m_objInitializeAttribute is reassigned through the helper from m_objCurrentAttribute
			// before any attribute command is built, because AttributeChangeCommand updates
			// m_objCurrentAttribute as it emits commands during this call.
			m_objInitializeAttribute = CharacterDataStructHelper.Clone(m_objInitializeAttribute, m_objCurrentAttribute);
			SetDisplayCurrentField();
			// GetCharacterRefreshCommand reads this flag while commands are built; it is cleared
			// again just before returning.
			m_bOneCharacter = bOneCharacter;
			// 行間の取得
			m_iLineSpacing = CheckLineSpacing(vAnalyzedCharacterData);
			ArrayList vNewAnalyzedData = null;
			// 縦方向に移動する場合
			vNewAnalyzedData = InsertScrollUpPosition(iStartRow, iStartColumn, vAnalyzedCharacterData);
			// CharactorDataStructの配列に変換する
			// 左右スペース検出(or分割)をしながら変換
			vNewAnalyzedData = ConvertCharacterData(vNewAnalyzedData);
			int i = 0;
			int iLoopLen = vNewAnalyzedData.Count;
			DisplayDataStruct[] aobjCurrentChar = null;
			bool bLast = false;
			int iDisplayRow = 0;
			int iDisplayColumn = 0;
			int iScrollLine = 0;
			// The cursor starts at the given position; UpdateLogicalRowData expects it there and
			// moves it as each array is written.
			m_iCursorRow = iStartRow;
			m_iCursorColumn = iStartColumn;
			for (i = 0; i < iLoopLen; i++)
			{
				// bLast marks the final array: UpdateLogicalRowData clamps the cursor row only for
				// it, and no line advance follows it.
				if (i >= iLoopLen - 1)
				{
					// 最後のデータ
					bLast = true;
				}
				// Entries from ConvertDisplayData are CharacterDataStruct[], ImageDataStruct[] or
				// DisplayDataStruct[] arrays; array covariance lets all of them be read as
				// DisplayDataStruct[].
				aobjCurrentChar = (DisplayDataStruct[])vNewAnalyzedData[i];
				// 文字か空行であるかどうか判定する
				if (aobjCurrentChar.Length == 0 || aobjCurrentChar[0].GetDataType() == 1)
				{
					/********** スペースデータ or 文字 ********/
					// displayRowへポジション値を取得
					iDisplayRow = GetDisplayRowPosition(m_iCursorRow);
					// displayColumnへポジション値を取得
					iDisplayColumn = GetDisplayColumnPosition(m_iCursorColumn);
					// Rows outside the viewport give int.MinValue and skip command building, but
					// the buffer is still updated below, so the text is there for later refresh
					// commands.
					if (iDisplayRow >= 0)
					{
						// 縦方向に移動する場合
						// データの書き込みが行末行を超えるときに実行する
						if (m_iCursorRow + m_iLineSpacing > m_objCapWindowStruct.GetLogicalRows())
						{
							// Example: 64 logical rows, spacing 24, cursor row 50. Since 50 + 24 >
							// 64, the scroll is 50 - 40 = 10 rows and the cursor moves to row 40,
							// leaving exactly one line at the bottom.
							iScrollLine = m_iCursorRow - (m_objCapWindowStruct.GetLogicalRows() - m_iLineSpacing);
							// 縦スクロールメソッドを呼ぶ必要がある場合（スクロールコマンドのみ）
							objCommandBuffer.Append(GetScrollUpCommand(false, false, false, iScrollLine));
							m_iCursorRow = m_objCapWindowStruct.GetLogicalRows() - m_iLineSpacing;
							// displayRowへポジション値を取得
							iDisplayRow = GetDisplayRowPosition(m_iCursorRow);
						}
						// observer送信用のコマンドの作成
						tempCommand = CreateAllCommand(m_iCursorColumn, aobjCurrentChar);
						// The position command is added only when there is something to draw, so
						// an empty line adds no bytes.
						if (tempCommand.Length != 0)
						{
							objCommandBuffer.Append(GetPositionCommand(iDisplayRow, iDisplayColumn));
							objCommandBuffer.Append(tempCommand);
						}
					}
					// バッファの更新
					UpdateLogicalRowData(m_iCursorColumn, aobjCurrentChar, bLast);
					// 最後のデータではない場合
					if (!bLast)
					{
						// After text, the row advances only when the next array is not an image;
						// image arrays already carry their rows from InsertScrollUpPosition, and
						// UpdateLogicalRowData sets the cursor from them. If one more line would
						// reach or pass the bottom, the screen scrolls by one line instead and the
						// row stays.
						DisplayDataStruct[] objDate = (DisplayDataStruct[])vNewAnalyzedData[i + 1];
						if (objDate.Length == 0
							|| (objDate.Length != 0 && objDate[0].GetDataType() != 2))
						{
							// 次のデータがイメージデータではないスペースデータ or 文字のとき
							if (m_iCursorRow + m_iLineSpacing < m_objCapWindowStruct.GetLogicalRows())
							{
								// 改行の必要あるとき
								m_iCursorRow += m_iLineSpacing;
							}
							else
							{
								// スクロールアップの必要があるとき
								objCommandBuffer.Append(GetScrollUpCommand(false, false, false, m_iLineSpacing));
							}
							// The column returns to 0 whether the row advanced or the screen
							// scrolled.
							m_iCursorColumn = 0;
						}
					}
				}
				else
				{
					/********** イメージデータ **********/
					// observer送信用のコマンドの作成
					tempCommand = CreateAllCommand(m_iCursorColumn, aobjCurrentChar);
					objCommandBuffer.Append(tempCommand);
					// バッファの更新
					UpdateLogicalRowData(m_iCursorColumn, aobjCurrentChar, bLast);
					// 最後のデータではない場合
					if (!bLast && m_iCursorRow == m_objCapWindowStruct.GetLogicalRows())
					{
						m_iCursorRow = m_objCapWindowStruct.GetLogicalRows() - m_iLineSpacing;
						// スクロールアップの必要があるとき
						objCommandBuffer.Append(GetScrollUpCommand(false, false, false, m_iLineSpacing));
					}
				}
			}
			// The initialize command is put in front only when something else was produced, so a
			// call with no output returns an empty array.
			if (objCommandBuffer.Length() != 0)
			{
				objCommandBuffer.Insert(0, GetInitializeCommand(false));
			}
			m_bOneCharacter = false;
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// 引数のアウトプットフィールドへの引数から文字かイメージかを判定し、文字のとき、指定した
		/// スタートカラムを含めた行のコマンド配列を作成して返却します。<br/>
		/// </summary>
		/// <param name="iStartColumn">表示を開始する桁(0〜39)</param>
		/// <param name="aobjDisplayData">アウトプットフィールドへの引数</param>
		/// <returns>作成された文字・イメージのコマンド</returns>
		protected virtual byte[] CreateAllCommand(int iStartColumn, DisplayDataStruct[] aobjDisplayData)
		{
			byte[] objCommand = new byte[0];
			// Empty and character arrays go to the base command builder; an image array uses only
			// its first element and ignores iStartColumn.
			if (aobjDisplayData.Length == 0 || aobjDisplayData[0].GetDataType() == 1)
			{
				CharacterDataStruct[] aobjCharacter = ConvertArrayDataToChar(aobjDisplayData);
				objCommand = base.CreateAllCommand(iStartColumn, aobjCharacter);
			}
			else
			{
				ImageDataStruct objImageData = (ImageDataStruct)aobjDisplayData[0];
				objCommand = CreateDisplayImageCommand(objImageData);
			}
			return objCommand;
		}
		/// <summary>
		/// 指定した行・桁を起点としてコマンド生成、文字データバッファ更新を行います。
		/// </summary>
		/// <param name="iStartRow">イメージ表示を開始する行(0〜100)</param>
		/// <param name="iStartColumn">イメージ表示を開始する桁(0〜100)</param>
		/// <param name="iImageNumber">イメージ番号</param>
		/// <param name="objCurrentAttribute">現在の論理属性</param>
		/// <returns>(イメージの表示コマンド)</returns>
		public virtual byte[] CreateImageCommandAndData(int iStartRow, int iStartColumn, int iImageNumber, CharacterDataStruct objCurrentAttribute)
		{
			byte[] objCommand = new byte[0];
			// The caller's attribute is copied into m_objInternalAttribute, whose character width
			// and line space size the alignment cells and the cleared areas below.
			m_objInternalAttribute = CloneCharacter(objCurrentAttribute);
			SetDisplayCurrentField();
			// 登録されているイメージ番号のチェックは、RequestDrawImageAtで行われている
			ImageDataStruct objImageDataStruct = new ImageDataStruct();
			objImageDataStruct.SetDataType(2);
			objImageDataStruct.SetImageNumber(iImageNumber);
			ImageDataStruct objSetImageDataStruct = SetImagePosition(iStartRow, iStartColumn, objImageDataStruct);
			if (objSetImageDataStruct == null)
			{
				// An unregistered number or an image that does not fit from the requested position
				// ends here with code 51, before anything is added to the image list.
				throw new DisplayWindowException(51,
					"The image is too big to indicate from the specified position.");
			}
			// The command is built before UpdateLogicalRowData because CreateDisplayImageCommand
			// clears the characters under the image from the buffer. UpdateLogicalRowData then
			// records the image and moves the cursor to its bottom-right corner, clamped as last
			// data.
			objCommand = CreateDisplayImageCommand(objSetImageDataStruct);
			DisplayDataStruct[] objTempDataStructArray = new DisplayDataStruct[1];
			objTempDataStructArray[0] = objSetImageDataStruct;
			UpdateLogicalRowData(m_iCursorColumn, objTempDataStructArray, true);
			return objCommand;
		}
		/// <summary>
		/// 文字や画像が表示されていない部分を規定色で表す画面クリアを行うコマンドを生成します。<br/>
		/// 指定された開始行、開始桁の要素から、指定された終了行、終了桁の要素までを
		/// コマンドを生成し、表示領域の座標に変換して返却します。<br/>
		/// </summary>
		/// <param name="iStartRow">開始行(0〜25)</param>
		/// <param name="iStartColumn">開始桁(0〜39)</param>
		/// <param name="iEndRow">終了行(0〜25)</param>
		/// <param name="iEndColumn">終了桁(0〜39)</param>
		/// <returns>生成したコマンド</returns>
		protected virtual byte[] GetClearSpectrumCommand(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			// Walks the rectangle in steps of one character line space down and one character
			// width across, both from m_objInternalAttribute. At each step that fits wholly within
			// end + 1, it writes the blank character's data with default attributes. Example: rows
			// 0 to 47 with line space 24 write at rows 0 and 24; at 48, 48 + 24 > 48, so nothing
			// is written. Both steps must be positive for the loops to advance.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			int i = iStartRow;
			int j = iStartColumn;
			int iCharacterLineSpace = GetCharacterLineSpace(m_objInternalAttribute);
			int iCharacterWidth = GetCharacterWidth(m_objInternalAttribute);
			int iDispRow = GetDisplayRowPosition(iStartRow);
			int iDispColumn = GetDisplayColumnPosition(iStartColumn);
			for (i = iStartRow; i <= iEndRow + 1; i += iCharacterLineSpace)
			{
				for (j = iStartColumn; j <= iEndColumn + 1; j += iCharacterWidth)
				{
					if (i + iCharacterLineSpace <= iEndRow + 1
						&& j + iCharacterWidth <= iEndColumn + 1)
					{
						iDispRow = GetDisplayRowPosition(i);
						iDispColumn = GetDisplayColumnPosition(j);
						// Steps whose position is outside the view (int.MinValue) add nothing.
						if (iDispRow >= 0 && iDispColumn >= 0)
						{
							objBuffer.Append(GetPositionCommand(iDispRow, iDispColumn));
							// 論理属性の間引き処理
							objBuffer.Append(AttributeChangeCommand(GetDefaultAttribute(m_objInternalAttribute)));
							objBuffer.Append(m_objBlankCharacter.GetCharData());
						}
					}
				}
			}
			return objBuffer.GetBytes();
		}
		/// <summary>
		/// 表示コマンドのみ生成したのち、バッファ更新を呼び出しを行う縦スクロール処理を実施します
		/// 試行結果に関しては戻り判定に関わらないため純粋メソッド出力です。<br/>
		/// </summary>
		/// <param name="bFirstScrollUp">初回のスクロールを行うかを示すフラグ
		/// <list type="">
		/// <item>true = 初回</item>
		/// <item>false = 初回ではない</item>
		/// </list>
		/// </param>
		/// <param name="bLastScrollUp">最後のスクロールを行うかを示すフラグ
		/// <list type="">
		/// <item>true = 最後</item>
		/// <item>false = 最後ではない</item>
		/// </list>
		/// </param>
		/// <param name="bOverColumnScrollUp">行頭へのスクロールアップかを示すフラグ
		/// <list type="">
		/// <item>true = 行頭へ</item>
		/// <item>false = 行頭ではない</item>
		/// </list>
		/// </param>
		/// <param name="iScrollRows">スクロールアップする行数</param>
		/// <returns>作成された縦スクロールのコマンド</returns>
		protected override byte[] GetScrollUpCommand(bool bFirstScrollUp, bool bLastScrollUp, bool bOverColumnScrollUp, int iScrollRows)
		{
			// The view row and the current start and end rows are shifted only while
			// CreateVerticalMoveCommand runs, so the display conversions it makes through
			// GetDisplayRowPosition see the scrolled view; they are restored right after.
			byte[] objCommand = new byte[0];
			// 表示範囲を変更する必要がある場合はプロパティも変更する
			// 表示領域情報のView行位置を変更する
			m_iViewRow += iScrollRows;
			m_iCurrentStartRow += iScrollRows;
			// Currentの終了行も変更する
			m_iCurrentEndRow += iScrollRows;
			// 縦方向の移動データを作成し、observer送信データに格納する
			objCommand = CreateVerticalMoveCommand(iScrollRows);
			// 変更した行位置を元に戻す
			// 流れデータ上の開始位置を変更しているため、元に戻す
			m_iCurrentStartRow -= iScrollRows;
			// 画面上の終了位置を変更しているため、元に戻す
			m_iCurrentEndRow -= iScrollRows;
			// 表示領域情報のView行位置を元に戻す
			m_iViewRow -= iScrollRows;
			// The buffer is shifted only after the command is built, so the command is made from
			// the contents and image rows as they were before the scroll. The override of
			// ScrollUpAllCharacterData moves the images too.
			ScrollUpAllCharacterData(iScrollRows);
			return objCommand;
		}
		/// <summary>
		/// カーソルを指定された行列へ移動させるコマンドを作成します。<br/>
		/// 作成したコマンドをobserverへ送信します。<br/>
		/// </summary>
		/// <param name="iRowPosition">移動先行位置(0〜)</param>
		/// <param name="iColumnPosition">移動先桁位置(0〜)</param>
		/// <returns>カーソルを指定された行列へ移動させるコマンド</returns>
		protected override byte[] GetPositionCommand(int iRowPosition, int iColumnPosition)
		{
			// Coordinates are display positions from GetDisplayRowPosition and
			// GetDisplayColumnPosition, not logical ones.
			return m_objDisplayWindowCommand.GetGraphicPositionCommand(iRowPosition, iColumnPosition);
		}
		/// <summary>
		/// 指定された行・桁数の範囲"を更新するコマンドを返します。<br/>
		/// 指定された範囲には表示領域外も含みます。<br/>
		/// </summary>
		/// <param name="iStartLogicalRow">開始行(バッファへの格納データ)(0〜)</param>
		/// <param name="iStartLogicalColumn">開始桁(バッファへの格納データ)(0〜)</param>
		/// <param name="iEndLogicalRow">終了行(バッファへの格納データ)(0〜)</param>
		/// <param name="iEndLogicalColumn">終了桁(バッファへの格納データ)(0〜)</param>
		/// <param name="bAllClearCommand">ALLClearServiceを呼ぶかどうか
		/// <list type="">
		/// <item>true = ALLClearServiceを呼ぶ</item>
		/// <item>false = ALLClearServiceを呼ばない</item>
		/// </list>
		/// </param>
		/// <param name="iBackSearch">作成するコマンドに最後尾検索を含ませる方向
		/// <list type="">
		///【0】最後尾検索を行わない（それ以外は行う）
		///【1】最後尾検索を上下方向に行う
		///【2】最後尾検索を左右方向に行う
		/// </list>
		/// </param>
		/// <returns>生成したColorコマンド</returns>
		protected virtual byte[] CreateRefreshCommand(int iStartLogicalRow, int iStartLogicalColumn, 
													int iEndLogicalRow, int iEndLogicalColumn, 
													bool bAllClearCommand, int iBackSearch)
		{
			// The all-clear command, when asked for, comes first. Characters are drawn before
			// images, so images overlapping the range end up over the text. iBackSearch affects
			// only the character part.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			// AllClearServiceを呼び出す必要がある場合
			if (bAllClearCommand)
			{
				objCommandBuffer.Append(m_objDisplayWindowCommand.GetAllClearCommand());
			}
			// 文字部分の再描画
			objCommandBuffer.Append(GetCharacterRefreshCommand(
													iStartLogicalRow,
													iStartLogicalColumn,
													iEndLogicalRow,
													iEndLogicalColumn,
													iBackSearch));
			// イメージ部分の再描画
			objCommandBuffer.Append(GetImageRefreshCommand(
													iStartLogicalRow,
													iStartLogicalColumn,
													iEndLogicalRow,
													iEndLogicalColumn));
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// 指定された行・桁数の範囲"を更新するイメージコマンドを返します。
		/// 指定された範囲には表示領域外も含みます。
		/// </summary>
		/// <param name="iStartLogicalRow">開始行(バッファへの格納データ)(0〜)</param>
		/// <param name="iStartLogicalColumn">開始桁(バッファへの格納データ)(0〜)</param>
		/// <param name="iEndLogicalRow">終了行(バッファへの格納データ)(0〜)</param>
		/// <param name="iEndLogicalColumn">終了桁(バッファへの格納データ)(0〜)</param>
		/// <returns>生成したColorコマンド</returns>
		protected virtual byte[] GetImageRefreshCommand(int iStartLogicalRow, int iStartLogicalColumn, 
													int iEndLogicalRow, int iEndLogicalColumn)
		{
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			ImageDataStruct objImageDataStruct = null;
			int iImageRow = 0;
			int iImageColumn = 0;
			int iImageHeight = 0;
			int iImageWidth = 0;
			
			// Entries are drawn in list order, so later entries land on top of earlier ones.
			int iLoopLen = m_vImageData.Count;
			
			for (int i = 0; i < iLoopLen; i++)
			{
				objImageDataStruct = (ImageDataStruct)m_vImageData[i];
				iImageRow = objImageDataStruct.GetRowPosition();
				iImageColumn = objImageDataStruct.GetColumnPosition();
				// Subtracting one gives the last covered row and column, making the overlap test
				// inclusive at both ends. Example: an image at row 30 with height 20 covers rows
				// 30 to 49; a range of rows 40 to 60 overlaps because 30 <= 60 and 49 >= 40.
				iImageHeight = GetImageHeight(objImageDataStruct) - 1;
				iImageWidth = GetImageWidth(objImageDataStruct) - 1;
				// イメージが表示範囲に重なっているなら表示する
				if (iImageRow <= iEndLogicalRow && iImageRow + iImageHeight >= iStartLogicalRow
					&& iImageColumn <= iEndLogicalColumn && iImageColumn + iImageWidth >= iStartLogicalColumn)
				{
					// Only the part inside the range is drawn, through the cropping overload.
					objCommandBuffer.Append(CreateDisplayImageCommand(objImageDataStruct, 
																	iStartLogicalRow, iStartLogicalColumn, iEndLogicalRow, iEndLogicalColumn));
				}	
			}
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// 指定された行・桁数の範囲を更新する文字コマンドを返します。<br/>
		/// 指定された範囲には表示領域外も含みます。<br/>
		/// </summary>
		/// <param name="iStartLogicalRow">開始行(バッファへの格納データ)(0〜)</param>
		/// <param name="iStartLogicalColumn">開始桁(バッファへの格納データ)(0〜)</param>
		/// <param name="iEndLogicalRow">終了行(バッファへの格納データ)(0〜)</param>
		/// <param name="iEndLogicalColumn">終了桁(バッファへの格納データ)(0〜)</param>
		/// <param name="iBackSearch">作成するコマンドに最後尾検索を含ませる方向
		/// 【0】最後尾検索を行わない(それ以外は行う)
		/// 【1】最後尾検索を上下方向に行う
		/// 【2】最後尾検索を左右方向に行う
		/// </param>
		/// <returns>生成したColorコマンド</returns>
		protected virtual byte[] GetCharacterRefreshCommand(int iStartLogicalRow, int iStartLogicalColumn, 
													int iEndLogicalRow, int iEndLogicalColumn, int iBackSearch)
		{
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			CharacterDataStruct[] aobjCharacterData = null;
			// Rows index m_aobjCharacterData directly, so the range must lie within the buffer. In
			// one-character mode the loop stops after the first row that adds any bytes.
			for (int i = iStartLogicalRow; i <= iEndLogicalRow; i++)
			{
				aobjCharacterData = m_aobjCharacterData[i];
				objCommandBuffer.Append(CreateCommand(iStartLogicalColumn, iEndLogicalColumn, i, iBackSearch, aobjCharacterData));
				if (objCommandBuffer.Length() != 0 && m_bOneCharacter)
				{
					break;
				}
			}
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// 指定された表示領域範囲で流れ情報から生成した表示コマンドを送信しバッファを更新します。<br/>
		/// この呼出し前に領域の形状からの判別を行うためメソッド名と中身が不一致
		/// 「フィールド開始行」「フィールド開始列」「フィールド終了行」「フィールド終了列」の値をそのまま使用すること。<br/>
		/// </summary>
		/// <param name="iNewStartRow">開始行(かならずフィールド開始行を指定すること)(0〜)</param>
		/// <param name="iNewStartColumn">開始桁(かならずフィールド開始列を指定すること)(0〜)</param>
		/// <param name="iNewEndRow">終了行(かならずフィールド終了行を指定すること)(0〜)</param>
		/// <param name="iNewEndColumn">終了桁(かならずフィールド終了列を指定すること)(0〜)</param>
		/// <param name="bRefresh">強制的に更新するかを示すフラグ
		/// <list type="">
		/// <item>true = 更新する</item>
		/// <item>false = 更新しない</item>
		/// </list>
		/// </param>
		/// <returns>作成したコマンド</returns>
		protected override byte[] CreateOutputFieldCommand(int iNewStartRow, int iNewStartColumn, int iNewEndRow, int iNewEndColumn, bool bRefresh)
		{
			byte[] objCommand = null;
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			// The refresh branch always returns with the initialize command, even when nothing
			// else is drawn; the other branches keep it only when they produce bytes.
			objCommandBuffer.Append(GetInitializeCommand(true));
			if (bRefresh)
			{
				// データをすべてRenewする
				objCommand = CreateRefreshCommand(
										iNewStartRow,
										iNewStartColumn,
										iNewEndRow,
										iNewEndColumn,
										true,
										0);
				// The forced refresh clears the screen and redraws the new field without a back
				// search.
				if (objCommand != null && objCommand.Length != 0)
				{
					objCommandBuffer.Append(objCommand);
				}
				return objCommandBuffer.GetBytes();
			}
			// Lengths are inclusive: rows 0 to 63 give 64.
			int iDisplayRowLen = iNewEndRow - iNewStartRow + 1;
			int iOldDisplayRowLen = m_iOldEndRow - m_iOldStartRow + 1;
			int iDisplayColumnLen = iNewEndColumn - iNewStartColumn + 1;
			int iOldDisplayColumnLen = m_iOldEndColumn - m_iOldStartColumn + 1;
			int iStartRow = iNewStartRow;
			int iEndRow = iNewEndRow;
			int iStartColumn = iNewStartColumn;
			int iEndColumn = iNewEndColumn;
			bool bClear = true;
			int iScrollUnits = 0;
			int iBackSearch = 0;	// 検索方向
			// Same size: a purely horizontal or purely vertical view move becomes a move command
			// for the view difference. A diagonal move falls through to the later cases.
			if (iDisplayRowLen == iOldDisplayRowLen && iDisplayColumnLen == iOldDisplayColumnLen)
			{
				// <場合１>サイズ変更がなく、移動。
				if (m_iViewColumn != m_iOldViewColumn && m_iViewRow == m_iOldViewRow)
				{
					// <場合１−１>横移動
					iScrollUnits = m_iViewColumn - m_iOldViewColumn;
					objCommand = CreateHorizontalMoveCommand(iScrollUnits);
				}
				else if (m_iViewRow != m_iOldViewRow && m_iViewColumn == m_iOldViewColumn)
				{
					// <場合１−２>縦移動
					iScrollUnits = m_iViewRow - m_iOldViewRow;
					objCommand = CreateVerticalMoveCommand(iScrollUnits);
				}
			}
			if (objCommand == null)
			{
				// 場合１に当てはまらなかった
				if (iDisplayColumnLen - iOldDisplayColumnLen == m_iViewColumn - m_iOldViewColumn
					|| iDisplayColumnLen - iOldDisplayColumnLen == (m_iViewColumn - m_iOldViewColumn) * -1)
				{
					// <場合２>横サイズの変更のみ（横スクロールも可）
					if (iDisplayColumnLen - iOldDisplayColumnLen != 0)
					{
						iScrollUnits = m_iViewColumn - m_iOldViewColumn;
						objCommand = CreateHorizontalMoveCommand(iScrollUnits);
					}
				}
				// Same test for rows, tried only when the column test produced nothing.
				if (objCommand == null
					&& (iDisplayRowLen - iOldDisplayRowLen == m_iViewRow - m_iOldViewRow
					|| iDisplayRowLen - iOldDisplayRowLen == (m_iViewRow - m_iOldViewRow) * -1))
				{
					// <場合３>縦サイズの変更のみ（縦スクロールも可）
					if (iDisplayRowLen - iOldDisplayRowLen != 0)
					{
						iScrollUnits = m_iViewRow - m_iOldViewRow;
						objCommand = CreateVerticalMoveCommand(iScrollUnits);
					}
				}
			}
			if (objCommand == null)
			{
				// 場合２、３に当てはまらなかった
				// 場合２', ３'の判定
				if (m_iViewRow == m_iOldViewRow && iDisplayRowLen > iOldDisplayRowLen)
				{
					// <場合２'>縦サイズ大で縦のスクロール位置が同じ
					if (m_iViewRow == 0)
					{
						// <<場合２'−１>>上端
						iStartRow = iNewEndRow - (iDisplayRowLen - iOldDisplayRowLen) + 1;
						bClear = false;
						iBackSearch = 2;
					}
					else
					{
						// <<場合２'−２>>下端
						iEndRow = iNewStartRow + (iDisplayRowLen - iOldDisplayRowLen) - 1;
						bClear = false;
					}
				}
				else if (m_iViewColumn == m_iOldViewColumn && iDisplayColumnLen > iOldDisplayColumnLen)
				{
					// <場合３'>横サイズ大で横のスクロール位置が同じ
					if (m_iViewColumn == 0)
					{
						// <<場合３'−１>>左端
						iStartColumn = iNewEndColumn - (iDisplayColumnLen - iOldDisplayColumnLen) + 1;
						bClear = false;
						iBackSearch = 1;
					}
					else
					{
						// <<場合３'−２>>右端
						iEndColumn = iNewStartColumn + (iDisplayColumnLen - iOldDisplayColumnLen) - 1;
						bClear = false;
					}
				}
			}
			if (objCommand == null)
			{
				// bClear stays true unless a strip case applied, so a change matching no case
				// clears the screen and redraws the whole field. With back search 2, one
				// CreateBackSearchUpCommand is added per column, from the start up to but not
				// including the end column, at the first refreshed row, before the redraw.
				jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objTempBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(0);
				if (iBackSearch == 2)
				{
					for (int i = iStartColumn; i < iEndColumn; i++)
					{
						objTempBuffer.Append(CreateBackSearchUpCommand(iStartRow, i));
					}
				}
				objTempBuffer.Append(CreateRefreshCommand(
											iStartRow,
											iStartColumn,
											iEndRow,
											iEndColumn,
											bClear,
											iBackSearch));
				objCommand = objTempBuffer.GetBytes();
			}
			if (objCommand == null)
			{
				objCommand = new byte[0];
			}
			// With no bytes produced, the result is empty and the initialize command is dropped.
			if (objCommand.Length != 0)
			{
				objCommandBuffer.Append(objCommand);
				objCommand = objCommandBuffer.GetBytes();
			}
			return objCommand;
		}

		/// <summary>
		/// 指定されたスクロールユニット数の横移動コマンドを作成します。
		/// </summary>
		/// <param name="iScrollUnits">移動行</param>
		/// <returns>作成された横スクロールのコマンド</returns>
		protected virtual byte[] CreateHorizontalMoveCommand(int iScrollUnits)
		{
			// The redrawn strip is computed from the old field bounds.
			int iRefStartColumn = m_iOldStartColumn;
			int iRefEndColumn = m_iOldEndColumn;
			int iBackSearch = 0;
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			if (iScrollUnits != 0)
			{
				// プロパティ用は値を変える前に取っておくこと
				if (iScrollUnits >= m_objCapWindowStruct.GetViewportColumns()
					|| iScrollUnits * -1 >= m_objCapWindowStruct.GetViewportColumns())
				{
					// スクロール量がビューポートを超えているため、すべて更新
					return CreateRefreshCommand(m_iOldStartRow, iRefStartColumn, m_iOldEndRow, iRefEndColumn, true, iBackSearch);
				}
				int iSourceColumn = 0;
				int iTargetColumn = 0;
				int iMoveColumn = 0;
				// Negative units copy content n columns to the right (source 0, target n) and
				// redraw the n columns before the old start. Positive units copy from column n to
				// 0 and redraw the n columns after the old end, with back search 1. Example:
				// viewport 40, old columns 10 to 49, units +5: 35 columns are copied and columns
				// 50 to 54 are redrawn.
				if (iScrollUnits < 0)
				{
					// 左スクロール
					iMoveColumn = iScrollUnits * -1;
					iTargetColumn = iMoveColumn;
					iRefStartColumn = m_iOldStartColumn - iMoveColumn;
					iRefEndColumn = m_iOldStartColumn - 1;
				}
				else if (iScrollUnits > 0)
				{
					// 右スクロール
					iMoveColumn = iScrollUnits;
					iSourceColumn = iMoveColumn;
					iRefStartColumn = m_iOldEndColumn + 1;
					iRefEndColumn = iRefStartColumn + iMoveColumn - 1;
					iBackSearch = 1;
				}
				int iMoveWidth = m_objCapWindowStruct.GetViewportColumns() - iMoveColumn;
				int iMoveHeight = m_objCapWindowStruct.GetViewportRows();
				objCommandBuffer.Append(m_objDisplayWindowCommand.GetMoveGraphicDataCommand(0, iSourceColumn,
												0, iTargetColumn,
												iMoveHeight, iMoveWidth));
				
				// The strip is clamped to the logical columns, so a move near either edge redraws
				// only columns that exist.
				if (iRefStartColumn < 0)
				{
					iRefStartColumn = 0;
				}
				if (iRefEndColumn >= m_objCapWindowStruct.GetLogicalColumns())
				{
					iRefEndColumn = m_objCapWindowStruct.GetLogicalColumns() - 1;
				}
				
				// 半分以上移動させる場合はスペクトラム消去する
				if (iMoveColumn >= m_objCapWindowStruct.GetViewportColumns() / 2)
				{
					objCommandBuffer.Append(GetClearSpectrumCommand(m_iOldStartRow, iRefStartColumn, 
																	m_iOldEndRow, iRefEndColumn));
				}
				// This redraw does not clear the screen, so the copied part stays in place.
				objCommandBuffer.Append(CreateRefreshCommand(
											m_iOldStartRow,
											iRefStartColumn,
											m_iOldEndRow,
											iRefEndColumn,
											false,
											iBackSearch));
			}
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// 指定されたスクロールユニット数の縦移動コマンドを作成します。
		/// </summary>
		/// <param name="iScrollUnits">移動行数</param>
		/// <returns>作成された縦スクロールのコマンド</returns>
		protected virtual byte[] CreateVerticalMoveCommand(int iScrollUnits)
		{
			int iRefStartRow = m_iOldStartRow;
			int iRefEndRow = m_iOldEndRow;
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			if (iScrollUnits != 0)
			{
				// プロパティ用は値を変える前に取っておくこと
				if (iScrollUnits >= m_objCapWindowStruct.GetViewportRows()
					|| iScrollUnits * -1 >= m_objCapWindowStruct.GetViewportRows())
				{
					// クロール量がすべてのビューポート行数を超えているため、すべて更新
					return CreateRefreshCommand(iRefStartRow, m_iOldStartColumn, iRefEndRow, m_iOldEndColumn, true, 0);
				}
				int iSourceRow = 0;
				int iTargetRow = 0;
				int iMoveRow = 0;
				int iBackSearch = 0;
				// Row counterpart of CreateHorizontalMoveCommand. Negative units copy content down
				// (source 0, target n) and redraw the n rows above the old start. Positive units
				// copy from row n to 0 and redraw the n rows below the old end, with back search
				// 2. Example: viewport 64 rows, old rows 0 to 63, units +10: 54 rows are copied
				// and rows 64 to 73 are redrawn, clamped to the logical rows.
				if (iScrollUnits < 0)
				{
					// 上スクロール
					iMoveRow = iScrollUnits * -1;
					iTargetRow = iMoveRow;
					iRefStartRow = m_iOldStartRow - iMoveRow;
					iRefEndRow = m_iOldStartRow - 1;
				}
				else if (iScrollUnits > 0)
				{
					// 下スクロール
					iMoveRow = iScrollUnits;
					iSourceRow = iMoveRow;
					iRefStartRow = m_iOldEndRow + 1;
					iRefEndRow = iRefStartRow + iMoveRow - 1;
					iBackSearch = 2;
				}
				int iMoveHeight = m_objCapWindowStruct.GetViewportRows() - iMoveRow;
				int iMoveWidth = m_objCapWindowStruct.GetViewportColumns();
				objCommandBuffer.Append(m_objDisplayWindowCommand.GetMoveGraphicDataCommand(iSourceRow, 0,
												iTargetRow, 0,
												iMoveHeight, iMoveWidth));
				
				if (iRefStartRow < 0)
				{
					iRefStartRow = 0;
				}
				if (iRefEndRow >= m_objCapWindowStruct.GetLogicalRows())
				{
					iRefEndRow = m_objCapWindowStruct.GetLogicalRows() - 1;
				}
				
				// 半分以上移動させる場合はスペクトラム消去する
				if (iMoveRow >= m_objCapWindowStruct.GetViewportRows() / 2)
				{
					objCommandBuffer.Append(GetClearSpectrumCommand(iRefStartRow, m_iOldStartColumn, 
																	iRefEndRow, m_iOldEndColumn));
				}
				// Back search commands go before the redraw, one per column from the old start
				// column up to but not including the old end column, at the first redrawn row.
				if (iBackSearch == 2)
				{
					for (int i = m_iOldStartColumn; i < m_iOldEndColumn; i++)
					{
						objCommandBuffer.Append(CreateBackSearchUpCommand(iRefStartRow, i));
					}
				}
				objCommandBuffer.Append(CreateRefreshCommand(
											iRefStartRow,
											m_iOldStartColumn,
											iRefEndRow,
											m_iOldEndColumn,
											false,
											iBackSearch));
			}
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// ImageDataStructの表示コマンドを返却します。
		/// </summary>
		/// <param name="objImageData">表示するイメージデータ</param>
		/// <returns>表示コマンド</returns>
		protected virtual byte[] CreateDisplayImageCommand(ImageDataStruct objImageData)
		{
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			// ロジカルデータ上の位置を表示位置に変換する
			int iDispRow = GetDisplayRowPosition(objImageData.GetRowPosition());
			int iDispColumn = GetDisplayColumnPosition(objImageData.GetColumnPosition());
			// Nothing is produced when the origin row or column converts to a negative display
			// position.
			if (iDispRow >= 0 && iDispColumn >= 0)
			{
				// iWidth receives the image height and iHeight the width. The method keeps that
				// pairing throughout, so iNextRow is row plus height, and GetImageCommand gets
				// width then height in its own parameter order.
				int iWidth = GetImageHeight(objImageData);
				int iHeight = GetImageWidth(objImageData);
				int iNextRow = objImageData.GetRowPosition() + iWidth;
				int iNextColumn = objImageData.GetColumnPosition() + iHeight;
				int iCharacterHeight = GetCharacterHeight(m_objInternalAttribute);
				int iCharacterWidth = GetCharacterWidth(m_objInternalAttribute);
				// The image's logical rectangle, converted with GetAjustStartPosition and
				// GetAjustEndPosition against the character height and width, is blanked on screen
				// by GetClearCommand and in the buffer by ClearCharacterData. As a result, no text
				// under the image is redrawn later.
				int iAjustStartRow = GetAjustStartPosition(objImageData.GetRowPosition(), iCharacterHeight);
				int iAjustEndRow = GetAjustEndPosition(iNextRow, iCharacterHeight);
				int iAjustStartColumn = GetAjustStartPosition(objImageData.GetColumnPosition(), iCharacterWidth);
				int iAjustEndColumn = GetAjustEndPosition(iNextColumn, iCharacterWidth);
				objCommandBuffer.Append(GetClearCommand(iAjustStartRow, iAjustStartColumn,
					                        			iAjustEndRow, iAjustEndColumn));
				ClearCharacterData(iAjustStartRow, iAjustStartColumn, iAjustEndRow, iAjustEndColumn);
				// イメージ表示コマンドをobserver送信用のコマンドに追加する
				objCommandBuffer.Append(GetPositionCommand(iDispRow, iDispColumn));
				
				// WindowInformationの終了行終了桁のClippingより、表示部分のたけなどを調整
				int iClippingColumn = m_iViewColumn + m_objCapWindowStruct.GetViewportColumns();
				int iClippingRow = m_iViewRow + m_objCapWindowStruct.GetViewportRows();
				if (iClippingColumn < iDispColumn + iHeight)
				{
					iHeight = iClippingColumn - (iDispColumn + 1);
				}
				if (iClippingRow < iDispRow + iWidth)
				{
					iWidth = iClippingRow - (iDispRow + 1);
				}
				// 座標補正
				objCommandBuffer.Append(GetImageCommand(objImageData.GetImageNumber(), 0, 0, iHeight, iWidth));
			}
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// ImageDataStructの表示コマンドを返却します。<br/>
		/// 引数で指定された範囲に収まるように調整します。
		/// </summary>
		/// <param name="objImageData">表示するイメージデータ</param>
		/// <param name="iStartLogicalRow">調整範囲の開始行</param>
		/// <param name="iStartLogicalColumn">調整範囲の開始桁</param>
		/// <param name="iEndLogicalRow">調整範囲の終了行</param>
		/// <param name="iEndLogicalColumn">調整範囲の終了桁</param>
		/// <returns>表示コマンド</returns>
		protected virtual byte[] CreateDisplayImageCommand(ImageDataStruct objImageData, 
															int iStartLogicalRow, int iStartLogicalColumn, 
															int iEndLogicalRow, int iEndLogicalColumn)
		{
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objCommandBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			int iRow = objImageData.GetRowPosition();
			int iColumn = objImageData.GetColumnPosition();
			int iTempOriginX = 0;
			int iTempOriginY = 0;
			int iWidth = GetImageWidth(objImageData);
			int iHeight = GetImageHeight(objImageData);
			int iTempRow = iRow;
			int iTempColumn = iColumn;
			// Crops the image to an inclusive range and passes the skipped amount as the source
			// origin, so only the inside part is drawn. Example: image at column 10 with width 50,
			// range columns 30 to 45: origin X is 20, width 30, start column 30; then 46 < 60, so
			// the width becomes 16. Rows are cropped the same way.
			if (iStartLogicalColumn > iColumn)
			{
				// 描画開始位置を補正 "start" to "start,origin,width"
				iTempOriginX = iStartLogicalColumn - iColumn;
				iWidth -= iTempOriginX;
				iTempColumn = iStartLogicalColumn;
			}
			if (iStartLogicalRow > iRow)
			{
				// 描画開始位置を補正
				iTempOriginY = iStartLogicalRow - iRow;
				iHeight -= iTempOriginY;
				iTempRow = iStartLogicalRow;
			}
			if (iEndLogicalColumn + 1 < iTempColumn + iWidth)
			{
				// 描画終了位置を補正
				iWidth = iEndLogicalColumn + 1 - iTempColumn;
			}
			if (iEndLogicalRow + 1 < iTempRow + iHeight)
			{
				// 描画終了位置を補正
				iHeight = iEndLogicalRow + 1 - iTempRow;
			}
			// 座標変換
			iTempColumn = GetDisplayColumnPosition(iTempColumn);
			iTempRow = GetDisplayRowPosition(iTempRow);
			objCommandBuffer.Append(GetPositionCommand(iTempRow, iTempColumn));
			objCommandBuffer.Append(GetImageCommand(objImageData.GetImageNumber(), 
														iTempOriginX, iTempOriginY, 
														iWidth, iHeight));
			return objCommandBuffer.GetBytes();
		}
		/// <summary>
		/// イメージ情報を取得し、イメージの表示コマンドを返却します。<br/>
		/// </summary>
		/// <param name="iImageNumber">イメージ番号</param>
		/// <param name="iX">イメージコマンドのX</param>
		/// <param name="iY">イメージコマンドのY</param>
		/// <param name="iWidth">イメージコマンドの横幅</param>
		/// <param name="iHeight">イメージコマンドの縦幅</param>
		/// <returns>イメージ表示コマンド</returns>
		protected virtual byte[] GetImageCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			// Numbers of 256 and above go to m_objBaseDisplayImage, smaller ones to
			// m_objBaseSetImage. An IllegalParameterException from either is caught and the result
			// stays an empty array, so a rejected number or size draws nothing instead of ending
			// the whole output.
			byte[] objCommand = new byte[0];
			try
			{
				if (iImageNumber >= 256)
				{
					objCommand = m_objBaseDisplayImage.GetDisplayCommand(iImageNumber, iX, iY, iWidth, iHeight);
				}
				else
				{
					objCommand = m_objBaseSetImage.GetDisplayCommand(iImageNumber, iX, iY, iWidth, iHeight);
				}
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
			return objCommand;
		}
		/// <summary>
		/// 前回文字出力終了後から今回の開始位置に移動する間に、
		/// 前回フィールド終了位置を超えて画面外に移動した場合又は超えない場合で処理を分けます。<br/>
		/// 前回フィールド終了位置を考慮してのバッファ上のデータ配置位置の修正を行います。<br/>
		/// 下請けの作成表示コマンド生成を呼び出してください<br/>
		/// </summary>
		/// <param name="objCurrentCharacterData">現在のキャラクタ情報</param>
		/// <returns>作成されたアトリビュート変更のコマンド</returns>
		public override byte[] GetAttributeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			// Unlike AttributeChangeCommand, this always appends font and line spacing commands
			// after the base bytes, plus a rate command when both escape rates are non-zero, and
			// it leaves m_objCurrentAttribute unchanged.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			objBuffer.Append(base.GetAttributeCommand(objCurrentCharacterData));
			// 画像重ね合わせ時の文字の大きさはESCと共通
			if (m_objCapEscapeSequenceStruct.GetESCHorizontalRate() != 0
				&& m_objCapEscapeSequenceStruct.GetESCVerticalRate() != 0)
			{
				objBuffer.Append(m_objDisplayWindowCommand.GetCharacterRateCommand(
														objCurrentCharacterData.GetWidthRate(),
														objCurrentCharacterData.GetHeightRate()));
			}
			objBuffer.Append(m_objDisplayWindowCommand.GetChangeFontCommand(objCurrentCharacterData.GetFontType()));
			objBuffer.Append(m_objDisplayWindowCommand.GetLineSpacingCommand(objCurrentCharacterData.GetLineSpacing()));
			return objBuffer.GetBytes();
		}
		/// <summary>
		/// 指定された情報へのコマンドを取得します。<br/>
		/// </summary>
		/// <param name="objCurrentCharacterData">文字属性の情報</param>
		/// <returns>指定された情報へのコマンド</returns>
		protected override byte[] AttributeChangeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			// Emits only what differs from m_objCurrentAttribute and writes each emitted value
			// back into it, so a second call with the same attributes adds nothing beyond the base
			// bytes. A rate difference is sent and recorded only when both escape rates are
			// non-zero; otherwise it stays different and is compared again on the next call.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
			objBuffer.Append(base.AttributeChangeCommand(objCurrentCharacterData));
			if (objCurrentCharacterData.GetHeightRate() != m_objCurrentAttribute.GetHeightRate()
				|| objCurrentCharacterData.GetWidthRate() != m_objCurrentAttribute.GetWidthRate())
			{
				if (m_objCapEscapeSequenceStruct.GetESCHorizontalRate() != 0
					&& m_objCapEscapeSequenceStruct.GetESCVerticalRate() != 0)
				{
					objBuffer.Append(m_objDisplayWindowCommand.GetCharacterRateCommand(
															objCurrentCharacterData.GetWidthRate(),
															objCurrentCharacterData.GetHeightRate()));
					m_objCurrentAttribute.SetHeightRate(objCurrentCharacterData.GetHeightRate());
					m_objCurrentAttribute.SetWidthRate(objCurrentCharacterData.GetWidthRate());
				}
			}
			if (objCurrentCharacterData.GetFontType() != m_objCurrentAttribute.GetFontType())
			{
				objBuffer.Append(m_objDisplayWindowCommand.GetChangeFontCommand(objCurrentCharacterData.GetFontType()));
				// A font change also copies the character height and width into the current
				// attribute, keeping them in step with the new font.
				m_objCurrentAttribute.SetFontType(objCurrentCharacterData.GetFontType());
				// WriteCharacter用
				m_objCurrentAttribute.SetCharHeight(objCurrentCharacterData.GetCharHeight());
				m_objCurrentAttribute.SetCharWidth(objCurrentCharacterData.GetCharWidth());
			}

			if (objCurrentCharacterData.GetLineSpacing() != m_objCurrentAttribute.GetLineSpacing())
			{
				objBuffer.Append(m_objDisplayWindowCommand.GetLineSpacingCommand(objCurrentCharacterData.GetLineSpacing()));
				m_objCurrentAttribute.SetLineSpacing(objCurrentCharacterData.GetLineSpacing());
			}
			return objBuffer.GetBytes();
		}
		/// <summary>
		/// 現在の行からスクロールを考慮して、
		/// 見えている部分・見えない部分で
		/// 分岐した、
		/// 表示位置での行位置を求めます。<br/>
		/// </summary>
		/// <param name="iCursorRow">カーソル位置の行(原点=0)</param>
		/// <param name="iViewRow">取得するビューポート位置の行(原点=0)</param>
		/// <returns>
		/// 現在の流れやビューポート状態から算出される表示位置に対応した行情報
		/// <list type="">
		/// <item>表示領域の原点0からの索引</item>
		/// <item>見えない場所を-1とした表示領域の原点0からの索引</item>
		/// </list>
		/// </returns>
		protected virtual int GetDisplayRowPosition(int iCursorRow, int iViewRow)
		{
			// Visible rows give their offset from the view row, and all others give int.MinValue,
			// which callers test with >= 0. Example: view row 20, viewport 64 rows: row 30 gives
			// 10, while rows 10 and 90 give int.MinValue.
			int iInvisibleDisplayPos = int.MinValue;
			if (iCursorRow >= iViewRow && iCursorRow < iViewRow + m_objCapWindowStruct.GetViewportRows())
			{
				// カーソルがビューポート範囲内にある
				iInvisibleDisplayPos = iCursorRow - iViewRow;
			}
			return iInvisibleDisplayPos;
		}
		/// <summary>
		/// 現在の桁から水平スクロールの位置を考慮して、
		/// 見えている部分・見えない部分で分岐した、
		/// 表示位置での桁位置を求めます。<br/>
		/// </summary>
		/// <param name="iCursorColumn">カーソル位置の桁(原点=0)</param>
		/// <param name="iViewColumn">取得するビューポート位置の桁(原点=0)</param>
		/// <returns>
		/// 現在の流れやビューポート状態から算出される表示位置に対応した桁情報
		/// <list type="">
		/// <item>表示領域の原点0からの索引</item>
		/// <item>見えない場所を-1とした表示領域の原点0からの索引</item>
		/// </list>
		/// </returns>
		protected virtual int GetDisplayColumnPosition(int iCursorColumn, int iViewColumn)
		{
			// A column inside the view gives its offset from the view column, and one at or past
			// the right edge gives int.MinValue. A column left of the view is returned unchanged,
			// which is non-negative. Example: view column 40, viewport 40: column 50 gives 10,
			// column 30 gives 30, and column 85 gives int.MinValue.
			int iInvisibleDisplayPos = int.MinValue;
			if (iCursorColumn < iViewColumn)
			{
				// 完全に表示領域左部
				iInvisibleDisplayPos = iCursorColumn;
			}
			else if (iCursorColumn < iViewColumn + m_objCapWindowStruct.GetViewportColumns())
			{
				// 通常フィールド内に存在
				iInvisibleDisplayPos = iCursorColumn - iViewColumn;
			}
			// else 表示領域右部にある場合はint.MinValueがそのまま返却される
			return iInvisibleDisplayPos;
		}
		/// <summary>
		/// GetDisplayRowPositionのオーバーロード実装、内部のプロパティを使用して
		/// 自動的に表示開始行に移しながら表示開始行位置を求めます。<br/>
		/// </summary>
		/// <param name="iCursorRow">カーソル位置の行(原点=0)</param>
		/// <returns>
		/// GetDisplayRowPositionオーバーロードにて生成したInt値を現在の表示開始行分、足し
		/// した値
		/// <list type="">
		/// <item>指定した行のカーソル位置が表示開始行より大きい場合は指定行からの差分+1</item>
		/// <item>指定した行のカーソル位置が表示開始行以前の場合は索引+1</item>
		/// <item>索引外の場合は表示不可行(int.MinValue = -2147483648)</item>
		/// </list>
		/// </returns>
		protected override int GetDisplayRowPosition(int iCursorRow)
		{
			// Calls the three-argument overload, not the two-argument one above, with the current
			// view row and 0.
			return GetDisplayRowPosition(iCursorRow, m_iViewRow, 0);
		}
		/// <summary>
		/// GetDisplayColumnPositionのオーバーロード実装、内部のプロパティを使用して
		/// 自動的に表示開始桁に移しながら表示開始桁位置を求めます。
		/// </summary>
		/// <param name="iCursorColumn">カーソル位置の桁(原点=0)</param>
		/// <returns>
		/// GetDisplayColumnPositionオーバーロードにて生成したInt値を現在の表示開始桁分、足し
		/// した値
		/// <list type="">
		/// <item>指定した桁のカーソル位置が表示開始桁より大きい場合は指定桁からの差分+1</item>
		/// <item>指定した桁のカーソル位置が表示開始桁以前の場合は索引+1</item>
		/// <item>索引外の場合は表示不可桁(int.MinValue = -2147483648)</item>
		/// </list>
		/// </returns>
		protected override int GetDisplayColumnPosition(int iCursorColumn)
		{
			// Calls the three-argument overload, not the two-argument one above, with the current
			// view column and 0.
			return GetDisplayColumnPosition(iCursorColumn, m_iViewColumn, 0);
		}
		/// <summary>
		/// 行が最下行にあるとき、スクロールアップを行います。<br/>
		/// 行間から検出しているため、
		/// ほかの流されたデータから検出する場合はずれるおそれがあるので注意してください。<br/>
		/// </summary>
		/// <param name="iStartRow">開始行</param>
		/// <param name="iStartColumn">開始桁</param>
		/// <param name="vAnalyzedCharacterData">アウトプットフィールドへの引数</param>
		/// <returns>行や桁を符号付きで変更された後のアウトプットフィールドへの引数</returns>
		protected override ArrayList InsertScrollUpPosition(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData)
		{
			// Without images, the base handles the stream. With images, the data is walked with a
			// simulated cursor: characters are copied through and each image is replaced by a
			// placed copy from SetImagePosition, so images have rows and columns before the stream
			// is split.
			if (CheckIncludeData(vAnalyzedCharacterData, 2) == false)
			{
				// 引数にイメージが含まれていない場合
				return base.InsertScrollUpPosition(iStartRow, iStartColumn, vAnalyzedCharacterData);
			}
			ArrayList vNewAnalyzedData = new ArrayList(0);
			int iLogicalColumns = m_objCapWindowStruct.GetLogicalColumns();
			int iLogicalRows = m_objCapWindowStruct.GetLogicalRows();
			int tempOldStartColumn = iStartColumn;   // 分類フィールド開始桁位置
			int tempOldStartRow = iStartRow;         // 分類フィールド開始行位置
			ImageDataStruct objImageData = null;
			CharacterDataStruct objCharacterData = null;
			DisplayDataStruct objCurrentData = null;
			// ImageDataStructの存在をチェックし、CharacterDataStructに変換する
			CharacterDataStruct objEnter = new CharacterDataStruct();
			objEnter.SetDataType(1);
			objEnter.SetCharData(Const.LF);
			// 改行判定用に右マージン未満の残りのスペースを計算しておく
			int iRemainRight = iLogicalColumns - tempOldStartColumn;
			for (int i = 0, len = vAnalyzedCharacterData.Count; i < len; i++)
			{
				objCurrentData = (DisplayDataStruct)vAnalyzedCharacterData[i];
				// 行が下端にある場合は改行させる
				if (tempOldStartRow + m_iLineSpacing >= iLogicalRows)
				{
					tempOldStartRow = iLogicalRows - m_iLineSpacing;
				}
				switch (objCurrentData.GetDataType())
				{
					case 1 :
						objCharacterData = (CharacterDataStruct)vAnalyzedCharacterData[i];
						// 文字が改行文字かどうかを判別する
						if (objCharacterData.GetCharData() == Const.LF || objCharacterData.GetCharData() == Const.CR)
						{
							// 改行の場合
							tempOldStartColumn = 0;
							if (objCharacterData.GetCharData() == Const.LF)
							{
								tempOldStartRow += m_iLineSpacing;
							}
						}
						else
						{
							// 文字の場合
							if (objCharacterData.GetMultiBytePosition() == 1)
							{
								// 2バイト文字判定
								if (CheckRightBorder(objCharacterData, iRemainRight) == false)
								{
									// 行末領域以下のとき
									tempOldStartColumn = 0;
									// 改行するための(LogicalRow+LineSpacing)を行う
									tempOldStartRow += m_iLineSpacing;
									// 改行文字を追加する
									vNewAnalyzedData.Add(objEnter);
								}
							}
							// 左マージンを含めた開始桁からの文字の横幅
							tempOldStartColumn += GetCharacterWidth(objCharacterData);
						}
						iRemainRight = iLogicalColumns - tempOldStartColumn;   // 右マージン未満の残りの更新
						vNewAnalyzedData.Add(objCharacterData);
						break;
					case 2 :
						objImageData = (ImageDataStruct)vAnalyzedCharacterData[i];
						// イメージをマージする
						objImageData = SetImagePosition(tempOldStartRow, tempOldStartColumn, objImageData);
						// An image that cannot be placed (unregistered or too big) is left out of
						// the result, so it is never drawn or stored.
						if (objImageData != null)
						{
							// イメージの縦幅が文字幅以下なら次のイメージは改行する。
							if (GetImageHeight(objImageData) < GetCharacterLineSpace(m_objCurrentAttribute))
							{
								tempOldStartRow = UpdateRowAfterImage(objImageData);
							}
							// マージしたイメージの横幅分のサイズを更新する。
							tempOldStartColumn = UpdateColumnAfterImage(objImageData);
							iRemainRight = iLogicalColumns - tempOldStartColumn;   // 右マージン未満の残りの更新
							vNewAnalyzedData.Add(objImageData);
						}
						break;
				}
			}
			return vNewAnalyzedData;
		}
		/// <summary>
		/// 空文字の補正を行います。<br/>
		/// </summary>
		/// <param name="vAnalyzedCharacterData">アウトプットフィールドへの引数</param>
		/// <returns>行や桁を符号付きで変更された後のアウトプットフィールドへの引数</returns>
		protected override ArrayList ConvertCharacterData(ArrayList vAnalyzedCharacterData)
		{
			// Without images, the base conversion runs; otherwise the stream is split by
			// ConvertDisplayData.
			if (CheckIncludeData(vAnalyzedCharacterData, 2) == false)
			{
				// 引数にイメージが含まれていない場合
				return base.ConvertCharacterData(vAnalyzedCharacterData);
			}
			return ConvertDisplayData(vAnalyzedCharacterData);
		}
		/// <summary>
		/// 解析されたデータの文字・改行をまとめ、CharacterDataStrutのArrayListへ変換し
		/// AnalyzeData配下の改行・スペース文字の存在する対応列・行のデータを穴あけ空白に補正します。
		/// </summary>
		/// <param name="vAnalyzedData">解析されたデータ(ベースライン引戻し処理、ベースライン送り処理で用いる)</param>
		/// <returns>
		/// 表示前処理が終了した文字データ
		/// サイズ&0の場合は空行（複数引数の無処理データ）
		/// X(List添字)　Y(DisplayDataStruct配列)　
		/// Y[Z]　GetCharacterLineSpace()だけ加算した（X、Z）要素が存在し、
		/// Zの索引値がGetCharacterWidth（分割前）未満
		/// X、ZがGetLogicalColumns(分割前)未満が存在する. 
		/// </returns>
		protected virtual ArrayList ConvertDisplayData(ArrayList vAnalyzedData)
		{
			// Splits the stream at every LF and every image. Characters since the previous split
			// form one array, the LF itself is dropped, and each image becomes a one-element array
			// holding a clone. Example: A, B, LF, image, C gives [A, B], [], [image], [C]; the
			// empty array appears because nothing came between the LF and the image.
			ArrayList vConvertData = new ArrayList(0);
			int iDataLen = vAnalyzedData.Count;
			int iStart = 0;   // 分類開始位置
			int iCount = -1;  // 分類数
			CharacterDataStruct objCurrent = null;
			DisplayDataStruct objData = null;
			DisplayDataStruct objCheckData = null;
			CharacterDataStruct[] aobjConvertCharData = null;
			ImageDataStruct[] aobjConvertImageData = null;
			for (int i = 0; i < iDataLen; i++)
			{
				objData = (DisplayDataStruct)vAnalyzedData[i];
				// 改行コードまたはイメージデータかどうかチェックをする
				if (objData.GetDataType() == 1)
				{
					objCurrent = (CharacterDataStruct)objData;
				}
				// objCurrent keeps the last character seen and is not cleared by an image, so
				// while an image is handled the LF test may still see an earlier character; the
				// type 2 test makes every image split either way.
				if ((objCurrent != null && objCurrent.GetCharData() == Const.LF)
					|| objData.GetDataType() == 2)
				{
					// 文字が改行文字またはイメージデータ
					iCount = i - iStart;
					if (iCount != 0)
					{
						aobjConvertCharData = new CharacterDataStruct[iCount];
						for (int j = 0; j < iCount; j++)
						{
							objCheckData = (DisplayDataStruct)vAnalyzedData[iStart + j];
							aobjConvertCharData[j] = (CharacterDataStruct)objCheckData;
						}
						vConvertData.Add(aobjConvertCharData);
					}
					else
					{
						aobjConvertCharData = new CharacterDataStruct[iCount];
						vConvertData.Add(aobjConvertCharData);
					}
					if (objData.GetDataType() == 2)
					{
						// イメージのとき
						aobjConvertImageData = new ImageDataStruct[1];
						aobjConvertImageData[0] = (ImageDataStruct)objData.Clone();
						vConvertData.Add(aobjConvertImageData);
					}
					// 次の分類開始位置を取得する
					iStart = i + 1;
					iCount = -1;
				}
			}
			// Characters after the last split form a final array. The LF test also adds an empty
			// final array when the last character seen was an LF, so A, LF gives [A] and [], and
			// the closing line break gets its own empty line.
			if (iStart != iDataLen || (objCurrent != null && objCurrent.GetCharData() == Const.LF))
			{
				// 改行で終わるデータではない場合
				iCount = iDataLen - iStart;
				DisplayDataStruct[] aobjConvertData = new DisplayDataStruct[iCount];
				for (int i = 0; i < iCount; i++)
				{
					objCheckData = (DisplayDataStruct)vAnalyzedData[iStart + i];
					aobjConvertData[i] = objCheckData;
				}
				vConvertData.Add(aobjConvertData);
			}
			return vConvertData;
		}
		/// <summary>
		/// 本メソッドの特性に基づいて自身が保持する全てのフィールドの複製を行います。<br/>
		/// </summary>
		/// <returns>本メソッドの仕様に従い複製を行ったインスタンス</returns>
		public override object Clone()
		{
			// Any exception from the base clone is swallowed and reported as a null result. The
			// image list is deep-copied so the two instances can diverge, while both lookup
			// objects are shared by reference. The image list must exist, since CreateImageClone
			// reads its Count.
			object objClone = null;
			try
			{
				objClone = base.Clone();
			}
			catch (Exception)
			{
			}
			if (objClone == null)
			{
				return null;
			}
			// 複製を行うフィールドの初期化方法を指定してください
			((GraphicDisplayData)objClone).m_vImageData = CreateImageClone(this.m_vImageData);
			((GraphicDisplayData)objClone).m_objBaseSetImage = this.m_objBaseSetImage;
			((GraphicDisplayData)objClone).m_objBaseDisplayImage = this.m_objBaseDisplayImage;
			return objClone;
		}
	}
}
