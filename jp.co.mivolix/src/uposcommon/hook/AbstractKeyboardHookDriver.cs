namespace jp.co.mivolix.uposcommon.hook
{
	using System;
	using System.Runtime;
	using jp.co.mivolix.uposcommon.util;

	/// <summary>
	/// This is base class for keyboard hook driver
	/// </summary>
	public abstract class AbstractKeyboardHookDriver : BaseNativeAccess
	{
		/// <summary>
		/// This method reads data from thread and raises the data event.
		/// </summary>
		public abstract void ReadData();

		/// <summary>
		/// Gets MSR data from the host by KbdHook DLL.
		/// </summary>
		/// <returns>Returns the MSR data received from the host</returns>
		protected virtual String GetMSRData()
		{
			// Blocks until a swipe is queued; returns null when StopThread releases the wait.
			return KbdHookInterface.GetMSRData();
		}

		/// <summary>
		/// Gets keylock position from the host by KbdHook DLL.
		/// </summary>
		/// <returns>Returns Keylock position</returns>
		protected virtual int GetKeylockData()
		{
			// Blocks like GetMSRData and returns -1 when StopThread releases the wait.
			return KbdHookInterface.GetKeylockData();
		}

		/// <summary>
		/// Gets current keylock position from the host by KbdHook DLL.
		/// </summary>
		/// <returns>Returns Keylock position</returns>
		protected virtual int GetKeylockPosition()
		{
			// Queries the native module directly and consumes no queued keylock events.
			return KbdHookInterface.GetCurrentKeylockPosition();
		}

		/// <summary>
		/// Creates and installs the system hook by KbdHook DLL.
		/// </summary>
		/// <param name="iDeviceType">0: MSR, 1: Keylock</param>
		/// <param name="objSentinel">Keylock service property: Keylock Sentinel or MSR service property: MSR Structure  </param>
		/// <returns>KBDHOOK_SUCCESS:Success
		///			 ERROR_START_KBDHOOK_FAILED:Start failed
		///			 ERROR_KBDHOOK_MSR_ALREADY_OPENED:MSR service already opened another service
		///			 ERROR_KBDHOOK_LOCK_ALREADY_OPENED:Keylock service already opened another service
		/// </returns>
		protected virtual int StartHook(int iDeviceType, object objSentinel)
		{
			// A successful start creates the queue and sets the run flag that the read methods
			// wait on.
			return KbdHookInterface.StartHook(iDeviceType, objSentinel);
		}

		/// <summary>
		/// Removes the system hook by KbdHook DLL.
		/// </summary>
		/// <param name="iDeviceType">0: MSR, 1: Keylock</param>
		/// <returns>KBDHOOK_SUCCESS:Success
		///			 ERROR_STOP_KBDHOOK_FAILED:Stop failed
		/// </returns>
		protected virtual int StopHook(int iDeviceType)
		{
			return KbdHookInterface.StopHook(iDeviceType);
		}

		/// <summary>
		/// Stops thread.
		/// </summary>
		/// <param name="iDeviceType">0: MSR, 1: Keylock</param>
		protected virtual void StopThread(int iDeviceType)
		{
			// Only clears the run flag, releasing a blocked read; the hook stays installed until
			// StopHook.
			KbdHookInterface.StopThread(iDeviceType);
		}
	}

}
