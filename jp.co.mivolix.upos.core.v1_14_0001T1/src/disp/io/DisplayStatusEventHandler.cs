// Core v1_14_0001T1 lacks this type; taken over from the v1_14_0001m copy (jp.co.mivolix.upos.core.v1_14_0001m/src/disp/io/DisplayStatusEvent.cs).


namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	/// <summary>
	/// ディスプレイステータスイベント ハンドラ
	/// </summary>
	/// <param name="objDisplayStatusEvent">ディスプレイステータスイベント</param>
	public delegate void DisplayStatusEventHandler(
		DisplayStatusEvent objDisplayStatusEvent);
}
