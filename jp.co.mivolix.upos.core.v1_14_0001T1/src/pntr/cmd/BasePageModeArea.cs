// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/cmd/BasePageModeArea.cs).
using System.Drawing;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// A single page-mode print area, holding its own direction, position and buffered data.
	/// </summary>
	public interface BasePageModeArea
	{
		void SetImageInstance(BaseSetBitmap objSetBitmap);

		void SetPrinterService(CommonPrinterService objCommonPrinterService);

		void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);

		void SetCommandCreator(BaseCommandCreator objCommandCreator);

		/// <summary>
		/// Returns the station that was given to InitializePageMode.
		/// </summary>
		int GetPageModeStation();

		/// <summary>
		/// Print direction inside the area, which sets how the horizontal and vertical positions
		/// are read.
		/// </summary>
		int GetPrintDirection();

		void SetPrintDirection(int iDirection);

		/// <summary>
		/// The horizontal position, in dots, where the next appended data starts.
		/// </summary>
		int GetHorizontalPosition();

		void SetHorizontalPosition(int iPosition);

		/// <summary>
		/// The vertical position, in dots, where the next appended data starts.
		/// </summary>
		int GetVerticalPosition();

		void SetVerticalPosition(int iPosition);

		/// <summary>
		/// The area rectangle in dots, which is passed to GetCommandPageModePrintArea.
		/// </summary>
		Rectangle GetPageModeArea();

		void SetPageModeArea(Rectangle objArea);

		/// <summary>
		/// Returns the commands buffered for this area.
		/// </summary>
		byte[] GetPageModeData();

		/// <summary>
		/// The start setting is the print state when the area began; the print setting is the
		/// current state.
		/// </summary>
		BasePrinterSetting GetStartSetting();

		void SetStartSetting(BasePrinterSetting objPrinterSetting);

		BasePrinterSetting GetPrintSetting();

		/// <summary>Returns statistics information.</summary>
		StatisticsPrintStruct GetStatisticsPrintStruct();

		/// <summary>
		/// Sets the emphasis used for the data appended after this call.
		/// </summary>
		void SetEmphasis(int iEmphasis);

		/// <summary>
		/// Starts a page of size objArea on the station at the given density; call this before
		/// appending data.
		/// </summary>
		void InitializePageMode(int iStationIndex, Size objArea, int iDensity);

		void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

		void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

		void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

		/// <summary>
		/// Moves the buffered area data into the page output.
		/// </summary>
		void FlushPageModeData();
	}
}
