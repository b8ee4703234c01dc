/*
 * Sets up a printer service whose slip station (station 1) gets rotation, sideways and page-mode
 * support, and which registers bar code lists for both stations. The base class drives the
 * overridden steps. InitializeSlipProperties and InitializeSlpUsingCommand each call the base
 * first and then overwrite slip values, and both use the same page height of 902. UpdateProperties
 * takes a model ID from device setting 2 to pick character sets, applies default printer settings,
 * and then clones the result into m_objDeviceSetting. SetBarCodeList fills the receipt list
 * (station 0) and the slip list (station 1), adding one extra code to the receipt list depending
 * on the firmware ID.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr {
  using System.Drawing;

  public class H5200Service:H5000IIService {
    public H5200Service():base() {
      CommonProperties.ServiceObjectDescription = "TM-H5200 Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2000-2017";
      CommonProperties.DeviceDescription = "MIVOLIX TM-H5200 Printer";
      CommonProperties.DeviceName = "TM-H5200";
    }

    /// <summary>Slip printer initial setting.</summary>
    protected override void InitializeSlipProperties() {
      // The base runs first so that every slip value set below replaces the default it assigned.
      base.InitializeSlipProperties();

      // Station common property
      const int iSTATION = 1;
      m_objProperties.SetCapStnBarCode(true, iSTATION);
      m_objProperties.SetCapStnLeft90(true, iSTATION);
      m_objProperties.SetCapStnRight90(true, iSTATION);
      m_objProperties.SetCapStnPageMode(true, iSTATION);
      // The rotation codes are stored as given. Bar codes get two allowed codes and bitmaps get
      // four.
      m_objProperties.SetStnBarCodeRotationList(
          new int[] {
              1,
              259,
          },
          iSTATION);
      m_objProperties.SetStnBitmapRotationList(
          new int[] {
              1,
              257,
              258,
              259,
          },
          iSTATION);
      m_objProperties.SetStnSidewaysMaxChars(150, iSTATION);
      m_objProperties.SetStnSidewaysMaxLines(33, iSTATION);
      // The page mode area is 400 by 902. The same 902 is passed as the slip's maximum page height
      // in InitializeSlpUsingCommand.
      m_objProperties.SetPageModeArea(new Size(400, 902), iSTATION);
      m_objProperties.SetPageModeDescriptor(5, iSTATION);
      m_objProperties.SetPageModePrintDirection(1, iSTATION);
      // The page starts with an empty print area at the origin and both positions at zero.
      m_objProperties.SetPageModePrintArea(new Rectangle(0, 0, 0, 0), iSTATION);
      m_objProperties.SetPageModeHorizontalPosition(0, iSTATION);
      m_objProperties.SetPageModeVerticalPosition(0, iSTATION);
    }

    /// <summary>Update printer common properties.</summary>
    /// <exception cref="PosControlException">Communication fail or device fail.</exception>
    /// <exception cref="System.NullReferenceException">Each single object is null.</exception>
    protected override void UpdateProperties() {
      // Device setting 2 is cast to int and used as the model ID, which alone selects the
      // character set properties.
      int iModelID = (int)m_objPrinterInit.GetDeviceSetting(2);

      //Separate the processing described in the property files
      SetCharacterSetProperties(iModelID);

      // Setting of the default valuse from common properties
      m_objPrinterSetting.SetBuffer(false);
      // These defaults are written to m_objPrinterSetting before it is cloned below, so the copy
      // carries them.
      m_objPrinterSetting.SetFontTypeface(0);
      m_objPrinterSetting.SetFontTypefaceName("");
      m_objPrinterSetting.SetIncludeEscSequence(0);
      m_objPrinterSetting.SetSlipSelection(1);
      m_objPrinterSetting.SetStation(0);

      // Method independence Property setting
      long lIdealMethod = 1408L;
      m_objPrinterSetting.SetIndependentProperties(lIdealMethod);

      // The clone comes after all the setters so that m_objDeviceSetting starts as a separate copy
      // holding these values. The cast throws if Clone returns something other than a
      // BasePrinterSetting.
      m_objDeviceSetting = (BasePrinterSetting)m_objPrinterSetting.Clone();
      m_objDeviceSetting.UpdateProperties(null);
    }

    /// <summary>Slip& Using Command Initializing.</summary>
    protected override void InitializeSlpUsingCommand() {
      // The base runs first, and then only the slip's maximum page height is changed.
      base.InitializeSlpUsingCommand();
      // Command setting is using the slip
      const int iSTATION = 1;
      m_objCapStruct.SetMaxPageHeight(902, iSTATION);
      // This runs after SetMaxPageHeight so that the slip command setter receives the capability
      // struct already holding 902.
      m_aobjCommandSetter[iSTATION].SetDeviceCapability(m_objCapStruct);
    }

    /// <summary>Handles barcode list.</summary>
    protected override void SetBarCodeList() {
      // Receipt
      // Fixed value setting
      int iSTATION = 0;
      // The fixed codes for the receipt station, added in this order.
      AddBarCodeList(iSTATION, 101);
      AddBarCodeList(iSTATION, 102);
      AddBarCodeList(iSTATION, 103);
      AddBarCodeList(iSTATION, 103);
      AddBarCodeList(iSTATION, 104);
      AddBarCodeList(iSTATION, 104);
      AddBarCodeList(iSTATION, 108);
      AddBarCodeList(iSTATION, 106);
      AddBarCodeList(iSTATION, 107);
      AddBarCodeList(iSTATION, 109);
      AddBarCodeList(iSTATION, 110);
      AddBarCodeList(iSTATION, 123);
      // If the first firm chip is [TM-H5000II Ver.1.xx], AztecCode does not support
      if (m_objPrinterInit.GetFirmID() > 1) {
        // Code 201 is added only when the firmware ID is above 1, and only to the receipt list.
        // The slip list below never gets it.
        AddBarCodeList(iSTATION, 201);
      }

      // Slip
      // Fixed value setting
      iSTATION = 1;
      // The slip station gets the same fixed codes as the receipt, without the firmware-dependent
      // one.
      AddBarCodeList(iSTATION, 101);
      AddBarCodeList(iSTATION, 102);
      AddBarCodeList(iSTATION, 103);
      AddBarCodeList(iSTATION, 103);
      AddBarCodeList(iSTATION, 104);
      AddBarCodeList(iSTATION, 104);
      AddBarCodeList(iSTATION, 108);
      AddBarCodeList(iSTATION, 106);
      AddBarCodeList(iSTATION, 107);
      AddBarCodeList(iSTATION, 109);
      AddBarCodeList(iSTATION, 110);
      AddBarCodeList(iSTATION, 123);
    }    
  }
}
