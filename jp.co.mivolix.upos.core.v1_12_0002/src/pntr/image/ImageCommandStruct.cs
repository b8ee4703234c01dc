// Core v1_12_0002 lacks this type; taken over from the v1_14_0001T1 copy (jp.co.mivolix.upos.core.v1_14_0001T1/src/pntr/image/ImageCommandStruct.cs).
using jp.co.mivolix.uposcommon.core.v1_14_0001.util;

namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.image
{
    /// <summary>
    /// イメージ印刷指示情報構造体
    /// </summary>
    public class ImageCommandStruct : CommonStruct
    {
        /// <summary>Function type of an image printed from its registration (NV or download memory).</summary>
        public const int IMAGE_PRINT_REGISTERED = 0;
        /// <summary>
        /// イメージ印刷指示のタイプ
        /// </summary>
        private int m_iCommandType = 0;

        /// <summary>
        /// グラフイメージサイズ
        /// </summary>
        private int m_iFunctionType = 0;

        /// <summary>
        /// 横拡大：１〜８（1〜16）
        /// </summary>
        private int m_iWidthScale = 1;

        /// <summary>
        /// 縦拡大：１〜８（1〜16）
        /// </summary>
        private int m_iHeightScale = 1;

        /// <summary>
        /// イメージ横幅（ドット）
        /// </summary>
        private int m_iImageWidth = 1;

        /// <summary>
        /// イメージ縦幅（ドット）
        /// </summary>
        private int m_iImageHeight = 1;

        /// <summary>
        /// １コマンドの最大下げ幅
        /// </summary>
        private int m_iMaxCommandHeight = 0;

        /// <summary>
        /// 下げ幅ドット数
        /// 片面プリンタ横印刷で使用
        /// </summary>
        private int m_iLineFeedDots = 8;

        /// <summary>
        /// ダウンロードイメージの場合　プリンタに登録されたイメージの名前
        /// </summary>
        private int m_iKeyCode = 0;

        /// <summary>
        /// 通常印刷フラグ
        /// </summary>
        private bool m_bNormalPrint = false;

        /// <summary>
        /// ページモード印刷フラグ
        /// </summary>
        private bool m_bPageModePrint = false;

        /// <summary>
        /// イメージ印刷指示のタイプ の 取得
        /// </summary>
        /// <returns>
        /// ・ SetBitmapで指定した場合<br/>
        /// BitmapType引数に指定した値<br/>
        /// ・ ダウンロードイメージの場合<br/>
        /// イメージダウンロード印刷メソッドでデータ作成時に決定
        /// </returns>
        public virtual int GetCommandType()
        {
            // The graph and download classes switch on this value. Any value they do not list
            // makes them return null.
            return m_iCommandType;
        }

        /// <summary>
        /// イメージ印刷指示のタイプ の 設定
        /// </summary>
        /// <param name="iCommandType">
        /// イメージ印刷指示のタイプ
        /// </param>
        public virtual void SetCommandType(int iCommandType)
        {
            m_iCommandType = iCommandType;
        }

        /// <summary>
        /// グラフイメージサイズ の 取得
        /// </summary>
        /// <returns>
        /// グラフイメージサイズ
        /// </returns>
        public virtual int GetFunctionType()
        {
            // This is a bit field that is tested by mask. REDUCE_FILTER1 selects the short raster
            // header, and GRAPH_CLM_HIRESOLUTION (the sign bit) selects high-resolution columns.
            return m_iFunctionType;
        }

        /// <summary>
        /// グラフイメージサイズ の 設定
        /// </summary>
        /// <param name="iFunctionType">
        /// グラフイメージサイズ
        /// </param>
        public virtual void SetFunctionType(int iFunctionType)
        {
            m_iFunctionType = iFunctionType;
        }

        /// <summary>
        /// 横拡大（１～８別の言い方では１～１６） の 取得
        /// </summary>
        /// <returns>
        /// 横拡大（１～８別の言い方では１～１６）
        /// </returns>
        public virtual int GetWidthScale()
        {
            return m_iWidthScale;
        }

        /// <summary>
        /// 横拡大（修正無し） の 設定
        /// </summary>
        /// <param name="iWidthScale">
        /// 横拡大（修正無し）
        /// </param>
        public virtual void SetWidthScale(int iWidthScale)
        {
            // This is stored without checks. The command builders reject values outside 1 to 16.
            m_iWidthScale = iWidthScale;
        }

        /// <summary>
        /// 縦拡大（１～８別の言い方では１～１６） の 取得
        /// </summary>
        /// <returns>
        /// 縦拡大（１～８別の言い方では１～１６）
        /// </returns>
        public virtual int GetHeightScale()
        {
            return m_iHeightScale;
        }

        /// <summary>
        /// 縦拡大（修正無し） の 設定
        /// </summary>
        /// <param name="iHeightScale">
        /// 縦拡大（修正無し）
        /// </param>
        public virtual void SetHeightScale(int iHeightScale)
        {
            m_iHeightScale = iHeightScale;
        }

        /// <summary>
        /// イメージ横幅（ドット）の取得
        /// </summary>
        /// <returns>
        /// イメージ横幅（ドット）
        /// </returns>
        public virtual int GetImageWidth()
        {
            return m_iImageWidth;
        }

        /// <summary>
        /// イメージ横幅（ドット）の設定
        /// </summary>
        /// <param name="iImageWidth">
        /// イメージ横幅（ドット）
        /// </param>
        public virtual void SetImageWidth(int iImageWidth)
        {
            m_iImageWidth = iImageWidth;
        }

        /// <summary>
        /// イメージ縦幅（ドット）の取得
        /// </summary>
        /// <returns>
        /// イメージ縦幅（ドット）
        /// </returns>
        public virtual int GetImageHeight()
        {
            return m_iImageHeight;
        }

        /// <summary>
        /// イメージ縦幅（ドット）の設定
        /// </summary>
        /// <param name="iImageHeight">
        /// イメージ縦幅（ドット）
        /// </param>
        public virtual void SetImageHeight(int iImageHeight)
        {
            m_iImageHeight = iImageHeight;
        }

        /// <summary>
        /// 1コマンドの最大下げ幅の取得
        /// </summary>
        /// <returns>
        /// 1コマンドの最大下げ幅
        /// </returns>
        public virtual int GetMaxCommandHeight()
        {
            // This starts at 0. Graph raster divides by it, so a caller must set a positive value
            // before building a command.
            return m_iMaxCommandHeight;
        }

        /// <summary>
        /// 1コマンドの最大下げ幅の設定
        /// </summary>
        /// <param name="iMaxCommandHeight">
        /// Column Image：下げ幅の上限
        /// Raster / Gras Raster：印刷最大行数
        /// </param>
        public virtual void SetMaxCommandHeight(int iMaxCommandHeight)
        {
            m_iMaxCommandHeight = iMaxCommandHeight;
        }

        /// <summary>
        /// 下げ幅ドット数の取得
        /// </summary>
        /// <returns>
        /// 下げ幅ドット数
        /// </returns>
        public virtual int GetLineFeedDots()
        {
            // This starts at 8. Graph raster tests only whether it is non-zero, to decide whether
            // to apply the 254-row cap.
            return m_iLineFeedDots;
        }

        /// <summary>
        /// 下げ幅ドット数の設定
        /// </summary>
        /// <param name="iLineFeedDots">
        /// 下げ幅ドット数
        /// </param>
        public virtual void SetLineFeedDots(int iLineFeedDots)
        {
            m_iLineFeedDots = iLineFeedDots;
        }

        /// <summary>
        /// プリンタに登録されたイメージの名前 の 取得
        ///  ダウンロードイメージの場合<br/>
        ///イメージダウンロード印刷メソッドでデータ作成時にプリンタに登録されたイメージの名前<br/>
        /// </summary>
        /// <returns>
        /// プリンタに登録されたイメージの名前
        /// </returns>
        public virtual int GetKeyCode()
        {
            return m_iKeyCode;
        }

        /// <summary>
        /// プリンタに登録されたイメージの名前 の 設定
        /// </summary>
        /// <param name="iKeyCode">
        /// プリンタに登録されたイメージの名前
        /// </param>
        public virtual void SetKeyCode(int iKeyCode)
        {
            // The builders split this value in base 95 into two bytes, so values at or above 95 ×
            // 224 will not fit the upper key byte.
            m_iKeyCode = iKeyCode;
        }

        /// <summary>
        /// 通常印刷フラグの取得
        /// </summary>
        /// <returns>
        /// 通常印刷フラグ
        /// </returns>
        public virtual bool GetNormal()
        {
            return m_bNormalPrint;
        }

        /// <summary>
        /// 通常印刷フラグの設定
        /// </summary>
        /// <param name="bNormalPrint">通常印刷フラグ</param>
        public virtual void SetNormal(bool bNormalPrint)
        {
            m_bNormalPrint = bNormalPrint;
        }

        /// <summary>
        /// プリンタがページモードかどうかチェック
        /// </summary>
        /// <returns>
        /// ページモードフラグ
        /// </returns>
        public virtual bool GetPageMode()
        {
            return m_bPageModePrint;
        }

        /// <summary>
        /// プリンタがページモードかどうかチェック
        /// </summary>
        /// <param name="bPageModePrint">ページモードフラグ</param>
        public virtual void SetPageMode(bool bPageModePrint)
        {
            m_bPageModePrint = bPageModePrint;
        }
    }
}
