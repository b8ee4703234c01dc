namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
    
	/// <summary> PDF417, K CompositMode, and its 1D.
	/// 
	/// </summary>
	/// <since> ver 1.0.0
	/// </since>
	public class CompositeCreator:Normal1DCodeCreator, Base2DCode
	{
		/// <summary>
		/// Max Columns
		/// </summary>
		protected internal const int PTR_PDF_MAX_COLUMNS = 30;
		/// <summary>
		/// Max Rows
		/// </summary>
		protected internal const int PTR_PDF_MAX_ROWS = 90;
		/// <summary>
		/// Number of Modules
		/// </summary>
		protected internal const int PTR_PDF_NUM_MODULES = 17;
		
		protected internal int m_iBottomMargin;
		protected internal int m_iTopMargin;
        protected internal int m_iModuleWidth;
        protected internal int m_iPrintDpiX;
        protected internal int m_iPrintDpiY;
        protected internal int m_iPrintAreaX;
        protected internal int m_iPrintAreaY;
        protected internal int m_iHRIFontSizeX;
        protected internal int m_iHRIFontSizeY;

        protected internal int COMPOSITE_SEPARATER_1 = 0x5C;
        protected internal int COMPOSITE_SEPARATER_2 = 0x7C;

        protected internal byte[] m_aby1stBarCodeData;
        protected internal byte[] m_aby2ndBarCodeData;



        protected internal int UPCE11TYPECOUNT = 6;
        protected internal char[][][] upce11Types =
        {
            new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '0'},
                        new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'},
                        new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}},
            new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'1', '1'},
                        new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'},
                        new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}},
            new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'2', '2'},
                        new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'},
                        new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}},
            new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'3', '9'},
                        new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'},
                        new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'}},
            new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'},
                        new char[]{'1', '9'}, new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '0'},
                        new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'0', '9'}},
            new char[][]{new char[]{'0', '0'}, new char[]{'0', '9'}, new char[]{'0', '9'}, new char[]{'0', '9'},
                        new char[]{'0', '9'}, new char[]{'1', '9'}, new char[]{'0', '0'}, new char[]{'0', '0'},
                        new char[]{'0', '0'}, new char[]{'0', '0'}, new char[]{'5', '9'}},
        };

		/// <summary> construct</summary>
		public CompositeCreator()
		{
		}

        protected internal virtual int HIWORD(int iSymbologyType)
        {
            // Masks the upper half and shifts it down. Example: 13172839 gives 201. The mask is
            // unchecked because 0xffff0000 does not fit a signed int.
            return (iSymbologyType & unchecked((int)0xffff0000)) >> 16;
        }

        protected internal virtual int LOWORD(int iSymbologyType)
        {
            // Keeps the low 16 bits. Example: 13172839 gives 103.
            return iSymbologyType & 0x0000ffff;
        }

        public virtual int GetBottomMargin()
        {
            return m_iBottomMargin;
        }
        
		public virtual int GetTopMargin()
		{
			return m_iTopMargin;
		}
		
		/// <summary> create barcode command.</summary>
		/// <param name="abyBarCodeData">CodeData</param>
		/// <returns>returns byte array which show command.</returns>
		/// <since>1.0.0</since>
        public override byte[] CreateBarCodeCommand( byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] aby1stBarCodeCmdBuf = new byte[0];    // PDF417
            byte[] aby2ndBarCodeCmdBuf = new byte[0];    // Normal 1D Barcode
            byte[] abyBarCodeCmdBuf = new byte[0];

			// check of parameter
			if (abyBarCodeData == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "data");
			}

            // Both halves are reset before each call so nothing from an earlier call survives.
            // CheckSize reads both arrays, so they must reflect this data only.
            m_aby1stBarCodeData = new byte[0];
            m_aby2ndBarCodeData = new byte[0];

            // The high 16 bits pick the symbology group and 201 is the composite group. Every code
            // accepted by SetSymbologyType is 201 * 65536 plus a small offset, e.g. 13172839 = 201
            // * 65536 + 103, so HIWORD gives 201.
            int iBaseType = HIWORD(m_iSymbologyType);
            // composite symbology group
            if (iBaseType == 201)
            {
                // separate PDF417 Data and Composite Data
                SeparateCompositeData(abyBarCodeData);

                // check PDF417 data.
                CheckParameter_PDf417(m_aby1stBarCodeData);

                // composit barcode.
                switch (m_iSymbologyType)
                {

                    // EAN8
                    case 13172839:
                        // The linear command is always built before the PDF417 command. Its
                        // CheckSize call sets m_iModuleWidth, and CreateBarCodeCommand_PDF417 then
                        // uses that value for its quiet zone without measuring again.
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_EAN_8(m_aby2ndBarCodeData);
				        break;

                    // EAN13
                    case 13172840:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_EAN_13(m_aby2ndBarCodeData);
                        break;

                    // UPCA
                    case 13172837:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_UPC_A(m_aby2ndBarCodeData);
                        break;

                    // UPCE
                    case 13172838:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_UPC_E(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarOmnidirectional
                    case 13172867:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarTruncated
                    case 13173242:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1_T(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarStacked
                    case 13173244:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1_S(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarStackedOmnidirectional
                    case 13172869:
                    // Both codes are accepted as Stacked Omnidirectional CC and print the same
                    // way.
                    case 13173245:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1_S_O(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarLimited
                    case 13173243:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1_L(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarExpanded
                    case 13172868:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1_E(m_aby2ndBarCodeData);
                        break;

                    // GS1DatabarExpandedStacked
                    case 13172870:
                    // Both codes are accepted as Expanded Stacked CC and print the same way.
                    case 13173246:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS_E_S(m_aby2ndBarCodeData);
                        break;

                    // GS1128
                    case 13172856:
                        aby2ndBarCodeCmdBuf = CreateBarCodeCommand_GS1_128(m_aby2ndBarCodeData);
                        break;

                    // other type.
                    default:
                        {
                            throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "symbology");
                        }
                }
            }
            else
            {
                // Only symbologies in group 201 are handled. Any other group is rejected before
                // the data is split.
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "symbology");
            }

            // create PDF417 command.
            aby1stBarCodeCmdBuf = CreateBarCodeCommand_PDF417(m_aby1stBarCodeData);

            // append command.
            abyBarCodeCmdBuf = Append(aby2ndBarCodeCmdBuf, aby1stBarCodeCmdBuf);

            // The result is the linear command followed by the PDF417 command, in that order.
            return abyBarCodeCmdBuf;

		}

		/// <summary>
		/// Return the height, in dots, of the barcode
		/// </summary>
		/// <returns>Height of Barcode in dots</returns>
		/// <since> ver 1.0.0
		/// </since>
		public override int GetHeight()
		{
            if (m_iText != jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE)
            {
                // With HRI text, the height adds the HRI font height plus a 2-dot gap. This
                // reverses the subtraction in CheckSize. Example: m_iHeight 80 with font height 24
                // gives 106.
                return m_iHeight + GetHRIFontSizeY() + 2;
            }
            else
            {
                return m_iHeight;
            }
		}
		
		/// <summary>
		/// Returns Barcode Left Margin 
		/// </summary>
		/// <returns>Barcode left margin length</returns>
		/// <since> ver 1.0.0
		/// </since>
		public override int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		
		/// <summary>
		/// Returns Barcode Right Margin 
		/// </summary>
		/// <returns>Barcode right margin length</returns>
		/// <since> ver 1.0.0
		/// </since>
		public override int GetRightMargin()
		{
			return m_iRightMargin;
		}
		
		/// <summary>
		/// Return the width, in dots, of the barcode
		/// </summary>
		/// <returns>Width of Barcode in dots</returns>
		/// <since> ver 1.0.0
		/// </since>
		public override int GetWidth()
		{
			return m_iWidth;
		}
		
		/// <summary>
		/// Set property with Height
		/// </summary>
		/// <param name="height">height</param>
		/// <since> ver 1.0.0
		/// </since>
		public override void  SetHeight(int height)
		{
			// The range check uses the current m_iMaxHeight, so SetMaxHeight must be called first.
			// Zero is accepted.
			if ((0 <= height) && (height <= m_iMaxHeight))
			{
				m_iHeight = height;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "height");
			}
		}
		
		/// <summary>
		/// The maximum height, in dots, that the printer can draw the bar code.
		/// </summary>
		/// <param name="maxHeight">height</param>
		/// <since> ver 1.0.0
		/// </since>
		public override void  SetMaxHeight(int maxHeight)
		{
            // Zero is allowed, which then limits SetHeight to exactly 0.
            if (maxHeight >= 0)
            {
                m_iMaxHeight = maxHeight;
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "height");
            }
		}

        /// <summary>
        /// The maximum width, in dots, that the printer can draw the bar code.
        /// </summary>
        /// <param name="maxWidth">width</param>
        /// <since> ver 1.0.0
        /// </since>
		public override void  SetMaxWidth(int maxWidth)
		{
			// Zero is allowed, which then limits SetWidth to exactly 0.
			if (maxWidth >= 0)
            {
                m_iMaxWidth = maxWidth;
            }
            else
            {
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "width");
			}
		}
		
		/// <summary>
		/// Not used by this barcode.
		/// </summary>
		/// <param name="size">size</param>
		/// <since> ver 1.5.0
		/// </since>
		public override void  SetMinimumModuleSize(int size)
		{
		}
		
		/// <summary>
		/// Set property with Width
		/// </summary>
		/// <param name="width">width</param>
		/// <since> ver 1.0.0
		/// </since>
		public override void  SetWidth(int width)
		{
			// The range check uses the current m_iMaxWidth, so SetMaxWidth must be called first.
			if ((0 <= width) && (width <= m_iMaxWidth))
			{
				m_iWidth = width;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "width");
			}
		}
		
		//--------------------------------------------------------------------------
		// Barcode Commad
		//--------------------------------------------------------------------------
		
		/// <summary> Get size of font.</summary>
		/// <param name="iFontType">font type</param>
		/// <returns>always 0.</returns>
		/// <since> ver 1.0.0
		/// </since>
		/// <since> ver 1.5.0
		/// </since>
		public override int GetFontHeight(int iFontType)
		{
			return 0;
		}
		
		/// <summary>
		/// Specifies the font for printing the Human Readable Interpretation text.
		/// </summary>
		/// <param name="iFont">font index</param>
		/// <throws> jpos.JposException </throws>
		/// <since> ver 1.5.0
		/// </since>
		public override void  SetFont(int iFont)
		{
			// font A ~ E
			if (iFont == 1
                || iFont == 2
				|| iFont == 4
				|| iFont == 8
                || iFont == 16)
			{
				// Only the single-bit values 1, 2, 4, 8 and 16 are stored. GenerateCommand_GS1
				// maps them to HRI font codes 1 to 5.
				m_iFont = iFont;
			}
			else
			{
				// This uses its own result code -1004 instead of E_ILLEGAL.
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(-1004, "Can't use the font type.");
			}
		}
		
		/// <summary>
		/// Select the symbology .
		/// </summary>
		/// <param name="iSymbologyType">symbology type</param>
		/// <throws> jpos.JposException </throws>
		/// <since> ver 1.5.0
		/// </since>
		public override void  SetSymbologyType(int iSymbologyType)
		{
            // checkd symbology
            // Composite : BCS_EAN8_CC(GS1-128 Composite E),
            //             BCS_EAN13_CC(GS1-128 Composite EA),
            //             BCS_UPCA_CC(GS1-128 Composite UA),
            //             BCS_UPCE_CC(GS1-128 Composite UE),
            //             BCS_GS1_DATABAR_OMNIDIRECTIONAL_CC(GS1 DataBar Omnidirectional CC),
            //             BCS_GS1_DATABAR_TRUNCATED_CC(GS1 DataBar Truncated CC),
            //             BCS_GS1_DATABAR_STACKED_CC(GS1 DataBar Stacked CC),
            //             BCS_GS1_DATABAR_STACKED_OMNIDIRECTIONAL_CC(GS1 DataBar Stacked Omnidirectional CC),
            //             BCS_GS1_DATABAR_EXPANDED_CC(GS1 DataBar Expanded CC),
            //             BCS_GS1_DATABAR_LIMITED_CC(GS1 DataBar Limited CC),
            //             BCS_GS1_128_EMULATION_CC(GS1-128 Emulation Composite),
            //             BCS_GS1_DATABAR_EXPANDED_STACKED_CC(GS1 DataBar Expanded Stacked CC),
            if (iSymbologyType == 13172839         // EAN8 CC
                || iSymbologyType == 13172840      // EAN13 CC
                || iSymbologyType == 13172837      // UPCA CC
                || iSymbologyType == 13172838      // UPCE CC
                || iSymbologyType == 13172867      // GS1 DataBar Omnidirectional CC
		        || iSymbologyType == 13173242      // GS1 DataBar Truncated CC
		        || iSymbologyType == 13173244      // GS1 DataBar Stacked CC
		        || iSymbologyType == 13173245      // GS1 DataBar Stacked Omnidirectional CC
		        || iSymbologyType == 13172869      // GS1 DataBar Stacked Omnidirectional CC
		        || iSymbologyType == 13173243      // GS1 DataBar Limited CC
		        || iSymbologyType == 13172868      // GS1 DataBar Expanded CC
                || iSymbologyType == 13173246      // GS1 DataBar Expanded Stacked CC
                || iSymbologyType == 13172870      // GS1 DataBar Expanded Stacked CC
		        || iSymbologyType == 13172856)     // GS1-128 Emulation Composite
		
            {
                // Choosing a symbology always resets the text position to PTR_BC_NONE. Call
                // SetText after this, not before.
                m_iSymbologyType = iSymbologyType;

                switch (m_iSymbologyType)
                {
                    // stacked types
                    case 13172869:
                    case 13172870:
                    case 13173244:
                    case 13173245:
                    case 13173246:
						{
							// For stacked types the HRI font sizes are also cleared. This keeps
							// CheckSize and GetHeight from reserving space for text that never
							// prints.
							m_iText = jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE;
                            m_iHRIFontSizeX = 0;
                            m_iHRIFontSizeY = 0;
							break;
						}
					default:
						{
							m_iText = jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE;
							break;
						}
				}
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "symbology");
			}
		}
		
		/// <summary> Specify the linear-barcode element at the printing position of the HRI.</summary>
		/// <param name="iText">text</param>
		/// <throws> jpos.JposException </throws>
		/// <since> ver 1.5.0
		/// </since>
		public override void  SetText(int iText)
		{
            // SetText depends on the current symbology, so SetSymbologyType must be called first
            // or its reset will undo this.
            if (iText == jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE)
            {
                m_iText = jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE;
            }
            else if (iText == jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_ABOVE || iText == jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_BELOW)
            {
                switch (m_iSymbologyType)
                {
                    // stacked types
                    case 13172869:
                    case 13172870:
                    case 13173244:
                    case 13173245:
                    case 13173246:
                        {
                            // always PTR_BC_NONE
                            m_iText = jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE;
                            break;
                        }
                    default:
                        {
                            // For other types, both ABOVE and BELOW are stored as BELOW. HRI is
                            // only placed below the linear part.
                            m_iText = jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_BELOW;
                            break;
                        }
                }
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "textPosition");
            }
		}

		/// <summary> Set the horizontal resolution of the printing area.</summary>
		/// <param name="iPrintDpi">printArea</param>
		/// <throws> jpos.JposException </throws>
		/// <since> ver 1.5.0
		/// </since>
		public virtual void SetPrintDpiX(int iPrintDpi)
		{
			if (iPrintDpi >= 0)
			{
				m_iPrintDpiX = iPrintDpi;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "PrintDpiX");
			}
		}

        /// <summary> Set the vertical resolution of the printing area.</summary>
        /// <param name="iPrintDpi">printArea</param>
        /// <throws> jpos.JposException </throws>
        /// <since> ver 1.5.0
        /// </since>
        public virtual void SetPrintDpiY(int iPrintDpi)
        {
            if (iPrintDpi >= 0)
            {
                m_iPrintDpiY = iPrintDpi;
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "PrintDpiY");
            }
        }

		/// <summary> Set the size of the printing area.</summary>
		/// <param name="iPrintArea">printArea</param>
		/// <throws> jpos.JposException </throws>
		/// <since> ver 1.5.0
		/// </since>
		public virtual void  SetPrintAreaX(int iPrintArea)
		{
			if (iPrintArea >= 0)
			{
				m_iPrintAreaX = iPrintArea;
			}
			else
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "PrintAreaX");
			}
		}

        /// <summary> Set the size of the printing area.</summary>
        /// <param name="iPrintArea">printArea</param>
        /// <throws> jpos.JposException </throws>
        /// <since> ver 1.5.0
        /// </since>
        public virtual void  SetPrintAreaY(int iPrintArea)
        {
            if (iPrintArea >= 0)
            {
                m_iPrintAreaY = iPrintArea;
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "PrintAreaY");
            }
        }

        /// <summary> Set the size of the HRI-Font X.</summary>
        /// <param name="iFontSize">Font Size</param>
        /// <throws> jpos.JposException </throws>
        /// <since> ver 1.5.0
        /// </since>
        public virtual void SetHRIFontSizeX(int iFontSize)
        {
            if (iFontSize >= 0)
            {
                // The stored size depends on the current symbology, so call SetSymbologyType
                // first. Stacked types always store 0.
                switch (m_iSymbologyType)
                {
                    // stacked types
                    case 13172869:
                    case 13172870:
                    case 13173244:
                    case 13173245:
                    case 13173246:
                        m_iHRIFontSizeX = 0;
                        break;

                    default:
                        m_iHRIFontSizeX = iFontSize;
                        break;
                }
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "HRIFontSizeX");
            }

        }

        /// <summary> Set the size of the HRI-Font Y.</summary>
        /// <param name="iFontSize">Font Size</param>
        /// <throws> jpos.JposException </throws>
        /// <since> ver 1.5.0
        /// </since>
        public virtual void SetHRIFontSizeY(int iFontSize)
        {
            if (iFontSize >= 0)
            {
                // The stored size depends on the current symbology. Stacked types always store 0,
                // so CheckSize subtracts nothing and adds no 2-dot gap.
                switch (m_iSymbologyType)
                {
                    // stacked types
                    case 13172869:
                    case 13172870:
                    case 13173244:
                    case 13173245:
                    case 13173246:
                        m_iHRIFontSizeY = 0;
                        break;

                    default:
                        m_iHRIFontSizeY = iFontSize;
                        break;
                }
            }
            else
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "HRIFontSizeY");
            }

        }

        //--------------------------------------------------------------------------
        // create of data.
        //--------------------------------------------------------------------------
		/// <summary> separate PDF417 Data and Composite Data.</summary>
		/// <param name="abyBarCodeData">data</param>
		/// <since> ver 1.0.0 </since>
		protected internal virtual void  SeparateCompositeData(byte[] abyBarCodeData)
		{
			// counter of for
			int i, j, iSepData;

            // find composite separate string('\' & '|').
			iSepData = 0;
			// The first pass counts separators. A "\|" pair counts 1 and a "\\" pair counts 2.
			// Each position is tested against the next byte, so overlapping pairs are counted
			// separately.
			j = abyBarCodeData.Length;
            for (i = 0; i < j; i++)
			{
				if (i + 1 < j)
				{
					if (abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_2)
					{
						// if find, add count.
						iSepData += 1;
					}
					else if (abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_1)
					{
                        iSepData += 2;
					}
				}
			}

			// The total must be exactly 1. This also covers input with no separator at all,
			// including empty input.
			if (iSepData != 1)
			{
				// can find only one data.
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}

			// find composite separate string('\' & '|').
			for (i = 0; i < j; i++)
			{
                // Since the count proved that a "\|" pair exists, this loop breaks before the last
                // index, so i + 1 stays in range.
                if (abyBarCodeData[i] == COMPOSITE_SEPARATER_1 && abyBarCodeData[i + 1] == COMPOSITE_SEPARATER_2)
				{
					// when pharacter is match, break.
					break;
				}
			}

			// set buffer.
			m_aby1stBarCodeData = new byte[i];
			// The separator takes 2 bytes. Example: "ABC\|1234567" (12 bytes) gives i = 3, a first
			// part of 3 bytes and a second part of 12 - 3 - 2 = 7 bytes.
			m_aby2ndBarCodeData = new byte[j - i - 2];

			// create data.
			int iDataCount = 0;
			// Copying of the second part starts just past the 2-byte separator.
			int iInFlag = i + 2;
			for (int iIndex = 0; iIndex < i; iIndex++)
			{
				// if "\\" detect. 
                if (iIndex + 1 < i && abyBarCodeData[iIndex] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iIndex + 1] == COMPOSITE_SEPARATER_1)
				{
					// When a "\\" pair is found, only one backslash is copied and the second is
					// skipped. The arrays are sized for the unescaped length, so any skipped byte
					// leaves a trailing 0 at the end of the array.
					iIndex++;
				}
				// set data.
				m_aby1stBarCodeData[iDataCount] = abyBarCodeData[iIndex];
				iDataCount++;
			}

			iDataCount = 0;
			for (; iInFlag < abyBarCodeData.Length; iInFlag++)
			{
				// if "\\" detect. 
                if (iInFlag + 1 < abyBarCodeData.Length && abyBarCodeData[iInFlag] == COMPOSITE_SEPARATER_1 && abyBarCodeData[iInFlag + 1] == COMPOSITE_SEPARATER_1)
				{
					// The same "\\" handling applies to the part after the separator.
					iInFlag++;
				}
				// set data.
				m_aby2ndBarCodeData[iDataCount] = abyBarCodeData[iInFlag];
				iDataCount++;
			}

		}


		//--------------------------------------------------------------------------
		// check and create barcode command.
		//--------------------------------------------------------------------------
		
		/// <summary> create PDF417 command.</summary>
		/// <param name="abyBarCodeData">PDF417 data</param>
		/// <returns></returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_PDF417(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];

			// symbology type.
			// 2D:GS 1
			int symbology_type = '1';
			// symbology
			// 2D:A PDF417
            int symbology = 'A';

            // adjust Quit Zone
            CheckQuietZone();

			// general GS 1
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			// The PDF417 part is not measured by CheckSize here. Its margins come from the module
			// width left by the linear creator that ran before it.
			return abyBarCodeCmdBuf;
			
		}

		/// <summary> create JAN8 command</summary>
		/// <param name="abyBarCodeData">JAN8 data</param>
		/// <returns>barcode command of JAN8</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_EAN_8(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:JAN8
			int symbology_type = '0';
			// symbology
			// 1D:A JAN8
			int symbology = 'A';

            // HRI
            int zhri_len = 7;

            // bar module.
            int module = 7;

            // check of heigth and width.
			CheckHeightWidth();
			// check length.
			CheckLength(abyBarCodeData.Length, 7, 7);
			// check data.
			CheckDataNum(abyBarCodeData);
			// adjust height & width by data.
			CheckSize();

            // adjust Quit Zone
            CheckQuietZone(zhri_len, module, m_iModuleWidth);

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}


		/// <summary> create JAN13 command</summary>
		/// <param name="abyBarCodeData">JAN13 data</param>
		/// <returns>barcde command of JAN13</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_EAN_13(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];

			// symbology type.
			// 1D:JAN13
			int symbology_type = '0';
			// symbology
			// 1D:B JAN13
			int symbology = 'B';
			
			// HRI
            int zhri_len = 11;

            // bar module.
            int module = 7;

			// check of heigth and width.
			CheckHeightWidth();
			// check length.
			CheckLength(abyBarCodeData.Length, 12, 12);
			// check data.
			CheckDataNum(abyBarCodeData);
			// adjust height & width by data.
			CheckSize();

            // adjust Quit Zone
            CheckQuietZone(zhri_len, module, m_iModuleWidth);

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}

		/// <summary> create UPCA command.</summary>
		/// <param name="abyBarCodeData">UPCA data</param>
		/// <returns>barcode command of UPCA</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_UPC_A(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:UPCA
			int symbology_type = '0';
			// symbology
			// 1D:C UPCA
			int symbology = 'C';
			
			// HRI
            int zhri_len = 11;

            // bar module.
            int module = 7;

			// check of heigth and width.
			CheckHeightWidth();
			// check length.
			CheckLength(abyBarCodeData.Length, 11, 11);
			// check data.
			CheckDataNum(abyBarCodeData);
			// adjust height & width by data.
			CheckSize();

            // adjust Quit Zone
            CheckQuietZone(zhri_len, module, m_iModuleWidth);

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}

		/// <summary> create UPCE command.</summary>
		/// <param name="abyBarCodeData">UPCE data</param>
		/// <returns>barcode command of UPCE</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_UPC_E(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];

			// symbology type.
			// 1D:UPCE
			int symbology_type = '0';
			// symbology
			// 1D:D UPCE
			int symbology = 'D';
			
			// HRI
			int zhri_len = 11;

            // bar module.
            int module = 7;

			// check of heigth and width.
			CheckHeightWidth();

			// in the case of lentgh is 11.
			if (abyBarCodeData.Length == 11)
			{
                // An 11-digit UPC-E must start with '0'. It then uses symbology 'E' instead of
                // 'D'.
                if (abyBarCodeData[0] != (byte)'0')
				{
					// of error.
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
				// when data is 11, symbology is 'E'
                symbology = 'E';
			}
			// not 6 or 11, error.
			if (abyBarCodeData.Length != 6 && abyBarCodeData.Length != 11)
			{
				// of error.
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}			
			// check data.
			CheckParameter_UPCE(abyBarCodeData);
			// adjust height & width by data.
			CheckSize();

            // adjust Quit Zone
            CheckQuietZone(zhri_len, module, m_iModuleWidth);

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
			
		}


		/// <summary> create GS1 command.</summary>
		/// <param name="abyBarCodeData">GS1Databar data</param>
		/// <returns>barcode command of GS1Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS1(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D:F GS1(RSS_Omnidirectional):
			int symbology = 'F';
			
			// check parameter
			CheckParameter_GS1(abyBarCodeData);
			// check size.
			CheckSize();
			// adjust Quit Zone
			CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create GS1_T Data Bar command.</summary>
		/// <param name="abyBarCodeData">GS1_Databar data</param>
		/// <returns>barcode command of GS1_Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_T(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: G GS1_Databar_Truncated
			int symbology = 'G';
			
			// check parameter
			this.CheckParameter_GS1(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create GS1_S Data Bar command.</summary>
		/// <param name="abyBarCodeData">GS1_S Databar data</param>
		/// <returns>barcode command of GS1_S Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_S(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: H GS1_Databar_Stacked H
			int symbology = 'H';
			
			// check parameter
			this.CheckParameter_GS1(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create GS1_L Data Bar command.</summary>
		/// <param name="abyBarCodeData">GS1_L Databar data</param>
		/// <returns>barcode command of GS1_L Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_L(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: J GS1_Databar_Limited J
			int symbology = 'J';
			
			// check parameter
			this.CheckParameter_GS1_L(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create GS1_S_O Data Bar command.</summary>
		/// <param name="abyBarCodeData">GS1_S_O Databar data</param>
		/// <returns>barcode command of GS1_S_O Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_S_O(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: I GS1_Databar_Stacked_Omnidirectional I
			int symbology = 'I';
			
			// check parameter
			this.CheckParameter_GS1(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create GS1_E Data Bar command.</summary>
		/// <param name="abyBarCodeData">GS1_E Databar data</param>
		/// <returns>barcode command of GS1_E Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS1_E(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: K GS1_Databar_Expanded
			int symbology = 'K';
			
			// check parameter
			this.CheckParameter_GS1_E(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create compositmode_GS1_E_S Data Bar command.</summary>
		/// <param name="abyBarCodeData">compositmode_GS1_E_S Databar data</param>
		/// <returns>barcode command of compositmode_GS1_E_S Databar</returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] CreateBarCodeCommand_GS_E_S(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: L GS1_Databar_Expanded_Stacked
			int symbology = 'L';
			
			// check parameter
			this.CheckParameter_GS1_E_S(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		
		/// <summary> create compositmode_GS1_128 command.</summary>
		/// <param name="abyBarCodeData">compositmode_GS1_128 data</param>
		/// <returns>barcode command of compositmode_GS1_128</returns>
		/// <since> ver 1.0.0 </since>
        protected internal virtual byte[] CreateBarCodeCommand_GS1_128(byte[] abyBarCodeData)
		{
			// buffer of command.
            byte[] abyBarCodeCmdBuf = new byte[0];
			
			// symbology type.
			// 1D:GS1
			int symbology_type = '0';
			// symbology
			// 1D: M compositmode_GS1_128 M
			int symbology = 'M';
			
			// check parameter
			this.CheckParameter_GS1_128(abyBarCodeData);
			// check size.
			this.CheckSize();
			// adjust Quit Zone
			this.CheckQuietZone();

			// create barcode.
			abyBarCodeCmdBuf = this.GenerateCommand_GS1(abyBarCodeData, (byte)symbology_type, (byte)symbology);

			return abyBarCodeCmdBuf;
		}
		

		
		//--------------------------------------------------------------------------
		// check of barcode data.
		//--------------------------------------------------------------------------
		
		/// <summary> Check width. (override)</summary>
		/// <since> ver 1.0.0 </since>
		protected override void  CheckHeightWidth()
		{
            if (m_iWidth > m_iMaxWidth)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "width");
            }

			return ;
		}

		/// <summary> check "data" value in the case of UPCE. (override)
		/// <p>
		/// 6 digits must be numeric; 11 digits must match one of the allowed patterns.</p>
		/// </summary>
		/// <param name="abyBarCodeData">data</param>
		/// <since> ver 1.0.0 </since>
		protected override void  CheckParameter_UPCE(byte[] abyBarCodeData)
		{
			// A 6-digit value only has to be all digits.
			if (abyBarCodeData.Length == 6)
			{
				CheckDataNum(abyBarCodeData);
				return ;
			}
			else if (abyBarCodeData.Length == 11)
			{
				bool iOkCheck = false;
                // An 11-digit value is accepted if every position falls within the [min, max]
                // character range of at least one row in upce11Types.
                for (int i = 0; i < UPCE11TYPECOUNT; i++)
				{
					iOkCheck = true;
                    for (int j = 0; j < 11; j++)
					{
                        // The bytes are compared with the chars of the table as numeric codes, so
                        // '0' to '9' means bytes 0x30 to 0x39.
                        if ((abyBarCodeData[j] < upce11Types[i][j][0]) || (abyBarCodeData[j] > upce11Types[i][j][1]))
						{
							iOkCheck = false;
						}
					}

					if (iOkCheck)
					{
						break;
					}
				}

				// If no row matched, the data is rejected.
				if (!iOkCheck)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}
			else
			{
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
		}
		
		/// <summary> check "data" value in the case of GS1.</summary>
		/// <param name="abyBarCodeData">data</param>
		/// <since> ver 1.0.0 </since>
		protected internal virtual void  CheckParameter_GS1(byte[] abyBarCodeData)
		{
			// length check "data" value in the case of GS1
			if (abyBarCodeData.Length != 13)
			{
				// Omnidirectional, Truncated and Stacked DataBar data must be exactly 13 digits.
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// check size
            if (m_iWidth > m_iMaxWidth)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "width");
            }

			// check data.
			for (int i = 0; i < abyBarCodeData.Length; i++)
			{
                if (abyBarCodeData[i] < 0x30 || abyBarCodeData[i] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}

			return ;
		}
		
		/// <summary> check "data" value in the case of GS1_L.</summary>
		/// <param name="abyBarCodeData">data</param>
		/// <since> ver 1.0.0 </since>
		protected internal virtual void  CheckParameter_GS1_L(byte[] abyBarCodeData)
		{
			// length check "data" value in the case of GS1_L.
			if (abyBarCodeData.Length != 13)
			{
				// Limited data must be 13 digits, and the first digit must be '0' or '1'.
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// check size
            if (m_iWidth > m_iMaxWidth)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "width");
            }
			
			// check 1st data is '0' or '1'
            if (abyBarCodeData[0] != (byte)'0' && abyBarCodeData[0] != (byte)'1')
			{
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// check data.
			for (int i = 1; i < abyBarCodeData.Length; i++)
			{
                if (abyBarCodeData[i] < 0x30 || abyBarCodeData[i] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
			}

			return ;
		}
		
		/// <summary> check "data" value in the case of GS_E.</summary>
		/// <param name="abyBarCodeData">data</param>
		/// <since> ver 1.0.0 </since>
		protected internal virtual void  CheckParameter_GS1_E(byte[] abyBarCodeData)
		{
			// length check (no variables length)
			int iDataLen = abyBarCodeData.Length;
			// Expanded data must be 2 to 255 bytes long. The next check reads index 1 or 2, which
			// the minimum length makes possible only in part.
			if (iDataLen < 2 || iDataLen > 255)
			{
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// counter for
            int i = 0;
            // start index
            int iStartIndex = 0;
			
			// In the case of "(", skip 1st byte and check 2nd and 3rd byte.
            if (abyBarCodeData[0] != (byte)'(')
			{
				// 1st byte and 2nd byte must be 0-9
                if (abyBarCodeData[0] < 0x30 || abyBarCodeData[0] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
                if (abyBarCodeData[1] < 0x30 || abyBarCodeData[1] > 0x39)
                {
                    throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
                }
                
                // The data starts either with two digits, or with "(" followed by two digits.
                // Checking of the rest begins after them.
                iStartIndex = 2;
			}
			else
			{
                if (abyBarCodeData[1] < 0x30 || abyBarCodeData[1] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
                if (abyBarCodeData[2] < 0x30 || abyBarCodeData[2] > 0x39)
                {
                    throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
                }
                iStartIndex = 3;
			}
			
			// check the rest of the data
			for (i = iStartIndex; i < iDataLen; i++)
			{
				// in the case of (SP)!"%&'()*+,-./0-9:;<=>?A-Z_a-z
                if (abyBarCodeData[i] < 0x20 || abyBarCodeData[i] > 0x22)
				{
                    // Allowed bytes are space, ! and ", then % to ?, A to Z, _ and a to z.
                    // Anything else must be the start of an escape.
                    if (abyBarCodeData[i] < 0x25 || abyBarCodeData[i] > 0x3F)
					{
                        if (abyBarCodeData[i] < 0x41 || abyBarCodeData[i] > 0x5A)
						{
                            if (abyBarCodeData[i] != 0x5F)
							{
                                if (abyBarCodeData[i] < 0x61 || abyBarCodeData[i] > 0x7A)
								{
									// in the case of "{1", skip the next byte.
                                    if (i + 1 < iDataLen)
									{
                                        // if "{1" detect
                                        if (abyBarCodeData[i] == (byte)'{' && abyBarCodeData[i + 1] == (byte)'1')
										{
											// "{1" is accepted as a two-byte escape, and its
											// second byte is skipped.
											i++;
										}
										else
										{
											throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
										}
									}
									else
									{
										// A disallowed byte in the last position has no room for
										// an escape, so it is rejected.
										throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
									}
								}
							}
						}
					}
				}
			}
			
			return ;
		}

        /// <summary> check "data" value in the case of GS_E_S.</summary>
        /// <param name="abyBarCodeData">data</param>
        /// <since> ver 1.0.0 </since>
        protected internal virtual void CheckParameter_GS1_E_S(byte[] abyBarCodeData)
		{
			// length check (no variables length)
			int iDataLen = abyBarCodeData.Length;
			// Expanded Stacked uses the same length and prefix rules as Expanded.
			if (iDataLen < 2 || iDataLen > 255)
			{
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// counter for
			int i;
			// start index
			int iStartIndex = 0;
			
			// In the case of "(", skip 1st byte and check 2nd and 3rd byte.
			if (abyBarCodeData[0] != (byte)'(')
			{
				// 1st byte and 2nd byte must be 0-9
				if (abyBarCodeData[0] < 0x30 || abyBarCodeData[0] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[1] < 0x30 || abyBarCodeData[1] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
				
				iStartIndex = 2;
			}
			else
			{
				if (abyBarCodeData[1] < 0x30 || abyBarCodeData[1] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
				if (abyBarCodeData[2] < 0x30 || abyBarCodeData[2] > 0x39)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
				iStartIndex = 3;
			}
			
			// check the rest of the data
            for (i = iStartIndex; i < iDataLen; i++)
			{
				// in the case of (SP)!"%&'()*+,-./0-9:;<=>?A-Z_a-z
                if (abyBarCodeData[i] < 0x20 || abyBarCodeData[i] > 0x22)
				{
                    if (abyBarCodeData[i] < 0x25 || abyBarCodeData[i] > 0x3F)
					{
                        if (abyBarCodeData[i] < 0x41 || abyBarCodeData[i] > 0x5A)
						{
                            if (abyBarCodeData[i] != 0x5F)
							{
                                if (abyBarCodeData[i] < 0x61 || abyBarCodeData[i] > 0x7A)
								{
									// in the case of "{1" or "{(" or "{)", skip the next byte.
                                    if (i + 1 < iDataLen)
									{
                                        // if "{1" or "{(" or "{)" detect
                                        if ((abyBarCodeData[i] == (byte)'{' && abyBarCodeData[i + 1] == (byte)'1') ||
                                            (abyBarCodeData[i] == (byte)'{' && abyBarCodeData[i + 1] == (byte)'(') ||
                                            (abyBarCodeData[i] == (byte)'{' && abyBarCodeData[i + 1] == (byte)')'))
										{
											// Besides "{1", the escapes "{(" and "{)" are also
											// accepted here.
											i++;
										}
										else
										{
											throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
										}
									}
									else
									{
										throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
									}
								}
							}
						}
					}
				}
			}
			
			return ;
		}

        /// <summary> check "data" value in the case of GS1_128.</summary>
        /// <param name="abyBarCodeData">data</param>
        /// <since> ver 1.0.0 </since>
        protected internal virtual void CheckParameter_GS1_128(byte[] abyBarCodeData)
		{
			// length check (no variables length)
			int iDataLen = abyBarCodeData.Length;
			// GS1-128 data must be 3 to 255 bytes.
			if (iDataLen < 3 || iDataLen > 255)
			{
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// check data count
			if (iDataLen == 3 || iDataLen == 4 || iDataLen == 6)
			{
				// Lengths 3, 4 and 6 are also rejected.
				throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// counter for
			int i;
			
			// check data
			for (i = 0; i < iDataLen; i++)
			{
				// data range is (NUL)~(DEL)
                if (abyBarCodeData[i] < 0x00 || abyBarCodeData[i] > 0x7F)
				{
					throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
				}
				
				// in the case of "{", skip 1st byte and check others
                if (abyBarCodeData[i] == (byte)'{')
				{
					// then "{" is not last data
					if (i < abyBarCodeData.Length - 1)
					{
						// the next to "{" is not "1" or "3" or "{" or "(" or ")" or "*", error
						if (abyBarCodeData[i + 1] != (byte)'1' &&
                            abyBarCodeData[i + 1] != (byte)'3' &&
                            abyBarCodeData[i + 1] != (byte)'{' &&
						    abyBarCodeData[i + 1] != (byte)'(' &&
                            abyBarCodeData[i + 1] != (byte)')' &&
                            abyBarCodeData[i + 1] != (byte)'*')
						{
							// After "{", only 1, 3, {, (, ) or * may follow.
							throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
						}
						
						// in the case only one character follows the pair, error
						if (abyBarCodeData.Length - (i + 2) == 1)
						{
							// An escape pair followed by exactly one more byte is rejected.
							// Example: length 6 with "{1" at index 3 leaves 1 byte, so it fails.
							throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
						}
						
						// in the case "{" is within the first 2 characters, error.
						if (i < 2)
						{
							// An escape may not start at index 0 or 1.
							throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
						}
						
						// skip next character.
						i++;
					}
					else
					{
						// A "{" as the last byte is rejected.
						throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
					}
				}
			}
			
			return ;
		}

		/// <summary> Generate command in the case of GS1.
		/// <p>
        /// "1D command:GS(k:[pL pH] symbology:[48~57 A~M a b (42)] n m:[49~57] dxx"</p>
		/// <p>
        /// "2D command:GS(k:[pL pH] symbology:[48~57 A b m (123)]"</p>
		/// </summary>
		/// <param name="abyBarCodeData">barcode data</param>
		/// <param name="bType">symbology type(Parameter1)</param>
		/// <param name="bSimbol">symbology(Parameter2)</param>
		/// <returns></returns>
		/// <since> ver 1.0.0 </since>
		protected internal virtual byte[] GenerateCommand_GS1(byte[] abyBarCodeData, byte bType, byte bSimbol)
		{
			// return command.
            byte[] abyRetCmd = new byte[0];
			
			// data length.
			int iDataLength   = abyBarCodeData.Length;
			// parameter 3L
            byte byParamength_Low = (byte)(((iDataLength + 5) % 0x100) & 0xFF);
			// parameter 3H
            byte byParamength_Hig = (byte)(((iDataLength + 5) / 0x100) & 0xFF);
			// width L
            byte byWidth_Low = (byte)((m_iWidth % 0x100) & 0xFF);
			// width H
            byte byWidth_Hig = (byte)((m_iWidth / 0x100) & 0xFF);

            // for Human Readable Command
            byte byHRICmd = 0;

            // Fonts 1, 2, 4, 8 and 16 map to HRI codes 1 to 5. Any other value leaves 0, meaning
            // no HRI.
            switch (m_iFont)
            {
                // font A
                case 1:
                    byHRICmd = 1;
                    break;

                // font B
                case 2:
                    byHRICmd = 2;
                    break;

                // font C
                case 4:
                    byHRICmd = 3;
                    break;

                // font D
                case 8:
                    byHRICmd = 4;
                    break;

                // font E
                case 16:
                    byHRICmd = 5;
                    break;

                default:
                    break;
            }

            if (m_iText == jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE)
            {
                // With PTR_BC_NONE, the HRI code is forced to 0 whatever font is set.
                byHRICmd = 0;
            }

            // for Module Size Command
            byte[] byModuleSizeCmd = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x43, (byte)m_iModuleWidth };

            // for Width Command
            byte[] byWidthCmd = new byte[] { 29, 40, 107, 4, 0, 0x34, 0x47, byWidth_Low, byWidth_Hig };

            // for Human Readable Command            
            byte[] byHRIFontCmd = new byte[] { 0x1D, 0x28, 0x6B, 0x03, 0x00, 0x34, 0x48, byHRICmd };

            // pL and pH count the 5 header bytes plus the data. Example: 13 data bytes give 18, so
            // pL = 0x12 and pH = 0x00. A width of 300 is sent as 0x2C 0x01.
            byte[] byCompositeCmd = new byte[] { 0x1D, 0x28, 0x6B, byParamength_Low, byParamength_Hig, 0x34, 0x50, 0x30, bType, bSimbol };
			
			// create command.
			abyRetCmd = this.Append(abyRetCmd, byModuleSizeCmd);

            // The width command is sent only for Expanded Stacked ('L').
            if (bSimbol == (byte)'L')
            {
                abyRetCmd = this.Append(abyRetCmd, byWidthCmd);
            }

            abyRetCmd = this.Append(abyRetCmd, byHRIFontCmd);
			abyRetCmd = this.Append(abyRetCmd, byCompositeCmd);
			// Order: module size, optional width, HRI font, header, data. For the 2D part, one
			// more command follows the data.
			abyRetCmd = this.Append(abyRetCmd, abyBarCodeData);

			// if 2d barcode, add command.
            if (bType == (byte)'1')
			{
				// change composit mode command.
                byte[] byComppositeStar = new byte[] { 29, 40, 107, 3, 0, 0x34, 0x51, 0x30 };
				// append to command.
				abyRetCmd = this.Append(abyRetCmd, byComppositeStar);
			}

			return abyRetCmd;
		}


		/// <summary> check "data" value.(PDF417)
        /// "data" length Total "3" ~ "2361" </summary>
		/// <param name="abyBarCodeData">data</param>
		/// <since> ver 1.0.0 </since>
		protected internal virtual void  CheckParameter_PDf417(byte[] abyBarCodeData)
		{
			// data length is less than 3 or more than 2361. error
			int iDataLen = abyBarCodeData.Length;
            // PDF417 data must be 3 to 2361 bytes, counted after the separator is removed.
            if (iDataLen < 3 || iDataLen > 2361)
            {                
                throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
			}
			
			// check data.
			CheckDataNum_PFD417(abyBarCodeData);

		}

        /// <summary> check "data" value.(PDF417)
        /// <p>
        /// every character must be one of (SP)!"%&amp;'()*+,-./0-9:;&lt;=&gt;?A-Z_a-z.</p>
        /// </summary>
        /// <param name="abyBarCodeData">data</param>
        /// <since> ver 1.0.0 </since>
        protected internal virtual void  CheckDataNum_PFD417(byte[] abyBarCodeData)
		{
            for (int i = 0; i < abyBarCodeData.Length; i++)
            {
                // This uses the same character set as the Expanded checks, but with no escapes.
                if ((abyBarCodeData[i] < 0x20 || abyBarCodeData[i] > 0x22) &&
                                (abyBarCodeData[i] < 0x25 || abyBarCodeData[i] > 0x3F) &&
                                (abyBarCodeData[i] < 0x41 || abyBarCodeData[i] > 0x5A) &&
                                abyBarCodeData[i] != 0x5F &&
                                (abyBarCodeData[i] < 0x61 || abyBarCodeData[i] > 0x7A))
                {
                    throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" parameter is illegal.");
                }
            }
		}

        #region size chack
		/// <summary>
		/// size chack.<p></p>
        /// The size of the barcode that will be printed stops within the specified printing area.
        /// Also, the size of the barcode that will be printed is more than the 
        /// specified size maximum value, and is less than the 
        /// specified size minimum value. <p></p>
        /// Since the size of the barcode may
        /// change with the resolution, specifies the range resolution in which it can 
        /// use with the ConfigurationSheet.<p></p>
        /// The height and the width are adjusted and the maximum and minimum of the size
        /// are changed when there are settings other than the initial value of SetWidth and SetHeight.
        /// </summary>
		/// <since> ver 1.0.0 </since>
        protected internal virtual void CheckSize()
		{
            CompositInputStruct CI = new CompositInputStruct();
            BarcodeOutputStruct BO = new BarcodeOutputStruct();

            // set parameter.
            CI.iBarcodeType = m_iSymbologyType;
            // Both parts are passed as UTF-8 strings together with their byte lengths, and the
            // linear creator calls this after its data checks.
            CI.pPDFData = System.Text.Encoding.UTF8.GetString(m_aby1stBarCodeData);
            CI.pCompositData = System.Text.Encoding.UTF8.GetString(m_aby2ndBarCodeData);
            CI.iPDFDataSize = m_aby1stBarCodeData.Length;
            CI.iCompositDataSize = m_aby2ndBarCodeData.Length;
            CI.iBarcodeSizeX = m_iWidth;
            CI.iBarcodeSizeY = m_iHeight;
            CI.iResolutionX = m_iPrintDpiX;
            CI.iResolutionY = m_iPrintDpiY;
            CI.iPrintAreaX = m_iPrintAreaX;
            CI.iPrintAreaY = m_iPrintAreaY;
            CI.iHRIFontSizeX = m_iHRIFontSizeX;
            CI.iHRIFontSizeY = m_iHRIFontSizeY;

            // if error, PrintBarCodeException
            if (NativeCodeInfo.EncodeCompositBarcode(CI, BO) != 0)
            {
                // A non-zero result from the encoder means the barcode does not fit the given area
                // and resolution.
                throw new PrintBarCodeException(jp.co.mivolix.upos.v194.pntr.ResultCodeConstants.E_ILLEGAL, "\"data\" is too big to fit in the form.");
            }
            else
            {
                // moudle
                m_iModuleWidth = BO.iBarcodeModuleSize;
                // The width, height and module size computed by the encoder replace whatever the
                // caller set.
                m_iWidth = BO.iBarcodeSizeX;
                // The stored height excludes the HRI text, and a 2-dot gap is also taken off when
                // HRI is present. Example: encoder Y 110 with font Y 24 gives 84. GetHeight adds
                // 26 back.
                m_iHeight = BO.iBarcodeSizeY - m_iHRIFontSizeY;

                if (m_iHRIFontSizeY > 0)
                {
                    m_iHeight = m_iHeight - 2;
                }
            }
		}
        #endregion

        #region Adjust barcode
        /// <summary> Check quiet zone.</summary>
        /// <since> ver 1.0.0 </since>
        protected internal virtual void  CheckQuietZone()
		{
            // set
            m_iLeftMargin = m_iModuleWidth;
            // All four margins equal one module width, so this must run after CheckSize has set
            // m_iModuleWidth.
            m_iRightMargin = m_iModuleWidth;
            m_iTopMargin = m_iModuleWidth;
            m_iBottomMargin = m_iModuleWidth;
		}
		

		#endregion
		#region GetData

		/// <summary> join 2 byte array.</summary>
		/// <param name="aby1">left data</param>
		/// <param name="aby2">right data</param>
		/// <returns></returns>
		/// <since> ver 1.0.0 </since>
		protected override byte[] Append(byte[] aby1, byte[] aby2)
		{
			// join
			int aby1Length = aby1.Length;
			int aby2Length = aby2.Length;
			// The result is a new array holding aby1 followed by aby2. Neither input is changed.
			byte[] aby = new byte[aby1Length + aby2Length];
            System.Array.Copy(aby1, 0, aby, 0, aby1Length);
            System.Array.Copy(aby2, 0, aby, aby1Length, aby2Length);
			return aby;
		}

        #endregion

        #region Height
        /// <summary> Returns the height, in dots, above which the barcode is
        /// to be printed. 
        /// </summary>
        /// <returns>
        ///  value of AboveLine
        /// </returns>
        public virtual int GetAboveLine()
        {
            return 0;
        }

        /// <summary> Returns the height, in dots, below which the barcode is
        /// to be printed. 
        /// </summary>
        /// <returns>
        ///  value of BelowLine
        /// </returns>
        public virtual int GetBelowLine()
        {
            if (m_iText != jp.co.mivolix.upos.v194.pntr.Constants.PTR_BC_NONE)
            {
                // GetHeight already includes the HRI height when text is on.
                return GetHeight();  // HRI Height
            }
            else
            {
                return GetHeight();
            }
        }

        #endregion

    }
}
