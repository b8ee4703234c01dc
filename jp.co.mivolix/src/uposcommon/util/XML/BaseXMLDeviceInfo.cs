namespace jp.co.mivolix.uposcommon.util.XML
{
	using System;

	/// <summary>
	/// The settings of one device of a device XML file: values directly under the device, and
	/// values grouped by function (for example "PrinterIO", "PortControl" or "Serial").
	/// </summary>
	public interface BaseXMLDeviceInfo
	{
		/// <summary>
		/// Name of the device these settings belong to.
		/// </summary>
		String GetDeviceName();

		/// <summary>
		/// Whether the device describes the function.
		/// </summary>
		/// <param name="strFunction">Function name</param>
		bool IsFunction(String strFunction);

		/// <summary>
		/// Value directly under the device. A key that is not described gives "".
		/// </summary>
		/// <param name="strKey">Key name</param>
		String GetValue(String strKey);

		/// <summary>
		/// Value of a function. A function or key that is not described gives "".
		/// </summary>
		/// <param name="strFunction">Function name</param>
		/// <param name="strKey">Key name</param>
		String GetValue(String strFunction, String strKey);
	}
}
