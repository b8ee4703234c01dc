/*
 * Declares the listener delegate and the keylock driver contract: a key-position getter, a
 * one-time setter, listener registration, and enable and disable per listener.
 */
namespace jp.co.mivolix.upos.keylock.io
{
	public delegate void KeylockDataListener(KeylockDataEvent objEvent);

	public interface BaseKeylockHookDriver
	{
		int GetCurrentKeyPosition();
		void SetCurrentKeyPosition(int iCurrentKeyPosition);

		void AddKeylockDataListener(KeylockDataListener objKeylockDataListener);

		void RemoveKeylockDataListener(KeylockDataListener objKeylockDataListener);

		void EnableDevice(KeylockDataListener objKeylockDataListener);

		void DisableDevice(KeylockDataListener objKeylockDataListener);
	}
}
