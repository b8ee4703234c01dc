/*
 * Adds three flags to the printer status values that describe an offline command run: whether one
 * is executing, and whether the receipt station and the slip station are to go offline during it.
 * Each flag has a get/set pair, with the setter locking the instance as the base setters do and
 * the getter reading without a lock. Clone first takes the base clone, which copies every field
 * and re-applies the paper states. It then writes the three flags onto the copy through its
 * setters.
 */
namespace jp.co.mivolix.upos.core.v1_11_0002.pntr.state
{
    using System;
    // Offline Command実行用 制御状態プロパティ値構造体

    public class PrinterStatePropStructForOfflineCommand : PrinterStatePropStruct, ICloneable
    {
        // private変数定義
        // OfflineCommand実行中か？
        private bool m_bOfflineExecute;

        // OfflineCommand実行でのレシート部オフライン要否
        private bool m_bRecOffline;

        // OfflineCommand実行での伝票部オフライン要否
        private bool m_bSlpOffline;

        //==============================================================================
        // パブリックメソッド定義
        //==============================================================================
        //------------------------------------------------------------------------------
        // method		: GetOfflineExecute
        // 機能説明		: OfflineCommand実行中かを取得する
        // 備考			:
        // 引数			:
        // 戻り値		: OfflineCommand実行中か
        //------------------------------------------------------------------------------
        public virtual bool GetOfflineExecute()
        {
            // Starts false, like the other two flags, until its setter is called.
            return m_bOfflineExecute;
        }

        //------------------------------------------------------------------------------
        // method		: SetOfflineExecute
        // 機能説明		: OfflineCommand実行中かを保存する
        // 備考			:
        // 引数			: OfflineCommand実行中か
        // 戻り値		: なし
        //------------------------------------------------------------------------------
        public virtual void SetOfflineExecute(bool bOfflineExecute)
        {
            // Locks on this, the same monitor the base-class setters use, so a flag write and a
            // status write on one instance never run at the same time.
            lock (this)
            {
                m_bOfflineExecute = bOfflineExecute;
            }
        }

        //------------------------------------------------------------------------------
        // method		: GetRecOffline
        // 機能説明		: OfflineCommand実行でのレシート部オフライン要否を取得する
        // 備考			:
        // 引数			:
        // 戻り値		: OfflineCommand実行でのレシート部オフライン要否
        //------------------------------------------------------------------------------
        public virtual bool GetRecOffline()
        {
            return m_bRecOffline;
        }

        //------------------------------------------------------------------------------
        // method		: SetRecOffline
        // 機能説明		: OfflineCommand実行でのレシート部オフライン要否を保存する
        // 備考			:
        // 引数			: OfflineCommand実行でのレシート部オフライン要否
        // 戻り値		: なし
        //------------------------------------------------------------------------------
        public virtual void SetRecOffline(bool bRecOffline)
        {
            // Stores the receipt-station flag under the same instance lock.
            lock (this)
            {
                m_bRecOffline = bRecOffline;
            }
        }

        //------------------------------------------------------------------------------
        // method		: GetSlpOffline
        // 機能説明		: OfflineCommand実行での伝票部オフライン要否を取得する
        // 備考			:
        // 引数			:
        // 戻り値		: OfflineCommand実行での伝票部オフライン要否
        //------------------------------------------------------------------------------
        public virtual bool GetSlpOffline()
        {
            return m_bSlpOffline;
        }

        //------------------------------------------------------------------------------
        // method		: SetSlpOffline
        // 機能説明		: OfflineCommand実行での伝票部オフライン要否を保存する
        // 備考			:
        // 引数			: OfflineCommand実行での伝票部オフライン要否
        // 戻り値		: なし
        //------------------------------------------------------------------------------
        public virtual void SetSlpOffline(bool bSlpOffline)
        {
            // Stores the slip-station flag under the same instance lock.
            lock (this)
            {
                m_bSlpOffline = bSlpOffline;
            }
        }

        //------------------------------------------------------------------------------
        // method		: Clone
        // 機能説明		: クローンを作成する
        // 備考			: 値まで複製
        // 引数         : なし
        // 戻り値		: クローンオブジェクト
        //------------------------------------------------------------------------------

        // オーバーライド
        public override object Clone()
        {
            // base.Clone builds its copy with MemberwiseClone, which keeps this subclass as the
            // runtime type, so the casts below succeed. The three flags are already copied by then
            // and are written again through the setters.
            object oClone = base.Clone();

            ((PrinterStatePropStructForOfflineCommand)oClone).SetOfflineExecute(this.GetOfflineExecute());
            ((PrinterStatePropStructForOfflineCommand)oClone).SetRecOffline(this.GetRecOffline());
            ((PrinterStatePropStructForOfflineCommand)oClone).SetSlpOffline(this.GetSlpOffline());

            // Returned as object, so a caller must cast it back to read the flags.
            return oClone;
        }
    }
}
