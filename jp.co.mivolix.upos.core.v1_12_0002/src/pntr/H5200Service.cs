using System;
using Microsoft.PointOfService;
using jp.co.mivolix.uposcommon;
using BasePrinterSetting = jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting;
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr
{
	/// <summary>
	/// TM-H5200 service. It reuses the H5000II service and adds slip page mode and rotation
	/// capabilities.
	/// </summary>
	public class H5200Service:H5000IIService
	{
		public H5200Service():base()
		{
			CommonProperties.ServiceObjectDescription = "TM-H5200 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2000-2017";
			CommonProperties.DeviceDescription = "MIVOLIX TM-H5200 Printer";
			CommonProperties.DeviceName = "TM-H5200";
		}
		
		/// <summary> Initializes all information related to Slip.</summary>
		protected override void  InitializeSlipProperties()
		{
			base.InitializeSlipProperties();
			
			// Device index 1 is the slip station. Index 0 is the receipt.
			int iDeviceInfo = 1;
			
			// Bar code printing support
			m_objProperties.SetCapStnBarCode(true, iDeviceInfo);
			
			// Left 90 degree rotation printing support
			m_objProperties.SetCapStnLeft90(true, iDeviceInfo);
			
			// Right 90 degree rotation printing support
			m_objProperties.SetCapStnRight90(true, iDeviceInfo);
			
			// Page mode support
			m_objProperties.SetCapStnPageMode(true, iDeviceInfo);
			
			// Rotation lists
			m_objProperties.SetStnBarCodeRotationList(new int[]{1, 259}, iDeviceInfo);
			// The rotation lists use the same codes as the image command type, where 257 is the
			// value the column image passes to SetCommandType.
			m_objProperties.SetStnBitmapRotationList(new int[]{1, 257, 258, 259}, iDeviceInfo);
			
			// The maximum character number for every 1 line of sideways printing
			m_objProperties.SetStnSidewaysMaxChars(150, iDeviceInfo);
			// Maximum number of lines of sideways printing
			m_objProperties.SetStnSidewaysMaxLines(33, iDeviceInfo);
			// Page mode area size
			m_objProperties.SetPageModeArea(new System.Drawing.Size(400, 902), iDeviceInfo);
			// Page mode descriptor
			m_objProperties.SetPageModeDescriptor(0x5, iDeviceInfo);
			// Page mode print direction
			m_objProperties.SetPageModePrintDirection(0x1, iDeviceInfo);
			// Page mode print area
			m_objProperties.SetPageModePrintArea(new System.Drawing.Rectangle(0, 0, 0, 0), iDeviceInfo);
			// Page mode horizontal position
			m_objProperties.SetPageModeHorizontalPosition(0, iDeviceInfo);
			// Page mode vertical position
			m_objProperties.SetPageModeVerticalPosition(0, iDeviceInfo);
		}
		
		/// <summary> Updates the properties of the printer according to the printer information acquired.</summary>
		protected override void  UpdateProperties()
		{
			int iDefaultCharacterSet = (int) m_objPrinterInit.GetDeviceSetting(2);
			
			SetCharacterSetProperties(iDefaultCharacterSet);
			
			// Buffer
			m_objPrinterSetting.SetBuffer(false);
			
			// Font name default
			m_objPrinterSetting.SetFontTypeface(0);
			
			// Font name
			m_objPrinterSetting.SetFontTypefaceName("");
			
			// Control language
			m_objPrinterSetting.SetIncludeEscSequence(0);
			
			// Slip selection
			m_objPrinterSetting.SetSlipSelection(1);
			
			// Target station
			m_objPrinterSetting.SetStation(0);
			
			// 1408 is 0x580, the independent-property flags for this model.
			long iIndependentProperties = 1408L;
			m_objPrinterSetting.SetIndependentProperties(iIndependentProperties);
			
			// This memory store because the initial value of the printer renews the default of BMS data.
			m_objDeviceSetting = (BasePrinterSetting) m_objPrinterSetting.Clone();			
			m_objDeviceSetting.UpdateProperties(null);
		}
		
		/// <summary> Initializes the setup information for the image printing command for a slip.</summary>
		protected override void  InitializeSlpUsingCommand()
		{
			base.InitializeSlpUsingCommand();
			
			int iDeviceInfo = 1;
			
			// Maximum page height
			m_objCapStruct.SetMaxPageHeight(902, iDeviceInfo);
			
			// Update comment setting of command setter
			m_aobjCommandSetter[iDeviceInfo].SetDeviceCapability(m_objCapStruct);
		}
		
		/// <summary> Sets a bar-code kind for BARCODE_KIND_LIST of device capabilities for each device.</summary>
		protected override void  SetBarCodeList()
		{
			int iDeviceInfo = 0;
			AddBarCodeList(iDeviceInfo, 101); // UPC-A
			AddBarCodeList(iDeviceInfo, 102); // UPC-E
			// JAN8/EAN8 and JAN13/EAN13 share codes 103 and 104, so each code is added twice.
			AddBarCodeList(iDeviceInfo, 103); // JAN8
			AddBarCodeList(iDeviceInfo, 103); // EAN8
			AddBarCodeList(iDeviceInfo, 104); // JAN13
			AddBarCodeList(iDeviceInfo, 104); // EAN13
			AddBarCodeList(iDeviceInfo, 108); // CODE39
			AddBarCodeList(iDeviceInfo, 106); // ITF
			AddBarCodeList(iDeviceInfo, 107); // CODABAR
			AddBarCodeList(iDeviceInfo, 109); // CODE93
			AddBarCodeList(iDeviceInfo, 110); // CODE128
			AddBarCodeList(iDeviceInfo, 123); // CODE128 parsed
			
			// PDF417 is only listed for the receipt, and only when the firmware ID is greater than
			// 1. The slip list never includes it.
			if (m_objPrinterInit.GetFirmID() > 1)
			{
				AddBarCodeList(iDeviceInfo, 201); // PDF417
			}
			
			iDeviceInfo = 1;
			AddBarCodeList(iDeviceInfo, 101); // UPC-A
			AddBarCodeList(iDeviceInfo, 102); // UPC-E
			AddBarCodeList(iDeviceInfo, 103); // JAN8
			AddBarCodeList(iDeviceInfo, 103); // EAN8
			AddBarCodeList(iDeviceInfo, 104); // JAN13
			AddBarCodeList(iDeviceInfo, 104); // EAN13
			AddBarCodeList(iDeviceInfo, 108); // CODE39
			AddBarCodeList(iDeviceInfo, 106); // ITF
			AddBarCodeList(iDeviceInfo, 107); // CODABAR
			AddBarCodeList(iDeviceInfo, 109); // CODE93
			AddBarCodeList(iDeviceInfo, 110); // CODE128
			AddBarCodeList(iDeviceInfo, 123); // CODE128 parsed
		}
	}
}
