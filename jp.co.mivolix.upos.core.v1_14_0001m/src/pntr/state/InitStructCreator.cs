/*
 * Builds the setup structs for the printer state classes. CreateClassNameStruct reads an assembly
 * name and a class name for each station from the device's XML tree under the PrinterState
 * section. CreateDeviceInfoStruct reads the physical printer name, port name and port type from a
 * UPOSEntry. Both are static and return null instead of throwing when any read fails, so callers
 * must check for null.
 */
using jp.co.mivolix.uposcommon.util;
using jp.co.mivolix.uposcommon.util.XML;
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;

namespace jp.co.mivolix.upos.core.v1_14_0001m.pntr.state
{
	/// <summary>
	/// InitStruct作成クラス
	/// </summary>
	/// <since>1.2.0</since>
	public class InitStructCreator
	{
		/// <summary>
		/// PrinterStateClassNameStruct作成
		/// </summary>
		/// <param name="strDeviceName">デバイス名</param>
		/// <returns>PrinterStateClassNameStruct</returns>
		/// <since>1.2.0</since>
		public static PrinterStateClassNameStruct CreateClassNameStruct(string strDeviceName)
		{
			PrinterStateClassNameStruct objClassNameStruct;
			XMLParser	objXMLParser;
			objClassNameStruct = new PrinterStateClassNameStruct();
			objXMLParser = new XMLParser();

			try
			{
				// LoadDeviceTree runs before every GetValue. Any exception from the load or the
				// reads discards the partly filled struct and returns null.
				objXMLParser.LoadDeviceTree(strDeviceName);

				// Each station is read as a pair of keys: the assembly key with the Assem suffix
				// and the class key without it.
				objClassNameStruct.SetInkClassAssemName(objXMLParser.GetValue("PrinterState","StateInkAssem"));
				objClassNameStruct.SetInkClassName(objXMLParser.GetValue("PrinterState","StateInk"));
				objClassNameStruct.SetJournalClassAssemName(objXMLParser.GetValue("PrinterState","StateJournalAssem"));
				objClassNameStruct.SetJournalClassName(objXMLParser.GetValue("PrinterState","StateJournal"));
				objClassNameStruct.SetMainClassAssemName(objXMLParser.GetValue("PrinterState","StateMainAssem"));
				objClassNameStruct.SetMainClassName(objXMLParser.GetValue("PrinterState","StateMain"));
				objClassNameStruct.SetReceiptClassAssemName(objXMLParser.GetValue("PrinterState","StateReceiptAssem"));
				objClassNameStruct.SetReceiptClassName(objXMLParser.GetValue("PrinterState","StateReceipt"));
				objClassNameStruct.SetSlipClassAssemName(objXMLParser.GetValue("PrinterState","StateSlipAssem"));
				objClassNameStruct.SetSlipClassName(objXMLParser.GetValue("PrinterState","StateSlip"));
				objClassNameStruct.SetSlipReverseClassAssemName(objXMLParser.GetValue("PrinterState","StateSlipReverseAssem"));
				objClassNameStruct.SetSlipReverseClassName(objXMLParser.GetValue("PrinterState","StateSlipReverse"));
				objClassNameStruct.SetValidationClassAssemName(objXMLParser.GetValue("PrinterState","StateValidationAssem"));
				objClassNameStruct.SetValidationClassName(objXMLParser.GetValue("PrinterState","StateValidation"));
			}
			catch(System.Exception)
			{
				return(null);
			}
			return(objClassNameStruct);
		}

		/// <summary>
		/// DeviceInfoStruct作成
		/// </summary>
		/// <param name="uposEntry">UPOSEntry</param>
		/// <returns>DeviceInfoStruct</returns>
		/// <since>1.2.0</since>
		public static DeviceInfoStruct CreateDeviceInfoStruct(UPOSEntry uposEntry)
		{
			DeviceInfoStruct objDeviceInfoStruct;

			objDeviceInfoStruct = new DeviceInfoStruct();
			try
			{
				// A null uposEntry also lands in the catch and yields null. The setters store null
				// strings as empty ones.
				objDeviceInfoStruct.SetPhysicalDeviceName(uposEntry.GetStringValue("PhysicalPrinterName"));
				objDeviceInfoStruct.SetPortName(uposEntry.GetStringValue("PortName"));
				// A non-numeric PortType makes int.Parse throw, and the catch turns that into a
				// null result.
				objDeviceInfoStruct.SetPortType(int.Parse(uposEntry.GetStringValue("PortType")));
			}
			catch(System.Exception)
			{
				return(null);
			}
			return(objDeviceInfoStruct);
		}
	}
}
