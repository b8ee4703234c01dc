// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/cmd/BaseCommandCreator.cs).
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Builds the raw byte commands sent to the printer; any method that takes a station index
	/// builds the command for that station only.
	/// </summary>
	public interface BaseCommandCreator
	{
		/// <summary>
		/// Sets the device capabilities; call this before any command builders that depend on them.
		/// </summary>
		void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);

		/// <summary>
		/// Returns only the commands needed to move from the current setting to objPrinterSetting,
		/// where lDifferenceSetting marks which items differ.
		/// </summary>
		byte[] GetAppendedCommand(long lDifferenceSetting, BasePrinterSetting objPrinterSetting);

		/// <summary>
		/// Returns the logo data stored for the given location, such as top or bottom.
		/// </summary>
		String GetLogo(int iLocation);

		/// <summary>
		/// Builds a feed of iLfNumber lines.
		/// </summary>
		byte[] GetCommandPrintLF(int iLfNumber);

        /// <summary>
        /// Builds a feed measured in motion units instead of lines.
        /// </summary>
        byte[] GetCommandUnitFeed(int iFeed); 

		byte[] GetCommandSelectPrinter();

		byte[] GetCommandClearError();

		/// <summary>
		/// Builds a request for real-time status; iStationIndex selects which status is asked for.
		/// </summary>
		byte[] GetCommandGetStatusRealTime(int iStatusType);

		byte[] GetCommandPanelSwitch(bool bSwitch);

		byte[] GetCommandClearData();

		byte[] GetCommandSelectSettingSheet(int iStationIndex);

		byte[] GetCommandSelectActiveSheet(int iStationIndex);

		/// <summary>
		/// Builds a cut command; iPercentage is the amount of cut, with 100 meaning a full cut.
		/// </summary>
		byte[] GetCommandCutter(int iPercentage);

		/// <summary>
		/// Builds a cut command that feeds iFeed before cutting.
		/// </summary>
		byte[] GetCommandCutterFuncB(int iPercentage,int iFeed);

		byte[] GetCommandMarkFeed(int iFeedType);

		byte[] GetCommandQuality(int iQuality, int iStationIndex);

		byte[] GetCommandStamp();

		/// <summary>
		/// The full font state is passed so the command can restate every attribute together.
		/// </summary>
		byte[] GetCommandBold(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

		byte[] GetCommandReverseVideo(bool bReverseVideo, int iStationIndex);

		byte[] GetCommandAlignment(int iAlignment, int iStationIndex);

		byte[] GetCommandFont(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iCharacterSet, int iStationIndex);

		byte[] GetCommandUnderline(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

		byte[] GetCommandFontSize(int iFontIndex, bool bBold, int iUnderline, int iHeight, int iWidth, int iStationIndex);

		byte[] GetCommandLeftMargin(int iLeftMargin, int iStationIndex);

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

		byte[] GetCommandSlipEndInsertion(int iStationIndex);

		byte[] GetCommandSlipPaperType(int iPaperType);

		/// <summary>
		/// Builds a print-position command; iDirection selects horizontal or vertical.
		/// </summary>
		byte[] GetCommandPosition(int iDirection, int iPosition);

		/// <summary>
		/// Builds the command that starts a page with the given rotation and size.
		/// </summary>
		byte[] GetCommandPageBegin(int iRotate, int iWidth, int iHeight);

		/// <summary>
		/// Builds the command that enters page mode at the given density.
		/// </summary>
		byte[] GetCommandPageModeBegin(int iDensity);

		/// <summary>
		/// Builds the command that clears the page-mode buffer.
		/// </summary>
		byte[] GetCommandPageModeClear();
		/// <summary>
		/// Builds the command that prints the page-mode buffer.
		/// </summary>
		byte[] GetCommandPagePrint();

		byte[] GetCommandPageCancel();

		/// <summary>
		/// iColor selects the print colour for the area.
		/// </summary>
		byte[] GetCommandPagePrintableAreaSize(int iWidth, int iHeight, int iOffset, int iColor);

		byte[] GetCommandPageModePrintDirection(int iDirection);

		byte[] GetCommandPageModePrintArea(System.Drawing.Rectangle objArea);

		/// <summary>
		/// Counter commands set up, print and preset the printer's automatic counter.
		/// </summary>
		byte[] GetCommandCounterFormat(int iColumn, int iFormat);

		byte[] GetCommandCounterMode(int iRangeStart, int iRangeEnd, int iStep, int iRepeat, int iValue);

		byte[] GetCommandCounterPrint();

		byte[] GetCommandCounterValue(int iCount);


		/// <summary>
		/// Builds a read of the maintenance counter with ID iId.
		/// </summary>
		byte[] GetCommandGetMaintenance(int iId);

		/// <summary>
		/// Builds a reset of the maintenance counter with ID iId.
		/// </summary>
		byte[] GetCommandResetMaintenance(int iId);

		/// <summary>
		/// Indicates printing of image (number) held by the printer
		/// </summary>
		/// <param name="iStationIndex">PTR printer station to be printed.</param>
		/// <param name="iBitmapNumber">Value of print data image number.</param>
		/// <param name="bLetterQuality">false:normal quality., true:high quality.</param>
		/// <returns>byte[]Command string for Mivolix raster format.</returns>
		byte[] GetCommandPrintFlashBitmap(int iStationIndex, int iBitmapNumber, bool bLetterQuality);




		/// <summary>
		/// Generate that comprise a command to specify the formatted image to print.
		/// Created format command value.
		/// </summary>
		/// <param name="iStationIndex">PTR printer station to be printed.</param>
		/// <param name="byUpperKey">Logo:version number of undrmark, Slip:Clamp time number.</param>
		/// <param name="byLowerKey">Logo:Designated serial number of underwater image., Slip:Print direction.</param>
		/// <param name="bLetterQuality">true:16-bit color is specified, false:Normal color.</param>
		/// <returns>byte[]Command string for Mivolix raster format.</returns>
		byte[] GetCommandPrintFlashBitmapColor(int iStationIndex, byte byUpperKey, byte byLowerKey, bool bLetterQuality);

		/// <summary>
		/// Builds the command that sets the slip clamp time.
		/// </summary>
		byte[] GetCommandSlipClampTime(int iClampTime);

		/// <summary>
		/// Builds the command that selects the line head type for the station.
		/// </summary>
		byte[] GetCommandLineHead(int iType, int iStationIndex);

		byte[] GetReservedCutCommand(int iPercentage);
		void SetReservedCutCommand(string strNewCommand);
	}
}
