using System;
using System.Text;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.upos.core.v1_14_0001.pntr.cmd;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.T81II.pntr.init
{
	// 
	/// <summary>
	/// This class is a subordinate class of <c>PrinterInitializer</c>.
	/// This is specialized for initialization processing of T81II printer.
	/// </summary>
	/// 
	public class T81II_Initialization : T88IV_Initialization
	{
        /// <summary> Manufacturer of the device is obtained. If the vendor is successfully obtained, it is set to true.</summary>
        protected bool m_bFirstInitialized;

		// 
		/// <summary>
		/// Constructor (this method is empty)
		/// </summary>
		///
		public T81II_Initialization() 
		{
		}
		
		///
		/// <summary>
		/// Common data beyond model,Network IP address etc is initialized.
		/// </summary>
		/// <remarks>Initializes member variables.</remarks>		
		/// 
		protected override void InitializeObject(int iPortType) 
		{
            base.InitializeObject(iPortType);
			// G! parameter 
			m_abyGSISupportFunction = new byte[]{1, 2, 65, 69};
			m_abySettingCommand = new byte[][]{new byte[]{0x1d, 0x50, 0xcb, 0xcb, 0x1b, 0x63, 0x33, 0x00, 0x1b, 0x63, 0x34, 0x00}};
			// MinValue marks the width as not yet known, so GetDeviceInformation can tell it apart
			// from 0 (non-PortHandler) and default it to 80 mm.
			m_iDeviceRecPaperSize             = int.MinValue;
            m_bCheckMIVOLIXDevice = true;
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
				// Both branches assign the same list, so for this model the flag does not change
				// the supported functions.
				m_abyGSISupportFunction = new byte[]{1, 3, 65, 69, 112, 113};
			} 
			else 
			{
				m_abyGSISupportFunction = new byte[]{1, 3, 65, 69, 112, 113};
			}
		}

		///
		/// <summary>
		/// Device initialization
		/// </summary>
		/// 
		protected override void InitializeCommon() 
		{
			// The PortHandler check must come before GetDeviceInformation, because that method
			// queries the device only through PortHandler.
			if (m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct) 
			{
				//When port control is PortHandler, check initialization of PortHandler
				CheckPortHandlerInitialized();
			}

			// Acquire device information
			GetDeviceInformation();
			
			// Confirmation of status
			ResetPrinter();
			// Each step rethrows PosControlException, so the first failing step stops the whole
			// initialization.
			try 
			{
				GetPrinterStatus(false);
			} 
			catch (PosControlException e) 
			{
				throw e;
			}

			//Confirmation of the device
			try 
			{
				// Authentication runs before any setting is read or changed, so those steps are
				// never applied to a device that fails the check.
				CheckMIVOLIXDeviceForPCS();
			} 
			catch (PosControlException e) 
			{
				throw e;
			}
			
			// Confirm of printer specification by G! command
			try 
			{
				CheckPrinterFunction();
			} 
			catch (PosControlException e) 
			{
				throw e;
			}
			// Confirm of printer settings （by DLE EOT ）
			try 
			{
				CheckPrinterSetting();
			} 
			catch (PosControlException e) 
			{
				throw e;
			}
			// Configuration setting of printer
			try 
			{
				UpdatePrinterSetting();
			} 
			catch (PosControlException e) 
			{
				throw e;
			}
			// Set of necessary data
			try 
			{
				DecidePrinterSetting();
			} 
			catch (PosControlException e) 
			{
				throw e;
			}
			// Confirmation of status
			try 
			{
				GetPrinterStatus(true);
			} 
			catch (PosControlException e) 
			{
				throw e;
			}
			
		}
		
		///
		/// <summary>
		/// This method acquires information of the device.
		/// </summary>
		///
		protected override void GetDeviceInformation() 
		{
			string prstr = new System.Text.StringBuilder("\0").ToString();
			string terminalEncoding =  null;
			string envOS = System.Environment.GetEnvironmentVariable("OS");
			terminalEncoding = "UTF-16LE";

			int nullCount = 1;
			try 
			{
				nullCount = System.Text.Encoding.GetEncoding(terminalEncoding).GetBytes(prstr).Length;
			} 
			catch (Exception) 
			{
		
			}
			// When the port is not a PortHandler, the paper width is set to 0 and no device
			// information is read.
			if ( !(m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct)) 
			{
				m_iDeviceRecPaperSize = 0;
				return;
			} 
			
			if (m_bFirstInitialized) 
			{
				return;
			}

			// Receipt printed width
			if (m_iDeviceRecPaperSize == Int32.MinValue) 
			{
				m_iDeviceRecPaperSize = 8000;	// 80mm Paper size is set. 
			}

			// Type ID
			PortHandlerIOStruct ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2", 1074200586, m_objPortControl);
			int resultNum = ownPHIOStr.GetRecvByte();
			byte[] result = ownPHIOStr.GetRecvData();
			
			if (resultNum == 4) 
			{
				byte[] result4 = new byte[resultNum];
				Array.Copy(result, 0, result4, 0, resultNum);
				m_iTypeID = result4[0];
				m_iTypeID |= (result4[1] << 8);
				m_iTypeID |= (result4[2] << 16);
				m_iTypeID |= (result4[3] << 24);
			}
			
			// Manufacturer Name
			ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.66", 1074200587, m_objPortControl);

			
			try 
			{
				// Convert the byte sequence of the acquisition result to a character (assume UTF-16LE), and use the character when the length is 1 or more.
				string manufacturerName = System.Text.Encoding.GetEncoding(terminalEncoding).GetString(ownPHIOStr.GetRecvData(), 0, ownPHIOStr.GetRecvByte() - nullCount);
				// An empty name leaves m_bFirstInitialized false, so the whole query sequence runs
				// again on the next call.
				if (manufacturerName.Length >= 1) 
				{
					m_strManufacturerName = manufacturerName;
					m_bFirstInitialized = true;
				}
			} 
			catch (Exception) 
			{
			}
			
			// Serial No.
			ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.68", 1074200587, m_objPortControl);
			
			
			try 
			{
				// Convert the byte sequence of the acquisition result to a character (assume UTF-16LE), and use the character when the length is 1 or more.
				string serial = System.Text.Encoding.GetEncoding(terminalEncoding).GetString(ownPHIOStr.GetRecvData(), 0, ownPHIOStr.GetRecvByte() - nullCount);
				if (serial.Length >= 1) 
				{
					m_strSerialNo = serial;
				}
			} 
			catch (Exception) 
			{
			}
			

			// firmware
			ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.65", 1074200587, m_objPortControl);
			
			
			try 
			{
				// Convert the byte sequence of the acquisition result to a character (assume UTF-16LE), and use the character when the length is 1 or more.
				string firmware = System.Text.Encoding.GetEncoding(terminalEncoding).GetString(ownPHIOStr.GetRecvData(), 0, ownPHIOStr.GetRecvByte() - nullCount);
				if (firmware.Length >= 1) 
				{
					m_strFirmVersion = firmware;
				}
			} 
			catch (Exception) 
			{
			}
			

			// Language
			ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.69", 1074200587, m_objPortControl);
			
			string language = "";
			try
			{
				// Convert the byte sequence of the acquisition result to a character (assume UTF-16LE). 
				if (ownPHIOStr.GetRecvByte() > 0)
				{
					language = System.Text.Encoding.GetEncoding(terminalEncoding).GetString(ownPHIOStr.GetRecvData(), 0, ownPHIOStr.GetRecvByte() - nullCount);
				}
				AnalyzeLanguage(language);
			}
			catch (Exception)
			{
			}
			
			if (!m_bCheckDetailInfo) 
			{
				// Device name
				ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.67", 1074200587, m_objPortControl);

				
				try 
				{
					// Convert the byte sequence of the acquisition result to a character (assume UTF-16LE), and use the character when the length is 1 or more.
					string deviceName = System.Text.Encoding.GetEncoding(terminalEncoding).GetString(ownPHIOStr.GetRecvData(), 0, ownPHIOStr.GetRecvByte() - nullCount);
					if (deviceName.Length >= 1) 
					{
						m_strDeviceName = deviceName;
					}
				} 
				catch (Exception) 
				{
				}
				
			}
		}
		
		///
		/// <summary>
		/// This method confirms user settings.
		/// </summary>
		/// <remarks>
		/// This method checks if it is necessary to obtain user settings, and obtains settings only if necessary.
		/// </remarks>
		/// <exception cref="PosControlException">
		/// <c>TIMEOUT</c>  A configuration item that cannot be checked within the given time,
		/// Can't get DeviceSetting value,It'll be thrown if response data length from Device was incorrect from dipSW check.
		/// </exception>
		///
		protected override void CheckUserSetting()
		{
			// Since T81II does not support user settings function, not implement. 
		}

		///
		/// <summary>
		/// This method create command for other settings.
		/// </summary>
		/// <returns>
		/// Cammnad
		/// </returns>
		///
		protected override byte[] CreateOtherUserSettingCommand()
		{
			// There are no extra user-setting bytes for this model, so an empty array is returned.
			return new byte[0];
		}

		///
		/// <summary>
		/// Analyzes language code.
		/// </summary>
		/// <param name="strLanguage"> Language code </param>
		///
		protected override void AnalyzeLanguage(string strLanguage)
		{
			// A firmware version containing "-A" maps to language type 0x20 before the base
			// analysis runs. This is done only when the type is 0x1 or not yet known.
			if (m_iDeviceLanguageType == 0x1 || m_iDeviceLanguageType == Int32.MinValue)
			{
				// T81II-A
				if (m_strFirmVersion.LastIndexOf("-A") != -1)
				{
					m_iDeviceLanguageType = 0x20;
					return;
				}
			}
			base.AnalyzeLanguage(strLanguage);
			if (m_iDeviceLanguageType == 0x1)
			{
				// If the base analysis yields 0x1, it is remapped to 0x20 as well.
				m_iDeviceLanguageType = 0x20;
			}
			
		}
	}
}
