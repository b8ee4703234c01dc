namespace jp.co.mivolix.upos.core.v1_11_0002.disp.win
{
    using System;
    using System.Collections;

    using jp.co.mivolix.upos.core.v1_11_0002.disp;
    using jp.co.mivolix.upos.core.v1_11_0002.disp.image;
    using jp.co.mivolix.upos.core.v1_11_0002.disp.io;
    using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
    using jp.co.mivolix.uposcommon;
    using jp.co.mivolix.uposcommon.util.XML;

    /// <summary>
    /// This class is graphic window class.
    /// </summary>
    public class GraphicWindow : TextWindow, BaseGraphicWindow
    {
        #region members

        /// <summary>Value of m_objDisplayImage </summary>
        protected BaseDisplayImage  m_objDisplayImage;
        /// <summary>Value of m_objSetImage</summary>
        protected BaseSetImage			m_objSetImage;

        #endregion

        #region public method

        /// <summary>
        /// Create instance only once when instantiating object.
        /// </summary>
        /// <param name="objCapWindowStruct">
        ///		Capability information
        ///		Specify null when changing the virtual display window device not yet connected to a physical display device.
        /// </param>
        /// <param name="objDeviceInfo">
        ///		[XMLDeviceInfo] Device information XML
        /// </param>
        /// <param name="objDisplayPortControl">
        ///		Instance of BaseDisplayPortControl to be controlled
        ///		Specify null when don't controlling.
        /// </param>
        public override void CreateWindow(CapWindowStruct objCapWindowStruct, BaseXMLDeviceInfo objDeviceInfo, DisplayPortControl objDisplayPortControl)
        {
            if (objDeviceInfo == null) {
                throw new IllegalParameterException(1004, "objDeviceInfo");
            }

            // The image manager is created and initialised before base.CreateWindow, because the
            // base builds the logical window data through CreateDisplayDataInstance, which hands
            // m_objDisplayImage to the new GraphicDisplayData.
            m_objDisplayImage								= CreateDisplayImage();
            m_objDisplayImage.InitInstance(objDeviceInfo);

            // These two fields are cleared before the base call so that the display data built
            // inside it receives no substitute character and character code 0.
            m_objNoChar										= null;
            m_iDefaultCharacterCode							= 0;
            base.CreateWindow(objCapWindowStruct, objDeviceInfo, objDisplayPortControl);

            // Graphic windows always report internal vertical marquee support, and this overrides
            // whatever the base set during creation.
            m_bCapInternalVMarquee							= true;

            DisplayWindowCommand	objDisplayWindowCommand	= new DisplayWindowCommand();
            // The create command is computed last, so the value left in m_abyOutputCommand after
            // creation is the graphic-window create command and not anything the base produced.
            m_abyOutputCommand								= objDisplayWindowCommand.GetCreateGraphicWindowCommand(objCapWindowStruct);
        }

        /// <summary>
        /// display the specified bitmap file.
        /// </summary>
        /// <param name="strFilename">
        ///		Specify image file name to load in Value.
        ///		Specify the absolute path.
        /// </param>
        /// <param name="iWidth">
        ///		To indicate the width of the displayed image
        ///		The height to be displayed automatically adjust
        ///		to maintain the aspect ratio of the image.
        ///		If you specify -1, it is displayed in the original display size.
        /// </param>
        /// <param name="iAlignmentX">
        ///		Specify Specify any of the following numerical
        ///		x-coordinate of the upper left position of the image.
        ///		0		: Left Align
        ///		numeric	: Position to specify a multiple of the horizontal axis of the dot
        ///		-1		: Right Align
        /// </param>
        /// <param name="iAlignmentY">
        ///		Specify any of the following numerical
        ///		y-coordinate of the upper left position of the image.
        ///		0		: Upper Align
        ///		numeric	: Position to specify a multiple of the vertical axis of the dot
        ///		-1		: Bottom Align
        /// </param>
        public override void DisplayBitmap(string strFilename, int iWidth, int iAlignmentX, int iAlignmentY)
        {
            // A bitmap is refused while a marquee runs; once that check passes, any leftover
            // marquee object is dropped before the teletype check.
            if (IsMarqueeMode()) { 
                throw new DisplayWindowException(32, "Marquee is in execution.");
            }
            m_objMarquee                    = null;

            if (IsTeletypeMode()) {
                throw new DisplayWindowException(31, "Teletype mode");
            }

            int                 iImageNumber                = 0;
            // The cursor position is read before the image is registered, so the image is anchored
            // at the cursor position as it was when the call began.
            int                 iCursorRow                  = m_objDisplayWindowProperties.GetCursorRow();
            int                 iCursorColumn               = m_objDisplayWindowProperties.GetCursorColumn();
            TextDisplayData     objCurrentTextData          = null;

            try {
                // The returned image number identifies the registered bitmap; GetRegistrationImage
                // looks up numbers of 256 and above in this image manager.
                iImageNumber                                = m_objDisplayImage.DisplayBitmap(strFilename, iWidth, iAlignmentX, iAlignmentY);
            } catch (DisplayImageException e) {
                // An image failure is wrapped as error 52 with the cause attached, while parameter
                // errors reach the caller unchanged.
                throw new DisplayWindowException(52, e);
            } catch (IllegalParameterException e) {
                throw e;
            }

            // The output command is emptied first, so a failure below leaves no stale command from
            // an earlier call.
            m_abyOutputCommand                              = new byte[0];

            lock (objCurrentTextData = m_objCurrentLogicalWindowData) {
                try {
                    // An IllegalParameterException from command creation leaves an empty command
                    // and is not reported, while a DisplayWindowException reaches the caller.
                    m_abyOutputCommand                      = ((GraphicDisplayData) m_objCurrentLogicalWindowData).CreateImageCommandAndData(iCursorRow, iCursorColumn, iImageNumber, m_objCharacterData);
                } catch (DisplayWindowException e) {
                    throw e;
                } catch (IllegalParameterException) {
                    m_abyOutputCommand                      = new byte[0];
                }
            }
            // The window cursor follows the logical data only when cursor update is on; otherwise
            // it stays where it was before the bitmap.
            if (m_objDisplayWindowProperties.GetCursorUpdate()) {
            	m_objDisplayWindowProperties.SetCursorRow(m_objCurrentLogicalWindowData.GetCursorRow());
            	m_objDisplayWindowProperties.SetCursorColumn(m_objCurrentLogicalWindowData.GetCursorColumn());
            }
        }

        /// <summary>
        /// Save the display data of display window in the working area.
        /// </summary>
        public override void SaveData()
        {
            base.SaveData();

            // The base saves the text data first, and then the working image state is saved so
            // that text and images can be undone together.
            m_objDisplayImage.SaveWorkImage();
        }

        /// <summary>
        /// Restores the display data of the display window was saved in the working area.
        /// </summary>
        public override void UndoData()
        {
            base.UndoData();

            // Undo clears the working image area after the base restores the text data.
            m_objDisplayImage.ClearWorkImage();
        }

        /// <summary>
        /// Display window get device command.
        /// </summary>
        /// <returns>   
        ///		byte It is set the device command that received from the display device.
        /// </returns>
        public override byte[] GetOutputCommand()
        {
            // Null and empty both come back as a new empty array, so callers never receive null.
            if (m_abyOutputCommand == null || m_abyOutputCommand.Length == 0) {
                return new byte[0];
            }

            // A copy is returned so that a caller cannot change the stored command.
            byte[]	abyCopyValue	= new byte[m_abyOutputCommand.Length];
            m_abyOutputCommand.CopyTo(abyCopyValue, 0);

            return (abyCopyValue);
        }

        /// <summary>
        /// Display window get device command.
        /// </summary>
        /// <returns>   
        ///		byte It is set the device command(create window command).
        /// </returns>
        public override byte[] GetCreateWindowCommand()
        {
        	DisplayWindowCommand	objDisplayWindowCommand	= new DisplayWindowCommand();
            return (objDisplayWindowCommand.GetCreateGraphicWindowCommand(m_objCapWindowStruct));
        }

        /// <summary>
        /// Set Line Spacing.
        /// </summary>
        /// <param name="iLineSpacing">
        ///		Specify to add to the basic character height of the display window as the line spacing.
        ///		The line spacing specified here is in dot.
        /// </param>
        public override void SetLineSpacing(int iLineSpacing)
        {
            // Zero is accepted and adds no extra spacing; only negative values are rejected,
            // although the message names iScrollRows.
            if (iLineSpacing < 0) {
                throw new IllegalParameterException(1004, "iScrollRows");
            }

            m_objCharacterData.SetLineSpacing(iLineSpacing);
        }

        /// <summary>
        /// Set Font Type.
        /// </summary>
        /// <param name="iFontType">
        ///		Specify the attribute of the font.
        ///		1 : Normal font
        ///		2 : Fine font
        /// </param>
        /// <param name="iCharWidth">
        ///		Specify the width of the fine window font.
        /// </param>
        /// <param name="iCharHeight">
        ///		Specify the height of the fine window font.
        /// </param>
        public override void SetFontType(int iFontType, int iCharWidth, int iCharHeight)
        {
            // Only 1 (normal) and 2 (fine) are valid; width and height must each be at least 1.
            if (iFontType != 1 && iFontType != 2) {
                throw new IllegalParameterException(1004, "iFontType");
            }

            if (iCharWidth <= 0) {
                throw new IllegalParameterException(1004, "iCharWidth");
            }

            if (iCharHeight <= 0) {
                throw new IllegalParameterException(1004, "iCharHeight");
            }

            m_objCharacterData.SetFontType(iFontType);
            m_objCharacterData.SetCharWidth(iCharWidth);
            m_objCharacterData.SetCharHeight(iCharHeight);

            // Existing display data receives the new font at once; when there is none, the
            // settings are picked up later when display data is created.
            if (m_objCurrentLogicalWindowData != null) {
                ((GraphicDisplayData) m_objCurrentLogicalWindowData).SetInternalAttribute(m_objCharacterData);
            }
        }

        /// <summary>
        /// Destroy window.
        /// </summary>
        public override void DestroyWindow()
        {
            base.DestroyWindow();

            DisplayWindowCommand	objDisplayWindowCommand		= new DisplayWindowCommand();
            // The base tears the window down first, and the delete command then replaces any
            // pending output command.
            m_abyOutputCommand                                  = objDisplayWindowCommand.GetDeleteGraphicWindowCommand(m_objCapWindowStruct);
        }

        /// <summary>
        /// Get current window type.
        /// </summary>
        /// <returns>
        ///		2 : Graphic window
        /// </returns>
        public override int GetCurrentWindowType()
        {
            // The value 2 identifies a graphic window.
            return (2);
        }

        /// <summary>
        /// Delete the value of the image data structure.
        /// </summary>
        public override void DeleteBaseDisplayWindow()
        {
            base.DeleteBaseDisplayWindow();

            // The reference to the image set object is dropped but not destroyed, because it is
            // supplied from outside through SetBaseSetImage.
            m_objSetImage                       = null;

            // The image manager belongs to this window, so it is destroyed here; calling this
            // twice would hit a null reference.
            m_objDisplayImage.DestroyInstance();
            m_objDisplayImage                   = null;
        }

        /// <summary>
        /// The value of the image set device is set.
        /// </summary>
        /// <param name="objSetIamge">
        ///		The value of the image set device use will be set.
        /// </param>
        public virtual void SetBaseSetImage(BaseSetImage objSetIamge)
        {
            // Null is rejected; the stored value is passed to display data created afterwards in
            // CreateDisplayDataInstance.
            if (objSetIamge == null) {
                throw new IllegalParameterException(1004, "objSetIamge");
            }

            m_objSetImage                       = objSetIamge;
        }

        /// <summary>
        /// It is determination of the existence of the image that is being drawn.
        /// </summary>
        /// <param name="iImageNumber">
        ///		Image number to be checked
        /// </param>
        /// <returns>
        ///		TRUE  : Drawing
        ///		FALSE : Not drawing
        /// </returns>
        public virtual bool IsDisplayImage(int iImageNumber)
        {
            // A negative number, or no display data yet, throws instead of returning false.
            if (iImageNumber < 0 || m_objCurrentLogicalWindowData == null) {
                throw new IllegalParameterException(1004, "iImageNumber");
            }

            ArrayList    vImageData         = null;
            vImageData                      = ((GraphicDisplayData) m_objCurrentLogicalWindowData).GetImageDataStruct(false);
            ImageDataStruct
                            objImageData    = null;
            int             iCount          = vImageData.Count;
            bool            bResult         = false;

            // This is a linear search through the images currently placed, and it stops at the
            // first match.
            for (int i = 0; i < iCount; i++) {
                objImageData                = (ImageDataStruct) vImageData[i];
                if (objImageData.GetImageNumber() == iImageNumber) {
                    bResult                 = true;
                    break;
                }
            }

            return (bResult);
        }

        #endregion

        #region protected method

        /// <summary>
        /// Generate an instance of TextDisplayData.
        /// </summary>
        /// <param name="objWindowStruct">
        ///		Window information
        /// </param>
        /// <returns>
        ///		Generated instance
        /// </returns>
        protected override TextDisplayData CreateDisplayDataInstance(CapWindowStruct objWindowStruct)
        {
            GraphicDisplayData	objGraphicDisplayData	= null;
            // The concrete type comes from the configured class and assembly names, so it must be
            // a GraphicDisplayData or this cast throws.
            objGraphicDisplayData						= (GraphicDisplayData) CreateInstcance(m_objClassName.GetGraphicDisplayData(), m_objClassName.GetGraphicDisplayDataAssem());
            objGraphicDisplayData.SetCapWindowStruct(objWindowStruct);
            // The image manager and image set must be attached before InitImageList, which may
            // depend on them.
            objGraphicDisplayData.SetDisplayImage(m_objDisplayImage);
            objGraphicDisplayData.SetSetImage(m_objSetImage);
            objGraphicDisplayData.InitImageList();
            objGraphicDisplayData.CreateCharacterDataStruct(objWindowStruct.GetLogicalRows(), objWindowStruct.GetLogicalColumns());
            objGraphicDisplayData.SetNoCharacter(m_objNoChar);
            objGraphicDisplayData.SetInternalAttribute(m_objCharacterData);
            objGraphicDisplayData.SetCapEscapeSequenceStruct(m_objCapEscapeSequence);
            objGraphicDisplayData.SetSupportMultibyteCommand(m_bSupportMultibyteCommand);
            // The backup is a clone of the freshly configured data, so an undo returns to this
            // initial state.
            m_objBackupLogicalWindowData				= (GraphicDisplayData) objGraphicDisplayData.Clone();

            return (objGraphicDisplayData);
        }

        /// <summary>
        /// Create an instance of BaseDisplayTeletype.
        /// </summary>
        /// <returns>Instance of BaseDisplayTeletype</returns>
        protected override BaseDisplayTeletype CreateTeletypeInstance()
        {
            return ((BaseDisplayTeletype) CreateInstcance(m_objClassName.GetGraphicTeletype(), m_objClassName.GetGraphicTeletypeAssem()));
        }

        /// <summary>
        /// Create an instance of BaseDisplayMarquee.
        /// </summary>
        /// <returns>Instance of BaseDisplayMarquee</returns>
        protected override BaseDisplayMarquee CreateMarqueeInstance()
        {
            return ((BaseDisplayMarquee) CreateInstcance(m_objClassName.GetGraphicMarquee(), m_objClassName.GetGraphicMarqueeAssem()));
        }

        /// <summary>
        /// Create an instance of BaseDisplayImage.
        /// </summary>
        /// <returns>Instance of BaseDisplayImage</returns>
        protected virtual BaseDisplayImage CreateDisplayImage()
        {
            return ((BaseDisplayImage) CreateInstcance(m_objClassName.GetDisplayImage(), m_objClassName.GetDisplayImageAssem()));
        }

        /// <summary>
        /// All of the values that arguments clear is cleared.
        /// </summary>
        /// <param name="objClearData">
        ///		Instance to be cleared
        /// </param>
        protected override void ClearData(TextDisplayData objClearData)
        {
            // Bitmaps are deleted except when the marquee type is 5, in which case the registered
            // images are kept across the clear.
            if (m_objDisplayWindowProperties.GetMarqueeType() != 5) {
                m_objDisplayImage.DeleteAllBitmap();
            }
            
            base.ClearData(objClearData);

            // The image list is reset under the same lock that other users of the display data
            // take.
            lock (objClearData) {
                ((GraphicDisplayData) objClearData).InitImageList();
            }

        }

        /// <summary>
        /// Retrieve Image information Bitmap.
        /// </summary>
        /// <param name="iImageNumber">
        ///		Image number to be retrieved
        /// </param>
        /// <returns>
        ///		Image information Bitmap
        /// </returns>
        protected virtual RegistrationImageStruct	GetRegistrationImage(int iImageNumber)
        {
            RegistrationImageStruct	objRegistrationImageStruct		= null;
            // Numbers of 256 and above belong to this window's image manager; lower numbers are
            // looked up in the external image set, which must already be set.
            if (iImageNumber >= 256) {
                objRegistrationImageStruct	= m_objDisplayImage.SearchImage(iImageNumber);
            } else {
                objRegistrationImageStruct	= m_objSetImage.SearchImage(iImageNumber);
            }
            return (objRegistrationImageStruct);
        }

        /// <summary>
        /// Move the contents of the display window of the specified number of units in the specified direction.
        /// </summary>
        /// <param name="iDirection">
        ///		Direction in which to shift
        /// </param>
        /// <param name="iUnits">
        ///		Units to shift
        /// </param>
        protected override void MoveHorizontalWindowData(int iDirection, int iUnits)
        {
            base.MoveHorizontalWindowData(iDirection, iUnits);
            // The image positions are shifted after the text so that both stay aligned by the same
            // number of units.
            MoveImageData(iDirection, iUnits);
        }

        /// <summary>
        /// Move the contents of the display window of the specified number of units in the specified direction.
        /// </summary>
        /// <param name="iDirection">
        ///		Direction in which to shift
        /// </param>
        /// <param name="iUnits">
        ///		Units to shift
        /// </param>
        protected override void MoveVerticalWindowData(int iDirection, int iUnits)
        {
            base.MoveVerticalWindowData(iDirection, iUnits);
            MoveImageData(iDirection, iUnits);
        }

        /// <summary>
        /// Move the contents of the image data of the specified number of units in the specified direction.
        /// </summary>
        /// <param name="iDirection">
        ///		Direction in which to shift
        /// </param>
        /// <param name="iUnits">
        ///		Units to shift
        /// </param>
        protected virtual void MoveImageData(int iDirection, int iUnits)
        {
            ArrayList			vImageData				= null;
            int					iCount					= 0;
            int					iColumn					= 0;
            int					iRow					= 0;
            int					iImageNumber			= 0;
            ImageDataStruct
                                objImageData			= null;
            RegistrationImageStruct
                                objRegistrationImage	= null;

            lock (m_objCurrentLogicalWindowData)
            {
                vImageData	= ((GraphicDisplayData) m_objCurrentLogicalWindowData).GetImageDataStruct(false);
                iCount		= vImageData.Count;
                objImageData										= null;
                objRegistrationImage								= null;

                // The loop runs backwards so that RemoveAt(i) does not skip the next element.
                for (int i = iCount - 1; i >= 0; i--) {
                    objImageData									= (ImageDataStruct) vImageData[i];
                    iImageNumber									= objImageData.GetImageNumber();
                    iColumn											= objImageData.GetColumnPosition();
                    iRow											= objImageData.GetRowPosition();
                    objRegistrationImage							= GetRegistrationImage(iImageNumber);

                    // Directions 1 and 3 shift up and left. An image is dropped once it lies
                    // entirely off the top or left edge. For example, column 2 with width 3
                    // shifted by 5 gives -3 + 3 = 0, so it is removed.
                    if (iDirection == 3 || iDirection == 1) {
                        if (iDirection == 1) {
                            iRow									= iRow - iUnits;
                        } else if (iDirection == 3) {
                            iColumn									= iColumn - iUnits;
                        }

                        // objRegistrationImage must not be null here, so every placed image needs
                        // a registered entry.
                        if ((iColumn + objRegistrationImage.GetImageWidth() <= 0) || (iRow + objRegistrationImage.GetImageHeight() <= 0)) {
                            vImageData.RemoveAt(i);
                            continue;
                        }
                    } else if (iDirection == 4 || iDirection == 2) {
                        if (iDirection == 2) {
                            iRow									= iRow + iUnits;
                        } else if (iDirection == 4) {
                            iColumn									= iColumn + iUnits;
                        }

                        if ((iColumn > m_objCapWindowStruct.GetLogicalColumns() - 1) || (iRow > m_objCapWindowStruct.GetLogicalRows() - 1)) {
                            vImageData.RemoveAt(i);
                            continue;
                        }
                    }

                    objImageData.SetColumnPosition(iColumn);
                    objImageData.SetRowPosition(iRow);
                }
                // Removals can leave spare capacity, which is released here.
                vImageData.TrimToSize();
            }
        }

        #endregion

        #region public method

        /// <summary>
        /// Set the width of the multibyte character.
        /// </summary>
        /// <param name="iWidth">
        ///		Width of the multibyte character
        /// </param>
        public virtual void SetMultibyteCharWidth(int iWidth)
        {
            // Zero is allowed; the width must be even because the analyser halves it per byte.
            if ((iWidth < 0) || (iWidth % 2 != 0)) {
                throw new IllegalParameterException(1004, "iWidth");
            }
            m_iMultibyteCharWidth = iWidth;
        }

        #endregion
    }
}
