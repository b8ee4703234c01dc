using Microsoft.PointOfService;

using jp.co.mivolix.upos.T20.pntr;

namespace jp.co.mivolix.upos.T20II.pntr
{
	/// <summary>
	/// Service object base of the TM-T20II 42 column mode, written from the TM-T20III 42 column service that derives
	/// from it: the TM-T20 42 column service under its own name.
	/// </summary>
	public class T20IIM42CService : T20M42CService
	{
		/// <summary>
		/// The constructor
		/// </summary>
		public T20IIM42CService()
		{
			CommonProperties.ServiceObjectDescription = "TM-T20II Printer 42 Column Mode Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2013";
			CommonProperties.DeviceDescription = "MIVOLIX TM-T20II Printer 42 Column Mode";
			CommonProperties.DeviceName = "TM-T20II-42C";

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
