using Microsoft.PointOfService;

using jp.co.mivolix.upos.T20.pntr;

namespace jp.co.mivolix.upos.T20II.pntr
{
	/// <summary>
	/// Keys of the printer initialization's device settings (GetDeviceSetting) that the TM-T20II services read.
	/// </summary>
	public class DeviceSettingItem
	{
		/// <summary>Two-byte character (language) setting: 1 ANK, 2 Japanese, 4 Traditional Chinese, 16 Simplified Chinese</summary>
		public const int TWO_BYTE_CHARACTER = DevSetKey.FONT_DEF;
	}

	/// <summary>
	/// Service object base of the TM-T20II, written from the TM-T20III services that derive from it. The TM-T20II
	/// prints as the TM-T20 (80 mm and 58 mm receipt, 203 dpi, font A 12 x 24, font B 9 x 17, cutter), so it is
	/// the TM-T20 service under its own name.
	/// </summary>
	public class T20IIService : T20Service
	{
		/// <summary>
		/// The constructor
		/// </summary>
		public T20IIService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T20II Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20II Printer";
			CommonProperties.DeviceName = "TM-T20II";

			m_objServiceHelper.m_iDevelopmentStart = 2013;
		}

		/// <summary>
		/// Adds a bar code of the POS for .NET symbology to the list of a station
		/// </summary>
		protected void AddBarCodeList(int iStationIndex, BarCodeSymbology symbology)
		{
			AddBarCodeList(iStationIndex, (int)symbology);
		}
	}
}
