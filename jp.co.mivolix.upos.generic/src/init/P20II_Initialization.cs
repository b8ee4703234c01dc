using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
namespace jp.co.mivolix.upos.generic.pntr.init
{
    /// <summary>
    /// PrinterライブラリのInitialization処理です。<br />
    /// 
    /// </summary>
    public class P20II_Initialization : generic_Initialization
    {
    }
}
