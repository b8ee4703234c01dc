/*
 * Holds one font's character metrics: font type, width, height and unit, plus a width, height and
 * unit for Kanji, each behind a virtual getter and setter with no checks. Fields not set stay at
 * 0.
 */
using jp.co.mivolix.upos.core.v1_12_0002;

// ***********************************************
// *          CharacterInformationStruct         *
// *  キャラクター情報格納構造体                 *
// ***********************************************
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
    public class CharacterInformationStruct : jp.co.mivolix.uposcommon.core.v1_14_0001.util.CommonStruct
    {
        /// <summary>
        /// フォントタイプ
        /// </summary>
        private int m_iFontType;

        /// <summary>
        /// 文字幅
        /// </summary>
        private int m_iWidth;

        /// <summary>
        /// 文字高さ
        /// </summary>
        private int m_iHeight;

        /// <summary>
        /// 単位
        /// </summary>
        private int m_iUnit;

        /// <summary>
        /// 漢字文字幅
        /// </summary>
        private int m_iKanjiWidth;

        /// <summary>
        /// 漢字文字高さ
        /// </summary>
        private int m_iKanjiHeight;

        /// <summary>
        /// 漢字単位
        /// </summary>
        private int m_iKanjiUnit;

        public CharacterInformationStruct()
            : base()
        {
            // Both units are set to 0, the same as the int default, so a new instance reports 0
            // from every getter.
            this.m_iUnit = 0;
            this.m_iKanjiUnit = 0;
        }

        public virtual int GetFontType()
        {
            return this.m_iFontType;
        }

        public virtual void SetFontType(int iFontType)
        {
            this.m_iFontType = iFontType;
        }

        /// <summary>
        /// Virtual because ExtentionCharacterStruct overrides the width and height accessors to use
        /// fields of its own, so on such an object these base fields stay at 0.
        /// </summary>
        public virtual int GetWidth()
        {
            return this.m_iWidth;
        }

        public virtual void SetWidth(int iWidth)
        {
            this.m_iWidth = iWidth;
        }

        public virtual int GetHeight()
        {
            return this.m_iHeight;
        }

        public virtual void SetHeight(int iHeight)
        {
            this.m_iHeight = iHeight;
        }

        /// <summary>
        /// The unit is stored alongside width and height without converting them; no scaling
        /// happens here.
        /// </summary>
        public virtual int GetUnit()
        {
            return this.m_iUnit;
        }

        public virtual void SetUnit(int iUnit)
        {
            this.m_iUnit = iUnit;
        }

        /// <summary>
        /// Kanji metrics are held apart from the width and height above and are not overridden by
        /// ExtentionCharacterStruct.
        /// </summary>
        public virtual int GetKanjiWidth()
        {
            return this.m_iKanjiWidth;
        }

        public virtual void SetKanjiWidth(int iKanjiWidth)
        {
            this.m_iKanjiWidth = iKanjiWidth;
        }

        public virtual int GetKanjiHeight()
        {
            return this.m_iKanjiHeight;
        }

        public virtual void SetKanjiHeight(int iKanjiHeight)
        {
            this.m_iKanjiHeight = iKanjiHeight;
        }

        public virtual int GetKanjiUnit()
        {
            return this.m_iKanjiUnit;
        }

        public virtual void SetKanjiUnit(int iKanjiUnit)
        {
            this.m_iKanjiUnit = iKanjiUnit;
        }
    }
}
