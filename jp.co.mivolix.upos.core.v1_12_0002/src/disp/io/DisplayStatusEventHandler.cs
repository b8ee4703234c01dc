namespace jp.co.mivolix.upos.core.v1_12_0002.disp.io
{
	/// <summary>
	/// Delegate used for firing the display status event.
	/// </summary>
	public delegate void DisplayStatusEventHandler(DisplayStatusEvent objDisplayStatusEvent);
}
