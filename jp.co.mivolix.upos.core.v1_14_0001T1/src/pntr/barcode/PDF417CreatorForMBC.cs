/*
 * Builds the printer command bytes that print a PDF417 symbol, with its size worked out by an
 * external encoder and shaped by optional settings. Callers set options through SetOptionalInfo
 * and limits through SetMaxWidth and SetWidth, then call CreateBarCodeCommand. That call checks
 * the data length and passes the settings to EncodeBarcode through a BcodeInfStruct. From the
 * sizes it returns, the call derives rows, columns and quiet-zone margins, then joins the setup
 * commands, the data and the print command into one array. The option fields use -1 for "not set"
 * and keep their values until another PDF417OptionalInfo is passed in.
 */
namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	using System;

	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
	using jp.co.mivolix.uposcommon.barcode;
	using jp.co.mivolix.uposcommon;
	
	/// <summary>
	/// PDF417シンボルの生成を行う。
	/// </summary>
	public class PDF417CreatorForMBC:Base2DCode, BaseCode
	{
		/////////////////////////////////////////////////////////////////
		// 定数宣言
		/////////////////////////////////////////////////////////////////
		/// <summary>
		/// 最大列数
		/// </summary>
		protected const int PTR_PDF_MAX_COLUMNS	= 30;

		/// <summary>
		/// 最大行数
		/// </summary>
		protected const int PTR_PDF_MAX_ROWS	= 90;

		/// <summary>
		/// データの大きさに関する定数
		/// </summary>
		protected const int PTR_PDF_NUM_MODULES	= 17;

		/////////////////////////////////////////////////////////////////
		// インスタンス変数宣言
		/////////////////////////////////////////////////////////////////
		/// <summary>
		/// 高さ
		/// </summary>
		protected int m_iHeight;

		/// <summary>
		/// 幅
		/// </summary>
		protected int m_iWidth;

		/// <summary>
		/// 最大の高さ
		/// </summary>
		protected int m_iMaxHeight;

		/// <summary>
		/// 最大幅
		/// </summary>
		protected int m_iMaxWidth;

		/// <summary>
		/// 左マージン
		/// </summary>
		protected int m_iLeftMargin;

		/// <summary>
		/// 右マージン
		/// </summary>
		protected int m_iRightMargin;

		/// <summary>
		/// 上マージン
		/// </summary>
		protected int m_iTopMargin;

		/// <summary>
		/// 下マージン
		/// </summary>
		protected int m_iBottomMargin;

		/// <summary>
		/// 列数
		/// </summary>
		protected int m_iColumns;

		/// <summary>
		/// 行数
		/// </summary>
		protected int m_iRows;

		/// <summary>
		/// モジュール幅
		/// </summary>
		protected int m_iModuleWidth;

		/// <summary>
		/// モジュール高さ
		/// </summary>
		protected int m_iModuleHeight;

		// オプション情報保持用フィールド
		/// <summary>
		/// エラー訂正処理
		/// </summary>
		protected int m_iOptionErrorCorrection		= -1;
		/// <summary>
		/// コンパクトモード
		/// </summary>
		protected int m_iOptionCompactMode			= -1;
		/// <summary>
		/// 列数
		/// </summary>
		protected int m_iOptionColumnCount			= -1;
		/// <summary>
		/// 行数
		/// </summary>
		protected int m_iOptionRowCount				= -1;
		/// <summary>
		/// 高さ
		/// </summary>
		protected int m_iOptionHeight				= -1;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PDF417CreatorForMBC() : base()
		{
		}

		/// <summary>
		/// 上部マージン幅を返す。
		/// (バーコード上部に空けるXドット数を返す。)
		/// </summary>
		/// <returns>上部マージン幅</returns>
		public virtual int GetTopMargin()
		{
			// All four margins stay zero until CreateBarCodeCommand runs CheckQuietZone, which
			// sets each one to twice the module width.
			return m_iTopMargin;
		}

		/// <summary>
		/// 下部マージン幅を返す。
		/// (バーコード下部に空けるXドット数を返す。)
		/// </summary>
		/// <returns>下部マージン幅</returns>
		public virtual int GetBottomMargin()
		{
			return m_iBottomMargin;
		}

		/// <summary>
		/// 高さを返す。
		/// </summary>
		/// <returns>高さ</returns>
		public virtual int GetHeight()
		{
			// Set only by CheckSize, from the height the encoder reports; it is halved when the
			// height option is 1.
			return m_iHeight;
		}

		/// <summary>
		/// 高さを設定する。
		/// ※ 未使用
		/// </summary>
		/// <param name="iHeight">高さ</param>
		public virtual void SetHeight(int iHeight)
		{
		}

		/// <summary>
		/// 幅を返す。
		/// </summary>
		/// <returns>幅</returns>
		public virtual int GetWidth()
		{
			// Holds the caller's width until CheckSize replaces it with the width the encoder
			// computed, so a later call without SetWidth starts from the previous result.
			return m_iWidth;
		}

		/// <summary>
		/// 幅を設定する。
		/// </summary>
		/// <param name="iWidth">幅</param>
		public virtual void SetWidth(int iWidth)
		{
			//*--------------------------------------
			//* 引数(幅)チェック
			//*--------------------------------------
			if (iWidth < 0 || iWidth > m_iMaxWidth) {
				// m_iMaxWidth starts at 0, so SetMaxWidth must come first or any positive width is
				// rejected; a width of zero is accepted.
				throw new IllegalParameterException( 1004, "width");
			}

			//*--------------------------------------
			//* 引数(幅)上書き
			//*--------------------------------------
			m_iWidth = iWidth;
		}

		/// <summary>
		/// 高さの最大可能値を設定する。
		/// </summary>
		/// <param name="iMaxHeight">高さの最大可能値</param>
		public virtual void SetMaxHeight(int iMaxHeight)
		{
			//*--------------------------------------
			//* 引数(最大高さ)チェック
			//*--------------------------------------
			if (iMaxHeight < 0) {
				// Only negative values are rejected; zero is stored as is.
				throw new IllegalParameterException( 1004, "height");
			}

			//*--------------------------------------
			//* 引数(最大高さ)上書き
			//*--------------------------------------
			m_iMaxHeight = iMaxHeight;
		}

		/// <summary>
		/// 幅の最大可能値を設定する。
		/// </summary>
		/// <param name="iMaxWidth">幅の最大可能値</param>
		public virtual void SetMaxWidth(int iMaxWidth)
		{
			//*--------------------------------------
			//* 引数(最大幅)チェック
			//*--------------------------------------
			if (iMaxWidth < 0) {
				throw new IllegalParameterException( 1004, "width");
			}

			//*--------------------------------------
			//* 引数(最大幅)上書き
			//*--------------------------------------
			m_iMaxWidth = iMaxWidth;
		}

		/// <summary>
		/// 左マージン幅を返す。
		/// (バーコードの左側に空けるXドット数を返す。)
		/// </summary>
		/// <returns>左マージン幅</returns>
		public virtual int GetLeftMargin()
		{
			return m_iLeftMargin;
		}
		/// <summary>
		/// 右マージン幅を返す。
		/// (バーコードの右側に空けるXドット数を返す。)
		/// </summary>
		/// <returns>右マージン幅</returns>
		public virtual int GetRightMargin()
		{
			return m_iRightMargin;
		}

		/// <summary>
		/// モジュール1つ分の幅の大きさの最小値をセットする。
		/// </summary>
		/// <param name="iSize">モジュール1つ分の幅の大きさの最小値</param>
		public virtual void SetMinimumModuleSize(int iSize)
		{
			//* 処理なし
		}

		/// <summary>
		/// PDF417シンボルの生成を行う。
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		/// <returns>PDF417コマンド</returns>
		public virtual byte[] CreateBarCodeCommand(byte[] abyBarCodeData)
		{
			byte[] abyCommand = new byte[0];

			CheckParameter(abyBarCodeData);		//*-- 1.入力パラメータのチェック (3)

			// Must run before CheckQuietZone and GenerateCommand, because both read the module
			// width and column count that it sets.
			CheckSize(abyBarCodeData);			//*-- 2.バーコードサイズ指定のチェック (4)

			CheckQuietZone(abyBarCodeData);		//*-- 3.クワイエットゾーンのチェック (5)

			return GenerateCommand(abyBarCodeData);	//*-- 4.コマンドの生成 (6)
		}

		/// <summary>
		/// 1.入力パラメータのチェック<BR>
		/// 入力されたパラメータのチェックを行う。<BR>
		///   長さの適正で入力パラメータのチェックを行う。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckParameter(byte[] abyBarCodeData)
		{
			int iLength = abyBarCodeData.Length;

			// The upper bound keeps length + 3 inside the two-byte length field of the data store
			// command: 65532 + 3 = 65535, the largest value that fits.
			if (iLength < 1 || iLength > 65532) {
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}
		}

		/// <summary>
		/// 2.バーコードサイズ指定のチェック<BR>
		/// バーコードサイズのチェックを行う。<BR>
		///   PDF417の仕様から計算し、サイズが大きくならないか判断する。<BR>
		///     → 大きくなる場合はバーコード印刷可能サイズの最大値を取得し再計算。<BR>
		///     → 小さくなる場合は最小値(3)を設定して再計算。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckSize(byte[] abyBarCodeData)
		{
			//*--------------------------
			//* モジュールのサイズをセット
			//*--------------------------
			m_iModuleWidth	= 3;
			m_iModuleHeight	= 3;

			//*--------------------------
			//* 情報格納クラス作成
			//*--------------------------
			BcodeInfStruct	objBarCodeInfo		= new BcodeInfStruct();
			//*--------------------------
			//* 2次元シンボルデータ作成クラス作成
			//*--------------------------
			EncodeBarcode		objEncBarCode		= new EncodeBarcode();
			
			// These defaults match the error-level command GenerateCommand sends when no option is
			// set (level type '1', value 1).
			int		iErrCrctLevelType			= 1;
			int		iErrCrctLevel				= 1;
			
			if (m_iOptionErrorCorrection == -1) {
				iErrCrctLevelType				= 1;
				iErrCrctLevel					= 1;
			}
			else if (0 <= m_iOptionErrorCorrection 
				 && m_iOptionErrorCorrection <= 8) {
				// Values 0 to 8 are passed as a direct level with type 0.
				iErrCrctLevelType				= 0;
				iErrCrctLevel					= m_iOptionErrorCorrection;
			}
			else {
				iErrCrctLevelType				= 1;
				// Any other value is divided by ten with integer division, so an option of 25
				// gives level 2 with type 1; GenerateCommand applies the same division.
				iErrCrctLevel					= m_iOptionErrorCorrection / 10;
			}

			// Compact mode, column count and row count fall back to 0 when unset; height falls
			// back to the module height of 3.
			int		iOption						= m_iOptionCompactMode;
			if (iOption == -1) {
				iOption							= 0;
			}
			int		iColumn						= m_iOptionColumnCount;
			if (iColumn == -1) {
				iColumn							= 0;
			}
			int		iRow						= m_iOptionRowCount;
			if (iRow == -1) {
				iRow							= 0;
			}
			int		iHeight						= m_iOptionHeight;
			if (iHeight == -1) {
				iHeight							= m_iModuleHeight;
			}
			// A height option of 1 is raised to 2 for the encoder; the result is scaled back after
			// the size check.
			if (iHeight == 1) {
				iHeight							= 2;
			}
			
			
			objBarCodeInfo.SetType(257);									// バーコードの種類
			objBarCodeInfo.SetErrCrctLvlType(iErrCrctLevelType);			// 誤り訂正レベル種類
			objBarCodeInfo.SetErrCrctLvl(iErrCrctLevel);					// 誤り訂正レベル
			objBarCodeInfo.SetModuleWidth(m_iModuleWidth);					// モジュール幅
			objBarCodeInfo.SetModuleHeight(iHeight);						// モジュール高さ
			objBarCodeInfo.SetColumn(iColumn);								// 列数
			objBarCodeInfo.SetRow(iRow);									// 行数
			objBarCodeInfo.SetOption(iOption);								// オプション
			objBarCodeInfo.SetWidth(m_iWidth);								// レジスタ設定用バーコード幅
			
			// The encoder writes its computed width, height and module sizes into objBarCodeInfo,
			// and any nonzero return is treated as a failed fit.
			if (objEncBarCode.CheckSize(objBarCodeInfo, abyBarCodeData) != 0) {
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}
			m_iWidth					= objBarCodeInfo.GetWidth();			// 幅
			m_iHeight					= objBarCodeInfo.GetHeight();			// 高さ
			m_iModuleWidth				= objBarCodeInfo.GetModuleWidth();		// モジュール幅
			m_iModuleHeight				= objBarCodeInfo.GetModuleHeight();		// モジュール高さ
			
			// Undoes the raise to 2 made above. For example, an encoder height of 120 becomes 60
			// with a module height of 1.
			if (m_iOptionHeight == 1) {
				m_iHeight			= m_iHeight / 2;
				m_iModuleHeight		= 1;
			}
			
			// Rows are the height divided by one row's dot height. For example, 180 / (3 × 3)
			// gives 20 rows.
			m_iRows					= m_iHeight / (m_iModuleHeight * m_iModuleWidth);
			// Takes off 2 × 34 + 1 modules of fixed overhead from the width in modules, then
			// divides by 17 modules per column. For example, width 462 with module width 3 gives
			// (154 − 69) / 17 = 5 columns.
			m_iColumns				= (m_iWidth / m_iModuleWidth - 2 * 34 - 1) / PTR_PDF_NUM_MODULES;
		}

		/// <summary>
		/// 3.クワイエットゾーンのチェック<BR>
		/// クワイエットゾーンのチェックを行う。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// Two modules of quiet zone on each side; with a module width of 3 each margin is 6
			// dots.
			m_iLeftMargin	= m_iModuleWidth * 2;
			m_iRightMargin	= m_iModuleWidth * 2;
			m_iTopMargin	= m_iModuleWidth * 2;
			m_iBottomMargin	= m_iModuleWidth * 2;
		}

		/// <summary>
		/// 4.コマンドの生成<BR>
		/// PDF417コマンドを生成して、バイト配列にして返す。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		/// <returns>PDF417コマンド</returns>
		protected virtual byte[] GenerateCommand(byte[] abyBarCodeData)
		{
			// The output order is module width, columns, error level, then the optional rows,
			// height and compact commands, then the data length and data, and last the print
			// command.
			byte[]	aby						= new byte[0];
			int		iDataLength				= abyBarCodeData.Length;
			// The length field counts the data plus the three bytes 48, 'P', '0' that follow it,
			// split into low and high bytes. For example, 300 bytes gives 303, so the low byte is
			// 47 and the high byte is 1.
			int		upperL					= (iDataLength + 3) % 256;
			int		upperH					= (iDataLength + 3) / 256;

			//*--------------------------
			//* モジュールサイズを指定
			//*--------------------------
			byte[]	module					= {29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'C', (byte)m_iModuleWidth};
			//*--------------------------
			//* PDF417 版の列数を指定
			//*--------------------------
			byte[]	column					= new byte[0];
			// An explicit column count always wins. Without one, compact mode 1 sends 0 columns
			// and any other mode sends the count computed in CheckSize.
			if (m_iOptionColumnCount == -1) {
				if (m_iOptionCompactMode == 1) {
					column					= new byte[]{29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'A', 0};
				}
				else {
					column					= new byte[]{29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'A', (byte)m_iColumns};
				}
			}
			else {
				column						= new byte[]{29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'A', (byte)m_iOptionColumnCount};
			}
			//*--------------------------
			//* PDF417 行数指定丸め処理の指定
			//*--------------------------
			byte[]	row					= new byte[0];
			// Rows, height and compact mode are only sent when their option is set; the empty
			// arrays left otherwise add nothing when appended.
			if (m_iOptionRowCount != -1) {
				row							= new byte[]{29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'B', (byte)m_iOptionRowCount};
			}
			//*--------------------------
			//* PDF417 高さ指定丸め処理の指定
			//*--------------------------
			byte[]	height					= new byte[0];
			if (m_iOptionHeight != -1) {
				height						= new byte[]{29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'D', (byte)m_iOptionHeight};
			}
			//*--------------------------
			//* PDF417 モードの指定
			//*--------------------------
			byte[]	compact					= new byte[0];
			if (m_iOptionCompactMode != -1) {
				compact						= new byte[]{29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'F', (byte)m_iOptionCompactMode};
			}
			//*--------------------------
			//* 誤り訂正レベルを指定
			//*--------------------------
			byte[]	errorLevel				= new byte[0];
			if (m_iOptionErrorCorrection == -1) {
				// Default level sent when no error-correction option is set, the same values
				// CheckSize passed to the encoder.
				errorLevel					= new byte[]{29, (byte)'(', (byte)'k', 4, 0, 48, (byte)'E', (byte)'1', 1};
			}
			else if (0 <= m_iOptionErrorCorrection
				 && m_iOptionErrorCorrection <= 8) {
				// The level is sent as an ASCII digit. For example, 3 is sent as '3'.
				errorLevel					= new byte[]{29, (byte)'(', (byte)'k', 4, 0, 48, (byte)'E', (byte)'0', (byte)('0' + m_iOptionErrorCorrection)};
			}
			else {
				// Sends the value divided by ten as a raw byte. For example, 40 is sent as 4.
				errorLevel					= new byte[]{29, (byte)'(', (byte)'k', 4, 0, 48, (byte)'E', (byte)'1', (byte)(m_iOptionErrorCorrection / 10)};
			}
			//*--------------------------
			//* データ長を指定
			//*--------------------------
			byte[]	dataLength				= {29, (byte)'(', (byte)'k', (byte)upperL, (byte)upperH, 48, (byte)'P', (byte)'0'};
			//*--------------------------
			//* PDF417 ２次元シンボル印刷コマンド生成
			//*--------------------------
			byte[]	print					= {29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'Q', (byte)'0'};

			//*--------------------------
			//* モジュールサイズを結合
			//*--------------------------
			aby = Append(aby, module);

			//*--------------------------
			//* PDF417 版の列数を結合
			//*--------------------------
			aby = Append(aby, column);

			//*--------------------------
			//* 誤り訂正レベルを結合
			//*--------------------------
			aby = Append(aby, errorLevel);

			//*--------------------------
			//* PDF417 行数指定丸め処理を結合
			//*--------------------------
			aby = Append(aby, row);

			//*--------------------------
			//* PDF417 高さ指定丸め処理を結合
			//*--------------------------
			aby = Append(aby, height);

			//*--------------------------
			//* PDF417 モード指定を結合
			//*--------------------------
			aby = Append(aby, compact);

			//*--------------------------
			//* データ長指定コマンドを結合
			//*--------------------------
			aby = Append(aby, dataLength);

			//*--------------------------
			//* シンボル化対象データを結合
			//*--------------------------
			aby = Append(aby, abyBarCodeData);

			//*--------------------------
			//* PDF417 ２次元シンボル印刷コマンド生成
			//*--------------------------
			aby = Append(aby, print);

			return aby;
		}

		/// <summary>
		/// 連結したバイト配列を返す。
		/// </summary>
		/// <param name="aby1">引数1</param>
		/// <param name="aby2">引数2</param>
		/// <returns>連結したバイト配列</returns>
		protected virtual byte[] Append(byte[] aby1, byte[] aby2)
		{
			int		iLength1	= aby1.Length;
			int		iLength2	= aby2.Length;

			// Each call builds a new array and leaves both inputs unchanged, so repeated appends
			// copy the growing buffer each time.
			byte[]	aby			= new byte[iLength1 + iLength2];

			Array.Copy(aby1, 0, aby, 0, iLength1);
			Array.Copy(aby2, 0, aby, iLength1, iLength2);

			return aby;
		}

		/// <summary>
		/// オプション情報を設定する
		/// </summary>
		/// <param name="iaOptionalInfo">オプション情報</param>
		public virtual void SetOptionalInfo(object iaOptionalInfo)
		{
			//* オプション情報を設定
			if (!(iaOptionalInfo is PDF417OptionalInfo)) {
				// Any other object, null included, returns early and leaves the earlier options in
				// place.
				return;
			}
			// All five values are copied as given, including -1, which later steps read as "not
			// set".
			m_iOptionErrorCorrection	= ((PDF417OptionalInfo) iaOptionalInfo).GetErrorCorrection();
			m_iOptionCompactMode		= ((PDF417OptionalInfo) iaOptionalInfo).GetCompactMode();
			m_iOptionColumnCount		= ((PDF417OptionalInfo) iaOptionalInfo).GetColumnCount();
			m_iOptionRowCount			= ((PDF417OptionalInfo) iaOptionalInfo).GetRowCount();
			m_iOptionHeight				= ((PDF417OptionalInfo) iaOptionalInfo).GetHeight();

		}

		/// <summary>
		/// 印字密度を設定する(X方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintDpiX(int iPrintDPI)
		{
		}

		/// <summary>
		/// 印字密度を設定する(Y方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintDpiY(int iPrintDPI)
		{
		}

		/// <summary>
		/// 印字領域幅を設定する(X方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintAreaX(int iPrintDPI)
		{
		}

		/// <summary>
		/// 印字領域幅を設定する(Y方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetPrintAreaY(int iPrintDPI)
		{
		}

		/// <summary>
		/// HRI文字サイズを設定する(X方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetHRIFontSizeX(int iPrintDPI)
		{
		}

		/// <summary>
		/// HRI文字サイズを設定する(Y方向)
		/// </summary>
		/// <param name="iPrintDPI">印字密度</param>
		public virtual void SetHRIFontSizeY(int iPrintDPI)
		{
		}

		/// <summary>
		/// Symbology Typeを設定する
		/// </summary>
		/// <param name="iSymbologyType">Symbology Type</param>
		public virtual void SetSymbologyType(int iSymbologyType)
		{
		}

		/// <summary>
		/// HRI文字サイズ(X方向)を取得する
		/// </summary>
		/// <returns>HRI文字サイズ(X方向)</returns>
		public virtual int GetHRIFontSizeX()
		{
			return 0;
		}

		/// <summary>
		/// HRI文字サイズ(Y方向)を取得する
		/// </summary>
		/// <returns>HRI文字サイズ(Y方向)</returns>
		public virtual int GetHRIFontSizeY()
		{
			return 0;
		}

		/// <summary>
		/// Text位置を取得する
		/// </summary>
		/// <returns>Text位置</returns>
		public virtual int GetText() {
			return 0;
		}

		/// <summary>
		/// 上連結線数を取得する。
		/// </summary>
		/// <returns>上連結線数</returns>
		public virtual int GetAboveLine() {
			return 0;
		}

		/// <summary>
		/// 下連結線数を取得する。
		/// </summary>
		/// <returns>下連結線数</returns>
		public virtual int GetBelowLine() {
			// The bottom line count equals the symbol height from the last size calculation.
			return GetHeight();
		}

		/// <summary>
		/// 上部連結線数と下部連結線数を設定する。
		/// </summary>
		/// <param name="iText">Text有無</param>
		public virtual void SetText(int iText) {
			//* 処理なし
		}
	}
}
