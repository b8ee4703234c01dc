// Core v1_12_0002 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/check/image/JpegCodec.cs).
using jp.co.mivolix.upos.core.v1_12_0002;
using jp.co.mivolix.upos.core.v1_12_0002.firm;
using System.Drawing.Imaging;

namespace jp.co.mivolix.upos.core.v1_12_0002.check.image
{
    /// <summary>
    /// class for JPEG codec
    /// </summary>
    public class JpegCodec : CommonCodec
    {
        #region Constructor

        /// <summary>
        /// constructor
        /// </summary>
        public JpegCodec()
        {
            this.m_strFormatString = "image/jpeg";
            this.m_iFormat = 3;
        } 

        #endregion

        #region Protected method
        /// <summary>
        /// create encoder parameter
        /// </summary>
        /// <param name="objImage">image</param>
        /// <returns>encoder parameters with the compression quality, or null on failure</returns>
        protected override System.Drawing.Imaging.EncoderParameters CreateEncodeParam(ImageData objImage)
        {
            EncoderParameters objEnc = new EncoderParameters(1);
            // The quality comes from the image data and is passed as a long, which matches the
            // 64-bit value type that the quality encoder parameter uses.
            long qualityParam = objImage.GetCompressQuality();
            try
            {
                objEnc.Param[0] = new EncoderParameter(Encoder.Quality, qualityParam);
            }
            catch
            {
                // Callers receive null instead of an exception when the parameter cannot be built.
                objEnc = null;
            }
            return objEnc;
        }
        #endregion  
    }
}
