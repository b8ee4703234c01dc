/*
 * Manages images downloaded to the display device, registered under numbers 1 to 100. SetBitmap
 * converts a file, checks that the total data fits m_iMaxBufferSize and places the result in the
 * work slot. GetDownloadCommand packs the saved images and the work image into one function 2
 * command, and UpdateNumber assigns device numbers in that same order. GetDisplayCommand emits a
 * function 3 show command that uses the device number, and the inherited SaveWorkImage moves the
 * work image into the list.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.image
{
	using System;
	using System.IO;
	using IllegalParameterException = jp.co.mivolix.uposcommon.IllegalParameterException;
	
	/// <summary>ダウンロード画像を扱うクラス</summary>
	public class SetImage:CommonImage, BaseSetImage
	{
		
		/// <summary>表示装置のワーク画像が格納出来る最大サイズ</summary>
		protected internal int m_iMaxBufferSize = 4096;
		
		/// <summary>ワーク画像が格納出来る最大サイズの値を設定する。</summary>
		/// <param name="iSize">ワーク画像のサイズ
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetMaxBufferSize(int iSize)
		{
			lock (this)
			{
				// There is no range check. CheckDownloadBuffer compares later registrations
				// against this value; images already registered are not checked again.
				m_iMaxBufferSize = iSize;
			}
		}
		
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
				// The cast holds because CreateRegistrationInstance is overridden to make
				// DownloadImageStruct records.
				DownloadImageStruct objImage = (DownloadImageStruct) SearchImage(iImageNumber);
				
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
				
				// The bound allows one dot past the image size: with width 100 and iX 0, an iWidth
				// of 101 passes and 102 throws. Height works the same way.
				if (iWidth <= 0 || (iX + iWidth) > (objImage.GetImageWidth() + 1))
				{
					
					throw new IllegalParameterException(1004, "iWidth");
				}
				
				if (iHeight <= 0 || (iY + iHeight) > (objImage.GetImageHeight() + 1))
				{
					
					throw new IllegalParameterException(1004, "iHeight");
				}
				
				// The command refers to the image by its device number from UpdateNumber, not by
				// its registration number.
				int iBitmapNumber = objImage.GetDeviceNumber();
				
				return m_objCommand.CreateShowImageCommand(iBitmapNumber, iX, iY, iWidth, iHeight);
			}
		}
		
		/// <summary>ダウンロードコマンドを取得する。</summary>
		/// <returns> ダウンロードコマンド
		/// </returns>
		/// <since> 1.0
		/// </since>
		public virtual byte[] GetDownloadCommand()
		{
			
			lock (this)
			{
				int iSize = 0;
				
				if (m_vImage != null)
				{
					iSize = m_vImage.Count;
				}
				
				// With no work image the marker stays 0, which matches no saved number because
				// SetBitmap only stores numbers 1 to 100.
				int iWorkImageNumber = 0;
				
				if (m_objWorkImage != null)
				{
					iWorkImageNumber = m_objWorkImage.GetImageNumber();
				}
				
				int iCount = 0;
				
				System.IO.MemoryStream objOutStream = new System.IO.MemoryStream();
				RegistrationImageStruct objImage = null;
				
				// A saved entry with the work image's number is skipped, because the work image
				// replaces it and is written last.
				for (int i = 0; i < iSize; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					
					//ワーク画像の画像番号と同じものはダウンロードはしない
					if (objImage.GetImageNumber() != iWorkImageNumber)
					{
						CreateCommandDataAndAddStream(objImage, objOutStream);
						iCount++;
					}
				}
				
				if (m_objWorkImage != null)
				{
					CreateCommandDataAndAddStream(m_objWorkImage, objOutStream);
					iCount++;
				}
				
				byte[] abyCommand = new byte[0];
				
				// With nothing to send, the result is an empty array rather than a frame with a
				// zero count.
				if (iCount != 0)
				{
					abyCommand = m_objCommand.CreateDownloadImageCommand(iCount, objOutStream.ToArray());
				}
				
				try
				{
					
					objOutStream.Close();
				}
				catch (System.IO.IOException)
				{
				}
				objOutStream = null;
				
				return abyCommand;
			}
		}
		
		/// <summary>登録画像の装置上の番号を振り直す。</summary>
		/// <since> 1.0
		/// </since>
		public virtual void  UpdateNumber()
		{
			
			lock (this)
			{
				// Device numbers start at 1 and follow the order in which GetDownloadCommand
				// writes images: saved entries except the one the work image replaces, then the
				// work image. Example: saved images 5 and 9 with work image 9 give 5→1 and work→2.
				int iBitmapNumber = 1;
				
				int iWorkImageNumber = 0;
				
				if (m_objWorkImage != null)
				{
					iWorkImageNumber = m_objWorkImage.GetImageNumber();
				}
				
				DownloadImageStruct objImage = null;
				
				if (m_vImage != null)
				{
					int iSize = m_vImage.Count;
					for (int i = 0; i < iSize; i++)
					{
						objImage = (DownloadImageStruct) m_vImage[i];
						
						if (iWorkImageNumber != objImage.GetImageNumber())
						{
							objImage.SetDeviceNumber(iBitmapNumber);
							iBitmapNumber++;
						}
					}
				}
				
				if (m_objWorkImage != null)
				{
					((DownloadImageStruct) m_objWorkImage).SetDeviceNumber(iBitmapNumber);
				}
			}
		}
		
		/// <summary>外字情報を外字登録情報にセットする。</summary>
		/// <param name="iBitmapNumber">登録するビットマップ番号
		/// </param>
		/// <param name="strFileName">ビットマップのファイル名
		/// </param>
		/// <param name="iWidth">登録する外字の横幅
		/// </param>
		/// <param name="iAlignmentX">表示領域に対する外字の横方向配置
		/// </param>
		/// <param name="iAlignmentY">表示領域に対する外字の縦方向配置
		/// </param>
		/// <since> 1.0
		/// </since>
		public virtual void  SetBitmap(int iBitmapNumber, System.String strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			lock (this)
			{
				// Registration numbers must be 1 to 100, so 0 and 101 throw.
				if (iBitmapNumber <= 0 || 100 < iBitmapNumber)
				{
					
					throw new IllegalParameterException(1004, "iBitmapNumber");
				}
				
				if (strFileName == null)
				{
					
					throw new IllegalParameterException(1004, "strFileName");
				}
				
				//ファイル名が空文字列の場合は、該当する登録情報を削除する
				if (strFileName.Equals(""))
				{
					
					// Only a saved entry with this number is removed; a pending work image is left
					// in place.
					DeleteBitmap(iBitmapNumber);
					return ;
				}
				
				DownloadImageStruct objImage = null;
				// The cast holds because CreateRegistrationInstance is overridden in this class.
				objImage = (DownloadImageStruct) CreateRegistrationImage(strFileName, iWidth, iAlignmentX, iAlignmentY);
				
				objImage.SetImageNumber(iBitmapNumber);
				
				//外字登録サイズのチェック（Work領域も含む）
				CheckDownloadBuffer(objImage);
				
				// The new image replaces any earlier pending one and enters the list only when
				// SaveWorkImage runs.
				m_objWorkImage = objImage;
			}
		}
		
		/// <summary> 外字登録クラスを作成して返す。（オーバーライド用）</summary>
		/// <returns> 外字登録クラス
		/// </returns>
		/// <since> 1.0
		/// </since>
		protected internal override RegistrationImageStruct CreateRegistrationInstance()
		{
			return new DownloadImageStruct();
		}
		
		/// <summary>ストリームにデータを書き込む。</summary>
		/// <param name="objImage">登録データ
		/// </param>
		/// <param name="objStream">登録データを書き込むストリームオブジェクト
		/// </param>
		/// <since> 1.0
		/// </since>
		protected internal virtual void  CreateCommandDataAndAddStream(RegistrationImageStruct objImage, System.IO.MemoryStream objStream)
		{
			int iHeight = 0;
			int iWidth = 0;
			byte[] abyMacro = new byte[4];
			
			iWidth = objImage.GetImageWidth();
			iHeight = objImage.GetImageHeight();
			
			// Each image is preceded by its width and height, each 16 bits low byte first; e.g.
			// width 300 and height 32 give 0x2C, 0x01, 0x20, 0x00.
			abyMacro[0] = (byte) ((iWidth) & (0x00ff));
			abyMacro[1] = (byte) ((iWidth >> 8) & (0x00ff));
			abyMacro[2] = (byte) ((iHeight) & (0x00ff));
			abyMacro[3] = (byte) ((iHeight >> 8) & (0x00ff));
			
			try
			{
				
				objStream.Write(abyMacro, 0, abyMacro.Length);
				
				byte[] abyImage = objImage.GetColumnImageData();
				
				objStream.Write(abyImage, 0, abyImage.Length);
			}
			catch (System.IO.IOException)
			{
			}
		}
		
		/// <summary>登録サイズチェック</summary>
		/// <param name="objNewImage">登録情報
		/// </param>
		/// <since> 1.0
		/// </since>
		protected internal virtual void  CheckDownloadBuffer(RegistrationImageStruct objNewImage)
		{
			int iSize = 0;
			if (m_vImage != null)
			{
				RegistrationImageStruct objImage = null;
				int iCount = m_vImage.Count;
				
				//全体のサイズを算出する
				for (int i = 0; i < iCount; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					// An entry with the new image's number is left out, since the new image will
					// replace it. With the default 4096, saved images 1 (1000 bytes) and 2 (2000
					// bytes) plus a new image 2 of 2500 bytes total 3500 and pass. A new image 3
					// of 1500 bytes would total 4500 and throw IMAGE_E_BUFFER_FULL.
					if (objImage.GetImageNumber() != objNewImage.GetImageNumber())
					{
						iSize += objImage.GetColumnImageData().Length;
					}
				}
			}
			
			iSize += objNewImage.GetColumnImageData().Length;
			
			if (iSize > m_iMaxBufferSize)
			{
				
				throw new DisplayImageException(DisplayImageConst.IMAGE_E_BUFFER_FULL, DisplayImageErrorStringConst.ERROR_STR_IMG_BUFFER_FULL);
			}
		}
	}
}
