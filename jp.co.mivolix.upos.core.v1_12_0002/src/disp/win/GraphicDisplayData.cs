// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/GraphicDisplayData.cs): DMD500Service's device XML names the display's window classes.
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
	using System;
	using System.Collections;

	using jp.co.mivolix.upos;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.upos.core.v1_12_0002;
	using jp.co.mivolix.upos.core.v1_12_0002.disp;
	using jp.co.mivolix.upos.core.v1_12_0002.disp.image;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

	/// <summary>
	/// このクラスは文字表示関連のデータ（表示可能な文字列、水平方向最大文字数、
	/// 垂直方向最大文字数、現在表示している水平方向位置、現在表示している垂直
	/// 方向位置、表示可能行数、現在表示している行数、スクロールのレスポンス、
	/// スクロールのレスポンスの許容、反転、点滅、倍角、イタリック、3*9フォント使用
	/// 禁止属性）を管理するさらに、グラフィック表示デバイスに表示する文字列を解析し、
	/// 表示デバイスに合った文字列、画像番号に変換するための関数を提供します。
	/// </summary>
	/// <version> 1.0.0 </version>
	public class GraphicDisplayData : TextDisplayData
	{
		protected BaseSetImage m_objBaseSetImage;
		protected BaseDisplayImage m_objBaseDisplayImage;
		protected ArrayList m_vImageData;

		/// <summary>
		/// このメソッドはデータ削除時に呼ばれるデストラクタです。各データを nullする。
		/// </summary>
		/// <since> 1.0.0 </since>
		public override void FinalizeTextDisplayData()
		{
			base.FinalizeTextDisplayData();
			m_objBaseDisplayImage = null;
			m_objBaseSetImage     = null;
		
			if (m_vImageData != null)
			{
				// Emptying the list affects any caller that still holds it from GetImageDataStruct
				// without a clone.
				m_vImageData.RemoveRange(0, m_vImageData.Count);;
			}
			
			m_vImageData = null;
		}

		/// <summary>
		/// このメソッドは BaseSetImageブロックの参照を保持します。
		/// </summary>
		/// <param name="objBaseSetImage">BaseSetImageのオブジェクト</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		/// objBaseSetImageが不正な場合。
		/// </exception>
		/// <since>1.0.0</since>
		public virtual void SetSetImage(BaseSetImage objBaseSetImage)
		{
			if (objBaseSetImage == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBaseSetImage");
			}
			
			m_objBaseSetImage = objBaseSetImage;
		}

		/// <summary>
		/// このメソッドは BaseDisplayImageブロックの参照を保持します。
		/// </summary>
		/// <param name="objBaseDisplayImage">BaseDisplayImageのオブジェクト</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		/// objBaseDisplayImageが不正な場合。
		/// </exception>
		/// <since>1.0.0</since>
		public virtual void SetDisplayImage(BaseDisplayImage objBaseDisplayImage)
		{
			if (objBaseDisplayImage == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBaseDisplayImage");
			}
			
			m_objBaseDisplayImage = objBaseDisplayImage;
		}

		/// <summary>
		/// このメソッドは画像データを返します。
		/// </summary>
		/// <param name="bCreateClone">データをクローンして返すかどうか true：クローンして返す false：クローンせずに返す</param>
		/// <returns>画像データ
		/// </returns>
		/// <since>1.0.0</since>
		public virtual ArrayList GetImageDataStruct(bool bCreateClone)
		{
			if (bCreateClone == true)
			{
				return CreateImageClone(m_vImageData);
			}
		
			return m_vImageData;
		}

		/// <summary>
		/// このメソッドは画像データを設定します。
		/// </summary>
		/// <param name="vImageDataStruct">画像データ</param>
		/// <param name="bCreateClone">データをクローンしてから保持するかどうか true：クローンして保持する false：クローンせずに保持する</param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		/// vImageDataStructが不正な場合。
		/// </exception>
		/// <since>1.0.0</since>
		public virtual void SetImageDataStruct(ArrayList vImageDataStruct, bool bCreateClone)
		{
			if (vImageDataStruct == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "vImageDataStruct");
			}
		
			if (bCreateClone == true)
			{
				m_vImageData = CreateImageClone(vImageDataStruct);
			}
			else
			{
				// Without a clone the list is shared with the caller, and later scrolls and merges
				// change it in place.
				m_vImageData = vImageDataStruct;
			}
		}

		/// <summary>
		/// このメソッドは文字データを格納する配列を生成します。
		/// </summary>
		/// <param name="iLogicalRows">表示装置の水平方向の最大行数
		/// 
		/// </param>
		/// <param name="iLogicalColumns">表示装置の１行の最大文字数
		/// 
		/// </param>
		/// <since>1.0.0</since>
		public override void CreateCharacterDataStruct(int iLogicalRows, int iLogicalColumns)
		{
			CreateCharacterDataStruct(iLogicalRows, iLogicalColumns, false);
		}

		/// <summary>
		/// このメソッドは引数で指定した属性からスクロールコマンド時における属性を生成して返します。
		/// </summary>
		/// <param name="objCurrentAttribute">現在の属性
		/// 
		/// </param>
		/// <returns> objCurrentAttributeを基にして生成されたスクロールコマンド時の属性 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual CharacterDataStruct GetDefaultAttribute(CharacterDataStruct objCurrentAttribute)
		{
			CharacterDataStruct objAttribute = CloneCharacter(m_objBlankCharacter);

			objAttribute.SetFontType(objCurrentAttribute.GetFontType());

			objAttribute.SetCharHeight(objCurrentAttribute.GetCharHeight());
			objAttribute.SetCharWidth(objCurrentAttribute.GetCharWidth());
			objAttribute.SetLineSpacing(objCurrentAttribute.GetLineSpacing());

			objAttribute.SetHeightRate(objCurrentAttribute.GetHeightRate());
			objAttribute.SetWidthRate(objCurrentAttribute.GetWidthRate());

			return objAttribute;
		}

		/// <summary>
		/// このメソッドは、渡されたDisplayDataStructクラスのオブジェクトを配列にして
		/// CharacterDataStructに変換して返します。
		/// </summary>
		/// <param name="aobjDisplayData">DisplayDataStructクラスのオブジェクト
		/// 
		/// </param>
		/// <returns> aobjCharacterDataStructを変換したオブジェクトの配列 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual CharacterDataStruct[] ConvertArrayDataToChar(DisplayDataStruct[] aobjDisplayData)
		{
			int iLength = aobjDisplayData.Length;
			CharacterDataStruct[] aobjCharacterDataStruct = new CharacterDataStruct[iLength];
		
			for (int i = 0; i < iLength; i++)
			{
				aobjCharacterDataStruct[i] = (CharacterDataStruct) aobjDisplayData[i];
			}
		
			return aobjCharacterDataStruct;
		}

		/// <summary>
		/// このメソッドは、ＬＦを含む場合の行間を取得します。
		/// </summary>
		/// <param name="vAnalyzedData">表示デバイスに合った文字列、画像番号に変換したデータ
		/// 
		/// </param>
		/// <returns> 行間 
		/// </returns>
		/// <since>1.0.0</since>
		protected override int CheckLineSpacing(ArrayList vAnalyzedData)
		{
			int iArraySize = vAnalyzedData.Count;
			int iLineSpacing = m_iLineSpacing;
		
			DisplayDataStruct objAttribute = null;
			for (int i = 0; i < iArraySize; i++)
			{
				objAttribute = (DisplayDataStruct) vAnalyzedData[i];
				if (objAttribute.GetDataType() == 1)
				{
					iLineSpacing = ((CharacterDataStruct) objAttribute).GetLineSpacing();
					break;
				}
			}
		
			return iLineSpacing;
		}

		/// <summary>
		/// このメソッドはクリア用のコマンドを生成して返します。
		/// </summary>
		/// <param name="iStartRow">スタートとする行
		/// 
		/// </param>
		/// <param name="iStartColumn">スタートとする列
		/// 
		/// </param>
		/// <param name="iEndRow">最後の行
		/// 
		/// </param>
		/// <param name="iEndColumn">最後の列
		/// 
		/// </param>
		/// <returns> クリア用のコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] GetClearCommand(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			ByteArray objArray = new ByteArray(new byte[] {} );
		
			int iLoopR = 0;
			int iLoopC = 0;
			
			int iViewR = 0;
			int iViewC = 0;
			
			CharacterDataStruct objCharacter = null;

			for (iLoopR = iStartRow; iLoopR <= iEndRow; iLoopR++)
			{
				if (iLoopR >= m_aobjCharacterData.Length)
				{
					break;
				}
				
				for (iLoopC = iStartColumn; iLoopC <= iEndColumn; iLoopC++)
				{
					if (iLoopC >= m_aobjCharacterData[iLoopR].Length)
					{
						// Rows can be shorter than the requested range, so each row's own length
						// bounds the columns.
						break;
					}
					objCharacter = m_aobjCharacterData[iLoopR][iLoopC];
					if (objCharacter != null)
					{
						iViewR = GetDisplayRowPosition(iLoopR);
						iViewC = GetDisplayColumnPosition(iLoopC);

						objArray.Append(GetPositionCommand(iViewR, iViewC));
						objArray.Append(AttributeChangeCommand(GetDefaultAttribute(objCharacter)));
						// One byte value per stored character is written with the default
						// attribute to blank that cell.
						objArray.Append((byte)127);
					}
				}
			}
			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは渡された画像データから登録画像を取得して返します。
		/// </summary>
		/// <param name="objImageData">画像データ
		/// 
		/// </param>
		/// <returns> 登録画像 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual RegistrationImageStruct GetRegistrationImage(ImageDataStruct objImageData)
		{
			int iImageNumber = objImageData.GetImageNumber();
			return GetRegistrationImage(iImageNumber);
		}

		/// <summary>
		/// このメソッドはイメージの登録番号から登録画像を取得して返します。
		/// </summary>
		/// <param name="iImageNumber">イメージの登録番号
		/// 
		/// </param>
		/// <returns> 登録画像
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual RegistrationImageStruct GetRegistrationImage(int iImageNumber)
		{
			RegistrationImageStruct objRegImage = null;
			// Image numbers of 256 and above are looked up in the BaseDisplayImage block, lower
			// numbers in the BaseSetImage block; GetImageCommand uses the same split, so both must
			// change together.
			if (iImageNumber >= 256)
			{
				objRegImage = m_objBaseDisplayImage.SearchImage(iImageNumber); 
			}
			else
			{
				objRegImage = m_objBaseSetImage.SearchImage(iImageNumber);
			}
			
			return objRegImage;
		}

		/// <summary>
		/// このメソッドは渡された位置に画像を表示した場合の位置を設定し返します。
		/// </summary>
		/// <param name="iCursorRow">挿入位置の行
		/// 
		/// </param>
		/// <param name="iCursorColumn">挿入位置の列
		/// 
		/// </param>
		/// <param name="objImageData">画像データ
		/// 
		/// </param>
		/// <returns> 設定後の画像データ 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual ImageDataStruct SetImagePosition(int iCursorRow, int iCursorColumn, ImageDataStruct objImageData)
		{
			ImageDataStruct objSetImagePosition = null;
			int iSetRowPosition    = -1;
			int iSetColumnPosition = -1;
		
			int iImageNumber = objImageData.GetImageNumber();
			RegistrationImageStruct objRegImage = GetRegistrationImage(iImageNumber);
			if (objRegImage != null)
			{
				iSetColumnPosition = CheckImageAlignment(objRegImage.GetAlignmentX(), iCursorColumn, m_objCapWindowStruct.GetLogicalColumns(), GetCharacterWidth(m_objInternalAttribute), objRegImage.GetImageWidth());
				iSetRowPosition    = CheckImageAlignment(objRegImage.GetAlignmentY(), iCursorRow, m_objCapWindowStruct.GetLogicalRows(), GetCharacterLineSpace(m_objInternalAttribute), objRegImage.GetImageHeight());
			}
		
			// Both axes must fit; one failing axis makes the whole placement null.
			if ((iSetRowPosition >= 0) && (iSetColumnPosition >= 0))
			{
				objSetImagePosition = new ImageDataStruct();
				objSetImagePosition.SetDataType(2);
				objSetImagePosition.SetImageNumber(iImageNumber);
				objSetImagePosition.SetColumnPosition(iSetColumnPosition);
				objSetImagePosition.SetRowPosition(iSetRowPosition);
			}

			return objSetImagePosition;
		}

		/// <summary>
		/// このメソッドは拡張対応のメソッドです。
		/// 指定した位置にイメージを登録できるかを判定します。
		/// 
		/// 指定位置に登録した時に表示エリアにはみ出てしまう場合は、
		/// 範囲外を指定する値を返します。
		/// </summary>
		/// <param name="iAlignment">座標を指定する値
		/// 
		/// </param>
		/// <param name="iCursorPosition">現在のカーソル位置
		/// </param>
		/// <param name="iLogicalWindowSize">１行または１列の最大
		/// </param>
		/// <param name="iCharacterSize">1文字の高さまたは幅
		/// </param>
		/// <param name="iImageSize">表示イメージの高さまたは幅
		/// 
		/// </param>
		/// <returns> 登録する位置。範囲外の場合は-1 </returns>
		/// <since>1.0.0</since>
		protected virtual int CheckImageAlignment(int iAlignment, int iCursorPosition, int iLogicalWindowSize, int iCharacterSize, int iImageSize)
		{
			int iResult = -1;
			switch (iAlignment)
			{
				
				case -1: 
					 
					iResult = iCursorPosition;
					break;
				
				case -3: 
					 
					// Bottom or right alignment: the image ends on the last dot of the character
					// cell. Example: cursor 10, character size 16, image 8 gives 10 + 16 - 8 = 18.
					iResult = iCursorPosition + iCharacterSize - iImageSize;
					break;
				
				case -2: 
					
					// Centre alignment with integer halves. Example: cursor 10, character size 16,
					// image 7 gives 10 + 8 - 3 = 15.
					iResult = iCursorPosition + iCharacterSize / 2 - iImageSize / 2;
					break;
				
				// Any other value is taken as an absolute position.
				default:  
					iResult = iAlignment;
					break;
				
			}

			// Returns -1 when the image would start before zero or run past the logical window, so
			// callers test for a negative result rather than for an exception.
			if (iResult + iImageSize > iLogicalWindowSize || iResult < 0)
			{
				iResult = - 1;
			}
		
			return iResult;
		}

		/// <summary>
		/// このメソッドは、指定の位置に上書きする画像データ追加する。
		/// </summary>
		/// <param name="objMergeImageData">選択された位置に上書きする画像データ
		/// </param>
		/// <since>1.0.0</since>
		protected virtual void CreateMergeImageData(ImageDataStruct objMergeImageData)
		{
			int iSelectedRowPosition    = objMergeImageData.GetRowPosition();
			int iSelectedColumnPosition = objMergeImageData.GetColumnPosition();

			ImageDataStruct objImageData = null;
		
			int iCurrentRowPosition = 0;
			int iCurrentColumnPosition = 0;
		
			int iImageListSize = m_vImageData.Count;
		
			// Scans from the end so RemoveAt does not shift indexes still to be visited. Only the
			// first image found at exactly the same row and column is replaced; overlapping images
			// at other origins are kept.
			for (int i = iImageListSize - 1; i >= 0; i--)
			{
				objImageData = (ImageDataStruct) m_vImageData[i];
				iCurrentRowPosition    = objImageData.GetRowPosition();
				iCurrentColumnPosition = objImageData.GetColumnPosition();
				if ((iSelectedRowPosition == iCurrentRowPosition) && (iSelectedColumnPosition == iCurrentColumnPosition))
				{
					m_vImageData.RemoveAt(i);
					m_vImageData.TrimToSize();
					break;
				}
			}
		
			// The new image is always appended last, so later images are redrawn over earlier ones
			// during a refresh.
			m_vImageData.Add(objMergeImageData);
		}

		/// <summary>
		/// このメソッドはクローンした画像表示関連のデータを返します。
		/// </summary>
		/// <param name="vImageDataStruct">クローンを作る画像表示関連のデータ
		/// 
		/// </param>
		/// <returns> クローンした画像表示関連のデータ 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual ArrayList CreateImageClone(ArrayList vImageDataStruct)
		{
			int iLength = vImageDataStruct.Count;
			ArrayList vImageDataCloneStruct = new ArrayList(0);
		
			ImageDataStruct objImageData = null;
			for (int i = 0; i < iLength; i++)
			{
				objImageData = (ImageDataStruct) vImageDataStruct[i];
				vImageDataCloneStruct.Add(objImageData.Clone());
			}

			return vImageDataCloneStruct;
		}

		/// <summary>
		/// このメソッドはイメージリストを初期化します。
		/// </summary>
		/// <since>1.0.0</since>
		public virtual void InitImageList()
		{
			if (m_vImageData == null)
			{
				m_vImageData = new ArrayList(0);
			}
			else
			{
				if (m_vImageData.Count != 0)
				{
					m_vImageData.RemoveRange(0, m_vImageData.Count);;
					m_vImageData.TrimToSize();
				}
			}
		}

		/// <summary>
		/// このメソッドは、上スクロールする際の画像データを調整します。
		/// </summary>
		/// <since>1.0.0</since>
		protected virtual void ScrollUpAllImageData()
		{
			ScrollUpAllImageData(m_iLineSpacing);
		}

		/// <summary>
		/// このメソッドは、上スクロールする際の画像データを調整します。
		/// </summary>
		/// <since>1.0.0</since>
		protected virtual void ScrollUpAllImageData(int iScrollRows)
		{
			int iImageListSize = m_vImageData.Count;
			int iRowPosition = 0;
			ImageDataStruct objImageData = null;
		
			// Walks backwards so removals keep the remaining indexes valid.
			for (int i = iImageListSize - 1; i >= 0; i--)
			{
				objImageData = (ImageDataStruct) m_vImageData[i];
				iRowPosition = objImageData.GetRowPosition();
				iRowPosition -= iScrollRows;
				// An image is dropped only when its whole height has scrolled above row 0; one
				// still partly visible keeps a negative row.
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
		/// このメソッドは渡された画像データによって書き込まれた後の行座標を求めて返します。
		/// </summary>
		/// <param name="objImage">画像
		/// 
		/// </param>
		/// <returns> 行座標
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int UpdateRowAfterImage(ImageDataStruct objImage)
		{
			return objImage.GetRowPosition() + GetImageHeight(objImage);
		}

		/// <summary>
		/// このメソッドは渡された画像データによって書き込まれた後の列座標を求めて返します。
		/// </summary>
		/// <param name="objImage">画像
		/// 
		/// </param>
		/// <returns> 列座標
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int UpdateColumnAfterImage(ImageDataStruct objImage)
		{
			return (objImage.GetColumnPosition() + GetImageWidth(objImage));
		}

		/// <summary>
		/// このメソッドは渡されたDisplayDataStructクラスのデータの配列に渡されたデー
		/// タ型があるかを調べ、存在すればtrueを返し、存在しなければfalseを返します。
		/// </summary>
		/// <param name="vAnalyzedData">表示デバイスに合った文字列、画像番号に変換したデータ
		/// </param>
		/// <param name="iDataType">探すデータ
		/// 
		/// </param>
		/// <returns> 調べたパラメータの探すデータが存在するか否か 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual bool CheckIncludeData(ArrayList vAnalyzedData, int iDataType)
		{
			int iArraySize = vAnalyzedData.Count;
			bool bInclude = false;
		
			for (int i = 0; i < iArraySize; i++)
			{
				if (((DisplayDataStruct) vAnalyzedData[i]).GetDataType() == iDataType)
				{
					bInclude = true;
					break;
				}
			}
			return bInclude;
		}

		/// <summary>
		/// このメソッドは文字データと画像データが格納されている配列を調べ、
		/// 表スクロールする際の文字データと画像データをずらします。
		/// </summary>
		/// <param name="iScrollRows">スクロールする行数
		/// 
		/// </param>
		/// <since>1.0.0</since>
		protected override void ScrollUpAllCharacterData(int iScrollRows)
		{
			base.ScrollUpAllCharacterData(iScrollRows);
			ScrollUpAllImageData(iScrollRows);
		}

		/// <summary>
		/// このメソッドは表示するデータを論理行のデータに反映します。
		/// </summary>
		/// <param name="iStartColumnPosition">データのスタートの列位置
		/// 
		/// </param>
		/// <param name="aobjDisplayData">表示するデータ
		/// 
		/// </param>
		/// <param name="bLastData"> このデータがラインデータの最後に書き込むデータならtrue。それ以外はfalse
		/// 
		/// </param>
		/// <since>1.0.0</since>
		protected virtual void UpdateLogicalRowData(int iStartColumnPosition, DisplayDataStruct[] aobjDisplayData, bool bLastData)
		{
			CharacterDataStruct[] aobjCharacterDataStruct;
			// An empty row or one starting with a character is text; otherwise the first element
			// is treated as the single image that ConvertDisplayData puts in a one-element array.
			if ((aobjDisplayData.Length == 0) || (aobjDisplayData[0].GetDataType() == 1))
			{
				aobjCharacterDataStruct = ConvertArrayDataToChar(aobjDisplayData);
				base.UpdateLogicalRowData(iStartColumnPosition, aobjCharacterDataStruct, bLastData);
			}
			else
			{
				ImageDataStruct objImageData = (ImageDataStruct) aobjDisplayData[0];
				m_iCursorColumn = UpdateColumnAfterImage(objImageData);
				m_iCursorRow    = UpdateRowAfterImage(objImageData);
				// Only the final piece of data clamps the cursor into the last logical row, so an
				// image ending below the window moves the cursor there.
				if (bLastData && (m_iCursorRow >= m_objCapWindowStruct.GetLogicalRows()))
				{
					m_iCursorRow = m_objCapWindowStruct.GetLogicalRows()- 1;
				}
				CreateMergeImageData(objImageData);
			}
		}

		/// <summary>
		/// このメソッドは渡されたデータから描画に使う幅を返します。
		/// </summary>
		/// <param name="objCurrentData">現在の表示文字、画像表示関連のデータ
		/// 
		/// </param>
		/// <returns> 使う描画に使う幅
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int GetDisplayDataWidth(DisplayDataStruct objCurrentData)
		{
			int iReturnWidth = 0;
			if (objCurrentData != null)
			{
				switch (objCurrentData.GetDataType())
				{
		
					case 1:
						iReturnWidth = GetCharacterWidth((CharacterDataStruct) objCurrentData);
						break;
						
						
					case 2:						
						iReturnWidth = GetImageWidth((ImageDataStruct) objCurrentData);
						break;
						
				}
			}
			return iReturnWidth;
		}

		/// <summary>
		/// このメソッドは渡されたデータから描画に使う高さを返します。
		/// </summary>
		/// <param name="objCurrentData">現在の表示文字、画像表示関連のデータ
		/// 
		/// </param>
		/// <returns> 使う描画に使う高さ
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int GetDisplayDataHeight(DisplayDataStruct objCurrentData)
		{
			int iReturnHeight = 0;
			if (objCurrentData != null)
			{
				switch (objCurrentData.GetDataType())
				{
		
					case 1:
						iReturnHeight = GetCharacterLineSpace((CharacterDataStruct) objCurrentData);
						break;
						
						
					case 2:						
						iReturnHeight = GetImageHeight((ImageDataStruct) objCurrentData);
						break;
						
				}
			}
			return iReturnHeight;
		}

		/// <summary>
		/// 拡張対応のメソッドです。
		/// このメソッドは画像データから高さを取得して返します。
		/// </summary>
		/// <param name="objCurrentImageData">現在のイメージデータ
		/// 
		/// </param>
		/// <returns> 高さ
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int GetImageHeight(ImageDataStruct objCurrentImageData)
		{
			int iReturnImageHeight = 0;
			if (objCurrentImageData != null)
			{
				RegistrationImageStruct objImage = GetRegistrationImage(objCurrentImageData);
				if (objImage != null)
				{
					iReturnImageHeight = objImage.GetImageHeight();
				}
			}
			return iReturnImageHeight;
		}

		/// <summary>
		/// このメソッドは画像データから幅を取得して返します。
		/// </summary>
		/// <param name="objCurrentImageData">現在のイメージデータ
		/// 
		/// </param>
		/// <returns> 幅
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int GetImageWidth(ImageDataStruct objCurrentImageData)
		{
			int iReturnImageWidth = 0;
			if (objCurrentImageData != null)
			{
				RegistrationImageStruct objImage = GetRegistrationImage(objCurrentImageData);
				if (objImage != null)
				{
					iReturnImageWidth = objImage.GetImageWidth();
				}
			}
			return iReturnImageWidth;
		}

		/// <summary>
		/// このメソッドは文字データのコマンドを生成して返します。
		/// </summary>
		/// <param name="iStartRow">スタートとする行
		/// 
		/// </param>
		/// <param name="iStartColumn">スタートとする列
		/// 
		/// </param>
		/// <param name="vAnalyzedCharacterData">解析した文字データ
		/// 
		/// </param>
		/// <param name="bOneCharacter">データを１文字ごとに処理する場合true
		/// 
		/// </param>
		/// <returns> 作成した文字データのコマンド、データ
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		public override byte[] CreateCommandAndData(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData, bool bOneCharacter)
		{
			ByteArray objCommandsAndData = new ByteArray(new byte[] {} );

			byte[] abyResult = null;
		
			// The current attribute is saved as the initialize attribute before any commands are
			// built, so the prefix added at the end restores the state in force when this write
			// began.
			m_objInitializeAttribute = CharacterDataStructHelper.Clone(m_objInitializeAttribute, m_objCurrentAttribute);
			SetDisplayCurrentField();
			m_bOneCharacter = bOneCharacter;
 
			// The line spacing of the first character in the data sets the step for every line
			// feed and scroll in this write.
			m_iLineSpacing = CheckLineSpacing(vAnalyzedCharacterData);
		
			ArrayList vScrollUpInsertedData;
			vScrollUpInsertedData = InsertScrollUpPosition(iStartRow, iStartColumn, vAnalyzedCharacterData);
			vScrollUpInsertedData = ConvertCharacterData(vScrollUpInsertedData);
		
			int iDisplayLogicalRows = vScrollUpInsertedData.Count;
			DisplayDataStruct[] aobjDisplayData;
			bool bLastData = false;
			int iDisplayRowPosition    = 0;
			int iDisplayColumnPosition = 0;
		
			int iFeed = 0;

			m_iCursorRow    = iStartRow;
			m_iCursorColumn = iStartColumn;
		
			for (int i = 0; i < iDisplayLogicalRows; i++)
			{
				if (i >= iDisplayLogicalRows - 1)
				{
					bLastData = true;
				}
				aobjDisplayData = (DisplayDataStruct[]) vScrollUpInsertedData[i];
				if ((aobjDisplayData.Length == 0) || (aobjDisplayData[0].GetDataType() == 1))
				{
					iDisplayRowPosition    = GetDisplayRowPosition(m_iCursorRow);
					iDisplayColumnPosition = GetDisplayColumnPosition(m_iCursorColumn);
				
					if (iDisplayRowPosition >= 0)
					{
						// If a full line would not fit below the cursor, scroll by the overflow
						// first. Example: 64 logical rows, spacing 16, cursor at 56 gives a feed
						// of 56 - 48 = 8 and the cursor moves to 48.
						if ((m_iCursorRow + m_iLineSpacing) > m_objCapWindowStruct.GetLogicalRows())
						{
							iFeed = (m_iCursorRow - (m_objCapWindowStruct.GetLogicalRows() - m_iLineSpacing));
							objCommandsAndData.Append(GetScrollUpCommand(false, false, false, iFeed));
							m_iCursorRow = (m_objCapWindowStruct.GetLogicalRows() - m_iLineSpacing);
							iDisplayRowPosition    = GetDisplayRowPosition(m_iCursorRow);
						}

						abyResult = CreateAllCommand(m_iCursorColumn, aobjDisplayData);

						// The position command is sent only when there are bytes to draw, so empty
						// lines add no output.
						if (abyResult.Length != 0)
						{
							objCommandsAndData.Append(GetPositionCommand(iDisplayRowPosition, iDisplayColumnPosition));
							objCommandsAndData.Append(abyResult);
						}
					}
					UpdateLogicalRowData(m_iCursorColumn, aobjDisplayData, bLastData);
					if (bLastData == false)
					{
						DisplayDataStruct[] aobjNextDisplayData = (DisplayDataStruct[]) vScrollUpInsertedData[i + 1];
						
						// When the next piece is an image the cursor is not advanced to a new
						// line, so the image is placed at the column following this text.
						if ((aobjNextDisplayData.Length == 0) || ((aobjNextDisplayData.Length != 0) && (aobjNextDisplayData[0].GetDataType() != 2)))
						{
							if ((m_iCursorRow + m_iLineSpacing) < m_objCapWindowStruct.GetLogicalRows())
							{
								m_iCursorRow += m_iLineSpacing;
							}
							else
							{
								objCommandsAndData.Append(GetScrollUpCommand(false, false, false, m_iLineSpacing));
							}
							m_iCursorColumn = 0;
						}
					}
				}
				else
				{
					abyResult = CreateAllCommand(m_iCursorColumn, aobjDisplayData);
					objCommandsAndData.Append(abyResult);
					UpdateLogicalRowData(m_iCursorColumn, aobjDisplayData, bLastData);
					// After an image that ends exactly at the bottom of the logical window, scroll
					// one line so later text has room.
					if ((bLastData == false) && m_iCursorRow == m_objCapWindowStruct.GetLogicalRows())
					{
						m_iCursorRow = m_objCapWindowStruct.GetLogicalRows() - m_iLineSpacing;
						objCommandsAndData.Append(GetScrollUpCommand(false, false, false, m_iLineSpacing));
					}
				}
			}
			// The initialize command is inserted in front only when something was generated, so an
			// empty write stays empty.
			if (objCommandsAndData.Length() != 0)
			{
				objCommandsAndData.Insert(0, GetInitializeCommand(false));
			}
			// The one-character mode must be reset because GetCharacterRefreshCommand reads it
			// during later refreshes.
			m_bOneCharacter = false;
			return objCommandsAndData.GetBytes();
		}

		/// <summary>
		/// このメソッドは渡されたデータからスクリーンにセットするコマンド＋データを
		/// 生成し、返します。
		/// </summary>
		/// <param name="iStartColumn">データを表示する起点の列
		/// </param>
		/// <param name="aobjDisplayData">表示するデータ
		/// 
		/// </param>
		/// <returns> 作成したコマンド＋データ
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] CreateAllCommand(int iStartColumn, DisplayDataStruct[] aobjDisplayData)
		{
			byte[] abyResult = new byte[]{};
			if ((aobjDisplayData.Length == 0) || (aobjDisplayData[0].GetDataType() == 1))
			{
				CharacterDataStruct[] aobjCharacterDataStruct = ConvertArrayDataToChar(aobjDisplayData);
				abyResult = base.CreateAllCommand(iStartColumn, aobjCharacterDataStruct);
			}
			else
			{
				ImageDataStruct objImageData = (ImageDataStruct) aobjDisplayData[0];;
				abyResult = CreateDisplayImageCommand(objImageData);
			}
		
			return abyResult;
		}

		/// <summary>
		/// このメソッドは渡された画像を表示するコマンドを作成します。
		/// </summary>
		/// <param name="iStartRow">スタートとする行
		/// 
		/// </param>
		/// <param name="iStartColumn">スタートとする列
		/// 
		/// </param>
		/// <param name="objCurrentAttribute">現在の属性
		/// 
		/// </param>
		/// <returns> 作成したコマンド＋データ
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		public virtual byte[] CreateImageCommandAndData(int iStartRow, int iStartColumn, int iImageNumber, CharacterDataStruct objCurrentAttribute)
		{
			byte[] abyCommand = new byte[]{};
			m_objInternalAttribute = CloneCharacter(objCurrentAttribute);
			SetDisplayCurrentField();
		
			ImageDataStruct objImageData = new ImageDataStruct();
			objImageData.SetDataType(2);
			objImageData.SetImageNumber(iImageNumber);
			ImageDataStruct objSetImagePosition = SetImagePosition(iStartRow, iStartColumn, objImageData);
			if (objSetImagePosition == null)
			{
				// Thrown when the registered image cannot be found or does not fit from the
				// requested position on either axis.
				throw new DisplayWindowException(51, "The image is too big to indicate from the specified position.");
			}
			abyCommand = CreateDisplayImageCommand(objSetImagePosition);
			DisplayDataStruct[] aobjDisplayData = new DisplayDataStruct[1];
			aobjDisplayData[0] = objSetImagePosition;
			// Records the image in the image list and moves the cursor after it; the command was
			// built from the position computed before this call.
			UpdateLogicalRowData(m_iCursorColumn, aobjDisplayData, true);
			return abyCommand;
		}

		/// <summary>
		/// このメソッドはクリア用のスペクトラムコマンドを生成して返します。
		/// </summary>
		/// <param name="iStartRow">スタートとする行
		/// 
		/// </param>
		/// <param name="iStartColumn">スタートとする列
		/// 
		/// </param>
		/// <param name="iEndRow">最後の行
		/// 
		/// </param>
		/// <param name="iEndColumn">最後の列
		/// 
		/// </param>
		/// <returns> クリア用のスペクトラムコマンド
		/// 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] GetClearSpectrumCommand(int iStartRow, int iStartColumn, int iEndRow, int iEndColumn)
		{
			ByteArray objArray = new ByteArray(new byte[] {} );
		
			int iPointStartRow    = iStartRow;
			int iPointStartColumn = iStartColumn;
		
			int iLineSpace         = GetCharacterLineSpace(m_objInternalAttribute);
			int iCharacterWidth    = GetCharacterWidth(m_objInternalAttribute);
			int iDisplayStartRow  = GetDisplayRowPosition(iStartRow);
			int iDisplayStartColumn = GetDisplayColumnPosition(iStartColumn);

			// Steps in whole character cells; only cells lying fully inside the inclusive range
			// and visible on screen are blanked.
			for (iPointStartRow = iStartRow; iPointStartRow <= iEndRow + 1; iPointStartRow += iLineSpace)
			{
				for (iPointStartColumn = iStartColumn; iPointStartColumn <= iEndColumn + 1; iPointStartColumn += iCharacterWidth)
				{
					if ((iPointStartRow + iLineSpace <= iEndRow + 1) && (iPointStartColumn + iCharacterWidth <= iEndColumn + 1))
					{
						iDisplayStartRow  = GetDisplayRowPosition(iPointStartRow);
						iDisplayStartColumn = GetDisplayColumnPosition(iPointStartColumn);
						
						if ((iDisplayStartRow >= 0) && (iDisplayStartColumn >= 0))
						{
							objArray.Append(GetPositionCommand(iDisplayStartRow, iDisplayStartColumn));
							objArray.Append(AttributeChangeCommand(GetDefaultAttribute(m_objInternalAttribute)));
							objArray.Append(m_objBlankCharacter.GetCharData());
						}
					}

				}
			}
			
			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドはスクロールアップのコマンドを生成して返します。
		/// </summary>
		/// <param name="bFirstScrollUp">最初にスクロールアップが発生した時True
		/// 
		/// </param>
		/// <param name="bLastScrollUp">最後にスクロールアップが発生した時True
		/// 
		/// </param>
		/// <param name="bOverColumnScrollUp">横方向の作成した表示データが装置（表示エリア）を超えた時True
		/// 
		/// </param>
		/// <param name="iScrollRows">スクロールする行数
		/// 
		/// </param>
		/// <returns> スクロールアップのコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected override byte[] GetScrollUpCommand(bool bFirstScrollUp, bool bLastScrollUp, bool bOverColumnScrollUp, int iScrollRows)
		{
			byte[] abyResult = new byte[]{};
		
			// The view row and current range are shifted only while the move command is built, so
			// it computes the region exposed by the scroll; they are restored right after, and
			// only the stored character and image data are scrolled for real.
			m_iViewRow += iScrollRows;
			m_iCurrentStartRow = m_iCurrentStartRow + iScrollRows;
			m_iCurrentEndRow = m_iCurrentEndRow + iScrollRows;

			abyResult = CreateVerticalMoveCommand(iScrollRows);

			// Restore in reverse order of the shift so the fields end exactly as they were before
			// the command was built.
			m_iCurrentStartRow = m_iCurrentStartRow - iScrollRows;
			m_iCurrentEndRow = m_iCurrentEndRow - iScrollRows;
			m_iViewRow -= iScrollRows;

			// The logical data must move after the command is built, because
			// CreateVerticalMoveCommand reads the pre-scroll rows to decide what to redraw.
			ScrollUpAllCharacterData(iScrollRows);

			return abyResult;
		}

		/// <summary>
		/// このメソッドは座標値から座標コマンドを作成して返します。
		/// </summary>
		/// <param name="iRowPosition">指定する行
		/// 
		/// </param>
		/// <param name="iColumnPosition">指定する列
		/// 
		/// </param>
		/// <returns> 座標コマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected override byte[] GetPositionCommand(int iRowPosition, int iColumnPosition)
		{
			return m_objDisplayWindowCommand.GetGraphicPositionCommand(iRowPosition, iColumnPosition);
		}

		/// <summary>
		/// このメソッドはリフレッシュコマンドを作成して返す。
		/// </summary>
		/// <param name="iStartLogicalRow">リフレッシュコマンドを作る行
		/// </param>
		/// <param name="iStartLogicalColumn">リフレッシュコマンドを作る列
		/// </param>
		/// <param name="iEndLogicalRow">リフレッシュコマンドを作る行
		/// </param>
		/// <param name="iEndLogicalColumn">リフレッシュコマンドを作る列
		/// </param>
		/// <param name="bAllClearCommand">全消しコマンドが必要な場合はtrue
		/// </param>
		/// <param name="iBackSearch">先頭が幅の大きい文字の場合は０。
		/// 文字の途中を指定していた場合はその文字を１列目とした時の列数
		/// </param>
		/// <returns> リフレッシュコマンド
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] CreateRefreshCommand(int iStartLogicalRow, int iStartLogicalColumn, int iEndLogicalRow, int iEndLogicalColumn, bool bAllClearCommand, int iBackSearch)
		{
			ByteArray objArray = new ByteArray(new byte[]{} );
			if (bAllClearCommand)
			{
				objArray.Append(m_objDisplayWindowCommand.GetAllClearCommand());
			}
			objArray.Append(GetCharacterRefreshCommand(iStartLogicalRow, iStartLogicalColumn, iEndLogicalRow, iEndLogicalColumn, iBackSearch));
			objArray.Append(GetImageRefreshCommand(iStartLogicalRow, iStartLogicalColumn, iEndLogicalRow, iEndLogicalColumn));

			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは渡された座標で囲まれた範囲内で画像表示のコマンドを作成して返します。
		/// </summary>
		/// <param name="iStartLogicalRow">画像表示のコマンドを作る開始行
		/// </param>
		/// <param name="iStartLogicalColumn">画像表示のコマンドを作る開始列
		/// </param>
		/// <param name="iEndLogicalRow">画像表示のコマンドを作る終了行
		/// </param>
		/// <param name="iEndLogicalColumn">画像表示のコマンドを作る終了列
		/// </param>
		/// <returns> 画像表示コマンド
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] GetImageRefreshCommand(int iStartLogicalRow, int iStartLogicalColumn, int iEndLogicalRow, int iEndLogicalColumn)
		{
			ByteArray objArray = new ByteArray(new byte[]{} );

			ImageDataStruct rData = null;
			int iRow    = 0;
			int iColumn = 0;
			int iLength = 0;
			int iWidth = 0;
			int iListSize = m_vImageData.Count;
			
			for (int i = 0; i < iListSize; i++)
			{
				rData = (ImageDataStruct) m_vImageData[i];
				iRow    = rData.GetRowPosition();
				iColumn = rData.GetColumnPosition();
				iLength = GetImageHeight(rData) - 1;
				iWidth = GetImageWidth(rData) - 1;

				// Selects images whose inclusive rectangle overlaps the refresh area, where the
				// height and width minus one give the last covered row and column.
				if ((iRow <= iEndLogicalRow) && ((iRow + iLength) >= iStartLogicalRow) && (iColumn <= iEndLogicalColumn) && ((iColumn + iWidth) >= iStartLogicalColumn))
				{
					objArray.Append(CreateDisplayImageCommand(rData, iStartLogicalRow, iStartLogicalColumn, iEndLogicalRow, iEndLogicalColumn));
				}
			}
			
			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは渡された座標で囲まれた範囲内で文字表示のコマンドを作成して返します。
		/// </summary>
		/// <param name="iStartLogicalRow">文字表示のコマンドを作る開始行
		/// </param>
		/// <param name="iStartLogicalColumn">文字表示のコマンドを作る開始列
		/// </param>
		/// <param name="iEndLogicalRow">文字表示のコマンドを作る終了行
		/// </param>
		/// <param name="iEndLogicalColumn">文字表示のコマンドを作る終了列
		/// </param>
		/// <param name="iBackSearch">先頭が幅の大きい文字の場合は０。
		/// 文字の途中を指定していた場合はその文字を１列目とした時の列数
		/// </param>
		/// <returns> 文字表示コマンド
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] GetCharacterRefreshCommand(int iStartLogicalRow, int iStartLogicalColumn, int iEndLogicalRow, int iEndLogicalColumn, int iBackSearch)
		{
			ByteArray objArray = new ByteArray(new byte[]{} );
			CharacterDataStruct[] aCharacter;

			for (int i = iStartLogicalRow; i <= iEndLogicalRow; i++)
			{
				aCharacter = m_aobjCharacterData[i];
				objArray.Append(CreateCommand(iStartLogicalColumn, iEndLogicalColumn, i, iBackSearch, aCharacter));
				// In one-character mode output stops after the first row that produced bytes.
				if ((objArray.Length() != 0) && m_bOneCharacter)
				{
					break;
				}
			}
			return objArray.GetBytes();
		}

		/// <summary>
		/// 選択された行の文字データをリフレッシュするコマンドを生成して
		/// 返します。
		/// </summary>
		/// <param name="iNewStartRow">表示エリアの新しい開始行
		/// </param>
		/// <param name="iNewStartColumn">表示エリアの新しい開始列
		/// </param>
		/// <param name="iNewEndRow">表示エリアの新しい終了行
		/// </param>
		/// <param name="iNewEndColumn">表示エリアの新しい終了列
		/// </param>
		/// <param name="bRefresh">表示デバイスのコマンド生成ルーチンを無視してすべてをリフレッシュするコマンドを
		/// 生成する場合はtrue
		/// </param>
		/// <returns> リフレッシュコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected override byte[] CreateOutputFieldCommand(int iNewStartRow, int iNewStartColumn, int iNewEndRow, int iNewEndColumn, bool bRefresh)
		{
			byte[] abyCommand = null;
			ByteArray objArray = new ByteArray(new byte[]{} );
				
			objArray.Append(GetInitializeCommand(true));
		
			if (bRefresh)
			{
				abyCommand = CreateRefreshCommand(iNewStartRow, iNewStartColumn, iNewEndRow, iNewEndColumn, true, 0);
				if ((abyCommand != null) && (abyCommand.Length != 0))
				{
					objArray.Append(abyCommand);
				}
				return objArray.GetBytes();
			}
		
			// Lengths are inclusive counts. Example: rows 0 to 31 give 32.
			int iRowLength    = (iNewEndRow - iNewStartRow) + 1;
			int iMRowLength   = (m_iOldEndRow - m_iOldStartRow) + 1;
			int iColumnLength = (iNewEndColumn - iNewStartColumn) + 1;
			int iMColumnLength   = (m_iOldEndColumn - m_iOldStartColumn) + 1;
		
			int iStartRow;
			int iStartColumn;
			int iEndRow;
			int iEndColumn;
		
			bool bSpecialScroll = true;

			int iScrollUnits = 0;
			int iSpectrum = 0;

			iStartRow    = iNewStartRow;
			iEndRow      = iNewEndRow;
			iStartColumn = iNewStartColumn;
			iEndColumn   = iNewEndColumn;
				
			// With an unchanged view size, a pure horizontal or pure vertical move is sent as a
			// device move plus a redraw of only the exposed strip.
			if ((iRowLength == iMRowLength) && (iColumnLength == iMColumnLength))
			{
				if ((m_iViewColumn != m_iOldViewColumn) && (m_iViewRow == m_iOldViewRow))
				{
					iScrollUnits = m_iViewColumn - m_iOldViewColumn;
					abyCommand = CreateHorizontalMoveCommand(iScrollUnits);
				}
				else if ((m_iViewRow != m_iOldViewRow) && (m_iViewColumn == m_iOldViewColumn))
				{
					iScrollUnits = m_iViewRow - m_iOldViewRow;
					abyCommand = CreateVerticalMoveCommand(iScrollUnits);
				}
			}
			if (abyCommand == null)
			{
				// When the size change equals the view offset change in either direction, the view
				// grew or shrank along that axis and is handled as a scroll of that amount.
				if (((iColumnLength - iMColumnLength == m_iViewColumn - m_iOldViewColumn) || 
					(iColumnLength - iMColumnLength == (m_iViewColumn - m_iOldViewColumn) * - 1)) && 
					iColumnLength - iMColumnLength != 0)
				{
					iScrollUnits = m_iViewColumn - m_iOldViewColumn;
					abyCommand = CreateHorizontalMoveCommand(iScrollUnits);
				}
				else if (((iRowLength - iMRowLength == m_iViewRow - m_iOldViewRow) || 
					(iRowLength - iMRowLength == (m_iViewRow - m_iOldViewRow) * - 1)) && 
					iRowLength - iMRowLength != 0)
				{
					iScrollUnits = m_iViewRow - m_iOldViewRow;
					abyCommand = CreateVerticalMoveCommand(iScrollUnits);
				}
			}
   
   
			if (abyCommand == null)
			{
				// The view grew with its origin fixed, so only the added rows or columns are
				// redrawn: at origin 0 the added part is at the end, otherwise at the start.
				if (m_iViewRow == m_iOldViewRow && iRowLength > iMRowLength)
				{
					if (m_iViewRow == 0)
					{
						// Example: new rows 0 to 47 after 32 old rows gives a start of 47 - 16 + 1
						// = 32.
						iStartRow = iNewEndRow - (iRowLength - iMRowLength) + 1;
						bSpecialScroll = false;
						iSpectrum = 2;
					}
					else
					{
						iEndRow = iNewStartRow + (iRowLength - iMRowLength) - 1;
						bSpecialScroll = false;
					}
				}
				else if (m_iViewColumn == m_iOldViewColumn && iColumnLength > iMColumnLength)
				{
					if (m_iViewColumn == 0)
					{
						iStartColumn = iNewEndColumn - (iColumnLength - iMColumnLength) + 1;
						bSpecialScroll = false;
						iSpectrum = 1;
					}
					else
					{
						iEndColumn = iNewStartColumn + (iColumnLength - iMColumnLength) - 1;
						bSpecialScroll = false;
					}
				}
			}

			if (abyCommand == null)
			{
				ByteArray objBackSearchUpCommand = new ByteArray(0);
				// For a redraw starting below existing content, each column is first searched back
				// upward, following iSpectrum 2, which CreateVerticalMoveCommand also uses.
				if (iSpectrum == 2)
				{
					for (int i = iStartColumn; i < iEndColumn; i++)
					{
						objBackSearchUpCommand.Append(CreateBackSearchUpCommand(iStartRow, i));
					}
				}
				// bSpecialScroll is still true here only when no partial case applied, and then
				// the screen is fully cleared before the redraw.
				objBackSearchUpCommand.Append(CreateRefreshCommand(iStartRow, iStartColumn, iEndRow, iEndColumn, bSpecialScroll, iSpectrum));
				abyCommand = objBackSearchUpCommand.GetBytes();
			}

			if (abyCommand == null)
			{
				abyCommand = new byte[]{};
			}
			
			if (abyCommand.Length != 0)
			{		
				objArray.Append(abyCommand);
				abyCommand = objArray.GetBytes();
			}
		
			return abyCommand;
		}

		/// <summary>
		/// このメソッドは横方向にスクロールさせるコマンドを生成して返します。
		/// </summary>
		/// <param name="iScrollUnits">スクロールする文字数
		/// </param>
		/// <returns> スクロールコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] CreateHorizontalMoveCommand(int iScrollUnits)
		{
			int iStartColumn = m_iOldStartColumn;
			int iEndColumn = m_iOldEndColumn;
		
			int iSpectrum = 0;
		
			ByteArray objArray = new ByteArray(new byte[]{} );
			
			if (iScrollUnits != 0)
			{
				// A move of a whole viewport or more in either direction is replaced by a full
				// clear and redraw of the old range.
				if (iScrollUnits >= m_objCapWindowStruct.GetViewportColumns() || (iScrollUnits * - 1) >= m_objCapWindowStruct.GetViewportColumns())
				{
					return CreateRefreshCommand(m_iOldStartRow, iStartColumn, m_iOldEndRow, iEndColumn, true, iSpectrum);
				}
				
				int iMoveDistanceRight = 0;
				int iMoveDistanceLeft  = 0;
				int iScroll     = 0;
		
				if (iScrollUnits < 0)
				{
					iScroll = iScrollUnits * - 1;
					iMoveDistanceLeft  = iScroll;
					iStartColumn = m_iOldStartColumn - iScroll;
					iEndColumn   = m_iOldStartColumn - 1;
				}
				else if (iScrollUnits > 0)
				{
					iScroll = iScrollUnits;
					iMoveDistanceRight = iScroll;
					iStartColumn = m_iOldEndColumn + 1;
					iEndColumn   = iStartColumn + iScroll - 1;
					iSpectrum = 1;
				}
				
				// Only the columns that stay visible are moved. Example: 40 viewport columns,
				// scroll 8, moves 32 columns.
				int iMoveColumns = m_objCapWindowStruct.GetViewportColumns() - iScroll;
				int iMoveRows    = m_objCapWindowStruct.GetViewportRows();
			
				objArray.Append(m_objDisplayWindowCommand.GetMoveGraphicDataCommand(0, iMoveDistanceRight, 0, iMoveDistanceLeft, iMoveRows, iMoveColumns));
				
				// The exposed strip is clamped to the logical window after the device move, so the
				// move command still uses the full distance.
				if (iStartColumn < 0)
				{
					iStartColumn = 0;
				}
				
				if (iEndColumn >= m_objCapWindowStruct.GetLogicalColumns())
				{
					iEndColumn = m_objCapWindowStruct.GetLogicalColumns() - 1;
				}
				
				// When half the viewport or more is exposed, the exposed strip is blanked first.
				if (iScroll >= (m_objCapWindowStruct.GetViewportColumns() / 2))
				{
					objArray.Append(GetClearSpectrumCommand(m_iOldStartRow, iStartColumn, m_iOldEndRow, iEndColumn));
				}
				
				objArray.Append(CreateRefreshCommand(m_iOldStartRow, iStartColumn, m_iOldEndRow, iEndColumn, false, iSpectrum));
			}
			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは縦方向にスクロールさせるコマンドを生成して返します。
		/// </summary>
		/// <param name="iScrollUnits">スクロールさせる行数
		/// </param>
		/// <returns> 縦方向にスクロールさせるコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] CreateVerticalMoveCommand(int iScrollUnits)
		{
			int iStartRow = m_iOldStartRow;
			int iEndRow = m_iOldEndRow;
		
			ByteArray objArray = new ByteArray(new byte[]{} );
			
			if (iScrollUnits != 0)
			{
				if (iScrollUnits >= m_objCapWindowStruct.GetViewportRows() || (iScrollUnits * - 1) >= m_objCapWindowStruct.GetViewportRows())
				{
					return CreateRefreshCommand(iStartRow, m_iOldStartColumn, iEndRow, m_iOldEndColumn, true, 0);
				}

				int iMoveDistanceUp   = 0;
				int iMoveDistanceDown = 0;
				int iScroll     = 0;
				int iSpectrum = 0;

				if (iScrollUnits < 0)
				{
					iScroll = iScrollUnits * - 1;
					iMoveDistanceDown = iScroll;
					iStartRow = m_iOldStartRow - iScroll;
					iEndRow   = m_iOldStartRow - 1;
				}
				else if (iScrollUnits > 0)
				{
					iScroll = iScrollUnits;
					iMoveDistanceUp = iScroll;
					iStartRow = m_iOldEndRow + 1;
					iEndRow   = iStartRow + iScroll - 1;
					iSpectrum = 2;
				}
				
				// Example: 64 viewport rows scrolled up 16 moves the remaining 48 rows.
				int iMoveRows = m_objCapWindowStruct.GetViewportRows() - iScroll;
				int iMoveColumns    = m_objCapWindowStruct.GetViewportColumns();
			
				objArray.Append(m_objDisplayWindowCommand.GetMoveGraphicDataCommand(iMoveDistanceUp, 0, iMoveDistanceDown, 0, iMoveRows, iMoveColumns));
				
				if (iStartRow < 0)
				{
					iStartRow = 0;
				}
				
				if (iEndRow >= m_objCapWindowStruct.GetLogicalRows())
				{
					iEndRow = (m_objCapWindowStruct.GetLogicalRows() - 1);
				}
				
				if (iScroll >= (m_objCapWindowStruct.GetViewportRows() / 2))
				{
					objArray.Append(GetClearSpectrumCommand(iStartRow, m_iOldStartColumn, iEndRow, m_iOldEndColumn));
				}
				
				if (iSpectrum == 2)
				{
					for (int i = m_iOldStartColumn; i < m_iOldEndColumn; i++)
					{
						objArray.Append(CreateBackSearchUpCommand(iStartRow, i));
					}
				}
				objArray.Append(CreateRefreshCommand(iStartRow, m_iOldStartColumn, iEndRow, m_iOldEndColumn, false, iSpectrum));
			}
			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは画像データから画像を表示するためのリフレッシュコマンドを生成して返します。
		/// </summary>
		/// <param name="objImageData">指定する画像データ
		/// </param>
		/// <returns> 画像を表示するためのリフレッシュコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] CreateDisplayImageCommand(ImageDataStruct objImageData)
		{
			ByteArray objArray = new ByteArray(new byte[]{} );;

			int iDisplayRowPosition    = GetDisplayRowPosition(objImageData.GetRowPosition());
			int iDisplayColumnPosition = GetDisplayColumnPosition(objImageData.GetColumnPosition());

			if (iDisplayColumnPosition >= 0 && iDisplayRowPosition >= 0)
			{
				int iLength = GetImageHeight(objImageData);
				int iWidth = GetImageWidth(objImageData);

				int iReverseRowPosition    = objImageData.GetRowPosition() + iLength;
				int iReverseColumnPosition = objImageData.GetColumnPosition() + iWidth;

				int iCharacterHeight    = GetCharacterHeight(m_objInternalAttribute);
				int iCharacterWidth     = GetCharacterWidth(m_objInternalAttribute);
			
				int iStartAjustRow    = GetAjustStartPosition(objImageData.GetRowPosition(), iCharacterHeight);
				int iEndAjustRow      = GetAjustEndPosition(iReverseRowPosition, iCharacterHeight);
				int iStartAjustColumn = GetAjustStartPosition(objImageData.GetColumnPosition(), iCharacterWidth);
				int iEndAjustColumn   = GetAjustEndPosition(iReverseColumnPosition, iCharacterWidth);
						
				// Characters under the image's cell-aligned area are blanked on screen and removed
				// from the stored data before the image is drawn, so a refresh does not draw them
				// again.
				objArray.Append(GetClearCommand(iStartAjustRow, iStartAjustColumn, iEndAjustRow, iEndAjustColumn));
				ClearCharacterData(iStartAjustRow, iStartAjustColumn, iEndAjustRow, iEndAjustColumn);

				objArray.Append(GetPositionCommand(iDisplayRowPosition, iDisplayColumnPosition));

				// The image is trimmed to what fits inside the viewport from its display position.
				int iLimitColumn = m_iViewColumn + m_objCapWindowStruct.GetViewportColumns();
				int iLimitRow    = m_iViewRow    + m_objCapWindowStruct.GetViewportRows();

				if (iLimitColumn < iDisplayColumnPosition + iWidth)
				{
					iWidth = iLimitColumn - (iDisplayColumnPosition + 1);
				}
				
				if (iLimitRow < iDisplayRowPosition + iLength)
				{
					iLength = iLimitRow - (iDisplayRowPosition + 1);
				}

				objArray.Append(GetImageCommand(objImageData.GetImageNumber(), 0, 0, iWidth, iLength));
			}

			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは画像データから指定範囲内の画像を表示するリフレッシュコマンドを生成して返します。
		/// </summary>
		/// <param name="objImageData">指定する画像データ
		/// </param>
		/// <param name="iStartLogicalRow">指定する開始行
		/// </param>
		/// <param name="iStartLogicalColumn">指定する開始列
		/// </param>
		/// <param name="iEndLogicalRow">指定する終了行
		/// </param>
		/// <param name="iEndLogicalColumn">指定する終了列
		/// </param>
		/// <returns> 指定範囲内の画像を表示するリフレッシュコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] CreateDisplayImageCommand(ImageDataStruct objImageData, int iStartLogicalRow, int iStartLogicalColumn, int iEndLogicalRow, int iEndLogicalColumn)
		{
			ByteArray objArray = new ByteArray(new byte[]{} );
			int iRow    = objImageData.GetRowPosition();
			int iColumn = objImageData.GetColumnPosition();
			int iX = 0;
			int iY = 0;
			int iWidth  = GetImageWidth(objImageData);
			int iHeight = GetImageHeight(objImageData);
					
			int iOutputStartRow    = iRow;
			int iOutputStartColumn = iColumn;
			
			// The source offsets iX and iY cut off the parts of the image before the refresh area;
			// width and height are then limited to the area's inclusive end.
			if (iStartLogicalColumn > iColumn)
			{
				iX = iStartLogicalColumn - iColumn;
				iWidth -= iX;
				iOutputStartColumn = iStartLogicalColumn;
			}
			
			if (iStartLogicalRow > iRow)
			{
				iY = iStartLogicalRow - iRow;
				iHeight -= iY;
				iOutputStartRow = iStartLogicalRow;
			}
			
			if (iEndLogicalColumn + 1 < iOutputStartColumn + iWidth)
			{
				iWidth = (iEndLogicalColumn + 1 - iOutputStartColumn);
			}
			
			if (iEndLogicalRow + 1 < iOutputStartRow + iHeight)
			{
				iHeight = (iEndLogicalRow + 1 - iOutputStartRow);
			}
		
			iOutputStartColumn = GetDisplayColumnPosition(iOutputStartColumn);
			iOutputStartRow    = GetDisplayRowPosition(iOutputStartRow);
			objArray.Append(GetPositionCommand(iOutputStartRow, iOutputStartColumn));
			objArray.Append(GetImageCommand(objImageData.GetImageNumber(), iX, iY, iWidth, iHeight));
			
			return objArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは画像表示関連のコマンドを生成して、返します。
		/// </summary>
		/// <param name="iImageNumber">イメージ番号
		/// </param>
		/// <param name="iX">切り取りを開始する位置のX座標
		/// </param>
		/// <param name="iY">切り取りを開始する位置のY座標
		/// </param>
		/// <param name="iWidth">切り取る幅
		/// </param>
		/// <param name="iHeight">切り取る高さ
		/// </param>
		/// <returns> 画像表示関連のコマンド
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual byte[] GetImageCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			byte[] abyCommand = new byte[]{};
			try
			{
				// Same 256 boundary as GetRegistrationImage; an IllegalParameterException from
				// either block yields an empty command instead of failing the whole write.
				if (iImageNumber >= 256)
				{
					abyCommand = m_objBaseDisplayImage.GetDisplayCommand(iImageNumber, iX, iY, iWidth, iHeight);
				}
				else
				{
					abyCommand = m_objBaseSetImage.GetDisplayCommand(iImageNumber, iX, iY, iWidth, iHeight);
				}
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException)
			{
			}
		
			return abyCommand;
		}

		/// <summary>
		/// 渡された属性の値によって、コマンドを生成して返します。
		/// </summary>
		/// <param name="objCurrentCharacterData">現在の属性
		/// 
		/// </param>
		/// <returns> コマンド 
		/// </returns>
		/// <since>1.0.0</since>
		public override byte[] GetAttributeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			ByteArray objByteArray = new ByteArray(new byte[]{} );
			
			objByteArray.Append(base.GetAttributeCommand(objCurrentCharacterData));

			//文字拡大・縮小
			if (m_objCapEscapeSequenceStruct.GetESCHorizontalRate() != 0 && m_objCapEscapeSequenceStruct.GetESCVerticalRate() != 0)
			{
				objByteArray.Append(m_objDisplayWindowCommand.GetCharacterRateCommand(objCurrentCharacterData.GetWidthRate(), objCurrentCharacterData.GetHeightRate()));
			}
			objByteArray.Append(m_objDisplayWindowCommand.GetChangeFontCommand(objCurrentCharacterData.GetFontType()));
			objByteArray.Append(m_objDisplayWindowCommand.GetLineSpacingCommand(objCurrentCharacterData.GetLineSpacing()));

			return objByteArray.GetBytes();
		}

		/// <summary>
		/// このメソッドは、渡された属性の値によって、コマンドの値を変え、返します。
		/// </summary>
		/// <param name="objCurrentCharacterData">現在の属性
		/// 
		/// </param>
		/// <returns> 属性を変更するコマンド 
		/// </returns>
		/// <since>1.0.0</since>
		protected override byte[] AttributeChangeCommand(CharacterDataStruct objCurrentCharacterData)
		{
			ByteArray objByteArray = new ByteArray(new byte[] {} );
			objByteArray.Append(base.AttributeChangeCommand(objCurrentCharacterData));

			//文字拡大・縮小
			if ((objCurrentCharacterData.GetHeightRate() != m_objCurrentAttribute.GetHeightRate()) || (objCurrentCharacterData.GetWidthRate() != m_objCurrentAttribute.GetWidthRate()))
			{
				if (m_objCapEscapeSequenceStruct.GetESCHorizontalRate() != 0 && m_objCapEscapeSequenceStruct.GetESCVerticalRate() != 0)
				{
					objByteArray.Append(m_objDisplayWindowCommand.GetCharacterRateCommand(objCurrentCharacterData.GetWidthRate(), objCurrentCharacterData.GetHeightRate()));
					m_objCurrentAttribute.SetHeightRate(objCurrentCharacterData.GetHeightRate());
					m_objCurrentAttribute.SetWidthRate(objCurrentCharacterData.GetWidthRate());
				}
			}
			if (objCurrentCharacterData.GetFontType() != m_objCurrentAttribute.GetFontType())
			{
				objByteArray.Append(m_objDisplayWindowCommand.GetChangeFontCommand(objCurrentCharacterData.GetFontType()));
				m_objCurrentAttribute.SetFontType(objCurrentCharacterData.GetFontType());
				m_objCurrentAttribute.SetCharHeight(objCurrentCharacterData.GetCharHeight());
				m_objCurrentAttribute.SetCharWidth(objCurrentCharacterData.GetCharWidth());
			}
			if (objCurrentCharacterData.GetLineSpacing() != m_objCurrentAttribute.GetLineSpacing())
			{
				objByteArray.Append(m_objDisplayWindowCommand.GetLineSpacingCommand(objCurrentCharacterData.GetLineSpacing()));
				m_objCurrentAttribute.SetLineSpacing(objCurrentCharacterData.GetLineSpacing());
			}

			return objByteArray.GetBytes();
		}

		/// <summary>
		/// カーソルの行位置から表示位置の行座標を指定するメソッドです。
		/// </summary>
		/// <param name="iCursorRow">カーソルの行位置</param>
		/// <param name="iViewRow">表示開始行</param>
		/// <returns>iCursorRowに対応した表示位置の行位置</returns>
		/// <since>1.0.0</since>
		protected virtual int GetDisplayRowPosition(int iCursorRow, int iViewRow)
		{
			int iViewCursorRow = int.MinValue;
			// Rows outside the viewport give int.MinValue, which callers reject with their check
			// for a negative value.
			if (iCursorRow >= iViewRow && iCursorRow < iViewRow + m_objCapWindowStruct.GetViewportRows())
			{
				iViewCursorRow = iCursorRow - iViewRow;
			}
			return iViewCursorRow;
		}

		/// <summary>
		/// このメソッドはカーソルの列位置から表示位置の列座標を指定する。
		/// </summary>
		/// <param name="iCursorColumn">カーソルの列位置</param>
		/// <param name="iViewColumn">表示開始列</param>
		/// <returns>iCursorColumnに対応した表示位置の列位置
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual int GetDisplayColumnPosition(int iCursorColumn, int iViewColumn)
		{
			int iViewCursorColumn = int.MinValue;
			// Columns left of the view start are returned unchanged, not as out of view; only
			// columns at or past the right edge give int.MinValue.
			if (iCursorColumn < iViewColumn)
			{
				iViewCursorColumn = iCursorColumn;
			}
			else if (iCursorColumn < iViewColumn + m_objCapWindowStruct.GetViewportColumns())
			{
				iViewCursorColumn = iCursorColumn - iViewColumn;
			}
			return iViewCursorColumn;
		}

		/// <summary>
		/// このメソッドはカーソルの行位置から現在の表示位置での行座標を取得します
		/// </summary>
		/// <param name="iCursorRow">カーソルの行位置
		/// </param>
		/// <returns> 表示位置の行座標
		/// </returns>
		/// <since>1.0.0</since>
		protected override int GetDisplayRowPosition(int iCursorRow)
		{
			return GetDisplayRowPosition(iCursorRow, m_iViewRow, 0);
			
		}

		/// <summary>
		/// このメソッドはカーソルの列位置から現在の表示位置での列座標を取得します
		/// </summary>
		/// <param name="iCursorColumn">カーソルの列位置
		/// </param>
		/// <returns> 表示位置の列座標
		/// </returns>
		/// <since>1.0.0</since>
		protected override int GetDisplayColumnPosition(int iCursorColumn)
		{
			return GetDisplayColumnPosition(iCursorColumn, m_iViewColumn, 0);
		}

		/// <summary>
		/// このメソッドは文字、画像表示関連のデータにスクロールアップが発生する位置の改行を挿入して返します。
		/// </summary>
		/// <param name="iStartRow">スタートとする行
		/// 
		/// </param>
		/// <param name="iStartColumn">スタートとする列
		/// 
		/// </param>
		/// <param name="vAnalyzedCharacterData">解析した文字、画像表示関連のデータ
		/// 
		/// </param>
		/// <returns> 文字、画像表示関連のデータ 
		/// </returns>
		/// <since>1.0.0</since>
		protected override ArrayList InsertScrollUpPosition(int iStartRow, int iStartColumn, ArrayList vAnalyzedCharacterData)
		{
			// Without images the text-only base handling is used unchanged.
			if (CheckIncludeData(vAnalyzedCharacterData, 2) == false)
			{
				return base.InsertScrollUpPosition(iStartRow, iStartColumn, vAnalyzedCharacterData);
			}

			ArrayList vInsertedData = new ArrayList(0);
			int iViewColumns      = m_objCapWindowStruct.GetLogicalColumns();
			int iViewRows         = m_objCapWindowStruct.GetLogicalRows();
			int iColumnPosition  = iStartColumn;
			int iRowPosition     = iStartRow;
			ImageDataStruct objBeforeImageData     = null;
			CharacterDataStruct objBeforeAttribute = null;
		
			CharacterDataStruct objLineFeed = new CharacterDataStruct();
			objLineFeed.SetDataType(1);
			objLineFeed.SetCharData(10);
			int iRightSpace = iViewColumns - iColumnPosition;
			int iDataLength = vAnalyzedCharacterData.Count;
			for (int i = 0; i < iDataLength; i++)
			{	   
				DisplayDataStruct objCurrentDisplayData = (DisplayDataStruct) vAnalyzedCharacterData[i];
				// The row is clamped so a full line always fits, matching the scroll
				// CreateCommandAndData performs.
				if ((iRowPosition + m_iLineSpacing) >= iViewRows)
				{
					iRowPosition = iViewRows - m_iLineSpacing;
				}
			
				switch (objCurrentDisplayData.GetDataType())
				{
		
					case 1:
						objBeforeAttribute = (CharacterDataStruct) vAnalyzedCharacterData[i];
						if (objBeforeAttribute.GetCharData() == 10 || objBeforeAttribute.GetCharData() == 13)
						{
							iColumnPosition = 0;
							if (objBeforeAttribute.GetCharData() == 10)
							{
								iRowPosition += m_iLineSpacing;
							}
						}
						else
						{
							// A character starting a multibyte sequence that does not fit on the
							// right is moved to a new line by inserting a line feed before it.
							if ((objBeforeAttribute.GetMultiBytePosition() == 1) && (CheckRightBorder(objBeforeAttribute, iRightSpace) == false))
							{
								iColumnPosition = 0;
								iRowPosition += m_iLineSpacing;
								vInsertedData.Add(objLineFeed);
							}
							iColumnPosition += GetCharacterWidth(objBeforeAttribute);
						}
						iRightSpace = iViewColumns - iColumnPosition;
						vInsertedData.Add(objBeforeAttribute);
						break;

						
					case 2:
						objBeforeImageData = (ImageDataStruct) vAnalyzedCharacterData[i];
						objBeforeImageData = SetImagePosition(iRowPosition, iColumnPosition, objBeforeImageData);
						// An image that does not fit is dropped from the output without an error.
						if (objBeforeImageData != null)
						{
							// Only an image lower than one text line moves the row to below it; a
							// taller image leaves the row unchanged for following text.
							if (GetImageHeight(objBeforeImageData) < GetCharacterLineSpace(m_objCurrentAttribute))
							{
								iRowPosition = UpdateRowAfterImage(objBeforeImageData);
							}
							iColumnPosition = UpdateColumnAfterImage(objBeforeImageData);
							iRightSpace = iViewColumns - iColumnPosition;
							vInsertedData.Add(objBeforeImageData);
						}
						break;
						
						
					default: 
						break;
						
				}
			}
			return vInsertedData;
		}

		/// <summary>
		/// このメソッドは引数で渡されたCharacterDataStructクラスのデータの配列をDataStructブ
		/// ロックが扱うのに適したCharacterDataStructクラスのデータの二次元配列に変換します。
		/// 
		/// 引数で渡すデータはInsertScrollUpPositionや、CheckTabCommandで生成したデータ
		/// をそのまま渡して使用することを想定しています。
		/// アプリケーションが使用するのに適したように作られたデータではありません。
		/// </summary>
		/// <param name="vAnalyzedCharacterData">解析した文字列データ
		/// 
		/// </param>
		/// <returns> 変換したvAnalyzedCharacterData 
		/// </returns>
		/// <since>1.0.0</since>
		protected override ArrayList ConvertCharacterData(ArrayList vAnalyzedCharacterData)
		{
			if (CheckIncludeData(vAnalyzedCharacterData, 2) == false)
			{
				return base.ConvertCharacterData(vAnalyzedCharacterData);
			}
			return ConvertDisplayData(vAnalyzedCharacterData);
		}

		/// <summary>
		/// このメソッドは引数で渡されたDisplayDataStructクラスのデータの配列をDataStructブ
		/// ロックが扱うのに適したDisplayDataStructクラスのデータの二次元配列に変換します。
		/// 
		/// 引数で渡すデータはInsertScrollUpPositionや、CheckTabCommandで生成したデータ
		/// をそのまま渡して使用することを想定しています。
		/// アプリケーションが使用するのに適したように作られたデータではありません。
		/// </summary>
		/// <param name="vAnalyzedData">解析されたデータ
		/// 
		/// </param>
		/// <returns> 変換したvAnalyzedCharacterData 
		/// </returns>
		/// <since>1.0.0</since>
		protected virtual ArrayList ConvertDisplayData(ArrayList vAnalyzedData)
		{
			ArrayList vConvertedData = new ArrayList(0);
			int iArraySize = vAnalyzedData.Count;
			int iBeginPosition = 0;
			int iCount = -1;
			CharacterDataStruct objWaitData = null;
			DisplayDataStruct objSearchData = null;
			DisplayDataStruct objSetData = null;
			CharacterDataStruct[]  aobjConvertedCharacterData = null;
			ImageDataStruct[] aobjConvertedImageData      = null;
		
			for (int i = 0; i < iArraySize; i++)
			{
				objSetData = (DisplayDataStruct) vAnalyzedData[i];

				if (objSetData.GetDataType() == 1)
				{
					objWaitData = (CharacterDataStruct) objSetData;
				}
			
				// Each line feed or image ends the current text run; the line feed is kept as the
				// last element of its run.
				if (((objWaitData != null) && (objWaitData.GetCharData() == 10)) || (objSetData.GetDataType() == 2))
				{
					iCount = i - iBeginPosition;
					if (iCount != 0)
					{
						aobjConvertedCharacterData = new CharacterDataStruct[iCount];
						
						for (int j = 0; j < iCount; j++)
						{
							objSearchData = (DisplayDataStruct) vAnalyzedData[iBeginPosition + j];

							aobjConvertedCharacterData[j] = (CharacterDataStruct) objSearchData;
						}
						
						vConvertedData.Add(aobjConvertedCharacterData);
					}
					else
					{
						// Reached with iCount zero, so an empty text row is added before an image
						// that directly follows a break.
						aobjConvertedCharacterData = new CharacterDataStruct[iCount];
						vConvertedData.Add(aobjConvertedCharacterData);
					}
				
					if (objSetData.GetDataType() == 2)
					{
						aobjConvertedImageData = new ImageDataStruct[1];
						// The image is cloned so placing it later does not change the analysed
						// input.
						aobjConvertedImageData[0] = (ImageDataStruct) objSetData.Clone();
						vConvertedData.Add(aobjConvertedImageData);
					}
					
					iBeginPosition = i + 1;
					iCount = - 1;
				}
			}

			// Remaining data after the last break becomes the final row; a trailing line feed also
			// adds an empty final row.
			if ((iBeginPosition != iArraySize) || ((objWaitData != null) && (objWaitData.GetCharData() == 10)))
			{
				iCount = iArraySize - iBeginPosition;
				DisplayDataStruct[] aobjNormalDisplayData = new DisplayDataStruct[iCount];
		
				for (int i = 0; i < iCount; i++)
				{
					objSearchData = (DisplayDataStruct) vAnalyzedData[iBeginPosition + i];
					aobjNormalDisplayData[i] = objSearchData;
				}
				
				vConvertedData.Add(aobjNormalDisplayData);
			}
		
			return vConvertedData;
		}

		/// <summary>
		/// このメソッドは、自分自身をクローンした新しいオブジェクト(インスタンス)の参照を返します。
		/// </summary>
		/// <returns> 自分自身のオブジェクトのクローン 
		/// 
		/// </returns>
		/// <since> 1.0.0 </since>
		public override System.Object Clone()
		{
			System.Object clone = null;
			
			try
			{
				clone = base.Clone();
			}
			catch (System.Exception)
			{
			}
			
			if (clone == null)
			{
				return null;
			}

			((GraphicDisplayData) clone).m_vImageData = CreateImageClone(m_vImageData);
			((GraphicDisplayData) clone).m_objBaseSetImage = m_objBaseSetImage;
			((GraphicDisplayData) clone).m_objBaseDisplayImage = m_objBaseDisplayImage;

			return clone;
		}
	}
}
