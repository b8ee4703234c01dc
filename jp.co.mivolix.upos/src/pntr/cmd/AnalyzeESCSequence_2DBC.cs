/*
 * Turns an embedded barcode attribute string into printer bytes for line printing.
 * CreateBarCodeCommand resolves the station, checks barcode and rotation support, and splits the
 * attribute into symbology, height, width, alignment, HRI position and data. It then asks the
 * common printer service for a creator that builds the barcode command. After that it updates the
 * shared print counters, wraps the command with upside-down and alignment commands where needed,
 * and resets m_iCursorPosition only when it returns bytes. Every failure either throws
 * PrinterCommandException or returns an empty array, depending on bThrowException.
 */
namespace jp.co.mivolix.upos.pntr.cmd
{
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    
    public class AnalyzeESCSequence_2DBC : CommonAnalyzeESCSequence
    {
		#region CreateBarCodeCommand
		/// <summary>
		/// Create a BarCode Command.
		/// </summary>
		/// <param name="iNumber">Command number.</param>
		/// <param name="strAttribute">attributes</param>
		/// <param name="bThrowException">If it is true when printing, PrinterCommandException occurs when a error has produced.</param>
		/// <exception cref="jp.co.mivolix.upos.pntr.cmd.PrinterCommandException">When <paramref name="bThrowException"/> is true and printing, it occurs when a error has produced.</exception>
		protected override byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException){
			// A station value of 1 is replaced by GetSlipSelection, so every capability and
			// rotation lookup below uses that resolved value.
			int iStation = m_objPrinterSetting.GetStation();
			// slip station symbol
			if(iStation == 1){
				iStation = m_objPrinterSetting.GetSlipSelection();
			}
			// The barcode is capability supported.
			if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation)){
				if (bThrowException){
					throw new PrinterCommandException(111, "Barcode print is not supported.");
				} else {
					return new byte[0];
				}
			}
			// Retrieving attribute value
			int iAttrPos = 0;
			// The attribute must begin with the symbology key "s" and end with the terminator "e".
			// An empty string fails here because it neither starts nor ends with either letter.
			if(!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e")){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// iAttrPos is passed by ref through five calls in the key order s, h, w, a, t, so each
			// call starts from where the previous one left it. The final value is taken as the
			// position just before the barcode data.
			int iBarCodeSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iAttrPos);
			int iHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iAttrPos);
			int iWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iAttrPos);
			int iAlignment = ParseBarCodeAttribute(strAttribute, "a", "t", ref iAttrPos);
			int iHriPosition = ParseBarCodeAttribute(strAttribute, "t", "d", ref iAttrPos);
			int iDataPos = iAttrPos;
			int iDataTerminalPos = strAttribute.Length - 1;
			// Symbology must be non-negative and height and width must be positive. The data
			// position must not lie past the last character.
			if(iBarCodeSymbology < 0 || iHeight <= 0 || iWidth <= 0 
				|| iDataPos < 0 || iDataTerminalPos < 0 || iDataPos > iDataTerminalPos){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// The data runs from the character after iDataPos up to, but not including, the
			// closing "e". For example, with iDataPos 10 in a 20-character attribute,
			// iDataTerminalPos is 19 and the data is Substring(11, 8), the characters at indexes
			// 11 to 18.
			string barcodeData = strAttribute.Substring(iDataPos + 1, 
				iDataTerminalPos - iDataPos - 1);

			int iRotationMode = m_objPrinterSetting.GetRotationMode();
			// Barcode Rotation - Rotate 90°
			int[] barcodeRotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);
			// The left and right 90-degree modes (0x0102 and 0x0101) pass only if that exact value
			// appears in the station's barcode rotation list. Normal mode is never checked against
			// the list.
			if (iRotationMode == BarCodeCommandConst.PTR_RP_LEFT90 ||
				iRotationMode == BarCodeCommandConst.PTR_RP_RIGHT90){
				bool supported = false;
				for(int i = 0; i < barcodeRotationList.Length; i++){
					if(barcodeRotationList[i] == iRotationMode){
						supported = true;
						break;
					}
				}
				if(!supported ){
					if (bThrowException){
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate90");
					} else {
						return new byte[0];
					}
				}
			}
			// Barcode Rotation - Rotate 180°
			if(iRotationMode == BarCodeCommandConst.PTR_RP_ROTATE180){
				bool supported = false;
				for(int i = 0; i < barcodeRotationList.Length; i++){
					if(barcodeRotationList[i] == iRotationMode){
						supported = true;
						break;
					}
				}
				if(!supported ){
					if (bThrowException){
						throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.Rotate180");
					} else {
						return new byte[0];
					}
				}
			}
			// slip station
			if(iStation == 4){
				// This station-4 rejection comes after the parsing and rotation checks. A
				// malformed attribute on that station therefore reports 106, not 111.
				if (bThrowException){
					throw new PrinterCommandException(111, "Barcode print is not supported.");
				} else {
					return new byte[0];
				}
			}


			ByteArray objByteArray = new ByteArray();
			// Start the barcode on a new line.
			if (m_iCursorPosition != 0){
				// When the cursor is mid-line, a line feed goes into the same byte array ahead of
				// the barcode.
				objByteArray.Append("\n");
			}

			bool isSetLineSpVertical = false;
			// Any mode other than PTR_RP_NORMAL, including 180 degrees, asks the creator for
			// vertical line spacing.
			if (iRotationMode != BarCodeCommandConst.PTR_RP_NORMAL){
				isSetLineSpVertical = true;
			}

			byte[] barCommand = new byte[0];
			// Every catch below throws or returns, so commandResult is not null when the counters
			// are updated after the try block.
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
				commandResult = barCommandCreator.CreateBarCodeCommand(iBarCodeSymbology, barcodeByteData, isSetLineSpVertical);
				barCommand = commandResult.GetCommand();
			}
			catch(IllegalParameterException){
				// IllegalParameterException and PrintBarCodeException both map to code 106. Any
				// other exception maps to -1.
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
					throw new PrinterCommandException(-1, "CommonAnalyzeESCSequence.CreateBarCodeCommand.getCommand");
				} else {
					return new byte[0];
				}
			}

			// Calculate the characters count that is occupied by barcode printing.
			m_objPrintStruct.SetCharPrintedCount(commandResult.GetHeight(), 
				commandResult.GetWidth(),
				m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
				m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
				m_objPrinterSetting.GetLineSpacing());
			// update barcode print flag.
			m_objPrintStruct.SetBarCodePrintedCount(1);

			// The counters above are updated before this check, so an empty command still counts
			// as one printed barcode while returning no bytes.
			if(barCommand.Length == 0){
				return new byte[0];
			}
			// Upside Down Setting On
			if (iRotationMode == BarCodeCommandConst.PTR_RP_ROTATE180){
				// A 180-degree barcode is bracketed by GetCommandUpsideDown(false) before it and
				// GetCommandUpsideDown(true) after it.
				objByteArray.Append(m_objCommandCreator.GetCommandUpsideDown(false));
			}
			// Align the barcode area just before printing.
			if(m_iAlignment != -1) {
				// The -1 alignment command is added only when m_iAlignment is not -1 and the
				// station does not report alignment capability.
				if (!m_objDeviceCapabilityStruct.GetCapAlignment(iStation)) {
					objByteArray.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
				}
			}
			objByteArray.Append(barCommand);
			// Upside Down Setting Off
			if (iRotationMode == BarCodeCommandConst.PTR_RP_ROTATE180){
				objByteArray.Append(m_objCommandCreator.GetCommandUpsideDown(true));
			}

			// slip station
			iStation = m_objPrinterSetting.GetStation();
			// The station is read again here. If it resolves to 4, the built bytes are dropped and
			// m_iCursorPosition keeps its old value.
			if(iStation == 1){
				iStation = m_objPrinterSetting.GetSlipSelection();
			}
			// slip station
			if (iStation == 4) {
				return new byte[0];
			}
			// The cursor is reset only on this path, where bytes are returned.
			m_iCursorPosition = 0;
			return objByteArray.GetBytes();
		}
		#endregion
	}
}
