// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/cmd/BaseAnalyzeESCSequence.cs).
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// Interface that turns print text with escape sequences into device command bytes and tracks
	/// how the sequences change the print settings.
	/// </summary>
	public interface BaseAnalyzeESCSequence
	{
		/// <summary>
		/// Sets the bitmap store used by escape sequences that print images.
		/// </summary>
		void SetImageInstance(BaseSetBitmap objSetBitmapImage);

		/// <summary>
		/// Sets the printer service that is used while analysing sequences.
		/// </summary>
		void SetPrinterService(CommonPrinterService objCommonPrinterService);

		/// <summary>
		/// Sets the device capabilities that decide which escape sequences are valid.
		/// </summary>
		void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability);

		/// <summary>
		/// Sets the print settings that the analysis starts from.
		/// </summary>
		void SetDevicePrintersetting(BasePrinterSetting objPrinterSetting);

		/// <summary>
		/// Sets the command creator that turns each escape sequence into device bytes.
		/// </summary>
		void SetCommandCreator(BaseCommandCreator objCommandCreator);

		/// <summary>
		/// Returns the print settings as they stand after the last analysed text.
		/// </summary>
		BasePrinterSetting GetPrintSetting();

		/// <summary>
		/// True when the last analysed text requires a paper feed afterwards.
		/// </summary>
		bool GetNeedFeed();

		/// <summary>
		/// Returns the print statistics collected while analysing, such as line counts.
		/// </summary>
		StatisticsPrintStruct GetStatisticsPrintStruct();

		/// <summary>
		/// True when the last analysed text contained escape sequences.
		/// </summary>
		bool GetESCCommandIncluded();

        /// <summary>
		/// Create print sequence command.
		/// </summary>
		/// <param name="strData">Sequence strings.</param>
		/// <param name="objPrinterProperties">Printer Service property.</param>
		/// <param name="objPrinterSetting">Current printing setting.</param> 
		/// <remarks>Throws PosControlException when invalid character is specified.</remarks>
        byte[] CreatePrintCommand(string strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting);

        /// <summary>
		/// Verify the validity of the specified data.
		/// </summary>
		/// <param name="strData">Sequence strings.</param>
		/// <param name="objPrinterProperties">Printer Service property.</param>
		/// <param name="objPrinterSetting">Current printing setting.</param>
		/// <remarks>Throws PosControlException when invalid character is specified.</remarks>
        void ValidateData(string strData, PrinterCommonProperties objPrinterProperties, BasePrinterSetting objPrinterSetting);
	}
}
