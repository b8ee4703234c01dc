/*
 * Describes one extension font entry: code page, station, registered flag, baseline, line feed,
 * height, width, number and print command. It redeclares private width and height fields and
 * overrides the inherited width and height accessors to use them, so calls through a
 * CharacterInformationStruct reference also reach these fields. The same type also serves as an
 * IComparer that orders entries by width, widest first.
 */
using System;
using System.Collections;
using jp.co.mivolix.upos.core.v1_12_0002;

// ***********************************************
// *       ExtentionCharacterStruct              *
// *  拡張フォント情報格納構造体                 *
// ***********************************************
namespace jp.co.mivolix.upos.core.v1_12_0002.pntr.cmd
{
    public class ExtentionCharacterStruct : CharacterInformationStruct, IComparer
    {
        /// <summary>
        /// 文字ビットマップ数（下端）
        /// </summary>
        private int m_iBaseLine;

        /// <summary>
        /// 文字高さ
        /// </summary>
        private int m_iHeight;

        /// <summary>
        /// ジャーナル用拡張フォント設定番号
        /// </summary>
        private int m_iNumber;

        /// <summary>
        /// 登録済みフラグ
        /// </summary>
        private int m_iRegisterd;

        /// <summary>
        /// 対象部
        /// </summary>
        private int m_iStation;

        /// <summary>
        /// 文字幅
        /// </summary>
        private int m_iWidth;

        /// <summary>
        /// 改行
        /// </summary>
        private int m_iLineFeed;

        /// <summary>
        /// コードページ
        /// </summary>
        private int m_iCodePage = -1;

        /// <summary>
        /// 印刷コマンド種別
        /// </summary>
        private int m_iPrintCommand;

        /// <summary>
        /// The base constructor sets both inherited unit fields to 0; the code page keeps -1 from
        /// its initializer.
        /// </summary>
        public ExtentionCharacterStruct()
            : base()
        {
        }

        /// <summary>
        /// Sets eight fields directly, not through the overridable setters; the print command stays
        /// 0, and the inherited font type and Kanji fields keep their defaults.
        /// </summary>
        public ExtentionCharacterStruct(int iCodePage, int iStation, int iRegisterd, int iBaseLine, int iLineFeed,
            int iHeight, int iWidth, int iNumber) : this()
        {
            this.m_iBaseLine = iBaseLine;
            this.m_iCodePage = iCodePage;
            this.m_iHeight = iHeight;
            this.m_iNumber = iNumber;
            this.m_iRegisterd = iRegisterd;
            this.m_iStation = iStation;
            this.m_iWidth = iWidth;
            this.m_iLineFeed = iLineFeed;
        }

        public virtual void SetBaseLine(int iBaseLine)
        {
            this.m_iBaseLine = iBaseLine;
        }
        public virtual int GetBaseLine()
        {
            return this.m_iBaseLine;
        }
        public virtual void SetCodePage(int iCodePage)
        {
            this.m_iCodePage = iCodePage;
        }
        public virtual int GetCodePage()
        {
            return this.m_iCodePage;
        }
        /// <summary>
        /// Writes this class's own height field; the base class's private field of the same name is
        /// left at 0.
        /// </summary>
        public override void SetHeight(int iHeight)
        {
            this.m_iHeight = iHeight;
        }
        public override int GetHeight()
        {
            return this.m_iHeight;
        }
        public virtual void SetNumber(int iNumber)
        {
            this.m_iNumber = iNumber;
        }
        public virtual int GetNumber()
        {
            return this.m_iNumber;
        }
        public virtual void SetRegisterd(int iRegisterd)
        {
            this.m_iRegisterd = iRegisterd;
        }
        public virtual int GetRegisterd()
        {
            return this.m_iRegisterd;
        }
        public virtual void SetStation(int iStation)
        {
            this.m_iStation = iStation;
        }
        public virtual int GetStation()
        {
            return this.m_iStation;
        }
        public override void SetWidth(int iWidth)
        {
            this.m_iWidth = iWidth;
        }
        public override int GetWidth()
        {
            return this.m_iWidth;
        }
        public virtual void SetLineFeed(int iLineFeed)
        {
            this.m_iLineFeed = iLineFeed;
        }
        public virtual int GetLineFeed()
        {
            return this.m_iLineFeed;
        }

        /// <summary>
        /// Not virtual, unlike the other accessors here; the eight-argument constructor does not
        /// set it.
        /// </summary>
        public void SetPrintCommand(int iPrintCommand)
        {
            this.m_iPrintCommand = iPrintCommand;
        }

        public int GetPrintCommand()
        {
            return this.m_iPrintCommand;
        }

        /// <summary>
        /// Orders by descending width: with arg0 width 12 and arg1 width 24 it returns 24 - 12 =
        /// 12, so arg1 sorts first. A null argument sorts after any non-null one, two nulls return
        /// 1, and the comparer's own fields are not used. A non-null argument of another type makes
        /// the cast throw InvalidCastException.
        /// </summary>
        public virtual int Compare(Object arg0, Object arg1)
        {
            if (arg0 == null)
            {
                return 1;
            }

            if (arg1 == null)
            {
                return -1;
            }

            return ((ExtentionCharacterStruct)arg1).GetWidth() - ((ExtentionCharacterStruct)arg0).GetWidth();
        }
    }
}
