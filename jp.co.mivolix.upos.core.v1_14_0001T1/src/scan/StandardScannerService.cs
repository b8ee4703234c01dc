using Microsoft.PointOfService;
using jp.co.mivolix.upos.core.v1_14_0001T1;
using jp.co.mivolix.upos.core.v1_14_0001T1.scan;


namespace jp.co.mivolix.upos.core.v1_14_0001T1.scan
{
  #region ServiceObject attribute definition

  // The attribute registers this class as a scanner service object named StandardScanner for
  // version 1.14, which is how the service is found by that name.
  [ServiceObject(DeviceType.Scanner, "StandardScanner", "StandardScanner", 1, 14)]

  #endregion

  /// <summary>
  /// Standard scanner service driver class
  /// </summary>
  /// <remarks>
  /// Provides a reporting service for a standard scanner.
  /// </remarks>
  public class StandardScannerService : CommonScannerService
  {
    #region Constructor

    /// <summary>
    /// Constcutor
    /// </summary>
    public StandardScannerService() 
    {
      //Change unique values
      CommonProperties.DeviceName          = "StandardScanner";
      // Device name and description are set to the same string as the service object name in the
      // attribute.
      CommonProperties.DeviceDescription   = "StandardScanner";
      CommonProperties.ServiceObjectDescription   = "Standard CashDrawer Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2020";

      //Set Start date of development
      m_objServiceHelper.m_iDevelopmentStart = 2020;
    }
    #endregion
  }
}
