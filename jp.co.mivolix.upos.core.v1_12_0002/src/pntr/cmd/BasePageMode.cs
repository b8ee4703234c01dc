/*
 * Declares a page mode contract whose setters inject the bitmap, printer service, device
 * capability and command creator instances. InitializePageModeInstance takes a station index and
 * the common properties. The three Append methods each take a printer setting and the common
 * properties, and GetPageModeData returns the result as bytes.
 */
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.image;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.prop;
using jp.co.mivolix.upos.core.v1_12_0002.stat;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	public interface BasePageMode
	{
		int GetDensity();

		void SetDensity(int iDensity);

		int GetStation();

		void SetImageInstance(BaseSetBitmap objSetBitmap);

		void SetPrinterService(CommonPrinterService objCommonPrinterService);

		void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);
		
		void SetCommandCreator(BaseCommandCreator objCommandCreator);

		/// <summary>
		/// Returns the same StatisticsPrintStruct type that BasePageModeArea and
		/// BaseAnalyzeESCSequence expose.
		/// </summary>
		StatisticsPrintStruct GetStatisticsPrintStruct();

		bool IsPageMode();

		BasePrinterSetting GetStartSetting();

		void SetStartSetting(BasePrinterSetting objSetting);

		/// <summary>
		/// Has no matching setter, unlike the start setting above.
		/// </summary>
		BasePrinterSetting GetEndSetting();

		void SetEmphasis(int iEmphasis);

		void InitializePageModeInstance(int iStationIndex, PrinterCommonProperties objPrinterCommonProperties);

		void DeleteInstance();

		void UpdateProperties(PrinterCommonProperties objPrinterCommonProperties);

		void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

		void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

		void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties);

		/// <summary>
		/// Unlike GetPageModeData in BasePageModeArea, this takes the common properties as an
		/// argument.
		/// </summary>
		byte[] GetPageModeData(PrinterCommonProperties objPrinterCommonProperties);

		void SetMode(int iControl, PrinterCommonProperties objPrinterCommonProperties);

		void ClearPrintArea(PrinterCommonProperties objPrinterCommonProperties);
	}
}
