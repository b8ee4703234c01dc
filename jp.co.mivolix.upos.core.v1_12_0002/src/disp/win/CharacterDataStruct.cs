using jp.co.mivolix.upos.core.v1_12_0002;

// ***********************************************
// *       CharacterDataStruct                   *
// *  キャラクター情報格納構造体                 *
// ***********************************************
namespace jp.co.mivolix.upos.core.v1_12_0002.disp.win
{
    /// <summary>
    /// 文字列印刷データ構造体クラス
    /// </summary>
    public class CharacterDataStruct : DisplayDataStruct
    {
        /// <summary>
        /// キャラクターデータ
        /// 0x00 - 0x1f 制御コード
        /// 0x21 - 0x7e 文字コード
        /// </summary>
        private byte m_byCharData = 0x7f;

        /// <summary>
        /// 行間
        /// </summary>
        private int m_iLineSpacing = 1;

        /// <summary>
        /// 文字縦サイズ
        /// </summary>
        private int m_iCharHeight = 1;

        /// <summary>
        /// 文字横サイズ
        /// </summary>
        private int m_iCharWidth = 1;

        /// <summary>
        /// 縦倍率
        /// </summary>
        private int m_iHeightRate = 1;

        /// <summary>
        /// 横倍率
        /// </summary>
        private int m_iWidthRate = 1;

        /// <summary>
        /// 文字礼大きさ
        /// </summary>
        private int m_iCharLength = 1;

        /// <summary>
        /// 多バイト文字位置フラグ
        /// </summary>
        private int m_iMultiBytePosition = 1;

        /// <summary>
        /// 文字セット
        /// </summary>
        private int m_iCharacterSet = 437;

        // フォントタイプ
        private int m_iFontType = 0x01;

        // 属性フラグ
        private int m_iAttributes = 0x00;

        /// <summary>
        /// キャラクター情報
        /// </summary>
        public CharacterDataStruct()
            : base()
        {
        }

        /// <summary>
        /// キャラクターデータを取得する
        /// </summary>
        /// <returns>キャラクターデータ</returns>
        public virtual byte GetCharData()
        {
            // The default 0x7f is outside both listed ranges, control codes 0x00 to 0x1f and
            // character codes 0x21 to 0x7e.
            return this.m_byCharData;
        }

        /// <summary>
        /// キャラクターデータを設定する
        /// </summary>
        /// <param name="byCharData">キャラクターデータ</param>
        public virtual void SetCharData(byte byCharData)
        {
            // Any byte is accepted. The ranges in the field comment are not checked here.
            this.m_byCharData = byCharData;
        }

        /// <summary>
        /// 行間を取得する
        /// </summary>
        /// <returns>行間</returns>
        public virtual int GetLineSpacing()
        {
            return this.m_iLineSpacing;
        }

        /// <summary>
        /// 行間を設定する
        /// </summary>
        /// <param name="iLineSpacing">行間</param>
        public virtual void SetLineSpacing(int iLineSpacing)
        {
            // Sizes, rates and spacing all default to 1 and are not range-checked.
            this.m_iLineSpacing = iLineSpacing;
        }

        /// <summary>
        /// 文字縦サイズを取得する
        /// </summary>
        /// <returns>文字縦サイズ</returns>
        public virtual int GetCharHeight()
        {
            return this.m_iCharHeight;
        }

        /// <summary>
        /// 文字縦サイズを設定する
        /// </summary>
        /// <param name="iCharHeight">文字縦サイズ</param>
        public virtual void SetCharHeight(int iCharHeight)
        {
            this.m_iCharHeight = iCharHeight;
        }

        /// <summary>
        /// 文字横サイズを取得する
        /// </summary>
        /// <returns>文字横サイズ</returns>
        public virtual int GetCharWidth()
        {
            return this.m_iCharWidth;
        }

        /// <summary>
        /// 文字横サイズを設定する
        /// </summary>
        /// <param name="iCharWidth">文字横サイズ</param>
        public virtual void SetCharWidth(int iCharWidth)
        {
            this.m_iCharWidth = iCharWidth;
        }

        /// <summary>
        /// 縦倍率を取得する
        /// </summary>
        /// <returns>縦倍率</returns>
        public virtual int GetHeightRate()
        {
            return this.m_iHeightRate;
        }

        /// <summary>
        /// 縦倍率を設定する
        /// </summary>
        /// <param name="iHeightRate">縦倍率</param>
        public virtual void SetHeightRate(int iHeightRate)
        {
            this.m_iHeightRate = iHeightRate;
        }

        /// <summary>
        /// 横倍率を取得する
        /// </summary>
        /// <returns>横倍率</returns>
        public virtual int GetWidthRate()
        {
            return this.m_iWidthRate;
        }

        /// <summary>
        /// 横倍率を設定する
        /// </summary>
        /// <param name="iWidthRate">横倍率</param>
        public virtual void SetWidthRate(int iWidthRate)
        {
            this.m_iWidthRate = iWidthRate;
        }

        /// <summary>
        /// 文字礼大きさを取得する
        /// </summary>
        /// <returns>文字礼大きさ</returns>
        public virtual int GetCharLength()
        {
            return this.m_iCharLength;
        }

        /// <summary>
        /// 文字礼大きさを設定する
        /// </summary>
        /// <param name="iCharLength">文字礼大きさ</param>
        public virtual void SetCharLength(int iCharLength)
        {
            this.m_iCharLength = iCharLength;
        }

        /// <summary>
        /// 多バイト文字位置フラグを取得する
        /// </summary>
        /// <returns>多バイト文字位置フラグ</returns>
        public virtual int GetMultiBytePosition()
        {
            return this.m_iMultiBytePosition;
        }

        /// <summary>
        /// 多バイト文字位置フラグを設定する
        /// </summary>
        /// <param name="iMultiBytePosition">多バイト文字位置フラグ</param>
        public virtual void SetMultiBytePosition(int iMultiBytePosition)
        {
            this.m_iMultiBytePosition = iMultiBytePosition;
        }

        /// <summary>
        /// 文字セットを取得する
        /// </summary>
        /// <returns>文字セット</returns>
        public virtual int GetCharacterSet()
        {
            return this.m_iCharacterSet;
        }

        /// <summary>
        /// 文字セットを設定する
        /// </summary>
        /// <param name="iCharacterSet">文字セット</param>
        public virtual void SetCharacterSet(int iCharacterSet)
        {
            // Defaults to 437.
            this.m_iCharacterSet = iCharacterSet;
        }

        /// <summary>
        /// フォントタイプを取得する
        /// </summary>
        /// <returns>フォントタイプ</returns>
        public virtual int GetFontType()
        {
            return this.m_iFontType;
        }
        /// <summary>
        /// フォントタイプを設定する
        /// </summary>
        /// <param name="iFontType">フォントタイプ</param>
        public virtual void SetFontType(int iFontType)
        {
            // Defaults to 0x01. This class is not linked to ExtentionFontConst.
            this.m_iFontType = iFontType;
        }

        /// <summary>
        /// 文字点滅を取得する
        /// </summary>
        /// <returns>文字点滅</returns>
        public virtual bool GetBlinkAttribute()
        {
            // The attribute bits are: 1 for blink, 2 for reverse, 4 for bold. With blink and bold
            // both set, m_iAttributes is 5.
            return 0 != (this.m_iAttributes & 1);
        }
        /// <summary>
        /// 文字点滅を設定する
        /// </summary>
        /// <param name="bBlinkAttribute">文字点滅</param>
        public virtual void SetBlinkAttribute(bool bBlinkAttribute)
        {
            if (bBlinkAttribute)
            {
                this.m_iAttributes |= 1;
            }
            else
            {
                // This clears only bit 1 and leaves reverse and bold unchanged.
                this.m_iAttributes &= ~1;
            }
        }

        /// <summary>
        /// 文字表示(bold)を取得する
        /// </summary>
        /// <returns>文字表示(bold)</returns>
        public virtual bool GetBoldAttribute()
        {
            return 0 != (this.m_iAttributes & 4);
        }
        /// <summary>
        /// 文字表示(bold)を設定する
        /// </summary>
        /// <param name="bBoldAttribute">文字表示(bold)</param>
        public virtual void SetBoldAttribute(bool bBoldAttribute)
        {
            if (bBoldAttribute)
            {
                this.m_iAttributes |= 4;
            }
            else
            {
                // This clears only bit 4 and leaves blink and reverse unchanged.
                this.m_iAttributes &= ~4;
            }
        }

        /// <summary>
        /// 文字表示(反転)を取得する
        /// </summary>
        /// <returns>文字表示(反転)</returns>
        public virtual bool GetReverseAttribute()
        {
            return 0 != (this.m_iAttributes & 2);
        }
        /// <summary>
        /// 文字表示(反転)を設定する
        /// </summary>
        /// <param name="bReverseAttribute">文字表示(反転)</param>
        public virtual void SetReverseAttribute(bool bReverseAttribute)
        {
            if (bReverseAttribute)
            {
                this.m_iAttributes |= 2;
            }
            else
            {
                // This clears only bit 2 and leaves blink and bold unchanged.
                this.m_iAttributes &= ~2;
            }
        }

        /// <summary>
        /// クローンを作成する
        /// </summary>
        /// <returns>クローンインスタンス</returns>
        public override object Clone()
        {
            // A fresh instance is filled from this one through the helper, so any field added here
            // must also be copied there.
            return CharacterDataStructHelper.Clone(new CharacterDataStruct(), this);
        }

        // Added for core v1_12_0002 from core v1_14_0001T1's CharacterDataStruct
        // (jp.co.mivolix.upos.core.v1_14_0001T1/src/disp/win/CharacterDataStruct.cs): the members that the
        // TextDisplayData and CharacterDataStructHelper taken over from there call.
        private byte[] m_byCharData_UTF8 = new byte[4] { 127, 127, 127, 127 };
        private string m_strChardata = "";
        private bool m_bFullChar;
        private int m_iInternalStringLength;
        private int m_iStandardModde;

        public virtual byte[] GetCharData_UTF8()
        {
            return m_byCharData_UTF8;
        }

        public virtual void SetCharData_UTF8(byte[] byCharData)
        {
            m_byCharData_UTF8 = byCharData;
        }

        public virtual string GetCharStringData()
        {
            return m_strChardata;
        }

        public virtual void SetCharStringData(string strCharData)
        {
            m_strChardata = strCharData;
        }

        public virtual bool GetIsFullChar()
        {
            return m_bFullChar;
        }

        public virtual void SetIsFullChar(bool bFullChar)
        {
            m_bFullChar = bFullChar;
        }

        public virtual int GetInternalStringLength()
        {
            return m_iInternalStringLength;
        }

        public virtual void SetInternalStringLength(int iInternalStringLength)
        {
            m_iInternalStringLength = iInternalStringLength;
        }

        public virtual int GetStandardMode()
        {
            return m_iStandardModde;
        }

        public virtual void SetStandardMode(int iStandardMode)
        {
            m_iStandardModde = iStandardMode;
        }
    }
}
