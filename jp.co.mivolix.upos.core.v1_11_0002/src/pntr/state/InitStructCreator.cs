/*
 * Builds printer state setup objects from configuration. CreateClassNameStruct loads the device's
 * XML tree and copies an assembly name and a class name for each of the main, ink, journal,
 * receipt, slip, reverse slip and validation states from the PrinterState section.
 * CreateDeviceInfoStruct reads the device name, port name and port type from a UPOSEntry. Both
 * return null instead of throwing when anything fails.
 */
using System;
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
	/// <summary> PrinterState.Initial を生成するクラス</summary>
	public class InitStructCreator
	{
		/// <summary>PrinterState.Initial を生成し
		/// 汎用オブジェクト構造体パラメータクラスのインスタンスを返します。</summary>
		/// <param name="strDeviceName"> デバイス名称</param>
		/// <returns>汎用オブジェクト構造体パラメータクラスのインスタンス</returns>
		public static PrinterStateClassNameStruct CreateClassNameStruct(System.String strDeviceName)
		{
			/* 汎用オブジェクト構造体パラメータクラス */
			PrinterStateClassNameStruct objClassNameStruct = new PrinterStateClassNameStruct();

			jp.co.mivolix.uposcommon.util.XML.XMLParser objParser = new jp.co.mivolix.uposcommon.util.XML.XMLParser();
			
			try
			{
				/* XML Parse */
                objParser.LoadDeviceTree(strDeviceName);
                // Each key is read from the same section, and keys come in pairs: one ending in
                // Assem for the assembly name and one for the class name.
                objClassNameStruct.SetInkClassAssemName(objParser.GetValue("PrinterState", "StateInkAssem"));
                objClassNameStruct.SetInkClassName(objParser.GetValue("PrinterState", "StateInk"));
                objClassNameStruct.SetJournalClassAssemName(objParser.GetValue("PrinterState", "StateJournalAssem"));
                objClassNameStruct.SetJournalClassName(objParser.GetValue("PrinterState", "StateJournal"));
                objClassNameStruct.SetMainClassAssemName(objParser.GetValue("PrinterState", "StateMainAssem"));
                objClassNameStruct.SetMainClassName(objParser.GetValue("PrinterState", "StateMain"));
                objClassNameStruct.SetReceiptClassAssemName(objParser.GetValue("PrinterState", "StateReceiptAssem"));
                objClassNameStruct.SetReceiptClassName(objParser.GetValue("PrinterState", "StateReceipt"));
                objClassNameStruct.SetSlipClassAssemName(objParser.GetValue("PrinterState", "StateSlipAssem"));
                objClassNameStruct.SetSlipClassName(objParser.GetValue("PrinterState", "StateSlip"));
                objClassNameStruct.SetSlipReverseClassAssemName(objParser.GetValue("PrinterState", "StateSlipReverseAssem"));
                objClassNameStruct.SetSlipReverseClassName(objParser.GetValue("PrinterState", "StateSlipReverse"));
                objClassNameStruct.SetValidationClassAssemName(objParser.GetValue("PrinterState", "StateValidationAssem"));
                objClassNameStruct.SetValidationClassName(objParser.GetValue("PrinterState", "StateValidation"));
			}
			catch (System.Exception e)
			{
				// Any exception, whether from loading the tree or from any single key, discards
				// the partly filled struct and returns null, so callers must test for null.
				return null;
			}
			
			return objClassNameStruct;
		}
		
		/// <summary>物理デバイス情報クラスのインスタンスを生成して返します。</summary>
		/// <param name="uposEntry">XML Parse を行なった（セクション毎に分けた）UPOSEntry クラスのインスタンス</param>
		/// <returns> DeviceInfoStructクラスのインスタンス</returns>
		public static DeviceInfoStruct CreateDeviceInfoStruct(jp.co.mivolix.uposcommon.util.UPOSEntry uposEntry)
		{
			DeviceInfoStruct deviceInfoStruct = new DeviceInfoStruct();

			try
			{
                deviceInfoStruct.SetPhysicalDeviceName(uposEntry.GetStringValue("PhysicalPrinterName"));
                deviceInfoStruct.SetPortName(uposEntry.GetStringValue("PortName"));
                // PortType must be integer text; a missing or non-numeric value makes Int32.Parse
                // throw, and the method then returns null.
                deviceInfoStruct.SetPortType(System.Int32.Parse(uposEntry.GetStringValue("PortType")));
			}
			catch (System.Exception e)
			{
				return null;
			}
			
			return deviceInfoStruct;
		}
	}
}
