/*
 * Merges an image with a pending barcode image before the image is turned into printer commands.
 * When a barcode image has been supplied, CheckAndGetImage checks the width and alignment,
 * converts the image file to pixels and unites it with the barcode. It stores the merged planes
 * and commands in the shared temporary structure m_TempSetBitmapStruct. SetSetBitmap then clones
 * that structure into slot iRegistNum - 1 and resets it, so it must follow CheckAndGetImage.
 * GetPrintingCommand wraps a slot's print command with the speed command saved for that slot, when
 * there is one.
 */
using System;
using jp.co.mivolix.upos.core.v1_12_0002.pntr;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.init;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{

/// <summary>
/// Printer Image Bitmap definition class which expanded holding of the ink image and conversion time,
/// and the function managing the set data.
/// </summary>
/// <since>1.8</since>
public class SetBitmapEx : SetBitmap
{
    /// <summary>
    /// Barcode image to merge into the next image. If it is null or has no image data,
    /// CheckAndGetImage uses the base behaviour. Nothing here clears it, so it stays set after use.
    /// </summary>
    private BarCodeImageStruct BarCodeImageStruct = null;

    /// <summary>
    /// Class SetBitmapEx constructor.
    /// </summary>
    public SetBitmapEx() : base()
	{
		// Replaces every slot with an extended structure and resets it, so the speed-command
		// handling in SetSetBitmap and GetPrintingCommand finds SetBitmapStructEx instances.
		for (int j = 0; j < m_SetBitmapStruct.Length; j++)
		{
			m_SetBitmapStruct[j] = new SetBitmapStructEx();
			m_SetBitmapStruct[j].Reset();
		}
		// The temporary structure must be the extended type. SetSetBitmap takes its own path only
		// when it is, and CheckAndGetImage casts it to store the speed command.
		m_TempSetBitmapStruct = new SetBitmapStructEx();
	}

	/// <summary>
	/// The setting of the BarCodeImageStruct.
	/// </summary>
	/// <param name="BarCodeImageStruct">The barcode image object.</param>
	/// <since>1.8</since>
	public void SetBarCodeImageStruct(BarCodeImageStruct BarCodeImageStruct)
	{
		this.BarCodeImageStruct = BarCodeImageStruct;
	}
	
	//-------------------------------------------------------------------------
	//		Image data confirmation and acquisition.
	//-------------------------------------------------------------------------
	/// <summary>
	/// Image data confirmation and acquisition.
	/// </summary>
	/// <param name="iRegistNum">The registration number of an image.</param>
	/// <param name="strFileName">The file name of an image.</param>
	/// <param name="iWidth">The width to pront an image.</param>
	/// <param name="iAlignment">Printing positioning of an image.</param>
	/// <param name="imageDataStruct">The image data which indicated by member element of this class.</param>
	/// <param name="imageCommandStruct">The command data which indicated by member element of this class.</param>
	/// <param name="bSideway">Whether printed sideways.</param>
	/// <returns>Image command data.</returns>
	/// <since>1.8</since>
	protected override byte[] CheckAndGetImage(int iRegistNum, string strFileName,
        int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, bool bSideway)
	{

		// No BarCode Image.
		if (BarCodeImageStruct == null || BarCodeImageStruct.GetImageData() == null || BarCodeImageStruct.GetImageData().Length == 0)
		{
			// There is not the data to synthesizing bar codes and it processes as usual.
			return base.CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, imageCommandStruct, bSideway);
		}
		
		// Working copy of the width. iWidth itself is kept so the final size check can tell an
		// as-is request from an explicit width.
		int ilTempWidth = iWidth;

        int iImageWidth = 0;
        int iImageHeight = 0;

        int iUniteImageWidth = 0;
        int iUniteImageHeight = 0;

        // Width and alignment are checked only for normal orientation; the sideways pass skips
        // these checks.
        if (!bSideway)
		{
			// PTR_BM_ASIS passes; any other width of zero or less is rejected.
			if (ilTempWidth != PntrConst.PTR_BM_ASIS && ilTempWidth <= 0)
			{
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}

			if (ilTempWidth > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}
			
			// Check Alignment.

			if (iAlignment < 0)
			{
				// A negative alignment must be one of the left, center or right constants. A
				// non-negative alignment is a dot offset and may not exceed the paper width.
				if (iAlignment != PntrConst.PTR_BM_LEFT && iAlignment != PntrConst.PTR_BM_CENTER && iAlignment != PntrConst.PTR_BM_RIGHT)
				{
					throw new PrinterImageException(106, 1004, "\"alignment\" parameter is illegal.");
				}
			}
			else if (iAlignment > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(106, 1004, "\"alignment\" parameter is illegal.");
			}
		}
		
		// A width of zero means no image is loaded yet, so the file is read. Otherwise the loaded
		// image is reset instead of being read again.
		if (m_CheckImageFile.GetWidth() == 0)
		{
			m_CheckImageFile.Clear();
			m_CheckImageFile.CheckFile(strFileName);
		}
		else
		{
			m_CheckImageFile.ResetImageInfo();
		}
		
		// For an as-is width, the image's own width is used and must fit together with the offset.
		// For example, a 500-dot image at offset 100 on 576-dot paper gives 600 and is rejected.
		if (ilTempWidth == PntrConst.PTR_BM_ASIS)
		{
			ilTempWidth = m_CheckImageFile.GetWidth();

			if (ilTempWidth > imageDataStruct.GetMaxPaperWidth()
                || ilTempWidth + iAlignment > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(PntrConst.JPOS_E_EXTENDED, 206, "This image is too big.");
			}
		}
		
		// The original size is recorded before ConvImageToPixels changes the dimensions.
		imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
		imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

        // Divides by the horizontal scale so the scaled output keeps the requested width; for
        // example, 400 at scale 2 becomes 200. Widths not above the scale stay unchanged.
        if (ilTempWidth > imageCommandStruct.GetWidthScale())
		{
            ilTempWidth = ilTempWidth / imageCommandStruct.GetWidthScale();
		}
		
        // When both bits of 33 are set in the command type and the sign bit is set in the function
        // type, the width is doubled for 2 dot mode. The united size is halved again below to
        // match.
        if ((imageCommandStruct.GetCommandType() & 33) == 33
            && (imageCommandStruct.GetFunctionType() & int.MinValue) != 0)
		{
            ilTempWidth = ilTempWidth * 2;		// 2 dot mode
		}

		float fDPIRatio = imageDataStruct.GetDPIRatio();

		// For sideways printing the DPI ratio is inverted and, for widths above the scale, the
		// width is divided by it. For example, a ratio of 0.5 becomes 2, and a width of 400
		// becomes 200.
		if (fDPIRatio != 1)
		{
			if (bSideway)
			{
				fDPIRatio = 1 / fDPIRatio;

				if (ilTempWidth > imageCommandStruct.GetWidthScale())
				{
					ilTempWidth = (int)(ilTempWidth / fDPIRatio);
				}
			}
		}
		
		// Folds the width-to-height scale ratio into the factor given to ConvImageToPixels; for
		// example, ratio 1 with scales 2 and 1 gives 2.
		fDPIRatio = fDPIRatio * ((float)imageCommandStruct.GetWidthScale() / imageCommandStruct.GetHeightScale());

		m_CheckImageFile.ConvImageToPixels(ilTempWidth, fDPIRatio);
		
		iImageWidth = m_CheckImageFile.GetWidth();
		iImageHeight = m_CheckImageFile.GetHeight();

		// United sizes are pixel size times scale, so 200 pixels at scale 2 gives 400.
		iUniteImageWidth = iImageWidth * imageCommandStruct.GetWidthScale();
		iUniteImageHeight = iImageHeight * imageCommandStruct.GetHeightScale();

        if ((imageCommandStruct.GetCommandType() & 33) == 33
            && (imageCommandStruct.GetFunctionType() & int.MinValue) != 0)
		{
			iUniteImageWidth = iUniteImageWidth / 2;		// 2 dot mode
			iUniteImageHeight = iUniteImageHeight / 2;
		}
		// Color Mode
		m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());

		byte[][] UnitedImageData = null;
		byte[][] UnitedImageData90 = null;


        ((SetBitmapStructEx)m_TempSetBitmapStruct).SetUniteDataSpeedCommand(BarCodeImageStruct.GetPrintSpeedCommand());

		// Merges the primary colour plane with the barcode, limited by the paper width. The united
		// image then supplies the final alignment, width and height.
		UnitedBarCodeImage unitedImage = new UnitedBarCodeImage();

        unitedImage.UniteImageWithBarcode(
                BarCodeImageStruct,
                m_CheckImageFile.GetPrimaryColorData(),
                iAlignment,
                iUniteImageWidth,
                imageDataStruct.GetMaxPaperWidth()
                );

        // Create the Bitmap data.
        UnitedImageData = unitedImage.GetUnitedImageData();

        // A multi-color printer.
        if (m_CheckImageFile.GetCostom1ColorData() != null)
        {
            // The second plane is merged with the same alignment, width and paper width as the
            // primary plane, so both planes line up.
            UnitedBarCodeImage unitedImageSpot = new UnitedBarCodeImage();
            BarCodeImageStruct BarCodeImageStructSpot = new BarCodeImageStruct();

            BarCodeImageStructSpot = BarCodeImageStruct.Clone();
            // The clone shares the barcode's image arrays, so the spot copy gets its own blank
            // image of the same size: the barcode is not printed in the spot colour.
            byte[][] abySpotImageData = new byte[BarCodeImageStruct.GetImageData().Length][];
            for (int i = 0; i < abySpotImageData.Length; i++)
            {
                abySpotImageData[i] = new byte[BarCodeImageStruct.GetImageData()[i].Length];
            }
            BarCodeImageStructSpot.SetImageData(abySpotImageData);

            unitedImageSpot.UniteImageWithBarcode(
                BarCodeImageStructSpot,
                m_CheckImageFile.GetCostom1ColorData(),
                iAlignment,
                iUniteImageWidth,
                imageDataStruct.GetMaxPaperWidth()
                );

            // Create the Bitmap data.
            UnitedImageData90 = unitedImageSpot.GetUnitedImageData();
        }
        else
        {
            // Monochrome printer.
            UnitedImageData90 = null;
        }
        // Alignment.
        iAlignment = unitedImage.GetUnitedImageAlignment();  
        // Image Width.
        iUniteImageWidth = unitedImage.GetUnitedImageWidth();
        // After merging, both the united sizes and the plain image sizes take the combined image's
        // dimensions, so later checks and stored sizes describe the merged result.
        iUniteImageHeight = unitedImage.GetUnitedImageHeight();
        iImageWidth = unitedImage.GetUnitedImageWidth();
        iImageHeight = unitedImage.GetUnitedImageHeight();

		// Height is checked only when the paper length is finite (not JPOS_FOREVER). An as-is
		// request reports an image that is too big; an explicit width reports an illegal width
		// parameter.
		if (iUniteImageWidth > imageDataStruct.GetMaxPaperWidth()
			|| (imageDataStruct.GetMaxPaperHeight() != PntrConst.JPOS_FOREVER && iUniteImageHeight > imageDataStruct.GetMaxPaperHeight()))
		{
			if (iWidth == PntrConst.PTR_BM_ASIS)
			{
				throw new PrinterImageException(PntrConst.JPOS_E_EXTENDED, 206, "This image is too big.");
			}
			else
			{
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}
		}

		// A positive alignment is a dot offset, so offset plus width must still fit; for example,
		// 400 dots at offset 200 on 576-dot paper fails.
		if (iAlignment > 0)
		{
			if (iUniteImageWidth + iAlignment > imageDataStruct.GetMaxPaperWidth())
            {
                throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
            }
		}

		// Left becomes offset 0. Center and right are turned into offsets only when DMA adjustment
		// is set; otherwise they keep their constant values. For example, with 576-dot paper and a
		// 400-dot image, center gives 88 and right gives 176.
		if (iAlignment == PntrConst.PTR_BM_LEFT)
		{
			iAlignment = 0;
		}
		else if (unitedImage.GetUnitedImageAlignment() == PntrConst.PTR_BM_CENTER)
		{
			if (imageDataStruct.GetAdjustingWithDMA() == true)
			{
				iAlignment = (imageDataStruct.GetMaxPaperWidth() - iUniteImageWidth) / 2;
			}
		}
		else if (unitedImage.GetUnitedImageAlignment() == PntrConst.PTR_BM_RIGHT)
		{
			if (imageDataStruct.GetAdjustingWithDMA() == true)
			{
                    iAlignment = imageDataStruct.GetMaxPaperWidth() - iImageWidth;
			}
		}
		
		// Normal orientation stores the merged planes and sizes and builds the download command.
		// The sideways pass only stores the rotated planes and command data.
		if (!bSideway)
		{
			m_TempSetBitmapStruct.SetPrimaryColorData(UnitedImageData);
			m_TempSetBitmapStruct.SetCustomColorData(UnitedImageData90);

			imageCommandStruct.SetImageWidth(iUniteImageWidth);

			imageCommandStruct.SetImageHeight(iUniteImageHeight);

			m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);

			m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
        
			m_TempSetBitmapStruct.SetAlignment(iAlignment);

			m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
            m_TempSetBitmapStruct.SetImageWidth(iImageWidth);
            m_TempSetBitmapStruct.SetImageHeight(iImageHeight);
            imageDataStruct.SetImageHeight(iUniteImageHeight);
            imageDataStruct.SetImageWidth(iUniteImageWidth);
            // Only command types with bit 0x100 build a download command; others return an empty
            // array. Type 0x101 also returns empty unless exactly one colour is configured.
            if ((imageCommandStruct.GetCommandType() & 0x100) == 0x100)
			{
                if (imageCommandStruct.GetCommandType() == 0x101 && imageDataStruct.GetColor().Length != 1)
				{
					return new byte[]{};
				}
				else
				{
					SidewayPrintImageStruct SidewayPrintImageStruct = new SidewayPrintImageStruct();
					// The factory result is cast to the download command type; a null result means
					// no instance could be created.
					BaseDownloadImageCommand10 LocalBaseDownloadImageCommand10 = (BaseDownloadImageCommand10)m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());

					if (LocalBaseDownloadImageCommand10 == null)
					{
						throw new PrinterImageException(-1, "Can not create instance.");
					}

					byte[][] abyImageData = UnitedImageData;
					byte[][] abyImageData90 = UnitedImageData90;

					// Command types with bit 0x01 get both planes converted from raster to column
					// order. A null or empty second plane is left as it is.
					if ((imageCommandStruct.GetCommandType() & 0x01) == 0x01)
					{
						abyImageData = ConvertImageArray.ConvRasterToColumn(abyImageData, iUniteImageWidth, iUniteImageHeight);
						if (abyImageData90 != null && abyImageData90.Length != 0)
						{
							abyImageData90 = ConvertImageArray.ConvRasterToColumn(abyImageData90, iUniteImageWidth, iUniteImageHeight);
						}
					}
							
					// GetImageCommand fills SidewayPrintImageStruct, which is stored with the
					// commands. The checksum is taken from the data after any column conversion.
					m_TempSetBitmapStruct.SetSettingCommand(LocalBaseDownloadImageCommand10.GetImageCommand(abyImageData, abyImageData90, imageCommandStruct, SidewayPrintImageStruct));
					m_TempSetBitmapStruct.SetPrintingCommand(LocalBaseDownloadImageCommand10.GetPrintingCommand());
            
					m_TempSetBitmapStruct.SetSidewayPrintImageStruct(SidewayPrintImageStruct);
					m_TempSetBitmapStruct.SetCheckSum(CreateCheckSum(abyImageData));
				}

				// Returns the stored setting command, which also stays in the temporary structure
				// for SetSetBitmap.
				return m_TempSetBitmapStruct.GetSettingCommand();
			}
			else
			{
				return new byte[]{};
			}
		}
		else
		{
			m_TempSetBitmapStruct.SetPrimaryColorData90(UnitedImageData);
			m_TempSetBitmapStruct.SetCostomColorData90(UnitedImageData90);
			imageCommandStruct.SetImageWidth(iUniteImageWidth);
			imageCommandStruct.SetImageHeight(iUniteImageHeight);
			m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);
		}
		// The sideways pass returns an empty array; its data lives only in the temporary
		// structure.
		return new byte[]{};
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// It registers in SetBitmapDataInstance and the SetBitmap instance becomes SetBitmap set possibility.
	/// </summary>
	/// <param name="iRegistNum">The registration number of an image.</param>
	/// <param name="imageCommandStruct">The command data which indicated by member element of this class.</param>
	/// <param name="sidewayImageCommandStruct">Sideway image command data.</param>
	/// <since>1.8</since>
	public override void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
	{
		// Only an extended temporary structure takes this path; any other type falls back to the
		// base registration.
		if((m_TempSetBitmapStruct is SetBitmapStructEx))
		{
			// Registration numbers 1 to 20 map to slots 0 to 19.
			if(iRegistNum < 1 || iRegistNum > 20)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, nameof(iRegistNum));
			}
			if(imageCommandStruct == null)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, nameof(imageCommandStruct));
			}
			if(sidewayImageCommandStruct == null)
			{
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, nameof(sidewayImageCommandStruct));
			}

			// Calling this before CheckAndGetImage leaves no command data and fails. The scales
			// must also match those the image was built with.
			if(m_TempSetBitmapStruct.GetImageCommandStruct()==null)
			{
				// Image data is not created.
				throw new PrinterImageException(-1);
			}
			if(m_TempSetBitmapStruct.GetImageCommandStruct().GetWidthScale() != imageCommandStruct.GetWidthScale() ||
				m_TempSetBitmapStruct.GetImageCommandStruct().GetHeightScale() != imageCommandStruct.GetHeightScale())
			{
				// Scale changes.
				throw new PrinterImageException(PntrConst.JPOS_E_ILLEGAL);
			}
			
			// For download data (bit 0x100), a different type that also has bit 0x100 is rejected,
			// and a non-download type discards the prepared commands. With the same type, an NV
			// download (bits 0x300) swaps the setting command for a printing command. The image
			// planes are then cleared.
			if((m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() & 0x100) == 0x100)
			{
				if(m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType())
				{
					// There cannot be forward and backward printing of black mark paper together.
					if((imageCommandStruct.GetCommandType() & 0x0100) == 0x0100)
					{
						throw new PrinterImageException(PntrConst.JPOS_E_ILLEGAL);
					}
					m_TempSetBitmapStruct.SetSettingCommand(null);
					m_TempSetBitmapStruct.SetPrintingCommand(null);

					m_TempSetBitmapStruct.SetSidewayPrintImageStruct(null);
				}
				else
				{
					if((imageCommandStruct.GetCommandType() & 0x300) == 0x300)
					{
						BaseNVDownloadImageCommand10 LocalBaseNVDownloadImageCommand10 = (BaseNVDownloadImageCommand10)m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());

						if (LocalBaseNVDownloadImageCommand10 == null)
						{
							throw new PrinterImageException(-1, "Can not create instance.");
						}

						m_TempSetBitmapStruct.SetPrintingCommand(LocalBaseNVDownloadImageCommand10.GetPrintingCommand(imageCommandStruct));
						// The sideway print structure receives the same printing command.
						m_TempSetBitmapStruct.GetSidewayPrintImageStruct().SetPrintingCommand(m_TempSetBitmapStruct.GetPrintingCommand());

						m_TempSetBitmapStruct.SetSettingCommand(null);
					}

					m_TempSetBitmapStruct.SetPrimaryColorData(null);
					m_TempSetBitmapStruct.SetCustomColorData(null);
				}
			}
			else
			{
				// Non-download data must be registered with the same command type it was built
				// for.
				if(m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType())
				{
					throw new PrinterImageException(PntrConst.JPOS_E_ILLEGAL);
				}
			}
			
			// The slot receives a clone holding a cloned command structure, sized from the stored
			// image size.
			SetBitmapStructEx LocalSetBitmapStructEx = (SetBitmapStructEx)m_TempSetBitmapStruct.Clone();

			LocalSetBitmapStructEx.SetImageCommandStruct((ImageCommandStruct)imageCommandStruct.Clone());
			LocalSetBitmapStructEx.GetImageCommandStruct().SetImageHeight(LocalSetBitmapStructEx.GetImageHeight());
			LocalSetBitmapStructEx.GetImageCommandStruct().SetImageWidth(LocalSetBitmapStructEx.GetImageWidth());

			// Only when no sideways pass stored its own command data is the caller's sideway
			// structure cloned and given the image size.
			if(m_TempSetBitmapStruct.GetSidewayImageCommandStruct() == null)
			{
				LocalSetBitmapStructEx.SetSidewayImageCommandStruct((ImageCommandStruct)sidewayImageCommandStruct.Clone());
				LocalSetBitmapStructEx.GetSidewayImageCommandStruct().SetImageHeight(LocalSetBitmapStructEx.GetImageHeight());
				LocalSetBitmapStructEx.GetSidewayImageCommandStruct().SetImageWidth(LocalSetBitmapStructEx.GetImageWidth());
			}

            // Sets up the speed setting command.
            if (((SetBitmapStructEx)m_TempSetBitmapStruct).GetUniteDataSpeedCommand() != null)
            {
                // The array is cloned, so the slot does not share it with the temporary structure.
                LocalSetBitmapStructEx.SetUniteDataSpeedCommand((byte[])((SetBitmapStructEx)m_TempSetBitmapStruct).GetUniteDataSpeedCommand().Clone());
            }

			// It registers in SetBitmapDataInstance.
			m_SetBitmapStruct[iRegistNum - 1] = LocalSetBitmapStructEx;
			// The temporary structure is reset only after its clone has been registered.
			m_TempSetBitmapStruct.Reset();
        }
        else
        {
            base.SetSetBitmap(iRegistNum, imageCommandStruct, sidewayImageCommandStruct);
        }
	}

	//-------------------------------------------------------------------------
	/// <summary>
	/// Output printer print command with the loaded image and the previously set.
	/// </summary>
	/// <param name="iRegistNum">The number of registration.</param>
	/// <param name="iRotateMode">Printer print direction.</param>
	/// <returns>Printer print data.</returns>
	/// <since>1.8</since>
	public override byte[] GetPrintingCommand(int iRegistNum, int iRotateMode)
	{
        // iRegistNum is 1-based, as in SetSetBitmap.
        SetBitmapStruct setBitmapData = m_SetBitmapStruct[iRegistNum - 1];

        // Sets up the speed setting command.
        if(setBitmapData is SetBitmapStructEx
            && ((SetBitmapStructEx)setBitmapData).GetUniteDataSpeedCommand() != null)
        {
            byte[] abyPrintCommand = base.GetPrintingCommand(iRegistNum, iRotateMode);
            byte[] abyUnite = ((SetBitmapStructEx)setBitmapData).GetUniteDataSpeedCommand();
            byte[] abyReset = new byte[]{PntrConst.GS, (byte)'(', (byte)'K', 0x02, 0, 50, 0};
            byte[] abyRet = new byte[abyUnite.Length + abyPrintCommand.Length + abyReset.Length];

            System.Buffer.BlockCopy(abyUnite, 0, abyRet, 0, abyUnite.Length);
            System.Buffer.BlockCopy(abyPrintCommand, 0, abyRet, abyUnite.Length, abyPrintCommand.Length);
            System.Buffer.BlockCopy(abyReset, 0, abyRet, abyUnite.Length + abyPrintCommand.Length, abyReset.Length);
            return abyRet;
        }
        else
        {
            return base.GetPrintingCommand(iRegistNum, iRotateMode);
        }
    }
}
}
