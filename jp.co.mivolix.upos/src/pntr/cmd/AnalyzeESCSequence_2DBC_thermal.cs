/*
 * Builds barcode print bytes from an embedded attribute string for the thermal line-mode analyzer.
 * CreateBarCodeCommand resolves the station and checks barcode support. It parses the attribute
 * keys s, h, w, a and t in a fixed order and extracts the data before the closing "e". It also
 * checks that 90- and 180-degree rotation modes are supported. A creator from the common printer
 * service then builds the command, which is wrapped with upside-down and alignment commands and
 * counted in m_objPrintStruct. Failures throw PrinterCommandException when bThrowException is true
 * and otherwise return an empty array.
 */
namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;
    public class AnalyzeESCSequence_2DBC_thermal : CommonAnalyzeESCSequence_thermal
    {
		#region CreateBarCodeCommand
		/// <summary>
		/// Create a BarCode Command.
		/// </summary>
		/// <param name="iNumber">Command number.</param>
		/// <param name="strAttribute">Embedded attributes</param>
		/// <param name="bThrowException">If it is true when printing, PrinterCommandException occurs when a error has produced.</param>
		/// <exception cref="jp.co.mivolix.upos.pntr.cmd.PrinterCommandException">When <paramref name="bThrowException"/> is true and printing, it occurs when a error has produced.</exception>
		protected override byte[] CreateBarCodeCommand(int iNumber, String strAttribute, bool bThrowException)
		{
			#region Analyze Parameter
			// Attribute characters.
			string attrSymbology = "s";
			// The key letters are held in locals so the format check and the parse calls share
			// them. attrHriFont is used only as the end key when parsing the HRI position.
			string attrHeight = "h";
			string attrWidth = "w";
			string attrAlignment = "a";
			string attrHriPosition = "t";
			string attrHriFont = "d";
			string attrDataTerminal = "e";

			// A station value of 1 is swapped for the slip selection before any capability lookup.
			int iStation = m_objPrinterSetting.GetStation();
			if(iStation == 1){
				iStation = m_objPrinterSetting.GetSlipSelection();
			}
			// Barcode is  capability supported.
			if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation)){
				if (bThrowException){
					throw new PrinterCommandException(111, "BC is not supported.");
				} else {
					return new byte[0];
				}
			}
			// Retrieving attribute value
			if(!strAttribute.StartsWith(attrSymbology) || !strAttribute.EndsWith(attrDataTerminal)){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// A one-element array holds the running parse position. Its element is passed by ref,
			// so it works like an int threaded through the five calls in order.
			int[] startPosAttrBarcodeData = new int[1];
			startPosAttrBarcodeData[0] = 0;
			int iBarCodeSymbology = ParseBarCodeAttribute(strAttribute, attrSymbology, attrHeight, ref startPosAttrBarcodeData[0]);
			int iHeight = ParseBarCodeAttribute(strAttribute, attrHeight, attrWidth, ref startPosAttrBarcodeData[0]);
			int iWidth = ParseBarCodeAttribute(strAttribute, attrWidth, attrAlignment, ref startPosAttrBarcodeData[0]);
			int iAlignment = ParseBarCodeAttribute(strAttribute, attrAlignment, attrHriPosition, ref startPosAttrBarcodeData[0]);
			int iHriPosition = ParseBarCodeAttribute(strAttribute, attrHriPosition, attrHriFont, ref startPosAttrBarcodeData[0]);
			int iDataPos = startPosAttrBarcodeData[0];
			// iDataTerminalPos is the index of the closing "e". For example, with a 15-character
			// attribute and iDataPos 9, the data is Substring(10, 4), indexes 10 to 13.
			int iDataTerminalPos = strAttribute.Length - 1;
			// Negative symbology, zero or negative height or width, or a data position past the
			// end all count as a malformed attribute, code 106.
			if(iBarCodeSymbology < 0 || iHeight <= 0 || iWidth <= 0 
				|| iDataPos < 0 || iDataTerminalPos < 0 || iDataPos > iDataTerminalPos){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// barcode data
			string barcodeData = strAttribute.Substring(iDataPos + 1, 
				iDataTerminalPos - (iDataPos + 1));
			#endregion

			int iRotationMode = m_objPrinterSetting.GetRotationMode();
			// Barcode Rotation - Rotate 90°
			int[] barcodeRotationList = m_objPrinterCommonProperties.GetStnBarCodeRotationList(iStation);
			// Left and right 90-degree modes are allowed only when their exact value is in the
			// station's rotation list. The 180-degree mode is checked the same way below.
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
				// Station 4 is refused only after parsing and rotation checks, so earlier errors
				// take precedence over code 111.
				if (bThrowException){
					throw new PrinterCommandException(111, "BC is not supported.");
				} else {
					return new byte[0];
				}
			}

			ByteArray objByteArray = new ByteArray();
			// Start the barcode on a new line.
			if (m_iCursorPosition != 0){
				// When the cursor is mid-line, the line feed goes through FeedLine into
				// m_objTempCommandData, not into objByteArray.
				FeedLine("\n", m_objTempCommandData);
			}
			bool isSetLineSpVertical = false;
			// Every mode except PTR_RP_NORMAL requests vertical line spacing from the creator.
			if (iRotationMode != BarCodeCommandConst.PTR_RP_NORMAL){
				isSetLineSpVertical = true;
			}

			byte[] barCommand = new byte[0];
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
				// Creator errors of type IllegalParameterException or PrintBarCodeException become
				// code 106. Anything else becomes -1 with the getCommand message.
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
			// The print counters are already updated at this point, so an empty command is still
			// counted although no bytes are returned.
			if(barCommand.Length == 0){
				return new byte[0];
			}
			// Upside Down Setting On
			if (iRotationMode == BarCodeCommandConst.PTR_RP_ROTATE180){
				// For 180 degrees, the barcode bytes sit between GetCommandUpsideDown(false) and
				// GetCommandUpsideDown(true).
				objByteArray.Append(m_objCommandCreator.GetCommandUpsideDown(false));
			}
			// Align the barcode area just before printing.
			if(m_iAlignment != -1 && m_objDeviceCapabilityStruct.GetCapAlignment(iStation)) {
				// Here the -1 alignment command is added when m_iAlignment is not -1 and the
				// station does report alignment capability.
				objByteArray.Append(m_objCommandCreator.GetCommandAlignment(-1, iStation));
			}
			// Set barcode command.
			objByteArray.Append(barCommand);
			// Upside Down Setting Off
			if (iRotationMode == BarCodeCommandConst.PTR_RP_ROTATE180){
				objByteArray.Append(m_objCommandCreator.GetCommandUpsideDown(true));
			}

			// slip station
			iStation = m_objPrinterSetting.GetStation();
			// The station is resolved again from the setting. A result of 4 discards everything
			// built above and leaves m_iCursorPosition unchanged.
			if(iStation == 1){
				iStation = m_objPrinterSetting.GetSlipSelection();
			}
			// slip station
			if (iStation == 4) {
				return new byte[0];
			}
			// The cursor goes back to 0 only when the built bytes are returned.
			m_iCursorPosition = 0;
			return objByteArray.GetBytes();
		}
		#endregion
	}
}
