namespace jp.co.mivolix.uposcommon.core.v1_11_0003.util
{
    /// <summary>
    /// OPOS result codes used by CommHelper; each has the value of the UPOSConst constant of the
    /// same meaning.
    /// </summary>
    public class OPOSConstants
    {
        public const int OPOS_E_ILLEGAL = jp.co.mivolix.upos.UPOSConst.UPOS_E_ILLEGAL;
    }
}
