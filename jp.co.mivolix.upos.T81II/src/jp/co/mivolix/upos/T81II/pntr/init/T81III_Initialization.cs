using System;
using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.init;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.pos.comm.v4_0001;

namespace jp.co.mivolix.upos.T81II.pntr.init
{
	// 
	/// <summary>
	/// This class is a subordinate class of <c>PrinterInitializer</c>.
	/// This is specialized for initialization processing of T81III printer.
	/// </summary>
	/// 
	public class T81III_Initialization : T81II_Initialization
	{
		///
		/// <summary>
		/// This method acquires information of the device.
		/// </summary>
		///
		protected override void GetDeviceInformation() 
		{
			// The single NUL character is encoded only to learn how many bytes a string terminator
			// takes in the terminal encoding, so it can be trimmed from each reply.
			string prstr = new System.Text.StringBuilder("\0").ToString();
			string terminalEncoding =  null;
			string envOS = System.Environment.GetEnvironmentVariable("OS");
			terminalEncoding = "UTF-16LE";

			int nullCount = 1;
			try 
			{
				// UTF-16LE gives 2 bytes here, so nullCount becomes 2. If the encoding lookup
				// throws, nullCount stays at 1.
				nullCount = System.Text.Encoding.GetEncoding(terminalEncoding).GetBytes(prstr).Length;
			} 
			catch (Exception) 
			{
		
			}
			// When the port is not a PortHandler, none of the queries below are possible, so the
			// paper width is set to 0 and the rest is skipped.
			if ( !(m_objPortControl.GetPortInitStruct() is PortHandlerInitStruct)) 
			{
				m_iDeviceRecPaperSize = 0;
				return;
			} 
			
			// Once a manufacturer name has been read, later calls do nothing, so the device is
			// queried only once.
			if (m_bFirstInitialized) 
			{
				return;
			}

			PortHandlerIOStruct ownPHIOStr;

			// Receipt printed width
			ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.112", 1074200587, m_objPortControl);
			int informationLen = ownPHIOStr.GetRecvByte();
			byte[] informationPara = ownPHIOStr.GetRecvData();

			// A reply needs at least 4 bytes, one UTF-16 character plus its 2-byte terminator.
			// Shorter replies leave the paper width unchanged.
			if (informationLen >= 4)
			{
				// Determined by specific information
				try 
				{
					// The terminator is dropped before decoding. A value starting with "1" means
					// 58 mm paper and anything else means 80 mm, in hundredths of a millimetre
					// (5800 or 8000).
					if(System.Text.Encoding.Unicode.GetString(informationPara, (0), informationLen - 2).StartsWith("1")) 
					{
						m_iDeviceRecPaperSize = 5800;
					} 
					else 
					{
						m_iDeviceRecPaperSize = 8000;
					}
				} 
				catch (Exception) 
				{
				}
			}
			
			// Type ID
			ownPHIOStr = GetPHInfomation.GetDeviceInformation("TM.PrinterID.2", 1074200586, m_objPortControl);
			int resultNum = ownPHIOStr.GetRecvByte();
			byte[] result = ownPHIOStr.GetRecvData();
			
			// The type ID is used only when exactly 4 bytes arrive. They are combined
			// little-endian, so bytes 01 02 00 00 give 0x0201.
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
				if (manufacturerName.Length >= 1) 
				{
					m_strManufacturerName = manufacturerName;
					// This flag is set only when a manufacturer name is obtained, and it makes
					// later calls to this method return early.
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
				// AnalyzeLanguage still runs when the reply is empty, and it is then given an
				// empty string.
				AnalyzeLanguage(language);
			}
			catch (Exception)
			{
			}
			
			// The device name is read here only when detailed information is not being checked.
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
	}
}
