using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	/// <summary>    
	/// This class provides methods for controlling the port for uses of a 2 by 20 customer display module joined to POS printers and POS terminals.
	/// </summary>
	/// <remarks>
	/// DisplayPortControl class provides methods for controlling the port
	/// for uses of a 2 by 20 customer display module joined to 
	/// POS printers and POS terminals.
	/// Although DisplayPortControl class prepares many methods,
	/// only OutputToDisplay method must be used basically.
	/// The list types of display data to be outputed by OutputToDisplay 
	/// are as follows:
	/// - TT-T70 (via POS printer:Display I/F cable)
	/// - TT-m10/TT-m20(via POS printer:Display I/F cable)
	/// </remarks>
	public class D70_DisplayPortControl : DisplayPortControl
	{
		/// <summary>
        /// This method converts brightness for the device.
		/// </summary>
		/// <param name="iDeviceBrightness">
        ///   Display brightness or specified value by Brightness device property.
		/// </param>
		/// <param name="bConvertToDeviceValue">
        ///   Conversion direction ( true:To specified value or false:To Display brightness)
		/// </param>
		/// <returns>
        ///   Converted brightness
		/// </returns>
		protected override int ConvertDeviceBrightness(int iDeviceBrightness, bool bConvertToDeviceValue)
        {
			// Dividing by 20 maps the 0-100 display brightness onto device levels 1 to 4, e.g. 50
			// becomes 2 and 100 becomes 5, which is clamped to 4.
			if (bConvertToDeviceValue)
            {
                // Convert to Brightness device property.
				iDeviceBrightness = iDeviceBrightness / 20;
				// Integer division truncates, so anything from 80 up clamps to 4 and anything
				// below 20 rises to 1. This path never yields 0.
				if (iDeviceBrightness > 4) 
				{
					iDeviceBrightness = 4;
				}
				else if (iDeviceBrightness < 1) 
				{
					iDeviceBrightness = 1;
				}
			}
			else 
			{
                // Convert to Display brightness.
				iDeviceBrightness = iDeviceBrightness * 20;
				// Level 4 times 20 is only 80, so it is reported as 100 to round-trip with the top
				// of the display scale.
				if (iDeviceBrightness == 80) 
				{
					iDeviceBrightness = 100;
				}
			}
			return iDeviceBrightness;
		}

		/// <summary>
		/// This method creates the command and checks which to set a device brigthness setting.
		/// </summary>
		/// <param name="iNewDeviceBrightness">new device brigthness</param>
		/// <returns>
		/// The command which fixes parameter's device brigthness setting.
		/// If parameter's device brigthness setting is same with before device setting, return is zero length byte array.
		/// </returns>
		protected override byte[] CheckDeviceBrightness(int iNewDeviceBrightness)
		{
			ByteArray abyData = new ByteArray(new byte[0]);
			// Nothing is sent when the level already matches the current device brightness. The
			// empty array lets callers append the result unconditionally.
			if (iNewDeviceBrightness != m_iCurrentDeviceBrightness) 
			{
                // To set device side brightness.
				abyData.Append(this.m_objDisplayIOCommand.GetDeviceBrightnessCommand(iNewDeviceBrightness));
			}
			return abyData.GetBytes();
		}

        /// <summary>    
        /// This method sends commands and character string from display output path.
        /// </summary>
        /// <param name="abyOutputData">
        ///   It has sent data of dispaly. Pass the Data display byte array.
        /// </param>
        /// <param name="iWindowNumber">
        ///   It has window number to be send to. If it is shared mode, set windows number to 0.
        ///   If it is standard mode, set 2 line window to 998 and set 16, 18, 20 character windows to 999.
        /// </param>
        /// <param name="iAttributes">
        ///   Pass the Character Attribute: display mode.
        ///   Specify the BLINK and REVERSE by calling logical sum.
        /// </param>
        /// <param name="iOutputCommandFlag">
        ///   Pass the Flag which announce output command.
        /// </param>
        /// <exception cref="IllegalParameterException">
        ///   This exceptin will be thrown if the parameter is invalid.
        /// </exception> 
        /// <exception cref="DisplayIOException">
        ///   This exception will be thrown.<br/>
        ///   <code>DisplayIOConst.DISPLAY_ERROR_BADPORT</code> is thrown when the argument is incorrect.<br/>
        ///   <code>DisplayIOConst.DISPLAY_ERROR_SEND</code> is thrown whithout communication the device by a port.<br/>
        ///   <code>DisplayIOConst.DISPLAY_ERROR_NOT_OPENED</code> is thrown if it was not opened by the Port.<br/>
        /// </exception>
		public override void OutputToDisplay(byte[] abyOutputData, int iWindowNumber, int iAttributes, int iOutputCommandFlag) 
		{
			// The whole build-and-send sequence runs under one lock, so two callers cannot
			// interleave command bytes or reset each other's send-completion state.
			lock (this) 
			{
				if (abyOutputData == null) 
				{
					throw new IllegalParameterException(1004, "abyOutputData");
				}
				if (iWindowNumber < 0) 
				{
					throw new IllegalParameterException(1004, "iWindowNumber");
				}
				//Check parameters
                CheckPortOpen();
				// Validation runs in this order (port open, printer, online) before any bytes are
				// built, so a failure leaves saved attributes untouched.
				CheckPOSPrinter();
				CheckOnline();

                //Attribute Conversion
				iAttributes = this.ConvertAttributes(iAttributes, true);

				// Special command process.
				ByteArray abyCommandBuffer = new ByteArray(new byte[0]);
				// Without the initialize flag, attribute commands go before the data. With it,
				// they are left out, because the initialize command prepended below resets the
				// device anyway.
				if ((iOutputCommandFlag & DisplayIOConst.COMMAND_APPEND_INITIALIZE) == 0) 
				{
					// Process of not appending initialization command when bitmap conversion.
					abyCommandBuffer.Append(this.CheckAttributeCommand(iAttributes, iOutputCommandFlag));
					abyCommandBuffer.Append(abyOutputData);
					// Returning here skips both the send and SaveAttributes when there are no
					// attribute changes and no data.
					if (abyCommandBuffer.Length() == 0) 
					{
						// If there is not command and data, return method(when bitmap conversion).
						return ;
					}
				}
				else 
				{
					// Process of appending initialization command when bitmap conversion, or convert text data.
					abyCommandBuffer.Append(abyOutputData);
				}
				// Z order control command append process.
                if (this.m_bSupportZOder) 
				{
					// If graphic window of Z order suppot device maintains.
					if (this.m_iGraphicWindowNo == iWindowNumber) 
					{
						// If output to graphic window. 
						abyCommandBuffer.Insert(0, this.m_objDisplayIOCommand.GetSelectWindowCommand(iWindowNumber, true));
						// Output to the graphic window is wrapped: select it in the foreground,
						// write, then switch back to window 0 in the background.
						abyCommandBuffer.Append(this.m_objDisplayIOCommand.GetSelectWindowCommand(0, false));
					}
					else if (iWindowNumber != DisplayIOConst.DEVICE_ID) 
					{
						// If output to window other than graphic window. 
						abyCommandBuffer.Insert(0, this.m_objDisplayIOCommand.GetSelectWindowCommand(0, !this.m_bTransparent));
					}
				}
				// Add command for standard mode.
                if (this.m_bStandardMode && iWindowNumber != DisplayIOConst.DEVICE_ID) 
				{
					// Each Insert at 0 goes in front of what is already there. The final order is
					// select-device, initialize, standard-mode window select, Z-order select, then
					// attributes and data.
					abyCommandBuffer.Insert(0, this.m_objDisplayIOCommand.GetSelectWindowCommandForStandardMode(iWindowNumber));
				}
				if ((iOutputCommandFlag & DisplayIOConst.COMMAND_APPEND_INITIALIZE) != 0) 
				{
					abyCommandBuffer.Insert(0, this.CreateInitializeCommand());
				}
                //Get external device target command
				if ((iOutputCommandFlag & DisplayIOConst.COMMAND_NOT_APPEND_SELECT_DEVICE) == 0) 
				{
                    // Inserted last so it ends up first; the printer must route the bytes to the
                    // display before any display command.
                    abyCommandBuffer.Insert(0, this.m_objDisplayIOCommand.GetSelectDeviceCommand());
				}
				byte[] abyOutputCommand = abyCommandBuffer.GetBytes();
				//Output Data
                //Perform transmit
				if (iWindowNumber == 0) 
				{
					// If iWindowNumber's value is 0, thread control number must perform by 300 and communication.
					iWindowNumber = DisplayIOConst.WINDOW_NUMBER_ZERO_ID;
				}
				// Send-event state is cleared before writing so that WaitSendEnd only sees the
				// completion of this transmission.
				lock (this.m_objWaitingSendEnd)
				{
					this.m_iSendEventID = 0;
					this.m_bFireSendEvent = false;
					this.m_iSendEventType = 0;
				}
				//Send Data 
                try
                {
                    this.m_objPort.WritePort(
										abyOutputCommand, abyOutputCommand.Length, 
										this.m_iXmlOutputBufferSize, iWindowNumber, 
										this.m_objDisplayPortStruct.GetFlowType(), -1, this);
                }
                catch (jp.co.mivolix.pos.comm.v4_0001.CommControlException objCommEx)
                {
                    // A communication failure is passed to OutputError, and the wait below still
                    // runs afterward.
                    OutputError(DisplayIOConst.COMMUNICATION_ERROR, iWindowNumber, objCommEx);
                }
				// Attributes are saved only after a confirmed send, so the cached state matches
				// what the device actually received.
				if (WaitSendEnd(this.GetWaitingTime(abyOutputCommand.Length), iWindowNumber)) 
				{
					//Save the attribute to internal
					this.SaveAttributes(iAttributes, iOutputCommandFlag);
				}
                else
                {
					OutputError(DisplayIOConst.DISPLAY_ERROR_TIMEOUT, iWindowNumber, null);
				}
			}
		}
	}
}
