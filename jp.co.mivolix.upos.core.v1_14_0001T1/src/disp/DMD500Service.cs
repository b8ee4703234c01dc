/*
 * Configures a line display service object on top of CommonDisplayService, supplying device
 * limits, font metrics, capability properties and code pages through overrides of the base class.
 * Two configured values, m_iXMLCharacterMode and m_iXMLTwoByteChar, choose the character grid,
 * glyph size, default font and code pages. DirectIO commands 101 to 105 are handled here. Each
 * goes to a DoDirectIO method that reads or writes the first element of a one-element array, which
 * is copied from data and back into it; other commands go to the base. These handlers share
 * graphic-window state. Creating a graphic window is only requested through a flag, line spacing
 * and font apply at once to an existing graphic window, and transparency must be set before one
 * exists.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
using ErrorCode = Microsoft.PointOfService.ErrorCode;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.disp
{
    /// <summary>
    /// Registers the class with Microsoft.PointOfService as a LineDisplay service object; the
    /// trailing 1 and 14 are the major and minor UnifiedPOS version it declares.
    /// </summary>
    [Microsoft.PointOfService.ServiceObjectAttribute(
        Microsoft.PointOfService.DeviceType.LineDisplay,
         "DM-D500(v1_14_0001T1)" ,
         "MIVOLIX DM-D500 Display" ,
        1, 14)]
    public class DMD500Service : CommonDisplayService
    {

        /// <summary>
        /// Class constructor.
        /// </summary>
        public DMD500Service()
            : base()
        {
            // Only descriptive strings are set in the constructor; device limits and capabilities
            // are set later in the Initialize overrides below.
            CommonProperties.ServiceObjectDescription = "DM-D500 LineDisplay Service Driver, Copyright(c) Ixvomex Mivolix Corporation 2000-2023";
            CommonProperties.DeviceDescription = "MIVOLIX DM-D500 LineDisplay";
            CommonProperties.DeviceName = "DM-D500";
        }

        /// <summary>
        /// Direct I/O
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="data">Data</param>
        /// <param name="obj">Object</param>
        protected override void DirectIO(int command, ref int data, ref object obj)
        {
            // Locking the instance serializes DirectIO calls, since the handlers read and change
            // shared fields such as the line spacing, current graphic font and transparency flag.
            lock (this)
            {
                // It checks to make sure the status is enable.
                CheckOpenClaimEnable();
                // Initializing a parameter
                int[] ai = new int[1];
                // Handlers work on this one-element copy of data. For commands handled here, the
                // value left in ai[0] is written back to data at the end; for example, command 104
                // on a graphic window turns data into 1.
                ai[0] = data;
                // The null check on obj runs before the switch, so it also applies to commands
                // passed on to the base implementation.
                if (obj == null)
                {
                    CreateExceptionBadParam(3, "obj", null);
                }
                switch (command)
                {
                    // UPOS_DI_CREATE_GRAPHIC
                    case 101:
                        DoDirectIOGraphic();
                        break;
                    // UPOS_DI_SETLINESPACING
                    case 102:
                        DoDirectIOSetLineSpace(ai);
                        break;
                    // UPOS_DI_SET_BITMAP_MODE
                    case 103:
                        DoDirectIOSetFont(ai);
                        break;
                    // UPOS_DI_GET_CURRENT_MODE
                    case 104:
                        DoDirectIOGetMode(ai);
                        break;
                    // UPOS_DI_SET_BKGCOLOR
                    case 105:
                        DoDirectIOGWStyle(ai);
                        break;
                    default:
                        // Unknown commands go to the base with the caller's own data and obj;
                        // returning here skips the copy-back from ai, which only the local
                        // handlers fill.
                        base.DirectIO(command, ref data, ref obj);
                        return;
                }
                data = ai[0];
            }
        }

        /// <summary>
        /// Initialize the display service.
        /// </summary>
        protected override void InitializeDisplayService()
        {
            // Set the number of fonts supported
            m_iSupportFontCount = 2;
            m_iMaxGraphicRows = 256;
            m_iMaxGraphicColumns = 1024;
            m_iMaxCharacterColumns = 200;
            m_iMaxCharacterRows = 50;
            // Default graphic line spacing; DirectIO 102 replaces it with any value from 0 to 64.
            m_iLineSpacing = 16;
            // Both metric arrays are sized by the font count and only indices 0 and 1 are filled.
            // The GetGlyph and GetMaxGlyphCount arrays are sized the same way and write the same
            // two indices, so changing the count means changing all of them.
            m_aiCharacterWidth = new int[m_iSupportFontCount];
            m_aiCharacterHeight = new int[m_iSupportFontCount];
            // Font 0 is an 8x16 cell and font 1 a 6x8 cell; DoDirectIOSetFont selects between
            // these two indices with values 0 and 1.
            m_aiCharacterWidth[0] = 8;
            m_aiCharacterHeight[0] = 16;
            m_aiCharacterWidth[1] = 6;
            m_aiCharacterHeight[1] = 8;
            m_iMultibyteWidth = 16;
            m_bSupportMultibyteCommand = true;
            m_objDisplayPortControl.SetSupportZOder(true);
        }

        /// <summary>
        /// Initialize the property value for the device.
        /// It is settled from the device specifications and Hardware Requirements Definition.
        /// </summary>
        protected override void InitializePropertyValue()
        {
            // The base values are set first, so every capability and property set below overrides
            // whatever the base assigned for the same property.
            base.InitializePropertyValue();
            LineDisplayProperties prop = (LineDisplayProperties)m_objProperties;
            prop.SetCapBlink(1);
            prop.SetCapBitmap(true);
            prop.SetCapBlinkRate(true);
            prop.SetCapBrightness(true);
            prop.SetCapCursorType(0);
            prop.SetCapCustomGlyph(true);
            prop.SetCapDescriptors(false);
            prop.SetCapHMarquee(true);
            prop.SetCapICharWait(true);
            prop.SetCapMapCharacterSet(false);
            prop.SetCapReadBack(1);
            prop.SetCapReverse(2);
            prop.SetCapScreenMode(false);
            prop.SetCapVMarquee(false);
            prop.SetBlinkRate(1600);
            prop.SetCurrentWindow(0);
            // The custom glyph range ' ' to '~' covers 95 character codes (0x20 to 0x7E), the same
            // count GetMaxGlyphCount reports for each font.
            Microsoft.PointOfService.RangeOfCharacters[] customGlyphListMaximums ={ new Microsoft.PointOfService.RangeOfCharacters(' ', '~') };
            prop.SetCustomGlyphList(customGlyphListMaximums);
            prop.SetDeviceBrightness(100);
            prop.SetDeviceDescriptors(0);
            prop.SetDeviceWindows(4);
            prop.SetMapCharacterSet(false);
            prop.SetMaximumX(256);
            prop.SetMaximumY(64);
            prop.SetScreenMode(0);
        }

        /// <summary>
        /// Initialize the property value related 2byte character for the device.
        /// </summary>
        protected override void InitializeTwoByte()
        {
            // If m_iXMLTwoByteChar is neither 1 nor 2, no case matches and the properties get
            // character set 0 and an empty list.
            int iCharacterSet = 0;
            int[] aiCharacterSetList = new int[0];
            switch (m_iXMLTwoByteChar)
            {
                // japanese
                case 1:
                    iCharacterSet = 932;
                    int[] characterSetList =
                    {
                        437,   // CP437 - U.S.A.
                        850, // CP850 - MULTI LINGUAL
                        852, // CP852 - LATIN2
                        858, // CP858 - EURO
                        860, // CP860 - PORTUGUESE
                        863, // CP863 - CAN FRENCH
                        865, // CP865 - NORDIC
                        866, // CP866 - CYRILLIC
                        932, // CP932 - SHIFT JIS 
                        999, // CP999 - Default TON
                        1252 }; // CP1252 - LATIN
                    aiCharacterSetList = characterSetList;
                    break;
                // chinese
                case 2:
                    // The current set here is 437 while the list also contains 936, so the Chinese
                    // code page is listed but not made current.
                    iCharacterSet = 437; //437
                    int[] characterSetList1 =
                    {
                        437,   // CP437 - U.S.A.
                        850, // CP850 - MULTI LINGUAL
                        852, // CP852 - LATIN2
                        858, // CP858 - EURO
                        860, // CP860 - PORTUGUESE
                        863, // CP863 - CAN FRENCH
                        865, // CP865 - NORDIC
                        866, // CP866 - CYRILLIC
                        936, // CP936 - SIMPLE CHINESE
                        999, // CP999 - Default TON
                        1252 }; // CP1252 - LATIN
                    aiCharacterSetList = characterSetList1;
                    break;
            }
            ((LineDisplayProperties)m_objProperties).SetCharacterSet(iCharacterSet);
            ((LineDisplayProperties)m_objProperties).SetCharacterSetList(aiCharacterSetList);
        }

        /// <summary>
        /// Initialize the property value related the character mode for the device.
        /// </summary>
        protected override void InitializeCharacterMode()
        {
            int iCapCharacterSet = 0;
            int iGlyphWidth = 0;
            int iGlyphHeight = 0;
            int iDeviceRows = 0;
            int iDeviceColumns = 0;
            int iGlyphDefaultFont = 0;
            Microsoft.PointOfService.DisplayScreenMode[] screenModeList;
            // m_iXMLCharacterMode selects the text grid. Mode 0 gives 2 rows by 20 columns of 8x16
            // glyphs, and mode 1 gives 8 by 42 of 5x7 glyphs with font 1 as default. Modes 2 to 4
            // give 2, 3 or 4 rows by 32 columns of 8x16 glyphs.
            switch (m_iXMLCharacterMode)
            {
                case 0:
                    iCapCharacterSet = 10;
                    iGlyphWidth = 8;
                    iGlyphHeight = 16;
                    iDeviceRows = 2;
                    iDeviceColumns = 20;
                    iGlyphDefaultFont = 0;
                    break;
                case 1:
                    iCapCharacterSet = 10;
                    iGlyphWidth = 5;
                    iGlyphHeight = 7;
                    iDeviceRows = 8;
                    iDeviceColumns = 42;
                    iGlyphDefaultFont = 1;
                    break;
                case 2:
                    // Modes 2 to 4 and the fallback report CapCharacterSet 11, while modes 0 and 1
                    // report 10.
                    iCapCharacterSet = 11;
                    iGlyphWidth = 8;
                    iGlyphHeight = 16;
                    iDeviceRows = 2;
                    iDeviceColumns = 32;
                    iGlyphDefaultFont = 0;
                    break;
                case 3:
                    iCapCharacterSet = 11;
                    iGlyphWidth = 8;
                    iGlyphHeight = 16;
                    iDeviceRows = 3;
                    iDeviceColumns = 32;
                    iGlyphDefaultFont = 0;
                    break;
                case 4:
                    iCapCharacterSet = 11;
                    iGlyphWidth = 8;
                    iGlyphHeight = 16;
                    iDeviceRows = 4;
                    iDeviceColumns = 32;
                    iGlyphDefaultFont = 0;
                    break;
                // default is CharacterMode = 4
                default:
                    iCapCharacterSet = 11;
                    iGlyphWidth = 8;
                    iGlyphHeight = 16;
                    iDeviceRows = 4;
                    iDeviceColumns = 32;
                    iGlyphDefaultFont = 0;
                    break;
            }
            ((LineDisplayProperties)m_objProperties).SetCapCharacterSet(iCapCharacterSet);
            ((LineDisplayProperties)m_objProperties).SetDeviceColumns(iDeviceColumns);
            ((LineDisplayProperties)m_objProperties).SetDeviceRows(iDeviceRows);
            ((LineDisplayProperties)m_objProperties).SetGlyphHeight(iGlyphHeight);
            ((LineDisplayProperties)m_objProperties).SetGlyphWidth(iGlyphWidth);
            // The screen mode list holds one entry matching the selected rows and columns, so only
            // that grid is advertised.
            screenModeList = new Microsoft.PointOfService.DisplayScreenMode[]{ new Microsoft.PointOfService.DisplayScreenMode(iDeviceRows, iDeviceColumns) };
            ((LineDisplayProperties)m_objProperties).SetScreenModeList(screenModeList);
            // Each character mode setup resets the graphic font to index 0, undoing any earlier
            // DirectIO 103 choice, while m_iGlyphDefaultFont keeps the mode's own default font.
            m_iCurrentGraphicFontType = 0;
            m_iGlyphDefaultFont = iGlyphDefaultFont;
        }

        /// <summary>
        /// Get the glyph width size.
        /// </summary>
        protected override int[] GetGlyphWidthSize()
        {
            // Entries 0 and 1 match the glyph widths of the 8x16 and 5x7 character modes; the
            // array length follows m_iSupportFontCount, but only these two entries are written.
            int[] glyphSize = new int[m_iSupportFontCount];
            glyphSize[0] = 8;
            glyphSize[1] = 5;
            return glyphSize;
        }

        /// <summary>
        /// Get the glyph height size.
        /// </summary>
        protected override int[] GetGlyphHeightSize()
        {
            int[] glyphSize = new int[m_iSupportFontCount];
            glyphSize[0] = 16;
            glyphSize[1] = 7;
            return glyphSize;
        }

        /// <summary>
        /// Get the max glyph count.
        /// </summary>
        protected override int[] GetMaxGlyphCount()
        {
            int[] glyphSize = new int[m_iSupportFontCount];
            // 95 glyphs per font, matching the ' ' to '~' custom glyph range set in
            // InitializePropertyValue.
            glyphSize[0] = 95;
            glyphSize[1] = 95;
            return glyphSize;
        }

        /// <summary>
        /// Get the initialize command.
        /// </summary>
        protected override byte[] GetInitializeCommand()
        {
            // Commands are concatenated in order: the base initialize sequence, then cursor off,
            // then the select-window command built from the configured character mode number.
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray command
                = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(new byte[0]);
            // initialize command
            command.Append(base.GetInitializeCommand());
            // Cursor-off command
            command.Append(m_objCommand.GetCursorOffCommand());

            // Setting current windows command
            command.Append(m_objCommand.GetSetCurrentWindowCommand(m_iXMLCharacterMode));
            return command.GetBytes();
        }

        /// <summary>
        /// Perform DirectIO processing corresponding to the UPOS_DI_CREATE_GRAPHIC.
        /// </summary>
        protected virtual void DoDirectIOGraphic()
        {
            // CheckGraphicWindow returns -1 when no graphic window exists, otherwise that window's
            // index in m_aobjBaseDisplayWindow, so a second graphic window cannot be requested.
            if (CheckGraphicWindow() != -1)
            {
                throw new Microsoft.PointOfService.PosControlException("The graphic mode window has been created already.", Microsoft.PointOfService.ErrorCode.Illegal);
            }
            // Only the request is recorded; no window is created in this method.
            m_bNextCreateGraphic = true;
        }

        /// <summary>
        /// Perform DirectIO processing corresponding to the UPOS_DI_SETLINEPACING.
        /// </summary>
        protected virtual void DoDirectIOSetLineSpace(int[] aiData)
        {
            // DirectIO always passes a one-element array, so this check matters only for other
            // callers of this virtual method.
            if (aiData == null || aiData.Length == 0)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            int iLineSpace = aiData[0];
            // Accepted spacing is 0 to 64 inclusive; for example, 65 or -1 leads to
            // CreateExceptionBadParam.
            if (iLineSpace < 0
                || iLineSpace > 64)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            // The new spacing is stored in m_iLineSpacing and, if a graphic window already exists,
            // applied to it at once.
            m_iLineSpacing = iLineSpace;
            int iGraphicWindow = CheckGraphicWindow();
            if (iGraphicWindow != -1)
            {
                jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.BaseDisplayWindow objBaseDisplayWindow = m_aobjBaseDisplayWindow[iGraphicWindow];
                SetLineSpacing(objBaseDisplayWindow);
            }
        }

        /// <summary>
        /// Perform DirectIO processing corresponding to the UPOS_DI_SET_BITMAP_MODE.
        /// </summary>
        protected virtual void DoDirectIOSetFont(int[] aiData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            // Only 0 and 1 are valid, the two font indices set up in InitializeDisplayService.
            switch (aiData[0])
            {
                case 0:
                    m_iCurrentGraphicFontType = 0;
                    break;
                case 1:
                    m_iCurrentGraphicFontType = 1;
                    break;
                default:
                    CreateExceptionBadParam(2, "data", null);
                    break;
            }

            // The selected font applies at once to an existing graphic window; without one it only
            // changes m_iCurrentGraphicFontType.
            int iGraphicWindow = CheckGraphicWindow();
            if (iGraphicWindow != -1)
            {
                jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.BaseDisplayWindow objBaseWindow = m_aobjBaseDisplayWindow[iGraphicWindow];
                SetFontType(objBaseWindow);
            }
        }

        /// <summary>
        /// Perform DirectIO processing corresponding to the UPOS_DI_GET_CURRENT_MODE.
        /// </summary>
        protected virtual void DoDirectIOGetMode(int[] aiData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            // The mode comes from the current display window, not from whether any graphic window
            // exists.
            int iWindowType = GetCurrentDisplayWindow().GetCurrentWindowType();
            int iMode = 0;
            switch (iWindowType)
            {
                // text mode window
                case 1:
                    iMode = 0;
                    break;
                // graphic mode window
                case 2:
                    iMode = 1;
                    break;
                // Window types other than 1 and 2 are reported as text mode 0.
                default:
                    iMode = 0;
                    break;
            }
            // Writing into aiData[0] is how the result reaches the caller: DirectIO copies ai[0]
            // back into data.
            aiData[0] = iMode;
        }

        /// <summary>
        /// Perform DirectIO processing corresponding to the UPOS_DI_SET_BKGCOLOR.
        /// </summary>
        protected virtual void DoDirectIOGWStyle(int[] aiData)
        {
            if (aiData == null || aiData.Length == 0)
            {
                CreateExceptionBadParam(2, "data", null);
            }
            // Unlike line spacing and font, transparency can only be chosen before a graphic
            // window exists; afterwards the call throws with ErrorCode.Illegal.
            int iGraphicWindow = CheckGraphicWindow();
            if (iGraphicWindow != -1)
            {
                throw new Microsoft.PointOfService.PosControlException("The graphic mode window has been created already.", Microsoft.PointOfService.ErrorCode.Illegal);
            }
            // 0 clears and 1 sets m_bTransparent; any other value goes to CreateExceptionBadParam.
            switch (aiData[0])
            {
                case 0:
                    m_bTransparent = false;
                    break;
                case 1:
                    m_bTransparent = true;
                    break;
                default:
                    CreateExceptionBadParam(2, "data", null);
                    break;
            }
        }

        /// <summary>
        /// Get the minimum of Marquee run time.
        /// </summary>
        /// <param name="iWindowNumber">Window number</param>
        protected override int GetMinMarqueeWait(int iWindowNumber)
        {
            int iMinWait = 0;
            jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.BaseDisplayWindow objBaseDisplayWindow = m_aobjBaseDisplayWindow[iWindowNumber];
            // Window type 1 is the text mode window, as in DoDirectIOGetMode; every other window
            // type gets a fixed 250.
            if (objBaseDisplayWindow.GetCurrentWindowType() == 1)
            {
                bool bGraphicWindow = false;
                if (CheckGraphicWindow() != -1)
                {
                    bGraphicWindow = true;
                }
                // Per-character time is 15 when any graphic window exists and 2.5 otherwise,
                // multiplied by the viewport's cell count. For example, a 2 by 20 viewport gives
                // 40 * 2.5 = 100 without a graphic window and 40 * 15 = 600 with one.
                float fMinimumCharactorTime = 0;
                // when the graphic mode window exists
                if (bGraphicWindow)
                {
                    fMinimumCharactorTime = 15f;
                }
                else
                {
                    fMinimumCharactorTime = 2.5f;
                }
                jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.CapWindowStruct objCapWindowStruct = objBaseDisplayWindow.GetCapWindowStruct();
                int iRows = objCapWindowStruct.GetViewportRows();
                int iColumns = objCapWindowStruct.GetViewportColumns();
                // The cast drops the fraction; for example, 3 by 7 cells gives 21 * 2.5 = 52.5,
                // returned as 52.
                iMinWait = (int)(iRows * iColumns * fMinimumCharactorTime);
            }
            else
            {
                iMinWait = 250;
            }
            return iMinWait;
        }

        /// <summary>
        /// Generate the escape-sequence information for the device.
        /// </summary>
        protected override jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.CapEscapeSequenceStruct CreateCapEscapeStruct()
        {
            // Starts from the base escape-sequence capabilities and only adds bold support.
            jp.co.mivolix.upos.core.v1_14_0001T1.disp.win.CapEscapeSequenceStruct cap = base.CreateCapEscapeStruct();
            cap.SetESCBold(true);
            return cap;
        }
    }
}
