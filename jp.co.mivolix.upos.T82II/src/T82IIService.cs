using jp.co.mivolix.upos.T20II.pntr;

namespace jp.co.mivolix.upos.T82II.pntr
{
	/// <summary>
	/// Language flags of the printer's two-byte character setting (device setting 2), as the TM-T82III services
	/// name them when they choose the device information file.
	/// </summary>
	public class TwoByteCharacter
	{
		public const int PRINTER_STAR_C_ANK = 1;
		public const int PRINTER_STAR_C_KANJI = 2;
		public const int PRINTER_STAR_C_HANJA = 4;
		public const int PRINTER_STAR_C_SCHINESE = 16;
		public const int PRINTER_STAR_C_THAI = 32;
	}

	/// <summary>
	/// Service object base of the TM-T82II family, written from the TM-T82III services that derive from it. The
	/// TM-T82II prints as the TM-T20II and the TM-T20 (80 mm and 58 mm receipt, 203 dpi, font A 12 x 24, font B 9 x 17, cutter),
	/// so it is the TM-T20II service under its own name.
	/// </summary>
	public class T82IIService : T20IIService
	{
		/// <summary>
		/// The constructor
		/// </summary>
		public T82IIService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T82II Printer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T82II Printer";
			CommonProperties.DeviceName = "TM-T82II";
		}
	}

	/// <summary>
	/// Service object base of the TM-T82II 42 column mode, as the TM-T20II's.
	/// </summary>
	public class T82IIM42CService : T20IIM42CService
	{
		/// <summary>
		/// The constructor
		/// </summary>
		public T82IIM42CService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T82II Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T82II Printer 42 Column Mode";
			CommonProperties.DeviceName = "TM-T82II-42C";
		}
	}
}
