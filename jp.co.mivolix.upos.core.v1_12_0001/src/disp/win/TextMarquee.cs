/*
 * Builds, one step at a time, the byte command that draws a scrolling text window. SetMarqueeType
 * and SetMarqueeFormat choose the scroll axis and whether the text wraps or clips, and set the
 * step limit from the logical rows or columns. When the type switches straight to its opposite,
 * DirectionChange reverses the count. CreateNextOutputData uses the type and the direction flag to
 * pick one of the four Create*Marquee builders. Each builder borrows the view row or column of the
 * shared TextDisplayData, asks it for the command covering the visible range, restores the view,
 * and then the count advances. GetOutputCommand wraps the last built command between create-window
 * and delete-window commands, and most public methods lock the instance so the protected helpers
 * run inside those locks.
 */
namespace jp.co.mivolix.upos.core.v1_12_0001.disp.win
{
    using System.IO;
    using jp.co.mivolix.uposcommon;
using jp.co.mivolix.upos.core.v1_14_0001T1.disp.win;

    /// <summary>
    /// <para>
    /// テキスト表示を担当するマーキークラス
    /// </para>
    /// </summary>
    public class TextMarquee : BaseDisplayMarquee
    {
        #region 内部クラス変数
        /// <summary>
        /// マーキーのスクロール方向
        /// true:正方向
        /// false:逆方向
        /// </summary>
        protected volatile bool m_bMarqueeDirection = true;

        /// <summary>
        /// 出力形式
        /// </summary>
        protected volatile int m_iMarqueeFormat;

        /// <summary>
        /// マーキー表示タイプ
        /// </summary>
        protected volatile int m_iMarqueeType;

        /// <summary>
        /// 前回のマーキー表示タイプ
        /// </summary>
        protected volatile int m_iLastMarqueeType;

        /// <summary>
        /// マーキー現在位置
        /// </summary>
        protected volatile int m_iMarqueeCount;


        /// <summary>
        /// マーキー最大値
        /// </summary>
        protected volatile int m_iMaxCount;

        /// <summary>
        /// デバイスのコマンド出力情報
        /// </summary>
        protected TextDisplayData m_objTextDisplayData;

        /// <summary>
        /// デバイスのCapability情報
        /// </summary>
        protected CapWindowStruct m_objCapWindowStruct;

        /// <summary>
        /// テキスト出力コマンド
        /// </summary>
        protected byte[] m_abyOutputCommand;

        /// <summary>
        /// 表示文字の属性指定設定値
        /// </summary>
        protected volatile int m_iAttribute = -1;
        #endregion

        #region パブリックメソッド
        /// <summary>
        /// <para>
        /// マーキー画面出力コマンドを作る。
        /// </para>
        /// </summary>
        public virtual void CreateNextOutputData()
        {
            // SetMarqueeType calls back in here while it already holds this lock; that works
            // because C# lock (Monitor) is reentrant for the same thread.
            lock (this)
            {
                // NONE and INIT build no frame and do not move the count, so m_abyOutputCommand
                // keeps whatever bytes the last builder left.
                if ((m_iMarqueeType == DispConst.DISP_MT_NONE) ||
                    (m_iMarqueeType == DispConst.DISP_MT_INIT))
                {
                    return;
                }

                // The position wraps once it reaches the limit. For example, with 20 logical
                // columns a count of 20 becomes 0, so the next frame starts the pass again.
                // IsEndFlag reports true only in the gap between the last step and this reset.
                if (m_iMarqueeCount >= m_iMaxCount)
                {
                    m_iMarqueeCount = 0;
                }

                // The direction flag swaps the builder. UP with the flag false draws with
                // CreateDownMarquee, LEFT with the flag false draws with CreateRightMarquee, and
                // the reverse holds for DOWN and RIGHT.
                switch (m_iMarqueeType)
                {
                    case DispConst.DISP_MT_UP:
                        {
                            if (m_bMarqueeDirection)
                            {
                                CreateUpMarquee();
                            }
                            else
                            {
                                CreateDownMarquee();
                            }
                            break;
                        }
                    case DispConst.DISP_MT_DOWN:
                        {
                            if (m_bMarqueeDirection)
                            {
                                CreateDownMarquee();
                            }
                            else
                            {
                                CreateUpMarquee();
                            }

                            break;
                        }
                    case DispConst.DISP_MT_LEFT:
                        {
                            if (m_bMarqueeDirection)
                            {
                                CreateLeftMarquee();
                            }
                            else
                            {
                                CreateRightMarquee();
                            }

                            break;
                        }
                    case DispConst.DISP_MT_RIGHT:
                        {
                            if (m_bMarqueeDirection)
                            {
                                CreateRightMarquee();
                            }
                            else
                            {
                                CreateLeftMarquee();
                            }

                            break;
                        }
                }
                // The count moves only after the frame is built, so each frame is drawn at the
                // count it was built for and the next call builds the following one.
                UpdateMarqueeCount();
            }
        }

        /// <summary>
        /// <para>
        /// マーキー表示タイプを設定する。
        /// </para>
        /// </summary>
        /// <param name="iMarqueeType">マーキー表示タイプ</param>
        public virtual void SetMarqueeType(int iMarqueeType)
        {
            lock (this)
            {
                // Setting the current type again is a no-op: the limit is not reloaded and no
                // reversal happens.
                if (iMarqueeType == m_iMarqueeType)
                {
                    return;
                }

                bool bdirChange = false;
                int iChangeCount = 0;

                switch (iMarqueeType)
                {
                    case DispConst.DISP_MT_NONE:
                        break;
                    // INIT rewinds to 0 and the forward direction but keeps m_iMaxCount from the
                    // previous type.
                    case DispConst.DISP_MT_INIT:
                        m_iMarqueeCount = 0;
                        m_bMarqueeDirection = true;
                        break;
                    case DispConst.DISP_MT_UP:
                        // Vertical types count over the logical rows and horizontal types (LEFT
                        // and RIGHT below) over the logical columns. SetCapWindowStruct must
                        // therefore run before any of these four types is set.
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();

                        // Only a switch between opposite types reverses, and the previous type is
                        // compared, not the current one. UP, NONE, DOWN still reverses because
                        // NONE never overwrites m_iLastMarqueeType. UP, INIT, DOWN does not
                        // reverse, because INIT is recorded as the last type.
                        if (m_iLastMarqueeType == DispConst.DISP_MT_DOWN)
                        {
                            iChangeCount = m_objCapWindowStruct.GetViewportRows();
                            bdirChange = true;
                        }
                        break;
                    case DispConst.DISP_MT_DOWN:
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalRows();

                        if (m_iLastMarqueeType == DispConst.DISP_MT_UP)
                        {
                            iChangeCount = m_objCapWindowStruct.GetViewportRows();
                            bdirChange = true;
                        }
                        break;
                    case DispConst.DISP_MT_LEFT:
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();

                        if (m_iLastMarqueeType == DispConst.DISP_MT_RIGHT)
                        {
                            iChangeCount = m_objCapWindowStruct.GetViewportColumns();
                            bdirChange = true;
                        }
                        break;
                    case DispConst.DISP_MT_RIGHT:
                        m_iMaxCount = m_objCapWindowStruct.GetLogicalColumns();

                        if (m_iLastMarqueeType == DispConst.DISP_MT_LEFT)
                        {
                            iChangeCount = m_objCapWindowStruct.GetViewportColumns();
                            bdirChange = true;
                        }
                        break;
                    default:
                        // An unknown type throws before any field is written, so the type, the
                        // count and the limit stay as they were.
                        throw new IllegalParameterException(UPOSConstants.E_ILLEGAL, "iMarqueeType");
                }

                // The type is stored before DirectionChange and CreateNextOutputData run, because
                // the builder switches on m_iMarqueeType and would otherwise draw along the old
                // axis.
                m_iMarqueeType = iMarqueeType;

                if (iMarqueeType != DispConst.DISP_MT_NONE)
                {
                    if (bdirChange)
                    {
                        // The count is reversed against the viewport size and a frame is built at
                        // once, so the output shows the new direction right away. That build also
                        // advances the count by one step.
                        DirectionChange(iChangeCount);
                        CreateNextOutputData();
                    }
                    // NONE leaves the last type untouched, which is what lets a later opposite
                    // type still count as a reversal after a pause.
                    m_iLastMarqueeType = iMarqueeType;
                }
            }
        }

        /// <summary>
        /// <para>
        /// マーキー出力形式を設定する。
        /// </para>
        /// </summary>
        /// <param name="iFormat">マーキー出力形式</param>
        public virtual void SetMarqueeFormat(int iFormat)
        {
            lock (this)
            {
                // Setting the current format again returns at once and does not touch the count.
                if (iFormat == m_iMarqueeFormat)
                {
                    return;
                }

                switch (iFormat)
                {
                    case DispConst.DMF_WRAP:
                    case DispConst.DMF_CLIP:
                        // FormatChange runs before the new format is stored. It reads only the
                        // type and the viewport, and resets the count if the scroll is still
                        // inside the first viewport.
                        FormatChange();
                        m_iMarqueeFormat = iFormat;
                        break;
                    default:
                        // An invalid format throws and leaves the stored format unchanged.
                        throw new IllegalParameterException(UPOSConstants.E_ILLEGAL, "iFormat");
                }
            }
        }

        /// <summary>
        /// <para>
        /// マーキーが終了したか確認する。
        /// </para>
        /// </summary>
        /// <returns>true:終了
        /// false:終了していない</returns>
        public virtual bool IsEndFlag()
        {
            bool bRet;
            lock (this)
            {
                // True once the count has reached the limit. While the direction flag is false the
                // count moves down, so this stays false until scrolling runs forward again.
                bRet = (m_iMarqueeCount >= m_iMaxCount);
            }
            return bRet;
        }

        /// <summary>
        /// デバイスの表示情報を取得する
        /// </summary>
        public virtual TextDisplayData GetTextDisplayData()
        {
            TextDisplayData objRet;
            lock (this)
            {
                objRet = m_objTextDisplayData;
            }
            return objRet;
        }

        /// <summary>
        /// デバイスの表示情報を設定する
        /// </summary>
        /// <param name="objTextDisplayData">表示情報</param>
        public virtual void SetTextDisplayData(TextDisplayData objTextDisplayData)
        {
            lock (this)
            {
                m_objTextDisplayData = objTextDisplayData;
            }
        }

        /// <summary>
        /// <para>
        /// Display出力コマンド列を返す
        /// </para>
        /// </summary>
        /// <returns>Display出力コマンド列</returns>
        public virtual byte[] GetOutputCommand()
        {
            byte[] abyRetData;
            lock (this)
            {
                // The result is always create-window, then the last frame, then delete-window. A
                // builder must have set m_abyOutputCommand before this is called.
                MemoryStream objMStream = new MemoryStream();
                DisplayWindowCommand objWindowCommand = new DisplayWindowCommand();

                byte[] abyResult = new byte[0];
                byte[] abyCommand = new byte[0];
                try
                {
                    abyCommand = objWindowCommand.GetCreateTextWindowCommand(m_objCapWindowStruct);
                    objMStream.Write(abyCommand, 0, abyCommand.Length);

                    abyCommand = m_abyOutputCommand;
                    objMStream.Write(abyCommand, 0, abyCommand.Length);

                    abyCommand = objWindowCommand.GetDeleteTextWindowCommand(m_objCapWindowStruct);
                    objMStream.Write(abyCommand, 0, abyCommand.Length);

                    // ToArray is taken before Close. If an IOException occurs, the empty array set
                    // above is returned instead.
                    abyResult = objMStream.ToArray();

                    objMStream.Close();
                }
                catch (IOException)
                {
                    // not process
                }

                objMStream = null;

                abyRetData = abyResult;
            }
            return abyRetData;
        }

        /// <summary>
        /// Capabilityを設定する
        /// </summary>
        /// <param name="objCapWindowStruct"></param>
        public virtual void SetCapWindowStruct(CapWindowStruct objCapWindowStruct)
        {
            lock (this)
            {
                m_objCapWindowStruct = objCapWindowStruct;
            }
        }

        /// <summary>
        /// 文字属性を設定する
        /// </summary>
        /// <param name="iAttribute"></param>
        public virtual void SetAttribute(int iAttribute)
        {
            lock (this)
            {
                m_iAttribute = iAttribute;
            }
        }

        /// <summary>
        /// 文字属性を取得する
        /// </summary>
        /// <returns>文字属性</returns>
        public virtual int GetAttribute()
        {
            // Reads without the lock; the field is volatile, so the latest value written by
            // SetAttribute is seen.
            return m_iAttribute;
        }
        #endregion

        #region プライベートメソッド
        /// <summary>
        /// <para>
        /// 画面スクロールカウント数を更新する。
        /// </para>
        /// </summary>
        protected virtual void UpdateMarqueeCount()
        {
            // Forward moves up one; reverse moves down one. Once the count drops below 0, it stays
            // at -1 but the direction turns forward again, so the next frame is built at -1 and
            // the step after it returns the count to 0.
            if (m_bMarqueeDirection)
            {
                ++m_iMarqueeCount;
            }
            else
            {
                --m_iMarqueeCount;
                if (m_iMarqueeCount < 0)
                {
                    m_bMarqueeDirection = true;
                }
            }
        }

        /// <summary>
        /// <para>
        /// 画面スクロールの向きを変える。
        /// </para>
        /// </summary>
        /// <param name="iViewSize">画面の大きさ</param>
        protected virtual void DirectionChange(int iViewSize)
        {
            // One step: each branch below moves the count by this amount and then once more
            // through UpdateMarqueeCount, two steps in all.
            const int HALF_SPEED = 1;

            // Turning from reverse to forward adds two. For example, count 5 becomes 7 and the
            // direction becomes forward.
            if (m_bMarqueeDirection == false)
            {
                m_bMarqueeDirection = true;
                m_iMarqueeCount += HALF_SPEED;
                UpdateMarqueeCount();
            }
            else
            {
                // While moving forward there are three cases. At 0 nothing has scrolled yet, so
                // there is nothing to reverse. Below the viewport size, wrap turns back two steps
                // and clip restarts at 0. At or past the viewport size, the position is mirrored
                // to the other end as limit minus (count minus view plus 1), keeping the
                // direction: limit 20, view 5, count 8 gives 20 - 4 = 16.
                if (m_iMarqueeCount == 0)
                {
                    return;
                }
                else if (m_iMarqueeCount < iViewSize)
                {
                    // スクロールが-方向はまだ表示領域の内 
                    if (m_iMarqueeFormat == DispConst.DMF_WRAP)
                    {
                        // Wrap: the direction turns to reverse and the count drops by two, for
                        // example 3 to 1.
                        m_bMarqueeDirection = false;
                        m_iMarqueeCount -= HALF_SPEED;
                        UpdateMarqueeCount();
                    }
                    else
                    {
                        // DMF_CLIPの場合は-方向の表示へ行けない 立ち上がり2行目からはじめる
                        m_bMarqueeDirection = true;
                        // Clip: the direction stays forward and the count restarts at 0.
                        m_iMarqueeCount = 0;
                    }
                }
                else
                {
                    //すでに-方向の表示領域外へ行っている
                    m_iMarqueeCount = m_iMaxCount - (m_iMarqueeCount - iViewSize + 1);
                }
            }
        }


        /// <summary>
        /// <para>
        /// 出力形式が変更された
        /// </para>
        /// </summary>
        protected virtual void FormatChange()
        {
            // The viewport size is taken along the current axis. For NONE or INIT it stays 0, so
            // the count is never reset.
            int iViewSize = 0;

            switch (m_iMarqueeType)
            {
                case DispConst.DISP_MT_UP:
                case DispConst.DISP_MT_DOWN:
                    iViewSize = m_objCapWindowStruct.GetViewportRows();
                    break;
                case DispConst.DISP_MT_LEFT:
                case DispConst.DISP_MT_RIGHT:
                    iViewSize = m_objCapWindowStruct.GetViewportColumns();
                    break;
                default:
                    break;
            }

            // A count inside the first viewport is reset. With a view of 5, count 3 becomes 0
            // while count 8 is kept.
            if (m_iMarqueeCount < iViewSize)
            {
                // スクロールカウント数が表示領域内だったらクリア
                m_iMarqueeCount = 0;
            }
        }

        /// <summary>
        /// スクロールコマンドを作る（左マーキー）
        /// </summary>
        protected virtual void CreateLeftMarquee()
        {
            // Places the last viewport column on column count. With 5 view columns, count 10 gives
            // view column 6, and count 2 gives -3: wrap keeps the negative start, while clip pins
            // it to 0.
            int iViewColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);

            // The old view column is saved and restored after the build, because TextDisplayData
            // is shared and the builder only borrows its view position.
            int iOldViewColumn = m_objTextDisplayData.GetViewColumn();

            if ((m_iMarqueeFormat == DispConst.DMF_CLIP) && (iViewColumn < 0))
            {
                iViewColumn = 0;
            }

            m_objTextDisplayData.SetViewColumn(iViewColumn);

            int i_startColumn = 0;
            int i_endColumn = m_iMarqueeCount;

            // Columns run from start to count across all logical rows. Start stays 0 until the
            // count passes the viewport width, so with 5 view columns, count 10 covers columns 6
            // through 10.
            if (m_iMarqueeCount > (m_objCapWindowStruct.GetViewportColumns() - 1))
            {
                i_startColumn = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportColumns() - 1);
            }

            try
            {
                // IsRefreshCommand decides the last argument. If IllegalParameterException is
                // thrown, m_abyOutputCommand keeps the bytes of the previous frame.
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
                                                    0,
                                                    i_startColumn,
                                                    m_objCapWindowStruct.GetLogicalRows() - 1,
                                                    i_endColumn,
                                                    IsRefreshCommand()
                                                    );
            }
            catch (IllegalParameterException)
            {
                // NOP
            }

            m_objTextDisplayData.SetViewColumn(iOldViewColumn);
        }

        /// <summary>
        /// スクロールコマンドを作る（右マーキー）
        /// </summary>
        protected virtual void CreateRightMarquee()
        {
            // Mirrors the left case from the right edge. With 20 logical columns, count 2 gives
            // view column 17.
            int iViewColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
            int iOldViewColumn = m_objTextDisplayData.GetViewColumn();

            // While clipping and before a full viewport has scrolled in, the view is pinned to the
            // last full viewport: 20 - 5 = 15.
            if ((m_iMarqueeFormat == DispConst.DMF_CLIP) && (m_iMarqueeCount < m_objCapWindowStruct.GetViewportColumns() - 1))
            {
                iViewColumn = (m_objCapWindowStruct.GetLogicalColumns() - m_objCapWindowStruct.GetViewportColumns());
            }

            m_objTextDisplayData.SetViewColumn(iViewColumn);

            int i_startColumn = m_objCapWindowStruct.GetLogicalColumns() - 1 - m_iMarqueeCount;
            int i_endColumn = m_objCapWindowStruct.GetLogicalColumns() - 1;

            // The range runs from the mirrored start to the right edge, cut to one viewport width
            // once the count passes it. With 20 and 5, count 10 covers columns 9 through 13.
            if (m_iMarqueeCount > (m_objCapWindowStruct.GetViewportColumns() - 1))
            {
                i_endColumn = i_startColumn + (m_objCapWindowStruct.GetViewportColumns() - 1);
            }

            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
                                                    0,
                                                    i_startColumn,
                                                    m_objCapWindowStruct.GetLogicalRows() - 1,
                                                    i_endColumn,
                                                    IsRefreshCommand()
                                                    );
            }
            catch (IllegalParameterException)
            {
            }

            m_objTextDisplayData.SetViewColumn(iOldViewColumn);
        }

        /// <summary>
        /// スクロールコマンドを作る（上マーキー）
        /// </summary>
        protected virtual void CreateUpMarquee()
        {
            // Same rule as the left builder, applied to rows. With 4 view rows, count 6 gives view
            // row 3, and a negative value is pinned to 0 only when clipping.
            int iViewRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
            int iOldViewRow = m_objTextDisplayData.GetViewRow();

            if ((m_iMarqueeFormat == DispConst.DMF_CLIP) && (iViewRow < 0))
            {
                iViewRow = 0;
            }

            m_objTextDisplayData.SetViewRow(iViewRow);


            int i_startRow = 0;
            int i_endRow = m_iMarqueeCount;

            // Rows run from 0 to count over all logical columns. Once the count passes the
            // viewport height, only the last viewport's worth is kept: with 4 view rows, count 6
            // covers rows 3 through 6.
            if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
            {
                i_startRow = m_iMarqueeCount - (m_objCapWindowStruct.GetViewportRows() - 1);
            }

            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
                                                    i_startRow,
                                                    0,
                                                    i_endRow,
                                                    m_objCapWindowStruct.GetLogicalColumns() - 1,
                                                    IsRefreshCommand()
                                                    );
            }
            catch (IllegalParameterException)
            {
                // NOP
            }

            m_objTextDisplayData.SetViewRow(iOldViewRow);
        }

        /// <summary>
        /// スクロールコマンドを作る（下マーキー）
        /// </summary>
        protected virtual void CreateDownMarquee()
        {
            // Mirrors the up builder from the bottom row. With 10 logical rows, count 2 gives view
            // row 7, and clipping pins it to 10 - 4 = 6 until a full viewport has scrolled in.
            int iViewRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
            int iOldViewRow = m_objTextDisplayData.GetViewRow();

            if ((m_iMarqueeFormat == DispConst.DMF_CLIP) && (m_iMarqueeCount < m_objCapWindowStruct.GetViewportRows() - 1))
            {
                iViewRow = (m_objCapWindowStruct.GetLogicalRows() - m_objCapWindowStruct.GetViewportRows());
            }

            m_objTextDisplayData.SetViewRow(iViewRow);


            int i_startRow = m_objCapWindowStruct.GetLogicalRows() - 1 - m_iMarqueeCount;
            int i_endRow = m_objCapWindowStruct.GetLogicalRows() - 1;

            // The end row is cut to one viewport height once the count passes it. With 10 logical
            // rows and 4 view rows, count 6 covers rows 3 through 6.
            if (m_iMarqueeCount > m_objCapWindowStruct.GetViewportRows() - 1)
            {
                i_endRow = i_startRow + (m_objCapWindowStruct.GetViewportRows() - 1);
            }

            try
            {
                m_abyOutputCommand = m_objTextDisplayData.GetOutputCommand(
                                                    i_startRow,
                                                    0,
                                                    i_endRow,
                                                    m_objCapWindowStruct.GetLogicalColumns() - 1,
                                                    IsRefreshCommand()
                                                    );
            }
            catch (IllegalParameterException)
            {
                // NOP
            }

            m_objTextDisplayData.SetViewRow(iOldViewRow);
        }

        /// <summary>
        /// <para>
        /// 終端なのでコマンドだけ返せばよい
        /// </para>
        /// </summary>
        /// <returns>
        /// true:終端のコマンドを返す
        /// false:JP-31(先頭のコマンド)を返す
        /// </returns>
        protected virtual bool IsRefreshCommand()
        {
            bool bRet = false;
            // True only for the first frame of a forward pass, with the count at 0 and the
            // direction forward.
            if ((m_iMarqueeCount == 0) && m_bMarqueeDirection)
            {
                bRet = true;
            }

            return bRet;
        }
        #endregion

        #region リフレッシュ
        /// <summary>
        /// 表示を再出力するためのコマンドを作る
        /// </summary>
        public virtual void CreateRefreshCommand()
        {
            const int WRAP_COUNT = 2;

            // Forward: the count moves back two before the frame is rebuilt, for example 5 to 3.
            // Reverse: it moves forward two, and a result that reaches the limit turns forward and
            // drops by the limit, for example limit 20 and count 19 gives 21, then 1.
            if (m_bMarqueeDirection)
            {
                m_iMarqueeCount -= WRAP_COUNT;
                if (m_iMarqueeCount < 0)
                {
                    m_bMarqueeDirection = false;
                    m_iMarqueeCount = m_iMaxCount - m_iMarqueeCount;
                }
            }
            else
            {
                m_iMarqueeCount += WRAP_COUNT;
                if (m_iMarqueeCount >= m_iMaxCount)
                {
                    m_bMarqueeDirection = true;
                    m_iMarqueeCount -= m_iMaxCount;
                }
            }
            m_objTextDisplayData.ResetOldArea();

            CreateNextOutputData();
        }

        #endregion
    }
}
