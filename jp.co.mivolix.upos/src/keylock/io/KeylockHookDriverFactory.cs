using System;
using System.Reflection;
using System.Runtime.Remoting;

namespace jp.co.mivolix.upos.keylock.io
{

	/// <summary>
	/// Create and delete a driver.
	/// </summary>
	public class KeylockHookDriverFactory
	{

		/// <summary>
		/// A counter of open
		/// </summary>
		private static int g_iOpenCounter;
		/// <summary>
		/// This class instance
		/// </summary>
		private static AbstractKeylockHookDriver g_objKeylockHookDriver = null;

		/// <summary>
		/// constructor (empty)
		/// </summary>
		private KeylockHookDriverFactory()
		{
		}

		/// <summary>
		/// Create a driver.
		/// </summary>
		/// <param name="objKeylockIOControlInfo">driver information</param>
		/// <param name="strClassName">a class name of driver IO</param>
		/// <param name="strClassAssem">a driver assembly</param>
		/// <returns>a hook driver object</returns>
		/// <exception cref="KeylockIOException">It failed in generating the driver.</exception>
		public static BaseKeylockHookDriver CreateInstance(KeylockIOControlInfo objKeylockIOControlInfo, System.String strClassName, System.String strClassAssem)
		{
			//exception check
			if (objKeylockIOControlInfo == null)
			{
				throw new KeylockIOException(KeylockIOConst.ERROR_KEYLOCK_BADPARAM, 0, "It failed in open");
			}

			AbstractKeylockHookDriver objKeylockHookDriver = null;
			if (g_objKeylockHookDriver == null)
			{
				//Create an instance of class.
				if (strClassAssem != null && !strClassAssem.Equals(""))
				{
					// Create an instance of the class
					ObjectHandle objExeHandle = null;
					try
					{
						objExeHandle = System.Activator.CreateInstance(strClassAssem, strClassName);
					}
					catch
					{
						objExeHandle = System.Activator.CreateInstanceFrom(strClassAssem, strClassName);
					}

					objKeylockHookDriver = (AbstractKeylockHookDriver)objExeHandle.Unwrap();
				}
				else
				{
					try
					{
						System.Type objExeType = System.Type.GetType(strClassName);
						System.Reflection.ConstructorInfo objConstructurInfo = objExeType.GetConstructor(Type.EmptyTypes);
						objKeylockHookDriver = (AbstractKeylockHookDriver)objConstructurInfo.Invoke(null);
					}
					catch (System.Exception)
					{
						throw new KeylockIOException(KeylockIOConst.ERROR_KEYLOCK_OPEN, 0, "It failed in open");
					}
				}

				try
				{
					objKeylockHookDriver.SetKeylockIOControlInfo(objKeylockIOControlInfo);
				}
				catch (System.Exception)
				{
					throw new KeylockIOException(KeylockIOConst.ERROR_KEYLOCK_OPEN, 0, "It failed in open");
				}

				objKeylockHookDriver.OpenDevice();
				g_objKeylockHookDriver = objKeylockHookDriver;
			}
			else
			{
				objKeylockHookDriver = g_objKeylockHookDriver;
				if (!objKeylockHookDriver.GetType().ToString().Equals(strClassName))
				{
					throw new KeylockIOException(KeylockIOConst.ERROR_KEYLOCK_OPEN, 0, "It failed in open");
				}
			}

			g_iOpenCounter++;

			return objKeylockHookDriver;
		}

		/// <summary>
		/// Delete a driver.
		/// </summary>
		public static void DeleteInstance()
		{
			if (g_objKeylockHookDriver != null)
			{
				g_iOpenCounter--;
				if (g_iOpenCounter == 0)
				{
					try
					{
						g_objKeylockHookDriver.CloseDevice();
					}
					catch (KeylockIOException)
					{
						//Exception was intentionally hidden because it is.
					}
					g_objKeylockHookDriver = null;
				}
			}
		}
	}
}
