namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state
{
	using System;
	using jp.co.mivolix.uposcommon;
	using jp.co.mivolix.uposcommon.util;
	using jp.co.mivolix.uposcommon.util.XML;

	/// <summary>
	/// Create a initial information of the device driver
	/// </summary>
	/// <since>1.3.0093</since>
	public class InitStructCreator
	{
		/// <summary>
		/// Get the printer state
		/// </summary>
		/// <returns>Printer class name structure</returns>
		/// <since>1.3.0093</since>
		public static PrinterStateClassNameStruct CreateClassNameStruct(String strDeviceName)
		{
			PrinterStateClassNameStruct classNameStruct = new PrinterStateClassNameStruct();
			XMLParser parser = new XMLParser();

			// Any failure while loading or reading the settings returns null instead of a partly
			// filled struct, so callers must check for null.
			try
			{
				// read the setting file
				parser.LoadDeviceTree(strDeviceName);

				// main state
				classNameStruct.SetInkClassAssemName(parser.GetValue("PrinterState", "StateInkAssem"));
				classNameStruct.SetInkClassName(parser.GetValue("PrinterState", "StateInk"));
				classNameStruct.SetJournalClassAssemName(parser.GetValue("PrinterState", "StateJournalAssem"));
				classNameStruct.SetJournalClassName(parser.GetValue("PrinterState", "StateJournal"));
				classNameStruct.SetMainClassAssemName(parser.GetValue("PrinterState", "StateMainAssem"));
				classNameStruct.SetMainClassName(parser.GetValue("PrinterState", "StateMain"));
				classNameStruct.SetReceiptClassAssemName(parser.GetValue("PrinterState", "StateReceiptAssem"));
				classNameStruct.SetReceiptClassName(parser.GetValue("PrinterState", "StateReceipt"));
				classNameStruct.SetSlipClassAssemName(parser.GetValue("PrinterState", "StateSlipAssem"));
				classNameStruct.SetSlipClassName(parser.GetValue("PrinterState", "StateSlip"));
				classNameStruct.SetSlipReverseClassAssemName(parser.GetValue("PrinterState", "StateSlipReverseAssem"));
				classNameStruct.SetSlipReverseClassName(parser.GetValue("PrinterState", "StateSlipReverse"));
				classNameStruct.SetValidationClassAssemName(parser.GetValue("PrinterState", "StateValidationAssem"));
				classNameStruct.SetValidationClassName(parser.GetValue("PrinterState", "StateValidation"));
			}
			catch (Exception)
			{
				return null;
			}
			return classNameStruct;
		}

		/// <summary>
		/// Setup the logical device information
		/// </summary>
		/// <param name="uposEntry">Information of the logical device</param>
		/// <returns>Information of the logical device structure </returns>
		/// <since>1.3.0093</since>
		public static DeviceInfoStruct CreateDeviceInfoStruct(UPOSEntry uposEntry)
		{
			DeviceInfoStruct deviceInfoStruct = new DeviceInfoStruct();
			// Any failure returns null, including a missing or non-numeric PortType that int.Parse
			// rejects. The struct is never returned half built.
			try
			{
				// physical device name
				deviceInfoStruct.SetPhysicalDeviceName(uposEntry.GetStringValue("PhysicalPrinterName"));

				// port name
				deviceInfoStruct.SetPortName(uposEntry.GetStringValue("PortName"));

				// port type
				deviceInfoStruct.SetPortType(int.Parse(uposEntry.GetStringValue("PortType")));
			}
			catch (Exception)
			{
				// The names already set are discarded along with the struct, so callers see either
				// a full result or null.
				return null;
			}

			return deviceInfoStruct;
		}
	}
}
