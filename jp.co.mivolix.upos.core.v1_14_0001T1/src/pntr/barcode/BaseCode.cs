// Core v1_14_0001T1 lacks this type; taken over from the v1_12_0002 copy (jp.co.mivolix.upos.core.v1_12_0002/src/pntr/barcode/BaseCode.cs).
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	/// <summary>
	/// Basic interface for when handling barcode and 2D code.
	/// </summary>
	/// <remarks>
	/// Basic interface for when handling barcode and 2D code.
	/// </remarks>
	public interface BaseCode
	{
		/// <summary>
		/// Acquire the barcode height.
		/// </summary>
		/// <returns>Height in dot units.</returns>
		int GetHeight();

		/// <summary>
		/// Set the barcode height.
		/// </summary>
		/// <param name="iHeight">Height in dot units.</param>
		void SetHeight(int iHeight);

		/// <summary>
		/// Acquire the barcode width.
		/// </summary>
		/// <returns>Width in dot units.</returns>
		int GetWidth();

		/// <summary>
		/// Set the barcode width.
		/// </summary>
		/// <param name="iWidth">Width in dot units.</param>
		void SetWidth(int iWidth);

		/// <summary>
		/// Set the maximum barcode height.
		/// </summary>
		/// <param name="iMaxHeight">Height in dot units.</param>
		void SetMaxHeight(int iMaxHeight);

		/// <summary>
		/// Set the maximum barcode width.
		/// </summary>
		/// <param name="iMaxWidth">Width in dot units.</param>
		void SetMaxWidth(int iMaxWidth);

		/// <summary>
		/// Acquire the left margin.
		/// </summary>
		/// <returns>Number of dots.</returns>
		int GetLeftMargin();

		/// <summary>
		/// Acquire the right margin.
		/// </summary>
		/// <returns>Number of dots.</returns>
		int GetRightMargin();

		/// <summary>
		/// Create the command string to print the barcode.
		/// </summary>
		/// <param name="abyBarCodeData">String to print as barcode.</param>
		/// <returns>Returns null if it is not supported.</returns>
		byte[] CreateBarCodeCommand(byte[] abyBarCodeData);


		/// <summary>
		/// Set the program modules.
		/// </summary>
		/// <param name="iSize">Dot pitch size</param>
		void SetMinimumModuleSize(int iSize);

		/// <summary>
		/// Sets the horizontal printer resolution, used to turn sizes into dots.
		/// </summary>
		void SetPrintDpiX(int iPrintDPI);

		/// <summary>
		/// Sets the vertical printer resolution.
		/// </summary>
		void SetPrintDpiY(int iPrintDPI);

		/// <summary>
		/// Sets the printable area width; the parameter name does not fit this meaning.
		/// </summary>
		void SetPrintAreaX(int iPrintDPI);

		/// <summary>
		/// Sets the printable area height.
		/// </summary>
		void SetPrintAreaY(int iPrintDPI);

		void SetHRIFontSizeX(int iPrintDPI);

		void SetHRIFontSizeY(int iPrintDPI);

		/// <summary>
		/// Returns the horizontal HRI font size set by SetHRIFontSizeX.
		/// </summary>
		int GetHRIFontSizeX();

		int GetHRIFontSizeY();


		/// <summary>
		/// Sets the HRI text position using the PosPrinter property value.
		/// </summary>
		void SetText(int iText);

		/// <summary>
		/// Sets the barcode symbology that CreateBarCodeCommand will encode.
		/// </summary>
		void SetSymbologyType(int iSymbologyType);

		int GetText();

		/// <summary>
		/// Returns the space above the barcode taken by HRI text, so the caller can reserve it.
		/// </summary>
		int GetAboveLine();

		/// <summary>
		/// Returns the space below the barcode taken by HRI text.
		/// </summary>
		int GetBelowLine();

		/// <summary>
		/// Passes symbology-specific options; their type depends on the symbology.
		/// </summary>
		void SetOptionalInfo(object iaOptionalInfo);
	}
}
