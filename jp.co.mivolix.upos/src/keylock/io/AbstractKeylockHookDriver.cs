/*
 * Turns keylock scan codes read from a keyboard hook into key-position events for registered
 * delegates. SetKeylockIOControlInfo must run before OpenDevice, which builds the hook's sentinel
 * data from that control info, starts the hook and then starts a HookDataReadThread that is given
 * this driver. ReadData converts codes through the same control info. Listeners sit in a Hashtable
 * keyed by delegate, each with a KeylockEventInfo that holds its enable state, and code that walks
 * or edits the table locks on the table itself. CloseDevice empties the table before stopping the
 * thread and the hook.
 */
using System;
using System.Collections;
using jp.co.mivolix.uposcommon.hook;

namespace jp.co.mivolix.upos.keylock.io
{

	public abstract class AbstractKeylockHookDriver : AbstractKeyboardHookDriver, BaseKeylockHookDriver
	{
		public virtual int GetCurrentKeyPosition()
		{
			return m_iCurrentKeyPosition;
		}
		/// <summary>
		/// The position can be seeded only while it is still -1; once it has been set or read, this
		/// throws. ReadData overwrites it without this check.
		/// </summary>
		public virtual void SetCurrentKeyPosition(int iCurrentKeyPosition)
		{
			if (m_iCurrentKeyPosition != -1)
			{
				throw new KeylockIOException(5, 0, KeylockErrorStringConst.ERROR_STR_KEY_POSITION_ALREADY_WAS_SET);
			}
			m_iCurrentKeyPosition = iCurrentKeyPosition;
		}

		protected KeylockIOControlInfo m_objKeylockIOControlInfo = null;

		protected int m_iScanCode = -1;

		/// <summary>
		/// Stays -1 until it is seeded or read. EnableDevice reports whatever value it holds,
		/// including -1.
		/// </summary>
		protected int m_iCurrentKeyPosition = -1;

		protected Hashtable m_hEventListenerTable = new Hashtable();

		protected HookDataReadThread m_objKeylockThread = null;

		protected int m_iBeforeScanCode = -1;

		/// <summary>
		/// True only after both the hook and the read thread have started. EnableDevice and
		/// DisableDevice refuse to run while it is false.
		/// </summary>
		protected bool m_bOpenFlag = false;

		protected internal virtual void SetKeylockIOControlInfo(KeylockIOControlInfo objKeylockIOControlInfo)
		{
			m_objKeylockIOControlInfo = objKeylockIOControlInfo;
		}

		public override void ReadData()
		{
			m_iScanCode = GetKeylockData();
			KeylockDataEvent objKeylockDataEvent;
			System.Collections.ICollection KeyCollection;
			KeylockDataListener[] ArrayKeyCollection;
			KeylockEventInfo objEventInfo = null;
			int i;
			int n;

			lock (m_hEventListenerTable)
			{
				if (m_hEventListenerTable == null || m_hEventListenerTable.Count == 0)
				{
					return;
				}

				if (m_iScanCode == -1)
				{
					return;
				}

				m_iBeforeScanCode = m_iScanCode;
				// Only the low 8 bits reach the converter: a code of 0x1A5 is passed as 0xA5.
				m_iCurrentKeyPosition = m_objKeylockIOControlInfo.ConvScanCodeToCurrentKeyPosition((byte) m_iScanCode);
				objKeylockDataEvent = new KeylockDataEvent(m_iCurrentKeyPosition);

				KeyCollection = m_hEventListenerTable.Keys;
				if (KeyCollection == null)
				{
					return;
				}
				// Listeners are walked over a copied array of keys, not over the live key
				// collection.
				ArrayKeyCollection = new KeylockDataListener[KeyCollection.Count];
				KeyCollection.CopyTo(ArrayKeyCollection, 0);

				objEventInfo = null;
				for (i = 0, n = ArrayKeyCollection.Length; i < n; i++)
				{
					//notify information for every Listener
					objEventInfo = (KeylockEventInfo) m_hEventListenerTable[ArrayKeyCollection[i]];
					// A listener that throws ends this loop. DynamicInvoke wraps the exception, it
					// leaves ReadData, and later listeners miss this event.
					NotifyEvent(ArrayKeyCollection[i], objKeylockDataEvent, objEventInfo);
				}
			}
		}

		public virtual void AddKeylockDataListener(KeylockDataListener objListener)
		{
			lock (m_hEventListenerTable)
			{
				if (!m_hEventListenerTable.ContainsKey(objListener))
				{
					KeylockEventInfo objEventInfo = new KeylockEventInfo();
					m_hEventListenerTable.Add(objListener, objEventInfo);
				}
			}
		}

		public virtual void RemoveKeylockDataListener(KeylockDataListener objListener)
		{
			lock (m_hEventListenerTable)
			{
				if (m_hEventListenerTable.ContainsKey(objListener))
				{
					m_hEventListenerTable.Remove(objListener);
				}
			}
		}

		protected internal virtual void OpenDevice()
		{
			// Only a result of 0 continues. A result of -4 gets the in-use message and any other
			// code gets the generic one. All of these throw before the thread exists and before
			// the open flag is set.
			int iResult = StartHook(1, m_objKeylockIOControlInfo.CreateKeylockSentinelStruct());
			switch (iResult)
			{
				case -1:
					{
						throw new KeylockIOException(1, iResult, "Start Hook Failed");
					}

				case -4:
					{
						throw new KeylockIOException(1, iResult, KeylockErrorStringConst.ERROR_STR_KEYLOCK_ALREADY_USE);
					}

				case -40:
					{
						throw new KeylockIOException(1, iResult, "Start Hook Failed");
					}

				case 0:
					{
						break;
					}

				default:
					{
						throw new KeylockIOException(1, iResult, "Start Hook Failed");
					}

			}
			m_objKeylockThread = new HookDataReadThread();
			m_objKeylockThread.SetNativeAccess(this);
			if (m_objKeylockIOControlInfo.GetThreadStopTimeout() != -1L)
			{
				m_objKeylockThread.SetStopTimeout(m_objKeylockIOControlInfo.GetThreadStopTimeout());
			}
			m_objKeylockThread.Start();
			m_bOpenFlag = true;
			return;
		}

		protected internal virtual void CloseDevice()
		{
			m_bOpenFlag = false;
			// Emptying the table makes any later ReadData return early instead of notifying
			// listeners during shutdown.
			lock (m_hEventListenerTable)
			{
				m_hEventListenerTable.Clear();
			}
			StopThread(1);
			int iResult = StopHook(1);

			switch (iResult)
			{
				case -50:
					{
						throw new KeylockIOException(2, iResult, "Stop Hook Failed");
					}

				case -13:
					{
						throw new KeylockIOException(2, iResult, "Stop Hook Failed");
					}

				case 0:
					{
						// The thread is stopped and dropped only on success. A failing code throws
						// while the thread is still referenced.
						m_objKeylockThread.StopThread();
						m_objKeylockThread = null;
						break;
					}

				default:
					{
						throw new KeylockIOException(2, iResult, "Stop Hook Failed");
					}

			}
		}

		public virtual void EnableDevice(KeylockDataListener objListener)
		{
			if (!m_bOpenFlag)
			{
				throw new KeylockIOException(3, 0, KeylockErrorStringConst.ERROR_STR_NOT_OPEN);
			}

			KeylockEventInfo objEventInfo = (KeylockEventInfo) m_hEventListenerTable[objListener];
			if (objEventInfo == null)
			{
				throw new KeylockIOException(3, 0, KeylockErrorStringConst.ERROR_STR_LISTENER_NOT_FOUND);
			}

			lock (m_hEventListenerTable)
			{
				//if called event enable when disableing
				if (!objEventInfo.IsEventEnable())
				{
					// Enabling sends an immediate event with the current key position, so the
					// listener learns the lock's state without waiting for a turn. Enabling an
					// already enabled listener sends nothing.
					objEventInfo.EventEnable();
					KeylockDataEvent objEvent = new KeylockDataEvent(m_iCurrentKeyPosition);
					NotifyEvent(objListener, objEvent, objEventInfo);
				}
			}
		}

		public virtual void DisableDevice(KeylockDataListener objListener)
		{
			if (!m_bOpenFlag)
			{
				throw new KeylockIOException(3, 0, KeylockErrorStringConst.ERROR_STR_NOT_OPEN);
			}
			KeylockEventInfo objEventInfo = (KeylockEventInfo) m_hEventListenerTable[objListener];
			if (objEventInfo == null)
			{
				throw new KeylockIOException(4, 0, KeylockErrorStringConst.ERROR_STR_LISTENER_NOT_FOUND);
			}

			lock (m_hEventListenerTable)
			{
				if (objEventInfo.IsEventEnable())
				{
					((KeylockEventInfo) m_hEventListenerTable[objListener]).EventDisable();
				}
			}
		}

		protected virtual void NotifyEvent(KeylockDataListener objListener, KeylockDataEvent objKeylockDataEvent, KeylockEventInfo objKeylockInfo)
		{
			// Events that reach a disabled listener are dropped, not queued.
			if (objKeylockInfo.IsEventEnable())
			{
				object[] parm = new object[1];
				parm[0] = objKeylockDataEvent;
				objListener.DynamicInvoke(parm);
			}
		}
	}

}
