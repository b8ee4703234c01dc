// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/cmd/BaseCommandSetter.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Command creator whose command strings can be replaced, usually from device settings; every
	/// SetCommand method replaces the template that its GetCommand method uses.
	/// </summary>
	public interface BaseCommandSetter : BaseCommandCreator
	{
		

		/// <summary>
		/// Replaces the logo data that GetLogo returns for the location.
		/// </summary>
		void SetLogo(int iLocation, String strData);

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

		void SetCommandSlipPaperType(String strNewCommand);

		/// <summary>
		/// Sets the position command template for one direction only.
		/// </summary>
		void SetCommandPosition(int iDirection, String strNewCommand);

		void SetCommandPageBegin(String strNewCommand);

		/// <summary>
		/// Sets the page-mode start command template for one density only.
		/// </summary>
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
		/// Sets the double-width print command template.
		/// </summary>
		void SetCommandPrintTwo(String strNewCommand);

		/// <summary>
		/// Sets the condensed print command template.
		/// </summary>
		void SetCommandCondense(String strNewCommand);

		void SetCommandSetLF(String strNewCommand);

		void SetCommandReverseFeed(String strNewCommand);

		void SetCommandUnitReverseFeed(String strNewCommand);

		void SetCommandBold(String strNewCommand);

		void SetCommandFont(String strNewCommand);

		/// <summary>
		/// The kanji commands are kept separate from the single-byte font commands.
		/// </summary>
		void SetCommandKanjiFont(String strNewCommand);

		void SetCommandFontType(String strNewCommand);

		void SetCommandUnderline(String strNewCommand);

		void SetCommandKanjiUnderline(String strNewCommand);

		void SetCommandFontSize(String strNewCommand);

		void SetCommandReverseVideo(String strNewCommand);

		void SetCommandColor(String strNewCommand);

		/// <summary>
		/// Sets the full-colour template, separate from the plain colour command.
		/// </summary>
		void SetCommandFullColor(String strNewCommand);

		void SetCommandSelectPrintSheet(String strNewCommand);

		void SetCommandStamp(String strNewCommand);


		void SetCommandQuality(String strNewCommand);

		void SetCommandCodepage(String strNewCommand);

		void SetCommandInternationalChar(String strNewCommand);

		void SetCommandLineHead(String strNewCommand);

		void SetCommandPrintFlashBitmap(String strNewCommand);

		void SetCommandPrintFlashBitmap2(String strNewCommand);


		void SetCommandSlipClampTime(String strNewCommand);

		/// <summary>
		/// Sets the melody command template that GetSoundMelodyCommand fills in.
		/// </summary>
		void SetSoundMelodyCommand(String strNewCommand);

		/// <summary>
		/// Builds a melody command for pattern iMelodyPattern, played iCounter times with an
		/// iInterval gap between plays.
		/// </summary>
		byte[] GetSoundMelodyCommand(int iMelodyPattern, int iCounter, int iInterval);

		/// <summary>
		/// Sets the template for the cut command that feeds before cutting.
		/// </summary>
		void SetCommandCutterFuncB(String strNewCommand);

	}
}
