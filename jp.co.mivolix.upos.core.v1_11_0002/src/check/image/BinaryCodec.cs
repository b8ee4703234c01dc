using System.Drawing;
using System.Drawing.Imaging;

namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary>
	/// Codec que no codifica
	/// </summary>
	public class BinaryCodec : CommonCodec
	{
		/// <summary>
		/// Constructor sin Argumento
		/// </summary>
		public BinaryCodec()
		{
			// Format 0 means the output is the raw raster with no file container.
			m_iFormat = 0;
		}

		/// <summary>
		/// Devuelve la RasterData
		/// </summary>
		/// <param name="objImage">Data Imagen</param>
		/// <param name="objRendered">Imagen dibujada de la que se obtienen los datos</param>
		/// <param name="objEncode">API Parámetros especificados</param>
		/// <returns>Datos de Imagen codificado</returns>
		protected override byte[] EncodeImage(ImageData objImage, Bitmap objRendered, EncoderParameters objEncode)
		{
			// The whole rendered bitmap is returned as raw raster bytes without any header.
			return ImageHelper.GetRasterData(objRendered, new Rectangle(Point.Empty, objRendered.Size));
		}

		/// <summary>
		/// Decodifica los datos de la imagen
		/// </summary>
		/// <param name="objImage">Información de destino</param>
		/// <returns>Imagen de Datos RAW</returns>
		protected override Bitmap DecodeImage(ImageDataStruct objImage)
		{
			Bitmap objTemp = null;
			// Colour 1 is taken as mono at 1 bit per pixel. Every other value is decoded as 8-bit
			// greyscale.
			if (objImage.GetColor() == 1)
			{
				objTemp = new Bitmap(objImage.GetWidth(), objImage.GetHeight(),
										PixelFormat.Format1bppIndexed);
				// Palette returns a copy, so it has to be edited and assigned back for the change
				// to take effect.
				ColorPalette objPalette = objTemp.Palette;
				ImageHelper.GetMonoPalette(objPalette);
				objTemp.Palette = objPalette;
				objTemp.SetResolution(objImage.GetXResolution(), 
										objImage.GetYResolution());
			}
			else
			{
				objTemp = new Bitmap(objImage.GetWidth(), objImage.GetHeight(), 
										PixelFormat.Format8bppIndexed);
				objTemp.SetResolution(objImage.GetXResolution(),
										objImage.GetYResolution());
				ColorPalette objPalette = objTemp.Palette;
				ImageHelper.GetGrayscalePalette(objPalette);
				objTemp.Palette = objPalette;
			}
			// The raw bytes are copied into the bitmap. Their layout must match the pixel format
			// chosen above.
			ImageHelper.DrawImage(objTemp, new Rectangle(0, 0, 
									objImage.GetWidth(), objImage.GetHeight()),
									objImage.GetData());
			return objTemp;
		}
	}
}
