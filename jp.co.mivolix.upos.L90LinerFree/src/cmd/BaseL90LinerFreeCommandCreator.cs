namespace jp.co.mivolix.upos.L90LinerFree.pntr.cmd
{
    /// <summary>
    /// TM-L90LinerFree のコマンド作成クラスが持つ機能のインターフェースです。
    /// </summary>
    public interface BaseL90LinerFreeCommandCreator
    {
        /// <summary>
        /// 自動判別かどうかを設定します。
        /// </summary>
        /// <param name="bAutoScaling">自動判別</param>
        void SetAutoScaling(bool bAutoScaling);
    }
}
