namespace jp.co.mivolix.upos.core.v1_11_0002.check.image
{
	/// <summary>
	/// clase decifradora para datos de imagen en formato BMP de Windows 
	/// </summary>
	public class BmpCodec : CommonCodec
	{
		/// <summary>
		/// constructor BmpCodec 
		/// </summary>
		public BmpCodec()
		{
			// The MIME type names the BMP format. Format code 1 differs from BinaryCodec's 0.
			m_strFormatString = "image/bmp";
			m_iFormat = 1;
		}
	}
}
