using Microsoft.PointOfService;

namespace jp.co.mivolix.upos.pntr
{
    /// <summary>
    /// PosControlException生成を行います。<br/>
    /// エラーコード、エラー拡張コードは発生元の値を変換します。
    /// </summary>
    public class PosControlExceptionCreator : CommonUPOSExceptionCreator
    {
    }
}
