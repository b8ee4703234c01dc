using jp.co.mivolix.uposcommon.core.v1_12_0002.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.ej.cmd
{
	/// <summary>
	/// 出力系スレッド用実装 メソッド群
	/// </summary>
	public abstract class OutputRunner : CommonRunner
	{
	}
}
