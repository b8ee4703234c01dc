using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;
namespace jp.co.mivolix.upos.core.v1_14_0001m.disp.io
{
	/// <summary>
	/// ディスプレイステータスイベント ハンドラ
	/// </summary>
	/// <param name="objDisplayStatusEvent">ディスプレイステータスイベント</param>
	public delegate void DisplayStatusEventHandler(
		DisplayStatusEvent objDisplayStatusEvent);

}
