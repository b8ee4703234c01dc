// Core v1_14_0001 lacks this type; taken over from the v1_11_0002 copy (jp.co.mivolix.upos.core.v1_11_0002/src/pntr/barcode/BarCodeCommandCreator_GS1.cs), on core v1_14_0001T1's BarCodeCommandCreator.
using System;
using jp.co.mivolix.uposcommon;

using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;

namespace jp.co.mivolix.upos.core.v1_14_0001.pntr.barcode
{
	/// <summary>
	/// GS1 variant. It passes DPI, print area and readable-text font sizes to GS1 code objects, and
	/// sends composite codes down the 2D path.
	/// </summary>
	public class BarCodeCommandCreator_GS1 : BarCodeCommandCreator
	{
		// The constants of the v1_11_0002 base (008 BarCodeCommandCreator) this class names; core v1_14_0001T1's base writes them as literals.
		protected const int ALIGNMENT_LEFT = -1;
		protected const int ALIGNMENT_CENTER = -2;
		protected const int ALIGNMENT_RIGHT = -3;
		protected const int CAP_ALIGNMENT_CENTER = 2;
		protected const int CAP_ALIGNMENT_RIGHT = 4;
		protected const int CAP_ALIGNMENT_POS = 8;
		protected const int ROTATE_NORMAL = 1;
		protected const int ROTATE_180 = 259;
		protected const int TEXT_NONE = -11;
		protected const int TEXT_ABOVE = -12;
		protected const int TEXT_BELOW = -13;
		protected const int ERROR_BARCODE_ILLEGAL = 1005;

		private const int SYMBOLOGY_GS1_DATABAR_EXPANDED_STACKED_COMPOSITE = 13172869;
		private const int SYMBOLOGY_GS1_DATABAR_EXPANDED_STACKED_OMNIDIRECTIONAL_COMPOSITE = 13172870;
		private const int SYMBOLOGY_GS1_DATABAR_STACKED_COMPOSITE = 13173244;
		private const int SYMBOLOGY_GS1_DATABAR_STACKED_OMNIDIRECTIONAL_COMPOSITE = 13173245;
		private const int SYMBOLOGY_GS1_DATABAR_TRUNCATED_COMPOSITE = 13173246;

		/// <summary>
		/// These values stay 0 until their setters are called.
		/// </summary>
		private int m_iPrintDpiX;
		private int m_iPrintDpiY;
		private int m_iPrintAreaX;
		private int m_iPrintAreaY;
		private int m_iHRIFontSizeX;

		public BarCodeCommandCreator_GS1(BarCodeNameStruct objClassStruct) : base(objClassStruct)
		{
		}

		protected override BarCodeCommandStruct GetNormalCommand(BaseCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
		{
			// GS1DataCreator gets both font sizes as stored. The Y size is the shared
			// m_iFontHeight.
			if (objBaseCode is GS1DataCreator)
			{
				((GS1DataCreator)objBaseCode).SetPrintDpiX(m_iPrintDpiX);
				((GS1DataCreator)objBaseCode).SetPrintDpiY(m_iPrintDpiY);
				((GS1DataCreator)objBaseCode).SetPrintAreaX(m_iPrintAreaX);
				((GS1DataCreator)objBaseCode).SetPrintAreaY(m_iPrintAreaY);
				((GS1DataCreator)objBaseCode).SetHRIFontSizeX(m_iHRIFontSizeX);
				((GS1DataCreator)objBaseCode).SetHRIFontSizeY(m_iFontHeight);
			}
			else if (objBaseCode is GS1DataStackedCreator)
			{
				((GS1DataStackedCreator)objBaseCode).SetSymbologyType(iSymbologyType);
				((GS1DataStackedCreator)objBaseCode).SetPrintDpiX(m_iPrintDpiX);
				((GS1DataStackedCreator)objBaseCode).SetPrintDpiY(m_iPrintDpiY);
				((GS1DataStackedCreator)objBaseCode).SetPrintAreaX(m_iPrintAreaX);
				((GS1DataStackedCreator)objBaseCode).SetPrintAreaY(m_iPrintAreaY);
				((GS1DataStackedCreator)objBaseCode).SetHRIFontSizeX(0);
				((GS1DataStackedCreator)objBaseCode).SetHRIFontSizeY(0);
				// Clearing the fields keeps later builds on this instance at size 0 until the
				// setters are called again.
				m_iHRIFontSizeX = 0;
				m_iFontHeight = 0;
			}
			else if (objBaseCode is CompositeCreator)
			{
				// stacked composite symbologies print no text.
				switch (iSymbologyType)
				{
					// These composite types print no text. The change to m_iText persists into
					// later calls.
					case SYMBOLOGY_GS1_DATABAR_EXPANDED_STACKED_COMPOSITE:
					case SYMBOLOGY_GS1_DATABAR_EXPANDED_STACKED_OMNIDIRECTIONAL_COMPOSITE:
					case SYMBOLOGY_GS1_DATABAR_STACKED_COMPOSITE:
					case SYMBOLOGY_GS1_DATABAR_STACKED_OMNIDIRECTIONAL_COMPOSITE:
					case SYMBOLOGY_GS1_DATABAR_TRUNCATED_COMPOSITE:
						m_iHRIFontSizeX = 0;
						m_iFontHeight = 0;
						m_iText = TEXT_NONE;
						break;
					default:
						break;
				}
				// Any other composite text position collapses to below.
				switch (m_iText)
				{
					case TEXT_BELOW:
					case TEXT_ABOVE:
						m_iText = TEXT_BELOW;
						break;
				}

				((CompositeCreator)objBaseCode).SetPrintDpiX(m_iPrintDpiX);
				((CompositeCreator)objBaseCode).SetPrintDpiY(m_iPrintDpiY);
				((CompositeCreator)objBaseCode).SetPrintAreaX(m_iPrintAreaX);
				((CompositeCreator)objBaseCode).SetPrintAreaY(m_iPrintAreaY);
				((CompositeCreator)objBaseCode).SetHRIFontSizeX(m_iHRIFontSizeX);
				((CompositeCreator)objBaseCode).SetHRIFontSizeY(m_iFontHeight);
				((CompositeCreator)objBaseCode).SetSymbologyType(iSymbologyType);
				((CompositeCreator)objBaseCode).SetText(m_iText);

				((CompositeCreator)objBaseCode).SetSymbologyType(iSymbologyType);
				((CompositeCreator)objBaseCode).SetFont(m_iFont);

				// Composite codes go straight to the 2D builder. The cast requires
				// CompositeCreator to derive from Base2DCode, or it throws.
				return GetNormalCommand_2D((Base2DCode)objBaseCode, iSymbologyType, abyBarCodeData);
			}

			// GS1DataCreator, stacked and non-GS1 codes fall through to the base 1D/2D dispatch.
			return base.GetNormalCommand(objBaseCode, iSymbologyType, abyBarCodeData);
		}

		public virtual void SetPrintDpiX(int iPrintDPI)
		{
			m_iPrintDpiX = iPrintDPI;
		}

		public virtual void SetPrintDpiY(int iPrintDPI)
		{
			m_iPrintDpiY = iPrintDPI;
		}

		/// <summary>
		/// Stores the print area width for the next GS1 build.
		/// </summary>
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
			m_iPrintAreaX = iPrintDPI;
		}

		public virtual void SetPrintAreaY(int iPrintDPI)
		{
			m_iPrintAreaY = iPrintDPI;
		}

		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
			m_iHRIFontSizeX = iPrintDPI;
		}

		/// <summary>
		/// Shares m_iFontHeight with SetFontHeight, so whichever setter is called last wins.
		/// </summary>
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
			m_iFontHeight = iPrintDPI;
		}

		/// <summary>
		/// Same steps as the base 1D builder: scale, round the width up, align, then apply text
		/// feeds.
		/// </summary>
		protected override BarCodeCommandStruct GetNormalCommand_1D(Base1DCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
		{
			//各パラメータをbaseCodeにセットする
			objBaseCode.SetMaxHeight(m_iMaxHeight);
			objBaseCode.SetMaxWidth(m_iMaxWidth * m_iResolution);
			objBaseCode.SetHeight(m_iHeight);
			objBaseCode.SetWidth(m_iWidth * m_iResolution);
			objBaseCode.SetText(m_iText);
			objBaseCode.SetSymbologyType(iSymbologyType);
			objBaseCode.SetFont(m_iFont);

			//BaseCodeにノーマルコマンドを作ってもらう
			byte[] abyCommand = objBaseCode.CreateBarCodeCommand(abyBarCodeData);

			//高解像度対応の場合の再計算
			if (objBaseCode.GetWidth() % m_iResolution == 0)
			{
				m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			}
			else
			{
				m_iWidth = objBaseCode.GetWidth() / m_iResolution + 1;
			}
			m_iHeight = objBaseCode.GetHeight();

			//アライメントコマンドを作る
			//アライメントにあわせて、BarCodeCommandStructをつくる。

			byte[] abyAlignDefault = new byte[]{0x1B, 0x61, 0x00};		//0x1b,'a',0
			byte[] abyAlignCenter = new byte[]{0x1B, 0x61, 0x01};		//0x1b,'a',1
			byte[] abyAlignRight = new byte[]{0x1B, 0x61, 0x02};		//0x1b,'a',2
			byte[] abyAlignLeft = new byte[]{0x1D, 0x4C, 0x00, 0x00};	//0x1d,'L',0,0
			byte[] abyAlignLeft2 = new byte[]{0x1D, 0x4C, 0x00, 0x00};	//0x1d,'L',0,0

			//左マージンを設定する
			abyAlignLeft[2] = (byte)Convert.ToInt32(m_iAlignment % 256);
			abyAlignLeft[3] = (byte)Convert.ToInt32(m_iAlignment / 256);

			BarCodeCommandStruct struct_Renamed = null;

			//バーコード幅をはみ出た場合
			if (m_iAlignment + m_iWidth > m_iMaxWidth)
			{
				//RotateModeが回転なしの場合はポジションを右に変更させる
				if (m_iRotateMode == ROTATE_NORMAL ||
				    m_iRotateMode == ROTATE_180)
				{
					m_iAlignment = ALIGNMENT_RIGHT;
				}
				//90度、270度の場合は気にしない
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
						throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL,
							"\"alignment\" parameter is illegal.");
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
		/// Differs from the base 2D builder in that the text band is included in height and the
		/// below-line value.
		/// </summary>
		protected override BarCodeCommandStruct GetNormalCommand_2D(Base2DCode objBaseCode, int iSymbologyType, byte[] abyBarCodeData)
		{
			// The core's caller hands the symbology here (its base sets it on the code class).
			objBaseCode.SetSymbologyType(iSymbologyType);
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

			byte[] abyAlignDefault = new byte[]{0x1B, 0x61, 0x00};		//0x1b,'a',0
			byte[] abyAlignCenter = new byte[]{0x1B, 0x61, 0x01};		//0x1b,'a',1
			byte[] abyAlignRight = new byte[]{0x1B, 0x61, 0x02};		//0x1b,'a',2
			byte[] abyAlignLeft = new byte[]{0x1D, 0x4C, 0x00, 0x00};	//0x1d,'L',0,0
			byte[] abyAlignLeft2 = new byte[]{0x1D, 0x4C, 0x00, 0x00};	//0x1d,'L',0,0

			//左マージンを設定する
			abyAlignLeft[2] = (byte)Convert.ToInt32(m_iAlignment % 256);
			abyAlignLeft[3] = (byte)Convert.ToInt32(m_iAlignment / 256);

			BarCodeCommandStruct struct_Renamed = null;

			//バーコード幅をはみ出た場合は、-2が指定されている場合でも右表示とする
			if (m_iAlignment + m_iWidth > m_iMaxWidth)
			{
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
						throw new PrintBarCodeException(ERROR_BARCODE_ILLEGAL,
							"\"alignment\" parameter is illegal.");
					}
					break;
			}

			//BarCodeCommandStructを生成する
			int iSpace = m_iFontHeight + 2;
			int iTextHeight = m_iFontHeight + 2;
			int iTextBelowLine = 0;
			int iTotalHeight = 0;

			// Above and below both put bar plus text below the line and nothing above. For bar 100
			// and font 24, below-line and height are both 126.
			if (m_iText == TEXT_ABOVE)
			{
				iTextBelowLine = objBaseCode.GetHeight() + iTextHeight;
				iTotalHeight = 0;
			}
			else if (m_iText == TEXT_BELOW)
			{
				iTextBelowLine = objBaseCode.GetHeight() + iTextHeight;
				iTotalHeight = 0;
			}
			// 文字がついていない場合
			else
			{
				iTextBelowLine = objBaseCode.GetHeight();
				iTotalHeight = 0;
				iSpace = 0;
			}
			struct_Renamed = new BarCodeCommandStruct();

			m_iWidth = objBaseCode.GetWidth() / m_iResolution;
			m_iHeight = objBaseCode.GetHeight();

			//各パラメータを代入する
			struct_Renamed.SetCommand(abyCommand);
			struct_Renamed.SetWidth(m_iWidth);
			struct_Renamed.SetHeight(m_iHeight + iSpace);
			struct_Renamed.SetAlignment(m_iAlignment);
			struct_Renamed.SetAboveLine(iTotalHeight);
			struct_Renamed.SetBelowLine(iTextBelowLine);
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
	}
}
