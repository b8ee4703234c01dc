/*
 * Handles embedded barcode attributes while rotated printing is active. CreateBarCodeCommand
 * checks station support and parses the attribute, then builds the command through the common
 * printer service's creator. It passes the result to AppendBarcodeData together with the current
 * setting and properties. The method itself always returns an empty array; errors throw
 * PrinterCommandException only when bThrowException is true.
 */
namespace jp.co.mivolix.upos.pntr.cmd
{
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    public class RotatePrint_2DBC : CommonRotatePrint
    {
		#region Create a BarCode Command.
		/// <summary>
		/// Create a BarCode Command.
		/// </summary>
		/// <param name="iNumber">Command number.</param>
		/// <param name="strAttribute">attributes</param>
		/// <param name="bThrowException">If its value is <c>true</c> when printing, PrinterCommandException occurs when a error will occurr.</param>
		/// <exception cref="jp.co.mivolix.upos.pntr.cmd.PrinterCommandException">When <paramref name="bThrowException"/> is true and printing, it occurs when a error has produced.</exception>
		protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException){
			// A station value of 1 is replaced by the slip selection before checking barcode
			// capability.
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// slip station symbol
			if(iStation == 1){
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			// Barcode  capability supported.
			if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation)){
				if (bThrowException){
					throw new PrinterCommandException(111, "Barcode print is not supported.");
				} else {
					return new byte[0];
				}
			}
			// Retrieving attribute value
			int iAttrPos = 0;
			// The attribute must start with "s" and end with "e", or it is rejected with code 106.
			if(!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e")){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// iAttrPos is shared by ref across the five calls in the order s, h, w, a, t. Its
			// final value is the position just before the data.
			int iBarCodeSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iAttrPos);
			int iHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iAttrPos);
			int iWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iAttrPos);
			int iAlignment = ParseBarCodeAttribute(strAttribute, "a", "t", ref iAttrPos);
			int iHriPosition = ParseBarCodeAttribute(strAttribute, "t", "d", ref iAttrPos);
			int iDataPos = iAttrPos;
			int iDataTerminalPos = strAttribute.Length - 1;
			if(iBarCodeSymbology < 0 || iHeight <= 0 || iWidth <= 0 
				|| iDataPos < 0 || iDataTerminalPos < 0 || iDataPos > iDataTerminalPos){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// The data excludes the closing "e". For example, with iDataPos 6 in a 12-character
			// attribute, this is Substring(7, 4), indexes 7 to 10.
			string barcodeData = strAttribute.Substring(iDataPos + 1, 
				iDataTerminalPos - iDataPos - 1);

			// No rotation-list or station-4 check is made here. The rotation mode goes straight to
			// the creator.
			int iRotationMode = m_objCurrentPrinterSetting.GetRotationMode();
			BarCodeCommandStruct commandResult = null;
			// execute for creating the BarCode command.
			try {
				// set BracodeSymbology for barcode creation.
				m_objCommonPrinterService.SetBarCodeSymbology(iBarCodeSymbology);
				// Create the BarCodeCommandCreator instance.
				BaseBarCodeCommandCreator barCommandCreator = 
					m_objCommonPrinterService.CreateBarCodeInstance(iStation, 
						iHeight, 
						iWidth, 
						iAlignment, 
						iHriPosition, 
						iRotationMode);
				// Convert input BarCodeData.
				byte[] barcodeByteData = m_objCommonPrinterService.ConvertBarCodeData(barcodeData, iBarCodeSymbology);
				// Create a message command of the barcode. 
				commandResult = barCommandCreator.CreateBarCodeCommand(iBarCodeSymbology, barcodeByteData, false);
				// Vertical line spacing is passed as false above, and the finished command is
				// handed to AppendBarcodeData rather than returned.
				AppendBarcodeData(commandResult, 
					m_objCurrentPrinterSetting,
					m_objPrinterCommonProperties);
			}
			catch(IllegalParameterException){
				// IllegalParameterException and PrintBarCodeException map to code 106. Any other
				// exception maps to -1 with the CommonRotatePrint message.
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			catch(PrintBarCodeException){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			catch(System.Exception) {
				if (bThrowException){
					throw new PrinterCommandException(-1, "CommonRotatePrint.CreateBarCodeCommand.getCommand");
				} else {
					return new byte[0];
				}
			}
			// Success also returns an empty array, because the output was already passed to
			// AppendBarcodeData.
			return new byte[0];
		}
		#endregion
	}
}
