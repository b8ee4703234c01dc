/*
 * Turns an image, given either as a file name or as an in-memory Bitmap, into a printer byte
 * command made of an alignment command, the image command and an alignment reset.
 * SetClassNameStruct must run first: it creates by reflection the image checker and the command
 * factory that every later step needs. GetImageCommandExtended validates width and alignment,
 * loads, resizes and color-reduces the image through m_CheckImageFile, and stores sizes and
 * alignment in fields that CreateCommand then reads. CreateCommand rewrites alignment and margins
 * for page mode, turned, 180-degree or normal printing before asking the factory for the command
 * object. Page-mode and turned results are parked in m_SidewayImageStruct and
 * m_PageModeImageStruct, and the getters hand each out once.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.image
{
	/// <summary>
	/// Create image command.
	/// </summary>
	public class PrintBitmap : BasePrintBitmap
	{
		/// <summary>
		/// Loads, resizes and color-reduces the image; stays null until SetClassNameStruct
		/// succeeds, and GetImageCommandExtended refuses to run while it is null.
		/// </summary>
		protected BaseCheckImageFile m_CheckImageFile;

		protected ImageCommandFactory m_ImageCommandFactory;

		/// <summary>
		/// Pixel size after ConvImageToPixels; CreateCommand widens it by any margin bits and DMA
		/// scaling before building the command.
		/// </summary>
		protected int m_iPixelWidth;
		protected int m_iPixelHeight;
		/// <summary>
		/// Either one of the PTR_TP_* constants or a positive dot offset; CreateCommand rewrites it
		/// per mode, so it does not keep the caller's value.
		/// </summary>
		protected int m_iAlignment;
		protected int m_iRotateMode;
		protected int m_iMaxPaperSize;
		protected bool m_bAdjustingWithDMA;
		/// <summary>
		/// Dot size is pixel size times the command's width or height scale, and it is checked
		/// against the paper limits.
		/// </summary>
		protected int m_iDotWidth;
		protected int m_iDotHeight;
		protected int m_iCommandType;

		protected int m_iLFDot;
		protected SidewayPrintImageStruct m_SidewayImageStruct;
		protected PageModeImageStruct m_PageModeImageStruct;
		/// <summary>
		/// True only while CheckPageModeImage is running; it sends CreateCommand down the page-mode
		/// branch.
		/// </summary>
		protected bool m_bPageMode;
		/// <summary>
		/// Page area in dots as seen by the image; for turned directions CheckPageModeImage swaps
		/// the width and height of the page size.
		/// </summary>
		protected int m_iPageWidth;
		protected int m_iPageHeight;

		/// <summary>
		/// An empty or null assembly name makes Type.GetType resolve the bare class name and invoke
		/// its parameterless constructor; otherwise the name is assembly-qualified and built with
		/// Activator. On any failure both objects are reset to null, so a half-built pair never
		/// passes the "Was not initialized" check, and the exception is rethrown.
		/// </summary>
		public virtual void SetClassNameStruct(ImageClassNameStruct classNameStruct)
		{
			try
			{
				if (classNameStruct.GetCheckImageFileClassAssemName() == null ||
					classNameStruct.GetCheckImageFileClassAssemName().Equals(""))
				{
					// Instance to created with the same assembly if an assembly is not specified.
					Type type = Type.GetType(classNameStruct.GetCheckImageFileClassName());
					ConstructorInfo[] cis = type.GetConstructors();
					Type[] types = new Type[0];
					ParameterInfo[] pis = cis[0].GetParameters();
					m_CheckImageFile = (BaseCheckImageFile)type.GetConstructor(types).Invoke(new object[0]);
				}
				else
				{
					Type type = Type.GetType(classNameStruct.GetCheckImageFileClassName() + "," +
											classNameStruct.GetCheckImageFileClassAssemName());
					m_CheckImageFile = (BaseCheckImageFile)Activator.CreateInstance(type);
				}
				if (classNameStruct.GetCommandFactoryClassAssemName() == null ||
					classNameStruct.GetCommandFactoryClassAssemName().Equals(""))
				{
					// Instance to created with the same assembly if an assembly is not specified.
					Type type = Type.GetType(classNameStruct.GetCommandFactoryClassName());
					ConstructorInfo[] cis = type.GetConstructors();
					Type[] types = new Type[0];
					ParameterInfo[] pis = cis[0].GetParameters();
					m_ImageCommandFactory = (ImageCommandFactory)type.GetConstructor(types).Invoke(new object[0]);
				}
				else
				{
					Type type = Type.GetType(classNameStruct.GetCommandFactoryClassName() + "," +
											classNameStruct.GetCommandFactoryClassAssemName());
					m_ImageCommandFactory = (ImageCommandFactory)Activator.CreateInstance(type);
				}
			}
			catch (Exception e)
			{
				m_CheckImageFile = null;
				m_ImageCommandFactory = null;
				throw e;
			}
		}

		/// <summary>
		/// Returns a clone and clears the field, so each result is handed out once; a second call
		/// returns null until another command fills it again.
		/// </summary>
		public virtual SidewayPrintImageStruct GetSidewayPrintImageStruct()
		{
			if (m_SidewayImageStruct == null)
			{
				return null;
			}
			SidewayPrintImageStruct s = (SidewayPrintImageStruct)m_SidewayImageStruct.Clone();
			m_SidewayImageStruct = null;
			return s;
		}

		public virtual PageModeImageStruct GetPageModeImageStruct()
		{
			if (m_PageModeImageStruct == null)
			{
				return null;
			}
			PageModeImageStruct p = (PageModeImageStruct)m_PageModeImageStruct.Clone();
			m_PageModeImageStruct = null;
			return p;
		}
		
		public virtual void ClearImageData()
		{
			if (m_CheckImageFile != null)
			{
				m_CheckImageFile.Clear();
			}
		}
		
		/// <summary>
		/// Builds a page-mode image descriptor, not printable bytes: the command returned by
		/// GetImageCommand is discarded. iDirection 1 and 3 keep the page size, while 2 and 4 swap
		/// its width and height for the turned modes. Any other value throws
		/// IllegalParameterException before any image work is done.
		/// </summary>
		public virtual void CheckPageModeImage(CommonPrinterService.ImageDataType eImageDataType, string strFileName, 
												System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, 
												int iWidth, int iAlignment, int iDirection, Size objPageModeSize,
												ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			int iRotateMode = iDirection;

			m_bPageMode = true;

			// The pending sideways result is saved here and restored in the finally block, so a
			// page-mode run never replaces a sideways struct that a caller has not yet fetched.
			SidewayPrintImageStruct TempSidewayImageStruct = m_SidewayImageStruct;
			PageModeImageStruct TempPageModeImageStruct = null;

			switch (iDirection)
			{
			case 1:
				iRotateMode = CommonPrinterService.PrintDataAttribute.PTR_PM_NORMAL;
				m_iPageWidth = objPageModeSize.Width;
				m_iPageHeight = objPageModeSize.Height;
				break;
			case 4:
				iRotateMode = CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_CLOCKWISE;
				m_iPageWidth = objPageModeSize.Height;
				m_iPageHeight = objPageModeSize.Width;
				break;
			case 2:
				iRotateMode = CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_COUNTERCLOCKWISE;
				m_iPageWidth = objPageModeSize.Height;
				m_iPageHeight = objPageModeSize.Width;
				break;
			case 3:
				iRotateMode = CommonPrinterService.PrintDataAttribute.PTR_PM_NORMAL;
				m_iPageWidth = objPageModeSize.Width;
				m_iPageHeight = objPageModeSize.Height;
				break;
			default:
				m_bPageMode = false;
				throw new IllegalParameterException(1004, "iRotateMode");
			}

			try
			{
				switch (eImageDataType)
				{
				case CommonPrinterService.ImageDataType.FileName:
					GetImageCommand(strFileName, iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
					break;
				case CommonPrinterService.ImageDataType.BitmapObject:
					GetMemoryBitmapImageCommand(objBitmap, type, iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
					break;
				}

				// CreateCommand returns empty bytes and leaves this null when the image does not
				// fit the page. In that case no page-mode struct is produced, and
				// GetPageModeImageStruct later returns null.
				if(m_SidewayImageStruct != null)
				{
					TempPageModeImageStruct = new PageModeImageStruct();
					TempPageModeImageStruct.SetCommandType(m_SidewayImageStruct.GetCommandType());
					TempPageModeImageStruct.SetDotHeight(m_SidewayImageStruct.GetDotHeight());
					TempPageModeImageStruct.SetDotWidth(m_SidewayImageStruct.GetDotWidth());
					TempPageModeImageStruct.SetLineFeedDots(m_SidewayImageStruct.GetLineFeedDots());
					TempPageModeImageStruct.SetPrintingCommand(m_SidewayImageStruct.GetPrintingCommand());
				}
			}
			finally
			{
				m_bPageMode = false;
				m_SidewayImageStruct = TempSidewayImageStruct;
			}

			// Reached only on success; if an exception is thrown, the previous page-mode struct is
			// kept.
			m_PageModeImageStruct = TempPageModeImageStruct;
		}

		public virtual byte[] GetImageCommand(string strFileName, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			return GetImageCommandExtended(CommonPrinterService.ImageDataType.FileName, strFileName, null, 0,
				iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
		}

		public virtual byte[] GetMemoryBitmapImageCommand(System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type, int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			return GetImageCommandExtended(CommonPrinterService.ImageDataType.BitmapObject, null, objBitmap, type,
				iWidth, iAlignment, iRotateMode, imageDataStruct, imageCommandStruct);
		}

		/// <summary>
		/// Shared path for the file and Bitmap entry points. It validates, loads the image, resizes
		/// it to the requested width, reduces colors, stores state in fields, and then hands off to
		/// CreateCommand. It also writes the original and final sizes into imageDataStruct as
		/// outputs.
		/// </summary>
		public virtual byte[] GetImageCommandExtended(CommonPrinterService.ImageDataType eImageDataType, string strFileName, System.Drawing.Bitmap objBitmap, Opos.PointOfService.PrintBitmapType type,
												int iWidth, int iAlignment, int iRotateMode, ImageDataStruct imageDataStruct, ImageCommandStruct imageCommandStruct)
		{
			if (imageDataStruct == null)
			{
				throw new IllegalParameterException(1004, "imageDataStruct");
			}
			if (imageCommandStruct == null)
			{
				throw new IllegalParameterException(1004, "imageCommandStruct");
			}

			// Work on a copy so that the caller's imageCommandStruct stays unchanged.
			ImageCommandStruct ImageCmdStructWork = (ImageCommandStruct)imageCommandStruct.Clone();

			if (m_CheckImageFile == null || m_ImageCommandFactory == null)
			{
				throw new PrinterImageException(-1, "Was not initialized.");
			}

			int iWidthTemp;
			iWidthTemp = iWidth;
			// A width of -11 is accepted as a special case and replaced later by the image's own
			// width; any other width must lie between 1 and the maximum paper width.
			if (iWidthTemp != -11 && iWidthTemp <= 0)
			{
				throw new PrinterImageException(106, 1004,
									"\"width\" parameter is illegal.");
			}
			else if (iWidthTemp > imageDataStruct.GetMaxPaperWidth())
			{
				throw new PrinterImageException(106, 1004,
									"\"width\" parameter is illegal.");
			}

			// A negative alignment must be one of the three PTR_TP_* constants; zero and positive
			// values pass as dot offsets.
			if (iAlignment < 0 &&
					(iAlignment != CommonPrinterService.Align.PTR_TP_LEFT &&
					iAlignment != CommonPrinterService.Align.PTR_TP_CENTER &&
					iAlignment != CommonPrinterService.Align.PTR_TP_RIGHT))
			{
				throw new PrinterImageException(106, 1004,
									"\"alignment\" parameter is illegal.");
			}

			// Clear work area.
			m_CheckImageFile.Clear();

			// Check extention and read file.
			if(eImageDataType == CommonPrinterService.ImageDataType.FileName)
			{
				m_CheckImageFile.CheckFile(strFileName);
			}
			else if(eImageDataType == CommonPrinterService.ImageDataType.BitmapObject)
			{
				m_CheckImageFile.SetBitmapData(objBitmap, type);
			}

			// With -11, the loaded image's width is used, and both that width and the width plus
			// the alignment must fit the paper.
			if (iWidthTemp == -11)
			{
				iWidthTemp = m_CheckImageFile.GetWidth();
				if (iWidthTemp > imageDataStruct.GetMaxPaperWidth() ||
					(iWidthTemp + iAlignment) > imageDataStruct.GetMaxPaperWidth())
				{
					throw new PrinterImageException(114, 206,
									"This image is too big.");
				}
			}

			imageDataStruct.SetOrgImageHeight(m_CheckImageFile.GetHeight());
			imageDataStruct.SetOrgImageWidth(m_CheckImageFile.GetWidth());

			// Converts dots to pixels so that scaling restores the requested width: a width of 400
			// with width scale 2 gives 200 pixels, which is 400 dots again.
			if (iWidthTemp > ImageCmdStructWork.GetWidthScale())
			{
				iWidthTemp /= ImageCmdStructWork.GetWidthScale();
			}

			// When command-type bits 1 and 32 and the function type's top bit are all set, the
			// pixel width is doubled here and the dot sizes are halved again below, so the paper
			// check still sees the real size.
			if ((ImageCmdStructWork.GetCommandType() & 33) == 33 &&
				(ImageCmdStructWork.GetFunctionType() & int.MinValue) != 0)
			{
				iWidthTemp = iWidthTemp * 2;
			}

			float fDpiRatio = imageDataStruct.GetDPIRatio();
			// The width is divided by the DPI ratio when turning clockwise, or when turning
			// counter-clockwise with a ratio other than 1.
			if (fDpiRatio != 1f &&
				iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_COUNTERCLOCKWISE ||
				iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_CLOCKWISE)
			{
				iWidthTemp = (int)(iWidthTemp / fDpiRatio);
			}

			// The ratio passed to the resize combines the DPI ratio with the scale ratio; for
			// example, ratio 1, width scale 2 and height scale 1 give 2.
			fDpiRatio = fDpiRatio * ImageCmdStructWork.GetWidthScale() / ImageCmdStructWork.GetHeightScale();

			// Resizing the image.
			m_CheckImageFile.ConvImageToPixels(iWidthTemp, fDpiRatio);

			m_iPixelWidth = m_CheckImageFile.GetWidth();
			m_iPixelHeight = m_CheckImageFile.GetHeight();
			m_iDotWidth = m_iPixelWidth * ImageCmdStructWork.GetWidthScale();
			m_iDotHeight = m_iPixelHeight * ImageCmdStructWork.GetHeightScale();

			if ((ImageCmdStructWork.GetCommandType() & 33) == 33 &&
				(ImageCmdStructWork.GetFunctionType() & int.MinValue) != 0)
			{
				m_iDotWidth = m_iDotWidth / 2;
				m_iDotHeight = m_iDotHeight / 2;
			}
			// A height limit of -1 disables the height check. Which error is raised depends on
			// whether the caller asked for the image's own width (-11).
			if (m_iDotWidth > imageDataStruct.GetMaxPaperWidth() ||
				!(imageDataStruct.GetMaxPaperHeight() == -1) &&
				m_iDotHeight > imageDataStruct.GetMaxPaperHeight())
			{
				if (iWidth == -11)
				{
					throw new PrinterImageException(114, 206,
									"This image is too big.");
				}
				else
				{
					throw new PrinterImageException(106, 1004,
									"\"width\" parameter is illegal.");
				}
			}

			// Reduction of the color
			m_CheckImageFile.ReduceColor(imageDataStruct.GetColor(), imageDataStruct.GetReduceMode());

			// Pixels two-dimensional array is acquired in the receipt it by three dimensions.
			byte[][] abyPrimaryColor = m_CheckImageFile.GetPrimaryColorData();
			byte[][] abyCustomColor = m_CheckImageFile.GetCostom1ColorData();

			ImageCmdStructWork.SetImageWidth(m_iPixelWidth);
			ImageCmdStructWork.SetImageHeight(m_iPixelHeight);

			// These fields are the only way these values reach CreateCommand, so they must be set
			// before it is called.
			m_iAlignment = iAlignment;
			m_iRotateMode = iRotateMode;
			m_iMaxPaperSize = imageDataStruct.GetMaxPaperWidth();
			m_bAdjustingWithDMA = imageDataStruct.GetAdjustingWithDMA();
			m_iCommandType = ImageCmdStructWork.GetCommandType();

			imageDataStruct.SetImageHeight(m_iDotHeight);
			imageDataStruct.SetImageWidth(m_iDotWidth);

			// Creating a ESC/POS image command.
			return CreateCommand(abyPrimaryColor, abyCustomColor, ImageCmdStructWork);
		}

		/// <summary>
		/// Creating a ESC/POS image command.
		/// </summary>
		/// <param name="abyPrimaryColor">Bit data (primary color)</param>
		/// <param name="abyCustomColor">Bit data (custom color)</param>
		/// <param name="imageCommandStruct">Parameter to use for image command creating</param>
		/// <returns>ESC/POS image command</returns>
		protected virtual byte[] CreateCommand(byte[][] abyPrimaryColor, byte[][] abyCustomColor,
											ImageCommandStruct imageCommandStruct)
		{
			int iMarginWidth = 0;
			bool bMarginAdjusting = m_bAdjustingWithDMA;

			// Cleared first so that an earlier sideways result never leaks into a normal or
			// 180-degree command; only the page-mode and turned branches create a new one.
			m_SidewayImageStruct = null;

			if (m_bPageMode)
			{
				// An image that does not fit the page yields empty bytes and leaves
				// m_SidewayImageStruct null.
				if ((m_iAlignment + m_iDotWidth) > m_iPageWidth)
				{
					return new byte[0];
				}

				bMarginAdjusting = false;
				m_SidewayImageStruct = new SidewayPrintImageStruct();
				// Converts the constants to a dot offset within the page; for example, a 512-dot
				// page and a 200-dot image give 156 for center and 312 for right.
				if (m_iAlignment == CommonPrinterService.Align.PTR_TP_LEFT)
				{
					m_iAlignment = 0;
				}
				else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
				{
					m_iAlignment = (m_iPageWidth - m_iDotWidth) / 2;
				}
				else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
				{
					m_iAlignment = m_iPageWidth - m_iDotWidth;
				}
			}
			else if (m_iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_COUNTERCLOCKWISE ||
					 m_iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_TURN_CLOCKWISE)
			{
				// Turned images are always sent with alignment 0, and the command object fills the
				// sideways struct.
				m_iAlignment = 0;
				m_SidewayImageStruct = new SidewayPrintImageStruct();
			}
			else if (m_iRotateMode == CommonPrinterService.PrintDataAttribute.PTR_PM_180_DEGREES)
			{
				// 180 degree
				if (m_iAlignment == CommonPrinterService.Align.PTR_TP_LEFT || m_iAlignment == 0)
				{	// Left
					if (bMarginAdjusting)
					{
						m_iAlignment = m_iMaxPaperSize - m_iDotWidth;
					}
					else
					{
						m_iAlignment = CommonPrinterService.Align.PTR_TP_RIGHT;
						// Without DMA adjusting, margin adjusting is switched on only when the
						// pixel width is not a multiple of 8 and command-type bit 2 is set.
						if (((m_iPixelWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2))
						{
							bMarginAdjusting = true;
						}
					}
				}
				else if (m_iAlignment > 0)
				{	// Coordinate
					m_iAlignment = m_iMaxPaperSize - (m_iDotWidth + m_iAlignment);
				}
				else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
				{	// PTR_TP_CENTER
					if (bMarginAdjusting)
					{
						m_iAlignment = (m_iMaxPaperSize - m_iDotWidth) / 2;
					}
					else
					{
						if (((m_iPixelWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2))
						{
							bMarginAdjusting = true;
						}
					}
				}
				else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
				{	// PTR_TP_RIGHT
					m_iAlignment = 0;
				}

				int iWidthScale = 1;
				int iHeightScale = 1;
				if (bMarginAdjusting)
				{
					// With DMA adjusting, the width and height scales are applied to the image
					// data here and the command's scales are set to 1, so the printer does not
					// scale the image a second time.
					if (m_bAdjustingWithDMA)
					{
						// DMA setup
						iWidthScale = imageCommandStruct.GetWidthScale();
						iHeightScale = imageCommandStruct.GetHeightScale();
						imageCommandStruct.SetWidthScale(1);
						imageCommandStruct.SetHeightScale(1);
					}

					// Margin setup
					if (m_iAlignment > 0)
					{
						// Moves the offset's remainder modulo 8 into the image as blank margin
						// bits; for example, an offset of 326 becomes offset 320 with margin 6.
						iMarginWidth = m_iAlignment % 8;
						m_iAlignment = m_iAlignment - iMarginWidth;
					}
					else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
					{
						if (m_bAdjustingWithDMA)
						{
							iMarginWidth = 4 - (m_iDotWidth % 4);
						}
						else
						{
							iMarginWidth = (8 - (m_iPixelWidth % 8)) / 2;
						}
					}
					else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
					{
						if (m_bAdjustingWithDMA)
						{
							iMarginWidth = 8 - (m_iDotWidth % 8);
						}
						else
						{
							// Pads the right side up to a multiple of 8 bits; a pixel width of 100
							// gives a margin of 4 and a width of 104.
							iMarginWidth = 8 - (m_iPixelWidth % 8);
						}
					}
				}

				// Image Convert.
				abyPrimaryColor = ConvertImageArray.ConvRotate180WithinMargin
										(abyPrimaryColor, m_iPixelWidth, iMarginWidth, iWidthScale, iHeightScale);
				if (abyCustomColor != null)
				{
					abyCustomColor = ConvertImageArray.ConvRotate180WithinMargin
										(abyCustomColor, m_iPixelWidth, iMarginWidth, iWidthScale, iHeightScale);
				}

				// Image Size update
				m_iPixelWidth = m_iPixelWidth * iWidthScale + iMarginWidth;
				m_iPixelHeight = m_iPixelHeight * iHeightScale;
				imageCommandStruct.SetImageWidth(m_iPixelWidth);
				imageCommandStruct.SetImageHeight(m_iPixelHeight);
			}
			else
			{
				// Normal printing: left stays as it is, while center and right become dot offsets
				// only when DMA adjusting is on.
				if (m_iAlignment == CommonPrinterService.Align.PTR_TP_LEFT)
				{	// PTR_TP_LEFT
					m_iAlignment = CommonPrinterService.Align.PTR_TP_LEFT;
				}
				else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
				{	// PTR_TP_CENTER
					if (bMarginAdjusting)
					{
						m_iAlignment = (m_iMaxPaperSize - m_iDotWidth) / 2;
					}
					else
					{
						if (((m_iPixelWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2))
						{
							bMarginAdjusting = true;
						}
					}
				}
				else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
				{	// PTR_TP_RIGHT
					if (bMarginAdjusting)
					{
						m_iAlignment = m_iMaxPaperSize - m_iDotWidth;
					}
					else
					{
						if (((m_iPixelWidth % 8) != 0) && ((imageCommandStruct.GetCommandType() & 2) == 2))
						{
							bMarginAdjusting = true;
						}
					}
				}

				if (bMarginAdjusting)
				{
					int iWidthScale = 1;
					int iHeightScale = 1;
					// With DMA, a margin comes only from a positive offset; the center and right
					// margins apply only without DMA.
					if (m_bAdjustingWithDMA)
					{
						// DMA setup
						iWidthScale = imageCommandStruct.GetWidthScale();
						iHeightScale = imageCommandStruct.GetHeightScale();
						imageCommandStruct.SetWidthScale(1);
						imageCommandStruct.SetHeightScale(1);

						// Margin setup
						if (m_iAlignment > 0)
						{
							iMarginWidth = m_iAlignment % 8;
							m_iAlignment = m_iAlignment - iMarginWidth;
						}
					}
					else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
					{	// PTR_TP_CENTER
						iMarginWidth = (8 - (m_iPixelWidth % 8)) / 2;
					}
					else if (m_iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
					{	// PTR_TP_RIGHT
						iMarginWidth = 8 - (m_iPixelWidth % 8);
					}

					// Image Convert.
					if(iMarginWidth != 0 || iWidthScale != 1 || iHeightScale != 1)
					{
						abyPrimaryColor = ConvertImageArray.ConvRasterWithinMargin(abyPrimaryColor, m_iPixelWidth, iMarginWidth, 
																					iWidthScale, iHeightScale);
						if (abyCustomColor != null)
						{
							abyCustomColor = ConvertImageArray.ConvRasterWithinMargin(abyCustomColor, m_iPixelWidth, iMarginWidth,
																					iWidthScale, iHeightScale);
						}
					}

					// Image Size update
					m_iPixelWidth = m_iPixelWidth * iWidthScale + iMarginWidth;
					m_iPixelHeight = m_iPixelHeight * iHeightScale;
					imageCommandStruct.SetImageWidth(m_iPixelWidth);
					imageCommandStruct.SetImageHeight(m_iPixelHeight);
				}
			}

			// Create BitImage Command
			BaseImageCommand10 objCommand = m_ImageCommandFactory.Create(imageCommandStruct.GetCommandType());
			if (objCommand == null)
			{
				throw new PrinterImageException(-1, "Can not create instance.");
			}

			// Command-type bit 1 selects column-ordered data, so the raster rows are converted
			// using the final padded pixel size.
			if ((imageCommandStruct.GetCommandType() & 1) == 1)
			{
				abyPrimaryColor = ConvertImageArray.ConvRasterToColumn(abyPrimaryColor, m_iPixelWidth, m_iPixelHeight);
				if (abyCustomColor != null && abyCustomColor.Length != 0)
				{
					abyCustomColor = ConvertImageArray.ConvRasterToColumn(abyCustomColor, m_iPixelWidth, m_iPixelHeight);
				}
			}

			MemoryStream ms = new MemoryStream();

			// In page mode the offset goes to the command object as a horizontal position and the
			// alignment is zeroed, so the position is not also sent as a separate margin command.
			if (m_bPageMode)
			{
				objCommand.SetHorizontalPosition(m_iAlignment);
				m_iAlignment = 0;
			}

			objCommand.SetAlignmentEnable(m_bPageMode);

			// The alignment is set before the image and reset after it, so later printing is not
			// shifted.
			try
			{
				byte[] byetAlignCmd = SetAlignmentCommand(m_iAlignment);
				ms.Write(byetAlignCmd, 0, byetAlignCmd.Length);
				byte[] byteImageCmd = objCommand.GetImageCommand(abyPrimaryColor, abyCustomColor, imageCommandStruct, m_SidewayImageStruct);
				ms.Write(byteImageCmd, 0, byteImageCmd.Length);
				byte[] byteResetAlignCmd = ResetAlignmentCommand(m_iAlignment);
				ms.Write(byteResetAlignCmd, 0, byteResetAlignCmd.Length);
			}
			catch (Exception)
			{
				ms.Flush();
				m_SidewayImageStruct = null;
				throw;
			}

			return ms.ToArray();
		}

		/// <summary>
		/// Image alignment settings command
		/// </summary>
		/// <param name="iAlignment">Alignment</param>
		/// <returns>Command</returns>
		protected virtual byte[] SetAlignmentCommand(int iAlignment)
		{
			byte[] byBuffer = new byte[0];

			if (iAlignment > 0)
			{
				byBuffer = new byte[4];
				byBuffer[0] = 0x1D;		// GS
				byBuffer[1] = 0x4C;		// 'L'
				byBuffer[2] = (byte)(iAlignment & 0x000000ff);
				byBuffer[3] = (byte)((iAlignment & 0x0000ff00) >> 8);
			}
			else if (iAlignment == CommonPrinterService.Align.PTR_TP_LEFT)
			{
				byBuffer = new byte[3];
				byBuffer[0] = 0x1B;		// ESC
				byBuffer[1] = 0x61;		// 'a'
			}
			else if (iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
			{
				byBuffer = new byte[] {0x1B, 0x61, 1};
			}
			else if (iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
			{
				byBuffer = new byte[] {0x1B, 0x61, 2};
			}
			return byBuffer;
		}

		/// <summary>
		/// Undoes SetAlignmentCommand: a positive offset becomes GS L 0 0, and each constant
		/// becomes ESC a 0. Any other value gives an empty command.
		/// </summary>
		protected virtual byte[] ResetAlignmentCommand(int iAlignment)
		{
			byte[] byBuffer = new byte[0];

			if (iAlignment > 0)
			{	// PositivenAlign.
				byBuffer = new byte[4];
				byBuffer[0] = 0x1D;		// GS
				byBuffer[1] = 0x4C;		// 'L'
			}
			else if (iAlignment == CommonPrinterService.Align.PTR_TP_LEFT)
			{
				byBuffer = new byte[3];
				byBuffer[0] = 0x1B;		// ESC
				byBuffer[1] = 0x61;		// 'a'
			}
			else if (iAlignment == CommonPrinterService.Align.PTR_TP_CENTER)
			{	// PTR_TP_CENTER.
				byBuffer = new byte[3];
				byBuffer[0] = 0x1B;		// ESC
				byBuffer[1] = 0x61;		// 'a'
			}
			else if (iAlignment == CommonPrinterService.Align.PTR_TP_RIGHT)
			{	// PTR_TP_RIGHT.
				byBuffer = new byte[3];
				byBuffer[0] = 0x1B;		// ESC
				byBuffer[1] = 0x61;		// 'a'
			}
			return byBuffer;
		}
	}
}
