/*
 * Turns barcode settings into a printer byte sequence. The setters check and store layout fields,
 * and CreateBarCodeCommand loads a code factory by reflection, lets the 1D or 2D code object it
 * creates emit the symbol bytes, then wraps those bytes in alignment commands and, on request,
 * rotation commands. GetNormalCommand picks a builder by the code object's type, and the builders
 * write the measured width and height, and any changed alignment, back into the shared fields that
 * the later size checks and GetRotateCommand read. Because those fields are overwritten, a call
 * starts from the previous call's results unless the setters run again. SetMaxWidth and
 * SetMaxHeight must come before SetWidth, SetHeight and SetAlignment, whose ranges they bound.
 */
using System;
using jp.co.mivolix.upos.core.v1_11_0002;
using jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode;
using jp.co.mivolix.uposcommon;

namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.barcode
{
	public class BarCodeCommandCreator : BaseBarCodeCommandCreator
	{
		/// <summary>
		/// Named alignments are negative so they cannot clash with a numeric position, which
		/// SetAlignment accepts from 0 up to the maximum width.
		/// </summary>
		protected const int ALIGNMENT_LEFT = -1;
		protected const int ALIGNMENT_CENTER = -2;
		protected const int ALIGNMENT_RIGHT = -3;

		/// <summary>
		/// Capability bits tested against m_iCapAlignment; a numeric alignment needs
		/// CAP_ALIGNMENT_POS, or the builders throw.
		/// </summary>
		protected const int CAP_ALIGNMENT_CENTER = 2;
		protected const int CAP_ALIGNMENT_RIGHT = 4;
		protected const int CAP_ALIGNMENT_POS = 8;

		/// <summary>
		/// These are the only values SetRotateMode stores; the CAP_ROTATE bits below are separate
		/// flags, and CreateBarCodeCommand checks only the right and left bits.
		/// </summary>
		protected const int ROTATE_NORMAL = 1;
		protected const int ROTATE_LEFT = 257;
		protected const int ROTATE_RIGHT = 258;
		protected const int ROTATE_180 = 259;

		protected const int CAP_ROTATE_RIGHT = 1;
		protected const int CAP_ROTATE_LEFT = 2;
		protected const int CAP_ROTATE_180 = 4;

		/// <summary>
		/// Any m_iText value other than TEXT_ABOVE or TEXT_BELOW is laid out as no text when the
		/// feed heights are computed.
		/// </summary>
		protected const int TEXT_NONE = -11;
		protected const int TEXT_ABOVE = -12;
		protected const int TEXT_BELOW = -13;

		protected const int FONT_A = 1;
		protected const int FONT_B = 2;
		protected const int FONT_C = 4;

		protected const int ERROR_FAILURE = -1;
		protected const int ERROR_PARAMETER_ILLEGAL = 1004;
		protected const int ERROR_PARAMETER_UNSUPPORTED = -1004;
		protected const int ERROR_BARCODE_ILLEGAL = 1005;

		/// <summary>
		/// Direction byte sent after ESC T in GetPageCommand_Enter; either of these two values also
		/// makes the page region use the maximum height.
		/// </summary>
		protected const byte PAGE_DIRECTION_BOTTOM_TO_TOP = 1;
		protected const byte PAGE_DIRECTION_TOP_TO_BOTTOM = 3;

		/// <summary>
		/// Holds the factory type name and assembly name that CreateBarCodeCommand joins for
		/// reflection.
		/// </summary>
		protected BarCodeNameStruct m_BarCodeNameStruct;

		/// <summary>
		/// Either a negative ALIGNMENT constant or a numeric position; the builders may replace it
		/// with ALIGNMENT_RIGHT or ALIGNMENT_LEFT, and the replacement stays for later calls.
		/// </summary>
		protected int m_iAlignment = -1;

		/// <summary>
		/// 15 has all three CAP_ALIGNMENT bits set, so by default center, right and numeric
		/// positions are all allowed.
		/// </summary>
		protected int m_iCapAlignment = 15;

		/// <summary>
		/// All three CAP_ROTATE bits are set by default; a subclass can clear bits to refuse right
		/// or left turns.
		/// </summary>
		protected int m_iCapRotateMode = ((1 | 2) | 4);

		protected int m_iCapText = ((1 | 2));

		/// <summary>
		/// Width and height start at 0 and are replaced by the code object's measured size after
		/// each build.
		/// </summary>
		protected int m_iHeight = 0;

		/// <summary>
		/// Both maxima default to 0, which makes SetHeight reject every value and lets SetWidth and
		/// SetAlignment accept only 0 (plus the named alignments) until they are set.
		/// </summary>
		protected int m_iMaxHeight = 0;

		protected int m_iMaxWidth = 0;

		protected int m_iRotateMode = 1;

		protected int m_iText = (-11);

		protected int m_iWidth = 0;

		protected bool m_bWithMargin = false;

		protected int m_iFont = 1;

		protected int m_iFontHeight = 0;

		/// <summary>
		/// Widths are multiplied by this before going to the code object and divided by it when
		/// read back; at 1 nothing changes.
		/// </summary>
		protected int m_iResolution = 1;

		/// <summary>
		/// Passed to the code object only when positive; 0 leaves the object's own minimum in
		/// place.
		/// </summary>
		protected int m_iMinimumModuleSize = 0;

		public BarCodeCommandCreator(BarCodeNameStruct objClassStruct)
		{
			m_BarCodeNameStruct = objClassStruct;
		}

		public virtual int GetCapAlignment()
		{
			return m_iCapAlignment;
		}

		public virtual int GetCapRotateMode()
		{
			return m_iCapRotateMode;
		}

		public virtual int GetCapText()
		{
			return m_iCapText;
		}

		/// <summary>
		/// Accepts a named alignment or a position from 0 to the current maximum width, so
		/// SetMaxWidth must run first; anything else throws.
		/// </summary>
		public virtual void SetAlignment(int iAlignment)
		{
			if (iAlignment == -1 || iAlignment == -2 || iAlignment == -3)
			{
				m_iAlignment = iAlignment;
			}
			else if (0 <= iAlignment && iAlignment <= m_iMaxWidth)
			{
				m_iAlignment = iAlignment;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_ILLEGAL, "alignment");
			}
		}

		/// <summary>
		/// Height must be at least 1 while width may be 0; both are bounded by the maxima already
		/// set.
		/// </summary>
		public virtual void SetHeight(int iHeight)
		{
			if (1 <= iHeight && iHeight <= m_iMaxHeight)
			{
				m_iHeight = iHeight;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_ILLEGAL, "height");
			}
		}

		public virtual void SetWidth(int iWidth)
		{
			if (0 <= iWidth && iWidth <= m_iMaxWidth)
			{
				m_iWidth = iWidth;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_ILLEGAL, "width");
			}
		}

		/// <summary>
		/// Zero is allowed as a maximum; only negatives throw.
		/// </summary>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			if (0 <= iMaxHeight)
			{
				m_iMaxHeight = iMaxHeight;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_ILLEGAL, "iMaxHeight");
			}
		}

		public virtual void SetMaxWidth(int iMaxWidth)
		{
			if (0 <= iMaxWidth)
			{
				m_iMaxWidth = iMaxWidth;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_ILLEGAL, "iMaxWidth");
			}
		}

		/// <summary>
		/// The capability check for the stored mode happens later, in CreateBarCodeCommand, and
		/// only when rotate commands are requested.
		/// </summary>
		public virtual void SetRotateMode(int iRotateMode)
		{
			switch (iRotateMode)
			{
				case ROTATE_NORMAL:
				case ROTATE_LEFT:
				case ROTATE_RIGHT:
				case ROTATE_180:
					{
						m_iRotateMode = iRotateMode;
						break;
					}
				default:
					{
						//エラー処理
						throw new IllegalParameterException(ERROR_PARAMETER_UNSUPPORTED, "Can't Rotate.");
					}
			}
		}

		public virtual void SetText(int iText)
		{
			if (iText == TEXT_NONE || iText == TEXT_ABOVE || iText == TEXT_BELOW)
			{
				m_iText = iText;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_ILLEGAL, "textPosition");
			}
		}

		public virtual void SetFont(int iFont)
		{
			if (iFont == FONT_A || iFont == FONT_B || iFont == FONT_C)
			{
				m_iFont = iFont;
			}
			else
			{
				throw new IllegalParameterException(ERROR_PARAMETER_UNSUPPORTED, "Can't use the font type.");
			}
		}

		/// <summary>
		/// When true, the builders copy the code object's margins, scaled by resolution, into the
		/// result; otherwise the margins are 0.
		/// </summary>
		public virtual void SetWithMargin(bool bMargin)
		{
			m_bWithMargin = bMargin;
		}

		/// <summary>
		/// No range check; the builders reserve this height plus 2 for printed text.
		/// </summary>
		public virtual void SetFontHeight(int iFontHeight)
		{
			m_iFontHeight = iFontHeight;
		}

		/// <summary>
		/// Fails before any other work when a right or left turn is requested with rotate commands
		/// but its CAP_ROTATE bit is clear. It then creates the code object, builds the unrotated
		/// command, checks the measured width, and optionally wraps the result for rotation. The
		/// size checks come after the build because the build replaces m_iWidth with the measured
		/// width.
		/// </summary>
		public virtual BarCodeCommandStruct CreateBarCodeCommand(int iSymbologyType, byte[] abyBarCodeData, bool bWithRotateCommand)
		{
			//回転コマンドが付かない場合はRotateModeの処理は行わない。
			if (((m_iCapRotateMode & CAP_ROTATE_RIGHT) == 0) && (m_iRotateMode == ROTATE_RIGHT) && (bWithRotateCommand != false) || ((m_iCapRotateMode & CAP_ROTATE_LEFT) == 0) && (m_iRotateMode == ROTATE_LEFT) && (bWithRotateCommand != false))
			{
				throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL, "Rotation printing is not supported.");
			}
			BaseCode objBaseCode = null;

			// The factory is named as "TypeName,AssemblyName" and loaded by reflection; a failure
			// in the lookup, the construction, the cast to CodeFactory or Create is reported as
			// one PrintBarCodeException.
			try
			{
				//オブジェクト作成
				System.Type o2 = Type.GetType(m_BarCodeNameStruct.GetCommandFactoryClassName() + "," + m_BarCodeNameStruct.GetCommandFactoryClassAssemName());
				CodeFactory objFactory = (CodeFactory)Activator.CreateInstance(o2);
				objBaseCode = objFactory.Create(iSymbologyType);
			}
			catch (System.Exception)
			{
				throw new PrintBarCodeException(ERROR_FAILURE, "Can not create instance of BaseCode");
			}

			//生成できたかどうか
			if (objBaseCode == null)
			{
				// A null from Create gets the same failure as an exception.
				throw new PrintBarCodeException(ERROR_FAILURE, "Can not create instance of BaseCode");
			}

			//最小モジュールサイズを設定する
			if (m_iMinimumModuleSize > 0)
			{
				objBaseCode.SetMinimumModuleSize(m_iMinimumModuleSize);
			}

			//ノーマルコマンドを作る
			BarCodeCommandStruct struct_Renamed = GetNormalCommand(objBaseCode, iSymbologyType, abyBarCodeData);

			//非90度回転時のデータサイズを調べる
			if (m_iRotateMode == ROTATE_NORMAL || m_iRotateMode == ROTATE_180)
			{
				// Runs only for unrotated and 180 modes; m_iWidth here is the measured width in
				// layout units, already converted by the builder.
				if (m_iWidth > m_iMaxWidth)
				{
					//印刷領域からはみ出している場合
					throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL, "\"data\" is too big to fit in the form.");
				}
			}

			//回転方向コマンドを付ける
			if (bWithRotateCommand)
			{
				// GetRotateCommand reads m_iWidth and the struct's margins and above line, so it
				// must follow the normal build.
				struct_Renamed = GetRotateCommand(struct_Renamed);

				//90度回転時のデータサイズを調べる
				if (m_iRotateMode == ROTATE_RIGHT || m_iRotateMode == ROTATE_LEFT)
				{
					// For quarter turns the width is multiplied back by resolution; with
					// resolution 2, width 300 and max width 512, 600 > 512 throws.
					if (m_iWidth * m_iResolution > m_iMaxWidth)
					{
						//印刷領域からはみ出している場合
						throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL, "\"data\" parameter is illegal.");
					}
				}
			}
			return struct_Renamed;
		}

		public virtual void SetMinimumModuleSize(int iSize)
		{
			m_iMinimumModuleSize = iSize;
		}

		/// <summary>
		/// Tests Base1DCode before Base2DCode; an object that is neither throws. The method is
		/// virtual so a subclass can prepare the object first.
		/// </summary>
		protected virtual BarCodeCommandStruct GetNormalCommand(BaseCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
		{
			BarCodeCommandStruct struct_Renamed = null;

			//キャストする
			if (objBaseCode is Base1DCode)
			{
				Base1DCode objBaseCode_Renamed = (Base1DCode) objBaseCode;
				struct_Renamed = GetNormalCommand_1D(objBaseCode_Renamed, iSymbologyType, abyBarCodeData);
			}
			else if (objBaseCode is Base2DCode)
			{
				Base2DCode objBaseCode_Renamed = (Base2DCode) objBaseCode;
				struct_Renamed = GetNormalCommand_2D(objBaseCode_Renamed, abyBarCodeData);
			}
			else
			{
				throw new PrintBarCodeException(ERROR_FAILURE, "BaseCode instance is invality.");
			}

			return struct_Renamed;
		}

		/// <summary>
		/// Hands the layout fields to the code object, lets it emit the symbol, then reads back its
		/// actual size and wraps the bytes for alignment. Returns a struct holding the command,
		/// size, final alignment, feed lines and margins.
		/// </summary>
		protected virtual BarCodeCommandStruct GetNormalCommand_1D(Base1DCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
		{
			//各パラメータをbaseCodeにセットする
			objBaseCode.SetHeight(m_iHeight);
			objBaseCode.SetWidth(m_iWidth * m_iResolution);
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);
			objBaseCode.SetText(m_iText);
			objBaseCode.SetSymbologyType(iSymbologyType);
			objBaseCode.SetFont(m_iFont);

			//BaseCodeにノーマルコマンドを作ってもらう
			byte[] abyCommand = objBaseCode.CreateBarCodeCommand(abyBarCodeData);

			//高解像度対応の場合の再計算
			if (objBaseCode.GetWidth() % m_iResolution == 0)
			{
				// The width read back is divided by resolution and rounded up: with resolution 2,
				// 300 gives 150 and 301 gives 150 + 1 = 151.
				m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			}
			else
			{
				m_iWidth = objBaseCode.GetWidth() / m_iResolution + 1;
			}
			m_iHeight = objBaseCode.GetHeight();

			//アライメントコマンドを作る
			//アライメントにあわせて、BarCodeCommandStructをつくる。

			byte[] abyAlignDefault = new byte[]{0x1B, 0x61, 0x00}; //0x1b,'a',0

			byte[] abyAlignCenter = new byte[]{0x1B, 0x61, 0x01}; //0x1b,'a',1

			byte[] abyAlignRight = new byte[]{0x1B, 0x61, 0x02}; //0x1b,'a',2

			// The position goes into the last two bytes, low byte then high byte; the trailing
			// copy keeps both at 0 so the margin returns to 0 after the symbol.
			byte[] abyAlignLeft = new byte[]{0x1D, 0x4C, 0x00, 0x00}; //0x1d,'L',0,0

			byte[] abyAlignLeft2 = new byte[]{0x1D, 0x4C, 0x00, 0x00}; //0x1d,'L',0,0

			//左マージンを設定する
			abyAlignLeft[2] = (byte) System.Convert.ToInt32(m_iAlignment % 256);
			// For example position 300 gives 44 and 1, since 300 = 1 * 256 + 44.
			abyAlignLeft[3] = (byte) System.Convert.ToInt32(m_iAlignment / 256);

			BarCodeCommandStruct struct_Renamed = null;

			//バーコード幅をはみ出た場合
			if (m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				//RotateModeが回転なしの場合はポジションを右に変更させる
				if (m_iRotateMode == ROTATE_NORMAL || m_iRotateMode == ROTATE_180)
				{
					// Overflow switches to right only for unrotated and 180 modes; e.g. position
					// 400, width 200 and max 512 give 600 > 512, so the alignment becomes right.
					// For quarter turns the value is kept.
					m_iAlignment = ALIGNMENT_RIGHT;
				}
				//90度、270度の場合は気にしない
			}

			switch (m_iAlignment)
			{
				case ALIGNMENT_CENTER:
					// When the capability is missing, the alignment falls back to left with no
					// command added, and the struct reports that left value.
					if ((m_iCapAlignment & CAP_ALIGNMENT_CENTER) == 0)
					{
						//中央表示不可能な場合，leftの挙動をする
						m_iAlignment = ALIGNMENT_LEFT;
					}
					//中央表示が可能な場合
					else
					{
						//中央表示の設定をかける
						abyCommand = Append(abyAlignCenter, abyCommand);
						//印刷後に揃えを元に戻す
						abyCommand = Append(abyCommand, abyAlignDefault);
					}
					break;

				case ALIGNMENT_RIGHT:
					if ((m_iCapAlignment & CAP_ALIGNMENT_RIGHT) == 0)
					{
						//右揃え表示不可能な場合，leftの挙動をする
						m_iAlignment = ALIGNMENT_LEFT;
					}
					//右揃え表示が可能な場合
					else
					{
						//右揃えの設定をかける
						abyCommand = Append(abyAlignRight, abyCommand);
						abyCommand = Append(abyCommand, abyAlignDefault);
					}
					break;

				case ALIGNMENT_LEFT:
					break;

				// Reached for numeric positions. Position 0, or a position whose symbol would
				// overrun, falls back to left; without CAP_ALIGNMENT_POS any numeric position
				// throws.
				default:
					if ((m_iCapAlignment & CAP_ALIGNMENT_POS) != 0)
					{
						if (m_iAlignment > 0 && m_iAlignment + m_iWidth <= m_iMaxWidth)
						{
							//数値指定して指定数値が自然数だった場合，その位置に表示させる
							//0以下，最大横サイズ以下の場合は左寄せで仕切る

							//左マージンを設定する
							abyCommand = Append(abyAlignLeft, abyCommand);
							abyCommand = Append(abyCommand, abyAlignLeft2);
						}
						else
						{
							//左マージンを0に設定する
							m_iAlignment = ALIGNMENT_LEFT;
						}
					}
					else
					{
						throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL, "\"alignment\" parameter is illegal.");
					}
					break;
			}

			//BarCodeCommandStructを生成する
			struct_Renamed = new BarCodeCommandStruct();

			// 文字をバーコードの上下左のどちらかにつけて、下にfeedをつける
			int iSpace = m_iFontHeight + 2;
			int iBootomFeedHeight = 0, iTopFeedHeight = 0;
			if (m_iText == TEXT_ABOVE)
			{
				iBootomFeedHeight = objBaseCode.GetHeight() + iSpace;
				iTopFeedHeight = 0;
			}
			else if (m_iText == TEXT_BELOW)
			{
				iBootomFeedHeight = objBaseCode.GetHeight();
				iTopFeedHeight = iSpace;
			}
			// 文字がついていない場合
			else
			{
				iBootomFeedHeight = objBaseCode.GetHeight();
				iTopFeedHeight = 0;
				iSpace = 0;
			}

			//各パラメータを代入する
			struct_Renamed.SetCommand(abyCommand);
			struct_Renamed.SetWidth(m_iWidth);
			struct_Renamed.SetHeight(m_iHeight + iSpace);
			struct_Renamed.SetAlignment(m_iAlignment);
			struct_Renamed.SetTopMargin(0);
			struct_Renamed.SetBottomMargin(0);
			struct_Renamed.SetAboveLine(iBootomFeedHeight);
			struct_Renamed.SetBelowLine(iTopFeedHeight);
			// Margins read from the code object are divided by resolution with truncation.
			if (m_bWithMargin)
			{
				struct_Renamed.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
				struct_Renamed.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
			}
			else
			{
				struct_Renamed.SetLeftMargin(0);
				struct_Renamed.SetRightMargin(0);
			}

			//作成完了
			return struct_Renamed;
		}

		/// <summary>
		/// Same flow as the 1D builder with three differences: the width read back is truncated
		/// (resolution 2 and 301 give 150), overflow forces right alignment in every rotation mode,
		/// and no text space is added. The above line is 0, the below line is the code height, and
		/// top and bottom margins are also copied when margins are on.
		/// </summary>
		protected virtual BarCodeCommandStruct GetNormalCommand_2D(Base2DCode objBaseCode, byte[] abyBarCodeData)
		{
			//各パラメータをbaseCodeにセットする
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);
			objBaseCode.SetHeight(m_iHeight);
			objBaseCode.SetWidth(m_iWidth * m_iResolution);

			//BaseCodeにノーマルコマンドを作ってもらう
			byte[] abyCommand = objBaseCode.CreateBarCodeCommand(abyBarCodeData);

			//高解像度対応の場合の再計算
			m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			m_iHeight = objBaseCode.GetHeight();

			//アライメントコマンドを作る
			//アライメントにあわせて、BarCodeCommandStructをつくる。

			byte[] abyAlignDefault = new byte[]{0x1B, 0x61, 0x00}; //0x1b,'a',0

			byte[] abyAlignCenter = new byte[]{0x1B, 0x61, 0x01}; //0x1b,'a',1

			byte[] abyAlignRight = new byte[]{0x1B, 0x61, 0x02}; //0x1b,'a',2

			byte[] abyAlignLeft = new byte[]{0x1D, 0x4C, 0x00, 0x00}; //0x1d,'L',0,0

			byte[] abyAlignLeft2 = new byte[]{0x1D, 0x4C, 0x00, 0x00}; //0x1d,'L',0,0

			//左マージンを設定する
			abyAlignLeft[2] = (byte) System.Convert.ToInt32(m_iAlignment % 256);
			abyAlignLeft[3] = (byte) System.Convert.ToInt32(m_iAlignment / 256);

			BarCodeCommandStruct struct_Renamed = null;

			//バーコード幅をはみ出た場合は、-2が指定されている場合でも右表示とする
			if (m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				// Applies in every rotation mode, unlike the 1D builder; the capability check
				// below may still turn this into left.
				m_iAlignment = ALIGNMENT_RIGHT;
			}

			switch (m_iAlignment)
			{
				case ALIGNMENT_CENTER:
					if ((m_iCapAlignment & CAP_ALIGNMENT_CENTER) == 0)
					{
						//中央表示不可能な場合，leftの挙動をする
						m_iAlignment = ALIGNMENT_LEFT;
					}
					//中央表示が可能な場合
					else
					{
						//中央表示の設定をかける
						abyCommand = Append(abyAlignCenter, abyCommand);
						//印刷後に揃えを元に戻す
						abyCommand = Append(abyCommand, abyAlignDefault);
					}
					break;

				case ALIGNMENT_RIGHT:
					if ((m_iCapAlignment & CAP_ALIGNMENT_RIGHT) == 0)
					{
						//右揃え表示不可能な場合，leftの挙動をする
						m_iAlignment = ALIGNMENT_LEFT;
					}
					//右揃え表示が可能な場合
					else
					{
						//右揃えの設定をかける
						abyCommand = Append(abyAlignRight, abyCommand);
						abyCommand = Append(abyCommand, abyAlignDefault);
					}
					break;

				case ALIGNMENT_LEFT:
					break;

				default:
					if ((m_iCapAlignment & CAP_ALIGNMENT_POS) != 0)
					{
						if (m_iAlignment > 0 && m_iAlignment + m_iWidth <= m_iMaxWidth)
						{
							//数値指定して指定数値が自然数だった場合，その位置に表示させる
							//0以下，最大横サイズ以外の場合はleftの挙動をする

							//左マージンを設定する
							abyCommand = Append(abyAlignLeft, abyCommand);
							abyCommand = Append(abyCommand, abyAlignLeft2);
						}
						else
						{
							m_iAlignment = ALIGNMENT_LEFT;
						}
					}
					else
					{
						throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL, "\"alignment\" parameter is illegal.");
					}
					break;
			}

			//BarCodeCommandStructを生成する
			struct_Renamed = new BarCodeCommandStruct();

			m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			m_iHeight = objBaseCode.GetHeight();

			//各パラメータを代入する
			struct_Renamed.SetCommand(abyCommand);
			struct_Renamed.SetWidth(m_iWidth);
			struct_Renamed.SetHeight(m_iHeight);
			struct_Renamed.SetAlignment(m_iAlignment);
			struct_Renamed.SetAboveLine(0);
			struct_Renamed.SetBelowLine(objBaseCode.GetHeight());
			if (m_bWithMargin)
			{
				struct_Renamed.SetLeftMargin(objBaseCode.GetLeftMargin() / m_iResolution);
				struct_Renamed.SetRightMargin(objBaseCode.GetRightMargin() / m_iResolution);
				struct_Renamed.SetTopMargin(objBaseCode.GetTopMargin());
				struct_Renamed.SetBottomMargin(objBaseCode.GetBottomMargin());
			}
			else
			{
				struct_Renamed.SetLeftMargin(0);
				struct_Renamed.SetRightMargin(0);
				struct_Renamed.SetTopMargin(0);
				struct_Renamed.SetBottomMargin(0);
			}
			//作成完了
			return struct_Renamed;
		}

		/// <summary>
		/// Rewraps the command for m_iRotateMode and stores it back into the same struct, which is
		/// returned. Normal leaves the bytes alone, 180 brackets them with the start and end bytes,
		/// and quarter turns wrap them in page mode sized from m_iWidth and the struct's margins,
		/// with feeds for the margins around it. Any other mode throws.
		/// </summary>
		protected virtual BarCodeCommandStruct GetRotateCommand(BarCodeCommandStruct struct_Renamed)
		{
			//コマンドを取得する
			byte[] abyCommand = struct_Renamed.GetCommand();
			byte[] abyNewCommand = new byte[0];

			//回転モードに合わせて、Commandの値を変更する。
			int iRotateMargin = struct_Renamed.GetRightMargin();

			switch (m_iRotateMode)
			{
				//表示方向が回転なしの時
				case ROTATE_NORMAL: //方向１
					//余分に改行がいったりするので、ここで何もしない
					abyNewCommand = abyCommand;
					break;

				//表示方向が180度回転の時
				case ROTATE_180: //方向４
					byte[] abyRotateLeft1 = new byte[]{0x1B, 0x7B, 0x01}; //回転開始
					byte[] abyRotateLeft2 = new byte[]{0x1B, 0x7B, 0x00}; //回転終了

					abyNewCommand = Append(abyNewCommand, abyRotateLeft1);
					abyNewCommand = Append(abyNewCommand, abyCommand);
					abyNewCommand = Append(abyNewCommand, abyRotateLeft2);

					break;

				case ROTATE_RIGHT: //方向２

					//データ幅が印刷領域を超えていたら超えた分下にずらす
					if (m_iWidth + iRotateMargin > m_iMaxWidth)
					{
						// If width plus right margin overruns, the margin is fed as paper before
						// page mode and the region opens without it; otherwise the margin widens
						// the region.
						abyNewCommand = Append(abyNewCommand, GetUnitFeedCommand(iRotateMargin));
						iRotateMargin = 0;
					}

					//ページモード行く
					abyNewCommand = Append(abyNewCommand, GetPageCommand_Enter(iRotateMargin, struct_Renamed.GetAboveLine(), PAGE_DIRECTION_BOTTOM_TO_TOP));

					//文字を表示する
					abyNewCommand = Append(abyNewCommand, abyCommand);

					//ページモードから帰る
					abyNewCommand = Append(abyNewCommand, GetPageCommand_Exit());

					//モードを解除する
					abyNewCommand = Append(abyNewCommand, GetUnitFeedCommand(struct_Renamed.GetLeftMargin()));

					break;

				//表示方向が左回り９０度回転の時
				case ROTATE_LEFT: //方向３
					// Left turns feed the left margin first. If width plus right margin overruns,
					// the region opens without margin and the right margin is fed after page mode
					// ends; otherwise the region includes the margin and no trailing feed follows.
					abyNewCommand = Append(abyNewCommand, GetUnitFeedCommand(struct_Renamed.GetLeftMargin()));

					//データ幅が印刷領域を超えていたら
					if (m_iWidth + iRotateMargin > m_iMaxWidth)
					{
						abyNewCommand = Append(abyNewCommand, GetPageCommand_Enter(0, struct_Renamed.GetAboveLine(), PAGE_DIRECTION_TOP_TO_BOTTOM));
					}
					//超えていない場合
					else
					{
						abyNewCommand = Append(abyNewCommand, GetPageCommand_Enter(struct_Renamed.GetRightMargin(), struct_Renamed.GetAboveLine(), PAGE_DIRECTION_TOP_TO_BOTTOM));
						iRotateMargin = 0;
					}

					//文字を表示する
					abyNewCommand = Append(abyNewCommand, abyCommand);

					//ページモードから帰る
					abyNewCommand = Append(abyNewCommand, GetPageCommand_Exit());

					//データ幅が印刷領域を超えていた場合
					if (iRotateMargin != 0)
					{
						//モードを解除する
						abyNewCommand = Append(abyNewCommand, GetUnitFeedCommand(iRotateMargin));
					}

					break;

				default:
					//万一動かなかった時はエラー吐く
					throw new PrintBarCodeException(ERROR_FAILURE, "Rotate mode is invality.");
			}

			//コマンドを設定する
			struct_Renamed.SetCommand(abyNewCommand);

			//完了
			return struct_Renamed;
		}

		/// <summary>
		/// Builds the bytes that enter page mode: region, enter, direction, horizontal position 0,
		/// then a feed of iAboveLine. The region origin is 0,0; its x extent is the maximum height
		/// for either defined direction (maximum width otherwise), and its y extent is m_iWidth
		/// plus the margin, each written low byte then high byte, so values must stay below 65536.
		/// E.g. 600 is written as 88, 2.
		/// </summary>
		protected virtual byte[] GetPageCommand_Enter(int iMargin, int iAboveLine, byte byRotateDirection)
		{
			//向きによってリージョン設定を変える
			//横にして作った場合は最大縦幅
			int iMaxRegion = m_iMaxWidth;
			if (byRotateDirection == PAGE_DIRECTION_BOTTOM_TO_TOP || byRotateDirection == PAGE_DIRECTION_TOP_TO_BOTTOM)
			{
				iMaxRegion = m_iMaxHeight;
			}

			byte[] abyESC_W = new byte[]{0x1B, 0x57};

			//ESC W xL xH yL yH dxL dxH dyL dyH
			//リージョンの設定
			byte[] abyRegion = new byte[]{0x00, 0x00, 0x00, 0x00, (byte) (iMaxRegion % 256), (byte) (iMaxRegion / 256), (byte) ((m_iWidth + iMargin) % 256), (byte) ((m_iWidth + iMargin) / 256)};

			//ページモードのエンター ESC L
			byte[] abyPageModeEnter = new byte[]{0x1B, 0x4c};

			//方向設定           ESC T n
			byte[] abyPage = new byte[]{0x1B, 0x54, byRotateDirection};

			//水平プリントポジションの設定
			byte[] abyHorizonalPrintPosition = new byte[]{0x1D, 0x24, 0x00, 0x00};

			//上側の紙送り
			byte[] abyAboveSp = GetUnitFeedCommand(iAboveLine);

			byte[] nbyResult = new byte[0];
			nbyResult = Append(nbyResult, abyESC_W);
			nbyResult = Append(nbyResult, abyRegion);
			nbyResult = Append(nbyResult, abyPageModeEnter);
			nbyResult = Append(nbyResult, abyPage);
			nbyResult = Append(nbyResult, abyHorizonalPrintPosition);
			nbyResult = Append(nbyResult, abyAboveSp);

			return nbyResult;
		}

		/// <summary>
		/// Splits a feed into commands of at most 255 each; negatives count as 0, and 0 gives an
		/// empty array. E.g. 600 gives two 255 feeds and then one of 90, since 600 = 2 * 255 + 90.
		/// </summary>
		protected virtual byte[] GetUnitFeedCommand(int iFeed)
		{
			byte[] abyResult = new byte[0];

			//0改行の場合は改行しない
			byte[] abyUnitLineSet = new byte[]{0x1B, 0x4A, 0xFF};
			if (iFeed < 0)
			{
				iFeed = 0;
			}
			int idivResult = iFeed / 0xFF;
			int iResult = iFeed % 0xFF;

			//255ドット分ずつ紙送りする
			for (int i = 0; i < idivResult; i++)
			{
				abyResult = Append(abyResult, abyUnitLineSet);
			}

			//最後に、ここまでに送った改行数-iFeed
			if (iResult != 0)
			{
				// Changing the last byte here does not alter the copies already appended, because
				// Append copies its inputs into a new array.
				abyUnitLineSet[2] = (byte) iResult;
				abyResult = Append(abyResult, abyUnitLineSet);
			}

			return abyResult;
		}

		/// <summary>
		/// Returns a new array holding aby1 followed by aby2; neither input is changed, and both
		/// must be non-null.
		/// </summary>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int iBufferSize1 = aby1.Length;
			int iBufferSize2 = aby2.Length;
			byte[] abyData = new byte[iBufferSize1 + iBufferSize2];
			Array.Copy(aby1, 0, abyData, 0, iBufferSize1);
			Array.Copy(aby2, 0, abyData, iBufferSize1, iBufferSize2);

			return abyData;
		}

		/// <summary>
		/// Returns a new one-byte array on each call; it follows the symbol bytes that come after
		/// GetPageCommand_Enter.
		/// </summary>
		protected virtual byte[] GetPageCommand_Exit()
		{
			byte[] nbyPageModeExit = new byte[]{0x0C};
			return nbyPageModeExit;
		}
	}
}
