/*
 * Builds the byte stream for one printer page-mode area by laying out text, barcodes and bitmaps
 * line by line and turning them into printer commands through the command creator. Callers supply
 * the collaborators and settings (command creator, device capability, start setting,
 * InitializePageMode, area and direction). They then feed requests through AppendPrintData,
 * AppendBarcodeData and AppendBitmapData, and read the assembled bytes with GetPageModeData. Each
 * request writes into m_objBufferData for the current line, and CRLF closes a line by wrapping it
 * with positioning and feed commands and moving it into m_listPageModeData. Dot cursors track the
 * position inside the area to detect overflow, CheckESC parses ESC| sequences into decoration
 * state that later commands read, and counts go into m_objPrintStruct.
 */
using System;
using System.Drawing;
using System.Collections;
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.prop;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.image;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
using jp.co.mivolix.upos.core.v1_14_0001T1.stat;
using SmartException = jp.co.mivolix.uposcommon.IllegalParameterException;
using ErrorCode = Microsoft.PointOfService.ErrorCode;
using UnitConversion = jp.co.mivolix.uposcommon.util.UnitConversion;

namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.cmd
{
	/// <summary>
	/// <para>ページモードのバッファ・バッファ属性情報の保持を行うクラス。</para>
	/// </summary>
	/// <remarks>
	/// <para>【クラス概要】<br />
	/// BasePageModeAreaクラスを継承して、制御コマンド共通処理と、各プリンタ制御コマンド
	/// 生成クラスを生成するインスタンスを保持する。</para>
	/// <para>【使用上の留意点】<br />
	/// 特になし。</para>
	/// </remarks>
	public class CommonPageModeArea : BasePageModeArea
	{
        #region メンバ変数
        /// <summary>
        /// プリンタのステーション番号を保持する。
        /// </summary>
        /// <remarks>
        /// SetPrinterSettingの設定値
        /// </remarks>
        protected int m_iStationIndex;        //create

        /// <summary>
        /// プリンタの解像度を保持する。
        /// </summary>
        /// <value>
        /// PRINT_DENSITY_NORMAL : 0
        /// PRINT_DENSITY_DOUBLE : 1
        /// </value>
        protected int m_iDensity;        //create

        /// <summary>
        /// ページモードの印字領域の幅を保持する。
        /// </summary>
        protected int m_iPageModeWidth;        //create

        /// <summary>
        /// ページモードの印字領域の高さを保持する。
        /// </summary>
        protected int m_iPageModeHeight;        //create

        /// <summary>
        /// ページモードの印字領域のX座標の値を保持する。
        /// </summary>
        protected int m_iPageModePrintAreaX;        //create

        /// <summary>
        /// ページモードの印字領域のY座標の値を保持する。
        /// </summary>
        protected int m_iPageModePrintAreaY;        //create

        /// <summary>
        /// ページモードの印字領域の幅を保持する。
        /// </summary>
        protected int m_iPageModePrintAreaWidth;        //create

        /// <summary>
        /// ページモードの印字領域の高さを保持する。
        /// </summary>
        protected int m_iPageModePrintAreaHeight;        //create

        /// <summary>
        /// ページモードの印字領域の水平位置を保持する。
        /// </summary>
        protected int m_iHorizontalPosition;        //create

        /// <summary>
        /// ページモードの印字領域の垂直位置を保持する。
        /// </summary>
        protected int m_iVerticalPosition;        //create

        /// <summary>
        /// 現在のカーソルの横方向位置をドット単位で保持する。
        /// </summary>
        protected int m_iWidthCursor;        //create

        /// <summary>
        /// 現在の横方向文字位置を保持する。
        /// </summary>
        protected int m_iWidthCharCursor;        //create

        /// <summary>
        /// 現在のカーソルの縦方向位置をドット単位で保持する。
        /// </summary>
        protected int m_iHeightCursor;        //create

        /// <summary>
        /// 現在の行の最大文字高さをドット単位で保持する。
        /// </summary>
        protected int m_iMaxCharHeightDots;        //create

        /// <summary>
        /// 現在の行の総改行幅をドット単位で保持する。
        /// </summary>
        protected int m_iFeedValue;        //create

        /// <summary>
        /// 現在の行の下線高さをドット単位で保持する。
        /// </summary>
        protected int m_iUnderLineDots;        //create

        /// <summary>
        /// 太字指定を保持する。
        /// </summary>
        /// <value>
        ///    true : 指定有効
        ///    false: 指定無効(通常印字)
        /// </value>
        protected bool m_bBold;        //create

        /// <summary>
        /// 可変下線の設定を保持する。
        /// </summary>
        protected int m_iUnderLineThickness;        //create

        /// <summary>
        /// イタリック指定を保持する。
        /// </summary>
        /// <value>
        /// true : 指定有効
        /// false: 指定無効(通常印字)
        /// </value>
        protected bool m_bItalic;        //create

        /// <summary>
        /// 出力色を指定する。
        /// </summary>
        /// <value>
        ///     1: 出力色1
        ///     2：出力色2
        /// </value>
        protected int m_iColor;       //create

        /// <summary>
        /// 白黒反転印字を保持する。
        /// </summary>
        /// <value>
        ///    true : 指定有効
        ///    false: 指定無効(通常印字)
        /// </value>
        protected bool m_bReverseVideo;        //create
 
        /// <summary>
        ///  文字のアライメントを保持する。
        /// </summary>
        /// <value>
        ///  -1:    Left モード（通常印字）
        ///  -2:    Center モード
        ///  -3:    Right モード
        /// </value>
        protected int m_iAlignment;        //create

        /// <summary>
        /// フォント種別を保持する。
        /// </summary>
        protected int m_iFontTypeFaceList;        //create

        /// <summary>
        /// ページモードの印字領域の幅を一時保持する。
        /// </summary>
        protected int m_iCopyPageModeWidth;        //create

        /// <summary>
        /// ページモードの印字領域の高さを一時保持する。
        /// </summary>
        protected int m_iCopyPageModeHeight;        //create

        /// <summary>
        /// 現在の行の総改行幅をドット単位で一時保持する。
        /// </summary>
        protected int m_iCopyFeedValue;        //create

        /// <summary>
        /// 現在のカーソルの横方向位置をドット単位で一時保持する。
        /// </summary>
        protected int m_iCopyWidthCursor;        //create

        /// <summary>
        /// 現在の横方向文字位置を一時保持する。
        /// </summary>
        protected int m_iCopyCursorPosition;        //create

        /// <summary>
        /// 現在のカーソルの縦方向位置をドット単位で一時保持する。
        /// </summary>
        protected int m_iCopyHeightCursor;        //create

        /// <summary>
        /// ベースラインから最初の行の各文字の上端までの印字方向の距離をドット単位で一時保持する。
        /// </summary>
        protected int m_iCopyAboveBaseLineDots;        //create

        /// <summary>
        /// 現在の行の最大文字高さをドット単位で一時保持する。
        /// </summary>
        protected int m_iCopyMaxCharHeightDots;        //create

        /// <summary>
        /// 現在の行の下線高さをドット単位で一時保持する。
        /// </summary>
        protected int m_iCopyUnderLineDots;        //create

        /// <summary>
        /// 印字方向を一時保持する。
        /// </summary>
        protected int m_iCopyPrintDirection;        //create

        /// <summary>
        /// 現在印字中の文字の幅を保持する。
        /// </summary>
        protected int m_iCurrentFontWidth;

        /// <summary>
        /// 現在印字中の文字の高さを保持する。
        /// </summary>
        protected int m_iCurrentFontHeight;

        /// <summary>
        /// 現在印字中の文字の単位を保持する。
        /// </summary>
        protected int m_iCurrentFontUnit;

        /// <summary>
        /// 現在のベースライン位置をドット単位で保持する。
        /// </summary>
        protected int m_iCurrentBaseLine;

        /// <summary>
        /// 印字要求の最初の行かを保持する。
        /// </summary>
        protected bool m_bFirstLine;

        /// <summary>
        /// ベースラインから現在の行の各文字の上端までの印字方向の距離をドット単位で保持する。
        /// </summary>
        protected int m_iAboveBaseLineDots = 21;        //create

        /// <summary>
        ///  ベースラインから現在の行の各文字の下端までの印字方向の距離をドット単位で保持する。
        /// </summary>
        protected int m_iBelowBaseLineDots = 3;        //create

        /// <summary>
        /// 文字の拡大サイズを保持する。
        /// </summary>
        protected int[] m_aiFontSize = new int[] { 1, 1 };     // create

        /// <summary>
        /// \x1b|Nの取り消しコマンドを保持する。
        /// </summary>
        protected const string ESC_BOLD_CANCEL         = "!bC";        //!< 太字 取り消しコマンド
        /// <summary>
        /// These cancel strings are matched right after the ESC| prefix in CheckESC, and each
        /// string's Length is added to the count of consumed characters, so editing one of them
        /// also changes how far the caller skips ahead in the text.
        /// </summary>
        protected const string ESC_ITALIC_CANCEL       = "!iC";       //!< 斜体 取り消しコマンド
        protected const string ESC_REVERSE_VIDEO_CANCEL  = "!rvC";       //!< 反転 取り消しコマンド
        protected const string ESC_SUBSCRIPT_CANCEL    = "!tbC";     //!< 下付 取り消しコマンド
        protected const string ESC_SUPERSCRIPT_CANCEL  = "!tpC";     //!< 上付 取り消しコマンド
        /// <summary>
        /// \x1b|1Nの取り消しコマンドの作成有無を保持する。
        /// </summary>
        protected bool m_bEmphasis;

        /// <summary>
        /// 印字方向を保持する。
        /// </summary>
        /// <value>
        ///     1:    Left
        ///     2:    90Right
        ///     3:    180Right
        ///     4:    90Left
        /// </value>
        protected int m_iDirection = -1;

        /// <summary>
        /// 印字方向を保持する。
        /// </summary>
        /// <value>
        ///     1:    Left
        ///     2:    90Right
        ///     3:    180Right
        ///     4:    90Left
        /// </value>
        protected int m_iDirectionOld = -1;

        /// <summary>
        /// \x1b|Nの装飾コマンド(ストライクスルー、高さ2倍)を制御する。
        /// </summary>
        protected ESC_StrikeThrough m_objESCStrikeThrough = new ESC_StrikeThrough();
		#endregion

		#region 各種オブジェクト
		/// <summary>
		/// プリンタデバイスの基本機能を表す構造体を保持する。
		/// </summary>
		protected DeviceCapabilityStruct m_objDeviceCapabilityStruct;

		/// <summary>
		/// プリンタ制御で共通に使用するプロパティクラスを保持する。
		/// </summary>
		protected PrinterCommonProperties m_objPrinterCommonProperties;

		/// <summary>
		/// 各プリンタモデルのコマンド生成クラスを保持する。
		/// </summary>
		protected BaseCommandCreator m_objCommandCreator;

		/// <summary>
		/// StartSetting発行の設定プロパティクラスを保持する。
		/// </summary>
		protected BasePrinterSetting m_objStartPrinterSetting;

		/// <summary>
		/// [P]以外のコマンド処理により変更する設定プロパティクラスを保持する。
		/// </summary>
		protected BasePrinterSetting m_objCurrentPrinterSetting;

		/// <summary>
		/// 図形設定・印刷を行うインスタンスを保持する。
		/// </summary>
		protected BaseSetBitmap m_objSetBitmap;

		/// <summary>
		/// スマート共通クラスのインスタンスを保持する。
		/// </summary>
        protected CommonPrinterService m_objCommonPrinterService;

		/// <summary>
		/// 統計情報を保持する。
		/// </summary>
		protected StatisticsPrintStruct m_objPrintStruct;

		/// <summary>
		/// 印字実行用のパケットリストを保持する。
		/// </summary>
		protected ArrayList m_listPageModeData;

		/// <summary>
		/// 印字実行用のbyte配列バッファを保持する。
		/// </summary>
		protected ByteArray m_objBufferData;

		/// <summary>
		/// 印字実行用のパケットリストの一時保存領域を保持する。
		/// </summary>
		protected ArrayList m_listCopyPageModeData;

		/// <summary>
		/// 印字実行用のbyte配列バッファの一時保存領域を保持する。
		/// </summary>
		protected ByteArray m_objCopyBufferData;
		#endregion

		#region ESC|装飾状態
		// 注意：下記の３つの状態を正しく保持できる式である。
		// 変更するときはよく考慮すること！

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeBold;         //!< 太字装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeItalic;       //!< 斜体装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeReverse;      //!< 反転装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeFontSize;     //!< サイズ装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeAlignment;    //!< アライメント装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeUnderline;    //!< 下線装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeCustomColor;  //!< 可変色装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeRGBColor;     //!< 拡張可変色装飾用

		/// <summary>
		/// ESC|の装飾状態を記録するための変数を保持する。
		/// </summary>
		protected byte[] m_abyAttributeShading;      //!< 網掛け装飾用

		/// <summary>
		/// ESCが改行かを記録するための変数を保持する。
		/// </summary>
		protected bool m_bESC_LineFeed;      //!< すでにESCが改行していたか判定(ESC|cAで有効)
		#endregion

		#region コンストラクタ
		/// <summary>
		/// <para>コンストラクタ。</para>
		/// </summary>
		public CommonPageModeArea()
		{
            // ----------<属性の初期化>----------
            m_iColor = ColorConst.PTR_AC_BLACK;
            // -1 marks plain alignment: while it holds, AppendPrintData starts the width cursor at
            // the horizontal position and CRLF places the first line there.
            // ResetCharacterAttributes later replaces it with PTR_BC_LEFT, and
            // CreateNormalCommand(false) sets -1 again.
            m_iAlignment = -1;

            // ----------<各インスタンスの生成>----------
            m_listPageModeData = new ArrayList();
			// The current-line buffer, the committed packet list and their snapshot copies exist
			// from construction, so the Append and Flush methods use them without null checks;
			// later code swaps in fresh instances instead of keeping the old ones.
			m_objBufferData = new ByteArray();
            m_listCopyPageModeData = new ArrayList();
            m_objCopyBufferData = new ByteArray();
		}

		/// <summary>
		/// <para>ESCコマンドよりビットマップを制御するためのインスタンスを設定する。</para>
		/// </summary>
		/// <param name="objSetBitmap">ビットマップ印刷を行うインスタンス。</param>
		/// <exception cref="UposException">
		/// <para>引数がnullだった場合にスローされる。</para>
		///     ErrorCode.E_FAILURE : 引数がnullだった場合 <br />
		/// </exception>
		public virtual void SetImageInstance(BaseSetBitmap objSetBitmap)
		{
            // The bitmap instance is read by CreateBitmapCommand when an ESC|nB sequence appears
            // inside appended text, so it has to be set before such text arrives.
            if (objSetBitmap == null)
            {
                throw new SmartException(1004, "objSetBitmap");
            }
            m_objSetBitmap = objSetBitmap;
		}

		/// <summary>
		/// <para>制御用インスタンスのプロパティを設定する。</para>
		/// </summary>
		/// <param name="objCommonPrinterService">スマート共通メソッドを扱うインスタンス。</param>
		/// <exception cref="UposException">
		/// <para>引数がnullだった場合にスローされる。</para>
		///     ErrorCode.E_FAILURE : 引数がnullだった場合 <br />
		/// </exception>
		public virtual void SetPrinterService(CommonPrinterService objCommonPrinterService)
		{
            // The printer service is used by CreateBarCodeCommand to set the symbology, build the
            // barcode creator and convert the data of an embedded ESC|nR barcode.
            if (objCommonPrinterService == null)
            {
                throw new SmartException(1004, "objCommonPrinterService");
            }
			m_objCommonPrinterService = objCommonPrinterService;
		}

		/// <summary>
		/// <para>印字装置のデバイス特性プロパティを設定する。</para>
		/// </summary>
		/// <param name="objDeviceCapabilityStruct">プリンタデバイスの基本機能。</param>
		/// <exception cref="UposException">
		/// <para>引数がnullだった場合にスローされる。</para>
		///     ErrorCode.E_FAILURE : 引数がnullだった場合 <br />
		/// </exception>
		public virtual void SetDeviceCapability(DeviceCapabilityStruct objDeviceCapabilityStruct)
		{
            if (objDeviceCapabilityStruct == null)
            {
                throw new SmartException(1004, "objDeviceCapability");
            }
            m_objDeviceCapabilityStruct = objDeviceCapabilityStruct;

			// ベースラインをStationから取得する
			if (m_objStartPrinterSetting != null)
			{
                // Baseline dots are loaded here only when the start setting already exists;
                // SetStartSetting does the same when the capability came first, so the two setters
                // work in either order.
                m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
			}
		}

		/// <summary>
		/// <para>印字装置のデータを作る為のインスタンスを設定する。</para>
		/// </summary>
		/// <param name="objCommandCreator">プリンタ制御コマンド生成クラス。</param>
		/// <exception cref="UposException">
		/// <para>引数がnullだった場合にスローされる。</para>
		///     ErrorCode.E_FAILURE : 引数がnullだった場合 <br />
		/// </exception>
		public virtual void SetCommandCreator(BaseCommandCreator objCommandCreator)
		{
            if (objCommandCreator == null)
            {
                throw new SmartException(1004, "objCommandCreator");
            }
            // The command creator is dereferenced without checks by GetPageModeData, CRLF and most
            // Create methods, so it is needed before any data is appended or read.
            m_objCommandCreator = objCommandCreator;
		}

		/// <summary>
		/// <para>ページモードとしてサポートするステーションを取得する。</para>
		/// </summary>
		/// <returns>
		/// サポートするステーション   PTR_S_RECEIPT：レシート<br />
		///                                        PTR_S_SLIP  ：スリップ<br />
		///                                        PTR_S_JOURNAL：ジャーナル<br />
		/// </returns>
		public virtual int GetPageModeStation()
		{
			// Returns the station stored by InitializePageMode; CRLF and InitializePositionSetting
			// use it for baseline lookups, while text layout uses the station of the current
			// setting.
			return m_iStationIndex;
		}

		/// <summary>
		/// <para>印字データの印字方向を取得する。</para>
		/// </summary>
		/// <returns>印字データの印字方向。</returns>
		public virtual int GetPrintDirection()
		{
			return m_iDirection;
		}

		/// <summary>
		/// <para>印字データを印字する方向を設定する。</para>
		/// </summary>
		/// <param name="iDirection">印字データの印字方向。</param>
		public virtual void SetPrintDirection(int iDirection)
		{
            // The previous value is kept so CreatePrintDirectionCommand can skip the direction
            // command when nothing changed; the comparison only sees the value from before the
            // most recent call.
            m_iDirectionOld = m_iDirection;
			m_iDirection = iDirection;
		}

		/// <summary>
		/// <para>ページモード印字領域の水平位置を取得する。</para>
		/// </summary>
		/// <returns>ページモード印字領域の水平位置。</returns>
		public virtual int GetHorizontalPosition()
		{
			return m_iHorizontalPosition;
		}

		/// <summary>
		/// <para>ページモード印字領域のX座標を設定する。</para>
		/// </summary>
		/// <param name="iPosition">水平開始位置。</param>
        public virtual void SetHorizontalPosition(int iPosition)
		{
			m_iHorizontalPosition = iPosition;
		}

		/// <summary>
		/// <para>ページモード印字領域の垂直位置を取得する。</para>
		/// </summary>
		/// <returns>ページモード印字領域の垂直位置。</returns>
		public virtual int GetVerticalPosition()
		{
			return m_iVerticalPosition;
		}

		/// <summary>
		/// <para>ページモード印字領域のY座標を設定する。</para>
		/// </summary>
		/// <param name="iPosition">垂直開始位置。</param>
		public virtual void SetVerticalPosition(int iPosition)
		{
			m_iVerticalPosition = iPosition;
		}

		/// <summary>
		/// <para>ページモード印字領域を取得する。</para>
		/// </summary>
		/// <returns>ページモードの印字領域。</returns>
		public virtual Rectangle GetPageModeArea()
		{
            // The area is returned as stored; the width and height swap for 90-degree directions
            // happens only where the area is used for layout.
            return new Rectangle
            {
                X = m_iPageModePrintAreaX,
                Y = m_iPageModePrintAreaY,
                Width = m_iPageModePrintAreaWidth,
                Height = m_iPageModePrintAreaHeight
            };
		}

		/// <summary>
		/// <para>ページモード印字領域を設定する。</para>
		/// </summary>
		/// <param name="objArea">ページモードの印字領域。</param>
        public virtual void SetPageModeArea(Rectangle objArea)
		{
            if (objArea == null)
            {
                return;
            }
			// The values are kept as given: GetPageModeData sends them through
			// GetCommandPageModePrintArea, and the layout code compares its cursors against them
			// after swapping for rotated directions.
			m_iPageModePrintAreaX = objArea.X;
			m_iPageModePrintAreaY = objArea.Y;
            m_iPageModePrintAreaWidth = objArea.Width;
			m_iPageModePrintAreaHeight = objArea.Height;
		}

		/// <summary>
		/// <para>アプリケーションに記録されているコマンドを取得する。</para>
		/// </summary>
		/// <returns>ページモードの印字データ。</returns>
		public virtual byte[] GetPageModeData()
		{
			// Output order is the print-area command, an optional bold command for emphasis, every
			// committed line packet in the order it was added, and finally an optional filler
			// sequence.
			ByteArray objAllPageModeData = new ByteArray();
            int iStationIndex = m_iStationIndex;

			objAllPageModeData.Append
			(
                m_objCommandCreator.GetCommandPageModePrintArea
                (
                    new Rectangle() 
                    { 
                        X = m_iPageModePrintAreaX,
                        Y = m_iPageModePrintAreaY, 
                        Width = m_iPageModePrintAreaWidth,
                        Height = m_iPageModePrintAreaHeight
                    })
			);

			// 強調文字指定がされている場合
			if (m_bEmphasis == true)
			{
				// Emphasis reads the font index from the current setting, which is assigned only
				// when a first Append call has run SetPrintSetting.
				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();

				objAllPageModeData.Append
				(
                    m_objCommandCreator.GetCommandBold(iFontIndex, true, 0, 0, 0, iStationIndex)
				);
			}

			if (m_listPageModeData.Count != 0)
			{
				for (int i = 0; i < m_listPageModeData.Count; i++)
				{
					object objDataStoreBuffer = m_listPageModeData[i];

                    // Only ByteArray entries are copied; CRLF and the Append paths add ByteArray
                    // packets, so any other object in the list contributes nothing.
                    if (objDataStoreBuffer is ByteArray)
                    {
                        objAllPageModeData.Append(((ByteArray)objDataStoreBuffer).GetBytes());
                    }
				}
			}

			// 文字が印字されていない場合は、方向を変えて元に戻す。
			if (m_objPrintStruct == null || m_objPrintStruct.GetCharPrintedCount() == 0)
			{
				// When no character was counted (statistics absent, or reset by
				// GetStatisticsPrintStruct), fonts are scanned from index 0 for one with the
				// default width and height; the scan ends at the first null entry.
				int i = 0;
                int iCheckWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStationIndex);
                int iCheckHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStationIndex);
				CharacterInformationStruct objFont;
				bool blFlag = false;

				do
				{
                    objFont = m_objDeviceCapabilityStruct.GetFontInfo(i, iStationIndex);
					if (objFont != null && objFont.GetWidth() == iCheckWidth && objFont.GetHeight() == iCheckHeight)
					{
						blFlag = true;
						break;
					}
					i++;
				} while (objFont != null);

				// Without a font of the default size, the page is returned without the filler
				// sequence of direction change, single space byte and direction change back.
				if (blFlag)
				{
                    ByteArray objModeBuf = new ByteArray();
					objModeBuf.Append(m_objCommandCreator.GetCommandPageModePrintDirection(2));			// '90Rightと指定し、
					objModeBuf.Append(32);														// 1行印字する
					objModeBuf.Append(m_objCommandCreator.GetCommandPageModePrintDirection(1));			// '元のLeftに戻す
                    objAllPageModeData.Append(objModeBuf.GetBytes());
				}
			}

			// The list is not cleared here, so repeated calls return the same page until
			// FlushPageModeData runs.
			return objAllPageModeData.GetBytes();
		}

		/// <summary>
		/// <para>StartSetting発行時のプロパティクラスを取得する。</para>
		/// </summary>
		/// <returns>StartSetting発行時のプロパティクラス。</returns>
		public virtual BasePrinterSetting GetStartSetting()
		{
			return m_objStartPrinterSetting;
		}

		/// <summary>
		/// <para>StartSetting発行時のプロパティクラスを設定する。</para>
		/// </summary>
		/// <param name="objPrinterSetting">StartSetting発行時のプロパティクラス。</param>
		public virtual void SetStartSetting(BasePrinterSetting objPrinterSetting)
		{
			// Replacing the start setting also replaces the statistics object below, so counts
			// gathered under the previous setting are dropped.
			m_objStartPrinterSetting = objPrinterSetting;

            // ベースラインをDeviceCapabilityStructから取得する。
            if (m_objDeviceCapabilityStruct != null)
            {
                // The baseline is reloaded for the new station and the below-baseline extent
                // cleared, which matches the state InitializeLineSetting gives a fresh line.
                m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_objStartPrinterSetting.GetStation());
                m_iBelowBaseLineDots = 0;
            }

			if (m_objStartPrinterSetting != null)
			{
				int iStation = m_objStartPrinterSetting.GetStation();
				m_objPrintStruct = new StatisticsPrintStruct(iStation);
			}
		}

		/// <summary>
		/// <para>[P]以外のコマンド処理により変更するプロパティクラスを取得する。</para>
		/// </summary>
		/// <returns>[P]以外のコマンド処理により変更するプロパティクラス。</returns>
		public virtual BasePrinterSetting GetPrintSetting()
		{
			return m_objCurrentPrinterSetting;
		}

		/// <summary>
		/// <para>統計情報を取得する。</para>
		/// </summary>
		/// <remarks>
		/// <para>ジャーナル、レシート(スリップ)印字の統計情報を取得する。ないときは、null。</para>
		/// <para>取得したあと統計情報を0に戻します。</para>
		/// </remarks>
		/// <returns>統計情報。</returns>
		public virtual StatisticsPrintStruct GetStatisticsPrintStruct()
		{
			if (m_objPrintStruct == null) return null;
			// A copy is handed out and the live counters are reset, so each call returns only the
			// counts gathered since the previous call.
			StatisticsPrintStruct objPrintStruct = (StatisticsPrintStruct)m_objPrintStruct.Clone();
			m_objPrintStruct.ResetCountData();
			return objPrintStruct;
		}

		/// <summary>
		/// <para>強調モードの指定を行う。</para>
		/// </summary>
		/// <param name="iEmphasis">強調モード指定。</param>
		/// <remarks>
		/// <para>UposExceptionはスローしない。</para>
		/// </remarks>
		public virtual void SetEmphasis(int iEmphasis)
		{
            // Only PTR_EM_TRUE enables emphasis; any other value turns it off. The flag is read
            // when GetPageModeData builds the page.
            if (iEmphasis == PTR_EM.PTR_EM_TRUE)
            {
                m_bEmphasis = true;
            }
            else
            {
                m_bEmphasis = false;
            }
		}
		#endregion

		#region 各種設定メソッド（PrintSetting）
		/// <summary>
		/// <para>印字データを印字する上で設定を行う為にプリンタ設定クラスを設定する。</para>
		/// </summary>
		/// <param name="objPrinterSetting">印字データを印字する設定情報。</param>
		protected virtual void SetPrintSetting(BasePrinterSetting objPrinterSetting)
		{
            // Changed properties are collected as a bit mask and turned into commands; the mask
            // stays 0 when nothing differs, and then no command is written.
            long lChanged = 0;

            if (m_objCurrentPrinterSetting == null)
            {
                // On the first call the new setting is compared with the start setting, so
                // SetStartSetting is needed before any Append call; properties reported as
                // independent are always added to the mask on this first call.
                lChanged = m_objStartPrinterSetting.CompareProperties(objPrinterSetting);

                // ----------<ESCコマンドの印字データの作成フラグが変更されているか確認>----------
                lChanged |= objPrinterSetting.GetIndependentProperties();

                m_objCurrentPrinterSetting = objPrinterSetting;
            }
            else
            {
                lChanged = m_objCurrentPrinterSetting.CompareProperties(objPrinterSetting);

                // The ESC|1C inclusion flag and the running image transfer size are read from the
                // old object and carried into the new one, so replacing the setting object does
                // not reset them.
                int iChangeEsc = m_objCurrentPrinterSetting.GetIncludeEscSequence();

                // ----------<ビットマップ転送可能バッファサイズ更新>----------
                int iSimageSize = m_objCurrentPrinterSetting.GetTransmitImageSize();
                // Adds the image transfer size already used to the new setting, so the running
                // total is kept when the setting object is replaced; the same object keeps it.
                if (!Object.ReferenceEquals(objPrinterSetting, m_objCurrentPrinterSetting))
                {
                    // AppendBitmapData and AppendBitmapDataImpl both pass the same object, so the
                    // reference check keeps the second call from adding the size to itself.
                    objPrinterSetting.IncrementTransmitImageSize(iSimageSize);
                }

                m_objCurrentPrinterSetting = objPrinterSetting;

				// ----------<ESC|1Cを含むかの設定を引き継ぐ>----------
                m_objCurrentPrinterSetting.SetIncludeEscSequence(iChangeEsc);
            }

            // The change commands go into the current line buffer before any text of the request,
            // so CRLF sends them ahead of that text when it commits the line.
            if (lChanged != 0)
            {
                m_objBufferData.Append(m_objCommandCreator.GetAppendedCommand(lChanged, objPrinterSetting));
            }
		}
		#endregion

		/// <summary>
		/// ページモードの印字データ（PrintingAreaを除く）を初期化する。<br />
		/// 全てのプロパティの状態は保持する。<br />
		/// </summary>
		/// <param name="iStationIndex">初期化したいページモードステーション。</param>
		/// <param name="objArea">ページモードの印字領域。</param>
		/// <param name="iDensity">印字の初期化密度。</param>
		public virtual void InitializePageMode(int iStationIndex, Size objArea, int iDensity)
		{
            if (objArea == null)
            {
                return;
            }
			// Only the station, page size and density are stored; buffered data, cursors and the
			// print area are left untouched. The density decides later whether widths are doubled.
			m_iStationIndex = iStationIndex;
			m_iPageModeWidth = objArea.Width;
			m_iPageModeHeight = objArea.Height;
			m_iDensity = iDensity;
		}

		/// <summary>
		/// ページモードに印字要求データを蓄積する。<br />
		/// </summary>
		/// <param name="strData">印字要求データ。</param>
		/// <param name="objPrinterSetting">現在の設定を持つプロパティクラス。</param>
		/// <param name="objPrinterCommonProperties">現在の設定を持つプロパティクラス。</param>
		public virtual void AppendPrintData(string strData, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (strData == null)
			{
				throw new SmartException(1004, "strData");
			}

			if (objPrinterSetting == null)
			{
				throw new SmartException(1004, "objPrinterSetting");
			}

			if (objPrinterCommonProperties == null)
			{
				throw new SmartException(1004, "objPrinterCommonProperties");
			}

			// An empty string returns before the setting is applied, so it emits no setting
			// commands and leaves all state as it was, while null arguments throw.
			if (strData.Equals(""))
			{
				return;
			}
			SetPrintSetting(objPrinterSetting);
			// For the slip station the selection from GetSlipSelection is used for font, baseline
			// and kanji lookups for the rest of this request.
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// スリップの設定はSlipSelectionで行う。
			if (iStation == PTR_S.PTR_S_SLIP) iStation = m_objCurrentPrinterSetting.GetSlipSelection();

			// Cursors restart at 0 for every request and the configured positions are applied
			// afterwards, so each request starts at the horizontal and vertical position rather
			// than where the previous request ended.
			InitializePositionSetting();
			InitializeLineSetting();

			m_objPrinterCommonProperties = objPrinterCommonProperties;

			// ベースラインの設定をDeviceCapabilityStructから取得する。
            m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);

			int iPageModePrintAreaWidth   = 0;
			int iPageModePrintAreaHeight  = 0;

			// For 90-degree directions the area is swapped so that width always means the length
			// along a printed line and height the length across lines. An unset direction leaves
			// both at 0.
			if (m_iDirection == PTR_PM.PTR_PM_LEFT ||
				m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
			{
                iPageModePrintAreaWidth = m_iPageModePrintAreaWidth;
                iPageModePrintAreaHeight = m_iPageModePrintAreaHeight;
			}
            else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
                m_iDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModePrintAreaWidth = m_iPageModePrintAreaHeight;
				iPageModePrintAreaHeight = m_iPageModePrintAreaWidth;
			}

			int iCheckForSubStr = -1;
			// Character and kanji metrics come from the device capability for the font index of
			// the current setting on the resolved station.
			int iLineSpacing = m_objCurrentPrinterSetting.GetLineSpacing();
            int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
            CharacterInformationStruct objFontInfo;
            objFontInfo = m_objDeviceCapabilityStruct.GetFontInfo(iFontIndex, iStation);
            int iFontWidth = objFontInfo.GetWidth();
            int iFontHeight = objFontInfo.GetHeight();
            int iFontUnit = objFontInfo.GetUnit();

            int iKanjiWidth = objFontInfo.GetKanjiWidth();
            int iKanjiHeight = objFontInfo.GetKanjiHeight();
            int iKanjiUnit = objFontInfo.GetKanjiUnit();

			// Only plain alignment (-1) starts the line at the horizontal position; with other
			// alignments the cursor stays 0 and CreateHorizontalPositionCommand places the line
			// from its width.
			if (m_iAlignment == -1)
			{
				m_iWidthCursor = m_iHorizontalPosition;
			}

			m_iHeightCursor = m_iVerticalPosition;
			// The vertical position offsets both the height cursor and the running baseline, so
			// overflow checks count from where this request starts in the area.
			m_iCurrentBaseLine = m_iCurrentBaseLine + m_iVerticalPosition;

			// In double density the area width, the cursor and font widths whose unit is 0 are
			// doubled so they stay comparable; heights are not doubled. Example: area 256 and a
			// 12-dot font become 512 and 24.
			if (m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_DOUBLE)
			{
				iPageModePrintAreaWidth *= 2;
				m_iWidthCursor *= 2;

                if (iFontUnit == 0)
				{
					iFontWidth *= 2;
				}

				if (iKanjiUnit == 0)
				{
					iKanjiWidth *= 2;
				}
			}

			// The first line of a request makes CRLF emit the direction and vertical position
			// commands; CRLF clears this flag once that line is closed.
			m_bFirstLine = true;
            m_iCurrentFontWidth = 0;
            m_iCurrentFontHeight = 0;
            m_iCurrentFontUnit = 0;

			int iLines = 0;
			int iCharCount = 0;

			try
			{
				//セーブポイント格納
				SavePageModeData();

                // The buffer receives the code page index of the current character set before any
                // text of this request is appended to it.
                m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

				// 装飾属性をリセットする
				ResetCharacterAttributes();

				// Logo escapes are replaced before scanning, so the loop below processes the logo
				// content like any other input.
				string strConvertData = AppendLogo(strData);

				int iDataLength = strConvertData.Length;

				// iCheckForSubStr holds the index where the current run of plain characters began,
				// or -1 when none is pending; before each control character, tab, escape or wrap,
				// AppendActualStringData writes the run up to i and resets it.
				for (int i = 0; i < iDataLength; i++)
				{
					char cOneOffset = strConvertData[i];

					if (cOneOffset == '\n')
					{
						iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
						// The height check uses the full line spacing; only an empty line (width
						// cursor 0) advances the height cursor here, since the first printable
						// character of a line already added the line height. Example: spacing 30,
						// cursor 60, area 100 gives 90, which fits.
						if (m_iHeightCursor + iLineSpacing <= iPageModePrintAreaHeight)
						{
							if (m_iWidthCursor == 0)
							{
								m_iHeightCursor += iLineSpacing;
							}
							iLines++;
						}
						CRLF(m_objCurrentPrinterSetting.GetLineSpacing());

						// A CR right after LF is consumed with it, so \n\r gives a single line
						// break.
						if (i < iDataLength - 1)
						{
							if (strConvertData[i + 1] == '\r')
							{
								i++;
							}
						}
					}
					else if (cOneOffset == '\r')
					{
						// A bare CR ends a line that has content; an empty line or a CR followed
						// by LF does nothing here and leaves the break to the LF.
						iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);

						if (m_iWidthCursor != 0 
							&& (i >= iDataLength - 1 || strConvertData[i + 1] != '\n'))			//"\r\n"の場合、2行改行しない
						{
							// With a minimum line spacing of 0 the line closes without a feed;
							// otherwise a full line-spacing feed is used, but only when it fits
							// strictly inside the area.
							int iLineSpacingMin = m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation);
                            if (iLineSpacingMin == 0)
							{
								CRLF(0);
							}
							else
							{
								if (m_iHeightCursor + iLineSpacing < iPageModePrintAreaHeight)
								{
									CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
									m_iHeightCursor += m_objCurrentPrinterSetting.GetLineSpacing();
									iLines++;
								}
							}
						}
					}
					else if (cOneOffset == '\t')
					{
						// Tab stops lie every eight default-width characters from the start of the
						// line. Example: default width 12 at normal density gives stops every 96
						// dots; cursor 100 moves to (100 + 96) / 96 * 96 = 192, and a cursor
						// exactly on 96 also moves on to 192.
						int iDefaultFontWidth = m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation);
						int iDefaultFontHeight = m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation);
						if (m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_DOUBLE)
						{
							iDefaultFontWidth *= 2;
						}
						int iExpansionWidth = iDefaultFontWidth * 8;									//拡張水平タブ位置

						int iNextExpansionWidth = (m_iWidthCursor + iExpansionWidth) / iExpansionWidth * iExpansionWidth;

						// A tab past the line width ends the line; the cursor is set to the full
						// width first, so right or center alignment places that line as if it were
						// full.
						if (iNextExpansionWidth > iPageModePrintAreaWidth)
						{
							m_iWidthCursor = iPageModePrintAreaWidth;
							iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
						}
						else if (m_iAlignment == -1)
						{
							// Under plain alignment the tab character is passed to the printer as
							// a raw byte, and the cursor moves to the tab stop.
							iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
							m_objBufferData.Append(cOneOffset);
							m_iWidthCursor = iNextExpansionWidth;
						}
						else
						{
							// With aligned text the tab is sent as spaces instead of a raw tab
							// byte. iInterval is the gap in default characters, e.g. (192 - 100) /
							// 12 = 7 spaces, with the remainder dropped by integer division.
							ByteArray objTabBuffer = new ByteArray();
							int iInterval = (iNextExpansionWidth - m_iWidthCursor) / iDefaultFontWidth;
							int iMatchFont;

                            CharacterInformationStruct objEscFont = null;
							iMatchFont = 0;
							// Fonts are scanned from index 0 until one has the default width and
							// height; reaching a null entry without a match throws, so aligned
							// text with a tab cannot be laid out on a device without such a font.
							do
							{
                                objEscFont = m_objDeviceCapabilityStruct.GetFontInfo(iMatchFont, iStation);
								if (objEscFont != null && m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation) == objEscFont.GetWidth() && iDefaultFontHeight == objEscFont.GetHeight())
								{
									break;
								}
								iMatchFont++;
							} while (objEscFont != null);
							if (objEscFont == null)
							{
                                throw new SmartException(-1, "Default font index was not found.");
							}
                            
							//フォントを設定する。
							int iCharacterSet = m_objCurrentPrinterSetting.GetCharacterSet();
							// The spaces are printed in the default font at 1x1 without bold or
							// underline; afterwards the current font, bold, underline and
							// magnification are sent again.
							objTabBuffer.Append(m_objCommandCreator.GetCommandFont(
                                                    iMatchFont,
                                                    false,
                                                    0,
                                                    1 ,
                                                    1,
                                                    iCharacterSet,
											        iStation));
							//反転解除
							bool blReverse = m_bReverseVideo;
							// Reverse video is switched off around the spaces and back on
							// afterwards, so the gap is not printed inverted.
							if (m_bReverseVideo)
							{
								objTabBuffer.Append(CreateReverseVideoCommand(false, true));
							}
							for (int j = 0; j < iInterval; j++)
							{
								objTabBuffer.Append(32);
							}
							//文字装飾を戻す
							objTabBuffer.Append(m_objCommandCreator.GetCommandFont(
										iFontIndex, 
										m_bBold, 
										m_iUnderLineThickness,
										m_aiFontSize[1], 
										m_aiFontSize[0], 
										iCharacterSet,
										iStation));
							if (blReverse)
							{
								objTabBuffer.Append(CreateReverseVideoCommand(true, true));
							}

							// The pending run is written before the tab buffer so the spaces
							// follow the preceding text.
							iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
							m_objBufferData.Append(objTabBuffer.GetBytes());
							m_iWidthCursor = iNextExpansionWidth;
						}
					}
					else if (strConvertData.Substring(i).StartsWith("\u001b|"))
					{
						// The sequence body starts two characters after i; CheckESC returns its
						// command bytes and reports through aiNextOffset how far i has to move.
						iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
						int[] aiNextOffset = new int[1];
						m_objBufferData.Append(CheckESC(strConvertData, i + 2, aiNextOffset));

						// aiNextOffset counts '|' plus the sequence characters, so after the
						// loop's own i++ scanning resumes just past the sequence. Example: for
						// \x1b|2C it is 3, moving i from ESC onto C. An unrecognized sequence
						// returns 1, so only ESC and '|' are skipped and the rest prints as text.
						i = i + aiNextOffset[0];

						//ESC|1Cを印字データとして扱う場合
						if( aiNextOffset[0] > 1 )
						{
							//ESC|1Cが含まれていることを記録する
							m_objCurrentPrinterSetting.SetIncludeEscSequence(PTR_EM.PTR_EM_TRUE);
						}
					}
					else if (cOneOffset > 31)
					{
						// Width and height here are font dots before magnification; m_aiFontSize
						// holds the width factor at index 0 and the height factor at index 1.
						int iCheckFontMagWidth = m_aiFontSize[0];
						int iCheckFontMagHeight = m_aiFontSize[1];
						int iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
						int iBelowBaseLine = 0;
						int iWidth = iFontWidth;
						int iHeight = iFontHeight;
						m_iCurrentFontWidth = iFontWidth;
						m_iCurrentFontHeight = iFontHeight;
						m_iCurrentFontUnit = iFontUnit;
												
						// The part of the glyph below the baseline is whatever height exceeds the
						// above-baseline distance. Example: a 24-dot font with 21 dots above gives
						// 3 below.
						if(iHeight > iAboveBaseLine)
						{
							iBelowBaseLine = iHeight - iAboveBaseLine;
						}

						// 装飾した漢字(全角)処理
						if (IsTwoByteChar(cOneOffset))
						{
							// 漢字フォントは未サポートなら次へすすむ
							if (m_objDeviceCapabilityStruct.GetKanjiFontNumber(iStation) <= 0)
							{
								// Two-byte characters are not measured or counted when the station
								// has no kanji font.
								continue;
							}

							// 漢字として処理を変える
							iAboveBaseLine = m_objCurrentPrinterSetting.GetCurrent2ByteCharAboveBaseLine();
                            iWidth = iKanjiWidth;
                            iHeight = iKanjiHeight;
							// The width and height used for layout come from the setting's current
							// two-byte size; the kanji font info only feeds the m_iCurrentFont
							// fields.
							iWidth = m_objCurrentPrinterSetting.GetCurrent2ByteCharWidth();
							iHeight = m_objCurrentPrinterSetting.GetCurrent2ByteCharHeight();
							m_iCurrentFontWidth = iKanjiWidth;
							m_iCurrentFontHeight = iKanjiHeight;
							m_iCurrentFontUnit = iKanjiUnit;

							if(iHeight > iAboveBaseLine)
							{
								iBelowBaseLine = iHeight - iAboveBaseLine;
							}

							// A zero above-baseline distance, width or height skips the character
							// without measuring it.
							if (iAboveBaseLine == 0 || iWidth == 0 || iHeight == 0)
							{
								continue;
							}
						}

						// 右端が限界を超え、次の行へ送りたい場合
						if (m_iWidthCursor + iWidth * iCheckFontMagWidth > iPageModePrintAreaWidth)
						{
							// ==== 印字とフィードを行って、次の行へ

							iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
							// When the character does not fit, the text before it is flushed and
							// the line closed; the character itself starts the next line, because
							// the run restarts at i further below. Example: area 512, cursor 500,
							// width 12 at 2x: 500 + 24 > 512 wraps.
							CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
							m_iWidthCursor = 0;
						}

						// 行の先頭の文字で行のベースラインを初期化する。
						if (m_iWidthCursor == 0)
						{
							// The first character of a line resets the baseline extents, and every
							// character then widens them to its magnified size, so a line's
							// extents are the maxima over its characters.
							m_iAboveBaseLineDots = iAboveBaseLine;
							m_iBelowBaseLineDots = iBelowBaseLine;
						}
						int iFontHeightDot = iHeight * iCheckFontMagHeight;						//文字の高さをドットで
						m_iAboveBaseLineDots = System.Math.Max(m_iAboveBaseLineDots, iAboveBaseLine * iCheckFontMagHeight);
						m_iBelowBaseLineDots = System.Math.Max(m_iBelowBaseLineDots, iBelowBaseLine * iCheckFontMagHeight);
						m_iMaxCharHeightDots = System.Math.Max(m_iMaxCharHeightDots, iFontHeightDot);
						// A taller character in mid-line grows the line: the extra height is added
						// to both the height cursor and the feed. Example: feed 30 and a
						// double-height 24-dot character give 48 - 30 = 18 more dots and a feed of
						// 48. Growth past the area height throws and ends the layout.
						if (m_iWidthCursor != 0 && m_iMaxCharHeightDots > m_iFeedValue)
						{
							int iExFeedValue = m_iMaxCharHeightDots - m_iFeedValue;		//増えた幅を用意しておいて

							if (m_iHeightCursor + iExFeedValue > iPageModePrintAreaHeight)
							{
								// 属性文字が領域外にはみ出してしまった場合
								throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                                    "The print data is sticking out of the valid print area.");
							}
								
							m_iHeightCursor += iExFeedValue;					// 現カーソルも伸ばす。

							// 伸びた幅の分m_iFeedValueを足しておく
							m_iFeedValue += iExFeedValue;
						}

						if (m_iWidthCursor == 0)
						{
							// The underline adds one dot more than its thickness to the line
							// height.
							if (m_iUnderLineThickness > 0)
							{
								m_iUnderLineDots = System.Math.Max(m_iUnderLineDots, m_iUnderLineThickness + 1);
							}
                            // The line takes the larger of glyph height plus underline and the
                            // line spacing.
                            int iHeightUnderLineDots = iFontHeightDot + m_iUnderLineDots;

							if (iLineSpacing > iHeightUnderLineDots)
							{
								iHeightUnderLineDots = iLineSpacing;
							}

							// The glyph and underline alone have to fit; if they fit but the full
							// spacing does not, the line advances only by glyph and underline.
							// Example: area 100, cursor 70, glyph 24, spacing 30 gives 94, and 70
							// + 30 = 100 is not over, so the cursor moves to 100; with cursor 80
							// the glyph reaches 104 and the request throws.
							if (m_iHeightCursor + (iFontHeightDot + m_iUnderLineDots) > iPageModePrintAreaHeight)
							{
								// 属性文字が領域外にはみ出してしまった場合
								throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                                    "The print data is sticking out of the valid print area.");
							}
							
							if (m_iHeightCursor + iHeightUnderLineDots > iPageModePrintAreaHeight)
							{
								m_iHeightCursor += iFontHeightDot + m_iUnderLineDots;	// つぎの行に送る量として加算する
								m_iFeedValue = iFontHeightDot + m_iUnderLineDots;
							}
							else
							{
								m_iHeightCursor += iHeightUnderLineDots;
								m_iFeedValue = iHeightUnderLineDots;
							}
						}

						// The cursor moves by the magnified width; m_iWidthCharCursor counts
						// characters on the line and tells the alignment and normal-mode commands
						// whether the line is empty.
						m_iWidthCursor += iWidth * iCheckFontMagWidth;

						m_iWidthCharCursor++;

						// Only visible ASCII from '!' to '~' and two-byte characters count as
						// printed characters; spaces and other printable codes are laid out but
						// not counted.
						if (cOneOffset >= '!' && cOneOffset <= '~')
						{
							iCharCount++;
						}
						else if (IsTwoByteChar(cOneOffset))
						{
							iCharCount++;
						}


						// A printable character starts a new run only when none is pending, so
						// consecutive characters are written later as one substring.
						if (iCheckForSubStr == -1)
						{
							iCheckForSubStr = i;
						}
					}
					else
					{
						// Control characters other than LF, CR and tab, including an ESC not
						// followed by '|', are written as raw bytes after the pending run.
						iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, i);
						m_objBufferData.Append(cOneOffset);
					}
				}

				// The last pending run is written up to the end of the string.
				iCheckForSubStr = AppendActualStringData(strConvertData, iCheckForSubStr, iDataLength);

				// 出力バッファにデータがあればCRLF処理
				if (m_objBufferData.GetBytes().Length != 0)
				{
					// Text left on the last line is closed with a normal line feed and counted as
					// one printed line.
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
					m_objPrintStruct.SetLinePrintedCount(1);
				}

				// The normal-mode command undoes decorations still active at the end of the
				// request, and the reset then clears the state fields.
				m_objBufferData.Append(CreateNormalCommand());
				
				// 装飾属性をリセットする
				ResetCharacterAttributes();

				// 出力バッファにデータがあればバッファに書き込み、バッファとカウンタをリセット
				if (m_objBufferData.GetBytes().Length != 0) 
				{
					// After CRLF the buffer holds only the reset commands; when there are any they
					// become their own packet, and this request's character and line-feed counts
					// are recorded at this point.
					m_listPageModeData.Add(m_objBufferData);
					m_objBufferData = new ByteArray();
                    m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
					m_objPrintStruct.SetCharPrintedCount(iCharCount);
					m_objPrintStruct.SetLineFeedCount(iLines);
				}
			}
			catch (PrinterCommandException)
			{
				// Exception発生時は、ここまでの印字データを確定させる。
				
				// 出力バッファにデータがあればCRLF処理
				if (m_objBufferData.GetBytes().Length != 0)
				{
					// An overflow keeps everything laid out so far: the partial line is closed,
					// decorations are reset and the result is committed as at a normal end, and
					// the exception does not reach the caller.
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
					m_objPrintStruct.SetLinePrintedCount(1);
				}

				m_objBufferData.Append(CreateNormalCommand());

                // 装飾属性をリセットする
				ResetCharacterAttributes();

				// 出力バッファにデータがあればバッファに書き込み、バッファとカウンタをリセット
				if (m_objBufferData.GetBytes().Length != 0) 
				{
					m_listPageModeData.Add(m_objBufferData);
					m_objBufferData = new ByteArray();
                    m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
					m_objPrintStruct.SetCharPrintedCount(iCharCount);
					m_objPrintStruct.SetLineFeedCount(iLines);
				}
			}
			finally
			{
				// The snapshot taken at the start is discarded however the request ends, so
				// UndoPageModeData cannot restore it afterwards.
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// ページモードにバーコードデータを蓄積する。<br />
		/// </summary>
		/// <param name="objBarcodeStruct">バーコードオブジェクト。</param>
		/// <param name="objPrinterSetting">現在の設定を保持したプロパティクラス。</param>
		/// <param name="objPrinterCommonProperties">現在の設定を持つプロパティクラス。</param>
		public virtual void AppendBarcodeData(BarCodeCommandStruct objBarcodeStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objBarcodeStruct == null)
			{
				throw new SmartException(1004, "objBarcodeStruct");
			}

			if (objPrinterSetting == null)
			{
				throw new SmartException(1004, "objPrinterSetting");
			}

			if (objPrinterCommonProperties == null)
			{
				throw new SmartException(1004, "objPrinterCommonProperties");
			}

			// SetPrintSetting runs before the range checks, so its change commands stay in the
			// buffer even when the barcode is rejected.
			SetPrintSetting(objPrinterSetting);
			int iStation = m_objCurrentPrinterSetting.GetStation();

			InitializePositionSetting();
			InitializeLineSetting();

			// The properties are cloned here, while AppendPrintData keeps the caller's instance.
			m_objPrinterCommonProperties = (PrinterCommonProperties) objPrinterCommonProperties.Clone();

			m_iWidthCursor = 0;

			int iPageModePrintAreaWidth = 0;
			int iPageModePrintAreaHeight = 0;
			int iSetBarcodePosition = 0;

			int iBarcodeWidth = objBarcodeStruct.GetWidth();
			int iAboveLine = objBarcodeStruct.GetAboveLine();
			int iBelowLine = objBarcodeStruct.GetBelowLine();
			int iBarcodeHeight = iAboveLine + iBelowLine;

			int iBarcodeAlignment = objBarcodeStruct.GetAlignment();

			try
			{
				// iBarcodePosition is the lower edge of the barcode from the top of the area,
				// checked against the area height below.
				int iBarcodePosition = m_iVerticalPosition + iBarcodeHeight;

				// iSetBarcodePosition is the right edge checked against the line width. Left
				// alignment adds the horizontal position, right and center check only the barcode
				// width, and a non-negative value is an offset handled as left. Example: offset
				// 100 with width 300 needs a line of at least 400.
				if (iBarcodeAlignment == PTR_BC_ALIGNMENT.PTR_BC_LEFT)
				{
					iSetBarcodePosition = m_iHorizontalPosition + iBarcodeWidth;
					// m_iAlignment and the width cursor are set so that CRLF's horizontal position
					// command aligns the barcode by its width.
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_LEFT;
					m_iWidthCursor = iBarcodeWidth;
				}
				else if (iBarcodeAlignment == PTR_BC_ALIGNMENT.PTR_BC_RIGHT)
				{
					iSetBarcodePosition = iBarcodeWidth;
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_RIGHT;
					m_iWidthCursor = iBarcodeWidth;
				}
				else if (iBarcodeAlignment == PTR_BC_ALIGNMENT.PTR_BC_CENTER)
				{
					iSetBarcodePosition = iBarcodeWidth;
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_CENTER;
					m_iWidthCursor = iBarcodeWidth;
				}
				else if (iBarcodeAlignment >= 0)
				{
					iSetBarcodePosition = iBarcodeAlignment + iBarcodeWidth;
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_LEFT;
					m_iWidthCursor = iBarcodeWidth;
				}
				else
				{
					throw new SmartException(1004, "Alignment");
				}

				if (m_iDirection == PTR_PM.PTR_PM_LEFT || 
					m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
				{
                    iPageModePrintAreaWidth = m_iPageModePrintAreaWidth;
                    iPageModePrintAreaHeight = m_iPageModePrintAreaHeight;
				}
                else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
                    m_iDirection == PTR_PM.PTR_PM_90_LEFT)
				{
					iPageModePrintAreaWidth = m_iPageModePrintAreaHeight;
					iPageModePrintAreaHeight = m_iPageModePrintAreaWidth;
				}
				else
				{
					// The direction has to be one of the four constants; the unset value -1 from
					// construction throws here.
					throw new SmartException(1004, "PageModePrintDirection");
				}



				// A barcode that does not fit throws PrinterCommandException, which the handler
				// below swallows, so none of the barcode is added.
				if (iSetBarcodePosition > iPageModePrintAreaWidth)
				{
					throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                        "The bar code width is sticking out from the valid print area.");
				}

				if (iBarcodePosition > iPageModePrintAreaHeight)
				{
					throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                        "The bar code height is sticking out from the valid print area.");
				}

				m_bFirstLine = true;

				// ステーションストライクスルー印字が有効の場合
				if (m_objESCStrikeThrough.GetStrikeThroughEnable())
				{
					// An active strike-through is closed first: its command is built from the
					// character table when the buffer is a UnicodeByteArray, and the recorded
					// decoration commands follow it.
					if (m_objBufferData is UnicodeByteArray)
					{
						m_objBufferData.Append( m_objESCStrikeThrough.GetStrikeThroughCommand( 
							((UnicodeByteArray)m_objBufferData).GetCharacterTable() ) );
					}
					// ストライクスルーの途中に装飾が存在するため
					m_objBufferData.Append(GetAttributeCommand());
				}
				// ステーションストライクスルー印字
				m_objESCStrikeThrough.Initialize();
				// The strike-through helper then restarts, seeded with the current decoration
				// commands, before the barcode bytes are appended.
				m_objESCStrikeThrough.AddStrikeThroughData( GetAttributeCommand() );

				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				
				m_objBufferData.Append(objBarcodeStruct.GetCommand());

				// Setting the above-baseline extent to the barcode part above its line makes CRLF
				// feed that part beyond the standard baseline before printing, and iBelowLine is
				// fed afterwards.
				m_iAboveBaseLineDots = iAboveLine;

				CRLF(iBelowLine);

				// 印字行総数＋バーコードの文字数
				m_objPrintStruct.SetCharPrintedCount
				( 
                    iBarcodeHeight,
					objBarcodeStruct.GetWidth(),
                    m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
                    m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
					m_objCurrentPrinterSetting.GetLineSpacing() 
				);
				m_objPrintStruct.SetBarCodePrintedCount(1);
			}
			catch (PrinterCommandException)
			{
				// 領域外の場合は印字データを追加しない。
			}
			finally
			{
				// The snapshot is cleared here too; when this runs from an ESC|nR sequence inside
				// AppendPrintData, that request's snapshot is cleared with it.
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// ページモードにビットマップデータを蓄積する。<br />
		/// </summary>
		/// <param name="objPageModeImageStruct">ビットマップを送信する為のデータクラス。</param>
		/// <param name="objPrinterSetting">現在の印字状態を持つプロパティクラス。</param>
		/// <param name="objPrinterCommonProperties">現在の設定を持つプロパティクラス。</param>
		public virtual void AppendBitmapData(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objPageModeImageStruct == null)
			{
				throw new SmartException(1004, "objPageModeImageStruct");
			}

			if (objPrinterSetting == null)
			{
				throw new SmartException(1004, "objPrinterSetting");
			}

			if (objPrinterCommonProperties == null)
			{
				throw new SmartException(1004, "objPrinterCommonProperties");
			}

			// SetPrintSetting is applied here and again in AppendBitmapDataImpl with the same
			// object.
			SetPrintSetting(objPrinterSetting);

			InitializePositionSetting();
			InitializeLineSetting();

			// The height cursor starts at the vertical position, and the first-line flag makes
			// CRLF send direction and vertical position for the image.
			m_iHeightCursor = m_iVerticalPosition;

			// 改行は何もしなかったことと同じ
			m_bFirstLine = true;	

			try
			{
                // Any PrinterCommandException is handled inside the implementation, so an image
                // that does not fit is left out without an error.
                AppendBitmapDataImpl(objPageModeImageStruct, objPrinterSetting, objPrinterCommonProperties);
			}
			finally
			{
				FlushSavedPageModeData();
			}
		}

		/// <summary>
		/// ページモードにビットマップデータを蓄積を実際に行う<br />
		/// </summary>
		/// <param name="objPageModeImageStruct">ビットマップを送信する為のデータクラス。</param>
		/// <param name="objPrinterSetting">現在の印字状態を持つプロパティクラス。</param>
		/// <param name="objPrinterCommonProperties">現在の設定を持つプロパティクラス。</param>
		protected virtual void AppendBitmapDataImpl(PageModeImageStruct objPageModeImageStruct, BasePrinterSetting objPrinterSetting, PrinterCommonProperties objPrinterCommonProperties)
		{
			if (objPageModeImageStruct == null)
			{
				throw new SmartException(1004, "objPageModeImageStruct");
			}

			if (objPrinterSetting == null)
			{
				throw new SmartException(1004, "objPrinterSetting");
			}

			if (objPrinterCommonProperties == null)
			{
				throw new SmartException(1004, "objPrinterCommonProperties");
			}

			try
			{
				// When called from CreateBitmapCommand during text layout, this works on the
				// current cursors of that request instead of resetting them.
				SetPrintSetting(objPrinterSetting);
				int iStation = m_objCurrentPrinterSetting.GetStation();

				m_objPrinterCommonProperties = (PrinterCommonProperties) objPrinterCommonProperties.Clone();

				int iPageModePrintAreaWidth = 0;
				int iPageModePrintAreaHeight = 0;
				if (m_iDirection == PTR_PM.PTR_PM_LEFT || 
					m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
				{
					iPageModePrintAreaWidth = m_iPageModePrintAreaWidth;
					iPageModePrintAreaHeight = m_iPageModePrintAreaHeight;
				}
                else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
                    m_iDirection == PTR_PM.PTR_PM_90_LEFT)
				{
					iPageModePrintAreaWidth = m_iPageModePrintAreaHeight;
					iPageModePrintAreaHeight = m_iPageModePrintAreaWidth;
				}

				int iCommandType = objPageModeImageStruct.GetCommandType();
				int iBitImageHeight = objPageModeImageStruct.GetDotHeight();
				int iBitImageWidth = objPageModeImageStruct.GetDotWidth();
                int iBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);	// ベースラインのドット数

				// Size checks use the rotated area; the width check ignores the width cursor
				// because the image is placed on a line of its own.
				if (iBitImageWidth > iPageModePrintAreaWidth)
				{
					// もともと印字できない場合
					throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                        "The bitmap width is sticking out from the valid print area.");
				}

				if (m_iHeightCursor + iBitImageHeight > iPageModePrintAreaHeight)
				{
					// 印字データの縦幅に印字画像の高さを加算した場合
					throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                        "The bitmap height is sticking out from the valid print area.");
				}

				// A line still in progress is closed first, so the image starts on a fresh line.
				if (m_iWidthCursor != 0)
				{
					//行がまだ終わっていない場合は改行する
					CRLF(m_objCurrentPrinterSetting.GetLineSpacing());
				}

				// The width cursor is set to the image width before CRLF runs, so right or center
				// alignment positions the image by its width.
				m_iWidthCursor = iBitImageWidth;

				// ステーションストライクスルー印字が有効の場合
				if (m_objESCStrikeThrough.GetStrikeThroughEnable())
				{
					if( m_objBufferData is UnicodeByteArray)
					{
						m_objBufferData.Append( m_objESCStrikeThrough.GetStrikeThroughCommand( 
							((UnicodeByteArray)m_objBufferData).GetCharacterTable() ) );
					}
					// ストライクスルーの途中に装飾が存在するため
					m_objBufferData.Append(GetAttributeCommand());
				}
				// ステーションストライクスルー印字
				m_objESCStrikeThrough.Initialize();
				m_objESCStrikeThrough.AddStrikeThroughData( GetAttributeCommand() );


				m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

				// The command type decides what is appended and how the feed is split; unlisted
				// types append nothing but still advance the height cursor by the image height.
				switch (iCommandType)
				{
					// NVイメージ印刷
					case 1:
                        byte [] abyPrintNvImageByteArray;
                        abyPrintNvImageByteArray = objPageModeImageStruct.GetPrintingCommand();
                        // For type 1 the command is appended only when longer than 3 bytes, and
                        // the feed afterwards uses the line-feed dots from the image struct.
                        if (abyPrintNvImageByteArray.Length > 3)
                        {
                            m_objBufferData.Append(abyPrintNvImageByteArray);
                        }

                        m_iAboveBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
						m_iAboveBaseLineDots = iBaseLine; //コマンドを送ってからは、設定値に戻る

						CRLF(objPageModeImageStruct.GetLineFeedDots());
						break;

					// イメージ印刷
					case 2:
					case 257:
					case 289:
					case 290:
					case 801:
					case 802:
						m_objBufferData.Append(objPageModeImageStruct.GetPrintingCommand());
						// For these types the whole image height sits above the baseline and the
						// baseline is fed afterwards, so with no below extent or underline the
						// total feed equals the image height. Example: image 100, baseline 21:
						// CRLF feeds 79 before and 21 after.
						m_iAboveBaseLineDots = iBitImageHeight;
						CRLF(iBaseLine);
						break;

					// ライン単位のイメージ印刷
					case 17:
					case 33:
					case 34:
						m_objBufferData.Append(objPageModeImageStruct.GetPrintingCommand());

                        int iMaxHeight = objPageModeImageStruct.GetLineFeedDots();
                        int iBaseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(iStation);
						// For line-based types the extent above the baseline is the larger of the
						// image's line-feed dots and the standard baseline.
						if (iMaxHeight > iBaseLineDots)
						{
							// 印字の高さと設定状態の文字高さを比較し、大きい方を指す
							m_iAboveBaseLineDots= iMaxHeight;
						}
						else
						{
							m_iAboveBaseLineDots= iBaseLineDots;
						}
						CRLF(iBaseLine);
						break;
				}
				/////////////////////////////////////////////
				//共通処理
				/////////////////////////////////////////////
				m_iHeightCursor += iBitImageHeight;		//	現行の行データ量
				// The height cursor grows by the image height for every type, and the width cursor
				// returns to 0 for the next line.
				m_iWidthCursor = 0;
			}
			catch (PrinterCommandException)
			{
				// 領域外の場合は印字データを追加しない。
			}
		}

		/// <summary>
		/// ページモードの印字データをフラッシュする。
		/// </summary>
		/// <remarks>
		/// <para>ライブラリで文字列を印字データとして記録したものを全てをクリアする。</para>
		/// </remarks>
		public virtual void FlushPageModeData()
		{
			// Flushing drops every committed packet, the current line and the statistics object;
			// GetPageModeData then sees no counts, and SetStartSetting creates statistics again.
			m_iWidthCursor = 0;
			m_iWidthCharCursor = 0;
			m_iHeightCursor = 0;
            // ---------<新規作成し直す>-----------
            m_objBufferData = null;
            m_objBufferData = new ByteArray();
            // ---------<新規作成し直す>-----------
            m_listPageModeData.Clear();
            m_listPageModeData = null;
            m_listPageModeData = new ArrayList();
			//1.3.2.0
			m_objPrintStruct = null;

			FlushSavedPageModeData();
		}

		/// <summary>
		/// 保存したページモードの印字情報をクリアする。
		/// </summary>
		protected virtual void FlushSavedPageModeData()
		{
            // Clears the snapshot taken by SavePageModeData; every Append path calls this when it
            // finishes.
            m_listCopyPageModeData.Clear();
            m_listCopyPageModeData = null;
            m_listCopyPageModeData = new ArrayList();

            m_objCopyBufferData = null;
            m_objCopyBufferData = new ByteArray(0);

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

		/// <summary>
		/// 改行処理を行う。
		/// </summary>
		/// <param name="iLineFeedDots">ラインフィード。</param>
		protected virtual void CRLF(int iLineFeedDots)
		{
            // Closes the current line: the buffered bytes are wrapped with positioning and feed
            // commands into one packet, the packet is committed, and the per-line state is reset
            // for the next line.
            ByteArray objCrlfCommand = new ByteArray();

            int iBaseLineAdjustForNewLine = 0;
			int iFullLineFeedDots = 0;
            int baseLineDots = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);
			int iStartHorizontalPosition = 0;			// 改行したとき、次の行の開始位置をセットするのに必要
            int iPageModePrintAreaHeight = 0;

            // The across-line length of the area, swapped for 90-degree directions as in the
            // layout code.
            if (m_iDirection == PTR_PM.PTR_PM_LEFT ||
                m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
			{
				iPageModePrintAreaHeight = m_iPageModePrintAreaHeight;
			}
            else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
                m_iDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModePrintAreaHeight = m_iPageModePrintAreaWidth;
			}

			/* Calculate a line feed value */
            if (m_iAboveBaseLineDots > baseLineDots)
			{
				// ベースラインより高い文字があれば、
				// その差分を改行量に加算する為の値とする。
                iBaseLineAdjustForNewLine = m_iAboveBaseLineDots - baseLineDots;
			}

			// iBaseLineAdjustForNewLine is how far the tallest glyph rises above the standard
			// baseline, e.g. 42 against 21 gives 21. A line whose raised baseline would pass the
			// area bottom is discarded: the baseline is pinned to the area height and the buffer
			// emptied, while cursors and the first-line flag keep their values.
			if (m_iCurrentBaseLine + iBaseLineAdjustForNewLine > iPageModePrintAreaHeight)
			{
				// 印字領域を超える場合は、行の印字データをクリアする
				m_iCurrentBaseLine = iPageModePrintAreaHeight;

                // ---------<新規作成し直す>-----------
                m_objBufferData = null;
                m_objBufferData = new ByteArray();
                m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
				return;
			}

			// The feed after the line is the requested feed or the below-baseline extent,
			// whichever is larger.
			iFullLineFeedDots = iLineFeedDots;
			if (m_iBelowBaseLineDots > iFullLineFeedDots)
			{
				// ベースラインより低い文字の高さがあれば、
				// 高いほうを改行量とする。
				iFullLineFeedDots = m_iBelowBaseLineDots;
			}

			// -------------BEGIN 下線-------------
			int iUnderLineFeedDots = 0;
            // Underline height not covered by the spacing left over above the glyphs is added to
            // the feed. Example: spacing 30, glyph 24, underline 3 leaves 6 spare dots and adds
            // nothing; glyph 28 leaves 2 and adds 1; glyph 30 or more adds all 3.
            if (m_iUnderLineDots != 0)
			{
                int iLineSpacingRest = m_objCurrentPrinterSetting.GetLineSpacing() - m_iMaxCharHeightDots;
                if (iLineSpacingRest <= 0)
				{
					iUnderLineFeedDots = m_iUnderLineDots;	//行の高さが行間以上の場合は下線分を改行量に加算する
				}
                else if (iLineSpacingRest < m_iUnderLineDots)
				{
					iUnderLineFeedDots = m_iUnderLineDots - iLineSpacingRest;
				}
				else
				{
					iUnderLineFeedDots = 0;
				}
			}

			// 下線分のラインフィードの足し込み
			iFullLineFeedDots += iUnderLineFeedDots;
            // -------------END 下線-------------

            if (m_iAlignment == -1)
			{
				// Only plain alignment on the first line starts from the horizontal position;
				// later lines start at 0.
				if (m_bFirstLine == true)
				{
					iStartHorizontalPosition = m_iHorizontalPosition;
				}
			}

			// 最初の行だけ印字方向の設定と垂直位置へ戻す為のコマンドを送る
			if (m_bFirstLine == true)
			{
				// The direction command is empty unless the direction changed; the vertical
				// command targets the first line's baseline, vertical position plus standard
				// baseline.
				objCrlfCommand.Append(CreatePrintDirectionCommand(true));
                objCrlfCommand.Append(CreateVerticalPositionCommand(m_iVerticalPosition + baseLineDots, true));
			}
			// Raising the line for tall glyphs is done with a unit feed before the line is
			// printed.
			if (iBaseLineAdjustForNewLine != 0)
			{
                objCrlfCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iBaseLineAdjustForNewLine));
			}

            // Packet order: direction and vertical position on the first line, the rise feed, the
            // horizontal position, the line bytes, then the line feed.
            objCrlfCommand.Append(CreateHorizontalPositionCommand(iStartHorizontalPosition, true));

			// 文字列データ＋改行を行って印字を行う。
            objCrlfCommand.Append(m_objBufferData.GetBytes());
            objCrlfCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iFullLineFeedDots));

            // ページモードでの行処理が終わったら、次の文字印字の準備をしておく
			m_iCurrentBaseLine = iBaseLineAdjustForNewLine + m_iCurrentBaseLine + iFullLineFeedDots;

            // The running baseline advanced by the rise and the feed, e.g. rise 21 and feed 30
            // move it 51 dots; packets are committed in the order they are created.
            m_listPageModeData.Add(objCrlfCommand);

            // データのバッファは新規作成して上書きする。
            m_objBufferData = null;
            m_objBufferData = new ByteArray();
            m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			// Per-line state returns to the empty-line values, with the above-baseline extent
			// taken from the setting's current character for the next line.
			m_iWidthCursor = 0;
			m_iMaxCharHeightDots = 0;
			m_iUnderLineDots = 0;

            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iBelowBaseLineDots = 0;
			m_iFeedValue = 0;
			m_bFirstLine = false;
		}

		/// <summary>
		/// ロゴパターンを置き換える
		/// </summary>
		/// <remarks>
		/// \x1b|tL		--&gt; トップロゴ<br />
		///	\x1b|bL		--&gt; ボトムロゴ<br />
		/// </remarks>
		/// <param name="strData">文字列。</param>
		/// <returns>ロゴパターンが置き換えられた文字を返す。</returns>
		protected virtual string AppendLogo(string strData)
		{
			// Every occurrence of the two logo escapes is replaced by the creator's logo strings
			// for 1 and 2; other text is left as it is.
			string strEscCode = "\x1b|tL";
			string strEscCode1 = "\x1b|bL";
			string strEscane = new string(strData.ToCharArray());

			strEscane = strEscane.Replace(strEscCode, m_objCommandCreator.GetLogo(1));
			strEscane = strEscane.Replace(strEscCode1, m_objCommandCreator.GetLogo(2));

			return strEscane;
		}
		
		/// <summary>
		/// 2byte文字かを確認する。
		/// </summary>
		/// <remarks>
		/// 空白は2byte文字とは判断しない。
		/// </remarks>
		/// <param name="cInput">入力文字。</param>
		/// <returns>2byte文字かを返す。
		/// <value>
		///		true:2byte文字が入力された。
		///		false:2byte文字が入力されていない。
		/// </value>
		/// </returns>
		protected virtual bool IsTwoByteChar(char cInput)
		{
			// A character is two-byte when its encoding in the code page of the current character
			// set takes exactly two bytes for Shift-JIS, GB2312 and KS C 5601, or at least two for
			// Big5; other code pages return false.
			bool blRet = false;

			char cCheck = cInput;


			switch (ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()))
			{
				case (int) ByteArray.PRN_CP_IDX_CODE.PRN_CP_IDX_SJIS:
				case (int) ByteArray.PRN_CP_IDX_CODE.PRN_CP_IDX_GB2312:
				case (int) ByteArray.PRN_CP_IDX_CODE.PRN_CP_IDX_KSC5601:
					// An unavailable encoding or an encoding error leaves the result false.
					try
					{
						// 例外が発生した場合は、falseを返す。
						if (System.Text.Encoding.GetEncoding(
							ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(
							m_objCurrentPrinterSetting.GetCharacterSet())))
							.GetBytes(cCheck.ToString()).Length == 2)
						{
							blRet = true;
						}
					}
					catch (Exception)
					{
					}
					break;

				case (int) ByteArray.PRN_CP_IDX_CODE.PRN_CP_IDX_BIG5:
					try
					{
						// 例外が発生した場合は、falseを返す。
						if (System.Text.Encoding.GetEncoding(
							ByteArray.GetCodePageString(ByteArray.GetCodePageIndex(
								m_objCurrentPrinterSetting.GetCharacterSet())))
								.GetBytes(cCheck.ToString()).Length >= 2)
						{
							blRet = true;
						}
					}
					catch (Exception)
					{
					}
					break;

				default:
					break;
			}

			return blRet;
		}

		/// <summary>
		/// 文字関連装飾属性のリセットを行う。
		/// </summary>
		protected virtual void ResetCharacterAttributes()
		{
			// 装飾属性の初期化
			m_bBold = false;
			// Only the state fields are reset and no command is produced, so callers send
			// CreateNormalCommand first when the printer must also return to normal. Alignment
			// becomes PTR_BC_LEFT, not the plain -1.
			m_iUnderLineThickness = 0;
			m_bItalic = false;
			m_iColor = ColorConst.PTR_AC_BLACK;
			m_bReverseVideo= false;

			// ピッチ属性と倍率の初期化
			m_aiFontSize[0] = 1;
			m_aiFontSize[1] = 1;

			// ステーション内アライメント
			m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_LEFT;
		}

		/// <summary>
		/// 印字データをバッファに追加する
		/// </summary>
		/// <param name="strData">印字文字列。</param>
		/// <param name="iOffset">印字文字列のオフセット。</param>
		/// <param name="iEnd">印字文字列の終点。</param>
		/// <returns>Offsetを-1にリセット。</returns>
		protected virtual int AppendActualStringData(string strData, int iOffset, int iEnd)
		{
			// iOffset == -1 の場合、印字データの入ってない改行を行おうとしているので、何もしない	
			if (iOffset != -1)
			{
				try
				{
					// Writes strData from iOffset up to iEnd (exclusive) into the line buffer.
					// Example: run start 3 and iEnd 7 append characters 3 to 6. Substring errors
					// are ignored and then nothing is added.
					m_objBufferData.Append(strData.Substring(iOffset, iEnd - iOffset));
				}
				catch (Exception)
				{
				}
			}

			// Returning -1 lets callers reset their run marker in the same statement.
			return -1;
		}

		/// <summary>
		/// 現時点でページモードに記録された印字データを保存する。
		/// </summary>
		protected virtual void SavePageModeData()
		{
			// 以前に記録したものを消す
            m_listCopyPageModeData.Clear();
            // The snapshot holds a shallow copy of the packet list (the packets themselves are
            // shared), a new ByteArray from the current line bytes, and the cursor and line fields
            // that UndoPageModeData restores.
            m_listCopyPageModeData = null;

			// ページモード印字データの記録
            m_listCopyPageModeData = (ArrayList)m_listPageModeData.Clone();

			// 今まで印字対象として、バッファしていたデータをコピー
            m_objCopyBufferData = null;
            m_objCopyBufferData = new ByteArray(m_objBufferData.GetBytes());
            m_objCopyBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));

			// 制御の為のパラメタをコピー
			m_iCopyFeedValue = m_iFeedValue;

			m_iCopyPageModeHeight = m_iPageModeHeight;
			m_iCopyPageModeWidth = m_iPageModeWidth;
			m_iCopyPrintDirection = m_iDirection;
			m_iCopyWidthCursor = m_iWidthCursor;
			m_iCopyCursorPosition = m_iWidthCharCursor;
			m_iCopyHeightCursor = m_iHeightCursor;
			m_iCopyAboveBaseLineDots = m_iAboveBaseLineDots;
			m_iCopyMaxCharHeightDots = m_iMaxCharHeightDots;
			m_iCopyUnderLineDots = m_iUnderLineDots;
		}

		/// <summary>
		/// スマート制御記号文字を生成する
		/// </summary>
		/// <param name="strData">印字文字列。</param>
		/// <param name="iOffset">次の文字コード格納の為のオフセット値。</param>
		/// <param name="aiNextOffset">ページモードのオフセット値。</param>
		/// <returns>スマート制御記号文字。</returns>
		protected virtual byte[] CheckESC(string strData, int iOffset, int [] aiNextOffset)
		{
			// Parses one ESC| sequence from iOffset, the character after '|': an optional '*' and
			// number, then command letters. It emits command bytes, updates decoration state, and
			// stores in aiNextOffset[0] 1 plus the characters consumed after '|', which the caller
			// adds to its index.
			int iCheckForLength = 0;

			if (strData == null || aiNextOffset == null)
			{
				return new byte[0];
			}

			// ESC| at the very end of the string returns nothing and leaves aiNextOffset at the
			// caller's 0, so the caller moves on to the '|', which is then printed as text.
			if (iOffset > strData.Length - 1)
			{
				return new byte[0];
			}

            ByteArray objEscBuffer = new ByteArray();

            int iValue = 0;
            bool blValueParse = false;
            int iEscOffset = 1;
            bool blEscBreak = true;
            bool blThrowException = false;
			// STARTUPOS-37020 Support of ESC|*R-ID
			// The first asterisk character is saved in a variable.
			bool blCheckStar = false;
			// A leading '*' is skipped here; only the E, R and dL branches add it back to the
			// consumed count.
			if (strData[iOffset].Equals('*'))
			{
				blCheckStar = true;
				iOffset++;
			}

			try
			{
				// Digits are read into a double so long numbers cannot wrap, and iValue keeps the
				// last value that still fit in an int. A value above int.MaxValue clears
				// blEscBreak, so the command letters after it are not processed, and digits keep
				// being consumed up to long.MaxValue / 10.
				if (char.IsDigit(strData[iOffset]))
				{
					int i = iOffset;
					double dNum = 0;
					try
					{
						for (; true == char.IsDigit(strData[i]); i++)
						{
							iCheckForLength++;

							dNum = dNum * 10 + char.GetNumericValue(strData[i]);
							if (dNum > int.MaxValue)
							{
								blEscBreak = false;
								if (true == (dNum >= long.MaxValue / 10))
								{
									break;
								}
								continue;
							}
							
							iValue = (int)dNum;
						}
					}
					catch (Exception)
					{
						// Digits running to the end of the string raise an index exception; the
						// sequence is then treated as unrecognized and only ESC and '|' are
						// skipped.
						aiNextOffset[0] = 1;
						return objEscBuffer.GetBytes();
					}
					// iEscOffset now includes the digits and iOffset points at the first command
					// letter. Example: \x1b|12lF gives iEscOffset 3 before lF is matched.
					iEscOffset += i - iOffset;
					iOffset    = i;
					blValueParse = true;
				}
				else if (strData.Substring(iOffset).StartsWith("tL"))
				{
					// This chain handles commands that take no number; each branch clears
					// blEscBreak so the second chain is skipped. tL, bL and sL are only consumed.
					iEscOffset += 2;
					blEscBreak = false;
				}
				else if (strData.Substring(iOffset).StartsWith("bL"))
				{
					iEscOffset += 2;
					blEscBreak = false;
				}
				else if (strData.Substring(iOffset).StartsWith("sL"))
				{
					iEscOffset += 2;
					blEscBreak = false;
				}
				else if (strData.Substring(iOffset).StartsWith("bC"))
				{
					iEscOffset += 2;

					// Each decoration command is appended and also recorded in its m_abyAttribute
					// field so GetAttributeCommand can replay it after strike-through; the second
					// Create call builds the same command again for the record.
					objEscBuffer.Append(CreateBoldCommand(true, blThrowException));
					blEscBreak = false;
                    m_abyAttributeBold = CreateBoldCommand(true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("iC"))
				{
					iEscOffset += 2;

					objEscBuffer.Append(CreateItalicCommand(true, blThrowException));
					blEscBreak = false;
                    m_abyAttributeItalic = CreateItalicCommand(true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("rvC"))
				{
					iEscOffset += 3;

					objEscBuffer.Append(CreateReverseVideoCommand(true, blThrowException));
					blEscBreak = false;
                    m_abyAttributeReverse = CreateReverseVideoCommand(true, false);
				}
				else if (strData.Substring(iOffset).StartsWith("tbC"))
				{
					iEscOffset += 3;
					objEscBuffer.Append(CreateSubScriptCommand(true, blThrowException));
					blEscBreak = false;
				}
				else if (strData.Substring(iOffset).StartsWith("tpC"))
				{
					iEscOffset += 3;
					objEscBuffer.Append(CreateSuperScriptCommand(true, blThrowException));
					blEscBreak = false;
				}
				else if (strData.Substring(iOffset).StartsWith("cA"))
				{
					iEscOffset += 2;
					// No alignment bytes are appended: the alignment takes effect through
					// m_iAlignment, which CreateHorizontalPositionCommand uses to place each line,
					// and the command from CreateAlignmentCommand is only recorded for replay.
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_CENTER;
					blEscBreak = false;
                    m_abyAttributeAlignment = CreateAlignmentCommand(PTR_BC_ALIGNMENT.PTR_BC_CENTER, false);
				}
				else if (strData.Substring(iOffset).StartsWith("rA"))
				{
					iEscOffset += 2;
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_RIGHT;
					blEscBreak = false;
                    m_abyAttributeAlignment = CreateAlignmentCommand(PTR_BC_ALIGNMENT.PTR_BC_RIGHT, false);
				}
				else if (strData.Substring(iOffset).StartsWith("N"))
				{
					// ESC|N sends the normal-mode command, sets plain alignment (-1) just before
					// ResetCharacterAttributes sets PTR_BC_LEFT, turns off strike-through and
					// double height, and forgets every recorded decoration.
					iEscOffset += 1;

					objEscBuffer.Append(CreateNormalCommand(false));
					ResetCharacterAttributes();

					blEscBreak = false;
					m_objESCStrikeThrough.SetStrikeThroughMode( false );	// 文字装飾モード、ストライクスルー
					m_objESCStrikeThrough.SetHeightDouble( false );	// 文字装飾モード、高さ倍角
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
					iEscOffset += 2;
					m_iAlignment = PTR_BC_ALIGNMENT.PTR_BC_LEFT;
					blEscBreak = false;
                    m_abyAttributeAlignment = CreateAlignmentCommand(PTR_BC_ALIGNMENT.PTR_BC_LEFT, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_BOLD_CANCEL))
				{
					// Cancel forms such as !bC turn the decoration off and record the off command
					// for replay.
					iEscOffset += ESC_BOLD_CANCEL.Length;
					objEscBuffer.Append(CreateBoldCommand(false, blThrowException));
					blEscBreak = false;
                    m_abyAttributeBold = CreateBoldCommand(false, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_ITALIC_CANCEL))
				{
					iEscOffset += ESC_ITALIC_CANCEL.Length;
					objEscBuffer.Append(CreateItalicCommand(false, blThrowException));
					blEscBreak = false;
                    m_abyAttributeItalic = CreateItalicCommand(false, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_REVERSE_VIDEO_CANCEL))
				{
					iEscOffset += ESC_REVERSE_VIDEO_CANCEL.Length;
					objEscBuffer.Append(CreateReverseVideoCommand(false, blThrowException));
					blEscBreak = false;
                    m_abyAttributeReverse = CreateReverseVideoCommand(false, false);
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_SUBSCRIPT_CANCEL))
				{
					iEscOffset += ESC_SUBSCRIPT_CANCEL.Length;
					objEscBuffer.Append(CreateSubScriptCommand(false, blThrowException));
					blEscBreak = false;
				}
				else if (strData.Substring(iOffset).StartsWith(ESC_SUPERSCRIPT_CANCEL))
				{
					iEscOffset += ESC_SUPERSCRIPT_CANCEL.Length;
					objEscBuffer.Append(CreateSuperScriptCommand(false, blThrowException));
					blEscBreak = false;
				}
				// BARCODE記号の処理
				else if (blThrowException)
				{
					int iAfterRPos    = -1;
					int iAftersPos    = -1;
					int iAfterhPos    = -1;
					int iAfterwPos    = -1;
					int iAfteraPos    = -1;
					int iAftertPos    = -1;
					int iAfterdPos    = -1;
					int iAftereEndPos = -1;

					try
					{
						iAfterRPos    = strData.IndexOf('R', iOffset + 1);
						iAftersPos    = strData.IndexOf('s', iAfterRPos  );
						iAfterhPos    = strData.IndexOf('h', iAftersPos   );
						iAfterwPos    = strData.IndexOf('w', iAfterhPos   );
						iAfteraPos    = strData.IndexOf('a', iAfterwPos   );
						iAftertPos    = strData.IndexOf('t', iAfteraPos   );
						iAfterdPos    = strData.IndexOf('d', iAftertPos   );
						iAftereEndPos = strData.IndexOf('e', iAfterdPos   );
					}
					catch
					{
						// Throw later in R processing
					}
					
					if( (iAfterRPos - iOffset) < 10 &&
						0 <= iAfterRPos && iAfterRPos < iAftersPos && iAftersPos < iAfterhPos &&
						iAfterhPos < iAfterwPos && iAfterwPos < iAfteraPos && iAfteraPos < iAftertPos )
					{
                        string strBarCodeData;
                        string strBarCodeDataLength;

                        // データ長の切り出し
						strBarCodeDataLength = strData.Substring(0, iOffset);
						// R以降の切り出し
						strBarCodeData       = strData.Substring(iAfterRPos, strData.Length - iAfterRPos);
						// データ長
                        iValue               = strBarCodeData.Length - 1;
						// データ長の結合
						strData              = strBarCodeDataLength + iValue.ToString() + strBarCodeData; 
						// データ文字列数の加算
						iEscOffset            += iValue.ToString().Length;
						iOffset = strBarCodeDataLength.Length + iEscOffset - 1;   
						blEscBreak = true;
					}
				}

				// The second chain handles commands that may carry the number just parsed; it also
				// runs when neither a number nor a first-chain command matched.
				if(blEscBreak)
				{
					// P, fP, rP, sP, rF and E are consumed without producing bytes here.
					if (strData.Substring(iOffset).StartsWith("P"))
					{
						iEscOffset++;
					}
					else if (strData.Substring(iOffset).StartsWith("fP"))
					{
						iEscOffset += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("rP"))
					{
						iEscOffset += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("sP"))
					{
						iEscOffset += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("B"))
					{
						iEscOffset++;
						// ESC|nB passes bitmap n to CreateBitmapCommand, which lays the image out
						// through AppendBitmapDataImpl directly; its returned bytes are not used.
						CreateBitmapCommand(iValue, blThrowException);
					}

					else if (strData.Substring(iOffset).StartsWith("lF"))
					{
						// lF feeds n lines, or one without a number, and the parsed value is also
						// passed to SetLineFeedCount.
						iEscOffset += 2;

						//文字で設定して、コマンドを生成
						objEscBuffer.Append(CreateFeedLinesCommand(blValueParse, iValue, blThrowException));
						m_objPrintStruct.SetLineFeedCount(iValue);									
					}
					else if (strData.Substring(iOffset).StartsWith("uF"))
					{
						iEscOffset += 2;
						objEscBuffer.Append(CreateFeedUnitsCommand(blValueParse, iValue, blThrowException));
					}
					else if (strData.Substring(iOffset).StartsWith("rF"))
					{
						iEscOffset += 2;
					}
					else if (strData.Substring(iOffset).StartsWith("E"))
					{
						// E consumes one character, plus the star when one was present.
						if (blCheckStar)
						{
							iEscOffset += 1;
						}

						iEscOffset += 1;
					}
					else if (strData.Substring(iOffset).StartsWith("fT"))
					{
						// fT without a number selects typeface 0.
						if (!blValueParse)
						{
							iValue = 0;

						}
						iEscOffset += 2;
						byte [] abyType = CreateFontTypefaceCommand(iValue, blThrowException);
                        objEscBuffer.Append(abyType);

					}
					else if (strData.Substring(iOffset).StartsWith("uC"))
					{
						// uC without a number means thickness 1; the !uC form below always sets
						// thickness 0.
						iEscOffset += 2;

						//文字で設定して、コマンドを生成
						objEscBuffer.Append(CreateUnderlineCommand(blValueParse, iValue, blThrowException));
                        m_abyAttributeUnderline = CreateUnderlineCommand(blValueParse, iValue, false);
					}
					else if (strData.Substring(iOffset).StartsWith("!uC"))
					{
						iEscOffset += 3;

						//文字で設定して、コマンドを生成
						objEscBuffer.Append(CreateUnderlineCommand(true, 0, blThrowException));
                        m_abyAttributeUnderline = CreateUnderlineCommand(true, 0, false);
					}
					else if (strData.Substring(iOffset).StartsWith("rC"))
					{
						// rC without a number leaves the color choice to the default in
						// CreateColorCommand.
						iEscOffset += 2;

						//文字で設定して、コマンドを生成
						objEscBuffer.Append(CreateColorCommand(blValueParse, iValue, blThrowException));
                        m_abyAttributeCustomColor = CreateColorCommand(blValueParse, iValue, false);
					}
					else if (strData.Substring(iOffset).StartsWith("sC"))
					{
						iEscOffset += 2;

						//文字で設定して、コマンドを生成
						objEscBuffer.Append(CreateShadingCommand(blValueParse, iValue, blThrowException));
                        m_abyAttributeShading = CreateShadingCommand(blValueParse, iValue, false);
					}
					else
					{
						byte [] abyReturnFontSize = new byte[0];
						// C reads its number as a size code: 1 normal, 2 double width, 3 double
						// height, 4 both. Any other value, including no number (0), is dropped
						// with aiNextOffset 1, so the letters after '|' print as text. Example:
						// \x1b|3C sets height 2, width 1 and marks double height for
						// strike-through.
						if (strData.Substring(iOffset).StartsWith("C"))
						{
							iEscOffset++;

							int iCheckMagnificationWidth = 1;
							int iCheckMagnificationHeight = 1;
							switch (iValue)
							{
								case 2:
									iCheckMagnificationWidth  = 2;
									goto case 1;
								case 3:
									iCheckMagnificationHeight  = 2;
									goto case 1;
								case 4:
									iCheckMagnificationWidth = 2;
									iCheckMagnificationHeight = 2;
									goto case 1;

								default:
									aiNextOffset[0] = 1;
									return objEscBuffer.GetBytes();

								case 1:
									abyReturnFontSize = CreateFontSizeCommand(iCheckMagnificationHeight, iCheckMagnificationWidth, blThrowException);
									objEscBuffer.Append(abyReturnFontSize);

									bool blStrikeSet = false;
									if ( iCheckMagnificationHeight == 2 )
									{
										blStrikeSet = true;
									}
									m_objESCStrikeThrough.SetHeightDouble( blStrikeSet );	// 文字装飾モード、高さ倍角
                                    m_abyAttributeFontSize = abyReturnFontSize;
									break;
							}
						}
						else if (strData.Substring(iOffset).StartsWith("hC"))
						{
							// hC changes only the width factor and keeps the current height; vC
							// below changes only the height. Either uses 1 without a number.
							iEscOffset += 2;
							if (!blValueParse)
							{
								iValue = 1;
							}

							byte [] abyReturnFontSizeCommand = CreateFontSizeCommand(m_aiFontSize[1], iValue, blThrowException);
                            objEscBuffer.Append(abyReturnFontSizeCommand);
                            m_abyAttributeFontSize = CreateFontSizeCommand(m_aiFontSize[1], iValue, false);
						}
						else if (strData.Substring(iOffset).StartsWith("vC"))
						{
							// Here any height above 1 marks double height for strike-through.
							iEscOffset += 2;
							if (!blValueParse)
							{
								iValue = 1;
							}

							byte [] abyReturnFontSizeCommand = CreateFontSizeCommand(iValue, m_aiFontSize[0], blThrowException);
                            objEscBuffer.Append(abyReturnFontSizeCommand);

							bool blStrikeSet = false;
							if ( iValue > 1 )
							{
								blStrikeSet = true;
							}
							m_objESCStrikeThrough.SetHeightDouble( blStrikeSet );	// 文字装飾モード、高さ倍角
                            m_abyAttributeFontSize = CreateFontSizeCommand(iValue, m_aiFontSize[0], false);
						}
						else if (strData.Substring(iOffset).StartsWith("fC"))		//expandble color
						{
							// fC produces no bytes in this class, because CreateRGBColorCommand
							// returns an empty array.
							iEscOffset += 2;
							byte [] abyReturnRGBColorCommand = CreateRGBColorCommand(blValueParse, iValue, blThrowException);
							objEscBuffer.Append(abyReturnRGBColorCommand);
                            m_abyAttributeRGBColor = CreateRGBColorCommand(blValueParse, iValue, false);
						}
						else if (strData.Substring(iOffset).StartsWith("R"))
						{
							// ESC|nR embeds a barcode whose attribute text is the next n
							// characters.
							if (blCheckStar)
							{
								iEscOffset += 1;
							}

							iEscOffset += 1;

							// A number over 999999999 or longer than nine digits drops the
							// sequence with aiNextOffset 1, so its text prints as plain
							// characters.
							if( iValue > 999999999 || iCheckForLength > 9 )
							{
								iEscOffset = 1;
							}
							else
							{
								// strBitMapData holds everything after R; its first n characters
								// are the barcode attribute text.
								string strBitMapData = strData.Substring(iOffset + 1) ;
								// With no data or too little: n = 0 consumes only the sequence and
								// emits nothing, otherwise n shrinks to the characters actually
								// left. Example: \x1b|20R with 12 characters after R uses those
								// 12.
								if(strBitMapData == "" || iValue == 0 || strBitMapData.Length < iValue)
								{
									if (blThrowException)
									{
										//エラー扱いでスローする
										throw new PrinterCommandException((int) ErrorCode.Illegal, 
											"Embedded data length is shorter than specified length." );
									}
									else
									{
										//0の場合はスルーする
										if (iValue == 0)
										{
											aiNextOffset[0] = iEscOffset;
											return new byte[0];
										}
										
										iValue = strBitMapData.Length;
									}
								}
								
								if (strBitMapData.Length > iValue)
								{
									strBitMapData = strBitMapData.Substring(0, iValue );
								}
                            
								byte[] abyReturnBarCodeCommand =  CreateBarCodeCommand(iValue , strBitMapData, blThrowException);
							
								objEscBuffer.Append(abyReturnBarCodeCommand);

								// The attribute characters are consumed so they are not printed.
								// Example: \x1b|5Rabcde gives 1 + 1 + 1 + 5 = 8.
								iEscOffset += iValue ;
							}
						}
						else if (strData.Substring(iOffset).StartsWith("dL"))
						{
							// ESC|ndL reads n characters of ruled-line data the same way as R,
							// with n capped at 65535; without a number the sequence is dropped
							// with aiNextOffset 1.
							if (blCheckStar)
							{
								iEscOffset += 1;
							}
							iEscOffset += 1;
							iEscOffset += 1;

							if( blValueParse )
							{
								// 65535以上ならば、65535になる。
								if( iValue > 65535 )
								{
									iValue = 65535;
								}

								string strBitMapData = strData.Substring(iOffset + 1) ;

								if(strBitMapData.Equals("") || iValue == 0 || strBitMapData.Length < iValue)
								{
									if (blThrowException)
									{
										//エラー扱いでスローする
										throw new PrinterCommandException((int) ErrorCode.Illegal, 
											"Embedded data length is shorter than specified length." );
									}
									else
									{
										//0の場合はスルーする
										if (iValue == 0)
										{
											aiNextOffset[0] = iEscOffset;
											return new byte[0];
										}
										
										iValue = strBitMapData.Length;
									}
								}

								if (strBitMapData.Length > iValue)
								{
									strBitMapData = strBitMapData.Substring(0, iValue );
								}
							
								objEscBuffer.Append(CreateRuledLineCommand(iValue , strBitMapData, blThrowException));

								if (blCheckStar)
								{
									iEscOffset += 1;
								}
							
								iEscOffset += iValue;
							}
							else
							{
								iEscOffset = 1;
							}
						}
						else if (strData.Substring(iOffset).StartsWith("stC"))
						{
							// stC turns strike-through on for a value above 0, using 1 without a
							// number; !stC turns it off.
							iEscOffset += 2;
							iEscOffset += 1;
							if (!blValueParse)
							{
								iValue = 1;
							}
							SetStrikeThrough( iValue , true, false );
						}
						else if (strData.Substring(iOffset).StartsWith("!stC"))
						{
							iEscOffset += 3;
							iEscOffset += 1;

							SetStrikeThrough( 0 , false , false );
						}
					}
				}
				else
				{
					// When an overflowing number cleared blEscBreak, a following R drops the whole
					// sequence so its data prints as text.
					if (strData.Substring(iOffset).StartsWith("R"))
					{
						iEscOffset = 1;
					}
				}
			}
			catch (PrinterCommandException e)
			{
				throw e;
			}

			aiNextOffset[0] = iEscOffset;
			return objEscBuffer.GetBytes();
		}

		/// <summary>
		/// ボールドモードを設定するコマンドを作る。
		/// </summary>
		/// <remarks>
		/// プリンタがサポートしない場合は、空バイト配列を返す。
		/// </remarks>
		/// <param name="bBold">ボールド指定。</param>
		/// <param name="bThrowException">強調設定がしていない場合は、Exceptionスローを行うか。</param>
		/// <returns>ボールドモードを設定するコマンド。</returns>
		protected virtual byte[] CreateBoldCommand(bool bBold, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// BOLDをサポートしない場合
			if (!m_objPrinterCommonProperties.GetCapStnBold(iStation))
			{
				// Bold capability comes from the common properties, whereas reverse video and
				// alignment are checked against the device capability.
				return new byte[0];
			}

			int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();

			// ボールドかつOCR-Bの設定では印字させない
			if ( m_objCurrentPrinterSetting.GetFontTypeface() != PrinterConst.PTR_TP_TRANSACTION 
					&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB ) 
					&& bBold == true )
			{
				// With the OCR-B typeface name set and not the transaction typeface, turning bold
				// on yields nothing and leaves m_bBold as it was; turning it off still proceeds.
				return new byte[0];
			}

			// The bold command is built with the current underline thickness and magnification,
			// height from index 1 and width from index 0.
			m_bBold = bBold;
            return m_objCommandCreator.GetCommandBold(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iStation);
		}

		/// <summary>
		/// イタリックモードを設定するコマンドを作る。
		/// </summary>
		/// <remarks>
		/// 設定しなかったときや、実装上必要がないときは、空バイト配列を返す。
		/// </remarks>
		/// <param name="bItalic">イタリック指定。</param>
		/// <param name="bThrowException">強調設定がしていない場合は、Exceptionスローを行うか。</param>
		/// <returns>イタリックモードを設定するコマンド。</returns>
		protected virtual byte[] CreateItalicCommand(bool bItalic, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// ITALICをサポートしない場合
			if (!m_objPrinterCommonProperties.GetCapStnItalic(iStation))
			{
				return new byte[0];
			}

			// 状態のみ記録し、コマンドは送らない
			m_bItalic = bItalic;
			// Italic is only recorded in m_bItalic; this method produces no bytes even when the
			// station supports italic.
			return new byte[0];
		}

		/// <summary>
		/// 反転モードを設定するコマンドを作る。
		/// </summary>
		/// <remarks>
		/// プリンタがサポートしない場合は、空バイト配列を返す。
		/// </remarks>
		/// <param name="bReverseVideo">反転指定。</param>
		/// <param name="bThrowException">強調設定がしていない場合は、Exceptionスローを行うか。</param>
		/// <returns>反転モードを設定するコマンド。</returns>
		protected virtual byte[] CreateReverseVideoCommand(bool bReverseVideo, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// RVをサポートしない場合
			if (!m_objDeviceCapabilityStruct.GetCapReverseVideo(iStation))
			{
				return new byte[0];
			}
			// 反転かつOCR-Bの設定では印字させない
			if( m_objCurrentPrinterSetting.GetFontTypeface() != PrinterConst.PTR_TP_TRANSACTION 
					&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB ) 
					&& bReverseVideo == true )
			{
				return new byte[0];
			}

			// m_bReverseVideo changes only when the command is built; an unsupported station or
			// the OCR-B guard leave it unchanged.
			m_bReverseVideo = bReverseVideo;
			return m_objCommandCreator.GetCommandReverseVideo(bReverseVideo, iStation);
		}

		/// <summary>
		/// Lower Printを設定するコマンドを作る。
		/// </summary>
		/// <remarks>設定しなかったときや、実装上必要がないときは、空バイト配列を返します。</remarks>
		/// <param name="bSubScript">Lower印字指定。</param>
		/// <param name="bThrowException">強調設定がしていない場合は、Exceptionスローを行うか。</param>
		/// <returns>Lower Printを設定するコマンド。</returns>
		protected virtual byte[] CreateSubScriptCommand(bool bSubScript, bool bThrowException)
		{
			// Subscript and superscript produce no bytes in this class.
			return new byte[0];
		}

		/// <summary>
		/// Super Printを設定するコマンドを作る。
		/// </summary>
		/// <remarks>設定しなかったときや、実装上必要がないときは、空バイト配列を返します。</remarks>
		/// <param name="bSuperScript">Super印字指定。</param>
		/// <param name="bThrowException">強調設定がしていない場合は、Exceptionスローを行うか。</param>
		/// <returns>Super Printを設定するコマンド。</returns>
		protected virtual byte[] CreateSuperScriptCommand(bool bSuperScript, bool bThrowException)
		{
			return new byte[0];
		}

		/// <summary>
		/// アライメントモードを設定するコマンドを作る。
		/// </summary>
		/// <remarks>
		/// プリンタがサポートしない場合は、空バイト配列を返す。
		/// </remarks>
		/// <param name="iAlignment">アライメント指定。</param>
		/// <param name="bThrowException">強調設定がしていない場合は、Exceptionスローを行うか。</param>
		/// <returns>アライメントモードを設定するコマンド。</returns>
		protected virtual byte[] CreateAlignmentCommand(int iAlignment, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// Alignmentをサポートしない場合
			if (!m_objDeviceCapabilityStruct.GetCapAlignment(iStation))
			{
				return new byte[0];
			}

			ByteArray objAlignment = new ByteArray();
			// A minimum line spacing of 0 sets bLQT; then right or center alignment requested with
			// characters already on the line first adds a CR.
			bool bLQT = (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

			if (((iAlignment == PTR_BC_ALIGNMENT.PTR_BC_RIGHT || 
				iAlignment == PTR_BC_ALIGNMENT.PTR_BC_CENTER) && m_iWidthCharCursor != 0) && bLQT)
			{
				objAlignment.Append("\r");
			}
            objAlignment.Append(m_objCommandCreator.GetCommandAlignment(iAlignment, iStation));
			// m_iAlignment is updated only when alignment is supported; CheckESC sets it on its
			// own beforehand.
			m_iAlignment = iAlignment;
			return objAlignment.GetBytes();
		}

		/// <summary>
		/// ノーマルモード（通常印字モード）のコマンドを生成する。
		/// </summary>
		/// <param name="bInclCR">falseの場合は、アライメントもLeftに戻す。</param>
		/// <returns>ノーマルモード（通常印字モード）のコマンド。</returns>
		protected virtual byte[] CreateNormalCommand(bool bInclCR)
		{
			// Passing false also resets alignment to plain (-1) before the normal command is
			// built.
			if (!bInclCR)
			{
				m_iAlignment = -1;
			}
			return CreateNormalCommand();
		}

		/// <summary>
		/// ノーマルモード（通常印字モード）のコマンドを生成する。
		/// </summary>
		/// <returns>ノーマルモード（通常印字モード）のコマンド。</returns>
		protected virtual byte[] CreateNormalCommand()
		{	
            // Builds the commands that undo each decoration still active: bold, underline,
            // magnification, italic, color and reverse video, plus an RGB reset that is empty
            // here. Each Create call also updates its state field. An exception stops the sequence
            // and returns what was built so far.
            ByteArray objDefultCommand = new ByteArray();
			try
			{
				// Stationを取得する
				int iStation = m_objCurrentPrinterSetting.GetStation();

                bool blDispExceptionPause = false;

				bool bLQT = (m_objDeviceCapabilityStruct.GetLineSpacingMin(iStation) == 0);

				//PageModeのアライメントはCRを入れ込む
				if ((m_iAlignment != -1 && m_iWidthCharCursor != 0) && bLQT)
				{
					// In aligned mode with characters on the line and a zero minimum line spacing,
					// a CR comes first and the character cursor is cleared.
					objDefultCommand.Append("\r");
					m_iWidthCharCursor = 0;
					m_bESC_LineFeed = true;
				}

				int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();

				// OCR-Bの場合は、ここでフォントを変更させないように対策
				if( m_objCurrentPrinterSetting.GetFontTypeface() == PrinterConst.PTR_TP_TRANSACTION )
				{
                    // With the transaction typeface the font is sent again at 1x1 without bold or
                    // underline.
                    int iCharacterSet = m_objCurrentPrinterSetting.GetCharacterSet();
                    objDefultCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex, false, 0, 1, 1, iCharacterSet, iStation));
				}

				if (m_bBold)
				{
					objDefultCommand.Append(CreateBoldCommand(false, blDispExceptionPause));
				}

				if (m_iUnderLineThickness != 0)
				{
					objDefultCommand.Append(CreateUnderlineCommand(true, 0, blDispExceptionPause));
				}

				if (m_aiFontSize[0] != 1 || m_aiFontSize[1] != 1)
				{
					objDefultCommand.Append(CreateFontSizeCommand(1, 1, blDispExceptionPause));
				}

				if (m_bItalic)
				{
					objDefultCommand.Append(CreateItalicCommand(false, blDispExceptionPause));
				}

				objDefultCommand.Append(CreateRGBColorCommand(true, 0, blDispExceptionPause));

				if (m_iColor != ColorConst.PTR_AC_BLACK)		// 強調色を利用しているとき
				{
					objDefultCommand.Append(CreateColorCommand(true, ColorConst.PTR_AC_BLACK, blDispExceptionPause));
				}

				if (m_bReverseVideo == true)
				{
					objDefultCommand.Append(CreateReverseVideoCommand(false, blDispExceptionPause));
				}
			}
			catch (Exception)
			{
			}

			return objDefultCommand.GetBytes();
		}

		/// <summary>
		/// ESCのパラメータ解析
		/// </summary>
		/// <param name="strData">印字データ。</param>
		/// <param name="strParseStart">解析文字列の開始を示す文字列。</param>
		/// <param name="strParseEnd">解析文字列の終了を示す文字列。</param>
		/// <param name="iOffset">計算に使用する印字データのオフセット。</param>
		/// <returns>印字データの計算値。</returns>
		protected virtual int ParseBarCodeAttribute(string strData, string strParseStart, string strParseEnd, ref int iOffset)
		{
			// Reads the integer between strParseStart, which must sit exactly at iOffset, and the
			// next strParseEnd; iOffset moves to the end marker so the next call can use that
			// marker as its start. Any failure returns -1 and sets iOffset to -1, so every later
			// call in the chain also returns -1.
			if (iOffset < 0)
			{
				return -1;
			}

			if (strData.IndexOf(strParseStart, iOffset) != iOffset)
			{
				iOffset = -1;
				return -1;
			}

			int iStartOffset = strData.IndexOf(strParseStart, iOffset) + strParseStart.Length - 1;
			int iEndOffset = strData.IndexOf(strParseEnd, iOffset);

			if (iStartOffset < 0 || iEndOffset < iStartOffset)
			{
				iOffset = -1;
				return -1;
			}

			// Example: in s102h50w2..., parsing from s to h reads 102 and leaves iOffset on h.
			string strLength = strData.Substring(iStartOffset + 1, iEndOffset - iStartOffset - 1);

			try
			{
				// int.Parse accepts a leading sign, so values such as -2 are returned as given.
				int iRetVal = int.Parse(strLength);
				iOffset = iEndOffset;
				return iRetVal;
			}
			catch
			{
				iOffset = -1;
				return -1;
			}
		}

		/// <summary>
		/// バーコード制御にあたってのコマンドを作成する。
		/// </summary>
		/// <param name="iNumber">\x1b|Rのバーコード文字数。</param>
		/// <param name="strAttribute">\x1b|Rの本文。</param>
		/// <param name="bThrowException">バーコードが印字できないときにExceptionをスローするか。</param>
		/// <returns>バーコード制御にあたってのコマンド。</returns>
		protected virtual byte[] CreateBarCodeCommand(int iNumber, string strAttribute, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// スリップの設定はSlipSelectionで行う。
			if (iStation == PTR_S.PTR_S_SLIP) iStation = m_objCurrentPrinterSetting.GetSlipSelection();

			// ページモードにおけるバーコードのサポートを確認する
			if ( !(m_objPrinterCommonProperties.GetCapStnBarCode( iStation ) 
				&& m_objPrinterCommonProperties.GetCapStnPageModeBarCode( iStation )) )
			{
				// Barcodes need both barcode and page-mode barcode capability on the resolved
				// station; the journal station and an unset direction also return nothing.
				return new byte[0];
			}

			int iPageModePrintAreaWidth   = 0;

			int iPrintDirection = GetPrintDirection();

			if (iPrintDirection == PTR_PM.PTR_PM_LEFT ||
				iPrintDirection == PTR_PM.PTR_PM_180_ROTATED)

			{
				iPageModePrintAreaWidth   = m_iPageModePrintAreaWidth;    // ページモードの印字領域（横）
			}
            else if (iPrintDirection == PTR_PM.PTR_PM_90_RIGHT ||
                iPrintDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModePrintAreaWidth   = m_iPageModePrintAreaHeight;	// ページモードの印字領域（横）
			}
			else
			{
				return new byte[0];
			}

			if (iStation == PTR_S.PTR_S_JOURNAL)
			{
				return new byte[0];
			}

			ByteArray objBarcodeCommand = new ByteArray();

			if (m_iWidthCharCursor != 0)
			{
				objBarcodeCommand.Append("\n");			//行の途中にあるなら改行する
			}

			//バーコードのアトリビュートから文字列を取得する
			int iPosition = 0;
			// s[シンボル]h[高さ]w[幅]a[配置位置]t[HRIの配置位置]d[バーコードデータ]e

			if (strAttribute.StartsWith("s") == false || strAttribute.EndsWith("e") == false)
			{
				// Attribute text has to start with s and end with e; otherwise it is ignored, or
				// throws when bThrowException is set.
				if (bThrowException)
				{
					throw new PrinterCommandException((int) ErrorCode.Illegal, 
						"Embedded attribute is invalid. It does not match the attribute specification."  );    		
				}
				return new byte[0];
			}

			// Fields are read in the fixed order s, h, w, a, t, d. Example:
			// s102h50w2a-2t-13d12345e yields 102, 50, 2, -2 and -13, and the barcode data 12345
			// taken between d and the final e.
			int iBarCodeHeight     = ParseBarCodeAttribute(strAttribute, "s", "h", ref iPosition);
			int iMinBarCodeWidth   = ParseBarCodeAttribute(strAttribute, "h", "w", ref iPosition);
			int iBarCodeWidth      = ParseBarCodeAttribute(strAttribute, "w", "a", ref iPosition);
			int iBarCodeAlignment  = ParseBarCodeAttribute(strAttribute, "a", "t", ref iPosition);
			int iHriAlignment      = ParseBarCodeAttribute(strAttribute, "t", "d", ref iPosition);
			int iStartPosition     = iPosition;
			int iEndPosition       = strAttribute.Length-1;

			// The a and t values are not range-checked; a failed parse anywhere leaves
			// iStartPosition at -1 and is rejected here.
			if ( iBarCodeHeight < 0 || iMinBarCodeWidth <= 0 || iBarCodeWidth <= 0 || 
					iStartPosition < 0 || iEndPosition < 0 || iStartPosition > iEndPosition )
			{
				if (bThrowException)
				{
					throw new PrinterCommandException((int) ErrorCode.Illegal, 
						"Embedded attribute is invalid. It does not match the attribute specification." );
				}
					return new byte[0];
			}

            string strBarCodeData;
            strBarCodeData = strAttribute.Substring(iStartPosition + 1, iEndPosition - iStartPosition - 1);
            int iRotationMode = m_objCurrentPrinterSetting.GetRotationMode();

            BarCodeCommandStruct objBarcodeCommandStrunct = null;

			try
			{ 
				//1.3.4.0
 				m_objCommonPrinterService.SetBarCodeSymbology(iBarCodeHeight);
				// The value after s is passed as the symbology and the others to
				// CreateBarCodeInstance; the result is added through AppendBarcodeData, which
				// resets the cursors and closes the barcode as a line of its own.
				BaseBarCodeCommandCreator objTargetBarCodeCreator = m_objCommonPrinterService.CreateBarCodeInstance(iStation, iMinBarCodeWidth, iBarCodeWidth, iBarCodeAlignment, iHriAlignment, iRotationMode);
				byte[] abyTranslatedBarCodeData = m_objCommonPrinterService.ConvertBarCodeData( strBarCodeData, iBarCodeHeight );
				objBarcodeCommandStrunct = objTargetBarCodeCreator.CreateBarCodeCommand(iBarCodeHeight, abyTranslatedBarCodeData, false);
				AppendBarcodeData(objBarcodeCommandStrunct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);
			}
			catch (PrinterCommandException ePrintEx)
			{
				throw ePrintEx;
			}
			catch (Exception)
			{
				//何もしない
			}

			// The barcode reaches the page through AppendBarcodeData, so this method returns an
			// empty array in every case; exceptions other than PrinterCommandException are
			// ignored.
			return new byte[0];
		}

		/// <summary>
		/// ビットマップ印刷にあたってのコマンドを作成する。
		/// </summary>
		/// <param name="iNumber">\x1b|Bの番号</param>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>ビットマップ印刷するのにあたってのコマンド。</returns>
		protected virtual byte[] CreateBitmapCommand(int iNumber, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// スリップの設定はSlipSelectionで行う。
			if (iStation == PTR_S.PTR_S_SLIP) iStation = m_objCurrentPrinterSetting.GetSlipSelection();

			if ( !m_objPrinterCommonProperties.GetCapStnBitmap( iStation ) )
			{
				return new byte[0];
			}

			// Bitmap numbers 1 to 20 are accepted; any other number produces nothing.
			if (iNumber < 1 || iNumber > 20)
			{
				return new byte[0];
			}

			int iPageModePrintAreaWidth   = 0;

			int iPrintDirection = GetPrintDirection();

			if (iPrintDirection == PTR_PM.PTR_PM_LEFT ||
				iPrintDirection == PTR_PM.PTR_PM_180_ROTATED)

			{
				iPageModePrintAreaWidth   = m_iPageModePrintAreaWidth;    // ページモードの印字領域（横）
			}
            else if (iPrintDirection == PTR_PM.PTR_PM_90_RIGHT ||
                iPrintDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModePrintAreaWidth   = m_iPageModePrintAreaHeight;    // ページモードの印字領域（横）
			}
			else
			{
				return new byte[0];
			}

			if (iStation == PTR_S.PTR_S_JOURNAL)
			{
				return new byte[0];
			}

            ByteArray objBitmapCommand = new ByteArray();

			if (m_iWidthCharCursor != 0)
			{
				objBitmapCommand.Append("\n");			//行の途中にあるなら改行する
			}

			try
			{
				// The image struct is requested for the current direction, vertical position and
				// line width, then laid out by AppendBitmapDataImpl into the current request
				// without resetting its cursors.
				PageModeImageStruct objImageStruct = m_objSetBitmap.GetPageModeImageStruct(iNumber, iPrintDirection, m_iVerticalPosition, iPageModePrintAreaWidth);
				AppendBitmapDataImpl(objImageStruct, m_objCurrentPrinterSetting, m_objPrinterCommonProperties);

				// The statistics receive the image's dot sizes together with the default character
				// size and line spacing.
				m_objPrintStruct.SetCharPrintedCount
				( 
					objImageStruct.GetDotWidth(),
					objImageStruct.GetDotWidth(),
					objImageStruct.GetDotHeight(),
					m_objDeviceCapabilityStruct.GetDefaultCharHeight(iStation),
					m_objDeviceCapabilityStruct.GetDefaultCharWidth(iStation),
					m_objCurrentPrinterSetting.GetLineSpacing() 
				);
			}
			catch (PrinterCommandException ePrintEx)
			{
				throw ePrintEx;
			}
			catch (Exception)
			{
				//何もしない
			}
            
			return new byte[0];
		}

		/// <summary>
		/// 改行コマンドを作成する。
		/// </summary>
		/// <remarks>指定した行数の改行コマンドを作成する。</remarks>
		/// <param name="bNumFlag">実値の指定があるか</param>
		/// <param name="iNumber">数値。</param>
		/// <param name="bThrowException">実印字でExceptionをスローするか。</param>
		/// <returns>指定した行数の改行コマンド。</returns>
		protected virtual byte[] CreateFeedLinesCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
            ByteArray objFeedLineCommand = new ByteArray();
			if (!bNumFlag)
			{
				iNumber = 1;
			}
			if (iNumber > 10000)
			{
                iNumber = 9999;
			}

			// The feed is checked against the across-line size of the area; an unset direction
			// throws.
			int iPageModeSize = 0;
			if (m_iDirection == PTR_PM.PTR_PM_LEFT || 
				m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
			{
				iPageModeSize = m_iPageModePrintAreaHeight;
			}
            else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
                m_iDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModeSize = m_iPageModePrintAreaWidth;
			}
			else
			{
				throw new PrinterCommandException((int) ErrorCode.Illegal, 1004, "PageModeDirection");
			}

			// The feed is lines times line spacing, e.g. 3 lines at spacing 30 need 90 dots below
			// the height cursor; exceeding the area throws, and AppendPrintData then commits what
			// it has.
			int iLineFeed = iNumber * m_objCurrentPrinterSetting.GetLineSpacing();
			if (m_iHeightCursor + iLineFeed > iPageModeSize)
			{
				throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                    "The print data is sticking out of the valid print area.");
			}
			
			m_iHeightCursor = m_iHeightCursor + iLineFeed;
			objFeedLineCommand.Append(m_objCommandCreator.GetCommandPrintLF(iNumber));

			// The line-feed flag is set and the character cursor cleared, while the width cursor
			// keeps its value.
			m_bESC_LineFeed = true;
			m_iWidthCharCursor = 0;

			return objFeedLineCommand.GetBytes();
		}

		/// <summary>
		/// 単位指定の改行コマンドを作成する。
		/// </summary>
		/// <param name="bNumFlag">実値の指定があるか</param>
		/// <param name="iNumber">数値。</param>
		/// <param name="bThrowException">実印字でExceptionをスローするか。</param>
		/// <returns>単位指定の改行コマンド。</returns>
		protected virtual byte[] CreateFeedUnitsCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// スリップの設定はSlipSelectionで行う。
			if (iStation == PTR_S.PTR_S_SLIP) iStation = m_objCurrentPrinterSetting.GetSlipSelection();

            ByteArray objUnitsCommand = new ByteArray();
			int iPageModeSize = 0;

			// Without a number one unit is fed; values above 9999 become 9999.
			if (!bNumFlag)
			{
				iNumber = 1;
			}
			else if (iNumber > 9999)
			{
				iNumber = 9999;
			}

			if (m_iDirection == PTR_PM.PTR_PM_LEFT || 
				m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
			{
				iPageModeSize = m_iPageModePrintAreaHeight;
			}
            else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
                m_iDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModeSize = m_iPageModePrintAreaWidth;
			}
			else
			{
				throw new PrinterCommandException((int) ErrorCode.Illegal, 1004, "PageModeDirection");
			}

			// The amount is converted from the map mode units to dots with the vertical resolution
			// of the resolved station before the overflow check.
			int iLineFeed = UnitConversion.ConvertMapToDot(iNumber, m_objPrinterCommonProperties.GetMapMode(), m_objDeviceCapabilityStruct.GetPrintDpiY(iStation));

			if (m_iHeightCursor + iLineFeed > iPageModeSize)
			{
				throw new PrinterCommandException((int) ErrorCode.Illegal, 1004,  
                    "The print data is sticking out of the valid print area.");
			}

			m_iHeightCursor = m_iHeightCursor + iLineFeed;
			objUnitsCommand.Append(m_objCommandCreator.GetCommandUnitFeed(iLineFeed));

			m_bESC_LineFeed = true;
			m_iWidthCharCursor = 0;

			return objUnitsCommand.GetBytes();
		}

		/// <summary>
		/// フォント種別コマンドを作成する。
		/// </summary>
		/// <param name="iNumber">数値。</param>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>フォント種別するコマンド。</returns>
		protected virtual byte[] CreateFontTypefaceCommand(int iNumber, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// スリップの設定はSlipSelectionで行う。
			if (iStation == PTR_S.PTR_S_SLIP) iStation = m_objCurrentPrinterSetting.GetSlipSelection();

			// FontTypefaceListプロパティはPrinterPropertyクラスで定義
			string[] strFontTypefaceList = m_objPrinterCommonProperties.GetFontTypefaceList();

			// An absent typeface list, or one holding a single empty name, leaves the typeface
			// unchanged and emits nothing; otherwise numbers from 0 to the list length are
			// accepted.
			if (strFontTypefaceList == null || 
				(strFontTypefaceList.Length == 1 && strFontTypefaceList[0].Equals("")))
			{
				return new byte[0];
			}

			if (iNumber < 0 || iNumber > strFontTypefaceList.Length)
			{
				return new byte[0];
			}

            ByteArray objTypeFaceCommand = new ByteArray();
			// 現在または指定がOCRBなら
			if (m_objCurrentPrinterSetting.GetFontTypefaceName().Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB )
					|| ( iNumber >= 1 && strFontTypefaceList[ iNumber - 1 ].Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB ) ) )
			{
				// Commands are produced only when OCR-B is involved, as the current or the
				// requested typeface; any other change is only recorded in the setting.
				int iLetterQuality = 0;

				if (m_objPrinterCommonProperties.GetStnLetterQuality(iStation))
				{
					iLetterQuality = 1;
				}

				// あたらしいフォント種別コマンドを生成
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				// Leaving OCR-B for the transaction typeface clears the name, sends the font and
				// quality, and then replays bold, underline, magnification and reverse video from
				// the state fields, now that the OCR-B guards in those methods no longer apply.
				if (iNumber == PrinterConst.PTR_TP_TRANSACTION)
				{
					int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
                    int iCharacterSet = m_objCurrentPrinterSetting.GetCharacterSet();

                    objTypeFaceCommand.Append(m_objCommandCreator.GetCommandFont(iFontIndex, m_bBold, m_iUnderLineThickness, m_aiFontSize[1], m_aiFontSize[0], iCharacterSet, iStation));
                    objTypeFaceCommand.Append(m_objCommandCreator.GetCommandQuality(iLetterQuality, iStation));
                    objTypeFaceCommand.Append(CreateBoldCommand(m_bBold, bThrowException));
                    objTypeFaceCommand.Append(CreateUnderlineCommand(true, m_iUnderLineThickness, bThrowException));
                    objTypeFaceCommand.Append(CreateFontSizeCommand(m_aiFontSize[1], m_aiFontSize[0], bThrowException));
                    objTypeFaceCommand.Append(CreateReverseVideoCommand(m_bReverseVideo, bThrowException));
				}
				else
				{
					// Switching to an OCR-B entry records its name and sends font type 1 with
					// quality 1.
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontTypefaceList[ iNumber - 1 ]);
                    objTypeFaceCommand.Append(m_objCommandCreator.GetCommandFontType(1, iStation));
                    objTypeFaceCommand.Append(m_objCommandCreator.GetCommandQuality(1, iStation));
				}
			}
			else
			{
				m_objCurrentPrinterSetting.SetFontTypeface(iNumber);
				if (iNumber >= 1)
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName(strFontTypefaceList[ iNumber - 1 ]);
				}
				else
				{
					m_objCurrentPrinterSetting.SetFontTypefaceName("");
				}
				return new byte[0];
			}
			return objTypeFaceCommand.GetBytes();
		}

		/// <summary>
		/// 下線モードコマンドを作成する。
		/// </summary>
		/// <param name="bNumFlag">実値の指定があるか</param>
		/// <param name="iNumber">下線の太さ。</param>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>下線モードコマンド。</returns>
		protected virtual byte[] CreateUnderlineCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// A station whose maximum underline thickness is 0 gets no command and keeps its
			// recorded thickness.
			int iUnderLineThicknessMax = m_objDeviceCapabilityStruct.GetUnderLineThicknessMax(iStation);

			if (!(iUnderLineThicknessMax > 0))
			{
				return new byte[0];
			}

			if (!bNumFlag)
			{
				iNumber = 1;
			}

			// 最大値を超える場合は最大値にする
			if (iNumber > iUnderLineThicknessMax)
			{
				// Thickness is capped at the device maximum, e.g. 5 with a maximum of 2 becomes 2,
				// and the capped value is what m_iUnderLineThickness records.
				iNumber = iUnderLineThicknessMax;
			}

			// 下線かつOCR-Bの設定では印字させない
			if ( m_objCurrentPrinterSetting.GetFontTypeface() != PrinterConst.PTR_TP_TRANSACTION 
					&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB ) 
					&& iNumber != 0)
			{
				return new byte[0];
			}

			int iFontIndex = m_objCurrentPrinterSetting.GetFontIndex();
            ByteArray objUnderlineCommand = new ByteArray();
            objUnderlineCommand.Append(m_objCommandCreator.GetCommandUnderline(iFontIndex, m_bBold, iNumber, m_aiFontSize[1], m_aiFontSize[0], iStation));
			m_iUnderLineThickness = iNumber;
			return objUnderlineCommand.GetBytes();
		}

		/// <summary>
		/// 文字色コマンドを作成する。
		/// </summary>
		/// <param name="bNumflag">実値の指定があるか</param>
		/// <param name="iNumber">文字列色指定。</param>
		/// <param name="bThrowException">文字色が指定できないときにExceptionをスローするか。</param>
		/// <returns>文字色コマンド。</returns>
		protected virtual byte[] CreateColorCommand(bool bNumflag, int iNumber, bool bThrowException)
		{
			// Without a number the PTR_AC_SECOND_COLOR_2 constant is used.
			if (!bNumflag)
			{
				iNumber = ColorConst.PTR_AC_SECOND_COLOR_2;
			}
			// 第1色以外かつOCR-Bの設定では印字させない
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if( m_objCurrentPrinterSetting.GetFontTypeface() != PrinterConst.PTR_TP_TRANSACTION 
					&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB ) 
					&& iNumber != ColorConst.PTR_AC_BLACK )
			{
				return new byte[0];
			}
            ByteArray objColorCommand = new ByteArray();
            objColorCommand.Append(m_objCommandCreator.GetCommandColor(iNumber, iStation));
			// m_iColor is updated only after the command is built; CreateNormalCommand reads it to
			// decide whether a color reset is needed.
			m_iColor = iNumber;
			return objColorCommand.GetBytes();
		}

		/// <summary>
		/// シェイディングコマンドを作成する。
		/// </summary>
		/// <param name="bNumflag">実値の指定があるか</param>
		/// <param name="iNumber">Shadingしきい値。</param>
		/// <param name="bThrowException">シェイディングが指定できないときにExceptionをスローするか。</param>
		/// <returns>シェイディングコマンド。</returns>
		protected virtual byte[] CreateShadingCommand(bool bNumflag, int iNumber, bool bThrowException)
		{
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// Shading capability is only queried; no bytes are produced.
			m_objDeviceCapabilityStruct.GetCapShading(iStation);
			return new byte[0];
		}

		/// <summary>
		/// 文字サイズコマンドを作成する。
		/// </summary>
		/// <param name="iHeight">文字の倍角の高さ。</param>
		/// <param name="iWidth">文字の倍角の幅。</param>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>文字サイズコマンド。</returns>
		protected virtual byte[] CreateFontSizeCommand(int iHeight, int iWidth, bool bThrowException)
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();

			// Out-of-range sizes are adjusted where possible: 0 becomes 1 and values above the
			// device maximum become that maximum, while a negative size returns nothing. Example:
			// height 6 with maximum 4 gives 4.
			if (iHeight < 1 || iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation) || 
				iWidth < 1 || iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
			{
				if (iHeight == 0) 
				{
					iHeight = 1;
				}
				else if (iHeight > m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation))
				{
					iHeight = m_objDeviceCapabilityStruct.GetMaxTimesFontHeight(iStation);
				}
				else if (iHeight < 0)
				{
					return new byte[0];
				}

				if (iWidth == 0) 
				{
					iWidth = 1;
				}
				else if (iWidth > m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation))
				{
					iWidth = m_objDeviceCapabilityStruct.GetMaxTimesFontWidth(iStation);
				}
				else if (iWidth < 0)
				{
					return new byte[0];
				}
			}

			if (m_objCurrentPrinterSetting.GetFontTypeface() != PrinterConst.PTR_TP_TRANSACTION 
					&& m_objCurrentPrinterSetting.GetFontTypefaceName().Equals( PrinterConst.PTR_TP_TYPEFACE_OCRB ) )
			{
				// OCRBなら倍角を実装しない
				if (iHeight != 1 || iWidth != 1)
				{
					// OCR-B allows only 1x1; a larger size returns nothing and leaves m_aiFontSize
					// unchanged.
					return new byte[0];
				}
			}

            ByteArray objFontSizeCommand = new ByteArray();
			// 内部で持っているフォントの状態を反映する
            objFontSizeCommand.Append(m_objCommandCreator.GetCommandFontSize(m_objCurrentPrinterSetting.GetFontIndex(), m_bBold, m_iUnderLineThickness, iHeight, iWidth, iStation));
			// The recorded factors drive the layout width of later characters and the factors used
			// by the bold, underline and tab commands.
			m_aiFontSize[0] = iWidth;		// Width
			m_aiFontSize[1] = iHeight;		// Height
			return objFontSizeCommand.GetBytes();
		}

		/// <summary>
		/// 拡張可変色モードコマンドを作成する。
		/// </summary>
		/// <param name="bNumFlag">実値の指定があるか</param>
		/// <param name="iNumber">数値。</param>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>拡張可変色モードコマンド。</returns>
		protected virtual byte[] CreateRGBColorCommand(bool bNumFlag, int iNumber, bool bThrowException)
		{
			// Returns no bytes in this class.
			return new byte[0];
		}

		/// <summary>
		/// 絶対印字水平位置取得コマンドを作成する。
		/// </summary>
		/// <param name="iPosition">水平位置。</param>
		/// <returns>絶対印字水平位置取得コマンド。</returns>
		protected virtual byte[] CreateHorizontalPositionCommand(int iPosition, bool bThrowException)
		{
            // Computes where the line starts across the area: right alignment ends the line one
            // dot before the edge, center splits the free space, left uses iPosition unchanged,
            // and plain alignment converts iPosition from map mode units with the horizontal
            // resolution.
            int iPageModePrintAreaWidth = 0;

			int iRealJustification = 0;

            if (m_iDirection == PTR_PM.PTR_PM_LEFT ||
                m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
			{
				iPageModePrintAreaWidth = m_iPageModePrintAreaWidth;    // ページモードの印字領域（横）
			}
			else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
					m_iDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModePrintAreaWidth = m_iPageModePrintAreaHeight;	// ページモードの印字領域（横）
			}

			if( m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_DOUBLE )
			{
				iPageModePrintAreaWidth  *= 2;
			}

			if (m_iAlignment == PTR_BC_ALIGNMENT.PTR_BC_RIGHT)
			{
				iRealJustification = iPageModePrintAreaWidth - ( m_iWidthCursor + 1 );
				if( iRealJustification < 0 )
				{
					iRealJustification = 0;
				}

				if( m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_DOUBLE )
				{
					iRealJustification /= 2;
				}
			}
			else if (m_iAlignment == PTR_BC_ALIGNMENT.PTR_BC_CENTER)
			{
				iRealJustification = ( iPageModePrintAreaWidth - m_iWidthCursor ) / 2;

				if( m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_DOUBLE )
				{
					iRealJustification /= 2;
				}
			
			}
			else if (m_iAlignment == PTR_BC_ALIGNMENT.PTR_BC_LEFT)
			{
				// ここで単位換算してしまうとDOUBLEのカウントが2ドットづつずれていく
				iRealJustification = iPosition;
			}
			else if (iPosition >= 0)
			{
				iRealJustification = UnitConversion.ConvertMapToDot( iPosition, 
							m_objPrinterCommonProperties.GetMapMode(), 
							m_objDeviceCapabilityStruct.GetPrintDpiX( m_iStationIndex ) );
			}

			if( m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_DOUBLE )
			{
				// The result is capped at the real area width, which is half the doubled width in
				// double density.
				if( iRealJustification > ( iPageModePrintAreaWidth / 2 ) )
				{
					iRealJustification = iPageModePrintAreaWidth / 2;
				}
			}
			else if ( iRealJustification > iPageModePrintAreaWidth )
			{
				 iRealJustification = iPageModePrintAreaWidth;
			}

            ByteArray objHorizontalPositionCommand = new ByteArray();
			
			// GetCommandPosition receives 0 here and 1 in CreateVerticalPositionCommand to select
			// the axis.
			objHorizontalPositionCommand.Append(m_objCommandCreator.GetCommandPosition(0, iRealJustification));

			return objHorizontalPositionCommand.GetBytes();
		}

		/// <summary>
		/// 絶対印字垂直位置取得コマンドを作成する。
		/// </summary>
		/// <param name="iPosition">垂直位置。</param>
		/// <returns>絶対印字垂直位置を指定するコマンド。</returns>
		protected virtual byte[] CreateVerticalPositionCommand(int iPosition, bool bThrowException)
		{
            int iPageModePrintAreaHeight = 0;

            if (m_iDirection == PTR_PM.PTR_PM_LEFT ||
                m_iDirection == PTR_PM.PTR_PM_180_ROTATED)
			{
				iPageModePrintAreaHeight = m_iPageModePrintAreaHeight;	// ページモードの印字領域（縦）
			}
			else if (m_iDirection == PTR_PM.PTR_PM_90_RIGHT ||
					m_iDirection == PTR_PM.PTR_PM_90_LEFT)
			{
				iPageModePrintAreaHeight = m_iPageModePrintAreaWidth;	// ページモードの印字領域（縦）
			}

			int iRealJustification = 0;

			iRealJustification = iPosition;

			if( m_iDensity == PTR_PM_DENSITY.PRINT_DENSITY_NORMAL )
			{
				// At normal density the position is lowered by one dot, at double density it is
				// used as given. Example: vertical position 0 with baseline 21 sends 20. The
				// result is kept between 0 and the area height.
				iRealJustification --;
			}

			if (iRealJustification > iPageModePrintAreaHeight)
			{
				iRealJustification = iPageModePrintAreaHeight;
			}
			else if (iRealJustification < 0)
			{
				// 上から飛び出さないように0にする
				iRealJustification = 0;
			}

            ByteArray objVerticalPositionCommand = new ByteArray();

			objVerticalPositionCommand.Append(m_objCommandCreator.GetCommandPosition(1, iRealJustification));

			return objVerticalPositionCommand.GetBytes();
		}

		/// <summary>
		/// ページモードの印字領域コマンドを作成する。
		/// </summary>
		/// <param name="objArea">ページモード印字領域rectangle。</param>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>ページモードの印字領域指定をするためのコマンド。</returns>
		protected virtual byte[] CreatePrintAreaCommand(Rectangle objArea, bool bThrowException)
		{
            ByteArray objAreaBuffer = new ByteArray();
            objAreaBuffer.Append(m_objCommandCreator.GetCommandPageModePrintArea(objArea));

            return objAreaBuffer.GetBytes();
		}

		/// <summary>
		/// 印字方向を選択することができるコマンドを作る
		/// </summary>
		/// <param name="bThrowException">フォント情報が見つからなかったときに、Exceptionをスローするか。</param>
		/// <returns>印字方向を指定することができるコマンド</returns>
		protected virtual byte[] CreatePrintDirectionCommand(bool bThrowException)
		{
			// 変更されていなければ、コマンドを送る意味がない
            if (m_iDirection == m_iDirectionOld)
            {
                return new byte[0];
            }

            ByteArray objPrintDirectionBuffer = new ByteArray();
            objPrintDirectionBuffer.Append(m_objCommandCreator.GetCommandPageModePrintDirection(m_iDirection));

            return objPrintDirectionBuffer.GetBytes();
		}

		/// <summary>
		/// 保存されたページモード印字情報の状態に戻す
		/// </summary>
		protected virtual void UndoPageModeData()
		{
			// ページモード印字データの記録に使ったArrayListの消去と新規作成
            m_listPageModeData.Clear();
            // Restores the state saved by SavePageModeData: packet list, current line and cursor
            // fields. Statistics counts are reset rather than restored, and the snapshot is
            // discarded afterwards, so each save allows one undo.
            m_listPageModeData = null;
            m_listPageModeData = (ArrayList)m_listCopyPageModeData.Clone();

            // 今までバッファしていたデータをコピー
            m_objBufferData = null;
            m_objBufferData = new ByteArray(m_objCopyBufferData.GetBytes());
            m_objBufferData.SetCodePage(m_objCopyBufferData.GetCodePage());

			// 統計情報を０クリアする
			m_objPrintStruct.ResetCountData();

			// 制御の為のパラメタをコピー
			m_iFeedValue = m_iCopyFeedValue;

			m_iPageModeHeight = m_iCopyPageModeHeight;
			m_iPageModeWidth = m_iCopyPageModeWidth;
			m_iWidthCursor = m_iCopyWidthCursor;
			m_iWidthCharCursor = m_iCopyCursorPosition;
			m_iHeightCursor = m_iCopyHeightCursor;
			m_iUnderLineDots = m_iCopyUnderLineDots;
			m_iMaxCharHeightDots = m_iCopyMaxCharHeightDots;
			m_iAboveBaseLineDots = m_iCopyAboveBaseLineDots;

			FlushSavedPageModeData();
		}

		/// <summary>
		/// 印字データバッファをリスト格納する
		/// </summary>
		protected virtual void AddDataBufferToList()
		{
			// 一時保存
			m_listPageModeData.Add(m_objBufferData);

			// データのバッファは新規作成して上書きする。
			m_objBufferData = null;
            // The current line is committed as a packet without positioning or feed commands, and
            // a new buffer with the current code page replaces it.
            m_objBufferData = new ByteArray();
            m_objBufferData.SetCodePage(ByteArray.GetCodePageIndex(m_objCurrentPrinterSetting.GetCharacterSet()));
		}

		/// <summary>
		/// 印字要求の位置情報を初期化する
		/// </summary>
		protected virtual void InitializePositionSetting()
		{
			// Cursors return to the start of the area and the running baseline to the standard
			// baseline of the page-mode station.
			m_iWidthCursor = 0;
			m_iHeightCursor = 0;
			// Stationからベースラインを取得する
            m_iCurrentBaseLine = m_objDeviceCapabilityStruct.GetBaseLineDots(m_iStationIndex);
		}

		/// <summary>
		/// 印字要求の行情報を初期化する
		/// </summary>
		protected virtual void InitializeLineSetting()
		{
            // The above-baseline extent starts from the setting's current character, with nothing
            // below the baseline and no feed yet.
            m_iAboveBaseLineDots = m_objCurrentPrinterSetting.GetCurrentCharAboveBaseLine();
			m_iBelowBaseLineDots = 0;
			m_iFeedValue = 0;
		}
		/// <summary>
		/// 罫線に係るコマンドを作成する
		/// </summary>
		/// <param name="iNumber">予定データの数値。</param>
		/// <param name="strAttribute">印字データ。</param>
		/// <param name="bThrowException">現在の設定で、罫線が印字できない時に、Exceptionをスローするか。</param>
		/// <returns>罫線制御にあたってのコマンド。</returns>
		protected virtual byte[] CreateRuledLineCommand( int iNumber, string strAttribute, bool bThrowException )
		{
			// Stationを取得する
			int iStation = m_objCurrentPrinterSetting.GetStation();
			// スリップの設定はSlipSelectionで行う。
			if (iStation == PTR_S.PTR_S_SLIP) iStation = m_objCurrentPrinterSetting.GetSlipSelection();

			// Ruled lines produce no bytes in this class; missing capability throws only when
			// bThrowException is set.
			if ( m_objPrinterCommonProperties.GetCapStnRuledLine( iStation ) == 0 )
			{
				if (bThrowException)
				{
					throw new PrinterCommandException((int) ErrorCode.Failure, 
						"Ruled line is not supported." );
				}
			}

			return new byte[0];
		}

		/// <summary>
		/// ステーション単位ストライクスルー設定を行う。
		/// </summary>
		/// <param name="iNumber">ストライクスルー指定値。</param>
		/// <param name="bEnable">有効／無効の設定。</param>
		/// <param name="bThrowException">サポートしない場合にExceptionをスローするか。</param>
		public void SetStrikeThrough( int iNumber, bool bEnable, bool bThrowException )
		{
			// Only the mode of m_objESCStrikeThrough changes here; in this class its command is
			// emitted when a barcode or bitmap is appended.
			int iStation = m_objCurrentPrinterSetting.GetStation();
			if( iStation == PTR_S.PTR_S_SLIP )
            {
                iStation = m_objCurrentPrinterSetting.GetSlipSelection();
            }

			// ストライクスルーをサポートしない場合
			if ( !m_objDeviceCapabilityStruct.GetStrikeThrough( iStation ) )
			{
				// An unsupported station leaves the mode unchanged.
				if ( bThrowException )
				{
					throw new PrinterCommandException((int) ErrorCode.Failure, 
						"Strike through is not supported." );
				}
				return;
			}

			// ストライクスルー有効／無効が有効かつパラメータが１以上
			if( bEnable )	
			{
				if( iNumber > 0 )
				{
					m_objESCStrikeThrough.SetStrikeThroughMode( true );	// 文字装飾モード、ストライクスルー
				}
				else
				{
					m_objESCStrikeThrough.SetStrikeThroughMode( false );	// 文字装飾モード、ストライクスルー
				}
			}
			else	// 有効／無効が無効
			{
				m_objESCStrikeThrough.SetStrikeThroughMode( false );	// 文字装飾モード、ストライクスルー
			}

		}

		/// <summary>
		/// ステーションストライクスルー印字用の装飾コマンドの出力
		/// </summary>
		/// <returns>ステーションストライクスルー印字用の装飾コマンド</returns>
		protected byte[] GetAttributeCommand()
		{
			// Builds the full decoration state for replay after strike-through. Empty slots are
			// filled with each decoration's neutral command, and since the Create methods update
			// state, this can also reset m_bBold, m_aiFontSize, m_iAlignment and
			// m_iUnderLineThickness and set m_iColor to 0.
			ByteArray commandAttribute = new ByteArray();
			try
			{
				if (m_abyAttributeBold == null || m_abyAttributeBold.Length == 0)
				{
					m_abyAttributeBold = CreateBoldCommand( false, false );
				}
				
				if (m_abyAttributeItalic == null || m_abyAttributeItalic.Length == 0)
				{
					m_abyAttributeItalic = CreateItalicCommand( false, false );
				}

				if (m_abyAttributeReverse == null || m_abyAttributeReverse.Length == 0)
				{
					m_abyAttributeReverse = CreateReverseVideoCommand( false, false );
				}
				
				if (m_abyAttributeFontSize == null || m_abyAttributeFontSize.Length == 0)
				{
					m_abyAttributeFontSize = CreateFontSizeCommand( 1 , 1, false );
				}

				if (m_abyAttributeAlignment == null || m_abyAttributeAlignment.Length == 0)
				{
					m_abyAttributeAlignment = CreateAlignmentCommand( PTR_BC_ALIGNMENT.PTR_BC_LEFT , false);
				}
				
				if (m_abyAttributeUnderline == null || m_abyAttributeUnderline.Length == 0)
				{
					m_abyAttributeUnderline = CreateUnderlineCommand( true , 0, false);
				}

				if (m_abyAttributeCustomColor == null || m_abyAttributeCustomColor.Length == 0)
				{
					m_abyAttributeCustomColor = CreateColorCommand( true, 0, false );
				}

				if (m_abyAttributeRGBColor == null || m_abyAttributeRGBColor.Length == 0)
				{
					m_abyAttributeRGBColor = CreateRGBColorCommand( true , 0, false);
				}
				
				if (m_abyAttributeShading == null || m_abyAttributeShading.Length == 0)
				{
					m_abyAttributeShading = CreateShadingCommand( true , 0, false);
				}

				// The nine decoration commands are appended in a fixed order; an exception while
				// filling the slots skips this step and returns an empty result.
				commandAttribute.Append(m_abyAttributeBold);
				commandAttribute.Append(m_abyAttributeItalic);
				commandAttribute.Append(m_abyAttributeReverse);
				commandAttribute.Append(m_abyAttributeFontSize);
				commandAttribute.Append(m_abyAttributeAlignment);
				commandAttribute.Append(m_abyAttributeUnderline);
				commandAttribute.Append(m_abyAttributeCustomColor);
				commandAttribute.Append(m_abyAttributeRGBColor);
				commandAttribute.Append(m_abyAttributeShading);
			}
			catch (Exception)
			{
			}

			return commandAttribute.GetBytes();
		}
	}
}
