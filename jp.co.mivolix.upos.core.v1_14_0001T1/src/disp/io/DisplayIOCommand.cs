using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.io
{
	/// <summary>
	/// This class is specification command class for customer display device.
	/// </summary>
	public class DisplayIOCommand
	{
		/// <summary>
		/// Device select command.
		/// $1B $3D $02
		/// </summary>
		protected	byte[]	m_abySelectDevice = {0x1b, 0x3d, 0x02};

		/// <summary>
		/// Device initialized command.
		/// $1B $40
		/// </summary>
		protected	byte[]	m_abyInitialize = {0x1b, 0x40};

		/// <summary>
		/// Header of character blink command.
		/// $1F $45 $XX
		/// </summary>
		protected	byte[]	m_abyHeaderBlinkDisplay= {0x1f, 0x45};

		/// <summary>
		/// Brightness select command.
		/// $1F $58 $XX
		/// </summary>
		protected	byte[]	m_abyHeaderBrightness = {0x1f, 0x58};

		/// <summary>
		/// Brightness off command.
		/// $1F $45 $FF
		/// </summary>
		protected	byte[]	m_abyBrightnessOff = {0x1f, 0x45, 0xff};

		/// <summary>
		/// Header of window select command.
		/// $1F $28 $44 $03 $00 $04 $XX $NN
		/// </summary>
		protected	byte[]	m_abyHeaderSelectWindow = {0x1f, 0x28, 0x44, 0x03, 0x00, 0x04};
		/// <summary>
		/// Header of window select command except.
		/// $1F $28 $44 $03 $00 $04 $XX $00
		/// </summary>
		protected	byte[]	m_abyHeaderSelectWindowForStandardMode = {0x1f, 0x28, 0x44, 0x03, 0x00, 0x04};

		/// <summary>
		/// It is an acquisition method of the device select command.
		/// </summary>
		/// <returns>Device select command</returns>
		public virtual byte[] GetSelectDeviceCommand()
		{
			// The shared field array is returned directly, so a caller that modifies it changes
			// the command for every later call.
			return this.m_abySelectDevice;
		}

		/// <summary>
		/// It is an acquisition method of the device initialize command.
		/// </summary>
		/// <returns>Device initialize command</returns>
		public virtual byte[] GetInitializeCommand()
		{
			return this.m_abyInitialize;
		}

		/// <summary>
		/// It is an acquisition method of the blink attribute command.
		/// </summary>
		/// <param name="bBlinkAttribute">
		///   Flashing attribute(false : blinking attribute is not specified true : blinking attribute is specified)
		/// </param>
		/// <param name="iBlinkRate">
		///   Blink cycle(0x1 ~ 0x63 (when you valid setting at 0x01 ~ 0x63, when 0x19 flash time control commands. Setting value(in seconds)x25 to flash time value.))
		/// </param>
		/// <returns>Blink attribute command</returns>
		public virtual byte[] GetBlinkAttributeCommand(bool bBlinkAttribute, int iBlinkRate)
		{
			// Data of flashing attribute
			ByteArray		abyData;

			abyData = new ByteArray(this.m_abyHeaderBlinkDisplay);

			// A blink rate of 0x00 turns blinking off. Rates are truncated to a single byte, so
			// only 0x01 to 0x63 are meaningful.
			if (bBlinkAttribute == true)
            {
				// When blinking attribute is specified.
				abyData.Append((byte)iBlinkRate);
			}
			else
            {
				// When blinking attribute is not specified.
				abyData.Append(0x00);
			}

			return (abyData.GetBytes());
		}

		/// <summary>
		/// It is an acquisition method of the reverse attribute command.
		/// </summary>
		/// <para>
		/// DM-D30 can not specify reverse attribute.
		/// </para>
		/// <param name="bReverseAttribute">
		///   The reverse attribute(false : reverse attribute is not specified. true : the reverse attribute is specified.)
		/// </param>
		/// <returns>Reverse attribute command</returns>
		public virtual byte[] GetReverseAttributeCommand(bool bReverseAttribute)
		{
			// Data of the reverse attribute
			ByteArray		abyData;

			// Always returns an empty array, so a reverse request adds no bytes to the output.
			abyData = new ByteArray(new byte[0]);

			return (abyData.GetBytes());
		}

		/// <summary>
		/// It is an acquisition method of the brightness setting command.
		/// </summary>
		/// <para>
		/// To bright the display a device at the same time, so it states converging to the brightness of a device not to extend the range of the device.
		/// </para>
		/// <param name="iDeviceBrightness">
		///   Device brightness(range of use is 0 ~ 4.)
		/// </param>
		/// <returns>Brightness setting command</returns>
		public virtual byte[] GetDeviceBrightnessCommand(int iDeviceBrightness)
		{
			// Data of brightness setting
			ByteArray		abyData;

			abyData = new ByteArray(new byte[0]);

			// Level 0 uses a separate off command instead of the brightness header with a 0
			// parameter.
			if (iDeviceBrightness == 0) 
			{
				// Brightness off
				abyData.Append(this.m_abyBrightnessOff);
			}
			else
			{
				// Brightness on
				abyData.Append(this.m_abyHeaderBrightness);
				// Passes an int to Append. The byte count depends on the ByteArray overload, not
				// on this class.
				abyData.Append(iDeviceBrightness);
			}
			return (abyData.GetBytes());
		}

		/// <summary>
		/// It is an acquisition method of the window select command.
		/// </summary>
		/// <param name="iWindowNumber">
		///   Window number (value from 1 to 16)
		/// </param>
		/// <param name="bForeground">
		///   Display window attribute
		/// </param>
		/// <returns>Window select command</returns>
		public virtual byte[] GetSelectWindowCommand(int iWindowNumber, bool bForeground)
		{
			// Data of window select
			ByteArray		abyData;

			abyData = new ByteArray(this.m_abyHeaderSelectWindow);
			abyData.Append(iWindowNumber);

			// The final parameter byte is 0x31 for foreground and 0x30 for background. The result
			// is header, window number, then that byte.
			if (bForeground)
			{
				abyData.Append(0x31);
			}
			else
			{
				abyData.Append(0x30);
			}
			return (abyData.GetBytes());
		}

		/// <summary>
		/// It is an acquisition method of the window select command for standard mode device.
		/// </summary>
		/// <param name="iWindowNumber">
		///   Window number (value from 1 to 16)
		/// </param>
		/// <returns>Window select command for standard mode device</returns>
		public byte[] GetSelectWindowCommandForStandardMode(int iWindowNumber)
		{
			// Data of window select
			ByteArray		abyData;

            // Uses the same header as GetSelectWindowCommand but fixes the final byte at 0x00
            // instead of a foreground flag.
            abyData = new ByteArray(this.m_abyHeaderSelectWindowForStandardMode);
            abyData.Append(iWindowNumber);

            // Specify third byte to 0.
            abyData.Append(0x00);
			return (abyData.GetBytes());
		}

	}  // End Class
}
