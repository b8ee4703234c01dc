/*
 * Holds the message used when the device's image registration area is full.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.image
{
    public class DisplayImageErrorStringConst
    {
        // Error process string
        public const string ERROR_STR_IMG_BUFFER_FULL = "The registration area of the device became full.";
    }

}
