/*
 * Declares one method that returns a serial port name as a string.
 */
namespace jp.co.mivolix.upos.keylock
{
	public interface BaseGetPortName
	{
		string GetComPortName();
	}
}
