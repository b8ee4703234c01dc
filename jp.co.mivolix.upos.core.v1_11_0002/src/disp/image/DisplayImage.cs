/*
 * Registers bitmap files as numbered display images and turns a rectangular part of a registered
 * image into a display command. DisplayBitmap builds a work image under the current number,
 * SaveWorkImage hands it to the base class and moves the number on, and DeleteAllBitmap clears
 * every image and puts the number back to 256. GetDisplayCommand checks the requested rectangle
 * against the image size, and CreateCommandData copies that rectangle out of the stored
 * column-ordered bit data.
 */
using System;
using jp.co.mivolix.uposcommon;
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
	/// <summary> 表示デバイスのイメージのクラス</summary>
	public class DisplayImage : CommonImage, BaseDisplayImage
	{
		/// <summary> イメージ番号</summary>
		protected int m_iImageNumber = 256;

		/// <summary>インスタンスの初期化を行います。</summary>
		public DisplayImage() : base()
		{
		}

		/// <summary>指定された番号の画像データコマンドを生成します。</summary>
		/// <param name="iImageNumber">登録イメージ番号</param>
		/// <param name="iX">配置X座標（ドット単位）</param>
		/// <param name="iY">配置Y座標（ドット単位）</param>
		/// <param name="iWidth">イメージの幅（ドット単位）</param>
		/// <param name="iHeight">イメージの高さ（ドット単位）</param>
		/// <returns>画像データのコマンド</returns>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public override byte[] GetDisplayCommand(int iImageNumber, int iX, int iY, int iWidth, int iHeight)
		{
			lock (this)
			{
                RegistrationImageStruct objImage = null;
                byte[] abyData = null;

				try
				{
					objImage = null;

					// The image must already be registered; SearchImage returning null rejects the
					// number.
					objImage = SearchImage(iImageNumber);
					if (objImage == null)
					{
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iImageNumber");
					}
					if ((iX < 0))
					{
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iX");
					}
					if ((iY < 0))
					{
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iY");
					}
					// The rectangle must lie inside the image: with an image width of 100 and iX
					// of 40, an iWidth of 60 passes but 61 throws.
					if ((iWidth <= 0) || ((iX + iWidth) > objImage.GetImageWidth()))
					{
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iWidth");
					}
					if ((iHeight <= 0) || ((iY + iHeight) > objImage.GetImageHeight()))
					{
						throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iHeight");
					}
					abyData = CreateCommandData(objImage, iX, iY, iWidth, iHeight);
					return m_objCommand.CreateDisplayImageCommand(iWidth, iHeight, abyData);
				}
				finally
				{
				}
			}
		}

		/// <summary>指定されたイメージファイルを作業用のイメージに登録します。</summary>
		/// <param name="strFileName">イメージファイル名（フルパス）</param>
		/// <param name="iWidth">表示幅（ドット単位）</param>
		/// <param name="iAlignmentX">配置X座標（ドット単位）</param>
		/// <param name="iAlignmentY">配置Y座標（ドット単位）</param>
		/// <returns>登録イメージ番号</returns>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">指定した引数が無効な場合に発生します。</exception>
		public virtual int DisplayBitmap(string strFileName, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			lock (this)
			{
				if (strFileName == null)
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strFileName");
				}

				if (strFileName.Equals(""))
				{
					throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strFileName");
				}

                RegistrationImageStruct objImage = null;

				try
				{
					objImage = null;

					objImage = CreateRegistrationImage(strFileName, iWidth, iAlignmentX, iAlignmentY);
					// The number is handed out before saving, so repeated calls without
					// SaveWorkImage replace the same work image under the same number.
					objImage.SetImageNumber(m_iImageNumber);
					m_objWorkImage = objImage;
					return m_iImageNumber;
				}
				finally
				{
				}
			}
		}

		/// <summary>作業用のイメージを管理対象に登録します。</summary>
		public override void SaveWorkImage()
		{
			lock (this)
			{
				try
				{
					if (m_objWorkImage == null)
					{
						return ;
					}
					base.SaveWorkImage();
					// The number moves on only after a work image was actually saved; with none,
					// nothing changes.
					m_iImageNumber = (m_iImageNumber + 1);
					return ;
				}
				finally
				{
				}
			}
		}

		/// <summary>登録済みのイメージを全て削除します。</summary>
		public override void DeleteAllBitmap()
		{
			lock (this)
			{
				try
				{
					base.DeleteAllBitmap();
					ResetImageNumber();
					return ;
				}
				finally
				{
				}
			}
		}

		/// <summary>イメージ番号をリセットします。</summary>
		protected virtual void ResetImageNumber()
		{
			m_iImageNumber = 256;
			return ;
		}

		/// <summary>画像データのコマンド生成に必要なデータを作成します。</summary>
		/// <param name="objImage">イメージ情報</param>
		/// <param name="iX">配置X座標（ドット単位）</param>
		/// <param name="iY">配置Y座標（ドット単位）</param>
		/// <param name="iWidth">イメージの幅（ドット単位）</param>
		/// <param name="iHeight">イメージの高さ（ドット単位）</param>
		/// <returns>画像データのコマンド</returns>
		protected virtual byte[] CreateCommandData(RegistrationImageStruct objImage, int iX, int iY, int iWidth, int iHeight)
		{
            // Data is stored column by column, each column taking (height + 7) / 8 bytes, with the
            // top pixel in the highest bit. A 10-dot slice needs 2 bytes per column and a 20-dot
            // source needs 3.
            int iData1LineSize = (iHeight + 7) / 8;
            int iData2LineSize = (objImage.GetImageHeight() + 7) / 8;
            byte[] abyData2 = objImage.GetColumnImageData();
            byte[] abyData1 = new byte[iData1LineSize * iWidth];
            byte[] abyBits = {0x80, 0x40, 0x20, 0x10, 0x08, 0x04, 0x02, 0x01};
            int iCount = 0;
            int iFirst = 0;
            int iSecond = 0;

			for (int c = 0; c < iWidth; c++)
			{
				// Offsets of source column c + iX and of target column c.
				iSecond = ((c + iX) * iData2LineSize);
				iCount = c * iData1LineSize;
				for (int r = 0; r < iHeight; r++)
				{
					// Source row r + iY is tested and, if set, written to target row r. For
					// example, with iY = 5, r = 3 reads bit 0x80 of source byte 1 and sets bit
					// 0x10 of target byte 0.
					iFirst = (r + iY) / 8;
					if (((abyData2[iSecond + iFirst] & abyBits[(r + iY) % 8]) != 0))
					{
						iFirst = r / 8;
						abyData1[iCount + iFirst] = (byte) (abyData1[iCount + iFirst] | abyBits[r % 8]);
					}
				}
			}
			return abyData1;
		}
	}
}
