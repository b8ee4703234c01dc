namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr
{
	/// <summary> 例外生成クラス</summary>
	/// <since> Ver1.6.0 </since>
	public class PosControlExceptionCreator:CommonUPOSExceptionCreator
	{
	}
}
