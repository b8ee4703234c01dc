using System;
using System.IO;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image {

	//------------------------------------------------------------------------------
	/// <summary> Class SetBitmapEx</summary>
	/// <remarks>
	///  Modifies function to correspond to barcode printing when a image 
	///  is registered and displayed in the SetBitmap.
	/// </remarks>
	//------------------------------------------------------------------------------
	public class SetBitmapEx : SetBitmap {

		private BarCodeImageStruct		m_BarCodeImageStruct;				// Image data struct corresponds to a barcode

		//------------------------------------------------------------------------------
		/// <summary> Constructor </summary>
		/// <remarks>
		/// Constructor.
		/// </remarks>
		//------------------------------------------------------------------------------
		public SetBitmapEx() {
			// Initialization of Image data struct
			for (int i=0; i<m_SetBitmapStruct.Length; i++) {
				// Slots are replaced with the extended struct type so SetSetBitmap and
				// GetPrintingCommand can keep a speed command for each registration.
				m_SetBitmapStruct[i] = new SetBitmapStructEx();
				m_SetBitmapStruct[i].Reset();
			}
			m_TempSetBitmapStruct = new SetBitmapStructEx();
		}
		
		//------------------------------------------------------------------------------
		/// <summary> Sets the image data including the barcode data.</summary>
		/// <param name="BarCodeImageStruct">Image data struct</param>
		/// <remarks>
		/// Sets the image data containing the barcode data.
		/// </remarks>
		//------------------------------------------------------------------------------
		public void SetBarCodeImageStruct(BarCodeImageStruct BarCodeImageStruct) {
			m_BarCodeImageStruct = BarCodeImageStruct;
		}

		//------------------------------------------------------------------------------
		/// <summary> [Override] Confirms and gets the download image command.</summary>
		/// <param name="iRegistNum">Index of registration number</param>
		/// <param name="strFileName">Image file name</param>
		/// <param name="iWidth">Width of printed image</param>
		/// <param name="iAlignment">Alignment</param>
		/// <param name="imageDataStruct">Image data struct</param>
		/// <param name="imageCommandStruct">Image control struct</param>
		/// <param name="bSideway">Print state 90°</param>
		/// <returns>download command</returns>
		/// <remarks> 
		/// [Override] Confirms and gets the download image command.
		/// </remarks>
		//------------------------------------------------------------------------------
		protected override byte[] CheckAndGetImage(int iRegistNum, 
													string strFileName, 
													int iWidth,
													int iAlignment,  
													ImageDataStruct imageDataStruct, 
													ImageCommandStruct imageCommandStruct, 
													bool bSideway) {

			// There is no barcode image struct
			if (m_BarCodeImageStruct == null || m_BarCodeImageStruct.GetImageData() == null || m_BarCodeImageStruct.GetImageData().Length == 0) {
				// Without barcode image data, the plain image path of the base class is used
				// unchanged.
				return base.CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, imageCommandStruct, bSideway);
			}

			int iLogoWidth = iWidth;
			int primaryHeight = 0;
			int primaryWidth = 0;
			int descWidth = 0;
			int descHeight = 0;

			if (!bSideway) {
				// Width check
				if (iLogoWidth != -11 && iLogoWidth <= 0) {
					throw new PrinterImageException(106, 1004,
						"\"width\" parameter is illegal.");
				}
				if (iLogoWidth > imageDataStruct.GetMaxPaperWidth()) {
					throw new PrinterImageException(106, 1004,
						"\"width\" parameter is illegal.");
				}

				if (iAlignment < 0) {
					// Negative alignment must be -1, -2 or -3; a non-negative value is a dot
					// offset no larger than the paper width.
					if (iAlignment != -1 &&
						iAlignment != -2 &&
						iAlignment != -3) {
						throw new PrinterImageException(106, 1004,
							"\"alignment\" parameter is illegal.");
					}
				} else {
					if (iAlignment > imageDataStruct.GetMaxPaperWidth()) {
						throw new PrinterImageException(106, 1004,
							"\"alignment\" parameter is illegal.");
					}
				}
			}
			
			// Check file
			if (m_CheckImageFile.GetWidth() == 0) {
				// A width of 0 means no file is loaded yet, so the file is read; otherwise the
				// already-checked file is reset and reused.
				m_CheckImageFile.Clear();
				m_CheckImageFile.CheckFile(strFileName);
			} else {
				m_CheckImageFile.ResetImageInfo();
			}
			if (iLogoWidth == -11) {
				iLogoWidth = m_CheckImageFile.GetWidth();
				if ((iLogoWidth > imageDataStruct.GetMaxPaperWidth()) 
					|| (((iLogoWidth + iAlignment) > imageDataStruct.GetMaxPaperWidth()))) {
					throw new PrinterImageException(
						114, 
						206, 
						"This image is too big.");
				}
			}

			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());
			
			if (iLogoWidth > imageCommandStruct.GetWidthScale()) {
				// The width is divided down to dots before scaling, e.g. width 400 with width
				// scale 2 becomes 200. A width at or below the scale is left as it is.
				iLogoWidth /= imageCommandStruct.GetWidthScale();
			}

			// Double width double height
			if (((imageCommandStruct.GetCommandType() & 33) == 33)
				&& ((imageCommandStruct.GetFunctionType() & int.MinValue)
					!= 0)) {
				// For double width and height commands (type bits 33 with the function top bit)
				// the width is doubled here and the output size halved again further down.
				iLogoWidth *= 2;
			}

			// Processing regarding the zoom
			float dpiFactor = imageDataStruct.GetDPIRatio();

			if (dpiFactor != 1f) {
				if (bSideway) {
					// Scaling
					dpiFactor = 1f / dpiFactor;
					if (iLogoWidth > imageCommandStruct.GetWidthScale()) {
						// For sideways print the DPI ratio is inverted before the width is
						// adjusted.
						iLogoWidth = (int)(iLogoWidth / dpiFactor);
					}
				}
			}
			// If the image is expanded and shrunk to the whole,
			// it gives magnification level to the magnification ratio before here.
			dpiFactor *= imageCommandStruct.GetWidthScale()/(float)imageCommandStruct.GetHeightScale();
			
			// Convert image into pixels
			m_CheckImageFile.ConvImageToPixels(iLogoWidth, dpiFactor);

			primaryWidth = m_CheckImageFile.GetWidth();
			primaryHeight = m_CheckImageFile.GetHeight();

			// Width has been computed and stored
			descWidth = primaryWidth * imageCommandStruct.GetWidthScale();
			// Output size in dots, e.g. 200 by 100 pixels at scales 2 and 1 gives 400 by 100.
			descHeight = primaryHeight * imageCommandStruct.GetHeightScale();

			// Double width double height
			if (((imageCommandStruct.GetCommandType() & 33) == 33)
				&& ((imageCommandStruct.GetFunctionType() & int.MinValue)
					!= 0)) {
				descWidth /= 2;
				descHeight /= 2;
			}

			// Image data reduce color
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());
			byte[][] resultPrimaryImageData = null;
			byte[][] resultCustomImageData = null;

			// Sets the speed-of-light command.
			((SetBitmapStructEx)m_TempSetBitmapStruct).SetUniteDataSpeedCommand(m_BarCodeImageStruct.GetPrintSpeedCommand());

			// Execute the image corrected.
			UnitedBarCodeImage unitedBarCodeImage = new UnitedBarCodeImage();
			// The barcode merge can change the width, height and alignment, so the sizes read
			// after it replace those from the file.
			unitedBarCodeImage.UniteImageWithBarcode(m_BarCodeImageStruct, m_CheckImageFile.GetPrimaryColorData(), iAlignment, descWidth, imageDataStruct.GetMaxPaperWidth());
			resultPrimaryImageData = unitedBarCodeImage.GetUnitedImageData();

			// Be necessary only when custom1 color exists.
			if (m_CheckImageFile.GetCostom1ColorData() != null) {
				UnitedBarCodeImage unitedBarCodeImageCostom = new UnitedBarCodeImage();
				BarCodeImageStruct clsBarCodeImageCustomStruct = new BarCodeImageStruct();
				// This clone is not passed on; the custom color merge uses the original barcode
				// struct.
				clsBarCodeImageCustomStruct = m_BarCodeImageStruct.Clone();
				clsBarCodeImageCustomStruct.GetImageData().Initialize();

				unitedBarCodeImageCostom.UniteImageWithBarcode(m_BarCodeImageStruct, m_CheckImageFile.GetCostom1ColorData(), iAlignment, descWidth, imageDataStruct.GetMaxPaperWidth());
				resultCustomImageData = unitedBarCodeImageCostom.GetUnitedImageData();
			} else {
				resultCustomImageData = null;
			}

			// Hold an alignment
			iAlignment = unitedBarCodeImage.GetUnitedImageAlignment();
			// Width has been computed and stored
			descWidth = unitedBarCodeImage.GetUnitedImageWidth();
			descHeight = unitedBarCodeImage.GetUnitedImageHeight();
			// Width has been computed and stored
			primaryWidth = unitedBarCodeImage.GetUnitedImageWidth();
			primaryHeight = unitedBarCodeImage.GetUnitedImageHeight();

			// Max paper width is "MaxPaperWidth"
			if (descWidth > imageDataStruct.GetMaxPaperWidth() 
				|| (imageDataStruct.GetMaxPaperHeight() != -1 && descHeight > imageDataStruct.GetMaxPaperHeight())) {
				// The error depends on whether the caller gave a width or asked for the file's
				// width (-11).
				if (iWidth == -11) {
					throw new PrinterImageException(114, 206, "This image is too big.");
				} else {
					throw new PrinterImageException(106, 1004,
						"\"width\" parameter is illegal.");
				}
			}
			// Initial position
			if (iAlignment > 0 && (descWidth + iAlignment) > imageDataStruct.GetMaxPaperWidth()) {
				throw new PrinterImageException(106, 1004,
					"\"width\" parameter is illegal.");
			}

			// Left alignment (-1) becomes offset 0. Center (-2) and right (-3) become dot offsets
			// only with DMA adjusting; otherwise the negative code is stored.
			if (iAlignment == -1) {
				iAlignment = 0;
			} else {
				if (unitedBarCodeImage.GetUnitedImageAlignment() == -2) {
					if (imageDataStruct.GetAdjustingWithDMA()) {
						// Centre offset, e.g. paper 512 and image 400 gives 56.
						iAlignment = (imageDataStruct.GetMaxPaperWidth() - descWidth) / 2;
					}
				} else {
					if ((unitedBarCodeImage.GetUnitedImageAlignment() == -3) && imageDataStruct.GetAdjustingWithDMA()) {
						iAlignment = imageDataStruct.GetMaxPaperWidth() - descWidth;
					}
				}
			}

			if (!bSideway) {
				//
				// Normal print case
				//

				// Setting data
				m_TempSetBitmapStruct.SetPrimaryColorData(resultPrimaryImageData);
				m_TempSetBitmapStruct.SetCustomColorData(resultCustomImageData);
				imageCommandStruct.SetImageWidth(descWidth);
				imageCommandStruct.SetImageHeight(descHeight);
				m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);
				m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
				m_TempSetBitmapStruct.SetAlignment(iAlignment);
				m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
				m_TempSetBitmapStruct.SetImageWidth(primaryWidth);
				m_TempSetBitmapStruct.SetImageHeight(primaryHeight);
				imageDataStruct.SetImageHeight(descHeight);
				imageDataStruct.SetImageWidth(descWidth);

				// Rotation print
				if (((imageCommandStruct.GetCommandType() & 256) == 256)) {

					// Color check
					if (imageCommandStruct.GetCommandType() == 257
						&& imageDataStruct.GetColor().Length != 1) {

						// A type 257 command with more than one color yields no command at all.
						return new byte[0];
					}

					// A 90° rotation output command is set. 
						SidewayPrintImageStruct sidewayPrintImageStruct 
							= new SidewayPrintImageStruct();
						BaseDownloadImageCommand10 imageObj =
							(BaseDownloadImageCommand10)m_ImageCommandFactory.Create(
							imageCommandStruct.GetCommandType());
						if (imageObj == null) {
							throw new PrinterImageException(-1,
								"Can not create instance.");
						}
						byte[][] defaultImageData = resultPrimaryImageData;
						byte[][] customData = resultCustomImageData;
						// Command types with bit 1 set expect column-major data, so rows are
						// converted before the command is built.
						if ((imageCommandStruct.GetCommandType() & 1) == 1) {
							defaultImageData = ConvertImageArray.ConvRasterToColumn(
								defaultImageData, primaryWidth, primaryHeight);
							if ((customData != null) && (customData.Length != 0)) {
								customData = ConvertImageArray.ConvRasterToColumn(
									customData, primaryWidth, primaryHeight);
							}
						}
						m_TempSetBitmapStruct.SetSettingCommand(
							imageObj.GetImageCommand(defaultImageData, 
								customData, imageCommandStruct, sidewayPrintImageStruct));
						m_TempSetBitmapStruct.SetPrintingCommand(
							imageObj.GetPrintingCommand());
						m_TempSetBitmapStruct.SetSidewayPrintImageStruct(
							sidewayPrintImageStruct);
						// The checksum is taken over the data actually sent, after any column
						// conversion.
						m_TempSetBitmapStruct.SetCheckSum(CreateCheckSum(defaultImageData));
						return m_TempSetBitmapStruct.GetSettingCommand();
				}

				// Normal logo only print
				return new byte[0];

			} else {
				//
				// Side logo only print case
				//

				// Setting data
				m_TempSetBitmapStruct.SetPrimaryColorData90(resultPrimaryImageData);
				m_TempSetBitmapStruct.SetCostomColorData90(resultCustomImageData);
				imageCommandStruct.SetImageWidth(primaryWidth);
				imageCommandStruct.SetImageHeight(primaryHeight);
				m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);

				return new byte[0];
			}
		}
			
		//------------------------------------------------------------------------------
		/// <summary> [Override] Sets the download image setting command. </summary>
		/// <param name="iRegistNum">Index of registration number</param>
		/// <param name="imageCommandStruct">Image control struct</param>
		/// <param name="sidewayImageCommandStruct">Image control struct for 90° rotation</param>
		/// <remarks> 
		/// [Override] Sets the download image setting command.
		/// </remarks>
		//------------------------------------------------------------------------------
		public override void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct) {

			// Only the extended struct carries a speed command, so any other struct goes to the
			// base path.
			if (!(m_TempSetBitmapStruct is SetBitmapStructEx)) {
				base.SetSetBitmap(iRegistNum, imageCommandStruct, sidewayImageCommandStruct);
				return;
			}

			// Registration numbers run from 1 to 20 and map to slots 0 to 19.
			if (iRegistNum < 1 || iRegistNum > 20) {
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "iRegistNum");
			}
			if (imageCommandStruct == null) {
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "imageCommandStruct");
			}
			if (sidewayImageCommandStruct == null) {
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "sidewayImageCommandStruct");
			}

			// Image data has not been inspected yet.
			if (m_TempSetBitmapStruct.GetImageCommandStruct() == null) {
				// CheckAndGetImage must run first to fill the temporary struct.
				throw new PrinterImageException(-1);
			}

			// Size check 
			if (m_TempSetBitmapStruct.GetImageCommandStruct().GetWidthScale() != imageCommandStruct.GetWidthScale()
				|| m_TempSetBitmapStruct.GetImageCommandStruct().GetHeightScale() != imageCommandStruct.GetHeightScale()) {
				throw new PrinterImageException(106);
			}

			if ((m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() 
				& 256) == 256) {

				// Rotation type compare ignore setting image store type
				if (m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType()) {
					// A rotated registration can drop to a normal type by clearing its rotate
					// commands; a different rotated type is an error.
					if ((imageCommandStruct.GetCommandType() & 256) == 256) {
						// Type is different
						throw new PrinterImageException(106);
					} else {
						// Change to normal print type
						//  Settting command  delete
						//  Printing command  delete
						//  Image data struct delete
						m_TempSetBitmapStruct.SetSettingCommand(null);
						m_TempSetBitmapStruct.SetPrintingCommand(null);
						m_TempSetBitmapStruct.SetSidewayPrintImageStruct(null);
					}

				} else {

					// Rotation paramater change check
					if ((imageCommandStruct.GetCommandType() & 768) == 768) {
						BaseNVDownloadImageCommand10 imageObj = (BaseNVDownloadImageCommand10) m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
						if (imageObj == null) {
							throw new PrinterImageException(-1, "Can not create instance.");
						}
						// Renew printing command
						m_TempSetBitmapStruct.SetPrintingCommand(imageObj.GetPrintingCommand(imageCommandStruct));
						// Rewrite 90° rotate printing image data struct
						m_TempSetBitmapStruct.GetSidewayPrintImageStruct().SetPrintingCommand(m_TempSetBitmapStruct.GetPrintingCommand());
						// Change to normal print type
						//  Settting command delete
						m_TempSetBitmapStruct.SetSettingCommand(null);
					}

					// Image data of conversion into a 90° rotation is deleted
					m_TempSetBitmapStruct.SetPrimaryColorData(null);
					m_TempSetBitmapStruct.SetCustomColorData(null);
				}

			} else {
				
				// There is a possibility when the same registration number is registered 
				// in normal rotation and the 90° rotation.

				// Normal print type compare
				if (m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType()) {
					throw new PrinterImageException(106);
				}
			}

			// Setting data
			SetBitmapStructEx tempSetBitmapStruct = (SetBitmapStructEx)m_TempSetBitmapStruct.Clone();
			tempSetBitmapStruct.SetImageCommandStruct((ImageCommandStruct)imageCommandStruct.Clone());
			tempSetBitmapStruct.GetImageCommandStruct().SetImageHeight(tempSetBitmapStruct.GetImageHeight());
			tempSetBitmapStruct.GetImageCommandStruct().SetImageWidth(tempSetBitmapStruct.GetImageWidth());
			if (m_TempSetBitmapStruct.GetSidewayImageCommandStruct() == null) {
				tempSetBitmapStruct.SetSidewayImageCommandStruct((ImageCommandStruct)sidewayImageCommandStruct.Clone());
				tempSetBitmapStruct.GetSidewayImageCommandStruct().SetImageHeight(tempSetBitmapStruct.GetImageHeight());
				tempSetBitmapStruct.GetSidewayImageCommandStruct().SetImageWidth(tempSetBitmapStruct.GetImageWidth());
			}
			if (((SetBitmapStructEx)m_TempSetBitmapStruct).GetUniteDataSpeedCommand() != null) {
				// The speed command is copied so the stored entry does not share the array with
				// later registrations.
				tempSetBitmapStruct.SetUniteDataSpeedCommand((byte[])((SetBitmapStructEx)m_TempSetBitmapStruct).GetUniteDataSpeedCommand().Clone());
			}
			m_SetBitmapStruct[iRegistNum - 1] = tempSetBitmapStruct;

			// Reset --> Set bitmap store data empty.
			m_TempSetBitmapStruct.Reset();
		}

		//------------------------------------------------------------------------------
		/// <summary> [Override] Acquisition of print command of the registered data.</summary>
		/// <param name="iRegistNum">Registration number</param>
		/// <param name="iRotateMode">Rotation method</param>
		/// <returns> printing command </returns>
		/// <remarks>
		/// [Override] Acquisition of print command of the registered data.
		/// </remarks>
		//------------------------------------------------------------------------------
		public override byte[] GetPrintingCommand(int iRegistNum, int iRotateMode) {

			// iRegistNum is used without a range check; 0 or more than 20 throws
			// IndexOutOfRangeException.
			SetBitmapStruct setbitmapStruct = m_SetBitmapStruct[iRegistNum - 1];
			if (!(setbitmapStruct is SetBitmapStructEx) || ((SetBitmapStructEx)setbitmapStruct).GetUniteDataSpeedCommand() == null) {

				return base.GetPrintingCommand(iRegistNum, iRotateMode);
			}

			byte[] printingCommands = base.GetPrintingCommand(iRegistNum, iRotateMode);

			byte[] uniteDataSpeedCommands = ((SetBitmapStructEx)setbitmapStruct).GetUniteDataSpeedCommand();
			// Closing command that follows the print data; the result is the speed command, then
			// the base printing command, then this closing command.
			byte[] uniteDataSpeedCommandEnd = new byte[] {0x1d, 0x28, 0x4b, 0x02, 0x00, 0x32, 0x00};

			byte[] resultCommands = new byte[uniteDataSpeedCommands.Length + printingCommands.Length + uniteDataSpeedCommandEnd.Length];

			Buffer.BlockCopy(uniteDataSpeedCommands, 0, resultCommands, 0, uniteDataSpeedCommands.Length);
			Buffer.BlockCopy(printingCommands, 0, resultCommands, uniteDataSpeedCommands.Length, printingCommands.Length);
			Buffer.BlockCopy(uniteDataSpeedCommandEnd, 0, resultCommands, uniteDataSpeedCommands.Length + printingCommands.Length, uniteDataSpeedCommandEnd.Length);

			return resultCommands;
		}
	}
}
