/*
 * Sets up the H6000III printer on top of the H6000II initialization: it replaces the setting
 * command table, fixes the order of the start-up steps and adds a device check. A value read from
 * the port handler's device information decides whether a random challenge is sent and the
 * printer's reply matched against it. The outcome is then written back through the port handler,
 * and a failed check throws PosControlException with ErrorCode.Illegal and extended code 1001.
 */
using System;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.io;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.state;
using jp.co.mivolix.pos.comm;
using PortHandlerIOStruct = jp.co.mivolix.pos.comm.v4_0001.PortHandlerIOStruct;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{
	public class H6000III_Initialization : H6000II_Initialization
	{
		public H6000III_Initialization()
		{
		}
		protected override void InitializeObject(int iPortType)
		{
			base.InitializeObject(iPortType);
			this.m_iOtherFunction |= 64;
			
			this.m_abySettingCommand = new byte[][]
			{
				new byte[]
				{
					27,
					6,
					51,
					0,
					27,
					99,
					52,
					32
				},
				new byte[]
				{
					27,
					99,
					49,
					2,
					29,
					80,
					180,
					180
				},
				new byte[]
				{
					27,
					99,
					49,
					4,
					29,
					80,
					80,
					72
				},
				new byte[]
				{
					29,
					40,
					72,
					2,
					0,
					64,
					1
				},
				new byte[0]
			};
			this.m_iOtherFunction |= 64;
			this.m_abySettingCommand = new byte[][]
			{
				new byte[]
				{
					27,
					99,
					51,
					0,
					27,
					99,
					52,
					32
				},
				new byte[]
				{
					27,
					99,
					49,
					2,
					29,
					80,
					180,
					180
				},
				new byte[]
				{
					27,
					99,
					49,
					4,
					29,
					80,
					80,
					72
				},
				new byte[0],
				new byte[]
				{
					29,
					40,
					72,
					2,
					0,
					64,
					1
				}
			};
		}
		/// <summary>
		/// The steps run in this order. The device check comes after the reset and the first status
		/// read and before the function and setting checks, so if it throws, none of the later
		/// steps run.
		/// </summary>
		protected override void InitializeCommon()
		{
			this.m_objPortControl.GetPortInitStruct();
			this.GetDeviceInformation();
			this.ResetPrinter();
			this.GetPrinterStatus(false);
			this.CheckMIVOLIXDeviceForPCS();
			this.CheckPrinterFunction();
			this.CheckPrinterSetting();
			this.UpdatePrinterSetting();
			this.DecidePrinterSetting();
			this.GetPrinterStatus(true);
		}
		protected override void CheckMIVOLIXDevice()
		{
			base.CheckMIVOLIXDevice();
			
			Verifiability verifiability = new Verifiability();
			// The generator is seeded from the current time in milliseconds, and masking with 255
			// keeps the challenge value within 0 to 255.
			Random random = new Random((int)(DateTime.Now.Ticks / 10000));
			int num = random.Next() & 32639;
			num &= 255;
			int iByteHighOrder = num >> 8;
			byte[] verifiabilityCommand = verifiability.GetVerifiabilityCommand(49, num, iByteHighOrder);
			object lockResponse;
			// The lock is held for the whole exchange, so sending the command and reading
			// m_abyResponseData cannot interleave with another response wait on the same lock.
			Monitor.Enter(lockResponse = this.m_lockResponse);
			try
			{
				try
				{
					this.SetWaitResponceMode(10);
					this.OutputData(verifiabilityCommand, true);
					this.WaitResponse(10, this.m_lTimeout);
				}
				catch (PosControlException ex)
				{
					this.ResetWaitResponceMode();
					throw ex;
				}
				// A reply shorter than 20 bytes cannot hold the 16 characters read from index 3
				// onward. It is rejected as not connected before any byte is widened into a char.
				if (this.m_abyResponseData == null || this.m_abyResponseData.Length < 20)
				{
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}
				char[] array = new char[this.m_abyResponseData.Length];
				this.m_abyResponseData.CopyTo(array, 0);
				string strOwn = new string(array, 3, 16);
				if (!verifiability.CheckPattern(1, num, strOwn))
				{
					throw new PosControlException("The port name is illegal, or couldn't be connected to the device.", ErrorCode.Illegal, 1001);
				}
			}
			finally
			{
				Monitor.Exit(lockResponse);
			}
		}
		protected override void CheckMIVOLIXDeviceForPCS()
		{
			if (!this.m_bCheckMIVOLIXDevice)
			{
				return;
			}
			int num = 0;
			byte[] bySettingID = null;
			PortHandlerIOStruct deviceInformation = GetPHInfomation.GetDeviceInformation("", 1074003970, this.m_objPortControl);
			int recvByte = deviceInformation.GetRecvByte();
			byte[] recvData = deviceInformation.GetRecvData();
			// Only a 4-byte reply is read as an int, in little-endian order on any platform. Any
			// other length leaves num at 0, which falls to the default case and returns.
			if (recvByte == 4)
			{
				byte[] array = new byte[recvByte];
				System.Array.Copy(recvData, 0, array, 0, recvByte);
				if (!BitConverter.IsLittleEndian)
				{
					System.Array.Reverse(array);
				}
				num = BitConverter.ToInt32(array, 0);
			}
			int num2 = num;
			// A value of 1 fails at once, 2 or 3 runs the challenge check, and any other value
			// ends the method without writing anything back.
			switch (num2)
			{
			case 1:
				throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
				                            ErrorCode.Illegal, 1001);
			case 2:
			case 3:
				break;
			default:
				return;
			}
			try
			{
				this.CheckMIVOLIXDevice();
				bySettingID = new byte[]
				{
					0,
					0,
					0,
					0
				};
			}
			catch (PosControlException ex)
			{
				bySettingID = new byte[]
				{
					1,
					0,
					0,
					0
				};
				throw ex;
			}
			finally
			{
				// This runs after success and after PosControlException alike. It records 0,0,0,0
				// when the check passed and 1,0,0,0 when it failed, before the error propagates.
				GetPHInfomation.SetDeviceInformation("", bySettingID, 1610874882, this.m_objPortControl);
			}
		}
	}
}
