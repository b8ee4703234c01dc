/*
 * Adapts the inherited initialization to a model with a colour setting and an extra function query
 * 'o'. InitializeObject and CheckDetailInformation choose which function codes are queried.
 * AnalyzePrinterFunction and CheckPrinterFuncResType handle the 'o' reply. InitializeCommon fixes
 * the order of port setup, device information, reset, status, device check, function and setting
 * checks, update, decision and a final status read. CheckUserSetting reads the device colour
 * value, CreateOtherUserSettingCommand writes a change when the user value differs, and
 * DecidePrinterSetting adopts the user value.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using Microsoft.PointOfService;
using jp.co.mivolix.pos.comm.v4_0001;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.uposcommon.core.v1_12_0002.util;
using PntrConst = jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PntrConst;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.init
{

/// <summary>
/// Adds colour handling and a device verification exchange; all other behaviour comes from the base
/// class.
/// </summary>
public class T88IV_Initialization : T88III_Initialization
{
	public T88IV_Initialization()
        : base()
	{
	}
	/// <summary>
	/// Runs the base setup first so these values replace the inherited ones: the short function
	/// list ending in 'E', 'o', 'p', 'q', and the key code query command.
	/// </summary>
	protected override void InitializeObject(int iPortType)
	{
		base.InitializeObject(iPortType);
		m_abyGSISupportFunction = new byte[]{
			PrinterResponseConst.PTR_INPUT_RES_ASB,
			PrinterResponseConst.PTR_INPUT_RES_EXTASB,
			PrinterResponseConst.PTR_INPUT_RES_INKASB,
			(byte)'E',
			(byte)'o', (byte)'p', (byte)'q'
			};

		m_abyGetKeyCodeCommand = new byte[]{
			PntrConst.GS, (byte)'(', (byte)'L', 4, 0, 48, 64, (byte)'K', (byte)'C'};
	}
	//-------------------------------------------------------------------------
	protected override void InitializeCommon()
	{
		// Get the initial setting of the port parameter which is set for each port specification respectively.
		m_objPortControl.GetPortInitStruct();

		// Check the device information.
		GetDeviceInformation();

        // Clear buffer and status table in this class once.
		ResetPrinter();

        // Get the device status.
		GetPrinterStatus(false);

		// Check the device for the PCS (Paper Cassette Sensor).
		CheckMIVOLIXDeviceForPCS();

		// Check the printer function.
		CheckPrinterFunction();

		// Check the printer setting.
		CheckPrinterSetting();

		// Change the printer setting if necessary.
		UpdatePrinterSetting();

		// Decide the set value.
		DecidePrinterSetting();

        // Get the device status again.
		GetPrinterStatus(true);
	}

	#region default Implementation
	//-------------------------------------------------------------------------
	// Detailed Information Obtaining.
	//-------------------------------------------------------------------------
	public override void CheckDetailInformation(bool bFlag)
	{
		// The base runs first, so this list replaces whatever it set. bFlag selects the longer
		// list, which also queries 'A' to 'D'.
		base.CheckDetailInformation(bFlag);

		if(bFlag)
		{
			m_abyGSISupportFunction = new byte[]{
				PrinterResponseConst.PTR_INPUT_RES_ASB,
				PrinterResponseConst.PTR_INPUT_RES_EXTASB,
				PrinterResponseConst.PTR_INPUT_RES_INKASB,
				(byte)'A', (byte)'B', (byte)'C', (byte)'D', (byte)'E',
				(byte)'o', (byte)'p', (byte)'q'};
		}
		else
		{
			m_abyGSISupportFunction = new byte[]{
				PrinterResponseConst.PTR_INPUT_RES_ASB,
				PrinterResponseConst.PTR_INPUT_RES_EXTASB,
				PrinterResponseConst.PTR_INPUT_RES_INKASB,
				(byte)'E',
				(byte)'o', (byte)'p', (byte)'q'};
		}
	}

	//-------------------------------------------------------------------------
	protected override void AnalyzeFirmwareVersionByID()
	{
		// Does nothing, so the base firmware analysis by ID is skipped.
		return;
	}

	//-------------------------------------------------------------------------
	//	The Printer Function
	//	Check the function of the device.
	//-------------------------------------------------------------------------
	protected override void AnalyzePrinterFunction(int iFunctionType, byte[] abyData)
	{
		try
		{
			switch(iFunctionType)
			{
                case 'o':
					// When both bits of 0x0c are set in byte 3 of the 'o' reply, the device and
					// user colour settings both become 1; any other value leaves them unchanged.
					if((abyData[3] & 0x0c) ==12)
					{
						m_iDeviceColorSetting = 1;
						m_iColorSetting = 1;
					}
					break;
					default:
						base.AnalyzePrinterFunction(iFunctionType, abyData);
						break;
			}
		}
		catch(PosControlException ex)
		{
        	throw ex;
		}
		catch(Exception ex)
		{
        	// Any other failure, such as a reply shorter than four bytes, is reported as no
        	// response from the device.
        	throw new PosControlException("No response from the device.",
        								ErrorCode.Failure, 0, ex);
		}
	}

	//-------------------------------------------------------------------------
	protected override int CheckPrinterFuncResType(int iFunctionType)
	{
		int iBufferSize = -1;

		switch(iFunctionType)
		{
            case 'o':
				// The 'o' reply is read as 8 bytes; other codes keep the base sizes.
				iBufferSize = 8;
				break;
            default:
				iBufferSize = base.CheckPrinterFuncResType(iFunctionType);
				break;
		}
		return(iBufferSize);
	}

	//-------------------------------------------------------------------------
	protected override void CheckMIVOLIXDevice()
	{
		// The processing of the underlying class is executed.
		base.CheckMIVOLIXDevice();

		// Sends a randomly generated value through the verification command and checks 16
		// characters of the reply.
		Verifiability verifiability = new Verifiability();

		byte[] abyRandom = new byte[4];
		using (RandomNumberGenerator random = RandomNumberGenerator.Create())
		{
			random.GetBytes(abyRandom);
		}
		int iCode = BitConverter.ToInt32(abyRandom, 0);
		iCode &= 0x7f7f;

		int iCL = iCode & 0xFF;
		int iCH = iCL >> 8;

		byte[] abyCommand = null;	// Transmission data

		abyCommand = verifiability.GetVerifiabilityCommand('1', iCL, iCH);

        // The lock is held through the whole exchange, so no other code locking the same object
        // can overwrite m_abyResponseData before it is checked.
        lock (m_lockResponse)
        {
            try
            {
                // The wait mode is set before sending so the reply is captured. On a send or wait
                // failure it is reset before the exception is rethrown.
                SetWaitResponceMode(10);

                OutputData(abyCommand, true);

                WaitResponse(10, m_lTimeout);
            }
            catch (PosControlException ex)
            {
                ResetWaitResponceMode();

                throw ex;
            }

            // Because there is a response in the time that can be set it is confirmed.
            if (m_abyResponseData == null || m_abyResponseData.Length < 20)
            {
                throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                                                    ErrorCode.Illegal,
                                                    1001);
            }

            // Each byte becomes one char, so characters 3 to 18 of a reply of at least 20 bytes
            // form the checked string.
            char[] achrData = new char[m_abyResponseData.Length];
            m_abyResponseData.CopyTo(achrData, 0);
            string strCheckData = new string(achrData, 3, 16);

            // The data analysis of the received data is executed.
            if (verifiability.CheckPattern(1, iCL, strCheckData) == false)
            {
                throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
                                                    ErrorCode.Illegal,
                                                    1001);
            }
        }
	}

	//-------------------------------------------------------------------------
	//	Check the device for the PCS (Paper Cassette Sensor) and store the result
	//	in the device information.
	//-------------------------------------------------------------------------
	protected override void CheckMIVOLIXDeviceForPCS()
	{
		// Nothing is done unless device checking is enabled.
		if (!m_bCheckMIVOLIXDevice)
		{
            return;
		}

		int iCheckResult = 0;
		byte[] abyCheckResult = null;

        // The port returns a 4-byte little-endian result. Any other length leaves the result at 0,
        // which does nothing.
        PortHandlerIOStruct objInfo = GetPHInfomation.GetDeviceInformation(
											"",
											0x40040002,
											m_objPortControl);
		int iRecvDataLength = objInfo.GetRecvByte();
		byte[] abyRecvData = objInfo.GetRecvData();

		if (4 == iRecvDataLength)
		{
			byte[] data = new byte[iRecvDataLength];
			Array.Copy(abyRecvData, 0, data, 0, iRecvDataLength);

			if (!BitConverter.IsLittleEndian)
			{
				Array.Reverse(data);
			}

			iCheckResult = BitConverter.ToInt32(data, 0);
		}

		// Result 1 fails at once. Results 2 and 3 run the device check and store 4 bytes: zero on
		// success, or 1 in the first byte on failure before the exception propagates.
		switch(iCheckResult)
		{
		case 1:
			//It transfers to exception processing.
            throw new PosControlException("The port name is illegal, or couldn't be connected to the device.",
												ErrorCode.Illegal,
												1001);
		case 2:
		case 3:
			try
			{
				try
				{
					CheckMIVOLIXDevice();
					abyCheckResult = new byte[4];
				}
				catch(PosControlException ex)
				{
					abyCheckResult = new byte[4];
					abyCheckResult[0] = 1;
					throw ex;
				}
			}
			finally
			{
				// It stores in the device information.
				GetPHInfomation.SetDeviceInformation(
							"",
							abyCheckResult,
							0x60040002,
							m_objPortControl);
			}
			break;
		default :
			break;
		}
	}

	//-------------------------------------------------------------------------
	//		Other User Setting
	//-------------------------------------------------------------------------
	protected override byte[] CreateOtherUserSettingCommand()
	{
		// A GS ( E command is written only when the user colour value is known (not -1) and
		// differs from the device value. Byte 8 is 1 when bit 2 is set; for example, user 3
		// against device 1 ends in 116, 1, 1. Otherwise the result is empty.
		MemoryStream	stmCommand = new MemoryStream();
		byte[] abyData = new byte[]{};

		// Setting item: Change the setting
		if(m_iDeviceColorSetting != m_iColorSetting)
		{
			if(m_iColorSetting != -1)
			{
				abyData = new byte[]{ PntrConst.GS, (byte)'(', (byte)'E', 4, 0, 5, 0, 0, 0};

				abyData[6] = 116;
				abyData[7] = 1;

				if((m_iColorSetting & 2) == 2)
				{
					abyData[8] = 1;
				}
			}
		}

		try
		{
			stmCommand.Write(abyData, 0, abyData.Length);
		}
		catch(IOException)
		{
		}

		return stmCommand.ToArray();
	}

	//-------------------------------------------------------------------------
	protected override void DecidePrinterSetting()
	{
		// Make user setting ValueToString device setting Value
		if(m_iColorSetting != -1)
		{
			m_iDeviceColorSetting = m_iColorSetting;
		}

		base.DecidePrinterSetting();
	}

	//-------------------------------------------------------------------------
	protected override void CheckUserSetting()
	{
		base.CheckPrinterFunction();

		byte[] abyCommand = {PntrConst.GS, (byte)'(', (byte)'E', 2, 0, 6, 0};

		// The device setting is read only while it is not yet initialized.
		if(m_iDeviceColorSetting == int.MinValue)
		{
            lock (m_lockResponse)
            {
                // Byte 6 selects which setting to read, using the same 116 as the write command.
                abyCommand[6] = 116;

                try
                {
                    SetWaitResponceMode(7);

                    OutputData(abyCommand, true);

                    WaitResponse(7, m_lTimeout);
                }
                catch (PosControlException ex)
                {
                    ResetWaitResponceMode();

                    throw ex;
                }
                // A null reply is treated as a timeout.
                if (m_abyResponseData == null)
                {
                    throw new PosControlException("Could not complete processing within the given amount of time.",
                                                        ErrorCode.Timeout, 0);
                }

                // Any reply sets bit 1, and a '2' in byte 6 adds bit 2, so the value is 1 or 3.
                m_iDeviceColorSetting = 1;
                if (m_abyResponseData[6] == '2')
                {
                    m_iDeviceColorSetting |= 2;
                }
            }
		}
	}
	#endregion
}
}
