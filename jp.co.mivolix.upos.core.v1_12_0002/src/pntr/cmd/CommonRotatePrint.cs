namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
	/// <summary>
    /// 回転印字クラス。
	/// </summary>
	public class CommonRotatePrint : BaseRotatePrint
	{
		/// <summary>
		/// 太字解除コマンド
		/// </summary>
		protected const System.String ESC_BOLD_CANCEL = "!bC";
		/// <summary>
		/// 斜体解除コマンド
		/// </summary>
		protected const System.String ESC_ITALIC_CANCEL = "!iC";
		/// <summary>
		/// 反転解除コマンド
		/// </summary>
		protected const System.String ESC_REVERSE_VIDEO_CANCEL = "!rvC";
		/// <summary>
		/// 下付き文字解除コマンド
		/// </summary>
		protected const System.String ESC_SUBSCRIPT_CANCEL = "!tbC";
		/// <summary>
		/// 上付き文字解除コマンド
		/// </summary>
		protected const System.String ESC_SUPERSCRIPT_CANCEL = "!tpC";
		
		/// <summary>
		/// ＤｅｖｉｃｅＣａｐａｂｉｌｉｔｙＳｔｒｕｃｔオブジェクト
		/// </summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;
		/// <summary>
		/// プリンタ共通プロパティオブジェクト
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties m_objPrinterCommonProperties;
		/// <summary>
		/// プリンタ制御コマンド発行オブジェクト
		/// </summary>
		protected BaseCommandCreator m_objCommandCreator;
		/// <summary>
		/// 印刷設定クラスオブジェクト
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting m_objStartPrinterSetting;
		/// <summary>
		/// 印刷設定クラスオブジェクト
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting m_objCurrentPrinterSetting;
		/// <summary>
		/// Bitmapイメージ設定クラスインスタンス
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.pntr.image.BaseSetBitmap m_objSetBitmap;
		/// <summary>
		/// プリンタサービス クラスインスタンス
		/// </summary>
		protected CommonPrinterService m_objCommonPrinterService;
		/// <summary>
		/// 印刷枚数格納用インスタンス
		/// </summary>
		protected jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct m_objPrintStruct = null;
		
		/// <summary>
		/// ページ幅.ドット
		/// </summary>
		protected int m_iPageModeMaxWidth = 0;
		/// <summary>
		/// ページ高さ.ドット
		/// </summary>
		protected int m_iPageModeMaxHeight = 0;
		/// <summary>
		/// ページ設定幅.ドット
		/// </summary>
		protected int m_iPageModeWidth = 0;
		/// <summary>
		/// 横カーソル位置.ドット
		/// </summary>
		protected int m_iWidthCursor = 0;
		/// <summary>
		/// 横カーソル位置.文字単位
		/// </summary>
		protected int m_iWidthCharCursor = 0;
		/// <summary>
		/// 高さカーソル位置.ドット
		/// </summary>
		protected int m_iHeightCursor = 0;
		/// <summary>
		/// 改行中の最大文字エリア高さ.ドット
		/// </summary>
		protected int m_iMaxCharHeightDots = 0;
		/// <summary>
		/// 改行送り量.ドット
		/// </summary>
		protected int m_iFeedValue = 0;
		/// <summary>
		/// アンダーラインを引くエリア.ドット
		/// </summary>
		protected int m_iUnderLineDots = 0;
		/// <summary>
		/// 回転モード
		/// </summary>
		protected int m_iRotateMode = RotatePrintType.ROTATEPRINT_NORMAL;
		/// <summary>
		/// 文字の下端から文字エリアの底辺までの距離.ドット
		/// </summary>
		protected int m_iAboveBaseLineDots = 21;
		/// <summary>
		/// 行間隔の文字ベースライン下側.ドット
		/// </summary>
		protected int m_iInitialAboveBaseLineDots = 21;
		/// <summary>
		/// 文字印刷を太くするかを示すフラグ
		/// </summary>
		protected bool m_bBold = false;
		/// <summary>
		/// アンダーラインをつける太さ[1..]
		/// </summary>
		protected int m_iUnderLineThickness = 0;
		/// <summary>
		/// 文字印刷を斜体にするかを示すフラグ
		/// </summary>
		protected bool m_bItalic = false;
		/// <summary>
		/// 文字色
		/// </summary>
		protected int m_iColor = ColorSpecificationType.COLORSPEC_1;
		/// <summary>
		/// 文字を反転させるかを示すフラグ
		/// </summary>
		protected bool m_bReverseVideo = false;
		/// <summary>
		/// フォントサイズ
		/// </summary>
		protected int[] m_aiFontSize = new int[]{1, 1};
		/// <summary>
		/// 文字の位置
		/// </summary>
		protected int m_iAlignment = -1;
		/// <summary>
		/// バーコードの左マージン.ドット
		/// </summary>
		protected int m_iBarCodeLeftMarginDots = 0;
		/// <summary>
		/// バーコードの右マージン.ドット
		/// </summary>
		protected int m_iBarCodeRightMarginDots = 0;
		/// <summary>
		/// バッファデータ
		/// </summary>
		protected jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray m_objBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
		/// <summary>
		/// 回転前データを保存しているリスト
		/// </summary>
		protected System.Collections.ArrayList m_listRotateData = new System.Collections.ArrayList();
		/// <summary>
		/// 保存用ページ設定最大高さ.ドット
		/// </summary>
		protected int m_iCopyPageModeWidth = 0;
		/// <summary>
		/// 保存用ページ設定幅.ドット
		/// </summary>
		protected int m_iCopyPageModeHeight = 0;
		/// <summary>
		/// 保存用改行送り量.ドット
		/// </summary>
		protected int m_iCopyFeedValue = 0;
		/// <summary>
		/// 保存用横カーソル位置.ドット
		/// </summary>
		protected int m_iCopyWidthCursor = 0;
		/// <summary>
		/// 保存用横カーソル位置.文字単位
		/// </summary>
		protected int m_iCopyCursorPosition = 0;
		/// <summary>
		/// 保存用高さカーソル位置.ドット
		/// </summary>
		protected int m_iCopyHeightCursor = 0;
		/// <summary>
		/// 保存用文字の下端から文字エリアの底辺までの距離.ドット
		/// </summary>
		protected int m_iCopyAboveBaseLineDots = 0;
		/// <summary>
		/// 保存用改行中の最大文字エリア高さ.ドット
		/// </summary>
		protected int m_iCopyMaxCharHeightDots = 0;
		/// <summary>
		/// 保存用アンダーラインを引くエリア.ドット
		/// </summary>
		protected int m_iCopyUnderLineDots = 0;
		/// <summary>
		/// バッファデータ
		/// </summary>
		protected jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray m_objCopyBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
		/// <summary>
		/// 保存用回転前データを保存しているリスト
		/// </summary>
		protected System.Collections.ArrayList m_ListCopyRotateData = new System.Collections.ArrayList();
		
		/// <summary>
		/// ESC Character Streakthrough
		/// </summary>
		protected ESC_StrikeThrough m_objESCStrikeThrough = new ESC_StrikeThrough();
		/// <summary>
		/// 明細強調印字設定フラグ
		/// </summary>
		protected bool m_bSlipEmphasis = false;
		/// <summary>
		/// ESC制御文字印字設定
		/// </summary>
		protected bool m_bESCCommandIncluded = false;
		/// <summary>
		/// ロゴ出力位置設定
		/// </summary>
		protected int m_iLogoType;
		/// <summary>
		/// ロゴ出力内容
		/// </summary>
		protected System.String m_strTopLogo = "";
		/// <summary>
		/// ロゴ出力内容
		/// </summary>
		protected System.String m_strBottomLogo = "";
		
		#region スリップ回転横向き文字印刷情報
		/// <summary>
		/// Read and written only through GetSlipRotateFont and SetSlipRotateFont; nothing else in
		/// this class reads it.
		/// </summary>
		protected bool m_bSlipRotateFont;
		/// <summary>
		/// Written only through SetSlipRotateFontType, which keeps the previous value unless the
		/// new one is SS_FONT_TYPE_NON or SS_FONT_TYPE_JP.
		/// </summary>
		protected int m_iSlipRotateFontType;
		#endregion
		/// <summary>
		/// Attribute of SS Bold Command
		/// </summary>
		protected byte[] m_abyAttributeBold;
		/// <summary>
		/// Attribute of SS Italic Command
		/// </summary>
		protected byte[] m_abyAttributeItalic;
		/// <summary>
		/// Attribute of SS Reversed Video Command
		/// </summary>
		protected byte[] m_abyAttributeReverse;
		/// <summary>
		/// Attribute of SS Font Size Command
		/// </summary>
		protected byte[] m_abyAttributeFontSize;
		/// <summary>
		/// Attribute of SS Alignment Command
		/// </summary>
		protected byte[] m_abyAttributeAlignment;
		/// <summary>
		/// Attribute of SS Underline Command
		/// </summary>
		protected byte[] m_abyAttributeUnderline;
		/// <summary>
		/// Attribute of SS CustomColor Command
		/// </summary>
		protected byte[] m_abyAttributeCustomColor;
		/// <summary>
		/// Attribute of SS RGBColor Command
		/// </summary>
		protected byte[] m_abyAttributeRGBColor;
		/// <summary>
		/// Attribute of SS Shading Command
		/// </summary>
		protected byte[] m_abyAttributeShading;
		/// <summary>
		/// ESC制御文字送り量情報変数
		/// </summary>
		protected bool m_bESC_LineFeed = false;

		/// <summary>コンストラクタ。
		/// <p>引数無しのデフォルトコンストラクタです。</p>
		/// </summary>
		public CommonRotatePrint()
		{
		}

		/// <summary> 引数で受け取ったImageクラスのインスタンスを受取るためのメソッドです。
		/// このクラスが印刷処理の為に利用するために、保持します。
		/// </summary>
		/// <param name="objSetBitmap">
		/// 受取るImageクラスのインスタンス
		/// </param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		/// 引数objSetBitmapがnullの場合にスローします。
		/// </exception>
		public virtual void  SetImageInstance(jp.co.mivolix.upos.core.v1_12_0002.pntr.image.BaseSetBitmap objSetBitmap)
		{
			// CreateBitmapCommand reads this field to fetch the sideways image for an embedded
			// bitmap number, so a null is rejected here rather than stored.
			if (objSetBitmap == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSetBitmap");
			}
			m_objSetBitmap = objSetBitmap;
		}

		/// <summary> 引数で受け取ったCommonPrinterServiceクラスのインスタンスを受取るためのメソッドです。
		/// このクラスが印刷処理の為に利用するために、保持します。
		/// </summary>
		/// <param name="objCommonPrinterService">
		/// 受取るPrinterServiceクラスのインスタンス
		/// </param>
		/// <exception cref="jp.co.mivolix.uposcommon.IllegalParameterException">
		/// 引数objCommonPrinterServiceがnullの場合にスローします。
		/// </exception>
		public virtual void  SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
			// CreateBarCodeCommand uses this service to set the symbology, create the barcode
			// command creator and convert the barcode data, so a null is rejected here rather than
			// stored.
			if (objCommonPrinterService == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommonPrinterService");
			}
			m_objCommonPrinterService = objCommonPrinterService;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：受け取ったDeviceCapability構造体を保持する
		//  備      考：なし。
		//  入      力：objDeviceCapability      ： DeviceCapability構造体
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void  SetDeviceCapability(DeviceCapabilityStruct objDeviceCapability)
		{

			// Every page-size, baseline and capability lookup in the append and command methods
			// goes through this struct.
			if (objDeviceCapability == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objDeviceCapability");
			}

			m_objDeviceCapabilityStruct = objDeviceCapability;

            // The initial baseline is only refreshed here when SetStartSetting ran first;
            // otherwise it keeps its field default until AppendBarcodeData or AppendBitmapData set
            // it. The call order of the two setters therefore decides which fields get filled.
            if (m_objStartPrinterSetting != null)
			{
                m_iInitialAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
			}
		}

		//------------------------------------------------------------------------------
		//  機能説  明：受け取ったCommandCreatorのインスタンスを保持する
		//  備      考：なし。
		//  入      力：objCommandCreator      ： CommandCreatorのインスタンス
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void  SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
			// Every command byte sequence in this class comes from this object, so it must be set
			// before any append or GetRotateData call.
			if (objCommandCreator == null)
			{
				throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objCommandCreator");
			}
			m_objCommandCreator = objCommandCreator;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転印字用のByte配列を返す。
		//  備      考：回転印字データをByte配列に変換して返します。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：回転印字用Byte配列
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual System.Byte[] GetRotateData()
		{
			// With nothing added, no page-begin, feed or page-print commands are produced at all.
			if (m_listRotateData.Count == 0)
			{
				return new byte[0];
			}

			// returnArray is the final stream. areaArray gathers the chunks of the current line
			// until that line's RotateLineFeedInfo row is reached, so a line's bytes are written
			// right after the feed that positions it.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray returnArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
            jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray areaArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			// lineFeedDots is the feed still owed before the next printed line: the feeds of blank
			// rows plus the below-baseline remainder left by the previous printed line.
			int lineFeedDots = 0;
			bool firstFeedFlag = true;
			// The station is read before the closing CRLF below and is used both for the device
			// baseline lookup and for the slip-emphasis bold commands.
			int iOldStation = m_objCurrentPrinterSetting.GetStation();

			//改行データを保存する。
			SaveRotateData();

			//回転印字データを崩しているかもしれないので改行する。
			CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

			//コマンドとブロック幅を追加する。
			//バーコードの左右マージンを取り出す
			int iLeftMargin = m_iBarCodeLeftMarginDots;
			int iRightMargin = m_iBarCodeRightMarginDots;
			// The left margin is fed before the page block and the right margin after it, so
			// bottom-to-top printing swaps them. For example, left 10 and right 0 in bottom-to-top
			// mode feed 0 dots before the page and 10 dots after it.
			if (GetModeDirection() == jp.co.mivolix.upos.core.v1_12_0002.pntr.PrinterConst.PTR_RP_BOTTOM_TO_TOP)
			{
				//印字方向が下から上の場合
				iLeftMargin = m_iBarCodeRightMarginDots;
				iRightMargin = m_iBarCodeLeftMarginDots;
			}

			//左マージンが設定されていた場合は、指定の値で改行する
			if (iLeftMargin != 0)
			{
				// The left margin is emitted as a plain unit feed outside page mode, ahead of the
				// printable-area and page-begin commands.
				byte[] LineFeed = m_objCommandCreator.GetCommandUnitFeed(iLeftMargin);
				returnArray.Append(LineFeed);
			}

			// The printable area is sized from the station line width (m_iPageModeMaxHeight) and
			// the widest line recorded by CRLF (m_iPageModeWidth). The page-begin command then
			// uses the direction worked out by GetModeDirection.
			returnArray.Append(m_objCommandCreator.GetCommandPagePrintableAreaSize(m_iPageModeMaxHeight, m_iPageModeWidth, 0, 1));
			returnArray.Append(m_objCommandCreator.GetCommandPageBegin(GetModeDirection(), m_iPageModeMaxHeight, m_iPageModeWidth));

			//印字を行う。
			for (int i = 0; i < m_listRotateData.Count; i++)
			{
				// CRLF adds the list entries in pairs, a ByteArray chunk followed by its row, and
				// AppendPrintData may add a trailing chunk with no row. Chunks pile up in
				// areaArray until a row closes the line.
				if (m_listRotateData[i] is jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray)
				{
					areaArray.Append(((jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray)m_listRotateData[i]).GetBytes());
				}
				else if (m_listRotateData[i] is RotateLineFeedInfo)
				{
                    RotateLineFeedInfo objLineFeed = (RotateLineFeedInfo)m_listRotateData[i];
					// A row with width cursor 0 is a blank line. Its feed is only added to the
					// pending amount, and any chunk bytes already gathered wait for the next
					// printed line.
					if (objLineFeed.GetWidthCursor() == 0)
					{
						lineFeedDots += objLineFeed.GetLineFeedDots();
					}
					else
					{
						// The first printed line feeds any blank-line feed gathered before it plus
						// how far its above-baseline part exceeds the device baseline. For example,
						// with no blank lines before it, 30 above the baseline on a 24-dot
						// baseline gives a 6-dot feed, and 20 gives 0.
						if (firstFeedFlag)
						{
                            if (objLineFeed.GetAboveBaseLineDots() > m_objDeviceCapabilityStruct.GetBaseLineDots(iOldStation))
							{
                                lineFeedDots += objLineFeed.GetAboveBaseLineDots() - m_objDeviceCapabilityStruct.GetBaseLineDots(iOldStation);
							}
						}
						else
						{
							// A later printed line feeds its whole above-baseline height on top of
							// the remainder owed by the line before it. For example, a remainder
							// of 6 and 24 dots above the baseline give a 30-dot feed.
							lineFeedDots += objLineFeed.GetAboveBaseLineDots();
						}
						// The feed goes out first and then the line's bytes. Both accumulators are
						// then cleared so the next line starts fresh.
						returnArray.Append(m_objCommandCreator.GetCommandUnitFeed(lineFeedDots));
						returnArray.Append(areaArray.GetBytes());
						areaArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
						lineFeedDots = 0;

                        // Works out the below-baseline remainder owed to the next line. For
                        // example, feed 30, tallest 24 and above 20 take the last branch: 30 − 20
                        // = 10. With tallest 48, feed 30 and above 40, the first branch gives 48 −
                        // 40 = 8. When tallest equals above, the current character height is
                        // subtracted from the feed instead.
                        if (objLineFeed.GetMaxCharHeightDots() > objLineFeed.GetLineFeedDots())
                        {
                            if (objLineFeed.GetMaxCharHeightDots() != objLineFeed.GetAboveBaseLineDots())
                            {
                                lineFeedDots = objLineFeed.GetMaxCharHeightDots() - objLineFeed.GetAboveBaseLineDots();
                            }
                            else
                            {
                                lineFeedDots = objLineFeed.GetLineFeedDots() - m_objCurrentPrinterSetting.GetCurrentCharHeight();
                            }
                        }
                        else
                        {
                            lineFeedDots = objLineFeed.GetLineFeedDots() - objLineFeed.GetAboveBaseLineDots();
                        }
						// A negative remainder, such as feed 10 with 20 above the baseline, is
						// replaced by the initial baseline value that CRLF stored in the row.
						if (lineFeedDots < 0)
						{
                            lineFeedDots = objLineFeed.GetInitialBaseLineDots();
						}
                        // The extra dots CRLF reserved for an underline that does not fit in the
                        // line spacing are added to the remainder.
                        lineFeedDots += objLineFeed.GetAddedBelowBaseLineDots();
						firstFeedFlag = false;
					}
				}
			}

			// Bytes gathered after the last printed line, such as chunks placed before blank rows
			// or the trailing chunk from AppendPrintData, are still written inside the page block.
			if (areaArray.GetBytes().Length != 0)
			{
				returnArray.Append(areaArray.GetBytes());
			}

			// With slip emphasis on, the page-print command is wrapped in bold-on and bold-off
			// commands. These use the current font index and the station captured at the start,
			// with zero for the other arguments.
			if (GetSlipEmphasis())
			{
				int index = m_objCurrentPrinterSetting.GetFontIndex();
				returnArray.Append(m_objCommandCreator.GetCommandBold(index, true, 0, 0, 0, iOldStation));
			}

			returnArray.Append(m_objCommandCreator.GetCommandPagePrint());

			if (GetSlipEmphasis())
			{
				int index = m_objCurrentPrinterSetting.GetFontIndex();
				returnArray.Append(m_objCommandCreator.GetCommandBold(index, false, 0, 0, 0, iOldStation));
			}

			//右のマージンを挿入する。
			if (iRightMargin != 0)
			{
				// The right margin is fed after the page has been printed, outside page mode.
				byte[] LineFeed = m_objCommandCreator.GetCommandUnitFeed(iRightMargin);
				returnArray.Append(LineFeed);
			}

            
			// The list is not cleared here and still holds the row that the CRLF above added.
			// FlushRotateData is what empties it.
			return returnArray.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：設定を返す
		//  備      考：設定を返します。
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：印刷設定
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：プロパティを保持する
		//  備      考：なし。
		//  入      力：objPrinterSetting         ： 印刷設定
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void  SetStartSetting(jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrinterSetting)
		{
			// The stored setting is what SetPrintSetting compares against on the first append, and
			// its station selects the baseline in SetDeviceCapability.
			m_objStartPrinterSetting = objPrinterSetting;
			

			// The above-baseline value is only taken when the capability struct is already held.
			if (m_objDeviceCapabilityStruct != null)
			{
				m_iAboveBaseLineDots = objPrinterSetting.GetCurrentCharAboveBaseLine();
			}

			//印刷結果集計用インスタンスの生成
			if (m_objStartPrinterSetting != null)
			{
                // Each call creates a new statistics object for the start station, so counts
                // gathered before this call are dropped.
                int iStation = m_objStartPrinterSetting.GetStation();
				m_objPrintStruct = new jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct(iStation);
			}
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：printRecRuledLine/printNormal等で使用する回転処理を指定するモードを返す。
		//  備      考：回転処理を指定するモードを返します。
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：指定モード
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual int GetMode()
		{
			return m_iRotateMode;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転モード設定.
		//  備      考：回転処理を指定するモードを設定します。
		//  入      力：iMode　. 回転モード
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void  SetMode(int iMode)
		{
			// The mode is a rotation value that may carry the barcode and bitmap bits. IsRotate90,
			// IsRotateBarcode, IsRotateBitmap and GetModeDirection all read this value.
			m_iRotateMode = iMode;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：縦書き用モードかを返す
		//  備      考：縦書き用モードかを返します。(エラーチェックは行わない)
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：チェック結果
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual bool IsRotate90()
		{
			// Normal mode is ruled out first; the remaining check masks off the barcode and bitmap
			// bits.
			if (m_iRotateMode == RotatePrintType.ROTATEPRINT_NORMAL)
			{
				return false;
			}

			// Masking lets a right-90 or left-90 mode that also carries the barcode or bitmap bit
			// still count as rotated. All three append methods refuse to run unless this returns
			// true.
			int iModeWork = m_iRotateMode & ~(RotatePrintType.ROTATEPRINT_BARCODE_BIT | RotatePrintType.ROTATEPRINT_BITMAP_BIT);
			if (iModeWork == RotatePrintType.ROTATEPRINT_RIGHT_90 || iModeWork == RotatePrintType.ROTATEPRINT_LEFT_90)
			{
				return true;
			}
			return false;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転バーコードモードかを返す
		//  備      考：回転バーコードモードかを返します。(エラーチェックは行わない)
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：チェック結果
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual bool IsRotateBarcode()
		{
			// The barcode bit is tested on its own, so this can be true whatever the rotation
			// value is.
			if ((m_iRotateMode & RotatePrintType.ROTATEPRINT_BARCODE_BIT) == RotatePrintType.ROTATEPRINT_BARCODE_BIT)
			{
				return true;
			}
			return false;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転ビットマップモードかを返す
		//  備      考：回転ビットマップモードかを返します。(エラーチェックは行わない)
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：チェック結果
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual bool IsRotateBitmap()
		{
			// Tests only the bitmap bit, independent of the rotation value and of the barcode bit.
			if ((m_iRotateMode & RotatePrintType.ROTATEPRINT_BITMAP_BIT) == RotatePrintType.ROTATEPRINT_BITMAP_BIT)
			{
				return true;
			}
			return false;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：集計情報を返す
		//  備      考：集計情報を返します。
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：集計情報
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			// Returns null before SetStartSetting or IncrementPrintData has created the object,
			// and after FlushRotateData has dropped it.
			if (m_objPrintStruct == null)
			{
				return null;
			}

			// A clone is handed out and the live counters are then reset, so each call reports
			// only what was counted since the previous call.
			jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct objWork = (jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct) m_objPrintStruct.Clone();
			m_objPrintStruct.ResetCountData();

			return objWork;
		}




		//------------------------------------------------------------------------------
		//  機能説  明：印字方向を返す
		//  備      考：回転印刷モードから、印字方向を取り出し、返します。
		//  入      力：なし。
        //  出      力：なし。
        //  戻  り  値：印字方向
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual int GetModeDirection()
		{
			// Top-to-bottom is the default. Only the left-90 rotation, after the barcode and
			// bitmap bits are masked off, gives bottom-to-top; any other mode, including normal,
			// stays top-to-bottom.
			int iDirection = PrinterConst.PTR_RP_TOP_TO_BOTTOM;
			int iModeWork = m_iRotateMode & ~(RotatePrintType.ROTATEPRINT_BARCODE_BIT | RotatePrintType.ROTATEPRINT_BITMAP_BIT);
			if (iModeWork == RotatePrintType.ROTATEPRINT_RIGHT_90)
			{
				iDirection = PrinterConst.PTR_RP_TOP_TO_BOTTOM;
			}
			if (iModeWork == RotatePrintType.ROTATEPRINT_LEFT_90)
			{
				iDirection = PrinterConst.PTR_RP_BOTTOM_TO_TOP;
			}
			return iDirection;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：汎用印字文字列データ追加
		//  備      考：汎用印字文字列データを追加します。
		//  入      力：  strData            ： 印刷する文字列データ。
		//                objPrinterSetting   ： プリンタ個別プロパティ。
		//                objPrinterCommonProperties ： プリンタ共通プロパティ。
        //  出      力：  なし。
        //  戻  り  値：  なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void AppendPrintData(System.String strData, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties)
		{
            // All three arguments are checked for null before the rotation check, so a null
            // argument raises IllegalParameterException even when the mode is not rotated.
            if (strData == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "strData");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
            }
			//パラメータチェック
			if (IsRotate90() == false)
			{
				throw new PrinterCommandException(-1, "AppendPrintData not in Rotate 90 mode");
			}

			//印刷しないものはセットしない
            if (strData.Equals(""))
			{
				// An empty string returns before SetPrintSetting runs, so the setting and
				// properties passed in are not adopted.
				return ;
			}

            // SetPrintSetting may append setting-change commands to the current buffer and makes
            // objPrinterSetting the current setting that every lookup below uses.
            SetPrintSetting(objPrinterSetting);
            int iDevice = m_objCurrentPrinterSetting.GetStation();
            // When the station is 1, the slip selection is used instead for the page-size and
            // capability lookups in this call.
            if (iDevice == 1)
            {
                iDevice = m_objCurrentPrinterSetting.GetSlipSelection();
            }
            // The common properties are kept as passed here, whereas the barcode and bitmap
            // appends store the result of Clone.
            m_objPrinterCommonProperties = objPrinterCommonProperties;

			// The axes are swapped. The width cursor is bounded by the device's maximum page
			// height, and the height cursor by the station's line width.
			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iDevice);
			m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iDevice);

			// iData is the start index of a pending run of plain characters, or -1 when none is
			// pending. Every call to AppendActualStringData flushes the run and resets it to -1.
			int iData = -1;
			int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();
			int iForLength = 0; //印字文字数カウント用
			int iLineFeedCnt = 0;//印刷行数カウント用

			try
			{
				// The snapshot is taken before anything is written, so the catch below can put
				// back the list, the buffer and the cursors.
				SaveRotateData();
				m_objBufferData.SetCodePage(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				// Attributes start from normal on every call, matching the normal command appended
				// at the end.
				ResetCharacterAttributes();

				int length = strData.Length;
				//印字データからアプリケーションによる直接の印字データを取り出し、バッファにセットする
				System.String strTemp = strData;
				// The loop re-reads length because a logo inserted after an escape sequence
				// lengthens strTemp while the loop is running.
				for (int i = 0; i < length; i++)
				{
					char c = strTemp[i];
					if (c == '\n')
					{
						// Pending text is flushed before the line break so it ends up in the chunk
						// that this line's CRLF closes.
						iData = AppendActualStringData(strTemp, iData, i);
						// Only a line with no characters moves the height cursor here. A line with
						// characters has already moved it while its characters were measured.
						if (m_iWidthCursor == 0)
						{
							// For example, with the height cursor at 300, line spacing 30 and a
							// 320-dot limit, the blank line would reach 330 and the data is
							// rejected.
							if (m_iHeightCursor + iLineSpacing > m_iPageModeMaxHeight)
							{
								throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The print data is sticking out of the valid print area.");
							}
							m_iHeightCursor += iLineSpacing;
						}
						CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
						// A "\n\r" pair is handled as one break, so the CR is skipped.
						if (i < (length - 1) && strTemp[i + 1] == '\r')
						{
							i++;
						}
						//印刷行数の更新
						iLineFeedCnt = iLineFeedCnt + 1;
					}
					else if (c == '\r')
					{
						// A CR acts only when the line holds characters and the CR is not followed
						// by LF; in a CRLF pair the LF does the work.
						iData = AppendActualStringData(strTemp, iData, i);
						if ((m_iWidthCursor != 0) && ((i >= (length - 1)) || (strTemp[i + 1] != '\n')))
						{
							// When the device's minimum line spacing is 0, the line is closed with
							// a zero feed and no line is counted. Otherwise the CR behaves like a
							// line feed with the current spacing.
							if (m_objDeviceCapabilityStruct.GetLineSpacingMin(iDevice) == 0)
							{
								CRLF(0);
							}
							else
							{
								if (m_iHeightCursor + iLineSpacing > m_iPageModeMaxHeight)
								{
									throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The print data is sticking out of the valid print area.");
								}
								m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
								CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
								//印刷行数の更新
								iLineFeedCnt = iLineFeedCnt + 1;
							}
						}
					}
					else if (strTemp.Substring(i).StartsWith("\u001b|"))
					{
						iData = AppendActualStringData(strTemp, iData, i);
						int[] iNextOffSet = new int[1];
						m_objBufferData.Append(CheckESC(strTemp, i + 2, iNextOffSet));
						i += iNextOffSet[0];
						// CheckESC sets m_iLogoType for the top and bottom logo sequences. The
						// logo text is spliced in right after the sequence, so the loop prints it
						// next as ordinary characters.
						if (m_iLogoType != 0)
						{
							strTemp = InsertLogo(strTemp, i + 1, m_iLogoType);
							length = strTemp.Length;
						}
						// A count of 1 means only the '|' was consumed, because the sequence was
						// not recognised or was rejected, and the following characters print as
						// text. Only longer counts mark the setting as containing an escape
						// sequence.
						if (iNextOffSet[0] > 1)
						{
							m_objCurrentPrinterSetting.SetIncludeEscSequence(1);
						}
					}
					else if (c > 0x1f)
					{
						// Only printable ASCII from 0x21 to 0x7E is counted, so spaces are not
						// counted.
						if (c >= 0x21 && c <= 0x7e)
						{
							//印刷文字数のカウントアップ
							iForLength = iForLength + 1;
						}
						// The multipliers come from the size sequences parsed by CheckESC; index 0
						// is width and index 1 is height.
						int iWidth = m_aiFontSize[0]; //文字幅倍角設定
						int iHeight = m_aiFontSize[1]; //文字高さ倍角設定
						int iCharAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						int iCharNextWidth = 0;


						//1Byte文字の場合のみ
						if (m_iHeightCursor == 0 && m_iWidthCursor == 0 && m_objDeviceCapabilityStruct.GetBaseLineDots(iDevice) > iCharAboveBaseLineDots)
						{
							// The very first character on the page lowers itself to the device
							// baseline. For example, a 24-dot baseline and a character 20 dots
							// above it start the height cursor at 4. A non-zero iCharNextWidth
							// marks this case for the height step below.
							iCharNextWidth = m_objDeviceCapabilityStruct.GetBaseLineDots(iDevice) - iCharAboveBaseLineDots;
							m_iHeightCursor = iCharNextWidth;
						}

						int iCharWidth = m_objCurrentPrinterSetting.GetCurrentCharWidth(); //文字幅
						int iCharHeight = m_objCurrentPrinterSetting.GetCurrentCharHeight();
						// A two-byte character is left unmeasured when the device has no kanji
						// font or when its two-byte metrics are zero. Otherwise it uses those
						// metrics and is counted as printed.
						if (IsTwoByteChar(c))
						{
							if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iDevice) <= 0)
							{
								continue;
							}
							else
							{
								iCharAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
								iCharWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
								iCharHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
								if (iCharAboveBaseLineDots == 0 || iCharWidth == 0 || iCharHeight == 0)
								{
									continue;
								}
								//印刷文字数のカウントアップ
								iForLength = iForLength + 1;
							}
						}
						// This is the wrap: when the character would pass the width limit, the
						// text before it is flushed and the line closed, so the character starts
						// the new line. For example, with a 400-dot limit, the cursor at 390 and a
						// 12-dot character, 402 > 400 forces the wrap.
						if (m_iWidthCursor + iCharWidth * iWidth > m_iPageModeMaxWidth)
						{
							iData = AppendActualStringData(strTemp, iData, i);
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}
						m_iWidthCharCursor++;

						// The first character of every line after the first resets the
						// above-baseline value to its own, replacing the value CRLF left.
						if (m_iWidthCursor == 0 && m_iHeightCursor != 0)
						{
							m_iAboveBaseLineDots = iCharAboveBaseLineDots;
						}
						m_iWidthCursor += iCharWidth * iWidth;

						int iCharHeightDots = iCharHeight;
						iCharHeightDots = iCharHeightDots * iHeight;
						// The line keeps the largest above-baseline height and the tallest
						// character, each scaled by the height multiplier, for its CRLF row.
						m_iAboveBaseLineDots = System.Math.Max(m_iAboveBaseLineDots, iCharAboveBaseLineDots * iHeight);
						m_iMaxCharHeightDots = System.Math.Max(m_iMaxCharHeightDots, iCharHeightDots);

						if (iData == -1)
						{
							iData = i;
						}

						// The feed this character needs is its height plus any underline area,
						// raised to the line spacing. For example, height 24 with thickness 2
						// reserves 3 underline dots for 27; with spacing 30, the padding is 3 and
						// the feed is 30.
						int iFeed = iCharHeightDots;
						int iExtraFeedDots = 0;
						if (m_iUnderLineThickness > 0)
						{
							m_iUnderLineDots = System.Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
							iFeed += m_iUnderLineDots;
						}
						if (iFeed < iLineSpacing)
						{
							iExtraFeedDots = iLineSpacing - iFeed;
							iFeed = iLineSpacing;
						}

						// The height cursor only grows when this character needs more than the
						// line has already reserved in m_iFeedValue, and then only by the
						// difference.
						if (m_iFeedValue < iFeed)
						{
							bool bParamFlag = false;
							int iParam = 0;
							// When the feed overflows, the spacing padding may be dropped so the
							// character still fits. For example, with a 320 limit, the cursor at
							// 292, spacing 30 and a 24-dot character, 292 + 24 = 316 fits. The
							// cursor is then pinned at 320 while 30 is recorded as the line's
							// feed.
							if ((m_iHeightCursor + iFeed) > m_iPageModeMaxHeight)
							{
								if (iExtraFeedDots != 0)
								{
									iParam = iFeed;
									bParamFlag = true;
									int iExtraFeedHeight = m_iHeightCursor + (iFeed - iExtraFeedDots - m_iFeedValue);
									if (iExtraFeedHeight < m_iPageModeMaxHeight)
									{
										iFeed -= iExtraFeedDots;
									}
								}
								if (m_iHeightCursor + (iFeed - m_iFeedValue) > m_iPageModeMaxHeight)
								{
									throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The print data is sticking out of the valid print area.");
								}
							}
							if (!bParamFlag)
							{
								// On the first character of the page the cursor advances by the
								// character's above-baseline height instead; in the earlier
								// example it goes from 4 to 24.
								if (iCharNextWidth != 0)
								{
									m_iHeightCursor += m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
								}
								else
								{
									m_iHeightCursor += (iFeed - m_iFeedValue);
								}
								m_iFeedValue = iFeed;
							}
							else
							{
								m_iHeightCursor = m_iPageModeMaxHeight;
								m_iFeedValue = iParam;
							}
						}
					}
					else
					{
						// Other control characters below 0x20 end the pending run and go into the
						// buffer as raw characters without being measured.
						iData = AppendActualStringData(strTemp, iData, i);
						m_objBufferData.Append(c);
					}
				}
				// Passing the full length flushes the last run of characters.
				iData = AppendActualStringData(strTemp, iData, length);
				//印字処理終了時に各属性のコマンドを追加
				m_objBufferData.Append(CreateNormalCommand());
				ResetCharacterAttributes();
				// The leftover buffer becomes a trailing chunk with no row; GetRotateData closes
				// it with its own CRLF. Statistics for this call are recorded only when such bytes
				// remain.
				if (m_objBufferData.GetBytes().Length != 0)
				{
					m_listRotateData.Add(m_objBufferData);
					m_objBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
					m_objBufferData.SetCodePage(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

					//印字文字数の更新
					m_objPrintStruct.SetCharPrintedCount(iForLength);
					//印字行数の更新
					m_objPrintStruct.SetLineFeedCount(iLineFeedCnt);
					//印字ページ数の更新
					m_objPrintStruct.SetLinePrintedCount(1);

				}
			}
			catch (PrinterCommandException posEx)
			{
				// Only a PrinterCommandException restores the snapshot before being rethrown. The
				// finally block discards the snapshot in every case, so it lives only for this one
				// call.
				UndoRotateData();
				throw posEx;
			}
			finally
			{
				FlushSavedRotateData();
			}
		}

		//------------------------------------------------------------------------------
		//  機能説  明：汎用印字バーコードデータ追加
		//  備      考：汎用印字バーコードデータを追加します。
		//  入      力：  objBarcodeStruct    ： バーコードコマンド情報。
		//                objPrinterSetting   ： プリンタ個別プロパティ。
		//                objPrinterCommonProperties ： プリンタ共通プロパティ。
        //  出      力：  なし。
        //  戻  り  値：  なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void AppendBarcodeData(jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct objBarcodeStruct, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties)
		{
            // Nulls are rejected before the rotation check, in the same order as in
            // AppendPrintData.
            if (objBarcodeStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objBarcodeStruct");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
            }
			//パラメータチェック
			if (IsRotate90() == false)
			{
				throw new PrinterCommandException(-1, "AppendBarcode not in Rotate 90 mode");
			}

            // Unlike AppendPrintData, the station is used as-is here, with no slip-selection
            // substitution.
            SetPrintSetting(objPrinterSetting);
            int iDevice = m_objCurrentPrinterSetting.GetStation();
            // The Clone result is stored, so later uses read that object rather than the caller's
            // instance.
            m_objPrinterCommonProperties = (jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties)objPrinterCommonProperties.Clone();

			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iDevice);
            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iDevice);

			int iWidth = objBarcodeStruct.GetWidth();
			// Both bounds are checked before the cursors or the buffer change, so a rejected
			// barcode adds nothing to the list.
			if (iWidth > m_iPageModeMaxWidth)
			{
				throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The bar code width is sticking out from the valid print area.");
			}
			int iHeight = objBarcodeStruct.GetHeight();
			if (m_iHeightCursor + iHeight > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The bar code height is sticking out from the valid print area.");
			}
			// A barcode starts on its own line, so a partly filled text line is closed first.
			if (m_iWidthCursor != 0)
			{
				CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
			}

			// Margins are overwritten by each barcode, so GetRotateData uses the last barcode's
			// values.
			m_iBarCodeRightMarginDots = objBarcodeStruct.GetRightMargin();
			m_iBarCodeLeftMarginDots = objBarcodeStruct.GetLeftMargin();
			m_iWidthCursor = iWidth;
			// The right margin is folded into the line width when it fits, and then zeroed so
			// GetRotateData does not feed it again. For example, with a 400 limit, width 300 plus
			// margin 30 gives a 330 line. Width 380 plus 30 would pass 400, so the 30 is fed after
			// the page.
			if (m_iWidthCursor + m_iBarCodeRightMarginDots <= m_iPageModeMaxWidth)
			{
				m_iWidthCursor += m_iBarCodeRightMarginDots;
				m_iBarCodeRightMarginDots = 0;
			}

			// Striketrough
			if (m_objESCStrikeThrough.GetStrikeThroughEnable())
			{
				// With strike-through on, the strike-through command is added only when the buffer
				// is a UnicodeByteArray, and the current attribute commands are then reapplied.
				// The object is afterwards reset and seeded with those attributes.
				if (m_objBufferData is jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray)
				{
					m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray) m_objBufferData).GetCharacterTable()));
				}
				m_objBufferData.Append(GetAttributeCommand());
			}
			m_objESCStrikeThrough.Initialize();
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

			m_objBufferData.SetCodePage(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			m_objBufferData.Append(objBarcodeStruct.GetCommand());
			// The barcode's above-line height closes its line. The second CRLF then runs with a
			// width cursor of 0, so GetRotateData treats the below-line amount as a blank-row
			// feed. For example, spacing 30 with 24 dots above the baseline gives an initial
			// baseline of 6.
			m_iAboveBaseLineDots = objBarcodeStruct.GetAboveLine();
			m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			CRLF(m_iAboveBaseLineDots);
			CRLF(objBarcodeStruct.GetBelowLine());
			// The height cursor moves by the barcode height itself, not by the feeds recorded in
			// the two rows.
			m_iHeightCursor += iHeight;

			//印字文字数の更新
			m_objPrintStruct.SetCharPrintedCount(iHeight, objBarcodeStruct.GetWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iDevice), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iDevice), m_objCurrentPrinterSetting.GetLineSpacing());
			//BarCode印刷回数の更新
			m_objPrintStruct.SetBarCodePrintedCount(1);
		}

		//------------------------------------------------------------------------------
		//  機能説  明：汎用印字ビットマップデータ追加
		//  備      考：汎用印字ビットマップデータを追加します。
		//  入      力：  objSidewayPrintImageStruct ： ビットマップコマンド情報。
		//                objPrinterSetting   ： プリンタ個別プロパティ。
		//                objPrinterCommonProperties ： プリンタ共通プロパティ。
        //  出      力：  なし。
        //  戻  り  値：  なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void AppendBitmapData(jp.co.mivolix.upos.core.v1_12_0002.pntr.image.SidewayPrintImageStruct objSidewayPrintImageStruct, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrinterSetting, jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties objPrinterCommonProperties)
		{
            // Nulls are rejected before the rotation check, in the same order as in the other
            // append methods.
            if (objSidewayPrintImageStruct == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objSidewayPrintImageStruct");
            }
            if (objPrinterSetting == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterSetting");
            }
            if (objPrinterCommonProperties == null)
            {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004, "objPrinterCommonProperties");
            }
			//パラメータチェック
			if (IsRotate90() == false)
			{
				throw new PrinterCommandException(-1, "AppendBitmap not in Rotate 90 mode");
			}

            SetPrintSetting(objPrinterSetting);
			int iDevice = m_objCurrentPrinterSetting.GetStation();
            m_objPrinterCommonProperties = (jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.PrinterCommonProperties) objPrinterCommonProperties.Clone();

			m_iPageModeMaxWidth = m_objDeviceCapabilityStruct.GetMaxPageHeight(iDevice);
            m_iPageModeMaxHeight = objPrinterCommonProperties.GetStnLineWidth(iDevice);

			int iType = objSidewayPrintImageStruct.GetCommandType();
			int iHeight = objSidewayPrintImageStruct.GetDotHeight();
			int iWidth = objSidewayPrintImageStruct.GetDotWidth();

			// Both bounds are checked before anything is added, so a rejected bitmap leaves the
			// buffer and the cursors untouched.
			if (iWidth > m_iPageModeMaxWidth)
			{
				throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The bitmap width is sticking out from the valid print area.");
			}
			if (m_iHeightCursor + iHeight > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The bitmap height is sticking out from the valid print area.");
			}
			// A bitmap starts on its own line, so a partly filled text line is closed first.
			if (m_iWidthCursor != 0)
			{
				CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
			}
			// Setting the width cursor to the bitmap width makes the CRLF row below count as a
			// printed line in GetRotateData.
			m_iWidthCursor = iWidth;

			// Striketrough
			if (m_objESCStrikeThrough.GetStrikeThroughEnable())
			{
				if (m_objBufferData is jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray)
				{
					m_objBufferData.Append(m_objESCStrikeThrough.GetStrikeThroughCommand(((jp.co.mivolix.uposcommon.core.v1_14_0001.util.UnicodeByteArray) m_objBufferData).GetCharacterTable()));
				}
				m_objBufferData.Append(GetAttributeCommand());
			}
			m_objESCStrikeThrough.Initialize();
			m_objESCStrikeThrough.AddStrikeThroughData(GetAttributeCommand());

			m_objBufferData.SetCodePage(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			// The command type picks how the image is added and how far its line feeds. Any type
			// not listed adds no bytes and no row, but the height cursor still moves.
			switch (iType)
			{
				
				case 1: 
					byte[] Command = objSidewayPrintImageStruct.GetPrintingCommand();
					// For this type the command is appended only when it is longer than three
					// bytes. The line then uses the character's above-baseline height and the
					// image's own feed amount.
					if (Command.Length > 3)
					{
						m_objBufferData.Append(Command);
					}
					m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					CRLF(objSidewayPrintImageStruct.GetLineFeedDots());
					break;

				case 2: 
				case 257: 
				case 289: 
				case 290: 
				case 801: 
				case 802: 
					m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());
					// For these types the whole bitmap height sits above the baseline and is also
					// the row's feed.
					m_iAboveBaseLineDots = iHeight;
					m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					CRLF(m_iAboveBaseLineDots);
					break;

				case 17: 
				case 33: 
				case 34: 
					m_objBufferData.Append(objSidewayPrintImageStruct.GetPrintingCommand());
					int iImgLineDots = objSidewayPrintImageStruct.GetLineFeedDots();
					int iCharLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					// For these types the larger of the image feed and the character's
					// above-baseline height is recorded, but the row feeds only the character
					// height. For example, an image feed of 40 and a character of 24 record 40
					// above the baseline and feed 24.
					if (iImgLineDots > iCharLineDots)
					{
						m_iAboveBaseLineDots = iImgLineDots;
					}
					else
					{
						m_iAboveBaseLineDots = iCharLineDots;
					}
					m_iInitialAboveBaseLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
					CRLF(iCharLineDots);
					break;

				default: 
					break;
				
			}
			// The height cursor moves by the bitmap height whatever the type. The width is cleared
			// so the next character starts a new line, even for types that added no row.
			m_iHeightCursor += iHeight;

			m_iWidthCursor = 0;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：保存している回転データのフラッシュ
		//  備      考：保存している回転データのフラッシュします。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void FlushRotateData()
		{
			// Clears everything a job builds up, including the statistics object, so
			// GetStatisticsPrintStruct returns null until SetStartSetting or IncrementPrintData
			// creates one again.
			m_iWidthCursor = 0;
			m_iWidthCharCursor = 0;
			m_iHeightCursor = 0;
			m_objBufferData = null;
			m_objBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			m_listRotateData.Clear();
			m_listRotateData = new System.Collections.ArrayList();
			m_objPrintStruct = null;
			m_iBarCodeLeftMarginDots = 0;
			m_iBarCodeRightMarginDots = 0;
			FlushSavedRotateData();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：保存している回転データのフラッシュ
		//  備      考：保存している回転データのフラッシュします。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual void FlushSavedRotateData()
		{
			// Discards the snapshot. It runs from AppendPrintData's finally block and from
			// UndoRotateData, so a snapshot never outlives the call that took it.
			m_ListCopyRotateData.Clear();
			m_ListCopyRotateData = null;
			m_ListCopyRotateData = new System.Collections.ArrayList();
			m_objCopyBufferData = null;
			m_objCopyBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(0);

			m_objESCStrikeThrough.FlushSavedStrikeThroughData();

			m_iCopyFeedValue = 0;
			m_iCopyPageModeHeight = 0;
			m_iCopyPageModeWidth = 0;
			m_iCopyWidthCursor = 0;
			m_iCopyCursorPosition = 0;
			m_iCopyHeightCursor = 0;
			m_iCopyAboveBaseLineDots = 0;
			m_iCopyMaxCharHeightDots = 0;
			m_iCopyUnderLineDots = 0;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：現在の印刷設定を返す
		//  備      考：なし。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：現在の印刷設定
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting GetPrintSetting()
		{
			return m_objCurrentPrinterSetting;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：集計情報を引数で受け取ったインスタンスの値に増加する。
		//  備      考：集計情報を引数で受け取ったインスタンスの値に増加する。
		//              インスタンスがnullの場合、何もしません。
		//  入      力：  objPrintStruct      ：印刷回数格納用インスタンス
        //  出      力：なし。
        //  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void  IncrementPrintData(jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct objPrintStruct)
		{
			//引数がnull
			if (objPrintStruct == null)
			{
				// A null argument is ignored.
				return ;
			}
			
			//どこにも印字されていない
			if (m_objPrintStruct == null)
			{
				// With no counters of its own yet, the clone of the argument is adopted as the
				// counters; otherwise each count of the argument is handed to the matching setter.
				m_objPrintStruct = (jp.co.mivolix.upos.core.v1_12_0002.stat.StatisticsPrintStruct) objPrintStruct.Clone();
				return ;
			}
			
			//すでに印字処理を行っている。
			m_objPrintStruct.SetCharPrintedCount(objPrintStruct.GetCharPrintedCount());
			m_objPrintStruct.SetLinePrintedCount(objPrintStruct.GetLinePrintedCount());
			m_objPrintStruct.SetLineFeedCount(objPrintStruct.GetLineFeedCount());
			m_objPrintStruct.SetRecPaperCutCount(objPrintStruct.GetRecPaperCutCount());
			m_objPrintStruct.SetBarCodePrintedCount(objPrintStruct.GetBarCodePrintedCount());
			m_objPrintStruct.SetStampFireCount(objPrintStruct.GetStampFireCount());
		}
		//------------------------------------------------------------------------------
		//  機能説  明：CRLFの処理  下線属性設定時の改行についての修正
		//  備      考：CRLFの処理  下線属性設定時の改行についての修正
		//  入      力：iLineFeedDots ： 改行量
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual void CRLF(int iLineFeedDots)
		{
			// The underline reserve is only what the line spacing cannot hold below the tallest
			// character. With spacing 30: tallest 24 and 3 underline dots leave 6 free, so 0 is
			// added; tallest 28 leaves 2, so 1 is added; tallest 30 leaves none, so all 3 are
			// added.
			int iAddedBelowBaseLineDots = 0;

			if (m_iUnderLineDots != 0)
			{
				int iTempLineDots = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
				if (iTempLineDots <= 0)
				{
					iAddedBelowBaseLineDots = m_iUnderLineDots;
				}
				else if (iTempLineDots < m_iUnderLineDots)
				{
					iAddedBelowBaseLineDots = m_iUnderLineDots - iTempLineDots;
				}
				else
				{
					iAddedBelowBaseLineDots = 0;
				}
			}

            // The row freezes the measurements of the line that is ending. GetRotateData later
            // turns them into the feed before this line and the remainder carried after it.
            RotateLineFeedInfo objRow = new RotateLineFeedInfo();
			objRow.SetLineFeedDots(iLineFeedDots);
			objRow.SetMaxCharHeightDots(m_iMaxCharHeightDots);
			objRow.SetAddedBelowBaseLineDots(iAddedBelowBaseLineDots);
			objRow.SetWidthCursor(m_iWidthCursor);
			objRow.SetAboveBaseLineDots(m_iAboveBaseLineDots);
			objRow.SetInitialBaseLineDots(m_iInitialAboveBaseLineDots);

			// The page width grows to the widest line recorded, which GetRotateData uses to size
			// the printable area.
			if (m_iWidthCursor > m_iPageModeWidth)
			{
				m_iPageModeWidth = m_iWidthCursor;
			}

			// The buffer and its row are always added as a pair. The new buffer keeps the current
			// character set's code page so later text is encoded the same way.
			m_listRotateData.Add(m_objBufferData);
			m_listRotateData.Add(objRow);
			m_objBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			m_objBufferData.SetCodePage(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
			

			// Per-line measurements go back to their starting values, and above-baseline resets to
			// the current character's so the next line starts from it.
			m_iWidthCursor = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots = 0;
			m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iFeedValue = 0;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：文字列中に存在するロゴの印字命令をロゴ印字に差し替える
		//  備      考：文字列中に存在するロゴの印字命令をロゴ印字に差し替えます。
		//  入      力：strData      ：プリンタに送る文字列データ
		//  出      力：なし。
		//  戻  り  値：差し替え後の文字列
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual System.String AppendLogo(System.String strData)
		{
			// Each pass rescans the whole text and replaces the first remaining sequence, looping
			// until none is left. Top sequences become GetLogo(1) and bottom sequences GetLogo(2).
			System.String LogoTopCmd = "\u001b|tL";
			System.String LogoBottomCmd = "\u001b|bL";
			System.Text.StringBuilder PrintData = new System.Text.StringBuilder(strData);
			int index = 0;

			while ((index = PrintData.ToString().IndexOf(LogoTopCmd)) != - 1)
			{
				PrintData.Replace(PrintData.ToString(index, LogoTopCmd.Length), m_objCommandCreator.GetLogo(1), index, LogoTopCmd.Length);
			}
			index = 0;
			while ((index = PrintData.ToString().IndexOf(LogoBottomCmd)) != - 1)
			{
				PrintData.Replace(PrintData.ToString(index, LogoBottomCmd.Length), m_objCommandCreator.GetLogo(2), index, LogoBottomCmd.Length);
			}
			return PrintData.ToString();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：文字列にロゴの印字データを挿入する
		//  備      考：ロゴ種別に応じたロゴの印字データを指定位置に挿入します。
		//  入      力：  strSource    ：挿入される文字列
		//                 iOffset      ：挿入するインデックス
		//                 iLogoType    ：ロゴ種別
		//  出      力：なし。
		//  戻  り  値：挿入後の文字列
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual System.String InsertLogo(System.String strSource, int iOffset, int iLogoType)
		{
			// Only types 1 and 2 insert anything; any other type returns the source unchanged.
			System.String strResult = strSource;
			switch (iLogoType)
			{
				case 1:
					strResult = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(1));
					break;

				case 2:
					strResult = InsertString(strSource, iOffset, m_objCommandCreator.GetLogo(2));
					break;
			}
			return strResult;
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：文字列に指定した文字列を挿入する
		//  備      考：文字列に指定した文字列を挿入します。
		//  入      力：  strSource    ：挿入される文字列
		//                 iOffset      ：挿入するインデックス
		//                 strValue     ：挿入する文字列
		//  出      力：なし。
		//  戻  り  値：挿入されたの文字列
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual System.String InsertString(System.String strSource, int iOffset, System.String strValue)
		{
			// Splices strValue in at iOffset, which must lie between 0 and the source length or
			// Array.Copy throws. For example, "abcd", 2 and "XY" give "abXYcd".
			char[] SourceArray = strSource.ToCharArray();
			char[] ValueArray = strValue.ToCharArray();
			char[] Source = new char[SourceArray.Length + ValueArray.Length];

			System.Array.Copy(SourceArray, 0, Source, 0, iOffset);
			System.Array.Copy(ValueArray, 0, Source, iOffset, ValueArray.Length);
			System.Array.Copy(SourceArray, iOffset, Source, iOffset + ValueArray.Length, SourceArray.Length - iOffset);

			return new System.String(Source);
		}

		//------------------------------------------------------------------------------
		//  機能説  明：Double Byte Characterのチェック
		//  備      考：Double Byte Characterのチェック
		//  入      力： cInput     ：Char
		//  出      力：なし。
		//  戻  り  値：boolean     ：チェック結果
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual bool IsTwoByteChar(char cInput)
		{
			// Only code page indices 6, 7 and 8, which need exactly two bytes, and 14, which needs
			// two or more, can report a two-byte character. Every other code page, and any
			// encoding error, gives false.
			bool bRet = false;
			int iCodeType = jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet());

			System.Text.Encoding objEncoder = null;
            System.Text.Encoder objEncode;

			int iByteCount = 0;
			switch (iCodeType)
			{
				case 6:
				case 7:
				case 8:
					try
					{
						char[] objStr = new char[1];
						objStr[0] = cInput;
						objEncoder = System.Text.Encoding.GetEncoding(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageString(iCodeType));
						objEncode = objEncoder.GetEncoder();
						iByteCount = objEncode.GetByteCount(objStr, 0, objStr.Length, false);
						if (iByteCount == 2)
						{
							bRet = true;
						}
					}
					catch (System.Exception)
					{
					}
					break;

				case 14:

					try
					{
						char[] objStr = new char[1];
						objStr[0] = cInput;
						objEncoder = System.Text.Encoding.GetEncoding(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageString(iCodeType));
						objEncode = objEncoder.GetEncoder();
						iByteCount = objEncode.GetByteCount(objStr, 0, objStr.Length, false);
						if (iByteCount >= 2)
						{
							bRet = true;
						}
					}
					catch (System.Exception)
					{
					}
					break;

			}
			return bRet;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：データ印刷属性の初期化
		//  備      考：データ印刷属性を初期化します。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual void ResetCharacterAttributes()
		{
			// Resets only the flags that CreateNormalCommand inspects. The cached attribute
			// commands used for strike-through are cleared only by the N sequence in CheckESC.
			m_bBold = false;
			m_iUnderLineThickness = 0;
			m_bItalic = false;
			m_iColor = ColorSpecificationType.COLORSPEC_1;
			m_bReverseVideo = false;
			m_aiFontSize[0] = 1;
			m_aiFontSize[1] = 1;
			m_iAlignment = -1;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：現在の印刷設定と引数で受け取った印刷設定の比較、
		//              必要があればEscapeSuquenceの設定呼び出し
		//  備      考：現在の印刷設定と引数で受け取った印刷設定の比較を行います。
		//              呼び出し後、次に呼び出した時のために、新しい印刷設定を保持しておきます。
		//              必要があればEscapeSuquenceの設定呼び出しを行います。
		//  入      力：  objPrinterSetting       ：新しい印刷設定
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual void SetPrintSetting(jp.co.mivolix.upos.core.v1_12_0002.pntr.prop.BasePrinterSetting objPrinterSetting)
		{
			// The first call compares against the start setting, which must already be set, and
			// adds the independent-property bits. Later calls compare against the previous
			// setting, carry over its escape-sequence flag and add its transmitted image size to
			// the new one.
			long lCompareRet = 0;
			if (m_objCurrentPrinterSetting == null)
			{
				lCompareRet = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);
				lCompareRet = lCompareRet | objPrinterSetting.GetIndependentProperties();
				m_objCurrentPrinterSetting = objPrinterSetting;
			}
			else
			{
                lCompareRet = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);
				int iEscAddNorOld = m_objCurrentPrinterSetting.GetIncludeEscSequence();
				int iEscImgSizeOld = m_objCurrentPrinterSetting.GetTransmitImageSize();
				objPrinterSetting.IncrementTransmitImageSize(iEscImgSizeOld);
				m_objCurrentPrinterSetting = objPrinterSetting;
				m_objCurrentPrinterSetting.SetIncludeEscSequence(iEscAddNorOld);
			}
			// A non-zero comparison result is a change mask, and the command creator builds the
			// commands for those changes into the current buffer.
			if (lCompareRet != 0)
			{
				m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(lCompareRet, objPrinterSetting));
			}
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：明細強調印字設定
		//  備      考：明細強調印字設定を設定する
		//  入      力：iSlipEmphasis : 明細強調印字フラグ
		//  出      力：なし
		//  戻  り  値：なし
		//  オブジェクト属性：Public属性
		//------------------------------------------------------------------------------
		public virtual void SetSlipEmphasis(int iSlipEmphasis)
		{
			// Only 1 turns emphasis on; every other value turns it off.
			if (iSlipEmphasis == 1)
			{
				m_bSlipEmphasis = true;
			}
			else
			{
				m_bSlipEmphasis = false;
			}
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：明細強調印字取得
		//  備      考：明細強調印字を取得する
		//  入      力：なし
		//  出      力：なし
		//  戻  り  値：明細強調印字フラグ
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual bool GetSlipEmphasis()
		{
			return m_bSlipEmphasis;
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：直接印刷データをデータ印刷属性とともにバッファに保持する
		//  備      考：直接印刷データをデータ印刷属性とともにバッファに保持します。
		//  入      力：  strData      ： 印字データ。
		//                iOffset      ： 取り出し始めの位置。
		//                iEnd         ： 取り出し終わりの位置
		//  出      力：  なし。
		//  戻  り  値：  常に-1
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual int AppendActualStringData(System.String strData, int iOffset, int iEnd)
		{
			// -1 means no run is pending. Otherwise the text from iOffset up to but not including
			// iEnd is appended; for "ab\ncd" with 0 and 2, that is "ab". Exceptions from the
			// substring or the append are ignored.
			if (iOffset != -1)
			{
				try
				{
					m_objBufferData.Append(strData.Substring(iOffset, (iEnd) - (iOffset)));
				}
				catch (System.Exception)
				{
				}
			}
			return -1;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転データ（改行データ）を保存する
		//  備      考：回転データ（改行データ）を保存します。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual void SaveRotateData()
		{
			// ArrayList.Clone is shallow, so chunks already in the list are shared with the
			// snapshot. The current buffer, which is still being written, is copied byte by byte.
			m_ListCopyRotateData.Clear();
			m_ListCopyRotateData = null;
			m_ListCopyRotateData = (System.Collections.ArrayList) m_listRotateData.Clone();
			m_objCopyBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(m_objBufferData.GetBytes());
			m_objCopyBufferData.SetCodePage(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			m_objESCStrikeThrough.SaveStrikeThroughData();

			m_iCopyFeedValue = m_iFeedValue;
			m_iCopyPageModeHeight = m_iPageModeMaxHeight;
			m_iCopyPageModeWidth = m_iPageModeWidth;
			m_iCopyWidthCursor = m_iWidthCursor;
			m_iCopyCursorPosition = m_iWidthCharCursor;
			m_iCopyHeightCursor = m_iHeightCursor;
			m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;
			m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;
			m_iCopyUnderLineDots = m_iUnderLineDots;
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転データを戻す
		//  備      考：回転データを戻します。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：なし。
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual void UndoRotateData()
		{
			// Puts back the list, buffer and cursors from the snapshot, while the statistics
			// counters are reset rather than restored. Without an earlier SaveRotateData the
			// snapshot holds empty defaults, so the list and cursors end up empty and zero.
			m_listRotateData.Clear();
			m_listRotateData = null;
			m_listRotateData = (System.Collections.ArrayList) m_ListCopyRotateData.Clone();
			m_objBufferData = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray(m_objCopyBufferData.GetBytes());
			m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());
			m_objPrintStruct.ResetCountData();

			m_iFeedValue = m_iCopyFeedValue;
			m_iPageModeMaxHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth = m_iCopyPageModeWidth;
			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

			FlushSavedRotateData();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：回転印刷データから制御文字をチェックする
		//  備      考：回転印刷データから制御文字をチェックします。
		//  入      力：  strData        ： 印刷する文字列データ
		//                iOffset        ： 取り出し開始位置
		//                aiNextOffset   ： 次の印字開始文字位置
		//  出      力：  なし。
		//  戻  り  値：  チェック結果。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual byte[] CheckESC(System.String strData, int iOffset, int[] aiNextOffset)
		{
			// The logo type is cleared on every call, so AppendPrintData inserts a logo only right
			// after the sequence that requested it.
			int iNumberLength = 0;
			m_iLogoType = 0;

			// In these early returns aiNextOffset is not written, so the caller's value, 0 for a
			// new array, is kept and only the '|' is skipped.
			if (strData == null || aiNextOffset == null)
			{
				return new byte[0];
			}
			if (iOffset > strData.Length - 1)
			{
				return new byte[0];
			}

			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray returnArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			int iNumber = 0;
			bool bExtFlg = false;
			// iAddLength starts at 1 to count the '|' in front of iOffset; each branch adds the
			// length of what it consumed.
			int iAddLength = 1;
			bool bConvert = true;
			bool bThrowException = false;
            bool bBackSlash = false;

            // A leading '*' is skipped. Only the E, R and dL branches add it to the consumed
            // count.
            if (strData[iOffset].Equals('*'))
            {
                bBackSlash = true;
                iOffset++;

                if (iOffset > strData.Length - 1)
                {
                    return new byte[0];
                }
            }

            char cCharacter = strData[iOffset];
			if (char.IsDigit(cCharacter))
			{
				int i = iOffset;
				long lNumber = 0;
				try
				{
					while (char.IsDigit(strData[i]))
					{
						iNumberLength++;
						lNumber = lNumber * 10 + (int) System.Char.GetNumericValue(strData[i]);
						if (lNumber > System.Int32.MaxValue)
						{
							bConvert = false;
							if (lNumber < System.Int64.MaxValue / 10)
							{
								i++;
								continue;
							}
							break;
						}
						iNumber = (int) lNumber;
						i++;
					}
				}
				catch (System.Exception)
				{
					aiNextOffset[0] = 1;
					return returnArray.GetBytes();
				}
				// Because the letter checks below sit in the same else-if chain as this digit
				// parse, a numbered sequence can only reach the branches under bConvert.
				iAddLength += (i - iOffset);
				iOffset = i;
				bExtFlg = true;
			}
			else if (strData.Substring(iOffset).StartsWith("tL"))
			{
				// The top and bottom logo sequences only record a logo type; AppendPrintData
				// inserts the logo text. The sL sequence is consumed with no effect.
				iAddLength += 2;
				bConvert = false;
				m_iLogoType = 1;
			}
			else if (strData.Substring(iOffset).StartsWith("bL"))
			{
				iAddLength += 2;
				bConvert = false;
				m_iLogoType = 2;
			}
			else if (strData.Substring(iOffset).StartsWith("sL"))
			{
				iAddLength += 2;
				bConvert = false;
			}
			else if (strData.Substring(iOffset).StartsWith("bC"))
			{
				// Attribute sequences append their command and also cache one built with
				// exceptions off, which GetAttributeCommand replays around barcodes and bitmaps
				// when strike-through is on.
				iAddLength += 2;
				returnArray.Append(CreateBoldCommand(true, bThrowException));
				bConvert = false;
				m_abyAttributeBold = CreateBoldCommand(true, false);
			}
			else if (strData.Substring(iOffset).StartsWith("iC"))
			{
				iAddLength += 2;
				returnArray.Append(CreateItalicCommand(true, bThrowException));
				bConvert = false;
				m_abyAttributeItalic = CreateItalicCommand(true, false);
			}
			else if (strData.Substring(iOffset).StartsWith("rvC"))
			{
				iAddLength += 3;
				returnArray.Append(CreateReverseVideoCommand(true, bThrowException));
				bConvert = false;
				m_abyAttributeReverse = CreateReverseVideoCommand(true, false);
			}
			else if (strData.Substring(iOffset).StartsWith("tbC"))
			{
				iAddLength += 3;
				returnArray.Append(CreateSubScriptCommand(true, bThrowException));
				bConvert = false;
			}
			else if (strData.Substring(iOffset).StartsWith("tpC"))
			{
				iAddLength += 3;
				returnArray.Append(CreateSuperScriptCommand(true, bThrowException));
				bConvert = false;
			}
			else if (strData.Substring(iOffset).StartsWith("cA"))
			{
				// The alignment sequences cache the alignment command for GetAttributeCommand
				// without adding it to the returned bytes, though CreateAlignmentCommand still
				// records the alignment.
				iAddLength += 2;
				bConvert = false;
				m_abyAttributeAlignment = CreateAlignmentCommand(-2, false);
			}
			else if (strData.Substring(iOffset).StartsWith("rA"))
			{
				iAddLength += 2;
				bConvert = false;
				m_abyAttributeAlignment = CreateAlignmentCommand(-3, false);
			}
			else if (strData.Substring(iOffset).StartsWith("N"))
			{
				iAddLength += 1;
				// N appends the normal command, resets the attributes, turns strike-through and
				// its double-height flag off, and empties every cached attribute command.
				returnArray.Append(CreateNormalCommand());
				ResetCharacterAttributes();
				bConvert = false;
				//Striketrough
				m_objESCStrikeThrough.SetStrikeThroughMode(false);
				m_objESCStrikeThrough.SetHeightDouble(false);
				m_abyAttributeBold = null;
				m_abyAttributeItalic = null;
				m_abyAttributeReverse = null;
				m_abyAttributeFontSize = null;
				m_abyAttributeAlignment = null;
				m_abyAttributeUnderline = null;
				m_abyAttributeCustomColor = null;
				m_abyAttributeRGBColor = null;
				m_abyAttributeShading = null;
			}
			else if (strData.Substring(iOffset).StartsWith("lA"))
			{
				iAddLength += 2;
				bConvert = false;
				m_abyAttributeAlignment = CreateAlignmentCommand(-1, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
			{
				// The cancel sequences start with '!', so they never clash with the shorter bC,
				// iC, rvC, tbC and tpC checks above.
				iAddLength += ESC_BOLD_CANCEL.Length;
				returnArray.Append(CreateBoldCommand(false, bThrowException));
				bConvert = false;
				m_abyAttributeBold = CreateBoldCommand(false, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
			{
				iAddLength += ESC_ITALIC_CANCEL.Length;
				returnArray.Append(CreateItalicCommand(false, bThrowException));
				bConvert = false;
				m_abyAttributeItalic = CreateItalicCommand(false, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
			{
				iAddLength += ESC_REVERSE_VIDEO_CANCEL.Length;
				returnArray.Append(CreateReverseVideoCommand(false, bThrowException));
				bConvert = false;
				m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
			{
				iAddLength += ESC_SUBSCRIPT_CANCEL.Length;
				returnArray.Append(CreateSubScriptCommand(false, bThrowException));
				bConvert = false;
			}
			else if (strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
			{
				iAddLength += ESC_SUPERSCRIPT_CANCEL.Length;
				returnArray.Append(CreateSuperScriptCommand(false, bThrowException));
				bConvert = false;
			}
			// Only sequences that may carry a number are tried here. They are skipped when an
			// earlier branch matched or the number overflowed.
			if (bConvert)
			{
				if (strData.Substring(iOffset).StartsWith("P"))
				{
					// P, fP, sP and rF are consumed without producing bytes.
					iAddLength += 1;
				}
				else if (strData.Substring(iOffset).StartsWith("fP"))
				{
					iAddLength += 2;
				}
				else if (strData.Substring(iOffset).StartsWith("sP"))
				{
					iAddLength += 2;
				}
				else if (strData.Substring(iOffset).StartsWith("B"))
				{
					iAddLength += 1;
                    // The bitmap reaches the buffer through AppendBitmapData inside
                    // CreateBitmapCommand, so there is nothing to append here.
                    CreateBitmapCommand(iNumber, bThrowException);
				}
				else if (strData.Substring(iOffset).StartsWith("lF"))
				{
					iAddLength += 2;
					returnArray.Append(CreateFeedLinesCommand(bExtFlg, iNumber, bThrowException));
					// The line-feed count handed to the statistics is the number as parsed, before
					// CreateFeedLinesCommand's defaulting and clamping.
					m_objPrintStruct.SetLineFeedCount(iNumber);
				}
				else if (strData.Substring(iOffset).StartsWith("uF"))
				{
					iAddLength += 2;
					returnArray.Append(CreateFeedUnitsCommand(bExtFlg, iNumber, bThrowException));
				}
				else if (strData.Substring(iOffset).StartsWith("rF"))
				{
					iAddLength += 2;
				}
				else if (strData.Substring(iOffset).StartsWith("E"))
				{
                    if (bBackSlash)
                    {
                        iAddLength++;
                    }
                    if (!bExtFlg)
					{
						iNumber = 1;
					}
					else if (iNumber > 999)
					{
						iNumber = 999;
					}
					if (strData.Length <= iOffset + iNumber)
					{
						iNumber = strData.Length - 1 - iOffset;
					}
					iAddLength += (iNumber + 1);
					if (iNumber > 0)
					{
						int offset = iOffset + 1;
						byte[] buffer = null;

						// The raw characters are encoded with the common properties' character
						// set. Any error falls back to Encoding.Default, and GetESCCommandIncluded
						// reports true once this has happened.
						int iCodePage = m_objPrinterCommonProperties.GetCharacterSet();

						char[] charbuffer = strData.ToCharArray(offset, iNumber);

						System.Text.Encoding encoding = null;
                        System.Text.Encoder toByte = null;

						int iByteCount = 0;

                       
						try
						{
							encoding = System.Text.Encoding.GetEncoding(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageString(jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray.GetCodePageIndex(iCodePage)));
							toByte = encoding.GetEncoder();
							iByteCount = toByte.GetByteCount(charbuffer, 0, charbuffer.Length, false);
							buffer = new byte[iByteCount];
							toByte.GetBytes(charbuffer, 0, charbuffer.Length, buffer, 0, false);
						}
						catch (System.Exception)
						{
							encoding = System.Text.Encoding.Default;
							toByte = encoding.GetEncoder();
							iByteCount = toByte.GetByteCount(charbuffer, 0, charbuffer.Length, false);
							buffer = new byte[iByteCount];
							toByte.GetBytes(charbuffer, 0, charbuffer.Length, buffer, 0, false);
						}

						returnArray.Append(buffer);
						//ESC/POS制御文字含有フラグ
						m_bESCCommandIncluded = true;
					}
				}
				else if (strData.Substring(iOffset).StartsWith("fT"))
				{
					// Without a number the typeface index is 0.
					if (!bExtFlg)
					{
						iNumber = 0;
					}
					iAddLength += 2;
					byte[] buffer;
					buffer = CreateFontTypefaceCommand(iNumber, bThrowException);
					returnArray.Append(buffer);
				}
                else if (strData.Substring(iOffset).StartsWith("uC"))
                {
                    iAddLength += 2;
                    returnArray.Append(CreateUnderlineCommand(bExtFlg, iNumber, bThrowException));
                    m_abyAttributeUnderline = CreateUnderlineCommand(bExtFlg, iNumber, false);
                }
                else if (strData.Substring(iOffset).StartsWith("!uC"))
				{
					// The underline-cancel sequence is an underline of thickness 0.
					iAddLength += 3;
					returnArray.Append(CreateUnderlineCommand(true, 0, bThrowException));
					m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
				}
				else if (strData.Substring(iOffset).StartsWith("rC"))
				{
					iAddLength += 2;
					returnArray.Append(CreateColorCommand(bExtFlg, iNumber, bThrowException));
					m_abyAttributeCustomColor = CreateColorCommand(bExtFlg, iNumber, false);
				}
				else if (strData.Substring(iOffset).StartsWith("sC"))
				{
					iAddLength += 2;
					returnArray.Append(CreateShadingCommand(bExtFlg, iNumber, bThrowException));
					m_abyAttributeShading = CreateShadingCommand(bExtFlg, iNumber, false);
				}
				else if (strData.Substring(iOffset).StartsWith("C"))
				{
					// Sizes 1 to 4 set iCHeight and iCWidth as listed. Any other number, including
					// 0 when no digits were given, returns a count of 1 so the rest prints as
					// text.
					iAddLength += 1;
					int iCHeight = 1;
					int iCWidth = 1;
					
					switch (iNumber)
					{
						case 1: 
							break;

						case 2: 
							iCHeight = 2;
							break;
						
						case 3: 
							iCWidth = 2;
							break;
						
						case 4: 
							iCHeight = 2;
							iCWidth = 2;
							break;

						default: 
							aiNextOffset[0] = 1;
							return returnArray.GetBytes();
						
					}
					byte[] buffer = new byte[0];
					buffer = CreateFontSizeCommand(iCWidth, iCHeight, bThrowException);
					returnArray.Append(buffer);
                    bool flag = false;
                    //Striketrough
                    if (iCWidth == 2)
                    {
                        flag = true;
                    }
                    // The strike-through double flag follows iCWidth being 2, and the built
                    // command is cached for GetAttributeCommand.
                    m_objESCStrikeThrough.SetHeightDouble(flag);
					m_abyAttributeFontSize = buffer;
				}
				else if (strData.Substring(iOffset).StartsWith("hC"))
				{

					// The hC and vC sequences default to 1 and pass the other value from the
					// current m_aiFontSize entry.
					iAddLength += 2;
					if (!bExtFlg)
					{
						iNumber = 1;
					}
					returnArray.Append(CreateFontSizeCommand(m_aiFontSize[1], iNumber, bThrowException));
					m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iNumber, false);
				}
				else if (strData.Substring(iOffset).StartsWith("vC"))
				{
					iAddLength += 2;
					if (!bExtFlg)
					{
						iNumber = 1;
					}
					returnArray.Append(CreateFontSizeCommand(iNumber, m_aiFontSize[0], bThrowException));
                    bool flag = false;
                    if (iNumber > 1)
                    {
                        flag = true;
                    }
                    m_objESCStrikeThrough.SetHeightDouble(flag);
					m_abyAttributeFontSize = CreateFontSizeCommand(iNumber, m_aiFontSize[0], false);
				}
				else if (strData.Substring(iOffset).StartsWith("fC"))
				{
					iAddLength += 2;
					returnArray.Append(CreateRGBColorCommand(bExtFlg, iNumber, bThrowException));
					m_abyAttributeRGBColor = CreateRGBColorCommand(bExtFlg, iNumber, false);
				}
				else if (strData.Substring(iOffset).StartsWith("R"))
				{
					if (bBackSlash)
					{
						iAddLength++;
					}
					iAddLength += 1;
					if (iNumber > 999999999 || iNumberLength > 9)
					{
						iAddLength = 1;
					}
					else
					{
						System.String strBarCodeAttribute = strData.Substring(iOffset + 1);
						if (strBarCodeAttribute == "" || iNumber == 0 || strBarCodeAttribute.Length < iNumber)
						{
							if (bThrowException)
							{
								throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, "Embedded data length is shorter than specified length.");
							}
							if (iNumber == 0)
							{
								aiNextOffset[0] = iAddLength;
								return new byte[0];
							}
							iNumber = strBarCodeAttribute.Length;
						}
						if (strBarCodeAttribute.Length > iNumber)
						{
							strBarCodeAttribute = strBarCodeAttribute.Substring(0, iNumber);
						}
						byte[] buffer = CreateBarCodeCommand(iNumber, strBarCodeAttribute, bThrowException);
						returnArray.Append(buffer);
						iAddLength += iNumber;
					}
				}
				else if (strData.Substring(iOffset).StartsWith("dL"))
				{
					// A ruled line needs a number, capped at 65535. Without one, only the '|' is
					// consumed. The attribute text is trimmed or shortened the same way as for a
					// barcode.
					if (bBackSlash)
					{
						iAddLength++;
					}
					iAddLength += 2;
					if (bExtFlg)
					{
						if (iNumber > 65535)
						{
							iNumber = 65535;
						}
						System.String strRuledLineAttribute = strData.Substring(iOffset + 1);
						if (strRuledLineAttribute.Equals("") || iNumber == 0 || strRuledLineAttribute.Length < iNumber)
						{
							if (bThrowException)
							{
								throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, "Embedded data length is shorter than specified length.");
							}
							if (iNumber == 0)
							{
								aiNextOffset[0] = iAddLength;
								return new byte[0];
							}
							iNumber = strRuledLineAttribute.Length;
						}
						if (strRuledLineAttribute.Length > iNumber)
						{
							strRuledLineAttribute = strRuledLineAttribute.Substring(0, iNumber);
						}
						returnArray.Append(CreateRuledLineCommand(iNumber, strRuledLineAttribute, bThrowException));
						if (bBackSlash)
						{
							iAddLength++;
						}
						iAddLength += iNumber;
					}
					else
					{
						iAddLength = 1;
					}
				}
				else if (strData.Substring(iOffset).StartsWith("stC"))
				{
					// stC defaults to a thickness of 1, and !stC always turns strike-through off.
					// Neither sequence produces bytes.
					iAddLength += 3;
					if (!bExtFlg)
					{
						iNumber = 1;
					}
					SetStrikeThrough(iNumber, true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("!stC"))
				{
					iAddLength += 4;
					SetStrikeThrough(0, false, false);
				}
			}
			else if (strData.Substring(iOffset).StartsWith("R"))
			{
				iAddLength = 1;
			}

			// The count is added to the caller's index, which points at the ESC, before its loop
			// steps once more.
			aiNextOffset[0] = iAddLength;
			return returnArray.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：太字印刷を設定するコマンドを引数で指定された太字印刷指定フラグに沿って作成する。
		//  備      考：太字印刷を設定するコマンドを引数で指定された太字印刷指定フラグに沿って作成する
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bBold                 ：太文字印字指定フラグ
        //              bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                    ：スローを行うか否かのフラグ
        //
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
		{
			// Nothing is produced when the station lacks bold. With the OCR-B typeface selected,
			// bold can be turned off but not on.
			int iDevice = m_objCurrentPrinterSetting.GetStation(); ;

			bool bCapBold = m_objPrinterCommonProperties.GetCapStnBold(iDevice);
			if (!bCapBold)
			{
				return new byte[0];
			}
			int iIndex = m_objCurrentPrinterSetting.GetFontIndex();

            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (bBold)
                {
                    return new byte[0];
                }  
            }
            
			m_bBold = bBold;
			// The command also carries the underline thickness and the current multipliers, height
			// from index 1 and width from index 0.
			return m_objCommandCreator.GetCommandBold(iIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iDevice);
		}

		//------------------------------------------------------------------------------
		//  機能説  明：斜体印刷を設定するコマンドを引数で指定された斜体印刷指定フラグに沿って作成する。
		//  備      考：斜体印刷を設定するコマンドを引数で指定された斜体印刷指定フラグに沿って作成する
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bItalic               ：斜体印字指定フラグ
        //              bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                    ：スローを行うか否かのフラグ
        //
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
            // When the station supports italic, only the flag is recorded, so CreateNormalCommand
            // knows to cancel it; no bytes are produced either way.
            int iDevice = m_objCurrentPrinterSetting.GetStation(); ;


			bool bCapItalic = m_objPrinterCommonProperties.GetCapStnItalic(iDevice);
			if (!bCapItalic)
			{
				return new byte[0];
				
			}

			m_bItalic = bItalic;

			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：文字印刷反転印刷を設定するコマンドを引数で指定された文字印刷反転印刷指定フラグに沿って作成する。
		//  備      考：文字印刷反転印刷を設定するコマンドを引数で指定された文字印刷反転印刷指定フラグに沿って作成する
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bReverseVideo             ：文字反転印刷指定フラグ
        //              bThrowException           ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                        ：スローを行うか否かのフラグ
        //
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
            // Nothing is produced without reverse-video capability. With OCR-B, reverse video can
            // be turned off but not on.
            int iDevice = m_objCurrentPrinterSetting.GetStation(); ;


			bool bCapReverseVideo = m_objDeviceCapabilityStruct.GetCapReverseVideo(iDevice);
			if (!bCapReverseVideo)
			{
				return new byte[0];
			}

            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (bReverseVideo)
                {
                    return new byte[0];
                }  
            }
            
			m_bReverseVideo = bReverseVideo;
			return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iDevice);
		}

		//------------------------------------------------------------------------------
		//  機能説  明：下付き文字を設定するコマンドを作成する。
		//  備      考：下付き文字は未対応のため、空のコマンドを返す
		//  入      力：bSubScript       ：下付き文字指定フラグ
        //              bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                    ：スローを行うか否かのフラグ
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{
			// Returns nothing, so subscript sequences are consumed with no output.
			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：上付き文字を設定するコマンドを作成する。
		//  備      考：上付き文字は未対応のため、空のコマンドを返す
		//  入      力：bSuperScript      ：上付き文字指定フラグ
        //              bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                    ：スローを行うか否かのフラグ
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{
			// Returns nothing, so superscript sequences are consumed with no output.
			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：文字印刷の配置を設定するコマンドを引数で指定された文字印刷指定フラグに沿って作成する。
		//  備      考：文字印刷の配置を設定するコマンドを引数で指定された文字印刷指定フラグに沿って作成する
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：iAlignment：配置指定種類
        //              bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                    ：スローを行うか否かのフラグ
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{

            // Nothing is produced when the station has no alignment capability, and m_iAlignment
            // then stays as it was.
            int iDevice = m_objCurrentPrinterSetting.GetStation(); ;

            bool flag = m_objDeviceCapabilityStruct.GetCapAlignment(iDevice);
			if (!flag)
			{
				return new byte[0];
			}
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();

			bool isLineSpacingMin = m_objDeviceCapabilityStruct.GetLineSpacingMin(iDevice) == 0;
			// Centre (-2) and right (-3) alignment on a line that already holds characters send a
			// "\r" first when the device's minimum line spacing is 0.
			if (iAlignment == -2 || iAlignment == -3)
			{
				if (m_iWidthCharCursor != 0)
				{
					if (isLineSpacingMin)
					{
						objBuffer.Append("\r");
					}
				}
			}
			objBuffer.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iDevice));
			m_iAlignment = iAlignment;

			return objBuffer.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：印字属性をNormalに戻すコマンドを作成する。
		//  備      考：印字属性をNormalに戻すコマンドを作成する
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：なし
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateNormalCommand()
		{
			// Cancels only the attributes that are set, resets colour and alignment, and zeroes
			// the left margin. A PrinterCommandException stops the sequence, and the bytes built
			// up to that point are still returned.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();

			try
			{
				int iDevice = m_objCurrentPrinterSetting.GetStation();

				bool bCheck = false;
                bool flag = m_objDeviceCapabilityStruct.GetLineSpacingMin(iDevice) == 0;
                // A pending non-left alignment with characters on the line sends "\r" when the
                // minimum line spacing is 0 and marks the line as fed.
                if (m_iAlignment != -1)
				{
					if (m_iWidthCharCursor != 0)
					{
                        if (flag)
						{
							objBuffer.Append("\r");
							//行変えコマンド追加
							m_iWidthCharCursor = 0;
							m_bESC_LineFeed = true;
						}
					}
				}

				int iIndex = m_objCurrentPrinterSetting.GetFontIndex();

                if (m_objCurrentPrinterSetting.GetFontTypeface() == 0)
                {
                    objBuffer.Append(m_objCommandCreator.GetCommandFont(iIndex, false, 0, 1, 1, iDevice));
                }
                if (m_bBold)
				{
					objBuffer.Append(CreateBoldCommand(false, bCheck));
				}
				if (m_iUnderLineThickness != 0)
				{
					objBuffer.Append(CreateUnderlineCommand(true, 0, bCheck));
				}
				if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					objBuffer.Append(CreateFontSizeCommand(1, 1, bCheck));
				}
				if (m_bItalic)
				{
					objBuffer.Append(CreateItalicCommand(false, bCheck));
				}
				objBuffer.Append(CreateRGBColorCommand(true, 0, bCheck));
				if (m_iColor != ColorSpecificationType.COLORSPEC_1)
				{
					objBuffer.Append(CreateColorCommand(true, ColorSpecificationType.COLORSPEC_1, bCheck));
				}
				if (m_bReverseVideo)
				{
					objBuffer.Append(CreateReverseVideoCommand(false, bCheck));
				}

                objBuffer.Append(CreateAlignmentCommand(-1, bCheck));

				objBuffer.Append(m_objCommandCreator.GetCommandLeftMargin(0, iDevice));
			}
			catch (PrinterCommandException)
			{
			}
			return objBuffer.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：バーコード属性取り出し用メソッド
		//  備      考：バーコードの属性（開始文字と終了文字で囲われた領域）の数字を取り出します。
		//  入      力：strData           ：属性文字列
		//                strParseStart    ：属性の最初の文字
		//                strParseEnd      ：属性の最後の文字
		//                iOffset          ：取り出し始めの位置。→　呼び出しもとで使用する
		//  出      力：なし。
		//  戻  り  値：取り出した属性数値.失敗したら不正値=-1。
		//  オブジェクト属性：Protected属性。
		//------------------------------------------------------------------------------
		protected virtual int ParseBarCodeAttribute(System.String strData, System.String strParseStart, System.String strParseEnd, ref int iOffset)
		{
			//エラーならば
			if (iOffset < 0)
			{
				// Once a parse fails, iOffset is -1, so every later call in the same chain also
				// returns -1.
				return - 1;
			}

			//タグ名がなければ、属性構成不正
			if (strData.IndexOf(strParseStart, iOffset) != iOffset)
			{
				iOffset = - 1;
				return - 1;
			}
				
			//タグの最後の文字を探す
			int iStart = (strData.IndexOf(strParseStart, iOffset) + strParseStart.Length) - 1;
			// Reads the number between the start tag at iOffset and the next end tag, leaving
			// iOffset on the end tag for the next field. For "s5h50w2a0t1d123e", the fields are 5,
			// 50, 2, 0 and 1, and iOffset ends on 'd' at index 11.
			int iEnd = strData.IndexOf(strParseEnd, iOffset);
			//タグの開きと閉じが見つからなかったか、見つかった場所がおかしい
			if (iStart < 0 || iEnd < iStart)
			{
				iOffset = - 1;
				return - 1;
			}
			
			//タグ間の文字列切り出し
			System.String strTemp = strData.Substring(iStart + 1, (iEnd) - (iStart + 1));

			//切り出した文字列が数字かどうか
			try
			{
				int iInt = System.Int32.Parse(strTemp);
				iOffset = iEnd;
				return iInt;
			}
			catch
			{
				iOffset = - 1;
				return - 1;
			}
		}

		//------------------------------------------------------------------------------
		//  機能説  明：バーコード印刷を設定する
		//  備      考：バーコード印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：iNumber       ： 属性文字列長
		//                strAttribute ： 属性文字列
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
        protected virtual byte[] CreateBarCodeCommand(int iNumber, System.String strAttribute, bool bThrowException)
        {
            // When the station is 1, the slip selection is used for the barcode capability check
            // and for creating the barcode.
            int iDevice = m_objCurrentPrinterSetting.GetStation();
            if (iDevice == 1)
            {
                iDevice = m_objCurrentPrinterSetting.GetSlipSelection();
            }

            bool bCheck = m_objPrinterCommonProperties.GetCapStnBarCode(iDevice);
            if (!bCheck)
            {
                //不正引数例外
                if (bThrowException)
                {
                    throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_FAILURE, "Barcode print is not supported.");
                }
                return new byte[0];
            }
            int iOffset = 0;
            // The attribute text must start with 's' and end with 'e'. Fields are then read in the
            // order s, h, w, a, t, and the data lies between 'd' and the final 'e'; in the example
            // above, that is "123".
            if (!(strAttribute.StartsWith("s") && strAttribute.EndsWith("e")))
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            int iSymbology = ParseBarCodeAttribute(strAttribute, "s", "h", ref iOffset);
            int iBarCodeHeight = ParseBarCodeAttribute(strAttribute, "h", "w", ref iOffset);
            int iBarCodeWidth = ParseBarCodeAttribute(strAttribute, "w", "a", ref iOffset);
            int iAlignment = ParseBarCodeAttribute(strAttribute, "a", "t", ref iOffset);
            int iTextPosition = ParseBarCodeAttribute(strAttribute, "t", "d", ref iOffset);
            int iDataOffset = iOffset;
            int iTailOffset = strAttribute.Length - 1;

            if (iSymbology < 0 || iBarCodeHeight <= 0 || iBarCodeWidth <= 0 || iDataOffset < 0 || iTailOffset < 0 || iDataOffset > iTailOffset)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }

            System.String strBarCodeData = strAttribute.Substring(iDataOffset + 1, (iTailOffset) - (iDataOffset + 1));
            int iRotationMode = m_objCurrentPrinterSetting.GetRotationMode();

            jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BaseBarCodeCommandCreator objCreator = null;
            jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.BarCodeCommandStruct objBarcodeStruct = null;

            try
            {
                // The barcode bytes reach the buffer through AppendBarcodeData, so this method
                // returns an empty array even on success.
                m_objCommonPrinterService.SetBarCodeSymbology(iSymbology);
                objCreator = m_objCommonPrinterService.CreateBarCodeInstance(iDevice, iBarCodeHeight, iBarCodeWidth, iAlignment, iTextPosition, iRotationMode);
                byte[] baBarCodeData = m_objCommonPrinterService.ConvertBarCodeData(strBarCodeData, iSymbology);
                objBarcodeStruct = objCreator.CreateBarCodeCommand(iSymbology, baBarCodeData, false);

                AppendBarcodeData(objBarcodeStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
            }
            catch (jp.co.mivolix.uposcommon.IllegalParameterException)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode.PrintBarCodeException)
            {

                if (bThrowException)
                {
                    throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, "Embedded attribute is invalid. It does not match the attribute specification.");
                }
                return new byte[0];
            }
            catch (System.Exception)
            {
                if (bThrowException)
                {
                    throw new PrinterCommandException(-1, "CommonRotatePrint.CreateBarCodeCommand.getCommand");
                }
                return new byte[0];
            }

            return new byte[0];
        }

		//------------------------------------------------------------------------------
		//  機能説  明：ビットマップ印刷を設定する
		//  備      考：ビットマップ印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：iNumber       ： ビットマップ番号
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
            // Nothing happens when the slip-adjusted station lacks bitmap capability, the number
            // is outside 1 to 20, the direction is neither top-to-bottom nor bottom-to-top, or the
            // station is 4.
            int iDevice = m_objCurrentPrinterSetting.GetStation();
            if (iDevice == 1)
            {
                iDevice = m_objCurrentPrinterSetting.GetSlipSelection();
            }
            bool bCheck = m_objPrinterCommonProperties.GetCapStnBitmap(iDevice);
			if (!bCheck)
			{
				//不正引数例外
				return new byte[0];
			}
			if (iNumber < 1 || iNumber > 20)
			{
				//不正引数例外
				return new byte[0];
			}
			int modeDirection = GetModeDirection();
			if (modeDirection != jp.co.mivolix.upos.core.v1_12_0002.pntr.PrinterConst.PTR_RP_TOP_TO_BOTTOM && modeDirection != jp.co.mivolix.upos.core.v1_12_0002.pntr.PrinterConst.PTR_RP_BOTTOM_TO_TOP)
			{
				//不正引数例外
				return new byte[0];
			}
			if (iDevice == 4)
			{
				//不正引数例外
				return new byte[0];
			}
			
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray returnArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			if (m_iWidthCharCursor != 0)
			{
				returnArray.Append("\n");
			}
			returnArray.Append(CreateAlignmentCommand(-1, bThrowException));
			try
			{
				// The image for this number and direction goes through AppendBitmapData.
				// PrinterCommandException is rethrown, while any other exception is ignored.
				jp.co.mivolix.upos.core.v1_12_0002.pntr.image.SidewayPrintImageStruct objSidewayPrintImageStruct = m_objSetBitmap.GetSidewayPrintImageStruct(iNumber, modeDirection);
				AppendBitmapData(objSidewayPrintImageStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
				//印字文字数の更新
				m_objPrintStruct.SetCharPrintedCount(objSidewayPrintImageStruct.GetDotHeight(), objSidewayPrintImageStruct.GetDotHeight(), objSidewayPrintImageStruct.GetDotWidth(), m_objDeviceCapabilityStruct.GetDefaultCharHeight(iDevice), m_objDeviceCapabilityStruct.GetDefaultCharWidth(iDevice), m_objCurrentPrinterSetting.GetLineSpacing());
			}
			catch (PrinterCommandException printEx)
			{
				throw printEx;
			}
			catch (System.Exception)
			{
			}
			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：改行する
		//  備      考：改行します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bNumFlag     ： 改行フラグ
		//                iNumber      ： 改行数
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// With no number the count is 1, and it is capped at 9999. For example, spacing 30 and
			// 3 lines move the height cursor 90 dots. Overflow throws whatever bThrowException
			// says.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray returnArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			
			if (!bNumFlag)
			{
				iNumber = 1;
			}

			if (iNumber > 9999)
			{
				iNumber = 9999;
			}
			int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing() * iNumber;
			if (m_iHeightCursor + iLineSpacing > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The print data is sticking out of the valid print area.");
			}
			m_iHeightCursor += iLineSpacing;

			returnArray.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));			
			
			//ESC制御文字改行フラグ設定
			m_bESC_LineFeed = true;
			m_iWidthCharCursor = 0;
			
			return returnArray.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：単位指定で紙送りする
		//  備      考：単位指定で紙送りします。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bNumFlag     ： 紙送り量指定フラグ
		//                iNumber      ： 紙送り量
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// The amount is converted from the map-mode unit to dots using the device's vertical
			// resolution, then checked against the page height like a line feed.
			int iDevice = m_objCurrentPrinterSetting.GetStation();
			if (iDevice == 1)
			{
				iDevice = m_objCurrentPrinterSetting.GetSlipSelection();
			}
			
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray returnArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			
			if (!bNumFlag)
			{
				iNumber = 1;
			}
			else if (iNumber > 9999)
			{
				iNumber = 9999;
			}

			int iHeight = jp.co.mivolix.uposcommon.core.v1_12_0002.util.UnitConversion.ConvertMapToDot(iNumber, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiY(iDevice));
			if (m_iHeightCursor + iHeight > m_iPageModeMaxHeight)
			{
				throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_ILLEGAL, 1004, "The print data is sticking out of the valid print area.");
			}
			m_iHeightCursor += iHeight;

			returnArray.Append(m_objCommandCreator.GetCommandUnitFeed(iHeight));
			
			//ESC制御文字改行フラグ設定
			m_bESC_LineFeed = true;
			m_iWidthCharCursor = 0;
			
			return returnArray.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：フォント印刷を設定する
		//  備      考：フォント印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：iNumber       ： フォント属性値
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			// The index may run from 0, meaning no typeface, to the list's length. Commands are
			// produced only when OCR-B is being entered or left; otherwise just the typeface index
			// and name are recorded.
			int iDevice = m_objCurrentPrinterSetting.GetStation();
			
			System.String[] strFontNames = m_objPrinterCommonProperties.GetFontTypefaceList();
			if (strFontNames == null || strFontNames.Length == 0)
			{
				return new byte[0];
			}
			
			if (iNumber < 0 || iNumber > strFontNames.Length)
			{
				return new byte[0];
			}
			
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray returnArray = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			if (m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") || (iNumber >= 1 && strFontNames[iNumber - 1].Equals("OCR-B")))
			{
				int qualityMode = 0;
				if (m_objPrinterCommonProperties.GetStnLetterQuality(iDevice))
				{
					qualityMode = 1;
				}
				
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				// Leaving OCR-B restores the font, quality, bold, underline, size and
				// reverse-video commands from the current state. Entering it selects the font type
				// and quality 1.
				if (iNumber == 0)
				{
					int iIndex = m_objCurrentPrinterSetting.GetFontIndex();
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
					returnArray.Append(m_objCommandCreator.GetCommandFont(iIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iDevice));
					returnArray.Append(m_objCommandCreator.GetCommandQuality(qualityMode, iDevice));
					returnArray.Append(CreateBoldCommand(m_bBold, bThrowException));
                    returnArray.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, bThrowException));
                    returnArray.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], bThrowException));
                    returnArray.Append(CreateReverseVideoCommand(m_bReverseVideo, bThrowException));
                }
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontNames[iNumber - 1]);
					returnArray.Append(m_objCommandCreator.GetCommandFontType(1, iDevice));
					returnArray.Append(m_objCommandCreator.GetCommandQuality(1, iDevice));
				}
			}
			else
			{
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				if (iNumber >= 1)
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontNames[iNumber - 1]);
				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
				}
				return new byte[0];
			}
            return returnArray.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：下線印刷を設定する
		//  備      考：下線印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bNumFlag     ： 属性文字列確認フラグ
		//                iNumber      ： 下線の太さ
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// A maximum thickness of 0 means the station cannot underline. Without a number the
			// thickness is 1, and it is capped at the maximum. OCR-B refuses any non-zero
			// thickness.
			int iDevice = m_objCurrentPrinterSetting.GetStation();

			int iMaximum = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iDevice);
			bool bCheck = iMaximum > 0;
			if (!bCheck)
			{
				//不正引数例外
				return new byte[0];
			}
			if (!bNumFlag)
			{
				iNumber = 1;
			}
			if (iNumber > iMaximum)
			{
				iNumber = iMaximum;
			}
			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && iNumber != 0)
			{
				return new byte[0];
			}
			int iIndex = m_objCurrentPrinterSetting.GetFontIndex();
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandUnderline(iIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iDevice));
			// AppendPrintData reserves thickness + 1 dots below each character while this is above
			// 0.
			m_iUnderLineThickness = iNumber;
			return objBuffer.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：文字色印刷を設定する
		//  備      考：文字色印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：bNumFlag     ： 属性文字列確認フラグ
		//                iNumber      ： 色指定
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Without a number the colour is COLORSPEC_2. OCR-B refuses any colour other than
			// COLORSPEC_1.
			if (!bNumFlag)
			{
                iNumber = ColorSpecificationType.COLORSPEC_2;
			}

            int iDevice = m_objCurrentPrinterSetting.GetStation();

			if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B") && iNumber != ColorSpecificationType.COLORSPEC_1)
			{
				return new byte[0];
			}

			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandColor(iNumber, iDevice));
			m_iColor = iNumber;

			return objBuffer.GetBytes();
		}

        //------------------------------------------------------------------------------
        //  機能説  明：シェーディング印刷を設定する
        //  備      考：シェーディング印刷は未対応のため、空のコマンドを返します。
        //  入      力：bNumFlag     ： 属性文字列確認フラグ
        //                iNumber      ： シェーディング設定
        //                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
        //                                      ：スローを行うか否かのフラグ
        //  出      力：なし
        //  戻  り  値：コマンド一列
        //
        //  オブジェクト属性：Protected属性
        //------------------------------------------------------------------------------
        protected virtual byte[] CreateShadingCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
            // Returns nothing whether or not the station supports shading.
            int iDevice = m_objCurrentPrinterSetting.GetStation();
			bool bCapShading = m_objDeviceCapabilityStruct.GetCapShading(iDevice);
			if (!bCapShading)
			{
				return new byte[0];
				
			}
			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：文字サイズ印刷を設定する
		//  備      考：文字サイズ印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：iHeight       ： 高さ
		//                iWidth        ： 幅
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
            int iDevice = m_objCurrentPrinterSetting.GetStation();
			// When the range check fails, each value is adjusted only if it is 0 (to 1) or above
			// its maximum (to the maximum); any other out-of-range case produces nothing. For
			// example, (0, 0) becomes (1, 1), and (9, 9) with a maximum of 4 becomes (4, 4).
			if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iDevice) || iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iDevice))
			{
				if (iHeight == 0)
				{
					iHeight = 1;
				}
				else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iDevice))
				{
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iDevice);
				}
				else
				{
					return new byte[0];
				}

				if (iWidth == 0)
				{
					iWidth = 1;
				}
				else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iDevice))
				{
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iDevice);
				}
				else
				{
					return new byte[0];
				}
			}

            // OCR-B accepts only the 1 × 1 size.
            if (m_objCurrentPrinterSetting.GetFontTypeface() != 0 && m_objCurrentPrinterSetting.GetFontTypefaceName().Equals("OCR-B"))
            {
                if (iHeight != 1 || iWidth != 1)
                {
                    return new byte[0];
                }
            }

			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray objBuffer = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();
			objBuffer.Append(m_objCommandCreator.GetCommandFontSize(m_objCurrentPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness, iHeight, iWidth, iDevice));
			// Index 0 holds width and index 1 height; AppendPrintData scales character
			// measurements by these.
			m_aiFontSize[0] = iWidth;
			m_aiFontSize[1] = iHeight;
			return objBuffer.GetBytes();
		}

		//------------------------------------------------------------------------------
		//  機能説  明：RGB文字色印刷を設定する
		//  備      考：RGB文字色印刷は未対応のため、空のコマンドを返します。
		//  入      力：bNumFlag     ： 属性文字列確認フラグ
		//                iNumber      ： 色指定
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Returns nothing, so RGB colour sequences are consumed with no output.
			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：ESC制御文字印字設定を取得する
		//  備      考：ESC制御文字印字設定を取得します。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：ESC制御文字印字設定
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public virtual bool GetESCCommandIncluded()
		{
			// Only the E sequence in CheckESC sets this flag, and nothing in this class clears it.
			return m_bESCCommandIncluded;
		}


		//------------------------------------------------------------------------------
		//  機能説  明：スリップ横向き印刷用フォントを使用するかどうかを取得する
		//  備      考：なし。
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：スリップ横向き印刷用フォントを使用するかどうか
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public bool GetSlipRotateFont()
		{
			return m_bSlipRotateFont;
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：スリップ横向き印刷用フォントのフォント種別を取得する
		//  備      考：(0:未使用、1:全角)
		//  入      力：なし。
		//  出      力：なし。
		//  戻  り  値：フォント種別
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public int GetSlipRotateFontType()
		{
			return m_iSlipRotateFontType;
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：スリップ横向き印刷用フォントを使用するかどうかを設定する
		//  備      考：なし。
		//  入      力：スリップ横向き印刷用フォント使用のセット[True:使用、False:未使用]
		//  出      力：なし。
		//  戻  り  値：なし
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public void SetSlipRotateFont(bool bSet)
		{
			m_bSlipRotateFont = bSet;
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：スリップ横向き印刷用フォントのフォント種別を設定する
		//  備      考：(0:未使用、1:全角)
		//  入      力：フォント種別
		//  出      力：なし。
		//  戻  り  値：なし
		//  オブジェクト属性：Public属性。
		//------------------------------------------------------------------------------
		public void SetSlipRotateFontType(int iFontType)
		{
			// Any other value leaves the previous type in place.
			if (iFontType == jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.CommandRotatePrint_SS_FONT_TYPE_Fields.SS_FONT_TYPE_NON || iFontType == jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd.CommandRotatePrint_SS_FONT_TYPE_Fields.SS_FONT_TYPE_JP)
			{
				m_iSlipRotateFontType = iFontType;
			}
		}
		
		//------------------------------------------------------------------------------
		//  機能説  明：罫線印刷を設定する
		//  備      考：罫線印刷を設定します。
		//              戻り値は引数のエラーチェックのために使用し、通常はstrPrintBufferへAppendする
		//  入      力：iNumber       ： 属性文字列長
		//                strAttribute      ： 罫線の形状
		//                bThrowException       ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                      ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：コマンド一列
		//
		//  オブジェクト属性：Protected属性
		//------------------------------------------------------------------------------
		protected virtual byte[] CreateRuledLineCommand(int iNumber, System.String strAttribute, bool bThrowException)
		{
			// The station is slip-adjusted for the capability check. An unsupported ruled line
			// throws only when bThrowException is set; either way no bytes are produced.
			int iDevice = m_objCurrentPrinterSetting.GetStation();
			if (iDevice == 1)
			{
				iDevice = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			int iRuledLineSize = m_objPrinterCommonProperties.GetCapStnRuledLine(iDevice);
			if (iRuledLineSize == 0)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_FAILURE, "Ruled line is not supported.");
				}
			}

			return new byte[0];
		}

		//------------------------------------------------------------------------------
		//  機能説  明：取消線を印字
		//  備      考：取消線の印字の設定をします。
		//  入      力：iNumber           ： 取消線の太さ
		//                bEnable            ： 有効・無効Flag
		//                bThrowException    ：エラーがあった場合に例外ＰｒｉｎｔｅｒＣｏｍｍａｎｄＥｘｃｅｐｔｉｏｎの
		//                                       ：スローを行うか否かのフラグ
		//  出      力：なし
		//  戻  り  値：なし
		//
		//  オブジェクト属性：Public属性
		//------------------------------------------------------------------------------
		public void SetStrikeThrough(int iNumber, bool bEnable, bool bThrowException)
		{
            // Without strike-through capability, the call either throws or does nothing, depending
            // on bThrowException.
            int iDevice = m_objCurrentPrinterSetting.GetStation();
            if (iDevice == 1) {

				iDevice = m_objCurrentPrinterSetting.GetSlipSelection();
			}

			bool bStrikeThrough = m_objDeviceCapabilityStruct.GetStrikeThrough(iDevice);

			//取消線未対応機種であれば
			if (!bStrikeThrough)
			{
				if (bThrowException)
				{
					throw new PrinterCommandException(jp.co.mivolix.uposcommon.UposConst.JPOS_E_FAILURE, "Strike through is not supported.");
				}
				else
				{
					return ;
				}
			}

			// Strike-through turns on only when enabling with a positive thickness; every other
			// case turns it off.
			if (bEnable)
			{
				if (iNumber > 0)
				{
					m_objESCStrikeThrough.SetStrikeThroughMode(true);
					
				}
				else
				{
					m_objESCStrikeThrough.SetStrikeThroughMode(false);
				}
			}
			else
			{
				m_objESCStrikeThrough.SetStrikeThroughMode(false);
			}
		}

		protected byte[] GetAttributeCommand()
		{
			// Attributes that were never set or were cleared get their default command built, and
			// the cached value is kept. All nine are then joined in a fixed order. An exception
			// stops the joining and returns the bytes gathered so far.
			jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray bufCommand = new jp.co.mivolix.uposcommon.core.v1_14_0001.util.ByteArray();

			try
			{
				if (m_abyAttributeBold == null || m_abyAttributeBold.Length == 0)
				{
					m_abyAttributeBold = CreateBoldCommand(false, false);
				}
				if (m_abyAttributeItalic == null || m_abyAttributeItalic.Length == 0)
				{
					m_abyAttributeItalic = CreateItalicCommand(false, false);
				}
				if (m_abyAttributeReverse == null || m_abyAttributeReverse.Length == 0)
				{
					m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
				}
				if (m_abyAttributeFontSize == null || m_abyAttributeFontSize.Length == 0)
				{
					m_abyAttributeFontSize = CreateFontSizeCommand(1, 1, false);
				}
				if (m_abyAttributeAlignment == null || m_abyAttributeAlignment.Length == 0)
				{
					m_abyAttributeAlignment = CreateAlignmentCommand(-1, false);
				}
				if (m_abyAttributeUnderline == null || m_abyAttributeUnderline.Length == 0)
				{
					m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
				}
				if (m_abyAttributeCustomColor == null || m_abyAttributeCustomColor.Length == 0)
				{
					m_abyAttributeCustomColor = CreateColorCommand(true, 0, false);
				}
				if (m_abyAttributeRGBColor == null || m_abyAttributeRGBColor.Length == 0)
				{
					m_abyAttributeRGBColor = CreateRGBColorCommand(true, 0, false);
				}
				if (m_abyAttributeShading == null || m_abyAttributeShading.Length == 0)
				{
					m_abyAttributeShading = CreateShadingCommand(true, 0, false);
				}
				bufCommand.Append(m_abyAttributeBold);
				bufCommand.Append(m_abyAttributeItalic);
				bufCommand.Append(m_abyAttributeReverse);
				bufCommand.Append(m_abyAttributeFontSize);
				bufCommand.Append(m_abyAttributeAlignment);
				bufCommand.Append(m_abyAttributeUnderline);
				bufCommand.Append(m_abyAttributeCustomColor);
				bufCommand.Append(m_abyAttributeRGBColor);
				bufCommand.Append(m_abyAttributeShading);
			}
			catch (System.Exception)
			{
			}
            
			return bufCommand.GetBytes();
		}
	}
}
