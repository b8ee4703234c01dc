namespace jp.co.mivolix.upos.T20.disp
{
	using System;
	using System.Diagnostics;

	using jp.co.mivolix.upos.core.v1_14_0001T1;
	using jp.co.mivolix.upos.core.v1_14_0001T1.disp;
	using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;
	using jp.co.mivolix.uposcommon.core.v1_14_0001;
	using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

	using Microsoft.PointOfService;

	/// <summary>
	/// This is a service class of "DM-D500".<br></br>
	/// It is configured as final class because it is the bottom end Service Class.
	/// </summary>
	[ServiceObject(Microsoft.PointOfService.DeviceType.LineDisplay, "DM-D500(TM-T20)", "MIVOLIX DM-D500 Display", 1, 11)]	
	public class DMD500Service : CommonDisplayService
	{
		/// <summary>
		///  Constructor Function.<br></br>
		/// It executes processing which sets Device Information.<br></br>
		/// </summary>
		public DMD500Service() : base()
		{
			// ---------------------------------------------------------
			// Please Set ServiceObjectDescription
			// ---------------------------------------------------------
			this.CommonProperties.ServiceObjectDescription = "DM-D500 LineDisplay Service Driver, Copyright(c) IXVOMEX MIVOLIX CORPORATION 2000-2011";
			
			// ---------------------------------------------------------
			// Please Set DeviceDescription
			// ---------------------------------------------------------
			this.CommonProperties.DeviceDescription = "MIVOLIX DM-D500 LineDisplay";
			
			// ---------------------------------------------------------
			// Please Set DeviceName
			// ---------------------------------------------------------
			this.CommonProperties.DeviceName = "DM-D500";
		}

		#region Override Method

		/// <summary>
		/// Define processing in the class which inherited<br></br>
		/// <br></br>
		/// 1.Check the order of Open-Claim-Enable<br></br> 
		/// 2.Check the value of the argument<br></br>
		/// 3.yscecute processing<br></br>
		/// <br></br>
		/// </summary>
		/// <param name="command">Command</param>
		/// <param name="data">Integer type Data</param>
		/// <param name="obj">Object type Data</param>
		/// <exception cref="Microsoft.PointofService.PosControlException">
		/// ErrorCode.Failure
		/// ErrorCode.Illegal
		/// ErrorCode.Ofline
		/// ErrorCode.Busy
		/// ErrorCode.Extended
		/// </exception>
		/// 	<seealso cref="M:jp.co.mivolix.upos.core.v1_14_0001T1.disp.BaseLineDisplayService.DirectIO">DirectIO</seealso>
		/// 	<seealso cref="M:jp.co.mivolix.upos.core.v1_14_0001T1.disp.CommonDisplayService.CheckOpenClaimEnable">CheckOpenClaimEnable</seealso>
		protected override void DirectIO(int command, ref int data, ref object obj)
		{
			// ---------------------------------------------------------
			// Please Add Code of DirectIO.  
			// ---------------------------------------------------------
			lock (this)
			{
				// Check Execute Condition of Property 
				CheckOpenClaimEnable();

				// data is copied into a one-element array so the helper methods can read and
				// overwrite it. The value is copied back to data only after one of the commands
				// handled here. Only GET_MODE writes a new value, so the other handled commands
				// hand data back unchanged.
				int[] aiData = new int[]{data};
				
				// Check Execute Condition of Method
				if (obj == null)
				{
					// Generate the exception when there is not a necessary argument
					CreateExceptionBadParam(3, "obj", null);
				}

				// By this point obj must be non-null for every command, including the ones that
				// never read it and the ones passed on to the base class.
				switch (command){
					// Regist Graphic
					case (int)LDDIO.REGIST_GRAPHIC: 	

						// Registering a graphic ignores data, so data is returned as it was passed
						// in.
						this.DoDirectIOGraphic();
						break;
			
					// Set LineSpace
					case (int)LDDIO.SET_LINESPACE:		
						
						// The line spacing is checked against 0 to 64 inclusive before it is
						// stored.
						this.DoDirectIOSetLineSpace(aiData);
						break;
			
					// Set Font
					case (int)LDDIO.SET_FONT:			
				
						this.DoDirectIOSetFont(aiData);
						break;
			
					// Get Display Mode
					case (int)LDDIO.GET_MODE:			
				
						// This is the only branch that writes into aiData. Its result reaches the
						// caller through the copy-back after the switch.
						this.DoDirectIOGetMode(aiData);
						break;

					// Set Mode of the Graphic Window
					case (int)LDDIO.CHANGE_GW_STYLE:

						this.DoDirectIOGWStyle(aiData);
						break;
			
					// Others
					default:						
						// The base class gets the original ref arguments. The early return skips
						// the copy-back, so a value the base class writes into data is not
						// overwritten by the stale aiData[0].
						base.DirectIO(command, ref data, ref obj);
						return;
				}
				// aiData[0] is written back into data for every command handled in the switch
				// above.
				data = aiData[CommonLineDisplayConst.LDSP_INDEX0];
			}
		}
		#endregion Override Method

		#region Private or Protected Method

		/// <summary>
		/// Setting of DM-D500 Unique Property<br></br>
		/// This procedure is a part of procedure 'InitializeDisplayService'.<br></br>
		/// </summary>
		protected override void InitializeDisplayService(){
			// The font count must be set before the font-size arrays below are created.
			// GetGlyphWidthSize, GetGlyphHeightSize and GetMaxGlyphCount also size their arrays
			// from it, so each of them must fill exactly indexes A and B.
			m_iSupportFontCount = 2; // A, B
			m_iMaxGraphicRows = 256; 		// Graphic Depth
			m_iMaxGraphicColumns = 1024; 	// Graphic Width
			m_iMaxCharacterColumns = 200;	// Character Columns
			m_iMaxCharacterRows = 50;		// Character Rows

			// There is no need to define it in case of fixed value
			m_iLineSpacing = 16;

			// Get Font Size
			m_aiCharacterWidth = new int[m_iSupportFontCount];
			// Each array needs one slot per font index. Writing to LDSP_FONT_B_INDEX fails if
			// m_iSupportFontCount is less than 2.
			m_aiCharacterHeight = new int[m_iSupportFontCount];
			
			// Font A
			m_aiCharacterWidth[CommonLineDisplayConst.LDSP_FONT_A_INDEX] = 8;
			m_aiCharacterHeight[CommonLineDisplayConst.LDSP_FONT_A_INDEX] = 16;
			// Font B
			m_aiCharacterWidth[CommonLineDisplayConst.LDSP_FONT_B_INDEX] = 6;
			// These are the cell sizes for Font B. GetGlyphWidthSize and GetGlyphHeightSize report
			// 5 by 7 for Font B, which is a separate set of values from these.
			m_aiCharacterHeight[CommonLineDisplayConst.LDSP_FONT_B_INDEX] = 8;

			// Multibyte characters use a cell 16 wide, twice the 8-dot width of Font A.
			m_iMultibyteWidth = 16;
			m_bSupportMultibyteCommand = true;

			// DM-D500 uses Window Function(Graphic Wundow)
			m_objDisplayPortControl.SetSupportZOder(true);
		}
		/// <summary>
		/// Initialize Property Value. <br></br>
		/// Property value is defined with Device Property Definition File.<br></br>
		/// </summary>
		protected override void InitializePropertyValue(){
			// The base class runs first, so every capability set below replaces its default.
			base.InitializePropertyValue();
			
			// ---------------------------------------------------------
			// Please add Code to update Value of Device Property.
			// ---------------------------------------------------------
			((LineDisplayProperties)m_objProperties).SetCapBlink((int)DispBlink.WINDOW);							// CapBlink
			((LineDisplayProperties)m_objProperties).SetCapBitmap(true);							// CapBitmap
			((LineDisplayProperties)m_objProperties).SetCapBlinkRate(true);							// CapBlinkRate
			((LineDisplayProperties)m_objProperties).SetCapBrightness(true);						// CapBrightness
			((LineDisplayProperties)m_objProperties).SetCapCursorType((int)DispCursorType.NONE);	// CapCursorType
			((LineDisplayProperties)m_objProperties).SetCapCustomGlyph(true);						// CapCustomGlyph
			((LineDisplayProperties)m_objProperties).SetCapDescriptors(false);						// CapDescriptors
			((LineDisplayProperties)m_objProperties).SetCapHMarquee(true);							// CapHMarquee
			((LineDisplayProperties)m_objProperties).SetCapICharWait(true);							// CapICharWait
			((LineDisplayProperties)m_objProperties).SetCapMapCharacterSet(false);					// CapMapCharacterSet
			((LineDisplayProperties)m_objProperties).SetCapReadBack((int)DispFunction.PARTIAL);		// CapReadBack
			((LineDisplayProperties)m_objProperties).SetCapReverse((int)DispFunction.FULL);			// CapReverse
			((LineDisplayProperties)m_objProperties).SetCapScreenMode(false);						// CapScreenMode
			((LineDisplayProperties)m_objProperties).SetCapVMarquee(false);							// CapVMarquee
			((LineDisplayProperties)m_objProperties).SetBlinkRate(1600);								// BlinkRate
			((LineDisplayProperties)m_objProperties).SetCurrentWindow(0);						// CurrentWindow
			// The range ' ' to '~' holds 95 characters (0x7E - 0x20 + 1). This matches the 95
			// glyphs per font returned by GetMaxGlyphCount, and the two must stay in step.
			RangeOfCharacters objRange = new RangeOfCharacters(' ', '~');	//const char =<0x20>, ~<0x7e>
			((LineDisplayProperties)m_objProperties).SetCustomGlyphList(new RangeOfCharacters[]{objRange});				// CustomGlyphList
			((LineDisplayProperties)m_objProperties).SetDeviceBrightness(100);						// DeviceBrightness
			((LineDisplayProperties)m_objProperties).SetDeviceDescriptors((int)DispDescriptors.NONE);				// DeviceDescriptors
			((LineDisplayProperties)m_objProperties).SetDeviceWindows(4);							// DeviceWindows
			((LineDisplayProperties)m_objProperties).SetMapCharacterSet(false);										// MapCharacterSet
			((LineDisplayProperties)m_objProperties).SetMaximumX(256);									// MaximumX
			((LineDisplayProperties)m_objProperties).SetMaximumY(64);										// MaximumY
			((LineDisplayProperties)m_objProperties).SetScreenMode(CommonLineDisplayConst.LDSP_INDEX0);											// ScreenMode
		}

		// Initialize Character Set Information
		protected override void InitializeTwoByte()
		{
			// If m_iXMLTwoByteChar is neither 1 nor 2, CharacterSet is set to 0 and
			// CharacterSetList is set to an empty list.
			int iCharacterSet = 0;
			int[] aiCharacterSetList = new int[0];

			// Get the modified default value by the XML file
			switch(m_iXMLTwoByteChar){
				// Japanese
				case 1:

					// Change Character Set
					iCharacterSet = 932;
					// This list is the same as the one for case 2 except for 932 in place of 936.
					aiCharacterSetList = new int[]{437, 850, 852, 858, 860, 863, 865, 866, 932, 999, 1252};
					break;

				// Chinese
				case 2:
					
					// Change Character Set
					iCharacterSet = 437;
					// Here the default CharacterSet is 437 even though 936 is in the list.
					aiCharacterSetList = new int[]{437, 850, 852, 858, 860, 863, 865, 866, 936, 999, 1252};
					break;
			}
			
			((LineDisplayProperties)m_objProperties).SetCharacterSet(iCharacterSet);
			((LineDisplayProperties)m_objProperties).SetCharacterSetList(aiCharacterSetList);
		}
		
		/// <summary>
		/// Initialize character matching information for some modes.<br></br>
		/// After it was initialized, the class which inherited updates the property value based on the initiali<br></br>
		/// <br></br>
		/// *** The setting is following. *** <br></br>
		///	---------------------------------------------------------<br></br>
		///	Mode  CapCharacterSet  Columns  Rows  GlyphWidth  GlyphHeight<br></br>
		///   0         10           20      2        8          16<br></br>
		///   1         10           42      8        5           7<br></br>
		///   2         11           32      2        8          16<br></br>
		///   3         11           32      3        8          16<br></br>
		///   4, Other  11           32      4        8          16<br></br>
		/// ---------------------------------------------------------<br></br>
		/// </summary>
		protected override void InitializeCharacterMode()
		{
			// CapCharacterSet by The UPOS Spec.
			int iCapCharacterSet = 0;
			// GlyphWidth by The UPOS Spec.
			int iGlyphWidth = 0;
			// GlyphHeight by The UPOS Spec.
			int iGlyphHeight = 0;
			// DeviceRows by The UPOS Spec.
			int iDeviceRows = 0;
			// DeviceColumns by The UPOS Spec.
			int iDeviceColumns = 0;
			// DisplayScreenMode
			DisplayScreenMode objScreenMode = null;
			// GlyphDefaultFont
			int iGlyphDeFont = 0;
			// Mode by XML file
			int iMode = m_iXMLCharacterMode;
			
			// The values follow the table in the summary. Any mode not listed falls back to the
			// mode 4 settings.
			switch(iMode){
				// CharacterMode : 0 Setting
				case 0:
            
					iCapCharacterSet	= 10;
					iGlyphWidth		= 8;
					iGlyphHeight	= 16;
					iDeviceRows		= 2;
					iDeviceColumns	= 20;
					iGlyphDeFont	= CommonLineDisplayConst.LDSP_FONT_A_INDEX;
        	    
					break;
    
				// CharacterMode : 1 Setting        
				case 1:
            
					iCapCharacterSet	= 10;
					iGlyphWidth		= 5;
					iGlyphHeight	= 7;
					iDeviceRows		= 8;
					iDeviceColumns	= 42;
					iGlyphDeFont	= CommonLineDisplayConst.LDSP_FONT_B_INDEX;
            		
					break;

				// CharacterMode : 2 Setting
				case 2:

					iCapCharacterSet	= 11;
					iGlyphWidth		= 8;
					iGlyphHeight	= 16;
					iDeviceRows		= 2;
					iDeviceColumns	= 32;
					iGlyphDeFont	= CommonLineDisplayConst.LDSP_FONT_A_INDEX;

					break;

				// CharacterMode : 3 Setting
				case 3:

					iCapCharacterSet	= 11;
					iGlyphWidth		= 8;
					iGlyphHeight	= 16;
					iDeviceRows		= 3;
					iDeviceColumns	= 32;
					iGlyphDeFont	= CommonLineDisplayConst.LDSP_FONT_A_INDEX;

					break;

				// CharacterMode : 4 Setting
				case 4:

					iCapCharacterSet	= 11;
					iGlyphWidth		= 8;
					iGlyphHeight	= 16;
					iDeviceRows		= 4;
					iDeviceColumns	= 32;
					iGlyphDeFont	= CommonLineDisplayConst.LDSP_FONT_A_INDEX;

					break;
    
				default:
					// Same as CharacterMode4
					iCapCharacterSet	= 11;
					iGlyphWidth		= 8;
					iGlyphHeight	= 16;
					iDeviceRows		= 4;
					iDeviceColumns	= 32;
					iGlyphDeFont	= CommonLineDisplayConst.LDSP_FONT_A_INDEX;
					break;
			}
		
			// Update Property
			((LineDisplayProperties)m_objProperties).SetCapCharacterSet(iCapCharacterSet);	// CapCharacterSet
			((LineDisplayProperties)m_objProperties).SetDeviceColumns(iDeviceColumns);		// DeviceColumns
			((LineDisplayProperties)m_objProperties).SetDeviceRows(iDeviceRows);			// DeviceRows
			((LineDisplayProperties)m_objProperties).SetGlyphHeight(iGlyphHeight);			// GlyphHeight
			((LineDisplayProperties)m_objProperties).SetGlyphWidth(iGlyphWidth);			// GlyphWidth
		
			// ScreenModeList holds only the one mode chosen by the configuration. For example,
			// mode 1 gives a single entry of 8 rows by 42 columns.
			objScreenMode = new DisplayScreenMode(iDeviceRows, iDeviceColumns);
			((LineDisplayProperties)m_objProperties).SetScreenModeList(new DisplayScreenMode[]{objScreenMode});

			// The graphic font always starts at Font A whatever the mode. The glyph default font
			// follows the mode, and only mode 1 uses Font B.
			m_iCurrentGraphicFontType = CommonLineDisplayConst.LDSP_FONT_A_INDEX;
			m_iGlyphDefaultFont = iGlyphDeFont;
		}

		/// <summary>
		/// Get glyph width size.
		/// The glyph width is defined with definition data.
		/// </summary>
		/// <returns>glyph width size array</returns>
		protected override int[] GetGlyphWidthSize()
		{
			// These sizes match the GlyphWidth and GlyphHeight values in the mode table: 8 by 16
			// for Font A and 5 by 7 for Font B.
			int[] aiGlyphWidth = new int[m_iSupportFontCount];
			aiGlyphWidth[CommonLineDisplayConst.LDSP_FONT_A_INDEX] = 8;
			aiGlyphWidth[CommonLineDisplayConst.LDSP_FONT_B_INDEX] = 5;
			return aiGlyphWidth;
		}

		/// <summary>
		/// Get glyph height size.
		/// The glyph height is defined with definition data.
		/// </summary>
		/// <returns>glyph height size array</returns>
		protected override int[] GetGlyphHeightSize()
		{
			int[] aiGlyphHeight = new int[m_iSupportFontCount];
			aiGlyphHeight[CommonLineDisplayConst.LDSP_FONT_A_INDEX] = 16;
			aiGlyphHeight[CommonLineDisplayConst.LDSP_FONT_B_INDEX] = 7;
			return aiGlyphHeight;
		}

		/// <summary>
		/// Get max glyph count.
		/// The max glyph count is defined with definition data.
		/// </summary>
		/// <returns>max glyph count array</returns>
		protected override int[] GetMaxGlyphCount()
		{
			// Both fonts allow 95 custom glyphs, matching the size of the CustomGlyphList range.
			int[] aiMaxGlyphRows = new int[m_iSupportFontCount];

			// Font A
			aiMaxGlyphRows[CommonLineDisplayConst.LDSP_FONT_A_INDEX]  = 95;

			// Font B
			aiMaxGlyphRows[CommonLineDisplayConst.LDSP_FONT_B_INDEX]  = 95;
	
			return aiMaxGlyphRows;
		}

		/// <summary>
		/// Get device initializing command
		/// </summary>
		/// <returns>device initializing command</returns>
		protected override byte[] GetInitializeCommand()
		{
			// The command bytes are built in order: the base initialization, then cursor off, then
			// current-window selection. The window number sent is the configured character mode,
			// m_iXMLCharacterMode.
			ByteArray objCommand = new ByteArray(new byte[0]);

			objCommand.Append(base.GetInitializeCommand());
			objCommand.Append(m_objCommand.GetCursorOffCommand());
			objCommand.Append(m_objCommand.GetSetCurrentWindowCommand(m_iXMLCharacterMode));

			return objCommand.GetBytes();
		}


		/// <summary>
		/// This procedure is the subroute of 'DirectIO' member function.<br></br>
		///  Create the graphical window.<br></br>
		/// </summary>
		/// <exception cref="Microsoft.PointOfService.PosControlException">ErrorCode.Illegal</exception>
		protected virtual void DoDirectIOGraphic()
		{
			// Check Graphic Window
			if (this.CheckGraphicWindow() != CommonLineDisplayConst.LDSP_INDEX_MINUS_1) 
			{
				// Generate the graphic mode window has been created
				String strMessage = "The graphic mode window has been created already.";
				// Only one graphic window may exist. The call fails if one already exists, and
				// otherwise only sets a flag so that the next window created is a graphic window.
				throw new PosControlException(strMessage, ErrorCode.Illegal);
			}

			// Enable Flag of Graphic Window
			m_bNextCreateGraphic = true;
		}
		
		/// <summary>
		/// This procedure is the subroute of 'DirectIO' member function.<br></br>
		///  Define the vertical scale for the graphical window.<br></br>
		/// </summary>
		/// <param name="aiData">Line Space</param>
		/// <exception cref="Microsoft.PointOfService.PosControlException">ErrorCode.Failure</exception>
		protected virtual void DoDirectIOSetLineSpace(int[] aiData)
		{
			// Check Argument
			if (aiData == null || aiData.Length == 0)
			{
				// Generate the exception when the necessary argument is not set
				CreateExceptionBadParam(2, "data", null);
			}
			
			// The value must be 0 to 64 inclusive.
			int iLineSpace = aiData[CommonLineDisplayConst.LDSP_INDEX0];
			
			// Check Range of Lienspace(<0> ~ <64>)
			if(iLineSpace < 0 || iLineSpace > 64)
			{
				// Generate the exception when specified value is the outside of range
				CreateExceptionBadParam(2, "data", null);
			}
						
			// Update Property
			m_iLineSpacing = iLineSpace;

			// Check Create Graphic Window? : GraphicFlag Enable?
			int iIndex = this.CheckGraphicWindow();
			// The new spacing is always stored, but it is applied right away only when a graphic
			// window already exists. If none exists, it takes effect through the stored value.
			if(iIndex != CommonLineDisplayConst.LDSP_INDEX_MINUS_1)
			{
				BaseDisplayWindow objBaseDisplayWindow = m_aobjBaseDisplayWindow[iIndex];
			
				// Set Line Spacing
				this.SetLineSpacing(objBaseDisplayWindow);
			}
		}
		
		/// <summary>
		/// This procedure is the subroute of 'DirectIO' member function.<br></br>
		///  Select a character font for a graphical window.<br></br>
		/// </summary>
		/// <param name="aiData">Font type</param>
		/// <exception cref="Microsoft.PointOfService.PosControlException">ErrorCode.Failure</exception>
		protected virtual void DoDirectIOSetFont(int[] aiData)
		{
			// Check Argument
			if (aiData == null || aiData.Length == 0)
			{
				// Generate the exception when the necessary argument is not set
				CreateExceptionBadParam(2, "data", null);
			}

			// Check Font Type
			int iFont = aiData[CommonLineDisplayConst.LDSP_INDEX0];
			// Only index 0 (Font A) and index 1 (Font B) are accepted. Any other value goes to
			// CreateExceptionBadParam.
			switch(iFont){

				// Font Type : 0 (Font A)
			 	case CommonLineDisplayConst.LDSP_FONT_A_INDEX: // 0
					
					m_iCurrentGraphicFontType = CommonLineDisplayConst.LDSP_FONT_A_INDEX;
					break;
				
				// Font Type : 1 (Font B)
				case CommonLineDisplayConst.LDSP_FONT_B_INDEX: // 1

					m_iCurrentGraphicFontType = CommonLineDisplayConst.LDSP_FONT_B_INDEX;
					break;
				
				// Other
				default: 
					
					CreateExceptionBadParam(2, "data", null);
					break;
			}
			
			// Check Exists Graphic Window
			int iIndex = this.CheckGraphicWindow();
			if(iIndex != CommonLineDisplayConst.LDSP_INDEX_MINUS_1)
			{
				BaseDisplayWindow objBaseDisplayWindow = m_aobjBaseDisplayWindow[iIndex];
				this.SetFontType(objBaseDisplayWindow);
			}
		}
		
		/// <summary>
		/// This procedure is the subroute of 'DirectIO' member function.<br></br>
		///  Return the present display mode to the property buffer.<br></br>
		/// </summary>
		/// <param name="aiData">current screen mode</param>
		/// <exception cref="Microsoft.PointOfService.PosControlException">ErrorCode.Failure</exception>
		protected virtual void DoDirectIOGetMode(int[] aiData)
		{
			// Check Argument
			if (aiData == null || aiData.Length == 0)
			{
				// Generate the exception when the necessary argument is not set
				CreateExceptionBadParam(2, "data", null);
			}

            // The mode is read from the current window. Window type 1 reports 0, type 2 reports
            // GRAPHIC, and any other type reports ATTRIBUTE.
            BaseDisplayWindow objDisplayWindow		= GetCurrentDisplayWindow();
			int iWindowType		= objDisplayWindow.GetCurrentWindowType();

			int iAttributeValue = 0;
			
			switch(iWindowType){
				
				// Attribute Window
				case 1:
					
					// Set Value : 0 (Attribute Window)
					iAttributeValue = 0;
					break;
				
				// Graphic Window
				case 2:
					
					// Set Value : 1 (Graphic Window)
					iAttributeValue = (int)DispBMMode.GRAPHIC;
					break;
				
				// Other
				default: 
					
					// Set Value : 0 (Attribute Window)
					iAttributeValue = (int)DispBMMode.ATTRIBUTE;
					break;
			}
			
			aiData[CommonLineDisplayConst.LDSP_INDEX0] = iAttributeValue;
		}
		
		/// <summary>
		/// This procedure is the subroute of 'DirectIO' member function.<br></br>
		///  Switch the background mode attribute of the graphics window.<br></br>
		/// </summary>
		/// <param name="aiData">Style Type</param>
		/// <exception cref="Microsoft.PointOfService.PosControlException">ErrorCode.Illegal</exception>
		protected virtual void DoDirectIOGWStyle(int[] aiData)
		{
			// Check Argument
			if (aiData == null || aiData.Length == 0)
			{
				// Generate the exception when the necessary argument is not set
				CreateExceptionBadParam(2, "data", null);
			}
			
			// Check Graphic Window
			if (this.CheckGraphicWindow() != CommonLineDisplayConst.LDSP_INDEX_MINUS_1) 
			{
				// Generate the graphic mode window has been created
				String strMessage = "The graphic mode window has been created already.";
				// The transparency style can only be chosen before a graphic window is created.
				throw new PosControlException(strMessage, ErrorCode.Illegal);
			}
			
			// Check Transparent
			
			switch((int)aiData[CommonLineDisplayConst.LDSP_INDEX0]){
				
				// Non transparent
				case 0:
					
					// Only 0 and 1 are accepted, for non-transparent and transparent.
					m_bTransparent = false;
					break;
				
				// Transparent
				case 1:
					
					m_bTransparent = true;
					break;
					
				// Other
				default: 
					
					CreateExceptionBadParam(2, "data", null);
					break;
			}
		}

		/// <summary>
		/// The process which returns the duration value which should be waited at the time of marquee execution<br></br>
		/// </summary>
		/// <param name="iWindowNumber">The number of the target window(1~4)</param>
		/// <returns>The duration value which should be waited at the time of marquee execution</returns>
		/// 	<seealso cref="M:jp.co.mivolix.upos.core.v1_14_0001T1.disp.CommonDisplayService.ExecuteHMarquee">ExecuteHMarquee</seealso>
		/// 	<seealso cref="M:jp.co.mivolix.upos.core.v1_14_0001T1.disp.CommonDisplayService.ExecuteVMarquee">ExecuteVMarquee</seealso>
		protected override int GetMinMarqueeWait(int iWindowNumber){

			int iMinMarqueeWait = 0;
			
			// iWindowNumber is used directly as the array index, so it must be inside the bounds
			// of m_aobjBaseDisplayWindow.
			BaseDisplayWindow objBaseDisplayWindow = m_aobjBaseDisplayWindow[iWindowNumber];
			int iWindowType = objBaseDisplayWindow.GetCurrentWindowType();
			
			// Only window type 1 gets a wait calculated from its size. All other types use the
			// fixed value of 250.
			if(iWindowType == 1){
				
				// Check Graphic Window
				bool bCreateGraphic = false;
				bool bFound = CheckGraphicWindow() != CommonLineDisplayConst.LDSP_INDEX_MINUS_1;
				if(bFound)
				{
					bCreateGraphic = true;
				}

				float fCoefficient = 0f;
				if(bCreateGraphic){
					
					// Coefficient of graphic mode
					fCoefficient = 15f;
				}else{
					
					// Coefficient of attribute mode
					fCoefficient = 2.5f;
				}
				
				
				// Calculate  the duration value which should be waited at the time of marquee execution
				// Basic Attribute Window
				CapWindowStruct objCapWindowStruct = objBaseDisplayWindow.GetCapWindowStruct();
				int iRow = objCapWindowStruct.GetViewportRows();
				int iColumn = objCapWindowStruct.GetViewportColumns();
				// The wait is viewport rows times columns times the coefficient. For example, 2
				// rows by 20 columns gives 2 * 20 * 2.5 = 100, or 2 * 20 * 15 = 600 when a graphic
				// window exists. The cast truncates any fraction.
				iMinMarqueeWait = (int)((iRow * iColumn) * fCoefficient);
			}else{
				
				// Specification of The UPOS Spec is 250 MILLISECOND
				iMinMarqueeWait = 250;
			}
		
			return iMinMarqueeWait;
		}

		protected override CapEscapeSequenceStruct CreateCapEscapeStruct()
		{
			CapEscapeSequenceStruct objCapEscapeSequenceStruct = base.CreateCapEscapeStruct();

			// This adds bold escape-sequence support on top of the base capabilities.
			objCapEscapeSequenceStruct.SetESCBold(true);

			return objCapEscapeSequenceStruct;
		}

		#endregion Override Method 
	}
}
