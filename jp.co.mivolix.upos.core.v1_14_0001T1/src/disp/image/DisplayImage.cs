/*
 * Registers display images under numbers counted up from 256 and builds display commands for them.
 * DisplayBitmap converts a file into the work slot using the current number, and SaveWorkImage
 * stores it and advances the number. GetDisplayCommand crops a saved or pending image with
 * CreateCommandData and wraps the result in a DisplayImageCommand frame. DeleteAllBitmap drops
 * every image and resets the counter to 256.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	/// <summary>表示画像を扱うクラス</summary>
	public class DisplayImage:CommonImage, BaseDisplayImage
	{
		/// <summary>表示画像の登録ビットマップ番号（256〜999）</summary>
		protected internal int m_iImageNumber = DisplayImageConst.IMAGE_DISPLAYBMP_BASENO;
		
		/// <summary> 表示される外字出力可能文字のコーディングデータを返す。</summary>
		/// <param name="iImageNumber">登録ビットマップ番号
		/// </param>
		/// <param name="iX">横方向の先頭位置
		/// </param>
		/// <param name="iY">縦方向の先頭位置
		/// </param>
		/// <param name="iWidth">出力する外字の横幅
		/// </param>
		/// <param name="iHeight">出力する外字の縦幅
		/// </param>
		/// <returns> 出力する外字のデータ
		/// </returns>
		/// <since> 1.0
		/// </since>
		public override byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			
			lock (this)
			{
				
				RegistrationImageStruct objImage = null;
				objImage = SearchImage(iImageNumber);
				
				if (objImage == null)
				{
					
					throw new IllegalParameterException(1004, "iImageNumber");
				}
				
				if (iX < 0)
				{
					
					throw new IllegalParameterException(1004, "iX");
				}
				if (iY < 0)
				{
					
					throw new IllegalParameterException(1004, "iY");
				}
				
				// The requested window must lie inside the image. With width 128 and iX 100, an
				// iWidth of 28 passes and 29 throws; height is checked the same way.
				if (iWidth <= 0 || (iX + iWidth) > objImage.GetImageWidth())
				{
					
					throw new IllegalParameterException(1004, "iWidth");
				}
				
				if (iHeight <= 0 || (iY + iHeight) > objImage.GetImageHeight())
				{
					
					throw new IllegalParameterException(1004, "iHeight");
				}
				
				// The cropped column data is then framed together with its width and height.
				byte[] abyInputData = CreateCommandData(objImage, iX, iY, iWidth, iHeight);
				return m_objCommand.CreateDisplayImageCommand(iWidth, iHeight, abyInputData);
				
			}
		}
		
		/// <summary> 
		/// 指定されたビットマップ画像を、表示の位置・幅・配置情報に従って登録する。</summary>
		/// <param name="strFileName">ビットマップファイル名
		/// </param>
		/// <param name="iWidth">登録する外字の横幅
		/// </param>
		/// <param name="iAlignmentX">拡大縮小後の横方向配置
		/// </param>
		/// <param name="iAlignmentY">拡大縮小後の縦方向配置
		/// </param>
		/// <returns> 採番した画像番号
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual int DisplayBitmap(System.String strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			lock (this)
			{
				if (strFileName == null)
				{
					
					throw new IllegalParameterException(1004, "strFileName");
				}
				
				if (strFileName.Equals(""))
				{
					
					throw new IllegalParameterException(1004, "strFileName");
				}
				
				RegistrationImageStruct objImage = null;
				objImage = CreateRegistrationImage(strFileName, iWidth, iAlignmentX, iAlignmentY);
				// The number is not advanced here, so repeated calls without SaveWorkImage reuse
				// it and replace the pending image.
				objImage.SetImageNumber(m_iImageNumber);
				m_objWorkImage = objImage;
				
				return m_iImageNumber;
			}
		}
		
		/// <summary>WorkImageを保管する。</summary>
		/// <since> 1.0
		/// </since>
		public override void  SaveWorkImage()
		{
			lock (this)
			{
				// The counter advances only when an image was actually stored, so a save with
				// nothing pending keeps the next number unchanged.
				if (m_objWorkImage != null)
				{
					base.SaveWorkImage();
					m_iImageNumber++;
				}
			}
		}
		
		
		/// <summary>すべての外字を削除する。</summary>
		/// <since> 1.0
		/// </since>
		public override void  DeleteAllBitmap()
		{
			lock (this)
			{
				base.DeleteAllBitmap();
				// Numbering starts again at 256 once everything is deleted.
				ResetImageNumber();
			}
		}
		
		/// <summary>画像番号をリセットする。</summary>
		/// <since> 1.0
		/// </since>
		protected internal virtual void  ResetImageNumber()
		{
			m_iImageNumber = DisplayImageConst.IMAGE_DISPLAYBMP_BASENO;
		}
		
		/// <summary>出力する外字のコーディングデータを作成する。</summary>
		/// <param name="objImage">登録画像データ
		/// </param>
		/// <param name="iX">横方向の先頭位置
		/// </param>
		/// <param name="iY">縦方向の先頭位置
		/// </param>
		/// <param name="iWidth">出力する外字の横幅
		/// </param>
		/// <param name="iHeight">出力する外字の縦幅
		/// </param>
		/// <returns> 出力する外字のデータ
		/// </returns>
		/// <since> 1.0
		/// </since>
		protected internal virtual byte[] CreateCommandData(RegistrationImageStruct objImage, int iX, int iY, int iWidth, int iHeight)
		{
			
			// Column data is handled one column at a time, with ceil(height/8) bytes per column
			// and the top dot in the high bit. iAddHeight is that byte count for the output, e.g.
			// iHeight 10 gives 2.
			int iAddHeight = (iHeight + 7) / 8;
			
			//画像の高さの値（出力する外字列のサイズを算出）
			int iImageHeight = (objImage.GetImageHeight() + 7) / 8;
			
			//登録画像の画像データ
			byte[] abyImage = objImage.GetColumnImageData();
			//処理後の出力データ
			byte[] abyBuffer = new byte[iAddHeight * iWidth];
			
			byte[] abyBase = new byte[]{0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01};
			
			//一時的な出力データの位置
			int iBufferIndex = 0;
			//一時的な登録画像の位置
			int iImageIndex = 0;
			
			// Offset of the current source column: (i + iX) times the source bytes per column.
			int iImageIndex2 = 0;
			//一列ごとに変換を行う
			for (int i = 0; i < iWidth; i++)
			{
				//登録画像上の列の先頭位置
				iImageIndex2 = (i + iX) * iImageHeight;
				
				// Output column i starts at i * iAddHeight.
				iBufferIndex = i * iAddHeight;
				//1ドットごとに変換を行う
				for (int j = 0; j < iHeight; j++)
				{
					// Source row j + iY selects byte (j+iY)/8 with mask abyBase[(j+iY)%8], and the
					// dot is written at output row j. Example: image height 20 (3 bytes per
					// column) and iY 5. Row j 4 reads source row 9, which is byte 1 with mask
					// 0x40, and sets output byte 0 with mask 0x08.
					iImageIndex = (j + iY) / 8;
					
					//該当するドットが立っている場合
					if ((abyImage[iImageIndex2 + iImageIndex] & abyBase[(j + iY) % 8]) != 0)
					{
						iImageIndex = j / 8;
						//高さの値に合わせて出力データを作成
						abyBuffer[iBufferIndex + iImageIndex] |= abyBase[j % 8];
					}
				}
			}
			
			// Bits below iHeight in the last byte of each column stay zero, because a new byte
			// array starts zeroed.
			return abyBuffer;
		}
	}
}
