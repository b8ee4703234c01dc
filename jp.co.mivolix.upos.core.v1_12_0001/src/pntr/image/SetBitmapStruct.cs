using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
namespace jp.co.mivolix.upos.core.v1_12_0001.pntr.image {
  /// <summary>Set bit map struct.</summary>
  /// <since>1.1.0</since>
  public class SetBitmapStruct {

    /// <summary>Bit map setting command.</summary>
    private byte[] m_abySettingCommand;

    /// <summary>Bit map print command.</summary>
    private byte[] m_abyPrintingCommand;

    /// <summary>Primary color bit map data(vertical mode).</summary>
    private byte[][] m_abyPrimaryColorData;

    /// <summary>Extended color bit map data(vertical mode).</summary>
    private byte[][] m_abyCostomColorData;

    /// <summary>Primary color bit map data(sideways mode).</summary>
    private byte[][] m_abyPrimaryColorData90;

    /// <summary>Extended bit map color data(sideways mode).</summary>
    private byte[][] m_abyCostomColorData90;

    /// <summary>Max printing paper width.</summary>
    private int m_iMaxPaperWidth;

    /// <summary>True: Calling setBitmap in async mode with received data.</summary>
    private bool m_bAdjustingWithDMA;

    /// <summary>Image alignment.</summary>
    private int m_iAlignment;

    /// <summary>Number of horizontal dot.</summary>
    private int m_iImageWidth;

    /// <summary>Number of vertical dot.</summary>
    protected int m_iImageHeight;

    /// <summary>Check sum.</summary>
    private int m_iCheckSum = -1;

    /// <summary>Filename.</summary>
    private string m_strFileName = "";

    /// <summary>Vertical print command type.</summary>
    private ImageCommandStruct m_ImageCommandStruct;

    /// <summary>Sideway command type.</summary>
    private ImageCommandStruct m_SidewayImageCommandStruct;

    /// <summary>Sideway print command related value.</summary>
    private SidewayPrintImageStruct m_SidewayPrintImageStruct;

    /// <summary>Constructor.</summary>
    /// <since>1.1.0</since>
    public SetBitmapStruct() {
      // Sets all fields to their empty values, including check sum -1, which means no check sum.
      Reset();
    }

    /// <summary>Get bit map print setting command.</summary>
    /// <return>Bit map print setting command byte array.</return>
    /// <since>1.1.0</since>
    public virtual byte[] GetSettingCommand() {
      // A null setting command is replaced with an empty array and stored, so this getter never
      // returns null.
      if( m_abySettingCommand == null ) {
        // Default value
        m_abySettingCommand = new byte[]{};
      }
      return  m_abySettingCommand;
    }

    /// <summary>Set bit map print setting command.</summary>
    /// <param name="abySettingCommand">Bit map print setting command byte array.</param>
    /// <since>1.1.0</since>
    public virtual void SetSettingCommand(byte[] abySettingCommand) {
      m_abySettingCommand = abySettingCommand;
    }

    /// <summary>Get bit map print command.</summary>
    /// <return>Bit map print command byte array.</return>
    /// <since>1.1.0</since>
    public virtual byte[] GetPrintingCommand() {
      // Reading the print command also turns an empty setting command back into null. This undoes
      // the empty array that GetSettingCommand stores.
      if (m_abySettingCommand != null && m_abySettingCommand.Length == 0) {
        m_abySettingCommand = null;
      }

      return  m_abyPrintingCommand;
    }

    /// <summary>Set bit map print command.</summary>
    /// <param name="abyPrintingCommand">Bit map print command byte array.</param>
    /// <since>1.1.0</since>
    public virtual void SetPrintingCommand(byte[] abyPrintingCommand) {
      m_abyPrintingCommand = abyPrintingCommand;
    }

    /// <summary>Get primary color bit map data(vertical mode).</summary>
    /// <return>Primary color bit map data(vertical mode) two dementional array.</return>
    /// <since>2.1.0</since>
    public virtual byte[][] GetPrimaryColorData() {
      return  m_abyPrimaryColorData;
    }

    /// <summary>Set Primary color bit map data(vertical mode).</summary>
    /// <param name="abyPrimaryColorData">Primary color bit map data(vertical mode) two dementional array.</param>
    /// <since>2.1.0</since>
    public virtual void SetPrimaryColorData(byte[][] abyPrimaryColorData) {
      m_abyPrimaryColorData = abyPrimaryColorData;
    }

    /// <summary>Get extended color bit map data(vertical mode).</summary>
    /// <return>Extended color bit map data(vertical mode) two dementional array.</return>
    /// <since>2.1.0</since>
    public virtual byte[][] GetCustomColorData() {
      return  m_abyCostomColorData;
    }

    /// <summary>Set Extended color bit map data(vertical mode).</summary>
    /// <param name="abyCostomColorData">Extended color bit map data(vertical mode) two dementional array.</param>
    /// <since>2.1.0</since>
    public virtual void SetCustomColorData(byte[][] abyCostomColorData) {
      m_abyCostomColorData = abyCostomColorData;
    }

    /// <summary>Get primary color bit map data(sideways mode).</summary>
    /// <return>Primary color bit map data(sideways mode) two dementional array.</return>
    /// <since>2.1.0</since>
    public virtual byte[][] GetPrimaryColorData90() {
      return  m_abyPrimaryColorData90;
    }

    /// <summary>Set primary color bit map data(sideways mode).</summary>
    /// <param name="abyPrimaryColorData">Primary color bit map data two dementional array.</param>
    /// <since>2.1.0</since>
    public virtual void SetPrimaryColorData90(byte[][] abyPrimaryColorData) {
      m_abyPrimaryColorData90 = abyPrimaryColorData;
    }

    /// <summary>Get extended color bit map data(sideways mode).</summary>
    /// <return>Extended color bit map data(sideways mode) two dementional array.</return>
    /// <since>2.1.0</since>
    public virtual byte[][] GetCostomColorData90() {
      return  m_abyCostomColorData90;
    }

    /// <summary>Set extended color bit map data(sideways mode).</summary>
    /// <param name="abyCostomColorData">Extended color bit map data two dementional array.</param>
    /// <since>2.1.0</since>
    public virtual void SetCostomColorData90(byte[][] abyCostomColorData) {
      m_abyCostomColorData90 = abyCostomColorData;
    }

    /// <summary>Get max printing paper width.</summary>
    /// <return>Max printing paper width(byte value).</return>
    /// <since>2.1.0</since>
    public virtual int GetMaxPaperWidth() {
      return  m_iMaxPaperWidth;
    }

    /// <summary>Set max printing paper width.</summary>
    /// <param name="iMaxPaperWidth">Max printing paper width(byte value).</param>
    /// <since>2.1.0</since>
    public virtual void SetMaxPaperWidth(int iMaxPaperWidth) {
      m_iMaxPaperWidth = iMaxPaperWidth;
    }

    /// <summary>Get sync mode or not for printing.</summary>
    /// <return>true: Calling setBitmap in async mode with received data. false: Calling synchronously.</return>
    /// <since>2.1.0</since>
    public virtual bool GetAdjustingWithDMA() {
      return  m_bAdjustingWithDMA;
    }

    /// <summary>Set sync mode or not for printing.</summary>
    /// <param name="bAdjustingWithDMA">true: Calling setBitmap in async mode with received data. false: Calling synchronously.</param>
    /// <since>2.1.0</since>
    public virtual void SetAdjustingWithDMA(bool bAdjustingWithDMA) {
      m_bAdjustingWithDMA = bAdjustingWithDMA;
    }

    /// <summary>Get image alignment.</summary>
    /// <return>Image alignment.</return>
    /// <since>2.1.0</since>
    public virtual int GetAlignment() {
      return  m_iAlignment;
    }

    /// <summary>Set image alignment.</summary>
    /// <param name="iAlignment">Image alignment.</param>
    /// <since>2.1.0</since>
    public virtual void SetAlignment(int iAlignment) {
      m_iAlignment = iAlignment;
    }

    /// <summary>Get number of horizontal dot.</summary>
    /// <return>Number of horizontal dot.</return>
    /// <since>2.1.0</since>
    public virtual int GetImageWidth() {
      return  m_iImageWidth;
    }

    /// <summary>Set number of horizontal dot.</summary>
    /// <param name="iImageWidth">Number of horizontal dot.</param>
    /// <since>2.1.0</since>
    public virtual void SetImageWidth(int iImageWidth) {
      m_iImageWidth = iImageWidth;
    }

    /// <summary>Get number of vertical dot.</summary>
    /// <return>Number of vertical dot(raw image).</return>
    /// <since>2.1.0</since>
    public virtual int GetImageHeight() {
      return  m_iImageHeight;
    }

    /// <summary>Set number of vertical dot.</summary>
    /// <param name="iImageHeight">Number of vertical dot(raw image).</param>
    /// <since>2.1.0</since>
    public virtual void SetImageHeight(int iImageHeight) {
      m_iImageHeight = iImageHeight;
    }

    /// <summary>Get check sum.</summary>
    /// <return>Check sum.</return>
    /// <since>2.1.0</since>
    public virtual int GetCheckSum() {
      return  m_iCheckSum;
    }

    /// <summary>Set check sum.</summary>
    /// <param name="iCheckSum">Check sum.</param>
    /// <since>2.1.0</since>
    public virtual void SetCheckSum(int iCheckSum) {
      m_iCheckSum = iCheckSum;
    }

    /// <summary>Get vertical print command setting</summary>
    /// <returns>Vertical print command setting</returns>
    /// <since>3.0.0</since>
    public virtual ImageCommandStruct GetImageCommandStruct() {
      return m_ImageCommandStruct;
    }

    /// <summary>Set vertical print command setting</summary>
    /// <param name="imageCommandStruct">Vertical print command setting</param>
    /// <since>3.0.0</since>
    public virtual void SetImageCommandStruct(ImageCommandStruct imageCommandStruct) {
      m_ImageCommandStruct = imageCommandStruct;
    }

    /// <summary>Get sideways print command setting</summary>
    /// <returns>Sideways print command setting</returns>
    /// <since>3.0.0</since>
    public virtual ImageCommandStruct GetSidewayImageCommandStruct() {
      return m_SidewayImageCommandStruct;
    }

    /// <summary>Set sideways print command setting</summary>
    /// <param name="sidewayImageCommandStruct">Sideways print command setting</param>
    /// <since>3.0.0</since>
    public virtual void SetSidewayImageCommandStruct(ImageCommandStruct sidewayImageCommandStruct) {
      m_SidewayImageCommandStruct = sidewayImageCommandStruct;
    }

    /// <summary>Get sideways print command setting</summary>
    /// <returns>Sideways print command setting</returns>
    /// <since>3.0.0</since>
    public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct() {
      return m_SidewayPrintImageStruct;
    }

    /// <summary>Set sideways print command setting</summary>
    /// <param name="sidewayPrintImageStruct">Sideways print command setting</param>
    /// <since>3.0.0</since>
    public virtual void SetSidewayPrintImageStruct(SidewayPrintImageStruct sidewayPrintImageStruct) {
      m_SidewayPrintImageStruct = sidewayPrintImageStruct;
    }

    /// <summary>Get file name.</summary>
    /// <return>File name which has registered.</return>
    /// <since>3.1.0</since>
    public virtual string GetFileName() {
      return m_strFileName;
    }

    /// <summary>Set file name.</summary>
    /// <param name="strFileName">File name which has registered.</param>
    /// <since>3.1.0</since>
    public virtual void SetFileName(string strFileName) {
      // Null is stored as an empty string, so GetFileName never returns null.
      if (strFileName == null) {
        m_strFileName = "";
        return;
      }
      m_strFileName = strFileName;
    }

    /// <summary>Reset each value.</summary>
    /// <since>2.1.0</since>
    public virtual void Reset() {
      m_abySettingCommand = null;
      m_abyPrintingCommand = null;
      m_abyPrimaryColorData = null;
      m_abyCostomColorData = null;
      m_abyPrimaryColorData90 = null;
      m_abyCostomColorData90 = null;
      m_iMaxPaperWidth = 0;
      m_bAdjustingWithDMA = false;
      m_iAlignment = 0;
      m_iImageWidth = 0;
      m_iImageHeight = 0;
      m_iCheckSum = -1;
      m_ImageCommandStruct = null;
      m_SidewayImageCommandStruct = null;
      m_SidewayPrintImageStruct = null;
      m_strFileName = "";
    }

    /// <summary>Call clone method.</summary>
    /// <return>Own clone object.</return>
    /// <since>3.1.0</since>
    public virtual object Clone() {
      // Makes a deep copy: arrays and the command structs are copied, so changes to the clone do
      // not change this object. The file name is not copied and stays empty in the clone.
      SetBitmapStruct clone = new SetBitmapStruct();
      clone.SetImageHeight(m_iImageHeight);
      clone.SetImageWidth(m_iImageWidth);
      clone.SetAdjustingWithDMA(m_bAdjustingWithDMA);
      clone.SetAlignment(m_iAlignment);
      clone.SetMaxPaperWidth(m_iMaxPaperWidth);
      clone.SetCheckSum(m_iCheckSum);
      // An empty print command is cloned as null, not as an empty array.
      if (m_abyPrintingCommand == null || m_abyPrintingCommand.Length == 0) {
        clone.SetPrintingCommand(null);
      }
      else {
        byte[] tmpcommand = new byte[m_abyPrintingCommand.Length];
        System.Array.Copy(m_abyPrintingCommand, 0, tmpcommand, 0, m_abyPrintingCommand.Length);
        clone.SetPrintingCommand(tmpcommand);
      }
      // A null setting command is left unset in the clone; an empty one is set to null.
      // GetSettingCommand returns an empty array in both cases.
      if (m_abySettingCommand != null) {
        if (m_abySettingCommand.Length == 0) {
          clone.SetSettingCommand(null);
        }
        else {
          byte[] tmpcommand = new byte[m_abySettingCommand.Length];
          System.Array.Copy(m_abySettingCommand, 0, tmpcommand, 0, m_abySettingCommand.Length);
          clone.SetSettingCommand(tmpcommand);
        }
      }
      // Empty outer arrays of bitmap data are cloned as null.
      if (m_abyPrimaryColorData == null || m_abyPrimaryColorData.Length == 0) {
        clone.SetPrimaryColorData(null);
      }
      else {
        clone.SetPrimaryColorData(CreateByteArrayClone(m_abyPrimaryColorData));
      }
      if (m_abyCostomColorData == null || m_abyCostomColorData.Length == 0) {
        clone.SetCustomColorData(null);
      }
      else {
        clone.SetCustomColorData(CreateByteArrayClone(m_abyCostomColorData));
      }
      if (m_abyPrimaryColorData90 == null || m_abyPrimaryColorData90.Length == 0) {
        clone.SetPrimaryColorData90(null);
      }
      else {
        clone.SetPrimaryColorData90(CreateByteArrayClone(m_abyPrimaryColorData90));
      }
      if (m_abyCostomColorData90 == null || m_abyCostomColorData90.Length == 0) {
        clone.SetCostomColorData90(null);
      }
      else {
        clone.SetCostomColorData90(CreateByteArrayClone(m_abyCostomColorData90));
      }
      if (m_ImageCommandStruct == null) {
        clone.SetImageCommandStruct(null);
      }
      else {
        clone.SetImageCommandStruct((ImageCommandStruct)m_ImageCommandStruct.Clone());
      }
      if (m_SidewayImageCommandStruct == null) {
        clone.SetSidewayImageCommandStruct(null);
      }
      else {
        clone.SetSidewayImageCommandStruct((ImageCommandStruct)m_SidewayImageCommandStruct.Clone());
      }
      if (m_SidewayPrintImageStruct == null) {
        clone.SetSidewayPrintImageStruct(null);
      }
      else {
        clone.SetSidewayPrintImageStruct((SidewayPrintImageStruct)m_SidewayPrintImageStruct.Clone());
      }
      return clone;
    }

    /// <summary>Create two-dementional byte array clone.</summary>
    /// <param name="abyOrgData">Copy original.</param>
    /// <return>Copied data.</return>
    /// <since>3.1.0</since>
    protected virtual byte[][] CreateByteArrayClone(byte[][] abyOrgData) {
      // Every row is sized to the length of its own source row; a null row throws.
      byte[][] abyResult = new byte[abyOrgData.Length][];
      for (int index =0; index < abyOrgData.Length; index++) {
        abyResult[index] = new byte[abyOrgData[index].Length];
      }
      for (int index = 0; index < abyOrgData.Length; index++ ) {
        System.Array.Copy(abyOrgData[index], 0, abyResult[index], 0, abyOrgData[index].Length);
      }

      return abyResult;
    }

  }
}
