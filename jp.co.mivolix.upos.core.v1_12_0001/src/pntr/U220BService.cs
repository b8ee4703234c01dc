/*
 * Registers a printer service object that extends U220Service and adjusts receipt line characters
 * (station 0) to the configured paper size. SetInitInformation normalises m_iXmlRecPaperSize and
 * stores it times 100 in device setting 3 before the base runs. UpdateProperties later reads that
 * value back, divides it by 100 and reapplies the line settings through SetRecCharInfo.
 * InitializeReceiptProperties instead passes the raw XML paper size to SetRecCharInfo. The kanji
 * two-way flag selects which pair of line-character counts and which line width are used.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr {
  using Microsoft.PointOfService;

  /// <summary>
  /// Registers the class with the point-of-service library as a PosPrinter service object, with
  /// this name and description and service version 1.12.
  /// </summary>
  [ServiceObject(DeviceType.PosPrinter, "TM-U220B", "MIVOLIX TM-U220B", 1, 12)]
  public class U220BService : U220Service {
    /// <summary>
    /// The base constructor runs first, so these three values replace any it assigned.
    /// </summary>
    public U220BService() : base() {
      CommonProperties.ServiceObjectDescription = "TM-U220B Printer Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2003-2017";
      CommonProperties.DeviceDescription = "MIVOLIX TM-U220B Printer";
      CommonProperties.DeviceName = "TM-U220B";
    }

    /// <summary>
    /// Selects two allowed character counts and a line width for the paper size. The current count
    /// is kept when it is one of the pair, and otherwise it is reset to the smaller one. For
    /// example, with the flag off, size 58 and a current count of 42, the count becomes 25, the
    /// list becomes {25, 30} and the width becomes 150.
    /// </summary>
    protected virtual void SetRecCharInfo(int iPaperSize) {
      int iStation = 0;
      int iChar = 0;
      // With the flag on, each size uses smaller counts and a narrower width: size 58 gives 23/28
      // with width 141, compared with 25/30 with width 150 when the flag is off.
      if (m_bXmlKanjiTwoWaysPrint) {
        switch (iPaperSize) {
        case 58:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 23:
            break;
          case 28:
            break;
          default:
            m_objProperties.SetStnLineChars(23, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 23, 28 }, iStation);
          m_objProperties.SetStnLineWidth(141, iStation);
          break;

        case 70:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 28:
            break;
          case 34:
            break;
          default:
            m_objProperties.SetStnLineChars(28, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 28, 34 }, iStation);
          m_objProperties.SetStnLineWidth(171, iStation);
          break;
        case 76:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 30:
            break;
          case 36:
            break;
          default:
            m_objProperties.SetStnLineChars(30, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 30, 36 }, iStation);
          m_objProperties.SetStnLineWidth(180, iStation);
          break;
        // Any size other than 58 or 70 is treated exactly like 76: 30/36 with width 180 here.
        default:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 30:
            break;
          case 36:
            break;
          default:
            m_objProperties.SetStnLineChars(30, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 30, 36 }, iStation);
          m_objProperties.SetStnLineWidth(180, iStation);
          break;
        }
      }
      else {
        switch (iPaperSize) {
        case 58:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 25:
            break;
          case 30:
            break;
          default:
            m_objProperties.SetStnLineChars(25, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 25, 30 }, iStation);
          m_objProperties.SetStnLineWidth(150, iStation);
          break;

        case 70:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 30:
            break;
          case 36:
            break;
          default:
            m_objProperties.SetStnLineChars(30, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 30, 36 }, iStation);
          m_objProperties.SetStnLineWidth(180, iStation);
          break;
        case 76:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 33:
            break;
          case 40:
            break;
          default:
            m_objProperties.SetStnLineChars(33, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 33, 40 }, iStation);
          m_objProperties.SetStnLineWidth(200, iStation);
          break;
        // The same fallback applies without the flag: 33/40 with width 200, just like 76.
        default:
          iChar = m_objProperties.GetStnLineChars(iStation);
          switch (iChar) {
          case 33:
            break;
          case 40:
            break;
          default:
            m_objProperties.SetStnLineChars(33, iStation);
            break;
          }
          m_objProperties.SetStnLineCharsList(new int[] { 33, 40 }, iStation);
          m_objProperties.SetStnLineWidth(200, iStation);
          break;
        }
      }
    }

    protected override void InitializeReceiptProperties() {
      base.InitializeReceiptProperties();
      // This uses the XML paper size directly, without the normalisation done in
      // SetInitInformation. Unlisted sizes still end up with the 76 values through the default
      // branch.
      SetRecCharInfo(m_iXmlRecPaperSize);
    }

    protected override void SetInitInformation() {
      int iPaperSize = m_iXmlRecPaperSize;
      // Only positive sizes are normalised. A size of 80 becomes 76 and is stored as 7600. A size
      // of 0 or below is stored unchanged.
      if (0 < iPaperSize) {
        switch (iPaperSize) {
        case 58:
        case 70:
        case 76:
          break;
        default:
          iPaperSize = 76;
          break;
        }
        iPaperSize = iPaperSize * 100;
      }
      int iDeviceSettingPaperSize = iPaperSize;
      // Device setting 3 is written before the base initialisation runs, so the base sees the
      // stored size.
      m_objPrinterInit.SetDeviceSetting(3, iDeviceSettingPaperSize);

      base.SetInitInformation();
    }

    protected override void UpdateProperties() {
      base.UpdateProperties();

      int iRecPaperSize = (int)m_objPrinterInit.GetDeviceSetting(3);
      // Integer division undoes the scaling: 7600 gives 76. A stored 0 gives 0, which falls into
      // the default branch.
      int iPaperSize = iRecPaperSize/100;

      SetRecCharInfo(iPaperSize);
    }

    /// <summary>
    /// The empty override means the base class's version never runs for this device.
    /// </summary>
    protected override void UpdateKanjiTwoWaysPrint() {
      // Do_Nothing
    }
  }
}
