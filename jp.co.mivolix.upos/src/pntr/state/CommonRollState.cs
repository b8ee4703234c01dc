/*
 * Tracks paper state for one roll station (receipt or journal) from printer status bits (ASB). The
 * masks that mean end and near end come from the capability struct, so SetPrinterCapStruct must
 * run before any ASB is analysed. AnalyzeASB sorts the bits into 0 (paper present), 1 (near end)
 * or 2 (end) and sends a state event to the registered callback only when that value changes.
 * CheckDetailsOfASB and ConfirmCondition read or set the same state and raise
 * PrinterStateException when the station is out of paper.
 */
namespace jp.co.mivolix.upos.pntr.state {
    public class CommonRollState : BaseRollState
    {
        /// <summary>
        /// 紙送りステーション
        /// </summary>
        protected int m_iStation;

        /// <summary>
        /// 用紙ニアエンドかどうか判定するビットマスク
        /// </summary>
        protected int m_iNearEndASB;

        /// <summary>
        /// 用紙エンドかどうか判定するビットマスク
        /// </summary>
        protected int m_iEndASB;

        /// <summary>
        /// イベント発行スレッドへの通知オブジェクト
        /// </summary>
        protected StateCallback m_objStateCallBack;

        /// <summary>
        /// プリンタ能力情報
        /// </summary>
        protected PrinterStateCapStruct m_PrinterStateCapStruct;

        /// <summary>
        /// Starts at -1, outside 0..2, so the first AnalyzeASB after construction always counts as
        /// a change and sends an event, unless CheckDetailsOfASB has already set the state.
        /// </summary>
        protected int m_iPaperState = -1;
        /// <summary>
        /// Event codes indexed by paper state 0, 1 or 2; SetPrinterCapStruct overwrites them to
        /// match the station.
        /// </summary>
        protected int[] m_aiSUEPaper = {
            26, 25, 24
        };
        protected int m_iNewASB = -1;

        /// <summary>
        /// Only 2 is kept as given; any other value, including 1 or a negative one, selects station
        /// 0.
        /// </summary>
        public CommonRollState(int iStation) {
            if (iStation == 2) {
                m_iStation = iStation;
            } else {
                m_iStation = 0;
            }
        }
        public virtual void SetPrinterCapStruct(PrinterStateCapStruct objCapStruct) {
            if ((object)objCapStruct == null) {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004,
                    "objCallback");
            }
            m_PrinterStateCapStruct = objCapStruct;

            // The constructor leaves the station at only 0 or 2, so one of these two cases always
            // runs.
            switch (m_iStation) {
            case 0:
                m_aiSUEPaper[0] = 26;
                m_aiSUEPaper[1] = 25;
                m_aiSUEPaper[2] = 24;
                m_iNearEndASB = m_PrinterStateCapStruct.GetASB_RecNearEnd();
                m_iEndASB = m_PrinterStateCapStruct.GetASB_RecEnd();
                break;
            case 2:
                m_aiSUEPaper[0] = 23;
                m_aiSUEPaper[1] = 22;
                m_aiSUEPaper[2] = 21;
                m_iNearEndASB = m_PrinterStateCapStruct.GetASB_JrnNearEnd();
                m_iEndASB = m_PrinterStateCapStruct.GetASB_JrnEnd();
                break;
            }
        }

        /// <summary>
        /// 用紙状態を更新する。
        /// </summary>
        protected virtual void SetASB() {
            int iPaperState = -1;

            // End is checked before near end, so a status with both masks set gives 2. A mask of 0
            // never matches. For example, end mask 0x04 and ASB 0x0C give 2.
            if (m_iEndASB != 0 && ((m_iNewASB & m_iEndASB) == m_iEndASB)) {
                iPaperState = 2;
            } else if (m_iNearEndASB != 0 && ((m_iNewASB & m_iNearEndASB) == m_iNearEndASB)) {
                iPaperState = 1;
            } else {
                iPaperState = 0;
            }
            m_iPaperState = iPaperState;
        }
        /// <summary>
        /// 用紙状態を更新する。
        /// </summary>
        public virtual void CheckDetailsOfASB(int iASB) {
            int iPaperState = -1;

            if (m_iEndASB != 0 && ((iASB & m_iEndASB) == m_iEndASB)) {
                iPaperState = 2;
            } else if (m_iNearEndASB != 0 && ((iASB & m_iNearEndASB) == m_iNearEndASB)) {
                iPaperState = 1;
            } else {
                iPaperState = 0;
            }
            m_iPaperState = iPaperState;

            if (CheckASB(iASB, m_iEndASB)) {
                int iState = 202;
                string strErr = "Out of journal form.";
                if (m_iStation == 0) {
                    iState = 203;
                    strErr = "Out of receipt form.";
                }
                throw new PrinterStateException(iState, strErr);
            }
        }

        /// <summary>
        /// True only when the mask is non-zero and every one of its bits is set in iASB; bits that
        /// only partly match give false.
        /// </summary>
        protected virtual bool CheckASB(int iASB, int iCheckBit) {
            if (iCheckBit == 0) {
                return false;
            }
            if ((iASB & iCheckBit) != iCheckBit) {
                return false;
            }
            return true;
        }

        public virtual int GetPaperState() {
            return m_iPaperState;
        }
        /// <summary>
        /// Always reports no jam, whatever the status bits say.
        /// </summary>
        public virtual int GetPaperJamState() {
            return 0;
        }
        /// <summary>
        /// 用紙状態が用紙なしの場合は例外をスローする
        /// </summary>
        public virtual void ConfirmCondition() {
            if (m_iPaperState == 2) {
                if (m_iStation == 2) {
                    throw new PrinterStateException(202, "Out of journal form.");
                } else {
                    throw new PrinterStateException(203, "Out of receipt form.");
                }
            }
        }

        /// <summary>
        /// Holds one callback at a time; a second call replaces the first.
        /// </summary>
        public virtual void AddStateCallback(StateCallback objCallback) {
            if (objCallback == null) {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004,
                    "objCallback");
            }
            m_objStateCallBack = objCallback;
        }
        public virtual void RemoveStateCallback(StateCallback objCallback) {
            // Clears the callback whatever is passed, even a callback that was never registered.
            m_objStateCallBack = null;
        }

        /// <summary>
        /// ASBを解析し、状態を更新する
        /// </summary>
        /// <param name="iASB">解析するASB</param>
        public virtual void AnalyzeASB(int iASB) {
            m_iNewASB = iASB;
            // The previous state must be saved before SetASB overwrites it, or a change could not
            // be detected.
            int m_iOldPaperState = m_iPaperState;

            SetASB();

            if (m_iOldPaperState != m_iPaperState) {
                try {
                    // m_iPaperState is 0..2 here because SetASB just set it, so the index stays in
                    // range.
                    StateEvent objEvent = new StateEvent(
                        1, m_aiSUEPaper[m_iPaperState]);
                    // With no callback registered no event is sent; only
                    // IllegalParameterException from the callback is swallowed.
                    if (m_objStateCallBack != null) {
                        m_objStateCallBack.UpdateState(objEvent, 16);
                    }
                } catch (jp.co.mivolix.uposcommon.IllegalParameterException) {
                    ;
                }
            }
        }

        /// <summary>
        /// 拡張ASBを解析し、状態を更新する
        /// </summary>
        /// <param name="iExtASB">解析する拡張ASB</param>
        public virtual void AnalyzeExtASB(int iExtASB) {
            // Extended status is ignored, so it never changes the paper state here.
            return;
        }

        /// <summary>
        /// 用紙状態通知の電文を解析して、状態を更新します。
        /// </summary>
        /// <param name="abyData">解析する電文</param>
        public virtual void Analyze37Header(byte[] abyData) {
            // Checks only that the data has at least 3 bytes and starts with 0x37. Valid data
            // changes no state; null data throws NullReferenceException when Length is read.
            if (abyData.Length < 3 || abyData[0] != 0x37) {
                throw new jp.co.mivolix.uposcommon.IllegalParameterException(1004,
                    "abyData");
            }
        }
    }
}
