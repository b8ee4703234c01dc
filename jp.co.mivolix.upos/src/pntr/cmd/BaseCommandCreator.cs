/*
 * Declares two printer command contracts: a creator whose methods each return the bytes for one
 * printer operation, and a setter that extends it with methods accepting replacement command
 * strings. Because the setter inherits the creator, one object can both take new command text and
 * produce command bytes. The logo getter is the exception, returning a string for an insert
 * location rather than bytes. Several getters take a station index; none of the setters do.
 */
namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using System.Drawing;
    using jp.co.mivolix.upos.pntr.prop;

    /// <summary>
    /// Create a single command (Can test object)
    /// Interface that defines methods that analyze properties needed to set differences to commands and create commands as byte strings.
    /// 
    /// The value of the command has been inspected Include this class by moving changes
    /// But there are some changes to prevent problems, so there are some that are not included in this class.
    /// For example, given an invalid string to the method PrintNormal, it throws an exception and does
    /// Because it does not create a command, they are not included in this class.
    /// Such processing and illegal value verification should be determined using each individual class.
    /// </summary>
    public interface BaseCommandCreator
    {
        /// <summary>
        /// The only member here that receives the capability structure; any getter whose output
        /// depends on capability relies on it having been supplied.
        /// </summary>
        void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);

        /// <summary>
        /// Returns one byte sequence from a difference value and the printer setting it applies to.
        /// </summary>
        byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting);

        /// <summary>
        /// Create Insert logo command
        /// </summary>
        /// <param name="iLocation">OPOS_PTR_LT_BOTH, OPOS_PTR_LT_INSERTED or OPOS_PTR_LT_REMOVABLE</param>
        /// <returns>Logo Print Command</returns>
        String GetLogo(int iLocation);

        /// <summary>
        /// Line feeds and unit feeds take a count or distance as an integer; how zero or
        /// out-of-range values are encoded is left to each implementation.
        /// </summary>
        byte[] GetCommandPrintLF(int iLfNumber);

        byte[] GetCommandUnitFeed(int iFeed);

        byte[] GetCommandSelectPrinter();

        byte[] GetCommandClearError();

        /// <summary>
        /// Takes the status type, so one method serves several real-time status requests.
        /// </summary>
        byte[] GetCommandGetStatusRealTime(int iStatusType);

        byte[] GetCommandPanelSwitch(bool bSwitch);

        byte[] GetCommandClearData();

        /// <summary>
        /// Setting sheet and active sheet are selected by separate commands, each for a given
        /// station index.
        /// </summary>
        byte[] GetCommandSelectSettingSheet(int iStationIndex);

        byte[] GetCommandSelectActiveSheet(int iStationIndex);

        /// <summary>
        /// A single percentage argument selects the cut, rather than separate full and partial cut
        /// methods.
        /// </summary>
        byte[] GetCommandCutter(int iPercentage);

        byte[] GetCommandMarkFeed(int iFeedType);

        /// <summary>
        /// Quality is per station, as are the font related getters that follow.
        /// </summary>
        byte[] GetCommandQuality(int iQuality, int iStationIndex);

        byte[] GetCommandStamp();

        /// <summary>
        /// Bold, font, underline and font size getters all take the same six values (font index,
        /// bold, underline, height, width, station), so each can rebuild its command from the
        /// complete font state.
        /// </summary>
        byte[] GetCommandBold(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

        byte[] GetCommandReverseVideo(bool bReverseVideo, int iStationIndex);

        byte[] GetCommandAlignment(int iAlignment, int iStationIndex);

        byte[] GetCommandFont(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

        byte[] GetCommandUnderline(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

        byte[] GetCommandFontSize(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

        byte[] GetCommandLeftMargin(int iLeftMargin, int iStationIndex);

        /// <summary>
        /// Upside-down printing takes only a flag and no station index, unlike alignment and
        /// margin.
        /// </summary>
        byte[] GetCommandUpsideDown(bool bDirection);

        byte[] GetCommandReverseFeed(int iReverseLf);

        byte[] GetCommandColor(int iColor, int iStationIndex);

        byte[] GetCommandFontType(int iFontTypeIndex, int iStationIndex);

        /// <summary>
        /// Slip getters take no station index, except end insertion.
        /// </summary>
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

        byte[] GetCommandSlipEndInsertion(int iStationIndex);

        byte[] GetCommandPosition(int iDirection, int iPosition);

        /// <summary>
        /// Page begin takes a rotation and the page width and height; page mode begin takes only a
        /// density.
        /// </summary>
        byte[] GetCommandPageBegin(int iRotate, int iWidth, int iHeight);

        byte[] GetCommandPageModeBegin(int iDensity);

        byte[] GetCommandPageModeClear();

        byte[] GetCommandPagePrint();

        byte[] GetCommandPageCancel();

        byte[] GetCommandPagePrintableAreaSize(int iWidth, int iHeight, int iOffset, int iColor);

        byte[] GetCommandPageModePrintDirection(int iDirection);

        /// <summary>
        /// The print area is given as a Rectangle, so origin and size travel in one value.
        /// </summary>
        byte[] GetCommandPageModePrintArea(Rectangle objArea);

        byte[] GetCommandCounterFormat(int iColumn, int iFormat);

        /// <summary>
        /// Counter mode receives range start and end, step, repeat count and current value
        /// together; format, print and value are separate commands.
        /// </summary>
        byte[] GetCommandCounterMode(int iRangeStart, int iRangeEnd, int iStep, int iRepeat, int iValue);

        byte[] GetCommandCounterPrint();

        byte[] GetCommandCounterValue(int iCount);

        /// <summary>
        /// Maintenance counters are read and reset by the same identifier.
        /// </summary>
        byte[] GetCommandGetMaintenance(int iId);

        byte[] GetCommandResetMaintenance(int iId);

        /// <summary>
        /// Selects a stored bitmap by number for a station, with a letter quality flag.
        /// </summary>
        byte[] GetCommandPrintFlashBitmap(int iStationIndex, int iBitmapNumber, bool bLetterQuality);

        byte[] GetCommandSlipClampTime(int iClampTime);

        byte[] GetCommandLineHead(int iType, int iStationIndex);
    }
}
namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using jp.co.mivolix.upos.pntr.prop;

    /// <summary>
    /// Change the command and perform setting processing of arbitrary command.
    /// In this object The value of the command is set and the validity check will be discontinued.
    /// </summary>
    public interface BaseCommandSetter : BaseCommandCreator
    {
        /// <summary>
        /// Set string to insert logo
        /// </summary>
        /// <param name="iLocation">OPOS_PTR_LT_BOTH, OPOS_PTR_LT_INSERTED or OPOS_PTR_LT_REMOVABLE</param>
        /// <param name="strData">Command String</param>
        void SetLogo(int iLocation, String strData);

        /// <summary>
        /// Each setter takes a replacement command as a string, while the inherited getters return
        /// byte arrays.
        /// </summary>
        void SetCommandPrintLF(String strNewCommand);

        void SetCommandSelectPrinter(String strNewCommand);

        void SetCommandClearError(String strNewCommand);

        void SetCommandGetStatusRealTime(String strNewCommand);

        void SetCommandPanelSwitch(String strNewCommand);

        void SetCommandClearData(String strNewCommand);

        void SetCommandUnitFeed(String strNewCommand);

        void SetCommandSelectSettingSheet(String strNewCommand);

        void SetCommandSelectActiveSheet(String strNewCommand);

        void SetCommandCutter(String strNewCommand);

        void SetCommandMarkFeed(String strNewCommand);

        void SetCommandSlipRemove(String strNewCommand);

        void SetCommandSlipRelease(String strNewCommand);

        void SetCommandSlipSide(String strNewCommand);

        void SetCommandSlipCheckCanTOF(String strNewCommand);

        void SetCommandSlipTOF(String strNewCommand);

        void SetCommandSlipLED(String strNewCommand);

        void SetCommandSlipCancelInsertion(String strNewCommand);

        void SetCommandSlipRemain(String strNewCommand);

        void SetCommandSlipBeginInsertion(String strNewCommand);

        void SetCommandSlipEndInsertion(String strNewCommand);

        void SetCommandSlipReverseEject(String strNewCommand);

        /// <summary>
        /// Position and page mode begin are the only setters besides the logo setter that take a
        /// key argument, direction and density, with the string.
        /// </summary>
        void SetCommandPosition(int iDirection, String strNewCommand);

        void SetCommandPageBegin(String strNewCommand);

        void SetCommandPageModeBegin(int iDensity, String strNewCommand);

        void SetCommandPageModeClear(String strNewCommand);

        void SetCommandPageModePrintDirection(String strNewCommand);

        void SetCommandPageModePrintArea(String strNewCommand);

        void SetCommandPagePrint(String strNewCommand);

        void SetCommandUpsideDown(String strNewCommand);

        void SetCommandPageCancel(String strNewCommand);

        void SetCommandPagePrintableAreaSize(String strNewCommand);

        void SetCommandCounterFormat(String strNewCommand);

        void SetCommandCounterMode(String strNewCommand);

        void SetCommandCounterPrint(String strNewCommand);

        void SetCommandCounterValue(String strNewCommand);

        void SetCommandGetMaintenance(String strNewCommand);

        void SetCommandResetMaintenance(String strNewCommand);

        void SetCommandAlignment(String strNewCommand);

        void SetCommandLeftMargin(String strNewCommand);

        /// <summary>
        /// PrintTwo, Condense, SetLF, UnitReverseFeed, KanjiFont, KanjiUnderline, FullColor,
        /// SelectPrintSheet, Codepage and InternationalChar have setters but no getter of the same
        /// name in the creator.
        /// </summary>
        void SetCommandPrintTwo(String strNewCommand);

        void SetCommandCondense(String strNewCommand);

        void SetCommandSetLF(String strNewCommand);

        void SetCommandReverseFeed(String strNewCommand);

        void SetCommandUnitReverseFeed(String strNewCommand);

        /// <summary>
        /// Bold, font, underline and font size each take one string here, though their getters
        /// share the six-value font state.
        /// </summary>
        void SetCommandBold(String strNewCommand);

        void SetCommandFont(String strNewCommand);

        void SetCommandKanjiFont(String strNewCommand);

        void SetCommandFontType(String strNewCommand);

        void SetCommandUnderline(String strNewCommand);

        void SetCommandKanjiUnderline(String strNewCommand);

        void SetCommandFontSize(String strNewCommand);

        void SetCommandReverseVideo(String strNewCommand);

        void SetCommandColor(String strNewCommand);

        void SetCommandFullColor(String strNewCommand);

        void SetCommandSelectPrintSheet(String strNewCommand);

        void SetCommandStamp(String strNewCommand);

        void SetCommandQuality(String strNewCommand);

        void SetCommandCodepage(String strNewCommand);

        void SetCommandInternationalChar(String strNewCommand);

        void SetCommandLineHead(String strNewCommand);

        void SetCommandPrintFlashBitmap(String strNewCommand);

        /// <summary>
        /// Clamp time is set as a string here and requested as an integer time by its getter.
        /// </summary>
        void SetCommandSlipClampTime(String strNewCommand);
    }
}
