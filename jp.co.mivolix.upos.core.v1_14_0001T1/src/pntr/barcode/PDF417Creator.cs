namespace jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode
{
	using System;

	using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.barcode;
	using jp.co.mivolix.uposcommon.barcode;

	using jp.co.mivolix.uposcommon;
	
	/// <summary>
	/// PDF417シンボルの生成を行う。
	/// </summary>
	public class PDF417Creator:Base2DCode, BaseCode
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

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PDF417Creator() : base()
		{
		}

		/// <summary>
		/// 上部マージン幅を返す。
		/// (バーコード上部に空けるXドット数を返す。)
		/// </summary>
		/// <returns>上部マージン幅</returns>
		public virtual int GetTopMargin()
		{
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

			// The order matters: CheckSize sets the module width and column count, CheckQuietZone
			// derives the margins from that module width, and GenerateCommand writes both into the
			// command.
			CheckParameter(abyBarCodeData);		//*-- 1.入力パラメータのチェック (3)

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

			// Accepted lengths are 1 to 65532. The length field sent later is the data length plus
			// 3, so the largest value, 65535, still fits in two bytes.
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
			bool		bSet		= false;
			int			iColSize	= 0;
			int			iWidth		= 0;
			int			iCWCnt		= 0;
			
			//*--------------------------
			//* モジュールのサイズをセット
			//*--------------------------
			m_iModuleWidth	= 3;
			// The module is fixed at 3 by 3 dots. Every width, height and margin below is a
			// multiple of this.
			m_iModuleHeight	= 3;

			//*--------------------------
			//* 列数の算出
			//*--------------------------
			for (iColSize = 1; iColSize <= PTR_PDF_MAX_COLUMNS; iColSize++) {
				//* 版のwidth算出
				iWidth	=	(34 + iColSize * PTR_PDF_NUM_MODULES + 35) * m_iModuleWidth;
				// A symbol with c columns is (34 + 17c + 35) modules wide. At 3 dots per module, 1
				// column is 258 dots and each extra column adds 51. Once the maximum width is
				// passed, the loop steps back one column.
				if (iWidth > m_iMaxWidth) {
					bSet = true;
					iWidth -= (PTR_PDF_NUM_MODULES * m_iModuleWidth);
					iColSize--;
					break;
				}
				else if (iWidth > m_iWidth) {
					//*--------------------------
					//* 指定された幅に最大に列数を設定
					//*--------------------------
					bSet = true;

					// If even one column is wider than the requested width, one column is still
					// kept rather than dropping to zero.
					if (iColSize == 1) {
						break;
					}
					else {
						iWidth -= (PTR_PDF_NUM_MODULES * m_iModuleWidth);
						iColSize--;
					}
					
					break;
				}
			}
			//*--------------------------
			//* 全ての文字列が印刷出来ない場合はエラー
			//*--------------------------
			if (bSet == false) {
				// Reached only when the loop ran through all 30 columns without any width
				// exceeding either limit.
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}

			//*--------------------------
			//* 1列以上印刷できないとエラー
			//*--------------------------
			if (iColSize <= 0) {
				// The column count is 0 when a single column is already wider than the maximum
				// width.
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}

			//*--------------------------
			//* データに必要なコードワード数を計算
			//*--------------------------
			PDF417CodeInfo		objInfo		= new PDF417CodeInfo();
			// The number of codewords depends on the column count, so this call must come after
			// the column loop.
			iCWCnt = objInfo.GetCodeWordCount(abyBarCodeData, iColSize);

			//*--------------------------
			//* コードワード数から必要な行数を算出
			//*--------------------------
			m_iRows = iCWCnt / iColSize;
			// Rounds up so every codeword gets a row. For example, 100 codewords in 6 columns
			// needs 17 rows.
			if (iCWCnt % iColSize != 0) {
				m_iRows++;
			}

			//*--------------------------
			//* 縦方向の行数が90を超えないかチェック
			//*--------------------------
			if (m_iRows > PTR_PDF_MAX_ROWS) {
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}
			//*--------------------------
			//* 縦方向の幅と最大高さから、印刷可能なサイズを超えないかチェック
			//*--------------------------
			if (m_iRows * m_iModuleWidth * m_iModuleHeight > m_iMaxHeight) {
				// The height is rows × module width × module height. For example, 17 rows gives 17
				// × 3 × 3 = 153 dots.
				throw new PrintBarCodeException( 1004, "\"data\" is too big to fit in the form.");
			}

			//*--------------------------
			//* 幅を設定
			//*--------------------------
			m_iWidth		= iWidth;

			//*--------------------------
			//* 高さを設定
			//*--------------------------
			m_iHeight		= m_iModuleWidth * m_iModuleHeight *m_iRows;

			//*--------------------------
			//* 列数を設定
			//*--------------------------
			m_iColumns		= iColSize;
		}

		/// <summary>
		/// 3.クワイエットゾーンのチェック<BR>
		/// クワイエットゾーンのチェックを行う。<BR>
		/// </summary>
		/// <param name="abyBarCodeData">シンボル化するデータ</param>
		protected virtual void CheckQuietZone(byte[] abyBarCodeData)
		{
			// All four quiet-zone margins are two modules, which is 6 dots with the fixed module
			// size.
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
			byte[] aby			= new byte[0];
			int iDataLength		= abyBarCodeData.Length;
			// The length field covers the data plus the 3 bytes 48, 'P', '0' that come before it,
			// sent low byte first. For example, 300 data bytes gives 303, so L = 47 and H = 1.
			int upperL			= (iDataLength + 3) % 256;
			int upperH			= (iDataLength + 3) / 256;

			//*--------------------------
			//* モジュールサイズを指定
			//*--------------------------
			byte[] module		= {29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'C', (byte)m_iModuleWidth};
			//*--------------------------
			//* PDF417 版の列数を指定
			//*--------------------------
			byte[] column		= {29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'A', (byte)m_iColumns};
			//*--------------------------
			//* 誤り訂正レベルを指定
			//*--------------------------
			byte[] errorLevel	= {29, (byte)'(', (byte)'k', 4, 0, 48, (byte)'E', (byte)'1', 1};
			//*--------------------------
			//* データ長を指定
			//*--------------------------
			byte[] dataLength	= {29, (byte)'(', (byte)'k', (byte)upperL, (byte)upperH, 48, (byte)'P', (byte)'0'};
			//*--------------------------
			//* PDF417 ２次元シンボル印刷コマンド生成
			//*--------------------------
			byte[] print		= {29, (byte)'(', (byte)'k', 3, 0, 48, (byte)'Q', (byte)'0'};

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

			// Each call allocates a new array and leaves both inputs unchanged. Empty inputs
			// simply add nothing.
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
			//* 処理なし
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
			// The value below the symbol is its full height, because there is nothing above it.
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
