// Core v1_14_0001T1 lacks this type; written after the v1_12_0002 interface (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/barcode/BaseBarCodeCommandCreator.cs),
// as the abstract class that this core's BarCodeCommandCreator overrides.


namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Function to create command for the barcode output 
	/// </summary>
	/// <remarks>
	/// This is the interface for methods to process the message for printing of barcodes.
	/// </remarks>
	public abstract class BaseBarCodeCommandCreator
	{
		/// <summary>
		/// Acquire the alignment setting (PosPrinter property setting).
		/// </summary>
		/// <returns>Property values.</returns>
		public abstract int GetCapAlignment();

		/// <summary>
		/// Acquire the rotation setting (PosPrinter property setting).
		/// </summary>
		/// <returns>Property values.</returns>
		public abstract int GetCapRotateMode();

		/// <summary>
		/// Acquire the HRI setting (PosPrinter property setting).
		/// </summary>
		/// <returns>Property values.</returns>
		public abstract int GetCapText();

		/// <summary>
		/// Set the alignment setting (PosPrinter property).
		/// </summary>
		/// <param name="iAlignment">Alignment (PosPrinter property).</param>
		public abstract void SetAlignment(int iAlignment);

		/// <summary>
		/// Set the barcode height (PosPrinter property).
		/// </summary>
		/// <param name="iHeight">Barcode height (mm units).</param>
		public abstract void SetHeight(int iHeight);

		/// <summary>
		/// Set the barcode width (PosPrinter property).
		/// </summary>
		/// <param name="iWidth">Barcode width (mm units).</param>
		public abstract void SetWidth(int iWidth);

		/// <summary>
		/// Set the maximum barcode height.
		/// </summary>
		/// <param name="iMaxHeight">Barcode height.</param>
		public abstract void SetMaxHeight(int iMaxHeight);

		/// <summary>
		/// Set the maximum barcode width.
		/// </summary>
		/// <param name="iMaxWidth">Barcode width.</param>
		public abstract void SetMaxWidth(int iMaxWidth);

		/// <summary>
		/// Set the barcode rotation system (PosPrinter property).
		/// </summary>
		/// <param name="iRotateMode">Rotation system (PosPrinter property).</param>
		public abstract void SetRotateMode(int iRotateMode);

		/// <summary>
		/// Set the HRI setting.
		/// </summary>
		/// <param name="iText">PosPrinter property.</param>
		public abstract void SetText(int iText);

		/// <summary>
		/// Set the HRI font type.
		/// </summary>
		/// <param name="iFont">HRI font type.</param>
		public abstract void SetFont(int iFont);

		/// <summary>
		/// Set the left and right margin settings.
		/// </summary>
		/// <param name="bMargin">true:Set the left and right margins.
		///						 false:Don't set the left and right margins.</param>
		public abstract void SetWithMargin(bool bMargin);

		/// <summary>
		/// Set the HRI font height.
		/// </summary>
		/// <param name="iFontHeight">Height in dot units.</param>
		public abstract void SetFontHeight(int iFontHeight);

		/// <summary>
		/// Set the vertical resolution of the printer.
		/// </summary>
		/// <param name="iPrintDPI">Printer resolution</param>
		public abstract void SetPrintDpiX(int iPrintDPI);

		/// <summary>
		/// Set the horizontal resolution of the printer.
		/// </summary>
		/// <param name="iPrintDPI">Printer resolution</param>
		public abstract void SetPrintDpiY(int iPrintDPI);

		/// <summary>
		/// Sets the printable area width; the parameter name iPrintDPI does not fit this meaning.
		/// </summary>
		public abstract void SetPrintAreaX(int iPrintDPI);

		/// <summary>
		/// Sets the printable area height; it follows the same naming as the X setter.
		/// </summary>
		public abstract void SetPrintAreaY(int iPrintDPI);

		/// <summary>
		/// Sets the horizontal size of the HRI font.
		/// </summary>
		public abstract void SetHRIFontSizeX(int iPrintDPI);

		/// <summary>
		/// Sets the vertical size of the HRI font.
		/// </summary>
		public abstract void SetHRIFontSizeY(int iPrintDPI);

		/// <summary>
		/// Create the command string to print the barcode.
		/// </summary>
		/// <param name="iSymbologyType">Barcode type.</param>
		/// <param name="abyBarCodeData">String to print as barcode.</param>
		/// <param name="bWithRotateCommand">true:Add command to set 90-degree rotation.
		///							 false:Don't add command to set 90-degree rotation.</param>
		/// <returns>Structure variable for the command and error code.
		///			 When the command is null, indicates an error.</returns>
		public abstract BarCodeCommandStruct CreateBarCodeCommand(int iSymbologyType, byte[] abyBarCodeData, bool bWithRotateCommand);

		/// <summary>
		/// Set the program modules.
		/// </summary>
		/// <param name="iSize">Dot pitch size</param>
		public abstract void SetMinimumModuleSize(int iSize);

		/// <summary>
		/// Sets the compact print mode used for Code128 barcodes.
		/// </summary>
		public abstract void SetCode128CompactPrintMode(int Code128CompactPrintMode);

		/// <summary>
		/// Passes symbology-specific options to the barcode creator; their type depends on the
		/// symbology.
		/// </summary>
		public abstract void SetOptionalInfo(object objOptionalInfo);
	}
}
