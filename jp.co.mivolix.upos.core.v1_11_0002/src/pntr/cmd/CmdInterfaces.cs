/*
 * Declares the printer command layer. BaseCommandCreator turns printer operations such as feeds,
 * cuts, fonts, slip handling, page mode, counters, maintenance and flash bitmaps into byte arrays,
 * and BaseCommandSetter extends it with string setters that replace those commands.
 * BaseAnalyzeESCSequence, BasePageMode, BasePageModeArea and BaseRotatePrint each receive the same
 * collaborators through setters, take print data with a setting and common properties, and hand
 * back command bytes and print statistics. BaseTransactionPrint buffers raw command bytes instead.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.cmd
{
    /// <summary>
    /// ESCシーケンスの解析
    /// </summary>
    public interface BaseAnalyzeESCSequence
    {
        /// <summary>
        /// Collaborators come in through separate setters rather than a constructor; the same four
        /// (bitmap store, printer service, device capability, command creator) are set the same way
        /// on BasePageMode, BasePageModeArea and BaseRotatePrint.
        /// </summary>
        void SetImageInstance(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.BaseSetBitmap objSetBitmapImage);
        void SetPrinterService(CommonPrinterService objCommonPrinterService);
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
        /// <summary>
        /// A BasePrinterSetting is given here as the device setting and again with each
        /// CreatePrintCommand and ValidateData call.
        /// </summary>
        void SetDevicePrintersetting(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        void SetCommandCreator(BaseCommandCreator objCommandCreator);
        /// <summary>
        /// This and the next three getters take no arguments, so they read back values the object
        /// holds rather than computing them from input.
        /// </summary>
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetPrintSetting();
        bool GetNeedFeed();
        jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        bool GetESCCommandIncluded();
        byte[] CreatePrintCommand(string strData, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterProperties, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        /// <summary>
        /// Takes the same three arguments as CreatePrintCommand but returns void.
        /// </summary>
        void ValidateData(string strData, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterProperties, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
    }

    /// <summary>
    /// プリンタコマンドの作成
    /// </summary>
    public interface BaseCommandCreator
    {
        /// <summary>
        /// Every method below except GetLogo returns a byte array for one printer operation; within
        /// this interface the device capability arrives only through this setter.
        /// </summary>
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
        /// <summary>
        /// The only getter here that takes a whole BasePrinterSetting, paired with a long
        /// lDifferenceSetting where the other methods use int.
        /// </summary>
        byte[] GetAppendedCommand(long lDifferenceSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        /// <summary>
        /// Returns a string rather than bytes, keyed by an int location; BaseCommandSetter.SetLogo
        /// takes the string for a location.
        /// </summary>
        string GetLogo(int iLocation);
        byte[] GetCommandPrintLF(int iLfNumber);
        byte[] GetCommandUnitFeed(int iFeed);
        byte[] GetCommandSelectPrinter();
        byte[] GetCommandClearError();
        byte[] GetCommandGetStatusRealTime(int iStatusType);
        byte[] GetCommandPanelSwitch(bool bSwitch);
        byte[] GetCommandClearData();
        byte[] GetCommandSelectSettingSheet(int iStationIndex);
        byte[] GetCommandSelectActiveSheet(int iStationIndex);
        byte[] GetCommandCutter(int iPercentage);
        byte[] GetCommandMarkFeed(int iFeedType);
        /// <summary>
        /// The quality, font, reverse video, alignment, margin, color, font type and line-head
        /// commands all take the station index as their last argument.
        /// </summary>
        byte[] GetCommandQuality(int iQuality, int iStationIndex);
        byte[] GetCommandStamp();
        /// <summary>
        /// Bold, font, underline and font size share one signature carrying every font attribute,
        /// so each call receives the whole font state.
        /// </summary>
        byte[] GetCommandBold(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);
        byte[] GetCommandReverseVideo(bool bReverseVideo, int iStationIndex);
        byte[] GetCommandAlignment(int iAlignment, int iStationIndex);
        byte[] GetCommandFont(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);
        byte[] GetCommandUnderline(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);
        byte[] GetCommandFontSize(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);
        byte[] GetCommandLeftMargin(int iLeftMargin, int iStationIndex);
        /// <summary>
        /// Upside-down and reverse feed take no station index, unlike the style commands around
        /// them.
        /// </summary>
        byte[] GetCommandUpsideDown(bool bDirection);
        byte[] GetCommandReverseFeed(int iReverseLf);
        byte[] GetCommandColor(int iColor, int iStationIndex);
        byte[] GetCommandFontType(int iFontTypeIndex, int iStationIndex);
        byte[] GetCommandSlipRemove();
        byte[] GetCommandSlipReverseEject(bool bReverseEject);
        byte[] GetCommandSlipRelease();
        byte[] GetCommandSlipSide(int iSide);
        byte[] GetCommandSlipCheckCanTOF();
        byte[] GetCommandSlipTOF();
        byte[] GetCommandSlipLED(int iLEDMode);
        byte[] GetCommandSlipCancelInsertion();
        byte[] GetCommandSlipRemain();
        byte[] GetCommandSlipBeginInsertion();
        /// <summary>
        /// Among the slip commands only end insertion takes a station index; the rest take nothing
        /// or a single bool or int.
        /// </summary>
        byte[] GetCommandSlipEndInsertion(int iStationIndex);
        byte[] GetCommandSlipPaperType(int iPaperType);
        /// <summary>
        /// Takes a direction and a position; BaseCommandSetter.SetCommandPosition likewise takes
        /// the direction along with the new command string.
        /// </summary>
        byte[] GetCommandPosition(int iDirection, int iPosition);
        /// <summary>
        /// Page-mode begin takes rotation and size as ints, while GetCommandPageModePrintArea takes
        /// a System.Drawing.Rectangle with position as well as size.
        /// </summary>
        byte[] GetCommandPageBegin(int iRotate, int iWidth, int iHeight);
        byte[] GetCommandPageModeBegin(int iDensity);
        byte[] GetCommandPageModeClear();
        byte[] GetCommandPagePrint();
        byte[] GetCommandPageCancel();
        byte[] GetCommandPagePrintableAreaSize(int iWidth, int iHeight, int iOffset, int iColor);
        byte[] GetCommandPageModePrintDirection(int iDirection);
        byte[] GetCommandPageModePrintArea(System.Drawing.Rectangle objArea);
        byte[] GetCommandCounterFormat(int iColumn, int iFormat);
        /// <summary>
        /// The counter mode command carries range start and end, step, repeat and a value in one
        /// call; format, print and value are separate commands.
        /// </summary>
        byte[] GetCommandCounterMode(int iRangeStart, int iRangeEnd, int iStep, int iRepeat, int iValue);
        byte[] GetCommandCounterPrint();
        byte[] GetCommandCounterValue(int iCount);
        /// <summary>
        /// Maintenance values are read and reset by the same int ID.
        /// </summary>
        byte[] GetCommandGetMaintenance(int iId);
        byte[] GetCommandResetMaintenance(int iId);
        /// <summary>
        /// Flash bitmaps are chosen by number here and by an upper and a lower key byte in the
        /// color form; both take the station index first and bLetterQuality last.
        /// </summary>
        byte[] GetCommandPrintFlashBitmap(int iStationIndex, int iBitmapNumber, bool bLetterQuality);
        byte[] GetCommandPrintFlashBitmapColor(int iStationIndex, byte byUpperKey, byte byLowerKey, bool bLetterQuality);
        byte[] GetCommandSlipClampTime(int iClampTime);
        byte[] GetCommandLineHead(int iType, int iStationIndex);
    }

    /// <summary>
    /// プリンタコマンドの設定
    /// </summary>
    public interface BaseCommandSetter : BaseCommandCreator
    {
        /// <summary>
        /// Setters take the new command as a string while the inherited getters return byte arrays;
        /// SetLogo, SetCommandPosition and SetCommandPageModeBegin also take a location, direction
        /// or density alongside it.
        /// </summary>
        void SetLogo(int iLocation, string strData);
        void SetCommandPrintLF(string strNewCommand);
        void SetCommandSelectPrinter(string strNewCommand);
        void SetCommandClearError(string strNewCommand);
        void SetCommandGetStatusRealTime(string strNewCommand);
        void SetCommandPanelSwitch(string strNewCommand);
        void SetCommandClearData(string strNewCommand);
        void SetCommandUnitFeed(string strNewCommand);
        void SetCommandSelectSettingSheet(string strNewCommand);
        void SetCommandSelectActiveSheet(string strNewCommand);
        void SetCommandCutter(string strNewCommand);
        void SetCommandMarkFeed(string strNewCommand);
        void SetCommandSlipRemove(string strNewCommand);
        void SetCommandSlipRelease(string strNewCommand);
        void SetCommandSlipSide(string strNewCommand);
        void SetCommandSlipCheckCanTOF(string strNewCommand);
        void SetCommandSlipTOF(string strNewCommand);
        void SetCommandSlipLED(string strNewCommand);
        void SetCommandSlipCancelInsertion(string strNewCommand);
        void SetCommandSlipRemain(string strNewCommand);
        void SetCommandSlipBeginInsertion(string strNewCommand);
        void SetCommandSlipEndInsertion(string strNewCommand);
        void SetCommandSlipReverseEject(string strNewCommand);
        void SetCommandSlipPaperType(string strNewCommand);
        void SetCommandPosition(int iDirection, string strNewCommand);
        void SetCommandPageBegin(string strNewCommand);
        /// <summary>
        /// Takes the same density value that GetCommandPageModeBegin takes.
        /// </summary>
        void SetCommandPageModeBegin(int iDensity, string strNewCommand);
        void SetCommandPageModeClear(string strNewCommand);
        void SetCommandPageModePrintDirection(string strNewCommand);
        void SetCommandPageModePrintArea(string strNewCommand);
        void SetCommandPagePrint(string strNewCommand);
        void SetCommandUpsideDown(string strNewCommand);
        void SetCommandPageCancel(string strNewCommand);
        void SetCommandPagePrintableAreaSize(string strNewCommand);
        void SetCommandCounterFormat(string strNewCommand);
        void SetCommandCounterMode(string strNewCommand);
        void SetCommandCounterPrint(string strNewCommand);
        void SetCommandCounterValue(string strNewCommand);
        void SetCommandGetMaintenance(string strNewCommand);
        void SetCommandResetMaintenance(string strNewCommand);
        void SetCommandAlignment(string strNewCommand);
        void SetCommandLeftMargin(string strNewCommand);
        void SetCommandPrintTwo(string strNewCommand);
        void SetCommandCondense(string strNewCommand);
        void SetCommandSetLF(string strNewCommand);
        void SetCommandReverseFeed(string strNewCommand);
        void SetCommandUnitReverseFeed(string strNewCommand);
        void SetCommandBold(string strNewCommand);
        void SetCommandFont(string strNewCommand);
        void SetCommandKanjiFont(string strNewCommand);
        void SetCommandFontType(string strNewCommand);
        void SetCommandUnderline(string strNewCommand);
        void SetCommandKanjiUnderline(string strNewCommand);
        void SetCommandFontSize(string strNewCommand);
        void SetCommandReverseVideo(string strNewCommand);
        void SetCommandColor(string strNewCommand);
        void SetCommandFullColor(string strNewCommand);
        void SetCommandSelectPrintSheet(string strNewCommand);
        void SetCommandStamp(string strNewCommand);
        void SetCommandQuality(string strNewCommand);
        void SetCommandCodepage(string strNewCommand);
        void SetCommandInternationalChar(string strNewCommand);
        void SetCommandLineHead(string strNewCommand);
        void SetCommandPrintFlashBitmap(string strNewCommand);
        void SetCommandPrintFlashBitmapColor(string strNewCommand);
        void SetCommandSlipClampTime(string strNewCommand);
        /// <summary>
        /// The melody command is set and read only on this interface, not on BaseCommandCreator;
        /// its getter takes pattern, counter and interval.
        /// </summary>
        void SetSoundMelodyCommand(string strNewCommand);
        byte[] GetSoundMelodyCommand(int iMelodyPattern, int iCounter, int iInterval);
    }

    /// <summary>
    /// ページモード
    /// </summary>
    public interface BasePageMode
    {
        /// <summary>
        /// Density can be read and set, while the station can only be read.
        /// </summary>
        int GetDensity();
        void SetDensity(int iDensity);
        int GetStation();
        void SetImageInstance(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.BaseSetBitmap objSetBitmap);
        void SetPrinterService(CommonPrinterService objCommonPrinterService);
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
        void SetCommandCreator(BaseCommandCreator objCommandCreator);
        jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        bool IsPageMode();
        /// <summary>
        /// The start setting can be read and set, the end setting only read.
        /// </summary>
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetStartSetting();
        void SetStartSetting(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objSetting);
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetEndSetting();
        void SetEmphasis(int iEmphasis);
        /// <summary>
        /// Takes a station index and the common properties; UpdateProperties, the three Append
        /// methods, GetPageModeData, SetMode and ClearPrintArea take the properties again.
        /// </summary>
        void InitializePageModeInstance(int iStationIndex, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void DeleteInstance();
        void UpdateProperties(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        /// <summary>
        /// Text, barcode and bitmap data are appended with the same setting and properties
        /// arguments; only GetPageModeData returns bytes.
        /// </summary>
        void AppendPrintData(string strData, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBarcodeData(jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.BarCodeCommandStruct objBarcodeStruct, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBitmapData(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.PageModeImageStruct objPageModeImageStruct, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        byte[] GetPageModeData(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void SetMode(int iControl, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void ClearPrintArea(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
    }

    /// <summary>
    /// ページモードの印字領域
    /// </summary>
    public interface BasePageModeArea
    {
        void SetImageInstance(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.BaseSetBitmap objSetBitmap);
        void SetPrinterService(CommonPrinterService objCommonPrinterService);
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
        void SetCommandCreator(BaseCommandCreator objCommandCreator);
        int GetPageModeStation();
        /// <summary>
        /// Print direction and the horizontal and vertical positions are plain ints, each with a
        /// get and set pair.
        /// </summary>
        int GetPrintDirection();
        void SetPrintDirection(int iDirection);
        int GetHorizontalPosition();
        void SetHorizontalPosition(int iPosition);
        int GetVerticalPosition();
        void SetVerticalPosition(int iPosition);
        /// <summary>
        /// The area is a Rectangle here, while InitializePageMode takes only a Size plus the
        /// station index and density.
        /// </summary>
        System.Drawing.Rectangle GetPageModeArea();
        void SetPageModeArea(System.Drawing.Rectangle objArea);
        byte[] GetPageModeData();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetStartSetting();
        void SetStartSetting(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetPrintSetting();
        jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        void SetEmphasis(int iEmphasis);
        void InitializePageMode(int iStationIndex, System.Drawing.Size objArea, int iDensity);
        void AppendPrintData(string strData, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBarcodeData(jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.BarCodeCommandStruct objBarcodeStruct, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBitmapData(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.PageModeImageStruct objPageModeImageStruct, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        /// <summary>
        /// Returns void, unlike GetPageModeData, which returns the bytes.
        /// </summary>
        void FlushPageModeData();
    }

    /// <summary>
    /// 回転印字
    /// </summary>
    public interface BaseRotatePrint
    {
        void SetImageInstance(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.BaseSetBitmap objSetBitmap);
        void SetPrinterService(CommonPrinterService objCommonPrinterService);
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
        void SetCommandCreator(BaseCommandCreator objCommandCreator);
        /// <summary>
        /// The rotated output is read as bytes through GetRotateData; FlushRotateData and
        /// UndoRotateData return nothing.
        /// </summary>
        byte[] GetRotateData();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetStartSetting();
        void SetStartSetting(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        int GetMode();
        void SetMode(int iMode);
        /// <summary>
        /// IsRotate90, IsRotateBarcode and IsRotateBitmap are three independent bool queries.
        /// </summary>
        bool IsRotate90();
        bool IsRotateBarcode();
        bool IsRotateBitmap();
        jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        void AppendPrintData(string strData, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void AppendBarcodeData(jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode.BarCodeCommandStruct objBarcodeStruct, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        /// <summary>
        /// Bitmaps arrive as SidewayPrintImageStruct here, while the page-mode interfaces take
        /// PageModeImageStruct.
        /// </summary>
        void AppendBitmapData(jp.co.mivolix.upos.core.v1_11_0002.pntr.image.SidewayPrintImageStruct objBitmapStruct, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties);
        void FlushRotateData();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetPrintSetting();
        void UndoRotateData();
        /// <summary>
        /// Takes a StatisticsPrintStruct, the same type GetStatisticsPrintStruct returns.
        /// </summary>
        void IncrementPrintData(jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct objPrintStruct);
        void SetSlipEmphasis(int iSlipEmphasis);
        bool GetESCCommandIncluded();
        /// <summary>
        /// The slip rotate font is a bool flag with a separate int font type, each with its own
        /// getter and setter.
        /// </summary>
        bool GetSlipRotateFont();
        void SetSlipRotateFont(bool bSet);
        int GetSlipRotateFontType();
        void SetSlipRotateFontType(int iFontType);
    }

    /// <summary>
    /// トランザクション印字
    /// </summary>
    public interface BaseTransactionPrint
    {
        /// <summary>
        /// Unlike the other buffers, data is appended as raw command bytes through AppendData
        /// rather than as text, barcode or bitmap; GetData returns the bytes.
        /// </summary>
        byte[] GetData();
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetPrintSetting();
        void SetPrintSetting(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrintSetting);
        jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting GetStartSetting();
        void SetStartSetting(jp.co.mivolix.upos.core.v1_11_0002.pntr.prop.BasePrinterSetting objPrinterSetting);
        int GetMode();
        void SetMode(int iMode);
        jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct();
        void AppendData(byte[] abCommandData);
        void FlushData();
        /// <summary>
        /// Same IncrementPrintData signature as BaseRotatePrint.
        /// </summary>
        void IncrementPrintData(jp.co.mivolix.upos.core.v1_11_0002.stat.StatisticsPrintStruct objPrintStruct);
    }
}
