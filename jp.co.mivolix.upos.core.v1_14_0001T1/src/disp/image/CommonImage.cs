/*
 * Holds bitmap registrations for a display. CreateRegistrationImage validates the parameters and
 * turns a bitmap file into column data through the BaseSetBitmap object made in InitInstance.
 * Subclasses put the result in the single work slot m_objWorkImage, and SaveWorkImage moves it
 * into the list m_vImage, replacing any entry with the same image number. SearchImage looks in the
 * work slot first, then in the list. Every state change runs under lock(this), which is
 * re-entrant, so SaveWorkImage can call DeleteBitmap and ClearWorkImage while it holds the lock.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	using System;
	using System.Collections;
	using jp.co.mivolix.uposcommon.util.XML;
	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	/// <summary>表示装置ダウンロードデータと表示データを扱う継承クラス</summary>
	public abstract class CommonImage
	{
		/// <summary>
		/// Converter from a bitmap file to column data; it is null until InitInstance and again
		/// after DestroyInstance, so CreateRegistrationImage needs InitInstance to have run first.
		/// </summary>
		protected internal jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.BaseSetBitmap m_objImage;
		/// <summary>
		/// Pending registration that is not yet in the list; SearchImage returns it ahead of a
		/// saved entry with the same number.
		/// </summary>
		protected internal RegistrationImageStruct m_objWorkImage;
		/// <summary>
		/// Saved registrations; SaveWorkImage creates the list when first needed and
		/// DeleteAllBitmap sets it back to null, so every reader checks for null first.
		/// </summary>
		protected internal System.Collections.ArrayList m_vImage;
		protected internal DisplayImageCommand m_objCommand;
		/// <summary>
		/// Size limits seeded into the ImageDataStruct passed to CheckImage: 1024 dots wide and 64
		/// dots high.
		/// </summary>
		protected internal int m_iMaxWidth = 1024;
		protected internal int m_iMaxHeight = 64;
		
		/// <summary>登録画像の表示コマンドを返す。</summary>
		/// <param name="iImageNumber">登録ビットマップ番号
		/// </param>
		/// <param name="iX">横方向の先頭位置
		/// </param>
		/// <param name="iY">縦方向の先頭位置
		/// </param>
		/// <param name="iWidth">出力する横幅
		/// </param>
		/// <param name="iHeight">出力する縦幅
		/// </param>
		/// <returns> 表示コマンド
		/// </returns>
		public abstract byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight);
		
		/// <summary>画像登録クラスを作成し、初期化する。</summary>
		/// <param name="objDeviceInfo">
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  InitInstance(BaseXMLDeviceInfo objDeviceInfo)
		{
			ImageControlFactory objFactory = null;
			// Both the command builder and the converter are replaced on each call; the factory
			// picks the BaseSetBitmap implementation from the device info.
			m_objCommand = new DisplayImageCommand();
			objFactory = new jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.ImageControlFactory();
			m_objImage = objFactory.CreateSetBitmap(objDeviceInfo);
		}
		
		/// <summary>画像登録クラスを破棄する。</summary>
		/// <since> 1.0
		/// </since>
		public virtual void  DestroyInstance()
		{
			// DeleteAllBitmap is virtual, so a subclass override also runs on destroy, e.g.
			// DisplayImage resets its number counter there.
			DeleteAllBitmap();
			
			m_objImage = null;
			m_objCommand = null;
		}
		
		/// <summary>指定された画像番号と一致する情報を登録情報の中から探す。</summary>
		/// <param name="iImageNumber">検索する画像番号
		/// </param>
		/// <returns> 検索した画像の登録情報
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual RegistrationImageStruct SearchImage(int iImageNumber)
		{
			lock (this)
			{
				// The work slot is checked first, so a pending image shadows a saved one with the
				// same number.
				if (m_objWorkImage != null && m_objWorkImage.GetImageNumber() == iImageNumber)
				{
					return m_objWorkImage;
				}
				
				if (m_vImage == null)
				{
					return null;
				}
				
				RegistrationImageStruct objImage = null;
				int iCount = m_vImage.Count;
				for (int i = 0; i < iCount; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					if (objImage.GetImageNumber() == iImageNumber)
					{
						break;
					}
					
					// objImage is reset after each miss, so a scan that finds nothing returns null
					// rather than the last entry it looked at.
					objImage = null;
				}
				
				return objImage;
			}
		}
		
		/// <summary>指定された画像番号と一致する情報を登録情報の中から探して削除する。</summary>
		/// <param name="iImageNumber">削除する画像番号
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  DeleteBitmap(int iImageNumber)
		{
			lock (this)
			{
				if (m_vImage == null)
				{
					return ;
				}
				
				int iSize = m_vImage.Count;
				// Only the first match is removed. SaveWorkImage deletes before it adds, so that
				// path keeps at most one entry per number. Returning right after RemoveAt also
				// stops the loop from using a count that is now one too high.
				for (int i = 0; i < iSize; i++)
				{
					if (((RegistrationImageStruct) m_vImage[i]).GetImageNumber() == iImageNumber)
					{
						m_vImage.RemoveAt(i);
						return ;
					}
				}
			}
		}
		
		/// <summary>すべての外字を削除する。</summary>
		/// <since> 1.0
		/// </since>
		public virtual void  DeleteAllBitmap()
		{
			lock (this)
			{
				if (m_vImage == null)
				{
					return ;
				}
				
				// The list is emptied and dropped; the next SaveWorkImage creates a new one.
				m_vImage.RemoveRange(0, m_vImage.Count);
				m_vImage = null;
			}
		}
		
		
		
		/// <summary>WorkImageをリストに保管する。</summary>
		/// <since> 1.0
		/// </since>
		public virtual void  SaveWorkImage()
		{
			lock (this)
			{
				// With nothing pending, the list is left as it is.
				if (m_objWorkImage == null)
				{
					return ;
				}
				
				if (m_vImage == null)
				{
					m_vImage = new System.Collections.ArrayList(10);
				}
				
				//同じ画像番号の登録情報を置き換える。
				DeleteBitmap(m_objWorkImage.GetImageNumber());
				m_vImage.Add(m_objWorkImage);
				
				// The work slot is cleared after the save, so SearchImage then finds the entry in
				// the list instead.
				ClearWorkImage();
			}
		}
		
		/// <summary>WorkImageを削除する</summary>
		/// <since> 1.0
		/// </since>
		public virtual void  ClearWorkImage()
		{
			lock (this)
			{
				m_objWorkImage = null;
			}
		}
		
		/// <summary>画像ビットマップデータから登録データを生成する。</summary>
		/// <param name="strFileName">ビットマップファイル名
		/// </param>
		/// <param name="iWidth">登録する外字の横幅
		/// </param>
		/// <param name="iAlignmentX">拡大縮小後の横方向配置
		/// </param>
		/// <param name="iAlignmentY">拡大縮小後の縦方向配置
		/// </param>
		/// <returns> 登録データ
		/// </returns>
		/// <since> 1.0
		/// </since>
		protected internal virtual RegistrationImageStruct CreateRegistrationImage(System.String strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			RegistrationImageStruct objImage = CreateRegistrationInstance();
			
			ImageDataStruct objImageSize = null;
			ImageCommandStruct objImageCommand = null;
			int iWorkWidth = iWidth;
			
			// IMAGE_WIDTH_ASIS (-11) passes through to CheckImage unchanged. Zero and every other
			// negative width is rejected with code 1004, so -1 throws while 200 passes.
			if (iWidth == DisplayImageConst.IMAGE_WIDTH_ASIS)
			{
				iWorkWidth = DisplayImageConst.IMAGE_WIDTH_ASIS;
			}
			else if (iWidth <= 0)
			{
				
				throw new IllegalParameterException(1004, "iWidth");
			}
			
			// The alignment checks accept the named constants or any value of 0 or more; see
			// CheckAlignmentX.
			if (!CheckAlignmentX(iAlignmentX))
			{
				
				throw new IllegalParameterException(1004, "iAlignmentX");
			}
			
			if (!CheckAlignmentY(iAlignmentY))
			{
				
				throw new IllegalParameterException(1004, "iAlignmentY");
			}
			
			// Seeded with the size limits, then read back after the converter calls to give the
			// registered width and height.
			objImageSize = new ImageDataStruct(m_iMaxWidth, m_iMaxHeight);
			
			objImageCommand = new ImageCommandStruct();
			
			objImageCommand.SetCommandType(1);
			
			byte[] abyData = null;
			
			// All three converter calls use slot 1. The column data returned by GetPrintingCommand
			// becomes the registration's image data.
			try
			{
				
				m_objImage.CheckImage(1, strFileName, iWorkWidth, - 1, objImageSize, objImageCommand);
				
				m_objImage.SetSetBitmap(1, objImageCommand);
				
				abyData = m_objImage.GetPrintingCommand(1, 1);
			}
			catch (jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image.PrinterImageException e)
			{
				// Converter errors are mapped to display codes. 109 gives IMAGE_E_NOEXIST, 106
				// with extended 1004 gives IMAGE_E_BAD_PARAM_WIDTH, extended 207 gives
				// IMAGE_E_BADFORMAT, extended 206 gives IMAGE_E_TOOBIG, and anything else gives
				// code 0. The original exception is kept as the inner one.
				if (e.GetErrorCode() == 109)
				{
					throw new DisplayImageException(DisplayImageConst.IMAGE_E_NOEXIST, e.GetMessage(), e);
				}
				else if (e.GetErrorCode() == 106 && e.GetErrorCodeExtended() == 1004)
				{
					throw new DisplayImageException(DisplayImageConst.IMAGE_E_BAD_PARAM_WIDTH, e.GetMessage(), e);
				}
				
				if (e.GetErrorCodeExtended() == 207)
				{
					throw new DisplayImageException(DisplayImageConst.IMAGE_E_BADFORMAT, e.GetMessage(), e);
				}
				else if (e.GetErrorCodeExtended() == 206)
				{
					throw new DisplayImageException(DisplayImageConst.IMAGE_E_TOOBIG, e.GetMessage(), e);
				}
				
				throw new DisplayImageException(0, e.GetMessage(), e);
			}
			catch (jp.co.mivolix.uposcommon.IllegalParameterException e)
			{
				// Parameter errors from the converter pass through as they are, without wrapping.
				throw e;
			}
			// The alignments are stored as given; nothing here applies them to the data.
			objImage.SetAlignmentX(iAlignmentX);
			objImage.SetAlignmentY(iAlignmentY);
			objImage.SetColumnImageData(abyData);
			objImage.SetImageHeight(objImageSize.GetImageHeight());
			objImage.SetImageWidth(objImageSize.GetImageWidth());
			
			return objImage;
		}
		
		/// <summary>
		/// Hook that chooses the record type; SetImage returns DownloadImageStruct here, so its
		/// casts of registrations succeed.
		/// </summary>
		protected internal virtual RegistrationImageStruct CreateRegistrationInstance()
		{
			return new RegistrationImageStruct();
		}
		
		/// <summary>外字登録クラスの横方向位置パラメタをチェックする。</summary>
		/// <param name="iAlignment">配置
		/// </param>
		/// <returns> true: 正常な値, false: 異常な値
		/// </returns>
		/// <since> 1.0
		/// </since>
		protected internal virtual bool CheckAlignmentX(int iAlignment)
		{
			bool bRet = true;
			
			// A value fails only when it is negative and is not LEFT (-1), RIGHT (-3) or CENTER
			// (-2): -2 and 7 pass, while -5 fails.
			if (iAlignment != DisplayImageConst.IMAGE_ALIGNMENT_LEFT && iAlignment != DisplayImageConst.IMAGE_ALIGNMENT_RIGHT && iAlignment != DisplayImageConst.IMAGE_ALIGNMENT_CENTER && iAlignment < 0)
			{
				bRet = false;
			}
			
			return bRet;
		}
		
		
		/// <summary>外字登録クラスの縦方向位置パラメタをチェックする。</summary>
		/// <param name="iAlignment">配置
		/// </param>
		/// <returns> true: 正常な値, false: 異常な値
		/// </returns>
		/// <since> 1.0
		/// </since>
		protected internal virtual bool CheckAlignmentY(int iAlignment)
		{
			bool bRet = true;
			
			// Same rule with TOP (-1), BOTTOM (-3) and CENTER (-2): -4 fails and 0 passes.
			if (iAlignment != DisplayImageConst.IMAGE_ALIGNMENT_TOP && iAlignment != DisplayImageConst.IMAGE_ALIGNMENT_BOTTOM && iAlignment != DisplayImageConst.IMAGE_ALIGNMENT_CENTER && iAlignment < 0)
			{
				bRet = false;
			}
			
			return bRet;
		}
	}
}
