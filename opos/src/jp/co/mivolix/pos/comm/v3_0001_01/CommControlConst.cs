namespace jp.co.mivolix.pos.comm.v3_0001_01
{
	using jp.co.mivolix.pos.comm.v3_0001;

	/// <summary>
	/// This is a constant extended in the spec of the USB printer class.
	/// </summary>
	public class CommControlConst : jp.co.mivolix.pos.comm.v3_0001.CommControlConst
	{
		//***************************************************************************************
		//	Port control message
		//***************************************************************************************
		/// <summary>
		/// USB printer class device attaches : It is 0x01000000.
		/// </summary>
		public const int PORT_TYPE_USB_PrinterClass = 0x01000000;

		/// <summary>
		/// USB dedicated driver use : It is 0x00000003.
		/// </summary>
		public const int PORT_TYPE_USB_VendorClass = 0x00000003;



		/// <summary>
		/// This is a constant worth specifying to set up the $PcSdkParam by DevInfoBag class of the ControlObject class.
		/// PortType : It is 0.
		/// </summary>
		public const int PCS_PARAM_PORT_TYPE = 0;

		/// <summary>
		/// This is a constant worth specifying to set up the $PcSdkParam by DevInfoBag class of the ControlObject class.
		/// Name : It is 1.
		/// </summary>
		public const int PCS_PARAM_NAME = 1;
		
		/// <summary>
		/// Serial communication baud rate : It is 115200.
		/// </summary>
		public const int SERIAL_BR_115200 = 115200;
	}

	/// <summary>
	///Class called for PortHandler port control. Please ControlObject class for more detail illustration.
	/// </summary>
	public class PortHandlerIO : jp.co.mivolix.pos.comm.v3_0001.PortHandlerIO
	{
		/* Variable declaration & definition <PROTECTED> */
		/**
		 * <p>ネイティブモジュール名(Windows).(DLL名)</p>
		 */
		protected const string PH_MODULE_NAME_01 = "CSMivolixPHJNI_3_0001_01.dll";

		//***********************************************
		//	JNI interface methods(PortHandler)
		//***********************************************
		/* Function declaration & definition <PROTECTED> */
		/// <summary>
		/// JNI interface methods(PortHandler)
		/// </summary>
		/// <param name="Handle">Handle</param>
		/// <param name="ControlID">Port control message</param>
		/// <param name="AstrValue">Driver information</param>
		/// <param name="nElementCount">Driver information length</param>
		/// <returns>Application execution result</returns>
		[System.Runtime.InteropServices.DllImport(PH_MODULE_NAME_01, CharSet=System.Runtime.InteropServices.CharSet.Unicode)]
		protected extern static int CS_GetPortConfigString(
													System.IntPtr		Handle,
													int					ControlID,
													[System.Runtime.InteropServices.Out] char[]	AstrValue,
													[System.Runtime.InteropServices.In][System.Runtime.InteropServices.Out] int[]		nElementCount);

		/// <summary>
		/// Loads the library automatically when using the function extending from this class.
		/// </summary>
		static PortHandlerIO()
		{
			// The static constructor runs before the first use of the class, so the port library
			// is loaded from the driver folder before CS_GetPortConfigString is first called and
			// the DllImport resolves to the already loaded module.
			opos.process.NativeInitializer.InitializeNativeModule(PH_MODULE_NAME_01); 
		}

		/// <summary>
		/// Native function calling method (GetPortConfiuratuinString) wrapper.
		/// </summary>
		/// <param name="Handle">Handle to use.</param>
		/// <param name="ControlID">Control number to use.</param>
		/// <param name="AstrValue">Information to get.</param>
		/// <param name="nElementCount">The number of arrays for the information to get.</param>
		/// <returns>Execution result.</returns>
		protected int GetPortConfigString(
									long			Handle,
									int				ControlID,
									char[]			AstrValue,
									int[]			nElementCount )
		{
			// Each array is pinned for the duration of the native call so the native side sees a
			// stable address, then unpinned in reverse order.
			UnmanagedMemory	pAstrValue = new UnmanagedMemory();
			UnmanagedMemory pnElementCount = new UnmanagedMemory();

			pAstrValue.PinnedLock(AstrValue);

			pnElementCount.PinnedLock(nElementCount);

			int ret = CS_GetPortConfigString((System.IntPtr)Handle, ControlID, AstrValue, nElementCount );

			pnElementCount.PinnedUnLock();

			pAstrValue.PinnedUnLock();

			return ret;
		}
		//***************************************************
		//	driver control
		//***************************************************
		/// <summary>
		/// Method to control the port that uses the PortHandler. This method calls the JNI interface method. Match the constant in the class of ControlObject or use the constant specific for this method. (OR operation can be also used. It is used often, when specifying ControlConst and the specific constant for the PortHandler at same time.)
		/// </summary>
		/// <param name="cis">The object inherited by CommonIOStruct that has various information used.</param>
		public override void PortIoControl(CommonIOStruct cis)
		{
			// Return value
			int		ret = 0;

			CheckOpenPort();

			int		CommandID;		// Control Code
			byte[]  SendData;		// Data Parameter
			int		SendByte;		// Sending length
			byte[]  RecvData;		// Received data
			int		RecvByte = 4;	// Receiving length

			int[]		nElementCount = new int[1];
			char[]		AstrValue = null;
			int[]		pnElementCount = new int[1];
			string[]	MivolixDrv = new string[1];

			if(!(cis is PortHandlerIOStruct))
				ThrowCommException(8);

			PortHandlerIOStruct	pStruct = (PortHandlerIOStruct)cis;

			CommandID = cis.GetCommandID();

			SendData = pStruct.GetSendData();
			SendByte = pStruct.GetSendByte();

			RecvData = pStruct.GetRecvBuffer();
			/*
			 * Data is varied in case of PortHandler. Thus it is the minimum data.
			 * 
			 * USB is 1byte. In case of serial and parallel, it is 4bytes(retry or not, wait timer, etc.)
			 * * GetPortConfigString : (USB) Mivolix Device or not Return value & Recvbyte are also changed.
			 */
			try
			{
				switch(CommandID){

				case 1: //(ULONG) asbNotifyCount(nElementCount)
																		//	Same value as older
				{
					UnmanagedMemory	unAstrValue = new UnmanagedMemory();
					UnmanagedMemory	unpnElementCount = new UnmanagedMemory();

					unpnElementCount.PinnedLock(pnElementCount);
					ret = this.GetPortConfigString(m_JNIHandle, CommandID, AstrValue, pnElementCount);
					unpnElementCount.PinnedUnLock();

					if(ret != 0 )
							ThrowJNIErrorException(ret);


					// First call passes a null buffer and only learns the required length; the
					// second call fills a buffer of exactly that size. A zero length gives an
					// empty string, which takes the non-"PID_0202" branch.
					AstrValue = new char[pnElementCount[0]];

					unAstrValue.PinnedLock(AstrValue);
					unpnElementCount.PinnedLock(pnElementCount);
					ret = this.GetPortConfigString(m_JNIHandle, CommandID, AstrValue, pnElementCount);
					unpnElementCount.PinnedUnLock();
					unAstrValue.PinnedUnLock();

					// Upper-cased so the "PID_0202" match is case-insensitive against whatever
					// casing the driver reports.
					MivolixDrv[0] = new string(AstrValue).ToUpper();

					if(ret != 0 )
							ThrowJNIErrorException(ret);


					// A vendor device reports a 1-byte reply (0x03); any other USB device gets the
					// 4-byte reply 01 00 00 00, so RecvData must hold at least 4 bytes.
					if(MivolixDrv[0].IndexOf("PID_0202") != -1){	// MIVOLIX device

						RecvData[0] = 0x03;
						nElementCount[0] = 1;
					}
					else{														// NotMIVOLIX device

						RecvData[0] = 0x01;
						RecvData[1] = 0x00;
						RecvData[2] = 0x00;
						RecvData[3] = 0x00;

						nElementCount[0] = 4;
					}
				}
				break;
                // All other command IDs keep the base class behaviour unchanged.
                default:
                    base.PortIoControl(cis);
                    return;
				}

			}catch{//	Exception.jni_error exception thrown when COMM_ATTACH_^ USB driver not installed etc. occurs, during install check.
				if(CommandID != 1)
					throw;
				ThrowCommException(10);
			}

			// ret is 0 on every path that reaches here, so this check does not throw.
			if(0 != ret)
					ThrowJNIErrorException(ret);

			pStruct.SetRecvData(RecvData);
			// The reply length comes from nElementCount, not RecvByte: 1 or 4 for command 1; the
			// default branch returns with the base class result.
			pStruct.SetRecvByte(nElementCount[0]);

		}

		//**********************************************************************************
		//	Various exception thrown
		//**********************************************************************************

		/// <summary>
		/// Generates the exception corresponding to the JNI-returned error code.
		/// </summary>
		/// <param name="JNIErrorID">Error code from the JNI.</param>
		private void ThrowJNIErrorException(int JNIErrorID)
		{
			// Maps native return codes to comm error codes; several codes share one comm error,
			// e.g. -1, -3 and -7 all become 8.
			switch(JNIErrorID){

			case 0:
				//	Successful completion.
				return;

			case -1:
				//	Invalid variable(aborted process).
				ThrowCommException(8);
				return;

			case -2:
				//	outOfBoundsException/NullPointerException(aborted process).
				ThrowCommException(3);
				return;

			case -3:
				//	Received data exceed the array boundary.
				ThrowCommException(8);
				return;

			case -4:
				//	Timeout period expired.
				ThrowCommException(9);
				return;

			case -5:
				//	PortHandlerWin32 error.
				ThrowCommException(21, "PortHandler Win32 error.");
				return;

			case -6:
				//	Memory allocation error.
				ThrowCommException(21, "PortHandler allocation error.");
				return;

			case -7:
				//	Invalid parameter error.
				ThrowCommException(8);
				return;

			case -8:
				//	Canceled by the user.
				ThrowCommException(20);
				return;

			case -9:
				//	The communication driver or the communication device is not on.
				ThrowCommException(4);
				return;

			case -10:
				//	Communicating with this process so busy
				ThrowCommException(12);
				return;

			case -11:
				//	Checksum does not match the error.
				ThrowCommException(11);
				return;

			// The following are for PortHandlerWin32

			case -12:
				//	An event occurs(failed to attach the device such as the USB in case of : COMM_ERR_OTHER_EVENT)
				ThrowCommException(20, "PortHandler PENDING");
				return;

			case -13:
				//	Access denied(driver is down)
				ThrowCommException(20, "PortHandler PERMISSION_ERROR");
				return;

			case -14:
				//	It is not for MIVOLIX(or TM printer not installed)
				ThrowCommException(20, "PortHandler NOT_MIVOLIX");
				return;

			case -15:
				//	Parameter designation error
				ThrowCommException(3);
				return;

			case -16:
				//	Other illegal access(failed to aspi call EXEC,POST, etc. : parameter is also illegal)
				ThrowCommException(3);
				return;

			case -17:
				//	Illegal handling
				ThrowCommException(12);
				return;

			case -18:
				//	Illegal handling
				ThrowCommException(13);
				return;

			}
			//Error is not defined
			if(JNIErrorID == -100) {
				ThrowCommException(21, "PortHandlerIO JNI illegal error.");
			} else {
				ThrowCommException(21, "PortHandler unexpected error.");
			}
		}
	}
}
