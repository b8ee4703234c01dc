namespace jp.co.mivolix.upos.pntr.cmd
{
    using System;
    using jp.co.mivolix.upos.pntr.barcode;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util;

    /// <summary>
    /// Page-mode barcode builder. Output goes into the page area through AppendBarcodeData, so the
    /// method always returns an empty array.
    /// </summary>
    public class PageModeArea_2DBC : CommonPageModeArea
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
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// slip station symbol
			if(iStation == 1){
				iStation = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			// Barcode enable to set in pageMode.
			if (!m_objPrinterCommonProperties.GetCapStnBarCode(iStation) || !m_objPrinterCommonProperties.GetCapStnPageModeBarCode(iStation)){
				return new byte[0];
			}

			int oldRotate = GetPrintDirection();
			// Unknown print direction.
			if(oldRotate < 1 || oldRotate > 4){
				return new byte[0];
			}
			// slip station
			if(iStation == 4){
				return new byte[0];
			}
			ByteArray objByteArray = new ByteArray();
			// Start the barcode on a new line.
			if (m_iWidthCharCursor != 0){
				// This newline is added to a local buffer that is never returned, so it does not
				// reach the output.
				objByteArray.Append("\n");
			}

			// Retrieving attribute value
			int iAttrPos = 0;
			// Attribute format errors still honour bThrowException, unlike the capability checks
			// above.
			if(!strAttribute.StartsWith("s") || !strAttribute.EndsWith("e")){
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				} else {
					return new byte[0];
				}
			}
			// Tags must appear in the order s, h, w, a, t, d; each call advances iAttrPos past the
			// tag it reads.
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
			// The data lies between the "d" tag and the final "e" and may be empty.
			string barcodeData = strAttribute.Substring(iDataPos + 1, 
				iDataTerminalPos - iDataPos - 1);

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
				AppendBarcodeData(commandResult, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
			}
			catch(PrinterCommandException e){
				throw e;
			}
			catch(System.Exception) {
				if (bThrowException){
					throw new PrinterCommandException(106, "Embedded attribute is invalid. It does not match the attribute specification.");
				}
			}
			return new byte[0];
		}
		#endregion
	}
}
