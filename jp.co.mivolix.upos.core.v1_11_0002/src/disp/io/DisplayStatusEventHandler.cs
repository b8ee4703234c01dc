/*
 * Delegate type for handlers that receive a DisplayStatusEvent object.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.disp.io
{
	public delegate void DisplayStatusEventHandler(DisplayStatusEvent objDisplayStatusEvent);
}
