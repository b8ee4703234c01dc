/*
 * Loads an image file, converts it to printer pixel data and keeps the result in one of 20
 * numbered registration slots, from which it later builds the bytes that print it. The steps run
 * in a fixed order. SetClassNameStruct must first create the image checker and command factory.
 * CheckImage then loads, scales, colour-reduces and validates the image into a single staging
 * struct, and for some command types it also builds a download command at that point. SetSetBitmap
 * commits a copy of the staging struct into a slot and resets the staging struct.
 * GetPrintingCommand, GetSidewayPrintImageStruct and GetPageModeImageStruct then read a slot and
 * build output, passing intermediate results through the shared m_SidewayImageStruct field and the
 * page-mode fields.
 */
using jp.co.mivolix.uposcommon;
using System;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image
{
	/// <summary>
	/// Holds the registration slots, the staging struct and the helper objects that load images and
	/// build commands.
	/// </summary>
	public class SetBitmap : BaseSetBitmap
	{
		/// <summary>
		/// Slot for registration number n is at index n-1, so every public method rejects numbers
		/// outside 1..20 before indexing. The constructor fills every element, so a slot is never
		/// null; an empty slot is one whose GetImageCommandStruct() is null.
		/// </summary>
		protected SetBitmapStruct[] m_SetBitmapStruct = new SetBitmapStruct[20];

		/// <summary>
		/// Filled by CheckImage/CheckAndGetImage and consumed by SetSetBitmap, which copies it into
		/// a slot and then resets it.
		/// </summary>
		protected SetBitmapStruct m_TempSetBitmapStruct = new SetBitmapStruct();

		/// <summary>
		/// Created by SetClassNameStruct. It keeps the loaded image between calls; a width of 0 is
		/// taken to mean no image is loaded yet.
		/// </summary>
		protected BaseCheckImageFile m_CheckImageFile;

		/// <summary>
		/// Created by SetClassNameStruct; gives the command builder for a command type.
		/// </summary>
		protected ImageCommandFactory m_ImageCommandFactory;

		/// <summary>
		/// Written as a side effect by CreateCommand and CreatePageModeImageStruct, and read back
		/// by GetSidewayPrintImageStruct and CreatePageModeImageStruct.
		/// </summary>
		protected SidewayPrintImageStruct m_SidewayImageStruct;

		/// <summary>
		/// When true, CreateCommand takes the sideways path (90 data, alignment 0) whatever rotate
		/// mode it is given.
		/// </summary>
		protected bool m_bUseSidewayCommand;

		/// <summary>
		/// True only while GetPageModeImageStruct is running; CreateCommand then resolves alignment
		/// through AdjustPageModeAlignment and hands it to the builder as a horizontal position.
		/// </summary>
		protected bool m_bPageModeCommandCreate;

		/// <summary>
		/// Alignment and paper width supplied to GetPageModeImageStruct, used by
		/// AdjustPageModeAlignment for -1, -2 and -3.
		/// </summary>
		protected int m_iPageModeAlignment;

		protected int m_iPageModeWidth;

		public SetBitmap()
		{
			for (int i = 0; i < this.m_SetBitmapStruct.Length; i++)
			{
				this.m_SetBitmapStruct[i] = new SetBitmapStruct();
				this.m_SetBitmapStruct[i].Reset();
			}
		}

		/// <summary>
		/// Uses the same struct for the sideways copy.
		/// </summary>
		public virtual void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct)
		{
			this.SetSetBitmap(iRegistNum, imageCommandStruct, imageCommandStruct);
		}

		/// <summary>
		/// Commits the staged image to slot iRegistNum. It requires a preceding CheckImage call,
		/// because the staging struct is reset at the end of this method. The caller's struct must
		/// use the same width and height scales as the staged one, since the pixel data was
		/// converted with those scales.
		/// </summary>
		public virtual void SetSetBitmap(int iRegistNum, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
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
			if (this.m_TempSetBitmapStruct.GetImageCommandStruct() == null)
			{
				throw new PrinterImageException(-1);
			}
			if (this.m_TempSetBitmapStruct.GetImageCommandStruct().GetWidthScale() != imageCommandStruct.GetWidthScale() || this.m_TempSetBitmapStruct.GetImageCommandStruct().GetHeightScale() != imageCommandStruct.GetHeightScale())
			{
				throw new PrinterImageException(106);
			}
			// Staged command types with bit 256 set have commands already built. A different type
			// may still be committed, but only if it does not also carry bit 256; the prebuilt
			// commands are then dropped, so CreateCommand builds output from pixel data at print
			// time.
			if ((this.m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() & 256) == 256)
			{
				if (this.m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType())
				{
					if ((imageCommandStruct.GetCommandType() & 256) == 256)
					{
						throw new PrinterImageException(106);
					}
					this.m_TempSetBitmapStruct.SetSettingCommand(null);
					this.m_TempSetBitmapStruct.SetPrintingCommand(null);
					this.m_TempSetBitmapStruct.SetSidewayPrintImageStruct(null);
				}
				else
				{
					// Same type with both 768 bits set: the printing command is rebuilt from the
					// caller's struct, and the sideways struct shares that command. This assumes
					// CheckAndGetImage stored a sideways struct.
					if ((imageCommandStruct.GetCommandType() & 768) == 768)
					{
						BaseNVDownloadImageCommand10 baseNVDownloadImageCommand = (BaseNVDownloadImageCommand10)this.m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
						if (baseNVDownloadImageCommand == null)
						{
							throw new PrinterImageException(-1, "Can not create instance.");
						}
						this.m_TempSetBitmapStruct.SetPrintingCommand(baseNVDownloadImageCommand.GetPrintingCommand(imageCommandStruct));
						this.m_TempSetBitmapStruct.GetSidewayPrintImageStruct().SetPrintingCommand(this.m_TempSetBitmapStruct.GetPrintingCommand());
						this.m_TempSetBitmapStruct.SetSettingCommand(null);
					}
					// Pixel data is not kept for these types, because they print from the stored
					// command bytes.
					this.m_TempSetBitmapStruct.SetPrimaryColorData(null);
					this.m_TempSetBitmapStruct.SetCustomColorData(null);
				}
			}
			else if (this.m_TempSetBitmapStruct.GetImageCommandStruct().GetCommandType() != imageCommandStruct.GetCommandType())
			{
				throw new PrinterImageException(106);
			}
			// Clones keep the slot independent of the staging struct, which is reset below. Image
			// dimensions always come from the staged conversion, not from the caller's struct.
			SetBitmapStruct setBitmapStruct = (SetBitmapStruct)this.m_TempSetBitmapStruct.Clone();
			setBitmapStruct.SetImageCommandStruct((ImageCommandStruct)imageCommandStruct.Clone());
			setBitmapStruct.GetImageCommandStruct().SetImageHeight(setBitmapStruct.GetImageHeight());
			setBitmapStruct.GetImageCommandStruct().SetImageWidth(setBitmapStruct.GetImageWidth());
			// The sideways struct is taken from the argument only when CheckImage did not already
			// produce one, that is when there was no sideways pass. It reuses the primary
			// dimensions.
			if (this.m_TempSetBitmapStruct.GetSidewayImageCommandStruct() == null)
			{
				setBitmapStruct.SetSidewayImageCommandStruct((ImageCommandStruct)sidewayImageCommandStruct.Clone());
				setBitmapStruct.GetSidewayImageCommandStruct().SetImageHeight(setBitmapStruct.GetImageHeight());
				setBitmapStruct.GetSidewayImageCommandStruct().SetImageWidth(setBitmapStruct.GetImageWidth());
			}
			// Overwrites whatever the slot held. Because of the reset, a second SetSetBitmap with
			// no new CheckImage fails on the null check above.
			this.m_SetBitmapStruct[iRegistNum - 1] = setBitmapStruct;
			this.m_TempSetBitmapStruct.Reset();
		}

		/// <summary>
		/// Creates the image checker and command factory from type names by reflection. An empty or
		/// null assembly name resolves the bare type name; otherwise "name,assembly" is used. Each
		/// type needs a public parameterless constructor. If anything fails, both fields are set to
		/// null before rethrowing, so CheckImage later reports that it was not initialized.
		/// </summary>
		public virtual void SetClassNameStruct(ImageClassNameStruct classNameStruct)
		{
			try
			{
				if (classNameStruct.GetCheckImageFileClassAssemName() == null || classNameStruct.GetCheckImageFileClassAssemName().Equals(""))
				{
					Type type = Type.GetType(classNameStruct.GetCheckImageFileClassName());
					System.Reflection.ConstructorInfo[] constructors = type.GetConstructors();
					Type[] types = new Type[0];
					constructors[0].GetParameters();
					this.m_CheckImageFile = (BaseCheckImageFile)type.GetConstructor(types).Invoke(new object[0]);
				}
				else
				{
					Type type = Type.GetType(classNameStruct.GetCheckImageFileClassName() + "," + classNameStruct.GetCheckImageFileClassAssemName());
					this.m_CheckImageFile = (BaseCheckImageFile)Activator.CreateInstance(type, new object[0]);
				}
				if (classNameStruct.GetCommandFactoryClassAssemName() == null || classNameStruct.GetCommandFactoryClassAssemName().Equals(""))
				{
					Type type = Type.GetType(classNameStruct.GetCommandFactoryClassName());
					System.Reflection.ConstructorInfo[] constructors = type.GetConstructors();
					Type[] types = new Type[0];
					constructors[0].GetParameters();
					this.m_ImageCommandFactory = (ImageCommandFactory)type.GetConstructor(types).Invoke(new object[0]);
				}
				else
				{
					Type type = Type.GetType(classNameStruct.GetCommandFactoryClassName() + "," + classNameStruct.GetCommandFactoryClassAssemName());
					this.m_ImageCommandFactory = (ImageCommandFactory)Activator.CreateInstance(type, new object[0]);
				}
			}
			catch (Exception ex)
			{
				this.m_CheckImageFile = null;
				this.m_ImageCommandFactory = null;
				throw ex;
			}
		}

		/// <summary>
		/// Returns the checksum that CheckAndGetImage stored for the staged image; -1 only if the
		/// staging field is null.
		/// </summary>
		public virtual int GetCheckSum()
		{
			int result = -1;
			if (this.m_TempSetBitmapStruct != null)
			{
				result = this.m_TempSetBitmapStruct.GetCheckSum();
			}
			return result;
		}

		/// <summary>
		/// Any failure in creating or casting the builder, including a null factory, is swallowed
		/// and gives an empty array.
		/// </summary>
		public virtual byte[] GetCheckFreeSizeCommand(int iCommandType)
		{
			byte[] result = new byte[0];
			BaseDownloadImageCommand10 baseDownloadImageCommand = null;
			try
			{
				baseDownloadImageCommand = (BaseDownloadImageCommand10)this.m_ImageCommandFactory.Create(iCommandType);
			}
			catch (Exception)
			{
			}
			if (baseDownloadImageCommand != null)
			{
				result = baseDownloadImageCommand.GetCheckFreeSizeCommand(iCommandType);
			}
			return result;
		}

		/// <summary>
		/// Discards the cached image so the next CheckAndGetImage reads the file again.
		/// </summary>
		public virtual void ClearImageData()
		{
			if (this.m_CheckImageFile != null)
			{
				this.m_CheckImageFile.Clear();
			}
		}

		public virtual byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			return this.CheckImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, imageCommandStruct, null);
		}

		/// <summary>
		/// Validates the arguments and converts the image into the staging struct. It returns any
		/// setting command built for it, or an empty array. A second, sideways pass runs when a
		/// sideways struct is given, or when the DPI ratio is not 1.
		/// </summary>
		public virtual byte[] CheckImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, ImageCommandStruct sidewayImageCommandStruct)
		{
			if (imageDataStruct == null)
			{
				throw new IllegalParameterException(1004, "imageDataStruct");
			}
			if (imageCommandStruct == null)
			{
				throw new IllegalParameterException(1004, "imageCommandStruct");
			}
			// Works on clones; the caller's struct only receives the converted width and height
			// (below).
			ImageCommandStruct clone = (ImageCommandStruct)imageCommandStruct.Clone();
			ImageCommandStruct sidewayClone = null;
			if (sidewayImageCommandStruct != null)
			{
				sidewayClone = (ImageCommandStruct)sidewayImageCommandStruct.Clone();
			}
			else if (imageDataStruct.GetDPIRatio() != 1f)
			{
				sidewayClone = (ImageCommandStruct)imageCommandStruct.Clone();
			}
			if (this.m_CheckImageFile == null || this.m_ImageCommandFactory == null)
			{
				throw new PrinterImageException(-1, "Was not initialized.");
			}
			// An invalid number also clears the staging struct, so a following SetSetBitmap fails.
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				this.m_TempSetBitmapStruct.Reset();
				throw new PrinterImageException(106, 1004, "\"bitmapNumber\" parameter is illegal.");
			}
			// An empty file name clears both the slot and the staging struct, and acts as a way to
			// unregister a number.
			if (strFileName == null || strFileName.Length == 0)
			{
				this.m_TempSetBitmapStruct.Reset();
				this.m_SetBitmapStruct[iRegistNum - 1].Reset();
				return new byte[0];
			}
			// The cached image is reused only for the same file name. The comparison has to come
			// before Reset below.
			if (!this.m_TempSetBitmapStruct.GetFileName().Equals(strFileName))
			{
				this.ClearImageData();
			}
			this.m_TempSetBitmapStruct.Reset();
			byte[] result = this.CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, clone, false);
			imageCommandStruct.SetImageWidth(clone.GetImageWidth());
			imageCommandStruct.SetImageHeight(clone.GetImageHeight());
			if (sidewayClone == null)
			{
				return result;
			}
			// The sideways pass writes only the 90 data and the sideways struct into the staging
			// struct; its return value is discarded.
			this.CheckAndGetImage(iRegistNum, strFileName, iWidth, iAlignment, imageDataStruct, sidewayClone, true);
			return result;
		}

		/// <summary>
		/// Does one conversion pass. The primary pass validates width and alignment, converts the
		/// image and fills the staging struct; for types with bit 256 it also builds the download
		/// command. The sideways pass skips validation, converts with an inverted DPI ratio and
		/// stores only rotated data.
		/// </summary>
		protected virtual byte[] CheckAndGetImage(int iRegistNum, string strFileName, int iWidth, int iAlignment, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct, bool bSideway)
		{
			int width = iWidth;
			int imageWidth = 0;
			int imageHeight = 0;
			int printWidth = 0;
			int printHeight = 0;
			if (!bSideway)
			{
				// -11 means "use the image's own width". Any other value of 0 or below is
				// rejected, as are values wider than the paper. Alignment must be -1, -2, -3 or a
				// dot offset within the paper.
				if (width != -11 && width <= 0)
				{
					throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
				}
				if (width > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
				}
				if (iAlignment < 0)
				{
					if (iAlignment != -1 && iAlignment != -2 && iAlignment != -3)
					{
						throw new PrinterImageException(106, 1004, "\"alignment\" parameter is illegal.");
					}
				}
				else if (iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, 1004, "\"alignment\" parameter is illegal.");
				}
			}
			// A width of 0 means nothing is cached, so the file is read; otherwise the cached
			// image is reused after ResetImageInfo.
			if (this.m_CheckImageFile.GetWidth() == 0)
			{
				this.m_CheckImageFile.Clear();
				this.m_CheckImageFile.CheckFile(strFileName);
			}
			else
			{
				this.m_CheckImageFile.ResetImageInfo();
			}
			// For example, an image 300 wide on 576-dot paper with alignment 100 passes (400 ≤
			// 576); with alignment 300 it fails.
			if (width == -11)
			{
				width = this.m_CheckImageFile.GetWidth();
				if (width > imageDataStruct.GetMaxPaperWidth() || width + iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(114, 206, "This image is too big.");
				}
			}
			// Records the size before ConvImageToPixels changes it.
			imageDataStruct.SetOrgImageHeight(this.m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(this.m_CheckImageFile.GetWidth());
			// Turns the dot width into a pixel count before scaling: width 400 at scale 2 converts
			// to 200 pixels. It is skipped when width ≤ scale, so the result never drops to 0.
			if (width > imageCommandStruct.GetWidthScale())
			{
				width /= imageCommandStruct.GetWidthScale();
			}
			// For this flag combination the width is doubled here and the print size is halved
			// below, so the two cancel out in the bounds check.
			if ((imageCommandStruct.GetCommandType() & 33) == 33 && (imageCommandStruct.GetFunctionType() & -2147483648) != 0)
			{
				width *= 2;
			}
			float dprratio = imageDataStruct.GetDPIRatio();
			// The sideways pass inverts the ratio: a ratio of 2 becomes 0.5, and a width of 200
			// becomes 400. The ratio is then multiplied by widthScale/heightScale; scales of 2 and
			// 1 give a factor of 2.
			if (dprratio != 1f & bSideway)
			{
				dprratio = 1f / dprratio;
				if (width > imageCommandStruct.GetWidthScale())
				{
					width = (int)(width / dprratio);
				}
			}
			dprratio *= imageCommandStruct.GetWidthScale() / (float)imageCommandStruct.GetHeightScale();
			// After conversion, GetWidth/GetHeight report the converted pixel size; multiplying by
			// the scales gives printed dots.
			this.m_CheckImageFile.ConvImageToPixels(width, dprratio);
			imageWidth = this.m_CheckImageFile.GetWidth();
			imageHeight = this.m_CheckImageFile.GetHeight();
			printWidth = imageWidth * imageCommandStruct.GetWidthScale();
			printHeight = imageHeight * imageCommandStruct.GetHeightScale();
			if ((imageCommandStruct.GetCommandType() & 33) == 33 && (imageCommandStruct.GetFunctionType() & -2147483648) != 0)
			{
				printWidth /= 2;
				printHeight /= 2;
			}
			// A maximum height of -1 means unlimited. The error reported depends on whether the
			// caller asked for the image's own width (-11).
			if (printWidth > imageDataStruct.GetMaxPaperWidth() || (imageDataStruct.GetMaxPaperHeight() != -1 && printHeight > imageDataStruct.GetMaxPaperHeight()))
			{
				if (iWidth == -11)
				{
					throw new PrinterImageException(114, 206, "This image is too big.");
				}
				throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
			}
			else
			{
				if (iAlignment > 0 && printWidth + iAlignment > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(106, 1004, "\"width\" parameter is illegal.");
				}
				// -1 becomes 0. -2 and -3 become dot offsets only with AdjustingWithDMA: 576-dot
				// paper and a 400-dot image give 88 for -2 and 176 for -3. Otherwise they stay
				// negative for CreateCommand and SetAlignmentCommand.
				if (iAlignment == -1)
				{
					iAlignment = 0;
				}
				else if (iAlignment == -2)
				{
					if (imageDataStruct.GetAdjustingWithDMA())
					{
						iAlignment = (imageDataStruct.GetMaxPaperWidth() - printWidth) / 2;
					}
				}
				else if (iAlignment == -3 && imageDataStruct.GetAdjustingWithDMA())
				{
					iAlignment = imageDataStruct.GetMaxPaperWidth() - printWidth;
				}
				// Colour reduction must run before the colour planes are read below.
				this.m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());
				if (!bSideway)
				{
					this.m_TempSetBitmapStruct.SetPrimaryColorData(this.m_CheckImageFile.GetPrimaryColorData());
					this.m_TempSetBitmapStruct.SetCustomColorData(this.m_CheckImageFile.GetCostom1ColorData());
					imageCommandStruct.SetImageWidth(imageWidth);
					imageCommandStruct.SetImageHeight(imageHeight);
					this.m_TempSetBitmapStruct.SetImageCommandStruct(imageCommandStruct);
					this.m_TempSetBitmapStruct.SetAdjustingWithDMA(imageDataStruct.GetAdjustingWithDMA());
					this.m_TempSetBitmapStruct.SetAlignment(iAlignment);
					this.m_TempSetBitmapStruct.SetMaxPaperWidth(imageDataStruct.GetMaxPaperWidth());
					this.m_TempSetBitmapStruct.SetImageWidth(imageWidth);
					this.m_TempSetBitmapStruct.SetImageHeight(imageHeight);
					// The caller's data struct receives the printed size in dots, scales included.
					imageDataStruct.SetImageHeight(printHeight);
					imageDataStruct.SetImageWidth(printWidth);
					// Types with bit 256 get their commands built now. Type 257 with more than one
					// colour returns an empty array without building a command.
					if ((imageCommandStruct.GetCommandType() & 256) == 256)
					{
						if (imageCommandStruct.GetCommandType() == 257 && imageDataStruct.GetColor().Length != 1)
						{
							return new byte[0];
						}
						SidewayPrintImageStruct sidewayPrintImageStruct = new SidewayPrintImageStruct();
						BaseDownloadImageCommand10 baseDownloadImageCommand = (BaseDownloadImageCommand10)this.m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
						if (baseDownloadImageCommand == null)
						{
							throw new PrinterImageException(-1, "Can not create instance.");
						}
						byte[][] primaryColorData = this.m_CheckImageFile.GetPrimaryColorData();
						byte[][] customColorData = this.m_CheckImageFile.GetCostom1ColorData();
						// Bit 1 means column-ordered data, so the raster planes are converted
						// before the builder sees them; the checksum is also taken from the
						// converted planes.
						if ((imageCommandStruct.GetCommandType() & 1) == 1)
						{
							primaryColorData = ConvertImageArray.ConvRasterToColumn(primaryColorData, imageWidth, imageHeight);
							if (customColorData != null && customColorData.Length != 0)
							{
								customColorData = ConvertImageArray.ConvRasterToColumn(customColorData, imageWidth, imageHeight);
							}
						}
						// The setting command is returned to the caller, while the printing
						// command stays in the staging struct for GetPrintingCommand.
						this.m_TempSetBitmapStruct.SetSettingCommand(baseDownloadImageCommand.GetImageCommand(primaryColorData, customColorData, imageCommandStruct, sidewayPrintImageStruct));
						this.m_TempSetBitmapStruct.SetPrintingCommand(baseDownloadImageCommand.GetPrintingCommand());
						this.m_TempSetBitmapStruct.SetSidewayPrintImageStruct(sidewayPrintImageStruct);
						this.m_TempSetBitmapStruct.SetCheckSum(this.CreateCheckSum(primaryColorData));
						return this.m_TempSetBitmapStruct.GetSettingCommand();
					}
					// Other types have no setting command; CreateCommand builds their bytes when
					// printing.
					return new byte[0];
				}
				else
				{
					this.m_TempSetBitmapStruct.SetPrimaryColorData90(this.m_CheckImageFile.GetPrimaryColorData());
					this.m_TempSetBitmapStruct.SetCostomColorData90(this.m_CheckImageFile.GetCostom1ColorData());
					imageCommandStruct.SetImageWidth(imageWidth);
					imageCommandStruct.SetImageHeight(imageHeight);
					this.m_TempSetBitmapStruct.SetSidewayImageCommandStruct(imageCommandStruct);
					return new byte[0];
				}
			}
		}

		/// <summary>
		/// Only slots whose type has bit 256 hold a setting command; empty slots and other types
		/// give an empty array.
		/// </summary>
		public virtual byte[] GetSettingCommand(int iRegistNum)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			if (this.m_SetBitmapStruct[iRegistNum - 1].GetImageCommandStruct() == null)
			{
				return new byte[0];
			}
			if ((this.m_SetBitmapStruct[iRegistNum - 1].GetImageCommandStruct().GetCommandType() & 256) != 256)
			{
				return new byte[0];
			}
			return this.m_SetBitmapStruct[iRegistNum - 1].GetSettingCommand();
		}

		/// <summary>
		/// Builds the bytes that print slot iRegistNum. Sideways modes 257 and 258 are rejected
		/// here and belong to GetSidewayPrintImageStruct. Types with bit 256 wrap the stored
		/// printing command in alignment set and reset bytes; others are built from pixel data.
		/// </summary>
		public virtual byte[] GetPrintingCommand(int iRegistNum, int iRotateMode)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			if (iRotateMode == 257 || iRotateMode == 258)
			{
				throw new IllegalParameterException(1004, "iRotateMode");
			}
			SetBitmapStruct setBitmapStruct = this.m_SetBitmapStruct[iRegistNum - 1];
			if (setBitmapStruct.GetImageCommandStruct() == null)
			{
				return new byte[0];
			}
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			if ((setBitmapStruct.GetImageCommandStruct().GetCommandType() & 256) == 256)
			{
				try
				{
					int alignment = this.m_SetBitmapStruct[iRegistNum - 1].GetAlignment();
					byte[] alignmentCommand = this.SetAlignmentCommand(alignment);
					memoryStream.Write(alignmentCommand, 0, alignmentCommand.Length);
					byte[] printingCommand = setBitmapStruct.GetPrintingCommand();
					memoryStream.Write(printingCommand, 0, printingCommand.Length);
					byte[] resetCommand = this.ResetAlignmentCommand(alignment);
					memoryStream.Write(resetCommand, 0, resetCommand.Length);
				}
				catch (Exception)
				{
					memoryStream.Flush();
				}
				return memoryStream.ToArray();
			}
			// A clone is passed because CreateCommand can change the scales and dimensions of the
			// struct it receives.
			return this.CreateCommand(setBitmapStruct, (ImageCommandStruct)setBitmapStruct.GetImageCommandStruct().Clone(), iRotateMode);
		}

		/// <summary>
		/// Returns sideways print details for modes 257/258, or null when the slot has no sideways
		/// struct. A prebuilt struct is cloned and given the stored printing command. Otherwise
		/// CreateCommand runs only for its side effect of filling m_SidewayImageStruct; its bytes
		/// are discarded, and on failure the field is left null.
		/// </summary>
		public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct(int iRegistNum, int iRotateMode)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			if (iRotateMode != 257 && iRotateMode != 258)
			{
				throw new IllegalParameterException(1004, "iRotateMode");
			}
			SetBitmapStruct setBitmapStruct = this.m_SetBitmapStruct[iRegistNum - 1];
			if (setBitmapStruct.GetSidewayImageCommandStruct() == null)
			{
				return null;
			}
			this.m_SidewayImageStruct = setBitmapStruct.GetSidewayPrintImageStruct();
			if (this.m_SidewayImageStruct != null)
			{
				this.m_SidewayImageStruct = (SidewayPrintImageStruct)this.m_SidewayImageStruct.Clone();
				this.m_SidewayImageStruct.SetPrintingCommand(setBitmapStruct.GetPrintingCommand());
			}
			else
			{
				this.CreateCommand(setBitmapStruct, (ImageCommandStruct)setBitmapStruct.GetSidewayImageCommandStruct().Clone(), iRotateMode);
			}
			return this.m_SidewayImageStruct;
		}

		/// <summary>
		/// Returns the slot object itself, not a copy, and only when it has a sideways struct.
		/// </summary>
		public virtual SetBitmapStruct GetSetImageStruct(int iRegistNum)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			SetBitmapStruct setBitmapStruct = this.m_SetBitmapStruct[iRegistNum - 1];
			if (setBitmapStruct.GetSidewayImageCommandStruct() == null)
			{
				return null;
			}
			return setBitmapStruct;
		}

		/// <summary>
		/// Maps direction 1 or 3 to normal printing, 2 to mode 258 and 4 to mode 257. It falls back
		/// to the normal struct when the sideways one is missing or cannot be used in page mode. It
		/// returns null when the chosen struct neither has bit 256 nor supports page mode.
		/// </summary>
		public virtual PageModeImageStruct GetPageModeImageStruct(int iRegistNum, int iDirection, int iAlignment, int iMaxWidth)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			int rotateMode = iDirection;
			bool bSideway = false;
			switch (iDirection)
			{
			case 1:
				rotateMode = 1;
				bSideway = false;
				break;
			case 2:
				rotateMode = 258;
				bSideway = true;
				break;
			case 3:
				rotateMode = 1;
				bSideway = false;
				break;
			case 4:
				rotateMode = 257;
				bSideway = true;
				break;
			default:
				throw new IllegalParameterException(1004, "iRotateMode");
			}
			SetBitmapStruct setBitmapStruct = this.m_SetBitmapStruct[iRegistNum - 1];
			ImageCommandStruct imageCommandStruct = null;
			if (bSideway)
			{
				imageCommandStruct = setBitmapStruct.GetSidewayImageCommandStruct();
				if (imageCommandStruct == null)
				{
					bSideway = false;
				}
				else if ((imageCommandStruct.GetCommandType() & 256) != 256 && !imageCommandStruct.GetPageMode())
				{
					bSideway = false;
				}
			}
			if (!bSideway)
			{
				imageCommandStruct = setBitmapStruct.GetImageCommandStruct();
				if (imageCommandStruct == null)
				{
					return null;
				}
				if ((imageCommandStruct.GetCommandType() & 256) != 256 && !imageCommandStruct.GetPageMode())
				{
					return null;
				}
			}
			this.m_iPageModeAlignment = iAlignment;
			this.m_iPageModeWidth = iMaxWidth;
			PageModeImageStruct result;
			try
			{
				// The flag is cleared in finally, so an exception cannot leave later CreateCommand
				// calls in page-mode behaviour.
				this.m_bPageModeCommandCreate = true;
				result = this.CreatePageModeImageStruct(setBitmapStruct, imageCommandStruct, rotateMode);
			}
			finally
			{
				this.m_bPageModeCommandCreate = false;
			}
			return result;
		}

		/// <summary>
		/// -1 takes the page-mode alignment, -3 aligns to the right edge and -2 centres; other
		/// values pass through. For example, a page width of 512 and an image of 300 give 212 for
		/// -3 and 106 for -2.
		/// </summary>
		protected virtual int AdjustPageModeAlignment(int iSetBitmapAlignment, int iImageWidth)
		{
			int result = iSetBitmapAlignment;
			if (result == -1)
			{
				result = this.m_iPageModeAlignment;
			}
			else if (result == -3)
			{
				result = this.m_iPageModeWidth - iImageWidth;
			}
			else if (result == -2)
			{
				result = (this.m_iPageModeWidth - iImageWidth) / 2;
			}
			return result;
		}

		/// <summary>
		/// Types with bit 256 use a horizontal-position prefix plus the stored printing command;
		/// others go through CreateCommand, which in page mode creates a fresh
		/// m_SidewayImageStruct. The result copies its fields from that sideways struct when
		/// present, otherwise from the command struct.
		/// </summary>
		protected virtual PageModeImageStruct CreatePageModeImageStruct(SetBitmapStruct objBitmapStruct, ImageCommandStruct objImageCommandStruct, int iDirection)
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			byte[] printingCommand = null;
			if ((objImageCommandStruct.GetCommandType() & 256) == 256)
			{
				this.m_SidewayImageStruct = objBitmapStruct.GetSidewayPrintImageStruct();
				try
				{
					int alignment = this.AdjustPageModeAlignment(objBitmapStruct.GetAlignment(), objBitmapStruct.GetImageWidth() * objImageCommandStruct.GetWidthScale());
					byte[] positionCommand = this.SetHorizontalPositionCommand(alignment);
					memoryStream.Write(positionCommand, 0, positionCommand.Length);
					memoryStream.Write(objBitmapStruct.GetPrintingCommand(), 0, objBitmapStruct.GetPrintingCommand().Length);
				}
				catch (Exception)
				{
					// On failure the stream is emptied, so no partial command is returned.
					memoryStream.Position = 0L;
					memoryStream.SetLength(0L);
				}
				printingCommand = memoryStream.ToArray();
				if (this.m_SidewayImageStruct != null)
				{
					this.m_SidewayImageStruct = (SidewayPrintImageStruct)this.m_SidewayImageStruct.Clone();
					this.m_SidewayImageStruct.SetPrintingCommand(printingCommand);
				}
			}
			else
			{
				printingCommand = this.CreateCommand(objBitmapStruct, (ImageCommandStruct)objImageCommandStruct.Clone(), iDirection);
			}
			PageModeImageStruct pageModeImageStruct = null;
			if (this.m_SidewayImageStruct != null)
			{
				pageModeImageStruct = new PageModeImageStruct();
				pageModeImageStruct.SetCommandType(this.m_SidewayImageStruct.GetCommandType());
				pageModeImageStruct.SetDotHeight(this.m_SidewayImageStruct.GetDotHeight());
				pageModeImageStruct.SetDotWidth(this.m_SidewayImageStruct.GetDotWidth());
				pageModeImageStruct.SetLineFeedDots(this.m_SidewayImageStruct.GetLineFeedDots());
				pageModeImageStruct.SetPrintingCommand(this.m_SidewayImageStruct.GetPrintingCommand());
			}
			else if (printingCommand != null)
			{
				pageModeImageStruct = new PageModeImageStruct();
				pageModeImageStruct.SetCommandType(objImageCommandStruct.GetCommandType());
				pageModeImageStruct.SetDotHeight(objImageCommandStruct.GetImageHeight());
				pageModeImageStruct.SetDotWidth(objImageCommandStruct.GetImageWidth());
				pageModeImageStruct.SetLineFeedDots(objImageCommandStruct.GetLineFeedDots());
				pageModeImageStruct.SetPrintingCommand(printingCommand);
			}
			return pageModeImageStruct;
		}

		/// <summary>
		/// 0 gives no bytes. Otherwise two fixed bytes are followed by the low and high byte of the
		/// position: 300 gives 44 and 1. Only the low 16 bits are kept.
		/// </summary>
		protected virtual byte[] SetHorizontalPositionCommand(int iPosition)
		{
			if (iPosition == 0)
			{
				return new byte[0];
			}
			return new byte[]
			{
				27,
				36,
				(byte)(iPosition & 255),
				(byte)((iPosition & 65280) >> 8)
			};
		}

		/// <summary>
		/// Builds print bytes from the pixel data in a slot. It picks rotated or normal data,
		/// resolves alignment for the rotate mode, and may pad the image and bake the scales into
		/// the pixels. It then converts to column order when required and wraps the builder's
		/// output in alignment bytes. It writes the new scales and dimensions back into
		/// imageCommandStruct.
		/// </summary>
		protected virtual byte[] CreateCommand(SetBitmapStruct bitmapStruct, ImageCommandStruct imageCommandStruct, int iRotateMode)
		{
			int margin = 0;
			bool bAdjust = bitmapStruct.GetAdjustingWithDMA();
			int maxPaperWidth = bitmapStruct.GetMaxPaperWidth();
			int alignment = bitmapStruct.GetAlignment();
			int imageHeight = bitmapStruct.GetImageHeight();
			int imageWidth = bitmapStruct.GetImageWidth();
			byte[][] primaryColorData = bitmapStruct.GetPrimaryColorData();
			byte[][] customColorData = bitmapStruct.GetCustomColorData();
			// Cleared first, so after the call the field is non-null only when a branch below
			// created it and the build succeeded.
			this.m_SidewayImageStruct = null;
			// Sideways printing uses the 90 data and the dimensions stored by the sideways pass
			// when they exist; DMA adjustment does not apply.
			if (iRotateMode == 257 || iRotateMode == 258 || this.m_bUseSidewayCommand)
			{
				if (bitmapStruct.GetPrimaryColorData90() != null)
				{
					primaryColorData = bitmapStruct.GetPrimaryColorData90();
					customColorData = bitmapStruct.GetCostomColorData90();
					imageHeight = imageCommandStruct.GetImageHeight();
					imageWidth = imageCommandStruct.GetImageWidth();
				}
				bAdjust = false;
			}
			int printWidth = imageWidth * imageCommandStruct.GetWidthScale();
			if ((imageCommandStruct.GetCommandType() & 33) == 33 && (imageCommandStruct.GetFunctionType() & -2147483648) != 0)
			{
				printWidth /= 2;
			}
			// Page mode skips the rotation and margin work below; its alignment is passed to the
			// builder as a horizontal position.
			if (this.m_bPageModeCommandCreate)
			{
				this.m_SidewayImageStruct = new SidewayPrintImageStruct();
				bAdjust = true;
				alignment = this.AdjustPageModeAlignment(alignment, printWidth);
			}
			else if (iRotateMode == 258 || iRotateMode == 257 || this.m_bUseSidewayCommand)
			{
				alignment = 0;
				this.m_SidewayImageStruct = new SidewayPrintImageStruct();
			}
			else if (iRotateMode == 259)
			{
				if (alignment == -1 || alignment == 0)
				{
					if (bAdjust)
					{
						alignment = maxPaperWidth - printWidth;
					}
					else
					{
						alignment = -3;
						if (imageWidth % 8 != 0 && (imageCommandStruct.GetCommandType() & 2) == 2)
						{
							bAdjust = true;
						}
					}
				}
				else if (alignment > 0)
				{
					alignment = maxPaperWidth - (printWidth + alignment);
				}
				else if (alignment == -2)
				{
					if (bAdjust)
					{
						alignment = (maxPaperWidth - printWidth) / 2;
					}
					else if (imageWidth % 8 != 0 && (imageCommandStruct.GetCommandType() & 2) == 2)
					{
						bAdjust = true;
					}
				}
				else if (alignment == -3)
				{
					alignment = 0;
				}
				int widthScale = 1;
				int heightScale = 1;
				// With DMA the scales are baked into the pixel data and the builder gets scale 1.
				// A positive alignment is rounded down to a multiple of 8, with the remainder as a
				// margin: 90 becomes 88 plus a 2-dot margin.
				if (bAdjust)
				{
					if (bitmapStruct.GetAdjustingWithDMA())
					{
						widthScale = imageCommandStruct.GetWidthScale();
						heightScale = imageCommandStruct.GetHeightScale();
						imageCommandStruct.SetWidthScale(1);
						imageCommandStruct.SetHeightScale(1);
					}
					if (alignment > 0)
					{
						margin = alignment % 8;
						alignment -= margin;
					}
					else if (alignment == -2)
					{
						if (bitmapStruct.GetAdjustingWithDMA())
						{
							margin = 4 - printWidth % 4;
						}
						else
						{
							margin = (8 - imageWidth % 8) / 2;
						}
					}
					else if (alignment == -3)
					{
						if (bitmapStruct.GetAdjustingWithDMA())
						{
							margin = 8 - printWidth % 8;
						}
						else
						{
							margin = 8 - imageWidth % 8;
						}
					}
				}
				// The rotation runs whenever the mode is 259, with margin 0 and scale 1 when no
				// adjustment applies. The width then includes both scale and margin.
				primaryColorData = ConvertImageArray.ConvRotate180WithinMargin(primaryColorData, imageWidth, margin, widthScale, heightScale);
				if (customColorData != null)
				{
					customColorData = ConvertImageArray.ConvRotate180WithinMargin(customColorData, imageWidth, margin, widthScale, heightScale);
				}
				imageWidth *= widthScale;
				imageWidth += margin;
				imageHeight *= heightScale;
				imageCommandStruct.SetImageWidth(imageWidth);
				imageCommandStruct.SetImageHeight(imageHeight);
			}
			else
			{
				// Normal orientation: -1 becomes 0, and -2/-3 become dot offsets with DMA.
				// Otherwise adjustment is only flagged when bit 2 is set and the width is not a
				// multiple of 8.
				if (alignment == -1)
				{
					alignment = 0;
				}
				else if (alignment == -2)
				{
					if (bAdjust)
					{
						alignment = (maxPaperWidth - printWidth) / 2;
					}
					else if (imageWidth % 8 != 0 && (imageCommandStruct.GetCommandType() & 2) == 2)
					{
						bAdjust = true;
					}
				}
				else if (alignment == -3)
				{
					if (bAdjust)
					{
						alignment = maxPaperWidth - printWidth;
					}
					else if (imageWidth % 8 != 0 && (imageCommandStruct.GetCommandType() & 2) == 2)
					{
						bAdjust = true;
					}
				}
				int widthScale = 1;
				int heightScale = 1;
				// With DMA the scales are baked in and the concrete alignment is split into a
				// multiple of 8 plus a margin. Without DMA the margin pads the width to a multiple
				// of 8 for -2 or -3; for example 100 becomes 102 or 104.
				if (bAdjust)
				{
					if (bitmapStruct.GetAdjustingWithDMA())
					{
						widthScale = imageCommandStruct.GetWidthScale();
						heightScale = imageCommandStruct.GetHeightScale();
						imageCommandStruct.SetWidthScale(1);
						imageCommandStruct.SetHeightScale(1);
						margin = alignment % 8;
						alignment -= margin;
					}
					else if (alignment == -2)
					{
						margin = (8 - imageWidth % 8) / 2;
					}
					else if (alignment == -3)
					{
						margin = 8 - imageWidth % 8;
					}
					primaryColorData = ConvertImageArray.ConvRasterWithinMargin(primaryColorData, imageWidth, margin, widthScale, heightScale);
					if (customColorData != null)
					{
						customColorData = ConvertImageArray.ConvRasterWithinMargin(customColorData, imageWidth, margin, widthScale, heightScale);
					}
					imageWidth *= widthScale;
					imageWidth += margin;
					imageHeight *= heightScale;
					imageCommandStruct.SetImageWidth(imageWidth);
					imageCommandStruct.SetImageHeight(imageHeight);
				}
			}
			BaseImageCommand10 baseImageCommand = this.m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
			if (baseImageCommand == null)
			{
				throw new PrinterImageException(-1, "Can not create instance.");
			}
			// Column conversion comes after all width changes, so it uses the final padded and
			// scaled size.
			if ((imageCommandStruct.GetCommandType() & 1) == 1)
			{
				primaryColorData = ConvertImageArray.ConvRasterToColumn(primaryColorData, imageWidth, imageHeight);
				if (customColorData != null && customColorData.Length != 0)
				{
					customColorData = ConvertImageArray.ConvRasterToColumn(customColorData, imageWidth, imageHeight);
				}
			}
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			// In page mode the builder receives the position, and alignment is zeroed so no
			// alignment bytes surround the image.
			if (this.m_bPageModeCommandCreate)
			{
				baseImageCommand.SetHorizontalPosition(alignment);
				alignment = 0;
			}
			baseImageCommand.SetAlignmentEnable(this.m_bPageModeCommandCreate);
			try
			{
				// On failure, the bytes already written are returned and the sideways struct is
				// cleared, so callers reading it see null.
				byte[] alignmentCommand = this.SetAlignmentCommand(alignment);
				memoryStream.Write(alignmentCommand, 0, alignmentCommand.Length);
				byte[] imageCommand = baseImageCommand.GetImageCommand(primaryColorData, customColorData, imageCommandStruct, this.m_SidewayImageStruct);
				memoryStream.Write(imageCommand, 0, imageCommand.Length);
				byte[] resetCommand = this.ResetAlignmentCommand(alignment);
				memoryStream.Write(resetCommand, 0, resetCommand.Length);
			}
			catch (Exception)
			{
				memoryStream.Flush();
				this.m_SidewayImageStruct = null;
			}
			return memoryStream.ToArray();
		}

		/// <summary>
		/// A positive offset gives four bytes ending in its low and high byte. -1, -2 and -3 give
		/// three bytes that differ only in the last byte (0, 1, 2). Zero or other negatives give
		/// nothing.
		/// </summary>
		protected virtual byte[] SetAlignmentCommand(int iAlignment)
		{
			byte[] result = new byte[0];
			if (iAlignment > 0)
			{
				result = new byte[]
				{
					29,
					76,
					(byte)(iAlignment & 255),
					(byte)((iAlignment & 65280) >> 8)
				};
			}
			else if (iAlignment == -1)
			{
				result = new byte[]
				{
					27,
					97,
					0
				};
			}
			else if (iAlignment == -2)
			{
				result = new byte[]
				{
					27,
					97,
					1
				};
			}
			else if (iAlignment == -3)
			{
				result = new byte[]
				{
					27,
					97,
					2
				};
			}
			return result;
		}

		/// <summary>
		/// Undoes SetAlignmentCommand: a positive offset is reset to 0, and -1, -2 and -3 all
		/// return to the sequence that -1 produces.
		/// </summary>
		protected virtual byte[] ResetAlignmentCommand(int iAlignment)
		{
			byte[] result = new byte[0];
			if (iAlignment > 0)
			{
				result = new byte[]
				{
					29,
					76,
					0,
					0
				};
			}
			else if (iAlignment == -1)
			{
				result = new byte[]
				{
					27,
					97,
					0
				};
			}
			else if (iAlignment == -2)
			{
				result = new byte[]
				{
					27,
					97,
					0
				};
			}
			else if (iAlignment == -3)
			{
				result = new byte[]
				{
					27,
					97,
					0
				};
			}
			return result;
		}

		/// <summary>
		/// Returns the stored key code only when both 768 bits are set; empty slots and other types
		/// give -1.
		/// </summary>
		public virtual int GetKeyCode(int iRegistNum)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			if (this.m_SetBitmapStruct[iRegistNum - 1].GetImageCommandStruct() == null)
			{
				return -1;
			}
			if ((this.m_SetBitmapStruct[iRegistNum - 1].GetImageCommandStruct().GetCommandType() & 768) == 768)
			{
				return this.m_SetBitmapStruct[iRegistNum - 1].GetImageCommandStruct().GetKeyCode();
			}
			return -1;
		}

		/// <summary>
		/// Each byte is weighted by its index in its row, so the first byte of each row adds
		/// nothing: [0,2,3] gives 0+2+6=8. The running sum is reduced modulo 253 once it passes the
		/// limit, and the result lies in 0..252.
		/// </summary>
		protected virtual int CreateCheckSum(byte[][] data)
		{
			int sum = 0;
			for (int i = 0; i < data.Length; i++)
			{
				for (int j = 0; j < data[i].Length; j++)
				{
					sum += data[i][j] * j;
					if (sum > 1879048191)
					{
						sum %= 253;
					}
				}
			}
			return sum % 253;
		}

		/// <summary>
		/// An empty slot gives 0.
		/// </summary>
		public virtual int GetImageCommandType(int iRegistNum)
		{
			int result = 0;
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			SetBitmapStruct setBitmapStruct = this.m_SetBitmapStruct[iRegistNum - 1];
			if (setBitmapStruct.GetImageCommandStruct() != null)
			{
				result = setBitmapStruct.GetImageCommandStruct().GetCommandType();
			}
			return result;
		}

		/// <summary>
		/// Clears only the slot; the staging struct and the cached image are left as they are.
		/// </summary>
		public virtual void DeleteBitmap(int iRegistNum)
		{
			if (iRegistNum < 1 || iRegistNum > 20)
			{
				throw new IllegalParameterException(1004, "iRegistNum");
			}
			this.m_SetBitmapStruct[iRegistNum - 1].Reset();
		}
	}
}
