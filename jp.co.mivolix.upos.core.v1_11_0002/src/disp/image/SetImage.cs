/*
 * Manages the bitmaps registered for a display, using the inherited image list m_vImage and a
 * pending work image, and builds the device commands to download and show them. SetBitmap builds a
 * DownloadImageStruct from a file, checks that the total column data fits m_iMaxBufferSize, and
 * makes it the work image. UpdateNumber assigns device numbers and GetDownloadCommand packs image
 * records in the same order: list entries in list order, skipping any entry with the work image's
 * number, then the work image last. GetDisplayCommand reads the device number of a stored image.
 * Every public method locks on this instance.
 */
using System;
using System.IO;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
	/// <summary>
	/// ビットマップ登録クラス.
	/// </summary>
	/// <version> 1.0 </version>
	public class SetImage : CommonImage, BaseSetImage
	{
		/// <summary>
		/// ダウンロードビットマップ用バッファサイズ
		/// </summary>
		protected int m_iMaxBufferSize = 4096;
		
		// ************************************************************************
		// 
		// 概要   : コンストラクタ.
		// 引数   : なし
		// 戻り値 : なし
		// 
		// 説明   : 初期化処理
		// ------------------------------------------------------------------------
		public SetImage()
		{
		}
		
		// ************************************************************************
		// 
		// 概要   : ダウンロードビットマップ用バッファサイズを設定する.
		// 引数   : iSize - サイズ
		// 
		// 戻り値 : なし
		// 
		// 説明   : なし
		// ------------------------------------------------------------------------
		public virtual void  SetMaxBufferSize(int iSize)
		{
			// The lock stops the limit from changing while SetBitmap is checking against it.
			lock (this)
			{
				m_iMaxBufferSize = iSize;
			}
		}
		
		/// <summary>
		/// 表示する為のデータ（表示器固有のコマンド）を取得します
		/// </summary>
		/// <param name="iImageNumber">イメージ番号</param>
		/// <param name="iX">X座標</param>
		/// <param name="iY">Y座標</param>
		/// <param name="iWidth">表示する幅</param>
		/// <param name="iHeight">表示する高さ</param>
		/// <returns> 表示データ</returns>
		/// <since>1.6</since>
		public override byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			byte[] abyCommand;
			int iDeviceNumber;
			DownloadImageStruct objDownloadedImage;
			
			lock (this)
			{
				
				// An image number that is not registered raises error 1004 naming iImageNumber.
				objDownloadedImage = (DownloadImageStruct) SearchImage(iImageNumber);
				if (objDownloadedImage == null)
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
				// The width must be positive, and iX plus iWidth may be at most the image width
				// plus 1. For example, with an image width of 100 and iX of 10, an iWidth of 91
				// passes (101) and 92 is rejected (102).
				if ((iWidth <= 0) || (iX + iWidth) > (objDownloadedImage.GetImageWidth() + 1))
				{
					//iXの座標も考慮する
					throw new IllegalParameterException(1004, "iWidth");
				}
				// The same rule applies vertically, using iY, iHeight and the image height.
				if ((iHeight <= 0) || (iY + iHeight) > (objDownloadedImage.GetImageHeight() + 1))
				{
					//iYの座標も考慮する
					throw new IllegalParameterException(1004, "iHeight");
				}
				// The command uses the number assigned by UpdateNumber, not the registration
				// number.
				iDeviceNumber = objDownloadedImage.GetDeviceNumber();
				abyCommand = m_objCommand.CreateShowImageCommand(iDeviceNumber, iX, iY, iWidth, iHeight);
			}
			return abyCommand;
		}
		
		/// <summary>
		/// ダウンロードするデータ（表示器固有のコマンド）を取得します.
		/// </summary>
		/// <returns> ダウンロードして行くデータ</returns>
		public virtual byte[] GetDownloadCommand()
		{
			int iImageCount;
			int iWorkImageNo;
			int iDownloadCount;
			MemoryStream objStream;
			byte[] abyCommand;
			RegistrationImageStruct objImage;
			
			lock (this)
			{
				
				
				// With no list or no work image, the counts fall back to 0, and work image number
				// 0 matches no valid bitmap number.
				iImageCount = 0;
				if (m_vImage != null)
				{
					iImageCount = m_vImage.Count;
				}
				iWorkImageNo = 0;
				if (m_objWorkImage != null)
				{
					iWorkImageNo = m_objWorkImage.GetImageNumber();
				}
				iDownloadCount = 0;
				objStream = new MemoryStream();
				
				objImage = null;
				
				// A list entry with the same number as the work image is skipped, so the work
				// image appended after the loop is sent only once and always last.
				for (int i = 0; i < iImageCount; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					if (objImage.GetImageNumber() != iWorkImageNo)
					{
						CreateCommandDataAndAddStream(objImage, objStream);
						iDownloadCount++;
					}
				}
				if (m_objWorkImage != null)
				{
					CreateCommandDataAndAddStream(m_objWorkImage, objStream);
					iDownloadCount++;
				}
				
				// When there is nothing to send, an empty array is returned instead of a download
				// command with a count of 0.
				abyCommand = new byte[0];
				if (iDownloadCount != 0)
				{
					abyCommand = m_objCommand.CreateDownloadImageCommand(iDownloadCount, objStream.ToArray());
				}
				
				try
				{
					objStream.Close();
				}
				catch (IOException)
				{
					//Do Nothing;
				}
				objStream = null;
				
				return abyCommand;
			}
		}
		
		/// <summary>
		/// 各イメージデータの表示器での番号を取得する
		/// </summary>
		public virtual void  UpdateNumber()
		{
			int iCount;
			int iWorkImageNo;
			DownloadImageStruct objImage;
			int iSize;
			
			lock (this)
			{
				// Numbering starts at 1. For example, with list images 3, 5 and 7 and a work image
				// numbered 5, image 3 gets 1, image 7 gets 2 and the work image gets 3, while list
				// entry 5 keeps its old device number.
				iCount = 1;
				iWorkImageNo = 0;
				if (m_objWorkImage != null)
				{
					iWorkImageNo = m_objWorkImage.GetImageNumber();
				}
				
				objImage = null;
				if (m_vImage != null)
				{
					iSize = m_vImage.Count;
					for (int i = 0; i < iSize; i++)
					{
						// The cast requires every list entry to be a DownloadImageStruct.
						objImage = (DownloadImageStruct) m_vImage[i];
						if (iWorkImageNo != objImage.GetImageNumber())
						{
							objImage.SetDeviceNumber(iCount);
							iCount++;
						}
					}
				}
				if (m_objWorkImage != null)
				{
					((DownloadImageStruct) m_objWorkImage).SetDeviceNumber(iCount);
				}
			}
		}
		
		// ************************************************************************
		// 
		// 概要   : distファイルの中のビットマップを設定する.
		// 引数   : 
		// 
		//		iBitmapNumber : ビットマップ番号   [RANGE:1<=x<=num(最大登録数)]
		// 		 			strFileName  : ビットマップファイル [NOTNULL]
		// 						iWidth : ビットマップ幅 
		// 						iAlignmentX : 配置（水平方向）
		//						iAlignmentY : 配置（垂直方向）
		//			
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		public virtual void  SetBitmap(int iBitmapNumber, System.String strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			DownloadImageStruct objImage;
			
			lock (this)
			{
                
				// Only bitmap numbers from 1 to 100 are accepted.
				if (iBitmapNumber <= 0 || 100 < iBitmapNumber)
				{
					throw new IllegalParameterException(1004, "iBitmapNumber");
				}
				if ((System.Object) strFileName == null)
				{
					throw new IllegalParameterException(1004, "strFileName");
				}
				
				// An empty file name deletes that bitmap number instead of registering a new one.
				if (strFileName.Equals(""))
				{
					DeleteBitmap(iBitmapNumber);
					return ;
				}
                
				objImage = null;
				objImage = (DownloadImageStruct) CreateRegistrationImage(strFileName, iWidth, iAlignmentX, iAlignmentY);
				
				objImage.SetImageNumber(iBitmapNumber);
				// The size check runs before the assignment, so an exception leaves the previous
				// work image in place.
				CheckDownloadBuffer(objImage);
				
				// The new image only becomes the work image here; it is not added to m_vImage.
				m_objWorkImage = objImage;
            }
		}
		
		/// <summary>
		/// ダウンロード用登録情報クラスを作成する
		/// </summary>
		protected override RegistrationImageStruct CreateRegistrationInstance()
		{
			return new DownloadImageStruct();
		}
		
		// ************************************************************************
		// 
		// 概要   : 指定されたデータをストリームに書き込む.
		// 引数   : 
		// 
		//		objImage : 登録するデータ [NOTNULL]
		// 		 			objStream  : 書き込むストリーム [NOTNULL]
		//			
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected virtual void  CreateCommandDataAndAddStream(RegistrationImageStruct objImage, MemoryStream objStream)
		{
			int iHeight = 0;
			int iWidth = 0;
			byte[] abyWork = new byte[4];
			
			iWidth = objImage.GetImageWidth();
			iHeight = objImage.GetImageHeight();
			
			// Width and height are each written as two bytes, low byte first. For example, a width
			// of 300 (0x012C) becomes 0x2C, 0x01, and any bits above 16 are dropped.
			abyWork[0] = (byte) (iWidth & 0xFF);
			abyWork[1] = (byte) ((iWidth >> 8) & 0xFF);
			abyWork[2] = (byte) (iHeight & 0xFF);
			abyWork[3] = (byte) ((iHeight >> 8) & 0xFF);
			
			// Each record is this 4-byte header followed by the image's column data.
			try
			{
				objStream.Write(abyWork, 0, abyWork.Length);
				byte[] abyExtClone;
				abyExtClone = objImage.GetColumnImageData();
				objStream.Write(abyExtClone, 0, abyExtClone.Length);
			}
			catch (IOException)
			{
				//Do Nothing;
			}
		}
		
		// ************************************************************************
		// 
		// 概要   : 指定されたデータが登録できるかチェックする.
		// 引数   : 
		// 
		//		objNewImage : 登録するデータ [NOTNULL]
		//			
		// 戻り値 : なし
		// 
		// ------------------------------------------------------------------------
		protected virtual void  CheckDownloadBuffer(RegistrationImageStruct objNewImage)
		{
			int iSize = 0;
			
			if (m_vImage != null)
			{
				RegistrationImageStruct objImage = null;
				int iCount = m_vImage.Count;
				for (int i = 0; i < iCount; i++)
				{
					objImage = (RegistrationImageStruct) m_vImage[i];
					// A list entry with the new image's number is left out because the new image
					// takes its place. For example, with a limit of 4096, other entries of 3000
					// bytes and a new image of 1200 bytes, the total is 4200 and an exception is
					// thrown.
					if (objImage.GetImageNumber() != objNewImage.GetImageNumber())
					{
						iSize += objImage.GetColumnImageData().Length;
					}
				}
			}
			iSize += objNewImage.GetColumnImageData().Length;
			if (iSize > m_iMaxBufferSize)
			{
				throw new DisplayImageException(4, "The registration area of the device became full.");
			}
		}
	}
}
