/*
 * Shared encode and decode pipeline for the image formats. Encode loads the source image's size
 * and resolution into fields. EncodeHelper clips the rendered bitmap to the image area, rescales
 * it to the requested resolution and updates those fields as it goes. EncodeImage then saves the
 * bitmap through the GDI+ encoder whose MIME type equals m_strFormatString, and the fields fill
 * the returned structure. Subclasses change the format code, the MIME string, the encoder
 * parameters or the steps themselves. Each public call locks the instance because the fields carry
 * state from one step to the next.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace jp.co.mivolix.upos.core.v1_14_0001m.check.image
{
	//----
	//	共通コーデッククラスの定義
	//----
	public abstract class CommonCodec : BaseImageEncoder, BaseImageDecoder
	{
		protected int m_iFormat = 0;
		protected int m_iImageHeight = 0;
		protected int m_iImageWidth = 0;
		protected string m_strFormatString = "";
		protected int m_iXResolution = 200;
		protected int m_iYResolution = 200;

		//----
		//	コンストラクタ
		//----
		public CommonCodec()
		{
		}

		//----
		//	エンコード関数
		//----
		public virtual ImageDataStruct Encode(ImageData objImage)
		{
			// Takes the same monitor as the three-argument overload; the lock is re-entrant, so
			// the nested call does not block.
			lock (this) {
				int iXResolution = objImage.GetXResolution();
				int iYResolution = objImage.GetYResolution();
				Rectangle objRectTemp = objImage.GetImageArea();

				// Clearing the area makes the whole image get encoded, and passing the image's own
				// resolution skips rescaling. The saved area is restored afterwards, but an
				// exception during encoding leaves it cleared.
				objImage.SetImageArea(Rectangle.Empty);
				ImageDataStruct objResult = Encode(objImage, iXResolution, iYResolution);
				objImage.SetImageArea(objRectTemp);

				return objResult;
			}
		}

		//----
		//	エンコード関数
		//----
		public virtual ImageDataStruct Encode(ImageData objImage, int iXResolution, int iYResolution)
		{
			lock (this) {
				// These start from the source image, and EncodeHelper overwrites them when it
				// clips or rescales, so the structure built below describes the output bitmap.
				m_iXResolution = objImage.GetXResolution();
				m_iYResolution = objImage.GetYResolution();
				m_iImageHeight = objImage.GetHeight();
				m_iImageWidth = objImage.GetWidth();

				// エンコードイメージデータ作成
				byte[] abyImageData = EncodeHelper(objImage, iXResolution, iYResolution);

				ImageDataStruct objData = new ImageDataStruct();
				objData.SetData(abyImageData);
				objData.SetColor(objImage.GetColor());
				objData.SetFormat(m_iFormat);
				objData.SetHeight(m_iImageHeight);
				objData.SetWidth(m_iImageWidth);
				objData.SetXResolution(m_iXResolution);
				objData.SetYResolution(m_iYResolution);

				return objData;
			}
		}

		//----
		//	デコード関数
		//----
		public virtual Bitmap Decode(ImageDataStruct objImage)
		{
			lock (this) {
				return DecodeImage(objImage);
			}
		}

		//----
		//	イメージデコード関数
		//----
		virtual protected Bitmap DecodeImage(ImageDataStruct objImage)
		{
			byte[] abyImageData = objImage.GetData();
			Bitmap objBitmap = null;

			try {
				// Undecodable bytes throw; a refused resolution (such as 0) keeps the decoded bitmap.
				objBitmap = new Bitmap(new MemoryStream(abyImageData));
				objBitmap.SetResolution(Convert.ToSingle(objImage.GetXResolution()), Convert.ToSingle(objImage.GetYResolution()));
			}
			catch (Exception) {
				if (objBitmap == null) throw;
			}

			return objBitmap;
		}


		//----
		//	イメージエンコード関数
		//----
		virtual protected byte[] EncodeHelper(ImageData objImage, int iXResolution, int iYResolution)
		{
			//----
			//	イメージの取得
			//----
			Bitmap objRendered = objImage.GetImage();
			Rectangle objRenderArea = objImage.GetImageArea();

			//----
			//	レンダイメージの作成
			//----
			if (objRenderArea != Rectangle.Empty) {
				// If clipping throws, the whole rendered image is kept and the size fields keep
				// the source size.
				try {
					// レンダイメージの作成
					objRendered = ImageHelper.ClipImage(objRendered, objRenderArea);
					m_iImageHeight = objRendered.Height;
					m_iImageWidth = objRendered.Width;
				}
				catch (Exception) {
				}
			}

			//----
			//	解像度の変換処理
			//----
			if (m_iXResolution != iXResolution || m_iYResolution != iYResolution) {
				// Each scale factor is the target resolution over the source resolution. Example:
				// 1700x800 at 200 dpi requested at 100 dpi gives 0.5 and 0.5, so 850x400. A zero
				// source resolution makes a factor infinite, Convert.ToInt32 throws, and the catch
				// keeps the unscaled image.
				try {
					float xTmp = Convert.ToSingle(iXResolution) / Convert.ToSingle(m_iXResolution);
					float yTmp = Convert.ToSingle(iYResolution) / Convert.ToSingle(m_iYResolution);

					int iWidth = Convert.ToInt32(Convert.ToSingle(objRendered.Width) * xTmp);
					int iHeight = Convert.ToInt32(Convert.ToSingle(objRendered.Height) * yTmp);

					// レンダイメージの作成
					objRendered = ImageHelper.ResizeImage(objRendered, iWidth, iHeight);

					objRendered.SetResolution(Convert.ToSingle(iXResolution), Convert.ToSingle(iYResolution));
					m_iXResolution = iXResolution;
					m_iYResolution = iYResolution;
					m_iImageHeight = objRendered.Height;
					m_iImageWidth = objRendered.Width;
				}
				catch (Exception) {
				}
			}

			//----
			//	イメージエンコード処理
			//----
			return EncodeImage(objImage, objRendered, CreateEncodeParam(objImage));
		}

		//----
		//	コールバック関数
		//----
		public bool ThumbnailCallback()
		{
			return false;
		}

		//----
		//	イメージエンコード関数
		//----
		virtual protected byte[] EncodeImage(ImageData objImage, Bitmap objRendered, EncoderParameters objEncode)
		{
			MemoryStream objStream = new MemoryStream();

			ImageCodecInfo objImageCodec = null;
			ImageCodecInfo[] objImageCodecList = ImageCodecInfo.GetImageEncoders();
			for (int i = 0; i < objImageCodecList.Length; i++) {
				// The first installed encoder whose MIME type is exactly equal is used.
				if (objImageCodecList[i].MimeType.Equals(m_strFormatString)) {
					objImageCodec = objImageCodecList[i];
					break;
				}
			}

			try {
				objRendered.Save(objStream, objImageCodec, objEncode);
			}
			catch (Exception) {
				throw;
			}

			// Errors from Save reach the caller; on success the full stream contents are returned.
			return objStream.ToArray();
		}

		//----
		//	エンコードパラメータ作成
		//----
		virtual protected EncoderParameters CreateEncodeParam(ImageData objImage)
		{
			// Null makes GDI+ use its default encoder settings; subclasses override this to pass
			// options.
			return null;
		}
	}
}
