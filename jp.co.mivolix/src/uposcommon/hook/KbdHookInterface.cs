using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.uposcommon.hook
{
	using System;
	using System.Collections;
	using System.Runtime;
	using System.Threading;
	using System.Runtime.InteropServices;
	
	/// <summary>This class defines the wrapper class of DLL.</summary>
	public class KbdHookInterface
	{
		/// <summary>
		/// Keylock Structure used by Native.
		/// </summary>
		public struct Keylock
		{
			/// <summary>
			/// Sentinel bytes array
			/// </summary>
			[MarshalAs(UnmanagedType.ByValArray, SizeConst=KbdHookConst.KEY_POSITION_COUNT)]
			public byte[] Sentinel;
			/// <summary>
			/// Length of IL sentinel sent by a program
			/// </summary>
			public int SentinelLength;
		};

		
		/// <summary>
		/// MSR class to set in the native structure MSR
		/// </summary>
		public struct MSR
		{
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte StartSentinel1;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte StartSentinel2;

			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte StartSentinel3;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte StartSentinel4;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte EndSentinel1;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte EndSentinel2;

			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte EndSentinel3;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte EndSentinel4;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public byte GeneralFooter;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public short Timeout;
			
			/// <summary>
			/// MSR controller init values
			/// </summary>
			public short TrackInfo;
		};

		/// <summary>
		/// KbdDataCallBack delegate for Native code
		/// </summary>
		protected static KbdDataCallBack g_objKbdCallback = null;

		/// <summary>
		/// MSR - its copy array
		/// </summary>
		protected static byte[] g_abyMSRData = new byte[1];
		
		/// <summary>
		/// MSR - Number of characters to be read from MSR
		/// </summary>
		protected static int g_iNoOfMSRChars = 0;

		/// <summary>
		/// MSR - Flag whether the MSR thread runs
		/// </summary>
		protected static bool g_bRunMSRThread = false;


		/// <summary>
		/// struct to pass from native to receive MSR data
		/// </summary>
		protected static IntPtr g_objMSROverlapped = IntPtr.Zero;

		/// <summary>
		/// Queue for MSR Data
		/// </summary>
		protected static Queue g_objMSRDataQueue = null;

		/// <summary>
		/// Keylock - position
		/// </summary>
		protected static int g_iKeyLockData = 0;

		/// <summary>
		/// Keylock - Flag whether the Keylock thread runs
		/// </summary>
		protected static bool g_bRunKeyLockThread = false;


		/// <summary>
		/// struct to pass from native to retrieve Keylock data
		/// </summary>
		protected static IntPtr g_objKeyLockOverlapped = IntPtr.Zero;

		/// <summary>
		/// Queue for Keylock Data
		/// </summary>
		protected static Queue g_objKeylockDataQueue = null;

		/// <summary>
		/// Initialize the native module.
		/// </summary>
		static KbdHookInterface()
		{
			// Runs once before any member is used, so the native module is prepared before the
			// first DllImport call.
			opos.process.NativeInitializer.InitializeNativeModule("KBDHook.dll");
		}

		/// <summary>
		/// Initialize KbdHook DLL.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="Open")]
		protected static extern int Open(int iDevtype, IntPtr objDevStruct);
		
		/// <summary>
		/// Release KbdHook DLL.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="Close")]
		protected static extern int Close(int iDevtype);
		
		/// <summary>
		/// Release the callback.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="StopCallback")]
		protected static extern int StopCallback(int iDevtype, KbdDataCallBack objKbdDataCallBack);
		
		/// <summary>
		/// Set the callback.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="StartCallback")]
		protected static extern int StartCallback(int iDevtype, KbdDataCallBack objKbdDataCallBack);
		
		/// <summary>
		/// Get Keylock position.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="GetKeylockPosition")]
		protected static extern int GetKeylockPosition();

		/// <summary>
		/// Set Keylock position.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="SetKeylockPosition")]
		protected static extern void SetKeylockPosition(int iKeylockPosition);

		/// <summary>
		/// Initialize KbdHook process.
		/// </summary>
		[DllImport("KBDHook.dll", EntryPoint="Connect")]
		protected static extern void Connect();
		
		/// <summary>
		/// This is a callback method called from Native Class for key data.
		/// </summary>
		/// <param name="iDevType">MSR Device type.</param>
		/// <param name="objData">MSR data.</param>
		/// <param name="iLength">MSR Data length.</param>
		public static void KbdDataCallback(int iDevType , IntPtr objData, int iLength)
		{
			// Called from native code. MSR bytes are copied into a new array of iLength before
			// queuing; a keylock event is a single 32-bit position read from objData.
			if(iDevType == KbdHookConst.MSR_DEVICE)	/* MSR Device = 0 */
			{
				byte[] abyMSRData = new byte[iLength];				
				Marshal.Copy(objData, abyMSRData, 0, iLength);		
				g_objMSRDataQueue.Enqueue(abyMSRData);
			}
			
			if(iDevType == KbdHookConst.KEYLOCK_DEVICE) /* KEYLOCK Device = 1 */
			{
				int iKeyLockData = Marshal.ReadInt32(objData);
				g_objKeylockDataQueue.Enqueue(iKeyLockData);
			}
		}
		
		/// <summary>
		/// Set callback and create a thread.
		/// </summary>
		/// <param name="iDevType">0: MSR, 1: Keylock</param>
		/// <param name="objDevstruct">MSR: MSR structure
		///  							Keylock: Keylock sentinel</param>
		public static int StartHook(int iDevType, Object  objDevstruct)
		{
			int iRetStatus = HookConst.ERROR_START_KBDHOOK_FAILED;
			
			//Setting the callback of an argument
			if(g_objKbdCallback == null)
			{
				// One delegate serves both device types and stays referenced from a static field,
				// so the garbage collector cannot collect it while native code holds its pointer.
				g_objKbdCallback = new KbdDataCallBack(KbdDataCallback);
			}
			
			if(iDevType == KbdHookConst.MSR_DEVICE) /* MSR Device */
			{
				// A fresh queue drops anything left from a previous session.
				g_objMSRDataQueue = Queue.Synchronized(new Queue());

				Object test  = new MSR();
				// The struct is boxed so reflection SetValue writes into that same box; on an
				// unboxed copy the updates would be lost. Fields come from matching GetXxx
				// methods, e.g. GetTimeout sets Timeout.
				test = ConvertObjectToStruct(objDevstruct,test);
				
				UnmanagedMemory objPin = new UnmanagedMemory();
				// Open receives this pointer, and the buffer is freed only in StopHook after
				// Close.
				g_objMSROverlapped = Marshal.AllocHGlobal(Marshal.SizeOf(test));
				
				objPin.PinnedLock(test);
				// fDeleteOld is false because the buffer is newly allocated and holds nothing to
				// release.
				Marshal.StructureToPtr(test,g_objMSROverlapped, false);
				
				//Open - MSR
				iRetStatus = Open(KbdHookConst.MSR_DEVICE, g_objMSROverlapped);
				
				// Pinning spans only the copy and the Open call; native code is given the
				// unmanaged buffer, not the boxed struct.
				objPin.PinnedUnLock();

				// The callback is registered only after Open succeeds, and the run flag is set
				// only when both return success; otherwise the first failing status is returned.
				if(iRetStatus == HookConst.KBDHOOK_SUCCESS)
				{
					//Callback to register from the native.
					//StartCallback - MSR
					iRetStatus = StartCallback(KbdHookConst.MSR_DEVICE, g_objKbdCallback);

					if(iRetStatus == HookConst.KBDHOOK_SUCCESS)
					{
						g_bRunMSRThread = true;
					}
				}
				return iRetStatus;
			}
			else if (iDevType == KbdHookConst.KEYLOCK_DEVICE) /* Keylock Device */
			{
				// Same sequence as the MSR branch, using the keylock sentinel structure.
				UnmanagedMemory objPin = new UnmanagedMemory();
				g_objKeylockDataQueue = Queue.Synchronized(new Queue());
				
				Object test = new Keylock();
				test = ConvertKeylockObjectToStruct(objDevstruct,test);
				
				g_objKeyLockOverlapped = Marshal.AllocHGlobal(Marshal.SizeOf(test));
				objPin.PinnedLock(test);
				Marshal.StructureToPtr(test,g_objKeyLockOverlapped, false);
				
				//Open - Keylock
				iRetStatus = Open(KbdHookConst.KEYLOCK_DEVICE, g_objKeyLockOverlapped);
				objPin.PinnedUnLock();

				if(iRetStatus == HookConst.KBDHOOK_SUCCESS)
				{
					//Callback to register from the native.
					//StartCallback - Keylock 
					iRetStatus = StartCallback(KbdHookConst.KEYLOCK_DEVICE, g_objKbdCallback);

					if(iRetStatus == HookConst.KBDHOOK_SUCCESS)
					{
						g_bRunKeyLockThread = true;
					}
				}
				return iRetStatus;
			}
			// Only 0 (MSR) and 1 (keylock) are accepted.
			return HookConst.ERROR_CONNECT_WRONG_DEVICE_TYPE;
		}
		
		/// <summary>
		/// Release the callback.
		/// </summary>
		/// <param name="iDevType">0: MSR, 1:Keylock</param>
		public static int StopHook(int iDevType)
		{
			int iRetStatus = HookConst.ERROR_STOP_KBDHOOK_FAILED;
			
			if(iDevType == KbdHookConst.MSR_DEVICE)
			{
				// Register to release from the native callback.
				//StopCallback - MSR
				iRetStatus = StopCallback(KbdHookConst.MSR_DEVICE, g_objKbdCallback);

				// The callback is removed before Close, and the buffer is freed after Close. If
				// StopCallback fails, nothing is closed or freed and its status is returned.
				if(iRetStatus == HookConst.KBDHOOK_SUCCESS)
				{
					//Close - MSR
					iRetStatus = Close(KbdHookConst.MSR_DEVICE);
					
					// Freed whatever Close returned; unread swipes are then discarded.
					Marshal.FreeHGlobal(g_objMSROverlapped);
					
					// Delete all the data that was accumulated in the queue.
					g_objMSRDataQueue.Clear();
					
					return iRetStatus;
				}
			}
			else if(iDevType ==  KbdHookConst.KEYLOCK_DEVICE)
			{
				// Register to release from the native callback.
				//StopCallback - Keylock
				iRetStatus = StopCallback(KbdHookConst.KEYLOCK_DEVICE, g_objKbdCallback);

				if(iRetStatus == HookConst.KBDHOOK_SUCCESS)
				{
					//Close - Keylock
					iRetStatus = Close(KbdHookConst.KEYLOCK_DEVICE);
					
					Marshal.FreeHGlobal(g_objKeyLockOverlapped);
					g_objKeylockDataQueue.Clear();
					
					return iRetStatus;
				}
			}
			else
			{
				return HookConst.ERROR_DISCONNECT_WRONG_DEVICE_TYPE;
			}
			
			return iRetStatus;
		}
		
		/// <summary>
		/// Stop thread.
		/// </summary>
		/// <param name="iDevType">0: MSR, 1:Keylock</param>
		public static void StopThread(int iDevType)
		{
			// Clears the run flag only. The polling loop notices within one 50 ms sleep; the read
			// methods set the flag back to true, so one call releases one pending read.
			if(iDevType == KbdHookConst.MSR_DEVICE)
			{
				g_bRunMSRThread = false;
				return;
			}
			if(iDevType == KbdHookConst.KEYLOCK_DEVICE)
			{
				g_bRunKeyLockThread = false;
				return;
			}
		}
		
		/// <summary>
		/// Get Data from queue for MSR Device
		/// </summary>
		public static String GetMSRData()
		{
			String strReadString = "";
			int iCount = 0;
			// Blocks until a swipe is queued or StopThread clears the flag.
			PeekMSRData();
			
			//If thread stopped, return null to stop the MSR.
			if(!g_bRunMSRThread)
			{
				// A swipe already queued at stop time stays queued for the next call.
				strReadString = null;
			}
			else
			{
				//Swap byte array to string and return it.
				System.Text.UTF8Encoding objUTF8 = new System.Text.UTF8Encoding();
				// The whole array is decoded as UTF-8; invalid byte sequences become U+FFFD with
				// this encoder.
				char[] strBuf = new char[objUTF8.GetCharCount(g_abyMSRData)];
				objUTF8.GetChars(g_abyMSRData, 0, g_abyMSRData.Length, strBuf, 0);
				strReadString = new string(strBuf);
				
				//Loop through and make sure it cleared the previous data
				for(iCount = 0; iCount < g_iNoOfMSRChars ; iCount++)
				{
					g_abyMSRData[iCount] = 0;
				}
			}
			g_iNoOfMSRChars = 0;
			// Re-armed so the next call blocks again, even after a stop.
			g_bRunMSRThread = true;
			
			return strReadString;
		}
		
		/// <summary>
		/// Wait for the MSR data to be read in MSR thread
		/// </summary>
		protected static void PeekMSRData()
		{
			// Polls every 50 ms; when the flag is false it returns without touching g_abyMSRData,
			// so the previous buffer remains.
			while (g_bRunMSRThread)
			{
				if(g_objMSRDataQueue.Count != 0)
				{
					g_abyMSRData = (byte[])g_objMSRDataQueue.Dequeue();
					return;
				}
				else
				{
					try
					{
						System.Threading.Thread.Sleep(50);
					}
					catch
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Peek Keylock data from CallbackQueue
		/// </summary>
		/// <returns>
		/// Keylock data.
		/// Keylock position data.
		/// </returns>
		public static int GetKeylockData()
		{
			// Blocks until a keylock event is queued or StopThread clears the flag.
			PeekKeyLockData();
			
			//If thread stopped, return -1 to stop the keylock.
			if(!g_bRunKeyLockThread)
			{
				// -1 marks a released wait rather than a received position.
				g_iKeyLockData = -1;
			}
			// Re-armed so the next call waits again.
			g_bRunKeyLockThread = true;
			
			return g_iKeyLockData;
		}
		
		/// <summary>
		/// Wait for the Keylock data to be read in the Keylock thread
		/// </summary>
		protected static void PeekKeyLockData()
		{
			while (g_bRunKeyLockThread)
			{
				if(g_objKeylockDataQueue.Count != 0)
				{
					g_iKeyLockData = (int) g_objKeylockDataQueue.Dequeue();
					return;
				}
				else
				{
					try
					{
						System.Threading.Thread.Sleep(50);
					}
					catch
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Keylock - To get the actual Keylock position
		/// <para>Retruns - Keylock position</para>
		/// </summary>
		public static int GetCurrentKeylockPosition()
		{
			return GetKeylockPosition();
		}
		
		/// <summary>
		/// Convert Keylock object to equavalent native structure
		/// </summary>
		/// <param name="objObject">Sentinel.</param>
		/// <param name="objStruct">Structure.</param>
		protected static Object ConvertKeylockObjectToStruct(Object objObject, Object objStruct)
		{
			Object objReturnStruct = objStruct;
			String strSenLenPropName = "SentinelLength";
			String strSentinelPropName = "Sentinel";
			System.Reflection.FieldInfo objFieldInfo = null;
			Object objMethodRetVal = null;
			int iCount = 0;
			int iLength = 0;
			
			//Convert sentinel length
			System.Reflection.MethodInfo objMethod = objObject.GetType().GetMethod("Get" + strSenLenPropName);
			// objObject must have public parameterless GetSentinelLength and GetSentinel methods;
			// if either is missing, GetMethod returns null and Invoke throws
			// NullReferenceException.
			objFieldInfo = objStruct.GetType().GetField(strSenLenPropName);
			objMethodRetVal = objMethod.Invoke(objObject, null);
			// The length is read as Int32 to bound the copy and converted separately to the
			// field's type.
			iLength = (int) System.Convert.ChangeType(objMethodRetVal, TypeCode.Int32);
			objMethodRetVal = System.Convert.ChangeType(objMethodRetVal, objFieldInfo.FieldType);
			objFieldInfo.SetValue(objReturnStruct, objMethodRetVal);

			//Convert sentinel 
			objMethod = objObject.GetType().GetMethod("Get" + strSentinelPropName);
			objFieldInfo = objStruct.GetType().GetField(strSentinelPropName);
			
			//If the Get method returns a array, convert it to native array
			objMethodRetVal = objMethod.Invoke(objObject, null);
			Type elementType = objMethodRetVal.GetType().GetElementType();
			// The native field is a fixed array of KEY_POSITION_COUNT (10) elements, so the array
			// always has that size, as the marshaler requires; uncopied positions stay 0.
			int iSize = KbdHookConst.KEY_POSITION_COUNT;
			Object objNetNativeArray = Array.CreateInstance(elementType, iSize);
			
			//Convert to native array
			for (iCount = 0; iCount < iSize && iCount < iLength; iCount++)
			{
				 ((Array)objNetNativeArray).SetValue(((Array)objMethodRetVal).GetValue(iCount), iCount);
			}
			// Example: SentinelLength 3 with a 5-byte source copies 3 bytes, and 12 copies 10. A
			// length beyond the source array makes GetValue throw IndexOutOfRangeException. The
			// source elements must be bytes for SetValue to accept the array.
			objFieldInfo.SetValue(objReturnStruct, objNetNativeArray);
			return objReturnStruct;
		}

		/// <summary>
		/// Convert MSR object to equavalent native structure
		/// </summary>
		/// <param name="objObject">MSR object</param>
		/// <param name="objStruct">MSR structure</param>
		protected static Object ConvertObjectToStruct(Object objObject, Object objStruct)
		{
			Object objReturnStruct = objStruct;
			// Every public method named Get* is tried, including inherited ones such as GetType;
			// names without a matching field are ignored, and methods needing arguments throw on
			// Invoke and are skipped.
			System.Reflection.MethodInfo[] objMethods = objObject.GetType().GetMethods();
			System.Reflection.FieldInfo[] objFields = objStruct.GetType().GetFields();
			int i = 0;
			int j = 0;
			String strMethodName = "";
			String strPropName = "";
			Object objMethodRetVal = null;
			int iLength = 0;

			//Sentinel convert
			Object objNewArray = null;
			
			try
			{
				//Properties
				for(i = 0; i < objMethods.Length; i++)
				{
					strMethodName = objMethods[i].Name;
					if(strMethodName.StartsWith("Get"))
					{
						try
						{
							objMethodRetVal = objMethods[i].Invoke(objObject,null);
						}
						catch(Exception)
						{
							continue;
						}

						strPropName = strMethodName.Substring("Get".Length);

						for(j=0; j<objFields.Length; j++)
						{
							// Names match case-sensitively against the text after "Get", e.g.
							// GetTrackInfo fills TrackInfo.
							if(strPropName.Equals(objFields[j].Name))
							{
								if(objMethodRetVal != null && objMethodRetVal.GetType().IsArray)
								{
									//If the Get method returns a array, convert it to native array
									iLength = ((Array) objMethodRetVal).Length;
									objNewArray = Array.CreateInstance(objMethodRetVal.GetType().GetElementType(), iLength);

									Array.Copy((Array) objMethodRetVal, 0, (Array) objNewArray, 0, iLength);
									objNewArray = System.Convert.ChangeType(objNewArray, objFields[j].FieldType);
									objFields[j].SetValue(objReturnStruct, objNewArray);
								}
								else //Convert it to the field type
								{
									// ChangeType checks ranges: a Timeout above 32767 throws
									// OverflowException, and a null for a value-type field throws
									// InvalidCastException. The outer handler then abandons all
									// remaining methods, leaving later fields at zero.
									objMethodRetVal = System.Convert.ChangeType(objMethodRetVal, objFields[j].FieldType);
									objFields[j].SetValue(objReturnStruct, objMethodRetVal);
								}
								break;
							}
						}// for(j=0; j<objFields.Length; j++)
					}
				}//for(i = 0; i < objMethods.Length; i++)
			}
			catch(Exception)
			{

			}
			// The boxed struct is returned the same way after a partial conversion as after a full
			// one.
			return objReturnStruct;
		}
	}
}
