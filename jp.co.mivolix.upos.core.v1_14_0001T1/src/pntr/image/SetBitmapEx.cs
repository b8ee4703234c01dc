/*
 * Merges a barcode image into a registered bitmap before the printer commands are built.
 * SetBarCodeImageStruct supplies the barcode. CheckAndGetImage then validates the size, converts
 * and colour-reduces the image file, unites each colour plane with the barcode and stores the
 * result in the shared temporary struct. It returns a download command only for non-sideways
 * command types with bit 256 set. SetSetBitmap must follow: it checks the chosen command structs
 * against the temporary struct, copies that struct into a numbered slot and resets it.
 * GetPrintingCommand later wraps that slot's printing command with the barcode speed command and a
 * fixed trailer.
 */
using System;

using jp.co.mivolix.upos;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	public class SetBitmapEx : SetBitmap
	{
		/// <summary>
		/// Barcode to merge. While it is null or holds no image rows, CheckAndGetImage defers
		/// entirely to the base class. Nothing in this class clears it after use.
		/// </summary>
		BarCodeImageStruct m_BarCodeImageStruct = null;
		public SetBitmapEx()
			: base()
		{
			// Replaces the base class's slots and temporary struct with SetBitmapStructEx
			// instances. This lets the cast in CheckAndGetImage succeed and lets SetSetBitmap take
			// its extended path.
			for (int iLoopCnt = 0; iLoopCnt < m_SetBitmapStruct.Length; iLoopCnt++)
			{
				m_SetBitmapStruct[iLoopCnt] = new SetBitmapStructEx();
				m_SetBitmapStruct[iLoopCnt].Reset();	// All member variables are the initial values.
			}
			m_TempSetBitmapStruct = new SetBitmapStructEx();
		}
		/// <summary>
		/// Must be called before CheckAndGetImage for the barcode to be merged into the next image.
		/// </summary>
		public void SetBarCodeImageStruct(BarCodeImageStruct BarCodeImageStruct)
		{
			m_BarCodeImageStruct = BarCodeImageStruct;
		}
		/// <summary>
		/// Same contract as the base method, but the converted image is united with the barcode
		/// before it is stored. Non-sideways calls validate the parameters and may return a
		/// download command. Sideways calls skip the validation and only store rotated data.
		/// </summary>
		protected override byte[] CheckAndGetImage(int iRegistNum, string strFileName, int iWidth
            , int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, bool bSideway)
		{
			if (m_BarCodeImageStruct == null || m_BarCodeImageStruct.GetImageData() == null || m_BarCodeImageStruct.GetImageData().Length == 0)
			{
				return base.CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, imageCommandStruct, bSideway);
			}

			// iOrgWidth is reworked into the target pixel width. iWidth keeps the caller's value
			// so the later size error can still tell the ASIS case apart.
			int iOrgWidth = iWidth;
			int iImageWidth = 0;
			int iImageHeight = 0;
			int iPrintWidth = 0;
			int iPrintHeight = 0;

			// Check bitmap width
			if (!bSideway)
			{
				// The width must be ASIS or positive, and it may not exceed the paper width.
				if (iOrgWidth != PrinterConst.PTR_BM_ASIS &&
                    iOrgWidth <= 0)
				{
					throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL, 1004
                        , "\"width\" parameter is illegal.");
				}
				if (iOrgWidth > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL, 1004
                        , "\"width\" parameter is illegal.");
				}
				// A negative alignment must be one of the three named position constants. A
				// non-negative alignment is an offset and may not exceed the paper width.
				if (iAlignment < 0)
				{
					if (iAlignment != PrinterConst.PTR_BM_CENTER &&
						iAlignment != PrinterConst.PTR_BM_LEFT &&
						iAlignment != PrinterConst.PTR_BM_RIGHT)
					{
						throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL, 1004
                            , "\"alignment\" parameter is illegal.");
					}
				}
				else
				{
					if (iAlignment > imageDataStruct.GetMaxPaperWidth())
					{
						throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL, 1004
							, "\"alignment\" parameter is illegal.");
					}
				}
			}

			// Check Command information
			if (m_CheckImageFile.GetWidth() == 0)
			{
				// A zero width means no image is loaded yet, so the file is read now. Otherwise
				// the loaded image is kept and only its working info is reset.
				m_CheckImageFile.Clear();
				m_CheckImageFile.CheckFile(strFileName);
			}
			else
			{
				m_CheckImageFile.ResetImageInfo();
			}

			// Set a print width
			if (iOrgWidth == PrinterConst.PTR_BM_ASIS)
			{
				// With ASIS the file's own width is used. It must fit both alone and together with
				// the alignment, and failing here gives the 206 "too big" error rather than an
				// illegal width.
				iOrgWidth = m_CheckImageFile.GetWidth();
				if ((iOrgWidth > imageDataStruct.GetMaxPaperWidth()) ||
					(iOrgWidth + iAlignment > imageDataStruct.GetMaxPaperWidth()))
				{
					throw new PrinterImageException(PrinterConst.JPOS_E_EXTENDED, 206
                        , "This image is too big.");
				}
			}

			// Set Org infomation
			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

			// Conversion image pixel
			if (iOrgWidth > imageCommandStruct.GetWidthScale())
			{
				// A width above the horizontal scale is divided by it, e.g. 400 with scale 2
				// becomes 200 pixels. Integer division drops any remainder.
				iOrgWidth = iOrgWidth / imageCommandStruct.GetWidthScale();
			}
			// When the command type has all bits of 33 set and the function type has its sign bit
			// set, the pixel width is doubled. The print size below is halved in the same case, so
			// the two steps cancel out in printed dots.
			if ((imageCommandStruct.GetCommandType() & 33) == 33 &&
				(imageCommandStruct.GetFunctionType() & int.MinValue) != 0)
			{
				iOrgWidth *= 2;
			}
			float fDPIRatio = imageDataStruct.GetDPIRatio();
			// For sideways images, a DPI ratio other than 1 is inverted and the width is divided
			// by the inverse, e.g. ratio 2.0 gives 0.5 and a width of 200 becomes 400.
			if (fDPIRatio != 1.0f && bSideway)
			{
				fDPIRatio = 1.0f / fDPIRatio;
				if (iOrgWidth > imageCommandStruct.GetWidthScale())
				{
					iOrgWidth = (int)(iOrgWidth / fDPIRatio);
				}
			}
			// The ratio passed to the conversion also carries the scale aspect: the 0.5 above with
			// scales 2 by 1 becomes 1.0.
			fDPIRatio = fDPIRatio * (imageCommandStruct.GetWidthScale() / (float)imageCommandStruct.GetHeightScale());
			m_CheckImageFile.ConvImageToPixels(iOrgWidth, fDPIRatio);
			// From here the image size is in pixels and the print size is pixels times scale, e.g.
			// 200 pixels at scale 2 prints 400, or 200 in the doubled case.
			iImageWidth = m_CheckImageFile.GetWidth();
			iImageHeight = m_CheckImageFile.GetHeight();
			if ((imageCommandStruct.GetCommandType() & 33) == 33 &&
				(imageCommandStruct.GetFunctionType() & int.MinValue) != 0)
			{
				iPrintWidth = iImageWidth * imageCommandStruct.GetWidthScale() / 2;
				iPrintHeight = iImageHeight * imageCommandStruct.GetHeightScale() / 2;
			}
			else
			{
				iPrintWidth = iImageWidth * imageCommandStruct.GetWidthScale();
				iPrintHeight = iImageHeight * imageCommandStruct.GetHeightScale();
			}

			// Convert image color
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());

			#region UniteBarcode

			// Each plane is united with the barcode separately. The custom plane stays null when
			// the file has no second colour.
			byte[][] abyUnitedImageDataPrimary = null;
			byte[][] abyUnitedImageDataCostom = null;

			((SetBitmapStructEx)m_TempSetBitmapStruct).SetUniteDataSpeedCommand(m_BarCodeImageStruct.GetPrintSpeedCommand());
			UnitedBarCodeImage objUnitedBarCodeImage = new UnitedBarCodeImage();
			objUnitedBarCodeImage.UniteImageWithBarcode(
				m_BarCodeImageStruct,								// Barcode information
				m_CheckImageFile.GetPrimaryColorData(),				// Bitmap information
				iAlignment,
				iPrintWidth,										// Maximum width of barcode.
				imageDataStruct.GetMaxPaperWidth()
				);
			abyUnitedImageDataPrimary = objUnitedBarCodeImage.GetUnitedImageData();
			if (m_CheckImageFile.GetCostom1ColorData() != null)
			{
				UnitedBarCodeImage objUnitedBarCodeImage2 = new UnitedBarCodeImage();
				BarCodeImageStruct barCodeImageStruct = new BarCodeImageStruct();
				// The clone shares the barcode's image arrays, so it gets its own blank image of the
				// same size: the barcode is not printed in the spot colour.
				barCodeImageStruct = m_BarCodeImageStruct.Clone() ;
				byte[][] abySpotImageData = new byte[m_BarCodeImageStruct.GetImageData().Length][];
				for (int i = 0; i < abySpotImageData.Length; i++)
				{
					abySpotImageData[i] = new byte[m_BarCodeImageStruct.GetImageData()[i].Length];
				}
				barCodeImageStruct.SetImageData(abySpotImageData);
				objUnitedBarCodeImage2.UniteImageWithBarcode(
					barCodeImageStruct,								// Barcode information
					m_CheckImageFile.GetCostom1ColorData(),			// Bitmap information
					iAlignment,
					iPrintWidth,									// Maximum width of barcode.
					imageDataStruct.GetMaxPaperWidth()
					);
				abyUnitedImageDataCostom = objUnitedBarCodeImage2.GetUnitedImageData();
			}
			else
			{
				abyUnitedImageDataCostom = null;
			}

			// Get united information
			iAlignment = objUnitedBarCodeImage.GetUnitedImageAlignment();
			iPrintWidth = objUnitedBarCodeImage.GetUnitedImageWidth();
			iPrintHeight = objUnitedBarCodeImage.GetUnitedImageHeight();
			iImageWidth = objUnitedBarCodeImage.GetUnitedImageWidth();
			iImageHeight = objUnitedBarCodeImage.GetUnitedImageHeight();
			// Check size of united bitmap
			if (iPrintWidth > imageDataStruct.GetMaxPaperWidth() ||
				(imageDataStruct.GetMaxPaperHeight() != -1 &&
				iPrintHeight > imageDataStruct.GetMaxPaperHeight()))
			{
				// A united image larger than the paper is reported as 206 when the caller asked
				// for ASIS, and as an illegal width otherwise.
				if (iWidth == PrinterConst.PTR_BM_ASIS)
				{
					throw new PrinterImageException(PrinterConst.JPOS_E_EXTENDED, 206
                        , "This image is too big.");
				}
				throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL, 1004
                    , "\"width\" parameter is illegal.");
			}
			// A positive alignment is an offset, so the image plus the offset must still fit the
			// paper width.
			if (iAlignment > 0 && iPrintWidth + iAlignment > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL, 1004
                    , "\"width\" parameter is illegal.");
			}
			// Left maps to offset 0. Center and right become real offsets only when DMA adjustment
			// is on, e.g. paper 512 and width 300 give 106 centred or 212 right-aligned; otherwise
			// the negative constant is stored as it is.
			if (iAlignment == PrinterConst.PTR_BM_LEFT)
			{
				iAlignment = 0;
			}
			else if (objUnitedBarCodeImage.GetUnitedImageAlignment() == PrinterConst.PTR_BM_CENTER)
			{
				if (imageDataStruct.GetAdjustingWithDMA())
				{
					iAlignment = (imageDataStruct.GetMaxPaperWidth() - iPrintWidth) / 2;
				}
			}
			else if (objUnitedBarCodeImage.GetUnitedImageAlignment() == PrinterConst.PTR_BM_RIGHT)
			{
				if (imageDataStruct.GetAdjustingWithDMA())
				{
					iAlignment = imageDataStruct.GetMaxPaperWidth() - iPrintWidth;
				}
			}
			#endregion

			// Stores image information
			if (!bSideway)
			{
                // The command struct gets the print size, while the temporary struct keeps the
                // pixel size that SetSetBitmap later copies into the slot.
                m_TempSetBitmapStruct.SetPrimaryColorData(abyUnitedImageDataPrimary);
				m_TempSetBitmapStruct.SetCustomColorData(abyUnitedImageDataCostom);
				imageCommandStruct.SetImageWidth(iPrintWidth);
				imageCommandStruct.SetImageHeight(iPrintHeight);
				m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);
				m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
				m_TempSetBitmapStruct.SetAlignment(iAlignment);
				m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
				m_TempSetBitmapStruct.SetImageWidth(iImageWidth);
				m_TempSetBitmapStruct.SetImageHeight(iImageHeight);
				imageDataStruct.SetImageHeight(iPrintHeight);
				imageDataStruct.SetImageWidth(iPrintWidth);

				// Only command types with bit 256 set build a download command here. Other types
				// return an empty array and keep the stored image data.
				if ((imageCommandStruct.GetCommandType() & 256)
					== 256)
				{
					// Type 257 yields nothing unless exactly one colour is given.
					if (imageCommandStruct.GetCommandType() == 257 &&
						imageDataStruct.GetColor().Length != 1)
					{
						return new byte[0];
					}

					SidewayPrintImageStruct objSidewayPrintImageStruct = new SidewayPrintImageStruct();
					BaseDownloadImageCommand10 objImageCommand = (BaseDownloadImageCommand10)m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
					if (objImageCommand == null)
					{
						throw new PrinterImageException(-1, "Can not create instance.");
					}
					byte[][] abyAdapterData = abyUnitedImageDataPrimary;
					byte[][] abyAdapterDataCostom = abyUnitedImageDataCostom;
					// Command types with bit 1 set are given both planes converted from raster to
					// column order.
					if ((imageCommandStruct.GetCommandType() & 1)
						== 1)
					{
						abyAdapterData = ConvertImageArray.ConvRasterToColumn(abyAdapterData, iImageWidth, iImageHeight);
						if (abyAdapterDataCostom != null &&
							abyAdapterDataCostom.Length != 0)
						{
							abyAdapterDataCostom = ConvertImageArray.ConvRasterToColumn(abyAdapterDataCostom, iImageWidth, iImageHeight);
						}
					}
					byte[] aby = objImageCommand.GetImageCommand(abyAdapterData, abyAdapterDataCostom
                        , imageCommandStruct, objSidewayPrintImageStruct);
					m_TempSetBitmapStruct.SetSettingCommand(aby);
					m_TempSetBitmapStruct.SetPrintingCommand(objImageCommand.GetPrintingCommand());
					m_TempSetBitmapStruct.SetSidewayPrintImageStruct(objSidewayPrintImageStruct);
					// The checksum is computed over the converted primary plane only.
					m_TempSetBitmapStruct.SetCheckSum(CreateCheckSum(abyAdapterData));
					// The returned array is the same instance stored as the setting command.
					return m_TempSetBitmapStruct.GetSettingCommand();
				}
				return new byte[0];
			}
			// In the sideways case only the rotated-data fields and the sideways command struct
			// are set, using pixel size, and no command is built. The normal command struct is
			// untouched, so a sideways call alone does not satisfy SetSetBitmap.
			m_TempSetBitmapStruct.SetPrimaryColorData90(abyUnitedImageDataPrimary);
			m_TempSetBitmapStruct.SetCostomColorData90(abyUnitedImageDataCostom);
			imageCommandStruct.SetImageWidth(iImageWidth);
			imageCommandStruct.SetImageHeight(iImageHeight);
			m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);

			return new byte[0];
		}
		/// <summary>
		/// Commits the prepared temporary data into slot iRegistNum, numbered 1 to 20 and stored at
		/// index iRegistNum - 1. A temporary struct that is not the extended type goes to the base
		/// logic instead.
		/// </summary>
		public override void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
		{
			if (!(m_TempSetBitmapStruct is SetBitmapStructEx))
			{
				// Call the method of the parent class.
				base.SetSetBitmap(iRegistNum, imageCommandStruct, sidewayImageCommandStruct);
				return;
			}

			// Check parameters
			if (iRegistNum < 1 ||
				iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			if (imageCommandStruct == null)
			{
				throw new IllegalParameterException(1004, "imageCommandStruct");
			}
			if (sidewayImageCommandStruct == null)
			{
				throw new IllegalParameterException(1004, "sidewayImageCommandStruct");
			}
			// A prior non-sideways CheckAndGetImage must have set the command struct; otherwise a
			// -1 error is raised.
			if (m_TempSetBitmapStruct.GetImageCommandStruct() == null)
			{
				throw new PrinterImageException(-1);
			}
			// The scales chosen now must match those used when the image was converted.
			if (m_TempSetBitmapStruct.GetImageCommandStruct().GetWidthScale() !=
				imageCommandStruct.GetWidthScale() ||
				m_TempSetBitmapStruct.GetImageCommandStruct().GetHeightScale() !=
				imageCommandStruct.GetHeightScale())
			{
				throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL);
			}
			// For data built for a bit-256 type, a different type is allowed only if it lacks bit
			// 256, and then the prebuilt commands are dropped. The same type keeps its commands
			// and frees the image data.
			if ((m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() & 256) ==
				256)
			{
				if (m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() !=
					imageCommandStruct.GetCommandType())
				{
					if ((imageCommandStruct.GetCommandType() & 256) ==
						256)
					{
						// Does not match the definition of SETBITMAP (Normal or sideway)
						throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL);
					}
					m_TempSetBitmapStruct.SetSettingCommand(null);
					m_TempSetBitmapStruct.SetPrintingCommand(null);
					m_TempSetBitmapStruct.SetSidewayPrintImageStruct(null);
				}
				else
				{
					// Intelligent compress mode. Create printing command when only printing command exists and
					// synchronize reset problem with PrintingCommand of SidewayPrintImageStruct.
					if ((imageCommandStruct.GetCommandType() & 768) ==
						768)
					{
						// With bits 768 set, the printing command is rebuilt from the new struct
						// and the setting command is cleared.
						BaseNVDownloadImageCommand10 objNVDownloadImageCommand = (BaseNVDownloadImageCommand10)m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
						if (objNVDownloadImageCommand == null)
						{
							throw new PrinterImageException(-1, "Can not create instance.");
						}
						m_TempSetBitmapStruct.SetPrintingCommand(objNVDownloadImageCommand.GetPrintingCommand(imageCommandStruct));		// (*1)
						m_TempSetBitmapStruct.GetSidewayPrintImageStruct().SetPrintingCommand(m_TempSetBitmapStruct.GetPrintingCommand());	// Adjust with (*1)
						m_TempSetBitmapStruct.SetSettingCommand(null);
					}
					m_TempSetBitmapStruct.SetPrimaryColorData(null);							// If setting is identical, image data is unnecessary. (For memory)
					m_TempSetBitmapStruct.SetCustomColorData(null);
				}
			}
			else
			{
				// Types without bit 256 must match exactly.
				if (m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() !=
					imageCommandStruct.GetCommandType())
				{
					throw new PrinterImageException(PrinterConst.JPOS_E_ILLEGAL);
				}
			}

			// The slot receives a deep copy carrying clones of the passed command structs, sized
			// to the stored pixel dimensions. A sideways struct already set by CheckAndGetImage is
			// kept rather than replaced.
			SetBitmapStructEx objSetBitmapStruct = (SetBitmapStructEx)m_TempSetBitmapStruct.Clone();
			objSetBitmapStruct.SetImageCommandStruct((ImageCommandStruct)imageCommandStruct.Clone());
			objSetBitmapStruct.GetImageCommandStruct().SetImageHeight(objSetBitmapStruct.GetImageHeight());
			objSetBitmapStruct.GetImageCommandStruct().SetImageWidth(objSetBitmapStruct.GetImageWidth());
			if (m_TempSetBitmapStruct.GetSidewayImageCommandStruct() == null)
			{
				objSetBitmapStruct.SetSidewayImageCommandStruct((ImageCommandStruct)sidewayImageCommandStruct.Clone());
				objSetBitmapStruct.GetSidewayImageCommandStruct().SetImageHeight(objSetBitmapStruct.GetImageHeight());
				objSetBitmapStruct.GetSidewayImageCommandStruct().SetImageWidth(objSetBitmapStruct.GetImageWidth());
			}
			if (((SetBitmapStructEx)m_TempSetBitmapStruct).GetUniteDataSpeedCommand() != null)
			{
				objSetBitmapStruct.SetUniteDataSpeedCommand((byte[])((SetBitmapStructEx)m_TempSetBitmapStruct).GetUniteDataSpeedCommand().Clone());
			}
			m_SetBitmapStruct[iRegistNum - 1] = objSetBitmapStruct;
			// After the reset, each registration needs a fresh CheckAndGetImage.
			m_TempSetBitmapStruct.Reset();
		}


		/// <summary>
		/// Indexes slot iRegistNum - 1, so iRegistNum must fall within the slot array. Slots
		/// without a speed command return the base result. Otherwise the result is the speed
		/// command, then the base printing command, then the seven-byte trailer, e.g. 5 and 10
		/// bytes give 22 bytes with the trailer at offset 15.
		/// </summary>
		public override byte[] GetPrintingCommand(int iRegistNum, int iRotateMode)
		{
			SetBitmapStruct objSetBitmapStruct = m_SetBitmapStruct[iRegistNum - 1];
			if (!(objSetBitmapStruct is SetBitmapStructEx) || ((SetBitmapStructEx)objSetBitmapStruct).GetUniteDataSpeedCommand() == null)
			{
				return base.GetPrintingCommand(iRegistNum, iRotateMode);
			}

			byte[] PrintingCommand = base.GetPrintingCommand(iRegistNum, iRotateMode);
            
/* 印刷コマンド作成 */
			byte[] abyDataSpeedCommand = ((SetBitmapStructEx)objSetBitmapStruct).GetUniteDataSpeedCommand();
			
			byte[] uniteCommand = new byte[] { 0x1d, // GS
				                               0x28, // (
					                           0x4b, // K
					                           0x02, 
					                           0x00, 
					                           0x32, 
					                           0x00 };

			byte[] abyPrintingCommand = new byte[(abyDataSpeedCommand.Length + PrintingCommand.Length + uniteCommand.Length)];

			Buffer.BlockCopy(abyDataSpeedCommand, 0, abyPrintingCommand, 0, abyDataSpeedCommand.Length);
			Buffer.BlockCopy(PrintingCommand, 0, abyPrintingCommand, abyDataSpeedCommand.Length, PrintingCommand.Length);
			Buffer.BlockCopy(uniteCommand, 0, abyPrintingCommand, abyDataSpeedCommand.Length + PrintingCommand.Length, uniteCommand.Length);

			return abyPrintingCommand;
		}
	}
}
