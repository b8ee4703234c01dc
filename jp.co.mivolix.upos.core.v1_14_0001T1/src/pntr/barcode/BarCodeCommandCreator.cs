/*
 * Builds printer command bytes for one barcode. The setters check and store layout settings.
 * CreateBarCodeCommand first refuses rotation when m_iCapRotateMode lacks the bit for the
 * requested mode. It then loads a code factory by reflection from the names in the
 * BarCodeNameStruct, gets a BaseCode for the symbology and passes it to GetNormalCommand.
 * GetNormalCommand hands the stored settings to a 1D or 2D path, which wraps the generated bytes
 * in alignment sequences and a BarCodeCommandStruct; GetRotateCommand may then wrap them again in
 * reverse or page-mode sequences. Both paths write the measured width and height, and a possibly
 * changed alignment, back into the fields, so a later call starts from those values.
 */
using System;
using System.Text;
using System.Collections;

using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	public class BarCodeCommandCreator : BaseBarCodeCommandCreator
	{
		#region メンバ
		// 宣言
		protected int m_iAlignment = -1;
		// @J. H2000P
		protected int m_iCapAlignment = 15;
		// @J. H2000P
		protected int m_iCapRotateMode = 7;
		// @J. H2000P
		protected int m_iCapText = 3;
		protected int m_iHeight;
		/// <summary>
		/// Upper bound for SetHeight. Set it with SetMaxHeight first, or every height fails the
		/// check against 0.
		/// </summary>
		protected int m_iMaxHeight;
		/// <summary>
		/// Upper bound for SetWidth and for a positional alignment. Call SetMaxWidth before those
		/// setters, or they check against 0.
		/// </summary>
		protected int m_iMaxWidth;
		/// <summary>
		/// Only 1, 257, 258 or 259 are stored. Mode 1 leaves the bytes unrotated.
		/// </summary>
		protected int m_iRotateMode = 1;
		/// <summary>
		/// Text position, one of -11, -12 or -13. Only -12 and -13 reserve a text band in the 1D
		/// result.
		/// </summary>
		protected int m_iText = -11;
		/// <summary>
		/// Width in printer units. The BaseCode works in units multiplied by m_iResolution, and the
		/// generated width is divided back after each command.
		/// </summary>
		protected int m_iWidth;
		protected int m_iFont = 1;
		//@J. MIVOLIX-G3000
		protected int m_iResolution = 1;
		/// <summary>
		/// Margins are copied into the result only when this is true; otherwise they are 0.
		/// </summary>
		protected bool m_bWithMargin = false;
		protected int m_iPrintDpiX;
		protected int m_iPrintDpiY;
		protected int m_iPrintAreaX;
		protected int m_iPrintAreaY;
		protected int m_iHRIFontSizeX;
		/// <summary>
		/// Written by both SetFontHeight and SetHRIFontSizeY, so whichever runs last wins. The 1D
		/// path adds 2 to it for the text band.
		/// </summary>
		protected int m_iFontHeight;
		/// <summary>
		/// Passed to the BaseCode only when positive.
		/// </summary>
		protected int m_iMinimumModuleSize = 0;
		/// <summary>
		/// Any value above 0 maps symbology 110 to 123. Modes 2 and 4 force minimum module size 1,
		/// and modes 3 and 4 rewrite the data.
		/// </summary>
		protected int m_iCode128CompactPrintMode = 0;
		protected BarCodeNameStruct m_BarCodeNameStruct;
		/// <summary>
		/// Passed on only when non-null. An exception from the BaseCode while setting it is
		/// ignored.
		/// </summary>
		protected object m_objOptionalInfo = null;
		#endregion
		
		#region コンストラクタ
		/// <summary>
		/// The name struct supplies the factory class and assembly names used on every
		/// CreateBarCodeCommand call.
		/// </summary>
		public BarCodeCommandCreator(BarCodeNameStruct objClassStruct)
		{
			m_BarCodeNameStruct = objClassStruct;
		}
		#endregion

		#region 処理用メソッド
		public override int GetCapAlignment()
		{
			return m_iCapAlignment;
		}
		public override int GetCapRotateMode()
		{
			return m_iCapRotateMode;
		}
		public override int GetCapText()
		{
			return m_iCapText;
		}
		public override void SetAlignment(int iAlignment) 
		{
			// The range check uses the current m_iMaxWidth; for example, a max of 576 accepts 0
			// through 576.
			if ( (iAlignment == -1) || 
				(iAlignment == -2) || 
				(iAlignment == -3) )
			{
				m_iAlignment = iAlignment;
				return;
			}
			else if ( (iAlignment >= 0) && (iAlignment <= m_iMaxWidth))
			{
				m_iAlignment = iAlignment;
				return;
			}
			else
			{
				throw (new IllegalParameterException(1004, "alignment"));
			}
		}
		public override void SetHeight(int iHeight) 
		{
			// Zero is rejected here, although SetWidth accepts 0.
			if ( (iHeight > 0) && (iHeight <= m_iMaxHeight) ) 
			{
				m_iHeight = iHeight;
				return;
			}
			// @J add Start
			else
			{
				throw (new IllegalParameterException(1004, "height"));
			}
			// @J add End
		}
		public override void SetWidth(int iWidth) 
		{
			if ( (iWidth >= 0) && (iWidth <= m_iMaxWidth) ) 
			{
				m_iWidth = iWidth;
				return;
			}
			else
			{
				throw (new IllegalParameterException(1004, "width"));
			}
		}
		// @J add Start
		public override void SetMaxHeight(int iMaxHeight) 
		{
			// Negative values throw. Zero is allowed, but then SetHeight rejects every value.
			if (iMaxHeight >= 0) 
			{
				m_iMaxHeight = iMaxHeight;
				return;
			}
			else
			{
				throw (new IllegalParameterException(1004, "iMaxHeight"));
			}
		}
		public override void SetMaxWidth(int iMaxWidth) 
		{
			if (iMaxWidth >= 0) 
			{
				m_iMaxWidth = iMaxWidth;
				return;
			}
			else
			{
				throw (new IllegalParameterException(1004, "iMaxWidth"));
			}
		}
		// @J add End
		public override void SetRotateMode(int iRotateMode) 
		{
			// @J: H2000P
			switch (iRotateMode)
			{
			// Unlike the 1004 range errors of the other setters, this throws with code -1004.
			case 1:			// fall through
			case 257:		// fall through
			case 258:		// fall through
			case 259:
				m_iRotateMode = iRotateMode;
				return;
			default:
				throw (new IllegalParameterException(-1004, "Can't Rotate."));
			}
		}
		public override void SetText(int iText)
		{
			if ( (iText == -11) || (iText == -12) 
				|| (iText == -13) ) 
			{
				m_iText = iText;
				return;
			}
			else
			{
				throw (new IllegalParameterException(1004, "textPosition"));
			}
		}

		//@J. MIVOLIX-G3000
		public override void SetFont(int iFont)
		{
			// Only the single-bit values 1, 2, 4, 8 and 16 are stored; any other value throws
			// -1004.
			if (iFont == 1 || iFont == 2 
				|| iFont == 4 || iFont == 8 || iFont == 16) 
			{
				m_iFont = iFont;
				return;
			}
			else
			{
				throw (new IllegalParameterException(-1004, "Can't use the font type."));
			}
		}

		public override void SetWithMargin(bool bMargin)
		{
			m_bWithMargin = bMargin;
		}

		/// <summary>
		/// フォントの縦幅の指定
		/// </summary>
		/// <param name="iFontHeight">フォントの縦幅</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		public override void SetFontHeight(int iFontHeight)
		{
			m_iFontHeight = iFontHeight;
		}

		/// <summary>
		/// プリンタのDPIの指定
		/// </summary>
		/// <param name="iPrintDPI">プリンタのDPI</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		// add start 2003/07/29
		public override void SetPrintDpiX(int iPrintDPI)
		{
			m_iPrintDpiX = iPrintDPI;
		}

		/// <summary>
		/// プリンタのDPIの指定
		/// </summary>
		/// <param name="iPrintDPI">プリンタのDPI</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		public override void SetPrintDpiY(int iPrintDPI)
		{
			m_iPrintDpiY = iPrintDPI;
		}

		/// <summary>
		/// プリンタの印字可能領域の指定
		/// </summary>
		/// <param name="iPrintDPI">プリンタの印字可能領域</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		public override void SetPrintAreaX(int iPrintDPI)
		{
			m_iPrintAreaX = iPrintDPI;
		}

		/// <summary>
		/// プリンタの印字可能領域の指定
		/// </summary>
		/// <param name="iPrintDPI">プリンタの印字可能領域</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		public override void SetPrintAreaY(int iPrintDPI)
		{
			m_iPrintAreaY = iPrintDPI;
		}

		/// <summary>
		/// HRIフォントのX方向の大きさを指定
		/// </summary>
		/// <param name="iPrintDPI">フォントの大きさ</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		public override void SetHRIFontSizeX(int iPrintDPI)
		{
			m_iHRIFontSizeX = iPrintDPI;
		}

		/// <summary>
		/// HRIフォントのY方向の大きさを指定
		/// </summary>
		/// <param name="iPrintDPI">フォントの大きさ</param>
		/// <remarks>
		/// ドット数
		/// </remarks>
		public override void SetHRIFontSizeY(int iPrintDPI)
		{
			// Writes the same field as SetFontHeight, not a separate Y size.
			m_iFontHeight = iPrintDPI;
		}

		/// <summary>
		/// 指定情報を設定するプロパティ
		/// </summary>
		/// <param name="objOptionalInfo">設定値</param>
		/// <remarks>
		/// PTR_BC_CODE_PDF417_TRUNCATED 用の関数
		/// </remarks>
		public override void SetOptionalInfo(object objOptionalInfo)
		{
			m_objOptionalInfo = objOptionalInfo;
		}
		
		/// <summary>
		/// バーコードコマンドを作成する
		/// </summary>
		/// <param name="iSymbologyType">バーコード種類</param>
		/// <param name="abyBarCodeData">バーコードデータ</param>
		/// <param name="bWithRotateCommand">回転コマンドを付加する場合、trueを設定する。</param>
		/// <returns>BarCodeCommandStruct</returns>
		/// <exception cref="PrintBarCodeException">
		/// 回転ができない場合。
		/// </exception>
		public override BarCodeCommandStruct CreateBarCodeCommand(int iSymbologyType, byte[] abyBarCodeData, bool bWithRotateCommand)
		{
			// @J: H2000P
			if ((((m_iCapRotateMode & 1) == 0)
				&& (m_iRotateMode == 258)
				&& (bWithRotateCommand != false))
				|| (((m_iCapRotateMode & 2) == 0)
				&& (m_iRotateMode == 257)
				&& (bWithRotateCommand != false)))
				throw new PrintBarCodeException(1005, "Rotation printing is not supported.");
			
			//GS1-128 supported modified 2020-06-16 ->
			if( (iSymbologyType == 110) && (m_iCode128CompactPrintMode > 0) ) {
				// With compact mode on, symbology 110 is generated as 123, which the 1D path
				// checks for its compact options.
				iSymbologyType = 123;
			}
			//GS1-128 supported modified 2020-06-16 <-
			BaseCode objBaseCode = null;
			try
			{
				// The factory type is resolved as "class,assembly" and created anew on each call.
				// Any failure in loading, casting or Create becomes PrintBarCodeException -1, and
				// so does a null result below.
				objBaseCode = 
					((CodeFactory)Activator.CreateInstance
					(Type.GetType(m_BarCodeNameStruct.GetCommandFactoryClassName() + "," + m_BarCodeNameStruct.GetCommandFactoryClassAssemName()))).Create(iSymbologyType);
			}
			catch (Exception)
			{
				throw new PrintBarCodeException(-1, "Can not create instance of BaseCode");
			}

			if (objBaseCode == null) 
			{
				throw new PrintBarCodeException(-1, "Can not create instance of BaseCode");
			}
			// -------<Add Minimum Element Width>-------
			// Ver 3.01
			// If Define this property, set.
			if (m_iMinimumModuleSize > 0)
			{
				// Set before GetNormalCommand, where compact modes 2 and 4 can still replace it
				// with 1.
				objBaseCode.SetMinimumModuleSize(m_iMinimumModuleSize);
			}
			// If Define this property, set
			if (m_objOptionalInfo != null)
			{
				try
				{
					// An exception here is ignored and generation continues.
					objBaseCode.SetOptionalInfo(m_objOptionalInfo);
				}
				catch (Exception)
				{
				}
			}
			// On return, m_iWidth and m_iHeight hold the generated size, which the checks below
			// use.
			BarCodeCommandStruct structTmp = GetNormalCommand(objBaseCode, iSymbologyType, abyBarCodeData);

			// @J: H2000P
			if ((m_iRotateMode == 1) || 
				(m_iRotateMode == 259)) 
			{
				// For mode 1 and mode 259 the generated width must fit; for example, 600 against a
				// max of 576 throws 1005.
				if (m_iWidth > m_iMaxWidth)
				{
					throw new PrintBarCodeException(1005,
						"\"data\" is too big to fit in the form.");
				}
			}

			// @J: H2000P
			if (bWithRotateCommand) 
			{
				// GetRotateCommand reads m_iWidth and the struct's margins, so it must run after
				// GetNormalCommand.
				structTmp = GetRotateCommand(structTmp);
				// For 257 and 258 the width times m_iResolution is checked only after the rotation
				// bytes are built, so an oversize barcode throws at this point.
				if ((m_iRotateMode == 258) 
					|| (m_iRotateMode == 257)) 
				{
					// フォーム幅にデータが収まらない場合は例外
					if (m_iWidth * m_iResolution > m_iMaxWidth)
					{
						throw new PrintBarCodeException(1005, 
							"\"data\" parameter is illegal.");
					}
				}
			}
			return structTmp;
		}

		// @J Add: メソッド追加
		/// <summary>
		/// バーコードのモジュール幅の最小値を指定
		/// </summary>
		/// <param name="iSize"></param>
		public override void SetMinimumModuleSize(int iSize)
		{
			m_iMinimumModuleSize = iSize;
		}
		#endregion
		
		#region privateメソッド
		/// <summary>
		/// Dispatches on the BaseCode's runtime type, testing the 2D class first. Any other type
		/// throws -1.
		/// </summary>
		protected virtual BarCodeCommandStruct GetNormalCommand
			(BaseCode objBaseCode, int iSymbologyType,
			byte[] abyBarCodeData)
		{
			BarCodeCommandStruct structNormalCommand = null;
			// 2次元バーコード
			if (objBaseCode is Base2DCode) 
			{
				structNormalCommand = 
					GetNormalCommand_2D((Base2DCode)objBaseCode,
					iSymbologyType, abyBarCodeData);
			}
			// 1次元バーコード
			else if (objBaseCode is Base1DCode) 
			{
				structNormalCommand = 
					GetNormalCommand_1D((Base1DCode)objBaseCode, 
					iSymbologyType, abyBarCodeData);
			}
			else
			{
				// @J. Add: Exception内容Add
				throw new PrintBarCodeException(-1, "BaseCode instance is invality.");
			}
			return structNormalCommand;
		}

		/// <summary>
		/// Passes the stored settings to the BaseCode, with widths scaled by m_iResolution. It then
		/// generates the bytes, reads back the real size, applies alignment and builds the result
		/// struct.
		/// </summary>
		protected virtual BarCodeCommandStruct GetNormalCommand_1D(Base1DCode objBaseCode, int iSymbologyType,
			byte[] abyBarCodeData)
		{
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			//@J MIVOLIX-G3000 begin
			objBaseCode.SetMaxWidth(m_iMaxWidth * this.m_iResolution);
			objBaseCode.SetHeight(m_iHeight);
			objBaseCode.SetWidth(m_iWidth * this.m_iResolution);
			//@J MIVOLIX-G3000 end

			// @J. Hの後継機で実装
			objBaseCode.SetText(m_iText);
			// @J. FTPで実装
			objBaseCode.SetSymbologyType(iSymbologyType);

			//@J. MIVOLIX-G3000 begin
			objBaseCode.SetFont(m_iFont);
			//@J. MIVOLIX-G3000 end

			// printer dpi 
			objBaseCode.SetPrintDpiX(m_iPrintDpiX);
			objBaseCode.SetPrintDpiY(m_iPrintDpiY);
			// print available
			objBaseCode.SetPrintAreaX(m_iPrintAreaX);
			objBaseCode.SetPrintAreaY(m_iPrintAreaY);
			// font size
			objBaseCode.SetHRIFontSizeX(m_iHRIFontSizeX);
			objBaseCode.SetHRIFontSizeY(m_iFontHeight);

			// GS1-128 supported. modified 2020-06-16 ->
			if(iSymbologyType == 123) {
				// Modes 2 and 4 replace any minimum module size set in CreateBarCodeCommand.
				if( (m_iCode128CompactPrintMode == 2) || (m_iCode128CompactPrintMode == 4) ) {
					//MinimumElementWidthを1 (0.125mmに強制的にする)
					objBaseCode.SetMinimumModuleSize(1);
				}
				if( (m_iCode128CompactPrintMode == 3) || (m_iCode128CompactPrintMode == 4) ) {
					//printData option in internal
					System.Text.Encoding data = System.Text.Encoding.Default;
					// The data is decoded and re-encoded with Encoding.Default around
					// OptimizeCode128Data, which works on characters rather than bytes.
					string strData = data.GetString(abyBarCodeData);
					string strAlterData = "";
					strAlterData = OptimizeCode128Data( strData );
					abyBarCodeData = data.GetBytes( strAlterData );
				}
			}
			// GS1-128 supported. modified 2020-06-16 <-

			byte[] abyBarCodeCommand1D = objBaseCode.CreateBarCodeCommand(abyBarCodeData);

			// Converts the BaseCode width back with ceiling division; 403 units at resolution 2
			// gives 201 + 1 = 202.
			if (objBaseCode.GetWidth() % m_iResolution == 0)
			{
				//@J. MIVOLIX-G3000 begin
				m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			}
			else
			{
				m_iWidth = (objBaseCode.GetWidth() / m_iResolution) + 1;
			}
			//@J. MIVOLIX-G3000 end

			m_iHeight = objBaseCode.GetHeight();

			byte[] abyAlignment1D1 = new byte[]{0x1b, 0x61, 0x00};
			byte[] abyAlignment1D2 = new byte[]{0x1b, 0x61, 0x01};
			byte[] abyAlignment1D3 = new byte[]{0x1b, 0x61, 0x02};
			byte[] abyAlignment1D4 = new byte[]{0x1d, 0x4c, 0x00, 0x00};
			// Stores the position little-endian; alignment 300 gives 44 then 1. These bytes are
			// taken from the alignment before the overflow and capability adjustments below.
			abyAlignment1D4[2] = (byte)(m_iAlignment % 256);
			abyAlignment1D4[3] = (byte)(m_iAlignment / 256);
			// Trailing sequence with a zero position, appended after the barcode in the positional
			// case.
			byte[] abyAlignment1D5 = new byte[]{0x1d, 0x4c, 0x00, 0x00};

			// alignment がバーコードを印字できる領域を超えていたら、
			// pointに従った指定にする。
			if (m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				// Only mode 1 and mode 259 fall back to -3 on overflow; for example, alignment 400
				// with width 200 against a max of 576 becomes -3.
				if ((m_iRotateMode == 1) || 
					(m_iRotateMode == 259)) 
				{
					m_iAlignment = -3;
				}
			}

			// コントロールの設定（PTR_BC_LEFT、PTR_BC_CENTER、指定値の場合）
			switch (m_iAlignment)
			{
				// Cases -2 and -3 need bits 2 and 4 of m_iCapAlignment. Without the bit, alignment
				// drops to -1 and no bytes are added; with it, the barcode sits between the
				// matching sequence and abyAlignment1D1.
				case -2:
					if ((2 & m_iCapAlignment) == 0)
					{
						m_iAlignment = -1;
					}
					else
					{
						abyBarCodeCommand1D = Append(abyAlignment1D2, abyBarCodeCommand1D);
						abyBarCodeCommand1D = Append(abyBarCodeCommand1D, abyAlignment1D1);
					}
					break;
				case -3:
					if ((4 & m_iCapAlignment) == 0)
					{
						m_iAlignment = -1;
					}
					else
					{
						abyBarCodeCommand1D = Append(abyAlignment1D3, abyBarCodeCommand1D);
						abyBarCodeCommand1D = Append(abyBarCodeCommand1D, abyAlignment1D1);
					}
					break;
				case -1:
					break;
				// 指定値の場合のコマンドの生成
				default:
					// A position needs bit 8, otherwise this throws 1005. Position 0, or a barcode
					// that would pass m_iMaxWidth, drops to -1 with no bytes added.
					if ((8 & m_iCapAlignment) != 0)
					{
						if ((m_iAlignment > 0) && 
							(m_iAlignment + m_iWidth <= m_iMaxWidth))
						{
							abyBarCodeCommand1D = Append(abyAlignment1D4, 
								abyBarCodeCommand1D);
							abyBarCodeCommand1D = Append(abyBarCodeCommand1D, 
								abyAlignment1D5);
						}
						else
						{
							m_iAlignment = -1;
						}

					}
					else
					{
						throw new PrintBarCodeException(1005, 
							"\"alignment\" parameter is illegal.");
					}
					break;
			}
			
			BarCodeCommandStruct objBarCodeCommand = 
				new BarCodeCommandStruct();
			// @J. Hの後継で.実装　マウスエラー抑止
			int iTextHeight = m_iFontHeight + 2;// @J add 10<=2
			int iAboveline = 0;
			int iBelowline = 0;
			if (m_iText == -12)
			{
				iAboveline = objBaseCode.GetHeight() + iTextHeight;// @J add
				iBelowline = 0;// @J add
			}
			// @J Mod: <= == に変更
			else if (m_iText == -13)
			{
				iAboveline = objBaseCode.GetHeight();
				iBelowline = iTextHeight;
			}
			else
			{
				// Any other text value, including -11, reserves no text band.
				iAboveline = objBaseCode.GetHeight();
				iBelowline = 0;
				iTextHeight = 0;
			}

			objBarCodeCommand.SetCommand(abyBarCodeCommand1D);
			objBarCodeCommand.SetWidth(m_iWidth);
			objBarCodeCommand.SetHeight(m_iHeight + iTextHeight);
			objBarCodeCommand.SetAlignment(m_iAlignment);

			// @J MIVOLIX-G3000 Change position where below structs set.
			objBarCodeCommand.SetTopMargin(0);
			objBarCodeCommand.SetBottomMargin(0);
			objBarCodeCommand.SetAboveLine(iAboveline);
			objBarCodeCommand.SetBelowLine(iBelowline);

			// The BaseCode margins are divided by m_iResolution with truncation.
			if (m_bWithMargin)
			{
				objBarCodeCommand.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
				objBarCodeCommand.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
			}
			else
			{
				objBarCodeCommand.SetLeftMargin(0);
				objBarCodeCommand.SetRightMargin(0);
			}
			return objBarCodeCommand;
		}

		/// <summary>
		/// Follows the same flow as the 1D path, with three differences: the BaseCode reports its
		/// own above and below lines and top and bottom margins, the width is truncated rather than
		/// rounded up, and the HRI sizes are read back.
		/// </summary>
		protected virtual BarCodeCommandStruct GetNormalCommand_2D(Base2DCode objBaseCode, 
			int iSymbologyType, byte[] abyBarCodeData)
		{
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			//@J MIVOLIX-G3000 begin
			objBaseCode.SetMaxWidth(m_iMaxWidth * this.m_iResolution);
			objBaseCode.SetHeight(m_iHeight);
			objBaseCode.SetWidth(m_iWidth * this.m_iResolution);
			//@J MIVOLIX-G3000 end

			// バーコードの種類を指定
			objBaseCode.SetSymbologyType(iSymbologyType);

			// @J. E7000MAでの実装用  //@J. MIVOLIX-G3000
			objBaseCode.SetPrintDpiX(m_iPrintDpiX);
			objBaseCode.SetPrintDpiY(m_iPrintDpiY);
			objBaseCode.SetPrintAreaX(m_iPrintAreaX);
			objBaseCode.SetPrintAreaY(m_iPrintAreaY);
			objBaseCode.SetHRIFontSizeX(m_iHRIFontSizeX);
			// In the check below, font and text are passed on only when the symbology's upper 16
			// bits are 0x00C9 and its lower 16 bits are non-zero. Such a BaseCode must be a
			// CompositeCreator, or the cast throws.
			objBaseCode.SetHRIFontSizeY(m_iFontHeight);

			//@J. MIVOLIX-G3000 begin Add for QR Code font and hri
			if ((iSymbologyType & 0xFFFF0000L) == 0x00C90000L
				&& ((iSymbologyType & 0xFFFF) != 0)
				)
			{
				//@J. MIVOLIX-G3000 begin
				((CompositeCreator)objBaseCode).SetFont(m_iFont);
				//@J. MIVOLIX-G3000 end

				// @J. Hの後継で実装
				((CompositeCreator)objBaseCode).SetText(m_iText);
			}
			//@J. MIVOLIX-G3000 end

			//@J. Add for POSMiniPrinter begin
			m_iHRIFontSizeX = objBaseCode.GetHRIFontSizeX();
			// The HRI sizes the BaseCode settled on are stored back into the fields, so they carry
			// into later commands, 1D ones included.
			m_iFontHeight = objBaseCode.GetHRIFontSizeY();
			//@J. Add for POSMiniPrinter end

			byte[] abyBarCodeCommand2D = objBaseCode.CreateBarCodeCommand(abyBarCodeData);
			//@J. MIVOLIX-G3000
			m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			// The width just above uses truncating division; 403 units at resolution 2 gives 201.
			m_iHeight = objBaseCode.GetHeight();

			byte[] abyAlignment2D1 = new byte[]{0x1b, 0x61, 0x00};
			byte[] abyAlignment2D2 = new byte[]{0x1b, 0x61, 0x01};
			byte[] abyAlignment2D3 = new byte[]{0x1b, 0x61, 0x02};

			byte[] abyAlignment2D4 = new byte[]{0x1d, 0x4c, 0x00, 0x00};
			//@J. Modified for MIVOLIX-G3000 (FT#3275) begin
			abyAlignment2D4[2] = (byte)(m_iAlignment % 256);
			abyAlignment2D4[3] = (byte)(m_iAlignment / 256);
			//@J. Modified for MIVOLIX-G3000 (FT#3275) end

			byte[] abyAlignment2D5 = new byte[]{0x1d, 0x4c, 0x00, 0x00};//@J. Modified for MIVOLIX-G3000 (FT#3275)

			// Unlike the 1D path, an overflowing alignment becomes -3 whatever the rotate mode.
			if (m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				m_iAlignment = -3;
			}

			// コントロールの設定（PTR_BC_LEFT、PTR_BC_CENTER、指定値の場合）
			switch (m_iAlignment)
			{
				// Follows the same capability and fallback rules as the 1D switch.
				case -2:
					if ((2 & m_iCapAlignment) == 0)
					{
						m_iAlignment = -1;
					}
					else
					{
						abyBarCodeCommand2D = Append(abyAlignment2D2, abyBarCodeCommand2D);
						abyBarCodeCommand2D = Append(abyBarCodeCommand2D, abyAlignment2D1);
					}
					break;
				case -3:	//@J. Modified for MIVOLIX-G3000 (FT#3275) begin
					if ((4 & m_iCapAlignment) == 0)
					{
						m_iAlignment = -1;
					}
					else
					{
						//@J. Modified for MIVOLIX-G3000 (FT#3275) end
						abyBarCodeCommand2D = Append(abyAlignment2D3, abyBarCodeCommand2D);
						abyBarCodeCommand2D = Append(abyBarCodeCommand2D, abyAlignment2D1);
					}
					break;
				case -1:
					break;
				// 指定値の場合のコマンドの生成
				default:
					if ((8 & m_iCapAlignment) != 0)
					{
						if ((m_iAlignment > 0) && 
							(m_iAlignment + m_iWidth <= m_iMaxWidth))
						{
							abyBarCodeCommand2D = Append(abyAlignment2D4, 
								abyBarCodeCommand2D);
							abyBarCodeCommand2D = Append(abyBarCodeCommand2D, 
								abyAlignment2D5);
						}
						else
						{
							m_iAlignment = -1;
						}

					}
					else
					{
						throw new PrintBarCodeException(1005, 
							"\"alignment\" parameter is illegal.");
					}
					break;
			}

			BarCodeCommandStruct objBarCodeCommand2D = 
				new BarCodeCommandStruct();

			// Width and height are read again from the BaseCode; the alignment switch does not
			// change them.
			m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			m_iHeight = objBaseCode.GetHeight();
			objBarCodeCommand2D.SetCommand(abyBarCodeCommand2D);
			objBarCodeCommand2D.SetWidth(m_iWidth);
			objBarCodeCommand2D.SetHeight(objBaseCode.GetHeight());
			objBarCodeCommand2D.SetAlignment(m_iAlignment);
			// @J. FTPで実装
			objBarCodeCommand2D.SetAboveLine(objBaseCode.GetAboveLine());
			objBarCodeCommand2D.SetBelowLine(objBaseCode.GetBelowLine());
			if (m_bWithMargin)
			{
				objBarCodeCommand2D.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
				objBarCodeCommand2D.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
				// Top and bottom margins are not divided by m_iResolution, unlike left and right.
				objBarCodeCommand2D.SetTopMargin(objBaseCode.GetTopMargin());
				objBarCodeCommand2D.SetBottomMargin(objBaseCode.GetBottomMargin());
			}
			else
			{
				objBarCodeCommand2D.SetLeftMargin(0);
				objBarCodeCommand2D.SetRightMargin(0);
				objBarCodeCommand2D.SetTopMargin(0);
				objBarCodeCommand2D.SetBottomMargin(0);
			}
			return objBarCodeCommand2D;
		}

		// 回転コマンドを生成する。
		protected virtual BarCodeCommandStruct GetRotateCommand(BarCodeCommandStruct struct_Renamed) 
		{
			// Replaces the struct's command in place and returns the same struct. The variable
			// leftMargin starts as the struct's right margin.
			byte[] abyCommand = struct_Renamed.GetCommand();
			byte[] abyCommandRotate = new byte[0];
			int leftMargin = struct_Renamed.GetRightMargin();
			switch (m_iRotateMode) 
			{
				case 1:
					abyCommandRotate = abyCommand;
					break;
				// Mode 259 wraps the bytes between the ON and OFF sequences without using page
				// mode.
				case 259:
					// 反転印刷コマンド生成
					byte[] ON = new byte[]{0x1b, 0x7b, 0x01};
					byte[] OFF = new byte[]{0x1b, 0x7b, 0x00};
					abyCommandRotate = Append(abyCommandRotate, ON);
					abyCommandRotate = Append(abyCommandRotate, abyCommand);
					abyCommandRotate = Append(abyCommandRotate, OFF);
					break;

				case 258:
					// If the barcode plus the right margin won't fit, that margin is fed first and
					// page mode starts at offset 0. Page mode uses direction 1 and is followed by
					// a feed of the left margin.
					if (m_iWidth + leftMargin > m_iMaxWidth) 
					{
						abyCommandRotate = Append(abyCommandRotate, 
							GetUnitFeedCommand(leftMargin));
						leftMargin = 0;
					}
					abyCommandRotate = Append(abyCommandRotate, 
						GetPageCommand_Enter(leftMargin, struct_Renamed.GetAboveLine(), 1)); // PageMode開始
					abyCommandRotate = Append(abyCommandRotate, abyCommand);
					abyCommandRotate = Append(abyCommandRotate, GetPageCommand_Exit()); // PageMode終了
					abyCommandRotate = Append(abyCommandRotate, 
						GetUnitFeedCommand(struct_Renamed.GetLeftMargin()));
					break;
				case 257:
					// ページモードを利用した回転印刷
					int ytmp = m_iWidth + struct_Renamed.GetRightMargin();

					// Mode 257 uses direction 3 and always feeds the left margin first. If the
					// width plus the right margin fits, that margin becomes the page offset and
					// nothing is fed afterwards; otherwise the right margin is fed after page mode
					// ends. For example, width 300, right margin 40 and max 576 give offset 40 and
					// no trailing feed.
					if (ytmp > m_iMaxWidth) 
					{
						abyCommandRotate = Append(abyCommandRotate, 
							GetUnitFeedCommand(struct_Renamed.GetLeftMargin()));
						abyCommandRotate = Append(abyCommandRotate, 
							GetPageCommand_Enter(0, struct_Renamed.GetAboveLine(), 3));		// PageMode開始
					}
					else 
					{
						abyCommandRotate = Append(abyCommandRotate, 
							GetUnitFeedCommand(struct_Renamed.GetLeftMargin()));
						abyCommandRotate = Append(abyCommandRotate, 
							GetPageCommand_Enter(struct_Renamed.GetRightMargin(), struct_Renamed.GetAboveLine(), 3));		// PageMode開始
						leftMargin = 0;
					}

					abyCommandRotate = Append(abyCommandRotate, abyCommand);
					abyCommandRotate = Append(abyCommandRotate, GetPageCommand_Exit());		// PageMode終了
					if (leftMargin != 0)
					{
						abyCommandRotate = Append(abyCommandRotate, GetUnitFeedCommand(leftMargin));
					}
					break;
				default:
					// Any other mode throws -1, although SetRotateMode stores only 1, 257, 258 or
					// 259.
					throw new PrintBarCodeException(-1, "Rotate mode is invality.");
			}
			struct_Renamed.SetCommand(abyCommandRotate);
			return struct_Renamed;
		}
		//ESC W fL fH xL xH yL yH dxL dxH dyL dyH
		//ESC L
		//ESC T region
		//GS $ nL nH
		// PageMode開始コマンド
		protected virtual byte[] GetPageCommand_Enter(int iMargin, int iAboveLine, byte byRotateDirection) 
		{
			// The area height is m_iMaxHeight for directions 1 and 3, the only values passed in
			// this file, and m_iMaxWidth otherwise.
			int areaHeight = m_iMaxWidth;								// 印字できる高さ
			if ((byRotateDirection == 1) || (byRotateDirection == 3))
			{
				areaHeight = m_iMaxHeight;
			}

			byte[] abyEnterStandardMode = new byte[]{0x1b, 0x57};
			// Eight bytes: four zeros, the area height low and high, then the width plus margin
			// low and high. Width 200 and margin 40 give 240 and 0.
			byte[] abyPageModeSize = new byte[]{0x00, 0x00, 0x00, 0x00, 
							(byte)(areaHeight % 256),((byte)(areaHeight / 256)), 
							(byte)((m_iWidth + iMargin) % 256), (byte)((m_iWidth + iMargin) / 256)};
			byte[] abyEnterPageMode = new byte[]{0x1b, 0x4c};
			byte[] abyRotate = new byte[]{0x1b, 0x54, byRotateDirection};
			byte[] abyAbsoluteHorizontalPosition = new byte[]{0x1d, 0x24, 0x00, 0x00};
			byte[] abyUnitFeed = GetUnitFeedCommand(iAboveLine); 

			byte[] abyEnterPageModeCommand = new byte[0];
			// The parts go in this order: size, page-mode entry, direction, horizontal position 0,
			// then a feed of iAboveLine.
			abyEnterPageModeCommand = Append(abyEnterPageModeCommand, abyEnterStandardMode);
			abyEnterPageModeCommand = Append(abyEnterPageModeCommand, abyPageModeSize);
			abyEnterPageModeCommand = Append(abyEnterPageModeCommand, abyEnterPageMode);
			abyEnterPageModeCommand = Append(abyEnterPageModeCommand, abyRotate);
			abyEnterPageModeCommand = Append(abyEnterPageModeCommand, 
				abyAbsoluteHorizontalPosition);
			abyEnterPageModeCommand = Append(abyEnterPageModeCommand, abyUnitFeed);
			return abyEnterPageModeCommand;
		}

		// PageMode終了コマンド
		protected virtual byte[] GetPageCommand_Exit()
		{
			return new byte[]{0x0c};
		}

		// Unit Feed コマンド生成
		protected virtual byte[] GetUnitFeedCommand(int iFeed) 
		{
			// Feedのbyte列 ESC J n 
			// n=0255 には送らないので255回繰り返す。
			byte[] abyUnitFeed = new byte[0];
			byte[] abyUnit = new byte[]{0x1b, 0x4a, 0xff};

			// Negative feeds become 0, and a feed of 0 returns an empty array.
			if (iFeed < 0)
			{
				iFeed = 0;
			}
			// Splits the feed into 255-unit chunks; 600 gives two chunks of 255 and one of 90.
			int iCountTmp = iFeed / 255;
			int iCountMod = iFeed % 255;
			for (int i = 0; i < iCountTmp; i++)
			{
				abyUnitFeed = Append(abyUnitFeed, abyUnit);
			}
			if (iCountMod != 0) 
			{
				// Changing abyUnit here doesn't alter the earlier chunks, because Append copied
				// them into new arrays.
				abyUnit[0x02] = (byte)iCountMod;
				abyUnitFeed = Append(abyUnitFeed, abyUnit);
			}
			return abyUnitFeed;
		}

		/// <summary>
		/// Returns a new array without changing either input. A null input throws.
		/// </summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2) 
		{
			int i1Length = aby1.Length;
			int i2Length = aby2.Length;
			byte[] abyTmp = new byte[i1Length + i2Length];
			Array.Copy(aby1, 0, abyTmp, 0, i1Length);
			Array.Copy(aby2, 0, abyTmp, i1Length, i2Length);
			return abyTmp;
		}



		//GS1-128 supported. modified 2020-06-16 ->
		public override void SetCode128CompactPrintMode( int iCode128Mode )
		{
			this.m_iCode128CompactPrintMode = iCode128Mode;
		}


		/// <summary>
		/// Splits the text into runs of digits and non-digits, then inserts {C and {B switches so
		/// that long digit runs are encoded in pairs. The input comes back unchanged when it is
		/// empty, already contains one of the listed two-character sequences, or holds a character
		/// from 0x00 to 0x1F. Example: "AB12345" becomes "{BAB{C1234{B5".
		/// </summary>
		protected virtual string OptimizeCode128Data( string strData ) {
			StringBuilder strNumeric = new StringBuilder();
			StringBuilder strAlterData = new StringBuilder();
			char cTemp;
			int iType = -1;		// 0:Numeric 1:Alphanumeric
			int i;
			ArrayList BarCodeData = new ArrayList();
			
			//Special Functions Checking 
			if( strData.IndexOf( "{A" ) != -1 
			    || strData.IndexOf( "{B" ) != -1 
			    || strData.IndexOf( "{C" ) != -1 
			    || strData.IndexOf( "{S" ) != -1 
			    || strData.IndexOf( "{1" ) != -1 
			    || strData.IndexOf( "{2" ) != -1 
			    || strData.IndexOf( "{3" ) != -1
			    || strData.IndexOf( "{4" ) != -1
			    || strData.IndexOf( "{{" ) != -1 
			  ) return strData;
			
			
			// First pass: each change between digit and non-digit closes the current run into
			// BarCodeData, tagged with its type.
			for( i = 0 ; i < strData.Length ; i ++ ) {
				
				cTemp = strData[i];
				
				if( cTemp >= '0' && cTemp <= '9' ) {
					if ( iType == 1 ) {//...Alphanumeric to Numeric
						Code128Data  Data = new Code128Data();
						Data.m_iBarCodeType = iType;
						Data.m_strData = strNumeric.ToString();
						BarCodeData.Add( Data );
						strNumeric = new StringBuilder();
					}
					
					iType = 0;	//Numeric
					strNumeric.Append( cTemp );
				}
				else {
					if( cTemp >= 0x00 && cTemp <= 0x1f ) {//Control Char
						BarCodeData.Clear();
						return strData;
					}
					
					if( iType == 0 ) {//...Numeric to Alphanumeric
						Code128Data Data = new Code128Data();
						Data.m_iBarCodeType = iType;
						Data.m_strData = strNumeric.ToString();
						BarCodeData.Add( Data );
						strNumeric = new StringBuilder();
					}
 					iType = 1;//Alphanumeric
 					strNumeric.Append( cTemp );
				}
			}
			
			// iType is still -1 here only when strData is empty.
			if( iType == -1 ) return strData;
			
			if( strNumeric.Length != 0 ) {
				Code128Data Data = new Code128Data();
				Data.m_iBarCodeType = iType;
				Data.m_strData = strNumeric.ToString();
				BarCodeData.Add( Data );
			}
			// From here on, iType tracks the active set instead: -1 for none yet, 1 after a {C and
			// 0 after a {B.
			iType = -1;
			
			int cnt = BarCodeData.Count;
			int iLength = 0;
			
			for( i = 0 ; i < cnt ; i ++ ) {
				Code128Data Data = (Code128Data)BarCodeData[i];
				iLength = Data.m_strData.Length;
				strNumeric = new StringBuilder( Data.m_strData );
				if( Data.m_iBarCodeType == 0 ) {
					// Digit runs of 4 or more go into C. An even length is all C; an odd length
					// leaves one digit outside C.
					if( iLength >= 4 ) {
						if( iLength % 2 != 0 ) {
							// An odd run in the middle, after an earlier run, keeps its first
							// digit in the current set and puts {C after it. A first or last odd
							// run starts with {C, unless C is already active, and switches its
							// last digit to {B; "12345" alone gives "{C1234{B5".
							if( iType != -1 && i != cnt-1 ) {
								strNumeric.Insert( 1, "{C" );
								iType = 1;
							}
							else {
								if( iType != 1 ) {
									strNumeric.Insert( 0, "{C" );
								}
								strNumeric.Insert( strNumeric.Length - 1, "{B" );
								iType = 0;
							}
						}
						else {
							strNumeric.Insert( 0, "{C" );
							iType = 1;
						}
						
						strAlterData.Append( strNumeric.ToString() );
					}
					else {
						// Short digit runs: a leading run of exactly 2 goes into C. Others go into
						// B, with a {B only if B is not already active; "123" as the first run
						// gives "{B123".
						if( iType == -1 && iLength == 2 ) {
							strNumeric.Insert( 0, "{C" );
							iType = 1;
						}
						else if( iType != 0 ) {
							strNumeric.Insert( 0, "{B" );
							iType = 0;
						}
						
						strAlterData.Append( strNumeric.ToString() );
					}
				}
				else {
					// Non-digit runs always use B; a {B is inserted only if B is not already
					// active.
					if ( iType != 0 ) {
						strNumeric.Insert( 0, "{B" );
						iType = 0;
					}
					
					strAlterData.Append( strNumeric.ToString() );
				}
			}
			BarCodeData.Clear();
			
			return strAlterData.ToString();
		}

		/// <summary>
		/// Holds one run from the first pass. m_iBarCodeType is 0 for digits and 1 for other
		/// characters.
		/// </summary>
		class Code128Data {
			public int m_iBarCodeType = -1; // 0:Numeric 1:Alphanumeric
			public string m_strData = "";
		 
			public Code128Data(){
			}
		 }


		//GS1-128 supported. modified 2020-06-16 <-




		
		#endregion
	}
}
