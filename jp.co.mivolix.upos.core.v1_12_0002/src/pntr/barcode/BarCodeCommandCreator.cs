/*
 * Turns barcode data into printer command bytes plus layout figures (width, height, alignment,
 * margins, lines above and below) packed in a BarCodeCommandStruct. Callers set limits first,
 * since SetAlignment, SetHeight and SetWidth validate against m_iMaxWidth and m_iMaxHeight, then
 * the other options, then call CreateBarCodeCommand. That method builds a symbology object through
 * a factory type named by the BarCodeNameStruct, feeds it the settings in GetNormalCommand_1D or
 * GetNormalCommand_2D, and wraps the result with placement commands. It can wrap it again in
 * GetRotateCommand. Generation writes the measured width, height, alignment and HRI sizes back
 * into the fields, so they carry into the next call.
 */
using System;
using System.Linq;
using jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
    public class BarCodeCommandCreator : BaseBarCodeCommandCreator

	{
		// Added for core v1_12_0002's CommonPrinterService: the HRI fonts it hands to SetFont, which accepts these.
		public const int BARCODE_HRI_A = BarCodeCommandConst.PTR_BC_HRI_FONTA;
		/// <summary>
		/// B and C mirror A; SetFont also accepts fonts D and E, which get no alias here.
		/// </summary>
		public const int BARCODE_HRI_B = BarCodeCommandConst.PTR_BC_HRI_FONTB;
		public const int BARCODE_HRI_C = BarCodeCommandConst.PTR_BC_HRI_FONTC;

		//[ Member of instance ]************************************************************************

		//===============================================================================================
		//  Class
		//-----------------------------------------------------------------------------------------------
		protected BarCodeNameStruct	m_BarCodeNameStruct				= null;
		//===============================================================================================
		// Parameter
		//-----------------------------------------------------------------------------------------------
		protected int 				m_iHeight;								// PTR_BC_HEIGHT			 1
		/// <summary>
		/// A requested width before generation; afterwards it holds the produced width divided by
		/// m_iResolution, which later calls reuse unless SetWidth is called again.
		/// </summary>
		protected int				m_iWidth;								// PTR_BC_WIDTH				 0
		/// <summary>
		/// Upper bound for SetHeight, and the print area width used for 90-degree page sequences in
		/// GetPageCommand_Enter.
		/// </summary>
		protected int				m_iMaxHeight;							// PTR_BC_HEIGHT			 5
		/// <summary>
		/// Upper bound for SetWidth and numeric alignment, and the limit every overflow check
		/// compares against; it is passed to the symbology multiplied by m_iResolution.
		/// </summary>
		protected int				m_iMaxWidth;							// PTR_BC_WIDTH				 4
		/// <summary>
		/// When false, every margin in the result struct is reported as 0.
		/// </summary>
		protected bool				m_bWithMargin;							// MARGIN
		/// <summary>
		/// Also written by SetHRIFontSizeY and, on the 2D path, overwritten with the symbology's
		/// value; the 1D path adds 2 to it for the text line height.
		/// </summary>
		protected int				m_iFontHeight;							// Font Height
		protected int				m_iPrintDpiX;							// PrintDPIX
		protected int				m_iPrintDpiY;							// PrintDPIY
		protected int				m_iPrintAreaX;							// PrintAreaX
		protected int				m_iPrintAreaY;							// PrintAreaY
		protected int				m_iHRIFontSizeX;						// HRIFontSizeX
		/// <summary>
		/// Forwarded to the symbology only when greater than 0.
		/// </summary>
		protected int				m_iMinimumModuleSize;
		// 20110916 add for /PT Start
		// Code128のモード用
		protected int				m_iCode128CompactPrintMode		= 0;
		// 20110920 add for /PT End



		protected int				m_iAlignment					= BarCodeCommandConst.PTR_BC_LEFT;		// PTR_BC_ALIGNMENT
		/// <summary>
		/// Capability bits; the initializer sets all four and no method in this class changes them,
		/// so centre, right and free positions pass unless a subclass clears a bit.
		/// </summary>
		protected int				m_iCapAlignment					= BarCodeCommandConst.PTR_CBC_LEFT
																			| BarCodeCommandConst.PTR_CBC_CENTER
																			| BarCodeCommandConst.PTR_CBC_RIGHT
																			| BarCodeCommandConst.PTR_CBC_FREE;

		/// <summary>
		/// Bits 0x1 and 0x2 gate left and right 90-degree rotation in CreateBarCodeCommand; all
		/// four bits start set.
		/// </summary>
		protected int				m_iCapRotateMode				= BarCodeCommandConst.PTR_CRP_NORMAL
																			| BarCodeCommandConst.PTR_CRP_LEFT90
																			| BarCodeCommandConst.PTR_CRP_RIGHT90
																			| BarCodeCommandConst.PTR_CRP_ROTATE180;

		protected int				m_iCapText						= BarCodeCommandConst.PTR_CBC_TEXT_NONE
																			| BarCodeCommandConst.PTR_CBC_TEXT_ABOVE
																			| BarCodeCommandConst.PTR_CBC_TEXT_BELOW;

		/// <summary>
		/// Only the four PTR_RP_ values reach this field through SetRotateMode.
		/// </summary>
		protected int				m_iRotateMode					= BarCodeCommandConst.PTR_RP_NORMAL;		// PTR_BC_ROTATE_PRINT
		protected int				m_iText							= BarCodeCommandConst.PTR_BC_TEXT_NONE;		// PTR_BC_TEXT_POSITION
		protected int				m_iFont							= BarCodeCommandConst.PTR_BC_HRI_FONTA;		// PTR_BC_HRI_FONT
		/// <summary>
		/// Scale between this class's units and the symbology's: widths are multiplied by it going
		/// in and divided coming out. It starts at 1 and no method here changes it; at 3, a width
		/// of 100 would reach the symbology as 300.
		/// </summary>
		protected int				m_iResolution					= 1;
		/// <summary>
		/// Forwarded to the symbology only when not null.
		/// </summary>
		protected object			m_objOptionalInfo				= null;		// PTR_TP_OPTIONAL_INFO

		//**********************************************************************************************

		//[ Constructors of instance ]*****************************************************************

		//## Operation : BarCodeCommandCreator - General Constructor
		//###SRC-BOF###
		public BarCodeCommandCreator(BarCodeNameStruct objClassStruct)
		{
			// Read only in CreateBarCodeCommand; a null struct fails there inside the try and
			// surfaces as the generic creation error.
			m_BarCodeNameStruct		= objClassStruct;
		}

		//***********************************************************************************************

		//[ Public methods of instance ]***************************************************************

		//## Operation : GetCapAlignment - General Interface
		//###SRC-BOF###
		public virtual int GetCapAlignment()
		{
			return m_iCapAlignment;
		}

		//## Operation : GetCapRotateMode - General Interface
		//###SRC-BOF###
		public virtual int GetCapRotateMode()
		{
			return m_iCapRotateMode;
		}

		//## Operation : GetCapText - General Interface
		//###SRC-BOF###
		public virtual int GetCapText()
		{
			return m_iCapText;
		}

		//## Operation : SetAlignment - General Interface
		//###SRC-BOF###
		public virtual void SetAlignment(int iAlignment)
		{
			// The negative presets are tested first because they fall outside the numeric range
			// checked below.
			if(iAlignment == BarCodeCommandConst.PTR_BC_LEFT	||
				iAlignment == BarCodeCommandConst.PTR_BC_CENTER	||
				iAlignment == BarCodeCommandConst.PTR_BC_RIGHT		)
			{
				m_iAlignment		= iAlignment;
				return;
			}

			// A non-negative value is a position from the left edge, bounded by m_iMaxWidth, so
			// SetMaxWidth must come first. A value of 0 passes here but falls back to left during
			// generation.
			if(iAlignment >= 0 && iAlignment <= m_iMaxWidth)
			{
				m_iAlignment		= iAlignment;
				return;
			}
			//## finish self::SetAlignment

			// Error ( for UPOS )
			throw new IllegalParameterException(1004 , "alignment");

		}

		//## Operation : SetHeight - General Interface
		//###SRC-BOF###
		public virtual void SetHeight(int iHeight)
		{
			// Height 0 is refused, so with a maximum of 0 no height is accepted at all.
			if(iHeight >= 1 && iHeight <= m_iMaxHeight)
			{
				m_iHeight = iHeight;
				return;
			}
			//## finish self::SetHeight

			// Error ( for UPOS )
			throw new IllegalParameterException(1004 , "height");
		}

		//## Operation : SetWidth - General Interface
		//###SRC-BOF###
		public virtual void SetWidth(int iWidth)
		{
			// Width 0 is allowed; the value is only a request, because generation replaces it with
			// the produced width.
			if(iWidth >= 0 && iWidth <= m_iMaxWidth)
			{
				m_iWidth		= iWidth;
				return;
			}

			//## finish self::SetWidth

			// Error ( for UPOS )
			throw new IllegalParameterException(1004 , "width");

		}

		//## Operation : SetMaxHeight - General Interface
		//###SRC-BOF###
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			// Lowering the maximum does not re-check a height already stored.
			if(iMaxHeight >= 0)
			{
				m_iMaxHeight = iMaxHeight;
				return;
			}

			//## finish self::SetMaxHeight
			// Error ( for UPOS )
			throw new IllegalParameterException(1004 , "iMaxHeight");

		}

		//## Operation : SetMaxWidth - General Interface
		//###SRC-BOF###
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			// Lowering the maximum does not re-check a stored width or alignment.
			if(iMaxWidth >= 0)
			{
				m_iMaxWidth		= iMaxWidth;
				return;
			}

			//## finish self::SetMaxWidth
			// Error ( for UPOS )
			throw new IllegalParameterException(1004 , "iMaxWidth");

		}

		//## Operation : SetRotateMode - General Interface
		//###SRC-BOF###
		public virtual void SetRotateMode(int iRotateMode)
		{
			// Anything outside these four values throws, with code -1004 rather than the 1004 used
			// by the other setters.
			switch(iRotateMode)
			{
				case BarCodeCommandConst.PTR_RP_NORMAL :
				case BarCodeCommandConst.PTR_RP_LEFT90 :
				case BarCodeCommandConst.PTR_RP_RIGHT90:
				case BarCodeCommandConst.PTR_RP_ROTATE180:
					m_iRotateMode		= iRotateMode;
					return;
			}

			//## finish self::SetRotateMode

			// Error ( for UPOS )
			throw new IllegalParameterException(-1004 , "Can't Rotate.");

		}

		//## Operation : SetText - General Interface
		//###SRC-BOF###
		public virtual void SetText(int iText)
		{
			// Only the negative PTR_BC_TEXT_ constants pass; the PTR_CBC_TEXT_ values 0 to 2
			// throw.
			if(iText == BarCodeCommandConst.PTR_BC_TEXT_NONE	||
				iText == BarCodeCommandConst.PTR_BC_TEXT_ABOVE	||
				iText == BarCodeCommandConst.PTR_BC_TEXT_BELOW		)
			{
				m_iText				= iText;
				return;
			}

			//## finish self::SetText

			// Error ( for UPOS )
			throw new IllegalParameterException(1004 , "textPosition");

		}

		//## Operation : SetFont - General Interface
		//###SRC-BOF###
		public virtual void SetFont(int iFont)
		{
			// Only the five single-bit font values pass; a combination such as 0x03 throws with
			// code -1004.
			if(iFont == BarCodeCommandConst.PTR_BC_HRI_FONTA	||
				iFont == BarCodeCommandConst.PTR_BC_HRI_FONTB	||
				iFont == BarCodeCommandConst.PTR_BC_HRI_FONTC	||
				iFont == BarCodeCommandConst.PTR_BC_HRI_FONTD	||
				iFont == BarCodeCommandConst.PTR_BC_HRI_FONTE		)
			{
				m_iFont				= iFont;
				return;
			}

			//## finish self::SetFont

			// Error ( for UPOS )
			throw new IllegalParameterException(-1004 , "Can't use the font type.");

		}

		//## Operation : SetWithMargin - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetWithMargin(bool bMargin)
		{
			m_bWithMargin			= bMargin;
		}

		//## Operation : SetFontHeight - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetFontHeight(int iFontHeight)
		{
			m_iFontHeight			= iFontHeight;
		}

		//## Operation : SetPrintDPIX - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetPrintDpiX(int iPrintDPI)
		{
			m_iPrintDpiX			= iPrintDPI;
		}

		//## Operation : SetPrintDPIY - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetPrintDpiY(int iPrintDPI)
		{
			m_iPrintDpiY			= iPrintDPI;
		}

		//## Operation : SetPrintAreaX - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
			m_iPrintAreaX			= iPrintDPI;
		}

		//## Operation : SetPrintAreaY - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetPrintAreaY(int iPrintDPI)
		{
			m_iPrintAreaY			= iPrintDPI;
		}

		//## Operation : SetHRIFontSizeX - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
			m_iHRIFontSizeX			= iPrintDPI;
		}

		//## Operation : SetHRIFontSizeY - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
			// Writes the same field as SetFontHeight, so whichever is called last wins.
			m_iFontHeight			= iPrintDPI;
		}

		//## Operation : SetOptionalInfo - Mivolix Interface
		//###SRC-BOF###
		public virtual void SetOptionalInfo(object objOptionalInfo)
		{
			m_objOptionalInfo		= objOptionalInfo;
		}

		//## Operation : CreateBarCodeCommand - General Interface
		//###SRC-BOF###
		public virtual BarCodeCommandStruct
						CreateBarCodeCommand(	int iSymbologyType,			//
												byte[] abyBarCodeData,		// Data
												bool bWithRotateCommand)		// Command approach  data or all
		{
			// Refuses 90-degree rotation when its capability bit is clear, but only when rotation
			// commands are requested; normal and 180-degree printing are not gated here.
			if((((m_iCapRotateMode & 0x1)== 0) &&
				(m_iRotateMode == BarCodeCommandConst.PTR_RP_LEFT90) &&
				(bWithRotateCommand == true))
				||
				(((m_iCapRotateMode & 0x2)== 0) &&
				(m_iRotateMode == BarCodeCommandConst.PTR_RP_RIGHT90) &&
				(bWithRotateCommand == true)))
			{
				// Not supported if not support the rotation
				throw new PrintBarCodeException(1005 , "Rotation printing is not supported." );
			}
			// 20110920 add for /PT Start
			// Code128のモードによってシンボルロジーを置換
			if(iSymbologyType == BarCodeCommandConst.PTR_BCS_Code128 && m_iCode128CompactPrintMode > 0)
			{
				// Any mode above 0 swaps plain Code128 for the parsed variant; mode 2 also forces
				// module size 1 later in GetNormalCommand_1D.
				iSymbologyType = BarCodeCommandConst.PTR_BCS_Code128_Parsed;
			}
			// 20110920 add for /PT End
			BaseCode objBaseCode = null;
			// The factory type comes from reflection on the class name, a comma and the assembly
			// name. Any failure here, including an unresolved null type or a failed cast, becomes
			// the same PrintBarCodeException with code -1.
			try
			{
				// 20110920 change for /PT Start
				Type factoryType = Type.GetType( m_BarCodeNameStruct.GetCommandFactoryClassName() + "," + m_BarCodeNameStruct.GetCommandFactoryClassAssemName());
				CodeFactory factory = (CodeFactory) Activator.CreateInstance(factoryType);
				objBaseCode = factory.Create(iSymbologyType);
				// 20110920 change for /PT End
			}
			// 20110906 add for /PT
			catch( Exception )
			{
				throw new PrintBarCodeException(-1 , "Can not create instance of BaseCode" );
			}

			// A factory that returns null for an unsupported symbology ends in the same error as a
			// failed construction.
			if(objBaseCode == null)
				throw new PrintBarCodeException(-1 , "Can not create instance of BaseCode" );

			// This is applied before GetNormalCommand_1D runs, so the Code128 mode 2 override
			// there is set after it.
			if(m_iMinimumModuleSize > 0)
			{
				objBaseCode.SetMinimumModuleSize(m_iMinimumModuleSize);
			}
			if(m_objOptionalInfo != null)
			{
				try
				{
					// Exceptions thrown while applying optional info are caught and ignored, so
					// generation goes on without it.
					objBaseCode.SetOptionalInfo(m_objOptionalInfo);
				}
				catch( Exception )
				{
				}

			}
			// After this call, m_iWidth, m_iHeight and possibly m_iAlignment hold values produced
			// by the symbology, and the checks below read them.
			BarCodeCommandStruct objBCCS	= GetNormalCommand(objBaseCode, iSymbologyType, abyBarCodeData);
			// 20110916 add /PT Start
			// [BD]の仕様では、R=1のときは、CreateBarCodeCommandのbyBarCodeDataに格納した
			// データサイズがWIDTHより長い場合は、E_EXTENDED例外を発生することが記述されている。
			// そのため、bWithRotateCommand==trueのときのみチェックしている
			// 個々のシンボルロジーの場合についてのWIDTHの範囲の例外(E_ILLEGAL)はFactory側で行うことにする。
			if(m_iRotateMode == BarCodeCommandConst.PTR_RP_NORMAL ||
				m_iRotateMode == BarCodeCommandConst.PTR_RP_ROTATE180 )
			{
				// For normal and 180-degree modes this runs whether or not rotation commands were
				// requested, comparing the produced width with the maximum.
				if(m_iWidth > m_iMaxWidth)
				{
					throw new PrintBarCodeException(1005 , "\"data\" is too big to fit in the form.");
				}
			}
			// 20110916 add /PT End
			if(bWithRotateCommand)
			{
				// GetRotateCommand reads m_iWidth, so it must run after GetNormalCommand has
				// stored the produced width.
				objBCCS						= GetRotateCommand(objBCCS);
				// 20110916 Chg /PT Start
				if(m_iRotateMode == BarCodeCommandConst.PTR_RP_LEFT90 ||
					m_iRotateMode == BarCodeCommandConst.PTR_RP_RIGHT90 )
				{
					// For 90-degree modes the width is scaled by m_iResolution before comparing:
					// with resolution 1, a produced width of 700 against a maximum of 576 throws.
					if( (m_iWidth * m_iResolution) > m_iMaxWidth)
					{
						throw new PrintBarCodeException(1005 , "\"data\" parameter is illegal.");
					}
				}
				// 20110916 Chg /PT End
			}

			return objBCCS;
		}

		// 20110916 add /PT Start
		public virtual void SetMinimumModuleSize(int iSize)
		{
			// Only stored here; CreateBarCodeCommand forwards it when it is above 0.
			m_iMinimumModuleSize = iSize;
		}
		// 20110916 add /PT End
		//***********************************************************************************************

		//[ Protected methods of instance ]*************************************************************

		//## Operation : GetNormalCommand - General Function
		//###SRC-BOF###
		protected virtual BarCodeCommandStruct
		GetNormalCommand(	BaseCode objBaseCode,		// 
							int iSymbologyType,
							byte[] abyBarCodeData)	// Data

		{
			BarCodeCommandStruct objBCCS = null;
			// Base2DCode is tested first, so an object matching both types is handled as 2D.
			if(objBaseCode is Base2DCode)
			{
				objBCCS = GetNormalCommand_2D((Base2DCode)objBaseCode,iSymbologyType,abyBarCodeData);
			}
			else if(objBaseCode is Base1DCode)
			{
				objBCCS = GetNormalCommand_1D((Base1DCode)objBaseCode,iSymbologyType,abyBarCodeData);
			}
			else
			{
				throw new PrintBarCodeException(-1 , "BaseCode instance is invality." );
			}

			return objBCCS;

		}

		//## Operation : GetNormalCommand_1D - General Function
		//###SRC-BOF###
		protected virtual BarCodeCommandStruct
		GetNormalCommand_1D(Base1DCode objBaseCode,	//
							int iSymbologyType,
							byte[] abyBarCodeData)		// Data
		{
			// The maximum and requested widths are scaled by m_iResolution into the symbology's
			// units; the heights are passed unscaled.
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);


			//20110622
			objBaseCode.SetHeight(m_iHeight);
			//20110622
			// UPOSでは、120mmまで出来たのですが、130mmで問題がなかったためそのままにしました。
			objBaseCode.SetWidth(m_iWidth * m_iResolution); //should be divisible by resolution
			objBaseCode.SetText(m_iText);
			objBaseCode.SetSymbologyType(iSymbologyType);
			objBaseCode.SetFont(m_iFont);
			objBaseCode.SetPrintDpiX(m_iPrintDpiX);
			objBaseCode.SetPrintDpiY(m_iPrintDpiY);
			objBaseCode.SetPrintAreaX(m_iPrintAreaX);
			objBaseCode.SetPrintAreaY(m_iPrintAreaY);
			objBaseCode.SetHRIFontSizeX(m_iHRIFontSizeX);
			objBaseCode.SetHRIFontSizeY(m_iFontHeight);
			// 20110920 add for /PT Start
			if(iSymbologyType == BarCodeCommandConst.PTR_BCS_Code128_Parsed &&
				m_iCode128CompactPrintMode == 2)
			{
			    // Set after the value from CreateBarCodeCommand, so in mode 2 the parsed Code128
			    // uses module size 1.
			    objBaseCode.SetMinimumModuleSize(1);
			}
			// 20110920 add for /PT End
			byte[] abyCommand				= objBaseCode.CreateBarCodeCommand(abyBarCodeData);

			//20110622
			// 20110916 Chg for /PT Start
			// [BD]の3.7.34に下記の記述があるため、BaseCodeのwidthから求めるように修正した。
			//          PTR_BC_WIDTHはバーを含めて物理的に印刷する幅です。 
			//          単位は印字ドットです。
			//          印刷するドットは3 の倍数としてください。 
			//          シンボル毎の最小幅もしくは物理的に印刷するために必要な幅が指定された場合、
			//          印刷データサイズが指定幅を超えた場合、E_EXTENDEDのエラーとする。 
			//          バー幅不足または印刷プロセスで出力仕様に対し印刷データサイズが大きい場合。 
			if( objBaseCode.GetWidth() % m_iResolution == 0 )
			{
				// Rounds up to whole units: with resolution 3, a produced width of 301 gives 100
				// remainder 1, so 101, while 300 gives exactly 100.
				m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			}
			else
			{
				m_iWidth = objBaseCode.GetWidth() / m_iResolution + 1;
			}
			
			// 20110916 Chg for /PT End
			// 20110622
			m_iHeight						= objBaseCode.GetHeight();
			
			// These three-byte commands differ only in their last byte. The 1 or 2 variant goes
			// before the barcode for centre or right, and the 0 variant is appended after it.
			byte[] abyUnitFeedFront			= new byte[] {0X1B, 0X61, 0X00};
			byte[] abyUnitFeedCenter		= new byte[] {0X1B, 0X61, 0X01};
			byte[] abyUnitFeedBottom		= new byte[] {0X1B, 0X61, 0X02};
			// Bytes 2 and 3 receive the position as 16-bit little endian: alignment 300 gives 44
			// and 1. They are filled for every alignment but used only in the free-position
			// branch.
			byte[] abyMarginSet				= new byte[] {0X1D, 0X4C, 0x00, 0X00};
			// Same command with a zero position, appended after the barcode so the position covers
			// only this barcode.
			byte[] abyMarginReset			= new byte[] {0X1D, 0X4C, 0x00, 0X00};

			abyMarginSet[2]					= (byte) (m_iAlignment	% 256);
			abyMarginSet[3]					= (byte)((m_iAlignment	/ 256) & 0XFF);

		// 20110622
			if(m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				// A barcode that does not fit from its position is moved to the right preset, but
				// only in normal and 180-degree modes. The test also adds a negative preset's
				// value, so left (-1) with width 580 and maximum 576 gives 579 > 576 and becomes
				// right.
				if(m_iRotateMode == BarCodeCommandConst.PTR_RP_NORMAL ||
					m_iRotateMode == BarCodeCommandConst.PTR_RP_ROTATE180)
				{
					// 横幅オーバー
					m_iAlignment = BarCodeCommandConst.PTR_BC_RIGHT;
				}
			}
		// 20110622

			switch(m_iAlignment)
			{
				// Left needs no extra bytes.
				case BarCodeCommandConst.PTR_BC_LEFT:
				break;

				case BarCodeCommandConst.PTR_BC_CENTER:
					// Without the centre capability the barcode falls back to left with no
					// placement bytes, and the struct then reports left.
					if(( m_iCapAlignment & BarCodeCommandConst.PTR_CBC_CENTER) == 0)
					{
						m_iAlignment	= BarCodeCommandConst.PTR_BC_LEFT;
					}
					else
					{
						abyCommand		= Append(abyUnitFeedCenter,	abyCommand);
						abyCommand		= Append(abyCommand,		abyUnitFeedFront);
					}
				break;

				case BarCodeCommandConst.PTR_BC_RIGHT:
					// Same fallback as centre when the right capability bit is clear.
					if(( m_iCapAlignment & BarCodeCommandConst.PTR_CBC_RIGHT)	== 0)
					{
						m_iAlignment	= BarCodeCommandConst.PTR_BC_LEFT;
					}
					else
					{
						abyCommand		= Append(abyUnitFeedBottom,	abyCommand);
						abyCommand		= Append(abyCommand,		abyUnitFeedFront);
					}
				break;

				default:
					// A non-negative position needs the free capability, and without it the call
					// throws 1005. Position 0, or a position where position plus width exceeds the
					// maximum, falls back to left.
					if((m_iCapAlignment & BarCodeCommandConst.PTR_CBC_FREE) != 0)
					{
						//[Spec 2] m_iAlignment specifies the coordinates on the horizontal from logical edge of paper when horizontal print (INCLUDING MARGIN))
						if((m_iAlignment > 0) &&
							((m_iAlignment + m_iWidth) <= m_iMaxWidth))
						{
							// Set before and reset after, so the position applies only to this
							// barcode.
							abyCommand	= Append(abyMarginSet,			abyCommand);
							abyCommand	= Append(abyCommand,			abyMarginReset);

							//[Spec 2] m_iAlignment specifies the coordinates on the horizontal from logical edge of paper when horizontal print (INCLUDING MARGIN))
							break;
						}
						else
						{
							m_iAlignment	= BarCodeCommandConst.PTR_BC_LEFT;
						}
					}
					else
					{
						// Invalid alignment parameter
						throw new PrintBarCodeException(1005 , "\"alignment\" parameter is illegal.");
					}
				break;
			}

			BarCodeCommandStruct objBarCodeCommandStruct = new BarCodeCommandStruct();

			int iHRIHeight = m_iFontHeight + 2;
			int iAboveLine = 0;
			int iBelowLine = 0;

			if(m_iText == BarCodeCommandConst.PTR_BC_TEXT_ABOVE)
			{
				iAboveLine		= objBaseCode.GetHeight() + iHRIHeight;	
				iBelowLine		= 0;
			}
			else if(m_iText == BarCodeCommandConst.PTR_BC_TEXT_BELOW)
			{
				iAboveLine		= objBaseCode.GetHeight();
				iBelowLine		= iHRIHeight;
			}
			else
			{
				// With no text the HRI height is zeroed, so the reported height is the bar height
				// alone.
				iAboveLine		= objBaseCode.GetHeight();	
				iBelowLine		= 0;
				iHRIHeight		= 0;
			}

			objBarCodeCommandStruct.SetCommand(abyCommand);
			objBarCodeCommandStruct.SetWidth(m_iWidth);
			objBarCodeCommandStruct.SetHeight(m_iHeight + iHRIHeight);
			objBarCodeCommandStruct.SetAlignment(m_iAlignment);
			// The 1D path reports no top or bottom margin.
			objBarCodeCommandStruct.SetTopMargin(0);
			objBarCodeCommandStruct.SetBottomMargin(0);
			objBarCodeCommandStruct.SetAboveLine(iAboveLine);
			objBarCodeCommandStruct.SetBelowLine(iBelowLine);
			if(m_bWithMargin)
			{
				// Margins come from the symbology in its own units and are divided by
				// m_iResolution with truncation.
				objBarCodeCommandStruct.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
				objBarCodeCommandStruct.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
			}
			else
			{
				objBarCodeCommandStruct.SetLeftMargin(0);
				objBarCodeCommandStruct.SetRightMargin(0);
			}
			return objBarCodeCommandStruct;
		}

		//## Operation : GetNormalCommand_2D - General Function
		//###SRC-BOF###
		protected virtual BarCodeCommandStruct
		GetNormalCommand_2D(Base2DCode objBaseCode,	//
							int iSymbologyType,
							byte[] abyBarCodeData)		// Data
		{
			// Unlike the 1D path, font and text position are passed only to composite symbols, in
			// the branch below.
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);
			//20110622
//#20110623 m_iHeight=-1, m_iWidth=1234 でQRやバイトq、さんぷる・・jpgの印刷が正常に動作しなかったので変更 #S	↓
			objBaseCode.SetHeight(m_iHeight);
			objBaseCode.SetWidth(m_iWidth * m_iResolution);
//#20110623 m_iHeight=-1, m_iWidth=1234 でQRやバイトq、さんぷる・・jpgの印刷が正常に動作しなかったので変更 #E	↑
			objBaseCode.SetSymbologyType(iSymbologyType);
			objBaseCode.SetPrintDpiX(m_iPrintDpiX);
			objBaseCode.SetPrintDpiY(m_iPrintDpiY);
			objBaseCode.SetPrintAreaX(m_iPrintAreaX);
			objBaseCode.SetPrintAreaY(m_iPrintAreaY);
			objBaseCode.SetHRIFontSizeX(m_iHRIFontSizeX);
			objBaseCode.SetHRIFontSizeY(m_iFontHeight);


			// The high bits must equal the composite base and the low 16 bits must be non-zero. So
			// 0xC90068 gives 0xC90000 with 0x68 and counts as composite, while the bare base
			// 0xC90000 does not.
			if( ((iSymbologyType & 0xFFFF0000) == BarCodeCommandConst.PTR_BCS_COMPOJITE_BASE) &&
				((iSymbologyType & 0xFFFF) != 0 ))
			{
				((CompositeCreator)objBaseCode).SetFont(m_iFont);
				((CompositeCreator)objBaseCode).SetText(m_iText);			
			}
			//####> 20110619#### CompositeCreator may change the values of m_iHRIFontSizeX and m_iFontHeight
			m_iHRIFontSizeX		= objBaseCode.GetHRIFontSizeX();
			// These read-backs persist, so the next symbology of either kind receives the adjusted
			// HRI sizes.
			m_iFontHeight		= objBaseCode.GetHRIFontSizeY();

			byte[] abyCommand	=	objBaseCode.CreateBarCodeCommand(abyBarCodeData);

			// Truncating division, unlike the rounding up on the 1D path: 301 with resolution 3
			// gives 100.
			m_iWidth = objBaseCode.GetWidth() / m_iResolution;

			//20110622
			m_iHeight						= objBaseCode.GetHeight();

			//20110622

			byte[] abyUnitFeedFront			= new byte[] {0X1B, 0X61, 0X00};
			byte[] abyUnitFeedCenter		= new byte[] {0X1B, 0X61, 0X01};
			byte[] abyUnitFeedBottom		= new byte[] {0X1B, 0X61, 0X02};

			byte[] abyMarginSet				= new byte[] {0X1D, 0X4C, 0x00, 0X00};
			byte[] abyMarginReset			= new byte[] {0X1D, 0X4C, 0X00, 0X00};

			abyMarginSet[2]					= (byte) (m_iAlignment	% 256);
			// Unlike the 1D path, the overflow test that follows moves the barcode to the right
			// preset in every rotate mode.
			abyMarginSet[3]					= (byte)((m_iAlignment	/ 256) & 0XFF);

			//20110622
			if(m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				// 横幅オーバー
				m_iAlignment = BarCodeCommandConst.PTR_BC_RIGHT;
			}
			//20110622

			switch(m_iAlignment)
			{
				case BarCodeCommandConst.PTR_BC_LEFT:
				break;

				case BarCodeCommandConst.PTR_BC_CENTER:
					if(( m_iCapAlignment & BarCodeCommandConst.PTR_CBC_CENTER) == 0)
					{
						m_iAlignment	= BarCodeCommandConst.PTR_BC_LEFT;
					}
					else
					{
						abyCommand		= Append(abyUnitFeedCenter, abyCommand);
						abyCommand		= Append(abyCommand,		abyUnitFeedFront);
					}
				break;

				case BarCodeCommandConst.PTR_BC_RIGHT:
					if(( m_iCapAlignment & BarCodeCommandConst.PTR_CBC_RIGHT) == 0)
					{
						m_iAlignment	= BarCodeCommandConst.PTR_BC_LEFT;
					}
					else
					{
						abyCommand		= Append(abyUnitFeedBottom, abyCommand);
						abyCommand		= Append(abyCommand,		abyUnitFeedFront);
					}
				break;

				default:
					if((m_iCapAlignment & BarCodeCommandConst.PTR_CBC_FREE) != 0)
					{
						//[Spec 2] m_iAlignment specifies the coordinates on the horizontal from logical edge of paper when horizontal print (INCLUDING MARGIN))
						if((m_iAlignment > 0) &&
							((m_iAlignment + m_iWidth) <= m_iMaxWidth))
						{
							abyCommand	= Append(abyMarginSet, abyCommand);
							abyCommand	= Append(abyCommand, abyMarginReset);

							//[Spec 2] m_iAlignment specifies the coordinates on the horizontal from logical edge of paper when horizontal print (INCLUDING MARGIN))

							break;
						}
						else
						{
							m_iAlignment	= BarCodeCommandConst.PTR_BC_LEFT;
						}
					}
					else
					{
						// Invalid alignment parameter
						throw new PrintBarCodeException(1005 , "\"alignment\" parameter is illegal." );
					}
				break;
			}

			BarCodeCommandStruct objBarCodeCommandStruct = new BarCodeCommandStruct();
		
			//20110622
			m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			//20110622
			m_iHeight						= objBaseCode.GetHeight();
			
			objBarCodeCommandStruct.SetCommand(abyCommand);
			objBarCodeCommandStruct.SetWidth(m_iWidth);
			// Height and the above and below lines come straight from the symbology; no HRI height
			// is added here, unlike the 1D path.
			objBarCodeCommandStruct.SetHeight(objBaseCode.GetHeight());
			objBarCodeCommandStruct.SetAlignment(m_iAlignment);
			objBarCodeCommandStruct.SetAboveLine(objBaseCode.GetAboveLine());
			objBarCodeCommandStruct.SetBelowLine(objBaseCode.GetBelowLine());

			if(m_bWithMargin)
			{
				objBarCodeCommandStruct.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
				objBarCodeCommandStruct.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
				// Top and bottom margins are reported only on this path and are not divided by
				// m_iResolution, unlike left and right.
				objBarCodeCommandStruct.SetTopMargin(objBaseCode.GetTopMargin());
				objBarCodeCommandStruct.SetBottomMargin(objBaseCode.GetBottomMargin());
			}
			else
			{
				objBarCodeCommandStruct.SetLeftMargin(0);
				objBarCodeCommandStruct.SetRightMargin(0);
				objBarCodeCommandStruct.SetTopMargin(0);
				objBarCodeCommandStruct.SetBottomMargin(0);
			}
			return objBarCodeCommandStruct;
		}

		//## Operation : GetRotateCommand - General Function
		//###SRC-BOF###
		protected virtual BarCodeCommandStruct
		GetRotateCommand(BarCodeCommandStruct objBCCS)
		{
			// Wraps the command built by GetNormalCommand for the current rotate mode. It replaces
			// the bytes in the same struct, which is also the return value.
			byte[] abyOrg			= objBCCS.GetCommand();
			byte[] abyNew			= (new byte[] {});
			// A local copy, so the 90-degree branches can zero the margin without changing the
			// struct.
			int iRightMargin		= objBCCS.GetRightMargin();

			byte[] abyUnitFeedFlont;
			byte[] abyUnitFeedBase;

			int iMode = m_iRotateMode;
			switch(iMode)
			{
				case BarCodeCommandConst.PTR_RP_NORMAL:
					// Normal mode passes the bytes through unchanged.
					abyNew	= abyOrg;
					break;

				case BarCodeCommandConst.PTR_RP_ROTATE180:
					// The 180-degree mode puts the barcode between the same three-byte command,
					// first with last byte 1 and then with 0.
					abyUnitFeedFlont	= new byte[] {0X1B, 0X7B, 0X01};
					abyUnitFeedBase		= new byte[] {0X1B, 0X7B, 0X00};

					abyNew				= Append(abyNew, abyUnitFeedFlont);
					abyNew				= Append(abyNew, abyOrg);
					abyNew				= Append(abyNew, abyUnitFeedBase);

					break;

				case BarCodeCommandConst.PTR_RP_LEFT90:
					// When the barcode plus right margin overflows, the margin is fed as separate
					// paper feed before page mode. Page mode is then entered with no right
					// margin.
					if(m_iWidth + iRightMargin > m_iMaxWidth)
					{
						abyNew		= Append(abyNew, 
											GetUnitFeedCommand(iRightMargin));
						iRightMargin	= 0;
					}

					// The sequence is page entry with direction PTR_CRP_LEFT90 and the above line
					// as a feed, then the barcode, the one-byte exit, and a feed of the left
					// margin. A left margin of 20 adds one three-byte feed after the page.
					abyNew		= Append(abyNew,
										GetPageCommand_Enter(
											iRightMargin
											,objBCCS.GetAboveLine()
											,BarCodeCommandConst.PTR_CRP_LEFT90));

					abyNew				= Append(abyNew, abyOrg);
					abyNew				= Append(abyNew, GetPageCommand_Exit());

					abyNew		= Append(abyNew,
										GetUnitFeedCommand(objBCCS.GetLeftMargin()));
					break;

				case BarCodeCommandConst.PTR_RP_RIGHT90:
					// This mirrors the left turn: the left margin is fed first. The right margin
					// then goes into the page area or, on overflow, is fed after the page;
					// direction byte 3 also makes GetPageCommand_Enter use m_iMaxHeight.
					abyNew				= Append(abyNew,
										GetUnitFeedCommand(objBCCS.GetLeftMargin()));

					if(m_iWidth + iRightMargin > m_iMaxWidth)
					{
						abyNew		= Append(abyNew,
											GetPageCommand_Enter( 0
										,objBCCS.GetAboveLine()
										,3));
					}
					else
					{
						abyNew		= Append(abyNew,
											GetPageCommand_Enter(
												objBCCS.GetRightMargin()
												,objBCCS.GetAboveLine()
												,3));
						// Zeroed because the margin is already inside the page area, so no
						// trailing feed follows.
						iRightMargin = 0;
					}

					abyNew					= Append(abyNew, abyOrg);
					abyNew					= Append(abyNew, GetPageCommand_Exit());

					// Non-zero only in the overflow case.
					if(iRightMargin != 0)
					{
						abyNew				= Append(abyNew,
												GetUnitFeedCommand(iRightMargin));
					}

					break;

				// Any value outside the four handled modes throws with code -1.
				default:
					// Invalid command
					throw new PrintBarCodeException(-1 , "Rotate mode is invality.");
			}

			objBCCS.SetCommand(abyNew);

			return objBCCS;
		}
	
		protected virtual byte[] GetPageCommand_Enter(int iMargin,
														int iAboveLine,
														byte byRotateDirection)
		{
			// Both calls in GetRotateCommand pass 1 or 3, so there the area width is m_iMaxHeight;
			// any other direction uses m_iMaxWidth.
			int iPrintAreaWidth	= m_iMaxWidth;
			if(byRotateDirection == BarCodeCommandConst.PTR_CRP_LEFT90 ||
				byRotateDirection == 3 )
			{
				iPrintAreaWidth = m_iMaxHeight;
			}

			// The area command has two header bytes, a four-byte zero origin, then the area width
			// and m_iWidth plus iMargin, each as 16-bit little endian with higher bits dropped.
			// Example: 600, width 200 and margin 10 give 0x58 0x02 and 0xD2 0x00.
			byte[] abyPrintAreaCommand = new byte[] {
				0X1B, 0X57,
				0X00, 0X00,	0X00, 0X00,
				(byte)(iPrintAreaWidth				&	0XFF),
				(byte)((iPrintAreaWidth		/ 256)	&	0XFF),
				(byte)((m_iWidth +iMargin)			&	0XFF),
				(byte)((m_iWidth +iMargin)	/ 256	&	0XFF)};

			byte[] abyPageCommad			= new byte[] {0X1B, 0X4C};
			byte[] abyRotateCommand			= new byte[] {0X1B, 0X54, 0X00};

			byte[] abyPrintPositionCommand	= new byte[] {0X1D, 0X24, 0X00, 0X00};

			// The direction byte is inserted exactly as passed, without validation.
			abyRotateCommand[2]				= byRotateDirection;

			byte[] abyLF	= GetUnitFeedCommand(iAboveLine);

			byte[] abyResult = new byte[] {};

			// The order is area, page command, direction, position at zero, then the feed for
			// iAboveLine.
			abyResult	= Append(abyResult, abyPrintAreaCommand);
			abyResult	= Append(abyResult, abyPageCommad);
			abyResult	= Append(abyResult, abyRotateCommand);
			abyResult	= Append(abyResult, abyPrintPositionCommand);
			abyResult	= Append(abyResult, abyLF);

			return abyResult;
		}

		protected virtual byte[] GetPageCommand_Exit()
		{
			// A single byte ends the sequence started by GetPageCommand_Enter; GetRotateCommand
			// always appends it right after the barcode bytes.
			byte[] abyFormFeed	= new byte[] {0X0C};
			return abyFormFeed;
		}

		protected virtual byte[] GetUnitFeedCommand(int iFeed)
		{
			byte[] abyRet		= new byte[] {};
			byte[] abyUnitFeed	= new byte[] {0X1B, 0x4A, 0XFF};
			// Negative feeds become 0, which yields an empty array.
			if(iFeed < 0)
			{
				iFeed			= 0;
			}
			// Splits the feed into full 255-unit commands plus one remainder: 600 gives two of 255
			// and one of 90, while 510 gives two and no remainder.
			int iLoop			= iFeed / 255;
			int iMod			= iFeed % 255;

			for(int i=0; i < iLoop; i++)
			{
				abyRet			= Append(abyRet, abyUnitFeed);
			}
			if(iMod != 0)
			{
				// Changing the template after the loop is harmless because Append copied its bytes
				// into new arrays.
				abyUnitFeed[2]	= (byte)iMod;
				abyRet			= Append(abyRet, abyUnitFeed);
			}
			return abyRet;
		}

		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			// A null argument throws on Length. Neither input is changed, and each call allocates
			// a new array, so chained appends recopy the growing result.
			int iLength1	= aby1.Length;
			int iLength2	= aby2.Length;

			byte[] abyReturn = new byte[iLength1 +  iLength2];

			System.Array.Copy(aby1, 0, abyReturn, 0, iLength1);
			System.Array.Copy(aby2, 0, abyReturn, iLength1, iLength2);

			return abyReturn;
		}

		// 20110920 add for /PT Start
		//■機能定義：Code128用にCompactモードを設定する
		//■引数：Code128のCOMPACTモード

		public virtual void SetCode128CompactPrintMode(int iCode128Mode)
		{
			// This class only distinguishes 0 from positive values, plus the value 2. A positive
			// mode switches Code128 to the parsed symbology, and 2 also forces module size 1 on
			// the 1D path.
			m_iCode128CompactPrintMode = iCode128Mode;
		}
		// 20110920 add for /PT End 
	}
}
