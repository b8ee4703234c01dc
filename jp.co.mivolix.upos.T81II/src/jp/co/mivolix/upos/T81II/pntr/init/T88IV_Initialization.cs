using System;
using System.Threading;
using System.IO;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001;


namespace jp.co.mivolix.upos.T81II.pntr.init
{
	// 
	/// <summary>
	/// This class is a subordinate class of <c>PrinterInitializer</c>.
	/// This is specialized for initialization processing of T88IV printer.
	/// </summary>
	/// 
	public class T88IV_Initialization : T88III_Initialization
	{
		// 
		/// <summary>
		/// Constructor (This method doen't do anything)
		/// </summary>
		///
		public T88IV_Initialization() 
		{
		}
		
		///
		/// <summary>
		/// Common data beyond model, Network IP address is initialized.
		/// </summary>
		/// <remarks>Initializes member variables.</remarks>		
		/// <param name="iPortType">0 : Serial or USB <BR/> 
		///                         1 : Parallel or Printer Port <BR/>
		///                         2 : Ethernet, Wi-Fi, or PortHandler(UPOS special)</param>
		/// 
		protected override void InitializeObject(int iPortType)
		{
			// The base list is replaced so that function 111 is included.
			base.InitializeObject(iPortType);
			
			// G! parameter 
			m_abyGSISupportFunction = new byte[]{1, 2, 3, 69, 111, 112, 113};

			// Key code data acquisition 
			m_abyGetKeyCodeCommand = new byte[]{0x1d, 0x28, 0x4c, 0x04, 0x00, 0x30, 0x40, 0x4b, 0x43};
		}


		///
		/// <summary>
		/// This method checks if the model supports information of detailed specification (Model Name, Firm Version, Language, Mode).
		/// </summary>
		/// <param name = "bFlag"> True : This model supports information of detailed specification.<BR/>
		///                      False : This model doesn't support information of detailed specification. </param>
		/// 
		public override void CheckDetailInformation(bool bFlag) 
		{
			base.CheckDetailInformation(bFlag);
			if (bFlag) 
			{
				m_abyGSISupportFunction = new byte[]{1, 2, 3, 65, 66, 67, 68, 69, 111, 112, 113};
			} 
			else 
			{
				m_abyGSISupportFunction = new byte[]{1, 2, 3, 69, 111, 112, 113};
			}
		}

		///
		/// <summary>
		/// This method analyze firmware.
		/// </summary>
		///
		protected override void AnalyzeFirmwareVersionByID() 
		{
		}
		#region ***** Implementation of T88II_Initialization *****
		///
		/// <summary>
		/// Analyzes response of GS (.
		/// </summary>
		/// <param name="iFunctionType">
		/// G function type
		/// </param>
		/// <param name="abyData">
		/// Response data
		/// </param>
		/// <exception cref="PosControlException">
		/// <c>FAILURE</c> Can't get DeviceSetting value
		/// <c>TIMEOUT</c> A configuration item that cannot be checked within the given time.
		/// </exception>
		///
		protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
		{
			try
			{
				if (iFunctionType == 0x6f) 
				{
					// UD-A error jam status is confirmed.
					if ((abyData[3] & 0x0c) == 0x0c) //00001100
					{
						m_iDeviceColorSetting = 1;	//Color specification is inhibited.
						m_iColorSetting = 1;	
					}
				} 
				else 
				{
					base.AnalyzePrinterFunction(iFunctionType, abyData);
				}
			} 
			catch (PosControlException e) 
			{
				throw e;
			} 
			catch (Exception e) 
			{
				throw new PosControlException("No response from the device.",  ErrorCode.Failure, 0, e);
			}
		}
		#endregion

		#region ***** Implementation of T88II_Initialization *****
		///
		/// <summary>
		/// Checks response type of GS(G function type of command.
		/// </summary>
		/// <param name="iFunctionType">
		/// G function type
		/// </param>
		/// <returns>
		/// &gt;= 0 : Response data length (5 is returned if response data length is not fixed.
		/// -1 : No response
		/// </returns>
		///
		protected override int CheckPrinterFuncResType(int iFunctionType)
		{
			int iResLength = -1;
			if (iFunctionType == 0x6f) 
			{
				// Extended function
				iResLength = 8;
			} 
			else 
			{
				iResLength = base.CheckPrinterFuncResType(iFunctionType);
			}

			return iResLength;
		}
		#endregion

		#region ***** Implementation of AbstractPrinterInitialization *****
		///
		/// <summary>
		/// This method checks if the device is a genuine MIVOLIX product.
		/// </summary>
		/// <remarks>
		/// Since responses, excluding self-certification responses, are received by the Receive Thread as normal responses, data to be received as self-certification responses is received by mistake, exclusion control regulation.
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <c>ILLEGAL</c> The port name is illegal, or couldn't be connected to the device.
		/// </exception>
		///
		protected override void CheckMIVOLIXDevice()
		{
			base.CheckMIVOLIXDevice();

			Verifiability verify = new Verifiability();
			// The seed is the time in milliseconds. After masking to 8 bits, nRange2 is always 0.
			int nRange = new Random((int)(DateTime.Now.Ticks/10000)).Next() & 0x7F7F;
			nRange &= 0xff;
			int nRange2 = nRange >> 8;
			byte[] verifyConfirmData = verify.GetVerifiabilityCommand(0x31, nRange, nRange2);

			lock (m_lockResponse)
			{
				try
				{
					// Self-certification (device can be determined as genuine if response is returned. Return code is checked).
					SetWaitResponceMode(10);
					OutputData(verifyConfirmData,true);
					WaitResponse(10, m_lTimeout);
				}
				catch (PosControlException ex)
				{
					ResetWaitResponceMode();
					throw ex;
				}

				// A missing or short reply is treated as a wrong port or a non-genuine device, and
				// authentication fails.
				if (m_abyResponseData == null || m_abyResponseData.Length < 20)
				{
					// Exception occurs, if response cannot be received within given period (e.g. port name is incorrect).	
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",  ErrorCode.Illegal, 1001);
				}

				// Self-certification response confirmation
				char[] resp = new char[m_abyResponseData.Length];
				// Each byte is widened to one char, not decoded, so that offsets 3 to 18 match
				// byte positions.
				m_abyResponseData.CopyTo(resp, 0);
				string resultRespData = new string(resp, 3, 16);

				if (!verify.CheckPattern(1, nRange, resultRespData))
				{
					// Exception occurs if result of self-certification fails.
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",  ErrorCode.Illegal, 1001);
				}
			}
		}

		///
		/// <summary>
		/// This method creates command for other settings.
		/// </summary>
		/// <returns>
		/// Response data
		/// </returns>
		///
		protected override byte[] CreateOtherUserSettingCommand()
		{
			MemoryStream ms = new MemoryStream();

			byte[] byTmpData = new byte[0];

			// A colour command is built only when a colour is requested and it differs from the
			// device's setting. Otherwise an empty array is returned.
			if ((m_iDeviceColorSetting != m_iColorSetting) && (m_iColorSetting != -1))
			{
				// Change color setting (It is not possible to change it depending on model.)
				byTmpData = new byte[]{0x1d, 0x28, 0x45, 0x04, 0x00, 0x05, 0x00, 0x00, 0x00};
				byTmpData[6] = 0x74;		// Function code
				byTmpData[7] = 0x01;

				// Bit 0x02 of the request selects two-colour, and the command's last byte becomes
				// 1.
				if ((m_iColorSetting & 0x02) == 0x02)
				{
					byTmpData[8] = 0x01;
				}
			}

			try
			{
				ms.Write(byTmpData, 0, byTmpData.Length);
			}
			catch (IOException)
			{
			}

			return ms.ToArray();
		}

		///
		/// <summary>
		/// Necessary data is decided.
		/// </summary>
		///
		protected override void DecidePrinterSetting() 
		{
			// The requested colour becomes the device value before the base class decides the
			// paper width.
			if (m_iColorSetting != -1) 
			{
				m_iDeviceColorSetting = m_iColorSetting;
			}
			base.DecidePrinterSetting();
		}
		
		///
		/// <summary>
		/// This method confirms user settings.
		/// </summary>
		/// <remarks>
		/// This method checks if it is necessary to obtain user settings, and obtains settings only if necessary.
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <c>TIMEOUT</c>  A configuration item that cannot be checked within the given time
		/// Can't get DeviceSetting value,It'll be thrown if response data length from Device was incorrect from dipSW check.
		/// </exception>
		///
		protected override void CheckUserSetting()
		{
			base.CheckPrinterFunction();

			byte[] byTmpData = new byte[]{0x1d, 0x28, 0x45, 0x02, 0x00, 0x06, 0x00};

			// Colour is read from the device only once. After the first read the value is no
			// longer MinValue.
			if (m_iDeviceColorSetting == Int32.MinValue) 
			{
				lock (m_lockResponse) 
				{
					byTmpData[6] = 0x74;	// Function code
					try 
					{
						SetWaitResponceMode(7);
						OutputData(byTmpData, true);
						WaitResponse(7, m_lTimeout);
					}
					catch (PosControlException ex)
					{
						ResetWaitResponceMode();
						throw ex;
					}
					if (m_abyResponseData == null) 
					{
						throw new PosControlException("Could not complete processing within the given amount of time.",  ErrorCode.Timeout,  0);
					}
					// The device value starts as single colour (1), and bit 0x02 is added when
					// byte 6 of the reply is '2'.
					m_iDeviceColorSetting = 1;
					if (m_abyResponseData[6] == '2') 
					{
						m_iDeviceColorSetting |= 0x2;
					}
				}
			}
		}
		#endregion
	}
}
