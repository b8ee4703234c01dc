using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Diagnostics;
namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	public abstract class CommonCodec : BaseImageEncoder, BaseImageDecoder
	{
	
		protected int m_iFormat;
		protected int m_iImageHeight;
		protected int m_iImageWidth;

		protected String m_strFormatString = "";

		/**
		 * X-Axis Resolution
		 */
		protected int m_iXResolution = 200;

		/**
		 * Y-Axis Resolution
		 */
		protected int m_iYResolution = 200;

		public CommonCodec()
		{
		}
	
		/**
		* Cache data to convert to data BaseImageEncoder can convert.
		*
		*/
		public virtual ImageDataStruct Encode(ImageData objImage)
		{
			lock(this)
			{
				int iXResolution = objImage.GetXResolution();
				int iYResolution = objImage.GetYResolution();
				
				// An Image area is designated from the field value of ImageData and Image is clipped.
				Rectangle imageArea = objImage.GetImageArea();
				objImage.SetImageArea(Rectangle.Empty);
	
				ImageDataStruct iStruct = Encode(objImage, iXResolution, iYResolution);
				objImage.SetImageArea(imageArea);
				return iStruct;
			}
		}
	
	
		/**
		 * Overload member Function of CacheToDataEx
		 *
		 * The argument points the same value toward X-axis of the Image area and Y-axis,
		 * and differs in calling a function.
		 *
		 * Cache data to convert to data BaseImageEncoder can convert.
		 *
		 * @param  objImage Image data
		 *
		 * @return dimensional array dimensions cache data to convert to data BaseImageEncoder can convert.
		 *
		 */
		public virtual ImageDataStruct Encode(ImageData objImage, int iXResolution, int iYResolution)
		{
			lock(this)
			{
				// Inheritance processing ahead of processing
				m_iXResolution = objImage.GetXResolution();
				m_iYResolution = objImage.GetYResolution();
				m_iImageHeight = objImage.GetHeight();
				m_iImageWidth  = objImage.GetWidth();
	
				byte[] abyData = EncodeHelper(objImage, iXResolution, iYResolution);
				ImageDataStruct objStruct = new ImageDataStruct();
	
				objStruct.SetData(abyData);
				objStruct.SetColor(objImage.GetColor());
				objStruct.SetFormat(m_iFormat);
				objStruct.SetHeight(m_iImageHeight);
				objStruct.SetWidth(m_iImageWidth);
				objStruct.SetXResolution(m_iXResolution);
				objStruct.SetYResolution(m_iYResolution);
	
				return objStruct;
			}
		}
	
		/**
		 * Decode processing.
		 *
		 * @param objImage Image data.
		 *
		 * @return Returns decoded Bitmap image.
		 */
		public virtual Bitmap Decode(ImageDataStruct objImage)
		{
			lock(this)
			{
				// Returns decoded Bitmap image.
				return DecodeImage(objImage);
			}
		}

		/**
		 * Decode the data
		 *
		 * @param objImage Image data
		 *
		 * @return Image
		 */
		protected virtual Bitmap DecodeImage(ImageDataStruct objImage)
		{
			byte[] abyData = objImage.GetData();
			Stream ins = null;
			Bitmap img = null;
			try
			{
				ins = new MemoryStream(abyData);
				img = new Bitmap(ins);
				img.SetResolution(Convert.ToSingle(objImage.GetXResolution()),Convert.ToSingle(objImage.GetYResolution()));
			}
			catch (Exception ex) {
	#if DEBUG
				Console.Error.WriteLine(ex.StackTrace);
	#endif
				// Only a refused resolution keeps the decoded image; undecodable data throws.
				if (img == null) throw;
			}
			return img;
		}

		/**
		 * Driver-specific sub-procedure for inheritance class processing when ApOpos.CacheToData is called.
		 *
		 * @param objImage Image data
		 *
		 * @param iXResolution X-axis resolution of converted image
		 *
		 * @param iYResolution Y-axis resolution of converted image
		 *
		 * @return Dimensional array dimensions cache data to convert there are no errors
		 */
		protected virtual byte[] EncodeHelper(ImageData objImage,int iXResolution,int iYResolution)
		{
			Bitmap objRendered = objImage.GetImage();
			
			// Clip image.
			Rectangle objImageArea = objImage.GetImageArea();
			if (objImageArea != Rectangle.Empty)
			{
				try
				{
					objRendered = ImageHelper.ClipImage(objRendered, objImageArea);
					m_iImageHeight = objRendered.Height;
					m_iImageWidth  = objRendered.Width;
				}
				catch (Exception ex) 
				{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
				}
			}
			
			// Perform conversion processing of image resolution.
			if (m_iXResolution != iXResolution || m_iYResolution != iYResolution)
			{
				try
				{
					float iWidthRatio  = System.Convert.ToSingle(iXResolution)/ System.Convert.ToSingle(m_iXResolution);
					float iHeightRatio = System.Convert.ToSingle(iYResolution)/ System.Convert.ToSingle(m_iYResolution);
						
					int iWidth  = System.Convert.ToInt32(System.Convert.ToSingle(objRendered.Width) * iWidthRatio);
					int iHeight = System.Convert.ToInt32(System.Convert.ToSingle(objRendered.Height) * iHeightRatio);
					
					objRendered = ImageHelper.ResizeImage(objRendered, iWidth, iHeight);
					objRendered.SetResolution(System.Convert.ToSingle(iXResolution),System.Convert.ToSingle(iYResolution));
					
					m_iXResolution = iXResolution;
					m_iYResolution = iYResolution;
					m_iImageHeight = objRendered.Height;
					m_iImageWidth  = objRendered.Width;
				}
				catch (Exception ex) 
				{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
				}
			}
						
			return EncodeImage(objImage, objRendered, CreateEncodeParam(objImage));
		}

		// For Native compatibility.
		public bool ThumbnailCallback()
		{
			return false;
		}

		/**
		 * Driver-specific sub-procedure for inheritance class processing when ImageCodec.CacheToData is called.
		 * 
		 * This function encodes objRendered.
		 *
		 * @param objImage Image data
		 *
		 * @param objRendered A region where it renders is displayed.
		 *
		 * @return Dimensional array dimensions cache data to convert there are no errors
		 *
		 */
		protected virtual byte[] EncodeImage(ImageData objImage, Bitmap objRendered, EncoderParameters objEncode)
		{
			MemoryStream baos = new MemoryStream();

			ImageCodecInfo encodeInfo = null;
			ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
			foreach (ImageCodecInfo encoder in encoders)
			{
				if (encoder.MimeType.Equals(m_strFormatString))
				{
					encodeInfo = encoder;
					break;
				}
			}

			try
			{
				objRendered.Save(baos, encodeInfo, objEncode);
			}
			catch (Exception ex)
			{
	#if DEBUG
					Console.Error.WriteLine(ex.StackTrace);
	#endif
				throw;
			}

			return baos.ToArray();
		}

		/**
		 * Override this method and create a object of a EncoderParameters structure that you use to callback.
		 *
		 * @param objImage This object had data as Encode.
		 * @return object of a EncoderParameters structure
		 */
		protected virtual EncoderParameters CreateEncodeParam(ImageData objImage)
		{
			return null;
		}
	}
}
