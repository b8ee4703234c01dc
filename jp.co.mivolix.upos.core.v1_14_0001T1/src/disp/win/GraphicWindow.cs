/*
 * Extends the text window with bitmap support. A display-image object holds registered bitmaps,
 * and each logical window's display data keeps a list of placed images with row and column
 * positions. CreateWindow must run first, since it builds the display-image object that
 * DisplayBitmap, SaveData, UndoData, ClearData and teardown use. DisplayBitmap registers a bitmap
 * and then has the current display data turn it into a device command stored in
 * m_abyOutputCommand, which GetOutputCommand hands out as a copy. Scrolling moves the text through
 * the base class and then the image positions here, dropping images that leave the window.
 */
using System;
using System.Collections;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.io;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util.XML;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp.win
{
	public class GraphicWindow : TextWindow, BaseGraphicWindow, BaseDisplayWindow
	{
		protected BaseDisplayImage m_objDisplayImage;
		protected BaseSetImage m_objSetImage;
		
		public GraphicWindow() : base()
		{
		}
		
		public override void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl)
		{
			if (objDeviceInfo == null)
			{
				// The device info is checked before anything is built, so a null argument leaves
				// the window untouched.
				throw new IllegalParameterException(1004, "objDeviceInfo");
			}
			// The display image is created and initialized before base.CreateWindow, so display
			// data made through CreateDisplayDataInstance from then on receives an initialized
			// image object.
			m_objDisplayImage = CreateDisplayImage();
			m_objDisplayImage.InitInstance(objDeviceInfo);
			m_objNoChar = null;
			m_iDefaultCharacterCode = 0;
			base.CreateWindow(objCapWindowStruct, objDeviceInfo, objDisplayPortControl);
			// This is set after base.CreateWindow returns, so it replaces whatever the base call
			// left in the flag.
			m_bCapInternalVMarquee = true;
			var objDisplayWindowCommand = new DisplayWindowCommand();
			// The output command is replaced by the graphic-window creation command built from the
			// same capability struct.
			m_abyOutputCommand = objDisplayWindowCommand.GetCreateGraphicWindowCommand(objCapWindowStruct);
		}
		
		public override void DisplayBitmap(string strFilename, int iWidth, int iAlignmentX, int iAlignmentY)
		{
			if (IsMarqueeMode())
			{
				throw new DisplayWindowException(32, "Marquee is in execution.");
			}
			// The marquee is dropped only once no marquee is running, and this happens even if the
			// teletype check below then throws.
			m_objMarquee = null;
			if (IsTeletypeMode())
			{
				throw new DisplayWindowException(31, "Teletype mode");
			}
			var iRegisteredImageNumber = 0;
			// The cursor is read before the bitmap is registered, so the image command is built at
			// the position the cursor had when the call began.
			var iCursorRow = m_objDisplayWindowProperties.GetCursorRow();
			var iCursorColumn = m_objDisplayWindowProperties.GetCursorColumn();
			try
			{
				iRegisteredImageNumber = m_objDisplayImage.DisplayBitmap(strFilename, iWidth, iAlignmentX, iAlignmentY);
			}
			catch (DisplayImageException e)
			{
				// Image failures are wrapped as a window exception with code 52, while parameter
				// errors pass through unchanged.
				throw new DisplayWindowException(52, e);
			}
			catch (IllegalParameterException ep_)
			{
				throw ep_;
			}
			// The command is cleared first, so a failure below never leaves an earlier command in
			// place.
			m_abyOutputCommand = new byte[] {};
			
			lock (m_objCurrentLogicalWindowData)
			{
				try
				{
					m_abyOutputCommand = ((GraphicDisplayData) m_objCurrentLogicalWindowData).CreateImageCommandAndData(iCursorRow, iCursorColumn, iRegisteredImageNumber, m_objCharacterData);
				}
				catch (DisplayWindowException dwe_)
				{
					throw dwe_;
				}
				catch (IllegalParameterException)
				{
					// A parameter error while building the command is not reported; the window is
					// left with an empty command.
					m_abyOutputCommand = new byte[] {};
				}
			}
			// The cursor properties follow the display data only when cursor update is on;
			// otherwise they keep the values read above.
			if (m_objDisplayWindowProperties.GetCursorUpdate())
			{
				m_objDisplayWindowProperties.SetCursorRow(m_objCurrentLogicalWindowData.GetCursorRow());
				m_objDisplayWindowProperties.SetCursorColumn(m_objCurrentLogicalWindowData.GetCursorColumn());
			}
		}
		
		public override void SaveData()
		{
			base.SaveData();
			// The work image is saved together with the base data, so bitmaps and text stay in
			// step.
			m_objDisplayImage.SaveWorkImage();
		}
		
		public override void UndoData()
		{
			base.UndoData();
			// Undo clears the work image after the base undo restores the text data.
			m_objDisplayImage.ClearWorkImage();
		}
		
		public override byte[] GetOutputCommand()
		{
			// A null or empty command becomes a new empty array, so callers never get null.
			if (m_abyOutputCommand == null || m_abyOutputCommand.Length == 0)
			{
				return new byte[] {};
			}
			var abyOutputCommand = new byte[m_abyOutputCommand.Length];
			Array.Copy(m_abyOutputCommand, 0, abyOutputCommand, 0, m_abyOutputCommand.Length);
			return abyOutputCommand;
		}
		
		public override byte[] GetCreateWindowCommand()
		{
			var objDisplayWindowCommand = new DisplayWindowCommand();
			return objDisplayWindowCommand.GetCreateGraphicWindowCommand(m_objCapWindowStruct);
		}
		
		public override void SetLineSpacing(int iLineSpacing)
		{
			if (iLineSpacing < 0)
			{
				throw new IllegalParameterException(1004, "iScrollRows");
			}
			m_objCharacterData.SetLineSpacing(iLineSpacing);
		}
		
		public override void SetFontType(int iFontType, int iCharWidth, int iCharHeight)
		{
			// The font type must be 1 or 2, and both character sizes must be positive.
			if (iFontType != 1 && iFontType != 2)
			{
				throw new IllegalParameterException(1004, "iFontType");
			}
			if (iCharWidth <= 0)
			{
				throw new IllegalParameterException(1004, "iCharWidth");
			}
			if (iCharHeight <= 0)
			{
				throw new IllegalParameterException(1004, "iCharHeight");
			}
			m_objCharacterData.SetFontType(iFontType);
			m_objCharacterData.SetCharWidth(iCharWidth);
			m_objCharacterData.SetCharHeight(iCharHeight);
			// The shared character data is pushed to the current logical window so text written
			// afterwards uses the new font.
			if (m_objCurrentLogicalWindowData != null)
			{
				((GraphicDisplayData) m_objCurrentLogicalWindowData).SetInternalAttribute(m_objCharacterData);
			}
		}
		
		public override void DestroyWindow()
		{
			base.DestroyWindow();
			var objDisplayWindowCommand = new DisplayWindowCommand();
			m_abyOutputCommand = objDisplayWindowCommand.GetDeleteGraphicWindowCommand(m_objCapWindowStruct);
		}
		
		public override int GetCurrentWindowType()
		{
			const int iType = 2;
			return iType;
		}
		
		public override void DeleteBaseDisplayWindow()
		{
			base.DeleteBaseDisplayWindow();
			m_objSetImage = null;
			// The image object is destroyed and both image references are dropped after the base
			// teardown.
			m_objDisplayImage.DestroyInstance();
			m_objDisplayImage = null;
		}
		
		public virtual void SetBaseSetImage(BaseSetImage objSetIamge)
		{
			if (objSetIamge == null)
			{
				throw new IllegalParameterException(1004, "objSetIamge");
			}
			// Images numbered below 256 are looked up in this object, and display data created
			// afterwards also receives it.
			m_objSetImage = objSetIamge;
		}
		
		public virtual bool IsDisplayImage(int iImageNumber)
		{
			// A negative number, or a window with no current logical data, is rejected.
			if (iImageNumber < 0 || m_objCurrentLogicalWindowData == null)
			{
				throw new IllegalParameterException(1004, "iImageNumber");
			}
			ArrayList vImageDataStruct = null;
			vImageDataStruct = ((GraphicDisplayData) m_objCurrentLogicalWindowData).GetImageDataStruct(false);
			var iDataLength = vImageDataStruct.Count;
			var bRetStatus = false;
			// This is a linear scan of the placed images that stops at the first image with a
			// matching number.
			for (var iLoopCount = 0; iLoopCount < iDataLength; iLoopCount++)
			{
				if (((ImageDataStruct) vImageDataStruct[iLoopCount]).GetImageNumber() == iImageNumber)
				{
					bRetStatus = true;
					break;
				}
			}
			return bRetStatus;
		}
		
		protected override TextDisplayData CreateDisplayDataInstance(CapWindowStruct objWindowStruct)
		{
			GraphicDisplayData returnData = null;
			
			// The concrete class and its assembly come from the class-name table, so the type can
			// be swapped without changing this method.
			returnData = (GraphicDisplayData) CreateInstcance(m_objClassName.GetGraphicDisplayData(), m_objClassName.GetGraphicDisplayDataAssem());
			
			returnData.SetCapWindowStruct(objWindowStruct);
			returnData.SetDisplayImage(m_objDisplayImage);
			returnData.SetSetImage(m_objSetImage);
			returnData.InitImageList();
			returnData.CreateCharacterDataStruct(objWindowStruct.GetLogicalRows(), objWindowStruct.GetLogicalColumns());
			returnData.SetNoCharacter(m_objNoChar);
			returnData.SetInternalAttribute(m_objCharacterData);
			returnData.SetCapEscapeSequenceStruct(m_objCapEscapeSequence);
			returnData.SetSupportMultibyteCommand(m_bSupportMultibyteCommand);
			// The backup is a clone taken after every setter has run, so it starts from the same
			// setup as the returned data.
			m_objBackupLogicalWindowData = (GraphicDisplayData) returnData.Clone();
			return returnData;
		}
		
		protected override BaseDisplayTeletype CreateTeletypeInstance()
		{
			return (BaseDisplayTeletype) CreateInstcance(m_objClassName.GetGraphicTeletype(), m_objClassName.GetGraphicTeletypeAssem());
		}
		
		protected override BaseDisplayMarquee CreateMarqueeInstance()
		{
			return (BaseDisplayMarquee) CreateInstcance(m_objClassName.GetGraphicMarquee(), m_objClassName.GetGraphicMarqueeAssem());
		}
		
		protected virtual BaseDisplayImage CreateDisplayImage()
		{
			return (BaseDisplayImage) CreateInstcance(m_objClassName.GetDisplayImage(), m_objClassName.GetDisplayImageAssem());
		}
		
		protected override void ClearData(TextDisplayData objClearData)
		{
			// Bitmaps are deleted unless the marquee type is 5; then the base clears the text, and
			// the image list is reset under a lock on that data.
			if (m_objDisplayWindowProperties.GetMarqueeType() != 5)
			{
				m_objDisplayImage.DeleteAllBitmap();
			}
			base.ClearData(objClearData);
			
			lock (objClearData)
			{
				((GraphicDisplayData) objClearData).InitImageList();
			}
		}
		
		protected virtual RegistrationImageStruct GetRegistrationImage(int iImageNumber)
		{
			RegistrationImageStruct objRegistrationImageStruct = null;
			// Numbers of 256 and above are searched in the display image, and lower numbers in the
			// set-image object.
			if (iImageNumber >= 256)
			{
				objRegistrationImageStruct = m_objDisplayImage.SearchImage(iImageNumber);
			}
			else
			{
				objRegistrationImageStruct = m_objSetImage.SearchImage(iImageNumber);
			}
			return objRegistrationImageStruct;
		}
		
		protected override void MoveHorizontalWindowData(int iDirection, int iUnits)
		{
			base.MoveHorizontalWindowData(iDirection, iUnits);
			MoveImageData(iDirection, iUnits);
		}
		
		protected override void MoveVerticalWindowData(int iDirection, int iUnits)
		{
			base.MoveVerticalWindowData(iDirection, iUnits);
			MoveImageData(iDirection, iUnits);
		}
		
		protected virtual void MoveImageData(int iDirection, int iUnits)
		{
			ArrayList vImageDataStroct;
			
			lock (m_objCurrentLogicalWindowData)
			{
				vImageDataStroct = ((GraphicDisplayData) m_objCurrentLogicalWindowData).GetImageDataStruct(false);
				var iVectorLength = vImageDataStroct.Count;
				var x = 0;
				var y = 0;
				var iNumber = 0;
				ImageDataStruct objImageDataStroct = null;
				RegistrationImageStruct objRegImageStroct = null;
				// The loop walks backward, so RemoveAt does not shift entries that have not been
				// visited yet.
				for (var i = iVectorLength - 1; i >= 0; i--)
				{
					objImageDataStroct = (ImageDataStruct) vImageDataStroct[i];
					iNumber = objImageDataStroct.GetImageNumber();
					x = objImageDataStroct.GetColumnPosition();
					y = objImageDataStroct.GetRowPosition();
					objRegImageStroct = GetRegistrationImage(iNumber);
					// Directions 1 and 3 decrease the row and the column. An image is dropped once
					// its far edge is at or before 0; for example, column 3, width 4 and 7 units
					// give -4 + 4 = 0, so the image is removed.
					if (iDirection == 1 || iDirection == 3)
					{
						if (iDirection == 1)
						{
							y -= iUnits;
						}
						else
						{
							x -= iUnits;
						}
						if (x + objRegImageStroct.GetImageWidth() <= 0 || y + objRegImageStroct.GetImageHeight() <= 0)
						{
							vImageDataStroct.RemoveAt(i);
							continue;
						}
					}
					else if (iDirection == 2 || iDirection == 4)
					{
						if (iDirection == 2)
						{
							y += iUnits;
						}
						else
						{
							x += iUnits;
						}
						// Directions 2 and 4 increase the row and the column. An image is dropped
						// when its position passes the last logical row or column; for example,
						// with 20 columns, column 17 plus 3 is 20, which is greater than 19.
						if (x > m_objCapWindowStruct.GetLogicalColumns() - 1 || y > m_objCapWindowStruct.GetLogicalRows() - 1)
						{
							vImageDataStroct.RemoveAt(i);
							continue;
						}
					}
					
					// Any other direction writes the positions back unchanged.
					objImageDataStroct.SetColumnPosition(x);
					objImageDataStroct.SetRowPosition(y);
				}
				vImageDataStroct.TrimToSize();
			}
		}
		
		public virtual void SetMultibyteCharWidth(int iWidth)
		{
			// The width must be even and not negative, so 0 and 16 are accepted and 15 is
			// rejected.
			if (iWidth < 0 || iWidth % 2 != 0)
			{
				throw new IllegalParameterException(1004, "iWidth");
			}
			m_iMultibyteCharWidth = iWidth;
		}
	}
}
