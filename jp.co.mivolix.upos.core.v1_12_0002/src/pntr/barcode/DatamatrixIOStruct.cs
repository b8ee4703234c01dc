/*
 * Carries the inputs and outputs of one Data Matrix print-command build. The inputs are the symbol
 * type, the data bytes and their size, the requested barcode size, the printable area and the
 * minimum module size. The module size, barcode size and symbol size outputs and the result code
 * are held in fields of their own, so reading an output never returns the matching input. Every
 * member is a virtual getter or setter with no checks, and fields not set stay at 0, with the data
 * array at null.
 */
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.barcode
{
    /// <summary>
    /// データマトリックス印刷コマンド作成ライブラリ入出力構造体
    /// </summary>
    public class DatamatrixIOStruct
    {
        // エンコードリザルト
        public const int DATAMATRIX_ENCODE_RESULT_SUCCESS   = 0;
        /// <summary>
        /// SUCCESS is 0, the int default, so GetiResult reports success before SetiResult is ever
        /// called.
        /// </summary>
        public const int DATAMATRIX_ENCODE_RESULT_ERROR     = 1;
        /// <summary>
        /// Distinct from the general error code 1, so a caller comparing the result can tell a size
        /// overflow from other failures.
        /// </summary>
        public const int DATAMATRIX_ENCODE_RESULT_SIZE_OVER = 2;

        // シンボルタイプ
        private int iSymbolType;

        // バーコードデータ
        private byte[] pBarcodeData;

        // バーコードデータサイズ
        private int iBarcodeDataSize;

        // バーコードサイズX(ドット)
        private int iBarcodeSizeX;

        // バーコードサイズY(ドット)
        private int iBarcodeSizeY;

        // 印刷可能領域X(ドット)
        private int iPrintAreaX;

        // 印刷可能領域Y(ドット)
        private int iPrintAreaY;

        // POS値：最小モジュールサイズ
        private int iMinimumModuleSize;

        // 出力値(iBarcodeModuleSize)
        private int Output_iBarcodeModuleSize;

        // 出力値(iBarcodeSizeX)
        private int Output_iBarcodeSizeX;

        // 出力値(iBarcodeSizeY)
        private int Output_iBarcodeSizeY;

        // 出力値(iSymbolSizeX)
        private int Output_iSymbolSizeX;

        // 出力値(iSymbolSizeY)
        private int Output_iSymbolSizeY;

        // ライブラリ処理結果
        private int iResult;

        /// <summary>
        /// シンボルタイプを取得する
        /// </summary>
        public virtual int GetiSymbolType()
        {
            // Returns 0 until set; symbol type values are not checked here.
            return iSymbolType;
        }

        /// <summary>
        /// シンボルタイプを設定する
        /// </summary>
        /// <param name="iSymbolType">シンボルタイプ</param>
        public virtual void SetiSymbolType( int iSymbolType )
        {
            this.iSymbolType = iSymbolType;

            // A bare return at the end of a void method has no effect; the setters below repeat
            // it.
            return;
        }

        /// <summary>
        /// バーコードデータを取得する
        /// </summary>
        public virtual byte[] GetpBarcodeData()
        {
            // Returns the stored array reference, not a copy, so later changes to the array show
            // through; null until set.
            return pBarcodeData;
        }

        /// <summary>
        /// バーコードデータを設定する
        /// </summary>
        /// <param name="pBarcodeData">バーコードデータ</param>
        public virtual void SetpBarcodeData( byte[] pBarcodeData )
        {
            // Stores the reference as given and leaves the size field unchanged, so
            // SetiBarcodeDataSize has to be called separately.
            this.pBarcodeData = pBarcodeData;

            return;
        }

        /// <summary>
        /// バーコードデータサイズを取得する
        /// </summary>
        public virtual int GetiBarcodeDataSize()
        {
            return iBarcodeDataSize;
        }

        /// <summary>
        /// バーコードデータサイズを設定する
        /// </summary>
        /// <param name="iBarcodeDataSize">バーコードデータサイズ</param>
        public virtual void SetiBarcodeDataSize( int iBarcodeDataSize )
        {
            // Nothing ties this to the array length: a size of 10 is stored alongside a 4-byte
            // array without complaint.
            this.iBarcodeDataSize = iBarcodeDataSize;

            return;
        }

        /// <summary>
        /// バーコードサイズX(ドット)を取得する
        /// </summary>
        public virtual int GetiBarcodeSizeX()
        {
            return iBarcodeSizeX;
        }

        /// <summary>
        /// バーコードサイズX(ドット)を設定する
        /// </summary>
        /// <param name="iBarcodeSizeX">バーコードサイズX(ドット)</param>
        public virtual void SetiBarcodeSizeX( int iBarcodeSizeX )
        {
            // Requested width in dots; the output width is held separately in
            // Output_iBarcodeSizeX.
            this.iBarcodeSizeX = iBarcodeSizeX;

            return;
        }

        /// <summary>
        /// バーコードサイズY(ドット)を取得する
        /// </summary>
        public virtual int GetiBarcodeSizeY()
        {
            return iBarcodeSizeY;
        }

        /// <summary>
        /// バーコードサイズY(ドット)を設定する
        /// </summary>
        /// <param name="iBarcodeSizeY">バーコードサイズY(ドット)</param>
        public virtual void SetiBarcodeSizeY( int iBarcodeSizeY )
        {
            this.iBarcodeSizeY = iBarcodeSizeY;

            return;
        }

        /// <summary>
        /// 印刷可能領域X(ドット)を取得する
        /// </summary>
        public virtual int GetiPrintAreaX()
        {
            return iPrintAreaX;
        }

        /// <summary>
        /// 印刷可能領域X(ドット)を設定する
        /// </summary>
        /// <param name="iPrintAreaX">印刷可能領域X(ドット)</param>
        public virtual void SetiPrintAreaX( int iPrintAreaX )
        {
            // Printable area width in dots, held apart from the requested barcode width; nothing
            // here compares the two.
            this.iPrintAreaX = iPrintAreaX;

            return;
        }

        /// <summary>
        /// 印刷可能領域Y(ドット)を取得する
        /// </summary>
        public virtual int GetiPrintAreaY()
        {
            return iPrintAreaY;
        }

        /// <summary>
        /// 印刷可能領域Y(ドット)を設定する
        /// </summary>
        /// <param name="iPrintAreaY">印刷可能領域Y(ドット)</param>
        public virtual void SetiPrintAreaY( int iPrintAreaY )
        {
            this.iPrintAreaY = iPrintAreaY;

            return;
        }

        /// <summary>
        /// POS値：最小モジュールサイズを取得する
        /// </summary>
        public virtual int GetiMinimumModuleSize()
        {
            return iMinimumModuleSize;
        }

        /// <summary>
        /// POS値：最小モジュールサイズを設定する
        /// </summary>
        /// <param name="iMinimumModuleSize">POS値：最小モジュールサイズ</param>
        public virtual void SetiMinimumModuleSize( int iMinimumModuleSize )
        {
            // Stored as given; zero or negative sizes are not rejected here.
            this.iMinimumModuleSize = iMinimumModuleSize;

            return;
        }

        /// <summary>
        /// 出力値(iBarcodeModuleSize)を取得する
        /// </summary>
        public virtual int GetOutput_iBarcodeModuleSize()
        {
            return Output_iBarcodeModuleSize;
        }

        /// <summary>
        /// 出力値(iBarcodeModuleSize)を設定する
        /// </summary>
        /// <param name="output_iBarcodeModuleSize">出力値(iBarcodeModuleSize)</param>
        public virtual void SetOutput_iBarcodeModuleSize( int output_iBarcodeModuleSize )
        {
            // The parameter differs from the field only in the case of its first letter; C# is
            // case-sensitive, so this assigns the field.
            Output_iBarcodeModuleSize = output_iBarcodeModuleSize;

            return;
        }

        /// <summary>
        /// 出力値（iBarcodeSizeX）を取得する
        /// </summary>
        public virtual int GetOutput_iBarcodeSizeX()
        {
            return Output_iBarcodeSizeX;
        }

        /// <summary>
        /// 出力値（iBarcodeSizeX）を設定する
        /// </summary>
        /// <param name="output_iBarcodeSizeX">出力値（iBarcodeSizeX）</param>
        public virtual void SetOutput_iBarcodeSizeX( int output_iBarcodeSizeX )
        {
            // The output width lives in its own field, so setting it leaves the requested
            // iBarcodeSizeX untouched.
            Output_iBarcodeSizeX = output_iBarcodeSizeX;

            return;
        }

        /// <summary>
        /// 出力値（iBarcodeSizeY）を取得する
        /// </summary>
        public virtual int GetOutput_iBarcodeSizeY()
        {
            return Output_iBarcodeSizeY;
        }

        /// <summary>
        /// 出力値（iBarcodeSizeY）を設定する
        /// </summary>
        /// <param name="output_iBarcodeSizeY">出力値（iBarcodeSizeY）</param>
        public virtual void SetOutput_iBarcodeSizeY( int output_iBarcodeSizeY )
        {
            // Like the X output, this leaves the requested iBarcodeSizeY unchanged.
            Output_iBarcodeSizeY = output_iBarcodeSizeY;

            return;
        }

        /// <summary>
        /// 出力値（iSymbolSizeX）を取得する
        /// </summary>
        public virtual int GetOutput_iSymbolSizeX()
        {
            return Output_iSymbolSizeX;
        }

        /// <summary>
        /// 出力値（iSymbolSizeX）を設定する
        /// </summary>
        /// <param name="output_iSymbolSizeX">出力値（iSymbolSizeX）</param>
        public virtual void SetOutput_iSymbolSizeX( int output_iSymbolSizeX )
        {
            // Symbol size outputs are kept apart from the barcode size outputs, so both pairs can
            // be read after one build.
            Output_iSymbolSizeX = output_iSymbolSizeX;

            return;
        }

        /// <summary>
        /// 出力値（iSymbolSizeY）を取得する
        /// </summary>
        public virtual int GetOutput_iSymbolSizeY()
        {
            return Output_iSymbolSizeY;
        }

        /// <summary>
        /// 出力値（iSymbolSizeY）を設定する
        /// </summary>
        /// <param name="output_iSymbolSizeY">出力値（iSymbolSizeY）</param>
        public virtual void SetOutput_iSymbolSizeY( int output_iSymbolSizeY )
        {
            Output_iSymbolSizeY = output_iSymbolSizeY;

            return;
        }

        /// <summary>
        /// ライブラリ処理結果を取得する
        /// </summary>
        public virtual int GetiResult()
        {
            // Returns 0, equal to DATAMATRIX_ENCODE_RESULT_SUCCESS, when never set.
            return iResult;

        }

        /// <summary>
        /// ライブラリ処理結果を設定する
        /// </summary>
        /// <param name="iResult">ライブラリ処理結果</param>
        public virtual void SetiResult( int iResult )
        {
            // Any int is stored; values other than 0, 1 and 2 match none of the result constants
            // above.
            this.iResult = iResult;

            return;
        }
    }
}
