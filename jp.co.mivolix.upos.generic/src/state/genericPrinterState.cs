/*
 * Turns the printer's status word (ASB) into printer-level state and errors. Each condition's mask
 * comes from the capability struct and is tested with CheckASB. CheckDetailsOfASB updates the
 * cover property, passes the ASB to the receipt state, then throws a PrinterStateException for the
 * highest-ranked condition found. AnalyzeASB, under a lock, stores cover, paper-feed and error
 * state, raises notifications only when they change, and forwards the ASB to the receipt state.
 * The GenericStatePaperJamSupport entry swaps the ranking of mechanical and cutter errors in both
 * methods.
 */
using System;
using jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state;
using jp.co.mivolix.uposcommon;
using jp.co.mivolix.uposcommon.util;

namespace jp.co.mivolix.upos.generic.pntr.state {
    /// <summary>
    /// The paper-jam flag stays false until SetPrinterStateObjectByUposEntry reads it, so cutter
    /// errors outrank mechanical ones by default.
    /// </summary>
    public class genericPrinterState : CommonPrinterState {
        // UPOSEntryオブジェクト
        protected UPOSEntry m_objEntry;
        // GenericStatePaperJamSupportの値
        protected bool m_bGenericCommandPaperJamSupport;

        /// <summary>
        /// 指定されたASBがどのエラーによるものかをチェックする。
        /// </summary>
        /// <param name="iASB">プリンタから返された状態値</param>
        /// <param name="iInkASB">プリンタから返されたインク残量</param>
        /// <see cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.CommonPrinterState"/>
        public override void CheckDetailsOfASB(int iASB, int iInkASB) {
            //ASB値を使用して状態をチェック
            int iOfflineASB         = m_PrinterStateCapStruct.GetASB_Offline();
            // Bit positions are not fixed here; each mask comes from the capability struct, so the
            // same code serves models with different ASB layouts.
            int iCoverASB           = m_PrinterStateCapStruct.GetASB_Cover();
            int iPaperFeedASB       = m_PrinterStateCapStruct.GetASB_PaperFeed();
            int iMechanicalASB      = m_PrinterStateCapStruct.GetASB_Mechanical();
            int iAutocutterASB      = m_PrinterStateCapStruct.GetASB_Autocutter();
            int iUnRecoverableASB   = m_PrinterStateCapStruct.GetASB_UnRecoverable();
            int iAutomaticallyASB   = m_PrinterStateCapStruct.GetASB_Automatically();
            m_PrinterStateCapStruct.GetASB_RecEnd();

            bool bIsOffline         = CheckASB(iASB, iOfflineASB);
            bool bIsCoverOpen       = CheckASB(iASB, iCoverASB);
            bool bIsPaperFeeding    = CheckASB(iASB, iPaperFeedASB);
            bool bIsMechanicalError = CheckASB(iASB, iMechanicalASB);
            bool bIsCutterError     = CheckASB(iASB, iAutocutterASB);
            bool bIsUnrecoverable   = CheckASB(iASB, iUnRecoverableASB);
            bool bIsRecoverable     = CheckASB(iASB, iAutomaticallyASB);

            // プロパティに値を格納
            if (m_PrinterStatePropStruct != null) {
                // The cover property is written before any exception, so it reflects this ASB even
                // when the method ends by throwing.
                m_PrinterStatePropStruct.SetCoverOpen(bIsCoverOpen);
            }

            // The receipt station sees the same ASB before the printer-level checks; if it throws,
            // none of the checks below run.
            if (m_ReceiptState != null) {
                m_ReceiptState.CheckDetailsOfASB(iASB);
            }

            // エラーのチェック
            if (bIsUnrecoverable) {
                // Unrecoverable outranks every other condition, whatever the paper-jam flag says.
                throw new PrinterStateException(5001, "Unrecoverble error.");
            } else if (m_bGenericCommandPaperJamSupport) {
                // With paper-jam support on, mechanical comes before cutter: an ASB with both mask
                // bits set throws 5003 here but 5002 in the else branch.
                if (bIsMechanicalError) {
                    throw new PrinterStateException(5003, "Mechanical error.");
                } else if (bIsCutterError) {
                    throw new PrinterStateException(5002, "Cutter error.");
                }
            } else {
                if (bIsCutterError) {
                    throw new PrinterStateException(5002, "Cutter error.");
                } else if (bIsMechanicalError) {
                    throw new PrinterStateException(5003, "Mechanical error.");
                }
            }

            // Reached only when no error condition holds; the order is cover, feeding,
            // auto-recoverable, then offline, so an ASB that is both offline and cover-open
            // reports 201.
            if (bIsCoverOpen) {
                throw new PrinterStateException(201, "The cover is open.");
            } else if (bIsPaperFeeding) {
                // Paper feeding and offline both use code 0, so only the message tells them apart.
                throw new PrinterStateException(0, "Under paper feeding.");
            } else if (bIsRecoverable) {
                throw new PrinterStateException(5004, "Auto-recoverable error.");
            } else if (bIsOffline) {
                // Offline is checked last, and AnalyzeASB does not track it at all; if nothing
                // matches, the method returns without throwing.
                throw new PrinterStateException(0, "The device is offline.");
            }
        }

        /// <summary>
        /// プリンターから返されたステータスを保存する。
        /// </summary>
        /// <param name="iASB">プリンターから戻ったステータス</param>
        /// <see cref="jp.co.mivolix.upos.core.v1_14_0001T1.pntr.state.CommonPrinterState"/>.
        public override void AnalyzeASB(int iASB) {
            // Locking on this instance keeps the old/new comparison and the property writes of one
            // call from interleaving with another call on the same object.
            lock(this) {
                // ステータスが受信されているかのフラグ
                m_bGotASB = true;

                //各ビットの値を判定
                int iCoverASB = m_PrinterStateCapStruct.GetASB_Cover();
                int iPaperFeedASB = m_PrinterStateCapStruct.GetASB_PaperFeed();
                int iMechanicalASB = m_PrinterStateCapStruct.GetASB_Mechanical();
                int iAutocutterASB = m_PrinterStateCapStruct.GetASB_Autocutter();
                int iUnRecoverableASB = m_PrinterStateCapStruct.GetASB_UnRecoverable();
                int iAutomaticallyASB = m_PrinterStateCapStruct.GetASB_Automatically();

                // 各状態をOn/Offで取得
                // ビットが成立？
                bool bIsCover = CheckASB(iASB, iCoverASB);
                bool bIsPaperFeeding = CheckASB(iASB, iPaperFeedASB);
                bool bIsMechanicalError = CheckASB(iASB, iMechanicalASB);
                bool bIsCutterError = CheckASB(iASB, iAutocutterASB);
                bool bIsUnrecoverable = CheckASB(iASB, iUnRecoverableASB);
                bool bIsRecoverable = CheckASB(iASB, iAutomaticallyASB);

                // 比較用に保存
                bool bOldCoverStateOpen = m_PrinterStatePropStruct.GetCoverOpen();
                // Old values are read before the setters below so that events fire only on
                // transitions.
                int iOldErrorState = m_PrinterStatePropStruct.GetErrorState();

                // メンバの値を書き換え
                // カバー
                m_PrinterStatePropStruct.SetCoverOpen(bIsCover);
                m_PrinterStatePropStruct.SetPaperFeed(bIsPaperFeeding);

                // Only when the cover is open and the capability enables buffer clearing; this
                // method sets m_bOfflineResponse but never clears it.
                if (bIsCover && m_PrinterStateCapStruct.GetBufferClearingFunction()) {
                    m_bOfflineResponse = true;
                }

                // エラー
                int iNowErrorState = 0;
                // Same ranking as CheckDetailsOfASB, without cover, feeding and offline; 0 means
                // no error. For example, with cutter and mechanical bits both set and the flag
                // false, the result is 5002.
                if (m_bGenericCommandPaperJamSupport) {
                    if (bIsUnrecoverable) {
                        iNowErrorState = 5001;
                    }else if (bIsMechanicalError) {
                        iNowErrorState = 5003;
                    }else if (bIsCutterError) {
                        iNowErrorState = 5002; 
                    }else if (bIsRecoverable) {
                        iNowErrorState = 5004;
                    }
                }else {
                    if (bIsUnrecoverable) {
                        iNowErrorState = 5001;
                    }else if (bIsCutterError) {
                        iNowErrorState = 5002; 
                    }else if (bIsMechanicalError) {
                        iNowErrorState = 5003;
                    }else if (bIsRecoverable) {
                        iNowErrorState = 5004;
                    }
                }

                // エラーの格納は例外発生しないが、一応catch
                try {
                    m_PrinterStatePropStruct.SetErrorState(iNowErrorState);
                }
                catch(IllegalParameterException)   {    }

                // ステータスが変わったときのみイベント発生（カバー）
                if (bIsCover != bOldCoverStateOpen) {
                    // Repeated identical ASBs raise no cover event.
                    NotifyCoverState(null);
                }
                // ステータスが変わったときのみイベント発生（エラー）
                if (iNowErrorState != iOldErrorState) {
                    // A return to 0 also notifies, with the code 0.
                    NotifyErrorState(iNowErrorState, null);
                }

                // レシートの状態を更新
                if (m_ReceiptState != null) {
                    // The receipt state is updated after the printer-level events, inside the same
                    // lock.
                    m_ReceiptState.AnalyzeASB(iASB);
                }

                // 保存
                m_iAsb = iASB;

                // データをプロパティに格納
                UpdatePropStruct();
            }
        }

        /// <summary>
        /// UPOSEntryを受け取り、各プロパティに必要な情報を保存する。
        /// </summary>
        /// <param name="objEntry">UPOSエントリー</param>
        public override void SetPrinterStateObjectByUposEntry(UPOSEntry objEntry) {
            // UPOSEntryを保存する。
            m_objEntry = objEntry;
            // 各要素をメンバに保存する
            try {
                // GenericStatePaperJamSupport
                m_bGenericCommandPaperJamSupport = m_objEntry.GetBooleanValue("GenericStatePaperJamSupport");
            } catch (Exception) { }
        }
    }
}
