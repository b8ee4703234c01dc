/*
 * Accumulates printer usage counters for a single station (receipt, slip or journal), fixed at
 * construction. It also keeps stamp, barcode and paper-cut counts that don't depend on the
 * station. Every Set method adds to a counter rather than assigning it, and each Get method
 * returns the field for the current station. Two overloads derive characters, lines and line feeds
 * from a print area or from a scaled image. Clone rebuilds a copy through those adding setters,
 * and ResetCountData zeroes everything.
 */
using Microsoft.PointOfService;
namespace jp.co.mivolix.upos.core.v1_14_0001T1.stat
{
    /// <summary>
    /// Counters exist for all three stations, but the station-aware methods read or change only
    /// those of the station chosen at construction. An index other than 0, 1 or 2 makes them return
    /// 0 and ignore their input.
    /// </summary>
    public class StatisticsPrintStruct
    {
        // ステーションインデックス
        private const int STATION_RECEIPT = 0;
        private const int STATION_SLIP = 1;
        private const int STATION_JOURNAL = 2;

        // 印刷幅未設定
        private const int PRINT_WIDTH_DEFAULT = -11;

        /// <summary>
        /// Every counter starts at 0 and only grows through the Set methods; ResetCountData is the
        /// only way back to 0.
        /// </summary>
        protected int m_iRecCharPrintedCount;

        protected int m_iRecLinePrintedCount;

        protected int m_iRecLineFeedCount;

        protected int m_iRecPaperCutCount;

        protected int m_iSlpCharPrintedCount;

        protected int m_iSlpLinePrintedCount;

        protected int m_iSlpLineFeedCount;

        protected int m_iJnlCharPrintedCount;

        protected int m_iJnlLinePrintedCount;

        protected int m_iStampFireCount;

        protected int m_iBarCodePrintedCount;



        protected int m_iStationIndex = -1;
        
        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="iStationIndex">ステーションのインデックス</param>
        public StatisticsPrintStruct(int iStationIndex)
        {
            // 初期値を保存しておく
            m_iStationIndex = iStationIndex;
            
            // 保存している値をリセットする
            ResetCountData();	
        }

        
        /// <summary>
        /// 総印字文字数の取得
        /// </summary>
        /// <returns>印字文字数</returns>
        public virtual int GetCharPrintedCount()
        {
            int iPrintedCount = 0;

            switch (m_iStationIndex)
            {
                // ジャーナルプリンタ
                case STATION_JOURNAL:
                iPrintedCount = m_iJnlCharPrintedCount;
                break;
                
                // レシートプリンタ
                case STATION_RECEIPT:
                iPrintedCount = m_iRecCharPrintedCount;
                break;
                
                // スリッププリンタ
                case STATION_SLIP:
                iPrintedCount = m_iSlpCharPrintedCount;
                break;
            }
            return iPrintedCount;
        }

        /// <summary>
        /// 総印字文字数の設定
        /// </summary>
        /// <param name="iPrintedCount">印字文字数</param>
        public virtual void SetCharPrintedCount(int iPrintedCount)
        {
            switch (m_iStationIndex)
            {
                case STATION_JOURNAL : 				// ジャーナルプリンタの場合
                    // For example, calls with 40 and then 25 leave the station's character count
                    // at 65.
                    m_iJnlCharPrintedCount += iPrintedCount;
                    break;
                
                case STATION_RECEIPT : 				// レシートプリンタの場合
                    m_iRecCharPrintedCount += iPrintedCount;
                    break;
                
                case STATION_SLIP : 					// スリッププリンタの場合
                    m_iSlpCharPrintedCount += iPrintedCount;
                    break;
            }
        }

        /// <summary>
        /// 総印字文字数の計算と設定
        /// </summary> 
        /// <param name="iHeight">印刷を行う高さ</param>
        /// <param name="iWidth">印刷を行う幅</param>
        /// <param name="iCharHeight">文字ドット高さ</param>
        /// <param name="iCharWidth">文字ドット幅</param>
        /// <param name="iLineSpacing">ラインスペーシング</param>
        public virtual void SetCharPrintedCount(int iHeight, int iWidth, int iCharHeight, int iCharWidth, int iLineSpacing)
        {
            // The character count is the printed area divided by one character cell, truncated.
            // Height 240 and width 576 with 24x12-dot characters give 138240/288 = 480 characters
            // and 240/24 = 10 lines. A character height or width of 0 throws
            // DivideByZeroException.
            int iPrintedCount = (iHeight * iWidth) / (iCharHeight * iCharWidth);
            int iLinePrintedCount = (iHeight / iCharHeight);
            // Line feeds are counted the same as printed lines.
            int iLineFeedCount = (( iHeight ) / iCharHeight);
            
            switch (m_iStationIndex)
            {
                // The journal station has no line-feed counter, so only its characters and lines
                // grow.
                case STATION_JOURNAL : 				// ジャーナルプリンタの場合
                    m_iJnlCharPrintedCount += iPrintedCount;
                    m_iJnlLinePrintedCount += iLinePrintedCount;
                    break;
                
                case STATION_RECEIPT : 				// レシートプリンタの場合
                    m_iRecCharPrintedCount += iPrintedCount;
                    m_iRecLinePrintedCount += iLinePrintedCount;
                    m_iRecLineFeedCount += iLineFeedCount;
                    break;
                
                case STATION_SLIP : 					// スリッププリンタの場合
                    m_iSlpCharPrintedCount += iPrintedCount;
                    m_iSlpLinePrintedCount += iLinePrintedCount;
                    m_iSlpLineFeedCount += iLineFeedCount;
                    break;
            }
        }

        /// <summary>
        /// 総印字文字数の計算と設定
        /// </summary>
        /// <param name="iPrintImageWidth">印刷を行う画像の幅</param>
        /// <param name="iOrgImageWidth">印刷を行う画像の元画像の幅</param>
        /// <param name="iOrgImageHeight">印刷を行う画像の元画像の高さ</param>
        /// <param name="iCharHeight">文字ドット高さ</param>
        /// <param name="iCharWidth">文字ドット幅</param>
        /// <param name="iLineSpacing">ラインスペーシング</param>
        public virtual void SetCharPrintedCount(int iPrintImageWidth, int iOrgImageWidth, int iOrgImageHeight, int iCharHeight, int iCharWidth, int iLineSpacing)
        {
            // PrintImageWidthが未設定時はorgImageWidthを使う
            int iPrintWidth = iPrintImageWidth;
            // When the print width carries the unset marker, the image is taken to print at its
            // original width.
            if(PRINT_WIDTH_DEFAULT == iPrintImageWidth)
            {
                iPrintWidth = iOrgImageWidth;
            }

            // Both widths are reduced by their GCD to form the scale ratio. Print width 576 and
            // original 384 give GCD 192 and a ratio of 3/2, so an original height of 300 becomes
            // 450. Two widths of 0 give GCD 0, and the division that follows throws.
            int iCd = GetGCD(iPrintWidth, iOrgImageWidth);
            int iPrintWidthFix = iPrintWidth / iCd;
            // The height is multiplied in long, so a tall image times the ratio's numerator
            // doesn't overflow int before the division.
            int iOrgImageWidthFix = iOrgImageWidth / iCd;
            // 印刷幅に合わせた画像の高さ
            int iOrgImageHeightFix = (int)((long)iOrgImageHeight * iPrintWidthFix / iOrgImageWidthFix);

            // Continuing the example with 24x12-dot characters: 450*576/288 = 900 characters, and
            // 450/24 = 18 lines (18.75 truncated).
            int iPrintedCount = (iOrgImageHeightFix * iPrintWidth) / (iCharHeight * iCharWidth);
            int iLinePrintedCount = (iOrgImageHeightFix / iCharHeight);
            int iLineFeedCount = ( iOrgImageHeightFix ) / iCharHeight;
            
            switch (m_iStationIndex)
            {
                case STATION_JOURNAL : 				// ジャーナルプリンタの場合
                    m_iJnlCharPrintedCount += iPrintedCount;
                    m_iJnlLinePrintedCount += iLinePrintedCount;

                    break;
                
                case STATION_RECEIPT : 				// レシートプリンタの場合
                    m_iRecCharPrintedCount += iPrintedCount;
                    m_iRecLinePrintedCount += iLinePrintedCount;
                    m_iRecLineFeedCount += iLineFeedCount;

                    break;
                
                case STATION_SLIP : 					// スリッププリンタの場合
                    m_iSlpCharPrintedCount += iPrintedCount;
                    m_iSlpLinePrintedCount += iLinePrintedCount;
                    m_iSlpLineFeedCount += iLineFeedCount;

                    break;
            }
        }

        /// <summary>
        /// 印字行数の取得
        /// </summary>
        /// <returns>印字行数</returns>
        public virtual int GetLinePrintedCount()
        {
            int iLinePrintedCount = 0;

            switch (m_iStationIndex)
            {
                // ジャーナルプリンタ
                case STATION_JOURNAL:
                    iLinePrintedCount = m_iJnlLinePrintedCount;
                    break;
                
                // レシートプリンタ
                case STATION_RECEIPT:
                    iLinePrintedCount = m_iRecLinePrintedCount;
                    break;
                
                // スリッププリンタ
                case STATION_SLIP:
                    iLinePrintedCount = m_iSlpLinePrintedCount;
                    break;
            }
            return iLinePrintedCount;
        }

        /// <summary>
        /// 印字行数の設定
        /// </summary>
        /// <param name="iLinePrintedCount">印字行数</param>
        public virtual void SetLinePrintedCount(int iLinePrintedCount)
        {
            switch (m_iStationIndex)
            {
                // ジャーナルプリンタの場合
                case STATION_JOURNAL : 				
                    m_iJnlLinePrintedCount += iLinePrintedCount;
                    break;
                
                // レシートプリンタの場合
                case STATION_RECEIPT : 				
                    m_iRecLinePrintedCount += iLinePrintedCount;
                    break;
                
                // スリッププリンタの場合
                case STATION_SLIP : 					
                    m_iSlpLinePrintedCount += iLinePrintedCount;
                    break;
            }
        }

        /// <summary>
        /// 改行数の取得
        /// </summary>
        /// <returns>改行数</returns>
        public virtual int GetLineFeedCount()
        {
            int iLineFeedCount = 0;

            switch (m_iStationIndex)
            {
                // レシートプリンタ
                case STATION_RECEIPT:
                iLineFeedCount = m_iRecLineFeedCount;
                break;
                
                // スリッププリンタ
                case STATION_SLIP:
                iLineFeedCount = m_iSlpLineFeedCount;
                break;
                
                // ジャーナルプリンタ
                case STATION_JOURNAL:
                // The journal and unknown stations have no line-feed counter, so 0 is returned.
                default:
                break;
            }
            return iLineFeedCount;
        }
        
        /// <summary>
        /// 改行数の設定
        /// </summary>
        /// <param name="iFeedCount">改行数</param>
        public virtual void SetLineFeedCount(int iFeedCount)
        {
            switch (m_iStationIndex)
            {
                case STATION_RECEIPT : 				// レシートプリンタの場合
                    m_iRecLineFeedCount += iFeedCount;
                    break;
                
                case STATION_SLIP : 					// スリッププリンタの場合
                    m_iSlpLineFeedCount += iFeedCount;
                    break;
                
                // Line feeds given for the journal or an unknown station are dropped.
                case STATION_JOURNAL : 				// ジャーナルプリンタの場合
                default:
                    break;
            }
        }

        /// <summary>
        /// 用紙のカット回数の取得
        /// </summary>
        /// <returns>カット回数</returns>
        public virtual int GetRecPaperCutCount()
        {
            return m_iRecPaperCutCount;
        }

        /// <summary>
        /// 用紙のカット回数の設定
        /// </summary>
        /// <param name="iCutCount">カット回数</param>
        public virtual void SetRecPaperCutCount(int iCutCount)
        {
            // The cut count is kept whatever the station, although only the receipt case of Clone
            // copies it.
            m_iRecPaperCutCount += iCutCount;
        }

        /// <summary>
        /// 印影回数の取得
        /// </summary>
        /// <returns>印影回数</returns>
        public virtual int GetStampFireCount()
        {
            return m_iStampFireCount;
        }

        /// <summary>
        /// 印影回数の設定
        /// </summary>
        /// <param name="iStampCount">印影回数</param>
        public virtual void SetStampFireCount(int iStampCount)
        {
            m_iStampFireCount += iStampCount;
        }

        /// <summary>
        /// バーコードプリント回数の取得
        /// </summary>
        /// <returns>バーコードプリント回数</returns>
        public virtual int GetBarCodePrintedCount()
        {
            return m_iBarCodePrintedCount;
        }

        /// <summary>
        /// バーコードプリント回数の設定
        /// </summary>
        /// <param name="iBarCodeCount">バーコードプリント回数</param>
        public virtual void SetBarCodePrintedCount(int iBarCodeCount)
        {
            m_iBarCodePrintedCount += iBarCodeCount;
        }
        
        /// <summary>
        /// ステーションインデックスの取得
        /// </summary>
        /// <returns>ステーションインデックス</returns>
        public virtual int GetStationIndex()
        {
            return m_iStationIndex;
        }

        /// <summary>
        /// クローン作成
        /// </summary>
        /// <returns>クローンのオブジェクト</returns>
        public object Clone()
        {
            // The new object starts with zeroed counters, and the Set methods add, so passing the
            // values through them reproduces those values. Only the current station's counters,
            // plus stamp and barcode, are copied. Other stations' fields, and the cut count for a
            // non-receipt station, come out as 0.
            StatisticsPrintStruct objClone = new StatisticsPrintStruct(m_iStationIndex);
            switch (m_iStationIndex)
            {
                case STATION_JOURNAL:
                    objClone.SetCharPrintedCount(this.m_iJnlCharPrintedCount);
                    objClone.SetLinePrintedCount(this.m_iJnlLinePrintedCount);
                    break;
                
                case STATION_RECEIPT:
                    objClone.SetCharPrintedCount(this.m_iRecCharPrintedCount);
                    objClone.SetLinePrintedCount(this.m_iRecLinePrintedCount);
                    objClone.SetLineFeedCount(this.m_iRecLineFeedCount);
                    objClone.SetRecPaperCutCount(this.m_iRecPaperCutCount);

                    break;
                
                case STATION_SLIP:
                    objClone.SetCharPrintedCount(this.m_iSlpCharPrintedCount);
                    objClone.SetLinePrintedCount(this.m_iSlpLinePrintedCount);
                    objClone.SetLineFeedCount(this.m_iSlpLineFeedCount);
                    break;
            }

            objClone.SetStampFireCount(this.m_iStampFireCount);
            objClone.SetBarCodePrintedCount(this.m_iBarCodePrintedCount);
            return objClone;
        }

        /// <summary>
        /// ステーションに持つ値のリセット
        /// </summary> 
        public virtual void ResetCountData()
        {
            // All stations' counters are cleared, whatever the station index.
            m_iRecCharPrintedCount = 0;
            m_iRecLinePrintedCount = 0;
            m_iRecLineFeedCount = 0;
            m_iRecPaperCutCount = 0;

            m_iSlpCharPrintedCount = 0;
            m_iSlpLinePrintedCount = 0;
            m_iSlpLineFeedCount = 0;

            m_iJnlCharPrintedCount = 0;
            m_iJnlLinePrintedCount = 0;

            m_iStampFireCount = 0;
            m_iBarCodePrintedCount = 0;
        }
        			

        /// <summary>
        /// ２つの整数の最大公約数を求めます。
        /// </summary>
        /// <param name="iPrintWidth">印刷ドット幅</param>
        /// <param name="iImageWidth">入力画像ドット幅</param>
        /// <returns>最大公約数</returns>
        protected virtual int GetGCD(int iPrintWidth, int iImageWidth)
        {
            int iA = 0;
            int iB = 0;
            int iC;
                    
            // The larger value goes in iA, which saves one loop turn; Euclid's remainder steps
            // then run until iB is 0. For (576, 384): 576%384 = 192, then 384%192 = 0, so 192 is
            // returned. If one value is 0, the other is returned.
            if(iPrintWidth > iImageWidth)
            {
                iA = iPrintWidth;
                iB = iImageWidth;
            }else{
                iA = iImageWidth;
                iB = iPrintWidth;
            }
            
            while(iB != 0)
            {
                iC = iA % iB;
                iA = iB;
                iB = iC;
            }
            
            return iA;
        }

    }
}
